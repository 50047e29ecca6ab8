/*
 * Builds tab-separated text reports of muhurta results into a StringBuilder the caller passes by
 * ref. AppendFirstTable writes two sign-by-sign lists of qualifying dates. AppendFullReport writes
 * one line per date and time window with tithi, signs, nakshatra, yoga, karan, rejection codes and
 * letter codes from GetVarnaCode. BuildRekhaString2 turns a _VivahArray into one string. Both
 * Append methods drive muhurtaProcess in the same order: CallFillDates, then for each date
 * CallFillTime and SetRecForMuArr(2), then for each window ShowTimesKundli (which yields
 * CurrentIndex) and SetRecForMuArr(7), and only then read Alf[CurrentIndex]. Along the way they
 * overwrite shared fields such as Latitudes, SelectedDateIndex, bestTimeIndex, timeTable,
 * timeBuffer and CurrentIndex.
 */
using System;
using System.Data;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using DallaRa;
using System.Resources;
using System.Printing;
using System.Windows.Forms;
using System.Windows.Markup;
namespace Horoscope
{
	public sealed partial class LeoPrinting : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
	{
		/// <summary>
		/// Appends the subcategory title, a heading and a first list, then a second heading and a
		/// second list. Each list has one line per sign, and each line holds the dates with at
		/// least one window that passes that list's sign test.
		/// </summary>
		private void AppendFirstTable(ref System.Text.StringBuilder b)
		{
			// This control's activeSet becomes GlobalFunction.ActiveSet before any muhurtaProcess
			// call below runs.
			DallaRa.GlobalFunction.ActiveSet = null;
			DallaRa.GlobalFunction.ActiveSet = activeSet;
			// This table fills dates with mode 1, while AppendFullReport uses mode 0.
			dateMode = 1;
			dateTable = muhurtaProcess.CallFillDates(dateMode);
			System.Data.DataTable subCategories = new System.Data.DataTable();
			// subCategories is filled for the current ChartType and CategoryIndex. The title is
			// then picked from it by subIndex.
			DallaRa.GlobalFunction.GetSubCategoryFromMuhurtha(ChartType, ref subCategories, (byte)CategoryIndex);
			// Select returns an empty array when no subcategory has this SubIndex, and subCategoryRows[0]
			// then throws.
			System.Data.DataRow[] subCategoryRows = subCategories.Select("SubIndex=" + subIndex);
			string cellText = subCategoryRows[0]["SubCategory"].ToString();
			b.Append(cellText + "\r\n\r\n");
			// Latitudes is reused for the headings of both lists. Only the AstroSexNm entry
			// differs, [0] here and [1] before the second list.
			Latitudes = new string[2]
			{
				GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TevaCommonStr"), ref LanguageResources)[7],
				GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroSexNm"), ref LanguageResources)[0]
			};
			for (byte heading = 0; heading < Latitudes.Length; heading++)
			{
				b.Append(Latitudes[heading] + "\t");
			}
			b.Append("\r\n");
			cellText = "";
			string firstList = "";
			string secondList = "";
			DallaRa.DtType date = new DallaRa.DtType();
			int firstListMonth = 0;
			int secondListMonth = 0;
			// Entry i holds the signs that are 4th and 8th from sign i + 1, counting that sign as
			// 1st and wrapping past 12. For example, sign 6 gives 9 and 13 - 12 = 1, so the entry
			// is "9,1".
			string[] fourthEighthSigns = new string[12]
			{
				"4,8",
				"5,9",
				"6,10",
				"7,11",
				"8,12",
				"9,1",
				"10,2",
				"11,3",
				"12,4",
				"1,5",
				"2,6",
				"3,7"
			};
			// These are the 4th, 8th and 12th signs from sign i + 1. They lie 4 apart, so signs i
			// + 1, i + 5 and i + 9 share one set. Four entries indexed by i % 4 cover all 12
			// signs: sign 6 (i = 5) uses entry 1, "5,9,1".
			string[] fourthEighthTwelfthSigns = new string[4]
			{
				"4,8,12",
				"5,9,1",
				"6,10,2",
				"7,11,3"
			};
			// Both flags are reset for each date inside the loop below.
			bool inFirstList = false;
			bool inSecondList = false;
			// One pass per sign 1..12. Each pass adds one line to each list, starting with
			// RasiNames[i].
			for (int i = 0; i < 12; i++)
			{
				// The month trackers reset for each sign, so every sign's line prints its first
				// month name again.
				firstListMonth = 0;
				secondListMonth = 0;
				firstList = firstList + RasiNames[i] + "\r\n";
				secondList = secondList + RasiNames[i] + "\r\n";
				for (int j = 0; j < dateTable.Rows.Count; j++)
				{
					inFirstList = false;
					inSecondList = false;
					// bestTimeIndex and SelectedDateIndex are shared fields. They are set here
					// because later muhurtaProcess calls use the same indexes as arguments.
					bestTimeIndex = 0;
					SelectedDateIndex = j;
					// CallFillTime returns the windows of date j as timeTable rows. It also fills
					// timeBuffer, one status byte per row, which the loop below reads by the same
					// index k.
					timeTable = muhurtaProcess.CallFillTime(SelectedDateIndex, out timeBuffer, out timeIndexes);
					recordResult = muhurtaProcess.SetRecForMuArr(2, SelectedDateIndex, 0);
					for (int k = 0; k < timeTable.Rows.Count; k++)
					{
						// Windows with status 1 are left out of both lists. GetVarnaCode would
						// print such a window as "R".
						if (timeBuffer[k] == 1)
						{
							continue;
						}
						bestTimeIndex = k;
						// ShowTimesKundli returns the CurrentIndex that the Alf lookups below use.
						// It must run before those reads.
						muhurtaProcess.ShowTimesKundli(SelectedDateIndex, bestTimeIndex, out kundliBuffer, out CurrentIndex);
						recordResult = muhurtaProcess.SetRecForMuArr(7, SelectedDateIndex, bestTimeIndex);
						// A date goes into the first list when the moon sign (Rasi[2] + 1) is not
						// in fourthEighthSigns[i], and the sign Rasi[1] + 1 is not in fourthEighthTwelfthSigns[i % 4].
						if (!("," + fourthEighthSigns[i] + ",").Contains("," + Convert.ToString(muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2] + 1) + ",") && !("," + fourthEighthTwelfthSigns[Convert.ToInt32(i % 4)] + ",").Contains("," + Convert.ToString(muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[1] + 1) + ","))
						{
							// inFirstList and inSecondList let each date appear at most once per sign in each
							// list. The date is written at the first window that qualifies.
							if (!inFirstList)
							{
								cellText = dateTable.Rows[j][0].ToString();
								date.StrToDtType(cellText);
								// A month name is written only when the month differs from the
								// previous date written on this sign's line. Dates are then
								// grouped under their month, assuming the date table is in date
								// order.
								if (date.Month != firstListMonth)
								{
									firstListMonth = date.Month;
									// MonthNames is indexed by Month - 1, so Month must be 1..12.
									firstList = firstList + MonthNames[firstListMonth - 1] + Separator;
								}
								// Each day is followed by separatorText and a space. For example,
								// two March dates give the month name, Separator, then "5" +
								// separatorText + " " + "12" + separatorText + " ".
								firstList = firstList + date.Day + separatorText + " ";
								inFirstList = true;
							}
						}
						// The second list tests only the moon sign against fourthEighthSigns[i], so it can
						// hold dates that the first list skips.
						if (!("," + fourthEighthSigns[i] + ",").Contains("," + Convert.ToString(muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2] + 1) + ",") && !inSecondList)
						{
							// The second list parses the date again on its own, because a date can
							// enter this list at a window that the first list did not write.
							cellText = dateTable.Rows[j][0].ToString();
							date.StrToDtType(cellText);
							if (date.Month != secondListMonth)
							{
								secondListMonth = date.Month;
								secondList = secondList + MonthNames[secondListMonth - 1] + Separator;
							}
							secondList = secondList + date.Day + separatorText + " ";
							inSecondList = true;
						}
					}
				}
				// Ends this sign's line in both lists, even when no date qualified and the line
				// holds only the sign name.
				firstList += "\r\n";
				secondList += "\r\n";
			}
			// The first list is fully built before its text is appended. The second list follows
			// after a blank line and its own heading.
			b.Append(firstList);
			Latitudes = new string[2]
			{
				GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TevaCommonStr"), ref LanguageResources)[7],
				GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroSexNm"), ref LanguageResources)[1]
			};
			b.Append("\r\n");
			for (byte heading = 0; heading < Latitudes.Length; heading++)
			{
				b.Append(Latitudes[heading] + "\t");
			}
			b.Append("\r\n");
			b.Append(secondList);
		}
		/// <summary>
		/// Builds one string from the rekha data in _VivahArray. It starts with RekhaTotal and
		/// Separator, then alternates Rekhaye entries with up to three planet names taken from
		/// RekhaPlanet slots 0-2, 3-5, 6-8 and 9-11.
		/// </summary>
		private string BuildRekhaString2(_VivahArray _VivahArray)
		{
			string text = "";
			try
			{
				text = _VivahArray.RekhaTotal.ToString();
				// Rekhaye entries are appended with no separator between them and the planet
				// names.
				text = text + Separator + _VivahArray.Rekhaye[0];
				// A planet index of 0 means the slot is empty, so PlanetNames[0] is never printed here.
				if (_VivahArray.RekhaPlanet[0] > 0)
				{
					text += PlanetNames[_VivahArray.RekhaPlanet[0]];
				}
				if (_VivahArray.RekhaPlanet[1] > 0)
				{
					text += PlanetNames[_VivahArray.RekhaPlanet[1]];
				}
				if (_VivahArray.RekhaPlanet[2] > 0)
				{
					text += PlanetNames[_VivahArray.RekhaPlanet[2]];
				}
				// Rekhaye[1] and [2] come together before slots 3-5. Rekhaye[3] and [4] then each
				// come before their own group of three.
				text = text + _VivahArray.Rekhaye[1] + _VivahArray.Rekhaye[2];
				if (_VivahArray.RekhaPlanet[3] > 0)
				{
					text += PlanetNames[_VivahArray.RekhaPlanet[3]];
				}
				if (_VivahArray.RekhaPlanet[4] > 0)
				{
					text += PlanetNames[_VivahArray.RekhaPlanet[4]];
				}
				if (_VivahArray.RekhaPlanet[5] > 0)
				{
					text += PlanetNames[_VivahArray.RekhaPlanet[5]];
				}
				text = text + _VivahArray.Rekhaye[3];
				if (_VivahArray.RekhaPlanet[6] > 0)
				{
					text += PlanetNames[_VivahArray.RekhaPlanet[6]];
				}
				if (_VivahArray.RekhaPlanet[7] > 0)
				{
					text += PlanetNames[_VivahArray.RekhaPlanet[7]];
				}
				if (_VivahArray.RekhaPlanet[8] > 0)
				{
					text += PlanetNames[_VivahArray.RekhaPlanet[8]];
				}
				text = text + _VivahArray.Rekhaye[4];
				if (_VivahArray.RekhaPlanet[9] > 0)
				{
					text += PlanetNames[_VivahArray.RekhaPlanet[9]];
				}
				if (_VivahArray.RekhaPlanet[10] > 0)
				{
					text += PlanetNames[_VivahArray.RekhaPlanet[10]];
				}
				if (_VivahArray.RekhaPlanet[11] > 0)
				{
					text += PlanetNames[_VivahArray.RekhaPlanet[11]];
				}
				// Rekhaye[5] through [9] close the string with no planet names between them.
				text = text + _VivahArray.Rekhaye[5] + _VivahArray.Rekhaye[6] + _VivahArray.Rekhaye[7] + _VivahArray.Rekhaye[8] + _VivahArray.Rekhaye[9];
			}
			catch (Exception ex)
			{
				// On any exception the message box appears, and the text built up to that point is
				// still returned.
				System.Windows.MessageBox.Show(ex.Message + "CreateRekhaStr()");
			}
			return text;
		}
		/// <summary>
		/// Maps a status byte to one letter: 0 gives "G", 2 gives "B", and every other value,
		/// including 1, gives "R".
		/// </summary>
		private string GetVarnaCode(byte code)
		{
			string result = "";
			byte b = code;
			if (b != 0)
			{
				switch (b)
				{
				case 2:
					result = "B";
					break;
				default:
					result = "R";
					break;
				}
			}
			else
			{
				result = "G";
			}
			return result;
		}
		/// <summary>
		/// Appends the subcategory title and a two-row heading. After that comes, for each date,
		/// one line per time window. A month-and-year line is inserted whenever either one changes.
		/// </summary>
		private void AppendFullReport(ref System.Text.StringBuilder b)
		{
			DallaRa.GlobalFunction.ActiveSet = null;
			DallaRa.GlobalFunction.ActiveSet = activeSet;
			// Mode 0 here and mode 1 in AppendFirstTable make CallFillDates produce the dates for
			// each report.
			dateMode = 0;
			dateTable = muhurtaProcess.CallFillDates(dateMode);
			System.Data.DataTable subCategories = new System.Data.DataTable();
			DallaRa.GlobalFunction.GetSubCategoryFromMuhurtha(ChartType, ref subCategories, (byte)CategoryIndex);
			System.Data.DataRow[] subCategoryRows = subCategories.Select("SubIndex=" + subIndex);
			string cellText = subCategoryRows[0]["SubCategory"].ToString();
			b.Append(cellText + "\r\n\r\n");
			// pakshaNames gives the prefix of a numbered tithi. tithiNames is used only at indexes
			// 14 and 15, for Tithi 15 and 30.
			string[] pakshaNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TablesPakshaNm"), ref LanguageResources);
			string[] tithiNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchKaranTithiNm3"), ref LanguageResources);
			DallaRa.DtType date;
			DallaRa.TmType time;
			int month;
			int year;
			int windowCount;
			int num4;
			string rejectionCodes;
			string varnaCodes;
			// Only CategoryIndex 1 with subIndex 4, and CategoryIndex 20 with subIndex 1, fall
			// through to the 17-heading layout below, which adds a RekhaTotal column. Every other
			// pair uses the 16-heading layout and returns at its end.
			if (CategoryIndex != 1 || subIndex != 4)
			{
				if (CategoryIndex != 20 || subIndex != 1)
				{
					Latitudes = new string[16]
					{
						GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Date"), ref LanguageResources)[0],
						GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Day1"), ref LanguageResources)[0],
						GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuTimesTopHead"), ref LanguageResources)[8],
						GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Tithi"), ref LanguageResources)[0],
						GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TevaCommonStr"), ref LanguageResources)[7],
						GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[5],
						GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TevaCommonStr"), ref LanguageResources)[0],
						GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TevaCommonStr"), ref LanguageResources)[10],
						GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroPlanetNm3"), ref LanguageResources)[1],
						GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroPlanetNm3"), ref LanguageResources)[2],
						GlobalState.ExpandTemplateSegments(LanguageResources.GetString("MuhurtaLegend"), ref LanguageResources)[1],
						GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPanchNumerologyTableSubSub3to6"), ref LanguageResources)[8],
						GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuTimesTopHead"), ref LanguageResources)[9],
						GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuTimesTopHead"), ref LanguageResources)[10],
						GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[3],
						GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tHouseSignificators"), ref LanguageResources)[0]
					};
					int dateRow = 0;
					byte heading = 0;
					// All headings except the last four go on the first row. With 16 headings that
					// is indexes 0..11. Indexes 12..15 go on the second row.
					while (heading < Latitudes.Length - 4)
					{
						// Headings 1, 2, 3 and 5 to 9 get an extra tab before them. Heading 3 also
						// gets a "%" column of its own before it.
						if (heading == 1 || heading == 2 || heading == 3 || (heading > 4 && heading < 10))
						{
							b.Append('\t');
						}
						if (heading == 3)
						{
							b.Append("%\t");
						}
						b.Append(Latitudes[heading] + "\t");
						heading++;
					}
					b.Append("\r\n");
					// The second heading row places the last four headings by counts of tabs.
					b.Append("\t\t\t\t" + Latitudes[12] + "\t" + Latitudes[13] + "\t");
					b.Append("\t\t\t\t\t\t\t\t\t\t" + Latitudes[14] + "\t\t" + Latitudes[15]);
					b.Append("\r\n");
					cellText = "";
					date = new DallaRa.DtType();
					time = new DallaRa.TmType();
					month = 0;
					year = 0;
					windowCount = 0;
					num4 = 0;
					rejectionCodes = "";
					varnaCodes = "";
					dateRow = 0;
					// Dates are visited in table order. The month line relies on rows of the same
					// month and year being next to each other.
					while (dateRow < dateTable.Rows.Count)
					{
						cellText = dateTable.Rows[dateRow][0].ToString();
						date.StrToDtType(cellText);
						// The year is compared as well as the month, so the same month in a later
						// year still starts a new month line.
						if (date.Month != month || date.Year != year)
						{
							month = date.Month;
							year = date.Year;
							b.Append(MonthNames[month - 1] + separatorText + year + "\r\n");
						}
						bestTimeIndex = 0;
						SelectedDateIndex = dateRow;
						timeTable = muhurtaProcess.CallFillTime(SelectedDateIndex, out timeBuffer, out timeIndexes);
						recordResult = muhurtaProcess.SetRecForMuArr(2, SelectedDateIndex, 0);
						// windowCount tells the first window of a date, which carries the date and
						// day, from later windows, which get blank cells.
						windowCount = 0;
						for (int i = 0; i < timeTable.Rows.Count; i++)
						{
							rejectionCodes = "";
							varnaCodes = "";
							bestTimeIndex = i;
							muhurtaProcess.ShowTimesKundli(SelectedDateIndex, bestTimeIndex, out kundliBuffer, out CurrentIndex);
							recordResult = muhurtaProcess.SetRecForMuArr(7, SelectedDateIndex, bestTimeIndex);
							cellText = timeTable.Rows[i][0].ToString();
							windowCount++;
							// Only the first window's line gets the date, with "/" replaced by
							// DateSeparator, and the day name from column 1.
							if (windowCount == 1)
							{
								b.Append(dateTable.Rows[dateRow][0].ToString().Replace("/", DateSeparator) + "\t");
								b.Append(DayNames[Convert.ToInt32(dateTable.Rows[dateRow][1])] + "\t\t");
								// The last column of the date row is passed to GetVarnaCode ahead
								// of the window's own code. For example, status 0 on the date and
								// 2 on the window give "GB" on the first line and only "B" on
								// later lines.
								varnaCodes += GetVarnaCode(Convert.ToByte(dateTable.Rows[dateRow][dateTable.Columns.Count - 1]));
							}
							else
							{
								// Four tabs stand in for the date and day cells on later windows
								// of the same date.
								b.Append("\t\t\t\t");
							}
							// Unlike AppendFirstTable, no window is skipped here. Every window,
							// whatever its status byte, gets a line with its letter.
							varnaCodes += GetVarnaCode(timeBuffer[i]);
							// Each FlagRej test that equals 1 adds a fixed number to
							// rejectionCodes: MuArr.FlagRej[3] adds 1, [1] adds 4, [51] adds 5,
							// [0] adds 6, [2] adds 7, [4] adds 8 and [11] adds 9. Alf's own
							// FlagRej[52] adds 10.
							if (muhurtaProcess.Alf[CurrentIndex].MuArr.FlagRej[3] == 1)
							{
								rejectionCodes += "1,";
							}
							// The start time is the ToTime of the entry just before CurrentIndex,
							// and the end time is its own ToTime, so CurrentIndex must be at least
							// 1.
							time.NumToTmType(muhurtaProcess.Alf[CurrentIndex - 1].ToTime);
							cellText = time.TimeToStr().Replace(":", Colon);
							b.Append(cellText + "\t");
							time.NumToTmType(muhurtaProcess.Alf[CurrentIndex].ToTime);
							cellText = time.TimeToStr().Replace(":", Colon);
							b.Append(cellText + "\t");
							// Column 2 of the time row is printed with a "%" after it.
							cellText = timeTable.Rows[i][2].ToString() + "%";
							b.Append(cellText + "\t");
							cellText = "";
							// Tithi runs 1..30. The remainder by 15 gives the day within the half.
							// For example, Tithi 18 prints pakshaNames[1] followed by " 3", and Tithi 7
							// prints pakshaNames[0] followed by " 7".
							num4 = (byte)CalculationHelpers.FloorRemainderFloat(muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi, 15f);
							if (muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi > 15)
							{
								// Tithi 30 and Tithi 15 have no number and use tithiNames[15] and
								// tithiNames[14] instead.
								if (muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi == 30)
								{
									cellText = tithiNames[15];
								}
								else
								{
									cellText = pakshaNames[1];
									cellText = cellText + " " + num4;
								}
							}
							else if (muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi == 15)
							{
								cellText = tithiNames[14];
							}
							else
							{
								cellText = pakshaNames[0];
								cellText = cellText + " " + num4;
							}
							b.Append(cellText + "\t");
							if (muhurtaProcess.Alf[CurrentIndex].MuArr.FlagRej[1] == 1)
							{
								rejectionCodes += "4,";
							}
							// Rasi, Nakshatra, Yoga and Karan values are used directly as indexes
							// into their name arrays, so they must be in range.
							b.Append(RasiNames[muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2]] + "\t\t");
							if (muhurtaProcess.Alf[CurrentIndex].MuArr.FlagRej[51] == 1)
							{
								rejectionCodes += "5,";
							}
							b.Append(NakshatraNames3[muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2]] + "\t\t");
							if (muhurtaProcess.Alf[CurrentIndex].MuArr.FlagRej[0] == 1)
							{
								rejectionCodes += "6,";
							}
							b.Append(YogaNames[muhurtaProcess.Alf[CurrentIndex].MuArr.Yoga] + "\t\t");
							if (muhurtaProcess.Alf[CurrentIndex].MuArr.FlagRej[2] == 1)
							{
								rejectionCodes += "7,";
							}
							b.Append(KaranNames[muhurtaProcess.Alf[CurrentIndex].MuArr.Karan] + "\t\t");
							if (muhurtaProcess.Alf[CurrentIndex].MuArr.FlagRej[4] == 1)
							{
								rejectionCodes += "8,";
							}
							b.Append(RasiNames[muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[1]] + "\t\t");
							if (muhurtaProcess.Alf[CurrentIndex].MuArr.FlagRej[11] == 1)
							{
								rejectionCodes += "9,";
							}
							// Counts Rasi[2] from Lagna, with the count starting at 1. For
							// example, Rasi[2] = 3 and Lagna = 10 give (3 - 10 + 12) % 12 = 5,
							// which prints 6. Adding 12 before % keeps the result from going
							// negative.
							num4 = (muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2] - muhurtaProcess.Alf[CurrentIndex].Lagna + 12) % 12;
							b.Append(string.Concat(num4 + 1, "\t"));
							// This flag is read from Alf[CurrentIndex] itself, not from its MuArr
							// like the earlier ones.
							if (muhurtaProcess.Alf[CurrentIndex].FlagRej[52] == 1)
							{
								rejectionCodes += "10,";
							}
							// Every code ends with a comma, so any non-empty list has a length of
							// at least 2. The last comma is dropped before commas become separatorText.
							if (rejectionCodes.Length > 1)
							{
								rejectionCodes = rejectionCodes.Substring(0, rejectionCodes.Length - 1);
							}
							// When no flag was set, rejectionCodes stays empty and this cell holds
							// only the tab.
							b.Append(rejectionCodes.Replace(",", separatorText) + "\t");
							// The letter codes close the line, so each window is exactly one line.
							b.Append(varnaCodes + "\r\n");
						}
						dateRow++;
					}
					return;
				}
			}
			// Same layout as above with one more heading, MuOptionStr1[30], at index 10. The first
			// row now runs to index 12, and the second row uses indexes 13 to 16.
			Latitudes = new string[17]
			{
				GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Date"), ref LanguageResources)[0],
				GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Day1"), ref LanguageResources)[0],
				GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuTimesTopHead"), ref LanguageResources)[8],
				GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Tithi"), ref LanguageResources)[0],
				GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TevaCommonStr"), ref LanguageResources)[7],
				GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[5],
				GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TevaCommonStr"), ref LanguageResources)[0],
				GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TevaCommonStr"), ref LanguageResources)[10],
				GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroPlanetNm3"), ref LanguageResources)[1],
				GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroPlanetNm3"), ref LanguageResources)[2],
				GlobalState.ExpandTemplateSegments(LanguageResources.GetString("MuOptionStr1"), ref LanguageResources)[30],
				GlobalState.ExpandTemplateSegments(LanguageResources.GetString("MuhurtaLegend"), ref LanguageResources)[1],
				GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPanchNumerologyTableSubSub3to6"), ref LanguageResources)[8],
				GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuTimesTopHead"), ref LanguageResources)[9],
				GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuTimesTopHead"), ref LanguageResources)[10],
				GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[3],
				GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tHouseSignificators"), ref LanguageResources)[0]
			};
			int dateIndex = 0;
			for (byte heading = 0; heading < Latitudes.Length - 4; heading++)
			{
				if (heading == 1 || heading == 2 || heading == 3 || (heading > 4 && heading < 10))
				{
					b.Append('\t');
				}
				if (heading == 3)
				{
					b.Append("%\t");
				}
				b.Append(Latitudes[heading] + "\t");
			}
			b.Append("\r\n");
			// The second-row indexes are one higher than in the 16-heading layout because of the
			// added heading.
			b.Append("\t\t\t\t" + Latitudes[13] + "\t" + Latitudes[14] + "\t");
			b.Append("\t\t\t\t\t\t\t\t\t\t" + Latitudes[15] + "\t\t" + Latitudes[16]);
			b.Append("\r\n");
			cellText = "";
			date = new DallaRa.DtType();
			time = new DallaRa.TmType();
			month = 0;
			year = 0;
			windowCount = 0;
			num4 = 0;
			// This instance is replaced for each window by the entry at CurrentIndex. Only its
			// RekhaTotal is printed.
			_VivahArray _VivahArray = new DallaRa._VivahArray();
			rejectionCodes = "";
			varnaCodes = "";
			dateIndex = 0;
			while (dateIndex < dateTable.Rows.Count)
			{
				cellText = dateTable.Rows[dateIndex][0].ToString();
				date.StrToDtType(cellText);
				if (date.Month != month || date.Year != year)
				{
					month = date.Month;
					year = date.Year;
					b.Append(MonthNames[month - 1] + separatorText + year + "\r\n");
				}
				bestTimeIndex = 0;
				SelectedDateIndex = dateIndex;
				timeTable = muhurtaProcess.CallFillTime(SelectedDateIndex, out timeBuffer, out timeIndexes);
				recordResult = muhurtaProcess.SetRecForMuArr(2, SelectedDateIndex, 0);
				windowCount = 0;
				for (int i = 0; i < timeTable.Rows.Count; i++)
				{
					rejectionCodes = "";
					varnaCodes = "";
					bestTimeIndex = i;
					muhurtaProcess.ShowTimesKundli(SelectedDateIndex, bestTimeIndex, out kundliBuffer, out CurrentIndex);
					recordResult = muhurtaProcess.SetRecForMuArr(7, SelectedDateIndex, bestTimeIndex);
					cellText = timeTable.Rows[i][0].ToString();
					windowCount++;
					if (windowCount == 1)
					{
						b.Append(dateTable.Rows[dateIndex][0].ToString().Replace("/", DateSeparator) + "\t");
						b.Append(DayNames[Convert.ToInt32(dateTable.Rows[dateIndex][1])] + "\t\t");
						varnaCodes += GetVarnaCode(Convert.ToByte(dateTable.Rows[dateIndex][dateTable.Columns.Count - 1]));
					}
					else
					{
						b.Append("\t\t\t\t");
					}
					varnaCodes += GetVarnaCode(timeBuffer[i]);
					if (muhurtaProcess.Alf[CurrentIndex].MuArr.FlagRej[3] == 1)
					{
						rejectionCodes += "1,";
					}
					time.NumToTmType(muhurtaProcess.Alf[CurrentIndex - 1].ToTime);
					cellText = time.TimeToStr().Replace(":", Colon);
					b.Append(cellText + "\t");
					time.NumToTmType(muhurtaProcess.Alf[CurrentIndex].ToTime);
					cellText = time.TimeToStr().Replace(":", Colon);
					b.Append(cellText + "\t");
					cellText = timeTable.Rows[i][2].ToString() + "%";
					b.Append(cellText + "\t");
					cellText = "";
					num4 = (byte)CalculationHelpers.FloorRemainderFloat(muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi, 15f);
					if (muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi > 15)
					{
						if (muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi == 30)
						{
							cellText = tithiNames[15];
						}
						else
						{
							cellText = pakshaNames[1];
							cellText = cellText + " " + num4;
						}
					}
					else if (muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi == 15)
					{
						cellText = tithiNames[14];
					}
					else
					{
						cellText = pakshaNames[0];
						cellText = cellText + " " + num4;
					}
					b.Append(cellText + "\t");
					if (muhurtaProcess.Alf[CurrentIndex].MuArr.FlagRej[1] == 1)
					{
						rejectionCodes += "4,";
					}
					b.Append(RasiNames[muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2]] + "\t\t");
					if (muhurtaProcess.Alf[CurrentIndex].MuArr.FlagRej[51] == 1)
					{
						rejectionCodes += "5,";
					}
					b.Append(NakshatraNames3[muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2]] + "\t\t");
					if (muhurtaProcess.Alf[CurrentIndex].MuArr.FlagRej[0] == 1)
					{
						rejectionCodes += "6,";
					}
					b.Append(YogaNames[muhurtaProcess.Alf[CurrentIndex].MuArr.Yoga] + "\t\t");
					if (muhurtaProcess.Alf[CurrentIndex].MuArr.FlagRej[2] == 1)
					{
						rejectionCodes += "7,";
					}
					b.Append(KaranNames[muhurtaProcess.Alf[CurrentIndex].MuArr.Karan] + "\t\t");
					if (muhurtaProcess.Alf[CurrentIndex].MuArr.FlagRej[4] == 1)
					{
						rejectionCodes += "8,";
					}
					b.Append(RasiNames[muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[1]] + "\t\t");
					if (muhurtaProcess.Alf[CurrentIndex].MuArr.FlagRej[11] == 1)
					{
						rejectionCodes += "9,";
					}
					num4 = (muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2] - muhurtaProcess.Alf[CurrentIndex].Lagna + 12) % 12;
					b.Append(string.Concat(num4 + 1, "\t"));
					if (muhurtaProcess.Alf[CurrentIndex].FlagRej[52] == 1)
					{
						rejectionCodes += "10,";
					}
					// VivahArray is read at the same CurrentIndex as Alf, so ShowTimesKundli must
					// have run for this window first.
					_VivahArray = muhurtaProcess.VivahArray[CurrentIndex];
					// RekhaTotal sits between the house count and the rejection codes. This is the
					// only column this layout adds to the data lines.
					b.Append(_VivahArray.RekhaTotal + "\t");
					if (rejectionCodes.Length > 1)
					{
						rejectionCodes = rejectionCodes.Substring(0, rejectionCodes.Length - 1);
					}
					b.Append(rejectionCodes.Replace(",", separatorText) + "\t");
					b.Append(varnaCodes + "\r\n");
				}
				dateIndex++;
			}
		}
	}
}
