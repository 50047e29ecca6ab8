namespace Horoscope
{
	/// <summary>
	/// Stand-in (lpd): the page elements that PrintChartPage (LeoPrinting.139.cs) dispatches to and that
	/// no piece holds under these names. The pieces hold some 180 six-argument page builders that
	/// nothing calls, and some of these elements are surely among them under other names, but no
	/// piece shows which builder draws which element (the case labels and the builders' names share
	/// too little), so each element here draws nothing: its page keeps its place and stays empty.
	/// Each takes the arguments PrintChartPage hands it. README names this file.
	/// </summary>
	public sealed partial class LeoPrinting
	{
		private void BuildAmavasyaReport(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscendantOnLatitude10Extended(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscendantOnLatitude10ExtendedNew(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscendantOnLatitude11Extended(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscendantOnLatitude13Extended(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscendantOnLatitude13ExtendedNew(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscendantOnLatitude14Extended(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscendantOnLatitude14ExtendedNew(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscendantOnLatitude15Extended(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscendantOnLatitude16Extended(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscendantOnLatitude17Extended(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscendantOnLatitude19Extended(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscendantOnLatitude1Extended(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscendantOnLatitude1ExtendedNew(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscendantOnLatitude20Extended(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscendantOnLatitude21Extended(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscendantOnLatitude21ExtendedNew(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscendantOnLatitude22Extended(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscendantOnLatitude22ExtendedNew(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscendantOnLatitude23Extended(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscendantOnLatitude23ExtendedNew(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscendantOnLatitude24Extended(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscendantOnLatitude24ExtendedNew(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscendantOnLatitude4Extended(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscendantOnLatitude5Extended(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscendantOnLatitude6Extended(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscendantOnLatitude8Extended(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscendantOnLatitude8ExtendedNew(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscendantOnLatitude9Extended(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscendantOnLatitude9ExtendedNew(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscendantOnLatitudeExtended(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscendantOnLatitudeExtendedNew(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscendantPortrait(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscendantPortraitAlmanac(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscendantPortraitCompact(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscEndingByCity(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscEndingByLatitude(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscEndingByLatitudeExtended(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscEndingByYear(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscEndingByYearExtended(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscEndingCityAlmanac(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscEndingCityCompact(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAscEndingCityExtended(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAvakhadaChakra(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAvakhadaChakraMedium(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildAvakhadaChakraSmall(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildBeforeReductionMedium(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildBeforeReductionSmall(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildBhadraAlmanac(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildBhavaGrid(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildBirthDetailsBlock(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildBirthDetailsBlock1(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildBirthDetailsBlock2(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildBirthDetailsPanel(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildDailyPanchang(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildDurgashtamiReport(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildEclipseReport(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildEkadhipatyaReductionGrid(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildEkadhipatyaReductionMedium(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildEphemerisFestivalReport(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildEphemerisHeader(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildEphemerisMoonReport(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildEphemerisPlanetReport(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildEphemerisPlanetReport1(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildEphemerisRegionalReport(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildEphemerisReport(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildEphemerisReportAlmanac(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildEphemerisReportCompact(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildFamilyAvakhadaPanel(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildFestivalsList(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildFestivalsVratAlmanac(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildFirstNativeDetails(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildFirstNativeDetailsMedium(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildFiveFoldFriendshipSmall(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildGandMoolAlmanac(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildGhatakMedium(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildGhatakPanel(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildGhatakSmall(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildH0PlanetDegreePanel(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildH4PlanetDegree(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildH4PlanetDegreeTransit(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildHarshaBala(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildHarshaBalaMedium(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildHeritagePanel(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildHoraryAnalysis(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildHoraryAnalysisMedium(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildImportantFestivalsList(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildImportantMuhurtaCalendar(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildImportantMuhurtaList(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildImportantMuhurtaList1(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildImportantMuhurtaList2(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildImportantMuhurtaSheet(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildIshtaPhalGraph(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildIshtaPhalMedium(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildIshtaPhalSmall(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildIshtaPhalTable(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildJainAscendantPortrait(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildJainAshtamiReport(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildJainChodasReport(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildJainFestivals(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildJainFestivalsVrat(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildJainImportantMuhurta(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildJainMasikParv(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildJainSarvarthSiddhi(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildKpAyanamsa(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildKpBirthDetails(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildKpBirthDetailsWithSeed(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildMatchAvakhada(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildMatchBirthDetails(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildMatchPanchang(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildMatchPlanetDegree(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildMoonReport(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildMuhurtaReport3(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildMuhurtaReport4(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildMuhurtaReportPage(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildMuslimFestivals(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildPage(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildPanchangMonthReport(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildPanchangPanel1(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildPanchangReport1(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildPanchangReport2(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildPanchangReportHeader(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildPanchangWithoutDasha(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildPanchvargeeyaBala(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildPlanetDegreePanel(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildPlanetDegreePartOne(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildPlanetDegreeSmall(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildPlanetEntryReport(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildPrintPage(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildPurnimaReport(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildRahuKaalMultiCity(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildRahuKaalMultiCityAlmanac(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildRahuKaalMultiCityCompact(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildRahuKaalReport(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildRasiEntryAlmanac(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildRasiEntryReport(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildRetroCombustReport(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildRohiniVratReport(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildSahamPage2(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildSahamPage2Medium(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildSahamTableMedium(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildSankrantiReport(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildSarvarthSiddhiAlmanac(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildSecondNativeDetails(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildSecondNativeDetailsMedium(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildShadbalMedium(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildShadbalSmall(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildShadbalTable(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildShivaratriReport(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildSikhFestivals(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildSunPositionSmall(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildTenthHouseReport(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildTenthHouseReportExtended(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildTenthHouseReportExtendedNew(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildTransitH0PlanetDegreePanel(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildTrikonaReductionGrid(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildTrikonaReductionMedium(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildVarshBirthDetail(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildVarsheshwar(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildVarshFriendship(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildVarshFriendshipMedium(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildVarshNatalDegree(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildVarshPlanetDegree(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildVarshProgressedDegree(double left, double right, double top, double bottom, double width, double height) { }
		private void BuildYearMonthHeader(double left, double right, double top, double bottom, double width, double height) { }
		private void DrawAlternateBorderHeading(double left, double right, double top, double bottom, double width, double height) { }
		private void PrintChalitDegree1(double left, double right, double top, double bottom, double width, double height) { }
		private void PrintChalitDegreeHeader(double left, double right, double top, double bottom, double width, double height) { }
		private void PrintChalitDegreeMedium(double left, double right, double top, double bottom, double width, double height) { }
		private void PrintChalitDegreeSmall(double left, double right, double top, double bottom, double width, double height) { }
		private void PrintFavourableGemsMedium(double left, double right, double top, double bottom, double width, double height) { }
		private void PrintFavourableGemsSmall(double left, double right, double top, double bottom, double width, double height) { }
		private void PrintGemSelectionMedium(double left, double right, double top, double bottom, double width, double height) { }
		private void PrintGemSelectionPrediction(double left, double right, double top, double bottom, double width, double height) { }
		private void PrintGemSelectionSmall(double left, double right, double top, double bottom, double width, double height) { }
		private void PrintStoneSelectionHeader(double left, double right, double top, double bottom, double width, double height) { }
		private void PrintTevaHindiText(double left, double right, double top, double bottom, double width, double height) { }
		private void PrintVarsheshHeader(double left, double right, double top, double bottom, double width, double height) { }
		private void RenderKpBhavaTable(double left, double right, double top, double bottom, double width, double height) { }
		private void RenderKpPlanetSubSmall(double left, double right, double top, double bottom, double width, double height) { }
		private void RenderLalKitabPlanetDegree(double left, double right, double top, double bottom, double width, double height) { }
		private void AddKpDashaBalance(byte dashaType, byte level, int index, double left, double right, double top, double bottom, double width, double height) { }
		private void BuildJainOtherFestivals(byte first, byte second, byte third, byte fourth, double left, double right, double top, double bottom, double width, double height) { }
		private void PrintDashaTable(sbyte dashaType, byte level, int index, byte option, double left, double right, double top, double bottom, double width, double height) { }
		private void PrintTevaChart(byte chartIndex, byte theme, double left, double right, double top, double bottom, double width, double height) { }
		private void RenderUserPrediction(double left, double right, double top, double bottom, double width, double height, string text) { }
	}

	/// <summary>
	/// The elements of PrintChartPage whose builder stands in the pieces under another name: the
	/// element and the builder name the same table (its resource keys or engine call): Kalashtami
	/// (Festival_Kalashtami_*), Dwadasvarga (CallVarshPhalDwadasvarga, PrnDwadasvargaStr), Muslim
	/// months (Festival_MuslimMonth_*, PrnMuslimMonthNm), the Nepali moon ephemeris
	/// (CallEphemeriesNational_NepaliCalendarMoonDegree), the radical number (lNumerologyRadicalNo),
	/// the Tamil/Kerala ephemeris (CallEphemeriesReportTamilKerala), the nakshatra sub-lord report
	/// (CallNakSubLordReport), the Satyanarayana and Pradosh vrat lists (their vrat names), the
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
		private void BuildPradoshReport(double left, double right, double top, double bottom, double width, double height) { RenderCalendarPage(left, right, top, bottom, width, height); }
		private void RenderKarakAwasthaMedium(double left, double right, double top, double bottom, double width, double height) { BuildHoroscopeGrid3(left, right, top, bottom, width, height); }
	}
}
