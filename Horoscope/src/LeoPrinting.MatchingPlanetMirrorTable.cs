/*
 * Builds a page section that shows two charts' planet data side by side in a mirrored 19-column
 * table. The first chart's data comes from a call to Teva.CallPlanetDegreeCalc made while
 * GlobalFunction.ActiveSet points at MaleSet, and the second from a call made while it points at
 * FemaleSet. Retrograde, combust and nakshatra-lord values are read directly from those two sets.
 * The table is a Grid with a two-row title, one header row and twelve planet rows: planet names
 * sit in the centre column, male data to its left and female data to its right. The grid may be
 * wrapped in a ruled Border, is then scaled by a Viewbox into a sized host Grid, and is appended
 * to Page.
 */
using DallaRa;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Horoscope
{
	/// <summary>
	/// Interaction logic for LeoPrinting.xaml
	/// </summary>
	public sealed partial class LeoPrinting : UserControl
    {
		/// <summary>
		/// TopLeft and BottomLeft are scaled into the host's left and top margins, while TopRight
		/// and BottomRight are used as its right and bottom margins. iWidth and iHeight feed
		/// ComputeScale and, multiplied by WidthScale and HeightScale, set the host and table
		/// sizes. Nothing is returned, and each call adds one more grid to Page.
		/// </summary>
		private void BuildChartPage(double TopLeft, double TopRight, double BottomLeft, double BottomRight, double iWidth, double iHeight)
		{
			// Receives the formatted degree text for both the male and the female cell. Each value
			// is formatted just before its cell is built, and because strings are immutable,
			// assigning a value to a cell's Text is not affected by the later overwrite.
			string StrPlntDeg = string.Empty;

			double LTP = TopLeft;
			double RTP = TopRight;
			double LBP = BottomLeft;

			// BaseOffset is reset and ComputeScale runs before ScaleHorizontal, ScaleVertical and
			// the reads of ScaleX and ScaleY below. This way those calls and reads come after
			// scaling for this width and height.
			BaseOffset = 0;
			ComputeScale(iWidth, iHeight);
			double iLeft = ScaleHorizontal(LTP);
			double iTop = ScaleVertical(LBP);
			// The smaller of the two scale factors drives the font sizes. For example, with ScaleX
			// 1.2 and ScaleY 0.9, OpSize is 0.9. If BaseSize + Padding were 11, SmallFontSize2 would
			// be (int)9.9 = 9, since the cast truncates.
			double OpSize = ScaleX > ScaleY ? ScaleY : ScaleX;
			SmallFontSize2 = (int)((BaseSize + Padding) * OpSize);
			CellFontSize = (int)((ValueBaseSize + Padding) * OpSize);
			CalculationHelpers degFormatter = new CalculationHelpers();
			int _D = 12;
			GlobalFunction.gPackageType = _D;
			// MrfgD, McfgD, MngD, MnpgD and MNlrD are filled by the first calculation call. FrfgD,
			// FcfgD, FngD, FnpgD and FNlrD are filled by the second. The row loop reads indexes 0
			// to 11 of each, so each of these arrays needs at least 12 entries.
			double[] MrfgD = null;
			double[] FrfgD = null;
			byte[] McfgD = null;
			byte[] FcfgD = null;
			byte[] MngD = null;
			byte[] FngD = null;
			byte[] MnlgD = null;
			byte[] MNlrD = null;
			byte[] FNlrD = null;
			int[] MnpgD = null;
			int[] FnpgD = null;
			DallaRa.Teva mtv = new DallaRa.Teva();
			// ActiveSet is the only thing that differs between the two calls, which take no chart
			// argument. Which chart fills which arrays therefore follows from this set, call,
			// clear order.
			GlobalFunction.ActiveSet = null;
			GlobalFunction.ActiveSet = GlobalFunction.MaleSet;
			mtv.CallPlanetDegreeCalc(out MrfgD, out McfgD, out MngD, out MnlgD, out MnpgD, out MNlrD);
			GlobalFunction.ActiveSet = null;
			GlobalFunction.ActiveSet = GlobalFunction.FemaleSet;
			mtv.CallPlanetDegreeCalc(out FrfgD, out FcfgD, out FngD, out MnlgD, out FnpgD, out FNlrD);
			GlobalFunction.ActiveSet = null;
			// Holds the whole table: 19 fixed columns, with rows added one at a time as content is
			// placed.
			Grid HeaderInfoGrid = new Grid();
			TextBlock myTextBlock;
			// Index of the last row added. It starts at -1, so the first RowDefinition added
			// brings it to 0.
			int _MU = -1;
			string v = GlobalState.SegmentSeparator;
			// SpcW is concatenated with no separator after it, so it joins the next label's
			// segment rather than forming a column of its own. The Trim in the header loop removes
			// it again.
			string SpcW = "  ";
			// Header labels in column order, joined by SegmentSeparator. The list reads the same
			// from both ends around tPlanetDegree[0] in the middle, so each female column shares
			// its heading with its male mirror. For example, columns 0 and 18 both use
			// tPlanetSub[5], columns 3 and 15 both use PrnPlanetDegStr[1], and columns 5 and 13
			// both use tPlanetDegree[4].
			string[] Akp = new string[]
			{ GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetSub"), ref LanguageResources)[5], v, GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetSub"), ref LanguageResources)[4], v, GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TevaCommonStr"), ref LanguageResources)[11], v, GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[1], v, GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[5], v, SpcW, GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[4], v, GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[0], v, GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[2], v, GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[1], v, GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[0], v, GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[1], v, GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[2], v, GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[0], v, SpcW, GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[4], v, GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[5], v, GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[1], v, GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TevaCommonStr"), ref LanguageResources)[11], v, GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetSub"), ref LanguageResources)[4], v, GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetSub"), ref LanguageResources)[5] };
			// The expanded result is kept in the Latitudes field. The header loop places entry MX
			// in column MX, so this array's order is the header row's order.
			Latitudes = GlobalState.ExpandTemplateSegments(string.Concat(Akp), ref LanguageResources);
			StackPanel SPanel = new StackPanel();
			SPanel.Orientation = Orientation.Vertical;
			// The host placed on Page: a single cell that holds the Viewbox.
			Grid Gride = new Grid();
			Gride.RowDefinitions.Add(new RowDefinition());
			Gride.ColumnDefinitions.Add(new ColumnDefinition());
			Viewbox VWB = new Viewbox();
			// Only the left and top offsets go through ScaleHorizontal/Y. TopRight and BottomRight
			// are used as passed.
			Gride.Margin = new Thickness(iLeft, iTop, RTP, BottomRight);
			// Host and table both get the size iWidth × WidthScale by iHeight × HeightScale. The
			// column widths below do not use this size; they come from ScaleX only.
			Gride.Width = iWidth * WidthScale;
			Gride.Height = iHeight * HeightScale;
			Gride.HorizontalAlignment = HorizontalAlignment.Left;
			Grid.SetRow(VWB, 0);
			Grid.SetColumn(VWB, 0);
			// Stretch.Fill scales width and height separately, so the table fills the host exactly
			// and its aspect ratio is not kept.
			VWB.Stretch = Stretch.Fill;
			VWB.HorizontalAlignment = HorizontalAlignment.Left;
			VWB.VerticalAlignment = VerticalAlignment.Top;
			HeaderInfoGrid.VerticalAlignment = VerticalAlignment.Top;
			HeaderInfoGrid.Width = iWidth * WidthScale;
			HeaderInfoGrid.Height = iHeight * HeightScale;
			// The widths are mirrored around the 40-unit centre column. The total is 2 × 280 + 40
			// = 600 × ScaleX.
			HeaderInfoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30d * ScaleX) });
			HeaderInfoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30d * ScaleX) });
			HeaderInfoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30d * ScaleX) });
			HeaderInfoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(31d * ScaleX) });
			HeaderInfoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40d * ScaleX) });
			HeaderInfoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60d * ScaleX) });
			HeaderInfoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(35d * ScaleX) });
			HeaderInfoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(12d * ScaleX) });
			HeaderInfoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(12d * ScaleX) });
			HeaderInfoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40d * ScaleX) });
			HeaderInfoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(12d * ScaleX) });
			HeaderInfoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(12d * ScaleX) });
			HeaderInfoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(35d * ScaleX) });
			HeaderInfoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60d * ScaleX) });
			HeaderInfoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40d * ScaleX) });
			HeaderInfoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(31d * ScaleX) });
			HeaderInfoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30d * ScaleX) });
			HeaderInfoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30d * ScaleX) });
			HeaderInfoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30d * ScaleX) });
			// Rows 0 and 1 are added first, and the title below spans both. After these two adds,
			// _MU is 1.
			HeaderInfoGrid.RowDefinitions.Add(new RowDefinition());
			_MU += 1;
			HeaderInfoGrid.RowDefinitions.Add(new RowDefinition());
			_MU += 1;
			myTextBlock = new TextBlock();
			// TitleFontSize2 is not recomputed in this method, unlike SmallFontSize2 and
			// CellFontSize, so the title uses whatever value the control already holds.
			myTextBlock.FontSize = TitleFontSize2;
			myTextBlock.FontFamily = Fonts.TextFamily11;
			myTextBlock.FontWeight = FontWeights.Bold;
			myTextBlock.HorizontalAlignment = HorizontalAlignment.Center;
			myTextBlock.VerticalAlignment = VerticalAlignment.Center;
			myTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			Grid.SetRow(myTextBlock, 0);
			Grid.SetColumn(myTextBlock, 0);
			// Spanning all 19 columns and rows 0 to 1 centres the title across the full table
			// width.
			Grid.SetColumnSpan(myTextBlock, 19);
			Grid.SetRowSpan(myTextBlock, 2);
			myTextBlock.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMatchingHeader"), ref LanguageResources)[2];
			HeaderInfoGrid.Children.Add(myTextBlock);
			// Row 2 is the header row. _MU becomes 2 here and stays there through the header loop,
			// which adds no rows.
			HeaderInfoGrid.RowDefinitions.Add(new RowDefinition());
			_MU += 1;
			// Places one bold label per column in row 2. Latitudes should not have more than 19
			// entries, because WPF places any larger column index into the last column, where it
			// would overlap column 18.
			for (int MX = 0; MX < Latitudes.Length; MX++)
			{
				myTextBlock = new TextBlock();
				myTextBlock.FontSize = SmallFontSize2;
				myTextBlock.FontFamily = Fonts.TextFamily11;
				myTextBlock.FontWeight = FontWeights.Bold;
				Grid.SetRow(myTextBlock, _MU);
				Grid.SetColumn(myTextBlock, MX);
				myTextBlock.HorizontalAlignment = HorizontalAlignment.Center;
				myTextBlock.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
				myTextBlock.VerticalAlignment = VerticalAlignment.Center;
				myTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				myTextBlock.Text = Latitudes[MX].Trim();
				HeaderInfoGrid.Children.Add(myTextBlock);
			}
			// One row per planet index from 0 to 11. Each pass adds a row, moves _MU to it and
			// fills all 19 cells. For example, MX = 0 fills row 3 and MX = 11 fills row 14, so
			// after the loop _MU is 14 and the grid has rows 0 to 14.
			for (int MX = 0; MX < 12; MX++)
			{
				HeaderInfoGrid.RowDefinitions.Add(new RowDefinition());
				_MU += 1;
				myTextBlock = new TextBlock();
				myTextBlock.FontSize = SmallFontSize2;
				myTextBlock.FontFamily = Fonts.TextFamily11;
				Grid.SetRow(myTextBlock, _MU);
				// Male cells run from column 8 outward to column 0. They are right-aligned with
				// BorderPadRight so their text sits toward the centre, and the female cells in
				// columns 10 to 18 mirror this with left alignment and BorderPadLeft.
				Grid.SetColumn(myTextBlock, 8);
				myTextBlock.HorizontalAlignment = HorizontalAlignment.Right;
				myTextBlock.Margin = new Thickness(0, 0, BorderPadRight, 0);
				myTextBlock.VerticalAlignment = VerticalAlignment.Center;
				myTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				// The Retro and Combust values are used as indexes into RetroNames and CombustNames. Each value
				// has to fall within those arrays' bounds.
				myTextBlock.Text = RetroNames[GlobalFunction.MaleSet.Retro[MX]];

				HeaderInfoGrid.Children.Add(myTextBlock);
				myTextBlock = new TextBlock();
				myTextBlock.FontSize = SmallFontSize2;
				myTextBlock.FontFamily = Fonts.TextFamily11;
				Grid.SetRow(myTextBlock, _MU);
				Grid.SetColumn(myTextBlock, 7);
				myTextBlock.HorizontalAlignment = HorizontalAlignment.Right;
				myTextBlock.Margin = new Thickness(0, 0, BorderPadRight, 0);
				myTextBlock.VerticalAlignment = VerticalAlignment.Center;
				myTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				myTextBlock.Text = CombustNames[GlobalFunction.MaleSet.Combust[MX]];

				HeaderInfoGrid.Children.Add(myTextBlock);
				myTextBlock = new TextBlock();
				myTextBlock.FontSize = SmallFontSize2;
				myTextBlock.FontFamily = Fonts.TextFamily11;
				Grid.SetRow(myTextBlock, _MU);
				Grid.SetColumn(myTextBlock, 6);
				myTextBlock.HorizontalAlignment = HorizontalAlignment.Right;
				myTextBlock.Margin = new Thickness(0, 0, BorderPadRight, 0);
				myTextBlock.VerticalAlignment = VerticalAlignment.Center;
				myTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				// Each byte or int value used as an index into a name table must fall within that
				// table. An out-of-range value throws, and the page section is not added.
				myTextBlock.Text = SignNames[McfgD[MX]];

				HeaderInfoGrid.Children.Add(myTextBlock);
				// Formats this planet's male degree value for column 5, which uses the cell font.
				degFormatter.FormatHourMinuteSecondRound(MrfgD[MX], out StrPlntDeg);
				myTextBlock = new TextBlock();
				// Numeric cells (degree, MnpgD and the nakshatra number) use CellFontSize with
				// TextFamily25. Name cells use SmallFontSize2 with TextFamily11.
				myTextBlock.FontSize = CellFontSize;
				myTextBlock.FontFamily = Fonts.TextFamily25;
				Grid.SetRow(myTextBlock, _MU);
				Grid.SetColumn(myTextBlock, 5);
				myTextBlock.HorizontalAlignment = HorizontalAlignment.Right;
				myTextBlock.Margin = new Thickness(0, 0, BorderPadRight, 0);
				myTextBlock.VerticalAlignment = VerticalAlignment.Center;
				myTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				myTextBlock.Text = StrPlntDeg;
				HeaderInfoGrid.Children.Add(myTextBlock);
				myTextBlock = new TextBlock();
				myTextBlock.FontSize = SmallFontSize2;
				myTextBlock.FontFamily = Fonts.TextFamily11;
				Grid.SetRow(myTextBlock, _MU);
				Grid.SetColumn(myTextBlock, 4);
				myTextBlock.HorizontalAlignment = HorizontalAlignment.Right;
				myTextBlock.Margin = new Thickness(0, 0, BorderPadRight, 0);
				myTextBlock.VerticalAlignment = VerticalAlignment.Center;
				myTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				// MngD feeds two cells: its name from NakshatraNames2 here in column 4, and its
				// 1-based number in column 2.
				myTextBlock.Text = NakshatraNames2[MngD[MX]];

				HeaderInfoGrid.Children.Add(myTextBlock);
				myTextBlock = new TextBlock();
				myTextBlock.FontSize = CellFontSize;
				myTextBlock.FontFamily = Fonts.TextFamily25;
				Grid.SetRow(myTextBlock, _MU);
				Grid.SetColumn(myTextBlock, 3);
				myTextBlock.HorizontalAlignment = HorizontalAlignment.Center;
				myTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				// Columns 3 and 15 are centred and have no padding margin, unlike the other data
				// cells.
				myTextBlock.Text = MnpgD[MX].ToString();
				HeaderInfoGrid.Children.Add(myTextBlock);
				myTextBlock = new TextBlock();
				myTextBlock.FontSize = CellFontSize;
				myTextBlock.FontFamily = Fonts.TextFamily25;
				Grid.SetRow(myTextBlock, _MU);
				Grid.SetColumn(myTextBlock, 2);
				myTextBlock.HorizontalAlignment = HorizontalAlignment.Right;
				myTextBlock.Margin = new Thickness(0, 0, BorderPadRight, 0);
				myTextBlock.VerticalAlignment = VerticalAlignment.Center;
				myTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				// Adding 1 turns the zero-based value into a 1-based number: an MngD value of 0
				// shows as 1, and 26 shows as 27. The byte is promoted to int before the addition,
				// so 255 would show as 256 instead of wrapping.
				myTextBlock.Text = Convert.ToString(MngD[MX] + 1);
				HeaderInfoGrid.Children.Add(myTextBlock);
				myTextBlock = new TextBlock();
				myTextBlock.FontSize = SmallFontSize2;
				myTextBlock.FontFamily = Fonts.TextFamily11;
				Grid.SetRow(myTextBlock, _MU);
				Grid.SetColumn(myTextBlock, 1);
				myTextBlock.HorizontalAlignment = HorizontalAlignment.Right;
				myTextBlock.Margin = new Thickness(0, 0, BorderPadRight, 0);
				myTextBlock.VerticalAlignment = VerticalAlignment.Center;
				myTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				// MNlrD values index PlanetNames2, the same table that names the rows in column 9.
				myTextBlock.Text = PlanetNames2[MNlrD[MX]];

				HeaderInfoGrid.Children.Add(myTextBlock);
				myTextBlock = new TextBlock();
				myTextBlock.FontSize = SmallFontSize2;
				myTextBlock.FontFamily = Fonts.TextFamily11;
				Grid.SetRow(myTextBlock, _MU);
				Grid.SetColumn(myTextBlock, 0);
				myTextBlock.HorizontalAlignment = HorizontalAlignment.Right;
				myTextBlock.Margin = new Thickness(0, 0, BorderPadRight, 0);
				myTextBlock.VerticalAlignment = VerticalAlignment.Center;
				myTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				// Column 0 reads NakshatraLord directly from MaleSet, not from the calculation
				// outputs, so its content is whatever MaleSet holds when this method runs.
				myTextBlock.Text = PlanetNames2[GlobalFunction.MaleSet.NakshatraLord[MX]];

				HeaderInfoGrid.Children.Add(myTextBlock);
				myTextBlock = new TextBlock();
				myTextBlock.FontSize = SmallFontSize2;
				myTextBlock.FontFamily = Fonts.TextFamily11;
				Grid.SetRow(myTextBlock, _MU);
				// Column 9 is the centre column between the two mirrored sides, drawn in
				// ThemeColor05 to set it apart from the data cells.
				Grid.SetColumn(myTextBlock, 9);
				myTextBlock.HorizontalAlignment = HorizontalAlignment.Center;
				myTextBlock.VerticalAlignment = VerticalAlignment.Center;
				myTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
				// Rows are labelled by the loop index itself, so entry MX of every array in this
				// row is shown as that planet's value.
				myTextBlock.Text = PlanetNames2[MX];
				HeaderInfoGrid.Children.Add(myTextBlock);
				myTextBlock = new TextBlock();
				myTextBlock.FontSize = SmallFontSize2;
				myTextBlock.FontFamily = Fonts.TextFamily11;
				Grid.SetRow(myTextBlock, _MU);
				// Female cells start here, mirroring the male layout from column 10 outward to
				// column 18.
				Grid.SetColumn(myTextBlock, 10);
				myTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
				myTextBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
				myTextBlock.VerticalAlignment = VerticalAlignment.Center;
				myTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				myTextBlock.Text = RetroNames[GlobalFunction.FemaleSet.Retro[MX]];
				HeaderInfoGrid.Children.Add(myTextBlock);
				myTextBlock = new TextBlock();
				myTextBlock.FontSize = SmallFontSize2;
				myTextBlock.FontFamily = Fonts.TextFamily11;
				Grid.SetRow(myTextBlock, _MU);
				Grid.SetColumn(myTextBlock, 11);
				myTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
				myTextBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
				myTextBlock.VerticalAlignment = VerticalAlignment.Center;
				myTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				myTextBlock.Text = CombustNames[GlobalFunction.FemaleSet.Combust[MX]];
				HeaderInfoGrid.Children.Add(myTextBlock);
				myTextBlock = new TextBlock();
				myTextBlock.FontSize = SmallFontSize2;
				myTextBlock.FontFamily = Fonts.TextFamily11;
				Grid.SetRow(myTextBlock, _MU);
				Grid.SetColumn(myTextBlock, 12);
				myTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
				myTextBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
				myTextBlock.VerticalAlignment = VerticalAlignment.Center;
				myTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				myTextBlock.Text = SignNames[FcfgD[MX]];
				HeaderInfoGrid.Children.Add(myTextBlock);
				// Overwrites StrPlntDeg with the female degree value for column 13. The male cell
				// already holds its own text.
				degFormatter.FormatHourMinuteSecondRound(FrfgD[MX], out StrPlntDeg);
				myTextBlock = new TextBlock();
				myTextBlock.FontSize = CellFontSize;
				myTextBlock.FontFamily = Fonts.TextFamily25;
				Grid.SetRow(myTextBlock, _MU);
				Grid.SetColumn(myTextBlock, 13);
				myTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
				myTextBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
				myTextBlock.VerticalAlignment = VerticalAlignment.Center;
				myTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				myTextBlock.Text = StrPlntDeg;
				HeaderInfoGrid.Children.Add(myTextBlock);
				myTextBlock = new TextBlock();
				myTextBlock.FontSize = SmallFontSize2;
				myTextBlock.FontFamily = Fonts.TextFamily11;
				Grid.SetRow(myTextBlock, _MU);
				Grid.SetColumn(myTextBlock, 14);
				myTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
				myTextBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
				myTextBlock.VerticalAlignment = VerticalAlignment.Center;
				myTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				myTextBlock.Text = NakshatraNames2[FngD[MX]];
				HeaderInfoGrid.Children.Add(myTextBlock);
				myTextBlock = new TextBlock();
				myTextBlock.FontSize = CellFontSize;
				myTextBlock.FontFamily = Fonts.TextFamily25;
				Grid.SetRow(myTextBlock, _MU);
				Grid.SetColumn(myTextBlock, 15);
				myTextBlock.HorizontalAlignment = HorizontalAlignment.Center;
				myTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				myTextBlock.Text = FnpgD[MX].ToString();
				HeaderInfoGrid.Children.Add(myTextBlock);
				myTextBlock = new TextBlock();
				myTextBlock.FontSize = CellFontSize;
				myTextBlock.FontFamily = Fonts.TextFamily25;
				Grid.SetRow(myTextBlock, _MU);
				Grid.SetColumn(myTextBlock, 16);
				myTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
				myTextBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
				myTextBlock.VerticalAlignment = VerticalAlignment.Center;
				myTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				// Same 1-based numbering as column 2, applied to FngD.
				myTextBlock.Text = Convert.ToString(FngD[MX] + 1);
				HeaderInfoGrid.Children.Add(myTextBlock);
				myTextBlock = new TextBlock();
				myTextBlock.FontSize = SmallFontSize2;
				myTextBlock.FontFamily = Fonts.TextFamily11;
				Grid.SetRow(myTextBlock, _MU);
				Grid.SetColumn(myTextBlock, 17);
				myTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
				myTextBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
				myTextBlock.VerticalAlignment = VerticalAlignment.Center;
				myTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				myTextBlock.Text = PlanetNames2[FNlrD[MX]];

				HeaderInfoGrid.Children.Add(myTextBlock);
				myTextBlock = new TextBlock();
				myTextBlock.FontSize = SmallFontSize2;
				myTextBlock.FontFamily = Fonts.TextFamily11;
				Grid.SetRow(myTextBlock, _MU);
				Grid.SetColumn(myTextBlock, 18);
				myTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
				myTextBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
				myTextBlock.VerticalAlignment = VerticalAlignment.Center;
				myTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				// Like column 0, this reads NakshatraLord directly from FemaleSet rather than from
				// a calculation output.
				myTextBlock.Text = PlanetNames2[GlobalFunction.FemaleSet.NakshatraLord[MX]];

				HeaderInfoGrid.Children.Add(myTextBlock);
			}
			// When BordersEnabled is false, the table is shown with no border and no rules.
			if (BordersEnabled)
			{
				// This block runs after all rows are added, so the rule helpers see the final _MU.
				Border HeaderBorder = new Border();
				HeaderBorder.BorderThickness = new Thickness(1, 1, 1, 1);
				HeaderBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				HeaderBorder.CornerRadius = new CornerRadius(BorderRadius);
				// The margin is cleared so the table sits flush inside the border.
				HeaderInfoGrid.Margin = new Thickness(0, 0, 0, 0);
				// SColN is the last column index. With _MU at 14, the helpers below receive 15 as
				// a row count, the row indexes 0 and 13, 19 as a column count, and 13 as a row
				// bound.
				int SColN = 18;
				// Every row-related argument is derived from _MU, so changing the number of rows
				// shifts these values with it.
				AddVerticalRules(ref HeaderInfoGrid, 0, _MU + 1, SColN);
				AddRowRules(ref HeaderInfoGrid, new int[] { 0, _MU - 1 }, SColN + 1, 2);
				AddRangeRowRules(ref HeaderInfoGrid, 1, SColN + 1, _MU - 1);
				// Nesting order: table inside Border, Border inside Viewbox, Viewbox inside Gride.
				HeaderBorder.Child = HeaderInfoGrid;
				VWB.Child = HeaderBorder;
			}
			else
			{
				// Without borders, the Viewbox holds the table directly.
				VWB.Child = HeaderInfoGrid;
			}
			Gride.Children.Add(VWB);
			// Nothing here removes earlier children of Page, so each call adds another host grid
			// to it.
			Page.Children.Add(Gride);
		}
	}
}
