/*
 * Builds one printable page panel: an ascendant table for latitude 50:00N, laid out as a WPF Grid
 * and added to Page. Fixed birth settings for the reference date are installed as
 * GlobalFunction.ActiveSet, and Astronomy.SetAstroData runs before
 * Panchang.CallAscTableReportForPrint returns parallel arrays of sidereal times and ascendant
 * longitudes. The grid has a two-row title and then three bands of eight rows across eight value
 * columns: an hour heading, a units row and six 10-minute rows per column. ComputeScale must run
 * first, because every font size, column width and row height reads ScaleX/ScaleY. The global
 * ayanamsa index is set to 7 for the calculation and restored at the end.
 */
using DallaRa;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Horoscope
{
	/// <summary>
	/// Interaction logic for LeoPrinting.xaml
	/// </summary>
	public sealed partial class LeoPrinting : UserControl
	{
		private void BuildChartPanel3(double left, double right, double top, double bottom, double width, double height)
		{
			double marginLeft = left;
			double marginRight = right;
			double marginBottom = bottom;
			// ComputeScale sets ScaleX/ScaleY from width and height. ScaleHorizontal,
			// ScaleVertical and the ScaleX reads below depend on it, so it must stay before them.
			this.BaseOffset = 0;
			this.ComputeScale(width, height);
			double scaledLeft = this.ScaleHorizontal(marginLeft);
			double scaledTop = this.ScaleVertical(top);
			// Uses the smaller of the two axis scales for fonts, so text never grows faster than
			// the tighter dimension; e.g. ScaleX 1.3 and ScaleY 1.1 give 1.1.
			double scale = this.ScaleX;
			if (this.ScaleX > this.ScaleY)
			{
				scale = this.ScaleY;
			}
			// Chart types 0 and 11 get larger small and cell fonts (+3 instead of +5/+1), and
			// TitleFontSize2 is based on BaseSize rather than TitleBaseSize. For example, BaseSize
			// 10, Padding 0 and scale 1.2 on another type give SmallFontSize2 = (int)(15*1.2) =
			// 18. Values are truncated, not rounded.
			if (this.ChartType != 0 && this.ChartType != 11)
			{
				this.SmallFontSize2 = (int)(((double)(this.BaseSize + 5 + this.Padding) * scale));
				this.TitleFontSize = (int)(((double)(this.TitleFontBase + 2 + this.Padding) * scale));
				this.TitleFontSize2 = (int)(((double)(this.TitleBaseSize + 1 + this.Padding) * scale));
				this.CellFontSize = (int)(((double)(this.BaseSize + 1 + this.Padding) * scale));
			}
			else
			{
				this.SmallFontSize2 = (int)(((double)(this.BaseSize + 3 + this.Padding) * scale));
				this.TitleFontSize = (int)(((double)(this.TitleFontBase + 2 + this.Padding) * scale));
				this.TitleFontSize2 = (int)(((double)(this.BaseSize + 1 + this.Padding) * scale));
				this.CellFontSize = (int)(((double)(this.BaseSize + 3 + this.Padding) * scale));
			}
			CalculationHelpers formatter = new CalculationHelpers();
			Grid table = new Grid();
			// The table and container share the same scaled size; the Viewbox below then fills it.
			table.Width = width * this.WidthScale;
			table.Height = height * this.HeightScale;
			ColumnDefinition column = new ColumnDefinition();
			// Nine columns: a 40-unit label column 0, then eight 75-unit value columns 1..8, for
			// 640*ScaleX in total.
			column.Width = new GridLength(40.0 * this.ScaleX);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(75.0 * this.ScaleX);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(75.0 * this.ScaleX);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(75.0 * this.ScaleX);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(75.0 * this.ScaleX);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(75.0 * this.ScaleX);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(75.0 * this.ScaleX);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(75.0 * this.ScaleX);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(75.0 * this.ScaleX);
			table.ColumnDefinitions.Add(column);
			TextBlock textBlock;
			Border line;
			// Starts at -1 so the first row++ yields row 0; row always tracks the last row index
			// written.
			int row = -1;
			Grid container = new Grid();
			container.RowDefinitions.Add(new RowDefinition());
			container.ColumnDefinitions.Add(new ColumnDefinition());
			Viewbox viewbox = new Viewbox();
			container.Margin = new Thickness(scaledLeft, scaledTop, marginRight, marginBottom);
			container.Width = width * this.WidthScale;
			container.Height = height * this.HeightScale;
			container.HorizontalAlignment = HorizontalAlignment.Stretch;
			Grid.SetRow(viewbox, 0);
			Grid.SetColumn(viewbox, 0);
			viewbox.HorizontalAlignment = HorizontalAlignment.Left;
			// Stretch.Fill lets the Viewbox distort the table to exactly fill the container
			// instead of keeping its aspect ratio.
			viewbox.Stretch = Stretch.Fill;
			LeoPrinting printing = this;
			// Latitudes keeps the direction-bearing form for parsing later; the local array is
			// then replaced by the same latitude without a direction for display. Both must keep
			// the same length, because the loop indexes them with the same i.
			string[] latitudeLabels = printing.Latitudes = new string[]
			{
				"50:00N"
			};
			latitudeLabels = new string[]
			{
				"50:00"
			};
			int columnIndex = 0;
			string text = "";
			int ruleOffset = 9;
			if (this.ChartType == 0)
			{
				text = "Ascendent Table- Based on Sidereal Time";
			}
			else
			{
				text = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
			}
			int blockStartRow = 0;
			Panchang panchang = new Panchang();
			DtType date = default(DtType);
			SetClass settings = new SetClass();
			if (this.Astronomy == null)
			{
				this.Astronomy = new DallaRa.Astronomy();
			}
			TmType tmType = default(TmType);
			// OptAyanamsaIndex is process-wide state read by the calculation, so its previous
			// value is kept here and written back as the last statement.
			byte savedAyanamsa = GlobalFunction.OptAyanamsaIndex;
			GlobalFunction.OptAyanamsaIndex = 7;
			// Runs once, one pass per entry in Latitudes; the row count grows by 26 per pass.
			for (int i = 0; i < 1; i++)
			{
				table.RowDefinitions.Add(new RowDefinition());
				row++;
				// Two fixed-height title rows (rows 0 and 1); the text block below spans both.
				table.RowDefinitions[row].Height = new GridLength(16.0 * this.ScaleY);
				table.RowDefinitions.Add(new RowDefinition());
				row++;
				table.RowDefinitions[row].Height = new GridLength(16.0 * this.ScaleY);
				textBlock = new TextBlock();
				textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				Grid.SetRow(textBlock, row - 1);
				Grid.SetRowSpan(textBlock, 2);
				Grid.SetColumn(textBlock, 0);
				Grid.SetColumnSpan(textBlock, 9);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				Run run = new Run();
				// Segment 7 of the expanded lBirthDetails resource is the leading title text.
				run.Text = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("lBirthDetails"), ref this.LanguageResources)[7];
				run.FontFamily = this.Fonts.TextFamily11;
				run.FontSize = (double)this.TitleFontSize2;
				run.FontWeight = FontWeights.Bold;
				textBlock.Inlines.Add(run);
				run = new Run();
				run.Text = " " + latitudeLabels[i] + " ";
				run.FontFamily = this.Fonts.TextFamily25;
				if (this.ChartType == 0 || this.ChartType == 11)
				{
					run.FontSize = (double)this.TitleFontSize2;
				}
				else
				{
					run.FontSize = (double)(this.TitleFontSize2 - 4);
				}
				run.FontWeight = FontWeights.Bold;
				textBlock.Inlines.Add(run);
				run = new Run();
				// Parses the latitude string only to get its direction, which selects the
				// localized direction name shown after the numeric label.
				settings.Latitude.StrToLatLongType(this.Latitudes[i]);
				run.Text = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("DirectionLabelsFullNm"), ref this.LanguageResources)[(int)GlobalFunction.DirectionLbl(settings.Latitude.Direction)];
				run.FontFamily = this.Fonts.TextFamily11;
				run.FontSize = (double)this.TitleFontSize2;
				run.FontWeight = FontWeights.Bold;
				textBlock.Inlines.Add(run);
				table.Children.Add(textBlock);
				line = new Border();
				line.BorderThickness = new Thickness(0.0, 0.25, 0.0, 0.0);
				line.CornerRadius = new CornerRadius(BorderRadius);
				line.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				line.HorizontalAlignment = HorizontalAlignment.Stretch;
				line.VerticalAlignment = VerticalAlignment.Bottom;
				Grid.SetRow(line, row);
				Grid.SetColumn(line, 0);
				Grid.SetColumnSpan(line, 9);
				table.Children.Add(line);
				string[] unitLabels = new string[]
				{
					"jk",
					"d",
					"fo"
				};
				// 24 rows = 3 bands × 8 rows (hour heading, units row, six minute rows); these
				// rows have no explicit height and share the remaining space.
				for (int j = 0; j < 24; j++)
				{
					table.RowDefinitions.Add(new RowDefinition());
				}
				row++;
				// row is now 2, the first band's heading row; the PanchHMS label is placed in
				// column 0 of this row only, so later bands have no column 0 heading.
				blockStartRow = row;
				textBlock = new TextBlock();
				textBlock.FontSize = (double)this.SmallFontSize2;
				textBlock.FontFamily = this.Fonts.TextFamily06;
				textBlock.FontWeight = FontWeights.Bold;
				textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 0);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Text = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PanchHMS"), ref this.LanguageResources)[1];
				table.Children.Add(textBlock);
				// Fresh settings for a fixed reference date and midnight time; the latitude set
				// from the string literal is overwritten with Latitudes[i] a few lines later.
				settings = new SetClass();
				settings.DOB.StrToDtType("01/01/2001");
				settings.TOB.StrToTmType("00:00:00");
				settings.Latitude.StrToLatLongType("00:00N");
				settings.Longitude.StrToLatLongType("82:30E");
				settings.Zone.StrToLatLongType("82:30E");
				settings.City = "Delhi";
				settings.Country = "India";
				settings.TCor = 0.0;
				settings.Latitude.StrToLatLongType(this.Latitudes[i]);
				// ActiveSet must be replaced before SetAstroData, which prepares the astronomy
				// data for the table call that follows.
				GlobalFunction.ActiveSet = null;
				GlobalFunction.ActiveSet = settings;
				this.Astronomy.SetAstroData();
				date.StrToDtType(settings.DOB.DateToStr());
				double[] siderealTimes = null;
				double[] ascendantLongitudes = null;
				// Both arrays are filled by the call; ascendantLongitudes must hold at least 144
				// entries (3 bands × 8 columns × 6 rows).
				panchang.CallAscTableReportForPrint(date, out siderealTimes, out ascendantLongitudes);
				// Shared cursor into both arrays; it advances only in the minute loop, once per
				// value cell.
				int valueIndex = 0;
				// k is the band (0..2) and l the value column (1..8); each band covers 8
				// consecutive hour columns.
				for (int k = 0; k < 3; k++)
				{
					for (int l = 1; l < 9; l++)
					{
						columnIndex = l;
						textBlock = new TextBlock();
						textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
						Grid.SetRow(textBlock, row);
						Grid.SetColumn(textBlock, columnIndex);
						textBlock.HorizontalAlignment = HorizontalAlignment.Center;
						textBlock.VerticalAlignment = VerticalAlignment.Center;
						// siderealTimes is read at the cursor before this column's six values
						// consume it, so it reads index 6*(8k + l - 1); e.g. band 1, column 3
						// reads index 60. Only the hour part of the formatted time is displayed.
						text = formatter.FormatMinuteSecondRounded(siderealTimes[valueIndex]);
						tmType.StrToTmType(text);
						run = new Run(tmType.Hour.ToString() + " ");
						run.FontSize = (double)this.CellFontSize;
						run.FontWeight = FontWeights.Bold;
						run.FontFamily = this.Fonts.TextFamily25;
						textBlock.Inlines.Add(run);
						run = new Run();
						run.Text = this.TimeUnitLabels[0];
						run.FontSize = (double)this.SmallFontSize2;
						run.FontWeight = FontWeights.Bold;
						run.FontFamily = this.Fonts.TextFamily05;
						textBlock.Inlines.Add(run);
						table.Children.Add(textBlock);
						// Top and bottom rules across all nine columns frame the heading row; they
						// are added again for each column at the same row.
						line = new Border();
						line.BorderThickness = new Thickness(0.0, 0.25, 0.0, 0.0);
						line.CornerRadius = new CornerRadius(BorderRadius);
						line.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
						line.HorizontalAlignment = HorizontalAlignment.Stretch;
						line.VerticalAlignment = VerticalAlignment.Top;
						Grid.SetRow(line, row);
						Grid.SetColumn(line, 0);
						Grid.SetColumnSpan(line, 9);
						table.Children.Add(line);
						line = new Border();
						line.BorderThickness = new Thickness(0.0, 0.25, 0.0, 0.0);
						line.CornerRadius = new CornerRadius(BorderRadius);
						line.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
						line.HorizontalAlignment = HorizontalAlignment.Stretch;
						line.VerticalAlignment = VerticalAlignment.Bottom;
						Grid.SetRow(line, row);
						Grid.SetColumn(line, 0);
						Grid.SetColumnSpan(line, 9);
						table.Children.Add(line);
						// Moves to the units row directly under the hour heading.
						row++;
						// Chart type 0 labels the units row with Latin text and superscript marks
						// in one font; other types use the three unitLabels in TextFamily06 with
						// slightly smaller sizes.
						if (this.ChartType == 0)
						{
							textBlock = new TextBlock();
							textBlock.FontSize = (double)this.CellFontSize;
							textBlock.FontFamily = this.Fonts.TextFamily25;
							textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
							Grid.SetRow(textBlock, row);
							Grid.SetColumn(textBlock, l);
							textBlock.HorizontalAlignment = HorizontalAlignment.Center;
							textBlock.VerticalAlignment = VerticalAlignment.Center;
							run = new Run("s  :  ");
							run.BaselineAlignment = BaselineAlignment.Center;
							run.FontSize = (double)this.CellFontSize;
							run.FontWeight = FontWeights.Bold;
							run.FontFamily = this.Fonts.TextFamily25;
							textBlock.Inlines.Add(run);
							run = new Run("o");
							run.BaselineAlignment = BaselineAlignment.Superscript;
							run.FontSize = (double)this.CellFontSize * 0.5;
							run.FontWeight = FontWeights.Bold;
							run.FontFamily = this.Fonts.TextFamily25;
							textBlock.Inlines.Add(run);
							run = new Run("  :  ");
							run.BaselineAlignment = BaselineAlignment.Center;
							run.FontSize = (double)this.CellFontSize;
							run.FontWeight = FontWeights.Bold;
							run.FontFamily = this.Fonts.TextFamily25;
							textBlock.Inlines.Add(run);
							run = new Run("'");
							run.BaselineAlignment = BaselineAlignment.Superscript;
							run.FontSize = (double)this.CellFontSize * 0.5;
							run.FontWeight = FontWeights.Bold;
							run.FontFamily = this.Fonts.TextFamily25;
							textBlock.Inlines.Add(run);
							table.Children.Add(textBlock);
						}
						else
						{
							textBlock = new TextBlock();
							textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
							Grid.SetRow(textBlock, row);
							Grid.SetColumn(textBlock, l);
							textBlock.HorizontalAlignment = HorizontalAlignment.Center;
							textBlock.VerticalAlignment = VerticalAlignment.Center;
							run = new Run();
							run.Text = unitLabels[0];
							run.FontSize = (double)(this.SmallFontSize2 - 1);
							run.FontWeight = FontWeights.Bold;
							run.FontFamily = this.Fonts.TextFamily06;
							textBlock.Inlines.Add(run);
							run = new Run(" : ");
							run.FontSize = (double)(this.CellFontSize - 1);
							run.FontWeight = FontWeights.Bold;
							run.FontFamily = this.Fonts.TextFamily25;
							textBlock.Inlines.Add(run);
							run = new Run();
							run.Text = unitLabels[1];
							run.FontSize = (double)(this.SmallFontSize2 - 1);
							run.FontWeight = FontWeights.Bold;
							run.FontFamily = this.Fonts.TextFamily06;
							textBlock.Inlines.Add(run);
							run = new Run(" : ");
							run.FontSize = (double)(this.CellFontSize - 1);
							run.FontWeight = FontWeights.Bold;
							run.FontFamily = this.Fonts.TextFamily25;
							textBlock.Inlines.Add(run);
							run = new Run();
							run.Text = unitLabels[2];
							run.FontSize = (double)(this.SmallFontSize2 - 1);
							run.FontWeight = FontWeights.Bold;
							run.FontFamily = this.Fonts.TextFamily06;
							textBlock.Inlines.Add(run);
							table.Children.Add(textBlock);
						}
						// Six rows per column, one per 10-minute step within the hour.
						for (int m = 0; m < 6; m++)
						{
							row++;
							// Minute labels 00, 10, …, 50 go into column 0 only while filling the
							// first value column, so each band gets them once.
							if (columnIndex == 1)
							{
								textBlock = new TextBlock();
								textBlock.FontSize = (double)this.CellFontSize;
								textBlock.FontFamily = this.Fonts.TextFamily25;
								textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
								Grid.SetRow(textBlock, row);
								Grid.SetColumn(textBlock, 0);
								textBlock.HorizontalAlignment = HorizontalAlignment.Center;
								textBlock.VerticalAlignment = VerticalAlignment.Center;
								textBlock.Text = string.Format("{0:D2}", m * 10);
								table.Children.Add(textBlock);
							}

							// One ascendant longitude per cell, taken in order: column-major
							// within a band, then band by band.
							text = formatter.FormatZodiacPosition(ascendantLongitudes[valueIndex]);
							valueIndex++;

							textBlock = new TextBlock();
							textBlock.FontSize = (double)this.CellFontSize;
							textBlock.FontFamily = this.Fonts.TextFamily25;
							textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
							Grid.SetRow(textBlock, row);
							Grid.SetColumn(textBlock, columnIndex);
							textBlock.HorizontalAlignment = HorizontalAlignment.Center;
							textBlock.VerticalAlignment = VerticalAlignment.Center;
							textBlock.Text = text;
							table.Children.Add(textBlock);
						}

						// The rule right of label column 0 is drawn once per band, spanning from
						// the heading row to the sixth minute row (8 rows).
						if (columnIndex == 1)
						{
							line = new Border();
							line.BorderThickness = new Thickness(0.25, 0.0, 0.0, 0.0);
							line.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
							line.HorizontalAlignment = HorizontalAlignment.Right;
							line.VerticalAlignment = VerticalAlignment.Stretch;
							Grid.SetRow(line, blockStartRow);
							Grid.SetColumn(line, 0);
							Grid.SetRowSpan(line, row - blockStartRow + 1);
							table.Children.Add(line);
						}

						line = new Border();
						line.BorderThickness = new Thickness(0.25, 0.0, 0.0, 0.0);
						line.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
						line.HorizontalAlignment = HorizontalAlignment.Right;
						line.VerticalAlignment = VerticalAlignment.Stretch;
						Grid.SetRow(line, blockStartRow);
						Grid.SetColumn(line, columnIndex);
						Grid.SetRowSpan(line, row - blockStartRow + 1);
						table.Children.Add(line);
						// Every column but the last rewinds to the band's heading row so columns
						// sit side by side. After column 8, row stays on the band's last row
						// (blockStartRow + 7).
						if (columnIndex < 8)
						{
							row = blockStartRow;
						}
					}
					// Next band starts one row later: bands occupy rows 2–9, 10–17 and 18–25, and
					// after the loop row is 26.
					row++;
					blockStartRow = row;
				}
			}
			line = new Border();
			line.BorderThickness = new Thickness(0.0, 0.5, 0.0, 0.0);
			line.CornerRadius = new CornerRadius(BorderRadius);
			line.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
			line.HorizontalAlignment = HorizontalAlignment.Stretch;
			line.VerticalAlignment = VerticalAlignment.Top;
			// Thicker rule at the top of row 2, separating the title from the first band.
			Grid.SetRow(line, 2);
			Grid.SetColumn(line, 0);
			Grid.SetColumnSpan(line, 9);
			table.Children.Add(line);
			line = new Border();
			line.BorderThickness = new Thickness(0.0, 0.5, 0.0, 0.5);
			line.CornerRadius = new CornerRadius(BorderRadius);
			line.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
			line.HorizontalAlignment = HorizontalAlignment.Stretch;
			line.VerticalAlignment = VerticalAlignment.Bottom;
			// row + 1 is 27, past the 26 defined rows; WPF Grid places an out-of-range row in the
			// last row, so this rule lands at the bottom of the table.
			Grid.SetRow(line, row + 1);
			Grid.SetColumn(line, 0);
			Grid.SetColumnSpan(line, 9);
			table.Children.Add(line);
			// Without the outer frame, left and right edge rules stand in for it. Column 14
			// exceeds the nine columns and WPF clamps it to the last column, so the second rule
			// sits on the table's right edge.
			if (!LeoPrinting.BordersEnabled)
			{
				line = new Border();
				line.BorderThickness = new Thickness(0.5, 0.0, 0.5, 0.0);
				line.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				line.HorizontalAlignment = HorizontalAlignment.Left;
				line.VerticalAlignment = VerticalAlignment.Stretch;
				Grid.SetRow(line, 2);
				Grid.SetColumn(line, 0);
				Grid.SetRowSpan(line, row + 1);
				table.Children.Add(line);
				line = new Border();
				line.BorderThickness = new Thickness(0.5, 0.0, 0.5, 0.0);
				line.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				line.HorizontalAlignment = HorizontalAlignment.Right;
				line.VerticalAlignment = VerticalAlignment.Stretch;
				Grid.SetRow(line, 2);
				Grid.SetColumn(line, 14);
				Grid.SetRowSpan(line, row + 1);
				table.Children.Add(line);
			}
			Border frame = new Border();
			// With borders enabled, the frame gets a full 1-unit outline instead of the two edge
			// rules above.
			if (LeoPrinting.BordersEnabled)
			{
				frame.BorderThickness = new Thickness(1.0, 1.0, 1.0, 1.0);
				frame.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				frame.CornerRadius = new CornerRadius(BorderRadius);
			}

			// These helpers receive the table by ref and the final row count; ruleOffset 9 matches
			// the column count.
			ruleOffset = 9;
			this.AddVerticalRules(ref table, 4, row + 1, ruleOffset);
			this.AddRowRules(ref table, new int[]
			{
				1,
				2,
				3
			}, ruleOffset + 1, 3);
			this.AddRangeRowRules(ref table, 5, ruleOffset + 1, row);
			this.AddVerticalRulesAt(ref table, 3, new int[]
			{
				17,
				20,
				23
			}, 1);
			// Nesting is table → frame → viewbox → container → Page; the container's margin uses
			// the scaled left/top with the unscaled right/bottom.
			frame.Child = table;
			viewbox.Child = frame;
			container.Children.Add(viewbox);
			this.Page.Children.Add(container);
			// Restores the ayanamsa index saved before the table was calculated.
			GlobalFunction.OptAyanamsaIndex = savedAyanamsa;
		}
	}
}
