/*
 * Recolours the themed controls of this window from the shared colour set in
 * GlobalState.ThemeColors. A single method works through the window itself, then its named labels,
 * input boxes, radio buttons, check boxes, buttons and header labels, and then three panels whose
 * direct children are recoloured according to their runtime type. Each Background or Foreground it
 * sets gets its own new SolidColorBrush built from the colours as they are read during the call,
 * so a later call picks up whatever GlobalState.ThemeColors then holds and replaces every brush it
 * sets. The named fields must already be assigned, so the method has to run after the window's
 * components are initialised and on the window's UI thread.
 */
using System.Drawing.Printing;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;


namespace Horoscope
{
	/// <summary>
	/// ResearchCalcSaveControl.xaml の相互作用ロジック
	/// </summary>
	public sealed partial class ResearchCalcSaveControl: Window
	{
		/// <summary>
		/// Takes no arguments and returns nothing; its only effect is to set local Background and
		/// Foreground values on the controls it names or finds in the three panels. If a named
		/// control field is still null, that line throws NullReferenceException, leaving the
		/// controls above it recoloured and those below untouched, so it must be called after
		/// InitializeComponent has filled the named fields. These are dependency properties of
		/// DispatcherObjects, so setting them from a thread other than the window's dispatcher
		/// thread throws.
		/// </summary>
		void ApplyThemeColors()
		{
			// Background is not an inherited property in WPF, so this brush paints only the
			// window's own surface; panels that set no Background of their own stay transparent
			// and show this colour through them, while controls whose templates draw their own
			// fill do not.
			Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.WindowBackground);
			// Foreground is inherited, so this value reaches descendants that have no local or
			// style-set Foreground of their own; the explicit assignments below are local values,
			// which take precedence over this inherited one whatever order the lines run in.
			Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			// Title and caption labels get only a text colour here and no background, so a Label's
			// default transparent background lets the window background set above show behind
			// them.
			titleLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);
			filterTitleLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			// These captions take LabelForeground explicitly even though the window already passes
			// that colour down by inheritance; a local value still holds if a style or an
			// intermediate parent sets a different Foreground, which an inherited value would not.
			optionsTitleLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);
			ruleLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);
			ruleNumberLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			// The combo boxes and text boxes use the Input colour pair rather than the Label pair,
			// so a change to InputBackground or InputForeground recolours the rule selector, rule
			// name, rule number, filter and condition boxes together and leaves the captions
			// beside them alone.
			RuleComboBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.InputBackground);
			RuleComboBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.InputForeground);

			// Every property receives a brush created just for it, so no two controls share a
			// brush object; mutating or animating one control's brush later affects only that
			// control.
			ruleNameTextBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.InputBackground);
			ruleNameTextBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.InputForeground);

			ruleNumberComboBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.InputBackground);
			ruleNumberComboBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.InputForeground);

			// headerLabel01 to headerLabel08 receive a foreground only, unlike the gridHeaderLabel
			// and groupHeaderLabel series further down, which also get LabelBackground; giving one
			// of these a filled look means adding a Background line like those.
			headerLabel01.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			headerLabel02.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			headerLabel03.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			headerLabel04.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			headerLabel05.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			headerLabel06.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			// The twenty choice radio buttons take CheckBoxForeground but no background, so only
			// their caption text follows the theme while the bullet keeps whatever fill their
			// template gives it.
			choiceRadioButton01.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			// Odd-numbered buttons are handled before even-numbered ones; each line writes a
			// different control, so the sequence has no effect on the result and can be
			// rearranged.
			choiceRadioButton03.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			choiceRadioButton05.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			choiceRadioButton07.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			choiceRadioButton09.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			choiceRadioButton02.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			choiceRadioButton04.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			choiceRadioButton06.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			choiceRadioButton08.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			choiceRadioButton10.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			// headerLabel07 and headerLabel08 get text colour only, like headerLabel01 to 06;
			// their position between the two radio button blocks does not affect the outcome.
			headerLabel07.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			headerLabel08.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			// choiceRadioButton11 to 20 follow the same odd-then-even sequence as 01 to 10. Radio
			// buttons are named one by one rather than found by a loop, so a new radio button
			// added to the layout under a new name is not recoloured by this method until a line
			// for it is written.
			choiceRadioButton11.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			choiceRadioButton13.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			choiceRadioButton15.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			choiceRadioButton17.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			choiceRadioButton19.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			choiceRadioButton12.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			choiceRadioButton14.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			choiceRadioButton16.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			choiceRadioButton18.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			choiceRadioButton20.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			// The filter row uses all three colour pairs: the caption takes label text only,
			// filterKindLabel also gets LabelBackground and is therefore drawn filled, and the
			// combo box and text box take the input pair.
			filterLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			filterKindLabel.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			filterKindLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			// filterComboBox and filterTextBox get the same two input colours as the rule boxes
			// above, so the filter and rule inputs always match one another.
			filterComboBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.InputBackground);
			filterComboBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.InputForeground);

			filterTextBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.InputBackground);
			filterTextBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.InputForeground);

			// Each condition label takes text colour only while its paired conditionBox takes both
			// input colours; the pairs run 01 and then 03 to 15, with the 02 pair handled after
			// 15.
			conditionLabel01.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			conditionBox01.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.InputBackground);
			conditionBox01.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.InputForeground);

			conditionLabel03.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			conditionBox03.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.InputBackground);
			conditionBox03.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.InputForeground);

			conditionLabel04.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			conditionBox04.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.InputBackground);
			conditionBox04.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.InputForeground);

			// Label and box are written as separate lines, so either half of a pair can be
			// restyled without touching the other; a change meant for every condition box must be
			// repeated in each pair.
			conditionLabel05.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			conditionBox05.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.InputBackground);
			conditionBox05.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.InputForeground);

			conditionLabel06.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			conditionBox06.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.InputBackground);
			conditionBox06.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.InputForeground);

			conditionLabel07.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			conditionBox07.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.InputBackground);
			conditionBox07.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.InputForeground);

			conditionLabel08.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			conditionBox08.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.InputBackground);
			conditionBox08.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.InputForeground);

			conditionLabel09.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			conditionBox09.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.InputBackground);
			conditionBox09.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.InputForeground);

			conditionLabel10.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			conditionBox10.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.InputBackground);
			conditionBox10.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.InputForeground);

			conditionLabel11.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			conditionBox11.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.InputBackground);
			conditionBox11.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.InputForeground);

			conditionLabel12.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			conditionBox12.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.InputBackground);
			conditionBox12.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.InputForeground);

			conditionLabel13.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			conditionBox13.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.InputBackground);
			conditionBox13.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.InputForeground);

			conditionLabel14.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			conditionBox14.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.InputBackground);
			conditionBox14.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.InputForeground);

			conditionLabel15.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			conditionBox15.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.InputBackground);
			conditionBox15.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.InputForeground);

			// The 02 pair comes after 15 and before conditionBox16; since each line sets one
			// property on one control, moving it into numeric order would change nothing.
			conditionLabel02.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			conditionBox02.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.InputBackground);
			conditionBox02.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.InputForeground);

			// conditionBox16 is coloured here without any matching conditionLabel16 line, so only
			// the box itself follows the input colours in this method.
			conditionBox16.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.InputBackground);
			conditionBox16.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.InputForeground);

			// The condition group captions get LabelBackground as well as LabelForeground and are
			// drawn as filled bars; the series covers 01 to 05 and 07 to 12, eleven labels in all,
			// with GroupTwoOption01CheckBox handled between 05 and 07.
			conditionGroup01Label.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			conditionGroup01Label.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			conditionGroup02Label.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			conditionGroup02Label.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			conditionGroup03Label.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			conditionGroup03Label.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			conditionGroup04Label.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			conditionGroup04Label.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			conditionGroup05Label.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			conditionGroup05Label.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			// GroupTwoOption01CheckBox is a check box but takes the Label colour pair instead of
			// the CheckBox pair used by the conditionGroup check boxes below; a change to
			// CheckBoxBackground or CheckBoxForeground will not reach it, while a change to the
			// label colours will.
			GroupTwoOption01CheckBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			GroupTwoOption01CheckBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			conditionGroup07Label.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			conditionGroup07Label.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			conditionGroup08Label.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			conditionGroup08Label.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			conditionGroup09Label.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			conditionGroup09Label.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			conditionGroup10Label.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			conditionGroup10Label.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			conditionGroup11Label.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			conditionGroup11Label.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			conditionGroup12Label.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			conditionGroup12Label.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			// From here each named condition group check box gets both CheckBox colours. Counted
			// by group as coloured here: 01 has 11, 02 has 7, 03 and 04 have 5 each, 05 has 7, 06
			// to 08 have 10 each, 09 and 10 have 7 each, 11 and 12 have 12 each, which is 103
			// check boxes and 206 assignments in all.
			conditionGroup01CheckBox01.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup01CheckBox01.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup01CheckBox02.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup01CheckBox02.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup01CheckBox03.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup01CheckBox03.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup01CheckBox04.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup01CheckBox04.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup01CheckBox05.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup01CheckBox05.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup01CheckBox06.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup01CheckBox06.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup01CheckBox07.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup01CheckBox07.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup01CheckBox08.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup01CheckBox08.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup01CheckBox09.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup01CheckBox09.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup01CheckBox10.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup01CheckBox10.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup01CheckBox11.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup01CheckBox11.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			// Every group is listed by name rather than iterated, so these lines are the only
			// record of how many check boxes each group has; a check box renamed or removed from
			// the layout makes the matching line here fail to compile, and one added there is not
			// coloured until a line is added.
			conditionGroup02CheckBox01.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup02CheckBox01.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup02CheckBox02.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup02CheckBox02.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup02CheckBox03.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup02CheckBox03.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup02CheckBox04.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup02CheckBox04.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup02CheckBox05.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup02CheckBox05.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup02CheckBox06.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup02CheckBox06.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup02CheckBox07.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup02CheckBox07.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			// Group 03 lists CheckBox02 to 04 before CheckBox01 and then 05; since the assignments
			// are independent, the result is the same as in numeric order.
			conditionGroup03CheckBox02.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup03CheckBox02.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup03CheckBox03.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup03CheckBox03.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup03CheckBox04.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup03CheckBox04.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup03CheckBox01.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup03CheckBox01.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup03CheckBox05.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup03CheckBox05.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			// Group 04 follows the same CheckBox01 to 05 pattern as group 03, and its five check
			// boxes are handled in plain numeric order.
			conditionGroup04CheckBox01.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup04CheckBox01.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup04CheckBox02.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup04CheckBox02.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup04CheckBox03.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup04CheckBox03.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup04CheckBox04.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup04CheckBox04.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup04CheckBox05.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup04CheckBox05.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			// If any check box named in this method is also a direct child of optionsPanel,
			// GroupFourPanel or GroupFivePanel, the loops further down assign it a second pair of
			// brushes with the same colours, which replace these; the colours it ends up with are
			// the same either way.
			conditionGroup05CheckBox01.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup05CheckBox01.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup05CheckBox02.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup05CheckBox02.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup05CheckBox03.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup05CheckBox03.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup05CheckBox04.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup05CheckBox04.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup05CheckBox05.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup05CheckBox05.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup05CheckBox06.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup05CheckBox06.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup05CheckBox07.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup05CheckBox07.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			// Group 06 runs CheckBox01 to 10; its caption is not set by a conditionGroup06Label
			// line, since GroupTwoOption01CheckBox takes that slot in the caption series above.
			conditionGroup06CheckBox01.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup06CheckBox01.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup06CheckBox02.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup06CheckBox02.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup06CheckBox03.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup06CheckBox03.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup06CheckBox04.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup06CheckBox04.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup06CheckBox05.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup06CheckBox05.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup06CheckBox06.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup06CheckBox06.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup06CheckBox07.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup06CheckBox07.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup06CheckBox08.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup06CheckBox08.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup06CheckBox09.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup06CheckBox09.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup06CheckBox10.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup06CheckBox10.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			// Groups 07 and 08 each have ten check boxes numbered 01 to 10 with no gaps, so both
			// groups get 20 assignments apiece.
			conditionGroup07CheckBox01.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup07CheckBox01.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup07CheckBox02.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup07CheckBox02.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup07CheckBox03.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup07CheckBox03.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup07CheckBox04.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup07CheckBox04.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup07CheckBox05.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup07CheckBox05.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup07CheckBox06.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup07CheckBox06.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup07CheckBox07.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup07CheckBox07.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup07CheckBox08.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup07CheckBox08.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup07CheckBox09.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup07CheckBox09.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup07CheckBox10.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup07CheckBox10.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup08CheckBox01.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup08CheckBox01.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup08CheckBox02.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup08CheckBox02.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup08CheckBox03.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup08CheckBox03.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup08CheckBox04.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup08CheckBox04.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup08CheckBox05.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup08CheckBox05.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup08CheckBox06.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup08CheckBox06.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup08CheckBox07.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup08CheckBox07.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup08CheckBox08.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup08CheckBox08.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup08CheckBox09.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup08CheckBox09.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup08CheckBox10.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup08CheckBox10.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			// Groups 09 and 10 each have seven check boxes, 01 to 07, matching the size of groups
			// 02 and 05.
			conditionGroup09CheckBox01.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup09CheckBox01.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup09CheckBox02.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup09CheckBox02.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup09CheckBox03.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup09CheckBox03.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup09CheckBox04.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup09CheckBox04.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup09CheckBox05.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup09CheckBox05.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup09CheckBox06.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup09CheckBox06.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup09CheckBox07.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup09CheckBox07.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup10CheckBox01.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup10CheckBox01.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup10CheckBox02.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup10CheckBox02.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup10CheckBox03.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup10CheckBox03.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup10CheckBox04.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup10CheckBox04.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup10CheckBox05.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup10CheckBox05.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup10CheckBox06.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup10CheckBox06.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup10CheckBox07.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup10CheckBox07.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			// Groups 11 and 12 are the largest, with twelve check boxes each numbered 01 to 12, 24
			// assignments per group.
			conditionGroup11CheckBox01.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup11CheckBox01.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup11CheckBox02.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup11CheckBox02.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup11CheckBox03.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup11CheckBox03.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup11CheckBox04.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup11CheckBox04.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup11CheckBox05.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup11CheckBox05.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup11CheckBox06.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup11CheckBox06.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup11CheckBox07.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup11CheckBox07.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup11CheckBox08.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup11CheckBox08.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup11CheckBox09.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup11CheckBox09.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup11CheckBox10.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup11CheckBox10.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup11CheckBox11.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup11CheckBox11.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup11CheckBox12.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup11CheckBox12.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			// With group 12 done, all 103 named condition check boxes hold CheckBoxBackground and
			// CheckBoxForeground brushes from this call.
			conditionGroup12CheckBox01.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup12CheckBox01.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup12CheckBox02.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup12CheckBox02.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup12CheckBox03.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup12CheckBox03.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup12CheckBox04.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup12CheckBox04.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup12CheckBox05.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup12CheckBox05.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup12CheckBox06.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup12CheckBox06.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup12CheckBox07.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup12CheckBox07.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup12CheckBox08.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup12CheckBox08.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup12CheckBox09.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup12CheckBox09.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup12CheckBox10.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup12CheckBox10.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup12CheckBox11.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup12CheckBox11.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			conditionGroup12CheckBox12.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
			conditionGroup12CheckBox12.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);

			// The five command buttons take the Button pair and are set in the order 01, 03, 04,
			// 05, 02, which does not matter since each line writes a separate control. With the
			// default WPF button template, hover and pressed states draw their own colours over
			// this Background, so these brushes decide the resting look.
			commandButton01.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
			commandButton01.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);

			commandButton03.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
			commandButton03.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);

			commandButton04.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
			commandButton04.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);

			commandButton05.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
			commandButton05.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);

			commandButton02.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
			commandButton02.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);

			// panelTitleLabel01 to 03 are filled with LabelBackground like the condition group
			// captions, so panel and group headings change together when the label colours change.
			panelTitleLabel01.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			panelTitleLabel01.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			panelTitleLabel02.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			panelTitleLabel02.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			panelTitleLabel03.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			panelTitleLabel03.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			// The children of optionsPanel are not named individually; the loop walks them by
			// index and themes only those whose runtime type is exactly CheckBox, leaving every
			// other kind of child as it was. The loop neither adds nor removes children, so
			// Children.Count stays fixed during it, and an empty panel simply runs zero
			// iterations.
			for (int i=0; i<optionsPanel.Children.Count; i++)
			{
				// GetType() == typeof(CheckBox) is an exact type match: an instance of a class
				// derived from CheckBox fails it and is skipped, and because the test is exact the
				// cast inside the branch cannot throw InvalidCastException.
				if (optionsPanel.Children[i].GetType() == typeof(CheckBox))
				{
					((CheckBox)optionsPanel.Children[i]).Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
					((CheckBox)optionsPanel.Children[i]).Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);
				}
			}

			// GroupFourPanel is scanned the same way, and only its direct children are examined; a
			// CheckBox nested inside another panel or border within GroupFourPanel is not in this
			// collection and is not recoloured by this loop.
			for (int i=0; i<GroupFourPanel.Children.Count; i++)
			{
				// As in the loop above, only exact CheckBox children match, so labels, radio
				// buttons or any other child type in GroupFourPanel keep their previous colours.
				if (GroupFourPanel.Children[i].GetType() == typeof(CheckBox))
				{
					((CheckBox)GroupFourPanel.Children[i]).Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
					((CheckBox)GroupFourPanel.Children[i]).Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);
				}
			}

			// GroupFivePanel is the only panel with three kinds of themed children: check boxes
			// and radio buttons take the CheckBox pair, labels take the Label pair. The three
			// tests compare against three unrelated exact types, so at most one branch runs for
			// any child.
			for (int i=0; i<GroupFivePanel.Children.Count; i++)
			{
				if (GroupFivePanel.Children[i].GetType() == typeof(CheckBox))
				{
					((CheckBox)GroupFivePanel.Children[i]).Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
					((CheckBox)GroupFivePanel.Children[i]).Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);
				}

				// RadioButton derives from ToggleButton, not from CheckBox, so it fails the
				// CheckBox test above and needs this branch of its own; the radio buttons in this
				// panel are given the check box colours, the same pair the choice radio buttons
				// use for their text.
				if (GroupFivePanel.Children[i].GetType() == typeof(RadioButton))
				{
					((RadioButton)GroupFivePanel.Children[i]).Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxBackground);
					((RadioButton)GroupFivePanel.Children[i]).Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CheckBoxForeground);
				}

				// Worked case: for children Label, RadioButton, TextBox in that order, iteration 0
				// gives the Label LabelBackground and LabelForeground, iteration 1 gives the
				// RadioButton CheckBoxBackground and CheckBoxForeground, and iteration 2 matches
				// no test and leaves the TextBox unchanged.
				if (GroupFivePanel.Children[i].GetType() == typeof(Label))
				{
					((Label)GroupFivePanel.Children[i]).Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
					((Label)GroupFivePanel.Children[i]).Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);
				}
			}





			// gridHeaderLabel11 and 12 are set before 01 to 10; all twelve grid header labels get
			// the filled label look, and the order is irrelevant because each line writes a
			// different control.
			gridHeaderLabel11.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			gridHeaderLabel11.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			gridHeaderLabel12.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			gridHeaderLabel12.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			// gridHeaderLabel01 to 10 continue in numeric order with the same Label pair, so every
			// grid header tracks LabelBackground and LabelForeground together.
			gridHeaderLabel01.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			gridHeaderLabel01.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			gridHeaderLabel02.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			gridHeaderLabel02.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			gridHeaderLabel03.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			gridHeaderLabel03.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			gridHeaderLabel04.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			gridHeaderLabel04.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			gridHeaderLabel05.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			gridHeaderLabel05.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			gridHeaderLabel06.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			gridHeaderLabel06.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			gridHeaderLabel07.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			gridHeaderLabel07.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			gridHeaderLabel08.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			gridHeaderLabel08.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			gridHeaderLabel09.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			gridHeaderLabel09.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			gridHeaderLabel10.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			gridHeaderLabel10.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			// groupHeaderLabel01 to groupHeaderLabel70 follow: seventy labels and 140 assignments,
			// each filled with LabelBackground and drawn in LabelForeground. They are named
			// individually, so a 71st label added to the layout stays uncoloured here until a
			// matching pair of lines is written.
			groupHeaderLabel01.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel01.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel02.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel02.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel03.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel03.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel04.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel04.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel05.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel05.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel06.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel06.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel07.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel07.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel08.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel08.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel09.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel09.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel10.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel10.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel11.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel11.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel12.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel12.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel13.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel13.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel14.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel14.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel15.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel15.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel16.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel16.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel17.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel17.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel18.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel18.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel19.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel19.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel20.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel20.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel21.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel21.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel22.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel22.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel23.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel23.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel24.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			// Each label in this series receives two new brushes per call, so one call builds 140
			// brushes for this series alone; a second call replaces them, and the earlier brushes
			// become collectable once no control refers to them.
			groupHeaderLabel24.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel25.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel25.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel26.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel26.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel27.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel27.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel28.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel28.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel29.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel29.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel30.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel30.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel31.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel31.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel32.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel32.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel33.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel33.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel34.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel34.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel35.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel35.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel36.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel36.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel37.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel37.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel38.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel38.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel39.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel39.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel40.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel40.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel41.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel41.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel42.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel42.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel43.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel43.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel44.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel44.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel45.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel45.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel46.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel46.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel47.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel47.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel48.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel48.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel49.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel49.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel50.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel50.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel51.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel51.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel52.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel52.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel53.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel53.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel54.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel54.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel55.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel55.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel56.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel56.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel57.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel57.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel58.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel58.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel59.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel59.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel60.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel60.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel61.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel61.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel62.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel62.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel63.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel63.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel64.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel64.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel65.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel65.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel66.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel66.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel67.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel67.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel68.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel68.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			groupHeaderLabel69.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel69.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

			// groupHeaderLabel70 is the last control coloured; once the method returns, every
			// control it named or found by type holds brushes built from GlobalState.ThemeColors
			// as read during this call.
			groupHeaderLabel70.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
			groupHeaderLabel70.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.LabelForeground);
		}
	}
}
