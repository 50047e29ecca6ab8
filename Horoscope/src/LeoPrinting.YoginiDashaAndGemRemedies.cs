/*
 * Builds printable page blocks for this control: a Yogini dasha explanation with an intro, an
 * eight-entry key/value table and closing text; four dasha printers that run a chain of dasha
 * calculations and pass the results to BuildDashaGrid; and the gem remedies title and text. Each
 * layout method derives its scale factors from the given bounds through ComputeScale and the
 * Scale* helpers, builds WPF panels and text blocks, and adds the finished panel to Page.Children
 * as its last step. The dasha printers share DashaData, DashaMode, DashaResults, DashaCount and
 * the static Dashas.FlagPrint. The gem text printer tunes the shared LineSpacing and OverflowState
 * until the text fits its block, then puts LineSpacing back to 22.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Печать пояснения к Йогини-дашам
        /// </summary>
        private void PrintDashaComment(double left, double right, double top, double bottom, double width, double height) {
            // Only left and top are scaled; right and bottom go into the panel margin unscaled.
            double unscaledLeft, rightMargin, unscaledTop, bottomMargin, blockWidth, blockHeight, scaledLeft, scaledTop;
            unscaledLeft = left;
            unscaledTop = top;
            rightMargin = right;
            bottomMargin = bottom;
            blockWidth = width;
            blockHeight = height;
            // BaseOffset is zeroed before ComputeScale, as PrintGemRemedies also does, so the
            // scaled left and top are read after both steps.
            BaseOffset = 0;
            ComputeScale(blockWidth, blockHeight);
            scaledLeft = ScaleHorizontal(unscaledLeft);
            scaledTop = ScaleVertical(unscaledTop);

            // The larger of the two scale factors is taken and then averaged with 1, which halves
            // its distance from 1. For example, WidthScale 1.4 and HeightScale 1.2 give 1.4, then
            // (1.4 + 1) / 2 = 1.2.
            double fontScale = WidthScale;
            if (HeightScale > WidthScale) fontScale = HeightScale;
            fontScale = (fontScale + 1) / 2;
            // The product is truncated to an int and clamped to 10..26. A result of 8.7 becomes 8
            // and then 10.
            SmallFontSize2 = (int)((BaseSize + Padding) * fontScale);
            if (SmallFontSize2 < 10) SmallFontSize2 = 10;
            else if (SmallFontSize2 > 26) SmallFontSize2 = 26;
            double kof2 = ScaleY;
            if (kof2 > 2) kof2 = 1.8;
            else if (kof2 < 0.6) kof2 = 0.8;

            // The outer panel stacks three sections whose heights are 15%, 30% and 55% of
            // blockHeight, so together they fill the whole scaled block.
            System.Windows.Controls.StackPanel panel = new System.Windows.Controls.StackPanel();
            panel.Width = blockWidth * WidthScale;
            panel.Height = blockHeight * HeightScale;
            panel.Margin = new System.Windows.Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
            panel.HorizontalAlignment = HorizontalAlignment.Center;
            panel.VerticalAlignment = VerticalAlignment.Top;
            panel.Orientation = Orientation.Vertical;

            // The code reads indices 0 to 10, so the expanded template must yield at least 11
            // segments or an IndexOutOfRangeException is thrown. Segment 0 is the intro, 1 to 8
            // are "label:value" table entries, and 9 and 10 are the closing text.
            string[] segments = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnYoginiDashaComment"), ref LanguageResources);
            string introText = segments[0];
            double introHeight = blockHeight * 0.15;
            introHeight *= HeightScale;
            #region step1
            TextBlock introBlock;
            StackPanel introPanel = new StackPanel();
            introPanel.Width = blockWidth * WidthScale;
            introPanel.Height = introHeight;
            introPanel.HorizontalAlignment = HorizontalAlignment.Center;
            introBlock = new TextBlock();
            introBlock.Height = introHeight;
            introBlock.Width = panel.Width;
            // Line height follows the same averaged fontScale as the font size, so text and
            // spacing grow together.
            introBlock.LineHeight = LineSpacing * fontScale;
            introBlock.TextWrapping = TextWrapping.Wrap;
            introBlock.FontSize = SmallFontSize2;
            introBlock.FontFamily = Fonts.TextFamily01;
            introBlock.FontWeight = GetFontWeight(Fonts.TextStyle01);
            introBlock.FontStyle = GetFontStyle(Fonts.TextStyle01);
            introBlock.HorizontalAlignment = HorizontalAlignment.Center;
            introBlock.VerticalAlignment = VerticalAlignment.Top;
            introBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor25);
            introBlock.Text = introText;
            introBlock.TextAlignment = TextAlignment.Justify;
            introPanel.Children.Add(introBlock);
            panel.Children.Add(introPanel);
            #endregion
            #region step2
            // Twelve columns form four label/colon/value triplets (40/5/45, 35/5/40, 40/5/40,
            // 40/5/100 units, each times ScaleX), so each table row holds four entries.
            Grid tableAspecta = new Grid();
            tableAspecta.Width = blockWidth * WidthScale;
            tableAspecta.Height = blockHeight * 0.3 * HeightScale;
            System.Windows.Controls.ColumnDefinition neww0 = new System.Windows.Controls.ColumnDefinition();
            neww0.Width = new GridLength(40 * ScaleX);
            tableAspecta.ColumnDefinitions.Add(neww0);

            neww0 = new System.Windows.Controls.ColumnDefinition();
            neww0.Width = new GridLength(5 * ScaleX);
            tableAspecta.ColumnDefinitions.Add(neww0);

            neww0 = new System.Windows.Controls.ColumnDefinition();
            neww0.Width = new GridLength(45 * ScaleX);
            tableAspecta.ColumnDefinitions.Add(neww0);

            neww0 = new System.Windows.Controls.ColumnDefinition();
            neww0.Width = new GridLength(35 * ScaleX);
            tableAspecta.ColumnDefinitions.Add(neww0);

            neww0 = new System.Windows.Controls.ColumnDefinition();
            neww0.Width = new GridLength(5 * ScaleX);
            tableAspecta.ColumnDefinitions.Add(neww0);

            neww0 = new System.Windows.Controls.ColumnDefinition();
            neww0.Width = new GridLength(40 * ScaleX);
            tableAspecta.ColumnDefinitions.Add(neww0);

            neww0 = new System.Windows.Controls.ColumnDefinition();
            neww0.Width = new GridLength(40 * ScaleX);
            tableAspecta.ColumnDefinitions.Add(neww0);

            neww0 = new System.Windows.Controls.ColumnDefinition();
            neww0.Width = new GridLength(5 * ScaleX);
            tableAspecta.ColumnDefinitions.Add(neww0);

            neww0 = new System.Windows.Controls.ColumnDefinition();
            neww0.Width = new GridLength(40 * ScaleX);
            tableAspecta.ColumnDefinitions.Add(neww0);

            neww0 = new System.Windows.Controls.ColumnDefinition();
            neww0.Width = new GridLength(40 * ScaleX);
            tableAspecta.ColumnDefinitions.Add(neww0);

            neww0 = new System.Windows.Controls.ColumnDefinition();
            neww0.Width = new GridLength(5 * ScaleX);
            tableAspecta.ColumnDefinitions.Add(neww0);

            neww0 = new System.Windows.Controls.ColumnDefinition();
            neww0.Width = new GridLength(100 * ScaleX);
            tableAspecta.ColumnDefinitions.Add(neww0);

            TextBlock textBlock;
            int row11 = -1;
            // A one-cell wrapper grid of the same size holds the table at row 0, column 0 and is
            // what gets added to the outer panel.
            Grid tableAspecta16 = new Grid();
            tableAspecta16.RowDefinitions.Add(new RowDefinition());
            tableAspecta16.ColumnDefinitions.Add(new ColumnDefinition());
            tableAspecta16.Width = blockWidth * WidthScale;
            tableAspecta16.Height = blockHeight * 0.3 * HeightScale;
            tableAspecta16.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(tableAspecta, 0);
            Grid.SetColumn(tableAspecta, 0);
            int k;
            // col11 starts at -1 and is incremented before each use, so the first cell lands in
            // column 0.
            int col11 = -1;

            // Two rows are enough because the eight entries are split four per row.
            tableAspecta.RowDefinitions.Add(new RowDefinition());
            tableAspecta.RowDefinitions.Add(new RowDefinition());
            row11 = 0;
            // Each pass fills three adjacent columns. k = 1 uses columns 0 to 2, and k = 4 uses
            // columns 9 to 11.
            for (k = 1; k <= 8; k++)
            {
                string[] pair;
                string item = segments[k];
                // Each segment needs a ':' in it; without one, pair[1] throws.
                pair = item.Split(':');

                col11++;
                textBlock = new TextBlock();
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor25);
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.TextFamily01;
                textBlock.FontWeight = GetFontWeight(Fonts.TextStyle01);
                textBlock.FontStyle = GetFontStyle(Fonts.TextStyle01);
                Grid.SetRow(textBlock, row11);
                Grid.SetColumn(textBlock, col11);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                // The label is the text before the first ':'.
                textBlock.Text = Convert.ToString(pair[0]);
                tableAspecta.Children.Add(textBlock);
                col11++;
                textBlock = new TextBlock();
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor25);
                textBlock.FontSize = SmallFontSize2;
                // Only the colon cell uses TextFamily25 and centred alignment; the label and value
                // cells use TextFamily01 and left alignment.
                textBlock.FontFamily = Fonts.TextFamily25;
                textBlock.FontWeight = GetFontWeight(Fonts.TextStyle01);
                textBlock.FontStyle = GetFontStyle(Fonts.TextStyle01);

                Grid.SetRow(textBlock, row11);
                Grid.SetColumn(textBlock, col11);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.Text = ":";
                tableAspecta.Children.Add(textBlock);
                col11++;
                textBlock = new TextBlock();
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor25);
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.TextFamily01;
                textBlock.FontWeight = GetFontWeight(Fonts.TextStyle01);
                textBlock.FontStyle = GetFontStyle(Fonts.TextStyle01);
                Grid.SetRow(textBlock, row11);
                Grid.SetColumn(textBlock, col11);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                // Any text after a second ':' is not printed, because only the first two Split
                // parts are used.
                textBlock.Text = Convert.ToString(pair[1]);
                tableAspecta.Children.Add(textBlock);

                // After the fourth entry the column counter goes back to -1 and the row advances,
                // so k = 5 starts at column 0 of row 1.
                if (k == 4)
                {
                    col11 = -1;
                    row11++;
                }
            }
            tableAspecta16.Children.Add(tableAspecta);
            panel.Children.Add(tableAspecta16);
            #endregion
            #region step3
            // The two closing segments are joined with CRLF into one justified, wrapped block that
            // gets 55% of the height.
            string closingText = segments[9] + "\r\n" + segments[10];
            double closingHeight = blockHeight * 0.55;
            closingHeight *= HeightScale;
            StackPanel closingPanel = new StackPanel();
            closingPanel.Width = blockWidth * WidthScale;
            closingPanel.Height = closingHeight;
            closingPanel.HorizontalAlignment = HorizontalAlignment.Center;
            closingPanel.VerticalAlignment = VerticalAlignment.Top;
            ResetMeasure();
            TextBlock closingBlock = new TextBlock();
            closingBlock.Width = panel.Width;
            closingBlock.TextWrapping = TextWrapping.Wrap;
            closingBlock.TextAlignment = TextAlignment.Justify;
            closingBlock.VerticalAlignment = VerticalAlignment.Top;
            closingBlock.FontWeight = GetFontWeight(Fonts.TextStyle01);
            closingBlock.FontStyle = GetFontStyle(Fonts.TextStyle01);
            closingBlock.FontFamily = Fonts.TextFamily01;
            closingBlock.FontSize = SmallFontSize2;
            // The 2-unit top margin separates the closing text from the table.
            closingBlock.Margin = new Thickness(0, 2, 0, 0);
            closingBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor25);
            closingBlock.Text = closingText;
            closingPanel.Children.Add(closingBlock);
            panel.Children.Add(closingPanel);
            #endregion
            // The panel is attached to the page only after all three sections are built.
            Page.Children.Add(panel);
        }

        /// <summary>
        /// Все Доши для печати
        /// </summary>
        private void PrintDashaSequenceZero(sbyte step, byte dashaNumber, int maxDepth, byte startLevel, double left, double right, double top, double bottom, double width, double height)
        {
            // In print mode 3 the active set is switched to WorkingSet before the calculation.
            if (printMode == 3)
            {
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = WorkingSet;
            }
            // A fresh Dashas object is created on every call. DashaResults and DashaCount are
            // passed by ref, so each calculation call updates the shared fields.
            DashaData = new Dashas();
            DashaMode = 0;
            Dashas.FlagPrint = true;
            // The first call runs with FlagPrint set and DashaMode 0; the loop then makes ChartMonth+1
            // more calls, all with DashaMode -1, so the dasha results move forward step by step.
            DashaData.CallDashaCalc(DashaMode, step, dashaNumber, maxDepth, ref DashaResults, ref DashaCount);
            // The loop runs ChartMonth + 1 times. When ChartMonth is negative it does not run at
            // all, and only the call above takes place.
            for (int l = 0; l <= ChartMonth; l++)
            {
                Dashas.FlagPrint = false;
                // On the first pass DashaMode is still 0, so the overload without step runs. From
                // the second pass on, DashaMode is -1 and step is 1.
                if (DashaMode == -1)
                    DashaData.CallDashaCalc(step, dashaNumber, maxDepth, ref DashaResults, ref DashaCount);
                else
                    DashaData.CallDashaCalc(dashaNumber, maxDepth, ref DashaResults, ref DashaCount);
                step = 1;
                DashaMode = -1;
                Dashas.FlagPrint = false;
            }
            // step is 1 here if the loop ran at least once; otherwise it is still the caller's
            // value.
            BuildDashaGrid(step, dashaNumber, maxDepth, startLevel, left, right, top, bottom, width, height);
            // FlagPrint is cleared again so later calculations do not run in print mode.
            Dashas.FlagPrint = false;
        }

        /// <summary>
        /// Все Бхукти для печати
        /// </summary>       
        private void PrintDashaSequenceOne(sbyte step, byte dashaNumber, int maxDepth, byte startLevel, double left, double right, double top, double bottom, double width, double height)
        {
            if (printMode == 3)
            {
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = WorkingSet;
            }
            // This uses the same call sequence as PrintDashaSequenceZero: one call with DashaMode
            // 0 and FlagPrint true, then ChartMonth + 1 further calls.
            DashaData = new Dashas();
            DashaMode = 0;
            Dashas.FlagPrint = true;
            DashaData.CallDashaCalc(DashaMode, step, dashaNumber, maxDepth, ref DashaResults, ref DashaCount);
            for (int l = 0; l <= ChartMonth; l++)
            {
                Dashas.FlagPrint = false;
                // With ChartMonth 2 there are four calls in total: the initial one, one through
                // the overload without step, and two with step 1.
                if (DashaMode == -1) DashaData.CallDashaCalc(step, dashaNumber, maxDepth, ref DashaResults, ref DashaCount);
                else DashaData.CallDashaCalc(dashaNumber, maxDepth, ref DashaResults, ref DashaCount);
                step = 1;
                DashaMode = -1;
                Dashas.FlagPrint = false;
            }
            // The grid is built from whatever DashaResults and DashaCount the last calculation
            // call left.
            BuildDashaGrid(step, dashaNumber, maxDepth, startLevel, left, right, top, bottom, width, height);
            Dashas.FlagPrint = false;

        }
        /// <summary>
        /// Все АнтараДеша
        /// </summary>
        private void PrintDashaCycleNegative(sbyte step, byte dashaNumber, int maxDepth, byte startLevel, double left, double right, double top, double bottom, double width, double height)
        {
            if (printMode == 3)
            {
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = WorkingSet;
            }
            // Unlike the sequence printers, this starts with DashaMode 1 and keeps FlagPrint false
            // on every call.
            DashaData = new Dashas();
            DashaMode = 1;
            Dashas.FlagPrint = false;
            // The sign of ChartMonth selects the step used after the first call: -1 for negative
            // values, 1 otherwise.
            if (ChartMonth < 0)
            {
                // The loop runs |ChartMonth| + 1 times, so at least one call is always made.
                // ChartMonth -2 gives three calls: the first with DashaMode 1 and the caller's
                // step, then two with step -1.
                for (int l = 0; l <= Math.Abs(ChartMonth); l++)
                {
                    // Only the first call has DashaMode >= 0; after that DashaMode is -1, so the last branch
                    // is never taken in this loop.
                    if (DashaMode >= 0) DashaData.CallDashaCalc(DashaMode, step, dashaNumber, maxDepth, ref DashaResults, ref DashaCount);
                    else if (DashaMode == -1) DashaData.CallDashaCalc(step, dashaNumber, maxDepth, ref DashaResults, ref DashaCount);
                    else DashaData.CallDashaCalc(dashaNumber, maxDepth, ref DashaResults, ref DashaCount);
                    step = -1;
                    DashaMode = -1;
                    Dashas.FlagPrint = false;
                }
            }
            else
            {
                // ChartMonth 0 gives exactly one call, made with DashaMode 1 and the caller's
                // step.
                for (int l = 0; l <= ChartMonth; l++)
                {
                    if (DashaMode >= 0) DashaData.CallDashaCalc(DashaMode, step, dashaNumber, maxDepth, ref DashaResults, ref DashaCount);
                    else if (DashaMode == -1) DashaData.CallDashaCalc(step, dashaNumber, maxDepth, ref DashaResults, ref DashaCount);
                    else DashaData.CallDashaCalc(dashaNumber, maxDepth, ref DashaResults, ref DashaCount);
                    step = 1;
                    DashaMode = -1;
                    Dashas.FlagPrint = false;
                }
            }
            // Because each loop runs at least once, step is always -1 (negative ChartMonth) or 1
            // when the grid is built.
            BuildDashaGrid(step, dashaNumber, maxDepth, startLevel, left, right, top, bottom, width, height);
            Dashas.FlagPrint = false;
        }

        /// <summary>
        /// Все Пратьянтарадеш для печати
        /// </summary>
        private void PrintDashaCycle(sbyte step, byte dashaNumber, int maxDepth, byte startLevel, double left, double right, double top, double bottom, double width, double height)
        {
            if (printMode == 3)
            {
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = WorkingSet;
            }

            // The body matches PrintDashaCycleNegative: DashaMode starts at 1, FlagPrint stays
            // false, and ChartMonth's sign picks step -1 or 1 for the calls after the first.
            DashaData = new Dashas();
            DashaMode = 1;
            Dashas.FlagPrint = false;
            if (ChartMonth < 0)
            {
                // A negative ChartMonth of -1 gives two calls, the second with step -1.
                for (int l = 0; l <= Math.Abs(ChartMonth); l++)
                {
                    if (DashaMode >= 0) DashaData.CallDashaCalc(DashaMode, step, dashaNumber, maxDepth, ref DashaResults, ref DashaCount);
                    else if (DashaMode == -1) DashaData.CallDashaCalc(step, dashaNumber, maxDepth, ref DashaResults, ref DashaCount);
                    else DashaData.CallDashaCalc(dashaNumber, maxDepth, ref DashaResults, ref DashaCount);
                    step = -1;
                    DashaMode = -1;
                    Dashas.FlagPrint = false;
                }
            }
            else
            {
                for (int l = 0; l <= ChartMonth; l++)
                {
                    if (DashaMode >= 0) DashaData.CallDashaCalc(DashaMode, step, dashaNumber, maxDepth, ref DashaResults, ref DashaCount);
                    else if (DashaMode == -1) DashaData.CallDashaCalc(step, dashaNumber, maxDepth, ref DashaResults, ref DashaCount);
                    else DashaData.CallDashaCalc(dashaNumber, maxDepth, ref DashaResults, ref DashaCount);
                    step = 1;
                    DashaMode = -1;
                    Dashas.FlagPrint = false;
                }
            }
            // The same step value that drove the last calculation is passed on to the grid.
            BuildDashaGrid(step, dashaNumber, maxDepth, startLevel, left, right, top, bottom, width, height);
            Dashas.FlagPrint = false;
        }

        /// <summary>
        /// Печать заголовка раздела средств коррекции
        /// </summary>
        private void PrintRemediesOption(double left, double right, double top, double bottom, double width, double height)
        {
            // Segment 0 of the expanded "RemediesOptNm" template is the title; PrintGemRemedies
            // uses the same segment for its heading.
            string str = this.LanguageResources.GetString("RemediesOptNm");
            this.AddStretchedTitle(GlobalState.ExpandTemplateSegments(str, ref this.LanguageResources)[0], left, right, top, bottom, width, height);
        }
        /// <summary>
        /// Печать рекомендаций по камням
        /// </summary>
        private void PrintGemRemedies(double width, double height)
        {
            // All offsets are 0, so the panel sits at the scaled origin.
            double left = 0;
            double top = 0;
            double bottom = 0;
            BaseOffset = 0;
            ComputeScale(width, height);
            double as1 = ScaleHorizontal(left);
            double by1 = ScaleVertical(top);
            System.Windows.Controls.StackPanel stackPanel = new System.Windows.Controls.StackPanel();
            stackPanel.Orientation = Orientation.Vertical;
            // The right and bottom margins are 0 because top and bottom are both 0.
            stackPanel.Margin = new Thickness(as1, by1, top, bottom);
            double ss = height * ScaleY;


            // Unlike PrintDashaComment, this takes the smaller of ScaleX and ScaleY before
            // averaging with 1. ScaleX 1.6 and ScaleY 1.2 give (1.2 + 1) / 2 = 1.1. The result is
            // kept in the shared FontScale.
            double kof = ScaleX;
            if (ScaleX > ScaleY) kof = ScaleY;
            kof = (kof + 1) / 2;
            FontScale = kof;
            stackPanel.Width = width * WidthScale;
            SmallFontSize2 = (int)((TitleBaseSize + Padding) * kof);
            TitleFontSize = (int)(HeaderFontBase * kof);
            // The two font sizes are clamped together: a too-small body size also sets the title
            // to 14, and a too-large one sets it to 36. Within 10..26 the title keeps
            // HeaderFontBase * kof without its own limits.
            if (SmallFontSize2 < 10)
            {
                SmallFontSize2 = 10;
                TitleFontSize = 14;
            }
            else if (SmallFontSize2 > 26)
            {
                SmallFontSize2 = 26;
                TitleFontSize = 36;
            }
            double kof2 = ScaleY;
            if (kof2 > 2) kof2 = 1.8;
            else if (kof2 < 0.6) kof2 = 0.8;

            #region step1
            StackPanel MyStack = new StackPanel();
            TextBlock MyText = new TextBlock();
            MyText.FontSize = TitleFontSize;
            MyText.FontFamily = Fonts.TextFamily11;
            MyText.FontWeight = FontWeights.Bold;
            MyText.HorizontalAlignment = HorizontalAlignment.Center;
            MyText.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            MyText.Margin = new Thickness(0, 0, 0, 5);
            // The heading is bold, centred and uses ThemeColor03, setting it apart from the
            // ThemeColor27 body text.
            MyText.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("RemediesOptNm"), ref LanguageResources)[0];
            MyText.TextAlignment = TextAlignment.Justify;
            MyStack.Children.Add(MyText);
            stackPanel.Children.Add(MyStack);
            #endregion

            #region step
            ss -= TitleFontSize;
            string rm;
            rm = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnGemRemedie"), ref LanguageResources)[0];
            PredictionFont = Fonts.TextFamily11;
            double LineH = LineSpacing * FontScale;
            // An inline "<LineHeight=NN>" tag overrides the computed line height. The two
            // characters after the 12-character prefix are parsed and the tag is then removed, so
            // "<LineHeight=18>" gives LineH 18. The value must be exactly two digits:
            // "<LineHeight=8>" would make Convert.ToInt32 read "8>" and throw.
            if (rm.Contains("<LineHeight="))
            {
                LineH = Convert.ToInt32(rm.Substring(rm.IndexOf("<LineHeight=") + 12, 2));
                // The tag is rebuilt from the parsed number, so a value with a leading zero such
                // as "07" would not match and the tag would stay in the text.
                rm = rm.Replace("<LineHeight=" + LineH + ">", "");
            }
            MyStack = new StackPanel();
            MyStack.VerticalAlignment = VerticalAlignment.Top;
            TextBlock MyText1 = new TextBlock();
            MyText1.Width = stackPanel.Width;
            // LineH is either the tag value or LineSpacing * FontScale.
            MyText1.LineHeight = LineH;
            MyText1.TextWrapping = TextWrapping.Wrap;
            MyText1.FontSize = SmallFontSize2;
            MyText1.FontFamily = Fonts.TextFamily11;
            MyText1.HorizontalAlignment = HorizontalAlignment.Center;
            MyText1.VerticalAlignment = VerticalAlignment.Center;
            MyText1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
            MyText1.Text = rm;
            MyText1.TextAlignment = TextAlignment.Justify;
            MyStack.Children.Add(MyText1);
            stackPanel.Children.Add(MyStack);
            #endregion
            // The whole stack is added to the page in one step.
            Page.Children.Add(stackPanel);
        }

        /// <summary>
        /// Печать текста рекомендаций по камням с подбором межстрочного интервала
        /// </summary>
        private void PrintGemRemediesText(double left, double right, double top, double bottom, double width, double height)
        {
            // SetupColumnLayout runs first, before ContentPanel and BlockHeight2 are used below.
            SetupColumnLayout(left, right, top, bottom, width, height);
            string rm;
            string[] sr;
            rm = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnGemRemedie"), ref LanguageResources)[0];
            PredictionFont = Fonts.TextFamily02;
            ResetMeasure();
            // The text is handled line by line on CRLF boundaries so each line can be measured and
            // appended separately.
            sr = rm.Split(new[] { "\r\n" }, StringSplitOptions.None);
            string strGemR = "";

            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle02);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle02);
            int i = 0;
            double heitTmp = 0;
            // flag becomes true once the text has fitted and LineSpacing starts growing. From then
            // on, an overflow means the last increase went too far.
            bool flag = false;
            // The search for LineSpacing first lowers it until every line fits. It then raises it
            // while the filled height stays more than 30 below BlockHeight2, and steps back one
            // when a raise overflows.
            while (true)
            {
                int j = 0;
                for (j = 0; j < sr.Length; j++)
                {
                    string strLine = sr[j];
                    // Empty lines are skipped only while OverflowState is 0. Once it is non-zero,
                    // they are appended and counted in EmptyLineCount.
                    if (!(OverflowState == 0 && sr[j] == "")) 
                    {
                        if (strLine.Length == 0) EmptyLineCount++;
                        if (strLine.Length > 0)
                        {
                            // AppendFittedLine returns the height measured so far, kept in heitTmp
                            // for the growth check, and supplies the text to append through
                            // strGemR.
                            heitTmp = AppendFittedLine(width * ScaleX, BlockHeight2, strLine + "\r\n", LineSpacing2, out strGemR, ref OverflowState, sr.Length);
                        }
                        else
                        {
                            strGemR = "";
                        }
                        i = TextLayout.AppendLines(strGemR, strLine, PredictionFont.Source, BodyFontSize, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                        // AppendLines returns how many characters were placed; any remainder means the
                        // line did not fit in the block.
                        strLine = strLine.Substring(i);
                        if (strLine.Length > 0)
                        {
                            // In the growth phase an overflow undoes the last increase and sets
                            // OverflowState to 100, which also ends the outer loop.
                            if (flag)
                            {
                                LineSpacing--;
                                OverflowState = 100;
                                break;
                            }
                            else
                            {
                                // A spacing of 1 or less is the lower limit: the search stops with
                                // OverflowState 100 rather than going to 0 or below.
                                if (LineSpacing <= 1)
                                {
                                    OverflowState = 100;
                                    break;
                                }
                                LineSpacing--;
                                // j is set to -1 because the loop increment brings it back to 0,
                                // so every line is re-measured at the smaller spacing.
                                j = -1;
                                ResetMeasure();
                                continue;
                            }

                        }
                    }
                }
                // For example, with LineSpacing 22 overflowing and 20 fitting at BlockHeight2 -
                // 50, flag is set and 21 is tried. If 21 reaches BlockHeight2 - 20, the search
                // stops at 21; if 21 overflows, it falls back to 20.
                if (heitTmp < BlockHeight2 - 30 && OverflowState != 100)
                {
                    flag = true;
                    LineSpacing++;
                    ResetMeasure();
                    continue;
                }
                else
                {
                    break;
                }
            }
            // The measuring passes filled PredictionBlock with trial text, so the state is reset and fresh
            // controls are built for the final pass with the chosen spacing.
            ResetMeasure();

            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle02);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle02);
            // The final pass lays out every line once with the chosen LineSpacing and does not
            // check for overflow again.
            for (int j = 0; j < sr.Length; j++)
            {
                string strLine = sr[j];
                // OverflowState keeps its value from the search, so after an overflow stop the
                // empty lines are printed here too.
                if (!(OverflowState == 0 && sr[j] == ""))
                {
                    if (strLine.Length == 0) EmptyLineCount++;
                    if (strLine.Length > 0)
                    {
                        heitTmp = AppendFittedLine(width * ScaleX, BlockHeight2, strLine + "\r\n", LineSpacing2, out strGemR, ref OverflowState, sr.Length);
                    }
                    else
                    {
                        strGemR = "";
                    }
                    i = TextLayout.AppendLines(strGemR, strLine, PredictionFont.Source, BodyFontSize, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                    strLine = strLine.Substring(i);
                }
            }
            // PredictionBlock goes into SectionStack and then into ContentPanel, which is added to
            // the page.
            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
            // LineSpacing goes back to 22 so the next text layout starts from that value rather
            // than the one fitted here.
            LineSpacing = 22;
        }
    }
}
