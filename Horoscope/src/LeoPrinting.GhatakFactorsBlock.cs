/*
 * Builds one printed block: a two-column table of captions and values for the bytes that
 * CallGhatakCalc returns, wrapped in a Border and a Viewbox and appended to the shared Page panel.
 * BuildPrintLayout14 first derives font sizes from the current scale. It then joins localized
 * resource pieces into the HeaderTexts field, which supplies the captions. Next it fills 17 rows,
 * each pairing one caption with one or more result bytes, either looked up in a name table or
 * printed as a number. AddVerticalRules and AddRangeRowRules run only after every row exists,
 * because their arguments come from the final row index, and BoxedLayout chooses between an outer
 * box and per-caption leader rules.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Documents;

namespace Horoscope
{
	public sealed partial class LeoPrinting : UserControl
	{
		/// <summary>
		/// Takes the page margins and page size in unscaled units. Left and top margins are passed
		/// through the scaling helpers, while right and bottom reach the outer grid unchanged.
		/// Width and Height, multiplied by WidthScale and HeightScale, size both the table and the
		/// outer grid. The method writes shared fields (BaseOffset, five font sizes, HeaderTexts)
		/// and appends to Page, so every call adds one more block.
		/// </summary>
		private void BuildPrintLayout14(double MarginLeft, double MarginRight, double MarginTop, double MarginBottom, double Width, double Height)
		{
			double _MarginLeft = MarginLeft;
			double _MarginRight = MarginRight;
			double _MarginBottom = MarginBottom;

			// BaseOffset is set to zero before ComputeScale and before any scaled value is taken,
			// so this block does not depend on whatever an earlier layout left in the field.
			BaseOffset = 0;

			// Every scaled value below, including ScaleX and ScaleY, is read after this call with
			// the page Width and Height. Moving the call later would compute margins and sizes
			// before it runs.
			ComputeScale(Width, Height);

			// Only the left and top margins are scaled. They become the Left and Top of the outer
			// grid's Margin further down.
			double scaledLeft = ScaleHorizontal(_MarginLeft);
			double scaledTop = ScaleVertical(MarginTop);

			// The cap affects only the font sizes taken from zoom. Column widths and rule lengths
			// use ScaleX directly, so above ScaleY the columns keep growing while the text stays
			// at the capped size. ScaleX itself is left unchanged.
			double zoom = ScaleX;

			// This takes the smaller of the two factors. ScaleX 1.5 with ScaleY 1.2 gives a zoom
			// of 1.2, while ScaleX 0.9 with ScaleY 1.2 keeps 0.9.
			if (ScaleX > ScaleY)
			{
				zoom = ScaleY;
			}

			// Each size is (base + Padding) * zoom, and the int cast truncates rather than rounds.
			// For example, a base plus padding of 11 at zoom 1.2 gives 13.2, which is stored as
			// 13. All five results are stored in fields, not locals, so they outlive this call.
			SmallFontSize2 = (int)((BaseSize + Padding) * zoom);
			HeaderFontSize = (int)((HeaderFontBase + Padding) * zoom);
			LabelFontSize = (int)((LabelFontBase + Padding) * zoom);
			TitleFontSize2 = (int)((TitleFontBase + Padding) * zoom);
			// CellFontSize sizes the colon separators and the two plainly numeric values, while
			// SmallFontSize2 sizes values taken from name tables.
			CellFontSize = (int)((ValueBaseSize + Padding) * zoom);

			new DegreeFormatter();
			Grid table = new Grid();
			string valueText = "";

			LeoPrinting arr = this;

			ColumnDefinition column;

			// The caption text is built from these pieces in order: entry 7 of PrnAstroHeader,
			// entries 0 to 3 of lGhatak, entries 4 to 9 of lGhatak each cut at the first piece of
			// the Minus resource into a before part and an after part, then entry 10 of lGhatak.
			// That makes 18 pieces joined by ChartData.Separator. Each of entries 4 to 9 must
			// contain that Minus text. Without it, String.Split returns a single element and index
			// [1] throws IndexOutOfRangeException. Text after a second occurrence of Minus is
			// dropped.
			string _labs = ChartData.SplitResourceText(LanguageResources.GetString("PrnAstroHeader"), ref LanguageResources)[7] + ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[0] + ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[1] + ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[2] + ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[3] + ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[4].Split(new string[] { ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0] }, StringSplitOptions.None)[0] + ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[4].Split(new string[] { ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0] }, StringSplitOptions.None)[1] + ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[5].Split(new string[] { ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0] }, StringSplitOptions.None)[0] + ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[5].Split(new string[] { ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0] }, StringSplitOptions.None)[1] + ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[6].Split(new string[] { ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0] }, StringSplitOptions.None)[0] + ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[6].Split(new string[] { ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0] }, StringSplitOptions.None)[1] + ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[7].Split(new string[] { ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0] }, StringSplitOptions.None)[0] + ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[7].Split(new string[] { ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0] }, StringSplitOptions.None)[1] + ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[8].Split(new string[] { ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0] }, StringSplitOptions.None)[0] + ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[8].Split(new string[] { ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0] }, StringSplitOptions.None)[1] + ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[9].Split(new string[] { ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0] }, StringSplitOptions.None)[0] + ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[9].Split(new string[] { ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0] }, StringSplitOptions.None)[1] + ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[10];
			// The joined text is split again by SplitResourceText and stored through arr, which is
			// simply this. HeaderTexts therefore stays set on the instance after the method
			// returns. The rows below read captions 1 to 17.
			arr.HeaderTexts =
				ChartData.SplitResourceText(_labs, ref LanguageResources);

			// The table gets the same scaled size as the outer grid. Its fixed Height is what the
			// star rows divide among themselves.
			table.Width = Width * WidthScale;
			table.Height = Height * HeightScale;

			// Column 0 holds labels and column 1 holds values. Both widths follow the uncapped
			// ScaleX; for example, ScaleX 1.2 gives 180 and 144.
			column = new ColumnDefinition();
			// GridLength with a plain double makes a fixed pixel column, so neither column grows
			// or shrinks to fit its text.
			column.Width = new GridLength(150 * ScaleX);
			table.ColumnDefinitions.Add(column);

			column = new ColumnDefinition();
			column.Width = new GridLength(120 * ScaleX);
			table.ColumnDefinitions.Add(column);

			// Starting at -1 lets the row++ before each block give the first row index 0. After
			// the 17th block, row holds 16, and the calls at the end depend on that value.
			int row = -1;

			// The outer grid has one star row and one star column, and its only child is the
			// Viewbox. The Viewbox is therefore offered the whole area inside the margins.
			Grid _KundliMain = new Grid();
			_KundliMain.RowDefinitions.Add(new RowDefinition());
			_KundliMain.ColumnDefinitions.Add(new ColumnDefinition());

			Viewbox vwKundli = new Viewbox();

			// Left and top use the scaled margins, and right and bottom use the raw arguments as
			// given.
			_KundliMain.Margin = new Thickness(scaledLeft, scaledTop, _MarginRight, _MarginBottom);
			_KundliMain.Width = Width * WidthScale;
			_KundliMain.Height = Height * HeightScale;

			_KundliMain.HorizontalAlignment = HorizontalAlignment.Stretch;

			// Row and column are attached properties, so they can be set on the Viewbox before it
			// is added to the outer grid.
			Grid.SetRow(vwKundli, 0);
			Grid.SetColumn(vwKundli, 0);

			DallaRa.Teva _Teva = new DallaRa.Teva();

			byte[] ghatakData;

			// ghatakData is read at indices 0 through 18, so it must hold at least 19 bytes. Every
			// byte used as a name index must also be below the length of its table, or that lookup
			// throws IndexOutOfRangeException.
			_Teva.CallGhatakCalc(out ghatakData);

			vwKundli.HorizontalAlignment = HorizontalAlignment.Left;

			// Stretch.Fill scales the bordered table to the Viewbox size on each axis separately.
			// Text can therefore be stretched more in one direction than the other, instead of
			// keeping its aspect ratio.
			vwKundli.Stretch = Stretch.Fill;

			// Each RowDefinition keeps the default star height, so all 17 rows share the table's
			// fixed height equally. A table 680 units tall gives 40 units per row.
			table.RowDefinitions.Add(new RowDefinition());

			// Every block below repeats the same steps: add a RowDefinition, increment row, build
			// the caption cell in column 0, then build the value cell in column 1.
			row++;

			TextBlock _tb = new TextBlock();
			// Size, family, weight, style and the DegreeColor foreground are set on the caption
			// TextBlock, so its Runs inherit them. Only the family is repeated on the Run.
			_tb.FontSize = LabelFontSize;
			_tb.FontFamily = Fonts.LabelFont;
			_tb.FontWeight = GetFontWeight(Fonts.LabelStyle);
			_tb.FontStyle = GetFontStyle(Fonts.LabelStyle);
			_tb.HorizontalAlignment = HorizontalAlignment.Left;
			// Captions and values both use TextIndent as their left inset, so the two columns
			// start their text at the same offset from their edges.
			_tb.Margin = new Thickness(TextIndent, 0, 0, 0);
			_tb.VerticalAlignment = VerticalAlignment.Center;
			_tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			Grid.SetRow(_tb, row);
			Grid.SetColumn(_tb, 0);

			Run _label = new Run();
			// First caption. Its value comes from byte 0 below.
			_label.Text = HeaderTexts[1];
			_label.FontFamily = Fonts.LabelFont;
			_tb.Inlines.Add(_label);

			Border _border = new Border();

			// Without the box, a thin rule follows each label as a leader toward the value. Adding
			// a Border to Inlines wraps it in an InlineUIContainer. Its width of 145 * ScaleX
			// does not depend on how long the label is.
			if (!BoxedLayout)
			{
				// The rule takes 145 * ScaleX plus 4 units of margin. At ScaleX 1.2 that is 174 +
				// 4 = 178 inside a 180 column, which must also hold TextIndent and the caption.
				// Any real caption therefore makes the cell content wider than its column.
				_border.Width = 145 * ScaleX;
				_border.Height = 1;
				// With a height of 1 and only a 0.25 top edge, the Border draws a quarter-unit
				// line along its top. The other three sides have zero thickness.
				_border.BorderThickness = new Thickness(0, .25, 0, 0);
				_border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
				_border.HorizontalAlignment = HorizontalAlignment.Stretch;
				_border.VerticalAlignment = VerticalAlignment.Center;
				// The 3-unit left margin keeps the rule off the caption text. Unlike the rule's
				// width, these margins are not scaled.
				_border.Margin = new Thickness(3, 0, 1, 0);

				_tb.Inlines.Add(_border);
			}

			// The caption cell is added first, and the value cell that follows shares the same row
			// index.
			table.Children.Add(_tb);

			// The byte is cast to int, which gives 0 to 255 and never a negative number. Only the
			// upper bound of FestivalNames can be exceeded.
			valueText = FestivalNames[(int)ghatakData[0]];


			_tb = new TextBlock();
			// Value TextBlocks set no size or family of their own. Each Run carries its own font,
			// so the colon and the value can differ in font and size.
			_tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
			_tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
			_tb.HorizontalAlignment = HorizontalAlignment.Left;
			_tb.Margin = new Thickness(TextIndent, 0, 0, 0);
			_tb.VerticalAlignment = VerticalAlignment.Center;

			Grid.SetRow(_tb, row);
			Grid.SetColumn(_tb, 1);

			_label = new Run();
			_label.FontFamily = Fonts.PlainFont;
			_label.FontSize = CellFontSize;
			// The ": " separator uses PlainFont at CellFontSize in DegreeColor, the caption
			// colour, so only the value itself appears in TextColor.
			_label.Text = ": ";
			_label.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			_tb.Inlines.Add(_label);

			_label = new Run();
			_label.FontFamily = Fonts.ValueFont;
			// Values taken from name tables use ValueFont at SmallFontSize2.
			_label.FontSize = SmallFontSize2;
			_label.Text = valueText;
			_label.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
			_tb.Inlines.Add(_label);

			table.Children.Add(_tb);

			table.RowDefinitions.Add(new RowDefinition());
			// Second row, index 1.
			row++;

			_tb = new TextBlock();
			_tb.FontSize = LabelFontSize;
			_tb.FontFamily = Fonts.LabelFont;
			_tb.FontWeight = GetFontWeight(Fonts.LabelStyle);
			_tb.FontStyle = GetFontStyle(Fonts.LabelStyle);
			_tb.HorizontalAlignment = HorizontalAlignment.Left;
			_tb.Margin = new Thickness(TextIndent, 0, 0, 0);
			_tb.VerticalAlignment = VerticalAlignment.Center;
			_tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			Grid.SetRow(_tb, row);
			Grid.SetColumn(_tb, 0);

			_label = new Run();
			// Second caption. Its value joins three bytes instead of looking one up.
			_label.Text = HeaderTexts[2];
			_label.FontFamily = Fonts.LabelFont;
			_tb.Inlines.Add(_label);

			if (!BoxedLayout)
			{
				// Each leader needs a new Border because a WPF element can have only one parent.
				// Adding the earlier rule to a second TextBlock would throw
				// InvalidOperationException.
				_border = new Border();
				_border.Width = 145 * ScaleX;
				_border.Height = 1;
				_border.BorderThickness = new Thickness(0, .25, 0, 0);
				_border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
				_border.HorizontalAlignment = HorizontalAlignment.Stretch;
				_border.VerticalAlignment = VerticalAlignment.Center;
				_border.Margin = new Thickness(3, 0, 1, 0);

				_tb.Inlines.Add(_border);
			}

			table.Children.Add(_tb);

			// Adding a byte to a string concatenates, so each byte prints as its decimal number.
			// Bytes 4, 11 and 23 give "4-11-23". No table lookup is involved, so any byte value
			// prints.
			valueText = ghatakData[1] + "-" + ghatakData[2] + "-" + ghatakData[3];

			// A new TextBlock is needed for each cell for the same one-parent reason. The _tb
			// variable only holds the reference.
			_tb = new TextBlock();
			_tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
			_tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
			_tb.HorizontalAlignment = HorizontalAlignment.Left;
			_tb.Margin = new Thickness(TextIndent, 0, 0, 0);
			_tb.VerticalAlignment = VerticalAlignment.Center;

			Grid.SetRow(_tb, row);
			Grid.SetColumn(_tb, 1);

			// Runs are also created fresh, since one inline can belong to only one Inlines
			// collection.
			_label = new Run();
			_label.FontFamily = Fonts.PlainFont;
			_label.FontSize = CellFontSize;
			_label.Text = ": ";
			_label.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			_tb.Inlines.Add(_label);

			_label = new Run();
			// Numeric text uses PlainFont at CellFontSize, the same as the colon, not ValueFont at
			// SmallFontSize2 like the looked-up names.
			_label.FontFamily = Fonts.PlainFont;
			_label.FontSize = CellFontSize;
			_label.Text = valueText;
			_label.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
			_tb.Inlines.Add(_label);

			table.Children.Add(_tb);

			table.RowDefinitions.Add(new RowDefinition());
			// Third row, index 2. From here on, caption k always shows byte k + 1.
			row++;
			_tb = new TextBlock();
			_tb.FontSize = LabelFontSize;
			_tb.FontFamily = Fonts.LabelFont;
			_tb.FontWeight = GetFontWeight(Fonts.LabelStyle);
			_tb.FontStyle = GetFontStyle(Fonts.LabelStyle);
			_tb.HorizontalAlignment = HorizontalAlignment.Left;
			_tb.Margin = new Thickness(TextIndent, 0, 0, 0);
			_tb.VerticalAlignment = VerticalAlignment.Center;
			_tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			Grid.SetRow(_tb, row);
			Grid.SetColumn(_tb, 0);

			_label = new Run();
			_label.Text = HeaderTexts[3];
			_label.FontFamily = Fonts.LabelFont;
			_tb.Inlines.Add(_label);

			if (!BoxedLayout)
			{
				_border = new Border();
				_border.Width = 145 * ScaleX;
				_border.Height = 1;
				_border.BorderThickness = new Thickness(0, .25, 0, 0);
				_border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
				_border.HorizontalAlignment = HorizontalAlignment.Stretch;
				_border.VerticalAlignment = VerticalAlignment.Center;
				_border.Margin = new Thickness(3, 0, 1, 0);

				_tb.Inlines.Add(_border);
			}

			table.Children.Add(_tb);

			// Byte 4 selects from DayNames for caption 3.
			valueText = DayNames[(int)ghatakData[4]];


			_tb = new TextBlock();
			_tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
			_tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
			_tb.HorizontalAlignment = HorizontalAlignment.Left;
			_tb.Margin = new Thickness(TextIndent, 0, 0, 0);
			_tb.VerticalAlignment = VerticalAlignment.Center;

			Grid.SetRow(_tb, row);
			Grid.SetColumn(_tb, 1);

			_label = new Run();
			_label.FontFamily = Fonts.PlainFont;
			_label.FontSize = CellFontSize;
			_label.Text = ": ";
			_label.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			_tb.Inlines.Add(_label);

			_label = new Run();
			_label.FontFamily = Fonts.ValueFont;
			_label.FontSize = SmallFontSize2;
			_label.Text = valueText;
			_label.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
			_tb.Inlines.Add(_label);

			table.Children.Add(_tb);

			table.RowDefinitions.Add(new RowDefinition());
			// Fourth row, index 3.
			row++;

			_tb = new TextBlock();
			_tb.FontSize = LabelFontSize;
			_tb.FontFamily = Fonts.LabelFont;
			_tb.FontWeight = GetFontWeight(Fonts.LabelStyle);
			_tb.FontStyle = GetFontStyle(Fonts.LabelStyle);
			_tb.HorizontalAlignment = HorizontalAlignment.Left;
			_tb.Margin = new Thickness(TextIndent, 0, 0, 0);
			_tb.VerticalAlignment = VerticalAlignment.Center;
			_tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			Grid.SetRow(_tb, row);
			Grid.SetColumn(_tb, 0);

			_label = new Run();
			_label.Text = HeaderTexts[4];
			_label.FontFamily = Fonts.LabelFont;
			_tb.Inlines.Add(_label);

			if (!BoxedLayout)
			{
				_border = new Border();
				_border.Width = 145 * ScaleX;
				_border.Height = 1;
				_border.BorderThickness = new Thickness(0, .25, 0, 0);
				_border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
				_border.HorizontalAlignment = HorizontalAlignment.Stretch;
				_border.VerticalAlignment = VerticalAlignment.Center;
				_border.Margin = new Thickness(3, 0, 1, 0);

				_tb.Inlines.Add(_border);
			}

			table.Children.Add(_tb);

			// Byte 5 selects from NakshatraNames3 for caption 4.
			valueText = NakshatraNames3[(int)ghatakData[5]];


			_tb = new TextBlock();
			_tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
			_tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
			_tb.HorizontalAlignment = HorizontalAlignment.Left;
			_tb.Margin = new Thickness(TextIndent, 0, 0, 0);
			_tb.VerticalAlignment = VerticalAlignment.Center;

			Grid.SetRow(_tb, row);
			Grid.SetColumn(_tb, 1);

			_label = new Run();
			_label.FontFamily = Fonts.PlainFont;
			_label.FontSize = CellFontSize;
			_label.Text = ": ";
			_label.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			_tb.Inlines.Add(_label);

			_label = new Run();
			_label.FontFamily = Fonts.ValueFont;
			_label.FontSize = SmallFontSize2;
			_label.Text = valueText;
			_label.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
			_tb.Inlines.Add(_label);

			table.Children.Add(_tb);

			table.RowDefinitions.Add(new RowDefinition());
			// Fifth row, index 4.
			row++;

			_tb = new TextBlock();
			_tb.FontSize = LabelFontSize;
			_tb.FontFamily = Fonts.LabelFont;
			_tb.FontWeight = GetFontWeight(Fonts.LabelStyle);
			_tb.FontStyle = GetFontStyle(Fonts.LabelStyle);
			_tb.HorizontalAlignment = HorizontalAlignment.Left;
			_tb.Margin = new Thickness(TextIndent, 0, 0, 0);
			_tb.VerticalAlignment = VerticalAlignment.Center;
			_tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			Grid.SetRow(_tb, row);
			Grid.SetColumn(_tb, 0);

			_label = new Run();
			_label.Text = HeaderTexts[5];
			_label.FontFamily = Fonts.LabelFont;
			_tb.Inlines.Add(_label);

			if (!BoxedLayout)
			{
				_border = new Border();
				_border.Width = 145 * ScaleX;
				_border.Height = 1;
				_border.BorderThickness = new Thickness(0, .25, 0, 0);
				_border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
				_border.HorizontalAlignment = HorizontalAlignment.Stretch;
				_border.VerticalAlignment = VerticalAlignment.Center;
				_border.Margin = new Thickness(3, 0, 1, 0);

				_tb.Inlines.Add(_border);
			}

			table.Children.Add(_tb);

			// Byte 6 selects from YogaNames for caption 5.
			valueText = YogaNames[(int)ghatakData[6]];


			_tb = new TextBlock();
			_tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
			_tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
			_tb.HorizontalAlignment = HorizontalAlignment.Left;
			_tb.Margin = new Thickness(TextIndent, 0, 0, 0);
			_tb.VerticalAlignment = VerticalAlignment.Center;

			Grid.SetRow(_tb, row);
			Grid.SetColumn(_tb, 1);

			_label = new Run();
			_label.FontFamily = Fonts.PlainFont;
			_label.FontSize = CellFontSize;
			_label.Text = ": ";
			_label.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			_tb.Inlines.Add(_label);

			_label = new Run();
			_label.FontFamily = Fonts.ValueFont;
			_label.FontSize = SmallFontSize2;
			_label.Text = valueText;
			_label.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
			_tb.Inlines.Add(_label);

			table.Children.Add(_tb);

			table.RowDefinitions.Add(new RowDefinition());
			// Sixth row, index 5.
			row++;

			_tb = new TextBlock();
			_tb.FontSize = LabelFontSize;
			_tb.FontFamily = Fonts.LabelFont;
			_tb.FontWeight = GetFontWeight(Fonts.LabelStyle);
			_tb.FontStyle = GetFontStyle(Fonts.LabelStyle);
			_tb.HorizontalAlignment = HorizontalAlignment.Left;
			_tb.Margin = new Thickness(TextIndent, 0, 0, 0);
			_tb.VerticalAlignment = VerticalAlignment.Center;
			_tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			Grid.SetRow(_tb, row);
			Grid.SetColumn(_tb, 0);

			_label = new Run();
			_label.Text = HeaderTexts[6];
			_label.FontFamily = Fonts.LabelFont;
			_tb.Inlines.Add(_label);

			if (!BoxedLayout)
			{
				_border = new Border();
				_border.Width = 145 * ScaleX;
				_border.Height = 1;
				_border.BorderThickness = new Thickness(0, .25, 0, 0);
				_border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
				_border.HorizontalAlignment = HorizontalAlignment.Stretch;
				_border.VerticalAlignment = VerticalAlignment.Center;
				_border.Margin = new Thickness(3, 0, 1, 0);

				_tb.Inlines.Add(_border);
			}

			table.Children.Add(_tb);

			// Byte 7 selects from KaranNames for caption 6.
			valueText = KaranNames[(int)ghatakData[7]];


			_tb = new TextBlock();
			_tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
			_tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
			_tb.HorizontalAlignment = HorizontalAlignment.Left;
			_tb.Margin = new Thickness(TextIndent, 0, 0, 0);
			_tb.VerticalAlignment = VerticalAlignment.Center;

			Grid.SetRow(_tb, row);
			Grid.SetColumn(_tb, 1);

			_label = new Run();
			_label.FontFamily = Fonts.PlainFont;
			_label.FontSize = CellFontSize;
			_label.Text = ": ";
			_label.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			_tb.Inlines.Add(_label);

			_label = new Run();
			_label.FontFamily = Fonts.ValueFont;
			_label.FontSize = SmallFontSize2;
			_label.Text = valueText;
			_label.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
			_tb.Inlines.Add(_label);

			table.Children.Add(_tb);

			table.RowDefinitions.Add(new RowDefinition());
			// Seventh row, index 6.
			row++;

			_tb = new TextBlock();
			_tb.FontSize = LabelFontSize;
			_tb.FontFamily = Fonts.LabelFont;
			_tb.FontWeight = GetFontWeight(Fonts.LabelStyle);
			_tb.FontStyle = GetFontStyle(Fonts.LabelStyle);
			_tb.HorizontalAlignment = HorizontalAlignment.Left;
			_tb.Margin = new Thickness(TextIndent, 0, 0, 0);
			_tb.VerticalAlignment = VerticalAlignment.Center;
			_tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			Grid.SetRow(_tb, row);
			Grid.SetColumn(_tb, 0);

			_label = new Run();
			_label.Text = HeaderTexts[7];
			_label.FontFamily = Fonts.LabelFont;
			_tb.Inlines.Add(_label);

			if (!BoxedLayout)
			{
				_border = new Border();
				_border.Width = 145 * ScaleX;
				_border.Height = 1;
				_border.BorderThickness = new Thickness(0, .25, 0, 0);
				_border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
				_border.HorizontalAlignment = HorizontalAlignment.Stretch;
				_border.VerticalAlignment = VerticalAlignment.Center;
				_border.Margin = new Thickness(3, 0, 1, 0);

				_tb.Inlines.Add(_border);
			}

			table.Children.Add(_tb);

			// Byte 8 is printed as its decimal number, so a byte of 7 shows "7". Like the joined
			// row, it has no table to overflow.
			valueText = ghatakData[8].ToString();


			_tb = new TextBlock();
			_tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
			_tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
			_tb.HorizontalAlignment = HorizontalAlignment.Left;
			_tb.Margin = new Thickness(TextIndent, 0, 0, 0);
			_tb.VerticalAlignment = VerticalAlignment.Center;

			Grid.SetRow(_tb, row);
			Grid.SetColumn(_tb, 1);

			_label = new Run();
			_label.FontFamily = Fonts.PlainFont;
			_label.FontSize = CellFontSize;
			_label.Text = ": ";
			_label.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			_tb.Inlines.Add(_label);

			_label = new Run();
			// Like the joined row, this number uses PlainFont at CellFontSize.
			_label.FontFamily = Fonts.PlainFont;
			_label.FontSize = CellFontSize;
			_label.Text = valueText;
			_label.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
			_tb.Inlines.Add(_label);

			table.Children.Add(_tb);

			table.RowDefinitions.Add(new RowDefinition());
			row++;

			_tb = new TextBlock();
			_tb.FontSize = LabelFontSize;
			_tb.FontFamily = Fonts.LabelFont;
			_tb.FontWeight = GetFontWeight(Fonts.LabelStyle);
			_tb.FontStyle = GetFontStyle(Fonts.LabelStyle);
			_tb.HorizontalAlignment = HorizontalAlignment.Left;
			_tb.Margin = new Thickness(TextIndent, 0, 0, 0);
			_tb.VerticalAlignment = VerticalAlignment.Center;
			_tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			Grid.SetRow(_tb, row);
			Grid.SetColumn(_tb, 0);

			_label = new Run();
			_label.Text = HeaderTexts[8];
			_label.FontFamily = Fonts.LabelFont;
			_tb.Inlines.Add(_label);

			if (!BoxedLayout)
			{
				_border = new Border();
				_border.Width = 145 * ScaleX;
				_border.Height = 1;
				_border.BorderThickness = new Thickness(0, .25, 0, 0);
				_border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
				_border.HorizontalAlignment = HorizontalAlignment.Stretch;
				_border.VerticalAlignment = VerticalAlignment.Center;
				_border.Margin = new Thickness(3, 0, 1, 0);

				_tb.Inlines.Add(_border);
			}

			table.Children.Add(_tb);

			// Byte 9 selects from VargaNames for caption 8.
			valueText = VargaNames[(int)ghatakData[9]];


			_tb = new TextBlock();
			_tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
			_tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
			_tb.HorizontalAlignment = HorizontalAlignment.Left;
			_tb.Margin = new Thickness(TextIndent, 0, 0, 0);
			_tb.VerticalAlignment = VerticalAlignment.Center;

			Grid.SetRow(_tb, row);
			Grid.SetColumn(_tb, 1);

			_label = new Run();
			_label.FontFamily = Fonts.PlainFont;
			_label.FontSize = CellFontSize;
			_label.Text = ": ";
			_label.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			_tb.Inlines.Add(_label);

			_label = new Run();
			_label.FontFamily = Fonts.ValueFont;
			_label.FontSize = SmallFontSize2;
			_label.Text = valueText;
			_label.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
			_tb.Inlines.Add(_label);

			table.Children.Add(_tb);

			table.RowDefinitions.Add(new RowDefinition());
			row++;

			_tb = new TextBlock();
			_tb.FontSize = LabelFontSize;
			_tb.FontFamily = Fonts.LabelFont;
			_tb.FontWeight = GetFontWeight(Fonts.LabelStyle);
			_tb.FontStyle = GetFontStyle(Fonts.LabelStyle);
			_tb.HorizontalAlignment = HorizontalAlignment.Left;
			_tb.Margin = new Thickness(TextIndent, 0, 0, 0);
			_tb.VerticalAlignment = VerticalAlignment.Center;
			_tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			Grid.SetRow(_tb, row);
			Grid.SetColumn(_tb, 0);

			_label = new Run();
			_label.Text = HeaderTexts[9];
			_label.FontFamily = Fonts.LabelFont;
			_tb.Inlines.Add(_label);

			if (!BoxedLayout)
			{
				_border = new Border();
				_border.Width = 145 * ScaleX;
				_border.Height = 1;
				_border.BorderThickness = new Thickness(0, .25, 0, 0);
				_border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
				_border.HorizontalAlignment = HorizontalAlignment.Stretch;
				_border.VerticalAlignment = VerticalAlignment.Center;
				_border.Margin = new Thickness(3, 0, 1, 0);

				_tb.Inlines.Add(_border);
			}

			table.Children.Add(_tb);

			// Bytes 10 through 18 each select from the same SignNames table, one per row, for
			// captions 9 through 17. Each byte must be below the length of SignNames.
			valueText = SignNames[(int)ghatakData[10]];


			_tb = new TextBlock();
			_tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
			_tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
			_tb.HorizontalAlignment = HorizontalAlignment.Left;
			_tb.Margin = new Thickness(TextIndent, 0, 0, 0);
			_tb.VerticalAlignment = VerticalAlignment.Center;

			Grid.SetRow(_tb, row);
			Grid.SetColumn(_tb, 1);

			_label = new Run();
			_label.FontFamily = Fonts.PlainFont;
			_label.FontSize = CellFontSize;
			_label.Text = ": ";
			_label.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			_tb.Inlines.Add(_label);

			_label = new Run();
			_label.FontFamily = Fonts.ValueFont;
			_label.FontSize = SmallFontSize2;
			_label.Text = valueText;
			_label.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
			_tb.Inlines.Add(_label);

			table.Children.Add(_tb);

			table.RowDefinitions.Add(new RowDefinition());
			// Tenth row, index 9.
			row++;

			_tb = new TextBlock();
			_tb.FontSize = LabelFontSize;
			_tb.FontFamily = Fonts.LabelFont;
			_tb.FontWeight = GetFontWeight(Fonts.LabelStyle);
			_tb.FontStyle = GetFontStyle(Fonts.LabelStyle);
			_tb.HorizontalAlignment = HorizontalAlignment.Left;
			_tb.Margin = new Thickness(TextIndent, 0, 0, 0);
			_tb.VerticalAlignment = VerticalAlignment.Center;
			_tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			Grid.SetRow(_tb, row);
			Grid.SetColumn(_tb, 0);

			_label = new Run();
			_label.Text = HeaderTexts[10];
			_label.FontFamily = Fonts.LabelFont;
			_tb.Inlines.Add(_label);

			if (!BoxedLayout)
			{
				_border = new Border();
				_border.Width = 145 * ScaleX;
				_border.Height = 1;
				_border.BorderThickness = new Thickness(0, .25, 0, 0);
				_border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
				_border.HorizontalAlignment = HorizontalAlignment.Stretch;
				_border.VerticalAlignment = VerticalAlignment.Center;
				_border.Margin = new Thickness(3, 0, 1, 0);

				_tb.Inlines.Add(_border);
			}

			table.Children.Add(_tb);

			// Byte 11, caption 10.
			valueText = SignNames[(int)ghatakData[11]];


			_tb = new TextBlock();
			_tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
			_tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
			_tb.HorizontalAlignment = HorizontalAlignment.Left;
			_tb.Margin = new Thickness(TextIndent, 0, 0, 0);
			_tb.VerticalAlignment = VerticalAlignment.Center;

			Grid.SetRow(_tb, row);
			Grid.SetColumn(_tb, 1);

			_label = new Run();
			_label.FontFamily = Fonts.PlainFont;
			_label.FontSize = CellFontSize;
			_label.Text = ": ";
			_label.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			_tb.Inlines.Add(_label);

			_label = new Run();
			_label.FontFamily = Fonts.ValueFont;
			_label.FontSize = SmallFontSize2;
			_label.Text = valueText;
			_label.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
			_tb.Inlines.Add(_label);

			table.Children.Add(_tb);

			table.RowDefinitions.Add(new RowDefinition());
			// Eleventh row, index 10.
			row++;

			_tb = new TextBlock();
			_tb.FontSize = LabelFontSize;
			_tb.FontFamily = Fonts.LabelFont;
			_tb.FontWeight = GetFontWeight(Fonts.LabelStyle);
			_tb.FontStyle = GetFontStyle(Fonts.LabelStyle);
			_tb.HorizontalAlignment = HorizontalAlignment.Left;
			_tb.Margin = new Thickness(TextIndent, 0, 0, 0);
			_tb.VerticalAlignment = VerticalAlignment.Center;
			_tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			Grid.SetRow(_tb, row);
			Grid.SetColumn(_tb, 0);

			_label = new Run();
			_label.Text = HeaderTexts[11];
			_label.FontFamily = Fonts.LabelFont;
			_tb.Inlines.Add(_label);

			if (!BoxedLayout)
			{
				_border = new Border();
				_border.Width = 145 * ScaleX;
				_border.Height = 1;
				_border.BorderThickness = new Thickness(0, .25, 0, 0);
				_border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
				_border.HorizontalAlignment = HorizontalAlignment.Stretch;
				_border.VerticalAlignment = VerticalAlignment.Center;
				_border.Margin = new Thickness(3, 0, 1, 0);

				_tb.Inlines.Add(_border);
			}

			table.Children.Add(_tb);

			// Byte 12, caption 11.
			valueText = SignNames[(int)ghatakData[12]];


			_tb = new TextBlock();
			_tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
			_tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
			_tb.HorizontalAlignment = HorizontalAlignment.Left;
			_tb.Margin = new Thickness(TextIndent, 0, 0, 0);
			_tb.VerticalAlignment = VerticalAlignment.Center;

			Grid.SetRow(_tb, row);
			Grid.SetColumn(_tb, 1);

			_label = new Run();
			_label.FontFamily = Fonts.PlainFont;
			_label.FontSize = CellFontSize;
			_label.Text = ": ";
			_label.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			_tb.Inlines.Add(_label);

			_label = new Run();
			_label.FontFamily = Fonts.ValueFont;
			_label.FontSize = SmallFontSize2;
			_label.Text = valueText;
			_label.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
			_tb.Inlines.Add(_label);

			table.Children.Add(_tb);

			table.RowDefinitions.Add(new RowDefinition());
			// Twelfth row, index 11.
			row++;

			_tb = new TextBlock();
			_tb.FontSize = LabelFontSize;
			_tb.FontFamily = Fonts.LabelFont;
			_tb.FontWeight = GetFontWeight(Fonts.LabelStyle);
			_tb.FontStyle = GetFontStyle(Fonts.LabelStyle);
			_tb.HorizontalAlignment = HorizontalAlignment.Left;
			_tb.Margin = new Thickness(TextIndent, 0, 0, 0);
			_tb.VerticalAlignment = VerticalAlignment.Center;
			_tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			Grid.SetRow(_tb, row);
			Grid.SetColumn(_tb, 0);

			_label = new Run();
			_label.Text = HeaderTexts[12];
			_label.FontFamily = Fonts.LabelFont;
			_tb.Inlines.Add(_label);

			if (!BoxedLayout)
			{
				_border = new Border();
				_border.Width = 145 * ScaleX;
				_border.Height = 1;
				_border.BorderThickness = new Thickness(0, .25, 0, 0);
				_border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
				_border.HorizontalAlignment = HorizontalAlignment.Stretch;
				_border.VerticalAlignment = VerticalAlignment.Center;
				_border.Margin = new Thickness(3, 0, 1, 0);

				_tb.Inlines.Add(_border);
			}

			table.Children.Add(_tb);

			// Byte 13, caption 12.
			valueText = SignNames[(int)ghatakData[13]];


			_tb = new TextBlock();
			_tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
			_tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
			_tb.HorizontalAlignment = HorizontalAlignment.Left;
			_tb.Margin = new Thickness(TextIndent, 0, 0, 0);
			_tb.VerticalAlignment = VerticalAlignment.Center;

			Grid.SetRow(_tb, row);
			Grid.SetColumn(_tb, 1);

			_label = new Run();
			_label.FontFamily = Fonts.PlainFont;
			_label.FontSize = CellFontSize;
			_label.Text = ": ";
			_label.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			_tb.Inlines.Add(_label);

			_label = new Run();
			_label.FontFamily = Fonts.ValueFont;
			_label.FontSize = SmallFontSize2;
			_label.Text = valueText;
			_label.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
			_tb.Inlines.Add(_label);

			table.Children.Add(_tb);

			table.RowDefinitions.Add(new RowDefinition());
			// Thirteenth row, index 12.
			row++;

			_tb = new TextBlock();
			_tb.FontSize = LabelFontSize;
			_tb.FontFamily = Fonts.LabelFont;
			_tb.FontWeight = GetFontWeight(Fonts.LabelStyle);
			_tb.FontStyle = GetFontStyle(Fonts.LabelStyle);
			_tb.HorizontalAlignment = HorizontalAlignment.Left;
			_tb.Margin = new Thickness(TextIndent, 0, 0, 0);
			_tb.VerticalAlignment = VerticalAlignment.Center;
			_tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			Grid.SetRow(_tb, row);
			Grid.SetColumn(_tb, 0);

			_label = new Run();
			_label.Text = HeaderTexts[13];
			_label.FontFamily = Fonts.LabelFont;
			_tb.Inlines.Add(_label);

			if (!BoxedLayout)
			{
				_border = new Border();
				_border.Width = 145 * ScaleX;
				_border.Height = 1;
				_border.BorderThickness = new Thickness(0, .25, 0, 0);
				_border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
				_border.HorizontalAlignment = HorizontalAlignment.Stretch;
				_border.VerticalAlignment = VerticalAlignment.Center;
				_border.Margin = new Thickness(3, 0, 1, 0);

				_tb.Inlines.Add(_border);
			}

			table.Children.Add(_tb);

			// Byte 14, caption 13.
			valueText = SignNames[(int)ghatakData[14]];


			_tb = new TextBlock();
			_tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
			_tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
			_tb.HorizontalAlignment = HorizontalAlignment.Left;
			_tb.Margin = new Thickness(TextIndent, 0, 0, 0);
			_tb.VerticalAlignment = VerticalAlignment.Center;

			Grid.SetRow(_tb, row);
			Grid.SetColumn(_tb, 1);

			_label = new Run();
			_label.FontFamily = Fonts.PlainFont;
			_label.FontSize = CellFontSize;
			_label.Text = ": ";
			_label.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			_tb.Inlines.Add(_label);

			_label = new Run();
			_label.FontFamily = Fonts.ValueFont;
			_label.FontSize = SmallFontSize2;
			_label.Text = valueText;
			_label.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
			_tb.Inlines.Add(_label);

			table.Children.Add(_tb);

			table.RowDefinitions.Add(new RowDefinition());
			// Fourteenth row, index 13.
			row++;
			_tb = new TextBlock();
			_tb.FontSize = LabelFontSize;
			_tb.FontFamily = Fonts.LabelFont;
			_tb.FontWeight = GetFontWeight(Fonts.LabelStyle);
			_tb.FontStyle = GetFontStyle(Fonts.LabelStyle);
			_tb.HorizontalAlignment = HorizontalAlignment.Left;
			_tb.Margin = new Thickness(TextIndent, 0, 0, 0);
			_tb.VerticalAlignment = VerticalAlignment.Center;
			_tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			Grid.SetRow(_tb, row);
			Grid.SetColumn(_tb, 0);

			_label = new Run();
			_label.Text = HeaderTexts[14];
			_label.FontFamily = Fonts.LabelFont;
			_tb.Inlines.Add(_label);

			if (!BoxedLayout)
			{
				_border = new Border();
				_border.Width = 145 * ScaleX;
				_border.Height = 1;
				_border.BorderThickness = new Thickness(0, .25, 0, 0);
				_border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
				_border.HorizontalAlignment = HorizontalAlignment.Stretch;
				_border.VerticalAlignment = VerticalAlignment.Center;
				_border.Margin = new Thickness(3, 0, 1, 0);

				_tb.Inlines.Add(_border);
			}

			table.Children.Add(_tb);

			// Byte 15, caption 14.
			valueText = SignNames[(int)ghatakData[15]];


			_tb = new TextBlock();
			_tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
			_tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
			_tb.HorizontalAlignment = HorizontalAlignment.Left;
			_tb.Margin = new Thickness(TextIndent, 0, 0, 0);
			_tb.VerticalAlignment = VerticalAlignment.Center;

			Grid.SetRow(_tb, row);
			Grid.SetColumn(_tb, 1);

			_label = new Run();
			_label.FontFamily = Fonts.PlainFont;
			_label.FontSize = CellFontSize;
			_label.Text = ": ";
			_label.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			_tb.Inlines.Add(_label);

			_label = new Run();
			_label.FontFamily = Fonts.ValueFont;
			_label.FontSize = SmallFontSize2;
			_label.Text = valueText;
			_label.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
			_tb.Inlines.Add(_label);

			table.Children.Add(_tb);

			table.RowDefinitions.Add(new RowDefinition());
			// Fifteenth row, index 14.
			row++;

			_tb = new TextBlock();
			_tb.FontSize = LabelFontSize;
			_tb.FontFamily = Fonts.LabelFont;
			_tb.FontWeight = GetFontWeight(Fonts.LabelStyle);
			_tb.FontStyle = GetFontStyle(Fonts.LabelStyle);
			_tb.HorizontalAlignment = HorizontalAlignment.Left;
			_tb.Margin = new Thickness(TextIndent, 0, 0, 0);
			_tb.VerticalAlignment = VerticalAlignment.Center;
			_tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			Grid.SetRow(_tb, row);
			Grid.SetColumn(_tb, 0);

			_label = new Run();
			_label.Text = HeaderTexts[15];
			_label.FontFamily = Fonts.LabelFont;
			_tb.Inlines.Add(_label);

			if (!BoxedLayout)
			{
				_border = new Border();
				_border.Width = 145 * ScaleX;
				_border.Height = 1;
				_border.BorderThickness = new Thickness(0, .25, 0, 0);
				_border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
				_border.HorizontalAlignment = HorizontalAlignment.Stretch;
				_border.VerticalAlignment = VerticalAlignment.Center;
				_border.Margin = new Thickness(3, 0, 1, 0);

				_tb.Inlines.Add(_border);
			}

			table.Children.Add(_tb);

			// Byte 16, caption 15.
			valueText = SignNames[(int)ghatakData[16]];


			_tb = new TextBlock();
			_tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
			_tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
			_tb.HorizontalAlignment = HorizontalAlignment.Left;
			_tb.Margin = new Thickness(TextIndent, 0, 0, 0);
			_tb.VerticalAlignment = VerticalAlignment.Center;

			Grid.SetRow(_tb, row);
			Grid.SetColumn(_tb, 1);

			_label = new Run();
			_label.FontFamily = Fonts.PlainFont;
			_label.FontSize = CellFontSize;
			_label.Text = ": ";
			_label.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			_tb.Inlines.Add(_label);

			_label = new Run();
			_label.FontFamily = Fonts.ValueFont;
			_label.FontSize = SmallFontSize2;
			_label.Text = valueText;
			_label.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
			_tb.Inlines.Add(_label);

			table.Children.Add(_tb);

			table.RowDefinitions.Add(new RowDefinition());
			// Sixteenth row, index 15.
			row++;

			_tb = new TextBlock();
			_tb.FontSize = LabelFontSize;
			_tb.FontFamily = Fonts.LabelFont;
			_tb.FontWeight = GetFontWeight(Fonts.LabelStyle);
			_tb.FontStyle = GetFontStyle(Fonts.LabelStyle);
			_tb.HorizontalAlignment = HorizontalAlignment.Left;
			_tb.Margin = new Thickness(TextIndent, 0, 0, 0);
			_tb.VerticalAlignment = VerticalAlignment.Center;
			_tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			Grid.SetRow(_tb, row);
			Grid.SetColumn(_tb, 0);

			_label = new Run();
			_label.Text = HeaderTexts[16];
			_label.FontFamily = Fonts.LabelFont;
			_tb.Inlines.Add(_label);

			if (!BoxedLayout)
			{
				_border = new Border();
				_border.Width = 145 * ScaleX;
				_border.Height = 1;
				_border.BorderThickness = new Thickness(0, .25, 0, 0);
				_border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
				_border.HorizontalAlignment = HorizontalAlignment.Stretch;
				_border.VerticalAlignment = VerticalAlignment.Center;
				_border.Margin = new Thickness(3, 0, 1, 0);

				_tb.Inlines.Add(_border);
			}

			table.Children.Add(_tb);

			// Byte 17, caption 16.
			valueText = SignNames[(int)ghatakData[17]];


			_tb = new TextBlock();
			_tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
			_tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
			_tb.HorizontalAlignment = HorizontalAlignment.Left;
			_tb.Margin = new Thickness(TextIndent, 0, 0, 0);
			_tb.VerticalAlignment = VerticalAlignment.Center;

			Grid.SetRow(_tb, row);
			Grid.SetColumn(_tb, 1);

			_label = new Run();
			_label.FontFamily = Fonts.PlainFont;
			_label.FontSize = CellFontSize;
			_label.Text = ": ";
			_label.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			_tb.Inlines.Add(_label);

			_label = new Run();
			_label.FontFamily = Fonts.ValueFont;
			_label.FontSize = SmallFontSize2;
			_label.Text = valueText;
			_label.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
			_tb.Inlines.Add(_label);

			table.Children.Add(_tb);

			table.RowDefinitions.Add(new RowDefinition());
			// Last row, index 16. After this, row is not incremented again, so it stays at 16 for
			// the calls below.
			row++;

			_tb = new TextBlock();
			_tb.FontSize = LabelFontSize;
			_tb.FontFamily = Fonts.LabelFont;
			_tb.FontWeight = GetFontWeight(Fonts.LabelStyle);
			_tb.FontStyle = GetFontStyle(Fonts.LabelStyle);
			_tb.HorizontalAlignment = HorizontalAlignment.Left;
			_tb.Margin = new Thickness(TextIndent, 0, 0, 0);
			_tb.VerticalAlignment = VerticalAlignment.Center;
			_tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			Grid.SetRow(_tb, row);
			Grid.SetColumn(_tb, 0);

			_label = new Run();
			// Caption 17 is the last HeaderTexts entry read.
			_label.Text = HeaderTexts[17];
			_label.FontFamily = Fonts.LabelFont;
			_tb.Inlines.Add(_label);

			if (!BoxedLayout)
			{
				_border = new Border();
				_border.Width = 145 * ScaleX;
				_border.Height = 1;
				_border.BorderThickness = new Thickness(0, .25, 0, 0);
				_border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
				_border.HorizontalAlignment = HorizontalAlignment.Stretch;
				_border.VerticalAlignment = VerticalAlignment.Center;
				_border.Margin = new Thickness(3, 0, 1, 0);

				_tb.Inlines.Add(_border);
			}

			table.Children.Add(_tb);

			// Byte 18 is the highest index read from ghatakData.
			valueText = SignNames[(int)ghatakData[18]];


			_tb = new TextBlock();
			_tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
			_tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
			_tb.HorizontalAlignment = HorizontalAlignment.Left;
			_tb.Margin = new Thickness(TextIndent, 0, 0, 0);
			_tb.VerticalAlignment = VerticalAlignment.Center;

			Grid.SetRow(_tb, row);
			Grid.SetColumn(_tb, 1);

			_label = new Run();
			_label.FontFamily = Fonts.PlainFont;
			_label.FontSize = CellFontSize;
			_label.Text = ": ";
			_label.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			_tb.Inlines.Add(_label);

			_label = new Run();
			_label.FontFamily = Fonts.ValueFont;
			_label.FontSize = SmallFontSize2;
			_label.Text = valueText;
			_label.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
			_tb.Inlines.Add(_label);

			table.Children.Add(_tb);

			// A new Border wraps the table in both layouts. Only BoxedLayout gives it a 1-unit
			// edge in BorderColor with BorderRadius corners. Otherwise its default zero thickness
			// draws nothing, and it only serves as the Viewbox's child.
			_border = new Border();
			if (BoxedLayout)
			{
				_border.BorderThickness = new Thickness(1, 1, 1, 1);
				_border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
				_border.CornerRadius = new CornerRadius(BorderRadius);
			}
			// AddVerticalRules receives brdr_sz (1), and AddRangeRowRules receives brdr_sz + 1
			// (2).
			int brdr_sz = 1;
			// row + 1 is the row count, 17, because row ends at 16. Adding or removing a block
			// updates this argument as long as each block still increments row.
			AddVerticalRules(ref table, 0, row + 1, brdr_sz);
			// Receives 0, 2 and the last row index, 16.
			AddRangeRowRules(ref table, 0, brdr_sz + 1, row);
			// table is passed by ref, so Child takes whatever the variable holds after both calls.
			// If either helper replaced the table, the replacement is what gets wrapped.
			_border.Child = table;

			// The nesting is now Viewbox, then Border, then table, and the Viewbox then goes into
			// the outer grid.
			vwKundli.Child = _border;

			_KundliMain.Children.Add(vwKundli);

			// Adding to Page appends, so a second call adds another block beside the first instead
			// of replacing it.
			Page.Children.Add(_KundliMain);
		}
	}
}
