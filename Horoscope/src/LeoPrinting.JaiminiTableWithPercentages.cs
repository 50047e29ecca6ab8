/*
 * Builds a Jaimini summary table of nine planet rows as a scaled WPF grid and adds it to the
 * shared Page panel. It first fixes the page scale and derives every font size from it. It then
 * assembles header texts from the "JaiminiOptNm", "tKarak", "tAvasta" and "tRashmi" resources and
 * runs the three Jamini calculations whose arrays fill the rows. ChartType decides the font of the
 * footer total and which texts head the last two columns. Rules are drawn over the finished grid,
 * which is then nested in a Border, a Viewbox and an outer Grid before being appended to Page.
 */
namespace Horoscope
{
    using DallaRa;
    using System.Resources;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// rg and rlg become the scaled left and top margins of the outer grid, while lg and pts
        /// become its right and bottom margins without scaling; wp_ and hp_ are the page width and
        /// height used for scaling and sizing. The method also writes HeaderTexts, BaseOffset and
        /// the font size fields of this class, so it overwrites whatever values those fields held
        /// before.
        /// </summary>
        private void BuildHoroscopeGrid3(double rg, double lg, double rlg, double pts,
            double wp_, double hp_)
        {
            // The parameters are swapped into new names here: rg feeds the left margin and lg
            // feeds the right margin further down, so swapping these arguments at a call site
            // moves the table horizontally.
            double lg_ = rg, rg_ = lg, rlg_ = pts;
            // BaseOffset is class state shared with the other layout code in this partial class,
            // reset to zero before this table is laid out.
            BaseOffset = 0;
            // This must run before ScaleLeft, ScaleTop and any use of ScaleX below.
            SetPageScale(wp_, hp_);
            // Only the left and top margins are scaled; the right and bottom margins (rg_ and
            // rlg_) go into the Thickness exactly as passed.
            double rlg1 = ScaleLeft(lg_), rlg2 = ScaleTop(rlg);
            // Fonts scale by the smaller of ScaleX and ScaleY so text is never enlarged past the
            // tighter axis; for ScaleX 1.2 and ScaleY 0.9 the factor is 0.9.
            double ptsFactor = ScaleX;
            if (ScaleX > ScaleY)
                ptsFactor = ScaleY;
            // Each size is (base + Padding) times the factor, truncated by the int cast; for base
            // 10, Padding 2 and factor 0.9 this gives (int)10.8 = 10.
            SmallFontSize2 = (int)((BaseSize + Padding) * ptsFactor);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * ptsFactor);
            LabelFontSize = (int)((LabelBaseSize + Padding) * ptsFactor);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * ptsFactor);
            CellFontSize = (int)((ValueBaseSize + Padding) * ptsFactor);
            FooterFontSize = (int)((FooterBaseSize + Padding) * ptsFactor);
            // AdjustedFontSize is used only for the footer total in column 6 and starts equal to
            // FooterFontSize.
            AdjustedFontSize = (int)((FooterBaseSize + Padding) * ptsFactor);
            // Every ChartType other than 0 and 11 prints the total three base units smaller; with
            // FooterBaseSize 12, Padding 0 and factor 1 that is 9 instead of 12.
            if (ChartType != 0)
            {
                if (ChartType != 11)
                    AdjustedFontSize = (int)((FooterBaseSize - 3 + Padding) * ptsFactor);
            }
            // g is the table itself, with eight columns and fourteen rows by the end (title rows 0
            // and 1, group headers in row 2, column headers in row 3, planets in rows 4 to 12,
            // footer in row 13).
            Grid g = new Grid();
            // Twelve resource segments are joined with SegmentSeparator in a fixed order, so
            // HeaderTexts 0 to 2 come from "JaiminiOptNm" 0 to 2, 3 to 5 from "tKarak" 0, 2 and 1,
            // 6 to 8 from "tAvasta" 1 to 3, and 9 to 11 from "tRashmi" 1, 3 and 4. Reordering
            // entries here changes what every HeaderTexts index below prints.
            string[] header = new string[] {
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("JaiminiOptNm"), ref LanguageResources)[0], GlobalState.SegmentSeparator,
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("JaiminiOptNm"), ref LanguageResources)[1], GlobalState.SegmentSeparator,
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("JaiminiOptNm"), ref LanguageResources)[2], GlobalState.SegmentSeparator,
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKarak"), ref LanguageResources)[0], GlobalState.SegmentSeparator,
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKarak"), ref LanguageResources)[2], GlobalState.SegmentSeparator,
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKarak"), ref LanguageResources)[1], GlobalState.SegmentSeparator,
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tAvasta"), ref LanguageResources)[1], GlobalState.SegmentSeparator,
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tAvasta"), ref LanguageResources)[2], GlobalState.SegmentSeparator,
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tAvasta"), ref LanguageResources)[3], GlobalState.SegmentSeparator,
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tRashmi"), ref LanguageResources)[1], GlobalState.SegmentSeparator,
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tRashmi"), ref LanguageResources)[3], GlobalState.SegmentSeparator,
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tRashmi"), ref LanguageResources)[4]
            };
            // HeaderTexts is read by index throughout the rest of the method, so the expanded
            // result must keep at least twelve entries in the order built above.
            HeaderTexts = GlobalState.ExpandTemplateSegments(string.Concat(header), ref LanguageResources);
            // The table takes the same size as the outer brdhdr grid built below, and the Viewbox
            // then stretches it to fill that box.
            g.Width = wp_ * WidthScale;
            g.Height = hp_ * HeightScale;
            // There are eight columns at 50, 55, 55, 60, 60, 80, 50 and 50 units, 460 units in
            // all, each multiplied by ScaleX.
            for (int i = 0; i < 8; i++)
            {
                ColumnDefinition cd = new ColumnDefinition();
                // Column roles in the body rows: 0 planet name, 1 karak name, 2 PlanetNames4
                // entry, 3 AvasthaNames, 4 DeeptadiNames, 5 SayanadiNames (the widest column), 6
                // dwaBal with two decimals and 7 ascPer as a whole percentage.
                switch (i)
                {
                    case 0:
                        cd.Width = new GridLength(50 * ScaleX);
                        break;
                    case 1:
                        cd.Width = new GridLength(55 * ScaleX);
                        break;
                    case 2:
                        cd.Width = new GridLength(55 * ScaleX);
                        break;
                    case 3:
                        cd.Width = new GridLength(60 * ScaleX);
                        break;
                    case 4:
                        cd.Width = new GridLength(60 * ScaleX);
                        break;
                    case 5:
                        cd.Width = new GridLength(80 * ScaleX);
                        break;
                    case 6:
                        cd.Width = new GridLength(50 * ScaleX);
                        break;
                    case 7:
                        cd.Width = new GridLength(50 * ScaleX);
                        break;
                }
                g.ColumnDefinitions.Add(cd);
            }
            // rowCnt always holds the index of the last row added; starting at -1 and running this
            // loop once makes row 0 exist with rowCnt 0.
            int rowCnt = -1;
            for (int i = 0; i < 1; i++)
            {
                RowDefinition rd = new RowDefinition();
                g.RowDefinitions.Add(rd);
                rowCnt++;
            }
            // brdhdr is the single-cell outer grid that carries the page position (its Margin) and
            // fixed size, and is the element finally added to Page.
            Grid brdhdr = new Grid();
            brdhdr.RowDefinitions.Add(new RowDefinition());
            brdhdr.ColumnDefinitions.Add(new ColumnDefinition());
            // With Stretch.Fill the Viewbox scales the bordered table to the full brdhdr box
            // without keeping its aspect ratio.
            Viewbox vboh = new Viewbox();
            vboh.Stretch = System.Windows.Media.Stretch.Fill;
            // Left and top are scaled page offsets; right and bottom are the raw lg and pts
            // arguments.
            brdhdr.Margin = new Thickness(rlg1, rlg2, rg_, rlg_);
            brdhdr.Width = wp_ * WidthScale;
            brdhdr.Height = hp_ * HeightScale;
            brdhdr.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(vboh, 0);
            Grid.SetColumn(vboh, 0);
            // The Viewbox is placed in brdhdr's only cell, row 0 and column 0.
            vboh.HorizontalAlignment = HorizontalAlignment.Left;
            vboh.Stretch = System.Windows.Media.Stretch.Fill;

            // All arrays are read at indices 1 to 9 in the body loop, so each result must hold at
            // least ten entries; index 0 is never read.
            short[] rasiNum;
            sbyte[] avasthaNum = null, navamsaNum = null, dwadasNum = null;
            float[] dwaBal, ascPer;
            // The three calls fill the arrays through out parameters and must run before the body
            // rows, which index into every one of them.
            Jamini jm = new Jamini ();
            jm.CallKarakCalc(out rasiNum);
            jm.CallAvasthaCalc(out avasthaNum, out navamsaNum, out dwadasNum);
            jm.CallRashmiCalc(out dwaBal, out ascPer);

            // Row 1 is added only so the title's RowSpan of 2 below has a second row to cover;
            // rowCnt becomes 1.
            g.RowDefinitions.Add(new RowDefinition());
            rowCnt++;
            TextBlock mTextBlock = new TextBlock();
            mTextBlock.FontSize = TitleFontSize2;
            mTextBlock.FontFamily = Fonts.TextFamily06;
            mTextBlock.FontWeight = GetFontWeight(Fonts.TextStyle06);
            mTextBlock.FontStyle = GetFontStyle(Fonts.TextStyle06);
            mTextBlock.HorizontalAlignment = HorizontalAlignment.Center;
            mTextBlock.VerticalAlignment = VerticalAlignment.Center;
            mTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(mTextBlock, 0);
            Grid.SetColumn(mTextBlock, 0);
            Grid.SetColumnSpan(mTextBlock, 8);
            // The title sits in row 0 and spans rows 0 and 1 and all eight columns, centred in
            // both directions.
            Grid.SetRowSpan(mTextBlock, 2);
            // The title joins HeaderTexts 0, 1 and 2, placing separatorText and a space between
            // each pair.
            mTextBlock.Text = HeaderTexts[0] + separatorText + " " + HeaderTexts[1] + separatorText + " " + HeaderTexts[2];
            g.Children.Add(mTextBlock);

            // Row 2 holds the group headings; rowCnt becomes 2.
            g.RowDefinitions.Add(new RowDefinition());
            rowCnt++;
            mTextBlock = new TextBlock();
            mTextBlock.FontSize = HeaderFontSize;
            mTextBlock.FontFamily = Fonts.TextFamily08;
            mTextBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
            mTextBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);
            mTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
            mTextBlock.VerticalAlignment = VerticalAlignment.Center;
            // TextMarginLeft indents every left-aligned cell by the same amount so labels do not
            // touch the rules drawn later.
            mTextBlock.Margin = new Thickness(TextMarginLeft, 0, 0, 0);
            mTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(mTextBlock, rowCnt);
            Grid.SetColumn(mTextBlock, 0);
            mTextBlock.Text = HeaderTexts[3];
            g.Children.Add(mTextBlock);

            mTextBlock = new TextBlock();
            mTextBlock.FontSize = HeaderFontSize;
            mTextBlock.FontFamily = Fonts.TextFamily08;
            mTextBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
            mTextBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);
            mTextBlock.HorizontalAlignment = HorizontalAlignment.Center;
            mTextBlock.VerticalAlignment = VerticalAlignment.Center;
            mTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(mTextBlock, rowCnt);
            // This heading covers columns 1 and 2 and is padded with six Separator strings on each
            // side of HeaderTexts[0].
            Grid.SetColumn(mTextBlock, 1);
            Grid.SetColumnSpan(mTextBlock, 2);
            // The padding is made of repeated Separator strings, so the heading width grows with
            // whatever Separator holds.
            mTextBlock.Text = Separator + Separator + Separator + Separator + Separator + Separator + HeaderTexts[0] + Separator + Separator + Separator + Separator + Separator + Separator;
            g.Children.Add(mTextBlock);

            mTextBlock = new TextBlock();
            mTextBlock.FontSize = HeaderFontSize;
            mTextBlock.FontFamily = Fonts.TextFamily08;
            mTextBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
            mTextBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);
            mTextBlock.HorizontalAlignment = HorizontalAlignment.Center;
            mTextBlock.VerticalAlignment = VerticalAlignment.Center;
            mTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(mTextBlock, rowCnt);
            Grid.SetColumn(mTextBlock, 2);
            // The second heading starts at column 2 and spans five columns, reaching column 6,
            // with seven Separator strings and a space on each side of HeaderTexts[1].
            Grid.SetColumnSpan(mTextBlock, 5);
            mTextBlock.Text = Separator + Separator + Separator + Separator + Separator + Separator + Separator + " " + HeaderTexts[1] + " " + Separator + Separator + Separator + Separator + Separator + Separator + Separator;
            g.Children.Add(mTextBlock);

            // Only ChartType 0, 4, 5, 6, 11 and 12 get group headings over columns 6 and 7; for
            // every other type those cells of row 2 stay empty.
            if (ChartType == 0 ||
                ChartType == 4 ||
                ChartType == 5 ||
                ChartType == 6 ||
                ChartType == 11 ||
                ChartType == 12)
            {
                mTextBlock = new TextBlock();
                mTextBlock.FontSize = HeaderFontSize;
                mTextBlock.FontFamily = Fonts.TextFamily08;
                mTextBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
                mTextBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);
                mTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
                mTextBlock.VerticalAlignment = VerticalAlignment.Center;
                mTextBlock.Margin = new Thickness(TextMarginLeft, 0, 0, 0);
                mTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(mTextBlock, rowCnt);
                Grid.SetColumn(mTextBlock, 6);
                // HeaderTexts[9] is the "tRashmi" segment 1 from the header array.
                mTextBlock.Text = HeaderTexts[9];
                g.Children.Add(mTextBlock);

                mTextBlock = new TextBlock();
                mTextBlock.FontSize = HeaderFontSize;
                mTextBlock.FontFamily = Fonts.TextFamily08;
                mTextBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
                mTextBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);
                mTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
                mTextBlock.VerticalAlignment = VerticalAlignment.Center;
                mTextBlock.Margin = new Thickness(TextMarginLeft, 0, 0, 0);
                mTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(mTextBlock, rowCnt);
                Grid.SetColumn(mTextBlock, 7);
                // HeaderTexts[3] is the "tKarak" segment 0, the same text shown at the left of
                // this row.
                mTextBlock.Text = HeaderTexts[3];
                g.Children.Add(mTextBlock);
            }
            // Row 3 carries the per-column headings; rowCnt becomes 3.
            g.RowDefinitions.Add(new RowDefinition());
            rowCnt++;
            // i runs 4 to 8 and is shifted by three to fill columns 1 to 5, so i = 4 puts
            // HeaderTexts[4] ("tKarak" segment 2) in column 1 and i = 8 puts HeaderTexts[8]
            // ("tAvasta" segment 3) in column 5.
            for (byte i = 4; i < 9; i++)
            {
                mTextBlock = new TextBlock();
                mTextBlock.FontSize = HeaderFontSize;
                mTextBlock.FontFamily = Fonts.TextFamily08;
                mTextBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
                mTextBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);
                mTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
                mTextBlock.VerticalAlignment = VerticalAlignment.Center;
                mTextBlock.Margin = new Thickness(TextMarginLeft, 0, 0, 0);
                mTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(mTextBlock, rowCnt);
                // The byte minus an int yields an int, which is what Grid.SetColumn takes.
                Grid.SetColumn(mTextBlock, i - 3);
                mTextBlock.Text = HeaderTexts[i];
                g.Children.Add(mTextBlock);
            }
            // The same ChartType set as above picks the headings of columns 6 and 7:
            // HeaderTexts[2] and HeaderTexts[10] for those types.
            if (ChartType == 0 ||
                ChartType == 4 ||
                ChartType == 5 ||
                ChartType == 6 ||
                ChartType == 11 ||
                ChartType == 12)
            {
                mTextBlock = new TextBlock();
                mTextBlock.FontSize = HeaderFontSize;
                mTextBlock.FontFamily = Fonts.TextFamily08;
                mTextBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
                mTextBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);
                mTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
                mTextBlock.VerticalAlignment = VerticalAlignment.Center;
                mTextBlock.Margin = new Thickness(TextMarginLeft, 0, 0, 0);
                mTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(mTextBlock, rowCnt);
                Grid.SetColumn(mTextBlock, 6);
                mTextBlock.Text = HeaderTexts[2];
                g.Children.Add(mTextBlock);

                mTextBlock = new TextBlock();
                mTextBlock.FontSize = HeaderFontSize;
                mTextBlock.FontFamily = Fonts.TextFamily08;
                mTextBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
                mTextBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);
                mTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
                mTextBlock.VerticalAlignment = VerticalAlignment.Center;
                mTextBlock.Margin = new Thickness(TextMarginLeft, 0, 0, 0);
                mTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(mTextBlock, rowCnt);
                Grid.SetColumn(mTextBlock, 7);
                mTextBlock.Text = HeaderTexts[10];
                g.Children.Add(mTextBlock);
            }
            else
            {
                // Other chart types fetch "tRashmi" segments 1 and 2 straight from the resources,
                // since segment 2 is not among the twelve stored in HeaderTexts.
                mTextBlock = new TextBlock();
                mTextBlock.FontSize = HeaderFontSize;
                mTextBlock.FontFamily = Fonts.TextFamily08;
                mTextBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
                mTextBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);
                mTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
                mTextBlock.VerticalAlignment = VerticalAlignment.Center;
                mTextBlock.Margin = new Thickness(TextMarginLeft, 0, 0, 0);
                mTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(mTextBlock, rowCnt);
                Grid.SetColumn(mTextBlock, 6);
                mTextBlock.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tRashmi"), ref LanguageResources)[1];
                g.Children.Add(mTextBlock);

                mTextBlock = new TextBlock();
                mTextBlock.FontSize = HeaderFontSize;
                mTextBlock.FontFamily = Fonts.TextFamily08;
                mTextBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
                mTextBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);
                mTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
                mTextBlock.VerticalAlignment = VerticalAlignment.Center;
                mTextBlock.Margin = new Thickness(TextMarginLeft, 0, 0, 0);
                mTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(mTextBlock, rowCnt);
                Grid.SetColumn(mTextBlock, 7);
                mTextBlock.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tRashmi"), ref LanguageResources)[2];
                g.Children.Add(mTextBlock);
            }
            // ascPerSum collects the dwaBal value of each planet row and is printed as the footer
            // total in column 6.
            float ascPerSum = 0.0f;
            // i runs 1 to 9, one row per planet, giving rows 4 to 12; every array read in the loop
            // is indexed by this i.
            for (byte i = 1; i <= 9; i++)
            {
                g.RowDefinitions.Add(new RowDefinition());
                rowCnt++;
                mTextBlock = new TextBlock();
                mTextBlock.FontSize = LabelFontSize;
                mTextBlock.FontFamily = Fonts.TextFamily03;
                mTextBlock.FontWeight = GetFontWeight(Fonts.TextStyle03);
                mTextBlock.FontStyle = GetFontStyle(Fonts.TextStyle03);
                mTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
                mTextBlock.VerticalAlignment = VerticalAlignment.Center;
                mTextBlock.Margin = new Thickness(TextMarginLeft, 0, 0, 0);
                mTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                Grid.SetRow(mTextBlock, rowCnt);
                Grid.SetColumn(mTextBlock, 0);
                // PlanetNames2 is indexed from 1 here, while PlanetNames4 below is indexed from 0
                // with i - 1, so the two arrays are laid out with different offsets.
                mTextBlock.Text = PlanetNames2[i];
                g.Children.Add(mTextBlock);

                mTextBlock = new TextBlock();
                mTextBlock.FontSize = SmallFontSize2;
                mTextBlock.FontFamily = Fonts.TextFamily05;
                mTextBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                mTextBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                mTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
                mTextBlock.VerticalAlignment = VerticalAlignment.Center;
                mTextBlock.Margin = new Thickness(TextMarginLeft, 0, 0, 0);
                mTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(mTextBlock, rowCnt);
                Grid.SetColumn(mTextBlock, 1);
                // rasiNum holds 1-based values, and subtracting 1 turns them into 0-based
                // KarakNames indices; a 0 in rasiNum would index -1 and throw.
                mTextBlock.Text = KarakNames[rasiNum[i] - 1];
                g.Children.Add(mTextBlock);

                mTextBlock = new TextBlock();
                mTextBlock.FontSize = SmallFontSize2;
                mTextBlock.FontFamily = Fonts.TextFamily05;
                mTextBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                mTextBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                mTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
                mTextBlock.VerticalAlignment = VerticalAlignment.Center;
                mTextBlock.Margin = new Thickness(TextMarginLeft, 0, 0, 0);
                mTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(mTextBlock, rowCnt);
                Grid.SetColumn(mTextBlock, 2);
                // i - 1 maps planet rows 1 to 9 onto PlanetNames4 entries 0 to 8.
                mTextBlock.Text = PlanetNames4[i - 1];
                g.Children.Add(mTextBlock);

                mTextBlock = new TextBlock();
                mTextBlock.FontSize = SmallFontSize2;
                mTextBlock.FontFamily = Fonts.TextFamily05;
                mTextBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                mTextBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                mTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
                mTextBlock.VerticalAlignment = VerticalAlignment.Center;
                mTextBlock.Margin = new Thickness(TextMarginLeft, 0, 0, 0);
                mTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(mTextBlock, rowCnt);
                Grid.SetColumn(mTextBlock, 3);
                // avasthaNum values are used directly as AvasthaNames indices, so each must be
                // non-negative and within that array.
                mTextBlock.Text = AvasthaNames[avasthaNum[i]];
                g.Children.Add(mTextBlock);

                mTextBlock = new TextBlock();
                mTextBlock.FontSize = SmallFontSize2;
                mTextBlock.FontFamily = Fonts.TextFamily05;
                mTextBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                mTextBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                mTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
                mTextBlock.VerticalAlignment = VerticalAlignment.Center;
                mTextBlock.Margin = new Thickness(TextMarginLeft, 0, 0, 0);
                mTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(mTextBlock, rowCnt);
                Grid.SetColumn(mTextBlock, 4);
                // navamsaNum values index DeeptadiNames directly, with the same range requirement.
                mTextBlock.Text = DeeptadiNames[navamsaNum[i]];
                g.Children.Add(mTextBlock);

                mTextBlock = new TextBlock();
                mTextBlock.FontSize = SmallFontSize2;
                mTextBlock.FontFamily = Fonts.TextFamily05;
                mTextBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                mTextBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                mTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
                mTextBlock.VerticalAlignment = VerticalAlignment.Center;
                mTextBlock.Margin = new Thickness(TextMarginLeft, 0, 0, 0);
                mTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(mTextBlock, rowCnt);
                Grid.SetColumn(mTextBlock, 5);
                // dwadasNum values index SayanadiNames directly, with the same range requirement.
                mTextBlock.Text = SayanadiNames[dwadasNum[i]];
                g.Children.Add(mTextBlock);

                mTextBlock = new TextBlock();
                mTextBlock.FontSize = CellFontSize;
                mTextBlock.FontFamily = Fonts.TextFamily25;
                mTextBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                mTextBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                mTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
                mTextBlock.VerticalAlignment = VerticalAlignment.Center;
                mTextBlock.Margin = new Thickness(TextMarginLeft, 0, 0, 0);
                mTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(mTextBlock, rowCnt);
                Grid.SetColumn(mTextBlock, 6);
                // F2 gives two decimals in the current culture's number format, for example 3.456
                // prints as 3.46.
                mTextBlock.Text = $"{dwaBal[i]:F2}";
                g.Children.Add(mTextBlock);

                mTextBlock = new TextBlock();
                mTextBlock.FontSize = CellFontSize;
                mTextBlock.FontFamily = Fonts.TextFamily25;
                mTextBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                mTextBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                mTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
                mTextBlock.VerticalAlignment = VerticalAlignment.Center;
                mTextBlock.Margin = new Thickness(TextMarginLeft, 0, 0, 0);
                mTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(mTextBlock, rowCnt);
                Grid.SetColumn(mTextBlock, 7);
                // F0 rounds to a whole number before the " %" suffix, so 37.6 prints as "38 %".
                mTextBlock.Text = $"{ascPer[i]:F0}" + " %";
                g.Children.Add(mTextBlock);

                // The running total uses the unrounded float, so it can differ slightly from
                // adding the two-decimal values shown; for 2.50 and 3.25 it reaches 5.75.
                ascPerSum += dwaBal[i];
            }
            // The footer becomes row 13, and rowCnt keeps that value for the rule drawing below.
            g.RowDefinitions.Add(new RowDefinition());
            rowCnt++;
            mTextBlock = new TextBlock();
            mTextBlock.FontSize = FooterFontSize;
            mTextBlock.FontFamily = Fonts.TextFamily01;
            mTextBlock.FontWeight = GetFontWeight(Fonts.TextStyle01);
            mTextBlock.FontStyle = GetFontStyle(Fonts.TextStyle01);
            mTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
            mTextBlock.VerticalAlignment = VerticalAlignment.Center;
            mTextBlock.Margin = new Thickness(TextMarginLeft, 0, 0, 0);
            mTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor25);
            Grid.SetRow(mTextBlock, rowCnt);
            Grid.SetColumn(mTextBlock, 0);
            // HeaderTexts[11] is the "tRashmi" segment 4, the label for the total.
            mTextBlock.Text = HeaderTexts[11];
            g.Children.Add(mTextBlock);

            mTextBlock = new TextBlock();
            mTextBlock.FontFamily = Fonts.TextFamily25;
            // AdjustedFontSize is the ChartType-dependent size chosen at the start of the method.
            mTextBlock.FontSize = AdjustedFontSize;
            mTextBlock.FontWeight = GetFontWeight(Fonts.TextStyle01);
            mTextBlock.FontStyle = GetFontStyle(Fonts.TextStyle01);
            mTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
            mTextBlock.VerticalAlignment = VerticalAlignment.Center;
            mTextBlock.Margin = new Thickness(TextMarginLeft, 0, 0, 0);
            mTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            Grid.SetRow(mTextBlock, rowCnt);
            Grid.SetColumn(mTextBlock, 6);
            // The total is printed with two decimals under the dwaBal column.
            mTextBlock.Text = $"{ascPerSum:F2}";
            g.Children.Add(mTextBlock);

            // The Border always wraps the table; without ShowBorder it keeps its default settings
            // and the table is added with no outline styling.
            Border bord = new Border();

            // Thickness, brush and corner radius are set only when ShowBorder is true.
            if (ShowBorder == true)
            {
                bord.BorderThickness = new Thickness(1);
                bord.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                bord.CornerRadius = new CornerRadius(BorderCornerRadius);
            }

            // colSpanNum is 7 and colSpanNum + 1 gives the eight table columns passed to the row
            // rule helpers.
            int colSpanNum = 7;
            // widthDivsn1 has seven entries, matching colSpanNum, and is passed together with
            // rowCnt (13).
            int[] widthDivsn1 = new int[] { 2, 3, 2, 3, 3, 2, 2 };
            this.AddStaggeredVerticalRules(ref g, widthDivsn1, rowCnt, colSpanNum);
            // With rowCnt at 13 this array is { 1, 3, 12 }; the last entry follows rowCnt, so
            // adding body rows shifts it automatically.
            int[] widthDivsn22 = new int[] { 1, 3, rowCnt - 1 };
            this.AddRowRules(ref g, widthDivsn22, colSpanNum + 1, 3);
            int[] widthDivsn32 = new int[] { 2 };
            // This call gets a single-entry array { 2 }, row 2 being the group heading row.
            this.AddRowRuleLines(ref g, widthDivsn32, 1, 5, 1);
            // 4 is the first planet row and rowCnt - 1 = 12 the last, across all eight columns.
            this.AddRangeRowRules(ref g, 4, colSpanNum + 1, rowCnt - 1);

            // firstColumn receives rowCnt, which is 13 at this point.
            int firstColumn = rowCnt;
            int[] borderEnds = new int[] { 0, 5, 6 };
            this.AddVerticalRulesAt(ref g, firstColumn, borderEnds, 1);

            // The nesting is table inside Border inside Viewbox inside brdhdr, so the Viewbox
            // scales the border together with the table.
            bord.Child = g;
            vboh.Child = bord;
            brdhdr.Children.Add(vboh);
            // The finished block is appended to Page, which collects every element placed on the
            // printed page.
            Page.Children.Add(brdhdr);
        }

    }
}
