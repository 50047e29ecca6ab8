/*
 * Switches a research panel on a fixed page between twelve display modes and fills its drop-down
 * lists from one array of strings. The single method works in two phases. First it hides all 48
 * controls, clears all 12 lists and sets twelve text fields on the chart read from
 * GlobalState.SqlCache to one shared value. Then it shows the first mode panels and gives each
 * shown list the caller's array. The window's isUpdating flag is true from just before the lists
 * are cleared until after they are refilled. Every call rebuilds visibility and list contents from
 * scratch, so the result does not depend on the mode of an earlier call.
 */
using CityDB;
using DallaRa;
using System.Data.SQLite;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Management;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Threading;

namespace Horoscope
{
	/// <summary>
	/// Interaction logic for FixedPageLayout
	/// </summary>

	// The layout is fixed , and the content changes depending on
	// user choice, it has different display modes

	public sealed partial class Fixedpagelayout : Window
	{
		/// <summary>
		/// Shows the first "mode" panels of a fixed page and fills each one with the same items.
		/// Every panel is a run of four controls: AreaLinkLabel..PlanetTwoLabel is panel 1, PlanetTwoLinkLabel..PlanetFourLabel is panel 2, and
		/// so on up to HouseTenLinkLabel..HouseTwelveLabel for panel 12. The third control of each run is the list that gets
		/// the items. Modes are cumulative, so mode n shows panels 1 to n. For example, mode 3
		/// makes 12 controls visible (AreaLinkLabel..PlanetSixLabel) and fills 3 lists (PlanetOneComboBox, PlanetThreeComboBox, PlanetFiveComboBox). Any mode
		/// outside 1 to 12 leaves the whole page hidden and every list empty.
		/// </summary>
		void ApplyLayout(int mode, string[] items)
		{
			// The first phase hides every control of all twelve panels, four per panel and 48 in
			// all, so each mode block below only has to turn on what it needs. Without this, a
			// switch from mode 5 to mode 2 would leave panels 3 to 5 on screen. Hidden, unlike
			// Collapsed in WPF, keeps each control's layout space, so the panels that stay visible
			// keep their positions on the page.
			researchControl.AreaLinkLabel.Visibility = Visibility.Hidden;

			// The hide order follows panel order. Each mode block below shows a leading run of
			// this same sequence: the first 4 × mode controls.
			researchControl.PlanetOneLabel.Visibility = Visibility.Hidden;

			// This is the list of panel 1. Hiding a control does not touch its ItemsSource, which
			// is why the lists are also cleared separately below.
			researchControl.PlanetOneComboBox.Visibility = Visibility.Hidden;

			// This is the last control of panel 1. Its number, Two, is reused by the link label
			// that opens panel 2.
			researchControl.PlanetTwoLabel.Visibility = Visibility.Hidden;

			// Because a panel's closing label and the next panel's link label share a number,
			// control names do not match panel numbers. For Planet panels k = 2 to 6 the link
			// label is numbered 2k − 2, the label and list 2k − 1, and the closing label 2k.
			researchControl.PlanetTwoLinkLabel.Visibility = Visibility.Hidden;

			researchControl.PlanetThreeLabel.Visibility = Visibility.Hidden;


			// Lists are always the odd-numbered combo boxes: Planet One to Eleven for panels 1 to
			// 6, and House One to Eleven for panels 7 to 12.
			researchControl.PlanetThreeComboBox.Visibility = Visibility.Hidden;

			researchControl.PlanetFourLabel.Visibility = Visibility.Hidden;

			researchControl.PlanetFourLinkLabel.Visibility = Visibility.Hidden;

			researchControl.PlanetFiveLabel.Visibility = Visibility.Hidden;

			researchControl.PlanetFiveComboBox.Visibility = Visibility.Hidden;

			researchControl.PlanetSixLabel.Visibility = Visibility.Hidden;


			// This is panel 4's link label. By the pattern, 2·4 − 2 = 6, so it is
			// PlanetSixLinkLabel, followed by PlanetSevenLabel, PlanetSevenComboBox and
			// PlanetEightLabel.
			researchControl.PlanetSixLinkLabel.Visibility = Visibility.Hidden;

			researchControl.PlanetSevenLabel.Visibility = Visibility.Hidden;

			researchControl.PlanetSevenComboBox.Visibility = Visibility.Hidden;

			researchControl.PlanetEightLabel.Visibility = Visibility.Hidden;

			researchControl.PlanetEightLinkLabel.Visibility = Visibility.Hidden;

			researchControl.PlanetNineLabel.Visibility = Visibility.Hidden;


			researchControl.PlanetNineComboBox.Visibility = Visibility.Hidden;

			researchControl.PlanetTenLabel.Visibility = Visibility.Hidden;

			researchControl.PlanetTenLinkLabel.Visibility = Visibility.Hidden;

			researchControl.PlanetElevenLabel.Visibility = Visibility.Hidden;

			researchControl.PlanetElevenComboBox.Visibility = Visibility.Hidden;

			researchControl.PlanetTwelveLabel.Visibility = Visibility.Hidden;


			// Panel 7 opens with the last Planet-named control. The rest of the run continues with
			// House-named controls in the same four-control pattern.
			researchControl.PlanetTwelveLinkLabel.Visibility = Visibility.Hidden;

			// HouseOneLabel is the second control of panel 7, so House numbering restarts at one
			// while panel numbering goes on.
			researchControl.HouseOneLabel.Visibility = Visibility.Hidden;

			researchControl.HouseOneComboBox.Visibility = Visibility.Hidden;

			researchControl.HouseTwoLabel.Visibility = Visibility.Hidden;

			researchControl.HouseTwoLinkLabel.Visibility = Visibility.Hidden;

			researchControl.HouseThreeLabel.Visibility = Visibility.Hidden;


			researchControl.HouseThreeComboBox.Visibility = Visibility.Hidden;

			researchControl.HouseFourLabel.Visibility = Visibility.Hidden;

			researchControl.HouseFourLinkLabel.Visibility = Visibility.Hidden;

			researchControl.HouseFiveLabel.Visibility = Visibility.Hidden;

			researchControl.HouseFiveComboBox.Visibility = Visibility.Hidden;

			researchControl.HouseSixLabel.Visibility = Visibility.Hidden;


			// This is panel 10's link label. For House panels 8 to 12 the numbers are the
			// Planet-pattern numbers minus twelve: 2·10 − 2 − 12 = 6 gives HouseSixLinkLabel.
			researchControl.HouseSixLinkLabel.Visibility = Visibility.Hidden;

			researchControl.HouseSevenLabel.Visibility = Visibility.Hidden;

			researchControl.HouseSevenComboBox.Visibility = Visibility.Hidden;

			researchControl.HouseEightLabel.Visibility = Visibility.Hidden;

			researchControl.HouseEightLinkLabel.Visibility = Visibility.Hidden;

			researchControl.HouseNineLabel.Visibility = Visibility.Hidden;


			// HouseNineComboBox is the list of panel 11, since 2·11 − 1 − 12 = 9.
			researchControl.HouseNineComboBox.Visibility = Visibility.Hidden;

			researchControl.HouseTenLabel.Visibility = Visibility.Hidden;

			// HouseTenLinkLabel opens panel 12, the last panel.
			researchControl.HouseTenLinkLabel.Visibility = Visibility.Hidden;

			researchControl.HouseElevenLabel.Visibility = Visibility.Hidden;

			researchControl.HouseElevenComboBox.Visibility = Visibility.Hidden;

			// This is the last of the 48 controls. It closes panel 12, and no link label follows
			// it because there is no thirteenth panel.
			researchControl.HouseTwelveLabel.Visibility = Visibility.Hidden;

			// isUpdating is raised before any list is touched and lowered only at the very end of
			// the method. It therefore stays true through both the clearing and the refilling of
			// the lists, and any code in this window that reads it during that span sees true.
			isUpdating = true;
			//delete prvious data filled

			researchControl.PlanetOneComboBox.ItemsSource = null;

			// All twelve lists are cleared, not only those the new mode will use, because lists
			// that end up hidden would otherwise keep stale items. For example, after mode 5 then
			// mode 2, PlanetFiveComboBox, PlanetSevenComboBox and PlanetNineComboBox would still
			// hold the items from the mode 5 call.
			researchControl.PlanetThreeComboBox.ItemsSource = null;

			researchControl.PlanetFiveComboBox.ItemsSource = null;

			researchControl.PlanetSevenComboBox.ItemsSource = null;

			researchControl.PlanetNineComboBox.ItemsSource = null;

			researchControl.PlanetElevenComboBox.ItemsSource = null;

			// The lists of panels 7 to 12 begin here. With the six Planet lists above, that makes
			// twelve lists, one per panel.
			researchControl.HouseOneComboBox.ItemsSource = null;

			researchControl.HouseThreeComboBox.ItemsSource = null;

			researchControl.HouseFiveComboBox.ItemsSource = null;

			researchControl.HouseSevenComboBox.ItemsSource = null;

			researchControl.HouseNineComboBox.ItemsSource = null;

			// At this point every list has a null ItemsSource. For a mode outside 1 to 12 they
			// stay that way when the method returns.
			researchControl.HouseElevenComboBox.ItemsSource = null;
			////delete prvious data filled

			HoroscopeChart chart = GlobalState.SqlCache;

			// Twelve fields (Heading, Subheading, IntroText, OutroText, FooterText and LabelOne to
			// LabelSeven) get the same literal through one chained assignment. C# evaluates a
			// chained assignment right to left, so each field receives that value. This runs
			// before any mode check, so it happens on every call, including calls with a mode
			// outside 1 to 12.
			chart.Heading = chart.Subheading = chart.IntroText = chart.OutroText = chart.FooterText = chart.LabelOne = chart.LabelTwo = chart.LabelThree = chart.LabelFour = chart.LabelFive = chart.LabelSix = chart.LabelSeven = "";



			// Mode 1 shows only panel 1: four controls are made visible and one list is filled.
			// The mode checks are separate if statements, not else-if. Since mode holds one value,
			// at most one block runs, and for 0, negative values or 13 and above none runs.
			if (mode == 1)
			{
				// Each block turns its controls back on from scratch because the hide phase has
				// just switched everything off. No block depends on another having run.
				researchControl.AreaLinkLabel.Visibility = Visibility.Visible;

				researchControl.PlanetOneLabel.Visibility = Visibility.Visible;


				researchControl.PlanetOneComboBox.Visibility = Visibility.Visible;

				researchControl.PlanetTwoLabel.Visibility = Visibility.Visible;


				// The list is given the caller's array reference itself as its ItemsSource. If
				// items is null the list is visible but empty; an empty array likewise gives a
				// visible list with nothing to pick.
				researchControl.PlanetOneComboBox.ItemsSource = items;





			}

			// Mode 2 is mode 1 plus panel 2 (PlanetTwoLinkLabel..PlanetFourLabel), with list PlanetThreeComboBox filled.
			if (mode == 2)
			{
				// Mode 2 repeats every step of mode 1 before adding its own, so this block on its
				// own yields eight visible controls and two filled lists.
				researchControl.AreaLinkLabel.Visibility = Visibility.Visible;

				researchControl.PlanetOneLabel.Visibility = Visibility.Visible;


				researchControl.PlanetOneComboBox.Visibility = Visibility.Visible;

				researchControl.PlanetTwoLabel.Visibility = Visibility.Visible;


				// This is the first control of panel 2, the link label placed right after
				// PlanetTwoLabel.
				researchControl.PlanetTwoLinkLabel.Visibility = Visibility.Visible;

				researchControl.PlanetThreeLabel.Visibility = Visibility.Visible;


				researchControl.PlanetThreeComboBox.Visibility = Visibility.Visible;

				researchControl.PlanetFourLabel.Visibility = Visibility.Visible;





				// Every filled list gets the same items array, so all shown lists offer identical
				// choices. No list receives a subset.
				researchControl.PlanetOneComboBox.ItemsSource = items;

				researchControl.PlanetThreeComboBox.ItemsSource = items;




			}


			// Mode 3 adds panel 3 (PlanetFourLinkLabel..PlanetSixLabel), with list PlanetFiveComboBox filled.
			if (mode == 3)
			{
				researchControl.AreaLinkLabel.Visibility = Visibility.Visible;

				researchControl.PlanetOneLabel.Visibility = Visibility.Visible;


				researchControl.PlanetOneComboBox.Visibility = Visibility.Visible;

				researchControl.PlanetTwoLabel.Visibility = Visibility.Visible;


				researchControl.PlanetTwoLinkLabel.Visibility = Visibility.Visible;

				researchControl.PlanetThreeLabel.Visibility = Visibility.Visible;


				researchControl.PlanetThreeComboBox.Visibility = Visibility.Visible;

				researchControl.PlanetFourLabel.Visibility = Visibility.Visible;


				researchControl.PlanetFourLinkLabel.Visibility = Visibility.Visible;


				researchControl.PlanetFiveLabel.Visibility = Visibility.Visible;

				researchControl.PlanetFiveComboBox.Visibility = Visibility.Visible;


				researchControl.PlanetSixLabel.Visibility = Visibility.Visible;




				// The three fill lines match the three panels shown. A list in a hidden panel
				// stays empty because of the earlier clearing step.
				researchControl.PlanetOneComboBox.ItemsSource = items;


				researchControl.PlanetThreeComboBox.ItemsSource = items;

				// Each list is filled in its own panel's mode and in every higher mode.
				// PlanetFiveComboBox is therefore filled for modes 3 to 12 and stays empty for
				// modes 1 and 2.
				researchControl.PlanetFiveComboBox.ItemsSource = items;




			}

			// Mode 4 adds panel 4 (PlanetSixLinkLabel..PlanetEightLabel), with list PlanetSevenComboBox filled.
			if (mode == 4)
			{
				// Mode 4 shows 16 controls and fills 4 lists. The blocks share no code, so adding
				// a control to panel k means editing the hide list and every block from mode k up
				// to mode 12. Otherwise the control would appear only in some of those modes.
				researchControl.AreaLinkLabel.Visibility = Visibility.Visible;

				researchControl.PlanetOneLabel.Visibility = Visibility.Visible;


				researchControl.PlanetOneComboBox.Visibility = Visibility.Visible;

				researchControl.PlanetTwoLabel.Visibility = Visibility.Visible;


				researchControl.PlanetTwoLinkLabel.Visibility = Visibility.Visible;

				researchControl.PlanetThreeLabel.Visibility = Visibility.Visible;


				researchControl.PlanetThreeComboBox.Visibility = Visibility.Visible;

				researchControl.PlanetFourLabel.Visibility = Visibility.Visible;


				researchControl.PlanetFourLinkLabel.Visibility = Visibility.Visible;


				researchControl.PlanetFiveLabel.Visibility = Visibility.Visible;

				researchControl.PlanetFiveComboBox.Visibility = Visibility.Visible;


				researchControl.PlanetSixLabel.Visibility = Visibility.Visible;

				researchControl.PlanetSixLinkLabel.Visibility = Visibility.Visible;

				researchControl.PlanetSevenLabel.Visibility = Visibility.Visible;

				researchControl.PlanetSevenComboBox.Visibility = Visibility.Visible;

				researchControl.PlanetEightLabel.Visibility = Visibility.Visible;




				researchControl.PlanetOneComboBox.ItemsSource = items;


				researchControl.PlanetThreeComboBox.ItemsSource = items;

				researchControl.PlanetFiveComboBox.ItemsSource = items;

				// The lists follow the pattern that panel k fills Planet combo box 2k − 1. Here
				// 2·4 − 1 = 7 gives PlanetSevenComboBox.
				researchControl.PlanetSevenComboBox.ItemsSource = items;

			}


			// Mode 5 adds panel 5 (PlanetEightLinkLabel..PlanetTenLabel), with list PlanetNineComboBox filled.
			if (mode == 5)
			{
				// Mode 5 shows 20 controls and fills 5 lists. Like every block, it writes out each
				// assignment in full rather than building on mode 4.
				researchControl.AreaLinkLabel.Visibility = Visibility.Visible;

				researchControl.PlanetOneLabel.Visibility = Visibility.Visible;


				researchControl.PlanetOneComboBox.Visibility = Visibility.Visible;

				researchControl.PlanetTwoLabel.Visibility = Visibility.Visible;


				researchControl.PlanetTwoLinkLabel.Visibility = Visibility.Visible;

				researchControl.PlanetThreeLabel.Visibility = Visibility.Visible;


				researchControl.PlanetThreeComboBox.Visibility = Visibility.Visible;

				researchControl.PlanetFourLabel.Visibility = Visibility.Visible;


				researchControl.PlanetFourLinkLabel.Visibility = Visibility.Visible;


				researchControl.PlanetFiveLabel.Visibility = Visibility.Visible;

				researchControl.PlanetFiveComboBox.Visibility = Visibility.Visible;


				researchControl.PlanetSixLabel.Visibility = Visibility.Visible;

				researchControl.PlanetSixLinkLabel.Visibility = Visibility.Visible;

				researchControl.PlanetSevenLabel.Visibility = Visibility.Visible;

				researchControl.PlanetSevenComboBox.Visibility = Visibility.Visible;

				researchControl.PlanetEightLabel.Visibility = Visibility.Visible;


				researchControl.PlanetEightLinkLabel.Visibility = Visibility.Visible;

				researchControl.PlanetNineLabel.Visibility = Visibility.Visible;


				researchControl.PlanetNineComboBox.Visibility = Visibility.Visible;

				researchControl.PlanetTenLabel.Visibility = Visibility.Visible;




				researchControl.PlanetOneComboBox.ItemsSource = items;


				researchControl.PlanetThreeComboBox.ItemsSource = items;

				researchControl.PlanetFiveComboBox.ItemsSource = items;

				researchControl.PlanetSevenComboBox.ItemsSource = items;


				// For panel 5, 2·5 − 1 = 9 selects PlanetNineComboBox.
				researchControl.PlanetNineComboBox.ItemsSource = items;

			}

			// Mode 6 adds panel 6 (PlanetTenLinkLabel..PlanetTwelveLabel), with list PlanetElevenComboBox filled.
			if (mode == 6)
			{


				// Mode 6 is the largest mode that uses only Planet-named controls. It shows 24
				// controls ending with PlanetTwelveLabel and fills 6 lists.
				researchControl.AreaLinkLabel.Visibility = Visibility.Visible;

				researchControl.PlanetOneLabel.Visibility = Visibility.Visible;


				researchControl.PlanetOneComboBox.Visibility = Visibility.Visible;

				researchControl.PlanetTwoLabel.Visibility = Visibility.Visible;


				researchControl.PlanetTwoLinkLabel.Visibility = Visibility.Visible;

				researchControl.PlanetThreeLabel.Visibility = Visibility.Visible;


				researchControl.PlanetThreeComboBox.Visibility = Visibility.Visible;

				researchControl.PlanetFourLabel.Visibility = Visibility.Visible;


				researchControl.PlanetFourLinkLabel.Visibility = Visibility.Visible;


				researchControl.PlanetFiveLabel.Visibility = Visibility.Visible;

				researchControl.PlanetFiveComboBox.Visibility = Visibility.Visible;


				researchControl.PlanetSixLabel.Visibility = Visibility.Visible;

				researchControl.PlanetSixLinkLabel.Visibility = Visibility.Visible;

				researchControl.PlanetSevenLabel.Visibility = Visibility.Visible;

				researchControl.PlanetSevenComboBox.Visibility = Visibility.Visible;

				researchControl.PlanetEightLabel.Visibility = Visibility.Visible;


				researchControl.PlanetEightLinkLabel.Visibility = Visibility.Visible;

				researchControl.PlanetNineLabel.Visibility = Visibility.Visible;


				researchControl.PlanetNineComboBox.Visibility = Visibility.Visible;

				researchControl.PlanetTenLabel.Visibility = Visibility.Visible;


				// Panel 6 starts here. PlanetTwelveLinkLabel stays hidden in this mode because it
				// opens panel 7.
				researchControl.PlanetTenLinkLabel.Visibility = Visibility.Visible;

				researchControl.PlanetElevenLabel.Visibility = Visibility.Visible;

				researchControl.PlanetElevenComboBox.Visibility = Visibility.Visible;


				researchControl.PlanetTwelveLabel.Visibility = Visibility.Visible;






				researchControl.PlanetOneComboBox.ItemsSource = items;


				researchControl.PlanetThreeComboBox.ItemsSource = items;

				researchControl.PlanetFiveComboBox.ItemsSource = items;

				researchControl.PlanetSevenComboBox.ItemsSource = items;



				researchControl.PlanetNineComboBox.ItemsSource = items;

				// This is the last Planet list. Modes 7 and above add House lists after it.
				researchControl.PlanetElevenComboBox.ItemsSource = items;



			}
			// Mode 7 adds panel 7 (PlanetTwelveLinkLabel..HouseTwoLabel), with list HouseOneComboBox filled.
			if (mode == 7)
			{
				// Mode 7 shows 28 controls and fills 7 lists. The panel it adds crosses from
				// Planet-named to House-named controls.
				researchControl.AreaLinkLabel.Visibility = Visibility.Visible;

				researchControl.PlanetOneLabel.Visibility = Visibility.Visible;


				researchControl.PlanetOneComboBox.Visibility = Visibility.Visible;

				researchControl.PlanetTwoLabel.Visibility = Visibility.Visible;


				researchControl.PlanetTwoLinkLabel.Visibility = Visibility.Visible;

				researchControl.PlanetThreeLabel.Visibility = Visibility.Visible;


				researchControl.PlanetThreeComboBox.Visibility = Visibility.Visible;

				researchControl.PlanetFourLabel.Visibility = Visibility.Visible;


				researchControl.PlanetFourLinkLabel.Visibility = Visibility.Visible;


				researchControl.PlanetFiveLabel.Visibility = Visibility.Visible;

				researchControl.PlanetFiveComboBox.Visibility = Visibility.Visible;


				researchControl.PlanetSixLabel.Visibility = Visibility.Visible;

				researchControl.PlanetSixLinkLabel.Visibility = Visibility.Visible;

				researchControl.PlanetSevenLabel.Visibility = Visibility.Visible;

				researchControl.PlanetSevenComboBox.Visibility = Visibility.Visible;

				researchControl.PlanetEightLabel.Visibility = Visibility.Visible;


				researchControl.PlanetEightLinkLabel.Visibility = Visibility.Visible;

				researchControl.PlanetNineLabel.Visibility = Visibility.Visible;


				researchControl.PlanetNineComboBox.Visibility = Visibility.Visible;

				researchControl.PlanetTenLabel.Visibility = Visibility.Visible;


				researchControl.PlanetTenLinkLabel.Visibility = Visibility.Visible;

				researchControl.PlanetElevenLabel.Visibility = Visibility.Visible;

				researchControl.PlanetElevenComboBox.Visibility = Visibility.Visible;


				researchControl.PlanetTwelveLabel.Visibility = Visibility.Visible;

				// PlanetTwelveLinkLabel is shown only in modes 7 to 12, because it belongs to
				// panel 7 and not to panel 6.
				researchControl.PlanetTwelveLinkLabel.Visibility = Visibility.Visible;


				researchControl.HouseOneLabel.Visibility = Visibility.Visible;

				researchControl.HouseOneComboBox.Visibility = Visibility.Visible;

				researchControl.HouseTwoLabel.Visibility = Visibility.Visible;




				researchControl.PlanetOneComboBox.ItemsSource = items;


				researchControl.PlanetThreeComboBox.ItemsSource = items;

				researchControl.PlanetFiveComboBox.ItemsSource = items;

				researchControl.PlanetSevenComboBox.ItemsSource = items;



				researchControl.PlanetNineComboBox.ItemsSource = items;

				researchControl.PlanetElevenComboBox.ItemsSource = items;



				// House numbering restarts, so panel k from 7 to 12 fills House combo box 2(k − 6)
				// − 1. Here 2·1 − 1 = 1 gives HouseOneComboBox.
				researchControl.HouseOneComboBox.ItemsSource = items;

			}

			// Mode 8 adds panel 8 (HouseTwoLinkLabel..HouseFourLabel), with list HouseThreeComboBox filled.
			if (mode == 8)
			{
				// Mode 8 shows 32 controls and fills 8 lists.
				researchControl.AreaLinkLabel.Visibility = Visibility.Visible;

				researchControl.PlanetOneLabel.Visibility = Visibility.Visible;


				researchControl.PlanetOneComboBox.Visibility = Visibility.Visible;

				researchControl.PlanetTwoLabel.Visibility = Visibility.Visible;


				researchControl.PlanetTwoLinkLabel.Visibility = Visibility.Visible;

				researchControl.PlanetThreeLabel.Visibility = Visibility.Visible;


				researchControl.PlanetThreeComboBox.Visibility = Visibility.Visible;

				researchControl.PlanetFourLabel.Visibility = Visibility.Visible;


				researchControl.PlanetFourLinkLabel.Visibility = Visibility.Visible;


				researchControl.PlanetFiveLabel.Visibility = Visibility.Visible;

				researchControl.PlanetFiveComboBox.Visibility = Visibility.Visible;


				researchControl.PlanetSixLabel.Visibility = Visibility.Visible;

				researchControl.PlanetSixLinkLabel.Visibility = Visibility.Visible;

				researchControl.PlanetSevenLabel.Visibility = Visibility.Visible;

				researchControl.PlanetSevenComboBox.Visibility = Visibility.Visible;

				researchControl.PlanetEightLabel.Visibility = Visibility.Visible;


				researchControl.PlanetEightLinkLabel.Visibility = Visibility.Visible;

				researchControl.PlanetNineLabel.Visibility = Visibility.Visible;


				researchControl.PlanetNineComboBox.Visibility = Visibility.Visible;

				researchControl.PlanetTenLabel.Visibility = Visibility.Visible;


				researchControl.PlanetTenLinkLabel.Visibility = Visibility.Visible;

				researchControl.PlanetElevenLabel.Visibility = Visibility.Visible;

				researchControl.PlanetElevenComboBox.Visibility = Visibility.Visible;


				researchControl.PlanetTwelveLabel.Visibility = Visibility.Visible;

				researchControl.PlanetTwelveLinkLabel.Visibility = Visibility.Visible;


				researchControl.HouseOneLabel.Visibility = Visibility.Visible;

				researchControl.HouseOneComboBox.Visibility = Visibility.Visible;

				researchControl.HouseTwoLabel.Visibility = Visibility.Visible;


				researchControl.HouseTwoLinkLabel.Visibility = Visibility.Visible;

				researchControl.HouseThreeLabel.Visibility = Visibility.Visible;


				researchControl.HouseThreeComboBox.Visibility = Visibility.Visible;

				researchControl.HouseFourLabel.Visibility = Visibility.Visible;


				researchControl.PlanetOneComboBox.ItemsSource = items;


				researchControl.PlanetThreeComboBox.ItemsSource = items;

				researchControl.PlanetFiveComboBox.ItemsSource = items;

				researchControl.PlanetSevenComboBox.ItemsSource = items;



				researchControl.PlanetNineComboBox.ItemsSource = items;

				researchControl.PlanetElevenComboBox.ItemsSource = items;



				researchControl.HouseOneComboBox.ItemsSource = items;



				// For panel 8, 2(8 − 6) − 1 = 3 selects HouseThreeComboBox.
				researchControl.HouseThreeComboBox.ItemsSource = items;

			}

			// Mode 9 adds panel 9 (HouseFourLinkLabel..HouseSixLabel), with list HouseFiveComboBox filled.
			if (mode == 9)
			{
				// Mode 9 shows 36 controls and fills 9 lists.
				researchControl.AreaLinkLabel.Visibility = Visibility.Visible;

				researchControl.PlanetOneLabel.Visibility = Visibility.Visible;


				researchControl.PlanetOneComboBox.Visibility = Visibility.Visible;

				researchControl.PlanetTwoLabel.Visibility = Visibility.Visible;


				researchControl.PlanetTwoLinkLabel.Visibility = Visibility.Visible;

				researchControl.PlanetThreeLabel.Visibility = Visibility.Visible;


				researchControl.PlanetThreeComboBox.Visibility = Visibility.Visible;

				researchControl.PlanetFourLabel.Visibility = Visibility.Visible;


				researchControl.PlanetFourLinkLabel.Visibility = Visibility.Visible;


				researchControl.PlanetFiveLabel.Visibility = Visibility.Visible;

				researchControl.PlanetFiveComboBox.Visibility = Visibility.Visible;


				researchControl.PlanetSixLabel.Visibility = Visibility.Visible;

				researchControl.PlanetSixLinkLabel.Visibility = Visibility.Visible;

				researchControl.PlanetSevenLabel.Visibility = Visibility.Visible;

				researchControl.PlanetSevenComboBox.Visibility = Visibility.Visible;

				researchControl.PlanetEightLabel.Visibility = Visibility.Visible;


				researchControl.PlanetEightLinkLabel.Visibility = Visibility.Visible;

				researchControl.PlanetNineLabel.Visibility = Visibility.Visible;


				researchControl.PlanetNineComboBox.Visibility = Visibility.Visible;

				researchControl.PlanetTenLabel.Visibility = Visibility.Visible;


				researchControl.PlanetTenLinkLabel.Visibility = Visibility.Visible;

				researchControl.PlanetElevenLabel.Visibility = Visibility.Visible;

				researchControl.PlanetElevenComboBox.Visibility = Visibility.Visible;


				researchControl.PlanetTwelveLabel.Visibility = Visibility.Visible;

				researchControl.PlanetTwelveLinkLabel.Visibility = Visibility.Visible;


				researchControl.HouseOneLabel.Visibility = Visibility.Visible;

				researchControl.HouseOneComboBox.Visibility = Visibility.Visible;

				researchControl.HouseTwoLabel.Visibility = Visibility.Visible;


				researchControl.HouseTwoLinkLabel.Visibility = Visibility.Visible;

				researchControl.HouseThreeLabel.Visibility = Visibility.Visible;


				researchControl.HouseThreeComboBox.Visibility = Visibility.Visible;

				researchControl.HouseFourLabel.Visibility = Visibility.Visible;


				researchControl.HouseFourLinkLabel.Visibility = Visibility.Visible;

				researchControl.HouseFiveLabel.Visibility = Visibility.Visible;


				researchControl.HouseFiveComboBox.Visibility = Visibility.Visible;

				researchControl.HouseSixLabel.Visibility = Visibility.Visible;





				researchControl.PlanetOneComboBox.ItemsSource = items;


				researchControl.PlanetThreeComboBox.ItemsSource = items;

				researchControl.PlanetFiveComboBox.ItemsSource = items;

				researchControl.PlanetSevenComboBox.ItemsSource = items;



				researchControl.PlanetNineComboBox.ItemsSource = items;

				researchControl.PlanetElevenComboBox.ItemsSource = items;



				researchControl.HouseOneComboBox.ItemsSource = items;



				researchControl.HouseThreeComboBox.ItemsSource = items;


				// For panel 9, 2(9 − 6) − 1 = 5 selects HouseFiveComboBox.
				researchControl.HouseFiveComboBox.ItemsSource = items;

			}

			// Mode 10 adds panel 10 (HouseSixLinkLabel..HouseEightLabel), with list HouseSevenComboBox filled.
			if (mode == 10)
			{
				// Mode 10 shows 40 controls and fills 10 lists.
				researchControl.AreaLinkLabel.Visibility = Visibility.Visible;

				researchControl.PlanetOneLabel.Visibility = Visibility.Visible;


				researchControl.PlanetOneComboBox.Visibility = Visibility.Visible;

				researchControl.PlanetTwoLabel.Visibility = Visibility.Visible;


				researchControl.PlanetTwoLinkLabel.Visibility = Visibility.Visible;

				researchControl.PlanetThreeLabel.Visibility = Visibility.Visible;


				researchControl.PlanetThreeComboBox.Visibility = Visibility.Visible;

				researchControl.PlanetFourLabel.Visibility = Visibility.Visible;


				researchControl.PlanetFourLinkLabel.Visibility = Visibility.Visible;


				researchControl.PlanetFiveLabel.Visibility = Visibility.Visible;

				researchControl.PlanetFiveComboBox.Visibility = Visibility.Visible;


				researchControl.PlanetSixLabel.Visibility = Visibility.Visible;

				researchControl.PlanetSixLinkLabel.Visibility = Visibility.Visible;

				researchControl.PlanetSevenLabel.Visibility = Visibility.Visible;

				researchControl.PlanetSevenComboBox.Visibility = Visibility.Visible;

				researchControl.PlanetEightLabel.Visibility = Visibility.Visible;


				researchControl.PlanetEightLinkLabel.Visibility = Visibility.Visible;

				researchControl.PlanetNineLabel.Visibility = Visibility.Visible;


				researchControl.PlanetNineComboBox.Visibility = Visibility.Visible;

				researchControl.PlanetTenLabel.Visibility = Visibility.Visible;


				researchControl.PlanetTenLinkLabel.Visibility = Visibility.Visible;

				researchControl.PlanetElevenLabel.Visibility = Visibility.Visible;

				researchControl.PlanetElevenComboBox.Visibility = Visibility.Visible;


				researchControl.PlanetTwelveLabel.Visibility = Visibility.Visible;

				researchControl.PlanetTwelveLinkLabel.Visibility = Visibility.Visible;


				researchControl.HouseOneLabel.Visibility = Visibility.Visible;

				researchControl.HouseOneComboBox.Visibility = Visibility.Visible;

				researchControl.HouseTwoLabel.Visibility = Visibility.Visible;


				researchControl.HouseTwoLinkLabel.Visibility = Visibility.Visible;

				researchControl.HouseThreeLabel.Visibility = Visibility.Visible;


				researchControl.HouseThreeComboBox.Visibility = Visibility.Visible;

				researchControl.HouseFourLabel.Visibility = Visibility.Visible;


				researchControl.HouseFourLinkLabel.Visibility = Visibility.Visible;

				researchControl.HouseFiveLabel.Visibility = Visibility.Visible;


				researchControl.HouseFiveComboBox.Visibility = Visibility.Visible;

				researchControl.HouseSixLabel.Visibility = Visibility.Visible;


				researchControl.HouseSixLinkLabel.Visibility = Visibility.Visible;

				researchControl.HouseSevenLabel.Visibility = Visibility.Visible;


				researchControl.HouseSevenComboBox.Visibility = Visibility.Visible;

				researchControl.HouseEightLabel.Visibility = Visibility.Visible;



				researchControl.PlanetOneComboBox.ItemsSource = items;


				researchControl.PlanetThreeComboBox.ItemsSource = items;

				researchControl.PlanetFiveComboBox.ItemsSource = items;

				researchControl.PlanetSevenComboBox.ItemsSource = items;



				researchControl.PlanetNineComboBox.ItemsSource = items;

				researchControl.PlanetElevenComboBox.ItemsSource = items;



				researchControl.HouseOneComboBox.ItemsSource = items;



				researchControl.HouseThreeComboBox.ItemsSource = items;


				researchControl.HouseFiveComboBox.ItemsSource = items;


				// For panel 10, 2(10 − 6) − 1 = 7 selects HouseSevenComboBox.
				researchControl.HouseSevenComboBox.ItemsSource = items;

			}

			// Mode 11 adds panel 11 (HouseEightLinkLabel..HouseTenLabel), with list HouseNineComboBox filled.
			if (mode == 11)
			{
				// Mode 11 shows 44 controls and fills 11 lists, leaving only panel 12 hidden.
				researchControl.AreaLinkLabel.Visibility = Visibility.Visible;

				researchControl.PlanetOneLabel.Visibility = Visibility.Visible;


				researchControl.PlanetOneComboBox.Visibility = Visibility.Visible;

				researchControl.PlanetTwoLabel.Visibility = Visibility.Visible;


				researchControl.PlanetTwoLinkLabel.Visibility = Visibility.Visible;

				researchControl.PlanetThreeLabel.Visibility = Visibility.Visible;


				researchControl.PlanetThreeComboBox.Visibility = Visibility.Visible;

				researchControl.PlanetFourLabel.Visibility = Visibility.Visible;


				researchControl.PlanetFourLinkLabel.Visibility = Visibility.Visible;


				researchControl.PlanetFiveLabel.Visibility = Visibility.Visible;

				researchControl.PlanetFiveComboBox.Visibility = Visibility.Visible;


				researchControl.PlanetSixLabel.Visibility = Visibility.Visible;

				researchControl.PlanetSixLinkLabel.Visibility = Visibility.Visible;

				researchControl.PlanetSevenLabel.Visibility = Visibility.Visible;

				researchControl.PlanetSevenComboBox.Visibility = Visibility.Visible;

				researchControl.PlanetEightLabel.Visibility = Visibility.Visible;


				researchControl.PlanetEightLinkLabel.Visibility = Visibility.Visible;

				researchControl.PlanetNineLabel.Visibility = Visibility.Visible;


				researchControl.PlanetNineComboBox.Visibility = Visibility.Visible;

				researchControl.PlanetTenLabel.Visibility = Visibility.Visible;


				researchControl.PlanetTenLinkLabel.Visibility = Visibility.Visible;

				researchControl.PlanetElevenLabel.Visibility = Visibility.Visible;

				researchControl.PlanetElevenComboBox.Visibility = Visibility.Visible;


				researchControl.PlanetTwelveLabel.Visibility = Visibility.Visible;

				researchControl.PlanetTwelveLinkLabel.Visibility = Visibility.Visible;


				researchControl.HouseOneLabel.Visibility = Visibility.Visible;

				researchControl.HouseOneComboBox.Visibility = Visibility.Visible;

				researchControl.HouseTwoLabel.Visibility = Visibility.Visible;


				researchControl.HouseTwoLinkLabel.Visibility = Visibility.Visible;

				researchControl.HouseThreeLabel.Visibility = Visibility.Visible;


				researchControl.HouseThreeComboBox.Visibility = Visibility.Visible;

				researchControl.HouseFourLabel.Visibility = Visibility.Visible;


				researchControl.HouseFourLinkLabel.Visibility = Visibility.Visible;

				researchControl.HouseFiveLabel.Visibility = Visibility.Visible;


				researchControl.HouseFiveComboBox.Visibility = Visibility.Visible;

				researchControl.HouseSixLabel.Visibility = Visibility.Visible;


				researchControl.HouseSixLinkLabel.Visibility = Visibility.Visible;

				researchControl.HouseSevenLabel.Visibility = Visibility.Visible;


				researchControl.HouseSevenComboBox.Visibility = Visibility.Visible;

				researchControl.HouseEightLabel.Visibility = Visibility.Visible;



				// Panel 11 begins here. HouseTenLinkLabel, which opens panel 12, stays hidden in
				// this mode.
				researchControl.HouseEightLinkLabel.Visibility = Visibility.Visible;

				researchControl.HouseNineLabel.Visibility = Visibility.Visible;


				researchControl.HouseNineComboBox.Visibility = Visibility.Visible;

				researchControl.HouseTenLabel.Visibility = Visibility.Visible;




				researchControl.PlanetOneComboBox.ItemsSource = items;


				researchControl.PlanetThreeComboBox.ItemsSource = items;

				researchControl.PlanetFiveComboBox.ItemsSource = items;

				researchControl.PlanetSevenComboBox.ItemsSource = items;



				researchControl.PlanetNineComboBox.ItemsSource = items;

				researchControl.PlanetElevenComboBox.ItemsSource = items;



				researchControl.HouseOneComboBox.ItemsSource = items;



				researchControl.HouseThreeComboBox.ItemsSource = items;


				researchControl.HouseFiveComboBox.ItemsSource = items;


				researchControl.HouseSevenComboBox.ItemsSource = items;


				// For panel 11, 2(11 − 6) − 1 = 9 selects HouseNineComboBox.
				researchControl.HouseNineComboBox.ItemsSource = items;

			}

			// Mode 12 shows the full page. It adds panel 12 (HouseTenLinkLabel to
			// HouseTwelveLabel), so all 48 controls hidden above become visible again and all 12
			// lists get items.
			if (mode == 12)
			{
				researchControl.AreaLinkLabel.Visibility = Visibility.Visible;

				researchControl.PlanetOneLabel.Visibility = Visibility.Visible;


				researchControl.PlanetOneComboBox.Visibility = Visibility.Visible;

				researchControl.PlanetTwoLabel.Visibility = Visibility.Visible;


				researchControl.PlanetTwoLinkLabel.Visibility = Visibility.Visible;

				researchControl.PlanetThreeLabel.Visibility = Visibility.Visible;


				researchControl.PlanetThreeComboBox.Visibility = Visibility.Visible;

				researchControl.PlanetFourLabel.Visibility = Visibility.Visible;


				researchControl.PlanetFourLinkLabel.Visibility = Visibility.Visible;


				researchControl.PlanetFiveLabel.Visibility = Visibility.Visible;

				researchControl.PlanetFiveComboBox.Visibility = Visibility.Visible;


				researchControl.PlanetSixLabel.Visibility = Visibility.Visible;

				researchControl.PlanetSixLinkLabel.Visibility = Visibility.Visible;

				researchControl.PlanetSevenLabel.Visibility = Visibility.Visible;

				researchControl.PlanetSevenComboBox.Visibility = Visibility.Visible;

				researchControl.PlanetEightLabel.Visibility = Visibility.Visible;


				researchControl.PlanetEightLinkLabel.Visibility = Visibility.Visible;

				researchControl.PlanetNineLabel.Visibility = Visibility.Visible;


				researchControl.PlanetNineComboBox.Visibility = Visibility.Visible;

				researchControl.PlanetTenLabel.Visibility = Visibility.Visible;


				researchControl.PlanetTenLinkLabel.Visibility = Visibility.Visible;

				researchControl.PlanetElevenLabel.Visibility = Visibility.Visible;

				researchControl.PlanetElevenComboBox.Visibility = Visibility.Visible;


				researchControl.PlanetTwelveLabel.Visibility = Visibility.Visible;

				researchControl.PlanetTwelveLinkLabel.Visibility = Visibility.Visible;


				researchControl.HouseOneLabel.Visibility = Visibility.Visible;

				researchControl.HouseOneComboBox.Visibility = Visibility.Visible;

				researchControl.HouseTwoLabel.Visibility = Visibility.Visible;


				researchControl.HouseTwoLinkLabel.Visibility = Visibility.Visible;

				researchControl.HouseThreeLabel.Visibility = Visibility.Visible;


				researchControl.HouseThreeComboBox.Visibility = Visibility.Visible;

				researchControl.HouseFourLabel.Visibility = Visibility.Visible;


				researchControl.HouseFourLinkLabel.Visibility = Visibility.Visible;

				researchControl.HouseFiveLabel.Visibility = Visibility.Visible;


				researchControl.HouseFiveComboBox.Visibility = Visibility.Visible;

				researchControl.HouseSixLabel.Visibility = Visibility.Visible;


				researchControl.HouseSixLinkLabel.Visibility = Visibility.Visible;

				researchControl.HouseSevenLabel.Visibility = Visibility.Visible;


				researchControl.HouseSevenComboBox.Visibility = Visibility.Visible;

				researchControl.HouseEightLabel.Visibility = Visibility.Visible;



				researchControl.HouseEightLinkLabel.Visibility = Visibility.Visible;

				researchControl.HouseNineLabel.Visibility = Visibility.Visible;


				researchControl.HouseNineComboBox.Visibility = Visibility.Visible;

				researchControl.HouseTenLabel.Visibility = Visibility.Visible;


				// Panel 12 starts here. These four controls are shown by no other mode.
				researchControl.HouseTenLinkLabel.Visibility = Visibility.Visible;

				researchControl.HouseElevenLabel.Visibility = Visibility.Visible;


				researchControl.HouseElevenComboBox.Visibility = Visibility.Visible;

				researchControl.HouseTwelveLabel.Visibility = Visibility.Visible;


				// All twelve assignments in this block use the same array reference, so every list
				// in mode 12 draws from one array instance.
				researchControl.PlanetOneComboBox.ItemsSource = items;


				researchControl.PlanetThreeComboBox.ItemsSource = items;

				researchControl.PlanetFiveComboBox.ItemsSource = items;

				researchControl.PlanetSevenComboBox.ItemsSource = items;



				researchControl.PlanetNineComboBox.ItemsSource = items;

				researchControl.PlanetElevenComboBox.ItemsSource = items;



				researchControl.HouseOneComboBox.ItemsSource = items;



				researchControl.HouseThreeComboBox.ItemsSource = items;


				researchControl.HouseFiveComboBox.ItemsSource = items;


				researchControl.HouseSevenComboBox.ItemsSource = items;


				researchControl.HouseNineComboBox.ItemsSource = items;


				// HouseElevenComboBox is filled only in this mode. For every mode below 12 it
				// keeps the cleared state from the start of the method.
				researchControl.HouseElevenComboBox.ItemsSource = items;


			}

			// The flag is lowered only after the matching mode block has run. For a mode outside 1
			// to 12 it is lowered with every control hidden and every list cleared.
			isUpdating = false;


		}


	}
}
