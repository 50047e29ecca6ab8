using System;
using System.Data;

namespace DallaRa
{
    /// <summary>
    /// Remedies: gems, sade sati and the yoga karakas of the active chart. Planets are numbered
    /// 1 sun .. 9 ketu, and a planet's gem, metal, finger, day and time are its own number in
    /// those lists. A planet is favourable when it lords a trine (1, 5, 9) from the ascendant,
    /// and a yoga karaka when it lords both a kendra and a trine. Sade sati rows come from
    /// saturn's transits over the natal moon. Readings are rows of the prediction database,
    /// left in GlobalFunction.gPredictionText.
    /// </summary>
    public class Remedies
    {
        private static SetClass Chart()
        {
            SetClass set = GlobalFunction.ActiveSet;
            if (!set.PlanetDegreeCalcFlag)
                new Astronomy().SetAstroData();
            return set;
        }

        /// <summary>The houses (1..12 from the ascendant) that a planet 1..7 lords.</summary>
        private static bool Lords(SetClass set, int Planet, int House)
        {
            int sign = (int)Astronomy.Modulo(set.Rasi[0] - 1 + House - 1, 12) + 1;
            return Planet <= 7 && Astronomy.RLord(sign) == Planet;
        }

        private static bool Favourable(SetClass set, int Planet)
        {
            return Lords(set, Planet, 1) || Lords(set, Planet, 5) || Lords(set, Planet, 9);
        }

        private static bool YogaKaraka(SetClass set, int Planet)
        {
            bool kendra = Lords(set, Planet, 4) || Lords(set, Planet, 7) || Lords(set, Planet, 10);
            bool trine = Lords(set, Planet, 5) || Lords(set, Planet, 9);
            return kendra && trine;
        }

        /// <summary>A planet's strength 0..100: dignity of its sign and its house from the ascendant.</summary>
        private static int Strength(SetClass set, int Planet)
        {
            int[] exalt = { 0, 1, 2, 10, 6, 4, 12, 7, 2, 8 };
            int sign = set.Rasi[Planet];
            int s = 40;
            if (exalt[Planet] == sign) s += 40;
            else if (Planet <= 7 && Astronomy.RLord(sign) == Planet) s += 30;
            else if (Astronomy.Modulo(sign - exalt[Planet], 12) == 6) s -= 30;
            int house = (int)Astronomy.Modulo(sign - set.Rasi[0], 12) + 1;
            if (house == 1 || house == 4 || house == 7 || house == 10) s += 20;
            else if (house == 6 || house == 8 || house == 12) s -= 20;
            if (set.Combust != null && set.Combust[Planet] == 1) s -= 10;
            return Math.Max(0, Math.Min(100, s));
        }

        private static string Read(string Table, int K1, int K2 = 0, int K3 = 0, int K4 = 0)
        {
            GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.GetDBFieldValue(Table, (ushort)K1, (ushort)K2, (ushort)K3, (ushort)K4, 0, 0, 0, 0, 0);
            return GlobalFunction.gPredictionText;
        }

        // ---- gems ----
        /// <summary>The favourable planets' gems: for each, its gem, its strength band (1..3) and its house.</summary>
        public int DashaGems(ref byte[][] Gems)
        {
            SetClass set = Chart();
            System.Collections.Generic.List<byte[]> list = new System.Collections.Generic.List<byte[]>();
            for (int p = 1; p <= 7; p++)
                if (Favourable(set, p))
                    list.Add(new byte[] { (byte)p, (byte)(Strength(set, p) >= 60 ? 1 : Strength(set, p) >= 30 ? 2 : 3), (byte)(Astronomy.Modulo(set.Rasi[p] - set.Rasi[0], 12) + 1), set.Rasi[p] });
            Gems = list.ToArray();
            return Gems.Length;
        }

        /// <summary>For planets 1..9: whether the gem suits (1) or not (0), and its strength.</summary>
        public void GemStrength(ref byte[][] Good, ref int[] Edge)
        {
            SetClass set = Chart();
            Good = new byte[10][];
            Edge = new int[10];
            for (int p = 1; p <= 9; p++)
            {
                Edge[p] = Strength(set, p);
                Good[p] = new byte[] { (byte)p, (byte)(Favourable(set, p) ? 1 : 0) };
            }
        }

