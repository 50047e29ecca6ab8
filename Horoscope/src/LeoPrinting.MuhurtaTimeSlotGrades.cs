/*
 * Builds a printed table of muhurta time slots for the selected date and adds it to Page as a
 * scaled Grid inside a Viewbox. One of two layouts is chosen from CategoryIndex and subIndex: an
 * 11-column detailed table read mainly from muhurtaProcess.Alf, or a 6-column compact table read
 * mainly from timeTable. Both layouts set GlobalFunction.ActiveSet, fill dates with CallFillDates
 * and times with CallFillTime, then pick the highest-scoring row with FindBestRow. Each slot whose
 * timeBuffer entry is not 1 becomes one grid row, and the best row is drawn in bold. Score values
 * are turned into letter grades by GetGrade.
 */
using DallaRa;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Horoscope
{
	public sealed partial class LeoPrinting
	{
		private void BuildDetailPanel(double left, double right, double top, double bottom, double width, double height)
		{
			// A disabled instance adds nothing to Page and leaves GlobalFunction.ActiveSet
			// untouched.
			if (this.IsDisabled)
			{
				return;
			}
			this.BaseOffset = 0;
			// This runs before the margins and font sizes below are derived, and those read ScaleX
			// and ScaleY.
			this.SetPageScale(width, height);
			double marginLeft = this.ToPageX(left);
			double marginTop = this.ToPageY(top);
			double scale = this.ScaleX;
			// The padding unit is capped at ScaleY for font sizes only; column widths in
			// AddColumns still use the uncapped ScaleX.
			if (this.ScaleX > this.ScaleY)
			{
				scale = this.ScaleY;
			}
			// Each size is truncated to an int. For example, a base plus padding of 10 at scale
			// 1.25 gives 12.5, which becomes 12.
			this.SmallFontSize2 = (int)((this.BaseSize + this.Padding) * scale);
			this.HeaderFontSize = (int)((this.HeaderFontBase + this.Padding) * scale);
			this.LabelFontSize = (int)((this.LabelFontBase + this.Padding) * scale);
			this.TitleFontSize2 = (int)((this.TitleFontBase + this.Padding) * scale);
			this.CellFontSize = (int)((this.ValueBaseSize + this.Padding) * scale);
			Grid table = new Grid();
			table.Width = width * this.WidthScale;
			table.Height = height * this.HeightScale;
			Grid container = new Grid();
			container.RowDefinitions.Add(new RowDefinition());
			container.ColumnDefinitions.Add(new ColumnDefinition());
			// Only left and top pass through the page conversion; right and bottom are used as
			// given.
			container.Margin = new Thickness(marginLeft, marginTop, right, bottom);
			container.Width = width * this.WidthScale;
			container.Height = height * this.HeightScale;
			container.HorizontalAlignment = HorizontalAlignment.Stretch;
			Viewbox viewbox = new Viewbox();
			Grid.SetRow(viewbox, 0);
			Grid.SetColumn(viewbox, 0);
			viewbox.HorizontalAlignment = HorizontalAlignment.Left;
			// Row starts at -1 so that the first row++ makes it 0, and it always holds the index
			// of the last grid row added.
			int row = -1;
			byte column = 0;
			int headerColumns;
			// The detailed layout serves only these two CategoryIndex/subIndex pairs; every other
			// pair falls to the compact layout.
			if ((this.CategoryIndex == 1 && this.subIndex == 4) || (this.CategoryIndex == 20 && this.subIndex == 1))
			{
				headerColumns = 10;
				// The 11 widths give columns 0 to 10, which is why the rule calls below pass
				// headerColumns + 1.
				this.AddColumns(table, new double[] { 45.0, 50.0, 50.0, 35.0, 45.0, 40.0, 50.0, 140.0, 45.0, 40.0, 100.0 });
				// Row 0 is kept empty here for the title that is written into it later, when the
				// loop reaches the best row.
				table.RowDefinitions.Add(new RowDefinition());
				row++;
				viewbox.Stretch = Stretch.Fill;
				// ActiveSet is set before the muhurtaProcess calls that follow, and it is cleared
				// again at the end of the method.
				GlobalFunction.ActiveSet = null;
				GlobalFunction.ActiveSet = this.activeSet;
				this.dateTable = this.muhurtaProcess.CallFillDates(this.dateMode);
				this.bestTimeIndex = 0;
				// The timeTable rows, timeBuffer and the index arrays must all be filled before
				// FindBestRow and the row loop read them.
				this.timeTable = this.muhurtaProcess.CallFillTime(this.SelectedDateIndex, out this.timeBuffer, out this.timeIndexes);
				// The first ten headings fill row 1 and the last four go to row 2, at columns 1,
				// 2, 8 and 10.
				string[] headings = new string[14];
				headings[0] = this.GetHeadingPart("PrnMuTimesTopHead", 4);
				headings[1] = this.GetHeadingPart("PrnMuTimesTopHead", 8);
				headings[2] = this.GetHeadingPart("Tithi", 0);
				headings[3] = this.GetHeadingPart("TevaCommonStr", 7);
				headings[4] = this.GetHeadingPart("tPlanetDegree", 5);
				headings[5] = this.GetHeadingPart("PrnMuTimesTopHead", 3);
				headings[6] = this.GetHeadingPart("MuhuratLagnaTithiNm", 7);
				headings[7] = this.GetHeadingPart("PrnMuMarriageTopHead", 0);
				headings[8] = this.GetHeadingPart("MuhuratLagnaTithiNm", 9);
				headings[9] = this.GetHeadingPart("PrnMuMarriageTopHead", 1);
				headings[10] = this.GetHeadingPart("PrnMuTimesTopHead", 9);
				headings[11] = this.GetHeadingPart("PrnMuTimesTopHead", 10);
				headings[12] = this.GetHeadingPart("PrnMuMarriageTopHead", 2);
				headings[13] = this.GetHeadingPart("tHouseSignificators", 1);
				this.Latitudes = headings;
				string pakshaName = "";
				string[] karanTithiNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchKaranTithiNm"), ref LanguageResources);
				table.RowDefinitions.Add(new RowDefinition());
				row++;
				// The heading at column 1 spans two columns and skips one. Tracing it, i=0 lands
				// at column 0, i=1 spans columns 1 and 2, i=2 lands at column 3, and i=9 lands at
				// column 10, so all 11 columns are filled.
				for (byte i = 0; i < 10; i++)
				{
					TextBlock header = this.CreateHeaderBlock(row, column, this.Latitudes[i]);
					if (column == 1)
					{
						Grid.SetColumnSpan(header, 2);
						column++;
					}
					column++;
					table.Children.Add(header);
				}
				table.RowDefinitions.Add(new RowDefinition());
				row++;
				table.Children.Add(this.CreateHeaderBlock(row, 1, this.Latitudes[10]));
				table.Children.Add(this.CreateHeaderBlock(row, 2, this.Latitudes[11]));
				table.Children.Add(this.CreateHeaderBlock(row, 8, this.Latitudes[12]));
				table.Children.Add(this.CreateHeaderBlock(row, 10, this.Latitudes[13]));
				byte bestRow = this.FindBestRow();
				_VivahArray vivahArray;
				TmType time = default(TmType);
				// Rows whose timeBuffer entry is 1 are skipped, so the grid row number counts only
				// the shown slots and can differ from i.
				for (int i = 0; i < this.timeTable.Rows.Count; i++)
				{
					if (this.timeBuffer[i] != 1)
					{
						table.RowDefinitions.Add(new RowDefinition());
						row++;
						this.bestTimeIndex = i;
						// This call sets CurrentIndex, which is then used to index Alf for every
						// cell in the row.
						this.muhurtaProcess.ShowTimesKundli(this.SelectedDateIndex, this.bestTimeIndex, out this.kundliBuffer, out this.CurrentIndex);
						this.recordResult = this.muhurtaProcess.SetRecForMuArr((byte)7, this.SelectedDateIndex, this.bestTimeIndex);
						bool isBest = bestRow == i;
						if (isBest)
						{
							// Paksha is picked from Tithi. Values 16 to 29 use PakshaNames[1] and
							// 30 uses karanTithiNames[15]. The value 15 uses karanTithiNames[14],
							// and values below 15 use PakshaNames[0].
							if (this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Tithi > 15)
							{
								if (this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Tithi == 30)
								{
									pakshaName = karanTithiNames[15];
								}
								else
								{
									pakshaName = this.PakshaNames[1];
								}
							}
							else if (this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Tithi == 15)
							{
								pakshaName = karanTithiNames[14];
							}
							else
							{
								pakshaName = this.PakshaNames[0];
							}
							// The title is built only when the loop reaches the best row. If that
							// row is skipped by timeBuffer, row 0 stays empty.
							string titleText = string.Concat(new string[]
							{
								this.GetHeadingPart("Tithi", 0),
								this.Separator,
								this.GetHeadingPart("Mah", 0),
								this.Separator,
								this.GetHeadingPart("Paksha", 0)
							});
							TextBlock title = new TextBlock();
							title.FontWeight = this.GetFontWeight(this.Fonts.TitleFontStyle);
							title.FontStyle = this.GetFontStyle(this.Fonts.TitleFontStyle);
							Grid.SetRow(title, 0);
							Grid.SetColumn(title, 0);
							// Spanning all 11 columns centres the title across the whole table.
							Grid.SetColumnSpan(title, 11);
							title.HorizontalAlignment = HorizontalAlignment.Center;
							title.VerticalAlignment = VerticalAlignment.Center;
							title.Inlines.Add(this.CreateRun(titleText, this.Fonts.TitleFontFamily, (double)this.TitleFontSize2));
							double tithiSize;
							// Chart types 0 and 11 use the cell size for the tithi number. All
							// other chart types use the title size minus 4.
							if (this.ChartType != 0 && this.ChartType != 11)
							{
								tithiSize = (double)(this.TitleFontSize2 - 4);
							}
							else
							{
								tithiSize = (double)this.CellFontSize;
							}
							title.Inlines.Add(this.CreateRun(string.Concat(" : ", CalculationHelpers.FloorRemainderFloat(this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Tithi, 15f).ToString(), "-"), this.Fonts.ValueFontFamily, tithiSize));
							string monthName;
							if (this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Tithi > 15)
							{
								// When Tithi is above 15, the month index is moved on by one and
								// wrapped with 12. Otherwise Mah is used directly.
								monthName = this.FestivalNames[(int)CalculationHelpers.FloorRemainderFloat(this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Mah + 1, 12f)];
							}
							else
							{
								monthName = this.FestivalNames[(int)this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Mah];
							}
							title.Inlines.Add(this.CreateRun(monthName, this.Fonts.TitleFontFamily, (double)this.TitleFontSize2));
							title.Inlines.Add(this.CreateRun("-", this.Fonts.ValueFontFamily, (double)this.CellFontSize));
							title.Inlines.Add(this.CreateRun(pakshaName, this.Fonts.TitleFontFamily, (double)this.TitleFontSize2));
							table.Children.Add(title);
						}
						table.Children.Add(this.CreateValueBlock(row, 0, this.SignNames[(int)this.muhurtaProcess.Alf[this.CurrentIndex].Lagna], (double)this.SmallFontSize2, this.Fonts.NameFontFamily, isBest));
						// The start time comes from the previous Alf entry's ToTime and the end
						// time from the current entry's ToTime. CurrentIndex must therefore be at
						// least 1.
						time.NumToTmType(this.muhurtaProcess.Alf[this.CurrentIndex - 1].ToTime);
						table.Children.Add(this.CreateValueBlock(row, 1, time.TimeToStr(), (double)this.CellFontSize, this.Fonts.ValueFontFamily, isBest));
						time.NumToTmType(this.muhurtaProcess.Alf[this.CurrentIndex].ToTime);
						table.Children.Add(this.CreateValueBlock(row, 2, time.TimeToStr(), (double)this.CellFontSize, this.Fonts.ValueFontFamily, isBest));
						table.Children.Add(this.CreateValueBlock(row, 3, CalculationHelpers.FloorRemainderFloat(this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Tithi, 15f).ToString(), (double)this.CellFontSize, this.Fonts.ValueFontFamily, isBest));
						table.Children.Add(this.CreateValueBlock(row, 4, this.SignNames[(int)this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Rasi[2]], (double)this.SmallFontSize2, this.Fonts.NameFontFamily, isBest));
						table.Children.Add(this.CreateValueBlock(row, 5, this.NakshatraNames2[(int)this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Nakshatra[2]], (double)this.SmallFontSize2, this.Fonts.NameFontFamily, isBest));
						// Column 2 of the timeTable row holds the score, and FindBestRow compares
						// that same column.
						int score = Convert.ToInt32(this.timeTable.Rows[i][2]);
						table.Children.Add(this.CreateValueBlock(row, 6, GetGrade(score), (double)this.CellFontSize, this.Fonts.ValueFontFamily, isBest));
						vivahArray = this.muhurtaProcess.Alf[this.CurrentIndex].VivArr;
						TextBlock rekhaBlock = new TextBlock();
						// BuildRekhaInlines fills the block's inlines. Bold is applied afterwards,
						// so it covers the whole block.
						this.BuildRekhaInlines(vivahArray, ref rekhaBlock);
						if (isBest)
						{
							rekhaBlock.FontWeight = FontWeights.Bold;
						}
						Grid.SetRow(rekhaBlock, row);
						Grid.SetColumn(rekhaBlock, 7);
						rekhaBlock.HorizontalAlignment = HorizontalAlignment.Left;
						rekhaBlock.VerticalAlignment = VerticalAlignment.Center;
						rekhaBlock.Margin = new Thickness(this.RekhaMargin, 0.0, 0.0, 0.0);
						table.Children.Add(rekhaBlock);
						table.Children.Add(this.CreateValueBlock(row, 8, this.muhurtaProcess.Alf[this.CurrentIndex].IshtaGrahNo.ToString(), (double)this.CellFontSize, this.Fonts.ValueFontFamily, isBest));
						table.Children.Add(this.CreateValueBlock(row, 9, this.muhurtaProcess.Alf[this.CurrentIndex].Vimshopakbala.ToString(), (double)this.CellFontSize, this.Fonts.ValueFontFamily, isBest));
						table.Children.Add(this.CreateValueBlock(row, 10, this.JoinDaanPlanets(this.muhurtaProcess.Alf[this.CurrentIndex]), (double)this.SmallFontSize2, this.Fonts.NameFontFamily, isBest));
					}
				}
				// The rules are added only after every row exists, because the range and the
				// vertical rule lengths depend on the final row count, row + 1.
				this.AddRowRules(ref table, new int[] { 0, 2 }, headerColumns + 1, 2);
				this.AddRowRuleLines(ref table, new int[] { 1 }, 1, 2, 1);
				this.AddRangeRowRules(ref table, 3, headerColumns + 1, row);
				this.AddVerticalRulesAt(ref table, 1, new int[] { 0, 2, 3, 4, 5, 6, 7, 8, 9 }, row + 1);
				this.AddVerticalRulesAt(ref table, 2, new int[] { 1 }, row + 1);
			}
			else
			{
				// In the compact layout, 6 columns give headerColumns + 1 = 6 for the rule calls.
				headerColumns = 5;
				this.AddColumns(table, new double[] { 110.0, 106.0, 106.0, 106.0, 106.0, 106.0 });
				table.RowDefinitions.Add(new RowDefinition());
				row++;
				// Uniform keeps the aspect ratio of the compact table, while the detailed table is
				// stretched with Fill.
				viewbox.Stretch = Stretch.Uniform;
				GlobalFunction.ActiveSet = null;
				GlobalFunction.ActiveSet = this.activeSet;
				this.dateTable = this.muhurtaProcess.CallFillDates(this.dateMode);
				string[] headings = new string[8];
				headings[0] = this.GetHeadingPart("PrnMuTimesTopHead", 0);
				headings[1] = this.GetHeadingPart("PrnMuTimesTopHead", 3);
				headings[2] = this.GetHeadingPart("PrnMuTimesTopHead", 4);
				headings[3] = this.GetHeadingPart("PrnMuTimesTopHead", 5);
				headings[4] = this.GetHeadingPart("PrnMuTimesTopHead", 6);
				headings[5] = this.GetHeadingPart("PrnMuTimesTopHead", 8);
				headings[6] = this.GetHeadingPart("PrnMuTimesTopHead", 9);
				headings[7] = this.GetHeadingPart("PrnMuTimesTopHead", 10);
				this.Latitudes = headings;
				// Here the first heading spans columns 0 and 1. Tracing it, i=1 lands at column 2
				// and i=4 lands at column 5.
				for (byte i = 0; i < 5; i++)
				{
					TextBlock header = this.CreateHeaderBlock(row, column, this.Latitudes[i]);
					if (column == 0)
					{
						Grid.SetColumnSpan(header, 2);
						column++;
					}
					column++;
					table.Children.Add(header);
				}
				table.RowDefinitions.Add(new RowDefinition());
				row++;
				// Rows 1 and 2 hold only the headings for the first two columns.
				TextBlock spanHeader = this.CreateHeaderBlock(row, 0, this.Latitudes[5]);
				Grid.SetColumnSpan(spanHeader, 2);
				table.Children.Add(spanHeader);
				table.RowDefinitions.Add(new RowDefinition());
				row++;
				table.Children.Add(this.CreateHeaderBlock(row, 0, this.Latitudes[6]));
				table.Children.Add(this.CreateHeaderBlock(row, 1, this.Latitudes[7]));
				this.bestTimeIndex = 0;
				// CallFillTime runs here, after the headings, but still before FindBestRow reads
				// timeTable.
				this.timeTable = this.muhurtaProcess.CallFillTime(this.SelectedDateIndex, out this.timeBuffer, out this.timeIndexes);
				byte bestRow = this.FindBestRow();
				for (int i = 0; i < this.timeTable.Rows.Count; i++)
				{
					if (this.timeBuffer[i] != 1)
					{
						table.RowDefinitions.Add(new RowDefinition());
						row++;
						// No kundli call is made here. The index returned by SetRecForMuArr is
						// used to look up Alf instead of CurrentIndex.
						this.recordResult = this.muhurtaProcess.SetRecForMuArr((byte)7, this.SelectedDateIndex, i);
						bool isBest = bestRow == i;
						// The first two cells show timeTable columns 0 and 1 as text, unformatted.
						table.Children.Add(this.CreateValueBlock(row, 0, this.timeTable.Rows[i][0].ToString(), (double)this.CellFontSize, this.Fonts.ValueFontFamily, isBest));
						table.Children.Add(this.CreateValueBlock(row, 1, this.timeTable.Rows[i][1].ToString(), (double)this.CellFontSize, this.Fonts.ValueFontFamily, isBest));
						int score = Convert.ToInt32(this.timeTable.Rows[i][2]);
						table.Children.Add(this.CreateValueBlock(row, 2, GetGrade(score), (double)this.CellFontSize, this.Fonts.ValueFontFamily, isBest));
						// TimeTable column 3 is read as an index into ShortSignNames.
						table.Children.Add(this.CreateValueBlock(row, 3, this.ShortSignNames[Convert.ToInt32(this.timeTable.Rows[i][3])], (double)this.SmallFontSize2, this.Fonts.NameFontFamily, isBest));
						table.Children.Add(this.CreateValueBlock(row, 4, this.ShortSignNames[(int)this.muhurtaProcess.Alf[this.recordResult].MuArr.Rasi[2]], (double)this.SmallFontSize2, this.Fonts.NameFontFamily, isBest));
						table.Children.Add(this.CreateValueBlock(row, 5, this.NakshatraNames3[(int)this.muhurtaProcess.Alf[this.recordResult].MuArr.Nakshatra[2]], (double)this.SmallFontSize2, this.Fonts.NameFontFamily, isBest));
					}
				}
				this.AddRowRules(ref table, new int[] { 1, 2 }, headerColumns + 1, 2);
				this.AddRangeRowRules(ref table, 3, headerColumns + 1, row);
				this.AddVerticalRulesAt(ref table, 0, new int[] { 1, 2, 3, 4 }, row + 1);
				// new int[1] is the one-element array {0}.
				this.AddVerticalRulesAt(ref table, 2, new int[1], row + 1);
			}
			// The Border always wraps the table. Thickness, brush and corner radius are set only
			// when ShowBorder is true.
			Border border = new Border();
			if (ShowBorder)
			{
				border.BorderThickness = new Thickness(1.0, 1.0, 1.0, 1.0);
				border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
				border.CornerRadius = new CornerRadius(BorderRadius);
			}
			border.Child = table;
			viewbox.Child = border;
			container.Children.Add(viewbox);
			this.Page.Children.Add(container);
			// ActiveSet is cleared only on this path; the disabled return above never sets it.
			GlobalFunction.ActiveSet = null;
		}

		/// <summary>
		/// Each entry becomes one column of fixed width, with no star or auto sizing, so the list
		/// length sets the column count.
		/// </summary>
		private void AddColumns(Grid table, double[] widths)
		{
			foreach (double columnWidth in widths)
			{
				ColumnDefinition columnDefinition = new ColumnDefinition();
				// Widths are design units multiplied by ScaleX; the Viewbox then fits the
				// whole table into the container.
				columnDefinition.Width = new GridLength(columnWidth * this.ScaleX);
				table.ColumnDefinitions.Add(columnDefinition);
			}
		}

		/// <summary>
		/// The resource string is expanded again on every call. An index beyond the expanded
		/// segments throws IndexOutOfRangeException.
		/// </summary>
		private string GetHeadingPart(string key, int index)
		{
			return GlobalState.ExpandTemplateSegments(LanguageResources.GetString(key), ref LanguageResources)[index];
		}

		/// <summary>
		/// The comparison is strictly greater, so ties keep the earliest row. If no score is above
		/// 0, row 0 is returned. Rows with a timeBuffer entry of 1 are still compared here, even
		/// though they are never shown.
		/// </summary>
		private byte FindBestRow()
		{
			byte bestRow = 0;
			int bestScore = 0;
			for (int i = 0; i < this.timeTable.Rows.Count; i++)
			{
				if (bestScore < Convert.ToInt32(this.timeTable.Rows[i][2]))
				{
					bestScore = Convert.ToInt32(this.timeTable.Rows[i][2]);
					bestRow = (byte)i;
				}
			}
			return bestRow;
		}

		/// <summary>
		/// Grades rise in bands of 10 from 20 upwards. For example, 45 gives B-, 0 or any negative
		/// score gives D, 1 to 19 gives C-, and 90 or more gives A+.
		/// </summary>
		private static string GetGrade(int score)
		{
			if (score < 1)
			{
				return "D";
			}
			if (score < 20)
			{
				return "C-";
			}
			if (score < 30)
			{
				return "C";
			}
			if (score < 40)
			{
				return "C+";
			}
			if (score < 50)
			{
				return "B-";
			}
			if (score < 60)
			{
				return "B";
			}
			if (score < 70)
			{
				return "B+";
			}
			if (score < 80)
			{
				return "A-";
			}
			if (score < 90)
			{
				return "A";
			}
			return "A+";
		}

		/// <summary>
		/// Header weight and style come from the header font style setting, and the foreground uses
		/// the primary palette colour.
		/// </summary>
		private TextBlock CreateHeaderBlock(int row, int column, string text)
		{
			TextBlock textBlock = new TextBlock();
			textBlock.FontSize = (double)this.HeaderFontSize;
			textBlock.FontFamily = this.Fonts.HeaderFontFamily;
			textBlock.FontWeight = this.GetFontWeight(this.Fonts.HeaderFontStyle);
			textBlock.FontStyle = this.GetFontStyle(this.Fonts.HeaderFontStyle);
			textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
			Grid.SetRow(textBlock, row);
			Grid.SetColumn(textBlock, column);
			textBlock.HorizontalAlignment = HorizontalAlignment.Center;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Text = text;
			return textBlock;
		}

		/// <summary>
		/// Only the best row is set to bold. Other rows keep the default weight, whatever the value
		/// font style says.
		/// </summary>
		private TextBlock CreateValueBlock(int row, int column, string text, double fontSize, FontFamily fontFamily, bool isBest)
		{
			TextBlock textBlock = new TextBlock();
			textBlock.FontSize = fontSize;
			textBlock.FontFamily = fontFamily;
			if (isBest)
			{
				textBlock.FontWeight = FontWeights.Bold;
			}
			textBlock.FontStyle = this.GetFontStyle(this.Fonts.ValueFontStyle);
			textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.ValueColor);
			Grid.SetRow(textBlock, row);
			Grid.SetColumn(textBlock, column);
			textBlock.HorizontalAlignment = HorizontalAlignment.Center;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Text = text;
			return textBlock;
		}

		/// <summary>
		/// Each run gets its own brush in the primary palette colour, so runs in one title can
		/// differ in family and size but not in colour.
		/// </summary>
		private Run CreateRun(string text, FontFamily fontFamily, double fontSize)
		{
			Run run = new Run();
			run.FontFamily = fontFamily;
			run.Text = text;
			run.FontSize = fontSize;
			run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
			return run;
		}
	}
}
