/*
 * Draws a mundane chart in a WPF user control. The chart is a 250-unit square canvas over a
 * background image, split into a 3x3 grid. Its outer cells carry 28 localized mansion names,
 * placed clockwise from the start index that DallaRa.Mundane.CallRohiniwaas returns.
 * SetLanguageIndex must run before any drawing, because it fetches the resource manager and font
 * scheme from GlobalState and reloads every term list, and RenderChart reads both. A second
 * drawing path adds ray lines from a start point to targets stored in a DataTable, chooses targets
 * by chart code and the planet speed in DallaRa's global state, and tags each ray with a numeric
 * Uid so that LeoDelStar can find and remove it later. WorldMap replaces the background with a map
 * image and empties the canvas, and the second partial class exposes RenderChart and WorldMap
 * under other public names.
 */
namespace Horoscope
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Windows.Shapes;

    /// <summary>
    /// MundaneChart.xaml 的交互逻辑
    /// </summary>
    public sealed partial class MundaneChart : UserControl
    {
        /// <summary>
        /// The package type is stored here and mirrored to DallaRa.GlobalFunction.gPackageType by
        /// SetPackageType.
        /// </summary>
        private byte packageType = 0; //Package Type 0 -> Lite 1 -> basic 2 -> standard

        /// <summary>
        /// Each string array field stays null until LoadResources fills it by expanding one
        /// resource string. The element count and order of every list come entirely from that
        /// resource text for the current language, so any code that indexes one of these arrays
        /// depends on the resource contents rather than on anything fixed in this class.
        /// </summary>
        private string[] planetNames;

        private string[] planetNames3;

        private string[] planetNames2;

        private string[] rasiNames3;

        private string[] rasiNames2;

        private string[] rasiNames;

        private string[] retroNames;

        private string[] combustNames;

        private string[] placementNames;

        private string[] placementNames2;

        private string[] placementNames3;

        private string[] nakshatraNames3;

        private string[] nakshatraNames;

        private string[] hourNames;

        /// <summary>
        /// Filled from the resource key AstroTaraNm1, which carries a numeric suffix unlike the
        /// keys of most neighbouring lists.
        /// </summary>
        private string[] taraNames;

        private string[] chaughariaNames;

        private string[] ayanamsaNames;

        /// <summary>
        /// Filled from the key DBMiscStrNm. The DB-prefixed keys in LoadResources share the same
        /// manager and expansion call as the Astro-prefixed ones; only the key text differs.
        /// </summary>
        private string[] dbMiscStrings;

        private string[] yogaNames;

        private string[] karanNames;

        private string[] yoginiNames;

        private string[] ganNames;

        private string[] nadiNames;

        private string[] varanNames;

        private string[] vashyaNames;

        private string[] vargaNames;

        private string[] miscStrings;

        /// <summary>
        /// Filled by LoadResources from AstroNakshatraNm28. RenderChart does not read this field.
        /// It expands the same key again into a local array each time it draws, so the labels
        /// follow the resource manager current at draw time.
        /// </summary>
        private string[] nakshatraNames28;

        private string[] dbMahNames3;

        private string[] yoniNames;

        private string[] alphabetNames;

        private string[] yunjaNames;

        private string[] hansakNames;

        private string[] payaNames;

        private string[] mahNames;

        private string[] dayNames;

        private string[] dayNames3;

        /// <summary>
        /// Filled from the key DayNm2, while dayNames and dayNames3 use AstroDayNm and AstroDayNm3.
        /// </summary>
        private string[] dayNames2;

        private string[] ayanNames;

        private string[] sexNames;

        private string[] golaNames;

        private string[] seasonNames;

        private string[] pakshaNames;

        private string[] aspectNames;

        private string[] vargaBhedShadNames;

        private string[] vargaBhedDasaNames;

        private string[] vargaBhedShodaNames;

        /// <summary>
        /// The only list not taken from resources. LoadResources rebuilds it with the same 15
        /// entries, "1" through "15", on every language change.
        /// </summary>
        private string[] numberNames;

        private string[] charKarakaNames;

        private string[] sthirKarakaNames;

        private string[] baladiNames;

        private string[] deeptadiNames;

        private string[] sayanadiNames;

        private string[] upagrahaNames;

        private string[] upagrahaNames2;

        private string[] ratnaAreaNames;

        private string[] favStoneNames;

        private string[] planetMantraNames;

        private string[] cerealsNames;

        private string[] itemNames;

        private string[] liquidsNames;

        private string[] remedyMetalNames;

        private string[] remedyFingerNames;

        private string[] remedyTimeNames;

        private string[] planetMantraSmallNames;

        private string[] itemToDonateNames;

        private string[] sadesatiResultNames;

        private string[] sadesatiAreaNames;

        private string[] kaalSarpYogaNames;

        private string[] godNames;

        private string[] otherStoneNames;

        private string[] favMetalNames;

        private string[] favColorNames;

        private string[] favDirectionNames;

        private string[] favTimeNames;

        private string[] longevityStrings;

        private string[] yesNoNames;

        private string[] nekMandaNames;

        private string[] grahaRasiNames;

        private string[] numPlanetNames;

        private string[] monthNames3;

        private string[] numFavStoneNames;

        private string[] numOtherFavStoneNames;

        private string[] numGodNames;

        private string[] numFavMetalNames;

        private string[] numFavColorNames;

        private string[] houseNames;

        /// <summary>
        /// A single string rather than an array. LoadResources keeps only element 0 of the expanded
        /// AstroMunthaNm resource.
        /// </summary>
        private string munthaName;

        /// <summary>
        /// Passed to GlobalState.SetLanguageByIndex to pick the resource manager. It changes only
        /// through SetLanguageIndex, which always reloads every list right away, so the field and
        /// the loaded lists never disagree after that call returns.
        /// </summary>
        private byte languageIndex;

        /// <summary>
        /// Stored and returned through the display-mode accessors. RenderChart, LeoStar and
        /// WorldMap do not read it, so changing it alone does not alter what is drawn.
        /// </summary>
        private byte displayMode;

        /// <summary>
        /// Rebuilt by GlobalState.BuildControlFontScheme on each language change. RenderChart takes
        /// the label size and family (TextSize08 and TextFamily08) from it, so it is null until
        /// SetLanguageIndex has run at least once.
        /// </summary>
        private ThemePalette fontSettings;

        /// <summary>
        /// Obtained from GlobalState.SetLanguageByIndex and passed by reference to every
        /// ExpandTemplateSegments call. Because of the ref, any of those calls may replace it, and
        /// every later load then uses the replacement.
        /// </summary>
        private System.Resources.ResourceManager resourceManager;

        /// <summary>
        /// Rows are keyed by a "No" column. Columns 1 and 2 hold a start point, and column 3 holds
        /// '#'-separated "x,y" targets that LeoStar reads.
        /// </summary>
        private System.Data.DataTable starTable;

        /// <summary>
        /// Held only through SetSelectedYear and GetSelectedYear. RenderChart does not pass it
        /// anywhere, and CallRohiniwaas is called with no year argument.
        /// </summary>
        private int selectedYear;

        /// <summary>
        /// A public flag left for callers. None of RenderChart, LeoStar, LeoDelStar or WorldMap
        /// sets or checks it.
        /// </summary>
        public bool isDirty;

        /// <summary>
        /// ChangeResourceManager sets this to false on every language change. The drawing methods
        /// do not check it before drawing.
        /// </summary>
        public bool isReady;

        /// <summary>
        /// Reset to false together with isReady whenever the language changes. The drawing methods
        /// neither set nor test it.
        /// </summary>
        public bool isBusy;

        /// <summary>
        /// Stored through SetOffsetX. The drawing code places the grid at origin 0,0 and does not
        /// add this offset.
        /// </summary>
        private double offsetX;

        /// <summary>
        /// Stored through SetOffsetY. Like offsetX, no drawing method in this class adds it to any
        /// coordinate.
        /// </summary>
        private double offsetY;

        /// <summary>
        /// The default equals the 250-unit base that RenderChart hard-codes for the canvas, so
        /// scaleX would compute to 1 for it.
        /// </summary>
        private double chartWidth = 250;

        /// <summary>
        /// The default of 180 differs from the 250-unit canvas. It affects scaleY and displayHeight
        /// only once it passes through SetChartHeight.
        /// </summary>
        private double chartHeight = 180;

        /// <summary>
        /// The scales start at 1. They are only recomputed by the width and height setters, so the
        /// initial chartWidth and chartHeight values are not reflected in them.
        /// </summary>
        private double scaleX = 1;

        /// <summary>
        /// Stays 1 until SetChartHeight recomputes it as the height divided by 250.
        /// </summary>
        private double scaleY = 1;

        /// <summary>
        /// Starts at 250 and is replaced by the chart height on every SetChartHeight call, so a
        /// separate SetDisplayHeight value lasts only until the height is set again.
        /// </summary>
        private double displayHeight = 250;

        /// <summary>
        /// Initializes a new instance of the <see cref="MundaneChart" /> class.
        /// </summary>
        public MundaneChart()
        {
            // Builds the XAML tree, including the chartBorder and chartCanvas elements that
            // RenderChart and WorldMap draw into. The constructor loads no resources and builds no
            // font scheme, so SetLanguageIndex has to be called before RenderChart or LeoStar.
            this.InitializeComponent();
            

        }
 
        public byte GetLanguageIndex()
        {
            return this.languageIndex;
        }
        /// <summary>
        /// Changing the language immediately reloads every resource list.
        /// </summary>
        public void SetLanguageIndex(byte pLanguageIndex)
        {
            this.languageIndex = pLanguageIndex;
            // The reload runs even when the new index equals the current one. Setting the same
            // language again still rebuilds every list and resets isReady and isBusy.
            this.ChangeResourceManager();
        }

        public byte GetDisplayMode()
        {
            return this.displayMode;
        }
        public void SetDisplayMode(byte pDisplayMode)
        {
            // Only stores the value. No redraw is triggered, and no drawing method here reads it.
            this.displayMode = pDisplayMode;
        }
        /// <summary>
        /// The package type is also copied into the global state of DallaRa, so the change affects
        /// calculations outside this control.
        /// </summary>
        public void SetPackageType(byte str)
        {
            this.packageType = str;
            // The field is copied after it is assigned, so the global and the field always hold
            // the same value once this method returns.
            DallaRa.GlobalFunction.gPackageType = packageType;
        }
        //Changes Languages
        public void LoadResources()
        {
            // Each line follows one pattern: read a resource string by key, expand it with
            // GlobalState.ExpandTemplateSegments into an array, and store the array in its field.
            // resourceManager is used without a null check, so calling this public method before
            // ChangeResourceManager has set a manager ends in a NullReferenceException on this
            // first line.
            this.planetNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroPlanetNm"), ref resourceManager);
            this.planetNames3 = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroPlanetNm3"), ref resourceManager);
            this.planetNames2 = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroPlanetNm2"), ref resourceManager);
            this.rasiNames3 = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroRasiNm3"), ref resourceManager);
            this.rasiNames2 = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroRasiNm2"), ref resourceManager);
            this.rasiNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroRasiNm"), ref resourceManager);
            this.retroNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroRetroNm"), ref resourceManager);
            this.combustNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroCombustNm"), ref resourceManager);
            // The loads do not depend on one another's results, which is why placementNames2 can
            // come before placementNames and placementNames3 can come much later. The order
            // matters only if an expansion call replaces resourceManager through the ref argument,
            // since later loads would then read from the new manager.
            this.placementNames2 = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroPlacementNm2"), ref resourceManager);
            this.placementNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroPlacementNm"), ref resourceManager);
            this.nakshatraNames3 = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroNakshatraNm3"), ref resourceManager);
            this.nakshatraNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroNakshatraNm"), ref resourceManager);
            this.ayanamsaNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroAyanamsaNm"), ref resourceManager);
            this.dbMiscStrings = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DBMiscStrNm"), ref resourceManager);
            this.yogaNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroYogaNm"), ref resourceManager);
            this.karanNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroKaranNm"), ref resourceManager);
            this.yoginiNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroYoginiNm"), ref resourceManager);
            this.ganNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroGanNm"), ref resourceManager);
            this.nadiNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroNadiNm"), ref resourceManager);
            this.varanNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroVaranNm"), ref resourceManager);
            this.vashyaNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroVashyaNm"), ref resourceManager);
            this.vargaNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroVargaNm"), ref resourceManager);
            this.yoniNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroYoniNm"), ref resourceManager);
            this.alphabetNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroAlphabetNm"), ref resourceManager);
            this.yunjaNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroYunjaNm"), ref resourceManager);
            this.hansakNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroHansakNm"), ref resourceManager);
            this.payaNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroPayaNm"), ref resourceManager);
            this.mahNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroMahNm"), ref resourceManager);
            this.dayNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroDayNm"), ref resourceManager);
            this.dayNames3 = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroDayNm3"), ref resourceManager);
            this.dayNames2 = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DayNm2"), ref resourceManager);
            this.hourNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroHourNm"), ref resourceManager);
            this.ayanNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroAyanNm"), ref resourceManager);
            this.sexNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroSexNm"), ref resourceManager);
            this.golaNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroGolaNm"), ref resourceManager);
            this.seasonNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroSeasonNm"), ref resourceManager);
            this.taraNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroTaraNm1"), ref resourceManager);
            this.chaughariaNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroChaughariaNm"), ref resourceManager);
            this.pakshaNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroPakshaNm"), ref resourceManager);
            this.miscStrings = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroMiscStr"), ref resourceManager);
            this.aspectNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroAspectNm"), ref resourceManager);
            this.vargaBhedShadNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroVargaBhedShadNm"), ref resourceManager);
            this.vargaBhedDasaNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroVargaBhedDasaNm"), ref resourceManager);
            this.vargaBhedShodaNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroVargaBhedShodaNm"), ref resourceManager);
            // The number labels are fixed digits and do not change with the language.
            this.numberNames = new string[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11", "12", "13", "14", "15" };
            // From here on the pattern resumes unchanged. Each field is overwritten, not merged,
            // so lists from the previous language are dropped entirely.
            this.charKarakaNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroCharKarakaNm"), ref resourceManager);
            this.sthirKarakaNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroSthirKarakaNm"), ref resourceManager);
            this.baladiNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroBaladiNm"), ref resourceManager);
            this.deeptadiNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroDeeptadiNm"), ref resourceManager);
            this.sayanadiNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroSayanadiNm"), ref resourceManager);
            this.upagrahaNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroUpagrahaNm"), ref resourceManager);
            this.upagrahaNames2 = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroUpagrahaNm2"), ref resourceManager);
            this.placementNames3 = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroPlacementNm3"), ref resourceManager);
            this.ratnaAreaNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroAstRatnaAreaNm"), ref resourceManager);
            this.favStoneNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroAstFavStoneNm"), ref resourceManager);
            this.planetMantraNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DBPlanetMantraNm"), ref resourceManager);
            this.cerealsNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroAstCerealsNm"), ref resourceManager);
            this.itemNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroAstItemNm"), ref resourceManager);
            this.liquidsNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroAstLiquidsNm"), ref resourceManager);
            this.remedyMetalNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroRemMetalNm"), ref resourceManager);
            this.remedyFingerNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroRemFingerNm"), ref resourceManager);
            this.remedyTimeNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroRemTimeNm"), ref resourceManager);
            this.planetMantraSmallNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DBPlanetMantraSmallNm"), ref resourceManager);
            this.itemToDonateNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroItemToDonateNm"), ref resourceManager);
            this.sadesatiResultNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroSadesatiResultNm"), ref resourceManager);
            this.sadesatiAreaNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroSadesatiAreaNm"), ref resourceManager);
            this.kaalSarpYogaNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DBKaalSarpYogaNm"), ref resourceManager);
            this.godNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroAstGodNm"), ref resourceManager);
            this.otherStoneNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroAstOtherStoneNm"), ref resourceManager);
            this.favMetalNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroAstFavMetalNm"), ref resourceManager);
            this.favColorNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroAstFavColorNm"), ref resourceManager);
            this.favDirectionNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroAstFavDirectionNm"), ref resourceManager);
            this.favTimeNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroAstFavTimeNm"), ref resourceManager);
            this.longevityStrings = GlobalState.ExpandTemplateSegments(resourceManager.GetString("LongevityStrNm"), ref resourceManager);
            this.yesNoNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroYesNoNm"), ref resourceManager);
            this.nekMandaNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroNekMandaNm"), ref resourceManager);
            this.grahaRasiNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DBGrahaRasi"), ref resourceManager);
            this.numPlanetNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroNumPlanetNm"), ref resourceManager);
            this.monthNames3 = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroMonthNm3"), ref resourceManager);
            this.numFavStoneNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroNumFavStoneNm"), ref resourceManager);
            this.numOtherFavStoneNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroNumOtherFavStoneNm"), ref resourceManager);
            this.numGodNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroNumGodNm"), ref resourceManager);
            this.numFavMetalNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroNumFavMetalNm"), ref resourceManager);
            this.numFavColorNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroNumFavColorNm"), ref resourceManager);
            this.houseNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroHouseNm"), ref resourceManager);
            // This load fills nakshatraNames28, while RenderChart expands the same key again into
            // its own local array at draw time.
            this.nakshatraNames28 = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroNakshatraNm28"), ref resourceManager);
            this.dbMahNames3 = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DBMahNm3"), ref resourceManager);
            // Only the first segment of the expanded string is kept. The resource must yield at
            // least one element.
            this.munthaName = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroMunthaNm"), ref resourceManager)[0];
        }

        /// <summary>
        /// Switching language resets isReady and isBusy to false, and then reloads all term lists.
        /// The manager and font scheme are set first because LoadResources and later drawing read
        /// both of them.
        /// </summary>
        private void ChangeResourceManager()
        {

            // Replaces the manager for the new index. Everything that reads resourceManager
            // afterwards, including LoadResources below, sees only the new language.
            resourceManager = GlobalState.SetLanguageByIndex(this.languageIndex);
            // Rebuilt on every language change, so RenderChart uses the label size and family from
            // the most recent scheme.
            fontSettings = GlobalState.BuildControlFontScheme();
            isReady = false;
            isBusy = false;
            LoadResources();
        }


        //Build Chart
        public void RenderChart()
        {
            // The background is replaced on every call, which overwrites any map image that
            // WorldMap set earlier. The Uri(string) constructor needs an absolute path here, so
            // InstallFolder must be absolute for the image to load.
            String path = GlobalState.InstallFolder + "\\DataBase\\Images\\";
            ImageBrush imageBrush = new ImageBrush();
            imageBrush.ImageSource = new BitmapImage(new Uri(path + "rohini-chakra.jpg"));
            chartBorder.Background = imageBrush;
            // Clearing the canvas first also removes any rays drawn earlier, so repeated calls
            // never pile up duplicate grid lines or labels.
            chartCanvas.Children.Clear();
            // The canvas size is fixed here and is not taken from chartWidth or chartHeight. All
            // cell positions below derive from these 250 units.
            chartCanvas.Width = 250;
            chartCanvas.Height = 250;

            // Convert.ToInt32(0) yields 0, which widens to 0.0, so the grid's top-left corner is
            // the canvas origin.
            double ox = System.Convert.ToInt32(0);
            double oy = System.Convert.ToInt32(0);

            // The starting values 170 and 240 are overwritten with the canvas size before first
            // use, so they never reach any drawn coordinate.
            double tx = 170;
            double ty = 240;
            double dx = 0;
            double dy = 0;
            double d6 = 0;
            // tx and ty become the far edges, both 250. The cell sizes below are measured from ox
            // and oy to these edges.
            tx = chartCanvas.Width;
            ty = chartCanvas.Height;
            // The grid is three equal columns and rows, each dx = dy = 250 / 3 ≈ 83.33 units. d6 =
            // dy / 3 ≈ 27.78 is a third of a cell and is the height of one label strip.
            dx = (tx - ox) / 3;
            dy = (ty - oy) / 3;
            d6 = dy / 3;
            // Outer border, first of four: the top edge from (0,0) to (250,0).
            Line line = new Line();
            line.Stroke = System.Windows.Media.Brushes.Black;
            line.StrokeThickness = 1;
            line.X1 = ox;
            line.Y1 = oy;
            line.X2 = tx;
            line.Y2 = oy;
            chartCanvas.Children.Add(line);

            // Right edge, from (250,0) down to (250,250).
            line = new Line();
            line.Stroke = System.Windows.Media.Brushes.Black;
            line.StrokeThickness = 1;
            line.X1 = tx;
            line.Y1 = oy;
            line.X2 = tx;
            line.Y2 = ty;
            chartCanvas.Children.Add(line);

            // Left edge, from (0,0) down to (0,250).
            line = new Line();
            line.Stroke = System.Windows.Media.Brushes.Black;
            line.StrokeThickness = 1;
            line.X1 = ox;
            line.Y1 = oy;
            line.X2 = ox;
            line.Y2 = ty;
            chartCanvas.Children.Add(line);

            // Bottom edge, drawn from right to left. The direction makes no visible difference for
            // a plain stroked line.
            line = new Line();
            line.Stroke = System.Windows.Media.Brushes.Black;
            line.StrokeThickness = 1;
            line.X1 = tx;
            line.Y1 = ty;
            line.X2 = ox;
            line.Y2 = ty;
            chartCanvas.Children.Add(line);

            // These two vertical and two horizontal lines form the inner 3x3 grid. The lines after
            // them split only the left and right column cells of the top and bottom rows into
            // three strips, where the labels sit.
            line = new Line();
            line.Stroke = System.Windows.Media.Brushes.Black;
            line.StrokeThickness = 1;
            line.X1 = ox + dx;
            line.Y1 = oy;
            line.X2 = ox + dx;
            line.Y2 = ty;
            chartCanvas.Children.Add(line);

            // The second vertical divider sits at x = 2·dx ≈ 166.67, and the first sits at dx ≈
            // 83.33.
            line = new Line();
            line.Stroke = System.Windows.Media.Brushes.Black;
            line.StrokeThickness = 1;
            line.X1 = ox + dx * 2;
            line.Y1 = oy;
            line.X2 = ox + dx * 2;
            line.Y2 = ty;
            chartCanvas.Children.Add(line);

            // The horizontal dividers sit at y = dy ≈ 83.33 and, next, y = 2·dy ≈ 166.67.
            line = new Line();
            line.Stroke = System.Windows.Media.Brushes.Black;
            line.StrokeThickness = 1;
            line.X1 = ox;
            line.Y1 = oy + dy;
            line.X2 = tx;
            line.Y2 = oy + dy;
            chartCanvas.Children.Add(line);

            line = new Line();
            line.Stroke = System.Windows.Media.Brushes.Black;
            line.StrokeThickness = 1;
            line.X1 = ox;
            line.Y1 = oy + dy * 2;
            line.X2 = tx;
            line.Y2 = oy + dy * 2;
            chartCanvas.Children.Add(line);

            // The four left-column strip lines fall at y = d6 ≈ 27.78 and 2·d6 ≈ 55.56 in the top
            // row, and at 2·dy + d6 ≈ 194.44 and 2·dy + 2·d6 ≈ 222.22 in the bottom row. Each runs
            // from x = 0 to x = dx.
            line = new Line();
            line.Stroke = System.Windows.Media.Brushes.Black;
            line.StrokeThickness = 1;
            line.X1 = ox;
            line.Y1 = oy + d6;
            line.X2 = ox + dx;
            line.Y2 = oy + d6;
            chartCanvas.Children.Add(line);

            line = new Line();
            line.Stroke = System.Windows.Media.Brushes.Black;
            line.StrokeThickness = 1;
            line.X1 = ox;
            line.Y1 = oy + d6 * 2;
            line.X2 = ox + dx;
            line.Y2 = oy + d6 * 2;
            chartCanvas.Children.Add(line);

            line = new Line();
            line.Stroke = System.Windows.Media.Brushes.Black;
            line.StrokeThickness = 1;
            line.X1 = ox;
            line.Y1 = oy + dy * 2 + d6;
            line.X2 = ox + dx;
            line.Y2 = oy + dy * 2 + d6;
            chartCanvas.Children.Add(line);

            line = new Line();
            line.Stroke = System.Windows.Media.Brushes.Black;
            line.StrokeThickness = 1;
            line.X1 = ox;
            line.Y1 = oy + dy * 2 + d6 * 2;
            line.X2 = ox + dx;
            line.Y2 = oy + dy * 2 + d6 * 2;
            chartCanvas.Children.Add(line);

            // The same four heights are repeated in the right column, from x = 2·dx to the right
            // edge. The middle-column top and bottom cells and the middle-row side cells get no
            // strip lines, so their single labels sit without separators.
            line = new Line();
            line.Stroke = System.Windows.Media.Brushes.Black;
            line.StrokeThickness = 1;
            line.X1 = ox + dx * 2;
            line.Y1 = oy + d6;
            line.X2 = tx;
            line.Y2 = oy + d6;
            chartCanvas.Children.Add(line);

            line = new Line();
            line.Stroke = System.Windows.Media.Brushes.Black;
            line.StrokeThickness = 1;
            line.X1 = ox + dx * 2;
            line.Y1 = oy + d6 * 2;
            line.X2 = tx;
            line.Y2 = oy + d6 * 2;
            chartCanvas.Children.Add(line);

            line = new Line();
            line.Stroke = System.Windows.Media.Brushes.Black;
            line.StrokeThickness = 1;
            line.X1 = ox + dx * 2;
            line.Y1 = oy + dy * 2 + d6;
            line.X2 = tx;
            line.Y2 = oy + dy * 2 + d6;
            chartCanvas.Children.Add(line);

            line = new Line();
            line.Stroke = System.Windows.Media.Brushes.Black;
            line.StrokeThickness = 1;
            line.X1 = ox + dx * 2;
            line.Y1 = oy + dy * 2 + d6 * 2;
            line.X2 = tx;
            line.Y2 = oy + dy * 2 + d6 * 2;
            chartCanvas.Children.Add(line);        

            // CallRohiniwaas writes the starting mansion number into ansas. The remainder by 28
            // below keeps any returned value, including one of 28 or more, inside the 28-entry
            // name list.
            int ansas = 0;
            // A new DallaRa.Mundane is created on every render and used only for this one lookup
            // of the starting mansion.
            DallaRa.Mundane ld = new DallaRa.Mundane();
            ld.CallRohiniwaas(out ansas);
            // The 28 names are read fresh from the current resource manager rather than taken from
            // nakshatraNames28. The list must have at least 28 entries, or the modulo-28 index can
            // run past its end.
            string[] stmax = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroNakshatraNm28"), ref resourceManager);

            short i = 0;
            string sa1 = "";

            // i starts at ansas mod 28. Every later step adds one and wraps with the same mod, so
            // index 27 is followed by 0. For example, with ansas = 26 the first label reads names
            // 26-27 and the next starts at 0.
            i = (short)CalculationHelpers.FloorRemainderFloat(ansas, 28);
            // sa1 begins as the single name at the start index. The pair label is completed by
            // appending a dash and the next name.
            sa1 = stmax[i];

            // Advancing and wrapping happen as two separate steps each time. Example with ansas =
            // 27: i is 27, then 28 wraps to 0, so the first label reads name 27, a dash, then name
            // 0.
            i = (short)(i + 1);
            i = (short)CalculationHelpers.FloorRemainderFloat(i, 28);
            sa1 = sa1 + "-" + stmax[i];

            
            // Each label is either a pair "a-b" (two mansions) or a single name. The sequence is
            // pair, pair, single, then three pairs and a single repeated three times, then a final
            // pair. That gives 12 pairs and 4 singles, 28 names in all, so each mansion appears
            // exactly once.
            TextBlock tb = new TextBlock();
            tb.Text = sa1;
            // The foreground colour is read from the global GlobalState.FontScheme on every
            // render, while the size and family come from fontSettings, the scheme built at the
            // last language change. A change to the global theme colour therefore shows on the
            // next render, even without a language change.
            tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            tb.FontSize = fontSettings.TextSize08;
            tb.FontFamily = fontSettings.TextFamily08;

            StackPanel bpsp3 = new StackPanel();
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // Each label panel is one column wide (dx) and one strip tall (d6). Top and left place
            // it inside a grid cell, using whole multiples of dx, dy and d6.
            bpsp3.Width = dx;
            bpsp3.Height = d6;
            bpsp3.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            bpsp3.Children.Add(tb);
            // First label: top-middle cell, at x = dx ≈ 83.33 and y = d6 ≈ 27.78. The panel spans
            // 27.78 to 55.56, the middle third of that cell. With ansas = 0 it reads names 0 and
            // 1.
            Canvas.SetTop(bpsp3, oy + d6);
            Canvas.SetLeft(bpsp3, ox + dx);
            // Labels are added after all grid lines. With equal ZIndex, later Canvas children draw
            // on top, so text sits above any line it overlaps. The centre cell at (dx, dy) never
            // receives a label.
            chartCanvas.Children.Add(bpsp3);

            // The order of these blocks sets where each consecutive mansion lands. Reordering them
            // changes the layout, not just the appearance.
            i = (short)(i + 1);
            i = (short)CalculationHelpers.FloorRemainderFloat(i, 28);
            sa1 = stmax[i];

            i = (short)(i + 1);
            i = (short)CalculationHelpers.FloorRemainderFloat(i, 28);
            sa1 = sa1 + "-" + stmax[i];

            tb = new TextBlock();
            tb.Text = sa1;
            tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            tb.FontSize = fontSettings.TextSize08;
            tb.FontFamily = fontSettings.TextFamily08;
            bpsp3 = new StackPanel();
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            bpsp3.Width = dx;
            bpsp3.Height = d6;
            bpsp3.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            bpsp3.Children.Add(tb);
            // Second label: right column, top row, bottom strip, at x = 2·dx ≈ 166.67 and y = 2·d6
            // ≈ 55.56. With ansas = 0 it reads names 2 and 3.
            Canvas.SetTop(bpsp3, oy + 2 * d6);
            Canvas.SetLeft(bpsp3, ox + 2 * dx);
            chartCanvas.Children.Add(bpsp3);

            // A single-name label advances i once instead of twice. With ansas = 0 this one shows
            // name 4 alone.
            i = (short)(i + 1);
            i = (short)CalculationHelpers.FloorRemainderFloat(i, 28);
            sa1 = stmax[i];

            tb = new TextBlock();
            tb.Text = sa1;
            tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            tb.FontSize = fontSettings.TextSize08;
            tb.FontFamily = fontSettings.TextFamily08;
            bpsp3 = new StackPanel();
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            bpsp3.Width = dx;
            bpsp3.Height = d6;
            bpsp3.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            bpsp3.Children.Add(tb);
            // Third label: top strip of the same top-right cell, at y = 0. The top-right cell is
            // filled in strip order bottom, top, middle.
            Canvas.SetTop(bpsp3, oy);
            Canvas.SetLeft(bpsp3, ox + 2 * dx);
            chartCanvas.Children.Add(bpsp3);

            i = (short)(i + 1);
            i = (short)CalculationHelpers.FloorRemainderFloat(i, 28);
            sa1 = stmax[i];

            i = (short)(i + 1);
            i = (short)CalculationHelpers.FloorRemainderFloat(i, 28);
            sa1 = sa1 + "-" + stmax[i];

            tb = new TextBlock();
            tb.Text = sa1;
            tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            tb.FontSize = fontSettings.TextSize08;
            tb.FontFamily = fontSettings.TextFamily08;
            bpsp3 = new StackPanel();
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            bpsp3.Width = dx;
            bpsp3.Height = d6;
            bpsp3.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            bpsp3.Children.Add(tb);
            // Fourth label: middle strip of the top-right cell, at y = d6. This completes the cell
            // with names 5 and 6 when ansas = 0.
            Canvas.SetTop(bpsp3, oy + d6);
            Canvas.SetLeft(bpsp3, ox + 2 * dx);
            chartCanvas.Children.Add(bpsp3);

            i = (short)(i + 1);
            i = (short)CalculationHelpers.FloorRemainderFloat(i, 28);
            sa1 = stmax[i];

            i = (short)(i + 1);
            i = (short)CalculationHelpers.FloorRemainderFloat(i, 28);
            sa1 = sa1 + "-" + stmax[i];

            tb = new TextBlock();
            tb.Text = sa1;
            tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            tb.FontSize = fontSettings.TextSize08;
            tb.FontFamily = fontSettings.TextFamily08;
            bpsp3 = new StackPanel();
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            bpsp3.Width = dx;
            bpsp3.Height = d6;
            bpsp3.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            bpsp3.Children.Add(tb);
            // Fifth label: right column, middle row, at y = dy + d6 ≈ 111.11. It sits in the
            // cell's middle third with no strip lines around it and reads names 7 and 8 when ansas
            // = 0.
            Canvas.SetTop(bpsp3, oy + dy + d6);
            Canvas.SetLeft(bpsp3, ox + 2 * dx);
            chartCanvas.Children.Add(bpsp3);

            i = (short)(i + 1);
            i = (short)CalculationHelpers.FloorRemainderFloat(i, 28);
            sa1 = stmax[i];

            i = (short)(i + 1);
            i = (short)CalculationHelpers.FloorRemainderFloat(i, 28);
            sa1 = sa1 + "-" + stmax[i];

            tb = new TextBlock();
            tb.Text = sa1;
            tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            tb.FontSize = fontSettings.TextSize08;
            tb.FontFamily = fontSettings.TextFamily08;
            bpsp3 = new StackPanel();
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            bpsp3.Width = dx;
            bpsp3.Height = d6;
            bpsp3.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            bpsp3.Children.Add(tb);
            // Sixth label: bottom-right cell, top strip, at y = 2·dy ≈ 166.67, reading names 9 and
            // 10 when ansas = 0.
            Canvas.SetTop(bpsp3, oy + 2 * dy);
            Canvas.SetLeft(bpsp3, ox + 2 * dx);
            chartCanvas.Children.Add(bpsp3);

            // A single name again. With ansas = 0 this is name 11.
            i = (short)(i + 1);
            i = (short)CalculationHelpers.FloorRemainderFloat(i, 28);
            sa1 = stmax[i];

            tb = new TextBlock();
            tb.Text = sa1;
            tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            tb.FontSize = fontSettings.TextSize08;
            tb.FontFamily = fontSettings.TextFamily08;
            bpsp3 = new StackPanel();
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            bpsp3.Width = dx;
            bpsp3.Height = d6;
            bpsp3.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            bpsp3.Children.Add(tb);
            // Seventh label: bottom strip of the bottom-right cell, at y = 2·dy + 2·d6 ≈ 222.22,
            // just above the bottom border.
            Canvas.SetTop(bpsp3, oy + 2 * dy + 2 * d6);
            Canvas.SetLeft(bpsp3, ox + 2 * dx);
            chartCanvas.Children.Add(bpsp3);

            i = (short)(i + 1);
            i = (short)CalculationHelpers.FloorRemainderFloat(i, 28);
            sa1 = stmax[i];

            i = (short)(i + 1);
            i = (short)CalculationHelpers.FloorRemainderFloat(i, 28);
            sa1 = sa1 + "-" + stmax[i];

            tb = new TextBlock();
            tb.Text = sa1;
            tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            tb.FontSize = fontSettings.TextSize08;
            tb.FontFamily = fontSettings.TextFamily08;
            bpsp3 = new StackPanel();
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            bpsp3.Width = dx;
            bpsp3.Height = d6;
            bpsp3.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            bpsp3.Children.Add(tb);
            // Eighth label: middle strip of the bottom-right cell, at y ≈ 194.44. It reads names
            // 12 and 13 when ansas = 0. Bottom-row cells repeat the top, bottom, middle strip
            // order.
            Canvas.SetTop(bpsp3, oy + 2 * dy + d6);
            Canvas.SetLeft(bpsp3, ox + 2 * dx);
            chartCanvas.Children.Add(bpsp3);

            i = (short)(i + 1);
            i = (short)CalculationHelpers.FloorRemainderFloat(i, 28);
            sa1 = stmax[i];

            i = (short)(i + 1);
            i = (short)CalculationHelpers.FloorRemainderFloat(i, 28);
            sa1 = sa1 + "-" + stmax[i];

            tb = new TextBlock();
            tb.Text = sa1;
            tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            tb.FontSize = fontSettings.TextSize08;
            tb.FontFamily = fontSettings.TextFamily08;
            bpsp3 = new StackPanel();
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            bpsp3.Width = dx;
            bpsp3.Height = d6;
            bpsp3.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            bpsp3.Children.Add(tb);
            // Ninth label: bottom-middle cell, middle third, at x = dx and y ≈ 194.44. Names 14
            // and 15 when ansas = 0.
            Canvas.SetTop(bpsp3, oy + 2 * dy + d6);
            Canvas.SetLeft(bpsp3, ox + dx);
            chartCanvas.Children.Add(bpsp3);

            i = (short)(i + 1);
            i = (short)CalculationHelpers.FloorRemainderFloat(i, 28);
            sa1 = stmax[i];

            i = (short)(i + 1);
            i = (short)CalculationHelpers.FloorRemainderFloat(i, 28);
            sa1 = sa1 + "-" + stmax[i];

            tb = new TextBlock();
            tb.Text = sa1;
            tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            tb.FontSize = fontSettings.TextSize08;
            tb.FontFamily = fontSettings.TextFamily08;
            bpsp3 = new StackPanel();
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            bpsp3.Width = dx;
            bpsp3.Height = d6;
            bpsp3.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            bpsp3.Children.Add(tb);
            // Tenth label: left column, bottom row, top strip, at x = 0 and y ≈ 166.67. The walk
            // has moved from the bottom edge onto the left edge, so the order stays clockwise.
            // Names 16 and 17 when ansas = 0.
            Canvas.SetTop(bpsp3, oy + 2 * dy);
            Canvas.SetLeft(bpsp3, ox);
            chartCanvas.Children.Add(bpsp3);

            i = (short)(i + 1);
            i = (short)CalculationHelpers.FloorRemainderFloat(i, 28);
            sa1 = stmax[i];

            tb = new TextBlock();
            tb.Text = sa1;
            tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            tb.FontSize = fontSettings.TextSize08;
            tb.FontFamily = fontSettings.TextFamily08;
            bpsp3 = new StackPanel();
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            bpsp3.Width = dx;
            bpsp3.Height = d6;
            bpsp3.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            bpsp3.Children.Add(tb);
            // Eleventh label, a single name: bottom strip of the bottom-left cell, showing name 18
            // when ansas = 0.
            Canvas.SetTop(bpsp3, oy + 2 * dy + 2 * d6);
            Canvas.SetLeft(bpsp3, ox);
            chartCanvas.Children.Add(bpsp3);

            i = (short)(i + 1);
            i = (short)CalculationHelpers.FloorRemainderFloat(i, 28);
            sa1 = stmax[i];

            i = (short)(i + 1);
            i = (short)CalculationHelpers.FloorRemainderFloat(i, 28);
            sa1 = sa1 + "-" + stmax[i];

            tb = new TextBlock();
            tb.Text = sa1;
            tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            tb.FontSize = fontSettings.TextSize08;
            tb.FontFamily = fontSettings.TextFamily08;
            bpsp3 = new StackPanel();
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            bpsp3.Width = dx;
            bpsp3.Height = d6;
            bpsp3.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            bpsp3.Children.Add(tb);
            // Twelfth label: middle strip of the bottom-left cell, reading names 19 and 20 when
            // ansas = 0.
            Canvas.SetTop(bpsp3, oy + 2 * dy + d6);
            Canvas.SetLeft(bpsp3, ox);
            chartCanvas.Children.Add(bpsp3);

            i = (short)(i + 1);
            i = (short)CalculationHelpers.FloorRemainderFloat(i, 28);
            sa1 = stmax[i];

            i = (short)(i + 1);
            i = (short)CalculationHelpers.FloorRemainderFloat(i, 28);
            sa1 = sa1 + "-" + stmax[i];

            tb = new TextBlock();
            tb.Text = sa1;
            tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            tb.FontSize = fontSettings.TextSize08;
            tb.FontFamily = fontSettings.TextFamily08;
            bpsp3 = new StackPanel();
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            bpsp3.Width = dx;
            bpsp3.Height = d6;
            bpsp3.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            bpsp3.Children.Add(tb);
            // Thirteenth label: left column, middle row, middle third, at y ≈ 111.11, reading
            // names 21 and 22 when ansas = 0.
            Canvas.SetTop(bpsp3, oy + dy + d6);
            Canvas.SetLeft(bpsp3, ox);
            chartCanvas.Children.Add(bpsp3);

            i = (short)(i + 1);
            i = (short)CalculationHelpers.FloorRemainderFloat(i, 28);
            sa1 = stmax[i];

            i = (short)(i + 1);
            i = (short)CalculationHelpers.FloorRemainderFloat(i, 28);
            sa1 = sa1 + "-" + stmax[i];

            tb = new TextBlock();
            tb.Text = sa1;
            tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            tb.FontSize = fontSettings.TextSize08;
            tb.FontFamily = fontSettings.TextFamily08;
            bpsp3 = new StackPanel();
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            bpsp3.Width = dx;
            bpsp3.Height = d6;
            bpsp3.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            bpsp3.Children.Add(tb);
            // Fourteenth label: top-left cell, bottom strip, at y ≈ 55.56. Names 23 and 24 when
            // ansas = 0. The top-left cell is filled bottom, top, middle, matching the top-right
            // cell.
            Canvas.SetTop(bpsp3, oy + 2 * d6);
            Canvas.SetLeft(bpsp3, ox);
            chartCanvas.Children.Add(bpsp3);

            i = (short)(i + 1);
            i = (short)CalculationHelpers.FloorRemainderFloat(i, 28);
            sa1 = stmax[i];

            tb = new TextBlock();
            tb.Text = sa1;
            tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            tb.FontSize = fontSettings.TextSize08;
            tb.FontFamily = fontSettings.TextFamily08;
            bpsp3 = new StackPanel();
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            bpsp3.Width = dx;
            bpsp3.Height = d6;
            bpsp3.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            bpsp3.Children.Add(tb);
            // Fifteenth label, a single name: top strip of the top-left cell, at the canvas corner
            // (0,0). It shows name 25 when ansas = 0.
            Canvas.SetTop(bpsp3, oy);
            Canvas.SetLeft(bpsp3, ox);
            chartCanvas.Children.Add(bpsp3);

            // The walk always covers 28 consecutive indices, so this last pair ends one index
            // before the start. With ansas = 0 it reads names 26 and 27. With ansas = 10 it reads
            // names 8 and 9, because 36 mod 28 = 8 and 37 mod 28 = 9.
            i = (short)(i + 1);
            i = (short)CalculationHelpers.FloorRemainderFloat(i, 28);
            sa1 = stmax[i];

            i = (short)(i + 1);
            i = (short)CalculationHelpers.FloorRemainderFloat(i, 28);
            sa1 = sa1 + "-" + stmax[i];

            tb = new TextBlock();
            tb.Text = sa1;
            tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            tb.FontSize = fontSettings.TextSize08;
            tb.FontFamily = fontSettings.TextFamily08;
            bpsp3 = new StackPanel();
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            bpsp3.Width = dx;
            bpsp3.Height = d6;
            bpsp3.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            bpsp3.Children.Add(tb);
            // The last pair sits in the left column's second strip. This completes the 28th name,
            // so the next call to RenderChart starts afresh from ansas.
            Canvas.SetTop(bpsp3, oy + d6);
            Canvas.SetLeft(bpsp3, ox);
            chartCanvas.Children.Add(bpsp3);

         
        }

        public int GetSelectedYear()
        {
            return this.selectedYear;
        }
        public void SetSelectedYear(int pSelectedYear)
        {
            this.selectedYear = pSelectedYear;
        }


        //line
        private void LeoStar(int pAyanamsaNo, byte pChartCd)
        {
            // _Array is pointed at a fresh one-character separator array before each Split call.
            // Every one of those arrays holds either '#' (between targets) or ',' (between x and
            // y).
            char[] _Array = null;

            System.Data.DataRow[] drfindrw1;

            // dX and dY hold the ray's start point, taken once from the row. dGX and dGY hold the
            // current target and are overwritten before each line is built.
            double dX = 0;
            double dY = 0;
            double dGX = 0;
            double dGY = 0;

            //General 
            drfindrw1 = starTable.Select("No=" + pAyanamsaNo);

            dX = System.Convert.ToDouble(((System.Data.DataRow)drfindrw1[0]).ItemArray[1]);

            dY = System.Convert.ToDouble(((System.Data.DataRow)drfindrw1[0]).ItemArray[2]);

            // Chart codes 1, 2, 8 and 9 always draw all three target rays, whatever their speed.
            // This test comes first, so those codes never reach the retrograde or per-planet
            // branches below.
            if ((pChartCd == 1) || (pChartCd == 2)
                || (pChartCd == 8) || (pChartCd == 9))
            {
                if (drfindrw1.Length > 0)
                {
                    char[] _Array2 = new char[1];

                    // The first target is segment 0 of column 3: its x is the text before the ','
                    // and its y the text after it.
                    string str = ((System.Data.DataRow)drfindrw1[0]).ItemArray[3].ToString();

                    // Worked example: if column 3 is "10,20#30,40#50,60", splitting on '#' gives
                    // three segments. Segment 0 is "10,20", and the text before its comma gives
                    // dGX = 10.
                    _Array = _Array2;
                    _Array2[0] = '#';
                    string sattz = str.Split(_Array)[0];
                    char[] _Array3 = new char[1];

                    _Array = _Array3;
                    _Array3[0] = ',';
                    dGX = System.Convert.ToDouble((string)sattz.Split(_Array)[0]);
                    char[] _Array4 = new char[1];

                    string sau01 = ((System.Data.DataRow)drfindrw1[0]).ItemArray[3].ToString();

                    _Array = _Array4;
                    _Array4[0] = '#';
                    string sau02 = sau01.Split(_Array)[0];
                    char[] _Array5 = new char[1];

                    _Array = _Array5;
                    _Array5[0] = ',';
                    // The same column is read and split on '#' a second time to get the y part. In
                    // the example, the text after the comma in "10,20" gives dGY = 20, so the
                    // first ray runs from (dX, dY) to (10, 20).
                    dGY = System.Convert.ToDouble((string)sau02.Split(_Array)[1]);

                    Line line = new Line();
                    // A new brush is made for each line. All three rays in this branch use
                    // ColorRampA[4] from the global font scheme.
                    SolidColorBrush solidColorBrush = new SolidColorBrush(GlobalState.FontScheme.ColorRampA[4]);

                    line.Stroke = solidColorBrush;
                    line.StrokeThickness = 1;
                    line.X1 = dX;
                    line.Y1 = dY;
                    line.X2 = dGX;
                    line.Y2 = dGY;
                    // Uids 150 to 158 identify each kind of ray. Any value of 100 or more is
                    // treated by LeoDelStar as removable.
                    line.Uid = System.Convert.ToString(System.Convert.ToInt32(150));
                    // The line is added on top of whatever the canvas already holds. Nothing in
                    // LeoStar removes earlier rays, so calling it twice without LeoDelStar in
                    // between leaves two copies with the same Uids.
                    this.chartCanvas.Children.Add(line);

                    //----------------
                    char[] _Array6 = new char[1];

                    // The second target is segment 1 of column 3.
                    string str1 = ((System.Data.DataRow)drfindrw1[0]).ItemArray[3].ToString();

                    _Array = _Array6;
                    _Array6[0] = '#';
                    // In the example, segment 1 is "30,40", so the second ray ends at (30, 40).
                    string sau03 = str1.Split(_Array)[1];
                    char[] _Array7 = new char[1];

                    _Array = _Array7;
                    _Array7[0] = ',';
                    dGX = System.Convert.ToDouble((string)sau03.Split(_Array)[0]);
                    char[] _Array8 = new char[1];

                    string sau11 = ((System.Data.DataRow)drfindrw1[0]).ItemArray[3].ToString();

                    _Array = _Array8;
                    _Array8[0] = '#';
                    string sau12 = sau11.Split(_Array)[1];
                    char[] _Array9 = new char[1];

                    _Array = _Array9;
                    _Array9[0] = ',';
                    dGY = System.Convert.ToDouble((string)sau12.Split(_Array)[1]);

                    line = new Line();
                    solidColorBrush = new SolidColorBrush(GlobalState.FontScheme.ColorRampA[4]);

                    line.Stroke = solidColorBrush;
                    line.StrokeThickness = 1;
                    line.X1 = dX;
                    line.Y1 = dY;
                    line.X2 = dGX;
                    line.Y2 = dGY;
                    // Uid 151 marks the second of the three rays. Like 150 and 152, it is at least
                    // 100, so LeoDelStar will remove it.
                    line.Uid = System.Convert.ToString(System.Convert.ToInt32(151));
                    this.chartCanvas.Children.Add(line);

                    //-------------------
                    char[] _Array10 = new char[1];

                    // The third target is segment 2. Column 3 must hold at least three
                    // '#'-separated parts on this path, or the index throws.
                    string str2 = ((System.Data.DataRow)drfindrw1[0]).ItemArray[3].ToString();

                    _Array = _Array10;
                    _Array10[0] = '#';
                    // In the example, segment 2 is "50,60", so the third ray ends at (50, 60).
                    string sau13 = str2.Split(_Array)[2];
                    char[] _Array11 = new char[1];

                    _Array = _Array11;
                    _Array11[0] = ',';
                    dGX = System.Convert.ToDouble((string)sau13.Split(_Array)[0]);
                    char[] _Array12 = new char[1];

                    string sau21 = ((System.Data.DataRow)drfindrw1[0]).ItemArray[3].ToString();

                    _Array = _Array12;
                    _Array12[0] = '#';
                    string sau22 = sau21.Split(_Array)[2];
                    char[] _Array13 = new char[1];

                    _Array = _Array13;
                    _Array13[0] = ',';
                    dGY = System.Convert.ToDouble((string)sau22.Split(_Array)[1]);

                    line = new Line();
                    solidColorBrush = new SolidColorBrush(GlobalState.FontScheme.ColorRampA[4]);

                    line.Stroke = solidColorBrush;
                    line.StrokeThickness = 1;
                    line.X1 = dX;
                    line.Y1 = dY;
                    line.X2 = dGX;
                    line.Y2 = dGY;
                    line.Uid = System.Convert.ToString(System.Convert.ToInt32(152));
                    this.chartCanvas.Children.Add(line);
                };
            }
            else if (DallaRa.GlobalFunction.ActiveSet.PlanetSpeed[(int)pChartCd] < 0d)
            {
                //Backward Planet
                if (drfindrw1.Length > 0)
                {
                    // This branch is reached by every code other than 1, 2, 8 and 9, including
                    // codes with no branch of their own below. A negative speed at that index is
                    // tested before any per-code threshold. Example: code 5 with speed −0.02 draws
                    // the segment-2 ray with Uid 153, not Uid 156.
                    char[] _Array14 = new char[1];

                    string str3 = ((System.Data.DataRow)drfindrw1[0]).ItemArray[3].ToString();

                    _Array = _Array14;
                    _Array14[0] = '#';
                    // Backward motion always uses the third target (segment 2).
                    string sau23 = str3.Split(_Array)[2];
                    char[] _Array15 = new char[1];

                    _Array = _Array15;
                    _Array15[0] = ',';
                    dGX = System.Convert.ToDouble((string)sau23.Split(_Array)[0]);
                    char[] _Array16 = new char[1];

                    string sau31 = ((System.Data.DataRow)drfindrw1[0]).ItemArray[3].ToString();

                    _Array = _Array16;
                    _Array16[0] = '#';
                    string sau32 = sau31.Split(_Array)[2];
                    char[] _Array17 = new char[1];

                    _Array = _Array17;
                    _Array17[0] = ',';
                    dGY = System.Convert.ToDouble((string)sau32.Split(_Array)[1]);

                    Line line = new Line();
                    // ColorRampA[3] marks the backward ray and sets it apart from ColorRampA[4] in
                    // the three-ray case and ColorRampA[9] in the per-code cases.
                    SolidColorBrush solidColorBrush = new SolidColorBrush(GlobalState.FontScheme.ColorRampA[3]);

                    line.Stroke = solidColorBrush;
                    line.StrokeThickness = 1;
                    line.X1 = dX;
                    line.Y1 = dY;
                    line.X2 = dGX;
                    line.Y2 = dGY;
                    line.Uid = System.Convert.ToString(System.Convert.ToInt32(153));
                    this.chartCanvas.Children.Add(line);
                }
            }
            else if (pChartCd == 3)
            {
                //Mercury
                if (DallaRa.GlobalFunction.ActiveSet.PlanetSpeed[(int)pChartCd] < 0.52)
                {
                    // Any speed reaching here is zero or more, because negatives were taken by the
                    // branch above. A speed below 0.52 takes segment 1; a speed of 0.52 or more
                    // takes segment 0. Example: 0.3 takes segment 1 and 0.6 takes segment 0.
                    char[] _Array18 = new char[1];

                    string str4 = ((System.Data.DataRow)drfindrw1[0]).ItemArray[3].ToString();

                    _Array = _Array18;
                    _Array18[0] = '#';
                    string sau33 = str4.Split(_Array)[1];
                    char[] _Array19 = new char[1];

                    _Array = _Array19;
                    _Array19[0] = ',';
                    dGX = System.Convert.ToDouble((string)sau33.Split(_Array)[0]);
                    char[] _Array20 = new char[1];

                    string sau41 = ((System.Data.DataRow)drfindrw1[0]).ItemArray[3].ToString();

                    _Array = _Array20;
                    _Array20[0] = '#';
                    string sau42 = sau41.Split(_Array)[1];
                    char[] _Array21 = new char[1];

                    _Array = _Array21;
                    _Array21[0] = ',';
                    dGY = System.Convert.ToDouble((string)sau42.Split(_Array)[1]);
                }
                else
                {
                    // At or above the threshold, the target is the first segment, the same one the
                    // three-ray case draws first.
                    char[] _Array22 = new char[1];

                    string str5 = ((System.Data.DataRow)drfindrw1[0]).ItemArray[3].ToString();

                    _Array = _Array22;
                    _Array22[0] = '#';
                    string sau43 = str5.Split(_Array)[0];
                    char[] _Array23 = new char[1];

                    _Array = _Array23;
                    _Array23[0] = ',';
                    dGX = System.Convert.ToDouble((string)sau43.Split(_Array)[0]);
                    char[] _Array24 = new char[1];

                    string sau51 = ((System.Data.DataRow)drfindrw1[0]).ItemArray[3].ToString();

                    _Array = _Array24;
                    _Array24[0] = '#';
                    string sau52 = sau51.Split(_Array)[0];
                    char[] _Array25 = new char[1];

                    _Array = _Array25;
                    _Array25[0] = ',';
                    dGY = System.Convert.ToDouble((string)sau52.Split(_Array)[1]);
                }

                // Only one line is drawn, after the if/else has picked its target. Codes 3 to 7
                // all use ColorRampA[9] and differ only in Uid, 154 to 158.
                Line line = new Line();
                SolidColorBrush solidColorBrush = new SolidColorBrush(GlobalState.FontScheme.ColorRampA[9]);

                line.Stroke = solidColorBrush;
                line.StrokeThickness = 1;
                line.X1 = dX;
                line.Y1 = dY;
                line.X2 = dGX;
                line.Y2 = dGY;
                line.Uid = System.Convert.ToString(System.Convert.ToInt32(154));
                this.chartCanvas.Children.Add(line);

            }
            else if (pChartCd == 4)
            {
                //Venus
                if (DallaRa.GlobalFunction.ActiveSet.PlanetSpeed[(int)pChartCd] < 1)
                {
                    // Code 4 uses the same two-way choice with a threshold of 1. Exactly 1.0 is
                    // not below it, so it takes segment 0.
                    char[] _Array26 = new char[1];

                    string str6 = ((System.Data.DataRow)drfindrw1[0]).ItemArray[3].ToString();

                    _Array = _Array26;
                    _Array26[0] = '#';
                    string sau53 = str6.Split(_Array)[1];
                    char[] _Array27 = new char[1];

                    _Array = _Array27;
                    _Array27[0] = ',';
                    dGX = System.Convert.ToDouble((string)sau53.Split(_Array)[0]);
                    char[] _Array28 = new char[1];

                    string sau61 = ((System.Data.DataRow)drfindrw1[0]).ItemArray[3].ToString();

                    _Array = _Array28;
                    _Array28[0] = '#';
                    string sau62 = sau61.Split(_Array)[1];
                    char[] _Array29 = new char[1];

                    _Array = _Array29;
                    _Array29[0] = ',';
                    dGY = System.Convert.ToDouble((string)sau62.Split(_Array)[1]);
                }
                else
                {
                    char[] _Array30 = new char[1];

                    string str7 = ((System.Data.DataRow)drfindrw1[0]).ItemArray[3].ToString();

                    _Array = _Array30;
                    _Array30[0] = '#';
                    string sau63 = str7.Split(_Array)[0];
                    char[] _Array31 = new char[1];

                    _Array = _Array31;
                    _Array31[0] = ',';
                    dGX = System.Convert.ToDouble((string)sau63.Split(_Array)[0]);
                    char[] _Array32 = new char[1];

                    string sau71 = ((System.Data.DataRow)drfindrw1[0]).ItemArray[3].ToString();

                    _Array = _Array32;
                    _Array32[0] = '#';
                    string sau72 = sau71.Split(_Array)[0];
                    char[] _Array33 = new char[1];

                    _Array = _Array33;
                    _Array33[0] = ',';
                    dGY = System.Convert.ToDouble((string)sau72.Split(_Array)[1]);
                }

                // Drawn with Uid 155. Apart from the threshold and Uid, this block matches the
                // code 3 block.
                Line line = new Line();
                SolidColorBrush solidColorBrush = new SolidColorBrush(GlobalState.FontScheme.ColorRampA[9]);

                line.Stroke = solidColorBrush;
                line.StrokeThickness = 1;
                line.X1 = dX;
                line.Y1 = dY;
                line.X2 = dGX;
                line.Y2 = dGY;
                line.Uid = System.Convert.ToString(System.Convert.ToInt32(155));
                this.chartCanvas.Children.Add(line);

            }
            else if (pChartCd == 5)
            {
                //Jupitor
                if (DallaRa.GlobalFunction.ActiveSet.PlanetSpeed[(int)pChartCd] < (0.0833))
                {
                    // Code 5 has threshold 0.0833. Example: 0.05 takes segment 1, while 0.0833
                    // itself and 0.1 take segment 0.
                    char[] _Array34 = new char[1];

                    string str8 = ((System.Data.DataRow)drfindrw1[0]).ItemArray[3].ToString();

                    _Array = _Array34;
                    _Array34[0] = '#';
                    string sau73 = str8.Split(_Array)[1];
                    char[] _Array35 = new char[1];

                    _Array = _Array35;
                    _Array35[0] = ',';
                    dGX = System.Convert.ToDouble((string)sau73.Split(_Array)[0]);
                    char[] _Array36 = new char[1];

                    string sau81 = ((System.Data.DataRow)drfindrw1[0]).ItemArray[3].ToString();

                    _Array = _Array36;
                    _Array36[0] = '#';
                    string sau82 = sau81.Split(_Array)[1];
                    char[] _Array37 = new char[1];

                    _Array = _Array37;
                    _Array37[0] = ',';
                    dGY = System.Convert.ToDouble((string)sau82.Split(_Array)[1]);
                }
                else
                {
                    char[] _Array38 = new char[1];

                    string str9 = ((System.Data.DataRow)drfindrw1[0]).ItemArray[3].ToString();

                    _Array = _Array38;
                    _Array38[0] = '#';
                    string sau83 = str9.Split(_Array)[0];
                    char[] _Array39 = new char[1];

                    _Array = _Array39;
                    _Array39[0] = ',';
                    dGX = System.Convert.ToDouble((string)sau83.Split(_Array)[0]);
                    char[] _Array40 = new char[1];

                    string sau91 = ((System.Data.DataRow)drfindrw1[0]).ItemArray[3].ToString();

                    _Array = _Array40;
                    _Array40[0] = '#';
                    string sau92 = sau91.Split(_Array)[0];
                    char[] _Array41 = new char[1];

                    _Array = _Array41;
                    _Array41[0] = ',';
                    dGY = System.Convert.ToDouble((string)sau92.Split(_Array)[1]);
                }

                Line line = new Line();
                SolidColorBrush solidColorBrush = new SolidColorBrush(GlobalState.FontScheme.ColorRampA[9]);

                line.Stroke = solidColorBrush;
                line.StrokeThickness = 1;
                line.X1 = dX;
                line.Y1 = dY;
                line.X2 = dGX;
                line.Y2 = dGY;
                line.Uid = System.Convert.ToString(System.Convert.ToInt32(156));
                this.chartCanvas.Children.Add(line);
            }
            else if (pChartCd == 6)
            {
                //Saturn
                if (DallaRa.GlobalFunction.ActiveSet.PlanetSpeed[(int)pChartCd] < 1)
                {
                    // Code 6 uses a threshold of 1, as code 4 does, but draws with its own Uid,
                    // 157.
                    char[] _Array42 = new char[1];

                    string str10 = ((System.Data.DataRow)drfindrw1[0]).ItemArray[3].ToString();

                    _Array = _Array42;
                    _Array42[0] = '#';
                    string sau93 = str10.Split(_Array)[1];
                    char[] _Array43 = new char[1];

                    _Array = _Array43;
                    _Array43[0] = ',';
                    dGX = System.Convert.ToDouble((string)sau93.Split(_Array)[0]);
                    char[] _Array44 = new char[1];

                    string sau101 = ((System.Data.DataRow)drfindrw1[0]).ItemArray[3].ToString();

                    _Array = _Array44;
                    _Array44[0] = '#';
                    string sau102 = sau101.Split(_Array)[1];
                    char[] _Array45 = new char[1];

                    _Array = _Array45;
                    _Array45[0] = ',';
                    dGY = System.Convert.ToDouble((string)sau102.Split(_Array)[1]);
                }
                else
                {
                    char[] _Array46 = new char[1];

                    string str11 = ((System.Data.DataRow)drfindrw1[0]).ItemArray[3].ToString();

                    _Array = _Array46;
                    _Array46[0] = '#';
                    string sau103 = str11.Split(_Array)[0];
                    char[] _Array47 = new char[1];

                    _Array = _Array47;
                    _Array47[0] = ',';
                    dGX = System.Convert.ToDouble((string)sau103.Split(_Array)[0]);
                    char[] _Array48 = new char[1];

                    string sau111 = ((System.Data.DataRow)drfindrw1[0]).ItemArray[3].ToString();

                    _Array = _Array48;
                    _Array48[0] = '#';
                    string sau112 = sau111.Split(_Array)[0];
                    char[] _Array49 = new char[1];

                    _Array = _Array49;
                    _Array49[0] = ',';
                    dGY = System.Convert.ToDouble((string)sau112.Split(_Array)[1]);
                }

                Line line = new Line();
                SolidColorBrush solidColorBrush = new SolidColorBrush(GlobalState.FontScheme.ColorRampA[9]);

                line.Stroke = solidColorBrush;
                line.StrokeThickness = 1;
                line.X1 = dX;
                line.Y1 = dY;
                line.X2 = dGX;
                line.Y2 = dGY;
                line.Uid = System.Convert.ToString(System.Convert.ToInt32(157));
                this.chartCanvas.Children.Add(line);
            }
            else if (pChartCd == 7)
            {
                //Rahu
                if (DallaRa.GlobalFunction.ActiveSet.PlanetSpeed[(int)pChartCd] < (0.033))
                {
                    // Code 7 has threshold 0.033. Example: 0.02 takes segment 1 and 0.05 takes
                    // segment 0. It draws with Uid 158.
                    char[] _Array50 = new char[1];

                    string str12 = ((System.Data.DataRow)drfindrw1[0]).ItemArray[3].ToString();

                    _Array = _Array50;
                    _Array50[0] = '#';
                    string sau101 = str12.Split(_Array)[1];
                    char[] _Array51 = new char[1];

                    _Array = _Array51;
                    _Array51[0] = ',';
                    dGX = System.Convert.ToDouble((string)sau101.Split(_Array)[0]);
                    char[] _Array52 = new char[1];

                    string sau111 = ((System.Data.DataRow)drfindrw1[0]).ItemArray[3].ToString();

                    _Array = _Array52;
                    _Array52[0] = '#';
                    string sau112 = sau111.Split(_Array)[1];
                    char[] _Array53 = new char[1];

                    _Array = _Array53;
                    _Array53[0] = ',';
                    dGY = System.Convert.ToDouble((string)sau112.Split(_Array)[1]);
                }
                else
                {
                    char[] _Array54 = new char[1];

                    string str13 = ((System.Data.DataRow)drfindrw1[0]).ItemArray[3].ToString();

                    _Array = _Array54;
                    _Array54[0] = '#';
                    string sau121 = str13.Split(_Array)[0];
                    char[] _Array55 = new char[1];

                    _Array = _Array55;
                    _Array55[0] = ',';
                    dGX = System.Convert.ToDouble((string)sau121.Split(_Array)[0]);
                    char[] _Array56 = new char[1];

                    string sau131 = ((System.Data.DataRow)drfindrw1[0]).ItemArray[3].ToString();

                    _Array = _Array56;
                    _Array56[0] = '#';
                    string sau132 = sau131.Split(_Array)[0];
                    char[] _Array57 = new char[1];

                    _Array = _Array57;
                    _Array57[0] = ',';
                    dGY = System.Convert.ToDouble((string)sau132.Split(_Array)[1]);
                }

                Line line = new Line();
                SolidColorBrush solidColorBrush = new SolidColorBrush(GlobalState.FontScheme.ColorRampA[9]);

                line.Stroke = solidColorBrush;
                line.StrokeThickness = 1;
                line.X1 = dX;
                line.Y1 = dY;
                line.X2 = dGX;
                line.Y2 = dGY;
                line.Uid = System.Convert.ToString(System.Convert.ToInt32(158));
                // A code outside 1 to 9 whose speed is not negative matches no branch, so LeoStar
                // returns without drawing anything.
                this.chartCanvas.Children.Add(line);
            };

        }

        /// <summary>
        /// Removes every canvas child whose Uid parses to 100 or more, which covers the ray lines
        /// LeoStar tags 150 to 158. Grid lines and mansion labels keep an empty Uid and stay. Any
        /// non-empty Uid must be numeric, because Convert.ToInt32 throws on anything else.
        /// </summary>
        private void LeoDelStar()
        {
            string sUI = null;

            // Count is read again on every pass, so the bound shrinks as children are removed.
            for (int i = 0; i < this.chartCanvas.Children.Count; i++)
            {
                sUI = (string)((UIElement)this.chartCanvas.Children[i]).Uid.ToString();

                // Elements that never had a Uid set return an empty string here, so they are
                // skipped before the numeric conversion.
                if (!(sUI == ""))
                {
                    // Only Uids of 100 or more are removed. Numeric Uids from 0 to 99, and
                    // negative ones, stay on the canvas.
                    if (System.Convert.ToInt32(sUI) >= 100)
                    {
                        // Removing a child shifts the later children down by one. Resetting i to
                        // -1 makes the loop's i++ restart the scan at index 0, so no child is
                        // skipped. The cost is quadratic in the number of children, which stays
                        // small here.
                        this.chartCanvas.Children.RemoveAt(i);
                        i = -1;
                    };
                };
            };
        }

        //Map
        private void WorldMap(byte pCountryType)
        {
            // filename1 always ends up as one of the two image names. Any non-zero pCountryType
            // selects world.jpg, so 2 or 255 behave exactly like 1.
            string filename1 = "";
            string filename2 = "india.jpg";
            string filename3 = "world.jpg";

            if (pCountryType == 0)
            {
                filename1 = filename2;
            }
            else
            {
                filename1 = filename3;
            };

            // Images come from the same DataBase\Images folder as RenderChart's background, so the
            // same absolute-path requirement on InstallFolder applies.
            string path = GlobalState.InstallFolder + "\\DataBase\\Images\\";
            ImageBrush imageBrush = new ImageBrush();
            imageBrush.ImageSource = new BitmapImage(new Uri(path + filename1));
            // chartBorder's background is shared with RenderChart, and whichever method ran last
            // decides what is shown. A later RenderChart puts the chakra image back over the map.
            chartBorder.Background = imageBrush;
            // Clearing removes the grid lines, mansion labels and any rays, so only the map shows
            // until RenderChart draws again.
            chartCanvas.Children.Clear();
        }

        public double GetChartWidth()
        {
            return this.chartWidth;
        }
        /// <summary>
        /// scaleX is the ratio to the 250-unit base canvas. A width of 500 gives 2.0, and 125 gives
        /// 0.5.
        /// </summary>
        public void SetChartWidth(double pChartWidth) //mapwidth
        {
            this.chartWidth = pChartWidth;
            // Neither RenderChart nor LeoStar reads scaleX or chartWidth. The canvas stays at the
            // hard-coded 250 units whatever width is set here. A width of 0 gives a scale of 0.
            scaleX = (chartWidth / 250);
        }

        public double GetChartHeight()
        {
            return this.chartHeight;
        }
        /// <summary>
        /// Setting the height also overwrites displayHeight with the same value. Call
        /// SetDisplayHeight afterwards if a different display height is wanted. scaleY = height /
        /// 250, so the default of 180 gives 0.72 once it is set through here.
        /// </summary>
        public void SetChartHeight(double pChartHeight)
        {
            this.chartHeight = pChartHeight;
            displayHeight = (chartHeight);
            scaleY = (chartHeight / 250);
        }

        public double GetOffsetX()
        {
            return this.offsetX;
        }
        public void SetOffsetX(double pOffsetX)
        {
            // Only stored. The drawing code starts at origin 0,0 and does not add this offset.
            this.offsetX = pOffsetX;
        }

        public double GetOffsetY()
        {
            return this.offsetY;
        }
        public void SetOffsetY(double pOffsetY)
        {
            // Only stored, like the X offset. No drawing method in this class reads offsetY.
            this.offsetY = pOffsetY;
        }

        public double GetDisplayHeight()
        {
            return this.displayHeight;
        }
        public void SetDisplayHeight(double pDisplayHeight)
        {
            // The next SetChartHeight call overwrites this value, so set the display height after
            // the chart height when the two must differ.
            this.displayHeight = pDisplayHeight;
        }
    }
}

namespace Horoscope
{
    /// <summary>
    /// The names under which LeoTimeControl drives MundaneChart: MundaneChartDisplay draws the
    /// chart (RenderChart), SetChartType shows the map of the chosen type (WorldMap: 0 India,
    /// otherwise the world).
    /// </summary>
    public sealed partial class MundaneChart
    {
        public void MundaneChartDisplay()
        {
            // RenderChart replaces the background, clears the canvas and redraws the grid and all
            // 28 labels, so this call discards any map or rays drawn before it.
            RenderChart();
        }

        public void SetChartType(byte chartType)
        {
            // WorldMap clears the canvas, so the chart and any rays disappear until
            // MundaneChartDisplay runs again.
            WorldMap(chartType);
        }
    }
}
