using System;
using System.Data;
using System.IO;
using System.Linq;
using DallaRa;
using Horoscope;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The jobs of the data master, research and muhurta screens. The screens are WPF controls that
    /// do not load under Mono, so each test runs the SQL and engine calls that the screen makes, with
    /// the screen's own statements and inputs, on data the test makes.
    /// </summary>
    [Collection("GlobalState")]
    public class ResearchDataMuhurtaTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "research" + Guid.NewGuid().ToString("N"));
        private readonly string savedPath = GlobalFunction.SetDBPath;

        public ResearchDataMuhurtaTests()
        {
            Directory.CreateDirectory(folder);
            GlobalFunction.SetDBPath = folder;
        }

        public void Dispose()
        {
            GlobalFunction.SetDBPath = savedPath;
            System.Data.SQLite.SQLiteConnection.ClearAllPools();
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
        }

        /// <summary>A data file as Data_Master makes it, with a folder "\Family" (SubDirNo 1) and the
        /// given horoscopes in it, each saved as Data_Master's import saves one.</summary>
        private static void SaveHoroscopes(string file, params string[][] people)
        {
            DBModule.GetExecuteNonQuery("Create Table [LeoPalmData](DirNo NUMERIC,SubDirName TEXT,SubDirNo NUMERIC,SubDirDetail TEXT,Buffer TEXT,BufferImg BLOB,ModifyDate TEXT)", "Data\\" + file, false);
            DBModule.GetExecuteNonQuery("insert into LeoPalmData(DirNo,SubDirName,SubDirNo,modifydate) values(0,'\\Family',1,'" + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + "')", "Data\\" + file, false);
            foreach (string[] person in people)
            {
                string entryName = person[0].Replace("'", "''"), entryText = person[1].Replace("'", "''");
                string check = "select count(*) from LeoPalmData where SubDirDetail='" + entryText + "' and DirNo=1 and SubDirNo=0";
                if (Convert.ToInt32(DBModule.GetExecuteScalar(check, "Data\\" + file, false)) < 1)
                    DBModule.GetExecuteNonQuery("insert into LeoPalmData(DirNo,SubDirName,SubDirNo,SubDirDetail,modifydate) values(1,'" + entryName + "',0,'" + entryText + "','" + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + "')", "Data\\" + file, false);
            }
        }

        [Fact]
        public void SavedHoroscopeIsFoundAgain()
        {
            // The detail layout of the import: sex, date, time, country, state, city, latitude,
            // longitude, zone, correction, and a trailing comma.
            string detail = "1,15/08/1985,06:30:00,IN,Delhi,New Delhi,28:36N,77:12E,82:30E,S,";
            SaveHoroscopes("Family", new[] { "Asha O'Neil-7-1", detail }, new[] { "Asha O'Neil-7-2", detail });

            // The second record has the same details: the duplicate check skips it.
            Assert.Equal(2L, Convert.ToInt64(DBModule.GetExecuteScalar("select count(*) from LeoPalmData", "Data\\Family", false)));
            // Found again as Data_Master's search finds a record node (by DirNo and name).
            string searchText = "Asha O'Neil%";
            DataTable found = DBModule.GetDataTable("Select * from LeoPalmData where DirNo=" + 1 + " and SubDirName like '" + searchText.Replace("'", "''") + "'", "Data\\Family", false);
            Assert.Single(found.Rows);
            Assert.Equal("Asha O'Neil-7-1", found.Rows[0]["SubDirName"]);
            // The details read back as the research screens read them.
            string[] data = found.Rows[0]["SubDirDetail"].ToString().Split(',');
            DtType date = new DtType();
            date.StrToDtType(data[1]);
            Assert.Equal(new[] { 1985, 8, 15 }, new[] { (int)date.Year, (int)date.Month, (int)date.Day });
            Assert.Equal("06:30:00", data[2]);
            Assert.Equal("28:36N", data[6]);
            // Its folder is listed again by the research dialog's data browser
            // (ResearchCalcSaveControl.RefreshDirectoryList: ChartDataBuilder.GetSubDirectories).
            Assert.Equal(new object[] { "\\Family" }, new ChartDataBuilder().GetSubDirectories(0, "Family").ToArray());
        }

        [Fact]
        public void ResearchFormulaRunsOverSavedCharts()
        {
            // Four saved charts (A and C male, B and D female), born on the first of months when the
            // sun is in the middle of a sidereal sign: Capricorn (9), Taurus (1), Gemini (2), Leo (4).
            string place = ",IN,Delhi,New Delhi,28:36N,77:12E,82:30E,S,";
            SaveHoroscopes("Research",
                new[] { "A", "0,01/02/2000,12:00:00" + place }, new[] { "B", "1,01/06/2000,12:00:00" + place },
                new[] { "C", "0,01/07/2000,12:00:00" + place }, new[] { "D", "1,01/09/2000,12:00:00" + place });

            // A research formula whose weight for the sun in sign s is s (the rule set "RaPlDi" over
            // the sun), so each chart's total tells the sign that the formula read.
            string conn = "Data Source=" + Path.Combine(folder, "LeoDB.db") + ";Version=3;New=True;";
            DBModule.GetExecuteNonQuery("create table Rt(Id INTEGER, Fn_Id INTEGER, ResultType INTEGER, variablename TEXT, ResultField TEXT, lagndeg INTEGER, algorithm TEXT, Bride INTEGER, Sex INTEGER, Dasa TEXT, MaShD TEXT, Calc INTEGER, aryWeightagedScore TEXT, aryWeightagedScoreText TEXT)", conn, true);
            DBModule.GetExecuteNonQuery("insert into Rt values(1, 1, 2, 'a', 'Planet', 0, 'Icalc', 2, 2, 'ExecuteM', 'RaPlDi:1,0,1,0,0,0,0,0,0,0,0', 0, '', '')", conn, true);
            DBModule.GetExecuteNonQuery("create table Rt_Condition(ResearchID INTEGER, Condition TEXT, ConditionName TEXT, SelectedType TEXT, SelectedPlanet TEXT, PlanetName TEXT, ConditionalField TEXT)", conn, true);
            for (int sign = 0; sign <= 12; sign++)
                DBModule.GetExecuteNonQuery("insert into Rt_Condition values(1, 'PlnInSgn-Su', 'Lg', 'Rs', 'LaL" + sign + "', '1,2,3,4,5,6,7,8,9,10,11,12', '1')", conn, true);

            // The saved charts of the folder as the research screen loads them (Fixedpagelayout.DirectoryDataFilter
            // LoadDirNoData: ChartDataBuilder.BuildChartTable, which also stores each chart's degrees),
            // grouped by sex as its filter does (Fixedpagelayout.RecalculationAndResearchSave: ApplyFilterMode, selection type 0):
            // males in subgroup 1, females in subgroup 2.
            ChartDataBuilder builder = new ChartDataBuilder();
            DataTable charts = builder.BuildChartTable(1, "Research", 0);
            Assert.Equal(new object[] { 10, 2, 3, 5 }, charts.Rows.Cast<DataRow>().Select(r => r["Sun"]).ToArray());
            Assert.Equal(0L, Convert.ToInt64(DBModule.GetExecuteScalar("select count(*) from LeoPalmData where SubDirDetail<>'' and ifnull(PlanetDegree,'')=''", "Data\\Research", false)));
            System.Collections.ArrayList signs = new System.Collections.ArrayList(), houses = new System.Collections.ArrayList(), numbers = new System.Collections.ArrayList(), names = new System.Collections.ArrayList();
            Assert.Equal(2, builder.ApplyFilterMode("Male", 1, 0, ref charts, 0, "", ref signs, ref houses, ref numbers, ref names, ""));
            Assert.Equal(2, builder.ApplyFilterMode("Female", 2, 0, ref charts, 0, "", ref signs, ref houses, ref numbers, ref names, ""));
            // The tallies (ChartDataBuilder.PositionTables) read the group numbers from the first list, the names from the second.
            Assert.Equal(new object[] { 1, 2, "Male", "Female" }, numbers.Cast<object>().Concat(names.Cast<object>()).ToArray());
            // The run of Research_Control.ComputeDTResult_OnRecords: the formula table is read once,
            // then each saved chart with SubGroupNo > 0 is scored from its stored details.
            DataRow[] result = charts.Select("SubGroupNo>0", "SubGroupNo ASC");
            ResearchFormula formula = new ResearchFormula();
            formula.SetDBConnection(conn);
            FormulaTable asset = new FormulaTable(1);
            DataTable subtable = formula.ReadTable("Rt", ref asset);
            DataTable dtData = new DataTable();
            dtData.Columns.Add("SNo", typeof(int));
            dtData.Columns.Add("SubGroupNo", typeof(int));
            dtData.Columns.Add("GrandTotal", typeof(double));
            dtData.Columns.Add("Probability", typeof(int));
            dtData.Columns.Add("Percent", typeof(double));
            for (int i = 0; i < result.Length; i++)
            {
                string[] data = result[i]["SubDirDetail"].ToString().Split(',');
                DtType drObj = new DtType();
                drObj.StrToDtType(data[1]);
                byte subGrp = (byte)(Convert.ToByte(result[i]["SubGroupNo"]) - 1);
                formula.GetResultOnTable(drObj.DateToStr(), data[2], data[6], data[7], data[8], data[9],
                    Convert.ToByte(data[0]), subGrp, "", "Rt", out float rish_P, out int GT, ref asset, subtable);
                dtData.Rows.Add(i + 1, Convert.ToInt32(result[i]["SubGroupNo"]), (double)rish_P, 0, 0.0);
            }
            // Subgroup 1 (A, C) first, then subgroup 2 (B, D), each chart scored by its sun's sign.
            Func<int, double[]> totals = g => dtData.Select("SubGroupNo=" + g).Select(r => (double)r["GrandTotal"]).OrderBy(v => v).ToArray();
            Assert.Equal(new[] { 1, 1, 2, 2 }, dtData.Rows.Cast<DataRow>().Select(r => (int)r["SubGroupNo"]).ToArray());
            Assert.Equal(new[] { 2.0, 9.0 }, totals(1));
            Assert.Equal(new[] { 1.0, 4.0 }, totals(2));
            // (The probability bands that CalculationHelpers.ApplyProbabilityBands then writes go to
            // GlobalState.ChartData, a HoroscopeChart, whose WPF-typed field does not load under Mono.)
        }

        [Fact]
        public void ResearchFormulaScoresAPlanetPairByHouseAndSign()
        {
            // A formula ("ToAs" and "ToSG" over the sun's pairs) whose weight for the moon in house h
            // from the sun is h, and for the moon in sign h from the sun 10h. Born 1 February 2000 at
            // 20:00 the sun is in Capricorn (10) and the moon in Sagittarius (9), the 12th from the sun.
            string conn = "Data Source=" + Path.Combine(folder, "LeoDB.db") + ";Version=3;New=True;";
            DBModule.GetExecuteNonQuery("create table Rt(Id INTEGER, Fn_Id INTEGER, ResultType INTEGER, variablename TEXT, ResultField TEXT, lagndeg INTEGER, algorithm TEXT, Bride INTEGER, Sex INTEGER, Dasa TEXT, MaShD TEXT, Calc INTEGER, aryWeightagedScore TEXT, aryWeightagedScoreText TEXT)", conn, true);
            DBModule.GetExecuteNonQuery("insert into Rt values(1, 1, 2, 'a', 'Planet', 0, 'Icalc', 2, 2, 'ExecuteM', 'ToAs:1,1,0,0,0,0,0,0#ToSG:1,1,0,0,0,0,0,0', 0, '', '')", conn, true);
            DBModule.GetExecuteNonQuery("create table Rt_Condition(ResearchID INTEGER, Condition TEXT, ConditionName TEXT, SelectedType TEXT, SelectedPlanet TEXT, PlanetName TEXT, ConditionalField TEXT)", conn, true);
            for (int sign = 0; sign <= 12; sign++)
            {
                DBModule.GetExecuteNonQuery("insert into Rt_Condition values(1, 'PlnPlnHse-Su-Mo', 'Lg', 'Rs', 'LaL" + sign + "', '1,2,3,4,5,6,7,8,9,10,11,12', '1')", conn, true);
                DBModule.GetExecuteNonQuery("insert into Rt_Condition values(1, 'PlnPlnSgn-Su-Mo', 'Lg', 'Rs', 'LaL" + sign + "', '1,2,3,4,5,6,7,8,9,10,11,12', '10')", conn, true);
            }
            ResearchFormula formula = new ResearchFormula();
            formula.SetDBConnection(conn);
            FormulaTable asset = new FormulaTable(1);
            DataTable subtable = formula.ReadTable("Rt", ref asset);
            formula.GetResultOnTable("01/02/2000", "20:00:00", "28:36N", "77:12E", "82:30E", "", 0, 0, "", "Rt", out float total, out int band, ref asset, subtable);
            Assert.Equal(12f + 120f, total);
        }

        [Fact]
        public void ResearchTalliesReachTheTwelfthSignAndBandTwentySevenCellsAtTwentySixDegrees()
        {
            // ChartDataBuilder.StrengthsAndPositions's aspect lists (CalculationHelpers.BuildMatchList, houses counted
            // from an ascendant in sign 1): the sun in sign 12 aspects house 6 across the chart, and
            // Saturn in sign 10 aspects house 12 by its 3rd-house look.
            byte[] positions = { 1, 12, 1, 1, 1, 1, 1, 10, 1, 1 };
            Assert.Equal("1", CalculationHelpers.BuildMatchList(positions, 6, "H"));
            Assert.Equal("7", CalculationHelpers.BuildMatchList(positions, 12, "H"));
            // LeoBarGraph's chi-square over 27 nakshatra counts has 26 degrees of freedom: 39.34
            // lies between the 5% (38.885) and 2.5% (41.923) points.
            double[] observed = Enumerable.Range(0, 27).Select(i => i == 26 ? 100 : i % 2 == 0 ? 112.3 : 87.7).ToArray();
            Assert.Equal(5, CalculationHelpers.ComputeChiSquareLevel(observed, out double chiSquare), 6);
            Assert.Equal(39.3354, chiSquare, 4);
        }

        [Fact]
        public void MuhurtaCategorySavedByTheMasterIsSearched()
        {
            // The shipped schema makes LeoMaster; the muhurta master saves a category with its
            // INSERT, every rule group off (4) but the weekday, which rejects Tuesday (2).
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DataBase", "Schema.sql"), Path.Combine(folder, "Schema.sql"));
            Func<int, string> off = n => string.Join(",", Enumerable.Repeat("4", n));
            string[] strParam = { "3", "Travel", "1", "Short trips", "", "", "0", off(28), off(31), off(12), off(28), "2,2,0,2,2,2,2,0", off(13), off(11), off(14), off(14), off(5), off(7), off(5), off(7), off(27), off(10), off(32), off(13), off(13), off(13), off(11), off(8), off(2), off(2), off(13), "", off(22), off(5), off(27), off(13), off(5) };
            string strQueryAccess = "insert into muhurthaaccess(CategoryIndex, SubIndex, FromTime, ToTime, Period, Nakshatra, Tithi, Karan, Yoga, Vaar, SunInSign, TaraBala, ChandraBala, SuryaBala, VivahSpecial, YatraSpecialCheck, PlanetCombust, InauspiciousYoga, InauspiciousTithi, AuspiciousYoga, AuspiciousTithi, MoonInHouse, LagnaNature, PlanetInHouse, Chaugharia, Hora, Rahukaal, [Direction_TimeSetting], MoonInSign,SpecialCheck,Eclipse,MahPaksh,SunInSign_Sayan,VastuSpecial)"
                + " values(" + strParam[0] + "," + strParam[2] + ",'" + strParam[4] + "','" + strParam[5] + "'," + strParam[6]
                + string.Concat(Enumerable.Range(7, 24).Select(i => ",'" + strParam[i] + "'"))
                + string.Concat(Enumerable.Range(32, 5).Select(i => ",'" + strParam[i] + "'")) + ")";
            Assert.Equal(1, DBModule.GetExecuteNonQuery(strQueryAccess, "LeoMaster", true));

            // Searched as the muhurta screen does, over Monday 3 to Sunday 9 January 2000 at New Delhi.
            DallaRaEngineSet("03/01/2000");
            MuhurtaProcess search = new MuhurtaProcess();
            Assert.Equal(7, search.InitializeMuhurtaInputVariables("0#3,1,28:36N,77:12E,82:30E,0,03/01/2000,09/01/2000,0,8,-1,-1,1,-1,-1,2"));
            DataTable dates = search.CallFillDates(1);
            Assert.Equal(new[] { "1", "3", "4", "5", "6", "0" }, dates.Rows.Cast<DataRow>().Select(r => r[1].ToString()).ToArray());
        }

        private static void DallaRaEngineSet(string date)
        {
            SetClass set = new SetClass();
            set.DOB.StrToDtType(date);
            set.TOB.StrToTmType("12:00:00");
            set.Latitude.StrToLatLongType("28:36N");
            set.Longitude.StrToLatLongType("77:12E");
            set.Zone.StrToLatLongType("82:30E");
            GlobalFunction.ActiveSet = set;
            GlobalFunction.OptAyanamsaIndex = 0;
            GlobalFunction.ModernCalculationFlag = 0;
            new Astronomy().SetAstroData();
        }
    }
}
