/*
 * Builds three kinds of printed page content in the LeoPrinting control: a prediction paragraph, a
 * planet friendship table and an ashtakvarga score table. The two prediction methods call a
 * DallaRa.Matrimony object and then read the shared GlobalFunction.gPredictionText string.
 * RenderPredictionText also searches for a line spacing that fills its text block without overflow
 * before it lays out the text for the page. Both grid methods set BaseOffset to 0 and call
 * ComputeScale before reading ScaleX and ScaleY for font sizes and column widths. Each grid is a
 * Grid of fixed-width columns, optionally wrapped in a Border, placed in a Fill-stretched Viewbox
 * inside an outer Grid that carries the page margins, and then added to Page.
 */
using System;
using System.Text;

using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Resources;
using System.Resources;
using System.Windows.Controls.Primitives;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Text;
using System.Printing;

using System.Windows.Xps.Packaging;
using System.Windows.Xps;
using System.Data.OleDb;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;

using DallaRa;
using Horoscope;

namespace Horoscope
{
    public partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Places a centred prediction text on the page after calling GetMatchingPred with 6 and
        /// the current ChartType. In MixMode the method goes on only when LeoStarEvaluationData
        /// returns true; a false result or any exception ends it before anything is drawn.
        /// </summary>
        private void RenderPrediction2(double marL, double marR, double marT, double marB, double width, double height)
        {
            DallaRa.Matrimony matrxx = new DallaRa.Matrimony();
            if (GlobalState.CalculationMode == "MixMode")
            {
                // x starts true, so both an exception and a false return leave it set and cause
                // the early return.
                bool x = true;
                try
                {
                    if (matrxx.LeoStarEvaluationData())
                    {
                        x = false;
                    }
                }
                catch (Exception ex)
                {
                    x = true;
                }
                if (x)
                {
                    return;
                }
            }

            // The text drawn below is whatever GlobalFunction.gPredictionText holds after this
            // call; nothing else from matrxx reaches the page.
            matrxx.GetMatchingPred((short)6, ChartType);
            ThemePalette navakhada = new ThemePalette();
            navakhada = GlobalState.LoadFontSchemeWithCount();
            // PredictionFont changes only for family values 1 and 2; any other value keeps
            // whatever PredictionFont already held.
            if (GlobalFunction.PredictionFontFamily == 1)
                PredictionFont = navakhada.TextFamily11;
            else if (GlobalFunction.PredictionFontFamily == 2)
                PredictionFont = navakhada.TextFamily16;
            AddCenteredText(navakhada.TextFamily09, GlobalFunction.gPredictionText, marL, marR, marT, marB, width, height);
        }


        /// <summary>
        /// Lays out the prediction text from GetMatchingPred with 7 as a justified, wrapped block
        /// in ContentPanel, choosing the line spacing by trial. It lowers LineSpacing one step at a
        /// time until every line fits, raises it while more than 30 units of BlockHeight2 stay
        /// unused, and then lays the text out once more at the spacing it settled on.
        /// </summary>
        private void RenderPredictionText(double marL, double marR, double marT, double marB, double width, double height)
        {
            SetupColumnLayout(marL, marR, marT, marB, width, height);
            DallaRa.Matrimony matrxx = new DallaRa.Matrimony();
            matrxx.GetMatchingPred((short)7, ChartType);

            // Only one trailing line break is removed, so Split does not yield a final empty entry
            // for it; a text ending in two breaks still leaves one empty entry, as "a\r\n\r\n"
            // becomes "a" and "".
            if (GlobalFunction.gPredictionText.EndsWith("\r\n"))
            {
                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
            }

            ThemePalette navakhada = new ThemePalette();
            navakhada = GlobalState.LoadFontSchemeWithCount();
            if (GlobalFunction.PredictionFontFamily == 1)
                PredictionFont = navakhada.TextFamily11;
            else if (GlobalFunction.PredictionFontFamily == 2)
                PredictionFont = navakhada.TextFamily16;

            // ResetMeasure runs before every measuring pass: here, after each spacing step down or
            // up, and again before the final layout.
            ResetMeasure();

            string[] fnt = new string[1];
            fnt[0] = "\r\n";
            string[] clr;
            // StringSplitOptions.None keeps empty entries, which stand for blank lines; for
            // example "A\r\n\r\nB" splits into "A", "" and "B".
            clr = GlobalFunction.gPredictionText.Split(fnt, StringSplitOptions.None);
            string get = "";
            // SectionStack and PredictionBlock are fields; the block built here serves only the
            // spacing search and is replaced before the final layout.
            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);
            string dnext;
            // fk is the number of characters FitText placed from the current line, xAAk the value
            // AppendFittedLine returned for the latest non-empty line, and spacingRaised records
            // whether the search has stepped upward at least once.
            int fk = 0;
            double xAAk = 0;
            bool spacingRaised = false;

