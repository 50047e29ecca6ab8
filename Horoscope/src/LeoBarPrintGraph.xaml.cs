/*
 * Draws bar and line charts for printing from several sources: astrograph results from AstroGraph,
 * rows of two DataTables, muhurta point totals, numerology life values, ashtakoot match scores,
 * planet and rasi value arrays, and gem-selection strengths from Remedies. A caller first sets a
 * language with SetCultureId or SetChartCultureId, which loads the resource manager, font scheme,
 * brushes and localized name arrays. The caller then fills inputs through the setters and calls
 * one of the Show, Render or SetBarData entry points. These fill the shared label array
 * vsgVarstaTable, a value array and the slot count vsgNoOfTimesMax, then hand off to a Draw
 * method. The Draw method builds a fresh ChartAxisRenderer, ChartModel and ChartSeriesStyle, sets
 * axis ranges, draws axes and labels, and adds one to three series. In most draw methods
 * displayMode picks bars (1) or a line through slot centres (2).
 */
using System;
using System.Collections;
using System.Data;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
	/// <summary>
	/// Interaction logic for LeoBarPrintGraph.xaml
	/// </summary>
	public sealed partial class LeoBarPrintGraph : UserControl
	{
		/// <summary>
		/// Only loads the XAML here. vLeoFont, resManager and the brushes stay null until
		/// SetCultureId or SetChartCultureId runs ApplyLanguage, so a language must be set before
		/// any draw method is called.
		/// </summary>
		public LeoBarPrintGraph()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Axis renderer for the chart being drawn. The draw methods replace it with a new
		/// instance, bind it to plotCanvas and chartCanvas, and set the X/Y range, step and tick
		/// spacing on it before drawing axes.
		/// </summary>
		ChartAxisRenderer leoGraph;

		/// <summary>
		/// Chart model whose series list is cleared and refilled on each draw; DrawBars or
		/// DrawLines then renders those series through leoGraph.
		/// </summary>
		ChartModel controlLeo;

		/// <summary>
		/// Series currently being filled. Multi-series draws add it to controlLeo and then assign a
		/// new instance, so points for the next series do not land in the one already added.
		/// </summary>
		ChartSeriesStyle lineLeo;

		/// <summary>
		/// Language index passed to GlobalState.SetLanguageByIndex and to AppendTextWithPadding.
		/// DrawGemChart also reads it: indices 0 and 11 keep the full label font size, any other
		/// index shrinks it by 4.
		/// </summary>
		private byte gLanguageSelection;

		/// <summary>
		/// Stored by SetChartCultureId. ApplyLanguage, which that setter then calls, loads
		/// resources by gLanguageSelection and does not read this field.
		/// </summary>
		private byte gOutLanguage;

		/// <summary>
		/// Font scheme built by GlobalState.BuildControlFontScheme in ApplyLanguage. Draw methods
		/// read TextFamily08, TextFamily09, TextFamily25, TextSize09 and TextSize16 from it.
		/// </summary>
		ThemePalette vLeoFont;

		/// <summary>
		/// Resource source for all localized strings. It is set by ApplyLanguage and passed by ref
		/// to every ExpandTemplateSegments call.
		/// </summary>
		private ResourceManager resManager;

		/// <summary>
		/// Series and legend colours, set from theme colours 35, 36 and 37 in InitializeBrushes.
		/// BarBrush1 and BarBrush2 fill bar series. AxisBrush fills the third series, the ashtakoot
		/// reference bars and most displayMode 2 lines.
		/// </summary>
		public SolidColorBrush BarBrush1;

		public SolidColorBrush BarBrush2;

		public SolidColorBrush AxisBrush;

		/// <summary>
		/// Grid brushes from theme colours 34 and 33. GridMajorBrush goes to SetGridBrush and
		/// gridBrush to SetLineBrush on the renderer.
		/// </summary>
		public SolidColorBrush GridMajorBrush;

		public SolidColorBrush gridBrush;

		/// <summary>
		/// Period kind, passed as a byte to ShowAstrograph. In the heading builders 1 shows day,
		/// month and year, 2 and 3 month and year, 4 the year, and 5 a span from the year to the
		/// year plus nine. Value 4 also makes category labels month names. Value 3 switches to the
		/// offset rotated axis drawing.
		/// </summary>
		private int chartType;

		/// <summary>
		/// One-based index into vsnAStgraphOption in BuildHeadingText, so it must be at least 1
		/// when that runs. It is also copied into gstAGraph.GraphCategory by PrepareAstroGraph.
		/// </summary>
		private int graphCategory;

		/// <summary>
		/// Chosen by SetDisplayMode: 1 draws bars, 2 draws a line through slot centres, and any
		/// other value leaves only the axes in the methods that test it.
		/// </summary>
		private int displayMode;

		/// <summary>
		/// Kept for reference. SetBirthDate also copies its day, month and year into
		/// gstAGraph.cDOB, and the heading and title builders read the date from there.
		/// </summary>
		private DtType birthDate;

		private string schemaName;

		/// <summary>
		/// Mirrored into GlobalFunction.gPackageType by SetPackageType.
		/// </summary>
		private byte packageType;

		private int sourceIndex;

		private int sourceCount;

		private int marginOffset;

		/// <summary>
		/// Short month names from resource AstroMonthNm3. Headings index it by cDOB.Month - 1.
		/// Chart type 4 indexes it by the numeric category value itself.
		/// </summary>
		private string[] vsnMonthName3G;

		/// <summary>
		/// Month names from DBMonthNm, indexed by cDOB.Month - 1 in BuildTitleText and
		/// BuildPeriodText.
		/// </summary>
		private string[] vsnDBMonthNmG;

		/// <summary>
		/// Graph option names from AstrographOptNm, indexed by graphCategory - 1 for the heading
		/// prefix.
		/// </summary>
		private string[] vsnAStgraphOption;

		/// <summary>
		/// Separator texts: the first segment of the Minus and Comma resources, placed between
		/// heading parts.
		/// </summary>
		private string vsMinusNm;

		private string vsCommaNm;

		/// <summary>
		/// Integer bar heights for the single-series charts. It is filled from ShowAstrograph, the
		/// primary or secondary table, numerology life values or gem strengths, depending on the
		/// entry point.
		/// </summary>
		private int[] barValues;

		/// <summary>
		/// Category labels handed to the axis-drawing calls. The entry points rebuild it before
		/// drawing, one label per slot.
		/// </summary>
		private string[] vsgVarstaTable;

		/// <summary>
		/// Category strings returned by ShowAstrograph. For chart type 4 they hold numbers that
		/// RenderAstroChart converts to month-name indices.
		/// </summary>
		private string[] rawCategories;

		/// <summary>
		/// Number of slots drawn. It sets the category axis maximum (MaxX, or MaxY on the
		/// horizontal chart) and bounds every plotting loop, so the value arrays read in those
		/// loops need at least this many entries. It is a byte, and the table-driven loaders cap it
		/// at 15.
		/// </summary>
		private byte vsgNoOfTimesMax;

		/// <summary>
		/// Astrograph calculator created with the control and reused across calls. Its cDOB carries
		/// the date used by the headings, and its GraphCategory keeps whatever the last loader set.
		/// </summary>
		private AstroGraph gstAGraph = new AstroGraph();

		/// <summary>
		/// Passed to gstAGraph as SetMonthlyGraphNoOfDays and SetAddNoOfDaysInMonth before each
		/// ShowAstrograph call.
		/// </summary>
		private int monthlyDayCount;

		private int addedDayCount;

		/// <summary>
		/// Muhurta results: SetBarDataFromSecondaryTable reads Alf[n].Points and AlfTotMaxMarks[n]
		/// from it for each selected index.
		/// </summary>
		private MuhurtaProcess gstMp;

		/// <summary>
		/// Table for SetBarDataFromTable: column 0 holds a day/month/year date string and column 4
		/// a whole-number value.
		/// </summary>
		private DataTable primaryTable;

		/// <summary>
		/// Table for SetBarDataFromSecondaryTable; column 1 of row i holds the time text for slot
		/// i.
		/// </summary>
		private DataTable secondaryTable;

		/// <summary>
		/// Indices into gstMp's arrays, one per bar. Row i of secondaryTable is read alongside
		/// entry i, so the table needs at least as many rows as this array has entries.
		/// </summary>
		public int[] selectedIndices;

		/// <summary>
		/// Requested print size. Layout code subtracts fixed margins from it, scaled by nWidthScale
		/// and nHeightScale in some draw methods.
		/// </summary>
		private double nWidthMat;

		private double nHeightMat;

		private double nWidthScale;

		private double nHeightScale;

		/// <summary>
		/// Font size for axis text, legend labels and titles in the sized draw methods.
		/// </summary>
		private int gFontMat;

		/// <summary>
		/// Category label font size. ShowPlanetStrengths, ShowRasiValues, ShowRasiWeights and
		/// DrawGemChart set it; other paths reuse whatever it last held, which starts at 0.
		/// </summary>
		private int labelFontSize;

		/// <summary>
		/// Legend texts. The draw methods assign lineTwoText to primaryValueText and lineOneText to
		/// secondaryValueText, so the legend boxes pair with them crosswise.
		/// </summary>
		private string lineOneText;

		private string lineTwoText;

		private string lineThreeText;

		/// <summary>
		/// Category labels and values from the three ShowAstrograph calls in LoadCategorySeries.
		/// The single-category path reuses the primary pair.
		/// </summary>
		private string[] primaryCategories;

		private string[] secondaryCategories;

		private string[] tertiaryCategories;

		private int[] primaryValues;

		private int[] secondaryValues;

		private int[] tertiaryValues;

		/// <summary>
		/// Match scores parsed from scoreInputs by ShowAshtakootMatching; eight of them are
		/// plotted.
		/// </summary>
		private double[] scoreValues;

		private string[] scoreInputs;

		/// <summary>
		/// Shown in the ashtakoot title as the total, for example 24.5 becomes " 24.5 / 36".
		/// </summary>
		private double totalScore;

		/// <summary>
		/// Y range and tick spacing for the value, dual, triple and monthly charts, which do not
		/// use the fixed 0 to 100 scale.
		/// </summary>
		private double startValue;

		private double endValue;

		private double stepValue;

		/// <summary>
		/// Two-row series source for DrawDualSeriesChart: row 0 and row 1 become the two bar
		/// series.
		/// </summary>
		private double[][] matrixValues;

		/// <summary>
		/// Values for single-series value charts and for displayMode 2 lines.
		/// </summary>
		private double[] plotValues;

		private double[] planetScores;

		private double[][] planetMatrix;

		/// <summary>
		/// Read from index 1 upward by DrawTripleSeriesChart (index 0 is skipped), together with
		/// planetPointsAlt and ratingPoints, so each needs vsgNoOfTimesMax + 1 entries.
		/// </summary>
		private int[] planetStrengths;

		private int[] planetPointsAlt;

		private int[] ratingPoints;

		private double[] monthlyValues;

		/// <summary>
		/// Read at indices 1 to 12 by ShowRasiValues and ShowRasiWeights, so each needs at least 13
		/// entries.
		/// </summary>
		private int[] rasiValues;

		private short[] rasiWeights;

		private string remedyText;

		private string[] planetNames;

		private Remedies remedies;

		/// <summary>
		/// Nine gem strengths filled by Remedies.PlanetStrengthForGemSelection and sorted by
		/// LoadSortedGemStrengths.
		/// </summary>
		private int[] gemStrengths;

		/// <summary>
		/// Strength grid from Remedies, read as generationValues[row][planetIndex] for rows 0 to 8.
		/// </summary>
		private int[][] generationValues;

		/// <summary>
		/// From Remedies; ShowGemRemedy uses sortOrder[planetIndex] to pick the full planet name
		/// for the title.
		/// </summary>
		private byte[] sortOrder;

		/// <summary>
		/// From Remedies; ShowGemRemedy shows displayTexts[planetIndex + 1] after the planet name.
		/// </summary>
		private string[] displayTexts;

		public void RefreshLayout()
		{
		}

		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
		}

		/// <summary>
		/// Draws the astrograph or table-driven chart on a fixed 800 by 600 canvas, using
		/// barValues, vsgVarstaTable and vsgNoOfTimesMax as set by the caller.
		/// </summary>
		private void DrawAstroChart()
		{
			chartCanvas.Width = 800.0;
			chartCanvas.Height = 600.0;
			plotCanvas.Children.Clear();
			// Keeps the first child of chartCanvas and removes the rest of the previous drawing.
			// The canvas must already hold at least one child, or the count passed becomes
			// negative.
			chartCanvas.Children.RemoveRange(1, chartCanvas.Children.Count - 1);
			leoGraph = new ChartAxisRenderer();
			controlLeo = new ChartModel();
			lineLeo = new ChartSeriesStyle();
			// A fresh renderer, model and style per draw means no axis settings or series carry
			// over from an earlier chart.
			controlLeo.SetChartKind(ChartModel.ChartKind.VerticalBar);
			leoGraph.SetCanvas(plotCanvas);
			leoGraph.SetPlotCanvas(chartCanvas);
			labelGrid.RowDefinitions[0].Height = new GridLength(25.0);
			// The heading replaces any previous title text and uses font 09, overriding the family
			// and size ApplyHeadingFont set.
			titleText.Text = BuildHeadingText();
			titleText.FontFamily = vLeoFont.TextFamily09;
			titleText.FontSize = vLeoFont.TextSize09;
			leoGraph.SetMinX(0.0);
			// X runs from 0 to the slot count and Y is fixed at 0 to 100 with ticks every 10. With
			// 12 slots, bars sit at x = 1 to 12.
			leoGraph.SetMaxX(vsgNoOfTimesMax);
			leoGraph.SetMinY(0.0);
			leoGraph.SetMaxY(100.0);
			leoGraph.SetStepSize(1.0);
			leoGraph.SetTickStep(10.0);
			leoGraph.SetLineStyle(ChartAxisRenderer.LineStyle.Solid);
			leoGraph.SetLineBrush(gridBrush);
			leoGraph.SetGridBrush(GridMajorBrush);
			leoGraph.SetLabelBrush(new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor34));
			leoGraph.SetCategoryLabelBrush(new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor34));
			// Draws the axes and the category labels from vsgVarstaTable with the title, footer
			// and subtitle blocks.
			leoGraph.DrawLabeledAxesWithFonts(titleText, footerText, subtitleText, vsgVarstaTable, vLeoFont.TextFamily09, (int)vLeoFont.TextSize09, vLeoFont.TextFamily25);
			controlLeo.GetSeries().Clear();
			lineLeo = new ChartSeriesStyle();
			lineLeo.SetSecondaryBrush(BarBrush2);
			lineLeo.SetPrimaryBrush(BarBrush2);
			// Bars fill 0.85 of their slot width in this chart.
			lineLeo.SetScale(0.85);
			if (displayMode == 1)
			{
				for (int i = 0; i < vsgNoOfTimesMax; i++)
				{
					// Slot i is drawn at x = i + 1, so the first value lands on the first tick
					// after the origin.
					lineLeo.GetLine().Points.Add(new Point(i + 1, barValues[i]));
				}
				controlLeo.GetSeries().Add(lineLeo);
				controlLeo.DrawBars(leoGraph);
				return;
			}
			// displayMode 1 draws bars at whole x positions with DrawBars. displayMode 2 draws points
			// at half positions with DrawLines, centring each value in its slot. Any other mode draws
			// axes only.
			if (displayMode == 2)
			{
				for (int j = 0; j < vsgNoOfTimesMax; j++)
				{
					lineLeo.SetSecondaryBrush(AxisBrush);
					lineLeo.SetPrimaryBrush(AxisBrush);
					lineLeo.GetLine().Points.Add(new Point(j + 0.5, barValues[j]));
				}
				controlLeo.GetSeries().Add(lineLeo);
				controlLeo.DrawLines(leoGraph);
			}
		}

		/// <summary>
		/// Loads everything that depends on language, in an order that matters. The resource
		/// manager comes first, then the font scheme and vLeoFont. The brushes follow, and last
		/// LoadLocalizedArrays, which needs both resManager and vLeoFont.
		/// </summary>
		private void ApplyLanguage()
		{
			resManager = GlobalState.SetLanguageByIndex(gLanguageSelection);
			// A scheme name set before the language is used as given; otherwise one is looked up
			// for the current table language.
			if (schemaName != "")
			{
				GlobalState.FontSchemeName = schemaName;
			}
			else
			{
				// Takes the schname with the lowest schselect of at least 1 for the language.
				// Single quotes in the language name are doubled to stay inside the SQL literal,
				// and a null language becomes an empty string.
				GlobalState.FontSchemeName = GlobalState.GetFirstDataValue("Select schname from fontmaster where schlang='" + (GlobalState.TableLangName ?? string.Empty).Replace("'", "''") + "' and schselect>=1 order by schselect");
			}
			GlobalState.ApplyFontScheme();
			vLeoFont = GlobalState.BuildControlFontScheme();
			InitializeBrushes();
			LoadLocalizedArrays();
		}

		/// <summary>
		/// Sets the title colour and creates the series and grid brushes from the default colour
		/// scheme, so they follow the scheme chosen in ApplyLanguage.
		/// </summary>
		private void InitializeBrushes()
		{
			titleText.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
			GridMajorBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor34);
			gridBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor33);
			BarBrush1 = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor35);
			BarBrush2 = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor36);
			AxisBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor37);
		}

		public int GetChartType()
		{
			return chartType;
		}

		public void SetChartType(int value)
		{
			chartType = value;
		}

		public int GetGraphCategory()
		{
			return graphCategory;
		}

		public void SetGraphCategory(int value)
		{
			graphCategory = value;
		}

		public void SetDisplayMode(int value)
		{
			displayMode = value;
		}

		/// <summary>
		/// Headings read the date from gstAGraph.cDOB, not from birthDate, so this copy is what
		/// makes the new date appear.
		/// </summary>
		public void SetBirthDate(DtType value)
		{
			birthDate = value;
			gstAGraph.cDOB.Day = birthDate.Day;
			gstAGraph.cDOB.Month = birthDate.Month;
			gstAGraph.cDOB.Year = birthDate.Year;
		}

		public byte GetCultureId()
		{
			return gLanguageSelection;
		}

		/// <summary>
		/// Reloads resources and fonts at once, so SetSchemaName must be called before this if a
		/// specific font scheme is wanted.
		/// </summary>
		public void SetCultureId(byte value)
		{
			gLanguageSelection = value;
			ApplyLanguage();
		}

		public void SetSchemaName(string value)
		{
			schemaName = value;
		}

		public string GetSchemaName()
		{
			return schemaName;
		}

		/// <summary>
		/// Also writes the global GlobalFunction.gPackageType, which other code reading that field
		/// will see.
		/// </summary>
		public void SetPackageType(byte value)
		{
			packageType = value;
			GlobalFunction.gPackageType = packageType;
		}

		public byte GetChartCultureId()
		{
			return gOutLanguage;
		}

		/// <summary>
		/// Stores the chart language and reruns ApplyLanguage, which still loads resources by
		/// gLanguageSelection.
		/// </summary>
		public void SetChartCultureId(byte value)
		{
			gOutLanguage = value;
			ApplyLanguage();
		}

		public int GetSourceIndex()
		{
			return sourceIndex;
		}

		public void SetSourceIndex(int value)
		{
			sourceIndex = value;
		}

		public int GetSourceCount()
		{
			return sourceCount;
		}

		public void SetSourceCount(int value)
		{
			sourceCount = value;
		}

		public int GetMarginOffset()
		{
			return marginOffset;
		}

		public void SetMarginOffset(int value)
		{
			marginOffset = value;
		}

		/// <summary>
		/// Splits resource strings into arrays with ExpandTemplateSegments. Minus and Comma keep
		/// only their first segment. It ends with ApplyHeadingFont, so vLeoFont must already be
		/// built; ApplyLanguage calls it after building the font scheme.
		/// </summary>
		public void LoadLocalizedArrays()
		{
			vsnMonthName3G = GlobalState.ExpandTemplateSegments(resManager.GetString("AstroMonthNm3"), ref resManager);
			vsnDBMonthNmG = GlobalState.ExpandTemplateSegments(resManager.GetString("DBMonthNm"), ref resManager);
			vsnAStgraphOption = GlobalState.ExpandTemplateSegments(resManager.GetString("AstrographOptNm"), ref resManager);
			vsMinusNm = GlobalState.ExpandTemplateSegments(resManager.GetString("Minus"), ref resManager)[0];
			vsCommaNm = GlobalState.ExpandTemplateSegments(resManager.GetString("Comma"), ref resManager)[0];
			ApplyHeadingFont();
		}

		/// <summary>
		/// Default title style: family 08, size 16. DrawAstroChart later switches the title to
		/// family 09 and size 09.
		/// </summary>
		private void ApplyHeadingFont()
		{
			titleText.FontFamily = vLeoFont.TextFamily08;
			titleText.FontSize = vLeoFont.TextSize16;
		}

		/// <summary>
		/// Computes the astrograph, turns its categories into labels and draws. For chart type 4 a
		/// raw category "3" becomes vsnMonthName3G[3]; the value is used as the index directly, not
		/// minus one as in the headings. Other types use the raw strings as labels.
		/// </summary>
		internal void RenderAstroChart()
		{
			PrepareAstroGraph();
			vsgVarstaTable = new string[rawCategories.Length];
			if (chartType == 4)
			{
				for (int i = 0; i < rawCategories.Length; i++)
				{
					vsgVarstaTable[i] = vsnMonthName3G[Convert.ToInt32(rawCategories[i])];
				}
			}
			else
			{
				for (int j = 0; j < rawCategories.Length; j++)
				{
					vsgVarstaTable[j] = rawCategories[j];
				}
			}
			DrawAstroChart();
		}

		public int GetMonthlyDayCount()
		{
			return monthlyDayCount;
		}

		public void SetMonthlyDayCount(int value)
		{
			monthlyDayCount = value;
		}

		public int GetAddedDayCount()
		{
			return addedDayCount;
		}

		public void SetAddedDayCount(int value)
		{
			addedDayCount = value;
		}

		/// <summary>
		/// Pushes category, current date-time and day counts into gstAGraph in that order, then
		/// ShowAstrograph fills barValues, rawCategories and vsgNoOfTimesMax through its ref
		/// parameters.
		/// </summary>
		private void PrepareAstroGraph()
		{
			gstAGraph.GraphCategory = graphCategory;
			gstAGraph.SetAGraphCurrentDateTime();
			gstAGraph.SetMonthlyGraphNoOfDays = monthlyDayCount;
			gstAGraph.SetAddNoOfDaysInMonth = addedDayCount;
			gstAGraph.ShowAstrograph((byte)chartType, ref barValues, ref rawCategories, ref vsgNoOfTimesMax);
		}

		/// <summary>
		/// Builds "option - date" text for DrawAstroChart. With graphCategory 1, chartType 2 and
		/// cDOB month 3, it is the first option name, the separator, the third short month name,
		/// the separator, then the year. Chart type 5 gives year Y followed by Y + 9. Any other
		/// type returns an empty string, dropping the option prefix too.
		/// </summary>
		private string BuildHeadingText()
		{
			string text = string.Empty;
			text = vsnAStgraphOption[graphCategory - 1] + " " + vsMinusNm + " ";
			switch (chartType)
			{
				case 1:
					text = text + vsnMonthName3G[gstAGraph.cDOB.Month - 1] + " " + vsMinusNm + " " + gstAGraph.cDOB.Day.ToString() + " " + vsMinusNm + " " + gstAGraph.cDOB.Year.ToString();
					break;
				case 2:
					text = text + vsnMonthName3G[gstAGraph.cDOB.Month - 1] + " " + vsMinusNm + " " + gstAGraph.cDOB.Year;
					break;
				case 3:
					text = text + vsnMonthName3G[gstAGraph.cDOB.Month - 1] + " " + vsMinusNm + " " + gstAGraph.cDOB.Year;
					break;
				case 4:
					text += gstAGraph.cDOB.Year;
					break;
				case 5:
					text = text + gstAGraph.cDOB.Year + " " + vsMinusNm + " " + Convert.ToString(gstAGraph.cDOB.Year + 9);
					break;
				default:
					text = "";
					break;
			}
			return text;
		}

		public DataTable GetPrimaryTable()
		{
			return primaryTable;
		}

		public void SetPrimaryTable(DataTable value)
		{
			primaryTable = value;
		}

		public DataTable GetSecondaryTable()
		{
			return secondaryTable;
		}

		public void SetSecondaryTable(DataTable value)
		{
			secondaryTable = value;
		}

		public MuhurtaProcess GetMuhurtaProcess()
		{
			return gstMp;
		}

		public void SetMuhurtaProcess(MuhurtaProcess value)
		{
			gstMp = value;
		}

		/// <summary>
		/// Loads bars from primaryTable and draws them. At most 15 slots are drawn even if more
		/// rows are read. Negative values in column 4 are written back into the caller's table as 0
		/// before being read.
		/// </summary>
		public void SetBarDataFromTable(double width, double height, int fontSize, double widthScale, double heightScale)
		{
			nWidthMat = width;
			nHeightMat = height;
			gFontMat = fontSize;
			nWidthScale = widthScale;
			nHeightScale = heightScale;
			// For example 20 rows give 15 slots and 6 rows give 6.
			if (primaryTable.Rows.Count <= 15)
			{
				vsgNoOfTimesMax = Convert.ToByte(primaryTable.Rows.Count);
			}
			else
			{
				vsgNoOfTimesMax = 15;
			}
			for (int i = 0; i < primaryTable.Rows.Count; i++)
			{
				if (Convert.ToInt32(primaryTable.Rows[i][4]) < 0)
				{
					primaryTable.Rows[i][4] = 0;
				}
			}
			int rows = primaryTable.Rows.Count;
			barValues = new int[rows];
			vsgVarstaTable = new string[rows];
			// Labels and values are built for every row, though only the first vsgNoOfTimesMax are
			// drawn.
			for (int j = 0; j < rows; j++)
			{
				string text = primaryTable.Rows[j][4].ToString();
				barValues[j] = Convert.ToInt32(text);
				string text2 = primaryTable.Rows[j][0].ToString();
				// Column 0 is split on '/' as day/month/year. For instance "7/3/" followed by a
				// year becomes a DateTime, and an invalid day or month throws here.
				int year = Convert.ToInt32(text2.Split('/')[2]);
				int month = Convert.ToInt32(text2.Split('/')[1]);
				DateTime dateTime = new DateTime(year, month, Convert.ToInt32(text2.Split('/')[0]));
				// "dd/MM" yields "07/03" for that example. The '/' in a custom format is replaced
				// by the current culture's date separator.
				vsgVarstaTable[j] = dateTime.ToString("dd/MM");
			}
			DrawAstroChart();
		}

		/// <summary>
		/// Draws muhurta scores as percentages, one bar per selected index, labelled with the time
		/// from the matching row. An empty secondaryTable returns without drawing and leaves the
		/// previous chart data in place.
		/// </summary>
		public void SetBarDataFromSecondaryTable(double width, double height, int fontSize, double widthScale, double heightScale)
		{
			nWidthMat = width;
			nHeightMat = height;
			gFontMat = fontSize;
			nWidthScale = widthScale;
			nHeightScale = heightScale;
			if (secondaryTable.Rows.Count > 0)
			{
				barValues = new int[selectedIndices.Length];
				vsgVarstaTable = new string[selectedIndices.Length];
				TmType acTime = default(TmType);
				for (int i = 0; i < selectedIndices.Length; i++)
				{
					if (gstMp.AlfTotMaxMarks[selectedIndices[i]] != 0)
					{
						// Integer percentage, truncated: 17 points of 24 gives 1700 / 24 = 70. A
						// zero maximum is handled in the branch below and gives 0.
						barValues[i] = gstMp.Alf[selectedIndices[i]].Points * 100 / gstMp.AlfTotMaxMarks[selectedIndices[i]];
					}
					else
					{
						barValues[i] = 0;
					}
					// acTime is reused across iterations; StrToTmType overwrites it from row i's
					// time text before it is formatted back as the label.
					acTime.StrToTmType(secondaryTable.Rows[i][1].ToString());
					vsgVarstaTable[i] = acTime.TimeToStr();
				}
				// Caps the drawn count at 15 like the primary table path.
				if (barValues.Length <= 15)
				{
					vsgNoOfTimesMax = Convert.ToByte(barValues.Length);
				}
				else
				{
					vsgNoOfTimesMax = 15;
				}
				DrawAstroChart();
			}
		}

		/// <summary>
		/// Title for DrawComparisonChart: segment 10 of AstrologyOptNm, a separator, then the date
		/// by chart type. Day and year go through AppendTextWithPadding with width 2 and the
		/// current language. Types outside 1 to 5 return an empty string.
		/// </summary>
		private string BuildTitleText()
		{
			string text = string.Empty;
			switch (chartType)
			{
				case 1:
					text = GlobalState.ExpandTemplateSegments(resManager.GetString("AstrologyOptNm"), ref resManager)[10] + " " + vsMinusNm + " " + vsnDBMonthNmG[gstAGraph.cDOB.Month - 1] + vsCommaNm + " " + GlobalState.AppendTextWithPadding(gstAGraph.cDOB.Day.ToString(), 2, gLanguageSelection) + " " + GlobalState.AppendTextWithPadding(gstAGraph.cDOB.Year.ToString(), 2, gLanguageSelection);
					break;
				case 2:
					text = GlobalState.ExpandTemplateSegments(resManager.GetString("AstrologyOptNm"), ref resManager)[10] + " " + vsMinusNm + " " + vsnDBMonthNmG[gstAGraph.cDOB.Month - 1] + vsCommaNm + " " + GlobalState.AppendTextWithPadding(gstAGraph.cDOB.Year.ToString(), 2, gLanguageSelection);
					break;
				case 3:
					text = GlobalState.ExpandTemplateSegments(resManager.GetString("AstrologyOptNm"), ref resManager)[10] + " " + vsMinusNm + " " + vsnDBMonthNmG[gstAGraph.cDOB.Month - 1] + vsCommaNm + " " + GlobalState.AppendTextWithPadding(gstAGraph.cDOB.Year.ToString(), 2, gLanguageSelection);
					break;
				case 4:
					text = GlobalState.ExpandTemplateSegments(resManager.GetString("AstrologyOptNm"), ref resManager)[10] + " " + vsMinusNm + " " + GlobalState.AppendTextWithPadding(gstAGraph.cDOB.Year.ToString(), 2, gLanguageSelection);
					break;
				case 5:
					text = GlobalState.ExpandTemplateSegments(resManager.GetString("AstrologyOptNm"), ref resManager)[10] + " " + vsMinusNm + " " + gstAGraph.cDOB.Year + " " + vsMinusNm + " " + GlobalState.AppendTextWithPadding(Convert.ToString(gstAGraph.cDOB.Year + 9), 2, gLanguageSelection);
					break;
				default:
					text = "";
					break;
			}
			return text;
		}

		/// <summary>
		/// Date text for DrawSingleCategoryChart by period, which the caller passes as chartType.
		/// The separator sits directly after the month name with no space before it. Period 5 shows
		/// year Y, the separator, and padded Y + 9.
		/// </summary>
		private string BuildPeriodText(int period)
		{
			string text = string.Empty;
			switch (period)
			{
				case 1:
					text = vsnDBMonthNmG[gstAGraph.cDOB.Month - 1] + vsMinusNm + " " + GlobalState.AppendTextWithPadding(gstAGraph.cDOB.Day.ToString(), 2, gLanguageSelection) + " " + GlobalState.AppendTextWithPadding(gstAGraph.cDOB.Year.ToString(), 2, gLanguageSelection);
					break;
				case 2:
					text = vsnDBMonthNmG[gstAGraph.cDOB.Month - 1] + vsMinusNm + " " + GlobalState.AppendTextWithPadding(gstAGraph.cDOB.Year.ToString(), 2, gLanguageSelection);
					break;
				case 3:
					text = vsnDBMonthNmG[gstAGraph.cDOB.Month - 1] + vsMinusNm + " " + GlobalState.AppendTextWithPadding(gstAGraph.cDOB.Year.ToString(), 2, gLanguageSelection);
					break;
				case 4:
					text = GlobalState.AppendTextWithPadding(gstAGraph.cDOB.Year.ToString(), 2, gLanguageSelection);
					break;
				case 5:
					text = gstAGraph.cDOB.Year + " " + vsMinusNm + " " + GlobalState.AppendTextWithPadding(Convert.ToString(gstAGraph.cDOB.Year + 9), 2, gLanguageSelection);
					break;
				default:
					text = "";
					break;
			}
			return text;
		}

		public string GetLineOneText()
		{
			return lineOneText;
		}

		public void SetLineOneText(string value)
		{
			lineOneText = value;
		}

		public string GetLineTwoText()
		{
			return lineTwoText;
		}

		public void SetLineTwoText(string value)
		{
			lineTwoText = value;
		}

		public string GetLineThreeText()
		{
			return lineThreeText;
		}

		public void SetLineThreeText(string value)
		{
			lineThreeText = value;
		}

		/// <summary>
		/// Draws the three-category astrograph comparison with two bar series. It sizes the grids
		/// from nWidthMat and nHeightMat: width 600 and scale 1 give a 585-wide panel, and height
		/// 400 with scale 1 gives a 355-high chart canvas. It draws bars whatever displayMode
		/// holds.
		/// </summary>
		private void DrawComparisonChart()
		{
			outerGrid.Width = nWidthMat;
			outerGrid.Height = nHeightMat;
			labelPanel.Width = nWidthMat - 15.0 * nWidthScale;
			labelPanel.Height = nHeightMat;
			labelGrid.Width = nWidthMat - 15.0 * nWidthScale;
			labelGrid.Height = nHeightMat;
			chartCanvas.Width = labelPanel.Width;
			chartCanvas.Height = labelPanel.Height - 45.0 * nHeightScale;
			plotCanvas.Children.Clear();
			plotCanvas.Width = chartCanvas.Width;
			plotCanvas.Height = chartCanvas.Height;
			leoGraph = new ChartAxisRenderer();
			controlLeo = new ChartModel();
			lineLeo = new ChartSeriesStyle();
			controlLeo.SetChartKind(ChartModel.ChartKind.VerticalBar);
			leoGraph.SetCanvas(plotCanvas);
			leoGraph.SetPlotCanvas(chartCanvas);
			leoGraph.SetTitle(BuildTitleText());
			leoGraph.SetMinX(0.0);
			leoGraph.SetMaxX(vsgNoOfTimesMax);
			leoGraph.SetMinY(0.0);
			leoGraph.SetMaxY(100.0);
			leoGraph.SetStepSize(1.0);
			leoGraph.SetTickStep(10.0);
			// Chart types 3 and 4 set a footer caption; other types keep whatever footer text is
			// already there.
			if (chartType == 3)
			{
				footerText.Text = GlobalState.ExpandTemplateSegments(resManager.GetString("PrnAstroGraph"), ref resManager)[0];
			}
			else if (chartType == 4)
			{
				footerText.Text = GlobalState.ExpandTemplateSegments(resManager.GetString("Month1"), ref resManager)[0];
			}
			subtitleText.Text = GlobalState.ExpandTemplateSegments(resManager.GetString("PrnAstroGraph"), ref resManager)[1];
			footerText.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
			subtitleText.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
			primaryColorBox.Visibility = Visibility.Visible;
			secondaryColorBox.Visibility = Visibility.Visible;
			primaryValueText.Visibility = Visibility.Visible;
			secondaryValueText.Visibility = Visibility.Visible;
			primaryValueText.FontFamily = vLeoFont.TextFamily08;
			secondaryValueText.FontFamily = vLeoFont.TextFamily08;
			primaryValueText.FontSize = gFontMat;
			secondaryValueText.FontSize = gFontMat;
			primaryValueText.FontWeight = FontWeights.Bold;
			secondaryValueText.FontWeight = FontWeights.Bold;
			primaryValueText.Text = lineTwoText;
			secondaryValueText.Text = lineOneText;
			// Legend pairs BarBrush1 with lineTwoText and BarBrush2 with lineOneText, matching the
			// series colours below.
			primaryColorBox.Background = BarBrush1;
			secondaryColorBox.Background = BarBrush2;
			leoGraph.SetLineStyle(ChartAxisRenderer.LineStyle.Solid);
			leoGraph.SetLineBrush(gridBrush);
			leoGraph.SetGridBrush(GridMajorBrush);
			leoGraph.SetLabelBrush(new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor34));
			leoGraph.SetCategoryLabelBrush(new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor34));
			titleViewbox.Visibility = Visibility.Visible;
			footerViewbox.Visibility = Visibility.Visible;
			legendGrid.Visibility = Visibility.Visible;
			labelGrid.RowDefinitions[0].Height = new GridLength(25.0);
			subtitleText.Visibility = Visibility.Visible;
			footerText.Visibility = Visibility.Visible;
			// Type 3 uses the offset rotated axis drawing, which also takes nWidthScale; other
			// types use the plain rotated version.
			if (chartType == 3)
			{
				leoGraph.DrawOffsetRotatedScaleAxes(titleText, footerText, subtitleText, vsgVarstaTable, gFontMat, vLeoFont.TextFamily08, vLeoFont.TextFamily25, labelFontSize, nWidthScale);
			}
			else
			{
				leoGraph.DrawRotatedScaleAxes(titleText, footerText, subtitleText, vsgVarstaTable, gFontMat, vLeoFont.TextFamily08, vLeoFont.TextFamily25, labelFontSize);
			}
			controlLeo.GetSeries().Clear();
			lineLeo = new ChartSeriesStyle();
			lineLeo.SetSecondaryBrush(BarBrush2);
			lineLeo.SetPrimaryBrush(BarBrush2);
			lineLeo.SetScale(0.85);
			// primaryValues fill the first series in BarBrush2 at x = i + 1.
			for (int i = 0; i < vsgNoOfTimesMax; i++)
			{
				lineLeo.GetLine().Points.Add(new Point(i + 1, primaryValues[i]));
			}
			controlLeo.GetSeries().Add(lineLeo);
			lineLeo = new ChartSeriesStyle();
			lineLeo.SetSecondaryBrush(BarBrush1);
			lineLeo.SetPrimaryBrush(BarBrush1);
			lineLeo.SetScale(0.85);
			for (int j = 0; j < vsgNoOfTimesMax; j++)
			{
				// secondaryValues fill the second series in BarBrush1, shifted 0.2 to the right so
				// the two bars of a slot sit side by side: slot 0 pairs x 1 with x 1.2.
				lineLeo.GetLine().Points.Add(new Point(j + 1 + 0.2, secondaryValues[j]));
			}
			controlLeo.GetSeries().Add(lineLeo);
			controlLeo.DrawBars(leoGraph);
		}

		/// <summary>
		/// Runs ShowAstrograph for categories 1, 2 and 3 into separate value and category arrays.
		/// Each call resets the current date-time and day counts first. vsgNoOfTimesMax is
		/// overwritten by each call, so the third call's count bounds the loops over the primary
		/// and secondary values.
		/// </summary>
		private void LoadCategorySeries()
		{
			gstAGraph.GraphCategory = 1;
			gstAGraph.SetAGraphCurrentDateTime();
			gstAGraph.SetMonthlyGraphNoOfDays = monthlyDayCount;
			gstAGraph.SetAddNoOfDaysInMonth = addedDayCount;
			gstAGraph.ShowAstrograph((byte)chartType, ref primaryValues, ref primaryCategories, ref vsgNoOfTimesMax);
			gstAGraph.GraphCategory = 2;
			gstAGraph.SetAGraphCurrentDateTime();
			gstAGraph.SetMonthlyGraphNoOfDays = monthlyDayCount;
			gstAGraph.SetAddNoOfDaysInMonth = addedDayCount;
			gstAGraph.ShowAstrograph((byte)chartType, ref secondaryValues, ref secondaryCategories, ref vsgNoOfTimesMax);
			gstAGraph.GraphCategory = 3;
			gstAGraph.SetAGraphCurrentDateTime();
			gstAGraph.SetMonthlyGraphNoOfDays = monthlyDayCount;
			gstAGraph.SetAddNoOfDaysInMonth = addedDayCount;
			gstAGraph.ShowAstrograph((byte)chartType, ref tertiaryValues, ref tertiaryCategories, ref vsgNoOfTimesMax);
		}

		/// <summary>
		/// Stores size and scale, loads the three category series, builds labels from the primary
		/// categories (month names for chart type 4) and draws the comparison chart.
		/// </summary>
		internal void ShowAstroGraph(double width, double height, int fontSize, double widthScale, double heightScale)
		{
			nWidthMat = width;
			nHeightMat = height;
			gFontMat = fontSize;
			nWidthScale = widthScale;
			nHeightScale = heightScale;
			LoadCategorySeries();
			vsgVarstaTable = new string[primaryCategories.Length];
			if (chartType == 4)
			{
				for (int i = 0; i < primaryCategories.Length; i++)
				{
					vsgVarstaTable[i] = vsnMonthName3G[Convert.ToInt32(primaryCategories[i])];
				}
			}
			else
			{
				for (int j = 0; j < primaryCategories.Length; j++)
				{
					vsgVarstaTable[j] = primaryCategories[j];
				}
			}
			DrawComparisonChart();
		}

		/// <summary>
		/// Same as ShowAstroGraph but for one category, drawn as a single series.
		/// </summary>
		internal void ShowAstroGraphForCategory(int category, double width, double height, int fontSize, double widthScale, double heightScale)
		{
			nWidthMat = width;
			nHeightMat = height;
			gFontMat = fontSize;
			nWidthScale = widthScale;
			nHeightScale = heightScale;
			LoadSingleCategory(category);
			vsgVarstaTable = new string[primaryCategories.Length];
			if (chartType == 4)
			{
				for (int i = 0; i < primaryCategories.Length; i++)
				{
					vsgVarstaTable[i] = vsnMonthName3G[Convert.ToInt32(primaryCategories[i])];
				}
			}
			else
			{
				for (int j = 0; j < primaryCategories.Length; j++)
				{
					vsgVarstaTable[j] = primaryCategories[j];
				}
			}
			DrawSingleCategoryChart();
		}

		/// <summary>
		/// Fills primaryValues, primaryCategories and vsgNoOfTimesMax for the given category and
		/// leaves gstAGraph.GraphCategory set to it.
		/// </summary>
		private void LoadSingleCategory(int category)
		{
			gstAGraph.GraphCategory = category;
			gstAGraph.SetAGraphCurrentDateTime();
			gstAGraph.SetMonthlyGraphNoOfDays = monthlyDayCount;
			gstAGraph.SetAddNoOfDaysInMonth = addedDayCount;
			gstAGraph.ShowAstrograph((byte)chartType, ref primaryValues, ref primaryCategories, ref vsgNoOfTimesMax);
		}

		/// <summary>
		/// Single-series version of DrawComparisonChart, with the same margins and axis choice. It
		/// uses BuildPeriodText for the title and BarBrush1 for the bars.
		/// </summary>
		private void DrawSingleCategoryChart()
		{
			outerGrid.Width = nWidthMat;
			outerGrid.Height = nHeightMat;
			labelPanel.Width = nWidthMat - 15.0 * nWidthScale;
			labelPanel.Height = nHeightMat;
			labelGrid.Width = nWidthMat - 15.0 * nWidthScale;
			labelGrid.Height = nHeightMat;
			chartCanvas.Width = labelPanel.Width;
			chartCanvas.Height = labelPanel.Height - 45.0 * nHeightScale;
			plotCanvas.Children.Clear();
			plotCanvas.Width = chartCanvas.Width;
			plotCanvas.Height = chartCanvas.Height;
			leoGraph = new ChartAxisRenderer();
			controlLeo = new ChartModel();
			lineLeo = new ChartSeriesStyle();
			controlLeo.SetChartKind(ChartModel.ChartKind.VerticalBar);
			leoGraph.SetCanvas(plotCanvas);
			leoGraph.SetPlotCanvas(chartCanvas);
			leoGraph.SetTitle(BuildPeriodText(chartType));
			leoGraph.SetMinX(0.0);
			leoGraph.SetMaxX(vsgNoOfTimesMax);
			leoGraph.SetMinY(0.0);
			leoGraph.SetMaxY(100.0);
			leoGraph.SetStepSize(1.0);
			leoGraph.SetTickStep(10.0);
			if (chartType == 3)
			{
				footerText.Text = GlobalState.ExpandTemplateSegments(resManager.GetString("PrnAstroGraph"), ref resManager)[0];
			}
			else if (chartType == 4)
			{
				footerText.Text = GlobalState.ExpandTemplateSegments(resManager.GetString("Month1"), ref resManager)[0];
			}
			subtitleText.Text = GlobalState.ExpandTemplateSegments(resManager.GetString("PrnAstroGraph"), ref resManager)[1];
			footerText.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
			subtitleText.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
			leoGraph.SetLineStyle(ChartAxisRenderer.LineStyle.Solid);
			leoGraph.SetLineBrush(gridBrush);
			leoGraph.SetGridBrush(GridMajorBrush);
			leoGraph.SetLabelBrush(new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor34));
			leoGraph.SetCategoryLabelBrush(new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor34));
			titleViewbox.Visibility = Visibility.Visible;
			footerViewbox.Visibility = Visibility.Visible;
			legendGrid.Visibility = Visibility.Visible;
			labelGrid.RowDefinitions[0].Height = new GridLength(25.0);
			subtitleText.Visibility = Visibility.Visible;
			footerText.Visibility = Visibility.Visible;
			if (chartType == 3)
			{
				leoGraph.DrawOffsetRotatedScaleAxes(titleText, footerText, subtitleText, vsgVarstaTable, gFontMat, vLeoFont.TextFamily08, vLeoFont.TextFamily25, labelFontSize, nWidthScale);
			}
			else
			{
				leoGraph.DrawRotatedScaleAxes(titleText, footerText, subtitleText, vsgVarstaTable, gFontMat, vLeoFont.TextFamily08, vLeoFont.TextFamily25, labelFontSize);
			}
			controlLeo.GetSeries().Clear();
			lineLeo = new ChartSeriesStyle();
			lineLeo.SetSecondaryBrush(BarBrush1);
			lineLeo.SetPrimaryBrush(BarBrush1);
			lineLeo.SetScale(0.85);
			for (int i = 0; i < vsgNoOfTimesMax; i++)
			{
				lineLeo.GetLine().Points.Add(new Point(i + 1, primaryValues[i]));
			}
			controlLeo.GetSeries().Add(lineLeo);
			controlLeo.DrawBars(leoGraph);
		}

		/// <summary>
		/// Draws numerology life values with labels "1", "2" and so on. The slot count is one less
		/// than the array length, so with 10 values nine bars are drawn at x 1 to 9, while ten
		/// labels and ten values are stored.
		/// </summary>
		public void ShowNumerologyGraph(double width, double height, int fontSize, double widthScale, double heightScale)
		{
			nWidthMat = width;
			nHeightMat = height;
			gFontMat = fontSize;
			nWidthScale = widthScale;
			nHeightScale = heightScale;
			Numerology numerology = new Numerology();
			int[] lifeValues;
			int label = 1;
			numerology.GraphNumerologyLife(out lifeValues);
			vsgNoOfTimesMax = (byte)(lifeValues.Length - 1);
			int count = lifeValues.Length;
			barValues = new int[count];
			vsgVarstaTable = new string[count];
			for (int i = 0; i < count; i++)
			{
				barValues[i] = lifeValues[i];
				vsgVarstaTable[i] = label.ToString();
				label++;
			}
			DrawNumerologyChart();
		}

		/// <summary>
		/// Margins here also subtract the font size: width 600, scale 1 and font 12 give a 568-wide
		/// panel, and height 400 gives a chart 400 - (40 + 12) = 348 high. Y is 0 to 100 with step
		/// 5.
		/// </summary>
		private void DrawNumerologyChart()
		{
			outerGrid.Width = nWidthMat;
			outerGrid.Height = nHeightMat;
			labelPanel.Width = nWidthMat - (20.0 * nWidthScale + gFontMat);
			labelPanel.Height = nHeightMat;
			labelGrid.Width = nWidthMat - (20.0 * nWidthScale + gFontMat);
			labelGrid.Height = nHeightMat;
			chartCanvas.Width = labelPanel.Width;
			chartCanvas.Height = labelPanel.Height - (40.0 * nHeightScale + gFontMat);
			plotCanvas.Children.Clear();
			plotCanvas.Width = chartCanvas.Width;
			plotCanvas.Height = chartCanvas.Height;
			leoGraph = new ChartAxisRenderer();
			controlLeo = new ChartModel();
			lineLeo = new ChartSeriesStyle();
			controlLeo.SetChartKind(ChartModel.ChartKind.VerticalBar);
			leoGraph.SetCanvas(plotCanvas);
			leoGraph.SetPlotCanvas(chartCanvas);
			leoGraph.SetTitle("");
			leoGraph.SetMinX(0.0);
			leoGraph.SetMaxX(vsgNoOfTimesMax);
			leoGraph.SetMinY(0.0);
			leoGraph.SetMaxY(100.0);
			leoGraph.SetStepSize(5.0);
			leoGraph.SetTickStep(10.0);
			footerText.Text = GlobalState.ExpandTemplateSegments(resManager.GetString("LongevityStrNm"), ref resManager)[1];
			subtitleText.Text = GlobalState.ExpandTemplateSegments(resManager.GetString("PrnAstroGraph"), ref resManager)[1];
			footerText.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
			subtitleText.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
			// No legend for this single series.
			legendGrid.Visibility = Visibility.Collapsed;
			leoGraph.SetLineStyle(ChartAxisRenderer.LineStyle.Solid);
			leoGraph.SetLineBrush(gridBrush);
			leoGraph.SetGridBrush(GridMajorBrush);
			leoGraph.SetLabelBrush(new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor34));
			leoGraph.SetCategoryLabelBrush(new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor34));
			titleViewbox.Visibility = Visibility.Visible;
			footerViewbox.Visibility = Visibility.Visible;
			subtitleText.Visibility = Visibility.Visible;
			footerText.Visibility = Visibility.Visible;
			leoGraph.DrawOffsetRotatedScaleAxes(titleText, footerText, subtitleText, vsgVarstaTable, gFontMat, vLeoFont.TextFamily08, vLeoFont.TextFamily25, labelFontSize, nWidthScale);
			controlLeo.GetSeries().Clear();
			lineLeo = new ChartSeriesStyle();
			lineLeo.SetSecondaryBrush(BarBrush2);
			lineLeo.SetPrimaryBrush(BarBrush2);
			// Unlike the other bar charts, this one also sets the stroke brush to the bar colour.
			lineLeo.SetStrokeBrush(BarBrush2);
			lineLeo.SetScale(0.85);
			if (displayMode == 1)
			{
				for (int i = 0; i < vsgNoOfTimesMax; i++)
				{
					lineLeo.GetLine().Points.Add(new Point(i + 1, barValues[i]));
				}
				controlLeo.GetSeries().Add(lineLeo);
				controlLeo.DrawBars(leoGraph);
				return;
			}
			if (displayMode == 2)
			{
				for (int j = 0; j < vsgNoOfTimesMax; j++)
				{
					lineLeo.GetLine().Points.Add(new Point(j + 0.5, barValues[j]));
				}
				controlLeo.GetSeries().Add(lineLeo);
				controlLeo.DrawLines(leoGraph);
			}
		}

		public void ShowAshtakootMatching()
		{
			vsgVarstaTable = GlobalState.ExpandTemplateSegments(resManager.GetString("lAshtakootMatching"), ref resManager);
			scoreValues = new double[scoreInputs.Length];
			for (int i = 0; i < scoreInputs.Length; i++)
			{
				scoreValues[i] = Convert.ToDouble(scoreInputs[i]);
			}
			vsgNoOfTimesMax = 8;
			DrawAshtakootChart();
		}

		/// <summary>
		/// Draws the match scores on a Y scale of 0 to 8 with a tick every unit. The title is built
		/// from two runs: the caption from segment 5 of tMatching, then the total out of 36 in
		/// family 25.
		/// </summary>
		private void DrawAshtakootChart()
		{
			chartCanvas.Width = 800.0;
			chartCanvas.Height = 600.0;
			plotCanvas.Children.Clear();
			chartCanvas.Children.RemoveRange(1, chartCanvas.Children.Count - 1);
			leoGraph = new ChartAxisRenderer();
			controlLeo = new ChartModel();
			lineLeo = new ChartSeriesStyle();
			controlLeo.SetChartKind(ChartModel.ChartKind.VerticalBar);
			leoGraph.SetCanvas(plotCanvas);
			leoGraph.SetPlotCanvas(chartCanvas);
			leoGraph.SetTitle("");
			leoGraph.SetMinX(0.0);
			leoGraph.SetMaxX(vsgNoOfTimesMax);
			leoGraph.SetMinY(0.0);
			leoGraph.SetMaxY(8.0);
			leoGraph.SetStepSize(1.0);
			leoGraph.SetTickStep(1.0);
			leoGraph.SetLineStyle(ChartAxisRenderer.LineStyle.Solid);
			leoGraph.SetLineBrush(gridBrush);
			leoGraph.SetGridBrush(GridMajorBrush);
			leoGraph.SetLabelBrush(new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor34));
			leoGraph.SetCategoryLabelBrush(new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor34));
			Run txt = new Run();
			txt.FontFamily = vLeoFont.TextFamily08;
			txt.FontSize = vLeoFont.TextSize09;
			txt.Text = GlobalState.ExpandTemplateSegments(resManager.GetString("tMatching"), ref resManager)[5];
			titleText.Inlines.Add(txt);
			txt = new Run();
			txt.FontFamily = vLeoFont.TextFamily25;
			txt.FontSize = vLeoFont.TextSize09;
			txt.Text = " " + totalScore.ToString() + " / 36";
			titleText.Inlines.Add(txt);
			leoGraph.DrawLabeledAxesWithFonts(titleText, footerText, subtitleText, vsgVarstaTable, vLeoFont.TextFamily08, (int)vLeoFont.TextSize16, vLeoFont.TextFamily25);
			controlLeo.GetSeries().Clear();
			lineLeo = new ChartSeriesStyle();
			lineLeo.SetSecondaryBrush(BarBrush2);
			lineLeo.SetPrimaryBrush(BarBrush2);
			lineLeo.SetScale(0.85);
			if (displayMode == 1)
			{
				// In bar mode the score series uses scale 0.25, set inside the loop with the same
				// values on each pass.
				for (int i = 0; i < vsgNoOfTimesMax; i++)
				{
					lineLeo.SetSecondaryBrush(BarBrush2);
					lineLeo.SetPrimaryBrush(BarBrush2);
					lineLeo.SetScale(0.25);
					lineLeo.GetLine().Points.Add(new Point(i + 1, scoreValues[i]));
				}
				controlLeo.GetSeries().Add(lineLeo);
				lineLeo = new ChartSeriesStyle();
				// The second pass fills a separate series with the maximum marks, and both series
				// are drawn together once below.
				for (int j = 0; j < vsgNoOfTimesMax; j++)
				{
					lineLeo.SetSecondaryBrush(AxisBrush);
					lineLeo.SetPrimaryBrush(AxisBrush);
					lineLeo.SetScale(0.2);
					// The reference bar for slot j has height j + 1, so slots 1 to 8 show
					// reference heights 1 to 8, drawn at scale 0.2 in AxisBrush.
					lineLeo.GetLine().Points.Add(new Point(j + 1, j + 1));
				}
				controlLeo.GetSeries().Add(lineLeo);
				controlLeo.DrawBars(leoGraph);
				return;
			}
			if (displayMode == 2)
			{
				for (int k = 0; k < vsgNoOfTimesMax; k++)
				{
					lineLeo.SetSecondaryBrush(AxisBrush);
					lineLeo.SetPrimaryBrush(AxisBrush);
					// displayMode 2 plots the same eight match scores as displayMode 1.
					lineLeo.GetLine().Points.Add(new Point(k + 0.5, scoreValues[k]));
				}
				controlLeo.GetSeries().Add(lineLeo);
				controlLeo.DrawLines(leoGraph);
			}
		}

		public string[] GetScoreInputs()
		{
			return scoreInputs;
		}

		public void SetScoreInputs(string[] value)
		{
			scoreInputs = value;
		}

		public double GetTotalScore()
		{
			return totalScore;
		}

		public void SetTotalScore(double value)
		{
			totalScore = value;
		}

		public double GetStartValue()
		{
			return startValue;
		}

		public void SetStartValue(double value)
		{
			startValue = value;
		}

		public double GetEndValue()
		{
			return endValue;
		}

		public void SetEndValue(double value)
		{
			endValue = value;
		}

		public double GetStepValue()
		{
			return stepValue;
		}

		public void SetStepValue(double value)
		{
			stepValue = value;
		}

		public double[] GetPlanetScores()
		{
			return planetScores;
		}

		public void SetPlanetScores(double[] value)
		{
			planetScores = value;
		}

		public double[][] GetPlanetMatrix()
		{
			return planetMatrix;
		}

		public void SetPlanetMatrix(double[][] value)
		{
			planetMatrix = value;
		}

		public int[] GetPlanetStrengths()
		{
			return planetStrengths;
		}

		public void SetPlanetStrengths(int[] value)
		{
			planetStrengths = value;
		}

		public int[] GetPlanetPointsAlt()
		{
			return planetPointsAlt;
		}

		public void SetPlanetPointsAlt(int[] value)
		{
			planetPointsAlt = value;
		}

		public int[] GetRatingPoints()
		{
			return ratingPoints;
		}

		public void SetRatingPoints(int[] value)
		{
			ratingPoints = value;
		}

		public double[] GetMonthlyValues()
		{
			return monthlyValues;
		}

		public void SetMonthlyValues(double[] value)
		{
			monthlyValues = value;
		}

		public int[] GetRasiValues()
		{
			return rasiValues;
		}

		public void SetRasiValues(int[] value)
		{
			rasiValues = value;
		}

		public short[] GetRasiWeights()
		{
			return rasiWeights;
		}

		public void SetRasiWeights(short[] value)
		{
			rasiWeights = value;
		}

		public string GetRemedyText()
		{
			return remedyText;
		}

		public void SetRemedyText(string value)
		{
			remedyText = value;
		}

		/// <summary>
		/// Shows planetScores against seven planet labels, entries 1 to 7 of AstroPlanetNm3 (entry
		/// 0 is skipped). Footer and subtitle are the literal texts "Koot" and "Marks".
		/// planetScores needs at least seven values.
		/// </summary>
		public void ShowPlanetStrengths(double width, double height, int fontSize, int labelSize)
		{
			nWidthMat = width;
			nHeightMat = height;
			gFontMat = fontSize;
			labelFontSize = labelSize;
			titleText.Text = "";
			footerText.Text = "Koot";
			subtitleText.Text = "Marks";
			string[] array = GlobalState.ExpandTemplateSegments(resManager.GetString("AstroPlanetNm3"), ref resManager);
			vsgVarstaTable = new string[7];
			for (int num = 1; num <= 7; num++)
			{
				vsgVarstaTable[num - 1] = array[num];
			}
			plotValues = new double[planetScores.Length];
			for (int i = 0; i < planetScores.Length; i++)
			{
				plotValues[i] = planetScores[i];
			}
			vsgNoOfTimesMax = (byte)vsgVarstaTable.Length;
			DrawValueChart();
		}

		/// <summary>
		/// Shows two rows of planetMatrix as paired bars. matrixValues refers to the same arrays as
		/// planetMatrix, and each row needs at least seven values.
		/// </summary>
		public void ShowPlanetMatrix(double width, double height, int fontSize)
		{
			nWidthMat = width;
			nHeightMat = height;
			gFontMat = fontSize;
			titleText.Text = "";
			footerText.Text = "Koot";
			subtitleText.Text = "Marks";
			string[] array = GlobalState.ExpandTemplateSegments(resManager.GetString("AstroPlanetNm3"), ref resManager);
			vsgVarstaTable = new string[7];
			for (int num = 1; num <= 7; num++)
			{
				vsgVarstaTable[num - 1] = array[num];
			}
			plotValues = new double[planetMatrix.Length];
			matrixValues = planetMatrix;
			vsgNoOfTimesMax = (byte)vsgVarstaTable.Length;
			DrawDualSeriesChart();
		}

		/// <summary>
		/// Uses the same seven planet labels and draws DrawTripleSeriesChart, which in bar mode
		/// reads planetStrengths, planetPointsAlt and ratingPoints from index 1 to 7.
		/// </summary>
		public void ShowPlanetPoints(double width, double height, int fontSize)
		{
			nWidthMat = width;
			nHeightMat = height;
			gFontMat = fontSize;
			titleText.Text = "";
			footerText.Text = "Koot";
			subtitleText.Text = "Marks";
			string[] array = GlobalState.ExpandTemplateSegments(resManager.GetString("AstroPlanetNm3"), ref resManager);
			vsgVarstaTable = new string[7];
			for (int num = 1; num <= 7; num++)
			{
				vsgVarstaTable[num - 1] = array[num];
			}
			plotValues = new double[planetStrengths.Length];
			for (int i = 1; i < 8; i++)
			{
				plotValues[i - 1] = planetStrengths[i];
			}
			plotValues = planetScores;
			vsgNoOfTimesMax = (byte)vsgVarstaTable.Length;
			DrawTripleSeriesChart();
		}

		/// <summary>
		/// Twelve slots labelled "1" to "12" with values copied from monthlyValues, which needs at
		/// least twelve entries.
		/// </summary>
		public void ShowMonthlyValues(double width, double height, int fontSize)
		{
			nWidthMat = width;
			nHeightMat = height;
			gFontMat = fontSize;
			titleText.Text = "";
			footerText.Text = "Koot";
			subtitleText.Text = "Marks";
			GlobalState.ExpandTemplateSegments(resManager.GetString("AstroPlanetNm3"), ref resManager);
			vsgVarstaTable = new string[12];
			for (int num = 1; num <= 12; num++)
			{
				vsgVarstaTable[num - 1] = num.ToString();
			}
			plotValues = new double[monthlyValues.Length];
			for (int i = 0; i < monthlyValues.Length; i++)
			{
				plotValues[i] = monthlyValues[i];
			}
			vsgNoOfTimesMax = (byte)vsgVarstaTable.Length;
			DrawMonthlyChart();
		}

		/// <summary>
		/// Labels come from AstroRasiNm2 by position: a resource with more than twelve segments
		/// overflows the twelve-slot array. Values come from rasiValues[1] to rasiValues[12].
		/// </summary>
		public void ShowRasiValues(double width, double height, int fontSize, int labelSize)
		{
			nWidthMat = width;
			nHeightMat = height;
			gFontMat = fontSize;
			labelFontSize = labelSize;
			titleText.Text = "";
			footerText.Text = "Koot";
			subtitleText.Text = "Marks";
			string[] array = GlobalState.ExpandTemplateSegments(resManager.GetString("AstroRasiNm2"), ref resManager);
			vsgVarstaTable = new string[12];
			for (int i = 0; i < array.Length; i++)
			{
				vsgVarstaTable[i] = array[i];
			}
			plotValues = new double[12];
			for (int num = 1; num <= 12; num++)
			{
				plotValues[num - 1] = rasiValues[num];
			}
			vsgNoOfTimesMax = (byte)vsgVarstaTable.Length;
			DrawValueChart();
		}

		/// <summary>
		/// Same layout as ShowRasiValues, drawing rasiWeights[1] to [12] widened from short to
		/// double.
		/// </summary>
		public void ShowRasiWeights(double width, double height, int fontSize, int labelSize)
		{
			nWidthMat = width;
			nHeightMat = height;
			gFontMat = fontSize;
			labelFontSize = labelSize;
			titleText.Text = "";
			footerText.Text = "Koot";
			subtitleText.Text = "Marks";
			string[] array = GlobalState.ExpandTemplateSegments(resManager.GetString("AstroRasiNm2"), ref resManager);
			vsgVarstaTable = new string[12];
			for (int i = 0; i < array.Length; i++)
			{
				vsgVarstaTable[i] = array[i];
			}
			plotValues = new double[12];
			for (int num = 1; num <= 12; num++)
			{
				plotValues[num - 1] = rasiWeights[num];
			}
			vsgNoOfTimesMax = (byte)vsgVarstaTable.Length;
			DrawValueChart();
		}

		/// <summary>
		/// Three bar series on a startValue to endValue scale with unscaled margins of 15 and 45.
		/// The series are planetStrengths in BarBrush1, planetPointsAlt in BarBrush2 and
		/// ratingPoints in AxisBrush. The legend therefore labels BarBrush1 with lineOneText,
		/// BarBrush2 with lineTwoText and AxisBrush with lineThreeText.
		/// </summary>
		private void DrawTripleSeriesChart()
		{
			outerGrid.Width = nWidthMat;
			outerGrid.Height = nHeightMat;
			labelPanel.Width = nWidthMat - 15.0;
			labelPanel.Height = nHeightMat;
			labelGrid.Width = nWidthMat - 15.0;
			labelGrid.Height = nHeightMat;
			chartCanvas.Width = labelPanel.Width;
			chartCanvas.Height = labelPanel.Height - 45.0;
			plotCanvas.Children.Clear();
			plotCanvas.Width = chartCanvas.Width;
			plotCanvas.Height = chartCanvas.Height;
			leoGraph = new ChartAxisRenderer();
			controlLeo = new ChartModel();
			lineLeo = new ChartSeriesStyle();
			controlLeo.SetChartKind(ChartModel.ChartKind.VerticalBar);
			leoGraph.SetCanvas(plotCanvas);
			leoGraph.SetPlotCanvas(chartCanvas);
			leoGraph.SetTitle("");
			leoGraph.SetMinX(0.0);
			leoGraph.SetMaxX(vsgNoOfTimesMax);
			leoGraph.SetMinY(startValue);
			leoGraph.SetMaxY(endValue);
			leoGraph.SetStepSize(1.0);
			leoGraph.SetTickStep(stepValue);
			leoGraph.SetLineStyle(ChartAxisRenderer.LineStyle.Solid);
			leoGraph.SetLineBrush(gridBrush);
			leoGraph.SetGridBrush(GridMajorBrush);
			leoGraph.SetLabelBrush(new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor34));
			leoGraph.SetCategoryLabelBrush(new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor34));
			legendGrid.Visibility = Visibility.Visible;
			primaryColorBox.Visibility = Visibility.Visible;
			secondaryColorBox.Visibility = Visibility.Visible;
			tertiaryColorBox.Visibility = Visibility.Visible;
			primaryValueText.Visibility = Visibility.Visible;
			secondaryValueText.Visibility = Visibility.Visible;
			tertiaryValueText.Visibility = Visibility.Visible;
			primaryValueText.FontFamily = vLeoFont.TextFamily08;
			secondaryValueText.FontFamily = vLeoFont.TextFamily08;
			tertiaryValueText.FontFamily = vLeoFont.TextFamily08;
			primaryValueText.FontSize = gFontMat;
			secondaryValueText.FontSize = gFontMat;
			tertiaryValueText.FontSize = gFontMat;
			primaryValueText.Text = lineTwoText;
			secondaryValueText.Text = lineOneText;
			tertiaryValueText.Text = lineThreeText;
			primaryColorBox.Background = BarBrush2;
			secondaryColorBox.Background = BarBrush1;
			tertiaryColorBox.Background = AxisBrush;
			leoGraph.DrawRotatedScaleAxes(titleText, footerText, subtitleText, vsgVarstaTable, gFontMat, vLeoFont.TextFamily08, vLeoFont.TextFamily25, labelFontSize);
			controlLeo.GetSeries().Clear();
			lineLeo = new ChartSeriesStyle();
			lineLeo.SetSecondaryBrush(BarBrush1);
			lineLeo.SetPrimaryBrush(BarBrush1);
			lineLeo.SetScale(0.8);
			ChartSeriesStyle secondLine = new ChartSeriesStyle();
			secondLine.SetSecondaryBrush(BarBrush2);
			secondLine.SetPrimaryBrush(BarBrush2);
			secondLine.SetScale(0.8);
			ChartSeriesStyle thirdLine = new ChartSeriesStyle();
			thirdLine.SetSecondaryBrush(AxisBrush);
			thirdLine.SetPrimaryBrush(AxisBrush);
			thirdLine.SetScale(0.8);
			if (displayMode == 1)
			{
				for (int i = 0; i < vsgNoOfTimesMax; i++)
				{
					// The getters return the same arrays as the fields, read from index 1 so slot
					// 0 takes element 1.
					lineLeo.GetLine().Points.Add(new Point(i + 1, GetPlanetStrengths()[i + 1]));
				}
				for (int j = 0; j < vsgNoOfTimesMax; j++)
				{
					secondLine.GetLine().Points.Add(new Point(j + 1, GetPlanetPointsAlt()[j + 1]));
				}
				for (int k = 0; k < vsgNoOfTimesMax; k++)
				{
					thirdLine.GetLine().Points.Add(new Point(k + 1, GetRatingPoints()[k + 1]));
				}
				controlLeo.GetSeries().Add(lineLeo);
				controlLeo.GetSeries().Add(secondLine);
				controlLeo.GetSeries().Add(thirdLine);
				controlLeo.DrawBars(leoGraph);
				return;
			}
			// Line mode draws only plotValues in BarBrush1.
			if (displayMode == 2)
			{
				for (int l = 0; l < vsgNoOfTimesMax; l++)
				{
					lineLeo.SetSecondaryBrush(BarBrush1);
					lineLeo.SetPrimaryBrush(BarBrush1);
					lineLeo.GetLine().Points.Add(new Point(l + 0.5, plotValues[l]));
				}
				controlLeo.GetSeries().Add(lineLeo);
				controlLeo.DrawLines(leoGraph);
			}
		}

		/// <summary>
		/// Two bar series from matrixValues: row 0 in BarBrush2 and row 1 in BarBrush1. The legend
		/// pairs row 1's colour with lineTwoText and row 0's with lineOneText.
		/// </summary>
		private void DrawDualSeriesChart()
		{
			outerGrid.Width = nWidthMat;
			outerGrid.Height = nHeightMat;
			labelPanel.Width = nWidthMat - 15.0;
			labelPanel.Height = nHeightMat;
			labelGrid.Width = nWidthMat - 15.0;
			labelGrid.Height = nHeightMat;
			chartCanvas.Width = labelPanel.Width;
			chartCanvas.Height = labelPanel.Height - 45.0;
			plotCanvas.Children.Clear();
			plotCanvas.Width = chartCanvas.Width;
			plotCanvas.Height = chartCanvas.Height;
			leoGraph = new ChartAxisRenderer();
			controlLeo = new ChartModel();
			lineLeo = new ChartSeriesStyle();
			controlLeo.SetChartKind(ChartModel.ChartKind.VerticalBar);
			leoGraph.SetCanvas(plotCanvas);
			leoGraph.SetPlotCanvas(chartCanvas);
			leoGraph.SetTitle("");
			leoGraph.SetMinX(0.0);
			leoGraph.SetMaxX(vsgNoOfTimesMax);
			leoGraph.SetMinY(startValue);
			leoGraph.SetMaxY(endValue);
			leoGraph.SetStepSize(1.0);
			leoGraph.SetTickStep(stepValue);
			leoGraph.SetLineStyle(ChartAxisRenderer.LineStyle.Solid);
			leoGraph.SetLineBrush(gridBrush);
			leoGraph.SetGridBrush(GridMajorBrush);
			leoGraph.SetLabelBrush(new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor34));
			leoGraph.SetCategoryLabelBrush(new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor34));
			legendGrid.Visibility = Visibility.Visible;
			primaryColorBox.Visibility = Visibility.Visible;
			secondaryColorBox.Visibility = Visibility.Visible;
			primaryValueText.Visibility = Visibility.Visible;
			secondaryValueText.Visibility = Visibility.Visible;
			primaryValueText.FontFamily = vLeoFont.TextFamily08;
			secondaryValueText.FontFamily = vLeoFont.TextFamily08;
			primaryValueText.FontSize = gFontMat;
			secondaryValueText.FontSize = gFontMat;
			primaryValueText.Text = lineTwoText;
			secondaryValueText.Text = lineOneText;
			primaryValueText.FontWeight = FontWeights.Bold;
			secondaryValueText.FontWeight = FontWeights.Bold;
			primaryColorBox.Background = BarBrush1;
			secondaryColorBox.Background = BarBrush2;
			leoGraph.DrawRotatedScaleAxes(titleText, footerText, subtitleText, vsgVarstaTable, gFontMat, vLeoFont.TextFamily08, vLeoFont.TextFamily25, labelFontSize);
			controlLeo.GetSeries().Clear();
			lineLeo = new ChartSeriesStyle();
			lineLeo.SetSecondaryBrush(BarBrush2);
			lineLeo.SetPrimaryBrush(BarBrush2);
			lineLeo.SetScale(0.8);
			ChartSeriesStyle secondLine = new ChartSeriesStyle();
			secondLine.SetSecondaryBrush(BarBrush1);
			secondLine.SetPrimaryBrush(BarBrush1);
			secondLine.SetScale(0.8);
			if (displayMode == 1)
			{
				for (int i = 0; i < vsgNoOfTimesMax; i++)
				{
					lineLeo.GetLine().Points.Add(new Point(i + 1, matrixValues[0][i]));
				}
				for (int j = 0; j < vsgNoOfTimesMax; j++)
				{
					secondLine.GetLine().Points.Add(new Point(j + 1, matrixValues[1][j]));
				}
				controlLeo.GetSeries().Add(lineLeo);
				controlLeo.GetSeries().Add(secondLine);
				controlLeo.DrawBars(leoGraph);
				return;
			}
			if (displayMode == 2)
			{
				for (int k = 0; k < vsgNoOfTimesMax; k++)
				{
					lineLeo.SetSecondaryBrush(AxisBrush);
					lineLeo.SetPrimaryBrush(AxisBrush);
					lineLeo.GetLine().Points.Add(new Point(k + 0.5, plotValues[k]));
				}
				controlLeo.GetSeries().Add(lineLeo);
				controlLeo.DrawLines(leoGraph);
			}
		}

		/// <summary>
		/// Single bar or line series from plotValues on the startValue to endValue scale. Only 25
		/// units are taken off the height here, so the chart is taller than in the dual and triple
		/// charts.
		/// </summary>
		private void DrawValueChart()
		{
			outerGrid.Width = nWidthMat;
			outerGrid.Height = nHeightMat;
			labelPanel.Width = nWidthMat - 15.0;
			labelPanel.Height = nHeightMat;
			labelGrid.Width = nWidthMat - 15.0;
			labelGrid.Height = nHeightMat;
			chartCanvas.Width = labelPanel.Width;
			chartCanvas.Height = labelPanel.Height - 25.0;
			plotCanvas.Children.Clear();
			plotCanvas.Width = chartCanvas.Width;
			plotCanvas.Height = chartCanvas.Height;
			leoGraph = new ChartAxisRenderer();
			controlLeo = new ChartModel();
			lineLeo = new ChartSeriesStyle();
			controlLeo.SetChartKind(ChartModel.ChartKind.VerticalBar);
			leoGraph.SetCanvas(plotCanvas);
			leoGraph.SetPlotCanvas(chartCanvas);
			leoGraph.SetTitle("");
			leoGraph.SetMinX(0.0);
			leoGraph.SetMaxX(vsgNoOfTimesMax);
			leoGraph.SetMinY(startValue);
			leoGraph.SetMaxY(endValue);
			leoGraph.SetStepSize(1.0);
			leoGraph.SetTickStep(stepValue);
			leoGraph.SetLineStyle(ChartAxisRenderer.LineStyle.Solid);
			leoGraph.SetLineBrush(gridBrush);
			leoGraph.SetGridBrush(GridMajorBrush);
			leoGraph.SetLabelBrush(new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor34));
			leoGraph.SetCategoryLabelBrush(new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor34));
			// Axis text uses gFontMat with families 08 and 25 and labels use labelFontSize.
			leoGraph.DrawRotatedScaleAxes(titleText, footerText, subtitleText, vsgVarstaTable, gFontMat, vLeoFont.TextFamily08, vLeoFont.TextFamily25, labelFontSize);
			controlLeo.GetSeries().Clear();
			lineLeo = new ChartSeriesStyle();
			lineLeo.SetSecondaryBrush(BarBrush2);
			lineLeo.SetPrimaryBrush(BarBrush2);
			lineLeo.SetScale(0.8);
			if (displayMode == 1)
			{
				for (int i = 0; i < vsgNoOfTimesMax; i++)
				{
					lineLeo.GetLine().Points.Add(new Point(i + 1, plotValues[i]));
				}
				controlLeo.GetSeries().Add(lineLeo);
				controlLeo.DrawBars(leoGraph);
				return;
			}
			if (displayMode == 2)
			{
				for (int j = 0; j < vsgNoOfTimesMax; j++)
				{
					lineLeo.SetSecondaryBrush(AxisBrush);
					lineLeo.SetPrimaryBrush(AxisBrush);
					lineLeo.GetLine().Points.Add(new Point(j + 0.5, plotValues[j]));
				}
				controlLeo.GetSeries().Add(lineLeo);
				controlLeo.DrawLines(leoGraph);
			}
		}

		/// <summary>
		/// Same as DrawValueChart except for the axis call, which uses labelFontSize as the main
		/// font size and family 25 for both text families.
		/// </summary>
		private void DrawMonthlyChart()
		{
			outerGrid.Width = nWidthMat;
			outerGrid.Height = nHeightMat;
			labelPanel.Width = nWidthMat - 15.0;
			labelPanel.Height = nHeightMat;
			labelGrid.Width = nWidthMat - 15.0;
			labelGrid.Height = nHeightMat;
			chartCanvas.Width = labelPanel.Width;
			chartCanvas.Height = labelPanel.Height - 25.0;
			plotCanvas.Children.Clear();
			plotCanvas.Width = chartCanvas.Width;
			plotCanvas.Height = chartCanvas.Height;
			leoGraph = new ChartAxisRenderer();
			controlLeo = new ChartModel();
			lineLeo = new ChartSeriesStyle();
			controlLeo.SetChartKind(ChartModel.ChartKind.VerticalBar);
			leoGraph.SetCanvas(plotCanvas);
			leoGraph.SetPlotCanvas(chartCanvas);
			leoGraph.SetTitle("");
			leoGraph.SetMinX(0.0);
			leoGraph.SetMaxX(vsgNoOfTimesMax);
			leoGraph.SetMinY(startValue);
			leoGraph.SetMaxY(endValue);
			leoGraph.SetStepSize(1.0);
			leoGraph.SetTickStep(stepValue);
			leoGraph.SetLineStyle(ChartAxisRenderer.LineStyle.Solid);
			leoGraph.SetLineBrush(gridBrush);
			leoGraph.SetGridBrush(GridMajorBrush);
			leoGraph.SetLabelBrush(new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor34));
			leoGraph.SetCategoryLabelBrush(new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor34));
			leoGraph.DrawRotatedScaleAxes(titleText, footerText, subtitleText, vsgVarstaTable, labelFontSize, vLeoFont.TextFamily25, vLeoFont.TextFamily25, labelFontSize);
			controlLeo.GetSeries().Clear();
			lineLeo = new ChartSeriesStyle();
			lineLeo.SetSecondaryBrush(BarBrush2);
			lineLeo.SetPrimaryBrush(BarBrush2);
			lineLeo.SetScale(0.8);
			if (displayMode == 1)
			{
				for (int i = 0; i < vsgNoOfTimesMax; i++)
				{
					lineLeo.GetLine().Points.Add(new Point(i + 1, plotValues[i]));
				}
				controlLeo.GetSeries().Add(lineLeo);
				controlLeo.DrawBars(leoGraph);
				return;
			}
			if (displayMode == 2)
			{
				for (int j = 0; j < vsgNoOfTimesMax; j++)
				{
					lineLeo.SetSecondaryBrush(AxisBrush);
					lineLeo.SetPrimaryBrush(AxisBrush);
					lineLeo.GetLine().Points.Add(new Point(j + 0.5, plotValues[j]));
				}
				controlLeo.GetSeries().Add(lineLeo);
				controlLeo.DrawLines(leoGraph);
			}
		}

		/// <summary>
		/// Sorts the gem strengths and draws them as horizontal bars, with segment 2 of
		/// PrnRatnaVicharStr as the title. Passing false leaves the header visibility as it already
		/// is.
		/// </summary>
		internal void ShowRatnaVichar(int planetIndex, double width, double height, int fontSize, double widthScale, double heightScale)
		{
			nWidthMat = width;
			nHeightMat = height;
			gFontMat = fontSize;
			nWidthScale = widthScale;
			nHeightScale = heightScale;
			LoadSortedGemStrengths(planetIndex);
			DrawHorizontalChart(GlobalState.ExpandTemplateSegments(resManager.GetString("PrnRatnaVicharStr"), ref resManager)[2], false);
		}

		/// <summary>
		/// Draws one planet's row of generation strengths as nine vertical bars labelled with names
		/// 1 to 9 of AstroPlanetNm2. The title is the full name at sortOrder[planetIndex] and the
		/// value text at displayTexts[planetIndex + 1].
		/// </summary>
		internal void ShowGemRemedy(int planetIndex, double width, double height, int fontSize, double widthScale, double heightScale)
		{
			nWidthMat = width;
			nHeightMat = height;
			gFontMat = fontSize;
			nWidthScale = widthScale;
			nHeightScale = heightScale;
			LoadGenerationStrengths(planetIndex);
			vsgNoOfTimesMax = 9;
			vsgVarstaTable = new string[sortOrder.Length];
			planetNames = GlobalState.ExpandTemplateSegments(resManager.GetString("AstroPlanetNm2"), ref resManager);
			string[] fullNames = GlobalState.ExpandTemplateSegments(resManager.GetString("AstroPlanetNm"), ref resManager);
			for (int i = 0; i < 9; i++)
			{
				vsgVarstaTable[i] = planetNames[i + 1];
			}
			DrawGemChart(fullNames[sortOrder[planetIndex]], displayTexts[planetIndex + 1], false);
		}

		/// <summary>
		/// Orders the nine gem strengths into barValues and matching planet labels, smallest first.
		/// Each pass scans the strengths not yet used and keeps the lowest one not above 150; on a
		/// tie the later planet wins because of the &gt;= test. For strengths 40, 10, 40 the order
		/// is planet 2 (10), planet 3 (40), then planet 1 (40).
		/// </summary>
		private void LoadSortedGemStrengths(int planetIndex)
		{
			remedies = new Remedies();
			remedies.PlanetStrengthForGemSelection(ref gemStrengths, ref sortOrder, ref generationValues, ref displayTexts);
			barValues = new int[9];
			Hashtable strengths = new Hashtable();
			Hashtable used = new Hashtable();
			for (int i = 0; i < 9; i++)
			{
				strengths.Add(i, gemStrengths[i]);
			}
			vsgNoOfTimesMax = 9;
			vsgVarstaTable = new string[sortOrder.Length];
			planetNames = GlobalState.ExpandTemplateSegments(resManager.GetString("AstroPlanetNm3"), ref resManager);
			int position = 0;
			int planet = 0;
			// 150 is the starting ceiling, so a strength above 150 is never picked, and its slot
			// keeps bar 0 and no label.
			int strength = 150;
			bool found = false;
			while (true)
			{
				found = false;
				for (int j = 0; j < strengths.Count; j++)
				{
					// used maps position to planet number, so ContainsValue checks whether planet
					// j + 1 has already been placed.
					if (strength >= Convert.ToInt32(strengths[j]) && !used.ContainsValue(j + 1))
					{
						strength = Convert.ToInt32(strengths[j]);
						planet = j + 1;
						found = true;
					}
				}
				// The loop ends when a pass finds no unused strength at or below the ceiling,
				// after at most nine placements.
				if (!found)
				{
					break;
				}
				barValues[position] = strength;
				used.Add(position, planet);
				// Planet numbers are 1-based here, so entry 0 of AstroPlanetNm3 is never used as a
				// label.
				vsgVarstaTable[position] = planetNames[planet];
				position++;
				strength = 150;
			}
		}

		/// <summary>
		/// Reloads the Remedies data and takes column planetIndex of generationValues for rows 0 to
		/// 8 as the nine bar heights.
		/// </summary>
		private void LoadGenerationStrengths(int planetIndex)
		{
			remedies = new Remedies();
			remedies.PlanetStrengthForGemSelection(ref gemStrengths, ref sortOrder, ref generationValues, ref displayTexts);
			barValues = new int[9];
			for (byte i = 0; i < 9; i++)
			{
				barValues[i] = generationValues[i][planetIndex];
			}
		}

		/// <summary>
		/// Vertical bar chart on a fixed 0 to 100 scale. The title is the planet name at gFontMat
		/// followed by " - " and the value at labelFontSize. For languages other than 0 and 11 that
		/// size is gFontMat - 4, so 14 becomes 10.
		/// </summary>
		private void DrawGemChart(string planetName, string remedyValue, bool showHeaders)
		{
			outerGrid.Width = nWidthMat;
			outerGrid.Height = nHeightMat;
			labelPanel.Width = nWidthMat - 15.0 * nWidthScale;
			labelPanel.Height = nHeightMat;
			labelGrid.Width = nWidthMat - 15.0 * nWidthScale;
			labelGrid.Height = nHeightMat;
			chartCanvas.Width = labelPanel.Width;
			chartCanvas.Height = labelPanel.Height - 45.0 * nHeightScale;
			plotCanvas.Children.Clear();
			plotCanvas.Width = chartCanvas.Width;
			plotCanvas.Height = chartCanvas.Height;
			leoGraph = new ChartAxisRenderer();
			controlLeo = new ChartModel();
			lineLeo = new ChartSeriesStyle();
			controlLeo.SetChartKind(ChartModel.ChartKind.VerticalBar);
			leoGraph.SetCanvas(plotCanvas);
			leoGraph.SetPlotCanvas(chartCanvas);
			leoGraph.SetTitle("");
			leoGraph.SetMinX(0.0);
			leoGraph.SetMaxX(vsgNoOfTimesMax);
			leoGraph.SetMinY(0.0);
			leoGraph.SetMaxY(100.0);
			leoGraph.SetStepSize(1.0);
			leoGraph.SetTickStep(10.0);
			footerText.Text = GlobalState.ExpandTemplateSegments(resManager.GetString("KPOptNm1"), ref resManager)[0];
			subtitleText.Text = GlobalState.ExpandTemplateSegments(resManager.GetString("PrnAstroGraph"), ref resManager)[1];
			footerText.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
			subtitleText.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
			leoGraph.SetLineStyle(ChartAxisRenderer.LineStyle.Solid);
			leoGraph.SetLineBrush(gridBrush);
			leoGraph.SetGridBrush(GridMajorBrush);
			leoGraph.SetLabelBrush(new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor34));
			leoGraph.SetCategoryLabelBrush(new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor34));
			legendViewbox.Stretch = Stretch.None;
			if (showHeaders)
			{
				titleViewbox.Visibility = Visibility.Visible;
				footerViewbox.Visibility = Visibility.Visible;
				subtitleText.Visibility = Visibility.Visible;
				footerText.Visibility = Visibility.Visible;
			}
			Run txt = new Run();
			txt.Text = planetName;
			txt.FontSize = gFontMat;
			txt.FontFamily = vLeoFont.TextFamily08;
			titleText.Inlines.Add(txt);
			if (gLanguageSelection != 0 && gLanguageSelection != 11)
			{
				labelFontSize = gFontMat - 4;
			}
			else
			{
				labelFontSize = gFontMat;
			}
			txt = new Run();
			txt.Text = " - " + remedyValue;
			txt.FontSize = labelFontSize;
			txt.FontFamily = vLeoFont.TextFamily25;
			titleText.Inlines.Add(txt);
			// This axis call takes no title block; the title is carried by the runs added to
			// titleText above.
			leoGraph.DrawBarChartAxes(footerText, subtitleText, vsgVarstaTable, gFontMat, vLeoFont.TextFamily08, vLeoFont.TextFamily25, labelFontSize);
			controlLeo.GetSeries().Clear();
			lineLeo = new ChartSeriesStyle();
			lineLeo.SetSecondaryBrush(BarBrush2);
			lineLeo.SetPrimaryBrush(BarBrush2);
			lineLeo.SetScale(0.85);
			for (int i = 0; i < vsgNoOfTimesMax; i++)
			{
				lineLeo.GetLine().Points.Add(new Point(i + 1, barValues[i]));
			}
			controlLeo.GetSeries().Add(lineLeo);
			controlLeo.DrawBars(leoGraph);
		}

		/// <summary>
		/// Horizontal bar chart with the axes swapped: X holds values from 0 to 100 with step 10,
		/// and Y holds the slots from 0 to vsgNoOfTimesMax with tick 1. Subtitle and footer use the
		/// same two resources as DrawGemChart in swapped places. labelFontSize is not set here and
		/// keeps its last value.
		/// </summary>
		private void DrawHorizontalChart(string title, bool showHeaders)
		{
			outerGrid.Width = nWidthMat;
			outerGrid.Height = nHeightMat;
			labelPanel.Width = nWidthMat - 15.0 * nWidthScale;
			labelPanel.Height = nHeightMat;
			labelGrid.Width = nWidthMat - 15.0 * nWidthScale;
			labelGrid.Height = nHeightMat;
			chartCanvas.Width = labelPanel.Width;
			chartCanvas.Height = labelPanel.Height - 45.0 * nHeightScale;
			plotCanvas.Children.Clear();
			plotCanvas.Width = chartCanvas.Width;
			plotCanvas.Height = chartCanvas.Height;
			leoGraph = new ChartAxisRenderer();
			controlLeo = new ChartModel();
			lineLeo = new ChartSeriesStyle();
			controlLeo.SetChartKind(ChartModel.ChartKind.HorizontalBar);
			leoGraph.SetCanvas(plotCanvas);
			leoGraph.SetPlotCanvas(chartCanvas);
			leoGraph.SetTitle(title);
			leoGraph.SetMinX(0.0);
			leoGraph.SetMaxX(100.0);
			leoGraph.SetMinY(0.0);
			leoGraph.SetMaxY(vsgNoOfTimesMax);
			leoGraph.SetStepSize(10.0);
			leoGraph.SetTickStep(1.0);
			subtitleText.Text = GlobalState.ExpandTemplateSegments(resManager.GetString("KPOptNm1"), ref resManager)[0];
			footerText.Text = GlobalState.ExpandTemplateSegments(resManager.GetString("PrnAstroGraph"), ref resManager)[1];
			footerText.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
			subtitleText.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
			leoGraph.SetLineStyle(ChartAxisRenderer.LineStyle.Solid);
			leoGraph.SetLineBrush(gridBrush);
			leoGraph.SetGridBrush(GridMajorBrush);
			leoGraph.SetLabelBrush(new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor34));
			leoGraph.SetCategoryLabelBrush(new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor34));
			legendViewbox.Stretch = Stretch.None;
			if (showHeaders)
			{
				titleViewbox.Visibility = Visibility.Visible;
				footerViewbox.Visibility = Visibility.Visible;
				subtitleText.Visibility = Visibility.Visible;
				footerText.Visibility = Visibility.Visible;
			}
			leoGraph.DrawTickLabelAxes(titleText, footerText, subtitleText, vsgVarstaTable, gFontMat, vLeoFont.TextFamily08, vLeoFont.TextFamily25, labelFontSize);
			controlLeo.GetSeries().Clear();
			lineLeo = new ChartSeriesStyle();
			lineLeo.SetSecondaryBrush(BarBrush2);
			lineLeo.SetPrimaryBrush(BarBrush2);
			lineLeo.SetScale(0.85);
			for (int i = 0; i < vsgNoOfTimesMax; i++)
			{
				// Points are (value, slot): a strength of 40 in slot 0 becomes a bar from 0 to 40
				// on the first row.
				lineLeo.GetLine().Points.Add(new Point(barValues[i], i + 1));
			}
			controlLeo.GetSeries().Add(lineLeo);
			controlLeo.DrawBars(leoGraph);
		}
	}
}
