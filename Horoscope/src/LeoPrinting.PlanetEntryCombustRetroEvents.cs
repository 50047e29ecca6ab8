/*
 * Builds one printable table of planetary events for the StartDate to EndDate range and adds it to
 * Page. The method first asks Panchang for four kinds of events: sign entries for planets 1 and 3
 * to 9, rise-set changes and retro-direct changes for planets 3 to 7, and sign entries for planet
 * 1 again under ayanamsa index 4. Every result becomes a row of an in-memory DataTable, whose Type
 * column (1 to 4) marks the section and whose SNo column keeps the order of insertion. The row
 * counts then size four nested WPF grids. The rows are read back section by section, and each grid
 * is filled cell by cell until its row count is used up. The two global options OptRahu and
 * OptAyanamsaIndex are changed only for the queries that need them and are set back before layout
 * starts.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

using DallaRa;


namespace Horoscope {
	public sealed partial class LeoPrinting : UserControl{
		/// <summary>
		/// StartDate, EndDate, ChartType, the name tables and LanguageResources must be set before
		/// this is called. left and top position the table through ScaleLeft and ScaleTop. right
		/// and bottom go unscaled into the outer margin. width and height, multiplied by WidthScale
		/// and HeightScale, give the size of both the outer grid and the table grid.
		/// </summary>
		private void BuildRasiGrid(double left, double right, double top, double bottom, double width, double height) {
			
			// Holds how many events the latest Panchang call returned. Zero sends each section
			// down its placeholder branch instead of its event loop.
			int entryCount = 0;
			LoadDtTypes();
			// These four tables are filled through out parameters of the Panchang calls. The code
			// reads them by index from 0 to entryCount - 1 and converts each value with
			// System.Convert, because a Hashtable hands back plain objects.
			Hashtable entryTimes = null;
			Hashtable entrySigns = null;
			Hashtable entryFlags = null;
			Hashtable combustStates = null;

			// startDate and endDate hold the report range. rangeStart and rangeEnd hold a wider
			// search range. entryDate and entryTime are reused for every event to split its
			// numeric moment into a date and a time of day.
			DtType startDate, endDate, rangeStart, rangeEnd, entryDate;
			TmType entryTime;

			startDate = new DtType();
			endDate = new DtType();
			rangeStart = new DtType();
			rangeEnd = new DtType();
			entryDate = new DtType();
			entryTime = new TmType();

			// Copies the report range field by field into the DtType values that the Panchang
			// calls take.
			startDate.Day = StartDate.Day;
			startDate.Month = StartDate.Month;
			startDate.Year = StartDate.Year;

			endDate.Day = EndDate.Day;
			endDate.Month = EndDate.Month;
			endDate.Year = EndDate.Year;

			// Widens the search range by two months on each side. AddMonths clamps the day to the
			// length of the target month, so an EndDate of 31 Dec 2024 gives a rangeEnd of 28 Feb
			// 2025, and a StartDate of 15 Jan 2024 gives a rangeStart of 15 Nov 2023.
			var rangeStartDay = new DateTime(StartDate.Year, StartDate.Month, StartDate.Day);
			rangeStartDay = rangeStartDay.AddMonths(-2);
			rangeStart.Day = rangeStartDay.Day;
			rangeStart.Month = rangeStartDay.Month;
			rangeStart.Year = rangeStartDay.Year;

			var rangeEndDay = new DateTime(EndDate.Year, EndDate.Month, EndDate.Day);
			rangeEndDay = rangeEndDay.AddMonths(2);
			rangeEnd.Day = rangeEndDay.Day;
			rangeEnd.Month = rangeEndDay.Month;
			rangeEnd.Year = rangeEndDay.Year;

			// One Panchang instance serves all five groups of queries below.
			var panchang = new Panchang();
			// The DataTable collects every printable line before any layout happens. The row
			// counts have to be known first to size the sub-grids.
			var entries = new DataTable();
			DataColumnCollection columns = entries.Columns;

			// SNo is the sort key that keeps insertion order. Type picks the section (1 sign
			// entry, 2 rise-set, 3 retro-direct, 4 the second planet-1 sign list). Rasi holds the
			// display label, and an empty Rasi marks a year heading row. Date and MonthNo are 0
			// for rows with no event date. Time is empty for placeholder rows.
			columns.AddRange(new DataColumn[] {
					         new DataColumn("SNo", typeof(int)),
					         new DataColumn("Type", typeof(int)),
					         new DataColumn("PlanetNo", typeof(int)),
					         new DataColumn("Rasi", typeof(string)),
					         new DataColumn("Date", typeof(int)),
					         new DataColumn("MonthNo", typeof(int)),
					         new DataColumn("Year", typeof(int)),
					         new DataColumn("Time", typeof(string))
				         });

			new CalculationHelpers();

			// Scratch strings reused by every section: text for labels and timeText for the
			// formatted time of day.
			string text = "";
			string timeText = "";
			
			// serialNo grows by one for every row added, so it becomes each row's SNo. lastYear
			// remembers the year of the previous event of the current planet, so that a year
			// heading is added only when the year changes.
			int serialNo = 0, lastYear = 0;
			DataRow row = null;
			// Row counts for the four sub-grids. Each sub-grid becomes part of the table only when
			// its row counter reaches these values, so they must equal the number of rows drawn
			// into each grid.
			int firstColumnRows = 0, planetCount = 0, extraRows = 0, secondColumnRows = 0, thirdColumnRows = 0, fourthColumnRows = 0;
			// columnCount is the number of columns the title and the horizontal borders span.
			int columnCount = 4, entryType = 1;
			
			// Brackets placed around the retro mark in sign-entry labels. Any nonzero ChartType
			// swaps in the two other characters, which suit the local font.
			string openMark = "(", closeMark = ")";
			if (ChartType != 0) {
				openMark = "¼";
				closeMark = "½";
			}
			
			// Only segment 0 of this resource is used below, as the mark appended to a sign or
			// rise-set label when an event's flag is 0.
			string[] retroNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("RetroDirNm"), ref LanguageResources);
			
			// Type 1 marks sign-entry rows, drawn into the first two columns of the table.
			entryType = 1;

			/* Rasi Entry */
			for (byte planet = 1; planet <= 7; planet++) {
				// Planet 2 is skipped, so this loop covers planets 1 and 3 to 7, six planets in
				// all.
				if(planet!=2){
					// Passes both the report range and the widened search range. The returned
					// entryTimes, entrySigns and entryFlags run in parallel, with one index per
					// event.
					entryCount = panchang.CallPlanetRasiEntry_FS(startDate, endDate, rangeStart, rangeEnd, planet, false, 0, out entryTimes, out entrySigns, out entryFlags);
					// Reset for each planet, so the first kept event of every planet always gets a
					// year heading row.
					lastYear = 0;
					// With no events, two rows are added: a year heading for the start year, and a
					// row with the sign name, Date 0 and an empty Time. The renderer shows the
					// latter with separators for the date and "---" for the time.
					if (entryCount == 0) {
						if (lastYear != startDate.Year) {
							row = entries.NewRow();
							serialNo++;
							row["SNo"] = serialNo;
							row["Type"] = entryType;
							row["PlanetNo"] = planet;
							row["Rasi"] = "";
							row["Date"] = 0;
							row["MonthNo"] = 0;
							row["Year"] = startDate.Year;
							row["Time"] = "";
							entries.Rows.Add(row);
						}
						// The sign shown for a planet with no events comes from entrySigns[0].
						text = RasiNames[System.Convert.ToInt32(entrySigns[0])];

						row = entries.NewRow();
						serialNo++;
						row["SNo"] = serialNo;
						row["Type"] = entryType;
						row["PlanetNo"] = planet;
						row["Rasi"] = text;
						row["Date"] = 0;
						row["MonthNo"] = 0;
						row["Year"] = startDate.Year;
						row["Time"] = "";
						entries.Rows.Add(row);
					} else {
						// Walks the events in the order Panchang returned them. Rows are only
						// added, never sorted, so that order is the printed order.
						for (var index = 0; index < entryCount; index++) {
							// Converts the numeric moment into day, month and year for the filter
							// and the row fields.
							entryDate.NumToDateType(System.Convert.ToDouble(entryTimes[index]));
							// Keeps an event whose year differs from the end year, and an event in
							// the end year only up to the end month. With an EndDate in March
							// 2025, an event in April 2025 is dropped and one in December 2024 is
							// kept.
							if (entryDate.Year != endDate.Year || entryDate.Month <= endDate.Month) {
								// Adds a heading row (empty Rasi) whenever the year changes.
								// Events in Nov 2023 and Feb 2024 produce the rows "2023", Nov
								// event, "2024", Feb event.
								if (lastYear != entryDate.Year) {
									row = entries.NewRow();
									serialNo++;
									row["SNo"] = serialNo;
									row["Type"] = entryType;
									row["PlanetNo"] = planet;
									row["Rasi"] = "";
									row["Date"] = 0;
									row["MonthNo"] = 0;
									row["Year"] = entryDate.Year;
									row["Time"] = "";
									entries.Rows.Add(row);
								}
								// Updated only for kept events, so filtered-out events never
								// trigger a year heading.
								lastYear = entryDate.Year;

								row = entries.NewRow();
								// A flag of 0 labels the event with the sign one below entrySigns,
								// wrapped by FloorRemainderFloat with modulus 12, plus the
								// bracketed retro mark. For example, sign 5 shows RasiNames[4]
								// with the mark. Any other flag shows the sign itself.
								if (System.Convert.ToInt32(entryFlags[index]) == 0) {
									text = RasiNames[System.Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(System.Convert.ToInt32(entrySigns[index]) - 1, 12))] + openMark + retroNames[0] + closeMark;
								} else {
									text = RasiNames[System.Convert.ToInt32(entrySigns[index])];
								}

								// The same numeric moment gives the time of day.
								// OptCalculationMode picks between the short and the full time
								// string.
								entryTime.NumToTimeType(System.Convert.ToDouble(entryTimes[index]));
								if (!GlobalFunction.OptCalculationMode) {
									timeText = entryTime.TimeToStr();
								} else {
									timeText = entryTime.TimeToStrFull();
								}

								// serialNo is bumped here, after NewRow, so the event row's SNo
								// follows its year heading's SNo.
								serialNo++;
								row["SNo"] = serialNo;
								row["Type"] = entryType;
								row["PlanetNo"] = planet;
								row["Rasi"] = text;
								row["Date"] = entryDate.Day;
								row["MonthNo"] = entryDate.Month;
								row["Year"] = entryDate.Year;
								row["Time"] = timeText;
								entries.Rows.Add(row);
							}
						}
					}
				}
			}
			
			/* North Node Rasi Entry */
			var planetNo = (byte)8;
			// OptRahu is global and changes what planet 8 means to the calculation. The current
			// value is saved so it can be put back at the end of the node queries.
			bool savedRahu = GlobalFunction.OptRahu;
			// With OptRahu set to true, planet 8 is queried and its rows are tagged 8.
			GlobalFunction.OptRahu = true;
			// Unlike the other sign-entry queries, this one passes startDate and endDate again in
			// place of the widened range.
			entryCount = panchang.CallPlanetRasiEntry_FS(startDate, endDate, startDate, endDate, planetNo, false, 0, out entryTimes, out entrySigns, out entryFlags);

			// The same row pattern as the planet loop above: a year heading per new year, then one
			// row per kept event, all tagged planetNo 8.
			lastYear = 0;
			if (entryCount == 0) {
				if (lastYear != startDate.Year) {
					row = entries.NewRow();
					serialNo++;
					row["SNo"] = serialNo;
					row["Type"] = entryType;
					row["PlanetNo"] = planetNo;
					row["Rasi"] = "";
					row["Date"] = 0;
					row["MonthNo"] = 0;
					row["Year"] = startDate.Year;
					row["Time"] = "";
					entries.Rows.Add(row);
				}
				text = RasiNames[System.Convert.ToInt32(entrySigns[0])];

				row = entries.NewRow();
				serialNo++;
				row["SNo"] = serialNo;
				row["Type"] = entryType;
				row["PlanetNo"] = planetNo;
				row["Rasi"] = text;
				row["Date"] = 0;
				row["MonthNo"] = 0;
				row["Year"] = startDate.Year;
				row["Time"] = "";
				entries.Rows.Add(row);
			} else {
				for (var index = 0; index < entryCount; index++) {
					entryDate.NumToDateType(System.Convert.ToDouble(entryTimes[index]));
					if (entryDate.Year != endDate.Year || entryDate.Month <= endDate.Month) {
						if (lastYear != entryDate.Year) {
							row = entries.NewRow();
							serialNo++;
							row["SNo"] = serialNo;
							row["Type"] = entryType;
							row["PlanetNo"] = planetNo;
							row["Rasi"] = "";
							row["Date"] = 0;
							row["MonthNo"] = 0;
							row["Year"] = entryDate.Year;
							row["Time"] = "";
							entries.Rows.Add(row);
						}
						lastYear = entryDate.Year;

						row = entries.NewRow();
						if (System.Convert.ToInt32(entryFlags[index]) == 0) {
							text = RasiNames[System.Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(System.Convert.ToInt32(entrySigns[index]) - 1, 12))] + openMark + retroNames[0] + closeMark;
						} else {
							text = RasiNames[System.Convert.ToInt32(entrySigns[index])];
						}

						entryTime.NumToTimeType(System.Convert.ToDouble(entryTimes[index]));
						if (!GlobalFunction.OptCalculationMode) {
							timeText = entryTime.TimeToStr();
						} else {
							timeText = entryTime.TimeToStrFull();
						}

						serialNo++;
						row["SNo"] = serialNo;
						row["Type"] = entryType;
						row["PlanetNo"] = planetNo;
						row["Rasi"] = text;
						row["Date"] = entryDate.Day;
						row["MonthNo"] = entryDate.Month;
						row["Year"] = entryDate.Year;
						row["Time"] = timeText;
						entries.Rows.Add(row);
					}
				}
			}
			
			/* South Node Rasi Entry */
			planetNo = (byte)9;
			// The second node is obtained by asking again for planet 8 with OptRahu false. The
			// rows are still tagged 9, so the renderer gives them their own heading.
			GlobalFunction.OptRahu = false;
			// This call uses the widened range again, unlike the planet-8 call above.
			entryCount = panchang.CallPlanetRasiEntry_FS(startDate, endDate, rangeStart, rangeEnd, (byte)8, false, 0, out entryTimes, out entrySigns, out entryFlags);

			lastYear = 0;
			if (entryCount == 0) {
				if (lastYear != startDate.Year) {
					row = entries.NewRow();
					serialNo++;
					row["SNo"] = serialNo;
					row["Type"] = entryType;
					row["PlanetNo"] = planetNo;
					row["Rasi"] = "";
					row["Date"] = 0;
					row["MonthNo"] = 0;
					row["Year"] = startDate.Year;
					row["Time"] = "";
					entries.Rows.Add(row);
				}
				text = RasiNames[System.Convert.ToInt32(entrySigns[0])];

				row = entries.NewRow();
				serialNo++;
				row["SNo"] = serialNo;
				row["Type"] = entryType;
				row["PlanetNo"] = planetNo;
				row["Rasi"] = text;
				row["Date"] = 0;
				row["MonthNo"] = 0;
				row["Year"] = startDate.Year;
				row["Time"] = "";
				entries.Rows.Add(row);
			} else {
				for (var index = 0; index < entryCount; index++) {
					entryDate.NumToDateType(System.Convert.ToDouble(entryTimes[index]));
					if (entryDate.Year != endDate.Year || entryDate.Month <= endDate.Month) {
						if (lastYear != entryDate.Year) {
							row = entries.NewRow();
							serialNo++;
							row["SNo"] = serialNo;
							row["Type"] = entryType;
							row["PlanetNo"] = planetNo;
							row["Rasi"] = "";
							row["Date"] = 0;
							row["MonthNo"] = 0;
							row["Year"] = entryDate.Year;
							row["Time"] = "";
							entries.Rows.Add(row);
						}
						lastYear = entryDate.Year;

						row = entries.NewRow();
						if (System.Convert.ToInt32(entryFlags[index]) == 0) {
							text = RasiNames[System.Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(System.Convert.ToInt32(entrySigns[index]) - 1, 12))] + openMark + retroNames[0] + closeMark;
						} else {
							text = RasiNames[System.Convert.ToInt32(entrySigns[index])];
						}

						entryTime.NumToTimeType(System.Convert.ToDouble(entryTimes[index]));
						if (!GlobalFunction.OptCalculationMode) {
							timeText = entryTime.TimeToStr();
						} else {
							timeText = entryTime.TimeToStrFull();
						}

						serialNo++;
						row["SNo"] = serialNo;
						row["Type"] = entryType;
						row["PlanetNo"] = planetNo;
						row["Rasi"] = text;
						row["Date"] = entryDate.Day;
						row["MonthNo"] = entryDate.Month;
						row["Year"] = entryDate.Year;
						row["Time"] = timeText;
						entries.Rows.Add(row);
					}
				}
			}

			// Puts OptRahu back before any other code reads it.
			GlobalFunction.OptRahu = savedRahu;

			// extraRows adds one heading row per distinct planet in the Type 1 rows: planets 1, 3,
			// 4, 5, 6, 7, 8 and 9, eight in all. The headings are drawn but are not stored in the
			// table.
			extraRows = 8;
			// At this point the table holds only Type 1 rows, so this is the total number of grid
			// rows for the sign-entry columns. serialNo also continues from here, so later
			// sections get larger SNo values.
			serialNo = entries.Rows.Count + extraRows;
			var totalRows = serialNo;
			// Splits the sign-entry rows between the first two columns, giving the first column
			// the extra row when the total is odd. For 49 rows, halfRows is 24, the first column
			// gets 25 and the second gets 24. For 50 rows, both get 25.
			var halfRows = System.Convert.ToInt32(System.Math.Floor((double)totalRows / 2));
			if (totalRows == (halfRows * 2)) {
				firstColumnRows = secondColumnRows = halfRows;
			} else {
				firstColumnRows = secondColumnRows = halfRows;
				// The remainder here is at most 1, so only the first column ever gains a row. The
				// second test needs a remainder of 2 or more.
				if ((totalRows - (halfRows * 2)) > 0) {
					firstColumnRows++;
				}
				if ((totalRows - ((halfRows * 2) + 1)) > 0) {
					secondColumnRows++;
				}
			}

			// Labels for retro-direct rows, chosen by the event flag further down. Segment 0 also
			// serves as the placeholder label when a planet has no such events.
			string[] retroDirectNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("RetroDirectStr"), ref LanguageResources);
			// Keeps segments 1 and 2 of the rise-set resource as a two-entry array, indexed by the
			// 0 or 1 state that the combust query returns.
			string[] riseSetNames = {GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchangRiseSet"), ref LanguageResources)[1], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchangRiseSet"), ref LanguageResources)[2]};

			// startSerial records serialNo before Type 2 rows are added, so the difference
			// afterwards is the number of rows this section added.
			entryType = 2;
			int startSerial = serialNo;
			planetCount = 0;
			// These brackets switch only when ChartType is neither 0 nor 11, a narrower test than
			// the one for openMark above.
			string openMark2 = "(", closeMark2 = ")";
			if (ChartType != 0 && ChartType != 11) {
				openMark2 = "¼";
				closeMark2 = "½";
			}
			
			/* Combustion Entry */
			for (var combustPlanet = 3; combustPlanet <= 7; combustPlanet++) {
				// Planets 3 to 7 are queried for rise-set changes. planetNo is reused here as a
				// byte tag for the rows.
				planetNo = (byte)combustPlanet;
				// Besides times and flags, this call fills combustStates, whose values index
				// riseSetNames.
				entryCount = panchang.CallPlanetCombust_FS(startDate, endDate, rangeStart, rangeEnd, planetNo, out entryTimes, out entryFlags, out combustStates);

				lastYear = 0;
				// With no events, the section gets a year heading and a row labelled
				// riseSetNames[0] with MonthNo 0. The renderer shows that second row as three
				// separators.
				if (entryCount == 0) {
					// Counted once per queried planet, because the renderer draws one planet
					// heading row that is not stored in the table.
					planetCount++;
					row = entries.NewRow();
					serialNo++;
					row["SNo"] = serialNo;
					row["Type"] = entryType;
					row["PlanetNo"] = planetNo;
					row["Rasi"] = "";
					row["Date"] = 0;
					row["MonthNo"] = 0;
					row["Year"] = startDate.Year;
					row["Time"] = "";
					entries.Rows.Add(row);

					row = entries.NewRow();
					serialNo++;
					row["SNo"] = serialNo;
					row["Type"] = entryType;
					row["PlanetNo"] = planetNo;
					row["Rasi"] = riseSetNames[0];
					row["Date"] = 0;
					row["MonthNo"] = 0;
					row["Year"] = startDate.Year;
					row["Time"] = "";
					entries.Rows.Add(row);
				} else {
					planetCount++;
					for (var combustIndex = 0; combustIndex < entryCount; combustIndex++) {
						entryDate.NumToDateType(System.Convert.ToDouble(entryTimes[combustIndex]));
						if (entryDate.Year != endDate.Year || entryDate.Month <= endDate.Month) {
							if (lastYear != entryDate.Year) {
								row = entries.NewRow();
								serialNo++;
								row["SNo"] = serialNo;
								row["Type"] = entryType;
								row["PlanetNo"] = planetNo;
								row["Rasi"] = "";
								row["Date"] = 0;
								row["MonthNo"] = 0;
								row["Year"] = entryDate.Year;
								row["Time"] = "";
								entries.Rows.Add(row);
							}
							lastYear = entryDate.Year;

							row = entries.NewRow();
							// The state label comes from combustStates. A flag of 0 appends the
							// retro mark in the narrower bracket pair.
							if (System.Convert.ToInt32(entryFlags[combustIndex]) == 0) {
								text = riseSetNames[System.Convert.ToInt32(combustStates[combustIndex])] + openMark2 + retroNames[0] + closeMark2;
							} else {
								text = riseSetNames[System.Convert.ToInt32(combustStates[combustIndex])];
							}

							entryTime.NumToTimeType(System.Convert.ToDouble(entryTimes[combustIndex]));
							if (!GlobalFunction.OptCalculationMode) {
								timeText = entryTime.TimeToStr();
							} else {
								timeText = entryTime.TimeToStrFull();
							}

							serialNo++;
							row["SNo"] = serialNo;
							row["Type"] = entryType;
							row["PlanetNo"] = planetNo;
							row["Rasi"] = text;
							row["Date"] = entryDate.Day;
							row["MonthNo"] = entryDate.Month;
							row["Year"] = entryDate.Year;
							row["Time"] = timeText;
							entries.Rows.Add(row);
						}
					}
				}
			}
			// Gives the third column's rows: rows added here plus one heading per planet. With 12
			// rows added for five planets, thirdColumnRows is 17.
			thirdColumnRows = serialNo - startSerial + planetCount;

			// Type 3 rows go into the fourth column. Type 4 rows follow them there, so startSerial
			// and planetCount keep accumulating across both sections.
			entryType = 3;
			startSerial = serialNo;
			planetCount = 0;

			/* Retrogression Entry */
			for (var retroPlanet = 3; retroPlanet <= 7; retroPlanet++) {
				planetNo = (byte)retroPlanet;
				// Retro-direct events for planets 3 to 7. Only entryTimes and entryFlags are read
				// from this call's results.
				entryCount = panchang.CallPlanetRetro_FS(startDate, endDate, rangeStart, rangeEnd, planetNo, true, 3, out entryTimes, out entrySigns, out entryFlags);

				lastYear = 0;
				// With no events, a year heading row and a row labelled retroDirectNames[0] with
				// MonthNo 0 are added. The latter renders as three separators.
				if (entryCount == 0) {
					planetCount++;
					row = entries.NewRow();
					serialNo++;
					row["SNo"] = serialNo;
					row["Type"] = entryType;
					row["PlanetNo"] = planetNo;
					row["Rasi"] = "";
					row["Date"] = 0;
					row["MonthNo"] = 0;
					row["Year"] = startDate.Year;
					row["Time"] = "";
					entries.Rows.Add(row);

					row = entries.NewRow();
					serialNo++;
					row["SNo"] = serialNo;
					row["Type"] = entryType;
					row["PlanetNo"] = planetNo;
					row["Rasi"] = retroDirectNames[0];
					row["Date"] = 0;
					row["MonthNo"] = 0;
					row["Year"] = startDate.Year;
					row["Time"] = "";
					entries.Rows.Add(row);
				} else {
					planetCount++;
					for (var retroIndex = 0; retroIndex < entryCount; retroIndex++) {
						entryDate.NumToDateType(System.Convert.ToDouble(entryTimes[retroIndex]));
						if (entryDate.Year != endDate.Year || entryDate.Month <= endDate.Month) {
							if (lastYear != entryDate.Year) {
								row = entries.NewRow();
								serialNo++;
								row["SNo"] = serialNo;
								row["Type"] = entryType;
								row["PlanetNo"] = planetNo;
								row["Rasi"] = "";
								row["Date"] = 0;
								row["MonthNo"] = 0;
								row["Year"] = entryDate.Year;
								row["Time"] = "";
								entries.Rows.Add(row);
							}
							lastYear = entryDate.Year;

							row = entries.NewRow();
							// Flags 0 and 1 index retroDirectNames directly, and flags 2 and 3
							// fold back onto the same two labels. A flag of 3 shows
							// retroDirectNames[1].
							if (System.Convert.ToInt32(entryFlags[retroIndex]) < 2) {
								text = retroDirectNames[System.Convert.ToInt32(entryFlags[retroIndex])];
							} else {
								text = retroDirectNames[System.Convert.ToInt32(entryFlags[retroIndex]) - 2];
							}

							entryTime.NumToTimeType(System.Convert.ToDouble(entryTimes[retroIndex]));
							if (!GlobalFunction.OptCalculationMode) {
								timeText = entryTime.TimeToStr();
							} else {
								timeText = entryTime.TimeToStrFull();
							}

							serialNo++;
							row["SNo"] = serialNo;
							row["Type"] = entryType;
							row["PlanetNo"] = planetNo;
							row["Rasi"] = text;
							row["Date"] = entryDate.Day;
							row["MonthNo"] = entryDate.Month;
							row["Year"] = entryDate.Year;
							row["Time"] = timeText;
							entries.Rows.Add(row);
						}
					}
				}
			}

			/* Sayan Sankranti Entry */
			entryType = 4;
			// The ayanamsa setting is global. It is saved here and switched to index 4 only for
			// the next query.
			var savedAyanamsa = GlobalFunction.OptAyanamsaIndex;
			GlobalFunction.OptAyanamsaIndex = 4;
			// OptAyanamsaName is recomputed from the index each time the index changes, here and
			// again on restore.
			GlobalFunction.OptAyanamsaName = DallaRa.Astronomy.GetAyanamsaChar((int)GlobalFunction.OptAyanamsaIndex);
			// Adds the single heading row of this section to the fourth-column count.
			planetCount++;

			// Queries sign entries of planet 1 again, now under the switched ayanamsa. Every row
			// is tagged PlanetNo 1 and Type 4.
			entryCount = panchang.CallPlanetRasiEntry_FS(startDate, endDate, rangeStart, rangeEnd, (byte)1, false, 0, out entryTimes, out entrySigns, out entryFlags);

			// Follows the sign-entry pattern from the start of the method, including the
			// retro-mark label for a flag of 0.
			lastYear = 0;
			if (entryCount == 0) {
                if (lastYear != startDate.Year) {
					row = entries.NewRow();
					serialNo++;
					row["SNo"] = serialNo;
					row["Type"] = entryType;
					row["PlanetNo"] = 1;
					row["Rasi"] = "";
					row["Date"] = 0;
					row["MonthNo"] = 0;
					row["Year"] = startDate.Year;
					row["Time"] = "";
					entries.Rows.Add(row);
				}
				text = RasiNames[System.Convert.ToInt32(entrySigns[0])];

				row = entries.NewRow();
				serialNo++;
				row["SNo"] = serialNo;
				row["Type"] = entryType;
				row["PlanetNo"] = 1;
				row["Rasi"] = text;
				row["Date"] = 0;
				row["MonthNo"] = 0;
				row["Year"] = startDate.Year;
				row["Time"] = "";
				entries.Rows.Add(row);
			} else {
				for (var sankrantiIndex = 0; sankrantiIndex < entryCount; sankrantiIndex++) {
					entryDate.NumToDateType(System.Convert.ToDouble(entryTimes[sankrantiIndex]));
					if (entryDate.Year != endDate.Year || entryDate.Month <= endDate.Month) {
						if (lastYear != entryDate.Year) {
							row = entries.NewRow();
							serialNo++;
							row["SNo"] = serialNo;
							row["Type"] = entryType;
							row["PlanetNo"] = 1;
							row["Rasi"] = "";
							row["Date"] = 0;
							row["MonthNo"] = 0;
							row["Year"] = entryDate.Year;
							row["Time"] = "";
							entries.Rows.Add(row);
						}
						lastYear = entryDate.Year;

						row = entries.NewRow();
						if (System.Convert.ToInt32(entryFlags[sankrantiIndex]) == 0) {
							text = RasiNames[System.Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(System.Convert.ToInt32(entrySigns[sankrantiIndex]) - 1, 12))] + openMark + retroNames[0] + closeMark;
						} else {
							text = RasiNames[System.Convert.ToInt32(entrySigns[sankrantiIndex])];
						}

						entryTime.NumToTimeType(System.Convert.ToDouble(entryTimes[sankrantiIndex]));
						if (!GlobalFunction.OptCalculationMode) {
							timeText = entryTime.TimeToStr();
						} else {
							timeText = entryTime.TimeToStrFull();
						}

						serialNo++;
						row["SNo"] = serialNo;
						row["Type"] = entryType;
						row["PlanetNo"] = 1;
						row["Rasi"] = text;
						row["Date"] = entryDate.Day;
						row["MonthNo"] = entryDate.Month;
						row["Year"] = entryDate.Year;
						row["Time"] = timeText;
						entries.Rows.Add(row);
					}
				}
			}
			// Restores the saved ayanamsa index and its name before layout begins.
			GlobalFunction.OptAyanamsaIndex = savedAyanamsa;
			GlobalFunction.OptAyanamsaName = DallaRa.Astronomy.GetAyanamsaChar((int)GlobalFunction.OptAyanamsaIndex);
			
			// Fourth-column rows are the retro-direct and Type 4 rows added since startSerial,
			// plus one heading per retro planet and one for the Type 4 section. This makes six
			// headings in all.
			fourthColumnRows = serialNo - startSerial + planetCount;
			
			// Only left and top are scaled. right and bottom are used as given in the outer
			// margin.
			double leftMargin = left;
			double rightMargin = right;
			double bottomMargin = bottom;

			// StartPage and SetScale run before ScaleLeft, ScaleTop and the reads of ColumnScale
			// and RowScale below.
			StartPage();
			BaseOffset = 0;

			SetScale(width, height);

			double scaledLeft = ScaleLeft(leftMargin);
			double scaledTop = ScaleTop(top);

			// Uses the smaller of the column and row scales, so text scaled by it fits both ways.
			// With ColumnScale 0.8 and RowScale 0.6, fontScale is 0.6.
			double fontScale = ColumnScale;
			if (ColumnScale > RowScale) {
				fontScale = RowScale;
			}
			
			/* Grid Design Start */
			#region Grid Design

			if (ChartType != 0 && ChartType != 11) {
				// Each size is a base value plus Padding, times fontScale, truncated to int. With
				// BaseSize 12, Padding 0 and fontScale 0.6, SmallFontSize2 is (11 + 0) * 0.6 =
				// 6.6, which becomes 6.
				SmallFontSize2 = (int)(((BaseSize - 1) + Padding) * fontScale);
				TitleFontSize = (int)(((TitleBaseSize + 2) + Padding) * fontScale);
				TitleFontSize2 = (int)(((BaseSize + 1) + Padding) * fontScale);
				CellFontSize = (int)(((BaseSize - 5) + Padding) * fontScale);
			} else {
				SmallFontSize2 = (int)(((BaseSize - 1) + Padding) * fontScale);
				TitleFontSize = (int)(((TitleBaseSize - 1) + Padding) * fontScale);
				TitleFontSize2 = (int)(((BaseSize - 1) + Padding) * fontScale);
				CellFontSize = (int)(((ValueBaseSize - 1) + Padding) * fontScale);
			}

			// tableGrid has four equal columns. Rows 0 and 1 hold the title, row 2 holds the
			// section headings, and row 3 holds the four sub-grids.
			var tableGrid = new Grid();
			tableGrid.Width = width * WidthScale;
			tableGrid.Height = height * HeightScale;

			// Each outer column is 160 * ColumnScale wide, matching the three inner column widths
			// of every sub-grid, which also sum to 160.
			var column = new ColumnDefinition();
			column.Width = new GridLength(160.0 * ColumnScale);
			tableGrid.ColumnDefinitions.Add(column);

			column = new ColumnDefinition();
			column.Width = new GridLength(160.0 * ColumnScale);
			tableGrid.ColumnDefinitions.Add(column);

			column = new ColumnDefinition();
			column.Width = new GridLength(160.0 * ColumnScale);
			tableGrid.ColumnDefinitions.Add(column);

			column = new ColumnDefinition();
			column.Width = new GridLength(160.0 * ColumnScale);
			tableGrid.ColumnDefinitions.Add(column);

			// rowIndex tracks the last row added to tableGrid and ends at 3. Several border
			// placements below are computed from it.
			int rowIndex = -1;
			
			// Row 0 is the first of the two title rows.
			tableGrid.RowDefinitions.Add(new RowDefinition());
			rowIndex++;
			tableGrid.RowDefinitions[rowIndex].Height = new GridLength(18.0 * RowScale);
			/* Rasi,Retro,Combustion,Title Start */
			var titleStack = new StackPanel();
			// This stack panel is not placed into any grid.
			titleStack.Orientation = Orientation.Vertical;
			titleStack.HorizontalAlignment = HorizontalAlignment.Center;
			
			// outerGrid is the single-cell container that takes the page margin and size. It holds
			// the Viewbox, which in turn holds the framed table.
			var outerGrid = new Grid();
			outerGrid.RowDefinitions.Add(new RowDefinition());
			outerGrid.ColumnDefinitions.Add(new ColumnDefinition());

			// The Viewbox scales the whole table to the size of outerGrid.
			var viewbox = new Viewbox();

			// Left and top use the scaled values. Right and bottom use the raw arguments.
			outerGrid.Margin = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
			outerGrid.Width = width * WidthScale;
			outerGrid.Height = height * HeightScale;
			outerGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
			
			Grid.SetRow(viewbox, 0);
			Grid.SetColumn(viewbox, 0);
			viewbox.HorizontalAlignment = HorizontalAlignment.Left;
			// Uniform stretch keeps the table's proportions while it is scaled.
			viewbox.Stretch = Stretch.Uniform;

			// Row 1 is the second title row.
			tableGrid.RowDefinitions.Add(new RowDefinition());
			rowIndex++;
			tableGrid.RowDefinitions[rowIndex].Height = new GridLength(18.0 * RowScale);
			
			// The ChartType test picks an English title or a string meant for the local font.
			text = "Rasi Entry/Retrogression/Combustion";
			if (ChartType != 0 && ChartType != 11) {
				text = "lw;kZfn xzg¨a dk jkf'k Áos'k@mn;&vLr@oØh&ekxhZ";
			}

			// The local-font path puts the title in a Run. The other path sets Text and LatinFont
			// directly on the TextBlock.
			if (ChartType != 0 && ChartType != 11) {
				var titleBlock = new TextBlock();
					titleBlock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
				
					// rowIndex - 1 is 0 here, so with a span of 2 the title covers rows 0 and 1
					// across all four columns.
					Grid.SetRow(titleBlock, rowIndex - 1);
					Grid.SetRowSpan(titleBlock, 2);
					Grid.SetColumn(titleBlock, 0);
					Grid.SetColumnSpan(titleBlock, columnCount);
				
					titleBlock.HorizontalAlignment = HorizontalAlignment.Center;
					titleBlock.VerticalAlignment = VerticalAlignment.Center;
				
				var titleRun = new Run();
					titleRun.FontSize = TitleFontSize;
					titleRun.FontFamily = Fonts.LocalFont;
					titleRun.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
					titleRun.FontWeight = FontWeights.Bold;
					titleRun.Text = text;

				titleBlock.Inlines.Add(titleRun);
				
				tableGrid.Children.Add(titleBlock);
			} else {
				// The same title placement, using LatinFont for charts of type 0 or 11.
				var titleText = new TextBlock();
				titleText.FontSize = TitleFontSize;
				titleText.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
				titleText.FontFamily = Fonts.LatinFont;
				titleText.FontWeight = FontWeights.Bold;

				Grid.SetRow(titleText, rowIndex - 1);
				Grid.SetRowSpan(titleText, 2);
				Grid.SetColumn(titleText, 0);
				Grid.SetColumnSpan(titleText, columnCount);

				titleText.HorizontalAlignment = HorizontalAlignment.Center;
				titleText.VerticalAlignment = VerticalAlignment.Center;
				
				titleText.Text = text;
				
				tableGrid.Children.Add(titleText);
			}
			
			// Row 2 holds the section headings.
			tableGrid.RowDefinitions.Add(new RowDefinition());
			rowIndex++;
			// The literal 2 here is the same row as rowIndex at this point.
			tableGrid.RowDefinitions[2].Height = new GridLength(16.0 * RowScale);
			
			/* Rasi Entry */
			text = "Rasi Entry";
			if (ChartType != 0 && ChartType != 11) {
				text = "jkf'k Áos'k";
			}

			/* Rasi Entry */
			var cell = new Border();
				// Only a bottom border separates the heading row from the sub-grids below.
				cell.BorderThickness = new Thickness(0, 0, 0, 0.5);
				cell.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
				cell.Background = new SolidColorBrush(GlobalState.Palette.HeaderBackColor);
				cell.HorizontalAlignment = HorizontalAlignment.Stretch;

			var cellText = new TextBlock();
				cellText.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);

				cellText.HorizontalAlignment = HorizontalAlignment.Center;
				cellText.VerticalAlignment = VerticalAlignment.Center;
			
			var cellRun = new Run();
				cellRun.FontSize = TitleFontSize2;
				cellRun.FontFamily = Fonts.LocalFont;
				cellRun.FontWeight = FontWeights.Bold;
				
				cellRun.Text = text;

			cellText.Inlines.Add(cellRun);
			
			cell.Child = cellText;
				
			// The sign-entry heading spans columns 0 and 1, because its rows are split over both
			// columns.
			Grid.SetRow(cell, rowIndex);
			Grid.SetColumn(cell, 0);
			Grid.SetColumnSpan(cell, 2);

			tableGrid.Children.Add(cell);

			/* Rise Set */
			text = "Rise-Set";
			if (ChartType != 0 && ChartType != 11) {
				text = "mn;&vLr";
			}
			
			cell = new Border();
			cell.BorderThickness = new Thickness(0, 0, 0, 0.5);
			cell.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
			cell.Background = new SolidColorBrush(GlobalState.Palette.HeaderBackColor);
			cell.HorizontalAlignment = HorizontalAlignment.Stretch;
			
			cellText = new TextBlock();
			cellText.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
			
			cellText.HorizontalAlignment = HorizontalAlignment.Center;
			cellText.VerticalAlignment = VerticalAlignment.Center;

			cellRun = new Run();
			cellRun.FontSize = TitleFontSize2;
			cellRun.FontFamily = Fonts.LocalFont;
			cellRun.FontWeight = FontWeights.Bold;
			
			cellRun.Text = text;
			
			cellText.Inlines.Add(cellRun);
			
			cell.Child = cellText;
			
			// The rise-set heading sits over column 2 alone.
			Grid.SetRow(cell, rowIndex);
			Grid.SetColumn(cell, 2);
			
			tableGrid.Children.Add(cell);

			/* Retro Direct */
			text = "Retro-Direct";
			if (ChartType != 0 && ChartType != 11) {
				text = "oØh&ekxhZ";
			}

			cell = new Border();
			cell.BorderThickness = new Thickness(0, 0, 0, 0.5);
			cell.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
			cell.Background = new SolidColorBrush(GlobalState.Palette.HeaderBackColor);
			cell.HorizontalAlignment = HorizontalAlignment.Stretch;

			cellText = new TextBlock();
			cellText.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
			
			cellText.HorizontalAlignment = HorizontalAlignment.Center;
			cellText.VerticalAlignment = VerticalAlignment.Center;

			cellRun = new Run();
			cellRun.FontSize = TitleFontSize2;
			cellRun.FontFamily = Fonts.LocalFont;
			cellRun.FontWeight = FontWeights.Bold;
			
			cellRun.Text = text;
			
			cellText.Inlines.Add(cellRun);

			cell.Child = cellText;
			
			// The retro-direct heading sits over column 3. The Type 4 rows are drawn under it too,
			// in the same sub-grid.
			Grid.SetRow(cell, rowIndex);
			Grid.SetColumn(cell, 3);
			
			tableGrid.Children.Add(cell);
			
			/* Rasi Entry first column */
			tableGrid.RowDefinitions.Add(new RowDefinition());
			// Row 3 holds the four sub-grids. It keeps the default star height, so it takes the
			// space left after rows 0 to 2.
			rowIndex++;
			// cellRow is reused further down as the row index inside whichever sub-grid is being
			// filled.
			int cellRow = rowIndex;

			// The first sign-entry sub-grid has columns of 50, 70 and 40 (times ColumnScale),
			// holding the sign label, the date and the time of each event.
			var firstColumnGrid = new Grid();
			
			column = new ColumnDefinition();
			column.Width = new GridLength(50.0 * ColumnScale);
			firstColumnGrid.ColumnDefinitions.Add(column);

			column = new ColumnDefinition();
			column.Width = new GridLength(70.0 * ColumnScale);
			firstColumnGrid.ColumnDefinitions.Add(column);

			column = new ColumnDefinition();
			column.Width = new GridLength(40.0 * ColumnScale);
			firstColumnGrid.ColumnDefinitions.Add(column);

			// Rows are added with default star height. Heading rows get a fixed height later as
			// they are filled, and event rows share whatever space is left.
			for (var firstRow = 0; firstRow < firstColumnRows; firstRow++) {
				firstColumnGrid.RowDefinitions.Add(new RowDefinition());
			}

			/* Rasi Entry second column */
			var secondColumnGrid = new Grid();

			// The second sign-entry sub-grid has the same three columns and takes the rows left
			// over once the first grid is full.
			column = new ColumnDefinition();
			column.Width = new GridLength(50.0 * ColumnScale);
			secondColumnGrid.ColumnDefinitions.Add(column);

			column = new ColumnDefinition();
			column.Width = new GridLength(70.0 * ColumnScale);
			secondColumnGrid.ColumnDefinitions.Add(column);

			column = new ColumnDefinition();
			column.Width = new GridLength(40.0 * ColumnScale);
			secondColumnGrid.ColumnDefinitions.Add(column);

			for (var secondRow = 0; secondRow < secondColumnRows; secondRow++) {
				secondColumnGrid.RowDefinitions.Add(new RowDefinition());
			}
			
			/* Rise-Set column */
			var riseSetGrid = new Grid();
			
			// The rise-set sub-grid has columns of 65, 45 and 50, holding date, time and state
			// label.
			column = new ColumnDefinition();
			column.Width = new GridLength(65.0 * ColumnScale);
			riseSetGrid.ColumnDefinitions.Add(column);

			column = new ColumnDefinition();
			column.Width = new GridLength(45.0 * ColumnScale);
			riseSetGrid.ColumnDefinitions.Add(column);

			column = new ColumnDefinition();
			column.Width = new GridLength(50.0 * ColumnScale);
			riseSetGrid.ColumnDefinitions.Add(column);

			for (var riseSetRow = 0; riseSetRow < thirdColumnRows; riseSetRow++) {
				riseSetGrid.RowDefinitions.Add(new RowDefinition());
			}

			/* Retro-Direct column */
			var retroGrid = new Grid();
			
			// The fourth sub-grid holds both the retro-direct rows and the Type 4 rows, with the
			// same three columns as the rise-set grid.
			column = new ColumnDefinition();
			column.Width = new GridLength(65.0 * ColumnScale);
			retroGrid.ColumnDefinitions.Add(column);

			column = new ColumnDefinition();
			column.Width = new GridLength(45.0 * ColumnScale);
			retroGrid.ColumnDefinitions.Add(column);

			column = new ColumnDefinition();
			column.Width = new GridLength(50.0 * ColumnScale);
			retroGrid.ColumnDefinitions.Add(column);

			for (var retroRow = 0; retroRow < fourthColumnRows; retroRow++) {
				retroGrid.RowDefinitions.Add(new RowDefinition());
			}
			
			/* Grid Design End */
			#endregion

			/* Add Planet Entry */
			Grid.SetRow(firstColumnGrid, rowIndex);
			// The sub-grids have their positions set here, but each one becomes part of tableGrid
			// only when its row counter wraps.
			Grid.SetColumn(firstColumnGrid, 0);
			
			Grid.SetRow(secondColumnGrid, rowIndex);
			Grid.SetColumn(secondColumnGrid, 1);
			
			Grid.SetRow(riseSetGrid, rowIndex);
			Grid.SetColumn(riseSetGrid, 2);
			
			Grid.SetRow(retroGrid, rowIndex);
			Grid.SetColumn(retroGrid, 3);
			
			/* Grid Design End */

			int columnIndex = 0;
			
			// Now counts rows inside the current sub-grid. It goes back to 0 each time a grid
			// fills.
			cellRow = 0;
			row = null;
			lastYear = 0;
			// planetNo 0 matches no stored planet number, so the first sign-entry row always
			// starts with a planet heading.
			planetNo = 0;
			
			/* Rasi Entry */
			var selected = entries.Select("Type=1", "SNo ASC");
			// Select with "SNo ASC" returns the Type 1 rows in the order they were added, so each
			// planet's rows form one contiguous run.
			for (var rasiIndex = 0; rasiIndex < selected.Length; rasiIndex++) {
				// A change of planet number draws a heading row. It uses one grid row but no
				// DataTable row, which is what extraRows accounts for.
				if (System.Convert.ToInt32(selected[rasiIndex]["PlanetNo"]) != planetNo) {
					cell = new Border();
					cell.BorderThickness = new Thickness(0, 0.25, 0, 0.25);
					cell.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
					cell.HorizontalAlignment = HorizontalAlignment.Stretch;

					cellText = new TextBlock();
					cellText.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
					cellText.FontWeight = FontWeights.Bold;

					cellText.HorizontalAlignment = HorizontalAlignment.Center;
					cellText.VerticalAlignment = VerticalAlignment.Center;
					
					planetNo = System.Convert.ToByte(selected[rasiIndex]["PlanetNo"]);
					// Planets 8 and 9 replace the PlanetNames entry with segments 0 and 1 of the
					// planet-panchang resource.
					text = PlanetNames[planetNo];

					if (planetNo == 8) {
						text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroPlanetPanchang"), ref LanguageResources)[0];
					} else if (planetNo == 9) {
						text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroPlanetPanchang"), ref LanguageResources)[1];
					}

					cellRun = new Run();
					cellRun.Text = text;
					cellRun.FontFamily = Fonts.LocalFont;
					cellRun.FontSize = SmallFontSize2;

					cellText.Inlines.Add(cellRun);
					cell.Child = cellText;

					Grid.SetColumn(cell, 0);
					Grid.SetRow(cell, cellRow);
					Grid.SetColumnSpan(cell, 3);

					// columnIndex 0 fills the first grid and 1 fills the second. When cellRow
					// reaches the grid's row count, that grid is added to tableGrid and filling
					// moves on. A planet's rows can continue into the next column without a
					// repeated heading.
					if (columnIndex == 0) {
						// Heading rows get a fixed height of 16 * RowScale. Event rows keep the
						// star height.
						firstColumnGrid.RowDefinitions[cellRow].Height = new GridLength(16.0 * RowScale);
						firstColumnGrid.Children.Add(cell);

						cellRow++;
						if (cellRow >= firstColumnRows) {
							cellRow = 0;
							columnIndex++;
							tableGrid.Children.Add(firstColumnGrid);
						}
					} else if (columnIndex == 1) {
						secondColumnGrid.RowDefinitions[cellRow].Height = new GridLength(16.0 * RowScale);
						secondColumnGrid.Children.Add(cell);
						
						cellRow++;
						if (cellRow >= secondColumnRows) {
							cellRow = 0;
							columnIndex++;
							tableGrid.Children.Add(secondColumnGrid);
						}
					}
				}
				// Set again for rows that follow a heading, so the next comparison sees the
				// current planet.
				planetNo = System.Convert.ToByte(selected[rasiIndex]["PlanetNo"]);

				// An empty Rasi marks a year heading row, shown as "(label year)". The brackets
				// use the Latin font, and the label is segment 3 of the report resource.
				if (selected[rasiIndex]["Rasi"].ToString() == "") {
					cell = new Border();
					cell.HorizontalAlignment = HorizontalAlignment.Stretch;

					text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " " + System.Convert.ToInt32(selected[rasiIndex]["Year"]);

					cellText = new TextBlock();
					cellText.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
					cellText.FontWeight = FontWeights.Bold;

					cellText.HorizontalAlignment = HorizontalAlignment.Center;
					cellText.VerticalAlignment = VerticalAlignment.Center;

					cellRun = new Run();
					cellRun.Text = "(";
					cellRun.FontFamily = Fonts.LatinFont;
					cellRun.FontSize = CellFontSize;

					cellText.Inlines.Add(cellRun);

					cellRun = new Run();
					cellRun.Text = text;
					cellRun.FontFamily = Fonts.LocalFont;
					cellRun.FontSize = SmallFontSize2;

					cellText.Inlines.Add(cellRun);

					cellRun = new Run();
					cellRun.Text = ")";
					cellRun.FontFamily = Fonts.LatinFont;
					cellRun.FontSize = CellFontSize;

					cellText.Inlines.Add(cellRun);

					cell.Child = cellText;

					Grid.SetColumn(cell, 0);
					Grid.SetRow(cell, cellRow);
					Grid.SetColumnSpan(cell, 3);

					// The year heading row also gets the fixed height in whichever grid is active.
					if (columnIndex == 0) {
						firstColumnGrid.RowDefinitions[cellRow].Height = new GridLength(16.0 * RowScale);
					} else if (columnIndex == 1) {
						secondColumnGrid.RowDefinitions[cellRow].Height = new GridLength(16.0 * RowScale);
					}

					if (columnIndex == 0) {
						firstColumnGrid.Children.Add(cell);

						cellRow++;
						if (cellRow >= firstColumnRows) {
							cellRow = 0;
							columnIndex++;
							tableGrid.Children.Add(firstColumnGrid);
						}
					} else if (columnIndex == 1) {
						secondColumnGrid.Children.Add(cell);

						cellRow++;
						if (cellRow >= secondColumnRows) {
							cellRow = 0;
							columnIndex++;
							tableGrid.Children.Add(secondColumnGrid);
						}
					}
				} else {
					// An event row fills three cells in the same grid row: sign label in column 0,
					// "DD Mon" date in column 1 and time in column 2. Only the last cell advances
					// cellRow.
					cell = new Border();
					cell.HorizontalAlignment = HorizontalAlignment.Stretch;

					cellText = new TextBlock();
					cellText.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
					cellText.Margin = new Thickness(3, 0, 0, 0);

					cellText.HorizontalAlignment = HorizontalAlignment.Left;
					cellText.VerticalAlignment = VerticalAlignment.Center;

					cellRun = new Run();
					cellRun.Text = selected[rasiIndex]["Rasi"].ToString();
					cellRun.FontFamily = Fonts.LocalFont;
					cellRun.FontSize = SmallFontSize2;

					cellText.Inlines.Add(cellRun);
					cell.Child = cellText;

					Grid.SetColumn(cell, 0);
					Grid.SetRow(cell, cellRow);

					if (columnIndex == 0) {
						firstColumnGrid.Children.Add(cell);
					} else if (columnIndex == 1) {
						secondColumnGrid.Children.Add(cell);
					}

					cell = new Border();
					cell.HorizontalAlignment = HorizontalAlignment.Stretch;

					// An empty Time marks a placeholder row with no event. Its date cell shows two
					// Separator strings and its time cell shows "---". Otherwise MonthNo - 1
					// indexes MonthNames, so month 3 gives MonthNames[2].
					if (selected[rasiIndex]["Time"].ToString() != "") {
						text = string.Format("{0:D2}", System.Convert.ToInt32(selected[rasiIndex]["Date"])) + " " + MonthNames[System.Convert.ToInt32(selected[rasiIndex]["MonthNo"]) - 1];
					} else {
						text = Separator + Separator;
					}

					cellText = new TextBlock();
					cellText.FontSize = SmallFontSize2;
					cellText.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
					cellText.FontFamily = Fonts.LocalFont;

					cellText.Margin = new Thickness(2, 0, 0, 0);

					cellText.HorizontalAlignment = HorizontalAlignment.Left;
					cellText.VerticalAlignment = VerticalAlignment.Center;

					cellText.Text = text;
					
					cell.Child = cellText;

					Grid.SetColumn(cell, 1);
					Grid.SetRow(cell, cellRow);

					if (columnIndex == 0) {
						firstColumnGrid.Children.Add(cell);
					} else if (columnIndex == 1) {
						secondColumnGrid.Children.Add(cell);
					}

					cell = new Border();
					cell.HorizontalAlignment = HorizontalAlignment.Stretch;

					if (selected[rasiIndex]["Time"].ToString() != "") {
						text = selected[rasiIndex]["Time"].ToString();
					} else {
						text = "---";
					}

					cellText = new TextBlock();
					cellText.FontSize = CellFontSize;
					cellText.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
					cellText.FontFamily = Fonts.LatinFont;

					cellText.HorizontalAlignment = HorizontalAlignment.Right;
					cellText.Margin = new Thickness(0, 0, 4, 0);
					cellText.VerticalAlignment = VerticalAlignment.Center;

					cellText.Text = text;
					
					cell.Child = cellText;

					Grid.SetColumn(cell, 2);
					Grid.SetRow(cell, cellRow);

					// Advancing cellRow after the third cell keeps all three cells of the event on
					// one row.
					if (columnIndex == 0) {
						firstColumnGrid.Children.Add(cell);

						cellRow++;
						if (cellRow >= firstColumnRows) {
							cellRow = 0;
							columnIndex++;
							tableGrid.Children.Add(firstColumnGrid);
						}
					} else if (columnIndex == 1) {
						secondColumnGrid.Children.Add(cell);

						cellRow++;
						if (cellRow >= secondColumnRows) {
							cellRow = 0;
							columnIndex++;
							tableGrid.Children.Add(secondColumnGrid);
						}
					}
				}
			}

			/* Rise-Set Entry */
			selected = entries.Select("Type=2", "SNo ASC");
			// Rise-set rows are all drawn into the third grid. planetNo still holds the last
			// sign-entry planet here, 9, so planet 3 gets a heading.
			for (var riseSetIndex = 0; riseSetIndex < selected.Length; riseSetIndex++) {
				// Headings here use PlanetNames directly, because planets 8 and 9 do not occur in
				// this section.
				if (System.Convert.ToInt32(selected[riseSetIndex]["PlanetNo"]) != planetNo) {
					cell = new Border();
					cell.BorderThickness = new Thickness(0, 0.25, 0, 0.25);
					cell.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
					cell.HorizontalAlignment = HorizontalAlignment.Stretch;

					cellText = new TextBlock();
					cellText.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
					cellText.FontWeight = FontWeights.Bold;

					cellText.HorizontalAlignment = HorizontalAlignment.Center;
					cellText.VerticalAlignment = VerticalAlignment.Center;
					
					planetNo = System.Convert.ToByte(selected[riseSetIndex]["PlanetNo"]);
					text = PlanetNames[planetNo];

					cellRun = new Run();
					cellRun.Text = text;
					cellRun.FontFamily = Fonts.LocalFont;
					cellRun.FontSize = SmallFontSize2;

					cellText.Inlines.Add(cellRun);
					cell.Child = cellText;

					Grid.SetColumn(cell, 0);
					Grid.SetRow(cell, cellRow);
					Grid.SetColumnSpan(cell, 3);

					// Headings take a fixed height. The grid joins tableGrid only once cellRow
					// reaches thirdColumnRows.
					riseSetGrid.RowDefinitions[cellRow].Height = new GridLength(16.0 * RowScale);
					riseSetGrid.Children.Add(cell);

					cellRow++;
					if (cellRow >= thirdColumnRows) {
						cellRow = 0;
						// columnIndex keeps counting here, but only the sign-entry loop uses it to
						// choose a grid.
						columnIndex++;
						tableGrid.Children.Add(riseSetGrid);
					}
				}

				planetNo = System.Convert.ToByte(selected[riseSetIndex]["PlanetNo"]);
				// Year heading rows are drawn the same way as in the sign-entry section.
				if (selected[riseSetIndex]["Rasi"].ToString() == "") {
					cell = new Border();
					cell.HorizontalAlignment = HorizontalAlignment.Stretch;
					text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " " + System.Convert.ToInt32(selected[riseSetIndex]["Year"]);

					cellText = new TextBlock();
					cellText.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
					cellText.FontWeight = FontWeights.Bold;

					cellText.HorizontalAlignment = HorizontalAlignment.Center;
					cellText.VerticalAlignment = VerticalAlignment.Center;

					cellRun = new Run();
					cellRun.Text = "(";
					cellRun.FontFamily = Fonts.LatinFont;
					cellRun.FontSize = CellFontSize;
					cellText.Inlines.Add(cellRun);

					cellRun = new Run();
					cellRun.Text = text;
					cellRun.FontFamily = Fonts.LocalFont;
					cellRun.FontSize = SmallFontSize2;
					cellText.Inlines.Add(cellRun);

					cellRun = new Run();
					cellRun.Text = ")";
					cellRun.FontFamily = Fonts.LatinFont;
					cellRun.FontSize = CellFontSize;
					cellText.Inlines.Add(cellRun);

					cell.Child = cellText;

					Grid.SetColumn(cell, 0);
					Grid.SetRow(cell, cellRow);
					Grid.SetColumnSpan(cell, 3);

					riseSetGrid.RowDefinitions[cellRow].Height = new GridLength(16.0 * RowScale);
					riseSetGrid.Children.Add(cell);

					cellRow++;
					if (cellRow >= thirdColumnRows) {
						cellRow = 0;
						columnIndex++;
						tableGrid.Children.Add(riseSetGrid);
					}
				} else {
					// MonthNo 0 marks the placeholder row of a planet with no rise-set events. All
					// three cells show two Separator strings, and the stored label is not shown.
					if (System.Convert.ToInt32(selected[riseSetIndex]["MonthNo"]) == 0) {
						cell = new Border();
						cell.HorizontalAlignment = HorizontalAlignment.Stretch;

						cellText = new TextBlock();
						cellText.FontSize = SmallFontSize2;
						cellText.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
						cellText.FontFamily = Fonts.LocalFont;

						cellText.HorizontalAlignment = HorizontalAlignment.Center;
						cellText.VerticalAlignment = VerticalAlignment.Center;

						cellText.Text = Separator + Separator;

						cell.Child = cellText;

						Grid.SetColumn(cell, 0);
						Grid.SetRow(cell, cellRow);

						riseSetGrid.Children.Add(cell);

						cell = new Border();
						cell.HorizontalAlignment = HorizontalAlignment.Stretch;

						cellText = new TextBlock();
						cellText.FontSize = SmallFontSize2;
						cellText.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
						cellText.FontFamily = Fonts.LocalFont;

						cellText.HorizontalAlignment = HorizontalAlignment.Center;
						cellText.VerticalAlignment = VerticalAlignment.Center;

						cellText.Text = Separator + Separator;

						cell.Child = cellText;

						Grid.SetColumn(cell, 1);
						Grid.SetRow(cell, cellRow);

						riseSetGrid.Children.Add(cell);

						cell = new Border();
						cell.HorizontalAlignment = HorizontalAlignment.Stretch;

						cellText = new TextBlock();
						cellText.FontSize = SmallFontSize2;
						cellText.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
						cellText.FontFamily = Fonts.LocalFont;

						cellText.HorizontalAlignment = HorizontalAlignment.Center;
						cellText.VerticalAlignment = VerticalAlignment.Center;

						cellText.Text = Separator + Separator;

						cell.Child = cellText;

						Grid.SetColumn(cell, 2);
						Grid.SetRow(cell, cellRow);

						riseSetGrid.Children.Add(cell);
					} else {
						// Event rows place the date in column 0, the time in column 1 and the
						// rise-set label, with any retro mark, right-aligned in column 2.
						cell = new Border();
						cell.HorizontalAlignment = HorizontalAlignment.Stretch;

						cellText = new TextBlock();
						cellText.FontSize = SmallFontSize2;
						cellText.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
						cellText.FontFamily = Fonts.LocalFont;
						cellText.Margin = new Thickness(3, 0, 0, 0);

						cellText.HorizontalAlignment = HorizontalAlignment.Left;
						cellText.VerticalAlignment = VerticalAlignment.Center;

						cellText.Text = string.Format("{0:D2}", System.Convert.ToInt32(selected[riseSetIndex]["Date"])) + " " + MonthNames[System.Convert.ToInt32(selected[riseSetIndex]["MonthNo"]) - 1];
						cell.Child = cellText;

						Grid.SetColumn(cell, 0);
						Grid.SetRow(cell, cellRow);

						riseSetGrid.Children.Add(cell);

						cell = new Border();
						cell.HorizontalAlignment = HorizontalAlignment.Stretch;

						cellText = new TextBlock();
						cellText.FontSize = CellFontSize;
						cellText.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
						cellText.FontFamily = Fonts.LatinFont;

						cellText.HorizontalAlignment = HorizontalAlignment.Center;
						cellText.VerticalAlignment = VerticalAlignment.Center;

						cellText.Text = selected[riseSetIndex]["Time"].ToString();
						
						cell.Child = cellText;

						Grid.SetColumn(cell, 1);
						Grid.SetRow(cell, cellRow);

						riseSetGrid.Children.Add(cell);

						cell = new Border();
						cell.HorizontalAlignment = HorizontalAlignment.Stretch;

						cellText = new TextBlock();
						cellText.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
						cellText.Margin = new Thickness(0, 0, 4, 0);

						cellText.HorizontalAlignment = HorizontalAlignment.Right;
						cellText.VerticalAlignment = VerticalAlignment.Center;

						cellRun = new Run();
						cellRun.Text = selected[riseSetIndex]["Rasi"].ToString();
						cellRun.FontFamily = Fonts.LocalFont;
						cellRun.FontSize = SmallFontSize2;

						cellText.Inlines.Add(cellRun);
						cell.Child = cellText;

						Grid.SetColumn(cell, 2);
						Grid.SetRow(cell, cellRow);

						riseSetGrid.Children.Add(cell);
					}

					// Shared by both kinds of non-heading row, so each of them takes exactly one
					// grid row.
					cellRow++;
					if (cellRow >= thirdColumnRows) {
						cellRow = 0;
						columnIndex++;
						tableGrid.Children.Add(riseSetGrid);
					}
				}
			}

			/* Retro-Direct Entry */
			selected = entries.Select("Type=3", "SNo ASC");
			// Retro-direct rows fill the fourth grid. planetNo carries over as 7 from the rise-set
			// loop, and the first retro planet is 3, so a heading is drawn.
			for (var retroEntryIndex = 0; retroEntryIndex < selected.Length; retroEntryIndex++) {
				if (System.Convert.ToInt32(selected[retroEntryIndex]["PlanetNo"]) != planetNo) {
					cell = new Border();
					cell.BorderThickness = new Thickness(0, 0.25, 0, 0.25);
					cell.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
					cell.HorizontalAlignment = HorizontalAlignment.Stretch;

					cellText = new TextBlock();
					cellText.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
					cellText.FontWeight = FontWeights.Bold;

					cellText.HorizontalAlignment = HorizontalAlignment.Center;
					cellText.VerticalAlignment = VerticalAlignment.Center;
					
					planetNo = System.Convert.ToByte(selected[retroEntryIndex]["PlanetNo"]);
					text = PlanetNames[planetNo];

					cellRun = new Run();
					cellRun.Text = text;
					cellRun.FontFamily = Fonts.LocalFont;
					cellRun.FontSize = SmallFontSize2;

					cellText.Inlines.Add(cellRun);
					cell.Child = cellText;

					Grid.SetColumn(cell, 0);
					Grid.SetRow(cell, cellRow);
					Grid.SetColumnSpan(cell, 3);

					retroGrid.RowDefinitions[cellRow].Height = new GridLength(16.0 * RowScale);
					retroGrid.Children.Add(cell);

					cellRow++;
					if (cellRow >= fourthColumnRows) {
						cellRow = 0;
						columnIndex++;
						tableGrid.Children.Add(retroGrid);
					}
				}
				
				// Same row handling as the rise-set section, with the retro-direct label in column
				// 2.
				planetNo = System.Convert.ToByte(selected[retroEntryIndex]["PlanetNo"]);

				if (selected[retroEntryIndex]["Rasi"].ToString() == "") {
					cell = new Border();
					cell.HorizontalAlignment = HorizontalAlignment.Stretch;

					text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " " + System.Convert.ToInt32(selected[retroEntryIndex]["Year"]);

					cellText = new TextBlock();
					cellText.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
					cellText.FontWeight = FontWeights.Bold;

					cellText.HorizontalAlignment = HorizontalAlignment.Center;
					cellText.VerticalAlignment = VerticalAlignment.Center;

					cellRun = new Run();
					cellRun.Text = "(";
					cellRun.FontFamily = Fonts.LatinFont;
					cellRun.FontSize = CellFontSize;
					cellText.Inlines.Add(cellRun);

					cellRun = new Run();
					cellRun.Text = text;
					cellRun.FontFamily = Fonts.LocalFont;
					cellRun.FontSize = SmallFontSize2;
					cellText.Inlines.Add(cellRun);

					cellRun = new Run();
					cellRun.Text = ")";
					cellRun.FontFamily = Fonts.LatinFont;
					cellRun.FontSize = CellFontSize;
					cellText.Inlines.Add(cellRun);

					cell.Child = cellText;

					Grid.SetColumn(cell, 0);
					Grid.SetRow(cell, cellRow);
					Grid.SetColumnSpan(cell, 3);

					retroGrid.RowDefinitions[cellRow].Height = new GridLength(16.0 * RowScale);
					retroGrid.Children.Add(cell);

					cellRow++;
					if (cellRow >= fourthColumnRows) {
						cellRow = 0;
						columnIndex++;
						tableGrid.Children.Add(retroGrid);
					}
				} else {
					// MonthNo 0 is the placeholder of a planet with no retro-direct events and
					// shows three separator cells.
					if (System.Convert.ToInt32(selected[retroEntryIndex]["MonthNo"]) == 0) {
						cell = new Border();
						cell.HorizontalAlignment = HorizontalAlignment.Stretch;

						cellText = new TextBlock();
						cellText.FontSize = SmallFontSize2;
						cellText.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
						cellText.FontFamily = Fonts.LocalFont;

						cellText.HorizontalAlignment = HorizontalAlignment.Center;
						cellText.VerticalAlignment = VerticalAlignment.Center;

						cellText.Text = Separator + Separator;

						cell.Child = cellText;

						Grid.SetColumn(cell, 0);
						Grid.SetRow(cell, cellRow);

						retroGrid.Children.Add(cell);

						cell = new Border();
						cell.HorizontalAlignment = HorizontalAlignment.Stretch;

						cellText = new TextBlock();
						cellText.FontSize = SmallFontSize2;
						cellText.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
						cellText.FontFamily = Fonts.LocalFont;

						cellText.HorizontalAlignment = HorizontalAlignment.Center;
						cellText.VerticalAlignment = VerticalAlignment.Center;

						cellText.Text = Separator + Separator;

						cell.Child = cellText;

						Grid.SetColumn(cell, 1);
						Grid.SetRow(cell, cellRow);

						retroGrid.Children.Add(cell);

						cell = new Border();
						cell.HorizontalAlignment = HorizontalAlignment.Stretch;

						cellText = new TextBlock();
						cellText.FontSize = SmallFontSize2;
						cellText.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
						cellText.FontFamily = Fonts.LocalFont;

						cellText.HorizontalAlignment = HorizontalAlignment.Center;
						cellText.VerticalAlignment = VerticalAlignment.Center;

						cellText.Text = Separator + Separator;

						cell.Child = cellText;

						Grid.SetColumn(cell, 2);
						Grid.SetRow(cell, cellRow);

						retroGrid.Children.Add(cell);
					} else {
						cell = new Border();
						cell.HorizontalAlignment = HorizontalAlignment.Stretch;

						cellText = new TextBlock();
						cellText.FontSize = SmallFontSize2;
						cellText.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
						cellText.FontFamily = Fonts.LocalFont;
						cellText.Margin = new Thickness(3, 0, 0, 0);

						cellText.HorizontalAlignment = HorizontalAlignment.Left;
						cellText.VerticalAlignment = VerticalAlignment.Center;

						cellText.Text = string.Format("{0:D2}", System.Convert.ToInt32(selected[retroEntryIndex]["Date"])) + " " + MonthNames[System.Convert.ToInt32(selected[retroEntryIndex]["MonthNo"]) - 1];
						cell.Child = cellText;

						Grid.SetColumn(cell, 0);
						Grid.SetRow(cell, cellRow);

						retroGrid.Children.Add(cell);

						cell = new Border();
						cell.HorizontalAlignment = HorizontalAlignment.Stretch;

						cellText = new TextBlock();
						cellText.FontSize = CellFontSize;
						cellText.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
						cellText.FontFamily = Fonts.LatinFont;

						cellText.HorizontalAlignment = HorizontalAlignment.Center;
						cellText.VerticalAlignment = VerticalAlignment.Center;

						cellText.Text = selected[retroEntryIndex]["Time"].ToString();
						
						cell.Child = cellText;

						Grid.SetColumn(cell, 1);
						Grid.SetRow(cell, cellRow);

						retroGrid.Children.Add(cell);

						cell = new Border();
						cell.HorizontalAlignment = HorizontalAlignment.Stretch;

						cellText = new TextBlock();
						cellText.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
						cellText.Margin = new Thickness(0, 0, 4, 0);

						cellText.HorizontalAlignment = HorizontalAlignment.Right;
						cellText.VerticalAlignment = VerticalAlignment.Center;

						cellRun = new Run();
						cellRun.Text = selected[retroEntryIndex]["Rasi"].ToString();
						cellRun.FontFamily = Fonts.LocalFont;
						cellRun.FontSize = SmallFontSize2;

						cellText.Inlines.Add(cellRun);
						cell.Child = cellText;

						Grid.SetColumn(cell, 2);
						Grid.SetRow(cell, cellRow);

						retroGrid.Children.Add(cell);
					}

					// cellRow keeps counting within the fourth grid, so the Type 4 rows below
					// continue where these rows stop.
					cellRow++;
					if (cellRow >= fourthColumnRows) {
						cellRow = 0;
						columnIndex++;
						tableGrid.Children.Add(retroGrid);
					}
				}
			}
			
			// Reset because the Type 4 rows also use planet number 1. Without it, a carried-over
			// value could skip the section heading.
			planetNo = 0;
			
			selected = entries.Select("Type=4", "SNo ASC");
			/* Sayan Sankranti Entry */
			for (var sankrantiEntryIndex = 0; sankrantiEntryIndex < selected.Length; sankrantiEntryIndex++) {
				// This heading uses the header background, a thicker border and a height of 18 *
				// RowScale, and shows a section title in place of a planet name.
				if (System.Convert.ToInt32(selected[sankrantiEntryIndex]["PlanetNo"]) != planetNo) {
					cell = new Border();
					cell.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
					cell.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
					cell.Background = new SolidColorBrush(GlobalState.Palette.HeaderBackColor);
					cell.HorizontalAlignment = HorizontalAlignment.Stretch;

					cellText = new TextBlock();
					cellText.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
					cellText.FontWeight = FontWeights.Bold;

					cellText.HorizontalAlignment = HorizontalAlignment.Center;
					cellText.VerticalAlignment = VerticalAlignment.Center;
					
					planetNo = System.Convert.ToByte(selected[sankrantiEntryIndex]["PlanetNo"]);
					// The ChartType test picks an English or a local-font section title.
					text = "Sayan Sankranti";
					if (ChartType != 0 && ChartType != 11) {
						text = "lk;u laØkafr";
					}

					cellRun = new Run();
					cellRun.Text = text;
					cellRun.FontFamily = Fonts.LocalFont;
					cellRun.FontSize = TitleFontSize2;

					cellText.Inlines.Add(cellRun);
					cell.Child = cellText;

					Grid.SetColumn(cell, 0);
					Grid.SetRow(cell, cellRow);
					Grid.SetColumnSpan(cell, 3);

					// This row height is larger than the 16 * RowScale used by planet headings,
					// which is the only way it differs from them in space.
					retroGrid.RowDefinitions[cellRow].Height = new GridLength(18.0 * RowScale);
					retroGrid.Children.Add(cell);

					cellRow++;
					if (cellRow >= fourthColumnRows) {
						cellRow = 0;
						columnIndex++;
						tableGrid.Children.Add(retroGrid);
					}
				}

				planetNo = System.Convert.ToByte(selected[sankrantiEntryIndex]["PlanetNo"]);

				// Year heading rows again show "(label year)" in the fourth grid.
				if (selected[sankrantiEntryIndex]["Rasi"].ToString() == "") {
					cell = new Border();
					cell.HorizontalAlignment = HorizontalAlignment.Stretch;

					text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " " + System.Convert.ToInt32(selected[sankrantiEntryIndex]["Year"]);

					cellText = new TextBlock();
					cellText.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
					cellText.FontWeight = FontWeights.Bold;

					cellText.HorizontalAlignment = HorizontalAlignment.Center;
					cellText.VerticalAlignment = VerticalAlignment.Center;

					cellRun = new Run();
					cellRun.Text = "(";
					cellRun.FontFamily = Fonts.LatinFont;
					cellRun.FontSize = CellFontSize;
					cellText.Inlines.Add(cellRun);
					
					cellRun = new Run();
					cellRun.Text = text;
					cellRun.FontFamily = Fonts.LocalFont;
					cellRun.FontSize = SmallFontSize2;
					cellText.Inlines.Add(cellRun);

					cellRun = new Run();
					cellRun.Text = ")";
					cellRun.FontFamily = Fonts.LatinFont;
					cellRun.FontSize = CellFontSize;
					cellText.Inlines.Add(cellRun);

					cell.Child = cellText;

					Grid.SetColumn(cell, 0);
					Grid.SetRow(cell, cellRow);
					Grid.SetColumnSpan(cell, 3);

					retroGrid.RowDefinitions[cellRow].Height = new GridLength(16.0 * RowScale);
					retroGrid.Children.Add(cell);

					cellRow++;
					if (cellRow >= fourthColumnRows) {
						cellRow = 0;
						columnIndex++;
						tableGrid.Children.Add(retroGrid);
					}
				} else {
					// Type 4 event rows place the sign label right-aligned in column 2, the date
					// in column 0 and the time in column 1. Placeholder rows get separators and
					// "---" as in the sign-entry section.
					cell = new Border();
					cell.HorizontalAlignment = HorizontalAlignment.Stretch;

					cellText = new TextBlock();
					cellText.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
					cellText.Margin = new Thickness(0, 0, 3, 0);

					cellText.HorizontalAlignment = HorizontalAlignment.Right;
					cellText.VerticalAlignment = VerticalAlignment.Center;

					cellRun = new Run();
					cellRun.Text = selected[sankrantiEntryIndex]["Rasi"].ToString();
					cellRun.FontFamily = Fonts.LocalFont;
					cellRun.FontSize = SmallFontSize2;

					cellText.Inlines.Add(cellRun);
					cell.Child = cellText;

					Grid.SetColumn(cell, 2);
					Grid.SetRow(cell, cellRow);
					retroGrid.Children.Add(cell);

					cell = new Border();
					cell.HorizontalAlignment = HorizontalAlignment.Stretch;

					if (selected[sankrantiEntryIndex]["Time"].ToString() != "") {
						text = string.Format("{0:D2}", System.Convert.ToInt32(selected[sankrantiEntryIndex]["Date"])) + " " + MonthNames[System.Convert.ToInt32(selected[sankrantiEntryIndex]["MonthNo"]) - 1];
					} else {
						text = Separator + Separator;
					}

					cellText = new TextBlock();
					cellText.FontSize = SmallFontSize2;
					cellText.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
					cellText.FontFamily = Fonts.LocalFont;

					cellText.Margin = new Thickness(2, 0, 0, 0);

					cellText.HorizontalAlignment = HorizontalAlignment.Left;
					cellText.VerticalAlignment = VerticalAlignment.Center;

					cellText.Text = text;
					
					cell.Child = cellText;

					Grid.SetColumn(cell, 0);
					Grid.SetRow(cell, cellRow);

					retroGrid.Children.Add(cell);

					cell = new Border();
					cell.HorizontalAlignment = HorizontalAlignment.Stretch;

					if (selected[sankrantiEntryIndex]["Time"].ToString() != "") {
						text = selected[sankrantiEntryIndex]["Time"].ToString();
					} else {
						text = "---";
					}

					cellText = new TextBlock();
					cellText.FontSize = CellFontSize;
					cellText.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
					cellText.FontFamily = Fonts.LatinFont;

					cellText.HorizontalAlignment = HorizontalAlignment.Right;
					cellText.Margin = new Thickness(0, 0, 4, 0);
					cellText.VerticalAlignment = VerticalAlignment.Center;

					cellText.Text = text;
					
					cell.Child = cellText;

					Grid.SetColumn(cell, 1);
					Grid.SetRow(cell, cellRow);

					retroGrid.Children.Add(cell);

					// The last increment that can wrap the fourth grid. The grid is added to
					// tableGrid only if its rows reach fourthColumnRows exactly.
					cellRow++;
					if (cellRow >= fourthColumnRows) {
						cellRow = 0;
						columnIndex++;
						tableGrid.Children.Add(retroGrid);
					}
				}
			}

			var edge = new Border();
			edge = new Border();
			// Draws a top border along row 2, the heading row, across all four columns.
			edge.BorderThickness = new Thickness(0, 1, 0, 0);
			edge.CornerRadius = new CornerRadius(BorderRadius);
			edge.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
			edge.HorizontalAlignment = HorizontalAlignment.Stretch;
			edge.VerticalAlignment = VerticalAlignment.Top;
			
			Grid.SetRow(edge, 2);
			Grid.SetColumn(edge, 0);
			Grid.SetColumnSpan(edge, columnCount);

			tableGrid.Children.Add(edge);

			edge = new Border();
			edge.BorderThickness = new Thickness(0, 0, 0, 1);
			edge.CornerRadius = new CornerRadius(BorderRadius);
			edge.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
			edge.HorizontalAlignment = HorizontalAlignment.Stretch;
			edge.VerticalAlignment = VerticalAlignment.Bottom;

			// rowIndex - 1 is 2, so this bottom border sits under the heading row.
			Grid.SetRow(edge, rowIndex - 1);
			Grid.SetColumn(edge, 0);
			Grid.SetColumnSpan(edge, columnCount);

			tableGrid.Children.Add(edge);

			// Vertical lines on the right side of columns 1, 2 and 3. They start at row 2 and span
			// rowIndex - 1, which is two rows.
			var dividerColumns = new int[] { 1, 2, 3 };
			for (var dividerIndex = 0; dividerIndex < dividerColumns.Length; dividerIndex++) {
				edge = new Border();
				edge.BorderThickness = new Thickness(1, 0, 0, 0);
				edge.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
				edge.HorizontalAlignment = HorizontalAlignment.Right;
				edge.VerticalAlignment = VerticalAlignment.Stretch;

				Grid.SetRow(edge, 2);
				Grid.SetColumn(edge, dividerColumns[dividerIndex]);
				Grid.SetRowSpan(edge, rowIndex - 1);

				tableGrid.Children.Add(edge);
			}

			// Column 0 gets its right divider only from row 3 down, because the sign-entry heading
			// spans columns 0 and 1 in row 2.
			edge = new Border();
			edge.BorderThickness = new Thickness(1, 0, 0, 0);
			edge.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
			edge.HorizontalAlignment = HorizontalAlignment.Right;
			edge.VerticalAlignment = VerticalAlignment.Stretch;

			Grid.SetRow(edge, 3);
			Grid.SetColumn(edge, 0);
			Grid.SetRowSpan(edge, rowIndex);

			tableGrid.Children.Add(edge);
			/* border for multiple chart */
			if (!BordersEnabled) {
				// Without the outer frame, the table edges are drawn as separate borders on the
				// right, the left and the bottom.
				edge = new Border();
				edge.BorderThickness = new Thickness(1, 0, 0, 0);
				edge.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
				edge.HorizontalAlignment = HorizontalAlignment.Right;
				edge.VerticalAlignment = VerticalAlignment.Stretch;

				Grid.SetRow(edge, 2);
				// Column 5 is past the four defined columns. A WPF Grid clamps it to the last
				// column, and with right alignment this draws the table's right edge.
				Grid.SetColumn(edge, 5);
				Grid.SetRowSpan(edge, rowIndex + 1);

				tableGrid.Children.Add(edge);

				edge = new Border();
				edge.BorderThickness = new Thickness(1, 0, 0, 0);
				edge.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
				edge.HorizontalAlignment = HorizontalAlignment.Left;
				edge.VerticalAlignment = VerticalAlignment.Stretch;

				Grid.SetRow(edge, 2);
				Grid.SetColumn(edge, 0);
				Grid.SetRowSpan(edge, rowIndex + 1);

				tableGrid.Children.Add(edge);

				edge = new Border();
				edge.BorderThickness = new Thickness(0, 0, 0, 1);
				edge.CornerRadius = new CornerRadius(BorderRadius);
				edge.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
				edge.HorizontalAlignment = HorizontalAlignment.Stretch;
				edge.VerticalAlignment = VerticalAlignment.Bottom;

				// The bottom edge goes under row rowIndex, the row holding the sub-grids.
				Grid.SetRow(edge, rowIndex);
				Grid.SetColumn(edge, 0);
				Grid.SetColumnSpan(edge, columnCount);

				tableGrid.Children.Add(edge);
			}
			/* border end */

			var frame = new Border();
			// With BordersEnabled, a rounded frame of 1 on every side wraps the table, and the
			// separate edge borders above are skipped.
			if (BordersEnabled) {
				frame.BorderThickness = new Thickness(1, 1, 1, 1);
				frame.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
				frame.CornerRadius = new CornerRadius(BorderRadius);
			}
			frame.Child = tableGrid;

			// The frame goes into the Viewbox, so the borders are scaled together with the table.
			viewbox.Child = frame;

			outerGrid.Children.Add(viewbox);

			// The table is drawn only once outerGrid is added to Page. Everything built above
			// exists only in memory until then.
			Page.Children.Add(outerGrid);

			// ActiveSet is cleared once this page section has been added.
			GlobalFunction.ActiveSet = null;

			/* Rasi,Retro,Combustion,Title End */
		}
	}
}
