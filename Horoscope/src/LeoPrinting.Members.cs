using System.Windows;
using DallaRa;

namespace Horoscope
{
	/// <summary>
	/// Members of LeoPrinting that every report piece calls.
	/// </summary>
	public sealed partial class LeoPrinting
	{
		/// <summary>The weight of one of the theme's font styles (Fonts.TextStyleNN).</summary>
		private FontWeight GetFontWeight(FontSpec spec)
		{
			return spec.Weight;
		}

		/// <summary>The style (normal, italic) of one of the theme's font styles.</summary>
		private FontStyle GetFontStyle(FontSpec spec)
		{
			return spec.Style;
		}

		/// <summary>
		/// The weight and style of the theme slot that holds this family (Fonts.TextFamilyNN goes
		/// with Fonts.TextStyleNN): some pieces pass the slot's family where others pass its style.
		/// The first slot with an equal family is taken.
		/// </summary>
		private FontWeight GetFontWeight(System.Windows.Media.FontFamily family)
		{
			return StyleOfFamily(family).Weight;
		}

		private FontStyle GetFontStyle(System.Windows.Media.FontFamily family)
		{
			return StyleOfFamily(family).Style;
		}

		private FontSpec StyleOfFamily(System.Windows.Media.FontFamily family)
		{
			object palette = Fonts;
			for (int slot = 1; slot <= 27; slot++)
			{
				if (Equals(typeof(ThemePalette).GetField("TextFamily" + slot.ToString("00")).GetValue(palette), family))
				{
					return (FontSpec)typeof(ThemePalette).GetField("TextStyle" + slot.ToString("00")).GetValue(palette);
				}
			}
			return default(FontSpec);
		}

		/// <summary>
		/// The border switch and the spacing that goes with it, shared by every instance (see
		/// SetBordersEnabled): left and right cell padding, the gap between cells, the corner radius.
		/// </summary>
		static bool BordersEnabled;
		static double BorderPadLeft, BorderPadRight, CellGap;

		/// <summary>
		/// Sets the page factors for a block of the given size in design units. A report is laid
		/// out in the design units of its ScreenMaster size (PageWidth2 x PageHeight2, e.g. 595 x
		/// 842); WidthScale and HeightScale turn them into the units of the FixedPage that
		/// StartPage sized from the document, and ScaleX and ScaleY are the same factors
		/// by which column widths and row heights (and, the smaller of the two, font sizes) scale.
		/// </summary>
		private void ComputeScale(double width, double height)
		{
			// A page that no ScreenMaster size has been read for is designed in page units.
			WidthScale = PageWidth2 > 0 ? Page.Width / PageWidth2 : 1;
			HeightScale = PageHeight2 > 0 ? Page.Height / PageHeight2 : 1;
			ScaleX = WidthScale;
			ScaleY = HeightScale;
		}

		/// <summary>A horizontal position in design units, in page units (after ComputeScale).</summary>
		private double ScaleHorizontal(double x)
		{
			return x * WidthScale;
		}

		/// <summary>A vertical position in design units, in page units (after ComputeScale).</summary>
		private double ScaleVertical(double y)
		{
			return y * HeightScale;
		}

		/// <summary>The muhurta date that the time tables and the chart of a muhurta page are built for.</summary>
		private int SelectedDateIndex;

		/// <summary>
		/// Loads the print fonts: FontList holds the name of the language's selected font scheme
		/// (fontmaster), whose slots every report reads through Fonts.
		/// </summary>
		private void LoadPrintFonts()
		{
			if (FontList != "")
			{
				GlobalState.FontSchemeName = FontList;
			}
			Fonts = GlobalState.LoadFontSchemeWithCount();
		}

		/// <summary>The marks that the comparison tables put in a cell (set by the page that loads them).</summary>
		private string[] ComparisonSymbols;

		/// <summary>
		/// The print style that LeoPrintingOpt hands over before the pages are built
		/// (PrintHoroscope(colour scheme, border name, font scheme)): the colour scheme the charts
		/// are drawn in, the font scheme whose "1" variant the headers load, the default page
		/// border (a page whose Border says "Default" takes it).
		/// </summary>
		private string ColorSchemeName = "";
		private string FontSchemeName = "";
		private string DefaultBorderName = "";

