/*
 * Rebuilds the shared ChartGrid as one of four text tables: planet-sign readings, a three-row
 * table of values from ajch, a twelve-house table, and an eleven-row numerology summary. Each
 * builder clears the grid, defines its columns and expands its label lists from the resources. It
 * then adds rows one at a time, tracking the current row in a counter that starts at -1, and
 * places every cell through utilTextBlock2. Fields filled elsewhere, such as SecondaryPlanets,
 * RasiIndexes, PlanetNumber, birthNumberTwo and SecondaryDegree, are used directly as array
 * indexes, so their ranges decide whether a table can be drawn. Each builder finishes by passing
 * its row count and column layout to the separator helpers.
 */
namespace Horoscope
{
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media;
	using DallaRa;
	/// <summary>
	/// LeoPlanetDegree.xaml 的交互逻辑
	/// </summary>
	public sealed partial class LeoPlanetDegree : UserControl
	{
		/// <summary>
		/// Fills ChartGrid with three columns (planet, sign, reading) and ten rows: one header row
		/// plus one row for each of planets 1 to 9. planetNames, SecondaryPlanets and RasiIndexes must
		/// each hold at least ten entries, because index 0 is never read here.
		/// </summary>
		private void BuildGrahaRashiTable()
		{
			// Every builder in this class reuses ChartGrid, so the children and both definition
			// lists are cleared first. Without this, cells and rows from the previous table would
			// stay and overlap the new ones.
			this.ChartGrid.Children.Clear();
			this.ChartGrid.RowDefinitions.Clear();
			this.ChartGrid.ColumnDefinitions.Clear();
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			// grahaRashiNames is kept in a field, while the reading list stays local in array.
			// Column 1 looks names up by each planet's SecondaryPlanets value, so each such value
			// must be a valid index into grahaRashiNames.
			this.grahaRashiNames = GlobalState.ExpandTemplateSegments(this.resources.GetString("DBGrahaRasi"), ref this.resources);
			string[] array = GlobalState.ExpandTemplateSegments(this.resources.GetString("LKGrahRasiPhalNm"), ref this.resources);
			// num is the index of the row being filled. It starts at -1 and is raised right after
			// each RowDefinition is added, so the header gets row 0 and the planets get rows 1 to
			// 9. At the end num is 9, and num + 1 gives the ten rows.
			int num = -1;
			this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("tLKGraha&RashiPhal"), ref this.resources);
			this.ChartGrid.RowDefinitions.Add(new RowDefinition());
			num++;
			// HeaderLabels must hold at least three entries, one for each header cell.
			Horoscope.LeoPlanetDegree.utilTextBlock2(ref this.ChartGrid, this.HeaderLabels[0], this.fontSettings.TextSize22, this.fontSettings.TextFamily22, new SolidColorBrush(GlobalState.FontScheme.ThemeColor03), System.Windows.HorizontalAlignment.Left, System.Windows.VerticalAlignment.Center, this.marginLeft, this.marginRight, 0, num);
			Horoscope.LeoPlanetDegree.utilTextBlock2(ref this.ChartGrid, this.HeaderLabels[1], this.fontSettings.TextSize22, this.fontSettings.TextFamily22, new SolidColorBrush(GlobalState.FontScheme.ThemeColor03), System.Windows.HorizontalAlignment.Left, System.Windows.VerticalAlignment.Center, this.marginLeft, this.marginRight, 1, num);
			Horoscope.LeoPlanetDegree.utilTextBlock2(ref this.ChartGrid, this.HeaderLabels[2], this.fontSettings.TextSize22, this.fontSettings.TextFamily22, new SolidColorBrush(GlobalState.FontScheme.ThemeColor03), System.Windows.HorizontalAlignment.Left, System.Windows.VerticalAlignment.Center, this.marginLeft, this.marginRight, 2, num);
			for (int b3 = 1; b3 <= 9; b3++)
			{
				// The RowDefinition is added before that row's cells are placed, so the row index
				// given to utilTextBlock2 always refers to a row that exists.
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				num++;
				Horoscope.LeoPlanetDegree.utilTextBlock2(ref this.ChartGrid, this.planetNames[b3], this.fontSettings.TextSize21, this.fontSettings.TextFamily21, new SolidColorBrush(GlobalState.FontScheme.ThemeColor05), System.Windows.HorizontalAlignment.Left, System.Windows.VerticalAlignment.Center, this.marginLeft, this.marginRight, 0, num);
				Horoscope.LeoPlanetDegree.utilTextBlock2(ref this.ChartGrid, this.grahaRashiNames[(int)this.SecondaryPlanets[b3]], this.fontSettings.TextSize21, this.fontSettings.TextFamily21, new SolidColorBrush(GlobalState.FontScheme.ThemeColor05), System.Windows.HorizontalAlignment.Left, System.Windows.VerticalAlignment.Center, this.marginLeft, this.marginRight, 1, num);
				// The reading list is laid out as nine blocks of twelve, one block per planet,
				// with one entry per sign numbered 1 to 12. For example, planet 3 with RasiIndexes value
				// 5 gives (3-1)*12+5-1 = 28. A value of 0 or above 12 in RasiIndexes would pick an entry
				// from another planet's block, or run past the end of the 108 entries.
				int b2 = (b3 - 1) * 12 + (int)this.RasiIndexes[b3] - 1;
				string b = array[b2];
				Horoscope.LeoPlanetDegree.utilTextBlock2(ref this.ChartGrid, b, this.fontSettings.TextSize23, this.fontSettings.TextFamily23, new SolidColorBrush(GlobalState.FontScheme.ThemeColor10), System.Windows.HorizontalAlignment.Left, System.Windows.VerticalAlignment.Center, this.marginLeft, this.marginRight, 2, num);
			}
			// The value named row is the last column index: 2 for this three-column grid and 1 in
			// the two-column tables. It and row + 1 go to the separator helpers together with the
			// row count num + 1.
			byte row = 2;
			this.AddVerticalSeparators(ref this.ChartGrid, 0, num + 1, row);
			// The header row index 0 is passed on its own in an array. A separate call then
			// receives 1 and num, the first and last data row indexes.
			this.AddHorizontalSeparators(ref this.ChartGrid, new int[]
			{
				0
			}, row + 1, 1);
			this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 1, row + 1, num);
		}

		/// <summary>
		/// Builds a header row plus three data rows in two columns, with num ending at 3 for four
		/// rows. Labels come from HeaderLabels[2] to HeaderLabels[4], so that list needs five
		/// entries. Values come from ajch indexed by SecondaryPlanets[0] to SecondaryPlanets[2], so
		/// those three values must be valid indexes into ajch rather than grahaRashiNames.
		/// </summary>
		private void BuildLalKitabTable()
		{
			this.ChartGrid.Children.Clear();
			this.ChartGrid.RowDefinitions.Clear();
			this.ChartGrid.ColumnDefinitions.Clear();
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			int num = -1;
			this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("tLalKitabTeva"), ref this.resources);
			this.ChartGrid.RowDefinitions.Add(new RowDefinition());
			num++;
			Horoscope.LeoPlanetDegree.utilTextBlock2(ref this.ChartGrid, this.HeaderLabels[0], this.fontSettings.TextSize22, this.fontSettings.TextFamily22, new SolidColorBrush(GlobalState.FontScheme.ThemeColor03), System.Windows.HorizontalAlignment.Left, System.Windows.VerticalAlignment.Center, this.marginLeft, this.marginRight, 0, num);
			Horoscope.LeoPlanetDegree.utilTextBlock2(ref this.ChartGrid, this.HeaderLabels[1], this.fontSettings.TextSize22, this.fontSettings.TextFamily22, new SolidColorBrush(GlobalState.FontScheme.ThemeColor03), System.Windows.HorizontalAlignment.Left, System.Windows.VerticalAlignment.Center, this.marginLeft, this.marginRight, 1, num);
			for (int i = 2; i < 5; i++)
			{
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				num++;
				Horoscope.LeoPlanetDegree.utilTextBlock2(ref this.ChartGrid, this.HeaderLabels[i], this.fontSettings.TextSize21, this.fontSettings.TextFamily21, new SolidColorBrush(GlobalState.FontScheme.ThemeColor05), System.Windows.HorizontalAlignment.Left, System.Windows.VerticalAlignment.Center, this.marginLeft, this.marginRight, 0, num);
				// i - 2 maps the loop's 2 to 4 onto SecondaryPlanets[0] to [2]. For example, the
				// row labelled HeaderLabels[3] shows ajch[SecondaryPlanets[1]].
				Horoscope.LeoPlanetDegree.utilTextBlock2(ref this.ChartGrid, this.ajch[(int)this.SecondaryPlanets[i - 2]], this.fontSettings.TextSize23, this.fontSettings.TextFamily23, new SolidColorBrush(GlobalState.FontScheme.ThemeColor10), System.Windows.HorizontalAlignment.Left, System.Windows.VerticalAlignment.Center, this.marginLeft, this.marginRight, 1, num);
			}
			byte row = 1;
			this.AddVerticalSeparators(ref this.ChartGrid, 0, num + 1, row);
			this.AddHorizontalSeparators(ref this.ChartGrid, new int[]
			{
				0
			}, row + 1, 1);
			this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 1, row + 1, num);
		}

		/// <summary>
		/// One header row plus twelve house rows. A house shows ajch[0] only when its RasiIndexes value is
		/// exactly 1, and "--" otherwise. This reads RasiIndexes[1..12], while the planet-sign table reads
		/// RasiIndexes[1..9], so the array must hold at least thirteen entries.
		/// </summary>
		private void BuildVarshHouseTable()
		{
			this.ChartGrid.Children.Clear();
			this.ChartGrid.RowDefinitions.Clear();
			this.ChartGrid.ColumnDefinitions.Clear();
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			// text is overwritten on every pass of the loop below, so its initial empty value is
			// never shown.
			string text = "";
			int num = -1;
			this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("tLKVarshHouse"), ref this.resources);
			this.ChartGrid.RowDefinitions.Add(new RowDefinition());
			num++;
			Horoscope.LeoPlanetDegree.utilTextBlock2(ref this.ChartGrid, this.HeaderLabels[0], this.fontSettings.TextSize22, this.fontSettings.TextFamily22, new SolidColorBrush(GlobalState.FontScheme.ThemeColor03), System.Windows.HorizontalAlignment.Left, System.Windows.VerticalAlignment.Center, this.marginLeft, this.marginRight, 0, num);
			Horoscope.LeoPlanetDegree.utilTextBlock2(ref this.ChartGrid, this.HeaderLabels[1], this.fontSettings.TextSize22, this.fontSettings.TextFamily22, new SolidColorBrush(GlobalState.FontScheme.ThemeColor03), System.Windows.HorizontalAlignment.Left, System.Windows.VerticalAlignment.Center, this.marginLeft, this.marginRight, 1, num);
			// SignIndex 0 or 11 keeps TextSize23, and any other value uses 3 less, truncated to
			// int. With TextSize23 of 20.5 that gives 17.5, stored as 17. This size applies only
			// to the house-number column; the second column keeps TextSize23.
			if (this.SignIndex == 0 || this.SignIndex == 11)
			{
				this.TextFontSize = (int)this.fontSettings.TextSize23;
			}
			else
			{
				this.TextFontSize = (int)(this.fontSettings.TextSize23 - 3.0);
			}
			// The byte counter runs 1 to 12, giving rows 1 to 12 after the header. num ends at 12,
			// so the separator helpers get 13 rows.
			for (byte b = 1; b <= 12; b += 1)
			{
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				num++;
				Horoscope.LeoPlanetDegree.utilTextBlock2(ref this.ChartGrid, b.ToString(), (double)this.TextFontSize, this.fontSettings.TextFamily25, new SolidColorBrush(GlobalState.FontScheme.ThemeColor05), System.Windows.HorizontalAlignment.Left, System.Windows.VerticalAlignment.Center, this.marginLeft, this.marginRight, 0, num);
				if (this.RasiIndexes[(int)b] == 1)
				{
					text = this.ajch[0];
				}
				else
				{
					text = "--";
				}
				Horoscope.LeoPlanetDegree.utilTextBlock2(ref this.ChartGrid, text, this.fontSettings.TextSize23, this.fontSettings.TextFamily23, new SolidColorBrush(GlobalState.FontScheme.ThemeColor10), System.Windows.HorizontalAlignment.Left, System.Windows.VerticalAlignment.Center, this.marginLeft, this.marginRight, 1, num);
			}
			// Uses the same two-column separator layout as the ajch table: last column index 1,
			// header row 0 passed separately, data rows 1 to num.
			byte row = 1;
			this.AddVerticalSeparators(ref this.ChartGrid, 0, num + 1, row);
			this.AddHorizontalSeparators(ref this.ChartGrid, new int[]
			{
				0
			}, row + 1, 1);
			this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 1, row + 1, num);
		}

		/// <summary>
		/// Fills eleven rows in two columns. Column 0 takes TableLabels[0] to [10]. Column 1 is
		/// then filled from row 0 with ActiveSet's Name and DOB, PlanetNumber, birthNumberTwo,
		/// SecondaryDegree, the three matching names from NumberPlanetNames, and three number lists
		/// from the tables below. The value rows must stay at eleven, because a twelfth would have
		/// no RowDefinition of its own.
		/// </summary>
		private void BuildNumerologyTable()
		{
			// Two entries per radical number from 1 to 9, read at offset (PlanetNumber-1)*2.
			// PlanetNumber therefore has to lie between 1 and 9. The same range is needed for
			// NumberPlanetNames[PlanetNumber-1].
			short[] array = new short[]
			{
				4,
				8,
				7,
				9,
				6,
				9,
				1,
				8,
				3,
				9,
				3,
				9,
				2,
				6,
				1,
				4,
				3,
				6
			};
			// array2 uses the same layout as array: two entries per number 1 to 9, read at offset
			// (PlanetNumber-1)*2.
			short[] array2 = new short[]
			{
				5,
				6,
				5,
				8,
				4,
				8,
				3,
				5,
				2,
				4,
				1,
				8,
				1,
				9,
				3,
				6,
				1,
				7
			};
			// array3 holds four entries per number, 36 in all, read at offset (PlanetNumber-1)*4.
			// For example, PlanetNumber 2 reads indices 4 to 7.
			short[] array3 = new short[]
			{
				2,
				3,
				7,
				9,
				1,
				3,
				4,
				6,
				1,
				2,
				5,
				7,
				2,
				6,
				7,
				9,
				1,
				6,
				7,
				8,
				2,
				4,
				5,
				7,
				3,
				4,
				5,
				8,
				2,
				5,
				7,
				9,
				2,
				4,
				5,
				8
			};
			this.ChartGrid.Children.Clear();
			this.ChartGrid.RowDefinitions.Clear();
			this.ChartGrid.ColumnDefinitions.Clear();
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			int num = -1;
			this.TableLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("lNumerologyRadicalNo"), ref this.resources);
			this.NumberPlanetNames = GlobalState.ExpandTemplateSegments(this.resources.GetString("AstroNumPlanetNm"), ref this.resources);
			// All eleven label rows and their RowDefinitions are created first, so column 1 can be
			// filled afterwards by resetting num.
			for (byte b = 0; b < 11; b += 1)
			{
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				num++;
				Horoscope.LeoPlanetDegree.utilTextBlock2(ref this.ChartGrid, this.TableLabels[(int)b], this.fontSettings.TextSize21, this.fontSettings.TextFamily21, new SolidColorBrush(GlobalState.FontScheme.ThemeColor05), System.Windows.HorizontalAlignment.Left, System.Windows.VerticalAlignment.Center, this.marginLeft, this.marginRight, 0, num);
			}
			if (this.SignIndex == 0 || this.SignIndex == 11)
			{
				this.TextFontSize = (int)this.fontSettings.TextSize23;
			}
			else
			{
				this.TextFontSize = (int)(this.fontSettings.TextSize23 - 3.0);
			}
			// num goes back to 0 so the value cells line up with the label rows already created.
			// The first value goes to row 0, and each later one follows a single increment, ending
			// at row 10.
			num = 0;
			// The name and birth date are read from DallaRa.GlobalFunction.ActiveSet at the moment
			// this runs, not from a field of this control.
			Horoscope.LeoPlanetDegree.utilTextBlock2(ref this.ChartGrid, DallaRa.GlobalFunction.ActiveSet.Name, (double)this.TextFontSize, this.fontSettings.TextFamily25, new SolidColorBrush(GlobalState.FontScheme.ThemeColor10), System.Windows.HorizontalAlignment.Left, System.Windows.VerticalAlignment.Center, this.marginLeft, this.marginRight, 1, num);
			string text2 = DallaRa.GlobalFunction.ActiveSet.DOB.DateToStr();
			num++;
			Horoscope.LeoPlanetDegree.utilTextBlock2(ref this.ChartGrid, text2, (double)this.TextFontSize, this.fontSettings.TextFamily25, new SolidColorBrush(GlobalState.FontScheme.ThemeColor10), System.Windows.HorizontalAlignment.Left, System.Windows.VerticalAlignment.Center, this.marginLeft, this.marginRight, 1, num);
			text2 = this.PlanetNumber.ToString();
			num++;
			Horoscope.LeoPlanetDegree.utilTextBlock2(ref this.ChartGrid, text2, (double)this.TextFontSize, this.fontSettings.TextFamily25, new SolidColorBrush(GlobalState.FontScheme.ThemeColor10), System.Windows.HorizontalAlignment.Left, System.Windows.VerticalAlignment.Center, this.marginLeft, this.marginRight, 1, num);
			text2 = this.birthNumberTwo.ToString();
			num++;
			Horoscope.LeoPlanetDegree.utilTextBlock2(ref this.ChartGrid, text2, (double)this.TextFontSize, this.fontSettings.TextFamily25, new SolidColorBrush(GlobalState.FontScheme.ThemeColor10), System.Windows.HorizontalAlignment.Left, System.Windows.VerticalAlignment.Center, this.marginLeft, this.marginRight, 1, num);
			text2 = this.SecondaryDegree.ToString();
			num++;
			Horoscope.LeoPlanetDegree.utilTextBlock2(ref this.ChartGrid, text2, (double)this.TextFontSize, this.fontSettings.TextFamily25, new SolidColorBrush(GlobalState.FontScheme.ThemeColor10), System.Windows.HorizontalAlignment.Left, System.Windows.VerticalAlignment.Center, this.marginLeft, this.marginRight, 1, num);
			// PlanetNumber and birthNumberTwo appear as plain numbers in rows 2 and 3 and serve
			// here as 1-based indexes into NumberPlanetNames. For example, a value of 9 reads
			// index 8.
			text2 = this.NumberPlanetNames[this.PlanetNumber - 1];
			num++;
			Horoscope.LeoPlanetDegree.utilTextBlock2(ref this.ChartGrid, text2, this.fontSettings.TextSize23, this.fontSettings.TextFamily23, new SolidColorBrush(GlobalState.FontScheme.ThemeColor10), System.Windows.HorizontalAlignment.Left, System.Windows.VerticalAlignment.Center, this.marginLeft, this.marginRight, 1, num);
			text2 = this.NumberPlanetNames[this.birthNumberTwo - 1];
			num++;
			Horoscope.LeoPlanetDegree.utilTextBlock2(ref this.ChartGrid, text2, this.fontSettings.TextSize23, this.fontSettings.TextFamily23, new SolidColorBrush(GlobalState.FontScheme.ThemeColor10), System.Windows.HorizontalAlignment.Left, System.Windows.VerticalAlignment.Center, this.marginLeft, this.marginRight, 1, num);
			// SecondaryDegree can be 0, which shows an empty cell instead of reading NumberPlanetNames[-1].
			// PlanetNumber and birthNumberTwo have no such guard, so both must be at least 1.
			if (this.SecondaryDegree > 0)
			{
				text2 = this.NumberPlanetNames[this.SecondaryDegree - 1];
			}
			else
			{
				text2 = "";
			}
			num++;
			Horoscope.LeoPlanetDegree.utilTextBlock2(ref this.ChartGrid, text2, this.fontSettings.TextSize23, this.fontSettings.TextFamily23, new SolidColorBrush(GlobalState.FontScheme.ThemeColor10), System.Windows.HorizontalAlignment.Left, System.Windows.VerticalAlignment.Center, this.marginLeft, this.marginRight, 1, num);
			// flag records whether birthNumberTwo already appears among the two array entries, so
			// that it is not listed a second time.
			bool flag = false;
			text2 = string.Empty;
			// For PlanetNumber 3 this reads array[4] and array[5] and writes them as "x, y". If
			// birthNumberTwo equals neither entry, it is appended as a third item.
			for (byte b2 = 0; b2 < 2; b2 += 1)
			{
				if (array[(this.PlanetNumber - 1) * 2 + (int)b2] == this.birthNumberTwo)
				{
					flag = true;
				}
				text2 += array[(this.PlanetNumber - 1) * 2 + (int)b2].ToString();
				if (b2 == 0)
				{
					text2 += ", ";
				}
			}
			if (!flag)
			{
				text2 += ", ";
				text2 += this.birthNumberTwo.ToString();
			}
			num++;
			Horoscope.LeoPlanetDegree.utilTextBlock2(ref this.ChartGrid, text2, (double)this.TextFontSize, this.fontSettings.TextFamily25, new SolidColorBrush(GlobalState.FontScheme.ThemeColor10), System.Windows.HorizontalAlignment.Left, System.Windows.VerticalAlignment.Center, this.marginLeft, this.marginRight, 1, num);
			text2 = string.Empty;
			// Here entries equal to birthNumberTwo are left out instead of added. ", " follows
			// only the entry at position 0, and only when that entry is kept.
			for (byte b2 = 0; b2 < 2; b2 += 1)
			{
				if (array2[(this.PlanetNumber - 1) * 2 + (int)b2] != this.birthNumberTwo)
				{
					text2 += array2[(this.PlanetNumber - 1) * 2 + (int)b2].ToString();
					if (b2 == 0)
					{
						text2 += ", ";
					}
				}
			}
			num++;
			Horoscope.LeoPlanetDegree.utilTextBlock2(ref this.ChartGrid, text2, (double)this.TextFontSize, this.fontSettings.TextFamily25, new SolidColorBrush(GlobalState.FontScheme.ThemeColor10), System.Windows.HorizontalAlignment.Left, System.Windows.VerticalAlignment.Center, this.marginLeft, this.marginRight, 1, num);
			text2 = string.Empty;
			// Applies the same filter over the four array3 entries: each entry equal to
			// birthNumberTwo is dropped, and ", " follows each kept entry at positions 0 to 2.
			for (byte b2 = 0; b2 < 4; b2 += 1)
			{
				if (array3[(this.PlanetNumber - 1) * 4 + (int)b2] != this.birthNumberTwo)
				{
					text2 += array3[(this.PlanetNumber - 1) * 4 + (int)b2].ToString();
					if ((int)b2 < 3)
					{
						text2 += ", ";
					}
				}
			}
			num++;
			Horoscope.LeoPlanetDegree.utilTextBlock2(ref this.ChartGrid, text2, (double)this.TextFontSize, this.fontSettings.TextFamily25, new SolidColorBrush(GlobalState.FontScheme.ThemeColor10), System.Windows.HorizontalAlignment.Left, System.Windows.VerticalAlignment.Center, this.marginLeft, this.marginRight, 1, num);
			// This table has no header row, so the single-row separator call is not made and
			// AddHorizontalSeparatorsFrom starts at row 0 instead of 1. Here num + 1 is 11.
			byte row = 1;
			this.AddVerticalSeparators(ref this.ChartGrid, 0, num + 1, row);
			this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 0, row + 1, num);
		}

		/// <summary>
		/// Creates one TextBlock per call and places it in the given column and row of grid. The
		/// grid is passed by ref, but only its Children collection changes, never the reference.
		/// Only the left and right margins are set; top and bottom stay 0. WPF places a child whose
		/// row index is past the last RowDefinition into the last row, which is why callers add
		/// each row's definition first.
		/// </summary>
		private static void utilTextBlock2(ref Grid grid, string text, double fontSize, FontFamily fontFamily, Brush foreground, System.Windows.HorizontalAlignment horizontalAlignment, System.Windows.VerticalAlignment verticalAlignment, double left, double right, int column, int row)
		{
			TextBlock textBlock = new TextBlock();
			textBlock.FontSize = fontSize;
			textBlock.FontFamily = fontFamily;
			textBlock.Foreground = foreground;
			Grid.SetRow(textBlock, row);
			Grid.SetColumn(textBlock, column);
			textBlock.HorizontalAlignment = horizontalAlignment;
			textBlock.VerticalAlignment = verticalAlignment;
			textBlock.Margin = new Thickness(left, 0.0, right, 0.0);
			textBlock.Text = text;
			grid.Children.Add(textBlock);
		}
	}
}
