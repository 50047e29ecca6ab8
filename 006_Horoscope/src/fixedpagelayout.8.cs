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
			acur.awek.Visibility = Visibility.Hidden;

			acur.awel.Visibility = Visibility.Hidden;

			acur.awem.Visibility = Visibility.Hidden;

			acur.awen.Visibility = Visibility.Hidden;

			acur.aweo.Visibility = Visibility.Hidden;

			acur.awep.Visibility = Visibility.Hidden;


			acur.aweq.Visibility = Visibility.Hidden;

			acur.awer.Visibility = Visibility.Hidden;

			acur.awes.Visibility = Visibility.Hidden;

			acur.awet.Visibility = Visibility.Hidden;

			acur.aweu.Visibility = Visibility.Hidden;

			acur.awev.Visibility = Visibility.Hidden;


			acur.awew.Visibility = Visibility.Hidden;

			acur.awex.Visibility = Visibility.Hidden;

			acur.awey.Visibility = Visibility.Hidden;

			acur.awez.Visibility = Visibility.Hidden;

			acur.awfa.Visibility = Visibility.Hidden;

			acur.awfb.Visibility = Visibility.Hidden;


			acur.awfc.Visibility = Visibility.Hidden;

			acur.awfd.Visibility = Visibility.Hidden;

			acur.awfe.Visibility = Visibility.Hidden;

			acur.awff.Visibility = Visibility.Hidden;

			acur.awfg.Visibility = Visibility.Hidden;

			acur.awfh.Visibility = Visibility.Hidden;


			acur.awfi.Visibility = Visibility.Hidden;

			acur.awfj.Visibility = Visibility.Hidden;

			acur.awfk.Visibility = Visibility.Hidden;

			acur.awfl.Visibility = Visibility.Hidden;

			acur.awfm.Visibility = Visibility.Hidden;

			acur.awfn.Visibility = Visibility.Hidden;


			acur.awfo.Visibility = Visibility.Hidden;

			acur.awfp.Visibility = Visibility.Hidden;

			acur.awfq.Visibility = Visibility.Hidden;

			acur.awfr.Visibility = Visibility.Hidden;

			acur.awfs.Visibility = Visibility.Hidden;

			acur.awft.Visibility = Visibility.Hidden;


			acur.awfu.Visibility = Visibility.Hidden;

			acur.awfv.Visibility = Visibility.Hidden;

			acur.awfw.Visibility = Visibility.Hidden;

			acur.awfx.Visibility = Visibility.Hidden;

			acur.awfy.Visibility = Visibility.Hidden;

			acur.awfz.Visibility = Visibility.Hidden;


			acur.awga.Visibility = Visibility.Hidden;

			acur.awgb.Visibility = Visibility.Hidden;

			acur.awgc.Visibility = Visibility.Hidden;

			acur.awgd.Visibility = Visibility.Hidden;

			acur.awge.Visibility = Visibility.Hidden;

			acur.awgf.Visibility = Visibility.Hidden;

			// The flag stays true while the lists are cleared and refilled. It is set only after
			// the hiding pass and is reset only at the end of this method.
			isUpdating = true;
			//delete prvious data filled

			acur.awem.ItemsSource = null;

			// Only the third control of each four-control panel is a list. These twelve are the
			// controls that are ever given an ItemsSource in this method.
			acur.aweq.ItemsSource = null;

			acur.aweu.ItemsSource = null;

			acur.awey.ItemsSource = null;

			acur.awfc.ItemsSource = null;

			acur.awfg.ItemsSource = null;

			acur.awfk.ItemsSource = null;

			acur.awfo.ItemsSource = null;

			acur.awfs.ItemsSource = null;

			acur.awfw.ItemsSource = null;

			acur.awga.ItemsSource = null;

			acur.awge.ItemsSource = null;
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
				acur.awek.Visibility = Visibility.Visible;

				acur.awel.Visibility = Visibility.Visible;


				acur.awem.Visibility = Visibility.Visible;

				acur.awen.Visibility = Visibility.Visible;


				// All panels get the same array reference, not a copy. A change made to the array
				// elsewhere therefore shows up in every visible list once its view refreshes. A
				// null items array simply leaves the lists empty.
				acur.awem.ItemsSource = items;





			}

			// Mode 2 is mode 1 plus panel 2 (aweo..awer), with list aweq filled.
			if (mode == 2)
			{
				acur.awek.Visibility = Visibility.Visible;

				acur.awel.Visibility = Visibility.Visible;


				acur.awem.Visibility = Visibility.Visible;

				acur.awen.Visibility = Visibility.Visible;


				acur.aweo.Visibility = Visibility.Visible;

				acur.awep.Visibility = Visibility.Visible;


				acur.aweq.Visibility = Visibility.Visible;

				acur.awer.Visibility = Visibility.Visible;





				// The number of lists filled always equals the mode number. Here 2 lists are
				// filled and 8 controls are visible.
				acur.awem.ItemsSource = items;

				acur.aweq.ItemsSource = items;




			}


			// Mode 3 adds panel 3 (awes..awev), with list aweu filled.
			if (mode == 3)
			{
				acur.awek.Visibility = Visibility.Visible;

				acur.awel.Visibility = Visibility.Visible;


				acur.awem.Visibility = Visibility.Visible;

				acur.awen.Visibility = Visibility.Visible;


				acur.aweo.Visibility = Visibility.Visible;

				acur.awep.Visibility = Visibility.Visible;


				acur.aweq.Visibility = Visibility.Visible;

				acur.awer.Visibility = Visibility.Visible;


				acur.awes.Visibility = Visibility.Visible;


				acur.awet.Visibility = Visibility.Visible;

				acur.aweu.Visibility = Visibility.Visible;


				acur.awev.Visibility = Visibility.Visible;




				acur.awem.ItemsSource = items;


				acur.aweq.ItemsSource = items;

				acur.aweu.ItemsSource = items;




			}

			// Mode 4 adds panel 4 (awew..awez), with list awey filled.
			if (mode == 4)
			{
				acur.awek.Visibility = Visibility.Visible;

				acur.awel.Visibility = Visibility.Visible;


				acur.awem.Visibility = Visibility.Visible;

				acur.awen.Visibility = Visibility.Visible;


				acur.aweo.Visibility = Visibility.Visible;

				acur.awep.Visibility = Visibility.Visible;


				acur.aweq.Visibility = Visibility.Visible;

				acur.awer.Visibility = Visibility.Visible;


				acur.awes.Visibility = Visibility.Visible;


				acur.awet.Visibility = Visibility.Visible;

				acur.aweu.Visibility = Visibility.Visible;


				acur.awev.Visibility = Visibility.Visible;

				acur.awew.Visibility = Visibility.Visible;

				acur.awex.Visibility = Visibility.Visible;

				acur.awey.Visibility = Visibility.Visible;

				acur.awez.Visibility = Visibility.Visible;




				acur.awem.ItemsSource = items;


				acur.aweq.ItemsSource = items;

				acur.aweu.ItemsSource = items;

				acur.awey.ItemsSource = items;

			}


			// Mode 5 adds panel 5 (awfa..awfd), with list awfc filled.
			if (mode == 5)
			{
				acur.awek.Visibility = Visibility.Visible;

				acur.awel.Visibility = Visibility.Visible;


				acur.awem.Visibility = Visibility.Visible;

				acur.awen.Visibility = Visibility.Visible;


				acur.aweo.Visibility = Visibility.Visible;

				acur.awep.Visibility = Visibility.Visible;


				acur.aweq.Visibility = Visibility.Visible;

				acur.awer.Visibility = Visibility.Visible;


				acur.awes.Visibility = Visibility.Visible;


				acur.awet.Visibility = Visibility.Visible;

				acur.aweu.Visibility = Visibility.Visible;


				acur.awev.Visibility = Visibility.Visible;

				acur.awew.Visibility = Visibility.Visible;

				acur.awex.Visibility = Visibility.Visible;

				acur.awey.Visibility = Visibility.Visible;

				acur.awez.Visibility = Visibility.Visible;


				acur.awfa.Visibility = Visibility.Visible;

				acur.awfb.Visibility = Visibility.Visible;


				acur.awfc.Visibility = Visibility.Visible;

				acur.awfd.Visibility = Visibility.Visible;




				acur.awem.ItemsSource = items;


				acur.aweq.ItemsSource = items;

				acur.aweu.ItemsSource = items;

				acur.awey.ItemsSource = items;


				acur.awfc.ItemsSource = items;

			}

			// Mode 6 adds panel 6 (awfe..awfh), with list awfg filled.
			if (mode == 6)
			{


				acur.awek.Visibility = Visibility.Visible;

				acur.awel.Visibility = Visibility.Visible;


				acur.awem.Visibility = Visibility.Visible;

				acur.awen.Visibility = Visibility.Visible;


				acur.aweo.Visibility = Visibility.Visible;

				acur.awep.Visibility = Visibility.Visible;


				acur.aweq.Visibility = Visibility.Visible;

				acur.awer.Visibility = Visibility.Visible;


				acur.awes.Visibility = Visibility.Visible;


				acur.awet.Visibility = Visibility.Visible;

				acur.aweu.Visibility = Visibility.Visible;


				acur.awev.Visibility = Visibility.Visible;

				acur.awew.Visibility = Visibility.Visible;

				acur.awex.Visibility = Visibility.Visible;

				acur.awey.Visibility = Visibility.Visible;

				acur.awez.Visibility = Visibility.Visible;


				acur.awfa.Visibility = Visibility.Visible;

				acur.awfb.Visibility = Visibility.Visible;


				acur.awfc.Visibility = Visibility.Visible;

				acur.awfd.Visibility = Visibility.Visible;


				acur.awfe.Visibility = Visibility.Visible;

				acur.awff.Visibility = Visibility.Visible;

				acur.awfg.Visibility = Visibility.Visible;


				acur.awfh.Visibility = Visibility.Visible;






				acur.awem.ItemsSource = items;


				acur.aweq.ItemsSource = items;

				acur.aweu.ItemsSource = items;

				acur.awey.ItemsSource = items;



				acur.awfc.ItemsSource = items;

				acur.awfg.ItemsSource = items;



			}
			// Mode 7 adds panel 7 (awfi..awfl), with list awfk filled.
			if (mode == 7)
			{
				acur.awek.Visibility = Visibility.Visible;

				acur.awel.Visibility = Visibility.Visible;


				acur.awem.Visibility = Visibility.Visible;

				acur.awen.Visibility = Visibility.Visible;


				acur.aweo.Visibility = Visibility.Visible;

				acur.awep.Visibility = Visibility.Visible;


				acur.aweq.Visibility = Visibility.Visible;

				acur.awer.Visibility = Visibility.Visible;


				acur.awes.Visibility = Visibility.Visible;


				acur.awet.Visibility = Visibility.Visible;

				acur.aweu.Visibility = Visibility.Visible;


				acur.awev.Visibility = Visibility.Visible;

				acur.awew.Visibility = Visibility.Visible;

				acur.awex.Visibility = Visibility.Visible;

				acur.awey.Visibility = Visibility.Visible;

				acur.awez.Visibility = Visibility.Visible;


				acur.awfa.Visibility = Visibility.Visible;

				acur.awfb.Visibility = Visibility.Visible;


				acur.awfc.Visibility = Visibility.Visible;

				acur.awfd.Visibility = Visibility.Visible;


				acur.awfe.Visibility = Visibility.Visible;

				acur.awff.Visibility = Visibility.Visible;

				acur.awfg.Visibility = Visibility.Visible;


				acur.awfh.Visibility = Visibility.Visible;

				acur.awfi.Visibility = Visibility.Visible;


				acur.awfj.Visibility = Visibility.Visible;

				acur.awfk.Visibility = Visibility.Visible;

				acur.awfl.Visibility = Visibility.Visible;




				acur.awem.ItemsSource = items;


				acur.aweq.ItemsSource = items;

				acur.aweu.ItemsSource = items;

				acur.awey.ItemsSource = items;



				acur.awfc.ItemsSource = items;

				acur.awfg.ItemsSource = items;



				acur.awfk.ItemsSource = items;

			}

			// Mode 8 adds panel 8 (awfm..awfp), with list awfo filled.
			if (mode == 8)
			{
				acur.awek.Visibility = Visibility.Visible;

				acur.awel.Visibility = Visibility.Visible;


				acur.awem.Visibility = Visibility.Visible;

				acur.awen.Visibility = Visibility.Visible;


				acur.aweo.Visibility = Visibility.Visible;

				acur.awep.Visibility = Visibility.Visible;


				acur.aweq.Visibility = Visibility.Visible;

				acur.awer.Visibility = Visibility.Visible;


				acur.awes.Visibility = Visibility.Visible;


				acur.awet.Visibility = Visibility.Visible;

				acur.aweu.Visibility = Visibility.Visible;


				acur.awev.Visibility = Visibility.Visible;

				acur.awew.Visibility = Visibility.Visible;

				acur.awex.Visibility = Visibility.Visible;

				acur.awey.Visibility = Visibility.Visible;

				acur.awez.Visibility = Visibility.Visible;


				acur.awfa.Visibility = Visibility.Visible;

				acur.awfb.Visibility = Visibility.Visible;


				acur.awfc.Visibility = Visibility.Visible;

				acur.awfd.Visibility = Visibility.Visible;


				acur.awfe.Visibility = Visibility.Visible;

				acur.awff.Visibility = Visibility.Visible;

				acur.awfg.Visibility = Visibility.Visible;


				acur.awfh.Visibility = Visibility.Visible;

				acur.awfi.Visibility = Visibility.Visible;


				acur.awfj.Visibility = Visibility.Visible;

				acur.awfk.Visibility = Visibility.Visible;

				acur.awfl.Visibility = Visibility.Visible;


				acur.awfm.Visibility = Visibility.Visible;

				acur.awfn.Visibility = Visibility.Visible;


				acur.awfo.Visibility = Visibility.Visible;

				acur.awfp.Visibility = Visibility.Visible;


				acur.awem.ItemsSource = items;


				acur.aweq.ItemsSource = items;

				acur.aweu.ItemsSource = items;

				acur.awey.ItemsSource = items;



				acur.awfc.ItemsSource = items;

				acur.awfg.ItemsSource = items;



				acur.awfk.ItemsSource = items;



				acur.awfo.ItemsSource = items;

			}

			// Mode 9 adds panel 9 (awfq..awft), with list awfs filled.
			if (mode == 9)
			{
				acur.awek.Visibility = Visibility.Visible;

				acur.awel.Visibility = Visibility.Visible;


				acur.awem.Visibility = Visibility.Visible;

				acur.awen.Visibility = Visibility.Visible;


				acur.aweo.Visibility = Visibility.Visible;

				acur.awep.Visibility = Visibility.Visible;


				acur.aweq.Visibility = Visibility.Visible;

				acur.awer.Visibility = Visibility.Visible;


				acur.awes.Visibility = Visibility.Visible;


				acur.awet.Visibility = Visibility.Visible;

				acur.aweu.Visibility = Visibility.Visible;


				acur.awev.Visibility = Visibility.Visible;

				acur.awew.Visibility = Visibility.Visible;

				acur.awex.Visibility = Visibility.Visible;

				acur.awey.Visibility = Visibility.Visible;

				acur.awez.Visibility = Visibility.Visible;


				acur.awfa.Visibility = Visibility.Visible;

				acur.awfb.Visibility = Visibility.Visible;


				acur.awfc.Visibility = Visibility.Visible;

				acur.awfd.Visibility = Visibility.Visible;


				acur.awfe.Visibility = Visibility.Visible;

				acur.awff.Visibility = Visibility.Visible;

				acur.awfg.Visibility = Visibility.Visible;


				acur.awfh.Visibility = Visibility.Visible;

				acur.awfi.Visibility = Visibility.Visible;


				acur.awfj.Visibility = Visibility.Visible;

				acur.awfk.Visibility = Visibility.Visible;

				acur.awfl.Visibility = Visibility.Visible;


				acur.awfm.Visibility = Visibility.Visible;

				acur.awfn.Visibility = Visibility.Visible;


				acur.awfo.Visibility = Visibility.Visible;

				acur.awfp.Visibility = Visibility.Visible;


				acur.awfq.Visibility = Visibility.Visible;

				acur.awfr.Visibility = Visibility.Visible;


				acur.awfs.Visibility = Visibility.Visible;

				acur.awft.Visibility = Visibility.Visible;





				acur.awem.ItemsSource = items;


				acur.aweq.ItemsSource = items;

				acur.aweu.ItemsSource = items;

				acur.awey.ItemsSource = items;



				acur.awfc.ItemsSource = items;

				acur.awfg.ItemsSource = items;



				acur.awfk.ItemsSource = items;



				acur.awfo.ItemsSource = items;


				acur.awfs.ItemsSource = items;

			}

			// Mode 10 adds panel 10 (awfu..awfx), with list awfw filled.
			if (mode == 10)
			{
				acur.awek.Visibility = Visibility.Visible;

				acur.awel.Visibility = Visibility.Visible;


				acur.awem.Visibility = Visibility.Visible;

				acur.awen.Visibility = Visibility.Visible;


				acur.aweo.Visibility = Visibility.Visible;

				acur.awep.Visibility = Visibility.Visible;


				acur.aweq.Visibility = Visibility.Visible;

				acur.awer.Visibility = Visibility.Visible;


				acur.awes.Visibility = Visibility.Visible;


				acur.awet.Visibility = Visibility.Visible;

				acur.aweu.Visibility = Visibility.Visible;


				acur.awev.Visibility = Visibility.Visible;

				acur.awew.Visibility = Visibility.Visible;

				acur.awex.Visibility = Visibility.Visible;

				acur.awey.Visibility = Visibility.Visible;

				acur.awez.Visibility = Visibility.Visible;


				acur.awfa.Visibility = Visibility.Visible;

				acur.awfb.Visibility = Visibility.Visible;


				acur.awfc.Visibility = Visibility.Visible;

				acur.awfd.Visibility = Visibility.Visible;


				acur.awfe.Visibility = Visibility.Visible;

				acur.awff.Visibility = Visibility.Visible;

				acur.awfg.Visibility = Visibility.Visible;


				acur.awfh.Visibility = Visibility.Visible;

				acur.awfi.Visibility = Visibility.Visible;


				acur.awfj.Visibility = Visibility.Visible;

				acur.awfk.Visibility = Visibility.Visible;

				acur.awfl.Visibility = Visibility.Visible;


				acur.awfm.Visibility = Visibility.Visible;

				acur.awfn.Visibility = Visibility.Visible;


				acur.awfo.Visibility = Visibility.Visible;

				acur.awfp.Visibility = Visibility.Visible;


				acur.awfq.Visibility = Visibility.Visible;

				acur.awfr.Visibility = Visibility.Visible;


				acur.awfs.Visibility = Visibility.Visible;

				acur.awft.Visibility = Visibility.Visible;


				acur.awfu.Visibility = Visibility.Visible;

				acur.awfv.Visibility = Visibility.Visible;


				acur.awfw.Visibility = Visibility.Visible;

				acur.awfx.Visibility = Visibility.Visible;



				acur.awem.ItemsSource = items;


				acur.aweq.ItemsSource = items;

				acur.aweu.ItemsSource = items;

				acur.awey.ItemsSource = items;



				acur.awfc.ItemsSource = items;

				acur.awfg.ItemsSource = items;



				acur.awfk.ItemsSource = items;



				acur.awfo.ItemsSource = items;


				acur.awfs.ItemsSource = items;


				acur.awfw.ItemsSource = items;

			}

			// Mode 11 adds panel 11 (awfy..awgb), with list awga filled.
			if (mode == 11)
			{
				acur.awek.Visibility = Visibility.Visible;

				acur.awel.Visibility = Visibility.Visible;


				acur.awem.Visibility = Visibility.Visible;

				acur.awen.Visibility = Visibility.Visible;


				acur.aweo.Visibility = Visibility.Visible;

				acur.awep.Visibility = Visibility.Visible;


				acur.aweq.Visibility = Visibility.Visible;

				acur.awer.Visibility = Visibility.Visible;


				acur.awes.Visibility = Visibility.Visible;


				acur.awet.Visibility = Visibility.Visible;

				acur.aweu.Visibility = Visibility.Visible;


				acur.awev.Visibility = Visibility.Visible;

				acur.awew.Visibility = Visibility.Visible;

				acur.awex.Visibility = Visibility.Visible;

				acur.awey.Visibility = Visibility.Visible;

				acur.awez.Visibility = Visibility.Visible;


				acur.awfa.Visibility = Visibility.Visible;

				acur.awfb.Visibility = Visibility.Visible;


				acur.awfc.Visibility = Visibility.Visible;

				acur.awfd.Visibility = Visibility.Visible;


				acur.awfe.Visibility = Visibility.Visible;

				acur.awff.Visibility = Visibility.Visible;

				acur.awfg.Visibility = Visibility.Visible;


				acur.awfh.Visibility = Visibility.Visible;

				acur.awfi.Visibility = Visibility.Visible;


				acur.awfj.Visibility = Visibility.Visible;

				acur.awfk.Visibility = Visibility.Visible;

				acur.awfl.Visibility = Visibility.Visible;


				acur.awfm.Visibility = Visibility.Visible;

				acur.awfn.Visibility = Visibility.Visible;


				acur.awfo.Visibility = Visibility.Visible;

				acur.awfp.Visibility = Visibility.Visible;


				acur.awfq.Visibility = Visibility.Visible;

				acur.awfr.Visibility = Visibility.Visible;


				acur.awfs.Visibility = Visibility.Visible;

				acur.awft.Visibility = Visibility.Visible;


				acur.awfu.Visibility = Visibility.Visible;

				acur.awfv.Visibility = Visibility.Visible;


				acur.awfw.Visibility = Visibility.Visible;

				acur.awfx.Visibility = Visibility.Visible;



				acur.awfy.Visibility = Visibility.Visible;

				acur.awfz.Visibility = Visibility.Visible;


				acur.awga.Visibility = Visibility.Visible;

				acur.awgb.Visibility = Visibility.Visible;




				acur.awem.ItemsSource = items;


				acur.aweq.ItemsSource = items;

				acur.aweu.ItemsSource = items;

				acur.awey.ItemsSource = items;



				acur.awfc.ItemsSource = items;

				acur.awfg.ItemsSource = items;



				acur.awfk.ItemsSource = items;



				acur.awfo.ItemsSource = items;


				acur.awfs.ItemsSource = items;


				acur.awfw.ItemsSource = items;


				acur.awga.ItemsSource = items;

			}

			// Mode 12 is the full page: all 48 controls are visible and all 12 lists share the
			// items.
			if (mode == 12)
			{
				acur.awek.Visibility = Visibility.Visible;

				acur.awel.Visibility = Visibility.Visible;


				acur.awem.Visibility = Visibility.Visible;

				acur.awen.Visibility = Visibility.Visible;


				acur.aweo.Visibility = Visibility.Visible;

				acur.awep.Visibility = Visibility.Visible;


				acur.aweq.Visibility = Visibility.Visible;

				acur.awer.Visibility = Visibility.Visible;


				acur.awes.Visibility = Visibility.Visible;


				acur.awet.Visibility = Visibility.Visible;

				acur.aweu.Visibility = Visibility.Visible;


				acur.awev.Visibility = Visibility.Visible;

				acur.awew.Visibility = Visibility.Visible;

				acur.awex.Visibility = Visibility.Visible;

				acur.awey.Visibility = Visibility.Visible;

				acur.awez.Visibility = Visibility.Visible;


				acur.awfa.Visibility = Visibility.Visible;

				acur.awfb.Visibility = Visibility.Visible;


				acur.awfc.Visibility = Visibility.Visible;

				acur.awfd.Visibility = Visibility.Visible;


				acur.awfe.Visibility = Visibility.Visible;

				acur.awff.Visibility = Visibility.Visible;

				acur.awfg.Visibility = Visibility.Visible;


				acur.awfh.Visibility = Visibility.Visible;

				acur.awfi.Visibility = Visibility.Visible;


				acur.awfj.Visibility = Visibility.Visible;

				acur.awfk.Visibility = Visibility.Visible;

				acur.awfl.Visibility = Visibility.Visible;


				acur.awfm.Visibility = Visibility.Visible;

				acur.awfn.Visibility = Visibility.Visible;


				acur.awfo.Visibility = Visibility.Visible;

				acur.awfp.Visibility = Visibility.Visible;


				acur.awfq.Visibility = Visibility.Visible;

				acur.awfr.Visibility = Visibility.Visible;


				acur.awfs.Visibility = Visibility.Visible;

				acur.awft.Visibility = Visibility.Visible;


				acur.awfu.Visibility = Visibility.Visible;

				acur.awfv.Visibility = Visibility.Visible;


				acur.awfw.Visibility = Visibility.Visible;

				acur.awfx.Visibility = Visibility.Visible;



				acur.awfy.Visibility = Visibility.Visible;

				acur.awfz.Visibility = Visibility.Visible;


				acur.awga.Visibility = Visibility.Visible;

				acur.awgb.Visibility = Visibility.Visible;


				acur.awgc.Visibility = Visibility.Visible;

				acur.awgd.Visibility = Visibility.Visible;


				acur.awge.Visibility = Visibility.Visible;

				acur.awgf.Visibility = Visibility.Visible;


				acur.awem.ItemsSource = items;


				acur.aweq.ItemsSource = items;

				acur.aweu.ItemsSource = items;

				acur.awey.ItemsSource = items;



				acur.awfc.ItemsSource = items;

				acur.awfg.ItemsSource = items;



				acur.awfk.ItemsSource = items;



				acur.awfo.ItemsSource = items;


				acur.awfs.ItemsSource = items;


				acur.awfw.ItemsSource = items;


				acur.awga.ItemsSource = items;


				acur.awge.ItemsSource = items;


			}

			// The flag is reset only on this normal exit. An exception thrown earlier in the
			// method would leave it set to true.
			isUpdating = false;


		}


	}
}
