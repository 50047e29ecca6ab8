using System;
using System.Collections.Generic;

namespace DallaRa
{
    /// <summary>
    /// KP horary judgement of the question in the active set (HoraryHouse: the houses that favour
    /// it, HoraryPlanet: its planets). A planet signifies the houses that its star lord occupies
    /// and owns, and its own; a question is favoured as far as the sub lords of its cusps signify
    /// its houses. The result text is a row of the prediction database (HoraryResult: 1 favoured,
    /// 2 not).
    /// </summary>
    public class Horary
    {
        private House_KP houses;

        private SetClass Chart()
        {
            SetClass set = GlobalFunction.ActiveSet;
            if (!set.PlanetDegreeCalcFlag)
                new Astronomy().SetAstroData();
            houses = new House_KP();
            houses.CalcCuspLords();
            return set;
        }

        /// <summary>The house (1..12) that holds a longitude, between the cusps.</summary>
        private static int HouseOf(SetClass set, double Degree)
        {
            for (int h = 1; h <= 12; h++)
            {
                double from = set.Cusp[h], to = set.Cusp[h % 12 + 1];
                if (Astronomy.Modulo(Degree - from, 360) < Astronomy.Modulo(to - from, 360)) return h;
            }
            return 1;
        }

        /// <summary>The houses a planet signifies: those of its star lord (occupied, owned) and its own.</summary>
        private static SortedSet<int> Signified(SetClass set, int Planet)
        {
            SortedSet<int> result = new SortedSet<int>();
            byte star = set.NakshatraLord[Planet];
            foreach (int p in new int[] { star, Planet })
            {
                if (p < 1 || p > 9) continue;
                result.Add(HouseOf(set, set.PlanetDegree[p]));
                for (int h = 1; h <= 12; h++)
                    if (p <= 7 && Astronomy.RLord((int)Math.Floor(set.Cusp[h] / 30) + 1) == p) result.Add(h);
            }
            return result;
        }

        private static int[] QuestionHouses(SetClass set)
        {
            List<int> list = new List<int>();
            if (set.HoraryHouse != null)
                foreach (byte h in set.HoraryHouse)
                    if (h >= 1 && h <= 12) list.Add(h);
            if (list.Count == 0) list.Add(1);
            return list.ToArray();
        }

        /// <summary>The share (0..100) of the cusp sub lords of the question's houses that signify those houses.</summary>
        private double Favour(SetClass set, out double[] Scores)
        {
            int[] question = QuestionHouses(set);
            Scores = new double[25];
            int hits = 0, total = 0;
            for (int i = 0; i < question.Length; i++)
            {
                int sub = houses.cuspSubLord[question[i]];
                SortedSet<int> signified = sub >= 1 && sub <= 9 ? Signified(set, sub) : new SortedSet<int>();
                int h = 0;
                foreach (int q in question)
                    if (signified.Contains(q)) h++;
                hits += h;
                total += question.Length;
                if (i < 25) Scores[i] = 100.0 * h / question.Length;
            }
            return total == 0 ? 0 : 100.0 * hits / total;
        }

        public void CallHorarySummary(ref double UnFavourable, ref double Favourable, ref string Result, int LangType)
        {
            SetClass set = Chart();
            double[] scores;
            Favourable = Favour(set, out scores);
            UnFavourable = 100 - Favourable;
            Result = GlobalFunction.PredictionDB.GetDBFieldValue("HoraryResult", (ushort)(Favourable > 50 ? 1 : 2), 0, 0, 0, 0, 0, 0, 0, 0);
            GlobalFunction.gPredictionText = Result;
        }

        /// <summary>
        /// The summary, the scores, and for the ascendant, the moon's star, the question's three
        /// houses and its two planets: an info row (sign, sign lord, star lord, sub lord, house)
        /// and the planets signifying them, each list ending at the first 0.
        /// </summary>
        public void CallHoraryDetailed(ref double UnFavourable, ref double Favourable, ref double[] Scores,
            ref ushort[] FirstInfo, ref ushort[] FirstList1, ref ushort[] FirstList2, ref ushort[] SecondInfo, ref ushort[] SecondList,
            ref ushort[] House1Info, ref ushort[] House1List1, ref ushort[] House1List2,
            ref ushort[] House2Info, ref ushort[] House2List1, ref ushort[] House2List2,
            ref ushort[] House3Info, ref ushort[] House3List1, ref ushort[] House3List2,
            ref ushort[] Planet1Info, ref ushort[] Planet1List, ref ushort[] Planet2Info, ref ushort[] Planet2List,
            ref string Result, int LangType)
        {
            CallHorarySummary(ref UnFavourable, ref Favourable, ref Result, LangType);
            SetClass set = GlobalFunction.ActiveSet;
            Favour(set, out Scores);
            int[] question = QuestionHouses(set);
            CuspInfo(set, 1, out FirstInfo, out FirstList1, out FirstList2);
            PlanetInfo(set, 2, out SecondInfo, out SecondList);
            CuspInfo(set, question[0], out House1Info, out House1List1, out House1List2);
            CuspInfo(set, question.Length > 1 ? question[1] : question[0], out House2Info, out House2List1, out House2List2);
            CuspInfo(set, question.Length > 2 ? question[2] : question[0], out House3Info, out House3List1, out House3List2);
            int p1 = set.HoraryPlanet != null && set.HoraryPlanet.Length > 0 && set.HoraryPlanet[0] > 0 ? set.HoraryPlanet[0] : 1;
            int p2 = set.HoraryPlanet != null && set.HoraryPlanet.Length > 1 && set.HoraryPlanet[1] > 0 ? set.HoraryPlanet[1] : 2;
            PlanetInfo(set, p1, out Planet1Info, out Planet1List);
            PlanetInfo(set, p2, out Planet2Info, out Planet2List);
        }

        private void CuspInfo(SetClass set, int House, out ushort[] Info, out ushort[] Occupants, out ushort[] Significators)
        {
            Info = new ushort[9];
            Info[0] = houses.cuspRasi[House];
            Info[1] = houses.cuspRasiLord[House];
            Info[2] = houses.cuspNakshatraLord[House];
            Info[3] = houses.cuspSubLord[House];
            Info[4] = (ushort)House;
            Occupants = new ushort[9];
            Significators = new ushort[9];
            int o = 0, s = 0;
            for (int p = 1; p <= 9; p++)
            {
                if (HouseOf(set, set.PlanetDegree[p]) == House && o < 8) Occupants[o++] = (ushort)p;
                if (Signified(set, p).Contains(House) && s < 8) Significators[s++] = (ushort)p;
            }
        }

        private static void PlanetInfo(SetClass set, int Planet, out ushort[] Info, out ushort[] Houses)
        {
            Info = new ushort[9];
            Info[0] = set.Rasi[Planet];
            Info[1] = set.RasiLord[Planet];
            Info[2] = set.NakshatraLord[Planet];
            Info[3] = set.SubLord[Planet];
            Info[4] = (ushort)HouseOf(set, set.PlanetDegree[Planet]);
            Houses = new ushort[9];
            int i = 0;
            foreach (int h in Signified(set, Planet))
                if (i < 8) Houses[i++] = (ushort)h;
        }
    }
}
