using System;
using System.Data;

namespace DallaRa
{
    /// <summary>
    /// Fields of Panchang that its pieces read and set and Panchang.cs does not declare.
    /// </summary>
    public partial class Panchang
    {
        /// <summary>Sunrise day numbers of the twelve months, by kind, and their counters.</summary>
        internal double[] bbl = new double[12], bbm = new double[12], bbo = new double[12], bbq = new double[12], bbs = new double[12], bbu = new double[12], bbw = new double[12];
        internal int bbn, bbp, bbr, bbt, bbv, bbx;
        /// <summary>The festival strings of the current row.</summary>
        internal string FestivalTypeList = string.Empty;
        /// <summary>The row of DTBinaryFile that the last read reached, and its sunrise.</summary>
        internal int BinaryFileRow;
        internal double CurrentSunRise;
        /// <summary>Working tables: the sub-events (SubEventsTable), rows read from PanchangData (PanchangDataRows), matches (FestivalMatches).</summary>
        internal DataTable SubEventsTable = new DataTable(), PanchangDataRows = new DataTable(), FestivalMatches = new DataTable();
        /// <summary>Name lists (samvatsara, nakshatra, ...) that the string properties set.</summary>
        internal string[] KaranNames, YogaNames, RasiNames3, RasiNames, NakshatraNames;
        /// <summary>The reader of the transit data.</summary>
        internal AccessingBinaryFile TransitFile;
        internal byte bcm;
        /// <summary>The active set's latitude, longitude and zone as text, kept while another place is used.</summary>
        internal string SavedLatitude, SavedLongitude, SavedZone;
        internal double TransitStartDegree;
        /// <summary>The sunrise that the current search starts from.</summary>
        internal double dblSunRise;
    

        /// <summary>
        /// A day number as clock hours from the local midnight that begins the day of sunRiseTime,
        /// so an end after the next midnight reads past 24 (26.5 is 02:30 the next day).
        /// </summary>
        internal double BdltoDou(ref double DayNum)
        {
            double zone = GlobalFunction.ActiveSet.dZone / 360d;
            return (DayNum + zone - Math.Floor(sunRiseTime + zone)) * 24d;
        }

        /// <summary>Rounds clock hours to the whole minute.</summary>
        internal void AscdeltoDou(ref double Hours)
        {
            Hours = Math.Round(Hours * 60d) / 60d;
        }

        // The names under which Panchang.DailyPanchangDetails (the daily panchang details) takes the same steps as
        // BdltoDou / AscdeltoDou / FormatClockTime: day number to clock hours, rounded to the minute,
        // as "HH:MM" text.
        internal double JulianToHours(ref double DayNum) { return BdltoDou(ref DayNum); }
        internal void ConvertTime(ref double Hours) { AscdeltoDou(ref Hours); }
        internal void ConvertTime(double Value, out string Text) { FormatClockTime(Value, out Text); }
        // Panchang.WebAppPanchDetails (the web app's lines of the same day) takes the same three steps as CalcSun and TimeStr.
        internal double CalcSun(ref double DayNum) { return BdltoDou(ref DayNum); }
        internal void TimeStr(ref double Hours) { AscdeltoDou(ref Hours); }
        internal void TimeStr(double Value, out string Text) { FormatClockTime(Value, out Text); }
        // Panchang.AppPanchDetailsTable (the app's table of the same day) under its own names for the same three steps.
        internal double ConvertTTJDToJD(ref double DayNum) { return BdltoDou(ref DayNum); }
        internal void CountTimeZone(ref double Hours) { AscdeltoDou(ref Hours); }
        internal void Jd2str(double Value, out string Text) { FormatClockTime(Value, out Text); }

        // The names under which the calendar pieces (Panchang.EphemerisAndPanchang4Report, Panchang.MonthWise) call the first two above.
        internal double CalculateRashiFirstTime(ref double DayNum) { return BdltoDou(ref DayNum); }
        internal void AdjustEndingTime(ref double Hours) { AscdeltoDou(ref Hours); }

        /// <summary>The first day of the ephemeris reports: the day given.</summary>
        internal DateTime AddPanchangStartDays(DateTime StartDate)
        {
            return StartDate;
        }

