using System;
using System.Collections.Generic;

namespace DallaRa
{
    /// <summary>
    /// The yogas present in the active chart: 1 Gajakesari (jupiter in a kendra from the moon),
    /// 2 Budhaditya (sun and mercury in one sign), 3 Chandra-Mangal (moon and mars in one sign),
    /// 4-8 the five mahapurusha yogas (mars, mercury, jupiter, venus, saturn in its own or
    /// exaltation sign in a kendra from the ascendant), 9 Kemadruma (no planet in the 2nd or 12th
    /// from the moon). Names, texts and results are rows of the prediction database (table Yoga).
    /// </summary>
    public class Yogas
    {
        /// <summary>For each yoga found, its planets as a comma-separated list.</summary>
        public string[] YogaPlanetArr = new string[0];
        private List<int> found = new List<int>();

        private static readonly int[] Exalt = { 0, 1, 2, 10, 6, 4, 12, 7 };

        private static bool Strong(SetClass set, int Planet)
        {
            int sign = set.Rasi[Planet];
            int house = (int)Astronomy.Modulo(sign - set.Rasi[0], 12);
            bool kendra = house % 3 == 0;
            return kendra && (Astronomy.RLord(sign) == Planet || Exalt[Planet] == sign);
        }

        /// <summary>The names of the yogas in the chart (or only yoga YogaID when it is not 0).</summary>
        public void CallYogaCalc(out string[] Names, int LangType, int YogaID)
        {
            SetClass set = GlobalFunction.ActiveSet;
            if (!set.PlanetDegreeCalcFlag)
                new Astronomy().SetAstroData();
            found = new List<int>();
            List<string> planets = new List<string>();
            Action<int, string> add = (y, p) => { if (YogaID == 0 || YogaID == y) { found.Add(y); planets.Add(p); } };
            int moon = set.Rasi[2];
            if (Astronomy.Modulo(set.Rasi[5] - moon, 12) % 3 == 0) add(1, "2,5");
            if (set.Rasi[1] == set.Rasi[4]) add(2, "1,4");
            if (set.Rasi[2] == set.Rasi[3]) add(3, "2,3");
            int[] mahapurusha = { 3, 4, 5, 6, 7 };
            for (int i = 0; i < mahapurusha.Length; i++)
                if (Strong(set, mahapurusha[i])) add(4 + i, mahapurusha[i].ToString());
            bool flanked = false;
            for (int p = 1; p <= 7; p++)
            {
                if (p == 2) continue;
                double d = Astronomy.Modulo(set.Rasi[p] - moon, 12);
                if (d == 1 || d == 11) flanked = true;
            }
            if (!flanked) add(9, "2");
            YogaPlanetArr = planets.ToArray();
            Names = new string[found.Count];
            for (int i = 0; i < found.Count; i++)
                Names[i] = GlobalFunction.GetTable_Header("Yoga", LangType, found[i]);
        }

        /// <summary>Text Kind (1..4) of the Index-th yoga found, in gPredictionText, and its result in Result.</summary>
        public void CallYogaPrediction(byte Index, int Kind, ref string Result, int LangType)
        {
            int yoga = Index < found.Count ? found[Index] : Index;
            GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.GetDBFieldValue("Yoga", (ushort)yoga, (ushort)Kind, 0, 0, 0, 0, 0, 0, 0);
            Result = GlobalFunction.PredictionDB.GetDBFieldValue("Yoga", (ushort)yoga, 5, 0, 0, 0, 0, 0, 0, 0);
        }
    }

    /// <summary>Word translation of the reports: a word's form in a language, from the WordTranslation table of LeoMaster.</summary>
    public static class WordTranslator
    {
        public static string TranslateLanguageToSelectedLanguage(string Word, int LanguageCode)
        {
            object o = DBModule.GetExecuteScalar("select Translation from WordTranslation where Word=@p1 and LanguageCode=@p2", new string[] { "@p1", "@p2" }, new object[] { Word, LanguageCode }, "LeoMaster", true);
            return (o == null || o == DBNull.Value) ? Word : o.ToString();
        }
    }
}
