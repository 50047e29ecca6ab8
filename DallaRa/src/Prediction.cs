using System;
using System.Collections;

namespace DallaRa
{
    /// <summary>
    /// The prediction readings of the printed and on-screen reports. The texts are rows of the
    /// prediction database of the table language, found by their keys through
    /// GlobalFunction.PredictionDB and left in GlobalFunction.gPredictionText; the monthly, weekly
    /// and daily readings are keyed by the houses that the transiting planets hold from the natal
    /// moon (gochar).
    /// </summary>
    public class Prediction
    {
        private ArrayList rudrakshReading = new ArrayList();

        private static string Read(string Table, int K1, int K2 = 0, int K3 = 0, int K4 = 0, int K5 = 0)
        {
            GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.GetDBFieldValue(Table, (ushort)K1, (ushort)K2, (ushort)K3, (ushort)K4, (ushort)K5, 0, 0, 0, 0);
            return GlobalFunction.gPredictionText;
        }

        /// <summary>The house (1..12) of a sign counted from the natal moon's sign.</summary>
        private static byte HouseFromMoon(double Degree)
        {
            int moonSign = GlobalFunction.ActiveSet.Rasi[2];
            return (byte)(Astronomy.Modulo(Math.Floor(Degree / 30) + 1 - moonSign, 12) + 1);
        }

        /// <summary>The transit degrees (index 0..12) at local noon of a date, at the active set's place.</summary>
        private static double[] TransitDegrees(int Year, int Month, int Day)
        {
            Astronomy astro = new Astronomy();
            DtType date = new DtType();
            date.Year = Year; date.Month = Month; date.Day = Day;
            TmType noon = new TmType();
            noon.Hour = 12;
            double d = astro.Days(date, noon);
            double[] deg = new double[13];
            for (byte p = 1; p <= 9; p++)
                deg[p] = astro.CalcDegree(p, d);
            return deg;
        }

        // ---- dasha, gochar, gems and birth readings ----
        public void GetDasaReading(int Kind, int LangType, int Index, short[] PlanetID, double[] Dates)
        {
            int planet = (PlanetID != null && Index < PlanetID.Length) ? PlanetID[Index] : 0;
            Read("DasaReading", Kind, planet, GlobalFunction.ActiveSet.PlanetIncusp[Math.Max(0, Math.Min(12, planet))]);
        }

        public void GetGocharReading(int Year, int Planet, int LangType)
        {
            double[] deg = TransitDegrees(Year, 1, 1);
            Read("GocharReading", Planet, HouseFromMoon(deg[Math.Max(1, Math.Min(9, Planet))]));
        }

        public void GetGemsReading(int Kind, int Rasi, int LangType)
        {
            Read("GemsReading", Kind, Rasi);
        }

        public void GetReading(int Kind, int Index, int LangType)
        {
            Read("Reading", Kind, Index);
        }

        public void GetReadingKaalSarp(int LangType, bool Partial, int Index)
        {
            Read("KaalSarpReading", Index, Partial ? 1 : 0);
        }

        public void GetReadingOnBirth(short Case, int LangType, int Index)
        {
            Read("BirthReading", Case, Index);
        }

        public void GetReadingOnPlanetWithPlanets(short Case, int LangType, byte House, int P1, int P2, int P3, int P4, int P5)
        {
            Read("PlanetWithPlanets", Case, House, P1, P2, P3);
        }

        public void GetRatnaVicharPrediction(int LangType, int Kind, int Index, int Sloka, int Sub)
        {
            Read("RatnaVichar", Kind, Index, Sloka, Sub);
        }

        public void GetMatchingPred(short Koot, int LangType)
        {
            Read("MatchingPrediction", Koot, (int)GlobalFunction.MaleSet.Melapak[Math.Max(0, Math.Min(7, (int)Koot))]);
        }

        public void GetPitridoshPrediction(byte Index, string[] PlanetNames, string[] Taken, string[] Options, string Connect, string Separator, string Symbol)
        {
            Read("Pitridosh", Index);
        }

        public void CallRudrakshPrediction(byte Index, int LangType)
        {
            rudrakshReading = new ArrayList();
            rudrakshReading.Add(Read("Rudraksh", Index, GlobalFunction.ActiveSet.Rasi[0]));
        }

        public ArrayList GetRudrakshReading()
        {
            return rudrakshReading;
        }

