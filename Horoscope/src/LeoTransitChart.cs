#pragma warning disable 1591

using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Horoscope
{
    /// <summary>
    /// LeoTransitChart
    /// </summary>
    public sealed partial class LeoTransitChart : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Language index passed to GlobalState.SetLanguageByIndex. Values 0 and 11 keep full text
        /// sizes in the chart passes and the KP degree column; every other value makes those texts
        /// smaller.
        /// </summary>
        private byte LoadLng;

        /// <summary>
        /// Refresh mode. When it is 1, BuildChart, ShowAstroChart and LoadDegreeTexts reload the
        /// language resources on every redraw; no other value is tested anywhere in the control.
        /// </summary>
        private byte LoadWnd;

        /// <summary>
        /// Font scheme built by LngResChg that supplies every text size and font family used here.
        /// It stays null until LngResChg runs, which happens through SetLanguageId or, in refresh
        /// mode 1, during a redraw.
        /// </summary>
        private ThemePalette StdRes;

        /// <summary>
        /// Resource manager for the current language. LoadMyResource and BindStarTableKPData read
        /// their texts from it, and it is passed by ref to ExpandTemplateSegments.
        /// </summary>
        private System.Resources.ResourceManager Rm;

        /// <summary>
        /// Short entry labels indexed by entry number. Both fill passes copy its first 13 items
        /// into planetLabels, and the KP table indexes it with star, nakshatra, sub and sub-sub
        /// lord values.
        /// </summary>
        private string[] ArrPlanetsShortName;

        private string[] arrHouseNumber;

        private string[] ArrDaysName2;

        /// <summary>
        /// Full sign names indexed by sign minus 1; style 6 shows the name of the first-house sign
        /// in its extra cell.
        /// </summary>
        private string[] ArrRasiName;

        /// <summary>
        /// Short sign names for the KP table, indexed straight by kpSignIndex without subtracting
        /// 1.
        /// </summary>
        private string[] ArrRasiNameShort2;

        /// <summary>
        /// Full entry names shown in the first KP column, read at indexes 1 to 9, or 1 to 12 when
        /// OptUNP is set.
        /// </summary>
        private string[] ArrPlanetName2;

        /// <summary>
        /// Retrograde marker texts, indexed by the ActiveSet Retro value of each KP row.
        /// </summary>
        private string[] ArrRetro;

        /// <summary>
        /// Combust marker texts, appended after the retrograde text in the same KP cell.
        /// </summary>
        private string[] ArrCombust;

        private string[] arrTimeControlStr;

        private int chartPadding = 10;

        /// <summary>
        /// Chart style from 1 to 6, in the order North Indian, South Indian, Bengali, Oriya,
        /// Western and Sri Lankan. UpdateChartBorder maps it to styleCode, and each fill pass
        /// copies it into currentStyle to pick a label layout.
        /// </summary>
        private byte bytStyle = 1;

        private byte[] planetPositions;

        private short TransitDiff;

        /// <summary>
        /// Step unit read by ChangeTransitTimeBy; its default of 2 makes each adjustment move the
        /// transit by one day.
        /// </summary>
        private short TransitSpan = 2;

        /// <summary>
        /// Index of the entry whose sign becomes the first house. HouseSigns at this index is
        /// copied into slot 0, so it must be a valid HouseSigns index.
        /// </summary>
        private int LoadPlanetSeq;

        /// <summary>
        /// Transit calculator whose cDOB and cTOB hold the date and time that ChangeTransitTimeBy
        /// edits. It is created by LoadInput, so the date, time, degree and recalculation methods
        /// all need LoadInput to have run first.
        /// </summary>
        private DallaRa.Transit MyTransit;

        /// <summary>
        /// Created on the first ShowKpPanel call and kept for every later KP update.
        /// </summary>
        private DallaRa.House_KP House_Star5_Class;

        /// <summary>
        /// The control's own set of birth data and degrees, created in the constructor.
        /// Recalculation methods copy the transit date and time into its DOB and TOB and install it
        /// as the shared ActiveSet while they compute.
        /// </summary>
        public DallaRa.SetClass PlanetSet;

        /// <summary>
        /// Longitude of each entry in degrees, filled by UpdateTransitDegrees, ComputeHouseSigns or
        /// the KP calculation. RecalculateChart reads indexes 1 to 12, so it must hold at least 13
        /// values when the chart is redrawn.
        /// </summary>
        private double[] PLanetDegree;

        /// <summary>
        /// Filled together with PLanetDegree by TransitGetCurrentDegree.
        /// </summary>
        private short Ascendant;

        /// <summary>
        /// Sign of each entry, 1 to 12, indexed by entry number. The fill loops compare it with
        /// houseSign to decide which house an entry belongs to.
        /// </summary>
        public byte[] HouseSigns;

        public byte[] HouseNakshatras;

        /// <summary>
        /// Degree-and-minute text within the sign for each entry, built by LoadDegreeTexts; only
        /// the South Indian degree list shows it.
        /// </summary>
        private string[] degreeTexts;

        /// <summary>
        /// Label text per entry, refilled from ArrPlanetsShortName before each layout pass. Its 13
        /// slots cover indexes up to 12, the largest entry count.
        /// </summary>
        private string[] planetLabels = new string[13];

        private string currentDegreeText;

        /// <summary>
        /// houseIndex, planetIndex, slotIndex, currentSign, planetCount, houseSign, populationCount
        /// and startSign are fields rather than locals because CountHousePopulation, AdvanceHouse
        /// and SelectPopulation read and change them between steps of the fill loops; planetIndex
        /// and slotIndex are also borrowed as pixel positions for the South Indian list.
        /// </summary>
        private int houseIndex;

        private int planetIndex;

        private int slotIndex;

        private int currentSign;

        /// <summary>
        /// Highest entry index the fill loops visit, inclusive. It is 9, 10 or 12, and HouseSigns,
        /// planetLabels and ColorRampA are read up to that index.
        /// </summary>
        private int planetCount;

        private int houseSign;

        /// <summary>
        /// Number of items to place in the current house; layout rows are chosen by matching their
        /// Population value to it.
        /// </summary>
        private int populationCount;

        private int startSign;

        /// <summary>
        /// Pixel position of each entry's label, x in column 0 and y in column 1, indexed by entry
        /// number and reallocated on each fill pass.
        /// </summary>
        private int[,] PopulationX;

        /// <summary>
        /// Pixel position of each house-number label, indexed by house 0 to 11.
        /// </summary>
        private int[,] HouseNoX;

        public byte NorthChartBgMenu;

        /// <summary>
        /// Replaced on every ShowChart call; the walk over houses seeds startSign from its index 1.
        /// </summary>
        private byte[] houseStartSigns = new byte[13];

        /// <summary>
        /// Menu code passed to the design and chart loaders. It also picks the entry count in
        /// FillPopulation, and only values below 70 and the values 81 and 82 get houses counted and
        /// planet labels drawn.
        /// </summary>
        private byte chartMenu;

        /// <summary>
        /// Border name read from StyleMaster and then rewritten to "None" or given a "Circle-"
        /// prefix. LayoutChart and RenderChart load the border design by this name.
        /// </summary>
        private string borderName = "style1";

        /// <summary>
        /// One-letter style code set by UpdateChartBorder. It is empty until then, and LayoutChart
        /// and RenderChart treat an empty or unknown code as North Indian.
        /// </summary>
        private string styleCode = "";

        /// <summary>
        /// Copy of bytStyle taken at the start of each fill pass; CountHousePopulation reads it to
        /// decide whether index 0 is counted.
        /// </summary>
        private byte currentStyle = 1;

        /// <summary>
        /// Working font size for house numbers and the prefix run, recomputed in each pass. The KP
        /// table later reuses it as the degree column's size.
        /// </summary>
        private int intPop = 12;

        /// <summary>
        /// Folder of chart images for design rows whose ObjectName starts with "Img-".
        /// </summary>
        private string ImagePath = "";

        /// <summary>
        /// Point offset added to every computed text size before scaling. Example: a shift of 2
        /// with a base size of 12 in language 0 and an average scale of 1 gives 14.
        /// </summary>
        private int chartShift;

        /// <summary>
        /// Theme palette giving line and fill colours and the ColorRampA and ColorRampB label
        /// colours, refreshed from GlobalState.FontScheme before each draw.
        /// </summary>
        private ThemePalette NSD;

        /// <summary>
        /// Last date or time string passed to SetDateText or SetTimeText.
        /// </summary>
        private string strForm = "";

        /// <summary>
        /// Control width in pixels; the border, frame, chart area and KP table all scale from it.
        /// </summary>
        private double ActW = 250d;

        /// <summary>
        /// Control height in pixels, the vertical partner of ActW.
        /// </summary>
        private double ActH = 180d;

        private double originX;

        private double originY;

        private double rateW = 1d;

        private double rateH = 1d;

        /// <summary>
        /// designX, designY, designW and designH hold the geometry of whichever table loaded last:
        /// the chart design in DrawChartDesign or the frame design in SetFrameGeometry.
        /// </summary>
        private double designX;

        private double designY;

        private double designW;

        private double designH;

        /// <summary>
        /// innerX and innerY are reset to 0 on each layout, so design coordinates are only scaled,
        /// never shifted, when shapes are drawn.
        /// </summary>
        private double innerX;

        private double innerY;

        /// <summary>
        /// Inner chart area in pixels: the border's InnerW and InnerH times the control-to-border
        /// ratio on each axis.
        /// </summary>
        private double innerW;

        private double innerH;

        /// <summary>
        /// Height used to scale boxHeight, the font-fitting height; SetChartHeight and
        /// SetBaseHeight set it.
        /// </summary>
        private double ManH = 250d;

        /// <summary>
        /// The shape fields hold only the most recently built shape. Each shape is added to a
        /// canvas as soon as it is built, so they act as scratch variables.
        /// </summary>
        private System.Windows.Shapes.Rectangle MyRect;

        private System.Windows.Shapes.Line MyLine;

        private System.Windows.Shapes.Ellipse MyEllipse;

        private System.Windows.Shapes.Path MyPath = new System.Windows.Shapes.Path();

        /// <summary>
        /// Frame design name, used as the LIKE pattern when SetFrameGeometry queries FrameDesign.
        /// </summary>
        private string myDesignName = "";

        /// <summary>
        /// Sign index per entry from the KP calculation, used directly as an index into
        /// ArrRasiNameShort2.
        /// </summary>
        private byte[] kpSignIndex;

        /// <summary>
        /// Star lord per entry from the KP calculation, used directly as an index into
        /// ArrPlanetsShortName.
        /// </summary>
        private byte[] kpStarLord;

        /// <summary>
        /// Set only through SetGridEnabled, which also sets the KP cell margins.
        /// </summary>
        private bool gridLine;

        /// <summary>
        /// The four cell margins start at 0 and stay there until SetGridEnabled is called. Only the
        /// left and right ones are applied to KP cells.
        /// </summary>
        private double marginLeft;

        private double marginRight;

        private double marginTop;

        private double marginBottom;

        public byte displayMode;

        /// <summary>
        /// Language resources are not loaded here, so SetLanguageId must be called before drawing,
        /// unless refresh mode 1 is set; otherwise StdRes and the text arrays are still null when
        /// the fill passes read them.
        /// </summary>
        public LeoTransitChart()
        {
            // InitializeComponent must run first so the named canvases, grid and viewbox exist
            // before any other member touches them.
            this.InitializeComponent();
            // PlanetSet exists from construction, so the recalculation methods can install it as
            // ActiveSet and set its fields without a null check.
            this.PlanetSet = new DallaRa.SetClass();
            // The path ends in a backslash because DrawChartDesign and SetFrameGeometry append the
            // image file name to it directly.
            ImagePath = GlobalState.InstallFolder + "\\Database\\Images\\Charts\\ChartImage\\";
        }

        public byte GetLanguageId()
        {
            return this.LoadLng;
        }

        public void SetLanguageId(byte ln)
        {
            this.LoadLng = ln;
            // Changing the language reloads every text array, which the labels use on the next
            // redraw.
            this.LngResChg();
        }

        public byte GetRefreshMode()
        {
            return this.LoadWnd;
        }

        /// <summary>
        /// Only mode 1 has an effect, and it applies from the next draw, which then reloads the
        /// language resources.
        /// </summary>
        public void SetRefreshMode(byte wn)
        {
            this.LoadWnd = wn;
        }

        /// <summary>
        /// The resource manager is switched before LoadMyResource reads strings from it; reversing
        /// the two calls would fill the arrays in the old language. StdRes is rebuilt at the same
        /// point, so a language change also refreshes the font sizes and families.
        /// </summary>
        private void LngResChg()
        {
            this.Rm = GlobalState.SetLanguageByIndex(this.LoadLng);
            this.StdRes = GlobalState.BuildControlFontScheme();
            this.LoadMyResource();
        }

        /// <summary>
        /// ExpandTemplateSegments splits each resource string into an array. Those arrays are later
        /// indexed by entry, sign or flag value, so a resource with too few segments shows up only
        /// later as an index error during drawing.
        /// </summary>
        private void LoadMyResource()
        {
            this.arrTimeControlStr = GlobalState.ExpandTemplateSegments(this.Rm.GetString("TimeControlStr"), ref this.Rm);
            this.ArrPlanetsShortName = GlobalState.ExpandTemplateSegments(this.Rm.GetString("AstroPlanetNm2"), ref this.Rm);
            this.ArrDaysName2 = GlobalState.ExpandTemplateSegments(this.Rm.GetString("AstroDayNm3"), ref this.Rm);
            // House numbers are fixed digits that do not change with the language; 15 entries are
            // kept although signs use only the first 12.
            this.arrHouseNumber = new string[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11", "12", "13", "14", "15" };
            this.ArrRasiName = GlobalState.ExpandTemplateSegments(this.Rm.GetString("AstroRasiNm"), ref this.Rm);
            this.ArrRasiNameShort2 = GlobalState.ExpandTemplateSegments(this.Rm.GetString("AstroRasiNm3"), ref this.Rm);
            this.ArrPlanetName2 = GlobalState.ExpandTemplateSegments(this.Rm.GetString("AstroPlanetNm3"), ref this.Rm);
            this.ArrRetro = GlobalState.ExpandTemplateSegments(this.Rm.GetString("AstroRetroNm"), ref this.Rm);
            this.ArrCombust = GlobalState.ExpandTemplateSegments(this.Rm.GetString("AstroCombustNm"), ref this.Rm);
        }

        public void SetChartPadding(int nN)
        {
            this.chartPadding = nN;
        }

        public byte GetChartStyle()
        {
            return this.bytStyle;
        }

        /// <summary>
        /// Only the border is rebuilt here. House lines and labels for the new style are drawn by
        /// the next ShowChartView or recalculation, and an image border clears the chart canvas in
        /// the meantime.
        /// </summary>
        public void SetChartStyle(byte zB)
        {
            this.bytStyle = zB;
            this.UpdateChartBorder();
        }

        public short GetAdjustDirection()
        {
            return this.TransitDiff;
        }

        public void SetAdjustDirection(short dN)
        {
            this.TransitDiff = dN;
        }

        public short GetAdjustUnit()
        {
            return this.TransitSpan;
        }

        public void SetAdjustUnit(short cN)
        {
            this.TransitSpan = cN;
        }

        public int GetAscendantHouse()
        {
            return this.LoadPlanetSeq;
        }

        /// <summary>
        /// Takes effect on the next BuildChart, ShowAstroChart or ComputeHouseSigns. A value of 0
        /// leaves slot 0 as ShowChart computed it.
        /// </summary>
        public void SetAscendantHouse(int bN)
        {
            this.LoadPlanetSeq = bN;
        }

        /// <summary>
        /// The transit object is created once at the current time. Later calls keep its date and
        /// time and only replace the input bytes and entry count.
        /// </summary>
        public void LoadInput(byte[] byteArr)
        {
            this.planetPositions = byteArr;
            if (this.MyTransit == null)
            {
                MyTransit = new DallaRa.Transit();
                MyTransit.SetCurrentDateTime();
            }
            // OptUNP widens the entry count from 9 to 12. FillPopulation may choose a different
            // count later.
            if (DallaRa.GlobalFunction.OptUNP)
            {
                // FillPopulation sets planetCount again on every render, so this value matters
                // only to code that runs before it, such as the CountHousePopulation calls made
                // from FillHouseNumbers during LayoutChart.
                planetCount = 12;
            }
            else
            {
                planetCount = 9;
            }
        }

        /// <summary>
        /// Order matters: UpdateChartBorder sets styleCode and borderName for layout, BuildChart
        /// fills HouseSigns, and UpdateTransitDegrees fills PLanetDegree, which RecalculateChart
        /// reads.
        /// </summary>
        public void ShowChartView()
        {
            // The KP table and the chart share the control's area, so the table is hidden while
            // the chart is shown; ShowKpPanel swaps them back.
            this.KpViewbox.Visibility = Visibility.Collapsed;
            this.BorderCanvas.Visibility = Visibility.Visible;
            this.UpdateChartBorder();
            this.BuildChart();
            this.UpdateTransitDegrees();
            this.RecalculateChart();
        }

        /// <summary>
        /// The time is moved first so the degrees are read for the new time.
        /// </summary>
        public void ApplyAdjustment()
        {
            this.ChangeTransitTimeBy();
            // Only the degrees are refreshed here. The chart is not redrawn until RecalculateChart
            // runs, as ReapplyAdjustment does right after this call.
            this.UpdateTransitDegrees();
        }

        /// <summary>
        /// TransitGetCurrentDegree replaces PLanetDegree and Ascendant through ref using the date
        /// and time held in MyTransit, so LoadInput must have created MyTransit before any call.
        /// </summary>
        public void UpdateTransitDegrees()
        {
            this.MyTransit.TransitGetCurrentDegree(ref this.PLanetDegree, ref this.Ascendant);
        }

        /// <summary>
        /// Moves the transit date/time by the selected unit and direction.
        /// </summary>
        private void ChangeTransitTimeBy()
        {
            // TransitSpan picks the unit: 0 minute, 1 hour, 2 day, 3 week, 4 month, 5 year. Any
            // other value changes nothing, but the normalisation below still runs.
            switch (this.TransitSpan)
            {
                case 0: // minute
                    // A TransitDiff of 0 moves forward. Every other value moves backward.
                    if (this.TransitDiff == 0)
                    {
                        MyTransit.cTOB.Minute += 1;
                    }
                    else
                    {
                        MyTransit.cTOB.Minute -= 1;
                    }
                    break;
                case 1: // hour
                    if (this.TransitDiff == 0)
                    {
                        MyTransit.cTOB.Hour += 1;
                    }
                    else
                    {
                        MyTransit.cTOB.Hour -= 1;
                    }
                    break;
                case 2: // day
                    if (this.TransitDiff == 0)
                    {
                        MyTransit.cDOB.Day += 1;
                    }
                    else
                    {
                        MyTransit.cDOB.Day -= 1;
                    }
                    break;
                case 3: // week
                    if (this.TransitDiff == 0)
                    {
                        MyTransit.cDOB.Day += 7;
                    }
                    else
                    {
                        MyTransit.cDOB.Day -= 7;
                    }
                    break;
                case 4: // month
                    if (this.TransitDiff == 0)
                    {
                        MyTransit.cDOB.Month += 1;
                    }
                    else
                    {
                        MyTransit.cDOB.Month -= 1;
                    }
                    break;
                case 5: // year
                    if (this.TransitDiff == 0)
                    {
                        MyTransit.cDOB.Year += 1;
                    }
                    else
                    {
                        MyTransit.cDOB.Year -= 1;
                    }
                    break;
            }

            // Normalisation runs in a fixed order: month first (a month step can leave 13 or 0),
            // then minute into hour, hour into day, day into month, and month again because the
            // day carry can push the month out of 1..12. Each field is carried at most once, which
            // is enough because one step moves at most one unit, or 7 days for a week. Example:
            // 23:59 plus one minute gives minute 60, then 0 with hour 24, then hour 0 with day
            // plus 1.
            if (MyTransit.cDOB.Month > 12)
            {
                // Example: one month forward from December gives month 13, which becomes January
                // of the next year; one month back from January gives 0, which becomes December of
                // the year before.
                MyTransit.cDOB.Month -= 12;
                MyTransit.cDOB.Year += 1;
            }
            if (MyTransit.cDOB.Month <= 0)
            {
                MyTransit.cDOB.Month += 12;
                MyTransit.cDOB.Year -= 1;
            }
            if (MyTransit.cTOB.Minute > 59)
            {
                MyTransit.cTOB.Hour += 1;
                MyTransit.cTOB.Minute -= 60;
            }
            if (MyTransit.cTOB.Minute < 0)
            {
                MyTransit.cTOB.Hour -= 1;
                MyTransit.cTOB.Minute += 60;
            }
            if (MyTransit.cTOB.Hour > 23)
            {
                MyTransit.cDOB.Day += 1;
                MyTransit.cTOB.Hour -= 24;
            }
            if (MyTransit.cTOB.Hour < 0)
            {
                MyTransit.cDOB.Day -= 1;
                MyTransit.cTOB.Hour += 24;
            }

            // February's length depends on the year, so the table is refreshed only after the
            // month wrap above has settled the year and before any month length is read.
            CalculationHelpers.UpdateFebruaryDays(MyTransit.cDOB.Year);
            // A day at or above the current month's length carries into the next month, reduced by
            // that length, and the month may then reach 13. The re-wrap at the end of this method
            // handles that.
            if (MyTransit.cDOB.Day >= CalculationHelpers.MonthDays[MyTransit.cDOB.Month])
            {
                // Example: January 31 plus one day is day 32, which becomes day 1 of February. A
                // day exactly equal to the month length also passes this test and becomes day 0,
                // which the next block turns back into the last day of the same month.
                MyTransit.cDOB.Day -= CalculationHelpers.MonthDays[MyTransit.cDOB.Month];
                MyTransit.cDOB.Month += 1;
            }
            // A day at or below zero borrows the length of the previous month, so the month is
            // stepped back before its length is read.
            if (MyTransit.cDOB.Day <= 0)
            {
                // Example: March 1 minus one day gives day 0, so the month becomes February and
                // the day becomes February's length from the table refreshed above.
                MyTransit.cDOB.Month -= 1;
                if (MyTransit.cDOB.Month <= 0)
                {
                    MyTransit.cDOB.Month += 12;
                    // In this branch the year is only lowered while it is above zero. The final
                    // month check below has no such guard.
                    if (MyTransit.cDOB.Year > 0)
                    {
                        MyTransit.cDOB.Year -= 1;
                    }
                }
                MyTransit.cDOB.Day += CalculationHelpers.MonthDays[MyTransit.cDOB.Month];
            }
            if (MyTransit.cDOB.Month > 12)
            {
                MyTransit.cDOB.Month -= 12;
                MyTransit.cDOB.Year += 1;
            }
            if (MyTransit.cDOB.Month <= 0)
            {
                MyTransit.cDOB.Month += 12;
                MyTransit.cDOB.Year -= 1;
            }
        }

        /// <summary>
        /// Rebuilds the border layer. The style number picks a style name and code, StyleMaster
        /// gives a border name, and that name decides between an image background on BorderCanvas
        /// and a frame drawn into FrameCanvas by SetFrameDesignName. The styleCode set here is what
        /// LayoutChart and RenderChart read.
        /// </summary>
        public void UpdateChartBorder()
        {
            // These defaults apply when bytStyle is outside 1..6, so any unknown style draws as
            // North Indian with code "N".
            string b = "North Indian";
            this.styleCode = "N";
            switch (this.bytStyle)
            {
                case 1:
                    {
                        this.styleCode = "N";
                        b = "North Indian";
                        break;
                    }

                case 2:
                    {
                        this.styleCode = "S";
                        b = "South Indian";
                        break;
                    }

                case 3:
                    {
                        this.styleCode = "B";
                        b = "Bengali";
                        break;
                    }

                case 4:
                    {
                        this.styleCode = "O";
                        b = "Oriya";
                        break;
                    }

                case 5:
                    {
                        this.styleCode = "W";
                        b = "Western";
                        break;
                    }

                case 6:
                    {
                        this.styleCode = "L";
                        b = "Sri Lankan";
                        break;
                    }
            }

            string mySql = "";
            string imageFilter = "";
            string borderType = "";
            bool bFrame = false;

            // bFrame is always false here.
            borderType = GlobalState.GetChartBorderType(b, bytStyle, chartMenu, bFrame);

            // The style name is quote-escaped, but it is used with LIKE, so % and _ in it still
            // act as wildcards.
            mySql = "select distinct BorderName from StyleMaster where Style Like '" + EscapeSql(Convert.ToString(GlobalState.ChartStyleName)) + "' and DisplayFlag>=" + GlobalState.MinDisplayFlag;
            // Convert.ToString turns a null or DBNull result into an empty string, which the check
            // below then replaces with "None", so a missing style row draws no border.
            this.borderName = Convert.ToString(DallaRa.DBModule.GetExecuteScalar(mySql, "LeoMaster", true));

            // A stored border name ending in ".png" selects an image border. The suffix is
            // stripped here and added back when the file path is built.
            if (borderName.EndsWith(".png"))
            {
                borderName = borderName.Replace(".png", "");
                imageFilter = ".png";
            }

            // An empty name or a "None" border type means no border image is drawn. Setting
            // imageFilter keeps this case out of the frame-design branch.
            if (this.borderName == "" || borderType == "None")
            {
                // With "None", the image branch below does nothing, so BorderCanvas keeps the null
                // background set below and ChartCanvas is not cleared.
                this.borderName = "None";
                imageFilter = ".png";
            }
            else if (borderType == "Circle")
            {
                // Circle borders are stored under the same name with a "Circle-" prefix.
                this.borderName = "Circle-" + this.borderName;
            }

            int I1;
            // After each removal the index is reset to -1, so the scan restarts from the first
            // child. Shifted children are not skipped, and only nested Canvas children survive.
            for (I1 = 0; I1 <= this.FrameCanvas.Children.Count - 1; I1++)
            {
                if (this.FrameCanvas.Children[I1].GetType() != typeof(System.Windows.Controls.Canvas))
                {
                    this.FrameCanvas.Children.RemoveAt(I1);
                    I1 = -1;
                }
            }

            // Both backgrounds are cleared before the new border is applied, so switching from an
            // image border to a frame border leaves no old image behind.
            this.FrameCanvas.Background = null;
            this.BorderCanvas.Background = null;

            // An image border becomes the canvas background. Only non-image names go through
            // SetFrameDesignName, which draws the frame from the FrameDesign table.
            if (imageFilter != "")
            {
                if (this.borderName != "None")
                {
                    string myImgPath = GlobalState.InstallFolder + "\\Database\\Images\\Charts\\ChartsBorder\\" + this.borderName + ".png";
                    // The chart canvas is emptied when an image border is applied; house lines and
                    // labels come back only when LayoutChart and RenderChart run again.
                    this.ChartCanvas.Children.Clear();
                    System.Windows.Media.ImageBrush myImageBrush = new System.Windows.Media.ImageBrush();
                    // The file must exist under the ChartsBorder folder with the stored name plus
                    // ".png", since the URI is built from those parts without any check.
                    myImageBrush.ImageSource = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(myImgPath));
                    this.BorderCanvas.Background = myImageBrush;
                }
            }
            else
            {
                // SetFrameDesignName draws into FrameCanvas and also overwrites designX to
                // designH. LayoutChart resets them from the chart design before any labels are
                // placed.
                this.SetFrameDesignName(this.borderName);
            }
        }

        /// <summary>
        /// Doubles single quotes so the value stays inside a quoted SQL literal. Null is returned
        /// as null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Removes the house-number labels (Uid 200) and planet labels (Uid 500). The South Indian
        /// degree list uses Uids 0 to 9 and is kept. Children with an empty Uid are skipped, and
        /// any non-numeric Uid makes Convert.ToInt32 throw.
        /// </summary>
        private void RemovePopulationLabels()
        {
            for (int i = 0; i < this.ChartCanvas.Children.Count; i++)
            {
                string uid = this.ChartCanvas.Children[i].Uid;
                // Shapes added by DrawChartDesign keep the default empty Uid, so the house grid
                // itself is never removed by this loop.
                if (uid != "")
                {
                    if (Convert.ToInt32(uid) > 100)
                    {
                        this.ChartCanvas.Children.RemoveAt(i);
                        // The restart at -1 is needed because RemoveAt shifts later children down
                        // one place.
                        i = -1;
                    }
                }
            }
        }

        public int GetChartShift()
        {
            return this.chartShift;
        }

        public void SetChartShift(int shift)
        {
            this.chartShift = shift;
        }

        /// <summary>
        /// Places ChartCanvas inside the border, sizes it from the border design, and passes the
        /// inner size to DrawChartDesign, which draws the house grid and then the house numbers. It
        /// needs styleCode and borderName from UpdateChartBorder, and HouseSigns from BuildChart or
        /// ShowAstroChart because the house-number pass reads it.
        /// </summary>
        internal void LayoutChart()
        {
            // The background is reset because an "Img-" design row may have set it on an earlier
            // draw, and a design without such a row should show none.
            this.ChartCanvas.Background = null;
            string styleName = "North Indian";
            if (this.styleCode == "S")
            {
                styleName = "South Indian";
            }
            else if (this.styleCode == "B")
            {
                styleName = "Bengali";
            }
            else if (this.styleCode == "O")
            {
                // LayoutChart maps styleCode back to the style name used as the design table key.
                // Unknown codes give North Indian.
                styleName = "Oriya";
            }
            else if (this.styleCode == "W")
            {
                styleName = "Western";
            }
            else if (this.styleCode == "L")
            {
                styleName = "Sri Lankan";
            }

            this.NSD = GlobalState.FontScheme;
            // LoadBorderDesign fills the shared GlobalState.BorderDesignTable read just below;
            // FillPopulation reads the same table again for the South Indian degree list.
            GlobalState.LoadBorderDesign(this.borderName);
            // Row 0 of the border table must exist, or this throws.
            DataRow border = GlobalState.BorderDesignTable.Rows[0];
            // Border design sizes are in design units. ratioX and ratioY map them to the control
            // size; for example ActW 250 over BorderW 500 gives 0.5.
            double borderW = Convert.ToDouble(border["BorderW"]);
            double borderH = Convert.ToDouble(border["BorderH"]);
            double ratioX = this.ActW / borderW;
            double ratioY = this.ActH / borderH;
            this.BorderCanvas.Width = this.ActW;
            this.BorderCanvas.Height = this.ActH;
            this.innerX = 0d;
            this.innerY = 0d;
            this.innerW = Convert.ToDouble(border["InnerW"]) * ratioX;
            this.innerH = Convert.ToDouble(border["InnerH"]) * ratioY;
            // Example: InnerX 20 with ratioX 0.5 places the chart area 10 pixels from the border's
            // left edge, and InnerY is treated the same way with ratioY.
            Canvas.SetTop(this.ChartCanvas, Convert.ToDouble(border["InnerY"]) * ratioY);
            Canvas.SetLeft(this.ChartCanvas, Convert.ToDouble(border["InnerX"]) * ratioX);
            this.ChartCanvas.Width = this.innerW;
            this.ChartCanvas.Height = this.innerH;
            // boxHeight is scaled by ManH, not ActH. The two only agree after SetChartHeight,
            // which sets both.
            double boxHeight = Convert.ToDouble(border["InnerH"]) * (this.ManH / borderH);
            this.DrawChartDesign(styleName, this.innerW, this.innerH, boxHeight);
        }

        /// <summary>
        /// Maps the colour names stored in design rows to theme colours in NSD, so NSD must be set
        /// before any shape is drawn; LayoutChart and SetFrameGeometry both set it first.
        /// </summary>
        private System.Windows.Media.Brush SetBrushStyle(string colorName)
        {
            // Unknown colour names fall back to black.
            System.Windows.Media.Brush brush = new SolidColorBrush(Colors.Black);
            if (colorName == "ChartLineColor1")
            {
                brush = new SolidColorBrush(this.NSD.ThemeColor52);
            }
            else if (colorName == "ChartLineColor2")
            {
                brush = new SolidColorBrush(this.NSD.ThemeColor53);
            }
            else if (colorName == "ChartLineColor3")
            {
                brush = new SolidColorBrush(this.NSD.ThemeColor54);
            }
            else if (colorName == "ChartLineColor4")
            {
                brush = new SolidColorBrush(this.NSD.ThemeColor55);
            }
            else if (colorName == "ChartLineColor5")
            {
                brush = new SolidColorBrush(this.NSD.ThemeColor56);
            }
            else if (colorName == "ChartFillColor1")
            {
                brush = new SolidColorBrush(this.NSD.ThemeColor57);
            }
            else if (colorName == "ChartFillColor2")
            {
                brush = new SolidColorBrush(this.NSD.ThemeColor58);
            }
            else if (colorName == "ChartFillColor3")
            {
                brush = new SolidColorBrush(this.NSD.ThemeColor59);
            }
            else if (colorName == "ChartFillColor4")
            {
                brush = new SolidColorBrush(this.NSD.ThemeColor60);
            }
            else if (colorName == "ChartBackColor")
            {
                brush = new SolidColorBrush(this.NSD.ThemeColor61);
            }
            return brush;
        }

        /// <summary>
        /// Rebuilds the chart lines and shapes from the design table for the given style. When the
        /// table is empty, the canvas keeps its previous children and no house numbers are drawn.
        /// </summary>
        private void DrawChartDesign(string styleName, double chartWidth, double chartHeight, double boxHeight)
        {
            bool bAngle = false;
            // LoadChartDesignTables fills the shared GlobalState.ChartDesignTable for this style
            // and menu, and the rows read below come from that table.
            GlobalState.LoadChartDesignTables(styleName, this.bytStyle, this.chartMenu, false, ref bAngle);
            DataTable design = GlobalState.ChartDesignTable;
            double scaleX = 1d;
            double scaleY = 1d;
            double rF = 1d;
            // designW and designH are stored for FillHouseNumbers and FillPopulation, which divide
            // by them. Those methods therefore rely on this method, or SetFrameGeometry, having
            // run first.
            if (design.Rows.Count > 0)
            {
                this.designX = Convert.ToDouble(design.Rows[0]["ChartX"]);
                this.designY = Convert.ToDouble(design.Rows[0]["ChartY"]);
                this.designW = Convert.ToDouble(design.Rows[0]["ChartW"]);
                this.designH = Convert.ToDouble(design.Rows[0]["ChartH"]);
                // The design is stretched to the inner box separately on each axis. Stroke widths
                // use the smaller of the two scales so lines do not thicken on the stretched axis.
                scaleX = this.innerW / this.designW;
                scaleY = this.innerH / this.designH;
                // Example: innerW 200 over designW 400 gives scaleX 0.5; with scaleY 0.4, rF is
                // 0.4, so a LineWidth of 2 is drawn 0.8 pixels thick.
                rF = scaleX;
                if (scaleX > scaleY)
                {
                    rF = scaleY;
                }
                // The canvas is cleared only once a design is known to exist. This also removes
                // every label from the previous draw, including the South Indian degree list.
                this.ChartCanvas.Children.Clear();

                for (int i = 0; i < design.Rows.Count; i++)
                {
                    DataRow row = design.Rows[i];
                    string objectName = row["ObjectName"].ToString();
                    // WPF rejects a Name that is not a valid identifier, so ObjectName and
                    // ObjectSeq must combine into one, such as line3.
                    string shapeName = objectName + row["ObjectSeq"].ToString();
                    double x1 = (Convert.ToDouble(row["X1"]) + this.innerX) * scaleX;
                    double x2 = (Convert.ToDouble(row["X2"]) + this.innerX) * scaleX;
                    double y1 = (Convert.ToDouble(row["Y1"]) + this.innerY) * scaleY;
                    double y2 = (Convert.ToDouble(row["Y2"]) + this.innerY) * scaleY;
                    // Width and height use the absolute difference, so a row may give its corners
                    // in either order; the left and top set below take the smaller coordinate on
                    // each axis.
                    double width = Math.Abs(Convert.ToDouble(row["X2"]) - Convert.ToDouble(row["X1"])) * scaleX;
                    double height = Math.Abs(Convert.ToDouble(row["Y2"]) - Convert.ToDouble(row["Y1"])) * scaleY;

                    if (objectName == "line")
                    {
                        this.MyLine = new System.Windows.Shapes.Line();
                        this.MyLine.Name = shapeName;
                        this.MyLine.Stroke = this.SetBrushStyle(row["LineColor"].ToString());
                        this.MyLine.StrokeThickness = Convert.ToDouble(row["LineWidth"].ToString()) * rF;
                        this.MyLine.StrokeDashArray = GlobalState.GetDashArray(row["LineStyle"].ToString());
                        this.MyLine.X1 = x1;
                        this.MyLine.Y1 = y1;
                        this.MyLine.X2 = x2;
                        this.MyLine.Y2 = y2;
                        this.ChartCanvas.Children.Add(this.MyLine);
                    }
                    else if (objectName == "Rect" || objectName == "FRect")
                    {
                        this.MyRect = new System.Windows.Shapes.Rectangle();
                        this.MyRect.Name = shapeName;
                        if (objectName == "FRect")
                        {
                            // Filled shapes use the line colour for both fill and stroke, so an
                            // FRect is a solid block of one colour.
                            this.MyRect.Fill = this.SetBrushStyle(row["LineColor"].ToString());
                        }
                        Canvas.SetLeft(this.MyRect, x1 < x2 ? x1 : x2);
                        Canvas.SetTop(this.MyRect, y1 < y2 ? y1 : y2);
                        this.MyRect.Stroke = this.SetBrushStyle(row["LineColor"].ToString());
                        this.MyRect.StrokeThickness = Convert.ToDouble(row["LineWidth"].ToString()) * rF;
                        this.MyRect.StrokeDashArray = GlobalState.GetDashArray(row["LineStyle"].ToString());
                        this.MyRect.Width = width;
                        this.MyRect.Height = height;
                        this.ChartCanvas.Children.Add(this.MyRect);
                    }
                    else if (objectName == "Circle" || objectName == "FCircle" || objectName == "Oval" || objectName == "FOval")
                    {
                        this.MyEllipse = new System.Windows.Shapes.Ellipse();
                        this.MyEllipse.Name = shapeName;
                        if (objectName == "FCircle" || objectName == "FOval")
                        {
                            this.MyEllipse.Fill = this.SetBrushStyle(row["LineColor"].ToString());
                        }
                        Canvas.SetLeft(this.MyEllipse, x1 < x2 ? x1 : x2);
                        Canvas.SetTop(this.MyEllipse, y1 < y2 ? y1 : y2);
                        this.MyEllipse.Stroke = this.SetBrushStyle(row["LineColor"].ToString());
                        this.MyEllipse.StrokeThickness = Convert.ToDouble(row["LineWidth"].ToString()) * rF;
                        this.MyEllipse.StrokeDashArray = GlobalState.GetDashArray(row["LineStyle"].ToString());
                        this.MyEllipse.Width = width;
                        // Circle and FCircle use the width for both sides, so they stay round even
                        // when the two scales differ.
                        this.MyEllipse.Height = (objectName == "Circle" || objectName == "FCircle") ? width : height;
                        this.ChartCanvas.Children.Add(this.MyEllipse);
                    }
                    else if (objectName == "Poly")
                    {
                        // Polygon holds four comma-separated design values: the two Bezier control
                        // points as x1,y1,x2,y2. Fewer than four values makes the indexing throw.
                        string[] strAry = row["Polygon"].ToString().Split(',');
                        double pX1 = (Convert.ToDouble(strAry[0]) + this.innerX) * scaleX;
                        double pX2 = (Convert.ToDouble(strAry[2]) + this.innerX) * scaleX;
                        double pY1 = (Convert.ToDouble(strAry[1]) + this.innerY) * scaleY;
                        double pY2 = (Convert.ToDouble(strAry[3]) + this.innerY) * scaleY;

                        this.MyPath = new System.Windows.Shapes.Path();
                        this.MyPath.Name = shapeName;
                        PathFigure myPathFigure = new PathFigure();
                        // The curve runs from (X1,Y1) to (X2,Y2) of the row; the Polygon values
                        // supply only the two control points between them.
                        myPathFigure.StartPoint = new Point(x1, y1);
                        BezierSegment myBezierSegment = new BezierSegment();
                        myBezierSegment.Point1 = new Point(pX1, pY1);
                        myBezierSegment.Point2 = new Point(pX2, pY2);
                        myBezierSegment.Point3 = new Point(x2, y2);
                        myPathFigure.Segments.Add(myBezierSegment);
                        PathGeometry myPathGeometry = new PathGeometry();
                        myPathGeometry.Figures.Add(myPathFigure);
                        this.MyPath.Stroke = this.SetBrushStyle(row["LineColor"].ToString());
                        this.MyPath.StrokeThickness = Convert.ToDouble(row["LineWidth"].ToString()) * rF;
                        this.MyPath.StrokeDashArray = GlobalState.GetDashArray(row["LineStyle"].ToString());
                        this.MyPath.Data = myPathGeometry;
                        this.ChartCanvas.Children.Add(this.MyPath);
                    }
                    else if (objectName.StartsWith("Img-"))
                    {
                        ImageBrush IB = new ImageBrush();
                        IB.ImageSource = new System.Windows.Media.Imaging.BitmapImage(new Uri(ImagePath + row["ImgName"].ToString()));
                        // An "Img-" row sets the chart background instead of adding a child, and a
                        // later "Img-" row replaces an earlier one.
                        this.ChartCanvas.Background = IB;
                    }
                }
                // House numbers are placed only when the design table has rows. The population
                // name comes from its first row.
                this.FillHouseNumbers(boxHeight, design.Rows[0]["PopulationName"].ToString());
            }
        }

        /// <summary>
        /// Sets populationCount to the number of entries sharing the current house's sign. Menus 70
        /// and above, other than 81 and 82, always use a fixed count of 2.
        /// </summary>
        private void CountHousePopulation()
        {
            this.populationCount = 0;
            if (this.chartMenu < 70 || this.chartMenu == 81 || this.chartMenu == 82)
            {
                // Menu 62 starts at index 1, so index 0 (the ascendant slot) is never counted.
                if (this.chartMenu == 62)
                {
                    this.planetIndex = 1;
                    while (this.planetIndex <= this.planetCount)
                    {
                        if (this.HouseSigns[this.planetIndex] == this.houseSign)
                        {
                            this.populationCount++;
                        }
                        this.planetIndex++;
                    }
                }
                else if (this.currentStyle == 2 || this.currentStyle == 3)
                {
                    // Styles 2 and 3 count from index 0, so slot 0, the first-house sign, adds one
                    // to the house that has that sign.
                    this.planetIndex = 0;
                    while (this.planetIndex <= this.planetCount)
                    {
                        if (this.HouseSigns[this.planetIndex] == this.houseSign)
                        {
                            this.populationCount++;
                        }
                        this.planetIndex++;
                    }
                }
                else
                {
                    this.planetIndex = 1;
                    while (this.planetIndex <= this.planetCount)
                    {
                        // This branch compares with currentSign rather than houseSign.
                        // AdvanceHouse keeps the two equal, so while the fill loops drive it the
                        // count is the same.
                        if (this.HouseSigns[this.planetIndex] == this.currentSign)
                        {
                            this.populationCount++;
                        }
                        this.planetIndex++;
                    }
                }
            }
            else
            {
                this.populationCount = 2;
            }
        }

        /// <summary>
        /// Both signs wrap from 12 back to 1; for example, sign 12 plus one gives 1.
        /// </summary>
        private void AdvanceHouse()
        {
            this.houseSign++;
            if (this.houseSign > 12)
            {
                this.houseSign -= 12;
            }
            this.startSign++;
            if (this.startSign > 12)
            {
                this.startSign -= 12;
            }
            this.currentSign = this.houseSign;
            // houseIndex is also the loop counter of both fill passes, so calling AdvanceHouse is
            // what ends their 12-house loops.
            this.houseIndex++;
        }

        /// <summary>
        /// Looks up the layout row set for a house, trying population counts from offset upward
        /// through at most 15 values, and returns the first non-empty set or an empty array. It
        /// overwrites planetIndex with the number of steps taken, so callers that loop on
        /// planetIndex must reset it afterwards.
        /// </summary>
        private DataRow[] SelectPopulation(object houseNo, int offset)
        {
            DataRow[] rows;
            int step = 0;
            do
            {
                // houseNo and the count are concatenated into a DataTable filter expression, so
                // they must be plain numbers for the expression to parse.
                rows = GlobalState.ChartPopulationTable.Select("HouseNo=" + houseNo + " and Population=" + (offset + step), "PopulationNo ASC");
                if (rows.Length != 0)
                {
                    break;
                }
                step++;
                // This exit fires only when houseNo is null and offset equals the current
                // population count. Otherwise the search runs through all 15 values.
                if (offset == this.populationCount && ReferenceEquals(houseNo, null))
                {
                    break;
                }
            }
            while (step < 15);
            this.planetIndex = step;
            return rows;
        }

        /// <summary>
        /// Places one number label per house for styles 1, 4 and 5, walking the 12 houses from the
        /// first-house sign. For each house it counts the entries in it, looks up the layout rows
        /// for that total, and puts the number at row 0, leaving rows 1 onward for the planet
        /// labels drawn later by FillPopulation. Each label's position is stored in HouseNoX.
        /// </summary>
        private void FillHouseNumbers(double boxHeight, string populationName)
        {
            int labelX = 0;
            int labelY = 0;
            double[] xy = null;
            string text;
            this.PopulationX = new int[13, 2];
            this.HouseNoX = new int[12, 2];
            this.houseIndex = 0;
            while (this.houseIndex < 13)
            {
                // ArrPlanetsShortName must hold at least 13 entries, or this copy throws.
                this.planetLabels[this.houseIndex] = this.ArrPlanetsShortName[this.houseIndex];
                this.houseIndex++;
            }
            this.currentStyle = this.bytStyle;
            DataRow[] rows;
            double textSize = 1d;
            double scaleX = this.innerW / this.designW;
            double scaleY = this.innerH / this.designH;
            // boxHeight becomes pixels per design unit of height; for example, a box height of 180
            // over a designH of 360 gives 0.5.
            boxHeight /= this.designH;
            double fontScale = scaleX;
            // fontScale is the smaller of the horizontal scale and the box height per design unit,
            // so text fits both ways.
            if (scaleX > boxHeight)
            {
                fontScale = boxHeight;
            }
            // originX and originY are overwritten with their scaled values, so every call applies
            // the scale on top of the previous result.
            this.originX = this.innerX + this.originX * scaleX;
            this.originY = this.innerY + this.originY * scaleY;
            // avgScale averages both axes; with scaleX 0.5 and scaleY 0.7 it is 0.6, and text
            // sizes are multiplied by it.
            double avgScale = (scaleX + scaleY) / 2d;
            // A house that finds layout rows replaces this size with one based on its row, and a
            // house without rows keeps whatever size is current at that point.
            this.intPop = (int)this.StdRes.TextSize10;
            // Languages 0 and 11 keep the full text size. All other languages start 5 points
            // smaller and later get 85 percent of the computed size.
            if (this.LoadLng != 0 && this.LoadLng != 11)
            {
                this.intPop = (int)(this.StdRes.TextSize10 - 5d);
            }
            this.intPop += this.chartShift;
            // Example: a TextSize10 of 14 in language 2 gives 9, plus a shift of 1 is 10, and an
            // average scale of 0.6 gives 6.
            this.intPop = (int)(this.intPop * avgScale);
            // HouseSigns[0] holds the sign of the entry chosen by LoadPlanetSeq. It is the sign of
            // the first house, and the others follow in order.
            this.currentSign = this.HouseSigns[0];
            this.houseSign = this.currentSign;
            this.slotIndex = 0;
            this.startSign = this.houseStartSigns[1];
            this.houseIndex = 0;
            while (this.houseIndex < 12)
            {
                // CountHousePopulation reads houseSign, currentSign, planetCount and HouseSigns,
                // so planetCount must already be set, either by LoadInput or by an earlier
                // FillPopulation.
                this.CountHousePopulation();
                // planetIndex is reused as the offset added to the count while searching for
                // layout rows, so it is reset before each house's search.
                this.planetIndex = 0;
                // Only styles 1, 4 and 5 (North Indian, Oriya, Western) label houses with sign
                // numbers. The other layouts have fixed sign positions and get no house numbers.
                if (this.currentStyle == 1 || this.currentStyle == 4 || this.currentStyle == 5)
                {
                    // One extra slot is counted for the house number itself. Layout rows are keyed
                    // by the total number of items in the house, and if no row matches, larger
                    // counts are tried.
                    this.populationCount++;
                    do
                    {
                        // Example: a house holding two entries gives a count of 3 with the number;
                        // if no rows have Population 3, counts 4, 5 and so on are tried, up to 17.
                        rows = GlobalState.ChartPopulationTable.Select("HouseNo=" + (this.houseIndex + 1) + " and Population=" + (this.populationCount + this.planetIndex), "PopulationNo ASC");
                        if (rows.Length != 0)
                        {
                            break;
                        }
                        this.planetIndex++;
                    }
                    while (this.planetIndex < 15);
                    // Signs run 1..12, so index 0 of the label array is sign 1.
                    text = this.arrHouseNumber[this.currentSign - 1];
                    labelX = 0;
                    labelY = 0;
                    if (rows.Length > 0)
                    {
                        textSize = Convert.ToDouble(rows[0]["FontSize"]) / 10d * fontScale;
                        // The row's FontSize is added to the theme size minus
                        // GlobalState.BitFieldWidth plus the shift, then scaled. Example: FontSize
                        // 10, theme size 14, BitFieldWidth 4 and shift 0 at scale 0.6 give 12.
                        this.intPop = Convert.ToInt32((Convert.ToInt32(rows[0]["FontSize"]) + (this.StdRes.TextSize10 - GlobalState.BitFieldWidth + this.chartShift)) * avgScale);
                        if (this.LoadLng != 0 && this.LoadLng != 11)
                        {
                            this.intPop = (int)(this.intPop * 0.85);
                        }
                        xy = this.GetXYaxis(Convert.ToInt32(rows[0]["X"]), Convert.ToInt32(rows[0]["Y"]), rows[0]["Align"].ToString(), textSize, text.Length, this.originX, this.originY, scaleX, scaleY, Convert.ToDouble(rows[0]["Width"]));
                        // Convert.ToInt32 rounds to the nearest whole pixel, sending halves to the
                        // even neighbour.
                        labelX = Convert.ToInt32(xy[0]);
                        labelY = Convert.ToInt32(xy[1]);
                    }
                    this.HouseNoX[this.houseIndex, 0] = labelX;
                    this.HouseNoX[this.houseIndex, 1] = labelY;
                    TextBlock label = new TextBlock();
                    label.Uid = "200";
                    label.Text = this.arrHouseNumber[this.currentSign - 1];
                    // ColorRampB is indexed by sign minus 1, so each sign number keeps its own
                    // colour in every layout; it must hold 12 colours.
                    label.Foreground = new SolidColorBrush(this.NSD.ColorRampB[this.currentSign - 1]);
                    label.FontFamily = this.StdRes.TextFamily25;
                    label.FontSize = (double)this.intPop;
                    if (rows.Length > 0)
                    {
                        // AlignTextBlock may give the label a fixed width and height from the row,
                        // so its left and top mark the corner of that box and the text is aligned
                        // within it.
                        this.AlignTextBlock(rows[0]["Align"].ToString(), scaleX, scaleY, Convert.ToDouble(rows[0]["Width"]), Convert.ToDouble(rows[0]["Height"]), Convert.ToInt32(rows[0]["Angle"]), ref label);
                    }
                    else
                    {
                        label.TextAlignment = TextAlignment.Center;
                    }
                    Canvas.SetLeft(label, (double)labelX);
                    Canvas.SetTop(label, (double)labelY);
                    this.ChartCanvas.Children.Add(label);
                }
                // The advance runs for every style, so the sign and house cursors stay in step
                // even where no number is drawn.
                this.AdvanceHouse();
            }
        }

        /// <summary>
        /// Places a label for each entry in the house that holds its sign, after first drawing the
        /// South Indian degree list when that style and menu 0 are active. Styles 1, 4 and 5
        /// reserve row 0 for the house number, style 6 starts at row 0 and adds the first-house
        /// sign name in the house 13 cell, and any other style keys rows by sign. Each label's
        /// position is stored in PopulationX.
        /// </summary>
        private void FillPopulation(double boxHeight, string populationName)
        {
            DataRow[] rows;
            double scaleX = this.innerW / this.designW;
            double scaleY = this.innerH / this.designH;
            boxHeight /= this.designH;
            double fontScale = scaleX;
            if (scaleX > boxHeight)
            {
                fontScale = boxHeight;
            }
            this.originX = this.innerX + this.originX * scaleX;
            this.originY = this.innerY + this.originY * scaleY;
            // LoadDegreeTexts may reload language resources in refresh mode 1, so it runs before
            // the labels are copied from ArrPlanetsShortName below.
            this.LoadDegreeTexts();
            string prefix = "";
            int labelX = 0;
            int labelY = 0;
            double[] xy = null;
            string text = "";
            double textSize = 1d;
            this.PopulationX = new int[13, 2];
            this.HouseNoX = new int[12, 2];
            double avgScale = (scaleX + scaleY) / 2d;
            // planetSize starts from the theme size without any layout row; each branch replaces
            // it with a row-based size when a row matches.
            double planetSize = this.StdRes.TextSize10 - GlobalState.BitFieldWidth + this.chartShift;
            this.intPop = (int)this.StdRes.TextSize10;
            if (this.LoadLng != 0 && this.LoadLng != 11)
            {
                this.intPop = (int)(this.StdRes.TextSize10 - 5d);
            }
            this.intPop += this.chartShift;
            // The degree list starts from TextSize07 plus the shift and is later scaled by the
            // smaller border ratio, not by avgScale.
            double degreeSize = this.StdRes.TextSize07 + this.chartShift;
            this.intPop = (int)(this.intPop * avgScale);
            planetSize = (int)(planetSize * avgScale);
            // The first matching rule wins: package type 3 gives 10 entries even when OptUNP is
            // set, then menu 81 or OptUNP gives 12, then menu 82 gives 10, and otherwise 9.
            if (DallaRa.GlobalFunction.gPackageType == 3)
            {
                this.planetCount = 10;
            }
            else if (this.chartMenu == 81 || DallaRa.GlobalFunction.OptUNP)
            {
                this.planetCount = 12;
            }
            else if (this.chartMenu == 82)
            {
                this.planetCount = 10;
            }
            else
            {
                this.planetCount = 9;
            }
            this.houseIndex = 0;
            while (this.houseIndex < 13)
            {
                this.planetLabels[this.houseIndex] = this.ArrPlanetsShortName[this.houseIndex];
                this.houseIndex++;
            }
            this.currentStyle = this.bytStyle;
            TextBlock label;
            Run run;

            // South Indian style: degree list in the centre of the chart
            if (this.currentStyle == 2 && this.chartMenu == 0)
            {
                DataRow border = GlobalState.BorderDesignTable.Rows[0];
                double borderW = Convert.ToDouble(border["BorderW"]);
                double borderH = Convert.ToDouble(border["BorderH"]);
                double ratioX = this.ActW / borderW;
                double ratioY = this.ActH / borderH;
                // planetIndex and slotIndex are borrowed here as the x and y pixel positions of
                // the list. Example: InnerW 400 at ratioX 0.5 gives a first column at x 55, a
                // quarter of the width plus 10 design units.
                this.planetIndex = Convert.ToInt32((Convert.ToDouble(border["InnerW"]) / 4d + 10d) * ratioX);
                this.slotIndex = Convert.ToInt32((Convert.ToDouble(border["InnerH"]) / 4d + 15d) * ratioY);
                double minRatio = ratioX;
                if (ratioX > ratioY)
                {
                    minRatio = ratioY;
                }
                // The smaller ratio keeps the list within both axes; example: size 10 with ratios
                // 0.5 and 0.4 gives 4.
                degreeSize = (int)(degreeSize * minRatio);
                this.houseIndex = 0;
                // Ten entries, indexes 0 to 9, are listed in two columns of five, so ColorRampA
                // must have at least 10 colours.
                while (this.houseIndex < 10)
                {
                    this.currentDegreeText = this.degreeTexts[this.houseIndex];
                    label = new TextBlock();
                    run = new Run();
                    run.FontFamily = this.StdRes.TextFamily10;
                    run.Text = this.planetLabels[this.houseIndex];
                    run.FontSize = degreeSize;
                    run.Foreground = new SolidColorBrush(this.NSD.ColorRampA[this.houseIndex]);
                    label.Inlines.Add(run);
                    run = new Run();
                    run.FontFamily = this.StdRes.TextFamily25;
                    run.Text = " " + this.degreeTexts[this.houseIndex];
                    if (this.LoadLng != 0 && this.LoadLng != 11)
                    {
                        // Other languages shrink the degree text by 4 scaled points; example: size
                        // 12 at ratio 0.5 gives 10.
                        run.FontSize = degreeSize - 4d * minRatio;
                    }
                    else
                    {
                        run.FontSize = degreeSize;
                    }
                    run.Foreground = new SolidColorBrush(this.NSD.ColorRampA[this.houseIndex]);
                    label.Inlines.Add(run);
                    // Uid values 0..9 keep these labels out of RemovePopulationLabels, which only
                    // removes Uids above 100.
                    label.Uid = this.houseIndex.ToString();
                    label.TextAlignment = TextAlignment.Center;
                    Canvas.SetLeft(label, (double)this.planetIndex);
                    Canvas.SetTop(label, (double)this.slotIndex);
                    this.ChartCanvas.Children.Add(label);
                    // Each row moves down 20 design units scaled to the control height.
                    this.slotIndex += Convert.ToInt32(20d * ratioY);
                    // After the fifth entry (index 4), drawing restarts at the top of a second
                    // column placed past the middle.
                    if (this.houseIndex == 4)
                    {
                        // Example: InnerW 400 at ratioX 0.5 puts the second column at x 104, half
                        // the width plus 8 design units.
                        this.planetIndex = Convert.ToInt32((Convert.ToDouble(border["InnerW"]) / 2d + 8d) * ratioX);
                        this.slotIndex = Convert.ToInt32((Convert.ToDouble(border["InnerH"]) / 4d + 15d) * ratioY);
                    }
                    this.houseIndex++;
                }
            }

            // The cursors are reset to the same start as in FillHouseNumbers, so both passes walk
            // the same 12 houses in the same order and each house's planets pair with its number.
            this.currentSign = this.HouseSigns[0];
            this.houseSign = this.currentSign;
            this.slotIndex = 0;
            this.startSign = this.houseStartSigns[1];
            this.houseIndex = 0;
            while (this.houseIndex < 12)
            {
                this.CountHousePopulation();
                this.planetIndex = 0;
                if (this.currentStyle == 1 || this.currentStyle == 4 || this.currentStyle == 5)
                {
                    // The same extra count as in FillHouseNumbers is added, so both passes pick
                    // the same row set for a house.
                    this.populationCount++;
                    do
                    {
                        rows = GlobalState.ChartPopulationTable.Select("HouseNo=" + (this.houseIndex + 1) + " and Population=" + (this.populationCount + this.planetIndex), "PopulationNo ASC");
                        if (rows.Length != 0)
                        {
                            break;
                        }
                        this.planetIndex++;
                    }
                    while (this.planetIndex < 15);
                    // For other menus, CountHousePopulation gave a fixed 2, and only the row
                    // search above runs; no planet labels are drawn in this style.
                    if (this.chartMenu < 70 || this.chartMenu == 81 || this.chartMenu == 82)
                    {
                        this.slotIndex = 0;
                        // Entries 1 to planetCount are placed; slot 0, the first-house sign, is
                        // not drawn in this style.
                        this.planetIndex = 1;
                        while (this.planetIndex <= this.planetCount)
                        {
                            if (this.HouseSigns[this.planetIndex] == this.houseSign)
                            {
                                this.slotIndex++;
                                text = prefix + this.planetLabels[this.planetIndex];
                                labelX = 0;
                                labelY = 0;
                                // Slot row 0 belongs to the house number, and slotIndex is raised
                                // before use, so planets use rows 1 onward. A single-row layout
                                // leaves planets at (0,0).
                                if (rows.Length > 1)
                                {
                                    // Row slotIndex must exist, so the matched row set needs one
                                    // row per entry after row 0.
                                    DataRow slot = rows[this.slotIndex];
                                    textSize = Convert.ToDouble(slot["FontSize"]) / 10d * fontScale;
                                    // This branch scales by avgScale, while the style 6 branch and
                                    // the other-style branch scale by fontScale, so the same
                                    // FontSize can give different sizes in different styles.
                                    planetSize = (Convert.ToInt32(slot["FontSize"]) + (this.StdRes.TextSize10 - GlobalState.BitFieldWidth + this.chartShift)) * avgScale;
                                    this.intPop = Convert.ToInt32((Convert.ToInt32(slot["FontSize"]) + (this.StdRes.TextSize10 - GlobalState.BitFieldWidth + this.chartShift)) * avgScale);
                                    if (this.LoadLng != 0 && this.LoadLng != 11)
                                    {
                                        this.intPop = (int)(this.intPop * 0.85);
                                    }
                                    xy = this.GetXYaxis(Convert.ToInt32(slot["X"]), Convert.ToInt32(slot["Y"]), slot["Align"].ToString(), textSize, text.Length, this.originX, this.originY, scaleX, scaleY, Convert.ToDouble(slot["Width"]));
                                    labelX = Convert.ToInt32(xy[0]);
                                    labelY = Convert.ToInt32(xy[1]);
                                }
                                this.PopulationX[this.planetIndex, 0] = labelX;
                                this.PopulationX[this.planetIndex, 1] = labelY;
                                label = new TextBlock();
                                label.Uid = "500";
                                run = new Run(this.planetLabels[this.planetIndex]);
                                run.FontSize = planetSize;
                                run.FontFamily = this.StdRes.TextFamily10;
                                label.Inlines.Add(run);
                                if (rows.Length > 0)
                                {
                                    DataRow slot = rows[this.slotIndex];
                                    this.AlignTextBlock(slot["Align"].ToString(), scaleX, scaleY, Convert.ToDouble(slot["Width"]), Convert.ToDouble(slot["Height"]), Convert.ToInt32(slot["Angle"]), ref label);
                                }
                                else
                                {
                                    label.TextAlignment = TextAlignment.Center;
                                }
                                // Colour comes from ColorRampA by entry index, so the ramp needs a
                                // colour for each index up to planetCount, 12 at most.
                                label.Foreground = new SolidColorBrush(this.NSD.ColorRampA[this.planetIndex]);
                                Canvas.SetLeft(label, (double)labelX);
                                Canvas.SetTop(label, (double)labelY);
                                this.ChartCanvas.Children.Add(label);
                            }
                            this.planetIndex++;
                        }
                    }
                }
                else if (this.currentStyle == 6)
                {
                    // Style 6 does not reserve a house-number slot. Planets start at slot row 0,
                    // and slotIndex is raised after each label.
                    do
                    {
                        // Without the extra count, a house with two entries looks for Population 2
                        // first.
                        rows = GlobalState.ChartPopulationTable.Select("HouseNo=" + (this.houseIndex + 1) + " and Population=" + (this.populationCount + this.planetIndex), "PopulationNo ASC");
                        if (rows.Length != 0)
                        {
                            break;
                        }
                        this.planetIndex++;
                    }
                    while (this.planetIndex < 15);
                    if (this.chartMenu < 70 || this.chartMenu == 81 || this.chartMenu == 82)
                    {
                        this.slotIndex = 0;
                        this.planetIndex = 1;
                        while (this.planetIndex <= this.planetCount)
                        {
                            if (this.HouseSigns[this.planetIndex] == this.houseSign)
                            {
                                text = this.planetLabels[this.planetIndex];
                                labelX = 0;
                                labelY = 0;
                                if (rows.Length > 0)
                                {
                                    DataRow slot = rows[this.slotIndex];
                                    textSize = Convert.ToDouble(slot["FontSize"]) / 10d * fontScale;
                                    planetSize = (Convert.ToInt32(slot["FontSize"]) + (this.StdRes.TextSize10 - GlobalState.BitFieldWidth + this.chartShift)) * fontScale;
                                    this.intPop = Convert.ToInt32((Convert.ToInt32(slot["FontSize"]) + (this.StdRes.TextSize10 - GlobalState.BitFieldWidth + this.chartShift)) * fontScale);
                                    if (this.LoadLng != 0 && this.LoadLng != 11)
                                    {
                                        this.intPop = (int)(this.intPop * 0.85);
                                    }
                                    xy = this.GetXYaxis(Convert.ToInt32(slot["X"]), Convert.ToInt32(slot["Y"]), slot["Align"].ToString(), textSize, text.Length, this.originX, this.originY, scaleX, scaleY, Convert.ToDouble(slot["Width"]));
                                    labelX = Convert.ToInt32(xy[0]);
                                    labelY = Convert.ToInt32(xy[1]);
                                }
                                this.PopulationX[this.planetIndex, 0] = labelX;
                                this.PopulationX[this.planetIndex, 1] = labelY;
                                label = new TextBlock();
                                label.Uid = "500";
                                run = new Run(this.planetLabels[this.planetIndex]);
                                run.FontSize = planetSize;
                                run.FontFamily = this.StdRes.TextFamily10;
                                label.Inlines.Add(run);
                                if (rows.Length > 0)
                                {
                                    DataRow slot = rows[this.slotIndex];
                                    this.AlignTextBlock(slot["Align"].ToString(), scaleX, scaleY, Convert.ToDouble(slot["Width"]), Convert.ToDouble(slot["Height"]), Convert.ToInt32(slot["Angle"]), ref label);
                                }
                                else
                                {
                                    label.TextAlignment = TextAlignment.Center;
                                }
                                label.Foreground = new SolidColorBrush(this.NSD.ColorRampA[this.planetIndex]);
                                Canvas.SetLeft(label, (double)labelX);
                                Canvas.SetTop(label, (double)labelY);
                                this.ChartCanvas.Children.Add(label);
                                this.slotIndex++;
                            }
                            this.planetIndex++;
                        }
                    }
                    // ascendant sign name in the extra cell of the last house
                    if (this.houseIndex + 1 == 12)
                    {
                        // House 13 is a cell outside the twelve houses; the search starts at a
                        // count of 1 because the cell holds one label.
                        this.populationCount = 1;
                        this.planetIndex = 0;
                        do
                        {
                            rows = GlobalState.ChartPopulationTable.Select("HouseNo=13 and Population=" + (this.populationCount + this.planetIndex), "PopulationNo ASC");
                            if (rows.Length != 0)
                            {
                                break;
                            }
                            this.planetIndex++;
                        }
                        while (this.planetIndex < 15);
                        // HouseSigns[0] must be 1 to 12 here, since the name is read at sign minus
                        // 1.
                        text = this.ArrRasiName[this.HouseSigns[0] - 1];
                        labelX = 0;
                        labelY = 0;
                        if (rows.Length > 0)
                        {
                            textSize = Convert.ToDouble(rows[0]["FontSize"]) / 10d * fontScale;
                            planetSize = (Convert.ToInt32(rows[0]["FontSize"]) + (this.StdRes.TextSize10 - GlobalState.BitFieldWidth + this.chartShift)) * fontScale;
                            xy = this.GetXYaxis(Convert.ToInt32(rows[0]["X"]), Convert.ToInt32(rows[0]["Y"]), rows[0]["Align"].ToString(), textSize, text.Length, this.originX, this.originY, scaleX, scaleY, Convert.ToDouble(rows[0]["Width"]));
                            labelX = Convert.ToInt32(xy[0]);
                            labelY = Convert.ToInt32(xy[1]);
                        }
                        // The extra cell's position is stored in HouseNoX under house index 11,
                        // the last house.
                        this.HouseNoX[this.houseIndex, 0] = labelX;
                        this.HouseNoX[this.houseIndex, 1] = labelY;
                        label = new TextBlock();
                        label.Uid = "500";
                        label.Text = text;
                        if (rows.Length > 0)
                        {
                            this.AlignTextBlock(rows[0]["Align"].ToString(), scaleX, scaleY, Convert.ToDouble(rows[0]["Width"]), Convert.ToDouble(rows[0]["Height"]), Convert.ToInt32(rows[0]["Angle"]), ref label);
                        }
                        else
                        {
                            label.TextAlignment = TextAlignment.Center;
                        }
                        label.Foreground = new SolidColorBrush(this.NSD.ColorRampB[this.currentSign - 1]);
                        label.FontFamily = this.StdRes.TextFamily10;
                        label.FontSize = planetSize;
                        Canvas.SetLeft(label, (double)labelX);
                        Canvas.SetTop(label, (double)labelY);
                        this.ChartCanvas.Children.Add(label);
                    }
                }
                else
                {
                    // Styles 2 and 3, and any style value outside 1 to 6, are handled here.
                    this.planetIndex = 0;
                    if (this.chartMenu < 70 || this.chartMenu == 81 || this.chartMenu == 82)
                    {
                        this.slotIndex = 0;
                        // offset is a local here, so planetIndex stays free for the entry loop
                        // below.
                        int offset = 0;
                        do
                        {
                            // In styles 2 and 3 the layout table is keyed by sign, not house
                            // order, because those charts have fixed sign positions.
                            rows = GlobalState.ChartPopulationTable.Select("HouseNo=" + this.houseSign + " and Population=" + (this.populationCount + offset), "PopulationNo ASC");
                            if (rows.Length != 0)
                            {
                                break;
                            }
                            offset++;
                        }
                        while (offset < 15);
                        this.planetIndex = 0;
                        // Index 0 takes part in this branch, so the first-house slot is drawn as
                        // an entry label in the house holding its sign.
                        while (this.planetIndex <= this.planetCount)
                        {
                            // Menu 62 skips index 0, matching CountHousePopulation for that menu.
                            if (this.chartMenu == 62 && this.planetIndex == 0)
                            {
                                // After the skip, index 1 is tested in the same pass, so no entry
                                // is missed.
                                this.planetIndex++;
                            }
                            if (this.HouseSigns[this.planetIndex] == this.houseSign)
                            {
                                text = prefix + this.planetLabels[this.planetIndex];
                                labelX = 0;
                                labelY = 0;
                                if (rows.Length > 0)
                                {
                                    DataRow slot = rows[this.slotIndex];
                                    textSize = Convert.ToDouble(slot["FontSize"]) / 10d * fontScale;
                                    planetSize = (Convert.ToInt32(slot["FontSize"]) + (this.StdRes.TextSize10 - GlobalState.BitFieldWidth + this.chartShift)) * fontScale;
                                    this.intPop = Convert.ToInt32((Convert.ToInt32(slot["FontSize"]) + (this.StdRes.TextSize10 - GlobalState.BitFieldWidth + this.chartShift)) * fontScale);
                                    if (this.LoadLng != 0 && this.LoadLng != 11)
                                    {
                                        this.intPop = (int)(this.intPop * 0.85);
                                    }
                                    xy = this.GetXYaxis(Convert.ToInt32(slot["X"]), Convert.ToInt32(slot["Y"]), slot["Align"].ToString(), textSize, text.Length, this.originX, this.originY, scaleX, scaleY, Convert.ToDouble(slot["Width"]));
                                    labelX = Convert.ToInt32(xy[0]);
                                    labelY = Convert.ToInt32(xy[1]);
                                }
                                this.PopulationX[this.planetIndex, 0] = labelX;
                                this.PopulationX[this.planetIndex, 1] = labelY;
                                label = new TextBlock();
                                label.Uid = "500";
                                run = new Run(prefix);
                                // The prefix run is 3 points below the planet text and centred on
                                // its baseline.
                                run.FontSize = (double)(this.intPop - 3);
                                run.BaselineAlignment = BaselineAlignment.Center;
                                run.FontFamily = this.StdRes.TextFamily25;
                                label.Inlines.Add(run);
                                run = new Run(this.planetLabels[this.planetIndex]);
                                run.FontSize = planetSize;
                                run.FontFamily = this.StdRes.TextFamily10;
                                label.Inlines.Add(run);
                                if (rows.Length > 0)
                                {
                                    DataRow slot = rows[this.slotIndex];
                                    this.AlignTextBlock(slot["Align"].ToString(), scaleX, scaleY, Convert.ToDouble(slot["Width"]), Convert.ToDouble(slot["Height"]), Convert.ToInt32(slot["Angle"]), ref label);
                                }
                                else
                                {
                                    label.TextAlignment = TextAlignment.Center;
                                }
                                label.Foreground = new SolidColorBrush(this.NSD.ColorRampA[this.planetIndex]);
                                Canvas.SetLeft(label, (double)labelX);
                                Canvas.SetTop(label, (double)labelY);
                                this.ChartCanvas.Children.Add(label);
                                this.slotIndex++;
                            }
                            this.planetIndex++;
                        }
                    }
                }
                this.AdvanceHouse();
            }
        }

        /// <summary>
        /// Loads the border and design tables again and recomputes the inner size, but does not
        /// reposition ChartCanvas. It depends on LayoutChart having placed the canvas before it
        /// runs.
        /// </summary>
        internal void RenderChart()
        {
            string styleName = "North Indian";
            if (this.styleCode == "S")
            {
                styleName = "South Indian";
            }
            else if (this.styleCode == "B")
            {
                styleName = "Bengali";
            }
            else if (this.styleCode == "O")
            {
                styleName = "Oriya";
            }
            else if (this.styleCode == "W")
            {
                styleName = "Western";
            }
            else if (this.styleCode == "L")
            {
                styleName = "Sri Lankan";
            }

            this.NSD = GlobalState.FontScheme;
            GlobalState.LoadBorderDesign(this.borderName);
            DataRow border = GlobalState.BorderDesignTable.Rows[0];
            double borderW = Convert.ToDouble(border["BorderW"]);
            double borderH = Convert.ToDouble(border["BorderH"]);
            double ratioX = this.ActW / borderW;
            double ratioY = this.ActH / borderH;
            // innerW and innerH are recomputed from the border and the current ActW and ActH, so
            // FillPopulation scales labels to the control's present size.
            this.innerX = 0d;
            this.innerY = 0d;
            this.innerW = Convert.ToDouble(border["InnerW"]) * ratioX;
            this.innerH = Convert.ToDouble(border["InnerH"]) * ratioY;
            double boxHeight = Convert.ToDouble(border["InnerH"]) * (this.ManH / borderH);
            bool bAngle = false;
            GlobalState.LoadChartDesignTables(styleName, this.bytStyle, this.chartMenu, false, ref bAngle);
            // Row 0 of the chart design table must exist here; unlike DrawChartDesign, this path
            // does not check.
            this.FillPopulation(boxHeight, GlobalState.ChartDesignTable.Rows[0]["PopulationName"].ToString());
        }

        private void LoadDegreeTexts()
        {
            // With refresh mode 1, language resources are reloaded on each redraw, so language
            // changes show without SetLanguageId.
            if (this.LoadWnd == 1)
            {
                this.LngResChg();
            }
            // PLanetDegree must have at most 13 entries to fit degreeTexts; indexes it does not
            // reach stay null.
            CalculationHelpers helper = new CalculationHelpers();
            this.degreeTexts = new string[13];
            // Each degree is reduced to its position within a 30-degree sign before formatting;
            // for example, 75.5 becomes 15.5. Index 0 is then overwritten with ActiveSet degree 0,
            // so ActiveSet must be set when this runs.
            for (int i = 0; i < this.PLanetDegree.Length; i++)
            {
                helper.FormatDegreeMinute(CalculationHelpers.FloorRemainder(this.PLanetDegree[i], 30d), out this.degreeTexts[i]);
            }
            helper.FormatDegreeMinute(CalculationHelpers.FloorRemainder(DallaRa.GlobalFunction.ActiveSet.PlanetDegree[0], 30d), out this.degreeTexts[0]);
            this.NSD = GlobalState.FontScheme;
        }

        /// <summary>
        /// Computes house signs through DallaRa.LeoChart for the current menu and draws the grid
        /// and house numbers; planet labels are added later by RecalculateChart.
        /// </summary>
        public void BuildChart()
        {
            // ShowChart reads the shared ActiveSet, so the control's own set is installed when no
            // set is active.
            if (DallaRa.GlobalFunction.ActiveSet == null)
            {
                DallaRa.GlobalFunction.ActiveSet = this.PlanetSet;
            }
            DallaRa.LeoChart LC = new DallaRa.LeoChart();
            // ShowChart replaces HouseSigns, HouseNakshatras and houseStartSigns with new arrays,
            // so earlier references to them go stale.
            LC.ShowChart(this.chartMenu, out this.HouseSigns, out this.HouseNakshatras, out this.houseStartSigns);
            if (this.LoadWnd == 1)
            {
                this.LngResChg();
            }
            this.NSD = GlobalState.FontScheme;
            // Slot 0 is replaced with the sign of the entry selected by LoadPlanetSeq, and that
            // becomes the first house in layout.
            this.HouseSigns[0] = this.HouseSigns[this.LoadPlanetSeq];
            this.LayoutChart();
        }

        /// <summary>
        /// Converts the current degrees to signs for entries 1 to 12 and redraws the grid, house
        /// numbers and planet labels. PLanetDegree needs at least 13 values, and HouseSigns must
        /// come from an earlier BuildChart or ShowAstroChart.
        /// </summary>
        public void RecalculateChart()
        {
            for (byte pN = 1; pN < 13; pN++)
            {
                // Sign = floor(degree / 30) + 1, so 75.5 degrees gives sign 3. Index 0 is left
                // alone so the chosen first-house sign survives.
                this.HouseSigns[pN] = (byte)(Math.Floor(this.PLanetDegree[pN] / 30d) + 1d);
            }
            // Old labels are removed before layout. LayoutChart clears the canvas only when a
            // design exists.
            this.RemovePopulationLabels();
            this.LayoutChart();
            // RenderChart runs after LayoutChart because it relies on the ChartCanvas placement,
            // designW and designH and the house-number pass done there.
            this.RenderChart();
            // The shared ActiveSet is cleared after each render. Any later call that needs it must
            // install a set first.
            DallaRa.GlobalFunction.ActiveSet = null;
        }

        public string GetDateText()
        {
            return this.MyTransit.cDOB.DateToStr();
        }

        /// <summary>
        /// The text is parsed into cDOB in place; nothing is redrawn until a recalculation method
        /// runs.
        /// </summary>
        public void SetDateText(string dt)
        {
            this.strForm = dt;
            this.MyTransit.cDOB.StrToDtType(this.strForm);
        }

        public string GetTimeText()
        {
            return this.MyTransit.cTOB.TimeToStrFull();
        }

        /// <summary>
        /// Parsed into cTOB in place; as with SetDateText, a recalculation method must run to
        /// redraw.
        /// </summary>
        public void SetTimeText(string tm)
        {
            this.strForm = tm;
            this.MyTransit.cTOB.StrToTmType(this.strForm);
        }

        public void ReapplyAdjustment()
        {
            // The shared set is cleared, the control's set installed and its calc flag reset
            // before degrees are read, and the shared set is cleared again afterwards.
            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet = this.PlanetSet;
            DallaRa.GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
            this.ApplyAdjustment();
            this.RecalculateChart();
            DallaRa.GlobalFunction.ActiveSet = null;
        }

        /// <summary>
        /// Discards any stepped time and redraws the transit for the present moment.
        /// </summary>
        public void ResetToCurrentTime()
        {
            this.MyTransit.SetCurrentDateTime();
            this.RecalculateTransit();
        }

        /// <summary>
        /// The same sequence as ReapplyAdjustment, without moving the time first.
        /// </summary>
        public void RecalculateTransit()
        {
            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet = this.PlanetSet;
            DallaRa.GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
            this.UpdateTransitDegrees();
            this.RecalculateChart();
            DallaRa.GlobalFunction.ActiveSet = null;
        }

        /// <summary>
        /// Like ResetToCurrentTime, but redraws through the astronomy path of RecalculateAstro.
        /// </summary>
        public void ResetToCurrentAstro()
        {
            this.MyTransit.SetCurrentDateTime();
            this.RecalculateAstro();
        }

        /// <summary>
        /// The transit date and time become the set's birth data before the astronomy data is
        /// recomputed from it.
        /// </summary>
        public void RecalculateAstro()
        {
            this.PlanetSet.DOB = this.MyTransit.cDOB;
            this.PlanetSet.TOB = this.MyTransit.cTOB;
            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet = this.PlanetSet;
            DallaRa.GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
            DallaRa.Astronomy ABC1 = new DallaRa.Astronomy();
            // SetAstroData works on the installed ActiveSet, which is why PlanetSet is installed
            // just before it.
            ABC1.SetAstroData();
            this.ShowAstroChart();
            DallaRa.GlobalFunction.ActiveSet = null;
        }

        /// <summary>
        /// Steps the time by the selected unit and direction, then repeats the sequence of
        /// RecalculateAstro.
        /// </summary>
        public void ApplyAdjustmentAstro()
        {
            this.ChangeTransitTimeBy();
            this.PlanetSet.DOB = this.MyTransit.cDOB;
            this.PlanetSet.TOB = this.MyTransit.cTOB;
            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet = this.PlanetSet;
            DallaRa.GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
            DallaRa.Astronomy ABC1 = new DallaRa.Astronomy();
            ABC1.SetAstroData();
            this.ShowAstroChart();
            DallaRa.GlobalFunction.ActiveSet = null;
        }

        /// <summary>
        /// Like BuildChart, but it also removes old labels and then takes the degrees from
        /// ActiveSet through ComputeHouseSigns. Unlike BuildChart it does not install a set, so
        /// ActiveSet must be installed before the call.
        /// </summary>
        public void ShowAstroChart()
        {
            DallaRa.LeoChart LC = new DallaRa.LeoChart();
            LC.ShowChart(this.chartMenu, out this.HouseSigns, out this.HouseNakshatras, out this.houseStartSigns);
            if (this.LoadWnd == 1)
            {
                this.LngResChg();
            }
            this.NSD = GlobalState.FontScheme;
            this.HouseSigns[0] = this.HouseSigns[this.LoadPlanetSeq];
            this.RemovePopulationLabels();
            this.LayoutChart();
            this.ComputeHouseSigns();
        }

        public void ComputeHouseSigns()
        {
            // Unlike RecalculateChart, this rebuilds all 13 degrees from ActiveSet, including
            // index 0, then restores slot 0 from LoadPlanetSeq.
            this.PLanetDegree = new double[13];
            for (byte lAN = 0; lAN < 13; lAN++)
            {
                this.PLanetDegree[lAN] = DallaRa.GlobalFunction.ActiveSet.PlanetDegree[lAN];
                // Example: 359.9 degrees gives sign 12. ActiveSet.PlanetDegree must hold at least
                // 13 values.
                this.HouseSigns[lAN] = (byte)(Math.Floor(this.PLanetDegree[lAN] / 30d) + 1d);
            }
            this.HouseSigns[0] = this.HouseSigns[this.LoadPlanetSeq];
            this.RenderChart();
            // ActiveSet is cleared here. Callers such as RecalculateAstro clear it again
            // afterwards.
            DallaRa.GlobalFunction.ActiveSet = null;
        }

        public double GetChartWidth()
        {
            return this.ActW;
        }

        /// <summary>
        /// Resizes the control and both canvases at once; the chart itself is redrawn at the new
        /// size only on the next draw.
        /// </summary>
        public void SetChartWidth(double wD)
        {
            this.ActW = wD;
            this.Width = this.ActW;
            this.ChartCanvas.Width = this.ActW;
            this.BorderCanvas.Width = this.ActW;
            // rateW and rateH are relative to a 250-unit base size; for example, a width of 500
            // gives 2.
            this.rateW = this.ActW / 250d;
        }

        public double GetChartHeight()
        {
            return this.ActH;
        }

        public void SetChartHeight(double hD)
        {
            this.ActH = hD;
            // Setting the height also moves ManH, which sizes boxHeight in LayoutChart and
            // RenderChart.
            this.ManH = this.ActH;
            this.Height = this.ActH;
            this.ChartCanvas.Height = this.ActH;
            this.BorderCanvas.Height = this.ActH;
            this.rateH = this.ActH / 250d;
        }

        public double GetOriginX()
        {
            return this.originX;
        }

        public void SetOriginX(double dX)
        {
            this.originX = dX;
        }

        public double GetOriginY()
        {
            return this.originY;
        }

        public void SetOriginY(double dY)
        {
            this.originY = dY;
        }

        public double GetBaseHeight()
        {
            return this.ManH;
        }

        /// <summary>
        /// Sets ManH alone; a later SetChartHeight overwrites it with the control height.
        /// </summary>
        public void SetBaseHeight(double tH)
        {
            this.ManH = tH;
        }

        public string GetFrameDesignName()
        {
            return this.myDesignName;
        }

        /// <summary>
        /// Setting the name redraws the frame at once through SetFrameGeometry.
        /// </summary>
        public void SetFrameDesignName(string IMG_NAME)
        {
            this.myDesignName = IMG_NAME;
            this.SetFrameGeometry();
        }

        /// <summary>
        /// Draws a frame from FrameDesign rows into FrameCanvas, scaling each design coordinate by
        /// the control-to-frame ratio on its axis. It overwrites designX to designH, which
        /// LayoutChart sets again from the chart design before labels are placed. With no matching
        /// rows, nothing is changed.
        /// </summary>
        private void SetFrameGeometry()
        {
            this.NSD = GlobalState.FontScheme;
            // Rows come back ordered by ObjectSeq and are added in that order, so later shapes are
            // drawn on top of earlier ones.
            string sqlStr = "Select * from FrameDesign where DesignName like '" + EscapeSql(this.myDesignName) + "' order by ObjectSeq";
            System.Data.DataTable dT1 = DallaRa.DBModule.GetDataTable(sqlStr, "ChartMaster", false);
            double fW1 = 1d;
            double fH1 = 1d;
            double rF = 1d;
            if (dT1.Rows.Count > 0)
            {

                this.designX = System.Convert.ToDouble(dT1.Rows[0]["FrameX"]);
                this.designY = System.Convert.ToDouble(dT1.Rows[0]["FrameY"]);
                this.designW = System.Convert.ToDouble(dT1.Rows[0]["FrameW"]);
                this.designH = System.Convert.ToDouble(dT1.Rows[0]["FrameH"]);

                // Frame scale = control size over frame design size; stroke widths use the smaller
                // of the two.
                fW1 = this.ActW / this.designW;
                fH1 = this.ActH / this.designH;

                // Example: ActW 250 over FrameW 500 gives 0.5 and ActH 180 over FrameH 300 gives
                // 0.6, so rF is 0.5.
                rF = fW1;
                if (fW1 > fH1) rF = fH1;
                this.BorderCanvas.Width = this.ActW;
                this.BorderCanvas.Height = this.ActH;

                int I1;
                for (I1 = 0; I1 <= this.FrameCanvas.Children.Count - 1; I1++)
                {
                    if (this.FrameCanvas.Children[I1].GetType() != typeof(System.Windows.Controls.Canvas))
                    {
                        this.FrameCanvas.Children.RemoveAt(I1);
                        I1 = -1;
                    }
                }

                this.FrameCanvas.Background = null;
                // The frame gets a white background unless an "Img-" row later replaces it with an
                // image.
                this.FrameCanvas.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);
                // designX and designY are applied unscaled as the frame offset.
                System.Windows.Controls.Canvas.SetTop(this.FrameCanvas, this.designY);
                System.Windows.Controls.Canvas.SetLeft(this.FrameCanvas, this.designX);

                this.FrameCanvas.Width = this.ActW;
                this.FrameCanvas.Height = this.ActH;

                double fX1 = default(double);
                double fY1 = default(double);
                double fX2 = default(double);
                double fY2 = default(double);
                double fW2 = default(double);
                double fH2 = default(double);
                int I2;
                for (I2 = 0; I2 <= dT1.Rows.Count - 1; I2++)
                {
                    // Frame coordinates are scaled with no inner offset added, unlike chart design
                    // coordinates.
                    fX1 = System.Convert.ToDouble(dT1.Rows[I2]["X1"]) * fW1;
                    fX2 = System.Convert.ToDouble(dT1.Rows[I2]["X2"]) * fW1;
                    fY1 = System.Convert.ToDouble(dT1.Rows[I2]["Y1"]) * fH1;
                    fY2 = System.Convert.ToDouble(dT1.Rows[I2]["Y2"]) * fH1;
                    fW2 = System.Math.Abs(System.Convert.ToDouble(dT1.Rows[I2]["X2"]) - System.Convert.ToDouble(dT1.Rows[I2]["X1"])) * fW1;
                    fH2 = System.Math.Abs(System.Convert.ToDouble(dT1.Rows[I2]["Y2"]) - System.Convert.ToDouble(dT1.Rows[I2]["Y1"])) * fH1;

                    // Row types match those of DrawChartDesign but are drawn into FrameCanvas; any
                    // other name falls through to the Poly and "Img-" checks, and a name matching
                    // neither draws nothing.
                    if (dT1.Rows[I2]["ObjectName"].ToString() == "line")
                    {
                        this.MyLine = new System.Windows.Shapes.Line();
                        this.MyLine.Name = dT1.Rows[I2]["ObjectName"].ToString() + dT1.Rows[I2]["ObjectSeq"].ToString();
                        this.MyLine.Stroke = this.SetBrushStyle(dT1.Rows[I2]["LineColor"].ToString());
                        this.MyLine.StrokeThickness = System.Convert.ToDouble(dT1.Rows[I2]["LineWidth"].ToString()) * rF;
                        this.MyLine.StrokeDashArray = GlobalState.GetDashArray(dT1.Rows[I2]["LineStyle"].ToString());
                        this.MyLine.X1 = fX1;
                        this.MyLine.Y1 = fY1;
                        this.MyLine.X2 = fX2;
                        this.MyLine.Y2 = fY2;
                        this.FrameCanvas.Children.Add(this.MyLine);
                    }
                    else if (dT1.Rows[I2]["ObjectName"].ToString() == "Rect")
                    {
                        this.MyRect = new System.Windows.Shapes.Rectangle();
                        this.MyRect.Name = dT1.Rows[I2]["ObjectName"].ToString() + dT1.Rows[I2]["ObjectSeq"].ToString();
                        if (fX1 < fX2)
                        {
                            System.Windows.Controls.Canvas.SetLeft(this.MyRect, fX1);
                        }
                        else
                        {
                            System.Windows.Controls.Canvas.SetLeft(this.MyRect, fX2);
                        }
                        if (fY1 < fY2)
                        {
                            System.Windows.Controls.Canvas.SetTop(this.MyRect, fY1);
                        }
                        else
                        {
                            System.Windows.Controls.Canvas.SetTop(this.MyRect, fY2);
                        }
                        this.MyRect.Stroke = this.SetBrushStyle(dT1.Rows[I2]["LineColor"].ToString());
                        this.MyRect.StrokeThickness = System.Convert.ToDouble(dT1.Rows[I2]["LineWidth"].ToString()) * rF;
                        this.MyRect.StrokeDashArray = GlobalState.GetDashArray(dT1.Rows[I2]["LineStyle"].ToString());
                        this.MyRect.Width = fW2;
                        this.MyRect.Height = fH2;
                        this.FrameCanvas.Children.Add(this.MyRect);
                    }
                    else if (dT1.Rows[I2]["ObjectName"].ToString() == "FRect")
                    {
                        this.MyRect = new System.Windows.Shapes.Rectangle();
                        this.MyRect.Name = dT1.Rows[I2]["ObjectName"].ToString() + dT1.Rows[I2]["ObjectSeq"].ToString();
                        this.MyRect.Fill = this.SetBrushStyle(dT1.Rows[I2]["LineColor"].ToString());
                        if (fX1 < fX2)
                        {
                            System.Windows.Controls.Canvas.SetLeft(this.MyRect, fX1);
                        }
                        else
                        {
                            System.Windows.Controls.Canvas.SetLeft(this.MyRect, fX2);
                        }
                        if (fY1 < fY2)
                        {
                            System.Windows.Controls.Canvas.SetTop(this.MyRect, fY1);
                        }
                        else
                        {
                            System.Windows.Controls.Canvas.SetTop(this.MyRect, fY2);
                        }
                        this.MyRect.Stroke = this.SetBrushStyle(dT1.Rows[I2]["LineColor"].ToString());
                        this.MyRect.StrokeThickness = System.Convert.ToDouble(dT1.Rows[I2]["LineWidth"].ToString()) * rF;
                        this.MyRect.StrokeDashArray = GlobalState.GetDashArray(dT1.Rows[I2]["LineStyle"].ToString());
                        this.MyRect.Width = fW2;
                        this.MyRect.Height = fH2;
                        this.FrameCanvas.Children.Add(this.MyRect);
                    }
                    else if (dT1.Rows[I2]["ObjectName"].ToString() == "Circle")
                    {
                        this.MyEllipse = new System.Windows.Shapes.Ellipse();
                        this.MyEllipse.Name = dT1.Rows[I2]["ObjectName"].ToString() + dT1.Rows[I2]["ObjectSeq"].ToString();
                        if (fX1 < fX2)
                        {
                            System.Windows.Controls.Canvas.SetLeft(this.MyEllipse, fX1);
                        }
                        else
                        {
                            System.Windows.Controls.Canvas.SetLeft(this.MyEllipse, fX2);
                        }
                        if (fY1 < fY2)
                        {
                            System.Windows.Controls.Canvas.SetTop(this.MyEllipse, fY1);
                        }
                        else
                        {
                            System.Windows.Controls.Canvas.SetTop(this.MyEllipse, fY2);
                        }
                        this.MyEllipse.Stroke = this.SetBrushStyle(dT1.Rows[I2]["LineColor"].ToString());
                        this.MyEllipse.StrokeThickness = System.Convert.ToDouble(dT1.Rows[I2]["LineWidth"].ToString()) * rF;
                        this.MyEllipse.StrokeDashArray = GlobalState.GetDashArray(dT1.Rows[I2]["LineStyle"].ToString());
                        this.MyEllipse.Width = fW2;
                        // Circle height is the scaled width, so it stays round.
                        this.MyEllipse.Height = fW2;
                        this.FrameCanvas.Children.Add(this.MyEllipse);
                    }
                    else if (dT1.Rows[I2]["ObjectName"].ToString() == "FCircle")
                    {
                        this.MyEllipse = new System.Windows.Shapes.Ellipse();
                        this.MyEllipse.Name = dT1.Rows[I2]["ObjectName"].ToString() + dT1.Rows[I2]["ObjectSeq"].ToString();
                        this.MyEllipse.Fill = this.SetBrushStyle(dT1.Rows[I2]["LineColor"].ToString());
                        if (fX1 < fX2)
                        {
                            System.Windows.Controls.Canvas.SetLeft(this.MyEllipse, fX1);
                        }
                        else
                        {
                            System.Windows.Controls.Canvas.SetLeft(this.MyEllipse, fX2);
                        }
                        if (fY1 < fY2)
                        {
                            System.Windows.Controls.Canvas.SetTop(this.MyEllipse, fY1);
                        }
                        else
                        {
                            System.Windows.Controls.Canvas.SetTop(this.MyEllipse, fY2);
                        }
                        this.MyEllipse.Stroke = this.SetBrushStyle(dT1.Rows[I2]["LineColor"].ToString());
                        this.MyEllipse.StrokeThickness = System.Convert.ToDouble(dT1.Rows[I2]["LineWidth"].ToString()) * rF;
                        this.MyEllipse.StrokeDashArray = GlobalState.GetDashArray(dT1.Rows[I2]["LineStyle"].ToString());
                        this.MyEllipse.Width = fW2;
                        this.MyEllipse.Height = fW2;
                        this.FrameCanvas.Children.Add(this.MyEllipse);
                    }
                    else if (dT1.Rows[I2]["ObjectName"].ToString() == "Oval")
                    {
                        this.MyEllipse = new System.Windows.Shapes.Ellipse();
                        this.MyEllipse.Name = dT1.Rows[I2]["ObjectName"].ToString() + dT1.Rows[I2]["ObjectSeq"].ToString();
                        if (fX1 < fX2)
                        {
                            System.Windows.Controls.Canvas.SetLeft(this.MyEllipse, fX1);
                        }
                        else
                        {
                            System.Windows.Controls.Canvas.SetLeft(this.MyEllipse, fX2);
                        }
                        if (fY1 < fY2)
                        {
                            System.Windows.Controls.Canvas.SetTop(this.MyEllipse, fY1);
                        }
                        else
                        {
                            System.Windows.Controls.Canvas.SetTop(this.MyEllipse, fY2);
                        }
                        this.MyEllipse.Stroke = this.SetBrushStyle(dT1.Rows[I2]["LineColor"].ToString());
                        this.MyEllipse.StrokeThickness = System.Convert.ToDouble(dT1.Rows[I2]["LineWidth"].ToString()) * rF;
                        this.MyEllipse.StrokeDashArray = GlobalState.GetDashArray(dT1.Rows[I2]["LineStyle"].ToString());
                        this.MyEllipse.Width = fW2;
                        // Ovals keep separate width and height, so they stretch with the control's
                        // aspect ratio.
                        this.MyEllipse.Height = fH2;
                        this.FrameCanvas.Children.Add(this.MyEllipse);
                    }
                    else if (dT1.Rows[I2]["ObjectName"].ToString() == "FOval")
                    {
                        this.MyEllipse = new System.Windows.Shapes.Ellipse();
                        this.MyEllipse.Name = dT1.Rows[I2]["ObjectName"].ToString() + dT1.Rows[I2]["ObjectSeq"].ToString();
                        this.MyEllipse.Fill = this.SetBrushStyle(dT1.Rows[I2]["LineColor"].ToString());
                        if (fX1 < fX2)
                        {
                            System.Windows.Controls.Canvas.SetLeft(this.MyEllipse, fX1);
                        }
                        else
                        {
                            System.Windows.Controls.Canvas.SetLeft(this.MyEllipse, fX2);
                        }
                        if (fY1 < fY2)
                        {
                            System.Windows.Controls.Canvas.SetTop(this.MyEllipse, fY1);
                        }
                        else
                        {
                            System.Windows.Controls.Canvas.SetTop(this.MyEllipse, fY2);
                        }
                        this.MyEllipse.Stroke = this.SetBrushStyle(dT1.Rows[I2]["LineColor"].ToString());
                        this.MyEllipse.StrokeThickness = System.Convert.ToDouble(dT1.Rows[I2]["LineWidth"].ToString()) * rF;
                        this.MyEllipse.StrokeDashArray = GlobalState.GetDashArray(dT1.Rows[I2]["LineStyle"].ToString());
                        this.MyEllipse.Width = fW2;
                        this.MyEllipse.Height = fH2;
                        this.FrameCanvas.Children.Add(this.MyEllipse);
                    }
                    else
                    {
                        double pX1;
                        double pY1;
                        double pX2;
                        double pY2;

                        string[] strAry;
                        PathFigure myPathFigure;
                        BezierSegment myBezierSegment;
                        PathGeometry myPathGeometry;

                        ImageBrush IB;

                        if (dT1.Rows[I2]["ObjectName"].ToString() == "Poly")
                        {
                            pX1 = 0d;
                            pY1 = 0d;
                            pX2 = 0d;
                            pY2 = 0d;
                            strAry = (dT1.Rows[I2]["Polygon"].ToString().Split(','));
                            // In frames, Polygon values 0 and 1 form control point 1, and values 2
                            // and 3 form control point 2. X values are scaled by width and Y
                            // values by height.
                            pX1 = System.Convert.ToDouble(strAry[0]) * fW1;
                            pY1 = System.Convert.ToDouble(strAry[2]) * fW1;
                            pX2 = System.Convert.ToDouble(strAry[1]) * fH1;
                            pY2 = System.Convert.ToDouble(strAry[3]) * fH1;

                            this.MyPath = new System.Windows.Shapes.Path();
                            this.MyPath.Name = dT1.Rows[I2]["ObjectName"].ToString() + dT1.Rows[I2]["ObjectSeq"].ToString();
                            myPathFigure = new PathFigure();
                            myPathFigure.StartPoint = new System.Windows.Point(System.Convert.ToDouble(fX1), System.Convert.ToDouble(fY1));
                            myBezierSegment = new BezierSegment();
                            myBezierSegment.Point1 = new System.Windows.Point(pX1, pX2);
                            myBezierSegment.Point2 = new System.Windows.Point(pY1, pY2);
                            myBezierSegment.Point3 = new System.Windows.Point(System.Convert.ToDouble(fX2), System.Convert.ToDouble(fY2));
                            myPathFigure.Segments.Add(myBezierSegment);
                            myPathGeometry = new PathGeometry();
                            myPathGeometry.Figures.Add(myPathFigure);
                            this.MyPath.Stroke = this.SetBrushStyle(dT1.Rows[I2]["LineColor"].ToString());
                            this.MyPath.StrokeThickness = System.Convert.ToDouble(dT1.Rows[I2]["LineWidth"].ToString()) * rF;
                            this.MyPath.StrokeDashArray = GlobalState.GetDashArray(dT1.Rows[I2]["LineStyle"].ToString());
                            this.MyPath.Data = myPathGeometry;
                            this.FrameCanvas.Children.Add(this.MyPath);
                        }
                        else if (dT1.Rows[I2]["ObjectName"].ToString().StartsWith("Img-"))
                        {
                            IB = new System.Windows.Media.ImageBrush();
                            IB.ImageSource = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(ImagePath + dT1.Rows[I2]["ImgName"].ToString()));
                            this.FrameCanvas.Background = IB;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only x, y and the two scales affect the result; for example, x 40 at scaleX 0.5 gives
        /// 20.
        /// </summary>
        private double[] GetXYaxis(int x, int y, string align, double fontSize, int textLength, double pointX, double pointY, double scaleX, double scaleY, double width)
        {
            double[] xy = new double[2];
            xy[0] = x * scaleX;
            xy[1] = y * scaleY;
            return xy;
        }

        /// <summary>
        /// Sets a label's alignment, rotation and optional fixed size from its layout row. Align
        /// values other than Left and Right centre the text.
        /// </summary>
        private void AlignTextBlock(string align, double scaleX, double scaleY, double width, double height, int angle, ref TextBlock tb)
        {
            // A zero or NaN width centres and rotates the text without setting a size, so the
            // block sizes to its content.
            if (width == 0d || double.IsNaN(width))
            {
                tb.TextAlignment = TextAlignment.Center;
                tb.LayoutTransform = new RotateTransform((double)angle);
                return;
            }
            if (align == "Left")
            {
                tb.TextAlignment = TextAlignment.Left;
            }
            else if (align == "Right")
            {
                tb.TextAlignment = TextAlignment.Right;
            }
            else
            {
                tb.TextAlignment = TextAlignment.Center;
            }
            // Because the rotation is a LayoutTransform, the canvas left and top place the rotated
            // bounding box rather than the unrotated text.
            tb.LayoutTransform = new RotateTransform((double)angle);
            // When the text is rotated, width is scaled by scaleY and height by scaleX, since the
            // box lies across the other axis.
            if (angle != 0)
            {
                // Example: a width of 40 at scaleY 0.6 gives a rotated label 24 pixels wide.
                tb.Width = width * scaleY;
                // A height of zero or less leaves the block's height automatic.
                if (height > 0d)
                {
                    tb.Height = height * scaleX;
                }
            }
            else
            {
                tb.Width = width * scaleX;
                if (height > 0d)
                {
                    tb.Height = height * scaleY;
                }
            }
        }

        /// <summary>
        /// UpdateKpSubTable needs House_Star5_Class, so this method must run before any KP
        /// recalculation.
        /// </summary>
        public void ShowKpPanel()
        {
            if (House_Star5_Class == null)
            {
                House_Star5_Class = new DallaRa.House_KP();
            }
            KpViewbox.Visibility = System.Windows.Visibility.Visible;
            BorderCanvas.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Moves the transit to the present moment and rebuilds the KP table; ShowKpPanel must have
        /// run first.
        /// </summary>
        public void ResetKpToNow()
        {
            this.MyTransit.SetCurrentDateTime();
            this.RecalculateKp();
        }

        /// <summary>
        /// The same sequence as RecalculateAstro, ending with the KP table instead of the chart.
        /// </summary>
        public void RecalculateKp()
        {
            this.PlanetSet.DOB = this.MyTransit.cDOB;
            this.PlanetSet.TOB = this.MyTransit.cTOB;
            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet = this.PlanetSet;
            DallaRa.GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
            DallaRa.Astronomy ABC1 = new DallaRa.Astronomy();
            ABC1.SetAstroData();
            this.UpdateKpSubTable();
            DallaRa.GlobalFunction.ActiveSet = null;
        }

        /// <summary>
        /// Steps the time by the selected unit and direction, then recalculates the KP table as
        /// RecalculateKp does.
        /// </summary>
        public void ApplyKpAdjustment()
        {
            this.ChangeTransitTimeBy();
            this.PlanetSet.DOB = this.MyTransit.cDOB;
            this.PlanetSet.TOB = this.MyTransit.cTOB;
            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet = this.PlanetSet;
            DallaRa.GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
            DallaRa.Astronomy ABC1 = new DallaRa.Astronomy();
            ABC1.SetAstroData();
            this.UpdateKpSubTable();
            DallaRa.GlobalFunction.ActiveSet = null;
        }

        public void UpdateKpSubTable()
        {
            // Fills PLanetDegree, kpSignIndex and kpStarLord through out. The table then reads
            // entries 1..9, or 1..12 with OptUNP, so they must be at least that long.
            House_Star5_Class.CallPlanetsSubCalc(out this.PLanetDegree, out this.kpSignIndex, out this.kpStarLord);
            // BindStarTableKPData reads Retro, Combust and three of the lords from ActiveSet, so
            // the set computed by SetAstroData must still be installed here.
            this.BindStarTableKPData();
            DallaRa.GlobalFunction.ActiveSet = null;
        }

        // ==> Bind the KP Data as Table
        private void BindStarTableKPData()
        {
            // Builds a grid with a header row and one row per entry, with columns for the name,
            // the retro and combust markers, the sign, the degree and four lords. All texts come
            // from the language arrays, so a language must have been loaded first.
            string degreeText = "";
            // The grid is rebuilt from scratch on every update, so rows and columns do not pile
            // up.
            this.KpGrid.Children.Clear();
            this.KpGrid.RowDefinitions.Clear();
            this.KpGrid.ColumnDefinitions.Clear();
            // The Viewbox takes the control size, so the grid is scaled to fit whatever its row
            // and column count.
            this.KpViewbox.Width = this.ActW;
            this.KpViewbox.Height = this.ActH;

            // define columns
            for (int c = 0; c < 9; c++)
            {
                this.KpGrid.ColumnDefinitions.Add(new ColumnDefinition());
            }

            CalculationHelpers helper = new CalculationHelpers();
            TextBlock blck2;
            // curRow starts at -1 and is raised before each row, so the header is row 0 and
            // entries use rows 1 onward.
            int curRow = -1;
            // tPlanetSub must expand to at least 8 segments, one per header cell.
            string[] strArray = GlobalState.ExpandTemplateSegments(this.Rm.GetString("tPlanetSub"), ref this.Rm);

            // header row
            this.KpGrid.RowDefinitions.Add(new RowDefinition());
            curRow++;
            // Only 8 header cells are filled, though 9 columns are defined.
            for (int I1 = 0; I1 < 8; I1++)
            {
                blck2 = new TextBlock();
                blck2.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                blck2.FontSize = this.StdRes.TextSize22;
                blck2.FontFamily = this.StdRes.TextFamily22;
                Grid.SetRow(blck2, curRow);
                Grid.SetColumn(blck2, I1);
                blck2.HorizontalAlignment = HorizontalAlignment.Center;
                blck2.VerticalAlignment = VerticalAlignment.Center;
                if (I1 == 1)
                {
                    // The degree column header adds the third segment of the degree string to its
                    // label.
                    blck2.Text = strArray[I1] + GlobalState.ExpandTemplateSegments(this.Rm.GetString("tPlanetDegree"), ref this.Rm)[2];
                }
                else
                {
                    blck2.Text = strArray[I1];
                }
                this.KpGrid.Children.Add(blck2);
            }

            // Languages 0 and 11 use the full degree text size; all others are 3 points smaller.
            if (this.LoadLng == 0 || this.LoadLng == 11)
            {
                // intPop is reused here as the degree column's font size, overwriting the value
                // left by the chart passes.
                this.intPop = (int)this.StdRes.TextSize23;
            }
            else
            {
                this.intPop = (int)(this.StdRes.TextSize23 - 3d);
            }
            // Entries are listed from index 1, so index 0 never gets a row, and the entry arrays
            // must reach index 9, or 12 with OptUNP.
            int intMaxPlanets = 9;
            if (DallaRa.GlobalFunction.OptUNP)
            {
                intMaxPlanets = 12;
            }

            // bind planets data to grid
            for (int I2 = 1; I2 <= intMaxPlanets; I2++)
            {
                this.KpGrid.RowDefinitions.Add(new RowDefinition());
                curRow++;

                // planet name
                blck2 = new TextBlock();
                blck2.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                blck2.FontSize = this.StdRes.TextSize21;
                blck2.FontFamily = this.StdRes.TextFamily21;
                Grid.SetRow(blck2, curRow);
                Grid.SetColumn(blck2, 0);
                blck2.HorizontalAlignment = HorizontalAlignment.Left;
                blck2.VerticalAlignment = VerticalAlignment.Center;
                blck2.Margin = new Thickness(this.marginLeft, 0d, this.marginRight, 0d);
                blck2.Text = this.ArrPlanetName2[I2];
                this.KpGrid.Children.Add(blck2);

                // retrograde / combust
                blck2 = this.NewKpCell(curRow, 1, HorizontalAlignment.Center);
                // The Retro and Combust values index straight into the text arrays, so each must
                // lie within those arrays.
                blck2.Text = this.ArrRetro[(int)DallaRa.GlobalFunction.ActiveSet.Retro[I2]] + this.ArrCombust[(int)DallaRa.GlobalFunction.ActiveSet.Combust[I2]];
                this.KpGrid.Children.Add(blck2);

                // sign
                blck2 = this.NewKpCell(curRow, 2, HorizontalAlignment.Left);
                blck2.Text = this.ArrRasiNameShort2[(int)this.kpSignIndex[I2]];
                this.KpGrid.Children.Add(blck2);

                // degree
                helper.FormatHourMinuteSecondRound(this.PLanetDegree[I2], out degreeText);
                blck2 = this.NewKpCell(curRow, 3, HorizontalAlignment.Left);
                // The degree cell overrides the size and font from NewKpCell with intPop and
                // TextFamily25.
                blck2.FontSize = (double)this.intPop;
                blck2.FontFamily = this.StdRes.TextFamily25;
                // The degree is shown as CallPlanetsSubCalc returned it; this method does not
                // reduce it to a position within the sign.
                blck2.Text = degreeText;
                this.KpGrid.Children.Add(blck2);

                // star lord
                blck2 = this.NewKpCell(curRow, 4, HorizontalAlignment.Left);
                // kpStarLord comes from CallPlanetsSubCalc, while the nakshatra, sub and sub-sub
                // lords below come from ActiveSet; all are used directly as indexes into the short
                // names.
                blck2.Text = this.ArrPlanetsShortName[(int)this.kpStarLord[I2]];
                this.KpGrid.Children.Add(blck2);

                // nakshatra lord
                blck2 = this.NewKpCell(curRow, 5, HorizontalAlignment.Left);
                blck2.Text = this.ArrPlanetsShortName[(int)DallaRa.GlobalFunction.ActiveSet.NakshatraLord[I2]];
                this.KpGrid.Children.Add(blck2);

                // sub lord
                blck2 = this.NewKpCell(curRow, 6, HorizontalAlignment.Left);
                blck2.Text = this.ArrPlanetsShortName[(int)DallaRa.GlobalFunction.ActiveSet.SubLord[I2]];
                this.KpGrid.Children.Add(blck2);

                // sub-sub lord
                blck2 = this.NewKpCell(curRow, 7, HorizontalAlignment.Left);
                blck2.Text = this.ArrPlanetsShortName[(int)DallaRa.GlobalFunction.ActiveSet.SubSubLord[I2]];
                this.KpGrid.Children.Add(blck2);
            }

            // I3 is the number of filled columns, 8; adding 1 makes the horizontal lines span all
            // 9 defined columns.
            int I3 = 8;
            // A right-hand line on each of the 8 columns spans rows 0..curRow. One bottom line
            // under row 0 spans 9 columns. Bottom lines follow rows 1..curRow-1, so the last row
            // gets none.
            addColBorders(ref this.KpGrid, 0, curRow + 1, I3);
            addRowBorders(ref this.KpGrid, new int[1], I3 + 1, 1);
            // Example: with 9 entries curRow ends at 9, so each column line spans rows 0 to 9 and
            // the row lines go under rows 1 to 8.
            addRowLines(ref this.KpGrid, 1, I3 + 1, curRow);
        }

        /// <summary>
        /// Shared template for KP data cells; callers set the text and add the cell to the grid
        /// themselves.
        /// </summary>
        private TextBlock NewKpCell(int row, int column, HorizontalAlignment alignment)
        {
            TextBlock cell = new TextBlock();
            cell.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            cell.FontSize = this.StdRes.TextSize23;
            cell.FontFamily = this.StdRes.TextFamily23;
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, column);
            cell.HorizontalAlignment = alignment;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(this.marginLeft, 0d, this.marginRight, 0d);
            return cell;
        }

        public bool GetGridEnabled()
        {
            return gridLine;
        }

        // Addings lines to table style
        public void SetGridEnabled(bool gridLine)
        {
            // With grid lines, cells get 3-unit side margins; without them, 2.
            this.gridLine = gridLine;
            // Only the left and right margins reach the KP cells, which use 0 for top and bottom.
            // The new margins apply when the table is next rebuilt.
            if (gridLine)
            {
                this.marginLeft = 3;
                this.marginRight = 3;
                this.marginTop = 0;
                this.marginBottom = 3;
            }
            else
            {
                this.marginLeft = 2;
                this.marginRight = 2;
                this.marginTop = 2;
                this.marginBottom = 0;
            }
        }

        // Addings lines to table
        private void addRowBorders(ref System.Windows.Controls.Grid panel, int[] rowArray, int colToStart, int noOfColToFill)
        {
            // All three border helpers draw nothing unless grid lines are enabled.
            if (!gridLine)
            {
                return;
            }
            int i;
            System.Windows.Controls.Border rowBorder;
            for (i = 0; i < noOfColToFill; i++)
            {
                rowBorder = new System.Windows.Controls.Border();
                // Each border draws only its bottom edge, half a unit thick, stretched across its
                // span at the bottom of the row.
                rowBorder.BorderThickness = new System.Windows.Thickness(0.0d, 0.0d, 0.0d, 0.5d);
                rowBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
                rowBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                rowBorder.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                // rowArray must hold at least noOfColToFill entries. Each entry adds one bottom
                // line across columns 0..colToStart-1.
                System.Windows.Controls.Grid.SetRow(rowBorder, rowArray[i]);
                System.Windows.Controls.Grid.SetColumn(rowBorder, 0);
                System.Windows.Controls.Grid.SetColumnSpan(rowBorder, colToStart);
                panel.Children.Add(rowBorder);
            }
        }

        // bottom line under each row in a range
        private void addRowLines(ref System.Windows.Controls.Grid panel, int rowToStart, int noOfColToFill, int rowToEnd)
        {
            if (!gridLine)
            {
                return;
            }
            System.Windows.Controls.Border rowBorder;
            for (int i = rowToStart; i < rowToEnd; i++)
            {
                rowBorder = new System.Windows.Controls.Border();
                rowBorder.BorderThickness = new System.Windows.Thickness(0.0d, 0.0d, 0.0d, 0.5d);
                // These lines use ThemeColor33, the same colour as the column lines, while the
                // header line drawn by addRowBorders uses ThemeColor31.
                rowBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor33);
                rowBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                rowBorder.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                System.Windows.Controls.Grid.SetRow(rowBorder, i);
                System.Windows.Controls.Grid.SetColumn(rowBorder, 0);
                System.Windows.Controls.Grid.SetColumnSpan(rowBorder, noOfColToFill);
                panel.Children.Add(rowBorder);
            }
        }

        // add border to cell of a grid
        private void addColBorders(ref System.Windows.Controls.Grid panel, int rowToStart, int noOfRowToFill, int noOfColToFill)
        {
            if (!gridLine)
            {
                return;
            }
            int i;
            System.Windows.Controls.Border colBorder;
            for (i = 0; i < noOfColToFill; i++)
            {
                colBorder = new System.Windows.Controls.Border();
                // Only the left edge has thickness, but the border is aligned to the cell's right
                // side with no set width, so it shrinks to a half-unit line along each column's
                // right edge.
                colBorder.BorderThickness = new System.Windows.Thickness(0.5d, 0.0d, 0.0d, 0.0d);
                colBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor33);
                colBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                colBorder.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                System.Windows.Controls.Grid.SetRow(colBorder, rowToStart);
                System.Windows.Controls.Grid.SetColumn(colBorder, i);
                // The span counts from rowToStart, so noOfRowToFill acts as an end row, not a
                // count.
                System.Windows.Controls.Grid.SetRowSpan(colBorder, noOfRowToFill - rowToStart);
                panel.Children.Add(colBorder);
            }
        }
    }

#pragma warning restore 1591
}
