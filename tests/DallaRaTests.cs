using System;
using System.Data;
using System.IO;
using System.Linq;
using DallaRa;
using Xunit;

namespace Tests
{
    /// <summary>The engine's jobs, called as the programs call them, on charts the tests make.</summary>
    [Collection("DallaRa engine")]
    public class DallaRaEngineTests
    {
        /// <summary>A birth at New Delhi (28:36N 77:12E, zone 82:30E), as the birth screens fill a set.</summary>
        internal static SetClass Birth(string date, string time, byte sex = 1)
        {
            SetClass set = new SetClass();
            set.DOB.StrToDtType(date);
            set.TOB.StrToTmType(time);
            set.Latitude.StrToLatLongType("28:36N");
            set.Longitude.StrToLatLongType("77:12E");
            set.Zone.StrToLatLongType("82:30E");
            set.Sex = sex;
            return set;
        }

        internal static void Calculate(SetClass set)
        {
            GlobalFunction.ActiveSet = set;
            GlobalFunction.OptAyanamsaIndex = 0;
            GlobalFunction.ModernCalculationFlag = 0;
            new Astronomy().SetAstroData();
        }

        [Fact]
        public void PlanetPositionsAndAscendant()
        {
            // 1 May 2000, noon: the sun is about 41 degrees tropical, 17 sidereal, in Aries.
            SetClass set = Birth("01/05/2000", "12:00:00");
            Calculate(set);
            Assert.Equal(1, set.Rasi[1]);
            Assert.InRange(set.PlanetDegree[1], 10.0, 24.0);
            // At local noon in spring the ascendant is in Cancer or Leo, sidereal.
            Assert.InRange(set.Rasi[0], (byte)4, (byte)5);
            Assert.Equal((byte)(Math.Floor(set.PlanetDegree[2] * 3 / 40) + 1), set.Nakshatra[2]);
            // The sun's lord in Aries is Mars (3).
            Assert.Equal(3, set.RasiLord[1]);
            // Mean Rahu (the ascending node) is about 118.6 tropical, 94.7 sidereal: Cancer;
            // Ketu opposite in Capricorn.
            Assert.Equal(4, set.Rasi[8]);
            Assert.Equal(10, set.Rasi[9]);
            Assert.True(set.PlanetDegreeCalcFlag);
        }

        [Fact]
        public void HousesKP()
        {
            SetClass set = Birth("01/05/2000", "12:00:00");
            Calculate(set);
            Assert.Equal(set.PlanetDegree[0], set.Cusp[1], 6);
            new House_KP().CallChalitDegreesCalc(out double[] middle, out double[] start, out byte[] startRasi, out byte[] middleRasi);
            for (int i = 1; i <= 12; i++)
                Assert.InRange(set.PlanetIncusp[i], (byte)1, (byte)12);
            Assert.Equal((byte)(Math.Floor(set.Cusp[1] / 30) + 1), set.Rasi[0]);
        }

        [Fact]
        public void PanchangWithSunriseAndSunset()
        {
            SetClass set = Birth("21/06/2000", "12:00:00");
            Calculate(set);
            Astronomy astro = new Astronomy();
            double rise = astro.SunRise(set.DayNum);
            double set1 = astro.SunSet(set.DayNum);
            // New Delhi at the June solstice: sunrise about 05:24, sunset about 19:22 IST.
            Assert.InRange(astro.TimeNum(rise), 5.2, 5.6);
            Assert.InRange(astro.TimeNum(set1), 19.2, 19.6);
            new Panchang().CallPanchangCalc(set.DOB, out double[] panchang);
            // 21 June 2000 was a Wednesday (index 3 from Sunday).
            Assert.Equal(3, panchang[7]);
            Assert.InRange(panchang[4], 1, 15);
            Assert.InRange(panchang[9], 0, 26);
        }

        [Fact]
        public void VimshottariDashas()
        {
            SetClass set = Birth("01/05/2000", "12:00:00");
            Calculate(set);
            new DashasApp().CallDashaCalc(0, 0, 1, 0, set.PlanetDegree, set.Rasi, set.DOB, set.TOB, set.DOB, 0,
                set.dLongitude, set.dZone, set.dLatitude, set.TCor, set.Zone, set.Longitude, set.Latitude,
                out double[] dasha, out int count);
            Assert.True(count > 0);
            Assert.NotNull(dasha);
        }

        [Fact]
        public void MatchingPoints()
        {
            GlobalFunction.MaleSet = Birth("01/05/1990", "10:00:00", 1);
            GlobalFunction.FemaleSet = Birth("15/08/1992", "18:30:00", 2);
            Calculate(GlobalFunction.MaleSet);
            Calculate(GlobalFunction.FemaleSet);
            new Matrimony().CallAshtakootChartCalc(out short[] male, out short[] female, out string[] dosha, out string[] melapak, out string total);
            // The eight koots give at most 1+2+3+4+5+6+7+8 = 36 marks, and varna, vashya,
            // tara... each stay within their own maximum.
            float marks = 0;
            for (int i = 0; i < 8; i++)
            {
                Assert.InRange(GlobalFunction.MaleSet.Melapak[i], 0f, i + 1f);
                marks += GlobalFunction.MaleSet.Melapak[i];
            }
            Assert.InRange(marks, 0f, 36f);
        }

        [Fact]
        public void Numerology()
        {
            SetClass set = Birth("18/07/1985", "06:00:00");
            set.Name = "RAM";
            Calculate(set);
            new Numerology().FillNumerology(set.DOB, set.Name, out short radical, out short lucky, out short naamank,
                out ushort[] years, out short[] ages, out short naamankTotal, out string naamankNumber, out short best,
                out short worst, out string good, out string bad, out short naamankRadical, out short naamankLucky);
            // The radical number of the 18th is 1 + 8 = 9.
            Assert.Equal(9, radical);
            Assert.Equal(8, years.Length);
            // The name's letters by the table: R 2, A 1, M 4, in all 7.
            Assert.Equal("214", naamankNumber);
            Assert.Equal(7, naamankTotal);
        }