		/// <summary>The border that the current page is drawn with ("" for none).</summary>
		private string PageBorderName = "";

		public void SetColorScheme(string colourScheme) { ColorSchemeName = colourScheme; }
		public void SetFontScheme(string fontScheme) { FontSchemeName = fontScheme; }
		public void SetDefaultBorder(string borderName) { DefaultBorderName = borderName; }

		/// <summary>The Astrology_Master text (f3) that the end page prints.</summary>
		public void SetEndPageName(string name) { WarningText = name; }

		/// <summary>The picture that an Image element frames, and whether pictures are used (0: the picked picture).</summary>
		public string ImagePath = "";
		internal static byte alba;

		/// <summary>The horary question that the horary pages calculate (category, question, planets, houses).</summary>
		private int QuestionNo;
		private string Question = "";
		private byte[] PlanetSet;

		/// <summary>The KP number whose cusps the KP pages use (SetKpNo).</summary>
		private byte kpNo;

		/// <summary>
		/// The dasha names of the periods in DashaResults (index = the lord's number): the long
		/// names, and the names the tables print (abbreviated below three levels).
		/// </summary>
		private string[] DisplayNames = new string[13];
		private string[] LongNames = new string[13];

		/// <summary>
		/// The element of the page design being drawn: its name without the "[n]" suffix, n, and
		/// its second field; and the page width and height that the design's PageSize gives.
		/// </summary>
		private string ElementName = "";
		private int ElementIndex;
		private int ImageStretch;
		private double alco;
		private double akve;

		/// <summary>Whether the page-number block of AddPageHeader is centred (else right-aligned).</summary>
		private bool PageNumberCentred;

		/// <summary>The dasha setting that CallDashaCalc takes first (pSettingType).</summary>
		private short DashaMode;

		/// <summary>The transit flag that the charts and bar graphs of a page are drawn with.</summary>
		private byte TransitFlag;

		/// <summary>
		/// The muhurta that a muhurta page prints (read from its heading row, whose start and end
		/// dates go to StartDate and EndDate): the from and to times, the two persons and their codes.
		/// </summary>
		private string alac = "", alad = "";
		private sbyte alae, alaf, alag, alah;
		private int alai, alaj;
		private SetClass akur = new SetClass(), akut = new SetClass();

		/// <summary>The page of PageMaster that an index entry points at, and the selection it prints.</summary>
		private string IndexPageName = "";
		private string SelectionKey = "";

		/// <summary>The month and paksha keys of the festival columns (key = month + "_0_" + paksha).</summary>
		private string[] MonthColumnKeys;
		private string[] PakshaColumnKeys;

		/// <summary>The lists that the gem and favourable-point pages load for themselves.</summary>
		private string[] TimeNames, OtherStoneNames, GodNames, DirectionNames, AttributeNames;

		/// <summary>Whether a page prints every section (else only the selected ones).</summary>
		private bool print_all;

		/// <summary>The muhurta day a page is built for, as the byte the day tables take.</summary>
		private byte DayIndex;
		private int dayIndex;

		/// <summary>The footer band above the bottom margin (read from the page design).</summary>
		private double FooterBandHeight;

		/// <summary>The word that the heading lines put after the heading label (no piece sets it).</summary>
		private string _Kethu = "";

