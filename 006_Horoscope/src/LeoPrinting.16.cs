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
            double b1, e1, p1, s1, ss1, st1, st, ss;
            b1 = left;
            p1 = top;
            e1 = right;
            s1 = bottom;
            ss1 = width;
            st1 = height;
            BaseOffset = 0;
            ComputeScale(ss1, st1);
            st = ScaleHorizontal(b1);
            ss = ScaleVertical(p1);

            // The larger of the width and height scales, averaged with 1; e.g. 1.4 becomes 1.2, so
            // the text grows by half the page scale.
            double kof = WidthScale;
            if (HeightScale > WidthScale) kof = HeightScale;
            kof = (kof + 1) / 2;
            SmallFontSize2 = (int)((BaseSize + Padding) * kof);
            // Limits the body font to 10..26 so the text stays readable on very small or very
            // large pages.
            if (SmallFontSize2 < 10) SmallFontSize2 = 10;
            else if (SmallFontSize2 > 26) SmallFontSize2 = 26;
            double kof2 = ScaleY;
            if (kof2 > 2) kof2 = 1.8;
            else if (kof2 < 0.6) kof2 = 0.8;

            System.Windows.Controls.StackPanel stackPanelm = new System.Windows.Controls.StackPanel();
            stackPanelm.Width = ss1 * WidthScale;
            stackPanelm.Height = st1 * HeightScale;
            stackPanelm.Margin = new System.Windows.Thickness(st, ss, e1, s1);
            stackPanelm.HorizontalAlignment = HorizontalAlignment.Center;
            stackPanelm.VerticalAlignment = VerticalAlignment.Top;
            stackPanelm.Orientation = Orientation.Vertical;

            // Expects at least 11 segments: [0] intro text, [1..8] "label:value" pairs for the
            // table, [9] and [10] closing text.
            string[] strMas = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnYoginiDashaComment"), ref LanguageResources);
            string str1 = strMas[0];
            // The vertical space is split 15% intro, 30% table and 55% closing text.
            double kof3 = st1 * 0.15;
            kof3 *= HeightScale;
            #region step1
            TextBlock text22;
            StackPanel stackPanel22 = new StackPanel();
            stackPanel22.Width = ss1 * WidthScale;
            stackPanel22.Height = kof3;
            stackPanel22.HorizontalAlignment = HorizontalAlignment.Center;
            text22 = new TextBlock();
            text22.Height = kof3;
            text22.Width = stackPanelm.Width;
            text22.LineHeight = LineSpacing * kof;
            text22.TextWrapping = TextWrapping.Wrap;
            text22.FontSize = SmallFontSize2;
            text22.FontFamily = Fonts.TextFamily01;
            text22.FontWeight = GetFontWeight(Fonts.TextStyle01);
            text22.FontStyle = GetFontStyle(Fonts.TextStyle01);
            text22.HorizontalAlignment = HorizontalAlignment.Center;
            text22.VerticalAlignment = VerticalAlignment.Top;
            text22.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor25);
            text22.Text = str1;
            text22.TextAlignment = TextAlignment.Justify;
            stackPanel22.Children.Add(text22);
            stackPanelm.Children.Add(stackPanel22);
            #endregion
            #region step2
            // Columns go in triples of label, colon and value. Extra columns have no content.
            Grid tableAspecta = new Grid();
            tableAspecta.Width = ss1 * WidthScale;
            tableAspecta.Height = st1 * 0.3 * HeightScale;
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
            Grid tableAspecta16 = new Grid();
            tableAspecta16.RowDefinitions.Add(new RowDefinition());
            tableAspecta16.ColumnDefinitions.Add(new ColumnDefinition());
            tableAspecta16.Width = ss1 * WidthScale;
            tableAspecta16.Height = st1 * 0.3 * HeightScale;
            tableAspecta16.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(tableAspecta, 0);
            Grid.SetColumn(tableAspecta, 0);
            int k;
            int col11 = -1;

            tableAspecta.RowDefinitions.Add(new RowDefinition());
            tableAspecta.RowDefinitions.Add(new RowDefinition());
            row11 = 0;
            // Four pairs per row: after k == 4 the column goes back to the start and the next row
            // begins, giving a 2x4 table.
            for (k = 1; k <= 8; k++)
            {
                string[] array1;
                string item = strMas[k];
                // Each segment needs a ':' in it; without one, array1[1] throws.
                array1 = item.Split(':');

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
                textBlock.Text = Convert.ToString(array1[0]);
                tableAspecta.Children.Add(textBlock);
                col11++;
                textBlock = new TextBlock();
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor25);
                textBlock.FontSize = SmallFontSize2;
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
                textBlock.Text = Convert.ToString(array1[1]);
                tableAspecta.Children.Add(textBlock);

                if (k == 4)
                {
                    col11 = -1;
                    row11++;
                }
            }
            tableAspecta16.Children.Add(tableAspecta);
            stackPanelm.Children.Add(tableAspecta16);
            #endregion
            #region step3
            // The last two segments are joined with a line break into a single justified block.
            string str2 = strMas[9] + "\r\n" + strMas[10];
            double kof2Tmp = st1 * 0.55;
            kof2Tmp *= HeightScale;
            StackPanel stackPanel23 = new StackPanel();
            stackPanel23.Width = ss1 * WidthScale;
            stackPanel23.Height = kof2Tmp;
            stackPanel23.HorizontalAlignment = HorizontalAlignment.Center;
            stackPanel23.VerticalAlignment = VerticalAlignment.Top;
            ResetMeasure();
            TextBlock text23 = new TextBlock();
            text23.Width = stackPanelm.Width;
            text23.TextWrapping = TextWrapping.Wrap;
            text23.TextAlignment = TextAlignment.Justify;
            text23.VerticalAlignment = VerticalAlignment.Top;
            text23.FontWeight = GetFontWeight(Fonts.TextStyle01);
            text23.FontStyle = GetFontStyle(Fonts.TextStyle01);
            text23.FontFamily = Fonts.TextFamily01;
            text23.FontSize = SmallFontSize2;
            text23.Margin = new Thickness(0, 2, 0, 0);
            text23.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor25);
            text23.Text = str2;
            stackPanel23.Children.Add(text23);
            stackPanelm.Children.Add(stackPanel23);
            #endregion
            Page.Children.Add(stackPanelm);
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
            DashaData = new Dashas();
            DashaMode = 0;
            Dashas.FlagPrint = true;
            // The first call runs with FlagPrint set and DashaMode 0; the loop then makes ChartMonth+1
            // more calls, all with DashaMode -1, so the dasha results move forward step by step.
            DashaData.CallDashaCalc(DashaMode, step, dashaNumber, maxDepth, ref DashaResults, ref DashaCount);
            for (int l = 0; l <= ChartMonth; l++)
            {
                Dashas.FlagPrint = false;
                if (DashaMode == -1)
                    DashaData.CallDashaCalc(step, dashaNumber, maxDepth, ref DashaResults, ref DashaCount);
                else
                    DashaData.CallDashaCalc(dashaNumber, maxDepth, ref DashaResults, ref DashaCount);
                // After the first call the step is fixed at +1.
                step = 1;
                DashaMode = -1;
                Dashas.FlagPrint = false;
            }
            // Uses step as the loop left it, which is ±1 whenever the loop ran.
            BuildDashaGrid(step, dashaNumber, maxDepth, startLevel, left, right, top, bottom, width, height);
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
            DashaData = new Dashas();
            DashaMode = 0;
            Dashas.FlagPrint = true;
            DashaData.CallDashaCalc(DashaMode, step, dashaNumber, maxDepth, ref DashaResults, ref DashaCount);
            for (int l = 0; l <= ChartMonth; l++)
            {
                Dashas.FlagPrint = false;
                if (DashaMode == -1) DashaData.CallDashaCalc(step, dashaNumber, maxDepth, ref DashaResults, ref DashaCount);
                else DashaData.CallDashaCalc(dashaNumber, maxDepth, ref DashaResults, ref DashaCount);
                step = 1;
                DashaMode = -1;
                Dashas.FlagPrint = false;
            }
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
            DashaData = new Dashas();
            DashaMode = 1;
            Dashas.FlagPrint = false;
            // A negative ChartMonth moves backward with step -1 for |ChartMonth|+1 calls;
            // otherwise it moves forward with step +1.
            if (ChartMonth < 0)
            {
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

            DashaData = new Dashas();
            DashaMode = 1;
            Dashas.FlagPrint = false;
            if (ChartMonth < 0)
            {
                // Same backward and forward stepping as PrintDashaCycleNegative.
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
            BuildDashaGrid(step, dashaNumber, maxDepth, startLevel, left, right, top, bottom, width, height);
            Dashas.FlagPrint = false;
        }

        /// <summary>
        /// Печать заголовка раздела средств коррекции
        /// </summary>
        private void PrintRemediesOption(double left, double right, double top, double bottom, double width, double height)
        {
            string str = this.LanguageResources.GetString("RemediesOptNm");
            // Only the first segment of the expanded template is used as the title.
            this.AddStretchedTitle(GlobalState.ExpandTemplateSegments(str, ref this.LanguageResources)[0], left, right, top, bottom, width, height);
        }
        /// <summary>
        /// Печать рекомендаций по камням
        /// </summary>
        private void PrintGemRemedies(double width, double height)
        {
            double left = 0;
            double top = 0;
            double bottom = 0;
            BaseOffset = 0;
            ComputeScale(width, height);
            double as1 = ScaleHorizontal(left);
            double by1 = ScaleVertical(top);
            System.Windows.Controls.StackPanel stackPanel = new System.Windows.Controls.StackPanel();
            stackPanel.Orientation = Orientation.Vertical;
            stackPanel.Margin = new Thickness(as1, by1, top, bottom);
            double ss = height * ScaleY;


            // Uses the smaller of the two scales, averaged with 1 to soften the change: scales 0.8
            // and 1.2 give (0.8+1)/2 = 0.9.
            double kof = ScaleX;
            if (ScaleX > ScaleY) kof = ScaleY;
            kof = (kof + 1) / 2;
            FontScale = kof;
            stackPanel.Width = width * WidthScale;
            SmallFontSize2 = (int)((TitleBaseSize + Padding) * kof);
            TitleFontSize = (int)(HeaderFontBase * kof);
            // Font sizes are held within 10..26, and the title is set to match at each limit.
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
            // kof2 is limited the same way as in PrintDashaComment; it is computed but not read
            // here.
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
            MyText.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("RemediesOptNm"), ref LanguageResources)[0];
            MyText.TextAlignment = TextAlignment.Justify;
            MyStack.Children.Add(MyText);
            stackPanel.Children.Add(MyStack);
            #endregion

            #region step
            // Takes the title height out of the space the body text may use.
            ss -= TitleFontSize;
            string rm;
            rm = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnGemRemedie"), ref LanguageResources)[0];
            PredictionFont = Fonts.TextFamily11;
            double LineH = LineSpacing * FontScale;
            if (rm.Contains("<LineHeight="))
            {
                // Reads exactly two digits after the 12-character tag "<LineHeight="; a one-digit
                // or three-digit value would be misread and its tag would not be removed.
                LineH = Convert.ToInt32(rm.Substring(rm.IndexOf("<LineHeight=") + 12, 2));
                // The tag is only removed when the parsed number matches the written text, e.g.
                // "<LineHeight=18>" with LineH 18.
                rm = rm.Replace("<LineHeight=" + LineH + ">", "");
            }
            MyStack = new StackPanel();
            MyStack.VerticalAlignment = VerticalAlignment.Top;
            TextBlock MyText1 = new TextBlock();
            MyText1.Width = stackPanel.Width;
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
            Page.Children.Add(stackPanel);
        }

        /// <summary>
        /// Печать текста рекомендаций по камням с подбором межстрочного интервала
        /// </summary>
        private void PrintGemRemediesText(double left, double right, double top, double bottom, double width, double height)
        {
            SetupColumnLayout(left, right, top, bottom, width, height);
            string rm;
            string[] sr;
            rm = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnGemRemedie"), ref LanguageResources)[0];
            PredictionFont = Fonts.TextFamily02;
            ResetMeasure();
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
            bool flag = false;
            // Repeats layout passes until the line spacing is settled: a line that does not fit
            // lowers LineSpacing and restarts the pass, while a pass that ends more than 30 units
            // short of BlockHeight2 raises LineSpacing and runs again.
            while (true)
            {
                int j = 0;
                for (j = 0; j < sr.Length; j++)
                {
                    string strLine = sr[j];
                    // Empty lines are skipped only while OverflowState is 0; after that they are
                    // counted and passed on, so blank lines keep their place in the flow.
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
                        i = TextLayout.qdx(strGemR, strLine, PredictionFont.Source, BodyFontSize, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                        // qdx returns how many characters were placed; any remainder means the
                        // line did not fit in the block.
                        strLine = strLine.Substring(i);
                        if (strLine.Length > 0)
                        {
                            // Once spacing has been raised at least once, an overflow means the
                            // previous value was the last that fitted, so spacing steps back by
                            // one and OverflowState 100 stops further growth.
                            if (flag)
                            {
                                LineSpacing--;
                                OverflowState = 100;
                                break;
                            }
                            else
                            {
                                if (LineSpacing <= 1)
                                {
                                    OverflowState = 100;
                                    break;
                                }
                                // Before any increase, an overflow keeps shrinking the spacing; j
                                // = -1 becomes 0 after the loop increment, so the whole text is
                                // measured again from the first line.
                                LineSpacing--;
                                j = -1;
                                ResetMeasure();
                                continue;
                            }

                        }
                    }
                }
                // The 30-unit margin stops growth when the text is nearly full; without the
                // OverflowState check the shrink-then-grow steps could alternate forever.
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
            // The final pass uses the same steps as the measuring loop but makes no changes to
            // spacing, so the output matches the last layout that fitted.
            for (int j = 0; j < sr.Length; j++)
            {
                string strLine = sr[j];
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
                    i = TextLayout.qdx(strGemR, strLine, PredictionFont.Source, BodyFontSize, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                    strLine = strLine.Substring(i);
                }
            }
            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
            // Puts LineSpacing back to 22, as this method changed the shared value, so later
            // sections do not inherit the adjusted spacing.
            LineSpacing = 22;
        }
    }
}
