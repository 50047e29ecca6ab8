using System;

namespace DallaRa
{
    /// <summary>
    /// A latitude, longitude or time zone in degrees, minutes, seconds and a direction letter
    /// (N, S, E, W). North and east count positive.
    /// </summary>
    public struct LatLongType
    {
        public int Deg;
        public int Min;
        public int Sec;
        public char Direction;

        /// <summary>
        /// Reads "DD:MMN", "DD:MM:SSN" or "DD:MM:SS:N": the numbers split by ':', the direction is
        /// the last letter.
        /// </summary>
        public void StrToLatLongType(string LatLongStr)
        {
            try
            {
                string s = LatLongStr.Trim();
                Deg = 0; Min = 0; Sec = 0;
                if (s.Length > 0 && Char.IsLetter(s[s.Length - 1]))
                {
                    Direction = Char.ToUpper(s[s.Length - 1]);
                    s = s.Substring(0, s.Length - 1).TrimEnd(':', ' ');
                }
                string[] parts = s.Split(new char[] { ':' });
                Deg = Convert.ToInt32(parts[0]);
                if (parts.Length > 1) Min = Convert.ToInt32(parts[1]);
                if (parts.Length > 2) Sec = Convert.ToInt32(parts[2]);
            }
            catch (Exception) { }
        }

        /// <summary>The value in decimal degrees, negative for south and west.</summary>
        public double StrDeg()
        {
            double v = Deg + Min / 60d + Sec / 3600d;
            return (Direction == 'S' || Direction == 'W') ? -v : v;
        }

        /// <summary>
        /// For a time zone: the local clock hours of a day number (as Astronomy.Days gives it).
        /// </summary>
        public double NumToHours(double Mydaynum)
        {
            double d = Mydaynum + StrDeg() / 360d;
            return (d - Math.Floor(d)) * 24d;
        }

        /// <summary>"DD:MM", the direction left to the caller's label.</summary>
        public string LatLongToStrShort()
        {
            return String.Format("{0:D2}:{1:D2}", Deg, Min);
        }

        /// <summary>"DD:MMD", as StrToLatLongType reads it back.</summary>
        public string LatLongToStr()
        {
            return LatLongToStrShort() + Direction;
        }

        /// <summary>"DD:MM:SSD".</summary>
        public string LatLongToStr1()
        {
            return String.Format("{0:D2}:{1:D2}:{2:D2}", Deg, Min, Sec) + Direction;
        }

        /// <summary>"DDD:MMD", the form of the zones that CityDB's time correction gives back.</summary>
        public string LatLongToStr2()
        {
            return String.Format("{0:D3}:{1:D2}", Deg, Min) + Direction;
        }

        /// <summary>"DD:MM:SS:D", as the input strings of the programs carry it.</summary>
        public string LatLongToStrFull()
        {
            return String.Format("{0:D2}:{1:D2}:{2:D2}:", Deg, Min, Sec) + Direction;
        }

        /// <summary>"DD:MM:SSD", the form of the muhurta input string.</summary>
        public string LatLongToStrMuhurat()
        {
            return LatLongToStr1();
        }
    }
}
