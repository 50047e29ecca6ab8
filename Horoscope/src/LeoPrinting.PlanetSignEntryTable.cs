/*
 * Builds a printed table that lists, for nine planets, the sign entries returned by the panchang
 * calculation around the active chart's birth date. Each entry appears with its sign, its day and
 * month, and its time. BuildPlanetGrid5 derives font sizes and column widths from the scale
 * factors that follow ComputeScale. It lays out a title, a header row and one row per shown entry,
 * then draws row and column rules. Entries are shown only for the birth month and the month after.
 * The finished grid is wrapped in a frame and a fill-stretched Viewbox inside a margined outer
 * grid, which is appended to Page. Along the way it overwrites shared fields of the class,
 * including BaseOffset, the font-size fields and Latitudes.
 */
using Microsoft.Win32;
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;

namespace Horoscope
{
	public sealed partial class LeoPrinting : UserControl, IComponentConnector
	{
		/// <summary>
		/// Takes page margins and the available size. Left and top pass through ScaleHorizontal and
		/// ScaleVertical, while right and bottom go into the outer grid's margin unchanged. Each
		/// call appends one new outer grid to Page. It leaves the font-size fields and Latitudes
		/// holding this table's values for any later reader.
		/// </summary>
		private void BuildPlanetGrid5(double left, double right, double top, double bottom, double width, double height)
		{
			double leftOffset = left;
			double rightMargin = right;
			double bottomMargin = bottom;
			this.BaseOffset = 0;
			// ComputeScale is called with the page size before any scaled margin, font size or
			// column width below is computed.
			this.ComputeScale(width, height);
			double leftMargin = this.ScaleHorizontal(leftOffset);
			double topMargin = this.ScaleVertical(top);
			// Fonts scale by the smaller of ScaleX and ScaleY, while column widths below use ScaleX
			// alone.
			double scale = (double)this.ScaleX;
			if (this.ScaleX > this.ScaleY)
			{
				scale = (double)this.ScaleY;
			}
			// The int cast truncates each size toward zero. With ScaleX 1.2, ScaleY 0.8, BaseSize
			// 10 and Padding 0, scale is 0.8, so SmallFontSize2 is (int)(11 * 0.8) = 8 and
			// CellFontSize is (int)(6 * 0.8) = 4.
			this.SmallFontSize2 = (int)((float)(this.BaseSize + 1 + this.Padding) * scale);
			this.TitleFontSize = (int)((float)(this.TitleFontBase - 1 + this.Padding) * scale);
			this.HeaderFontSize = (int)((float)(this.HeaderFontBase + 1 + this.Padding) * scale);
			this.TitleFontSize2 = (int)((float)(this.TitleBaseSize - 1 + this.Padding) * scale);
			this.CellFontSize = (int)((float)(this.BaseSize - 4 + this.Padding) * scale);
			Grid grid = new Grid();
			grid.Width = width * (double)this.WidthScale;
			grid.Height = height * (double)this.HeightScale;
			ColumnDefinition columnDefinition = new ColumnDefinition();
			// The four columns hold name, sign, date and time. Their base widths 45, 50, 55 and 40
			// add up to 190, so at ScaleX 1.2 the table is 228 units wide before the Viewbox
			// stretches it.
			columnDefinition.Width = new GridLength(45.0 * (double)this.ScaleX);
			grid.ColumnDefinitions.Add(columnDefinition);
			columnDefinition = new ColumnDefinition();
			columnDefinition.Width = new GridLength(50.0 * (double)this.ScaleX);
			grid.ColumnDefinitions.Add(columnDefinition);
			columnDefinition = new ColumnDefinition();
			columnDefinition.Width = new GridLength(55.0 * (double)this.ScaleX);
			grid.ColumnDefinitions.Add(columnDefinition);
			columnDefinition = new ColumnDefinition();
			columnDefinition.Width = new GridLength(40.0 * (double)this.ScaleX);
			grid.ColumnDefinitions.Add(columnDefinition);
			string cellText = "";
			TextBlock textBlock;
			// row holds the index of the last row added and starts at -1, so the first
			// RowDefinition becomes index 0; every row addition below increments it right after
			// adding.
			int row = -1;
			Grid outerGrid = new Grid();
			outerGrid.RowDefinitions.Add(new RowDefinition());
			outerGrid.ColumnDefinitions.Add(new ColumnDefinition());
			Viewbox viewbox = new Viewbox();
			outerGrid.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
			outerGrid.Width = width * (double)this.WidthScale;
			outerGrid.Height = height * (double)this.HeightScale;
			outerGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
			Grid.SetRow(viewbox, 0);
			Grid.SetColumn(viewbox, 0);
			viewbox.HorizontalAlignment = HorizontalAlignment.Left;
			// Stretch.Fill lets the Viewbox scale the table separately in width and height to fill
			// the outer grid cell, so the table's aspect ratio is not kept.
			viewbox.Stretch = Stretch.Fill;
			ChartData.SplitResourceText(this.LanguageResources.GetString("DayNm2"), ref this.LanguageResources);
			// The header labels come from parts 0 and 3 of tPlanetDegree and parts 0 and 1 of
			// RetroTopHead. The header loop places label i in column i, giving one label per
			// defined column.
			this.Latitudes = new string[]
			{
				ChartData.SplitResourceText(this.LanguageResources.GetString("tPlanetDegree"), ref this.LanguageResources)[0],
				ChartData.SplitResourceText(this.LanguageResources.GetString("tPlanetDegree"), ref this.LanguageResources)[3],
				ChartData.SplitResourceText(this.LanguageResources.GetString("RetroTopHead"), ref this.LanguageResources)[0],
				ChartData.SplitResourceText(this.LanguageResources.GetString("RetroTopHead"), ref this.LanguageResources)[1]
			};
			grid.RowDefinitions.Add(new RowDefinition());
			row++;
			grid.RowDefinitions.Add(new RowDefinition());
			row++;
			// The title occupies rows 0 and 1. A column span or column index beyond the four
			// defined columns is clamped by the WPF Grid to the columns that exist.
			textBlock = new TextBlock();
			textBlock.FontSize = (double)this.TitleFontSize;
			textBlock.FontFamily = this.Fonts.TextFamily11;
			textBlock.FontWeight = FontWeights.Bold;
			textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			Grid.SetRow(textBlock, row - 1);
			Grid.SetRowSpan(textBlock, 2);
			Grid.SetColumn(textBlock, 0);
			Grid.SetColumnSpan(textBlock, 5);
			textBlock.HorizontalAlignment = HorizontalAlignment.Center;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Text = ChartData.SplitResourceText(this.LanguageResources.GetString("PrnPunchPlanetEntryRpt"), ref this.LanguageResources)[0];
			grid.Children.Add(textBlock);
			new Run();
			// A 1-unit top edge, bottom-aligned in row 1, draws the line under the title.
			Border border = new Border();
			border.BorderThickness = new Thickness(0.0, 1.0, 0.0, 0.0);
			border.CornerRadius = new CornerRadius((double)Horoscope.LeoPrinting.BorderRadius);
			border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
			border.HorizontalAlignment = HorizontalAlignment.Stretch;
			border.VerticalAlignment = VerticalAlignment.Bottom;
			Grid.SetRow(border, row);
			Grid.SetColumn(border, 0);
			Grid.SetColumnSpan(border, 14);
			grid.Children.Add(border);
			int entryCount = 0;
			new CalculationHelpers();
			DallaRa.Panchang panchang = new DallaRa.Panchang();
			DallaRa.DtType endDate = default(DallaRa.DtType);
			// Astronomy is created only when it is still null, so an instance already held by the
			// control is kept across calls.
			if (this.Astronomy == null)
			{
				this.Astronomy = new DallaRa.Astronomy();
			}
			// The header row is index 2, which is also where the vertical rules further down
			// begin.
			grid.RowDefinitions.Add(new RowDefinition());
			row++;
			// The header row gets a fixed height scaled by ScaleY; the planet rows are left to share
			// the remaining height.
			grid.RowDefinitions[row].Height = new GridLength(18.0 * (double)this.ScaleY);
			int i;
			for (i = 0; i < this.Latitudes.Length; i++)
			{
				textBlock = new TextBlock();
				textBlock.FontSize = (double)this.HeaderFontSize;
				textBlock.FontFamily = this.Fonts.TextFamily11;
				textBlock.FontWeight = FontWeights.Bold;
				textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, i);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Text = this.Latitudes[i];
				grid.Children.Add(textBlock);
			}
			// A 0.5-unit rule under the header row spans all four columns.
			border = new Border();
			border.BorderThickness = new Thickness(0.0, 0.5, 0.0, 0.0);
			border.CornerRadius = new CornerRadius((double)Horoscope.LeoPrinting.BorderRadius);
			border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
			border.HorizontalAlignment = HorizontalAlignment.Stretch;
			border.VerticalAlignment = VerticalAlignment.Bottom;
			Grid.SetRow(border, row);
			Grid.SetColumn(border, 0);
			Grid.SetColumnSpan(border, 4);
			grid.Children.Add(border);
			DallaRa.DtType entryDate = default(DallaRa.DtType);
			DallaRa.TmType entryTime = default(DallaRa.TmType);
			DallaRa.DtType fromDate = default(DallaRa.DtType);
			DallaRa.DtType toDate = default(DallaRa.DtType);
			Hashtable entryTimes = null;
			Hashtable entrySigns = null;
			Hashtable entryDirections = null;
			// Three dates are derived from ActiveSet.DOB: endDate is one month later, fromDate two
			// months earlier and toDate two months later, and all three are passed to the entry
			// calculation. AddMonths keeps the day when it can and otherwise takes the month's
			// last day. For example, DOB 31 Jan 2024 gives endDate 29 Feb 2024, fromDate 30 Nov
			// 2023 and toDate 31 Mar 2024.
			DateTime dateTime = new DateTime(DallaRa.GlobalFunction.ActiveSet.DOB.Year, DallaRa.GlobalFunction.ActiveSet.DOB.Month, DallaRa.GlobalFunction.ActiveSet.DOB.Day);
			dateTime = dateTime.AddMonths(1);
			endDate.Day = dateTime.Day;
			endDate.Month = dateTime.Month;
			endDate.Year = dateTime.Year;
			dateTime = new DateTime(DallaRa.GlobalFunction.ActiveSet.DOB.Year, DallaRa.GlobalFunction.ActiveSet.DOB.Month, DallaRa.GlobalFunction.ActiveSet.DOB.Day);
			dateTime = dateTime.AddMonths(-2);
			fromDate.Day = dateTime.Day;
			fromDate.Month = dateTime.Month;
			fromDate.Year = dateTime.Year;
			dateTime = new DateTime(DallaRa.GlobalFunction.ActiveSet.DOB.Year, DallaRa.GlobalFunction.ActiveSet.DOB.Month, DallaRa.GlobalFunction.ActiveSet.DOB.Day);
			dateTime = dateTime.AddMonths(2);
			toDate.Day = dateTime.Day;
			toDate.Month = dateTime.Month;
			toDate.Year = dateTime.Year;
			string planetName = "";
			string openMark = "(";
			string closeMark = ")";
			// Parentheses wrap the direction-0 label for ChartType 0; any other ChartType uses the
			// two characters set here instead.
			if (this.ChartType != 0)
			{
				openMark = "¼";
				closeMark = "½";
			}
			string[] retroNames = ChartData.SplitResourceText(this.LanguageResources.GetString("RetroDirNm"), ref this.LanguageResources);
			byte planet;
			// Planets are numbered 1 to 9, and PlanetNames is read at each of these indices, so it
			// must hold at least ten entries. The three out tables are replaced on every pass, and
			// entry j is read from each by the int key j, from 0 to entryCount - 1.
			for (planet = 1; planet <= 9; planet += 1)
			{
				entryCount = panchang.CallPlanetRasiEntry_FS(DallaRa.GlobalFunction.ActiveSet.DOB, endDate, fromDate, toDate, planet, false, (byte)0, out entryTimes, out entrySigns, out entryDirections);
				planetName = this.PlanetNames[(int)planet];
				// Planets 8 and 9 take their names from parts 0 and 2 of AstroPlanetPanchang in
				// place of the PlanetNames value read just above.
				if ((int)planet == 8)
				{
					planetName = ChartData.SplitResourceText(this.LanguageResources.GetString("AstroPlanetPanchang"), ref this.LanguageResources)[0];
				}
				else if ((int)planet == 9)
				{
					planetName = ChartData.SplitResourceText(this.LanguageResources.GetString("AstroPlanetPanchang"), ref this.LanguageResources)[2];
				}
				// With no entries the planet still gets one row. That row shows its name, the sign
				// stored under key 0 in entrySigns, and Separator doubled in both the date and
				// time columns.
				if (entryCount == 0)
				{
					grid.RowDefinitions.Add(new RowDefinition());
					row++;
					textBlock = new TextBlock();
					textBlock.FontSize = (double)this.SmallFontSize2;
					textBlock.FontFamily = this.Fonts.TextFamily11;
					textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
					Grid.SetRow(textBlock, row);
					Grid.SetColumn(textBlock, 0);
					textBlock.Margin = new Thickness(3.0, 0.0, 0.0, 0.0);
					textBlock.HorizontalAlignment = HorizontalAlignment.Left;
					textBlock.VerticalAlignment = VerticalAlignment.Center;
					textBlock.Text = planetName;
					grid.Children.Add(textBlock);
					cellText = this.RasiNames[Convert.ToInt32(entrySigns[0])];
					textBlock = new TextBlock();
					textBlock.FontSize = (double)this.SmallFontSize2;
					textBlock.FontFamily = this.Fonts.TextFamily11;
					textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
					Grid.SetRow(textBlock, row);
					Grid.SetColumn(textBlock, 1);
					textBlock.Margin = new Thickness(3.0, 0.0, 0.0, 0.0);
					textBlock.HorizontalAlignment = HorizontalAlignment.Left;
					textBlock.VerticalAlignment = VerticalAlignment.Center;
					textBlock.Text = cellText;
					grid.Children.Add(textBlock);
					cellText = this.Separator + this.Separator;
					textBlock = new TextBlock();
					textBlock.FontSize = (double)this.SmallFontSize2;
					textBlock.FontFamily = this.Fonts.TextFamily11;
					textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
					Grid.SetRow(textBlock, row);
					Grid.SetColumn(textBlock, 2);
					textBlock.HorizontalAlignment = HorizontalAlignment.Center;
					textBlock.VerticalAlignment = VerticalAlignment.Center;
					textBlock.Text = cellText;
					grid.Children.Add(textBlock);
					textBlock = new TextBlock();
					textBlock.FontSize = (double)this.SmallFontSize2;
					textBlock.FontFamily = this.Fonts.TextFamily11;
					textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
					Grid.SetRow(textBlock, row);
					Grid.SetColumn(textBlock, 3);
					textBlock.HorizontalAlignment = HorizontalAlignment.Center;
					textBlock.VerticalAlignment = VerticalAlignment.Center;
					textBlock.Text = cellText;
					grid.Children.Add(textBlock);
				}
				else
				{
					bool nameWritten = false;
					for (int j = 0; j < entryCount; j++)
					{
						// The same stored number for an entry is decoded twice, here into a date
						// and further down into a time of day.
						entryDate.NumToDateType(Convert.ToDouble(entryTimes[j]));
						// Only the month and year are compared, not the day. For DOB 15 Mar 2023
						// (endDate 15 Apr) any entry from 1 Mar to 30 Apr 2023 is shown. For DOB
						// 15 Dec 2023 (endDate 15 Jan 2024) entries from December 2023 to January
						// 2024 are shown. If every entry is dropped, the planet gets no row.
						if (entryDate.Year * 12 + entryDate.Month >= DallaRa.GlobalFunction.ActiveSet.DOB.Year * 12 + DallaRa.GlobalFunction.ActiveSet.DOB.Month)
						{
							if (entryDate.Year * 12 + entryDate.Month <= endDate.Year * 12 + endDate.Month)
							{
								// Any entry that passed the two month-index checks lies in the DOB
								// month or the month after, so its year is DOB's year or endDate's
								// year.
								if (entryDate.Year == DallaRa.GlobalFunction.ActiveSet.DOB.Year || entryDate.Year == endDate.Year)
								{
									// Each shown entry gets its own row, so a planet with three
									// entries inside the window takes three rows.
									grid.RowDefinitions.Add(new RowDefinition());
									row++;
									// The name is written only on the planet's first shown row;
									// later rows leave column 0 blank.
									if (!nameWritten)
									{
										nameWritten = true;
										textBlock = new TextBlock();
										textBlock.FontSize = (double)this.SmallFontSize2;
										textBlock.FontFamily = this.Fonts.TextFamily11;
										textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
										Grid.SetRow(textBlock, row);
										Grid.SetColumn(textBlock, 0);
										textBlock.Margin = new Thickness(3.0, 0.0, 0.0, 0.0);
										textBlock.HorizontalAlignment = HorizontalAlignment.Left;
										textBlock.VerticalAlignment = VerticalAlignment.Center;
										textBlock.Text = planetName;
										grid.Children.Add(textBlock);
									}
									// Direction 0 is labelled with retroNames[0], and the sign
									// shown is the previous one, taken modulo 12 with floor: sign
									// 5 shows 4 and sign 0 shows 11. Other directions show the
									// sign unchanged, so RasiNames must cover indices 0 to 11 as well
									// as any sign value passed through.
									if (Convert.ToInt32(entryDirections[j]) == 0)
									{
										cellText = this.RasiNames[Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(entrySigns[j]) - 1, 12f))] + openMark + retroNames[0] + closeMark;
									}
									else
									{
										cellText = this.RasiNames[Convert.ToInt32(entrySigns[j])];
									}
									textBlock = new TextBlock();
									textBlock.FontSize = (double)this.SmallFontSize2;
									textBlock.FontFamily = this.Fonts.TextFamily11;
									textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
									Grid.SetRow(textBlock, row);
									Grid.SetColumn(textBlock, 1);
									textBlock.Margin = new Thickness(3.0, 0.0, 0.0, 0.0);
									textBlock.HorizontalAlignment = HorizontalAlignment.Left;
									textBlock.VerticalAlignment = VerticalAlignment.Center;
									textBlock.Text = cellText;
									grid.Children.Add(textBlock);
									// The date column pads the day to two digits and appends the
									// month name, so day 5 of April prints "05 " followed by
									// AlternateMonthNames[3].
									textBlock = new TextBlock();
									textBlock.FontSize = (double)this.SmallFontSize2;
									textBlock.FontFamily = this.Fonts.TextFamily11;
									textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
									Grid.SetRow(textBlock, row);
									Grid.SetColumn(textBlock, 2);
									textBlock.Margin = new Thickness(3.0, 0.0, 0.0, 0.0);
									textBlock.HorizontalAlignment = HorizontalAlignment.Left;
									textBlock.VerticalAlignment = VerticalAlignment.Center;
									// AlternateMonthNames is indexed by Month - 1, so it needs twelve month
									// names.
									textBlock.Text = string.Format("{0:D2}", entryDate.Day) + " " + this.AlternateMonthNames[entryDate.Month - 1];
									grid.Children.Add(textBlock);
									entryTime.NumToTimeType(Convert.ToDouble(entryTimes[j]));
									// OptCalculationMode chooses the time format: TimeToStr when
									// it is false and TimeToStrFull when it is true.
									if (!DallaRa.GlobalFunction.OptCalculationMode)
									{
										cellText = entryTime.TimeToStr();
									}
									else
									{
										cellText = entryTime.TimeToStrFull();
									}
									// The time cell uses CellFontSize and TextFamily25, unlike the
									// other data cells, which use SmallFontSize2 and TextFamily11.
									textBlock = new TextBlock();
									textBlock.FontSize = (double)this.CellFontSize;
									textBlock.FontFamily = this.Fonts.TextFamily25;
									textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
									Grid.SetRow(textBlock, row);
									Grid.SetColumn(textBlock, 3);
									textBlock.HorizontalAlignment = HorizontalAlignment.Center;
									textBlock.VerticalAlignment = VerticalAlignment.Center;
									textBlock.Text = cellText;
									grid.Children.Add(textBlock);
								}
							}
						}
					}
				}
				// A 0.25-unit rule closes each planet's block at the last row added so far. When a
				// planet gets no row, this rule falls on the previous planet's last row, or on the
				// header row for planet 1.
				border = new Border();
				border.BorderThickness = new Thickness(0.0, 0.25, 0.0, 0.0);
				border.CornerRadius = new CornerRadius((double)Horoscope.LeoPrinting.BorderRadius);
				border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
				border.HorizontalAlignment = HorizontalAlignment.Stretch;
				border.VerticalAlignment = VerticalAlignment.Bottom;
				Grid.SetRow(border, row);
				Grid.SetColumn(border, 0);
				Grid.SetColumnSpan(border, 4);
				grid.Children.Add(border);
			}
			// Right edges of columns 0, 1 and 2 separate the four columns. They start at header
			// row 2, and the Grid clamps their span of row + 1 to the rows that exist.
			int[] ruleColumns = new int[]
			{
				0,
				1,
				2
			};
			int k;
			for (k = 0; k < ruleColumns.Length; k++)
			{
				border = new Border();
				border.BorderThickness = new Thickness(0.5, 0.0, 0.0, 0.0);
				border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
				border.HorizontalAlignment = HorizontalAlignment.Right;
				border.VerticalAlignment = VerticalAlignment.Stretch;
				Grid.SetRow(border, 2);
				Grid.SetColumn(border, ruleColumns[k]);
				Grid.SetRowSpan(border, row + 1);
				grid.Children.Add(border);
			}
			// A 0.5-unit rule along the bottom of the last row closes the table.
			border = new Border();
			border.BorderThickness = new Thickness(0.0, 0.5, 0.0, 0.0);
			border.CornerRadius = new CornerRadius((double)Horoscope.LeoPrinting.BorderRadius);
			border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
			border.HorizontalAlignment = HorizontalAlignment.Stretch;
			border.VerticalAlignment = VerticalAlignment.Bottom;
			Grid.SetRow(border, row);
			Grid.SetColumn(border, 0);
			Grid.SetColumnSpan(border, 14);
			grid.Children.Add(border);
			// When BordersEnabled is false, the side edges are drawn as rules; when it is true, the frame
			// below draws all four edges.
			if (!Horoscope.LeoPrinting.BordersEnabled)
			{
				border = new Border();
				border.BorderThickness = new Thickness(1.0, 0.0, 0.0, 0.0);
				border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
				border.HorizontalAlignment = HorizontalAlignment.Right;
				border.VerticalAlignment = VerticalAlignment.Stretch;
				Grid.SetRow(border, 2);
				Grid.SetColumn(border, 14);
				Grid.SetRowSpan(border, row + 1);
				grid.Children.Add(border);
				border = new Border();
				border.BorderThickness = new Thickness(1.0, 0.0, 0.0, 0.0);
				border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
				border.HorizontalAlignment = HorizontalAlignment.Left;
				border.VerticalAlignment = VerticalAlignment.Stretch;
				Grid.SetRow(border, 2);
				Grid.SetColumn(border, 0);
				Grid.SetRowSpan(border, row + 1);
				grid.Children.Add(border);
			}
			// These two side edges are added whether or not BordersEnabled is set, and they start
			// at the last row rather than the header row.
			border = new Border();
			border.BorderThickness = new Thickness(1.0, 0.0, 0.0, 0.0);
			border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
			border.HorizontalAlignment = HorizontalAlignment.Right;
			border.VerticalAlignment = VerticalAlignment.Stretch;
			Grid.SetRow(border, row);
			Grid.SetColumn(border, 14);
			Grid.SetRowSpan(border, row + 1);
			grid.Children.Add(border);
			border = new Border();
			border.BorderThickness = new Thickness(1.0, 0.0, 0.0, 0.0);
			border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
			border.HorizontalAlignment = HorizontalAlignment.Left;
			border.VerticalAlignment = VerticalAlignment.Stretch;
			Grid.SetRow(border, row);
			Grid.SetColumn(border, 0);
			Grid.SetRowSpan(border, row + 1);
			grid.Children.Add(border);
			// When BordersEnabled is false the frame keeps default Border settings and draws no
			// edge of its own.
			Border frame = new Border();
			if (Horoscope.LeoPrinting.BordersEnabled)
			{
				frame.BorderThickness = new Thickness(1.0, 1.0, 1.0, 1.0);
				frame.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
				frame.CornerRadius = new CornerRadius((double)Horoscope.LeoPrinting.BorderRadius);
			}
			// row + 1 equals the grid's row count at this point because row is the last row index.
			int columnCount = 3;
			this.AddVerticalRules(ref grid, 3, row + 1, columnCount);
			this.AddRangeRowRules(ref grid, 4, columnCount + 1, row);
			// The nesting runs grid inside frame inside Viewbox inside outerGrid, and only
			// outerGrid is added to Page, so its margins place the whole block.
			frame.Child = grid;
			viewbox.Child = frame;
			outerGrid.Children.Add(viewbox);
			this.Page.Children.Add(outerGrid);
		}
	}
}
