/*
 * Rebuilds the shared ChartGrid as one of three text tables: a twelve-row table that pairs
 * SignNames3 entries with aizg text looked up through SignPlanetIndexes, a nine-row table of aizg
 * names with FirstValues and SecondValues, and a nine-row table of aizg names with Degrees and
 * aizh text chosen through RulerIndexes. Each method clears every child, row and column of
 * ChartGrid before building, so whichever method runs last decides what the grid shows. Header
 * text comes from a resource template split into HeaderLabels. TextFontSize is recomputed from
 * SignIndex on each call before the value cells read it. Separator helpers run last, with counts
 * derived from the final row index num.
 */
namespace Horoscope
{
	using System;
	using System.CodeDom.Compiler;
	using System.Text;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media;
	using System.Resources;

	public sealed partial class LeoPlanetDegree : UserControl, System.Windows.Markup.IComponentConnector
	{
		/// <summary>
		/// Builds a 13-row table: a header in row 0, then rows 1 to 12, each holding a SignNames3
		/// entry in column 0 and, in column 1, the aizg text for the number stored in
		/// SignPlanetIndexes for that row, or "--" when that number is zero.
		/// </summary>
		private void DisplayTableOfSig()
		{
			Viewbox viewbox;
			TextBlock textBlock;
			int num;
			byte b;
			try
			{
				// Rows and columns are cleared as well as children because each table defines its
				// own counts, and leftover definitions from a previous table would change the cell
				// sizes.
				this.ChartGrid.Children.Clear();
				this.ChartGrid.RowDefinitions.Clear();
				this.ChartGrid.ColumnDefinitions.Clear();
				viewbox = new Viewbox();
				viewbox.Stretch = Stretch.Uniform;
				// A default ColumnDefinition has a width of one star, so these thirteen columns
				// share the width equally, and the text placed in columns 0 and 1 gets one
				// thirteenth each.
				this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				// num tracks the current grid row. Starting it at -1 lets the first num++ place
				// the header in row 0.
				num = -1;
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				// HeaderLabels is replaced on every call. Only index 0 is read here, so the
				// template must expand to at least one segment or the catch below reports the
				// failure.
				this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("tKPSignDetail"), ref this.resources);
				num++;
				textBlock = new TextBlock();
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
				textBlock.FontSize = this.fontSettings.TextSize22;
				textBlock.FontFamily = this.fontSettings.TextFamily22;
				Grid.SetRow(textBlock, num);
				Grid.SetColumn(textBlock, 0);
				textBlock.HorizontalAlignment = HorizontalAlignment.Left;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.Text = this.HeaderLabels[0];
				this.ChartGrid.Children.Add(textBlock);
				// Signs 0 and 11 keep the full TextSize21, and every other sign is three smaller,
				// truncated to an int. For example, a TextSize21 of 14.5 gives 11 for sign 5 and
				// 14 for sign 0.
				bool flag = this.SignIndex == 0;
				if (!flag)
				{
					flag = (this.SignIndex == 11);
				}
				if (flag)
				{
					this.TextFontSize = (int)this.fontSettings.TextSize21;
				}
				else
				{
					this.TextFontSize = (int)(this.fontSettings.TextSize21 - 3.0);
				}
				// Rows 1 to 12 take SignNames3[0] to SignNames3[11], so SignNames3 needs at least
				// twelve entries.
				b = 0;
				while (b < 12)
				{
					num++;
					textBlock = new TextBlock();
					textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
					textBlock.FontSize = (double)this.TextFontSize;
					textBlock.FontFamily = this.fontSettings.TextFamily25;
					Grid.SetRow(textBlock, num);
					Grid.SetColumn(textBlock, 0);
					textBlock.HorizontalAlignment = HorizontalAlignment.Left;
					textBlock.VerticalAlignment = VerticalAlignment.Center;
					textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
					textBlock.Text = this.SignNames3[(int)b];
					this.ChartGrid.Children.Add(textBlock);
					b += 1;
				}
				// num is reset to 0 so this second pass fills the same rows 1 to 12. Because b
				// runs from 1 to 12, row r pairs SignNames3[r-1] with SignPlanetIndexes[r]. For
				// example, row 1 shows SignNames3[0] beside the entry for SignPlanetIndexes[1],
				// and SignPlanetIndexes[0] is never read.
				byte b2 = 0;
				num = 0;
				b = 1;
				while ((int)b <= 12)
				{
					num++;
					b2 = this.SignPlanetIndexes[(int)b];
					// A stored zero has no aizg lookup and shows "--" in place of a name. Both
					// branches otherwise style the cell identically.
					if (b2 == 0)
					{
						string text = "--";
						textBlock = new TextBlock();
						textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
						textBlock.FontSize = this.fontSettings.TextSize23;
						textBlock.FontFamily = this.fontSettings.TextFamily23;
						Grid.SetRow(textBlock, num);
						Grid.SetColumn(textBlock, 1);
						textBlock.HorizontalAlignment = HorizontalAlignment.Left;
						textBlock.VerticalAlignment = VerticalAlignment.Center;
						textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
						textBlock.Text = text;
						this.ChartGrid.Children.Add(textBlock);
					}
					else
					{
					textBlock = new TextBlock();
					textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					textBlock.FontSize = this.fontSettings.TextSize23;
					textBlock.FontFamily = this.fontSettings.TextFamily23;
					Grid.SetRow(textBlock, num);
					Grid.SetColumn(textBlock, 1);
					textBlock.HorizontalAlignment = HorizontalAlignment.Left;
					textBlock.VerticalAlignment = VerticalAlignment.Center;
					textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
					// aizg is indexed by the stored planet number, so it needs an entry for every
					// nonzero value SignPlanetIndexes can hold.
					textBlock.Text = this.aizg[(int)b2];
					this.ChartGrid.Children.Add(textBlock);
					}
					b += 1;
				}
				// num is already 12 after the loop. Setting it explicitly fixes the row count
				// passed to the separators at 13, and new int[1] is a one-element array holding 0,
				// the header row.
				num = 12;
				AddVerticalSeparators(ref this.ChartGrid, 0, num + 1, 1);
				AddHorizontalSeparators(ref this.ChartGrid, new int[1], num + 1, 1);
				AddHorizontalSeparatorsFrom(ref this.ChartGrid, 1, num + 1, num);
			}
			catch (Exception ex)
			{
				// Any exception, such as a template with too few segments or an index past the end
				// of an array, stops the build midway and leaves the grid partly filled. The
				// method tag is appended straight after the message with no separator.
				MessageBox.Show(ex.Message + "DispTableOfSig()");
			}
		}
		/// <summary>
		/// Builds an 11-row, 3-column table. Row 0 holds HeaderLabels 0 to 2, and row 1 repeats
		/// HeaderLabels[3] over both value columns while column 0 stays empty. Rows 2 to 10 list
		/// aizg[1] to aizg[9] with their FirstValues and SecondValues.
		/// </summary>
		private void DisplaySignStarLord()
		{
			Viewbox viewbox;
			TextBlock textBlock;
			int num;
			try
			{
				this.ChartGrid.Children.Clear();
				this.ChartGrid.RowDefinitions.Clear();
				this.ChartGrid.ColumnDefinitions.Clear();
				viewbox = new Viewbox();
				viewbox.Stretch = Stretch.Uniform;
				this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				num = -1;
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("tKPSignStarLord"), ref this.resources);
				num++;
				textBlock = new TextBlock();
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
				textBlock.FontSize = this.fontSettings.TextSize22;
				textBlock.FontFamily = this.fontSettings.TextFamily22;
				Grid.SetRow(textBlock, num);
				Grid.SetColumn(textBlock, 0);
				textBlock.HorizontalAlignment = HorizontalAlignment.Left;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.Text = this.HeaderLabels[0];
				this.ChartGrid.Children.Add(textBlock);
				textBlock = new TextBlock();
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
				textBlock.FontSize = this.fontSettings.TextSize22;
				textBlock.FontFamily = this.fontSettings.TextFamily22;
				Grid.SetRow(textBlock, num);
				Grid.SetColumn(textBlock, 1);
				textBlock.HorizontalAlignment = HorizontalAlignment.Left;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.Text = this.HeaderLabels[1];
				this.ChartGrid.Children.Add(textBlock);
				textBlock = new TextBlock();
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
				textBlock.FontSize = this.fontSettings.TextSize22;
				textBlock.FontFamily = this.fontSettings.TextFamily22;
				Grid.SetRow(textBlock, num);
				Grid.SetColumn(textBlock, 2);
				textBlock.HorizontalAlignment = HorizontalAlignment.Left;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.Text = this.HeaderLabels[2];
				this.ChartGrid.Children.Add(textBlock);
				// This second header row needs HeaderLabels to have at least four segments. Its
				// label goes only in columns 1 and 2.
				num++;
				textBlock = new TextBlock();
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
				textBlock.FontSize = this.fontSettings.TextSize22;
				textBlock.FontFamily = this.fontSettings.TextFamily22;
				Grid.SetRow(textBlock, num);
				Grid.SetColumn(textBlock, 1);
				textBlock.HorizontalAlignment = HorizontalAlignment.Left;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.Text = this.HeaderLabels[3];
				this.ChartGrid.Children.Add(textBlock);
				textBlock = new TextBlock();
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
				textBlock.FontSize = this.fontSettings.TextSize22;
				textBlock.FontFamily = this.fontSettings.TextFamily22;
				Grid.SetRow(textBlock, num);
				Grid.SetColumn(textBlock, 2);
				textBlock.HorizontalAlignment = HorizontalAlignment.Left;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.Text = this.HeaderLabels[3];
				this.ChartGrid.Children.Add(textBlock);
				// The reduced size is stored in TextFontSize and used for the value columns. The
				// planet-name column uses TextSize21 instead.
				bool flag = this.SignIndex == 0;
				if (!flag)
				{
					flag = (this.SignIndex == 11);
				}
				if (flag)
				{
					this.TextFontSize = (int)this.fontSettings.TextSize23;
				}
				else
				{
					this.TextFontSize = (int)(this.fontSettings.TextSize23 - 3.0);
				}
				// b runs from 1 to 9 and num from 2 to 10, so row r shows entry r-1 of each array,
				// and index 0 of aizg, FirstValues and SecondValues is not read.
				for (byte b = 1; b <= 9; b += 1)
				{
					num++;
					textBlock = new TextBlock();
					textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
					// The name column uses the fixed TextSize21 and TextFamily21, so the SignIndex
					// rule above does not shrink it.
					textBlock.FontSize = this.fontSettings.TextSize21;
					textBlock.FontFamily = this.fontSettings.TextFamily21;
					Grid.SetRow(textBlock, num);
					Grid.SetColumn(textBlock, 0);
					textBlock.HorizontalAlignment = HorizontalAlignment.Left;
					textBlock.VerticalAlignment = VerticalAlignment.Center;
					textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
					textBlock.Text = this.aizg[(int)b];
					this.ChartGrid.Children.Add(textBlock);
					// FirstValues is read only for b from 1 to 7, so it needs eight elements. Rows
					// for b 8 and 9 show "---", while SecondValues is read for every b and needs
					// ten elements.
					bool flag2 = b < 8;
					if (flag2)
					{
						textBlock = new TextBlock();
						textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
						textBlock.FontSize = (double)this.TextFontSize;
						textBlock.FontFamily = this.fontSettings.TextFamily25;
						Grid.SetRow(textBlock, num);
						Grid.SetColumn(textBlock, 1);
						textBlock.HorizontalAlignment = HorizontalAlignment.Left;
						textBlock.VerticalAlignment = VerticalAlignment.Center;
						textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
						textBlock.Text = this.FirstValues[(int)b];
						this.ChartGrid.Children.Add(textBlock);
					}
					else
					{
						textBlock = new TextBlock();
						textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
						textBlock.FontSize = (double)this.TextFontSize;
						textBlock.FontFamily = this.fontSettings.TextFamily25;
						Grid.SetRow(textBlock, num);
						Grid.SetColumn(textBlock, 1);
						textBlock.HorizontalAlignment = HorizontalAlignment.Left;
						textBlock.VerticalAlignment = VerticalAlignment.Center;
						textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
						textBlock.Text = "---";
						this.ChartGrid.Children.Add(textBlock);
					}
					textBlock = new TextBlock();
					textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					textBlock.FontSize = (double)this.TextFontSize;
					textBlock.FontFamily = this.fontSettings.TextFamily25;
					Grid.SetRow(textBlock, num);
					Grid.SetColumn(textBlock, 2);
					textBlock.HorizontalAlignment = HorizontalAlignment.Left;
					textBlock.VerticalAlignment = VerticalAlignment.Center;
					textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
					textBlock.Text = this.SecondValues[(int)b];
					this.ChartGrid.Children.Add(textBlock);
				}
				// After the loop num is 10, because the header rows are 0 and 1 and the data rows
				// are 2 to 10. num+1 therefore passes the full row count of 11, and span+1 passes
				// 3, the column count. The one-element array holds 1, the second header row, and
				// the last call starts at 2, the first data row.
				int span = 2;
				AddVerticalSeparators(ref this.ChartGrid, 0, num + 1, span);
				AddHorizontalSeparators(ref this.ChartGrid, new int[]
				{
					1
				}, span + 1, 1);
				AddHorizontalSeparatorsFrom(ref this.ChartGrid, 2, span + 1, num);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + "DispSignStarLord()");
			}
		}
		/// <summary>
		/// Builds a 10-row, 3-column table. Row 0 holds HeaderLabels 0, 2 and 3, and rows 1 to 9
		/// show aizg[b], Degrees[b] and the aizh entry selected by RulerIndexes[b].
		/// </summary>
		private void DisplayOccupants()
		{
			Viewbox viewbox;
			TextBlock textBlock;
			int num;
			byte b;
			try
			{
				this.ChartGrid.Children.Clear();
				this.ChartGrid.RowDefinitions.Clear();
				this.ChartGrid.ColumnDefinitions.Clear();
				viewbox = new Viewbox();
				viewbox.Stretch = Stretch.Uniform;
				this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
				num = -1;
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("tKPOccupants"), ref this.resources);
				num++;
				textBlock = new TextBlock();
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
				textBlock.FontSize = this.fontSettings.TextSize22;
				textBlock.FontFamily = this.fontSettings.TextFamily22;
				Grid.SetRow(textBlock, num);
				Grid.SetColumn(textBlock, 0);
				textBlock.HorizontalAlignment = HorizontalAlignment.Left;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.Text = this.HeaderLabels[0];
				this.ChartGrid.Children.Add(textBlock);
				textBlock = new TextBlock();
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
				textBlock.FontSize = this.fontSettings.TextSize22;
				textBlock.FontFamily = this.fontSettings.TextFamily22;
				Grid.SetRow(textBlock, num);
				Grid.SetColumn(textBlock, 1);
				textBlock.HorizontalAlignment = HorizontalAlignment.Left;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				// HeaderLabels[1] is skipped in this table, but the template must still expand to
				// at least four segments for index 3 to exist.
				textBlock.Text = this.HeaderLabels[2];
				this.ChartGrid.Children.Add(textBlock);
				textBlock = new TextBlock();
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
				textBlock.FontSize = this.fontSettings.TextSize22;
				textBlock.FontFamily = this.fontSettings.TextFamily22;
				Grid.SetRow(textBlock, num);
				Grid.SetColumn(textBlock, 2);
				textBlock.HorizontalAlignment = HorizontalAlignment.Left;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.Text = this.HeaderLabels[3];
				this.ChartGrid.Children.Add(textBlock);
				// Here the reduced TextFontSize is applied only to the Degrees column. The name
				// and aizh columns keep the full TextSize23.
				bool flag = this.SignIndex == 0;
				if (!flag)
				{
					flag = (this.SignIndex == 11);
				}
				if (flag)
				{
					this.TextFontSize = (int)this.fontSettings.TextSize23;
				}
				else
				{
					this.TextFontSize = (int)(this.fontSettings.TextSize23 - 3.0);
				}
				b = 1;
				while (b <= 9)
				{
					num++;
					textBlock = new TextBlock();
					textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					textBlock.FontSize = this.fontSettings.TextSize23;
					textBlock.FontFamily = this.fontSettings.TextFamily23;
					Grid.SetRow(textBlock, num);
					Grid.SetColumn(textBlock, 0);
					textBlock.HorizontalAlignment = HorizontalAlignment.Left;
					textBlock.VerticalAlignment = VerticalAlignment.Center;
					textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
					textBlock.Text = this.aizg[(int)b];
					this.ChartGrid.Children.Add(textBlock);
					textBlock = new TextBlock();
					textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					textBlock.FontSize = (double)this.TextFontSize;
					textBlock.FontFamily = this.fontSettings.TextFamily25;
					Grid.SetRow(textBlock, num);
					Grid.SetColumn(textBlock, 1);
					textBlock.HorizontalAlignment = HorizontalAlignment.Left;
					textBlock.VerticalAlignment = VerticalAlignment.Center;
					textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
					// Each Degrees element is turned into text with its default ToString, without
					// a format.
					textBlock.Text = this.Degrees[(int)b].ToString();
					this.ChartGrid.Children.Add(textBlock);
					textBlock = new TextBlock();
					textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					textBlock.FontSize = this.fontSettings.TextSize23;
					textBlock.FontFamily = this.fontSettings.TextFamily23;
					Grid.SetRow(textBlock, num);
					Grid.SetColumn(textBlock, 2);
					textBlock.HorizontalAlignment = HorizontalAlignment.Left;
					textBlock.VerticalAlignment = VerticalAlignment.Center;
					textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
					// This is a two-step lookup: RulerIndexes[b] selects the aizh entry, so aizh
					// must cover every value RulerIndexes holds at 1 to 9. For example, if
					// RulerIndexes[3] is 5, row 3 shows aizh[5].
					textBlock.Text = this.aizh[(int)this.RulerIndexes[(int)b]];
					this.ChartGrid.Children.Add(textBlock);
					b += 1;
				}
				// num ends at 9, one header row plus nine data rows, so num+1 passes the full
				// count of 10. The separator arrays mark row 0 as the header, and the last call
				// starts at row 1.
				int span = 2;
				AddVerticalSeparators(ref this.ChartGrid, 0, num + 1, span);
				AddHorizontalSeparators(ref this.ChartGrid, new int[1], span + 1, 1);
				AddHorizontalSeparatorsFrom(ref this.ChartGrid, 1, span + 1, num);
			}
			catch (Exception ex)
			{
				// An exception leaves the grid with whatever rows were added before it, and the
				// message carries this method's tag appended directly.
				MessageBox.Show(ex.Message + "DispOccupants()");
			}
		}
	}
}