        /// <summary>
        /// The solar calendar of a date (calendar modes 1 to 7): the month is the sidereal sign of
        /// the sun at the date's sunrise (1 Mesha .. 12 Meena), the day counts from the day on
        /// whose sunrise the sun was first in that sign, Saka years begin at Mesha and Samvat is
        /// Saka + 135. Sets the fields that ByWeek sets for the national calendar.
        /// </summary>
        private void SolarCalendar(DtType d)
        {
            Astronomy astro = new Astronomy();
            double rise = astro.SunRise(astro.MidnightDayNum(d));
            int sign = (int)Math.Floor(astro.CalcDegreePanchang(1, rise) / 30d);
            int day = 1;
            double r = rise;
            while (day < 33)
            {
                r = astro.SunRise(r - 0.5);
                if ((int)Math.Floor(astro.CalcDegreePanchang(1, r) / 30d) != sign)
                    break;
                day++;
            }
            spareInt3 = sign + 1;
            spareInt4 = day;
            spareInt5 = d.Year - ((spareInt3 >= 10 && d.Month <= 4) ? 79 : 78);
            spareInt6 = spareInt5 + 135;
            double next = rise;
            int length = day;
            while ((int)Math.Floor(astro.CalcDegreePanchang(1, next) / 30d) == sign && length < 33)
            {
                next = astro.SunRise(next + 1.5);
                length++;
            }
            spareInt7 = length - 1;
        }

        void Surya(DtType d, TmType t) { SolarCalendar(d); }
        void SauramSGU(DtType d, TmType t) { SolarCalendar(d); }
        void DrikSGU(DtType d, TmType t) { SolarCalendar(d); }
    

        /// <summary>A day number (or, below 100, clock hours) as clock time "HH:MM".</summary>
        internal void FormatClockTime(double Value, out string Text)
        {
            double hours = Math.Abs(Value) > 100 ? new Astronomy().TimeNum(Value) : Value;
            int minutes = (int)Math.Round(hours * 60);
            Text = string.Format("{0:D2}:{1:D2}", minutes / 60, minutes % 60);
        }

        /// <summary>A longitude as degrees and minutes within its sign, "DD:MM".</summary>
        internal void FormatDegreeToString(double Degree, out string Text)
        {
            double inSign = Astronomy.Modulo(Degree, 30);
            int minutes = (int)Math.Floor(inSign * 60);
            Text = string.Format("{0:D2}:{1:D2}", minutes / 60, minutes % 60);
        }

        /// <summary>The sunset of the day of a sunrise.</summary>
        internal double CalculateSetTime(ref double SunRise)
        {
            return new Astronomy().SunSet(SunRise);
        }

        /// <summary>
        /// The conjunction (new moon) that lies Elongation degrees of the moon's lead back from Day
        /// (a negative value looks forward; 360 is a whole month): Day becomes its moment and
        /// Elongation the sun's sidereal longitude at it, whose sign names the lunar month.
        /// </summary>
        internal void FindConjunction(ref double Day, ref double Elongation)
        {
            Astronomy astro = new Astronomy();
            double t = Day - Elongation * 29.530589 / 360;
            for (int i = 0; i < 10; i++)
            {
                double[] deg = astro.CalcPlnDegreeSayan(t, 1);
                double lead = Astronomy.Modulo(deg[2] - deg[1] + 180, 360) - 180;
                if (Math.Abs(lead) < 1e-6)
                    break;
                // The moon gains about 12.19 degrees a day on the sun.
                t -= lead / 12.19;
            }
            Day = t;
            Elongation = Astronomy.Modulo(astro.CalcPlnDegreeSayan(t, 1)[1], 360);
        }
    }

    /// <summary>What CalculateTransit follows: 1 the sun, 2 the moon (signs, nakshatras), 3 moon less sun (tithi, karana), 4 moon plus sun (yoga).</summary>
    internal enum Body
    {
        Sun = 1, Nakshatra = 2, Moon = 3, SunMoon = 4
    }

    /// <summary>The direction CalculateTransit searches in.</summary>
    internal enum Directions
    {
        ANY_DIRECTION = 1
    }
}
