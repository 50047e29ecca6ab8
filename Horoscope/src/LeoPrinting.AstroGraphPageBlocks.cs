/*
 * Builds the WPF elements for the printed astrology pages of this control: two framed header
 * blocks, a full-month and a half-month bar graph, a paged prediction text, a stretched section
 * title and a note block whose line spacing is tuned to its space. The drawing methods add their
 * finished element trees to Page. Five of them reset BaseOffset and call ComputeScale with their
 * block's width and height before they read ScaleX, ScaleY, WidthScale or HeightScale. Font sizes
 * go into the shared fields SmallFontSize2, TitleFontSize and TitleFontSize2, so each call
 * overwrites what the one before it set. DrawPredictionText consumes the shared gPredictionText
 * string and may start new pages itself, while DrawNoteText measures its lines first to settle
 * LineSpacing and then lays them out again.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Resources;
using DallaRa;

/// <summary>
/// This code is about page user interface for printing horoscope and predictions
/// </summary>
namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Draws a double-framed header with a yellow background: the resource title sits in a top
        /// row 30 units high, and the active set's name spans the two 20-unit rows below it, with
        /// every row height multiplied by ScaleY.
        /// </summary>
        void DrawHeaderBlock(double left, double right, double top, double bottom, double width, double height)
        {
            double unscaledLeft = left, rightMargin = right, bottomMargin = bottom; 
            BaseOffset = 0; // This is for normal page (to be 0 )
            // ComputeScale runs before any of the sizes below are worked out, because they all
            // read ScaleX, ScaleY, WidthScale or HeightScale.
            ComputeScale(width, height);
            // Fonts scale by the smaller of the two unit sizes so text stays in proportion
            // whichever page axis is stretched more. For example, ScaleX 1.2 and ScaleY 0.9
            // give fontScale 0.9.
            double fontScale = ScaleX;
            if (ScaleX > ScaleY)
                fontScale = ScaleY;
            // The casts truncate toward zero. A base plus padding of 11 at fontScale 0.9 gives 9.9,
            // which becomes 9, not 10.
            SmallFontSize2 = (int)((BaseSize + Padding) * fontScale);
            TitleFontSize = (int)((TitleFontBase + Padding) * fontScale);
            TitleFontSize2 = (int)((TitleFontBase2 + Padding) * fontScale);
            double scaledLeft, scaledTop;
            scaledLeft = ScaleHorizontal(unscaledLeft);
            scaledTop = ScaleVertical(top);
            StackPanel stackOuterPanel = new StackPanel();
            stackOuterPanel.Width = width * WidthScale;
            stackOuterPanel.Height = height * HeightScale;
            // Only left and top go through ScaleHorizontal and ScaleVertical; right and bottom
            // enter the margin exactly as passed.
            stackOuterPanel.Margin = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
            Border outerRectangular = new Border();
            outerRectangular.BorderThickness = new Thickness(1, 1, 1, 1);
            outerRectangular.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            outerRectangular.Width = width * WidthScale;
            outerRectangular.Height = height * HeightScale;
            Border innerRectangular = new Border();
            innerRectangular.BorderThickness = new Thickness(1, 1, 1, 1);
            innerRectangular.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            // The inner border is 10 scaled units smaller than the outer one in each direction, so
            // the two one-unit borders show as a double frame; with ScaleX 1.5 and an outer width
            // of 300 the inner width is 285.
            innerRectangular.Width = width * WidthScale - 10 * ScaleX;
            innerRectangular.Height = height * HeightScale - 10 * ScaleY;
            outerRectangular.Child = innerRectangular;
            StackPanel stackInnerPanel = new StackPanel();
            stackInnerPanel.Width = width * WidthScale;
            stackInnerPanel.Height = height * HeightScale;
            stackInnerPanel.HorizontalAlignment = HorizontalAlignment.Stretch;
            stackInnerPanel.VerticalAlignment = VerticalAlignment.Center;
            Grid g = new Grid();
            // The grid takes the inner border's size so its rows fill the inner frame.
            g.Width = width * WidthScale - 10 * ScaleX;
            g.Height = height * HeightScale - 10 * ScaleY;
            g.ColumnDefinitions.Add(new ColumnDefinition());
            g.RowDefinitions.Add(new RowDefinition());
            g.RowDefinitions[0].Height = new GridLength(30 * ScaleY);
            g.RowDefinitions.Add(new RowDefinition());
            g.RowDefinitions[1].Height = new GridLength(20 * ScaleY);
            g.RowDefinitions.Add(new RowDefinition());
            g.RowDefinitions[2].Height = new GridLength(20 * ScaleY);
            Viewbox vb = new Viewbox();
            vb.Stretch = System.Windows.Media.Stretch.Uniform;
            TextBlock t = new TextBlock();
            t.FontSize = TitleFontSize2;
            t.FontFamily = Fonts.TextFamily11;
            t.FontWeight = FontWeights.Bold;
            t.HorizontalAlignment = HorizontalAlignment.Center;
            // Segment 10 of the expanded PrnAstroHeader resource supplies the title text, and
            // DrawMonthHeaderBlock reads the same segment.
            t.Text = GlobalState.ExpandTemplateSegments(StringResources.GetString("PrnAstroHeader"), ref StringResources)[10].Trim();
            t.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            t.TextAlignment = TextAlignment.Justify;
            t.VerticalAlignment = VerticalAlignment.Center;
            Grid.SetRow(t, 0);
            Grid.SetColumn(t, 0);
            g.Children.Add(t);
            // The yellow background is set on the grid, so it fills the whole inner frame behind
            // both text rows.
            g.Background = System.Windows.Media.Brushes.Yellow;
            t = new TextBlock();
            t.FontSize = TitleFontSize;
            t.FontFamily = Fonts.TextFamily25;
            t.FontWeight = FontWeights.Bold;
            t.HorizontalAlignment = HorizontalAlignment.Center;
            t.Text = DallaRa.GlobalFunction.ActiveSet.Name;
            t.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            t.TextAlignment = TextAlignment.Justify;
            t.VerticalAlignment = VerticalAlignment.Center;
            Grid.SetRow(t, 1);
            // The name spans rows 1 and 2, giving it 40 scaled units of height against the title's
            // 30.
            Grid.SetRowSpan(t, 2);
            Grid.SetColumn(t, 0);
            g.Children.Add(t);
            innerRectangular.Child = g;
            stackInnerPanel.Children.Add(outerRectangular);
            stackOuterPanel.Children.Add(stackInnerPanel);
            // The nesting runs grid, inner border, outer border, inner stack panel, outer stack
            // panel, and only the outermost panel, which carries the margin, is added to Page.
            Page.Children.Add(stackOuterPanel);
        }

        /// <summary>
        /// Uses the same double frame as DrawHeaderBlock but has no background and two equal rows.
        /// Each text sits in a StackPanel inside a Uniform Viewbox, so it scales to its row while
        /// keeping its proportions, and both texts use SmallFontSize2.
        /// </summary>
        void DrawMonthHeaderBlock(double left, double right, double top, double bottom, double width, double height)
        {
            double unscaledLeft = left, rightMargin = right, bottomMargin = bottom;
            BaseOffset = 0; // This is for normal page (to be 0 )
            ComputeScale(width, height);
            double fontScale = ScaleX;
            if (ScaleX > ScaleY)
                fontScale = ScaleY;
            SmallFontSize2 = (int)((BaseSize + Padding) * fontScale);
            // HeaderFontBase takes the place of TitleFontBase here, and the size is still
            // truncated by the int cast.
            TitleFontSize = (int)((HeaderFontBase + Padding) * fontScale);
            TitleFontSize2 = (int)((TitleFontBase2 + Padding) * fontScale);
            double scaledLeft, scaledTop;
            scaledLeft = ScaleHorizontal(unscaledLeft);
            scaledTop = ScaleVertical(top);
            StackPanel stackOuterPanel = new StackPanel();
            stackOuterPanel.Width = width * WidthScale;
            stackOuterPanel.Height = height * HeightScale;
            stackOuterPanel.Margin = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
            Border outerRectangular = new Border();
            outerRectangular.BorderThickness = new Thickness(1, 1, 1, 1);
            outerRectangular.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            outerRectangular.Width = width * WidthScale;
            outerRectangular.Height = height * HeightScale;
            Border innerRectangular = new Border();
            innerRectangular.BorderThickness = new Thickness(1, 1, 1, 1);
            innerRectangular.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            innerRectangular.Width = width * WidthScale - 10 * ScaleX;
            innerRectangular.Height = height * HeightScale - 10 * ScaleY;
            outerRectangular.Child = innerRectangular;
            StackPanel stackInnerPanel = new StackPanel();
            stackInnerPanel.Width = width * WidthScale;
            stackInnerPanel.Height = height * HeightScale;
            stackInnerPanel.VerticalAlignment = VerticalAlignment.Top;
            StackPanel stackPan = new StackPanel();
            stackPan.VerticalAlignment = VerticalAlignment.Top;
            stackPan.HorizontalAlignment = HorizontalAlignment.Stretch;
            // Only the first row's panel gets 3 units of space above and below.
            stackPan.Margin = new Thickness(0, 3, 0, 3);
            Grid g = new Grid();
            g.Width = width * WidthScale - 10 * ScaleX;
            g.Height = height * HeightScale - 10 * ScaleY;
            g.ColumnDefinitions.Add(new ColumnDefinition());
            g.RowDefinitions.Add(new RowDefinition());
            g.RowDefinitions.Add(new RowDefinition());
            Viewbox vb = new Viewbox();
            vb.Stretch = System.Windows.Media.Stretch.Uniform;
            TextBlock t = new TextBlock();
            t.FontSize = SmallFontSize2;
            t.FontFamily = Fonts.TextFamily11;
            t.FontWeight = FontWeights.Bold;
            t.HorizontalAlignment = HorizontalAlignment.Center;
            t.Text = GlobalState.ExpandTemplateSegments(StringResources.GetString("PrnAstroHeader"), ref StringResources)[10].Trim();
            t.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            t.TextAlignment = TextAlignment.Justify;
            t.VerticalAlignment = VerticalAlignment.Center;
            // The row is set on the Viewbox rather than the text block, because the Viewbox is the
            // grid's direct child.
            Grid.SetRow(vb, 0);
            Grid.SetColumn(vb, 0);
            stackPan.Children.Add(t);
            vb.Child = stackPan;
            g.Children.Add(vb);
            // A fresh panel and Viewbox are built for the second row, since a WPF element can have
            // only one parent.
            stackPan = new StackPanel();
            stackPan.VerticalAlignment = VerticalAlignment.Top;
            stackPan.HorizontalAlignment = HorizontalAlignment.Stretch;
            vb = new Viewbox();
            vb.Stretch = System.Windows.Media.Stretch.Uniform;
            t = new TextBlock();
            t.FontSize = SmallFontSize2;
            t.FontFamily = Fonts.TextFamily25;
            t.FontWeight = FontWeights.Bold;
            t.HorizontalAlignment = HorizontalAlignment.Center;
            t.Text = DallaRa.GlobalFunction.ActiveSet.Name;
            t.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            t.TextAlignment = TextAlignment.Justify;
            t.VerticalAlignment = VerticalAlignment.Center;
            Grid.SetRow(vb, 1);
            Grid.SetColumn(vb, 0);
            stackPan.Children.Add(t);
            vb.Child = stackPan;
            g.Children.Add(vb);
            innerRectangular.Child = g;
            stackInnerPanel.Children.Add(outerRectangular);
            stackOuterPanel.Children.Add(stackInnerPanel);
            Page.Children.Add(stackOuterPanel);
        }

        //
        //GRAPHS----------------------------------------------GRAPHS
        void DrawMonthGraph(byte b, byte e, double p, double s, double asw, double by, double awss, double aqsd)
        {
            // Draws a bar graph for one month. b decides how the start date is found and is also
            // passed as the chart type, and e is passed as the display mode. p, asw, s and by
            // become the left, top, right and bottom margins, and awss by aqsd is the block size.
            double unscaledLeft = p, rightMargin = s, bottomMargin = by;
            // The early return comes after local assignments only, so a disabled control adds
            // nothing to Page and changes no shared font or scale field.
            if (IsDisabled)
                return;
            BaseOffset = 0; // This is for normal page (to be 0 )
            ComputeScale(awss, aqsd);
            double scaledLeft = ScaleHorizontal(unscaledLeft);
            double scaledTop = ScaleVertical(asw);
            // Unlike the header blocks, the graph font uses the larger of WidthScale and
            // HeightScale: 0.8 and 1.1 give 1.1.
            double fontScale = WidthScale;
            if (HeightScale > WidthScale)
                fontScale = HeightScale;
            SmallFontSize2 = (int)((BaseSize + Padding) * fontScale);
            Grid g = new Grid();
            g.RowDefinitions.Add(new RowDefinition());
            g.ColumnDefinitions.Add(new ColumnDefinition());
            g.Width = (awss * WidthScale);
            g.Height = (aqsd * HeightScale);
            StackPanel v = new StackPanel();
            Grid glow = new Grid();
            glow.RowDefinitions.Add(new RowDefinition());
            glow.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox vb;
            glow.Margin = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
            glow.Width = (awss * WidthScale);
            glow.Height = (aqsd * HeightScale);
            glow.HorizontalAlignment = HorizontalAlignment.Left;
            Grid.SetRow(g, 0);
            Grid.SetColumn(g, 0);
            vb = new Viewbox();
            v = new StackPanel();
            // The date starts on the first day of the session's month. If b is 3 it moves
            // MonthOffset months, so a January session with offset 2 gives March 1. If b is 4 it
            // uses January 1 of the session year moved MonthOffset years. Any other b keeps the
            // current month.
            DateTime martdate = new DateTime(GlobalState.SessionStartTime.Year, GlobalState.SessionStartTime.Month, 1);
            if (b == 3)
            {
                martdate = martdate.AddMonths(MonthOffset);
            }
            else if (b == 4)
            {
                martdate = new DateTime(GlobalState.SessionStartTime.Year, 1, 1);
                martdate = martdate.AddYears(MonthOffset);
            }
            int maxValue = 0;
            // DaysInMonth is shared and indexed by month number, so February is reset to 28 on
            // every call before the leap-year test; that keeps a 29 from an earlier leap year from
            // carrying over, and February 2024 gets 29.
            GlobalState.DaysInMonth[2] = 28;
            if (CalculationHelpers.IsLeapYear(martdate.Year) == true)
            {
                GlobalState.DaysInMonth[2] = 29;
            }
            // The full month length becomes the day count, for example 30 for April.
            maxValue = Convert.ToInt32(GlobalState.DaysInMonth[martdate.Month]);
            // The date handed to the graph always falls on day 1 of the chosen month.
            DtType dt2 = default(DtType);
            dt2.Day = martdate.Day;
            dt2.Month = martdate.Month;
            dt2.Year = martdate.Year;
            LeoBarPrintGraph img = new LeoBarPrintGraph();
            vb = new Viewbox();
            Grid.SetRow(vb, 0);
            Grid.SetColumn(vb, 0);
            // Fill lets the graph stretch unevenly to the grid's exact width and height.
            vb.Stretch = System.Windows.Media.Stretch.Fill;
            img.SetSchemaName(GraphSchemaName);
            img.SetPackageType(1);
            img.SetCultureId(ChartType);
            img.SetChartCultureId(1);
            img.SetGraphCategory(1);
            img.SetChartType(b);
            img.SetDisplayMode(e);
            // Segments 2 and 3 of the expanded PrnAstroGraph resource become the graph's two line
            // captions, and the template is expanded again for each of them.
            img.SetLineOneText(GlobalState.ExpandTemplateSegments(StringResources.GetString("PrnAstroGraph"), ref StringResources)[2]);
            img.SetLineTwoText(GlobalState.ExpandTemplateSegments(StringResources.GetString("PrnAstroGraph"), ref StringResources)[3]);
            img.SetBirthDate(dt2);
            // The added-day count is 1 here and 2 in DrawHalfMonthGraph.
            img.SetAddedDayCount(1);
            img.SetMonthlyDayCount(maxValue);
            // All the setters run before ShowAstroGraph, which receives the block's pixel size,
            // the computed font size and both scale factors.
            img.ShowAstroGraph(awss * WidthScale, aqsd * HeightScale, SmallFontSize2, ScaleX, ScaleY);
            v.Children.Add(img);
            vb.Child = v;
            g.Children.Add(vb);
            glow.Children.Add(g);
            // glow carries the margin that places the graph, and it is the only element added to
            // Page.
            Page.Children.Add(glow);
        }

        /// <summary>
        /// Builds the same layout and picks the date by the same rules as DrawMonthGraph. Here the
        /// day count is halved, a third caption is added, the added-day count is 2, and the chart
        /// type and display mode are fixed at 3 and 1. b affects only the start date, and e is not
        /// read.
        /// </summary>
        void DrawHalfMonthGraph(byte b, byte e, double p, double s, double asw, double by, double awss, double aqsd)
        {
            double unscaledLeft = p, rightMargin = s, bottomMargin = by;
            if (IsDisabled)
                return;
            BaseOffset = 0; // This is for normal page (to be 0 )
            ComputeScale(awss, aqsd);
            double scaledLeft = ScaleHorizontal(unscaledLeft);
            double scaledTop = ScaleVertical(asw);
            double fontScale = WidthScale;
            if (HeightScale > WidthScale)
                fontScale = HeightScale;
            SmallFontSize2 = (int)((BaseSize + Padding) * fontScale);
            Grid g = new Grid();
            g.RowDefinitions.Add(new RowDefinition());
            g.ColumnDefinitions.Add(new ColumnDefinition());
            g.Width = (awss * WidthScale);
            g.Height = (aqsd * HeightScale);
            StackPanel v = new StackPanel();
            Grid glow = new Grid();
            glow.RowDefinitions.Add(new RowDefinition());
            glow.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox vb;
            glow.Margin = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
            glow.Width = (awss * WidthScale);
            glow.Height = (aqsd * HeightScale);
            glow.HorizontalAlignment = HorizontalAlignment.Left;
            Grid.SetRow(g, 0);
            Grid.SetColumn(g, 0);
            vb = new Viewbox();

            v = new StackPanel();

            DateTime martdate = new DateTime(GlobalState.SessionStartTime.Year, GlobalState.SessionStartTime.Month, 1);
            if (b == 3)
                martdate = martdate.AddMonths(MonthOffset);
            else if (b == 4)
            {
                martdate = new DateTime(GlobalState.SessionStartTime.Year, 1, 1);
                martdate = martdate.AddYears(MonthOffset);
            }
            int maxValue = 0;
            GlobalState.DaysInMonth[2] = 28;
            if (CalculationHelpers.IsLeapYear(martdate.Year) == true)
            {
                GlobalState.DaysInMonth[2] = 29;
            }
            // The month length is halved and rounded down: 31 gives 15, 30 gives 15, 29 gives 14
            // and 28 gives 14.
            maxValue = Convert.ToInt32(Math.Floor(GlobalState.DaysInMonth[martdate.Month] / 2.0));
            DtType dt = default(DtType);
            dt.Day = martdate.Day;
            dt.Month = martdate.Month;
            dt.Year = martdate.Year;
           
            LeoBarPrintGraph img = new LeoBarPrintGraph();
            vb = new Viewbox();
            Grid.SetRow(vb, 0);
            Grid.SetColumn(vb, 0);
            vb.Stretch = System.Windows.Media.Stretch.Fill;
            img.SetPackageType(1);
            img.SetSchemaName(GraphSchemaName);
            img.SetCultureId(ChartType);
            img.SetChartCultureId(1);
            img.SetGraphCategory(1);
            // The chart type and display mode are constants here rather than b and e.
            img.SetChartType(3);
            img.SetDisplayMode(1);
            img.SetLineOneText(GlobalState.ExpandTemplateSegments(StringResources.GetString("PrnAstroGraph"), ref StringResources)[2]);
            img.SetLineTwoText(GlobalState.ExpandTemplateSegments(StringResources.GetString("PrnAstroGraph"), ref StringResources)[3]);
            // Segment 4 of PrnAstroGraph supplies the third caption, which only the half-month
            // graph sets.
            img.SetLineThreeText(GlobalState.ExpandTemplateSegments(StringResources.GetString("PrnAstroGraph"), ref StringResources)[4]);
            img.SetBirthDate(dt);
            img.SetAddedDayCount(2);
            img.SetMonthlyDayCount(maxValue);
            img.ShowAstroGraph(awss * WidthScale, aqsd * HeightScale, SmallFontSize2, ScaleX, ScaleY);
            v.Children.Add(img);
            vb.Child = v;
            g.Children.Add(vb);
            glow.Children.Add(g);
            Page.Children.Add(glow);
        }

        //PRED1
        void DrawPredictionText(double h, double t, double p, double s, double f2, double f3)
        {
            // Lays out the note text as a bold heading followed by as many text pages as the text
            // needs. The text is copied into the shared gPredictionText and consumed from the
            // front, one fitted chunk per page. h is scaled into the left margin and p into the
            // top, t and s give the right and bottom margins, and f2 by f3 is the block size.
            double o = h;
            double t1 = t, s1 = s;
            string fittedText;
            BaseOffset = 0; // This is for normal page (to be 0 )
            ComputeScale(f2, f3);
            double ep = ScaleHorizontal(o);
            double ep1 = ScaleVertical(p);
            // Segment 0 of PrnAstroGraphNote is stored in the shared field, which the loop below
            // shortens as each page's chunk is placed.
            DallaRa.GlobalFunction.gPredictionText = GlobalState.ExpandTemplateSegments(StringResources.GetString("PrnAstroGraphNote"), ref StringResources)[0];

            StackPanel stackOuterPanel = new StackPanel();
            stackOuterPanel.VerticalAlignment = VerticalAlignment.Top;
            TextBox tb;
            StackPanel stackInnerPanel = new StackPanel();
            // The usable height comes from f3 times ScaleY, not HeightScale.
            double maxHeight = f3 * ScaleY;
            // divby, the smaller of the two scale factors, scales the prediction and title fonts.
            double divby = ScaleX;
            if (ScaleY < ScaleX)
                divby = ScaleY;
            stackOuterPanel.Width = f2 * WidthScale;
            stackOuterPanel.Height = f3 * HeightScale;
            stackOuterPanel.Margin = new Thickness(ep, ep1, t1, s1);
            SmallFontSize2 = (int)((PredictionFontBase + Padding) * divby);
            TitleFontSize = (int)(TitleFontBase * divby);
            TitleFontSize2 = (int)(SubTitleFontBase * divby);
            // Sizes from 10 to 26 are kept as they are. A smaller text size becomes 8 with a title
            // of 14, and a larger one becomes 26 with a title of 36. For example, a base plus
            // padding of 12 at divby 2.5 gives 30, which is clamped to 26.
            if (SmallFontSize2 < 10)
            {
                SmallFontSize2 = 8;
                TitleFontSize = 14;
            }
            else if (SmallFontSize2 > 26)
            {
                SmallFontSize2 = 26;
                TitleFontSize = 36;
            }
            // forDivHeight follows ScaleY but is held between the set values: 2.5 becomes 1.8, 0.5
            // becomes 0.8, and 1.2 stays 1.2.
            double forDivHeight = ScaleY;
            if (forDivHeight > 2)
                forDivHeight = 1.8;
            else if (forDivHeight < 0.6)
                forDivHeight = 0.8;
            tb = new TextBox();
            tb.IsReadOnly = true;
            tb.FontSize = TitleFontSize;
            tb.FontFamily = Fonts.TextFamily11;
            tb.FontWeight = FontWeights.Bold;
            tb.HorizontalAlignment = HorizontalAlignment.Center;
            tb.Margin = new Thickness(0, 0, 0, 20);
            tb.Text = "|| " + GlobalState.ExpandTemplateSegments(StringResources.GetString("AstrologyOptNm"), ref StringResources)[10] + " ||";
            tb.TextAlignment = TextAlignment.Justify;
            tb.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Disabled;
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            tb.BorderBrush = System.Windows.Media.Brushes.White;
            stackInnerPanel.Children.Add(tb);
            stackOuterPanel.Children.Add(stackInnerPanel);
            // The heading's 20-unit bottom margin and its font size come off the text height, so a
            // TitleFontSize of 18 on a height of 500 leaves 462.
            maxHeight -= 20 + TitleFontSize;
            int hh = 0;
            int nn = 0;
            double maxFontSize = 0;
            PredictionFont = Fonts.TextFamily11;
            while (true)
            {
                // FitTextLines gets the width, the height left and the remaining text. Its result
                // is used as the text box height and checked against maxHeight, and fittedText
                // receives the part of the text it placed.
                maxFontSize = FitTextLines(f2 * ScaleX, maxHeight, DallaRa.GlobalFunction.gPredictionText, forDivHeight, out fittedText);
                // The fit is accepted when it stays within maxHeight with at least 20 times
                // forDivHeight spare. Otherwise the height shrinks by 40 times forDivHeight and
                // one retry is taken, which is accepted whatever it returns. For example, at
                // forDivHeight 1 a result of 490 in 500 leaves 10, so the retry uses 460.
                if ((maxHeight - maxFontSize >= 20 * forDivHeight && maxFontSize <= maxHeight) || nn != 0)
                    break;
                maxHeight -= 40 * forDivHeight;
                nn++;
            }
            nn = 0;
            stackInnerPanel = new StackPanel();
            stackInnerPanel.HorizontalAlignment = HorizontalAlignment.Center;
            tb = new TextBox();
            tb.IsReadOnly = true;
            // The text box height is the value FitTextLines returned.
            tb.Height = maxFontSize;
            tb.Width = stackOuterPanel.Width;
            tb.TextWrapping = TextWrapping.Wrap;
            tb.FontSize = SmallFontSize2;
            tb.FontFamily = PredictionFont;
            tb.HorizontalAlignment = HorizontalAlignment.Center;
            tb.VerticalAlignment = VerticalAlignment.Top;
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor20);
            tb.Text = fittedText;
            tb.TextAlignment = TextAlignment.Justify;
            tb.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Disabled;
            tb.BorderBrush = System.Windows.Media.Brushes.White;
            stackInnerPanel.Children.Add(tb);
            while (true)
            {
                // The chunk just shown is cut from the front of gPredictionText by its length.
                // When nothing remains the loop ends, and the last panel is added after it.
                hh = fittedText.Length;
                DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(hh);
                if (DallaRa.GlobalFunction.gPredictionText.Length <= 0)
                    break;
                // Text is still left, so this page's panel is committed and AddSignSection runs
                // before the next page begins.
                stackOuterPanel.Children.Add(stackInnerPanel);
                Page.Children.Add(stackOuterPanel);
                AddSignSection(f2 * ScaleX, f3, PageNumber);
                if (nextPage)
                {
                    // With nextPage set, reaching MaxPages returns at once: the current panel is
                    // already on Page and the unplaced remainder stays in gPredictionText.
                    if (MaxPages == PageNumber2)
                        return;
                    else
                        PageNumber2++;
                }
                else
                {
                    // Without nextPage, a page is added and labelled with PageLabelPrefix and the
                    // continuation count, so a count of 3 gives the prefix followed by -[3].
                    PageNumber++;
                    AddCurrentPage();
                    PageNumber2++;
                    PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
                }
                // Continuation pages get the full height back, since no heading is drawn on them.
                maxHeight = f3 * ScaleY;
                // StartPage and AddTitle run before ComputeScale is called again, so the scale and
                // font sizes below are worked out after the new page is set up.
                StartPage();
                AddTitle(ColumnGap2, BlockHeight);
                stackOuterPanel = new StackPanel();
                stackOuterPanel.Margin = new Thickness(ep, ep1, t1, s1);
                BaseOffset = 0;
                ComputeScale(f2, f3);
                divby = ScaleX;
                if (ScaleY < ScaleX)
                    divby = ScaleY;
                stackOuterPanel.Width = f2 * WidthScale;
                stackOuterPanel.Height = f3 * HeightScale;
                SmallFontSize2 = (int)((PredictionFontBase + Padding) * divby);
                TitleFontSize = (int)(TitleFontBase * divby);
                TitleFontSize2 = (int)(SubTitleFontBase * divby);
                if (SmallFontSize2 < 10)
                {
                    SmallFontSize2 = 8;
                    TitleFontSize = 14;
                }
                else if (SmallFontSize2 > 26)
                {
                    SmallFontSize2 = 26;
                    TitleFontSize = 36;
                }
                forDivHeight = ScaleY;
                if (forDivHeight > 2)
                    forDivHeight = 1.8;
                else if (forDivHeight < 0.6)
                    forDivHeight = 0.8;
                // Only on continuation pages, chart types 1 and 3 with a scale below one recompute
                // the text size without Padding and add 2. This happens after the clamp, so the
                // size can fall below 8: a base of 10 at 0.5 gives 7.
                if (ChartType == 1 || ChartType == 3)
                {
                    if (divby < 1)
                    {
                        SmallFontSize2 = (int)((PredictionFontBase) * divby) + 2;
                    }
                }
                // The same two-try fit as on the first page, now against the full continuation
                // height.
                while (true)
                {
                    maxFontSize = FitTextLines(f2 * ScaleX, maxHeight, DallaRa.GlobalFunction.gPredictionText, forDivHeight, out fittedText);
                    if ((maxHeight - maxFontSize >= 20 * forDivHeight && maxFontSize <= maxHeight) || nn != 0)
                        break;
                    maxHeight -= 40 * forDivHeight;
                    nn++;
                }
                // nn is cleared so the next page again gets its one retry.
                nn = 0;
                stackInnerPanel = new StackPanel();
                stackInnerPanel.HorizontalAlignment = HorizontalAlignment.Center;
                stackInnerPanel.VerticalAlignment = VerticalAlignment.Top;
                tb = new TextBox();
                tb.IsReadOnly = true;
                tb.Height = maxFontSize;
                tb.Width = stackOuterPanel.Width;
                tb.TextWrapping = TextWrapping.Wrap;
                tb.FontSize = SmallFontSize2;
                tb.FontFamily = PredictionFont;
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.VerticalAlignment = VerticalAlignment.Top;
                tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor20);
                tb.Text = fittedText;
                tb.TextAlignment = TextAlignment.Justify;
                tb.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Disabled;
                tb.BorderBrush = System.Windows.Media.Brushes.White;
                stackInnerPanel.Children.Add(tb);
            }
            // The last chunk's panel is added here once the text is used up; earlier chunks were
            // added inside the loop.
            stackOuterPanel.Children.Add(stackInnerPanel);
            Page.Children.Add(stackOuterPanel);
        }
        
        /// <summary>
        /// Passes segment 10 of AstrologyOptNm, the text DrawPredictionText wraps in bars, to
        /// AddStretchedTitle with the block's edges and size unchanged.
        /// </summary>
        void DrawAstrologyTitle(double left, double right, double top, double bottom, double width, double height)
        {
            AddStretchedTitle(GlobalState.ExpandTemplateSegments(StringResources.GetString("AstrologyOptNm"), ref StringResources)[10], left, right, top, bottom, width, height);
        }

        /// <summary>
        /// Lays out the same note text as DrawPredictionText inside one block. A measuring pass
        /// first settles LineSpacing so the text fills BlockHeight2 without running over, and a
        /// second pass builds the visible block at that spacing.
        /// </summary>
        void DrawNoteText(double left, double right, double top, double bottom, double width, double height)
        {
            SetupColumnLayout(left, right, top, bottom, width, height);
            string mvPredMain = GlobalState.ExpandTemplateSegments(StringResources.GetString("PrnAstroGraphNote"), ref StringResources)[0];
            PredictionFont = Fonts.TextFamily11;
            ResetMeasure();
            // prediction begins here            
            string[] st = mvPredMain.Split(new[] { "\r\n" }, StringSplitOptions.None);
            // st holds the note split at CRLF with empty entries kept, so blank lines survive as
            // empty strings; s1 holds the current line and s2 its fitted part.
            string s1 = "";
            string s2 = "";
            // The measuring block has a fixed height of BlockHeight2 and the content panel's
            // width.
            SectionPanel = new StackPanel();
            PredictionBlock = new TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);
            int ee1 = 0;
            double myy = 0;
            // nextPage2 records that the spacing has already been raised once.
            bool nextPage2 = false;
            while (true)
            {
                int n = 0;
                while (n < st.Length)
                {
                    s1 = st[n];
                    // Empty lines are skipped while OverflowState is zero. Once it is nonzero they
                    // are counted in EmptyLineCount and add an empty string.
                    if (OverflowState != 0 || st[n] != "")
                    {
                        if (s1.Length == 0)
                            EmptyLineCount++;
                        // Each nonempty line goes to AppendFittedLine with its CRLF put back, and
                        // the value it returns becomes myy, the height later checked against
                        // BlockHeight2.
                        if (s1.Length > 0)
                            myy = AppendFittedLine(width * ScaleX, BlockHeight2, s1 + "\r\n", LineSpacing2, out s2, ref OverflowState, st.Length);
                        else
                        {
                            s2 = "";
                        }
                        // AppendText returns how many characters of the line it took, and the rest
                        // stays in s1, so a nonempty s1 means the line did not fit.
                        ee1 = TextLayout.AppendText(s2, s1, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor20, PredictionBlock);
                        s1 = s1.Substring(ee1);
                        if (s1.Length > 0)
                        {
                            // If the spacing was raised in an earlier pass, it is stepped back by
                            // one and measuring stops with OverflowState at 100.
                            if (nextPage2)
                            {
                                LineSpacing--;
                                OverflowState = 100;
                                break;
                            }
                            else
                            {
                                // At a spacing of 1 or less no tighter setting is tried. Otherwise
                                // the spacing drops by one and measuring restarts from the first
                                // line, and continue skips the n++ below.
                                if (LineSpacing <= 1)
                                {
                                    OverflowState = 100;
                                    break;
                                }
                                LineSpacing--;
                                n = 0;
                                ResetMeasure();
                                continue;
                            }
                        }
                    }
                    n++;
                }
                // Measuring stops when fewer than 30 units are free or an overflow ended the pass;
                // otherwise the spacing rises by one and every line is measured again. For
                // example, with BlockHeight2 at 600, a myy of 540 is below 570, so the spacing
                // goes up, while 580 stops it.
                if (!(myy < BlockHeight2 - 30) || OverflowState == 100)
                    break;
                nextPage2 = true;
                LineSpacing++;
                ResetMeasure();
            }
            // The measured state is cleared before the visible block is built at the settled
            // spacing.
            ResetMeasure();
            SectionPanel = new StackPanel();
            // This block has no fixed Height, unlike the measuring one.
            PredictionBlock = new TextBlock();
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            // Every line is laid out once with the settled spacing, and here the count that
            // AppendText returns is not used.
            for (int i = 0; i < st.Length; i++)
            {
                s1 = st[i];
                if (OverflowState != 0 || st[i] != "")
                {
                    if (s1.Length == 0)
                        EmptyLineCount++;
                    if (s1.Length > 0)
                        myy = AppendFittedLine(width * ScaleX, BlockHeight2, s1 + "\r\n", LineSpacing2, out s2, ref OverflowState, st.Length);
                    else
                    {
                        s2 = "";
                    }
                    TextLayout.AppendText(s2, s1, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor20, PredictionBlock);
                }
            }
            // The section is added to ContentPanel, and ContentPanel to Page, only after the whole
            // text is in the block.
            SectionPanel.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionPanel);
            Page.Children.Add(ContentPanel);
            // LineSpacing is set back to 22 at the end, so the next caller does not inherit the
            // spacing tuned here.
            LineSpacing = 22;
        }
    }

}
