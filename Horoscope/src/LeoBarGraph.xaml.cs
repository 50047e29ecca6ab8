/*
 * Draws bar and line charts for several astrological and statistical result sets inside a WPF user
 * control. Callers supply data through properties or method arguments and then call a public entry
 * method. That method fills shared fields such as DataTDayXLable, DataTDayYValue, ChartArr,
 * m_DataArr, m_DataArr1d and dataArrLength, then passes control to a private drawing routine. Each
 * drawing routine empties both canvases, builds a fresh axis renderer, chart model and series
 * style, sets up the axes and labels, adds series and draws them; most routines draw bars when
 * iAstroGraphType is 1 and lines when it is 2. A language setter must run before any draw, because
 * it loads the resources, theme fonts and brushes that every routine reads.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using DallaRa;


namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoBarGraph.xaml
    /// </summary>
    public partial class LeoBarGraph : UserControl
    {
        #region Local Variable

        /// <summary>
        /// Renderer, model and series style are replaced with new instances at the start of each
        /// drawing routine. Between calls they describe only the last chart drawn, and nothing
        /// passes from one chart to the next through them.
        /// </summary>
        private ChartAxisRenderer pgline;
        private ChartModel pgimg;
        private ChartSeriesStyle lineSerie;
        private double iMatchValue;
        /// <summary>
        /// One value per x position for single-series charts. ShadbalGraph, ShodyaGraph,
        /// IshtaphalGraph, BhavabalaGraph, SarvashtakaGraph and BhinnashtakGraph fill it. mgraph
        /// reads it, and so do the line modes of graphshodhya and graphishta.
        /// </summary>
        private double[] ChartArr;
        /// <summary>
        /// Y range and tick step used by graphshodhya, graphishta and mgraph, exposed through
        /// YminValue, YmaxValue and YtickValue. With the defaults the axis runs from 0 to 100 in
        /// steps of 10.
        /// </summary>
        private double tlmgYMinValue;
        private double tlmgYMaxValue = 100;
        private double tlmgYTickValue = 10;
        /// <summary>
        /// Two-row jagged array for the bar mode of graphishta. IshtaphalGraph points it at the
        /// caller's ishtaphalArray itself, not at a copy.
        /// </summary>
        private double[][] ChartArr1;
        /// <summary>
        /// Raw text results. AshtkootGraph converts each entry to a double in ashtakootValues
        /// before drawing.
        /// </summary>
        private string[] AshatkootResultsArr;
        private double[] ShadBalArr;
        private double[][] ishtaphalArray;
        private int[] ShodyaArr;
        private int[] ShodyaArr1;
        private int[] ShodyaArr2;
        private double[] BhavabalArray;
        private int[] SarvashtakArray;
        private Int16[] BhinnashtakArr;
        /// <summary>
        /// Language index passed to GlobalState.SetLanguageByIndex. LanguageChange is only stored:
        /// setting it reloads the language using nLocalLanguage, not its own value.
        /// </summary>
        private byte nLocalLanguage;
        private byte LanguageChange;
        private ThemePalette themePalette;
        private System.Resources.ResourceManager MainRes;
        /// <summary>
        /// Theme brushes built by SetGraphColors. As reference-type fields they are null until a
        /// language setter has run, and every drawing routine passes them to the renderer and the
        /// series styles.
        /// </summary>
        public SolidColorBrush SBrush;
        public SolidColorBrush SBrushY;
        public SolidColorBrush SBrushR1;
        public SolidColorBrush SBrushR2;
        public SolidColorBrush gPenBorder;
        public SolidColorBrush gPenGridLine;
        public SolidColorBrush gPenR3;
        /// <summary>
        /// Chooses the drawing mode: 1 draws bars and 2 draws lines. In the routines that branch on
        /// it, any other value draws the axes with no series.
        /// </summary>
        private int iAstroGraphType;
        /// <summary>
        /// Last value given to SetGraphCalcDateTime. Its day, month and year are also copied into
        /// m_AGraph.cDOB.
        /// </summary>
        private DtType GraphCalcDateTime;
        private byte nPackageType;
        private int nSelectionIndexMain;
        private int nSelectionSubIndex;
        private int nSelectionSubSubIndex;
        private string[] AstrographMonthNmArr;
        private string[] AstrographPlanetNmArr;
        private string[] AstrographOptNmArr;
        private string MinusStr;
        /// <summary>
        /// Integer bar heights shared by ayurdaysgraph1, NumerologyLifetimeGraphAyurdays and
        /// RemedyGraph. Each entry method that feeds them replaces or refills this array before
        /// drawing.
        /// </summary>
        private int[] DataTDayYValue;
        private double[] ashtakootValues;
        /// <summary>
        /// X-axis labels shared by every drawing routine and exposed through SetXLabelArray. Many
        /// entry methods overwrite it, so labels set by a caller last only until the next such
        /// call.
        /// </summary>
        private string[] DataTDayXLable;
        private string[] AyushyaMonthDate;
        private string XLabelHead;
        private string YLabelHead;
        /// <summary>
        /// Number of x positions drawn by the single-series routines and the statistics charts. As
        /// a byte it holds 0 to 255, and the unchecked (byte) casts from int keep only the low
        /// eight bits, so an interval of 300 becomes 44.
        /// </summary>
        private byte dataArrLength;
        /// <summary>
        /// Graph type passed to AstroGraph.ShowAstrograph. It also picks the date format in
        /// DescriptionAstroGraph and CategoryGraphHeading and the label mode in DrawMonthlyChart.
        /// </summary>
        private int AstroGraphType = 4;
        /// <summary>
        /// 1-based category given to m_AGraph for the monthly chart. DescriptionAstroGraph
        /// subtracts 1 from it to index the option names.
        /// </summary>
        private int AstroGraphCategory = 2;
        /// <summary>
        /// A single AstroGraph instance kept for the life of the control. The date from
        /// SetGraphCalcDateTime and the category from the last calculation stay on it between
        /// calls.
        /// </summary>
        private AstroGraph m_AGraph = new AstroGraph();
        /// <summary>
        /// Both day settings are copied to m_AGraph before every ShowAstrograph call, in
        /// Ayushya_date and in each step of CategoryGraphData.
        /// </summary>
        private int MonthlyGraphNoOfDays = 15;
        private int AddNoOfDaysInMonth = 2;

        /// <summary>
        /// Muhurta inputs for CallMuhurtaDateGraph and CallMuhurtaTimeGraph. Each one is held by
        /// reference to the caller's object.
        /// </summary>
        private MuhurtaProcess pMuClass;
        private DataTable pDataTable_date;
        private DataTable pDataTable_time;
        /// <summary>
        /// Record indices into pMuClass.Alf and AlfTotMaxMarks, one per bar of the muhurta time
        /// chart.
        /// </summary>
        public int[] DetailRecordNo;

        /// <summary>
        /// Canvas width, canvas height and label value used only by CategoryGraph.
        /// DrawCategoryChart sets them just before drawing.
        /// </summary>
        private double GraphWidth = 1.0;
        private double glmgheight = 1.0;
        private int lmgmultiplicationvalue = 10;
        private string[] CategoryDateArr1;
        private string[] CategoryDateArr2;
        private string[] CategoryDateArr3;
        /// <summary>
        /// Marks for the three categories computed by CategoryGraphData. CategoryGraph plots them
        /// as green, red and blue bars.
        /// </summary>
        private int[] AyushMonthMarks;
        private int[] AyushTopMonthMarks;
        private int[] AyushTopMarks;
        /// <summary>
        /// Multi-series data for the CallDrawBarChart family and the statistics charts. Each row is
        /// one series, and column j is drawn at x position j + 1.
        /// </summary>
        private double[][] m_DataArr;
        /// <summary>
        /// Single-series data for CallDrawBarChartNew, CallForceZ and the one-series statistics
        /// charts.
        /// </summary>
        private double[] m_DataArr1d;
        /// <summary>
        /// Tooltip texts for the bar modes of CallDrawBarChartGrandTotal and
        /// CallDrawBarChartAgeGraph.
        /// </summary>
        private string[] XLabelToolTipArr;
        /// <summary>
        /// Number of x positions in the multi-series charts. The grand-total and age charts show
        /// columns nXStart to nXMax - 1.
        /// </summary>
        private int nXMax;
        /// <summary>
        /// Axis settings for the multi-series charts, set through the write-only properties further
        /// down. yMinValue starts at the same value as yMaxValue, so charts that read both need
        /// yMinValue set by the caller.
        /// </summary>
        private int xTicksValue = 1;
        private int yTicksValue = 10;
        private double yMaxValue = 100;
        private double yMinValue = 100;
        private int xMultipleValue = 1;
        private int nXStart;
        /// <summary>
        /// In scale mode 2 of CallDrawBarChart, true selects per-series mapping and false selects
        /// per-row mapping.
        /// </summary>
        private bool TransitFlag;
        /// <summary>
        /// Selects the source in CallForceZ: 2 reads ForceZ and 3 reads ForcePlanetLatitude.
        /// </summary>
        public byte _OptSubSubIndex;
        /// <summary>
        /// One colour per series, indexed by series number in the multi-series routines. Two
        /// CallDrawStatistics overloads replace this array, and the replacement stays in place for
        /// every later chart.
        /// </summary>
        public Color[] _fillcolor = new Color[]{
            Colors.Blue,
            Colors.Pink,
            Colors.Green,
            Colors.Red
        };

        /// <summary>
        /// Remedy results filled by PlanetStrengthForGemSelection in RemedyChartData: overall
        /// marks, per-planet counts, a marks map and profession planets.
        /// </summary>
        Remedies GGam;
        int[] _MarksAry;
        int[][] _MarksMap;
        byte[] _CountPlanet;
        string[] _ProfessionPlanet;
        /// <summary>
        /// Left and right series groups from the six-series CallDrawStatistics overload, kept by
        /// reference.
        /// </summary>
        double[][] _LeftDataArr;
        double[][] _RightDataArr;
        /// <summary>
        /// Group and subgroup texts that StatisticalGraph1 and StatisticalGraphX join as
        /// "group/subgroup" for the chart title.
        /// </summary>
        private string patterngroup = "";
        private string pattern = "";
        #endregion

        #region Constructor

        /// <summary>
        /// Builds the XAML tree with the canvases, legend grid and labels. No language, theme or
        /// brushes are loaded here, so a language setter must run before any chart is drawn.
        /// </summary>
        public LeoBarGraph()
        {
            InitializeComponent();
        }

        #endregion

        #region Events

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

        }
        #endregion

        public double MatchingMarks
        {
            get { return iMatchValue; }
            set { iMatchValue = value; }
        }

        /// <summary>
        /// Draws the eight compatibility marks on a fixed 0 to 8 axis. With graph type 1 it draws
        /// bars and returns early; with type 2 it draws a line.
        /// </summary>
        private void MarkGraph()
        {
            // The canvas is reset to 800 by 600, replacing any size left by an earlier chart that
            // used a caller-given width or height.
            ChartCanvas.Width = 800;
            ChartCanvas.Height = 600;
            cvsChart.Children.Clear();
            // Index 0 of ChartCanvas is the nested cvsChart from the XAML, so it is kept and
            // everything drawn after it is removed. The XAML child guarantees the count is at
            // least 1.
            ChartCanvas.Children.RemoveRange(1, ChartCanvas.Children.Count - 1);
            #region 1st Graph - Sort

            pgline = new ChartAxisRenderer();
            pgimg = new ChartModel();
            lineSerie = new ChartSeriesStyle();
            // The model is set to the bar kind in both modes. The line branch still draws through
            // DrawLines.
            pgimg.SetChartKind(ChartModel.ChartKind.Bar);
            pgline.SetCanvas(cvsChart);
            pgline.SetPlotCanvas(ChartCanvas);
            pgline.SetTitle("");
            pgline.SetMinX(0);
            // X runs from 0 to dataArrLength while the bars sit at 1 to dataArrLength, giving one
            // slot per position.
            pgline.SetMaxX(dataArrLength);
            pgline.SetMinY(0);
            pgline.SetMaxY(8);
            pgline.SetStepSize(1);
            pgline.SetTickStep(1);
            pgline.SetLineStyle(ChartAxisRenderer.LineStyle.Solid);
            pgline.SetLineBrush(gPenGridLine);
            pgline.SetGridBrush(gPenBorder);
            pgline.SetLabelBrush(SBrushY);
            pgline.SetCategoryLabelBrush(SBrushR1);
            // The renderer gets the three caption labels, the category labels loaded by
            // AshtkootGraph and two theme fonts.
            pgline.DrawCategoryAxesWithFonts(lStrength, lychi, lrashmi, DataTDayXLable, 24, themePalette.TextFamily08, themePalette.TextFamily25);

            pgimg.GetSeries().Clear();
            lineSerie = new ChartSeriesStyle();
            lineSerie.SetSecondaryBrush(gPenBorder);
            lineSerie.SetPrimaryBrush(SBrushR2);
            // This width of 0.85 applies only to the line mode. The bar branch below sets its own
            // scale.
            lineSerie.SetScale(0.85);

            if (iAstroGraphType == 1)
            {
                for (int i = 0; i < dataArrLength; i++)
                {
                    // Brush and scale are set again on every pass with the same values. The marks
                    // series therefore draws at scale 0.25 and the second series at 0.2.
                    lineSerie.SetPrimaryBrush(SBrushR2);
                    lineSerie.SetScale(0.25);
                    // Bar heights come from ashtakootValues, filled by AshtkootGraph, so that method must run
                    // first.
                    lineSerie.GetLine().Points.Add(new Point(i + 1, ashtakootValues[i]));
                }
                pgimg.GetSeries().Add(lineSerie);
                lineSerie = new ChartSeriesStyle();
                lineSerie.SetSecondaryBrush(gPenBorder);
                for (int i = 0; i < dataArrLength; i++)
                {
                    // The second pass fills a separate series with the maximum marks, and both
                    // series are drawn together once below.
                    lineSerie.SetPrimaryBrush(Brushes.Gold);
                    lineSerie.SetScale(0.2);
                    // The x value doubles as the height, so this gold series rises 1, 2 and so on
                    // up to 8 across the eight positions, drawn beside the marks.
                    lineSerie.GetLine().Points.Add(new Point(i + 1, i + 1));
                }
                pgimg.GetSeries().Add(lineSerie);
                pgimg.DrawBars(pgline);
                return;
            }
            if (iAstroGraphType == 2)
            {
                for (int i = 0; i < dataArrLength; i++)
                {
                    lineSerie.SetPrimaryBrush(gPenR3);
                    // Line points sit at i + 0.5, half a slot left of the bar positions. Only the
                    // marks are drawn here; the second series exists in bar mode alone.
                    lineSerie.GetLine().Points.Add(new Point(i + 0.5, ashtakootValues[i]));
                }
                pgimg.GetSeries().Add(lineSerie);
                pgimg.DrawLines(pgline);
            }

            #endregion
        }

        /// <summary>
        /// Draws DataTDayYValue against DataTDayXLable on a fixed 0 to 100 axis with ticks every
        /// 10, passing FamilyName to the label drawing. The monthly, muhurta date, muhurta time and
        /// stambha charts all end here.
        /// </summary>
        private void ayurdaysgraph1(FontFamily FamilyName)
        {
            ChartCanvas.Width = 800;
            ChartCanvas.Height = 600;
            cvsChart.Children.Clear();
            ChartCanvas.Children.RemoveRange(1, ChartCanvas.Children.Count - 1);
            #region 1st Graph - Sort

            pgline = new ChartAxisRenderer();
            pgimg = new ChartModel();
            lineSerie = new ChartSeriesStyle();
            pgimg.SetChartKind(ChartModel.ChartKind.Bar);
            pgline.SetCanvas(cvsChart);
            pgline.SetPlotCanvas(ChartCanvas);
            // The heading text comes from DescriptionAstroGraph. It is built from
            // AstroGraphCategory, AstroGraphType and the date on m_AGraph, whichever entry method
            // supplied the data.
            lStrength.Text = DescriptionAstroGraph();
            lStrength.FontFamily = themePalette.TextFamily09;
            lStrength.FontSize = themePalette.TextSize09;
            pgline.SetMinX(0);
            pgline.SetMaxX(dataArrLength);
            pgline.SetMinY(0);
            pgline.SetMaxY(100);
            pgline.SetStepSize(1);
            pgline.SetTickStep(10);
            pgline.SetLineStyle(ChartAxisRenderer.LineStyle.Solid);
            pgline.SetLineBrush(gPenGridLine);
            pgline.SetGridBrush(gPenBorder);
            pgline.SetLabelBrush(SBrushY);
            pgline.SetCategoryLabelBrush(SBrushR1);
            pgline.DrawLabeledAxesWithFonts(lStrength, lychi, lrashmi, DataTDayXLable, FamilyName, 24, themePalette.TextFamily25);
            pgimg.GetSeries().Clear();

            lineSerie = new ChartSeriesStyle();
            lineSerie.SetSecondaryBrush(gPenBorder);
            lineSerie.SetPrimaryBrush(SBrushR2);
            lineSerie.SetScale(0.85);

            if (iAstroGraphType == 1)
            {
                for (int i = 0; i < dataArrLength; i++)
                {
                    // DataTDayYValue needs at least dataArrLength entries. Callers that cap the
                    // length at 15 can hold more entries, which are then not drawn.
                    lineSerie.GetLine().Points.Add(new Point(i + 1, DataTDayYValue[i]));
                }
                pgimg.GetSeries().Add(lineSerie);
                pgimg.DrawBars(pgline);
                return;
            }
            if (iAstroGraphType == 2)
            {
                for (int i = 0; i < dataArrLength; i++)
                {
                    lineSerie.SetPrimaryBrush(gPenR3);
                    lineSerie.GetLine().Points.Add(new Point(i + 0.5, DataTDayYValue[i]));
                }
                pgimg.GetSeries().Add(lineSerie);
                pgimg.DrawLines(pgline);
            }
            #endregion
        }

        /// <summary>
        /// Y range for graphshodhya, graphishta and mgraph. Set these before calling ShadbalGraph,
        /// IshtaphalGraph, ShodyaGraph or the other mgraph entry methods, because those methods
        /// draw at once.
        /// </summary>
        public double YminValue
        {
            get { return tlmgYMinValue; }
            set { tlmgYMinValue = value; }
        }

        public double YmaxValue
        {
            get { return tlmgYMaxValue; }
            set { tlmgYMaxValue = value; }
        }

        public double YtickValue
        {
            get { return tlmgYTickValue; }
            set { tlmgYTickValue = value; }
        }

        /// <summary>
        /// In bar mode, draws seven planet positions from three index-1-based arrays as grouped
        /// bars in the theme colour, yellow and blue. In line mode it draws a single line from
        /// ChartArr. Both use the caller-set Y range.
        /// </summary>
        private void graphshodhya()
        {
            ChartCanvas.Width = 800;
            ChartCanvas.Height = 600;
            cvsChart.Children.Clear();
            ChartCanvas.Children.RemoveRange(1, ChartCanvas.Children.Count - 1);

            pgline = new ChartAxisRenderer();
            pgimg = new ChartModel();
            lineSerie = new ChartSeriesStyle();
            pgimg.SetChartKind(ChartModel.ChartKind.Bar);
            pgline.SetCanvas(cvsChart);
            pgline.SetPlotCanvas(ChartCanvas);
            // The heading goes through SetTitle here, whereas graphishta writes it into lStrength
            // directly.
            pgline.SetTitle(DescriptionAstroGraph());
            pgline.SetMinX(0);
            pgline.SetMaxX(dataArrLength);
            pgline.SetMinY(tlmgYMinValue);
            pgline.SetMaxY(tlmgYMaxValue);
            pgline.SetStepSize(1);
            pgline.SetTickStep(tlmgYTickValue);
            pgline.SetLineStyle(ChartAxisRenderer.LineStyle.Solid);
            pgline.SetLineBrush(gPenGridLine);
            pgline.SetGridBrush(gPenBorder);
            pgline.SetLabelBrush(SBrushY);
            pgline.SetCategoryLabelBrush(SBrushR1);
            pgline.DrawCategoryAxesWithFonts(lStrength, lychi, lrashmi, DataTDayXLable, 24, themePalette.TextFamily08, themePalette.TextFamily25);
            pgimg.GetSeries().Clear();

            lineSerie = new ChartSeriesStyle();
            lineSerie.SetSecondaryBrush(gPenBorder);
            lineSerie.SetPrimaryBrush(SBrushR2);
            lineSerie.SetScale(0.85);

            ChartSeriesStyle secondSerie = new ChartSeriesStyle();
            secondSerie.SetSecondaryBrush(gPenBorder);
            secondSerie.SetPrimaryBrush(Brushes.Yellow);
            secondSerie.SetScale(0.85);

            ChartSeriesStyle thirdSerie = new ChartSeriesStyle();
            thirdSerie.SetSecondaryBrush(gPenBorder);
            thirdSerie.SetPrimaryBrush(Brushes.Blue);
            thirdSerie.SetScale(0.85);

            if (iAstroGraphType == 1)
            {
                for (int i = 0; i < dataArrLength; i++)
                {
                    // The three series share the same x positions and are drawn as grouped bars.
                    lineSerie.GetLine().Points.Add(new Point(i + 1, ShodyaArr[i + 1]));
                }
                for (int i = 0; i < dataArrLength; i++)
                {
                    secondSerie.GetLine().Points.Add(new Point(i + 1, ShodyaArr1[i + 1]));
                }
                for (int i = 0; i < dataArrLength; i++)
                {
                    thirdSerie.GetLine().Points.Add(new Point(i + 1, ShodyaArr2[i + 1]));
                }
                pgimg.GetSeries().Add(lineSerie);
                pgimg.GetSeries().Add(secondSerie);
                pgimg.GetSeries().Add(thirdSerie);
                pgimg.DrawBars(pgline);
                return;
            }
            if (iAstroGraphType == 2)
            {
                for (int i = 0; i < dataArrLength; i++)
                {
                    lineSerie.SetPrimaryBrush(gPenR3);
                    // ShodyaGraph copied ShodyaArr[1..7] into ChartArr slots 0 to 6, so the line
                    // shows only the first of the three series.
                    lineSerie.GetLine().Points.Add(new Point(i + 0.5, ChartArr[i]));
                }
                pgimg.GetSeries().Add(lineSerie);
                pgimg.DrawLines(pgline);
            }
        }

        /// <summary>
        /// In bar mode, draws rows 0 and 1 of the ishtaphal array as two grouped series in the
        /// theme colour and yellow. In line mode it draws row 0 alone. Both use seven planet labels
        /// and the caller-set Y range.
        /// </summary>
        private void graphishta()
        {
            ChartCanvas.Width = 800;
            ChartCanvas.Height = 600;
            cvsChart.Children.Clear();
            ChartCanvas.Children.RemoveRange(1, ChartCanvas.Children.Count - 1);

            pgline = new ChartAxisRenderer();
            pgimg = new ChartModel();
            lineSerie = new ChartSeriesStyle();
            pgimg.SetChartKind(ChartModel.ChartKind.Bar);
            pgline.SetCanvas(cvsChart);
            pgline.SetPlotCanvas(ChartCanvas);
            // The heading is written straight into lStrength, replacing the "ShadBal Graph"
            // caption that IshtaphalGraph set just before.
            lStrength.Text = DescriptionAstroGraph();
            lStrength.FontFamily = themePalette.TextFamily08;
            lStrength.FontSize = themePalette.TextSize08;
            pgline.SetMinX(0);
            pgline.SetMaxX(dataArrLength);
            pgline.SetMinY(tlmgYMinValue);
            pgline.SetMaxY(tlmgYMaxValue);
            pgline.SetStepSize(1);
            pgline.SetTickStep(tlmgYTickValue);
            pgline.SetLineStyle(ChartAxisRenderer.LineStyle.Solid);
            pgline.SetLineBrush(gPenGridLine);
            pgline.SetGridBrush(gPenBorder);
            pgline.SetLabelBrush(SBrushY);
            pgline.SetCategoryLabelBrush(SBrushR1);
            pgline.DrawLabeledAxesWithFonts(lStrength, lychi, lrashmi, DataTDayXLable, themePalette.TextFamily08, 24, themePalette.TextFamily25);
            pgimg.GetSeries().Clear();

            lineSerie = new ChartSeriesStyle();
            lineSerie.SetSecondaryBrush(gPenBorder);
            lineSerie.SetPrimaryBrush(SBrushR2);
            lineSerie.SetScale(0.85);

            ChartSeriesStyle secondSerie = new ChartSeriesStyle();
            secondSerie.SetSecondaryBrush(gPenBorder);
            secondSerie.SetPrimaryBrush(Brushes.Yellow);
            secondSerie.SetScale(0.85);

            if (iAstroGraphType == 1)
            {
                for (int i = 0; i < dataArrLength; i++)
                {
                    // ishtaphalArray needs two rows of at least seven values each; row 0 and row 1
                    // become two coloured series.
                    lineSerie.GetLine().Points.Add(new Point(i + 1, ChartArr1[0][i]));
                }
                for (int i = 0; i < dataArrLength; i++)
                {
                    secondSerie.GetLine().Points.Add(new Point(i + 1, ChartArr1[1][i]));
                }
                pgimg.GetSeries().Add(lineSerie);
                pgimg.GetSeries().Add(secondSerie);
                pgimg.DrawBars(pgline);
                return;
            }
            if (iAstroGraphType == 2)
            {
                for (int i = 0; i < dataArrLength; i++)
                {
                    lineSerie.SetPrimaryBrush(gPenR3);
                    // ChartArr is a copy of row 0, so the line matches the first bar series.
                    lineSerie.GetLine().Points.Add(new Point(i + 0.5, ChartArr[i]));
                }
                pgimg.GetSeries().Add(lineSerie);
                pgimg.DrawLines(pgline);
            }
        }

        /// <summary>
        /// Draws ChartArr as one series over dataArrLength labels on the Y range from YminValue,
        /// YmaxValue and YtickValue, with the heading passed as the renderer title.
        /// </summary>
        private void mgraph()
        {
            ChartCanvas.Width = 800;
            ChartCanvas.Height = 600;
            cvsChart.Children.Clear();
            ChartCanvas.Children.RemoveRange(1, ChartCanvas.Children.Count - 1);

            pgline = new ChartAxisRenderer();
            pgimg = new ChartModel();
            lineSerie = new ChartSeriesStyle();
            pgimg.SetChartKind(ChartModel.ChartKind.Bar);
            pgline.SetCanvas(cvsChart);
            pgline.SetPlotCanvas(ChartCanvas);
            pgline.SetTitle(DescriptionAstroGraph());
            pgline.SetMinX(0);
            pgline.SetMaxX(dataArrLength);
            pgline.SetMinY(tlmgYMinValue);
            pgline.SetMaxY(tlmgYMaxValue);
            pgline.SetStepSize(1);
            pgline.SetTickStep(tlmgYTickValue);
            pgline.SetLineStyle(ChartAxisRenderer.LineStyle.Solid);
            pgline.SetLineBrush(gPenGridLine);
            pgline.SetGridBrush(gPenBorder);
            pgline.SetLabelBrush(SBrushY);
            pgline.SetCategoryLabelBrush(SBrushR1);
            pgline.DrawCategoryAxesWithFonts(lStrength, lychi, lrashmi, DataTDayXLable, 24, themePalette.TextFamily08, themePalette.TextFamily25);
            pgimg.GetSeries().Clear();

            lineSerie = new ChartSeriesStyle();
            lineSerie.SetSecondaryBrush(gPenBorder);
            lineSerie.SetPrimaryBrush(SBrushR2);
            lineSerie.SetScale(0.85);

            if (iAstroGraphType == 1)
            {
                for (int i = 0; i < dataArrLength; i++)
                {
                    // ChartArr needs dataArrLength entries: 7 for the Shadbal chart and 12 for the
                    // Bhavabala, Sarvashtaka and Bhinnashtak charts.
                    lineSerie.GetLine().Points.Add(new Point(i + 1, ChartArr[i]));
                }
                pgimg.GetSeries().Add(lineSerie);
                pgimg.DrawBars(pgline);
                return;
            }
            if (iAstroGraphType == 2)
            {
                for (int i = 0; i < dataArrLength; i++)
                {
                    lineSerie.SetPrimaryBrush(gPenR3);
                    lineSerie.GetLine().Points.Add(new Point(i + 0.5, ChartArr[i]));
                }
                pgimg.GetSeries().Add(lineSerie);
                pgimg.DrawLines(pgline);
            }
        }

        /// <summary>
        /// Converts each result text to a double, loads the eight labels from the
        /// lAshtakootMatching resource and draws them with MarkGraph. AshatkootArray must be set
        /// first.
        /// </summary>
        public void AshtkootGraph()
        {
            DataTDayXLable = GlobalState.ExpandTemplateSegments(MainRes.GetString("lAshtakootMatching"), ref MainRes);
            // Each result string must convert to a number. At least eight results are needed
            // because dataArrLength is set to 8.
            ashtakootValues = new double[AshatkootResultsArr.Length];
            for (int nLoop = 0; nLoop < AshatkootResultsArr.Length; nLoop++)
            {
                ashtakootValues[nLoop] = Convert.ToDouble(AshatkootResultsArr[nLoop]);
            }
            // dataArrLength is fixed at 8 whatever the number of results, so extra results are
            // converted but not drawn.
            dataArrLength = 8;
            MarkGraph();
        }
        /// <summary>
        /// Plots ShadBalArray over seven planet labels through mgraph on the caller-set Y range.
        /// The three captions get fixed English text, and mgraph leaves that text in place.
        /// </summary>
        public void ShadbalGraph()
        {
            lStrength.Text = "ShadBal Graph";
            lychi.Text = "Koot";
            lrashmi.Text = "Marks";
            // Entry 0 of the planet name list is skipped; labels 1 to 7 become the seven bars.
            string[] maggraph = GlobalState.ExpandTemplateSegments(MainRes.GetString("AstroPlanetNm3"), ref MainRes);
            DataTDayXLable = new string[7];
            for (int j = 1; j <= 7; j++)
            {
                DataTDayXLable[j - 1] = maggraph[j];
            }
            // Element-by-element copy, so ChartArr does not share the caller's array. Only the
            // first seven copied values are drawn.
            ChartArr = new double[ShadBalArr.Length];
            for (int j = 0; j < ShadBalArr.Length; j++)
            {
                ChartArr[j] = ShadBalArr[j];
            }
            // dataArrLength becomes 7 from the label count, so ShadBalArr needs at least seven
            // values.
            dataArrLength = (byte)DataTDayXLable.Length;
            mgraph();
        }
        /// <summary>
        /// Draws rows 0 and 1 of IshatphalArray through graphishta, labelled with planet names 1 to
        /// 7 from the AstroPlanetNm3 list.
        /// </summary>
        public void IshtaphalGraph()
        {
            lStrength.Text = "ShadBal Graph";
            lychi.Text = "Koot";
            lrashmi.Text = "Marks";
            string[] maggraph = GlobalState.ExpandTemplateSegments(MainRes.GetString("AstroPlanetNm3"), ref MainRes);
            DataTDayXLable = new string[7];
            for (int j = 1; j <= 7; j++)
            {
                DataTDayXLable[j - 1] = maggraph[j];
            }
            // ToArray copies row 0 for the line mode, while ChartArr1 shares the caller's jagged
            // array for the bar mode.
            ChartArr = ishtaphalArray[0].ToArray();
            ChartArr1 = ishtaphalArray;
            dataArrLength = (byte)DataTDayXLable.Length;
            graphishta();
        }
        /// <summary>
        /// Labels seven planets and copies ShodyaArr[1..7] into ChartArr for the line mode.
        /// graphshodhya reads all three Shodya arrays directly for its bars.
        /// </summary>
        public void ShodyaGraph()
        {
            lStrength.Text = "ShadBal Graph";
            lychi.Text = "Koot";
            lrashmi.Text = "Marks";
            string[] maggraph = GlobalState.ExpandTemplateSegments(MainRes.GetString("AstroPlanetNm3"), ref MainRes);
            DataTDayXLable = new string[7];
            for (int j = 1; j <= 7; j++)
            {
                DataTDayXLable[j - 1] = maggraph[j];
            }
            // ChartArr has ShodyaArr.Length slots, but only slots 0 to 6 are filled. Any further
            // slots stay 0 and are not drawn.
            ChartArr = new double[ShodyaArr.Length];
            // ShodyaArr is read from index 1, so index 0 is unused and the array needs at least
            // eight entries. The same holds for ShodyaArr1 and ShodyaArr2 in graphshodhya.
            for (int j = 1; j < 8; j++)
            {
                ChartArr[j - 1] = ShodyaArr[j];
            }
            dataArrLength = (byte)DataTDayXLable.Length;
            graphshodhya();
        }
        /// <summary>
        /// Plots BhavabalaArray through mgraph over twelve positions on the caller-set Y range.
        /// </summary>
        public void BhavabalaGraph()
        {
            lStrength.Text = "Bhavbala Graph";
            lychi.Text = "Koot";
            lrashmi.Text = "Marks";
            string[] maggraph = GlobalState.ExpandTemplateSegments(MainRes.GetString("AstroPlanetNm3"), ref MainRes);
            DataTDayXLable = new string[12];
            for (int j = 1; j <= 12; j++)
            {
                // Labels are the numbers 1 to 12 as text.
                DataTDayXLable[j - 1] = j.ToString();
            }
            // The values are copied element by element. dataArrLength is 12, so BhavabalArray
            // needs at least twelve values.
            ChartArr = new double[BhavabalArray.Length];
            for (int j = 0; j < BhavabalArray.Length; j++)
            {
                ChartArr[j] = BhavabalArray[j];
            }
            dataArrLength = (byte)DataTDayXLable.Length;
            mgraph();
        }
        /// <summary>
        /// Plots twelve sign values from SarvashtakaArray through mgraph, with labels from the
        /// AstroRasiNm2 list.
        /// </summary>
        public void SarvashtakaGraph()
        {
            lStrength.Text = "Sarvashtaka Graph";
            lychi.Text = "Koot";
            lrashmi.Text = "Marks";
            // Unlike the planet list, this list is used from entry 0, so entry j labels position j
            // + 1.
            string[] maggraph = GlobalState.ExpandTemplateSegments(MainRes.GetString("AstroRasiNm2"), ref MainRes);
            DataTDayXLable = new string[12];
            // The label array has twelve slots, so the resource must not hold more than twelve
            // names.
            for (int j = 0; j < maggraph.Length; j++)
            {
                DataTDayXLable[j] = maggraph[j];
            }
            ChartArr = new double[12];
            // Sign values are read from index 1 to 12, so the source array needs at least 13
            // entries.
            for (int j = 1; j <= 12; j++)
            {
                ChartArr[j - 1] = SarvashtakArray[j];
            }
            // dataArrLength is 12 from the array size, not from the resource. If the list has
            // fewer than twelve names, the remaining labels stay null.
            dataArrLength = (byte)DataTDayXLable.Length;
            mgraph();
        }
        /// <summary>
        /// Same flow as SarvashtakaGraph, using Int16 values from BhinnashtakArray that are widened
        /// to double when copied.
        /// </summary>
        public void BhinnashtakGraph()
        {
            lStrength.Text = "Bhinnashtak Graph";
            lychi.Text = "Koot";
            lrashmi.Text = "Marks";
            string[] maggraph = GlobalState.ExpandTemplateSegments(MainRes.GetString("AstroRasiNm2"), ref MainRes);
            DataTDayXLable = new string[12];
            for (int j = 0; j < maggraph.Length; j++)
            {
                DataTDayXLable[j] = maggraph[j];
            }
            ChartArr = new double[12];
            // Same 1 to 12 indexing as the Sarvashtaka graph; the source array needs at least 13
            // entries.
            for (int j = 1; j <= 12; j++)
            {
                ChartArr[j - 1] = BhinnashtakArr[j];
            }
            dataArrLength = (byte)DataTDayXLable.Length;
            mgraph();
        }
        /// <summary>
        /// The array properties below store and return the caller's arrays by reference. The
        /// drawing methods read them at call time, so each array must be set before the matching
        /// Graph method runs.
        /// </summary>
        public string[] AshatkootArray
        {
            get
            {
                return AshatkootResultsArr;
            }
            set
            {
                AshatkootResultsArr = value;
            }
        }
        public double[] ShadBalArray
        {
            get
            {
                return ShadBalArr;
            }
            set
            {
                ShadBalArr = value;
            }
        }
        /// <summary>
        /// Two rows are read, row 0 and row 1, and each needs at least seven values.
        /// </summary>
        public double[][] IshatphalArray
        {
            get
            {
                return ishtaphalArray;
            }
            set
            {
                ishtaphalArray = value;
            }
        }
        /// <summary>
        /// Index 0 of each Shodya array is not read; indices 1 to 7 hold the plotted values.
        /// </summary>
        public int[] ShodyaArray
        {
            get
            {
                return ShodyaArr;
            }
            set
            {
                ShodyaArr = value;
            }
        }
        public int[] ShodyaArray1
        {
            get
            {
                return ShodyaArr1;
            }
            set
            {
                ShodyaArr1 = value;
            }
        }
        public int[] ShodyaArray2
        {
            get
            {
                return ShodyaArr2;
            }
            set
            {
                ShodyaArr2 = value;
            }
        }
        public double[] BhavabalaArray
        {
            get
            {
                return BhavabalArray;
            }
            set
            {
                BhavabalArray = value;
            }
        }
        public int[] SarvashtakaArray
        {
            get
            {
                return SarvashtakArray;
            }
            set
            {
                SarvashtakArray = value;
            }
        }
        public Int16[] BhinnashtakArray
        {
            get
            {
                return BhinnashtakArr;
            }
            set
            {
                BhinnashtakArr = value;
            }
        }
        /// <summary>
        /// Order matters: resources must load before SetLocalVariables reads them, and the theme
        /// must exist before colours and fonts are applied. Both language setters run this, so one
        /// of them must be set before any chart is drawn.
        /// </summary>
        private void Settingctrllanguage()
        {
            // MainRes is replaced, so every later resource lookup in this class uses the new
            // language.
            MainRes = GlobalState.SetLanguageByIndex(nLocalLanguage);
            // The theme palette is rebuilt here. Every drawing routine and SetLabelFont read its
            // fonts.
            themePalette = GlobalState.BuildControlFontScheme();
            SetGraphColors();
            SetLocalVariables();
        }
        /// <summary>
        /// Builds new brushes from the global font scheme on every language load. SBrush and
        /// SBrushR2 come from the same theme colour but are separate brush objects.
        /// </summary>
        private void SetGraphColors()
        {
            // The heading label gets its colour directly here, not through one of the brush
            // fields.
            lStrength.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            gPenBorder = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor34);
            gPenGridLine = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor33);
            SBrushY = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            SBrushR1 = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor35);
            SBrushR2 = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor36);
            SBrush = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor36);
            gPenR3 = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor37);
        }
        /// <summary>
        /// Graph type used by the AstroGraph calculations and the headings. Values 1 to 5 have
        /// heading formats, and any other value gives an empty heading.
        /// </summary>
        public int SetAstroGraphType
        {
            get
            {
                return AstroGraphType;
            }
            set
            {
                AstroGraphType = value;
            }
        }
        /// <summary>
        /// 1-based category. DescriptionAstroGraph reads option name AstroGraphCategory - 1, so the
        /// value must be 1 or more.
        /// </summary>
        public int SetGraphCategory
        {
            get
            {
                return AstroGraphCategory;
            }
            set
            {
                AstroGraphCategory = value;
            }
        }
        /// <summary>
        /// Write-only: 1 draws bars and 2 draws lines. LEO_LINE_BAR_GRAPH_TYPE_LINE names the value
        /// 2.
        /// </summary>
        public int SetLineBarGraphType
        {
            set
            {
                iAstroGraphType = value;
            }
        }
        /// <summary>
        /// Write-only. The copied day, month and year feed the headings built from m_AGraph.cDOB.
        /// </summary>
        public DtType SetGraphCalcDateTime
        {
            // Only day, month and year are copied into the graph's date; the time part is not
            // used.
            set
            {
                GraphCalcDateTime = value;
                m_AGraph.cDOB.Day = GraphCalcDateTime.Day;
                m_AGraph.cDOB.Month = GraphCalcDateTime.Month;
                m_AGraph.cDOB.Year = GraphCalcDateTime.Year;
            }
        }
        public byte SetLocalLanguage
        {
            get
            {
                return nLocalLanguage;
            }
            // Setting the language reloads resources, theme, colours and name lists immediately.
            set
            {
                nLocalLanguage = value;
                Settingctrllanguage();
            }
        }
        public byte SetLocalPackage
        {
            set
            {
                nPackageType = value;
                // This also writes the package type into global state shared with other code.
                GlobalFunction.gPackageType = nPackageType;
            }
        }
        /// <summary>
        /// Setting this reloads the language using nLocalLanguage. The stored value is returned by
        /// the getter only.
        /// </summary>
        public byte SetLanguageChange
        {
            get
            {
                return LanguageChange;
            }
            set
            {
                LanguageChange = value;
                Settingctrllanguage();
            }
        }
        public int SetSelectionIndexMain
        {
            get
            {
                return nSelectionIndexMain;
            }
            set
            {
                nSelectionIndexMain = value;
            }
        }
        public int SetSelectionSubIndex
        {
            get
            {
                return nSelectionSubIndex;
            }
            set
            {
                nSelectionSubIndex = value;
            }
        }
        public int SetSelectionSubSubIndex
        {
            get
            {
                return nSelectionSubSubIndex;
            }
            set
            {
                nSelectionSubSubIndex = value;
            }
        }
        /// <summary>
        /// Loads month names, option names, the minus separator and planet names from MainRes, then
        /// resets the heading font. It needs MainRes and themePalette, which Settingctrllanguage
        /// sets just before calling it.
        /// </summary>
        public void SetLocalVariables()
        {

            AstrographMonthNmArr = GlobalState.ExpandTemplateSegments(MainRes.GetString("AstroMonthNm3"), ref MainRes);
            AstrographOptNmArr = GlobalState.ExpandTemplateSegments(MainRes.GetString("AstrographOptNm"), ref MainRes);
            // Only the first segment is kept. MinusStr is the separator placed between heading
            // parts and in the two extra ForceZ labels.
            MinusStr = GlobalState.ExpandTemplateSegments(MainRes.GetString("Minus"), ref MainRes)[0];
            AstrographPlanetNmArr = GlobalState.ExpandTemplateSegments(MainRes.GetString("AstroPlanetNm3"), ref MainRes);

            SetLabelFont();
        }
        /// <summary>
        /// SetLabelFont
        /// </summary>
        private void SetLabelFont()
        {
            // The heading returns to TextFamily08 at TextSize16 after each language load. Drawing
            // routines that set their own font change it again.
            lStrength.FontFamily = themePalette.TextFamily08;
            lStrength.FontSize = themePalette.TextSize16;
        }

        /// <summary>
        /// Runs the AstroGraph calculation, builds the x labels from its date strings and draws the
        /// values with ayurdaysgraph1 on a 0 to 100 axis.
        /// </summary>
        internal void DrawMonthlyChart()
        {
            // Fills DataTDayYValue, AyushyaMonthDate and dataArrLength first, because the label
            // loop below takes its size from AyushyaMonthDate.
            Ayushya_date();
            DataTDayXLable = new string[AyushyaMonthDate.Length];
            FontFamily str;
            if (AstroGraphType == 4)
            {
                // A month number such as 3 is used here as a 0-based index and picks entry 3 of
                // the list, whereas the headings subtract 1 from the month.
                for (int i = 0; i < AyushyaMonthDate.Length; i++)
                {
                    // With graph type 4 each entry is a month number used as an index into the
                    // month-name list. Other types show the entries as they are.
                    DataTDayXLable[i] = AstrographMonthNmArr[Convert.ToInt32(AyushyaMonthDate[i])];
                }
                // Month names use TextFamily08, and the raw date strings of the other types use
                // TextFamily25.
                str = themePalette.TextFamily08;
            }
            else
            {
                for (int i = 0; i < AyushyaMonthDate.Length; i++)
                {
                    DataTDayXLable[i] = AyushyaMonthDate[i];
                }
                str = themePalette.TextFamily25;
            }
            ayurdaysgraph1(str);
        }

        /// <summary>
        /// Both day counts are copied to m_AGraph before each calculation, so they take effect at
        /// the next DrawMonthlyChart or DrawCategoryChart.
        /// </summary>
        public int SetMonthlyGraphNoOfDays
        {
            get
            {
                return MonthlyGraphNoOfDays;
            }
            set
            {
                MonthlyGraphNoOfDays = value;
            }
        }
        public int SetAddNoOfDaysInMonth
        {
            get
            {
                return AddNoOfDaysInMonth;
            }
            set
            {
                AddNoOfDaysInMonth = value;
            }
        }
        /// <summary>
        /// Runs the calculation for the current category and type. It fills DataTDayYValue,
        /// AyushyaMonthDate and dataArrLength by reference, so these replace any earlier values.
        /// </summary>
        private void Ayushya_date()
        {
            m_AGraph.GraphCategory = AstroGraphCategory;
            // The category is set before SetAGraphCurrentDateTime and the day settings, and
            // ShowAstrograph runs last with the graph type cast to a byte.
            m_AGraph.SetAGraphCurrentDateTime();
            m_AGraph.SetMonthlyGraphNoOfDays = MonthlyGraphNoOfDays;
            m_AGraph.SetAddNoOfDaysInMonth = AddNoOfDaysInMonth;
            m_AGraph.ShowAstrograph((byte)AstroGraphType, ref DataTDayYValue, ref AyushyaMonthDate, ref dataArrLength);
        }

        /// <summary>
        /// To prepare a Header title for Graphical Display
        /// </summary>
        /// <returns></returns>
        private string DescriptionAstroGraph()
        {
            string astrocalcresult = string.Empty;
            // AstroGraphCategory is 1-based. Month below is also 1-based, so it must lie between 1
            // and 12 to index the name list.
            astrocalcresult = AstrographOptNmArr[AstroGraphCategory - 1] + " " + MinusStr + " ";
            switch (AstroGraphType)
            {
                case 1:
                    // Type 1 gives option, month name, day and year, with each pair joined by the
                    // minus separator surrounded by spaces.
                    astrocalcresult = astrocalcresult + AstrographMonthNmArr[m_AGraph.cDOB.Month - 1] + " " + MinusStr + " " + m_AGraph.cDOB.Day + " " + MinusStr + " " + m_AGraph.cDOB.Year;
                    break;
                // Types 2 and 3 produce the same month-and-year text.
                case 2:
                    astrocalcresult = astrocalcresult + AstrographMonthNmArr[m_AGraph.cDOB.Month - 1] + " " + MinusStr + " " + m_AGraph.cDOB.Year;
                    break;
                case 3:
                    astrocalcresult = astrocalcresult + AstrographMonthNmArr[m_AGraph.cDOB.Month - 1] + " " + MinusStr + " " + m_AGraph.cDOB.Year;
                    break;
                case 4:
                    // Type 4 shows the year alone after the option name and separator.
                    astrocalcresult = astrocalcresult + m_AGraph.cDOB.Year;
                    break;
                case 5:
                    // Type 5 shows a ten-year span: the start year and the start year plus 9.
                    astrocalcresult = astrocalcresult + m_AGraph.cDOB.Year + " " + MinusStr + " " + Convert.ToString(m_AGraph.cDOB.Year + 9);
                    break;
                // An unknown graph type gives an empty heading.
                default:
                    astrocalcresult = "";
                    break;
            }

            return astrocalcresult;
        }

        /// <summary>
        /// Held by reference. Column 0 holds dates and column 1 holds marks for
        /// CallMuhurtaDateGraph.
        /// </summary>
        public DataTable SetMuDateTable
        {
            get
            {
                return pDataTable_date;
            }
            set
            {
                pDataTable_date = value;
            }
        }

        /// <summary>
        /// Held by reference. CallMuhurtaTimeGraph parses column 1 of each row as a time.
        /// </summary>
        public DataTable SetMuTimeTable
        {
            get
            {
                return pDataTable_time;
            }
            set
            {
                pDataTable_time = value;
            }

        }

        /// <summary>
        /// Supplies Alf and AlfTotMaxMarks to CallMuhurtaTimeGraph.
        /// </summary>
        public MuhurtaProcess SetMuClassObject
        {
            get
            {
                return pMuClass;
            }
            set
            {
                pMuClass = value;
            }
        }

        /// <summary>
        /// Plots the marks in column 1 of the date table against the dates in column 0, through
        /// ayurdaysgraph1 on a 0 to 100 axis with the DescriptionAstroGraph heading.
        /// </summary>
        public void CallMuhurtaDateGraph()
        {
            // The axis shows at most 15 dates even when the table has more rows.
            if (pDataTable_date.Rows.Count <= 15)
            {
                // A count of 15 or less fits in a byte, so Convert.ToByte cannot overflow here. A
                // table of 20 rows gives 15.
                dataArrLength = Convert.ToByte(pDataTable_date.Rows.Count);
            }
            else
            {
                dataArrLength = 15;
            }


            // Negative marks are clamped to 0 in the caller's DataTable itself, not in a copy, so
            // the table stays changed after the graph is drawn.
            for (int i = 0; i < pDataTable_date.Rows.Count; i++)
            {
                if (Convert.ToInt32(pDataTable_date.Rows[i][1]) < 0)
                {
                    pDataTable_date.Rows[i][1] = 0;
                }
            }

            // The value and label arrays cover every row, although only the first dataArrLength
            // entries are drawn.
            int size = pDataTable_date.Rows.Count;
            DataTDayYValue = new int[size];
            DataTDayXLable = new string[size];

            string strNumber;
            string strDate;

            for (int i = 0; i < size; i++)
            {
                strNumber = pDataTable_date.Rows[i][1].ToString();
                // Values are read after the clamping loop, so every stored mark is 0 or more.
                DataTDayYValue[i] = Convert.ToInt32(strNumber);
                strDate = pDataTable_date.Rows[i][0].ToString();
                // The date column is read as day/month/year separated by slashes and shown as
                // "dd/MM". A value in any other shape makes the split or the DateTime constructor
                // throw.
                DateTime Date = new DateTime(Convert.ToInt32(strDate.Split('/')[2]), Convert.ToInt32(strDate.Split('/')[1]), Convert.ToInt32(strDate.Split('/')[0]));
                DataTDayXLable[i] = Date.ToString("dd/MM");
            }
            // The date labels are drawn with TextFamily25.
            ayurdaysgraph1(themePalette.TextFamily25);


        }

        /// <summary>
        /// Plots one percentage for each entry of DetailRecordNo against time labels from column 1
        /// of the time table, drawing at most 15 bars through ayurdaysgraph1.
        /// </summary>
        public void CallMuhurtaTimeGraph()
        {
            // With an empty time table nothing is drawn, and the canvases keep the previous chart.
            if (pDataTable_time.Rows.Count > 0)
            {
                DataTDayYValue = new int[DetailRecordNo.Length];
                DataTDayXLable = new string[DetailRecordNo.Length];
                TmType pTm = default(TmType);

                for (int i = 0; i < DetailRecordNo.Length; i++)
                {

                    // Only AlfTotMaxMarks.Count is checked. pMuClass.Alf is read with the same
                    // index, so it needs at least as many entries.
                    if (DetailRecordNo[i] < pMuClass.AlfTotMaxMarks.Count)
                    {
                        if (pMuClass.AlfTotMaxMarks[DetailRecordNo[i]] != 0)
                        {
                            // Integer percentage of the maximum marks, truncated. For example 37
                            // points out of 80 gives 3700 / 80 = 46. A record index outside the
                            // table or a zero maximum gives 0 instead of an index error or a
                            // division by zero.
                            DataTDayYValue[i] = (pMuClass.Alf[DetailRecordNo[i]].Points * 100) / pMuClass.AlfTotMaxMarks[DetailRecordNo[i]];
                        }
                        else
                        {
                            DataTDayYValue[i] = 0;
                        }
                    }
                    else
                        DataTDayYValue[i] = 0;
                    // Time labels are read from the row at the same position i, so the time table
                    // must have at least as many rows as DetailRecordNo.
                    pTm.StrToTmType(pDataTable_time.Rows[i][1].ToString());
                    // Each time string goes through StrToTmType and back out through TimeToStr, so
                    // the label is the reformatted time.
                    DataTDayXLable[i] = pTm.TimeToStr();
                }

                // At most 15 bars are drawn, but the value and label arrays keep every record.
                if (DataTDayYValue.Length <= 15)
                {
                    dataArrLength = Convert.ToByte(DataTDayYValue.Length);
                }
                else
                {
                    dataArrLength = 15;
                }
                ayurdaysgraph1(themePalette.TextFamily25);
            }
        }

        /// <summary>
        /// Builds the category chart heading from entry 10 of the AstrologyOptNm list, then " -- ",
        /// then a date part chosen by AstroGraphType. The separators here are literal ", " and " -
        /// " rather than MinusStr. The resource list is expanded again on each call.
        /// </summary>
        private string CategoryGraphHeading()
        {
            string astrocalcresult = string.Empty;
            switch (AstroGraphType)
            {
                case 1:
                    // Entry 10 of the option-name resource is used as the heading prefix for every
                    // case.
                    astrocalcresult = GlobalState.ExpandTemplateSegments(MainRes.GetString("AstrologyOptNm"), ref MainRes)[10] + " -- " + AstrographMonthNmArr[m_AGraph.cDOB.Month - 1] + ", " + m_AGraph.cDOB.Day + " " + m_AGraph.cDOB.Year;
                    break;
                case 2:
                    astrocalcresult = GlobalState.ExpandTemplateSegments(MainRes.GetString("AstrologyOptNm"), ref MainRes)[10] + " -- " + AstrographMonthNmArr[m_AGraph.cDOB.Month - 1] + ", " + m_AGraph.cDOB.Year;
                    break;
                case 3:
                    astrocalcresult = GlobalState.ExpandTemplateSegments(MainRes.GetString("AstrologyOptNm"), ref MainRes)[10] + " -- " + AstrographMonthNmArr[m_AGraph.cDOB.Month - 1] + ", " + m_AGraph.cDOB.Year;
                    break;
                case 4:
                    astrocalcresult = GlobalState.ExpandTemplateSegments(MainRes.GetString("AstrologyOptNm"), ref MainRes)[10] + " -- " + m_AGraph.cDOB.Year;
                    break;
                case 5:
                    // Type 5 shows the start year and the start year plus 9, joined by a plain
                    // hyphen.
                    astrocalcresult = GlobalState.ExpandTemplateSegments(MainRes.GetString("AstrologyOptNm"), ref MainRes)[10] + " -- " + m_AGraph.cDOB.Year + " - " + Convert.ToString(m_AGraph.cDOB.Year + 9);
                    break;
                default:
                    astrocalcresult = "";
                    break;
            }
            return astrocalcresult;
        }

        /// <summary>
        /// Draws the three category mark arrays as green, red and blue bars on a 0 to 100 axis,
        /// using the size and label value set by DrawCategoryChart. It always draws bars, whatever
        /// iAstroGraphType holds.
        /// </summary>
        private void CategoryGraph()
        {
            ChartCanvas.Width = GraphWidth;
            ChartCanvas.Height = glmgheight;
            cvsChart.Children.Clear();
            ChartCanvas.Children.RemoveRange(1, ChartCanvas.Children.Count - 1);

            pgline = new ChartAxisRenderer();
            pgimg = new ChartModel();
            lineSerie = new ChartSeriesStyle();
            pgimg.SetChartKind(ChartModel.ChartKind.Bar);
            pgline.SetCanvas(cvsChart);
            pgline.SetPlotCanvas(ChartCanvas);
            pgline.SetTitle(CategoryGraphHeading());
            pgline.SetMinX(0);
            pgline.SetMaxX(dataArrLength);
            pgline.SetMinY(0);
            pgline.SetMaxY(100);
            pgline.SetStepSize(1);
            pgline.SetTickStep(10);
            // The axis captions are fixed English text and are made visible below.
            lychi.Text = "Date";
            lrashmi.Text = "Percentage";
            pgline.SetLineStyle(ChartAxisRenderer.LineStyle.Solid);
            pgline.SetLineBrush(gPenGridLine);
            pgline.SetGridBrush(gPenBorder);
            pgline.SetLabelBrush(SBrushY);
            pgline.SetCategoryLabelBrush(SBrushR1);
            lrashmi.Visibility = Visibility.Visible;
            lychi.Visibility = Visibility.Visible;
            // lmgmultiplicationvalue takes the place of the fixed 24 that the other routines pass.
            pgline.DrawCategoryAxesWithFonts(lStrength, lychi, lrashmi, DataTDayXLable, lmgmultiplicationvalue, themePalette.TextFamily08, themePalette.TextFamily25);
            pgimg.GetSeries().Clear();

            lineSerie = new ChartSeriesStyle();
            lineSerie.SetSecondaryBrush(gPenBorder);
            lineSerie.SetPrimaryBrush(Brushes.Green);
            lineSerie.SetScale(0.85);
            for (int i = 0; i < dataArrLength; i++)
            {
                // Each marks array needs at least dataArrLength entries, and that length comes
                // from the third calculation.
                lineSerie.GetLine().Points.Add(new Point(i + 1, AyushMonthMarks[i]));
            }
            pgimg.GetSeries().Add(lineSerie);

            lineSerie = new ChartSeriesStyle();
            lineSerie.SetSecondaryBrush(gPenBorder);
            lineSerie.SetPrimaryBrush(Brushes.Red);
            lineSerie.SetScale(0.85);
            for (int i = 0; i < dataArrLength; i++)
            {
                // The small x offsets of 0.1 and 0.2 stagger the three categories side by side
                // within each slot.
                lineSerie.GetLine().Points.Add(new Point(i + 1 + 0.1, AyushTopMonthMarks[i]));
            }
            pgimg.GetSeries().Add(lineSerie);

            lineSerie = new ChartSeriesStyle();
            lineSerie.SetSecondaryBrush(gPenBorder);
            lineSerie.SetPrimaryBrush(Brushes.Blue);
            lineSerie.SetScale(0.85);
            for (int i = 0; i < dataArrLength; i++)
            {
                lineSerie.GetLine().Points.Add(new Point(i + 1 + 0.2, AyushTopMarks[i]));
            }
            pgimg.GetSeries().Add(lineSerie);
            pgimg.DrawBars(pgline);
        }

        /// <summary>
        /// The three categories are computed one after another on the same graph object.
        /// dataArrLength is overwritten each time, so the third call's length is used for all three
        /// series.
        /// </summary>
        private void CategoryGraphData()
        {
            m_AGraph.GraphCategory = 1;
            m_AGraph.SetAGraphCurrentDateTime();
            m_AGraph.SetMonthlyGraphNoOfDays = MonthlyGraphNoOfDays;
            m_AGraph.SetAddNoOfDaysInMonth = AddNoOfDaysInMonth;
            m_AGraph.ShowAstrograph((byte)AstroGraphType, ref AyushMonthMarks, ref CategoryDateArr1, ref dataArrLength);
            m_AGraph.GraphCategory = 2;
            m_AGraph.SetAGraphCurrentDateTime();
            m_AGraph.SetMonthlyGraphNoOfDays = MonthlyGraphNoOfDays;
            m_AGraph.SetAddNoOfDaysInMonth = AddNoOfDaysInMonth;
            m_AGraph.ShowAstrograph((byte)AstroGraphType, ref AyushTopMonthMarks, ref CategoryDateArr2, ref dataArrLength);
            m_AGraph.GraphCategory = 3;
            m_AGraph.SetAGraphCurrentDateTime();
            m_AGraph.SetMonthlyGraphNoOfDays = MonthlyGraphNoOfDays;
            m_AGraph.SetAddNoOfDaysInMonth = AddNoOfDaysInMonth;
            m_AGraph.ShowAstrograph((byte)AstroGraphType, ref AyushTopMarks, ref CategoryDateArr3, ref dataArrLength);
        }

        /// <summary>
        /// Stores the canvas size and label value, runs the three category calculations and draws
        /// them with the dates of the first category as labels.
        /// </summary>
        internal void DrawCategoryChart(double width, double height, int labelSize)
        {
            GraphWidth = width;
            glmgheight = height;
            lmgmultiplicationvalue = labelSize;
            CategoryGraphData();
            // Only the first category's dates become the axis labels; the other two date arrays
            // are not shown.
            DataTDayXLable = new string[CategoryDateArr1.Length];
            for (int i = 0; i < CategoryDateArr1.Length; i++)
            {
                DataTDayXLable[i] = CategoryDateArr1[i];
            }
            CategoryGraph();
        }

        /// <summary>
        /// Runs Mundane.CalcStambh for the current language and plots each row's Value column,
        /// rounded, against names from the StambhaNm1 list through ayurdaysgraph1.
        /// </summary>
        public void CallDrawStambhaGraph()
        {
            DataTable stambhaTable = null;
            Mundane mundane = new Mundane();
            mundane.CalcStambh(out stambhaTable, nLocalLanguage);
            // An empty table draws nothing and leaves the previous chart in place.
            if (stambhaTable.Rows.Count > 0)
            {
                // Exactly four columns are expected. More than four rows in the table would index
                // past these arrays.
                DataTDayYValue = new int[4];
                DataTDayXLable = new string[4];
                for (int i = 0; i < stambhaTable.Rows.Count; i++)
                {
                    // Values are rounded to the nearest whole number before plotting.
                    DataTDayYValue[i] = Convert.ToInt32(Math.Round(Convert.ToDouble(stambhaTable.Rows[i]["Value"])));
                    // The name list is expanded again for each row, and row i takes name i.
                    DataTDayXLable[i] = GlobalState.ExpandTemplateSegments(MainRes.GetString("StambhaNm1"), ref MainRes)[i];
                }
                // DataTDayYValue always has length 4 here, so dataArrLength becomes 4 and the cap
                // of 15 never applies.
                if (DataTDayYValue.Length <= 15)
                {
                    dataArrLength = Convert.ToByte(DataTDayYValue.Length);
                }
                else
                {
                    dataArrLength = 15;
                }
                ayurdaysgraph1(themePalette.TextFamily08);
            }
        }

        /// <summary>
        /// Stored by reference. Scale mode 1 of CallDrawBarChart replaces rows in the caller's
        /// outer array, mode 2 swaps in a new array, and the six-series CallDrawStatistics overload
        /// replaces this field.
        /// </summary>
        public double[][] SetDataArray
        {
            set { m_DataArr = value; }
        }

        /// <summary>
        /// Stored by reference. CallDrawBarChartNew clamps its entries in place.
        /// </summary>
        public double[] SetDataArraynew
        {
            set { m_DataArr1d = value; }
        }

        /// <summary>
        /// Shares DataTDayXLable. The CallDrawBarChart family reads it without setting it, so set
        /// it just before calling one of those methods.
        /// </summary>
        public string[] SetXLabelArray
        {
            get { return DataTDayXLable; }
            set { DataTDayXLable = value; }
        }

        public string[] SetXLabelToolTipArray
        {
            get { return XLabelToolTipArr; }
            set { XLabelToolTipArr = value; }
        }

        /// <summary>
        /// XLabelHead becomes the x caption in CallDrawBarChartAgeGraph.
        /// </summary>
        public string SetXLabelHead
        {
            get { return XLabelHead; }
            set { XLabelHead = value; }
        }

        public string SetYLabelHead
        {
            get { return YLabelHead; }
            set { YLabelHead = value; }
        }

        public int SetXMax
        {
            get { return nXMax; }
            set { nXMax = value; }
        }

        /// <summary>
        /// The write-only axis settings below are read by the CallDrawBarChart family and the
        /// integer statistics chart. They keep their values between draws until set again.
        /// </summary>
        public int SetXTicks
        {
            set { xTicksValue = value; }
        }

        public int SetYTicks
        {
            set { yTicksValue = value; }
        }

        public double SetYMax
        {
            set { yMaxValue = value; }
        }

        public double SetYMin
        {
            set { yMinValue = value; }
        }

        public int SetXMultiple
        {
            set { xMultipleValue = value; }
        }

        /// <summary>
        /// First data column shown by the grand-total and age charts. It must be less than nXMax
        /// for any bar to appear.
        /// </summary>
        public int SetXStart
        {
            set { nXStart = value; }
        }

        /// <summary>
        /// Replacing this array also changes the colours that later statistics and bar charts use.
        /// </summary>
        public Color[] FillColor
        {
            get { return _fillcolor; }
            set { _fillcolor = value; }
        }

        /// <summary>
        /// NumerologyLifeGraph2
        /// </summary>
        public void CallNumerologyLiftGraph(double _width)
        {
            Numerology pNumCalc = new Numerology();
            int[] chichiArr;
            int x = 1;

            // chichiArr comes back through an out parameter, and its length sets both the label
            // count and the bar count.
            pNumCalc.GraphNumerologyLife(out chichiArr);
            // The bar count is one less than the array length, so the last value is labelled but
            // not drawn.
            dataArrLength = (byte)(chichiArr.Length - 1);
            // For an array of 10 values, ten labels "1" to "10" are made and nine bars are drawn.
            int chargest = chichiArr.Length;
            DataTDayYValue = new int[chargest];
            DataTDayXLable = new string[chargest];
            for (int charLoop = 0; charLoop < chargest; charLoop++)
            {
                DataTDayYValue[charLoop] = Convert.ToInt32(chichiArr[charLoop]);
                // Labels are 1-based positions.
                DataTDayXLable[charLoop] = x.ToString();
                x = x + 1;
            }
            NumerologyLifetimeGraphAyurdays(_width);
        }

        /// <summary>
        /// Uses a caller-given width and a fixed height of 300. The inner canvas is resized to
        /// match, and the title line is hidden.
        /// </summary>
        private void NumerologyLifetimeGraphAyurdays(double width)
        {
            ChartCanvas.Width = width;
            ChartCanvas.Height = 300;
            cvsChart.Children.Clear();
            ChartCanvas.Children.RemoveRange(1, ChartCanvas.Children.Count - 1);
            cvsChart.Width = ChartCanvas.Width;
            cvsChart.Height = ChartCanvas.Height;
            lStrength.Text = "";
            lStrength.Visibility = Visibility.Collapsed;
            #region 1st Graph - Sort

            pgline = new ChartAxisRenderer();
            pgimg = new ChartModel();
            lineSerie = new ChartSeriesStyle();
            pgimg.SetChartKind(ChartModel.ChartKind.Bar);
            pgline.SetCanvas(cvsChart);
            pgline.SetPlotCanvas(ChartCanvas);
            pgline.SetTitle("");
            pgline.SetMinX(0);
            pgline.SetMaxX(dataArrLength);
            pgline.SetMinY(0);
            pgline.SetMaxY(100);
            // The x step is 5 here, where most routines use 1.
            pgline.SetStepSize(5);
            pgline.SetTickStep(10);
            // Captions come from entry 1 of two resource lists and are coloured with the theme
            // label brush.
            lychi.Text = GlobalState.ExpandTemplateSegments(MainRes.GetString("LongevityStrNm"), ref MainRes)[1];
            lrashmi.Text = GlobalState.ExpandTemplateSegments(MainRes.GetString("PrnAstroGraph"), ref MainRes)[1];
            lychi.Foreground = SBrushY;
            lrashmi.Foreground = SBrushY;
            pgline.SetLineStyle(ChartAxisRenderer.LineStyle.Solid);
            pgline.SetLineBrush(gPenGridLine);
            pgline.SetGridBrush(gPenBorder);
            pgline.SetLabelBrush(SBrushY);
            pgline.SetCategoryLabelBrush(SBrushR1);
            lrashmi.Visibility = Visibility.Visible;
            lychi.Visibility = Visibility.Visible;
            // A label value of 12 is passed here instead of the 24 most routines use.
            pgline.DrawLabeledAxesWithFonts(lStrength, lychi, lrashmi, DataTDayXLable, themePalette.TextFamily08, 12, themePalette.TextFamily25);

            pgimg.GetSeries().Clear();
            lineSerie = new ChartSeriesStyle();
            // All three brushes of this series use SBrushR2. This is the only routine here that
            // sets a stroke brush.
            lineSerie.SetSecondaryBrush(SBrushR2);
            lineSerie.SetPrimaryBrush(SBrushR2);
            lineSerie.SetStrokeBrush(SBrushR2);
            lineSerie.SetScale(0.85);

            if (iAstroGraphType == 1)
            {
                for (int i = 0; i < dataArrLength; i++)
                {
                    lineSerie.GetLine().Points.Add(new Point(i + 1, DataTDayYValue[i]));
                }
                pgimg.GetSeries().Add(lineSerie);
                pgimg.DrawBars(pgline);
                return;
            }
            if (iAstroGraphType == 2)
            {
                // In this routine tooltips are attached only in line mode, taken from the x
                // labels.
                pgimg.SetToolTips(DataTDayXLable);
                for (int i = 0; i < dataArrLength; i++)
                {
                    lineSerie.GetLine().Points.Add(new Point(i + 0.5, DataTDayYValue[i]));
                }
                pgimg.GetSeries().Add(lineSerie);
                pgimg.DrawLines(pgline);
            }
            #endregion
        }

        /// <summary>
        /// Get/Set Transit Flag 
        /// </summary>
        public bool SetTransitFlag
        {
            // Read only by scale mode 2 of CallDrawBarChart.
            set
            {
                TransitFlag = value;
            }
            get
            {
                return TransitFlag;
            }
        }

        /// <summary>
        /// Comma-separated chi values with two decimals from the last CallDrawBarChart call. With
        /// chi values 3.14159 and 0.5 it reads "3.14,0.50".
        /// </summary>
        public string ChiValue { get; set; } = "";

        /// <summary>
        /// Computes a chi figure for each series of m_DataArr, rescales the series by
        /// GlobalState.ResearchGraphScaleMode and the SqlCache scale settings, then draws every
        /// series as coloured bars or, in line mode, a single line. The heading shows TopHeader
        /// with the chi values. It changes m_DataArr, ChiValue and GlobalState.SqlCache.MaxScale,
        /// so calling it twice on the same data does not give the same picture in every mode.
        /// </summary>
        public void CallDrawBarChart(string TopHeader)
        {
            string strsn = "", strmn = "";
            string strPer = "";
            double i1 = 0;

            ChartCanvas.Width = 800;
            ChartCanvas.Height = 600;
            cvsChart.Children.Clear();
            ChartCanvas.Children.RemoveRange(1, ChartCanvas.Children.Count - 1);

            #region 1st Graph - Sort

            pgline = new ChartAxisRenderer();
            pgimg = new ChartModel();
            lineSerie = new ChartSeriesStyle();
            pgimg.SetChartKind(ChartModel.ChartKind.Bar);
            pgline.SetCanvas(cvsChart);
            pgline.SetPlotCanvas(ChartCanvas);

            // Receives each series' chi value from ComputeChiSquareLevel in the loop below.
            double chiValue = 0;
            // The header row grows with the number of series so the multi-line chi header fits.
            // More than five series sizes it automatically, four or five get 80, and three or
            // fewer get 40.
            if (m_DataArr.Length > 5)
            {
                LegendGrid.RowDefinitions[0].Height = GridLength.Auto;
            }
            else if (m_DataArr.Length > 3)
            {
                LegendGrid.RowDefinitions[0].Height = new GridLength(80);
            }
            else
            {
                LegendGrid.RowDefinitions[0].Height = new GridLength(40);
            }

            // These axis values are set again after scaling. The grid step set here is not set
            // again, so it stays in effect.
            pgline.SetMinX(0);
            pgline.SetMaxX(nXMax);
            pgline.SetMinY(0);
            pgline.SetMaxY(yMaxValue);
            pgline.SetStepSize(xTicksValue);
            pgline.SetTickStep(yTicksValue);
            // xMultipleValue sets the grid step. Only this chart, the grand-total chart and the
            // age chart set one.
            pgline.SetGridStep(xMultipleValue);
            pgline.SetLineStyle(ChartAxisRenderer.LineStyle.Solid);
            pgline.SetLineBrush(gPenGridLine);
            pgline.SetGridBrush(gPenBorder);
            pgline.SetLabelBrush(SBrushY);
            pgline.SetCategoryLabelBrush(SBrushR1);

            int mult = 0;
            for (int k = 0; k < m_DataArr.Length; k++)
            {
                // i1 and chiValue come from the same call. i1 goes into strsn as plain text, and
                // chiValue goes into strmn with two decimals.
                i1 = CalculationHelpers.ComputeChiSquareLevel(m_DataArr[k], out chiValue);
                strsn = strsn + i1.ToString() + ",";
                strmn = strmn + string.Format("{0:f2}", chiValue) + ",";
                // strPer gets chiValue divided by the series length through DivideCapped,
                // formatted "00.00", so 3.5 appears as "03.50".
                strPer = strPer + string.Format("{0:00.00}", CalculationHelpers.DivideCapped(chiValue, m_DataArr[k].Length)) + ",";
            }
            // Each trim drops the trailing comma. It needs at least one series in m_DataArr, since
            // an empty string would make Substring throw.
            strsn = strsn.Substring(0, strsn.Length - 1);
            strmn = strmn.Substring(0, strmn.Length - 1);
            ChiValue = strmn;
            strPer = strPer.Substring(0, strPer.Length - 1);
            // strPer holds one comma-separated weight per series. The ResearchGraphScaleMode 2 branch below
            // reads it by series index, so it must keep at least as many entries as there are
            // series.
            CalculationHelpers.ParseSqrtList(GlobalState.SqlCache.WeightList, ref strPer);

            // ResearchGraphScaleMode picks how series are scaled. 0 plots raw values, 1 plots each series as
            // its deviation from its own mean, and 2 maps values through the weight list and
            // multiplies each series by its weight. In every mode, SqlCache.MaxScale only ever
            // grows, so it keeps the largest scale seen across calls.
            if (GlobalState.ResearchGraphScaleMode == 0)
            {
                // Mode 0 keeps the data unchanged and takes the largest MaxRoundedValue over all
                // series as the scale.
                mult = 0;
                for (int k = 0; k < m_DataArr.Length; k++)
                {
                    if (CalculationHelpers.MaxRoundedValue(m_DataArr[k]) > mult)
                        mult = CalculationHelpers.MaxRoundedValue(m_DataArr[k]);
                }
                if (mult > GlobalState.SqlCache.MaxScale)
                    GlobalState.SqlCache.MaxScale = mult;
            }
            else if (GlobalState.ResearchGraphScaleMode == 1)
            {
                mult = 0;
                for (int k = 0; k < m_DataArr.Length; k++)
                {
                    // Mean centring with two-decimal rounding. For example {2, 4, 6} has mean 4
                    // and becomes {-2, 0, 2}. The values are rewritten in m_DataArr itself, so a
                    // second draw on the same array centres data that is already centred.
                    double mean = m_DataArr[k].Average();
                    m_DataArr[k] = m_DataArr[k].Select(x => Math.Round(x - mean, 2)).ToArray();
                    if (CalculationHelpers.MaxRoundedValue(m_DataArr[k]) > mult)
                        mult = CalculationHelpers.MaxRoundedValue(m_DataArr[k]);
                }
                if (mult > GlobalState.SqlCache.MaxScale)
                    GlobalState.SqlCache.MaxScale = mult;
            }
            else if (GlobalState.ResearchGraphScaleMode == 2)
            {
                // The series count is taken before the mapping calls replace m_DataArr, and the
                // zeroing step below uses it.
                int seriesCount = m_DataArr.Length;
                mult = 0;
                if (TransitFlag)
                {
                    // With the transit flag the values are mapped per series. Without it they are
                    // mapped per row. Both use the length of the first series, so all series must
                    // be at least that long.
                    m_DataArr = CalculationHelpers.MapSeriesValues(m_DataArr, m_DataArr[0].Length, GlobalState.SqlCache.WeightList);
                    for (int k = 0; k < m_DataArr.Length; k++)
                    {
                        for (int j = 0; j < m_DataArr[k].Length; j++)
                        {
                            // strPer is split again for every element. The weight for series k
                            // scales every point of that series.
                            m_DataArr[k][j] = m_DataArr[k][j] * Convert.ToSingle(strPer.Split(',')[k]);
                        }
                    }
                }
                else
                {
                    // The row-mapped result takes the place of m_DataArr, with the first series'
                    // length as the count, before weighting.
                    m_DataArr = CalculationHelpers.MapRowValues(m_DataArr, m_DataArr[0].Length, GlobalState.SqlCache.WeightList);
                    for (int k = 0; k < m_DataArr.Length; k++)
                    {
                        for (int j = 0; j < m_DataArr[k].Length; j++)
                        {
                            // Each weight is parsed with Convert.ToSingle in the current culture,
                            // so it passes through float precision before it multiplies the double
                            // value.
                            m_DataArr[k][j] = m_DataArr[k][j] * Convert.ToSingle(strPer.Split(',')[k]);
                        }
                    }
                    // In the row-mapped case the second series is zeroed after weighting, so only
                    // the first series keeps visible bars.
                    if (seriesCount > 1)
                    {
                        // The loop uses the first series' length, so the second series needs at
                        // least that many entries.
                        for (int j = 0; j < m_DataArr[0].Length; j++)
                        {
                            m_DataArr[1][j] = 0;
                        }
                    }
                }
                // After mapping and weighting, the scale is the largest MaxRoundedValue over the
                // changed series.
                for (int k = 0; k < m_DataArr.Length; k++)
                {
                    if (CalculationHelpers.MaxRoundedValue(m_DataArr[k]) > mult)
                        mult = CalculationHelpers.MaxRoundedValue(m_DataArr[k]);
                }
                if (mult > GlobalState.SqlCache.MaxScale)
                    GlobalState.SqlCache.MaxScale = mult;
            }
            // A fixed or custom scale mode replaces the computed maximum. A custom scale applies
            // only when it is positive.
            if (GlobalState.SqlCache.ScaleMode == 1)
            {
                // Scale mode 1 uses FixedScale whatever the data holds. Mode 2 with a CustomScale
                // of 0 or less keeps the computed value.
                mult = GlobalState.SqlCache.FixedScale;
            }
            if (GlobalState.SqlCache.ScaleMode == 2 && GlobalState.SqlCache.CustomScale > 0)
            {
                mult = GlobalState.SqlCache.CustomScale;
            }

            // With chi values 3.14 and 0.50 and levels 2 and 1, the second heading line reads "Chi
            // - (3.14,0.50)2,1".
            lStrength.Text = TopHeader + "\r\nChi - (" + strmn + ")" + strsn;
            lStrength.FontFamily = themePalette.TextFamily25;
            lStrength.FontSize = themePalette.TextSize09;

            // The rounding step becomes the Y tick step and the rounded scale becomes the Y
            // maximum. A step below 1 is raised to 1 so the ticks never crowd closer than one
            // unit.
            double rowWidth = CalculationHelpers.GetRoundingStep(mult);
            double mult1 = CalculationHelpers.RoundToStep(mult);
            if (rowWidth < 1)
            {
                rowWidth = 1;
            }
            pgline.SetMinX(0);
            pgline.SetMaxX(nXMax);
            pgline.SetMaxY(mult1);
            pgline.SetStepSize(xTicksValue);
            pgline.SetTickStep(rowWidth);
            pgline.SetMinY(0);
            // Any centred or weighted mode can produce negative values, so the axis is made
            // symmetric about zero.
            if (GlobalState.ResearchGraphScaleMode > 0)
            {
                pgline.SetMinY(-mult1);
            }
            // A zero maximum would give the axis no height, so it is widened to 1.
            if (pgline.GetMaxY() == 0)
            {
                pgline.SetMaxY(1);
            }
            pgline.DrawLabeledAxesWithFonts(lStrength, lychi, lrashmi, DataTDayXLable, themePalette.TextFamily08, 24, themePalette.TextFamily25);

            pgimg.GetSeries().Clear();
            lineSerie = new ChartSeriesStyle();
            lineSerie.SetSecondaryBrush(gPenBorder);
            lineSerie.SetPrimaryBrush(SBrushR2);
            lineSerie.SetScale(0.85);

            if (iAstroGraphType == 1)
            {
                // Bar tooltips are the x labels themselves.
                pgimg.SetToolTips(DataTDayXLable);
                for (int i = 0; i < m_DataArr.Length; i++)
                {
                    lineSerie = new ChartSeriesStyle();
                    // Each series must hold at least nXMax values. Series i takes colour
                    // _fillcolor[i], so there must be at least as many colours as series; the
                    // default palette has four.
                    for (int j = 0; j < nXMax; j++)
                    {
                        // The same colour and scale are applied on every pass of the inner loop,
                        // and point j goes at x = j + 1.
                        lineSerie.SetSecondaryBrush(new SolidColorBrush(_fillcolor[i]));
                        lineSerie.SetPrimaryBrush(new SolidColorBrush(_fillcolor[i]));
                        lineSerie.SetScale(0.85);
                        lineSerie.GetLine().Points.Add(new Point(j + 1, m_DataArr[i][j]));
                    }
                    pgimg.GetSeries().Add(lineSerie);
                }
                pgimg.DrawBars(pgline);
                return;
            }
            if (iAstroGraphType == 2)
            {
                // The line mode reads the first value of each of nXMax series, not the points of
                // one series. m_DataArr therefore needs at least nXMax entries here.
                for (int i = 0; i < nXMax; i++)
                {
                    lineSerie.SetPrimaryBrush(gPenR3);
                    lineSerie.GetLine().Points.Add(new Point(i + 0.5, m_DataArr[i][0]));
                }
                pgimg.GetSeries().Add(lineSerie);
                pgimg.DrawLines(pgline);
            }
            #endregion
        }
        /// <summary>
        /// Draws each m_DataArr series at a caller-given width on the yMinValue to yMaxValue axis,
        /// with no chi figures and no rescaling. Unlike CallDrawBarChart, its line mode draws one
        /// line per series in that series' colour.
        /// </summary>
        public void CallDrawBarChartC(string TopHeader, int width)
        {
            ChartCanvas.Width = width;
            ChartCanvas.Height = 600;
            cvsChart.Children.Clear();
            ChartCanvas.Children.RemoveRange(1, ChartCanvas.Children.Count - 1);

            #region 1st Graph - Sort

            pgline = new ChartAxisRenderer();
            pgimg = new ChartModel();
            lineSerie = new ChartSeriesStyle();
            pgimg.SetChartKind(ChartModel.ChartKind.Bar);
            pgline.SetCanvas(cvsChart);
            pgline.SetPlotCanvas(ChartCanvas);

            lStrength.Text = TopHeader;
            lStrength.FontFamily = themePalette.TextFamily25;
            lStrength.FontSize = themePalette.TextSize09;

            pgline.SetMinX(0);
            pgline.SetMaxX(nXMax);
            pgline.SetMinY(yMinValue);
            pgline.SetMaxY(yMaxValue);
            pgline.SetStepSize(xTicksValue);
            pgline.SetTickStep(yTicksValue);
            pgline.SetLineStyle(ChartAxisRenderer.LineStyle.Solid);
            pgline.SetLineBrush(gPenGridLine);
            pgline.SetGridBrush(gPenBorder);
            pgline.SetLabelBrush(SBrushY);
            pgline.SetCategoryLabelBrush(SBrushR1);
            // Both font arguments are TextFamily25 here, with a label value of 15.
            pgline.DrawLabeledAxesWithFonts(lStrength, lychi, lrashmi, DataTDayXLable, themePalette.TextFamily25, 15, themePalette.TextFamily25);

            pgimg.GetSeries().Clear();
            lineSerie = new ChartSeriesStyle();
            lineSerie.SetSecondaryBrush(gPenBorder);
            lineSerie.SetPrimaryBrush(SBrushR2);
            lineSerie.SetScale(0.85);

            if (iAstroGraphType == 1)
            {
                for (int i = 0; i < m_DataArr.Length; i++)
                {
                    lineSerie = new ChartSeriesStyle();
                    for (int j = 0; j < nXMax; j++)
                    {
                        lineSerie.SetSecondaryBrush(gPenBorder);
                        lineSerie.SetPrimaryBrush(new SolidColorBrush(_fillcolor[i]));
                        lineSerie.SetScale(0.85);
                        lineSerie.GetLine().Points.Add(new Point(j + 1, m_DataArr[i][j]));
                    }
                    pgimg.GetSeries().Add(lineSerie);
                }
                pgimg.DrawBars(pgline);
                return;
            }
            if (iAstroGraphType == 2)
            {
                for (int i = 0; i < m_DataArr.Length; i++)
                {
                    lineSerie = new ChartSeriesStyle();
                    for (int j = 0; j < nXMax; j++)
                    {
                        lineSerie.SetSecondaryBrush(gPenBorder);
                        lineSerie.SetPrimaryBrush(new SolidColorBrush(_fillcolor[i]));
                        lineSerie.SetScale(0.85);
                        // Lines use x = j + 0.5, so the points sit half a slot left of where the
                        // bars would be.
                        lineSerie.GetLine().Points.Add(new Point(j + 0.5, m_DataArr[i][j]));
                    }
                    pgimg.GetSeries().Add(lineSerie);
                }
                pgimg.DrawLines(pgline);
            }

            #endregion
        }

        /// <summary>
        /// Draws m_DataArr1d as one series over nXMax positions on a fixed axis from -100 to 100
        /// with ticks every 20.
        /// </summary>
        public void CallDrawBarChartNew(string TopHeader)
        {
            ChartCanvas.Width = 800;
            ChartCanvas.Height = 600;
            cvsChart.Children.Clear();
            ChartCanvas.Children.RemoveRange(1, ChartCanvas.Children.Count - 1);

            #region 1st Graph - Sort

            pgline = new ChartAxisRenderer();
            pgimg = new ChartModel();
            lineSerie = new ChartSeriesStyle();
            pgimg.SetChartKind(ChartModel.ChartKind.Bar);
            pgline.SetCanvas(cvsChart);
            pgline.SetPlotCanvas(ChartCanvas);

            lStrength.Text = TopHeader;
            lStrength.FontFamily = themePalette.TextFamily25;
            lStrength.FontSize = themePalette.TextSize09;
            pgline.SetMinX(0);
            pgline.SetMaxX(nXMax);
            pgline.SetMinY(-100);
            pgline.SetMaxY(100);
            pgline.SetStepSize(xTicksValue);
            pgline.SetTickStep(20);
            pgline.SetLineStyle(ChartAxisRenderer.LineStyle.Solid);
            pgline.SetLineBrush(gPenGridLine);
            pgline.SetGridBrush(gPenBorder);
            pgline.SetLabelBrush(SBrushY);
            pgline.SetCategoryLabelBrush(SBrushR1);
            pgline.DrawLabeledAxesWithFonts(lStrength, lychi, lrashmi, DataTDayXLable, themePalette.TextFamily08, 24, themePalette.TextFamily25);

            pgimg.GetSeries().Clear();
            lineSerie = new ChartSeriesStyle();
            lineSerie.SetSecondaryBrush(gPenBorder);
            lineSerie.SetPrimaryBrush(SBrushR2);
            lineSerie.SetScale(0.85);

            if (iAstroGraphType == 1)
            {
                for (int i = 0; i < nXMax; i++)
                {
                    // Values are clamped to the fixed -100 to 100 axis, and the clamping is
                    // written back into m_DataArr1d.
                    if (m_DataArr1d[i] > 100)
                        m_DataArr1d[i] = 100;
                    if (m_DataArr1d[i] < -100)
                        m_DataArr1d[i] = -100;
                    lineSerie.GetLine().Points.Add(new Point(i + 1, m_DataArr1d[i]));
                }
                pgimg.GetSeries().Add(lineSerie);
                pgimg.DrawBars(pgline);
                return;
            }
            if (iAstroGraphType == 2)
            {
                for (int i = 0; i < nXMax; i++)
                {
                    // Line mode plots the values as they are, without the clamping applied in bar
                    // mode.
                    lineSerie.GetLine().Points.Add(new Point(i + 0.5, m_DataArr1d[i]));
                }
                pgimg.GetSeries().Add(lineSerie);
                pgimg.DrawLines(pgline);
            }

            #endregion
        }
        /// <summary>
        /// Draws columns nXStart to nXMax - 1 of each m_DataArr series on an axis from -yMaxValue
        /// to yMaxValue, with rotated labels and XLabelToolTipArr as bar tooltips. For nXStart 2
        /// and nXMax 6, columns 2 to 5 appear at x 1 to 4.
        /// </summary>
        public void CallDrawBarChartGrandTotal(string TopHeader)
        {
            ChartCanvas.Width = 800;
            ChartCanvas.Height = 600;
            cvsChart.Children.Clear();
            ChartCanvas.Children.RemoveRange(1, ChartCanvas.Children.Count - 1);

            #region 1st Graph - Sort

            pgline = new ChartAxisRenderer();
            pgimg = new ChartModel();
            lineSerie = new ChartSeriesStyle();
            pgimg.SetChartKind(ChartModel.ChartKind.Bar);
            pgline.SetCanvas(cvsChart);
            pgline.SetPlotCanvas(ChartCanvas);
            // The legend row is sized by the same series-count rule as in CallDrawBarChart.
            if (m_DataArr.Length > 5)
            {
                LegendGrid.RowDefinitions[0].Height = GridLength.Auto;
            }
            else if (m_DataArr.Length > 3)
            {
                LegendGrid.RowDefinitions[0].Height = new GridLength(80);
            }
            else
            {
                LegendGrid.RowDefinitions[0].Height = new GridLength(40);
            }

            lStrength.Text = TopHeader;
            lStrength.FontFamily = themePalette.TextFamily25;
            lStrength.FontSize = themePalette.TextSize09;
            pgline.SetMinX(0);
            // Only the window from nXStart up to nXMax is drawn, and it is re-based so the first
            // shown value sits at x = 1.
            pgline.SetMaxX(nXMax - nXStart);
            pgline.SetMinY(-yMaxValue);
            pgline.SetMaxY(yMaxValue);
            pgline.SetStepSize(xTicksValue);
            pgline.SetTickStep(yTicksValue);
            pgline.SetGridStep(xMultipleValue);
            pgline.SetLineStyle(ChartAxisRenderer.LineStyle.Solid);
            pgline.SetLineBrush(gPenGridLine);
            pgline.SetGridBrush(gPenBorder);
            pgline.SetLabelBrush(SBrushY);
            pgline.SetCategoryLabelBrush(SBrushR1);
            // This routine draws the labels with the rotated-label axis call, passing the values
            // 24 and 15.
            pgline.DrawRotatedCategoryAxes(lStrength, lychi, lrashmi, DataTDayXLable, themePalette.TextFamily08, 24, 15, themePalette.TextFamily25);

            pgimg.GetSeries().Clear();
            lineSerie = new ChartSeriesStyle();
            lineSerie.SetSecondaryBrush(gPenBorder);
            lineSerie.SetPrimaryBrush(SBrushR2);
            lineSerie.SetScale(0.85);

            if (iAstroGraphType == 1)
            {
                pgimg.SetToolTips(XLabelToolTipArr);
                for (int i = 0; i < m_DataArr.Length; i++)
                {
                    lineSerie = new ChartSeriesStyle();
                    for (int j = 0; j < nXMax - nXStart; j++)
                    {
                        lineSerie.SetSecondaryBrush(new SolidColorBrush(_fillcolor[i]));
                        lineSerie.SetPrimaryBrush(new SolidColorBrush(_fillcolor[i]));
                        lineSerie.SetScale(0.85);
                        // Column j + nXStart is drawn at x = j + 1, so each series needs at least
                        // nXMax columns.
                        lineSerie.GetLine().Points.Add(new Point(j + 1, m_DataArr[i][j + nXStart]));
                    }
                    pgimg.GetSeries().Add(lineSerie);
                }
                pgimg.DrawBars(pgline);
                return;
            }
            if (iAstroGraphType == 2)
            {
                for (int i = 0; i < nXMax - nXStart; i++)
                {
                    lineSerie.SetPrimaryBrush(gPenR3);
                    // The line mode reads the first value of series nXStart onward, so m_DataArr
                    // needs at least nXMax entries.
                    lineSerie.GetLine().Points.Add(new Point(i + 0.5, m_DataArr[i + nXStart][0]));
                }
                pgimg.GetSeries().Add(lineSerie);
                pgimg.DrawLines(pgline);
            }

            #endregion
        }

        /// <summary>
        /// Uses the same windowed layout as the grand-total chart, but on yMinValue to yMaxValue,
        /// with narrower 0.5 bars, XLabelHead as the x caption and a label value of 8.
        /// </summary>
        public void CallDrawBarChartAgeGraph(string TopHeader)
        {
            ChartCanvas.Width = 800;
            ChartCanvas.Height = 600;
            cvsChart.Children.Clear();
            ChartCanvas.Children.RemoveRange(1, ChartCanvas.Children.Count - 1);

            #region 1st Graph - Sort

            pgline = new ChartAxisRenderer();
            pgimg = new ChartModel();
            lineSerie = new ChartSeriesStyle();
            pgimg.SetChartKind(ChartModel.ChartKind.Bar);
            pgline.SetCanvas(cvsChart);
            pgline.SetPlotCanvas(ChartCanvas);
            if (m_DataArr.Length > 5)
            {
                LegendGrid.RowDefinitions[0].Height = GridLength.Auto;
            }
            else if (m_DataArr.Length > 3)
            {
                LegendGrid.RowDefinitions[0].Height = new GridLength(80);
            }
            else
            {
                LegendGrid.RowDefinitions[0].Height = new GridLength(40);
            }

            lStrength.Text = TopHeader;
            lStrength.FontFamily = themePalette.TextFamily25;
            lStrength.FontSize = themePalette.TextSize09;
            pgline.SetMinX(0);
            pgline.SetMaxX(nXMax - nXStart);
            pgline.SetMinY(yMinValue);
            pgline.SetMaxY(yMaxValue);
            pgline.SetStepSize(xTicksValue);
            pgline.SetTickStep(yTicksValue);
            pgline.SetGridStep(xMultipleValue);
            pgline.SetLineStyle(ChartAxisRenderer.LineStyle.Solid);
            pgline.SetLineBrush(gPenGridLine);
            pgline.SetGridBrush(gPenBorder);
            pgline.SetLabelBrush(SBrushY);
            pgline.SetCategoryLabelBrush(SBrushR1);
            lychi.Visibility = Visibility.Visible;
            lychi.Text = XLabelHead;
            pgline.DrawLabeledAxesWithFonts(lStrength, lychi, lrashmi, DataTDayXLable, themePalette.TextFamily09, 8, themePalette.TextFamily25);

            pgimg.GetSeries().Clear();
            lineSerie = new ChartSeriesStyle();
            lineSerie.SetSecondaryBrush(gPenBorder);
            lineSerie.SetPrimaryBrush(SBrushR2);
            lineSerie.SetScale(0.5);

            if (iAstroGraphType == 1)
            {
                pgimg.SetToolTips(XLabelToolTipArr);
                for (int i = 0; i < m_DataArr.Length; i++)
                {
                    lineSerie = new ChartSeriesStyle();
                    for (int j = 0; j < nXMax - nXStart; j++)
                    {
                        lineSerie.SetSecondaryBrush(new SolidColorBrush(_fillcolor[i]));
                        lineSerie.SetPrimaryBrush(new SolidColorBrush(_fillcolor[i]));
                        lineSerie.SetScale(0.5);
                        lineSerie.GetLine().Points.Add(new Point(j + 1, m_DataArr[i][j + nXStart]));
                    }
                    pgimg.GetSeries().Add(lineSerie);
                }
                pgimg.DrawBars(pgline);
                return;
            }
            if (iAstroGraphType == 2)
            {
                for (int i = 0; i < nXMax - nXStart; i++)
                {
                    lineSerie.SetPrimaryBrush(gPenR3);
                    lineSerie.GetLine().Points.Add(new Point(i + 0.5, m_DataArr[i + nXStart][0]));
                }
                pgimg.GetSeries().Add(lineSerie);
                pgimg.DrawLines(pgline);
            }

            #endregion
        }
        /// <summary>
        /// In bar mode, draws each m_DataArr series over nXMax positions on the yMinValue to
        /// yMaxValue axis with very thin bars. In line mode it draws the first value of each of
        /// nXMax series.
        /// </summary>
        public void CallDrawBarChartCharan(string TopHeader)
        {
            ChartCanvas.Width = 800;
            ChartCanvas.Height = 600;
            cvsChart.Children.Clear();
            ChartCanvas.Children.RemoveRange(1, ChartCanvas.Children.Count - 1);

            #region 1st Graph - Sort

            pgline = new ChartAxisRenderer();
            pgimg = new ChartModel();
            lineSerie = new ChartSeriesStyle();
            pgimg.SetChartKind(ChartModel.ChartKind.Bar);
            pgline.SetCanvas(cvsChart);
            pgline.SetPlotCanvas(ChartCanvas);

            lStrength.Text = TopHeader;
            lStrength.FontFamily = themePalette.TextFamily25;
            lStrength.FontSize = themePalette.TextSize09;
            pgline.SetMinX(0);
            pgline.SetMaxX(nXMax);
            pgline.SetMinY(yMinValue);
            pgline.SetMaxY(yMaxValue);
            pgline.SetStepSize(xTicksValue);
            pgline.SetTickStep(yTicksValue);
            pgline.SetLineStyle(ChartAxisRenderer.LineStyle.Solid);
            pgline.SetLineBrush(gPenGridLine);
            pgline.SetGridBrush(gPenBorder);
            pgline.SetLabelBrush(SBrushY);
            pgline.SetCategoryLabelBrush(SBrushR1);
            pgline.DrawLabeledAxesWithFonts(lStrength, lychi, lrashmi, DataTDayXLable, themePalette.TextFamily08, 24, themePalette.TextFamily25);

            pgimg.GetSeries().Clear();
            lineSerie = new ChartSeriesStyle();
            lineSerie.SetSecondaryBrush(gPenBorder);
            lineSerie.SetPrimaryBrush(SBrushR2);
            lineSerie.SetScale(0.05);

            if (iAstroGraphType == 1)
            {
                for (int i = 0; i < m_DataArr.Length; i++)
                {
                    lineSerie = new ChartSeriesStyle();
                    for (int j = 0; j < nXMax; j++)
                    {
                        lineSerie.SetSecondaryBrush(gPenBorder);
                        lineSerie.SetPrimaryBrush(new SolidColorBrush(_fillcolor[i]));
                        lineSerie.SetScale(0.05);
                        // Bars start at x = 5 with a very narrow scale of 0.05, unlike the other
                        // bar charts, which start at 1.
                        lineSerie.GetLine().Points.Add(new Point(j + 5, m_DataArr[i][j]));
                    }
                    pgimg.GetSeries().Add(lineSerie);
                }
                pgimg.DrawBars(pgline);
                return;
            }
            if (iAstroGraphType == 2)
            {
                for (int i = 0; i < nXMax; i++)
                {
                    lineSerie.SetPrimaryBrush(gPenR3);
                    // Line mode reads m_DataArr[i][0], so m_DataArr needs nXMax rows here.
                    lineSerie.GetLine().Points.Add(new Point(i + 0.5, m_DataArr[i][0]));
                }
                pgimg.GetSeries().Add(lineSerie);
                pgimg.DrawLines(pgline);
            }

            #endregion
        }
        /// <summary>
        /// Finds a round, symmetric axis limit from the largest absolute value in the array. The
        /// result stays 1 when every value is zero, so callers never get a zero range.
        /// </summary>
        private void aKpValue(double[] values, out Double mult11)
        {
            Double crts = 1;
            mult11 = 1;
            Double crts1 = 0;
            Double mult = 0;
            // Values count by magnitude, so -345 and 345 both give a limit of 400.
            for (int k = 0; k < values.Length; k++)
            {
                if (mult < Math.Abs(values[k]))
                    mult = Math.Abs(values[k]);
            }
            crts1 = mult;
            // An all-zero array would loop forever in the scaling loop below, so it returns early
            // with the default limit of 1.
            if (crts1 == 0)
                return;
            // Rescales the largest magnitude into the range 1 to 10 while tracking the power of
            // ten, then rounds up. For a largest magnitude of 345: 34.5 with factor 10, then 3.45
            // with factor 100, ceiling 4, result 400. For 0.042 the factor falls to 0.01, ceiling
            // 5 gives 0.05, and the final ceiling makes it 1. So any non-zero input yields an
            // integer limit of at least 1.
            while ((crts1 < 1) || (crts1 > 10))
            {
                if (crts1 > 10)
                {
                    crts1 /= 10;
                    crts *= 10;
                }

                if (crts1 < 1)
                {
                    crts1 *= 10;
                    crts /= 10;
                }
            }
            // A largest magnitude of exactly 1 or 10 skips the loop, and 10 gives a limit of 10. A
            // value of 10.5 becomes 1.05 with factor 10, its ceiling is 2, and the result is 20.
            crts1 = Math.Ceiling(crts1);
            crts *= crts1;
            mult11 = Convert.ToInt32(Math.Ceiling(crts));
        }

        /// <summary>
        /// Runs the force calculation, copies nine values from the active set into m_DataArr1d,
        /// picks a symmetric axis with aKpValue and draws nine bars or a line through
        /// ChartForceZMarks.
        /// </summary>
        public void CallForceZ()
        {
            // CallForceCalc runs before any GlobalFunction.ActiveSet array is read.
            Astrology AstroForceZ = new Astrology();
            AstroForceZ.CallForceCalc();

            double m12 = 0;
            double m11 = 0;
            double m13 = 0;

            m_DataArr1d = new double[9];
            string[] planetNames = new string[9];
            // Planet names 1 to 7 fill the first seven labels; the last two are built from one
            // name plus a suffix.
            for (int j = 1; j <= 7; j++)
            {
                planetNames[j - 1] = GlobalState.ExpandTemplateSegments(MainRes.GetString("AstroPlanetNm3"), ref MainRes)[j];
            }
            // The last two labels are entry 4 of the tRashmi list followed by MinusStr and "1" or
            // "2".
            planetNames[7] = GlobalState.ExpandTemplateSegments(MainRes.GetString("tRashmi"), ref MainRes)[4] + MinusStr + "1";
            planetNames[8] = GlobalState.ExpandTemplateSegments(MainRes.GetString("tRashmi"), ref MainRes)[4] + MinusStr + "2";
            // DataTDayXLable now refers to this new array.
            DataTDayXLable = planetNames;

            #region ForceZ and ForceLineofLatitude calculate
            // Source arrays are read from index 1 to 9 into slots 0 to 8. Any _OptSubSubIndex
            // other than 2 or 3 leaves all zeros, which gives an axis of -1 to 1.
            for (int bLoop = 1; bLoop < 10; bLoop++)
            {
                if (_OptSubSubIndex == 2)
                {
                    m_DataArr1d[bLoop - 1] = GlobalFunction.ActiveSet.ForceZ[bLoop];
                }
                else if (_OptSubSubIndex == 3)
                {
                    m_DataArr1d[bLoop - 1] = GlobalFunction.ActiveSet.ForcePlanetLatitude[bLoop];
                }
            }
            aKpValue(m_DataArr1d, out m11);
            m12 = -m11;
            // The axis is symmetric about zero with ten ticks. For a limit of 400 the ticks fall
            // every 40.
            m13 = m11 / 10;
            dataArrLength = 9;
            ChartForceZMarks(m12, m11, m13);
            #endregion
        }

        /// <summary>
        /// Draws m_DataArr1d over dataArrLength positions on the Y range and tick step passed in,
        /// using DrawFormattedAxes for the labels.
        /// </summary>
        private void ChartForceZMarks(double m12, double m11, double m13)
        {
            ChartCanvas.Width = 800;
            ChartCanvas.Height = 600;
            cvsChart.Children.Clear();
            ChartCanvas.Children.RemoveRange(1, ChartCanvas.Children.Count - 1);
            #region 1st Graph - PGraha
            pgline = new ChartAxisRenderer();
            pgimg = new ChartModel();
            lineSerie = new ChartSeriesStyle();
            pgimg.SetChartKind(ChartModel.ChartKind.Bar);
            pgline.SetCanvas(cvsChart);
            pgline.SetPlotCanvas(ChartCanvas);
            pgline.SetTitle("");
            pgline.SetMinX(0);
            pgline.SetMaxX(dataArrLength);
            pgline.SetMinY(m12);
            pgline.SetMaxY(m11);
            pgline.SetStepSize(1);
            pgline.SetTickStep(m13);
            pgline.SetLineStyle(ChartAxisRenderer.LineStyle.Solid);
            pgline.SetLineBrush(gPenGridLine);
            pgline.SetGridBrush(gPenBorder);
            pgline.SetLabelBrush(SBrushY);
            pgline.SetCategoryLabelBrush(SBrushR1);
            pgline.DrawFormattedAxes(lStrength, lychi, lrashmi, DataTDayXLable, 24, themePalette.TextFamily08, themePalette.TextFamily25);

            pgimg.GetSeries().Clear();
            lineSerie = new ChartSeriesStyle();
            lineSerie.SetSecondaryBrush(gPenBorder);
            lineSerie.SetPrimaryBrush(SBrushR2);
            lineSerie.SetScale(0.85);
            if (iAstroGraphType == 1)
            {
                for (int bLoop = 0; bLoop < dataArrLength; bLoop++)
                {
                    lineSerie.GetLine().Points.Add(new Point(bLoop + 1, m_DataArr1d[bLoop]));
                }
                pgimg.GetSeries().Add(lineSerie);
                pgimg.DrawBars(pgline);
                return;
            }
            if (iAstroGraphType == 2)
            {
                for (int bLoop = 0; bLoop < dataArrLength; bLoop++)
                {
                    lineSerie.SetPrimaryBrush(gPenR3);
                    lineSerie.GetLine().Points.Add(new Point(bLoop + 0.5, m_DataArr1d[bLoop]));
                }
                pgimg.GetSeries().Add(lineSerie);
                pgimg.DrawLines(pgline);
            }

            #endregion
        }

        /// <summary>
        /// Earth Force
        /// </summary>
        public void CallForceOnEarth()
        {
            // Runs the force calculation and passes the active set's ForceX and ForceY arrays to
            // ChartForceOnEarth as the two coordinate arrays.
            Astrology AstroForceZ = new Astrology();
            AstroForceZ.CallForceCalc();

            ChartForceOnEarth(GlobalFunction.ActiveSet.ForceX, GlobalFunction.ActiveSet.ForceY);

        }
        /// <summary>
        /// Planet Longitude Chart
        /// </summary>
        public void CallForcePlanetLongitude()
        {
            Astrology AstroForceZ = new Astrology();
            AstroForceZ.CallForceCalc();

            // Both arrays take the length of the longitude array, so ForceDistance needs at least
            // as many entries.
            double[] MinArr = new double[GlobalFunction.ActiveSet.ForcePlanetLongitude.Length];
            double[] MaxArr = new double[GlobalFunction.ActiveSet.ForcePlanetLongitude.Length];

            for (int LoopX = 0; LoopX < GlobalFunction.ActiveSet.ForcePlanetLongitude.Length; LoopX++)
            {
                // Converts each distance and longitude in degrees into x and y. A distance of 2 at
                // 90 degrees gives x near 0 and y 2.
                MinArr[LoopX] = GlobalFunction.ActiveSet.ForceDistance[LoopX] * Math.Cos(GlobalFunction.ActiveSet.ForcePlanetLongitude[LoopX] * (Math.PI / 180));
                MaxArr[LoopX] = GlobalFunction.ActiveSet.ForceDistance[LoopX] * Math.Sin(GlobalFunction.ActiveSet.ForcePlanetLongitude[LoopX] * (Math.PI / 180));
            }

            ChartForceOnEarth(MinArr, MaxArr);

        }

        /// <summary>
        /// Each axis gets its own symmetric limit from aKpValue, and tick steps are a tenth of each
        /// limit.
        /// </summary>
        private void ChartForceOnEarth(double[] ArrChartSarw, double[] Arrichi)
        {
            double m42;
            double m31;
            // Each limit comes from the largest magnitude in its array. For a largest x of 345 the
            // x axis runs from -400 to 400 in steps of 40.
            aKpValue(ArrChartSarw, out m31);
            aKpValue(Arrichi, out m42);
            ChartCanvas.Width = 800;
            ChartCanvas.Height = 600;
            cvsChart.Children.Clear();
            ChartCanvas.Children.RemoveRange(1, ChartCanvas.Children.Count - 1);
            #region 1st Graph - PGraha
            pgline = new ChartAxisRenderer();
            pgimg = new ChartModel();
            lineSerie = new ChartSeriesStyle();
            pgimg.SetChartKind(ChartModel.ChartKind.Bar);
            pgline.SetCanvas(cvsChart);
            pgline.SetPlotCanvas(ChartCanvas);
            pgline.SetTitle("");
            pgline.SetMinX(-m31);
            pgline.SetMaxX(m31);
            pgline.SetMinY(-m42);
            pgline.SetMaxY(m42);
            pgline.SetStepSize(m31 / 10);
            pgline.SetTickStep(m42 / 10);
            pgline.SetLineStyle(ChartAxisRenderer.LineStyle.Solid);
            pgline.SetLineBrush(gPenGridLine);
            pgline.SetGridBrush(gPenBorder);
            pgline.SetLabelBrush(SBrushY);
            pgline.SetCategoryLabelBrush(SBrushR1);
            // The points go straight to DrawRadialChartAxes together with the theme colour ramp
            // ColorRampA. No series is added to pgimg here and it is not drawn.
            pgline.DrawRadialChartAxes(lStrength, ArrChartSarw, Arrichi, themePalette.ColorRampA, 16, themePalette.TextFamily25, themePalette.TextFamily25);

            #endregion
        }

        /// <summary>
        /// Fills DataTDayYValue from the remedy calculation for planetIndex, labels nine bars with
        /// planet names 1 to 9 and draws them with RemedyGraph.
        /// </summary>
        internal void DrawRemedyChart(byte planetIndex)
        {
            RemedyChartData(planetIndex);
            dataArrLength = 9;
            // The label array is sized by the planet count, but nine labels are always written, so
            // that count must be at least nine. Name entry 0 is skipped.
            DataTDayXLable = new string[_CountPlanet.Length];
            FontFamily str;
            for (int i = 0; i < 9; i++)
            {
                DataTDayXLable[i] = AstrographPlanetNmArr[i + 1];
            }
            str = themePalette.TextFamily08;
            RemedyGraph(str);
        }

        /// <summary>
        /// Calls PlanetStrengthForGemSelection to fill the four remedy arrays, then picks the nine
        /// bar heights for planetIndex.
        /// </summary>
        private void RemedyChartData(byte planetIndex)
        {
            GGam = new Remedies();
            GGam.PlanetStrengthForGemSelection(ref _MarksAry, ref _CountPlanet, ref _MarksMap, ref _ProfessionPlanet);
            DataTDayYValue = new int[9];
            // Index 0 plots the overall marks array directly, by reference. Any other index plots
            // column planetIndex - 1 of the marks map for all nine rows.
            if (planetIndex == 0)
            {
                // DataTDayYValue then refers to _MarksAry, and the nine-entry array created above
                // is discarded. _MarksAry needs at least nine values.
                DataTDayYValue = _MarksAry;
                return;
            }
            for (byte bLoop = 0; bLoop < 9; bLoop++)
            {
                // For planetIndex 3 each bar takes column 2 of its row, so _MarksMap needs nine
                // rows with at least planetIndex columns.
                DataTDayYValue[bLoop] = _MarksMap[bLoop][planetIndex - 1];
            }
        }

        /// <summary>
        /// Always draws DataTDayYValue as bars on a 0 to 100 axis with ticks every 10, whatever
        /// iAstroGraphType holds. lStrength's text is not set here, so it keeps its previous text.
        /// </summary>
        private void RemedyGraph(FontFamily FamilyName)
        {
            ChartCanvas.Width = 800;
            ChartCanvas.Height = 600;
            cvsChart.Children.Clear();
            ChartCanvas.Children.RemoveRange(1, ChartCanvas.Children.Count - 1);

            pgline = new ChartAxisRenderer();
            pgimg = new ChartModel();
            lineSerie = new ChartSeriesStyle();
            pgimg.SetChartKind(ChartModel.ChartKind.Bar);
            pgline.SetCanvas(cvsChart);
            pgline.SetPlotCanvas(ChartCanvas);
            lStrength.FontFamily = themePalette.TextFamily09;
            lStrength.FontSize = themePalette.TextSize09;
            pgline.SetMinX(0);
            pgline.SetMaxX(dataArrLength);
            pgline.SetMinY(0);
            pgline.SetMaxY(100);
            pgline.SetStepSize(1);
            pgline.SetTickStep(10);
            pgline.SetLineStyle(ChartAxisRenderer.LineStyle.Solid);
            pgline.SetLineBrush(gPenGridLine);
            pgline.SetGridBrush(gPenBorder);
            pgline.SetLabelBrush(SBrushY);
            pgline.SetCategoryLabelBrush(SBrushR1);
            pgline.DrawLabeledAxesWithFonts(lStrength, lychi, lrashmi, DataTDayXLable, FamilyName, 24, themePalette.TextFamily25);

            pgimg.GetSeries().Clear();
            lineSerie = new ChartSeriesStyle();
            lineSerie.SetSecondaryBrush(gPenBorder);
            lineSerie.SetPrimaryBrush(SBrushR2);
            lineSerie.SetScale(0.85);
            for (int i = 0; i < dataArrLength; i++)
            {
                lineSerie.GetLine().Points.Add(new Point(i + 1, DataTDayYValue[i]));
            }
            pgimg.GetSeries().Add(lineSerie);
            pgimg.DrawBars(pgline);
        }

        /// <summary>
        /// Stambha graph
        /// </summary>
        public void CallDrawStatistics(int[] _lDataArr, string[] _XlArr, int _interval)
        {
            // Wraps the integer values as a single double series so the shared drawing routine can
            // plot them.
            m_DataArr = Enumerable.Range(0, 1).Select(i => new double[_lDataArr.Length]).ToArray();

            // Each integer is stored as a double in row 0 at the same index.
            ArrayHelpers.ForEachWithIndex(_lDataArr, (value, j) => m_DataArr[0][j] = value);

            DataTDayXLable = _XlArr;
            // The interval is cast to a byte, so values above 255 wrap around. It must not exceed
            // the data or label length.
            dataArrLength = (byte)_interval;
            StatisticalIntergerGraph();
        }

        /// <summary>
        /// Draws each m_DataArr series as coloured bars over the first dataArrLength positions on
        /// the yMinValue to yMaxValue axis, with yTicksValue ticks and rotated labels. In line mode
        /// it draws the first series alone. The int[] and jagged double[] CallDrawStatistics
        /// overloads both use it.
        /// </summary>
        private void StatisticalIntergerGraph()
        {
            ChartCanvas.Width = 800;
            ChartCanvas.Height = 600;
            cvsChart.Children.Clear();
            ChartCanvas.Children.RemoveRange(1, ChartCanvas.Children.Count - 1);
            #region 1st Graph - Sort

            pgline = new ChartAxisRenderer();
            pgimg = new ChartModel();
            lineSerie = new ChartSeriesStyle();
            pgimg.SetChartKind(ChartModel.ChartKind.Bar);
            pgline.SetCanvas(cvsChart);
            pgline.SetPlotCanvas(ChartCanvas);
            lStrength.Text = "";
            lStrength.FontFamily = themePalette.TextFamily09;
            lStrength.FontSize = themePalette.TextSize09;
            pgline.SetMinX(0);
            pgline.SetMaxX(dataArrLength);
            pgline.SetMinY(yMinValue);
            pgline.SetMaxY(yMaxValue);
            pgline.SetStepSize(1);
            pgline.SetTickStep(yTicksValue);
            // The captions are fixed English text.
            lychi.Text = "Date";
            lrashmi.Text = "Percentage";
            pgline.SetLineStyle(ChartAxisRenderer.LineStyle.Solid);
            pgline.SetLineBrush(gPenGridLine);
            pgline.SetGridBrush(gPenBorder);
            pgline.SetLabelBrush(SBrushY);
            pgline.SetCategoryLabelBrush(SBrushR1);
            pgline.DrawRotatedCategoryAxes(lStrength, lychi, lrashmi, DataTDayXLable, themePalette.TextFamily09, 16, 10, themePalette.TextFamily25);

            pgimg.GetSeries().Clear();
            lineSerie = new ChartSeriesStyle();
            lineSerie.SetSecondaryBrush(gPenBorder);
            lineSerie.SetPrimaryBrush(SBrushR2);
            lineSerie.SetScale(0.85);

            if (iAstroGraphType == 1)
            {
                for (int i = 0; i < m_DataArr.Length; i++)
                {
                    lineSerie = new ChartSeriesStyle();
                    for (int j = 0; j < dataArrLength; j++)
                    {
                        lineSerie.SetSecondaryBrush(new SolidColorBrush(_fillcolor[i]));
                        lineSerie.SetPrimaryBrush(new SolidColorBrush(_fillcolor[i]));
                        lineSerie.SetScale(0.85);
                        lineSerie.GetLine().Points.Add(new Point(j + 1, m_DataArr[i][j]));
                    }
                    pgimg.GetSeries().Add(lineSerie);
                }
                pgimg.DrawBars(pgline);
                return;
            }
            if (iAstroGraphType == 2)
            {
                // The line mode plots the first series passed in.
                for (int i = 0; i < dataArrLength; i++)
                {
                    lineSerie.SetPrimaryBrush(gPenR3);
                    lineSerie.GetLine().Points.Add(new Point(i + 0.5, m_DataArr[0][i]));
                }
                pgimg.GetSeries().Add(lineSerie);
                pgimg.DrawLines(pgline);
            }
            #endregion
        }
        public void CallDrawStatistics(double[][] _lDataArr, double[][] _lDataArr1, string[] _XlArr, int _interval, int _ymax)
        {
            _LeftDataArr = _lDataArr;
            _RightDataArr = _lDataArr1;

            // Left-hand series fill the first slots and right-hand series start at slot 3. The six
            // colours below follow this layout, so three left and three right series are expected,
            // each as long as the first left series.
            m_DataArr = Enumerable.Range(0, _LeftDataArr.Length + _RightDataArr.Length).Select(i => new double[_LeftDataArr[0].Length]).ToArray();

            // The inner arrays are assigned by reference, replacing the empty arrays just created.
            // Later edits to m_DataArr rows therefore change the caller's arrays.
            ArrayHelpers.ForEachWithIndex(_LeftDataArr, (i, j) => m_DataArr[j] = i);
            ArrayHelpers.ForEachWithIndex(_RightDataArr, (i, j) => m_DataArr[j + 3] = i);

            // This replaces the shared palette for later charts too, not only for this call.
            _fillcolor = new Color[this.m_DataArr.Length];
            _fillcolor[0] = Colors.SkyBlue;
            _fillcolor[1] = Colors.Pink;
            _fillcolor[2] = Colors.LightSeaGreen;

            _fillcolor[3] = Colors.Blue;
            _fillcolor[4] = Colors.Red;
            _fillcolor[5] = Colors.Green;

            DataTDayXLable = _XlArr;
            // An interval above 255 wraps in the byte cast, as in the other statistics overloads.
            dataArrLength = (byte)_interval;
            StatisticalGraph(_ymax);
        }
        /// <summary>
        /// Always draws every m_DataArr series as bars over dataArrLength positions on a 0 to _ymax
        /// axis, using the palette set by the caller.
        /// </summary>
        private void StatisticalGraph(int _ymax)
        {
            ChartCanvas.Width = 800;
            ChartCanvas.Height = 600;
            cvsChart.Children.Clear();
            ChartCanvas.Children.RemoveRange(1, ChartCanvas.Children.Count - 1);
            #region 1st Graph - Sort

            pgline = new ChartAxisRenderer();
            pgimg = new ChartModel();
            lineSerie = new ChartSeriesStyle();
            pgimg.SetChartKind(ChartModel.ChartKind.Bar);
            pgline.SetCanvas(cvsChart);
            pgline.SetPlotCanvas(ChartCanvas);
            lStrength.Text = "";
            lStrength.FontFamily = themePalette.TextFamily09;
            lStrength.FontSize = themePalette.TextSize09;
            pgline.SetMinX(0);
            pgline.SetMaxX(dataArrLength);
            pgline.SetMinY(0);
            pgline.SetMaxY(_ymax);
            pgline.SetStepSize(1);
            pgline.SetTickStep(1);
            // The y tick step is 1, so a large _ymax gives one gridline per unit.
            lychi.Text = "Age";
            lrashmi.Text = "Percentage";
            pgline.SetLineStyle(ChartAxisRenderer.LineStyle.Solid);
            pgline.SetLineBrush(gPenGridLine);
            pgline.SetGridBrush(gPenBorder);
            pgline.SetLabelBrush(SBrushY);
            pgline.SetCategoryLabelBrush(SBrushR1);
            pgline.DrawLabeledAxesWithFonts(lStrength, lychi, lrashmi, DataTDayXLable, themePalette.TextFamily09, 8, themePalette.TextFamily25);

            pgimg.GetSeries().Clear();
            lineSerie = new ChartSeriesStyle();
            // This first series is replaced inside the loop before anything is added, so its
            // SkyBlue brushes never reach the chart.
            lineSerie.SetSecondaryBrush(Brushes.SkyBlue);
            lineSerie.SetPrimaryBrush(Brushes.SkyBlue);
            lineSerie.SetScale(0.85);

            for (int i = 0; i < m_DataArr.Length; i++)
            {
                lineSerie = new ChartSeriesStyle();
                // Each series needs at least dataArrLength values. In the six-series layout every
                // row is one of the caller's arrays.
                for (int j = 0; j < dataArrLength; j++)
                {
                    lineSerie.SetSecondaryBrush(new SolidColorBrush(_fillcolor[i]));
                    lineSerie.SetPrimaryBrush(new SolidColorBrush(_fillcolor[i]));
                    lineSerie.SetScale(0.85);
                    lineSerie.GetLine().Points.Add(new Point(j + 1, m_DataArr[i][j]));
                }
                pgimg.GetSeries().Add(lineSerie);
            }
            pgimg.DrawBars(pgline);
            #endregion
        }
        /// <summary>
        /// Keeps the single series by reference and draws it with StatisticalGraph1 under the title
        /// "group/subgroup".
        /// </summary>
        public void CallDrawStatistics(double[] _lDataArr, string[] _XlArr, int _interval, string _group, string _subgroup)
        {
            m_DataArr1d = _lDataArr;
            DataTDayXLable = _XlArr;
            dataArrLength = (byte)_interval;
            patterngroup = _group;
            pattern = _subgroup;
            StatisticalGraph1();
        }
        /// <summary>
        /// Keeps the jagged array by reference and draws it with StatisticalIntergerGraph, so
        /// yMinValue, yMaxValue and yTicksValue must already be set.
        /// </summary>
        public void CallDrawStatistics(double[][] _lDataArr, string[] _XlArr, int _interval, string _group, string _subgroup)
        {
            m_DataArr = _lDataArr;
            DataTDayXLable = _XlArr;
            dataArrLength = (byte)_interval;
            patterngroup = _group;
            pattern = _subgroup;
            // The palette is replaced by the service colours for this and every later draw. It
            // must have at least as many colours as there are series.
            _fillcolor = GlobalState.ServiceClient.SubGroupColors;
            StatisticalIntergerGraph();
        }
        /// <summary>
        /// Draws m_DataArr1d as one series over dataArrLength positions on a fixed 0 to 100 axis,
        /// as bars or as a line, with "Rule" and "Percentage" captions.
        /// </summary>
        private void StatisticalGraph1()
        {
            ChartCanvas.Width = 800;
            ChartCanvas.Height = 600;
            cvsChart.Children.Clear();
            ChartCanvas.Children.RemoveRange(1, ChartCanvas.Children.Count - 1);
            #region 1st Graph - Sort

            pgline = new ChartAxisRenderer();
            pgimg = new ChartModel();
            lineSerie = new ChartSeriesStyle();
            pgimg.SetChartKind(ChartModel.ChartKind.Bar);
            pgline.SetCanvas(cvsChart);
            pgline.SetPlotCanvas(ChartCanvas);
            pgline.SetTitle(patterngroup + "/" + pattern);
            lStrength.Text = "";
            lStrength.FontFamily = themePalette.TextFamily09;
            lStrength.FontSize = themePalette.TextSize09;
            pgline.SetMinX(0);
            pgline.SetMaxX(dataArrLength);
            pgline.SetMinY(0);
            pgline.SetMaxY(100);
            pgline.SetStepSize(1);
            pgline.SetTickStep(10);
            lychi.Text = "Rule";
            lrashmi.Text = "Percentage";
            pgline.SetLineStyle(ChartAxisRenderer.LineStyle.Solid);
            pgline.SetLineBrush(gPenGridLine);
            pgline.SetGridBrush(gPenBorder);
            pgline.SetLabelBrush(SBrushY);
            pgline.SetCategoryLabelBrush(SBrushR1);
            pgline.DrawRotatedCategoryAxes(lStrength, lychi, lrashmi, DataTDayXLable, themePalette.TextFamily09, 16, 10, themePalette.TextFamily25);

            pgimg.GetSeries().Clear();
            lineSerie = new ChartSeriesStyle();
            lineSerie.SetSecondaryBrush(gPenBorder);
            lineSerie.SetPrimaryBrush(SBrushR2);
            lineSerie.SetScale(0.85);

            if (iAstroGraphType == 1)
            {
                for (int i = 0; i < dataArrLength; i++)
                {
                    lineSerie.GetLine().Points.Add(new Point(i + 1, m_DataArr1d[i]));
                }
                pgimg.GetSeries().Add(lineSerie);
                pgimg.DrawBars(pgline);
                return;
            }
            if (iAstroGraphType == 2)
            {
                for (int i = 0; i < dataArrLength; i++)
                {
                    lineSerie.SetPrimaryBrush(gPenR3);
                    lineSerie.GetLine().Points.Add(new Point(i + 0.5, m_DataArr1d[i]));
                }
                pgimg.GetSeries().Add(lineSerie);
                pgimg.DrawLines(pgline);
            }
            #endregion
        }
        /// <summary>
        /// Same as the other single-series overload, except that StatisticalGraphX fits a symmetric
        /// axis to _ymax.
        /// </summary>
        public void CallDrawStatistics(double[] _lDataArr, string[] _XlArr, int _interval, string _group, string _subgroup, int _ymax)
        {
            m_DataArr1d = _lDataArr;
            DataTDayXLable = _XlArr;
            dataArrLength = (byte)_interval;
            patterngroup = _group;
            pattern = _subgroup;
            StatisticalGraphX(_ymax);
        }
        /// <summary>
        /// Draws m_DataArr1d on an axis symmetric about zero, sized from _ymax with a rounded tick
        /// step, as bars with tooltips or as a line.
        /// </summary>
        private void StatisticalGraphX(int _ymax)
        {
            ChartCanvas.Width = 800;
            ChartCanvas.Height = 600;
            cvsChart.Children.Clear();
            ChartCanvas.Children.RemoveRange(1, ChartCanvas.Children.Count - 1);

            #region 1st Graph - Sort

            pgline = new ChartAxisRenderer();
            pgimg = new ChartModel();
            lineSerie = new ChartSeriesStyle();
            pgimg.SetChartKind(ChartModel.ChartKind.Bar);
            pgline.SetCanvas(cvsChart);
            pgline.SetPlotCanvas(ChartCanvas);
            pgline.SetTitle(patterngroup + "/" + pattern);
            lStrength.Text = "";
            lStrength.FontFamily = themePalette.TextFamily09;
            lStrength.FontSize = themePalette.TextSize09;

            // A zero maximum is raised to 1 so the symmetric axis below has height.
            if (_ymax == 0)
                _ymax = 1;
            // y1 is the Y tick step, and every branch below replaces it.
            int y1 = 1;

            // Picks a tick step and rounds the maximum up to a multiple of it. 17 gives step 3 and
            // 18; 42 gives step 5 and 45; 7 or anything from 50 up gives step 10, so 7 becomes 10
            // and 63 becomes 70. The bound 30 is caught by the first branch and stays 30 with step
            // 3.
            if (_ymax > 10 && _ymax < 31)
            {
                y1 = 3;
                _ymax = Convert.ToInt32((Math.Ceiling(_ymax / 3.0)) * 3);
            }
            else if (_ymax > 30 && _ymax < 50)
            {
                y1 = 5;
                _ymax = Convert.ToInt32((Math.Ceiling(_ymax / 5.0)) * 5);
            }
            else
            {
                y1 = 10;
                _ymax = Convert.ToInt32((Math.Ceiling(_ymax / 10.0)) * 10);
            }
            pgline.SetMinX(0);
            pgline.SetMaxX(dataArrLength);
            // The axis runs from minus to plus the rounded maximum, so negative rule values are
            // shown below zero.
            pgline.SetMinY(-_ymax);
            pgline.SetMaxY(_ymax);
            pgline.SetStepSize(1);
            pgline.SetTickStep(y1);
            lychi.Text = "Rule";
            lrashmi.Text = "Percentage";
            pgline.SetLineStyle(ChartAxisRenderer.LineStyle.Solid);
            pgline.SetLineBrush(gPenGridLine);
            pgline.SetGridBrush(gPenBorder);
            pgline.SetLabelBrush(SBrushY);
            pgline.SetCategoryLabelBrush(SBrushR1);
            pgline.DrawRotatedCategoryAxes(lStrength, lychi, lrashmi, DataTDayXLable, themePalette.TextFamily09, 16, 10, themePalette.TextFamily25);

            pgimg.GetSeries().Clear();
            lineSerie = new ChartSeriesStyle();
            lineSerie.SetSecondaryBrush(gPenBorder);
            lineSerie.SetPrimaryBrush(SBrushR2);
            lineSerie.SetScale(0.85);

            if (iAstroGraphType == 1)
            {
                // Bar tooltips are the x labels themselves.
                pgimg.SetToolTips(DataTDayXLable);
                for (int i = 0; i < dataArrLength; i++)
                {
                    lineSerie.GetLine().Points.Add(new Point(i + 1, m_DataArr1d[i]));
                }
                pgimg.GetSeries().Add(lineSerie);
                pgimg.DrawBars(pgline);
                return;
            }
            if (iAstroGraphType == 2)
            {
                for (int i = 0; i < dataArrLength; i++)
                {
                    lineSerie.SetPrimaryBrush(gPenR3);
                    lineSerie.GetLine().Points.Add(new Point(i + 0.5, m_DataArr1d[i]));
                }
                pgimg.GetSeries().Add(lineSerie);
                pgimg.DrawLines(pgline);
            }
            #endregion
        }
    }
}

namespace Horoscope
{
    public partial class LeoBarGraph
    {
        /// <summary>The graph type that draws the series as a line (SetLineBarGraphType 2; 1 draws bars).</summary>
        public const byte LEO_LINE_BAR_GRAPH_TYPE_LINE = 2;
    }
}
