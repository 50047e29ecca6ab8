/*
 * Builds pieces of a printed page for a partial user control. Each method works out scale factors
 * from a target box, creates WPF text elements and appends them to Page.Children, so elements
 * appear in the order the methods are called. Text comes from LanguageResources strings that
 * GlobalState.ExpandTemplateSegments turns into indexed arrays. Several methods join resource
 * strings with GlobalState.SegmentSeparator before expanding them, so that one index can address
 * the combined list. The methods overwrite shared instance fields, such as the font-size fields,
 * HeaderTexts, DashaData and DashaMode, without restoring them, so later readers see whatever the
 * last call left. Two methods run the DashaData calculation a number of times set by ChartMonth
 * and then call PrintDashaRows, while the others print a balance panel, headings and comment text.
 */
using DallaRa;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl, IComponentConnector
    {
        /// <summary>
        /// Builds a centred, four-line block inside a Viewbox and appends it to Page. Line one is a
        /// label chosen by labelIndex, followed by the runs from AppendDashaRuns. The other lines
        /// use HeaderTexts, the fourth nakshatra-style entry and two RasiNames entries, all taken
        /// from the dashaInfo array that AppendDashaRuns fills. Every run shares ThemeColor03 and
        /// the TextStyle06 weight and style, and sizes come from TitleFontSize2 or CellFontSize.
        /// </summary>
        private void AddBalanceDashaPanel(byte labelIndex, byte dashaKind, int dashaValue, double left, double right, double top, double bottom, double width, double height)
        {
            // BaseOffset is reset before ComputeScale. The later ScaleHorizontal and ScaleVertical
            // calls and the scale fields depend on the state that ComputeScale sets from width and
            // height.
            BaseOffset = 0;
            ComputeScale(width, height);
            double sizeScale = ScaleX;
            // Takes the smaller of the two scale factors so the text fits both directions. For
            // example, with ScaleX 1.2 and ScaleY 0.8, sizeScale is 0.8, and a base-plus-padding
            // of 20 gives a font size of 16.
            if (ScaleX > ScaleY)
            {
                sizeScale = ScaleY;
            }
            // The int casts truncate toward zero: 20 × 0.83 = 16.6 becomes 16. These four fields
            // are instance state, so other methods reading them later see these values.
            SmallFontSize2 = (int)((BaseSize + Padding) * sizeScale);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * sizeScale);
            LabelFontSize = (int)((LabelBaseSize + Padding) * sizeScale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * sizeScale);
            // When ChartType is neither 0 nor 11, cell text is drawn four points smaller before
            // scaling than when it is 0 or 11.
            if (ChartType != 0 && ChartType != 11)
            {
                CellFontSize = (int)((TitleBaseSize - 4 + Padding) * sizeScale);
            }
            else
            {
                CellFontSize = (int)((TitleBaseSize + Padding) * sizeScale);
            }
            double marginLeft = ScaleHorizontal(left);
            double marginTop = ScaleVertical(top);
            StackPanel outerPanel = new StackPanel();
            // Both panels are sized by WidthScale and HeightScale, while the margins come from
            // ScaleHorizontal and ScaleVertical. Right and bottom go into the Thickness unscaled.
            outerPanel.Width = width * WidthScale;
            outerPanel.Height = height * HeightScale;
            outerPanel.Margin = new Thickness(marginLeft, marginTop, right, bottom);
            outerPanel.HorizontalAlignment = HorizontalAlignment.Center;
            Viewbox viewbox = new Viewbox();
            // Uniform stretch scales the content panel to fit the outer panel while keeping its
            // aspect ratio. Text that would not fit at the computed font sizes is shrunk as a
            // whole rather than wrapped or clipped.
            viewbox.Stretch = Stretch.Uniform;
            _ = new CalculationHelpers();
            string statusText = "";
            StackPanel contentPanel = new StackPanel();
            contentPanel.Width = width * WidthScale;
            contentPanel.Height = height * HeightScale;
            contentPanel.Orientation = Orientation.Vertical;
            contentPanel.HorizontalAlignment = HorizontalAlignment.Center;
            TextBlock line = new TextBlock();
            line.HorizontalAlignment = HorizontalAlignment.Center;
            Run run = new Run();
            run.FontFamily = Fonts.TextFamily06;
            // ExpandTemplateSegments returns the resource string as an array, and labelIndex
            // selects the entry. An index past the end of the array throws.
            run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnBalanceDashaStr"), ref LanguageResources)[(int)labelIndex];
            run.FontSize = (double)TitleFontSize2;
            run.FontWeight = GetFontWeight(Fonts.TextStyle06);
            run.FontStyle = GetFontStyle(Fonts.TextStyle06);
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            line.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.TextFamily25;
            run.Text = " : ";
            run.FontSize = (double)CellFontSize;
            run.FontWeight = GetFontWeight(Fonts.TextStyle06);
            run.FontStyle = GetFontStyle(Fonts.TextStyle06);
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            line.Inlines.Add(run);
            // AppendDashaRuns fills dashaInfo, and the later lines read all four slots from it, so
            // this call must come before any of them. Slots 2 and 3 are used as 1-based indexes
            // into RasiNames, so a zero left there would throw.
            int[] dashaInfo = new int[4];
            AppendDashaRuns(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnBalanceDashaStr"), ref LanguageResources), ChartType, dashaKind, dashaValue, ref line, TitleFontSize2, CellFontSize, ref dashaInfo);
            contentPanel.Children.Add(line);
            HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnKaalChakraDashaStr"), ref LanguageResources);
            line = new TextBlock();
            line.HorizontalAlignment = HorizontalAlignment.Center;
            run = new Run();
            run.FontFamily = Fonts.TextFamily06;
            run.Text = HeaderTexts[0];
            run.FontSize = (double)TitleFontSize2;
            run.FontWeight = GetFontWeight(Fonts.TextStyle06);
            run.FontStyle = GetFontStyle(Fonts.TextStyle06);
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            line.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.TextFamily25;
            // dashaInfo[0] is shown as a number between the colon and the second entry of
            // PrnBalanceDashaStr.
            run.Text = " : " + dashaInfo[0] + " ";
            run.FontSize = (double)CellFontSize;
            run.FontWeight = GetFontWeight(Fonts.TextStyle06);
            run.FontStyle = GetFontStyle(Fonts.TextStyle06);
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            line.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.TextFamily06;
            run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnBalanceDashaStr"), ref LanguageResources)[1];
            run.FontSize = (double)TitleFontSize2;
            run.FontWeight = GetFontWeight(Fonts.TextStyle06);
            run.FontStyle = GetFontStyle(Fonts.TextStyle06);
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            line.Inlines.Add(run);
            contentPanel.Children.Add(line);

            line = new TextBlock();
            line.HorizontalAlignment = HorizontalAlignment.Center;
            run = new Run();
            run.FontFamily = Fonts.TextFamily06;
            run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lGhatak"), ref LanguageResources)[1];
            run.FontSize = (double)TitleFontSize2;
            run.FontWeight = GetFontWeight(Fonts.TextStyle06);
            run.FontStyle = GetFontStyle(Fonts.TextStyle06);
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            line.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.TextFamily25;
            run.Text = " : ";
            run.FontSize = (double)CellFontSize;
            run.FontWeight = GetFontWeight(Fonts.TextStyle06);
            run.FontStyle = GetFontStyle(Fonts.TextStyle06);
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            line.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.TextFamily06;
            // Nakshatra[2] is used as a 1-based index into NakshatraNames3. A value of 0 would
            // index -1 and throw.
            run.Text = NakshatraNames3[DallaRa.GlobalFunction.ActiveSet.Nakshatra[2] - 1];
            run.FontSize = (double)TitleFontSize2;
            run.FontWeight = GetFontWeight(Fonts.TextStyle06);
            run.FontStyle = GetFontStyle(Fonts.TextStyle06);
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            line.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.TextFamily25;
            // Scales PlanetDegree[2] by 3/10 and floors the result, then passes it to
            // FloorRemainder with 4 and adds one. For example, 45 gives floor(13.5) = 13; if
            // FloorRemainder yields 13 mod 4 = 1, the shown value is 2.
            run.Text = " - " + (CalculationHelpers.FloorRemainder(Math.Floor(DallaRa.GlobalFunction.ActiveSet.PlanetDegree[2] * 3.0 / 10.0), 4.0) + 1.0) + " ";
            run.FontSize = (double)CellFontSize;
            run.FontWeight = GetFontWeight(Fonts.TextStyle06);
            run.FontStyle = GetFontStyle(Fonts.TextStyle06);
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            line.Inlines.Add(run);
            // The status word depends only on whether dashaInfo[1] is zero. Zero picks
            // HeaderTexts[2], and any other value picks HeaderTexts[1].
            if (dashaInfo[1] == 0)
            {
                statusText = HeaderTexts[2];
            }
            else
            {
                statusText = HeaderTexts[1];
            }
            run = new Run();
            run.FontFamily = Fonts.TextFamily06;
            run.Text = statusText;
            run.FontSize = (double)TitleFontSize2;
            run.FontWeight = GetFontWeight(Fonts.TextStyle06);
            run.FontStyle = GetFontStyle(Fonts.TextStyle06);
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            line.Inlines.Add(run);
            contentPanel.Children.Add(line);

            line = new TextBlock();
            line.HorizontalAlignment = HorizontalAlignment.Center;
            // This line uses nested TextBlocks instead of Runs. InlineCollection.Add with a
            // UIElement wraps each one in an InlineUIContainer, so each piece is laid out as its
            // own inline element.
            TextBlock cell = new TextBlock();
            cell.FontFamily = Fonts.TextFamily06;
            cell.Text = HeaderTexts[3];
            cell.FontSize = (double)TitleFontSize2;
            cell.FontWeight = GetFontWeight(Fonts.TextStyle06);
            cell.FontStyle = GetFontStyle(Fonts.TextStyle06);
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            line.Inlines.Add(cell);
            cell = new TextBlock();
            cell.FontFamily = Fonts.TextFamily25;
            cell.Text = " : ";
            cell.FontSize = (double)CellFontSize;
            cell.FontWeight = GetFontWeight(Fonts.TextStyle06);
            cell.FontStyle = GetFontStyle(Fonts.TextStyle06);
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            line.Inlines.Add(cell);
            cell = new TextBlock();
            cell.FontFamily = Fonts.TextFamily06;
            // dashaInfo[2] and dashaInfo[3] are 1-based RasiNames indexes. The three trailing
            // spaces separate the first name from the HeaderTexts[4] label.
            cell.Text = RasiNames[dashaInfo[2] - 1] + "   ";
            cell.FontSize = (double)TitleFontSize2;
            cell.FontWeight = GetFontWeight(Fonts.TextStyle06);
            cell.FontStyle = GetFontStyle(Fonts.TextStyle06);
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            line.Inlines.Add(cell);
            cell = new TextBlock();
            cell.FontFamily = Fonts.TextFamily06;
            cell.Text = HeaderTexts[4];
            cell.FontSize = (double)TitleFontSize2;
            cell.FontWeight = GetFontWeight(Fonts.TextStyle06);
            cell.FontStyle = GetFontStyle(Fonts.TextStyle06);
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            line.Inlines.Add(cell);
            cell = new TextBlock();
            cell.FontFamily = Fonts.TextFamily25;
            cell.Text = " : ";
            cell.FontSize = (double)CellFontSize;
            cell.FontWeight = GetFontWeight(Fonts.TextStyle06);
            cell.FontStyle = GetFontStyle(Fonts.TextStyle06);
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            line.Inlines.Add(cell);
            cell = new TextBlock();
            cell.FontFamily = Fonts.TextFamily06;
            cell.Text = RasiNames[dashaInfo[3] - 1];
            cell.FontSize = (double)TitleFontSize2;
            cell.FontWeight = GetFontWeight(Fonts.TextStyle06);
            cell.FontStyle = GetFontStyle(Fonts.TextStyle06);
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            line.Inlines.Add(cell);
            contentPanel.Children.Add(line);
            // The content goes into the Viewbox, the Viewbox into the outer panel, and the outer
            // panel into Page. Until this last Add, nothing built here is on the page.
            viewbox.Child = contentPanel;
            outerPanel.Children.Add(viewbox);
            Page.Children.Add(outerPanel);
        }

        /// <summary>
        /// Joins the DasaOptNm string with two single entries, separated by SegmentSeparator,
        /// before expanding. The appended entries then follow the DasaOptNm entries in one list,
        /// and titleIndex picks from that list. The chosen text goes to AddStretchedTitle, and
        /// HeaderTexts keeps the combined list afterwards.
        /// </summary>
        private void PrintDasaHeader(byte titleIndex, double left, double right, double top, double bottom, double width, double height)
        {
            string[] parts = new string[5];
            parts[0] = LanguageResources.GetString("DasaOptNm");
            parts[1] = GlobalState.SegmentSeparator;
            parts[2] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VPDashaOptNm"), ref LanguageResources)[1];
            parts[3] = GlobalState.SegmentSeparator;
            parts[4] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("LkVarshPhalOptNm"), ref LanguageResources)[5];
            HeaderTexts = GlobalState.ExpandTemplateSegments(string.Concat(parts), ref LanguageResources);
            AddStretchedTitle(HeaderTexts[(int)titleIndex], left, right, top, bottom, width, height);
        }

        /// <summary>
        /// Builds the same combined list as PrintDasaHeader with one more VPDashaOptNm entry, then
        /// appends the second TevaOptNm entry to the chosen title. Levels 0 and 1 print only that
        /// title. Higher levels add " - " and the level name from PrnStrDashaLevel1.
        /// </summary>
        private void PrintTevaSection(byte titleIndex, byte level, double left, double right, double top, double bottom, double width, double height)
        {
            string[] levelNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnStrDashaLevel1"), ref LanguageResources);
            string[] parts = new string[7];
            parts[0] = LanguageResources.GetString("DasaOptNm");
            parts[1] = GlobalState.SegmentSeparator;
            parts[2] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VPDashaOptNm"), ref LanguageResources)[1];
            parts[3] = GlobalState.SegmentSeparator;
            parts[4] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("LkVarshPhalOptNm"), ref LanguageResources)[5];
            parts[5] = GlobalState.SegmentSeparator;
            parts[6] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VPDashaOptNm"), ref LanguageResources)[0];
            HeaderTexts = GlobalState.ExpandTemplateSegments(string.Concat(parts), ref LanguageResources);
            string title = HeaderTexts[(int)titleIndex] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TevaOptNm"), ref LanguageResources)[1];
            // Level names are indexed by level - 1. Because levels below 2 return here, level 0
            // never reaches that index.
            if (level < 2)
            {
                AddStretchedTitle(title, left, right, top, bottom, width, height);
                return;
            }
            string[] texts = new string[3];
            texts[0] = title;
            texts[1] = " - ";
            texts[2] = levelNames[level - 1];
            FontFamily[] families = new FontFamily[3];
            families[0] = Fonts.TextFamily09;
            families[1] = Fonts.TextFamily25;
            families[2] = Fonts.TextFamily09;
            int[] sizes = new int[3];
            // The sizes are unscaled base values passed to AddStyledRuns. The separator is three
            // points smaller whenever ChartType is not 0.
            sizes[0] = HeaderFontBase;
            if (ChartType == 0)
            {
                sizes[1] = HeaderFontBase;
            }
            else
            {
                sizes[1] = HeaderFontBase - 3;
            }
            sizes[2] = HeaderFontBase;
            AddStyledRuns(texts, families, sizes, left, right, top, bottom, width, height);
        }

        /// <summary>
        /// level is 1-based. Level 1 prints the first PrnStrDashaLevel1 entry, and level 0 would
        /// index -1 and throw.
        /// </summary>
        private void PrintLevel1Entry(byte titleIndex, byte level, double left, double right, double top, double bottom, double width, double height)
        {
            string[] levelNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnStrDashaLevel1"), ref LanguageResources);
            string title = levelNames[level - 1];
            AddStretchedTitle(title, left, right, top, bottom, width, height);
        }

        /// <summary>
        /// Runs the period calculation ChartMonth + 1 times. Only the first pass uses the
        /// positional overload with DashaMode = 0, the caller's direction and FlagPrint on. Later passes
        /// use the overload chosen by DashaMode = -1, direction 1 and FlagPrint off. The rows are
        /// printed after the loop, so they show the state left by the last pass. A negative
        /// ChartMonth gives no passes at all.
        /// </summary>
        private void PrintForwardDashas(sbyte direction, byte dashaKind, int dashaValue, byte level, double left, double right, double top, double bottom, double width, double height)
        {
            // A fresh Dashas object is created for each call, so no calculation state from an
            // earlier print carries into this one.
            DashaData = new Dashas();
            DashaMode = 0;
            // FlagPrint is set through the type name rather than on DashaData. It is shared by all
            // Dashas instances, and only the first pass runs with it on.
            Dashas.FlagPrint = true;
            // The final branch calling the two-argument overload is never taken here, because DashaMode
            // is only ever 0 or -1 in this loop.
            for (int i = 0; i <= ChartMonth; i++)
            {
                if (DashaMode >= 0)
                {
                    DashaData.CallDashaCalc(DashaMode, direction, dashaKind, dashaValue, ref DashaResults, ref DashaCount);
                }
                else if (DashaMode == -1)
                {
                    DashaData.CallDashaCalc(direction, dashaKind, dashaValue, ref DashaResults, ref DashaCount);
                }
                else
                {
                    DashaData.CallDashaCalc(dashaKind, dashaValue, ref DashaResults, ref DashaCount);
                }
                // From the second pass on, direction is forced to 1 and DashaMode to -1. With at
                // least one pass, PrintDashaRows therefore receives direction 1. With no passes,
                // it receives the caller's direction.
                direction = 1;
                DashaMode = -1;
                Dashas.FlagPrint = false;
            }
            PrintDashaRows(direction, dashaKind, dashaValue, level, left, right, top, bottom, width, height);
        }

        /// <summary>
        /// Like PrintForwardDashas, but starts with DashaMode = 1 and FlagPrint off, and honours the
        /// sign of ChartMonth. A negative value steps backward |ChartMonth| + 1 times, with later
        /// passes using direction -1; zero or a positive value steps forward. The direction passed
        /// on to PrintDashaRows is the one left by the last pass.
        /// </summary>
        private void PrintDashasWithDirection(sbyte direction, byte dashaKind, int dashaValue, byte level, double left, double right, double top, double bottom, double width, double height)
        {
            // Starts from a fresh Dashas with DashaMode 1. The first pass of either loop therefore
            // uses the positional overload with mode 1 and the caller's direction.
            DashaData = new Dashas();
            DashaMode = 1;
            Dashas.FlagPrint = false;
            if (ChartMonth < 0)
            {
                // For example, ChartMonth = -2 gives three passes: the first with the caller's
                // direction and mode 1, then two with direction -1 and mode -1.
                for (int i = 0; i <= Math.Abs(ChartMonth); i++)
                {
                    if (DashaMode >= 0)
                    {
                        DashaData.CallDashaCalc(DashaMode, direction, dashaKind, dashaValue, ref DashaResults, ref DashaCount);
                    }
                    else if (DashaMode == -1)
                    {
                        DashaData.CallDashaCalc(direction, dashaKind, dashaValue, ref DashaResults, ref DashaCount);
                    }
                    else
                    {
                        DashaData.CallDashaCalc(dashaKind, dashaValue, ref DashaResults, ref DashaCount);
                    }
                    // Later backward passes use the two-argument-plus-refs overload with direction
                    // -1. With at least one pass, PrintDashaRows receives -1.
                    direction = -1;
                    DashaMode = -1;
                    Dashas.FlagPrint = false;
                }
            }
            else
            {
                // Zero or a positive ChartMonth gives ChartMonth + 1 passes. ChartMonth = 0 still
                // runs the single first pass with mode 1.
                for (int i = 0; i <= ChartMonth; i++)
                {
                    if (DashaMode >= 0)
                    {
                        DashaData.CallDashaCalc(DashaMode, direction, dashaKind, dashaValue, ref DashaResults, ref DashaCount);
                    }
                    else if (DashaMode == -1)
                    {
                        DashaData.CallDashaCalc(direction, dashaKind, dashaValue, ref DashaResults, ref DashaCount);
                    }
                    else
                    {
                        DashaData.CallDashaCalc(dashaKind, dashaValue, ref DashaResults, ref DashaCount);
                    }
                    direction = 1;
                    DashaMode = -1;
                    Dashas.FlagPrint = false;
                }
            }
            PrintDashaRows(direction, dashaKind, dashaValue, level, left, right, top, bottom, width, height);
            // FlagPrint is turned off again after printing, so it is off for whatever runs next.
            Dashas.FlagPrint = false;
        }

        /// <summary>
        /// Expands the PrnDashaComment template with a balance string from LeoDashaDisplay, splits
        /// it on CRLF and lays it out as a two-column grid. The first column holds a symbol for
        /// each line and the second holds the wrapped text. Each line becomes one auto-sized row,
        /// in order, and an empty line still gets its own row and symbol.
        /// </summary>
        private void PrintDashaCommentGrid(byte dashaKind, int dashaValue, byte optionIndex, double left, double right, double top, double bottom, double width, double height)
        {
            BaseOffset = 0;
            ComputeScale(width, height);
            double marginLeft = ScaleHorizontal(left);
            double marginTop = ScaleVertical(top);
            // Takes the larger of WidthScale and HeightScale, then averages it with 1 to damp the
            // change. For example, 1.6 becomes 1.3 and 0.4 becomes 0.7.
            double sizeScale = WidthScale;
            if (HeightScale > WidthScale)
            {
                sizeScale = HeightScale;
            }
            sizeScale = (sizeScale + 1.0) / 2.0;
            SmallFontSize2 = (int)((BaseSize + Padding) * sizeScale);
            // SmallFontSize2 is clamped to the range 10–26. The two title sizes are set only when
            // a clamp applies; otherwise they keep the values an earlier call left in those
            // fields.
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
            Grid grid = new Grid();
            grid.Width = width * WidthScale;
            grid.Height = height * HeightScale;
            ColumnDefinition bulletColumn = new ColumnDefinition();
            // Narrow first column for the bullet glyph, scaled by ScaleX; the second column takes
            // the rest of the width.
            bulletColumn.Width = new GridLength(30.0 * ScaleX);
            grid.ColumnDefinitions.Add(bulletColumn);
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            // row starts at -1 and is incremented before use, so it always equals the index of the
            // row definition just added.
            int row = -1;
            StackPanel panel = new StackPanel();
            panel.Width = width * WidthScale;
            panel.Margin = new Thickness(marginLeft, marginTop, right, bottom);
            panel.VerticalAlignment = VerticalAlignment.Top;
            panel.HorizontalAlignment = HorizontalAlignment.Stretch;
            _ = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DasaOptNm"), ref LanguageResources)[(int)optionIndex];
            GetFontScale(dashaValue);
            LeoDashaDisplay dashaDisplay = new LeoDashaDisplay();
            // The balance string replaces the {0} placeholder in the first PrnDashaComment entry.
            // Line breaks in the template become separate grid rows.
            string balanceText = dashaDisplay.GetBhayatBhabhogBalanceOfDashaStr(ChartType, dashaKind, dashaValue);
            string comment = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnDashaComment"), ref LanguageResources)[0].Replace("{0}", balanceText);
            string[] lines = comment.Split(new string[1] { "\r\n" }, StringSplitOptions.None);
            for (int i = 0; i < lines.Length; i++)
            {
                grid.RowDefinitions.Add(new RowDefinition());
                row++;
                // With GridUnitType.Auto, the row sizes to its content and the 20 is not used as a
                // height. This lets wrapped text grow the row.
                grid.RowDefinitions[row].Height = new GridLength(20.0, GridUnitType.Auto);
                TextBlock cell = new TextBlock();
                cell.FontSize = SmallFontSize2;
                // The letter is drawn in the Wingdings symbol font, so the first column shows a
                // symbol rather than the letter.
                cell.FontFamily = new FontFamily("Wingdings");
                cell.FontWeight = GetFontWeight(Fonts.TextStyle01);
                cell.FontStyle = GetFontStyle(Fonts.TextStyle01);
                cell.HorizontalAlignment = HorizontalAlignment.Center;
                cell.VerticalAlignment = VerticalAlignment.Top;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor25);
                cell.Text = "v";
                cell.TextAlignment = TextAlignment.Justify;
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 0);
                grid.Children.Add(cell);
                cell = new TextBlock();
                // Line height follows the same damped scale as the font size, so spacing keeps
                // pace with the text size.
                cell.LineHeight = LineSpacing * sizeScale;
                cell.TextWrapping = TextWrapping.Wrap;
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.TextFamily01;
                cell.FontWeight = GetFontWeight(Fonts.TextStyle01);
                cell.FontStyle = GetFontStyle(Fonts.TextStyle01);
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor25);
                cell.Text = lines[i];
                cell.TextAlignment = TextAlignment.Justify;
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 1);
                grid.Children.Add(cell);
            }
            panel.Children.Add(grid);
            Page.Children.Add(panel);
        }

        /// <summary>
        /// Builds the same combined heading list as PrintTevaSection, and optionIndex picks the
        /// option name. The first PrnDashaComment1 entry is always printed. The second entry, with
        /// {1} replaced by the option name and {2} by the formatted scale value, is added on a new
        /// line only when GetFontScale returns more than 0.
        /// </summary>
        private void PrintDashaCommentBlock(byte dashaKind, int dashaValue, byte optionIndex, double left, double right, double top, double bottom, double width, double height)
        {
            BaseOffset = 0;
            ComputeScale(width, height);
            double marginLeft = ScaleHorizontal(left);
            double marginTop = ScaleVertical(top);
            double sizeScale = WidthScale;
            if (HeightScale > WidthScale)
            {
                sizeScale = HeightScale;
            }
            // Same damped scale and 10–26 clamp as PrintDashaCommentGrid. The title sizes change
            // only when a clamp applies.
            sizeScale = (sizeScale + 1.0) / 2.0;
            SmallFontSize2 = (int)((BaseSize + Padding) * sizeScale);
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
            StackPanel panel = new StackPanel();
            panel.Width = width * WidthScale;
            panel.Height = height * HeightScale;
            panel.Margin = new Thickness(marginLeft, marginTop, right, bottom);
            panel.VerticalAlignment = VerticalAlignment.Top;
            panel.HorizontalAlignment = HorizontalAlignment.Stretch;
            string[] parts = new string[7];
            parts[0] = LanguageResources.GetString("DasaOptNm");
            parts[1] = GlobalState.SegmentSeparator;
            parts[2] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VPDashaOptNm"), ref LanguageResources)[1];
            parts[3] = GlobalState.SegmentSeparator;
            parts[4] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("LkVarshPhalOptNm"), ref LanguageResources)[5];
            parts[5] = GlobalState.SegmentSeparator;
            parts[6] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VPDashaOptNm"), ref LanguageResources)[0];
            // HeaderTexts is overwritten with the combined list, replacing whatever an earlier
            // method stored there.
            HeaderTexts = GlobalState.ExpandTemplateSegments(string.Concat(parts), ref LanguageResources);
            string optionName = HeaderTexts[(int)optionIndex];
            int scaleValue = GetFontScale(dashaValue);
            string valueText = GlobalState.AppendSegment(scaleValue.ToString(), ChartType);
            string[] commentLines = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnDashaComment1"), ref LanguageResources);
            string comment = commentLines[0];
            // A zero or negative scale value leaves the comment as the single first entry, and the
            // placeholders in the second entry are never filled.
            if (scaleValue > 0)
            {
                comment = comment + "\r\n" + commentLines[1].Replace("{1}", optionName).Replace("{2}", valueText);
            }
            TextBlock text = new TextBlock();
            // The TextBlock takes the panel's full width and height, so wrapped text is laid out
            // inside the same box the panel fills on the page.
            text.Width = panel.Width;
            text.Height = panel.Height;
            text.LineHeight = LineSpacing * sizeScale;
            text.TextWrapping = TextWrapping.Wrap;
            text.FontSize = SmallFontSize2;
            text.FontFamily = Fonts.TextFamily01;
            text.FontWeight = GetFontWeight(Fonts.TextStyle01);
            text.FontStyle = GetFontStyle(Fonts.TextStyle01);
            text.HorizontalAlignment = HorizontalAlignment.Center;
            text.VerticalAlignment = VerticalAlignment.Top;
            text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor25);
            text.Text = comment;
            text.TextAlignment = TextAlignment.Justify;
            panel.Children.Add(text);
            Page.Children.Add(panel);
        }
    }
}
