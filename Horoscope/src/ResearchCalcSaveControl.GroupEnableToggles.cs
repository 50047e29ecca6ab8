/*
 * Puts whole groups of option controls on this WPF window into one of two fixed states: enabled
 * and checked, or disabled and unchecked. Each handler targets one named group and walks its
 * options from 01 upward, writing IsEnabled and then IsChecked from two local booleans that hold
 * the same constant. Groups One to Eighteen have twelve options each, and groups Nineteen to
 * TwentyThree have ten. No state is kept between calls; the controls themselves hold it, so
 * whichever handler ran last for a group decides that group's state. Only groups Two and Seventeen
 * have handlers for both directions.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;


namespace Horoscope
{
    /// <summary>
    /// ResearchCalcSaveControl.xaml の相互作用ロジック
    /// </summary>
    public sealed partial class ResearchCalcSaveControl : Window
    {
        #region 全体の選択と解除
        /// <summary>
        /// Clears group One, so options 01 through 12 all end disabled and unchecked. The signature
        /// matches RoutedEventHandler, but neither b nor e is read, so a direct call with null
        /// arguments behaves exactly like a routed-event call. Nothing is tested first, so running
        /// it on a group that is already cleared changes nothing. Like any access to these
        /// controls, it must run on the thread that owns the window, or WPF throws
        /// InvalidOperationException.
        /// </summary>
        private void DisableAndUncheckGroupOne(object b, RoutedEventArgs e)
        {
            // Both locals are false, and keeping them equal is what makes a cleared option both
            // blocked and empty. Setting only one to true would leave options that the user cannot
            // click but that still show as checked.
            var isHoroscopeAllN = false;
            var isHoroscopeAllB = false;

            // IsEnabled is written before IsChecked for each option. Disabling a control only
            // blocks user input, so the uncheck on the next line still takes effect on the already
            // disabled control.
            GroupOneOption01.IsEnabled = isHoroscopeAllN;
            GroupOneOption01.IsChecked = isHoroscopeAllB;
            GroupOneOption02.IsEnabled = isHoroscopeAllN;
            GroupOneOption02.IsChecked = isHoroscopeAllB;
            GroupOneOption03.IsEnabled = isHoroscopeAllN;
            GroupOneOption03.IsChecked = isHoroscopeAllB;
            GroupOneOption04.IsEnabled = isHoroscopeAllN;
            GroupOneOption04.IsChecked = isHoroscopeAllB;
            GroupOneOption05.IsEnabled = isHoroscopeAllN;
            GroupOneOption05.IsChecked = isHoroscopeAllB;
            GroupOneOption06.IsEnabled = isHoroscopeAllN;
            GroupOneOption06.IsChecked = isHoroscopeAllB;
            GroupOneOption07.IsEnabled = isHoroscopeAllN;
            GroupOneOption07.IsChecked = isHoroscopeAllB;
            GroupOneOption08.IsEnabled = isHoroscopeAllN;
            GroupOneOption08.IsChecked = isHoroscopeAllB;
            GroupOneOption09.IsEnabled = isHoroscopeAllN;
            GroupOneOption09.IsChecked = isHoroscopeAllB;
            GroupOneOption10.IsEnabled = isHoroscopeAllN;
            GroupOneOption10.IsChecked = isHoroscopeAllB;
            GroupOneOption11.IsEnabled = isHoroscopeAllN;
            GroupOneOption11.IsChecked = isHoroscopeAllB;
            GroupOneOption12.IsEnabled = isHoroscopeAllN;
            // Option 12 is the last in group One; twelve options make 24 property writes per call.
            GroupOneOption12.IsChecked = isHoroscopeAllB;
        }

        /// <summary>
        /// Turns on every option of group Two, 01 through 12, so each becomes clickable and
        /// checked. DisableAndUncheckGroupTwo undoes exactly these writes, so when both run, the
        /// second call decides the final state. For example, disable followed by enable leaves all
        /// twelve options enabled and checked, and the reverse order leaves all twelve blocked and
        /// empty.
        /// </summary>
        private void EnableAndCheckGroupTwo(object b, RoutedEventArgs e)
        {
            // Both locals are true. WPF coerces IsEnabled from the parent element, so if a
            // containing element is disabled, each option still reads IsEnabled as false after
            // this handler, although IsChecked becomes true.
            var isHoroscopeAllY = true;
            var isHoroscopeAllC = true;

            // Writes go option by option, enabled first and then checked. Both values are
            // constants, so swapping the two writes within a pair would not change the end state.
            GroupTwoOption01.IsEnabled = isHoroscopeAllY;
            GroupTwoOption01.IsChecked = isHoroscopeAllC;
            GroupTwoOption02.IsEnabled = isHoroscopeAllY;
            GroupTwoOption02.IsChecked = isHoroscopeAllC;
            GroupTwoOption03.IsEnabled = isHoroscopeAllY;
            GroupTwoOption03.IsChecked = isHoroscopeAllC;
            GroupTwoOption04.IsEnabled = isHoroscopeAllY;
            GroupTwoOption04.IsChecked = isHoroscopeAllC;
            GroupTwoOption05.IsEnabled = isHoroscopeAllY;
            GroupTwoOption05.IsChecked = isHoroscopeAllC;
            GroupTwoOption06.IsEnabled = isHoroscopeAllY;
            GroupTwoOption06.IsChecked = isHoroscopeAllC;
            GroupTwoOption07.IsEnabled = isHoroscopeAllY;
            GroupTwoOption07.IsChecked = isHoroscopeAllC;
            GroupTwoOption08.IsEnabled = isHoroscopeAllY;
            GroupTwoOption08.IsChecked = isHoroscopeAllC;
            GroupTwoOption09.IsEnabled = isHoroscopeAllY;
            GroupTwoOption09.IsChecked = isHoroscopeAllC;
            GroupTwoOption10.IsEnabled = isHoroscopeAllY;
            GroupTwoOption10.IsChecked = isHoroscopeAllC;
            GroupTwoOption11.IsEnabled = isHoroscopeAllY;
            GroupTwoOption11.IsChecked = isHoroscopeAllC;
            GroupTwoOption12.IsEnabled = isHoroscopeAllY;
            GroupTwoOption12.IsChecked = isHoroscopeAllC;
        }

        /// <summary>
        /// Reverses EnableAndCheckGroupTwo for the same twelve controls, leaving each option of
        /// group Two disabled and unchecked. The two handlers touch identical controls in identical
        /// order. An option added to group Two has to go into both handlers, or one direction will
        /// leave it behind.
        /// </summary>
        private void DisableAndUncheckGroupTwo(object b, RoutedEventArgs e)
        {
            // Both locals are false. Assigning a dependency property the value it already holds
            // raises no change notification, so repeated calls on an already cleared group have no
            // visible effect.
            var isHoroscopeAllN = false;
            var isHoroscopeAllB = false;

            // Options are visited in the same 01 to 12 order as in the enabling handler, so the
            // two methods can be compared line by line when either one is edited.
            GroupTwoOption01.IsEnabled = isHoroscopeAllN;
            GroupTwoOption01.IsChecked = isHoroscopeAllB;
            GroupTwoOption02.IsEnabled = isHoroscopeAllN;
            GroupTwoOption02.IsChecked = isHoroscopeAllB;
            GroupTwoOption03.IsEnabled = isHoroscopeAllN;
            GroupTwoOption03.IsChecked = isHoroscopeAllB;
            GroupTwoOption04.IsEnabled = isHoroscopeAllN;
            GroupTwoOption04.IsChecked = isHoroscopeAllB;
            GroupTwoOption05.IsEnabled = isHoroscopeAllN;
            GroupTwoOption05.IsChecked = isHoroscopeAllB;
            GroupTwoOption06.IsEnabled = isHoroscopeAllN;
            GroupTwoOption06.IsChecked = isHoroscopeAllB;
            GroupTwoOption07.IsEnabled = isHoroscopeAllN;
            GroupTwoOption07.IsChecked = isHoroscopeAllB;
            GroupTwoOption08.IsEnabled = isHoroscopeAllN;
            GroupTwoOption08.IsChecked = isHoroscopeAllB;
            GroupTwoOption09.IsEnabled = isHoroscopeAllN;
            GroupTwoOption09.IsChecked = isHoroscopeAllB;
            GroupTwoOption10.IsEnabled = isHoroscopeAllN;
            GroupTwoOption10.IsChecked = isHoroscopeAllB;
            GroupTwoOption11.IsEnabled = isHoroscopeAllN;
            GroupTwoOption11.IsChecked = isHoroscopeAllB;
            GroupTwoOption12.IsEnabled = isHoroscopeAllN;
            // Option 12 closes group Two; after this write every option in the group has IsEnabled
            // and IsChecked both false.
            GroupTwoOption12.IsChecked = isHoroscopeAllB;
        }

        /// <summary>
        /// Clears group Three: its twelve options all end disabled and unchecked, whatever state
        /// they held before. The body has the same shape as every other disabling handler, so a
        /// change to how a group is cleared, such as keeping the checked state, has to be repeated
        /// in each of them to keep the groups consistent.
        /// </summary>
        private void DisableAndUncheckGroupThree(object b, RoutedEventArgs e)
        {
            // These are locals that start from the same constants on every call, so nothing
            // carries over from one call to the next.
            var isHoroscopeAllN = false;
            var isHoroscopeAllB = false;

            GroupThreeOption01.IsEnabled = isHoroscopeAllN;
            GroupThreeOption01.IsChecked = isHoroscopeAllB;
            GroupThreeOption02.IsEnabled = isHoroscopeAllN;
            GroupThreeOption02.IsChecked = isHoroscopeAllB;
            GroupThreeOption03.IsEnabled = isHoroscopeAllN;
            GroupThreeOption03.IsChecked = isHoroscopeAllB;
            GroupThreeOption04.IsEnabled = isHoroscopeAllN;
            GroupThreeOption04.IsChecked = isHoroscopeAllB;
            GroupThreeOption05.IsEnabled = isHoroscopeAllN;
            GroupThreeOption05.IsChecked = isHoroscopeAllB;
            GroupThreeOption06.IsEnabled = isHoroscopeAllN;
            GroupThreeOption06.IsChecked = isHoroscopeAllB;
            GroupThreeOption07.IsEnabled = isHoroscopeAllN;
            GroupThreeOption07.IsChecked = isHoroscopeAllB;
            GroupThreeOption08.IsEnabled = isHoroscopeAllN;
            GroupThreeOption08.IsChecked = isHoroscopeAllB;
            GroupThreeOption09.IsEnabled = isHoroscopeAllN;
            GroupThreeOption09.IsChecked = isHoroscopeAllB;
            GroupThreeOption10.IsEnabled = isHoroscopeAllN;
            GroupThreeOption10.IsChecked = isHoroscopeAllB;
            GroupThreeOption11.IsEnabled = isHoroscopeAllN;
            GroupThreeOption11.IsChecked = isHoroscopeAllB;
            GroupThreeOption12.IsEnabled = isHoroscopeAllN;
            GroupThreeOption12.IsChecked = isHoroscopeAllB;
        }

        /// <summary>
        /// Switches on group Four, so options 01 through 12 each become enabled and checked. The
        /// effect is unconditional: any partial selection the user made in the group is
        /// overwritten, and all twelve end checked.
        /// </summary>
        private void EnableAndCheckGroupFour(object b, RoutedEventArgs e)
        {
            // Both locals are true, so IsEnabled and IsChecked get the same value for every option
            // in the group.
            var isHoroscopeAllY = true;
            var isHoroscopeAllC = true;

            GroupFourOption01.IsEnabled = isHoroscopeAllY;
            GroupFourOption01.IsChecked = isHoroscopeAllC;
            GroupFourOption02.IsEnabled = isHoroscopeAllY;
            GroupFourOption02.IsChecked = isHoroscopeAllC;
            GroupFourOption03.IsEnabled = isHoroscopeAllY;
            GroupFourOption03.IsChecked = isHoroscopeAllC;
            GroupFourOption04.IsEnabled = isHoroscopeAllY;
            GroupFourOption04.IsChecked = isHoroscopeAllC;
            GroupFourOption05.IsEnabled = isHoroscopeAllY;
            GroupFourOption05.IsChecked = isHoroscopeAllC;
            GroupFourOption06.IsEnabled = isHoroscopeAllY;
            GroupFourOption06.IsChecked = isHoroscopeAllC;
            GroupFourOption07.IsEnabled = isHoroscopeAllY;
            GroupFourOption07.IsChecked = isHoroscopeAllC;
            GroupFourOption08.IsEnabled = isHoroscopeAllY;
            GroupFourOption08.IsChecked = isHoroscopeAllC;
            GroupFourOption09.IsEnabled = isHoroscopeAllY;
            GroupFourOption09.IsChecked = isHoroscopeAllC;
            GroupFourOption10.IsEnabled = isHoroscopeAllY;
            GroupFourOption10.IsChecked = isHoroscopeAllC;
            GroupFourOption11.IsEnabled = isHoroscopeAllY;
            GroupFourOption11.IsChecked = isHoroscopeAllC;
            GroupFourOption12.IsEnabled = isHoroscopeAllY;
            // Option 12 completes group Four; as in every group up to Eighteen, there are twelve
            // options and 24 assignments per call.
            GroupFourOption12.IsChecked = isHoroscopeAllC;
        }

        /// <summary>
        /// Clears group Five, options 01 to 12, to disabled and unchecked. The user's earlier
        /// choices inside the group are lost, because IsChecked is overwritten rather than saved.
        /// Enabling the group again brings back no earlier selection; only a later write sets the
        /// checked state again.
        /// </summary>
        private void DisableAndUncheckGroupFive(object b, RoutedEventArgs e)
        {
            // Both locals are false, so blocking input and clearing the check happen together for
            // each option.
            var isHoroscopeAllN = false;
            var isHoroscopeAllB = false;

            GroupFiveOption01.IsEnabled = isHoroscopeAllN;
            GroupFiveOption01.IsChecked = isHoroscopeAllB;
            GroupFiveOption02.IsEnabled = isHoroscopeAllN;
            GroupFiveOption02.IsChecked = isHoroscopeAllB;
            GroupFiveOption03.IsEnabled = isHoroscopeAllN;
            GroupFiveOption03.IsChecked = isHoroscopeAllB;
            GroupFiveOption04.IsEnabled = isHoroscopeAllN;
            GroupFiveOption04.IsChecked = isHoroscopeAllB;
            GroupFiveOption05.IsEnabled = isHoroscopeAllN;
            GroupFiveOption05.IsChecked = isHoroscopeAllB;
            GroupFiveOption06.IsEnabled = isHoroscopeAllN;
            GroupFiveOption06.IsChecked = isHoroscopeAllB;
            GroupFiveOption07.IsEnabled = isHoroscopeAllN;
            GroupFiveOption07.IsChecked = isHoroscopeAllB;
            GroupFiveOption08.IsEnabled = isHoroscopeAllN;
            GroupFiveOption08.IsChecked = isHoroscopeAllB;
            GroupFiveOption09.IsEnabled = isHoroscopeAllN;
            GroupFiveOption09.IsChecked = isHoroscopeAllB;
            GroupFiveOption10.IsEnabled = isHoroscopeAllN;
            GroupFiveOption10.IsChecked = isHoroscopeAllB;
            GroupFiveOption11.IsEnabled = isHoroscopeAllN;
            GroupFiveOption11.IsChecked = isHoroscopeAllB;
            GroupFiveOption12.IsEnabled = isHoroscopeAllN;
            GroupFiveOption12.IsChecked = isHoroscopeAllB;
        }

        /// <summary>
        /// Clears group Six in the same way: twelve options, each set to not enabled and not
        /// checked, with no branching and no early exit.
        /// </summary>
        private void DisableAndUncheckGroupSix(object b, RoutedEventArgs e)
        {
            // Both locals are false. Each GroupSixOption name is a field of this class, so
            // renaming or removing one of these controls stops this method from compiling rather
            // than failing at run time.
            var isHoroscopeAllN = false;
            var isHoroscopeAllB = false;

            GroupSixOption01.IsEnabled = isHoroscopeAllN;
            GroupSixOption01.IsChecked = isHoroscopeAllB;
            GroupSixOption02.IsEnabled = isHoroscopeAllN;
            GroupSixOption02.IsChecked = isHoroscopeAllB;
            GroupSixOption03.IsEnabled = isHoroscopeAllN;
            GroupSixOption03.IsChecked = isHoroscopeAllB;
            GroupSixOption04.IsEnabled = isHoroscopeAllN;
            GroupSixOption04.IsChecked = isHoroscopeAllB;
            GroupSixOption05.IsEnabled = isHoroscopeAllN;
            GroupSixOption05.IsChecked = isHoroscopeAllB;
            GroupSixOption06.IsEnabled = isHoroscopeAllN;
            GroupSixOption06.IsChecked = isHoroscopeAllB;
            GroupSixOption07.IsEnabled = isHoroscopeAllN;
            GroupSixOption07.IsChecked = isHoroscopeAllB;
            GroupSixOption08.IsEnabled = isHoroscopeAllN;
            GroupSixOption08.IsChecked = isHoroscopeAllB;
            GroupSixOption09.IsEnabled = isHoroscopeAllN;
            GroupSixOption09.IsChecked = isHoroscopeAllB;
            GroupSixOption10.IsEnabled = isHoroscopeAllN;
            GroupSixOption10.IsChecked = isHoroscopeAllB;
            GroupSixOption11.IsEnabled = isHoroscopeAllN;
            GroupSixOption11.IsChecked = isHoroscopeAllB;
            GroupSixOption12.IsEnabled = isHoroscopeAllN;
            GroupSixOption12.IsChecked = isHoroscopeAllB;
        }

        /// <summary>
        /// Enables and checks all twelve options of group Seven. Because b and e are ignored, the
        /// same fixed set of controls changes no matter which element raised the event.
        /// </summary>
        private void EnableAndCheckGroupSeven(object b, RoutedEventArgs e)
        {
            // Both locals are true, so every option in group Seven becomes clickable and checked
            // in the same call.
            var isHoroscopeAllY = true;
            var isHoroscopeAllC = true;

            GroupSevenOption01.IsEnabled = isHoroscopeAllY;
            GroupSevenOption01.IsChecked = isHoroscopeAllC;
            GroupSevenOption02.IsEnabled = isHoroscopeAllY;
            GroupSevenOption02.IsChecked = isHoroscopeAllC;
            GroupSevenOption03.IsEnabled = isHoroscopeAllY;
            GroupSevenOption03.IsChecked = isHoroscopeAllC;
            GroupSevenOption04.IsEnabled = isHoroscopeAllY;
            GroupSevenOption04.IsChecked = isHoroscopeAllC;
            GroupSevenOption05.IsEnabled = isHoroscopeAllY;
            GroupSevenOption05.IsChecked = isHoroscopeAllC;
            GroupSevenOption06.IsEnabled = isHoroscopeAllY;
            GroupSevenOption06.IsChecked = isHoroscopeAllC;
            GroupSevenOption07.IsEnabled = isHoroscopeAllY;
            GroupSevenOption07.IsChecked = isHoroscopeAllC;
            GroupSevenOption08.IsEnabled = isHoroscopeAllY;
            GroupSevenOption08.IsChecked = isHoroscopeAllC;
            GroupSevenOption09.IsEnabled = isHoroscopeAllY;
            GroupSevenOption09.IsChecked = isHoroscopeAllC;
            GroupSevenOption10.IsEnabled = isHoroscopeAllY;
            GroupSevenOption10.IsChecked = isHoroscopeAllC;
            GroupSevenOption11.IsEnabled = isHoroscopeAllY;
            GroupSevenOption11.IsChecked = isHoroscopeAllC;
            GroupSevenOption12.IsEnabled = isHoroscopeAllY;
            GroupSevenOption12.IsChecked = isHoroscopeAllC;
        }

        /// <summary>
        /// Enables and checks group Eight, options 01 through 12. The event argument e is never
        /// touched, so its Handled flag keeps whatever value it had and the routed event goes on
        /// routing after this handler returns.
        /// </summary>
        private void EnableAndCheckGroupEight(object b, RoutedEventArgs e)
        {
            // Both locals are true, giving each of the twelve options the same enabled and checked
            // state.
            var isHoroscopeAllY = true;
            var isHoroscopeAllC = true;

            GroupEightOption01.IsEnabled = isHoroscopeAllY;
            GroupEightOption01.IsChecked = isHoroscopeAllC;
            GroupEightOption02.IsEnabled = isHoroscopeAllY;
            GroupEightOption02.IsChecked = isHoroscopeAllC;
            GroupEightOption03.IsEnabled = isHoroscopeAllY;
            GroupEightOption03.IsChecked = isHoroscopeAllC;
            GroupEightOption04.IsEnabled = isHoroscopeAllY;
            GroupEightOption04.IsChecked = isHoroscopeAllC;
            GroupEightOption05.IsEnabled = isHoroscopeAllY;
            GroupEightOption05.IsChecked = isHoroscopeAllC;
            GroupEightOption06.IsEnabled = isHoroscopeAllY;
            GroupEightOption06.IsChecked = isHoroscopeAllC;
            GroupEightOption07.IsEnabled = isHoroscopeAllY;
            GroupEightOption07.IsChecked = isHoroscopeAllC;
            GroupEightOption08.IsEnabled = isHoroscopeAllY;
            GroupEightOption08.IsChecked = isHoroscopeAllC;
            GroupEightOption09.IsEnabled = isHoroscopeAllY;
            GroupEightOption09.IsChecked = isHoroscopeAllC;
            GroupEightOption10.IsEnabled = isHoroscopeAllY;
            GroupEightOption10.IsChecked = isHoroscopeAllC;
            GroupEightOption11.IsEnabled = isHoroscopeAllY;
            GroupEightOption11.IsChecked = isHoroscopeAllC;
            GroupEightOption12.IsEnabled = isHoroscopeAllY;
            GroupEightOption12.IsChecked = isHoroscopeAllC;
        }

        /// <summary>
        /// Clears group Nine: all twelve options end disabled and unchecked. Once the group is
        /// disabled, the user cannot re-check any option from the window; only a handler that
        /// writes IsEnabled true can open the group again.
        /// </summary>
        private void DisableAndUncheckGroupNine(object b, RoutedEventArgs e)
        {
            // Both locals are false, so no option in group Nine is left clickable or checked.
            var isHoroscopeAllN = false;
            var isHoroscopeAllB = false;

            GroupNineOption01.IsEnabled = isHoroscopeAllN;
            GroupNineOption01.IsChecked = isHoroscopeAllB;
            GroupNineOption02.IsEnabled = isHoroscopeAllN;
            GroupNineOption02.IsChecked = isHoroscopeAllB;
            GroupNineOption03.IsEnabled = isHoroscopeAllN;
            GroupNineOption03.IsChecked = isHoroscopeAllB;
            GroupNineOption04.IsEnabled = isHoroscopeAllN;
            GroupNineOption04.IsChecked = isHoroscopeAllB;
            GroupNineOption05.IsEnabled = isHoroscopeAllN;
            GroupNineOption05.IsChecked = isHoroscopeAllB;
            GroupNineOption06.IsEnabled = isHoroscopeAllN;
            GroupNineOption06.IsChecked = isHoroscopeAllB;
            GroupNineOption07.IsEnabled = isHoroscopeAllN;
            GroupNineOption07.IsChecked = isHoroscopeAllB;
            GroupNineOption08.IsEnabled = isHoroscopeAllN;
            GroupNineOption08.IsChecked = isHoroscopeAllB;
            GroupNineOption09.IsEnabled = isHoroscopeAllN;
            GroupNineOption09.IsChecked = isHoroscopeAllB;
            GroupNineOption10.IsEnabled = isHoroscopeAllN;
            GroupNineOption10.IsChecked = isHoroscopeAllB;
            GroupNineOption11.IsEnabled = isHoroscopeAllN;
            GroupNineOption11.IsChecked = isHoroscopeAllB;
            GroupNineOption12.IsEnabled = isHoroscopeAllN;
            GroupNineOption12.IsChecked = isHoroscopeAllB;
        }

        /// <summary>
        /// Clears group Ten in the same way, setting options 01 through 12 to disabled and
        /// unchecked with 24 fixed writes.
        /// </summary>
        private void DisableAndUncheckGroupTen(object b, RoutedEventArgs e)
        {
            // Both locals are false, so each option is blocked and emptied in one pass.
            var isHoroscopeAllN = false;
            var isHoroscopeAllB = false;

            GroupTenOption01.IsEnabled = isHoroscopeAllN;
            GroupTenOption01.IsChecked = isHoroscopeAllB;
            GroupTenOption02.IsEnabled = isHoroscopeAllN;
            GroupTenOption02.IsChecked = isHoroscopeAllB;
            GroupTenOption03.IsEnabled = isHoroscopeAllN;
            GroupTenOption03.IsChecked = isHoroscopeAllB;
            GroupTenOption04.IsEnabled = isHoroscopeAllN;
            GroupTenOption04.IsChecked = isHoroscopeAllB;
            GroupTenOption05.IsEnabled = isHoroscopeAllN;
            GroupTenOption05.IsChecked = isHoroscopeAllB;
            GroupTenOption06.IsEnabled = isHoroscopeAllN;
            GroupTenOption06.IsChecked = isHoroscopeAllB;
            GroupTenOption07.IsEnabled = isHoroscopeAllN;
            GroupTenOption07.IsChecked = isHoroscopeAllB;
            GroupTenOption08.IsEnabled = isHoroscopeAllN;
            GroupTenOption08.IsChecked = isHoroscopeAllB;
            GroupTenOption09.IsEnabled = isHoroscopeAllN;
            GroupTenOption09.IsChecked = isHoroscopeAllB;
            GroupTenOption10.IsEnabled = isHoroscopeAllN;
            GroupTenOption10.IsChecked = isHoroscopeAllB;
            GroupTenOption11.IsEnabled = isHoroscopeAllN;
            GroupTenOption11.IsChecked = isHoroscopeAllB;
            GroupTenOption12.IsEnabled = isHoroscopeAllN;
            GroupTenOption12.IsChecked = isHoroscopeAllB;
        }

        /// <summary>
        /// Enables and checks all twelve options of group Eleven. If an option was already enabled
        /// and checked, its writes change nothing and raise no property-change notification.
        /// </summary>
        private void EnableAndCheckGroupEleven(object b, RoutedEventArgs e)
        {
            // Both locals are true, so the group's enabled and checked states match after the
            // call.
            var isHoroscopeAllY = true;
            var isHoroscopeAllC = true;

            GroupElevenOption01.IsEnabled = isHoroscopeAllY;
            GroupElevenOption01.IsChecked = isHoroscopeAllC;
            GroupElevenOption02.IsEnabled = isHoroscopeAllY;
            GroupElevenOption02.IsChecked = isHoroscopeAllC;
            GroupElevenOption03.IsEnabled = isHoroscopeAllY;
            GroupElevenOption03.IsChecked = isHoroscopeAllC;
            GroupElevenOption04.IsEnabled = isHoroscopeAllY;
            GroupElevenOption04.IsChecked = isHoroscopeAllC;
            GroupElevenOption05.IsEnabled = isHoroscopeAllY;
            GroupElevenOption05.IsChecked = isHoroscopeAllC;
            GroupElevenOption06.IsEnabled = isHoroscopeAllY;
            GroupElevenOption06.IsChecked = isHoroscopeAllC;
            GroupElevenOption07.IsEnabled = isHoroscopeAllY;
            GroupElevenOption07.IsChecked = isHoroscopeAllC;
            GroupElevenOption08.IsEnabled = isHoroscopeAllY;
            GroupElevenOption08.IsChecked = isHoroscopeAllC;
            GroupElevenOption09.IsEnabled = isHoroscopeAllY;
            GroupElevenOption09.IsChecked = isHoroscopeAllC;
            GroupElevenOption10.IsEnabled = isHoroscopeAllY;
            GroupElevenOption10.IsChecked = isHoroscopeAllC;
            GroupElevenOption11.IsEnabled = isHoroscopeAllY;
            GroupElevenOption11.IsChecked = isHoroscopeAllC;
            GroupElevenOption12.IsEnabled = isHoroscopeAllY;
            GroupElevenOption12.IsChecked = isHoroscopeAllC;
        }

        /// <summary>
        /// Enables and checks group Twelve, options 01 to 12. The call has no return value and
        /// takes no decision, so its result is always the same twelve controls in the same state.
        /// </summary>
        private void EnableAndCheckGroupTwelve(object b, RoutedEventArgs e)
        {
            var isHoroscopeAllY = true;
            var isHoroscopeAllC = true;

            GroupTwelveOption01.IsEnabled = isHoroscopeAllY;
            GroupTwelveOption01.IsChecked = isHoroscopeAllC;
            GroupTwelveOption02.IsEnabled = isHoroscopeAllY;
            GroupTwelveOption02.IsChecked = isHoroscopeAllC;
            GroupTwelveOption03.IsEnabled = isHoroscopeAllY;
            GroupTwelveOption03.IsChecked = isHoroscopeAllC;
            GroupTwelveOption04.IsEnabled = isHoroscopeAllY;
            GroupTwelveOption04.IsChecked = isHoroscopeAllC;
            GroupTwelveOption05.IsEnabled = isHoroscopeAllY;
            GroupTwelveOption05.IsChecked = isHoroscopeAllC;
            GroupTwelveOption06.IsEnabled = isHoroscopeAllY;
            GroupTwelveOption06.IsChecked = isHoroscopeAllC;
            GroupTwelveOption07.IsEnabled = isHoroscopeAllY;
            GroupTwelveOption07.IsChecked = isHoroscopeAllC;
            GroupTwelveOption08.IsEnabled = isHoroscopeAllY;
            GroupTwelveOption08.IsChecked = isHoroscopeAllC;
            GroupTwelveOption09.IsEnabled = isHoroscopeAllY;
            GroupTwelveOption09.IsChecked = isHoroscopeAllC;
            GroupTwelveOption10.IsEnabled = isHoroscopeAllY;
            GroupTwelveOption10.IsChecked = isHoroscopeAllC;
            GroupTwelveOption11.IsEnabled = isHoroscopeAllY;
            GroupTwelveOption11.IsChecked = isHoroscopeAllC;
            GroupTwelveOption12.IsEnabled = isHoroscopeAllY;
            GroupTwelveOption12.IsChecked = isHoroscopeAllC;
        }

        /// <summary>
        /// Enables and checks group Thirteen, all twelve options. As in the other enabling
        /// handlers, any option the user had unchecked within the group becomes checked again.
        /// </summary>
        private void EnableAndCheckGroupThirteen(object b, RoutedEventArgs e)
        {
            var isHoroscopeAllY = true;
            var isHoroscopeAllC = true;

            GroupThirteenOption01.IsEnabled = isHoroscopeAllY;
            GroupThirteenOption01.IsChecked = isHoroscopeAllC;
            GroupThirteenOption02.IsEnabled = isHoroscopeAllY;
            GroupThirteenOption02.IsChecked = isHoroscopeAllC;
            GroupThirteenOption03.IsEnabled = isHoroscopeAllY;
            GroupThirteenOption03.IsChecked = isHoroscopeAllC;
            GroupThirteenOption04.IsEnabled = isHoroscopeAllY;
            GroupThirteenOption04.IsChecked = isHoroscopeAllC;
            GroupThirteenOption05.IsEnabled = isHoroscopeAllY;
            GroupThirteenOption05.IsChecked = isHoroscopeAllC;
            GroupThirteenOption06.IsEnabled = isHoroscopeAllY;
            GroupThirteenOption06.IsChecked = isHoroscopeAllC;
            GroupThirteenOption07.IsEnabled = isHoroscopeAllY;
            GroupThirteenOption07.IsChecked = isHoroscopeAllC;
            GroupThirteenOption08.IsEnabled = isHoroscopeAllY;
            GroupThirteenOption08.IsChecked = isHoroscopeAllC;
            GroupThirteenOption09.IsEnabled = isHoroscopeAllY;
            GroupThirteenOption09.IsChecked = isHoroscopeAllC;
            GroupThirteenOption10.IsEnabled = isHoroscopeAllY;
            GroupThirteenOption10.IsChecked = isHoroscopeAllC;
            GroupThirteenOption11.IsEnabled = isHoroscopeAllY;
            GroupThirteenOption11.IsChecked = isHoroscopeAllC;
            GroupThirteenOption12.IsEnabled = isHoroscopeAllY;
            GroupThirteenOption12.IsChecked = isHoroscopeAllC;
        }

        /// <summary>
        /// Enables and checks group Fourteen, options 01 through 12, one enabled-then-checked pair
        /// per option.
        /// </summary>
        private void EnableAndCheckGroupFourteen(object b, RoutedEventArgs e)
        {
            var isHoroscopeAllY = true;
            var isHoroscopeAllC = true;

            GroupFourteenOption01.IsEnabled = isHoroscopeAllY;
            GroupFourteenOption01.IsChecked = isHoroscopeAllC;
            GroupFourteenOption02.IsEnabled = isHoroscopeAllY;
            GroupFourteenOption02.IsChecked = isHoroscopeAllC;
            GroupFourteenOption03.IsEnabled = isHoroscopeAllY;
            GroupFourteenOption03.IsChecked = isHoroscopeAllC;
            GroupFourteenOption04.IsEnabled = isHoroscopeAllY;
            GroupFourteenOption04.IsChecked = isHoroscopeAllC;
            GroupFourteenOption05.IsEnabled = isHoroscopeAllY;
            GroupFourteenOption05.IsChecked = isHoroscopeAllC;
            GroupFourteenOption06.IsEnabled = isHoroscopeAllY;
            GroupFourteenOption06.IsChecked = isHoroscopeAllC;
            GroupFourteenOption07.IsEnabled = isHoroscopeAllY;
            GroupFourteenOption07.IsChecked = isHoroscopeAllC;
            GroupFourteenOption08.IsEnabled = isHoroscopeAllY;
            GroupFourteenOption08.IsChecked = isHoroscopeAllC;
            GroupFourteenOption09.IsEnabled = isHoroscopeAllY;
            GroupFourteenOption09.IsChecked = isHoroscopeAllC;
            GroupFourteenOption10.IsEnabled = isHoroscopeAllY;
            GroupFourteenOption10.IsChecked = isHoroscopeAllC;
            GroupFourteenOption11.IsEnabled = isHoroscopeAllY;
            GroupFourteenOption11.IsChecked = isHoroscopeAllC;
            GroupFourteenOption12.IsEnabled = isHoroscopeAllY;
            GroupFourteenOption12.IsChecked = isHoroscopeAllC;
        }

        /// <summary>
        /// Enables and checks group Fifteen; its twelve options all become clickable and checked,
        /// regardless of prior state.
        /// </summary>
        private void EnableAndCheckGroupFifteen(object b, RoutedEventArgs e)
        {
            var isHoroscopeAllY = true;
            var isHoroscopeAllC = true;

            GroupFifteenOption01.IsEnabled = isHoroscopeAllY;
            GroupFifteenOption01.IsChecked = isHoroscopeAllC;
            GroupFifteenOption02.IsEnabled = isHoroscopeAllY;
            GroupFifteenOption02.IsChecked = isHoroscopeAllC;
            GroupFifteenOption03.IsEnabled = isHoroscopeAllY;
            GroupFifteenOption03.IsChecked = isHoroscopeAllC;
            GroupFifteenOption04.IsEnabled = isHoroscopeAllY;
            GroupFifteenOption04.IsChecked = isHoroscopeAllC;
            GroupFifteenOption05.IsEnabled = isHoroscopeAllY;
            GroupFifteenOption05.IsChecked = isHoroscopeAllC;
            GroupFifteenOption06.IsEnabled = isHoroscopeAllY;
            GroupFifteenOption06.IsChecked = isHoroscopeAllC;
            GroupFifteenOption07.IsEnabled = isHoroscopeAllY;
            GroupFifteenOption07.IsChecked = isHoroscopeAllC;
            GroupFifteenOption08.IsEnabled = isHoroscopeAllY;
            GroupFifteenOption08.IsChecked = isHoroscopeAllC;
            GroupFifteenOption09.IsEnabled = isHoroscopeAllY;
            GroupFifteenOption09.IsChecked = isHoroscopeAllC;
            GroupFifteenOption10.IsEnabled = isHoroscopeAllY;
            GroupFifteenOption10.IsChecked = isHoroscopeAllC;
            GroupFifteenOption11.IsEnabled = isHoroscopeAllY;
            GroupFifteenOption11.IsChecked = isHoroscopeAllC;
            GroupFifteenOption12.IsEnabled = isHoroscopeAllY;
            GroupFifteenOption12.IsChecked = isHoroscopeAllC;
        }

        /// <summary>
        /// Enables and checks group Sixteen, options 01 through 12. This has to run on the window's
        /// UI thread like the other handlers, since it writes control properties directly.
        /// </summary>
        private void EnableAndCheckGroupSixteen(object b, RoutedEventArgs e)
        {
            var isHoroscopeAllY = true;
            var isHoroscopeAllC = true;

            GroupSixteenOption01.IsEnabled = isHoroscopeAllY;
            GroupSixteenOption01.IsChecked = isHoroscopeAllC;
            GroupSixteenOption02.IsEnabled = isHoroscopeAllY;
            GroupSixteenOption02.IsChecked = isHoroscopeAllC;
            GroupSixteenOption03.IsEnabled = isHoroscopeAllY;
            GroupSixteenOption03.IsChecked = isHoroscopeAllC;
            GroupSixteenOption04.IsEnabled = isHoroscopeAllY;
            GroupSixteenOption04.IsChecked = isHoroscopeAllC;
            GroupSixteenOption05.IsEnabled = isHoroscopeAllY;
            GroupSixteenOption05.IsChecked = isHoroscopeAllC;
            GroupSixteenOption06.IsEnabled = isHoroscopeAllY;
            GroupSixteenOption06.IsChecked = isHoroscopeAllC;
            GroupSixteenOption07.IsEnabled = isHoroscopeAllY;
            GroupSixteenOption07.IsChecked = isHoroscopeAllC;
            GroupSixteenOption08.IsEnabled = isHoroscopeAllY;
            GroupSixteenOption08.IsChecked = isHoroscopeAllC;
            GroupSixteenOption09.IsEnabled = isHoroscopeAllY;
            GroupSixteenOption09.IsChecked = isHoroscopeAllC;
            GroupSixteenOption10.IsEnabled = isHoroscopeAllY;
            GroupSixteenOption10.IsChecked = isHoroscopeAllC;
            GroupSixteenOption11.IsEnabled = isHoroscopeAllY;
            GroupSixteenOption11.IsChecked = isHoroscopeAllC;
            GroupSixteenOption12.IsEnabled = isHoroscopeAllY;
            GroupSixteenOption12.IsChecked = isHoroscopeAllC;
        }

        /// <summary>
        /// Enables and checks group Seventeen, options 01 through 12. Group Seventeen also has a
        /// disabling handler that writes the same twelve controls in the same order, so the state
        /// after a sequence of calls is set by the last one. For example, enable, disable, enable
        /// leaves all twelve enabled and checked.
        /// </summary>
        private void EnableAndCheckGroupSeventeen(object b, RoutedEventArgs e)
        {
            // Both locals are true; the disabling counterpart uses false for both, so the two
            // handlers are exact opposites.
            var isHoroscopeAllY = true;
            var isHoroscopeAllC = true;

            GroupSeventeenOption01.IsEnabled = isHoroscopeAllY;
            GroupSeventeenOption01.IsChecked = isHoroscopeAllC;
            GroupSeventeenOption02.IsEnabled = isHoroscopeAllY;
            GroupSeventeenOption02.IsChecked = isHoroscopeAllC;
            GroupSeventeenOption03.IsEnabled = isHoroscopeAllY;
            GroupSeventeenOption03.IsChecked = isHoroscopeAllC;
            GroupSeventeenOption04.IsEnabled = isHoroscopeAllY;
            GroupSeventeenOption04.IsChecked = isHoroscopeAllC;
            GroupSeventeenOption05.IsEnabled = isHoroscopeAllY;
            GroupSeventeenOption05.IsChecked = isHoroscopeAllC;
            GroupSeventeenOption06.IsEnabled = isHoroscopeAllY;
            GroupSeventeenOption06.IsChecked = isHoroscopeAllC;
            GroupSeventeenOption07.IsEnabled = isHoroscopeAllY;
            GroupSeventeenOption07.IsChecked = isHoroscopeAllC;
            GroupSeventeenOption08.IsEnabled = isHoroscopeAllY;
            GroupSeventeenOption08.IsChecked = isHoroscopeAllC;
            GroupSeventeenOption09.IsEnabled = isHoroscopeAllY;
            GroupSeventeenOption09.IsChecked = isHoroscopeAllC;
            GroupSeventeenOption10.IsEnabled = isHoroscopeAllY;
            GroupSeventeenOption10.IsChecked = isHoroscopeAllC;
            GroupSeventeenOption11.IsEnabled = isHoroscopeAllY;
            GroupSeventeenOption11.IsChecked = isHoroscopeAllC;
            GroupSeventeenOption12.IsEnabled = isHoroscopeAllY;
            GroupSeventeenOption12.IsChecked = isHoroscopeAllC;
        }

        /// <summary>
        /// Disables and unchecks group Seventeen, undoing EnableAndCheckGroupSeventeen option for
        /// option. Between them, the two handlers move all twelve options together, so no option in
        /// group Seventeen can end up in a state different from the others through these calls.
        /// </summary>
        private void DisableAndUncheckGroupSeventeen(object b, RoutedEventArgs e)
        {
            // Both locals are false, so each option is blocked and cleared together.
            var isHoroscopeAllN = false;
            var isHoroscopeAllB = false;

            GroupSeventeenOption01.IsEnabled = isHoroscopeAllN;
            GroupSeventeenOption01.IsChecked = isHoroscopeAllB;
            GroupSeventeenOption02.IsEnabled = isHoroscopeAllN;
            GroupSeventeenOption02.IsChecked = isHoroscopeAllB;
            GroupSeventeenOption03.IsEnabled = isHoroscopeAllN;
            GroupSeventeenOption03.IsChecked = isHoroscopeAllB;
            GroupSeventeenOption04.IsEnabled = isHoroscopeAllN;
            GroupSeventeenOption04.IsChecked = isHoroscopeAllB;
            GroupSeventeenOption05.IsEnabled = isHoroscopeAllN;
            GroupSeventeenOption05.IsChecked = isHoroscopeAllB;
            GroupSeventeenOption06.IsEnabled = isHoroscopeAllN;
            GroupSeventeenOption06.IsChecked = isHoroscopeAllB;
            GroupSeventeenOption07.IsEnabled = isHoroscopeAllN;
            GroupSeventeenOption07.IsChecked = isHoroscopeAllB;
            GroupSeventeenOption08.IsEnabled = isHoroscopeAllN;
            GroupSeventeenOption08.IsChecked = isHoroscopeAllB;
            GroupSeventeenOption09.IsEnabled = isHoroscopeAllN;
            GroupSeventeenOption09.IsChecked = isHoroscopeAllB;
            GroupSeventeenOption10.IsEnabled = isHoroscopeAllN;
            GroupSeventeenOption10.IsChecked = isHoroscopeAllB;
            GroupSeventeenOption11.IsEnabled = isHoroscopeAllN;
            GroupSeventeenOption11.IsChecked = isHoroscopeAllB;
            GroupSeventeenOption12.IsEnabled = isHoroscopeAllN;
            GroupSeventeenOption12.IsChecked = isHoroscopeAllB;
        }

        /// <summary>
        /// Enables and checks group Eighteen, the last group with twelve options; from group
        /// Nineteen on, groups hold ten.
        /// </summary>
        private void EnableAndCheckGroupEighteen(object b, RoutedEventArgs e)
        {
            var isHoroscopeAllY = true;
            var isHoroscopeAllC = true;

            GroupEighteenOption01.IsEnabled = isHoroscopeAllY;
            GroupEighteenOption01.IsChecked = isHoroscopeAllC;
            GroupEighteenOption02.IsEnabled = isHoroscopeAllY;
            GroupEighteenOption02.IsChecked = isHoroscopeAllC;
            GroupEighteenOption03.IsEnabled = isHoroscopeAllY;
            GroupEighteenOption03.IsChecked = isHoroscopeAllC;
            GroupEighteenOption04.IsEnabled = isHoroscopeAllY;
            GroupEighteenOption04.IsChecked = isHoroscopeAllC;
            GroupEighteenOption05.IsEnabled = isHoroscopeAllY;
            GroupEighteenOption05.IsChecked = isHoroscopeAllC;
            GroupEighteenOption06.IsEnabled = isHoroscopeAllY;
            GroupEighteenOption06.IsChecked = isHoroscopeAllC;
            GroupEighteenOption07.IsEnabled = isHoroscopeAllY;
            GroupEighteenOption07.IsChecked = isHoroscopeAllC;
            GroupEighteenOption08.IsEnabled = isHoroscopeAllY;
            GroupEighteenOption08.IsChecked = isHoroscopeAllC;
            GroupEighteenOption09.IsEnabled = isHoroscopeAllY;
            GroupEighteenOption09.IsChecked = isHoroscopeAllC;
            GroupEighteenOption10.IsEnabled = isHoroscopeAllY;
            GroupEighteenOption10.IsChecked = isHoroscopeAllC;
            GroupEighteenOption11.IsEnabled = isHoroscopeAllY;
            GroupEighteenOption11.IsChecked = isHoroscopeAllC;
            GroupEighteenOption12.IsEnabled = isHoroscopeAllY;
            GroupEighteenOption12.IsChecked = isHoroscopeAllC;
        }

        /// <summary>
        /// Clears group Nineteen, which has ten options rather than twelve: 01 through 10, for 20
        /// writes. The count is set only by the listed names, so a new option needs its own pair of
        /// lines here.
        /// </summary>
        private void DisableAndUncheckGroupNineteen(object b, RoutedEventArgs e)
        {
            // Both locals are false, so each of the ten options ends disabled and unchecked.
            var isHoroscopeAllN = false;
            var isHoroscopeAllB = false;

            GroupNineteenOption01.IsEnabled = isHoroscopeAllN;
            GroupNineteenOption01.IsChecked = isHoroscopeAllB;
            GroupNineteenOption02.IsEnabled = isHoroscopeAllN;
            GroupNineteenOption02.IsChecked = isHoroscopeAllB;
            GroupNineteenOption03.IsEnabled = isHoroscopeAllN;
            GroupNineteenOption03.IsChecked = isHoroscopeAllB;
            GroupNineteenOption04.IsEnabled = isHoroscopeAllN;
            GroupNineteenOption04.IsChecked = isHoroscopeAllB;
            GroupNineteenOption05.IsEnabled = isHoroscopeAllN;
            GroupNineteenOption05.IsChecked = isHoroscopeAllB;
            GroupNineteenOption06.IsEnabled = isHoroscopeAllN;
            GroupNineteenOption06.IsChecked = isHoroscopeAllB;
            GroupNineteenOption07.IsEnabled = isHoroscopeAllN;
            GroupNineteenOption07.IsChecked = isHoroscopeAllB;
            GroupNineteenOption08.IsEnabled = isHoroscopeAllN;
            GroupNineteenOption08.IsChecked = isHoroscopeAllB;
            GroupNineteenOption09.IsEnabled = isHoroscopeAllN;
            GroupNineteenOption09.IsChecked = isHoroscopeAllB;
            GroupNineteenOption10.IsEnabled = isHoroscopeAllN;
            // Option 10 ends group Nineteen, two options short of the twelve used by groups One to
            // Eighteen.
            GroupNineteenOption10.IsChecked = isHoroscopeAllB;
        }

        /// <summary>
        /// Clears group Twenty, ten options from 01 to 10, to disabled and unchecked. Any selection
        /// the user made in the group is discarded.
        /// </summary>
        private void DisableAndUncheckGroupTwenty(object b, RoutedEventArgs e)
        {
            var isHoroscopeAllN = false;
            var isHoroscopeAllB = false;

            GroupTwentyOption01.IsEnabled = isHoroscopeAllN;
            GroupTwentyOption01.IsChecked = isHoroscopeAllB;
            GroupTwentyOption02.IsEnabled = isHoroscopeAllN;
            GroupTwentyOption02.IsChecked = isHoroscopeAllB;
            GroupTwentyOption03.IsEnabled = isHoroscopeAllN;
            GroupTwentyOption03.IsChecked = isHoroscopeAllB;
            GroupTwentyOption04.IsEnabled = isHoroscopeAllN;
            GroupTwentyOption04.IsChecked = isHoroscopeAllB;
            GroupTwentyOption05.IsEnabled = isHoroscopeAllN;
            GroupTwentyOption05.IsChecked = isHoroscopeAllB;
            GroupTwentyOption06.IsEnabled = isHoroscopeAllN;
            GroupTwentyOption06.IsChecked = isHoroscopeAllB;
            GroupTwentyOption07.IsEnabled = isHoroscopeAllN;
            GroupTwentyOption07.IsChecked = isHoroscopeAllB;
            GroupTwentyOption08.IsEnabled = isHoroscopeAllN;
            GroupTwentyOption08.IsChecked = isHoroscopeAllB;
            GroupTwentyOption09.IsEnabled = isHoroscopeAllN;
            GroupTwentyOption09.IsChecked = isHoroscopeAllB;
            GroupTwentyOption10.IsEnabled = isHoroscopeAllN;
            GroupTwentyOption10.IsChecked = isHoroscopeAllB;
        }

        /// <summary>
        /// Enables and checks group TwentyOne, whose ten options run from 01 to 10. The parent
        /// coercion of IsEnabled applies here too: options inside a disabled container stay
        /// unclickable even though they become checked.
        /// </summary>
        private void EnableAndCheckGroupTwentyOne(object b, RoutedEventArgs e)
        {
            var isHoroscopeAllY = true;
            var isHoroscopeAllC = true;

            GroupTwentyOneOption01.IsEnabled = isHoroscopeAllY;
            GroupTwentyOneOption01.IsChecked = isHoroscopeAllC;
            GroupTwentyOneOption02.IsEnabled = isHoroscopeAllY;
            GroupTwentyOneOption02.IsChecked = isHoroscopeAllC;
            GroupTwentyOneOption03.IsEnabled = isHoroscopeAllY;
            GroupTwentyOneOption03.IsChecked = isHoroscopeAllC;
            GroupTwentyOneOption04.IsEnabled = isHoroscopeAllY;
            GroupTwentyOneOption04.IsChecked = isHoroscopeAllC;
            GroupTwentyOneOption05.IsEnabled = isHoroscopeAllY;
            GroupTwentyOneOption05.IsChecked = isHoroscopeAllC;
            GroupTwentyOneOption06.IsEnabled = isHoroscopeAllY;
            GroupTwentyOneOption06.IsChecked = isHoroscopeAllC;
            GroupTwentyOneOption07.IsEnabled = isHoroscopeAllY;
            GroupTwentyOneOption07.IsChecked = isHoroscopeAllC;
            GroupTwentyOneOption08.IsEnabled = isHoroscopeAllY;
            GroupTwentyOneOption08.IsChecked = isHoroscopeAllC;
            GroupTwentyOneOption09.IsEnabled = isHoroscopeAllY;
            GroupTwentyOneOption09.IsChecked = isHoroscopeAllC;
            GroupTwentyOneOption10.IsEnabled = isHoroscopeAllY;
            GroupTwentyOneOption10.IsChecked = isHoroscopeAllC;
        }

        /// <summary>
        /// Enables and checks group TwentyTwo, ten options, 01 through 10, with 20 property writes
        /// per call.
        /// </summary>
        private void EnableAndCheckGroupTwentyTwo(object b, RoutedEventArgs e)
        {
            var isHoroscopeAllY = true;
            var isHoroscopeAllC = true;

            GroupTwentyTwoOption01.IsEnabled = isHoroscopeAllY;
            GroupTwentyTwoOption01.IsChecked = isHoroscopeAllC;
            GroupTwentyTwoOption02.IsEnabled = isHoroscopeAllY;
            GroupTwentyTwoOption02.IsChecked = isHoroscopeAllC;
            GroupTwentyTwoOption03.IsEnabled = isHoroscopeAllY;
            GroupTwentyTwoOption03.IsChecked = isHoroscopeAllC;
            GroupTwentyTwoOption04.IsEnabled = isHoroscopeAllY;
            GroupTwentyTwoOption04.IsChecked = isHoroscopeAllC;
            GroupTwentyTwoOption05.IsEnabled = isHoroscopeAllY;
            GroupTwentyTwoOption05.IsChecked = isHoroscopeAllC;
            GroupTwentyTwoOption06.IsEnabled = isHoroscopeAllY;
            GroupTwentyTwoOption06.IsChecked = isHoroscopeAllC;
            GroupTwentyTwoOption07.IsEnabled = isHoroscopeAllY;
            GroupTwentyTwoOption07.IsChecked = isHoroscopeAllC;
            GroupTwentyTwoOption08.IsEnabled = isHoroscopeAllY;
            GroupTwentyTwoOption08.IsChecked = isHoroscopeAllC;
            GroupTwentyTwoOption09.IsEnabled = isHoroscopeAllY;
            GroupTwentyTwoOption09.IsChecked = isHoroscopeAllC;
            GroupTwentyTwoOption10.IsEnabled = isHoroscopeAllY;
            GroupTwentyTwoOption10.IsChecked = isHoroscopeAllC;
        }

        /// <summary>
        /// Enables and checks group TwentyThree, options 01 through 10. Its effect does not depend
        /// on the sender or on any earlier call, so invoking it twice in a row gives the same
        /// result as invoking it once.
        /// </summary>
        private void EnableAndCheckGroupTwentyThree(object b, RoutedEventArgs e)
        {
            var isHoroscopeAllY = true;
            var isHoroscopeAllC = true;

            GroupTwentyThreeOption01.IsEnabled = isHoroscopeAllY;
            GroupTwentyThreeOption01.IsChecked = isHoroscopeAllC;
            GroupTwentyThreeOption02.IsEnabled = isHoroscopeAllY;
            GroupTwentyThreeOption02.IsChecked = isHoroscopeAllC;
            GroupTwentyThreeOption03.IsEnabled = isHoroscopeAllY;
            GroupTwentyThreeOption03.IsChecked = isHoroscopeAllC;
            GroupTwentyThreeOption04.IsEnabled = isHoroscopeAllY;
            GroupTwentyThreeOption04.IsChecked = isHoroscopeAllC;
            GroupTwentyThreeOption05.IsEnabled = isHoroscopeAllY;
            GroupTwentyThreeOption05.IsChecked = isHoroscopeAllC;
            GroupTwentyThreeOption06.IsEnabled = isHoroscopeAllY;
            GroupTwentyThreeOption06.IsChecked = isHoroscopeAllC;
            GroupTwentyThreeOption07.IsEnabled = isHoroscopeAllY;
            GroupTwentyThreeOption07.IsChecked = isHoroscopeAllC;
            GroupTwentyThreeOption08.IsEnabled = isHoroscopeAllY;
            GroupTwentyThreeOption08.IsChecked = isHoroscopeAllC;
            GroupTwentyThreeOption09.IsEnabled = isHoroscopeAllY;
            GroupTwentyThreeOption09.IsChecked = isHoroscopeAllC;
            GroupTwentyThreeOption10.IsEnabled = isHoroscopeAllY;
            // Option 10 is the last write; after it every option in group TwentyThree reports
            // IsEnabled and IsChecked as true, unless a disabled parent holds IsEnabled at false.
            GroupTwentyThreeOption10.IsChecked = isHoroscopeAllC;
        }
        #endregion

    }
}
