/*
 * Builds one printed page as a two-column table of seventeen rows, each pairing a localized label
 * with a value looked up from a calculation result. BuildHoroscopePage2 first derives scale
 * factors and font sizes from the page size. It then asks Teva.CallAvakhadaCalc for the result
 * array PAVK and rebuilds the label list HeaderTexts from localized resource strings. Each row
 * adds a label TextBlock in column 0 and a ": value" TextBlock in column 1 to MainGrid. The
 * Collection flag switches between hairline leaders after each label and a rounded outer frame.
 * The finished grid is wrapped in a Border and a Viewbox and appended to Page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
	/// <summary>
	/// Lays out the page inside the area given by the margins and the wMax by hMax size. It writes
	/// the shared font-size fields and HeaderTexts on this instance, which other code in the class
	/// can read later. The only visible output is one new StackGrid added to Page, so calling it
	/// twice adds two copies of the table.
	/// </summary>
	private void BuildHoroscopePage2(double mLeftMargin, double mRightMargin, double mTopMargin, double mBottomMargin, double wMax, double hMax)
	{
		// Only the left and top margins pass through CalculatePosX and CalculatePosY. The right
		// and bottom margins are kept as given and go straight into StackGrid.Margin further down.
		var dcmdx = mLeftMargin;
		var dcmdy = mRightMargin;

		var dcmdz = mBottomMargin;
		// BaseOffset is reset to zero here, before ComputeScale and the two position helpers run.
		BaseOffset = 0;
		// ComputeScale sets ScaleX and ScaleY, which the font sizes, column widths and leader
		// widths below all read, so it has to run first.
		ComputeScale(wMax, hMax);
		var finalPostionX = CalculatePosX(dcmdx);
		var finalPostionY = CalculatePosY(mTopMargin);
		// scaleFactor becomes the smaller of ScaleX and ScaleY. For example, ScaleX 1.5 and ScaleY
		// 1.2 give 1.2.
		double scaleFactor = ScaleX;
		// Only the font sizes are capped at ScaleY. Column widths and leader-line widths below
		// still use the raw ScaleX, so past the limit the text stops growing while the table
		// keeps widening.
		if (ScaleX > ScaleY)
		{
			scaleFactor = ScaleY;
		}
		// Each size is (base + Padding) times scaleFactor, truncated toward zero by the int cast.
		// For example, a base of 10, Padding of 2 and scaleFactor 1.2 give 14.4, which becomes 14.
		// A very small scale can therefore truncate a size to 0.
		SmallFontSize2 = (int)((BaseSize + Padding) * scaleFactor);
		HeaderFontSize = (int)((HeaderFontBase + Padding) * scaleFactor);
		LabelFontSize = (int)((LabelBaseSize + Padding) * scaleFactor);
		TitleFontSize2 = (int)((TitleBaseSize + Padding) * scaleFactor);
		CellFontSize = (int)((ValueBaseSize + Padding) * scaleFactor);
		new DegreeFormatter();
		var MainGrid = new Grid();
		LeoPrinting aemdk = this;
		string grism = "";
		var Pbg = new Teva();
		// PAVK is filled through the out parameter. Every value cell below reads it at a fixed
		// position from 0 through 20, so it needs at least 21 entries.
		Pbg.CallAvakhadaCalc(out var PAVK);

		// Rows alternates label text at even indexes with ChartData.Separator at odd indexes. That
		// gives 18 text entries: the header at 0 and the 17 row labels at 2 through 34.
		var Rows = new string[35];
		// Only element 8 of the split header resource is used, so that resource must yield at
		// least nine pieces.
		Rows[0] = ChartData.SplitResourceText(LanguageStrings.GetString("PrnAstroHeader"), ref LanguageStrings)[8];
		var araya_line = ChartData.SplitResourceText(LanguageStrings.GetString("lAvakhada"), ref LanguageStrings);
		// Split(string[], options) needs an array, so the first piece of the "Minus" resource is
		// wrapped in a one-element array to serve as the delimiter.
		var minusSign = new[] { ChartData.SplitResourceText(LanguageStrings.GetString("Minus"), ref LanguageStrings)[0] };
		Rows[1] = ChartData.Separator;
		Rows[2] = araya_line[0];
		Rows[3] = ChartData.Separator;
		Rows[4] = araya_line[1];
		Rows[5] = ChartData.Separator;
		Rows[6] = araya_line[2];
		Rows[7] = ChartData.Separator;
		Rows[8] = araya_line[3];
		Rows[9] = ChartData.Separator;
		// Entries 4 to 8 of the lAvakhada resource each hold two labels joined by the minus text,
		// and each is split into two rows. If an entry lacks that text, Split returns one element
		// and reading [1] throws.
		Rows[10] = araya_line[4].Split(minusSign, StringSplitOptions.None)[0];
		Rows[11] = ChartData.Separator;
		Rows[12] = araya_line[4].Split(minusSign, StringSplitOptions.None)[1];
		Rows[13] = ChartData.Separator;
		Rows[14] = araya_line[5].Split(minusSign, StringSplitOptions.None)[0];
		Rows[15] = ChartData.Separator;
		Rows[16] = araya_line[5].Split(minusSign, StringSplitOptions.None)[1];
		Rows[17] = ChartData.Separator;
		Rows[18] = araya_line[6].Split(minusSign, StringSplitOptions.None)[0];
		Rows[19] = ChartData.Separator;
		Rows[20] = araya_line[6].Split(minusSign, StringSplitOptions.None)[1];
		Rows[21] = ChartData.Separator;
		Rows[22] = araya_line[7].Split(minusSign, StringSplitOptions.None)[0];
		Rows[23] = ChartData.Separator;
		Rows[24] = araya_line[7].Split(minusSign, StringSplitOptions.None)[1];
		Rows[25] = ChartData.Separator;
		Rows[26] = araya_line[8].Split(minusSign, StringSplitOptions.None)[0];
		Rows[27] = ChartData.Separator;
		Rows[28] = araya_line[8].Split(minusSign, StringSplitOptions.None)[1];
		Rows[29] = ChartData.Separator;
		// Entries 9, 10 and 11 are read directly, so the lAvakhada resource must split into at
		// least twelve pieces.
		Rows[30] = araya_line[9];
		Rows[31] = ChartData.Separator;
		Rows[32] = araya_line[10];
		Rows[33] = ChartData.Separator;
		Rows[34] = araya_line[11];
		// The 35 pieces are joined and split again into HeaderTexts. The rows below read
		// HeaderTexts[1] through [17], one per row, in the same order as Rows 2 through 34. Index
		// 0 holds the header text.
		aemdk.HeaderTexts = ChartData.SplitResourceText(string.Concat(Rows), ref LanguageStrings);
		// MainGrid and StackGrid get the same size, wMax times WidthScale by hMax times
		// HeightScale.
		MainGrid.Width = wMax * WidthScale;
		MainGrid.Height = hMax * HeightScale;
		var clmdef1 = new ColumnDefinition();
		// Both columns are 130 times ScaleX wide, for example 195 each at ScaleX 1.5. This uses
		// the uncapped ScaleX, not scaleFactor.
		clmdef1.Width = new GridLength(130d * ScaleX);
		MainGrid.ColumnDefinitions.Add(clmdef1);
		clmdef1 = new ColumnDefinition();
		clmdef1.Width = new GridLength(130d * ScaleX);
		MainGrid.ColumnDefinitions.Add(clmdef1);

		// Row counter, starting at -1. Each row block increments it right after adding a
		// RowDefinition, so the first row lands at index 0 and the last of the seventeen at 16.
		var min_prn_row = -1;

		// StackGrid has one row and one column and only holds the Viewbox, which carries the whole
		// table.
		var StackGrid = new Grid();
		StackGrid.RowDefinitions.Add(new RowDefinition());
		StackGrid.ColumnDefinitions.Add(new ColumnDefinition());
		var VbStack = new Viewbox();
		// The left and top margins are the computed page positions, while the right and bottom
		// margins are the raw arguments.
		StackGrid.Margin = new Thickness(finalPostionX, finalPostionY, dcmdy, dcmdz);
		StackGrid.Width = wMax * WidthScale;
		StackGrid.Height = hMax * HeightScale;
		StackGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
		Grid.SetRow(VbStack, 0);
		Grid.SetColumn(VbStack, 0);
		VbStack.HorizontalAlignment = HorizontalAlignment.Left;
		// With Stretch.Fill, the Viewbox scales its content to fill the available area in each
		// direction separately, so the table may be stretched unevenly.
		VbStack.Stretch = Stretch.Fill;

		// Row 0 starts here. Every row block follows the same pattern: add a RowDefinition, bump
		// the counter, add the label cell in column 0, then add the value cell in column 1.
		MainGrid.RowDefinitions.Add(new RowDefinition());
		min_prn_row++;
		var rphbg = new TextBlock();
		// Add Text to Label
		rphbg.FontSize = LabelFontSize;
		rphbg.FontFamily = Fonts.LabelFamily;
		rphbg.FontWeight = GetFontWeight(Fonts.LabelStyle);
		rphbg.FontStyle = GetFontStyle(Fonts.LabelStyle);
		rphbg.HorizontalAlignment = HorizontalAlignment.Left;
		rphbg.Margin = new Thickness(LabelMargin, 0, 0, 0);
		rphbg.VerticalAlignment = VerticalAlignment.Center;
		rphbg.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
		Grid.SetRow(rphbg, min_prn_row);
		Grid.SetColumn(rphbg, 0);
		var cdde = new Run();
		cdde.Text = HeaderTexts[1];
		cdde.FontFamily = Fonts.LabelFamily;
		rphbg.Inlines.Add(cdde);
		// LNx1 is created before the check, so row 0 creates a Border even when Collection is set.
		// Later rows create a new Border only inside the check, and the variable is reused at the
		// end for the outer frame.
		var LNx1 = new Border();
		// When Collection is false, every label gets a hairline leader after its text. When it is
		// true, the leaders are skipped and the table gets a framed outer Border instead.
		if (!Collection)
		{

			// The leader is 125 times ScaleX wide, 5 times ScaleX narrower than the 130 times
			// ScaleX column. At ScaleX 1.5 that is 187.5 against 195. Only the top edge is drawn,
			// 0.25 thick, inside a 1-high box.
			LNx1.Width = 125 * ScaleX;
			LNx1.Height = 1;
			LNx1.BorderThickness = new Thickness(0, .25, 0, 0);
			LNx1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			LNx1.HorizontalAlignment = HorizontalAlignment.Stretch;
			LNx1.VerticalAlignment = VerticalAlignment.Center;
			LNx1.Margin = new Thickness(3, 0, 1, 0);
			// Adding a UIElement to Inlines wraps it in an InlineUIContainer, so the leader flows
			// on the same line right after the label text.
			rphbg.Inlines.Add(LNx1);
		}
		MainGrid.Children.Add(rphbg);
		// Row 0 value: SignNames at PAVK[0] and PlanetNames at PAVK[1], joined by Separator with a
		// space on each side. Each PAVK value is cast to int and must be a valid index into its
		// table.
		grism = SignNames[(int)PAVK[0]] + " " + Separator + " " + PlanetNames[(int)PAVK[1]];
		rphbg = new TextBlock();
		// The value TextBlock takes weight and style from Fonts.ValueStyle but gets no FontSize of
		// its own. The size comes from each Run instead.
		rphbg.FontWeight = GetFontWeight(Fonts.ValueStyle);
		rphbg.FontStyle = GetFontStyle(Fonts.ValueStyle);
		rphbg.HorizontalAlignment = HorizontalAlignment.Left;
		rphbg.Margin = new Thickness(LabelMargin, 0, 0, 0);
		rphbg.VerticalAlignment = VerticalAlignment.Center;
		Grid.SetRow(rphbg, min_prn_row);
		Grid.SetColumn(rphbg, 1);
		// Every value cell opens with a ": " run in the symbol font at CellFontSize and
		// DegreeColor, so the colons line up in column 1.
		cdde = new Run();
		cdde.FontFamily = Fonts.SymbolFamily;
		cdde.FontSize = CellFontSize;
		cdde.Text = ": ";
		cdde.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
		rphbg.Inlines.Add(cdde);
		// The value run uses the value font at SmallFontSize2 and TextColor. Rows 1 and 2 are the
		// only ones that change this, to bold DegreeColor.
		cdde = new Run();
		cdde.FontFamily = Fonts.ValueFamily;
		cdde.FontSize = SmallFontSize2;
		cdde.Text = grism;
		cdde.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
		rphbg.Inlines.Add(cdde);
		MainGrid.Children.Add(rphbg);

		// Row 1 is styled as an emphasized row, with a bold label and a bold value.
		MainGrid.RowDefinitions.Add(new RowDefinition());
		min_prn_row++;
		rphbg = new TextBlock();
		// Add Text to Label
		rphbg.FontSize = LabelFontSize;
		rphbg.FontFamily = Fonts.LabelFamily;
		rphbg.FontWeight = GetFontWeight(Fonts.LabelStyle);
		rphbg.FontStyle = GetFontStyle(Fonts.LabelStyle);
		// Bold is set after GetFontWeight, so it overrides the LabelStyle weight for this row
		// only. The LabelStyle font style still applies.
		rphbg.FontWeight = FontWeights.Bold;
		rphbg.HorizontalAlignment = HorizontalAlignment.Left;
		rphbg.Margin = new Thickness(LabelMargin, 0, 0, 0);
		rphbg.VerticalAlignment = VerticalAlignment.Center;
		rphbg.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
		Grid.SetRow(rphbg, min_prn_row);
		Grid.SetColumn(rphbg, 0);
		cdde = new Run();

		cdde.Text = HeaderTexts[2];
		cdde.FontFamily = Fonts.LabelFamily;
		rphbg.Inlines.Add(cdde);
		if (!Collection)
		{
			LNx1 = new Border();

			LNx1.Width = 125 * ScaleX;
			LNx1.Height = 1;
			LNx1.BorderThickness = new Thickness(0, .25, 0, 0);
			LNx1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			LNx1.HorizontalAlignment = HorizontalAlignment.Stretch;
			LNx1.VerticalAlignment = VerticalAlignment.Center;
			LNx1.Margin = new Thickness(3, 0, 1, 0);
			rphbg.Inlines.Add(LNx1);
			
		}
		MainGrid.Children.Add(rphbg);
		// This value TextBlock skips the ValueStyle weight and style that other rows apply. Its
		// bold comes from the value run itself.
		rphbg = new TextBlock();
		rphbg.HorizontalAlignment = HorizontalAlignment.Left;
		rphbg.Margin = new Thickness(LabelMargin, 0, 0, 0);
		rphbg.VerticalAlignment = VerticalAlignment.Center;
		Grid.SetRow(rphbg, min_prn_row);
		Grid.SetColumn(rphbg, 1);
		cdde = new Run();
		cdde.FontFamily = Fonts.SymbolFamily;
		cdde.FontSize = CellFontSize;
		cdde.Text = ": ";
		cdde.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
		rphbg.Inlines.Add(cdde);
		
		cdde = new Run();
		cdde.FontFamily = Fonts.ValueFamily;
		// Row 1 value: SignNames at PAVK[2] and PlanetNames at PAVK[3], in the same "sign
		// Separator planet" form as row 0.
		grism = SignNames[(int)PAVK[2]] + " " + Separator + " " + PlanetNames[(int)PAVK[3]];
		cdde.FontSize = SmallFontSize2;
		// Bold weight and DegreeColor replace the usual TextColor, matching the bold label of this
		// row.
		cdde.FontWeight = FontWeights.Bold;
		cdde.Text = grism;
		cdde.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
		rphbg.Inlines.Add(cdde);
		
		MainGrid.Children.Add(rphbg);

		// Row 2 is also emphasized, and its value is built from two runs instead of one.
		MainGrid.RowDefinitions.Add(new RowDefinition());
		min_prn_row++;
		rphbg = new TextBlock();
		// Add Text to Label
		rphbg.FontSize = LabelFontSize;
		rphbg.FontFamily = Fonts.LabelFamily;
		// This label takes only a fixed bold weight. Unlike other rows, it does not apply
		// Fonts.LabelStyle's weight or font style.
		rphbg.FontWeight = FontWeights.Bold;
		rphbg.HorizontalAlignment = HorizontalAlignment.Left;
		rphbg.Margin = new Thickness(LabelMargin, 0, 0, 0);
		rphbg.VerticalAlignment = VerticalAlignment.Center;
		rphbg.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
		Grid.SetRow(rphbg, min_prn_row);
		Grid.SetColumn(rphbg, 0);
		cdde = new Run();

		cdde.Text = HeaderTexts[3];
		cdde.FontFamily = Fonts.LabelFamily;
		rphbg.Inlines.Add(cdde);
		
		if (!Collection)
		{
			LNx1 = new Border();

			LNx1.Width = 125 * ScaleX;
			LNx1.Height = 1;
			LNx1.BorderThickness = new Thickness(0, .25, 0, 0);
			LNx1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			LNx1.HorizontalAlignment = HorizontalAlignment.Stretch;
			LNx1.VerticalAlignment = VerticalAlignment.Center;
			LNx1.Margin = new Thickness(3, 0, 1, 0);
			rphbg.Inlines.Add(LNx1);
			
		}
		MainGrid.Children.Add(rphbg);
		// The text ends in Separator plus a space, because a number run follows it in the same
		// cell.
		grism = NakshatraNames3[(int)PAVK[4]] + " " + Separator + " ";
		rphbg = new TextBlock();
		rphbg.HorizontalAlignment = HorizontalAlignment.Left;
		rphbg.Margin = new Thickness(LabelMargin, 0, 0, 0);
		rphbg.VerticalAlignment = VerticalAlignment.Center;
		Grid.SetRow(rphbg, min_prn_row);
		Grid.SetColumn(rphbg, 1);
		cdde = new Run();
		cdde.FontFamily = Fonts.SymbolFamily;
		cdde.FontSize = CellFontSize;
		cdde.Text = ": ";
		cdde.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
		rphbg.Inlines.Add(cdde);
		cdde = new Run();
		cdde.FontFamily = Fonts.ValueFamily;
		cdde.FontSize = SmallFontSize2;
		cdde.FontWeight = FontWeights.Bold;
		cdde.Text = grism;
		cdde.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
		
		rphbg.Inlines.Add(cdde);
		cdde = new Run();
		cdde.FontFamily = Fonts.SymbolFamily;
		// PAVK[5] is printed with its own ToString rather than looked up in a name table, and it
		// uses the symbol font at CellFontSize in bold DegreeColor.
		cdde.Text = PAVK[5].ToString();
		cdde.FontSize = CellFontSize;
		cdde.FontWeight = FontWeights.Bold;
		cdde.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
		rphbg.Inlines.Add(cdde);
		MainGrid.Children.Add(rphbg);

		// Row 3 uses the standard label and value styles, and so do all rows after it.
		MainGrid.RowDefinitions.Add(new RowDefinition());
		min_prn_row++;
		rphbg = new TextBlock();
		// Add Text to Label
		rphbg.FontSize = LabelFontSize;
		rphbg.FontFamily = Fonts.LabelFamily;
		rphbg.FontWeight = GetFontWeight(Fonts.LabelStyle);
		rphbg.FontStyle = GetFontStyle(Fonts.LabelStyle);
		rphbg.HorizontalAlignment = HorizontalAlignment.Left;
		rphbg.Margin = new Thickness(LabelMargin, 0, 0, 0);
		rphbg.VerticalAlignment = VerticalAlignment.Center;
		rphbg.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
		Grid.SetRow(rphbg, min_prn_row);
		Grid.SetColumn(rphbg, 0);
		cdde = new Run();

		cdde.Text = HeaderTexts[4];
		cdde.FontFamily = Fonts.LabelFamily;
		rphbg.Inlines.Add(cdde);
		if (!Collection)
		{
			LNx1 = new Border();

			LNx1.Width = 125 * ScaleX;
			LNx1.Height = 1;
			LNx1.BorderThickness = new Thickness(0, .25, 0, 0);
			LNx1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			LNx1.HorizontalAlignment = HorizontalAlignment.Stretch;
			LNx1.VerticalAlignment = VerticalAlignment.Center;
			LNx1.Margin = new Thickness(3, 0, 1, 0);
			rphbg.Inlines.Add(LNx1);
		}
		
		MainGrid.Children.Add(rphbg);
		// Row 3 value: PlanetNames at PAVK[6], shown alone.
		grism = PlanetNames[(int)PAVK[6]];
		rphbg = new TextBlock();
		rphbg.FontWeight = GetFontWeight(Fonts.ValueStyle);
		rphbg.FontStyle = GetFontStyle(Fonts.ValueStyle);
		rphbg.HorizontalAlignment = HorizontalAlignment.Left;
		rphbg.Margin = new Thickness(LabelMargin, 0, 0, 0);
		rphbg.VerticalAlignment = VerticalAlignment.Center;
		Grid.SetRow(rphbg, min_prn_row);
		Grid.SetColumn(rphbg, 1);
		cdde = new Run();
		cdde.FontFamily = Fonts.SymbolFamily;
		cdde.FontSize = CellFontSize;
		cdde.Text = ": ";
		cdde.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
		rphbg.Inlines.Add(cdde);
		cdde = new Run();
		cdde.FontFamily = Fonts.ValueFamily;
		cdde.FontSize = SmallFontSize2;
		cdde.Text = grism;
		cdde.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
		rphbg.Inlines.Add(cdde);
		MainGrid.Children.Add(rphbg);

		// Row 4 uses the first half of the fifth lAvakhada entry, through HeaderTexts[5].
		MainGrid.RowDefinitions.Add(new RowDefinition());
		min_prn_row++;
		rphbg = new TextBlock();
		// Add Text to Label
		rphbg.FontSize = LabelFontSize;
		rphbg.FontFamily = Fonts.LabelFamily;
		rphbg.FontWeight = GetFontWeight(Fonts.LabelStyle);
		rphbg.FontStyle = GetFontStyle(Fonts.LabelStyle);
		rphbg.HorizontalAlignment = HorizontalAlignment.Left;
		rphbg.Margin = new Thickness(LabelMargin, 0, 0, 0);
		rphbg.VerticalAlignment = VerticalAlignment.Center;
		rphbg.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
		Grid.SetRow(rphbg, min_prn_row);
		Grid.SetColumn(rphbg, 0);
		cdde = new Run();

		cdde.Text = HeaderTexts[5];
		cdde.FontFamily = Fonts.LabelFamily;
		rphbg.Inlines.Add(cdde);
		if (!Collection) { 
			LNx1 = new Border();

			LNx1.Width = 125 * ScaleX;
			LNx1.Height = 1;
			LNx1.BorderThickness = new Thickness(0, .25, 0, 0);
			LNx1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			LNx1.HorizontalAlignment = HorizontalAlignment.Stretch;
			LNx1.VerticalAlignment = VerticalAlignment.Center;
			LNx1.Margin = new Thickness(3, 0, 1, 0);
			rphbg.Inlines.Add(LNx1);
		}
		MainGrid.Children.Add(rphbg);
		// Row 4 value: YogaNames at PAVK[7].
		grism = YogaNames[(int)PAVK[7]];
		rphbg = new TextBlock();
		rphbg.FontWeight = GetFontWeight(Fonts.ValueStyle);
		rphbg.FontStyle = GetFontStyle(Fonts.ValueStyle);
		rphbg.HorizontalAlignment = HorizontalAlignment.Left;
		rphbg.Margin = new Thickness(LabelMargin, 0, 0, 0);
		rphbg.VerticalAlignment = VerticalAlignment.Center;
		Grid.SetRow(rphbg, min_prn_row);
		Grid.SetColumn(rphbg, 1);
		cdde = new Run();
		cdde.FontFamily = Fonts.SymbolFamily;
		cdde.FontSize = CellFontSize;
		cdde.Text = ": ";
		cdde.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
		rphbg.Inlines.Add(cdde);
		cdde = new Run();
		cdde.FontFamily = Fonts.ValueFamily;
		cdde.FontSize = SmallFontSize2;
		cdde.Text = grism;
		cdde.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
		rphbg.Inlines.Add(cdde);
		MainGrid.Children.Add(rphbg);

		// Row 5 uses the second half of that entry, through HeaderTexts[6].
		MainGrid.RowDefinitions.Add(new RowDefinition());
		min_prn_row++;
		rphbg = new TextBlock();
		// Add Text to Label
		rphbg.FontSize = LabelFontSize;
		rphbg.FontFamily = Fonts.LabelFamily;
		rphbg.FontWeight = GetFontWeight(Fonts.LabelStyle);
		rphbg.FontStyle = GetFontStyle(Fonts.LabelStyle);
		rphbg.HorizontalAlignment = HorizontalAlignment.Left;
		rphbg.Margin = new Thickness(LabelMargin, 0, 0, 0);
		rphbg.VerticalAlignment = VerticalAlignment.Center;
		rphbg.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
		Grid.SetRow(rphbg, min_prn_row);
		Grid.SetColumn(rphbg, 0);
		cdde = new Run();

		cdde.Text = HeaderTexts[6];
		cdde.FontFamily = Fonts.LabelFamily;
		rphbg.Inlines.Add(cdde);
		if (!Collection)
		{
			LNx1 = new Border();

			LNx1.Width = 125 * ScaleX;
			LNx1.Height = 1;
			LNx1.BorderThickness = new Thickness(0, .25, 0, 0);
			LNx1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			LNx1.HorizontalAlignment = HorizontalAlignment.Stretch;
			LNx1.VerticalAlignment = VerticalAlignment.Center;
			LNx1.Margin = new Thickness(3, 0, 1, 0);
			rphbg.Inlines.Add(LNx1);
			
		}
		MainGrid.Children.Add(rphbg);
		// Row 5 value: KaranNames at PAVK[8].
		grism = KaranNames[(int)PAVK[8]];
		rphbg = new TextBlock();
		rphbg.FontWeight = GetFontWeight(Fonts.ValueStyle);
		rphbg.FontStyle = GetFontStyle(Fonts.ValueStyle);
		rphbg.HorizontalAlignment = HorizontalAlignment.Left;
		rphbg.Margin = new Thickness(LabelMargin, 0, 0, 0);
		rphbg.VerticalAlignment = VerticalAlignment.Center;
		Grid.SetRow(rphbg, min_prn_row);
		Grid.SetColumn(rphbg, 1);
		cdde = new Run();
		cdde.FontFamily = Fonts.SymbolFamily;
		cdde.FontSize = CellFontSize;
		cdde.Text = ": ";
		cdde.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
		rphbg.Inlines.Add(cdde);
		cdde = new Run();
		cdde.FontFamily = Fonts.ValueFamily;
		cdde.FontSize = SmallFontSize2;
		cdde.Text = grism;
		cdde.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
		rphbg.Inlines.Add(cdde);
		MainGrid.Children.Add(rphbg);

		// Row 6 uses HeaderTexts[7], the first half of the sixth lAvakhada entry.
		MainGrid.RowDefinitions.Add(new RowDefinition());
		min_prn_row++;
		rphbg = new TextBlock();
		// Add Text to Label
		rphbg.FontSize = LabelFontSize;
		rphbg.FontFamily = Fonts.LabelFamily;
		rphbg.FontWeight = GetFontWeight(Fonts.LabelStyle);
		rphbg.FontStyle = GetFontStyle(Fonts.LabelStyle);
		rphbg.HorizontalAlignment = HorizontalAlignment.Left;
		rphbg.Margin = new Thickness(LabelMargin, 0, 0, 0);
		rphbg.VerticalAlignment = VerticalAlignment.Center;
		rphbg.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
		Grid.SetRow(rphbg, min_prn_row);
		Grid.SetColumn(rphbg, 0);
		cdde = new Run();

		cdde.Text = HeaderTexts[7];
		cdde.FontFamily = Fonts.LabelFamily;
		rphbg.Inlines.Add(cdde);
		if (!Collection) { 

			LNx1 = new Border();

			LNx1.Width = 125 * ScaleX;
			LNx1.Height = 1;
			LNx1.BorderThickness = new Thickness(0, .25, 0, 0);
			LNx1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			LNx1.HorizontalAlignment = HorizontalAlignment.Stretch;
			LNx1.VerticalAlignment = VerticalAlignment.Center;
			LNx1.Margin = new Thickness(3, 0, 1, 0);
			rphbg.Inlines.Add(LNx1);
			
		}
		MainGrid.Children.Add(rphbg);
		// Row 6 value: GanNames at PAVK[9].
		grism = GanNames[(int)PAVK[9]];
		rphbg = new TextBlock();
		rphbg.FontWeight = GetFontWeight(Fonts.ValueStyle);
		rphbg.FontStyle = GetFontStyle(Fonts.ValueStyle);
		rphbg.HorizontalAlignment = HorizontalAlignment.Left;
		rphbg.Margin = new Thickness(LabelMargin, 0, 0, 0);
		rphbg.VerticalAlignment = VerticalAlignment.Center;
		Grid.SetRow(rphbg, min_prn_row);
		Grid.SetColumn(rphbg, 1);
		cdde = new Run();
		cdde.FontFamily = Fonts.SymbolFamily;
		cdde.FontSize = CellFontSize;
		cdde.Text = ": ";
		cdde.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
		rphbg.Inlines.Add(cdde);
		cdde = new Run();
		cdde.FontFamily = Fonts.ValueFamily;
		cdde.FontSize = SmallFontSize2;
		cdde.Text = grism;
		cdde.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
		rphbg.Inlines.Add(cdde);
		MainGrid.Children.Add(rphbg);

		// Row 7 uses HeaderTexts[8], the second half of the sixth entry.
		MainGrid.RowDefinitions.Add(new RowDefinition());
		min_prn_row++;
		rphbg = new TextBlock();
		// Add Text to Label
		rphbg.FontSize = LabelFontSize;
		rphbg.FontFamily = Fonts.LabelFamily;
		rphbg.FontWeight = GetFontWeight(Fonts.LabelStyle);
		rphbg.FontStyle = GetFontStyle(Fonts.LabelStyle);
		rphbg.HorizontalAlignment = HorizontalAlignment.Left;
		rphbg.Margin = new Thickness(LabelMargin, 0, 0, 0);
		rphbg.VerticalAlignment = VerticalAlignment.Center;
		rphbg.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
		Grid.SetRow(rphbg, min_prn_row);
		Grid.SetColumn(rphbg, 0);
		cdde = new Run();

		cdde.Text = HeaderTexts[8];
		cdde.FontFamily = Fonts.LabelFamily;
		rphbg.Inlines.Add(cdde);
		if (!Collection) { 

			LNx1 = new Border();

			LNx1.Width = 125 * ScaleX;
			LNx1.Height = 1;
			LNx1.BorderThickness = new Thickness(0, .25, 0, 0);
			LNx1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			LNx1.HorizontalAlignment = HorizontalAlignment.Stretch;
			LNx1.VerticalAlignment = VerticalAlignment.Center;
			LNx1.Margin = new Thickness(3, 0, 1, 0);
			rphbg.Inlines.Add(LNx1);
		}
		MainGrid.Children.Add(rphbg);
		// Row 7 value: YoniNames at PAVK[10].
		grism = YoniNames[(int)PAVK[10]];
		rphbg = new TextBlock();
		rphbg.FontWeight = GetFontWeight(Fonts.ValueStyle);
		rphbg.FontStyle = GetFontStyle(Fonts.ValueStyle);
		rphbg.HorizontalAlignment = HorizontalAlignment.Left;
		rphbg.Margin = new Thickness(LabelMargin, 0, 0, 0);
		rphbg.VerticalAlignment = VerticalAlignment.Center;
		Grid.SetRow(rphbg, min_prn_row);
		Grid.SetColumn(rphbg, 1);
		cdde = new Run();
		cdde.FontFamily = Fonts.SymbolFamily;
		cdde.FontSize = CellFontSize;
		cdde.Text = ": ";
		cdde.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
		rphbg.Inlines.Add(cdde);
		cdde = new Run();
		cdde.FontFamily = Fonts.ValueFamily;
		cdde.FontSize = SmallFontSize2;
		cdde.Text = grism;
		cdde.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
		rphbg.Inlines.Add(cdde);
		MainGrid.Children.Add(rphbg);

		// Row 8 uses HeaderTexts[9].
		MainGrid.RowDefinitions.Add(new RowDefinition());
		min_prn_row++;
		rphbg = new TextBlock();
		// Add Text to Label
		rphbg.FontSize = LabelFontSize;
		rphbg.FontFamily = Fonts.LabelFamily;
		rphbg.FontWeight = GetFontWeight(Fonts.LabelStyle);
		rphbg.FontStyle = GetFontStyle(Fonts.LabelStyle);
		rphbg.HorizontalAlignment = HorizontalAlignment.Left;
		rphbg.Margin = new Thickness(LabelMargin, 0, 0, 0);
		rphbg.VerticalAlignment = VerticalAlignment.Center;
		rphbg.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
		Grid.SetRow(rphbg, min_prn_row);
		Grid.SetColumn(rphbg, 0);
		cdde = new Run();

		cdde.Text = HeaderTexts[9];
		cdde.FontFamily = Fonts.LabelFamily;
		rphbg.Inlines.Add(cdde);
		if (!Collection)
		{
			LNx1 = new Border();

			LNx1.Width = 125 * ScaleX;
			LNx1.Height = 1;
			LNx1.BorderThickness = new Thickness(0, .25, 0, 0);
			LNx1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			LNx1.HorizontalAlignment = HorizontalAlignment.Stretch;
			LNx1.VerticalAlignment = VerticalAlignment.Center;
			LNx1.Margin = new Thickness(3, 0, 1, 0);
			rphbg.Inlines.Add(LNx1);
			
		}
		MainGrid.Children.Add(rphbg);
		// Row 8 value: NadiNames at PAVK[11].
		grism = NadiNames[(int)PAVK[11]];
		rphbg = new TextBlock();
		rphbg.FontWeight = GetFontWeight(Fonts.ValueStyle);
		rphbg.FontStyle = GetFontStyle(Fonts.ValueStyle);
		rphbg.HorizontalAlignment = HorizontalAlignment.Left;
		rphbg.Margin = new Thickness(LabelMargin, 0, 0, 0);
		rphbg.VerticalAlignment = VerticalAlignment.Center;
		Grid.SetRow(rphbg, min_prn_row);
		Grid.SetColumn(rphbg, 1);
		cdde = new Run();
		cdde.FontFamily = Fonts.SymbolFamily;
		cdde.FontSize = CellFontSize;
		cdde.Text = ": ";
		cdde.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
		rphbg.Inlines.Add(cdde);
		cdde = new Run();
		cdde.FontFamily = Fonts.ValueFamily;
		cdde.FontSize = SmallFontSize2;
		cdde.Text = grism;
		cdde.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
		rphbg.Inlines.Add(cdde);
		MainGrid.Children.Add(rphbg);

		// Row 9 uses HeaderTexts[10].
		MainGrid.RowDefinitions.Add(new RowDefinition());
		min_prn_row++;
		rphbg = new TextBlock();
		// Add Text to Label
		rphbg.FontSize = LabelFontSize;
		rphbg.FontFamily = Fonts.LabelFamily;
		rphbg.FontWeight = GetFontWeight(Fonts.LabelStyle);
		rphbg.FontStyle = GetFontStyle(Fonts.LabelStyle);
		rphbg.HorizontalAlignment = HorizontalAlignment.Left;
		rphbg.Margin = new Thickness(LabelMargin, 0, 0, 0);
		rphbg.VerticalAlignment = VerticalAlignment.Center;
		rphbg.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
		Grid.SetRow(rphbg, min_prn_row);
		Grid.SetColumn(rphbg, 0);
		cdde = new Run();

		cdde.Text = HeaderTexts[10];
		cdde.FontFamily = Fonts.LabelFamily;
		rphbg.Inlines.Add(cdde);
		if (!Collection) { 

			LNx1 = new Border();

			LNx1.Width = 125 * ScaleX;
			LNx1.Height = 1;
			LNx1.BorderThickness = new Thickness(0, .25, 0, 0);
			LNx1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			LNx1.HorizontalAlignment = HorizontalAlignment.Stretch;
			LNx1.VerticalAlignment = VerticalAlignment.Center;
			LNx1.Margin = new Thickness(3, 0, 1, 0);
			rphbg.Inlines.Add(LNx1);
		}
		MainGrid.Children.Add(rphbg);
		// Row 9 value: PlanetNames3 at PAVK[12]. This is a different table from the PlanetNames
		// used in rows 0, 1 and 3.
		grism = PlanetNames3[(int)PAVK[12]];
		rphbg = new TextBlock();
		rphbg.FontWeight = GetFontWeight(Fonts.ValueStyle);
		rphbg.FontStyle = GetFontStyle(Fonts.ValueStyle);
		rphbg.HorizontalAlignment = HorizontalAlignment.Left;
		rphbg.Margin = new Thickness(LabelMargin, 0, 0, 0);
		rphbg.VerticalAlignment = VerticalAlignment.Center;
		Grid.SetRow(rphbg, min_prn_row);
		Grid.SetColumn(rphbg, 1);
		cdde = new Run();
		cdde.FontFamily = Fonts.SymbolFamily;
		cdde.FontSize = CellFontSize;
		cdde.Text = ": ";
		cdde.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
		rphbg.Inlines.Add(cdde);
		cdde = new Run();
		cdde.FontFamily = Fonts.ValueFamily;
		cdde.FontSize = SmallFontSize2;
		cdde.Text = grism;
		cdde.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
		rphbg.Inlines.Add(cdde);
		MainGrid.Children.Add(rphbg);

		// Row 10 uses HeaderTexts[11].
		MainGrid.RowDefinitions.Add(new RowDefinition());
		min_prn_row++;
		rphbg = new TextBlock();
		// Add Text to Label
		rphbg.FontSize = LabelFontSize;
		rphbg.FontFamily = Fonts.LabelFamily;
		rphbg.FontWeight = GetFontWeight(Fonts.LabelStyle);
		rphbg.FontStyle = GetFontStyle(Fonts.LabelStyle);
		rphbg.HorizontalAlignment = HorizontalAlignment.Left;
		rphbg.Margin = new Thickness(LabelMargin, 0, 0, 0);
		rphbg.VerticalAlignment = VerticalAlignment.Center;
		rphbg.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
		Grid.SetRow(rphbg, min_prn_row);
		Grid.SetColumn(rphbg, 0);
		cdde = new Run();

		cdde.Text = HeaderTexts[11];
		cdde.FontFamily = Fonts.LabelFamily;
		rphbg.Inlines.Add(cdde);
		if (!Collection) { 

			LNx1 = new Border();

			LNx1.Width = 125 * ScaleX;
			LNx1.Height = 1;
			LNx1.BorderThickness = new Thickness(0, .25, 0, 0);
			LNx1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			LNx1.HorizontalAlignment = HorizontalAlignment.Stretch;
			LNx1.VerticalAlignment = VerticalAlignment.Center;
			LNx1.Margin = new Thickness(3, 0, 1, 0);
			rphbg.Inlines.Add(LNx1);
		}
		MainGrid.Children.Add(rphbg);
		// Row 10 value: SignNames2 at PAVK[13]. This is a separate table from the SignNames used
		// in rows 0, 1 and 16.
		grism = SignNames2[(int)PAVK[13]];
		rphbg = new TextBlock();
		rphbg.FontWeight = GetFontWeight(Fonts.ValueStyle);
		rphbg.FontStyle = GetFontStyle(Fonts.ValueStyle);
		rphbg.HorizontalAlignment = HorizontalAlignment.Left;
		rphbg.Margin = new Thickness(LabelMargin, 0, 0, 0);
		rphbg.VerticalAlignment = VerticalAlignment.Center;
		Grid.SetRow(rphbg, min_prn_row);
		Grid.SetColumn(rphbg, 1);
		cdde = new Run();
		cdde.FontFamily = Fonts.SymbolFamily;
		cdde.FontSize = CellFontSize;
		cdde.Text = ": ";
		cdde.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
		rphbg.Inlines.Add(cdde);
		cdde = new Run();
		cdde.FontFamily = Fonts.ValueFamily;
		cdde.FontSize = SmallFontSize2;
		cdde.Text = grism;
		cdde.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
		rphbg.Inlines.Add(cdde);
		
		MainGrid.Children.Add(rphbg);

		// Row 11 uses HeaderTexts[12].
		MainGrid.RowDefinitions.Add(new RowDefinition());
		min_prn_row++;
		rphbg = new TextBlock();
		// Add Text to Label
		rphbg.FontSize = LabelFontSize;
		rphbg.FontFamily = Fonts.LabelFamily;
		rphbg.FontWeight = GetFontWeight(Fonts.LabelStyle);
		rphbg.FontStyle = GetFontStyle(Fonts.LabelStyle);
		rphbg.HorizontalAlignment = HorizontalAlignment.Left;
		rphbg.Margin = new Thickness(LabelMargin, 0, 0, 0);
		rphbg.VerticalAlignment = VerticalAlignment.Center;
		rphbg.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
		Grid.SetRow(rphbg, min_prn_row);
		Grid.SetColumn(rphbg, 0);
		cdde = new Run();

		cdde.Text = HeaderTexts[12];
		cdde.FontFamily = Fonts.LabelFamily;
		rphbg.Inlines.Add(cdde);
		if (!Collection) { 

			LNx1 = new Border();

			LNx1.Width = 125 * ScaleX;
			LNx1.Height = 1;
			LNx1.BorderThickness = new Thickness(0, .25, 0, 0);
			LNx1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			LNx1.HorizontalAlignment = HorizontalAlignment.Stretch;
			LNx1.VerticalAlignment = VerticalAlignment.Center;
			LNx1.Margin = new Thickness(3, 0, 1, 0);
			rphbg.Inlines.Add(LNx1);
			
		}
		MainGrid.Children.Add(rphbg);
		// Row 11 value: VargaNames at PAVK[14].
		grism = VargaNames[(int)PAVK[14]];
		rphbg = new TextBlock();
		rphbg.FontWeight = GetFontWeight(Fonts.ValueStyle);
		rphbg.FontStyle = GetFontStyle(Fonts.ValueStyle);
		rphbg.HorizontalAlignment = HorizontalAlignment.Left;
		rphbg.Margin = new Thickness(LabelMargin, 0, 0, 0);
		rphbg.VerticalAlignment = VerticalAlignment.Center;
		Grid.SetRow(rphbg, min_prn_row);
		Grid.SetColumn(rphbg, 1);
		cdde = new Run();
		cdde.FontFamily = Fonts.SymbolFamily;
		cdde.FontSize = CellFontSize;
		cdde.Text = ": ";
		cdde.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
		rphbg.Inlines.Add(cdde);
		cdde = new Run();
		cdde.FontFamily = Fonts.ValueFamily;
		cdde.FontSize = SmallFontSize2;
		cdde.Text = grism;
		cdde.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
		rphbg.Inlines.Add(cdde);
		MainGrid.Children.Add(rphbg);

		// Row 12 uses HeaderTexts[13].
		MainGrid.RowDefinitions.Add(new RowDefinition());
		min_prn_row++;
		rphbg = new TextBlock();
		// Add Text to Label
		rphbg.FontSize = LabelFontSize;
		rphbg.FontFamily = Fonts.LabelFamily;
		rphbg.FontWeight = GetFontWeight(Fonts.LabelStyle);
		rphbg.FontStyle = GetFontStyle(Fonts.LabelStyle);
		rphbg.HorizontalAlignment = HorizontalAlignment.Left;
		rphbg.Margin = new Thickness(LabelMargin, 0, 0, 0);
		rphbg.VerticalAlignment = VerticalAlignment.Center;
		rphbg.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
		Grid.SetRow(rphbg, min_prn_row);
		Grid.SetColumn(rphbg, 0);
		cdde = new Run();

		cdde.Text = HeaderTexts[13];
		cdde.FontFamily = Fonts.LabelFamily;
		rphbg.Inlines.Add(cdde);
		if (!Collection)
		{
			LNx1 = new Border();

			LNx1.Width = 125 * ScaleX;
			LNx1.Height = 1;
			LNx1.BorderThickness = new Thickness(0, .25, 0, 0);
			LNx1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			LNx1.HorizontalAlignment = HorizontalAlignment.Stretch;
			LNx1.VerticalAlignment = VerticalAlignment.Center;
			LNx1.Margin = new Thickness(3, 0, 1, 0);
			rphbg.Inlines.Add(LNx1);
			
		}
		MainGrid.Children.Add(rphbg);
		// Row 12 value: YunjaNames at PAVK[15].
		grism = YunjaNames[(int)PAVK[15]];
		rphbg = new TextBlock();
		rphbg.FontWeight = GetFontWeight(Fonts.ValueStyle);
		rphbg.FontStyle = GetFontStyle(Fonts.ValueStyle);
		rphbg.HorizontalAlignment = HorizontalAlignment.Left;
		rphbg.Margin = new Thickness(LabelMargin, 0, 0, 0);
		rphbg.VerticalAlignment = VerticalAlignment.Center;
		Grid.SetRow(rphbg, min_prn_row);
		Grid.SetColumn(rphbg, 1);
		cdde = new Run();
		cdde.FontFamily = Fonts.SymbolFamily;
		cdde.FontSize = CellFontSize;
		cdde.Text = ": ";
		cdde.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
		rphbg.Inlines.Add(cdde);
		cdde = new Run();
		cdde.FontFamily = Fonts.ValueFamily;
		cdde.FontSize = SmallFontSize2;
		cdde.Text = grism;
		cdde.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
		rphbg.Inlines.Add(cdde);
		
		MainGrid.Children.Add(rphbg);

		// Row 13 uses HeaderTexts[14], the last of the split labels.
		MainGrid.RowDefinitions.Add(new RowDefinition());
		min_prn_row++;
		rphbg = new TextBlock();
		// Add Text to Label
		rphbg.FontSize = LabelFontSize;
		rphbg.FontFamily = Fonts.LabelFamily;
		rphbg.FontWeight = GetFontWeight(Fonts.LabelStyle);
		rphbg.FontStyle = GetFontStyle(Fonts.LabelStyle);
		rphbg.HorizontalAlignment = HorizontalAlignment.Left;
		rphbg.Margin = new Thickness(LabelMargin, 0, 0, 0);
		rphbg.VerticalAlignment = VerticalAlignment.Center;
		rphbg.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
		Grid.SetRow(rphbg, min_prn_row);
		Grid.SetColumn(rphbg, 0);
		cdde = new Run();

		cdde.Text = HeaderTexts[14];
		cdde.FontFamily = Fonts.LabelFamily;
		rphbg.Inlines.Add(cdde);
		if (!Collection) { 

			LNx1 = new Border();

			LNx1.Width = 125 * ScaleX;
			LNx1.Height = 1;
			LNx1.BorderThickness = new Thickness(0, .25, 0, 0);
			LNx1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			LNx1.HorizontalAlignment = HorizontalAlignment.Stretch;
			LNx1.VerticalAlignment = VerticalAlignment.Center;
			LNx1.Margin = new Thickness(3, 0, 1, 0);
			rphbg.Inlines.Add(LNx1);
		}
		MainGrid.Children.Add(rphbg);
		// Row 13 value: HansakNames at PAVK[16].
		grism = HansakNames[(int)PAVK[16]];
		rphbg = new TextBlock();
		rphbg.FontWeight = GetFontWeight(Fonts.ValueStyle);
		rphbg.FontStyle = GetFontStyle(Fonts.ValueStyle);
		rphbg.HorizontalAlignment = HorizontalAlignment.Left;
		rphbg.Margin = new Thickness(LabelMargin, 0, 0, 0);
		rphbg.VerticalAlignment = VerticalAlignment.Center;
		Grid.SetRow(rphbg, min_prn_row);
		Grid.SetColumn(rphbg, 1);
		cdde = new Run();
		cdde.FontFamily = Fonts.SymbolFamily;
		cdde.FontSize = CellFontSize;
		cdde.Text = ": ";
		cdde.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
		rphbg.Inlines.Add(cdde);
		cdde = new Run();
		cdde.FontFamily = Fonts.ValueFamily;
		cdde.FontSize = SmallFontSize2;
		cdde.Text = grism;
		cdde.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
		rphbg.Inlines.Add(cdde);
		MainGrid.Children.Add(rphbg);

		// Row 14 uses HeaderTexts[15], which comes from lAvakhada entry 9 without splitting.
		MainGrid.RowDefinitions.Add(new RowDefinition());
		min_prn_row++;
		rphbg = new TextBlock();
		// Add Text to Label
		rphbg.FontSize = LabelFontSize;
		rphbg.FontFamily = Fonts.LabelFamily;
		rphbg.FontWeight = GetFontWeight(Fonts.LabelStyle);
		rphbg.FontStyle = GetFontStyle(Fonts.LabelStyle);
		rphbg.HorizontalAlignment = HorizontalAlignment.Left;
		rphbg.Margin = new Thickness(LabelMargin, 0, 0, 0);
		rphbg.VerticalAlignment = VerticalAlignment.Center;
		rphbg.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
		Grid.SetRow(rphbg, min_prn_row);
		Grid.SetColumn(rphbg, 0);
		cdde = new Run();

		cdde.Text = HeaderTexts[15];
		cdde.FontFamily = Fonts.LabelFamily;
		rphbg.Inlines.Add(cdde);
		if (!Collection) { 

			LNx1 = new Border();

			LNx1.Width = 125 * ScaleX;
			LNx1.Height = 1;
			LNx1.BorderThickness = new Thickness(0, .25, 0, 0);
			LNx1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			LNx1.HorizontalAlignment = HorizontalAlignment.Stretch;
			LNx1.VerticalAlignment = VerticalAlignment.Center;
			LNx1.Margin = new Thickness(3, 0, 1, 0);
			rphbg.Inlines.Add(LNx1);
		}
		MainGrid.Children.Add(rphbg);
		// Both tables are read at the same PAVK[17] index. Sex equal to 0 selects
		// AlphabetNamesMale, and any other value selects AlphabetNamesFemale. Separator is joined
		// here without the surrounding spaces used in other rows.
		if (GlobalFunction.ActiveSet.Sex == 0)
		{
			grism = AlphabetNames[(int)PAVK[17]] + Separator + AlphabetNamesMale[(int)PAVK[17]];
		}
		else
		{
			grism = AlphabetNames[(int)PAVK[17]] + Separator + AlphabetNamesFemale[(int)PAVK[17]];
		}
		rphbg = new TextBlock();
		rphbg.FontWeight = GetFontWeight(Fonts.ValueStyle);
		rphbg.FontStyle = GetFontStyle(Fonts.ValueStyle);
		rphbg.HorizontalAlignment = HorizontalAlignment.Left;
		rphbg.Margin = new Thickness(LabelMargin, 0, 0, 0);
		rphbg.VerticalAlignment = VerticalAlignment.Center;
		Grid.SetRow(rphbg, min_prn_row);
		Grid.SetColumn(rphbg, 1);
		cdde = new Run();
		cdde.FontFamily = Fonts.SymbolFamily;
		cdde.FontSize = CellFontSize;
		cdde.Text = ": ";
		cdde.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
		rphbg.Inlines.Add(cdde);
		cdde = new Run();
		cdde.FontFamily = Fonts.ValueFamily;
		cdde.FontSize = SmallFontSize2;
		cdde.Text = grism;
		cdde.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
		rphbg.Inlines.Add(cdde);
		MainGrid.Children.Add(rphbg);

		// Row 15 uses HeaderTexts[16].
		MainGrid.RowDefinitions.Add(new RowDefinition());
		min_prn_row++;
		rphbg = new TextBlock();
		// Add Text to Label
		rphbg.FontSize = LabelFontSize;
		rphbg.FontFamily = Fonts.LabelFamily;
		rphbg.FontWeight = GetFontWeight(Fonts.LabelStyle);
		rphbg.FontStyle = GetFontStyle(Fonts.LabelStyle);
		rphbg.HorizontalAlignment = HorizontalAlignment.Left;
		rphbg.Margin = new Thickness(LabelMargin, 0, 0, 0);
		rphbg.VerticalAlignment = VerticalAlignment.Center;
		rphbg.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
		Grid.SetRow(rphbg, min_prn_row);
		Grid.SetColumn(rphbg, 0);
		cdde = new Run();

		cdde.Text = HeaderTexts[16];
		cdde.FontFamily = Fonts.LabelFamily;
		rphbg.Inlines.Add(cdde);
		if (!Collection) { 

			LNx1 = new Border();

			LNx1.Width = 125 * ScaleX;
			LNx1.Height = 1;
			LNx1.BorderThickness = new Thickness(0, .25, 0, 0);
			LNx1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			LNx1.HorizontalAlignment = HorizontalAlignment.Stretch;
			LNx1.VerticalAlignment = VerticalAlignment.Center;
			LNx1.Margin = new Thickness(3, 0, 1, 0);
			rphbg.Inlines.Add(LNx1);
		}
		MainGrid.Children.Add(rphbg);
		// Row 15 value: two entries from the same PayaNames table, at PAVK[18] and PAVK[19],
		// joined like row 0.
		grism = PayaNames[(int)PAVK[18]] + " " + Separator + " " + PayaNames[(int)PAVK[19]];
		rphbg = new TextBlock();
		rphbg.FontWeight = GetFontWeight(Fonts.ValueStyle);
		rphbg.FontStyle = GetFontStyle(Fonts.ValueStyle);
		rphbg.HorizontalAlignment = HorizontalAlignment.Left;
		rphbg.Margin = new Thickness(LabelMargin, 0, 0, 0);
		rphbg.VerticalAlignment = VerticalAlignment.Center;
		Grid.SetRow(rphbg, min_prn_row);
		Grid.SetColumn(rphbg, 1);
		cdde = new Run();
		cdde.FontFamily = Fonts.SymbolFamily;
		cdde.FontSize = CellFontSize;
		cdde.Text = ": ";
		cdde.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
		rphbg.Inlines.Add(cdde);
		cdde = new Run();
		cdde.FontFamily = Fonts.ValueFamily;
		cdde.FontSize = SmallFontSize2;
		cdde.Text = grism;
		cdde.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
		rphbg.Inlines.Add(cdde);
		MainGrid.Children.Add(rphbg);

		// Row 16 is the last row and uses HeaderTexts[17]. After it the counter stands at 16.
		MainGrid.RowDefinitions.Add(new RowDefinition());
		min_prn_row++;
		rphbg = new TextBlock();
		// Add Text to Label
		rphbg.FontSize = LabelFontSize;
		rphbg.FontFamily = Fonts.LabelFamily;
		rphbg.FontWeight = GetFontWeight(Fonts.LabelStyle);
		rphbg.FontStyle = GetFontStyle(Fonts.LabelStyle);
		rphbg.HorizontalAlignment = HorizontalAlignment.Left;
		rphbg.Margin = new Thickness(LabelMargin, 0, 0, 0);
		rphbg.VerticalAlignment = VerticalAlignment.Center;
		rphbg.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
		Grid.SetRow(rphbg, min_prn_row);
		Grid.SetColumn(rphbg, 0);
		cdde = new Run();

		cdde.Text = HeaderTexts[17];
		cdde.FontFamily = Fonts.LabelFamily;
		rphbg.Inlines.Add(cdde);
		if (!Collection) { 

			LNx1 = new Border();

			LNx1.Width = 125 * ScaleX;
			LNx1.Height = 1;
			LNx1.BorderThickness = new Thickness(0, .25, 0, 0);
			LNx1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
			LNx1.HorizontalAlignment = HorizontalAlignment.Stretch;
			LNx1.VerticalAlignment = VerticalAlignment.Center;
			LNx1.Margin = new Thickness(3, 0, 1, 0);
			rphbg.Inlines.Add(LNx1);
			
		}
		MainGrid.Children.Add(rphbg);
		// Row 16 value: SignNames at PAVK[20], the highest PAVK index read.
		grism = SignNames[(int)PAVK[20]];
		rphbg = new TextBlock();
		rphbg.FontWeight = GetFontWeight(Fonts.ValueStyle);
		rphbg.FontStyle = GetFontStyle(Fonts.ValueStyle);
		rphbg.HorizontalAlignment = HorizontalAlignment.Left;
		rphbg.Margin = new Thickness(LabelMargin, 0, 0, 0);
		rphbg.VerticalAlignment = VerticalAlignment.Center;
		Grid.SetRow(rphbg, min_prn_row);
		Grid.SetColumn(rphbg, 1);
		cdde = new Run();
		cdde.FontFamily = Fonts.SymbolFamily;
		cdde.FontSize = CellFontSize;
		cdde.Text = ": ";
		cdde.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
		rphbg.Inlines.Add(cdde);
		cdde = new Run();
		cdde.FontFamily = Fonts.ValueFamily;
		cdde.FontSize = SmallFontSize2;
		cdde.Text = grism;
		cdde.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
		rphbg.Inlines.Add(cdde);
		MainGrid.Children.Add(rphbg);
		// A fresh Border wraps the whole grid. Without Collection it has no thickness set and only
		// acts as a plain container.
		LNx1 = new Border();
		// In Collection mode the leaders were skipped, and this 1-wide frame in BorderColor with
		// BorderRadius corners outlines the table instead.
		if (Collection)
		{
			LNx1.BorderThickness = new Thickness(1, 1, 1, 1);
			LNx1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
			LNx1.CornerRadius = new CornerRadius(BorderRadius);
		}
		// let is 1, so the two rule helpers receive 1 and 2 as the arguments derived from it.
		var let = 1;
		// The arguments are 0, a row count of 17 (the last row index plus one) and 1.
		AddVerticalRules(ref MainGrid, 0, min_prn_row + 1, let);
		// The arguments are 0, 2 and the last row index, 16.
		AddRangeRowRules(ref MainGrid, 0, let + 1, min_prn_row);
		// MainGrid was passed by ref to the rule helpers, so the grid is parented only after those
		// calls, picking up whatever MainGrid refers to by then.
		LNx1.Child = MainGrid;
		// Nesting order is Page, StackGrid, Viewbox, Border, MainGrid. The Viewbox scales the
		// border and grid together.
		VbStack.Child = LNx1;
		StackGrid.Children.Add(VbStack);
		// Adding to Page is the only step that makes the built table visible. Nothing removes an
		// earlier copy first.
		Page.Children.Add(StackGrid);
    }

	}
}