            // Each round of this loop is one full pass over the lines at the current LineSpacing;
            // a pass restarts from the first line whenever a line fails to fit.
            while (true)
            {
                for (int counter = 0; counter < clr.Length; counter++)
                {
                    get = clr[counter];

                    // While OverflowState is 0, blank entries are skipped and not counted; any
                    // other value, including 100, makes them count into EmptyLineCount and go
                    // through FitText with empty strings.
                    if (OverflowState != 0 || clr[counter] != "")
                    {
                        if (get.Length == 0)
                            EmptyLineCount = (EmptyLineCount + 1);

                        // AppendFittedLine gets the line with its break restored and the total
                        // line count, may change OverflowState through ref, and returns the figure
                        // kept in xAAk that is later compared with BlockHeight2; dnext is its out
                        // text, handed to FitText with the original line.
                        if (get.Length > 0)
                            xAAk = AppendFittedLine(width * ScaleX, BlockHeight2, get + "\r\n", LineSpacing2, out dnext, ref OverflowState, clr.Length);
                        else
                            dnext = "";

                        // FitText works at LineSpacing scaled by FontScale, while AppendFittedLine
                        // receives LineSpacing2; only LineSpacing is changed by the search.
                        fk = TextLayout.FitText(dnext, get, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);

                        // Substring throws unless fk lies between 0 and get.Length; whatever
                        // remains after the fitted prefix is the overflow that drives the spacing
                        // search.
                        get = get.Substring(fk);
                        if (get.Length > 0)
                        {
                            // spacingRaised is set only after the block was found to have room and the
                            // spacing was raised. An overflow now undoes that single step, and
                            // OverflowState 100 ends the search so it cannot swing back and forth
                            // between two spacings.
                            if (spacingRaised)
                            {
                                LineSpacing = LineSpacing - 1;
                                OverflowState = 100;
                                break;
                            }
                            // LineSpacing 1 is the floor: the search stops there with text still
                            // overflowing instead of going to zero or below.
                            if (LineSpacing <= 1)
                            {
                                OverflowState = 100;
                                break;
                            }
                            // Lower the spacing one step and restart the pass: counter -1 becomes
                            // 0 after the loop increment.
                            LineSpacing = LineSpacing - 1;
                            counter = -1;
                            ResetMeasure();
                        }
                    }
                }

                // The pass ended without a break. If xAAk leaves more than 30 units of
                // BlockHeight2 unused, one wider step is tried. Example: starting at 22 with room
                // to spare the search tries 23, then 24; if 24 overflows it steps back to 23 and
                // stops with OverflowState 100. Starting at 22 with overflow, it drops to 21,
                // rises to 22 if room is left, and on overflow settles at 21.
                if (xAAk < BlockHeight2 - 30 && OverflowState != 100)
                {
                    spacingRaised = true;
                    LineSpacing = LineSpacing + 1;
                    ResetMeasure();
                }
                else
                    break;

            }

