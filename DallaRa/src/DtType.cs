using System;

namespace DallaRa
{
    public struct DtType
    {
        public int Year;
        public int Month;
        public int Day;
        /// <summary>
        /// Converts a day count relative to 2451545 (the offset added below) into Day, Month and
        /// Year; GlobalFunction.ActiveSet.dZone / 360 is added as a fraction of a day before the split into whole day
        /// and fraction.
        /// </summary>
        public void DaysToDate(double Mydaynum)
        {
            double MyDayNumLocal;
            // When DtSettings.ForceDayZero is true the input is ignored and the day number becomes 0, which is below
            // 2299161, so the Julian branch is taken.
            if (DtSettings.ForceDayZero == true)
                MyDayNumLocal = 0;
            else
                MyDayNumLocal = Mydaynum + GlobalFunction.ActiveSet.dZone / 360 + 2451545 + 0.000001;
            double frac = MyDayNumLocal - Math.Floor(MyDayNumLocal);
            MyDayNumLocal = Math.Floor(MyDayNumLocal);
            double mJulGregorianDay;
            // Day numbers below 2299161 get no century correction; from 2299161 on, sshift adds
            // back the dropped leap days.
            if (MyDayNumLocal < 2299161)
                mJulGregorianDay = 0;
            else
                mJulGregorianDay = 1;
            double sshift = mJulGregorianDay * Math.Floor(MyDayNumLocal / 36524.25 - 51.12264);
            double mdaynum = mJulGregorianDay + MyDayNumLocal + sshift - Math.Floor(sshift / 4);
            double a = mdaynum + 1524;
            // The 0.3343 offset keeps b from landing one year late near the start of a year.
            double b = Math.Floor((a) / 365.25 - 0.3343);
            double c = Math.Floor(b * 365.25);
            double c1 = Math.Floor((a - c) / 30.61);
            // frac is added before flooring, so it can only move Day when a - c sits just below a
            // whole number.
            Day = (int)Math.Floor(a - c + frac - Math.Floor(c1 * 30.61));
            // c1 counts months from March; values above 13.5 map to January and February, which
            // belong to the next year, so Year gains 1 when d is below 2.5.
            double d = c1 - 1 - 12 * ((c1 > 13.5) ? 1 : 0);
            Month = (int)d;
            Year = (int)(b + ((d < 2.5) ? 1 : 0) - 4716);
        }
        /// <summary>
        /// Same conversion as the overload above, but the caller's MyOptTCor flag chooses the zero
        /// day number instead of DtSettings.ForceDayZero.
        /// </summary>
        public void DaysToDate(double Mydaynum, bool MyOptTCor)
        {
            double MyDayNum;
            if (MyOptTCor == true)
                MyDayNum = 0;
            else
                MyDayNum = Mydaynum + GlobalFunction.ActiveSet.dZone / 360 + 2451545 + 0.000001;
            double frac = MyDayNum - Math.Floor(MyDayNum);
            MyDayNum = Math.Floor(MyDayNum);
            double mJulGregorianDay;
            if (MyDayNum < 2299161)
                mJulGregorianDay = 0;
            else
                mJulGregorianDay = 1;
            double sshift = mJulGregorianDay * Math.Floor(MyDayNum / 36524.25 - 51.12264);
            double mdaynum = mJulGregorianDay + MyDayNum + sshift - Math.Floor(sshift / 4);
            double a = mdaynum + 1524;
            double b = Math.Floor((a) / 365.25 - 0.3343);
            double c = Math.Floor(b * 365.25);
            double c1 = Math.Floor((a - c) / 30.61);
            Day = (int)Math.Floor(a - c + frac - Math.Floor(c1 * 30.61));
            double d = c1 - 1 - 12 * ((c1 > 13.5) ? 1 : 0);
            Month = (int)d;
            Year = (int)(b + ((d < 2.5) ? 1 : 0) - 4716);
        }
        public string DateToStr()
        {
            // D2 sets only a minimum width, so a four-digit year prints in full, e.g. 05/03/2024.
            return String.Format("{0:D2}/{1:D2}/{2:D2}", Day, Month, Year);
        }
        /// <summary>
        /// Keeps the last two digits of the year; negative years use dots as separators instead of
        /// slashes, so the two cases can be told apart.
        /// </summary>
        public string DateToStrForPanchang()
        {
            if (Year > 0)
                return String.Format("{0:D2}/{1:D2}/{2:D2}", Day, Month, Year % 100);
            else
                return String.Format("{0:D2}.{1:D2}.{2:D2}", Day, Month, Math.Abs(Year) % 100);
        } 
        /// <summary>
        /// Accepts D/M/Y with '/', '-' or '.' separators, or an 8-character DDMMYYYY string; a
        /// separator is tried only while the split so far has yielded one part.
        /// </summary>
        public void StrToDtType(string DateStr)
        {
            try
            {
                string[] Mysplitdat = DateStr.Split(new Char[] { '/' });
                if (Mysplitdat.Length == 1)
                {
                    Mysplitdat = DateStr.Split(new Char[] { '-' });
                }
                if (Mysplitdat.Length == 1)
                {
                    Mysplitdat = DateStr.Split(new Char[] { '.' });
                }
                if (Mysplitdat.Length == 3)
                {
                    Day = Convert.ToInt32(Mysplitdat[0]);
                    Month = Convert.ToInt32(Mysplitdat[1]);
                    Year = Convert.ToInt32(Mysplitdat[2]);
                }
                else
                {
                    // Reached for any split that is not exactly three parts, e.g. "05032024" gives
                    // Day 5, Month 3, Year 2024.
                    Day = Convert.ToInt32(DateStr.Substring(0, 2));
                    Month = Convert.ToInt32(DateStr.Substring(2, 2));
                    Year = Convert.ToInt32(DateStr.Substring(4, 4));
                }
            }
            catch (Exception) { };

        }
        /// <summary>
        /// Sets the local date of a day number (days from Julian day 2451545 less half a day, as
        /// Astronomy.Days gives it), with the zone of GlobalFunction.ActiveSet.
        /// </summary>
        public void NumToDateType(double Mydaynum)
        {
            DaysToDate(Mydaynum);
        }
    }
}
