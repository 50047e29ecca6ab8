/*
 * Builds the printed compatibility-matching section of a page. It has three parts: a stretched
 * title, a seven-column Ashtakoot table comparing two charts, and a bar graph of the same scores.
 * The table builder and the graph builder each create their own DallaRa.Matrimony and call
 * CallAshtakootChartCalc, which returns per-row codes for each partner, dosha flags, per-row
 * scores and a total. Both builders call ComputeScale before deriving margins and font sizes, and
 * they overwrite the shared SmallFontSize2 field. Each one finishes by adding a margin-positioned
 * container Grid to Page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Resources;

namespace Horoscope
{
	/// <summary>
	/// LeoPrinting.xaml の相互作用ロジック
	/// </summary>
	public sealed partial class LeoPrinting : UserControl
	{
		// -----------------------------------------------------------------
		private void PrintMatchHeader(double left, double right, double top, double bottom, double width, double height)
		{
			// ExpandTemplateSegments turns the PrnMatchStr resource into an array of segments, and
			// only segment 0 becomes the header title. BuildAshtakootGrid reads segments 1, 2 and
			// 3 of the same resource, so it must expand to at least four segments.
			string[] titles = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMatchStr"), ref LanguageResources);
			AddStretchedTitle(titles[0], left, right, top, bottom, width, height);
		}
		/// <summary>
		/// Lays the table out as rows 0-1 for the spanning title, row 2 for column headings, rows
		/// 3-10 for the eight factors and row 11 for the totals footer.
		/// </summary>
		private void BuildAshtakootGrid(double left, double right, double top, double bottom, double width, double height)
		{
			double leftEdge = left;				// 左
			double rightMargin = right;			// 右
			double bottomMargin = bottom;		// 下
			//
			BaseOffset = 0;
			// ComputeScale runs before the margin scaling and before ScaleX and ScaleY are read
			// for the font sizes below.
			ComputeScale(width, height);							// Width & Height
			double leftMargin = ScaleHorizontal(leftEdge);				// 左
			double topMargin = ScaleVertical(top);					// 上
			//
			double scale = ScaleX;						// 倍率比較まとめ
			// The smaller of the two scales is used so text fits in both directions. For example,
			// ScaleX 1.2 and ScaleY 0.9 give scale 0.9, and with BaseSize 10 and Padding 2 the
			// cast truncates 12 × 0.9 = 10.8 to a font size of 10.
			if (ScaleX > ScaleY) { scale = ScaleY; }
			SmallFontSize2 = (int)((BaseSize + Padding) * scale);
			HeaderFontSize = (int)((HeaderFontBase + Padding) * scale);
			LabelFontSize = (int)((LabelBaseSize + Padding) * scale);
			TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
			CellFontSize = (int)((ValueBaseSize + Padding) * scale);
			//
			short[] maleCodes = null, femaleCodes = null;
			string[] doshaFlags = null, scores = null;
			string totalScore = null;
			string mark = "";
			string maleText = "";
			string femaleText = "";
			int row;
			//
			Latitudes = GlobalState.ExpandTemplateSegments(string.Concat(new string[] { LanguageResources.GetString("tMatching"), GlobalState.SegmentSeparator, GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMatchStr"), ref LanguageResources)[1], GlobalState.SegmentSeparator, GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMatchStr"), ref LanguageResources)[2] }), ref LanguageResources);
			// HeaderTexts supplies the eight factor labels, indexed 0-7 in the label loop, so it
			// needs at least eight segments.
			HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lAshtakootMatching"), ref LanguageResources);
			//
			// 全体
			Grid table = new Grid();
			table.Width = width * WidthScale;
			table.Height = height * HeightScale;
			// Seven fixed column widths, scaled by ScaleX. Every Grid.SetColumn below (0-6), the
			// title span of 7 and lastColumn = 6 assume exactly this count.
			foreach (double columnWidth in new double[] { 65, 85, 80, 80, 80, 60, 100 })
			{
				ColumnDefinition column = new ColumnDefinition();
				column.Width = new GridLength(columnWidth * ScaleX);
				table.ColumnDefinitions.Add(column);
			}
			// Starting at -1 lets each "add RowDefinition, then row++" pair leave row equal to the
			// index of the row just added, here 0.
			row = -1;
			table.RowDefinitions.Add(new RowDefinition());
			row++;
			//
			Grid container = new Grid();
			container.RowDefinitions.Add(new RowDefinition());
			container.ColumnDefinitions.Add(new ColumnDefinition());
			Viewbox viewbox = new Viewbox();
			container.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
			container.Width = width * WidthScale;
			container.Height = height * HeightScale;
			container.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			Grid.SetRow(viewbox, 0);
			Grid.SetColumn(viewbox, 0);
			viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			viewbox.Stretch = System.Windows.Media.Stretch.Fill;
			//
			DallaRa.Matrimony matrimony = new DallaRa.Matrimony();
			//
			matrimony.CallAshtakootChartCalc(out maleCodes, out femaleCodes, out doshaFlags, out scores, out totalScore);	// 呼出し
			// Only entry 0 of yesNoNames is used, for rows with a dosha flag. matchAreas is
			// indexed 0-7 for the last column, so it needs eight segments.
			string[] yesNoNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroYesNoNm"), ref LanguageResources);
			string[] matchAreas = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMatchArea"), ref LanguageResources);
			//
			table.RowDefinitions.Add(new RowDefinition());
			row++;
			//
			// MatchMakingArea
			TextBlock text = new TextBlock();
			text.FontSize = TitleFontSize2;
			text.FontFamily = Fonts.TextFamily06;
			text.FontWeight = GetFontWeight(Fonts.TextStyle06);
			text.FontStyle = GetFontStyle(Fonts.TextStyle06);
			Grid.SetRow(text, 0);
			Grid.SetColumn(text, 0);
			// Spanning all seven columns and two rows centres the title across the whole table
			// width.
			Grid.SetColumnSpan(text, 7);
			Grid.SetRowSpan(text, 2);
			text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			text.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMatchStr"), ref LanguageResources)[3];
			table.Children.Add(text);
			// This third row, index 2, holds the column headings built next.
			table.RowDefinitions.Add(new RowDefinition());
			row++;
			//
			// 見出し
			for (short i = 0; i < 5; i++)
			{
				// Headings for columns 0-4 come from Latitudes 0-4. Latitudes[5] is skipped here
				// because it labels the footer instead.
				text = new TextBlock();
				text.FontSize = HeaderFontSize;
				text.FontFamily = Fonts.TextFamily08;
				text.FontWeight = GetFontWeight(Fonts.TextStyle08);
				text.FontStyle = GetFontStyle(Fonts.TextStyle08);
				Grid.SetRow(text, row);
				Grid.SetColumn(text, i);
				// Columns 0-2 are left-aligned with the BorderPadLeft inset, while columns 3 and 4
				// are centred like the numeric cells beneath them.
				if (i < 3)
				{
					text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
					text.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
				}
				else
				{
					text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				}
				text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				text.Text = Latitudes[i];
				table.Children.Add(text);
			}
			//
			text = new TextBlock();
			text.FontSize = HeaderFontSize;
			text.FontFamily = Fonts.TextFamily08;
			text.FontWeight = GetFontWeight(Fonts.TextStyle08);
			text.FontStyle = GetFontStyle(Fonts.TextStyle08);
			Grid.SetRow(text, row);
			Grid.SetColumn(text, 5);
			text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			text.Text = Latitudes[6];
			table.Children.Add(text);
			//
			text = new TextBlock();
			text.FontSize = HeaderFontSize;
			text.FontFamily = Fonts.TextFamily08;
			text.FontWeight = GetFontWeight(Fonts.TextStyle08);
			text.FontStyle = GetFontStyle(Fonts.TextStyle08);
			Grid.SetRow(text, row);
			Grid.SetColumn(text, 6);
			text.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
			text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			text.Margin = new Thickness(0, 0, BorderPadRight, 0);
			text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			text.Text = Latitudes[7];
			table.Children.Add(text);
			//
			// 阿修加
			for (short i = 0; i <= 7; i++)
			{
				// Each pass appends one row, so the eight labels land on rows 3 through 10 and row
				// ends at 10.
				table.RowDefinitions.Add(new RowDefinition());
				row++;
				text = new TextBlock();
				text.FontSize = LabelFontSize;
				text.FontFamily = Fonts.TextFamily03;
				text.FontWeight = GetFontWeight(Fonts.TextStyle03);
				text.FontStyle = GetFontStyle(Fonts.TextStyle03);
				Grid.SetRow(text, row);
				Grid.SetColumn(text, 0);
				text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				text.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
				text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
				text.Text = HeaderTexts[i];
				table.Children.Add(text);
			}
			//
			row = 2;
			// Row was reset to 2 above because the label loop left it at 10. The row++ inside this
			// loop then puts factor i back on row 3 + i, next to its label.
			for (short i = 0; i <= 7; i++)
			{
				// Each factor index selects its own name table for the two codes. Cases 2 and 4
				// add 1 to the code, so code 0 reads entry 1 of StarNames or PlanetNames, while
				// the other cases index directly. Both code arrays need at least eight entries.
				switch (i)
				{
					case 0:
						maleText = PlanetNames3[maleCodes[i]];
						femaleText = PlanetNames3[femaleCodes[i]];
						break;
					case 1:
						maleText = SignNames2[maleCodes[i]];
						femaleText = SignNames2[femaleCodes[i]];
						break;
					case 2:
						maleText = StarNames[maleCodes[i] + 1];
						femaleText = StarNames[femaleCodes[i] + 1];
						break;
					case 3:
						maleText = YoniNames[maleCodes[i]];
						femaleText = YoniNames[femaleCodes[i]];
						break;
					case 4:
						maleText = PlanetNames[maleCodes[i] + 1];
						femaleText = PlanetNames[femaleCodes[i] + 1];
						break;
					case 5:
						maleText = GanNames[maleCodes[i]];
						femaleText = GanNames[femaleCodes[i]];
						break;
					case 6:
						maleText = RasiNames[maleCodes[i]];
						femaleText = RasiNames[femaleCodes[i]];
						break;
					case 7:
						maleText = NadiNames[maleCodes[i]];
						femaleText = NadiNames[femaleCodes[i]];
						break;
				}
				// Row is advanced after the names are chosen and before any cell is placed, so all
				// six cells of factor i share row 3 + i.
				row++;
				//
				// 阿修加：彼
				text = new TextBlock();
				text.FontSize = SmallFontSize2;
				text.FontFamily = Fonts.TextFamily05;
				text.FontWeight = GetFontWeight(Fonts.TextStyle05);
				text.FontStyle = GetFontStyle(Fonts.TextStyle05);
				Grid.SetRow(text, row);
				Grid.SetColumn(text, 1);
				text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				text.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
				text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				text.Text = maleText;
				table.Children.Add(text);
				//
				// 阿修加：彼女
				text = new TextBlock();
				text.FontSize = SmallFontSize2;
				text.FontFamily = Fonts.TextFamily05;
				text.FontWeight = GetFontWeight(Fonts.TextStyle05);
				text.FontStyle = GetFontStyle(Fonts.TextStyle05);
				Grid.SetRow(text, row);
				Grid.SetColumn(text, 2);
				text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				text.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
				text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				text.Text = femaleText;
				table.Children.Add(text);
				//
				text = new TextBlock();
				text.FontSize = CellFontSize;
				text.FontFamily = Fonts.TextFamily25;
				text.FontWeight = GetFontWeight(Fonts.TextStyle05);
				text.FontStyle = GetFontStyle(Fonts.TextStyle05);
				Grid.SetRow(text, row);
				Grid.SetColumn(text, 3);
				text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				// Column 3 shows the fixed SignAbbreviations entry for the row index, not a value
				// from the calculation.
				text.Text = SignAbbreviations[i];
				table.Children.Add(text);
				//
				text = new TextBlock();
				text.FontSize = CellFontSize;
				text.FontFamily = Fonts.TextFamily25;
				text.FontWeight = GetFontWeight(Fonts.TextStyle05);
				text.FontStyle = GetFontStyle(Fonts.TextStyle05);
				Grid.SetRow(text, row);
				Grid.SetColumn(text, 4);
				text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				// Column 4 shows the calculated score string for this factor as returned, without
				// formatting.
				text.Text = scores[i];
				table.Children.Add(text);
				//
				if (doshaFlags[i] == "")
				{
					// An empty dosha flag prints Separator twice. Any other flag value, whatever
					// its content, prints yesNoNames[0].
					mark = Separator + Separator;
				}
				else
				{
					mark = yesNoNames[0];
				}
				text = new TextBlock();
				text.FontSize = SmallFontSize2;
				text.FontFamily = Fonts.TextFamily05;
				text.FontWeight = GetFontWeight(Fonts.TextStyle05);
				text.FontStyle = GetFontStyle(Fonts.TextStyle05);
				Grid.SetRow(text, row);
				Grid.SetColumn(text, 5);
				text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				text.Text = mark;
				table.Children.Add(text);
				//
				text = new TextBlock();
				text.FontSize = SmallFontSize2;
				text.FontFamily = Fonts.TextFamily05;
				text.FontWeight = GetFontWeight(Fonts.TextStyle05);
				text.FontStyle = GetFontStyle(Fonts.TextStyle05);
				Grid.SetRow(text, row);
				Grid.SetColumn(text, 6);
				text.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
				text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				text.Margin = new Thickness(0, 0, BorderPadRight, 0);
				text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				// The last column takes matchAreas[i], right-aligned with the BorderPadRight inset
				// to mirror the heading above it.
				text.Text = matchAreas[i];
				table.Children.Add(text);
			}
			//
			// 最下点
			FooterFontSize = (int)((BaseSize + Padding) * scale);
			// AdjustedFontSize drops three base points unless ChartType is 0 or 11. With BaseSize
			// 10, Padding 2 and scale 1, that gives 12 for those two types and 9 for the rest.
			AdjustedFontSize = (int)((BaseSize + Padding) * scale);
			if (ChartType != 0 && ChartType != 11)
			{
				AdjustedFontSize = (int)((BaseSize - 3 + Padding) * scale);
			}
			table.RowDefinitions.Add(new RowDefinition());
			// This makes row 11 the footer row.
			row++;
			//
			text = new TextBlock();
			text.FontSize = FooterFontSize;
			text.FontFamily = Fonts.TextFamily01;
			text.FontWeight = GetFontWeight(Fonts.TextStyle01);
			text.FontStyle = GetFontStyle(Fonts.TextStyle01);
			Grid.SetRow(text, row);
			Grid.SetColumn(text, 0);
			text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			text.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
			text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor25);
			// The footer label in column 0 is Latitudes[5], the one heading segment the heading
			// row did not use.
			text.Text = Latitudes[5];
			table.Children.Add(text);
			//
			text = new TextBlock();
			text.FontSize = AdjustedFontSize;
			text.FontFamily = Fonts.TextFamily25;
			text.FontWeight = GetFontWeight(Fonts.TextStyle01);
			text.FontStyle = GetFontStyle(Fonts.TextStyle01);
			Grid.SetRow(text, row);
			Grid.SetColumn(text, 3);
			text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor25);
			// The footer puts a fixed "36" in column 3, under the per-row SignAbbreviations
			// column. It is not computed from the scores.
			text.Text = "36";
			table.Children.Add(text);
			//
			text = new TextBlock();
			text.FontSize = CellFontSize;
			text.FontFamily = Fonts.TextFamily25;
			text.FontWeight = GetFontWeight(Fonts.TextStyle01);
			text.FontStyle = GetFontStyle(Fonts.TextStyle01);
			Grid.SetRow(text, row);
			Grid.SetColumn(text, 4);
			text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor25);
			// Column 4 of the footer shows totalScore exactly as CallAshtakootChartCalc returned
			// it, aligned under the per-row scores.
			text.Text = totalScore;
			table.Children.Add(text);
			//
			Border border = new Border();
			// The Border always wraps the table, but it only gets a visible outline and rounded
			// corners when BordersEnabled is true.
			if (BordersEnabled == true)
			{
				border.BorderThickness = new Thickness(1, 1, 1, 1);
				border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				border.CornerRadius = new CornerRadius(BorderRadius);
			}
			int lastColumn = 6;
			// The rules are added after every cell exists and use the final row value of 11. So
			// ruleRows becomes {1, 2, 10}, and lastColumn + 1 passes the column count of 7.
			AddVerticalRules(ref table, 2, row, lastColumn);
			int[] ruleRows = { 1, 2, row - 1 };
			AddRowRules(ref table, ruleRows, lastColumn + 1, 3);
			AddRangeRowRules(ref table, 3, lastColumn + 1, row - 1);
			AddVerticalRulesAt(ref table, row, new int[] { 0, 2, 3, 4 }, 1);
			//
			border.Child = table;
			viewbox.Child = border;
			container.Children.Add(viewbox);
			Page.Children.Add(container);
		}
		//
		private void BuildBarGraph2(double left, double right, double top, double bottom, double width, double height)
		{
			// Nothing is built or added to Page when IsDisabled is true, because the check below
			// returns before ComputeScale or the calculation runs.
			double leftEdge = left;				// 左
			double rightMargin = right;			// 右
			double bottomMargin = bottom;		// 下
			//
			if (IsDisabled == true) { return; }
			BaseOffset = 0;
			//
			ComputeScale(width, height);
			double leftMargin = ScaleHorizontal(leftEdge);				// 左
			double topMargin = ScaleVertical(top);					// 上
			//
			double scale = WidthScale;						// 倍率比較まとめ
			// Unlike the table, this builder takes the larger of WidthScale and HeightScale. For
			// example, 0.8 and 1.1 give 1.1.
			if (HeightScale > WidthScale) { scale = HeightScale; }
			// SmallFontSize2 is shared with BuildAshtakootGrid, so whichever builder runs last
			// leaves its value in the field.
			SmallFontSize2 = (int)((BaseSize + Padding) * scale);
			//
			Grid chartGrid = new Grid();					// 全体
			chartGrid.RowDefinitions.Add(new RowDefinition());
			chartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			chartGrid.Width = width * WidthScale;
			chartGrid.Height = height * HeightScale;
			//
			StackPanel panel = new StackPanel();
			//
			// 見出し
			Grid container = new Grid();
			container.RowDefinitions.Add(new RowDefinition());
			container.ColumnDefinitions.Add(new ColumnDefinition());
			// The container carries the page margins and size, and chartGrid fills its single
			// cell.
			container.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
			container.Width = width * WidthScale;
			container.Height = height * HeightScale;
			container.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			//
			Grid.SetRow(chartGrid, 0);									// とりつけグリッドとビューボックスを指定
			Grid.SetColumn(chartGrid, 0);

			// 描画表示
			Viewbox graphBox = new Viewbox();
			//
			short[] maleCodes = null, femaleCodes = null;
			string[] doshaFlags = null, scores = null;
			string totalScore = null;
			DallaRa.Matrimony matrimony = new DallaRa.Matrimony();
			// This is a separate calculation from the table's. Only scores and totalScore are
			// passed on to the graph.
			matrimony.CallAshtakootChartCalc(out maleCodes, out femaleCodes, out doshaFlags, out scores, out totalScore);	// 呼出し
			//
			LeoBarPrintGraph graph = new LeoBarPrintGraph();
			//
			Grid.SetRow(graphBox, 0);								// とりつけグリッドとビューボックスを指定
			Grid.SetColumn(graphBox, 0);
			graphBox.Stretch = System.Windows.Media.Stretch.Fill;
			//
			graph.SetSchemaName(FontSchemeName);
			graph.SetPackageType(2);
			graph.SetCultureId(ChartType);
			graph.SetChartCultureId(TransitFlag);
			graph.SetGraphCategory(2);
			graph.SetChartType(6);
			graph.SetDisplayMode(1);
			graph.SetScoreInputs(scores);
			graph.SetTotalScore(Convert.ToDouble(totalScore));	// 結果
			graph.ShowAshtakootMatching();
			//
			panel.Children.Add(graph);
			graphBox.Child = panel;
			//
			chartGrid.Children.Add(graphBox);
			container.Children.Add(chartGrid);
			Page.Children.Add(container);
		}
	}
}
