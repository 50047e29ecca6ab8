/*
 * Builds parts of a printed page by adding WPF elements to Page: two bold, centred header lines
 * and a three-column row that shows the ayanamsa values for the male and female data sets, with
 * the ayanamsa name between them. Each method sets BaseOffset to 0 and calls UpdateScale with the
 * block's width and height. It then picks a font size from a base size plus Padding, times the
 * smaller of ScaleX and ScaleY, places the block with ScaleHorizontal and ScaleVertical, and wraps
 * the content in a Viewbox so it fits the box. The row method works through shared
 * DallaRa.GlobalFunction state: it sets gPackageType and switches ActiveSet around each
 * calculation call.
 */
using System.Data;
using System.Data.OleDb;
using System.IO.Ports;
using System.Resources;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Horoscope;
namespace Horoscope
{
	public sealed partial class LeoPrinting : UserControl
	{
		/// <summary>
		/// Adds the first header line, taken from the localized "PrnMatchingHeader" resource, as
		/// one bold centred TextBlock inside a Uniform Viewbox, so the text keeps its aspect ratio
		/// while it fits the scaled box.
		/// </summary>
		private void AddHeaderLineOne(double left, double right, double top, double bottom, double width, double height)
		{
			double leftValue = left;
			double rightValue = right;
			double bottomValue = bottom;
			BaseOffset = 0;
			UpdateScale(width, height);
			double scale = ScaleX;
			// The scale is capped at ScaleY for font sizing only; widths and margins below still
			// use the uncapped ScaleX, WidthScale and HeightScale.
			if (ScaleX > ScaleY)
				scale = ScaleY;
			// Example: if HeaderFontBase plus Padding were 20 and the capped scale 0.75,
			// TitleFontSize would be 15; the cast to int truncates any fraction.
			TitleFontSize = (int)((HeaderFontBase + (Padding)) * scale);
			double x = ScaleHorizontal(leftValue);
			double y = ScaleVertical(top);
			StackPanel outerPanel = new StackPanel();
			outerPanel.Width = width * WidthScale;
			outerPanel.Height = height * HeightScale;
			// Only left and top go through scaling; right and bottom are passed into the margin as
			// given.
			outerPanel.Margin = new Thickness(x, y, rightValue, bottomValue);
			Viewbox viewbox = new Viewbox();
			viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
			TextBlock textBlock;
			StackPanel innerPanel = new StackPanel();
			innerPanel.Width = width * WidthScale;
			innerPanel.Height = height * HeightScale;
			innerPanel.HorizontalAlignment = HorizontalAlignment.Center;
			textBlock = new TextBlock();
			textBlock.FontSize = TitleFontSize;
			textBlock.FontFamily = Fonts.TextFamily11;
			textBlock.FontWeight = FontWeights.Bold;
			textBlock.HorizontalAlignment = HorizontalAlignment.Center;
			textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			// ExpandTemplateSegments is given the resource text and LanguageResources by ref, and
			// this line shows element 1 of its result; AddHeaderLineTwo shows element 2 of the
			// same expansion.
			textBlock.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMatchingHeader"), ref LanguageResources)[1];
			innerPanel.Children.Add(textBlock);
			viewbox.Child = innerPanel;
			outerPanel.Children.Add(viewbox);
			Page.Children.Add(outerPanel);
		}
		/// <summary>
		/// Same layout and sizing as AddHeaderLineOne; the only difference is that it shows element
		/// 2 of the expanded header resource.
		/// </summary>
		private void AddHeaderLineTwo(double left, double right, double top, double bottom, double width, double height)
		{
			double leftValue = left;
			double rightValue = right;
			double bottomValue = bottom;
			BaseOffset = 0;
			UpdateScale(width, height);
			double scale = ScaleX;
			if (ScaleX > ScaleY)
				scale = ScaleY;
			TitleFontSize = (int)((HeaderFontBase + (Padding)) * scale);
			double x = ScaleHorizontal(leftValue);
			double y = ScaleVertical(top);
			StackPanel outerPanel = new StackPanel();
			outerPanel.Width = width * WidthScale;
			outerPanel.Height = height * HeightScale;
			outerPanel.Margin = new Thickness(x, y, rightValue, bottomValue);
			Viewbox viewbox = new Viewbox();
			viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
			TextBlock textBlock;
			StackPanel innerPanel = new StackPanel();
			innerPanel.Width = width * WidthScale;
			innerPanel.Height = height * HeightScale;
			innerPanel.HorizontalAlignment = HorizontalAlignment.Center;
			textBlock = new TextBlock();
			textBlock.FontSize = TitleFontSize;
			textBlock.FontFamily = Fonts.TextFamily11;
			textBlock.FontWeight = FontWeights.Bold;
			textBlock.HorizontalAlignment = HorizontalAlignment.Center;
			textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			textBlock.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMatchingHeader"), ref LanguageResources)[2];
			innerPanel.Children.Add(textBlock);
			viewbox.Child = innerPanel;
			outerPanel.Children.Add(viewbox);
			Page.Children.Add(outerPanel);
		}
		/// <summary>
		/// Adds one grid row with three cells: the male set's ayanamsa value right-aligned on the
		/// left, the ayanamsa name in the middle, and the female set's value left-aligned on the
		/// right. The grid sits in a Fill-stretched Viewbox.
		/// </summary>
		private void AddPlanetRow(double left, double right, double top, double bottom, double width, double height)
		{
			double leftValue = left;
			double rightValue = right;
			double bottomValue = bottom;
			BaseOffset = 0;
			UpdateScale(width, height);
			double scale = ScaleX;
			if (ScaleX > ScaleY)
				scale = ScaleY;
			// The middle name cell always uses the full cell base size. The value cells lose 4
			// points from the base unless ChartType is 0 or 11; for example, base plus Padding of
			// 16 at scale 1 gives 16 and 12.
			SmallFontSize2 = (int)((CellFontBase + (Padding)) * scale);
			if (ChartType == 0 || ChartType == 11)
				CellFontSize = (int)((CellFontBase + (Padding)) * scale);
			else
				CellFontSize = (int)((CellFontBase - 4 + (Padding)) * scale);
			double x = ScaleHorizontal(leftValue);
			double y = ScaleVertical(top);
			Grid rowGrid = new Grid();
			rowGrid.Width = width * WidthScale;
			rowGrid.Height = height * HeightScale;
			ColumnDefinition column = new ColumnDefinition();
			// Column widths 80, 100 and 80 use the uncapped ScaleX so the row keeps its
			// proportions; the Viewbox with Stretch.Fill then fits the grid to the container
			// regardless of page size.
			column.Width = new GridLength(80 * ScaleX);
			rowGrid.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(100 * ScaleX);
			rowGrid.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(80 * ScaleX);
			rowGrid.ColumnDefinitions.Add(column);
			TextBlock textBlock;
			// Starts at -1 so the single increment below lands on row 0, the only row the grid
			// gets.
			int rowIndex = -1;
			Grid container = new Grid();
			container.RowDefinitions.Add(new RowDefinition());
			container.ColumnDefinitions.Add(new ColumnDefinition());
			Viewbox viewbox = new Viewbox();
			container.Margin = new Thickness(x, y, rightValue, bottomValue);
			container.Width = width * WidthScale;
			container.Height = height * HeightScale;
			container.HorizontalAlignment = HorizontalAlignment.Stretch;
			Grid.SetRow(viewbox, 0);
			Grid.SetColumn(viewbox, 0);
			viewbox.HorizontalAlignment = HorizontalAlignment.Left;
			viewbox.Stretch = System.Windows.Media.Stretch.Fill;
			CalculationHelpers formatter = new CalculationHelpers();
			string text = "";
			// Writes package type 12 into shared global state before the calculator runs; it stays
			// set after this method returns.
			DallaRa.GlobalFunction.gPackageType = 12;
			double[] degreeValues;
			byte[] thirdCodes, firstCodes, secondCodes;
			int[] positions;
			int ayanamsaIndex;
			double ayanamsaValue;
			DallaRa.Teva calculator = new DallaRa.Teva();
			// ActiveSet chooses which data set CallPlanetDegreeCalc reads. It is pointed at
			// MaleSet for this call and cleared again right after the call.
			DallaRa.GlobalFunction.ActiveSet = null;
			DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.MaleSet;
			// Of the outputs, only ayanamsaIndex and ayanamsaValue are used here; the degree, code
			// and position arrays are ignored.
			calculator.CallPlanetDegreeCalc(out degreeValues, out firstCodes, out secondCodes, out thirdCodes, out positions, out ayanamsaIndex, out ayanamsaValue);
			DallaRa.GlobalFunction.ActiveSet = null;
			// The male ayanamsa value is formatted as signed text for column 0.
			formatter.FormatSignedHms(ayanamsaValue, out text);
			rowGrid.RowDefinitions.Add(new RowDefinition());
			rowIndex++;
			textBlock = new TextBlock();
			textBlock.FontSize = CellFontSize;
			textBlock.FontFamily = Fonts.TextFamily25;
			textBlock.FontWeight = GetFontWeight(Fonts.TextStyle06);
			textBlock.FontStyle = GetFontStyle(Fonts.TextStyle06);
			textBlock.HorizontalAlignment = HorizontalAlignment.Right;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new Thickness(0, 0, CellRightMargin, 0);
			textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			Grid.SetRow(textBlock, 0);
			Grid.SetColumn(textBlock, 0);
			textBlock.Text = text;
			rowGrid.Children.Add(textBlock);
			text = "";
			// Indexes 0–9 pick a name directly. Index 10 and above use entry 10 followed by the
			// offset, so index 13 gives AyanamsaNames[10] + "3". MiscStrings[1] follows in both
			// cases. The index comes from the male calculation.
			if (ayanamsaIndex < 10)
				text = AyanamsaNames[ayanamsaIndex] + " " + MiscStrings[1];
			else
				text = AyanamsaNames[10] + (ayanamsaIndex - 10) + " " + MiscStrings[1];
			textBlock = new TextBlock();
			textBlock.FontSize = SmallFontSize2;
			textBlock.FontFamily = Fonts.TextFamily06;
			textBlock.FontWeight = GetFontWeight(Fonts.TextStyle06);
			textBlock.FontStyle = GetFontStyle(Fonts.TextStyle06);
			textBlock.HorizontalAlignment = HorizontalAlignment.Center;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			Grid.SetRow(textBlock, rowIndex);
			Grid.SetColumn(textBlock, 1);
			textBlock.Text = text;
			rowGrid.Children.Add(textBlock);
			DallaRa.GlobalFunction.ActiveSet = null;
			// The calculator is repeated with FemaleSet selected. Its ayanamsa value goes to
			// column 2, and its index is not used for the name.
			DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.FemaleSet;
			calculator.CallPlanetDegreeCalc(out degreeValues, out firstCodes, out secondCodes, out thirdCodes, out positions, out ayanamsaIndex, out ayanamsaValue);
			DallaRa.GlobalFunction.ActiveSet = null;
			formatter.FormatSignedHms(ayanamsaValue, out text);
			textBlock = new TextBlock();
			textBlock.FontSize = CellFontSize;
			textBlock.FontFamily = Fonts.TextFamily25;
			textBlock.FontWeight = GetFontWeight(Fonts.TextStyle06);
			textBlock.FontStyle = GetFontStyle(Fonts.TextStyle06);
			textBlock.HorizontalAlignment = HorizontalAlignment.Left;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new Thickness(CellLeftMargin, 0, 0, 0);
			textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			Grid.SetRow(textBlock, rowIndex);
			Grid.SetColumn(textBlock, 2);
			textBlock.Text = text;
			rowGrid.Children.Add(textBlock);
			// The rowGrid is placed in the Viewbox, the Viewbox in the positioned container, and
			// the container on the page.
			viewbox.Child = rowGrid;
			container.Children.Add(viewbox);
			Page.Children.Add(container);
		}	
	}
}