		/// <summary>
		/// Page and layout switches, names and counters that single report pieces read and that
		/// no piece declares (their loader is not in the sources): each has the type its uses need.
		/// </summary>
		private bool NoLine_, alcy, LimitPages, onlySubject, isPageLimited, rowWise_Print, bPrintDropZone, boolistables;
		private string alas = "", alat = "", albu = "", rhuRN = "", HouseLabel = "", PlanetSuffix = "", TitleSuffix = "", mdv = "", gemcompoundname = "", pg_Place_Name = "";
		private int akwn, pg_Index, pg_Font_Size, ExcludePages, NextPgSplit, pgModMonth, dashaType, fontbold_size1, NameRowFontSize, NameFontSize;
		private byte currentGender;
		private double MunuNote_sHeight, alch;
		private string[] akrs, StatusNames, bnm, aktr, akso, NekMandaNames, OfferingNames, RANSN, msStateForFast, ms_pCode, tit, shaniGocharPhalDesc;
		private System.Collections.Hashtable BuiltQueries = new System.Collections.Hashtable();
		private bool pageLimitEnabled, limitPageCount, SinglePageMode, PreviewOnly, PageLimitMode, gBorder;
		private string LocationPrefix = "", ImportantNotes = "", CitySeparator = "";
		private int nMuhiStart, nMuhCt, kundliMode, RemedyStyle, pgBorderStrs, curveSz, chartBthDeduct, FrameRidus;
		private double RekhaMargin;

		/// <summary>
		/// The planets a muhurta span gives in charity (DaanPlanet), by name, separated by
		/// Separator; empty slots (0) are skipped. MuhurtaControl does the same for its table.
		/// </summary>
		private string JoinDaanPlanets(_AfterLagnaShudhi shudhi)
		{
			string result = "";
			for (int i = 0; i < 5; i++)
			{
				if (shudhi.DaanPlanet[i] > 0)
				{
					result = result + PlanetNames[(int)shudhi.DaanPlanet[i]] + Separator;
				}
			}
			if (result != "")
			{
				return result.Substring(0, result.Length - 1);
			}
			return result;
		}

		/// <summary>The rekha marks of a vivah span (BuildRekhaString2's text) as the inlines of a table cell.</summary>
		private void BuildRekhaInlines(_VivahArray vivah, ref System.Windows.Controls.TextBlock block)
		{
			block.Inlines.Add(new System.Windows.Documents.Run(BuildRekhaString2(vivah)));
		}
		private bool GCustP;
		private string CityState = "";
		private string[] GrahaName, Column13Names, Column14Names, Column15Names;
		private bool SolidLine, ShowBWImages, IsBorderOnlyForHorizontalLines, bIsNew, prnbLMCont, isParyant, academicLine;
		private string[] stMonWise, FavStoneNames, prnYearKriti;
		private bool chartpdf, isSimpleFonts, bIncludePrinterMargin, Collection, SkipPageCreation, blRndRect;
		private string ValuePrefix = "", LineSeparator = "", MonthSuffix = "";
		private string[] HoraryTexts, AHsRasi;
		private int NakshatraIndex;
		private string[] AvakhadaNames, RahuColumnNames1, RahuColumnNames2, RahuColumnNames3;
		private string[] gemsuffix, gocharPhalDesc, sGold, sPoPt, sSecndArial, aksa, akry, aksc, monthNames, dayNames, HouseMarks, HemisphereNames;

		/// <summary>Whether the graph page goes on to a next page.</summary>
		private bool nextPage;

		/// <summary>The native's name that the dasha header prints (no piece sets it).</summary>
		private string NativeName = "";

		/// <summary>The first month of a calendar page (1-12).</summary>
		private int startMonth;

		public void SetCategoryNumber(int category) { CategoryNo = category; }
		public void SetQuestionNumber(int question) { QuestionNo = question; }
		public void SetQuestionText(string text) { Question = text; }
		public void SetPlanetCodes(byte[] planets) { PlanetSet = planets; }
		public void SetHouseCodes(byte[] houses) { HouseSet = houses; }
	}

	/// <summary>A run of text in one font, colour and size (the pieces' ContentCreate.CreateRun).</summary>
	internal static class ContentCreate
	{
		public static System.Windows.Documents.Run CreateRun(System.Windows.Media.FontFamily family, string text, System.Windows.Media.Color color, double size)
		{
			System.Windows.Documents.Run run = new System.Windows.Documents.Run(text);
			run.FontFamily = family;
			run.Foreground = new System.Windows.Media.SolidColorBrush(color);
			run.FontSize = size;
			return run;
		}
	}
}