        /// <summary>
        /// Strength of each planet 1..9 (Strengths), the planet of each vimshottari period from
        /// birth (Planets), the strength of each planet in each period (PeriodStrengths) and the
        /// periods' end dates (Dates, day/month/year).
        /// </summary>
        public void PlanetStrengthForGemSelection(ref int[] Strengths, ref byte[] Planets, ref int[][] PeriodStrengths, ref string[] Dates)
        {
            SetClass set = Chart();
            Strengths = new int[10];
            for (int p = 1; p <= 9; p++)
                Strengths[p] = Strength(set, p);
            byte[] lords = { 9, 6, 1, 2, 3, 8, 5, 7, 4 };
            double[] years = { 7, 20, 6, 10, 7, 18, 16, 19, 17 };
            double span = 40.0 / 3.0;
            int nak = (int)Math.Floor(set.PlanetDegree[2] / span);
            int first = nak % 9;
            double left = (1 - (set.PlanetDegree[2] - nak * span) / span) * years[first];
            Planets = new byte[9];
            PeriodStrengths = new int[9][];
            Dates = new string[9];
            DateTime end = new DateTime(set.DOB.Year, set.DOB.Month, set.DOB.Day);
            for (int i = 0; i < 9; i++)
            {
                int k = (first + i) % 9;
                Planets[i] = lords[k];
                end = end.AddDays((i == 0 ? left : years[k]) * 365.25);
                Dates[i] = end.Day + "/" + end.Month + "/" + end.Year;
                PeriodStrengths[i] = new int[10];
                for (int p = 1; p <= 9; p++)
                    PeriodStrengths[i][p] = (Strengths[p] + (p == lords[k] ? 100 : 0)) / (p == lords[k] ? 2 : 1);
            }
        }

        /// <summary>How to wear the gems of the favourable planets: weight (ratti) by strength, and the planet's metal, finger, day and time.</summary>
        public void CallHowToWearStone0Calc(ref string[] Weights, ref byte[] Metals, ref byte[] Fingers, ref byte[] Days, ref byte[] Times)
        {
            SetClass set = Chart();
            Weights = new string[10]; Metals = new byte[10]; Fingers = new byte[10]; Days = new byte[10]; Times = new byte[10];
            for (int p = 1; p <= 9; p++)
            {
                Weights[p] = (3 + (100 - Strength(set, p)) / 20).ToString();
                Metals[p] = (byte)p; Fingers[p] = (byte)p; Days[p] = (byte)p; Times[p] = (byte)p;
            }
        }

        /// <summary>The gems by kind: 1 the favourable planets', 3 the yoga karakas', 4 the others'.</summary>
        public void CallHowToWearStone1Calc(ref byte[][] Names) { Names = GemsOf(1); }
        public void CallHowToWearStone3Calc(ref byte[][] Names) { Names = GemsOf(3); }
        public void CallHowToWearStone4Calc(ref byte[][] Names) { Names = GemsOf(4); }

        private static byte[][] GemsOf(int Kind)
        {
            SetClass set = Chart();
            System.Collections.Generic.List<byte[]> list = new System.Collections.Generic.List<byte[]>();
            for (int p = 1; p <= 9; p++)
            {
                bool take = Kind == 1 ? Favourable(set, p) : Kind == 3 ? YogaKaraka(set, p) : !Favourable(set, p) && !YogaKaraka(set, p);
                if (take) list.Add(new byte[] { (byte)p, (byte)Strength(set, p) });
            }
            return list.ToArray();
        }

        /// <summary>The favourable numbers, days and directions of the chart: those of its favourable planets, as text.</summary>
        public void CallFavourablePointsCalc(ref string[] Points)
        {
            SetClass set = Chart();
            string planets = string.Empty;
            for (int p = 1; p <= 7; p++)
                if (Favourable(set, p)) planets += (planets.Length > 0 ? "," : "") + p;
            Points = new string[] { planets, set.Rasi[0].ToString(), set.Rasi[2].ToString(), set.Nakshatra[2].ToString() };
        }

        /// <summary>
        /// The remedy of the dasha of planet Block (6 to 9 as the caller's blocks): the planet,
        /// its house and sign, gem, the rules, the day (0..8) and the planets friendly and hostile to it.
        /// </summary>
        public void CallDashaRemediesCalc(byte Block, ref byte Planet, ref string[] Details, ref byte[] Remedy1, ref string[] Remedy2, ref byte Remedy4, ref string Remedy5, ref byte Day, ref byte[] Friends, ref byte[] Enemies)
        {
            SetClass set = Chart();
            Planet = (byte)Math.Max(1, Math.Min(9, (int)Block));
            int house = (int)Astronomy.Modulo(set.Rasi[Planet] - set.Rasi[0], 12) + 1;
            Details = new string[10];
            Details[0] = house.ToString();
            Details[1] = set.Rasi[Planet].ToString();
            Details[2] = Strength(set, Planet).ToString();
            Remedy1 = new byte[] { Planet, (byte)house, set.Rasi[Planet] };
            Remedy2 = new string[] { Read("DashaRemedies", Planet, house) };
            Remedy4 = Planet;
            Remedy5 = Read("DashaRemedies", Planet, 0);
            Day = (byte)(new byte[] { 0, 0, 1, 2, 3, 4, 5, 6, 7, 8 }[Planet]);
            Friends = new byte[10];
            Enemies = new byte[10];
            for (int q = 1; q <= 7; q++)
            {
                int r = set.FriendPermanent != null && Planet <= 7 ? set.FriendPermanent[Planet][q] : 0;
                if (r > 0) Friends[q] = 1; else if (r < 0) Enemies[q] = 1;
            }
        }