        [Fact]
        public void NumerologyNamePredictionReadsTheDestinyTable()
        {
            string folder = Path.Combine(Path.GetTempPath(), "dallara" + Guid.NewGuid().ToString("N"));
            string saved = GlobalFunction.SetDBPath;
            try
            {
                GlobalFunction.SetDBPath = folder;
                GlobalFunction.SetLanguageChanges(0);
                string db = GlobalFunction.PredictionDBName;
                DBModule.CreateSqLiteDB(DBModule.GetDBFileName(db));
                // Destiny texts (Numerology_1) and lucky-number texts (Numerology_2), both for 7.
                foreach (string table in new[] { "Numerology_1", "Numerology_2" })
                {
                    DBModule.GetExecuteNonQuery("CREATE TABLE " + table + " (K1 INTEGER, K2 INTEGER, K3 INTEGER, K4 INTEGER, K5 INTEGER, K6 INTEGER, K7 INTEGER, K8 INTEGER, K9 INTEGER, Text TEXT)", db, true);
                    DBModule.GetExecuteNonQuery("INSERT INTO " + table + " VALUES (7,0,0,0,0,0,0,0,0,'" + table + " 7')", db, true);
                }
                // The name screen's destiny option, for the name total 7 of "RAM".
                new Numerology().CallNumNamePrediction(1, 9, 8, 7, 0);
                Assert.Equal("Numerology_1 7", GlobalFunction.gPredictionText);
            }
            finally
            {
                GlobalFunction.SetDBPath = saved;
                System.Data.SQLite.SQLiteConnection.ClearAllPools();
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void MandalayuCutsAPlanetInTheTenthHouse()
        {
            SetClass set = Birth("01/05/2000", "12:00:00");
            Calculate(set);
            // Lagna in Aries; Saturn alone in Capricorn, the 10th house; the others in Taurus
            // to Virgo, none combust or retrograde.
            set.Rasi = new byte[] { 1, 2, 3, 4, 5, 6, 2, 10, 4, 10, 1, 1, 1 };
            set.Combust = new byte[13];
            set.Retro = new byte[13];
            set.AshtakVargaCalcFlag = true;
            set.SHODYAPINDA = new int[10];
            set.SHODYAPINDA[7] = 81;
            new Astrology().Mandalayu(out double[] ayu, out double[] loss, out double[] net, out double netTotal, out double total, out double lossTotal);
            // 81 × 7 / 27 = 21 years; a malefic in the 10th house loses a third of them.
            Assert.Equal(21, ayu[6], 6);
            Assert.Equal(7, loss[6], 6);
        }

        [Fact]
        public void JaiminiKarakas()
        {
            SetClass set = Birth("01/05/2000", "12:00:00");
            Calculate(set);
            new Jamini().CallKarakCalc(out short[] karaka);
            // The atmakaraka is the planet furthest into its sign among sun to saturn.
            int best = 1;
            for (int p = 2; p <= 7; p++)
                if (set.PlanetDegree[p] % 30 > set.PlanetDegree[best] % 30) best = p;
            // karaka[planet] is its rank: the atmakaraka is 1, and sun to saturn take the ranks 1 to 7 once.
            Assert.Equal(1, karaka[best]);
            Assert.Equal(new short[] { 1, 2, 3, 4, 5, 6, 7 }, karaka.Skip(1).Take(7).OrderBy(r => r).ToArray());
        }

        [Fact]
        public void VarshphalYearChart()
        {
            SetClass natal = Birth("01/05/1990", "10:00:00");
            GlobalFunction.MaleSet = natal;
            Calculate(natal);
            GlobalFunction.VarshPhalSet = Birth("01/05/1990", "10:00:00");
            GlobalFunction.VarshPhalSet.OptPredictionYear = 2020;
            GlobalFunction.VarshPhalSet.OptVarshphalMethod = 3;
            GlobalFunction.CurrentVarshYear = 2020;
            GlobalFunction.VarshPhalLocalDateFlag = false;
            GlobalFunction.PrevVarshYear = 0;
            GlobalFunction.ActiveSet = GlobalFunction.VarshPhalSet;
            new VarshPhal().SetVarshphalDateTime();
            SetClass year = GlobalFunction.VarshPhalSet;
            // The year chart is cast for the solar return: the sun back at its natal longitude,
            // on or about the birthday of 2020.
            double diff = Math.Abs(Astronomy.Modulo(year.PlanetDegree[1] - natal.PlanetDegree[1] + 180, 360) - 180);
            Assert.True(diff < 0.05, "sun " + year.PlanetDegree[1] + " natal " + natal.PlanetDegree[1]);
            Assert.Equal(2020, year.DOB.Year);
            Assert.InRange(year.DOB.Month, 4, 5);
        }

        [Fact]
        public void MundaneSamvatCycle()
        {
            SetClass set = Birth("15/06/2020", "12:00:00");
            Calculate(set);
            GlobalFunction.OptCalanderMode = 0;
            new Mundane().CallGetSunDeg(out DataTable council, 0);
            // Row 0 is the samvat year of the date (Gregorian year + 57 after the national new
            // year), row 1 its place in the sixty-year cycle, counted from 1.
            int samvat = Convert.ToInt32(council.Rows[0][0]);
            Assert.InRange(samvat, 2076, 2077);
            Assert.Equal((samvat + 9) % 60 + 1, Convert.ToInt32(council.Rows[1][1]));
        }

        [Fact]
        public void ChartDataNavamsa()
        {
            SetClass set = Birth("01/05/2000", "12:00:00");
            Calculate(set);
            GlobalFunction.gPackageType = 1;
            new LeoChart().ShowChart(9, out byte[] chart, out byte[] bhava, out byte[] cusps);
            for (int p = 0; p <= 9; p++)
                Assert.Equal((byte)(Math.Floor(set.PlanetDegree[p] * 9 / 30) % 12 + 1), chart[p]);
        }

        [Fact]
        public void ResearchFormulaScoresAChart()
        {
            // A research table as the research screens save it: one formula (a rule set run by
            // ExecuteM, "RaPlDi" over the sun only) and its conditions, whose weights for the sun
            // in sign s are s, so the score tells the sign that the formula read.
            string file = Path.Combine(Path.GetTempPath(), "research" + Guid.NewGuid().ToString("N") + ".db");
            string conn = "Data Source=" + file + ";Version=3;New=True;";
            try
            {
                DBModule.GetExecuteNonQuery("create table Rt(Id INTEGER, Fn_Id INTEGER, ResultType INTEGER, variablename TEXT, ResultField TEXT, lagndeg INTEGER, algorithm TEXT, Bride INTEGER, Sex INTEGER, Dasa TEXT, MaShD TEXT, Calc INTEGER, aryWeightagedScore TEXT, aryWeightagedScoreText TEXT)", conn, true);
                DBModule.GetExecuteNonQuery("insert into Rt values(1, 1, 2, 'a', 'Planet', 0, 'Icalc', 2, 2, 'ExecuteM', 'RaPlDi:1,0,1,0,0,0,0,0,0,0,0', 0, '', '')", conn, true);
                DBModule.GetExecuteNonQuery("create table Rt_Condition(ResearchID INTEGER, Condition TEXT, ConditionName TEXT, SelectedType TEXT, SelectedPlanet TEXT, PlanetName TEXT, ConditionalField TEXT)", conn, true);
                for (int sign = 0; sign <= 12; sign++)
                    DBModule.GetExecuteNonQuery("insert into Rt_Condition values(1, 'PlnInSgn-Su', 'Lg', 'Rs', 'LaL" + sign + "', '1,2,3,4,5,6,7,8,9,10,11,12', '1')", conn, true);

                ResearchFormula research = new ResearchFormula();
                research.SetDBConnection(conn);
                FormulaTable weights = new FormulaTable(1);
                DataTable rules = research.ReadTable("Rt", ref weights);
                // 15 January 2000: the sun is about 271 degrees sidereal, in Capricorn.
                research.GetResultOnTable("15/01/2000", "12:00:00", "28:36N", "77:12E", "82:30E", "Sidereal Time", 2, 0, "15/01/2000", "Rt",
                    out float total, out int probability, ref weights, rules);
                double sun = GlobalFunction.ActiveSet.PlanetDegree[1];
                Assert.InRange(sun, 270.0, 300.0);
                Assert.Equal((float)Math.Floor(sun / 30), total);
            }
            finally
            {
                System.Data.SQLite.SQLiteConnection.ClearAllPools();
                if (File.Exists(file)) File.Delete(file);
            }
        }

        [Fact]
        public void ResearchFormulaSavesItsRows()
        {
            // One result row as the research screen passes it to SaveFormula: its INSERT names
            // @SrNo..@LoopType, so the values must be bound under those names.
            string file = Path.Combine(Path.GetTempPath(), "research" + Guid.NewGuid().ToString("N") + ".db");
            string conn = "Data Source=" + file + ";Version=3;New=True;";
            string[] cols = { "FourDigitDate", "DMY", "PrimaryPros", "PrimaryNeg", "SecondaryPros", "SecondaryNeg", "TertiaryPros", "TertiaryNeg", "SubPros", "SubNeg", "Bi_Period", "Astro_Power", "LoopType" };
            try
            {
                DBModule.GetExecuteNonQuery("create table Rs(SrNo INTEGER, " + string.Join(", ", cols.Select(c => c + " TEXT")) + ")", conn, true);
                DataTable rows = new DataTable();
                foreach (string c in cols) rows.Columns.Add(c);
                rows.Rows.Add("2000", "15/01/2000", "1", "0", "1", "0", "1", "0", "1", "0", "1", "5", "1,2,3");
                ResearchFormula research = new ResearchFormula();
                research.SetDBConnection(conn);
                research.SaveFormula(rows, "Rs");
                Assert.Equal("1#1,2,3", DBModule.GetExecuteScalar("select SrNo || '#' || LoopType from Rs", conn, true).ToString());
            }
            finally
            {
                System.Data.SQLite.SQLiteConnection.ClearAllPools();
                if (File.Exists(file)) File.Delete(file);
            }
        }

        [Fact]
        public void ResearchFormulaScoresTheHousesTheDasaLordAspects()
        {
            // A Vimsottari formula ("ViMaDaSa": major period, first period slot, "AsPlHsPlIDa"
            // houses aspected by the period lord) whose weight for house h is h, so the score tells
            // the houses that the lord aspects.
            string file = Path.Combine(Path.GetTempPath(), "research" + Guid.NewGuid().ToString("N") + ".db");
            string conn = "Data Source=" + file + ";Version=3;New=True;";
            try
            {
                DBModule.GetExecuteNonQuery("create table Rt(Id INTEGER, Fn_Id INTEGER, ResultType INTEGER, variablename TEXT, ResultField TEXT, lagndeg INTEGER, algorithm TEXT, Bride INTEGER, Sex INTEGER, Dasa TEXT, MaShD TEXT, Calc INTEGER, aryWeightagedScore TEXT, aryWeightagedScoreText TEXT)", conn, true);
                DBModule.GetExecuteNonQuery("insert into Rt values(1, 1, 2, 'a', 'Dasha', 0, 'Icalc', 2, 2, 'ViMaDaSa', 'DaLvn:1,0,0#DaDe:1,0,0,0,0,0,0,0,0,0#AsPlHsPlIDa:1,1,0,0,0,0', 0, '', '')", conn, true);
                DBModule.GetExecuteNonQuery("create table Rt_Condition(ResearchID INTEGER, Condition TEXT, ConditionName TEXT, SelectedType TEXT, SelectedPlanet TEXT, PlanetName TEXT, ConditionalField TEXT)", conn, true);
                for (int sign = 0; sign <= 12; sign++)
                    DBModule.GetExecuteNonQuery("insert into Rt_Condition values(1, 'DL-DLASHLrdASP_L2H-Am', 'Lg', 'Rs', 'LaL" + sign + "', '1,2,3,4,5,6,7,8,9,10,11,12', '1')", conn, true);

                ResearchFormula research = new ResearchFormula();
                research.SetDBConnection(conn);
                FormulaTable weights = new FormulaTable(1);
                DataTable rules = research.ReadTable("Rt", ref weights);
                research.GetResultOnTable("18/01/2000", "12:00:00", "28:36N", "77:12E", "82:30E", "Sidereal Time", 2, 0, "19/01/2000", "Rt",
                    out float total, out int probability, ref weights, rules);
                // Born with the Moon in Mrigashira, Mars's major period runs; Mars in the 11th
                // house aspects the 4th, 7th and 8th from it: houses 2, 5 and 6.
                Assert.Equal(13f, total);
            }
            finally
            {
                System.Data.SQLite.SQLiteConnection.ClearAllPools();
                if (File.Exists(file)) File.Delete(file);
            }
        }

        [Fact]
        public void ResearchFormulaMatchScoresTheVarnaOfTheMoonSign()
        {
            // A match table (ResearchFormula.Formula) with varna on, scored at the Moon (lS 5), whose
            // row for varna r has value 10 * r + d in column d, so the score tells the varna of each
            // chart's Moon sign.
            string file = Path.Combine(Path.GetTempPath(), "research" + Guid.NewGuid().ToString("N") + ".db");
            string conn = "Data Source=" + file + ";Version=3;New=True;";
            string[] varnas = { "Brahmin", "Kshatriya", "Vaishya", "Shudra" };
            try
            {
                DBModule.GetExecuteNonQuery("create table Mt_ai(bg INTEGER, Srl INTEGER, Category TEXT, lS INTEGER, Remark TEXT, [AS] TEXT, r TEXT)", conn, true);
                DBModule.GetExecuteNonQuery("insert into Mt_ai values(0, 1, 'p', 5, 'varna:1', '', '')", conn, true);
                DBModule.GetExecuteNonQuery("create table Mt(Srl INTEGER, YogLbl TEXT, Result TEXT, Method TEXT, Rule TEXT, Value TEXT, Weight TEXT)", conn, true);
                for (int r = 1; r <= 4; r++)
                    DBModule.GetExecuteNonQuery("insert into Mt values(1, 'varna-oC-" + varnas[r - 1] + "', 'scbxg', 'sA', 'l0-1', '"
                        + string.Join(",", Enumerable.Range(1, 4).Select(d => 10 * r + d)) + "', '1')", conn, true);

                ResearchFormula research = new ResearchFormula();
                research.SetDBConnection(conn);
                // 2 February 2000: the Moon in Sagittarius, Kshatriya (2); 10 February: in Pisces,
                // Brahmin (1).
                research.GetResultOnMatchData("02/02/2000", "12:00:00", "28:36N", "77:12E", "82:30E", "StT", 1,
                    "10/02/2000", "12:00:00", "28:36N", "77:12E", "82:30E", "StT", 1, "02/02/2000", "Mt", out float total, out int probability);
                Assert.Equal(21f, total);
            }
            finally
            {
                System.Data.SQLite.SQLiteConnection.ClearAllPools();
                if (File.Exists(file)) File.Delete(file);
            }
        }

        [Fact]
        public void ResearchMatchRuleScoresAtThePlanetItNames()
        {
            // A match research table (ResearchFormula.Formula): a first expression with no scored
            // section whose row is of Method kind "z", then one (category "p", positions by sign,
            // bhakoot on) whose bhakoot rows, of Method kind "sA", have Rule "j<s>-1" tying them to
            // the sun (code "j") in sign s, with weight s for every moon-sign row, so the score tells
            // the sun's sign that the rule was filed under.
            string file = Path.Combine(Path.GetTempPath(), "research" + Guid.NewGuid().ToString("N") + ".db");
            string conn = "Data Source=" + file + ";Version=3;New=True;";
            string[] moonSigns = { "ecM", "esM", "eNM", "ehtM", "ehbM", "ceEbRhb", "ceECbM", "ceCbb", "ceEbRb", "ceENbht", "ceENbhb", "dgbdk" };
            string ones = string.Join(",", Enumerable.Repeat("1", 12));
            try
            {
                DBModule.GetExecuteNonQuery("create table Mt_ai(bg INTEGER, Srl INTEGER, Category TEXT, lS INTEGER, Remark TEXT, [AS] TEXT, r TEXT)", conn, true);
                DBModule.GetExecuteNonQuery("insert into Mt_ai values(0, 1, 'p', 0, '', '', '')", conn, true);
                DBModule.GetExecuteNonQuery("insert into Mt_ai values(0, 2, 'p', 0, 'bhakoot:1', '', '')", conn, true);
                DBModule.GetExecuteNonQuery("create table Mt(Srl INTEGER, YogLbl TEXT, Result TEXT, Method TEXT, Rule TEXT, Value TEXT, Weight TEXT)", conn, true);
                DBModule.GetExecuteNonQuery("insert into Mt values(1, 'bhakoot-oC-ecM', 'scbxg', 'z', 'j1-1', '" + ones + "', '1')", conn, true);
                for (int sign = 1; sign <= 12; sign++)
                    foreach (string moon in moonSigns)
                        DBModule.GetExecuteNonQuery("insert into Mt values(2, 'bhakoot-oC-" + moon + "', 'scbxg', 'sA', 'j" + sign + "-1', '" + ones + "', '" + sign + "')", conn, true);

                ResearchFormula research = new ResearchFormula();
                research.SetDBConnection(conn);
                // 1 February 2000: the sun is in sidereal Capricorn, sign 10. The second chart's sex
                // is 1, so kind-"sA" rows filed under the first expression's kind "z" would not score.
                DataTable rows = research.GetResultOnMatchData("01/02/2000", "12:00:00", "28:36N", "77:12E", "82:30E", "StT", 1,
                    "01/02/2000", "12:00:00", "28:36N", "77:12E", "82:30E", "StT", 1, "01/02/2000", "Mt", out float total, out int probability);
                Assert.Equal(10f, total);
                Assert.Equal("j10", rows.Rows[0]["Rule"]);
            }
            finally
            {
                System.Data.SQLite.SQLiteConnection.ClearAllPools();
                if (File.Exists(file)) File.Delete(file);
            }
        }

        [Fact]
        public void ResearchTimingCurvesEndWithTheTransitTable()
        {
            // The timing curves of a chart born 1 February 2000 (ResearchFormula.GetCancerResultForApp
            // and GetResultForMonthlyGraph) take up to 1200 monthly transit rows from the birth
            // month's row on: a table holding that row and two more gives three months, and one
            // without the birth month gives none.
            string folder = Path.Combine(Path.GetTempPath(), "research" + Guid.NewGuid().ToString("N"));
            string saved = GlobalFunction.SetDBPath;
            string conn = "Data Source=" + Path.Combine(folder, "LeoDB.db") + ";Version=3;New=True;";
            try
            {
                GlobalFunction.SetDBPath = folder;
                Directory.CreateDirectory(folder);
                DBModule.GetExecuteNonQuery("create table Rt(Id INTEGER, Fn_Id INTEGER, ResultType INTEGER, variablename TEXT, ResultField TEXT, lagndeg INTEGER, algorithm TEXT, Bride INTEGER, Sex INTEGER, Dasa TEXT, MaShD TEXT, Calc INTEGER, aryWeightagedScore TEXT, aryWeightagedScoreText TEXT)", conn, true);
                ResearchFormula research = new ResearchFormula();
                research.SetDBConnection(conn);
                DBModule.GetExecuteNonQuery("create table TransitPlanetLongitude(Date TEXT, PlanetDegree TEXT, HelioDegree TEXT)", "TransitPlanetLongitude", true);
                DBModule.GetExecuteNonQuery("create table transitdata(TransitDate TEXT, TransitPlanetDegree TEXT, TransitHelioDegree TEXT)", "MaleTransitData", true);
                foreach (string month in new[] { "2000-01", "2000-02", "2000-03", "2000-04" })
                {
                    DateTime day = DateTime.ParseExact(month + "-15", "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                    DBModule.GetExecuteNonQuery("insert into TransitPlanetLongitude values('" + day.ToString("yyyyMMdd") + "', '', '')", "TransitPlanetLongitude", true);
                    DBModule.GetExecuteNonQuery("insert into transitdata values('" + day.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture) + "', '', '')", "MaleTransitData", true);
                }

                research.GetCancerResultForApp("01/02/2000", "12:00:00", "28:36N", "77:12E", "82:30E", "IST", 1, "01/02/2000", "Rt", "Rt",
                    out float total, out int probability, out System.Collections.ArrayList peaks, out System.Collections.ArrayList peakDates, out float[] curve);
                Assert.Equal(3, curve.Length);
                DataTable months = research.GetResultForMonthlyGraph("01/02/2000", "12:00:00", "28:36N", "77:12E", "82:30E", null, 1, "Rt",
                    out float[] results, out peaks, out peakDates);
                Assert.Equal(new[] { "15/02/2000", "15/03/2000", "15/04/2000" }, months.Rows.Cast<DataRow>().Select(r => r["Date"].ToString()).ToArray());

                research.GetCancerResultForApp("01/06/2000", "12:00:00", "28:36N", "77:12E", "82:30E", "IST", 1, "01/06/2000", "Rt", "Rt",
                    out total, out probability, out peaks, out peakDates, out curve);
                Assert.Empty(curve);
                months = research.GetResultForMonthlyGraph("01/06/2000", "12:00:00", "28:36N", "77:12E", "82:30E", null, 1, "Rt",
                    out results, out peaks, out peakDates);
                Assert.Equal(0, months.Rows.Count);
            }
            finally
            {
                GlobalFunction.SetDBPath = saved;
                System.Data.SQLite.SQLiteConnection.ClearAllPools();
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void MuhurtaSearchRejectsWeekdays()
        {
            // A category whose only rule is the weekday: Sunday (0) and Saturday (6) reject, the
            // rest are good; every other rule group is left at 4 (off), as the master screen saves
            // it. Searched as the muhurta screens do, over Monday 3 to Sunday 9 January 2000.
            string folder = Path.Combine(Path.GetTempPath(), "muhurta" + Guid.NewGuid().ToString("N"));
            string saved = GlobalFunction.SetDBPath;
            try
            {
                GlobalFunction.SetDBPath = folder;
                DBModule.CreateSqLiteDB(Path.Combine(folder, "LeoMaster.db"));
                DBModule.GetExecuteNonQuery("create table MuhurthaAccess(CategoryIndex INTEGER, SubIndex INTEGER, Vaar TEXT)", "LeoMaster", true);
                DBModule.GetExecuteNonQuery("insert into MuhurthaAccess values(1, 1, '0,2,2,2,2,2,0,0')", "LeoMaster", true);
                Calculate(Birth("03/01/2000", "12:00:00"));

                MuhurtaProcess search = new MuhurtaProcess();
                int days = search.InitializeMuhurtaInputVariables("0#1,1,28:36N,77:12E,82:30E,0,03/01/2000,09/01/2000,0,8,-1,-1,1,-1,-1,2");
                Assert.Equal(7, days);
                DataTable dates = search.CallFillDates(1);
                Assert.Equal(new[] { "1", "2", "3", "4", "5" }, dates.Rows.Cast<DataRow>().Select(r => r[1].ToString()).ToArray());
                Assert.Equal(new DtType { Day = 3, Month = 1, Year = 2000 }.DateToStr(), dates.Rows[0][0]);
                // The lagna spans of the first day (about twelve signs rise from sunrise to
                // sunrise), merged into rows of equal lagna and status, each with its rate.
                DataTable times = search.CallFillTime(0, out byte[] rejected, out int[] records);
                Assert.InRange(search.Alf.Count, 12, 15);
                Assert.InRange(times.Rows.Count, 1, search.Alf.Count);
                Assert.All(times.Rows.Cast<DataRow>(), r => Assert.Equal("100", r["Star Rate"].ToString()));
                // The chart of the first time row: its lagna is that span's.
                search.ShowTimesKundli(0, 0, out byte[] kundli, out int span);
                Assert.Equal(search.Alf[span].Lagna + 1, kundli[0]);
            }
            finally
            {
                GlobalFunction.SetDBPath = saved;
                System.Data.SQLite.SQLiteConnection.ClearAllPools();
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void MuhurtaJupiterInLeoSpanBegunBeforeTheSearch()
        {
            // A stored Jupiter-in-Leo span that began before the search's first sunrise (1 January)
            // and ends at noon on 4 January, with the special checks that mark it turned on (slots
            // 17 and 20; every other rule off). The periods inside it are marked; none after it.
            string folder = Path.Combine(Path.GetTempPath(), "muhurta" + Guid.NewGuid().ToString("N"));
            string saved = GlobalFunction.SetDBPath;
            try
            {
                GlobalFunction.SetDBPath = folder;
                DBModule.CreateSqLiteDB(Path.Combine(folder, "LeoMaster.db"));
                DBModule.GetExecuteNonQuery("create table MuhurthaAccess(CategoryIndex INTEGER, SubIndex INTEGER, SpecialCheck TEXT)", "LeoMaster", true);
                DBModule.GetExecuteNonQuery("insert into MuhurthaAccess values(1, 1, '4,4,4,4,4,4,4,4,4,4,4,4,4,4,4,4,4,1,4,4,1,4')", "LeoMaster", true);
                Astronomy astro = new Astronomy();
                double start = astro.MidnightDayNum(new DtType { Day = 1, Month = 1, Year = 2000 });
                double end = astro.MidnightDayNum(new DtType { Day = 4, Month = 1, Year = 2000 }) + 0.5;
                DBModule.GetExecuteNonQuery("create table Lists_NewMoonJupInLeo(NewMoonStart REAL, NewMoonEnd REAL)", "RootTable", true);
                DBModule.GetExecuteNonQuery("insert into Lists_NewMoonJupInLeo values(@p1, @p2)", new[] { "@p1", "@p2" }, new object[] { start, end }, "RootTable", true);
                Calculate(Birth("03/01/2000", "12:00:00"));

                MuhurtaProcess search = new MuhurtaProcess();
                Assert.Equal(7, search.InitializeMuhurtaInputVariables("0#1,1,28:36N,77:12E,82:30E,0,03/01/2000,09/01/2000,0,8,-1,-1,1,-1,-1,2"));
                Assert.All(search.MuhurtaArray.Skip(1), r => Assert.Equal(r.MuDayNum <= end + 0.00001 ? 1 : 0, r.JupInLeo));
            }
            finally
            {
                GlobalFunction.SetDBPath = saved;
                System.Data.SQLite.SQLiteConnection.ClearAllPools();
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void DBModuleMakesADatabaseFromTheSchema()
        {
            // A database opened by name whose file is missing is made with the tables of its own
            // section of Schema.sql, kept beside the databases.
            string folder = Path.Combine(Path.GetTempPath(), "schema" + Guid.NewGuid().ToString("N"));
            string saved = GlobalFunction.SetDBPath;
            try
            {
                GlobalFunction.SetDBPath = folder;
                Directory.CreateDirectory(folder);
                File.WriteAllLines(Path.Combine(folder, "Schema.sql"), new[] {
                    "-- database: LeoMaster",
                    "CREATE TABLE IF NOT EXISTS [LKVarshTable] ([Age], [House], [VarshHouse]);",
                    "-- database: Research\\LeoResearch",
                    "CREATE TABLE IF NOT EXISTS [ResearchFormula] ([RuleName], [RuleNo]);" });
                Assert.Equal(1, DBModule.GetExecuteNonQuery("insert into LKVarshTable(Age, House, VarshHouse) values(@p1, @p2, @p3)",
                    new string[] { "@p1", "@p2", "@p3" }, new object[] { 21, 1, 5 }, "LeoMaster", true));
                Assert.Equal(5L, Convert.ToInt64(DBModule.GetExecuteScalar("select VarshHouse from LKVarshTable where Age=21", "LeoMaster", true)));
                Assert.False(DBModule.CheckTableExist("ResearchFormula", "LeoMaster"));
                Assert.True(DBModule.CheckTableExist("ResearchFormula", "Research\\LeoResearch"));
            }
            finally
            {
                GlobalFunction.SetDBPath = saved;
                System.Data.SQLite.SQLiteConnection.ClearAllPools();
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void PanchangNextSignEntriesOfTheMoon()
        {
            // The moon's next ten sign changes, as the planet degree screen asks for them.
            SetClass set = Birth("01/05/2000", "12:00:00");
            Calculate(set);
            new Panchang().CallNextRasiNakshatra(set.DOB, 2, false, 0, out byte[] retro, out double[] degrees, out double[] days,
                out byte[] signs, out byte[] naks, out double ayanamsa, out int ayanamsaIndex);
            Assert.Equal(10, days.Length);
            for (int i = 1; i < days.Length; i++)
            {
                // The moon spends two to three days in a sign, and leaves them in order.
                Assert.InRange(days[i] - days[i - 1], 1.9, 2.9);
                Assert.Equal((signs[i - 1] + 1) % 12, signs[i]);
            }
            // The moon never moves backward: every crossing is a forward one (flag 1).
            Assert.All(retro, r => Assert.Equal(1, r));
        }

        [Fact]
        public void PanchangTithiTableMonthMovesOnceAfterFullMoon()
        {
            // The lunar-day table (Panchang.PanchElementsAndEphemeris) from 12 Nov 2002: the first lunar day after the full
            // moon stands at two sunrises, 20 and 21 Nov; the month moves on once, not on both days.
            SetClass set = Birth("12/11/2002", "12:00:00");
            Calculate(set);
            new Panchang().CallPanchTithi(set.DOB, out short[][] days, out double[] endings);
            int changes = 0;
            for (int r = 1; r < days.Length; r++)
                if (days[r][2] != days[r - 1][2])
                {
                    changes++;
                    Assert.Equal((days[r - 1][2] + 1) % 12, days[r][2]);
                }
            Assert.Equal(1, changes);
        }

        [Fact]
        public void PanchangBengaliEphemerisStepsAMonthAtATime()
        {
            // The Bengali monthly ephemeris from 31 March 2001 steps a month at a time into 2002, the day kept within
            // each month.
            SetClass set = Birth("31/03/2001", "12:00:00");
            Calculate(set);
            byte mode = GlobalFunction.OptCalanderMode;
            bool calculation = GlobalFunction.OptCalculationMode;
            try
            {
                new Panchang().CallEphemeriesReportBen(set.DOB, out System.Collections.Hashtable dayArr, out System.Collections.Hashtable weekdayArr,
                    out System.Collections.Hashtable degreeArr, out System.Collections.Hashtable signArr, out System.Collections.Hashtable ayanArr,
                    out string[] paksha, out string[] tithi, out string[] month, out DateTime[] dates);
                Assert.Equal(new DateTime(2001, 4, 30), dates[1]);
                Assert.Equal(new DateTime(2002, 2, 28), dates[11]);
            }
            finally
            {
                GlobalFunction.OptCalanderMode = mode;
                GlobalFunction.OptCalculationMode = calculation;
            }
        }

        [Fact]
        public void PanchangMoonSignRowShowsTheSignThatEnds()
        {
            // The moon-sign month report, the combined monthly panchangs (also the Jain one) and the panchang report for
            // March 2001: a row with an ending time names the sign the moon leaves then, so the next day's row names the
            // sign after it.
            SetClass set = Birth("01/03/2001", "12:00:00");
            Calculate(set);
            bool calculation = GlobalFunction.OptCalculationMode;
            try
            {
                var h = new System.Collections.Hashtable[27];
                new Panchang().CallRasiReport(set.DOB, out h[0], out h[1], out h[14], out h[15]);
                AssertSignsFollowEndings(h[14], h[15]);
                new Panchang().CallPanchang3Report(set.DOB, out h[0], out h[1], out h[2], out h[3], out h[4], out h[5], out h[6], out h[7], out h[8],
                    out h[9], out h[10], out h[11], out h[12], out h[13], out h[14], out h[15], out h[16], out h[17], out h[18], out h[19], out h[20],
                    out h[21], out h[22], false, out h[23], out h[24]);
                AssertSignsFollowEndings(h[14], h[15]);
                new Panchang().CallPanchang3ReportJain(set.DOB, out h[0], out h[1], out h[2], out h[3], out h[4], out h[5], out h[6], out h[7], out h[8],
                    out h[9], out h[10], out h[11], out h[12], out h[13], out h[14], out h[15], out h[16], out h[17], out h[18], out h[19], out h[20],
                    out h[21], out h[22], out h[23], out h[24], out h[25], out h[26]);
                AssertSignsFollowEndings(h[14], h[15]);
                new Panchang().CallPanchangReport(set.DOB, out h[0], out h[1], out h[2], out h[3], out h[4], out h[5], out h[6], out h[7], out h[8],
                    out h[9], out h[10], out h[11], out h[12], out h[13], out h[14], out h[15]);
                AssertSignsFollowEndings(h[14], h[15]);
            }
            finally
            {
                GlobalFunction.OptCalculationMode = calculation;
            }
        }

        private static void AssertSignsFollowEndings(System.Collections.Hashtable signs, System.Collections.Hashtable endings)
        {
            int[] rows = signs.Keys.Cast<int>().OrderBy(k => k).ToArray();
            Assert.True(rows.Length >= 30);
            for (int i = 1; i < rows.Length; i++)
            {
                int before = Convert.ToInt32(signs[rows[i - 1]]);
                Assert.Equal((before + (Convert.ToDouble(endings[rows[i - 1]]) != 0 ? 1 : 0)) % 12, Convert.ToInt32(signs[rows[i]]));
            }
        }

        [Fact]
        public void TransitTableMoonEntries()
        {
            // The transit master's moon stream: each call gives the moon's next entry into a sign
            // or nakshatra part (packed position 0..35), the next part each time, at its boundary.
            SetClass set = Birth("01/05/2000", "12:00:00");
            Calculate(set);
            MuTransit transit = new MuTransit();
            Astronomy astro = new Astronomy();
            double day = transit.CalcDays(set.DOB, set.TOB);
            byte position = 0;
            double next = transit.NextSunMonRasiNx(day, ref position, 2);
            for (int i = 0; i < 6; i++)
            {
                Assert.InRange(next - day, 0.00001, 1.2);
                double moon = Astronomy.Modulo(astro.CalcDegreePanchang(2, next), 360);
                double toSign = Math.Abs(moon - Math.Round(moon / 30) * 30), toStar = Math.Abs(moon - Math.Round(moon * 3 / 40) * 40 / 3);
                Assert.True(Math.Min(toSign, toStar) < 0.01, "moon at " + moon);
                byte previous = position;
                day = next;
                next = transit.NextSunMonRasiNx(day, ref position, 2);
                Assert.Equal((previous + 1) % 36, position);
            }
        }

        [Fact]
        public void VargaBhedasAndVimsopakaStrength()
        {
            // The planet degree screen's varga tables: the sun (17 Aries, exalted in the birth
            // chart) counts in every grouping, counts stay within their grouping's size and every
            // vimsopaka strength lies between the lowest (5) and the highest (20) share.
            SetClass set = Birth("01/05/2000", "12:00:00");
            Calculate(set);
            Astronomy astro = new Astronomy();
            int[] shad = null, sapta = null, shodasa = null, dasa = null;
            astro.CallVargaBhedasCalc(ref shad, ref sapta, ref shodasa, ref dasa);
            double[] vSapta = null, vDasa = null, vShodasa = null, vShad = null;
            astro.CallVimsopakaStrengthCalc(ref vSapta, ref vDasa, ref vShodasa, ref vShad);
            Assert.True(shad[1] >= 1 && sapta[1] >= 1 && dasa[1] >= 1 && shodasa[1] >= 1);
            for (int p = 1; p <= 9; p++)
            {
                Assert.InRange(shad[p], 0, 6);
                Assert.InRange(sapta[p], 0, 7);
                Assert.InRange(dasa[p], 0, 10);
                Assert.InRange(shodasa[p], 0, 16);
                foreach (double v in new[] { vShad[p], vSapta[p], vDasa[p], vShodasa[p] })
                    Assert.InRange(v, 5, 20);
            }
        }

        [Fact]
        public void DailyPanchangDetailsCalendarYears()
        {
            // The daily panchang details (Panchang.DailyPanchangDetails), as the print page asks for them on the
            // active set (LeoPrinting_PanchangToday.BuildPanchangGrid8). Its first rows are the era years of the day from the engine's calendar
            // (modes 7, then 6 with its two years); the rest of its rows wait on the binary panchang
            // table, whose data does not ship. 21 June 2000: Vikram Samvat 2057, Saka 1922.
            SetClass set = Birth("21/06/2000", "12:00:00");
            Calculate(set);
            byte mode = GlobalFunction.OptCalanderMode;
            bool calculation = GlobalFunction.OptCalculationMode;
            try
            {
                DataTable table = null;
                new Panchang().CallPanchDetailsForDailyPanchang(ref table);
                DataRow[] rows = table.Select("Value='6'", "S_No ASC");
                Assert.Equal(2, rows.Length);
                Assert.Equal("2057", rows[0]["TimeValue"]);
                Assert.Equal("1922", rows[1]["TimeValue"]);
            }
            finally
            {
                GlobalFunction.OptCalanderMode = mode;
                GlobalFunction.OptCalculationMode = calculation;
            }
        }

        [Fact]
        public void FestivalWiseFixedDateMovesToTheNextYearInItsWindow()
        {
            // The planet degree screen's festival area (LeoPlanetDegree.YogaPanchangAndMundane: PanchangFestivalWise on
            // the chosen festival): a festival on a fixed calendar date (kind 1, 14 October) over
            // the twenty years from 15 November 2020. Each year's window runs from the 1st of
            // November, so every date falls in the next calendar year. The festival database is
            // named by a hidden string (the stand-in gives the key's number); the test makes its
            // stored-day bounds (Places, tblEvent) there.
            string folder = Path.Combine(Path.GetTempPath(), "festival" + Guid.NewGuid().ToString("N"));
            string saved = GlobalFunction.SetDBPath;
            try
            {
                GlobalFunction.SetDBPath = folder;
                Directory.CreateDirectory(folder);
                string festivalDb = "340677789";
                DBModule.GetExecuteNonQuery("create table Places(PlaceId INTEGER, L1 REAL, L2 REAL)", festivalDb, true);
                DBModule.GetExecuteNonQuery("create table tblEvent(EventId INTEGER, Latitude REAL, Longitude REAL)", festivalDb, true);
                DBModule.GetExecuteNonQuery("insert into Places(PlaceId, L1, L2) values(0, @p1, 0)", new string[] { "@p1" }, new object[] { -7300.0 }, festivalDb, true);
                DBModule.GetExecuteNonQuery("insert into tblEvent(EventId, Latitude, Longitude) values(7, @p1, 0)", new string[] { "@p1" }, new object[] { 36500.0 }, festivalDb, true);
                SetClass set = Birth("15/11/2020", "12:00:00");
                Calculate(set);
                DtType from = new DtType();
                from.StrToDtType("15/11/2020");
                int found = new Panchang().PanchangFestivalWise(from, 1014, 1, 7, "fixed", out System.Collections.Hashtable dates);
                Assert.Equal(20, found);
                Assert.Equal("14/10/2021", dates[0]);
                Assert.Equal("14/10/2040", dates[19]);
            }
            finally
            {
                GlobalFunction.SetDBPath = saved;
                System.Data.SQLite.SQLiteConnection.ClearAllPools();
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void PanchangReportsKeepTheAyanamsaAndCoverTheWholeYear()
        {
            // Panchang.KrantiSamyaEclipseCalendar: the declination-equality search works under ayanamsa 4 and gives the
            // user's choice back. Panchang.CompleteCalendarAndMoonPhases: the yearly Moon-entry report has a row for each
            // day of the year, 31 December 2001 the last. Panchang.AscEndingAndCalendarEphemeris: the Tamil/Kerala report
            // gives twelve monthly rows, the year carried past December.
            SetClass set = Birth("15/06/2001", "12:00:00");
            Calculate(set);
            byte mode = GlobalFunction.OptCalanderMode;
            bool calculation = GlobalFunction.OptCalculationMode;
            try
            {
                DtType day = new DtType();
                day.StrToDtType("15/06/2001");
                new Panchang().CallKrantiSamya(day, out double[] starts, out double[] ends);
                Assert.Equal(0, GlobalFunction.OptAyanamsaIndex);

                day.StrToDtType("01/01/2001");
                new Panchang().CallPlanetentryReport(day, out string[] days, out string[] weekdays, out double[] degrees,
                    out int[] signs, out double ayanamsa, out string[] paksha, out string[] tithi, out string[] month, out DateTime[] dates);
                Assert.Equal(365, dates.Length);
                Assert.Equal(new DateTime(2001, 12, 31), dates[364]);
                Assert.Equal("31", days[364]);

                day.StrToDtType("15/06/2001");
                new Panchang().CallEphemeriesReportTamilKerala(day, out System.Collections.Hashtable dayArr, out System.Collections.Hashtable weekdayArr,
                    out System.Collections.Hashtable degreeArr, out System.Collections.Hashtable signArr, out System.Collections.Hashtable ayanArr,
                    out string[] pakshaArr, out string[] tithiArr, out string[] monthArr, out DateTime[] rowDates, out string[] keralaTithi, out string[] keralaMonth);
                Assert.Equal(new DateTime(2001, 12, 15), rowDates[6]);
                Assert.Equal(new DateTime(2002, 5, 15), rowDates[11]);
            }
            finally
            {
                GlobalFunction.OptAyanamsaIndex = 0;
                GlobalFunction.OptCalanderMode = mode;
                GlobalFunction.OptCalculationMode = calculation;
            }
        }

        [Fact]
        public void DBModuleRoundTripByName()
        {
            string folder = Path.Combine(Path.GetTempPath(), "dallara" + Guid.NewGuid().ToString("N"));
            string saved = GlobalFunction.SetDBPath;
            try
            {
                GlobalFunction.SetDBPath = folder;
                DBModule.CreateSqLiteDB(Path.Combine(folder, "LeoTest.db"));
                DBModule.GetExecuteNonQuery("create table T(Name TEXT, Value INTEGER)", "LeoTest", true);
                DBModule.GetExecuteNonQuery("insert into T(Name, Value) values(@p1, @p2)", new string[] { "@p1", "@p2" }, new object[] { "a'b", 7 }, "LeoTest", true);
                Assert.Equal(1, DBModule.CountRecord("select count(*) from T", "LeoTest", true));
                DataTable dt = DBModule.GetDataTable("select * from T", "LeoTest", true);
                Assert.Equal("a'b", dt.Rows[0]["Name"]);
                Assert.Equal(7L, Convert.ToInt64(DBModule.GetExecuteScalar("select Value from T", "LeoTest", true)));
                Assert.True(DBModule.CheckTableExist("T", "LeoTest"));
                Assert.Equal("Hello world", DBModule.DecodeString(DBModule.EncodeString("Hello world")));
            }
            finally
            {
                GlobalFunction.SetDBPath = saved;
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void MuhurtaMahPakshMarksTheRunOfItsPaksha()
        {
            // Month 0's first half (slot 0) with the switch in slot 26 on and the nakshatra-group
            // check off (slot 24 at 4). The stored rows hold karana 22 (paksha code 12, month 0)
            // from noon on 4 January to noon on 5 January, after a row of karana 0 at midnight: the
            // periods from that row to the run's end are marked, none outside it.
            string folder = Path.Combine(Path.GetTempPath(), "muhurta" + Guid.NewGuid().ToString("N"));
            string saved = GlobalFunction.SetDBPath;
            try
            {
                GlobalFunction.SetDBPath = folder;
                DBModule.CreateSqLiteDB(Path.Combine(folder, "LeoMaster.db"));
                DBModule.GetExecuteNonQuery("create table MuhurthaAccess(CategoryIndex INTEGER, SubIndex INTEGER, MahPaksh TEXT)", "LeoMaster", true);
                DBModule.GetExecuteNonQuery("insert into MuhurthaAccess values(1, 1, '1," + string.Join(",", Enumerable.Repeat("4", 24)) + ",1,1')", "LeoMaster", true);
                double start = new Astronomy().MidnightDayNum(new DtType { Day = 4, Month = 1, Year = 2000 });
                DBModule.CreateSqLiteDB(Path.Combine(folder, "Muhurta.db"));
                DBModule.GetExecuteNonQuery("create table Muhurta(MuDayNum REAL, SunrisePrevDay REAL, Tower TEXT)", "Muhurta", true);
                for (int i = 0; i < 4; i++)
                    DBModule.GetExecuteNonQuery("insert into Muhurta values(@p1, 0, @p2)", new[] { "@p1", "@p2" }, new object[] { start + i * 0.5, i == 0 ? "5,1,0,3,1,1,0" : "5,1,22,3,1,1,0" }, "Muhurta", true);
                Calculate(Birth("03/01/2000", "12:00:00"));

                MuhurtaProcess search = new MuhurtaProcess();
                search.InitializeMuhurtaInputVariables("0#1,1,28:36N,77:12E,82:30E,0,03/01/2000,06/01/2000,0,8,-1,-1,1,-1,-1,2");
                Assert.Contains(search.MuhurtaArray, r => r.MahPakshFlag == 1);
                Assert.All(search.MuhurtaArray.Where(r => r.MahPakshFlag == 1), r => Assert.InRange(r.MuDayNum, start, start + 1.5 + 0.00001));
            }
            finally
            {
                GlobalFunction.SetDBPath = saved;
                System.Data.SQLite.SQLiteConnection.ClearAllPools();
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void MuhurtaHoraAndRahuKaalReachEveryDay()
        {
            // The Hora rule (slot 7) and the Rahu Kaal rule (Chaugharia slots 7 and 10) on, over
            // Monday 3 to Wednesday 5 January 2000 at New Delhi: every period, the last day's as
            // well, takes the lord of its hour (1..7), and the second day is walked too: a period
            // ends inside Tuesday's Rahu Kaal (15:00 to 16:30) and is flagged.
            string folder = Path.Combine(Path.GetTempPath(), "muhurta" + Guid.NewGuid().ToString("N"));
            string saved = GlobalFunction.SetDBPath;
            try
            {
                GlobalFunction.SetDBPath = folder;
                DBModule.CreateSqLiteDB(Path.Combine(folder, "LeoMaster.db"));
                DBModule.GetExecuteNonQuery("create table MuhurthaAccess(CategoryIndex INTEGER, SubIndex INTEGER, Hora TEXT, Chaugharia TEXT)", "LeoMaster", true);
                DBModule.GetExecuteNonQuery("insert into MuhurthaAccess values(1, 1, '2,2,2,2,2,2,2,1', '4,4,4,4,4,4,4,1,4,4,1')", "LeoMaster", true);
                Calculate(Birth("03/01/2000", "12:00:00"));

                MuhurtaProcess search = new MuhurtaProcess();
                search.InitializeMuhurtaInputVariables("0#1,1,28:36N,77:12E,82:30E,0,03/01/2000,05/01/2000,0,8,-1,-1,1,-1,-1,2");
                Assert.All(search.MuhurtaArray, r => Assert.InRange(r.Hora, (byte)1, (byte)7));
                double tuesday = new Astronomy().MidnightDayNum(new DtType { Day = 4, Month = 1, Year = 2000 });
                Assert.Contains(search.MuhurtaArray, r => r.RahuKaal == 1 && r.MuDayNum > tuesday + 0.5 && r.MuDayNum < tuesday + 0.75);
            }
            finally
            {
                GlobalFunction.SetDBPath = saved;
                System.Data.SQLite.SQLiteConnection.ClearAllPools();
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void LoshuPositionReadsTheCountOfItsDigit()
        {
            // 18/07/1985 holds 1 twice; position 1 (the set 1, 3, 7) is found with two fields:
            // record 1 * 6 + 1 + 2 = 9, not the not-found record 7.
            string folder = Path.Combine(Path.GetTempPath(), "dallara" + Guid.NewGuid().ToString("N"));
            string saved = GlobalFunction.SetDBPath;
            try
            {
                GlobalFunction.SetDBPath = folder;
                GlobalFunction.SetLanguageChanges(0);
                string db = GlobalFunction.PredictionDBName;
                DBModule.CreateSqLiteDB(DBModule.GetDBFileName(db));
                DBModule.GetExecuteNonQuery("CREATE TABLE Loshu (K1 INTEGER, K2 INTEGER, K3 INTEGER, K4 INTEGER, K5 INTEGER, K6 INTEGER, K7 INTEGER, K8 INTEGER, K9 INTEGER, Text TEXT)", db, true);
                DBModule.GetExecuteNonQuery("INSERT INTO Loshu VALUES (7,0,0,0,0,0,0,0,0,'Loshu 7'), (9,0,0,0,0,0,0,0,0,'Loshu 9')", db, true);
                DtType dob = new DtType { Day = 18, Month = 7, Year = 1985 };
                string[] grid = null;
                Numerology numerology = new Numerology();
                numerology.LoshuCalc(ref grid, dob);
                numerology.CallLoshuPrediction(dob, grid, 1, 1, 0);
                Assert.Equal("Loshu 9", GlobalFunction.gPredictionText);
            }
            finally
            {
                GlobalFunction.SetDBPath = saved;
                System.Data.SQLite.SQLiteConnection.ClearAllPools();
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void DateToStrForPanchangKeepsTheYearsLastTwoDigits()
        {
            Assert.Equal("05/03/24", new DtType { Day = 5, Month = 3, Year = 2024 }.DateToStrForPanchang());
            Assert.Equal("05/03/08", new DtType { Day = 5, Month = 3, Year = 908 }.DateToStrForPanchang());
            Assert.Equal("05.03.44", new DtType { Day = 5, Month = 3, Year = -44 }.DateToStrForPanchang());
            Assert.Equal("01.01.00", new DtType { Day = 1, Month = 1, Year = 0 }.DateToStrForPanchang());
        }

        [Fact]
        public void CharanEntryAfterTheYearGivesTheQuarterBeforeIt()
        {
            // Saturn stays in Purva Ashadha (mansion 19, 253:20 to 266:40, in Sagittarius) all 2019
            // and enters the next mansion only in 2020: the year's position is the mansion's last
            // quarter (3), in sign 8, not a quarter 4 counted from the mansion before.
            SetClass set = Birth("01/01/2019", "12:00:00");
            Calculate(set);
            int rec = new Panchang().CallPlanetCharanEntry(set.DOB, 7, false, 1, out System.Collections.Hashtable days,
                out System.Collections.Hashtable signs, out _, out System.Collections.Hashtable mansions, out System.Collections.Hashtable quarters);
            Assert.Equal(0, rec);
            Assert.Equal(19, Convert.ToInt32(mansions[0]));
            Assert.Equal(3, Convert.ToInt32(quarters[0]));
            Assert.Equal(8, Convert.ToInt32(signs[0]));
        }
    }
}
