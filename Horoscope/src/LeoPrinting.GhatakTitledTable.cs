/*
 * Lays out one printed table of label/value pairs from two sources. The labels are localized
 * strings, joined into one string and split into HeaderTexts. The values come from a byte array
 * filled by DallaRa.Teva.CallGhatakCalc, whose entries are either printed as numbers or used as
 * indexes into name arrays such as SignNames. The page scale must be prepared first, because
 * ScaleX and ScaleY drive all four font sizes, the column widths and the leader lines. Rows are
 * built in order into one Grid, which goes into a Viewbox, optionally through a rounded Border,
 * and then into a margin Grid that is appended to Page as the last step.
 */
using System;
using System.Data;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Markup;
using System.Windows.Threading;
using System.Windows.Controls;
namespace Horoscope
{
	/// <summary>
	/// Interaction logic for LeoPrinting.xaml
	/// </summary>
	public sealed partial class LeoPrinting : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
	{
		/// <summary>
		/// Builds the page's table: a title row and 17 label/value rows in two columns, placed in a
		/// Viewbox inside a margin grid and appended to Page. Labels come from HeaderTexts, which
		/// is rebuilt on every call. Values come from the byte array filled by
		/// DallaRa.Teva.CallGhatakCalc. The rows read HeaderTexts 0 to 17 and ghatakValues 0 to 18;
		/// if either falls short, an IndexOutOfRangeException stops the build before anything is
		/// added to Page. DrawTableBorder picks one of two styles: a thin leader line after each
		/// label, or an outer rounded border with grid rules.
		/// </summary>
		private void BuildPrintLayout12(double left, double right, double top, double bottom, double width, double height)
		{
			// The left edge passes through ComputeLeftOffset below, while right and bottom go into
			// the container's margin unchanged, so only the left and top margins are adjusted
			// before use.
			double leftValue = left;
			double rightMargin = right;
			double bottomMargin = bottom;
			// Zeroed at the start of each build, before PreparePageScale and the two offset
			// calculations run.
			this.BaseOffset = 0;
			// ScaleX is read only after this call, both for the font scale and for the column
			// widths and leader lines.
			this.PreparePageScale(width, height);
			// Both offsets are computed after PreparePageScale has run for this width and height;
			// the results become the left and top of the container margin.
			double leftMargin = this.ComputeLeftOffset(leftValue);
			double topMargin = this.ComputeTopOffset(top);
			// The font scale is ScaleX capped at ScaleY. Column widths and leader
			// lines use the uncapped ScaleX, so past the cap the columns keep widening while
			// the text stops growing. For example, with ScaleX 3 and ScaleY 2, fonts
			// scale by 2 while column 0 is 145 × 3 = 435 wide.
			double scale = this.ScaleX;
			// When the two scales are equal, or ScaleX is the smaller one, scale keeps the value
			// of ScaleX unchanged.
			if (this.ScaleX > this.ScaleY)
			{
				scale = this.ScaleY;
			}
			// Padding is added to each base size before scaling, and the cast to int truncates: a
			// base of 10 with Padding 2 at scale 1.3 gives 15.6, stored as 15. SmallFontSize2
			// sizes the name values, LabelFontSize the labels, TitleFontSize2 the title, and
			// CellFontSize the colons and the numeric values.
			this.SmallFontSize2 = (int)((this.BaseSize + this.Padding) * scale);
			this.LabelFontSize = (int)((this.LabelBaseSize + this.Padding) * scale);
			this.TitleFontSize2 = (int)((this.HeaderFontBase + this.Padding) * scale);
			this.CellFontSize = (int)((this.ValueBaseSize + this.Padding) * scale);
			new DegreeFormatter();
			// The two-column grid that receives every cell; at the end it becomes the Viewbox's
			// child, either directly or wrapped in the rounded Border.
			System.Windows.Controls.Grid table = new System.Windows.Controls.Grid();
			// Holds the text of the value cell being built; it is overwritten before every value
			// cell, so each row's text comes only from its own ghatakValues entries.
			string valueText = "";
			LeoPrinting target = this;
			System.Windows.Controls.ColumnDefinition column;
			System.Windows.Controls.TextBlock textBlock;
			int row;
			System.Windows.Controls.Grid container;
			System.Windows.Controls.Viewbox viewbox;
			byte[] ghatakValues;
			DallaRa.Teva calculator;
			System.Windows.Documents.Run run;
			System.Windows.Controls.Border border;
			int splitColumn;
			// Joins 18 pieces with ChartData.Separator and hands the result to SplitResourceText,
			// which fills HeaderTexts. The pieces are item 7 of PrnAstroHeader, lGhatak items 0 to
			// 3 whole, items 4 to 9 each cut on the first piece of the Minus resource into two
			// labels, and lGhatak item 10. Each of items 4 to 9 must contain that Minus text, or
			// Split returns one element and index 1 throws. A third occurrence piece is dropped,
			// and with StringSplitOptions.None an item ending in the Minus text yields an empty
			// label.
			target.HeaderTexts = ChartData.SplitResourceText(ChartData.SplitResourceText(LanguageResources.GetString("PrnAstroHeader"), ref LanguageResources)[7] + ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[0] + ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[1] + ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[2] + ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[3] + ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[4].Split(new string[1]
			{
				ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0]
			}, System.StringSplitOptions.None)[0] + ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[4].Split(new string[1]
			{
				ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0]
			}, System.StringSplitOptions.None)[1] + ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[5].Split(new string[1]
			{
				ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0]
			}, System.StringSplitOptions.None)[0] + ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[5].Split(new string[1]
			{
				ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0]
			}, System.StringSplitOptions.None)[1] + ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[6].Split(new string[1]
			{
				ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0]
			}, System.StringSplitOptions.None)[0] + ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[6].Split(new string[1]
			{
				ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0]
			}, System.StringSplitOptions.None)[1] + ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[7].Split(new string[1]
			{
				ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0]
			}, System.StringSplitOptions.None)[0] + ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[7].Split(new string[1]
			{
				ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0]
			}, System.StringSplitOptions.None)[1] + ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[8].Split(new string[1]
			{
				ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0]
			}, System.StringSplitOptions.None)[0] + ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[8].Split(new string[1]
			{
				ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0]
			}, System.StringSplitOptions.None)[1] + ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[9].Split(new string[1]
			{
				ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0]
			}, System.StringSplitOptions.None)[0] + ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[9].Split(new string[1]
			{
				ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0]
			}, System.StringSplitOptions.None)[1] + ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[10], ref LanguageResources);
			// The table gets the same size as the container below, width × WidthScale by height ×
			// HeightScale. The column widths set next depend only on ScaleX and are not derived
			// from this size.
			table.Width = width * this.WidthScale;
			table.Height = height * this.HeightScale;
			// Column 0 holds labels and column 1 holds values. Their widths are fixed multiples of
			// ScaleX, so ScaleX 2 gives 290 and 250.
			column = new System.Windows.Controls.ColumnDefinition();
			// Every leader Border repeats this 145 × ScaleX figure as its width, so a leader stays
			// as long as the label column only if both are changed together.
			column.Width = new System.Windows.GridLength(145.0 * this.ScaleX);
			table.ColumnDefinitions.Add(column);
			column = new System.Windows.Controls.ColumnDefinition();
			// Together the two columns span 270 × ScaleX, for example 540 at ScaleX 2, whatever
			// width × WidthScale gives the table.
			column.Width = new System.Windows.GridLength(125.0 * this.ScaleX);
			table.ColumnDefinitions.Add(column);
			// Starts one below zero because it is incremented right after each RowDefinitions.Add,
			// so it always names the row just added: 0 for the title and 1 to 17 for the labels.
			// It ends at 17, which the rule calls in the bordered branch use.
			row = -1;
			// A one-row, one-column grid that carries the margins and the fixed size around the
			// Viewbox, which is placed in its single cell.
			container = new System.Windows.Controls.Grid();
			container.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
			container.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
			viewbox = new System.Windows.Controls.Viewbox();
			// Left and top come from the computed offsets, right and bottom straight from the
			// arguments. The explicit width and height set right after give the container a fixed
			// area, and the margin adds space around that area.
			container.Margin = new System.Windows.Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
			container.Width = width * this.WidthScale;
			container.Height = height * this.HeightScale;
			container.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)viewbox, 0);
			System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)viewbox, 0);
			// The calculator runs once per build, after the grids exist and before the first row
			// is made. Every value cell reads from the single ghatakValues array returned through
			// the out parameter.
			calculator = new DallaRa.Teva();
			calculator.CallGhatakCalc(out ghatakValues);
			// Left alignment keeps the Viewbox against the container's left margin. With
			// Stretch.Fill the child is scaled on each axis independently to fill the space the
			// Viewbox gets, so its aspect ratio is not kept.
			viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			viewbox.Stretch = System.Windows.Media.Stretch.Fill;
			// Row 0 is the title row; it has a label cell only and consumes no ghatakValues entry.
			table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
			row++;
			textBlock = new System.Windows.Controls.TextBlock();
			// The title is the only cell sized by TitleFontSize2; the labels use LabelFontSize and
			// the values set their sizes per Run.
			textBlock.FontSize = (double)this.TitleFontSize2;
			textBlock.FontFamily = this.Fonts.TitleFamily;
			// One TitleStyle value is passed to both ToFontWeight and ToFontStyle, so weight and
			// slant come from the same setting. The label and value cells follow the same pattern
			// with LabelStyle and ValueStyle.
			textBlock.FontWeight = this.ToFontWeight(this.Fonts.TitleStyle);
			textBlock.FontStyle = this.ToFontStyle(this.Fonts.TitleStyle);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			// LeftIndent is the left margin of every cell in both columns, so changing it shifts
			// the title, the labels and the values together.
			textBlock.Margin = new System.Windows.Thickness(this.LeftIndent, 0.0, 0.0, 0.0);
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			// HeaderColor appears only on the title. The labels and colons use DegreeColor, and
			// the values use TextColor.
			textBlock.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
			System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)textBlock, row);
			System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)textBlock, 0);
			// The first HeaderTexts entry, the piece taken from PrnAstroHeader; the title sits in
			// column 0 and has no value cell beside it.
			textBlock.Text = this.HeaderTexts[0];
			table.Children.Add((System.Windows.UIElement)textBlock);
			// Row 1, the first label/value pair; its value is a name looked up with
			// ghatakValues[0].
			table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
			row++;
			textBlock = new System.Windows.Controls.TextBlock();
			// Size, family, weight, style and DegreeColor are set on the TextBlock. The label Run
			// below sets only its family again, so it inherits the rest.
			textBlock.FontSize = (double)this.LabelFontSize;
			textBlock.FontFamily = this.Fonts.LabelFamily;
			textBlock.FontWeight = this.ToFontWeight(this.Fonts.LabelStyle);
			textBlock.FontStyle = this.ToFontStyle(this.Fonts.LabelStyle);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.Margin = new System.Windows.Thickness(this.LeftIndent, 0.0, 0.0, 0.0);
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
			// Grid.SetRow takes the counter's current value, which names the row definition added
			// just above.
			System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)textBlock, row);
			System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)textBlock, 0);
			run = new System.Windows.Documents.Run();
			// The second HeaderTexts entry, the first whole lGhatak piece in the joined string.
			run.Text = this.HeaderTexts[1];
			run.FontFamily = this.Fonts.LabelFamily;
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			// In leader-line mode this Border becomes the leader of row 1. The later rows create
			// their own Border inside the DrawTableBorder check instead.
			border = new System.Windows.Controls.Border();
			// Leader lines are drawn only when DrawTableBorder is false. In the bordered mode the
			// outer Border and the rule calls at the end separate the cells instead.
			if (!this.DrawTableBorder)
			{
				// Same width as column 0, for example 290 at ScaleX 2. The element is 1 unit high
				// and only its 0.25-thick top edge is painted, giving a hairline centered
				// vertically against the label text.
				border.Width = 145.0 * this.ScaleX;
				border.Height = 1.0;
				border.BorderThickness = new System.Windows.Thickness(0.0, 0.25, 0.0, 0.0);
				border.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
				border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
				border.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				// Three units of space after the label text and one unit after the line's end.
				border.Margin = new System.Windows.Thickness(3.0, 0.0, 1.0, 0.0);
				// Adding a UIElement to Inlines wraps it in an InlineUIContainer, so the line
				// flows inline right after the label run instead of being a separate grid child.
				textBlock.Inlines.Add((System.Windows.UIElement)border);
			}
			// Each label cell is added before its value cell; both use the current row index but
			// sit in columns 0 and 1.
			table.Children.Add((System.Windows.UIElement)textBlock);
			// The byte is cast to int and used directly as an index, so it must be below
			// FestivalNames' length. A byte of 4, for example, selects FestivalNames[4].
			valueText = this.FestivalNames[(int)ghatakValues[0]];
			// The value TextBlock sets no FontSize; each of its two Runs sets family, size and
			// color itself, while weight and style come from ValueStyle on the TextBlock.
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.FontWeight = this.ToFontWeight(this.Fonts.ValueStyle);
			textBlock.FontStyle = this.ToFontStyle(this.Fonts.ValueStyle);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.Margin = new System.Windows.Thickness(this.LeftIndent, 0.0, 0.0, 0.0);
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			// Same row as the label, in column 1, the value column that is 125 × ScaleX wide.
			System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)textBlock, row);
			System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)textBlock, 1);
			run = new System.Windows.Documents.Run();
			run.FontFamily = this.Fonts.NumberFamily;
			run.FontSize = (double)this.CellFontSize;
			// The ": " prefix is its own Run in NumberFamily, CellFontSize and DegreeColor, so it
			// matches the label color rather than the value color.
			run.Text = ": ";
			run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			run = new System.Windows.Documents.Run();
			// Name values use ValueFamily at SmallFontSize2. The two purely numeric rows use
			// NumberFamily and CellFontSize instead.
			run.FontFamily = this.Fonts.ValueFamily;
			run.FontSize = (double)this.SmallFontSize2;
			run.Text = valueText;
			// TextColor marks only the value, so within one cell the colon and the value can
			// differ in color.
			run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			table.Children.Add((System.Windows.UIElement)textBlock);
			// Row 2, whose value is three numbers rather than a name.
			table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
			row++;
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.FontSize = (double)this.LabelFontSize;
			textBlock.FontFamily = this.Fonts.LabelFamily;
			textBlock.FontWeight = this.ToFontWeight(this.Fonts.LabelStyle);
			textBlock.FontStyle = this.ToFontStyle(this.Fonts.LabelStyle);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.Margin = new System.Windows.Thickness(this.LeftIndent, 0.0, 0.0, 0.0);
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
			System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)textBlock, row);
			System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)textBlock, 0);
			run = new System.Windows.Documents.Run();
			// The third entry, the second whole lGhatak piece in the joined string.
			run.Text = this.HeaderTexts[2];
			run.FontFamily = this.Fonts.LabelFamily;
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			if (!this.DrawTableBorder)
			{
				border = new System.Windows.Controls.Border();
				border.Width = 145.0 * this.ScaleX;
				border.Height = 1.0;
				border.BorderThickness = new System.Windows.Thickness(0.0, 0.25, 0.0, 0.0);
				border.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
				border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
				border.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				border.Margin = new System.Windows.Thickness(3.0, 0.0, 1.0, 0.0);
				textBlock.Inlines.Add((System.Windows.UIElement)border);
			}
			table.Children.Add((System.Windows.UIElement)textBlock);
			// Adding a byte to a string formats the byte in decimal, so bytes 3, 14 and 7 produce
			// "3-14-7". No zero padding is applied, so 5 shows as "5".
			valueText = ghatakValues[1] + "-" + ghatakValues[2] + "-" + ghatakValues[3];
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.FontWeight = this.ToFontWeight(this.Fonts.ValueStyle);
			textBlock.FontStyle = this.ToFontStyle(this.Fonts.ValueStyle);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.Margin = new System.Windows.Thickness(this.LeftIndent, 0.0, 0.0, 0.0);
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)textBlock, row);
			System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)textBlock, 1);
			run = new System.Windows.Documents.Run();
			run.FontFamily = this.Fonts.NumberFamily;
			run.FontSize = (double)this.CellFontSize;
			run.Text = ": ";
			run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			run = new System.Windows.Documents.Run();
			// In numeric rows the colon and the value both use the number font at CellFontSize, so
			// every run in this cell matches.
			run.FontFamily = this.Fonts.NumberFamily;
			run.FontSize = (double)this.CellFontSize;
			run.Text = valueText;
			run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			table.Children.Add((System.Windows.UIElement)textBlock);
			// Row 3, the first row whose value index is row + 1: row 3 reads ghatakValues[4], and
			// the last row, 17, reads ghatakValues[18].
			table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
			row++;
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.FontSize = (double)this.LabelFontSize;
			textBlock.FontFamily = this.Fonts.LabelFamily;
			textBlock.FontWeight = this.ToFontWeight(this.Fonts.LabelStyle);
			textBlock.FontStyle = this.ToFontStyle(this.Fonts.LabelStyle);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.Margin = new System.Windows.Thickness(this.LeftIndent, 0.0, 0.0, 0.0);
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
			System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)textBlock, row);
			System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)textBlock, 0);
			run = new System.Windows.Documents.Run();
			run.Text = this.HeaderTexts[3];
			run.FontFamily = this.Fonts.LabelFamily;
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			if (!this.DrawTableBorder)
			{
				border = new System.Windows.Controls.Border();
				border.Width = 145.0 * this.ScaleX;
				border.Height = 1.0;
				border.BorderThickness = new System.Windows.Thickness(0.0, 0.25, 0.0, 0.0);
				border.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
				border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
				border.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				border.Margin = new System.Windows.Thickness(3.0, 0.0, 1.0, 0.0);
				textBlock.Inlines.Add((System.Windows.UIElement)border);
			}
			table.Children.Add((System.Windows.UIElement)textBlock);
			// DayNames is indexed by ghatakValues[4]. As with every lookup here, a byte at or past
			// the array's length throws before the container reaches Page.
			valueText = this.DayNames[(int)ghatakValues[4]];
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.FontWeight = this.ToFontWeight(this.Fonts.ValueStyle);
			textBlock.FontStyle = this.ToFontStyle(this.Fonts.ValueStyle);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.Margin = new System.Windows.Thickness(this.LeftIndent, 0.0, 0.0, 0.0);
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)textBlock, row);
			System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)textBlock, 1);
			run = new System.Windows.Documents.Run();
			run.FontFamily = this.Fonts.NumberFamily;
			run.FontSize = (double)this.CellFontSize;
			run.Text = ": ";
			run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			run = new System.Windows.Documents.Run();
			run.FontFamily = this.Fonts.ValueFamily;
			run.FontSize = (double)this.SmallFontSize2;
			run.Text = valueText;
			run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			table.Children.Add((System.Windows.UIElement)textBlock);
			// Row 4, valued from ghatakValues[5]; its label is the last whole lGhatak piece before
			// the split items begin.
			table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
			row++;
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.FontSize = (double)this.LabelFontSize;
			textBlock.FontFamily = this.Fonts.LabelFamily;
			textBlock.FontWeight = this.ToFontWeight(this.Fonts.LabelStyle);
			textBlock.FontStyle = this.ToFontStyle(this.Fonts.LabelStyle);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.Margin = new System.Windows.Thickness(this.LeftIndent, 0.0, 0.0, 0.0);
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
			System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)textBlock, row);
			System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)textBlock, 0);
			run = new System.Windows.Documents.Run();
			run.Text = this.HeaderTexts[4];
			run.FontFamily = this.Fonts.LabelFamily;
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			if (!this.DrawTableBorder)
			{
				border = new System.Windows.Controls.Border();
				border.Width = 145.0 * this.ScaleX;
				border.Height = 1.0;
				border.BorderThickness = new System.Windows.Thickness(0.0, 0.25, 0.0, 0.0);
				border.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
				border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
				border.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				border.Margin = new System.Windows.Thickness(3.0, 0.0, 1.0, 0.0);
				textBlock.Inlines.Add((System.Windows.UIElement)border);
			}
			table.Children.Add((System.Windows.UIElement)textBlock);
			// NakshatraNames3 is indexed by ghatakValues[5].
			valueText = this.NakshatraNames3[(int)ghatakValues[5]];
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.FontWeight = this.ToFontWeight(this.Fonts.ValueStyle);
			textBlock.FontStyle = this.ToFontStyle(this.Fonts.ValueStyle);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.Margin = new System.Windows.Thickness(this.LeftIndent, 0.0, 0.0, 0.0);
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)textBlock, row);
			System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)textBlock, 1);
			run = new System.Windows.Documents.Run();
			run.FontFamily = this.Fonts.NumberFamily;
			run.FontSize = (double)this.CellFontSize;
			run.Text = ": ";
			run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			run = new System.Windows.Documents.Run();
			run.FontFamily = this.Fonts.ValueFamily;
			run.FontSize = (double)this.SmallFontSize2;
			run.Text = valueText;
			run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			table.Children.Add((System.Windows.UIElement)textBlock);
			// Row 5 opens the split labels: this row and row 6 take the two halves of lGhatak item
			// 4, cut on the Minus text.
			table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
			row++;
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.FontSize = (double)this.LabelFontSize;
			textBlock.FontFamily = this.Fonts.LabelFamily;
			textBlock.FontWeight = this.ToFontWeight(this.Fonts.LabelStyle);
			textBlock.FontStyle = this.ToFontStyle(this.Fonts.LabelStyle);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.Margin = new System.Windows.Thickness(this.LeftIndent, 0.0, 0.0, 0.0);
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
			System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)textBlock, row);
			System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)textBlock, 0);
			run = new System.Windows.Documents.Run();
			// The first half of lGhatak item 4 in the joined string.
			run.Text = this.HeaderTexts[5];
			run.FontFamily = this.Fonts.LabelFamily;
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			if (!this.DrawTableBorder)
			{
				border = new System.Windows.Controls.Border();
				border.Width = 145.0 * this.ScaleX;
				border.Height = 1.0;
				border.BorderThickness = new System.Windows.Thickness(0.0, 0.25, 0.0, 0.0);
				border.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
				border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
				border.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				border.Margin = new System.Windows.Thickness(3.0, 0.0, 1.0, 0.0);
				textBlock.Inlines.Add((System.Windows.UIElement)border);
			}
			table.Children.Add((System.Windows.UIElement)textBlock);
			// YogaNames is indexed by ghatakValues[6].
			valueText = this.YogaNames[(int)ghatakValues[6]];
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.FontWeight = this.ToFontWeight(this.Fonts.ValueStyle);
			textBlock.FontStyle = this.ToFontStyle(this.Fonts.ValueStyle);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.Margin = new System.Windows.Thickness(this.LeftIndent, 0.0, 0.0, 0.0);
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)textBlock, row);
			System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)textBlock, 1);
			run = new System.Windows.Documents.Run();
			run.FontFamily = this.Fonts.NumberFamily;
			run.FontSize = (double)this.CellFontSize;
			run.Text = ": ";
			run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			run = new System.Windows.Documents.Run();
			run.FontFamily = this.Fonts.ValueFamily;
			run.FontSize = (double)this.SmallFontSize2;
			run.Text = valueText;
			run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			table.Children.Add((System.Windows.UIElement)textBlock);
			// Row 6, paired with row 5 through the same lGhatak item.
			table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
			row++;
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.FontSize = (double)this.LabelFontSize;
			textBlock.FontFamily = this.Fonts.LabelFamily;
			textBlock.FontWeight = this.ToFontWeight(this.Fonts.LabelStyle);
			textBlock.FontStyle = this.ToFontStyle(this.Fonts.LabelStyle);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.Margin = new System.Windows.Thickness(this.LeftIndent, 0.0, 0.0, 0.0);
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
			System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)textBlock, row);
			System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)textBlock, 0);
			run = new System.Windows.Documents.Run();
			// The second half of lGhatak item 4, so rows 5 and 6 change their labels together when
			// that resource changes.
			run.Text = this.HeaderTexts[6];
			run.FontFamily = this.Fonts.LabelFamily;
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			if (!this.DrawTableBorder)
			{
				border = new System.Windows.Controls.Border();
				border.Width = 145.0 * this.ScaleX;
				border.Height = 1.0;
				border.BorderThickness = new System.Windows.Thickness(0.0, 0.25, 0.0, 0.0);
				border.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
				border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
				border.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				border.Margin = new System.Windows.Thickness(3.0, 0.0, 1.0, 0.0);
				textBlock.Inlines.Add((System.Windows.UIElement)border);
			}
			table.Children.Add((System.Windows.UIElement)textBlock);
			// KaranNames is indexed by ghatakValues[7].
			valueText = this.KaranNames[(int)ghatakValues[7]];
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.FontWeight = this.ToFontWeight(this.Fonts.ValueStyle);
			textBlock.FontStyle = this.ToFontStyle(this.Fonts.ValueStyle);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.Margin = new System.Windows.Thickness(this.LeftIndent, 0.0, 0.0, 0.0);
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)textBlock, row);
			System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)textBlock, 1);
			run = new System.Windows.Documents.Run();
			run.FontFamily = this.Fonts.NumberFamily;
			run.FontSize = (double)this.CellFontSize;
			run.Text = ": ";
			run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			run = new System.Windows.Documents.Run();
			run.FontFamily = this.Fonts.ValueFamily;
			run.FontSize = (double)this.SmallFontSize2;
			run.Text = valueText;
			run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			table.Children.Add((System.Windows.UIElement)textBlock);
			// Row 7, the second numeric row; its label is the first half of lGhatak item 5.
			table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
			row++;
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.FontSize = (double)this.LabelFontSize;
			textBlock.FontFamily = this.Fonts.LabelFamily;
			textBlock.FontWeight = this.ToFontWeight(this.Fonts.LabelStyle);
			textBlock.FontStyle = this.ToFontStyle(this.Fonts.LabelStyle);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.Margin = new System.Windows.Thickness(this.LeftIndent, 0.0, 0.0, 0.0);
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
			System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)textBlock, row);
			System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)textBlock, 0);
			run = new System.Windows.Documents.Run();
			run.Text = this.HeaderTexts[7];
			run.FontFamily = this.Fonts.LabelFamily;
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			if (!this.DrawTableBorder)
			{
				border = new System.Windows.Controls.Border();
				border.Width = 145.0 * this.ScaleX;
				border.Height = 1.0;
				border.BorderThickness = new System.Windows.Thickness(0.0, 0.25, 0.0, 0.0);
				border.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
				border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
				border.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				border.Margin = new System.Windows.Thickness(3.0, 0.0, 1.0, 0.0);
				textBlock.Inlines.Add((System.Windows.UIElement)border);
			}
			table.Children.Add((System.Windows.UIElement)textBlock);
			// ToString prints the byte as a plain decimal from 0 to 255, for example 12 as "12",
			// with no name lookup.
			valueText = ghatakValues[8].ToString();
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.FontWeight = this.ToFontWeight(this.Fonts.ValueStyle);
			textBlock.FontStyle = this.ToFontStyle(this.Fonts.ValueStyle);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.Margin = new System.Windows.Thickness(this.LeftIndent, 0.0, 0.0, 0.0);
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)textBlock, row);
			System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)textBlock, 1);
			run = new System.Windows.Documents.Run();
			run.FontFamily = this.Fonts.NumberFamily;
			run.FontSize = (double)this.CellFontSize;
			run.Text = ": ";
			run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			run = new System.Windows.Documents.Run();
			// As in row 2, the value uses NumberFamily at CellFontSize rather than the name font.
			run.FontFamily = this.Fonts.NumberFamily;
			run.FontSize = (double)this.CellFontSize;
			run.Text = valueText;
			run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			table.Children.Add((System.Windows.UIElement)textBlock);
			// Row 8, labeled with the second half of lGhatak item 5.
			table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
			row++;
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.FontSize = (double)this.LabelFontSize;
			textBlock.FontFamily = this.Fonts.LabelFamily;
			textBlock.FontWeight = this.ToFontWeight(this.Fonts.LabelStyle);
			textBlock.FontStyle = this.ToFontStyle(this.Fonts.LabelStyle);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.Margin = new System.Windows.Thickness(this.LeftIndent, 0.0, 0.0, 0.0);
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
			System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)textBlock, row);
			System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)textBlock, 0);
			run = new System.Windows.Documents.Run();
			run.Text = this.HeaderTexts[8];
			run.FontFamily = this.Fonts.LabelFamily;
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			if (!this.DrawTableBorder)
			{
				border = new System.Windows.Controls.Border();
				border.Width = 145.0 * this.ScaleX;
				border.Height = 1.0;
				border.BorderThickness = new System.Windows.Thickness(0.0, 0.25, 0.0, 0.0);
				border.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
				border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
				border.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				border.Margin = new System.Windows.Thickness(3.0, 0.0, 1.0, 0.0);
				textBlock.Inlines.Add((System.Windows.UIElement)border);
			}
			table.Children.Add((System.Windows.UIElement)textBlock);
			// VargaNames is indexed by ghatakValues[9].
			valueText = this.VargaNames[(int)ghatakValues[9]];
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.FontWeight = this.ToFontWeight(this.Fonts.ValueStyle);
			textBlock.FontStyle = this.ToFontStyle(this.Fonts.ValueStyle);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.Margin = new System.Windows.Thickness(this.LeftIndent, 0.0, 0.0, 0.0);
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)textBlock, row);
			System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)textBlock, 1);
			run = new System.Windows.Documents.Run();
			run.FontFamily = this.Fonts.NumberFamily;
			run.FontSize = (double)this.CellFontSize;
			run.Text = ": ";
			run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			run = new System.Windows.Documents.Run();
			run.FontFamily = this.Fonts.ValueFamily;
			run.FontSize = (double)this.SmallFontSize2;
			run.Text = valueText;
			run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			table.Children.Add((System.Windows.UIElement)textBlock);
			// Row 9 starts nine consecutive rows, 9 to 17, whose values all come from SignNames;
			// its label is the first half of lGhatak item 6.
			table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
			row++;
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.FontSize = (double)this.LabelFontSize;
			textBlock.FontFamily = this.Fonts.LabelFamily;
			textBlock.FontWeight = this.ToFontWeight(this.Fonts.LabelStyle);
			textBlock.FontStyle = this.ToFontStyle(this.Fonts.LabelStyle);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.Margin = new System.Windows.Thickness(this.LeftIndent, 0.0, 0.0, 0.0);
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
			System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)textBlock, row);
			System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)textBlock, 0);
			run = new System.Windows.Documents.Run();
			run.Text = this.HeaderTexts[9];
			run.FontFamily = this.Fonts.LabelFamily;
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			if (!this.DrawTableBorder)
			{
				border = new System.Windows.Controls.Border();
				border.Width = 145.0 * this.ScaleX;
				border.Height = 1.0;
				border.BorderThickness = new System.Windows.Thickness(0.0, 0.25, 0.0, 0.0);
				border.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
				border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
				border.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				border.Margin = new System.Windows.Thickness(3.0, 0.0, 1.0, 0.0);
				textBlock.Inlines.Add((System.Windows.UIElement)border);
			}
			table.Children.Add((System.Windows.UIElement)textBlock);
			// SignNames is indexed by ghatakValues[10]. Entries 10 to 18 are all looked up in this
			// same array, so each must lie below its length.
			valueText = this.SignNames[(int)ghatakValues[10]];
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.FontWeight = this.ToFontWeight(this.Fonts.ValueStyle);
			textBlock.FontStyle = this.ToFontStyle(this.Fonts.ValueStyle);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.Margin = new System.Windows.Thickness(this.LeftIndent, 0.0, 0.0, 0.0);
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)textBlock, row);
			System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)textBlock, 1);
			run = new System.Windows.Documents.Run();
			run.FontFamily = this.Fonts.NumberFamily;
			run.FontSize = (double)this.CellFontSize;
			run.Text = ": ";
			run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			run = new System.Windows.Documents.Run();
			run.FontFamily = this.Fonts.ValueFamily;
			run.FontSize = (double)this.SmallFontSize2;
			run.Text = valueText;
			run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			table.Children.Add((System.Windows.UIElement)textBlock);
			// Row 10, the second half of lGhatak item 6; row 9 took the first half.
			table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
			row++;
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.FontSize = (double)this.LabelFontSize;
			textBlock.FontFamily = this.Fonts.LabelFamily;
			textBlock.FontWeight = this.ToFontWeight(this.Fonts.LabelStyle);
			textBlock.FontStyle = this.ToFontStyle(this.Fonts.LabelStyle);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.Margin = new System.Windows.Thickness(this.LeftIndent, 0.0, 0.0, 0.0);
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
			System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)textBlock, row);
			System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)textBlock, 0);
			run = new System.Windows.Documents.Run();
			run.Text = this.HeaderTexts[10];
			run.FontFamily = this.Fonts.LabelFamily;
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			if (!this.DrawTableBorder)
			{
				border = new System.Windows.Controls.Border();
				border.Width = 145.0 * this.ScaleX;
				border.Height = 1.0;
				border.BorderThickness = new System.Windows.Thickness(0.0, 0.25, 0.0, 0.0);
				border.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
				border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
				border.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				border.Margin = new System.Windows.Thickness(3.0, 0.0, 1.0, 0.0);
				textBlock.Inlines.Add((System.Windows.UIElement)border);
			}
			table.Children.Add((System.Windows.UIElement)textBlock);
			// SignNames is indexed by ghatakValues[11].
			valueText = this.SignNames[(int)ghatakValues[11]];
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.FontWeight = this.ToFontWeight(this.Fonts.ValueStyle);
			textBlock.FontStyle = this.ToFontStyle(this.Fonts.ValueStyle);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.Margin = new System.Windows.Thickness(this.LeftIndent, 0.0, 0.0, 0.0);
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)textBlock, row);
			System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)textBlock, 1);
			run = new System.Windows.Documents.Run();
			run.FontFamily = this.Fonts.NumberFamily;
			run.FontSize = (double)this.CellFontSize;
			run.Text = ": ";
			run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			run = new System.Windows.Documents.Run();
			run.FontFamily = this.Fonts.ValueFamily;
			run.FontSize = (double)this.SmallFontSize2;
			run.Text = valueText;
			run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			table.Children.Add((System.Windows.UIElement)textBlock);
			// Row 11, the first half of lGhatak item 7.
			table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
			row++;
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.FontSize = (double)this.LabelFontSize;
			textBlock.FontFamily = this.Fonts.LabelFamily;
			textBlock.FontWeight = this.ToFontWeight(this.Fonts.LabelStyle);
			textBlock.FontStyle = this.ToFontStyle(this.Fonts.LabelStyle);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.Margin = new System.Windows.Thickness(this.LeftIndent, 0.0, 0.0, 0.0);
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
			System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)textBlock, row);
			System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)textBlock, 0);
			run = new System.Windows.Documents.Run();
			run.Text = this.HeaderTexts[11];
			run.FontFamily = this.Fonts.LabelFamily;
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			if (!this.DrawTableBorder)
			{
				border = new System.Windows.Controls.Border();
				border.Width = 145.0 * this.ScaleX;
				border.Height = 1.0;
				border.BorderThickness = new System.Windows.Thickness(0.0, 0.25, 0.0, 0.0);
				border.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
				border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
				border.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				border.Margin = new System.Windows.Thickness(3.0, 0.0, 1.0, 0.0);
				textBlock.Inlines.Add((System.Windows.UIElement)border);
			}
			table.Children.Add((System.Windows.UIElement)textBlock);
			// SignNames is indexed by ghatakValues[12].
			valueText = this.SignNames[(int)ghatakValues[12]];
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.FontWeight = this.ToFontWeight(this.Fonts.ValueStyle);
			textBlock.FontStyle = this.ToFontStyle(this.Fonts.ValueStyle);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.Margin = new System.Windows.Thickness(this.LeftIndent, 0.0, 0.0, 0.0);
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)textBlock, row);
			System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)textBlock, 1);
			run = new System.Windows.Documents.Run();
			run.FontFamily = this.Fonts.NumberFamily;
			run.FontSize = (double)this.CellFontSize;
			run.Text = ": ";
			run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			run = new System.Windows.Documents.Run();
			run.FontFamily = this.Fonts.ValueFamily;
			run.FontSize = (double)this.SmallFontSize2;
			run.Text = valueText;
			run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			table.Children.Add((System.Windows.UIElement)textBlock);
			// Row 12, the second half of lGhatak item 7.
			table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
			row++;
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.FontSize = (double)this.LabelFontSize;
			textBlock.FontFamily = this.Fonts.LabelFamily;
			textBlock.FontWeight = this.ToFontWeight(this.Fonts.LabelStyle);
			textBlock.FontStyle = this.ToFontStyle(this.Fonts.LabelStyle);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.Margin = new System.Windows.Thickness(this.LeftIndent, 0.0, 0.0, 0.0);
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
			System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)textBlock, row);
			System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)textBlock, 0);
			run = new System.Windows.Documents.Run();
			run.Text = this.HeaderTexts[12];
			run.FontFamily = this.Fonts.LabelFamily;
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			if (!this.DrawTableBorder)
			{
				border = new System.Windows.Controls.Border();
				border.Width = 145.0 * this.ScaleX;
				border.Height = 1.0;
				border.BorderThickness = new System.Windows.Thickness(0.0, 0.25, 0.0, 0.0);
				border.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
				border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
				border.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				border.Margin = new System.Windows.Thickness(3.0, 0.0, 1.0, 0.0);
				textBlock.Inlines.Add((System.Windows.UIElement)border);
			}
			table.Children.Add((System.Windows.UIElement)textBlock);
			// SignNames is indexed by ghatakValues[13].
			valueText = this.SignNames[(int)ghatakValues[13]];
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.FontWeight = this.ToFontWeight(this.Fonts.ValueStyle);
			textBlock.FontStyle = this.ToFontStyle(this.Fonts.ValueStyle);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.Margin = new System.Windows.Thickness(this.LeftIndent, 0.0, 0.0, 0.0);
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)textBlock, row);
			System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)textBlock, 1);
			run = new System.Windows.Documents.Run();
			run.FontFamily = this.Fonts.NumberFamily;
			run.FontSize = (double)this.CellFontSize;
			run.Text = ": ";
			run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			run = new System.Windows.Documents.Run();
			run.FontFamily = this.Fonts.ValueFamily;
			run.FontSize = (double)this.SmallFontSize2;
			run.Text = valueText;
			run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			table.Children.Add((System.Windows.UIElement)textBlock);
			// Row 13, the first half of lGhatak item 8.
			table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
			row++;
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.FontSize = (double)this.LabelFontSize;
			textBlock.FontFamily = this.Fonts.LabelFamily;
			textBlock.FontWeight = this.ToFontWeight(this.Fonts.LabelStyle);
			textBlock.FontStyle = this.ToFontStyle(this.Fonts.LabelStyle);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.Margin = new System.Windows.Thickness(this.LeftIndent, 0.0, 0.0, 0.0);
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
			System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)textBlock, row);
			System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)textBlock, 0);
			run = new System.Windows.Documents.Run();
			run.Text = this.HeaderTexts[13];
			run.FontFamily = this.Fonts.LabelFamily;
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			if (!this.DrawTableBorder)
			{
				border = new System.Windows.Controls.Border();
				border.Width = 145.0 * this.ScaleX;
				border.Height = 1.0;
				border.BorderThickness = new System.Windows.Thickness(0.0, 0.25, 0.0, 0.0);
				border.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
				border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
				border.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				border.Margin = new System.Windows.Thickness(3.0, 0.0, 1.0, 0.0);
				textBlock.Inlines.Add((System.Windows.UIElement)border);
			}
			table.Children.Add((System.Windows.UIElement)textBlock);
			// SignNames is indexed by ghatakValues[14].
			valueText = this.SignNames[(int)ghatakValues[14]];
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.FontWeight = this.ToFontWeight(this.Fonts.ValueStyle);
			textBlock.FontStyle = this.ToFontStyle(this.Fonts.ValueStyle);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.Margin = new System.Windows.Thickness(this.LeftIndent, 0.0, 0.0, 0.0);
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)textBlock, row);
			System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)textBlock, 1);
			run = new System.Windows.Documents.Run();
			run.FontFamily = this.Fonts.NumberFamily;
			run.FontSize = (double)this.CellFontSize;
			run.Text = ": ";
			run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			run = new System.Windows.Documents.Run();
			run.FontFamily = this.Fonts.ValueFamily;
			run.FontSize = (double)this.SmallFontSize2;
			run.Text = valueText;
			run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			table.Children.Add((System.Windows.UIElement)textBlock);
			// Row 14, the second half of lGhatak item 8.
			table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
			row++;
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.FontSize = (double)this.LabelFontSize;
			textBlock.FontFamily = this.Fonts.LabelFamily;
			textBlock.FontWeight = this.ToFontWeight(this.Fonts.LabelStyle);
			textBlock.FontStyle = this.ToFontStyle(this.Fonts.LabelStyle);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.Margin = new System.Windows.Thickness(this.LeftIndent, 0.0, 0.0, 0.0);
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
			System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)textBlock, row);
			System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)textBlock, 0);
			run = new System.Windows.Documents.Run();
			run.Text = this.HeaderTexts[14];
			run.FontFamily = this.Fonts.LabelFamily;
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			if (!this.DrawTableBorder)
			{
				border = new System.Windows.Controls.Border();
				border.Width = 145.0 * this.ScaleX;
				border.Height = 1.0;
				border.BorderThickness = new System.Windows.Thickness(0.0, 0.25, 0.0, 0.0);
				border.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
				border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
				border.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				border.Margin = new System.Windows.Thickness(3.0, 0.0, 1.0, 0.0);
				textBlock.Inlines.Add((System.Windows.UIElement)border);
			}
			table.Children.Add((System.Windows.UIElement)textBlock);
			// SignNames is indexed by ghatakValues[15].
			valueText = this.SignNames[(int)ghatakValues[15]];
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.FontWeight = this.ToFontWeight(this.Fonts.ValueStyle);
			textBlock.FontStyle = this.ToFontStyle(this.Fonts.ValueStyle);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.Margin = new System.Windows.Thickness(this.LeftIndent, 0.0, 0.0, 0.0);
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)textBlock, row);
			System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)textBlock, 1);
			run = new System.Windows.Documents.Run();
			run.FontFamily = this.Fonts.NumberFamily;
			run.FontSize = (double)this.CellFontSize;
			run.Text = ": ";
			run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			run = new System.Windows.Documents.Run();
			run.FontFamily = this.Fonts.ValueFamily;
			run.FontSize = (double)this.SmallFontSize2;
			run.Text = valueText;
			run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			table.Children.Add((System.Windows.UIElement)textBlock);
			// Row 15, the first half of lGhatak item 9, the last split item.
			table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
			row++;
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.FontSize = (double)this.LabelFontSize;
			textBlock.FontFamily = this.Fonts.LabelFamily;
			textBlock.FontWeight = this.ToFontWeight(this.Fonts.LabelStyle);
			textBlock.FontStyle = this.ToFontStyle(this.Fonts.LabelStyle);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.Margin = new System.Windows.Thickness(this.LeftIndent, 0.0, 0.0, 0.0);
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
			System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)textBlock, row);
			System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)textBlock, 0);
			run = new System.Windows.Documents.Run();
			run.Text = this.HeaderTexts[15];
			run.FontFamily = this.Fonts.LabelFamily;
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			if (!this.DrawTableBorder)
			{
				border = new System.Windows.Controls.Border();
				border.Width = 145.0 * this.ScaleX;
				border.Height = 1.0;
				border.BorderThickness = new System.Windows.Thickness(0.0, 0.25, 0.0, 0.0);
				border.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
				border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
				border.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				border.Margin = new System.Windows.Thickness(3.0, 0.0, 1.0, 0.0);
				textBlock.Inlines.Add((System.Windows.UIElement)border);
			}
			table.Children.Add((System.Windows.UIElement)textBlock);
			// SignNames is indexed by ghatakValues[16].
			valueText = this.SignNames[(int)ghatakValues[16]];
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.FontWeight = this.ToFontWeight(this.Fonts.ValueStyle);
			textBlock.FontStyle = this.ToFontStyle(this.Fonts.ValueStyle);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.Margin = new System.Windows.Thickness(this.LeftIndent, 0.0, 0.0, 0.0);
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)textBlock, row);
			System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)textBlock, 1);
			run = new System.Windows.Documents.Run();
			run.FontFamily = this.Fonts.NumberFamily;
			run.FontSize = (double)this.CellFontSize;
			run.Text = ": ";
			run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			run = new System.Windows.Documents.Run();
			run.FontFamily = this.Fonts.ValueFamily;
			run.FontSize = (double)this.SmallFontSize2;
			run.Text = valueText;
			run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			table.Children.Add((System.Windows.UIElement)textBlock);
			// Row 16, the second half of lGhatak item 9.
			table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
			row++;
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.FontSize = (double)this.LabelFontSize;
			textBlock.FontFamily = this.Fonts.LabelFamily;
			textBlock.FontWeight = this.ToFontWeight(this.Fonts.LabelStyle);
			textBlock.FontStyle = this.ToFontStyle(this.Fonts.LabelStyle);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.Margin = new System.Windows.Thickness(this.LeftIndent, 0.0, 0.0, 0.0);
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
			System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)textBlock, row);
			System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)textBlock, 0);
			run = new System.Windows.Documents.Run();
			run.Text = this.HeaderTexts[16];
			run.FontFamily = this.Fonts.LabelFamily;
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			if (!this.DrawTableBorder)
			{
				border = new System.Windows.Controls.Border();
				border.Width = 145.0 * this.ScaleX;
				border.Height = 1.0;
				border.BorderThickness = new System.Windows.Thickness(0.0, 0.25, 0.0, 0.0);
				border.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
				border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
				border.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				border.Margin = new System.Windows.Thickness(3.0, 0.0, 1.0, 0.0);
				textBlock.Inlines.Add((System.Windows.UIElement)border);
			}
			table.Children.Add((System.Windows.UIElement)textBlock);
			// SignNames is indexed by ghatakValues[17].
			valueText = this.SignNames[(int)ghatakValues[17]];
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.FontWeight = this.ToFontWeight(this.Fonts.ValueStyle);
			textBlock.FontStyle = this.ToFontStyle(this.Fonts.ValueStyle);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.Margin = new System.Windows.Thickness(this.LeftIndent, 0.0, 0.0, 0.0);
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)textBlock, row);
			System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)textBlock, 1);
			run = new System.Windows.Documents.Run();
			run.FontFamily = this.Fonts.NumberFamily;
			run.FontSize = (double)this.CellFontSize;
			run.Text = ": ";
			run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			run = new System.Windows.Documents.Run();
			run.FontFamily = this.Fonts.ValueFamily;
			run.FontSize = (double)this.SmallFontSize2;
			run.Text = valueText;
			run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			table.Children.Add((System.Windows.UIElement)textBlock);
			// Row 17, the last row; its label is lGhatak item 10, taken whole, and the counter
			// stays at 17 after this increment.
			table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
			row++;
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.FontSize = (double)this.LabelFontSize;
			textBlock.FontFamily = this.Fonts.LabelFamily;
			textBlock.FontWeight = this.ToFontWeight(this.Fonts.LabelStyle);
			textBlock.FontStyle = this.ToFontStyle(this.Fonts.LabelStyle);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.Margin = new System.Windows.Thickness(this.LeftIndent, 0.0, 0.0, 0.0);
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
			System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)textBlock, row);
			System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)textBlock, 0);
			run = new System.Windows.Documents.Run();
			// HeaderTexts[17] is the highest label index read.
			run.Text = this.HeaderTexts[17];
			run.FontFamily = this.Fonts.LabelFamily;
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			if (!this.DrawTableBorder)
			{
				border = new System.Windows.Controls.Border();
				border.Width = 145.0 * this.ScaleX;
				border.Height = 1.0;
				border.BorderThickness = new System.Windows.Thickness(0.0, 0.25, 0.0, 0.0);
				border.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
				border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
				border.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				border.Margin = new System.Windows.Thickness(3.0, 0.0, 1.0, 0.0);
				textBlock.Inlines.Add((System.Windows.UIElement)border);
			}
			table.Children.Add((System.Windows.UIElement)textBlock);
			// ghatakValues[18] is the highest value index read.
			valueText = this.SignNames[(int)ghatakValues[18]];
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.FontWeight = this.ToFontWeight(this.Fonts.ValueStyle);
			textBlock.FontStyle = this.ToFontStyle(this.Fonts.ValueStyle);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.Margin = new System.Windows.Thickness(this.LeftIndent, 0.0, 0.0, 0.0);
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)textBlock, row);
			System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)textBlock, 1);
			run = new System.Windows.Documents.Run();
			run.FontFamily = this.Fonts.NumberFamily;
			run.FontSize = (double)this.CellFontSize;
			run.Text = ": ";
			run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			run = new System.Windows.Documents.Run();
			run.FontFamily = this.Fonts.ValueFamily;
			run.FontSize = (double)this.SmallFontSize2;
			run.Text = valueText;
			run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
			textBlock.Inlines.Add((System.Windows.Documents.Inline)run);
			// The last cell is added. The table now holds 18 rows, and in leader-line mode 17
			// leader lines.
			table.Children.Add((System.Windows.UIElement)textBlock);
			// In bordered mode, rules and an outer rounded Border are added around the finished
			// table.
			if (this.DrawTableBorder)
			{
				border = new System.Windows.Controls.Border();
				// A 1-unit frame on all four sides in BorderColor, the only place this method uses
				// BorderColor.
				border.BorderThickness = new System.Windows.Thickness(1.0, 1.0, 1.0, 1.0);
				border.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
				// BorderCornerRadius is converted to double and used for all four corners.
				border.CornerRadius = new System.Windows.CornerRadius((double)this.BorderCornerRadius);
				// The index of the value column; splitColumn + 1 is 2, the table's column count.
				splitColumn = 1;
				// Passes 1, then row + 1, which is 18, the number of rows in the table, and then
				// the value column index.
				this.AddVerticalRules(ref table, 1, row + 1, splitColumn);
				// A new int[1] holds a single 0, the index of the title row.
				int[] rowIndexes = new int[1];
				// Called with the title-row index array, the column count 2, and 1.
				this.AddRowRules(ref table, rowIndexes, splitColumn + 1, 1);
				// Passes 1, the column count, and row, which is 17, so the range covers the label
				// rows 1 to 17.
				this.AddRangeRowRules(ref table, 1, splitColumn + 1, row);
				// The table is passed by ref to the three rule calls, and the Border takes
				// whatever grid table refers to after those calls.
				border.Child = (System.Windows.UIElement)table;
				// The Viewbox scales the Border together with the table inside it, so the frame
				// and the rules stretch with the cells.
				viewbox.Child = (System.Windows.UIElement)border;
			}
			else
			{
				// Leader-line mode puts the bare table in the Viewbox, with no outer frame and no
				// rule calls.
				viewbox.Child = (System.Windows.UIElement)table;
			}
			// The Viewbox is the container's only child.
			container.Children.Add((System.Windows.UIElement)viewbox);
			// Each call appends a new container, and nothing in this method removes earlier
			// children of Page.
			this.Page.Children.Add((System.Windows.UIElement)container);
		}
	}
}
