/*
 * Builds the printable report text and the title bar for several kinds of reading: Manglik, Kaal
 * Sarp, Navamsa, planet in house, transit (Gochar) and maha dasa. The DallaRa.Prediction readers
 * leave their output in the shared static DallaRa.GlobalFunction.gPredictionText, so each Show
 * method reads that field straight after a call, strips trailing CRLF pairs, and appends the
 * result to ReportText with explicit blank lines or wrapping helpers. Because the next reader call
 * overwrites the field, the read has to come before that call. Gochar and dasa text also pass
 * through template expansion: ApplyPlaceholders fills planet, house, sign and date tags, and
 * ExpandDasaBlock resolves date tags and age and sex conditionals. The Show methods then style
 * theTitle from a ThemePalette and take ImageSource from it.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace Horoscope {

	/// <summary>
	/// Interaction logic for LeoPrintingEditingForm.xaml
	/// </summary>
	public sealed partial class LeoPrintingEditingForm : Window {
		/// <summary>
		/// Appends reading 10, and reading 11 as a centered shloka, but only when reading 10 is not
		/// empty. It then appends reading 4, a starred separator and reading 5 (item 1), and titles
		/// the page from the "Manglik_Vichar" header row 0.
		/// </summary>
		private void ShowManglik() {
			var prediction = new DallaRa.Prediction();
			prediction.GetReading(10, 0, lxtLanguageCode);
			// Strips whole "\r\n" pairs from the end, so "abc\r\n\r\n" becomes "abc"; a lone
			// trailing "\n" stays. Spacing between blocks then comes only from the "\r\n\r\n"
			// added explicitly.
			while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n")) {
				DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
			}

			// An empty reading 10 also suppresses reading 11, so neither block nor its blank lines
			// is added.
			if (DallaRa.GlobalFunction.gPredictionText != "") {
				ReportText = ReportText + DallaRa.GlobalFunction.gPredictionText + "\r\n\r\n";
				prediction.GetReading(11, 0, lxtLanguageCode);
				while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n")) {
					DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
				}
				ReportText = ReportText + WrapCenteredShloka(DallaRa.GlobalFunction.gPredictionText) + "\r\n\r\n";
			}

			prediction.GetReading(4, 0, lxtLanguageCode);
			while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n")) {
				DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
			}

			ThemePalette theme = GlobalState.LoadFontSchemeWithCount();
			ReportText = ReportText + DallaRa.GlobalFunction.gPredictionText + "\r\n\r\n";
			var separator = "***********************************";
			// The separator goes through WrapSpecial and is followed by a blank line before
			// reading 5.
			ReportText += WrapSpecial(separator);
			ReportText += "\r\n\r\n";

			prediction.GetReading(5, 1, lxtLanguageCode);
			while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n")) {
				DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
			}
			// Reading 5 is the last block, so no trailing break is added after it.
			ReportText += DallaRa.GlobalFunction.gPredictionText;

			var header = DallaRa.GlobalFunction.GetTable_Header("Manglik_Vichar", lxtLanguageCode, 0);
			theme = GlobalState.LoadFontSchemeWithCount();

			theTitle.Text = header;
			theTitle.Foreground = new SolidColorBrush(theme.ThemeColor03);
			theTitle.FontFamily = theme.TextFamily08;
			theTitle.FontWeight = FontWeights.Bold;
			ImageSource = theme.TextFamily11.Source;
		}

		/// <summary>
		/// Appends Kaal Sarp section 3 as a centered shloka, skipped when empty, then section 0 as
		/// the body. The title comes from the "KaalSarp" header row 0.
		/// </summary>
		private void ShowKaalSarp() {
			var prediction = new DallaRa.Prediction();
			prediction.GetReadingKaalSarp(lxtLanguageCode, false, 3);
			while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n")) {
				DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
			}

			if (DallaRa.GlobalFunction.gPredictionText != "") {
				ReportText = ReportText + WrapCenteredShloka(DallaRa.GlobalFunction.gPredictionText) + "\r\n\r\n";
			}

			prediction.GetReadingKaalSarp(lxtLanguageCode, false, 0);
			while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n")) {
				DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
			}

			ThemePalette theme = GlobalState.LoadFontSchemeWithCount();
			ReportText += DallaRa.GlobalFunction.gPredictionText;

			var header = DallaRa.GlobalFunction.GetTable_Header("KaalSarp", lxtLanguageCode, 0);

			theTitle.Text = header;
			theTitle.Foreground = new SolidColorBrush(theme.ThemeColor03);
			theTitle.FontFamily = theme.TextFamily08;
			theTitle.FontWeight = FontWeights.Bold;
			ImageSource = theme.TextFamily11.Source;
		}

		/// <summary>
		/// Appends the single Navamsa reading (item 0) and titles the page from the
		/// "Navamsa_Reading" header row 0.
		/// </summary>
		private void ShowNavamsa() {
			var prediction = new DallaRa.Prediction();
			prediction.GetReading(1, 0, lxtLanguageCode);
			while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n")) {
				DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
			}

			ThemePalette theme = GlobalState.LoadFontSchemeWithCount();
			ReportText += DallaRa.GlobalFunction.gPredictionText;

			var header = DallaRa.GlobalFunction.GetTable_Header("Navamsa_Reading", lxtLanguageCode, 0);

			theTitle.Text = header;
			theTitle.Foreground = new SolidColorBrush(theme.ThemeColor03);
			theTitle.FontFamily = theme.TextFamily08;
			theTitle.FontWeight = FontWeights.Bold;
			ImageSource = theme.TextFamily11.Source;
		}

		/// <summary>
		/// ItemIndex picks both the reading item and the notes row used for the title, so the two
		/// stay matched.
		/// </summary>
		private void ShowPlanetInHouse() {
			var prediction = new DallaRa.Prediction();
			prediction.GetReading(2, (byte)ItemIndex, lxtLanguageCode);
			while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n")) {
				DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
			}

			ThemePalette theme = GlobalState.LoadFontSchemeWithCount();
			ReportText += DallaRa.GlobalFunction.gPredictionText;

			var header = DallaRa.GlobalFunction.GetTable_Notes("Planet_In_House_Reading", lxtLanguageCode, (byte)ItemIndex);

			theTitle.Text = header;
			theTitle.Foreground = new SolidColorBrush(theme.ThemeColor03);
			theTitle.FontFamily = theme.TextFamily08;
			theTitle.FontWeight = FontWeights.Bold;
			ImageSource = theme.TextFamily11.Source;
		}

		/// <summary>
		/// Appends nine sub-headed blocks for planets 0 to 8, each from reading 3 for that planet.
		/// Outside language code 4, planets 0, 1 and 2 get a second, sign-based paragraph added to
		/// their block.
		/// </summary>
		private void ShowPlanetInHouseReadings() {
			var prediction = new DallaRa.Prediction();
			string tempTQT = "";

			string headerStr = "", planet = "", secHeaderPlanet = ""; ushort rasiPosn = 0;
			ThemePalette theme = default(ThemePalette);
			for (byte incPlanet = 0; incPlanet <= 8; incPlanet++) {
				prediction.GetReading(3, incPlanet, lxtLanguageCode);

				planet = "";
				// This if governs only the while loop. For planets 0 to 2 the first reading is
				// kept in planet untrimmed, and only the combined text is trimmed at the later
				// loop.
				if (incPlanet > 2)
					while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n")) {
						DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
					}

				// With language code 4, every planet gets only its GetReading(3) text.
				if (lxtLanguageCode != 4) {
					if (incPlanet == 0) {
						planet = DallaRa.GlobalFunction.gPredictionText;
						secHeaderPlanet = "Sun_Reading";
						// The house count runs from Rasi[0] to the planet's sign: the remainder of
						// the difference by 12, plus 1. For example, Rasi[1] = 5 and Rasi[0] = 2
						// give 3 + 1 = 4.
						rasiPosn = (ushort)(CalculationHelpers.FloorRemainderFloat(DallaRa.GlobalFunction.ActiveSet.Rasi[1] - DallaRa.GlobalFunction.ActiveSet.Rasi[0], 12f) + 1f);
						DallaRa.GlobalFunction.GetSunMoonMarsPrediction(secHeaderPlanet, rasiPosn, 1, lxtLanguageCode);
						// The leading blank line separates this second paragraph from the first
						// reading saved in planet when the two are joined below.
						DallaRa.GlobalFunction.gPredictionText = "\r\n\r\n" + DallaRa.GlobalFunction.gPredictionText;
					}
					else if (incPlanet == 1) {
						planet = DallaRa.GlobalFunction.gPredictionText;
						secHeaderPlanet = "Moon_Reading";
						rasiPosn = (ushort)(CalculationHelpers.FloorRemainderFloat(DallaRa.GlobalFunction.ActiveSet.Rasi[2] - DallaRa.GlobalFunction.ActiveSet.Rasi[0], 12f) + 1f);
						DallaRa.GlobalFunction.GetSunMoonMarsPrediction(secHeaderPlanet, rasiPosn, 1, lxtLanguageCode);
						DallaRa.GlobalFunction.gPredictionText = "\r\n\r\n" + DallaRa.GlobalFunction.gPredictionText;
					}
					else if (incPlanet == 2) {
						planet = DallaRa.GlobalFunction.gPredictionText;
						secHeaderPlanet = "Mars_Reading";
						rasiPosn = (ushort)(CalculationHelpers.FloorRemainderFloat(DallaRa.GlobalFunction.ActiveSet.Rasi[3] - DallaRa.GlobalFunction.ActiveSet.Rasi[0], 12f) + 1f);
						DallaRa.GlobalFunction.GetSunMoonMarsPrediction(secHeaderPlanet, rasiPosn, 1, lxtLanguageCode);
						DallaRa.GlobalFunction.gPredictionText = "\r\n\r\n" + DallaRa.GlobalFunction.gPredictionText;
					}
				}

				while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n")) {
					DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
				}

				planet += DallaRa.GlobalFunction.gPredictionText;
				// The joined text is written back to the shared field, and the append below reads
				// it from there.
				DallaRa.GlobalFunction.gPredictionText = planet;

				theme = GlobalState.LoadFontSchemeWithCount();

				tempTQT = "Planet_in_House_Reading";
				// Sub-headings use rows 1 to 9 (planet + 1), and row 0 is the page title fetched
				// after the loop.
				headerStr = DallaRa.GlobalFunction.GetTable_Header(tempTQT, lxtLanguageCode, (byte)(incPlanet + 1));
				theme = GlobalState.LoadFontSchemeWithCount();

				ReportText += WrapSubHeading(headerStr);

				ReportText += DallaRa.GlobalFunction.gPredictionText;

				// Blank lines go only between blocks. TrimEnd afterwards removes any whitespace
				// left at the very end.
				if (incPlanet < 8) {
					ReportText += "\r\n\r\n";
				}
			}

			ReportText = ReportText.TrimEnd();

			var header = DallaRa.GlobalFunction.GetTable_Header("Planet_in_House_Reading", lxtLanguageCode, 0);

			theTitle.Text = header;
			theTitle.Foreground = new SolidColorBrush(theme.ThemeColor03);
			theTitle.FontFamily = theme.TextFamily08;
			theTitle.FontWeight = FontWeights.Bold;
			ImageSource = theme.TextFamily11.Source;
		}

		/// <summary>
		/// Stores value in PredictionYear, offset by ItemIndex when that is positive. For example,
		/// 2020 with ItemIndex 2 gives 2022. ShowGochar and ApplyPlaceholders read this field.
		/// </summary>
		public void SetTransitSign(int value) {
			PredictionYear = value;
			if (ItemIndex > 0) {
				PredictionYear += ItemIndex;
			}
		}

		/// <summary>
		/// Same offset rule as SetTransitSign, applied to NatalSign.
		/// </summary>
		public void SetNatalSign(int value) {
			NatalSign = value;
			if (ItemIndex > 0) {
				NatalSign += ItemIndex;
			}
		}

		public void SetSelectedDasa(int value) {
			MonthIndex2 = value;
		}

		public void SetDasaOffset(int value) {
			DasaOffset = value;
		}

		/// <summary>
		/// Builds the transit report for PredictionYear from Gochar parts 0 to 6. Parts 0 to 2 are
		/// appended as they are, part 3 after placeholder substitution, and parts 4 to 6 only when
		/// long enough.
		/// </summary>
		private void ShowGochar() {
			var prediction = new DallaRa.Prediction();
			prediction.GetGocharReading((short)PredictionYear, 0, lxtLanguageCode);
			while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n")) {
				DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
			}

			ThemePalette theme = GlobalState.LoadFontSchemeWithCount();
			ReportText = ReportText + DallaRa.GlobalFunction.gPredictionText + "\r\n\r\n";

			prediction.GetGocharReading((short)PredictionYear, 1, lxtLanguageCode);
			while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n")) {
				DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
			}
			ReportText = ReportText + DallaRa.GlobalFunction.gPredictionText + "\r\n\r\n";

			prediction.GetGocharReading((short)PredictionYear, 2, lxtLanguageCode);
			theme = GlobalState.LoadFontSchemeWithCount();
			while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n")) {
				DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
			}
			ReportText = ReportText + DallaRa.GlobalFunction.gPredictionText + "\r\n\r\n";

			prediction.GetGocharReading((short)PredictionYear, 3, lxtLanguageCode);
			theme = GlobalState.LoadFontSchemeWithCount();

			// Part 3 is substituted before trimming. ApplyPlaceholders reads and rewrites the
			// shared field, so it must run right after the part 3 call.
			ApplyPlaceholders();
			while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n")) {
				DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
			}

			// Part 3 is kept only when it has more than five characters, so an empty or near-empty
			// result adds neither text nor blank lines.
			if (DallaRa.GlobalFunction.gPredictionText.Length > 5)
				ReportText = ReportText + DallaRa.GlobalFunction.gPredictionText + "\r\n\r\n";

			// Parts 4, 5 and 6 each need at least five characters to be kept.
			for (var incPlanetRecYear = (byte)0; incPlanetRecYear < 3; incPlanetRecYear++) {
				prediction.GetGocharReading((short)PredictionYear, (byte)(4 + incPlanetRecYear), lxtLanguageCode);
				theme = GlobalState.LoadFontSchemeWithCount();
				while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n")) {
					DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
				}

				if (DallaRa.GlobalFunction.gPredictionText.Length >= 5) {
					ReportText += DallaRa.GlobalFunction.gPredictionText;
					// Breaks follow only parts 4 and 5. If part 6 is dropped, the break left after
					// part 5 is removed by the TrimEnd below.
					if (incPlanetRecYear < 2)
						ReportText += "\r\n\r\n";
				}
			}

			ReportText = ReportText.TrimEnd();

			var header = DallaRa.GlobalFunction.GetTable_Header("Gochar", lxtLanguageCode, 0);

			// Clearing Text empties the title, so the two runs added below are its only content.
			theTitle.Text = "";
			theTitle.Foreground = new SolidColorBrush(theme.ThemeColor03);
			theTitle.FontWeight = FontWeights.Bold;

			Run myRunChunk;
			// The title is built from two runs: the header in TextFamily08, then " - " and the
			// year in TextFamily25, for example "header - 2022".
			myRunChunk = new Run();
			myRunChunk.Text = header;
			myRunChunk.FontFamily = theme.TextFamily08;
			theTitle.Inlines.Add(myRunChunk);

			myRunChunk = new Run();
			myRunChunk.Text = " - " + PredictionYear.ToString();
			myRunChunk.FontFamily = theme.TextFamily25;
			theTitle.Inlines.Add(myRunChunk);

			ImageSource = theme.TextFamily11.Source;
		}

		/// <summary>
		/// Replaces the tags &lt;PlanetM1..3&gt;, &lt;PlanetS1..3&gt;, &lt;PositionM/S1..3&gt;,
		/// &lt;RasiM/S1..3&gt; and &lt;Date1..3&gt; in the shared prediction text. The values come
		/// from the transit dasa records for PredictionYear.
		/// </summary>
		private void ApplyPlaceholders() {
			int[] PlanetS = null;
			int[] PlanetM = null;
			int[] PositionM = null;
			int[] PositionS = null;
			string[] DasaDates = null;

			var prediction = new DallaRa.Prediction();
			// The arrays are filled through ref, and only indices 1 to 3 are read below.
			prediction.GetRecForTransitReadingDasa((short)PredictionYear, ref PlanetS, ref PlanetM, ref DasaDates, ref PositionM, ref PositionS);

			var tmpPred = DallaRa.GlobalFunction.gPredictionText;

			// Resources are refreshed and localized styling is applied before the lookups below
			// read PlanetNames, HousePositions, RasiNames and DateSeparator.
			// ApplyLanguageResources runs at the end.
			Resources = GlobalState.GetCurrentResourceManager();
			ApplyLocalizedStyling();

			// The Contains guard means an array element and a name table are indexed only when
			// their tag is actually present in the text.
			if (tmpPred.Contains("<PlanetM1>")) tmpPred = tmpPred.Replace("<PlanetM1>", PlanetNames[PlanetM[1]]);
			if (tmpPred.Contains("<PlanetM2>")) tmpPred = tmpPred.Replace("<PlanetM2>", PlanetNames[PlanetM[2]]);
			if (tmpPred.Contains("<PlanetM3>")) tmpPred = tmpPred.Replace("<PlanetM3>", PlanetNames[PlanetM[3]]);

			if (tmpPred.Contains("<PlanetS1>")) tmpPred = tmpPred.Replace("<PlanetS1>", PlanetNames[PlanetS[1]]);
			if (tmpPred.Contains("<PlanetS2>")) tmpPred = tmpPred.Replace("<PlanetS2>", PlanetNames[PlanetS[2]]);
			if (tmpPred.Contains("<PlanetS3>")) tmpPred = tmpPred.Replace("<PlanetS3>", PlanetNames[PlanetS[3]]);

			// Positions are 1-based and the name table is 0-based. For example, PositionM[1] = 4
			// selects HousePositions[3].
			if (tmpPred.Contains("<PositionM1>")) tmpPred = tmpPred.Replace("<PositionM1>", HousePositions[PositionM[1] - 1]);
			if (tmpPred.Contains("<PositionM2>")) tmpPred = tmpPred.Replace("<PositionM2>", HousePositions[PositionM[2] - 1]);
			if (tmpPred.Contains("<PositionM3>")) tmpPred = tmpPred.Replace("<PositionM3>", HousePositions[PositionM[3] - 1]);

			if (tmpPred.Contains("<PositionS1>")) tmpPred = tmpPred.Replace("<PositionS1>", HousePositions[PositionS[1] - 1]);
			if (tmpPred.Contains("<PositionS2>")) tmpPred = tmpPred.Replace("<PositionS2>", HousePositions[PositionS[2] - 1]);
			if (tmpPred.Contains("<PositionS3>")) tmpPred = tmpPred.Replace("<PositionS3>", HousePositions[PositionS[3] - 1]);

			// The sign shown is the active chart's Rasi for that planet, also 1-based, so Rasi 1
			// maps to RasiNames[0].
			if (tmpPred.Contains("<RasiM1>")) tmpPred = tmpPred.Replace("<RasiM1>", RasiNames[DallaRa.GlobalFunction.ActiveSet.Rasi[PlanetM[1]] - 1]);
			if (tmpPred.Contains("<RasiM2>")) tmpPred = tmpPred.Replace("<RasiM2>", RasiNames[DallaRa.GlobalFunction.ActiveSet.Rasi[PlanetM[2]] - 1]);
			if (tmpPred.Contains("<RasiM3>")) tmpPred = tmpPred.Replace("<RasiM3>", RasiNames[DallaRa.GlobalFunction.ActiveSet.Rasi[PlanetM[3]] - 1]);

			if (tmpPred.Contains("<RasiS1>")) tmpPred = tmpPred.Replace("<RasiS1>", RasiNames[DallaRa.GlobalFunction.ActiveSet.Rasi[PlanetS[1]] - 1]);
			if (tmpPred.Contains("<RasiS2>")) tmpPred = tmpPred.Replace("<RasiS2>", RasiNames[DallaRa.GlobalFunction.ActiveSet.Rasi[PlanetS[2]] - 1]);
			if (tmpPred.Contains("<RasiS3>")) tmpPred = tmpPred.Replace("<RasiS3>", RasiNames[DallaRa.GlobalFunction.ActiveSet.Rasi[PlanetS[3]] - 1]);

			// Each date goes through AppendText for the language, then its "/" characters are
			// swapped for DateSeparator.
			if (tmpPred.Contains("<Date1>")) tmpPred = tmpPred.Replace("<Date1>", GlobalState.AppendText(DasaDates[1], lxtLanguageCode).Replace("/", DateSeparator));
			if (tmpPred.Contains("<Date2>")) tmpPred = tmpPred.Replace("<Date2>", GlobalState.AppendText(DasaDates[2], lxtLanguageCode).Replace("/", DateSeparator));
			if (tmpPred.Contains("<Date3>")) tmpPred = tmpPred.Replace("<Date3>", GlobalState.AppendText(DasaDates[3], lxtLanguageCode).Replace("/", DateSeparator));

			// The result is written back so the caller's trim and length check see the substituted
			// text.
			DallaRa.GlobalFunction.gPredictionText = tmpPred;

			ApplyLanguageResources();
		}

		/// <summary>
		/// Appends one page per maha dasa period, each with a planet heading, a date-range heading
		/// and the expanded reading. yearCount 0 takes all nine periods; a positive count takes
		/// those around LKVarshYear up to that many years ahead.
		/// </summary>
		private void ShowMahaDasa(int yearCount) {
			var dashas = new DallaRa.Dashas();
			string[] dasaDates = new string[10];
			short[] dasaPlanets = new short[9];
			double[] dasaValues = null;
			int dasaCount = 0;
			string headerStr;

			var prediction = new DallaRa.Prediction();
			// Fills 10 dates and 9 planets. Date i starts period i and date i + 1 ends it, which
			// is why ten dates cover nine periods.
			dashas.CallDashaPredictionCalc(1, 0, ref dasaValues, ref dasaCount, ref dasaDates, ref dasaPlanets, 1);

			int startIndex = 0, endIndex = 0;
			int varshYear = DallaRa.GlobalFunction.LKVarshYear;

			if (yearCount == 0) {
				startIndex = 0;
				endIndex = 9;
			}
			else if (yearCount > 0) {
				// The start is the period before the first date whose year is at or past
				// varshYear. For example, start years 1980, 1986, 1996, 2003 with varshYear 2000
				// give index 3, so the start is 2, the period running through 2000.
				for (var dateIndex = 0; dateIndex < 9; dateIndex++) {
					if (Convert.ToInt32(dasaDates[dateIndex].Split('/')[2]) >= varshYear) {
						startIndex = dateIndex - 1;
						if (startIndex < 0)
							startIndex = 0;
						break;
					}
				}

				// With yearCount 5 and a fifth date in 2010, the first year at or past 2005 is
				// index 4, so periods 2 and 3 are printed. If no date reaches that year, endIndex
				// stays 0 and no period is printed.
				for (var dateIndex = 0; dateIndex < 9; dateIndex++) {
					if (Convert.ToInt32(dasaDates[dateIndex].Split('/')[2]) >= varshYear + yearCount) {
						endIndex = dateIndex;
						break;
					}
				}
			}

			ThemePalette theme = default(ThemePalette);
			for (byte dasaIndex = (byte)startIndex; dasaIndex < (byte)endIndex; dasaIndex++) {
				prediction.GetDasaReading(2, lxtLanguageCode, dasaIndex, dasaPlanets, dasaValues);
				// Tags in the reading are resolved before the headings are built and before the
				// text is trimmed and appended below.
				ExpandDasaBlock(dasaDates, dasaIndex);

				theme = GlobalState.LoadFontSchemeWithCount();
				Resources = GlobalState.GetCurrentResourceManager();
				ApplyLocalizedStyling();

				headerStr = DallaRa.GlobalFunction.GetTable_Header("MahaDasaSmall", lxtLanguageCode, 1);
				headerStr = headerStr.Replace("<Planet1>", PlanetNames[dasaPlanets[dasaIndex]]);
				ReportText += WrapSubHeading2(headerStr);

				headerStr = DallaRa.GlobalFunction.GetTable_Header("MahaDasaSmall", lxtLanguageCode, 2);
				// The heading uses the raw dasa dates, while the body dates from ExpandDasaBlock
				// are localized and use the table's separator.
				headerStr = headerStr.Replace("<Date1>", dasaDates[dasaIndex]).Replace("<Date2>", dasaDates[dasaIndex + 1]);
				ReportText += WrapSubHeading2Eng(headerStr);

				while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n")) {
					DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
				}

				ReportText += DallaRa.GlobalFunction.gPredictionText;

				// A page break separates periods but does not follow the last one.
				if (dasaIndex < endIndex - 1) {
					ReportText += "\r\n";
					ReportText += NewPageMarker();
				}
			}

			ReportText = ReportText.TrimEnd();
			ApplyLanguageResources();

			var header = DallaRa.GlobalFunction.GetTable_Header("MahaDasaSmall", lxtLanguageCode, 0);

			theTitle.Text = header;
			theTitle.Foreground = new SolidColorBrush(theme.ThemeColor03);
			theTitle.FontFamily = theme.TextFamily08;
			theTitle.FontWeight = FontWeights.Bold;
			ImageSource = theme.TextFamily11.Source;
		}

		/// <summary>
		/// Walks the shared prediction text once with a cursor, handling &lt;MDFrom&gt;,
		/// &lt;MDTo&gt;, an age condition, &lt;ELSE&gt;/&lt;Else&gt; and &lt;EndIf&gt; in that
		/// fixed order. It then applies a sex condition, and the result replaces the shared text.
		/// </summary>
		private void ExpandDasaBlock(string[] dasaDates, byte dasaIndex) {
			int blockIndex = 0;
			int inIndex = 0;
			string expandedText = "";
			int stringLength = DallaRa.GlobalFunction.gPredictionText.Length;
			bool firstBranch = false;

			// Each tag is searched for only once, from the cursor onward, so a tag that appears
			// before an earlier one or a second occurrence is left in the text.
			for (byte tagIndex = 0; tagIndex < 5; tagIndex++) {
				switch (tagIndex) {
				case 0: {
						inIndex = DallaRa.GlobalFunction.gPredictionText.IndexOf("<MDFrom>", blockIndex);
						break;
					}
				case 1: {
						inIndex = DallaRa.GlobalFunction.gPredictionText.IndexOf("<MDTo>", blockIndex);
						break;
					}
				case 2: {
						inIndex = DallaRa.GlobalFunction.gPredictionText.IndexOf("<If(VPYear-DOB>30)>", blockIndex);
						// firstBranch defaults to "age over 30". When only the under-30 tag is
						// present, it becomes "age under 30". Age exactly 30 fails both, so the
						// else branch is kept.
						firstBranch = DallaRa.GlobalFunction.ActiveSet.OptPredictionYear - DallaRa.GlobalFunction.ActiveSet.DOB.Year > 30;
						if (inIndex == -1) {
							inIndex = DallaRa.GlobalFunction.gPredictionText.IndexOf("<If(VPYear-DOB<30)>", blockIndex);
							if (inIndex != -1)
								firstBranch = DallaRa.GlobalFunction.ActiveSet.OptPredictionYear - DallaRa.GlobalFunction.ActiveSet.DOB.Year < 30;
						}
						break;
					}
				case 3: {
						inIndex = DallaRa.GlobalFunction.gPredictionText.IndexOf("<ELSE>", blockIndex);
						// Upper-case <ELSE> is tried first, then <Else>; both are six characters,
						// so the skip below fits either.
						if (blockIndex == -1 || inIndex == -1)
							inIndex = DallaRa.GlobalFunction.gPredictionText.IndexOf("<Else>", blockIndex);
						break;
					}
				case 4: {
						inIndex = DallaRa.GlobalFunction.gPredictionText.IndexOf("<EndIf>", blockIndex);
						break;
					}
				}

				if (inIndex != -1) {
					// Age is the prediction year minus the birth year. Text before the first three
					// tags is always kept. The text before <ELSE> is the "if" branch and is kept
					// only when age meets the condition of the age tag found (over 30 or under
					// 30). The text before <EndIf> is the "else" branch and is kept only when it
					// does not. For example, birth in 1980 and prediction year 2015 give age 35,
					// so with the over-30 tag the "if" branch is kept.
					if (tagIndex < 3 || (tagIndex == 3 && firstBranch) || (tagIndex == 4 && !firstBranch))
						expandedText += DallaRa.GlobalFunction.gPredictionText.Substring(blockIndex, inIndex - blockIndex);
				}

				// The separator comes from notes row 0 with its "DateSeparator=" prefix removed,
				// so a note of "DateSeparator=-" turns the "/" in a date into "-".
				var dateSeparator = DallaRa.GlobalFunction.GetTable_Notes("MahaDasaSmall", lxtLanguageCode, 0);
				dateSeparator = dateSeparator.Replace("DateSeparator=", "");

				// The dates are appended only where their tag was found.
				if (tagIndex == 0 && inIndex != -1) {
					expandedText += GlobalState.AppendText(dasaDates[dasaIndex], lxtLanguageCode).Replace("/", dateSeparator);
					// The skips are the tag lengths: 8 for "<MDFrom>", 6 for "<MDTo>", 19 for
					// either age tag, 6 for "<ELSE>" and 7 for "<EndIf>". They move the cursor
					// past the tag.
					inIndex += 8;
				}
				else if (tagIndex == 1 && inIndex != -1) {
					expandedText += GlobalState.AppendText(dasaDates[dasaIndex + 1], lxtLanguageCode).Replace("/", dateSeparator);
					inIndex += 6;
				}
				else if (tagIndex == 2) {
					if (inIndex != -1)
						inIndex += 19;
				}
				else if (tagIndex == 3) {
					if (inIndex != -1)
						inIndex += 6;
				}
				else if (tagIndex == 4 && inIndex != -1) {
					inIndex += 7;
				}

				// A missing tag leaves the cursor in place, so its text slice is carried into the
				// next tag's slice or the tail.
				if (inIndex != -1)
					blockIndex = inIndex;
			}

			// The tail after the last tag found is copied through to the end of the original
			// text, whose length was taken before any changes.
			inIndex = stringLength;
			expandedText += DallaRa.GlobalFunction.gPredictionText.Substring(blockIndex, inIndex - blockIndex);

			// The sex conditional is resolved on the already expanded text and uses the first
			// <EndIf> after its tag as the end of the block.
			if (expandedText.Contains("<If(<Table.BirthDetails.Sex(0)>=1)>")) {
				inIndex = expandedText.IndexOf("<If(<Table.BirthDetails.Sex(0)>=1)>", 0);
				if (inIndex != -1) {
					if (DallaRa.GlobalFunction.ActiveSet.Sex == 1) {
						// When Sex is 1, the block body is kept. Replace removes the opening tag
						// and every remaining "<EndIf>" in the text.
						expandedText = expandedText.Replace("<If(<Table.BirthDetails.Sex(0)>=1)>", "").Replace("<EndIf>", "");
					} else {
						// Otherwise the text before the tag is joined to the text after the next
						// <EndIf>, dropping the block; the shared field serves only as scratch
						// here.
						DallaRa.GlobalFunction.gPredictionText = expandedText.Substring(0, inIndex);
						blockIndex = inIndex;
						inIndex = expandedText.IndexOf("<EndIf>", blockIndex);
						DallaRa.GlobalFunction.gPredictionText += expandedText.Substring(inIndex + 7);
						expandedText = DallaRa.GlobalFunction.gPredictionText;
					}
				}
			}

			DallaRa.GlobalFunction.gPredictionText = expandedText;
		}
	}
}