        /// <summary>Whether the detailed prediction table of a kind has rows.</summary>
        public bool CheckDetailedPredictionAvalability(int Kind, int LangType)
        {
            return Read("DetailedPrediction", Kind) != string.Empty;
        }

        // ---- yearly, monthly, weekly, daily ----
        public void GetYearlyPrediction(int Year, int Section, int SubSection, int LangType)
        {
            double[] deg = TransitDegrees(Year, 1, 1);
            Read("YearlyPrediction", Section, HouseFromMoon(deg[5]), HouseFromMoon(deg[7]), SubSection);
        }

        /// <summary>
        /// The houses from the natal moon of the sun at the start and at the end of a month, and of
        /// each planet (index 0 sun .. 8 ketu) at its start.
        /// </summary>
        public void MahPredictionCalc(int Month, int Year, ref byte AtEnd, ref byte AtStart, ref byte[] Planets)
        {
            double[] start = TransitDegrees(Year, Month, 1);
            double[] end = TransitDegrees(Year, Month, DateTime.DaysInMonth(Year, Month));
            AtStart = HouseFromMoon(start[1]);
            AtEnd = HouseFromMoon(end[1]);
            if (Planets == null || Planets.Length < 9) Planets = new byte[9];
            for (int p = 0; p < 9; p++)
                Planets[p] = HouseFromMoon(start[p + 1]);
        }

        /// <summary>As MahPredictionCalc, the houses counted from the sign given in place of the natal moon.</summary>
        public void MahPredictionCalcRashiphal(int Month, int Year, int Rashi, ref byte[] Planets, ref byte Sign, ref byte[] Cases)
        {
            double[] start = TransitDegrees(Year, Month, 1);
            if (Planets == null || Planets.Length < 9) Planets = new byte[9];
            for (int p = 0; p < 9; p++)
                Planets[p] = (byte)(Astronomy.Modulo(Math.Floor(start[p + 1] / 30) + 1 - Rashi, 12) + 1);
            Sign = (byte)(Math.Floor(start[2] / 30) + 1);
            if (Cases == null || Cases.Length < 9) Cases = new byte[9];
            for (int p = 0; p < 9; p++)
                Cases[p] = (byte)(p * 12 + Planets[p]);
        }

        /// <summary>The form the programs call: as the array form, the house of the first planet (the sun).</summary>
        public void MahPredictionCalcRashiphal(int Month, int Year, int Rashi, ref byte Planet, ref byte Sign, ref byte[] Cases)
        {
            byte[] planets = null;
            MahPredictionCalcRashiphal(Month, Year, Rashi, ref planets, ref Sign, ref Cases);
            Planet = planets[0];
        }

        public void GetMahPrediction(byte Phal, byte AtEnd, byte AtStart, byte[] Planets, int LangType)
        {
            GetMahPrediction(Phal, AtEnd, AtStart, Planets != null && Planets.Length > 0 ? Planets[0] : (byte)0, LangType);
        }

        /// <summary>The form the programs call: the one planet (or area) of the reading.</summary>
        public void GetMahPrediction(byte Phal, byte AtEnd, byte AtStart, byte Planet, int LangType)
        {
            Read("MahPrediction", Phal, AtStart, AtEnd, Planet);
        }

        public void GetWeeklyPrediction(int Month, int Year, int Week, int LangType)
        {
            double[] deg = TransitDegrees(Year, Math.Max(1, Math.Min(12, Month)), Math.Min(28, 1 + 7 * Math.Max(0, Week - 1)));
            Read("WeeklyPrediction", HouseFromMoon(deg[2]), Week);
        }

        /// <summary>For each day of a month: the house of the moon from the natal moon (prediction) and its nakshatra pada group (area).</summary>
        public void DailyPredictionCalc(int Month, int Year, ref byte[] Predictions, ref byte[] Areas)
        {
            int days = DateTime.DaysInMonth(Year, Month);
            Predictions = new byte[days + 1];
            Areas = new byte[days + 1];
            for (int day = 1; day <= days; day++)
            {
                double[] deg = TransitDegrees(Year, Month, day);
                Predictions[day] = HouseFromMoon(deg[2]);
                Areas[day] = (byte)(Math.Floor(deg[2] * 3 / 40) % 3 + 1);
            }
        }

