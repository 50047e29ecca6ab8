-- Schema of the main program's SQLite databases (Horoscope), in its plainest working form:
-- the tables and columns that the program's SQL names. Each "-- database: Name" line starts the
-- statements of the database that DallaRa.DBModule opens by that name (Name.db in DBModule.DBPath).
-- The rows (festival lists, prediction texts, transit tables, masters) are product data: the tables
-- stand empty until a user adds rows (an INSERT line seeds the one theme that DrariVo's header
-- needs selected). Log tables of LeoUser are made by DBModule.CreateTable.
-- database: LeoMaster
CREATE TABLE IF NOT EXISTS [Astrology_Master] ([AOCS], [AOFS], [category], [DisplayFlag], [f2], [f3], [f4], [IsDefault], [ModifyDate], [SchLang], [SchLangCode], [Value]);
CREATE TABLE IF NOT EXISTS [Ayanamsa_Master] ([category], [DisplayFlag], [f2], [f3], [f4], [Modifydate], [Value]);
CREATE TABLE IF NOT EXISTS [chartstyle] ([active], [ChartStyleName]);
CREATE TABLE IF NOT EXISTS [CityLatLongForFS_Hindi] ([SNo]);
CREATE TABLE IF NOT EXISTS [CityLatLongForPanchang] ([SNo]);
CREATE TABLE IF NOT EXISTS [Colormaster] ([DisplayFlag], [Schname], [SchSelected], [Schvalue]);
INSERT INTO [Colormaster] VALUES (0, 'Standard', 'True', 'White,Black,Black,White,Black,White,Black,White,Black,White,Black,Black,Black,Black,Black,Black,Black,White,White,White,White,White,White,Black,Black,Black,White,Black,White,Black,Black,White,White,White,Black,Black');
CREATE TABLE IF NOT EXISTS [EclipseMoon] ([Start_Date]);
CREATE TABLE IF NOT EXISTS [EclipseSun] ([Start_Date]);
CREATE TABLE IF NOT EXISTS [EventMaster] ([AdhikMahRule], [EventCategory], [EventID], [EventName], [EventText], [EventTextH], [EventVal], [GroupID], [MasikFestivalFlag], [ModifyDate], [Place], [SpecialRule]);
CREATE TABLE IF NOT EXISTS [Events] ([Events], [ModifyDate], [Name], [SubEvents]);
CREATE TABLE IF NOT EXISTS [Festival_Amavasya_Delhi] ([year]);
CREATE TABLE IF NOT EXISTS [Festival_Amavasya_Ujjain] ([year]);
CREATE TABLE IF NOT EXISTS [Festival_Christian_Delhi] ([year]);
CREATE TABLE IF NOT EXISTS [Festival_Durgashtami_Delhi] ([year]);
CREATE TABLE IF NOT EXISTS [Festival_Durgashtami_Ujjain] ([year]);
CREATE TABLE IF NOT EXISTS [Festival_Ekadashi_Delhi] ([year]);
CREATE TABLE IF NOT EXISTS [Festival_Ekadashi_Ujjain] ([year]);
CREATE TABLE IF NOT EXISTS [Festival_Eph_Delhi] ([year]);
CREATE TABLE IF NOT EXISTS [Festival_Eph_Ujjain] ([year]);
CREATE TABLE IF NOT EXISTS [Festival_GaneshChaturthi_Delhi] ([year]);
CREATE TABLE IF NOT EXISTS [Festival_GaneshChaturthi_Ujjain] ([year]);
CREATE TABLE IF NOT EXISTS [Festival_Jain_Delhi] ([year]);
CREATE TABLE IF NOT EXISTS [Festival_JainAshtami_Delhi] ([year]);
CREATE TABLE IF NOT EXISTS [Festival_JainChodas_Delhi] ([year]);
CREATE TABLE IF NOT EXISTS [Festival_Jayanti_Delhi] ([year]);
CREATE TABLE IF NOT EXISTS [Festival_Kalashtami_Delhi] ([year]);
CREATE TABLE IF NOT EXISTS [Festival_Kalashtami_Ujjain] ([year]);
CREATE TABLE IF NOT EXISTS [Festival_Muslim_Delhi] ([year]);
CREATE TABLE IF NOT EXISTS [Festival_MuslimMonth_Delhi] ([year]);
CREATE TABLE IF NOT EXISTS [Festival_Pradosh_Delhi] ([year]);
CREATE TABLE IF NOT EXISTS [Festival_Pradosh_Ujjain] ([year]);
CREATE TABLE IF NOT EXISTS [Festival_Purnima_Delhi] ([year]);
CREATE TABLE IF NOT EXISTS [Festival_Purnima_Ujjain] ([year]);
CREATE TABLE IF NOT EXISTS [Festival_RohiniVrat_Delhi] ([year]);
CREATE TABLE IF NOT EXISTS [Festival_Sankranti_Delhi] ([year]);
CREATE TABLE IF NOT EXISTS [Festival_Sankranti_Ujjain] ([year]);
CREATE TABLE IF NOT EXISTS [Festival_Satyanarayan_Delhi] ([year]);
CREATE TABLE IF NOT EXISTS [Festival_Satyanarayan_Ujjain] ([year]);
CREATE TABLE IF NOT EXISTS [Festival_Shivaratri_Delhi] ([year]);
CREATE TABLE IF NOT EXISTS [Festival_Shivaratri_Ujjain] ([year]);
CREATE TABLE IF NOT EXISTS [Festival_Sikkha_Delhi] ([year]);
CREATE TABLE IF NOT EXISTS [Festival_SomPradosh_Delhi] ([year]);
CREATE TABLE IF NOT EXISTS [FontCategoryMaster] ([FontCategoryName], [FontCode], [FontList]);
CREATE TABLE IF NOT EXISTS [Fontmaster] ([DisplayFlag], [ModifyDate], [schlang], [SchLangCode], [Schname], [SchSelect], [Schval]);
CREATE TABLE IF NOT EXISTS [LangTransCharSet] ([Destination_font_name], [RightReplaceWith], [RightShiftChar], [Source_font_name]);
CREATE TABLE IF NOT EXISTS [LeoPalmAO] ([OptName], [Set0], [Set1]);
CREATE TABLE IF NOT EXISTS [LinkedTable] ([Bengali], [English], [Gujarati], [Hindi], [Malayalam], [Marathi], [Nepali], [Oriya], [Punjabi], [Spanish], [Tables], [Tamil], [Telugu], [Thai]);
CREATE TABLE IF NOT EXISTS [MassOfPlanets] ([Jup], [Mar], [Mer], [Mon], [Sat], [SelectFlag], [Sun], [Ven]);
CREATE TABLE IF NOT EXISTS [ModelMaster] ([DisplayFlag], [ModelName], [PackageNo], [StartPageNo], [value]);
CREATE TABLE IF NOT EXISTS [MuhurthaAccess] ([AuspiciousTithi], [AuspiciousYoga], [CategoryIndex], [ChandraBala], [Chaugharia], [Direction_TimeSetting], [Eclipse], [FromTime], [Hora], [InauspiciousTithi], [InauspiciousYoga], [InfoE], [InfoH], [Karan], [LagnaNature], [MahPaksh], [MoonInHouse], [MoonInSign], [Nakshatra], [Period], [PlanetCombust], [PlanetInHouse], [RahuKaal], [SpecialCheck], [SubCategory], [SubCategoryH], [SubCategoryOriya], [SubIndex], [SunInSign], [SunInSign_Sayan], [SuryaBala], [TaraBala], [Tithi], [ToTime], [Vaar], [VastuSpecial], [VivahSpecial], [YatraSpecialCheck], [Yoga]);
CREATE TABLE IF NOT EXISTS [MuhurthaMaster] ([Category], [CategoryIndex], [SubCategory], [SubIndex], [Text]);
CREATE TABLE IF NOT EXISTS [Page_Binding] ([DisplayFlag], [Margin], [Modifydate], [orientation], [PageType], [value]);
CREATE TABLE IF NOT EXISTS [PageDesign_SetUpMaster] ([DisplayFlag], [PageSize], [PageType], [PaperName]);
CREATE TABLE IF NOT EXISTS [PageDesignMaster] ([DesignName], [DisplayFlag]);
CREATE TABLE IF NOT EXISTS [PageMaster] ([DisplayFlag], [GroupName], [Location], [PackageNo], [PageFooter], [PageHeader], [PageName], [PageSize], [Remarks], [Sizes], [Value]);
CREATE TABLE IF NOT EXISTS [PageSetUp] ([DisplayFlag], [Modifydate], [PageType], [value]);
CREATE TABLE IF NOT EXISTS [PanchangHouseMuhurat] ([Date], [Month], [MuhuratName], [MuhuratType], [SNo], [Time], [Year]);
CREATE TABLE IF NOT EXISTS [PredictionKeys] ([Key], [KeyInput], [Value], [DebtsNo]);
CREATE TABLE IF NOT EXISTS [PredictionTableGroup] ([Bengali], [English], [GroupName], [Gujarati], [Hindi], [Malayalam], [Marathi], [Nepali], [Oriya], [Punjabi], [Spanish], [Tables], [Tamil], [Telugu], [Thai]);
CREATE TABLE IF NOT EXISTS [Printer_Master_New] ([Binding], [Cascading], [DisplayFlag], [ModifyDate], [Orientation], [Page_Print], [Printer_Name], [Printer_Type], [Printing_Mode], [Sequencing], [Stack], [Stappling], [Total_Pages]);
CREATE TABLE IF NOT EXISTS [PrintingStyle] ([AddToPageNo], [Ashtakvarga], [Ashtottari], [Ayanamsa], [Calender], [ChartDeg], [ChartStyle], [Combust], [DisplayBorder], [DisplayColor], [DisplayFlag], [EndPage], [ForKPAyan], [HouseAsPer], [HouseDeg], [LanguageCode], [MatchingStyle], [ModifyDate], [Paper], [PaperSide], [PlanetOrder], [PrintBorder], [PrintColor], [PrinterType], [PrintFont], [Rahu], [RasiOrder], [StyleName], [StylesForChartDesign], [TableFormat], [Varshphal]);
CREATE TABLE IF NOT EXISTS [PrintingText_Master] ([ColorSch], [DisplayFlag], [FontSch], [IsDefault], [ModifyDate], [SchLang], [SchLangCode], [TextAlign], [TextName], [Value]);
CREATE TABLE IF NOT EXISTS [ResearchData] ([ColumnName], [Dasha_House_Rasi], [DataBaseName], [EventColumnName], [EventName], [GroupName], [LagnaRashiFilter], [PathArray], [PathName], [SubGroupColors], [SubGroupName]);
CREATE TABLE IF NOT EXISTS [ResearchTransitTable] ([HelioDegree], [PlanetDegree], [SNo], [TrDate]);
CREATE TABLE IF NOT EXISTS [ScreenMaster] ([DisplayFlag], [PackageNo], [Screens], [ScreenSize]);
CREATE TABLE IF NOT EXISTS [setdetails] ([SetBuffer], [setdetails], [setno]);
CREATE TABLE IF NOT EXISTS [StatisticsRulesMaster] ([RuleNo]);
CREATE TABLE IF NOT EXISTS [StyleMaster] ([BorderName], [BorderType], [Chart], [DesignName], [DisplayFlag], [Style]);
CREATE TABLE IF NOT EXISTS [TabData] ([HeaderLanguage], [PackageType], [PageLanguage], [TemplateName]);
CREATE TABLE IF NOT EXISTS [TableIndexGroup] ([DisplayAs_H], [GroupMember]);
CREATE TABLE IF NOT EXISTS [thememaster] ([themes], [selected], [color]);
INSERT INTO [thememaster] VALUES ('Standard', 'True', '139#69#19,255#255#255,255#255#255,0#0#0');
CREATE TABLE IF NOT EXISTS [TimeCorrection] ([Code], [FromDate], [ModifyDate], [TCor], [TCorZone]);
CREATE TABLE IF NOT EXISTS [TransitEclipseNakshatra] ([SNo], [EclipseNo], [RecNo], [Nakshatra], [StartDate], [EndDate]);
CREATE TABLE IF NOT EXISTS [TransitHeader] ([EndDate], [EndDateStr], [FileType], [StartDate], [StartDateStr], [TotalRec]);
CREATE TABLE IF NOT EXISTS [TransitJupiterInLeoSign] ([SNo], [StartDate], [EndDate]);
CREATE TABLE IF NOT EXISTS [TransitKrantiSamya] ([SNo], [StartDate], [EndDate]);
CREATE TABLE IF NOT EXISTS [TransitMasterEclipse] ([SNo], [StartDate], [EndDate], [Percent], [EclipseType], [Eclipse], [VisibleIn], [VisibleInH], [VisibleInIndia]);
CREATE TABLE IF NOT EXISTS [TransitMasterRec1_2000] ([SNo], [Date], [Value]);
CREATE TABLE IF NOT EXISTS [TransitMasterRec2_2000] ([SNo], [Date], [Value]);
CREATE TABLE IF NOT EXISTS [TransitMasterRec3_2000] ([SNo], [Date], [Value]);
CREATE TABLE IF NOT EXISTS [TransitMasterRec4_2000] ([SNo], [Date], [Value]);
CREATE TABLE IF NOT EXISTS [Translation] ([Source_font_name], [destination_font_name], [source_font_string], [destination_font_string], [source_font_num], [destination_font_num]);
CREATE TABLE IF NOT EXISTS [UserTemplate] ([column], [columnspan], [columnwidth], [DisplayFlag], [extraoptions], [languagecode], [ModifyDate], [optmain], [optsub], [optsubsub], [Package], [packageno], [Pagedesign], [Research_Type], [row], [rowheight], [rowspan], [screenheight], [screenwidth], [setno], [templatename]);
CREATE TABLE IF NOT EXISTS [Descriptions] ([Key], [Value]);
CREATE TABLE IF NOT EXISTS [HoraryMaster] ([Category], [CategoryNo], [House], [LanguageCode], [Planet], [Question]);
CREATE TABLE IF NOT EXISTS [LanguageText] ([Idx], [Language], [Text]);
CREATE TABLE IF NOT EXISTS [LKVarshTable] ([Age], [House], [VarshHouse]);
CREATE TABLE IF NOT EXISTS [WordTranslation] ([LanguageCode], [Translation], [Word]);
-- database: ChartMaster
CREATE TABLE IF NOT EXISTS [BorderDesign] (BorderName TEXT, BorderW INTEGER, BorderH INTEGER, InnerX INTEGER, InnerY INTEGER, InnerW INTEGER, InnerH INTEGER, SelectedFlag INTEGER, ChartStyle, Extension);
CREATE TABLE IF NOT EXISTS [ChartDesign] (ChartStyle TEXT, PopulationName TEXT, LineColor TEXT, LineStyle TEXT, LineWidth INTEGER, ObjectName TEXT, ObjectSeq INTEGER, DesignName TEXT, ChartX INTEGER, ChartY INTEGER, ChartW INTEGER, ChartH INTEGER, X1 INTEGER, Y1 INTEGER, X2 INTEGER, Y2 INTEGER, Polygon TEXT, ImgName TEXT, DefaultFlag INTEGER);
CREATE TABLE IF NOT EXISTS [ChartPopMaster] (PopulationName TEXT, HouseNo INTEGER, Population INTEGER, PopulationNo INTEGER, X INTEGER, Y INTEGER, FontSize INTEGER, LanguageCode INTEGER, Align TEXT, Angle INTEGER, Width INTEGER, Height INTEGER);
CREATE TABLE IF NOT EXISTS [FrameDesign] (LineColor TEXT, LineStyle TEXT, LineWidth INTEGER, ObjectName TEXT, ObjectSeq INTEGER, DesignName TEXT, FrameX INTEGER, FrameY INTEGER, FrameW INTEGER, FrameH INTEGER, X1 INTEGER, Y1 INTEGER, X2 INTEGER, Y2 INTEGER, Polygon TEXT, ImgName TEXT, DefaultFlag INTEGER);
-- database: LeoStatistics
CREATE TABLE IF NOT EXISTS [StatisticsData] ([ColumnName], [DataBaseName], [EventColumnName], [EventName], [GroupName], [LagnaRashiFilter], [PathArray], [PathName], [SubGroupColors], [SubGroupName]);
CREATE TABLE IF NOT EXISTS [StatisticsRulesMaster] ([EffectOfYoga], [GroupName], [ModifyDate], [Refs], [Remarks], [RuleLanguage], [RuleNo], [RuleText], [Shloka], [SubGroupName]);
-- database: LeoChart
CREATE TABLE IF NOT EXISTS [ChartMaster] ([SNo]);
-- database: Research\LeoResearch
CREATE TABLE IF NOT EXISTS [ResearchFormula] ([RuleName], [RuleNo], [Filter], [Sex], [ChartType], [ResearchType], [CalculationOptions], [SNo], [Comments], [DataBaseName], [PathName], [PathArray], [EventName], [EventColumnName], [DataBaseOption], [GroupName], [GroupColumnName], [SubGroupName], [FilterOption], [Degree], [GroupIndex], [FixedArray], [PV], [IsSelected]);
-- database: LeoPredictionEditor
CREATE TABLE IF NOT EXISTS [EditedPrediction] ([LanguageCode], [ModifyDate], [Name], [PageIndex], [PageName], [SrNo], [Text]);
-- database: LeoTemplate
CREATE TABLE IF NOT EXISTS [SetDetails] ([SetDetails], [SetNo]);
-- database: LeoEnglish
CREATE TABLE IF NOT EXISTS [MuhurthaMaster] ([Category], [CategoryIndex], [SubCategory], [SubIndex], [Text]);
CREATE TABLE IF NOT EXISTS [TableHeader] ([Header], [Idx], [TableName]);
CREATE TABLE IF NOT EXISTS [TableNotes] ([Idx], [Notes], [TableName]);
-- database: Eclipse
CREATE TABLE IF NOT EXISTS [tblSolarEclipse] ([Grahantype], [MuDayNum], [SunMoon], [Tmax], [Tmin]);
CREATE TABLE IF NOT EXISTS [tblLunarEclipse] ([IsNakGrahan], [MuDayNum], [NakshatraBeg], [Tmax], [Tmin]);
-- database: RootTable
CREATE TABLE IF NOT EXISTS [Lists_NewMoonJupInLeo] ([NewMoonEnd], [NewMoonStart]);
-- database: 2014.db3
CREATE TABLE IF NOT EXISTS [2014ChoughdyakChete] ([ChoughdyakEnd], [ChoughdyakStart]);
CREATE TABLE IF NOT EXISTS [2014ChoughdyakEnd] ([ChoughdyakEnd]);
CREATE TABLE IF NOT EXISTS [2014ChoughdyakStart] ([ChoughdyakStart]);
-- database: Muhurta
CREATE TABLE IF NOT EXISTS [Muhurta] ([MuDayNum], [SunrisePrevDay], [Tower]);
-- database: MaleTransitData
CREATE TABLE IF NOT EXISTS [transitdata] ([TransitDate], [TransitHelioDegree], [TransitPlanetDegree]);
-- database: TransitPlanetLongitude
CREATE TABLE IF NOT EXISTS [TransitPlanetLongitude] ([Date], [HelioDegree], [PlanetDegree]);
-- database: PanchangData
CREATE TABLE IF NOT EXISTS [Festival] ([DayOfMonth], [PakDay], [PakDayPray], [PakDayPrayCaption], [PakDayPrayFest], [PakDayValue], [PakDayWD], [PakValueCaption], [RID_UNIQUE], [Season], [SeasonCaption]);
CREATE TABLE IF NOT EXISTS [panchang] ([detil], [Riserasi_New]);
CREATE TABLE IF NOT EXISTS [PanchangContent] ([Caption], [FestStrings], [FestType], [masno], [subevents]);
CREATE TABLE IF NOT EXISTS [panchangfull] ([detil], [Riserasi_New], [Riserasinew]);
CREATE TABLE IF NOT EXISTS [panchangwkd] ([detil], [Riserasi_New], [year]);
CREATE TABLE IF NOT EXISTS [profile] ([OTHER_LANGUAGE], [REG_LANGUAGE]);
