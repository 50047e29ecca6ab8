/*
 * Builds printed Shadbala pages in WPF: two helpers add a page-wide title, and BuildBarGraphCell
 * adds one bar graph cell to Page. Titles come from one localized template that
 * GlobalState.ExpandTemplateSegments splits into segments. Segment 0 is the page title, and
 * segment index + 1 heads graph number index. Each cell call runs ComputeScale and then reads the
 * shared scale fields, so the scale and font sizes follow the most recent width and height passed
 * in. The cell computes its own scores through DallaRa.Astronomy and picks row index for its bars.
 */
using System.Drawing.Printing;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
namespace Horoscope
{
	/// <summary>Interaction logic for LeoPrinting.xaml</summary>
	public sealed partial class LeoPrinting : UserControl
	{
		private void PrintShadbalGraph(double left, double right, double top, double bottom, double width, double height)
		{
			// Only the first segment of the expanded template is used here; the later segments are
			// the per-graph headings read in BuildBarGraphCell.
			AddStretchedTitle(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnShadbalGraphStr"), ref LanguageResources)[0], left, right, top, bottom, width, height);
		}
		private void PrintShadBhavabalaGraph(double left, double right, double top, double bottom, double width, double height)
		{
			AddStretchedTitle(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnShadBhavabalaGraphStr"), ref LanguageResources)[0], left, right, top, bottom, width, height);
		}
		private void BuildBarGraphCell(int index, double left, double right, double top, double bottom, double width, double height)
		{
			double leftValue = left;
			double rightMargin = right;
			double bottomMargin = bottom;
			// A disabled control adds nothing to Page and leaves BaseOffset and the font sizes
			// unchanged.
			if (IsDisabled)
			{
				return;
			}
			// BaseOffset is reset before ComputeScale recomputes the layout factors that ScaleHorizontal, ScaleVertical, WidthScale
			// and HeightScale supply below.
			BaseOffset = 0;
			ComputeScale(width, height);
			double leftMargin = ScaleHorizontal(leftValue);
			double topMargin = ScaleVertical(top);
			// The font scale is the larger of the two axis factors, so with WidthScale 0.8 and
			// HeightScale 1.2 both fonts scale by 1.2.
			double scale = WidthScale;
			if (HeightScale > WidthScale)
			{
				scale = HeightScale;
			}
			// The result is truncated to an int, so with (BaseSize + Padding) at 10 and scale 1.25
			// the size is 12, not 12.5.
			SmallFontSize2 = (int)((BaseSize + Padding) * scale);
			CellFontSize = (int)((ValueBaseSize + Padding) * scale);
			Grid outerGrid = new Grid();
			RowDefinition titleRow = new RowDefinition();
			// The heading row is 5 units taller than the heading font, and the graph gets the
			// remaining star-sized row.
			titleRow.Height = new GridLength(SmallFontSize2 + 5);
			outerGrid.RowDefinitions.Add(titleRow);
			outerGrid.RowDefinitions.Add(new RowDefinition());
			outerGrid.ColumnDefinitions.Add(new ColumnDefinition());
			StackPanel panel = new StackPanel();
			Grid cellGrid = new Grid();
			cellGrid.RowDefinitions.Add(new RowDefinition());
			cellGrid.ColumnDefinitions.Add(new ColumnDefinition());
			// Only the left and top margins go through the scaling helpers; right and bottom are
			// applied as passed in.
			cellGrid.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
			cellGrid.Width = width * WidthScale;
			cellGrid.Height = height * HeightScale;
			cellGrid.HorizontalAlignment = HorizontalAlignment.Left;
			Grid.SetRow(outerGrid, 0);
			Grid.SetColumn(outerGrid, 0);
			Viewbox viewbox = new Viewbox();
			panel = new StackPanel();
			string[] titles = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnShadbalGraphStr"), ref LanguageResources);
			TextBlock titleBlock = new TextBlock();
			titleBlock.FontSize = SmallFontSize2;
			titleBlock.FontFamily = Fonts.TextFamily11;
			titleBlock.FontWeight = FontWeights.Bold;
			titleBlock.HorizontalAlignment = HorizontalAlignment.Center;
			titleBlock.VerticalAlignment = VerticalAlignment.Center;
			titleBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			titleBlock.Margin = new Thickness(15, 0, 0, 0);
			// The offset of one skips the page title segment, so index 0 takes segment 1. The
			// template must expand to at least index + 2 segments.
			titleBlock.Text = titles[index + 1];
			panel.Children.Add(titleBlock);
			viewbox.Stretch = Stretch.Uniform;
			Grid.SetRow(viewbox, 0);
			Grid.SetColumn(viewbox, 0);
			viewbox.Child = panel;
			outerGrid.Children.Add(viewbox);
			panel = new StackPanel();
			DallaRa.Astronomy astronomy = new DallaRa.Astronomy();
			double[][] scores;
			// Scores are recomputed on every call, and the row scores[index] is charted, so index
			// must be within the returned jagged array.
			astronomy.CallShadBalCalc(out scores);
			LeoBarPrintGraph graph = new LeoBarPrintGraph();
			viewbox = new Viewbox();
			Grid.SetRow(viewbox, 1);
			Grid.SetColumn(viewbox, 0);
			viewbox.Stretch = Stretch.Fill;
			graph.SetSchemaName(FontSchemeName);
			graph.SetPackageType(1);
			graph.SetCultureId(ChartType);
			graph.SetChartCultureId(TransitFlag);
			graph.SetGraphCategory(2);
			graph.SetChartType(6);
			graph.SetDisplayMode(1);
			graph.SetPlanetScores(scores[index]);
			graph.labelGrid.RowDefinitions[0].Height = new GridLength(10);
			// Each graph index gets its own value range and step. Indexes 0 and 2 share 0 to 300
			// by 60, and 1, 3 and 4 share 0 to 60 by 10. Any index above 10 falls to 0 to 900 by
			// 60.
			switch (index)
			{
				case 0:
					graph.SetStartValue(0);
					graph.SetEndValue(300);
					graph.SetStepValue(60);
					break;
				case 1:
					graph.SetStartValue(0);
					graph.SetEndValue(60);
					graph.SetStepValue(10);
					break;
				case 2:
					graph.SetStartValue(0);
					graph.SetEndValue(300);
					graph.SetStepValue(60);
					break;
				case 3:
					graph.SetStartValue(0);
					graph.SetEndValue(60);
					graph.SetStepValue(10);
					break;
				case 4:
					graph.SetStartValue(0);
					graph.SetEndValue(60);
					graph.SetStepValue(10);
					break;
				case 5:
					// This is the only range that starts below zero: from -60 to 60 spans 120
					// units, divided in steps of 20.
					graph.SetStartValue(-60);
					graph.SetEndValue(60);
					graph.SetStepValue(20);
					break;
				case 6:
					graph.SetStartValue(0);
					graph.SetEndValue(600);
					graph.SetStepValue(120);
					break;
				case 7:
					graph.SetStartValue(0);
					graph.SetEndValue(10);
					graph.SetStepValue(2);
					break;
				case 8:
					graph.SetStartValue(0);
					graph.SetEndValue(8);
					graph.SetStepValue(2);
					break;
				case 9:
					graph.SetStartValue(0);
					graph.SetEndValue(2);
					graph.SetStepValue(0.5);
					break;
				case 10:
					graph.SetStartValue(0);
					graph.SetEndValue(15);
					graph.SetStepValue(1);
					break;
				default:
					graph.SetStartValue(0);
					graph.SetEndValue(900);
					graph.SetStepValue(60);
					break;
			}
			// Both graph dimensions are enlarged by one heading font size, and the label size is
			// two above it.
			graph.ShowPlanetStrengths(width * WidthScale + SmallFontSize2, height * HeightScale + SmallFontSize2, SmallFontSize2 + 2, CellFontSize);
			panel.Children.Add(graph);
			viewbox.Child = panel;
			outerGrid.Children.Add(viewbox);
			cellGrid.Children.Add(outerGrid);
			Page.Children.Add(cellGrid);
		}
	}
}
