/*
 * Builds one printed page of a day-by-day muhurta table for category 20, sub-index 1, over
 * StartDate to EndDate. It first turns the place of MaleSet and the MuhurthaAccess slot names into
 * a comma-separated input string for ParseInputSet. For each row of dateTable it then writes the
 * date, weekday, lunar month and tithi, and the calendar date. Two passes over that day's time
 * slots follow: the first collects nakshatra, rasi, moon sign, rekha and time spans, and the
 * second builds the lagna column. A second nakshatra of the same day goes on the next table row on
 * the following loop turn. OptCalanderMode is forced to 1 during the loop and restored at the end.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Horoscope
{
	public sealed partial class LeoPrinting : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
	{
		/// <summary>
		/// Draws nothing and returns before StartPage when IsDisabled is set. Otherwise it lays out
		/// a 45-row, 10-column grid: rows 0 and 1 hold the title, row 2 the column headers and rows
		/// 3 to 44 the data.
		/// </summary>
		private void RenderPanchangPage(double marginLeft, double marginRight, double marginTop, double marginBottom, double pageWidth, double pageHeight)
		{
			// These receive the outputs of CallAfterCalanderChange. Only calendarDay and
			// calendarMonth are printed, and calendarMonth is used as a 1-based month number.
			int calendarDay = 0, calendarPart2 = 0, calendarPart3 = 0, calendarMonth = 0, calendarPart5 = 0;
			if (IsDisabled)
			{
				return;
			}
			StartPage();
			ComputeScale(pageWidth, pageHeight);
			BaseOffset = 0;
			double scaledLeft = ScaleHorizontal(marginLeft);
			double scaledTop = ScaleVertical(marginTop);
			// The font scale is ScaleX capped at ScaleY, so fonts stop growing on large
			// pages while column widths below still use the uncapped ScaleX.
			double scale = ScaleX;
			if (ScaleX > ScaleY)
			{
				scale = ScaleY;
			}
			// Each size is truncated to an int after scaling. For example, BaseSize 10, Padding 0
			// and scale 1.2 give SmallFontSize2 = (int)(13 * 1.2) = 15.
			SmallFontSize2 = (int)((BaseSize + 3 + Padding) * scale);
			TitleFontSize = (int)((TitleBaseSize + 1 + Padding) * scale);
			TitleFontSize2 = (int)((TitleBaseSize2 + Padding) * scale);
			CellFontSize = (int)((BaseSize + 1 + Padding) * scale);

			Grid pageGrid = new Grid();
			pageGrid.RowDefinitions.Add(new RowDefinition());
			pageGrid.ColumnDefinitions.Add(new ColumnDefinition());
			Viewbox viewbox = new Viewbox();
			pageGrid.Margin = new Thickness(scaledLeft, scaledTop, marginRight, marginBottom);
			pageGrid.Width = pageWidth * WidthScale;
			pageGrid.Height = pageHeight * HeightScale;
			pageGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
			Grid.SetRow(viewbox, 0);
			Grid.SetColumn(viewbox, 0);
			viewbox.HorizontalAlignment = HorizontalAlignment.Left;
			viewbox.Stretch = Stretch.Uniform;

			// A slot name's position in toSlots becomes toIndex, and its position in fromSlots
			// becomes fromIndex. The two arrays start at different names, so the same name gets
			// different indexes in each: "SS" is 8 in toSlots but 17 in fromSlots.
			string[] toSlots = new[] { "SS-8", "SS-7", "SS-6", "SS-5", "SS-4", "SS-3", "SS-2", "SS-1", "SS", "SS+1", "SS+2", "SS+3", "SS+4", "SS+5", "SS+6", "SS+7", "SS+8", "SR-8", "SR-7", "SR-6", "SR-5", "SR-4", "SR-3", "SR-2", "SR-1", "SR" };
			string[] fromSlots = new[] { "SR", "SR+1", "SR+2", "SR+3", "SR+4", "SR+5", "SR+6", "SR+7", "SR+8", "SS-8", "SS-7", "SS-6", "SS-5", "SS-4", "SS-3", "SS-2", "SS-1", "SS", "SS+1", "SS+2", "SS+3", "SS+4", "SS+5", "SS+6", "SS+7", "SS+8" };

			string place = DallaRa.GlobalFunction.MaleSet.Latitude.LatLongToStrMuhurat() + "," + DallaRa.GlobalFunction.MaleSet.Longitude.LatLongToStrMuhurat() + "," + DallaRa.GlobalFunction.MaleSet.Zone.LatLongToStrMuhurat();
			byte category = 20;
			byte subIndex = 1;
			byte fromIndex = 0;
			byte toIndex = 0;
			string input = "0," + category + "," + subIndex + "," + place + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
			// Only the first returned row is read. An empty result makes Rows[0] throw before any
			// slot lookup happens.
			DataTable access = DallaRa.DBModule.GetDataTable("Select FromTime,ToTime from MuhurthaAccess where CategoryIndex=" + category + " and SubIndex=" + subIndex, "LeoMaster", true);
			// Finds the access row's FromTime in fromSlots. When no entry matches, fromIndex stays
			// 0, which selects "SR"; for example, "SR+2" gives 2.
			for (int i = 0; i < fromSlots.Length; i++)
			{
				if (access.Rows[0]["FromTime"].ToString() == fromSlots[i])
				{
					fromIndex = (byte)i;
					break;
				}
			}
			// Same lookup for ToTime. A missing match leaves toIndex at 0 ("SS-8"), and "SS" gives
			// 8.
			for (int i = 0; i < toSlots.Length; i++)
			{
				if (access.Rows[0]["ToTime"].ToString() == toSlots[i])
				{
					toIndex = (byte)i;
					break;
				}
			}
			input = input + fromIndex.ToString() + "," + toIndex.ToString() + ",";
			input = input + "-1,-1,0,-1,-1,1,0,0,Ind.##" + DallaRa.GlobalFunction.MaleSet.City + "##S";
			ParseInputSet(input);

			access = new DataTable();
			DallaRa.GlobalFunction.GetSubCategoryFromMuhurtha(ChartType, ref access, category);
			DataRow[] subRows = access.Select("SubIndex=" + subIndex);
			string subCategory = subRows[0]["SubCategory"].ToString();
			// Only indexes 0 and 1 of pakshaNames and 14 and 15 of tithiNames are used in the
			// tithi text below.
			string[] pakshaNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TablesPakshaNm"), ref LanguageResources);
			string[] tithiNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchKaranTithiNm3"), ref LanguageResources);

			Grid table = new Grid();
			table.Width = pageWidth * WidthScale;
			table.Height = pageHeight * HeightScale;
			// Ten column widths in layout units, scaled by ScaleX. The count must equal
			// columnCount, the Latitudes header count and the column indexes 0..9 used below.
			foreach (double columnWidth in new double[] { 40, 25, 50, 40, 30, 38, 38, 79, 50, 250 })
			{
				table.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(columnWidth * ScaleX) });
			}
			int columnCount = 10;
			int rowCount = 45;
			for (int i = 0; i < rowCount; i++)
			{
				table.RowDefinitions.Add(new RowDefinition());
			}
			// Only the header row gets a fixed height. Every other row keeps the default star
			// height, so the rows share the remaining table height equally.
			table.RowDefinitions[2].Height = new GridLength(20d * ScaleY);

			// Adds a border to the table grid at the given cell and span. The corners are rounded
			// by BorderRadius only when rounded is true.
			void AddBorder(Thickness thickness, Color color, bool rounded, HorizontalAlignment horizontal, VerticalAlignment vertical, int gridRow, int gridColumn, int rowSpan, int columnSpan)
			{
				Border border = new Border();
				border.BorderThickness = thickness;
				if (rounded)
				{
					border.CornerRadius = new CornerRadius(BorderRadius);
				}
				border.BorderBrush = new SolidColorBrush(color);
				border.HorizontalAlignment = horizontal;
				border.VerticalAlignment = vertical;
				Grid.SetRow(border, gridRow);
				Grid.SetColumn(border, gridColumn);
				Grid.SetRowSpan(border, rowSpan);
				Grid.SetColumnSpan(border, columnSpan);
				table.Children.Add(border);
			}

			// Writes one data cell in the body font at SmallFontSize2. Every data column goes
			// through this helper.
			void AddText(string text, int gridRow, int gridColumn, HorizontalAlignment horizontal, Thickness margin)
			{
				TextBlock block = new TextBlock();
				block.FontSize = SmallFontSize2;
				block.FontFamily = Fonts.BodyFont;
				block.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
				Grid.SetRow(block, gridRow);
				Grid.SetColumn(block, gridColumn);
				block.Margin = margin;
				block.HorizontalAlignment = horizontal;
				block.Text = text;
				table.Children.Add(block);
			}

			// Appends one styled run to a TextBlock, so the lagna cell can mix fonts and sizes in
			// a single line.
			void AddRun(TextBlock target, string text, double size, FontFamily family)
			{
				Run run = new Run();
				run.Text = text;
				run.FontSize = size;
				run.FontFamily = family;
				run.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
				target.Inlines.Add(run);
			}

			// Wraps text in brackets drawn in BracketFont at CellFontSize, with the inner text in
			// the body font at SmallFontSize2. For example, "06:10" plus a suffix prints as (06:10
			// + suffix).
			void AddBracketed(TextBlock target, string text)
			{
				AddRun(target, "(", CellFontSize, Fonts.BracketFont);
				AddRun(target, text, SmallFontSize2, Fonts.BodyFont);
				AddRun(target, ")", CellFontSize, Fonts.BracketFont);
			}

			// Ten header captions, one per column in order. The trailing index picks one segment
			// of each expanded resource string.
			Latitudes = new string[]
			{
				GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchRpt4"), ref LanguageResources)[0],
				GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Day1"), ref LanguageResources)[0],
				GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Mah"), ref LanguageResources)[0] + Separator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Tithi"), ref LanguageResources)[0],
				GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchRpt3OptNm"), ref LanguageResources)[2],
				GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[5],
				GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroPlanetNm3"), ref LanguageResources)[2] + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[3],
				GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroPlanetNm3"), ref LanguageResources)[1] + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[3],
				GlobalState.ExpandTemplateSegments(LanguageResources.GetString("MuOptSpecialChk"), ref LanguageResources)[0],
				GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Time"), ref LanguageResources)[0],
				GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroChartTypeNm"), ref LanguageResources)[1]
			};
			for (int column = 0; column < Latitudes.Length; column++)
			{
				TextBlock header = new TextBlock();
				header.FontSize = SmallFontSize2;
				header.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
				header.FontFamily = Fonts.BodyFont;
				header.FontWeight = FontWeights.Bold;
				Grid.SetRow(header, 2);
				Grid.SetColumn(header, column);
				header.HorizontalAlignment = HorizontalAlignment.Center;
				header.VerticalAlignment = VerticalAlignment.Center;
				header.Text = Latitudes[column];
				table.Children.Add(header);
			}
			// Underlines the header row across all ten columns.
			AddBorder(new Thickness(0d, 0d, 0d, 1d), GlobalState.Palette.LineColor, true, HorizontalAlignment.Stretch, VerticalAlignment.Bottom, 2, 0, 1, columnCount);

			string text = "";
			DallaRa.DtType date = default(DallaRa.DtType);
			int lastNakshatra = 0;
			int lastLagna = 0;
			DallaRa.Panchang panchang = new DallaRa.Panchang();
			byte savedCalendarMode = DallaRa.GlobalFunction.OptCalanderMode;
			int calendarFlag = 0;
			DallaRa.GlobalFunction.OptCalanderMode = 1;
			int firstRow = 2;
			int row = 3;
			// Per-day lists filled by the first slot pass. Entry 0 belongs to the day's first
			// nakshatra and entry 1 to the second; only these two are ever printed.
			ArrayList nakshatras = new ArrayList();
			ArrayList rekhas = new ArrayList();
			ArrayList rasiSpans = new ArrayList();
			ArrayList moonSigns = new ArrayList();
			ArrayList timeSpans = new ArrayList();
			string fromText;
			string uptoText;
			string suffix = "";
			string endTime = "";
			// ChartType 0 selects the English suffix words for the bracketed lagna times; any
			// other value selects the alternative strings.
			if (ChartType == 0)
			{
				fromText = "From";
				uptoText = "Upto";
			}
			else
			{
				fromText = "ckn";
				uptoText = "rd";
			}
			// Holds the lagna cell currently being built. When a day spans more than one
			// nakshatra, the last block built stays pending here until WriteSecondEntry places it.
			TextBlock lagnaBlock = new TextBlock();
			string dayEnd = "";
			string startTime = "";
			int startYear = StartDate.Year;
			int lastYear = 0;
			int lastRasi = -1;
			string rasiText = "";
			int dayIndex = 0;

			// Prints the day's second nakshatra line on the current row, using index 1 of each
			// list and the pending lagnaBlock. It then advances row and clears nakshatras, so the
			// main loop moves on to the next date.
			void WriteSecondEntry()
			{
				Grid.SetRow(lagnaBlock, row);
				Grid.SetColumn(lagnaBlock, 9);
				table.Children.Add(lagnaBlock);
				AddText(nakshatras[1].ToString(), row, 4, HorizontalAlignment.Center, new Thickness(0d));
				AddText(rasiSpans[1].ToString(), row, 5, HorizontalAlignment.Center, new Thickness(0d));
				AddText(moonSigns[1].ToString(), row, 6, HorizontalAlignment.Center, new Thickness(0d));
				AddText(rekhas[1].ToString(), row, 7, HorizontalAlignment.Left, new Thickness(6d, 0d, 0d, 0d));
				AddText(timeSpans[1].ToString(), row, 8, HorizontalAlignment.Center, new Thickness(0d));
				row++;
				nakshatras.Clear();
			}

			while (dayIndex < dateTable.Rows.Count)
			{
				// Draws a thin separator above rows 3, 8, 13 and so on; for row 8, (8 - 3) % 5 is
				// 0. The check runs before the row limit test, so the last allowed row can still
				// get its line.
				if ((row - 3) % 5 == 0 && row > 0 && row < rowCount)
				{
					AddBorder(new Thickness(0d, 0d, 0d, 0.5), GlobalState.Palette.GridColor, true, HorizontalAlignment.Stretch, VerticalAlignment.Top, row, 0, 1, columnCount);
				}
				if (row >= rowCount)
				{
					break;
				}
				// This iteration only prints the previous day's second line. dayIndex is not
				// advanced, so the same date is read on the next turn.
				if (nakshatras.Count > 1)
				{
					WriteSecondEntry();
					continue;
				}

				// Column 0 of dateTable holds the date text, column 1 the weekday index, and
				// columns 2 and 3 the day's start and end times.
				date.StrToDtType(dateTable.Rows[dayIndex][0].ToString());
				lastYear = date.Year;
				AddText(date.Day + " " + MonthNames[date.Month - 1] + " ", row, 0, HorizontalAlignment.Right, new Thickness(0d, 0d, 4d, 0d));
				AddText(WeekdayNames[Convert.ToInt32(dateTable.Rows[dayIndex][1])], row, 1, HorizontalAlignment.Center, new Thickness(0d));

				bestTimeIndex = 0;
				DayIndex = (byte)dayIndex;
				// CallFillTime must run before SetRecForMuArr and ShowTimesKundli for this day. It
				// fills timeTable, timeBuffer and timeIndexes, which both slot passes read.
				timeTable = muhurtaProcess.CallFillTime(DayIndex, out timeBuffer, out timeIndexes);
				recordResult = muhurtaProcess.SetRecForMuArr((byte)2, DayIndex, 0);
				int pakshaDay = (byte)CalculationHelpers.FloorRemainderFloat(muhurtaProcess.MuhurtaArray[recordResult].Tithi, 15f);
				// Tithi 30 prints tithiNames[15], and Tithi 15 prints tithiNames[14]. Tithi above
				// 15 prints the second paksha name plus pakshaDay, and any other value prints the
				// first paksha name plus pakshaDay.
				if (muhurtaProcess.MuhurtaArray[recordResult].Tithi > 15)
				{
					if (muhurtaProcess.MuhurtaArray[recordResult].Tithi == 30)
					{
						text = tithiNames[15];
					}
					else
					{
						text = pakshaNames[1] + " " + pakshaDay.ToString();
					}
				}
				else if (muhurtaProcess.MuhurtaArray[recordResult].Tithi == 15)
				{
					text = tithiNames[14];
				}
				else
				{
					text = pakshaNames[0] + " " + pakshaDay.ToString();
				}
				// For tithis above 15, the month index is Mah + 1 reduced by FloorRemainderFloat
				// with 12; otherwise Mah is used directly. Either way the result indexes
				// SignNames3.
				if (muhurtaProcess.MuhurtaArray[recordResult].Tithi > 15)
				{
					text = SignNames3[(int)CalculationHelpers.FloorRemainderFloat(muhurtaProcess.MuhurtaArray[recordResult].Mah + 1, 12f)] + " " + text;
				}
				else
				{
					text = SignNames3[(int)muhurtaProcess.MuhurtaArray[recordResult].Mah] + " " + text;
				}
				AddText(text, row, 2, HorizontalAlignment.Left, new Thickness(5d, 0d, 0d, 0d));

				panchang.CallAfterCalanderChange(date, out calendarFlag, out calendarDay, out calendarPart2, out calendarPart3, out calendarMonth, out calendarPart5);
				// calendarMonth is 1-based, so 1 selects SignNames3[0].
				AddText(SignNames3[calendarMonth - 1] + " " + calendarDay, row, 3, HorizontalAlignment.Left, new Thickness(5d, 0d, 0d, 0d));

				text = "";
				// A value of -1 marks that no slot has been seen yet for this day. It keeps the
				// first slot from closing a span.
				lastNakshatra = -1;
				lastRasi = -1;
				nakshatras.Clear();
				rasiSpans.Clear();
				moonSigns.Clear();
				rekhas.Clear();
				timeSpans.Clear();
				lastLagna = -1;
				// Replaces ':' with TimeSeparator so every printed time uses the same separator.
				startTime = dateTable.Rows[dayIndex][2].ToString().Replace(":", TimeSeparator);
				dayEnd = dateTable.Rows[dayIndex][3].ToString().Replace(":", TimeSeparator);
				rasiText = "";

				// First pass. Only slots whose timeBuffer entry is not 1 are considered, and
				// ShowTimesKundli sets CurrentIndex so the slot's data can be read from Alf.
				for (int slot = 0; slot < timeTable.Rows.Count; slot++)
				{
					if (timeBuffer[slot] != 1)
					{
						bestTimeIndex = slot;
						muhurtaProcess.ShowTimesKundli(DayIndex, bestTimeIndex, out kundliBuffer, out CurrentIndex);
						var slotData = muhurtaProcess.Alf[CurrentIndex];
						// Builds rasiText from successive distinct values of Rasi[2], joined by
						// DateSeparator. For example, "A" followed by "B" becomes "A" +
						// DateSeparator + "B".
						if (lastRasi != slotData.MuArr.Rasi[2])
						{
							if (lastRasi >= 0)
							{
								rasiText = rasiText + DateSeparator + SignNames[(int)slotData.MuArr.Rasi[2]];
							}
							else
							{
								rasiText = SignNames[(int)slotData.MuArr.Rasi[2]];
							}
						}
						lastRasi = slotData.MuArr.Rasi[2];
						// A new nakshatra adds one entry each to nakshatras, rekhas and moonSigns.
						// After the first nakshatra, it also closes the previous rasi span and
						// time span.
						if (lastNakshatra != Convert.ToInt32(slotData.MuArr.Nakshatra[2]))
						{
							nakshatras.Add(NakshatraNames2[(int)slotData.MuArr.Nakshatra[2]]);
							DallaRa._VivahArray vivah = slotData.VivArr;
							rekhas.Add(BuildRekhaString(vivah));
							if (lastNakshatra >= 0)
							{
								rasiSpans.Add(rasiText);
								lastRasi = -1;
								rasiText = SignNames[(int)slotData.MuArr.Rasi[2]];
							}
							moonSigns.Add(SignNames[(int)slotData.MuArr.Rasi[1]]);
							if (lastNakshatra >= 0)
							{
								// When the boundary falls between two consecutive 0 slots, it is
								// taken from the previous slot's end, and the next span starts there.
								// Otherwise the span ends at the last lagna end time and the next
								// start is cleared.
								if (timeBuffer[slot] == 0 && timeBuffer[slot - 1] == 0)
								{
									endTime = muhurtaProcess.MyDegStr(muhurtaProcess.Alf[CurrentIndex - 1].ToTime).Replace(":", TimeSeparator);
									timeSpans.Add(startTime + Separator + endTime);
									startTime = endTime;
								}
								else
								{
									timeSpans.Add(startTime + Separator + endTime);
									startTime = "";
								}
							}
						}
						// On a lagna change, endTime is set to this slot's ToTime when the slot
						// borders a slot marked 1 on either side. If startTime is still empty, it
						// is taken from the previous slot's end.
						if (lastLagna != slotData.Lagna + 1)
						{
							suffix = "";
							endTime = "";
							if (slot > 0)
							{
								if (timeBuffer[slot] != 1 && timeBuffer[slot - 1] == 1)
								{
									endTime = muhurtaProcess.MyDegStr(slotData.ToTime).Replace(":", TimeSeparator);
									if (startTime == "")
									{
										startTime = muhurtaProcess.MyDegStr(muhurtaProcess.Alf[CurrentIndex - 1].ToTime).Replace(":", TimeSeparator);
									}
								}
								if (timeBuffer[slot] != 1 && timeBuffer[slot + 1] == 1)
								{
									endTime = muhurtaProcess.MyDegStr(slotData.ToTime).Replace(":", TimeSeparator);
								}
							}
						}
						lastLagna = slotData.Lagna + 1;
						lastNakshatra = Convert.ToInt32(slotData.MuArr.Nakshatra[2]);
					}
				}
				// Closes the last span at the day's end time. This leaves timeSpans and rasiSpans
				// with one entry per nakshatra, matching the other lists.
				timeSpans.Add(startTime + Separator + dayEnd);
				rasiSpans.Add(rasiText);

				// Index 0 exists only if at least one slot had a timeBuffer value other than 1;
				// with none, nakshatras is empty and this read throws.
				AddText(nakshatras[0].ToString(), row, 4, HorizontalAlignment.Center, new Thickness(0d));
				AddText(rasiSpans[0].ToString(), row, 5, HorizontalAlignment.Center, new Thickness(0d));
				AddText(moonSigns[0].ToString(), row, 6, HorizontalAlignment.Center, new Thickness(0d));
				AddText(rekhas[0].ToString(), row, 7, HorizontalAlignment.Left, new Thickness(6d, 0d, 0d, 0d));
				AddText(timeSpans[0].ToString(), row, 8, HorizontalAlignment.Center, new Thickness(0d));

				// Second pass over the same slots builds the lagna column. It starts from -1
				// sentinels again.
				lastLagna = -1;
				lastNakshatra = -1;
				lagnaBlock = new TextBlock();
				Grid.SetRow(lagnaBlock, row);
				Grid.SetColumn(lagnaBlock, 9);
				lagnaBlock.Margin = new Thickness(3d, 0d, 0d, 0d);
				lagnaBlock.HorizontalAlignment = HorizontalAlignment.Left;
				lagnaBlock.VerticalAlignment = VerticalAlignment.Center;
				int lagnaBlocks = 1;

				for (int slot = 0; slot < timeTable.Rows.Count; slot++)
				{
					if (timeBuffer[slot] != 1)
					{
						bestTimeIndex = slot;
						muhurtaProcess.ShowTimesKundli(DayIndex, bestTimeIndex, out kundliBuffer, out CurrentIndex);
						// At a nakshatra change, the current block is closed, with an "upto" time
						// when the boundary lies between two 0 slots, and added to the table. A
						// fresh block is then started. If the lagna carries across the boundary,
						// it is repeated at the start of the new block with a "from" time.
						// Otherwise lastLagna is reset to -1, so the next lagna has no leading
						// comma.
						if (lastNakshatra != Convert.ToInt32(muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2]) && lastNakshatra >= 0)
						{
							if (timeBuffer[slot] == 0 && timeBuffer[slot - 1] == 0)
							{
								suffix = uptoText;
								endTime = muhurtaProcess.MyDegStr(muhurtaProcess.Alf[CurrentIndex - 1].ToTime).Replace(":", TimeSeparator);
								AddBracketed(lagnaBlock, endTime + suffix);
							}
							lagnaBlocks++;
							table.Children.Add(lagnaBlock);
							lagnaBlock = new TextBlock();
							lagnaBlock.Margin = new Thickness(3d, 0d, 0d, 0d);
							lagnaBlock.HorizontalAlignment = HorizontalAlignment.Left;
							lagnaBlock.VerticalAlignment = VerticalAlignment.Center;
							if (lastLagna == muhurtaProcess.Alf[CurrentIndex - 1].Lagna + 1)
							{
								text = lastLagna.ToString();
								AddRun(lagnaBlock, text, SmallFontSize2, Fonts.BodyFont);
								if (timeBuffer[slot] == 0 && timeBuffer[slot - 1] == 0)
								{
									suffix = fromText;
									endTime = muhurtaProcess.MyDegStr(muhurtaProcess.Alf[CurrentIndex - 1].ToTime).Replace(":", TimeSeparator);
									AddBracketed(lagnaBlock, endTime + suffix);
								}
							}
							else
							{
								lastLagna = -1;
							}
						}
						// Prints the lagna number from timeTable column 3 plus 1, preceded by a
						// comma unless it is the first in the block. If the slot borders a 1 slot
						// on both sides, the "upto" time replaces the "from" time because it is
						// assigned second.
						if (lastLagna != muhurtaProcess.Alf[CurrentIndex].Lagna + 1)
						{
							suffix = "";
							endTime = "";
							if (slot > 0)
							{
								if (timeBuffer[slot] != 1 && timeBuffer[slot - 1] == 1)
								{
									suffix = fromText;
									endTime = timeTable.Rows[slot][0].ToString().Replace(":", TimeSeparator);
								}
								if (timeBuffer[slot] != 1 && timeBuffer[slot + 1] == 1)
								{
									suffix = uptoText;
									endTime = timeTable.Rows[slot][1].ToString().Replace(":", TimeSeparator);
								}
							}
							text = (Convert.ToInt32(timeTable.Rows[slot][3]) + 1).ToString();
							if (lastLagna >= 0)
							{
								AddRun(lagnaBlock, ", ", CellFontSize, Fonts.CommaFont);
							}
							AddRun(lagnaBlock, text, SmallFontSize2, Fonts.BodyFont);
							if (suffix.Length > 0)
							{
								AddBracketed(lagnaBlock, endTime + suffix);
							}
						}
						lastLagna = muhurtaProcess.Alf[CurrentIndex].Lagna + 1;
						lastNakshatra = Convert.ToInt32(muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2]);
					}
				}
				// With a single block, the cell is finished here. With several blocks, the last
				// one waits for WriteSecondEntry on the next loop turn.
				if (lagnaBlocks == 1)
				{
					table.Children.Add(lagnaBlock);
				}
				row++;
				dayIndex++;
			}

			// Prints a second nakshatra line still pending after the final date, if a row is left.
			if (nakshatras.Count > 1 && row < rowCount)
			{
				WriteSecondEntry();
			}
			// Repeats the five-row separator check for the row after the last one printed.
			if ((row - 3) % 5 == 0 && row > 0 && row < rowCount)
			{
				AddBorder(new Thickness(0d, 0d, 0d, 0.5), GlobalState.Palette.GridColor, true, HorizontalAlignment.Stretch, VerticalAlignment.Top, row, 0, 1, columnCount);
			}

			string yearText;
			// Spans two years when the last printed date falls in a later year than StartDate,
			// giving start year, Separator, last year.
			if (startYear != lastYear)
			{
				yearText = startYear + " " + Separator + " " + lastYear.ToString();
			}
			else
			{
				yearText = startYear.ToString();
			}
			// The title spans rows 0 and 1 and all ten columns. Its text joins the sub-category,
			// separatorText and the year text.
			TextBlock title = new TextBlock();
			title.FontSize = TitleFontSize;
			title.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
			title.FontFamily = Fonts.BodyFont;
			title.FontWeight = FontWeights.Bold;
			Grid.SetRow(title, 0);
			Grid.SetRowSpan(title, 2);
			Grid.SetColumn(title, 0);
			Grid.SetColumnSpan(title, columnCount);
			title.HorizontalAlignment = HorizontalAlignment.Center;
			title.VerticalAlignment = VerticalAlignment.Center;
			title.Text = subCategory + separatorText + " " + yearText;
			table.Children.Add(title);

			AddBorder(new Thickness(0d, 0d, 0d, 1d), GlobalState.Palette.LineColor, true, HorizontalAlignment.Stretch, VerticalAlignment.Bottom, 1, 0, 1, columnCount);
			// Draws the vertical column lines from the header row down to the last used row. For
			// example, row 20 gives a span of 18 rows, covering rows 2 through 19.
			for (int column = 0; column < columnCount; column++)
			{
				AddBorder(new Thickness(0.5, 0d, 0d, 0d), GlobalState.Palette.LineColor, false, HorizontalAlignment.Right, VerticalAlignment.Stretch, firstRow, column, row - firstRow, 1);
			}
			// Draws heavier outer edges: right of the last column, left of column 0, and under the
			// last used row.
			AddBorder(new Thickness(1d, 0d, 0d, 0d), GlobalState.Palette.LineColor, false, HorizontalAlignment.Right, VerticalAlignment.Stretch, firstRow, columnCount - 1, row - firstRow, 1);
			AddBorder(new Thickness(1d, 0d, 0d, 0d), GlobalState.Palette.LineColor, false, HorizontalAlignment.Left, VerticalAlignment.Stretch, firstRow, 0, row - firstRow, 1);
			AddBorder(new Thickness(0d, 0d, 0d, 1d), GlobalState.Palette.LineColor, true, HorizontalAlignment.Stretch, VerticalAlignment.Bottom, row - 1, 0, 1, columnCount);

			// The table is scaled uniformly inside the Viewbox, which sits in pageGrid on the
			// page.
			viewbox.Child = table;
			pageGrid.Children.Add(viewbox);
			Page.Children.Add(pageGrid);
			DallaRa.GlobalFunction.ActiveSet = null;
			DallaRa.GlobalFunction.OptCalanderMode = savedCalendarMode;
		}
	}
}