            // The blocks used during the search are dropped: a new StackPanel and TextBlock with
            // the same settings receive one layout of all lines at the spacing the search ended
            // on, and only these reach the page.
            ResetMeasure();

            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);
            // This pass changes no spacing and does not react to text that does not fit.
            for (int counter = 0; counter < clr.Length; counter++)
            {
                get = clr[counter];
                if (OverflowState != 0 || clr[counter] != "")
                {
                    if (get.Length == 0)
                        EmptyLineCount = (EmptyLineCount + 1);
                    {
                        if (get.Length > 0)
                            xAAk = AppendFittedLine(width * ScaleX, BlockHeight2, get + "\r\n", LineSpacing2, out dnext, ref OverflowState, clr.Length);
                        else
                            dnext = "";
                        fk = TextLayout.FitText(dnext, get, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                    }
                    get = get.Substring(fk);
                }
            }

            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);

            // LineSpacing is a field the search changed; setting it back to 22 makes the next
            // search start from 22 rather than from this page's result.
            LineSpacing = 22;
        }

        /// <summary>
        /// Builds a 12-row, 10-column table of friendship codes between nine planets: two title
        /// rows, one header row of planet names, and nine planet rows whose cells are labels chosen
        /// by the byte codes from CallFriendShipCalc.
        /// </summary>
        private void BuildFriendshipGrid(double marL, double marR, double marT, double marB, double width, double height)
        {
            BaseOffset = 0;
            ComputeScale(width, height);
            double left = ToPageX(marL);
            double top = ToPageY(marT);

            // The scale factor is capped at ScaleY, so fonts stop growing on large pages. For
            // example, with BaseSize 10, Padding 2 and ar 1.5, the size is 18 = 18.
            double ar = ScaleX;
            if (ScaleX > ScaleY)
            {
                ar = ScaleY;
            }
            SmallFontSize2 = (int)((BaseSize + Padding) * ar);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * ar);
            LabelFontSize = (int)((LabelBaseSize + Padding) * ar);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * ar);
            CellFontSize = (int)((TitleBaseSize + Padding) * ar);
            // For chart types other than 0 and 11 the cell font is based on three points less, and
            // the int cast truncates: with TitleBaseSize 14, Padding 2 and ar 1.5 that gives 19.5,
            // cut to 19, instead of 24.
            if (ChartType != 0 && ChartType != 11)
            {
                CellFontSize = (int)((TitleBaseSize - 3 + Padding) * ar);
            }
            // grMain is the table itself; the outer grx built below carries the page margins and
            // the Viewbox that scales grMain.
            Grid grMain = new Grid();

            grMain.Width = width * WidthScale;
            grMain.Height = height * HeightScale;
            ColumnDefinition DefaultColumn = new ColumnDefinition();
            // All ten columns share a fixed width of 64 * ScaleX. The Viewbox below then
            // stretches the grid to fit the page area.
            DefaultColumn.Width = new GridLength(64 * ScaleX);
            grMain.ColumnDefinitions.Add(DefaultColumn);

            DefaultColumn = new ColumnDefinition();
            DefaultColumn.Width = new GridLength(64 * ScaleX);
            grMain.ColumnDefinitions.Add(DefaultColumn);

            DefaultColumn = new ColumnDefinition();
            DefaultColumn.Width = new GridLength(64 * ScaleX);
            grMain.ColumnDefinitions.Add(DefaultColumn);

            DefaultColumn = new ColumnDefinition();
            DefaultColumn.Width = new GridLength(64 * ScaleX);
            grMain.ColumnDefinitions.Add(DefaultColumn);

            DefaultColumn = new ColumnDefinition();
            DefaultColumn.Width = new GridLength(64 * ScaleX);
            grMain.ColumnDefinitions.Add(DefaultColumn);

            DefaultColumn = new ColumnDefinition();
            DefaultColumn.Width = new GridLength(64 * ScaleX);
            grMain.ColumnDefinitions.Add(DefaultColumn);

            DefaultColumn = new ColumnDefinition();
            DefaultColumn.Width = new GridLength(64 * ScaleX);
            grMain.ColumnDefinitions.Add(DefaultColumn);

            DefaultColumn = new ColumnDefinition();
            DefaultColumn.Width = new GridLength(64 * ScaleX);
            grMain.ColumnDefinitions.Add(DefaultColumn);

            DefaultColumn = new ColumnDefinition();
            DefaultColumn.Width = new GridLength(64 * ScaleX);
            grMain.ColumnDefinitions.Add(DefaultColumn);

            DefaultColumn = new ColumnDefinition();
            DefaultColumn.Width = new GridLength(64 * ScaleX);
            grMain.ColumnDefinitions.Add(DefaultColumn);

            TextBlock tb;
            // rc holds the index of the last row added; starting at -1, the first row brings it to
            // 0, and after the title, header and nine planet rows it ends at 11.
            int rc = -1;
            // grx is a single-cell grid placed with the page margins; its Viewbox uses
            // Stretch.Fill, so the table is scaled to the grx area without keeping its aspect
            // ratio.
            Grid grx = new Grid();
            grx.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            grx.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox vbx = new Viewbox();
            grx.Margin = new System.Windows.Thickness(left, top, marR, marB);
            grx.Width = width * WidthScale;
            grx.Height = height * HeightScale;
            grx.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(vbx, 0);
            Grid.SetColumn(vbx, 0);
            vbx.HorizontalAlignment = HorizontalAlignment.Left;
            vbx.Stretch = System.Windows.Media.Stretch.Fill;

            grMain.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            rc++;
            grMain.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            rc++;

            tb = new TextBlock();
            tb.FontWeight = GetFontWeight(Fonts.TextStyle06);
            tb.FontStyle = GetFontStyle(Fonts.TextStyle06);

            // The title spans rows 0 and 1 and all ten columns, centred both ways.
            Grid.SetRow(tb, 0);
            Grid.SetRowSpan(tb, 2);
            Grid.SetColumn(tb, 0);
            Grid.SetColumnSpan(tb, 10);
            tb.HorizontalAlignment = HorizontalAlignment.Center;
            tb.VerticalAlignment = VerticalAlignment.Center;

            Run runn = new Run();

            runn.FontSize = TitleFontSize2;
            runn.FontFamily = Fonts.TextFamily06;
            runn.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // The title is segment 10 of the localized TevaAvakhadaOptNm template, followed by " -
            // " and the active set's name in CellFontSize.
            runn.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TevaAvakhadaOptNm"), ref LanguageResources)[10];
            tb.Inlines.Add(runn);
            runn = new Run();
            runn.FontFamily = Fonts.TextFamily25;
            runn.FontSize = CellFontSize;
            runn.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            runn.Text = " - " + GlobalFunction.ActiveSet.Name;
            tb.Inlines.Add(runn);

            grMain.Children.Add(tb);

            byte[][] y;

            Teva d = new Teva();
            // y is a jagged byte array; the loops below read y[fc][tc1] with both indices from 1
            // to 9, so y needs at least ten entries of at least ten bytes each.
            d.CallFriendShipCalc('F', out y);
            // u maps each code to a cell label: codes 1 to 5 show segments 0 to 4 of
            // PrnFriendship, and codes 0 and 6 show three Separator strings; a code outside 0 to 6
            // throws IndexOutOfRangeException at the cell lookup.
            string[] u = new string[] { Separator + Separator + Separator, GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnFriendship"), ref LanguageResources)[0], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnFriendship"), ref LanguageResources)[1], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnFriendship"), ref LanguageResources)[2], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnFriendship"), ref LanguageResources)[3], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnFriendship"), ref LanguageResources)[4], Separator + Separator + Separator };
            grMain.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            rc++;
            tb = new TextBlock();
            tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            tb.FontSize = HeaderFontSize;
            tb.FontFamily = Fonts.TextFamily08;
            tb.FontWeight = GetFontWeight(Fonts.TextStyle08);
            tb.FontStyle = GetFontStyle(Fonts.TextStyle08);

            Grid.SetRow(tb, rc);
            Grid.SetColumn(tb, 0);
            tb.HorizontalAlignment = HorizontalAlignment.Center;
            tb.VerticalAlignment = VerticalAlignment.Center;
            // Row 2 is the header: its first cell is HeaderLabels[0], and columns 1 to 9 carry
            // PlanetNames2[1] to PlanetNames2[9]; index 0 of PlanetNames2 is not read here.
            tb.Text = HeaderLabels[0];
            grMain.Children.Add(tb);
            for (int rc1 = 1; rc1 <= 9; rc1++)
            {
                tb = new TextBlock();
                tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                tb.FontSize = HeaderFontSize;
                tb.FontFamily = Fonts.TextFamily08;
                tb.FontWeight = GetFontWeight(Fonts.TextStyle08);
                tb.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(tb, rc);
                Grid.SetColumn(tb, rc1);
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Text = PlanetNames2[rc1];
                grMain.Children.Add(tb);
            }

            // Each pass adds one planet row; tc1 is the row planet and fc the column planet, both
            // over the same PlanetNames2 indices 1 to 9 as the header.
            for (byte tc1 = 1; tc1 <= 9; tc1++)
            {
                grMain.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                rc++;
                tb = new TextBlock();
                tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                tb.FontSize = LabelFontSize;
                tb.FontFamily = Fonts.TextFamily03;
                tb.FontWeight = GetFontWeight(Fonts.TextStyle03);
                tb.FontStyle = GetFontStyle(Fonts.TextStyle03);
                Grid.SetRow(tb, rc);
                Grid.SetColumn(tb, 0);
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Text = PlanetNames2[tc1];
                grMain.Children.Add(tb);
                for (byte fc = 1; fc <= 9; fc++)
                {
                    tb = new TextBlock();
                    tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    tb.FontSize = SmallFontSize2;
                    tb.FontFamily = Fonts.TextFamily05;
                    tb.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    tb.FontStyle = GetFontStyle(Fonts.TextStyle05);
                    Grid.SetRow(tb, rc);
                    Grid.SetColumn(tb, fc);
                    tb.HorizontalAlignment = HorizontalAlignment.Center;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    // The first index picks the column planet and the second the row planet: row
                    // planet 3, column planet 5 shows u[y[5][3]], so a stored code 2 there prints
                    // PrnFriendship segment 1.
                    tb.Text = u[Convert.ToInt32(y[fc][tc1])].ToString();
                    grMain.Children.Add(tb);
                }
            }
            // With borders on, rc + 1 is the row count, 12, and col + 1 the column count, 10; the
            // grid goes inside a rounded Border, and the Viewbox scales border and table together.
            if (BordersEnabled)
            {
                Border borderw = new Border();
                borderw.BorderThickness = new Thickness(1, 1, 1, 1);
                borderw.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                borderw.CornerRadius = new CornerRadius(BorderRadius);
                int col = 9;
                AddVerticalRules(ref grMain, 2, rc + 1, col);
                AddRowRules(ref grMain, new int[] { 1, 2 }, col + 1, 2);
                AddRangeRowRules(ref grMain, 3, col + 1, rc);
                borderw.Child = grMain;
                vbx.Child = borderw;
            }
            else
                vbx.Child = grMain;
            grx.Children.Add(vbx);

            Page.Children.Add(grx);
        }

        /// <summary>
        /// Builds the ashtakvarga table: a title over two rows, a header row with twelve house
        /// names and a thirteenth heading, one row per planet in the order given by q, and two
        /// further rows read from SarvAshtak entries 8 and 9. There are eight or seven planet rows,
        /// set by the active set's options.
        /// </summary>
        private void BuildAshtakvargaGrid(double marL, double marR, double marT, double marB, double width, double height)
        {
            BaseOffset = 0;
            ComputeScale(width, height);
            double left = ToPageX(marL);
            double top = ToPageY(marT);

            double ar = ScaleX;
            if (ScaleX > ScaleY)
            {
                ar = ScaleY;
            }
            SmallFontSize2 = (int)((BaseSize + Padding) * ar);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * ar);
            LabelFontSize = (int)((LabelBaseSize + Padding) * ar);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * ar);
            CellFontSize = (int)((ValueBaseSize + Padding) * ar);
            FooterFontSize = (int)((BaseSize + Padding) * ar);
            AdjustedFontSize = (int)((BaseSize + Padding) * ar);
            // Only AdjustedFontSize, used for the two rows from SarvAshtak 8 and 9, shrinks by
            // three base points for chart types other than 0 and 11; planet cells keep
            // CellFontSize from ValueBaseSize.
            if (ChartType != 0 && ChartType != 11)
            {
                AdjustedFontSize = (int)((BaseSize - 3 + Padding) * ar);
            }
            // With ScaleX 1 the fourteen columns total 55 + 13 × 45 = 640 units.
            Grid grMain = new Grid();
            grMain.Width = width * WidthScale;
            grMain.Height = height * HeightScale;

            ColumnDefinition co = new ColumnDefinition();
            // The label column is 55 * ScaleX wide; the 13 score columns are 45 * ScaleX
            // each.
            co.Width = new GridLength(55 * ScaleX);
            grMain.ColumnDefinitions.Add(co);

            co = new ColumnDefinition();
            co.Width = new GridLength(45 * ScaleX);
            grMain.ColumnDefinitions.Add(co);

            co = new ColumnDefinition();
            co.Width = new GridLength(45 * ScaleX);
            grMain.ColumnDefinitions.Add(co);

            co = new ColumnDefinition();
            co.Width = new GridLength(45 * ScaleX);
            grMain.ColumnDefinitions.Add(co);

            co = new ColumnDefinition();
            co.Width = new GridLength(45 * ScaleX);
            grMain.ColumnDefinitions.Add(co);

            co = new ColumnDefinition();
            co.Width = new GridLength(45 * ScaleX);
            grMain.ColumnDefinitions.Add(co);

            co = new ColumnDefinition();
            co.Width = new GridLength(45 * ScaleX);
            grMain.ColumnDefinitions.Add(co);

            co = new ColumnDefinition();
            co.Width = new GridLength(45 * ScaleX);
            grMain.ColumnDefinitions.Add(co);

            co = new ColumnDefinition();
            co.Width = new GridLength(45 * ScaleX);
            grMain.ColumnDefinitions.Add(co);

            co = new ColumnDefinition();
            co.Width = new GridLength(45 * ScaleX);
            grMain.ColumnDefinitions.Add(co);

            co = new ColumnDefinition();
            co.Width = new GridLength(45 * ScaleX);
            grMain.ColumnDefinitions.Add(co);

            co = new ColumnDefinition();
            co.Width = new GridLength(45 * ScaleX);
            grMain.ColumnDefinitions.Add(co);

            co = new ColumnDefinition();
            co.Width = new GridLength(45 * ScaleX);
            grMain.ColumnDefinitions.Add(co);

            co = new ColumnDefinition();
            co.Width = new GridLength(45 * ScaleX);
            grMain.ColumnDefinitions.Add(co);


            TextBlock tb;
            // Row 0 is added here and row 1 after the calculation; the title spans both.
            int rc = -1;
            grMain.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            rc++;

            Grid gr = new Grid();
            gr.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            gr.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox vb = new Viewbox();
            gr.Margin = new System.Windows.Thickness(left, top, marR, marB);
            gr.Width = width * WidthScale;
            gr.Height = height * HeightScale;
            gr.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(vb, 0);
            Grid.SetColumn(vb, 0);
            vb.HorizontalAlignment = HorizontalAlignment.Left;
            vb.Stretch = System.Windows.Media.Stretch.Fill;

            byte[] p, q;
            DallaRa.Astronomy np = new DallaRa.Astronomy();
            // q gives the planet order: row labels use PlanetNames2[q[i]] and cells
            // SarvAshtak[q[i]] for i from flt to nhb, so q needs at least nhb + 1 entries.
            np.CallAshtakVargaCalc(out p, out q);

            grMain.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            rc++;
            tb = new TextBlock();
            tb.FontSize = TitleFontSize2;
            tb.FontFamily = Fonts.TextFamily25;
            tb.FontWeight = GetFontWeight(Fonts.TextStyle06);
            tb.FontStyle = GetFontStyle(Fonts.TextStyle06);

            tb.HorizontalAlignment = HorizontalAlignment.Center;
            tb.VerticalAlignment = VerticalAlignment.Center;
            tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // rc is 1 here, so the title covers rows 0 and 1 across all 14 columns.
            Grid.SetRow(tb, rc - 1);
            Grid.SetRowSpan(tb, 2);
            Grid.SetColumn(tb, 0);
            Grid.SetColumnSpan(tb, 14);
            tb.Text = GlobalFunction.ActiveSet.Name;
            grMain.Children.Add(tb);


            // Row 2 gets no label in column 0; the column loop below fills it with headings.
            grMain.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            rc++;
            // Latitudes is a field; here it holds the tAstakvarga segments, of which 0 and 1 label
            // the last two rows and 3 heads column 13.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tAstakvarga"), ref LanguageResources);
            byte flt = 0;
            byte nhb = 7;
            // flt and nhb bound the indices into q: with OptAshtakVarga off, q[0] to q[7] give
            // eight rows; with it on, OptAstPlanetOrd 1 gives q[1] to q[7] and any other value
            // q[0] to q[6], seven rows each.
            if (GlobalFunction.ActiveSet.OptAshtakVarga == false)
            {
                flt = 0;
                nhb = 7;
            }
            else
            {
                if (GlobalFunction.ActiveSet.OptAstPlanetOrd == 1)
                {
                    flt = 1; nhb = 7;
                }
                else
                {
                    flt = 0; nhb = 6;
                }
            }
            for (byte qsl = flt; qsl <= nhb; qsl++)
            {
                grMain.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                rc++;
                tb = new TextBlock();
                tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                tb.FontSize = LabelFontSize;
                tb.FontFamily = Fonts.TextFamily03;
                tb.FontWeight = GetFontWeight(Fonts.TextStyle03);
                tb.FontStyle = GetFontStyle(Fonts.TextStyle03);
                Grid.SetRow(tb, rc);
                Grid.SetColumn(tb, 0);
                tb.HorizontalAlignment = HorizontalAlignment.Left;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                tb.Text = PlanetNames2[q[qsl]];
                grMain.Children.Add(tb);
            }
            // The two rows after the planets are labelled Latitudes[0] and Latitudes[1] and line
            // up with SarvAshtak[8] and SarvAshtak[9] in the column loop.
            grMain.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            rc++;
            tb = new TextBlock();
            tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor25);
            tb.FontSize = FooterFontSize;
            tb.FontFamily = Fonts.TextFamily01;
            tb.FontWeight = GetFontWeight(Fonts.TextStyle01);
            tb.FontStyle = GetFontStyle(Fonts.TextStyle01);

            Grid.SetRow(tb, rc);
            Grid.SetColumn(tb, 0);
            tb.HorizontalAlignment = HorizontalAlignment.Left;
            tb.VerticalAlignment = VerticalAlignment.Center;
            tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            tb.Text = Latitudes[0];
            grMain.Children.Add(tb);

            grMain.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            rc++;
            tb = new TextBlock();
            tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor25);
            tb.FontSize = FooterFontSize;
            tb.FontFamily = Fonts.TextFamily01;
            tb.FontWeight = GetFontWeight(Fonts.TextStyle01);
            tb.FontStyle = GetFontStyle(Fonts.TextStyle01);
            Grid.SetRow(tb, rc);
            Grid.SetColumn(tb, 0);
            tb.HorizontalAlignment = HorizontalAlignment.Left;
            tb.VerticalAlignment = VerticalAlignment.Center;
            tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            tb.Text = Latitudes[1];
            grMain.Children.Add(tb);

            // Values are filled column by column. rc is reset to 2 for each column and advanced
            // once per planet and once per extra row, in the same order the labels were added, so
            // each value lands beside its label and rc ends on the last row index: 12 with eight
            // planets, 11 with seven.
            for (byte qk = 1; qk <= 13; qk++)
            {
                rc = 2;
                tb = new TextBlock();
                tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                tb.FontSize = HeaderFontSize;
                tb.FontFamily = Fonts.TextFamily08;
                tb.FontWeight = GetFontWeight(Fonts.TextStyle08);
                tb.FontStyle = GetFontStyle(Fonts.TextStyle08);

                Grid.SetRow(tb, rc);
                Grid.SetColumn(tb, qk);
                tb.HorizontalAlignment = HorizontalAlignment.Right;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(0, 0, BorderPadRight, 0);
                // Columns 1 to 12 take HouseNames[0] to HouseNames[11]; column 13 takes
                // Latitudes[3].
                if (qk < 13)
                {
                    tb.Text = HouseNames[qk - 1];
                }
                else
                {
                    tb.Text = Latitudes[3];
                }

                grMain.Children.Add(tb);
                for (byte ab = flt; ab <= nhb; ab++)
                {

                    rc++;
                    tb = new TextBlock();
                    tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    tb.FontSize = CellFontSize;
                    tb.FontFamily = Fonts.TextFamily25;
                    tb.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    tb.FontStyle = GetFontStyle(Fonts.TextStyle05);
                    Grid.SetRow(tb, rc);
                    Grid.SetColumn(tb, qk);
                    tb.HorizontalAlignment = HorizontalAlignment.Right;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(0, 0, BorderPadRight, 0);
                    // SarvAshtak is indexed by planet from q, then by column 1 to 13, so each
                    // inner array read here needs at least 14 entries.
                    tb.Text = GlobalFunction.ActiveSet.SarvAshtak[q[ab]][qk].ToString();
                    grMain.Children.Add(tb);

                }

                // Entries 8 and 9 of SarvAshtak are read directly, not through q, and use
                // AdjustedFontSize.
                for (byte ab = 8; ab <= 9; ab++)
                {

                    rc++;
                    tb = new TextBlock();
                    tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor25);
                    tb.FontSize = AdjustedFontSize;
                    tb.FontFamily = Fonts.TextFamily25;
                    tb.FontWeight = GetFontWeight(Fonts.TextStyle01);
                    tb.FontStyle = GetFontStyle(Fonts.TextStyle01);
                    Grid.SetRow(tb, rc);
                    Grid.SetColumn(tb, qk);
                    tb.HorizontalAlignment = HorizontalAlignment.Right;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(0, 0, BorderPadRight, 0);
                    tb.Text = GlobalFunction.ActiveSet.SarvAshtak[ab][qk].ToString();
                    grMain.Children.Add(tb);

                }

            }
            // The border helpers use the final rc: with eight planets rc + 1 is 13 rows, rows 1,
            // 2, 10 and 11 go to AddRowRules, and the range ends at row 10, the last planet row;
            // rx + 1 is the column count, 14.
            if (BordersEnabled == true)
            {

                Border borderx = new Border();
                borderx.BorderThickness = new Thickness(1, 1, 1, 1);
                borderx.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                borderx.CornerRadius = new CornerRadius(BorderRadius);
                int rx = 13;


                AddVerticalRules(ref grMain, 2, rc + 1, rx);
                AddRowRules(ref grMain, new int[] { 1, 2, rc - 2, rc - 1 }, rx + 1, 4);
                AddRangeRowRules(ref grMain, 3, rx + 1, rc - 2);
                borderx.Child = grMain;
                vb.Child = borderx;
            }
            else
            {
                vb.Child = grMain;
            }
            gr.Children.Add(vb);
            Page.Children.Add(gr);
        }

    }
}
