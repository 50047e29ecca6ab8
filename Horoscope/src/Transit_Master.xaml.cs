/*
 * Builds and browses eight stored transit tables in the LeoMaster database, each listed with its
 * range and record count in a TransitHeader row keyed N1 to N8. On load the header rows are read
 * once into vDataSet, the counts and date pickers are filled, and table 1 is shown. The create
 * button runs one pass for each checked table, merging event dates from MuTransit into a DataTable
 * and a shared text log, then replacing the table's rows and updating its header row. Browsing
 * uses vTableNo, vPageSize and Celcount as a paging cursor over SNo: the date buttons turn a day
 * number into Celcount through DBRecord_Display2, and DisplayRecords decodes the packed values
 * into names. The fields vdate, vtime and vCurDate are shared scratch values reused by every
 * method, so each use sets them before reading.
 */
namespace Horoscope
{
	using DallaRa;
	using System;
	using System.Collections;
	using System.Data;
	using System.Diagnostics;
	using System.IO;
	using System.Linq;
	using System.Resources;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using System.Windows.Input;
	using System.Windows.Media;

	public partial class Transit_Master : UserControl
	{
		/// <summary>
		/// No data is read here; language, theme and table loading are done by
		/// Transit_Master_Loaded.
		/// </summary>
		public Transit_Master()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Set by the caller before InitializeLanguage runs. It picks the resource set and decides
		/// between the two base font sizes.
		/// </summary>
		public byte LanguageCode;
		/// <summary>
		/// Colour flag for each row's Mah cell on the table 1 page: 0 leaves the cell as it is, 1
		/// paints it blue and 2 violet. It is reallocated to the page size on every table 1 redraw.
		/// </summary>
		private int[] vCellFlags;
		/// <summary>
		/// Retro flags for the table 3 page, one array of 10 per row, indexed by grid column so the
		/// colouring loop can read them by column number.
		/// </summary>
		private int[][] vRetroFlags;
		/// <summary>
		/// Gives the sun and moon longitudes that seed the Sun Sayan and Kranti Samya passes.
		/// </summary>
		private Astronomy cmdAstronomy;
		/// <summary>
		/// Raised around code that sets StartDateInputPicker, so its SelectedDateChanged handler
		/// does not treat that change as a user pick and start a lookup.
		/// </summary>
		private bool vDateFlag;
		/// <summary>
		/// Table shown, 1 to 8. It starts at 0, so the first TableButton_Click takes the default
		/// branch and shows table 1.
		/// </summary>
		private byte vTableNo;
		/// <summary>
		/// Number of records before the current page. DisplayRecords shows the rows with SNo
		/// greater than Celcount and at most Celcount plus vPageSize.
		/// </summary>
		private long Celcount;
		/// <summary>
		/// Time cursor of the create passes, in the day-number scale returned by
		/// MuTransit.CalcDays.
		/// </summary>
		private double vCurDate;
		/// <summary>
		/// Records which event stream supplied the current row in a merge loop, so only that stream
		/// is advanced afterwards.
		/// </summary>
		private byte vOpt;
		/// <summary>
		/// Next change date of each planet, filled by CallInitPlanet and advanced by
		/// GetNextPlnRasiNx. The planet merge reads entries 3 to 7.
		/// </summary>
		private double[] vPlnNxDate;
		private double[] vplnOldDeg;
		private double[] vplnspeed;
		private double[] vLon;
		/// <summary>
		/// Scratch date reused for every day-number conversion in this control.
		/// </summary>
		private DtType vdate;
		/// <summary>
		/// Cached copy of TransitHeader. Paging and DBRecord_Display2 read table ranges and counts
		/// from it.
		/// </summary>
		private DataSet vDataSet;
		/// <summary>
		/// Date of the first row on the current page. The year and month buttons step from it.
		/// </summary>
		private DateTime vDtSelDate;
		private byte vEclipse;
		private DtType vEndDate;
		/// <summary>
		/// End of the create range as a day number. It is recomputed at hour 24 so the whole end
		/// day is covered.
		/// </summary>
		private double vNxdbRecDt;
		private int vFontSize;
		/// <summary>
		/// Used only to empty the log file before each create run. The lines are then written
		/// through sw.
		/// </summary>
		private FileStream vfile;
		/// <summary>
		/// Writer for the shared text log. Every pass in a create run appends to it, and it is
		/// closed at the end or in the error handler.
		/// </summary>
		private StreamWriter sw;
		private byte vKaran;
		private double vNxKaranDate;
		/// <summary>
		/// Karan names looked up by index 0 to 10 when table 1 is shown.
		/// </summary>
		private string[] vKaranNames;
		private double vNxMoonNavDate;
		private byte vMoonNavamsa;
		/// <summary>
		/// Filled through the ref argument of NextKaranYoga, and stored as the Mah field of each
		/// sun-transit row.
		/// </summary>
		private byte vMah;
		/// <summary>
		/// Mah names looked up by index 0 to 11 after the 12 or 24 offset is removed.
		/// </summary>
		private string[] vMahNames;
		private double vNxMoonDate;
		private byte vMoonNak;
		private string[] vNakNames;
		/// <summary>
		/// Selector passed to the MuTransit calls to choose which stream to compute. It is also
		/// reused as a loop index in the planet merge.
		/// </summary>
		private byte vCalcType;
		private double vNxSunNavDate;
		private byte vSunNavamsa;
		private string[] vRasiShort;
		private string[] vRasiNames;
		/// <summary>
		/// Resource manager chosen by InitializeLanguage. Labels_Buttons2, LbltextChange and table
		/// 7 read their strings from it.
		/// </summary>
		private ResourceManager vRM;
		private int[] vPlnRasi;
		/// <summary>
		/// Rows per page, set to 20 by TableButton_Click. It is 0 until the first table is chosen.
		/// </summary>
		private int vPageSize;
		private int[] vPlnPos;
		private DtType vdbdate;
		/// <summary>
		/// Start of the create range as a day number. The eclipse pass overwrites it, and later
		/// passes then use the new value.
		/// </summary>
		private double vdbRecDt;
		private TmType vtime;
		private double vNxSunDate;
		private short vSunDeg;
		private byte vSunNak;
		private byte vNakIndex;
		private byte vRasiIndex;
		private string vMahName;
		/// <summary>
		/// TotalRec of the shown table, taken from the cached header. It bounds Next Page and the
		/// page clamp in DisplayRecords.
		/// </summary>
		private int vRecDBeToCrt;
		/// <summary>
		/// Only its Length, the page size, is used, to rewind Celcount after a page is drawn.
		/// </summary>
		private string[] vCalTransits;
		private int vKaranIndex;
		private byte vYoga;
		private double vNxYogaDate;
		private string[] vYogaNames;
		/// <summary>
		/// Created lazily by the create and navigation handlers, then kept for later calls.
		/// </summary>
		private MuTransit cmdMu;

