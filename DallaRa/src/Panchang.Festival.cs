using System;
using System.Collections;
using System.Data;

namespace DallaRa
{
    /// <summary>
    /// The festival pieces (Panchang.FestivalDateFinder, Panchang.MonthWise, Panchang.GroupWise, PanchangNew) call one another under other names;
    /// each name here calls the body that another piece holds (same parameters, same job).
    /// </summary>
    public partial class Panchang
    {
        // Panchang.YearlyFestivalReport's yearly report: its festival table is the finder's match table (FestivalMatches, which
        // Panchang.MonthWise and Panchang.GroupWise set up the same way before the finder runs), RetrieveFestivalList the finder.
        private DataTable festivalTable { get { return FestivalMatches; } set { FestivalMatches = value; } }

        private int RetrieveFestivalList(ref DtType startDate, out Hashtable names, out Hashtable dates, out Hashtable months, out Hashtable orders, out Hashtable weekdays, byte language, ref DtType workDate, DateTime referenceDate, DateTime baseDate, DateTime rangeStart, DateTime rangeEnd)
        {
            return FindFestivals(ref startDate, out names, out dates, out months, out orders, out weekdays, language, ref workDate, referenceDate, baseDate, rangeStart, rangeEnd);
        }

        /// <summary>
        /// Panchang.YearlyFestivalReport's bounds of the stored sunrise data, as PanchangNew reads them: the first and
        /// the last METDAYS of Time Metronome's UJJAINMETRONOME.
        /// </summary>
        private static class Queries
        {
            internal const string SunRiseForPidayto = "SELECT MIN(METDAYS) FROM UJJAINMETRONOME";
            internal const string SunRiseForPidayFrom = "SELECT MAX(METDAYS) FROM UJJAINMETRONOME";
            internal const string SunRise2000Query = "Time Metronome";
        }

        private int PanchangMahCalculation(ref DtType startDate, out Hashtable names, out Hashtable dates, out Hashtable months, out Hashtable orders, out Hashtable weekdays, byte language, ref DtType workDate, DateTime referenceDate, DateTime baseDate, DateTime rangeStart, DateTime rangeEnd)
        {
            return FindFestivals(ref startDate, out names, out dates, out months, out orders, out weekdays, language, ref workDate, referenceDate, baseDate, rangeStart, rangeEnd);
        }

        /// <summary>The karana of a half-tithi slot 0..59 (0 Kimstughna = 10, 57..59 = 7..9, else the movable 0..6), as Panchang.cs maps it.</summary>
        private byte KaranaOfSlot(byte slot)
        {
            return (byte)(slot == 0 ? 10 : slot > 56 ? slot - 50 : (slot - 1) % 7);
        }

        // PanchangNew: the month, adhik flag and year values of a day (Panchang.LunarMonthAndTimeDetails's GetMPK, which
        // leaves spareInt3/6/8/9 as PanchangNew reads them).
        private void TmToSun(DtType day, TmType time) { GetMPK(day, time); }

        // PanchangNew's time of day for a date (CalendarLunarToGregorian uses 12:00 at the same place)
        // and the metronome table's columns (its own query names them: METDAYS, METSAVREDHACHIT).
        private const string sDefaultTimezone = "12:00:00";
        private const string clmMetroMetDays = "METDAYS";
        private const string clmMetroSavreDhac = "METSAVREDHACHIT";
    }
}
