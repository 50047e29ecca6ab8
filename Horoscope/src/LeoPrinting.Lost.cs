namespace Horoscope
{
	/// <summary>
	/// Stand-in: the page elements that PrintChartPage (LeoPrinting.TemplateElementPlacement.cs) dispatches to and that
	/// no piece holds under these names. The pieces hold some 70 six-argument page builders that
	/// nothing calls, and some of these elements are surely among them under other names, but for
	/// these no piece shows which builder draws which element (the case labels and the builders' names
	/// share too little), so each element here draws nothing: its page keeps its place and stays empty.
	/// Each takes the arguments PrintChartPage hands it. README names this file. The elements that were
	/// found under other names hand on to them (the class blocks below).
	/// </summary>
	public sealed partial class LeoPrinting
	{
		private void BuildAscendantPortrait(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscendantPortraitAlmanac(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscendantPortraitCompact(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscEndingByLatitude(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscEndingByLatitudeExtended(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscEndingByYear(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscEndingByYearExtended(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscEndingCityAlmanac(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscEndingCityCompact(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscEndingCityExtended(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAvakhadaChakraMedium(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAvakhadaChakraSmall(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildBirthDetailsBlock(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildBirthDetailsBlock1(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildBirthDetailsBlock2(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildBirthDetailsPanel(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildEphemerisFestivalReport(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildEphemerisHeader(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildEphemerisPlanetReport(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildEphemerisPlanetReport1(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildEphemerisReport(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildEphemerisReportAlmanac(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildEphemerisReportCompact(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildFestivalsList(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildFestivalsVratAlmanac(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildFirstNativeDetails(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildFirstNativeDetailsMedium(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildGandMoolAlmanac(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildGhatakMedium(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildGhatakSmall(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildH4PlanetDegree(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildH4PlanetDegreeTransit(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildHeritagePanel(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildImportantFestivalsList(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildImportantMuhurtaCalendar(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildImportantMuhurtaList(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildImportantMuhurtaList1(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildImportantMuhurtaList2(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildImportantMuhurtaSheet(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildJainAscendantPortrait(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildJainImportantMuhurta(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildKpBirthDetails(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildKpBirthDetailsWithSeed(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildMuhurtaReport3(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildMuhurtaReport4(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildMuhurtaReportPage(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildPage(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildPanchvargeeyaBala(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildPlanetDegreePanel(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildPlanetDegreePartOne(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildPlanetDegreeSmall(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildPrintPage(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildRahuKaalMultiCity(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildRahuKaalMultiCityAlmanac(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildRahuKaalMultiCityCompact(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildSecondNativeDetails(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildSecondNativeDetailsMedium(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildVarsheshwar(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildYearMonthHeader(double left, double right, double top, double bottom, double width, double height) { }
		private void PrintTevaChart(byte chartIndex, byte theme, double left, double right, double top, double bottom, double width, double height) { }
	}

	/// <summary>
	/// The elements of PrintChartPage whose builder stands in the pieces under another name: the
	/// element and the builder name the same table (its resource keys or engine call): Kalashtami
	/// (Festival_Kalashtami_*), Dwadasvarga (CallVarshPhalDwadasvarga, PrnDwadasvargaStr), Muslim
	/// months (Festival_MuslimMonth_*, PrnMuslimMonthNm), the Nepali moon ephemeris
	/// (CallEphemeriesNational_NepaliCalendarMoonDegree), the radical number (lNumerologyRadicalNo),
	/// the Tamil/Kerala ephemeris (CallEphemeriesReportTamilKerala), the nakshatra sub-lord report
	/// (CallNakSubLordReport), the Satyanarayana vrat list (its vrat name), the Somvati, Som, Bhaum and
	/// Shani Pradosh table (its four columns, PrnPanchSomvatiRpt), the
	/// medium karaka/rashmi table (CallKarakCalc, CallRashmiCalc; the full one is RenderJaiminiReport),
	/// the vimsopaka strength (CallVimsopakaStrengthCalc) and the medium varga-bheda table
	/// (CallVargaBhedasCalc).
	/// </summary>
	public sealed partial class LeoPrinting
	{
		private void BuildDwadasvarga(double left, double right, double top, double bottom, double width, double height) { AddDwadasvargaPanel(left, right, top, bottom, width, height); }
		private void BuildKalashtamiReport(double left, double right, double top, double bottom, double width, double height) { BuildKalashtamiTable(left, right, top, bottom, width, height); }
		private void BuildMuslimMonths(double left, double right, double top, double bottom, double width, double height) { BuildPanchangGrid12(left, right, top, bottom, width, height); }
		private void BuildNepaliMoonReport(double left, double right, double top, double bottom, double width, double height) { BuildPage5(left, right, top, bottom, width, height); }
		private void PrintRadicalNumber(double left, double right, double top, double bottom, double width, double height) { BuildNumerologyCard(left, right, top, bottom, width, height); }
		private void BuildVimsopakaStrength(double left, double right, double top, double bottom, double width, double height) { AddVimsopakaTable(left, right, top, bottom, width, height); }
		private void BuildVargaBhedasGridMedium(double left, double right, double top, double bottom, double width, double height) { AddVargaTable(left, right, top, bottom, width, height); }
		private void BuildEphemerisSouthernReport(double left, double right, double top, double bottom, double width, double height) { BuildPrintLayout18(left, right, top, bottom, width, height); }
		private void BuildNakshatraSubLordReport(double left, double right, double top, double bottom, double width, double height) { RenderPanchangPage2(left, right, top, bottom, width, height); }
		private void BuildSatyanarayanaReport(double left, double right, double top, double bottom, double width, double height) { PrintCalendarPage(left, right, top, bottom, width, height); }
		private void BuildPradoshReport(double left, double right, double top, double bottom, double width, double height) { BuildPanchangGrid6(left, right, top, bottom, width, height); }
		private void RenderKarakAwasthaMedium(double left, double right, double top, double bottom, double width, double height) { BuildHoroscopeGrid3(left, right, top, bottom, width, height); }
	}
	/// <summary>
	/// The lagna tables of one latitude that PrintChartPage names AscendantOnLatitudeN_JS (the 32-row
	/// layout) and AscendantOnLatitudeN_JS_New (the 24-row layout) stand in pieces under other names,
	/// which nothing else calls: each element here hands on to the builder that draws its latitude in
	/// its layout. N numbers the latitudes in rising order, as the eighteen such cases that
	/// PrintChartPage already binds to builders show (the _JS ones 32 rows, the _JS_New ones 24;
	/// 2_JS = 08:31N, 3 = 10:00N, ..., 20_JS_New = 40:00N): 0 00:00, 1 05:00, 2 08:31, 3 10:00, 4 13:05,
	/// 5 15:00, 6 17:22, 7 18:58, 8 20:00, 9 22:30, 10 23:03, 11 23:11, 12 25:00, 13 25:37,
	/// 14 26:27, 15 26:53, 16 28:39, 17 30:00, 18 30:56, 19 35:00, 20 40:00, 21 45:00, 22 50:00,
	/// 23 55:00, 24 60:00 (each builder sets its one latitude literally and calls
	/// Panchang.CallAscTableReportForPrint). No piece holds another 24-row table for 08:31N:
	/// 2_JS_New (BuildPrintPage) stays empty above. Below them, the few other elements found the same
	/// way (by engine call, place and layout), each with its evidence.
	/// </summary>
	public sealed partial class LeoPrinting
	{
		private void BuildAscendantOnLatitude10Extended(double left, double right, double top, double bottom, double width, double height) { BuildChartLayout2(left, right, top, bottom, width, height); }
		private void BuildAscendantOnLatitude10ExtendedNew(double left, double right, double top, double bottom, double width, double height) { BuildTable(left, right, top, bottom, width, height); }
		private void BuildAscendantOnLatitude11Extended(double left, double right, double top, double bottom, double width, double height) { RenderAscendantTable(left, right, top, bottom, width, height); }
		private void BuildAscendantOnLatitude13Extended(double left, double right, double top, double bottom, double width, double height) { BuildAscendentTable(left, right, top, bottom, width, height); }
		private void BuildAscendantOnLatitude13ExtendedNew(double left, double right, double top, double bottom, double width, double height) { BuildPrintLayout26(left, right, top, bottom, width, height); }
		private void BuildAscendantOnLatitude14Extended(double left, double right, double top, double bottom, double width, double height) { BuildTablePage3(left, right, top, bottom, width, height); }
		private void BuildAscendantOnLatitude14ExtendedNew(double left, double right, double top, double bottom, double width, double height) { BuildAscendantTable6(left, right, top, bottom, width, height); }
		private void BuildAscendantOnLatitude15Extended(double left, double right, double top, double bottom, double width, double height) { BuildPrintGrid2(left, right, top, bottom, width, height); }
		private void BuildAscendantOnLatitude16Extended(double left, double right, double top, double bottom, double width, double height) { BuildPrintLayout24(left, right, top, bottom, width, height); }
		private void BuildAscendantOnLatitude17Extended(double left, double right, double top, double bottom, double width, double height) { BuildPrintLayout25(left, right, top, bottom, width, height); }
		private void BuildAscendantOnLatitude19Extended(double left, double right, double top, double bottom, double width, double height) { BuildAscendantGrid3(left, right, top, bottom, width, height); }
		private void BuildAscendantOnLatitude1Extended(double left, double right, double top, double bottom, double width, double height) { BuildTablePage2(left, right, top, bottom, width, height); }
		private void BuildAscendantOnLatitude1ExtendedNew(double left, double right, double top, double bottom, double width, double height) { BuildPrintPage3(left, right, top, bottom, width, height); }
		private void BuildAscendantOnLatitude20Extended(double left, double right, double top, double bottom, double width, double height) { BuildChartPage2(left, right, top, bottom, width, height); }
		private void BuildAscendantOnLatitude21Extended(double left, double right, double top, double bottom, double width, double height) { BuildChart3(left, right, top, bottom, width, height); }
		private void BuildAscendantOnLatitude21ExtendedNew(double left, double right, double top, double bottom, double width, double height) { BuildTablePage4(left, right, top, bottom, width, height); }
		private void BuildAscendantOnLatitude22Extended(double left, double right, double top, double bottom, double width, double height) { BuildLayout3(left, right, top, bottom, width, height); }
		private void BuildAscendantOnLatitude22ExtendedNew(double left, double right, double top, double bottom, double width, double height) { BuildChartPanel3(left, right, top, bottom, width, height); }
		private void BuildAscendantOnLatitude23Extended(double left, double right, double top, double bottom, double width, double height) { DrawChart(left, right, top, bottom, width, height); }
		private void BuildAscendantOnLatitude23ExtendedNew(double left, double right, double top, double bottom, double width, double height) { BuildChartLayout3(left, right, top, bottom, width, height); }
		private void BuildAscendantOnLatitude24Extended(double left, double right, double top, double bottom, double width, double height) { BuildPrintGrid3(left, right, top, bottom, width, height); }
		private void BuildAscendantOnLatitude24ExtendedNew(double left, double right, double top, double bottom, double width, double height) { BuildAscendantTable7(left, right, top, bottom, width, height); }
		private void BuildAscendantOnLatitude4Extended(double left, double right, double top, double bottom, double width, double height) { RenderChart3(left, right, top, bottom, width, height); }
		private void BuildAscendantOnLatitude5Extended(double left, double right, double top, double bottom, double width, double height) { BuildPrintLayout21(left, right, top, bottom, width, height); }
		private void BuildAscendantOnLatitude6Extended(double left, double right, double top, double bottom, double width, double height) { BuildChart2(left, right, top, bottom, width, height); }
		private void BuildAscendantOnLatitude8Extended(double left, double right, double top, double bottom, double width, double height) { BuildPrintLayout22(left, right, top, bottom, width, height); }
		private void BuildAscendantOnLatitude8ExtendedNew(double left, double right, double top, double bottom, double width, double height) { BuildLayout4(left, right, top, bottom, width, height); }
		private void BuildAscendantOnLatitude9Extended(double left, double right, double top, double bottom, double width, double height) { BuildPrintLayout23(left, right, top, bottom, width, height); }
		private void BuildAscendantOnLatitude9ExtendedNew(double left, double right, double top, double bottom, double width, double height) { BuildAscendantTable5(left, right, top, bottom, width, height); }
		private void BuildAscendantOnLatitudeExtended(double left, double right, double top, double bottom, double width, double height) { BuildAscendantTable3(left, right, top, bottom, width, height); }
		private void BuildAscendantOnLatitudeExtendedNew(double left, double right, double top, double bottom, double width, double height) { BuildAscendantTable4(left, right, top, bottom, width, height); }
		// The tenth-house (midheaven) table at 00:00N (Panchang.CallMidHevenTimeReportForPrint), in the
		// three layouts of the lagna tables above: TenthHouseReport the 28-row one (as the plain
		// AscendantOnLatitudeN cases), _JS the 32-row one, _JS_New the 24-row one.
		private void BuildTenthHouseReport(double left, double right, double top, double bottom, double width, double height) { BuildPrintLayout19(left, right, top, bottom, width, height); }
		private void BuildTenthHouseReportExtended(double left, double right, double top, double bottom, double width, double height) { BuildChartPanel2(left, right, top, bottom, width, height); }
		private void BuildTenthHouseReportExtendedNew(double left, double right, double top, double bottom, double width, double height) { BuildChartGrid3(left, right, top, bottom, width, height); }
		// AscEndingOnUjjainVsOthers: the ascendant-ending table of Ujjain against the cities of LeoMaster
		// (CallAscEnding1ReportForCity); the only builder that compares Ujjain with the city table.
		private void BuildAscEndingByCity(double left, double right, double top, double bottom, double width, double height) { BuildReportGrids(left, right, top, bottom, width, height); }
		// EphemeriesPlanetPunjabiBenReportTemplate: the one builder that calls
		// Panchang.CallEphemeriesReportPunjabi_Bengali.
		private void BuildEphemerisRegionalReport(double left, double right, double top, double bottom, double width, double height) { BuildEphemerisGrid(left, right, top, bottom, width, height); }
		// RahuKaalReport: the month's Rahu Kaal of the chart's own place; the one builder that calls
		// Panchang.CallRahuKaalReport for the active set alone (the other two loop over eight cities:
		// RahuKaalReportMultipleCity and its _FP/_FS forms, not told apart).
		private void BuildRahuKaalReport(double left, double right, double top, double bottom, double width, double height) { BuildAstroGraph(left, right, top, bottom, width, height); }
		// The large / M- / S- forms of a table differ in design width, as the bound trios show
		// (BhavaBala 640 / 340 / 300, Five-fold and Temporary friendship 640 / 350, TaraChakra
		// 585 / 360 / 160, the sum of each builder's column widths). Shadbal: the three uncalled
		// CallShadBalCalc tables are 640 (34.xaml, the widths 164/68 of the bound Shadbal_1Date and
		// Shadbal_Birth pages), 415 (25.cs) and 300 (36.xaml).
		private void BuildShadbalTable(double left, double right, double top, double bottom, double width, double height) { BuildShadbalGrid(left, right, top, bottom, width, height); }
		private void BuildShadbalMedium(double left, double right, double top, double bottom, double width, double height) { BuildShadbalaGrid(left, right, top, bottom, width, height); }
		private void BuildShadbalSmall(double left, double right, double top, double bottom, double width, double height) { BuildShadbalaChart(left, right, top, bottom, width, height); }
		// IshtaPhal: the uncalled CallIshtaKashtaCalc tables are 640 (36.xaml, as the bound
		// IshtaPhal_1Date), 380 (Shadbala2's eight columns) and 280 (its three columns); its bar graph
		// is the one Ishta graph builder.
		private void BuildIshtaPhalTable(double left, double right, double top, double bottom, double width, double height) { BuildIshtaKashtaChart(left, right, top, bottom, width, height); }
		private void BuildIshtaPhalMedium(double left, double right, double top, double bottom, double width, double height) { AddEightColumnGrid(left, right, top, bottom, width, height); }
		private void BuildIshtaPhalSmall(double left, double right, double top, double bottom, double width, double height) { AddThreeColumnGrid(left, right, top, bottom, width, height); }
		private void BuildIshtaPhalGraph(double left, double right, double top, double bottom, double width, double height) { AddBarGraphTile(left, right, top, bottom, width, height); }
		// VPlanetDegree: the one full-width (546, thirteen columns) table of the natal and the year
		// chart's planet degrees (PrnVPlanetDegreeStr); the two half-width ones (80.xaml, 81.xaml) are
		// the M- natal and progressed halves (the last block).
		private void BuildVarshPlanetDegree(double left, double right, double top, double bottom, double width, double height) { DrawDegreeTable(left, right, top, bottom, width, height); }
		// One builder per engine call: MoonReport the one page of Panchang.CallMoonReport (108.xaml);
		// EphemeriesMoonReport the one of CallEphemeriesMoonDegree (87.cs).
		private void BuildMoonReport(double left, double right, double top, double bottom, double width, double height) { BuildPrintPage2(left, right, top, bottom, width, height); }
		private void BuildEphemerisMoonReport(double left, double right, double top, double bottom, double width, double height) { BuildPanchangPage5(left, right, top, bottom, width, height); }
		// Planet entry pages: the bound PlanetRetroCombustTemplate (108.cs) shows that the "...Template"
		// elements draw from the _FS engine calls; the "...ReportTemplate" ones then from the Report
		// calls. RasiEntryTemplate: the one builder of CallPlanetRasiEntry_FS alone (107.cs);
		// RasiEntryRetroCombust_FP: the one of all three _FS calls (104.cs); PlanetRetroCombustReport-
		// Template: CallPlanetRasiEntryReport with CallPlanetCombustReportPrint (112.xaml);
		// PlanetEntryReportTemplate: CallPlanetRasiEntryReport with the full/new moons (111.xaml).
		private void BuildRasiEntryReport(double left, double right, double top, double bottom, double width, double height) { BuildPlanetGrid5(left, right, top, bottom, width, height); }
		private void BuildRasiEntryAlmanac(double left, double right, double top, double bottom, double width, double height) { BuildRasiGrid(left, right, top, bottom, width, height); }
		private void BuildRetroCombustReport(double left, double right, double top, double bottom, double width, double height) { PrintPlanetEntryCombustTable(left, right, top, bottom, width, height); }
		private void BuildPlanetEntryReport(double left, double right, double top, double bottom, double width, double height) { BuildPlanetPunchReport(left, right, top, bottom, width, height); }
		// Varshphal: the two CallVarshPhalHarshaBala builders (56.cs), the full one (PrnHarshBala) and the
		// short one (PrnHarshBalaShort) for M-; the two CallVarshPhalFriendship builders
		// (PageFriendship.cs), 480 wide and 360 wide for M-.
		private void BuildHarshaBala(double left, double right, double top, double bottom, double width, double height) { BuildFullLayout(left, right, top, bottom, width, height); }
		private void BuildHarshaBalaMedium(double left, double right, double top, double bottom, double width, double height) { BuildShortLayout(left, right, top, bottom, width, height); }
		private void BuildVarshFriendship(double left, double right, double top, double bottom, double width, double height) { AddFriendshipPanelFill(left, right, top, bottom, width, height); }
		private void BuildVarshFriendshipMedium(double left, double right, double top, double bottom, double width, double height) { AddFriendshipPanelUniform(left, right, top, bottom, width, height); }
		// MuslimFestivals: the one builder of the Muslim festival report (188.xaml: PrnMuslimFestRpt).
		private void BuildMuslimFestivals(double left, double right, double top, double bottom, double width, double height) { BuildFestivalReport(left, right, top, bottom, width, height); }
		// LKPlanetDegree: the full-width (644) table of CallLKPlanetPosition / CallLKPlanetAndhaSoya
		// (73.xaml), whose two halves are the bound M-LKPlanetDegree-I and -II (74.xaml, 350 and 370).
		private void RenderLalKitabPlanetDegree(double left, double right, double top, double bottom, double width, double height) { BuildPlanetGrid4(left, right, top, bottom, width, height); }
	}
	/// <summary>
	/// More elements of PrintChartPage whose builder stands in the pieces under another name, read
	/// by content: each builder is the only uncalled one that carries the element's engine call, data
	/// source, SQL table, resource keys or the extra arguments that PrintChartPage hands it, or the
	/// one that fits the element's size (the large / M- / S- forms differ in design width, the sum of
	/// the builder's column widths, as in the block above). Each comment names the evidence.
	/// </summary>
	public sealed partial class LeoPrinting
	{
		// The only uncalled builders with the extra arguments: the "*#*" user template that PrintChartPage
		// leaves unparsed; the KP dasha balance row (PrnBalanceDashaStr, AppendKpBalanceRuns); the Jain
		// and other festival pages of four byte arguments ("FP-Jain-Imp Parv"); the dasha table that runs
		// CallDashaCalc itself as the bound dasha tables do (BuildEntryGrid, of the same signature, runs
		// none).
		private void RenderUserPrediction(double left, double right, double top, double bottom, double width, double height, string text) { RenderPredictionTemplate(left, right, top, bottom, width, height, text); }
		private void AddKpDashaBalance(byte dashaType, byte level, int index, double left, double right, double top, double bottom, double width, double height) { AddDashaBalanceRow(dashaType, level, index, left, right, top, bottom, width, height); }
		private void BuildJainOtherFestivals(byte first, byte second, byte third, byte fourth, double left, double right, double top, double bottom, double width, double height) { LayoutFestivalPages(first, second, third, fourth, left, right, top, bottom, width, height); }
		private void PrintDashaTable(sbyte dashaType, byte level, int index, byte option, double left, double right, double top, double bottom, double width, double height) { BuildDashaGrid3(dashaType, level, index, option, left, right, top, bottom, width, height); }
		// One builder per engine call or data source: the ayanamsa row with the KP ayanamsa forced; the
		// year's eclipses (EclipseSun, EclipseMoon, PrnPanchEclipseRpt); CallBhadra_FP; the day's almanac
		// (CallPanchDetailsForDailyPanchang); CallPanchang1Report; CallPanchang2Report; the header band
		// and one month of the four-month report (CallPanchang4Report); the _FP yoga reports;
		// CallPlanetsSubCalc.
		private void BuildKpAyanamsa(double left, double right, double top, double bottom, double width, double height) { AddPlanetDegreeRow(left, right, top, bottom, width, height); }
		private void BuildEclipseReport(double left, double right, double top, double bottom, double width, double height) { BuildEclipseTable(left, right, top, bottom, width, height); }
		private void BuildBhadraAlmanac(double left, double right, double top, double bottom, double width, double height) { PrintPanchangTable(left, right, top, bottom, width, height); }
		private void BuildDailyPanchang(double left, double right, double top, double bottom, double width, double height) { BuildPanchangGrid8(left, right, top, bottom, width, height); }
		private void BuildPanchangReport1(double left, double right, double top, double bottom, double width, double height) { BuildCalendarGrid3(left, right, top, bottom, width, height); }
		private void BuildPanchangReport2(double left, double right, double top, double bottom, double width, double height) { BuildPanchangPage3(left, right, top, bottom, width, height); }
		private void BuildPanchangMonthReport(double left, double right, double top, double bottom, double width, double height) { RenderMonthPage(left, right, top, bottom, width, height); }
		private void BuildSarvarthSiddhiAlmanac(double left, double right, double top, double bottom, double width, double height) { BuildYogaTable(left, right, top, bottom, width, height); }
		private void RenderKpPlanetSubSmall(double left, double right, double top, double bottom, double width, double height) { BuildPlanetTable5(left, right, top, bottom, width, height); }
		// The festival tables of Delhi and Ujjain, each reading its own table as the bound Kalashtami
		// report does: Festival_Purnima_*, _Sankranti_*, _Shivaratri_*, _Durgashtami_*, _Amavasya_*,
		// Festival_JainChodas, _JainAshtami, _RohiniVrat, _Sikkha and _Jain.
		private void BuildPurnimaReport(double left, double right, double top, double bottom, double width, double height) { BuildCalendarPage5(left, right, top, bottom, width, height); }
		private void BuildSankrantiReport(double left, double right, double top, double bottom, double width, double height) { RenderCalendarGrid(left, right, top, bottom, width, height); }
		private void BuildShivaratriReport(double left, double right, double top, double bottom, double width, double height) { BuildPanchangGrid11(left, right, top, bottom, width, height); }
		private void BuildDurgashtamiReport(double left, double right, double top, double bottom, double width, double height) { BuildCalendarGrid4(left, right, top, bottom, width, height); }
		private void BuildAmavasyaReport(double left, double right, double top, double bottom, double width, double height) { BuildPanchangGrid10(left, right, top, bottom, width, height); }
		private void BuildJainChodasReport(double left, double right, double top, double bottom, double width, double height) { BuildPanchangPage8(left, right, top, bottom, width, height); }
		private void BuildJainAshtamiReport(double left, double right, double top, double bottom, double width, double height) { DrawPanchangPage(left, right, top, bottom, width, height); }
		private void BuildRohiniVratReport(double left, double right, double top, double bottom, double width, double height) { BuildRohiniVratGrid(left, right, top, bottom, width, height); }
		private void BuildSikhFestivals(double left, double right, double top, double bottom, double width, double height) { BuildPanchangPage7(left, right, top, bottom, width, height); }
		private void BuildJainFestivals(double left, double right, double top, double bottom, double width, double height) { BuildFestivalPanel(left, right, top, bottom, width, height); }
		// By the sets they read: the matching pages set MaleSet beside FemaleSet (panchang, planet degrees
		// mirrored over 19 columns, avakhada, birth details); the varshphal pages MaleSet beside
		// VarshPhalSet (birth details), the natal degrees (MaleSet) and the progressed ones
		// (VarshPhalSet).
		private void BuildMatchPanchang(double left, double right, double top, double bottom, double width, double height) { BuildPanchangGrid5(left, right, top, bottom, width, height); }
		private void BuildMatchPlanetDegree(double left, double right, double top, double bottom, double width, double height) { BuildChartPage(left, right, top, bottom, width, height); }
		private void BuildMatchAvakhada(double left, double right, double top, double bottom, double width, double height) { BuildAvakhadaGrid2(left, right, top, bottom, width, height); }
		private void BuildMatchBirthDetails(double left, double right, double top, double bottom, double width, double height) { BuildDetailsGrid(left, right, top, bottom, width, height); }
		private void BuildVarshBirthDetail(double left, double right, double top, double bottom, double width, double height) { BuildPrintLayout16(left, right, top, bottom, width, height); }
		private void BuildVarshNatalDegree(double left, double right, double top, double bottom, double width, double height) { BuildHoroscopePage4(left, right, top, bottom, width, height); }
		private void BuildVarshProgressedDegree(double left, double right, double top, double bottom, double width, double height) { BuildHoroscopeGrid4(left, right, top, bottom, width, height); }
		// The ashtakvarga reductions by their array and width: Trikona (PrnAshtakTableStr[3]) and
		// Ekadhipatya ([4]), each wide (55 + 13 x 45) and narrow for M- (44 + 13 x 32). M-BeforeReduction
		// is the narrow SarvAshtak table of the same widths, S-BeforeReduction the other, transposed one.
		private void BuildTrikonaReductionGrid(double left, double right, double top, double bottom, double width, double height) { BuildAshtakaVargaTable(left, right, top, bottom, width, height); }
		private void BuildTrikonaReductionMedium(double left, double right, double top, double bottom, double width, double height) { BuildAshtakaVargaTableSimple(left, right, top, bottom, width, height); }
		private void BuildEkadhipatyaReductionGrid(double left, double right, double top, double bottom, double width, double height) { RenderAshtakVargaWide(left, right, top, bottom, width, height); }
		private void BuildEkadhipatyaReductionMedium(double left, double right, double top, double bottom, double width, double height) { RenderAshtakVargaNarrow(left, right, top, bottom, width, height); }
		private void BuildBeforeReductionMedium(double left, double right, double top, double bottom, double width, double height) { DrawAshtakTableFixed(left, right, top, bottom, width, height); }
		private void BuildBeforeReductionSmall(double left, double right, double top, double bottom, double width, double height) { DrawAshtakTableFlexible(left, right, top, bottom, width, height); }
		// Chalit: CallChalitDegreesCalc1 (ChalitDegree1); the chalit heading segment (PrnAstroHeader[3]);
		// the two uncalled CallChalitDegreesCalc tables, 320 wide for M- and 260 for S-. Bhava: the house
		// cusp sign and degree table (CallCuspCalc, the columns of the bound Bhava1); KPBhava: the cusp
		// table with star, sub and sub-sub lords, titled PrnAstroHeader[0] as the bound S-KPBhava.
		private void PrintChalitDegree1(double left, double right, double top, double bottom, double width, double height) { BuildCuspTable(left, right, top, bottom, width, height); }
		private void PrintChalitDegreeHeader(double left, double right, double top, double bottom, double width, double height) { PrintHeaderBlock2(left, right, top, bottom, width, height); }
		private void PrintChalitDegreeMedium(double left, double right, double top, double bottom, double width, double height) { BuildChalitGrid(left, right, top, bottom, width, height); }
		private void PrintChalitDegreeSmall(double left, double right, double top, double bottom, double width, double height) { AddChalitTable(left, right, top, bottom, width, height); }
		private void BuildBhavaGrid(double left, double right, double top, double bottom, double width, double height) { AddPlanetTable2(left, right, top, bottom, width, height); }
		private void RenderKpBhavaTable(double left, double right, double top, double bottom, double width, double height) { BuildCuspTable2(left, right, top, bottom, width, height); }
		// The only uncalled five-level friendship table; the one avakhada and the one ghatak table of
		// their trios that draw their own title row; the double-framed SaiLK heading (PrnSaiLKHeadStr);
		// the Teva text (PrnTevaHindiStr, PrnTevaStrHeading); the almanac with the dasha balance row and
		// the same almanac without it.
		private void BuildFiveFoldFriendshipSmall(double left, double right, double top, double bottom, double width, double height) { BuildFriendshipGrid2(left, right, top, bottom, width, height); }
		private void BuildAvakhadaChakra(double left, double right, double top, double bottom, double width, double height) { RenderAvakhadaPanel(left, right, top, bottom, width, height); }
		private void BuildGhatakPanel(double left, double right, double top, double bottom, double width, double height) { BuildPrintLayout12(left, right, top, bottom, width, height); }
		private void DrawAlternateBorderHeading(double left, double right, double top, double bottom, double width, double height) { PrintPlanetCell(left, right, top, bottom, width, height); }
		private void PrintTevaHindiText(double left, double right, double top, double bottom, double width, double height) { AddHoroscopePanel(left, right, top, bottom, width, height); }
		private void BuildPanchangPanel1(double left, double right, double top, double bottom, double width, double height) { BuildPrintLayout10(left, right, top, bottom, width, height); }
		private void BuildPanchangWithoutDasha(double left, double right, double top, double bottom, double width, double height) { BuildPanchangPanel2(left, right, top, bottom, width, height); }
		// By width: the two CallHoraryDetailed pages (540, 460 for M-), the two favourable gems panels
		// (350 for M-, 280 for S-) and the three CallDashaRemediesCalc pages (640; 370 for M-, as the
		// bound M-GemSelectionPrediction-I; 340 for S-).
		private void BuildHoraryAnalysis(double left, double right, double top, double bottom, double width, double height) { BuildHoraryGrid(left, right, top, bottom, width, height); }
		private void BuildHoraryAnalysisMedium(double left, double right, double top, double bottom, double width, double height) { BuildHoraryLayout(left, right, top, bottom, width, height); }
		private void PrintFavourableGemsMedium(double left, double right, double top, double bottom, double width, double height) { BuildGemsPanel(left, right, top, bottom, width, height); }
		private void PrintFavourableGemsSmall(double left, double right, double top, double bottom, double width, double height) { BuildWrappedGemsPanel(left, right, top, bottom, width, height); }
		private void PrintGemSelectionPrediction(double left, double right, double top, double bottom, double width, double height) { BuildDashaRemediesPage(left, right, top, bottom, width, height); }
		private void PrintGemSelectionMedium(double left, double right, double top, double bottom, double width, double height) { BuildHoroscopePage3(left, right, top, bottom, width, height); }
		private void PrintGemSelectionSmall(double left, double right, double top, double bottom, double width, double height) { BuildLayout2(left, right, top, bottom, width, height); }
		// Headings: the second pocket-size header (the bound S-PlanetDegreeHeader prints the first); the
		// "Varshesh" table header. Sahams: the bound VSahamPage1 prints sahams 0-24, so VSahamPage2 is
		// 25-49; the M- pages split them 0-20 and 21-49.
		private void PrintStoneSelectionHeader(double left, double right, double top, double bottom, double width, double height) { PrintPocketHeader(left, right, top, bottom, width, height); }
		private void PrintVarsheshHeader(double left, double right, double top, double bottom, double width, double height) { PrintSahamPage(left, right, top, bottom, width, height); }
		private void BuildSahamTableMedium(double left, double right, double top, double bottom, double width, double height) { DrawFirstSahamPage(left, right, top, bottom, width, height); }
		private void BuildSahamPage2(double left, double right, double top, double bottom, double width, double height) { DrawSecondSahamPage(left, right, top, bottom, width, height); }
		private void BuildSahamPage2Medium(double left, double right, double top, double bottom, double width, double height) { DrawThirdSahamPage(left, right, top, bottom, width, height); }
		// H0PlanetDegree: the degree and strength table of the chart; T_H0PlanetDegree: the one dated now
		// (the transit). S-SunPosition: the ten-row table of the bound SunPosition's resources (lSeasons,
		// PrnBirthDetailStr). FamilyAvakhada: the avakhada of the family chart MonthOffset + 1
		// (SetCharts), as the bound family pages read it.
		private void BuildH0PlanetDegreePanel(double left, double right, double top, double bottom, double width, double height) { BuildStrengthTable2(left, right, top, bottom, width, height); }
		private void BuildTransitH0PlanetDegreePanel(double left, double right, double top, double bottom, double width, double height) { BuildDegreeTable(left, right, top, bottom, width, height); }
		private void BuildSunPositionSmall(double left, double right, double top, double bottom, double width, double height) { BuildDetailsPanel3(left, right, top, bottom, width, height); }
		private void BuildFamilyAvakhadaPanel(double left, double right, double top, double bottom, double width, double height) { BuildAvakhadaPanel2(left, right, top, bottom, width, height); }
		// Jain: the yoga tables of the report calls (the _FP calls are SarvarthSiddhiYoga_FP's); the
		// yearly festivals of "Jain Samvat"; the monthly parv (Jain-K8, -S8, -K14, -S14, Masik Vrat).
		private void BuildJainSarvarthSiddhi(double left, double right, double top, double bottom, double width, double height) { BuildYogaTables(left, right, top, bottom, width, height); }
		private void BuildJainFestivalsVrat(double left, double right, double top, double bottom, double width, double height) { PrintFestivalCalendar(left, right, top, bottom, width, height); }
		private void BuildJainMasikParv(double left, double right, double top, double bottom, double width, double height) { BuildFestivalGrid2(left, right, top, bottom, width, height); }
	}
}
