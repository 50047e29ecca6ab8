/*
 * Builds one printable muhurta table as a tree of WPF elements and appends it to Page.
 * BuildPrintGrid chooses one of two layouts from CategoryIndex and subIndex: an eight-column time
 * table, or a thirteen-column table with tithi, rekha, lagna and planet fields. Both layouts get
 * the list of dates from muhurtaProcess. For each date they fetch its time rows, keep the row with
 * the highest score in column 2, and print that row's details plus a letter grade derived from the
 * score. The table grid is wrapped in a Border, then a stretching Viewbox, then a margin grid
 * sized from the page, so the fixed column proportions are scaled to fill the printable area.
 * GlobalFunction.ActiveSet holds activeSet while the tables are filled and is set back to null
 * after the page is added.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Drawing.Printing;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Lays out the table for a page of rWid by rHeight with the given margins and adds it to
        /// Page; it returns nothing and does nothing at all when IsDisabled is true. ScaleX,
        /// ScaleY, the font sizes and the name arrays are members read throughout the method.
        /// PreparePageScale runs before ScaleHorizontal, ScaleVertical, ScaleX and ScaleY are read,
        /// so keep that order when moving code.
        /// </summary>
        private void BuildPrintGrid(
            double leftMt,
            double rightMt,
            double topMt,
            double bottomMt,
            double rWid,
            double rHeight)
        {
            // Local copies of the margin parameters. Left and top are converted with
            // ScaleHorizontal and ScaleVertical further down, while right and bottom go into the
            // Thickness as given.
            double LeftMt = leftMt;
            double RightMargn = rightMt;
            double BottomMargn = bottomMt;
            // When IsDisabled is true the whole body is skipped: no grid is added to Page and
            // GlobalFunction.ActiveSet is left as it was.
            if (!IsDisabled)
            {
                // BaseOffset is reset to zero on every call, before the page scale is prepared for
                // this page size.
                BaseOffset = 0;
                PreparePageScale(rWid, rHeight);
                double LeftMargn = ScaleHorizontal(LeftMt);
                double TopMargn = ScaleVertical(topMt);

                // ScaleX is capped at ScaleY for font sizes only. Column widths
                // further down still use the uncapped ScaleX, so text stops growing while the
                // columns keep widening.
                double csiz = ScaleX;
                if (ScaleX > ScaleY)
                    csiz = ScaleY;
                // Each size is (base + Padding) times the capped scale, truncated by the int cast;
                // for example, a base plus padding of 10 with csiz 1.25 gives 12.5, stored as 12.
                // SmallFontSize2 is used for cells holding names, HeaderFontSize for every header
                // cell, and CellFontSize for numeric cells and grades.
                SmallFontSize2 = (int)((BaseSize + Padding) * csiz);
                HeaderFontSize = (int)((HeaderFontBase + Padding) * csiz);
                LabelFontSize = (int)((LabelFontBase + Padding) * csiz);
                CellFontSize = (int)((ValueBaseSize + Padding) * csiz);

                // gmd is the table itself. Its columns and rows are added below, and every cell is
                // placed with Grid.SetRow and Grid.SetColumn before it goes into gmd.Children.
                Grid gmd = new Grid();

                // The table gets the same nominal size as the page grid pgd. The Viewbox with
                // Stretch.Fill then scales it to pgd's area, so the column widths only set
                // proportions.
                gmd.Width = rWid * WidthScale;
                gmd.Height = rHeight * HeightScale;

                ColumnDefinition gmdclmn = new ColumnDefinition();
                TextBlock gmdtxt;

                // nRowCount is the index of the last row added. It starts at -1 and is incremented
                // right after each RowDefinition is added, so the first row is 0 and, after the
                // data loop, nRowCount + 1 equals the number of rows.
                int nRowCount = -1;

                // Placeholders only: whichever branch runs replaces pstk, pgd and pvb with fresh
                // instances before they are used. pgd and pvb are the outer page grid and Viewbox
                // that end up in Page.
                StackPanel pstk = new StackPanel();
                Grid pgd = new Grid();
                Viewbox pvb = new Viewbox();
                string cdest = "";

                // ej holds the best score found for the current date and gj the index of its row
                // in timeTable. gj is also the running column index while header cells are placed;
                // this works because it starts at 0 and is reset to 0 before each date's search.
                // nk is the last column index of the chosen layout, so nk + 1 is its column count.
                int ej = 0;
                byte gj = 0;
                int nk = 7;

                Border gbrd;

                // The thirteen-column layout is used only for CategoryIndex 1 with subIndex 4 and
                // for CategoryIndex 20 with subIndex 1. Every other combination gets the
                // eight-column time table built in this branch.
                if (!(CategoryIndex == 1 && subIndex == 4) && !(CategoryIndex == 20 && subIndex == 1))
                {
                    nk = 7;
                    // Eight equal columns of 80 * ScaleX. The Viewbox below stretches the
                    // table to fill the page grid, so these widths act as proportions, not final
                    // sizes.
                    gmdclmn = new ColumnDefinition(); gmdclmn.Width = new GridLength(80 * ScaleX); gmd.ColumnDefinitions.Add(gmdclmn);
                    gmdclmn = new ColumnDefinition(); gmdclmn.Width = new GridLength(80 * ScaleX); gmd.ColumnDefinitions.Add(gmdclmn);
                    gmdclmn = new ColumnDefinition(); gmdclmn.Width = new GridLength(80 * ScaleX); gmd.ColumnDefinitions.Add(gmdclmn);
                    gmdclmn = new ColumnDefinition(); gmdclmn.Width = new GridLength(80 * ScaleX); gmd.ColumnDefinitions.Add(gmdclmn);
                    gmdclmn = new ColumnDefinition(); gmdclmn.Width = new GridLength(80 * ScaleX); gmd.ColumnDefinitions.Add(gmdclmn);
                    gmdclmn = new ColumnDefinition(); gmdclmn.Width = new GridLength(80 * ScaleX); gmd.ColumnDefinitions.Add(gmdclmn);
                    gmdclmn = new ColumnDefinition(); gmdclmn.Width = new GridLength(80 * ScaleX); gmd.ColumnDefinitions.Add(gmdclmn);
                    gmdclmn = new ColumnDefinition(); gmdclmn.Width = new GridLength(80 * ScaleX); gmd.ColumnDefinitions.Add(gmdclmn);

                    // Row 0 of the table holds the first header line.
                    RowDefinition dota = new RowDefinition();
                    gmd.RowDefinitions.Add(dota);

                    // nRowCount becomes 0 here, matching the RowDefinition just added.
                    nRowCount++;

                    pstk = new StackPanel(); pstk.Orientation = Orientation.Vertical; pstk.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    pgd = new Grid(); dota = new RowDefinition(); pgd.RowDefinitions.Add(dota); ColumnDefinition colq = new ColumnDefinition(); pgd.ColumnDefinitions.Add(colq);
                    pvb = new Viewbox();

                    // The margins go on pgd, the outer grid, so the Viewbox inside it and the
                    // scaled table sit within them.
                    pgd.Margin = new Thickness(LeftMargn, TopMargn, RightMargn, BottomMargn);
                    pgd.Width = rWid * WidthScale;
                    pgd.Height = rHeight * HeightScale;

                    pgd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

                    // The Viewbox sits in pgd's single cell. Stretch.Fill scales width and height
                    // independently, so the table's aspect ratio is not kept, and text is
                    // stretched unevenly when the page and table proportions differ.
                    Grid.SetRow(pvb, 0);
                    Grid.SetColumn(pvb, 0);

                    pvb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

                    pvb.Stretch = System.Windows.Media.Stretch.Fill;

                    // activeSet is published through GlobalFunction.ActiveSet before CallFillDates
                    // and every CallFillTime call in this method, and it is cleared at the very
                    // end. The assignment therefore brackets all the muhurtaProcess calls made
                    // here.
                    GlobalFunction.ActiveSet = null;
                    GlobalFunction.ActiveSet = activeSet;

                    // dateTable supplies one table row per date. Column 0 is printed as the date
                    // text, and in this layout column 1 indexes DayNames. Its row count sets how
                    // many data rows the table gets.
                    dateTable = muhurtaProcess.CallFillDates(dateMode);

                    // The header strings come from one localized resource expanded into segments.
                    // This layout reads segments 0 to 10, so the resource must yield at least
                    // eleven entries. Latitudes is reused here as a plain header array.
                    Latitudes = GlobalState.ExpandTemplateSegments(LanguageManager.GetString("PrnMuTimesTopHead"), ref LanguageManager); // Time Table

                    // Seven header cells fill eight columns. Placement steps through gj, and when
                    // gj reaches 1 that cell spans columns 1 and 2 and gj skips ahead. Trace: i=0
                    // lands in column 0, i=1 in columns 1–2, and i=2 to 6 in columns 3 to 7.
                    for (int i = 0; i <= 6; i++)
                    {
                        gmdtxt = new TextBlock();

                        // Every header cell uses the header font, weight, style and
                        // PrimaryBrushColor. Body cells further down use the body style with
                        // ContentBrushColor.
                        gmdtxt.FontSize = HeaderFontSize;
                        gmdtxt.FontFamily = Fonts.HeaderFont;
                        gmdtxt.FontWeight = ToFontWeight(Fonts.HeaderStyle);
                        gmdtxt.FontStyle = ToFontStyle(Fonts.HeaderStyle);

                        // Each cell is given its own new SolidColorBrush built from the scheme
                        // colour.
                        gmdtxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);

                        Grid.SetRow(gmdtxt, nRowCount);
                        Grid.SetColumn(gmdtxt, gj);

                        if (gj == 1)
                        {
                            Grid.SetColumnSpan(gmdtxt, 2);
                            gj++;
                        }

                        gj++;

                        gmdtxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        gmdtxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        gmdtxt.Text = Latitudes[i];

                        gmd.Children.Add(gmdtxt);
                    }

                    // Row 1 is the second header line. Segment 7 sits under column 0, and segment
                    // 8 spans columns 1 and 2, the same span as the row-0 header above it.
                    RowDefinition row = new RowDefinition();
                    gmd.RowDefinitions.Add(row);

                    nRowCount++;

                    gmdtxt = new TextBlock();

                    gmdtxt.FontSize = HeaderFontSize;
                    gmdtxt.FontFamily = Fonts.HeaderFont;
                    gmdtxt.FontWeight = ToFontWeight(Fonts.HeaderStyle);
                    gmdtxt.FontStyle = ToFontStyle(Fonts.HeaderStyle);

                    gmdtxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);

                    Grid.SetRow(gmdtxt, nRowCount);
                    Grid.SetColumn(gmdtxt, 0);

                    gmdtxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    gmdtxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    gmdtxt.Text = Latitudes[7];

                    gmd.Children.Add(gmdtxt);

                    gmdtxt = new TextBlock();

                    gmdtxt.FontSize = HeaderFontSize;
                    gmdtxt.FontFamily = Fonts.HeaderFont;
                    gmdtxt.FontWeight = ToFontWeight(Fonts.HeaderStyle);
                    gmdtxt.FontStyle = ToFontStyle(Fonts.HeaderStyle);

                    gmdtxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);

                    Grid.SetRow(gmdtxt, nRowCount);
                    Grid.SetColumn(gmdtxt, 1);
                    Grid.SetColumnSpan(gmdtxt, 2);

                    gmdtxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    gmdtxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    gmdtxt.Text = Latitudes[8];

                    gmd.Children.Add(gmdtxt);

                    // Row 2 splits the two-column header into segments 9 and 10 at columns 1 and
                    // 2. Those sit above the two values taken from columns 0 and 1 of each date's
                    // best time row.
                    RowDefinition hste = new RowDefinition();
                    gmd.RowDefinitions.Add(hste);
                    nRowCount++;

                    gmdtxt = new TextBlock();

                    gmdtxt.FontSize = HeaderFontSize;
                    gmdtxt.FontFamily = Fonts.HeaderFont;
                    gmdtxt.FontWeight = ToFontWeight(Fonts.HeaderStyle);
                    gmdtxt.FontStyle = ToFontStyle(Fonts.HeaderStyle);

                    gmdtxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);

                    Grid.SetRow(gmdtxt, nRowCount);
                    Grid.SetColumn(gmdtxt, 1);

                    gmdtxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    gmdtxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    gmdtxt.Text = Latitudes[9];

                    gmd.Children.Add(gmdtxt);

                    gmdtxt = new TextBlock();

                    gmdtxt.FontSize = HeaderFontSize;
                    gmdtxt.FontFamily = Fonts.HeaderFont;
                    gmdtxt.FontWeight = ToFontWeight(Fonts.HeaderStyle);
                    gmdtxt.FontStyle = ToFontStyle(Fonts.HeaderStyle);

                    gmdtxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);

                    Grid.SetRow(gmdtxt, nRowCount);
                    Grid.SetColumn(gmdtxt, 2);

                    gmdtxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    gmdtxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    gmdtxt.Text = Latitudes[10];

                    gmd.Children.Add(gmdtxt);

                    // There is one data row per date, starting at row 3. With five dates the rows
                    // are 3 to 7, and nRowCount ends at 7.
                    for (int st = 0; st < dateTable.Rows.Count; st++)
                    {
                        RowDefinition hkda = new RowDefinition();
                        gmd.RowDefinitions.Add(hkda);
                        nRowCount++;

                        // cdest is a scratch string reused for each cell's text in turn.
                        cdest = dateTable.Rows[st][0].ToString();

                        gmdtxt = new TextBlock();

                        // Numeric cells such as the date use NumberFont at CellFontSize. Name
                        // cells such as the day and signs use TextFont at SmallFontSize2. Both use
                        // the body style.
                        gmdtxt.FontSize = CellFontSize;
                        gmdtxt.FontFamily = Fonts.NumberFont;
                        gmdtxt.FontWeight = ToFontWeight(Fonts.BodyStyle);
                        gmdtxt.FontStyle = ToFontStyle(Fonts.BodyStyle);

                        gmdtxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ContentBrushColor);

                        Grid.SetRow(gmdtxt, nRowCount);
                        Grid.SetColumn(gmdtxt, 0);

                        gmdtxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        gmdtxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        gmdtxt.Text = cdest;

                        gmd.Children.Add(gmdtxt);

                        bestTimeIndex = 0;
                        // CallFillTime returns the candidate rows for date st. Column 2 of each
                        // row is converted to an int score, columns 0 and 1 are printed as text,
                        // and column 3 indexes RasiNames.
                        timeTable = muhurtaProcess.CallFillTime(st, out timeBuffer, out timeIndexes);

                        gj = 0;
                        ej = 0;

                        // Picks the row with the highest score. The comparison is strict, so on a
                        // tie the earliest row wins. Because ej starts at 0, a row is chosen only
                        // if its score is positive; otherwise gj stays 0 and the first row is
                        // shown with a score of 0. Example: scores 30, 55, 55 give gj = 1 and ej =
                        // 55.
                        for (int k = 0; k < timeTable.Rows.Count; k++)
                        {
                            if (ej < Convert.ToInt32(timeTable.Rows[k][2]))
                            {
                                ej = Convert.ToInt32(timeTable.Rows[k][2]);
                                gj = (byte)k;
                            }
                        }

                        // SetRecForMuArr is given the chosen row index gj and returns the
                        // MuhurtaArray index read for the rasi and nakshatra columns below. It
                        // must therefore run after the best row has been chosen.
                        recordResult = muhurtaProcess.SetRecForMuArr(2, st, gj);

                        // Columns 1 and 2 show the best row's first two fields as text, in that
                        // order.
                        cdest = timeTable.Rows[gj][0].ToString();

                        gmdtxt = new TextBlock();

                        gmdtxt.FontSize = CellFontSize;
                        gmdtxt.FontFamily = Fonts.NumberFont;
                        gmdtxt.FontWeight = ToFontWeight(Fonts.BodyStyle);
                        gmdtxt.FontStyle = ToFontStyle(Fonts.BodyStyle);

                        gmdtxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ContentBrushColor);

                        Grid.SetRow(gmdtxt, nRowCount);
                        Grid.SetColumn(gmdtxt, 1);

                        gmdtxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        gmdtxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        gmdtxt.Text = cdest;

                        gmd.Children.Add(gmdtxt);

                        cdest = timeTable.Rows[gj][1].ToString();

                        gmdtxt = new TextBlock();

                        gmdtxt.FontSize = CellFontSize;
                        gmdtxt.FontFamily = Fonts.NumberFont;
                        gmdtxt.FontWeight = ToFontWeight(Fonts.BodyStyle);
                        gmdtxt.FontStyle = ToFontStyle(Fonts.BodyStyle);

                        gmdtxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ContentBrushColor);

                        Grid.SetRow(gmdtxt, nRowCount);
                        Grid.SetColumn(gmdtxt, 2);

                        gmdtxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        gmdtxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        gmdtxt.Text = cdest;

                        gmd.Children.Add(gmdtxt);

                        // Column 1 of dateTable is converted to an int and used as the index into
                        // DayNames, so it must lie within that array.
                        cdest = DayNames[Convert.ToInt32(dateTable.Rows[st][1])];

                        gmdtxt = new TextBlock();

                        // Day names are text, so they use TextFont at the smaller size rather than
                        // the number font.
                        gmdtxt.FontSize = SmallFontSize2;
                        gmdtxt.FontFamily = Fonts.TextFont;
                        gmdtxt.FontWeight = ToFontWeight(Fonts.BodyStyle);
                        gmdtxt.FontStyle = ToFontStyle(Fonts.BodyStyle);

                        gmdtxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ContentBrushColor);

                        Grid.SetRow(gmdtxt, nRowCount);
                        Grid.SetColumn(gmdtxt, 3);

                        gmdtxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        gmdtxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        gmdtxt.Text = cdest;

                        gmd.Children.Add(gmdtxt);

                        // Calculate Muhurta Rating

                        if (ej < 1) cdest = "D";
                        else if (ej < 20) cdest = "C-";
                        else if (ej < 30) cdest = "C";
                        else if (ej < 40) cdest = "C+";
                        else if (ej < 50) cdest = "B-";
                        else if (ej < 60) cdest = "B";
                        else if (ej < 70) cdest = "B+";
                        else if (ej < 80) cdest = "A-";
                        else if (ej < 90) cdest = "A";
                        else
                            cdest = "A+";

                        // cdest now holds the grade for the best score ej, in ten bands: below 1
                        // is D, 1 to 19 is C-, and then the grade steps up every ten points to A+
                        // at 90 and above. Example: ej = 45 falls in 40–49 and prints B-. ej = 0,
                        // the value left when no row scores above zero, prints D.
                        gmdtxt = new TextBlock();

                        gmdtxt.FontSize = CellFontSize;
                        gmdtxt.FontFamily = Fonts.NumberFont;
                        gmdtxt.FontWeight = ToFontWeight(Fonts.BodyStyle);
                        gmdtxt.FontStyle = ToFontStyle(Fonts.BodyStyle);

                        gmdtxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ContentBrushColor);

                        Grid.SetRow(gmdtxt, nRowCount);
                        Grid.SetColumn(gmdtxt, 4);

                        gmdtxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        gmdtxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        gmdtxt.Text = cdest;

                        gmd.Children.Add(gmdtxt);

                        gmdtxt = new TextBlock();

                        gmdtxt.FontSize = SmallFontSize2;
                        gmdtxt.FontFamily = Fonts.TextFont;
                        gmdtxt.FontWeight = ToFontWeight(Fonts.BodyStyle);
                        gmdtxt.FontStyle = ToFontStyle(Fonts.BodyStyle);

                        gmdtxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ContentBrushColor);

                        Grid.SetRow(gmdtxt, nRowCount);
                        Grid.SetColumn(gmdtxt, 5);

                        gmdtxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        gmdtxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        // Column 5 takes its sign index from column 3 of the best timeTable row.
                        // Column 6 below takes it from the MuhurtaArray record chosen by
                        // SetRecForMuArr.
                        gmdtxt.Text = RasiNames[Convert.ToInt32(timeTable.Rows[gj][3])];
                        gmd.Children.Add(gmdtxt);

                        gmdtxt = new TextBlock();

                        gmdtxt.FontSize = SmallFontSize2;
                        gmdtxt.FontFamily = Fonts.TextFont;
                        gmdtxt.FontWeight = ToFontWeight(Fonts.BodyStyle);
                        gmdtxt.FontStyle = ToFontStyle(Fonts.BodyStyle);

                        gmdtxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ContentBrushColor);

                        Grid.SetRow(gmdtxt, nRowCount);
                        Grid.SetColumn(gmdtxt, 6);

                        gmdtxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        gmdtxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        // Element 2 of the record's Rasi array is read here, and the same element
                        // 2 is read from Nakshatra below.
                        gmdtxt.Text = RasiNames[(int)muhurtaProcess.MuhurtaArray[recordResult].Rasi[2]];
                        gmd.Children.Add(gmdtxt);

                        // Nakshatra

                        gmdtxt = new TextBlock();

                        // Nakshatra names for this layout come from NakshatraNames3; the other
                        // layout uses NakshatraNames2.
                        gmdtxt.FontSize = SmallFontSize2;
                        gmdtxt.FontFamily = Fonts.TextFont;
                        gmdtxt.FontWeight = ToFontWeight(Fonts.BodyStyle);
                        gmdtxt.FontStyle = ToFontStyle(Fonts.BodyStyle);

                        gmdtxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ContentBrushColor);

                        Grid.SetRow(gmdtxt, nRowCount);
                        Grid.SetColumn(gmdtxt, 7);

                        gmdtxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        gmdtxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        gmdtxt.Text = NakshatraNames3[(int)muhurtaProcess.MuhurtaArray[recordResult].Nakshatra[2]];
                        gmd.Children.Add(gmdtxt);

                    }

                    // A Border is created whether or not ShowBorder is set. Without it the Border
                    // keeps WPF's default zero thickness and only wraps the table, so the code
                    // below handles both cases the same way.
                    gbrd = new Border();
                    if (ShowBorder)
                    {
                        gbrd.BorderThickness = new Thickness(1, 1, 1, 1);
                        gbrd.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.BorderBrushColor);
                        gbrd.CornerRadius = new CornerRadius(BorderRadius);
                    }

                    // With nk = 7, nk + 1 passes the eight-column count to the rule helpers. Rows
                    // 1 and 2 here are the second and third header lines. AddRangeRowRules starts
                    // at 3, the first data row, and runs to nRowCount, the last.
                    AddRowRules(ref gmd, new int[] { 1, 2 }, nk + 1, 2);
                    AddRangeRowRules(ref gmd, 3, nk + 1, nRowCount);
                    // nRowCount + 1 is the total row count. Columns 0 and 2 to 6 get rules
                    // starting at row 0. Column 1 is handled separately from row 2 (qqo), the
                    // first row where columns 1 and 2 hold separate cells instead of one spanning
                    // header. Column 7 is not listed in either call.
                    AddVerticalRulesAt(ref gmd, 0, new int[] { 0, 2, 3, 4, 5, 6 }, nRowCount + 1);
                    int qqo = 2; AddVerticalRulesAt(ref gmd, qqo, new int[] { 1 }, nRowCount + 1);

                    gbrd.Child = gmd;
                }
                else
                {
                    // ********************************************
                    //      Marriage Start From Here
                    // ********************************************

                    nk = 12;
                    // The thirteen widths total 640 times ScaleX, the same total as the other
                    // layout's eight columns of 80. After the Viewbox fills the page, the
                    // proportions decide each width; for example, the zero-based column 6 at 108
                    // takes about 17 percent of the table.
                    gmdclmn = new ColumnDefinition(); gmdclmn.Width = new GridLength(30 * ScaleX); gmd.ColumnDefinitions.Add(gmdclmn);
                    gmdclmn = new ColumnDefinition(); gmdclmn.Width = new GridLength(60 * ScaleX); gmd.ColumnDefinitions.Add(gmdclmn);
                    gmdclmn = new ColumnDefinition(); gmdclmn.Width = new GridLength(55 * ScaleX); gmd.ColumnDefinitions.Add(gmdclmn);
                    gmdclmn = new ColumnDefinition(); gmdclmn.Width = new GridLength(35 * ScaleX); gmd.ColumnDefinitions.Add(gmdclmn);
                    gmdclmn = new ColumnDefinition(); gmdclmn.Width = new GridLength(35 * ScaleX); gmd.ColumnDefinitions.Add(gmdclmn);
                    gmdclmn = new ColumnDefinition(); gmdclmn.Width = new GridLength(40 * ScaleX); gmd.ColumnDefinitions.Add(gmdclmn);   // 6
                    gmdclmn = new ColumnDefinition(); gmdclmn.Width = new GridLength(108.0 * ScaleX); gmd.ColumnDefinitions.Add(gmdclmn); // 7
                    gmdclmn = new ColumnDefinition(); gmdclmn.Width = new GridLength(41 * ScaleX); gmd.ColumnDefinitions.Add(gmdclmn);
                    gmdclmn = new ColumnDefinition(); gmdclmn.Width = new GridLength(40 * ScaleX); gmd.ColumnDefinitions.Add(gmdclmn);
                    gmdclmn = new ColumnDefinition(); gmdclmn.Width = new GridLength(40 * ScaleX); gmd.ColumnDefinitions.Add(gmdclmn);
                    gmdclmn = new ColumnDefinition(); gmdclmn.Width = new GridLength(40 * ScaleX); gmd.ColumnDefinitions.Add(gmdclmn);
                    gmdclmn = new ColumnDefinition(); gmdclmn.Width = new GridLength(30 * ScaleX); gmd.ColumnDefinitions.Add(gmdclmn);
                    gmdclmn = new ColumnDefinition(); gmdclmn.Width = new GridLength(86 * ScaleX); gmd.ColumnDefinitions.Add(gmdclmn); // 13

                    // Row 0 of this layout holds the main header line.
                    RowDefinition dotb = new RowDefinition();
                    gmd.RowDefinitions.Add(dotb);

                    nRowCount++;

                    pstk = new StackPanel(); pstk.Orientation = Orientation.Vertical; pstk.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    pgd = new Grid(); dotb = new RowDefinition(); pgd.RowDefinitions.Add(dotb); ColumnDefinition clmn = new ColumnDefinition(); pgd.ColumnDefinitions.Add(clmn);
                    pvb = new Viewbox();

                    pgd.Margin = new Thickness(LeftMargn, TopMargn, RightMargn, BottomMargn);
                    pgd.Width = rWid * WidthScale;
                    pgd.Height = rHeight * HeightScale;

                    pgd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

                    Grid.SetRow(pvb, 0);
                    Grid.SetColumn(pvb, 0);

                    pvb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

                    pvb.Stretch = System.Windows.Media.Stretch.Fill;

                    GlobalFunction.ActiveSet = null;
                    GlobalFunction.ActiveSet = activeSet;
                    dateTable = muhurtaProcess.CallFillDates(dateMode);

                    // The seventeen headers are assembled from several localized resources, each
                    // expanded into segments and read at a fixed index, so every resource must
                    // yield enough segments for its index. Entry 2 joins two resources with
                    // Separator. Entries 0 to 11 go in row 0 and entries 12 to 16 go in row 1.
                    string[] heads = new string[17];
                    heads[0] = GlobalState.ExpandTemplateSegments(LanguageManager.GetString("Day1"), ref LanguageManager)[0];             // 0
                    heads[1] = GlobalState.ExpandTemplateSegments(LanguageManager.GetString("Date1"), ref LanguageManager)[0];
                    heads[2] = GlobalState.ExpandTemplateSegments(LanguageManager.GetString("Tithi"), ref LanguageManager)[0] + Separator + GlobalState.ExpandTemplateSegments(LanguageManager.GetString("Mah"), ref LanguageManager)[0];
                    heads[3] = GlobalState.ExpandTemplateSegments(LanguageManager.GetString("TevaCommonStr"), ref LanguageManager)[7];  // 3
                    heads[4] = GlobalState.ExpandTemplateSegments(LanguageManager.GetString("tPlanetDegree"), ref LanguageManager)[5];  // 4
                    heads[5] = GlobalState.ExpandTemplateSegments(LanguageManager.GetString("MuhuratTableHeader"), ref LanguageManager)[6];  // 5
                    heads[6] = GlobalState.ExpandTemplateSegments(LanguageManager.GetString("MuhuratLagnaTithiNm"), ref LanguageManager)[7];     // 6
                    heads[7] = GlobalState.ExpandTemplateSegments(LanguageManager.GetString("MuhuratTableHeader"), ref LanguageManager)[7]; // 7
                    heads[8] = GlobalState.ExpandTemplateSegments(LanguageManager.GetString("PrnMuTimesTopHead"), ref LanguageManager)[8];  // 8
                    heads[9] = GlobalState.ExpandTemplateSegments(LanguageManager.GetString("PrnMuMarriageTopHead"), ref LanguageManager)[0]; // 9
                    heads[10] = GlobalState.ExpandTemplateSegments(LanguageManager.GetString("MuhuratLagnaTithiNm"), ref LanguageManager)[9];    // 10
                    heads[11] = GlobalState.ExpandTemplateSegments(LanguageManager.GetString("PrnMuMarriageTopHead"), ref LanguageManager)[1]; // 11
                    heads[12] = GlobalState.ExpandTemplateSegments(LanguageManager.GetString("Paksha"), ref LanguageManager)[0];    // 12
                    heads[13] = GlobalState.ExpandTemplateSegments(LanguageManager.GetString("PrnMuTimesTopHead"), ref LanguageManager)[9];  // 13
                    heads[14] = GlobalState.ExpandTemplateSegments(LanguageManager.GetString("PrnMuTimesTopHead"), ref LanguageManager)[10];  // 14
                    heads[15] = GlobalState.ExpandTemplateSegments(LanguageManager.GetString("PrnMuMarriageTopHead"), ref LanguageManager)[2]; // 15
                    heads[16] = GlobalState.ExpandTemplateSegments(LanguageManager.GetString("tHouseSignificators"), ref LanguageManager)[1]; // 16
                    // Latitudes is pointed at this array so the placement code reads headers the
                    // same way as the other layout.
                    Latitudes = heads;

                    // Twelve header cells cover thirteen columns. gj walks columns 0 to 7, the
                    // cell that lands at column 8 spans columns 8 and 9, and the last three go to
                    // columns 10, 11 and 12. Trace: i = 8 sits at 8–9, i = 9 at 10, and i = 11 at
                    // 12.
                    for (byte i = 0; i < 12; i++)
                    {
                        gmdtxt = new TextBlock();

                        gmdtxt.FontSize = HeaderFontSize;
                        gmdtxt.FontFamily = Fonts.HeaderFont;
                        gmdtxt.FontWeight = ToFontWeight(Fonts.HeaderStyle);
                        gmdtxt.FontStyle = ToFontStyle(Fonts.HeaderStyle);

                        gmdtxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);

                        Grid.SetRow(gmdtxt, nRowCount);
                        Grid.SetColumn(gmdtxt, gj);

                        if (gj == 8)
                        {
                            Grid.SetColumnSpan(gmdtxt, 2);
                            gj++;
                        }

                        gj++;

                        gmdtxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        gmdtxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        gmdtxt.Text = Latitudes[i];

                        gmd.Children.Add(gmdtxt);
                    }

                    // Row 1 places headers 12 to 16 under columns 2, 8, 9, 10 and 12. It splits
                    // the two-column header of row 0 into separate headers for columns 8 and 9;
                    // the other columns have no second header line.
                    RowDefinition rowz = new RowDefinition();
                    gmd.RowDefinitions.Add(rowz);

                    nRowCount++;

                    gmdtxt = new TextBlock();

                    gmdtxt.FontSize = HeaderFontSize;
                    gmdtxt.FontFamily = Fonts.HeaderFont;
                    gmdtxt.FontWeight = ToFontWeight(Fonts.HeaderStyle);
                    gmdtxt.FontStyle = ToFontStyle(Fonts.HeaderStyle);

                    gmdtxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);

                    Grid.SetRow(gmdtxt, nRowCount);
                    Grid.SetColumn(gmdtxt, 2);

                    gmdtxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    gmdtxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    gmdtxt.Text = Latitudes[12];

                    gmd.Children.Add(gmdtxt);

                    gmdtxt = new TextBlock();

                    gmdtxt.FontSize = HeaderFontSize;
                    gmdtxt.FontFamily = Fonts.HeaderFont;
                    gmdtxt.FontWeight = ToFontWeight(Fonts.HeaderStyle);
                    gmdtxt.FontStyle = ToFontStyle(Fonts.HeaderStyle);

                    gmdtxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);

                    Grid.SetRow(gmdtxt, nRowCount);
                    Grid.SetColumn(gmdtxt, 8);

                    gmdtxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    gmdtxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    gmdtxt.Text = Latitudes[13];

                    gmd.Children.Add(gmdtxt);

                    gmdtxt = new TextBlock();

                    gmdtxt.FontSize = HeaderFontSize;
                    gmdtxt.FontFamily = Fonts.HeaderFont;
                    gmdtxt.FontWeight = ToFontWeight(Fonts.HeaderStyle);
                    gmdtxt.FontStyle = ToFontStyle(Fonts.HeaderStyle);

                    gmdtxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);

                    Grid.SetRow(gmdtxt, nRowCount);
                    Grid.SetColumn(gmdtxt, 9);

                    gmdtxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    gmdtxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    gmdtxt.Text = Latitudes[14];

                    gmd.Children.Add(gmdtxt);

                    gmdtxt = new TextBlock();

                    gmdtxt.FontSize = HeaderFontSize;
                    gmdtxt.FontFamily = Fonts.HeaderFont;
                    gmdtxt.FontWeight = ToFontWeight(Fonts.HeaderStyle);
                    gmdtxt.FontStyle = ToFontStyle(Fonts.HeaderStyle);

                    gmdtxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);

                    Grid.SetRow(gmdtxt, nRowCount);
                    Grid.SetColumn(gmdtxt, 10);

                    gmdtxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    gmdtxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    gmdtxt.Text = Latitudes[15];

                    gmd.Children.Add(gmdtxt);

                    gmdtxt = new TextBlock();

                    gmdtxt.FontSize = HeaderFontSize;
                    gmdtxt.FontFamily = Fonts.HeaderFont;
                    gmdtxt.FontWeight = ToFontWeight(Fonts.HeaderStyle);
                    gmdtxt.FontStyle = ToFontStyle(Fonts.HeaderStyle);

                    gmdtxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);

                    Grid.SetRow(gmdtxt, nRowCount);
                    Grid.SetColumn(gmdtxt, 12);

                    gmdtxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    gmdtxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    gmdtxt.Text = Latitudes[16];

                    gmd.Children.Add(gmdtxt);

                    // Get Paksha Names

                    string paksha = "";
                    // damb and pamb are localized name lists used to choose each date's paksha
                    // text. Indexes 14 and 15 of damb and 0 and 1 of pamb are read below, so both
                    // lists must be long enough.
                    string[] damb = GlobalState.ExpandTemplateSegments(LanguageManager.GetString("PanchKaranTithiNm3"), ref LanguageManager);

                    string[] pamb = GlobalState.ExpandTemplateSegments(LanguageManager.GetString("TablesPakshaNm"), ref LanguageManager);

                    // hoghar and jej are created once and reused. hoghar is replaced by each
                    // date's VivArr, and jej is overwritten by each NumToTmType call before
                    // TimeToStr reads it.
                    _VivahArray hoghar = new _VivahArray();

                    TmType jej = new TmType();

                    // There is one data row per date, starting at row 2 because this layout has
                    // two header lines.
                    for (int i = 0; i < dateTable.Rows.Count; i++)
                    {
                        RowDefinition rowj = new RowDefinition();
                        gmd.RowDefinitions.Add(rowj);
                        nRowCount++;

                        bestTimeIndex = 0;

                        timeTable = muhurtaProcess.CallFillTime(i, out timeBuffer, out timeIndexes);

                        gj = 0;
                        ej = 0;

                        // Same best-row search as the other layout: the highest positive score in
                        // column 2 wins, ties keep the earliest row, and index 0 is used when
                        // nothing scores above zero.
                        for (int k = 0; k < timeTable.Rows.Count; k++)
                        {
                            if (ej < Convert.ToInt32(timeTable.Rows[k][2]))
                            {
                                ej = Convert.ToInt32(timeTable.Rows[k][2]);
                                gj = (byte)k;
                            }
                        }
                        // Here the chosen index is also stored in bestTimeIndex, which is what
                        // ShowTimesKundli and SetRecForMuArr receive.
                        bestTimeIndex = gj;

                        // ShowTimesKundli takes the chosen index and returns CurrentIndex, the
                        // muhurtaProcess.Alf entry that every column of this row reads. It must
                        // run before any Alf lookup, so keep the search, this call and the lookups
                        // in this order.
                        muhurtaProcess.ShowTimesKundli(kundliMode, bestTimeIndex, out kundliBuffer, out CurrentIndex);

                        recordResult = muhurtaProcess.SetRecForMuArr(2, i, bestTimeIndex);

                        // The weekday here comes from the Alf entry's Vaar field rather than from
                        // dateTable. It is left-aligned with a CellMargin inset, like the rekha
                        // column.
                        cdest = WeekdayNames[(int)muhurtaProcess.Alf[CurrentIndex].MuArr.Vaar];

                        gmdtxt = new TextBlock();

                        gmdtxt.FontSize = SmallFontSize2;
                        gmdtxt.FontFamily = Fonts.TextFont;
                        gmdtxt.FontWeight = ToFontWeight(Fonts.BodyStyle);
                        gmdtxt.FontStyle = ToFontStyle(Fonts.BodyStyle);

                        gmdtxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ContentBrushColor);

                        Grid.SetRow(gmdtxt, nRowCount);
                        Grid.SetColumn(gmdtxt, 0);

                        gmdtxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        gmdtxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                        // CellMargin gives left-aligned text a left inset inside its cell.
                        gmdtxt.Margin = new Thickness(CellMargin, 0, 0, 0);

                        gmdtxt.Text = cdest;

                        gmd.Children.Add(gmdtxt);

                        // Column 1 is the date text from column 0 of dateTable, as in the other
                        // layout.
                        cdest = dateTable.Rows[i][0].ToString();

                        gmdtxt = new TextBlock();

                        gmdtxt.FontSize = CellFontSize;
                        gmdtxt.FontFamily = Fonts.NumberFont;
                        gmdtxt.FontWeight = ToFontWeight(Fonts.BodyStyle);
                        gmdtxt.FontStyle = ToFontStyle(Fonts.BodyStyle);

                        gmdtxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ContentBrushColor);

                        Grid.SetRow(gmdtxt, nRowCount);
                        Grid.SetColumn(gmdtxt, 1);

                        gmdtxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        gmdtxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        gmdtxt.Text = cdest;

                        gmd.Children.Add(gmdtxt);

                        // Paksha text by Tithi: above 15 and equal to 30 gives damb[15]; above 15
                        // otherwise gives pamb[1]; exactly 15 gives damb[14]; below 15 gives
                        // pamb[0]. For example, Tithi 20 prints pamb[1], Tithi 15 prints damb[14]
                        // and Tithi 7 prints pamb[0].
                        if (muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi > 15)
                        {
                            if (muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi == 30)
                                paksha = damb[15];
                            else
                                paksha = pamb[1];
                        }
                        else if (muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi == 15)
                        {
                            paksha = damb[14];
                        }
                        else
                        {
                            paksha = pamb[0];
                        }

                        Inline infy;

                        // The tithi cell is built from four Runs instead of one Text so that
                        // numbers use NumberFont at CellFontSize and words use TextFont at
                        // SmallFontSize2; the TextBlock itself gets no font settings. The first
                        // run is FloorRemainderFloat of Tithi and 15, followed by a dash.
                        cdest = CalculationHelpers.FloorRemainderFloat(muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi, 15f).ToString() + "-";

                        gmdtxt = new TextBlock();

                        Grid.SetRow(gmdtxt, nRowCount);
                        Grid.SetColumn(gmdtxt, 2);

                        gmdtxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        gmdtxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                        infy = new Run();
                        ((Run)infy).FontFamily = Fonts.NumberFont;
                        ((Run)infy).Text = cdest;
                        ((Run)infy).FontSize = CellFontSize;
                        ((Run)infy).FontWeight = ToFontWeight(Fonts.BodyStyle);
                        ((Run)infy).FontStyle = ToFontStyle(Fonts.BodyStyle);

                        ((Run)infy).Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ContentBrushColor);
                        gmdtxt.Inlines.Add(infy);

                        // The month index is Mah when Tithi is 15 or less. When Tithi is above 15
                        // it is FloorRemainderFloat of Mah + 1 and 12, cast to int, so the later
                        // half of the tithi range reads a shifted entry of SignNames3.
                        if (muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi > 15)
                        {
                            cdest = SignNames3[(int)CalculationHelpers.FloorRemainderFloat(muhurtaProcess.Alf[CurrentIndex].MuArr.Mah + 1, 12f)];
                        }
                        else
                        {
                            cdest = SignNames3[(int)muhurtaProcess.Alf[CurrentIndex].MuArr.Mah];
                        }

                        infy = new Run();
                        ((Run)infy).FontSize = SmallFontSize2;
                        ((Run)infy).FontFamily = Fonts.TextFont;
                        ((Run)infy).FontWeight = ToFontWeight(Fonts.BodyStyle);
                        ((Run)infy).FontStyle = ToFontStyle(Fonts.BodyStyle);

                        ((Run)infy).Text = cdest;

                        ((Run)infy).Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ContentBrushColor);
                        gmdtxt.Inlines.Add(infy);

                        // A dash in the number font separates the month name from the paksha text.
                        infy = new Run();
                        ((Run)infy).FontFamily = Fonts.NumberFont;
                        ((Run)infy).Text = "-";
                        ((Run)infy).FontSize = CellFontSize;
                        ((Run)infy).FontWeight = ToFontWeight(Fonts.BodyStyle);
                        ((Run)infy).FontStyle = ToFontStyle(Fonts.BodyStyle);

                        ((Run)infy).Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ContentBrushColor);
                        gmdtxt.Inlines.Add(infy);

                        infy = new Run();
                        ((Run)infy).FontSize = SmallFontSize2;
                        ((Run)infy).FontFamily = Fonts.TextFont;
                        ((Run)infy).FontWeight = ToFontWeight(Fonts.BodyStyle);
                        ((Run)infy).FontStyle = ToFontStyle(Fonts.BodyStyle);

                        ((Run)infy).Text = paksha;

                        ((Run)infy).Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ContentBrushColor);
                        gmdtxt.Inlines.Add(infy);

                        // The runs read in order: number and dash, month name, dash, paksha.
                        gmd.Children.Add(gmdtxt);

                        // Rasi

                        cdest = SignNames[(int)muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2]];

                        // The sign comes from element 2 of the Alf entry's MuArr.Rasi, printed
                        // through SignNames. The nakshatra below likewise reads element 2, through
                        // NakshatraNames2.
                        gmdtxt = new TextBlock();

                        gmdtxt.FontSize = SmallFontSize2;
                        gmdtxt.FontFamily = Fonts.TextFont;
                        gmdtxt.FontWeight = ToFontWeight(Fonts.BodyStyle);
                        gmdtxt.FontStyle = ToFontStyle(Fonts.BodyStyle);

                        gmdtxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ContentBrushColor);

                        Grid.SetRow(gmdtxt, nRowCount);
                        Grid.SetColumn(gmdtxt, 3);

                        gmdtxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        gmdtxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        gmdtxt.Text = cdest;
                        gmd.Children.Add(gmdtxt);
                        // Nakshatra

                        cdest = NakshatraNames2[(int)muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2]];

                        gmdtxt = new TextBlock();

                        gmdtxt.FontSize = SmallFontSize2;
                        gmdtxt.FontFamily = Fonts.TextFont;
                        gmdtxt.FontWeight = ToFontWeight(Fonts.BodyStyle);
                        gmdtxt.FontStyle = ToFontStyle(Fonts.BodyStyle);

                        gmdtxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ContentBrushColor);

                        Grid.SetRow(gmdtxt, nRowCount);
                        Grid.SetColumn(gmdtxt, 4);

                        gmdtxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        gmdtxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        gmdtxt.Text = cdest;
                        gmd.Children.Add(gmdtxt);

                        // Calculate Muhurta Rating

                        if (ej < 1) cdest = "D";
                        else if (ej < 20) cdest = "C-";
                        else if (ej < 30) cdest = "C";
                        else if (ej < 40) cdest = "C+";
                        else if (ej < 50) cdest = "B-";
                        else if (ej < 60) cdest = "B";
                        else if (ej < 70) cdest = "B+";
                        else if (ej < 80) cdest = "A-";
                        else if (ej < 90) cdest = "A";
                        else
                            cdest = "A+";

                        // This is the same ten-band grade as in the other layout, computed from
                        // this date's best score ej.
                        gmdtxt = new TextBlock();

                        gmdtxt.FontSize = CellFontSize;
                        gmdtxt.FontFamily = Fonts.NumberFont;
                        gmdtxt.FontWeight = ToFontWeight(Fonts.BodyStyle);
                        gmdtxt.FontStyle = ToFontStyle(Fonts.BodyStyle);

                        gmdtxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ContentBrushColor);

                        Grid.SetRow(gmdtxt, nRowCount);
                        Grid.SetColumn(gmdtxt, 5);

                        gmdtxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        gmdtxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        gmdtxt.Text = cdest;
                        gmd.Children.Add(gmdtxt);

                        // The current Alf entry's VivArr is passed to BuildRekhaInlines, which
                        // receives the TextBlock by ref before it is added to the grid. No fonts
                        // are set on this cell here, unlike the other cells.
                        hoghar = muhurtaProcess.Alf[CurrentIndex].VivArr;

                        gmdtxt = new TextBlock();
                        Grid.SetRow(gmdtxt, nRowCount);
                        Grid.SetColumn(gmdtxt, 6);

                        gmdtxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        gmdtxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                        gmdtxt.Margin = new Thickness(CellMargin, 0, 0, 0);

                        BuildRekhaInlines(hoghar, ref gmdtxt);
                        gmd.Children.Add(gmdtxt);

                        // Lagna

                        gmdtxt = new TextBlock();

                        gmdtxt.FontSize = SmallFontSize2;
                        gmdtxt.FontFamily = Fonts.TextFont;
                        gmdtxt.FontWeight = ToFontWeight(Fonts.BodyStyle);
                        gmdtxt.FontStyle = ToFontStyle(Fonts.BodyStyle);

                        gmdtxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ContentBrushColor);

                        Grid.SetRow(gmdtxt, nRowCount);
                        Grid.SetColumn(gmdtxt, 7);

                        gmdtxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        gmdtxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        // The Lagna of the current Alf entry is used as the index into SignNames.
                        gmdtxt.Text = SignNames[(int)muhurtaProcess.Alf[CurrentIndex].Lagna];
                        gmd.Children.Add(gmdtxt);

                        // Columns 8 and 9 are both formatted through jej. The first takes the
                        // ToTime of the Alf entry just before CurrentIndex, and the second takes
                        // the ToTime of CurrentIndex itself, so the two cells read neighbouring
                        // entries. They sit under the row-0 header that spans columns 8 and 9.
                        jej.NumToTmType(muhurtaProcess.Alf[CurrentIndex - 1].ToTime);

                        cdest = jej.TimeToStr();

                        gmdtxt = new TextBlock();

                        gmdtxt.FontSize = CellFontSize;
                        gmdtxt.FontFamily = Fonts.NumberFont;
                        gmdtxt.FontWeight = ToFontWeight(Fonts.BodyStyle);
                        gmdtxt.FontStyle = ToFontStyle(Fonts.BodyStyle);

                        gmdtxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ContentBrushColor);

                        Grid.SetRow(gmdtxt, nRowCount);
                        Grid.SetColumn(gmdtxt, 8);

                        gmdtxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        gmdtxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        gmdtxt.Text = cdest;
                        gmd.Children.Add(gmdtxt);

                        jej.NumToTmType(muhurtaProcess.Alf[CurrentIndex].ToTime);

                        cdest = jej.TimeToStr();

                        gmdtxt = new TextBlock();

                        gmdtxt.FontSize = CellFontSize;
                        gmdtxt.FontFamily = Fonts.NumberFont;
                        gmdtxt.FontWeight = ToFontWeight(Fonts.BodyStyle);
                        gmdtxt.FontStyle = ToFontStyle(Fonts.BodyStyle);

                        gmdtxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ContentBrushColor);

                        Grid.SetRow(gmdtxt, nRowCount);
                        Grid.SetColumn(gmdtxt, 9);

                        gmdtxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        gmdtxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        gmdtxt.Text = cdest;
                        gmd.Children.Add(gmdtxt);

                        gmdtxt = new TextBlock();

                        gmdtxt.FontSize = CellFontSize;
                        gmdtxt.FontFamily = Fonts.NumberFont;
                        gmdtxt.FontWeight = ToFontWeight(Fonts.BodyStyle);
                        gmdtxt.FontStyle = ToFontStyle(Fonts.BodyStyle);

                        gmdtxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ContentBrushColor);

                        Grid.SetRow(gmdtxt, nRowCount);
                        Grid.SetColumn(gmdtxt, 10);

                        gmdtxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        gmdtxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        // IshtaGrahNo and Vimshopakbala are printed with their default ToString
                        // formatting, in the number font.
                        gmdtxt.Text = muhurtaProcess.Alf[CurrentIndex].IshtaGrahNo.ToString();
                        gmd.Children.Add(gmdtxt);

                        gmdtxt = new TextBlock();

                        gmdtxt.FontSize = CellFontSize;
                        gmdtxt.FontFamily = Fonts.NumberFont;
                        gmdtxt.FontWeight = ToFontWeight(Fonts.BodyStyle);
                        gmdtxt.FontStyle = ToFontStyle(Fonts.BodyStyle);

                        gmdtxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ContentBrushColor);

                        Grid.SetRow(gmdtxt, nRowCount);
                        Grid.SetColumn(gmdtxt, 11);

                        gmdtxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        gmdtxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        gmdtxt.Text = muhurtaProcess.Alf[CurrentIndex].Vimshopakbala.ToString();
                        gmd.Children.Add(gmdtxt);

                        gmdtxt = new TextBlock();

                        gmdtxt.FontSize = SmallFontSize2;
                        gmdtxt.FontFamily = Fonts.TextFont;
                        gmdtxt.FontWeight = ToFontWeight(Fonts.BodyStyle);
                        gmdtxt.FontStyle = ToFontStyle(Fonts.BodyStyle);

                        gmdtxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ContentBrushColor);

                        Grid.SetRow(gmdtxt, nRowCount);
                        Grid.SetColumn(gmdtxt, 12);

                        gmdtxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        gmdtxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        // JoinDaanPlanets turns the whole Alf entry into the text of the last
                        // column.
                        gmdtxt.Text = JoinDaanPlanets(muhurtaProcess.Alf[CurrentIndex]);
                        gmd.Children.Add(gmdtxt);

                    }

                    // As in the other branch, the Border exists whether or not ShowBorder is set;
                    // only its outline depends on the flag.
                    gbrd = new Border();
                    if (ShowBorder)
                    {
                        gbrd.BorderThickness = new Thickness(1, 1, 1, 1);
                        gbrd.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.BorderBrushColor);
                        gbrd.CornerRadius = new CornerRadius(BorderRadius);
                    }

                    // Here nk is 12, so nk + 1 passes all thirteen columns. Row 1 is the only
                    // second header line, and the range rules run from row 2, the first data row,
                    // to nRowCount.
                    AddRowRules(ref gmd, new int[] { 1 }, nk + 1, 1);
                    // The 8 and 2 match the column and span of the two-column header in row 0.
                    AddRowRuleLines(ref gmd, new int[] { 0 }, 8, 2, 1);
                    AddRangeRowRules(ref gmd, 2, nk + 1, nRowCount);
                    // Columns 0 to 7 and 9 to 11 start at row 0, and column 8 starts at row 1,
                    // where the spanning header is split into separate columns 8 and 9. Column 12
                    // is not listed in either call. nRowCount + 1 is again the total row count.
                    AddVerticalRulesAt(ref gmd, 0, new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 9, 10, 11 }, nRowCount + 1);
                    AddVerticalRulesAt(ref gmd, 1, new int[] { 8 }, nRowCount + 1);

                    gbrd.Child = gmd;
                }

                // From the inside out, the nesting is: table gmd, inside Border gbrd, inside
                // Viewbox pvb, inside page grid pgd.
                pvb.Child = gbrd;
                pgd.Children.Add(pvb);

                // Page.Children.Add appends, so each call adds one more page grid alongside
                // whatever Page already holds.
                Page.Children.Add(pgd);

                // ActiveSet is cleared only here, after the page is added. There is no finally
                // block, so an exception thrown above leaves it set to activeSet.
                GlobalFunction.ActiveSet = null;
            }
        }
    }
}
