/*
 * Builds the content of the PredictionDocument FlowDocument for several kinds of prediction. The
 * monthly builder lays out a chart and a planet table in nested grids. It then fills a dated notes
 * template and appends the text the varshPhal object produces. The mundane, samvatsar and transit
 * views call a Mundane calculator and show GlobalFunction.gPredictionText as one justified
 * paragraph. Each view clears the document before adding its paragraph and records the document
 * font family in aket, and the three text-only views also keep the shown text in akes.
 * RunPredictionByKind picks a builder from pendingState and MatchingIndex.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrediction.xaml
    /// </summary>
    public sealed partial class LeoPrediction : UserControl
    {
        /// <summary>
        /// Builds the monthly report as one Paragraph: a chart and a planet table in a two-row
        /// grid, then a notes line with the period's start and end date-times filled in, then the
        /// generated prediction text. It reads monthIndex, Variant and varshPhal, and at the end
        /// resets GlobalFunction.PredictionFromDBFlag to false.
        /// </summary>
        private void BuildMonthlyPrediction()
        {
            // Cleared first so that a repeated call replaces the previous report instead of
            // appending to it.
            this.PredictionDocument.Blocks.Clear();
            _ = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnNumGraphStr"), ref this.LanguageResources)[0];
            ThemePalette palette = default(ThemePalette);
            FontFamily fontFamily = new FontFamily();
            Paragraph paragraph = new Paragraph();
            DtType toDate = new DtType();
            TmType toTime = new TmType();
            DtType fromDate = new DtType();
            TmType fromTime = new TmType();
            TextBlock textBlock = new TextBlock();
            // The out values are the period boundaries; fromDate/fromTime and toDate/toTime later
            // replace the <FromDate> and <ToDate> tokens of the notes template.
            this.varshPhal.CallMonthlyPrediction((byte)this.monthIndex, out toDate, out toTime, out fromDate, out fromTime);
            double chartSize;
            // Chart side is half of AyanamsaValue with a floor of 100: e.g. 500 gives 250, while
            // 150 gives 75, which is raised to 100.
            if (this.AyanamsaValue / 2.0 < 100.0)
            {
                chartSize = 100.0;
            }
            else
            {
                chartSize = (this.AyanamsaValue / 2.0);
            }
            palette = GlobalState.LoadDefaultFontScheme();
            // Value 1 picks TextFamily11 and 2 picks TextFamily16; any other value keeps the empty
            // FontFamily created above. This family is used for the spacer lines and the plain
            // words of the notes.
            if (GlobalFunction.PredictionFontFamily == 1)
            {
                fontFamily = palette.TextFamily11;
            }
            else if (GlobalFunction.PredictionFontFamily == 2)
            {
                fontFamily = palette.TextFamily16;
            }
            TextBlock textBlock2 = new TextBlock();
            // Inner one-cell grid, chartSize wide, that holds the chart and goes into row 0 of
            // grid2.
            Grid grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.Width = chartSize;
            // grid2 is the outer container, as wide as AyanamsaValue and centred; row 0 takes the
            // chart and row 1 the planet table.
            Grid grid2 = new Grid();
            grid2.RowDefinitions.Add(new RowDefinition());
            grid2.RowDefinitions.Add(new RowDefinition());
            grid2.ColumnDefinitions.Add(new ColumnDefinition());
            new Viewbox();
            grid2.Width = this.AyanamsaValue;
            grid2.HorizontalAlignment = HorizontalAlignment.Center;
            Grid.SetRow(grid, 0);
            Grid.SetColumn(grid, 0);
            Viewbox viewbox = new Viewbox();
            StackPanel stackPanel = new StackPanel();
            viewbox = new Viewbox();
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            // Fill stretches the chart to the cell of the viewbox in both directions.
            viewbox.Stretch = Stretch.Fill;
            // A new chart replaces PredictionChart on every call; its design width and height are
            // both chartSize, the same width given to its cell.
            this.PredictionChart = new LeoChart();
            this.PredictionChart.SetDesignWidth(chartSize);
            this.PredictionChart.SetDesignHeight(chartSize);
            this.PredictionChart.SetOriginX(0.0);
            this.PredictionChart.SetOriginY(0.0);
            this.PredictionChart.SetPackageType((byte)GlobalFunction.gPackageType);
            this.PredictionChart.UseAltTheme = false;
            this.PredictionChart.ShowPlanets = false;
            this.PredictionChart.ShowAspects = false;
            this.PredictionChart.SetColorScheme(GlobalState.DisplayColorScheme);
            this.PredictionChart.SetLanguage(this.akem);
            this.PredictionChart.SetChartLayout(this.Section);
            this.PredictionChart.SetTransitFlag(this.akep);
            this.PredictionChart.SetVarshPhal(this.varshPhal);
            // The year passed is Variant plus monthIndex, narrowed to short; e.g. Variant 10 and
            // monthIndex 3 give 13.
            this.PredictionChart.SetVarshYear((short)(this.Variant + this.monthIndex));
            this.PredictionChart.SetChartType(0);
            stackPanel.Children.Add(this.PredictionChart);
            viewbox.Child = stackPanel;
            grid.Children.Add(viewbox);
            grid2.Children.Add(grid);
            // grid is reused for the table: five columns, 40 units narrower than grid2, placed in
            // row 1 of grid2.
            grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.Width = this.AyanamsaValue - 40.0;
            Grid.SetRow(grid, 1);
            Grid.SetColumn(grid, 0);
            stackPanel = new StackPanel();
            viewbox = new Viewbox();
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.Stretch = Stretch.Fill;
            double[] degrees = null;
            byte[] positions = null;
            byte[] signs = null;
            byte[] nakshatras = null;
            int[] planetValues = null;
            int planetCount = 0;
            double ascendantDegree = 0.0;
            TextBlock element;
            int row = -1;
            // Fills the per-planet arrays; the table below reads entries 0 to 9 of degrees, signs
            // and nakshatras, so each must hold at least ten values.
            this.varshPhal.CallVarshPlanetDegreeCalc(out degrees, out signs, out nakshatras, out positions, out planetValues, out planetCount, out ascendantDegree);
            float[] strengths = null;
            byte[] candidates = null;
            byte[] lords = null;
            byte varsheshwar = 0;
            // Of these outputs, varsheshwar is the one the table reads, as an index into aked for
            // its last line.
            this.varshPhal.CallVarshphalVarsheshwar(out candidates, out strengths, out lords, out varsheshwar);
            CalculationHelpers helpers = new CalculationHelpers();
            // Segment 1 of the expanded AstroMunthaNm resource is the caption of the extra row
            // that follows the ten planet rows.
            string munthaLabel = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroMunthaNm"), ref this.LanguageResources)[1];
            string notes = "";
            string cellText = "";
            // Column headers are segments 6, 5, 4, 1 and 3 of the same resource, in that order,
            // for columns 0 to 4; each entry expands the resource again.
            string[] headers = new string[]
            {
                GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnVPlanetDegreeStr"), ref this.LanguageResources)[6],
                GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnVPlanetDegreeStr"), ref this.LanguageResources)[5],
                GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnVPlanetDegreeStr"), ref this.LanguageResources)[4],
                GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnVPlanetDegreeStr"), ref this.LanguageResources)[1],
                GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnVPlanetDegreeStr"), ref this.LanguageResources)[3]
            };
            grid.RowDefinitions.Add(new RowDefinition());
            // row starts at -1 and is incremented right after each RowDefinition is added, so it
            // always equals the index of the row just created; the header row is 0.
            row++;
            for (int column = 0; column < headers.Length; column++)
            {
                element = new TextBlock
                {
                    FontSize = (double)this.aken,
                    FontFamily = this.akeq.TextFamily08,
                    Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03),
                    HorizontalAlignment = HorizontalAlignment.Left,
                    VerticalAlignment = VerticalAlignment.Center,
                    Margin = new Thickness(0.0, 5.0, 0.0, 0.0),
                    Text = headers[column]
                };
                Grid.SetRow(element, row);
                Grid.SetColumn(element, column);
                grid.Children.Add(element);
            }
            // Ten planet rows, grid rows 1 to 10. Each holds the name from aked, an akel entry
            // chosen by VarshPhalSet.Retro, the sign name from akec, the nakshatra name and the
            // formatted degree. Every cell uses aken as its font size.
            for (int i = 0; i < 10; i++)
            {
                grid.RowDefinitions.Add(new RowDefinition());
                row++;
                element = new TextBlock
                {
                    FontSize = (double)this.aken,
                    FontFamily = this.akeq.TextFamily03,
                    Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05),
                    HorizontalAlignment = HorizontalAlignment.Left,
                    VerticalAlignment = VerticalAlignment.Center,
                    Text = this.aked[i]
                };
                Grid.SetRow(element, row);
                Grid.SetColumn(element, 0);
                grid.Children.Add(element);
                element = new TextBlock
                {
                    FontSize = (double)this.aken,
                    FontFamily = this.akeq.TextFamily05,
                    Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10),
                    HorizontalAlignment = HorizontalAlignment.Left,
                    VerticalAlignment = VerticalAlignment.Center,
                    Text = this.akel[(int)GlobalFunction.VarshPhalSet.Retro[i]]
                };
                Grid.SetRow(element, row);
                Grid.SetColumn(element, 1);
                grid.Children.Add(element);
                element = new TextBlock
                {
                    FontSize = (double)this.aken,
                    FontFamily = this.akeq.TextFamily05,
                    Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10),
                    HorizontalAlignment = HorizontalAlignment.Left,
                    VerticalAlignment = VerticalAlignment.Center,
                    Text = this.akec[(int)signs[i]]
                };
                Grid.SetRow(element, row);
                Grid.SetColumn(element, 2);
                grid.Children.Add(element);
                element = new TextBlock
                {
                    FontSize = (double)this.aken,
                    FontFamily = this.akeq.TextFamily05,
                    Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10),
                    HorizontalAlignment = HorizontalAlignment.Left,
                    VerticalAlignment = VerticalAlignment.Center,
                    Text = this.nakshatraNames[(int)nakshatras[i]]
                };
                Grid.SetRow(element, row);
                Grid.SetColumn(element, 3);
                grid.Children.Add(element);
                // Turns the degree value into the display string in cellText, which the fifth
                // column shows.
                helpers.FormatHourMinuteSecondRound(degrees[i], out cellText);
                element = new TextBlock
                {
                    FontSize = (double)this.aken,
                    FontFamily = this.akeq.TextFamily25,
                    Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10),
                    HorizontalAlignment = HorizontalAlignment.Left,
                    VerticalAlignment = VerticalAlignment.Center,
                    Text = cellText
                };
                Grid.SetRow(element, row);
                Grid.SetColumn(element, 4);
                grid.Children.Add(element);
            }
            // Row 11 shows the entry at index 10 of GlobalFunction.VarshPhalSet under munthaLabel;
            // its second column always shows akel[0], centred.
            grid.RowDefinitions.Add(new RowDefinition());
            row++;
            element = new TextBlock
            {
                Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05),
                FontSize = (double)this.aken,
                FontFamily = this.akeq.TextFamily03,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Center,
                Text = munthaLabel
            };
            Grid.SetRow(element, row);
            Grid.SetColumn(element, 0);
            grid.Children.Add(element);
            element = new TextBlock
            {
                Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10),
                FontSize = (double)this.aken,
                FontFamily = this.akeq.TextFamily05,
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
                Text = this.akel[0]
            };
            Grid.SetRow(element, row);
            Grid.SetColumn(element, 1);
            grid.Children.Add(element);
            // Rasi[10] and Nakshatra[10] are used as 1-based numbers, so 1 is subtracted before
            // indexing; a Rasi value of 1 selects akec[0]. A value of 0 would give index -1 and
            // throw IndexOutOfRangeException.
            element = new TextBlock
            {
                Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10),
                FontSize = (double)this.aken,
                FontFamily = this.akeq.TextFamily05,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Center,
                Text = this.akec[GlobalFunction.VarshPhalSet.Rasi[10] - 1]
            };
            Grid.SetRow(element, row);
            Grid.SetColumn(element, 2);
            grid.Children.Add(element);
            element = new TextBlock
            {
                Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10),
                FontSize = (double)this.aken,
                FontFamily = this.akeq.TextFamily05,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Center,
                Text = this.nakshatraNames[GlobalFunction.VarshPhalSet.Nakshatra[10] - 1]
            };
            Grid.SetRow(element, row);
            Grid.SetColumn(element, 3);
            grid.Children.Add(element);
            // The degree is reduced by 30 before formatting, so a value such as 45.5 shows as
            // 15.5, the part past the last multiple of 30.
            helpers.FormatHourMinuteSecondRound(CalculationHelpers.FloorRemainder(GlobalFunction.VarshPhalSet.PlanetDegree[10], 30.0), out cellText);
            element = new TextBlock
            {
                Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10),
                FontSize = (double)this.aken,
                FontFamily = this.akeq.TextFamily25,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Center,
                Text = cellText
            };
            Grid.SetRow(element, row);
            Grid.SetColumn(element, 4);
            grid.Children.Add(element);
            // Two rows are added: row 12 stays empty as a gap and row 13 carries the bold caption
            // line.
            grid.RowDefinitions.Add(new RowDefinition());
            row++;
            grid.RowDefinitions.Add(new RowDefinition());
            row++;
            element = new TextBlock();
            Grid.SetRow(element, row);
            Grid.SetColumn(element, 0);
            // Spans columns 0 to 3 so the caption and its value are not squeezed into a single
            // cell.
            Grid.SetColumnSpan(element, 4);
            element.HorizontalAlignment = HorizontalAlignment.Left;
            element.VerticalAlignment = VerticalAlignment.Center;
            Run run = new Run();
            run.FontWeight = FontWeights.Bold;
            run.FontFamily = this.akeq.TextFamily01;
            // Three runs build "caption : name" from segment 5 of PrnVarshPhalHeader, a separator
            // and aked[varsheshwar], all in ThemeColor25.
            run.Text = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnVarshPhalHeader"), ref this.LanguageResources)[5];
            run.FontSize = (double)this.aken;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor25);
            element.Inlines.Add(run);
            run = new Run();
            run.FontWeight = FontWeights.Bold;
            run.FontFamily = this.akeq.TextFamily25;
            run.Text = " : ";
            run.FontSize = (double)this.aken;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor25);
            element.Inlines.Add(run);
            run = new Run();
            run.FontFamily = this.akeq.TextFamily01;
            run.Text = this.aked[(int)varsheshwar];
            run.FontSize = (double)this.aken;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor25);
            element.Inlines.Add(run);
            grid.Children.Add(element);
            grid2.Children.Add(grid);
            // The whole grid2 tree is placed inline in the paragraph and followed by a centred
            // spacer line.
            paragraph.Inlines.Add(grid2);
            textBlock2 = new TextBlock();
            textBlock2.FontFamily = fontFamily;
            textBlock2.FontSize = (double)this.aken;
            textBlock2.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            textBlock2.TextAlignment = TextAlignment.Center;
            textBlock2.Text = " \r\n";
            paragraph.Inlines.Add(textBlock2);
            // The notes text is a template of space-separated words; a word enclosed in angle
            // brackets is a placeholder, not text to show.
            notes = GlobalFunction.GetTable_Notes("Monthly_Prediction", this.akem, (byte)0);
            string[] words = notes.Split(new char[] { ' ' });
            textBlock2 = new TextBlock
            {
                Width = this.AyanamsaValue,
                Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03),
                TextAlignment = TextAlignment.Center,
                TextWrapping = TextWrapping.Wrap
            };
            // Each plain word becomes its own TextBlock with two trailing spaces inside the
            // wrapping textBlock2, so line breaks can only fall between words.
            for (int i = 0; i < words.Length; i++)
            {
                if (!(words[i].StartsWith("<") && words[i].EndsWith(">")))
                {
                    textBlock = new TextBlock
                    {
                        FontFamily = fontFamily,
                        FontSize = (double)this.aken,
                        TextAlignment = TextAlignment.Justify,
                        Text = words[i] + "  "
                    };
                    textBlock2.Inlines.Add(textBlock);
                }
                else
                {
                    // <FromDate> and <ToDate> become the date and full time from
                    // CallMonthlyPrediction plus a space, shown in palette.TextFamily25 instead of
                    // the prediction font.
                    if (words[i] == "<FromDate>")
                    {
                        cellText = fromDate.DateToStr() + " " + fromTime.TimeToStrFull() + " ";
                    }
                    else if (words[i] == "<ToDate>")
                    {
                        cellText = toDate.DateToStr() + " " + toTime.TimeToStrFull() + " ";
                    }
                    textBlock = new TextBlock
                    {
                        FontFamily = palette.TextFamily25,
                        FontSize = (double)this.aken,
                        TextAlignment = TextAlignment.Justify,
                        Text = cellText
                    };
                    textBlock2.Inlines.Add(textBlock);
                }
            }
            paragraph.Inlines.Add(textBlock2);
            textBlock2 = new TextBlock();
            textBlock2.FontFamily = fontFamily;
            textBlock2.FontSize = (double)this.aken;
            textBlock2.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            textBlock2.TextAlignment = TextAlignment.Left;
            textBlock2.Text = " \r\n";
            paragraph.Inlines.Add(textBlock2);
            // The next loop finds the house whose sign equals chartSigns[10], counting from
            // chartSigns[0] as house 1.
            int sign = 0;
            int munthaHouse = 0;
            DallaRa.LeoChart leoChart = new DallaRa.LeoChart();
            byte[] chartSigns;
            byte[] chartPlanets;
            byte[] chartDegrees;
            leoChart.ShowChart(0, out chartSigns, out chartPlanets, out chartDegrees);
            sign = chartSigns[0];
            int house = 0;
            // Steps the sign through 1 to 12 with wrap-around; e.g. chartSigns[0] = 10 and
            // chartSigns[10] = 2 pass 10, 11, 12, 1, 2 and stop at house index 4, so munthaHouse
            // is 5. If no match appears within twelve steps, munthaHouse stays 0.
            while (house < 12)
            {
                if (sign == chartSigns[10])
                {
                    munthaHouse = house + 1;
                    break;
                }
                sign++;
                if (sign > 12)
                {
                    sign = 1;
                }
                house++;
            }
            // The generated text is read back from GlobalFunction.gPredictionText below.
            this.varshPhal.CallMonthlyPredictionText(this.monthIndex, munthaHouse, this.akem);
            // Font choice repeats the earlier rule: 1 gives TextFamily11, 2 gives TextFamily16.
            palette = GlobalState.LoadDefaultFontScheme();
            if (GlobalFunction.PredictionFontFamily == 1)
            {
                fontFamily = palette.TextFamily11;
            }
            else if (GlobalFunction.PredictionFontFamily == 2)
            {
                fontFamily = palette.TextFamily16;
            }
            // Strips every trailing CRLF pair so the paragraph does not end in blank lines;
            // "text\r\n\r\n" becomes "text". A lone trailing "\n" is kept.
            while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
            {
                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
            }
            textBlock2 = new TextBlock();
            textBlock2.FontFamily = fontFamily;
            textBlock2.FontSize = (double)this.aken;
            textBlock2.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
            textBlock2.TextAlignment = TextAlignment.Justify;
            textBlock2.TextWrapping = TextWrapping.Wrap;
            textBlock2.Text = GlobalFunction.gPredictionText;
            paragraph.Inlines.Add(textBlock2);
            // The document background comes from ThemeColor01, as in the other views.
            this.PredictionDocument.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
            this.PredictionDocument.Blocks.Add(paragraph);
            // The monthly report is always marked as not taken from the database, and FromDatabase
            // mirrors that flag.
            GlobalFunction.PredictionFromDBFlag = false;
            this.FromDatabase = GlobalFunction.PredictionFromDBFlag;
            this.aket = this.PredictionDocument.FontFamily;
        }

        /// <summary>
        /// Runs a mundane calculation chosen by pendingState and shows the resulting
        /// GlobalFunction.gPredictionText as one paragraph. State 0 passes both ids, the event ids
        /// and the event text; state 1 passes the event ids, the text and only intID1. Any other
        /// state runs no calculation and shows whatever text is already there.
        /// </summary>
        public void ShowMundanePrediction(int intID1, int intID2, string strEvtIds, string strEvtText)
        {
            Mundane mundane = new Mundane();
            if (this.pendingState == 0)
            {
                mundane.CallStambhaPrediction(intID1, intID2, strEvtIds, strEvtText, this.akem);
            }
            else if (this.pendingState == 1)
            {
                mundane.CallArdraEntryPrediction(strEvtIds, strEvtText, intID1);
            }
            this.PredictionDocument.Blocks.Clear();
            ThemePalette palette = default(ThemePalette);
            palette = GlobalState.LoadDefaultFontScheme();
            // Here value 2 selects TextFamily13; any other value leaves the document's current
            // font family.
            if (GlobalFunction.PredictionFontFamily == 1)
            {
                this.PredictionDocument.FontFamily = palette.TextFamily11;
            }
            else if (GlobalFunction.PredictionFontFamily == 2)
            {
                this.PredictionDocument.FontFamily = palette.TextFamily13;
            }
            // Size, colours and justified alignment are set on the document itself, so the single
            // Run added below inherits them.
            this.PredictionDocument.FontSize = (double)this.aken;
            this.PredictionDocument.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
            this.PredictionDocument.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
            this.PredictionDocument.TextAlignment = TextAlignment.Justify;
            // The text goes in as a single Run, so it is not split or scanned for tokens the way
            // the monthly notes are.
            this.PredictionDocument.Blocks.Add(new Paragraph(new Run(GlobalFunction.gPredictionText)));
            // FromDatabase copies the global flag as the calculation left it, and akes keeps the
            // text shown.
            this.FromDatabase = GlobalFunction.PredictionFromDBFlag;
            this.akes = GlobalFunction.gPredictionText;
            this.aket = this.PredictionDocument.FontFamily;
        }

        /// <summary>
        /// Shows a samvat prediction from CallSamvatsarCloudSnakePrediction: MatchingIndex 3 passes
        /// 0 and MatchingIndex 4 passes 1. Any other MatchingIndex leaves predictionText empty, so
        /// an empty paragraph is shown.
        /// </summary>
        private void ShowSamvatsarPrediction()
        {
            string predictionText = "";
            Mundane mundane = new Mundane();
            int samvatNumber = 0;
            if (this.MatchingIndex == 3)
            {
                mundane.CallSamvatsarCloudSnakePrediction(0, out samvatNumber, this.akem);
                // The heading line joins segments 0 and 1 of MundaneSamvatKritiDev010,
                // samvatNumber and a CRLF before the prediction text; with samvatNumber 15 that
                // line ends in " 15".
                predictionText = string.Concat(new string[]
                {
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("MundaneSamvatKritiDev010"), ref this.LanguageResources)[0],
                    " ",
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("MundaneSamvatKritiDev010"), ref this.LanguageResources)[1],
                    " ",
                    samvatNumber.ToString(),
                    "\r\n",
                    GlobalFunction.gPredictionText
                });
            }
            else if (this.MatchingIndex == 4)
            {
                mundane.CallSamvatsarCloudSnakePrediction(1, out samvatNumber, this.akem);
                predictionText = string.Concat(new string[]
                {
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("MundaneSamvatKritiDev010"), ref this.LanguageResources)[0],
                    " ",
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("MundaneSamvatKritiDev010"), ref this.LanguageResources)[1],
                    " ",
                    samvatNumber.ToString(),
                    "\r\n",
                    GlobalFunction.gPredictionText
                });
            }
            this.PredictionDocument.Blocks.Clear();
            ThemePalette palette = default(ThemePalette);
            palette = GlobalState.LoadDefaultFontScheme();
            if (GlobalFunction.PredictionFontFamily == 1)
            {
                this.PredictionDocument.FontFamily = palette.TextFamily11;
            }
            else if (GlobalFunction.PredictionFontFamily == 2)
            {
                this.PredictionDocument.FontFamily = palette.TextFamily13;
            }
            this.PredictionDocument.FontSize = (double)this.aken;
            this.PredictionDocument.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
            this.PredictionDocument.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
            this.PredictionDocument.TextAlignment = TextAlignment.Justify;
            // Here akes stores the composed text, heading included, not only gPredictionText.
            this.PredictionDocument.Blocks.Add(new Paragraph(new Run(predictionText)));
            this.FromDatabase = GlobalFunction.PredictionFromDBFlag;
            this.akes = predictionText;
            this.aket = this.PredictionDocument.FontFamily;
        }

        /// <summary>
        /// Runs the transit calculation for akem and shows gPredictionText with the same document
        /// styling as the mundane views.
        /// </summary>
        private void ShowTransitResult()
        {
            // The calculator instance is used only for this call; its output is read from
            // gPredictionText.
            new Mundane().CallResultOfTransit(this.akem);
            this.PredictionDocument.Blocks.Clear();
            ThemePalette palette = default(ThemePalette);
            palette = GlobalState.LoadDefaultFontScheme();
            if (GlobalFunction.PredictionFontFamily == 1)
            {
                this.PredictionDocument.FontFamily = palette.TextFamily11;
            }
            else if (GlobalFunction.PredictionFontFamily == 2)
            {
                this.PredictionDocument.FontFamily = palette.TextFamily13;
            }
            this.PredictionDocument.FontSize = (double)this.aken;
            this.PredictionDocument.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
            this.PredictionDocument.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
            this.PredictionDocument.TextAlignment = TextAlignment.Justify;
            this.PredictionDocument.Blocks.Add(new Paragraph(new Run(GlobalFunction.gPredictionText)));
            this.FromDatabase = GlobalFunction.PredictionFromDBFlag;
            this.akes = GlobalFunction.gPredictionText;
            this.aket = this.PredictionDocument.FontFamily;
        }

        /// <summary>
        /// Dispatches on pendingState; values outside 0 to 11 do nothing. States 2 and 3 branch
        /// further on MatchingIndex.
        /// </summary>
        private void RunPredictionByKind()
        {
            switch (this.pendingState)
            {
                case 0:
                    this.BuildRudrakshReport();
                    break;
                case 1:
                    this.BuildDailyPrediction();
                    break;
                case 2:
                    // MatchingIndex 0 and 1 pick two specific readings; every other value falls to
                    // ShowDailyReading.
                    switch (this.MatchingIndex)
                    {
                        case 0:
                            this.ShowMahPhalReading();
                            break;
                        case 1:
                            this.ShowWeeklyReading();
                            break;
                        default:
                            this.ShowDailyReading();
                            break;
                    }
                    break;
                case 3:
                    // Only MatchingIndex 0 gives the yearly prediction; any other value gives the
                    // detailed one.
                    if (this.MatchingIndex == 0)
                    {
                        this.BuildYearlyPrediction();
                    }
                    else
                    {
                        this.BuildDetailedPrediction();
                    }
                    break;
                case 4:
                    this.BuildRatnaReport();
                    break;
                case 5:
                    this.ShowPitridoshReading();
                    break;
                case 6:
                    this.BuildWeeklyPrediction();
                    break;
                case 7:
                case 8:
                case 9:
                case 10:
                case 11:
                    // States 7 to 11 share ShowYearlyReading, each with its own code: 7 gives 4, 8
                    // gives 1, 9 gives 6, 10 gives 2 and 11 gives 3.
                    byte yearKind = 0;
                    switch (this.pendingState)
                    {
                        case 7:
                            yearKind = 4;
                            break;
                        case 8:
                            yearKind = 1;
                            break;
                        case 9:
                            yearKind = 6;
                            break;
                        case 10:
                            yearKind = 2;
                            break;
                        case 11:
                            yearKind = 3;
                            break;
                    }
                    this.ShowYearlyReading(yearKind);
                    break;
            }
        }

    }
}
