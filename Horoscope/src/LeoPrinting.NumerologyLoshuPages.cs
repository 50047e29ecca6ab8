/*
 * Lays out the printed numerology, Loshu and Lal Kitab varsh pages of LeoPrinting. The heading
 * methods each put a single title on a page. The prediction methods take text that a calculation
 * object leaves in GlobalFunction.gPredictionText, split it at CRLF, and pour each line into the
 * shared PredictionBlock through AppendFittedLine and TextLayout.AppendLines, calling
 * FinishPageAndStart when text runs over. They share class state (OverflowState, EmptyLineCount,
 * LineSpacing, PredictionFont and the SectionStack, ContentPanel and Page panels), so each calls
 * SetupColumnLayout and ResetMeasure before it appends any text. The graph and favourites methods
 * build scaled grids instead, and ReplacePlaceholders rewrites gPredictionText in place with
 * numerology values.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Resources;
using System.Windows.Interop;
using System.Data;
using DallaRa;
using System.Windows.Ink;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        //-----  Layout functions

        private void ReplacePlaceholders(short N2, short N1, short N4, short N3, string cName, short N0, short N9, string cN5, string cN7, short N6, short N8)
        {
            // Resolves one conditional block of the form <If(...)>then<ELSE>else<ENDIF>. The text
            // before <If is kept, one branch is appended, and then everything after <ENDIF> is
            // appended. The branch is picked by comparing N4 with N0; the condition written inside
            // the tag is not parsed.
            if (GlobalFunction.gPredictionText.Contains("<If")) 
            {
                string TempStr;
                int t1 = GlobalFunction.gPredictionText.IndexOf("<If"), t2 = 0;
                // This literal is used only for its length, to step past the opening tag. The tag
                // in the text must have exactly this length for the then-branch to start at the
                // right character.
                string condition = "<If(<Naamank(0)>=<Naamank(4)>)>";
                TempStr = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.IndexOf("<If"));

                // The do/while(false) body runs once, and the break in the unequal case skips the
                // then-branch code. Example: "A<If(...)>X<ELSE>Y<ENDIF>B" becomes "AYB" when N4
                // differs from N0, and "AXB" when they are equal.
                do
                {
                    if (N4 != N0)
                    {
                        // The +6 steps over "<ELSE>", so the else-branch starts right after the
                        // tag.
                        t1 = GlobalFunction.gPredictionText.IndexOf("<ELSE>") + 6;
                        t2 = GlobalFunction.gPredictionText.IndexOf("<ENDIF>");
                        TempStr += GlobalFunction.gPredictionText.Substring(t1, t2 - t1);
                        t1 = GlobalFunction.gPredictionText.IndexOf("<ENDIF>");
                        // The +7 steps over "<ENDIF>". IndexOf finds the first occurrence of each
                        // tag, so any later <If block in the text stays as it is.
                        TempStr += GlobalFunction.gPredictionText.Substring(t1 + 7);
                        break;
                    }

                    // The then-branch runs from the end of the opening tag up to the first <ELSE>.
                    t1 += condition.Length;
                    t2 = GlobalFunction.gPredictionText.IndexOf("<ELSE>");
                    TempStr += GlobalFunction.gPredictionText.Substring(t1, t2 - t1);
                    t1 = GlobalFunction.gPredictionText.IndexOf("<ENDIF>");
                    TempStr += GlobalFunction.gPredictionText.Substring(t1 + 7);
                } while (false);

                // The rebuilt string replaces the global text before any tag substitutions run, so
                // tags inside the kept branch are still replaced below.
                GlobalFunction.gPredictionText = TempStr;

            }
            // <Name> is filled with the active person's name only for ChartType 0. Any other chart
            // type removes the tag, leaving nothing in its place.
            if (GlobalFunction.gPredictionText.Contains("<Name>"))
            {
                if (ChartType == 0)
                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Replace("<Name>", GlobalFunction.ActiveSet.Name);
                else
                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Replace("<Name>", "");
            }

            // Each tag maps to a fixed argument: <Naamank> to N4, <Mulank> to N2, <Bhagyank> to
            // N1, <Naamank(4)> to N0 and <Naamank(8)> to N9. Replace changes every occurrence, not
            // just the first.
            if (GlobalFunction.gPredictionText.Contains("<Naamank>"))
                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Replace("<Naamank>", N4.ToString());
            if (GlobalFunction.gPredictionText.Contains("<Mulank>"))
                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Replace("<Mulank>", N2.ToString());
            if (GlobalFunction.gPredictionText.Contains("<Bhagyank>"))
                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Replace("<Bhagyank>", N1.ToString());
            if (GlobalFunction.gPredictionText.Contains("<Naamank(4)>"))
                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Replace("<Naamank(4)>", N0.ToString());
            if (GlobalFunction.gPredictionText.Contains("<Naamank(5)>"))
            {
                // For chart types other than 0 and 11, the commas in this list are changed to
                // separatorText before insertion. The caller's string is not affected, since only
                // the local parameter is reassigned.
                if (ChartType != 0 && ChartType != 11)
                    cN5 = cN5.Replace(",", separatorText);
                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Replace("<Naamank(5)>", cN5.ToString());
            }
            if (GlobalFunction.gPredictionText.Contains("<Naamank(7)>"))
            {
                if (ChartType != 0 && ChartType != 11)
                    cN7 = cN7.Replace(",", separatorText);
                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Replace("<Naamank(7)>", cN7.ToString());
            }
            if (GlobalFunction.gPredictionText.Contains("<Naamank(8)>"))
                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Replace("<Naamank(8)>", N9.ToString());
            // N2 is used directly as an index into PlanetNames, so it must fall within that
            // array's bounds.
            if (GlobalFunction.gPredictionText.Contains("<PlanetNo>"))
                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Replace("<PlanetNo>", PlanetNames[(int)N2]);
        }

        private void RenderRemedies(double iSetMarginvL, double iSetMarginvT, double iSetMarginvR, double iSetMarginvB, double iSourceW, double iSourceH)
        {
            // Row 0 of the Num_Remedies header table is the section heading. It is drawn centered
            // by AddCenteredText in font family 09 of the freshly loaded scheme.
            string LHead = GlobalFunction.GetTable_Header("Num_Remedies", ChartType, (byte)0);
            ThemePalette fonts = GlobalState.LoadFontSchemeWithCount();
            AddCenteredText(fonts.TextFamily09, LHead, iSetMarginvL, iSetMarginvT, iSetMarginvR, iSetMarginvB, iSourceW, iSourceH);
        }

        /// <summary>
        /// Flows remedy predictions for a single number across as many pages as needed. Each remedy
        /// gets a centered header, and the text after it is wrapped line by line into
        /// PredictionBlock.
        /// </summary>
        private void RenderNumerologyPages(double iSetMarginvL, double iSetMarginvT, double iSetMarginvR, double iSetMarginvB, double iSourceW, double iSourceH)
        {
            int limit = 0;

            int c;
            short num = 1;
            short N4 = 1;
            short N9 = 1;
            short n2 = 1;
            short n1 = 1;
            string DN = string.Empty;
            ushort[] ResMulankElement = null;
            short retSN = 1;
            short retPI = 1;
            short retLI = 1;
            string ltr = string.Empty;
            string Font = string.Empty;
            short[] iRes = null;
            
            Numerology numerology = new Numerology();
            // FillNumerology works from the active person's date of birth and name. The num it
            // returns selects which number's remedies are printed below.
            numerology.FillNumerology(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.Name, out num, out n2, out retSN, out ResMulankElement, out iRes, out retPI, out DN, out retLI, out n1, out ltr, out Font, out N9, out N4);

            byte remedy = 0;
            // SetupColumnLayout runs before PredictionBlock is sized, because the block copies
            // ContentPanel.Width. ResetMeasure is called before any line is appended, as in the
            // other text pages.
            SetupColumnLayout(iSetMarginvL, iSetMarginvT, iSetMarginvR, iSetMarginvB, iSourceW, iSourceH);
            ResetMeasure();
            string[] GivenString = null;
            string ModString = "";
            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();
            PredictionBlock.Height = BlockHeight2;

            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            // Weight and style come from TextStyle11 here. The font family is passed to
            // AppendLines separately, through PredictionFont.
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);
            string sText;
            TextBlock Tb = new TextBlock();
            // i runs from 1 to 21 and picks the header row. remedy skips 2, so the (header,
            // remedy) pairs are (1,1), (2,3), (3,4) and so on up to (21,22).
            for (byte i = 1; i < 22; i++)
            {
                remedy++;
                if (remedy == 2) remedy++;

                // The prediction call leaves its text in GlobalFunction.gPredictionText, which the
                // rest of the loop body reads.
                numerology.CallNumRemediesPrediction(remedy, (short)(byte)num, ChartType);

                // Trailing CRLFs are stripped so the split below does not end in empty entries
                // that would be treated as blank lines.
                while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                ThemePalette fonts = GlobalState.LoadFontSchemeWithCount();
                // Values of PredictionFontFamily other than 1 or 2 leave PredictionFont as it was
                // already set.
                if(GlobalFunction.PredictionFontFamily == 1)
                    PredictionFont = fonts.TextFamily11;
                else if(GlobalFunction.PredictionFontFamily == 2)
                    PredictionFont = fonts.TextFamily16;
                // Header row i of the Num_Remedies table labels the current remedy.
                sText = GlobalFunction.GetTable_Header("Num_Remedies", ChartType, i);

                //print remedy header 
                AddCenteredSection(sText, iSourceW * ScaleX, fonts.TextFamily04, iSetMarginvL, iSetMarginvR, iSourceW, iSourceH);

                string FullString = GlobalFunction.gPredictionText;
                // StringSplitOptions.None keeps empty entries, so blank lines inside a remedy
                // survive as "".
                GivenString = FullString.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                for (c = 0; c < GivenString.Length; c++)
                {
                    ltr = GivenString[c];
                    // Empty lines are skipped while OverflowState is 0. Once it is non-zero they
                    // are passed on, and each one increments EmptyLineCount.
                    if (OverflowState != 0 || GivenString[c] != "")
                    {
                        if (ltr.Length == 0)
                        {
                            EmptyLineCount++;
                        }

                        // Each pass places as much of ltr as fits. If anything is left, a new page
                        // is started and the pass repeats with the remainder until the line is
                        // used up.
                        do
                        {
                            //read each line for prediction
                            if (ltr.Length > 0)
                            {
                                // AppendFittedLine receives the line with its CRLF, the scaled
                                // width, the block height and the total number of lines. It may
                                // change OverflowState, and it hands back ModString, which
                                // AppendLines then lays out.
                                AppendFittedLine(iSourceW * ScaleX, BlockHeight2, ltr + "\r\n", LineSpacing2, out ModString, ref OverflowState, GivenString.Length);
                            }
                            else
                            {
                                // For an empty line, ModString is empty, so AppendLines gets
                                // nothing but a zero-length ltr.
                                ModString = "";
                            }
                            // AppendLines reports how many characters of ltr were placed on the current
                            // page. The rest stays in ltr for the next page.
                            limit = TextLayout.AppendLines(ModString, ltr, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                            // Example: with limit 40 on a 100-character line, the last 60
                            // characters stay in ltr and are placed after the page break.
                            ltr = ltr.Substring(limit);
                            if (ltr.Length <= 0)
                            {
                                // A line that was fully placed while OverflowState is 100 still
                                // forces a page break, unless it was the last line of this remedy.
                                if (OverflowState == 100)
                                {
                                    if (c >= GivenString.Length - 1)
                                    {
                                        break;
                                    }
                                }
                                else
                                {
                                    break;
                                }
                            }
                            // Reached when text is left over, or when the block is marked full
                            // before the last line. The new page is started before the loop goes
                            // on with whatever remains.
                            FinishPageAndStart(iSetMarginvL, 0, iSetMarginvR, 0, iSourceW, iSourceH);

                        }
                        while (ltr.Length > 0);

                    }
                }
                // After each remedy, an empty inline of 6-point scaled text with half the line
                // height is added as a gap before the next header. EmptyLineCount also goes up by
                // one.
                EmptyLineCount++;
                ModString = "";
                Tb = new TextBlock();
                Tb.FontSize = 6 * FontScale;
                Tb.Text = ModString;
                Tb.LineHeight = LineSpacing * FontScale / 2;
                Tb.Width = ContentPanel.Width;
                PredictionBlock.Inlines.Add(Tb);
            }
            // The current PredictionBlock is nested into SectionStack, then ContentPanel, then
            // Page.
            SectionStack.Children.Add(PredictionBlock);         
            ContentPanel.Children.Add(SectionStack);
            
            Page.Children.Add(ContentPanel);
            
        }

        private void RenderNumerologyHeader(double iSetMarginvL, double iSetMarginvT, double iSetMarginvR, double iSetMarginvB, double iSourceW, double iSourceH)
        {
            string[] Headers;

            // Only the first segment that ExpandTemplateSegments returns for PrnNumerologyHeader
            // is used, and AddStretchedTitle draws it.
            Headers = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnNumerologyHeader"), ref LanguageResources);

            AddStretchedTitle(Headers[0], iSetMarginvL, iSetMarginvT, iSetMarginvR, iSetMarginvB, iSourceW, iSourceH);
        }

        private void RenderNumGraphText(double iSetMarginvL, double iSetMarginvT, double iSetMarginvR, double iSetMarginvB, double iSourceW, double iSourceH)
        {
            // Only the first expanded segment of PrnNumGraphStr is printed. That segment may
            // itself hold several CRLF-separated lines.
            string Head = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnNumGraphStr"), ref LanguageResources)[0];
            SetupColumnLayout(iSetMarginvL, iSetMarginvT, iSetMarginvR, iSetMarginvB, iSourceW, iSourceH);
            // This page always uses TextFamily02 and ignores the PredictionFontFamily setting.
            PredictionFont = Fonts.TextFamily02;
            ResetMeasure();
            string pr = Head;
            string[] GivenString = pr.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            string ltr = "";
            string ModString = "";

            // This block is only used to measure. It is discarded once the fitting loop ends and a
            // fresh block is built.
            PredictionBlock = new TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle02);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle02);

            int limit = 0;
            double usedHeight = 0;
            bool enlarged = false;
            // fit the text by adjusting the line spacing
            while (true)
            {
                int c = 0;
                while (c < GivenString.Length)
                {
                    ltr = GivenString[c];
                    if (OverflowState != 0 || GivenString[c] != "")
                    {
                        if (ltr.Length == 0)
                        {
                            EmptyLineCount++;
                        }
                        if (ltr.Length > 0)
                        {
                            // usedHeight keeps the value returned for the last non-empty line, and
                            // that value drives the enlarge test after the pass.
                            usedHeight = AppendFittedLine(iSourceW * ScaleX, BlockHeight2, ltr + "\r\n", LineSpacing2, out ModString, ref OverflowState, GivenString.Length);
                        }
                        else
                        {
                            ModString = "";
                        }
                        limit = TextLayout.AppendLines(ModString, ltr, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                        ltr = ltr.Substring(limit);
                        if (ltr.Length > 0)
                        {
                            // Spacing never goes below 1. At that point the text is marked as
                            // overflowing and fitting stops.
                            if (LineSpacing <= 1)
                            {
                                OverflowState = 100;
                                break;
                            }
                            LineSpacing--;
                            // After an enlargement, the first overflow undoes that step and stops,
                            // so the last spacing that fitted is kept. Example: 22 fits with room
                            // to spare, 23 is tried, a line overflows, spacing goes back to 22 and
                            // the loop ends.
                            if (enlarged)
                            {
                                OverflowState = 100;
                                break;
                            }
                            c = 0;
                            ResetMeasure();
                            continue;
                        }
                    }
                    c++;
                }
                // Fitting stops when the last pass left 30 units or less below BlockHeight2, or
                // when overflow was flagged.
                if (!(usedHeight < BlockHeight2 - 30) || OverflowState == 100)
                {
                    break;
                }
                enlarged = true;
                LineSpacing++;
                ResetMeasure();
            }
            // The measurement is reset again so the final layout starts from scratch.
            ResetMeasure();

            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle02);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle02);
            // This is the real layout at the chosen spacing. No page break is made here, so all
            // text goes onto this one page.
            for (int c = 0; c < GivenString.Length; c++)
            {
                ltr = GivenString[c];
                if (OverflowState != 0 || GivenString[c] != "")
                {
                    if (ltr.Length == 0)
                    {
                        EmptyLineCount++;
                    }
                    if (ltr.Length > 0)
                    {
                        AppendFittedLine(iSourceW * ScaleX, BlockHeight2, ltr + "\r\n", LineSpacing2, out ModString, ref OverflowState, GivenString.Length);
                    }
                    else
                    {
                        ModString = "";
                    }
                    limit = TextLayout.AppendLines(ModString, ltr, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                    ltr = ltr.Substring(limit);
                }
            }

            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            
            Page.Children.Add(ContentPanel);
            // LineSpacing goes back to 22 so this page's tuning does not carry into later pages.
            LineSpacing = 22;
        }

        private void RenderBarGraph(double iSetMarginvL, double iSetMarginvT, double iSetMarginvR, double iSetMarginvB, double iSourceW, double iSourceH)
        {
            double LeftMargin = iSetMarginvL;
            double TopMargin = iSetMarginvT;
            double BottomMargin = iSetMarginvB;

            // BaseOffset is cleared and SetPageScale is called before ScaleHorizontal,
            // ScaleVertical, ScaleX and ScaleY are used below.
            BaseOffset = 0;
            SetPageScale(iSourceW, iSourceH);
            double PictureX = ScaleHorizontal(LeftMargin);
            double PictureY = ScaleVertical(iSetMarginvR);
            double lScale = ScaleX;

            // The scale is capped at ScaleY so that fonts stop growing on large page sizes.
            if (ScaleX > ScaleY)
                lScale = ScaleY;
            // Example: with ScaleX 1.2 and ScaleY 0.9, lScale is 0.9, so a base of 10 gives a font
            // size of 9. The int cast truncates fractions.
            SmallFontSize2 = (int)(BaseSize * lScale);
            TitleFontSize = (int)((HeaderFontBase + Padding) * lScale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * lScale);
            Grid gd = new Grid();
            gd.RowDefinitions.Add(new RowDefinition());
            gd.ColumnDefinitions.Add(new ColumnDefinition());


            gd.Width = iSourceW * WidthScale;
            gd.Height = iSourceH * HeightScale;
            StackPanel sp = new StackPanel();


            Grid MainGd1 = new Grid();
            MainGd1.RowDefinitions.Add(new RowDefinition());
            MainGd1.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox MainVb = new Viewbox();
            // Left and top come from the scaled left margin and the scaled iSetMarginvR value.
            // TopMargin and BottomMargin fill the right and bottom slots.
            MainGd1.Margin = new Thickness(PictureX, PictureY, TopMargin, BottomMargin);
            MainGd1.Width = iSourceW * WidthScale;
            MainGd1.Height = iSourceH * HeightScale;
            MainGd1.HorizontalAlignment = HorizontalAlignment.Left;

            Grid.SetRow(gd, 0);
            Grid.SetColumn(gd, 0);

            Viewbox viewbox = new Viewbox();

            sp = new StackPanel();
            LeoBarPrintGraph Graph = new LeoBarPrintGraph();

            viewbox = new Viewbox();


            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);

            // Fill stretches the StackPanel to the grid's size without keeping its aspect ratio,
            // so the graph fills gd exactly.
            viewbox.Stretch = Stretch.Fill;

            Graph.SetPackageType(1);
            Graph.SetCultureId(ChartType);
            Graph.SetChartCultureId(1);

            Graph.SetDisplayMode(2);
            // The graph is drawn at the scaled page size plus SmallFontSize2 in each direction,
            // and the viewbox then scales it to gd.
            Graph.ShowNumerologyGraph(iSourceW * WidthScale + SmallFontSize2, iSourceH * HeightScale + SmallFontSize2, TitleFontSize2, ScaleX, ScaleY);
            sp.Children.Add(Graph);
            viewbox.Child = sp;
            gd.Children.Add(viewbox);

            // The nesting is graph in StackPanel, in Viewbox, in gd, in MainGd1, and finally in
            // Page.
            MainGd1.Children.Add(gd);
            Page.Children.Add(MainGd1);
        }
       
        private void RenderFavoritesGrid(double iSetMarginvL, double iSetMarginvT, double iSetMarginvR, double iSetMarginvB, double iSourceW, double iSourceH)
        {
            double LeftMargin = iSetMarginvL;
            double TopMargin = iSetMarginvT;
            double BottomMargin = iSetMarginvB;

            BaseOffset = 0;
            SetPageScale(iSourceW, iSourceH);
            double PictureX = ScaleHorizontal(LeftMargin);
            double PictureY = ScaleVertical(iSetMarginvR);
            double lScale = ScaleX;

            if (ScaleX > ScaleY)
                lScale = ScaleY;
            // The same smaller-of-two-scales rule as the bar graph applies here, with Padding
            // added to each base size before scaling.
            SmallFontSize2 = (int)((BaseSize + Padding) * lScale);
            LabelFontSize = (int)((LabelBaseSize + Padding) * lScale);
            CellFontSize = (int)((ValueBaseSize + Padding) * lScale);
            Grid gd = new Grid();
            gd.Width = iSourceW * WidthScale;
            gd.Height = iSourceH * HeightScale;
            ColumnDefinition colDef = new ColumnDefinition();
            // The label column is 90 units wide and the value column 310, both scaled by ScaleX.
            // Rows are added by the label loop below.
            colDef.Width = new GridLength(90 * ScaleX);
            gd.ColumnDefinitions.Add(colDef);
            colDef = new ColumnDefinition();
            colDef.Width = new GridLength(310 * ScaleX);
            gd.ColumnDefinitions.Add(colDef);
            // row starts at -1 so that the first increment in the loop gives row 0.
            int row = -1;
            
            Grid MainGd1 = new Grid();
            MainGd1.RowDefinitions.Add(new RowDefinition());
            MainGd1.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox MainVb = new Viewbox();
            // The margins follow the same arrangement as in RenderBarGraph.
            MainGd1.Margin = new Thickness(PictureX, PictureY, TopMargin, BottomMargin);
            MainGd1.Width = iSourceW * WidthScale;
            MainGd1.Height = iSourceH * HeightScale;
            MainGd1.HorizontalAlignment = HorizontalAlignment.Stretch;
            
            Grid.SetRow(MainVb, 0);
            Grid.SetColumn(MainVb, 0);
            
            MainVb.HorizontalAlignment = HorizontalAlignment.Left;
            // MainVb is set to Fill, so the bordered grid is stretched to MainGd1's size.
            MainVb.Stretch = Stretch.Fill;

            #region " Main Grid "
            short num = 1;
            short N4 = 1;
            short N9 = 1;
            short n2 = 1;
            short n1 = 1;
            string DN = string.Empty;
            ushort[] ResMulankElement = null;
            short retSN = 1;
            short retPI = 1;
            short retLI = 1;
            string ltr = string.Empty;
            string Font = string.Empty;
            short[] iRes = null;
            
            Numerology numerology = new Numerology();
            // Of FillNumerology's outputs, ResMulankElement and iRes fill the two value cells
            // below.
            numerology.FillNumerology(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.Name, out num, out n2, out retSN, out ResMulankElement, out iRes, out retPI, out DN, out retLI, out n1, out ltr, out Font, out N9, out N4);

            string temp= "";
            // Segments 0 and 1 of the expanded lNumerologyFavorites resource become the row
            // labels, so it must expand to at least two.
            HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lNumerologyFavorites"), ref LanguageResources);
            // Each of the two passes adds a RowDefinition and a left-aligned label in column 0.
            for (byte P = 0; P < 2; P++)
            {
                gd.RowDefinitions.Add(new RowDefinition());
                row += 1;
                TextBlock Tb1 = new TextBlock();
                Tb1.FontSize = LabelFontSize;
                Tb1.FontFamily = Fonts.TextFamily03;
                Tb1.FontWeight = GetFontWeight(Fonts.TextStyle03);
                Tb1.FontStyle = GetFontStyle(Fonts.TextStyle03);
                Tb1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                Grid.SetRow(Tb1, row);
                Grid.SetColumn(Tb1, 0);
                Tb1.HorizontalAlignment = HorizontalAlignment.Left;
                Tb1.VerticalAlignment = VerticalAlignment.Center;
                Tb1.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                Tb1.Text = HeaderTexts[P];
                gd.Children.Add(Tb1);
            }
            temp = "";
            // The first eight ResMulankElement values are joined with commas and no trailing
            // comma, for example 1,2,3,4,5,6,7,8. The array needs at least eight entries.
            for (byte K = 0; K < 8; K++)
            {
                temp += Convert.ToString(Math.Abs((int)ResMulankElement[K]));
                if (K < 7)
                {
                    temp += ",";
                }
            }
            // row is reset to 0 so this value sits beside the first label.
            row = 0;
            TextBlock Tb = new TextBlock();
            Tb.FontSize = CellFontSize;
            Tb.FontFamily = Fonts.TextFamily25;
            Tb.FontWeight = GetFontWeight(Fonts.TextStyle05);
            Tb.FontStyle = GetFontStyle(Fonts.TextStyle05);
            Tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Grid.SetRow(Tb, row);
            Grid.SetColumn(Tb, 1);
            Tb.HorizontalAlignment = HorizontalAlignment.Left;
            Tb.VerticalAlignment = VerticalAlignment.Center;
            Tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            Tb.Text = temp;
            gd.Children.Add(Tb);
           
            temp = "";
            // The first eight iRes values are joined the same way for the second row, so iRes also
            // needs at least eight entries.
            for (byte J = 0; J < 8; J++)
            {
                temp += iRes[J].ToString();
                if (J < 7)
                {
                    temp += ",";
                }
            }
            row += 1;
            TextBlock Tb2 = new TextBlock();

            Tb2.FontSize = CellFontSize;
            Tb2.FontFamily = Fonts.TextFamily25;
            Tb2.FontWeight = GetFontWeight(Fonts.TextStyle05);
            Tb2.FontStyle = GetFontStyle(Fonts.TextStyle05);
            Tb2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Grid.SetRow(Tb2, row);
            Grid.SetColumn(Tb2, 1);
            Tb2.HorizontalAlignment = HorizontalAlignment.Left;
            Tb2.VerticalAlignment = VerticalAlignment.Center;
            Tb2.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            Tb2.Text = temp;
            gd.Children.Add(Tb2);
           
            Border bd = new Border();
            // With BordersEnabled off, the Border still wraps the grid but has no thickness, brush
            // or corner radius.
            if (BordersEnabled)
            {
                bd.BorderThickness = new Thickness(1, 1, 1, 1);
                bd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                bd.CornerRadius = new CornerRadius(BorderRadius);
            }
            // row is 1 at this point, so AddVerticalRules gets 0, 2 and 1, and AddRangeRowRules
            // gets 0, 2 and 1. Both run after every cell is in gd.
            int NameFont = 1;
            AddVerticalRules(ref gd, 0, row + 1, NameFont);
            AddRangeRowRules(ref gd, 0, NameFont + 1, row);
            // The nesting is grid in Border, in Viewbox, in MainGd1, and finally in Page.
            bd.Child = gd;
            MainVb.Child = bd;
            MainGd1.Children.Add(MainVb);
             #endregion
            Page.Children.Add(MainGd1);
            
        }

        #region NumerologyLoshu

        private void RenderLoshuRemedies(double iSetMarginvL, double iSetMarginvT, double iSetMarginvR, double iSetMarginvB, double iSourceW, double iSourceH)
        {
            // Row 0 of the Loshu header table is drawn centered in font family 09, the same way as
            // the remedies heading.
            string LHead = GlobalFunction.GetTable_Header("Loshu", ChartType, (byte)0);
            ThemePalette fonts = GlobalState.LoadFontSchemeWithCount();
            AddCenteredText(fonts.TextFamily09, LHead, iSetMarginvL, iSetMarginvT, iSetMarginvR, iSetMarginvB, iSourceW, iSourceH);
        }

        private void RenderLoshuPredictions(double iSetMarginvL, double iSetMarginvT, double iSetMarginvR, double iSetMarginvB, double iSourceW, double iSourceH)
        {
            int limit = 0;
            Numerology numerology = new Numerology();
            SetupColumnLayout(iSetMarginvL, iSetMarginvT, iSetMarginvR, iSetMarginvB, iSourceW, iSourceH);
            ResetMeasure();
            string[] GivenString = null;
            string ltr = "";
            string ModString;
            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();

            PredictionBlock.Height = BlockHeight2;

            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);
            string[] retLI = null;
            // LoshuCalc fills retLI from the date of birth, and that same array is passed to every
            // CallLoshuPrediction call below.
            numerology.LoshuCalc(ref retLI, GlobalFunction.ActiveSet.DOB);
            
            TextBlock Tb = new TextBlock();
            int upwrds = 0;
            int btmwrds = 0;
            string b = "";
            ThemePalette fonts;
            // nos[a] is the number of sub-items requested for group a. The 11 groups give
            // 1+9+2+3+3+2+1+1+1+1+1 = 25 calls, each as a (group, sub-item) pair such as (1,0)
            // through (1,8).
            int[] nos = new int[] { 1, 9, 2, 3, 3, 2, 1, 1, 1, 1, 1 };
            for (int a = 0; a < 11; a++)
            {
                upwrds = a;
                for (int x = 0; x < nos[a]; x++)
                {
                    btmwrds = x;
                    // Clearing the text first means that a call which sets nothing leaves it
                    // empty, so the length check below skips that item.
                    GlobalFunction.gPredictionText = "";
                    
                    numerology.CallLoshuPrediction(GlobalFunction.ActiveSet.DOB, retLI, upwrds, btmwrds, ChartType);
                    

                    // Text shorter than five characters is skipped. Longer text needs a CRLF: the
                    // part before the first one becomes the heading and the rest becomes the body.
                    // Example: "Head\r\nBody\r\n" gives the heading "Head" and a body that is
                    // trimmed below to "Body".
                    if (GlobalFunction.gPredictionText.Length >= 5)
                    {
                        b = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.IndexOf("\r\n"));
                        GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(GlobalFunction.gPredictionText.IndexOf("\r\n") + 2);
                    
                        fonts = GlobalState.LoadFontSchemeWithCount();
                        if(GlobalFunction.PredictionFontFamily == 1)
                            PredictionFont = fonts.TextFamily11;
                        else if(GlobalFunction.PredictionFontFamily == 2)
                            PredictionFont = fonts.TextFamily16;

                        // Trailing CRLFs are removed so the split does not add blank lines at the
                        // end of the item.
                        while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                            GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);

                        // The heading is trimmed and centered before the body text starts.
                        AddCenteredSection(b.Trim(), iSourceW * ScaleX, fonts.TextFamily04, iSetMarginvL, iSetMarginvR, iSourceW, iSourceH);
                        string FullString = GlobalFunction.gPredictionText;
                        
                        int c;
                        GivenString = FullString.Split(new string[] { "\r\n" }, StringSplitOptions.None);

                        // The body is poured line by line with the same skip, overflow and
                        // page-break rules as the numerology remedies.
                        for (c = 0; c < GivenString.Length; c++)
                        {
                            ltr = GivenString[c];
                            if (OverflowState != 0 || GivenString[c] != "")
                            {
                                if (ltr.Length == 0)
                                {
                                    EmptyLineCount++;
                                }
                                do
                                {
                                    //read each line for prediction
                                    if (ltr.Length > 0)
                                    {
                                        AppendFittedLine(iSourceW * ScaleX, BlockHeight2, ltr + "\r\n", LineSpacing2, out ModString, ref OverflowState, GivenString.Length);
                                    }
                                    else
                                    {
                                        ModString = "";
                                    }
                                    limit = TextLayout.AppendLines(ModString, ltr, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                                    ltr = ltr.Substring(limit);
                                    if (ltr.Length <= 0)
                                    {
                                        if (OverflowState == 100)
                                        {
                                            if (c >= GivenString.Length - 1)
                                            {
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            break;
                                        }
                                    }
                                    FinishPageAndStart(iSetMarginvL, 0, iSetMarginvR, 0, iSourceW, iSourceH);
                                }
                                while (ltr.Length > 0);

                            }
                        }
                        // An empty spacer inline at half line height separates this item from the
                        // next heading.
                        EmptyLineCount++;
                        ModString = "";
                        Tb = new TextBlock();
                        Tb.FontSize = 6 * FontScale;
                        Tb.Text = ModString;
                        Tb.LineHeight = LineSpacing * FontScale / 2;
                        Tb.Width = ContentPanel.Width;
                        PredictionBlock.Inlines.Add(Tb);
                    }
                }
            }
            
            // The current PredictionBlock is nested into SectionStack, then ContentPanel, then
            // Page.
            SectionStack.Children.Add(PredictionBlock);         
            ContentPanel.Children.Add(SectionStack);
            
            Page.Children.Add(ContentPanel);
        }
        #endregion

        #region NumerologyLoshuVarshSpecial

        private void RenderLkVarshSpecial(double iSetMarginvL, double iSetMarginvT, double iSetMarginvR, double iSetMarginvB, double iSourceW, double iSourceH)
        {
            // This heading comes from row 2 of the LkVarshPredictSpecial header table, not row 0.
            string LHeader = GlobalFunction.GetTable_Header("LkVarshPredictSpecial", ChartType, (byte)2);
            ThemePalette fonts = GlobalState.LoadFontSchemeWithCount();
            AddCenteredText(fonts.TextFamily09, LHeader, iSetMarginvL, iSetMarginvT, iSetMarginvR, iSetMarginvB, iSourceW, iSourceH);

        }

        private void RenderLalKitabPredictions(double iSetMarginvL, double iSetMarginvT, double iSetMarginvR, double iSetMarginvB, double iSourceW, double iSourceH)
        {
            int c;
            int limit = 0;

            LalKitab CalcObj = new LalKitab();
            // The reading is requested for StartYear and the current ChartType. The loop below
            // reads its text from GlobalFunction.gPredictionText.
            CalcObj.CallGetLkVarshReadingSpl((short)1, ChartType, (byte)14, StartYear);
            
            ThemePalette fonts = GlobalState.LoadFontSchemeWithCount();
            // The prediction font is chosen once, before layout. Values other than 1 or 2 keep the
            // current PredictionFont.
            if(GlobalFunction.PredictionFontFamily == 1)
                PredictionFont = fonts.TextFamily11;
            else if(GlobalFunction.PredictionFontFamily == 2)
                PredictionFont = fonts.TextFamily16;

            // The column layout is set up and the measurement reset before the block takes its
            // width from ContentPanel.
            SetupColumnLayout(iSetMarginvL, iSetMarginvT, iSetMarginvR, iSetMarginvB, iSourceW, iSourceH);
            ResetMeasure();

            string[] GivenString = null;
            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);
            string ltr, ModString;
            int temp = 0;
            
            // The do/while tests temp < 1 after the first increment, so its body runs exactly
            // once.
            do
            {
                //line-by-line
                string FullString = GlobalFunction.gPredictionText;
                
                
                GivenString = FullString.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                // Lines are poured with the same rules as the other prediction pages: blanks are
                // skipped while OverflowState is 0, and a new page starts on leftover text or a
                // full block.
                for (c = 0; c < GivenString.Length; c++)
                {
                    ltr = GivenString[c];
                    if (OverflowState != 0 || GivenString[c] != "")
                    {
                        if (ltr.Length == 0)
                        {
                            EmptyLineCount++;
                        }

                        do
                        {
                            //per line for prediction to be printed
                            if (ltr.Length > 0)
                            {
                                AppendFittedLine(iSourceW * ScaleX, BlockHeight2, ltr + "\r\n", LineSpacing2, out ModString, ref OverflowState, GivenString.Length);
                            }
                            else
                            {
                                ModString = "";
                            }
                            limit = TextLayout.AppendLines(ModString, ltr, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                            ltr = ltr.Substring(limit);
                            if (ltr.Length <= 0)
                            {
                                if (OverflowState == 100)
                                {
                                    if (c >= GivenString.Length - 1)
                                    {
                                        break;
                                    }
                                }
                                else
                                {
                                    break;
                                }
                            }
                            FinishPageAndStart(iSetMarginvL, 0, iSetMarginvR, 0, iSourceW, iSourceH);

                        }
                        while (ltr.Length > 0);

                    }

                }
                temp += 1;
            }
            while (temp < 1);
           
            // The current PredictionBlock is nested into SectionStack, then ContentPanel, then
            // Page.
            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
         
        }
        #endregion

    }
}
