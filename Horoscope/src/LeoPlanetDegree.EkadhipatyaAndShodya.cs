/*
 * Builds five alternative views inside the shared ChartGrid of the LeoPlanetDegree control: a
 * table of Ekadhipatya values, a bar graph of that table's row 8, a three-column table of the
 * pinda arrays, a grouped bar graph of those same arrays, and a sign table filled from signMatrix.
 * Each builder clears ChartGrid's children, rows and columns, so whichever ran last owns the grid.
 * Table builders load their labels into the HeaderLabels field through
 * GlobalState.ExpandTemplateSegments, choose a value font size from SignIndex, add one TextBlock
 * per cell, then draw separators. Graph builders reuse one lazily created barGraph: they configure
 * it, draw it, then make it the grid's only child.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Resources;
using DallaRa;

namespace Horoscope
{
	public sealed partial class LeoPlanetDegree : UserControl
	{
		//----------------------------------------------------ekadhipatya_red
		private void BuildEkadhipatyaView()
		{
			try
			{
				// Everything from an earlier view is removed first, so cells, rows or columns from
				// another table can't be left behind in this layout.
				ChartGrid.Children.Clear();
				ChartGrid.RowDefinitions.Clear();
				ChartGrid.ColumnDefinitions.Clear();
				Viewbox Vbx = new Viewbox();
				Vbx.Stretch = Stretch.Uniform;
				// Column 0 holds the row labels, columns 1 to 12 hold one value each, and column
				// 13 holds the last value, headed by HeaderLabels[3].
				ChartGrid.ColumnDefinitions.Add(new ColumnDefinition()); //0
				ChartGrid.ColumnDefinitions.Add(new ColumnDefinition()); //1
				ChartGrid.ColumnDefinitions.Add(new ColumnDefinition()); //2
				ChartGrid.ColumnDefinitions.Add(new ColumnDefinition()); //3
				ChartGrid.ColumnDefinitions.Add(new ColumnDefinition()); //4
				ChartGrid.ColumnDefinitions.Add(new ColumnDefinition()); //5
				ChartGrid.ColumnDefinitions.Add(new ColumnDefinition()); //6
				ChartGrid.ColumnDefinitions.Add(new ColumnDefinition()); //7
				ChartGrid.ColumnDefinitions.Add(new ColumnDefinition()); //8
				ChartGrid.ColumnDefinitions.Add(new ColumnDefinition()); //9
				ChartGrid.ColumnDefinitions.Add(new ColumnDefinition()); //10
				ChartGrid.ColumnDefinitions.Add(new ColumnDefinition()); //11
				ChartGrid.ColumnDefinitions.Add(new ColumnDefinition()); //12
				ChartGrid.ColumnDefinitions.Add(new ColumnDefinition()); //13
				int nCntRow = -1;
				// nCntRow starts at 0, the header row. Each row label added below raises it by
				// one.
				nCntRow += 1;
				// Nine rows are always added: one header row, up to seven entry rows and a total
				// row. The branch below adds a tenth row when eight entries are shown.
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				ChartGrid.RowDefinitions.Add(new RowDefinition());

				// HeaderLabels is a field shared with the other builders, and it is overwritten
				// here. This table reads its indices 2 and 3, so the expanded template must yield
				// at least four segments.
				this.HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tAstakvarga"), ref resources);

				byte start_rsa, end_rsa;

				TextBlock my_rsimg;

				// Picks the inclusive range of entries to list. Example: with OptAshtakVarga
				// false, j runs 0 to 7, giving 8 entry rows (rows 1 to 8) and the total row at 9,
				// which needs the extra tenth row definition. Both other branches give 7 entries,
				// shifted by one depending on OptAstPlanetOrd.
				if (GlobalFunction.ActiveSet.OptAshtakVarga == false)
				{
					start_rsa = 0;
					end_rsa = 7;
					ChartGrid.RowDefinitions.Add(new RowDefinition());
				}
				else if (GlobalFunction.ActiveSet.OptAstPlanetOrd == 1)
				{
					start_rsa = 1;
					end_rsa = 7;
				}
				else
				{
					start_rsa = 0;
					end_rsa = 6;
				}

				for (byte j = start_rsa; j <= end_rsa; j++)
				{

					nCntRow += 1;

					my_rsimg = new TextBlock();
					my_rsimg.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
					my_rsimg.FontSize = fontSettings.TextSize21;
					my_rsimg.FontFamily = fontSettings.TextFamily21;
					Grid.SetRow(my_rsimg, nCntRow); Grid.SetColumn(my_rsimg, 0);
					my_rsimg.HorizontalAlignment = HorizontalAlignment.Left;
					my_rsimg.VerticalAlignment = VerticalAlignment.Center;
					my_rsimg.Margin = new Thickness(marginLeft, 0, marginRight, 0);
					// j is first mapped through ajgr. The value cells below index Ekadhipatya with
					// the same ajgr[k], so each label stays on the same row as its values.
					my_rsimg.Text = aizg[ajgr[j]];
					ChartGrid.Children.Add(my_rsimg);
				}

				// The total row comes right after the last entry row. Its label is right-aligned,
				// unlike the entry labels.
				nCntRow += 1;
				my_rsimg = new TextBlock();
				my_rsimg.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
				my_rsimg.FontSize = fontSettings.TextSize21;
				my_rsimg.FontFamily = fontSettings.TextFamily21;
				Grid.SetRow(my_rsimg, nCntRow); Grid.SetColumn(my_rsimg, 0);
				my_rsimg.HorizontalAlignment = HorizontalAlignment.Right;
				my_rsimg.VerticalAlignment = VerticalAlignment.Center;
				my_rsimg.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				my_rsimg.Text = HeaderLabels[2];
				ChartGrid.Children.Add(my_rsimg);

				// Value cells keep the full TextSize23 only when SignIndex is 0 or 11. For any
				// other value they are 3 smaller; with a TextSize23 of 20, for example,
				// TextFontSize becomes 17.
				if (SignIndex == 0 || SignIndex == 11) {
					TextFontSize = (int)fontSettings.TextSize23;
				} else {
					TextFontSize = (int)(fontSettings.TextSize23 - 3);
				}

				for (byte j = 1; j <= 13; j++)
				{
					// nCntRow is reset for every column and counts the rows again from the header.
					// After the last column it ends on the same total-row index that the row
					// labels reached.
					nCntRow = 0;

					my_rsimg = new TextBlock();
					my_rsimg.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
					my_rsimg.FontSize = fontSettings.TextSize22;
					my_rsimg.FontFamily = fontSettings.TextFamily22;
					Grid.SetRow(my_rsimg, nCntRow); Grid.SetColumn(my_rsimg, j);
					my_rsimg.HorizontalAlignment = HorizontalAlignment.Right;
					my_rsimg.VerticalAlignment = VerticalAlignment.Center;
					my_rsimg.Margin = new Thickness(marginLeft, 0, marginRight, 0);

					// Columns 1 to 12 take headers aizi[0] to aizi[11]. Column 13 takes the
					// template label instead.
					if (j < 13)
					{
						my_rsimg.Text = aizi[j - 1];
					}
					else
					{
						my_rsimg.Text = HeaderLabels[3];
					}

					ChartGrid.Children.Add(my_rsimg);
					// Values are laid down the column in the same order and over the same
					// start_rsa..end_rsa range as the row labels. The data row is ajgr[k] and the
					// data column is j, so the grid column and the array column match.
					for (int k = start_rsa; k <= end_rsa; k++)
					{
						nCntRow += 1;

						my_rsimg = new TextBlock();
						my_rsimg.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
						my_rsimg.FontSize = TextFontSize;
						my_rsimg.FontFamily = fontSettings.TextFamily25;
						Grid.SetRow(my_rsimg, nCntRow); Grid.SetColumn(my_rsimg, j);
						my_rsimg.HorizontalAlignment = HorizontalAlignment.Right;
						my_rsimg.VerticalAlignment = VerticalAlignment.Center;
						my_rsimg.Margin = new Thickness(marginLeft, 0, marginRight, 0);
						my_rsimg.Text = GlobalFunction.ActiveSet.Ekadhipatya[ajgr[k], j].ToString();
						ChartGrid.Children.Add(my_rsimg);
					}

					// This loop runs exactly once. It puts Ekadhipatya row 8 into the total row,
					// with no ajgr mapping.
					for (int k = 8; k <= 8; k++)
					{
						nCntRow += 1;
						my_rsimg = new TextBlock();
						my_rsimg.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
						my_rsimg.FontSize = TextFontSize;
						my_rsimg.FontFamily = fontSettings.TextFamily25;
						Grid.SetRow(my_rsimg, nCntRow); Grid.SetColumn(my_rsimg, j);
						my_rsimg.HorizontalAlignment = HorizontalAlignment.Right;
						my_rsimg.VerticalAlignment = VerticalAlignment.Center;
						my_rsimg.Margin = new Thickness(marginLeft, 0, marginRight, 0);
						my_rsimg.Text = GlobalFunction.ActiveSet.Ekadhipatya[k, j].ToString();
						ChartGrid.Children.Add(my_rsimg);
					}
				}

				int lastColumn = 13;
				// At this point nCntRow is the total row's index, so nCntRow + 1 is the row count.
				// The horizontal separators are placed at the header row 0 and at nCntRow - 1, the
				// last entry row.
				AddVerticalSeparators(ref ChartGrid, 0, nCntRow + 1, lastColumn);
				AddHorizontalSeparators(ref ChartGrid, new int[] { 0, nCntRow - 1 }, lastColumn + 1, 2);
				AddHorizontalSeparatorsFrom(ref ChartGrid, 1, lastColumn + 1, nCntRow - 1);

			}
			catch (Exception ex)
			{
				// Any exception shows its message with this method's tag appended. Cells added
				// before the failure stay in the grid.
				MessageBox.Show(ex.Message + "DispAfterEkadhipatyaRed()");
			}
		}

		//----------------------------------------BarGraph_Ashtakavarga
		private void BuildSarvashtakaGraph()
		{
		
			// A single LeoBarGraph instance is created on first use and shared with
			// BuildShodyaGraph. Each call overwrites its settings, so leftover settings from the
			// other graph don't carry over.
			if (barGraph == null)
			{
				barGraph = new LeoBarGraph();
			}

			barGraph.SetLocalPackage = 1;
			barGraph.SetLocalLanguage = SignIndex;
			barGraph.SetLanguageChange = languageChange;
			barGraph.SetGraphCategory = 2;
			barGraph.SetAstroGraphType = 6;
			barGraph.SetLineBarGraphType = 1;

			// A fresh 13-element array receives columns 0 to 12 of Ekadhipatya row 8. The table
			// above shows columns 1 to 13 of that row, so the graph's indices sit one lower than
			// the table's columns.
			barGraph.SarvashtakaArray = new int[13];
			for (int i = 0; i <= 12; i++)
			{
				barGraph.SarvashtakaArray[i] = GlobalFunction.ActiveSet.Ekadhipatya[8, i];
			}

			// The axis bounds 0 and 20 and the step 2 are fixed. They don't depend on the copied
			// values.
			barGraph.YminValue = 0;
			barGraph.YmaxValue = 20;
			barGraph.YtickValue = 2;

			// The data and settings have to be assigned before this draw call, because the graph
			// is built from them here.
			barGraph.SarvashtakaGraph();

			// The table grid's children are replaced by the graph, and its row and column
			// definitions are cleared, so the graph fills the whole grid.
			ChartGrid.Children.Clear();
			ChartGrid.RowDefinitions.Clear();
			ChartGrid.ColumnDefinitions.Clear();
			// Clear ran first, so the reused barGraph is detached before being added back. A WPF
			// element can have only one parent, and adding it while it is still a child would
			// throw.
			ChartGrid.Children.Add(barGraph);

		}

		private void BuildSodyaPindaView()
		{
			try
			{
				// Clears the whole grid, then sets up four columns: entry names in column 0, and
				// RASHIPINDA, GRAHAPINDA and SHODYAPINDA values in columns 1 to 3.
				ChartGrid.Children.Clear();
				ChartGrid.RowDefinitions.Clear();
				ChartGrid.ColumnDefinitions.Clear();
				Viewbox Vbx = new Viewbox();
				Vbx.Stretch = Stretch.Uniform;
				ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				int nCntRow = -1;
				// Nine rows are always added: two header rows and up to seven entry rows. The
				// branch below adds a tenth row when all eight entries 0 to 7 are shown.
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				ChartGrid.RowDefinitions.Add(new RowDefinition());

				// This template has to expand to at least four segments. Indices 0 to 2 head the
				// three value columns, and index 3 is repeated under each of them on the second
				// header row.
				this.HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tAstakvargaShodya"), ref resources);

				byte start_rsa = 0;

				TextBlock my_rsimg;

				if (GlobalFunction.ActiveSet.OptAshtakVarga == false)
				{
					start_rsa = 0;
					ChartGrid.RowDefinitions.Add(new RowDefinition());
				}
				else
				{
					// With OptAshtakVarga set, entry 0 is skipped and the loop below shows entries
					// 1 to 7.
					start_rsa = 1;
				}

				// The first header row is at index 0. The next block puts the second header row at
				// index 1, so entry rows start at index 2.
				nCntRow += 1;
				for (byte i = 0; i < 3; i++)
				{
					my_rsimg = new TextBlock();
					my_rsimg.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
					my_rsimg.FontSize = fontSettings.TextSize22;
					my_rsimg.FontFamily = fontSettings.TextFamily22;
					Grid.SetRow(my_rsimg, nCntRow); Grid.SetColumn(my_rsimg, i + 1);
					my_rsimg.HorizontalAlignment = HorizontalAlignment.Right;
					my_rsimg.VerticalAlignment = VerticalAlignment.Center;
					my_rsimg.Margin = new Thickness(marginLeft, 0, marginRight, 0);
					my_rsimg.Text = HeaderLabels[i];
					ChartGrid.Children.Add(my_rsimg);
				}

				nCntRow += 1;
				for (byte i = 0; i < 3; i++)
				{
					my_rsimg = new TextBlock();
					my_rsimg.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
					my_rsimg.FontSize = fontSettings.TextSize22;
					my_rsimg.FontFamily = fontSettings.TextFamily22;
					Grid.SetRow(my_rsimg, nCntRow); Grid.SetColumn(my_rsimg, i + 1);
					my_rsimg.HorizontalAlignment = HorizontalAlignment.Right;
					my_rsimg.VerticalAlignment = VerticalAlignment.Center;
					my_rsimg.Margin = new Thickness(marginLeft, 0, marginRight, 0);
					my_rsimg.Text = HeaderLabels[3];
					ChartGrid.Children.Add(my_rsimg);
				}

				// The same rule as the Ekadhipatya table applies: full TextSize23 for SignIndex 0
				// or 11, otherwise 3 smaller.
				if (SignIndex == 0 || SignIndex == 11) {
					TextFontSize = (int)fontSettings.TextSize23;
				} else {
					TextFontSize = (int)(fontSettings.TextSize23 - 3);
				}

				// Each entry j takes one row, with its name and the j-th element of each of the
				// three pinda arrays. Each array therefore needs at least 8 elements.
				for (byte j = start_rsa; j < 8; j++)
				{
					nCntRow += 1;
					my_rsimg = new TextBlock();
					my_rsimg.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
					my_rsimg.FontSize = fontSettings.TextSize21;
					my_rsimg.FontFamily = fontSettings.TextFamily21;
					Grid.SetRow(my_rsimg, nCntRow); Grid.SetColumn(my_rsimg, 0);
					my_rsimg.HorizontalAlignment = HorizontalAlignment.Left;
					my_rsimg.VerticalAlignment = VerticalAlignment.Center;
					my_rsimg.Margin = new Thickness(marginLeft, 0, marginRight, 0);
					my_rsimg.Text = planetNames[j];
					ChartGrid.Children.Add(my_rsimg);

					my_rsimg = new TextBlock();
					my_rsimg.FontSize = TextFontSize;
					my_rsimg.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					my_rsimg.FontFamily = fontSettings.TextFamily25;
					Grid.SetRow(my_rsimg, nCntRow); Grid.SetColumn(my_rsimg, 1);
					my_rsimg.HorizontalAlignment = HorizontalAlignment.Right;
					my_rsimg.VerticalAlignment = VerticalAlignment.Center;
					my_rsimg.Margin = new Thickness(marginLeft, 0, marginRight, 0);
					my_rsimg.Text = GlobalFunction.ActiveSet.RASHIPINDA[j].ToString();
					ChartGrid.Children.Add(my_rsimg);

					my_rsimg = new TextBlock();
					my_rsimg.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					my_rsimg.FontSize = TextFontSize;
					my_rsimg.FontFamily = fontSettings.TextFamily25;
					Grid.SetRow(my_rsimg, nCntRow); Grid.SetColumn(my_rsimg, 2);
					my_rsimg.HorizontalAlignment = HorizontalAlignment.Right;
					my_rsimg.VerticalAlignment = VerticalAlignment.Center;
					my_rsimg.Margin = new Thickness(marginLeft, 0, marginRight, 0);
					my_rsimg.Text = GlobalFunction.ActiveSet.GRAHAPINDA[j].ToString();
					ChartGrid.Children.Add(my_rsimg);

					my_rsimg = new TextBlock();
					my_rsimg.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					my_rsimg.FontSize = TextFontSize;
					my_rsimg.FontFamily = fontSettings.TextFamily25;
					Grid.SetRow(my_rsimg, nCntRow); Grid.SetColumn(my_rsimg, 3);
					my_rsimg.HorizontalAlignment = HorizontalAlignment.Right;
					my_rsimg.VerticalAlignment = VerticalAlignment.Center;
					my_rsimg.Margin = new Thickness(marginLeft, 0, marginRight, 0);
					my_rsimg.Text = GlobalFunction.ActiveSet.SHODYAPINDA[j].ToString();
					ChartGrid.Children.Add(my_rsimg);
				}

				int lastColumn = 3;
				// nCntRow ends at the last entry row's index. The horizontal separators are placed
				// at row 1, under the headers, and then from row 2 onward.
				AddVerticalSeparators(ref ChartGrid, 0, nCntRow + 1, lastColumn);
				AddHorizontalSeparators(ref ChartGrid, new int[] { 1 }, lastColumn + 1, 1);
				AddHorizontalSeparatorsFrom(ref ChartGrid, 2, lastColumn + 1, nCntRow);

			}
			catch (Exception ex)
			{
				// On failure the exception message is shown with this method's tag appended, and
				// the partly built table stays in place.
				MessageBox.Show(ex.Message + "DispSodyaPindas()");
			}

		}

		//----------------------------------------BarGraph_SodyaPindas
		private void BuildShodyaGraph()
		{

			if(barGraph == null)
			{
				barGraph = new LeoBarGraph();
			}

			barGraph.SetLocalPackage = 1;
			barGraph.SetLocalLanguage = SignIndex;
			barGraph.SetLanguageChange = languageChange;
			barGraph.SetGraphCategory = 2;
			barGraph.SetAstroGraphType = 6;
			barGraph.SetLineBarGraphType = 1;
			// The three pinda arrays are passed straight from ActiveSet. The graph then shows the
			// same three series as the table, with a fixed axis from 0 to 300 in steps of 30.
			barGraph.ShodyaArray = GlobalFunction.ActiveSet.RASHIPINDA;
			barGraph.ShodyaArray1 = GlobalFunction.ActiveSet.GRAHAPINDA;
			barGraph.ShodyaArray2 = GlobalFunction.ActiveSet.SHODYAPINDA;
			barGraph.YminValue = 0;
			barGraph.YmaxValue = 300;
			barGraph.YtickValue = 30;

			// ShodyaGraph is called only after all arrays and axis values are set. The graph then
			// replaces the grid's contents the same way as in BuildSarvashtakaGraph.
			barGraph.ShodyaGraph();

			ChartGrid.Children.Clear();
			ChartGrid.RowDefinitions.Clear();
			ChartGrid.ColumnDefinitions.Clear();
			ChartGrid.Children.Add(barGraph);

		}

		//----------------------------------------------------DispSign
		private void BuildTableOfSign()
		{
			try
			{
				// Thirteen columns and thirteen rows are set up: row 0 and column 0 for headers,
				// rows 1 to 12 for the twelve signs, and columns 1 to 12 for entries.
				ChartGrid.Children.Clear();
				ChartGrid.RowDefinitions.Clear();
				ChartGrid.ColumnDefinitions.Clear();
				Viewbox Vbx = new Viewbox();
				Vbx.Stretch = Stretch.Uniform;
				ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				int nCntRow = -1;
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				// Only HeaderLabels[0] is used here, as the label in the top-left cell.
				HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tKPSignDetail"), ref resources);

				nCntRow += 1;
				TextBlock my_rsimg;

				my_rsimg = new TextBlock();
				my_rsimg.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
				my_rsimg.FontSize = fontSettings.TextSize21;
				my_rsimg.FontFamily = fontSettings.TextFamily21;
				Grid.SetRow(my_rsimg, nCntRow); Grid.SetColumn(my_rsimg, 0);
				my_rsimg.HorizontalAlignment = HorizontalAlignment.Left;
				my_rsimg.VerticalAlignment = VerticalAlignment.Center;
				my_rsimg.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				my_rsimg.Text = HeaderLabels[0];
				ChartGrid.Children.Add(my_rsimg);

				// In this table the SignIndex rule scales TextSize21, and only the sign names use
				// it. Entry cells below keep TextSize23.
				if (SignIndex == 0 || SignIndex == 11) {
					TextFontSize = (int)fontSettings.TextSize21;
				} else {
					TextFontSize = (int)(fontSettings.TextSize21 - 3);
				}

				int i = 0;

				// Writes SignNames3[0] to [11] into rows 1 to 12 of column 0. The array needs at
				// least 12 names.
				while (i < 12)
				{
					nCntRow += 1;
					my_rsimg = new TextBlock();
					my_rsimg.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
					my_rsimg.FontSize = TextFontSize;
					my_rsimg.FontFamily = fontSettings.TextFamily25;
					Grid.SetRow(my_rsimg, nCntRow); Grid.SetColumn(my_rsimg, 0);
					my_rsimg.HorizontalAlignment = HorizontalAlignment.Left;
					my_rsimg.VerticalAlignment = VerticalAlignment.Center;
					my_rsimg.Margin = new Thickness(marginLeft, 0, marginRight, 0);
					my_rsimg.Text = SignNames3[i];
					ChartGrid.Children.Add(my_rsimg);

					i += 1;

				}

				byte bStart_rss = 0;
				nCntRow = 0;

				// For each sign row i1 from 1 to 12, columns 1 to 9 are read from signMatrix. Grid
				// columns 10 to 12 never receive text from this loop.
				for (byte i1 = 1; i1 <= 12; i1++)
				{
					nCntRow += 1;

					for (byte j = 1; j <= 9; j++)
					{
						bStart_rss = signMatrix[i1, j];

						// Entries are read left to right, and the first zero ends the row. For
						// example, if signMatrix[3,1] is 4 and signMatrix[3,2] is 0, row 3 shows
						// aizg[4] in column 1 and nothing after it.
						if (bStart_rss > 0)
						{
							my_rsimg = new TextBlock();
							my_rsimg.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
							my_rsimg.FontSize = fontSettings.TextSize23;
							my_rsimg.FontFamily = fontSettings.TextFamily23;
							Grid.SetRow(my_rsimg, nCntRow); Grid.SetColumn(my_rsimg, j);
							my_rsimg.HorizontalAlignment = HorizontalAlignment.Left;
							my_rsimg.VerticalAlignment = VerticalAlignment.Center;
							my_rsimg.Margin = new Thickness(marginLeft, 0, marginRight, 0);
							my_rsimg.Text = aizg[bStart_rss];
							ChartGrid.Children.Add(my_rsimg);
						}
						else if (j == 1)
						{
							string dicename = "--";
							my_rsimg = new TextBlock();
							my_rsimg.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
							my_rsimg.FontSize = fontSettings.TextSize23;
							my_rsimg.FontFamily = fontSettings.TextFamily23;
							Grid.SetRow(my_rsimg, nCntRow); Grid.SetColumn(my_rsimg, j);
							my_rsimg.HorizontalAlignment = HorizontalAlignment.Left;
							my_rsimg.VerticalAlignment = VerticalAlignment.Center;
							my_rsimg.Margin = new Thickness(marginLeft, 0, marginRight, 0);
							my_rsimg.Text = dicename;
							ChartGrid.Children.Add(my_rsimg);
							break ;
						}
						else
						{
							break;
						}
					}
				}

				int lastColumn = 12;
				// The vertical separators are placed with 1 as the last argument, where the other
				// tables pass lastColumn. The horizontal calls cover header row 0 and then the
				// sign rows from 1 on.
				AddVerticalSeparators(ref ChartGrid, 0, nCntRow + 1, 1);
				AddHorizontalSeparators(ref ChartGrid, new int[] { 0 }, lastColumn + 1, 1);
				AddHorizontalSeparatorsFrom(ref ChartGrid, 1, lastColumn + 1, nCntRow);
			}
			catch (Exception ex)
			{
				// On failure the exception message is shown with a tag appended, and any cells
				// already added stay in the grid.
				MessageBox.Show(ex.Message + "DispTableOfSig()");
			}
		}
	}
}
