namespace DallaRa
{
    /// <summary>
    /// The column names of Panchang.MuslimCalendarFestivals's festival tables (PanchangMuslimCalendar_1, another
    /// version's piece). Its result table FestivalMatches is Panchang.MuslimMonthStarts's (PanchangMuslimCalendar): the same
    /// nine columns in the same order and types, read back the same way (Extype as the festival,
    /// MonthVal, FestivalType, JD, Day/Month/Year as the date). The sub-event and binary-row names
    /// after them belong to tables that this version builds otherwise (FillSubEvents, FillBinaryData
    /// have other columns): they stand as their own names, so those selects find nothing.
    /// </summary>
    internal static class DatabaseTable
    {
        internal const string colCode = "ValType";
        internal const string colFestivalName = "WeekVal";
        internal const string colDay = "Day";
        internal const string colMonth = "Month";
        internal const string colYear = "Year";
        internal const string colVaarCode = "JD";
        internal const string colMasa = "Extype";
        internal const string colEventVal = "MonthVal";
        internal const string colFestivalType = "FestivalType";

        internal const string colLKey = "colLKey";
        internal const string colDiff = "colDiff";
        internal const string colPReference = "colPReference";
        internal const string colKeySplits = "colKeySplits";
        internal const string colDaysKM = "colDaysKM";
        internal const string colPCode = "colPCode";
        internal const string colKM = "colKM";
    }

    /// <summary>
    /// The window rules of an event's rule text, as Panchang.MuslimCalendarFestivals names them by position; Panchang.FestivalWiseDayRules
    /// tests the same rules, with the same windows, by their text (themeBase: Sunset, Sunrise, the
    /// fixed-clock rule, DawnPertainsDay, MoonriseFirst, MoonsetFirst; dayBase 1..5 Muhurta 2..6,
    /// nightBase 1..5 Muhurta 22..26, sldeBase/slnBase 1 Muhurta 8/28, dayBase/nightBase 6 the
    /// counted Muhurta 18/38 forms). Position 0 of dayBase, nightBase, sldeBase and slnBase is read
    /// by nothing. Two codes are named in the sources but never spelt (the event data that holds
    /// them does not ship): they stand as their own names.
    /// </summary>
    internal static class MetaDataKeyParser
    {
        internal const string UsuallyOccurs = "UsuallyOccurs";
        internal const string todayCalcButEachLastDay = "todayCalcButEachLastDay";

        internal static readonly string[] themeBase = { "Sunset", "Sunrise", UsuallyOccurs, "DawnPertainsDay", "MoonriseFirst", "MoonsetFirst" };
        internal static readonly string[] dayBase = { null, "Muhurta 2", "Muhurta 3", "Muhurta 4", "Muhurta 5", "Muhurta 6", "Muhurta 18" };
        internal static readonly string[] nightBase = { null, "Muhurta 22", "Muhurta 23", "Muhurta 24", "Muhurta 25", "Muhurta 26", "Muhurta 38" };
        internal static readonly string[] sldeBase = { null, "Muhurta 8" };
        internal static readonly string[] slnBase = { null, "Muhurta 28" };

        // A date as DtType.StrToDtType reads it, and the separator of the festival dates that
        // Panchang.MuslimMonthStarts writes at the same place ("dd/MM/yyyy").
        internal const string formatddMMyyyy = "dd/MM/yyyy";
        internal const string catSplitChar = "/";
    }

    /// <summary>
    /// Panchang.MuslimCalendarFestivals reads its calendar bounds from the main database, where Panchang.MuslimMonthStarts reads its own
    /// bounds at the same step: GlobalFunction.sds_main_db.
    /// </summary>
    internal static class MainForm
    {
        internal static string MainDatabaseFile { get { return GlobalFunction.sds_main_db; } }
    }

    public partial class Panchang
    {
        // Panchang.MuslimCalendarFestivals's place change around an event with its own place (parts 2..4 of its
        // reference text), as Panchang.FestivalDateFinder's ChanageTimeZone/RestoreTimeZone pair.
        private void PreffTextParser(string latitude, string longitude, string zone) { ChanageTimeZone(latitude, longitude, zone); }
        private void PreffTextParser() { RestoreTimeZone(); }
    }
}
