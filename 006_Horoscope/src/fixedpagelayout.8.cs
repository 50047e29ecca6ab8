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
		/// Every panel is a run of four controls: awek..awen is panel 1, aweo..awer is panel 2, and
		/// so on up to awgc..awgf for panel 12. The third control of each run is the list that gets
		/// the items. Modes are cumulative, so mode n shows panels 1 to n. For example, mode 3
		/// makes 12 controls visible (awek..awev) and fills 3 lists (awem, aweq, aweu). Any mode
		/// outside 1 to 12 leaves the whole page hidden and every list empty.
		/// </summary>
		void ApplyLayout(int mode, string[] items)
		{
			// Every one of the 48 controls is hidden first, so a smaller mode never leaves panels
			// from an earlier, larger mode on screen. The mode blocks below only ever set Visible,
			// so they rely on this reset.
			researchControl.awek.Visibility = Visibility.Hidden;

			researchControl.awel.Visibility = Visibility.Hidden;

			researchControl.awem.Visibility = Visibility.Hidden;

			researchControl.awen.Visibility = Visibility.Hidden;

			researchControl.aweo.Visibility = Visibility.Hidden;

			researchControl.awep.Visibility = Visibility.Hidden;


			researchControl.aweq.Visibility = Visibility.Hidden;

			researchControl.awer.Visibility = Visibility.Hidden;

			researchControl.awes.Visibility = Visibility.Hidden;

			researchControl.awet.Visibility = Visibility.Hidden;

			researchControl.aweu.Visibility = Visibility.Hidden;

			researchControl.awev.Visibility = Visibility.Hidden;


			researchControl.awew.Visibility = Visibility.Hidden;

			researchControl.awex.Visibility = Visibility.Hidden;

			researchControl.awey.Visibility = Visibility.Hidden;

			researchControl.awez.Visibility = Visibility.Hidden;

			researchControl.awfa.Visibility = Visibility.Hidden;

			researchControl.awfb.Visibility = Visibility.Hidden;


			researchControl.awfc.Visibility = Visibility.Hidden;

			researchControl.awfd.Visibility = Visibility.Hidden;

			researchControl.awfe.Visibility = Visibility.Hidden;

			researchControl.awff.Visibility = Visibility.Hidden;

			researchControl.awfg.Visibility = Visibility.Hidden;

			researchControl.awfh.Visibility = Visibility.Hidden;


			researchControl.awfi.Visibility = Visibility.Hidden;

			researchControl.awfj.Visibility = Visibility.Hidden;

			researchControl.awfk.Visibility = Visibility.Hidden;

			researchControl.awfl.Visibility = Visibility.Hidden;

			researchControl.awfm.Visibility = Visibility.Hidden;

			researchControl.awfn.Visibility = Visibility.Hidden;


			researchControl.awfo.Visibility = Visibility.Hidden;

			researchControl.awfp.Visibility = Visibility.Hidden;

			researchControl.awfq.Visibility = Visibility.Hidden;

			researchControl.awfr.Visibility = Visibility.Hidden;

			researchControl.awfs.Visibility = Visibility.Hidden;

			researchControl.awft.Visibility = Visibility.Hidden;


			researchControl.awfu.Visibility = Visibility.Hidden;

			researchControl.awfv.Visibility = Visibility.Hidden;

			researchControl.awfw.Visibility = Visibility.Hidden;

			researchControl.awfx.Visibility = Visibility.Hidden;

			researchControl.awfy.Visibility = Visibility.Hidden;

			researchControl.awfz.Visibility = Visibility.Hidden;


			researchControl.awga.Visibility = Visibility.Hidden;

			researchControl.awgb.Visibility = Visibility.Hidden;

			researchControl.awgc.Visibility = Visibility.Hidden;

			researchControl.awgd.Visibility = Visibility.Hidden;

			researchControl.awge.Visibility = Visibility.Hidden;

			researchControl.awgf.Visibility = Visibility.Hidden;

			// The flag stays true while the lists are cleared and refilled. It is set only after
			// the hiding pass and is reset only at the end of this method.
			isUpdating = true;
			//delete prvious data filled

			researchControl.awem.ItemsSource = null;

			// Only the third control of each four-control panel is a list. These twelve are the
			// controls that are ever given an ItemsSource in this method.
			researchControl.aweq.ItemsSource = null;

			researchControl.aweu.ItemsSource = null;

			researchControl.awey.ItemsSource = null;

			researchControl.awfc.ItemsSource = null;

			researchControl.awfg.ItemsSource = null;

			researchControl.awfk.ItemsSource = null;

			researchControl.awfo.ItemsSource = null;

			researchControl.awfs.ItemsSource = null;

			researchControl.awfw.ItemsSource = null;

			researchControl.awga.ItemsSource = null;

			researchControl.awge.ItemsSource = null;
			////delete prvious data filled

			HoroscopeChart chart = GlobalState.SqlCache;

			// This is a chained assignment, so all twelve text fields of the shared chart object
			// end up as the same empty string. GlobalState.SqlCache must be non-null here. This
			// runs before any panel is shown, so a new layout never starts with the heading, texts
			// or labels of the previous one.
			chart.Heading = chart.Subheading = chart.IntroText = chart.OutroText = chart.FooterText = chart.LabelOne = chart.LabelTwo = chart.LabelThree = chart.LabelFour = chart.LabelFive = chart.LabelSix = chart.LabelSeven = "";



			// The mode checks are separate ifs rather than else-ifs, but only one can match
			// because each compares the same mode value. Each block repeats all the Visible
			// settings of the blocks before it, plus its own new panel.
			if (mode == 1)
			{
				researchControl.awek.Visibility = Visibility.Visible;

				researchControl.awel.Visibility = Visibility.Visible;


				researchControl.awem.Visibility = Visibility.Visible;

				researchControl.awen.Visibility = Visibility.Visible;


				// All panels get the same array reference, not a copy. A change made to the array
				// elsewhere therefore shows up in every visible list once its view refreshes. A
				// null items array simply leaves the lists empty.
				researchControl.awem.ItemsSource = items;





			}

			// Mode 2 is mode 1 plus panel 2 (aweo..awer), with list aweq filled.
			if (mode == 2)
			{
				researchControl.awek.Visibility = Visibility.Visible;

				researchControl.awel.Visibility = Visibility.Visible;


				researchControl.awem.Visibility = Visibility.Visible;

				researchControl.awen.Visibility = Visibility.Visible;


				researchControl.aweo.Visibility = Visibility.Visible;

				researchControl.awep.Visibility = Visibility.Visible;


				researchControl.aweq.Visibility = Visibility.Visible;

				researchControl.awer.Visibility = Visibility.Visible;





				// The number of lists filled always equals the mode number. Here 2 lists are
				// filled and 8 controls are visible.
				researchControl.awem.ItemsSource = items;

				researchControl.aweq.ItemsSource = items;




			}


			// Mode 3 adds panel 3 (awes..awev), with list aweu filled.
			if (mode == 3)
			{
				researchControl.awek.Visibility = Visibility.Visible;

				researchControl.awel.Visibility = Visibility.Visible;


				researchControl.awem.Visibility = Visibility.Visible;

				researchControl.awen.Visibility = Visibility.Visible;


				researchControl.aweo.Visibility = Visibility.Visible;

				researchControl.awep.Visibility = Visibility.Visible;


				researchControl.aweq.Visibility = Visibility.Visible;

				researchControl.awer.Visibility = Visibility.Visible;


				researchControl.awes.Visibility = Visibility.Visible;


				researchControl.awet.Visibility = Visibility.Visible;

				researchControl.aweu.Visibility = Visibility.Visible;


				researchControl.awev.Visibility = Visibility.Visible;




				researchControl.awem.ItemsSource = items;


				researchControl.aweq.ItemsSource = items;

				researchControl.aweu.ItemsSource = items;




			}

			// Mode 4 adds panel 4 (awew..awez), with list awey filled.
			if (mode == 4)
			{
				researchControl.awek.Visibility = Visibility.Visible;

				researchControl.awel.Visibility = Visibility.Visible;


				researchControl.awem.Visibility = Visibility.Visible;

				researchControl.awen.Visibility = Visibility.Visible;


				researchControl.aweo.Visibility = Visibility.Visible;

				researchControl.awep.Visibility = Visibility.Visible;


				researchControl.aweq.Visibility = Visibility.Visible;

				researchControl.awer.Visibility = Visibility.Visible;


				researchControl.awes.Visibility = Visibility.Visible;


				researchControl.awet.Visibility = Visibility.Visible;

				researchControl.aweu.Visibility = Visibility.Visible;


				researchControl.awev.Visibility = Visibility.Visible;

				researchControl.awew.Visibility = Visibility.Visible;

				researchControl.awex.Visibility = Visibility.Visible;

				researchControl.awey.Visibility = Visibility.Visible;

				researchControl.awez.Visibility = Visibility.Visible;




				researchControl.awem.ItemsSource = items;


				researchControl.aweq.ItemsSource = items;

				researchControl.aweu.ItemsSource = items;

				researchControl.awey.ItemsSource = items;

			}


			// Mode 5 adds panel 5 (awfa..awfd), with list awfc filled.
			if (mode == 5)
			{
				researchControl.awek.Visibility = Visibility.Visible;

				researchControl.awel.Visibility = Visibility.Visible;


				researchControl.awem.Visibility = Visibility.Visible;

				researchControl.awen.Visibility = Visibility.Visible;


				researchControl.aweo.Visibility = Visibility.Visible;

				researchControl.awep.Visibility = Visibility.Visible;


				researchControl.aweq.Visibility = Visibility.Visible;

				researchControl.awer.Visibility = Visibility.Visible;


				researchControl.awes.Visibility = Visibility.Visible;


				researchControl.awet.Visibility = Visibility.Visible;

				researchControl.aweu.Visibility = Visibility.Visible;


				researchControl.awev.Visibility = Visibility.Visible;

				researchControl.awew.Visibility = Visibility.Visible;

				researchControl.awex.Visibility = Visibility.Visible;

				researchControl.awey.Visibility = Visibility.Visible;

				researchControl.awez.Visibility = Visibility.Visible;


				researchControl.awfa.Visibility = Visibility.Visible;

				researchControl.awfb.Visibility = Visibility.Visible;


				researchControl.awfc.Visibility = Visibility.Visible;

				researchControl.awfd.Visibility = Visibility.Visible;




				researchControl.awem.ItemsSource = items;


				researchControl.aweq.ItemsSource = items;

				researchControl.aweu.ItemsSource = items;

				researchControl.awey.ItemsSource = items;


				researchControl.awfc.ItemsSource = items;

			}

			// Mode 6 adds panel 6 (awfe..awfh), with list awfg filled.
			if (mode == 6)
			{


				researchControl.awek.Visibility = Visibility.Visible;

				researchControl.awel.Visibility = Visibility.Visible;


				researchControl.awem.Visibility = Visibility.Visible;

				researchControl.awen.Visibility = Visibility.Visible;


				researchControl.aweo.Visibility = Visibility.Visible;

				researchControl.awep.Visibility = Visibility.Visible;


				researchControl.aweq.Visibility = Visibility.Visible;

				researchControl.awer.Visibility = Visibility.Visible;


				researchControl.awes.Visibility = Visibility.Visible;


				researchControl.awet.Visibility = Visibility.Visible;

				researchControl.aweu.Visibility = Visibility.Visible;


				researchControl.awev.Visibility = Visibility.Visible;

				researchControl.awew.Visibility = Visibility.Visible;

				researchControl.awex.Visibility = Visibility.Visible;

				researchControl.awey.Visibility = Visibility.Visible;

				researchControl.awez.Visibility = Visibility.Visible;


				researchControl.awfa.Visibility = Visibility.Visible;

				researchControl.awfb.Visibility = Visibility.Visible;


				researchControl.awfc.Visibility = Visibility.Visible;

				researchControl.awfd.Visibility = Visibility.Visible;


				researchControl.awfe.Visibility = Visibility.Visible;

				researchControl.awff.Visibility = Visibility.Visible;

				researchControl.awfg.Visibility = Visibility.Visible;


				researchControl.awfh.Visibility = Visibility.Visible;






				researchControl.awem.ItemsSource = items;


				researchControl.aweq.ItemsSource = items;

				researchControl.aweu.ItemsSource = items;

				researchControl.awey.ItemsSource = items;



				researchControl.awfc.ItemsSource = items;

				researchControl.awfg.ItemsSource = items;



			}
			// Mode 7 adds panel 7 (awfi..awfl), with list awfk filled.
			if (mode == 7)
			{
				researchControl.awek.Visibility = Visibility.Visible;

				researchControl.awel.Visibility = Visibility.Visible;


				researchControl.awem.Visibility = Visibility.Visible;

				researchControl.awen.Visibility = Visibility.Visible;


				researchControl.aweo.Visibility = Visibility.Visible;

				researchControl.awep.Visibility = Visibility.Visible;


				researchControl.aweq.Visibility = Visibility.Visible;

				researchControl.awer.Visibility = Visibility.Visible;


				researchControl.awes.Visibility = Visibility.Visible;


				researchControl.awet.Visibility = Visibility.Visible;

				researchControl.aweu.Visibility = Visibility.Visible;


				researchControl.awev.Visibility = Visibility.Visible;

				researchControl.awew.Visibility = Visibility.Visible;

				researchControl.awex.Visibility = Visibility.Visible;

				researchControl.awey.Visibility = Visibility.Visible;

				researchControl.awez.Visibility = Visibility.Visible;


				researchControl.awfa.Visibility = Visibility.Visible;

				researchControl.awfb.Visibility = Visibility.Visible;


				researchControl.awfc.Visibility = Visibility.Visible;

				researchControl.awfd.Visibility = Visibility.Visible;


				researchControl.awfe.Visibility = Visibility.Visible;

				researchControl.awff.Visibility = Visibility.Visible;

				researchControl.awfg.Visibility = Visibility.Visible;


				researchControl.awfh.Visibility = Visibility.Visible;

				researchControl.awfi.Visibility = Visibility.Visible;


				researchControl.awfj.Visibility = Visibility.Visible;

				researchControl.awfk.Visibility = Visibility.Visible;

				researchControl.awfl.Visibility = Visibility.Visible;




				researchControl.awem.ItemsSource = items;


				researchControl.aweq.ItemsSource = items;

				researchControl.aweu.ItemsSource = items;

				researchControl.awey.ItemsSource = items;



				researchControl.awfc.ItemsSource = items;

				researchControl.awfg.ItemsSource = items;



				researchControl.awfk.ItemsSource = items;

			}

			// Mode 8 adds panel 8 (awfm..awfp), with list awfo filled.
			if (mode == 8)
			{
				researchControl.awek.Visibility = Visibility.Visible;

				researchControl.awel.Visibility = Visibility.Visible;


				researchControl.awem.Visibility = Visibility.Visible;

				researchControl.awen.Visibility = Visibility.Visible;


				researchControl.aweo.Visibility = Visibility.Visible;

				researchControl.awep.Visibility = Visibility.Visible;


				researchControl.aweq.Visibility = Visibility.Visible;

				researchControl.awer.Visibility = Visibility.Visible;


				researchControl.awes.Visibility = Visibility.Visible;


				researchControl.awet.Visibility = Visibility.Visible;

				researchControl.aweu.Visibility = Visibility.Visible;


				researchControl.awev.Visibility = Visibility.Visible;

				researchControl.awew.Visibility = Visibility.Visible;

				researchControl.awex.Visibility = Visibility.Visible;

				researchControl.awey.Visibility = Visibility.Visible;

				researchControl.awez.Visibility = Visibility.Visible;


				researchControl.awfa.Visibility = Visibility.Visible;

				researchControl.awfb.Visibility = Visibility.Visible;


				researchControl.awfc.Visibility = Visibility.Visible;

				researchControl.awfd.Visibility = Visibility.Visible;


				researchControl.awfe.Visibility = Visibility.Visible;

				researchControl.awff.Visibility = Visibility.Visible;

				researchControl.awfg.Visibility = Visibility.Visible;


				researchControl.awfh.Visibility = Visibility.Visible;

				researchControl.awfi.Visibility = Visibility.Visible;


				researchControl.awfj.Visibility = Visibility.Visible;

				researchControl.awfk.Visibility = Visibility.Visible;

				researchControl.awfl.Visibility = Visibility.Visible;


				researchControl.awfm.Visibility = Visibility.Visible;

				researchControl.awfn.Visibility = Visibility.Visible;


				researchControl.awfo.Visibility = Visibility.Visible;

				researchControl.awfp.Visibility = Visibility.Visible;


				researchControl.awem.ItemsSource = items;


				researchControl.aweq.ItemsSource = items;

				researchControl.aweu.ItemsSource = items;

				researchControl.awey.ItemsSource = items;



				researchControl.awfc.ItemsSource = items;

				researchControl.awfg.ItemsSource = items;



				researchControl.awfk.ItemsSource = items;



				researchControl.awfo.ItemsSource = items;

			}

			// Mode 9 adds panel 9 (awfq..awft), with list awfs filled.
			if (mode == 9)
			{
				researchControl.awek.Visibility = Visibility.Visible;

				researchControl.awel.Visibility = Visibility.Visible;


				researchControl.awem.Visibility = Visibility.Visible;

				researchControl.awen.Visibility = Visibility.Visible;


				researchControl.aweo.Visibility = Visibility.Visible;

				researchControl.awep.Visibility = Visibility.Visible;


				researchControl.aweq.Visibility = Visibility.Visible;

				researchControl.awer.Visibility = Visibility.Visible;


				researchControl.awes.Visibility = Visibility.Visible;


				researchControl.awet.Visibility = Visibility.Visible;

				researchControl.aweu.Visibility = Visibility.Visible;


				researchControl.awev.Visibility = Visibility.Visible;

				researchControl.awew.Visibility = Visibility.Visible;

				researchControl.awex.Visibility = Visibility.Visible;

				researchControl.awey.Visibility = Visibility.Visible;

				researchControl.awez.Visibility = Visibility.Visible;


				researchControl.awfa.Visibility = Visibility.Visible;

				researchControl.awfb.Visibility = Visibility.Visible;


				researchControl.awfc.Visibility = Visibility.Visible;

				researchControl.awfd.Visibility = Visibility.Visible;


				researchControl.awfe.Visibility = Visibility.Visible;

				researchControl.awff.Visibility = Visibility.Visible;

				researchControl.awfg.Visibility = Visibility.Visible;


				researchControl.awfh.Visibility = Visibility.Visible;

				researchControl.awfi.Visibility = Visibility.Visible;


				researchControl.awfj.Visibility = Visibility.Visible;

				researchControl.awfk.Visibility = Visibility.Visible;

				researchControl.awfl.Visibility = Visibility.Visible;


				researchControl.awfm.Visibility = Visibility.Visible;

				researchControl.awfn.Visibility = Visibility.Visible;


				researchControl.awfo.Visibility = Visibility.Visible;

				researchControl.awfp.Visibility = Visibility.Visible;


				researchControl.awfq.Visibility = Visibility.Visible;

				researchControl.awfr.Visibility = Visibility.Visible;


				researchControl.awfs.Visibility = Visibility.Visible;

				researchControl.awft.Visibility = Visibility.Visible;





				researchControl.awem.ItemsSource = items;


				researchControl.aweq.ItemsSource = items;

				researchControl.aweu.ItemsSource = items;

				researchControl.awey.ItemsSource = items;



				researchControl.awfc.ItemsSource = items;

				researchControl.awfg.ItemsSource = items;



				researchControl.awfk.ItemsSource = items;



				researchControl.awfo.ItemsSource = items;


				researchControl.awfs.ItemsSource = items;

			}

			// Mode 10 adds panel 10 (awfu..awfx), with list awfw filled.
			if (mode == 10)
			{
				researchControl.awek.Visibility = Visibility.Visible;

				researchControl.awel.Visibility = Visibility.Visible;


				researchControl.awem.Visibility = Visibility.Visible;

				researchControl.awen.Visibility = Visibility.Visible;


				researchControl.aweo.Visibility = Visibility.Visible;

				researchControl.awep.Visibility = Visibility.Visible;


				researchControl.aweq.Visibility = Visibility.Visible;

				researchControl.awer.Visibility = Visibility.Visible;


				researchControl.awes.Visibility = Visibility.Visible;


				researchControl.awet.Visibility = Visibility.Visible;

				researchControl.aweu.Visibility = Visibility.Visible;


				researchControl.awev.Visibility = Visibility.Visible;

				researchControl.awew.Visibility = Visibility.Visible;

				researchControl.awex.Visibility = Visibility.Visible;

				researchControl.awey.Visibility = Visibility.Visible;

				researchControl.awez.Visibility = Visibility.Visible;


				researchControl.awfa.Visibility = Visibility.Visible;

				researchControl.awfb.Visibility = Visibility.Visible;


				researchControl.awfc.Visibility = Visibility.Visible;

				researchControl.awfd.Visibility = Visibility.Visible;


				researchControl.awfe.Visibility = Visibility.Visible;

				researchControl.awff.Visibility = Visibility.Visible;

				researchControl.awfg.Visibility = Visibility.Visible;


				researchControl.awfh.Visibility = Visibility.Visible;

				researchControl.awfi.Visibility = Visibility.Visible;


				researchControl.awfj.Visibility = Visibility.Visible;

				researchControl.awfk.Visibility = Visibility.Visible;

				researchControl.awfl.Visibility = Visibility.Visible;


				researchControl.awfm.Visibility = Visibility.Visible;

				researchControl.awfn.Visibility = Visibility.Visible;


				researchControl.awfo.Visibility = Visibility.Visible;

				researchControl.awfp.Visibility = Visibility.Visible;


				researchControl.awfq.Visibility = Visibility.Visible;

				researchControl.awfr.Visibility = Visibility.Visible;


				researchControl.awfs.Visibility = Visibility.Visible;

				researchControl.awft.Visibility = Visibility.Visible;


				researchControl.awfu.Visibility = Visibility.Visible;

				researchControl.awfv.Visibility = Visibility.Visible;


				researchControl.awfw.Visibility = Visibility.Visible;

				researchControl.awfx.Visibility = Visibility.Visible;



				researchControl.awem.ItemsSource = items;


				researchControl.aweq.ItemsSource = items;

				researchControl.aweu.ItemsSource = items;

				researchControl.awey.ItemsSource = items;



				researchControl.awfc.ItemsSource = items;

				researchControl.awfg.ItemsSource = items;



				researchControl.awfk.ItemsSource = items;



				researchControl.awfo.ItemsSource = items;


				researchControl.awfs.ItemsSource = items;


				researchControl.awfw.ItemsSource = items;

			}

			// Mode 11 adds panel 11 (awfy..awgb), with list awga filled.
			if (mode == 11)
			{
				researchControl.awek.Visibility = Visibility.Visible;

				researchControl.awel.Visibility = Visibility.Visible;


				researchControl.awem.Visibility = Visibility.Visible;

				researchControl.awen.Visibility = Visibility.Visible;


				researchControl.aweo.Visibility = Visibility.Visible;

				researchControl.awep.Visibility = Visibility.Visible;


				researchControl.aweq.Visibility = Visibility.Visible;

				researchControl.awer.Visibility = Visibility.Visible;


				researchControl.awes.Visibility = Visibility.Visible;


				researchControl.awet.Visibility = Visibility.Visible;

				researchControl.aweu.Visibility = Visibility.Visible;


				researchControl.awev.Visibility = Visibility.Visible;

				researchControl.awew.Visibility = Visibility.Visible;

				researchControl.awex.Visibility = Visibility.Visible;

				researchControl.awey.Visibility = Visibility.Visible;

				researchControl.awez.Visibility = Visibility.Visible;


				researchControl.awfa.Visibility = Visibility.Visible;

				researchControl.awfb.Visibility = Visibility.Visible;


				researchControl.awfc.Visibility = Visibility.Visible;

				researchControl.awfd.Visibility = Visibility.Visible;


				researchControl.awfe.Visibility = Visibility.Visible;

				researchControl.awff.Visibility = Visibility.Visible;

				researchControl.awfg.Visibility = Visibility.Visible;


				researchControl.awfh.Visibility = Visibility.Visible;

				researchControl.awfi.Visibility = Visibility.Visible;


				researchControl.awfj.Visibility = Visibility.Visible;

				researchControl.awfk.Visibility = Visibility.Visible;

				researchControl.awfl.Visibility = Visibility.Visible;


				researchControl.awfm.Visibility = Visibility.Visible;

				researchControl.awfn.Visibility = Visibility.Visible;


				researchControl.awfo.Visibility = Visibility.Visible;

				researchControl.awfp.Visibility = Visibility.Visible;


				researchControl.awfq.Visibility = Visibility.Visible;

				researchControl.awfr.Visibility = Visibility.Visible;


				researchControl.awfs.Visibility = Visibility.Visible;

				researchControl.awft.Visibility = Visibility.Visible;


				researchControl.awfu.Visibility = Visibility.Visible;

				researchControl.awfv.Visibility = Visibility.Visible;


				researchControl.awfw.Visibility = Visibility.Visible;

				researchControl.awfx.Visibility = Visibility.Visible;



				researchControl.awfy.Visibility = Visibility.Visible;

				researchControl.awfz.Visibility = Visibility.Visible;


				researchControl.awga.Visibility = Visibility.Visible;

				researchControl.awgb.Visibility = Visibility.Visible;




				researchControl.awem.ItemsSource = items;


				researchControl.aweq.ItemsSource = items;

				researchControl.aweu.ItemsSource = items;

				researchControl.awey.ItemsSource = items;



				researchControl.awfc.ItemsSource = items;

				researchControl.awfg.ItemsSource = items;



				researchControl.awfk.ItemsSource = items;



				researchControl.awfo.ItemsSource = items;


				researchControl.awfs.ItemsSource = items;


				researchControl.awfw.ItemsSource = items;


				researchControl.awga.ItemsSource = items;

			}

			// Mode 12 is the full page: all 48 controls are visible and all 12 lists share the
			// items.
			if (mode == 12)
			{
				researchControl.awek.Visibility = Visibility.Visible;

				researchControl.awel.Visibility = Visibility.Visible;


				researchControl.awem.Visibility = Visibility.Visible;

				researchControl.awen.Visibility = Visibility.Visible;


				researchControl.aweo.Visibility = Visibility.Visible;

				researchControl.awep.Visibility = Visibility.Visible;


				researchControl.aweq.Visibility = Visibility.Visible;

				researchControl.awer.Visibility = Visibility.Visible;


				researchControl.awes.Visibility = Visibility.Visible;


				researchControl.awet.Visibility = Visibility.Visible;

				researchControl.aweu.Visibility = Visibility.Visible;


				researchControl.awev.Visibility = Visibility.Visible;

				researchControl.awew.Visibility = Visibility.Visible;

				researchControl.awex.Visibility = Visibility.Visible;

				researchControl.awey.Visibility = Visibility.Visible;

				researchControl.awez.Visibility = Visibility.Visible;


				researchControl.awfa.Visibility = Visibility.Visible;

				researchControl.awfb.Visibility = Visibility.Visible;


				researchControl.awfc.Visibility = Visibility.Visible;

				researchControl.awfd.Visibility = Visibility.Visible;


				researchControl.awfe.Visibility = Visibility.Visible;

				researchControl.awff.Visibility = Visibility.Visible;

				researchControl.awfg.Visibility = Visibility.Visible;


				researchControl.awfh.Visibility = Visibility.Visible;

				researchControl.awfi.Visibility = Visibility.Visible;


				researchControl.awfj.Visibility = Visibility.Visible;

				researchControl.awfk.Visibility = Visibility.Visible;

				researchControl.awfl.Visibility = Visibility.Visible;


				researchControl.awfm.Visibility = Visibility.Visible;

				researchControl.awfn.Visibility = Visibility.Visible;


				researchControl.awfo.Visibility = Visibility.Visible;

				researchControl.awfp.Visibility = Visibility.Visible;


				researchControl.awfq.Visibility = Visibility.Visible;

				researchControl.awfr.Visibility = Visibility.Visible;


				researchControl.awfs.Visibility = Visibility.Visible;

				researchControl.awft.Visibility = Visibility.Visible;


				researchControl.awfu.Visibility = Visibility.Visible;

				researchControl.awfv.Visibility = Visibility.Visible;


				researchControl.awfw.Visibility = Visibility.Visible;

				researchControl.awfx.Visibility = Visibility.Visible;



				researchControl.awfy.Visibility = Visibility.Visible;

				researchControl.awfz.Visibility = Visibility.Visible;


				researchControl.awga.Visibility = Visibility.Visible;

				researchControl.awgb.Visibility = Visibility.Visible;


				researchControl.awgc.Visibility = Visibility.Visible;

				researchControl.awgd.Visibility = Visibility.Visible;


				researchControl.awge.Visibility = Visibility.Visible;

				researchControl.awgf.Visibility = Visibility.Visible;


				researchControl.awem.ItemsSource = items;


				researchControl.aweq.ItemsSource = items;

				researchControl.aweu.ItemsSource = items;

				researchControl.awey.ItemsSource = items;



				researchControl.awfc.ItemsSource = items;

				researchControl.awfg.ItemsSource = items;



				researchControl.awfk.ItemsSource = items;



				researchControl.awfo.ItemsSource = items;


				researchControl.awfs.ItemsSource = items;


				researchControl.awfw.ItemsSource = items;


				researchControl.awga.ItemsSource = items;


				researchControl.awge.ItemsSource = items;


			}

			// The flag is reset only on this normal exit. An exception thrown earlier in the
			// method would leave it set to true.
			isUpdating = false;


		}


	}
}