		/// <summary>
		/// Removes this control from the nearest Panel ancestor, which closes the view.
		/// </summary>
		internal void CloseButtonClick(object sender, RoutedEventArgs e)
		{
			try
			{
				ArrayHelpers.FindAncestor<Panel>(this).Children.Remove(this);
			}
			catch (Exception err)
			{
				// The message adds the current method's name, read through StackFrame, so each
				// handler's error can be told apart. The other catch blocks in this control use
				// the same pattern.
				System.Windows.MessageBox.Show(err.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
			}
		}

		/// <summary>
		/// The resource manager is set first, because LbltextChange reads every label text from
		/// vRM. vFontSize is set before LbltextChange because SetFonts, called at its end, applies
		/// it.
		/// </summary>
		internal void InitializeLanguage()
		{
			try
			{
				vRM = GlobalState.SetLanguageByIndex(LanguageCode);
				// Rebuilt after the language changes so that the fonts SetFonts reads from
				// GlobalState.ThemeColors match the chosen language.
				GlobalState.BuildControlFontScheme();
				// Language codes 0 and 11 get the 12-point base size, and all others 18. The
				// smaller labels use half of it.
				if (LanguageCode == 0 || LanguageCode == 11)
				{
					vFontSize = 12;
				}
				else
				{
					vFontSize = 18;
				}
				LbltextChange();
			}
			catch (Exception err)
			{
				System.Windows.MessageBox.Show(err.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
			}
		}

		/// <summary>
		/// Paints every label, counter, picker, button and grid from the current
		/// GlobalState.ThemeColors. Each property gets its own new SolidColorBrush.
		/// </summary>
		internal void ApplyTheme()
		{
			Style x2clrsty;
			Style x2clrsty1;
			try
			{
				// Title label uses the Title colours, check boxes and hint labels the Header
				// colours, counters and date labels the Text colours, and buttons the Button
				// colours.
				Background = new SolidColorBrush(GlobalState.ThemeColors.WindowBack);
				FirstTransitLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TitleFore);
				FirstTransitLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.TitleBack);
				SecondTransitLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.HeaderFore);
				SecondTransitLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.HeaderBack);
				ThirdTransitLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.HeaderFore);
				ThirdTransitLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.HeaderBack);
				SunTransitCheck.Foreground = new SolidColorBrush(GlobalState.ThemeColors.HeaderFore);
				SunTransitCheck.Background = new SolidColorBrush(GlobalState.ThemeColors.HeaderBack);
				SunDegreeCheck.Foreground = new SolidColorBrush(GlobalState.ThemeColors.HeaderFore);
				SunDegreeCheck.Background = new SolidColorBrush(GlobalState.ThemeColors.HeaderBack);
				PlanetCheck.Foreground = new SolidColorBrush(GlobalState.ThemeColors.HeaderFore);
				PlanetCheck.Background = new SolidColorBrush(GlobalState.ThemeColors.HeaderBack);
				MoonDegreeCheck.Foreground = new SolidColorBrush(GlobalState.ThemeColors.HeaderFore);
				MoonDegreeCheck.Background = new SolidColorBrush(GlobalState.ThemeColors.HeaderBack);
				KrantiSamyaCheck.Foreground = new SolidColorBrush(GlobalState.ThemeColors.HeaderFore);
				KrantiSamyaCheck.Background = new SolidColorBrush(GlobalState.ThemeColors.HeaderBack);
				EclipseCheck.Foreground = new SolidColorBrush(GlobalState.ThemeColors.HeaderFore);
				EclipseCheck.Background = new SolidColorBrush(GlobalState.ThemeColors.HeaderBack);
				EclipseNakshatraCheck.Foreground = new SolidColorBrush(GlobalState.ThemeColors.HeaderFore);
				EclipseNakshatraCheck.Background = new SolidColorBrush(GlobalState.ThemeColors.HeaderBack);
				JupiterLeoCheck.Foreground = new SolidColorBrush(GlobalState.ThemeColors.HeaderFore);
				JupiterLeoCheck.Background = new SolidColorBrush(GlobalState.ThemeColors.HeaderBack);
				TrCommentLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.HeaderFore);
				TrCommentLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.HeaderBack);
				FirstHeaderLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.HeaderFore);
				FirstHeaderLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.HeaderBack);
				SecondHeaderLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.HeaderFore);
				SecondHeaderLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.HeaderBack);
				HintLabel1.Foreground = new SolidColorBrush(GlobalState.ThemeColors.HeaderFore);
				HintLabel1.Background = new SolidColorBrush(GlobalState.ThemeColors.HeaderBack);
				HintLabel2.Foreground = new SolidColorBrush(GlobalState.ThemeColors.HeaderFore);
				HintLabel2.Background = new SolidColorBrush(GlobalState.ThemeColors.HeaderBack);
				HintLabel4.Foreground = new SolidColorBrush(GlobalState.ThemeColors.HeaderFore);
				HintLabel4.Background = new SolidColorBrush(GlobalState.ThemeColors.HeaderBack);
				HintLabel6.Foreground = new SolidColorBrush(GlobalState.ThemeColors.HeaderFore);
				HintLabel6.Background = new SolidColorBrush(GlobalState.ThemeColors.HeaderBack);
				// The count and date labels that show progress during creation use the Text
				// colours, like the grids.
				SunTransitCount.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextFore);
				SunTransitCount.Background = new SolidColorBrush(GlobalState.ThemeColors.TextBack);
				SunDegreeCount.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextFore);
				SunDegreeCount.Background = new SolidColorBrush(GlobalState.ThemeColors.TextBack);
				PlanetCount.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextFore);
				PlanetCount.Background = new SolidColorBrush(GlobalState.ThemeColors.TextBack);
				MoonDegreeCount.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextFore);
				MoonDegreeCount.Background = new SolidColorBrush(GlobalState.ThemeColors.TextBack);
				KrantiSamyaCount.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextFore);
				KrantiSamyaCount.Background = new SolidColorBrush(GlobalState.ThemeColors.TextBack);
				EclipseCount.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextFore);
				EclipseCount.Background = new SolidColorBrush(GlobalState.ThemeColors.TextBack);
				EclipseNakshatraCount.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextFore);
				EclipseNakshatraCount.Background = new SolidColorBrush(GlobalState.ThemeColors.TextBack);
				JupiterLeoCount.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextFore);
				JupiterLeoCount.Background = new SolidColorBrush(GlobalState.ThemeColors.TextBack);
				SunTransitDate.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextFore);
				SunTransitDate.Background = new SolidColorBrush(GlobalState.ThemeColors.TextBack);
				SunDegreeDate.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextFore);
				SunDegreeDate.Background = new SolidColorBrush(GlobalState.ThemeColors.TextBack);
				PlanetDate.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextFore);
				PlanetDate.Background = new SolidColorBrush(GlobalState.ThemeColors.TextBack);
				MoonDegreeDate.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextFore);
				MoonDegreeDate.Background = new SolidColorBrush(GlobalState.ThemeColors.TextBack);
				KrantiSamyaDate.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextFore);
				KrantiSamyaDate.Background = new SolidColorBrush(GlobalState.ThemeColors.TextBack);
				EclipseDate.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextFore);
				EclipseDate.Background = new SolidColorBrush(GlobalState.ThemeColors.TextBack);
				EclipseNakshatraDate.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextFore);
				EclipseNakshatraDate.Background = new SolidColorBrush(GlobalState.ThemeColors.TextBack);
				JupiterLeoDate.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextFore);
				JupiterLeoDate.Background = new SolidColorBrush(GlobalState.ThemeColors.TextBack);
				// The three date pickers share the Calendar colours. Their popup calendars get the
				// shared CalendarStyle at the end.
				StartDatePicker.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CalendarFore);
				StartDatePicker.Background = new SolidColorBrush(GlobalState.ThemeColors.CalendarBack);
				EndDatePicker.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CalendarFore);
				EndDatePicker.Background = new SolidColorBrush(GlobalState.ThemeColors.CalendarBack);
				StartDateInputPicker.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CalendarFore);
				StartDateInputPicker.Background = new SolidColorBrush(GlobalState.ThemeColors.CalendarBack);
				// The borders behind the date text boxes take the text background, and the text
				// boxes only get a foreground.
				StartDateBorder.Background = new SolidColorBrush(GlobalState.ThemeColors.TextBack);
				EndDateBorder.Background = new SolidColorBrush(GlobalState.ThemeColors.TextBack);
				InputBorder.Background = new SolidColorBrush(GlobalState.ThemeColors.TextBack);
				StartDateText.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextFore);
				EndDateText.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextFore);
				StartDateInput.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextFore);
				TodayButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonFore);
				TodayButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBack);
				PreviousYearButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonFore);
				PreviousYearButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBack);
				PreviousMonthButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonFore);
				PreviousMonthButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBack);
				PreviousPageButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonFore);
				PreviousPageButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBack);
				NextPageButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonFore);
				NextPageButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBack);
				NextMonthButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonFore);
				NextMonthButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBack);
				NextYearButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonFore);
				NextYearButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBack);
				CreateRecordsButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonFore);
				CreateRecordsButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBack);
				ShowButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonFore);
				ShowButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBack);
				TableButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonFore);
				TableButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBack);
				CloseButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonFore);
				CloseButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBack);
				// The two splitters are painted like buttons.
				ColumnSplitter.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBack);
				RowSplitter.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBack);
				// One style object is shared by the column headers and row headers of all eight
				// grids.
				x2clrsty = LanguageHelpers.ControlStyle();
				// Each grid gets text colours for rows and body and the GridLine colour for both
				// line directions. The same steps repeat for the other seven grids.
				SunTransitGrid.Background = new SolidColorBrush(GlobalState.ThemeColors.TextBack);
				SunTransitGrid.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextFore);
				SunTransitGrid.HorizontalGridLinesBrush = new SolidColorBrush(GlobalState.ThemeColors.GridLine);
				SunTransitGrid.VerticalGridLinesBrush = new SolidColorBrush(GlobalState.ThemeColors.GridLine);
				SunTransitGrid.RowBackground = new SolidColorBrush(GlobalState.ThemeColors.TextBack);
				SunTransitGrid.ColumnHeaderStyle = x2clrsty;
				SunTransitGrid.RowHeaderStyle = x2clrsty;
				SunDegreeGrid.Background = new SolidColorBrush(GlobalState.ThemeColors.TextBack);
				SunDegreeGrid.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextFore);
				SunDegreeGrid.HorizontalGridLinesBrush = new SolidColorBrush(GlobalState.ThemeColors.GridLine);
				SunDegreeGrid.VerticalGridLinesBrush = new SolidColorBrush(GlobalState.ThemeColors.GridLine);
				SunDegreeGrid.RowBackground = new SolidColorBrush(GlobalState.ThemeColors.TextBack);
				SunDegreeGrid.ColumnHeaderStyle = x2clrsty;
				SunDegreeGrid.RowHeaderStyle = x2clrsty;
				PlanetGrid.Background = new SolidColorBrush(GlobalState.ThemeColors.TextBack);
				PlanetGrid.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextFore);
				PlanetGrid.HorizontalGridLinesBrush = new SolidColorBrush(GlobalState.ThemeColors.GridLine);
				PlanetGrid.VerticalGridLinesBrush = new SolidColorBrush(GlobalState.ThemeColors.GridLine);
				PlanetGrid.RowBackground = new SolidColorBrush(GlobalState.ThemeColors.TextBack);
				PlanetGrid.ColumnHeaderStyle = x2clrsty;
				PlanetGrid.RowHeaderStyle = x2clrsty;
				MoonDegreeGrid.Background = new SolidColorBrush(GlobalState.ThemeColors.TextBack);
				MoonDegreeGrid.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextFore);
				MoonDegreeGrid.HorizontalGridLinesBrush = new SolidColorBrush(GlobalState.ThemeColors.GridLine);
				MoonDegreeGrid.VerticalGridLinesBrush = new SolidColorBrush(GlobalState.ThemeColors.GridLine);
				MoonDegreeGrid.RowBackground = new SolidColorBrush(GlobalState.ThemeColors.TextBack);
				MoonDegreeGrid.ColumnHeaderStyle = x2clrsty;
				MoonDegreeGrid.RowHeaderStyle = x2clrsty;
				KrantiSamyaGrid.Background = new SolidColorBrush(GlobalState.ThemeColors.TextBack);
				KrantiSamyaGrid.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextFore);
				KrantiSamyaGrid.HorizontalGridLinesBrush = new SolidColorBrush(GlobalState.ThemeColors.GridLine);
				KrantiSamyaGrid.VerticalGridLinesBrush = new SolidColorBrush(GlobalState.ThemeColors.GridLine);
				KrantiSamyaGrid.RowBackground = new SolidColorBrush(GlobalState.ThemeColors.TextBack);
				KrantiSamyaGrid.ColumnHeaderStyle = x2clrsty;
				KrantiSamyaGrid.RowHeaderStyle = x2clrsty;
				EclipseGrid.Background = new SolidColorBrush(GlobalState.ThemeColors.TextBack);
				EclipseGrid.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextFore);
				EclipseGrid.HorizontalGridLinesBrush = new SolidColorBrush(GlobalState.ThemeColors.GridLine);
				EclipseGrid.VerticalGridLinesBrush = new SolidColorBrush(GlobalState.ThemeColors.GridLine);
				EclipseGrid.RowBackground = new SolidColorBrush(GlobalState.ThemeColors.TextBack);
				EclipseGrid.ColumnHeaderStyle = x2clrsty;
				EclipseGrid.RowHeaderStyle = x2clrsty;
				EclipseNakshatraGrid.Background = new SolidColorBrush(GlobalState.ThemeColors.TextBack);
				EclipseNakshatraGrid.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextFore);
				EclipseNakshatraGrid.HorizontalGridLinesBrush = new SolidColorBrush(GlobalState.ThemeColors.GridLine);
				EclipseNakshatraGrid.VerticalGridLinesBrush = new SolidColorBrush(GlobalState.ThemeColors.GridLine);
				EclipseNakshatraGrid.RowBackground = new SolidColorBrush(GlobalState.ThemeColors.TextBack);
				EclipseNakshatraGrid.ColumnHeaderStyle = x2clrsty;
				EclipseNakshatraGrid.RowHeaderStyle = x2clrsty;
				JupiterLeoGrid.Background = new SolidColorBrush(GlobalState.ThemeColors.TextBack);
				JupiterLeoGrid.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextFore);
				JupiterLeoGrid.HorizontalGridLinesBrush = new SolidColorBrush(GlobalState.ThemeColors.GridLine);
				JupiterLeoGrid.VerticalGridLinesBrush = new SolidColorBrush(GlobalState.ThemeColors.GridLine);
				JupiterLeoGrid.RowBackground = new SolidColorBrush(GlobalState.ThemeColors.TextBack);
				JupiterLeoGrid.ColumnHeaderStyle = x2clrsty;
				JupiterLeoGrid.RowHeaderStyle = x2clrsty;
				// One calendar style is shared by all three date pickers.
				x2clrsty1 = LanguageHelpers.CalendarStyle();
				StartDatePicker.CalendarStyle = x2clrsty1;
				EndDatePicker.CalendarStyle = x2clrsty1;
				StartDateInputPicker.CalendarStyle = x2clrsty1;
			}
			catch (Exception Err)
			{
				System.Windows.MessageBox.Show(Err.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
			}
		}

		/// <summary>
		/// Rebuilds every checked transit table for the chosen range. Each table's rows are deleted
		/// and rewritten, and its TransitHeader row is updated. All table passes share the single
		/// log file and vdbRecDt. Because the eclipse pass changes vdbRecDt and the date text
		/// boxes, tables created after it record those changed values.
		/// </summary>
		private void CreateRecordsButton_Click(object sender, RoutedEventArgs e)
		{
			// Lazy creation, so the create step works even if no navigation button has run yet.
			try
			{
				if (cmdMu == null)
				{
					cmdMu = new MuTransit();
				}
				// Both dates are needed, because every pass loops from the start day to the end
				// day.
				if (!StartDatePicker.SelectedDate.HasValue || !EndDatePicker.SelectedDate.HasValue)
				{
					System.Windows.MessageBox.Show("Please select start date and end date", "Date Selection", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
					return;
				}
				// Defaults to No, so pressing Enter on the prompt cancels without touching any
				// table.
				if (System.Windows.MessageBoxResult.No == System.Windows.MessageBox.Show("Are u sure you want to overwrite existing records and create new ones?", "Create New Records", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question, System.Windows.MessageBoxResult.No))
				{
					return;
				}

				// Times the whole run, including the database writes. The total is shown when the
				// run finishes.
				Stopwatch oSw = new Stopwatch();
				oSw.Start();
				// Three-column buffer of SNo, Date and packed Value, reused by the sun degree,
				// planet and Sun Sayan passes. Each of those passes clears it first.
				DataTable x2dtbl = new DataTable();
				x2dtbl.Columns.AddRange(new DataColumn[]
				{
					new DataColumn("SNo", typeof(int)),
					new DataColumn("Date", typeof(string)),
					new DataColumn("Value", typeof(string))
				});
				// Buffer for the sun-transit pass. The fields are kept in separate columns so the
				// Sansarp post-pass can edit Mah before they are packed into one string.
				DataTable x2dtbl1 = new DataTable();
				x2dtbl1.Columns.AddRange(new DataColumn[]
				{
					new DataColumn("SNo", typeof(int)),
					new DataColumn("Date", typeof(string)),
					new DataColumn("SunRasiNx", typeof(string)),
					new DataColumn("MonRasiNx", typeof(string)),
					new DataColumn("Karan", typeof(string)),
					new DataColumn("Yoga", typeof(string)),
					new DataColumn("Mah", typeof(string)),
					new DataColumn("Eclipse", typeof(string)),
					new DataColumn("Sansarp", typeof(string))
				});
				string cmdStr = "";

				using (new DisposableScope())
				{
					string x2str = "TransitMasterRec1_2000";
					// One counter per table. Each becomes that table's TotalRec in TransitHeader
					// and drives its progress label.
					int sunTransitRec = 0;
					int sunDegreeRec = 0;
					int planetRec = 0;
					int sunSayanRec = 0;
					int krantiRec = 0;
					int eclipseRec = 0;
					int eclipseNakRec = 0;
					int jupiterRec = 0;
					string lineStr = "";
					DataRow newRow;

					// All counters start at "0", and the progress date labels are shown while the
					// passes run.
					SunTransitCount.Content = SunDegreeCount.Content = PlanetCount.Content = MoonDegreeCount.Content = KrantiSamyaCount.Content = EclipseCount.Content = EclipseNakshatraCount.Content = JupiterLeoCount.Content = "0";
					SetDateLabelsVisibility(Visibility.Visible);
					// Midnight, so the start day number begins at the start of the chosen day.
					vtime.Hour = 0;
					vtime.Minute = 0;
					vtime.Second = 0;
					DateTime startDate = StartDatePicker.SelectedDate.Value;
					vdbdate.Day = startDate.Day;
					vdbdate.Month = startDate.Month;
					vdbdate.Year = startDate.Year;
					DateTime endDate = EndDatePicker.SelectedDate.Value;
					vEndDate.Day = endDate.Day;
					vEndDate.Month = endDate.Month;
					vEndDate.Year = endDate.Year;
					// Start of the range in the same day-number scale the MuTransit searches use.
					vdbRecDt = cmdMu.CalcDays(vdbdate, vtime);
					vNxdbRecDt = cmdMu.CalcDays(vEndDate, vtime);
					// Makes sure an active setting exists before any day number is converted back
					// to a date.
					SetDefaultValue();
					// FileMode.Create empties the log file. It is then reopened for appending, and
					// every table checked in this run writes its lines into the same file in
					// order.
					vfile = new FileStream(System.IO.Path.Combine(GlobalState.InstallFolder, "DataBase", "LeoTransit.txt"), FileMode.Create);
					vfile.Close();
					// Every later sw.WriteLine appends to the file that was just emptied.
					sw = File.AppendText(System.IO.Path.Combine(GlobalState.InstallFolder, "DataBase", "LeoTransit.txt"));
					// The end is recomputed at hour 24 so that events during the whole end day are
					// included. The midnight value from just above was only used before this
					// point.
					vtime.Hour = 24;
					vNxdbRecDt = cmdMu.CalcDays(vEndDate, vtime);

					if (SunTransitCheck.IsChecked == true)
					{
						vCurDate = vdbRecDt;
						// Stepping back 0.1 day before searching lets an event that falls exactly
						// on the start date be found. The step is undone afterwards, so the loop
						// condition starts from the true start.
						vCurDate -= 0.1;
						vCalcType = 1;
						// Type 1 asks NextSunMonRasiNx for the sun stream and type 2 for the moon
						// stream. Each call returns that stream's next change date and fills the
						// byte passed by ref.
						vNxSunDate = cmdMu.NextSunMonRasiNx(vCurDate, ref vSunNak, vCalcType);
						vCalcType = 2;
						vNxMoonDate = cmdMu.NextSunMonRasiNx(vCurDate, ref vMoonNak, vCalcType);
						vCalcType = 3;
						// The type 3 call fills vMah through its ref argument. The type 1 call
						// that follows then sets vKaran and its next date.
						vNxKaranDate = cmdMu.NextKaranYoga(vCurDate, ref vKaran, (int)vCalcType, ref vMah);
						vCalcType = 1;
						vNxKaranDate = cmdMu.NextKaranYoga(vCurDate, ref vKaran, (int)vCalcType, ref vMah);
						vCalcType = 2;
						vNxYogaDate = cmdMu.NextKaranYoga(vCurDate, ref vYoga, (int)vCalcType, ref vMah);
						vCurDate += 0.1;

						// Four independent event streams are merged in time order. The earliest of
						// the next sun, moon, karan and yoga dates becomes the current row, and
						// vOpt records which stream must be advanced afterwards. Ties go to the
						// stream tested first, because each test uses a strict greater-than.
						while (vCurDate < vNxdbRecDt)
						{
							vCurDate = vNxSunDate;
							vOpt = 1;
							if (vCurDate > vNxMoonDate)
							{
								vCurDate = vNxMoonDate;
								vOpt = 2;
							}
							if (vCurDate > vNxKaranDate)
							{
								vCurDate = vNxKaranDate;
								vOpt = 3;
							}
							if (vCurDate > vNxYogaDate)
							{
								vCurDate = vNxYogaDate;
								vOpt = 4;
							}

							// Each row is logged as date;time followed by the sun, moon, karan,
							// yoga, Mah and eclipse fields, separated by commas.
							SetDefaultValue();
							vdate.NumToDateType(vCurDate);
							vtime.NumToTimeType(vCurDate);
							lineStr = vdate.DateToStr() + ";" + vtime.TimeToStrFull() + "," + vSunNak + "," + vMoonNak + "," + vKaran + "," + vYoga + "," + vMah + "," + vEclipse;
							sw.WriteLine(lineStr);
							// The row keeps the time as a G17 string so the day number round-trips
							// exactly when it is written into the insert as a bare number.
							newRow = x2dtbl1.NewRow();
							newRow["SNo"] = sunTransitRec + 1;
							newRow["Date"] = vCurDate.ToString("G17");
							newRow["SunRasiNx"] = vSunNak;
							newRow["MonRasiNx"] = vMoonNak;
							newRow["Karan"] = vKaran;
							newRow["Yoga"] = vYoga;
							newRow["Mah"] = vMah;
							newRow["Eclipse"] = vEclipse;
							// Every row starts with Sansarp 0. The post-pass below sets 1 on the
							// rows it rewrites.
							newRow["Sansarp"] = 0;
							x2dtbl1.Rows.Add(newRow);
							// Only the stream that produced this row is recomputed. The other
							// three keep their pending next dates.
							switch (vOpt)
							{
								case 1:
									vCalcType = 1;
									vNxSunDate = cmdMu.NextSunMonRasiNx(vCurDate, ref vSunNak, vCalcType);
									break;

								case 2:
									vCalcType = 2;
									vNxMoonDate = cmdMu.NextSunMonRasiNx(vCurDate, ref vMoonNak, vCalcType);
									break;

								case 3:
									vCalcType = 1;
									vNxKaranDate = cmdMu.NextKaranYoga(vCurDate, ref vKaran, (int)vCalcType, ref vMah);
									break;

								case 4:
									vCalcType = 2;
									vNxYogaDate = cmdMu.NextKaranYoga(vCurDate, ref vYoga, (int)vCalcType, ref vMah);
									break;
							}

							// The progress labels are refreshed on every tenth row only. The final
							// values are written once the loop ends.
							sunTransitRec += 1;
							if (sunTransitRec % 10 == 0)
							{
								SunTransitCount.Content = sunTransitRec.ToString();
								SetDefaultValue();
								vdate.NumToDateType(vCurDate);
								SunTransitDate.Content = vdate.DateToStr();
							}
						}

						// Final count and the date of the last row produced.
						SunTransitCount.Content = sunTransitRec.ToString();
						SetDefaultValue();
						vdate.NumToDateType(vCurDate);
						SunTransitDate.Content = vdate.DateToStr();
						// ini1 and intchk are reset at the top of each pass, so a pass that finds
						// nothing leaves them at 0 and the stop test ends the loop.
						int ini1 = 0;
						int intchk = 0;
						while (true)
						{
							ini1 = 0;
							intchk = 0;
							// The scan stops one short of the last row so that the next row can
							// always be compared.
							for (int ini = 0; ini < x2dtbl1.Rows.Count - 1; ini++)
							{
								// Post-pass over the sun-transit rows. It finds the first row
								// whose Mah is above 24 and whose next row has a different Mah. It
								// then walks back to the nearest row whose Mah is in 13..24 and
								// differs from the row before it. Every row in that span is
								// rewritten and flagged Sansarp=1. The outer loop repeats until no
								// such span is left.
								if (Convert.ToInt32(x2dtbl1.Rows[ini]["Mah"]) > 24 && Convert.ToInt32(x2dtbl1.Rows[ini + 1]["Mah"]) != Convert.ToInt32(x2dtbl1.Rows[ini]["Mah"]))
								{
									intchk = ini;
									break;
								}
							}
							// The backward walk stops at row 1, so ini2 - 1 is always a valid row.
							for (int ini2 = intchk; ini2 > 0; ini2--)
							{
								if (Convert.ToInt32(x2dtbl1.Rows[ini2]["Mah"]) <= 24 && Convert.ToInt32(x2dtbl1.Rows[ini2]["Mah"]) > 12 && Convert.ToInt32(x2dtbl1.Rows[ini2 - 1]["Mah"]) != Convert.ToInt32(x2dtbl1.Rows[ini2]["Mah"]))
								{
									ini1 = ini2;
									break;
								}
							}
							// Stop when no Mah above 24 is followed by a change (intchk stays 0),
							// or when no valid opening row lies before it. Either way there is
							// nothing left to fold.
							if (intchk <= ini1 || intchk <= 0)
							{
								break;
							}
							// Each pass brings every Mah inside the span down to 0..12, so the
							// next pass can only find a later span. This is what ends the outer
							// while loop. Worked numbers: Mah 15 becomes 3, Mah 27 becomes
							// (27-24+1) mod 12 = 4, and Mah 11 becomes (11+1) mod 12 = 0.
							for (int ini3 = ini1; ini3 <= intchk; ini3++)
							{
								if (Convert.ToInt32(x2dtbl1.Rows[ini3]["Mah"]) > 12 && Convert.ToInt32(x2dtbl1.Rows[ini3]["Mah"]) <= 24)
								{
									x2dtbl1.Rows[ini3]["Mah"] = Convert.ToInt32(x2dtbl1.Rows[ini3]["Mah"]) - 12;
									x2dtbl1.Rows[ini3]["Sansarp"] = 1;
								}
								else if (Convert.ToInt32(x2dtbl1.Rows[ini3]["Mah"]) > 24)
								{
									x2dtbl1.Rows[ini3]["Mah"] = CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(x2dtbl1.Rows[ini3]["Mah"]) - 24 + 1, 12f);
									x2dtbl1.Rows[ini3]["Sansarp"] = 1;
								}
								else
								{
									x2dtbl1.Rows[ini3]["Mah"] = CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(x2dtbl1.Rows[ini3]["Mah"]) + 1, 12f);
									x2dtbl1.Rows[ini3]["Sansarp"] = 1;
								}
							}
						}

						// The old rows are deleted, then one insert is run per buffered row. The
						// seven fields are packed into one quoted comma string in the order sun,
						// moon, karan, yoga, Mah, eclipse, Sansarp, which DisplayRecords splits by
						// position.
						x2str = "TransitMasterRec1_2000";
						DBModule.GetExecuteNonQuery("Delete from " + x2str, "LeoMaster", true);
						for (int ini = 0; ini < x2dtbl1.Rows.Count; ini++)
						{
							cmdStr = "insert into " + x2str + " values(" + Convert.ToInt32(x2dtbl1.Rows[ini]["SNo"]) + ", " + x2dtbl1.Rows[ini]["Date"].ToString() + ", '" + x2dtbl1.Rows[ini]["SunRasiNx"].ToString() + "," + x2dtbl1.Rows[ini]["MonRasiNx"].ToString() + "," + x2dtbl1.Rows[ini]["Karan"].ToString() + "," + x2dtbl1.Rows[ini]["Yoga"].ToString() + "," + x2dtbl1.Rows[ini]["Mah"].ToString() + "," + x2dtbl1.Rows[ini]["Eclipse"].ToString() + "," + x2dtbl1.Rows[ini]["Sansarp"].ToString() + "')";
							DBModule.GetExecuteNonQuery(cmdStr, "LeoMaster", true);
						}

						// The header row keeps the range as both day numbers and the text box
						// strings, with the number of rows written.
						UpdateTransitHeader(vdbRecDt, StartDateText.Text, vNxdbRecDt, EndDateText.Text, sunTransitRec, "N1");
					}

					if (SunDegreeCheck.IsChecked == true)
					{
						// The shared buffer is cleared so rows from an earlier pass in the same
						// run are not inserted here.
						x2dtbl.Rows.Clear();
						vCurDate = vdbRecDt;
						vCurDate -= 0.1;
						// NextSunDeg returns the next degree-change date and fills vSunDeg by ref.
						// The 0.1-day step back lets a change exactly on the start date be found.
						vNxSunDate = cmdMu.NextSunDeg(vCurDate, ref vSunDeg);
						vCurDate += 0.1;
						while (vCurDate < vNxdbRecDt)
						{
							vCurDate = vNxSunDate;
							SetDefaultValue();
							vdate.NumToDateType(vCurDate);
							vtime.NumToTimeType(vCurDate);
							// The log line uses the short time form. The sun-transit log uses the
							// full form.
							lineStr = vdate.DateToStr() + ";" + vtime.TimeToStr() + "," + vSunDeg.ToString();
							sw.WriteLine(lineStr);

							newRow = x2dtbl.NewRow();
							newRow["SNo"] = sunDegreeRec + 1;
							newRow["Date"] = vCurDate.ToString("G17");
							// The absolute sun degree is stored as text. DisplayRecords splits it
							// into sign and degree by dividing by 30.
							newRow["Value"] = vSunDeg.ToString();
							x2dtbl.Rows.Add(newRow);

							// The next change is searched from the time just written, so each row
							// leads to the next one in order.
							vNxSunDate = cmdMu.NextSunDeg(vCurDate, ref vSunDeg);
							sunDegreeRec += 1;
							if (sunDegreeRec % 10 == 0)
							{
								SunDegreeCount.Content = sunDegreeRec.ToString();
								SetDefaultValue();
								vdate.NumToDateType(vCurDate);
								SunDegreeDate.Content = vdate.DateToStr();
							}
						}

						SunDegreeCount.Content = sunDegreeRec.ToString();
						SetDefaultValue();
						vdate.NumToDateType(vCurDate);
						SunDegreeDate.Content = vdate.DateToStr();

						// Table 2 is replaced only after the whole range has been computed.
						x2str = "TransitMasterRec2_2000";
						DBModule.GetExecuteNonQuery("Delete from " + x2str, "LeoMaster", true);
						for (int ini = 0; ini < x2dtbl.Rows.Count; ini++)
						{
							cmdStr = "insert into " + x2str + " values(" + Convert.ToInt32(x2dtbl.Rows[ini]["SNo"]) + ", " + x2dtbl.Rows[ini]["Date"].ToString() + ", '" + x2dtbl.Rows[ini]["Value"].ToString() + "')";
							DBModule.GetExecuteNonQuery(cmdStr, "LeoMaster", true);
						}
						UpdateTransitHeader(vdbRecDt, StartDateText.Text, vNxdbRecDt, EndDateText.Text, sunDegreeRec, "N2");
					}

					if (PlanetCheck.IsChecked == true)
					{
						x2dtbl.Rows.Clear();
						vCurDate = vdbRecDt;
						// Holds the next direct or retro change date per planet. The merge reads
						// entries 5 and 6.
						double[] riseSetDates = new double[13];
						// CallInitPlanet fills the planet arrays at the true start date and
						// returns the direct flags by planet number. Only the navamsa seeds below
						// use the 0.1-day step back.
						bool[] directFlags = cmdMu.CallInitPlanet(vCurDate, ref vPlnNxDate, ref vplnspeed, ref vPlnRasi, ref vPlnPos, ref vLon, ref vplnOldDeg, ref riseSetDates);
						vCurDate -= 0.1;
						// Types 8 and 9 ask NextSunMonRasiNx for the sun and moon navamsa streams.
						vCalcType = 8;
						vNxSunNavDate = cmdMu.NextSunMonRasiNx(vCurDate, ref vSunNavamsa, vCalcType);
						vCalcType = 9;
						vNxMoonNavDate = cmdMu.NextSunMonRasiNx(vCurDate, ref vMoonNavamsa, vCalcType);
						vCurDate += 0.1;
						while (vCurDate < vNxdbRecDt)
						{
							vCurDate = vNxSunNavDate;
							vOpt = 6;
							if (vCurDate > vNxMoonNavDate)
							{
								vCurDate = vNxMoonNavDate;
								vOpt = 7;
							}
							// Planet streams 3..7 map to vOpt 1..5, computed as index minus 2.
							// Example: stream 5 gives vOpt 3, and line 802 maps it back to stream
							// 5 by adding 2.
							for (vCalcType = 3; vCalcType <= 7; vCalcType++)
							{
								if (vCurDate > vPlnNxDate[vCalcType])
								{
									vCurDate = vPlnNxDate[vCalcType];
									vOpt = (byte)(vCalcType - 2);
								}
							}
							// The direct/retro change dates for planets 5 and 6 map to vOpt 10 and
							// 11, computed as index plus 5. Line 817 subtracts 5 to recover 5 or
							// 6.
							for (vCalcType = 5; vCalcType < 7; vCalcType++)
							{
								if (vCurDate > riseSetDates[vCalcType])
								{
									vCurDate = riseSetDates[vCalcType];
									vOpt = (byte)(vCalcType + 5);
								}
							}

							string retroStr = "";
							byte posValue;
							// A retrograde position is stored as position plus 72. Readers treat
							// any value of 72 or more as retrograde. Example: position 20 while
							// retro is stored as 92.
							if (!directFlags[5])
							{
								posValue = (byte)(vPlnPos[5] + 72);
							}
							else
							{
								posValue = (byte)vPlnPos[5];
							}
							retroStr = retroStr + posValue.ToString() + ",";
							if (!directFlags[6])
							{
								posValue = (byte)(vPlnPos[6] + 72);
							}
							else
							{
								posValue = (byte)vPlnPos[6];
							}
							retroStr += posValue.ToString();

							SetDefaultValue();
							vdate.NumToDateType(vCurDate);
							vtime.NumToTimeType(vCurDate);
							// Seven fields are written: planets 3 and 4, the retro-coded pair for
							// planets 5 and 6, planet 7, then the sun and moon navamsa.
							// DisplayRecords reads them by position into the seven planet columns.
							lineStr = vdate.DateToStr() + ";" + vtime.TimeToStr() + "," + vPlnPos[3].ToString() + "," + vPlnPos[4].ToString() + "," + retroStr + "," + vPlnPos[7].ToString() + "," + vSunNavamsa.ToString() + "," + vMoonNavamsa.ToString();
							sw.WriteLine(lineStr);

							newRow = x2dtbl.NewRow();
							newRow["SNo"] = planetRec + 1;
							newRow["Date"] = vCurDate.ToString("G17");
							// The table row holds the same seven fields as the log line, without
							// the date and time.
							newRow["Value"] = vPlnPos[3].ToString() + "," + vPlnPos[4].ToString() + "," + retroStr + "," + vPlnPos[7].ToString() + "," + vSunNavamsa.ToString() + "," + vMoonNavamsa.ToString();
							x2dtbl.Rows.Add(newRow);

							// vOpt values 1..5 advance a planet's sign/nakshatra stream, 6 and 7
							// the sun and moon navamsa, and 10 and 11 a direct/retro change. The
							// planet count label is refreshed on every row, not every tenth.
							if (vOpt < 6)
							{
								vCalcType = (byte)(vOpt + 2);
								// GetNextPlnRasiNx updates that planet's next date and position in
								// the shared arrays, so the next merge pass sees the new values.
								cmdMu.GetNextPlnRasiNx((int)vCalcType, ref vPlnNxDate, ref vplnspeed, ref vPlnRasi, ref vPlnPos, ref vLon, ref vplnOldDeg);
							}
							else if (vOpt == 6)
							{
								vCalcType = 8;
								vNxSunNavDate = cmdMu.NextSunMonRasiNx(vCurDate, ref vSunNavamsa, vCalcType);
							}
							else if (vOpt == 7)
							{
								vCalcType = 9;
								vNxMoonNavDate = cmdMu.NextSunMonRasiNx(vCurDate, ref vMoonNavamsa, vCalcType);
							}
							else if (vOpt >= 8)
							{
								vCalcType = (byte)(vOpt - 5);
								// CallNextRiseSet also updates directFlags by ref, so the retro
								// encoding written on later rows follows the new direction.
								riseSetDates[vCalcType] = cmdMu.CallNextRiseSet(vCurDate, (int)vCalcType, ref directFlags);
							}
							planetRec += 1;
							// Refreshed on every row, so the label shows each step of this pass.
							PlanetCount.Content = planetRec.ToString();
							SetDefaultValue();
							vdate.NumToDateType(vCurDate);
							PlanetDate.Content = vdate.DateToStr();
						}

						PlanetCount.Content = planetRec.ToString();
						SetDefaultValue();
						vdate.NumToDateType(vCurDate);
						PlanetDate.Content = vdate.DateToStr();

						// Table 3 gets the planet rows in the same insert form as tables 2 and 4.
						x2str = "TransitMasterRec3_2000";
						DBModule.GetExecuteNonQuery("Delete from " + x2str, "LeoMaster", true);
						for (int ini = 0; ini < x2dtbl.Rows.Count; ini++)
						{
							cmdStr = "insert into " + x2str + " values(" + Convert.ToInt32(x2dtbl.Rows[ini]["SNo"]) + ", " + x2dtbl.Rows[ini]["Date"].ToString() + ", '" + x2dtbl.Rows[ini]["Value"].ToString() + "')";
							DBModule.GetExecuteNonQuery(cmdStr, "LeoMaster", true);
						}

						UpdateTransitHeader(vdbRecDt, StartDateText.Text, vNxdbRecDt, EndDateText.Text, planetRec, "N3");
					}

					if (MoonDegreeCheck.IsChecked == true)
					{
						// The caller's ayanamsa setting is saved so it can be put back once this
						// pass has finished.
						byte ayanamsaIndex = GlobalFunction.OptAyanamsaIndex;
						// The ayanamsa option is forced to 4 for this calculation. The previous
						// value is put back once the inserts are finished.
						GlobalFunction.OptAyanamsaIndex = 4;
						x2dtbl.Rows.Clear();
						new Panchang();
						vCurDate = vdbRecDt;
						vCurDate -= 0.1;
						// Longitude of body 1 at the shifted start. It only seeds the first
						// 30-degree target.
						double sunDeg = cmdAstronomy.CalcDegreePanchang((byte)1, vCurDate);
						// The first target is the sun's degree rounded to the nearest multiple of
						// 30, plus 30. Example: 47 degrees rounds to 60, giving a target of 90.
						// Example: 44 degrees rounds to 30, giving 60.
						double targetDeg = System.Math.Round(sunDeg / 30d) * 30d + 30d;
						string degStr = "";
						// Searches forward from vCurDate for the date at which the transit to
						// targetDeg is reached. The two trailing arguments stay the same for every
						// call in this pass.
						vNxSunDate = cmdMu.GetReqCalculateTransit(vCurDate, targetDeg, (short)1, (short)1);
						while (vCurDate < vNxdbRecDt)
						{
							vCurDate = vNxSunDate;
							// The target is captured before it moves on, so each row records the
							// degree that its date belongs to.
							degStr = targetDeg.ToString();
							vOpt = 1;
							SetDefaultValue();
							vdate.NumToDateType(vCurDate);
							vtime.NumToTimeType(vCurDate);
							lineStr = vdate.DateToStr() + ";" + vtime.TimeToStr() + "," + degStr;
							sw.WriteLine(lineStr);

							newRow = x2dtbl.NewRow();
							newRow["SNo"] = sunSayanRec + 1;
							newRow["Date"] = vCurDate.ToString("G17");
							// Stored as degree text only. Table 4 shows it as an integer column.
							newRow["Value"] = degStr;
							x2dtbl.Rows.Add(newRow);

							// The target wraps at 360 degrees. Example: 330 + 30 becomes 0.
							targetDeg = CalculationHelpers.FloorRemainder(targetDeg + 30d, 360d);
							vNxSunDate = cmdMu.GetReqCalculateTransit(vCurDate, targetDeg, (short)1, (short)1);
							// Counts rows for the label and for TotalRec in the N4 header row.
							sunSayanRec += 1;
							if (sunSayanRec % 10 == 0)
							{
								MoonDegreeCount.Content = sunSayanRec.ToString();
								SetDefaultValue();
								vdate.NumToDateType(vCurDate);
								MoonDegreeDate.Content = vdate.DateToStr();
							}
						}

						MoonDegreeCount.Content = sunSayanRec.ToString();
						SetDefaultValue();
						vdate.NumToDateType(vCurDate);
						MoonDegreeDate.Content = vdate.DateToStr();

						// Table 4 is filled before the ayanamsa setting is restored, so the reset
						// does not affect any stored row.
						x2str = "TransitMasterRec4_2000";
						DBModule.GetExecuteNonQuery("Delete from " + x2str, "LeoMaster", true);
						for (int ini = 0; ini < x2dtbl.Rows.Count; ini++)
						{
							cmdStr = "insert into " + x2str + " values(" + Convert.ToInt32(x2dtbl.Rows[ini]["SNo"]) + ", " + x2dtbl.Rows[ini]["Date"].ToString() + ", '" + x2dtbl.Rows[ini]["Value"].ToString() + "')";
							DBModule.GetExecuteNonQuery(cmdStr, "LeoMaster", true);
						}

						GlobalFunction.OptAyanamsaIndex = ayanamsaIndex;
						UpdateTransitHeader(vdbRecDt, StartDateText.Text, vNxdbRecDt, EndDateText.Text, sunSayanRec, "N4");
					}

					if (KrantiSamyaCheck.IsChecked == true)
					{
						// Holds start and end pairs. Only pairs that pass the order and 2-day
						// checks are added.
						DataTable vdtbl2 = new DataTable();
						vdtbl2.Columns.AddRange(new DataColumn[]
						{
							new DataColumn("SNo", typeof(int)),
							new DataColumn("StartDate", typeof(string)),
							new DataColumn("EndDate", typeof(string))
						});
						// Same save and force of the ayanamsa option as the Sun Sayan pass. It is
						// restored after the inserts.
						byte ayanamsaIndex = GlobalFunction.OptAyanamsaIndex;
						GlobalFunction.OptAyanamsaIndex = 4;
						vdtbl2.Rows.Clear();
						double samyaEnd = 0;
						double samyaStart = 0;
						vCurDate = vdbRecDt;
						vCurDate -= 0.1;
						double sunLon = 0;
						double moonLon = 0;
						double sunDec = 0;
						double sunAsc = 0;
						double moonDec = 0;
						double moonAsc = 0;
						double sunDecSpeed = 0;
						double moonDecSpeed = 0;
						// Longitudes of bodies 1 and 2 at the shifted start. Their sum seeds the
						// first target.
						sunLon = cmdAstronomy.CalcDegreePanchang((byte)1, vCurDate);
						moonLon = cmdAstronomy.CalcDegreePanchang((byte)2, vCurDate);
						double targetDeg = 0;
						double nextDate = 0;
						double offset = 0;
						string degStr = "";
						int iter1 = 0;
						int iter2 = 0;
						double lastDiff = 0;
						targetDeg = CalculationHelpers.FloorRemainder(sunLon + moonLon, 180d);
						if (targetDeg < 180d)
						{
							targetDeg = 180d;
						}
						else
						{
							targetDeg = 0d;
						}
						// The seed date comes from the type 4 transit search for targetDeg, and
						// both declination searches start from it.
						nextDate = cmdMu.GetReqCalculateTransit(vCurDate, targetDeg, (short)4, (short)1);
						while (vCurDate < vNxdbRecDt)
						{
							vCurDate = nextDate;
							bool converged = false;
							for (int k = 0; k < 20; k++)
							{
								// Fills the declination, right ascension and declination speed of
								// body 1 and body 2 by ref. All three are needed for the test and
								// the step below.
								cmdMu.GetDeclination_Ascension(vCurDate, (byte)1, ref sunDec, ref sunAsc, ref sunDecSpeed);
								cmdMu.GetDeclination_Ascension(vCurDate, (byte)2, ref moonDec, ref moonAsc, ref moonDecSpeed);
								// For the 0-degree target the sun's declination is mirrored, so
								// the same moon-minus-sun test finds the contra-parallel case.
								if (targetDeg == 0d)
								{
									sunDec = -sunDec;
								}
								// Offset is +0.5 while the moon's right ascension lies strictly
								// between 90 and 270 degrees, and -0.5 otherwise. This sets on
								// which side of the sun's declination the start and end are taken.
								if (moonAsc > 90d && moonAsc < 270d)
								{
									offset = 0.5;
								}
								else
								{
									offset = -0.5;
								}
								// Start of the parallel: the moon's declination minus the sun's
								// declination equals the offset, within 0.0001 degree. The end
								// search below uses the same test with the offset's sign flipped.
								if (System.Math.Abs(moonDec - sunDec - offset) < 0.0001)
								{
									// The iteration count is kept only for the log line written
									// when a pair is rejected.
									iter1 = k;
									converged = true;
									break;
								}
								if (k == 0)
								{
									lastDiff = System.Math.Abs(moonDec - sunDec - offset);
									// The first gap is floored at 1 degree. A start that is
									// already close then still allows a few steps that overshoot a
									// little before the divergence check stops the search.
									if (lastDiff < 1d)
									{
										lastDiff = 1d;
									}
								}
								else if (lastDiff < System.Math.Abs(moonDec - sunDec - offset))
								{
									break;
								}
								// Newton-style step that moves the time by the remaining
								// declination gap divided by the moon's declination speed. The
								// sun's slower motion is ignored in the step and corrected on
								// later passes. The loop gives up after 20 steps, or as soon as
								// the gap grows past the first gap.
								vCurDate = -(moonDec - sunDec - offset) / moonDecSpeed + vCurDate;
							}

							if (converged)
							{
								// The found start is saved before vCurDate is reused for the end
								// search.
								samyaStart = vCurDate;
								// The end search restarts from the same seed date as the start
								// search, not from the found start. The two searches are
								// independent.
								vCurDate = nextDate;
								converged = false;
								for (int k = 0; k < 20; k++)
								{
									cmdMu.GetDeclination_Ascension(vCurDate, (byte)1, ref sunDec, ref sunAsc, ref sunDecSpeed);
									cmdMu.GetDeclination_Ascension(vCurDate, (byte)2, ref moonDec, ref moonAsc, ref moonDecSpeed);
									if (targetDeg == 0d)
									{
										sunDec = -sunDec;
									}
									if (moonAsc > 90d && moonAsc < 270d)
									{
										offset = 0.5;
									}
									else
									{
										offset = -0.5;
									}
									if (System.Math.Abs(moonDec - sunDec + offset) < 0.0001)
									{
										iter2 = k;
										converged = true;
										break;
									}
									if (k == 0)
									{
										lastDiff = System.Math.Abs(moonDec - sunDec + offset);
										if (lastDiff < 1d)
										{
											lastDiff = 1d;
										}
									}
									else if (lastDiff < System.Math.Abs(moonDec - sunDec + offset))
									{
										break;
									}
									vCurDate = -(moonDec - sunDec + offset) / moonDecSpeed + vCurDate;
								}

								if (converged)
								{
									// Both searches converged, so the pair is checked before it
									// can become a row.
									samyaEnd = vCurDate;
									degStr = targetDeg.ToString();
									// A pair whose end falls before its start, or whose span
									// exceeds 2 days, is written only to the text log, with the
									// iteration counts, for inspection. It never becomes a table
									// row.
									if (samyaEnd < samyaStart || System.Math.Abs(samyaEnd - samyaStart) > 2d)
									{
										SetDefaultValue();
										vdate.NumToDateType(samyaStart);
										vtime.NumToTimeType(samyaStart);
										lineStr = "K1/K2: " + iter1.ToString() + "/" + iter2.ToString() + " \tStartDateTime: " + vdate.DateToStr() + ";" + vtime.TimeToStr() + ";";
										vdate.NumToDateType(samyaEnd);
										vtime.NumToTimeType(samyaEnd);
										lineStr = lineStr + " EndDateTime: " + vdate.DateToStr() + ";" + vtime.TimeToStr() + "," + degStr + ",SunDec:" + sunDec.ToString() + ",SunAscen:" + sunAsc.ToString() + ",MoonDec:" + moonDec.ToString() + ",MoonAscen:" + moonAsc.ToString();
										sw.WriteLine(lineStr);
									}
									else
									{
										newRow = vdtbl2.NewRow();
										newRow["SNo"] = krantiRec + 1;
										// G17 keeps the exact day numbers for the insert and for
										// later display.
										newRow["StartDate"] = samyaStart.ToString("G17");
										newRow["EndDate"] = samyaEnd.ToString("G17");
										vdtbl2.Rows.Add(newRow);
										krantiRec += 1;
									}
								}
							}

							if (targetDeg == 0d)
							{
								targetDeg = 180d;
							}
							else
							{
								targetDeg = 0d;
							}
							// The seed for the next event alternates between 0 and 180 degrees.
							// The search continues from the previous seed, not from the found
							// dates, so an event that fails to converge does not stall the loop.
							nextDate = cmdMu.GetReqCalculateTransit(nextDate, targetDeg, (short)4, (short)1);
							// vCurDate follows the seed, so the loop ends once the seeds pass the
							// end of the range.
							vCurDate = nextDate;
							// The counter only refreshes when krantiRec is a multiple of 10.
							// Because krantiRec does not grow on failed events, the label may be
							// refreshed on several passes in a row.
							if (krantiRec % 10 == 0)
							{
								KrantiSamyaCount.Content = krantiRec.ToString();
								SetDefaultValue();
								vdate.NumToDateType(vCurDate);
								KrantiSamyaDate.Content = vdate.DateToStr();
							}
						}
						// Final count of accepted pairs. The date shown is that of the last seed.
						KrantiSamyaCount.Content = krantiRec.ToString();
						SetDefaultValue();
						vdate.NumToDateType(vCurDate);
						KrantiSamyaDate.Content = vdate.DateToStr();

						// Each row is inserted with SNo, the start as a bare number and the end
						// inside quotes.
						x2str = "TransitKrantiSamya";
						DBModule.GetExecuteNonQuery("Delete from " + x2str, "LeoMaster", true);
						for (int ini6 = 0; ini6 < vdtbl2.Rows.Count; ini6++)
						{
							cmdStr = "insert into " + x2str + " values(" + Convert.ToInt32(vdtbl2.Rows[ini6]["SNo"]) + ", " + vdtbl2.Rows[ini6]["StartDate"].ToString() + ", '" + vdtbl2.Rows[ini6]["EndDate"].ToString() + "')";
							DBModule.GetExecuteNonQuery(cmdStr, "LeoMaster", true);
						}

						GlobalFunction.OptAyanamsaIndex = ayanamsaIndex;
						// TransitKrantiSamya is recorded under header N6. The browser shows it as
						// table 5.
						UpdateTransitHeader(vdbRecDt, StartDateText.Text, vNxdbRecDt, EndDateText.Text, krantiRec, "N6");
					}

					if (EclipseCheck.IsChecked == true)
					{
						// The range is turned back into calendar dates so the loop below can step
						// through the years.
						vdate.NumToDateType(vdbRecDt);
						vEndDate.NumToDateType(vNxdbRecDt);
						double eclipseStart = 0;
						double eclipseEnd = 0;
						// Reused for every start and end read, parsed from the stored text
						// columns.
						DtType eclipseDate = default(DtType);
						TmType eclipseTime = default(TmType);
						int intpartialC = 0;
						// Starts one year before the start date, because the loop below adds a
						// year before its first query. The first query therefore uses the start
						// year itself.
						DateTime vsdate2 = new DateTime(vdate.Year, vdate.Month, vdate.Day).AddYears(-1);
						DataTable vdtbl1 = new DataTable();
						vdtbl1.Columns.AddRange(new DataColumn[]
						{
							new DataColumn("SNo", typeof(string)),
							new DataColumn("StartDate", typeof(double)),
							new DataColumn("Eclipse", typeof(string)),
							new DataColumn("Percent", typeof(int)),
							new DataColumn("EclipseType", typeof(string)),
							new DataColumn("EndDate", typeof(double)),
							new DataColumn("VisibleInIndia", typeof(string)),
							new DataColumn("VisibleIn", typeof(string)),
							new DataColumn("VisibleInH", typeof(string))
						});
						eclipseRec = 0;
						// One query per table for each calendar year from the start year to the
						// end year inclusive. Example: a 2020 to 2022 range runs three sun and
						// three moon queries.
						for (int x2hrc1 = vdate.Year; x2hrc1 <= vEndDate.Year; x2hrc1++)
						{
							vsdate2 = vsdate2.AddYears(1);
							// The LIKE pattern matches start dates whose text ends with the year.
							// This assumes the year is the last part of the stored date string.
							cmdStr = "Select * from [EclipseSun] where [Start_Date] like '%" + vsdate2.Year + "'";
							// Sun and moon eclipses come from separate tables and are merged into
							// vdtbl1 with a running eclipseRec number.
							DataTable dtbleclse = DBModule.GetDataTable(cmdStr, "LeoMaster", true);
							cmdStr = "Select * from [EclipseMoon] where [Start_Date] like '%" + vsdate2.Year + "'";
							DataTable dtbleclse1 = DBModule.GetDataTable(cmdStr, "LeoMaster", true);
							if (dtbleclse.Rows.Count > 0)
							{
								for (int ini2 = 0; ini2 < dtbleclse.Rows.Count; ini2++)
								{
									newRow = vdtbl1.NewRow();
									eclipseRec += 1;
									eclipseDate.StrToDtType(dtbleclse.Rows[ini2]["Start_Date"].ToString());
									eclipseTime.StrToTmType(dtbleclse.Rows[ini2]["Start_Time"].ToString());
									// The stored date and time are turned into the same day-number
									// scale as the range, so the filter below can compare them.
									eclipseStart = cmdMu.CalcDays(eclipseDate, eclipseTime);
									eclipseDate.StrToDtType(dtbleclse.Rows[ini2]["End_Date"].ToString());
									eclipseTime.StrToTmType(dtbleclse.Rows[ini2]["End_Time"].ToString());
									eclipseEnd = cmdMu.CalcDays(eclipseDate, eclipseTime);
									// Type-to-percent scale: Penumbral 10, Hybrid 30, Annular or
									// Total 100, Partial 50. Any other type keeps the percent from
									// the previous row. The EclipseNakshatra pass reads this value
									// through its "Percent>10" filter and its month count.
									if (dtbleclse.Rows[ini2]["Type"].ToString() == "Penumbral")
									{
										intpartialC = 10;
									}
									else if (dtbleclse.Rows[ini2]["Type"].ToString() == "Hybrid")
									{
										intpartialC = 30;
									}
									else if (dtbleclse.Rows[ini2]["Type"].ToString() == "Annular" || dtbleclse.Rows[ini2]["Type"].ToString() == "Total")
									{
										intpartialC = 100;
									}
									else if (dtbleclse.Rows[ini2]["Type"].ToString() == "Partial")
									{
										intpartialC = 50;
									}

									newRow["SNo"] = eclipseRec;
									// The StartDate column is a double, so the G17 text is parsed
									// back into an exact day number.
									newRow["StartDate"] = eclipseStart.ToString("G17");
									newRow["EndDate"] = eclipseEnd.ToString("G17");
									newRow["Eclipse"] = "Sun";
									newRow["Percent"] = intpartialC;
									newRow["EclipseType"] = dtbleclse.Rows[ini2]["Type"].ToString();
									// Stored as integer text, and later compared to 1 by the
									// nakshatra pass and the table 6 display.
									newRow["VisibleInIndia"] = Convert.ToInt32(dtbleclse.Rows[ini2]["VisibleInIndia"]);
									newRow["VisibleIn"] = dtbleclse.Rows[ini2]["Visible_Places"].ToString();
									newRow["VisibleInH"] = dtbleclse.Rows[ini2]["Visible_PlacesH"].ToString();
									vdtbl1.Rows.Add(newRow);
								}
							}

							if (dtbleclse1.Rows.Count > 0)
							{
								for (int ini2 = 0; ini2 < dtbleclse1.Rows.Count; ini2++)
								{
									// Moon rows follow the same steps as sun rows and continue the
									// same running number.
									newRow = vdtbl1.NewRow();
									eclipseRec += 1;
									eclipseDate.StrToDtType(dtbleclse1.Rows[ini2]["Start_Date"].ToString());
									eclipseTime.StrToTmType(dtbleclse1.Rows[ini2]["Start_Time"].ToString());
									eclipseStart = cmdMu.CalcDays(eclipseDate, eclipseTime);
									eclipseDate.StrToDtType(dtbleclse1.Rows[ini2]["End_Date"].ToString());
									eclipseTime.StrToTmType(dtbleclse1.Rows[ini2]["End_Time"].ToString());
									eclipseEnd = cmdMu.CalcDays(eclipseDate, eclipseTime);
									if (dtbleclse1.Rows[ini2]["Type"].ToString() == "Penumbral")
									{
										intpartialC = 10;
									}
									else if (dtbleclse1.Rows[ini2]["Type"].ToString() == "Hybrid")
									{
										intpartialC = 30;
									}
									else if (dtbleclse1.Rows[ini2]["Type"].ToString() == "Annular" || dtbleclse1.Rows[ini2]["Type"].ToString() == "Total")
									{
										intpartialC = 100;
									}
									else if (dtbleclse1.Rows[ini2]["Type"].ToString() == "Partial")
									{
										intpartialC = 50;
									}

									newRow["SNo"] = eclipseRec;
									newRow["StartDate"] = eclipseStart.ToString("G17");
									newRow["EndDate"] = eclipseEnd.ToString("G17");
									newRow["Eclipse"] = "Moon";
									newRow["Percent"] = intpartialC;
									newRow["EclipseType"] = dtbleclse1.Rows[ini2]["Type"].ToString();
									newRow["VisibleInIndia"] = Convert.ToInt32(dtbleclse1.Rows[ini2]["VisibleInIndia"]);
									newRow["VisibleIn"] = dtbleclse1.Rows[ini2]["Visible_Places"].ToString();
									newRow["VisibleInH"] = dtbleclse1.Rows[ini2]["Visible_PlacesH"].ToString();
									vdtbl1.Rows.Add(newRow);
								}
							}
						}

						// eclipseRec counts every row read for the years in the range, and this is
						// the count written to the N5 header row.
						EclipseCount.Content = eclipseRec.ToString();
						SetDefaultValue();
						vdate.NumToDateType(vCurDate);
						EclipseDate.Content = vdate.DateToStr();

						x2str = "TransitMasterEclipse";
						DBModule.GetExecuteNonQuery("Delete from " + x2str, "LeoMaster", true);
						// Keeps only eclipses starting at or after the start date, in start order.
						// The start and end text boxes are then replaced by the first eclipse's
						// start and the last eclipse's end. This indexing needs at least one
						// eclipse in range.
						DataRow[] drw = vdtbl1.Select("StartDate>=" + vdbRecDt, "StartDate ASC");
						// vdbRecDt and vNxdbRecDt are replaced here, so the N5, N7 and N8 header
						// rows written after this point record the eclipse span.
						vdbRecDt = Convert.ToDouble(drw[0]["StartDate"]);
						vdate.NumToDateType(vdbRecDt);
						StartDateText.Text = vdate.DateToStr();
						vNxdbRecDt = Convert.ToDouble(drw[drw.Length - 1]["EndDate"]);
						vdate.NumToDateType(vNxdbRecDt);
						EndDateText.Text = vdate.DateToStr();

						// Parameterized insert with nine values, in the column order of
						// TransitMasterEclipse.
						string[] xx2prmnm1 = new string[9];
						xx2prmnm1[0] = "@p1";
						xx2prmnm1[1] = "@p2";
						xx2prmnm1[2] = "@p3";
						xx2prmnm1[3] = "@p4";
						xx2prmnm1[4] = "@p5";
						xx2prmnm1[5] = "@p6";
						xx2prmnm1[6] = "@p7";
						xx2prmnm1[7] = "@p8";
						xx2prmnm1[8] = "@p9";
						object[] prmval = new object[9];
						cmdStr = "Insert into " + x2str + " values(@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9)";
						for (int ini2 = 0; ini2 < drw.Length; ini2++)
						{
							prmval[0] = ini2 + 1;
							prmval[1] = drw[ini2]["StartDate"];
							prmval[2] = drw[ini2]["EndDate"];
							prmval[3] = drw[ini2]["Percent"];
							prmval[4] = drw[ini2]["EclipseType"];
							prmval[5] = drw[ini2]["Eclipse"];
							prmval[6] = drw[ini2]["VisibleIn"];
							prmval[7] = drw[ini2]["VisibleInH"];
							prmval[8] = drw[ini2]["VisibleInIndia"];
							// Rows are renumbered 1..n in start order here. The SNo built while
							// reading, which followed the sun-then-moon source order, is not
							// stored.
							DBModule.GetExecuteNonQuery(cmdStr, xx2prmnm1, prmval, "LeoMaster", true);
						}
						// Written with the narrowed range and the updated text boxes.
						UpdateTransitHeader(vdbRecDt, StartDateText.Text, vNxdbRecDt, EndDateText.Text, eclipseRec, "N5");
					}

					if (EclipseNakshatraCheck.IsChecked == true)
					{
						DataTable vdtbl1 = new DataTable();
						vdtbl1.Columns.AddRange(new DataColumn[]
						{
							new DataColumn("SNo", typeof(string)),
							new DataColumn("EclipseNo", typeof(int)),
							new DataColumn("RecNo", typeof(int)),
							new DataColumn("Nakshatra", typeof(int)),
							new DataColumn("StartDate", typeof(double)),
							new DataColumn("EndDate", typeof(double))
						});
						// Read from the database, not from the cached vDataSet, so the N1 count
						// written earlier in this same run is seen.
						cmdStr = "Select * from TransitHeader";
						// This step depends on the sun-transit table (N1) already being filled.
						// Its TotalRec bounds the forward scan below, and the scans read
						// TransitMasterRec1_2000 directly.
						DataRow[] drw2 = DBModule.GetDataTable(cmdStr, "LeoMaster", true).Select("FileType='N1'");
						// TotalRec of the sun-transit table. It is the last SNo of the forward
						// walk below.
						int intrec = Convert.ToInt32(drw2[0]["TotalRec"]);
						eclipseNakRec = 0;
						// Only eclipses with percent above 10 that are marked visible in India are
						// used. Penumbral eclipses (10) are therefore never included.
						cmdStr = "Select * from TransitMasterEclipse where Percent>10 and VisibleInIndia=1 order by SNo";
						DataTable dtbleclse = DBModule.GetDataTable(cmdStr, "LeoMaster", true);
						double v1 = 0;
						double v2db = 0;
						DataTable dtbleclse1 = new DataTable();
						DataTable oneRec;
						string[] arr1 = null;
						int nakshatra = 0;
						int moonValue = 0;
						// Three tables keyed by position 0 to nakCount - 1: dichrt holds the
						// nakshatra, dichrt1 the matched SNo, and dichrt2 the raw moon value.
						Hashtable dichrt = new Hashtable();
						Hashtable dichrt1 = new Hashtable();
						Hashtable dichrt2 = new Hashtable();
						int nakCount = 0;
						int months = 0;
						int recNo = 0;
						for (int intcnt = 0; intcnt < dtbleclse.Rows.Count; intcnt++)
						{
							nakCount = 0;
							dichrt = new Hashtable();
							dichrt1 = new Hashtable();
							dichrt2 = new Hashtable();
							// Range of this eclipse, from the stored start and end day numbers.
							v1 = Convert.ToDouble(dtbleclse.Rows[intcnt]["StartDate"]);
							v2db = Convert.ToDouble(dtbleclse.Rows[intcnt]["EndDate"]);
							// Sun-transit rows inside the eclipse, in SNo order, so the nakshatras
							// are collected in time order.
							cmdStr = "Select * from TransitMasterRec1_2000  where Date>=" + v1 + "  and Date<=" + v2db + " Order By Sno";
							dtbleclse1 = DBModule.GetDataTable(cmdStr, "LeoMaster", true);
							for (int ini3 = 0; ini3 < dtbleclse1.Rows.Count; ini3++)
							{
								// The Value field is split by position. Field 1 is the packed moon
								// value written by the sun-transit pass.
								arr1 = dtbleclse1.Rows[ini3]["Value"].ToString().Split(',');
								moonValue = Convert.ToInt32(arr1[1]);
								vRasiIndex = (byte)(moonValue / 3);
								// Packed moon value to nakshatra, with rasi = value / 3 and
								// nakshatra = value - rasi + rasi / 4. Example: 10 gives rasi 3
								// and nakshatra 7. Example: 13 gives rasi 4 and nakshatra 10.
								nakshatra = (byte)(moonValue - vRasiIndex + vRasiIndex / 4);
								// Records each distinct nakshatra the moon passes through during
								// the eclipse, in order. It stores the row SNo and the raw moon
								// value for each. A repeated consecutive nakshatra is skipped.
								if (nakCount == 0 || Convert.ToInt32(dichrt[nakCount - 1]) != nakshatra)
								{
									dichrt.Add(nakCount, nakshatra);
									// The first SNo seen for this nakshatra. The window queries
									// below may replace it with a later matching row.
									dichrt1.Add(nakCount, Convert.ToInt32(dtbleclse1.Rows[ini3]["SNo"]));
									dichrt2.Add(nakCount, moonValue);
									nakCount += 1;
								}
							}
							// Number of follow-up windows grows with eclipse strength. Examples:
							// 100 gives 6, 50 gives 3, 30 gives 2. The loop runs months+1 times,
							// because index 0 is the eclipse itself.
							months = Convert.ToInt32(dtbleclse.Rows[intcnt]["Percent"]) / 20 + 1;
							vdate.NumToDateType(v1);
							// Midnight of the eclipse start day. The window ends are computed from
							// it.
							DateTime vsdate2 = new DateTime(vdate.Year, vdate.Month, vdate.Day);
							for (int ini1 = 0; ini1 <= months; ini1++)
							{
								// AddMonths is applied to the already moved date, so the offsets
								// add up to 0, 1, 3, 6, 10 ... months after the eclipse.
								vsdate2 = vsdate2.AddMonths(ini1);
								if (ini1 > 0)
								{
									// Each window after the first begins where the previous one
									// ended and ends at midnight of the shifted date.
									v1 = v2db;
									vtime.Hour = 0;
									vtime.Minute = 0;
									vtime.Second = 0;
									vdbdate.Day = vsdate2.Day;
									vdbdate.Month = vsdate2.Month;
									vdbdate.Year = vsdate2.Year;
									v2db = cmdMu.CalcDays(vdbdate, vtime);
								}
								// Only rows whose value contains the last nakshatra's raw moon
								// value are fetched. The loop below then records the latest
								// matching SNo for each nakshatra whose moon value equals it.
								cmdStr = "Select * from TransitMasterRec1_2000  where Date>=" + v1 + " and Date<=" + v2db + " and value like '%," + Convert.ToInt32(dichrt2[nakCount - 1]) + ",%' Order By Sno";
								dtbleclse1 = DBModule.GetDataTable(cmdStr, "LeoMaster", true);
								for (int ini2a = 0; ini2a < dtbleclse1.Rows.Count; ini2a++)
								{
									arr1 = dtbleclse1.Rows[ini2a]["Value"].ToString().Split(',');
									moonValue = Convert.ToInt32(arr1[1]);
									for (int y = 0; y < nakCount; y++)
									{
										if (Convert.ToInt32(dichrt2[y]) == moonValue)
										{
											// dichrt1 is never reset between windows, so each
											// window keeps the latest matching SNo found so far,
											// and the start and end walks begin from it.
											dichrt1[y] = Convert.ToInt32(dtbleclse1.Rows[ini2a]["SNo"]);
										}
									}
								}
								// One row is written for every nakshatra in every window, so each
								// eclipse gives nakCount times (months + 1) rows.
								for (int y = 0; y < nakCount; y++)
								{
									newRow = vdtbl1.NewRow();
									// The backward walk begins one row before the matched SNo.
									recNo = Convert.ToInt32(dichrt1[y]) - 1;
									bool foundStart = false;
									// Walks back from the row before the matched one until the
									// nakshatra differs. That earlier row's date is taken as the
									// start. If no such row is found before SNo 1, the first row's
									// date is used.
									while (true)
									{
										cmdStr = "Select * from TransitMasterRec1_2000  where Sno=" + recNo + " Order By Sno";
										oneRec = DBModule.GetDataTable(cmdStr, "LeoMaster", true);
										// The walk reads one row per query, so it costs one
										// database call for each step.
										arr1 = oneRec.Rows[0]["Value"].ToString().Split(',');
										moonValue = Convert.ToInt32(arr1[1]);
										vRasiIndex = (byte)(moonValue / 3);
										nakshatra = (byte)(moonValue - vRasiIndex + vRasiIndex / 4);
										if (nakshatra != Convert.ToInt32(dichrt[y]))
										{
											v1 = Convert.ToDouble(oneRec.Rows[0]["Date"]);
											foundStart = true;
											break;
										}
										if (recNo <= 1)
										{
											break;
										}
										recNo -= 1;
									}
									if (!foundStart)
									{
										cmdStr = "Select * from TransitMasterRec1_2000  where Sno=1 Order By Sno";
										oneRec = DBModule.GetDataTable(cmdStr, "LeoMaster", true);
										v1 = Convert.ToDouble(oneRec.Rows[0]["Date"]);
									}

									// The forward walk begins one row after the matched SNo.
									recNo = Convert.ToInt32(dichrt1[y]) + 1;
									bool foundEnd = false;
									// Walks forward until the nakshatra differs, and takes the
									// date of the row just before it as the end. The walk is
									// bounded by TotalRec - 1, and on reaching it the last row's
									// date is used.
									while (true)
									{
										cmdStr = "Select * from TransitMasterRec1_2000  where Sno=" + recNo + " Order By Sno";
										oneRec = DBModule.GetDataTable(cmdStr, "LeoMaster", true);
										arr1 = oneRec.Rows[0]["Value"].ToString().Split(',');
										moonValue = Convert.ToInt32(arr1[1]);
										vRasiIndex = (byte)(moonValue / 3);
										nakshatra = (byte)(moonValue - vRasiIndex + vRasiIndex / 4);
										if (nakshatra != Convert.ToInt32(dichrt[y]))
										{
											cmdStr = "Select * from TransitMasterRec1_2000  where Sno=" + (recNo - 1) + " Order By Sno";
											oneRec = DBModule.GetDataTable(cmdStr, "LeoMaster", true);
											v2db = Convert.ToDouble(oneRec.Rows[0]["Date"]);
											foundEnd = true;
											break;
										}
										if (recNo >= intrec - 1)
										{
											break;
										}
										recNo += 1;
									}
									if (!foundEnd)
									{
										cmdStr = "Select * from TransitMasterRec1_2000  where Sno=" + intrec + " Order By Sno";
										oneRec = DBModule.GetDataTable(cmdStr, "LeoMaster", true);
										v2db = Convert.ToDouble(oneRec.Rows[0]["Date"]);
									}

									eclipseNakRec += 1;
									newRow["SNo"] = eclipseNakRec;
									newRow["EclipseNo"] = Convert.ToInt32(dtbleclse.Rows[intcnt]["SNo"]);
									// RecNo is the window number, 1 for the eclipse itself.
									newRow["RecNo"] = ini1 + 1;
									newRow["Nakshatra"] = Convert.ToInt32(dichrt[y]);
									newRow["StartDate"] = v1;
									newRow["EndDate"] = v2db;
									vdtbl1.Rows.Add(newRow);
								}
							}
						}

						// Final count, shown with the date last held in vCurDate.
						EclipseNakshatraCount.Content = eclipseNakRec.ToString();
						SetDefaultValue();
						vdate.NumToDateType(vCurDate);
						EclipseNakshatraDate.Content = vdate.DateToStr();

						x2str = "TransitEclipseNakshatra";
						DBModule.GetExecuteNonQuery("Delete from " + x2str, "LeoMaster", true);
						// Sorted by eclipse, then nakshatra, then window, before renumbering. SNo
						// in the stored table therefore follows that order, not the order of
						// creation.
						DataRow[] drw = vdtbl1.Select("SNo>=1", "EclipseNo ASC,Nakshatra ASC,RecNo ASC");
						string[] xx2prmnm1 = new string[8];
						xx2prmnm1[0] = "@p1";
						xx2prmnm1[1] = "@p2";
						// Only six parameter names are filled, matching the six values in the
						// insert.
						xx2prmnm1[2] = "@p3";
						xx2prmnm1[3] = "@p4";
						xx2prmnm1[4] = "@p5";
						xx2prmnm1[5] = "@p6";
						object[] prmval = new object[8];
						// Parameterized insert with six values, in the column order of
						// TransitEclipseNakshatra.
						cmdStr = "Insert into " + x2str + " values(@p1,@p2,@p3,@p4,@p5,@p6)";
						for (int x2hrc1 = 0; x2hrc1 < drw.Length; x2hrc1++)
						{
							prmval[0] = x2hrc1 + 1;
							prmval[1] = drw[x2hrc1]["EclipseNo"];
							prmval[2] = drw[x2hrc1]["RecNo"];
							prmval[3] = drw[x2hrc1]["Nakshatra"];
							prmval[4] = drw[x2hrc1]["StartDate"];
							prmval[5] = drw[x2hrc1]["EndDate"];
							DBModule.GetExecuteNonQuery(cmdStr, xx2prmnm1, prmval, "LeoMaster", true);
						}

						// Written with the range the eclipse pass may have changed earlier in this
						// run.
						UpdateTransitHeader(vdbRecDt, StartDateText.Text, vNxdbRecDt, EndDateText.Text, eclipseNakRec, "N7");
					}

					if (JupiterLeoCheck.IsChecked == true)
					{
						DataTable vdtbl1 = new DataTable();
						vdtbl1.Columns.AddRange(new DataColumn[]
						{
							new DataColumn("SNo", typeof(string)),
							new DataColumn("StartDate", typeof(double)),
							new DataColumn("EndDate", typeof(double))
						});
						vCurDate = vdbRecDt;
						// Filled by GetInitPlnRasi with span start and end dates, keyed 0 to Count
						// - 1.
						Hashtable dichrt = null;
						Hashtable dichrt1 = null;
						double v1 = 0;
						double v2db = 0;
						byte rasiNo = 0;
						vCurDate -= 0.1;
						// Planet selector passed to GetInitPlnRasi for every search in this pass.
						vCalcType = 5;
						vCurDate += 0.1;
						while (vCurDate < vNxdbRecDt)
						{
							// Fills dichrt and dichrt1 with matching start and end dates of spans
							// from vCurDate onward. At least one entry is needed, because line
							// 1471 reads the last one.
							cmdMu.GetInitPlnRasi(vCurDate, (int)vCalcType, ref dichrt, ref dichrt1, ref v1, ref v2db, ref rasiNo);
							SetDefaultValue();
							// Every span found in this search becomes a row, numbered on from
							// earlier searches.
							for (int x2hrco = 0; x2hrco < dichrt.Count; x2hrco++)
							{
								jupiterRec += 1;
								newRow = vdtbl1.NewRow();
								newRow["SNo"] = jupiterRec;
								newRow["StartDate"] = Convert.ToDouble(dichrt[x2hrco]);
								newRow["EndDate"] = Convert.ToDouble(dichrt1[x2hrco]);
								vdtbl1.Rows.Add(newRow);
							}
							// The next search begins 4015 days after the last start found.
							vCurDate = Convert.ToDouble(dichrt[dichrt.Count - 1]) + 4015d;
						}
						// Final count, shown with the date of the next search start.
						JupiterLeoCount.Content = jupiterRec.ToString();
						SetDefaultValue();
						vdate.NumToDateType(vCurDate);
						JupiterLeoDate.Content = vdate.DateToStr();

						x2str = "TransitJupiterInLeoSign";
						DBModule.GetExecuteNonQuery("Delete from " + x2str, "LeoMaster", true);
						// Every buffered row, in the order the rows were added.
						DataRow[] drw = vdtbl1.Select("SNo>=1");
						string[] xx2prmnm1 = new string[3];
						xx2prmnm1[0] = "@p1";
						xx2prmnm1[1] = "@p2";
						xx2prmnm1[2] = "@p3";
						object[] prmval = new object[8];
						// Parameterized insert of the position number and the start and end day
						// numbers.
						cmdStr = "Insert into " + x2str + " values(@p1,@p2,@p3)";
						for (int ini2 = 0; ini2 < drw.Length; ini2++)
						{
							prmval[0] = ini2 + 1;
							prmval[1] = drw[ini2]["StartDate"];
							prmval[2] = drw[ini2]["EndDate"];
							DBModule.GetExecuteNonQuery(cmdStr, xx2prmnm1, prmval, "LeoMaster", true);
						}

						UpdateTransitHeader(vdbRecDt, StartDateText.Text, vNxdbRecDt, EndDateText.Text, jupiterRec, "N8");
					}

					// The log is closed only after every checked pass has finished writing.
					sw.Close();
					oSw.Stop();
				}

				// The elapsed time is shown as hours, minutes and seconds.
				TimeSpan es = oSw.Elapsed;
				System.Windows.MessageBox.Show("File Created in " + es.Hours + " hrs. " + es.Minutes + " min. " + es.Seconds + " sec.");
			}
			catch (Exception Err)
			{
				// Tables finished before the failure keep their new rows. The table being written
				// may be left empty or partly filled, because each Delete runs before its inserts.
				System.Windows.MessageBox.Show(Err.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
				System.Windows.Input.Mouse.OverrideCursor = null;
				// The log writer is closed so the file is released even when a pass fails.
				if (sw != null)
				{
					sw.Close();
				}
			}
		}

		/// <summary>
		/// Stores the range and record count for one table type in TransitHeader. The dates are
		/// passed as text, converted with ToString().
		/// </summary>
		private static void UpdateTransitHeader(double startDate, string startDateStr, double endDate, string endDateStr, int totalRec, string fileType)
		{
			// Updates the existing row for fileType. If no TransitHeader row has that FileType,
			// the update changes nothing.
			string cmdStr = "Update TransitHeader set StartDate=@p1,StartDateStr=@p2,EndDate=@p3,EndDateStr=@p4,TotalRec=@p5 where FileType=@p6";
			string[] prmnm = new string[] { "@p1", "@p2", "@p3", "@p4", "@p5", "@p6" };
			// The day numbers are stored as text through the default ToString, with the two date
			// strings and the count.
			object[] prmval = new object[] { startDate.ToString(), startDateStr, endDate.ToString(), endDateStr, totalRec, fileType };
			DBModule.GetExecuteNonQuery(cmdStr, prmnm, prmval, "LeoMaster", true);
		}

		/// <summary>
		/// Advances to the next table, reads its count from the cached header, checks its box and
		/// loads its range, then draws the first page.
		/// </summary>
		private void TableButton_Click(object sender, RoutedEventArgs e)
		{
			DataRow[] x2dtrw = null;
			// The button cycles tables 1..8 and back to 1. Table 5 reads header N6 (Kranti Samya)
			// and table 6 reads N5 (eclipse), matching the order used in DisplayRecords and
			// DBRecord_Display2.
			switch (vTableNo)
			{
				case 1:
					vTableNo = 2;
					vPageSize = 20;
					// Read from the cached vDataSet, so counts written by a create run in this
					// session are not used for paging.
					x2dtrw = vDataSet.Tables[0].Select("FileType='N2'");
					vRecDBeToCrt = Convert.ToInt32(x2dtrw[0]["TotalRec"].ToString());
					SelectFileN2();
					break;

				case 2:
					vTableNo = 3;
					vPageSize = 20;
					x2dtrw = vDataSet.Tables[0].Select("FileType='N3'");
					vRecDBeToCrt = Convert.ToInt32(x2dtrw[0]["TotalRec"].ToString());
					SelectFileN3();
					break;

				case 3:
					vTableNo = 4;
					x2dtrw = vDataSet.Tables[0].Select("FileType='N4'");
					vRecDBeToCrt = Convert.ToInt32(x2dtrw[0]["TotalRec"].ToString());
					vPageSize = 20;
					SelectFileN4();
					break;

				case 4:
					vTableNo = 5;
					x2dtrw = vDataSet.Tables[0].Select("FileType='N6'");
					vRecDBeToCrt = Convert.ToInt32(x2dtrw[0]["TotalRec"].ToString());
					vPageSize = 20;
					SelectFileN6();
					break;

				case 5:
					vTableNo = 6;
					x2dtrw = vDataSet.Tables[0].Select("FileType='N5'");
					vRecDBeToCrt = Convert.ToInt32(x2dtrw[0]["TotalRec"].ToString());
					vPageSize = 20;
					SelectFileN5();
					break;

				case 6:
					vTableNo = 7;
					x2dtrw = vDataSet.Tables[0].Select("FileType='N7'");
					vRecDBeToCrt = Convert.ToInt32(x2dtrw[0]["TotalRec"].ToString());
					vPageSize = 20;
					SelectFileN7();
					break;

				case 7:
					vTableNo = 8;
					x2dtrw = vDataSet.Tables[0].Select("FileType='N8'");
					vRecDBeToCrt = Convert.ToInt32(x2dtrw[0]["TotalRec"].ToString());
					vPageSize = 20;
					SelectFileN8();
					break;

				default:
					vTableNo = 1;
					x2dtrw = vDataSet.Tables[0].Select("FileType='N1'");
					vRecDBeToCrt = Convert.ToInt32(x2dtrw[0]["TotalRec"].ToString());
					vPageSize = 20;
					SelectFileN1();
					break;
			}
			// The table number is passed on so the button shows the name of the table now
			// displayed.
			Labels_Buttons2(vTableNo);
			// Every table switch restarts at the first page.
			Celcount = 0;
			// Draws the first page of the newly chosen table.
			DisplayRecords();
		}

		private void ShowButton_Click(object sender, RoutedEventArgs e)
		{
			// Hides the progress date labels, which are only shown while records are being
			// created.
			SetDateLabelsVisibility(Visibility.Collapsed);
			// TableButton_Click advances vTableNo, so each press moves on to the next table. The
			// first call, with vTableNo 0, shows table 1.
			TableButton_Click(sender, e);
		}

		private void ShowButton_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
		{
		}

		/// <summary>
		/// Sets the default zone, reads the header rows, and fills every count from them. The
		/// sun-transit table (N1) is preselected, and the page is then shown through
		/// ShowButton_Click. Each header row N1..N8 must exist.
		/// </summary>
		private void LoadForm()
		{
			// A new active setting replaces any existing one before dates are converted.
			SetClass activeSet = new SetClass();
			activeSet.dZone = 82.5;
			GlobalFunction.ActiveSet = activeSet;
			SetDateLabelsVisibility(Visibility.Collapsed);
			// The header cache must be loaded before the Select calls below read it.
			LoadTransitHeader();

			DataRow[] drw = vDataSet.Tables[0].Select("FileType='N1'");
			SunTransitCount.Content = drw[0]["TotalRec"].ToString();
			SunTransitCheck.IsChecked = true;
			SetDefaultValue();
			// The stored start day number is turned into a calendar date for the pickers.
			vdate.NumToDateType(Convert.ToDouble(drw[0]["StartDate"].ToString()));
			vDtSelDate = new DateTime(vdate.Year, vdate.Month, vdate.Day);
			StartDatePicker.SelectedDate = vDtSelDate;
			// vDateFlag is raised so that setting the navigation picker does not trigger a record
			// lookup before the table is chosen.
			vDateFlag = true;
			StartDateInputPicker.SelectedDate = vDtSelDate;
			vDateFlag = false;
			SetDefaultValue();
			vdate.NumToDateType(Convert.ToDouble(drw[0]["EndDate"].ToString()));
			vDtSelDate = new DateTime(vdate.Year, vdate.Month, vdate.Day);
			EndDatePicker.SelectedDate = vDtSelDate;

			drw = vDataSet.Tables[0].Select("FileType='N2'");
			SunDegreeCount.Content = drw[0]["TotalRec"].ToString();
			// Only table 1 starts checked. The other counts are shown with their boxes cleared.
			SunDegreeCheck.IsChecked = false;

			drw = vDataSet.Tables[0].Select("FileType='N3'");
			PlanetCount.Content = drw[0]["TotalRec"].ToString();
			PlanetCheck.IsChecked = false;

			drw = vDataSet.Tables[0].Select("FileType='N4'");
			MoonDegreeCount.Content = drw[0]["TotalRec"].ToString();
			MoonDegreeCheck.IsChecked = false;

			drw = vDataSet.Tables[0].Select("FileType='N5'");
			EclipseCount.Content = drw[0]["TotalRec"].ToString();
			EclipseCheck.IsChecked = false;

			drw = vDataSet.Tables[0].Select("FileType='N6'");
			KrantiSamyaCount.Content = drw[0]["TotalRec"].ToString();
			KrantiSamyaCheck.IsChecked = false;

			drw = vDataSet.Tables[0].Select("FileType='N7'");
			EclipseNakshatraCount.Content = drw[0]["TotalRec"].ToString();
			EclipseNakshatraCheck.IsChecked = false;

			drw = vDataSet.Tables[0].Select("FileType='N8'");
			JupiterLeoCount.Content = drw[0]["TotalRec"].ToString();
			JupiterLeoCheck.IsChecked = false;

			ShowButton_Click(null, null);
		}

		/// <summary>
		/// Makes N1 the only checked table and loads its stored range into the date pickers.
		/// SelectFileN2..N8 repeat this for their own header row.
		/// </summary>
		private void SelectFileN1()
		{
			// Read from the database rather than from vDataSet, so the count label shows the
			// latest stored value. The paging limit still comes from the cached copy.
			DataTable drw;
			SetClass activeSet = new SetClass();
			activeSet.dZone = 82.5;
			GlobalFunction.ActiveSet = activeSet;
			drw = DBModule.GetDataTable("select * from TransitHeader Where FileType='N1'", "LeoMaster", true);
			SunTransitCount.Content = drw.Rows[0]["TotalRec"].ToString();
			SetDateLabelsVisibility(Visibility.Collapsed);
			// Exactly one box is checked, so a create run started next rebuilds only this table.
			SunTransitCheck.IsChecked = true;
			SunDegreeCheck.IsChecked = false;
			PlanetCheck.IsChecked = false;
			MoonDegreeCheck.IsChecked = false;
			KrantiSamyaCheck.IsChecked = false;
			EclipseCheck.IsChecked = false;
			EclipseNakshatraCheck.IsChecked = false;
			JupiterLeoCheck.IsChecked = false;
			SetDefaultValue();
			vdate.NumToDateType(Convert.ToDouble(drw.Rows[0]["StartDate"].ToString()));
			vDtSelDate = new DateTime(vdate.Year, vdate.Month, vdate.Day);
			// The create step reads its range from these pickers, so they are loaded with this
			// table's stored range.
			StartDatePicker.SelectedDate = vDtSelDate;
			vDateFlag = true;
			StartDateInputPicker.SelectedDate = vDtSelDate;
			vDateFlag = false;
			SetDefaultValue();
			vdate.NumToDateType(Convert.ToDouble(drw.Rows[0]["EndDate"].ToString()));
			vDtSelDate = new DateTime(vdate.Year, vdate.Month, vdate.Day);
			EndDatePicker.SelectedDate = vDtSelDate;
		}

		/// <summary>
		/// Same steps as SelectFileN1, for header N2 and the sun degree box.
		/// </summary>
		private void SelectFileN2()
		{
			DataTable drw;
			SetClass activeSet = new SetClass();
			activeSet.dZone = 82.5;
			GlobalFunction.ActiveSet = activeSet;
			drw = DBModule.GetDataTable("select * from TransitHeader Where FileType='N2'", "LeoMaster", true);
			SunDegreeCount.Content = drw.Rows[0]["TotalRec"].ToString();
			SetDateLabelsVisibility(Visibility.Collapsed);
			SunTransitCheck.IsChecked = false;
			SunDegreeCheck.IsChecked = true;
			PlanetCheck.IsChecked = false;
			MoonDegreeCheck.IsChecked = false;
			KrantiSamyaCheck.IsChecked = false;
			EclipseCheck.IsChecked = false;
			EclipseNakshatraCheck.IsChecked = false;
			JupiterLeoCheck.IsChecked = false;
			SetDefaultValue();
			vdate.NumToDateType(Convert.ToDouble(drw.Rows[0]["StartDate"].ToString()));
			vDtSelDate = new DateTime(vdate.Year, vdate.Month, vdate.Day);
			StartDatePicker.SelectedDate = vDtSelDate;
			vDateFlag = true;
			StartDateInputPicker.SelectedDate = vDtSelDate;
			vDateFlag = false;
			SetDefaultValue();
			vdate.NumToDateType(Convert.ToDouble(drw.Rows[0]["EndDate"].ToString()));
			vDtSelDate = new DateTime(vdate.Year, vdate.Month, vdate.Day);
			EndDatePicker.SelectedDate = vDtSelDate;
		}

		/// <summary>
		/// Same steps as SelectFileN1, for header N3 and the planet box.
		/// </summary>
		private void SelectFileN3()
		{
			DataTable drw;
			SetClass activeSet = new SetClass();
			activeSet.dZone = 82.5;
			GlobalFunction.ActiveSet = activeSet;
			drw = DBModule.GetDataTable("select * from TransitHeader Where FileType='N3'", "LeoMaster", true);
			PlanetCount.Content = drw.Rows[0]["TotalRec"].ToString();
			SetDateLabelsVisibility(Visibility.Collapsed);
			SunTransitCheck.IsChecked = false;
			SunDegreeCheck.IsChecked = false;
			PlanetCheck.IsChecked = true;
			MoonDegreeCheck.IsChecked = false;
			KrantiSamyaCheck.IsChecked = false;
			EclipseCheck.IsChecked = false;
			EclipseNakshatraCheck.IsChecked = false;
			JupiterLeoCheck.IsChecked = false;
			SetDefaultValue();
			vdate.NumToDateType(Convert.ToDouble(drw.Rows[0]["StartDate"].ToString()));
			vDtSelDate = new DateTime(vdate.Year, vdate.Month, vdate.Day);
			StartDatePicker.SelectedDate = vDtSelDate;
			vDateFlag = true;
			StartDateInputPicker.SelectedDate = vDtSelDate;
			vDateFlag = false;
			SetDefaultValue();
			vdate.NumToDateType(Convert.ToDouble(drw.Rows[0]["EndDate"].ToString()));
			vDtSelDate = new DateTime(vdate.Year, vdate.Month, vdate.Day);
			EndDatePicker.SelectedDate = vDtSelDate;
		}

		/// <summary>
		/// Same steps as SelectFileN1, for header N4 and the Sun Sayan box.
		/// </summary>
		private void SelectFileN4()
		{
			DataTable drw;
			SetClass activeSet = new SetClass();
			activeSet.dZone = 82.5;
			GlobalFunction.ActiveSet = activeSet;
			drw = DBModule.GetDataTable("select * from TransitHeader Where FileType='N4'", "LeoMaster", true);
			MoonDegreeCount.Content = drw.Rows[0]["TotalRec"].ToString();
			SetDateLabelsVisibility(Visibility.Collapsed);
			SunTransitCheck.IsChecked = false;
			SunDegreeCheck.IsChecked = false;
			PlanetCheck.IsChecked = false;
			MoonDegreeCheck.IsChecked = true;
			KrantiSamyaCheck.IsChecked = false;
			EclipseCheck.IsChecked = false;
			EclipseNakshatraCheck.IsChecked = false;
			JupiterLeoCheck.IsChecked = false;
			SetDefaultValue();
			vdate.NumToDateType(Convert.ToDouble(drw.Rows[0]["StartDate"].ToString()));
			vDtSelDate = new DateTime(vdate.Year, vdate.Month, vdate.Day);
			StartDatePicker.SelectedDate = vDtSelDate;
			vDateFlag = true;
			StartDateInputPicker.SelectedDate = vDtSelDate;
			vDateFlag = false;
			SetDefaultValue();
			vdate.NumToDateType(Convert.ToDouble(drw.Rows[0]["EndDate"].ToString()));
			vDtSelDate = new DateTime(vdate.Year, vdate.Month, vdate.Day);
			EndDatePicker.SelectedDate = vDtSelDate;
		}

		/// <summary>
		/// Same steps as SelectFileN1, for header N5 and the eclipse box.
		/// </summary>
		private void SelectFileN5()
		{
			DataTable drw;
			SetClass activeSet = new SetClass();
			activeSet.dZone = 82.5;
			GlobalFunction.ActiveSet = activeSet;
			drw = DBModule.GetDataTable("select * from TransitHeader Where FileType='N5'", "LeoMaster", true);
			EclipseCount.Content = drw.Rows[0]["TotalRec"].ToString();
			SetDateLabelsVisibility(Visibility.Collapsed);
			SunTransitCheck.IsChecked = false;
			SunDegreeCheck.IsChecked = false;
			PlanetCheck.IsChecked = false;
			MoonDegreeCheck.IsChecked = false;
			KrantiSamyaCheck.IsChecked = false;
			EclipseCheck.IsChecked = true;
			EclipseNakshatraCheck.IsChecked = false;
			JupiterLeoCheck.IsChecked = false;
			SetDefaultValue();
			vdate.NumToDateType(Convert.ToDouble(drw.Rows[0]["StartDate"].ToString()));
			vDtSelDate = new DateTime(vdate.Year, vdate.Month, vdate.Day);
			StartDatePicker.SelectedDate = vDtSelDate;
			vDateFlag = true;
			StartDateInputPicker.SelectedDate = vDtSelDate;
			vDateFlag = false;
			SetDefaultValue();
			vdate.NumToDateType(Convert.ToDouble(drw.Rows[0]["EndDate"].ToString()));
			vDtSelDate = new DateTime(vdate.Year, vdate.Month, vdate.Day);
			EndDatePicker.SelectedDate = vDtSelDate;
		}

		/// <summary>
		/// Same steps as SelectFileN1, for header N6 and the Kranti Samya box.
		/// </summary>
		private void SelectFileN6()
		{
			DataTable drw;
			SetClass activeSet = new SetClass();
			activeSet.dZone = 82.5;
			GlobalFunction.ActiveSet = activeSet;
			drw = DBModule.GetDataTable("select * from TransitHeader Where FileType='N6'", "LeoMaster", true);
			KrantiSamyaCount.Content = drw.Rows[0]["TotalRec"].ToString();
			SetDateLabelsVisibility(Visibility.Collapsed);
			SunTransitCheck.IsChecked = false;
			SunDegreeCheck.IsChecked = false;
			PlanetCheck.IsChecked = false;
			MoonDegreeCheck.IsChecked = false;
			KrantiSamyaCheck.IsChecked = true;
			EclipseCheck.IsChecked = false;
			EclipseNakshatraCheck.IsChecked = false;
			JupiterLeoCheck.IsChecked = false;
			SetDefaultValue();
			vdate.NumToDateType(Convert.ToDouble(drw.Rows[0]["StartDate"].ToString()));
			vDtSelDate = new DateTime(vdate.Year, vdate.Month, vdate.Day);
			StartDatePicker.SelectedDate = vDtSelDate;
			vDateFlag = true;
			StartDateInputPicker.SelectedDate = vDtSelDate;
			vDateFlag = false;
			SetDefaultValue();
			vdate.NumToDateType(Convert.ToDouble(drw.Rows[0]["EndDate"].ToString()));
			vDtSelDate = new DateTime(vdate.Year, vdate.Month, vdate.Day);
			EndDatePicker.SelectedDate = vDtSelDate;
		}

		/// <summary>
		/// Same steps as SelectFileN1, for header N7 and the eclipse nakshatra box.
		/// </summary>
		private void SelectFileN7()
		{
			DataTable drw;
			SetClass activeSet = new SetClass();
			activeSet.dZone = 82.5;
			GlobalFunction.ActiveSet = activeSet;
			drw = DBModule.GetDataTable("select * from TransitHeader Where FileType='N7'", "LeoMaster", true);
			EclipseNakshatraCount.Content = drw.Rows[0]["TotalRec"].ToString();
			SetDateLabelsVisibility(Visibility.Collapsed);
			SunTransitCheck.IsChecked = false;
			SunDegreeCheck.IsChecked = false;
			PlanetCheck.IsChecked = false;
			MoonDegreeCheck.IsChecked = false;
			KrantiSamyaCheck.IsChecked = false;
			EclipseCheck.IsChecked = false;
			EclipseNakshatraCheck.IsChecked = true;
			JupiterLeoCheck.IsChecked = false;
			SetDefaultValue();
			vdate.NumToDateType(Convert.ToDouble(drw.Rows[0]["StartDate"].ToString()));
			vDtSelDate = new DateTime(vdate.Year, vdate.Month, vdate.Day);
			StartDatePicker.SelectedDate = vDtSelDate;
			vDateFlag = true;
			StartDateInputPicker.SelectedDate = vDtSelDate;
			vDateFlag = false;
			SetDefaultValue();
			vdate.NumToDateType(Convert.ToDouble(drw.Rows[0]["EndDate"].ToString()));
			vDtSelDate = new DateTime(vdate.Year, vdate.Month, vdate.Day);
			EndDatePicker.SelectedDate = vDtSelDate;
		}

		/// <summary>
		/// Same steps as SelectFileN1, for header N8 and the Jupiter box.
		/// </summary>
		private void SelectFileN8()
		{
			DataTable drw;
			SetClass activeSet = new SetClass();
			activeSet.dZone = 82.5;
			GlobalFunction.ActiveSet = activeSet;
			drw = DBModule.GetDataTable("select * from TransitHeader Where FileType='N8'", "LeoMaster", true);
			JupiterLeoCount.Content = drw.Rows[0]["TotalRec"].ToString();
			SetDateLabelsVisibility(Visibility.Collapsed);
			SunTransitCheck.IsChecked = false;
			SunDegreeCheck.IsChecked = false;
			PlanetCheck.IsChecked = false;
			MoonDegreeCheck.IsChecked = false;
			KrantiSamyaCheck.IsChecked = false;
			EclipseCheck.IsChecked = false;
			EclipseNakshatraCheck.IsChecked = false;
			JupiterLeoCheck.IsChecked = true;
			SetDefaultValue();
			vdate.NumToDateType(Convert.ToDouble(drw.Rows[0]["StartDate"].ToString()));
			vDtSelDate = new DateTime(vdate.Year, vdate.Month, vdate.Day);
			StartDatePicker.SelectedDate = vDtSelDate;
			vDateFlag = true;
			StartDateInputPicker.SelectedDate = vDtSelDate;
			vDateFlag = false;
			SetDefaultValue();
			vdate.NumToDateType(Convert.ToDouble(drw.Rows[0]["EndDate"].ToString()));
			vDtSelDate = new DateTime(vdate.Year, vdate.Month, vdate.Day);
			EndDatePicker.SelectedDate = vDtSelDate;
		}

		/// <summary>
		/// Ensures a default active setting exists before any date conversion reads it.
		/// </summary>
		private void SetDefaultValue()
		{
			// An existing setting is left as it is. LoadForm and the SelectFile methods replace it
			// instead.
			if (GlobalFunction.ActiveSet == null)
			{
				SetClass activeSet = new SetClass();
				activeSet.dZone = 82.5;
				GlobalFunction.ActiveSet = activeSet;
			}
		}

		/// <summary>
		/// Sets the table button's text for the table shown. Tables 1, 2, 3 and 6 use resource
		/// segments, the rest fixed text.
		/// </summary>
		private void Labels_Buttons2(short tableNo)
		{
			// Splits the MuTransitStr resource into the segments indexed below.
			string[] strs = GlobalState.ExpandTemplateSegments(vRM.GetString("MuTransitStr"), ref vRM);
			switch (tableNo)
			{
				case 1:
					TableButton.Content = strs[3].Trim();
					// The tag keeps the table number so LbltextChange can relabel the button after
					// a language change.
					TableButton.Tag = tableNo;
					break;

				case 2:
					TableButton.Content = strs[4].Trim();
					TableButton.Tag = tableNo;
					break;

				case 3:
					TableButton.Content = strs[5].Trim();
					TableButton.Tag = tableNo;
					break;

				case 4:
					TableButton.Content = "Sun Sayan";
					TableButton.Tag = tableNo;
					break;

				case 5:
					TableButton.Content = "Kranti Samya";
					TableButton.Tag = tableNo;
					break;

				case 6:
					TableButton.Content = strs[10].Trim();
					TableButton.Tag = tableNo;
					break;

				case 7:
					TableButton.Content = "Eclipse Nakshatra";
					TableButton.Tag = tableNo;
					break;

				case 8:
					TableButton.Content = "Jup In Leo(Leo Navamsa)";
					TableButton.Tag = tableNo;
					break;
			}
		}

		/// <summary>
		/// Shows or hides the eight progress date labels together.
		/// </summary>
		private void SetDateLabelsVisibility(Visibility visibility)
		{
			JupiterLeoDate.Visibility = visibility;
			EclipseNakshatraDate.Visibility = visibility;
			EclipseDate.Visibility = visibility;
			SunTransitDate.Visibility = SunDegreeDate.Visibility = PlanetDate.Visibility = MoonDegreeDate.Visibility = KrantiSamyaDate.Visibility = visibility;
		}

		/// <summary>
		/// The text box mirrors the picker in dd/MM/yyyy form. The CalendarOpened handlers parse
		/// that same form back.
		/// </summary>
		private void StartDatePicker_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
		{
			// dd/MM/yyyy fixes the day-first form the CalendarOpened handler parses back.
			StartDateText.Text = StartDatePicker.SelectedDate.Value.ToString("dd/MM/yyyy");
		}

		private void StartDatePicker_CalendarOpened(object sender, RoutedEventArgs e)
		{
			DateTime vdt1 = DateTime.Now;
			// TryParse with the current culture only gates the parse. The split below always reads
			// the text as day/month/year.
			if (!DateTime.TryParse(StartDateText.Text, out vdt1))
			{
				return;
			}
			// Split and parsed as day, month, year. Example: "05/03/2021" gives 5, 3, 2021, so the
			// picker shows 5 March 2021.
			int[] str1 = StartDateText.Text.Split('/').Select(s => Convert.ToInt32(s)).ToArray();
			StartDatePicker.SelectedDate = new DateTime(str1[2], str1[1], str1[0]);
		}

		private void EndDatePicker_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
		{
			// Same mirroring as the start picker, for the end date.
			EndDateText.Text = EndDatePicker.SelectedDate.Value.ToString("dd/MM/yyyy");
		}

		private void EndDatePicker_CalendarOpened(object sender, RoutedEventArgs e)
		{
			DateTime vdt1 = DateTime.Now;
			if (!DateTime.TryParse(EndDateText.Text, out vdt1))
			{
				return;
			}
			// Read as day, month, year, in the same way as the start picker.
			int[] str1 = EndDateText.Text.Split('/').Select(s => Convert.ToInt32(s)).ToArray();
			EndDatePicker.SelectedDate = new DateTime(str1[2], str1[1], str1[0]);
		}

		private void StartDateInputPicker_CalendarOpened(object sender, RoutedEventArgs e)
		{
			DateTime vdt1 = DateTime.Now;
			if (!DateTime.TryParse(StartDateInput.Text, out vdt1))
			{
				return;
			}
			// Same parse as the other pickers, so text typed into the input box moves the calendar
			// to it.
			int[] str1 = StartDateInput.Text.Split('/').Select(s => Convert.ToInt32(s)).ToArray();
			StartDateInputPicker.SelectedDate = new DateTime(str1[2], str1[1], str1[0]);
		}

		private void StartDateInputPicker_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
		{
			StartDateInput.Text = StartDateInputPicker.SelectedDate.Value.ToString("dd/MM/yyyy");
			// Picker changes made by code raise vDateFlag and are ignored here. Only a user pick
			// moves the page to that date.
			if (!vDateFlag)
			{
				if (cmdMu == null)
				{
					cmdMu = new MuTransit();
				}
				// Midnight, so the lookup finds the first record on or after the start of the
				// chosen day.
				vtime.Hour = vtime.Minute = vtime.Second = 0;
				vdate.Day = StartDateInputPicker.SelectedDate.Value.Day;
				vdate.Month = StartDateInputPicker.SelectedDate.Value.Month;
				vdate.Year = StartDateInputPicker.SelectedDate.Value.Year;
				// Stored so the year and month buttons step from the picked date.
				vDtSelDate = StartDateInputPicker.SelectedDate.Value;
				DBRecord_Display2(cmdMu.CalcDays(vdate, vtime));
			}
		}

		/// <summary>
		/// Stepping back is clamped at the first record.
		/// </summary>
		private void PreviousPageButton_Click(object sender, RoutedEventArgs e)
		{
			// Example: at Celcount 40 with page size 20 this moves to 20. From 10 it goes to -10
			// and is clamped to 0.
			Celcount -= vPageSize;
			if (Celcount < 0)
			{
				Celcount = 0;
			}
			DisplayRecords();
		}

		private void NextPageButton_Click(object sender, RoutedEventArgs e)
		{
			// Stepping forward is clamped at TotalRec. DisplayRecords then pulls it back to the
			// last full page.
			Celcount += vPageSize;
			// Example: with TotalRec 45 and Celcount 40, the step gives 60, which is clamped to
			// 45. DisplayRecords then moves it to 25 and shows SNo 26 to 45.
			if (Celcount > vRecDBeToCrt)
			{
				Celcount = vRecDBeToCrt;
			}
			DisplayRecords();
		}

		private void TodayButton_Click(object sender, RoutedEventArgs e)
		{
			if (cmdMu == null)
			{
				cmdMu = new MuTransit();
			}
			// Today's date is taken from the local clock.
			vdate.Day = DateTime.Now.Day;
			vdate.Month = DateTime.Now.Month;
			vdate.Year = DateTime.Now.Year;
			// Uses whatever time vtime holds at that moment, because it is not reset here.
			DBRecord_Display2(cmdMu.CalcDays(vdate, vtime));
		}

		private void PreviousYearButton_Click(object sender, RoutedEventArgs e)
		{
			if (cmdMu == null)
			{
				cmdMu = new MuTransit();
			}
			// Midnight, so the step lands at the start of the target day.
			vtime.Second = 0;
			vtime.Hour = 0;
			vtime.Minute = 0;
			// Year and month steps move from the date of the first row on the current page.
			// DateTime arithmetic moves Jan 31 + 1 month to the last day of February.
			DateTime vdatetime = new DateTime(vDtSelDate.Year, vDtSelDate.Month, vDtSelDate.Day).AddYears(-1);
			vdate.Day = vdatetime.Day;
			vdate.Month = vdatetime.Month;
			vdate.Year = vdatetime.Year;
			DBRecord_Display2(cmdMu.CalcDays(vdate, vtime));
		}

		private void PreviousMonthButton_Click(object sender, RoutedEventArgs e)
		{
			if (cmdMu == null)
			{
				cmdMu = new MuTransit();
			}
			vtime.Second = 0;
			vtime.Hour = 0;
			vtime.Minute = 0;
			// Example: 31 March minus one month gives the last day of February.
			DateTime vdatetime = new DateTime(vDtSelDate.Year, vDtSelDate.Month, vDtSelDate.Day).AddMonths(-1);
			vdate.Day = vdatetime.Day;
			vdate.Month = vdatetime.Month;
			vdate.Year = vdatetime.Year;
			DBRecord_Display2(cmdMu.CalcDays(vdate, vtime));
		}

		private void NextMonthButton_Click(object sender, RoutedEventArgs e)
		{
			if (cmdMu == null)
			{
				cmdMu = new MuTransit();
			}
			vtime.Second = 0;
			vtime.Hour = 0;
			vtime.Minute = 0;
			// Same step forward by one month from the first row's date.
			DateTime vdatetime = new DateTime(vDtSelDate.Year, vDtSelDate.Month, vDtSelDate.Day).AddMonths(1);
			vdate.Day = vdatetime.Day;
			vdate.Month = vdatetime.Month;
			vdate.Year = vdatetime.Year;
			DBRecord_Display2(cmdMu.CalcDays(vdate, vtime));
		}

		private void NextYearButton_Click(object sender, RoutedEventArgs e)
		{
			if (cmdMu == null)
			{
				cmdMu = new MuTransit();
			}
			vtime.Second = 0;
			vtime.Hour = 0;
			vtime.Minute = 0;
			// Example: 29 February plus one year gives 28 February.
			DateTime vdatetime = new DateTime(vDtSelDate.Year, vDtSelDate.Month, vDtSelDate.Day).AddYears(1);
			vdate.Day = vdatetime.Day;
			vdate.Month = vdatetime.Month;
			vdate.Year = vdatetime.Year;
			DBRecord_Display2(cmdMu.CalcDays(vdate, vtime));
		}

		/// <summary>
		/// Draws one page of the table chosen by vTableNo. Every case follows the same steps: show
		/// one grid and hide the rest, build a display table, clamp Celcount, read the page by SNo,
		/// decode the rows, bind them, and rewind Celcount.
		/// </summary>
		private void DisplayRecords()
		{
			try
			{
				// Reset to one entry so no earlier flags are read. Table 1 then reallocates it at
				// the page size.
				vCellFlags = new int[1];
				DataTable vdtCrtData = new DataTable();
				string vvdata = "";
				DataTable vDtbl2 = new DataTable();
				string[] arr1;
				DataRow vrdtapp;
				DataGridCell cel;
				byte vcsbyte;
				switch (vTableNo)
				{
					case 1:
						vdtCrtData = new DataTable();
						SunTransitGrid.Visibility = Visibility.Visible;
						SunDegreeGrid.Visibility = Visibility.Collapsed;
						PlanetGrid.Visibility = Visibility.Collapsed;
						EclipseGrid.Visibility = Visibility.Collapsed;
						MoonDegreeGrid.Visibility = Visibility.Collapsed;
						KrantiSamyaGrid.Visibility = Visibility.Collapsed;
						EclipseNakshatraGrid.Visibility = Visibility.Collapsed;
						JupiterLeoGrid.Visibility = Visibility.Collapsed;
						// The header uses a dot-leader character, not a full stop. The same text
						// is the column key when the cells are filled below.
						vdtCrtData.Columns.AddRange(new DataColumn[]
						{
							new DataColumn("S․No․", typeof(string)),
							new DataColumn("Date", typeof(string)),
							new DataColumn("Time", typeof(string)),
							new DataColumn("Sun", typeof(string)),
							new DataColumn("Moon", typeof(string)),
							new DataColumn("Yoga", typeof(string)),
							new DataColumn("Tithi", typeof(string)),
							new DataColumn("Karan", typeof(string)),
							new DataColumn("Mah", typeof(string))
						});
						// Clamps the page so it never runs past the last record. When there are
						// fewer records than one page, Celcount becomes negative and the query
						// simply starts at SNo 1.
						if (Celcount > vRecDBeToCrt - vPageSize)
						{
							Celcount = vRecDBeToCrt - vPageSize;
						}
						// Only the length is used, to rewind Celcount after the page is drawn.
						vCalTransits = new string[vPageSize];
						vCellFlags = new int[vPageSize];
						vDtbl2.Rows.Clear();
						// Pages are selected by SNo range (Celcount, Celcount + page]. This relies
						// on SNo being numbered 1..n without gaps, as the create step writes it.
						vvdata = "select * from TransitmasterRec1_2000 where SNo>" + Celcount + " and SNo<=" + (Celcount + vPageSize) + " order by Sno";
						// An empty result leaves the grid showing whatever it was bound to before.
						vDtbl2 = DBModule.GetDataTable(vvdata, "LeoMaster", true);
						if (vDtbl2.Rows.Count > 0)
						{
							for (int vintg = 0; vintg < vDtbl2.Rows.Count; vintg++)
							{
								arr1 = vDtbl2.Rows[vintg]["Value"].ToString().Split(',');
								SetDefaultValue();
								// DataRow column lookup ignores case, so "date" finds the Date
								// column.
								vdate.NumToDateType(Convert.ToDouble(vDtbl2.Rows[vintg]["date"]));
								// The first row's date is shown in the navigation picker.
								// vDateFlag stops that change from triggering another lookup and
								// redraw.
								if (vintg == 0)
								{
									vDtSelDate = new DateTime(vdate.Year, vdate.Month, vdate.Day);
									vDateFlag = true;
									StartDateInputPicker.SelectedDate = vDtSelDate;
									vDateFlag = false;
								}
								vtime.NumToTimeType(Convert.ToDouble(vDtbl2.Rows[vintg]["date"]));
								vrdtapp = vdtCrtData.NewRow();
								// Celcount is advanced per row to number the display. Line 2255
								// then subtracts a full page, so after a full page Celcount is
								// back at the page start.
								vrdtapp["S․No․"] = (Celcount + 1).ToString();
								vrdtapp["Date"] = vdate.DateToStr();
								vrdtapp["Time"] = vtime.TimeToStrFull();
								// Same packed decode as the create step. Example: 26 gives rasi 26
								// / 3 = 8 and nakshatra 26 - 8 + 8 / 4 = 20.
								vRasiIndex = (byte)(Convert.ToByte(arr1[0]) / 3);
								vNakIndex = (byte)(Convert.ToByte(arr1[0]) - vRasiIndex + vRasiIndex / 4);
								vrdtapp["Sun"] = vRasiShort[vRasiIndex] + "/" + vNakNames[vNakIndex];
								vRasiIndex = (byte)(Convert.ToByte(arr1[1]) / 3);
								vNakIndex = (byte)(Convert.ToByte(arr1[1]) - vRasiIndex + vRasiIndex / 4);
								vrdtapp["Moon"] = vRasiShort[vRasiIndex] + "/" + vNakNames[vNakIndex];
								// Field 3 holds the yoga index used directly into the names.
								vrdtapp["Yoga"] = vYogaNames[Convert.ToByte(arr1[3])];
								// Tithi is half the packed karan value, plus 1. Example: 0 gives
								// 1, and 29 gives 15.
								vrdtapp["Tithi"] = Convert.ToString(Convert.ToByte(arr1[2]) / 2 + 1);
								// Karan index rules: 0 gives 10, 57..59 give 7..9 (value minus
								// 50), and 1..56 cycle through 0..6 as (value - 1) mod 7. Example:
								// 8 gives 0.
								if (Convert.ToByte(arr1[2]) == 0)
								{
									vKaranIndex = 10;
								}
								else if (Convert.ToByte(arr1[2]) >= 57)
								{
									// Example: 58 gives 58 - 50 = 8.
									vKaranIndex = Convert.ToByte(arr1[2]) - 50;
								}
								else if (Convert.ToByte(arr1[2]) > 0 && Convert.ToByte(arr1[2]) < 57)
								{
									vKaranIndex = (Convert.ToByte(arr1[2]) - 1) % 7;
								}
								vrdtapp["Karan"] = vKaranNames[(byte)vKaranIndex];
								// Mah decoding: values below 12 are plain names, flagged 2 when
								// the Sansarp field (index 6) is 1. Values 12..23 are name minus
								// 12 with flag 1. Values 24 and above are name minus 24 with flag
								// 2.
								if (Convert.ToByte(arr1[4]) < 12)
								{
									// Field 6 is the Sansarp flag set by the create step's
									// post-pass.
									if (Convert.ToByte(arr1[6]) == 1)
									{
										vMahName = vMahNames[Convert.ToByte(arr1[4])];
										vCellFlags[vintg] = 2;
									}
									else
									{
										vMahName = vMahNames[Convert.ToByte(arr1[4])];
										vCellFlags[vintg] = 0;
									}
								}
								else if (Convert.ToByte(arr1[4]) < 24)
								{
									vMahName = vMahNames[Convert.ToByte(arr1[4]) - 12];
									vCellFlags[vintg] = 1;
								}
								else
								{
									vMahName = vMahNames[Convert.ToByte(arr1[4]) - 24];
									vCellFlags[vintg] = 2;
								}
								vrdtapp["Mah"] = vMahName;
								vdtCrtData.Rows.Add(vrdtapp);
								Celcount += 1;
							}

							// Resetting ItemsSource and forcing layout makes the row containers
							// exist, so the per-cell colouring below can reach them.
							SunTransitGrid.ItemsSource = null;
							SunTransitGrid.ItemsSource = vdtCrtData.DefaultView;
							SunTransitGrid.UpdateLayout();
							// Only rows with a non-zero flag have their Mah cell painted, and the
							// others keep the grid's theme colours.
							for (int vintg = 0; vintg < vdtCrtData.Rows.Count; vintg++)
							{
								if (vCellFlags[vintg] > 0)
								{
									// Cell 8 is the Mah column. Flag 1 paints it blue and flag 2
									// violet.
									cel = (DataGridCell)ArrayHelpers.GetVisualChild<DataGridCellsPresenter>((DataGridRow)SunTransitGrid.ItemContainerGenerator.ContainerFromIndex(vintg)).ItemContainerGenerator.ContainerFromIndex(8);
									switch (vCellFlags[vintg])
									{
										case 1:
											cel.Background = Brushes.Blue;
											cel.Foreground = Brushes.White;
											break;

										case 2:
											cel.Background = Brushes.Violet;
											cel.Foreground = Brushes.White;
											break;
									}
								}
							}
							// After a full page Celcount is back at the page start, so pressing
							// Next again adds one page to it.
							Celcount -= vCalTransits.Length;
						}
						break;

					case 2:
						SunTransitGrid.Visibility = Visibility.Collapsed;
						SunDegreeGrid.Visibility = Visibility.Visible;
						PlanetGrid.Visibility = Visibility.Collapsed;
						EclipseGrid.Visibility = Visibility.Collapsed;
						MoonDegreeGrid.Visibility = Visibility.Collapsed;
						KrantiSamyaGrid.Visibility = Visibility.Collapsed;
						EclipseNakshatraGrid.Visibility = Visibility.Collapsed;
						JupiterLeoGrid.Visibility = Visibility.Collapsed;
						vdtCrtData = new DataTable();
						vdtCrtData.Columns.AddRange(new DataColumn[]
						{
							new DataColumn("S․No․", typeof(string)),
							new DataColumn("Date", typeof(string)),
							new DataColumn("Time", typeof(string)),
							new DataColumn("Sun", typeof(string)),
							new DataColumn("Degree", typeof(string))
						});
						// Same clamp as table 1, against the sun degree table's TotalRec.
						if (Celcount > vRecDBeToCrt - vPageSize)
						{
							Celcount = vRecDBeToCrt - vPageSize;
						}
						vCalTransits = new string[vPageSize];
						vDtbl2.Rows.Clear();
						vvdata = "select * from TransitmasterRec2_2000 where SNo>" + Celcount + " and SNo<=" + (Celcount + vPageSize) + " order by Sno";
						vDtbl2 = DBModule.GetDataTable(vvdata, "LeoMaster", true);
						if (vDtbl2.Rows.Count > 0)
						{
							for (int vintg = 0; vintg < vDtbl2.Rows.Count; vintg++)
							{
								arr1 = vDtbl2.Rows[vintg]["Value"].ToString().Split(',');
								SetDefaultValue();
								vdate.NumToDateType(Convert.ToDouble(vDtbl2.Rows[vintg]["date"]));
								if (vintg == 0)
								{
									vDtSelDate = new DateTime(vdate.Year, vdate.Month, vdate.Day);
									vDateFlag = true;
									StartDateInputPicker.SelectedDate = vDtSelDate;
									vDateFlag = false;
								}
								vtime.NumToTimeType(Convert.ToDouble(vDtbl2.Rows[vintg]["date"]));
								vrdtapp = vdtCrtData.NewRow();
								vrdtapp["S․No․"] = (Celcount + 1).ToString();
								vrdtapp["Date"] = vdate.DateToStr();
								vrdtapp["Time"] = vtime.TimeToStrFull();
								// The stored value is an absolute degree. Dividing by 30 gives the
								// sign, and the remainder is the degree within it. Example: 95
								// gives sign index 3 at degree 5.
								vRasiIndex = (byte)(Convert.ToInt16(arr1[0]) / 30);
								vrdtapp["Sun"] = vRasiNames[vRasiIndex];
								// Example: stored 95 shows degree 95 mod 30 = 5 within sign index
								// 3.
								vrdtapp["Degree"] = Convert.ToString(Convert.ToInt16(arr1[0]) % 30);
								vdtCrtData.Rows.Add(vrdtapp);
								Celcount += 1;
							}

							// No cell colouring is done on this grid, so no layout pass is forced.
							SunDegreeGrid.ItemsSource = null;
							SunDegreeGrid.ItemsSource = vdtCrtData.DefaultView;
							Celcount -= vCalTransits.Length;
						}
						break;

					case 3:
						SunTransitGrid.Visibility = Visibility.Collapsed;
						SunDegreeGrid.Visibility = Visibility.Collapsed;
						PlanetGrid.Visibility = Visibility.Visible;
						EclipseGrid.Visibility = Visibility.Collapsed;
						MoonDegreeGrid.Visibility = Visibility.Collapsed;
						KrantiSamyaGrid.Visibility = Visibility.Collapsed;
						EclipseNakshatraGrid.Visibility = Visibility.Collapsed;
						JupiterLeoGrid.Visibility = Visibility.Collapsed;
						vdtCrtData = new DataTable();
						vdtCrtData.Columns.AddRange(new DataColumn[]
						{
							new DataColumn("S․No․", typeof(string)),
							new DataColumn("Date", typeof(string)),
							new DataColumn("Time", typeof(string)),
							new DataColumn("Mar", typeof(string)),
							new DataColumn("Mer", typeof(string)),
							new DataColumn("Jup", typeof(string)),
							new DataColumn("Ven", typeof(string)),
							new DataColumn("Sat", typeof(string)),
							new DataColumn("Rah", typeof(string)),
							new DataColumn("Ket", typeof(string))
						});
						if (Celcount > vRecDBeToCrt - vPageSize)
						{
							Celcount = vRecDBeToCrt - vPageSize;
						}
						vCalTransits = new string[vPageSize];
						// One flag array per page row, sized for columns 0 to 9 so it can be
						// indexed by grid column.
						vRetroFlags = new int[vPageSize][];
						for (int vintg = 0; vintg < vPageSize; vintg++)
						{
							vRetroFlags[vintg] = new int[10];
						}
						vDtbl2.Rows.Clear();
						vvdata = "select * from TransitMasterRec3_2000 where SNo>" + Celcount + " and SNo<=" + (Celcount + vPageSize) + " order by Sno";
						vDtbl2 = DBModule.GetDataTable(vvdata, "LeoMaster", true);
						if (vDtbl2.Rows.Count > 0)
						{
							for (int vintg1 = 0; vintg1 < vDtbl2.Rows.Count; vintg1++)
							{
								arr1 = vDtbl2.Rows[vintg1]["Value"].ToString().Split(',');
								SetDefaultValue();
								vdate.NumToDateType(Convert.ToDouble(vDtbl2.Rows[vintg1]["date"]));
								if (vintg1 == 0)
								{
									vDtSelDate = new DateTime(vdate.Year, vdate.Month, vdate.Day);
									vDateFlag = true;
									StartDateInputPicker.SelectedDate = vDtSelDate;
									vDateFlag = false;
								}
								vtime.NumToTimeType(Convert.ToDouble(vDtbl2.Rows[vintg1]["date"]));
								vrdtapp = vdtCrtData.NewRow();
								vrdtapp["S․No․"] = (Celcount + 1).ToString();
								vrdtapp["Date"] = vdate.DateToStr();
								vrdtapp["Time"] = vtime.TimeToStrFull();
								// Grid columns 3 to 9 take stored fields 0 to 6.
								for (int vintg = 3; vintg <= 9; vintg++)
								{
									// The sign and nakshatra are taken from the value mod 36, so
									// both the retro (+72) offset and the 36..71 range decode to
									// the same position.
									vcsbyte = (byte)(Convert.ToByte(arr1[vintg - 3]) % 36);
									// Example: 92 gives 92 mod 36 = 20, rasi 6, nakshatra 20 - 6 +
									// 1 = 15. It is flagged retro and drawn with "/". Example: 40
									// gives rasi 1, nakshatra 3, and is drawn with ":".
									vRasiIndex = (byte)(vcsbyte / 3);
									vNakIndex = (byte)(vcsbyte - vRasiIndex + vRasiIndex / 4);
									if (Convert.ToByte(arr1[vintg - 3]) >= 72)
									{
										vRetroFlags[vintg1][vintg] = 1;
										vcsbyte = (byte)(Convert.ToByte(arr1[vintg - 3]) - 72);
									}
									else
									{
										vRetroFlags[vintg1][vintg] = 0;
										vcsbyte = Convert.ToByte(arr1[vintg - 3]);
									}
									// After the retro offset is removed, a value of 36 or more is
									// shown with ":" instead of "/".
									if (vcsbyte >= 36)
									{
										vrdtapp[vintg] = vRasiShort[vRasiIndex] + ":" + vNakNames[vNakIndex];
									}
									else
									{
										vrdtapp[vintg] = vRasiShort[vRasiIndex] + "/" + vNakNames[vNakIndex];
									}
								}
								vdtCrtData.Rows.Add(vrdtapp);
								Celcount += 1;
							}

							// The layout pass is forced so the row containers exist for the retro
							// colouring below.
							PlanetGrid.ItemsSource = null;
							PlanetGrid.ItemsSource = vdtCrtData.DefaultView;
							PlanetGrid.UpdateLayout();

							for (int intcntr = 0; intcntr < vDtbl2.Rows.Count; intcntr++)
							{
								// Only columns 3..7 are checked for retro colouring. Flagged cells
								// turn red.
								for (int intcndb = 3; intcndb <= 7; intcndb++)
								{
									cel = (DataGridCell)ArrayHelpers.GetVisualChild<DataGridCellsPresenter>((DataGridRow)PlanetGrid.ItemContainerGenerator.ContainerFromIndex(intcntr)).ItemContainerGenerator.ContainerFromIndex(intcndb);
									if (vRetroFlags[intcntr][intcndb] == 1)
									{
										cel.Background = Brushes.Red;
										cel.Foreground = Brushes.White;
									}
								}
							}
							Celcount -= vCalTransits.Length;
						}
						break;

					case 4:
						SunTransitGrid.Visibility = Visibility.Collapsed;
						SunDegreeGrid.Visibility = Visibility.Collapsed;
						PlanetGrid.Visibility = Visibility.Collapsed;
						EclipseGrid.Visibility = Visibility.Collapsed;
						MoonDegreeGrid.Visibility = Visibility.Visible;
						KrantiSamyaGrid.Visibility = Visibility.Collapsed;
						EclipseNakshatraGrid.Visibility = Visibility.Collapsed;
						JupiterLeoGrid.Visibility = Visibility.Collapsed;
						vdtCrtData = new DataTable();
						vdtCrtData.Columns.AddRange(new DataColumn[]
						{
							new DataColumn("S․No․", typeof(string)),
							new DataColumn("Date", typeof(string)),
							new DataColumn("Time", typeof(string)),
							new DataColumn("Degree", typeof(int))
						});
						if (Celcount > vRecDBeToCrt - vPageSize)
						{
							Celcount = vRecDBeToCrt - vPageSize;
						}
						vCalTransits = new string[vPageSize];
						vDtbl2.Rows.Clear();
						vvdata = "select * from TransitmasterRec4_2000 where SNo>" + Celcount + " and SNo<=" + (Celcount + vPageSize) + " order by Sno";
						vDtbl2 = DBModule.GetDataTable(vvdata, "LeoMaster", true);
						if (vDtbl2.Rows.Count > 0)
						{
							for (int vintg = 0; vintg < vDtbl2.Rows.Count; vintg++)
							{
								arr1 = vDtbl2.Rows[vintg]["Value"].ToString().Split(',');
								SetDefaultValue();
								vdate.NumToDateType(Convert.ToDouble(vDtbl2.Rows[vintg]["date"]));
								if (vintg == 0)
								{
									vDtSelDate = new DateTime(vdate.Year, vdate.Month, vdate.Day);
									vDateFlag = true;
									StartDateInputPicker.SelectedDate = vDtSelDate;
									vDateFlag = false;
								}
								vtime.NumToTimeType(Convert.ToDouble(vDtbl2.Rows[vintg]["date"]));
								vrdtapp = vdtCrtData.NewRow();
								vrdtapp["S․No․"] = (Celcount + 1).ToString();
								vrdtapp["Date"] = vdate.DateToStr();
								vrdtapp["Time"] = vtime.TimeToStrFull();
								// The stored degree text becomes an integer cell.
								vrdtapp["Degree"] = Convert.ToInt32(arr1[0]);
								vdtCrtData.Rows.Add(vrdtapp);
								Celcount += 1;
							}

							MoonDegreeGrid.ItemsSource = null;
							MoonDegreeGrid.ItemsSource = vdtCrtData.DefaultView;
							Celcount -= vCalTransits.Length;
						}
						break;

					case 5:
						SunTransitGrid.Visibility = Visibility.Collapsed;
						SunDegreeGrid.Visibility = Visibility.Collapsed;
						PlanetGrid.Visibility = Visibility.Collapsed;
						EclipseGrid.Visibility = Visibility.Collapsed;
						MoonDegreeGrid.Visibility = Visibility.Collapsed;
						KrantiSamyaGrid.Visibility = Visibility.Visible;
						EclipseNakshatraGrid.Visibility = Visibility.Collapsed;
						JupiterLeoGrid.Visibility = Visibility.Collapsed;
						vdtCrtData = new DataTable();
						vdtCrtData.Columns.AddRange(new DataColumn[]
						{
							new DataColumn("S․No․", typeof(string)),
							new DataColumn("StartDate", typeof(string)),
							new DataColumn("StartTime", typeof(string)),
							new DataColumn("EndDate", typeof(string)),
							new DataColumn("EndTime", typeof(string))
						});
						if (Celcount > vRecDBeToCrt - vPageSize)
						{
							Celcount = vRecDBeToCrt - vPageSize;
						}
						vCalTransits = new string[vPageSize];
						vDtbl2.Rows.Clear();
						vvdata = "select * from TransitKrantiSamya where SNo>" + Celcount + " and SNo<=" + (Celcount + vPageSize) + " order by Sno";
						vDtbl2 = DBModule.GetDataTable(vvdata, "LeoMaster", true);
						if (vDtbl2.Rows.Count > 0)
						{
							for (int vintg = 0; vintg < vDtbl2.Rows.Count; vintg++)
							{
								SetDefaultValue();
								// Table 5 rows hold start and end day numbers. The first start
								// sets the navigation picker.
								vdate.NumToDateType(Convert.ToDouble(vDtbl2.Rows[vintg]["StartDate"]));
								if (vintg == 0)
								{
									vDtSelDate = new DateTime(vdate.Year, vdate.Month, vdate.Day);
									vDateFlag = true;
									StartDateInputPicker.SelectedDate = vDtSelDate;
									vDateFlag = false;
								}
								vtime.NumToTimeType(Convert.ToDouble(vDtbl2.Rows[vintg]["StartDate"]));
								vrdtapp = vdtCrtData.NewRow();
								vrdtapp["S․No․"] = (Celcount + 1).ToString();
								vrdtapp["StartDate"] = vdate.DateToStr();
								vrdtapp["StartTime"] = vtime.TimeToStrFull();
								vdate.NumToDateType(Convert.ToDouble(vDtbl2.Rows[vintg]["EndDate"]));
								// The end is decoded into the same vdate and vtime after the start
								// cells are filled.
								vtime.NumToTimeType(Convert.ToDouble(vDtbl2.Rows[vintg]["EndDate"]));
								vrdtapp["EndDate"] = vdate.DateToStr();
								vrdtapp["EndTime"] = vtime.TimeToStrFull();
								vdtCrtData.Rows.Add(vrdtapp);
								Celcount += 1;
							}

							KrantiSamyaGrid.ItemsSource = null;
							KrantiSamyaGrid.ItemsSource = vdtCrtData.DefaultView;
							Celcount -= vCalTransits.Length;
						}
						break;

					case 6:
						SunTransitGrid.Visibility = Visibility.Collapsed;
						SunDegreeGrid.Visibility = Visibility.Collapsed;
						PlanetGrid.Visibility = Visibility.Collapsed;
						EclipseGrid.Visibility = Visibility.Visible;
						MoonDegreeGrid.Visibility = Visibility.Collapsed;
						KrantiSamyaGrid.Visibility = Visibility.Collapsed;
						EclipseNakshatraGrid.Visibility = Visibility.Collapsed;
						JupiterLeoGrid.Visibility = Visibility.Collapsed;
						vdtCrtData = new DataTable();
						vdtCrtData.Columns.AddRange(new DataColumn[]
						{
							new DataColumn("S․No․", typeof(string)),
							new DataColumn("StartDate", typeof(string)),
							new DataColumn("StartTime", typeof(string)),
							new DataColumn("EndDate", typeof(string)),
							new DataColumn("EndTime", typeof(string)),
							new DataColumn("Eclipse", typeof(string)),
							new DataColumn("EclipseType", typeof(string)),
							new DataColumn("Percent", typeof(int)),
							new DataColumn("VisibleInIndia", typeof(string)),
							new DataColumn("VisibleIn", typeof(string))
						});
						if (Celcount > vRecDBeToCrt - vPageSize)
						{
							Celcount = vRecDBeToCrt - vPageSize;
						}
						vCalTransits = new string[vPageSize];
						vDtbl2.Rows.Clear();
						vvdata = "select * from TransitMasterEclipse where SNo>" + Celcount + " and SNo<=" + (Celcount + vPageSize) + " order by Sno";
						vDtbl2 = DBModule.GetDataTable(vvdata, "LeoMaster", true);
						if (vDtbl2.Rows.Count > 0)
						{
							for (int vintg = 0; vintg < vDtbl2.Rows.Count; vintg++)
							{
								SetDefaultValue();
								vdate.NumToDateType(Convert.ToDouble(vDtbl2.Rows[vintg]["StartDate"]));
								if (vintg == 0)
								{
									vDtSelDate = new DateTime(vdate.Year, vdate.Month, vdate.Day);
									vDateFlag = true;
									StartDateInputPicker.SelectedDate = vDtSelDate;
									vDateFlag = false;
								}
								vtime.NumToTimeType(Convert.ToDouble(vDtbl2.Rows[vintg]["StartDate"]));
								vrdtapp = vdtCrtData.NewRow();
								vrdtapp["S․No․"] = (Celcount + 1).ToString();
								vrdtapp["StartDate"] = vdate.DateToStr();
								vrdtapp["StartTime"] = vtime.TimeToStrFull();
								vdate.NumToDateType(Convert.ToDouble(vDtbl2.Rows[vintg]["EndDate"]));
								vtime.NumToTimeType(Convert.ToDouble(vDtbl2.Rows[vintg]["EndDate"]));
								vrdtapp["EndDate"] = vdate.DateToStr();
								vrdtapp["EndTime"] = vtime.TimeToStrFull();
								vrdtapp["Eclipse"] = vDtbl2.Rows[vintg]["Eclipse"].ToString();
								vrdtapp["EclipseType"] = vDtbl2.Rows[vintg]["EclipseType"].ToString();
								vrdtapp["Percent"] = vDtbl2.Rows[vintg]["Percent"].ToString();
								// The flag is shown as YES or NO.
								if (Convert.ToInt32(vDtbl2.Rows[vintg]["VisibleInIndia"]) == 1)
								{
									vrdtapp["VisibleInIndia"] = "YES";
								}
								else
								{
									vrdtapp["VisibleInIndia"] = "NO";
								}
								vrdtapp["VisibleIn"] = vDtbl2.Rows[vintg]["VisibleIn"].ToString();
								vdtCrtData.Rows.Add(vrdtapp);
								Celcount += 1;
							}

							EclipseGrid.ItemsSource = null;
							EclipseGrid.ItemsSource = vdtCrtData.DefaultView;
							Celcount -= vCalTransits.Length;
						}
						break;

					case 7:
						SunTransitGrid.Visibility = Visibility.Collapsed;
						SunDegreeGrid.Visibility = Visibility.Collapsed;
						PlanetGrid.Visibility = Visibility.Collapsed;
						EclipseGrid.Visibility = Visibility.Collapsed;
						MoonDegreeGrid.Visibility = Visibility.Collapsed;
						KrantiSamyaGrid.Visibility = Visibility.Collapsed;
						EclipseNakshatraGrid.Visibility = Visibility.Visible;
						JupiterLeoGrid.Visibility = Visibility.Collapsed;
						vdtCrtData = new DataTable();
						vdtCrtData.Columns.AddRange(new DataColumn[]
						{
							new DataColumn("S․No․", typeof(string)),
							new DataColumn("EclipseNo", typeof(int)),
							new DataColumn("NakRecNo", typeof(int)),
							new DataColumn("Nakshatra", typeof(string)),
							new DataColumn("StartDate", typeof(string)),
							new DataColumn("StartTime", typeof(string)),
							new DataColumn("EndDate", typeof(string)),
							new DataColumn("EndTime", typeof(string))
						});
						if (Celcount > vRecDBeToCrt - vPageSize)
						{
							Celcount = vRecDBeToCrt - vPageSize;
						}
						vCalTransits = new string[vPageSize];
						vDtbl2.Rows.Clear();
						vvdata = "select * from TransitEclipseNakshatra where SNo>" + Celcount + " and SNo<=" + (Celcount + vPageSize) + " order by Sno,EclipseNo,RecNo";
						vDtbl2 = DBModule.GetDataTable(vvdata, "LeoMaster", true);
						// Nakshatra names come from a resource, indexed by the stored nakshatra
						// number.
						string[] strr1 = GlobalState.ExpandTemplateSegments(vRM.GetString("AstroNakshatraNm"), ref vRM);
						if (vDtbl2.Rows.Count > 0)
						{
							for (int vintg = 0; vintg < vDtbl2.Rows.Count; vintg++)
							{
								SetDefaultValue();
								vdate.NumToDateType(Convert.ToDouble(vDtbl2.Rows[vintg]["StartDate"]));
								if (vintg == 0)
								{
									vDtSelDate = new DateTime(vdate.Year, vdate.Month, vdate.Day);
									vDateFlag = true;
									StartDateInputPicker.SelectedDate = vDtSelDate;
									vDateFlag = false;
								}
								vtime.NumToTimeType(Convert.ToDouble(vDtbl2.Rows[vintg]["StartDate"]));
								vrdtapp = vdtCrtData.NewRow();
								vrdtapp["S․No․"] = (Celcount + 1).ToString();
								vrdtapp["StartDate"] = vdate.DateToStr();
								vrdtapp["StartTime"] = vtime.TimeToStrFull();
								vdate.NumToDateType(Convert.ToDouble(vDtbl2.Rows[vintg]["EndDate"]));
								vtime.NumToTimeType(Convert.ToDouble(vDtbl2.Rows[vintg]["EndDate"]));
								vrdtapp["EndDate"] = vdate.DateToStr();
								vrdtapp["EndTime"] = vtime.TimeToStrFull();
								vrdtapp["EclipseNo"] = Convert.ToInt32(vDtbl2.Rows[vintg]["EclipseNo"]);
								vrdtapp["NakRecNo"] = Convert.ToInt32(vDtbl2.Rows[vintg]["RecNo"]);
								// The stored number selects the name from the resource segments.
								vrdtapp["Nakshatra"] = strr1[Convert.ToInt32(vDtbl2.Rows[vintg]["Nakshatra"])];
								vdtCrtData.Rows.Add(vrdtapp);
								Celcount += 1;
							}
							EclipseNakshatraGrid.ItemsSource = null;
							EclipseNakshatraGrid.ItemsSource = vdtCrtData.DefaultView;
							Celcount -= vCalTransits.Length;
						}
						break;

					case 8:
						SunTransitGrid.Visibility = Visibility.Collapsed;
						SunDegreeGrid.Visibility = Visibility.Collapsed;
						PlanetGrid.Visibility = Visibility.Collapsed;
						EclipseGrid.Visibility = Visibility.Collapsed;
						MoonDegreeGrid.Visibility = Visibility.Collapsed;
						KrantiSamyaGrid.Visibility = Visibility.Collapsed;
						EclipseNakshatraGrid.Visibility = Visibility.Collapsed;
						JupiterLeoGrid.Visibility = Visibility.Visible;
						vdtCrtData = new DataTable();
						vdtCrtData.Columns.AddRange(new DataColumn[]
						{
							new DataColumn("SNo", typeof(string)),
							new DataColumn("StartDate", typeof(string)),
							new DataColumn("StartTime", typeof(string)),
							new DataColumn("EndDate", typeof(string)),
							new DataColumn("EndTime", typeof(string))
						});
						if (Celcount > vRecDBeToCrt - vPageSize)
						{
							Celcount = vRecDBeToCrt - vPageSize;
						}
						vCalTransits = new string[vPageSize];
						vDtbl2.Rows.Clear();
						vvdata = "select * from TransitJupiterInLeoSign where SNo>" + Celcount + " and SNo<=" + (Celcount + vPageSize) + " order by Sno";
						vDtbl2 = DBModule.GetDataTable(vvdata, "LeoMaster", true);
						if (vDtbl2.Rows.Count > 0)
						{
							for (int vintg = 0; vintg < vDtbl2.Rows.Count; vintg++)
							{
								SetDefaultValue();
								vdate.NumToDateType(Convert.ToDouble(vDtbl2.Rows[vintg]["StartDate"]));
								if (vintg == 0)
								{
									vDtSelDate = new DateTime(vdate.Year, vdate.Month, vdate.Day);
									vDateFlag = true;
									StartDateInputPicker.SelectedDate = vDtSelDate;
									vDateFlag = false;
								}
								vtime.NumToTimeType(Convert.ToDouble(vDtbl2.Rows[vintg]["StartDate"]));
								vrdtapp = vdtCrtData.NewRow();
								// Uses the same key as its column.
								vrdtapp["SNo"] = (Celcount + 1).ToString();
								vrdtapp["StartDate"] = vdate.DateToStr();
								vrdtapp["StartTime"] = vtime.TimeToStrFull();
								vdate.NumToDateType(Convert.ToDouble(vDtbl2.Rows[vintg]["EndDate"]));
								vtime.NumToTimeType(Convert.ToDouble(vDtbl2.Rows[vintg]["EndDate"]));
								vrdtapp["EndDate"] = vdate.DateToStr();
								vrdtapp["EndTime"] = vtime.TimeToStrFull();
								vdtCrtData.Rows.Add(vrdtapp);
								Celcount += 1;
							}

							JupiterLeoGrid.ItemsSource = null;
							JupiterLeoGrid.ItemsSource = vdtCrtData.DefaultView;
							Celcount -= vCalTransits.Length;
						}
						break;
				}
			}
			catch (Exception err)
			{
				// Any error while drawing is shown. Celcount keeps whatever value it had reached.
				System.Windows.MessageBox.Show(err.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
			}
		}

		/// <summary>
		/// Turns a day number into a page start for the shown table, then draws it.
		/// </summary>
		private void DBRecord_Display2(double x2novl)
		{
			string x2str = "TransitmasterRec1_2000";
			double x2strdt1 = 0;
			double vndbRecDt = 0;
			DataRow[] arrValues = null;
			// The table name and stored range come from the cached header, matching the table
			// order used by TableButton_Click.
			switch (vTableNo)
			{
				case 1:
					x2str = "TransitmasterRec1_2000";
					arrValues = vDataSet.Tables[0].Select("FileType='N1'");
					x2strdt1 = Convert.ToDouble(arrValues[0]["StartDate"]);
					vndbRecDt = Convert.ToDouble(arrValues[0]["EndDate"]);
					break;

				case 2:
					x2str = "TransitmasterRec2_2000";
					arrValues = vDataSet.Tables[0].Select("FileType='N2'");
					x2strdt1 = Convert.ToDouble(arrValues[0]["StartDate"]);
					vndbRecDt = Convert.ToDouble(arrValues[0]["EndDate"]);
					break;

				case 3:
					x2str = "TransitmasterRec3_2000";
					arrValues = vDataSet.Tables[0].Select("FileType='N3'");
					x2strdt1 = Convert.ToDouble(arrValues[0]["StartDate"]);
					vndbRecDt = Convert.ToDouble(arrValues[0]["EndDate"]);
					break;

				case 4:
					x2str = "TransitmasterRec4_2000";
					arrValues = vDataSet.Tables[0].Select("FileType='N4'");
					x2strdt1 = Convert.ToDouble(arrValues[0]["StartDate"]);
					vndbRecDt = Convert.ToDouble(arrValues[0]["EndDate"]);
					break;

				case 5:
					x2str = "TransitKrantiSamya";
					arrValues = vDataSet.Tables[0].Select("FileType='N6'");
					x2strdt1 = Convert.ToDouble(arrValues[0]["StartDate"]);
					vndbRecDt = Convert.ToDouble(arrValues[0]["EndDate"]);
					break;

				case 6:
					x2str = "TransitMasterEclipse";
					arrValues = vDataSet.Tables[0].Select("FileType='N5'");
					x2strdt1 = Convert.ToDouble(arrValues[0]["StartDate"]);
					vndbRecDt = Convert.ToDouble(arrValues[0]["EndDate"]);
					break;

				case 7:
					x2str = "TransitEclipseNakshatra";
					arrValues = vDataSet.Tables[0].Select("FileType='N7'");
					x2strdt1 = Convert.ToDouble(arrValues[0]["StartDate"]);
					vndbRecDt = Convert.ToDouble(arrValues[0]["EndDate"]);
					break;

				case 8:
					x2str = "TransitJupiterInLeoSign";
					arrValues = vDataSet.Tables[0].Select("FileType='N8'");
					x2strdt1 = Convert.ToDouble(arrValues[0]["StartDate"]);
					vndbRecDt = Convert.ToDouble(arrValues[0]["EndDate"]);
					break;
			}
			// A date after the table's end jumps to the last page, and a date before its start
			// jumps to the first page.
			if (x2novl > vndbRecDt)
			{
				// DisplayRecords then clamps this to the last full page.
				Celcount = vRecDBeToCrt;
			}
			else if (x2novl < x2strdt1)
			{
				Celcount = 0;
			}
			else
			{
				SetDefaultValue();
				string strDt = "Date";
				// Tables 5..8 are keyed by StartDate, while tables 1..4 use Date.
				if (vTableNo > 4)
				{
					strDt = "StartDate";
				}
				// Min(SNo)-1 of the first record after the date makes the page begin at that
				// record. DisplayRecords shows SNo greater than Celcount.
				string strrdr = "Select Min(SNO)-1 from [" + x2str + "] where " + strDt + ">" + x2novl + " order by SNo";
				// Example: with Date values 100.5, 101.2 and 102.8 at SNo 5, 6 and 7, a lookup of
				// 101.0 gives Min(SNo) 6 and Celcount 5, so the page begins at SNo 6.
				Celcount = Convert.ToInt32(DBModule.GetExecuteScalar(strrdr, "LeoMaster", true));
			}
			// Draws the page for the new Celcount.
			DisplayRecords();
		}

		/// <summary>
		/// Fills every label and button text from the current resource set, then applies the fonts.
		/// </summary>
		private void LbltextChange()
		{
			try
			{
				// Segments 0 to 8 of MuTransitStr give the titles, check boxes and buttons.
				// RetroDirectStr gives the two header suffixes.
				string[] strs = GlobalState.ExpandTemplateSegments(vRM.GetString("MuTransitStr"), ref vRM);
				string[] retroStrs = GlobalState.ExpandTemplateSegments(vRM.GetString("RetroDirectStr"), ref vRM);
				FirstTransitLabel.Content = strs[0].Trim();
				SecondTransitLabel.Content = strs[1].Trim();
				ThirdTransitLabel.Content = strs[2].Trim();
				SunTransitCheck.Content = strs[3].Trim();
				SunDegreeCheck.Content = strs[4].Trim();
				PlanetCheck.Content = strs[5].Trim();
				TrCommentLabel.Content = GlobalState.ExpandTemplateSegments(vRM.GetString("TrComment"), ref vRM)[0];
				// Each header label's tag text is followed by a retro or direct word from the
				// resource.
				FirstHeaderLabel.Content = FirstHeaderLabel.Tag + retroStrs[1];
				SecondHeaderLabel.Content = SecondHeaderLabel.Tag + retroStrs[0];
				NatureLabel.Content = GlobalState.ExpandTemplateSegments(vRM.GetString("MuhuratNature"), ref vRM)[6];
				CreateRecordsButton.Content = strs[6].Trim();
				ShowButton.Content = strs[7].Trim();
				CloseButton.Content = strs[8].Trim();
				// Tags 1 to 3 are relabeled from the same segments Labels_Buttons2 uses.
				if (TableButton.Tag != null)
				{
					switch (Convert.ToInt32(TableButton.Tag))
					{
						case 1:
							TableButton.Content = strs[3].Trim();
							break;

						case 2:
							TableButton.Content = strs[4].Trim();
							break;

						case 3:
							TableButton.Content = strs[5].Trim();
							break;
					}
				}
				// Fonts are applied after the texts, using the vFontSize that InitializeLanguage
				// set.
				SetFonts();
			}
			catch (Exception err)
			{
				System.Windows.MessageBox.Show(err.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
			}
		}

		/// <summary>
		/// Titles, check boxes and buttons get vFontSize. The comment, header, nature and hint
		/// labels get half of it. Example: 18 gives 9.
		/// </summary>
		private void SetFonts()
		{
			try
			{
				FirstTransitLabel.FontFamily = GlobalState.ThemeColors.TitleFont;
				FirstTransitLabel.FontSize = vFontSize;
				// The date text boxes take their own theme fonts, and their size is left
				// unchanged.
				StartDateText.FontFamily = GlobalState.ThemeColors.StartDateFont;
				EndDateText.FontFamily = GlobalState.ThemeColors.EndDateFont;
				SecondTransitLabel.FontFamily = GlobalState.ThemeColors.LabelFont;
				SecondTransitLabel.FontSize = vFontSize;
				ThirdTransitLabel.FontFamily = GlobalState.ThemeColors.LabelFont;
				ThirdTransitLabel.FontSize = vFontSize;
				SunTransitCheck.FontFamily = GlobalState.ThemeColors.LabelFont;
				SunTransitCheck.FontSize = vFontSize;
				SunDegreeCheck.FontFamily = GlobalState.ThemeColors.LabelFont;
				SunDegreeCheck.FontSize = vFontSize;
				PlanetCheck.FontFamily = GlobalState.ThemeColors.LabelFont;
				PlanetCheck.FontSize = vFontSize;
				MoonDegreeCheck.FontFamily = GlobalState.ThemeColors.CheckFont;
				MoonDegreeCheck.FontSize = vFontSize;
				KrantiSamyaCheck.FontFamily = GlobalState.ThemeColors.CheckFont;
				KrantiSamyaCheck.FontSize = vFontSize;
				EclipseCheck.FontFamily = GlobalState.ThemeColors.CheckFont;
				EclipseCheck.FontSize = vFontSize;
				EclipseNakshatraCheck.FontFamily = GlobalState.ThemeColors.CheckFont;
				EclipseNakshatraCheck.FontSize = vFontSize;
				JupiterLeoCheck.FontFamily = GlobalState.ThemeColors.CheckFont;
				JupiterLeoCheck.FontSize = vFontSize;
				TrCommentLabel.FontFamily = GlobalState.ThemeColors.LabelFont;
				TrCommentLabel.FontSize = vFontSize * 0.5;
				FirstHeaderLabel.FontFamily = GlobalState.ThemeColors.LabelFont;
				FirstHeaderLabel.FontSize = vFontSize * 0.5;
				SecondHeaderLabel.FontFamily = GlobalState.ThemeColors.LabelFont;
				SecondHeaderLabel.FontSize = vFontSize * 0.5;
				NatureLabel.FontFamily = GlobalState.ThemeColors.LabelFont;
				NatureLabel.FontSize = vFontSize * 0.5;
				HintLabel1.FontFamily = GlobalState.ThemeColors.LabelFont;
				HintLabel1.FontSize = vFontSize * 0.5;
				HintLabel2.FontFamily = GlobalState.ThemeColors.LabelFont;
				HintLabel2.FontSize = vFontSize * 0.5;
				HintLabel3.FontFamily = GlobalState.ThemeColors.LabelFont;
				HintLabel3.FontSize = vFontSize * 0.5;
				HintLabel4.FontFamily = GlobalState.ThemeColors.LabelFont;
				HintLabel4.FontSize = vFontSize * 0.5;
				HintLabel5.FontFamily = GlobalState.ThemeColors.LabelFont;
				HintLabel5.FontSize = vFontSize * 0.5;
				HintLabel6.FontFamily = GlobalState.ThemeColors.LabelFont;
				HintLabel6.FontSize = vFontSize * 0.5;
				TableButton.FontFamily = GlobalState.ThemeColors.ButtonFont;
				TableButton.FontSize = vFontSize;
				CreateRecordsButton.FontFamily = GlobalState.ThemeColors.ButtonFont;
				CreateRecordsButton.FontSize = vFontSize;
				ShowButton.FontFamily = GlobalState.ThemeColors.ButtonFont;
				ShowButton.FontSize = vFontSize;
				CloseButton.FontFamily = GlobalState.ThemeColors.ButtonFont;
				CloseButton.FontSize = vFontSize;
			}
			catch (Exception err)
			{
				System.Windows.MessageBox.Show(err.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
			}
		}

		private void Transit_Master_Loaded(object sender, RoutedEventArgs e)
		{
			// The language is set first because LoadForm ends in Labels_Buttons2, which reads vRM.
			InitializeLanguage();
			ApplyTheme();
			// Loads the header cache and shows table 1.
			LoadForm();

			// In MixMode stored tables can only be browsed, not rebuilt.
			if (GlobalState.CalculationMode == "MixMode")
			{
				CreateRecordsButton.IsEnabled = false;
			}
		}

		private void Transit_Master_Unloaded(object sender, RoutedEventArgs e)
		{
		}

		/// <summary>
		/// Loads all header rows once. Navigation reads ranges and counts from this copy, so it
		/// will not show counts written later in the same session.
		/// </summary>
		private void LoadTransitHeader()
		{
			// Only one table is held, ordered by FileType, and it is read by index 0 everywhere.
			vDataSet = new DataSet("Transit");
			vDataSet.Tables.AddRange(new DataTable[] { DBModule.GetDataTable("select * from TransitHeader order by FileType", "LeoMaster", true) });
		}
	}
}
