using System;

namespace DallaRa
{
    /// <summary>
    /// A clock time (hour, minute, second) as the engine and the programs pass it around.
    /// </summary>
    public struct TmType
    {
        public int Hour;
        public int Minute;
        public int Second;

        /// <summary>
        /// A fourth part of the time that BirthDetails clears after the three others; nothing
        /// reads it, and the engine keeps no part below the second, so it holds none (a property,
        /// so that a time whose hour, minute and second are set stays fully assigned).
        /// </summary>
        public int Extra { get { return 0; } set { } }

        /// <summary>
        /// Reads "HH:MM:SS", "HH:MM" or "HH:MM AM"; an AM or PM suffix moves the hour to the 24-hour clock.
        /// </summary>
        public void StrToTmType(string TimeStr)
        {
            try
            {
                string s = TimeStr.Trim().ToUpper();
                int add = -1;
                if (s.EndsWith("AM") || s.EndsWith("PM"))
                {
                    add = s.EndsWith("PM") ? 12 : 0;
                    s = s.Substring(0, s.Length - 2).Trim();
                }
                string[] parts = s.Split(new char[] { ':', '.' });
                Hour = Convert.ToInt32(parts[0]);
                Minute = parts.Length > 1 ? Convert.ToInt32(parts[1]) : 0;
                Second = parts.Length > 2 ? Convert.ToInt32(parts[2]) : 0;
                if (add >= 0)
                    Hour = Hour % 12 + add;
            }
            catch (Exception) { }
        }

        public void StrToTmTypeAMPM(string TimeStr)
        {
            StrToTmType(TimeStr);
        }

        /// <summary>Hours and minutes, "HH:MM".</summary>
        public string TimeToStr()
        {
            return String.Format("{0:D2}:{1:D2}", Hour, Minute);
        }

        /// <summary>Hours, minutes and seconds, "HH:MM:SS".</summary>
        public string TimeToStrFull()
        {
            return String.Format("{0:D2}:{1:D2}:{2:D2}", Hour, Minute, Second);
        }

        /// <summary>The time in decimal hours.</summary>
        public double StrToDec()
        {
            return Hour + Minute / 60d + Second / 3600d;
        }

        /// <summary>
        /// For a zone held as a time ("05:30:00"): the clock hours (0..24) of a day number in that zone.
        /// </summary>
        public double NumToHours(double Mydaynum)
        {
            double d = Mydaynum + StrToDec() / 24d;
            return (d - Math.Floor(d)) * 24d;
        }

        public void NumToTmType(double Mydaynum)
        {
            NumToTimeType(Mydaynum);
        }

        /// <summary>The local clock time of a day number as "HH:MM:SS"; the time is kept.</summary>
        public string TimeStrFull(double Mydaynum)
        {
            NumToTimeType(Mydaynum);
            return TimeToStrFull();
        }

        /// <summary>The local clock time of a day number as "HH:MM"; the time is kept.</summary>
        public string TimeStr(double Mydaynum)
        {
            NumToTimeType(Mydaynum);
            return TimeToStr();
        }

        /// <summary>
        /// Sets the local mean time of a day number: the clock time at the active set's longitude
        /// (as NumToTimeType does at its zone).
        /// </summary>
        public void NumToLMT(double Mydaynum)
        {
            double d = Mydaynum + GlobalFunction.ActiveSet.dLongitude / 360 + 0.000001;
            double secs = Math.Floor((d - Math.Floor(d)) * 86400d);
            Hour = (int)(secs / 3600);
            Minute = (int)((secs % 3600) / 60);
            Second = (int)(secs % 60);
        }

        /// <summary>
        /// Sets the local clock time of a day number (as Astronomy.Days gives it), with the zone of GlobalFunction.ActiveSet.
        /// </summary>
        public void NumToTimeType(double Mydaynum)
        {
            double d = Mydaynum + GlobalFunction.ActiveSet.dZone / 360 + 0.000001;
            double secs = Math.Floor((d - Math.Floor(d)) * 86400d);
            Hour = (int)(secs / 3600);
            Minute = (int)((secs % 3600) / 60);
            Second = (int)(secs % 60);
        }
    }
}
