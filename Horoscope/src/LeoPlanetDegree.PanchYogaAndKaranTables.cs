/*
 * Rebuilds the shared ChartGrid as one of several reference tables: yoga, karan, karan by tithi, a
 * general name list chosen by an index, and a month list. Each builder first empties the grid's
 * children, rows and columns and adds a fixed number of columns. It then adds a header row from a
 * resource string (where the table has one), one grid row per entry, and finally passes the row
 * and column counts to the separator helpers. Text comes from resource strings that
 * GlobalState.ExpandTemplateSegments turns into arrays, or from name arrays held on the control,
 * so those must be filled before any builder runs. Every builder overwrites TextFontSize from
 * SignIndex, and three overwrite HeaderLabels, so the last call decides their values.
 */
using System;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

namespace Horoscope
{
	public sealed partial class LeoPlanetDegree : UserControl, IComponentConnector
	{
		/// <summary>
		/// Fills four columns: a header row whose column 0 stays empty, then 27 rows of serial
		/// number, yoga name from YogaNames, lord name and a good/bad label. YogaNames and the
		/// PanchYogaLordNm list must hold at least 27 entries, and PanchYogaGoodBad at least two,
		/// or indexing fails.
		/// </summary>
		private void BuildPanchYogaTable()
		{
			string[] array;
			string[] array2;
			// One flag per yoga, in the same order as YogaNames. Each flag is 0 or 1 and is used
			// as the index into the PanchYogaGoodBad list for that row. Its length must stay 27 to
			// match the loop.
			ushort[] array3 = new ushort[]
			{
				0,
				1,
				1,
				1,
				1,
				0,
				1,
				1,
				0,
				0,
				1,
				1,
				0,
				1,
				0,
				1,
				0,
				1,
				0,
				1,
				1,
				1,
				1,
				1,
				1,
				0,
				0
			};
			// All three collections are cleared so that rows and children from whichever table was
			// shown before do not remain, and the new rows are numbered from 0.
			this.ChartGrid.Children.Clear();
			this.ChartGrid.RowDefinitions.Clear();
			this.ChartGrid.ColumnDefinitions.Clear();
			Viewbox viewbox = new Viewbox();
			viewbox.Stretch = Stretch.Uniform;
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			// num is the index of the last row added. It starts at -1 and is incremented before
			// each row is placed, so after the loop num + 1 is the total row count (1 header + 27
			// = 28 here).
			int num = -1;
			// The header text needs at least three segments, for columns 1 to 3; column 0, which
			// holds serial numbers below, gets no heading.
			this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("tPanchYogaTable"), ref this.resources);
			this.ChartGrid.RowDefinitions.Add(new RowDefinition());
			num++;
			TextBlock textBlock = new TextBlock();
			textBlock.FontSize = this.fontSettings.TextSize22;
			textBlock.FontFamily = this.fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock, num);
			Grid.SetColumn(textBlock, 1);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
			textBlock.Text = this.HeaderLabels[0];
			this.ChartGrid.Children.Add(textBlock);
			textBlock = new TextBlock();
			textBlock.FontSize = this.fontSettings.TextSize22;
			textBlock.FontFamily = this.fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock, num);
			Grid.SetColumn(textBlock, 2);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
			textBlock.Text = this.HeaderLabels[1];
			this.ChartGrid.Children.Add(textBlock);
			textBlock = new TextBlock();
			textBlock.FontSize = this.fontSettings.TextSize22;
			textBlock.FontFamily = this.fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock, num);
			Grid.SetColumn(textBlock, 3);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
			textBlock.Text = this.HeaderLabels[2];
			this.ChartGrid.Children.Add(textBlock);
			// Lord names are read by row index; the good/bad labels are only reached through the
			// 0/1 flags in array3.
			array = GlobalState.ExpandTemplateSegments(this.resources.GetString("PanchYogaLordNm"), ref this.resources);
			array2 = GlobalState.ExpandTemplateSegments(this.resources.GetString("PanchYogaGoodBad"), ref this.resources);
			byte b = 0;
			// Signs 0 and 11 get the full TextSize21 for the serial-number column, all others 3
			// less. The int cast truncates, so 20.5 gives 17, not 17.5. In this method only the
			// serial numbers use this size.
			if (this.SignIndex == 0 || this.SignIndex == 11)
			{
				this.TextFontSize = (int)this.fontSettings.TextSize21;
			}
			else
			{
				this.TextFontSize = (int)(this.fontSettings.TextSize21 - 3.0);
			}
			b = 0;
			// b is a byte counter running 0 to 26, one grid row per yoga; the shown number is b +
			// 1.
			while ((int)b < 27)
			{
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				num++;
				textBlock = new TextBlock();
				textBlock.FontSize = (double)this.TextFontSize;
				textBlock.FontFamily = this.fontSettings.TextFamily25;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
				Grid.SetRow(textBlock, num);
				Grid.SetColumn(textBlock, 0);
				textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new System.Windows.Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.Text = Convert.ToString(b + 1);
				this.ChartGrid.Children.Add(textBlock);
				textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize21;
				textBlock.FontFamily = this.fontSettings.TextFamily21;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
				Grid.SetRow(textBlock, num);
				Grid.SetColumn(textBlock, 1);
				textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new System.Windows.Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.Text = this.YogaNames[b];
				this.ChartGrid.Children.Add(textBlock);
				textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize23;
				textBlock.FontFamily = this.fontSettings.TextFamily23;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(textBlock, num);
				Grid.SetColumn(textBlock, 2);
				textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new System.Windows.Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.Text = array[b];
				this.ChartGrid.Children.Add(textBlock);
				textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize23;
				textBlock.FontFamily = this.fontSettings.TextFamily23;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(textBlock, num);
				Grid.SetColumn(textBlock, 3);
				textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new System.Windows.Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				// The flag picks the label. For the first yoga array3[0] is 0, so array2[0] is
				// shown; for the second array3[1] is 1, so array2[1] is shown.
				textBlock.Text = array2[array3[b]];
				this.ChartGrid.Children.Add(textBlock);
				b += 1;
			}
			// num2 is the last column index (3 for four columns). The separator helpers receive
			// the total row count num + 1, the column count num2 + 1 and, for the body, the last
			// row index num.
			int num2 = 3;
			AddVerticalSeparators(ref this.ChartGrid, 0, num + 1, num2);
			// A new int[1] holds a single 0, so header row 0 is the only row passed to
			// AddHorizontalSeparators.
			int[] rows = new int[1];
			AddHorizontalSeparators(ref this.ChartGrid, rows, num2 + 1, 1);
			// Passes start row 1 and last row index num, the span of the data rows below the
			// header.
			AddHorizontalSeparatorsFrom(ref this.ChartGrid, 1, num2 + 1, num);
		}
		/// <summary>
		/// Uses the yoga table's layout scheme with three columns: a header over columns 1 and 2
		/// from tPanchKaranSubSub0, then 11 rows of serial number, karan name from aizx and lord
		/// name from PanchKaranLordNm. Both lists must hold at least 11 entries.
		/// </summary>
		private void BuildPanchKaranTable()
		{
			string[] array;
			this.ChartGrid.Children.Clear();
			this.ChartGrid.RowDefinitions.Clear();
			this.ChartGrid.ColumnDefinitions.Clear();
			Viewbox viewbox = new Viewbox();
			viewbox.Stretch = Stretch.Uniform;
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			int num = -1;
			this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("tPanchKaranSubSub0"), ref this.resources);
			this.ChartGrid.RowDefinitions.Add(new RowDefinition());
			num++;
			TextBlock textBlock = new TextBlock();
			textBlock.FontSize = this.fontSettings.TextSize22;
			textBlock.FontFamily = this.fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock, num);
			Grid.SetColumn(textBlock, 1);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
			textBlock.Text = this.HeaderLabels[0];
			this.ChartGrid.Children.Add(textBlock);
			textBlock = new TextBlock();
			textBlock.FontSize = this.fontSettings.TextSize22;
			textBlock.FontFamily = this.fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock, num);
			Grid.SetColumn(textBlock, 2);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
			textBlock.Text = this.HeaderLabels[1];
			this.ChartGrid.Children.Add(textBlock);
			array = GlobalState.ExpandTemplateSegments(this.resources.GetString("PanchKaranLordNm"), ref this.resources);
			byte b = 0;
			if (this.SignIndex == 0 || this.SignIndex == 11)
			{
				this.TextFontSize = (int)this.fontSettings.TextSize21;
			}
			else
			{
				this.TextFontSize = (int)(this.fontSettings.TextSize21 - 3.0);
			}
			b = 0;
			// Eleven rows, b from 0 to 10; num ends at 11, giving 12 grid rows with the header.
			while ((int)b < 11)
			{
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				num++;
				textBlock = new TextBlock();
				textBlock.FontSize = (double)this.TextFontSize;
				textBlock.FontFamily = this.fontSettings.TextFamily25;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
				Grid.SetRow(textBlock, num);
				Grid.SetColumn(textBlock, 0);
				textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new System.Windows.Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.Text = Convert.ToString((int)(b + 1));
				this.ChartGrid.Children.Add(textBlock);
				textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize21;
				textBlock.FontFamily = this.fontSettings.TextFamily21;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
				Grid.SetRow(textBlock, num);
				Grid.SetColumn(textBlock, 1);
				textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new System.Windows.Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				// aizx is indexed by the row counter, so its first 11 entries fill the rows in
				// order.
				textBlock.Text = this.aizx[(int)b];
				this.ChartGrid.Children.Add(textBlock);
				textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize23;
				textBlock.FontFamily = this.fontSettings.TextFamily23;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(textBlock, num);
				Grid.SetColumn(textBlock, 2);
				textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new System.Windows.Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.Text = array[(int)b];
				this.ChartGrid.Children.Add(textBlock);
				b += 1;
			}
			// The last column index is 2 here, so the helpers get a column count of 3.
			int num2 = 2;
			AddVerticalSeparators(ref this.ChartGrid, 0, num + 1, num2);
			int[] rows = new int[1];
			AddHorizontalSeparators(ref this.ChartGrid, rows, num2 + 1, 1);
			AddHorizontalSeparatorsFrom(ref this.ChartGrid, 1, num2 + 1, num);
		}
		/// <summary>
		/// Lays out 15 rows in four columns: serial number, name from PanchKaranTithiNm, and two
		/// karan names from aizx per row, 30 karan cells in all. Lang chooses where the karan
		/// sequence starts and whether it is folded back into the first seven karans.
		/// </summary>
		private void BuildPanchKaranTithiTable(byte Lang)
		{
			// b is a one-based karan number, always read as aizx[b - 1]. Lang 1 starts at 11, any
			// other value at 2. For Lang 1 the first cell shows aizx[10], then b wraps to 1 and
			// cycles 1 to 7, so cells run aizx[10], aizx[0] to aizx[6], aizx[0] and onward. For
			// Lang 2 cells run aizx[1] to aizx[6], aizx[0] and onward until row 14, where folding
			// stops and the last four cells show aizx[6], aizx[7], aizx[8], aizx[9].
			byte b = 11;
			if (Lang == 1)
			{
				b = 11;
			}
			else
			{
				b = 2;
			}
			this.ChartGrid.Children.Clear();
			this.ChartGrid.RowDefinitions.Clear();
			this.ChartGrid.ColumnDefinitions.Clear();
			Viewbox viewbox = new Viewbox();
			viewbox.Stretch = Stretch.Uniform;
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			int num = -1;
			// This header needs three segments. The first is centred across columns 0 and 1; the
			// other two head the karan columns.
			this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("tPanchKaranSubSub1&2"), ref this.resources);
			this.ChartGrid.RowDefinitions.Add(new RowDefinition());
			num++;
			TextBlock textBlock = new TextBlock();
			textBlock.FontSize = this.fontSettings.TextSize22;
			textBlock.FontFamily = this.fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock, num);
			Grid.SetColumn(textBlock, 0);
			Grid.SetColumnSpan(textBlock, 2);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
			textBlock.Text = this.HeaderLabels[0];
			this.ChartGrid.Children.Add(textBlock);
			textBlock = new TextBlock();
			textBlock.FontSize = this.fontSettings.TextSize22;
			textBlock.FontFamily = this.fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock, num);
			Grid.SetColumn(textBlock, 2);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
			textBlock.Text = this.HeaderLabels[1];
			this.ChartGrid.Children.Add(textBlock);
			textBlock = new TextBlock();
			textBlock.FontSize = this.fontSettings.TextSize22;
			textBlock.FontFamily = this.fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock, num);
			Grid.SetColumn(textBlock, 3);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
			textBlock.Text = this.HeaderLabels[2];
			this.ChartGrid.Children.Add(textBlock);
			// Needs at least 15 names, one per row.
			string[] array = GlobalState.ExpandTemplateSegments(this.resources.GetString("PanchKaranTithiNm"), ref this.resources);
			byte b2 = 0;
			if (this.SignIndex == 0 || this.SignIndex == 11)
			{
				this.TextFontSize = (int)this.fontSettings.TextSize21;
			}
			else
			{
				this.TextFontSize = (int)(this.fontSettings.TextSize21 - 3.0);
			}
			b2 = 0;
			// b2 counts rows 0 to 14 and only selects the row number and tithi name. b carries the
			// karan position across rows and is advanced twice per row.
			while ((int)b2 < 15)
			{
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				num++;
				textBlock = new TextBlock();
				textBlock.FontSize = (double)this.TextFontSize;
				textBlock.FontFamily = this.fontSettings.TextFamily25;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
				Grid.SetRow(textBlock, num);
				Grid.SetColumn(textBlock, 0);
				textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new System.Windows.Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.Text = Convert.ToString((int)(b2 + 1));
				this.ChartGrid.Children.Add(textBlock);
				textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize21;
				textBlock.FontFamily = this.fontSettings.TextFamily21;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
				Grid.SetRow(textBlock, num);
				Grid.SetColumn(textBlock, 1);
				textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new System.Windows.Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.Text = array[(int)b2];
				this.ChartGrid.Children.Add(textBlock);
				textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize23;
				textBlock.FontFamily = this.fontSettings.TextFamily23;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(textBlock, num);
				Grid.SetColumn(textBlock, 2);
				textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new System.Windows.Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				// Shows the karan for the current b before it is advanced.
				textBlock.Text = this.aizx[(int)(b - 1)];
				this.ChartGrid.Children.Add(textBlock);
				// Wrap: if b is 11 it becomes 0, and the increment below makes it 1, so the
				// sequence continues from the first karan. This check exists only before the first
				// advance in each row.
				if (b == 11)
				{
					b = 0;
				}
				b += 1;
				// Fold: for Lang 1 on every row, and for Lang 2 only while b2 is below 13 (the
				// first 13 rows), a b above 7 is reset to 1. This keeps the sequence within the
				// first seven karans. Other Lang values never fold.
				if (Lang == 1 || (Lang == 2 && (int)b2 < 13))
				{
					if (b > 7)
					{
						b = 1;
					}
				}
				textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize23;
				textBlock.FontFamily = this.fontSettings.TextFamily23;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(textBlock, num);
				Grid.SetColumn(textBlock, 3);
				textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new System.Windows.Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.Text = this.aizx[(int)(b - 1)];
				this.ChartGrid.Children.Add(textBlock);
				// Second advance of the row. It applies the same fold but has no check for 11.
				b += 1;
				if (Lang == 1 || (Lang == 2 && (int)b2 < 13))
				{
					if (b > 7)
					{
						b = 1;
					}
				}
				b2 += 1;
			}
			// Four columns, so the last column index is 3 and the separator calls match the yoga
			// table.
			int num2 = 3;
			AddVerticalSeparators(ref this.ChartGrid, 0, num + 1, num2);
			int[] rows = new int[1];
			AddHorizontalSeparators(ref this.ChartGrid, rows, num2 + 1, 1);
			AddHorizontalSeparatorsFrom(ref this.ChartGrid, 1, num2 + 1, num);
		}
		/// <summary>
		/// Builds a two-column list with no header: a running number and the names from one of
		/// sixteen arrays, selected by x. The number of entries comes from the row-count table, and
		/// x 0 skips the first entry.
		/// </summary>
		private void BuildPanchTable(byte x)
		{
			string text = "";
			// Entry count for each x from 0 to 15. The loop reads indices up to this value minus 1
			// from the array that x selects, so each array must be at least that long. For
			// example, x 3 gives 27 rows and x 15 gives 12.
			byte[] array = new byte[]
			{
				13,
				12,
				12,
				27,
				27,
				11,
				14,
				3,
				3,
				4,
				5,
				3,
				4,
				4,
				6,
				12
			};
			byte[] array2 = array;
			this.ChartGrid.Children.Clear();
			
			this.ChartGrid.RowDefinitions.Clear();
			
			this.ChartGrid.ColumnDefinitions.Clear();
			
			Viewbox viewbox = new Viewbox();
			
			viewbox.Stretch = Stretch.Uniform;
			
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

			int num = -1;
			 
			byte b = 0;
			
			byte b2 = 0;
			 
			// b3 is the exclusive end index. An x above 15 throws IndexOutOfRangeException here,
			// after the grid has already been cleared.
			byte b3 = array2[(int)x];
			 
			byte b4 = 1;
			 
			// For x 0 the loop starts at index 1, so aize[0] is never shown and only 12 rows
			// result (indices 1 to 12).
			if (x == 0) 
			{
				b2 = 1;
			}
		
			if (this.SignIndex == 0 || this.SignIndex == 11)
			{
				this.TextFontSize = (int)this.fontSettings.TextSize21;
			}
			else
			{
				this.TextFontSize = (int)(this.fontSettings.TextSize21 - 3.0);
			}
			b = b2;
			
			TextBlock textBlock;
			// b walks the source array from b2 up to b3 - 1, one grid row per index.
			while ((int)b < (int)b3)
			{
				byte b5 = x;
				// x picks the source array for this row. Each x from 0 to 15 has a case, so text
				// is always set before it is used.
				switch (b5)
				{
				case 0:
					text = this.aize[(int)b];
					break;
				case 1:
					text = this.HouseNames[(int)b];
					break;
				case 2:
					text = this.RasiNames[(int)b];
					break;
				case 3:
					text = this.NakshatraNames3[(int)b];
					break;
				case 4:
					text = this.YogaNames[(int)b];
					break;
				case 5:
					text = this.aizx[(int)b];
					break;
				case 6:
					text = this.ajal[(int)b];
					break;
				case 7:
					text = this.ajab[(int)b];
					break;
				case 8:
					text = this.ajac[(int)b];
					break;
				case 9:
					text = this.ajad[(int)b];
					break;
				case 10:
					text = this.YogaLordNames[(int)b];
					break;
				case 11:
					text = this.ajap[(int)b];
					break;
				case 12:
					text = this.MonthNames[(int)b];
					break;
				case 13:
					text = this.ajar[(int)b];
					break;
				case 14:
					text = this.ajay[(int)b];
					break;
				case 15:
					text = this.ajas[(int)b];
					break;
				}
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				num++;
				textBlock = new TextBlock();
				
				textBlock.FontSize = (double)this.TextFontSize;
				
				textBlock.FontFamily = this.fontSettings.TextFamily25;
				
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
				
				Grid.SetRow(textBlock, num); 
				
				Grid.SetColumn(textBlock, 0);
				
				textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				
				textBlock.Margin = new System.Windows.Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				
				// b4 numbers rows from 1 whatever b started at, so for x 0 aize[1] is labelled 1.
				textBlock.Text = b4.ToString();
				
				this.ChartGrid.Children.Add(textBlock);
				
				textBlock = new TextBlock();
				
				textBlock.FontSize = this.fontSettings.TextSize23;
				
				textBlock.FontFamily = this.fontSettings.TextFamily23;
				
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				
				Grid.SetRow(textBlock, num);
				
				Grid.SetColumn(textBlock, 1);
				
				textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				
				textBlock.Margin = new System.Windows.Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				
				textBlock.Text = text;
				
				this.ChartGrid.Children.Add(textBlock);
				
				b4 += 1;
				
				b += 1;
			}
			// With no header row, the horizontal separators start from row 0; the column count
			// passed is 2.
			int num2 = 1;
			AddVerticalSeparators(ref this.ChartGrid, 0, num + 1, num2);
			AddHorizontalSeparatorsFrom(ref this.ChartGrid, 0, num2 + 1, num);
		}
		/// <summary>
		/// Shows 12 rows of number and ajas entry. The rows, fonts and colours are the same as
		/// BuildPanchTable(15), which also lists ajas[0] to ajas[11] numbered 1 to 12.
		/// </summary>
		private void BuildMonthTable()
		{
			this.ChartGrid.Children.Clear();
			this.ChartGrid.RowDefinitions.Clear();
			this.ChartGrid.ColumnDefinitions.Clear();
			Viewbox viewbox = new Viewbox();
			viewbox.Stretch = Stretch.Uniform;
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			if (this.SignIndex == 0 || this.SignIndex == 11)
			{
				this.TextFontSize = (int)this.fontSettings.TextSize21;
			}
			else
			{
				this.TextFontSize = (int)(this.fontSettings.TextSize21 - 3.0);
			}
			int num = -1;
			int i = 1;
			// i runs from 1 to 12. It is the shown number and, minus one, the ajas index, so ajas
			// needs at least 12 entries.
			while (i <= 12)
			{
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				num++;
				TextBlock textBlock = new TextBlock();
				textBlock.FontSize = (double)this.TextFontSize;
				textBlock.FontFamily = this.fontSettings.TextFamily25;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
				Grid.SetRow(textBlock, num);
				Grid.SetColumn(textBlock, 0);
				textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new System.Windows.Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.Text = i.ToString();
				this.ChartGrid.Children.Add(textBlock);
				textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize23;
				textBlock.FontFamily = this.fontSettings.TextFamily23;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(textBlock, num);
				Grid.SetColumn(textBlock, 1);
				textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new System.Windows.Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.Text = this.ajas[i - 1];
				this.ChartGrid.Children.Add(textBlock);
				i++;
			}
			int num2 = 1;
			AddVerticalSeparators(ref this.ChartGrid, 0, num + 1, num2);
			AddHorizontalSeparatorsFrom(ref this.ChartGrid, 0, num2 + 1, num);
		}
	}
}
