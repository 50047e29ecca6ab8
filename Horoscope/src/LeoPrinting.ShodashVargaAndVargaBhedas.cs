/*
 * Builds two printable tables on the LeoPrinting control's Page: a sixteen-row grid with ten
 * columns of sign names, and a nine-row grid of four number-plus-name scores. Both methods follow
 * the same order: reset BaseOffset, call ComputeScale, scale the left and top margins, derive the
 * font sizes from the smaller of ScaleX and ScaleY, build a Grid of fixed-width columns row by
 * row, and wrap it in a Fill-stretched Viewbox inside a margined single-cell Grid that is appended
 * to Page. Each method runs an Astronomy calculation before filling cells. The font size fields,
 * HeaderTexts and Latitudes are instance state that each call overwrites.
 */
using DallaRa;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Lays out the sixteen-varga table. Only left and top go through the scale helpers; right
        /// and bottom reach the outer margin unchanged, and MaxWidth and MaxHeight set both
        /// ComputeScale and the final sizes.
        /// </summary>
        private void BuildShodashVargaGrid(double left, double right, double top, double bottom, double MaxWidth, double MaxHeight)
        {
            double MarginLeft = left; double MarginRight = right; double MarginBottom = bottom;
            double Height = MaxHeight;
            // BaseOffset is reset to 0 before ComputeScale and the margin helpers run.
            BaseOffset = 0;
            ComputeScale(MaxWidth, MaxHeight);
            double LeftMar = ScaleHorizontal(MarginLeft);
            double TopMar = ScaleVertical(top);
            double _scaleFact1 = ScaleX;
            // The fonts use the smaller of ScaleX and ScaleY, so text fits both ways. For example,
            // with ScaleX 1.2 and ScaleY 0.9 the factor is 0.9. With BaseSize 10 and Padding 2 that
            // gives (12 * 0.9) = 10.8, which the int cast cuts to 10.
            if (ScaleX > ScaleY) _scaleFact1 = ScaleY;
            // These font sizes are fields, not locals. Both builders write them, so each table
            // uses the values from its own ComputeScale call.
            SmallFontSize2 = (int)((BaseSize + Padding) * _scaleFact1);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * _scaleFact1);
            LabelFontSize = (int)((LabelBaseSize + Padding) * _scaleFact1);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * _scaleFact1);
            // The table's size is MaxWidth * WidthScale by MaxHeight * HeightScale, the same as
            // the outer grid pdfr, so the Viewbox maps it onto that area.
            Grid holder = new Grid();
            holder.Width = MaxWidth * WidthScale;
            holder.Height = Height * HeightScale;
            // There is one label column and ten body columns, all scaled by ScaleX. At ScaleX 1 the
            // table is 120 + 10 * 52 = 640 wide.
            ColumnDefinition mycol = new ColumnDefinition(); mycol.Width = new GridLength(120 * ScaleX); holder.ColumnDefinitions.Add(mycol);
            mycol = new ColumnDefinition(); mycol.Width = new GridLength(52 * ScaleX); holder.ColumnDefinitions.Add(mycol);
            mycol = new ColumnDefinition(); mycol.Width = new GridLength(52 * ScaleX); holder.ColumnDefinitions.Add(mycol);
            mycol = new ColumnDefinition(); mycol.Width = new GridLength(52 * ScaleX); holder.ColumnDefinitions.Add(mycol);
            mycol = new ColumnDefinition(); mycol.Width = new GridLength(52 * ScaleX); holder.ColumnDefinitions.Add(mycol);
            mycol = new ColumnDefinition(); mycol.Width = new GridLength(52 * ScaleX); holder.ColumnDefinitions.Add(mycol);
            mycol = new ColumnDefinition(); mycol.Width = new GridLength(52 * ScaleX); holder.ColumnDefinitions.Add(mycol);
            mycol = new ColumnDefinition(); mycol.Width = new GridLength(52 * ScaleX); holder.ColumnDefinitions.Add(mycol);
            mycol = new ColumnDefinition(); mycol.Width = new GridLength(52 * ScaleX); holder.ColumnDefinitions.Add(mycol);
            mycol = new ColumnDefinition(); mycol.Width = new GridLength(52 * ScaleX); holder.ColumnDefinitions.Add(mycol);
            mycol = new ColumnDefinition(); mycol.Width = new GridLength(52 * ScaleX); holder.ColumnDefinitions.Add(mycol);
            // RowStartFrom holds the index of the newest row. Every RowDefinitions.Add is paired
            // with an increment, so starting at -1 makes the first row 0. Every RowDefinition
            // keeps its default star height, so the rows share holder.Height equally, empty rows
            // included.
            int RowStartFrom = -1;
            //HEADER::
            holder.RowDefinitions.Add(new RowDefinition());
            RowStartFrom += 1;//0
            StackPanel ListDemog = new StackPanel();
            ListDemog.Orientation = System.Windows.Controls.Orientation.Vertical;
            ListDemog.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            // pdfr is a one-row, one-column grid that carries the page margins. The Viewbox sits
            // in its only cell.
            Grid pdfr = new Grid();
            pdfr.RowDefinitions.Add(new RowDefinition()); pdfr.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox printit = new Viewbox();
            pdfr.Margin = new Thickness(LeftMar, TopMar, MarginRight, MarginBottom);
            pdfr.Width = MaxWidth * WidthScale;
            pdfr.Height = Height * HeightScale;
            pdfr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(printit, 0); Grid.SetColumn(printit, 0);
            printit.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Fill scales width and height separately, so the table is stretched to the Viewbox's
            // space even when the proportions differ.
            printit.Stretch = System.Windows.Media.Stretch.Fill;
            // The calculation runs before any cell is built. The body then takes its values from
            // GlobalFunction.ActiveSet.ChartMatrix, not from bc.
            Astronomy bc = new Astronomy();
            bc.CallShodashVargaCalc();
            //::HEADER
            holder.RowDefinitions.Add(new RowDefinition());
            RowStartFrom += 1;//1
            TextBlock mytt = new TextBlock();
            mytt.FontSize = TitleFontSize2; mytt.FontFamily = this.Fonts.TextFamily06;
            mytt.FontWeight = GetFontWeight(this.Fonts.TextStyle06);
            mytt.FontStyle = GetFontStyle(this.Fonts.TextStyle06);
            mytt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            mytt.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            mytt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // RowStartFrom - 1 is row 0. With a span of 2 the title covers rows 0 and 1 across all
            // 11 columns. Only segment 0 of the expanded resource is shown.
            Grid.SetRow(mytt, RowStartFrom - 1); Grid.SetRowSpan(mytt, 2);
            Grid.SetColumn(mytt, 0); Grid.SetColumnSpan(mytt, 11);
            mytt.Text = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnShodashTableStr"), ref this.LanguageResources)[0];
            holder.Children.Add(mytt);
            //::Row Space.
            holder.RowDefinitions.Add(new RowDefinition());
            // Row 2 gets no children. It stays an empty spacer that still takes an equal star
            // share of the height.
            RowStartFrom += 1;//2
            //::TABLE HEADER RowStartFrom=3.
            holder.RowDefinitions.Add(new RowDefinition());
            RowStartFrom += 1;//3

            // These are the body row labels. Element 0 comes from PanchangSubOptNm segment 7, and
            // the rest come from AstroChartTypeNm segments in the order listed. Body row ii shows
            // element ii. The template is expanded again for each element.
            String[] listvb2 = new String[]{GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PanchangSubOptNm"), ref this.LanguageResources)[7], 
                GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[6],GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[7],  
                GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[8],GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[11], 
                GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[13],GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[14], 
                GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[16],GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[17], 
                GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[18],GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[19], 
                GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[20],GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[21], 
                GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[22],GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[23], 
                GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[24]};
            // Stored in the HeaderTexts field, which replaces any array set by an earlier call.
            this.HeaderTexts = listvb2;
            // The header row puts PlanetNames2[0] through PlanetNames2[9] into columns 1 to 10, so
            // PlanetNames2 needs at least ten entries. Column 0 of this row stays blank above the
            // labels.
            for (byte jj = 0; jj <= 9; jj++)
            {
                mytt = new TextBlock(); mytt.FontSize = HeaderFontSize; mytt.FontFamily = this.Fonts.TextFamily08;
                mytt.FontWeight = GetFontWeight(this.Fonts.TextStyle08);
                mytt.FontStyle = GetFontStyle(this.Fonts.TextStyle08);
                mytt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(mytt, RowStartFrom); Grid.SetColumn(mytt, 1 + jj);
                mytt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                mytt.Text = this.PlanetNames2[jj];
                holder.Children.Add(mytt);
            }//j
            // Each pass adds one row, so row ii lands at grid row ii + 4. For example, ii 0 goes
            // to row 4 and ii 15 goes to row 19, giving 20 rows in all.
            for (byte ii = 0; ii <= 15; ii++)
            {
                holder.RowDefinitions.Add(new RowDefinition());
                RowStartFrom += 1;//4
                mytt = new TextBlock();
                mytt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                mytt.FontSize = LabelFontSize; mytt.FontFamily = this.Fonts.TextFamily03;
                mytt.FontWeight = GetFontWeight(this.Fonts.TextStyle03);
                mytt.FontStyle = GetFontStyle(this.Fonts.TextStyle03);
                Grid.SetRow(mytt, RowStartFrom); Grid.SetColumn(mytt, 0);
                mytt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                mytt.Text = this.HeaderTexts[(int)ii];
                holder.Children.Add(mytt);
                for (byte jj = 0; jj <= 9; jj++)
                {
                    mytt = new TextBlock(); mytt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    mytt.FontSize = SmallFontSize2; mytt.FontFamily = this.Fonts.TextFamily05;
                    mytt.FontWeight = GetFontWeight(this.Fonts.TextStyle05);
                    mytt.FontStyle = GetFontStyle(this.Fonts.TextStyle05);
                    Grid.SetRow(mytt, RowStartFrom); Grid.SetColumn(mytt, 1 + jj);
                    mytt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    // ChartMatrix entries are read as 1-based, hence the - 1. A value of 5 shows
                    // SignNames[4]. Every entry in the first sixteen rows and ten columns must be
                    // at least 1 and no greater than SignNames.Length.
                    mytt.Text = SignNames[(int)GlobalFunction.ActiveSet.ChartMatrix[ii][jj] - 1];
                    holder.Children.Add(mytt);
                }
            }
            // This table gets no border. The grid goes straight into the Viewbox, the Viewbox into
            // pdfr, and pdfr onto Page.
            printit.Child = holder;
            pdfr.Children.Add(printit);
            Page.Children.Add(pdfr);
        }

        /// <summary>
        /// Lays out the varga-bhedas table: a title, a header row of four score columns, and nine
        /// body rows. Each body row pairs a planet name with four cells, and each cell holds a
        /// number followed by a name looked up from that number. It uses the same scaling and
        /// margin steps as BuildShodashVargaGrid.
        /// </summary>
        private void BuildVargaBhedasGrid(double left, double right, double top, double bottom, double MaxWidth, double MaxHeight)
        {
            double MarginLeft = left; double MarginRight = right; double MarginBottom = bottom;
            double Height = MaxHeight;
            BaseOffset = 0;
            ComputeScale(MaxWidth, MaxHeight);
            double LeftMar = ScaleHorizontal(MarginLeft);
            double TopMar = ScaleVertical(top);
            double _scaleFact1 = ScaleX;
            if (ScaleX > ScaleY) _scaleFact1 = ScaleY;
            SmallFontSize2 = (int)((BaseSize + Padding) * _scaleFact1);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * _scaleFact1);
            LabelFontSize = (int)((LabelBaseSize + Padding) * _scaleFact1);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * _scaleFact1);
            // CellFontSize is set only in this method. It sizes the numeric run in each score
            // cell, while SmallFontSize2 sizes the name that follows.
            CellFontSize = (int)((ValueBaseSize + Padding) * _scaleFact1);
            Grid holder = new Grid();
            holder.Width = MaxWidth * WidthScale;
            holder.Height = Height * HeightScale;
            // There is one body-name column and four score columns, each 128 * ScaleX wide.
            ColumnDefinition mycol = new ColumnDefinition(); mycol.Width = new GridLength(128 * ScaleX); holder.ColumnDefinitions.Add(mycol);
            mycol = new ColumnDefinition(); mycol.Width = new GridLength(128 * ScaleX); holder.ColumnDefinitions.Add(mycol);
            mycol = new ColumnDefinition(); mycol.Width = new GridLength(128 * ScaleX); holder.ColumnDefinitions.Add(mycol);
            mycol = new ColumnDefinition(); mycol.Width = new GridLength(128 * ScaleX); holder.ColumnDefinitions.Add(mycol);
            mycol = new ColumnDefinition(); mycol.Width = new GridLength(128 * ScaleX); holder.ColumnDefinitions.Add(mycol);
            int RowStartFrom = -1;
            //HEADER::
            holder.RowDefinitions.Add(new RowDefinition());//0
            RowStartFrom += 1;//0
            StackPanel ListDemog = new StackPanel();
            ListDemog.Orientation = System.Windows.Controls.Orientation.Vertical;
            ListDemog.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            Grid pdfr = new Grid();
            pdfr.RowDefinitions.Add(new RowDefinition()); pdfr.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox printit = new Viewbox();
            pdfr.Margin = new Thickness(LeftMar, TopMar, MarginRight, MarginBottom);
            pdfr.Width = MaxWidth * WidthScale;
            pdfr.Height = Height * HeightScale;
            pdfr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(printit, 0); Grid.SetColumn(printit, 0);
            printit.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            printit.Stretch = System.Windows.Media.Stretch.Fill;
            //vargaBhedas Detail::
            short[] vb1 = null, vb2 = null, vb3 = null, vb4 = null;
            Astronomy altk = new Astronomy();
            altk.CallVargaBhedasCalc(ref vb1, ref vb2, ref vb3, ref vb4);
            holder.RowDefinitions.Add(new RowDefinition());//1
            RowStartFrom += 1;//1
            TextBlock mytt = new TextBlock();
            mytt.FontSize = TitleFontSize2; mytt.FontFamily = this.Fonts.TextFamily06;
            mytt.FontWeight = GetFontWeight(this.Fonts.TextStyle06);
            mytt.FontStyle = GetFontStyle(this.Fonts.TextStyle06);
            mytt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            mytt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mytt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // The title starts at row 0 and spans rows 0 and 1 across all five columns. It is
            // centred both ways, unlike the top-aligned title of the sixteen-varga table.
            Grid.SetRow(mytt, RowStartFrom - 1); Grid.SetRowSpan(mytt, 2);
            Grid.SetColumn(mytt, 0); Grid.SetColumnSpan(mytt, 5);
            mytt.Text = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("ShodashvargaOptNm"), ref this.LanguageResources)[2];
            holder.Children.Add(mytt);
            //::Second Heading/Structure::  
            holder.RowDefinitions.Add(new RowDefinition());
            RowStartFrom += 1;//2
            // The header text for column i is segment i joined to segment 5. For example, column 1
            // shows Latitudes[1] + Latitudes[5]. The expanded resource therefore needs at least
            // six segments.
            this.Latitudes = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("tVarga&Vimsopaka"), ref this.LanguageResources);
            // The header cells fill columns 1 to 4 of row 2. Column 0 stays blank above the planet
            // names.
            for (byte i = 1; i <= 4; i++)
            {
                mytt = new TextBlock();
                mytt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                mytt.FontSize = HeaderFontSize; mytt.FontFamily = this.Fonts.TextFamily08;
                mytt.FontWeight = GetFontWeight(this.Fonts.TextStyle08);
                mytt.FontStyle = GetFontStyle(this.Fonts.TextStyle08);
                Grid.SetRow(mytt, RowStartFrom); Grid.SetColumn(mytt, i);
                mytt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                mytt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                mytt.VerticalAlignment = VerticalAlignment.Center;
                mytt.Text = this.Latitudes[i] + this.Latitudes[5];
                holder.Children.Add(mytt);
            }
            // Body rows run from i 1 to 9, which puts i at grid row i + 2: i 1 goes to row 3 and i
            // 9 to row 11. Row labels read PlanetNames[1] to PlanetNames[9], so index 0 is never
            // shown.
            for (byte i = 1; i <= 9; i++)
            {
                holder.RowDefinitions.Add(new RowDefinition());
                RowStartFrom += 1;//3
                mytt = new TextBlock();
                mytt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                mytt.FontSize = LabelFontSize; mytt.FontFamily = this.Fonts.TextFamily03;
                mytt.FontWeight = GetFontWeight(this.Fonts.TextStyle03);
                mytt.FontStyle = GetFontStyle(this.Fonts.TextStyle03);
                Grid.SetRow(mytt, RowStartFrom); Grid.SetColumn(mytt, 0);
                mytt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                mytt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                mytt.VerticalAlignment = VerticalAlignment.Center;
                mytt.Text = this.PlanetNames[(int)i];
                holder.Children.Add(mytt);
                // Each score cell is one TextBlock with two Runs. The first is the number in
                // TextFamily25 at CellFontSize, and the second is a space plus the name in
                // TextFamily05 at SmallFontSize2. Weight and style are set on the TextBlock, so
                // both runs share them. Unlike ChartMatrix, the score is used as the index with no
                // - 1: a vb1[i] of 4 shows "4" then " " + RashiNamesOne[4].
                mytt = new TextBlock();
                Grid.SetRow(mytt, RowStartFrom); Grid.SetColumn(mytt, 1);
                mytt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                mytt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                mytt.VerticalAlignment = VerticalAlignment.Center;
                Run fromBhedas = new Run();
                fromBhedas.FontFamily = this.Fonts.TextFamily25;
                fromBhedas.Text = vb1[i].ToString();
                fromBhedas.FontSize = CellFontSize;
                mytt.FontWeight = GetFontWeight(this.Fonts.TextStyle05);
                mytt.FontStyle = GetFontStyle(this.Fonts.TextStyle05);
                fromBhedas.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                mytt.Inlines.Add(fromBhedas);
                fromBhedas = new Run(); fromBhedas.FontFamily = this.Fonts.TextFamily05;
                fromBhedas.Text = " " + this.RashiNamesOne[(int)vb1[i]];
                fromBhedas.FontSize = SmallFontSize2;
                mytt.FontWeight = GetFontWeight(this.Fonts.TextStyle05);
                mytt.FontStyle = GetFontStyle(this.Fonts.TextStyle05);
                fromBhedas.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                mytt.Inlines.Add(fromBhedas); holder.Children.Add(mytt);
                // Column 2 repeats the same pattern with vb2, also naming the value through
                // RashiNamesOne.
                mytt = new TextBlock();
                Grid.SetRow(mytt, RowStartFrom); Grid.SetColumn(mytt, 2);
                mytt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                mytt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                mytt.VerticalAlignment = VerticalAlignment.Center;
                fromBhedas = new Run();
                fromBhedas.FontFamily = this.Fonts.TextFamily25;
                fromBhedas.Text = vb2[i].ToString();
                fromBhedas.FontSize = CellFontSize;
                mytt.FontWeight = GetFontWeight(this.Fonts.TextStyle05);
                mytt.FontStyle = GetFontStyle(this.Fonts.TextStyle05);
                fromBhedas.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                mytt.Inlines.Add(fromBhedas);
                fromBhedas = new Run(); fromBhedas.FontFamily = this.Fonts.TextFamily05;
                fromBhedas.Text = " " + this.RashiNamesOne[(int)vb2[i]];
                fromBhedas.FontSize = SmallFontSize2;
                mytt.FontWeight = GetFontWeight(this.Fonts.TextStyle05);
                mytt.FontStyle = GetFontStyle(this.Fonts.TextStyle05);
                fromBhedas.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                mytt.Inlines.Add(fromBhedas); holder.Children.Add(mytt);
                // Column 3 reads vb4 with RashiNamesTwo, and column 4 reads vb3 with
                // RashiNamesThree. The columns show vb1, vb2, vb4, vb3 in that order, and the
                // header above each column is fixed by position. Reordering these blocks changes
                // which values sit under which header.
                mytt = new TextBlock();
                Grid.SetRow(mytt, RowStartFrom); Grid.SetColumn(mytt, 3);
                mytt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                mytt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                mytt.VerticalAlignment = VerticalAlignment.Center;
                fromBhedas = new Run();
                fromBhedas.FontFamily = this.Fonts.TextFamily25;
                fromBhedas.Text = vb4[i].ToString();
                fromBhedas.FontSize = CellFontSize;
                mytt.FontWeight = GetFontWeight(this.Fonts.TextStyle05);
                mytt.FontStyle = GetFontStyle(this.Fonts.TextStyle05);
                fromBhedas.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                mytt.Inlines.Add(fromBhedas);
                fromBhedas = new Run(); fromBhedas.FontFamily = this.Fonts.TextFamily05;
                // vb4[i] is a short and widens to int for the index without a cast. It must lie
                // within RashiNamesTwo's bounds.
                fromBhedas.Text = " " + this.RashiNamesTwo[vb4[i]];
                fromBhedas.FontSize = SmallFontSize2;
                mytt.FontWeight = GetFontWeight(this.Fonts.TextStyle05);
                mytt.FontStyle = GetFontStyle(this.Fonts.TextStyle05);
                fromBhedas.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                mytt.Inlines.Add(fromBhedas); holder.Children.Add(mytt);
                mytt = new TextBlock();
                Grid.SetRow(mytt, RowStartFrom); Grid.SetColumn(mytt, 4);
                mytt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                mytt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                mytt.VerticalAlignment = VerticalAlignment.Center;
                fromBhedas = new Run();
                fromBhedas.FontFamily = this.Fonts.TextFamily25;
                fromBhedas.Text = vb3[i].ToString();
                fromBhedas.FontSize = CellFontSize;
                mytt.FontWeight = GetFontWeight(this.Fonts.TextStyle05);
                mytt.FontStyle = GetFontStyle(this.Fonts.TextStyle05);
                fromBhedas.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                mytt.Inlines.Add(fromBhedas);
                fromBhedas = new Run(); fromBhedas.FontFamily = this.Fonts.TextFamily05;
                fromBhedas.Text = " " + this.RashiNamesThree[(int)vb3[i]];
                fromBhedas.FontSize = SmallFontSize2;
                mytt.FontWeight = GetFontWeight(this.Fonts.TextStyle05);
                mytt.FontStyle = GetFontStyle(this.Fonts.TextStyle05);
                fromBhedas.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                mytt.Inlines.Add(fromBhedas); holder.Children.Add(mytt);
            }

            // When BordersEnabled is set, the rules are added to the grid before it is wrapped in the
            // rounded Border, so they draw inside it.
            if (BordersEnabled)
            {
                // The outer frame is a 1-unit border in ThemeColor31 with rounded corners of
                // radius BorderRadius. It wraps the whole table, including the title rows.
                Border myborder = new Border();
                myborder.BorderThickness = new Thickness(1, 1, 1, 1);
                myborder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                myborder.CornerRadius = new CornerRadius(BorderRadius);
                // col is the last column index, so col + 1 is the five-column count. After the
                // body loop RowStartFrom is 11, so RowStartFrom + 1 passes the 12-row total.
                int col = 4;
                AddVerticalRules(ref holder, 2, RowStartFrom + 1, col);
                // The array passes rows 1 and 2, the lower title row and the header row, to
                // AddRowRules.
                int[] row = new int[2]; row[0] = 1; row[1] = 2;
                AddRowRules(ref holder, row, col + 1, 2);
                // The range starts at row 3, the first body row, and ends at RowStartFrom, the
                // last body row (11).
                AddRangeRowRules(ref holder, 3, col + 1, RowStartFrom);
                myborder.Child = holder;
                printit.Child = myborder;
            }
            else printit.Child = holder;
            // The Viewbox is placed in the page-sized grid, whose margins come from ScaleHorizontal and
            // ScaleVertical. That grid is then added to Page.
            pdfr.Children.Add(printit);
            // Page collects the outer grids in the order the builders run. Each call adds one more
            // pdfr.
            Page.Children.Add(pdfr);
        }

    }
}
