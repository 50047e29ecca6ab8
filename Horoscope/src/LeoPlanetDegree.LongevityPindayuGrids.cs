/*
 * Builds one of two five-column WPF tables of per-planet values inside ChartGrid: a compact one
 * with seven planet rows and a full one with eight. Each table has a header row at the top and a
 * summary row at the bottom. Both builders wipe ChartGrid's children, rows and columns, then add
 * rows one at a time, with a counter that starts at -1 and is incremented as each row is created.
 * Labels come from resource strings expanded through GlobalState.ExpandTemplateSegments and from
 * the planetNames and UnitLabels arrays, and the TableLabels field is rebuilt along the way. Every
 * numeric cell is filled by AppendDegreeText, which splits one double into three two-digit fields
 * with unit labels between them, and the separator helpers run last, once the final row count is
 * known.
 */
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Horoscope
{
	/// <summary>
	/// LeoPlanetDegree.xaml에 대한 상호 작용 논리
	/// </summary>
	public sealed partial class LeoPlanetDegree : System.Windows.Controls.UserControl
	{
		/// <summary>
		/// Lays out nine rows. Row 0 is the header, rows 1 to 7 show planetNames[1] to
		/// planetNames[7] (index 0 is skipped in this layout), and row 8 is a summary built from
		/// BaseDegree, SpanDegree and CycleDegree. Column 3 is filled only in the header and
		/// summary rows.
		/// </summary>
		void BuildCompactGrid()
		{
			// Clearing the children and both definition collections first makes a rebuild replace
			// the previous table instead of stacking cells onto it. BuildFullGrid does the same,
			// so either builder can safely follow the other.
			ChartGrid.Children.Clear();
			ChartGrid.RowDefinitions.Clear();
			ChartGrid.ColumnDefinitions.Clear();

			Viewbox viewBox = new Viewbox();
			viewBox.Stretch = Stretch.Uniform;

			// A new ColumnDefinition has the default width of one star, so the five columns share
			// the available width equally; new RowDefinitions likewise default to one star and
			// share the height.
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

			TextBlock ApiTxt;
			// RowIndex starts at -1 and is incremented right after each RowDefinition is added, so
			// it always names the row that was just created and ends as the index of the last row.
			int RowIndex = -1;
			// captionRes is read here only to fill TableLabels[10]; when FirstTabNo is 5 it must
			// have at least 6 entries.
			string[] captionRes = GlobalState.ExpandTemplateSegments(resources.GetString("LongevityOptNm"), ref resources);

			// TableLabels holds 11 entries here and 12 in the full layout. Entry 10 is filled only when
			// FirstTabNo is 3 or 5, and otherwise stays null.
			TableLabels = new string[11];

			// The loop starts at planetNames[1], so TableLabels[0..6] hold planetNames[1..7], the
			// same names the seven planet rows show below.
			for (byte i = 0; i < 7; i++)
				TableLabels[i] = planetNames[i + 1];
			// These three reads require UnitLabels to have at least 8 entries in this layout.
			TableLabels[7] = UnitLabels[5];
			TableLabels[8] = UnitLabels[6];
			TableLabels[9] = UnitLabels[7];

			if (FirstTabNo == 3)
				TableLabels[10] = captionRes[3];
			else if (FirstTabNo == 5)
				TableLabels[10] = captionRes[5];

			// HeaderLabels needs at least 7 entries in this layout, because the header row reads
			// indices 0, 1, 6 and 5.
			HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("LongevityStrNm"), ref resources);

			if (SignIndex == 0 || SignIndex == 11)
				TextFontSize = (int)fontSettings.TextSize22;
			else
				TextFontSize = (int)(fontSettings.TextSize22 - 3);

			// Header row, row 0. Columns 0, 1, 2 and 4 use ThemeColor03 with the size-22 font,
			// centred; column 3 is styled differently.
			ChartGrid.RowDefinitions.Add(new RowDefinition());
			RowIndex++;
			ApiTxt = new TextBlock();
			ApiTxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			ApiTxt.FontSize = fontSettings.TextSize22;
			ApiTxt.FontFamily = fontSettings.TextFamily22;
			Grid.SetRow(ApiTxt, RowIndex);
			Grid.SetColumn(ApiTxt, 0);
			ApiTxt.HorizontalAlignment = HorizontalAlignment.Center;
			ApiTxt.VerticalAlignment = VerticalAlignment.Center;
			ApiTxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
			ApiTxt.Text = HeaderLabels[0];
			ChartGrid.Children.Add(ApiTxt);

			ApiTxt = new TextBlock();
			ApiTxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			ApiTxt.FontSize = fontSettings.TextSize22;
			ApiTxt.FontFamily = fontSettings.TextFamily22;
			Grid.SetRow(ApiTxt, RowIndex);
			Grid.SetColumn(ApiTxt, 1);
			ApiTxt.HorizontalAlignment = HorizontalAlignment.Center;
			ApiTxt.VerticalAlignment = VerticalAlignment.Center;
			ApiTxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
			ApiTxt.Text = HeaderLabels[1];
			ChartGrid.Children.Add(ApiTxt);

			ApiTxt = new TextBlock();
			ApiTxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			ApiTxt.FontSize = fontSettings.TextSize22;
			ApiTxt.FontFamily = fontSettings.TextFamily22;
			Grid.SetRow(ApiTxt, RowIndex);
			Grid.SetColumn(ApiTxt, 2);
			ApiTxt.HorizontalAlignment = HorizontalAlignment.Center;
			ApiTxt.VerticalAlignment = VerticalAlignment.Center;
			ApiTxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
			ApiTxt.Text = HeaderLabels[6];
			ChartGrid.Children.Add(ApiTxt);

			ApiTxt = new TextBlock();
			ApiTxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
			ApiTxt.FontSize = fontSettings.TextSize21;
			ApiTxt.FontFamily = fontSettings.TextFamily21;
			Grid.SetRow(ApiTxt, RowIndex);
			Grid.SetColumn(ApiTxt, 3);
			ApiTxt.HorizontalAlignment = HorizontalAlignment.Left;
			ApiTxt.VerticalAlignment = VerticalAlignment.Center;
			ApiTxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
			// In this layout the column 3 heading comes from TableLabels[9] rather than from
			// HeaderLabels. It uses the label colour and font, not the header style.
			ApiTxt.Text = TableLabels[9];
			ChartGrid.Children.Add(ApiTxt);

			ApiTxt = new TextBlock();
			ApiTxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			ApiTxt.FontSize = fontSettings.TextSize22;
			ApiTxt.FontFamily = fontSettings.TextFamily22;
			Grid.SetRow(ApiTxt, RowIndex);
			Grid.SetColumn(ApiTxt, 4);
			ApiTxt.HorizontalAlignment = HorizontalAlignment.Center;
			ApiTxt.VerticalAlignment = VerticalAlignment.Center;
			ApiTxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
			ApiTxt.Text = HeaderLabels[5];
			ChartGrid.Children.Add(ApiTxt);

			if (SignIndex == 0 || SignIndex == 11)
				TextFontSize = (int)fontSettings.TextSize23;
			else
				TextFontSize = (int)(fontSettings.TextSize23 - 3);

			// Rows 1 to 7, one per planet. Only columns 0, 1, 2 and 4 receive a cell on these
			// rows; column 3 gets none.
			for (int i = 0; i < 7; i++)
			{
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				RowIndex++;

				// Each cell gets a fresh TextBlock. AppendDegreeText adds Runs to its Inlines
				// without clearing them, so reusing a block would place the new value after the
				// old one.
				ApiTxt = new TextBlock();
				ApiTxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
				ApiTxt.FontSize = fontSettings.TextSize21;
				ApiTxt.FontFamily = fontSettings.TextFamily21;
				Grid.SetRow(ApiTxt, RowIndex);
				Grid.SetColumn(ApiTxt, 0);
				ApiTxt.HorizontalAlignment = HorizontalAlignment.Left;
				ApiTxt.VerticalAlignment = VerticalAlignment.Center;
				ApiTxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				// planetNames[i + 1] is the same string as TableLabels[i], and with i up to 6
				// planetNames needs at least 8 entries.
				ApiTxt.Text = planetNames[i + 1];
				ChartGrid.Children.Add(ApiTxt);

				ApiTxt = new TextBlock();
				ApiTxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				ApiTxt.FontSize = fontSettings.TextSize23;
				ApiTxt.FontFamily = fontSettings.TextFamily23;
				Grid.SetRow(ApiTxt, RowIndex);
				Grid.SetColumn(ApiTxt, 1);
				ApiTxt.HorizontalAlignment = HorizontalAlignment.Left;
				ApiTxt.VerticalAlignment = VerticalAlignment.Center;
				ApiTxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				// pindaYears, ColumnTwoValues and ColumnThreeValues must each hold at least 7 entries,
				// indexed from 0 to 6.
				AppendDegreeText(pindaYears[i], ref ApiTxt);
				ChartGrid.Children.Add(ApiTxt);

				ApiTxt = new TextBlock();
				ApiTxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				ApiTxt.FontSize = fontSettings.TextSize23;
				ApiTxt.FontFamily = fontSettings.TextFamily23;
				Grid.SetRow(ApiTxt, RowIndex);
				Grid.SetColumn(ApiTxt, 2);
				ApiTxt.HorizontalAlignment = HorizontalAlignment.Center;
				ApiTxt.VerticalAlignment = VerticalAlignment.Center;
				ApiTxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				// Column 2 reads ColumnTwoValues here, whereas the full table puts ColumnTwoValues
				// in column 3 and ColumnTwoAltValues in column 2.
				AppendDegreeText(ColumnTwoValues[i], ref ApiTxt);
				ChartGrid.Children.Add(ApiTxt);

				ApiTxt = new TextBlock();
				ApiTxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				ApiTxt.FontSize = fontSettings.TextSize23;
				ApiTxt.FontFamily = fontSettings.TextFamily23;
				Grid.SetRow(ApiTxt, RowIndex);
				Grid.SetColumn(ApiTxt, 4);
				ApiTxt.HorizontalAlignment = HorizontalAlignment.Center;
				ApiTxt.VerticalAlignment = VerticalAlignment.Center;
				ApiTxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				// Column 4 shows ColumnThreeValues in both layouts.
				AppendDegreeText(ColumnThreeValues[i], ref ApiTxt);
				ChartGrid.Children.Add(ApiTxt);
			}

			// Summary row, row 8. Its four value cells set no font or colour on the TextBlock
			// itself. Every Run that AppendDegreeText adds carries its own family, size and
			// ThemeColor10 brush, and those decide how the cells look.
			ChartGrid.RowDefinitions.Add(new RowDefinition());
			RowIndex++;

			ApiTxt = new TextBlock();
			ApiTxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
			ApiTxt.FontSize = fontSettings.TextSize21;
			ApiTxt.FontFamily = fontSettings.TextFamily21;
			Grid.SetRow(ApiTxt, RowIndex);
			Grid.SetColumn(ApiTxt, 0);
			ApiTxt.HorizontalAlignment = HorizontalAlignment.Left;
			ApiTxt.VerticalAlignment = VerticalAlignment.Center;
			ApiTxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
			// The summary caption is UnitLabels[7] by way of TableLabels[7], styled like the
			// planet names above it.
			ApiTxt.Text = TableLabels[7];
			ChartGrid.Children.Add(ApiTxt);

			ApiTxt = new TextBlock();
			Grid.SetRow(ApiTxt, RowIndex);
			Grid.SetColumn(ApiTxt, 1);
			ApiTxt.HorizontalAlignment = HorizontalAlignment.Left;
			ApiTxt.VerticalAlignment = VerticalAlignment.Center;
			ApiTxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
			AppendDegreeText(BaseDegree, ref ApiTxt);
			ChartGrid.Children.Add(ApiTxt);

			ApiTxt = new TextBlock();
			Grid.SetRow(ApiTxt, RowIndex);
			Grid.SetColumn(ApiTxt, 2);
			ApiTxt.HorizontalAlignment = HorizontalAlignment.Left;
			ApiTxt.VerticalAlignment = VerticalAlignment.Center;
			ApiTxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
			// Shows the difference of two fields. For example, BaseDegree 70 and SpanDegree 10.5
			// give 59.5, which AppendDegreeText writes as 59, 06 and 02.
			AppendDegreeText(BaseDegree - SpanDegree, ref ApiTxt);
			ChartGrid.Children.Add(ApiTxt);

			ApiTxt = new TextBlock();
			Grid.SetRow(ApiTxt, RowIndex);
			Grid.SetColumn(ApiTxt, 3);
			ApiTxt.HorizontalAlignment = HorizontalAlignment.Left;
			ApiTxt.VerticalAlignment = VerticalAlignment.Center;
			ApiTxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
			AppendDegreeText(CycleDegree, ref ApiTxt);
			ChartGrid.Children.Add(ApiTxt);

			ApiTxt = new TextBlock();
			Grid.SetRow(ApiTxt, RowIndex);
			Grid.SetColumn(ApiTxt, 4);
			ApiTxt.HorizontalAlignment = HorizontalAlignment.Left;
			ApiTxt.VerticalAlignment = VerticalAlignment.Center;
			ApiTxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
			// Shows a sum. For example, SpanDegree 10.5 and CycleDegree 20 give 30.5, written as
			// 30, 06 and 02.
			AppendDegreeText(SpanDegree + CycleDegree, ref ApiTxt);
			ChartGrid.Children.Add(ApiTxt);

			// These calls come after every row has been added, because RowIndex + 1 is the full
			// row count only at this point: 9 in this layout (header, seven planet rows, summary).
			// tmp is 1, and tmp + 1 is 2 in the last two calls.
			int tmp = 1;
			AddVerticalSeparators(ref ChartGrid, 0, RowIndex + 1, tmp);
			AddHorizontalSeparators(ref ChartGrid, new[] { 0 }, tmp + 1, 1);
			AddHorizontalSeparatorsFrom(ref ChartGrid, 1, tmp + 1, RowIndex);
		}

		/// <summary>
		/// Lays out ten rows. Row 0 is the header, rows 1 to 8 show planetNames[0] to
		/// planetNames[7], and row 9 is a summary. Unlike the compact table, every planet row fills
		/// all five columns, and the summary row shows BaseDegree, LastDegreeC, LastDegreeB and
		/// LastDegreeA in columns 1 to 4.
		/// </summary>
		void BuildFullGrid()
		{
			ChartGrid.Children.Clear();
			ChartGrid.RowDefinitions.Clear();
			ChartGrid.ColumnDefinitions.Clear();

			Viewbox viewBox = new Viewbox();
			viewBox.Stretch = Stretch.Uniform;

			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

			TextBlock ApiTxt;
			int RowIndex = -1;
			// Here captionRes needs at least 5 entries, since only index 4 is read, for
			// TableLabels[11].
			string[] captionRes = GlobalState.ExpandTemplateSegments(resources.GetString("LongevityOptNm"), ref resources);

			// All twelve entries are filled without conditions. TableLabels[0..7] match
			// planetNames[0..7], and entries 8 to 11 take UnitLabels 5, 8 and 6 and then
			// captionRes[4], so UnitLabels needs at least 9 entries here.
			TableLabels = new string[12];

			for (byte i = 0; i < 8; i++)
				TableLabels[i] = planetNames[i];
			TableLabels[8] = UnitLabels[5];
			TableLabels[9] = UnitLabels[8];
			TableLabels[10] = UnitLabels[6];
			TableLabels[11] = captionRes[4];

			// HeaderLabels needs at least 9 entries in this layout. The header reads indices 0, 1,
			// 8, 6 and 5, and the summary caption reads 5 again.
			HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("LongevityStrNm"), ref resources);

			if (SignIndex == 0 || SignIndex == 11)
				TextFontSize = (int)fontSettings.TextSize22;
			else
				TextFontSize = (int)(fontSettings.TextSize22 - 3);

			ChartGrid.RowDefinitions.Add(new RowDefinition());
			RowIndex++;
			ApiTxt = new TextBlock();
			ApiTxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			ApiTxt.FontSize = fontSettings.TextSize22;
			ApiTxt.FontFamily = fontSettings.TextFamily22;
			Grid.SetRow(ApiTxt, RowIndex);
			Grid.SetColumn(ApiTxt, 0);
			ApiTxt.HorizontalAlignment = HorizontalAlignment.Center;
			ApiTxt.VerticalAlignment = VerticalAlignment.Center;
			ApiTxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
			ApiTxt.Text = HeaderLabels[0];
			ChartGrid.Children.Add(ApiTxt);

			ApiTxt = new TextBlock();
			ApiTxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			ApiTxt.FontSize = fontSettings.TextSize22;
			ApiTxt.FontFamily = fontSettings.TextFamily22;
			Grid.SetRow(ApiTxt, RowIndex);
			Grid.SetColumn(ApiTxt, 1);
			ApiTxt.HorizontalAlignment = HorizontalAlignment.Center;
			ApiTxt.VerticalAlignment = VerticalAlignment.Center;
			ApiTxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
			ApiTxt.Text = HeaderLabels[1];
			ChartGrid.Children.Add(ApiTxt);

			ApiTxt = new TextBlock();
			ApiTxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			ApiTxt.FontSize = fontSettings.TextSize22;
			ApiTxt.FontFamily = fontSettings.TextFamily22;
			Grid.SetRow(ApiTxt, RowIndex);
			Grid.SetColumn(ApiTxt, 2);
			ApiTxt.HorizontalAlignment = HorizontalAlignment.Center;
			ApiTxt.VerticalAlignment = VerticalAlignment.Center;
			ApiTxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
			ApiTxt.Text = HeaderLabels[8];
			ChartGrid.Children.Add(ApiTxt);

			// The column 3 heading comes from HeaderLabels[6], with the label colour ThemeColor05,
			// the size-21 font and left alignment. This matches the style the compact table gives
			// its TableLabels[9] heading.
			ApiTxt = new TextBlock();
			ApiTxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
			ApiTxt.FontSize = fontSettings.TextSize21;
			ApiTxt.FontFamily = fontSettings.TextFamily21;
			Grid.SetRow(ApiTxt, RowIndex);
			Grid.SetColumn(ApiTxt, 3);
			ApiTxt.HorizontalAlignment = HorizontalAlignment.Left;
			ApiTxt.VerticalAlignment = VerticalAlignment.Center;
			ApiTxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
			ApiTxt.Text = HeaderLabels[6];
			ChartGrid.Children.Add(ApiTxt);

			ApiTxt = new TextBlock();
			ApiTxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			ApiTxt.FontSize = fontSettings.TextSize22;
			ApiTxt.FontFamily = fontSettings.TextFamily22;
			Grid.SetRow(ApiTxt, RowIndex);
			Grid.SetColumn(ApiTxt, 4);
			ApiTxt.HorizontalAlignment = HorizontalAlignment.Center;
			ApiTxt.VerticalAlignment = VerticalAlignment.Center;
			ApiTxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
			ApiTxt.Text = HeaderLabels[5];
			ChartGrid.Children.Add(ApiTxt);

			// yrs, ColumnTwoAltValues, ColumnTwoValues and ColumnThreeValues must each hold at
			// least 8 entries.
			for (int i = 0; i < 8; i++)
			{
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				RowIndex++;

				ApiTxt = new TextBlock();
				ApiTxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
				ApiTxt.FontSize = fontSettings.TextSize21;
				ApiTxt.FontFamily = fontSettings.TextFamily21;
				Grid.SetRow(ApiTxt, RowIndex);
				Grid.SetColumn(ApiTxt, 0);
				ApiTxt.HorizontalAlignment = HorizontalAlignment.Left;
				ApiTxt.VerticalAlignment = VerticalAlignment.Center;
				ApiTxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				// In this layout planetNames is read from index 0, so row i + 1 shows
				// planetNames[i].
				ApiTxt.Text = planetNames[i];
				ChartGrid.Children.Add(ApiTxt);

				// Column 1 has no font or colour of its own, because the Runs from
				// AppendDegreeText supply them. It is left-aligned, while columns 2 to 4 are
				// centred.
				ApiTxt = new TextBlock();
				Grid.SetRow(ApiTxt, RowIndex);
				Grid.SetColumn(ApiTxt, 1);
				ApiTxt.HorizontalAlignment = HorizontalAlignment.Left;
				ApiTxt.VerticalAlignment = VerticalAlignment.Center;
				ApiTxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				AppendDegreeText(yrs[i], ref ApiTxt);
				ChartGrid.Children.Add(ApiTxt);

				ApiTxt = new TextBlock();
				ApiTxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				ApiTxt.FontSize = fontSettings.TextSize23;
				ApiTxt.FontFamily = fontSettings.TextFamily23;
				Grid.SetRow(ApiTxt, RowIndex);
				Grid.SetColumn(ApiTxt, 2);
				ApiTxt.HorizontalAlignment = HorizontalAlignment.Center;
				ApiTxt.VerticalAlignment = VerticalAlignment.Center;
				ApiTxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				AppendDegreeText(ColumnTwoAltValues[i], ref ApiTxt);
				ChartGrid.Children.Add(ApiTxt);

				ApiTxt = new TextBlock();
				ApiTxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				ApiTxt.FontSize = fontSettings.TextSize23;
				ApiTxt.FontFamily = fontSettings.TextFamily23;
				Grid.SetRow(ApiTxt, RowIndex);
				Grid.SetColumn(ApiTxt, 3);
				ApiTxt.HorizontalAlignment = HorizontalAlignment.Center;
				ApiTxt.VerticalAlignment = VerticalAlignment.Center;
				ApiTxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				AppendDegreeText(ColumnTwoValues[i], ref ApiTxt);
				ChartGrid.Children.Add(ApiTxt);

				ApiTxt = new TextBlock();
				ApiTxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				ApiTxt.FontSize = fontSettings.TextSize23;
				ApiTxt.FontFamily = fontSettings.TextFamily23;
				Grid.SetRow(ApiTxt, RowIndex);
				Grid.SetColumn(ApiTxt, 4);
				ApiTxt.HorizontalAlignment = HorizontalAlignment.Center;
				ApiTxt.VerticalAlignment = VerticalAlignment.Center;
				ApiTxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				AppendDegreeText(ColumnThreeValues[i], ref ApiTxt);
				ChartGrid.Children.Add(ApiTxt);
			}

			// Summary row, row 9.
			ChartGrid.RowDefinitions.Add(new RowDefinition());
			RowIndex++;

			// The value set here is overwritten by the next AppendDegreeText call, which resets
			// TextFontSize from TextSize23.
			if (SignIndex == 0 || SignIndex == 11)
				TextFontSize = (int)fontSettings.TextSize22;
			else
				TextFontSize = (int)(fontSettings.TextSize22 - 3);

			ApiTxt = new TextBlock();
			ApiTxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
			ApiTxt.FontSize = fontSettings.TextSize21;
			ApiTxt.FontFamily = fontSettings.TextFamily21;
			Grid.SetRow(ApiTxt, RowIndex);
			Grid.SetColumn(ApiTxt, 0);
			ApiTxt.HorizontalAlignment = HorizontalAlignment.Center;
			ApiTxt.VerticalAlignment = VerticalAlignment.Center;
			ApiTxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
			// The summary caption in column 0 reuses HeaderLabels[5], the same text that heads
			// column 4. Like the header cells, it is centred rather than left-aligned like the
			// planet names.
			ApiTxt.Text = HeaderLabels[5];
			ChartGrid.Children.Add(ApiTxt);

			ApiTxt = new TextBlock();
			ApiTxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
			ApiTxt.FontSize = fontSettings.TextSize23;
			ApiTxt.FontFamily = fontSettings.TextFamily23;
			Grid.SetRow(ApiTxt, RowIndex);
			Grid.SetColumn(ApiTxt, 1);
			ApiTxt.HorizontalAlignment = HorizontalAlignment.Center;
			ApiTxt.VerticalAlignment = VerticalAlignment.Center;
			ApiTxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
			AppendDegreeText(BaseDegree, ref ApiTxt);
			ChartGrid.Children.Add(ApiTxt);

			ApiTxt = new TextBlock();
			ApiTxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
			ApiTxt.FontSize = fontSettings.TextSize23;
			ApiTxt.FontFamily = fontSettings.TextFamily23;
			Grid.SetRow(ApiTxt, RowIndex);
			Grid.SetColumn(ApiTxt, 2);
			ApiTxt.HorizontalAlignment = HorizontalAlignment.Center;
			ApiTxt.VerticalAlignment = VerticalAlignment.Center;
			ApiTxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
			AppendDegreeText(LastDegreeC, ref ApiTxt);
			ChartGrid.Children.Add(ApiTxt);

			ApiTxt = new TextBlock();
			ApiTxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
			ApiTxt.FontSize = fontSettings.TextSize23;
			ApiTxt.FontFamily = fontSettings.TextFamily23;
			Grid.SetRow(ApiTxt, RowIndex);
			Grid.SetColumn(ApiTxt, 3);
			ApiTxt.HorizontalAlignment = HorizontalAlignment.Center;
			ApiTxt.VerticalAlignment = VerticalAlignment.Center;
			ApiTxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
			AppendDegreeText(LastDegreeB, ref ApiTxt);
			ChartGrid.Children.Add(ApiTxt);

			ApiTxt = new TextBlock();
			ApiTxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
			ApiTxt.FontSize = fontSettings.TextSize23;
			ApiTxt.FontFamily = fontSettings.TextFamily23;
			Grid.SetRow(ApiTxt, RowIndex);
			Grid.SetColumn(ApiTxt, 4);
			ApiTxt.HorizontalAlignment = HorizontalAlignment.Center;
			ApiTxt.VerticalAlignment = VerticalAlignment.Center;
			ApiTxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
			AppendDegreeText(LastDegreeA, ref ApiTxt);
			ChartGrid.Children.Add(ApiTxt);

			// RowIndex + 1 is 10 here: the header, eight planet rows and the summary row.
			int tmp = 1;
			AddVerticalSeparators(ref ChartGrid, 0, RowIndex + 1, tmp);
			AddHorizontalSeparators(ref ChartGrid, new[] { 0 }, tmp + 1, 1);
			AddHorizontalSeparatorsFrom(ref ChartGrid, 1, tmp + 1, RowIndex);
		}

		/// <summary>
		/// Appends six Runs to LeoTex: three two-digit fields, each followed by a UnitLabels entry
		/// (2, 3 and 4 in turn). The whole part of inAge is the first field. The fraction times
		/// 365/30 gives the second field, from 0 to 12. What remains of that times 30 gives the
		/// third field, from 0 to 29. For example, 12.5 gives 12, then 0.5 × 365 / 30 = 6.083 gives
		/// 06, then 0.083 × 30 = 2.5 gives 02.
		/// </summary>
		void AppendDegreeText(double inAge, ref TextBlock LeoTex)
		{
			// This recomputes TextFontSize on every call, so the digit size always follows TextSize23
			// whatever the caller set before. SignIndex 0 and 11 keep the full size, and every
			// other value is 3 points smaller.
			if (SignIndex == 0 || SignIndex == 11)
				TextFontSize = (int)fontSettings.TextSize23;
			else
				TextFontSize = (int)(fontSettings.TextSize23 - 3);

			Run tmp;

			// The digits use TextFamily25 at size TextFontSize, while the unit labels use TextFamily23 at
			// the full TextSize23. The digits can therefore be smaller than the labels beside
			// them.
			tmp = new Run();
			tmp.FontFamily = fontSettings.TextFamily25;
			// D2 pads to at least two digits but never truncates, so 7 shows as 07 and 120 as 120.
			// The (int) cast truncates toward zero and D2 keeps a minus sign, so an input of -0.5
			// is written as 00, -06 and -02.
			tmp.Text = string.Format("{0:D2}", (int)inAge);
			tmp.FontSize = TextFontSize;
			tmp.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
			LeoTex.Inlines.Add(tmp);

			tmp = new Run();
			tmp.FontFamily = fontSettings.TextFamily23;
			// A space follows the first and second unit labels but not the last, so nothing trails
			// the third field.
			tmp.Text = UnitLabels[2] + " ";
			tmp.FontSize = fontSettings.TextSize23;
			tmp.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
			LeoTex.Inlines.Add(tmp);

			// Only the fractional part is scaled here. A fraction in [0, 1) times 365/30 stays
			// below about 12.17, and its whole part becomes the second field.
			inAge = (inAge - (int)inAge) * 365 / 30;

			tmp = new Run();
			tmp.FontFamily = fontSettings.TextFamily25;
			tmp.Text = string.Format("{0:D2}", (int)inAge);
			tmp.FontSize = TextFontSize;
			tmp.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
			LeoTex.Inlines.Add(tmp);

			tmp = new Run();
			tmp.FontFamily = fontSettings.TextFamily23;
			tmp.Text = UnitLabels[3] + " ";
			tmp.FontSize = fontSettings.TextSize23;
			tmp.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
			LeoTex.Inlines.Add(tmp);

			// The fraction left after the second field is multiplied by 30, and its whole part,
			// from 0 to 29, becomes the third field.
			inAge = (inAge - (int)inAge) * 30;

			tmp = new Run();
			tmp.FontFamily = fontSettings.TextFamily25;
			tmp.Text = string.Format("{0:D2}", (int)inAge);
			tmp.FontSize = TextFontSize;
			tmp.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
			LeoTex.Inlines.Add(tmp);

			tmp = new Run();
			tmp.FontFamily = fontSettings.TextFamily23;
			tmp.Text = UnitLabels[4];
			tmp.FontSize = fontSettings.TextSize23;
			tmp.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
			LeoTex.Inlines.Add(tmp);
		}
	}
}
