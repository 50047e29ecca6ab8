/*
 * Draws a chart wheel on two canvases: OuterCanvas holds the circles, twelve spokes and the degree
 * tick scale, while TextCanvas holds house numbers, planet labels and markers, house cusp lines
 * and the day, date and time labels. LoadSignPositions creates the Transit object that the date,
 * time and degree calls rely on, and SetLanguageIndex loads the strings and fonts that the drawing
 * methods read, so both must run before any drawing. RebuildChart draws everything:
 * DrawHouseNumbers hands off to DrawChart, which plots the degrees from TransitGetBirthDegree and
 * sets degreeOffset. UpdateCurrentDegrees then overwrites planetDegrees with
 * TransitGetCurrentDegree's values, and DrawBirthInfo plots those on the outer ring with the same
 * offset. RefreshDetails, RefreshToNow and SetBirthData change the transit's date or time and
 * redraw only that outer layer, whose elements carry Uids above 100 so RemoveDetailLabels can
 * strip them alone.
 */
using System;
using System.Data;
using System.Resources;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoTransit.xaml
    /// </summary>
    public sealed partial class LeoTransit : UserControl
    {
        public LeoTransit()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Language selector passed to GlobalState.SetLanguageByIndex; values 0 and 11 also get the
        /// larger text sizes in DrawHouseNumbers, DrawChart and DrawBirthInfo.
        /// </summary>
        byte languageIndex;
        byte displayMode;
        /// <summary>
        /// Font sizes and families built in LoadLanguage; every drawing method reads it, so
        /// SetLanguageIndex must have run first.
        /// </summary>
        ThemePalette palette;
        ResourceManager resourceManager;
        int viewOption;
        string[] planetNames;
        string[] houseNumbers;
        string[] dayNames;
        string[] timeControlStrings;
        string dateTimeText;
        int houseIndex;
        /// <summary>
        /// Set by LoadSignPositions; element 0 is the first house label and drives the tick
        /// rotation in chart modes 0 and 3, and element houseIndex enters GetDegreeOffset.
        /// </summary>
        byte[] signPositions;
        /// <summary>
        /// 0 steps forward in AdjustDateTime; any other value steps backward.
        /// </summary>
        short adjustDirection;
        /// <summary>
        /// Selects the field AdjustDateTime steps: 0 minute, 1 hour, 2 day, 3 seven days, 4 month,
        /// 5 year; any other value steps nothing but still runs the carries.
        /// </summary>
        short adjustUnit;
        /// <summary>
        /// Wheel orientation 0 to 4; picks the spoke angle, first house label angle, degree offset
        /// and tick rotation. A value outside 0–4 matches no case in any switch and leaves each of
        /// these at 0.
        /// </summary>
        short chartMode;
        /// <summary>
        /// Wheel geometry from here to outerRadius is set in DrawWheel and read by every drawing
        /// method, so DrawWheel must run before them.
        /// </summary>
        short centerX;
        short centerY;
        short innerRadius;
        short wheelLeft;
        short wheelTop;
        short wheelRadius;
        short originX;
        short originY;
        short outerRadius;
        /// <summary>
        /// Created once in LoadSignPositions; cDOB and cTOB hold the date and time the degree calls
        /// use.
        /// </summary>
        Transit transit;
        /// <summary>
        /// Becomes GlobalFunction.ActiveSet for the duration of each recompute and redraw below.
        /// </summary>
        public SetClass calcSet;
        /// <summary>
        /// Highest planet index drawn, 12 or 9; planetDegrees, planetNames and ColorRampA need at
        /// least that index plus one entries.
        /// </summary>
        int lastPlanetIndex;
        /// <summary>
        /// 1 or 2 adds house cusp lines and Roman numerals in DrawChart; other values skip houses
        /// entirely.
        /// </summary>
        int chartKind;
        /// <summary>
        /// Both house arrays are 1-based with index 0 unused; filled in DrawChart when chartKind is
        /// 1 or 2.
        /// </summary>
        double[] houseMidDegrees;
        double[] houseCuspDegrees;
        House_KP houseKp;
        /// <summary>
        /// Degrees added to every planet and cusp angle before plotting; set in DrawChart and
        /// reused by DrawBirthInfo.
        /// </summary>
        int degreeOffset;
        /// <summary>
        /// Shared buffer: DrawChart fills it from TransitGetBirthDegree, then UpdateCurrentDegrees
        /// replaces it with current degrees, so its contents depend on which ran last.
        /// </summary>
        double[] planetDegrees;
        /// <summary>
        /// Filled by TransitGetCurrentDegree and used to index dayNames in DrawBirthInfo.
        /// </summary>
        short weekDayIndex;
        /// <summary>
        /// Scratch font size, recomputed at the start of each drawing method.
        /// </summary>
        int textSize;
        public bool ShowPlanets;
        public bool ShowHouseLines;
        public byte ThemeIndex;

        #region Cusom Functions

        public byte GetLanguageIndex()
        {
            return languageIndex;
        }
        /// <summary>
        /// Reloads resources and strings at once, so call it before drawing and again whenever the
        /// language changes.
        /// </summary>
        public void SetLanguageIndex(byte first)
        {
            languageIndex = first;
            LoadLanguage();
        }

        public byte GetDisplayMode()
        {
            return displayMode;
        }
        public void SetDisplayMode(byte first)
        {
            displayMode = first;
        }

        private void LoadLanguage()
        {
            // The resource manager and palette stored here are read by LoadStrings and by all
            // drawing methods.
            resourceManager = GlobalState.SetLanguageByIndex(languageIndex);
            palette = GlobalState.BuildControlFontScheme();
            LoadStrings();
        }

        public void SetViewOption(int first)
        {
            viewOption = first;
        }

        private void LoadStrings()
        {
            // Each resource string is split by ExpandTemplateSegments into an array indexed by
            // planet or weekday; planetNames must reach lastPlanetIndex.
            timeControlStrings = GlobalState.ExpandTemplateSegments(resourceManager.GetString("TimeControlStr"), ref resourceManager);
            planetNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroPlanetNm2"), ref resourceManager);
            dayNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroDayNm3"), ref resourceManager);
            // DrawHouseNumbers reads this as houseNumbers[number - 1] with number 1 to 12.
            houseNumbers = new string[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11", "12", "13", "14", "15" };
            this.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
        }

        public short GetChartMode()
        {
            return chartMode;
        }
        public void SetChartMode(short first)
        {
            chartMode = first;
        }

        public short GetAdjustDirection()
        {
            return adjustDirection;
        }
        public void SetAdjustDirection(short first)
        {
            adjustDirection = first;
        }

        public short GetAdjustUnit()
        {
            return adjustUnit;
        }
        public void SetAdjustUnit(short first)
        {
            adjustUnit = first;
        }

        public string GetBirthDate()
        {
            return transit.cDOB.DateToStr();
        }
        /// <summary>
        /// Parses the text into the transit's date without redrawing; the transit must already
        /// exist, as with the other date and time accessors.
        /// </summary>
        public void SetBirthDate(string first)
        {
            dateTimeText = first;
            transit.cDOB.StrToDtType(dateTimeText);
        }

        public string GetBirthTime()
        {
            return transit.cTOB.TimeToStrFull();
        }
        public void SetBirthTime(string first)
        {
            dateTimeText = first;
            transit.cTOB.StrToTmType(dateTimeText);
        }

        public int GetHouseIndex()
        {
            return houseIndex;
        }
        public void SetHouseIndex(int first)
        {
            houseIndex = first;
        }

        /// <summary>
        /// Stores the array and creates the Transit only on the first call, calling
        /// SetCurrentDateTime on it; later calls keep the existing transit and its date and time.
        /// Must run before any method that touches transit.
        /// </summary>
        public void LoadSignPositions(byte[] first)
        {
            signPositions = first;
            if (transit == null)
            {
                transit = new Transit();
                transit.SetCurrentDateTime();
            }
            // OptUNP widens the drawn planet range to indexes 0–12; otherwise 0–9.
            if (GlobalFunction.OptUNP)
            {
                lastPlanetIndex = 12;
            }
            else
            {
                lastPlanetIndex = 9;
            }
        }

        /// <summary>
        /// Clears TextCanvas fully and redraws only the bare wheel; the tick scale goes too, since
        /// DrawWheel removes every Line on OuterCanvas.
        /// </summary>
        public void ResetCharts()
        {
            TextCanvas.Children.Clear();
            DrawWheel();
        }

        /// <summary>
        /// Removes every Ellipse and Line from OuterCanvas, which also drops the ticks from
        /// DrawDegreeTicks, then sets the geometry fields and draws two concentric circles and
        /// twelve spokes 30 degrees apart.
        /// </summary>
        private void DrawWheel()
        {
            int i;
            for (i = 0; i < OuterCanvas.Children.Count; i++)
            {
                if (OuterCanvas.Children[i].GetType() == typeof(Ellipse) || OuterCanvas.Children[i].GetType() == typeof(Line))
                {
                    OuterCanvas.Children.RemoveAt(i);
                    // Restarting at -1 makes the next pass begin at index 0, so no element is
                    // skipped after a removal shifts the rest down; children of other types stay.
                    i = -1;
                }
            }
            // These give outerRadius 143, wheelLeft and wheelTop 20, wheelRadius 125, centerX and
            // centerY 90, innerRadius 53.
            originX = 0;
            originY = 0;
            outerRadius = 143;
            wheelLeft = (short)(originX + (short)20);
            wheelTop = (short)(originY + (short)20);
            wheelRadius = (short)(outerRadius - (short)18);
            centerX = (short)(originX + (short)90);
            centerY = (short)(originY + (short)90);
            innerRadius = (short)(outerRadius - (short)90);
            Ellipse circle = new Ellipse();
            circle.Name = "OuterCircle";
            // Outer circle is 280 wide at (10,10), so centered at (150,150) with radius 140; the
            // inner circle below has radius 43 around the same point.
            Canvas.SetLeft(circle, 10);
            Canvas.SetTop(circle, 10);
            circle.Stroke = Brushes.Red;
            circle.StrokeThickness = 1;
            circle.Width = 280;
            circle.Height = 280;
            OuterCanvas.Children.Add(circle);
            circle = new Ellipse();
            circle.Name = "InnerCircle";
            Canvas.SetLeft(circle, 107);
            Canvas.SetTop(circle, 107);
            circle.Stroke = Brushes.Red;
            circle.StrokeThickness = 1;
            circle.Width = 86;
            circle.Height = 86;
            OuterCanvas.Children.Add(circle);
            int angleOffset = 0;
            // Spoke start angle per mode. Angles run counterclockwise from the positive x axis,
            // because y is subtracted below while screen y grows downward.
            switch (chartMode)
            {
                case 0:
                    angleOffset = 15;
                    break;
                case 1:
                    angleOffset = 75;
                    break;
                case 2:
                    angleOffset = 0;
                    break;
                case 3:
                    angleOffset = 15;
                    break;
                case 4:
                    angleOffset = 165;
                    break;
            }
            double xt, yt, x, y, ut, vt, xf, yf, xg;
            double val0 = (double)wheelRadius;
            double val1 = (double)(wheelRadius + (short)10);
            double val2 = wheelLeft;
            double val3 = wheelTop;
            double val4 = (double)(wheelLeft - (short)6);
            double val5 = (double)(wheelTop - (short)6);
            // ut and vt come to 145 and xf and yf to 149; the +5 and +1 below put both line ends
            // around (150,150), the circles' center.
            ut = Convert.ToDouble(val2 + val0);
            vt = Convert.ToDouble(val3 + val0);
            xf = Convert.ToDouble(val4 + val1);
            yf = Convert.ToDouble(val5 + val1);
            double deg = 0.0;
            for (int step = 0; step < 12; step++)
            {
                xg = (deg + angleOffset) * Math.PI / 180.0;
                // Inner end at radius innerRadius - 10 = 43, on the inner circle; outer end at
                // wheelRadius + 15 = 140, on the outer circle.
                xt = ut + 5 + ((innerRadius - 10) * (Math.Cos(xg)));
                yt = vt + 5 - ((innerRadius - 10) * (Math.Sin(xg)));
                x = xf + 1 + ((wheelRadius + 15) * (Math.Cos(xg)));
                y = yf + 1 - ((wheelRadius + 15) * (Math.Sin(xg)));
                Line line = new Line();
                line.Name = "Line";
                line.X1 = xt;
                line.Y1 = yt;
                line.X2 = x;
                line.Y2 = y;
                line.Stroke = Brushes.Red;
                line.StrokeThickness = 1;
                OuterCanvas.Children.Add(line);
                deg += 30.0;
            }
        }

        /// <summary>
        /// Draws a scale across the outer circle, turned by the mode's spoke angle plus rotation:
        /// 27 green ticks every 13.333 degrees from radius 131 to 147, then red ticks every 3.333
        /// degrees from 136 to 143. Returns the angle the red loop ends on, about 363.3.
        /// </summary>
        private double DrawDegreeTicks(int rotation)
        {
            int angleOffset = 0;
            switch (chartMode)
            {
                case 0:
                    angleOffset = 15;
                    break;
                case 1:
                    angleOffset = 75;
                    break;
                case 2:
                    angleOffset = 0;
                    break;
                case 3:
                    angleOffset = 15;
                    break;
                case 4:
                    angleOffset = 165;
                    break;
            }
            double xt, yt, x, y, ut, vt, xf, yf, xg;
            double val0 = (double)wheelRadius;
            double val1 = (double)(wheelRadius + (short)10);
            double val2 = (double)wheelLeft;
            double val3 = (double)wheelTop;
            double val4 = (double)(wheelLeft - (short)6);
            double val5 = (double)(wheelTop - (short)6);
            ut = Convert.ToDouble(val2 + val0);
            vt = Convert.ToDouble(val3 + val0);
            xf = Convert.ToDouble(val4 + val1);
            yf = Convert.ToDouble(val5 + val1);
            // 27 × 13.333333 ≈ 360, so the green ticks go round the circle once.
            double deg = 13.333333;
            for (int step = 0; step < 27; step++)
            {
                xg = (deg + angleOffset + rotation) * Math.PI / 180.0;
                xt = ut + 5 + ((wheelRadius + 6) * (Math.Cos(xg)));
                yt = vt + 5 - ((wheelRadius + 6) * (Math.Sin(xg)));
                x = xf + 1 + ((wheelRadius + 22) * (Math.Cos(xg)));
                y = yf + 1 - ((wheelRadius + 22) * (Math.Sin(xg)));
                Line line = new Line();
                line.Name = "Line";
                line.X1 = xt;
                line.Y1 = yt;
                line.X2 = x;
                line.Y2 = y;
                line.Stroke = Brushes.Green;
                line.StrokeThickness = 1;
                OuterCanvas.Children.Add(line);
                deg += 13.333333;
            }
            deg = 3.333333;
            for (int step = 0; step < 108; step++)
            {
                // Every fourth step lands on a multiple of 13.333 where a green tick already sits,
                // so it only advances: steps 0–2 draw at 3.33, 6.67 and 10.0, step 3 skips 13.33.
                // This leaves 81 red ticks.
                if ((step + 1) % 4 == 0)
                {
                    deg += 3.333333;
                }
                else
                {
                    xg = (deg + angleOffset + rotation) * Math.PI / 180.0;
                    xt = ut + 5 + ((wheelRadius + 11) * (Math.Cos(xg)));
                    yt = vt + 5 - ((wheelRadius + 11) * (Math.Sin(xg)));
                    x = xf + 1 + ((wheelRadius + 18) * (Math.Cos(xg)));
                    y = yf + 1 - ((wheelRadius + 18) * (Math.Sin(xg)));
                    Line line = new Line();
                    line.Name = "Line";
                    line.X1 = xt;
                    line.Y1 = yt;
                    line.X2 = x;
                    line.Y2 = y;
                    line.Stroke = Brushes.Red;
                    line.StrokeThickness = 1;
                    OuterCanvas.Children.Add(line);
                    deg += 3.333333;
                }
            }
            return deg;
        }

        /// <summary>
        /// Strips TextCanvas children whose Uid is a number above 100: DrawBirthInfo's day, date
        /// and time labels (150–152), outer planet labels (200 and up) and their lines (300).
        /// Elements with an empty Uid, such as DrawChart's lines, and labels with Uids up to 12
        /// stay. A non-numeric Uid makes Convert.ToInt32 throw.
        /// </summary>
        private void RemoveDetailLabels()
        {
            string uid = null;
            for (int i = 0; i < TextCanvas.Children.Count; i++)
            {
                uid = TextCanvas.Children[i].Uid.ToString();
                if (uid != "")
                {
                    if (Convert.ToInt32(uid) > 100)
                    {
                        TextCanvas.Children.RemoveAt(i);
                        // Restarts the scan after each removal, as in DrawWheel.
                        i = -1;
                    }
                }
            }
        }

        private void ClearText()
        {
            TextCanvas.Children.Clear();
        }

        public int GetChartKind()
        {
            return chartKind;
        }
        public void SetChartKind(int first)
        {
            chartKind = first;
        }

        /// <summary>
        /// Places twelve house numbers around the inner circle, 30 degrees apart counterclockwise,
        /// the first midway between two spokes for the current mode, then calls DrawChart, so this
        /// is the entry point for the whole inner drawing.
        /// </summary>
        public void DrawHouseNumbers()
        {
            if (languageIndex == 0 || languageIndex == 11)
            {
                textSize = (int)palette.TextSize10 - 4;
            }
            else
            {
                textSize = (int)(palette.TextSize10 - 8.0);
            }

            int i;
            double r, t;
            float angle = 0f;
            short sign = 0;
            // Modes 0 and 3 number from signPositions[0] instead of 1; if that element is 0,
            // numbering stays 1–12.
            switch (chartMode)
            {
                case 0:
                    sign = signPositions[0];
                    angle = 90f;
                    break;
                case 1:
                    angle = 90f;
                    break;
                case 2:
                    angle = 15f;
                    break;
                case 3:
                    sign = signPositions[0];
                    angle = 180f;
                    break;
                case 4:
                    angle = 180f;
                    break;
            }
            // r and t are both 143; in modes 0 and 1 the first label, at 90 degrees, gets left 143
            // and top 143 - 53 = 90.
            r = Convert.ToDouble(centerX + innerRadius);
            t = Convert.ToDouble(centerY + innerRadius);
            for (i = 1; i <= 12; i++)
            {
                int left = (int)Math.Floor(r + ((float)innerRadius * Math.Cos(angle * Math.PI / 180.0)));
                int top = (int)Math.Floor(t - ((float)innerRadius * Math.Sin(angle * Math.PI / 180.0)));
                int number = i;
                // Numbering wraps from 12 to 1: starting at 11 gives 11, 12, 1, 2, … 10.
                if (sign != 0)
                {
                    number = sign;
                    sign++;
                    if (sign > 12)
                        sign = 1;
                }
                TextBlock label = new TextBlock();
                // Uids 1–12 keep these labels out of RemoveDetailLabels' reach.
                label.Uid = i.ToString();
                label.Text = houseNumbers[number - 1].ToString();
                label.TextAlignment = TextAlignment.Center;
                label.Foreground = new SolidColorBrush(GlobalState.FontScheme.ColorRampB[number - 1]);
                label.FontFamily = palette.TextFamily25;
                label.FontSize = textSize;
                Canvas.SetLeft(label, left);
                Canvas.SetTop(label, top);
                TextCanvas.Children.Add(label);
                angle = 30.0f + angle;
            }
            DrawChart();
        }

        /// <summary>
        /// Returns the rotation added to each planet or cusp degree. Modes 1, 2 and 4 use their
        /// fixed spoke angle, so degree 0 lands on a spoke. Modes 0 and 3 turn the wheel so the
        /// 30-degree sign holding planetDegrees[0] fills the segment of the first house label, then
        /// shift by whole signs.
        /// </summary>
        private int GetDegreeOffset()
        {
            int curDgrAdjNum = 0;
            switch (chartMode)
            {
                case 0:
                    // The % binds before the subtraction. With planetDegrees[0] = 100, floor gives
                    // 3, so 15 + 30 × 11 = 345; the span 90–120 then plots at 435–465, i.e.
                    // 75–105, around the first label at 90. Any sign lands there, since its 30 × s
                    // cancels.
                    curDgrAdjNum = Convert.ToInt32(15L + 30L * (14L - (long)Math.Floor(planetDegrees[0] / 30.0) % 12L));
                    // Then shifts by 30 degrees per unit of FloorRemainderFloat(calcSet.Rasi[0] -
                    // signPositions[houseIndex], 12), truncated to int.
                    curDgrAdjNum += (int)(CalculationHelpers.FloorRemainderFloat(calcSet.Rasi[0] - signPositions[houseIndex], 12f) * 30f);
                    break;
                case 1:
                    curDgrAdjNum = 75;
                    break;
                case 2:
                    curDgrAdjNum = 0;
                    break;
                case 3:
                    // Same rule with 17 in place of 14: the sign lands at 525–555, i.e. 165–195,
                    // around mode 3's first label at 180.
                    curDgrAdjNum = Convert.ToInt32(15L + 30L * (17L - (long)Math.Floor(planetDegrees[0] / 30.0) % 12L));
                    curDgrAdjNum += (int)(CalculationHelpers.FloorRemainderFloat(calcSet.Rasi[0] - signPositions[houseIndex], 12f) * 30f);
                    break;
                case 4:
                    curDgrAdjNum = 165;
                    break;
            }
            return curDgrAdjNum;
        }

        /// <summary>
        /// Loads degrees from TransitGetBirthDegree, fixes degreeOffset, builds cusps and midpoints
        /// for chartKind 1 or 2, draws the rotated tick scale, then adds each planet's label and
        /// blue marker and, for those kinds, dashed cusp lines with Roman numerals. Relies on
        /// DrawWheel's geometry and on planetDegrees reaching lastPlanetIndex and houseIndex.
        /// </summary>
        public void DrawChart()
        {
            double fxt = palette.TextSize10 - 4.0;
            if (languageIndex == 0 || languageIndex == 11)
            {
                textSize = (int)palette.TextSize07;
            }
            else
            {
                textSize = (int)(palette.TextSize07 - 4.0);
            }
            string[] romanNumbers = new string[] { "I", "II", "III", "IV", "V", "VI", "VII", "VIII", "IX", "X", "XI", "XII" };
            // planetDegrees must be filled before GetDegreeOffset, which reads planetDegrees[0].
            transit.TransitGetBirthDegree(ref planetDegrees);
            degreeOffset = GetDegreeOffset();
            if (chartKind == 1)
            {
                // houseIndex above 0 builds equal 30-degree houses from that planet's degree; 0 or
                // less takes cusps and midpoints from House_KP.
                if (houseIndex > 0)
                {
                    houseCuspDegrees = new double[13];
                    // Cusp 1 sits 15 degrees before the planet, so the planet falls mid-house: a
                    // planet at 100 gives cusps 85, 115, 145 and so on.
                    houseCuspDegrees[1] = CalculationHelpers.FloorRemainder(planetDegrees[houseIndex] - 15.0, 360.0);
                    for (int i = 2; i <= 12; i++)
                        houseCuspDegrees[i] = CalculationHelpers.FloorRemainder(houseCuspDegrees[i - 1] + 30.0, 360.0);

                    houseMidDegrees = new double[13];
                    for (int i = 1; i < 13; i++)
                    {
                        // Midpoint of cusp i and the next cusp, with 12 pairing with 1. Averaging
                        // across 0 points the wrong way: cusps 350 and 20 average 185, which is
                        // below 350, so 180 is added to give 365, the same direction as 5.
                        houseMidDegrees[i] = CalculationHelpers.FloorRemainder((houseCuspDegrees[i] + houseCuspDegrees[(int)(CalculationHelpers.FloorRemainderFloat(i, 12f) + 1f)]) / 2.0, 360.0);
                        if ((houseMidDegrees[i] - houseCuspDegrees[i]) < 0.0)
                            houseMidDegrees[i] = houseMidDegrees[i] + 180.0;
                    }
                }
                else
                {
                    houseKp = new House_KP();
                    houseKp.CallChalitDegreesCalc_ForTransit(out houseCuspDegrees, out houseMidDegrees);
                }
            }
            else if (chartKind == 2)
            {
                if (houseIndex > 0)
                {
                    houseCuspDegrees = new double[13];
                    // Here the planet's degree is cusp 1 itself rather than the middle of house 1.
                    houseCuspDegrees[1] = planetDegrees[houseIndex];
                    for (int i = 2; i <= 12; i++)
                        houseCuspDegrees[i] = CalculationHelpers.FloorRemainder(houseCuspDegrees[i - 1] + 30.0, 360.0);
                }
                else
                {
                    houseKp = new House_KP();
                    houseKp.CallCuspCalc_ForTransit(out houseCuspDegrees);
                }
                houseMidDegrees = new double[13];
                for (int i = 1; i < 13; i++)
                {
                    houseMidDegrees[i] = CalculationHelpers.FloorRemainder((houseCuspDegrees[i] + houseCuspDegrees[(int)(CalculationHelpers.FloorRemainderFloat(i, 12f) + 1f)]) / 2.0, 360.0);
                    if ((houseMidDegrees[i] - houseCuspDegrees[i]) < 0.0)
                        houseMidDegrees[i] = houseMidDegrees[i] + 180.0;
                }
            }
            int deg1 = 0;
            switch (chartMode)
            {
                case 0:
                    // Tick rotation for modes 0 and 3 comes from signPositions[0]: with 5, mode 0
                    // turns the scale by 450 - 150 = 300 degrees on top of its 15-degree spoke
                    // angle.
                    deg1 = 450 - signPositions[0] * 30;
                    break;
                case 1:
                    deg1 = 0;
                    break;
                case 2:
                    deg1 = 0;
                    break;
                case 3:
                    deg1 = 540 - signPositions[0] * 30;
                    break;
                case 4:
                    deg1 = 0;
                    break;
            }
            DrawDegreeTicks(deg1);
            double val001 = (double)wheelRadius;
            double val002 = (double)(wheelRadius + 10);
            double val003 = (double)wheelLeft;
            double val004 = (double)wheelTop;
            double val005 = (double)(wheelLeft - 6);
            double val006 = (double)(wheelTop - 6);
            // val2 and val3 come to 145 and val4 and val5 to 149, the same base points as in
            // DrawWheel.
            double val2 = Convert.ToDouble(val003 + val001);
            double val3 = Convert.ToDouble(val004 + val001);
            double val4 = Convert.ToDouble(val005 + val002);
            double val5 = Convert.ToDouble(val006 + val002);
            double angle, x1, y1, x2, y2;
            // Drawn from the highest index down, so lower-index planets are added later and render
            // on top where labels overlap.
            for (int i = lastPlanetIndex; i >= 0; i--)
            {
                angle = (planetDegrees[i] + degreeOffset) * Math.PI / 180.0;
                // Label corner at radius wheelRadius - 2 = 123, just inside the tick band.
                x1 = val2 - 2.0 + ((wheelRadius - 2) * (Math.Cos(angle)));
                y1 = val3 - 2.0 - ((wheelRadius - 2) * (Math.Sin(angle)));
                TextBlock label = new TextBlock();
                // Uid equals the planet index, at most 12, so RemoveDetailLabels keeps it.
                label.Uid = i.ToString();
                label.Text = planetNames[i].ToString();
                label.TextAlignment = TextAlignment.Center;
                label.Foreground = new SolidColorBrush(GlobalState.FontScheme.ColorRampA[i]);
                label.FontFamily = palette.TextFamily10;
                label.FontSize = fxt;
                Canvas.SetLeft(label, x1);
                Canvas.SetTop(label, y1);
                TextCanvas.Children.Add(label);
                // Blue marker runs from radius 131 to 140, ending on the outer circle.
                x1 = val2 + 5.0 + ((wheelRadius + 6) * (Math.Cos(angle)));
                y1 = val3 + 5.0 - ((wheelRadius + 6) * (Math.Sin(angle)));
                x2 = val4 + 1.0 + ((wheelRadius + 15) * (Math.Cos(angle)));
                y2 = val5 + 1.0 - ((wheelRadius + 15) * (Math.Sin(angle)));
                Line planetLine = new Line();
                planetLine.X1 = x1;
                planetLine.Y1 = y1;
                planetLine.X2 = x2;
                planetLine.Y2 = y2;
                planetLine.Stroke = Brushes.Blue;
                planetLine.StrokeThickness = 1;
                TextCanvas.Children.Add(planetLine);
            }
            if (chartKind == 1 || chartKind == 2)
            {
                for (int i = 1; i <= 12; i++)
                {
                    // Cusp line spans the inner circle (radius 43) to the outer circle (140); its
                    // numeral sits at radius 78 in the direction of the house midpoint.
                    angle = (houseCuspDegrees[i] + degreeOffset) * Math.PI / 180.0;
                    x1 = val2 + 5.0 + ((innerRadius - 10) * (Math.Cos(angle)));
                    y1 = val3 + 5.0 - ((innerRadius - 10) * (Math.Sin(angle)));
                    x2 = val4 + 1.0 + ((wheelRadius + 15) * (Math.Cos(angle)));
                    y2 = val5 + 1.0 - ((wheelRadius + 15) * (Math.Sin(angle)));
                    Line cuspLine = new Line();
                    cuspLine.X1 = x1;
                    cuspLine.Y1 = y1;
                    cuspLine.X2 = x2;
                    cuspLine.Y2 = y2;
                    cuspLine.Stroke = Brushes.Green;
                    cuspLine.StrokeThickness = 0.5;
                    cuspLine.StrokeDashArray = new DoubleCollection(new double[] { 4, 3 });
                    TextCanvas.Children.Add(cuspLine);
                    angle = (houseMidDegrees[i] + degreeOffset) * Math.PI / 180.0;
                    x1 = val2 + ((innerRadius + 25) * (Math.Cos(angle)));
                    y1 = val3 - ((innerRadius + 25) * (Math.Sin(angle)));
                    TextBlock tbm = new TextBlock();
                    tbm.Uid = i.ToString();
                    tbm.Text = romanNumbers[i - 1].ToString();
                    tbm.TextAlignment = TextAlignment.Center;
                    tbm.Foreground = Brushes.Green;
                    tbm.FontFamily = palette.TextFamily25;
                    tbm.FontSize = textSize;
                    Canvas.SetLeft(tbm, x1);
                    Canvas.SetTop(tbm, y1);
                    TextCanvas.Children.Add(tbm);
                }
            }
        }

        /// <summary>
        /// Steps the transit's date or time once, then recomputes current degrees; redrawing is
        /// left to the caller.
        /// </summary>
        public void ApplyTimeAdjustment()
        {
            AdjustDateTime();
            UpdateCurrentDegrees();
        }

        public void UpdateCurrentDegrees()
        {
            transit.TransitGetCurrentDegree(ref planetDegrees, ref weekDayIndex);
        }

        /// <summary>
        /// Rebuilds the outer layer: removes earlier Uid-above-100 elements, writes weekday, date
        /// and time near the center, and places each planet's label outside the outer circle with a
        /// red marker. Uses planetDegrees as last set and the degreeOffset from the last DrawChart,
        /// so DrawChart must have run at least once.
        /// </summary>
        public void DrawBirthInfo()
        {
            if (languageIndex == 0 || languageIndex == 11)
            {
                textSize = (int)palette.TextSize10 - 4;
            }
            else
            {
                textSize = (int)(palette.TextSize10 - 10.0);
            }
            RemoveDetailLabels();
            int i;
            double r, t, xt, pn, yt, qn, x, y, angle;
            double fxt = palette.TextSize10 - 4.0;
            TextBlock label = new TextBlock();
            label.Uid = "150";
            label.Text = dayNames[weekDayIndex];
            label.TextAlignment = TextAlignment.Center;
            label.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            label.FontFamily = palette.TextFamily23;
            label.FontSize = textSize;
            // centerX + innerRadius is 143, placing the day at (140,123), the date at (121,143)
            // and the time at (127,163), around the wheel center at (150,150).
            Canvas.SetLeft(label, centerX + innerRadius - 3);
            Canvas.SetTop(label, centerY + innerRadius - 20);
            TextCanvas.Children.Add(label);
            label = new TextBlock();
            label.Uid = "151";
            label.Text = transit.cDOB.DateToStr();
            label.TextAlignment = TextAlignment.Center;
            label.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            label.FontFamily = palette.TextFamily25;
            label.FontSize = textSize;
            Canvas.SetLeft(label, centerX + innerRadius - 22);
            Canvas.SetTop(label, centerY + innerRadius);
            TextCanvas.Children.Add(label);
            label = new TextBlock();
            label.Uid = "152";
            label.Text = transit.cTOB.TimeToStrFull();
            label.TextAlignment = TextAlignment.Center;
            label.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            label.FontFamily = palette.TextFamily25;
            label.FontSize = textSize;
            Canvas.SetLeft(label, centerX + innerRadius - 16);
            Canvas.SetTop(label, centerY + innerRadius + 20);
            TextCanvas.Children.Add(label);
            double val0 = (double)wheelRadius;
            double val1 = (double)(wheelRadius + 10);
            double val2 = (double)wheelLeft;
            double val3 = (double)wheelTop;
            double val4 = (double)(wheelLeft - 6);
            double val5 = (double)(wheelTop - 6);
            xt = Convert.ToDouble(originX + outerRadius);
            yt = Convert.ToDouble(originY + outerRadius);
            for (i = lastPlanetIndex; i >= 0; i--)
            {
                angle = (planetDegrees[i] + degreeOffset) * Math.PI / 180.0;
                // Label corner near radius outerRadius + 11 = 154, outside the tick scale.
                x = xt - 2 + ((outerRadius + 11) * (Math.Cos(angle)));
                y = yt - 2 - ((outerRadius + 11) * (Math.Sin(angle)));
                label = new TextBlock();
                label.Uid = Convert.ToString(i + 200);
                label.Text = planetNames[i].ToString();
                label.TextAlignment = TextAlignment.Center;
                label.Foreground = new SolidColorBrush(GlobalState.FontScheme.ColorRampA[i]);
                label.FontFamily = palette.TextFamily10;
                label.FontSize = fxt;
                Canvas.SetLeft(label, x);
                Canvas.SetTop(label, y);
                TextCanvas.Children.Add(label);
                xt = Convert.ToDouble(val2 + val0);
                yt = Convert.ToDouble(val3 + val0);
                pn = Convert.ToDouble(val4 + val1);
                qn = Convert.ToDouble(val5 + val1);
                // Red marker from radius 140 to 147, from the outer circle out to where the green
                // ticks end.
                x = xt + 5 + ((wheelRadius + 15) * (Math.Cos(angle)));
                y = yt + 5 - ((wheelRadius + 15) * (Math.Sin(angle)));
                r = pn + 1 + ((wheelRadius + 22) * (Math.Cos(angle)));
                t = qn + 1 - ((wheelRadius + 22) * (Math.Sin(angle)));
                Line line = new Line();
                // Uid 300 marks these lines for removal on the next call.
                line.Uid = "300";
                line.X1 = x;
                line.Y1 = y;
                line.X2 = r;
                line.Y2 = t;
                line.Stroke = Brushes.Red;
                line.StrokeThickness = 1;
                TextCanvas.Children.Add(line);
            }
        }

        /// <summary>
        /// Applies the single step chosen by adjustUnit and adjustDirection, then carries overflow
        /// upward: month into year, minute into hour, hour into day, day into month, and month into
        /// year again. Each carry runs at most once, which covers a single step.
        /// </summary>
        private void AdjustDateTime()
        {
            switch (adjustUnit)
            {
                case 0:
                    if (adjustDirection == 0)
                        transit.cTOB.Minute = transit.cTOB.Minute + 1;
                    else
                        transit.cTOB.Minute = transit.cTOB.Minute - 1;
                    break;
                case 1:
                    if (adjustDirection == 0)
                        transit.cTOB.Hour = transit.cTOB.Hour + 1;
                    else
                        transit.cTOB.Hour = transit.cTOB.Hour - 1;
                    break;
                case 2:
                    if (adjustDirection == 0)
                        transit.cDOB.Day = transit.cDOB.Day + 1;
                    else
                        transit.cDOB.Day = transit.cDOB.Day - 1;
                    break;
                case 3:
                    if (adjustDirection == 0)
                        transit.cDOB.Day = transit.cDOB.Day + 7;
                    else
                        transit.cDOB.Day = transit.cDOB.Day - 7;
                    break;
                case 4:
                    if (adjustDirection == 0)
                        transit.cDOB.Month = transit.cDOB.Month + 1;
                    else
                        transit.cDOB.Month = transit.cDOB.Month - 1;
                    break;
                case 5:
                    if (adjustDirection == 0)
                        transit.cDOB.Year = transit.cDOB.Year + 1;
                    else
                        transit.cDOB.Year = transit.cDOB.Year - 1;
                    break;
            }
            // Month wraps first so that the MonthDays lookups below see a month from 1 to 12 after
            // a month step.
            if (transit.cDOB.Month > 12)
            {
                transit.cDOB.Month = transit.cDOB.Month - 12;
                transit.cDOB.Year = transit.cDOB.Year + 1;
            }
            if (transit.cDOB.Month <= 0)
            {
                transit.cDOB.Month = 12 + transit.cDOB.Month;
                transit.cDOB.Year = transit.cDOB.Year - 1;
            }
            if (transit.cTOB.Minute > 59)
            {
                transit.cTOB.Hour = transit.cTOB.Hour + 1;
                transit.cTOB.Minute = transit.cTOB.Minute - 60;
            }
            if (transit.cTOB.Minute < 0)
            {
                transit.cTOB.Hour = transit.cTOB.Hour - 1;
                transit.cTOB.Minute = transit.cTOB.Minute + 60;
            }
            if (transit.cTOB.Hour > 23)
            {
                transit.cDOB.Day = transit.cDOB.Day + 1;
                transit.cTOB.Hour = transit.cTOB.Hour - 24;
            }
            if (transit.cTOB.Hour < 0)
            {
                transit.cDOB.Day = transit.cDOB.Day - 1;
                transit.cTOB.Hour = transit.cTOB.Hour + 24;
            }
            // Called with the current year before MonthDays is read.
            CalculationHelpers.UpdateFebruaryDays(transit.cDOB.Year);
            // Uses >=, so a day equal to the month's length rolls forward and the next check
            // brings it back: April 30 gives day 0 of May, then April 30 again; April 31 becomes
            // May 1.
            if (transit.cDOB.Day >= CalculationHelpers.MonthDays[transit.cDOB.Month])
            {
                transit.cDOB.Day = transit.cDOB.Day - CalculationHelpers.MonthDays[transit.cDOB.Month];
                transit.cDOB.Month = transit.cDOB.Month + 1;
            }
            // A day of 0 or less borrows from the previous month: March 0 becomes the last day of
            // February as MonthDays holds it for that year.
            if (transit.cDOB.Day <= 0)
            {
                transit.cDOB.Month = transit.cDOB.Month - 1;
                if (transit.cDOB.Month <= 0)
                {
                    transit.cDOB.Month = 12 + transit.cDOB.Month;
                    // The year drops only while positive, so stepping back from January at year 0
                    // or below keeps the year.
                    if (transit.cDOB.Year > 0)
                        transit.cDOB.Year = transit.cDOB.Year - 1;
                }
                transit.cDOB.Day = CalculationHelpers.MonthDays[transit.cDOB.Month] + transit.cDOB.Day;
            }
            // Second wrap catches a day carry that pushed December to month 13.
            if (transit.cDOB.Month > 12)
            {
                transit.cDOB.Month = transit.cDOB.Month - 12;
                transit.cDOB.Year = transit.cDOB.Year + 1;
            }
            if (transit.cDOB.Month <= 0)
            {
                transit.cDOB.Month = 12 + transit.cDOB.Month;
                transit.cDOB.Year = transit.cDOB.Year - 1;
            }
        }

        /// <summary>
        /// Makes calcSet the active set with PlanetDegreeCalcFlag cleared, steps the time,
        /// recomputes current degrees and redraws only the outer layer, then clears ActiveSet.
        /// </summary>
        public void RefreshDetails()
        {
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = calcSet;
            GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
            ApplyTimeAdjustment();
            DrawBirthInfo();
            GlobalFunction.ActiveSet = null;
        }

        /// <summary>
        /// Full redraw, in this order: DrawWheel sets geometry, DrawHouseNumbers runs DrawChart,
        /// which fills planetDegrees and degreeOffset, then UpdateCurrentDegrees overwrites
        /// planetDegrees before DrawBirthInfo plots them.
        /// </summary>
        public void RebuildChart()
        {
            ClearText();
            DrawWheel();
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = calcSet;
            GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
            DrawHouseNumbers();
            UpdateCurrentDegrees();
            DrawBirthInfo();
            GlobalFunction.ActiveSet = null;
        }

        /// <summary>
        /// Resets the transit through SetCurrentDateTime and redraws the outer layer; the inner
        /// drawing is kept.
        /// </summary>
        public void RefreshToNow()
        {
            transit.SetCurrentDateTime();
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = calcSet;
            GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
            UpdateCurrentDegrees();
            DrawBirthInfo();
            GlobalFunction.ActiveSet = null;
        }

        /// <summary>
        /// Parses st as the date and ov as the time into the transit, then recomputes and redraws
        /// the outer layer only, as RefreshToNow does.
        /// </summary>
        public void SetBirthData(string st, string ov)
        {
            transit.cDOB.StrToDtType(st);
            transit.cTOB.StrToTmType(ov);
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = calcSet;
            GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
            UpdateCurrentDegrees();
            DrawBirthInfo();
            GlobalFunction.ActiveSet = null;
        }
        #endregion
    }
}
