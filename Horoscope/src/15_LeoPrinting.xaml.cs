/*
 * Builds the WPF elements for several printed report sections and adds each one to Page.Children.
 * The sections are a two-column table of favourable points, single-line localized titles, a
 * read-only box of localized text, a text block whose line spacing is tuned to fill its height,
 * and one heading picked by a numeric id. Each layout method calls ComputeScale first, then
 * derives font sizes from ScaleX/ScaleY or WidthScale/HeightScale and places its container with a
 * margin built from the scaled left and top bounds. Font sizes, LineSpacing, OverflowState,
 * PredictionBlock, SectionStack and ContentPanel are class fields shared across these methods, so
 * each call changes state that the next call reads.
 */
using DallaRa;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Printing;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting
    {
        //************************************  START OF FUNCTIONS  *********************************

        #region RenderFavourablePoints
        private void RenderFavourablePoints(double x1, double x2, double y1, double y2, double pw, double ph)
        {
            // Only x1 and y1 are scaled; x2 and y2 go into the margin unscaled as the right and
            // bottom edges.
            double lefti = x1; double rigti = x2; double topi = y2;
            BaseOffset = 0;
            ComputeScale(pw, ph);
            double lef = ScaleHorizontal(lefti);
            double top = ScaleVertical(y1);

            // Font scale is ScaleX capped at ScaleY, so large pages do not grow the text
            // past that ratio. For example, BaseSize + Padding = 12 with rt = 1.5 gives 18.
            var rt = (ScaleX <= ScaleY) ? ScaleX : ScaleY;
            SmallFontSize2 = (int)((BaseSize + Padding) * rt);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * rt);
            LabelFontSize = (int)((LabelBaseSize + Padding) * rt);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * rt);
            CellFontSize = (int)((ValueBaseSize + Padding) * rt);

            // Clamps the small font to a range. A scaled size under 10 snaps to 8 and one over 26
            // snaps to 26, and the title and cell sizes are fixed with it. HeaderFontSize and
            // LabelFontSize keep their scaled values. For example, 12 * 0.7 = 8.4 truncates to 8,
            // which takes the low branch.
            if (SmallFontSize2 < 10)
            {
                SmallFontSize2 = 8;
                TitleFontSize = 14;
                TitleFontSize2 = 12;
                // Chart types 0 and 11 get a cell font one point larger than the other chart
                // types, in both the low and the high clamp.
                if ((ChartType != 0) && (ChartType != 11))
                {
                    CellFontSize = 7;
                }
                else
                {
                    CellFontSize = 8;
                }
            }
            else if (SmallFontSize2 > 26)
            {
                SmallFontSize2 = 26;
                TitleFontSize = 36;
                TitleFontSize2 = 30;
                if ((ChartType != 0) && (ChartType != 11))
                {
                    CellFontSize = 24;
                }
                else
                {
                    CellFontSize = 26;
                }
            }

            TextBlock tblk; Grid gri = new Grid();

            // Segment 0 of the expanded template is used as the table title.
            string fldName = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnFavourablePoints"), ref LanguageResources)[0];

            gri.Width = pw * WidthScale; gri.Height = ph * HeightScale;
            // The label column is 110 and the value column is 270, both in units scaled by ScaleX,
            // so the columns widen with the page.
            ColumnDefinition col1 = new ColumnDefinition(); col1.Width = new GridLength(110 * ScaleX);
            gri.ColumnDefinitions.Add(col1);
            col1 = new ColumnDefinition(); col1.Width = new GridLength(270 * ScaleX);
            gri.ColumnDefinitions.Add(col1);
            // inx holds the index of the last grid row added. It starts at -1, reaches 1 after the
            // two title rows, and ends at 21 after the 20 item rows. The border rules below depend
            // on that final value.
            int inx = -1; StackPanel sp = new StackPanel(); sp.Orientation = System.Windows.Controls.Orientation.Vertical; sp.HorizontalAlignment = HorizontalAlignment.Center;
            Grid maingrd = new Grid(); RowDefinition r1 = new RowDefinition();
            maingrd.RowDefinitions.Add(r1); ColumnDefinition c1 = new ColumnDefinition(); maingrd.ColumnDefinitions.Add(c1);
            // Uniform stretch scales the whole table to fit the outer grid's cell and keeps its
            // aspect ratio.
            Viewbox viewbox1 = new Viewbox();
            viewbox1.Stretch = Stretch.Uniform;
            maingrd.Margin = new Thickness(lef, top, rigti, topi);
            maingrd.Width = pw * WidthScale; maingrd.Height = ph * HeightScale;
            maingrd.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox1, 0); Grid.SetColumn(viewbox1, 0);
            viewbox1.HorizontalAlignment = HorizontalAlignment.Left;
            viewbox1.Stretch = Stretch.Uniform;

            string[] param = null;
            // param is filled by the calculation, and the loop below reads param[0] through
            // param[19].
            DallaRa.Remedies rmd = new DallaRa.Remedies(); rmd.CallFavourablePointsCalc(ref param);
            // The two label resources are joined with SegmentSeparator before expansion, so they
            // yield one array that the loop indexes from 0 to 19.
            HeaderTexts = GlobalState.ExpandTemplateSegments(string.Concat(LanguageResources.GetString("lFavourabllepoints1"), GlobalState.SegmentSeparator, LanguageResources.GetString("lFavourabllepoints2")), ref LanguageResources);
            StoneNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstFavStoneNm"), ref LanguageResources);
            GodNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstGodNm"), ref LanguageResources);
            int outi; OtherStoneNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstOtherStoneNm"), ref LanguageResources);
            MetalNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstFavMetalNm"), ref LanguageResources); FavColorNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstFavColorNm"), ref LanguageResources); DirectionNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstFavDirectionNm"), ref LanguageResources);
            TimeNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstFavTimeNm"), ref LanguageResources); CerealNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstCerealsNm"), ref LanguageResources); LiquidNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstLiquidsNm"), ref LanguageResources);
            // fdx and fdx1 bound the item loop to indices 0..19. The two rows added here hold the
            // title.
            ItemNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstItemNm"), ref LanguageResources); int fdx = 0; int fdx1 = 20; RowDefinition row1 = new RowDefinition(); gri.RowDefinitions.Add(row1); inx++;
            RowDefinition row2 = new RowDefinition(); gri.RowDefinitions.Add(row2); inx++; tblk = new TextBlock();
            tblk.FontSize = TitleFontSize2; tblk.FontFamily = Fonts.TextFamily06; tblk.FontWeight = GetFontWeight(Fonts.TextStyle06);
            tblk.FontStyle = GetFontStyle(Fonts.TextStyle06); Grid.SetRow(tblk, 0); Grid.SetColumn(tblk, 0);
            // The title spans both columns and both of the first two rows.
            Grid.SetColumnSpan(tblk, 2); Grid.SetRowSpan(tblk, 2); tblk.HorizontalAlignment = HorizontalAlignment.Center;
            tblk.VerticalAlignment = VerticalAlignment.Center; tblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            tblk.Text = fldName;
            gri.Children.Add(tblk); string outj = "";
            // Each pass adds one row, with the localized label in column 0 and the decoded value
            // in column 1.
            for (outi = fdx; outi < fdx1; outi++)
            {
                RowDefinition row = new RowDefinition(); gri.RowDefinitions.Add(row); inx++; tblk = new TextBlock();
                tblk.FontSize = LabelFontSize; tblk.FontFamily = Fonts.TextFamily03; tblk.FontWeight = GetFontWeight(Fonts.TextStyle03);
                tblk.FontStyle = GetFontStyle(Fonts.TextStyle03); Grid.SetRow(tblk, inx); Grid.SetColumn(tblk, 0);
                tblk.HorizontalAlignment = HorizontalAlignment.Left; tblk.Margin = new Thickness(CellMargin, 0, 0, 0);
                tblk.VerticalAlignment = VerticalAlignment.Center;
                tblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05); tblk.Text = HeaderTexts[outi]; gri.Children.Add(tblk); tblk = new TextBlock();
                // Items 0 to 4 use CellFontSize with TextFamily25, and every later item uses
                // SmallFontSize2 with TextFamily05.
                if (outi < 5)
                {
                    tblk.FontSize = CellFontSize; tblk.FontFamily = Fonts.TextFamily25;
                }
                else
                {
                    tblk.FontSize = SmallFontSize2; tblk.FontFamily = Fonts.TextFamily05;
                }
                tblk.FontWeight = GetFontWeight(Fonts.TextStyle05);
                tblk.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(tblk, inx); Grid.SetColumn(tblk, 1); tblk.HorizontalAlignment = HorizontalAlignment.Left; tblk.Margin = new Thickness(CellMargin, 0, 0, 0);
                tblk.VerticalAlignment = VerticalAlignment.Center; tblk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                // The first five values are shown exactly as returned. Later items are decoded
                // below as indices into localized name tables.
                if (outi < 5)
                {
                    tblk.Text = param[outi];
                }
                if (outi == 5)
                {
                    // A comma-separated list of indices becomes names, each followed by
                    // separatorText and a space. The Substring then drops the last two characters,
                    // which with a one-character separatorText is exactly the trailing pair. For
                    // example, "1, 3" yields WeekdayNames[1] + sep + " " + WeekdayNames[3].
                    string[] a = param[outi].Split(','); outj = ""; for (int i = 0; i < a.Length; i++) { outj += WeekdayNames[Convert.ToInt32(a[i].Trim())] + separatorText + " "; };
                    outj = outj.Substring(0, (outj.Length - 2));
                    tblk.Text = outj; ;
                }
                else if (outi == 6)
                {
                    // Same list decoding as above, using PlanetNames2.
                    string[] a = param[outi].Split(','); outj = ""; for (int i = 0; i < a.Length; i++) { outj += PlanetNames2[Convert.ToInt32(a[i].Trim())] + separatorText + " "; };
                    outj = outj.Substring(0, (outj.Length - 2));
                    tblk.Text = outj;
                }
                else if (outi == 7)
                {
                    // Items 7 and 8 both decode their index lists against SignNames.
                    string[] a = param[outi].Split(','); outj = ""; for (int i = 0; i < a.Length; i++) { outj += SignNames[Convert.ToInt32(a[i].Trim())] + separatorText + " "; };
                    outj = outj.Substring(0, (outj.Length - 2));
                    tblk.Text = outj;
                }
                else if (outi == 8)
                {
                    string[] a = param[outi].Split(','); outj = ""; for (int i = 0; i < a.Length; i++) { outj += SignNames[Convert.ToInt32(a[i].Trim())] + separatorText + " "; };
                    outj = outj.Substring(0, (outj.Length - 2));
                    tblk.Text = outj;
                }
                else if (outi == 9)
                {
                    // A single index rather than a list, so no trimming of separators is needed.
                    tblk.Text = GodNames[Convert.ToInt32(param[outi])];
                }
                else if (outi == 10)
                {
                    tblk.Text = StoneNames[Convert.ToInt32(param[outi])];
                }
                else if (outi == 11)
                {
                    // Same list decoding as above, using OtherStoneNames.
                    string[] a = param[outi].Split(','); outj = ""; for (int i = 0; i < a.Length; i++) { outj += OtherStoneNames[Convert.ToInt32(a[i].Trim())] + separatorText + " "; };
                    outj = outj.Substring(0, (outj.Length - 2));
                    tblk.Text = outj;
                }
                else if (outi == 12)
                {
                    // Item 12 indexes StoneNames again, just as item 10 does.
                    tblk.Text = StoneNames[Convert.ToInt32(param[outi])];
                }
                else if (outi == 13)
                {
                    tblk.Text = MetalNames[Convert.ToInt32(param[outi])];
                }
                else if (outi == 14)
                {
                    tblk.Text = FavColorNames[Convert.ToInt32(param[outi])];
                }
                else if (outi == 15)
                {
                    tblk.Text = DirectionNames[Convert.ToInt32(param[outi])];
                }
                else if (outi == 16)
                {
                    tblk.Text = TimeNames[Convert.ToInt32(param[outi])];
                }
                else if (outi == 17)
                {
                    // Same list decoding as above, using ItemNames.
                    string[] a = param[outi].Split(','); outj = ""; for (int i = 0; i < a.Length; i++) { outj += ItemNames[Convert.ToInt32(a[i].Trim())] + separatorText + " "; };
                    outj = outj.Substring(0, (outj.Length - 2));
                    tblk.Text = outj;
                }
                else if (outi == 18)
                {
                    tblk.Text = CerealNames[Convert.ToInt32(param[outi])];
                }
                else if (outi == 19)
                {
                    tblk.Text = LiquidNames[Convert.ToInt32(param[outi])];
                }
                gri.Children.Add(tblk);
            }
            // With borders on, the border wraps the grid and the viewbox wraps the border, so the
            // frame and the rules scale together with the table. The rule helpers receive inx, so
            // their lines reach the last item row.
            if (DrawBorders)
            {
                Border brdr = new Border();
                brdr.BorderThickness = new Thickness(1, 1, 1, 1); brdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                brdr.CornerRadius = new CornerRadius(BorderRadius);
                int rnc = 1; AddVerticalRules(ref gri, 2, inx + 1, rnc); int[] hldrs = { 1 }; AddRowRules(ref gri, hldrs, rnc + 1, 1);
                AddRangeRowRules(ref gri, 2, rnc + 1, inx); brdr.Child = gri; viewbox1.Child = brdr;
            }
            else
            {
                viewbox1.Child = gri;
            }
            // maingrd carries the positioning margin, and adding it to Page puts the section on
            // the printed page.
            maingrd.Children.Add(viewbox1); Page.Children.Add(maingrd);
        }

        #endregion

        #region PrintShodashvargaSection
        private void PrintShodashvargaSection(double x1, double x2, double y1, double y2, double pw, double ph)
        {
            // Segment 0 of this resource is the section title. Segment 1 is the body text used by
            // the text box and by PrintWrappedText, and segments from 2 upward are the headings
            // chosen through MapSignToIndex.
            string s1 = LanguageResources.GetString("PrnShodashvargaStr");
            AddStretchedTitle(GlobalState.ExpandTemplateSegments(s1, ref LanguageResources)[0], x1, x2, y1, y2, pw, ph);
        }
        #endregion
        #region PrintAstrologyOptions
        private void PrintAstrologyOptions(double x1, double x2, double y1, double y2, double pw, double ph)
        {
            // The title joins segment 2 of one resource and trimmed segment 9 of another with a
            // single space.
            string fldName = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstrologyOptNm"), ref LanguageResources)[2].ToString() + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DBPackageTypeNm"), ref LanguageResources)[9].Trim();
            AddStretchedTitle(fldName, x1, x2, y1, y2, pw, ph);
        }
        #endregion
        #region PrintShodashvargaTextBox
        private void PrintShodashvargaTextBox(double x1, double x2, double y1, double y2, double pw, double ph)
        {
            double lefti = x1; double rigti = x2; double topi = y2;
            BaseOffset = 0; ComputeScale(pw, ph);
            double lef = ScaleHorizontal(lefti);
            double top = ScaleVertical(y1);
            // This font scale takes the larger of WidthScale and HeightScale.
            // RenderFavourablePoints and PrintShodashvargaCell take the smaller of ScaleX and
            // ScaleY instead.
            double tmp_val = WidthScale;
            if (HeightScale > WidthScale)
            {
                tmp_val = HeightScale;
            }
            SmallFontSize2 = (int)((TextBaseSize + Padding) * tmp_val);
            // Clamps the text size to the range 10 to 26, with fixed title sizes at each end.
            if (SmallFontSize2 < 10)
            {
                SmallFontSize2 = 10;
                TitleFontSize = 16;
                TitleFontSize2 = 12;
            }
            else if (SmallFontSize2 > 26)
            {
                SmallFontSize2 = 26;
                TitleFontSize = 36;
                TitleFontSize2 = 30;
            }
            double wdp = ScaleY;
            if (wdp > 2.0)
            {
                wdp = 1.8;
            }
            else if (wdp < 0.6)
            {
                wdp = 0.8;
            }
            StackPanel viewbox1 = new StackPanel();
            viewbox1.Width = pw * WidthScale;
            viewbox1.Height = ph * HeightScale;
            viewbox1.Margin = new Thickness(lef, top, rigti, topi);
            viewbox1.VerticalAlignment = VerticalAlignment.Top;
            viewbox1.HorizontalAlignment = HorizontalAlignment.Stretch;
            string fldName = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnShodashvargaStr"), ref LanguageResources)[1];
            // The read-only box has the panel's fixed width and height, wraps text, and has
            // vertical scrolling disabled.
            TextBox tb1 = new System.Windows.Controls.TextBox();
            tb1.IsReadOnly = true;
            tb1.Width = viewbox1.Width;
            tb1.Height = viewbox1.Height;
            tb1.TextWrapping = System.Windows.TextWrapping.Wrap;
            tb1.FontSize = SmallFontSize2;
            tb1.FontFamily = this.Fonts.TextFamily11;
            tb1.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tb1.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            tb1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27); tb1.Text = (fldName); tb1.TextAlignment = System.Windows.TextAlignment.Justify;
            tb1.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled; tb1.BorderBrush = Brushes.White;
            viewbox1.Children.Add(tb1);
            Page.Children.Add(viewbox1);
        }
        #endregion
        #region PrintWrappedText
        private void PrintWrappedText(double x1, double x2, double y1, double y2,
            double pageWidth, double pageHeight)
        {
            string[] vs1 = new string[1];
            // SetupColumnLayout runs first to set up the layout state, including ContentPanel
            // whose width is read below. Segment 1 is the text to fit.
            SetupColumnLayout(x1, x2, y1, y2, pageWidth, pageHeight); string Fame = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnShodashvargaStr"), ref LanguageResources)[1];

            // Trailing CRLF pairs are stripped so the split below produces no empty lines at the
            // end.
            while ((Fame.EndsWith("\r\n") == true))
            {
                Fame = Fame.Substring(0, (Fame.Length - 2));
            }
            PredictionFont = Fonts.TextFamily11;
            ResetMeasure();
            vs1[0] = "\r\n";
            // Splitting on CRLF with StringSplitOptions.None keeps empty entries, so blank lines
            // between paragraphs stay in the array.
            string[] params2 = Fame.Split(vs1, StringSplitOptions.None);
            string Str = ""; string Str1 = "";
            PredictionBlock = new TextBlock();
            PredictionBlock.Height = BlockHeight2; PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap; PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);
            int charCount = 0; double hgt = 0;
            bool exitFlag = false;

            while ((true == true))
            {
                for (int indx = 0; indx < params2.Length; indx++)
                {
                    Str = params2[indx];
                    // Empty lines are skipped unless OverflowState is nonzero. When they are
                    // included, they are counted in EmptyLineCount and passed on with an empty
                    // Str1.
                    if ((OverflowState != 0) || (params2[indx] != ""))
                    {
                        if (Str.Length == 0)
                        {
                            EmptyLineCount += 1;
                        }
                        if (Str.Length > 0)
                        {
                            // AppendFittedLine measures the line at the scaled page width and
                            // returns the running height. Its Str1 output goes to AddFittedRun,
                            // which returns how many characters of Str it placed.
                            hgt = AppendFittedLine((pageWidth * ScaleX), BlockHeight2, (Str + "\r\n"), LineSpacing2, out Str1, ref OverflowState, (params2.Length));
                        }
                        else
                        {
                            Str1 = "";
                        }
                        charCount = TextLayout.AddFittedRun((Str1), (Str), (PredictionFont.Source), SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                        Str = Str.Substring(charCount);
                        // Leftover characters mean this line did not fit at the current spacing.
                        if (Str.Length > 0)
                        {
                            if (exitFlag == true)
                            {
                                LineSpacing -= 1;
                                OverflowState = 100;
                                break;
                            }
                            // Once spacing reaches 1, the code stops shrinking and marks the text
                            // as overflowed with 100.
                            if (LineSpacing <= 1)
                            {
                                OverflowState = 100;
                                break;
                            }
                            LineSpacing -= 1; indx = -1; ResetMeasure();
                        }
                    }
                }
                // A pass that ends more than 20 units short of BlockHeight2, without overflow,
                // earns one step of extra spacing and another pass.
                if ((hgt < (BlockHeight2 - 20)) && (OverflowState != 100))
                {
                    exitFlag = true; LineSpacing += 1; ResetMeasure();
                }
                else
                {
                    break;
                }
            }
            // The final render uses the spacing the loop settled on, on a fresh SectionStack and
            // PredictionBlock, so nothing from the trial passes is attached to the page.
            ResetMeasure();
            SectionStack = new StackPanel(); PredictionBlock = new TextBlock();
            PredictionBlock.Height = BlockHeight2; PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap; PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);

            for (int i = 0; (i < params2.Length); i++)
            {
                Str = params2[i];
                // OverflowState after the fitting loop decides here whether empty lines go through
                // AddFittedRun.
                if ((OverflowState != 0) || (params2[i] != ""))
                {
                    if (Str.Length == 0)
                    {
                        EmptyLineCount += 1;
                    }
                    if (Str.Length > 0)
                    {
                        hgt = AppendFittedLine((pageWidth * ScaleX), BlockHeight2, (Str + "\r\n"), LineSpacing2, out Str1, ref OverflowState, (params2.Length));
                    }
                    else
                    {
                        Str1 = "";
                    }
                    charCount = TextLayout.AddFittedRun((Str1), (Str), (PredictionFont.Source), SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                    Str = Str.Substring(charCount);
                }
            }
            // LineSpacing is reset to 22 after the section is attached, so the next caller starts
            // its search from that value rather than from this text's result.
            SectionStack.Children.Add(PredictionBlock); ContentPanel.Children.Add(SectionStack); Page.Children.Add(ContentPanel); LineSpacing = 22;
        }
        #endregion

        #region PrintShodashvargaCell
        private void PrintShodashvargaCell(int hgk, double x1, double x2, double y1, double y2,
            double pageWidth, double pageHeight)
        {
            double lefti = x1; double rigti = x2; double topi = y2;
            BaseOffset = 0;
            ComputeScale(pageWidth, pageHeight);
            // The heading font scales by the smaller of ScaleX and ScaleY and has no clamp, unlike
            // the other sections.
            double tmp_val = ScaleX;
            if (ScaleX > ScaleY)
            {
                tmp_val = ScaleY;
            }
            SmallFontSize2 = (int)((CaptionBaseSize + Padding) * tmp_val);
            double lef = ScaleHorizontal(lefti);
            double top = ScaleVertical(y1);
            StackPanel viewbox1 = new StackPanel();
            viewbox1.Width = pageWidth * WidthScale; viewbox1.Height = pageHeight * HeightScale;
            viewbox1.Margin = new Thickness(lef, top, rigti, topi);
            viewbox1.HorizontalAlignment = HorizontalAlignment.Center;
            Viewbox viewbox2 = new Viewbox();
            viewbox2.Stretch = Stretch.Uniform;
            // drNo selects which segment of the resource is shown. It is always at least 2, so it
            // never picks the title or the body text.
            int drNo = MapSignToIndex(hgk);
            TextBlock tb1;
            StackPanel maingrd = new StackPanel();
            maingrd.Width = pageWidth * WidthScale; maingrd.Height = pageHeight * HeightScale;
            maingrd.HorizontalAlignment = HorizontalAlignment.Center;
            tb1 = new TextBlock(); tb1.FontSize = SmallFontSize2; tb1.FontFamily = Fonts.TextFamily01;
            tb1.FontWeight = GetFontWeight(Fonts.TextStyle01); tb1.FontStyle = GetFontStyle(Fonts.TextStyle01);
            tb1.HorizontalAlignment = HorizontalAlignment.Center;
            tb1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor25);
            tb1.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnShodashvargaStr"), ref LanguageResources)[drNo];
            maingrd.Children.Add(tb1);
            viewbox2.Child = maingrd;
            viewbox1.Children.Add(viewbox2);
            Page.Children.Add(viewbox1);
        }
        #endregion
        #region MapSignToIndex
        /// <summary>
        /// Maps an id to a segment index. 63 gives 0, 64 gives 1 and 0 gives 2, and ids 2 through
        /// 20 give themselves, after which 2 is added. For example, 9 becomes 10 and then 12. Any
        /// unlisted id, including 1, falls to 0 and returns 2, the same as 63.
        /// </summary>
        private int MapSignToIndex(int varggId)
        {
            int i = 0; int vargId = varggId;
            switch (vargId)
            {
                case 63: i = 0; break;
                case 64: i = 1; break;
                case 0: i = 2; break;
                case 2: i = 3; break;
                case 3: i = 4; break;
                case 4: i = 5; break;
                case 5: i = 6; break;
                case 6: i = 7; break;
                case 7: i = 8; break;
                case 8: i = 9; break;
                case 9: i = 10; break;
                case 10: i = 11; break;
                case 11: i = 12; break;
                case 12: i = 13; break;
                case 13: i = 14; break;
                case 14: i = 15; break;
                case 15: i = 16; break;
                case 16: i = 17; break;
                case 17: i = 18; break;
                case 18: i = 19; break;
                case 19: i = 20; break;
                case 20: i = 21; break;
                default: break;
            }
            return i + 2;
        }
        #endregion
        #region PrintShadBalaSection
        private void PrintShadBalaSection(double x1, double x2, double y1, double y2,
            double pageWidth, double pageHeight)
        {
            // Only the first segment is used, as the section title.
            List<string> params1 = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnShadBalaStr"), ref LanguageResources).ToList();
            AddStretchedTitle(params1[0], x1, x2, y1, y2, pageWidth, pageHeight);
        }
        #endregion
        #region PrintShadBalaOptions
        private void PrintShadBalaOptions(double x1, double x2, double y1, double y2,
            double pageWidth, double pageHeight)
        {
            string s1 = LanguageResources.GetString("ShadbalOptNm");
            // Segment 2 of the options resource is used as the title.
            AddStretchedTitle(GlobalState.ExpandTemplateSegments(s1, ref LanguageResources)[2], x1, x2, y1, y2, pageWidth, pageHeight);
        }
        #endregion
    }
}