        // ---- sade sati ----
        private static readonly string[] Cycles = { "", "I", "II", "III" };

        /// <summary>
        /// Rows 1..5: saturn in the 12th, 1st and 2nd sign from the natal moon (sade sati), and in
        /// the 4th and 8th (dhaiya). For each of three thirty-year cycles after birth, the dates on
        /// which saturn enters and leaves that sign, a retrograde return giving the second and
        /// third span (CycleFromDate1/2, CycleToDate1/2; "0" when there is none). Row 0 is saturn at birth.
        /// </summary>
        public DataTable CallFillSadeSati()
        {
            SetClass set = Chart();
            DataTable dt = new DataTable();
            foreach (string c in new string[] { "SatRasi", "PositionFromMoonRasi", "TypeOfSadesati", "HouseFromLagna", "Area", "Result" })
                dt.Columns.Add(c, typeof(int));
            foreach (string cycle in Cycles)
                foreach (string c in new string[] { "CycleFromDate", "CycleToDate", "CycleFromDate1", "CycleToDate1", "CycleFromDate2", "CycleToDate2" })
                    dt.Columns.Add(cycle + c, typeof(string));
            int[] offsets = { 0, 11, 0, 1, 3, 7 };
            int[] types = { 0, 1, 2, 3, 4, 5 };
            int moon = set.Rasi[2];
            for (int r = 0; r <= 5; r++)
            {
                DataRow row = dt.NewRow();
                int sign = r == 0 ? set.Rasi[7] : (int)Astronomy.Modulo(moon - 1 + offsets[r], 12) + 1;
                row["SatRasi"] = sign;
                row["PositionFromMoonRasi"] = (int)Astronomy.Modulo(sign - moon, 12) + 1;
                row["TypeOfSadesati"] = types[r];
                row["HouseFromLagna"] = (int)Astronomy.Modulo(sign - set.Rasi[0], 12) + 1;
                row["Area"] = r;
                row["Result"] = r;
                foreach (DataColumn c in dt.Columns)
                    if (c.DataType == typeof(string)) row[c] = "0";
                dt.Rows.Add(row);
            }
            // Saturn's sign every five days for ninety years from birth.
            Astronomy astro = new Astronomy();
            double start = set.DayNum;
            int prev = (int)Math.Floor(astro.CalcDegree(7, start) / 30) + 1;
            double enter = start;
            int[][] spans = new int[6][];
            for (int r = 1; r <= 5; r++) spans[r] = new int[4];
            for (double d = start + 5; d <= start + 90 * 365.25; d += 5)
            {
                int sign = (int)Math.Floor(astro.CalcDegree(7, d) / 30) + 1;
                if (sign == prev) continue;
                Close(dt, spans, prev, enter, d, start, moon);
                prev = sign;
                enter = d;
            }
            return dt;
        }

        private static void Close(DataTable dt, int[][] spans, int sign, double from, double to, double birth, int moon)
        {
            int[] offsets = { 0, 11, 0, 1, 3, 7 };
            for (int r = 1; r <= 5; r++)
            {
                if ((int)Astronomy.Modulo(moon - 1 + offsets[r], 12) + 1 != sign) continue;
                int cycle = Math.Min(3, 1 + (int)((from - birth) / (30 * 365.25)));
                int n = spans[r][cycle]++;
                if (n > 2) return;
                string suffix = n == 0 ? "" : n.ToString();
                dt.Rows[r][Cycles[cycle] + "CycleFromDate" + suffix] = DateText(from);
                dt.Rows[r][Cycles[cycle] + "CycleToDate" + suffix] = DateText(to);
                if (cycle == 1 && n == 0)
                {
                    dt.Rows[r]["CycleFromDate"] = DateText(from);
                    dt.Rows[r]["CycleToDate"] = DateText(to);
                }
            }
        }

        private static string DateText(double DayNum)
        {
            DtType d = new DtType();
            d.NumToDateType(DayNum);
            return d.DateToStr();
        }

