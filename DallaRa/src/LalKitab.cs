using System;

namespace DallaRa
{
    /// <summary>
    /// Lal Kitab: the planets are placed by their house from the ascendant in a chart whose first
    /// house is always Aries. The annual (varsh) house of a natal house for an age is read from the
    /// LKVarshTable of LeoMaster (Age, House, VarshHouse); without that row the natal house stands.
    /// Readings are rows of the prediction database, left in GlobalFunction.gPredictionText.
    /// </summary>
    public class LalKitab
    {
        /// <summary>The Lal Kitab house (1..12) of planets 0..12: the house from the ascendant's sign.</summary>
        private static byte[] NatalHouses()
        {
            SetClass set = GlobalFunction.ActiveSet;
            if (!set.PlanetDegreeCalcFlag)
                new Astronomy().SetAstroData();
            byte[] house = new byte[13];
            for (int p = 0; p <= 12; p++)
                house[p] = (byte)(Astronomy.Modulo(set.Rasi[p] - set.Rasi[0], 12) + 1);
            return house;
        }

        /// <summary>The annual house of a natal house for the year.</summary>
        private static byte VarshHouse(byte NatalHouse, int Year)
        {
            int age = Year - GlobalFunction.ActiveSet.DOB.Year + 1;
            object o = DBModule.GetExecuteScalar("select VarshHouse from LKVarshTable where Age=@p1 and House=@p2", new string[] { "@p1", "@p2" }, new object[] { age, (int)NatalHouse }, "LeoMaster", true);
            return (o == null || o == DBNull.Value) ? NatalHouse : Convert.ToByte(o);
        }

        private static byte[] Houses(int Year)
        {
            byte[] house = NatalHouses();
            if (Year > 0)
                for (int p = 1; p <= 9; p++)
                    house[p] = VarshHouse(house[p], Year);
            return house;
        }

        private static string Read(string Table, int K1, int K2 = 0, int K3 = 0)
        {
            GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.GetDBFieldValue(Table, (ushort)K1, (ushort)K2, (ushort)K3, 0, 0, 0, 0, 0, 0);
            return GlobalFunction.gPredictionText;
        }

        /// <summary>The natal Lal Kitab houses of planets 1..9 in Houses[1..9].</summary>
        public void CalculatePlanetBhavaRashiAry(ref byte[] Result)
        {
            byte[] h = NatalHouses();
            if (Result == null || Result.Length < 13) Result = new byte[13];
            for (int p = 0; p <= 12; p++)
                Result[p] = p <= 9 ? h[p] : (byte)0;
        }

        /// <summary>The annual Lal Kitab houses of planets 1..9 for a year.</summary>
        public void CalculatePlanetBhavaRashiAry(byte[] Result, int Year)
        {
            byte[] h = Houses(Year);
            for (int p = 1; p <= 9 && p < Result.Length; p++)
                Result[p] = h[p];
        }

        /// <summary>The sign (1..12) of each planet's Lal Kitab house and its retrograde flag, planets 0..9.</summary>
        public void CallLKPlanetPosition(ref byte[] Retro, ref byte[] Position)
        {
            byte[] h = NatalHouses();
            Retro = new byte[10];
            Position = new byte[10];
            for (int p = 0; p <= 9; p++)
            {
                Position[p] = h[p];
                Retro[p] = GlobalFunction.ActiveSet.Retro[p];
            }
        }

