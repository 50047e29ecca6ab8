/*
 * Builds blocks of WPF elements and adds each one to Page.Children: a header with model name,
 * print date and serial note, a framed name box with two names around a symbol row, a bar graph
 * for one month or one year, an option title and a wrapped dasha comment. Each drawing method
 * resets BaseOffset, calls ComputeScale with the block size, then reads ScaleX, ScaleY, WidthScale
 * and HeightScale to size fonts and elements. The methods write the instance fields
 * SmallFontSize2, TitleFontSize and TitleFontSize2. Values a method does not write stay as an
 * earlier block left them, so the call order decides what later text uses. Left and top are
 * converted through ScaleHorizontal and ScaleVertical after ComputeScale has run, while right and
 * bottom are placed in margins as given.
 */
using DallaRa;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using System;
using System.Data;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Resources;
using System.Windows.Documents;
using System.IO.Packaging;
using System.Windows.Markup;
using System.Windows.Xps.Packaging;
using System.Windows.Xps.Serialization;
using System.Windows.Xps;

namespace Horoscope
{
    /// <summary>
    /// LeoPrinting.xaml 的互動邏輯
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Adds a header to Page: the model name centred on the first row, and a second row holding
        /// the serial line on the left and today's date on the right, all inside a uniformly scaled
        /// Viewbox.
        /// </summary>
        private void DrawModelHeader(double left, double right, double top, double bottom, double width, double height)
        {
            // BaseOffset is reset before ComputeScale so the margins computed below do not carry an offset
            // left by an earlier block.
            BaseOffset = 0;
            ComputeScale(width, height);
            double marginLeft = ScaleHorizontal(left);
            double marginTop = ScaleVertical(top);
            // The smaller of ScaleX and ScaleY is used so fonts fit both the width and the height of
            // the block.
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            // The (int) cast truncates rather than rounds: if TitleBaseSize plus Padding were 14
            // and scale were 0.85, the product 11.9 would be stored as 11.
            SmallFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            // TitleFontSize is not read again in this method but stays set on the instance for any
            // later block that uses it; DrawNameBlock, for one, does not overwrite it.
            TitleFontSize = (int)((HeaderFontBase + Padding) * scale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            new DegreeFormatter();
            // One column and two rows: row 0 holds the model line, and row 1 is shared by two
            // labels that differ only in horizontal alignment. The date and the serial line
            // therefore sit at opposite ends of the same line without extra columns.
            Grid tpgridbig = new Grid();
            // This inner grid matches gridBig in size; the Uniform Viewbox then scales the whole
            // label group to fit while keeping its aspect ratio.
            tpgridbig.Width = width * WidthScale;
            tpgridbig.Height = height * HeightScale;
            tpgridbig.ColumnDefinitions.Add(new ColumnDefinition());
            tpgridbig.RowDefinitions.Add(new RowDefinition());
            tpgridbig.RowDefinitions.Add(new RowDefinition());
            System.Windows.Controls.TextBlock dynamicTodayLabel;
            Grid gridBig = new Grid();
            gridBig.RowDefinitions.Add(new RowDefinition());
            gridBig.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox tpview1 = new Viewbox();
            gridBig.Margin = new Thickness(marginLeft, marginTop, right, bottom);
            gridBig.Width = width * WidthScale;
            gridBig.Height = height * HeightScale;
            gridBig.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(tpview1, 0);
            Grid.SetColumn(tpview1, 0);
            // Left alignment keeps the scaled header against the left margin when uniform scaling
            // leaves spare width.
            tpview1.HorizontalAlignment = HorizontalAlignment.Left;
            tpview1.Stretch = System.Windows.Media.Stretch.Uniform;
            // The same local is reused for all three labels; each TextBlock is added to tpgridbig
            // before the variable is reassigned, so the grid keeps every earlier label.
            dynamicTodayLabel = new System.Windows.Controls.TextBlock();
            // Chart types 0 and 11 use SmallFontSize2; all other types use a font 4 points below
            // TitleBaseSize, scaled the same way.
            if (ChartType != 0 && ChartType != 11)
            {
                dynamicTodayLabel.FontSize = (TitleBaseSize - 4) * scale;
            }
            else
            {
                dynamicTodayLabel.FontSize = SmallFontSize2;
            }
            dynamicTodayLabel.FontFamily = Fonts.TextFamily25;
            dynamicTodayLabel.FontWeight = FontWeights.Bold;
            dynamicTodayLabel.HorizontalAlignment = HorizontalAlignment.Center;
            dynamicTodayLabel.VerticalAlignment = VerticalAlignment.Top;
            dynamicTodayLabel.Foreground = new SolidColorBrush(ChartData.ChartColors.ThemeColor14);
            Grid.SetRow(dynamicTodayLabel, 0);
            Grid.SetColumn(dynamicTodayLabel, 0);
            dynamicTodayLabel.Text = "Model: " + modelName;
            tpgridbig.Children.Add(dynamicTodayLabel);
            // The date shown is the moment of printing, taken from the system clock, not a date
            // from the chart data; DateToStr formats it from the Day, Month and Year fields set
            // here.
            DtType dt;
            dt = default(DtType);
            DateTime dn;
            dn = DateTime.Now;
            dt.Day = dn.Day;
            dn = DateTime.Now;
            dt.Month = dn.Month;
            dn = DateTime.Now;
            dt.Year = dn.Year;
            dynamicTodayLabel = new TextBlock();
            // Same size rule as the model label, so all three header labels come out in one font
            // size.
            if (ChartType != 0 && ChartType != 11)
            {
                dynamicTodayLabel.FontSize = (TitleBaseSize - 4) * scale;
            }
            else
            {
                dynamicTodayLabel.FontSize = SmallFontSize2;
            }
            dynamicTodayLabel.FontFamily = Fonts.TextFamily25;
            dynamicTodayLabel.FontWeight = FontWeights.Bold;
            dynamicTodayLabel.HorizontalAlignment = HorizontalAlignment.Right;
            dynamicTodayLabel.VerticalAlignment = VerticalAlignment.Top;
            dynamicTodayLabel.Foreground = new SolidColorBrush(ChartData.ChartColors.ThemeColor14);
            // Row 1 with right alignment puts the date at the right end of the second line,
            // opposite the serial line set to the left below.
            Grid.SetRow(dynamicTodayLabel, 1);
            Grid.SetColumn(dynamicTodayLabel, 0);
            dynamicTodayLabel.Text = "Date: " + dt.DateToStr();
            tpgridbig.Children.Add(dynamicTodayLabel);
            dynamicTodayLabel = new TextBlock();
            if (ChartType != 0 && ChartType != 11)
            {
                dynamicTodayLabel.FontSize = (TitleBaseSize - 4) * scale;
            }
            else
            {
                dynamicTodayLabel.FontSize = SmallFontSize2;
            }
            dynamicTodayLabel.FontFamily = Fonts.TextFamily25;
            dynamicTodayLabel.FontWeight = FontWeights.Bold;
            dynamicTodayLabel.HorizontalAlignment = HorizontalAlignment.Left;
            dynamicTodayLabel.VerticalAlignment = VerticalAlignment.Top;
            dynamicTodayLabel.Foreground = new SolidColorBrush(ChartData.ChartColors.ThemeColor14);
            Grid.SetRow(dynamicTodayLabel, 1);
            Grid.SetColumn(dynamicTodayLabel, 0);
            // The serial line joins ChartData.InstallNote and PageNumber3 with " / ": a note "A12"
            // on page 3 gives "SrNo: A12 / 3".
            dynamicTodayLabel.Text = "SrNo: " + ChartData.InstallNote + " / " + PageNumber3;
            tpgridbig.Children.Add(dynamicTodayLabel);
            // Nesting runs from the labels to tpgridbig, then the Viewbox, then gridBig, then
            // Page; only gridBig carries the margin, so it alone positions the block on the page.
            tpview1.Child = tpgridbig;
            gridBig.Children.Add(tpview1);
            Page.Children.Add(gridBig);
        }

        /// <summary>
        /// Draws a double-framed box with four equal rows: a title built from two resource strings,
        /// the male name, a symbol glyph and the female name, all over a yellow background.
        /// </summary>
        private void DrawNameBlock(double left, double right, double top, double bottom, double width, double height)
        {
            BaseOffset = 0;
            ComputeScale(width, height);
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            // SmallFontSize2 is based on BaseSize here but on TitleBaseSize in the header, so the symbol
            // row has a different size from the header text.
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            double marginLeft = ScaleHorizontal(left);
            double marginTop = ScaleVertical(top);
            StackPanel st = new StackPanel();
            st.Width = width * WidthScale;
            st.Height = height * HeightScale;
            st.Margin = new Thickness(marginLeft, marginTop, right, bottom);
            // Two nested 1-unit borders in ThemeColor31 give a double-line frame around the names.
            Border outerBorder = new Border();
            outerBorder.BorderThickness = new Thickness(1, 1, 1, 1);
            outerBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.ThemeColor31);
            outerBorder.Width = width * WidthScale;
            outerBorder.Height = height * HeightScale;
            Border innerBorder = new Border();
            innerBorder.BorderThickness = new Thickness(1, 1, 1, 1);
            innerBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.ThemeColor31);
            // The inner frame is 10 units smaller than the outer one on each axis, scaled by ScaleX
            // across and ScaleY down, which leaves about 5 units of gap on each side.
            innerBorder.Width = width * WidthScale - 10 * ScaleX;
            innerBorder.Height = height * HeightScale - 10 * ScaleY;
            outerBorder.Child = innerBorder;
            StackPanel st1 = new StackPanel();
            st1.Width = width * WidthScale;
            st1.Height = height * HeightScale;
            st1.VerticalAlignment = VerticalAlignment.Top;
            StackPanel sa = new StackPanel();
            sa.VerticalAlignment = VerticalAlignment.Top;
            sa.HorizontalAlignment = HorizontalAlignment.Stretch;
            // Only this first StackPanel gets the vertical margin of 3; the StackPanels made for
            // the later rows have none.
            sa.Margin = new Thickness(0, 3, 0, 3);
            // Despite its name this is a Grid with one column and four rows; RowDefinition heights
            // default to one star each, so every row takes a quarter of the inner height.
            Grid dynamicTodayLabel1 = new Grid();
            dynamicTodayLabel1.Width = width * WidthScale - 10 * ScaleX;
            dynamicTodayLabel1.Height = height * HeightScale - 10 * ScaleY;
            dynamicTodayLabel1.ColumnDefinitions.Add(new ColumnDefinition());
            dynamicTodayLabel1.RowDefinitions.Add(new RowDefinition());
            dynamicTodayLabel1.RowDefinitions.Add(new RowDefinition());
            dynamicTodayLabel1.RowDefinitions.Add(new RowDefinition());
            dynamicTodayLabel1.RowDefinitions.Add(new RowDefinition());
            // The yellow background fills the whole inner grid behind all four rows.
            dynamicTodayLabel1.Background = Brushes.Yellow;
            // Each row's Viewbox scales its text to fit its quarter cell, so the printed size
            // follows the cell size and the text length more than the FontSize set below.
            Viewbox tpvi = new Viewbox();
            tpvi.Stretch = System.Windows.Media.Stretch.Uniform;
            TextBlock dynamicTodayLabel = new TextBlock();
            dynamicTodayLabel.FontSize = TitleFontSize2;
            dynamicTodayLabel.FontFamily = Fonts.TextFamily06;
            dynamicTodayLabel.FontWeight = GetFontWeight(Fonts.TextStyle06);
            dynamicTodayLabel.FontStyle = GetFontStyle(Fonts.TextStyle06);
            dynamicTodayLabel.HorizontalAlignment = HorizontalAlignment.Center;
            // Takes segment 9 of the expanded "PrnAstroHeader" text and segment 1 of
            // "DBPackageTypeNm", trims each and joins them with a space; the first resource must
            // yield at least ten segments and the second at least two, or the array index throws.
            dynamicTodayLabel.Text = ChartData.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroHeader"), ref LanguageResources)[9].Trim() + " " + ChartData.ExpandTemplateSegments(LanguageResources.GetString("DBPackageTypeNm"), ref LanguageResources)[1].Trim();
            dynamicTodayLabel.Foreground = new SolidColorBrush(ChartData.ChartColors.PrimaryBrushColor);
            dynamicTodayLabel.TextAlignment = TextAlignment.Justify;
            dynamicTodayLabel.VerticalAlignment = VerticalAlignment.Center;
            // The row is set on the Viewbox, not on the TextBlock, because the Viewbox is the
            // grid's direct child and only its Grid.Row setting places the cell.
            Grid.SetRow(tpvi, 0);
            Grid.SetColumn(tpvi, 0);
            sa.Children.Add(dynamicTodayLabel);
            tpvi.Child = sa;
            dynamicTodayLabel1.Children.Add(tpvi);
            // Fresh StackPanel and Viewbox instances are needed per row because a WPF element can
            // have only one logical parent; adding the earlier ones again would throw.
            sa = new StackPanel();
            sa.VerticalAlignment = VerticalAlignment.Top;
            sa.HorizontalAlignment = HorizontalAlignment.Stretch;
            tpvi = new Viewbox();
            tpvi.Stretch = System.Windows.Media.Stretch.Uniform;
            dynamicTodayLabel = new TextBlock();
            dynamicTodayLabel.FontSize = TitleFontSize2;
            dynamicTodayLabel.FontFamily = Fonts.TextFamily25;
            dynamicTodayLabel.FontWeight = GetFontWeight(Fonts.TextStyle06);
            dynamicTodayLabel.FontStyle = GetFontStyle(Fonts.TextStyle06);
            dynamicTodayLabel.HorizontalAlignment = HorizontalAlignment.Center;
            // Both names use TextFamily25 and ThemeColor10, while the title row uses TextFamily06
            // and PrimaryBrushColor, so the names stand apart from the heading.
            dynamicTodayLabel.Text = DallaRa.GlobalFunction.MaleSet.Name;
            dynamicTodayLabel.Foreground = new SolidColorBrush(ChartData.ChartColors.ThemeColor10);
            dynamicTodayLabel.TextAlignment = TextAlignment.Justify;
            dynamicTodayLabel.VerticalAlignment = VerticalAlignment.Center;
            Grid.SetRow(tpvi, 1);
            Grid.SetColumn(tpvi, 0);
            sa.Children.Add(dynamicTodayLabel);
            tpvi.Child = sa;
            dynamicTodayLabel1.Children.Add(tpvi);
            sa = new StackPanel();
            sa.VerticalAlignment = VerticalAlignment.Top;
            sa.HorizontalAlignment = HorizontalAlignment.Stretch;
            tpvi = new Viewbox();
            tpvi.Stretch = System.Windows.Media.Stretch.Uniform;
            dynamicTodayLabel = new TextBlock();
            dynamicTodayLabel.FontSize = SmallFontSize2;
            // The glyph drawn for "@" comes from the LeoPalmSymbol font, and this row is sized
            // from SmallFontSize2 rather than TitleFontSize2.
            dynamicTodayLabel.FontFamily = new FontFamily("LeoPalmSymbol");
            dynamicTodayLabel.FontWeight = FontWeights.Bold;
            dynamicTodayLabel.HorizontalAlignment = HorizontalAlignment.Center;
            dynamicTodayLabel.Text = "@";
            dynamicTodayLabel.Foreground = new SolidColorBrush(ChartData.ChartColors.ThemeColor05);
            dynamicTodayLabel.TextAlignment = TextAlignment.Justify;
            dynamicTodayLabel.VerticalAlignment = VerticalAlignment.Center;
            Grid.SetRow(tpvi, 2);
            Grid.SetColumn(tpvi, 0);
            sa.Children.Add(dynamicTodayLabel);
            tpvi.Child = sa;
            dynamicTodayLabel1.Children.Add(tpvi);
            sa = new StackPanel();
            sa.VerticalAlignment = VerticalAlignment.Top;
            sa.HorizontalAlignment = HorizontalAlignment.Stretch;
            tpvi = new Viewbox();
            tpvi.Stretch = System.Windows.Media.Stretch.Uniform;
            dynamicTodayLabel = new TextBlock();
            dynamicTodayLabel.FontSize = TitleFontSize2;
            dynamicTodayLabel.FontFamily = Fonts.TextFamily25;
            dynamicTodayLabel.FontWeight = GetFontWeight(Fonts.TextStyle06);
            dynamicTodayLabel.FontStyle = GetFontStyle(Fonts.TextStyle06);
            dynamicTodayLabel.HorizontalAlignment = HorizontalAlignment.Center;
            // The female name goes in row 3 with the same styling as the male name, so the two
            // names sit on either side of the symbol row.
            dynamicTodayLabel.Text = DallaRa.GlobalFunction.FemaleSet.Name;
            dynamicTodayLabel.Foreground = new SolidColorBrush(ChartData.ChartColors.ThemeColor10);
            dynamicTodayLabel.TextAlignment = TextAlignment.Justify;
            dynamicTodayLabel.VerticalAlignment = VerticalAlignment.Center;
            Grid.SetRow(tpvi, 3);
            Grid.SetColumn(tpvi, 0);
            sa.Children.Add(dynamicTodayLabel);
            tpvi.Child = sa;
            dynamicTodayLabel1.Children.Add(tpvi);
            // Nesting runs from the four-row grid to innerBorder, outerBorder, st1, st and Page;
            // st carries the margin that places the box.
            innerBorder.Child = dynamicTodayLabel1;
            st1.Children.Add(outerBorder);
            st.Children.Add(st1);
            Page.Children.Add(st);
        }

        /// <summary>
        /// This matches DrawNameBlock except that it uses ComputeScale, ScaleHorizontal and ScaleVertical for scale and
        /// margins, and its grid has no yellow background.
        /// </summary>
        private void DrawNameBlockPlain(double left, double right, double top, double bottom, double width, double height)
        {
            BaseOffset = 0;
            ComputeScale(width, height);
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            // Same font derivation as DrawNameBlock: the smaller scale axis applied to BaseSize
            // and TitleBaseSize, each plus Padding.
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            double marginLeft = ScaleHorizontal(left);
            double marginTop = ScaleVertical(top);
            StackPanel st = new StackPanel();
            st.Width = width * WidthScale;
            st.Height = height * HeightScale;
            st.Margin = new Thickness(marginLeft, marginTop, right, bottom);
            Border outerBorder = new Border();
            outerBorder.BorderThickness = new Thickness(1, 1, 1, 1);
            outerBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.ThemeColor31);
            outerBorder.Width = width * WidthScale;
            outerBorder.Height = height * HeightScale;
            Border innerBorder = new Border();
            innerBorder.BorderThickness = new Thickness(1, 1, 1, 1);
            innerBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.ThemeColor31);
            innerBorder.Width = width * WidthScale - 10 * ScaleX;
            innerBorder.Height = height * HeightScale - 10 * ScaleY;
            outerBorder.Child = innerBorder;
            StackPanel st1 = new StackPanel();
            st1.Width = width * WidthScale;
            st1.Height = height * HeightScale;
            st1.VerticalAlignment = VerticalAlignment.Top;
            StackPanel sa = new StackPanel();
            sa.VerticalAlignment = VerticalAlignment.Top;
            sa.HorizontalAlignment = HorizontalAlignment.Stretch;
            sa.Margin = new Thickness(0, 3, 0, 3);
            // With no Background set, whatever lies behind the frame shows through the four rows.
            Grid dynamicTodayLabel1 = new Grid();
            dynamicTodayLabel1.Width = width * WidthScale - 10 * ScaleX;
            dynamicTodayLabel1.Height = height * HeightScale - 10 * ScaleY;
            dynamicTodayLabel1.ColumnDefinitions.Add(new ColumnDefinition());
            dynamicTodayLabel1.RowDefinitions.Add(new RowDefinition());
            dynamicTodayLabel1.RowDefinitions.Add(new RowDefinition());
            dynamicTodayLabel1.RowDefinitions.Add(new RowDefinition());
            dynamicTodayLabel1.RowDefinitions.Add(new RowDefinition());
            Viewbox tpvi = new Viewbox();
            tpvi.Stretch = System.Windows.Media.Stretch.Uniform;
            TextBlock dynamicTodayLabel = new TextBlock();
            dynamicTodayLabel.FontSize = TitleFontSize2;
            dynamicTodayLabel.FontFamily = Fonts.TextFamily06;
            dynamicTodayLabel.FontWeight = GetFontWeight(Fonts.TextStyle06);
            dynamicTodayLabel.FontStyle = GetFontStyle(Fonts.TextStyle06);
            dynamicTodayLabel.HorizontalAlignment = HorizontalAlignment.Center;
            // Same resource segments as the other name block: index 9 of "PrnAstroHeader" and
            // index 1 of "DBPackageTypeNm".
            dynamicTodayLabel.Text = ChartData.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroHeader"), ref LanguageResources)[9].Trim() + " " + ChartData.ExpandTemplateSegments(LanguageResources.GetString("DBPackageTypeNm"), ref LanguageResources)[1].Trim();
            dynamicTodayLabel.Foreground = new SolidColorBrush(ChartData.ChartColors.PrimaryBrushColor);
            dynamicTodayLabel.TextAlignment = TextAlignment.Justify;
            dynamicTodayLabel.VerticalAlignment = VerticalAlignment.Center;
            Grid.SetRow(tpvi, 0);
            Grid.SetColumn(tpvi, 0);
            sa.Children.Add(dynamicTodayLabel);
            tpvi.Child = sa;
            dynamicTodayLabel1.Children.Add(tpvi);
            sa = new StackPanel();
            sa.VerticalAlignment = VerticalAlignment.Top;
            sa.HorizontalAlignment = HorizontalAlignment.Stretch;
            tpvi = new Viewbox();
            tpvi.Stretch = System.Windows.Media.Stretch.Uniform;
            dynamicTodayLabel = new TextBlock();
            dynamicTodayLabel.FontSize = TitleFontSize2;
            dynamicTodayLabel.FontFamily = Fonts.TextFamily25;
            dynamicTodayLabel.FontWeight = GetFontWeight(Fonts.TextStyle06);
            dynamicTodayLabel.FontStyle = GetFontStyle(Fonts.TextStyle06);
            dynamicTodayLabel.HorizontalAlignment = HorizontalAlignment.Center;
            dynamicTodayLabel.Text = DallaRa.GlobalFunction.MaleSet.Name;
            dynamicTodayLabel.Foreground = new SolidColorBrush(ChartData.ChartColors.ThemeColor10);
            dynamicTodayLabel.TextAlignment = TextAlignment.Justify;
            dynamicTodayLabel.VerticalAlignment = VerticalAlignment.Center;
            Grid.SetRow(tpvi, 1);
            Grid.SetColumn(tpvi, 0);
            sa.Children.Add(dynamicTodayLabel);
            tpvi.Child = sa;
            dynamicTodayLabel1.Children.Add(tpvi);
            sa = new StackPanel();
            sa.VerticalAlignment = VerticalAlignment.Top;
            sa.HorizontalAlignment = HorizontalAlignment.Stretch;
            tpvi = new Viewbox();
            tpvi.Stretch = System.Windows.Media.Stretch.Uniform;
            dynamicTodayLabel = new TextBlock();
            dynamicTodayLabel.FontSize = SmallFontSize2;
            dynamicTodayLabel.FontFamily = new FontFamily("LeoPalmSymbol");
            dynamicTodayLabel.FontWeight = FontWeights.Bold;
            dynamicTodayLabel.HorizontalAlignment = HorizontalAlignment.Center;
            dynamicTodayLabel.Text = "@";
            dynamicTodayLabel.Foreground = new SolidColorBrush(ChartData.ChartColors.ThemeColor05);
            dynamicTodayLabel.TextAlignment = TextAlignment.Justify;
            dynamicTodayLabel.VerticalAlignment = VerticalAlignment.Center;
            Grid.SetRow(tpvi, 2);
            Grid.SetColumn(tpvi, 0);
            sa.Children.Add(dynamicTodayLabel);
            tpvi.Child = sa;
            dynamicTodayLabel1.Children.Add(tpvi);
            sa = new StackPanel();
            sa.VerticalAlignment = VerticalAlignment.Top;
            sa.HorizontalAlignment = HorizontalAlignment.Stretch;
            tpvi = new Viewbox();
            tpvi.Stretch = System.Windows.Media.Stretch.Uniform;
            dynamicTodayLabel = new TextBlock();
            dynamicTodayLabel.FontSize = TitleFontSize2;
            dynamicTodayLabel.FontFamily = Fonts.TextFamily25;
            dynamicTodayLabel.FontWeight = GetFontWeight(Fonts.TextStyle06);
            dynamicTodayLabel.FontStyle = GetFontStyle(Fonts.TextStyle06);
            dynamicTodayLabel.HorizontalAlignment = HorizontalAlignment.Center;
            dynamicTodayLabel.Text = DallaRa.GlobalFunction.FemaleSet.Name;
            dynamicTodayLabel.Foreground = new SolidColorBrush(ChartData.ChartColors.ThemeColor10);
            dynamicTodayLabel.TextAlignment = TextAlignment.Justify;
            dynamicTodayLabel.VerticalAlignment = VerticalAlignment.Center;
            Grid.SetRow(tpvi, 3);
            Grid.SetColumn(tpvi, 0);
            sa.Children.Add(dynamicTodayLabel);
            tpvi.Child = sa;
            dynamicTodayLabel1.Children.Add(tpvi);
            innerBorder.Child = dynamicTodayLabel1;
            st1.Children.Add(outerBorder);
            st.Children.Add(st1);
            Page.Children.Add(st);
        }

        /// <summary>
        /// Draws a LeoBarPrintGraph for one period: chartType 3 selects a month and chartType 4 a
        /// year, each moved by MonthOffset from the session start, and the graph is stretched to
        /// fill the block.
        /// </summary>
        private void DrawMonthGraph(byte chartType, byte displayMode, int category, double left, double right, double top, double bottom, double width, double height)
        {
            BaseOffset = 0;
            ComputeScale(width, height);
            double marginLeft = ScaleHorizontal(left);
            double marginTop = ScaleVertical(top);
            // This uses the larger of the two scale factors, while the header and name blocks use
            // the smaller of ScaleX and ScaleY, so graph text grows with the wider stretch.
            double scale = WidthScale;
            if (HeightScale > WidthScale)
            {
                scale = HeightScale;
            }
            // The font here comes from WidthScale and HeightScale rather than ScaleX and ScaleY,
            // and is passed to the graph as its text size.
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            Grid gridBig = new Grid();
            gridBig.RowDefinitions.Add(new RowDefinition());
            gridBig.ColumnDefinitions.Add(new ColumnDefinition());
            gridBig.Width = width * WidthScale;
            gridBig.Height = height * HeightScale;
            StackPanel sa;
            // tid holds the margin and left alignment that place the block; gridBig inside it only
            // holds the Viewbox cell.
            Grid tid = new Grid();
            tid.RowDefinitions.Add(new RowDefinition());
            tid.ColumnDefinitions.Add(new ColumnDefinition());
            tid.Margin = new Thickness(marginLeft, marginTop, right, bottom);
            tid.Width = width * WidthScale;
            tid.Height = height * HeightScale;
            tid.HorizontalAlignment = HorizontalAlignment.Left;
            Grid.SetRow(gridBig, 0);
            Grid.SetColumn(gridBig, 0);
            sa = new StackPanel();
            // Starts from day 1 of the session start month and year, whatever day the session
            // began on.
            DateTime ric = new DateTime(ChartData.SessionStartTime.Year, ChartData.SessionStartTime.Month, 1);
            // For chartType 3, AddMonths rolls across years, so an offset of 2 from month 11 lands
            // on month 1 of the next year; for chartType 4 the start is day 1 of month 1 moved by
            // whole years; any other type keeps the first of the session month.
            if (chartType == 3)
            {
                ric = ric.AddMonths(MonthOffset);
            }
            else if (chartType == 4)
            {
                ric = new DateTime(ChartData.SessionStartTime.Year, 1, 1);
                ric = ric.AddYears(MonthOffset);
            }
            // DaysInMonth is shared chart data; February's entry at index 2 is first reset to 28
            // so a 29 left by an earlier leap year does not carry over, then set to 29 when the
            // year of ric is a leap year. It is written before the graph is configured and drawn.
            ChartData.DaysInMonth[2] = 28;
            if (DegreeFormatter.IsLeapYear(ric.Year))
            {
                ChartData.DaysInMonth[2] = 29;
            }
            // This value is passed only to SetMonthlyDayCount.
            int blankRows = 15;
            DtType img = default(DtType);
            img.Day = ric.Day;
            img.Month = ric.Month;
            img.Year = ric.Year;
            LeoBarPrintGraph dasaTypeGraph = new LeoBarPrintGraph();
            Viewbox tpvi = new Viewbox();
            Grid.SetRow(tpvi, 0);
            Grid.SetColumn(tpvi, 0);
            // Fill, unlike the Uniform stretch in the header and name blocks, lets the graph
            // distort to fill the cell exactly on both axes.
            tpvi.Stretch = System.Windows.Media.Stretch.Fill;
            dasaTypeGraph.SetSchemaName(FontSchemeName);
            dasaTypeGraph.SetPackageType(1);
            // SetCultureId receives the instance field ChartType, while SetChartType below
            // receives the chartType parameter; the two can differ.
            dasaTypeGraph.SetCultureId(ChartType);
            dasaTypeGraph.SetChartCultureId(1);
            dasaTypeGraph.SetGraphCategory(1);
            dasaTypeGraph.SetChartType(chartType);
            dasaTypeGraph.SetDisplayMode(displayMode);
            // Both line texts come from segments 2 and 3 of "PrnAstroGraph" and are used without
            // trimming, unlike the name block title.
            dasaTypeGraph.SetLineOneText(ChartData.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroGraph"), ref LanguageResources)[2]);
            dasaTypeGraph.SetLineTwoText(ChartData.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroGraph"), ref LanguageResources)[3]);
            dasaTypeGraph.SetBirthDate(img);
            dasaTypeGraph.SetAddedDayCount(2);
            dasaTypeGraph.SetMonthlyDayCount(blankRows);
            // All setters run before this call, which also receives the scaled block size,
            // SmallFontSize2 and both scale axes so the graph lays itself out in the same units as
            // the page.
            dasaTypeGraph.ShowAstroGraphForCategory(category, width * WidthScale, height * HeightScale, SmallFontSize2, ScaleX, ScaleY);
            sa.Children.Add(dasaTypeGraph);
            tpvi.Child = sa;
            gridBig.Children.Add(tpvi);
            tid.Children.Add(gridBig);
            Page.Children.Add(tid);
        }

        /// <summary>
        /// Builds a one-line title from segment 10 of "AstrologyOptNm", a space, Separator twice, a
        /// space and one "AstrographOptNm" segment, then hands it to AddStretchedTitle. The option
        /// number is 1-based: option 1 picks segment 0, and an option of 0 or below gives a
        /// negative index that throws.
        /// </summary>
        private void PrintOptionLabel(int option, double left, double right, double top, double bottom, double width, double height)
        {
            string[] parts = new string[6];
            parts[0] = ChartData.ExpandTemplateSegments(LanguageResources.GetString("AstrologyOptNm"), ref LanguageResources)[10];
            parts[1] = " ";
            parts[2] = Separator;
            parts[3] = Separator;
            parts[4] = " ";
            parts[5] = ChartData.ExpandTemplateSegments(LanguageResources.GetString("AstrographOptNm"), ref LanguageResources)[option - 1];
            AddStretchedTitle(string.Concat(parts), left, right, top, bottom, width, height);
        }

        /// <summary>
        /// Writes a wrapped paragraph: the first line of "PrnDashaComment1" always, and a second
        /// line naming the dasha and its scale text only when GetFontScale(value) is above zero.
        /// </summary>
        private void DrawDashaComment(byte chartType, int value, byte dashaIndex, double left, double right, double top, double bottom, double width, double height)
        {
            BaseOffset = 0;
            ComputeScale(width, height);
            double marginLeft = ScaleHorizontal(left);
            double marginTop = ScaleVertical(top);
            double scale = WidthScale;
            if (HeightScale > WidthScale)
            {
                scale = HeightScale;
            }
            // Averaging with 1 halves the distance from 1, so a scale of 2.0 becomes 1.5 and 0.6
            // becomes 0.8; text grows and shrinks more gently than the block.
            scale = (scale + 1) / 2;
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            // SmallFontSize2 is clamped to 10 through 26, and only at a clamp are the title sizes
            // also set; between the bounds they keep earlier values. If BaseSize plus Padding were
            // 12 and scale 0.8, 9.6 truncates to 9 and is raised to 10, with TitleFontSize 16 and
            // TitleFontSize2 12.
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
            // The panel gets a width but no height, so it grows downward with the wrapped text.
            StackPanel st = new StackPanel();
            st.Width = width * WidthScale;
            st.Margin = new Thickness(marginLeft, marginTop, right, bottom);
            st.VerticalAlignment = VerticalAlignment.Top;
            st.HorizontalAlignment = HorizontalAlignment.Stretch;
            string scaleText = "";
            string dashaName;
            int fontScale;
            string comment;
            string[] ts;
            System.Windows.Controls.TextBlock txt;
            // Four resource texts are joined with ChartData.SegmentSeparator and passed through
            // ExpandTemplateSegments again; dashaIndex then selects one entry of that result as
            // the dasha name.
            string[] dat = new string[7];
            dat[0] = LanguageResources.GetString("DasaOptNm");
            dat[1] = ChartData.SegmentSeparator;
            dat[2] = ChartData.ExpandTemplateSegments(LanguageResources.GetString("VPDashaOptNm"), ref LanguageResources)[1];
            dat[3] = ChartData.SegmentSeparator;
            dat[4] = ChartData.ExpandTemplateSegments(LanguageResources.GetString("LkVarshPhalOptNm"), ref LanguageResources)[5];
            dat[5] = ChartData.SegmentSeparator;
            dat[6] = ChartData.ExpandTemplateSegments(LanguageResources.GetString("VPDashaOptNm"), ref LanguageResources)[0];
            // HeaderTexts is an instance field, so this expanded list stays on the object after
            // the call.
            HeaderTexts = ChartData.ExpandTemplateSegments(String.Concat(dat), ref LanguageResources);
            dashaName = HeaderTexts[(int)dashaIndex];
            fontScale = GetFontScale(value);
            // AppendSegment receives the instance field ChartType, not the chartType parameter of
            // this method.
            scaleText = ChartData.AppendSegment(fontScale.ToString(), ChartType);
            ts = ChartData.ExpandTemplateSegments(LanguageResources.GetString("PrnDashaComment1"), ref LanguageResources);
            comment = ts[0];
            // A fontScale of 0 or below leaves only the first comment line, so neither the dasha
            // name nor the scale text appears.
            if (fontScale > 0)
            {
                // Placeholders are filled with string Replace, not string.Format, so other braces
                // in the text stay as they are; "\r\n" starts the second line inside the
                // TextBlock.
                comment = comment + "\r\n" + ts[1].Replace("{1}", dashaName).Replace("{2}", scaleText);
            }
            txt = new System.Windows.Controls.TextBlock();
            txt.Width = st.Width;
            txt.Height = st.Height;
            // LineHeight uses the same damped scale as the font so line spacing keeps pace with
            // the text size.
            txt.LineHeight = LineSpacing * scale;
            txt.TextWrapping = TextWrapping.Wrap;
            txt.FontSize = SmallFontSize2;
            // Body text takes font family, weight and style from the TextFamily01 and TextStyle01
            // settings, apart from the fonts used by the header and name blocks.
            txt.FontFamily = Fonts.TextFamily01;
            txt.FontWeight = GetFontWeight(Fonts.TextStyle01);
            txt.FontStyle = GetFontStyle(Fonts.TextStyle01);
            txt.HorizontalAlignment = HorizontalAlignment.Center;
            txt.VerticalAlignment = VerticalAlignment.Top;
            txt.Foreground = new SolidColorBrush(ChartData.ChartColors.ThemeColor25);
            txt.Text = comment;
            txt.TextAlignment = TextAlignment.Justify;
            st.Children.Add(txt);
            Page.Children.Add(st);
        }
    }
}
