/*
 * Builds two positioned cards on the printed page: a text card with the active birth date and a
 * fixed time-and-place line, and a card holding a configured LeoChart. Both methods reset
 * BaseOffset and call CalculateScale with the card size before reading any scale or margin values,
 * so the computed positions come from that card's own size. Each card is a Grid container with a
 * left and top margin, sized by WidthScale and HeightScale, wrapping a Viewbox. The container is
 * appended to Page, so later calls draw over earlier ones where they overlap.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Media;
using System.Data;
using System.Resources;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        private void AddDateAndTimeCard(double left, double right, double top, double bottom, double width, double height)
        {
            double leftOffset = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            BaseOffset = 0;
            CalculateScale(width, height);
            double scale = ScaleX;
            // Keeps the smaller of ScaleX and ScaleY, so text sized from it fits both dimensions.
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }

            // Moves the scale halfway toward 1 to damp resizing: 0.6 becomes 0.8 and 1.4 becomes
            // 1.2.
            scale = (scale + 1d) / 2d;
            // The cast truncates toward zero. For example, a TitleFontBase of 14, a Padding of 0
            // and a scale of 0.8 give 12 * 0.8 = 9.6, which becomes 9.
            TitleFontSize = (int)((TitleFontBase - 2 + Padding) * scale);
            double leftMargin = ScaleHorizontal(leftOffset);
            double topMargin = ScaleVertical(top);
            Grid textGrid = new Grid();
            textGrid.Width = width * WidthScale;
            textGrid.Height = height * HeightScale;

            // Two rows: the date goes in row 0 and the time line in row 1.
            textGrid.RowDefinitions.Add(new RowDefinition());
            textGrid.RowDefinitions.Add(new RowDefinition());
            textGrid.ColumnDefinitions.Add(new ColumnDefinition());

            Grid container = new Grid();
            container.RowDefinitions.Add(new RowDefinition());
            container.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox viewbox = new Viewbox();

            // Only the left and top margins go through the scaling helpers; right and bottom are
            // used exactly as passed.
            container.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
            container.Width = width * WidthScale;
            container.Height = height * HeightScale;
            container.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Uniform stretch keeps the text's proportions while the Viewbox fits both lines into
            // the container.
            viewbox.Stretch = Stretch.Uniform;
            System.Windows.Controls.Grid.SetRow(viewbox, 0);
            System.Windows.Controls.Grid.SetColumn(viewbox, 0);

            TextBlock textBlock = new TextBlock();
            textBlock.FontFamily = Fonts.TextFamily11;
            // Day is zero-padded to two digits, and the month name is taken from the expanded
            // "DBMonthNm" resource at index Month - 1, since DateTime months run from 1 to 12. For
            // example, 5 March 2001 gives "05", the third entry and "2001". The expanded list
            // needs at least twelve entries.
            textBlock.Text = string.Format("{0:D2}", GlobalFunction.ActiveSet.DOB.Day) + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DBMonthNm"), ref LanguageResources)[GlobalFunction.ActiveSet.DOB.Month - 1] + " " + GlobalFunction.ActiveSet.DOB.Year;
            textBlock.FontSize = TitleFontSize;
            textBlock.TextAlignment = System.Windows.TextAlignment.Center;
            System.Windows.Controls.Grid.SetRow(textBlock, 0);
            textBlock.FontWeight = FontWeights.Bold;
            textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textGrid.Children.Add(textBlock);

            var timeText = "5:30 A.M, Delhi";
            // ChartType 0 or 11 keeps the default English line; any other value switches to the
            // alternate fixed string.
            if (ChartType != 0)
            {
                if (ChartType != 11)
                {
                    timeText = "ÁkrÂ 5Â30 cts] fnYyh";
                }
            }

            // The variable is reused for a second TextBlock placed in row 1 below the date.
            textBlock = new TextBlock();
            textBlock.FontFamily = Fonts.TextFamily11;
            textBlock.Text = timeText;
            System.Windows.Controls.Grid.SetRow(textBlock, 1);
            textBlock.FontSize = TitleFontSize;
            textBlock.FontWeight = FontWeights.Bold;
            textBlock.TextAlignment = System.Windows.TextAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textGrid.Children.Add(textBlock);
            viewbox.Child = textGrid;
            container.Children.Add(viewbox);
            Page.Children.Add(container);
        }

        private void AddChartCard(double left, double right, double top, double bottom, double width, double height)
        {
            double leftOffset = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            BaseOffset = 0;
            CalculateScale(width, height);
            double leftMargin = ScaleHorizontal(leftOffset);
            double topMargin = ScaleVertical(top);

            Grid innerGrid = new Grid();
            innerGrid.RowDefinitions.Add(new RowDefinition());
            innerGrid.ColumnDefinitions.Add(new ColumnDefinition());
            StackPanel chartPanel = new StackPanel();

            Grid container = new Grid();
            container.RowDefinitions.Add(new RowDefinition());
            container.ColumnDefinitions.Add(new ColumnDefinition());
            container.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
            container.Width = width * WidthScale;
            container.Height = height * HeightScale;
            container.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

            System.Windows.Controls.Grid.SetRow(innerGrid, 0);
            System.Windows.Controls.Grid.SetColumn(innerGrid, 0);

            Viewbox viewbox = new Viewbox();
            chartPanel = new StackPanel();

            // Planets and aspects are both turned off for the chart drawn on this card.
            bool showPlanets = false;
            bool showAspects = false;
            chartPanel = new StackPanel();
            viewbox = new Viewbox();
            System.Windows.Controls.Grid.SetRow(viewbox, 1);
            System.Windows.Controls.Grid.SetColumn(viewbox, 0);
            // Fill stretch, unlike the date card's Uniform stretch, lets the chart's width and
            // height scale independently to fill the box.
            viewbox.Stretch = Stretch.Fill;


            LeoChart chart = new LeoChart();
            // The design and layout sizes use the same WidthScale and HeightScale factors as the
            // container, so the chart matches the card box.
            chart.SetDesignWidth(width * WidthScale);
            chart.SetDesignHeight(height * HeightScale);
            chart.SetLayoutHeight(height * HeightScale);
            // The origin is zero, so the chart draws from its own top-left corner. The card
            // position comes only from the container margin.
            chart.SetOriginX(0d);
            chart.SetOriginY(0d);
            chart.UseAltTheme = true;
            chart.ShowPlanets = showPlanets;
            chart.ShowAspects = showAspects;
            chart.SetColorScheme(ColorSchemeName);
            // FontSchemeName is passed as the chart title, as the code stands.
            chart.SetChartTitle(FontSchemeName);
            chart.SetVarshPhal(varshPhal);
            chart.SetPackageType(GlobalFunction.gPackageType);
            // The same ChartType that picks the date card's second line is passed as the chart
            // language.
            chart.SetLanguage(ChartType);
            chart.SetChartLayout(1);
            chart.SetTransitFlag(TransitFlag);
            chart.SetVarshYear(StartYear);
            // Padding, which the date card uses in the font size, serves here as the chart index.
            chart.SetChartIndex(Padding);
            chart.SetChartType(0);

            chartPanel.Children.Add(chart);
            chartPanel.VerticalAlignment = VerticalAlignment.Stretch;
            // The panel background shows behind the chart wherever the chart leaves areas undrawn.
            chartPanel.Background = new SolidColorBrush(GlobalState.Palette.BackgroundBrushColor);
            viewbox.Child = chartPanel;
            innerGrid.Children.Add(viewbox);
            container.Children.Add(innerGrid);
            Page.Children.Add(container);
        }
    }

}
