/*
 * Builds two printed tables of the twelve houses and one title block, and adds each to Page. The
 * smaller table shows two sign-and-degree pairs per house, taken from CallChalitDegreesCalc. The
 * larger one adds three planet-name columns after each pair, taken from CallChalitDegreesCalc1.
 * Both builders follow the same path: zero BaseOffset, call ComputeScale, turn the base sizes into
 * shared font-size fields, fill a Grid, draw rule lines, then nest the table in a Viewbox inside a
 * host Grid placed by margins. The font-size fields are instance state, so each builder overwrites
 * what the previous one set.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Horoscope
{
	public sealed partial class LeoPrinting : UserControl
	{
		/// <summary>
		/// Lays out a five-column Grid: house number, then a sign and degree pair from the first
		/// arrays, then a pair from the second arrays. Row 0 holds three header cells and rows 1 to
		/// 12 hold one house each, so the table has 13 rows. Row rules are drawn whether or not
		/// DrawBorders is set.
		/// </summary>
		private void BuildChalitGrid(double left, double right, double top, double bottom, double width, double height)
		{
			// Only left and top go through ScaleLeft and ScaleTop later on; right and bottom reach
			// the host margin exactly as passed.
			double marginLeft = left;
			double marginRight = right;
			double marginBottom = bottom;
			this.BaseOffset = 0;
			// ComputeScale runs before ColumnScale, ScaleY, WidthScale or HeightScale is read
			// below, because every width, height and font size here depends on the values it
			// leaves.
			this.ComputeScale(width, height);
			double scaledLeft = this.ScaleLeft(marginLeft);
			double scaledTop = this.ScaleTop(top);
			double fontScale = this.ColumnScale;
			// Column widths scale with ColumnScale without limit, but fonts stop growing at
			// ScaleY. Sizes truncate to int: base 10, Padding 2 and scale 1.25 give 15;
			// scale 1.3 gives 15.6, which is stored as 15.
			if (this.ColumnScale > this.ScaleY)
			{
				fontScale = this.ScaleY;
			}
			this.SmallFontSize2 = (int)(((double)this.BaseSize + (double)this.Padding) * fontScale);
			this.HeaderFontSize = (int)(((double)this.HeaderFontBase + (double)this.Padding) * fontScale);
			this.LabelFontSize = (int)(((double)this.LabelFontBase + (double)this.Padding) * fontScale);
			this.TitleFontSize2 = (int)(((double)this.TitleFontBase + (double)this.Padding) * fontScale);
			this.CellFontSize = (int)(((double)this.ValueBaseSize + (double)this.Padding) * fontScale);
			CalculationHelpers formatter = new CalculationHelpers();
			Grid table = new Grid();
			// The inner call picks segment 3 of PrnAstroHeader and puts it first in the joined
			// string, ahead of the tBhavaChalitDegree text. Element 0 of HeaderTexts therefore
			// comes from the page header, which is why the header loop reads from index col + 1.
			this.HeaderTexts = GlobalState.ExpandTemplateSegments(GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[3] + GlobalState.SegmentSeparator + this.LanguageResources.GetString("tBhavaChalitDegree"), ref this.LanguageResources);
			// The table and the host are given the same scaled size, so the Viewbox has nothing to
			// add beyond the fill stretch.
			table.Width = width * this.WidthScale;
			table.Height = height * this.HeightScale;
			ColumnDefinition column = new ColumnDefinition();
			// Widths are 40 units for the house number and 70 for each of the four data columns,
			// all times ColumnScale; with ColumnScale 1.5 they come to 60 and 105.
			column.Width = new GridLength(40.0 * this.ColumnScale);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(70.0 * this.ColumnScale);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(70.0 * this.ColumnScale);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(70.0 * this.ColumnScale);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(70.0 * this.ColumnScale);
			table.ColumnDefinitions.Add(column);
			// row starts at -1 and is incremented right after each RowDefinition is added, so it
			// always holds the index of the newest row; after the house loop it is 12.
			int row = -1;
			Grid host = new Grid();
			host.RowDefinitions.Add(new RowDefinition());
			host.ColumnDefinitions.Add(new ColumnDefinition());
			Viewbox viewbox = new Viewbox();
			// With Stretch.Fill the Viewbox scales the table to the host box without keeping its
			// aspect ratio, so fixed column widths can be stretched unevenly.
			viewbox.Stretch = Stretch.Fill;
			host.Margin = new Thickness(scaledLeft, scaledTop, marginRight, marginBottom);
			host.Width = width * this.WidthScale;
			host.Height = height * this.HeightScale;
			host.HorizontalAlignment = HorizontalAlignment.Stretch;
			Grid.SetRow(viewbox, 0);
			Grid.SetColumn(viewbox, 0);
			viewbox.HorizontalAlignment = HorizontalAlignment.Left;
			viewbox.Stretch = Stretch.Fill;
			DallaRa.House_KP houseCalc = new DallaRa.House_KP();
			double[] secondDegrees = null;
			double[] firstDegrees = null;
			byte[] firstSigns = null;
			byte[] secondSigns = null;
			// The first out argument lands in secondDegrees and the second in firstDegrees; the
			// "first" arrays feed columns 1 and 2 and the "second" arrays feed columns 3 and 4.
			// The loop below reads indexes 1 to 12, so each array needs at least 13 elements.
			houseCalc.CallChalitDegreesCalc(out secondDegrees, out firstDegrees, out firstSigns, out secondSigns);
			table.RowDefinitions.Add(new RowDefinition());
			row++;
			// Three header cells cover five columns: col 0 sits in column 0, col 1 spans columns 1
			// to 2, and col 2 is moved to column 3 and spans columns 3 to 4.
			for (int col = 0; col < 3; col++)
			{
				TextBlock cell = new TextBlock();
				cell.FontSize = (double)this.HeaderFontSize;
				cell.FontFamily = this.Fonts.TextFamily08;
				cell.FontWeight = this.GetFontWeight(this.Fonts.TextStyle08);
				cell.FontStyle = this.GetFontStyle(this.Fonts.TextStyle08);
				Grid.SetRow(cell, row);
				Grid.SetColumn(cell, col);
				if (col == 1)
				{
					Grid.SetColumnSpan(cell, 2);
				}
				if (col == 2)
				{
					Grid.SetColumn(cell, 3);
					Grid.SetColumnSpan(cell, 2);
				}
				cell.HorizontalAlignment = HorizontalAlignment.Center;
				cell.VerticalAlignment = VerticalAlignment.Center;
				cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				cell.Text = this.HeaderTexts[col + 1];
				table.Children.Add(cell);
			}
			// Each pass adds one row with five cells. The sign bytes index SignLabels directly, so
			// every sign value must fall within that array.
			for (int house = 1; house <= 12; house++)
			{
				table.RowDefinitions.Add(new RowDefinition());
				row++;
				TextBlock cell = new TextBlock();
				cell.FontSize = (double)this.CellFontSize;
				cell.FontFamily = this.Fonts.TextFamily25;
				cell.FontWeight = this.GetFontWeight(this.Fonts.TextStyle03);
				cell.FontStyle = this.GetFontStyle(this.Fonts.TextStyle03);
				Grid.SetRow(cell, row);
				Grid.SetColumn(cell, 0);
				cell.HorizontalAlignment = HorizontalAlignment.Center;
				cell.VerticalAlignment = VerticalAlignment.Center;
				cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
				cell.Text = house.ToString();
				table.Children.Add(cell);
				cell = new TextBlock();
				cell.FontSize = (double)this.LabelFontSize;
				cell.FontFamily = this.Fonts.TextFamily03;
				cell.FontWeight = this.GetFontWeight(this.Fonts.TextStyle03);
				cell.FontStyle = this.GetFontStyle(this.Fonts.TextStyle03);
				Grid.SetRow(cell, row);
				Grid.SetColumn(cell, 1);
				cell.HorizontalAlignment = HorizontalAlignment.Left;
				cell.VerticalAlignment = VerticalAlignment.Center;
				cell.Margin = new Thickness(LeoPrinting.TextIndent, 0.0, 0.0, 0.0);
				cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				cell.Text = this.SignLabels[(int)firstSigns[house]];
				table.Children.Add(cell);
				string degreeText;
				// The formatted degree comes back through the out parameter; degreeText is reused
				// later in the row for the second degree.
				formatter.FormatHourMinuteSecondRound(firstDegrees[house], out degreeText);
				cell = new TextBlock();
				cell.FontSize = (double)this.CellFontSize;
				cell.FontFamily = this.Fonts.TextFamily25;
				cell.FontWeight = this.GetFontWeight(this.Fonts.TextStyle03);
				cell.FontStyle = this.GetFontStyle(this.Fonts.TextStyle03);
				Grid.SetRow(cell, row);
				Grid.SetColumn(cell, 2);
				cell.HorizontalAlignment = HorizontalAlignment.Left;
				cell.VerticalAlignment = VerticalAlignment.Center;
				cell.Margin = new Thickness(LeoPrinting.TextIndent, 0.0, 0.0, 0.0);
				cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				cell.Text = degreeText;
				table.Children.Add(cell);
				cell = new TextBlock();
				cell.FontSize = (double)this.LabelFontSize;
				cell.FontFamily = this.Fonts.TextFamily03;
				cell.FontWeight = this.GetFontWeight(this.Fonts.TextStyle03);
				cell.FontStyle = this.GetFontStyle(this.Fonts.TextStyle03);
				Grid.SetRow(cell, row);
				Grid.SetColumn(cell, 3);
				cell.HorizontalAlignment = HorizontalAlignment.Left;
				cell.VerticalAlignment = VerticalAlignment.Center;
				cell.Margin = new Thickness(LeoPrinting.TextIndent, 0.0, 0.0, 0.0);
				cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				cell.Text = this.SignLabels[(int)secondSigns[house]];
				table.Children.Add(cell);
				cell = new TextBlock();
				cell.FontSize = (double)this.CellFontSize;
				cell.FontFamily = this.Fonts.TextFamily25;
				cell.FontWeight = this.GetFontWeight(this.Fonts.TextStyle03);
				cell.FontStyle = this.GetFontStyle(this.Fonts.TextStyle03);
				Grid.SetRow(cell, row);
				Grid.SetColumn(cell, 4);
				cell.HorizontalAlignment = HorizontalAlignment.Left;
				cell.VerticalAlignment = VerticalAlignment.Center;
				cell.Margin = new Thickness(LeoPrinting.TextIndent, 0.0, 0.0, 0.0);
				cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				formatter.FormatHourMinuteSecondRound(secondDegrees[house], out degreeText);
				cell.Text = degreeText;
				table.Children.Add(cell);
			}
			// The Border is always created and always wraps the table; DrawBorders only decides
			// whether it gets a visible outline and rounded corners.
			Border border = new Border();
			if (LeoPrinting.DrawBorders)
			{
				border.BorderThickness = new Thickness(1.0, 1.0, 1.0, 1.0);
				border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				border.CornerRadius = new CornerRadius(LeoPrinting.BorderRadius);
			}
			// ruleRows is 4, which is the length of the staggered pattern and one less than the
			// five columns. row + 1 is the total row count, 13.
			int ruleRows = 4;
			this.AddStaggeredVerticalRules(ref table, new int[]
			{
				0,
				1,
				0,
				1
			}, row + 1, ruleRows);
			// ruleRows + 1 equals the column count, 5. The final 1 matches the length of the
			// one-element index array.
			this.AddRowRules(ref table, new int[]
			{
				0
			}, ruleRows + 1, 1);
			// The range runs from the first house row, 1, to the last row index, 12.
			this.AddRangeRowRules(ref table, 1, ruleRows + 1, row);
			// Nesting runs table, border, viewbox, host, and the host is added to Page only after
			// the whole tree is built.
			border.Child = table;
			viewbox.Child = border;
			host.Children.Add(viewbox);
			this.Page.Children.Add(host);
		}

		/// <summary>
		/// Lays out an eleven-column Grid: house number, then for each of two sets a sign, a degree
		/// and three planet names. The names come from byte arrays indexing PlanetNames2, in the
		/// order level 2, level 1, level 3. Rows 0 and 1 hold a title spanning every column, row 2
		/// holds the headers, and rows 3 to 14 hold the houses. Border and rule lines are drawn
		/// only when DrawBorders is set.
		/// </summary>
		private void BuildCuspTable(double left, double right, double top, double bottom, double width, double height)
		{
			double marginLeft = left;
			double marginRight = right;
			double marginBottom = bottom;
			this.BaseOffset = 0;
			this.ComputeScale(width, height);
			double scaledLeft = this.ScaleLeft(marginLeft);
			double scaledTop = this.ScaleTop(top);
			double fontScale = this.ColumnScale;
			if (this.ColumnScale > this.ScaleY)
			{
				fontScale = this.ScaleY;
			}
			this.SmallFontSize2 = (int)(((double)this.BaseSize + (double)this.Padding) * fontScale);
			this.HeaderFontSize = (int)(((double)this.HeaderFontBase + (double)this.Padding) * fontScale);
			this.LabelFontSize = (int)(((double)this.LabelFontBase + (double)this.Padding) * fontScale);
			this.TitleFontSize2 = (int)(((double)this.TitleFontBase + (double)this.Padding) * fontScale);
			this.CellFontSize = (int)(((double)this.ValueBaseSize + (double)this.Padding) * fontScale);
			CalculationHelpers formatter = new CalculationHelpers();
			Grid table = new Grid();
			string title = "";
			// The title is the same PrnAstroHeader segment 3 that the other builders use as their
			// header text.
			title = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[3];
			// Joins ten header segments with SegmentSeparator and expands them into Latitudes. The
			// order is chalit segments 0 and 1, cusp segments 3, 4 and 5, chalit segment 2, then
			// cusp segments 3, 4 and 5 again, so both data sets share the same three sub-headers.
			this.Latitudes = GlobalState.ExpandTemplateSegments(GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("tBhavaChalitDegree"), ref this.LanguageResources)[0] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("tBhavaChalitDegree"), ref this.LanguageResources)[1] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("tPlanetCusp&Sub"), ref this.LanguageResources)[3] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("tPlanetCusp&Sub"), ref this.LanguageResources)[4] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("tPlanetCusp&Sub"), ref this.LanguageResources)[5] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("tBhavaChalitDegree"), ref this.LanguageResources)[2] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("tPlanetCusp&Sub"), ref this.LanguageResources)[3] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("tPlanetCusp&Sub"), ref this.LanguageResources)[4] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("tPlanetCusp&Sub"), ref this.LanguageResources)[5], ref this.LanguageResources);
			table.Width = width * this.WidthScale;
			table.Height = height * this.HeightScale;
			ColumnDefinition column = new ColumnDefinition();
			// Widths are 50 for the house number, then 40, 65 and three times 35 for each set
			// (sign, degree, three names), all times ColumnScale, giving eleven columns.
			column.Width = new GridLength(50.0 * this.ColumnScale);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(40.0 * this.ColumnScale);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(65.0 * this.ColumnScale);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(35.0 * this.ColumnScale);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(35.0 * this.ColumnScale);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(35.0 * this.ColumnScale);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(40.0 * this.ColumnScale);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(65.0 * this.ColumnScale);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(35.0 * this.ColumnScale);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(35.0 * this.ColumnScale);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(35.0 * this.ColumnScale);
			table.ColumnDefinitions.Add(column);
			int row = -1;
			// Row 0 is added here and row 1 after the calculation call. The title spans both rows,
			// so the header row becomes row 2.
			table.RowDefinitions.Add(new RowDefinition());
			row++;
			Grid host = new Grid();
			host.RowDefinitions.Add(new RowDefinition());
			host.ColumnDefinitions.Add(new ColumnDefinition());
			Viewbox viewbox = new Viewbox();
			viewbox.Stretch = Stretch.Fill;
			host.Margin = new Thickness(scaledLeft, scaledTop, marginRight, marginBottom);
			host.Width = width * this.WidthScale;
			host.Height = height * this.HeightScale;
			host.HorizontalAlignment = HorizontalAlignment.Stretch;
			Grid.SetRow(viewbox, 0);
			Grid.SetColumn(viewbox, 0);
			viewbox.HorizontalAlignment = HorizontalAlignment.Left;
			viewbox.Stretch = Stretch.Fill;
			DallaRa.House_KP houseCalc = new DallaRa.House_KP();
			double[] secondDegrees = null;
			double[] firstDegrees = null;
			byte[] firstSigns = null;
			byte[] secondSigns = null;
			byte[] firstLevel0 = null;
			byte[] firstLevel1 = null;
			byte[] firstLevel2 = null;
			byte[] firstLevel3 = null;
			byte[] secondLevel0 = null;
			byte[] secondLevel1 = null;
			byte[] secondLevel2 = null;
			byte[] secondLevel3 = null;
			// CallChalitDegreesCalc1 returns the same four sign and degree arrays as in the chalit
			// grid plus eight byte arrays, four levels per set. Every array is read at indexes 1
			// to 12.
			houseCalc.CallChalitDegreesCalc1(out secondDegrees, out firstDegrees, out firstSigns, out secondSigns, out firstLevel0, out firstLevel1, out firstLevel2, out firstLevel3, out secondLevel0, out secondLevel1, out secondLevel2, out secondLevel3);
			table.RowDefinitions.Add(new RowDefinition());
			row++;
			TextBlock cell = new TextBlock();
			cell.FontSize = (double)this.TitleFontSize2;
			cell.FontFamily = this.Fonts.TextFamily06;
			cell.FontWeight = this.GetFontWeight(this.Fonts.TextStyle06);
			cell.FontStyle = this.GetFontStyle(this.Fonts.TextStyle06);
			cell.HorizontalAlignment = HorizontalAlignment.Center;
			cell.VerticalAlignment = VerticalAlignment.Center;
			cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			Grid.SetRow(cell, 0);
			Grid.SetColumn(cell, 0);
			// Spanning all 11 columns and both rows 0 and 1 centres the title across the full
			// table width and a double-height band.
			Grid.SetColumnSpan(cell, 11);
			Grid.SetRowSpan(cell, 2);
			cell.Text = title;
			table.Children.Add(cell);
			table.RowDefinitions.Add(new RowDefinition());
			row++;
			// columnIndex advances separately from i because some headers cover two columns.
			int columnIndex = 0;
			for (int i = 0; i < this.Latitudes.Length; i++)
			{
				cell = new TextBlock();
				cell.FontSize = (double)this.HeaderFontSize;
				cell.FontFamily = this.Fonts.TextFamily08;
				cell.FontWeight = this.GetFontWeight(this.Fonts.TextStyle08);
				cell.FontStyle = this.GetFontStyle(this.Fonts.TextStyle08);
				Grid.SetRow(cell, row);
				Grid.SetColumn(cell, columnIndex);
				// Headers 1 and 5 span a sign and degree column pair and take an extra step of
				// columnIndex. Header 1 covers columns 1 to 2, so header 2 lands on 3; header 5
				// covers 6 to 7, so header 6 lands on 8. Other headers except 0 are left-aligned
				// with TextIndent to match the data cells below.
				if (i == 0)
				{
					cell.HorizontalAlignment = HorizontalAlignment.Center;
				}
				else if (i == 1 || i == 5)
				{
					Grid.SetColumnSpan(cell, 2);
					columnIndex++;
					cell.HorizontalAlignment = HorizontalAlignment.Center;
				}
				else
				{
					cell.HorizontalAlignment = HorizontalAlignment.Left;
					cell.Margin = new Thickness(LeoPrinting.TextIndent, 0.0, 0.0, 0.0);
				}
				cell.VerticalAlignment = VerticalAlignment.Center;
				cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				cell.Text = this.Latitudes[i];
				table.Children.Add(cell);
				columnIndex++;
			}
			// Each pass adds one house row of eleven cells. Degree cells use CellFontSize and name
			// cells SmallFontSize2, so both must be computed before this loop.
			for (int house = 1; house <= 12; house++)
			{
				table.RowDefinitions.Add(new RowDefinition());
				row++;
				cell = new TextBlock();
				cell.FontSize = (double)this.CellFontSize;
				cell.FontFamily = this.Fonts.TextFamily25;
				cell.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				cell.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				Grid.SetRow(cell, row);
				Grid.SetColumn(cell, 0);
				cell.HorizontalAlignment = HorizontalAlignment.Center;
				cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
				cell.Text = house.ToString();
				table.Children.Add(cell);
				cell = new TextBlock();
				cell.FontSize = (double)this.SmallFontSize2;
				cell.FontFamily = this.Fonts.TextFamily05;
				cell.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				cell.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				Grid.SetRow(cell, row);
				Grid.SetColumn(cell, 1);
				cell.HorizontalAlignment = HorizontalAlignment.Left;
				cell.Margin = new Thickness(LeoPrinting.TextIndent, 0.0, 0.0, 0.0);
				cell.VerticalAlignment = VerticalAlignment.Center;
				cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				// This table looks up signs in SignNames, while the chalit grid uses SignLabels
				// for the same kind of byte.
				cell.Text = this.SignNames[(int)firstSigns[house]];
				table.Children.Add(cell);
				string degreeText;
				formatter.FormatHourMinuteSecondRound(firstDegrees[house], out degreeText);
				cell = new TextBlock();
				cell.FontSize = (double)this.CellFontSize;
				cell.FontFamily = this.Fonts.TextFamily25;
				cell.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				cell.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				Grid.SetRow(cell, row);
				Grid.SetColumn(cell, 2);
				cell.HorizontalAlignment = HorizontalAlignment.Left;
				cell.Margin = new Thickness(LeoPrinting.TextIndent, 0.0, 0.0, 0.0);
				cell.VerticalAlignment = VerticalAlignment.Center;
				cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				cell.Text = degreeText;
				table.Children.Add(cell);
				cell = new TextBlock();
				cell.FontSize = (double)this.SmallFontSize2;
				cell.FontFamily = this.Fonts.TextFamily05;
				cell.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				cell.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				Grid.SetRow(cell, row);
				Grid.SetColumn(cell, 3);
				cell.HorizontalAlignment = HorizontalAlignment.Left;
				cell.Margin = new Thickness(LeoPrinting.TextIndent, 0.0, 0.0, 0.0);
				cell.VerticalAlignment = VerticalAlignment.Center;
				cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				// Columns 3, 4 and 5 show levels 2, 1 and 3 in that order; the second set repeats
				// this order in columns 8, 9 and 10.
				cell.Text = this.PlanetNames2[(int)firstLevel2[house]];
				table.Children.Add(cell);
				cell = new TextBlock();
				cell.FontSize = (double)this.SmallFontSize2;
				cell.FontFamily = this.Fonts.TextFamily05;
				cell.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				cell.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				Grid.SetRow(cell, row);
				Grid.SetColumn(cell, 4);
				cell.HorizontalAlignment = HorizontalAlignment.Left;
				cell.Margin = new Thickness(LeoPrinting.TextIndent, 0.0, 0.0, 0.0);
				cell.VerticalAlignment = VerticalAlignment.Center;
				cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				cell.Text = this.PlanetNames2[(int)firstLevel1[house]];
				table.Children.Add(cell);
				cell = new TextBlock();
				cell.FontSize = (double)this.SmallFontSize2;
				cell.FontFamily = this.Fonts.TextFamily05;
				cell.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				cell.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				Grid.SetRow(cell, row);
				Grid.SetColumn(cell, 5);
				cell.HorizontalAlignment = HorizontalAlignment.Left;
				cell.Margin = new Thickness(LeoPrinting.TextIndent, 0.0, 0.0, 0.0);
				cell.VerticalAlignment = VerticalAlignment.Center;
				cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				cell.Text = this.PlanetNames2[(int)firstLevel3[house]];
				table.Children.Add(cell);
				cell = new TextBlock();
				cell.FontSize = (double)this.SmallFontSize2;
				cell.FontFamily = this.Fonts.TextFamily05;
				cell.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				cell.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				Grid.SetRow(cell, row);
				Grid.SetColumn(cell, 6);
				cell.HorizontalAlignment = HorizontalAlignment.Left;
				cell.Margin = new Thickness(LeoPrinting.TextIndent, 0.0, 0.0, 0.0);
				cell.VerticalAlignment = VerticalAlignment.Center;
				cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				cell.Text = this.SignNames[(int)secondSigns[house]];
				table.Children.Add(cell);
				// degreeText is overwritten with the second set's degree before the cell for
				// column 7 is built.
				formatter.FormatHourMinuteSecondRound(secondDegrees[house], out degreeText);
				cell = new TextBlock();
				cell.FontSize = (double)this.CellFontSize;
				cell.FontFamily = this.Fonts.TextFamily25;
				cell.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				cell.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				Grid.SetRow(cell, row);
				Grid.SetColumn(cell, 7);
				cell.HorizontalAlignment = HorizontalAlignment.Left;
				cell.Margin = new Thickness(LeoPrinting.TextIndent, 0.0, 0.0, 0.0);
				cell.VerticalAlignment = VerticalAlignment.Center;
				cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				cell.Text = degreeText;
				table.Children.Add(cell);
				cell = new TextBlock();
				cell.FontSize = (double)this.SmallFontSize2;
				cell.FontFamily = this.Fonts.TextFamily05;
				cell.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				cell.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				Grid.SetRow(cell, row);
				Grid.SetColumn(cell, 8);
				cell.HorizontalAlignment = HorizontalAlignment.Left;
				cell.Margin = new Thickness(LeoPrinting.TextIndent, 0.0, 0.0, 0.0);
				cell.VerticalAlignment = VerticalAlignment.Center;
				cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				cell.Text = this.PlanetNames2[(int)secondLevel2[house]];
				table.Children.Add(cell);
				cell = new TextBlock();
				cell.FontSize = (double)this.SmallFontSize2;
				cell.FontFamily = this.Fonts.TextFamily05;
				cell.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				cell.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				Grid.SetRow(cell, row);
				Grid.SetColumn(cell, 9);
				cell.HorizontalAlignment = HorizontalAlignment.Left;
				cell.Margin = new Thickness(LeoPrinting.TextIndent, 0.0, 0.0, 0.0);
				cell.VerticalAlignment = VerticalAlignment.Center;
				cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				cell.Text = this.PlanetNames2[(int)secondLevel1[house]];
				table.Children.Add(cell);
				cell = new TextBlock();
				cell.FontSize = (double)this.SmallFontSize2;
				cell.FontFamily = this.Fonts.TextFamily05;
				cell.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				cell.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				Grid.SetRow(cell, row);
				Grid.SetColumn(cell, 10);
				cell.HorizontalAlignment = HorizontalAlignment.Left;
				cell.Margin = new Thickness(LeoPrinting.TextIndent, 0.0, 0.0, 0.0);
				cell.VerticalAlignment = VerticalAlignment.Center;
				cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				cell.Text = this.PlanetNames2[(int)secondLevel3[house]];
				table.Children.Add(cell);
			}
			// Unlike the chalit grid, no rule lines are drawn without DrawBorders; the table then
			// goes straight into the Viewbox with no Border.
			if (LeoPrinting.DrawBorders)
			{
				Border border = new Border();
				border.BorderThickness = new Thickness(1.0, 1.0, 1.0, 1.0);
				border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				border.CornerRadius = new CornerRadius(LeoPrinting.BorderRadius);
				// ruleRows is 10, which is the length of the staggered pattern and one less than
				// the eleven columns. row + 1 is the total row count, 15.
				int ruleRows = 10;
				this.AddStaggeredVerticalRules(ref table, new int[]
				{
					2,
					3,
					2,
					2,
					2,
					2,
					3,
					2,
					2,
					2
				}, row + 1, ruleRows);
				// ruleRows + 1 equals the column count, 11. The final 2 matches the length of the
				// index array {1, 2}.
				this.AddRowRules(ref table, new int[]
				{
					1,
					2
				}, ruleRows + 1, 2);
				// The range starts at 3, the first house row, while the chalit grid starts at 1
				// because its house rows begin there. Both end at the last row index, 14 here.
				this.AddRangeRowRules(ref table, 3, ruleRows + 1, row);
				border.Child = table;
				viewbox.Child = border;
			}
			else
			{
				viewbox.Child = table;
			}
			host.Children.Add(viewbox);
			this.Page.Children.Add(host);
		}

		/// <summary>
		/// Draws segment 3 of PrnAstroHeader through AddStretchedTitle, using the same six
		/// placement arguments the table builders take.
		/// </summary>
		private void PrintHeaderBlock2(double left, double right, double top, double bottom, double width, double height)
		{
			this.AddStretchedTitle(GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[3], left, right, top, bottom, width, height);
		}
	}
}
