/*
 * Shows one of four views in ChartGrid: two number tables built as grids of TextBlocks, and two
 * bar graphs drawn by one shared LeoBarGraph. Every view starts by clearing ChartGrid's children,
 * rows and columns, so whichever method ran last owns the whole grid. The table methods read
 * counts from GlobalFunction.ActiveSet (PPOS for one planet, or Trikona). They label rows through
 * aizg[ajgr[...]] and columns through aizi, then pass their final row index to the separator
 * helpers. The graph methods create barGraph on first use, configure it, hand it one row of data,
 * build it and then make it the grid's only child.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Markup;
using DallaRa;

namespace Horoscope
{
	public sealed partial class LeoPlanetDegree : UserControl, IComponentConnector
	{
		/// <summary>
		/// Builds a 14-column by 10-row table for one PlanetId. Column 0 holds row labels, columns
		/// 1–12 hold one value per PIdx, and column 13 holds totals. Row 0 holds column headers,
		/// rows 1–8 hold the eight rows taken in ajgr order, and row 9 holds PPOS row 8 under the
		/// HeaderLabels[3] label. Any exception is shown in a message box and the method returns,
		/// leaving whatever cells were already added in the grid.
		/// </summary>
		void ShowPrasthaGrid(short PlanetId)
		{
			Viewbox MainVB = default;
			TextBlock cell = default;
			int indx = default;
			byte Cntr = default;
            try
            {
                ChartGrid.Children.Clear();
                ChartGrid.RowDefinitions.Clear();
                ChartGrid.ColumnDefinitions.Clear();
                var newViewbox = new Viewbox() ;
				MainVB = newViewbox;
				MainVB.Stretch = System.Windows.Media.Stretch.Uniform;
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
				ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				// indx is the grid row of the next cell, so the label loop below places labels in
				// rows 1 to 8 and the total label in row 9.
				indx = 0;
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
				// HeaderLabels is a shared field that this method and ShowTrikonaGrid both
				// overwrite; it must be set before index 3 is read below.
				HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tAstakvarga"), ref resources);
				// Cntr runs 0..7, so exactly eight labels are placed, in the order ajgr gives.
				for (Cntr = 0; Cntr <= 7; ++Cntr)
				{
					++indx;
					cell = new TextBlock();
					cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
					cell.FontSize = fontSettings.TextSize21;
					cell.FontFamily = fontSettings.TextFamily21;
					Grid.SetRow(cell, indx);
					Grid.SetColumn(cell, 0);
					cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
					cell.VerticalAlignment = VerticalAlignment.Center;
					cell.Margin = new Thickness(marginLeft, 0, marginRight, 0);
					cell.Text = aizg[ajgr[(int)(Cntr)]];
					ChartGrid.Children.Add(cell);
				}
				++indx;
				cell = new TextBlock();
				cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
				cell.FontSize = fontSettings.TextSize21;
				cell.FontFamily = fontSettings.TextFamily21;
				Grid.SetRow(cell, indx);
				Grid.SetColumn(cell, 0);
				cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
				cell.VerticalAlignment = VerticalAlignment.Center;
				cell.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				cell.Text = HeaderLabels[3];
				ChartGrid.Children.Add(cell);
				// PIdx picks which third-dimension slot of PPOS feeds each column, starting at 1
				// unless the ordering option is 0.
				byte PIdx = 1;
				if (GlobalFunction.ActiveSet.OptAstRasiOrd == 0)
				{
					// With OptAstRasiOrd == 0, the first column starts at startSigns2[PlanetId]
					// rather than 1. For example, a start of 5 makes columns 1–12 show slots 5..12
					// and then 1..4.
					PIdx = startSigns2[(int)(PlanetId)];
				}
				// Only SignIndex values 0 and 11 get the full TextSize23; every other value gets a
				// size 3 points smaller.
				if (SignIndex == 0 || SignIndex == 11)
				{
					TextFontSize = (int)fontSettings.TextSize23;
				}
				else
				{
					TextFontSize = (int)(fontSettings.TextSize23 - 3);
				}
				byte col = default;
				byte row = default;
				byte totalRow = default;
				for (col = 1; col <= 13; ++col)
				{
					// indx goes back to 0 for every column, so its header lands in row 0 and its
					// values fill rows 1 to 9.
					indx = 0;
					cell = new TextBlock();
					cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
					cell.FontSize = fontSettings.TextSize22;
					cell.FontFamily = fontSettings.TextFamily22;
					Grid.SetRow(cell, indx);
					Grid.SetColumn(cell, col);
					cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
					cell.VerticalAlignment = VerticalAlignment.Center;
					cell.Margin = new Thickness(marginLeft, 0, marginRight, 0);
					if (col < 13)
					{
						// The header follows the rotated PIdx, so the label and the data in a
						// column always refer to the same slot.
						cell.Text = aizi[PIdx - 1];
					}
					else
					{
						cell.Text = HeaderLabels[3];
					}
					ChartGrid.Children.Add(cell);
					if (col < 13)
					{
						for (row = 0; row <= 8; ++row)
						{
							++indx;
							cell = new TextBlock();
							cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
							cell.FontSize = (double)TextFontSize;
							cell.FontFamily = fontSettings.TextFamily25;
							Grid.SetRow(cell, indx);
							Grid.SetColumn(cell, col);
							cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
							cell.VerticalAlignment = VerticalAlignment.Center;
							cell.Margin = new Thickness(marginLeft, 0, marginRight, 0);
							if (row < 8)
							{
								// Rows 0–7 use ajgr to reorder the second index, matching the row
								// labels placed in column 0.
								cell.Text = GlobalFunction.ActiveSet.PPOS[(int)(PlanetId)][(int)(ajgr[(int)(row)])][(int)(PIdx)].ToString();
							}
							else
							{
								// The last row reads index 8 directly, without going through ajgr.
								cell.Text = GlobalFunction.ActiveSet.PPOS[(int)(PlanetId)][(int)(row)][(int)(PIdx)].ToString();
							}
							ChartGrid.Children.Add(cell);
						}
					}
					else
					{
						for (totalRow = 0; totalRow <= 8; ++totalRow)
						{
							++indx;
							cell = new TextBlock();
							cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
							cell.FontSize = (double)TextFontSize;
							cell.FontFamily = fontSettings.TextFamily25;
							Grid.SetRow(cell, indx);
							Grid.SetColumn(cell, col);
							cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
							cell.VerticalAlignment = VerticalAlignment.Center;
							cell.Margin = new Thickness(marginLeft, 0, marginRight, 0);
							if (totalRow < 8)
							{
								// The totals column reads slot col, which is 13 here, rather than
								// PIdx. Totals therefore sit at a fixed index and are not rotated.
								cell.Text = GlobalFunction.ActiveSet.PPOS[(int)(PlanetId)][(int)(ajgr[(int)(totalRow)])][(int)(col)].ToString();
							}
							else
							{
								cell.Text = GlobalFunction.ActiveSet.PPOS[(int)(PlanetId)][(int)(totalRow)][(int)(col)].ToString();
							}
							ChartGrid.Children.Add(cell);
						}
					}
					// PIdx wraps from 12 back to 1, so a start value of s covers all twelve slots
					// exactly once across columns 1–12.
					++PIdx;
					if (PIdx > 12)
					{
						PIdx = 1;
					}
				}
				// indx is 9 here (the last data row). The helpers therefore receive 10 and 8 as
				// row values and 13 or 14 as column values.
				int ptr = 13;
				AddVerticalSeparators(ref ChartGrid, 0, indx + 1, ptr);
				// separatorRows[0] keeps its default 0, so the two entries are row 0 and row indx
				// - 1.
				int[] separatorRows = new int[2];
				separatorRows[1] = indx - 1;
				AddHorizontalSeparators(ref ChartGrid, separatorRows, ptr + 1, 2);
				AddHorizontalSeparatorsFrom(ref ChartGrid, 1, ptr + 1, indx - 1);
            }
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + "GetPrastha()");
			}
		}
		/// <summary>
		/// Reuses barGraph across calls, so settings from an earlier graph stay in place unless
		/// they are set again here.
		/// </summary>
		void ShowBhinnashtakaGraph(Int16 PlanetId)
		{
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
			// Passes PPOS[PlanetId][8], the same row shown as the last table row in
			// ShowPrasthaGrid. The axis is fixed at 0..8 with a step of 1.
			barGraph.BhinnashtakArray = GlobalFunction.ActiveSet.PPOS[(int)PlanetId][8];
			barGraph.YminValue = 0;
			barGraph.YmaxValue = 8;
			barGraph.YtickValue = 1;
			// The graph is built before the grid is cleared. If BhinnashtakGraph throws, there is
			// no catch here, and the previous view stays on screen.
			barGraph.BhinnashtakGraph();
			// If barGraph is still a child of ChartGrid from an earlier call, Clear detaches it.
			// That lets the same instance be added again without breaking WPF's rule that an
			// element has only one parent.
			ChartGrid.Children.Clear();
			ChartGrid.RowDefinitions.Clear();
			ChartGrid.ColumnDefinitions.Clear();
			ChartGrid.Children.Add(barGraph);
		}
		/// <summary>
		/// Builds a 14-column table from the two-dimensional Trikona array. The rows it shows
		/// depend on two options. Unlike ShowPrasthaGrid, the column headers are not rotated:
		/// column num always shows aizi[num - 1] and Trikona[..., num].
		/// </summary>
		void ShowTrikonaGrid()
		{
			Viewbox mn = default;
			int indx = default;
			byte CurrPlanetRasi = default, MaxLoop = default;
            try
            {
                ChartGrid.Children.Clear();
                ChartGrid.RowDefinitions.Clear();
                ChartGrid.ColumnDefinitions.Clear();
                var newViewbox = new Viewbox();
				mn = newViewbox;
				mn.Stretch = System.Windows.Media.Stretch.Uniform;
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
				ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				indx = 0;
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				// Nine rows are created up front; one more is added below only when the option
				// range needs ten.
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tAstakvarga"), ref resources);
				if (!GlobalFunction.ActiveSet.OptAshtakVarga)
				{
					// With OptAshtakVarga off, indices 0..7 give eight data rows plus a total row
					// plus the header, 10 rows in all, which is why an extra RowDefinition is
					// added.
					CurrPlanetRasi = (byte)0;
					MaxLoop = (byte)7;
					ChartGrid.RowDefinitions.Add(new RowDefinition());
				}
				else if (GlobalFunction.ActiveSet.OptAstPlanetOrd == 1)
				{
					// Indices 1..7 give seven data rows, so nine rows are enough.
					CurrPlanetRasi = (byte)1;
					MaxLoop = (byte)7;
				}
				else
				{
					// Indices 0..6 also give seven data rows.
					CurrPlanetRasi = (byte)0;
					MaxLoop = (byte)6;
				}
                TextBlock cell;
				byte rasi;
                for (rasi = CurrPlanetRasi; rasi <= MaxLoop; rasi++)
				{
					++indx;
					cell = new TextBlock();
					cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
					cell.FontSize = fontSettings.TextSize21;
					cell.FontFamily = fontSettings.TextFamily21;
					Grid.SetRow(cell, indx);
					Grid.SetColumn(cell, 0);
					cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
					cell.VerticalAlignment = VerticalAlignment.Center;
					cell.Margin = new Thickness(marginLeft, 0, marginRight, 0);
					cell.Text = aizg[ajgr[(int)rasi]];
					ChartGrid.Children.Add(cell);
				}
				++indx;
				cell = new TextBlock();
				cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
				cell.FontSize = fontSettings.TextSize21;
				cell.FontFamily = fontSettings.TextFamily21;
				Grid.SetRow(cell, indx);
				Grid.SetColumn(cell, 0);
				cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
				cell.VerticalAlignment = VerticalAlignment.Center;
				cell.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				// The total row label is HeaderLabels[2], while the totals column header further
				// down uses HeaderLabels[3].
				cell.Text = HeaderLabels[2];
				ChartGrid.Children.Add(cell);
				if (SignIndex == 0 || SignIndex == 11)
				{
					TextFontSize = (int)fontSettings.TextSize23;
				}
				else
				{
					TextFontSize = (int)(fontSettings.TextSize23 - 3);
				}
			byte num;
			for (num = 1; num <= 13; num++)
				{
					// Each column restarts at row 0: the header goes in row 0, the data rows
					// follow, and the total row comes last.
					indx = 0;
					cell = new TextBlock();
					cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
					cell.FontSize = fontSettings.TextSize22;
					cell.FontFamily = fontSettings.TextFamily22;
					Grid.SetRow(cell, indx);
					Grid.SetColumn(cell, (int)num);
					cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
					cell.VerticalAlignment = VerticalAlignment.Center;
					cell.Margin = new Thickness(marginLeft, 0, marginRight, 0);
					if (num < 13)
					{
						cell.Text = aizi[(int)(num - 1)];
					}
					else
					{
						cell.Text = HeaderLabels[3];
					}
					ChartGrid.Children.Add(cell);
					byte drw;
					for (drw = CurrPlanetRasi; drw <= MaxLoop; drw++)
					{
						++indx;
						cell = new TextBlock();
						cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
						cell.FontSize = (double)TextFontSize;
						cell.FontFamily = fontSettings.TextFamily25;
						Grid.SetRow(cell, indx);
						Grid.SetColumn(cell, (int)num);
						cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
						cell.VerticalAlignment = VerticalAlignment.Center;
						cell.Margin = new Thickness(marginLeft, 0, marginRight, 0);
						// Rows go through ajgr, so the data order matches the labels placed in
						// column 0.
						cell.Text = GlobalFunction.ActiveSet.Trikona[(int)ajgr[(int)(drw)], (int)num].ToString();
						ChartGrid.Children.Add(cell);
					}
					byte drwSav = default;
					// This loop runs exactly once, with drwSav = 8, and appends Trikona row 8 as
					// the total row.
					for (drwSav = 8; drwSav < 9; ++drwSav)
					{
						++indx;
						cell = new TextBlock();
						cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
						cell.FontSize = (double)TextFontSize;
						cell.FontFamily = fontSettings.TextFamily25;
						Grid.SetRow(cell, indx);
						Grid.SetColumn(cell, (int)num);
						cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
						cell.VerticalAlignment = VerticalAlignment.Center;
						cell.Margin = new Thickness(marginLeft, 0, marginRight, 0);
						cell.Text = GlobalFunction.ActiveSet.Trikona[(int)drwSav, (int)num].ToString();
						ChartGrid.Children.Add(cell);
					}
				}
				// indx now equals the last row used: 9 when OptAshtakVarga is off, 8 otherwise.
				int PIdx = 13;
				AddVerticalSeparators(ref ChartGrid, 0, indx + 1, PIdx);
				int[] separatorRows = new int[2];
				separatorRows[1] = indx - 1;
				AddHorizontalSeparators(ref ChartGrid, separatorRows, PIdx + 1, 2);
				AddHorizontalSeparatorsFrom(ref ChartGrid, 1, PIdx + 1, indx - 1);
            }
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + "DispAfterTrikonaRed()");
			}
		}
		/// <summary>
		/// Draws Trikona row 8 as a bar graph on a 0..20 axis with a step of 2, using the same
		/// shared barGraph and clear-then-add order as ShowBhinnashtakaGraph.
		/// </summary>
		void ShowSarvashtakaGraph2()
		{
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
			// A fresh 13-element array is allocated on each call and filled from Trikona[8, 0] to
			// Trikona[8, 12]. The table instead shows indices 1 to 13 of the same row.
			barGraph.SarvashtakaArray = new int[13];
			for (var Itr = 0; Itr <= 12; Itr++)
			{
				barGraph.SarvashtakaArray[Itr] = GlobalFunction.ActiveSet.Trikona[8, Itr];
			}
			barGraph.YminValue = 0;
			barGraph.YmaxValue = 20;
			barGraph.YtickValue = 2;
			barGraph.SarvashtakaGraph();
			ChartGrid.Children.Clear();
			ChartGrid.RowDefinitions.Clear();
			ChartGrid.ColumnDefinitions.Clear();
			ChartGrid.Children.Add(barGraph);
		}
	}
}
