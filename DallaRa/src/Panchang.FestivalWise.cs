using System;

namespace DallaRa
{
    /// <summary>
    /// The names under which Panchang.FestivalWiseDayRules (PanchangFestivalWise, the dates of one festival over
    /// twenty years) reaches what the other festival pieces hold. Panchang.FestivalWiseJainSamvat does the same job
    /// with hidden strings: it reads the event's row from the festival database by its id, checks
    /// the day against the first and last stored days, splits the row's place text with the same
    /// separator as Panchang.FestivalDateFinder and hands parts 2..4 to the place change; the names below stand on
    /// those same values and bodies.
    /// </summary>
    public partial class Panchang
    {
        // The festival database of Panchang.FestivalDateFinder/Panchang.FestivalWiseJainSamvat/Panchang.MonthWise/Panchang.GroupWise (the event rows), and the separator of
        // an event's place text (Panchang.FestivalDateFinder's separator, Panchang.FestivalWiseJainSamvat's placeSeparator).
        private static string SqlitePath { get { return q.ahw(340677789); } }
        private static string pksStrSplitter { get { return q.ahw(340660479); } }

        // The sort that Panchang.FestivalDateFinder gives every select of DTBinaryFile's tithi rows.
        private static string TithiSortOrder { get { return q.ahw(340683121); } }

        // The time of day at which the day numbers are taken (PanchangNew's, in the same place).
        private const string kFestivalTimeZone = sDefaultTimezone;

        // The place change and its undo around an event with its own place (the pair that Panchang.FestivalDateFinder calls,
        // PanchangNew's ChanageTimeZone/RestoreTimeZone).
        private void StringPathak(string latitude, string longitude, string zone) { ChanageTimeZone(latitude, longitude, zone); }
        private void RestorePathak() { RestoreTimeZone(); }

        // Kind 6, the sun's entry into a sign within the year (Panchang.FestivalDateFinder's kind 6 calls the same
        // body): Panchang.GroupWise's GetSignEntryDay.
        private double Panch(DateTime fromDate, DateTime toDate, int sign) { return GetSignEntryDay(fromDate, toDate, sign); }

        // A day number as the clock hours of its day (the units of MoonSetInDouble it is compared with).
        private double NormalizeTime(ref double DayNum) { return SunriseHours(ref DayNum); }

        // The search's working values: the sunrise of the day being tried, and the count of
        // dates (reset at each search; nothing reads it).
        internal double CurrentSunrise;
        internal int FestivalCounter;

        // The id of the place whose first stored day bounds the search. No file sets it or says
        // which place it is; it stays 0.
        internal int gDefaultPlace;

        // The filters of DTBinaryFile's tithi rows, on the columns that Panchang.FestivalWiseDayRules itself reads
        // (Day as in its own "Tithi = .. AND Day = ..", the serial "Tithi SNo" that SerialOf reads,
        // TithiStart for "rows at or after the sunrise of the fixed date").
        private const string kDayFilter = "Day = ";
        private const string kPreviousTithiFilter = " AND [Tithi SNo] = ";
        private const string kSunriseFilter = "TithiStart >= ";
        private const string kSunriseAndFilter = " AND TithiStart >= ";

        // Rule codes of an event's Iteration text (event data, which does not ship) that the
        // sources name but do not spell: each stands as its own name, so a rule matches only data
        // that names it so. Two are Panchang.MuslimCalendarFestivals's codes of the same windows (MetaDataKeyParser).
        private const string Ka = "Ka";
        private const string UsuallyOccurs = MetaDataKeyParser.UsuallyOccurs;
        private const string kNextSunriseRule = "kNextSunriseRule";
        private const string kMuhurtaRuleSuffix = MetaDataKeyParser.todayCalcButEachLastDay;

        // Panchang.FestivalWiseJain (PanchangFestivalWise_Jain, the same finder over the Jain festival rows) under
        // its own names: the place change pair, kind 6's sign entry of the sun (its month end), the
        // clock hours of a day number, and two working values (a comma setting whose split it does
        // not read, and a count it resets).
        private void FesCal(string latitude, string longitude, string zone) { ChanageTimeZone(latitude, longitude, zone); }
        private void FesCal() { RestoreTimeZone(); }
        private double GetMonthEnd(DateTime fromDate, DateTime toDate, int sign) { return GetSignEntryDay(fromDate, toDate, sign); }
        private double CorrectTime(ref double DayNum) { return SunriseHours(ref DayNum); }
        internal string OptMuhurtaSelectionAyan = string.Empty;
        internal int _InData;
    }
}
