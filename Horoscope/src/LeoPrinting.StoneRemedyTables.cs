/*
 * Builds two printable remedy tables on the LeoPrinting page, one about how to wear each stone and
 * one about the nakshatras and items that go with each stone. Each method first fixes the page
 * scale, then derives font sizes and column widths from it, and fills a Grid with a header row and
 * nine data rows. The cell values come from Remedies calculation calls and are used as indices
 * into label tables and language-resource strings. The bordered grid is wrapped in a Viewbox
 * inside a margin grid and appended to Page.Children. Both methods overwrite the shared fields
 * Latitudes, StoneNames and the font-size fields.
 */
using System.Resources;
using System.Text;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Windows;
using DallaRa;
using System.Printing;
using System.Windows.Media.TextFormatting;
using System.Windows.Documents.Serialization;
using System.Windows.Threading;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Lays out the seven-column wearing table: stone name, finger, then four looked-up values
        /// and a planet name for each of nine stones. The layout area is given by the page points
        /// and pen size.
        /// </summary>
        void BuildPrimaryGrid(double leftPoint, double rightPoint, double topPoint, double bottomPoint, double penWidth, double penHeight)
        {
            double pl = leftPoint;
            double pr = rightPoint;
            double pb = bottomPoint;
            BaseOffset = 0;
            // ComputeScale has to run before ScaleX, ScaleY and the margin helpers are read below,
            // because every size in this method comes from them.
            ComputeScale(penWidth, penHeight);
            // Only the left and top margins go through the scale helpers. The right and bottom
            // values are passed into the Thickness below exactly as given.
            double leftMargin = ScaleHorizontal(pl);
            double topMargin = ScaleVertical(topPoint);
            // The font zoom is min(ScaleX, ScaleY), so enlarging the layout never
            // pushes text past the main zoom. For example, ScaleX 1.5 and ScaleY 1.2
            // give 1.2.
            double zFactorSub = ScaleX;
            if (ScaleX > ScaleY) { zFactorSub = ScaleY; }
            // Each size is (base + Padding) times the zoom, cut down to an int by the cast. For
            // example, a sum of 11 at zoom 1.15 gives 12.65, which becomes 12.
            SmallFontSize2 = (int)((BaseSize + Padding) * zFactorSub);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * zFactorSub);
            LabelFontSize = (int)((LabelBaseSize + Padding) * zFactorSub);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * zFactorSub);
            CellFontSize = (int)((ValueBaseSize + Padding) * zFactorSub);
            string[] sFingers = null;
            byte[] rSi = null, gSi = null, yOy = null, biPc = null;
            Remedies calcObj = new Remedies();
            // The ref arrays start as null and are filled by this call. The loop below reads
            // indices 0 to 8 of sFingers, rSi, gSi, yOy and biPc, so each one needs at least nine
            // entries.
            calcObj.CallHowToWearStone0Calc(ref sFingers, ref rSi, ref gSi, ref yOy, ref biPc);
            byte[][] nSi = null;
            calcObj.CallHowToWearStone1Calc(ref nSi);

            // The inner table is sized from the pen area times WidthScale and HeightScale. It is
            // not sized from the column widths.
            Grid prLeoGrid = new Grid();
            prLeoGrid.Width = (penWidth) * WidthScale;
            prLeoGrid.Height = (penHeight) * HeightScale;
            ColumnDefinition cDefn = new ColumnDefinition();
            // Column widths scale with ScaleX, not with the clamped font zoom. The seven
            // shown widths total 460 units, for example 690 at ScaleX 1.5.
            cDefn.Width = new GridLength(80 * ScaleX); prLeoGrid.ColumnDefinitions.Add(cDefn);
            cDefn = new ColumnDefinition();
            cDefn.Width = new GridLength(50 * ScaleX); prLeoGrid.ColumnDefinitions.Add(cDefn);
            cDefn = new ColumnDefinition();
            cDefn.Width = new GridLength(60 * ScaleX); prLeoGrid.ColumnDefinitions.Add(cDefn);
            cDefn = new ColumnDefinition();
            cDefn.Width = new GridLength(60 * ScaleX); prLeoGrid.ColumnDefinitions.Add(cDefn);
            cDefn = new ColumnDefinition();
            cDefn.Width = new GridLength(90 * ScaleX); prLeoGrid.ColumnDefinitions.Add(cDefn);
            cDefn = new ColumnDefinition();
            cDefn.Width = new GridLength(50 * ScaleX); prLeoGrid.ColumnDefinitions.Add(cDefn);
            cDefn = new ColumnDefinition();
            cDefn.Width = new GridLength(70 * ScaleX); prLeoGrid.ColumnDefinitions.Add(cDefn);
            cDefn = new ColumnDefinition();

            TextBlock tmpLCt;

            // gRow starts at -1 so that each RowDefinition add followed by gRow++ leaves gRow
            // pointing at the row just added. The header row is therefore row 0.
            int gRow = -1;
            RowDefinition rDefn = new RowDefinition();
            prLeoGrid.RowDefinitions.Add(rDefn); gRow++;
            // The outer grid holds the margins and the pen-sized box. The table itself sits inside
            // it through the Viewbox.
            Grid printRemDtls = new Grid();
            rDefn = new RowDefinition();
            printRemDtls.RowDefinitions.Add(rDefn);
            ColumnDefinition pcDefn = new ColumnDefinition();
            printRemDtls.ColumnDefinitions.Add(pcDefn);
            Viewbox printRemDtlsView = new Viewbox();
            printRemDtls.Margin = new Thickness(leftMargin, topMargin, pr, bottomPoint);
            printRemDtls.Width = penWidth * WidthScale;
            printRemDtls.Height = penHeight * HeightScale;
            printRemDtls.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(printRemDtlsView, 0);
            Grid.SetColumn(printRemDtlsView, 0);
            printRemDtlsView.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Stretch.Fill lets the Viewbox scale the bordered table to the outer grid's size,
            // without keeping the aspect ratio.
            printRemDtlsView.Stretch = System.Windows.Media.Stretch.Fill;
            // Latitudes is a shared field. It holds the six finger-table header segments here and
            // is replaced at 103, so the header loop must run before that reassignment.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tRemStoneFinger"), ref LanguageResources);
            StoneNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstFavStoneNm"), ref LanguageResources);

            // Headers for columns 0 to 5 come from segments 0 to 5 of the finger-table resource,
            // so that resource must expand to at least six segments.
            for (byte bi = 0; bi < 6; bi++)
            {
                tmpLCt = new TextBlock();
                tmpLCt.FontSize = HeaderFontSize; tmpLCt.FontFamily = Fonts.TextFamily08;
                tmpLCt.FontWeight = GetFontWeight(Fonts.TextStyle08);
                tmpLCt.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(tmpLCt, gRow); Grid.SetColumn(tmpLCt, bi); tmpLCt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tmpLCt.VerticalAlignment = System.Windows.VerticalAlignment.Center; tmpLCt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                tmpLCt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                tmpLCt.Text = Latitudes[bi]; prLeoGrid.Children.Add(tmpLCt);
            }
            // The last column's header comes from a different resource, using its segment at index
            // 1.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tRemStoneNakshatra"), ref LanguageResources);
            tmpLCt = new TextBlock();
            tmpLCt.FontSize = HeaderFontSize; tmpLCt.FontFamily = Fonts.TextFamily08;
            tmpLCt.FontWeight = GetFontWeight(Fonts.TextStyle08);
            tmpLCt.FontStyle = GetFontStyle(Fonts.TextStyle08);
            Grid.SetRow(tmpLCt, gRow); Grid.SetColumn(tmpLCt, 6); tmpLCt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tmpLCt.VerticalAlignment = System.Windows.VerticalAlignment.Center; tmpLCt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            tmpLCt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            tmpLCt.Text = Latitudes[1]; prLeoGrid.Children.Add(tmpLCt);

            // Each pass adds one row, so gRow runs from 1 to 9 and ends at 9 after the loop.
            for (byte bi = 0; bi < 9; bi++)
            {
                prLeoGrid.RowDefinitions.Add(new RowDefinition()); gRow++;

                tmpLCt = new TextBlock();
                tmpLCt.FontSize = LabelFontSize; tmpLCt.FontFamily = Fonts.TextFamily03;
                tmpLCt.FontWeight = GetFontWeight(Fonts.TextStyle03);
                tmpLCt.FontStyle = GetFontStyle(Fonts.TextStyle03);
                Grid.SetRow(tmpLCt, gRow); Grid.SetColumn(tmpLCt, 0); tmpLCt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tmpLCt.VerticalAlignment = System.Windows.VerticalAlignment.Center; tmpLCt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                tmpLCt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                // StoneNames[bi] and sFingers[bi] go into the cells as text. The other four value
                // columns instead use the calculated bytes as indices into label tables.
                tmpLCt.Text = StoneNames[bi]; prLeoGrid.Children.Add(tmpLCt);

                tmpLCt = new TextBlock();
                tmpLCt.FontSize = CellFontSize; tmpLCt.FontFamily = Fonts.TextFamily25;
                tmpLCt.FontWeight = GetFontWeight(Fonts.TextStyle05);
                tmpLCt.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(tmpLCt, gRow); Grid.SetColumn(tmpLCt, 1); tmpLCt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tmpLCt.VerticalAlignment = System.Windows.VerticalAlignment.Center; tmpLCt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                tmpLCt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                tmpLCt.Text = sFingers[bi]; prLeoGrid.Children.Add(tmpLCt);

                tmpLCt = new TextBlock();
                tmpLCt.FontSize = SmallFontSize2; tmpLCt.FontFamily = Fonts.TextFamily05;
                tmpLCt.FontWeight = GetFontWeight(Fonts.TextStyle05);
                tmpLCt.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(tmpLCt, gRow); Grid.SetColumn(tmpLCt, 2); tmpLCt.HorizontalAlignment = HorizontalAlignment.Left;
                tmpLCt.VerticalAlignment = VerticalAlignment.Center; tmpLCt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                tmpLCt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                // rSi[bi] selects an entry of sGold. For example, if rSi[2] is 4, then row 3,
                // column 2 shows sGold[4], so each byte must be within sGold's bounds.
                tmpLCt.Text = sGold[rSi[bi]]; prLeoGrid.Children.Add(tmpLCt);

                tmpLCt = new TextBlock();
                tmpLCt.FontSize = SmallFontSize2; tmpLCt.FontFamily = Fonts.TextFamily05;
                tmpLCt.FontWeight = GetFontWeight(Fonts.TextStyle05);
                tmpLCt.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(tmpLCt, gRow); Grid.SetColumn(tmpLCt, 3); tmpLCt.HorizontalAlignment = HorizontalAlignment.Left;
                tmpLCt.VerticalAlignment = VerticalAlignment.Center; tmpLCt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                tmpLCt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                // gSi holds indices into Ranks, in the same way rSi does for sGold.
                tmpLCt.Text = Ranks[gSi[bi]]; prLeoGrid.Children.Add(tmpLCt);

                tmpLCt = new TextBlock();
                tmpLCt.FontSize = SmallFontSize2; tmpLCt.FontFamily = Fonts.TextFamily05;
                tmpLCt.FontWeight = GetFontWeight(Fonts.TextStyle05);
                tmpLCt.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(tmpLCt, gRow); Grid.SetColumn(tmpLCt, 4); tmpLCt.HorizontalAlignment = HorizontalAlignment.Left;
                tmpLCt.VerticalAlignment = VerticalAlignment.Center; tmpLCt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                tmpLCt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                // yOy holds indices into DayNames.
                tmpLCt.Text = DayNames[yOy[bi]]; prLeoGrid.Children.Add(tmpLCt);

                tmpLCt = new TextBlock();
                tmpLCt.FontSize = SmallFontSize2; tmpLCt.FontFamily = Fonts.TextFamily05;
                tmpLCt.FontWeight = GetFontWeight(Fonts.TextStyle05);
                tmpLCt.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(tmpLCt, gRow); Grid.SetColumn(tmpLCt, 5); tmpLCt.HorizontalAlignment = HorizontalAlignment.Left;
                tmpLCt.VerticalAlignment = VerticalAlignment.Center; tmpLCt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                tmpLCt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                // biPc holds indices into sPoPt.
                tmpLCt.Text = sPoPt[biPc[bi]]; prLeoGrid.Children.Add(tmpLCt);

                tmpLCt = new TextBlock();
                tmpLCt.FontSize = SmallFontSize2; tmpLCt.FontFamily = Fonts.TextFamily05;
                tmpLCt.FontWeight = GetFontWeight(Fonts.TextStyle05);
                tmpLCt.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(tmpLCt, gRow); Grid.SetColumn(tmpLCt, 6); tmpLCt.HorizontalAlignment = HorizontalAlignment.Left;
                tmpLCt.VerticalAlignment = VerticalAlignment.Center; tmpLCt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                tmpLCt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                // The planet index is shifted by one, so rows 0 to 8 show PlanetNames[1] to
                // PlanetNames[9]. Entry 0 is never used here, and the array needs at least ten
                // entries.
                tmpLCt.Text = PlanetNames[bi + 1]; prLeoGrid.Children.Add(tmpLCt);
            }
            Border bDrop = new Border();
            // The Border always wraps the table. Only when bPrintDropZone is set does it get a
            // one-unit stroke and rounded corners.
            if (bPrintDropZone)
            {
                bDrop.BorderThickness = new Thickness(1, 1, 1, 1);
                bDrop.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                bDrop.CornerRadius = new CornerRadius(BorderRadius);
            }
            // iSpan is one less than the seven columns in use, and each rule call below is given
            // iSpan + 1.
            int iSpan = 6;
            // gRow + 1 is the total row count: ten here, one header plus nine data rows.
            AddVerticalRules(ref prLeoGrid, 0, gRow + 1, iSpan);
            // A new int[1] holds a single zero, which marks row 0, the header, for the header
            // rules.
            int[] aPlcHdr = new int[1];
            AddRowRules(ref prLeoGrid, aPlcHdr, iSpan + 1, 1);
            // Rules for the data rows are drawn from row 1 through gRow, which is 9.
            AddRangeRowRules(ref prLeoGrid, 1, iSpan + 1, gRow);
            // The nesting is table, then Border, then Viewbox, then outer grid. The outer grid is
            // the only element added to Page.
            bDrop.Child = prLeoGrid; printRemDtlsView.Child = bDrop;
            printRemDtls.Children.Add(printRemDtlsView);
            Page.Children.Add(printRemDtls);
        }
        /// <summary>
        /// Lays out the three-column table: stone name, three nakshatra names, and up to four item
        /// names, for each of the same nine stones.
        /// </summary>
        void BuildSecondaryGrid(double leftPoint, double rightPoint, double topPoint, double bottomPoint, double penWidth, double penHeight)
        {
            double pl = leftPoint;
            double pr = rightPoint;
            double pb = bottomPoint;
            BaseOffset = 0;
            ComputeScale(penWidth, penHeight);
            double leftMargin = ScaleHorizontal(pl);
            double topMargin = ScaleVertical(topPoint);
            // The font zoom is worked out the same way as in the wearing table. Only the three
            // font sizes used in this table are recomputed.
            double zFactorSub = ScaleX;
            if (ScaleX > ScaleY) { zFactorSub = ScaleY; }
            SmallFontSize2 = (int)((BaseSize + Padding) * zFactorSub);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * zFactorSub);
            LabelFontSize = (int)((LabelBaseSize + Padding) * zFactorSub);

            byte[][] nSi = null;
            Remedies calcObj = new Remedies();
            // nSi is first filled with the nakshatra indices. At 303 it is overwritten with item
            // indices.
            calcObj.CallHowToWearStone1Calc(ref nSi);

            string printText = "";

            Grid prLeoGrid = new Grid();
            prLeoGrid.Width = (penWidth) * WidthScale;
            prLeoGrid.Height = (penHeight) * HeightScale;
            ColumnDefinition cDefn = new ColumnDefinition();
            // The widths 80, 180 and 200 add up to 460 units, the same total as the wearing table,
            // so both tables have the same scaled width.
            cDefn.Width = new GridLength(80 * ScaleX); prLeoGrid.ColumnDefinitions.Add(cDefn);
            cDefn = new ColumnDefinition();
            cDefn.Width = new GridLength(180 * ScaleX); prLeoGrid.ColumnDefinitions.Add(cDefn);
            cDefn = new ColumnDefinition();
            cDefn.Width = new GridLength(200 * ScaleX); prLeoGrid.ColumnDefinitions.Add(cDefn);
            TextBlock tmpLCt;

            // The same -1 start as in the wearing table makes the header row 0.
            int gRow = -1;
            RowDefinition rDefn = new RowDefinition();
            prLeoGrid.RowDefinitions.Add(rDefn); gRow++;
            Grid remArialtarList = new Grid();
            rDefn = new RowDefinition();
            remArialtarList.RowDefinitions.Add(rDefn);
            ColumnDefinition rcDefn = new ColumnDefinition();
            remArialtarList.ColumnDefinitions.Add(rcDefn);
            Viewbox remArialtarListView = new Viewbox();
            remArialtarList.Margin = new Thickness(leftMargin, topMargin, pr, bottomPoint);
            remArialtarList.Width = penWidth * WidthScale;
            remArialtarList.Height = penHeight * HeightScale;
            remArialtarList.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(remArialtarListView, 0);
            Grid.SetColumn(remArialtarListView, 0);
            remArialtarListView.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            remArialtarListView.Stretch = System.Windows.Media.Stretch.Fill;
            // Both shared fields are reloaded here, so this table does not depend on the wearing
            // table having run first.
            StoneNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstFavStoneNm"), ref LanguageResources);
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tRemStoneNakshatra"), ref LanguageResources);
            tmpLCt = new TextBlock();
            tmpLCt.FontSize = HeaderFontSize; tmpLCt.FontFamily = Fonts.TextFamily08;
            tmpLCt.FontWeight = GetFontWeight(Fonts.TextStyle08);
            tmpLCt.FontStyle = GetFontStyle(Fonts.TextStyle08);
            Grid.SetRow(tmpLCt, gRow); Grid.SetColumn(tmpLCt, 0); tmpLCt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tmpLCt.VerticalAlignment = System.Windows.VerticalAlignment.Center; tmpLCt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            tmpLCt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // The two header cells use segments 0 and 2 of the nakshatra resource. Latitudes is
            // then replaced by the items resource for the third header.
            tmpLCt.Text = Latitudes[0]; prLeoGrid.Children.Add(tmpLCt);
            tmpLCt = new TextBlock();
            tmpLCt.FontSize = HeaderFontSize; tmpLCt.FontFamily = Fonts.TextFamily08;
            tmpLCt.FontWeight = GetFontWeight(Fonts.TextStyle08);
            tmpLCt.FontStyle = GetFontStyle(Fonts.TextStyle08);
            Grid.SetRow(tmpLCt, gRow); Grid.SetColumn(tmpLCt, 1); tmpLCt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tmpLCt.VerticalAlignment = System.Windows.VerticalAlignment.Center; tmpLCt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            tmpLCt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            tmpLCt.Text = Latitudes[2]; prLeoGrid.Children.Add(tmpLCt);
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tRemItems"), ref LanguageResources);
            tmpLCt = new TextBlock();
            tmpLCt.FontSize = HeaderFontSize; tmpLCt.FontFamily = Fonts.TextFamily08;
            tmpLCt.FontWeight = GetFontWeight(Fonts.TextStyle08);
            tmpLCt.FontStyle = GetFontStyle(Fonts.TextStyle08);
            Grid.SetRow(tmpLCt, gRow); Grid.SetColumn(tmpLCt, 2); tmpLCt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tmpLCt.VerticalAlignment = System.Windows.VerticalAlignment.Center; tmpLCt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            tmpLCt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            tmpLCt.Text = Latitudes[1]; prLeoGrid.Children.Add(tmpLCt);

            // gRow ends at 9 after this loop, one row for each stone.
            for (byte b = 0; b < 9; b++)
            {
                prLeoGrid.RowDefinitions.Add(new RowDefinition()); gRow++;

                tmpLCt = new TextBlock();
                tmpLCt.FontSize = LabelFontSize; tmpLCt.FontFamily = Fonts.TextFamily03;
                tmpLCt.FontWeight = GetFontWeight(Fonts.TextStyle03);
                tmpLCt.FontStyle = GetFontStyle(Fonts.TextStyle03);
                Grid.SetRow(tmpLCt, gRow); Grid.SetColumn(tmpLCt, 0); tmpLCt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tmpLCt.VerticalAlignment = System.Windows.VerticalAlignment.Center; tmpLCt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                tmpLCt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                tmpLCt.Text = StoneNames[b]; prLeoGrid.Children.Add(tmpLCt);

                printText = string.Empty;
                // Three nakshatra names are joined, each but the last followed by separatorText
                // and a space, giving "N1" sep " N2" sep " N3". This needs nSi[b] to have at least
                // three entries.
                for (byte bb = 0; bb < 3; bb++)
                {
                    printText += NakshatraNames3[nSi[b][bb]];
                    if (bb < 2) { printText += separatorText + " "; }
                }
                tmpLCt = new TextBlock();
                tmpLCt.FontSize = SmallFontSize2; tmpLCt.FontFamily = Fonts.TextFamily05;
                tmpLCt.FontWeight = GetFontWeight(Fonts.TextStyle05);
                tmpLCt.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(tmpLCt, gRow); Grid.SetColumn(tmpLCt, 1); tmpLCt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tmpLCt.VerticalAlignment = System.Windows.VerticalAlignment.Center; tmpLCt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                tmpLCt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                tmpLCt.Text = printText; prLeoGrid.Children.Add(tmpLCt);
            }
            // rGrid counts the item rows separately, running from 1 to 9. Those are the same rows
            // the stone names went into, so the item cells land beside them.
            int rGrid = 0;
            Remedies leoStone2 = new Remedies();
            // The earlier nSi array is replaced. Each row of the new array is read in four slots,
            // and a slot value of 99 means the slot is empty.
            leoStone2.CallHowToWearStone4Calc(ref nSi);
            printText = "";

            for (byte b = 0; b < 9; b++)
            {
                rGrid++; printText = string.Empty;
                // A slot is printed only if it is not 99. A separator is added only when the next
                // slot holds a code, and it has no space after it. For example, the codes {3, 7,
                // 99, 99} give sSecndArial[3], then separatorText, then sSecndArial[7].
                for (byte bb = 0; bb < 4; bb++)
                {
                    if (nSi[b][bb] != 99) { printText += sSecndArial[nSi[b][bb]]; }
                    if (bb < 3 && nSi[b][bb + 1] != 99) { printText += separatorText; }
                }
                tmpLCt = new TextBlock();
                tmpLCt.FontSize = SmallFontSize2; tmpLCt.FontFamily = Fonts.TextFamily05;
                tmpLCt.FontWeight = GetFontWeight(Fonts.TextStyle05);
                tmpLCt.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(tmpLCt, rGrid); Grid.SetColumn(tmpLCt, 2); tmpLCt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tmpLCt.VerticalAlignment = System.Windows.VerticalAlignment.Center; tmpLCt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                tmpLCt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                tmpLCt.Text = printText; prLeoGrid.Children.Add(tmpLCt);
            }
            Border bDrop = new Border();
            // The border works the same way as in the wearing table: a stroke is drawn only when
            // bPrintDropZone is set.
            if (bPrintDropZone)
            {
                bDrop.BorderThickness = new Thickness(1, 1, 1, 1);
                bDrop.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                bDrop.CornerRadius = new CornerRadius(BorderRadius);
            }
            // iSpan is 2 for the three columns. Together with rGrid + 1 = 10, this matches the ten
            // rows that were built.
            int iSpan = 2;
            AddVerticalRules(ref prLeoGrid, 0, rGrid + 1, iSpan);
            int[] aPlcHdr = new int[1];
            AddRowRules(ref prLeoGrid, aPlcHdr, iSpan + 1, 1);
            AddRangeRowRules(ref prLeoGrid, 1, iSpan + 1, rGrid);

            // The nesting matches the wearing table. The result is appended to Page after anything
            // already added, so the page's content order depends on the order in which the two
            // methods are called.
            bDrop.Child = prLeoGrid; remArialtarListView.Child = bDrop;
            remArialtarList.Children.Add(remArialtarListView);
            Page.Children.Add(remArialtarList);
        }
    }
}
