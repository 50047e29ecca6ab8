/*
 * Sets groups of ten checkboxes on the ResearchCalcSaveControl window to a fixed state in one
 * step. Each Enable handler makes its group usable and ticks every box, and each Disable handler
 * greys its group out and clears every box. The handlers share no fields and keep no state of
 * their own; the only state they change is the IsEnabled and IsChecked values of checkbox fields
 * that belong to the same partial window class. They all have the (object, RoutedEventArgs) shape
 * of a WPF routed event handler and ignore both arguments, so the result is the same whichever
 * control or event triggers them. Each call writes fixed values rather than flipping the current
 * ones, so calls can repeat in any order and the last one to touch a group decides its state.
 */
using System.Windows;
using System.Windows.Controls;
using System.Data.SQLite;
using DallaRa;

namespace Horoscope
{
    public sealed partial class ResearchCalcSaveControl : Window
    {
        /// <summary>
        /// Unlocks the ten BlockOneCheck boxes and ticks all of them, replacing whatever the user
        /// had chosen before. For example, if boxes 03 and 07 were unticked, after this call all
        /// ten read IsEnabled == true and IsChecked == true. Running it a second time changes
        /// nothing, and because IsChecked already holds true, it raises no further Checked events.
        /// </summary>
        private void EnableBlockOne (object b, RoutedEventArgs e)
		{
  // These are two separate locals, so IsEnabled and IsChecked can be changed independently.
  // Editing check alone would leave every box ticked but locked, and editing istrue alone would
  // leave the boxes usable but empty.
  bool check = true;
            bool istrue = true;
            // Each box gets IsEnabled first and then IsChecked. Changing IsChecked from false to
            // true raises that box's Checked event synchronously, so any handler listening there
            // runs before the next box is touched. While box 01's handler runs, boxes 02 to 10 are
            // still in their old state.
            BlockOneCheck01.IsEnabled = check;
            BlockOneCheck01.IsChecked = istrue;
            BlockOneCheck02.IsEnabled = check;
            BlockOneCheck02.IsChecked = istrue;
            BlockOneCheck03.IsEnabled = check;
            BlockOneCheck03.IsChecked = istrue;
            BlockOneCheck04.IsEnabled = check;
            BlockOneCheck04.IsChecked = istrue;
            BlockOneCheck05.IsEnabled = check;
            BlockOneCheck05.IsChecked = istrue;
            BlockOneCheck06.IsEnabled = check;
            BlockOneCheck06.IsChecked = istrue;
            BlockOneCheck07.IsEnabled = check;
            BlockOneCheck07.IsChecked = istrue;
            BlockOneCheck08.IsEnabled = check;
            BlockOneCheck08.IsChecked = istrue;
            BlockOneCheck09.IsEnabled = check;
            BlockOneCheck09.IsChecked = istrue;
            BlockOneCheck10.IsEnabled = check;
            BlockOneCheck10.IsChecked = istrue;}
        /// <summary>
        /// Locks and clears ten checkboxes. The ones it writes are BlockOneAltCheck01 to 10, not
        /// the BlockOneCheck boxes that EnableBlockOne ticks, so this call leaves those ten as they
        /// were. Each Alt box ends with IsEnabled false and IsChecked false, and a box that was
        /// already unchecked raises no Unchecked event.
        /// </summary>
        private void DisableBlockOne (object b, RoutedEventArgs e)
		{
  // IsChecked is set to false rather than null. Code that reads these boxes later therefore gets a
  // definite false, never the indeterminate third state that a nullable IsChecked can hold.
  bool check = false;
            bool isfalse = false;
            // A disabled WPF control takes no mouse or keyboard input, so the box stays false
            // until some code sets it again; the user cannot re-tick a greyed box.
            BlockOneAltCheck01.IsEnabled = check;
            BlockOneAltCheck01.IsChecked = isfalse;
            BlockOneAltCheck02.IsEnabled = check;
            BlockOneAltCheck02.IsChecked = isfalse;
            BlockOneAltCheck03.IsEnabled = check;
            BlockOneAltCheck03.IsChecked = isfalse;
            BlockOneAltCheck04.IsEnabled = check;
            BlockOneAltCheck04.IsChecked = isfalse;
            BlockOneAltCheck05.IsEnabled = check;
            BlockOneAltCheck05.IsChecked = isfalse;
            BlockOneAltCheck06.IsEnabled = check;
            BlockOneAltCheck06.IsChecked = isfalse;
            BlockOneAltCheck07.IsEnabled = check;
            BlockOneAltCheck07.IsChecked = isfalse;
            BlockOneAltCheck08.IsEnabled = check;
            BlockOneAltCheck08.IsChecked = isfalse;
            BlockOneAltCheck09.IsEnabled = check;
            BlockOneAltCheck09.IsChecked = isfalse;
            BlockOneAltCheck10.IsEnabled = check;
            BlockOneAltCheck10.IsChecked = isfalse;}
        /// <summary>
        /// Makes all ten BlockTwoCheck boxes usable and ticked. Among the handlers here it is the
        /// only one that writes the BlockTwo group. Once it has run, those boxes stay enabled and
        /// ticked until the user or other code changes them.
        /// </summary>
        private void EnableBlockTwo (object b, RoutedEventArgs e)
		{
  bool check = true;
            bool istrue = true;
            BlockTwoCheck01.IsEnabled = check;
            BlockTwoCheck01.IsChecked = istrue;
            BlockTwoCheck02.IsEnabled = check;
            BlockTwoCheck02.IsChecked = istrue;
            BlockTwoCheck03.IsEnabled = check;
            BlockTwoCheck03.IsChecked = istrue;
            BlockTwoCheck04.IsEnabled = check;
            BlockTwoCheck04.IsChecked = istrue;
            BlockTwoCheck05.IsEnabled = check;
            BlockTwoCheck05.IsChecked = istrue;
            BlockTwoCheck06.IsEnabled = check;
            BlockTwoCheck06.IsChecked = istrue;
            BlockTwoCheck07.IsEnabled = check;
            BlockTwoCheck07.IsChecked = istrue;
            BlockTwoCheck08.IsEnabled = check;
            BlockTwoCheck08.IsChecked = istrue;
            BlockTwoCheck09.IsEnabled = check;
            BlockTwoCheck09.IsChecked = istrue;
            BlockTwoCheck10.IsEnabled = check;
            BlockTwoCheck10.IsChecked = istrue;}
        /// <summary>
        /// Sets BlockThreeCheck01 through 10 to enabled and checked. DisableBlockThree writes the
        /// same ten controls, so the two together act as an on/off switch. Enable then Disable
        /// leaves ten greyed, unticked boxes, and Enable again re-ticks all ten, dropping any boxes
        /// the user had unticked in between.
        /// </summary>
        private void EnableBlockThree (object b, RoutedEventArgs e)
		{
  bool check = true;
            bool istrue = true;
            BlockThreeCheck01.IsEnabled = check;
            BlockThreeCheck01.IsChecked = istrue;
            BlockThreeCheck02.IsEnabled = check;
            BlockThreeCheck02.IsChecked = istrue;
            BlockThreeCheck03.IsEnabled = check;
            BlockThreeCheck03.IsChecked = istrue;
            BlockThreeCheck04.IsEnabled = check;
            BlockThreeCheck04.IsChecked = istrue;
            BlockThreeCheck05.IsEnabled = check;
            BlockThreeCheck05.IsChecked = istrue;
            BlockThreeCheck06.IsEnabled = check;
            BlockThreeCheck06.IsChecked = istrue;
            BlockThreeCheck07.IsEnabled = check;
            BlockThreeCheck07.IsChecked = istrue;
            BlockThreeCheck08.IsEnabled = check;
            BlockThreeCheck08.IsChecked = istrue;
            BlockThreeCheck09.IsEnabled = check;
            BlockThreeCheck09.IsChecked = istrue;
            BlockThreeCheck10.IsEnabled = check;
            BlockThreeCheck10.IsChecked = istrue;}
        /// <summary>
        /// Writes false to both properties of the same ten boxes that EnableBlockThree sets.
        /// IsEnabled goes false before IsChecked, so an Unchecked handler on one of these boxes
        /// runs while that box is already disabled.
        /// </summary>
        private void DisableBlockThree (object b, RoutedEventArgs e)
		{
  bool check = false;
            bool isfalse = false;
            BlockThreeCheck01.IsEnabled = check;
            BlockThreeCheck01.IsChecked = isfalse;
            BlockThreeCheck02.IsEnabled = check;
            BlockThreeCheck02.IsChecked = isfalse;
            BlockThreeCheck03.IsEnabled = check;
            BlockThreeCheck03.IsChecked = isfalse;
            BlockThreeCheck04.IsEnabled = check;
            BlockThreeCheck04.IsChecked = isfalse;
            BlockThreeCheck05.IsEnabled = check;
            BlockThreeCheck05.IsChecked = isfalse;
            BlockThreeCheck06.IsEnabled = check;
            BlockThreeCheck06.IsChecked = isfalse;
            BlockThreeCheck07.IsEnabled = check;
            BlockThreeCheck07.IsChecked = isfalse;
            BlockThreeCheck08.IsEnabled = check;
            BlockThreeCheck08.IsChecked = isfalse;
            BlockThreeCheck09.IsEnabled = check;
            BlockThreeCheck09.IsChecked = isfalse;
            BlockThreeCheck10.IsEnabled = check;
            BlockThreeCheck10.IsChecked = isfalse;}
        /// <summary>
        /// WPF dependency properties such as IsEnabled and IsChecked may only be set on the thread
        /// that owns the window, so this handler, like the others, has to run on the UI thread. A
        /// call from another thread throws InvalidOperationException on the first assignment and
        /// leaves all ten boxes untouched.
        /// </summary>
        private void EnableBlockFour (object b, RoutedEventArgs e)
		{
  bool check = true;
            bool istrue = true;
            BlockFourCheck01.IsEnabled = check;
            BlockFourCheck01.IsChecked = istrue;
            BlockFourCheck02.IsEnabled = check;
            BlockFourCheck02.IsChecked = istrue;
            BlockFourCheck03.IsEnabled = check;
            BlockFourCheck03.IsChecked = istrue;
            BlockFourCheck04.IsEnabled = check;
            BlockFourCheck04.IsChecked = istrue;
            BlockFourCheck05.IsEnabled = check;
            BlockFourCheck05.IsChecked = istrue;
            BlockFourCheck06.IsEnabled = check;
            BlockFourCheck06.IsChecked = istrue;
            BlockFourCheck07.IsEnabled = check;
            BlockFourCheck07.IsChecked = istrue;
            BlockFourCheck08.IsEnabled = check;
            BlockFourCheck08.IsChecked = istrue;
            BlockFourCheck09.IsEnabled = check;
            BlockFourCheck09.IsChecked = istrue;
            BlockFourCheck10.IsEnabled = check;
            BlockFourCheck10.IsChecked = istrue;}
        /// <summary>
        /// Returns BlockFourCheck01 to 10 to the locked, unticked state. Because it writes the same
        /// controls and both properties, it fully undoes EnableBlockFour. If an exception escapes
        /// an Unchecked handler partway through, the boxes after that one keep their previous
        /// values, and the group is left half switched.
        /// </summary>
        private void DisableBlockFour (object b, RoutedEventArgs e)
		{
  bool check = false;
            bool isfalse = false;
            BlockFourCheck01.IsEnabled = check;
            BlockFourCheck01.IsChecked = isfalse;
            BlockFourCheck02.IsEnabled = check;
            BlockFourCheck02.IsChecked = isfalse;
            BlockFourCheck03.IsEnabled = check;
            BlockFourCheck03.IsChecked = isfalse;
            BlockFourCheck04.IsEnabled = check;
            BlockFourCheck04.IsChecked = isfalse;
            BlockFourCheck05.IsEnabled = check;
            BlockFourCheck05.IsChecked = isfalse;
            BlockFourCheck06.IsEnabled = check;
            BlockFourCheck06.IsChecked = isfalse;
            BlockFourCheck07.IsEnabled = check;
            BlockFourCheck07.IsChecked = isfalse;
            BlockFourCheck08.IsEnabled = check;
            BlockFourCheck08.IsChecked = isfalse;
            BlockFourCheck09.IsEnabled = check;
            BlockFourCheck09.IsChecked = isfalse;
            BlockFourCheck10.IsEnabled = check;
            BlockFourCheck10.IsChecked = isfalse;}
        /// <summary>
        /// Greys out and unticks the ten BlockFiveCheck boxes. The sender and RoutedEventArgs
        /// arguments are never read, so the handler can be attached to any routed event of any
        /// element, or called directly with null for both, and it still does the same thing.
        /// </summary>
        private void DisableBlockFive (object b, RoutedEventArgs e)
		{
  bool check = false;
            bool isfalse = false;
            BlockFiveCheck01.IsEnabled = check;
            BlockFiveCheck01.IsChecked = isfalse;
            BlockFiveCheck02.IsEnabled = check;
            BlockFiveCheck02.IsChecked = isfalse;
            BlockFiveCheck03.IsEnabled = check;
            BlockFiveCheck03.IsChecked = isfalse;
            BlockFiveCheck04.IsEnabled = check;
            BlockFiveCheck04.IsChecked = isfalse;
            BlockFiveCheck05.IsEnabled = check;
            BlockFiveCheck05.IsChecked = isfalse;
            BlockFiveCheck06.IsEnabled = check;
            BlockFiveCheck06.IsChecked = isfalse;
            BlockFiveCheck07.IsEnabled = check;
            BlockFiveCheck07.IsChecked = isfalse;
            BlockFiveCheck08.IsEnabled = check;
            BlockFiveCheck08.IsChecked = isfalse;
            BlockFiveCheck09.IsEnabled = check;
            BlockFiveCheck09.IsChecked = isfalse;
            BlockFiveCheck10.IsEnabled = check;
            BlockFiveCheck10.IsChecked = isfalse;}
        /// <summary>
        /// Sets every BlockSixCheck box to disabled and unchecked. A box that is already in that
        /// state gets the same values again, so WPF raises no property change and no Unchecked
        /// event for it. Running this on an already cleared group has no visible effect.
        /// </summary>
        private void DisableBlockSix (object b, RoutedEventArgs e)
		{
  bool check = false;
            bool isfalse = false;
            BlockSixCheck01.IsEnabled = check;
            BlockSixCheck01.IsChecked = isfalse;
            BlockSixCheck02.IsEnabled = check;
            BlockSixCheck02.IsChecked = isfalse;
            BlockSixCheck03.IsEnabled = check;
            BlockSixCheck03.IsChecked = isfalse;
            BlockSixCheck04.IsEnabled = check;
            BlockSixCheck04.IsChecked = isfalse;
            BlockSixCheck05.IsEnabled = check;
            BlockSixCheck05.IsChecked = isfalse;
            BlockSixCheck06.IsEnabled = check;
            BlockSixCheck06.IsChecked = isfalse;
            BlockSixCheck07.IsEnabled = check;
            BlockSixCheck07.IsChecked = isfalse;
            BlockSixCheck08.IsEnabled = check;
            BlockSixCheck08.IsChecked = isfalse;
            BlockSixCheck09.IsEnabled = check;
            BlockSixCheck09.IsChecked = isfalse;
            BlockSixCheck10.IsEnabled = check;
            BlockSixCheck10.IsChecked = isfalse;}
        /// <summary>
        /// Ticks and unlocks all ten BlockSevenCheck boxes. Example: if boxes 01, 02 and 05 are
        /// ticked and the rest are not, the group ends with all ten ticked. The seven boxes 03, 04,
        /// 06, 07, 08, 09 and 10 each raise one Checked event, in that numeric order.
        /// </summary>
        private void EnableBlockSeven (object b, RoutedEventArgs e)
		{
  bool check = true;
            bool istrue = true;
            BlockSevenCheck01.IsEnabled = check;
            BlockSevenCheck01.IsChecked = istrue;
            BlockSevenCheck02.IsEnabled = check;
            BlockSevenCheck02.IsChecked = istrue;
            BlockSevenCheck03.IsEnabled = check;
            BlockSevenCheck03.IsChecked = istrue;
            BlockSevenCheck04.IsEnabled = check;
            BlockSevenCheck04.IsChecked = istrue;
            BlockSevenCheck05.IsEnabled = check;
            BlockSevenCheck05.IsChecked = istrue;
            BlockSevenCheck06.IsEnabled = check;
            BlockSevenCheck06.IsChecked = istrue;
            BlockSevenCheck07.IsEnabled = check;
            BlockSevenCheck07.IsChecked = istrue;
            BlockSevenCheck08.IsEnabled = check;
            BlockSevenCheck08.IsChecked = istrue;
            BlockSevenCheck09.IsEnabled = check;
            BlockSevenCheck09.IsChecked = istrue;
            BlockSevenCheck10.IsEnabled = check;
            BlockSevenCheck10.IsChecked = istrue;}
        /// <summary>
        /// Reverses EnableBlockSeven on the same ten controls. The number of Unchecked events
        /// raised equals the number of boxes ticked beforehand: ten right after EnableBlockSeven,
        /// or eight if the user has since unticked two of them.
        /// </summary>
        private void DisableBlockSeven (object b, RoutedEventArgs e)
		{
  bool check = false;
            bool isfalse = false;
            BlockSevenCheck01.IsEnabled = check;
            BlockSevenCheck01.IsChecked = isfalse;
            BlockSevenCheck02.IsEnabled = check;
            BlockSevenCheck02.IsChecked = isfalse;
            BlockSevenCheck03.IsEnabled = check;
            BlockSevenCheck03.IsChecked = isfalse;
            BlockSevenCheck04.IsEnabled = check;
            BlockSevenCheck04.IsChecked = isfalse;
            BlockSevenCheck05.IsEnabled = check;
            BlockSevenCheck05.IsChecked = isfalse;
            BlockSevenCheck06.IsEnabled = check;
            BlockSevenCheck06.IsChecked = isfalse;
            BlockSevenCheck07.IsEnabled = check;
            BlockSevenCheck07.IsChecked = isfalse;
            BlockSevenCheck08.IsEnabled = check;
            BlockSevenCheck08.IsChecked = isfalse;
            BlockSevenCheck09.IsEnabled = check;
            BlockSevenCheck09.IsChecked = isfalse;
            BlockSevenCheck10.IsEnabled = check;
            BlockSevenCheck10.IsChecked = isfalse;}
        /// <summary>
        /// Locks and clears the ten BlockEightCheck boxes. IsEnabled is written before IsChecked
        /// for each box, so a cleared box is never clickable during the call. At most, a box is
        /// briefly locked while still showing its old tick.
        /// </summary>
        private void DisableBlockEight (object b, RoutedEventArgs e)
		{
  bool check = false;
            bool isfalse = false;
            BlockEightCheck01.IsEnabled = check;
            BlockEightCheck01.IsChecked = isfalse;
            BlockEightCheck02.IsEnabled = check;
            BlockEightCheck02.IsChecked = isfalse;
            BlockEightCheck03.IsEnabled = check;
            BlockEightCheck03.IsChecked = isfalse;
            BlockEightCheck04.IsEnabled = check;
            BlockEightCheck04.IsChecked = isfalse;
            BlockEightCheck05.IsEnabled = check;
            BlockEightCheck05.IsChecked = isfalse;
            BlockEightCheck06.IsEnabled = check;
            BlockEightCheck06.IsChecked = isfalse;
            BlockEightCheck07.IsEnabled = check;
            BlockEightCheck07.IsChecked = isfalse;
            BlockEightCheck08.IsEnabled = check;
            BlockEightCheck08.IsChecked = isfalse;
            BlockEightCheck09.IsEnabled = check;
            BlockEightCheck09.IsChecked = isfalse;
            BlockEightCheck10.IsEnabled = check;
            BlockEightCheck10.IsChecked = isfalse;}
        /// <summary>
        /// Makes the ten BlockNineCheck boxes usable and ticks them. In WPF a disabled parent
        /// element keeps its children disabled whatever their own IsEnabled value, so these boxes
        /// become clickable only if their containers are enabled too. IsChecked is set to true
        /// either way.
        /// </summary>
        private void EnableBlockNine (object b, RoutedEventArgs e)
		{
  bool check = true;
            bool istrue = true;
            BlockNineCheck01.IsEnabled = check;
            BlockNineCheck01.IsChecked = istrue;
            BlockNineCheck02.IsEnabled = check;
            BlockNineCheck02.IsChecked = istrue;
            BlockNineCheck03.IsEnabled = check;
            BlockNineCheck03.IsChecked = istrue;
            BlockNineCheck04.IsEnabled = check;
            BlockNineCheck04.IsChecked = istrue;
            BlockNineCheck05.IsEnabled = check;
            BlockNineCheck05.IsChecked = istrue;
            BlockNineCheck06.IsEnabled = check;
            BlockNineCheck06.IsChecked = istrue;
            BlockNineCheck07.IsEnabled = check;
            BlockNineCheck07.IsChecked = istrue;
            BlockNineCheck08.IsEnabled = check;
            BlockNineCheck08.IsChecked = istrue;
            BlockNineCheck09.IsEnabled = check;
            BlockNineCheck09.IsChecked = istrue;
            BlockNineCheck10.IsEnabled = check;
            BlockNineCheck10.IsChecked = istrue;}
        /// <summary>
        /// Writes the same ten controls as EnableBlockNine, turning each one off and unticking it.
        /// Any code that reads IsChecked on this group afterwards gets false for all ten until
        /// something ticks them again.
        /// </summary>
        private void DisableBlockNine (object b, RoutedEventArgs e)
		{
  bool check = false;
            bool isfalse = false;
            BlockNineCheck01.IsEnabled = check;
            BlockNineCheck01.IsChecked = isfalse;
            BlockNineCheck02.IsEnabled = check;
            BlockNineCheck02.IsChecked = isfalse;
            BlockNineCheck03.IsEnabled = check;
            BlockNineCheck03.IsChecked = isfalse;
            BlockNineCheck04.IsEnabled = check;
            BlockNineCheck04.IsChecked = isfalse;
            BlockNineCheck05.IsEnabled = check;
            BlockNineCheck05.IsChecked = isfalse;
            BlockNineCheck06.IsEnabled = check;
            BlockNineCheck06.IsChecked = isfalse;
            BlockNineCheck07.IsEnabled = check;
            BlockNineCheck07.IsChecked = isfalse;
            BlockNineCheck08.IsEnabled = check;
            BlockNineCheck08.IsChecked = isfalse;
            BlockNineCheck09.IsEnabled = check;
            BlockNineCheck09.IsChecked = isfalse;
            BlockNineCheck10.IsEnabled = check;
            BlockNineCheck10.IsChecked = isfalse;}
        /// <summary>
        /// Sets each BlockTenCheck box to IsEnabled false and IsChecked false, one box at a time
        /// from 01 to 10. The ten pairs of assignments do not depend on one another, so their order
        /// matters only to Unchecked handlers that look at sibling boxes.
        /// </summary>
        private void DisableBlockTen (object b, RoutedEventArgs e)
		{
  bool check = false;
            bool isfalse = false;
            BlockTenCheck01.IsEnabled = check;
            BlockTenCheck01.IsChecked = isfalse;
            BlockTenCheck02.IsEnabled = check;
            BlockTenCheck02.IsChecked = isfalse;
            BlockTenCheck03.IsEnabled = check;
            BlockTenCheck03.IsChecked = isfalse;
            BlockTenCheck04.IsEnabled = check;
            BlockTenCheck04.IsChecked = isfalse;
            BlockTenCheck05.IsEnabled = check;
            BlockTenCheck05.IsChecked = isfalse;
            BlockTenCheck06.IsEnabled = check;
            BlockTenCheck06.IsChecked = isfalse;
            BlockTenCheck07.IsEnabled = check;
            BlockTenCheck07.IsChecked = isfalse;
            BlockTenCheck08.IsEnabled = check;
            BlockTenCheck08.IsChecked = isfalse;
            BlockTenCheck09.IsEnabled = check;
            BlockTenCheck09.IsChecked = isfalse;
            BlockTenCheck10.IsEnabled = check;
            BlockTenCheck10.IsChecked = isfalse;}
        /// <summary>
        /// Unlocks and ticks the ten BlockElevenCheck boxes. IsChecked is a nullable bool, and
        /// writing true also replaces an indeterminate null with a definite tick, so afterwards
        /// every box in the group reads exactly true.
        /// </summary>
        private void EnableBlockEleven (object b, RoutedEventArgs e)
		{
  bool check = true;
            bool istrue = true;
            BlockElevenCheck01.IsEnabled = check;
            BlockElevenCheck01.IsChecked = istrue;
            BlockElevenCheck02.IsEnabled = check;
            BlockElevenCheck02.IsChecked = istrue;
            BlockElevenCheck03.IsEnabled = check;
            BlockElevenCheck03.IsChecked = istrue;
            BlockElevenCheck04.IsEnabled = check;
            BlockElevenCheck04.IsChecked = istrue;
            BlockElevenCheck05.IsEnabled = check;
            BlockElevenCheck05.IsChecked = istrue;
            BlockElevenCheck06.IsEnabled = check;
            BlockElevenCheck06.IsChecked = istrue;
            BlockElevenCheck07.IsEnabled = check;
            BlockElevenCheck07.IsChecked = istrue;
            BlockElevenCheck08.IsEnabled = check;
            BlockElevenCheck08.IsChecked = istrue;
            BlockElevenCheck09.IsEnabled = check;
            BlockElevenCheck09.IsChecked = istrue;
            BlockElevenCheck10.IsEnabled = check;
            BlockElevenCheck10.IsChecked = istrue;}
        /// <summary>
        /// Turns the BlockTwelveCheck group on, with every box enabled and ticked. It pairs with
        /// DisableBlockTwelve over the same ten controls. Whichever of the two ran last decides the
        /// group's state, apart from later changes by the user.
        /// </summary>
        private void EnableBlockTwelve (object b, RoutedEventArgs e)
		{
  bool check = true;
            bool istrue = true;
            BlockTwelveCheck01.IsEnabled = check;
            BlockTwelveCheck01.IsChecked = istrue;
            BlockTwelveCheck02.IsEnabled = check;
            BlockTwelveCheck02.IsChecked = istrue;
            BlockTwelveCheck03.IsEnabled = check;
            BlockTwelveCheck03.IsChecked = istrue;
            BlockTwelveCheck04.IsEnabled = check;
            BlockTwelveCheck04.IsChecked = istrue;
            BlockTwelveCheck05.IsEnabled = check;
            BlockTwelveCheck05.IsChecked = istrue;
            BlockTwelveCheck06.IsEnabled = check;
            BlockTwelveCheck06.IsChecked = istrue;
            BlockTwelveCheck07.IsEnabled = check;
            BlockTwelveCheck07.IsChecked = istrue;
            BlockTwelveCheck08.IsEnabled = check;
            BlockTwelveCheck08.IsChecked = istrue;
            BlockTwelveCheck09.IsEnabled = check;
            BlockTwelveCheck09.IsChecked = istrue;
            BlockTwelveCheck10.IsEnabled = check;
            BlockTwelveCheck10.IsChecked = istrue;}
        /// <summary>
        /// Turns the BlockTwelveCheck group off. Each box this method locks is unticked in the very
        /// next statement, so the call never leaves a ticked box locked.
        /// </summary>
        private void DisableBlockTwelve (object b, RoutedEventArgs e)
		{
  bool check = false;
            bool isfalse = false;
            BlockTwelveCheck01.IsEnabled = check;
            BlockTwelveCheck01.IsChecked = isfalse;
            BlockTwelveCheck02.IsEnabled = check;
            BlockTwelveCheck02.IsChecked = isfalse;
            BlockTwelveCheck03.IsEnabled = check;
            BlockTwelveCheck03.IsChecked = isfalse;
            BlockTwelveCheck04.IsEnabled = check;
            BlockTwelveCheck04.IsChecked = isfalse;
            BlockTwelveCheck05.IsEnabled = check;
            BlockTwelveCheck05.IsChecked = isfalse;
            BlockTwelveCheck06.IsEnabled = check;
            BlockTwelveCheck06.IsChecked = isfalse;
            BlockTwelveCheck07.IsEnabled = check;
            BlockTwelveCheck07.IsChecked = isfalse;
            BlockTwelveCheck08.IsEnabled = check;
            BlockTwelveCheck08.IsChecked = isfalse;
            BlockTwelveCheck09.IsEnabled = check;
            BlockTwelveCheck09.IsChecked = isfalse;
            BlockTwelveCheck10.IsEnabled = check;
            BlockTwelveCheck10.IsChecked = isfalse;}
        /// <summary>
        /// Enables and ticks BlockThirteenCheck01 through 10. Each pair of lines handles one box.
        /// Adding an eleventh box to the group means adding a matching pair here and in any Disable
        /// handler for the group; otherwise that box is left out of the switch.
        /// </summary>
        private void EnableBlockThirteen (object b, RoutedEventArgs e)
		{
  bool check = true;
            bool istrue = true;
            BlockThirteenCheck01.IsEnabled = check;
            BlockThirteenCheck01.IsChecked = istrue;
            BlockThirteenCheck02.IsEnabled = check;
            BlockThirteenCheck02.IsChecked = istrue;
            BlockThirteenCheck03.IsEnabled = check;
            BlockThirteenCheck03.IsChecked = istrue;
            BlockThirteenCheck04.IsEnabled = check;
            BlockThirteenCheck04.IsChecked = istrue;
            BlockThirteenCheck05.IsEnabled = check;
            BlockThirteenCheck05.IsChecked = istrue;
            BlockThirteenCheck06.IsEnabled = check;
            BlockThirteenCheck06.IsChecked = istrue;
            BlockThirteenCheck07.IsEnabled = check;
            BlockThirteenCheck07.IsChecked = istrue;
            BlockThirteenCheck08.IsEnabled = check;
            BlockThirteenCheck08.IsChecked = istrue;
            BlockThirteenCheck09.IsEnabled = check;
            BlockThirteenCheck09.IsChecked = istrue;
            BlockThirteenCheck10.IsEnabled = check;
            BlockThirteenCheck10.IsChecked = istrue;}
        /// <summary>
        /// Locks and unticks the ten BlockFourteenCheck boxes. Every write uses a literal false, so
        /// the values themselves cannot make the call fail. It can stop early only if an Unchecked
        /// handler on one of the boxes throws, or if it is called from a thread other than the
        /// window's.
        /// </summary>
        private void DisableBlockFourteen (object b, RoutedEventArgs e)
		{
  bool check = false;
            bool isfalse = false;
            BlockFourteenCheck01.IsEnabled = check;
            BlockFourteenCheck01.IsChecked = isfalse;
            BlockFourteenCheck02.IsEnabled = check;
            BlockFourteenCheck02.IsChecked = isfalse;
            BlockFourteenCheck03.IsEnabled = check;
            BlockFourteenCheck03.IsChecked = isfalse;
            BlockFourteenCheck04.IsEnabled = check;
            BlockFourteenCheck04.IsChecked = isfalse;
            BlockFourteenCheck05.IsEnabled = check;
            BlockFourteenCheck05.IsChecked = isfalse;
            BlockFourteenCheck06.IsEnabled = check;
            BlockFourteenCheck06.IsChecked = isfalse;
            BlockFourteenCheck07.IsEnabled = check;
            BlockFourteenCheck07.IsChecked = isfalse;
            BlockFourteenCheck08.IsEnabled = check;
            BlockFourteenCheck08.IsChecked = isfalse;
            BlockFourteenCheck09.IsEnabled = check;
            BlockFourteenCheck09.IsChecked = isfalse;
            BlockFourteenCheck10.IsEnabled = check;
            BlockFourteenCheck10.IsChecked = isfalse;}
        /// <summary>
        /// Switches the BlockFifteenCheck group on with every box ticked. DisableBlockFifteen uses
        /// the same ten names, so right after either call the group is in one of two states: all
        /// ten enabled and ticked, or all ten disabled and unticked.
        /// </summary>
        private void EnableBlockFifteen (object b, RoutedEventArgs e)
		{
  bool check = true;
            bool istrue = true;
            BlockFifteenCheck01.IsEnabled = check;
            BlockFifteenCheck01.IsChecked = istrue;
            BlockFifteenCheck02.IsEnabled = check;
            BlockFifteenCheck02.IsChecked = istrue;
            BlockFifteenCheck03.IsEnabled = check;
            BlockFifteenCheck03.IsChecked = istrue;
            BlockFifteenCheck04.IsEnabled = check;
            BlockFifteenCheck04.IsChecked = istrue;
            BlockFifteenCheck05.IsEnabled = check;
            BlockFifteenCheck05.IsChecked = istrue;
            BlockFifteenCheck06.IsEnabled = check;
            BlockFifteenCheck06.IsChecked = istrue;
            BlockFifteenCheck07.IsEnabled = check;
            BlockFifteenCheck07.IsChecked = istrue;
            BlockFifteenCheck08.IsEnabled = check;
            BlockFifteenCheck08.IsChecked = istrue;
            BlockFifteenCheck09.IsEnabled = check;
            BlockFifteenCheck09.IsChecked = istrue;
            BlockFifteenCheck10.IsEnabled = check;
            BlockFifteenCheck10.IsChecked = istrue;}
        /// <summary>
        /// Undoes EnableBlockFifteen and leaves the group empty. Counting ticked boxes among
        /// BlockFifteenCheck01 to 10 gives 0 after this call, against 10 right after
        /// EnableBlockFifteen.
        /// </summary>
        private void DisableBlockFifteen (object b, RoutedEventArgs e)
		{
  bool check = false;
            bool isfalse = false;
            BlockFifteenCheck01.IsEnabled = check;
            BlockFifteenCheck01.IsChecked = isfalse;
            BlockFifteenCheck02.IsEnabled = check;
            BlockFifteenCheck02.IsChecked = isfalse;
            BlockFifteenCheck03.IsEnabled = check;
            BlockFifteenCheck03.IsChecked = isfalse;
            BlockFifteenCheck04.IsEnabled = check;
            BlockFifteenCheck04.IsChecked = isfalse;
            BlockFifteenCheck05.IsEnabled = check;
            BlockFifteenCheck05.IsChecked = isfalse;
            BlockFifteenCheck06.IsEnabled = check;
            BlockFifteenCheck06.IsChecked = isfalse;
            BlockFifteenCheck07.IsEnabled = check;
            BlockFifteenCheck07.IsChecked = isfalse;
            BlockFifteenCheck08.IsEnabled = check;
            BlockFifteenCheck08.IsChecked = isfalse;
            BlockFifteenCheck09.IsEnabled = check;
            BlockFifteenCheck09.IsChecked = isfalse;
            BlockFifteenCheck10.IsEnabled = check;
            BlockFifteenCheck10.IsChecked = isfalse;}
        /// <summary>
        /// Greys out and unticks the BlockSixteenCheck group. e.Handled is never set here, so a
        /// routed event that reaches this handler keeps travelling along its route to other
        /// handlers after it runs.
        /// </summary>
        private void DisableBlockSixteen (object b, RoutedEventArgs e)
		{
  bool check = false;
            bool isfalse = false;
            BlockSixteenCheck01.IsEnabled = check;
            BlockSixteenCheck01.IsChecked = isfalse;
            BlockSixteenCheck02.IsEnabled = check;
            BlockSixteenCheck02.IsChecked = isfalse;
            BlockSixteenCheck03.IsEnabled = check;
            BlockSixteenCheck03.IsChecked = isfalse;
            BlockSixteenCheck04.IsEnabled = check;
            BlockSixteenCheck04.IsChecked = isfalse;
            BlockSixteenCheck05.IsEnabled = check;
            BlockSixteenCheck05.IsChecked = isfalse;
            BlockSixteenCheck06.IsEnabled = check;
            BlockSixteenCheck06.IsChecked = isfalse;
            BlockSixteenCheck07.IsEnabled = check;
            BlockSixteenCheck07.IsChecked = isfalse;
            BlockSixteenCheck08.IsEnabled = check;
            BlockSixteenCheck08.IsChecked = isfalse;
            BlockSixteenCheck09.IsEnabled = check;
            BlockSixteenCheck09.IsChecked = isfalse;
            BlockSixteenCheck10.IsEnabled = check;
            BlockSixteenCheck10.IsChecked = isfalse;}
        /// <summary>
        /// Sets the BlockSeventeenCheck boxes to off and unticked. Ten boxes times two properties
        /// gives twenty assignments, each replacing the old value outright. Nothing in this method
        /// keeps the earlier selection, so it cannot be restored from here afterwards.
        /// </summary>
        private void DisableBlockSeventeen (object b, RoutedEventArgs e)
		{
  bool check = false;
            bool isfalse = false;
            BlockSeventeenCheck01.IsEnabled = check;
            BlockSeventeenCheck01.IsChecked = isfalse;
            BlockSeventeenCheck02.IsEnabled = check;
            BlockSeventeenCheck02.IsChecked = isfalse;
            BlockSeventeenCheck03.IsEnabled = check;
            BlockSeventeenCheck03.IsChecked = isfalse;
            BlockSeventeenCheck04.IsEnabled = check;
            BlockSeventeenCheck04.IsChecked = isfalse;
            BlockSeventeenCheck05.IsEnabled = check;
            BlockSeventeenCheck05.IsChecked = isfalse;
            BlockSeventeenCheck06.IsEnabled = check;
            BlockSeventeenCheck06.IsChecked = isfalse;
            BlockSeventeenCheck07.IsEnabled = check;
            BlockSeventeenCheck07.IsChecked = isfalse;
            BlockSeventeenCheck08.IsEnabled = check;
            BlockSeventeenCheck08.IsChecked = isfalse;
            BlockSeventeenCheck09.IsEnabled = check;
            BlockSeventeenCheck09.IsChecked = isfalse;
            BlockSeventeenCheck10.IsEnabled = check;
            BlockSeventeenCheck10.IsChecked = isfalse;}
        /// <summary>
        /// Locks and clears BlockEighteenCheck01 to 10. Example: with boxes 04 and 09 ticked
        /// beforehand, exactly two Unchecked events fire, first for 04 and then for 09, and all ten
        /// boxes end disabled.
        /// </summary>
        private void DisableBlockEighteen (object b, RoutedEventArgs e)
		{
  bool check = false;
            bool isfalse = false;
            BlockEighteenCheck01.IsEnabled = check;
            BlockEighteenCheck01.IsChecked = isfalse;
            BlockEighteenCheck02.IsEnabled = check;
            BlockEighteenCheck02.IsChecked = isfalse;
            BlockEighteenCheck03.IsEnabled = check;
            BlockEighteenCheck03.IsChecked = isfalse;
            BlockEighteenCheck04.IsEnabled = check;
            BlockEighteenCheck04.IsChecked = isfalse;
            BlockEighteenCheck05.IsEnabled = check;
            BlockEighteenCheck05.IsChecked = isfalse;
            BlockEighteenCheck06.IsEnabled = check;
            BlockEighteenCheck06.IsChecked = isfalse;
            BlockEighteenCheck07.IsEnabled = check;
            BlockEighteenCheck07.IsChecked = isfalse;
            BlockEighteenCheck08.IsEnabled = check;
            BlockEighteenCheck08.IsChecked = isfalse;
            BlockEighteenCheck09.IsEnabled = check;
            BlockEighteenCheck09.IsChecked = isfalse;
            BlockEighteenCheck10.IsEnabled = check;
            BlockEighteenCheck10.IsChecked = isfalse;}
        /// <summary>
        /// Turns on and ticks the ten BlockNineteenCheck boxes. These are different controls from
        /// the BlockNineteenAltCheck boxes that DisableBlockNineteen writes, so the two handlers do
        /// not undo each other.
        /// </summary>
        private void EnableBlockNineteen (object b, RoutedEventArgs e)
		{
  bool check = true;
            bool istrue = true;
            BlockNineteenCheck01.IsEnabled = check;
            BlockNineteenCheck01.IsChecked = istrue;
            BlockNineteenCheck02.IsEnabled = check;
            BlockNineteenCheck02.IsChecked = istrue;
            BlockNineteenCheck03.IsEnabled = check;
            BlockNineteenCheck03.IsChecked = istrue;
            BlockNineteenCheck04.IsEnabled = check;
            BlockNineteenCheck04.IsChecked = istrue;
            BlockNineteenCheck05.IsEnabled = check;
            BlockNineteenCheck05.IsChecked = istrue;
            BlockNineteenCheck06.IsEnabled = check;
            BlockNineteenCheck06.IsChecked = istrue;
            BlockNineteenCheck07.IsEnabled = check;
            BlockNineteenCheck07.IsChecked = istrue;
            BlockNineteenCheck08.IsEnabled = check;
            BlockNineteenCheck08.IsChecked = istrue;
            BlockNineteenCheck09.IsEnabled = check;
            BlockNineteenCheck09.IsChecked = istrue;
            BlockNineteenCheck10.IsEnabled = check;
            BlockNineteenCheck10.IsChecked = istrue;}
        /// <summary>
        /// Locks and unticks BlockNineteenAltCheck01 to 10. After EnableBlockNineteen followed by
        /// this call, the BlockNineteenCheck boxes are still enabled and ticked, while the Alt
        /// boxes are disabled and empty.
        /// </summary>
        private void DisableBlockNineteen (object b, RoutedEventArgs e)
		{
  bool check = false;
            bool isfalse = false;
            BlockNineteenAltCheck01.IsEnabled = check;
            BlockNineteenAltCheck01.IsChecked = isfalse;
            BlockNineteenAltCheck02.IsEnabled = check;
            BlockNineteenAltCheck02.IsChecked = isfalse;
            BlockNineteenAltCheck03.IsEnabled = check;
            BlockNineteenAltCheck03.IsChecked = isfalse;
            BlockNineteenAltCheck04.IsEnabled = check;
            BlockNineteenAltCheck04.IsChecked = isfalse;
            BlockNineteenAltCheck05.IsEnabled = check;
            BlockNineteenAltCheck05.IsChecked = isfalse;
            BlockNineteenAltCheck06.IsEnabled = check;
            BlockNineteenAltCheck06.IsChecked = isfalse;
            BlockNineteenAltCheck07.IsEnabled = check;
            BlockNineteenAltCheck07.IsChecked = isfalse;
            BlockNineteenAltCheck08.IsEnabled = check;
            BlockNineteenAltCheck08.IsChecked = isfalse;
            BlockNineteenAltCheck09.IsEnabled = check;
            BlockNineteenAltCheck09.IsChecked = isfalse;
            BlockNineteenAltCheck10.IsEnabled = check;
            BlockNineteenAltCheck10.IsChecked = isfalse;}
        /// <summary>
        /// Enables and ticks every BlockTwentyCheck box. WPF allows code to set IsChecked on a
        /// disabled box as well, so the two properties are independent, and their order within each
        /// pair does not change the end state, only when Checked handlers see the box as enabled.
        /// </summary>
        private void EnableBlockTwenty (object b, RoutedEventArgs e)
		{
  bool check = true;
            bool istrue = true;
            BlockTwentyCheck01.IsEnabled = check;
            BlockTwentyCheck01.IsChecked = istrue;
            BlockTwentyCheck02.IsEnabled = check;
            BlockTwentyCheck02.IsChecked = istrue;
            BlockTwentyCheck03.IsEnabled = check;
            BlockTwentyCheck03.IsChecked = istrue;
            BlockTwentyCheck04.IsEnabled = check;
            BlockTwentyCheck04.IsChecked = istrue;
            BlockTwentyCheck05.IsEnabled = check;
            BlockTwentyCheck05.IsChecked = istrue;
            BlockTwentyCheck06.IsEnabled = check;
            BlockTwentyCheck06.IsChecked = istrue;
            BlockTwentyCheck07.IsEnabled = check;
            BlockTwentyCheck07.IsChecked = istrue;
            BlockTwentyCheck08.IsEnabled = check;
            BlockTwentyCheck08.IsChecked = istrue;
            BlockTwentyCheck09.IsEnabled = check;
            BlockTwentyCheck09.IsChecked = istrue;
            BlockTwentyCheck10.IsEnabled = check;
            BlockTwentyCheck10.IsChecked = istrue;}
        /// <summary>
        /// Enables and ticks the ten BlockTwentyOneCheck boxes, the last group these handlers
        /// cover. Like the other Enable handlers, it leaves every box it touches with IsEnabled
        /// true and IsChecked true, whatever the boxes held before.
        /// </summary>
        private void EnableBlockTwentyOne (object b, RoutedEventArgs e)
		{
  bool check = true;
            bool istrue = true;
            BlockTwentyOneCheck01.IsEnabled = check;
            BlockTwentyOneCheck01.IsChecked = istrue;
            BlockTwentyOneCheck02.IsEnabled = check;
            BlockTwentyOneCheck02.IsChecked = istrue;
            BlockTwentyOneCheck03.IsEnabled = check;
            BlockTwentyOneCheck03.IsChecked = istrue;
            BlockTwentyOneCheck04.IsEnabled = check;
            BlockTwentyOneCheck04.IsChecked = istrue;
            BlockTwentyOneCheck05.IsEnabled = check;
            BlockTwentyOneCheck05.IsChecked = istrue;
            BlockTwentyOneCheck06.IsEnabled = check;
            BlockTwentyOneCheck06.IsChecked = istrue;
            BlockTwentyOneCheck07.IsEnabled = check;
            BlockTwentyOneCheck07.IsChecked = istrue;
            BlockTwentyOneCheck08.IsEnabled = check;
            BlockTwentyOneCheck08.IsChecked = istrue;
            BlockTwentyOneCheck09.IsEnabled = check;
            BlockTwentyOneCheck09.IsChecked = istrue;
            BlockTwentyOneCheck10.IsEnabled = check;
            BlockTwentyOneCheck10.IsChecked = istrue;}
     }
}
