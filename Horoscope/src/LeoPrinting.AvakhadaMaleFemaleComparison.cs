/*
 * Builds a three-column table that compares Avakhada values for the two sets held in
 * GlobalFunction.MaleSet and GlobalFunction.FemaleSet, and places it on Page. One Teva instance is
 * run twice, once with GlobalFunction.ActiveSet on each set, and each run fills a byte array. Each
 * byte is either an index into a name table such as SignNames, PlanetNames or YoniNames, or a
 * number printed as it is. Each of the 17 rows puts the MaleSet value right-aligned on the left, a
 * label from the "lAvakhada" resource in the middle between two thin rules, and the FemaleSet
 * value left-aligned on the right. The finished Grid sits inside an optional frame Border, a
 * fill-stretching Viewbox and a positioned host Grid. SetupPageScale has to run before any
 * ToPageX, ToPageY or ScaleX use, and ActiveSet is left on FemaleSet when the method returns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Linq;
using System.Resources;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;


using System.Data.SQLite;


using System.Windows.Threading;

using PdfSharp;
using PdfSharp.Drawing;
using PdfSharp.Pdf.IO;

using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Windows.Xps.Serialization;
using System.Windows.Markup;
using System.Windows.Documents.Serialization;
using System.Printing;
using DallaRa;


namespace Horoscope
{
	/// <summary>
	/// Interaction logic for LeoPrinting.xaml
	/// </summary>
	public sealed partial class LeoPrinting : UserControl 
	{
		/// <summary>
		/// Lays out the whole comparison block in one pass and appends it to Page. left and top are
		/// turned into page coordinates for the host's position. right and bottom are used as the
		/// host's right and bottom margins without conversion. width and height go to
		/// SetupPageScale, and after multiplying by WidthScale and HeightScale they also size the
		/// table, the host and the Viewbox. Each call adds a new host to Page, so calling it twice
		/// leaves two copies of the table.
		/// </summary>
		void BuildAvakhadaGrid2(double left, double right, double top, double bottom, double width, double height) {
			// The three margin copies are read only once, when the host's Margin is built further
			// down. left is the one that goes through ToPageX on the way.
			double marginLeft = left;
			double marginRight = right;
			double marginBottom = bottom;
			
			// BaseOffset is zeroed at the start of every build. Any read of it during this build
			// therefore starts from zero, not from a value left by an earlier page.
			BaseOffset = 0;

			// Keep this call first: the page conversions and every read of ScaleX below come
			// after it.
			SetupPageScale(width, height);

			// x and y become the left and top of the host's Margin, so they fix where the whole
			// block starts on Page.
			double x = ToPageX(marginLeft);
			double y = ToPageY(top);

			// Fonts use a capped factor, but column widths and rules below use ScaleX
			// uncapped. Above ScaleY the table keeps widening while text stops growing. Example:
			// ScaleX 1.4 with ScaleY 1.2 gives scale 1.2.
			double scale = ScaleX;

			// When the two factors are equal, the test fails and ScaleX stays in use. Either way
			// the result is the same number.
			if (ScaleX > ScaleY)
			{
				scale = ScaleY;
			}

			// Each size adds Padding to its base and multiplies by the capped scale, and the int
			// cast drops the fraction. For example, a base plus Padding of 9 at scale 1.5 gives
			// 13.5, which becomes 13. In the cells below, SmallFontSize2 sizes the name values,
			// CellFontSize sizes the colons and the numeric row, and LabelFontSize sizes the
			// middle column.
			SmallFontSize2 = ( int)((BaseSize + Padding) * scale);

			HeaderFontSize = ( int)((HeaderFontBase + Padding) * scale);
			LabelFontSize = ( int)((LabelFontBase + Padding) * scale);
			TitleFontSize2 = ( int)((TitleFontBase + Padding) * scale);
			// These sizes are truncated once here. Any rounding loss therefore shows the same way
			// in every row.
			CellFontSize = (int)((ValueBaseSize + Padding) * scale);


			// Both arrays are read at indexes 0 to 14, 17 and 20. Each must hold at least 21
			// bytes, or the first short read throws IndexOutOfRangeException. A byte read as an
			// index must also be inside the name table it selects. Bytes run from 0 to 255, so
			// each name table must be long enough for whatever the calculation returns.
			Byte[] maleValues, femaleValues;

			
			// One Teva instance serves both calculations. The only thing that changes between the
			// two calls is GlobalFunction.ActiveSet, so that value alone separates the MaleSet
			// result from the FemaleSet result.
			Teva calc = new Teva();
			GlobalFunction.ActiveSet = null;

			// ActiveSet must point at MaleSet before the first CallAvakhadaCalc. Swapping the
			// order of these assignments and calls would swap which values land in the left and
			// right columns.
			GlobalFunction.ActiveSet = GlobalFunction.MaleSet;

			// maleValues is filled as an out parameter. From here on it feeds only the column-0
			// cells.
			calc.CallAvakhadaCalc(out maleValues);

			GlobalFunction.ActiveSet = null;
			// After this line ActiveSet stays on FemaleSet. The method never switches it back, so
			// whatever runs next still sees FemaleSet as active.
			GlobalFunction.ActiveSet = GlobalFunction.FemaleSet;
			
			// femaleValues feeds only the column-2 cells, which mirror the column-0 cells row for
			// row.
			calc.CallAvakhadaCalc(out femaleValues);

			// parts collects resource pieces with ChartData.Separator between them. The joined
			// string is then passed back through SplitResourceText to build labels. A piece is
			// added only between two entries, never at the end.
			List<string> parts = new List<string>();

			// LanguageResources is passed by ref on every call, so any call may replace it for the
			// calls that follow. The resource is fetched and split again for each piece.
			parts.Add(ChartData.SplitResourceText(LanguageResources.GetString("lAvakhada"), ref LanguageResources)[0]);
			// A separator goes after every piece except the last, so the 17 pieces end up with 16
			// separators between them.
			parts.Add(ChartData.Separator);
			parts.Add(ChartData.SplitResourceText(LanguageResources.GetString("lAvakhada"), ref LanguageResources)[1]);
			parts.Add(ChartData.Separator);
			parts.Add(ChartData.SplitResourceText(LanguageResources.GetString("lAvakhada"), ref LanguageResources)[2]);
			parts.Add(ChartData.Separator);
			parts.Add(ChartData.SplitResourceText(LanguageResources.GetString("lAvakhada"), ref LanguageResources)[3]);
			parts.Add(ChartData.Separator);
			// Entries 4 to 8 each add two pieces: the text before and after the first occurrence
			// of the "Minus" resource text, taken from the first piece of that resource. Anything
			// after a second occurrence is dropped. If an entry does not contain that text, index
			// [1] throws IndexOutOfRangeException.
			parts.Add(ChartData.SplitResourceText(LanguageResources.GetString("lAvakhada"), ref LanguageResources)[4].Split(new string[] {ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0]}, StringSplitOptions.None)[0]);
			parts.Add(ChartData.Separator);
			// This is the second half of entry 4. The same resource lookups and splits run again
			// here, which matters because each call can replace LanguageResources.
			parts.Add(ChartData.SplitResourceText(LanguageResources.GetString("lAvakhada"), ref LanguageResources)[4].Split(new string[] {ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0]}, StringSplitOptions.None)[1]);
			parts.Add(ChartData.Separator);
			parts.Add(ChartData.SplitResourceText(LanguageResources.GetString("lAvakhada"), ref LanguageResources)[5].Split(new string[] {ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0]}, StringSplitOptions.None)[0]);
			parts.Add(ChartData.Separator);
			parts.Add(ChartData.SplitResourceText(LanguageResources.GetString("lAvakhada"), ref LanguageResources)[5].Split(new string[] {ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0]}, StringSplitOptions.None)[1]);
			parts.Add(ChartData.Separator);
			parts.Add(ChartData.SplitResourceText(LanguageResources.GetString("lAvakhada"), ref LanguageResources)[6].Split(new string[] {ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0]}, StringSplitOptions.None)[0]);
			parts.Add(ChartData.Separator);
			parts.Add(ChartData.SplitResourceText(LanguageResources.GetString("lAvakhada"), ref LanguageResources)[6].Split(new string[] {ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0]}, StringSplitOptions.None)[1]);
			parts.Add(ChartData.Separator);
			parts.Add(ChartData.SplitResourceText(LanguageResources.GetString("lAvakhada"), ref LanguageResources)[7].Split(new string[] {ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0]}, StringSplitOptions.None)[0]);
			parts.Add(ChartData.Separator);
			parts.Add(ChartData.SplitResourceText(LanguageResources.GetString("lAvakhada"), ref LanguageResources)[7].Split(new string[] {ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0]}, StringSplitOptions.None)[1]);
			parts.Add(ChartData.Separator);
			parts.Add(ChartData.SplitResourceText(LanguageResources.GetString("lAvakhada"), ref LanguageResources)[8].Split(new string[] {ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0]}, StringSplitOptions.None)[0]);
			parts.Add(ChartData.Separator);
			parts.Add(ChartData.SplitResourceText(LanguageResources.GetString("lAvakhada"), ref LanguageResources)[8].Split(new string[] {ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0]}, StringSplitOptions.None)[1]);
			parts.Add(ChartData.Separator);
			// Entries 9, 10 and 11 go in whole, without a Minus split. The "lAvakhada" text must
			// therefore yield at least 12 entries, or these indexes throw.
			parts.Add(ChartData.SplitResourceText(LanguageResources.GetString("lAvakhada"), ref LanguageResources)[9]);
			parts.Add(ChartData.Separator);
			parts.Add(ChartData.SplitResourceText(LanguageResources.GetString("lAvakhada"), ref LanguageResources)[10]);
			parts.Add(ChartData.Separator);
			parts.Add(ChartData.SplitResourceText(LanguageResources.GetString("lAvakhada"), ref LanguageResources)[11]);

			// labels is what the cells below read. They use indexes 0 to 11, 14 and 16, so it must
			// hold at least 17 entries. That is as many pieces as the joined string carries.
			string[] labels = ChartData.SplitResourceText(String.Concat(parts.ToArray()), ref LanguageResources);

			
			// The table gets the same outer size as the host and the Viewbox. Every row definition
			// below is created without a height, and WPF defaults that to one star. The 17 rows
			// therefore share table.Height equally. For example, a height times HeightScale of 340
			// gives 20 per row.
			Grid table = new Grid();
			table.Width = width * WidthScale;
			table.Height = height * HeightScale;

			// Column widths are 105, 190 and 105 units, 400 in total, times ScaleX. Example:
			// ScaleX 1.5 gives 157.5, 285 and 157.5, or 600 in all.
			ColumnDefinition column = new ColumnDefinition();
			column.Width = new GridLength(105 * ScaleX);
			table.ColumnDefinitions.Add(column);
			
			column = new ColumnDefinition();
			column.Width = new GridLength(190 * ScaleX);
			table.ColumnDefinitions.Add(column);
			
			column = new ColumnDefinition();
			column.Width = new GridLength(105 * ScaleX);
			table.ColumnDefinitions.Add(column);

			// row starts one below zero and is raised just before each row is filled. The first
			// row is 0, and the last, reached after 17 increments, is 16. AddVerticalRules and
			// AddRangeRowRules at the end read its final value.
			int row = -1;
            
			// host is a one-cell Grid. Its Margin places the block on Page, and it holds only the
			// Viewbox.
			Grid host = new Grid();

			host.RowDefinitions.Add(new RowDefinition());
			host.ColumnDefinitions.Add(new ColumnDefinition());

			// Because the Viewbox is set to Stretch.Fill further down, it scales its child to fill
			// its own size, with width and height scaled separately. The framed table is therefore
			// drawn at exactly width times WidthScale by height times HeightScale. The font sizes
			// above get this extra scaling on top.
			Viewbox img = new Viewbox();

			// Only the left and top values come from ToPageX and ToPageY. The right and bottom
			// margins are the raw right and bottom arguments.
			host.Margin = new Thickness(x, y, marginRight, marginBottom);
			host.Width = width * WidthScale;
			host.Height = height * HeightScale;
			
			host.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			
			// The Viewbox sits in the host's only row and column, cell (0, 0). Those are the only
			// definitions added to host.
			Grid.SetRow(img, 0);
			Grid.SetColumn(img, 0);
			img.Width = width * WidthScale;
			img.Height = height * HeightScale;
			img.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			
			// Fill is the Viewbox mode that may distort the aspect ratio. The other Stretch values
			// would keep the proportions and could leave space unused.
			img.Stretch = Stretch.Fill;
			
			
			// Each row follows the same pattern. Add a RowDefinition, advance row, then add three
			// TextBlocks in order: the MaleSet value in column 0, the label in column 1 and the
			// FemaleSet value in column 2. Grid.SetRow and Grid.SetColumn fix each cell's place,
			// so only the drawing order depends on the order of the adds.
			table.RowDefinitions.Add(new RowDefinition());

			row = row + 1;
			TextBlock cell = new TextBlock();
			// The value cell takes weight and style from ValueFontSpec. Size and family are set on
			// each Run instead, so the value and the colon next to it can use different fonts.
			cell.FontWeight = GetFontWeight(Fonts.ValueFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.ValueFontSpec);
			// Right alignment plus a BorderPadRight gap keeps the left value and its colon tight
			// against the column's right edge, facing the label.
			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			cell.Margin = new Thickness(  0, 0, BorderPadRight, 0 );
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 0);

			// Each run gets its own new SolidColorBrush, taken from ChartData.ChartColors at the
			// time the table is built.
			Run run = new Run();
			run.FontFamily = Fonts.ValueFamily;
			run.FontSize = (double)SmallFontSize2;
			// maleValues[0] is read as a SignNames index. A byte of 3, for example, shows
			// SignNames[3].
			run.Text = SignNames[( int)maleValues[0]];
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor) ;
			cell.Inlines.Add(run);

			run = new Run();
			run.FontFamily = Fonts.SymbolFamily;
			run.FontSize = (double)CellFontSize  ;
			// The colon run uses SymbolFamily, CellFontSize and DegreeColor. That sets it apart
			// from the value text, which uses TextColor.
			run.Text = " :" ;
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

			cell.Inlines.Add(run);
			// Only after the cell is added to table.Children does it become part of the row.
			table.Children.Add(cell);


			cell = new TextBlock();

			// The label cell sets size, family, weight, style and Foreground itself. The label
			// TextBlock inside sets only its family and margin, so its size, weight, style and
			// colour come from this cell through inherited properties.
			cell.FontSize = (double)LabelFontSize  ;
			cell.FontFamily = Fonts.LabelFamily;

			cell.FontWeight = GetFontWeight(Fonts.LabelFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.LabelFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			
			// DegreeColor is used for the label text, the rules and the colons alike. Changing
			// that colour changes all three together.
			cell.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 1);

			// The rule is a Border 0.5 high with only a 0.25 top edge, centred on the line. It
			// draws a hairline in DegreeColor on each side of the label. At ScaleX 1.2 each
			// hairline is 174 wide.
			Border rule = new Border();
			rule.Width = 145 * ScaleX;
			rule.Height = 0.5;
			rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
			rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			rule.Margin = new Thickness(3, 0, 1, 0);
			// Adding a UIElement to a TextBlock's Inlines wraps it in an InlineUIContainer. That
			// lets the rule, the label and the second rule flow on one text line.
			cell.Inlines.Add(rule);

			// Row 0 shows only the text before the first "Minus" piece in labels[0]. Row 1 shows
			// all of labels[0].
			TextBlock label = new TextBlock { Text = labels[0].Split(new string[] { ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0] }, StringSplitOptions.None)[0] };
			
			label.FontFamily = Fonts.LabelFamily;
			
			// A 2-unit margin on each side keeps the label text clear of the rules beside it.
			label.Margin = new Thickness(2, 0, 2, 0);
			cell.Inlines.Add(label);

			rule = new Border();
			rule.Width = 145 * ScaleX;
			rule.Height = 0.5;
			rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
			rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			rule.Margin = new Thickness(3, 0, 1, 0);
			// The second rule mirrors the first. The layout is rule, label, rule, inside a cell
			// centred in column 1.
			cell.Inlines.Add(rule);
			table.Children.Add(cell);

			cell = new TextBlock();
			
			cell.FontWeight = GetFontWeight(Fonts.ValueFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.ValueFontSpec);

			// The right-hand cell mirrors the left one. It is left-aligned with a BorderPadLeft
			// gap and puts the colon before the value, so both colons face the middle column.
			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			cell.Margin = new Thickness(  BorderPadLeft, 0, 0, 0 );
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 2);

			run = new Run();
			run.FontFamily = Fonts.SymbolFamily;
			run.FontSize = (double)CellFontSize  ;
			// The text here is ": ", colon first, where the left column uses " :". The space
			// always sits on the side away from the label.
			run.Text = ": " ;
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			cell.Inlines.Add(run);

			run = new Run();
			run.FontFamily = Fonts.ValueFamily;
			run.FontSize = (double)SmallFontSize2;
			// The FemaleSet value for row 0 goes through the same SignNames table as the MaleSet
			// value, so both sides use the same naming.
			run.Text = SignNames[( int)femaleValues[0]];
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor) ;
			cell.Inlines.Add(run);
			table.Children.Add(cell);
			
			table.RowDefinitions.Add(new RowDefinition());
			row = row + 1;
			cell = new TextBlock();
			cell.FontWeight = GetFontWeight(Fonts.ValueFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.ValueFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			cell.Margin = new Thickness(  0, 0, BorderPadRight, 0 );
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 0);

			run = new Run();
			run.FontFamily = Fonts.ValueFamily;
			run.FontSize = (double)SmallFontSize2;
			// Row 1 reads index 1 from each array as a PlanetNames index.
			run.Text = PlanetNames[( int)maleValues[1]];
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor) ;
			cell.Inlines.Add(run);

			run = new Run();
			run.FontFamily = Fonts.SymbolFamily;
			run.FontSize = (double)CellFontSize  ;
			run.Text = " :" ;
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

			cell.Inlines.Add(run);
			table.Children.Add(cell);


			cell = new TextBlock();

			cell.FontSize = (double)LabelFontSize  ;
			cell.FontFamily = Fonts.LabelFamily;

			cell.FontWeight = GetFontWeight(Fonts.LabelFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.LabelFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			
			cell.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 1);


			rule = new Border();
			rule.Width = 145 * ScaleX;
			rule.Height = 0.5;
			rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
			rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			rule.Margin = new Thickness(3, 0, 1, 0);
			cell.Inlines.Add(rule);


			// The full labels[0] is shown, with each Separator replaced by a space. This Separator
			// is the instance-level field, not ChartData.Separator, which was used to build the
			// label string. If the two differ, the replacement hits different text than the join
			// inserted.
			label = new TextBlock { Text = labels[0].Replace(Separator, " ")};
			
			label.FontFamily = Fonts.LabelFamily;
			
			label.Margin = new Thickness(2, 0, 2, 0);
			cell.Inlines.Add(label);


			rule = new Border();
			rule.Width = 145 * ScaleX;
			rule.Height = 0.5;
			rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
			rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			rule.Margin = new Thickness(3, 0, 1, 0);
			cell.Inlines.Add(rule);

			table.Children.Add(cell);

			cell = new TextBlock();
			
			cell.FontWeight = GetFontWeight(Fonts.ValueFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.ValueFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			cell.Margin = new Thickness(  BorderPadLeft, 0, 0, 0 );
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 2);

			run = new Run();
			run.FontFamily = Fonts.SymbolFamily;
			run.FontSize = (double)CellFontSize  ;
			run.Text = ": " ;
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			cell.Inlines.Add(run);

			run = new Run();
			run.FontFamily = Fonts.ValueFamily;

			run.FontSize = (double)SmallFontSize2;
			// The FemaleSet value for row 1 uses PlanetNames at index 1, the same as the left
			// cell.
			run.Text = PlanetNames[( int)femaleValues[1]];
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor) ;
			cell.Inlines.Add(run);
			table.Children.Add(cell);

			table.RowDefinitions.Add(new RowDefinition());
			row = row + 1;
			cell = new TextBlock();
			cell.FontWeight = GetFontWeight(Fonts.ValueFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.ValueFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			cell.Margin = new Thickness(  0, 0, BorderPadRight, 0 );
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 0);

			run = new Run();
			run.FontFamily = Fonts.ValueFamily;

			run.FontSize = (double)SmallFontSize2;
			// Row 2 reads index 2 as a SignNames index, the same table as row 0.
			run.Text = SignNames[( int)maleValues[2]];
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor) ;
			cell.Inlines.Add(run);

			run = new Run();
			run.FontFamily = Fonts.SymbolFamily;
			run.FontSize = (double)CellFontSize  ;
			run.Text = " :" ;
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

			cell.Inlines.Add(run);
			table.Children.Add(cell);


			cell = new TextBlock();

			cell.FontSize = (double)LabelFontSize  ;
			cell.FontFamily = Fonts.LabelFamily;

			cell.FontWeight = GetFontWeight(Fonts.LabelFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.LabelFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			
			cell.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 1);


			rule = new Border();
			rule.Width = 145 * ScaleX;
			rule.Height = 0.5;
			rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
			rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			rule.Margin = new Thickness(3, 0, 1, 0);
			cell.Inlines.Add(rule);


			// As in row 0, only the part of labels[1] before the first "Minus" piece is kept. If
			// that text is missing, the whole of labels[1] is shown.
			label = new TextBlock { Text = labels[1].Split(new string[] { ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0] }, StringSplitOptions.None)[0]};
			
			label.FontFamily = Fonts.LabelFamily;
			
			label.Margin = new Thickness(2, 0, 2, 0);
			cell.Inlines.Add(label);

			rule = new Border();
			rule.Width = 145 * ScaleX;
			rule.Height = 0.5;
			rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
			rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			rule.Margin = new Thickness(3, 0, 1, 0);
			cell.Inlines.Add(rule);
			table.Children.Add(cell);

			cell = new TextBlock();
			
			cell.FontWeight = GetFontWeight(Fonts.ValueFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.ValueFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			cell.Margin = new Thickness(  BorderPadLeft, 0, 0, 0 );
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 2);

			run = new Run();
			run.FontFamily = Fonts.SymbolFamily;
			run.FontSize = (double)CellFontSize  ;
			run.Text = ": " ;
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			cell.Inlines.Add(run);

			run = new Run();
			run.FontFamily = Fonts.ValueFamily;

			run.FontSize = (double)SmallFontSize2;
			// The FemaleSet value for row 2 uses SignNames at index 2, the same as the left cell.
			run.Text = SignNames[( int)femaleValues[2]];
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor) ;
			cell.Inlines.Add(run);
			
			table.Children.Add(cell);

			table.RowDefinitions.Add(new RowDefinition());
			row = row + 1;
			cell = new TextBlock();
			cell.FontWeight = GetFontWeight(Fonts.ValueFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.ValueFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			cell.Margin = new Thickness(  0, 0, BorderPadRight, 0 );
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 0);

			run = new Run();
			run.FontFamily = Fonts.ValueFamily;

			run.FontSize = (double)SmallFontSize2;
			// Row 3 reads index 3 as a PlanetNames index.
			run.Text = PlanetNames[( int)maleValues[3]];
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor) ;
			cell.Inlines.Add(run);

			run = new Run();
			run.FontFamily = Fonts.SymbolFamily;
			run.FontSize = (double)CellFontSize  ;
			run.Text = " :" ;
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

			cell.Inlines.Add(run);
			table.Children.Add(cell);


			cell = new TextBlock();

			cell.FontSize = (double)LabelFontSize  ;
			cell.FontFamily = Fonts.LabelFamily;

			cell.FontWeight = GetFontWeight(Fonts.LabelFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.LabelFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			
			cell.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 1);


			rule = new Border();
			rule.Width = 145 * ScaleX;
			rule.Height = 0.5;
			rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
			rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			rule.Margin = new Thickness(3, 0, 1, 0);
			cell.Inlines.Add(rule);


			// Row 3 shows labels[1] whole, while row 2 showed only its first part.
			label = new TextBlock { Text = labels[1]};
			
			label.FontFamily = Fonts.LabelFamily;
			
			label.Margin = new Thickness(2, 0, 2, 0);
			cell.Inlines.Add(label);


			rule = new Border();
			rule.Width = 145 * ScaleX;
			rule.Height = 0.5;
			rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
			rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			rule.Margin = new Thickness(3, 0, 1, 0);
			cell.Inlines.Add(rule);

			table.Children.Add(cell);

			cell = new TextBlock();
			
			cell.FontWeight = GetFontWeight(Fonts.ValueFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.ValueFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			cell.Margin = new Thickness(  BorderPadLeft, 0, 0, 0 );
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 2);

			run = new Run();
			run.FontFamily = Fonts.SymbolFamily;
			run.FontSize = (double)CellFontSize  ;
			run.Text = ": " ;
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			cell.Inlines.Add(run);

			run = new Run();
			run.FontFamily = Fonts.ValueFamily;

			run.FontSize = (double)SmallFontSize2;
			run.Text = PlanetNames[( int)femaleValues[3]];
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor) ;
			cell.Inlines.Add(run);
			table.Children.Add(cell);

			table.RowDefinitions.Add(new RowDefinition());
			row = row + 1;
			cell = new TextBlock();
			cell.FontWeight = GetFontWeight(Fonts.ValueFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.ValueFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			cell.Margin = new Thickness(  0, 0, BorderPadRight, 0 );
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 0);

			run = new Run();
			run.FontFamily = Fonts.ValueFamily;

			run.FontSize = (double)SmallFontSize2;
			// Row 4 reads index 4 as a NakshatraNames3 index.
			run.Text = NakshatraNames3[( int)maleValues[4]];
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor) ;
			cell.Inlines.Add(run);

			run = new Run();
			run.FontFamily = Fonts.SymbolFamily;
			run.FontSize = (double)CellFontSize  ;
			run.Text = " :" ;
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

			cell.Inlines.Add(run);
			table.Children.Add(cell);


			cell = new TextBlock();

			cell.FontSize = (double)LabelFontSize  ;
			cell.FontFamily = Fonts.LabelFamily;

			cell.FontWeight = GetFontWeight(Fonts.LabelFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.LabelFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			
			cell.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 1);


			rule = new Border();
			rule.Width = 145 * ScaleX;
			rule.Height = 0.5;
			rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
			rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			rule.Margin = new Thickness(3, 0, 1, 0);
			cell.Inlines.Add(rule);


			// Only the first space-separated word of labels[3] is kept. A label with no space
			// shows whole, and a label that starts with a space shows as an empty string.
			label = new TextBlock { Text = labels[3].Split(' ')[0]};
			
			label.FontFamily = Fonts.LabelFamily;
			
			label.Margin = new Thickness(2, 0, 2, 0);
			cell.Inlines.Add(label);

			rule = new Border();
			rule.Width = 145 * ScaleX;
			rule.Height = 0.5;
			rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
			rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			rule.Margin = new Thickness(3, 0, 1, 0);
			cell.Inlines.Add(rule);
			table.Children.Add(cell);

			cell = new TextBlock();
		    
			cell.FontWeight = GetFontWeight(Fonts.ValueFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.ValueFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			cell.Margin = new Thickness(  BorderPadLeft, 0, 0, 0 );
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 2);

			run = new Run();
			run.FontFamily = Fonts.SymbolFamily;
			run.FontSize = (double)CellFontSize  ;
			run.Text = ": " ;
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			cell.Inlines.Add(run);

			run = new Run();
			run.FontFamily = Fonts.ValueFamily;

			run.FontSize = (double)SmallFontSize2;
			// The FemaleSet value for row 4 uses NakshatraNames3 at index 4, the same as the left
			// cell.
			run.Text = NakshatraNames3[( int)femaleValues[4]];
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor) ;
			cell.Inlines.Add(run);
			table.Children.Add(cell);

			table.RowDefinitions.Add(new RowDefinition());
			row = row + 1;
			cell = new TextBlock();
			cell.FontWeight = GetFontWeight(Fonts.ValueFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.ValueFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			cell.Margin = new Thickness(  0, 0, BorderPadRight, 0 );
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 0);

			run = new Run();
			run.FontFamily = Fonts.ValueFamily;

			run.FontSize = (double)SmallFontSize2;
			// Row 5 reads index 6, not 5, as a PlanetNames index. Index 5 appears in the next row
			// as a plain number.
			run.Text = PlanetNames[( int)maleValues[6]];
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor) ;
			cell.Inlines.Add(run);

			run = new Run();
			run.FontFamily = Fonts.SymbolFamily;
			run.FontSize = (double)CellFontSize  ;
			run.Text = " :" ;
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

			cell.Inlines.Add(run);
			table.Children.Add(cell);


			cell = new TextBlock();

			cell.FontSize = (double)LabelFontSize  ;
			cell.FontFamily = Fonts.LabelFamily;

			cell.FontWeight = GetFontWeight(Fonts.LabelFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.LabelFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			
			cell.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 1);


			rule = new Border();
			rule.Width = 145*ScaleX;
			rule.Height = 0.5;
			rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
			rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			rule.Margin = new Thickness(3, 0, 1, 0);
			cell.Inlines.Add(rule);


			// Row 5 shows labels[3] whole, after row 4 showed only its first word.
			label = new TextBlock { Text = labels[3]};
			
			label.FontFamily = Fonts.LabelFamily;
			
			label.Margin = new Thickness(2, 0, 2, 0);
			cell.Inlines.Add(label);


			rule = new Border();
			rule.Width = 145 * ScaleX;
			rule.Height = 0.5;
			rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
			rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			rule.Margin = new Thickness(3, 0, 1, 0);
			cell.Inlines.Add(rule);

			table.Children.Add(cell);

			cell = new TextBlock();
			
			cell.FontWeight = GetFontWeight(Fonts.ValueFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.ValueFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			cell.Margin = new Thickness(  BorderPadLeft, 0, 0, 0 );
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 2);

			run = new Run();
			run.FontFamily = Fonts.SymbolFamily;
			run.FontSize = (double)CellFontSize  ;
			run.Text = ": " ;
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			cell.Inlines.Add(run);

			run = new Run();
			run.FontFamily = Fonts.ValueFamily;

			run.FontSize = (double)SmallFontSize2;
			// The FemaleSet value for row 5 uses PlanetNames at index 6, the same as the left
			// cell.
			run.Text = PlanetNames[( int)femaleValues[6]];
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor) ;
			cell.Inlines.Add(run);
			table.Children.Add(cell);

			table.RowDefinitions.Add(new RowDefinition());
			row = row + 1;
			cell = new TextBlock();
			cell.FontWeight = GetFontWeight(Fonts.ValueFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.ValueFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			cell.Margin = new Thickness(  0, 0, BorderPadRight, 0 );
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 0);

			run = new Run();
			// Row 6 shows a number, not a name. Both the value and the colon use SymbolFamily and
			// CellFontSize rather than the name font.
			run.FontFamily = Fonts.SymbolFamily;

			run.FontSize = (double)CellFontSize;
			// The byte is printed as a decimal with no lookup. A value of 7 shows as "7", and any
			// byte from 0 to 255 prints.
			run.Text = maleValues[5].ToString();
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor) ;
			cell.Inlines.Add(run);

			run = new Run();
			run.FontFamily = Fonts.SymbolFamily;
			run.FontSize = (double)CellFontSize  ;
			run.Text = " :" ;
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

			cell.Inlines.Add(run);
			table.Children.Add(cell);


			cell = new TextBlock();

			cell.FontSize = (double)LabelFontSize  ;
			cell.FontFamily = Fonts.LabelFamily;

			cell.FontWeight = GetFontWeight(Fonts.LabelFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.LabelFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			
			cell.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 1);


			rule = new Border();
			rule.Width = 145 * ScaleX;
			rule.Height = 0.5;
			rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
			rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			rule.Margin = new Thickness(3, 0, 1, 0);
			cell.Inlines.Add(rule);


			// This row shows the part of labels[2] after the first "Minus" piece. labels[2] must
			// contain that text, or index [1] throws IndexOutOfRangeException.
			label = new TextBlock { Text = labels[2].Split(new string[] { ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0] }, StringSplitOptions.None)[1]};
			
			label.FontFamily = Fonts.LabelFamily;
			
			label.Margin = new Thickness(2, 0, 2, 0);
			cell.Inlines.Add(label);

			rule = new Border();
			rule.Width = 145 * ScaleX;
			rule.Height = 0.5;
			rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
			rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			rule.Margin = new Thickness(3, 0, 1, 0);
			cell.Inlines.Add(rule);
			table.Children.Add(cell);

			cell = new TextBlock();
			
			cell.FontWeight = GetFontWeight(Fonts.ValueFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.ValueFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			cell.Margin = new Thickness(  BorderPadLeft, 0, 0, 0 );
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 2);

			run = new Run();
			run.FontFamily = Fonts.SymbolFamily;
			run.FontSize = (double)CellFontSize  ;
			run.Text = ": " ;
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			cell.Inlines.Add(run);

			run = new Run();
			run.FontFamily = Fonts.SymbolFamily;

			run.FontSize = (double)CellFontSize;
			// The FemaleSet number is printed the same way as the MaleSet number in column 0.
			run.Text = femaleValues[5].ToString();
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor) ;
			cell.Inlines.Add(run);
			table.Children.Add(cell);

			table.RowDefinitions.Add(new RowDefinition());
			row = row + 1;
			cell = new TextBlock();
			cell.FontWeight = GetFontWeight(Fonts.ValueFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.ValueFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			cell.Margin = new Thickness(  0, 0, BorderPadRight, 0 );
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 0);

			run = new Run();
			run.FontFamily = Fonts.ValueFamily;

			run.FontSize = (double)SmallFontSize2;
			// Row 7 reads index 7 as a YogaNames index.
			run.Text = YogaNames[( int)maleValues[7]];
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor) ;
			cell.Inlines.Add(run);

			run = new Run();
			run.FontFamily = Fonts.SymbolFamily;
			run.FontSize = (double)CellFontSize  ;
			run.Text = " :" ;
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

			cell.Inlines.Add(run);
			table.Children.Add(cell);


			cell = new TextBlock();

			cell.FontSize = (double)LabelFontSize  ;
			cell.FontFamily = Fonts.LabelFamily;

			cell.FontWeight = GetFontWeight(Fonts.LabelFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.LabelFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			
			cell.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 1);


			rule = new Border();
			rule.Width = 145 * ScaleX;
			rule.Height = 0.5;
			rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
			rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			rule.Margin = new Thickness(3, 0, 1, 0);
			cell.Inlines.Add(rule);


			// labels[4] is used whole, with no split.
			label = new TextBlock { Text = labels[4]};
			
			label.FontFamily = Fonts.LabelFamily;
			
			label.Margin = new Thickness(2, 0, 2, 0);
			cell.Inlines.Add(label);


			rule = new Border();
			rule.Width = 145 * ScaleX;
			rule.Height = 0.5;
			rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
			rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			rule.Margin = new Thickness(3, 0, 1, 0);
			cell.Inlines.Add(rule);

			table.Children.Add(cell);


			cell = new TextBlock();
			
			cell.FontWeight = GetFontWeight(Fonts.ValueFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.ValueFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			cell.Margin = new Thickness(  BorderPadLeft, 0, 0, 0 );
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 2);

			run = new Run();
			run.FontFamily = Fonts.SymbolFamily;
			run.FontSize = (double)CellFontSize  ;
			run.Text = ": " ;
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			cell.Inlines.Add(run);

			run = new Run();
			run.FontFamily = Fonts.ValueFamily;

			run.FontSize = (double)SmallFontSize2;
			// The FemaleSet value for row 7 uses YogaNames at index 7, the same as the left cell.
			run.Text = YogaNames[( int)femaleValues[7]];
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor) ;
			cell.Inlines.Add(run);
			table.Children.Add(cell);

			table.RowDefinitions.Add(new RowDefinition());
			row = row + 1;
			cell = new TextBlock();
			cell.FontWeight = GetFontWeight(Fonts.ValueFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.ValueFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			cell.Margin = new Thickness(  0, 0, BorderPadRight, 0 );
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 0);

			run = new Run();
			run.FontFamily = Fonts.ValueFamily;

			run.FontSize = (double)SmallFontSize2;
			// Row 8 reads index 8 as a KaranNames index.
			run.Text = KaranNames[( int)maleValues[8]];
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor) ;
			cell.Inlines.Add(run);

			run = new Run();
			run.FontFamily = Fonts.SymbolFamily;
			run.FontSize = (double)CellFontSize  ;
			run.Text = " :" ;
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

			cell.Inlines.Add(run);
			table.Children.Add(cell);


			cell = new TextBlock();

			cell.FontSize = (double)LabelFontSize  ;
			cell.FontFamily = Fonts.LabelFamily;

			cell.FontWeight = GetFontWeight(Fonts.LabelFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.LabelFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			
			cell.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 1);


			rule = new Border();
			rule.Width = 145 * ScaleX;
			rule.Height = 0.5;
			rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
			rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			rule.Margin = new Thickness(3, 0, 1, 0);
			cell.Inlines.Add(rule);


			// labels[5] is used whole.
			label = new TextBlock { Text = labels[5]};
		  
			label.FontFamily = Fonts.LabelFamily;
			
			label.Margin = new Thickness(2, 0, 2, 0);
			cell.Inlines.Add(label);


			rule = new Border();
			rule.Width = 145 * ScaleX;
			rule.Height = 0.5;
			rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
			rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			rule.Margin = new Thickness(3, 0, 1, 0);
			cell.Inlines.Add(rule);

			table.Children.Add(cell);

			cell = new TextBlock();
			
			cell.FontWeight = GetFontWeight(Fonts.ValueFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.ValueFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			cell.Margin = new Thickness(  BorderPadLeft, 0, 0, 0 );
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 2);

			run = new Run();
			run.FontFamily = Fonts.SymbolFamily;
			run.FontSize = (double)CellFontSize  ;
			run.Text = ": " ;
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			cell.Inlines.Add(run);

			run = new Run();
			run.FontFamily = Fonts.ValueFamily;

			run.FontSize = (double)SmallFontSize2;
			// The FemaleSet value for row 8 uses KaranNames at index 8, the same as the left cell.
			run.Text = KaranNames[( int)femaleValues[8]];
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor) ;
			cell.Inlines.Add(run);
			table.Children.Add(cell);
			
			table.RowDefinitions.Add(new RowDefinition());
			row = row + 1;
			cell = new TextBlock();
			cell.FontWeight = GetFontWeight(Fonts.ValueFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.ValueFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			cell.Margin = new Thickness(  0, 0, BorderPadRight, 0 );
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 0);

			run = new Run();
			run.FontFamily = Fonts.ValueFamily;

			run.FontSize = (double)SmallFontSize2;
			// Index 17 selects from two tables at once. The cell shows the AlphabetNames entry,
			// then the instance Separator, then the AlphabetNamesMale entry at the same position.
			// Both tables must be longer than that byte.
			run.Text = AlphabetNames[( int)maleValues[17]] + Separator + AlphabetNamesMale[( int)maleValues[17]];
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor) ;
			cell.Inlines.Add(run);

			run = new Run();
			run.FontFamily = Fonts.SymbolFamily;
			run.FontSize = (double)CellFontSize  ;
			run.Text = " :" ;
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

			cell.Inlines.Add(run);
			table.Children.Add(cell);


			cell = new TextBlock();

			cell.FontSize = (double)LabelFontSize  ;
			cell.FontFamily = Fonts.LabelFamily;

			cell.FontWeight = GetFontWeight(Fonts.LabelFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.LabelFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			
			cell.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 1);


			rule = new Border();
			rule.Width = 145 * ScaleX;
			rule.Height = 0.5;
			rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
			rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			rule.Margin = new Thickness(3, 0, 1, 0);
			cell.Inlines.Add(rule);


			// Row 9 jumps to labels[14], so the label order here does not follow the row order.
			label = new TextBlock { Text = labels[14]};
			 
			label.FontFamily = Fonts.LabelFamily;
			
			label.Margin = new Thickness(2, 0, 2, 0);
			cell.Inlines.Add(label);


			rule = new Border();
			rule.Width = 145 * ScaleX;
			rule.Height = 0.5;
			rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
			rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			rule.Margin = new Thickness(3, 0, 1, 0);
			cell.Inlines.Add(rule);

			table.Children.Add(cell);

			cell = new TextBlock();
			
			cell.FontWeight = GetFontWeight(Fonts.ValueFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.ValueFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			cell.Margin = new Thickness(  BorderPadLeft, 0, 0, 0 );
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 2);

			run = new Run();
			run.FontFamily = Fonts.SymbolFamily;
			run.FontSize = (double)CellFontSize  ;
			run.Text = ": " ;
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			cell.Inlines.Add(run);

			run = new Run();
			run.FontFamily = Fonts.ValueFamily;

			run.FontSize = (double)SmallFontSize2;
			// The right side uses AlphabetNamesFemale where the left used AlphabetNamesMale. Both
			// sides still share the AlphabetNames prefix and read index 17.
			run.Text = AlphabetNames[( int)femaleValues[17]] + Separator + AlphabetNamesFemale[( int)femaleValues[17]];
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor) ;
			cell.Inlines.Add(run);
			table.Children.Add(cell);

			table.RowDefinitions.Add(new RowDefinition());
			row = row + 1;
			cell = new TextBlock();
			cell.FontWeight = GetFontWeight(Fonts.ValueFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.ValueFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			cell.Margin = new Thickness(  0, 0, BorderPadRight, 0 );
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 0);

			run = new Run();
			run.FontFamily = Fonts.ValueFamily;

			run.FontSize = (double)SmallFontSize2;
			// Row 10 reads index 20, the highest index used from either array, as a SignNames
			// index.
			run.Text = SignNames[( int)maleValues[20]];
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor) ;
			cell.Inlines.Add(run);

			run = new Run();
			run.FontFamily = Fonts.SymbolFamily;
			run.FontSize = (double)CellFontSize  ;
			run.Text = " :" ;
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

			cell.Inlines.Add(run);
			table.Children.Add(cell);


			cell = new TextBlock();

			cell.FontSize = (double)LabelFontSize  ;
			cell.FontFamily = Fonts.LabelFamily;

			cell.FontWeight = GetFontWeight(Fonts.LabelFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.LabelFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			
			cell.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 1);


			rule = new Border();
			rule.Width = 145 * ScaleX;
			rule.Height = 0.5;
			rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
			rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			rule.Margin = new Thickness(3, 0, 1, 0);
			cell.Inlines.Add(rule);


			// labels[16] is the last entry any cell reads. labels therefore needs at least 17
			// entries.
			label = new TextBlock { Text = labels[16]};
		   
			label.FontFamily = Fonts.LabelFamily;
			
			label.Margin = new Thickness(2, 0, 2, 0);
			cell.Inlines.Add(label);


			rule = new Border();
			rule.Width = 145 * ScaleX;
			rule.Height = 0.5;
			rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
			rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			rule.Margin = new Thickness(3, 0, 1, 0);
			cell.Inlines.Add(rule);

			table.Children.Add(cell);

			cell = new TextBlock();
			
			cell.FontWeight = GetFontWeight(Fonts.ValueFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.ValueFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			cell.Margin = new Thickness(  BorderPadLeft, 0, 0, 0 );
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 2);

			run = new Run();
			run.FontFamily = Fonts.SymbolFamily;
			run.FontSize = (double)CellFontSize  ;
			run.Text = ": " ;
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			cell.Inlines.Add(run);

			run = new Run();
			run.FontFamily = Fonts.ValueFamily;

			run.FontSize = (double)SmallFontSize2;
			// The FemaleSet value for row 10 uses SignNames at index 20, the same as the left
			// cell.
			run.Text = SignNames[( int)femaleValues[20]];
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor) ;
			cell.Inlines.Add(run);
			table.Children.Add(cell);

			table.RowDefinitions.Add(new RowDefinition());
			row = row + 1;
			cell = new TextBlock();
			cell.FontWeight = GetFontWeight(Fonts.ValueFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.ValueFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			cell.Margin = new Thickness(  0, 0, BorderPadRight, 0 );
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 0);

			run = new Run();
			run.FontFamily = Fonts.ValueFamily;

			run.FontSize = (double)SmallFontSize2;
			// Row 11 reads index 12 through PlanetNames3, a separate table from PlanetNames in
			// rows 1, 3 and 5.
			run.Text = PlanetNames3[( int)maleValues[12]];
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor) ;
			cell.Inlines.Add(run);

			run = new Run();
			run.FontFamily = Fonts.SymbolFamily;
			run.FontSize = (double)CellFontSize  ;
			run.Text = " :" ;
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

			cell.Inlines.Add(run);
			table.Children.Add(cell);


			cell = new TextBlock();

			cell.FontSize = (double)LabelFontSize  ;
			cell.FontFamily = Fonts.LabelFamily;

			cell.FontWeight = GetFontWeight(Fonts.LabelFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.LabelFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			
			cell.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 1);


			rule = new Border();
			rule.Width = 145 * ScaleX;
			rule.Height = 0.5;
			rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
			rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			rule.Margin = new Thickness(3, 0, 1, 0);
			cell.Inlines.Add(rule);


			// labels[9] is used whole.
			label = new TextBlock { Text = labels[9]};
		    
			label.FontFamily = Fonts.LabelFamily;
			
			label.Margin = new Thickness(2, 0, 2, 0);
			cell.Inlines.Add(label);


			rule = new Border();
			rule.Width = 145 * ScaleX;
			rule.Height = 0.5;
			rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
			rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			rule.Margin = new Thickness(3, 0, 1, 0);
			cell.Inlines.Add(rule);

			table.Children.Add(cell);

			cell = new TextBlock();
		    
			cell.FontWeight = GetFontWeight(Fonts.ValueFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.ValueFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			cell.Margin = new Thickness(  BorderPadLeft, 0, 0, 0 );
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 2);

			run = new Run();
			run.FontFamily = Fonts.SymbolFamily;
			run.FontSize = (double)CellFontSize  ;
			run.Text = ": " ;
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			cell.Inlines.Add(run);

			run = new Run();
			run.FontFamily = Fonts.ValueFamily;

			run.FontSize = (double)SmallFontSize2;
			// The FemaleSet value for row 11 uses PlanetNames3 at index 12, the same as the left
			// cell.
			run.Text = PlanetNames3[( int)femaleValues[12]];
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor) ;
			cell.Inlines.Add(run);
			table.Children.Add(cell);

			table.RowDefinitions.Add(new RowDefinition());
			row = row + 1;
			cell = new TextBlock();
			cell.FontWeight = GetFontWeight(Fonts.ValueFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.ValueFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			cell.Margin = new Thickness(  0, 0, BorderPadRight, 0 );
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 0);

			run = new Run();
			run.FontFamily = Fonts.ValueFamily;

			run.FontSize = (double)SmallFontSize2;
			// Row 12 reads index 13 through SignNames2, not the SignNames table used in rows 0, 2
			// and 10.
			run.Text = SignNames2[( int)maleValues[13]];
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor) ;
			cell.Inlines.Add(run);

			run = new Run();
			run.FontFamily = Fonts.SymbolFamily;
			run.FontSize = (double)CellFontSize  ;
			run.Text = " :" ;
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

			cell.Inlines.Add(run);
			table.Children.Add(cell);


			cell = new TextBlock();

			cell.FontSize = (double)LabelFontSize  ;
			cell.FontFamily = Fonts.LabelFamily;

			cell.FontWeight = GetFontWeight(Fonts.LabelFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.LabelFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			
			cell.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 1);


			rule = new Border();
			rule.Width = 145 * ScaleX;
			rule.Height = 0.5;
			rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
			rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			rule.Margin = new Thickness(3, 0, 1, 0);
			cell.Inlines.Add(rule);


			// labels[10] is used whole.
			label = new TextBlock { Text = labels[10]};
		  
			label.FontFamily = Fonts.LabelFamily;
			
			label.Margin = new Thickness(2, 0, 2, 0);
			cell.Inlines.Add(label);


			rule = new Border();
			rule.Width = 145 * ScaleX;
			rule.Height = 0.5;
			rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
			rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			rule.Margin = new Thickness(3, 0, 1, 0);
			cell.Inlines.Add(rule);

			table.Children.Add(cell);

			cell = new TextBlock();
			
			cell.FontWeight = GetFontWeight(Fonts.ValueFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.ValueFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			cell.Margin = new Thickness(  BorderPadLeft, 0, 0, 0 );
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 2);

			run = new Run();
			run.FontFamily = Fonts.SymbolFamily;
			run.FontSize = (double)CellFontSize  ;
			run.Text = ": " ;
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			cell.Inlines.Add(run);

			run = new Run();
			run.FontFamily = Fonts.ValueFamily;

			run.FontSize = (double)SmallFontSize2;
			// The FemaleSet value for row 12 uses SignNames2 at index 13, the same as the left
			// cell.
			run.Text = SignNames2[( int)femaleValues[13]];
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor) ;
			cell.Inlines.Add(run);
			table.Children.Add(cell);

			table.RowDefinitions.Add(new RowDefinition());
			row = row + 1;
			cell = new TextBlock();
			cell.FontWeight = GetFontWeight(Fonts.ValueFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.ValueFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			cell.Margin = new Thickness(  0, 0, BorderPadRight, 0 );
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 0);

			run = new Run();
			run.FontFamily = Fonts.ValueFamily;

			run.FontSize = (double)SmallFontSize2;
			// Row 13 reads index 10 as a YoniNames index. From here the byte indexes no longer
			// follow the row order.
			run.Text = YoniNames[( int)maleValues[10]];
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor) ;
			cell.Inlines.Add(run);

			run = new Run();
			run.FontFamily = Fonts.SymbolFamily;
			run.FontSize = (double)CellFontSize  ;
			run.Text = " :" ;
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

			cell.Inlines.Add(run);
			table.Children.Add(cell);


			cell = new TextBlock();

			cell.FontSize = (double)LabelFontSize  ;
			cell.FontFamily = Fonts.LabelFamily;

			cell.FontWeight = GetFontWeight(Fonts.LabelFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.LabelFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			
			cell.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 1);


			rule = new Border();
			rule.Width = 145 * ScaleX;
			rule.Height = 0.5;
			rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
			rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			rule.Margin = new Thickness(3, 0, 1, 0);
			cell.Inlines.Add(rule);


			// labels[7] is used whole.
			label = new TextBlock { Text = labels[7]};
		    
			label.FontFamily = Fonts.LabelFamily;
			
			label.Margin = new Thickness(2, 0, 2, 0);
			cell.Inlines.Add(label);


			rule = new Border();
			rule.Width = 145 * ScaleX;
			rule.Height = 0.5;
			rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
			rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			rule.Margin = new Thickness(3, 0, 1, 0);
			cell.Inlines.Add(rule);

			table.Children.Add(cell);

			cell = new TextBlock();
			 
			cell.FontWeight = GetFontWeight(Fonts.ValueFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.ValueFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			cell.Margin = new Thickness(  BorderPadLeft, 0, 0, 0 );
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 2);

			run = new Run();
			run.FontFamily = Fonts.SymbolFamily;
			run.FontSize = (double)CellFontSize  ;
			run.Text = ": " ;
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			cell.Inlines.Add(run);

			run = new Run();
			run.FontFamily = Fonts.ValueFamily;

			run.FontSize = (double)SmallFontSize2;
			// The FemaleSet value for row 13 uses YoniNames at index 10, the same as the left
			// cell.
			run.Text = YoniNames[( int)femaleValues[10]];
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor) ;
			cell.Inlines.Add(run);
			table.Children.Add(cell);

			table.RowDefinitions.Add(new RowDefinition());
			row = row + 1;
			cell = new TextBlock();
			cell.FontWeight = GetFontWeight(Fonts.ValueFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.ValueFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			cell.Margin = new Thickness(  0, 0, BorderPadRight, 0 );
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 0);

			run = new Run();
			run.FontFamily = Fonts.ValueFamily;

			run.FontSize = (double)SmallFontSize2;
			// Row 14 reads index 9 as a GanNames index.
			run.Text = GanNames[( int)maleValues[9]];
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor) ;
			cell.Inlines.Add(run);

			run = new Run();
			run.FontFamily = Fonts.SymbolFamily;
			run.FontSize = (double)CellFontSize  ;
			run.Text = " :" ;
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

			cell.Inlines.Add(run);
			table.Children.Add(cell);


			cell = new TextBlock();

			cell.FontSize = (double)LabelFontSize  ;
			cell.FontFamily = Fonts.LabelFamily;

			cell.FontWeight = GetFontWeight(Fonts.LabelFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.LabelFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			
			cell.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 1);


			rule = new Border();
			rule.Width = 145 * ScaleX;
			rule.Height = 0.5;
			rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
			rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			rule.Margin = new Thickness(3, 0, 1, 0);
			cell.Inlines.Add(rule);


			// labels[6] is used whole.
			label = new TextBlock { Text = labels[6]};
		    
			label.FontFamily = Fonts.LabelFamily;
			
			label.Margin = new Thickness(2, 0, 2, 0);
			cell.Inlines.Add(label);


			rule = new Border();
			rule.Width = 145 * ScaleX;
			rule.Height = 0.5;
			rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
			rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			rule.Margin = new Thickness(3, 0, 1, 0);
			cell.Inlines.Add(rule);

			table.Children.Add(cell);

			cell = new TextBlock();
			 
			cell.FontWeight = GetFontWeight(Fonts.ValueFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.ValueFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			cell.Margin = new Thickness(  BorderPadLeft, 0, 0, 0 );
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 2);

			run = new Run();
			run.FontFamily = Fonts.SymbolFamily;
			run.FontSize = (double)CellFontSize  ;
			run.Text = ": " ;
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			cell.Inlines.Add(run);

			run = new Run();
			run.FontFamily = Fonts.ValueFamily;

			run.FontSize = (double)SmallFontSize2;
			// The FemaleSet value for row 14 uses GanNames at index 9, the same as the left cell.
			run.Text = GanNames[( int)femaleValues[9]];
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor) ;
			cell.Inlines.Add(run);
			table.Children.Add(cell);

			table.RowDefinitions.Add(new RowDefinition());
			row = row + 1;
			cell = new TextBlock();
			cell.FontWeight = GetFontWeight(Fonts.ValueFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.ValueFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			cell.Margin = new Thickness(  0, 0, BorderPadRight, 0 );
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 0);

			run = new Run();
			run.FontFamily = Fonts.ValueFamily;

			run.FontSize = (double)SmallFontSize2;
			// Row 15 reads index 11 as a NadiNames index.
			run.Text = NadiNames[( int)maleValues[11]];
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor) ;
			cell.Inlines.Add(run);

			run = new Run();
			run.FontFamily = Fonts.SymbolFamily;
			run.FontSize = (double)CellFontSize  ;
			run.Text = " :" ;
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

			cell.Inlines.Add(run);
			table.Children.Add(cell);


			cell = new TextBlock();

			cell.FontSize = (double)LabelFontSize  ;
			cell.FontFamily = Fonts.LabelFamily;

			cell.FontWeight = GetFontWeight(Fonts.LabelFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.LabelFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			
			cell.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 1);


			rule = new Border();
			rule.Width = 145 * ScaleX;
			rule.Height = 0.5;
			rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
			rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			rule.Margin = new Thickness(3, 0, 1, 0);
			cell.Inlines.Add(rule);


			// labels[8] is used whole.
			label = new TextBlock { Text = labels[8]};
		    
			label.FontFamily = Fonts.LabelFamily;
			
			label.Margin = new Thickness(2, 0, 2, 0);
			cell.Inlines.Add(label);


			rule = new Border();
			rule.Width = 145 * ScaleX;
			rule.Height = 0.5;
			rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
			rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			rule.Margin = new Thickness(3, 0, 1, 0);
			cell.Inlines.Add(rule);

			table.Children.Add(cell);

			cell = new TextBlock();
			 
			cell.FontWeight = GetFontWeight(Fonts.ValueFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.ValueFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			cell.Margin = new Thickness(  BorderPadLeft, 0, 0, 0 );
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 2);

			run = new Run();
			run.FontFamily = Fonts.SymbolFamily;
			run.FontSize = (double)CellFontSize  ;
			run.Text = ": " ;
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			cell.Inlines.Add(run);

			run = new Run();
			run.FontFamily = Fonts.ValueFamily;

			run.FontSize = (double)SmallFontSize2;
			// The FemaleSet value for row 15 uses NadiNames at index 11, the same as the left
			// cell.
			run.Text = NadiNames[( int)femaleValues[11]];
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor) ;
			cell.Inlines.Add(run);
			table.Children.Add(cell);

			table.RowDefinitions.Add(new RowDefinition());
			// This is the 17th and last increment, so row ends at 16. The two rule helpers below
			// are sized from that value.
			row = row + 1;
			cell = new TextBlock();
			cell.FontWeight = GetFontWeight(Fonts.ValueFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.ValueFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			cell.Margin = new Thickness(  0, 0, BorderPadRight, 0 );
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 0);

			run = new Run();
			run.FontFamily = Fonts.ValueFamily;

			run.FontSize = (double)SmallFontSize2;
			// Row 16 reads index 14 as a VargaNames index. No byte index is read more than once
			// across the 17 rows.
			run.Text = VargaNames[( int)maleValues[14]];
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor) ;
			cell.Inlines.Add(run);

			run = new Run();
			run.FontFamily = Fonts.SymbolFamily;
			run.FontSize = (double)CellFontSize  ;
			run.Text = " :" ;
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

			cell.Inlines.Add(run);
			table.Children.Add(cell);


			cell = new TextBlock();

			cell.FontSize = (double)LabelFontSize  ;
			cell.FontFamily = Fonts.LabelFamily;

			cell.FontWeight = GetFontWeight(Fonts.LabelFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.LabelFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			
			cell.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 1);


			rule = new Border();
			rule.Width = 145 * ScaleX;
			rule.Height = 0.5;
			rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
			rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			rule.Margin = new Thickness(3, 0, 1, 0);
			cell.Inlines.Add(rule);


			// labels[11] is used whole for the last row.
			label = new TextBlock { Text = labels[11]};
		    
			label.FontFamily = Fonts.LabelFamily;
			
			label.Margin = new Thickness(2, 0, 2, 0);
			cell.Inlines.Add(label);


			rule = new Border();
			rule.Width = 145*ScaleX;
			rule.Height = 0.5;
			rule.BorderThickness = new Thickness(0, 0.25, 0, 0);
			rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			rule.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			rule.Margin = new Thickness(3, 0, 1, 0);
			cell.Inlines.Add(rule);

			table.Children.Add(cell);

			cell = new TextBlock();
			 
			cell.FontWeight = GetFontWeight(Fonts.ValueFontSpec);

			cell.FontStyle = GetFontStyle(Fonts.ValueFontSpec);

			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			cell.Margin = new Thickness(  BorderPadLeft, 0, 0, 0 );
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 2);

			run = new Run();
			run.FontFamily = Fonts.SymbolFamily;
			run.FontSize = (double)CellFontSize  ;
			run.Text = ": " ;
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			cell.Inlines.Add(run);

			run = new Run();
			run.FontFamily = Fonts.ValueFamily;

			run.FontSize = (double)SmallFontSize2;
			// The FemaleSet value for row 16 uses VargaNames at index 14, which ends the rows.
			run.Text = VargaNames[( int)femaleValues[14]];
			run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor) ;
			cell.Inlines.Add(run);

			table.Children.Add(cell);


			// rule is reused here as the outer frame around the whole table. It is always created,
			// and ShowBorder decides only whether it draws anything.
			rule = new Border();

			// With ShowBorder set, the frame gets a 1-unit edge in BorderColor with rounded
			// corners. Without it, the Border keeps its default empty thickness and only wraps the
			// table.
			if (ShowBorder) {
				
				rule.BorderThickness = new Thickness(1, 1, 1, 1);
				rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
				rule.CornerRadius = new CornerRadius(BorderCornerRadius);
			}

			// lastColumn is the index of the right-hand column, 2, so lastColumn + 1 below is the
			// column count, 3.
			int lastColumn = 2;
			
			// row + 1 passes the row count, 17, because row holds the last index, 16. The table is
			// fully filled before these rule helpers run, so any rules they add come after the
			// cells in the draw order.
			AddVerticalRules(ref table, 0, row + 1, lastColumn);
			// Here the column count, 3, and the last row index, 16, are passed, the opposite of
			// the call above, which took a row count and a column index.
			AddRangeRowRules(ref table, 0, lastColumn + 1, row);

			// The nesting is built from the inside out: table inside the frame Border, inside the
			// Viewbox, inside host, inside Page.
			rule.Child = table;
			
			// The Viewbox gets the frame as its single child, so the Fill stretch scales the
			// border together with the table.
			img.Child = rule;


			host.Children.Add(img);
			

			// host is appended to Page's children and nothing earlier is removed, so repeated
			// calls stack blocks on the page.
			Page.Children.Add(host);
        }
    }
}
