/*
 * Builds two parts of a printed page on the shared Page panel: a titled chart block and a heading.
 * BuildPlanetBlock resets BaseOffset and calls ComputeScale with the block size ahead of every
 * read of WidthScale and HeightScale. It then nests a header row and a chart row in grids and adds
 * them to Page. PrintHeaderBlock expands a heading resource and passes one segment to
 * AddStretchedTitle. Both methods read LanguageResources, which they pass by ref to
 * ExpandTemplateSegments.
 */
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Data;
using System.Data.OleDb;
using System.Data.SQLite;
using DallaRa;
using CityDB;
using System.Resources;
using System.Drawing;
using System.Drawing.Printing;
using System.Printing;
using System.Drawing.Imaging;
using System.Drawing.Text;

namespace Horoscope
{
	public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Lays out a two-row block: row 0 holds the header text in a row SmallFontSize2 + 2 units
        /// tall, and row 1 holds a LeoChart. For example, with height 200 and SmallFontSize2 10,
        /// the chart's design height is (200 - 12) * HeightScale.
        /// </summary>
        private void BuildPlanetBlock(byte chartType, byte chartLayout, double left, double right, double top, double bottom, double width, double height)
        {
            double leftPos = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            BaseOffset = 0;
            ComputeScale(width, height);
            double marginLeft = ScaleHorizontal(leftPos);
            double marginTop = ScaleVertical(top);
            double scale = WidthScale;
            // The font scale uses the larger of the horizontal factor WidthScale and HeightScale, so
            // text never shrinks below either axis.
            if (HeightScale > WidthScale)
                scale = HeightScale;
            // The cast truncates the size, so BaseSize 9 with scale 1.5 gives 13, not 13.5.
            SmallFontSize2 = (int)(BaseSize * scale);
            // Segment index 5 is used, so the expanded template must yield at least six segments.
            string headerText = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnVarshPhalHeader"), ref LanguageResources)[5];
            Grid innerGrid = new Grid();
            RowDefinition headerRow = new RowDefinition();
            headerRow.Height = new GridLength(SmallFontSize2 + 2);
            innerGrid.RowDefinitions.Add(headerRow);
            innerGrid.RowDefinitions.Add(new RowDefinition());
            innerGrid.ColumnDefinitions.Add(new ColumnDefinition());
            TextBlock title;
            StackPanel panel = new StackPanel();
            Grid outerGrid = new Grid();
            outerGrid.RowDefinitions.Add(new RowDefinition());
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition());
            // Only the left and top margins pass through the scaling helpers, while the right and
            // bottom values are used as given.
            outerGrid.Margin = new Thickness(marginLeft, marginTop, rightMargin, bottomMargin);
            // Width scales by WidthScale and height by HeightScale, so the block can stretch unevenly
            // when the two factors differ.
            outerGrid.Width = width * WidthScale;
            outerGrid.Height = height * HeightScale;
            outerGrid.HorizontalAlignment = HorizontalAlignment.Left;
            Grid.SetRow(innerGrid, 0);
            Grid.SetColumn(innerGrid, 0);
            Viewbox viewbox = new Viewbox();
            // The panel created earlier is replaced here, so the header gets its own fresh panel.
            panel = new StackPanel();
            title = new TextBlock();
            title.FontSize = SmallFontSize2;
            title.FontFamily = Fonts.TextFamily13;
            title.FontWeight = GetFontWeight(Fonts.TextStyle13);
            title.FontStyle = GetFontStyle(Fonts.TextStyle13);
            title.HorizontalAlignment = HorizontalAlignment.Center;
            title.VerticalAlignment = VerticalAlignment.Center;
            title.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            title.Margin = new Thickness(0, 0, 0, 2);
            title.Text = headerText;
            panel.Children.Add(title);
            // Uniform stretch keeps the header text in proportion while it fits row 0.
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.Child = panel;
            innerGrid.Children.Add(viewbox);
            panel = new StackPanel();
            viewbox = new Viewbox();
            Grid.SetRow(viewbox, 1);
            Grid.SetColumn(viewbox, 0);
            // Fill stretch lets the chart panel distort so that it fills row 1 exactly, whatever
            // its aspect ratio.
            viewbox.Stretch = System.Windows.Media.Stretch.Fill;
            LeoChart chart = new LeoChart();
            chart.SetDesignWidth(width * WidthScale);
            // The header row is subtracted before scaling, so chart and header together fit the
            // block height.
            chart.SetDesignHeight((height - (SmallFontSize2 + 2)) * HeightScale);
            // The layout height, unlike the design height, covers the full block, header row
            // included.
            chart.SetLayoutHeight(height * HeightScale);
            chart.SetOriginX(0);
            chart.SetOriginY(0);
            chart.UseAltTheme = true;
            chart.ShowPlanets = false;
            chart.ShowAspects = false;
            chart.SetColorScheme(ColorSchemeName);
            chart.SetChartTitle(FontSchemeName);
            chart.SetVarshPhal(varshPhal);
            chart.SetChartIndex(Padding);
            chart.SetPackageType(DallaRa.GlobalFunction.gPackageType);
            chart.SetLanguage(ChartType);
            chart.SetChartLayout(chartLayout);
            chart.SetTransitFlag(TransitFlag);
            chart.SetVarshYear(StartYear);
            chart.SetChartType(chartType);
            panel.Children.Add(chart);
            panel.VerticalAlignment = VerticalAlignment.Stretch;
            panel.Background = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor32);
            viewbox.Child = panel;
            innerGrid.Children.Add(viewbox);
            outerGrid.Children.Add(innerGrid);
            // The finished tree is attached to Page only after both rows are built.
            Page.Children.Add(outerGrid);
        }
        private void PrintHeaderBlock(double left, double right, double top, double bottom, double width, double height)
        {
            string heading = LanguageResources.GetString("PrnNumHead");
            // Segment 0 of the expanded heading is used, and all six bounds are passed through
            // unchanged.
            AddStretchedTitle(GlobalState.ExpandTemplateSegments(heading, ref LanguageResources)[0], left, right, top, bottom, width, height);
        }
    }
}
