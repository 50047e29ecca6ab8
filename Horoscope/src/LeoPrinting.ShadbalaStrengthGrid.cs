/*
 * Lays out a 25-row by seven-column numeric table as a WPF grid, scaled to the page, and appends
 * it to the page panel. A single method does all the work. It sets the scale and font sizes from
 * the page size, fills one block of values through Astronomy.CallShadBalCalc and reads the rest
 * from GlobalFunction.ActiveSet.SHAD. It then writes the title, the planet names, the row labels
 * and the values column by column. The grid goes into a Viewbox, wrapped in a ruled Border when
 * BordersEnabled is true, and the Viewbox sits in a margin grid added to Page.Children.
 */
using DallaRa;
using System;
using System.Data;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.TextFormatting;
using System.Windows.Xps.Packaging;
using System.Windows.Xps;
using System.Windows.Controls.Primitives;
using System.Resources;
using System.Windows.Threading;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Builds the table for a page of width wth and height hgt and adds it to Page; nothing is
        /// returned. Each call adds another table, so calling it twice for one page leaves two
        /// tables on that page. The four margins reach only the outer grid's Margin.
        /// LanguageResources, PlanetNames2, Fonts and GlobalFunction.ActiveSet are all read without
        /// any check, so they must be ready before the call.
        /// </summary>
        private void BuildShadbalGrid(double lftmrg, double rghtmrg, double tpmrg, double btmrg, double wth, double hgt)
        {
            // Local copies of the left, right and bottom margin parameters; the top margin is used
            // directly from tpmrg.
            double lcl_pgelft = lftmrg, lcl_pgertmrg = rghtmrg, lcl_pgebtmrg = btmrg;

            // The shared BaseOffset field is put back to zero at the start of each table.
            BaseOffset = 0;

            SetScaleFactor(wth, hgt); // Determine Scale Factor for current Page

            // Both margins are computed after SetScaleFactor, as are the font sizes below that
            // read ScaleX and ScaleY, so these lines must stay after that call.
            double SclLftMrg = ScaleHorizontal(lcl_pgelft), SclTpMrg = ScaleVertical(tpmrg);

            // Determine the Actual Font Size based on Scale Factor
            double fcty = ScaleX; if (ScaleX > ScaleY) fcty = ScaleY;

            // fcty is the smaller of ScaleX and ScaleY, so text follows whichever factor is tighter.
            // The int cast truncates rather than rounds: with Padding 2 and fcty 0.9, (10 + 2) *
            // 0.9 = 10.8 gives size 10.
            SmallFontSize2 = (int)((BaseSize + Padding) * fcty);
            // Each size adds the same Padding to its own base before scaling, e.g. a
            // HeaderFontBase of 12, Padding 2 and fcty 1.25 give (int)17.5 = 17.
            HeaderFontSize = (int)((HeaderFontBase + Padding) * fcty);
            LabelFontSize = (int)((LabelBaseSize + Padding) * fcty);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * fcty);
            // CellFontSize is applied to all 175 value cells (25 rows times 7 planet columns).
            CellFontSize = (int)((ValueBaseSize + Padding) * fcty);

            // Creat a Grid and specify Page height and width
            Grid mygrid = new Grid();
            // The inner grid gets the scaled page size, and mygridTit below gets the same size, so
            // the Viewbox is filled from a table of matching proportions.
            mygrid.Width = wth * WidthScale;
            mygrid.Height = hgt * HeightScale;


            // The label column is 164 units wide and each planet column is 68, so the table is 164
            // + 7 × 68 = 640 units times ScaleX, e.g. 768 at ScaleX 1.2. There are eight columns in
            // all, and the title span and the rule calls below count on that.
            mygrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(164 * ScaleX) });
            mygrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(68 * ScaleX) });
            mygrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(68 * ScaleX) });
            mygrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(68 * ScaleX) });
            mygrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(68 * ScaleX) });
            mygrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(68 * ScaleX) });
            mygrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(68 * ScaleX) });
            mygrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(68 * ScaleX) });

            // txti is reused as a variable only; every block assigns a new TextBlock before adding
            // it, so no element is added to the grid twice.
            TextBlock txti;

            // iRow starts at -1 so the first increment lands on row 0; it always holds the index
            // of the last row written.
            int iRow = -1;

            // Row 0 holds no element of its own; the title placed later spans it together with row
            // 1.
            mygrid.RowDefinitions.Add(new RowDefinition());

            iRow += 1;

            // mygridTit is an outer one-cell grid that carries the page margins, while the table
            // itself sits in VwTit inside it.
            Grid mygridTit = new Grid();
            mygridTit.RowDefinitions.Add(new RowDefinition());
            mygridTit.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox VwTit = new Viewbox();

            // Only the left and top margins pass through ScaleHorizontal/ScaleVertical; the right and bottom
            // margins are used as given.
            mygridTit.Margin = new Thickness(SclLftMrg, SclTpMrg, lcl_pgertmrg, lcl_pgebtmrg);
            mygridTit.Width = wth * WidthScale;
            mygridTit.Height = hgt * HeightScale;
            mygridTit.HorizontalAlignment = HorizontalAlignment.Stretch;

            // Row 0, column 0 is the only cell that mygridTit defines.
            Grid.SetRow(VwTit, 0);
            Grid.SetColumn(VwTit, 0);

            // Left alignment keeps the Viewbox against the outer grid's left margin instead of
            // centring it.
            VwTit.HorizontalAlignment = HorizontalAlignment.Left;
            // Stretch.Fill scales width and height independently, so text can be stretched
            // unevenly when the box's shape differs from the table's.
            VwTit.Stretch = Stretch.Fill;

            // 3. Title Row
            double[][] PRNVALS = null;

            // A fresh Astronomy object is used only to fill PRNVALS. PRNVALS is indexed by planet
            // as i - 1, while the SHAD rows read from ActiveSet are indexed by i.
            Astronomy objps_t = new Astronomy();

            // The value loop reads PRNVALS rows 0 to 10 with entries 0 to 6, so the call must
            // leave at least 11 rows of seven values.
            objps_t.CallShadBalCalc(out PRNVALS);

            // Row 1 is added only so that the title can span rows 0 and 1.
            mygrid.RowDefinitions.Add(new RowDefinition());

            iRow += 1;

            txti = new TextBlock();
            txti.FontSize = TitleFontSize2;
            // The title uses font set 06 together with the TitleFontSize2 computed above.
            txti.FontFamily = Fonts.TextFamily06;
            txti.FontWeight = GetFontWeight(Fonts.TextStyle06);
            txti.FontStyle = GetFontStyle(Fonts.TextStyle06);
            txti.HorizontalAlignment = HorizontalAlignment.Center;
            txti.VerticalAlignment = VerticalAlignment.Center;

            // The title and the planet names use ThemeColor03, the labels ThemeColor05 and the
            // values ThemeColor10.
            txti.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

            // iRow is 1 here, so iRow - 1 = 0 and a span of 2 centre the title vertically across
            // rows 0 and 1.
            Grid.SetRow(txti, iRow - 1);
            Grid.SetRowSpan(txti, 2);
            Grid.SetColumn(txti, 0);
            // A span of eight columns centres the title over the full table width.
            Grid.SetColumnSpan(txti, 8);

            // Only the first segment of the expanded template is shown; any further segments are
            // dropped.
            txti.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("ShadbalOptNm"), ref LanguageResources)[0];

            mygrid.Children.Add(txti);

            // Create a Row for the Planets
            mygrid.RowDefinitions.Add(new RowDefinition());

            // iRow is now 2, the row that holds the planet names.
            iRow += 1;

            // The expanded list must have at least 26 entries: index 0 is not read here, and
            // entries 1 to 25 label the data rows.
            string[] lccnt = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnShadBalaStr"), ref LanguageResources);

            // HeaderTexts is a field, so the label list stays set after the method returns and is
            // replaced on each call.
            HeaderTexts = lccnt;

            // Columns 1 to 7 take PlanetNames2[1] to PlanetNames2[7]; column 0 of this row stays
            // blank above the labels, and PlanetNames2[0] is not read.
            for (int i = 1; i <= 7; i++)
            {
                txti = new TextBlock();
                txti.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

                txti.FontSize = HeaderFontSize;
                txti.FontFamily = Fonts.TextFamily08;
                txti.FontWeight = GetFontWeight(Fonts.TextStyle08);
                txti.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(txti, iRow);
                Grid.SetColumn(txti, i);
                txti.HorizontalAlignment = HorizontalAlignment.Right;
                // The right inset BorderPadRight is the same one used on every value cell, so each planet
                // name lines up with the numbers under it.
                txti.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txti.VerticalAlignment = VerticalAlignment.Center;
                txti.Text = PlanetNames2[i];

                mygrid.Children.Add(txti);
            }

            // 4. Print the SHAD Item under Column "0"
            for (int i = 0; i < 25; i++)
            {
                // Each pass adds one row, so labels go on rows 3 to 27 and iRow ends at 27; the
                // value loop writes to exactly these rows.
                mygrid.RowDefinitions.Add(new RowDefinition());
                iRow += 1;

                txti = new TextBlock();
                txti.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                txti.FontSize = LabelFontSize;
                txti.FontFamily = Fonts.TextFamily03;
                txti.FontWeight = GetFontWeight(Fonts.TextStyle03);
                txti.FontStyle = GetFontStyle(Fonts.TextStyle03);
                Grid.SetRow(txti, iRow);
                Grid.SetColumn(txti, 0);
                txti.HorizontalAlignment = HorizontalAlignment.Left;
                // Labels are left-aligned with a BorderPadLeft inset so they sit clear of the
                // table's left edge, while all values are right-aligned.
                txti.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                txti.VerticalAlignment = VerticalAlignment.Center;
                // Label i + 1 goes on row i + 3, e.g. i = 0 puts HeaderTexts[1] on row 3 and i =
                // 24 puts HeaderTexts[25] on row 27.
                txti.Text = HeaderTexts[i + 1];

                mygrid.Children.Add(txti);
            }

            // Values are written one planet column at a time; each pass walks down the same 25
            // rows that the labels use.
            for (int i = 1; i <= 7; i++)
            {
                // Resetting iRow is needed for every column: without it, column 2 would start at
                // row 28, past the last row definition, and the Grid would place those cells in
                // its last row.
                iRow = 3;

                #region "Dig & Ktr Bala"

                // Every value cell repeats the same brush, font and alignment setup, and only the
                // row and the source value differ, so a style change has to be made in all 25
                // blocks.
                txti = new TextBlock();
                txti.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txti.FontSize = CellFontSize;
                txti.FontFamily = Fonts.TextFamily25;
                // The family comes from TextFamily25 but the weight and style come from
                // TextStyle05, whereas the title, header and label cells use matching family and
                // style numbers.
                txti.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txti.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txti, iRow);
                Grid.SetColumn(txti, i);
                txti.HorizontalAlignment = HorizontalAlignment.Right;
                txti.VerticalAlignment = VerticalAlignment.Center;
                txti.Margin = new Thickness(0, 0, BorderPadRight, 0);
                // Row 3 shows SHAD[0][i], indexed directly by the planet number 1 to 7. {0:F0}
                // rounds to a whole number, e.g. 12.6 prints as 13.
                txti.Text = String.Format("{0:F0}", GlobalFunction.ActiveSet.SHAD[0][i]);

                mygrid.Children.Add(txti);

                // The order of the 25 blocks must match HeaderTexts[1] to HeaderTexts[25], since
                // only the running iRow ties each value to its label.
                iRow += 1;

                txti = new TextBlock();
                txti.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txti.FontSize = CellFontSize;
                txti.FontFamily = Fonts.TextFamily25;
                txti.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txti.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txti, iRow);
                Grid.SetColumn(txti, i);
                txti.HorizontalAlignment = HorizontalAlignment.Right;
                txti.VerticalAlignment = VerticalAlignment.Center;
                txti.Margin = new Thickness(0, 0, BorderPadRight, 0);

                // Row 4 shows SHAD[1] for this planet column.
                txti.Text = String.Format("{0:F0}", GlobalFunction.ActiveSet.SHAD[1][i]);

                mygrid.Children.Add(txti);

                iRow += 1;

                txti = new TextBlock();
                txti.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txti.FontSize = CellFontSize;
                txti.FontFamily = Fonts.TextFamily25;
                txti.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txti.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txti, iRow);
                Grid.SetColumn(txti, i);
                txti.HorizontalAlignment = HorizontalAlignment.Right;
                txti.VerticalAlignment = VerticalAlignment.Center;
                txti.Margin = new Thickness(0, 0, BorderPadRight, 0);
                // Rows 5 and 6 show SHAD[2] and SHAD[3].
                txti.Text = String.Format("{0:F0}", GlobalFunction.ActiveSet.SHAD[2][i]);

                mygrid.Children.Add(txti);

                iRow += 1;

                txti = new TextBlock();
                txti.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txti.FontSize = CellFontSize;
                txti.FontFamily = Fonts.TextFamily25;
                txti.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txti.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txti, iRow);
                Grid.SetColumn(txti, i);
                txti.HorizontalAlignment = HorizontalAlignment.Right;
                txti.VerticalAlignment = VerticalAlignment.Center;
                txti.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txti.Text = String.Format("{0:F0}", GlobalFunction.ActiveSet.SHAD[3][i]);

                mygrid.Children.Add(txti);

                iRow += 1;

                txti = new TextBlock();
                txti.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txti.FontSize = CellFontSize;
                txti.FontFamily = Fonts.TextFamily25;
                txti.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txti.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txti, iRow);
                Grid.SetColumn(txti, i);
                txti.HorizontalAlignment = HorizontalAlignment.Right;
                txti.VerticalAlignment = VerticalAlignment.Center;
                txti.Margin = new Thickness(0, 0, BorderPadRight, 0);
                // Row 7 shows SHAD[4]; the next two rows switch to PRNVALS and SHAD resumes at
                // index 6, so SHAD[5] does not appear in this table.
                txti.Text = String.Format("{0:F0}", GlobalFunction.ActiveSet.SHAD[4][i]);

                mygrid.Children.Add(txti);

                iRow += 1;

                txti = new TextBlock();
                txti.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txti.FontSize = CellFontSize;
                txti.FontFamily = Fonts.TextFamily25;
                txti.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txti.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txti, iRow);
                Grid.SetColumn(txti, i);
                txti.HorizontalAlignment = HorizontalAlignment.Right;
                txti.VerticalAlignment = VerticalAlignment.Center;
                txti.Margin = new Thickness(0, 0, BorderPadRight, 0);
                // Rows 8 and 9 show PRNVALS[0] and PRNVALS[1] at entry i - 1, e.g. planet column 1
                // reads PRNVALS[0][0].
                txti.Text = String.Format("{0:F0}", PRNVALS[0][i - 1]);

                mygrid.Children.Add(txti);

                iRow += 1;

                txti = new TextBlock();
                txti.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txti.FontSize = CellFontSize;
                txti.FontFamily = Fonts.TextFamily25;
                txti.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txti.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txti, iRow);
                Grid.SetColumn(txti, i);
                txti.HorizontalAlignment = HorizontalAlignment.Right;
                txti.VerticalAlignment = VerticalAlignment.Center;
                txti.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txti.Text = String.Format("{0:F0}", PRNVALS[1][i - 1]);

                mygrid.Children.Add(txti);

                iRow += 1;

                txti = new TextBlock();
                txti.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txti.FontSize = CellFontSize;
                txti.FontFamily = Fonts.TextFamily25;
                txti.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txti.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txti, iRow);
                Grid.SetColumn(txti, i);
                txti.HorizontalAlignment = HorizontalAlignment.Right;
                txti.VerticalAlignment = VerticalAlignment.Center;
                txti.Margin = new Thickness(0, 0, BorderPadRight, 0);
                // Rows 10 to 18 show SHAD[6] to SHAD[14] in order.
                txti.Text = String.Format("{0:F0}", GlobalFunction.ActiveSet.SHAD[6][i]);

                mygrid.Children.Add(txti);

                iRow += 1;

                txti = new TextBlock();
                txti.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txti.FontSize = CellFontSize;
                txti.FontFamily = Fonts.TextFamily25;
                txti.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txti.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txti, iRow);
                Grid.SetColumn(txti, i);
                txti.HorizontalAlignment = HorizontalAlignment.Right;
                txti.VerticalAlignment = VerticalAlignment.Center;
                txti.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txti.Text = String.Format("{0:F0}", GlobalFunction.ActiveSet.SHAD[7][i]);

                mygrid.Children.Add(txti);

                iRow += 1;

                txti = new TextBlock();
                txti.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txti.FontSize = CellFontSize;
                txti.FontFamily = Fonts.TextFamily25;
                txti.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txti.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txti, iRow);
                Grid.SetColumn(txti, i);
                txti.HorizontalAlignment = HorizontalAlignment.Right;
                txti.VerticalAlignment = VerticalAlignment.Center;
                txti.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txti.Text = String.Format("{0:F0}", GlobalFunction.ActiveSet.SHAD[8][i]);

                mygrid.Children.Add(txti);

                iRow += 1;

                txti = new TextBlock();
                txti.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txti.FontSize = CellFontSize;
                txti.FontFamily = Fonts.TextFamily25;
                txti.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txti.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txti, iRow);
                Grid.SetColumn(txti, i);
                txti.HorizontalAlignment = HorizontalAlignment.Right;
                txti.VerticalAlignment = VerticalAlignment.Center;
                txti.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txti.Text = String.Format("{0:F0}", GlobalFunction.ActiveSet.SHAD[9][i]);

                mygrid.Children.Add(txti);

                iRow += 1;

                txti = new TextBlock();
                txti.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txti.FontSize = CellFontSize;
                txti.FontFamily = Fonts.TextFamily25;
                txti.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txti.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txti, iRow);
                Grid.SetColumn(txti, i);
                txti.HorizontalAlignment = HorizontalAlignment.Right;
                txti.VerticalAlignment = VerticalAlignment.Center;
                txti.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txti.Text = String.Format("{0:F0}", GlobalFunction.ActiveSet.SHAD[10][i]);

                mygrid.Children.Add(txti);

                iRow += 1;

                txti = new TextBlock();
                txti.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txti.FontSize = CellFontSize;
                txti.FontFamily = Fonts.TextFamily25;
                txti.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txti.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txti, iRow);
                Grid.SetColumn(txti, i);
                txti.HorizontalAlignment = HorizontalAlignment.Right;
                txti.VerticalAlignment = VerticalAlignment.Center;
                txti.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txti.Text = String.Format("{0:F0}", GlobalFunction.ActiveSet.SHAD[11][i]);

                mygrid.Children.Add(txti);

                iRow += 1;

                txti = new TextBlock();
                txti.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txti.FontSize = CellFontSize;
                txti.FontFamily = Fonts.TextFamily25;
                txti.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txti.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txti, iRow);
                Grid.SetColumn(txti, i);
                txti.HorizontalAlignment = HorizontalAlignment.Right;
                txti.VerticalAlignment = VerticalAlignment.Center;
                txti.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txti.Text = String.Format("{0:F0}", GlobalFunction.ActiveSet.SHAD[12][i]);

                mygrid.Children.Add(txti);

                iRow += 1;

                txti = new TextBlock();
                txti.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txti.FontSize = CellFontSize;
                txti.FontFamily = Fonts.TextFamily25;
                txti.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txti.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txti, iRow);
                Grid.SetColumn(txti, i);
                txti.HorizontalAlignment = HorizontalAlignment.Right;
                txti.VerticalAlignment = VerticalAlignment.Center;
                txti.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txti.Text = String.Format("{0:F0}", GlobalFunction.ActiveSet.SHAD[13][i]);

                mygrid.Children.Add(txti);

                iRow += 1;

                txti = new TextBlock();
                txti.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txti.FontSize = CellFontSize;
                txti.FontFamily = Fonts.TextFamily25;
                txti.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txti.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txti, iRow);
                Grid.SetColumn(txti, i);
                txti.HorizontalAlignment = HorizontalAlignment.Right;
                txti.VerticalAlignment = VerticalAlignment.Center;
                txti.Margin = new Thickness(0, 0, BorderPadRight, 0);
                // SHAD[14] is the highest SHAD index read, so SHAD needs at least 15 rows, each
                // with entries up to index 7.
                txti.Text = String.Format("{0:F0}", GlobalFunction.ActiveSet.SHAD[14][i]);

                mygrid.Children.Add(txti);

                iRow += 1;

                txti = new TextBlock();
                txti.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txti.FontSize = CellFontSize;
                txti.FontFamily = Fonts.TextFamily25;
                txti.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txti.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txti, iRow);
                Grid.SetColumn(txti, i);
                txti.HorizontalAlignment = HorizontalAlignment.Right;
                txti.VerticalAlignment = VerticalAlignment.Center;
                txti.Margin = new Thickness(0, 0, BorderPadRight, 0);
                // Rows 19 to 27 show PRNVALS[2] to PRNVALS[10] in order.
                txti.Text = String.Format("{0:F0}", PRNVALS[2][i - 1]);

                mygrid.Children.Add(txti);

                iRow += 1;

                txti = new TextBlock();
                txti.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txti.FontSize = CellFontSize;
                txti.FontFamily = Fonts.TextFamily25;
                txti.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txti.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txti, iRow);
                Grid.SetColumn(txti, i);
                txti.HorizontalAlignment = HorizontalAlignment.Right;
                txti.VerticalAlignment = VerticalAlignment.Center;
                txti.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txti.Text = String.Format("{0:F0}", PRNVALS[3][i - 1]);

                mygrid.Children.Add(txti);

                iRow += 1;

                txti = new TextBlock();
                txti.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txti.FontSize = CellFontSize;
                txti.FontFamily = Fonts.TextFamily25;
                txti.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txti.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txti, iRow);
                Grid.SetColumn(txti, i);
                txti.HorizontalAlignment = HorizontalAlignment.Right;
                txti.VerticalAlignment = VerticalAlignment.Center;
                txti.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txti.Text = String.Format("{0:F0}", PRNVALS[4][i - 1]);

                mygrid.Children.Add(txti);

                iRow += 1;

                txti = new TextBlock();
                txti.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txti.FontSize = CellFontSize;
                txti.FontFamily = Fonts.TextFamily25;
                txti.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txti.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txti, iRow);
                Grid.SetColumn(txti, i);
                txti.HorizontalAlignment = HorizontalAlignment.Right;
                txti.VerticalAlignment = VerticalAlignment.Center;
                txti.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txti.Text = String.Format("{0:F0}", PRNVALS[5][i - 1]);

                mygrid.Children.Add(txti);

                iRow += 1;

                txti = new TextBlock();
                txti.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txti.FontSize = CellFontSize;
                txti.FontFamily = Fonts.TextFamily25;
                txti.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txti.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txti, iRow);
                Grid.SetColumn(txti, i);
                txti.HorizontalAlignment = HorizontalAlignment.Right;
                txti.VerticalAlignment = VerticalAlignment.Center;
                txti.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txti.Text = String.Format("{0:F0}", PRNVALS[6][i - 1]);

                mygrid.Children.Add(txti);

                iRow += 1;

                txti = new TextBlock();
                txti.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txti.FontSize = CellFontSize;
                txti.FontFamily = Fonts.TextFamily25;
                txti.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txti.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txti, iRow);
                Grid.SetColumn(txti, i);
                txti.HorizontalAlignment = HorizontalAlignment.Right;
                txti.VerticalAlignment = VerticalAlignment.Center;
                txti.Margin = new Thickness(0, 0, BorderPadRight, 0);
                // Row 24 uses one decimal place, e.g. 5.26 shows as 5.3, unlike the whole numbers
                // around it.
                txti.Text = String.Format("{0:F1}", PRNVALS[7][i - 1]);

                mygrid.Children.Add(txti);

                iRow += 1;

                txti = new TextBlock();
                txti.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txti.FontSize = CellFontSize;
                txti.FontFamily = Fonts.TextFamily25;
                txti.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txti.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txti, iRow);
                Grid.SetColumn(txti, i);
                txti.HorizontalAlignment = HorizontalAlignment.Right;
                txti.VerticalAlignment = VerticalAlignment.Center;
                txti.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txti.Text = String.Format("{0:F0}", PRNVALS[8][i - 1]);

                mygrid.Children.Add(txti);

                iRow += 1;

                txti = new TextBlock();
                txti.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txti.FontSize = CellFontSize;
                txti.FontFamily = Fonts.TextFamily25;
                txti.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txti.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txti, iRow);
                Grid.SetColumn(txti, i);
                txti.HorizontalAlignment = HorizontalAlignment.Right;
                txti.VerticalAlignment = VerticalAlignment.Center;
                txti.Margin = new Thickness(0, 0, BorderPadRight, 0);
                // Row 26 also shows one decimal place.
                txti.Text = String.Format("{0:F1}", PRNVALS[9][i - 1]);

                mygrid.Children.Add(txti);

                iRow += 1;

                txti = new TextBlock();
                txti.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txti.FontSize = CellFontSize;
                txti.FontFamily = Fonts.TextFamily25;
                txti.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txti.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txti, iRow);
                Grid.SetColumn(txti, i);
                txti.HorizontalAlignment = HorizontalAlignment.Right;
                txti.VerticalAlignment = VerticalAlignment.Center;
                txti.Margin = new Thickness(0, 0, BorderPadRight, 0);
                // This is the last cell of the column. iRow is not incremented after it, so it
                // stays at 27 after the loop, and the rule calls below rely on that value.
                txti.Text = String.Format("{0:F0}", PRNVALS[10][i - 1]);

                mygrid.Children.Add(txti);

                #endregion
            }

            #region "Create a Border and Print"

            // When BordersEnabled is false the table is printed without a border or ruling lines; only this
            // branch adds them.
            if (BordersEnabled == true)
            {
                // The Border wraps the whole table, so its 1-unit line and its rounded corners are
                // scaled by the Viewbox together with the contents.
                Border br = new Border();
                br.BorderThickness = new Thickness(1, 1, 1, 1);
                br.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                br.CornerRadius = new CornerRadius(BorderRadius);

                // Planets counts the value columns; Planets + 1 = 8 is the full column count,
                // including the label column, passed to the row rules.
                int Planets = 7;

                // iRow is 27 here, so iRow + 1 = 28 is the total row count (rows 0 to 27); the
                // first argument 2 is the planet-name row.
                AddVerticalRules(ref mygrid, 2, iRow + 1, Planets);

                // Row
                AddRowRules(ref mygrid, new int[] { 1, 2 }, Planets + 1, 2);

                // This call is given the data rows from 3 through iRow = 27 across 8 columns; the
                // call above is given rows 1 and 2 explicitly.
                AddRangeRowRules(ref mygrid, 3, Planets + 1, iRow);

                // The grid gets the Border as its parent and the Border goes into the Viewbox; a
                // WPF element can have only one parent, so the grid must not be placed anywhere
                // else first.
                br.Child = mygrid;
                VwTit.Child = br;
            }
            else
            {
                // Without borders, the bare grid goes straight into the Viewbox.
                VwTit.Child = mygrid;
            }

            // The Viewbox is the outer grid's only child and sits in its single row and column.
            mygridTit.Children.Add(VwTit);

            // Page.Children is appended to and never cleared here, so the table joins whatever is
            // already on the page.
            Page.Children.Add(mygridTit);

            #endregion
        }
    }
}