        /// <summary>
        /// For planets 0..9: asleep-or-awake (a planet that aspects no planet from its house, 1),
        /// the sign of its navamsa, whether it owns its Lal Kitab house, and whether its sign and
        /// navamsa sign are one (1 each when so).
        /// </summary>
        public void CallLKPlanetAndhaSoya(byte Kind, out byte[] Soya, out byte[] Navamsa, out byte[] Owns, out byte[] SameNavamsa, int Year)
        {
            byte[] h = Houses(Kind == 2 ? Year : 0);
            SetClass set = GlobalFunction.ActiveSet;
            Soya = new byte[10]; Navamsa = new byte[10]; Owns = new byte[10]; SameNavamsa = new byte[10];
            for (int p = 1; p <= 9; p++)
            {
                bool aspects = false;
                for (int q = 1; q <= 9; q++)
                    if (q != p && Astronomy.Modulo(h[q] - h[p], 12) == 6) aspects = true;
                Soya[p] = (byte)(aspects ? 0 : 1);
                Navamsa[p] = (byte)(Math.Floor(set.PlanetDegree[p] * 9 / 30) % 12 + 1);
                Owns[p] = (byte)(p <= 7 && Astronomy.RLord(h[p]) == p ? 1 : 0);
                SameNavamsa[p] = (byte)(Navamsa[p] == set.Rasi[p] ? 1 : 0);
            }
        }

        /// <summary>The natural friendship of planets 1..9 with each other: 1 friend, 2 neutral, 3 enemy (the sign-lord relation).</summary>
        public void CallLkFriendShipTable(out byte[][] Friendship)
        {
            Friendship = new byte[10][];
            for (int p = 0; p <= 9; p++)
            {
                Friendship[p] = new byte[10];
                for (int q = 0; q <= 9; q++)
                {
                    if (p == 0 || q == 0 || p == q) continue;
                    int r = (p <= 7 && q <= 7) ? GlobalFunction.ActiveSet.FriendPermanent == null ? 0 : GlobalFunction.ActiveSet.FriendPermanent[p][q] : 0;
                    Friendship[p][q] = (byte)(r > 0 ? 1 : r < 0 ? 3 : 2);
                }
            }
        }

        /// <summary>The number of planets in each Lal Kitab house 1..12.</summary>
        public void CallLkHouseStatus(ref byte[] Status)
        {
            Status = Count(NatalHouses());
        }

        public void CallLkVarshHouseStatus(ref byte[] Status, int Year)
        {
            Status = Count(Houses(Year));
        }

        private static byte[] Count(byte[] h)
        {
            byte[] status = new byte[13];
            for (int p = 1; p <= 9; p++)
                status[h[p]]++;
            return status;
        }

        /// <summary>The house (rasi index) and its phal (kind of result) of planets 1..9.</summary>
        public void CallGrahaRashiPhal(ref byte[] Rasi, ref byte[] Phal)
        {
            byte[] h = NatalHouses();
            Rasi = new byte[10]; Phal = new byte[10];
            for (int p = 1; p <= 9; p++)
            {
                Rasi[p] = h[p];
                Phal[p] = (byte)(p <= 7 && Astronomy.RLord(h[p]) == p ? 1 : GlobalFunction.ActiveSet.Retro[p] == 1 ? 2 : 0);
            }
        }

        /// <summary>The traits of the chart as result indices 1..9: the Lal Kitab house of each planet.</summary>
        public void CallGetLkTeva(out byte[] Results)
        {
            byte[] h = NatalHouses();
            Results = new byte[10];
            for (int p = 1; p <= 9; p++)
                Results[p] = h[p];
        }

        /// <summary>The house (1..12) of the debt (rina) RN: the house of planet RN + 1.</summary>
        public byte CallGetLkRina(int RN)
        {
            byte[] h = NatalHouses();
            return h[Math.Max(1, Math.Min(9, RN + 1))];
        }

        public void CallGetLKDebtsPrediction(byte Debt, int Kind, int LangType)
        {
            Read("LKDebts", Debt, Kind);
        }

        public void CallGetLkReading(short Kind, int Index, int Reading, int LangType, int Year)
        {
            byte[] h = Houses(Year);
            Read("LKReading", Kind, Index, h[Math.Max(1, Math.Min(9, Index == 0 ? Reading : Index))]);
        }

        public void CallGetLkVarshReadingSpl(short Kind, int LangType, byte Index, int Year)
        {
            byte[] h = Houses(Year);
            Read("LKVarshReading", Kind, Index, h[1]);
        }

        /// <summary>Whether the chart is calculated and can be evaluated.</summary>
        public bool LeoStarEvaluationData()
        {
            return GlobalFunction.ActiveSet.PlanetDegreeCalcFlag;
        }
    }
}