        /// <summary>
        /// For section 0..2 (the three cycles) the five rows' kinds and their first from and to
        /// dates; section 3 gives the sign of each row and its house from the ascendant.
        /// </summary>
        public void CallPrintSadesatiCalc(byte Section, ref byte[] Labels, ref string[] First, ref string[] Second)
        {
            DataTable dt = CallFillSadeSati();
            Labels = new byte[6]; First = new string[6]; Second = new string[6];
            for (int r = 1; r <= 5; r++)
            {
                Labels[r - 1] = Convert.ToByte(dt.Rows[r]["TypeOfSadesati"]);
                if (Section < 3)
                {
                    First[r - 1] = dt.Rows[r][Cycles[Section + 1] + "CycleFromDate"].ToString();
                    Second[r - 1] = dt.Rows[r][Cycles[Section + 1] + "CycleToDate"].ToString();
                }
                else
                {
                    First[r - 1] = dt.Rows[r]["SatRasi"].ToString();
                    Second[r - 1] = dt.Rows[r]["HouseFromLagna"].ToString();
                }
            }
        }

        public void CallSadesatiPrediction(int Kind, int Row, int Sub, byte Cycle, int LangType)
        {
            Read("Sadesati_Prediction", Kind, Row, Sub, Cycle);
        }

        // ---- yoga karakas ----
        /// <summary>For houses 1..12: the yoga karakas lording it (Houses) and their planets (Planets).</summary>
        public void CallYogaKarakas(ref byte[][] Houses, ref byte[][] Planets)
        {
            SetClass set = Chart();
            Houses = new byte[13][];
            Planets = new byte[13][];
            for (int h = 1; h <= 12; h++)
            {
                System.Collections.Generic.List<byte> ps = new System.Collections.Generic.List<byte>();
                for (int p = 1; p <= 7; p++)
                    if (Lords(set, p, h) && (YogaKaraka(set, p) || Favourable(set, p))) ps.Add((byte)p);
                Planets[h] = ps.ToArray();
                Houses[h] = new byte[] { (byte)h, (byte)ps.Count };
            }
        }

        /// <summary>Planets 1..9 in order of strength, their karaka kind, and their strength in each of the nine dashas.</summary>
        public void CallYogaKarakasDashaStrength(ref byte[] Order, ref string[] Labels, ref byte[][] Strengths)
        {
            SetClass set = Chart();
            Order = new byte[9];
            Labels = new string[9];
            Strengths = new byte[9][];
            int[] s = new int[10];
            for (int p = 1; p <= 9; p++) s[p] = Strength(set, p);
            System.Collections.Generic.List<int> planets = new System.Collections.Generic.List<int> { 1, 2, 3, 4, 5, 6, 7, 8, 9 };
            planets.Sort((a, b) => s[b].CompareTo(s[a]));
            for (int i = 0; i < 9; i++)
            {
                int p = planets[i];
                Order[i] = (byte)p;
                Labels[i] = YogaKaraka(set, p) ? "1" : Favourable(set, p) ? "2" : "0";
                Strengths[i] = new byte[9];
                for (int j = 0; j < 9; j++)
                    Strengths[i][j] = (byte)((s[p] + s[planets[j]]) / 2);
            }
        }

        /// <summary>The ishta strength (0..100) of planets 1..9, and each planet's yoga karaka houses.</summary>
        public void CallYogaKarakasPlanetStrength(ref byte[] Strengths, ref byte[][] Planets)
        {
            SetClass set = Chart();
            Strengths = new byte[10];
            Planets = new byte[10][];
            for (int p = 1; p <= 9; p++)
            {
                Strengths[p] = (byte)Strength(set, p);
                System.Collections.Generic.List<byte> hs = new System.Collections.Generic.List<byte>();
                for (int h = 1; h <= 12; h++)
                    if (Lords(set, p, h)) hs.Add((byte)h);
                Planets[p] = hs.ToArray();
            }
        }

        /// <summary>
        /// Kaal Sarp yoga (LeoPlanetDegree's summary): present when the seven planets Sun..Saturn
        /// (1..7) all lie on one side of the Rahu (8) - Ketu (9) axis. None: sarpCode = 74 (the
        /// display's "no yoga" line). Present: sarpCode = 0 and kaalSarpType = the house of Rahu
        /// from the ascendant (1..12, the twelve named kinds). padaStep is 1: which of the
        /// display's further readings (steps 2..6) applies is not shown by the sources.
        /// </summary>
        public void CallKaalSarpYogaSummary(ref int sarpCode, ref int kaalSarpType, ref int padaStep)
        {
            SetClass set = Chart();
            int ahead = 0;
            for (int p = 1; p <= 7; p++)
                if (Astronomy.Modulo(set.PlanetDegree[p] - set.PlanetDegree[8], 360) < 180) ahead++;
            bool present = ahead == 0 || ahead == 7;
            sarpCode = present ? 0 : 74;
            kaalSarpType = present ? (int)Astronomy.Modulo(set.Rasi[8] - set.Rasi[0], 12) + 1 : 0;
            padaStep = 1;
        }
    }
}
