/*
 * Lays out two printable tables as WPF element trees and appends each one to Page. The first is a
 * five-column grid of nine planet rows, where each cell pairs a number from
 * Astronomy.CallVargaBhedasCalc with a name looked up by that number. The second is a ten-column
 * grid of four rows of Astronomy.CallVimsopakaStrengthCalc values per planet. Both methods follow
 * the same path: ComputeScale sets ScaleX and ScaleY, the smaller of the two sets the five font
 * sizes, and the grid gets fixed scaled column widths. Rows are then added one at a time while a
 * running index tracks the newest, and the grid is wrapped in an optional Border inside a
 * Fill-stretched Viewbox inside a margin grid. Both write shared fields (BaseOffset, the five font
 * sizes and Latitudes), so a later reader of those fields sees the values of whichever table ran
 * last.
 */
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Builds the varga placement table: rows 0 and 1 hold a title spanning all five columns,
        /// row 2 the four column headers, and rows 3 to 11 one row per planet index 1 to 9. Of the
        /// six doubles, only the two page dimensions feed ComputeScale and the grid sizes; the
        /// other four become margins.
        /// </summary>
        private void AddVargaTable(double mPrTopMrg1, double mPrTopMrg2, double mPrLeftMrg2, double mPrBotMrg2, double mPrintPageWidth, double mPrintPageHeight)
        {
            double tTopMrg1 = mPrTopMrg1;
            double tBotMrg2 = mPrBotMrg2;

            // ComputeScale runs before ScaleX and ScaleY are read below; keep it ahead of them.
            BaseOffset = 0; ComputeScale(mPrintPageWidth, mPrintPageHeight);
            // The left margin of the outer grid comes from mPrTopMrg1 passed through
            // ScaleHorizontal, and the top margin from mPrLeftMrg2 through ScaleVertical; the
            // right and bottom margins further down take mPrTopMrg2 and mPrBotMrg2 unscaled.
            double info = ScaleHorizontal(tTopMrg1);
            double intfh = ScaleVertical(mPrLeftMrg2);
            // Takes the smaller of the two scale factors so text fits in both directions: with
            // ScaleX 1.2 and ScaleY 0.9, macmf is 0.9; equal factors take ScaleX, which is the
            // same value.
            double macmf; if (ScaleX > ScaleY) { macmf = ScaleY; } else { macmf = ScaleX; }
            // Each size is its base plus Padding, times macmf, truncated toward zero by the int
            // cast: a sum of 12 at 0.9 gives 10.8, stored as 10. These are fields, so they stay
            // set for any later method that reads them.
            SmallFontSize2 = (int)((BaseSize + Padding) * macmf);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * macmf);
            LabelFontSize = (int)((LabelBaseSize + Padding) * macmf);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * macmf);
            CellFontSize = (int)((ValueBaseSize + Padding) * macmf);
            Grid mDynBlock = new Grid();
            // The block and the outer grid both take the page size times WidthScale and
            // HeightScale; the fixed column widths below are not derived from this size, so the
            // two can differ.
            mDynBlock.Width = mPrintPageWidth * WidthScale; mDynBlock.Height = mPrintPageHeight * HeightScale;
            ColumnDefinition mCol00 = new ColumnDefinition();
            // One label column of 80 and four value columns of 95, all scaled by ScaleX: 460 units
            // at a factor of 1.
            mCol00.Width = new GridLength(80 * ScaleX); mDynBlock.ColumnDefinitions.Add(mCol00);
            mCol00 = new ColumnDefinition();
            mCol00.Width = new GridLength(95 * ScaleX); mDynBlock.ColumnDefinitions.Add(mCol00);
            mCol00 = new ColumnDefinition();
            mCol00.Width = new GridLength(95 * ScaleX); mDynBlock.ColumnDefinitions.Add(mCol00);
            mCol00 = new ColumnDefinition();
            mCol00.Width = new GridLength(95 * ScaleX); mDynBlock.ColumnDefinitions.Add(mCol00);
            mCol00 = new ColumnDefinition();
            mCol00.Width = new GridLength(95 * ScaleX); mDynBlock.ColumnDefinitions.Add(mCol00);
            TextBlock mTxtBlk;
            // mRow00 holds the index of the newest row; starting at -1 makes the first increment
            // give 0, and every RowDefinitions.Add is paired with mRow00++ so the two stay in
            // step.
            int mRow00 = -1;
            mDynBlock.RowDefinitions.Add(new RowDefinition()); mRow00++;
            StackPanel mCalTitlePanel = new StackPanel();
            mCalTitlePanel.Orientation = Orientation.Vertical;
            mCalTitlePanel.HorizontalAlignment = HorizontalAlignment.Center;
            Grid mDynGrid = new Grid();
            mDynGrid.RowDefinitions.Add(new RowDefinition());
            mDynGrid.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox mDynViewbox = new Viewbox();
            // Grid Margin & Size...
            mDynGrid.Margin = new Thickness(info, intfh, mPrTopMrg2, tBotMrg2);
            mDynGrid.Width = mPrintPageWidth * WidthScale;
            mDynGrid.Height = mPrintPageHeight * HeightScale;
            mDynGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
            // Grid Row & Column...
            Grid.SetRow(mDynViewbox, 0);
            Grid.SetColumn(mDynViewbox, 0);
            mDynViewbox.HorizontalAlignment = HorizontalAlignment.Left;
            // Stretch.Fill scales the content to the Viewbox's full width and height
            // independently, so the table's aspect ratio is not kept.
            mDynViewbox.Stretch = Stretch.Fill;
            // The four arrays start null and are filled through ref by CallVargaBhedasCalc; the
            // loop below reads indexes 1 to 9 of each, so each needs at least ten elements, and
            // index 0 is never shown.
            short[] mBhedak = null; short[] mNakBhagaNo = null; short[] bVargaRasiNo = null; short[] bVargaRasiDm = null;
            Astronomy mAstro = new Astronomy();
            mAstro.CallVargaBhedasCalc(ref mBhedak, ref mNakBhagaNo, ref bVargaRasiNo, ref bVargaRasiDm);
            // Define Rows...
            mDynBlock.RowDefinitions.Add(new RowDefinition()); mRow00++;
            mTxtBlk = new TextBlock();
            mTxtBlk.FontSize = TitleFontSize2;
            mTxtBlk.FontFamily = Fonts.TextFamily06; mTxtBlk.FontWeight = GetFontWeight(Fonts.TextStyle06); mTxtBlk.FontStyle = GetFontStyle(Fonts.TextStyle06);
            mTxtBlk.HorizontalAlignment = HorizontalAlignment.Center; mTxtBlk.VerticalAlignment = VerticalAlignment.Center;
            mTxtBlk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // Set after the second row exists: mRow00 - 1 is row 0, and a span of 2 lets the title
            // cover rows 0 and 1 across all five columns.
            Grid.SetRow(mTxtBlk, mRow00 - 1); Grid.SetRowSpan(mTxtBlk, 2); Grid.SetColumn(mTxtBlk, 0); Grid.SetColumnSpan(mTxtBlk, 5);
            // ExpandTemplateSegments returns an indexable set of segments from the resource
            // string; the title is segment 2, so the string must yield at least three.
            mTxtBlk.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("ShodashvargaOptNm"), ref LanguageResources)[2];
            mDynBlock.Children.Add(mTxtBlk);
            mDynBlock.RowDefinitions.Add(new RowDefinition()); mRow00++;
            // Latitudes is a field, overwritten here with the segments of the header resource;
            // segments 1 to 5 are read, so it must yield at least six.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tVarga&Vimsopaka"), ref LanguageResources);
            for (byte mCol01 = 1; mCol01 < 5; mCol01++)
            {
                mTxtBlk = new TextBlock();
                mTxtBlk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03); mTxtBlk.FontSize = HeaderFontSize;
                mTxtBlk.FontFamily = Fonts.TextFamily08; mTxtBlk.FontWeight = GetFontWeight(Fonts.TextStyle08); mTxtBlk.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(mTxtBlk, mRow00); Grid.SetColumn(mTxtBlk, mCol01);
                mTxtBlk.HorizontalAlignment = HorizontalAlignment.Left; mTxtBlk.VerticalAlignment = VerticalAlignment.Center;
                mTxtBlk.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                // Each header is segment mCol01 followed by segment 5 as a common suffix, so
                // column 1 gets segments 1 and 5 and column 4 segments 4 and 5; column 0 of this
                // row stays empty.
                mTxtBlk.Text = Latitudes[mCol01] + Latitudes[5];
                mDynBlock.Children.Add(mTxtBlk);
            }
            // Adds rows 3 to 11, one per planet index 1 to 9; the row is added before its cells so
            // Grid.SetRow receives the new index.
            for (byte mRow01 = 1; mRow01 <= 9; mRow01++)
            {
                mDynBlock.RowDefinitions.Add(new RowDefinition()); mRow00++;
                mTxtBlk = new TextBlock();
                mTxtBlk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05); mTxtBlk.FontSize = LabelFontSize;
                mTxtBlk.FontFamily = Fonts.TextFamily03; mTxtBlk.FontWeight = GetFontWeight(Fonts.TextStyle03); mTxtBlk.FontStyle = GetFontStyle(Fonts.TextStyle03);
                // Column 0 of each planet row is the label, in LabelFontSize with ThemeColor05,
                // set apart from the value colour ThemeColor10 used in columns 1 to 4.
                Grid.SetRow(mTxtBlk, mRow00); Grid.SetColumn(mTxtBlk, 0);
                mTxtBlk.HorizontalAlignment = HorizontalAlignment.Left; mTxtBlk.VerticalAlignment = VerticalAlignment.Center;
                mTxtBlk.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                // PlanetNames is read at the same index as the data arrays, so the name and the
                // values in a row belong to the same planet index.
                mTxtBlk.Text = PlanetNames[mRow01];
                mDynBlock.Children.Add(mTxtBlk);
                mTxtBlk = new TextBlock();
                Grid.SetRow(mTxtBlk, mRow00); Grid.SetColumn(mTxtBlk, 1);
                mTxtBlk.HorizontalAlignment = HorizontalAlignment.Left; mTxtBlk.VerticalAlignment = VerticalAlignment.Center;
                mTxtBlk.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                // Each value cell is one TextBlock with two Runs: the number in CellFontSize and
                // TextFamily25, then a space and a name in SmallFontSize2 and TextFamily05.
                Run mTxtRun = new Run();
                mTxtRun.FontSize = CellFontSize;
                mTxtRun.FontFamily = Fonts.TextFamily25; mTxtRun.FontWeight = GetFontWeight(Fonts.TextStyle05); mTxtRun.FontStyle = GetFontStyle(Fonts.TextStyle05);
                mTxtRun.Text = mBhedak[mRow01].ToString(); mTxtRun.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                mTxtBlk.Inlines.Add(mTxtRun);
                mTxtRun = new Run();
                mTxtRun.FontSize = SmallFontSize2;
                mTxtRun.FontFamily = Fonts.TextFamily05; mTxtRun.FontWeight = GetFontWeight(Fonts.TextStyle05); mTxtRun.FontStyle = GetFontStyle(Fonts.TextStyle05);
                // The number itself indexes RashiNamesOne, so every value mBhedak can hold must be
                // a valid index there; a value of 5 shows 5 followed by RashiNamesOne[5].
                mTxtRun.Text = " " + RashiNamesOne[mBhedak[mRow01]];
                mTxtRun.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                mTxtBlk.Inlines.Add(mTxtRun);
                mDynBlock.Children.Add(mTxtBlk);
                mTxtBlk = new TextBlock();
                Grid.SetRow(mTxtBlk, mRow00); Grid.SetColumn(mTxtBlk, 2);
                mTxtBlk.HorizontalAlignment = HorizontalAlignment.Left; mTxtBlk.VerticalAlignment = VerticalAlignment.Center;
                mTxtBlk.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                mTxtRun = new Run();
                mTxtRun.FontFamily = Fonts.TextFamily25; mTxtRun.Text = mNakBhagaNo[mRow01].ToString(); mTxtRun.FontSize = CellFontSize;
                mTxtRun.FontWeight = GetFontWeight(Fonts.TextStyle05); mTxtRun.FontStyle = GetFontStyle(Fonts.TextStyle05);
                mTxtRun.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                mTxtBlk.Inlines.Add(mTxtRun);
                mTxtRun = new Run();
                mTxtRun.FontSize = SmallFontSize2;
                mTxtRun.FontFamily = Fonts.TextFamily05; mTxtRun.FontWeight = GetFontWeight(Fonts.TextStyle05); mTxtRun.FontStyle = GetFontStyle(Fonts.TextStyle05);
                // Column 2 reuses RashiNamesOne as its name table, now indexed by mNakBhagaNo.
                mTxtRun.Text = " " + RashiNamesOne[mNakBhagaNo[mRow01]];
                mTxtRun.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                mTxtBlk.Inlines.Add(mTxtRun); mDynBlock.Children.Add(mTxtBlk);
                mTxtBlk = new TextBlock();
                Grid.SetRow(mTxtBlk, mRow00); Grid.SetColumn(mTxtBlk, 3);
                mTxtBlk.HorizontalAlignment = HorizontalAlignment.Left; mTxtBlk.VerticalAlignment = VerticalAlignment.Center;
                mTxtBlk.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                mTxtRun = new Run();
                // Column 3 takes bVargaRasiDm with names from RashiNamesTwo, and column 4 takes
                // bVargaRasiNo with RashiNamesThree, the reverse of the order the two arrays were
                // passed to the calculation.
                mTxtRun.FontFamily = Fonts.TextFamily25; mTxtRun.Text = bVargaRasiDm[mRow01].ToString(); mTxtRun.FontSize = CellFontSize;
                mTxtRun.FontWeight = GetFontWeight(Fonts.TextStyle05); mTxtRun.FontStyle = GetFontStyle(Fonts.TextStyle05);
                mTxtRun.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                mTxtBlk.Inlines.Add(mTxtRun);
                mTxtRun = new Run();
                mTxtRun.FontSize = SmallFontSize2;
                mTxtRun.FontFamily = Fonts.TextFamily05; mTxtRun.FontWeight = GetFontWeight(Fonts.TextStyle05); mTxtRun.FontStyle = GetFontStyle(Fonts.TextStyle05);
                mTxtRun.Text = " " + RashiNamesTwo[bVargaRasiDm[mRow01]]; mTxtRun.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                mTxtBlk.Inlines.Add(mTxtRun); mDynBlock.Children.Add(mTxtBlk);
                mTxtBlk = new TextBlock();
                Grid.SetRow(mTxtBlk, mRow00); Grid.SetColumn(mTxtBlk, 4);
                mTxtBlk.HorizontalAlignment = HorizontalAlignment.Left; mTxtBlk.VerticalAlignment = VerticalAlignment.Center;
                mTxtBlk.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                mTxtRun = new Run();
                mTxtRun.FontFamily = Fonts.TextFamily25; mTxtRun.Text = bVargaRasiNo[mRow01].ToString(); mTxtRun.FontSize = CellFontSize;
                mTxtRun.FontWeight = GetFontWeight(Fonts.TextStyle05); mTxtRun.FontStyle = GetFontStyle(Fonts.TextStyle05);
                mTxtRun.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                mTxtBlk.Inlines.Add(mTxtRun);
                mTxtRun = new Run();
                mTxtRun.FontSize = SmallFontSize2;
                mTxtRun.FontFamily = Fonts.TextFamily05; mTxtRun.FontWeight = GetFontWeight(Fonts.TextStyle05); mTxtRun.FontStyle = GetFontStyle(Fonts.TextStyle05);
                mTxtRun.Text = " " + RashiNamesThree[bVargaRasiNo[mRow01]];
                mTxtRun.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                mTxtBlk.Inlines.Add(mTxtRun);
                mDynBlock.Children.Add(mTxtBlk);
            }
            // The border is always the wrapper here; when BordersEnabled is false it keeps its default zero
            // thickness, so nothing is drawn but the grid still sits inside it.
            Border mOuterBorder = new Border();
            if (BordersEnabled)	// For Draft / Colour Specimen Printouts, otherwise Border is not to be printed...
            {
                mOuterBorder.BorderThickness = new Thickness(1, 1, 1, 1);
                mOuterBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                mOuterBorder.CornerRadius = new CornerRadius(BorderRadius);
            }
            int mNoCols = 4;
            // Rules are added whether or not BordersEnabled is set. The last row index plus one is the row
            // count, 12 for this table, and mNoCols + 1 is the full column count, five here.
            AddVerticalRules(ref mDynBlock, 2, mRow00 + 1, mNoCols);
            // Rows 1 and 2 go to AddRowRules as an explicit list, and AddRangeRowRules gets the
            // run from row 3 to the last row index, 11 here, so between them the calls receive
            // every row index from 1 to 11.
            int[] mYears = new int[2]; mYears[0] = 1; mYears[1] = 2;
            AddRowRules(ref mDynBlock, mYears, mNoCols + 1, 2);
            AddRangeRowRules(ref mDynBlock, 3, mNoCols + 1, mRow00);
            // mDynBlock is passed by ref above, so the grid attached here is whatever reference
            // those calls left in it; moving this assignment before them could attach a different
            // object.
            mOuterBorder.Child = mDynBlock;
            mDynViewbox.Child = mOuterBorder;
            mDynGrid.Children.Add(mDynViewbox);
            // Page gets a new child on every call, so calling the method twice stacks two tables
            // on the page.
            Page.Children.Add(mDynGrid);
        }
        /// <summary>
        /// Builds the Vimsopaka strength table: rows 0 and 1 hold a title over all ten columns, row
        /// 2 nine planet headers, and rows 3 to 6 one strength row each, labelled in column 0.
        /// Margin, scale and font handling match AddVargaTable step for step.
        /// </summary>
        private void AddVimsopakaTable(double mPrTopMrg1, double mPrTopMrg2, double mPrLeftMrg2, double mPrBotMrg2, double mPrintPageWidth, double mPrintPageHeight)
        {
            double tTopMrg1 = mPrTopMrg1;
            double tBotMrg2 = mPrBotMrg2;

            BaseOffset = 0; ComputeScale(mPrintPageWidth, mPrintPageHeight);
            double info = ScaleHorizontal(tTopMrg1);
            double intfh = ScaleVertical(mPrLeftMrg2);
            // As above, the smaller factor wins: ScaleX 0.7 and ScaleY 1.1 give macmf 0.7, which
            // is applied to all five font sizes.
            double macmf; if (ScaleX > ScaleY) { macmf = ScaleY; } else { macmf = ScaleX; }
            SmallFontSize2 = (int)((BaseSize + Padding) * macmf);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * macmf);
            LabelFontSize = (int)((LabelBaseSize + Padding) * macmf);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * macmf);
            CellFontSize = (int)((ValueBaseSize + Padding) * macmf);
            Grid mDynBlock = new Grid();
            mDynBlock.Width = mPrintPageWidth * WidthScale; mDynBlock.Height = mPrintPageHeight * HeightScale;
            ColumnDefinition mCol00 = new ColumnDefinition();
            // One label column of 100 and nine planet columns of 60, scaled by ScaleX: 640 units at
            // a factor of 1.
            mCol00.Width = new GridLength(100 * ScaleX); mDynBlock.ColumnDefinitions.Add(mCol00);
            mCol00 = new ColumnDefinition();
            mCol00.Width = new GridLength(60 * ScaleX); mDynBlock.ColumnDefinitions.Add(mCol00);
            mCol00 = new ColumnDefinition();
            mCol00.Width = new GridLength(60 * ScaleX); mDynBlock.ColumnDefinitions.Add(mCol00);
            mCol00 = new ColumnDefinition();
            mCol00.Width = new GridLength(60 * ScaleX); mDynBlock.ColumnDefinitions.Add(mCol00);
            mCol00 = new ColumnDefinition();
            mCol00.Width = new GridLength(60 * ScaleX); mDynBlock.ColumnDefinitions.Add(mCol00);
            mCol00 = new ColumnDefinition();
            mCol00.Width = new GridLength(60 * ScaleX); mDynBlock.ColumnDefinitions.Add(mCol00);
            mCol00 = new ColumnDefinition();
            mCol00.Width = new GridLength(60 * ScaleX); mDynBlock.ColumnDefinitions.Add(mCol00);
            mCol00 = new ColumnDefinition();
            mCol00.Width = new GridLength(60 * ScaleX); mDynBlock.ColumnDefinitions.Add(mCol00);
            mCol00 = new ColumnDefinition();
            mCol00.Width = new GridLength(60 * ScaleX); mDynBlock.ColumnDefinitions.Add(mCol00);
            mCol00 = new ColumnDefinition();
            mCol00.Width = new GridLength(60 * ScaleX); mDynBlock.ColumnDefinitions.Add(mCol00);
            TextBlock mTxtBlk;
            int mRow00 = -1;
            mDynBlock.RowDefinitions.Add(new RowDefinition()); mRow00++;
            StackPanel mCalTitlePanel = new StackPanel();
            mCalTitlePanel.Orientation = Orientation.Vertical;
            mCalTitlePanel.HorizontalAlignment = HorizontalAlignment.Center;
            Grid mDynGrid = new Grid();
            mDynGrid.RowDefinitions.Add(new RowDefinition());
            mDynGrid.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox mDynViewbox = new Viewbox();
            // Grid Margin & Size...
            mDynGrid.Margin = new Thickness(info, intfh, mPrTopMrg2, tBotMrg2);
            mDynGrid.Width = mPrintPageWidth * WidthScale;
            mDynGrid.Height = mPrintPageHeight * HeightScale;
            mDynGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
            // Grid Row & Column...
            Grid.SetRow(mDynViewbox, 0);
            Grid.SetColumn(mDynViewbox, 0);
            mDynViewbox.HorizontalAlignment = HorizontalAlignment.Left;
            // Unlike the placement table, the Viewbox is centred vertically in the margin grid
            // rather than left at its default stretch.
            mDynViewbox.VerticalAlignment = VerticalAlignment.Center;
            mDynViewbox.Stretch = Stretch.Fill;
            // CallVimsopakaStrengthCalc fills all four arrays through ref; each is read at indexes
            // 1 to 9 below, so each needs at least ten elements.
            float[] mSapta = null; float[] mBudhAdi = null; float[] mGuIca = null; float[] mTot = null;
            Astronomy mAstro = new Astronomy();
            mAstro.CallVimsopakaStrengthCalc(ref mSapta, ref mBudhAdi, ref mGuIca, ref mTot);
            // Define Rows...
            mDynBlock.RowDefinitions.Add(new RowDefinition()); mRow00++;
            mTxtBlk = new TextBlock();
            mTxtBlk.FontSize = TitleFontSize2;
            mTxtBlk.FontFamily = Fonts.TextFamily06; mTxtBlk.FontWeight = GetFontWeight(Fonts.TextStyle06); mTxtBlk.FontStyle = GetFontStyle(Fonts.TextStyle06);
            mTxtBlk.HorizontalAlignment = HorizontalAlignment.Center; mTxtBlk.VerticalAlignment = VerticalAlignment.Center;
            mTxtBlk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(mTxtBlk, mRow00 - 1);
            Grid.SetRowSpan(mTxtBlk, 2);
            Grid.SetColumn(mTxtBlk, 0);
            // A span of 10 covers the label column and all nine planet columns.
            Grid.SetColumnSpan(mTxtBlk, 10);
            // The title is segment 1 of its resource, so the string must expand to at least two
            // segments.
            mTxtBlk.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnShodashTableStr"), ref LanguageResources)[1];
            mDynBlock.Children.Add(mTxtBlk);
            mDynBlock.RowDefinitions.Add(new RowDefinition()); mRow00++;
            // This is the same header resource as the placement table, but here segments 1 to 4,
            // each with segment 5 appended, become row labels instead of column headers.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tVarga&Vimsopaka"), ref LanguageResources);
            for (byte mCol01 = 1; mCol01 <= 9; mCol01++)
            {
                mTxtBlk = new TextBlock();
                mTxtBlk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03); mTxtBlk.FontSize = HeaderFontSize;
                mTxtBlk.FontFamily = Fonts.TextFamily08; mTxtBlk.FontWeight = GetFontWeight(Fonts.TextStyle08); mTxtBlk.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(mTxtBlk, mRow00); Grid.SetColumn(mTxtBlk, mCol01);
                mTxtBlk.HorizontalAlignment = HorizontalAlignment.Left;
                mTxtBlk.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                mTxtBlk.VerticalAlignment = VerticalAlignment.Center;
                // Headers come from PlanetNames2, a different table from the PlanetNames used for
                // the placement rows, indexed 1 to 9 to match the value arrays.
                mTxtBlk.Text = PlanetNames2[mCol01];
                mDynBlock.Children.Add(mTxtBlk);
            }
            // Each of the four blocks below adds one row, puts a label in column 0 and nine values
            // in columns 1 to 9; the order is mTot, mSapta, mBudhAdi, then mGuIca, so the label
            // with segment 1 sits on the mTot row at index 3.
            mDynBlock.RowDefinitions.Add(new RowDefinition()); mRow00++;
            mTxtBlk = new TextBlock();
            mTxtBlk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05); mTxtBlk.FontSize = LabelFontSize;
            mTxtBlk.FontFamily = Fonts.TextFamily03; mTxtBlk.FontWeight = GetFontWeight(Fonts.TextStyle03); mTxtBlk.FontStyle = GetFontStyle(Fonts.TextStyle03);
            Grid.SetRow(mTxtBlk, mRow00); Grid.SetColumn(mTxtBlk, 0);
            mTxtBlk.HorizontalAlignment = HorizontalAlignment.Left;
            mTxtBlk.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            mTxtBlk.VerticalAlignment = VerticalAlignment.Center;
            mTxtBlk.Text = Latitudes[1] + Latitudes[5];
            mDynBlock.Children.Add(mTxtBlk);
            for (byte mCol02 = 1; mCol02 <= 9; mCol02++)
            {
                mTxtBlk = new TextBlock();
                mTxtBlk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10); mTxtBlk.FontSize = CellFontSize;
                mTxtBlk.FontFamily = Fonts.TextFamily25; mTxtBlk.FontWeight = GetFontWeight(Fonts.TextStyle05); mTxtBlk.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(mTxtBlk, mRow00); Grid.SetColumn(mTxtBlk, mCol02);
                mTxtBlk.HorizontalAlignment = HorizontalAlignment.Left;
                mTxtBlk.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                mTxtBlk.VerticalAlignment = VerticalAlignment.Center;
                // F2 gives exactly two decimals in the current culture's number format: 7.5 prints
                // as 7.50 and 3 as 3.00.
                mTxtBlk.Text = string.Format("{0:F2}", mTot[mCol02]);
                mDynBlock.Children.Add(mTxtBlk);
            }
            mDynBlock.RowDefinitions.Add(new RowDefinition()); mRow00++;
            mTxtBlk = new TextBlock();
            mTxtBlk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05); mTxtBlk.FontSize = LabelFontSize;
            mTxtBlk.FontFamily = Fonts.TextFamily03; mTxtBlk.FontWeight = GetFontWeight(Fonts.TextStyle03); mTxtBlk.FontStyle = GetFontStyle(Fonts.TextStyle03);
            Grid.SetRow(mTxtBlk, mRow00); Grid.SetColumn(mTxtBlk, 0);
            mTxtBlk.HorizontalAlignment = HorizontalAlignment.Left;
            mTxtBlk.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            mTxtBlk.VerticalAlignment = VerticalAlignment.Center;
            mTxtBlk.Text = Latitudes[2] + Latitudes[5];
            mDynBlock.Children.Add(mTxtBlk);
            for (byte mCol03 = 1; mCol03 <= 9; mCol03++)
            {
                mTxtBlk = new TextBlock();
                mTxtBlk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10); mTxtBlk.FontSize = CellFontSize;
                mTxtBlk.FontFamily = Fonts.TextFamily25; mTxtBlk.FontWeight = GetFontWeight(Fonts.TextStyle05); mTxtBlk.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(mTxtBlk, mRow00); Grid.SetColumn(mTxtBlk, mCol03);
                mTxtBlk.HorizontalAlignment = HorizontalAlignment.Left;
                mTxtBlk.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                mTxtBlk.VerticalAlignment = VerticalAlignment.Center;
                // Row 4 holds the mSapta values, with the label built from segment 2.
                mTxtBlk.Text = string.Format("{0:F2}", mSapta[mCol03]);
                mDynBlock.Children.Add(mTxtBlk);
            }
            mDynBlock.RowDefinitions.Add(new RowDefinition()); mRow00++;
            mTxtBlk = new TextBlock();
            mTxtBlk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05); mTxtBlk.FontSize = LabelFontSize;
            mTxtBlk.FontFamily = Fonts.TextFamily03; mTxtBlk.FontWeight = GetFontWeight(Fonts.TextStyle03); mTxtBlk.FontStyle = GetFontStyle(Fonts.TextStyle03);
            Grid.SetRow(mTxtBlk, mRow00); Grid.SetColumn(mTxtBlk, 0);
            mTxtBlk.HorizontalAlignment = HorizontalAlignment.Left;
            mTxtBlk.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            mTxtBlk.VerticalAlignment = VerticalAlignment.Center;
            mTxtBlk.Text = Latitudes[3] + Latitudes[5];
            mDynBlock.Children.Add(mTxtBlk);
            for (byte mCol04 = 1; mCol04 <= 9; mCol04++)
            {
                mTxtBlk = new TextBlock();
                mTxtBlk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10); mTxtBlk.FontSize = CellFontSize;
                mTxtBlk.FontFamily = Fonts.TextFamily25; mTxtBlk.FontWeight = GetFontWeight(Fonts.TextStyle05); mTxtBlk.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(mTxtBlk, mRow00); Grid.SetColumn(mTxtBlk, mCol04);
                mTxtBlk.HorizontalAlignment = HorizontalAlignment.Left;
                mTxtBlk.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                mTxtBlk.VerticalAlignment = VerticalAlignment.Center;
                // Row 5 holds mBudhAdi under the label from segment 3.
                mTxtBlk.Text = string.Format("{0:F2}", mBudhAdi[mCol04]);
                mDynBlock.Children.Add(mTxtBlk);
            }
            mDynBlock.RowDefinitions.Add(new RowDefinition()); mRow00++;
            mTxtBlk = new TextBlock();
            mTxtBlk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05); mTxtBlk.FontSize = LabelFontSize;
            mTxtBlk.FontFamily = Fonts.TextFamily03; mTxtBlk.FontWeight = GetFontWeight(Fonts.TextStyle03); mTxtBlk.FontStyle = GetFontStyle(Fonts.TextStyle03);
            Grid.SetRow(mTxtBlk, mRow00); Grid.SetColumn(mTxtBlk, 0);
            mTxtBlk.HorizontalAlignment = HorizontalAlignment.Left;
            mTxtBlk.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            mTxtBlk.VerticalAlignment = VerticalAlignment.Center;
            mTxtBlk.Text = Latitudes[4] + Latitudes[5];
            mDynBlock.Children.Add(mTxtBlk);
            for (byte mCol05 = 1; mCol05 <= 9; mCol05++)
            {
                mTxtBlk = new TextBlock();
                mTxtBlk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10); mTxtBlk.FontSize = CellFontSize;
                mTxtBlk.FontFamily = Fonts.TextFamily25; mTxtBlk.FontWeight = GetFontWeight(Fonts.TextStyle05); mTxtBlk.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(mTxtBlk, mRow00); Grid.SetColumn(mTxtBlk, mCol05);
                mTxtBlk.HorizontalAlignment = HorizontalAlignment.Left;
                mTxtBlk.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                mTxtBlk.VerticalAlignment = VerticalAlignment.Center;
                // Row 6 holds mGuIca under segment 4; after it mRow00 is 6, so the grid has seven
                // rows.
                mTxtBlk.Text = string.Format("{0:F2}", mGuIca[mCol05]);
                mDynBlock.Children.Add(mTxtBlk);
            }
            // Unlike the placement table, the rules here are drawn only together with the border;
            // without BordersEnabled the grid goes straight into the Viewbox with no lines at all.
            if (BordersEnabled)
            {
                Border mOuterBorder = new Border();
                mOuterBorder.BorderThickness = new Thickness(1, 1, 1, 1);
                mOuterBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                mOuterBorder.CornerRadius = new CornerRadius(BorderRadius);
                // Nine value columns; mNoCols + 1 gives the ten columns in all, and mRow00 + 1
                // gives the seven rows.
                int mNoCols = 9;
                AddVerticalRules(ref mDynBlock, 2, mRow00 + 1, mNoCols);
                // Rows 1 and 2 go to AddRowRules as a list, and row 3 through the last index 6
                // goes to AddRangeRowRules, the same split as in the placement table.
                int[] mYears = new int[2]; mYears[0] = 1; mYears[1] = 2;
                AddRowRules(ref mDynBlock, mYears, mNoCols + 1, 2);
                AddRangeRowRules(ref mDynBlock, 3, mNoCols + 1, mRow00);
                // Assigned after the ref calls so the Border holds whatever grid reference they
                // left in mDynBlock.
                mOuterBorder.Child = mDynBlock;
                mDynViewbox.Child = mOuterBorder;
            }
            else
            {
                // Here the grid gets no rule calls and no wrapper, so the Viewbox scales the bare
                // grid.
                mDynViewbox.Child = mDynBlock;
            }
            mDynGrid.Children.Add(mDynViewbox);
            // As with the placement table, each call appends one more grid to Page.
            Page.Children.Add(mDynGrid);
        }
    }
}
