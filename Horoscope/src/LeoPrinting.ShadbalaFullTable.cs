/*
 * Builds one printable Shadbala table as a WPF Grid of 28 rows by 8 columns and adds it to Page.
 * Scale factors come from the requested table size, and the font sizes stored in fields of the
 * partial class are derived from them. A title spans the first two rows, planet names fill row 2,
 * and 25 localized labels fill column 0 of rows 3 to 27. The figures come from two sources,
 * GlobalFunction.ActiveSet.SHAD and the jagged array returned by Astronomy.CallShadBalCalc,
 * interleaved row by row. The finished grid is wrapped in a Border, a filling Viewbox and an outer
 * one-cell Grid that carries the page margins.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Resources;

using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// The first four arguments only become the margins of the outer grid, and the last two set
        /// the table size that drives the scaling. The method returns nothing: its result is the
        /// new element tree appended to Page, plus the font size fields and HeaderTexts it
        /// overwrites on the way. Calling it twice appends two independent tables.
        /// </summary>
        private void BuildShadbalaGrid(double dYearLen, double dMonthLen,
                              double dDayLen, double dSec, double dTableWidth, double dTableHeight)
        {
            // Margins are taken from the arguments by position: dYearLen is the left side, dDayLen
            // the top, dMonthLen the right and dSec the bottom.
            double dMargin1 = dYearLen;
            double dMargin2 = dMonthLen;
            double dMargin3 = dDayLen;
            double dMargin4 = dSec;

            // BaseOffset is a field shared with the rest of the partial class, and it is zeroed
            // here before any scaling or layout call in this method.
            BaseOffset = 0;

            // ComputeScale runs before any call to ScaleHorizontal or ScaleVertical and before
            // ScaleX, ScaleY, WidthScale or HeightScale are read below. The method keeps that
            // order throughout.
            ComputeScale(dTableWidth, dTableHeight);
            // The left margin goes through the horizontal scaling and the top margin through the
            // vertical one. Each axis is scaled on its own.
            double dPageMargin0 = ScaleHorizontal(dMargin1);
            double dPageMargin1 = ScaleVertical(dMargin3);

            // Fonts scale by the smaller of the two factors ScaleX and ScaleY so text keeps fitting
            // along the tighter axis. With ScaleX 1.2 and ScaleY 0.9, the scale is 0.9.
            double dScaleSize = ScaleX;
            if (ScaleX > ScaleY)
                dScaleSize = ScaleY;

            // Get Table properties value
            SmallFontSize2 = (int)((BaseSize + Padding) * dScaleSize);
            // The int cast truncates rather than rounds. For example, a base plus Padding of 12 at
            // a scale of 0.9 gives 10.8, which becomes a font size of 10. Every size here follows
            // the same formula, each with its own base.
            HeaderFontSize = (int)((HeaderFontBase + Padding) * dScaleSize);
            LabelFontSize = (int)((LabelBaseSize + Padding) * dScaleSize);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * dScaleSize);
            CellFontSize = (int)((ValueBaseSize + Padding) * dScaleSize);

            // tableAll is the grid that holds every cell of the table. Rows are appended one at a
            // time below, while the eight columns are all defined up front.
            Grid tableAll = new Grid();
            // The table's overall size uses WidthScale and HeightScale, while its columns use ScaleX. Any
            // difference is taken up when the Viewbox stretches the whole table.
            tableAll.Width = dTableWidth * WidthScale;
            tableAll.Height = dTableHeight * HeightScale;
            ColumnDefinition cdx = new ColumnDefinition();
            // Column 0 holds the 25 row labels; columns 1 to 7 hold one planet each. Widths follow
            // ScaleX only: at ScaleX 1.0 they sum to 170 + 7 × 35 = 415.
            cdx.Width = new GridLength(170 * ScaleX);
            // Column definitions are indexed in the order they are added. This first one is
            // therefore column 0, and the seven that follow are columns 1 to 7, the indices that
            // Grid.SetColumn uses later.
            tableAll.ColumnDefinitions.Add(cdx);
            cdx = new ColumnDefinition();
            cdx.Width = new GridLength(35 * ScaleX);
            tableAll.ColumnDefinitions.Add(cdx);
            cdx = new ColumnDefinition();
            cdx.Width = new GridLength(35 * ScaleX);
            tableAll.ColumnDefinitions.Add(cdx);
            cdx = new ColumnDefinition();
            cdx.Width = new GridLength(35 * ScaleX);
            tableAll.ColumnDefinitions.Add(cdx);
            cdx = new ColumnDefinition();
            cdx.Width = new GridLength(35 * ScaleX);
            tableAll.ColumnDefinitions.Add(cdx);
            cdx = new ColumnDefinition();
            cdx.Width = new GridLength(35 * ScaleX);
            tableAll.ColumnDefinitions.Add(cdx);
            cdx = new ColumnDefinition();
            cdx.Width = new GridLength(35 * ScaleX);
            tableAll.ColumnDefinitions.Add(cdx);
            cdx = new ColumnDefinition();
            cdx.Width = new GridLength(35 * ScaleX);
            tableAll.ColumnDefinitions.Add(cdx);
            TextBlock txtBlockAll;

            // _TableRow starts at -1 and is incremented right after each RowDefinition is added.
            // This keeps it equal to the index of the newest row, so the first Add followed by ++
            // gives row 0.
            int _TableRow = -1;
            tableAll.RowDefinitions.Add(new RowDefinition());
            _TableRow++;

            // Chart Table header Title
            StackPanel stkHeader = new StackPanel();
            stkHeader.Orientation = Orientation.Vertical;
            stkHeader.HorizontalAlignment = HorizontalAlignment.Center;
            // TitleTableN is the outer one-cell grid that carries the page margins and the final
            // size. The Viewbox holding the table is its only child.
            Grid TitleTableN = new Grid();
            TitleTableN.RowDefinitions.Add(new RowDefinition());
            TitleTableN.ColumnDefinitions.Add(new ColumnDefinition());

            // The Viewbox sits between the Border and TitleTableN. It rescales the whole table,
            // with its fixed column widths, into whatever space TitleTableN gives it.
            Viewbox ViwTableN = new Viewbox();
            // Thickness runs left, top, right, bottom. Left and top pass through
            // ScaleHorizontal/ScaleVertical, while right and bottom use the dMonthLen and dSec
            // arguments unchanged.
            TitleTableN.Margin = new Thickness(dPageMargin0, dPageMargin1, dMargin2, dMargin4);
            TitleTableN.Width = dTableWidth * WidthScale;
            TitleTableN.Height = dTableHeight * HeightScale;
            TitleTableN.HorizontalAlignment = HorizontalAlignment.Stretch;
            // Row 0, column 0 is the only cell TitleTableN defines, so the Viewbox fills the whole
            // outer grid.
            Grid.SetRow(ViwTableN, 0);
            Grid.SetColumn(ViwTableN, 0);
            ViwTableN.HorizontalAlignment = HorizontalAlignment.Left;
            // Stretch.Fill scales width and height independently. When the table's own aspect
            // ratio differs from the space available, the text and rules stretch unevenly instead
            // of leaving blank bands.
            ViwTableN.Stretch = Stretch.Fill;

            // drShadBala is read below as drShadBala[k][planet - 1] for k from 0 to 10 and planet
            // from 1 to 7. It must therefore hold at least 11 inner arrays of at least 7 values
            // each.
            double[][] drShadBala;

            Astronomy aST = new Astronomy();
            // CallShadBalCalc fills drShadBala through its out parameter. This runs before any row
            // is built, so the data exists before the first cell needs it.
            aST.CallShadBalCalc(out drShadBala);

            // This second row makes _TableRow equal to 1, which the title placement below relies
            // on.
            tableAll.RowDefinitions.Add(new RowDefinition());
            _TableRow++;
            // Shadbala Chart title
            txtBlockAll = new TextBlock();
            txtBlockAll.FontSize = TitleFontSize2;
            txtBlockAll.FontFamily = Fonts.TextFamily06;
            txtBlockAll.FontWeight = GetFontWeight(Fonts.TextStyle06);
            txtBlockAll.FontStyle = GetFontStyle(Fonts.TextStyle06);
            txtBlockAll.HorizontalAlignment = HorizontalAlignment.Center;
            txtBlockAll.VerticalAlignment = VerticalAlignment.Center;
            txtBlockAll.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // _TableRow - 1 is 0 here. Together with a row span of 2, the title covers rows 0 and
            // 1, and a column span of 8 stretches it over the label column and all seven planet
            // columns.
            Grid.SetRow(txtBlockAll, _TableRow - 1);
            Grid.SetRowSpan(txtBlockAll, 2);
            Grid.SetColumn(txtBlockAll, 0);
            Grid.SetColumnSpan(txtBlockAll, 8);
            // ExpandTemplateSegments splits the resource text into indexed segments, and only
            // segment 0 is used as the title. LanguageResources is passed by ref, so the call may
            // replace the field itself.
            txtBlockAll.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("ShadbalOptNm"), ref LanguageResources)[0];
            tableAll.Children.Add(txtBlockAll);

            // Shadbala Chart Description Columns
            tableAll.RowDefinitions.Add(new RowDefinition());
            _TableRow++;
            // HeaderTexts is a field, so this assignment replaces whatever an earlier build left
            // there. Entries 1 to 25 become the row labels and entry 0 is not read in this method.
            // The expanded resource must therefore yield at least 26 segments.
            HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnShadBalaStr"), ref LanguageResources);
            // The loop runs iLoop from 1 to 7 so that the value doubles as the grid column and the
            // PlanetNames2 index. PlanetNames2 needs at least 8 entries, and entry 0 is not read
            // here.
            for (int iLoop = 1; iLoop <= 7; iLoop++)
            {
                txtBlockAll = new TextBlock();
                txtBlockAll.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                txtBlockAll.FontSize = HeaderFontSize;
                txtBlockAll.FontFamily = Fonts.TextFamily08;
                txtBlockAll.FontWeight = GetFontWeight(Fonts.TextStyle08);
                txtBlockAll.FontStyle = GetFontStyle(Fonts.TextStyle08);
                // _TableRow is 2 throughout this loop, so all seven planet names share the header
                // row.
                Grid.SetRow(txtBlockAll, _TableRow);
                Grid.SetColumn(txtBlockAll, iLoop);
                txtBlockAll.HorizontalAlignment = HorizontalAlignment.Right;
                // The right inset BorderPadRight matches the one on the data cells, so each planet name
                // lines up over its right-aligned figures.
                txtBlockAll.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txtBlockAll.VerticalAlignment = VerticalAlignment.Center;
                txtBlockAll.Text = PlanetNames2[iLoop];
                tableAll.Children.Add(txtBlockAll);
            }
            // Shadbala Chart Description Row
            for (int iLoop = 0; iLoop < 25; iLoop++)
            {
                tableAll.RowDefinitions.Add(new RowDefinition());
                _TableRow++;

                txtBlockAll = new TextBlock();
                txtBlockAll.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                txtBlockAll.FontSize = LabelFontSize;
                txtBlockAll.FontFamily = Fonts.TextFamily03;
                txtBlockAll.FontWeight = GetFontWeight(Fonts.TextStyle03);
                txtBlockAll.FontStyle = GetFontStyle(Fonts.TextStyle03);
                Grid.SetRow(txtBlockAll, _TableRow);
                Grid.SetColumn(txtBlockAll, 0);
                txtBlockAll.HorizontalAlignment = HorizontalAlignment.Left;
                // Labels are left-aligned with the BorderPadLeft inset, in contrast to the right-aligned
                // numeric columns.
                txtBlockAll.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                txtBlockAll.VerticalAlignment = VerticalAlignment.Center;
                // The offset of one maps row 3 to HeaderTexts[1] and row 27 to HeaderTexts[25].
                // Label k therefore always sits in row k + 2.
                txtBlockAll.Text = HeaderTexts[iLoop + 1];
                tableAll.Children.Add(txtBlockAll);
            }
            // Shadbala Chart Data 
            for (int iLoop = 1; iLoop <= 7; iLoop++)
            {
                // The reset to 3 puts each planet's first value beside HeaderTexts[1], the first
                // label row.
                _TableRow = 3;
                txtBlockAll = new TextBlock();
                txtBlockAll.FontSize = CellFontSize;
                txtBlockAll.FontFamily = Fonts.TextFamily25;
                txtBlockAll.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtBlockAll.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txtBlockAll, _TableRow);
                Grid.SetColumn(txtBlockAll, iLoop);
                txtBlockAll.HorizontalAlignment = HorizontalAlignment.Right;
                txtBlockAll.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txtBlockAll.VerticalAlignment = VerticalAlignment.Center;
                txtBlockAll.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                // SHAD is indexed [row][planet] with the planet counted from 1, unlike drShadBala.
                // F0 formats with no decimals, rounding the value, so 123.6 prints as 124. The
                // current culture supplies the digit and sign symbols.
                txtBlockAll.Text = string.Format("{0:F0}", GlobalFunction.ActiveSet.SHAD[0][iLoop]);
                tableAll.Children.Add(txtBlockAll);

                _TableRow++;
                txtBlockAll = new TextBlock();
                txtBlockAll.FontSize = CellFontSize;
                txtBlockAll.FontFamily = Fonts.TextFamily25;
                txtBlockAll.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtBlockAll.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txtBlockAll, _TableRow);
                Grid.SetColumn(txtBlockAll, iLoop);
                txtBlockAll.HorizontalAlignment = HorizontalAlignment.Right;
                txtBlockAll.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txtBlockAll.VerticalAlignment = VerticalAlignment.Center;
                txtBlockAll.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txtBlockAll.Text = string.Format("{0:F0}", GlobalFunction.ActiveSet.SHAD[1][iLoop]);
                tableAll.Children.Add(txtBlockAll);

                _TableRow++;
                txtBlockAll = new TextBlock();
                txtBlockAll.FontSize = CellFontSize;
                txtBlockAll.FontFamily = Fonts.TextFamily25;
                txtBlockAll.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtBlockAll.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txtBlockAll, _TableRow);
                Grid.SetColumn(txtBlockAll, iLoop);
                txtBlockAll.HorizontalAlignment = HorizontalAlignment.Right;
                txtBlockAll.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txtBlockAll.VerticalAlignment = VerticalAlignment.Center;
                txtBlockAll.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txtBlockAll.Text = string.Format("{0:F0}", GlobalFunction.ActiveSet.SHAD[2][iLoop]);
                tableAll.Children.Add(txtBlockAll);

                _TableRow++;
                txtBlockAll = new TextBlock();
                txtBlockAll.FontSize = CellFontSize;
                txtBlockAll.FontFamily = Fonts.TextFamily25;
                txtBlockAll.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtBlockAll.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txtBlockAll, _TableRow);
                Grid.SetColumn(txtBlockAll, iLoop);
                txtBlockAll.HorizontalAlignment = HorizontalAlignment.Right;
                txtBlockAll.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txtBlockAll.VerticalAlignment = VerticalAlignment.Center;
                txtBlockAll.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txtBlockAll.Text = string.Format("{0:F0}", GlobalFunction.ActiveSet.SHAD[3][iLoop]);
                tableAll.Children.Add(txtBlockAll);

                _TableRow++;
                txtBlockAll = new TextBlock();
                txtBlockAll.FontSize = CellFontSize;
                txtBlockAll.FontFamily = Fonts.TextFamily25;
                txtBlockAll.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtBlockAll.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txtBlockAll, _TableRow);
                Grid.SetColumn(txtBlockAll, iLoop);
                txtBlockAll.HorizontalAlignment = HorizontalAlignment.Right;
                txtBlockAll.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txtBlockAll.VerticalAlignment = VerticalAlignment.Center;
                txtBlockAll.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txtBlockAll.Text = string.Format("{0:F0}", GlobalFunction.ActiveSet.SHAD[4][iLoop]);
                tableAll.Children.Add(txtBlockAll);

                _TableRow++;
                txtBlockAll = new TextBlock();
                txtBlockAll.FontSize = CellFontSize;
                txtBlockAll.FontFamily = Fonts.TextFamily25;
                txtBlockAll.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtBlockAll.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txtBlockAll, _TableRow);
                Grid.SetColumn(txtBlockAll, iLoop);
                txtBlockAll.HorizontalAlignment = HorizontalAlignment.Right;
                txtBlockAll.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txtBlockAll.VerticalAlignment = VerticalAlignment.Center;
                txtBlockAll.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                // Row 8 is the first value taken from drShadBala. Its planet index is iLoop - 1
                // because that array is zero-based, so column 1 reads element 0 and column 7 reads
                // element 6.
                txtBlockAll.Text = string.Format("{0:F0}", drShadBala[0][iLoop - 1]);
                tableAll.Children.Add(txtBlockAll);

                _TableRow++;
                txtBlockAll = new TextBlock();
                txtBlockAll.FontSize = CellFontSize;
                txtBlockAll.FontFamily = Fonts.TextFamily25;
                txtBlockAll.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtBlockAll.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txtBlockAll, _TableRow);
                Grid.SetColumn(txtBlockAll, iLoop);
                txtBlockAll.HorizontalAlignment = HorizontalAlignment.Right;
                txtBlockAll.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txtBlockAll.VerticalAlignment = VerticalAlignment.Center;
                txtBlockAll.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                // Row 9 takes drShadBala[1]. Rows 8 and 9 are the only rows between the two SHAD
                // blocks that come from the calculated array.
                txtBlockAll.Text = string.Format("{0:F0}", drShadBala[1][iLoop - 1]);
                tableAll.Children.Add(txtBlockAll);

                _TableRow++;
                txtBlockAll = new TextBlock();
                txtBlockAll.FontSize = CellFontSize;
                txtBlockAll.FontFamily = Fonts.TextFamily25;
                txtBlockAll.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtBlockAll.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txtBlockAll, _TableRow);
                Grid.SetColumn(txtBlockAll, iLoop);
                txtBlockAll.HorizontalAlignment = HorizontalAlignment.Right;
                txtBlockAll.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txtBlockAll.VerticalAlignment = VerticalAlignment.Center;
                txtBlockAll.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                // From row 10 to row 18 the values come from SHAD[6] through SHAD[14] in sequence,
                // each with the 1-based planet index.
                txtBlockAll.Text = string.Format("{0:F0}", GlobalFunction.ActiveSet.SHAD[6][iLoop]);
                tableAll.Children.Add(txtBlockAll);

                _TableRow++;
                txtBlockAll = new TextBlock();
                txtBlockAll.FontSize = CellFontSize;
                txtBlockAll.FontFamily = Fonts.TextFamily25;
                txtBlockAll.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtBlockAll.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txtBlockAll, _TableRow);
                Grid.SetColumn(txtBlockAll, iLoop);
                txtBlockAll.HorizontalAlignment = HorizontalAlignment.Right;
                txtBlockAll.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txtBlockAll.VerticalAlignment = VerticalAlignment.Center;
                txtBlockAll.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txtBlockAll.Text = string.Format("{0:F0}", GlobalFunction.ActiveSet.SHAD[7][iLoop]);
                tableAll.Children.Add(txtBlockAll);

                _TableRow++;
                txtBlockAll = new TextBlock();
                txtBlockAll.FontSize = CellFontSize;
                txtBlockAll.FontFamily = Fonts.TextFamily25;
                txtBlockAll.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtBlockAll.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txtBlockAll, _TableRow);
                Grid.SetColumn(txtBlockAll, iLoop);
                txtBlockAll.HorizontalAlignment = HorizontalAlignment.Right;
                txtBlockAll.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txtBlockAll.VerticalAlignment = VerticalAlignment.Center;
                txtBlockAll.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txtBlockAll.Text = string.Format("{0:F0}", GlobalFunction.ActiveSet.SHAD[8][iLoop]);
                tableAll.Children.Add(txtBlockAll);

                _TableRow++;
                txtBlockAll = new TextBlock();
                txtBlockAll.FontSize = CellFontSize;
                txtBlockAll.FontFamily = Fonts.TextFamily25;
                txtBlockAll.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtBlockAll.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txtBlockAll, _TableRow);
                Grid.SetColumn(txtBlockAll, iLoop);
                txtBlockAll.HorizontalAlignment = HorizontalAlignment.Right;
                txtBlockAll.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txtBlockAll.VerticalAlignment = VerticalAlignment.Center;
                txtBlockAll.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txtBlockAll.Text = string.Format("{0:F0}", GlobalFunction.ActiveSet.SHAD[9][iLoop]);
                tableAll.Children.Add(txtBlockAll);

                _TableRow++;
                txtBlockAll = new TextBlock();
                txtBlockAll.FontSize = CellFontSize;
                txtBlockAll.FontFamily = Fonts.TextFamily25;
                txtBlockAll.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtBlockAll.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txtBlockAll, _TableRow);
                Grid.SetColumn(txtBlockAll, iLoop);
                txtBlockAll.HorizontalAlignment = HorizontalAlignment.Right;
                txtBlockAll.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txtBlockAll.VerticalAlignment = VerticalAlignment.Center;
                txtBlockAll.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txtBlockAll.Text = string.Format("{0:F0}", GlobalFunction.ActiveSet.SHAD[10][iLoop]);
                tableAll.Children.Add(txtBlockAll);

                _TableRow++;
                txtBlockAll = new TextBlock();
                txtBlockAll.FontSize = CellFontSize;
                txtBlockAll.FontFamily = Fonts.TextFamily25;
                txtBlockAll.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtBlockAll.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txtBlockAll, _TableRow);
                Grid.SetColumn(txtBlockAll, iLoop);
                txtBlockAll.HorizontalAlignment = HorizontalAlignment.Right;
                txtBlockAll.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txtBlockAll.VerticalAlignment = VerticalAlignment.Center;
                txtBlockAll.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txtBlockAll.Text = string.Format("{0:F0}", GlobalFunction.ActiveSet.SHAD[11][iLoop]);
                tableAll.Children.Add(txtBlockAll);

                _TableRow++;
                txtBlockAll = new TextBlock();
                txtBlockAll.FontSize = CellFontSize;
                txtBlockAll.FontFamily = Fonts.TextFamily25;
                txtBlockAll.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtBlockAll.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txtBlockAll, _TableRow);
                Grid.SetColumn(txtBlockAll, iLoop);
                txtBlockAll.HorizontalAlignment = HorizontalAlignment.Right;
                txtBlockAll.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txtBlockAll.VerticalAlignment = VerticalAlignment.Center;
                txtBlockAll.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txtBlockAll.Text = string.Format("{0:F0}", GlobalFunction.ActiveSet.SHAD[12][iLoop]);
                tableAll.Children.Add(txtBlockAll);

                _TableRow++;
                txtBlockAll = new TextBlock();
                txtBlockAll.FontSize = CellFontSize;
                txtBlockAll.FontFamily = Fonts.TextFamily25;
                txtBlockAll.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtBlockAll.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txtBlockAll, _TableRow);
                Grid.SetColumn(txtBlockAll, iLoop);
                txtBlockAll.HorizontalAlignment = HorizontalAlignment.Right;
                txtBlockAll.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txtBlockAll.VerticalAlignment = VerticalAlignment.Center;
                txtBlockAll.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txtBlockAll.Text = string.Format("{0:F0}", GlobalFunction.ActiveSet.SHAD[13][iLoop]);
                tableAll.Children.Add(txtBlockAll);

                _TableRow++;
                txtBlockAll = new TextBlock();
                txtBlockAll.FontSize = CellFontSize;
                txtBlockAll.FontFamily = Fonts.TextFamily25;
                txtBlockAll.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtBlockAll.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txtBlockAll, _TableRow);
                Grid.SetColumn(txtBlockAll, iLoop);
                txtBlockAll.HorizontalAlignment = HorizontalAlignment.Right;
                txtBlockAll.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txtBlockAll.VerticalAlignment = VerticalAlignment.Center;
                txtBlockAll.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txtBlockAll.Text = string.Format("{0:F0}", GlobalFunction.ActiveSet.SHAD[14][iLoop]);
                tableAll.Children.Add(txtBlockAll);

                _TableRow++;
                txtBlockAll = new TextBlock();
                txtBlockAll.FontSize = CellFontSize;
                txtBlockAll.FontFamily = Fonts.TextFamily25;
                txtBlockAll.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtBlockAll.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txtBlockAll, _TableRow);
                Grid.SetColumn(txtBlockAll, iLoop);
                txtBlockAll.HorizontalAlignment = HorizontalAlignment.Right;
                txtBlockAll.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txtBlockAll.VerticalAlignment = VerticalAlignment.Center;
                txtBlockAll.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                // From row 19 to the last row 27 the values come from drShadBala[2] through
                // drShadBala[10] in sequence, again with the zero-based planet index.
                txtBlockAll.Text = string.Format("{0:F0}", drShadBala[2][iLoop - 1]);
                tableAll.Children.Add(txtBlockAll);

                _TableRow++;
                txtBlockAll = new TextBlock();
                txtBlockAll.FontSize = CellFontSize;
                txtBlockAll.FontFamily = Fonts.TextFamily25;
                txtBlockAll.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtBlockAll.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txtBlockAll, _TableRow);
                Grid.SetColumn(txtBlockAll, iLoop);
                txtBlockAll.HorizontalAlignment = HorizontalAlignment.Right;
                txtBlockAll.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txtBlockAll.VerticalAlignment = VerticalAlignment.Center;
                txtBlockAll.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txtBlockAll.Text = string.Format("{0:F0}", drShadBala[3][iLoop - 1]);
                tableAll.Children.Add(txtBlockAll);

                _TableRow++;
                txtBlockAll = new TextBlock();
                txtBlockAll.FontSize = CellFontSize;
                txtBlockAll.FontFamily = Fonts.TextFamily25;
                txtBlockAll.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtBlockAll.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txtBlockAll, _TableRow);
                Grid.SetColumn(txtBlockAll, iLoop);
                txtBlockAll.HorizontalAlignment = HorizontalAlignment.Right;
                txtBlockAll.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txtBlockAll.VerticalAlignment = VerticalAlignment.Center;
                txtBlockAll.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txtBlockAll.Text = string.Format("{0:F0}", drShadBala[4][iLoop - 1]);
                tableAll.Children.Add(txtBlockAll);

                _TableRow++;
                txtBlockAll = new TextBlock();
                txtBlockAll.FontSize = CellFontSize;
                txtBlockAll.FontFamily = Fonts.TextFamily25;
                txtBlockAll.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtBlockAll.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txtBlockAll, _TableRow);
                Grid.SetColumn(txtBlockAll, iLoop);
                txtBlockAll.HorizontalAlignment = HorizontalAlignment.Right;
                txtBlockAll.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txtBlockAll.VerticalAlignment = VerticalAlignment.Center;
                txtBlockAll.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txtBlockAll.Text = string.Format("{0:F0}", drShadBala[5][iLoop - 1]);
                tableAll.Children.Add(txtBlockAll);

                _TableRow++;
                txtBlockAll = new TextBlock();
                txtBlockAll.FontSize = CellFontSize;
                txtBlockAll.FontFamily = Fonts.TextFamily25;
                txtBlockAll.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtBlockAll.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txtBlockAll, _TableRow);
                Grid.SetColumn(txtBlockAll, iLoop);
                txtBlockAll.HorizontalAlignment = HorizontalAlignment.Right;
                txtBlockAll.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txtBlockAll.VerticalAlignment = VerticalAlignment.Center;
                txtBlockAll.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txtBlockAll.Text = string.Format("{0:F0}", drShadBala[6][iLoop - 1]);
                tableAll.Children.Add(txtBlockAll);

                _TableRow++;
                txtBlockAll = new TextBlock();
                txtBlockAll.FontSize = CellFontSize;
                txtBlockAll.FontFamily = Fonts.TextFamily25;
                txtBlockAll.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtBlockAll.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txtBlockAll, _TableRow);
                Grid.SetColumn(txtBlockAll, iLoop);
                txtBlockAll.HorizontalAlignment = HorizontalAlignment.Right;
                txtBlockAll.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txtBlockAll.VerticalAlignment = VerticalAlignment.Center;
                txtBlockAll.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                // F1 keeps one decimal place, so 4.56 prints as 4.6. This row and the one from
                // drShadBala[9] are the only two shown with a decimal. Every other row is rounded
                // to a whole number.
                txtBlockAll.Text = string.Format("{0:F1}", drShadBala[7][iLoop - 1]);
                tableAll.Children.Add(txtBlockAll);

                _TableRow++;
                txtBlockAll = new TextBlock();
                txtBlockAll.FontSize = CellFontSize;
                txtBlockAll.FontFamily = Fonts.TextFamily25;
                txtBlockAll.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtBlockAll.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txtBlockAll, _TableRow);
                Grid.SetColumn(txtBlockAll, iLoop);
                txtBlockAll.HorizontalAlignment = HorizontalAlignment.Right;
                txtBlockAll.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txtBlockAll.VerticalAlignment = VerticalAlignment.Center;
                txtBlockAll.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txtBlockAll.Text = string.Format("{0:F0}", drShadBala[8][iLoop - 1]);
                tableAll.Children.Add(txtBlockAll);

                _TableRow++;
                txtBlockAll = new TextBlock();
                txtBlockAll.FontSize = CellFontSize;
                txtBlockAll.FontFamily = Fonts.TextFamily25;
                txtBlockAll.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtBlockAll.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txtBlockAll, _TableRow);
                Grid.SetColumn(txtBlockAll, iLoop);
                txtBlockAll.HorizontalAlignment = HorizontalAlignment.Right;
                txtBlockAll.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txtBlockAll.VerticalAlignment = VerticalAlignment.Center;
                txtBlockAll.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txtBlockAll.Text = string.Format("{0:F1}", drShadBala[9][iLoop - 1]);
                tableAll.Children.Add(txtBlockAll);

                _TableRow++;
                txtBlockAll = new TextBlock();
                txtBlockAll.FontSize = CellFontSize;
                txtBlockAll.FontFamily = Fonts.TextFamily25;
                txtBlockAll.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtBlockAll.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txtBlockAll, _TableRow);
                Grid.SetColumn(txtBlockAll, iLoop);
                txtBlockAll.HorizontalAlignment = HorizontalAlignment.Right;
                txtBlockAll.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txtBlockAll.VerticalAlignment = VerticalAlignment.Center;
                txtBlockAll.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                // This cell lands in row 27, the last table row. The loop leaves _TableRow at 27,
                // and the rule calls below read that value.
                txtBlockAll.Text = string.Format("{0:F0}", drShadBala[10][iLoop - 1]);
                tableAll.Children.Add(txtBlockAll);
            }

            // The Border wraps the whole table and becomes the only child of the Viewbox, so its
            // outline scales together with the cells.
            Border b_ShdBala = new Border();
            // With BordersEnabled off the Border is still created and keeps the same place in the tree, just
            // without a line or rounding.
            if (BordersEnabled)
            {
                // All four sides get the same one-unit line in ThemeColor31.
                b_ShdBala.BorderThickness = new Thickness(1, 1, 1, 1);
                b_ShdBala.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                // BorderRadius sets the corner rounding. The line stays 1 unit thick whatever the scale,
                // before the Viewbox stretches it.
                b_ShdBala.CornerRadius = new CornerRadius(BorderRadius);
            }
            // iCellCol is the number of planet columns. The calls below pass iCellCol + 1, which
            // is 8, the full column count including the label column.
            int iCellCol = 7;
            // The arguments are 2 and _TableRow + 1, which is 28: the planet-name row and the
            // total number of rows in tableAll.
            AddVerticalRules(ref tableAll, 2, _TableRow + 1, iCellCol);
            // The two values, 1 and 2, match the second row covered by the title and the
            // planet-name row.
            int[] iIgnoreSignArr = new int[2];
            iIgnoreSignArr[0] = 1;
            iIgnoreSignArr[1] = 2;
            // This call gets the full column count of 8 and a starting value of 2, the index of
            // the planet-name row.
            AddRowRules(ref tableAll, iIgnoreSignArr, iCellCol + 1, 2);
            // The arguments 3 and _TableRow, which is 27, are the first and last data rows, with 8
            // columns. Because the data loop leaves _TableRow at the last row, adding rows to the
            // data block updates this range without further edits.
            AddRangeRowRules(ref tableAll, 3, iCellCol + 1, _TableRow);
           
            // The nesting is tableAll inside the Border, the Border inside the Viewbox, and the
            // Viewbox inside TitleTableN. This puts the outline in the Viewbox's scaling and the
            // margins outside it.
            b_ShdBala.Child = tableAll;
            ViwTableN.Child = b_ShdBala;

            // The Viewbox is attached to TitleTableN, and TitleTableN to Page, only after every
            // cell and rule exists. Page receives a new TitleTableN on each call, so repeated
            // builds stack up rather than replace each other.
            TitleTableN.Children.Add(ViwTableN);
            Page.Children.Add(TitleTableN);
        }
    }
}