        /// <summary>For a day: the houses from the natal moon of the moon, the sun and mars.</summary>
        public void GetDailyPredictionCalcWithArea(int Month, int Year, int Day, ref byte Area1, ref byte Area2, ref byte Area3)
        {
            double[] deg = TransitDegrees(Year, Month, Day);
            Area1 = HouseFromMoon(deg[2]);
            Area2 = HouseFromMoon(deg[1]);
            Area3 = HouseFromMoon(deg[3]);
        }

        /// <summary>For each day of a month, the three houses of GetDailyPredictionCalcWithArea.</summary>
        public void GetDailyPredictionCalcWithArea(int Month, int Year, ref byte[] Area1, ref byte[] Area2, ref byte[] Area3)
        {
            int days = DateTime.DaysInMonth(Year, Month);
            Area1 = new byte[days + 1]; Area2 = new byte[days + 1]; Area3 = new byte[days + 1];
            for (int day = 1; day <= days; day++)
                GetDailyPredictionCalcWithArea(Month, Year, day, ref Area1[day], ref Area2[day], ref Area3[day]);
        }

        public void GetDailyPrediction(byte Part, byte Area1, byte Area2, byte Area3, int LangType)
        {
            Read("DailyPrediction", Part, Area1, Area2, Area3);
        }

        public void GetDailyPrediction(byte Part, byte[] Area1, byte[] Area2, byte[] Area3, int LangType)
        {
            Read("DailyPrediction", Part, First(Area1), First(Area2), First(Area3));
        }

        public void GetDailyPrediction(byte[] Predictions, byte[] Areas, int LangType)
        {
            Read("DailyPrediction", 0, First(Predictions), First(Areas));
        }

        /// <summary>One day's prediction and area (LeoPrinting.MonthlyDailyPredictions passes a day's two values).</summary>
        public void GetDailyPrediction(byte Prediction, byte Area, int LangType)
        {
            Read("DailyPrediction", 0, Prediction, Area);
        }

        private static byte First(byte[] a)
        {
            return (a != null && a.Length > 0) ? a[0] : (byte)0;
        }

        /// <summary>The daily predictions of a day: the text of its moon house.</summary>
        public void DailyPrediction(int Month, int Year, int Day, string[] DayNames)
        {
            byte a1 = 0, a2 = 0, a3 = 0;
            GetDailyPredictionCalcWithArea(Month, Year, Day, ref a1, ref a2, ref a3);
            GetDailyPrediction(0, a1, a2, a3, 0);
        }

        /// <summary>
        /// The dasha periods of a year for the transit readings: the planets of the mahadasha and
        /// antardasha running at the start of each month, their houses and dates.
        /// </summary>
        public void GetRecForTransitReadingDasa(int Year, ref int[] MahaPlanets, ref int[] AntarPlanets, ref string[] Dates, ref int[] MahaHouses, ref int[] AntarHouses)
        {
            MahaPlanets = new int[12]; AntarPlanets = new int[12]; Dates = new string[12]; MahaHouses = new int[12]; AntarHouses = new int[12];
            SetClass set = GlobalFunction.ActiveSet;
            double moon = set.PlanetDegree[2];
            double span = 40.0 / 3.0;
            int nak = (int)Math.Floor(moon / span);
            byte[] lords = { 9, 6, 1, 2, 3, 8, 5, 7, 4 };
            double[] years = { 7, 20, 6, 10, 7, 18, 16, 19, 17 };
            int first = nak % 9;
            double elapsed = (moon - nak * span) / span * years[first];
            double birthYear = set.DOB.Year + (set.DOB.Month - 1) / 12.0 + (set.DOB.Day - 1) / 365.25;
            for (int m = 0; m < 12; m++)
            {
                double t = Year + m / 12.0 - birthYear + elapsed;
                int i = first;
                while (t >= years[i % 9]) { t -= years[i % 9]; i++; }
                int maha = i % 9;
                double sub = t;
                int j = maha;
                while (sub >= years[maha] * years[j % 9] / 120.0) { sub -= years[maha] * years[j % 9] / 120.0; j++; }
                MahaPlanets[m] = lords[maha];
                AntarPlanets[m] = lords[j % 9];
                MahaHouses[m] = set.PlanetIncusp[lords[maha]];
                AntarHouses[m] = set.PlanetIncusp[lords[j % 9]];
                Dates[m] = "01/" + (m + 1).ToString("00") + "/" + Year;
            }
        }
    }
}
