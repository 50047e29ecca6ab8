/*
 * Fills Hindi resource templates with calendar, panchang and chart values and lays the results out
 * as WPF elements on Page. The two text sections reload GlobalFunction.ActiveSet from activeSet,
 * run Astronomy and Panchang, and replace placeholder tags in the template. They then lay the text
 * out in two passes: a measuring loop tunes LineSpacing until the text nearly fills BlockHeight2,
 * and a render pass draws into a fresh SectionStack and PredictionBlock added to ContentPanel. The
 * chart and oil-bath sections place a Viewbox-wrapped grid or two centered text blocks.
 * LineSpacing, OverflowState, EmptyLineCount, PredictionBlock and the global ActiveSet are shared,
 * mutable state that each section changes.
 */
using System;
using System.Resources;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using DallaRa;
using System.Data;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Builds the main patrika text in three stages: placeholder substitution from calendar and
        /// panchang values, a spacing-fitting loop over the template with the shloka on top, and a
        /// render pass that draws the heading, a spacer and each fitted line into PredictionBlock.
        /// </summary>
        private void PrintLagnaPatrika(double left, double top, double right, double bottom,
            double width, double height)
        {
            int extra1 = 0, vikramiSamvat = 0, saka = 0, month = 0, extra2 = 0;
            // The same ResourceManager is passed by ref into every ExpandTemplateSegments call,
            // and each call returns the resource split into segments.
            ResourceManager rm = GlobalState.GetLanguageResourceManager("Hindi");

            // Segment 0 of PrnLagnaPatrikaStr is the whole template, and every later Replace works
            // on this one string.
            string text = GlobalState.ExpandTemplateSegments(rm.GetString("PrnLagnaPatrikaStr"), ref rm)[0];
            GlobalState.ExpandTemplateSegments(rm.GetString("AstroPlanetNm"), ref rm);
            string[] rasiNames = GlobalState.ExpandTemplateSegments(rm.GetString("AstroRasiNm"), ref rm);
            string[] nakshatraNames = GlobalState.ExpandTemplateSegments(rm.GetString("AstroNakshatraNm"), ref rm);
            string[] yogaNames = GlobalState.ExpandTemplateSegments(rm.GetString("AstroYogaNm"), ref rm);
            string[] karanNames = GlobalState.ExpandTemplateSegments(rm.GetString("AstroKaranNm"), ref rm);
            GlobalState.ExpandTemplateSegments(rm.GetString("AstroGanNm"), ref rm);
            GlobalState.ExpandTemplateSegments(rm.GetString("AstroNadiNm"), ref rm);
            GlobalState.ExpandTemplateSegments(rm.GetString("AstroVaranNm"), ref rm);
            GlobalState.ExpandTemplateSegments(rm.GetString("AstroVargaNm"), ref rm);
            GlobalState.ExpandTemplateSegments(rm.GetString("AstroYoniNm"), ref rm);
            GlobalState.ExpandTemplateSegments(rm.GetString("AstroAlphabetNm"), ref rm);
            GlobalState.ExpandTemplateSegments(rm.GetString("AstroAlphabetNmM"), ref rm);
            GlobalState.ExpandTemplateSegments(rm.GetString("AstroAlphabetNmF"), ref rm);
            GlobalState.ExpandTemplateSegments(rm.GetString("AstroYunjaNm"), ref rm);
            GlobalState.ExpandTemplateSegments(rm.GetString("AstroHansakNm"), ref rm);
            string[] monthNames = GlobalState.ExpandTemplateSegments(rm.GetString("AstroMahNm"), ref rm);
            string[] dayNames = GlobalState.ExpandTemplateSegments(rm.GetString("AstroDayNm"), ref rm);
            GlobalState.ExpandTemplateSegments(rm.GetString("AstroDayNm3"), ref rm);
            GlobalState.ExpandTemplateSegments(rm.GetString("AstroAyanNm"), ref rm);
            GlobalState.ExpandTemplateSegments(rm.GetString("AstroSeasonNm"), ref rm);
            string[] pakshaNames = GlobalState.ExpandTemplateSegments(rm.GetString("AstroPakshaNm"), ref rm);
            GlobalState.ExpandTemplateSegments(rm.GetString("AstroHouseNm"), ref rm);

            // ActiveSet is replaced with a fresh SetClass and loaded from activeSet before any
            // DayNum, Rasi or PlanetDegree value is read below.
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = new SetClass();

            GlobalFunction.ActiveSet.CopyInputVars(ref activeSet);
            // Astronomy is created only once and reused by later calls, but SetAstroData runs on
            // every print.
            if (Astronomy == null)
            {
                Astronomy = new Astronomy();
            }
            Astronomy.SetAstroData();

            dateTable = muhurtaProcess.CallFillDates(dateMode);

            // The date is always printed with two digits, so 5 becomes "05". The month name comes
            // from MonthNames, whose index is the month minus 1.
            text = text.Replace("<MuDOB(Day)>", String.Format("{0:D2}", StartDate.Day));
            text = text.Replace("<MonthNm(<MuDOB(Month)>)>", MonthNames[StartDate.Month - 1]);
            text = text.Replace("<MuDOB(Year)>", Convert.ToString(StartDate.Year));

            // sunRise and sunSet are on the same numeric scale as DayNum, because the IF tag
            // branch below compares them directly.
            double sunRise = Astronomy.SunRise(GlobalFunction.ActiveSet.DayNum);
            double sunSet = Astronomy.SunSet(GlobalFunction.ActiveSet.DayNum);
            DtType sunRiseDate = new DtType();
            // Converting sunrise back to a date lets its calendar Day be compared with
            // StartDate.Day.
            sunRiseDate.NumToDateType(sunRise);

            // DayNum is shifted by dZone/360 minus TCor/24, reduced by 1 and taken modulo 7,
            // giving a 0 to 6 index into dayNames; for example a shifted value of 15.4 leaves 1.4,
            // which truncates to index 1.
            short dayIndex = (short)CalculationHelpers.FloorRemainder(GlobalFunction.ActiveSet.DayNum + ((GlobalFunction.ActiveSet.dZone / 360d) - (GlobalFunction.ActiveSet.TCor / 24d)) - 1d, 7d);
            short prevDay = 0;
            // If sunrise falls on a different calendar day than StartDate, the weekday of the previous
            // day is printed. The index wraps from 0 to 6.
            if (sunRiseDate.Day == StartDate.Day)
            {
                text = text.Replace("<DayNm(<MuDay>)>", dayNames[dayIndex]);
            }
            else
            {
                if (dayIndex == 0)
                {
                    prevDay = 6;
                }
                else
                {
                    prevDay = (short)(dayIndex - 1);
                }
                text = text.Replace("<DayNm(<MuDay>)>", dayNames[prevDay]);
            }

            CalculationHelpers helpers = new CalculationHelpers();

            int paksha = 0;
            double[] panchangValues;
            double[] endTimes;
            Panchang panchang = new Panchang();

            panchang.CallPanchangCalc(StartDate, out panchangValues, out endTimes);
            // paksha and month come back 1-based, which is why both are reduced by 1 before
            // indexing their name arrays.
            panchang.CallAfterCalanderChange(StartDate, out paksha, out extra1, out vikramiSamvat, out saka,
                out month, out extra2);
            // Integer arithmetic then modulo 60: with saka 1945, (1945*22+4291)/1875 is 25, so
            // 1970 mod 60 gives index 50.
            int samvatsarIndex = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(saka + ((saka * 22 + 4291) / 1875), 60f));
            text = text.Replace("<MuVikramiSamvat>", Convert.ToString(vikramiSamvat));
            text = text.Replace("<MuSaka>", Convert.ToString(saka));
            // SamvatsarNm must hold at least 60 segments, because samvatsarIndex can reach 59.
            text = text.Replace("<MuSamvatsar>", GlobalState.ExpandTemplateSegments(rm.GetString("SamvatsarNm"), ref rm)[samvatsarIndex]);
            text = text.Replace("<MahNm(<MuMah>)>", monthNames[month - 1]);
            text = text.Replace("<PakshaNm(<MuPaksh>)>", pakshaNames[paksha - 1]);

            // The tithi value is printed as a raw number, not a name.
            text = text.Replace("<MuTithiAtSunrise>", Convert.ToString(panchangValues[4]));
            int degree, minute, second;
            // Only the degree and minute parts are printed, and the second part is discarded for
            // every ending time.
            helpers.SplitDegreeMinuteSecond(endTimes[0], out degree, out minute, out second);
            text = text.Replace("<MuTithiEndingTime-Ghati(Deg)>", Convert.ToString(degree));
            text = text.Replace("<MuTithiEndingTime-Ghati(Min)>", Convert.ToString(minute));

            // Unlike month and paksha, the panchang values at 9, 12 and 17 are used directly as
            // 0-based indexes.
            text = text.Replace("<NakshatraNm(<MuNakshatraAtSunRise>)>", nakshatraNames[(int)panchangValues[9]]);
            helpers.SplitDegreeMinuteSecond(endTimes[1], out degree, out minute, out second);
            text = text.Replace("<MuNakshatraEndingTime-Ghati(Deg)>", Convert.ToString(degree));
            text = text.Replace("<MuNakshatraEndingTime-Ghati(Min)>", Convert.ToString(minute));

            // The birth-time ghati is computed from the ActiveSet date and time of birth,
            // independent of sunrise.
            double ghati = Astronomy.TimeToGhati(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB);

            helpers.SplitDegreeMinuteSecond(ghati, out degree, out minute, out second);
            text = text.Replace("<MuTOBTime-Ghati(Deg)>", Convert.ToString(degree));
            text = text.Replace("<MuTOBTime-Ghati(Min)>", Convert.ToString(minute));

            byte[] avakhada;
            Teva teva = new Teva();
            teva.CallAvakhadaCalc(out avakhada);

            text = text.Replace("<YogaNm(<MuYogaAtSunRise>)>", yogaNames[(int)panchangValues[12]]);
            helpers.SplitDegreeMinuteSecond(endTimes[2], out degree, out minute, out second);
            text = text.Replace("<MuYogaEndingTime-Ghati(Deg)>", Convert.ToString(degree));
            text = text.Replace("<MuYogaEndingTime-Ghati(Min)>", Convert.ToString(minute));

            text = text.Replace("<KaranNm(<MuKaranAtBirth>)>", karanNames[(int)panchangValues[17]]);
            helpers.SplitDegreeMinuteSecond(endTimes[3], out degree, out minute, out second);
            text = text.Replace("<MuKaranEndingTime-Ghati(Deg)>", Convert.ToString(degree));
            text = text.Replace("<MuKaranEndingTime-Ghati(Min)>", Convert.ToString(minute));

            // The sunset-minus-sunrise span from TimeNum is scaled by 2.5; a span of 12 gives 30
            // for the day.
            double duration = (Astronomy.TimeNum(sunSet) - Astronomy.TimeNum(sunRise)) * 2.5;
            helpers.SplitDegreeMinuteSecond(duration, out degree, out minute, out second);
            text = text.Replace("<MuDayDuration-Ghati(Deg)>", Convert.ToString(degree));
            text = text.Replace("<MuDayDuration-Ghati(Min)>", Convert.ToString(minute));

            // Night is the complement to 60, so a day of 30 leaves a night of 30.
            duration = 60 - duration;
            helpers.SplitDegreeMinuteSecond(duration, out degree, out minute, out second);
            text = text.Replace("<MuNightDuration-Ghati(Deg)>", Convert.ToString(degree));
            text = text.Replace("<MuNightDuration-Ghati(Min)>", Convert.ToString(minute));

            // The template carries an IF/Else/Endif block; only one branch survives, and the three
            // markers plus all text between them are removed.
            string ifTag = "<IF(<TOB(0)>>=<SunRise(0)> and <TOB(0)><=<SunSet(0)>)>";
            Int32 ifTagLength = ifTag.Length;
            // All three markers must be present; when IndexOf returns -1, the Substring calls
            // below throw ArgumentOutOfRangeException.
            Int32 ifTagPos = text.IndexOf(ifTag);
            if (GlobalFunction.ActiveSet.DayNum >= sunRise &&
                GlobalFunction.ActiveSet.DayNum <= sunSet)
            {
                // Daytime branch: keeps the text between the end of the IF tag and "<Else>", then
                // resumes after "<Endif>" (7 characters).
                text = text.Substring(0, ifTagPos) + text.Substring(ifTagPos + ifTagLength, text.IndexOf("<Else>") - (ifTagPos + ifTagLength)) +
                    text.Substring(text.IndexOf("<Endif>") + 7);
            }
            else
            {
                // Night branch: keeps the text between "<Else>" (6 characters) and "<Endif>",
                // dropping the IF tag and the daytime branch.
                text = text.Substring(0, ifTagPos) + text.Substring(text.IndexOf("<Else>") + 6, text.IndexOf("<Endif>") -
                    (text.IndexOf("<Else>") + 6)) + text.Substring(text.IndexOf("<Endif>") + 7);
            }

            // alae is a 0-based index into rasiNames; a negative value prints dashes instead of a
            // sign and its two counts.
            if (alae >= 0)
            {
                text = text.Replace("<RasiNm(<MaleRasi>)>", rasiNames[alae]);
                // The count runs 1 to 12 from sign alae to the 1-based Rasi entry; with Rasi[1] 5
                // and alae 2, 5-1-2 is 2, giving 3.
                text = text.Replace("<MSuryaBala>",
                    Convert.ToString(CalculationHelpers.FloorRemainderFloat(GlobalFunction.ActiveSet.Rasi[1] - 1 - alae,
                    12f) + 1f));
                text = text.Replace("<MChandraBala>",
                    Convert.ToString(CalculationHelpers.FloorRemainderFloat(GlobalFunction.ActiveSet.Rasi[2] - 1 - alae,
                    12f) + 1f));
            }
            else
            {
                text = text.Replace("<RasiNm(<MaleRasi>)>",
                    "----------------------");
                text = text.Replace("<MSuryaBala>", "--------------------");
                text = text.Replace("<MChandraBala>", "--------------------");
            }
            // Same rule for alaf, except that the first count uses Rasi[5] instead of Rasi[1].
            if (alaf >= 0)
            {
                text = text.Replace("<RasiNm(<FemaleRasi>)>", rasiNames[alaf]);
                text = text.Replace("<FGuruBala>",
                    Convert.ToString(CalculationHelpers.FloorRemainderFloat(GlobalFunction.ActiveSet.Rasi[5] - 1 - alaf, 12f) + 1f));
                text = text.Replace("<FChandraBala>",
                    Convert.ToString(CalculationHelpers.FloorRemainderFloat(GlobalFunction.ActiveSet.Rasi[2] - 1 - alaf, 12f) + 1f));
            }
            else
            {
                text = text.Replace("<RasiNm(<FemaleRasi>)>", "--------------------");
                text = text.Replace("<FGuruBala>", "--------------------");
                text = text.Replace("<FChandraBala>", "--------------------");
            }

            // Rasi holds 1-based sign numbers, so 1 is subtracted to index rasiNames.
            text = text.Replace("<RasiNm(<MuSunRasi>)>", rasiNames[GlobalFunction.ActiveSet.Rasi[1] - 1]);
            // Reducing PlanetDegree[1] modulo 30 leaves the position within its sign; 95.5 leaves
            // 5.5.
            ghati = CalculationHelpers.FloorRemainder(GlobalFunction.ActiveSet.PlanetDegree[1], 30d);
            helpers.SplitDegreeMinuteSecond(ghati, out degree, out minute, out second);
            text = text.Replace("<MuSunRasi-(Deg)>", Convert.ToString(degree));
            text = text.Replace("<MuSunRasi-(Min)>", Convert.ToString(minute));
            text = text.Replace("<RasiNm(<MuAscendant>)>", rasiNames[GlobalFunction.ActiveSet.Rasi[0] - 1]);

            int[] timeValues = null;
            // CallFillTime runs before ShowTimesKundli, which supplies the CurrentIndex used to
            // pick an Alf entry below.
            timeTable = muhurtaProcess.CallFillTime(0, out avakhada, out timeValues);
            muhurtaProcess.ShowTimesKundli(0, 0, out kundliBuffer, out CurrentIndex);
            // A null VivahArray prints the fixed Separator-joined pair; otherwise the VivArr of
            // entry CurrentIndex is formatted by BuildRekhaString.
            text = text.Replace("<Lattadi>", Equals(muhurtaProcess.VivahArray, null)
                ? "1" + Separator + "1000000000" : BuildRekhaString(muhurtaProcess.Alf[CurrentIndex].VivArr));

            // SetupColumnLayout runs before ContentPanel.Width is read for the block widths.
            SetupColumnLayout(left, top, right, bottom, width, height);

            // Fitting measures the shloka, two blank lines and the body together, so the chosen
            // spacing leaves room for the heading drawn later.
            string fitText = GlobalState.ExpandTemplateSegments(rm.GetString("PrnLagnaPatrikaShloka"), ref rm)[0]
                + "\r\n\r\n" + text;
            CellFontSize = SmallFontSize2 - 3;
            PredictionFont = Fonts.TextFamily11;
            ResetMeasure();
            // Splitting on CRLF with None keeps empty entries, so blank template lines survive as
            // empty strings.
            string[] lines = fitText.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            string fitted = "";

            // This block receives the measuring pass only; it is replaced before rendering.
            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;

            // measured keeps the height returned for the last non-empty line fitted, and grown
            // records that spacing has been increased at least once.
            int consumed = 0;
            double measured = 0;
            bool grown = false;
            // Each pass measures all lines at the current LineSpacing, shrinking and restarting on
            // overflow or growing and repeating while space is left, until a stop condition sets
            // OverflowState to 100 or the text is close enough to BlockHeight2.
            while (true)
            {
                int index = 0;
                while (index < lines.Length)
                {
                    string line = lines[index];
                    // Empty lines are skipped only while OverflowState is 0; otherwise they count
                    // toward EmptyLineCount.
                    if (!(OverflowState == 0 && line == ""))
                    {
                        if (line.Length == 0)
                        {
                            EmptyLineCount++;
                        }
                        if (line.Length > 0)
                        {
                            measured = FitRemainingLines(width * ScaleX,
                                BlockHeight2, line + "\r\n", LineSpacing2, out fitted, ref OverflowState, lines.Length);
                        }
                        else
                        {
                            fitted = "";
                        }
                        // The trailing CRLF added before fitting is stripped so the fitted length
                        // can be compared with the original line.
                        if (fitted.EndsWith("\r\n"))
                        {
                            fitted = fitted.Substring(0, fitted.Length - 2);
                        }
                        // Overflow means either the height exceeded BlockHeight2 or
                        // FitRemainingLines returned fewer characters than the line holds.
                        if (measured > BlockHeight2 || line.Length != fitted.Length)
                        {
                            // After a growth step, an overflow means the previous spacing was the
                            // largest that fit, so spacing steps back by one and fitting ends.
                            if (grown)
                            {
                                LineSpacing--;
                                OverflowState = 100;
                                break;
                            }
                            // Spacing never goes below 1; at that floor fitting ends with whatever
                            // overflow remains.
                            if (LineSpacing <= 1)
                            {
                                OverflowState = 100;
                                break;
                            }
                            // Shrinking restarts measurement from the first line with a cleared
                            // measure, because every earlier line's height depends on the spacing.
                            LineSpacing--;
                            index = 0;
                            ResetMeasure();
                            continue;
                        }
                    }
                    index++;
                }
                // Spacing keeps growing while the measured height stays over 30 below
                // BlockHeight2; with BlockHeight2 500, 460 grows but 480 stops.
                if (!(measured < BlockHeight2 - 30) || OverflowState == 100)
                {
                    break;
                }
                grown = true;
                LineSpacing++;
                ResetMeasure();
            }

            // The measurement state is cleared so rendering at the final LineSpacing starts from
            // the top of the block.
            ResetMeasure();

            // A new panel and block replace the measuring ones, so nothing drawn during
            // measurement reaches the page.
            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;

            // The order of this array is the order WrapJustifiedText receives the values.
            string[] names = new string[] { akur.Name, GlobalFunction.ActiveSet.City };
            // Names and city are substituted only after fitting. The spacing was therefore chosen
            // on the placeholder text, and the real values are passed to WrapJustifiedText in the names array.
            text = text.Replace("<MaleName>", akur.Name);
            text = text.Replace("<MuCity>", GlobalFunction.ActiveSet.City);

            string shloka = GlobalState.ExpandTemplateSegments(rm.GetString("PrnLagnaPatrikaShloka"), ref rm)[0];
            // The heading is drawn separately at the scaled width, which is why the render pass
            // below splits only the body text.
            AddHeading(shloka, width * ScaleX, left, right, width, height);

            // The empty spacer below adds to EmptyLineCount like a blank template line.
            EmptyLineCount++;
            fitted = "";

            // An empty TextBlock whose line height is half the current spacing puts a small gap
            // between heading and body.
            TextBlock spacer = new TextBlock();
            spacer.FontSize = 6 * FontScale;
            spacer.Text = fitted;
            spacer.LineHeight = (LineSpacing * FontScale) / 2;
            spacer.Width = ContentPanel.Width;

            PredictionBlock.Inlines.Add(spacer);

            lines = text.Split(new string[] { "\r\n" }, StringSplitOptions.None);

            for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++)
            {
                string line = lines[lineIndex];
                if (!(OverflowState == 0 && line == ""))
                {
                    if (line.Length == 0)
                    {
                        EmptyLineCount++;
                    }
                    if (line.Length > 0)
                    {
                        // Each line is fitted again at the final spacing to get the text to draw;
                        // the returned height is not needed here.
                        FitRemainingLines(width * ScaleX,
                            BlockHeight2, line + "\r\n", LineSpacing2, out fitted, ref OverflowState, lines.Length);
                    }
                    else
                    {
                        fitted = "";
                    }
                    if (fitted.EndsWith("\r\n"))
                    {
                        fitted = fitted.Substring(0, fitted.Length - 2);
                    }

                    // WrapJustifiedText draws the fitted line into PredictionBlock, highlighting any of the names. It
                    // returns the number of characters it consumed.
                    consumed = TextLayout.WrapJustifiedText(fitted, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, names,
                        Fonts.TextFamily25.Source, GlobalState.DefaultScheme.ThemeColor03, GlobalState.DefaultScheme.ThemeColor27, ChartType, PredictionBlock);

                    line = line.Substring(consumed);
                }
            }
            // The block goes into SectionStack, then ContentPanel, then Page; only this last add
            // makes the section visible.
            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
            // LineSpacing is reset to 22 so the next section starts from that value instead of the
            // one this fit settled on.
            LineSpacing = 22;
        }

        /// <summary>
        /// Draws the sign chart from ActiveSet.Rasi into a fixed-size grid inside a uniformly
        /// stretching Viewbox, positioned on Page by the scaled left and top margins.
        /// </summary>
        private void PrintRasiChart(byte chartStyle, byte chartMode, double x, double rightMargin, double y, double bottomMargin, double width,
            double height)
        {
            double left = x;
            double right = rightMargin;
            double bottom = bottomMargin;

            // When IsDisabled is set, nothing is built and ActiveSet is left untouched.
            if (IsDisabled)
            {
                return;
            }

            // BaseOffset is cleared before ComputeScale and the margin conversions. The offsets used for
            // placement depend on it.
            BaseOffset = 0;

            // ComputeScale runs before ScaleHorizontal and ScaleVertical and before WidthScale and
            // HeightScale are read below.
            ComputeScale(width, height);
            double marginLeft = ScaleHorizontal(left);
            double marginTop = ScaleVertical(y);

            Grid chartGrid = new Grid();
            chartGrid.Width = width * WidthScale;
            chartGrid.Height = height * HeightScale;
            chartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            chartGrid.RowDefinitions.Add(new RowDefinition());

            Grid outerGrid = new Grid();
            outerGrid.RowDefinitions.Add(new RowDefinition());
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox viewbox = new Viewbox();

            // Left and top are converted to page scale, while right and bottom are applied as
            // given.
            outerGrid.Margin = new Thickness(marginLeft, marginTop, right, bottom);
            outerGrid.Width = width * WidthScale;
            outerGrid.Height = height * HeightScale;
            outerGrid.HorizontalAlignment = HorizontalAlignment.Stretch;

            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);

            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            // Uniform stretch scales the chart to the grid without distorting its aspect ratio.
            viewbox.Stretch = Stretch.Uniform;

            // ActiveSet is rebuilt so BuildChartCell reads the Rasi values of the current input
            // set.
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = new SetClass();

            GlobalFunction.ActiveSet.CopyInputVars(ref activeSet);
            if (Equals(Astronomy, null))
            {
                Astronomy = new Astronomy();
            }
            Astronomy.SetAstroData();

            ResourceManager rm = GlobalState.GetLanguageResourceManager("Hindi");
            // Segment 2 of PrnLagnaPatrikaBaanTel is the label passed to the chart;
            // PrintPanchOilBath uses segment 0 of the same resource as its title.
            string baanTel = GlobalState.ExpandTemplateSegments(rm.GetString("PrnLagnaPatrikaBaanTel"), ref rm)[2];

            BuildChartCell(chartStyle, chartMode, baanTel, GlobalFunction.ActiveSet.Rasi, 0, 0, 0, 0, width, height, Fonts.TextFamily11);

            // MainGrid is placed in the chart grid's single cell after BuildChartCell has run.
            Grid.SetRow(MainGrid, 0);
            Grid.SetColumn(MainGrid, 0);

            chartGrid.Children.Add(MainGrid);
            viewbox.Child = chartGrid;
            outerGrid.Children.Add(viewbox);
            Page.Children.Add(outerGrid);

            // Unlike the text sections, the chart clears ActiveSet when it is done.
            GlobalFunction.ActiveSet = null;
        }

        /// <summary>
        /// Builds the second patrika text with the date, weekday, Vikrami Samvat, paksha, tithi,
        /// the two cities and the father and grandfather names of both sets, using the same
        /// fit-then-render layout as PrintLagnaPatrika.
        /// </summary>
        private void PrintGrandParentsChart(double left, double top, double right, double bottom,
            double width, double height)
        {

            int extra1 = 0, vikramiSamvat = 0, saka = 0, month = 0, extra2 = 0;
            ResourceManager rm = GlobalState.GetLanguageResourceManager("Hindi");

            // Segment 0 of PrnLagnaPatrikaStr2 is the whole template for this section.
            string text = GlobalState.ExpandTemplateSegments(rm.GetString("PrnLagnaPatrikaStr2"), ref rm)[0];
            GlobalState.ExpandTemplateSegments(rm.GetString("AstroPlanetNm"), ref rm);
            GlobalState.ExpandTemplateSegments(rm.GetString("AstroRasiNm"), ref rm);
            GlobalState.ExpandTemplateSegments(rm.GetString("AstroNakshatraNm"), ref rm);
            GlobalState.ExpandTemplateSegments(rm.GetString("AstroYogaNm"), ref rm);
            GlobalState.ExpandTemplateSegments(rm.GetString("AstroKaranNm"), ref rm);
            GlobalState.ExpandTemplateSegments(rm.GetString("AstroGanNm"), ref rm);
            GlobalState.ExpandTemplateSegments(rm.GetString("AstroNadiNm"), ref rm);
            GlobalState.ExpandTemplateSegments(rm.GetString("AstroVaranNm"), ref rm);
            GlobalState.ExpandTemplateSegments(rm.GetString("AstroVargaNm"), ref rm);
            GlobalState.ExpandTemplateSegments(rm.GetString("AstroYoniNm"), ref rm);
            GlobalState.ExpandTemplateSegments(rm.GetString("AstroAlphabetNm"), ref rm);
            GlobalState.ExpandTemplateSegments(rm.GetString("AstroAlphabetNmM"), ref rm);
            GlobalState.ExpandTemplateSegments(rm.GetString("AstroAlphabetNmF"), ref rm);
            GlobalState.ExpandTemplateSegments(rm.GetString("AstroYunjaNm"), ref rm);
            GlobalState.ExpandTemplateSegments(rm.GetString("AstroHansakNm"), ref rm);
            GlobalState.ExpandTemplateSegments(rm.GetString("AstroMahNm"), ref rm);
            string[] dayNames = GlobalState.ExpandTemplateSegments(rm.GetString("AstroDayNm"), ref rm);
            GlobalState.ExpandTemplateSegments(rm.GetString("AstroDayNm3"), ref rm);
            GlobalState.ExpandTemplateSegments(rm.GetString("AstroAyanNm"), ref rm);
            GlobalState.ExpandTemplateSegments(rm.GetString("AstroSeasonNm"), ref rm);
            string[] pakshaNames = GlobalState.ExpandTemplateSegments(rm.GetString("AstroPakshaNm"), ref rm);
            GlobalState.ExpandTemplateSegments(rm.GetString("AstroHouseNm"), ref rm);

            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = new SetClass();

            GlobalFunction.ActiveSet.CopyInputVars(ref activeSet);
            if (Astronomy == null)
            {
                Astronomy = new Astronomy();
            }
            Astronomy.SetAstroData();

            // The date and weekday are derived exactly as in PrintLagnaPatrika, so changes to one
            // usually belong in both.
            text = text.Replace("<MuDOB(Day)>", String.Format("{0:D2}", StartDate.Day));
            text = text.Replace("<MonthNm(<MuDOB(Month)>)>", MonthNames[StartDate.Month - 1]);
            text = text.Replace("<MuDOB(Year)>", Convert.ToString(StartDate.Year));

            double sunRise = Astronomy.SunRise(GlobalFunction.ActiveSet.DayNum);
            Astronomy.SunSet(GlobalFunction.ActiveSet.DayNum);
            DtType sunRiseDate = new DtType();
            sunRiseDate.NumToDateType(sunRise);
            short dayIndex = (short)CalculationHelpers.FloorRemainder(GlobalFunction.ActiveSet.DayNum + ((GlobalFunction.ActiveSet.dZone / 360d) - (GlobalFunction.ActiveSet.TCor / 24d)) - 1d, 7d);
            short prevDay = 0;
            if (sunRiseDate.Day == StartDate.Day)
            {
                text = text.Replace("<DayNm(<MuDay>)>", dayNames[dayIndex]);
            }
            else
            {
                if (dayIndex == 0)
                {
                    prevDay = 6;
                }
                else
                {
                    prevDay = (short)(dayIndex - 1);
                }
                text = text.Replace("<DayNm(<MuDay>)>", dayNames[prevDay]);
            }

            int paksha = 0;
            double[] panchangValues;
            double[] endTimes;
            Panchang panchang = new Panchang();
            // Only paksha, vikramiSamvat and the tithi value are printed here.
            panchang.CallPanchangCalc(StartDate, out panchangValues, out endTimes);
            panchang.CallAfterCalanderChange(StartDate, out paksha, out extra1, out vikramiSamvat, out saka,
                out month, out extra2);

            text = text.Replace("<MuVikramiSamvat>", Convert.ToString(vikramiSamvat));

            text = text.Replace("<PakshaNm(<MuPaksh>)>", pakshaNames[paksha - 1]);

            text = text.Replace("<MuTithiAtSunrise>", Convert.ToString(panchangValues[4]));

            // Parse overwrites Source and Target on each call. The female set is therefore loaded first
            // and its two values are saved. After the second call, Source and Target hold the values for
            // the MaleSetIndex set.
            GlobalState.DataServerInfoValue.Parse(GlobalState.SetBuffers[FemaleSetIndex].ToString());
            string femaleGrandFather = GlobalState.DataServerInfoValue.Source;
            string femaleFather = GlobalState.DataServerInfoValue.Target;

            // This parse leaves Source and Target holding the values for the MaleSetIndex set,
            // which are used below.
            GlobalState.DataServerInfoValue.Parse(GlobalState.SetBuffers[MaleSetIndex].ToString());

            SetupColumnLayout(left, top, right, bottom, width, height);

            // Unlike the main patrika, no shloka is prepended, because this section has no
            // heading.
            string fitText = text;
            CellFontSize = SmallFontSize2 - 3;
            PredictionFont = Fonts.TextFamily11;
            ResetMeasure();
            string[] lines = fitText.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            string fitted = "";

            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            int consumed = 0;
            double measured = 0;
            bool grown = false;
            // Same grow and shrink rule as PrintLagnaPatrika, but overflow is detected from the
            // text AppendLines could not place instead of a length comparison.
            while (true)
            {
                int index = 0;
                while (index < lines.Length)
                {
                    string line = lines[index];
                    if (!(OverflowState == 0 && line == ""))
                    {
                        if (line.Length == 0)
                        {
                            EmptyLineCount++;
                        }
                        if (line.Length > 0)
                        {
                            measured = FitRemainingLines(width * ScaleX,
                                BlockHeight2, line + "\r\n", LineSpacing2, out fitted, ref OverflowState, lines.Length);
                        }
                        else
                        {
                            fitted = "";
                        }

                        // During measurement, AppendLines reports how much of the line it placed. Any
                        // remainder means the line did not fit, which triggers the same
                        // shrink-and-restart rule as in the main patrika.
                        consumed = TextLayout.AppendLines(fitted, line, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale,
                            GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);

                        line = line.Substring(consumed);
                        // Any remainder after consumed characters means the line did not fit at
                        // this spacing.
                        if (line.Length > 0)
                        {
                            if (grown)
                            {
                                LineSpacing--;
                                OverflowState = 100;
                                break;
                            }
                            if (LineSpacing <= 1)
                            {
                                OverflowState = 100;
                                break;
                            }
                            LineSpacing--;
                            index = 0;
                            ResetMeasure();
                            continue;
                        }
                    }
                    index++;
                }
                // The loop stops once the text is within 30 of BlockHeight2 or a stop condition
                // set OverflowState to 100.
                if (!(measured < BlockHeight2 - 30) || OverflowState == 100)
                {
                    break;
                }
                grown = true;
                LineSpacing++;
                ResetMeasure();
            }

            ResetMeasure();
            // The fresh block discards the lines AppendLines drew while measuring.
            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;

            // This array is built before the substitutions and passed to WrapJustifiedText so the names can be
            // styled. The order of its six values matches what WrapJustifiedText receives.
            string[] names = new string[] { akur.City, akut.City,
                GlobalState.DataServerInfoValue.Source, femaleGrandFather, GlobalState.DataServerInfoValue.Target, femaleFather };

            // Cities and names are substituted only after fitting, so spacing was chosen on the
            // placeholder text.
            text = text.Replace("<MaleCity>", akur.City);
            text = text.Replace("<FemaleCity>", akut.City);

            // Each of the four names falls back to a dash line when its string is empty, so no
            // placeholder tag is left in the printed text.
            if (GlobalState.DataServerInfoValue.Source.Length > 0)
            {
                text = text.Replace("<MaleGrandFather>", GlobalState.DataServerInfoValue.Source);
            }
            else
            {
                text = text.Replace("<MaleGrandFather>", "---------------------");
            }
            if (femaleGrandFather.Length > 0)
            {
                text = text.Replace("<FemaleGrandFather>", femaleGrandFather);
            }
            else
            {
                text = text.Replace("<FemaleGrandFather>", "---------------------");
            }
            if (GlobalState.DataServerInfoValue.Target.Length > 0)
            {
                text = text.Replace("<MaleFather>", GlobalState.DataServerInfoValue.Target);
            }
            else
            {
                text = text.Replace("<MaleFather>", "---------------------");
            }
            if (femaleFather.Length > 0)
            {
                text = text.Replace("<FemaleFather>", femaleFather);
            }
            else
            {
                text = text.Replace("<FemaleFather>", "---------------------");
            }

            lines = text.Split(new string[] { "\r\n" }, StringSplitOptions.None);

            // The render pass repeats the per-line fit at the final spacing and draws through
            // WrapJustifiedText with the six-value names array.
            for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++)
            {
                string line = lines[lineIndex];
                if (!(OverflowState == 0 && line == ""))
                {
                    if (line.Length == 0)
                    {
                        EmptyLineCount++;
                    }
                    if (line.Length > 0)
                    {
                        FitRemainingLines(width * ScaleX,
                            BlockHeight2, line + "\r\n", LineSpacing2, out fitted, ref OverflowState, lines.Length);
                    }
                    else
                    {
                        fitted = "";
                    }

                    if (fitted.EndsWith("\r\n"))
                    {
                        fitted = fitted.Substring(0, fitted.Length - 2);
                    }

                    consumed = TextLayout.WrapJustifiedText(fitted, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, names,
                        Fonts.TextFamily25.Source, GlobalState.DefaultScheme.ThemeColor03, GlobalState.DefaultScheme.ThemeColor27, ChartType, PredictionBlock);

                    line = line.Substring(consumed);
                }
            }
            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
            // LineSpacing is reset to 22 for the next section.
            LineSpacing = 22;

        }

        /// <summary>
        /// Draws a centered title and one centered text chosen by alae, without the spacing-fitting
        /// loop the other text sections use.
        /// </summary>
        private void PrintPanchOilBath(double left, double top, double right, double bottom,
            double width, double height)
        {

            ResourceManager rm = GlobalState.GetLanguageResourceManager("Hindi");

            // SetupColumnLayout runs before ContentPanel.Width is read below.
            SetupColumnLayout(left, top, right, bottom, width, height);

            string[] baanTelText = GlobalState.ExpandTemplateSegments(rm.GetString("PrnLagnaPatrikaBaanTel"), ref rm);
            PredictionFont = Fonts.TextFamily11;
            ResetMeasure();

            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();
            PredictionBlock.Height = BlockHeight2;
            // Line height comes straight from the current LineSpacing, since no fitting adjusts it
            // here.
            PredictionBlock.LineHeight = LineSpacing * FontScale;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
            PredictionBlock.FontFamily = Fonts.TextFamily11;
            PredictionBlock.TextAlignment = TextAlignment.Justify;

            // The result is truncated to int; a HeaderFontBase of 20 with FontScale 1.5 gives 25.
            CellFontSize = (int)((HeaderFontBase - 3) * FontScale);

            // Segment 0 of PrnLagnaPatrikaBaanTel is the title, drawn in TextFamily26 at
            // TitleFontSize.
            TextBlock line = new TextBlock();
            line.Width = ContentPanel.Width;
            line.FontSize = TitleFontSize;
            line.FontFamily = Fonts.TextFamily26;
            line.HorizontalAlignment = HorizontalAlignment.Center;
            line.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            line.Text = baanTelText[0];
            line.TextAlignment = TextAlignment.Center;
            PredictionBlock.Inlines.Add(line);

            line = new TextBlock();
            line.Width = ContentPanel.Width;
            line.FontSize = CellFontSize;
            line.FontFamily = Fonts.TextFamily25;
            line.HorizontalAlignment = HorizontalAlignment.Center;
            line.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
            // PanchOilBathStr needs at least alae+1 segments; a negative alae falls back to
            // segment 0.
            if (alae >= 0)
            {
                line.Text = GlobalState.ExpandTemplateSegments(rm.GetString("PanchOilBathStr"), ref rm)[alae];
            }
            else
            {
                line.Text = GlobalState.ExpandTemplateSegments(rm.GetString("PanchOilBathStr"), ref rm)[0];
            }
            line.TextAlignment = TextAlignment.Center;
            PredictionBlock.Inlines.Add(line);
            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);

        }
    }
}
