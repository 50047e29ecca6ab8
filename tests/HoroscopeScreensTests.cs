using System;
using System.Data;
using System.IO;
using System.Linq;
using DallaRa;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The logic under the main program's other screens. The screens are WPF controls that do not
    /// load under Mono, so each test makes the engine calls and runs the statements that the screen
    /// makes, in the same order and form, on data the test makes, and checks what the screen shows.
    /// </summary>
    [Collection("DallaRa engine")]
    public class HoroscopeScreensTests
    {
        /// <summary>A birth at New Delhi (28:36N 77:12E, zone 82:30E), set active as the birth screens do.</summary>
        private static SetClass Birth(string date, string time)
        {
            SetClass set = new SetClass();
            set.DOB.StrToDtType(date);
            set.TOB.StrToTmType(time);
            set.Latitude.StrToLatLongType("28:36N");
            set.Longitude.StrToLatLongType("77:12E");
            set.Zone.StrToLatLongType("82:30E");
            set.Sex = 1;
            GlobalFunction.ActiveSet = set;
            GlobalFunction.OptAyanamsaIndex = 0;
            GlobalFunction.ModernCalculationFlag = 0;
            new Astronomy().SetAstroData();
            return set;
        }

        /// <summary>
        /// LeoTransitChart's day step (ChangeTransitTimeBy, unit 2, then UpdateTransitDegrees): the
        /// transit moment moved one day past the end of January gives the planets of 1 February at
        /// the birth place, and the weekday of that date, while the birth chart stays active.
        /// </summary>
        [Fact]
        public void TransitStepPastMonthEndGivesTheNextDaysPlanets()
        {
            SetClass birth = Birth("15/08/1990", "06:30:00");
            Transit transit = new Transit();
            transit.cDOB.StrToDtType("31/01/2000");
            transit.cTOB.StrToTmType("12:00:00");
            transit.cDOB.Day += 1;
            double[] degrees = new double[13];
            short weekDay = 0;
            transit.TransitGetCurrentDegree(ref degrees, ref weekDay);

            Assert.Same(birth, GlobalFunction.ActiveSet);
            Assert.Equal(1, transit.cDOB.Day);
            Assert.Equal(2, transit.cDOB.Month);
            // 1 February 2000 was a Tuesday (0 is Sunday).
            Assert.Equal(2, weekDay);
            SetClass sameMoment = Birth("01/02/2000", "12:00:00");
            for (int i = 0; i <= 9; i++)
                Assert.Equal(sameMoment.PlanetDegree[i], degrees[i], 6);
            // Around 1 February the sun stands in sidereal Capricorn (270 to 300 degrees).
            Assert.InRange(degrees[1], 270.0, 300.0);
        }
        /// <summary>
        /// Language_Translator's conversion (ConvertButton): the font names of the two combos are
        /// looked up in the Translation table that the font mapper screen fills (a stored name may
        /// chain several fonts with "*#*"), the pair's substitutions are fetched, and each source
        /// string is replaced by its destination string in the stored order. A pair with no rows
        /// gives status 100, for which the screen converts nothing.
        /// </summary>
        [Fact]
        public void FontTranslationReplacesEachStoredSymbolOfTheFontPair()
        {
            string oldPath = DBModule.DBPath;
            DBModule.DBPath = Path.Combine(Path.GetTempPath(), "ScreensTests" + Guid.NewGuid().ToString("N"));
            try
            {
                DBModule.CreateSqLiteDB(DBModule.GetDBFileName("LeoMaster"));
                DBModule.GetExecuteNonQuery("CREATE TABLE IF NOT EXISTS [Translation] ([Source_font_name], [destination_font_name], [source_font_string], [destination_font_string], [source_font_num], [destination_font_num])", "LeoMaster", true);
                // As font_mapper's Save: source font, destination font, source string, destination string, numbers.
                DBModule.GetExecuteNonQuery("insert into translation values ('Kruti Dev 010*#*Kruti Dev 011', 'Mangal', 'k', 'क', '0 107', '0 2325')", "LeoMaster", true);
                DBModule.GetExecuteNonQuery("insert into translation values ('Kruti Dev 010*#*Kruti Dev 011', 'Mangal', 'e', 'म', '0 101', '0 2350')", "LeoMaster", true);
                DBModule.GetExecuteNonQuery("insert into translation values ('Kruti Dev 010*#*Kruti Dev 011', 'Arial', 'x', 'y', '0 120', '0 121')", "LeoMaster", true);

                FontMapper mf = new FontMapper();
                string source = mf.Get_Font_Name("Kruti Dev 011");
                Assert.Equal("Kruti Dev 010*#*Kruti Dev 011", source);
                Assert.Equal(new[] { "Kruti Dev 010", "Kruti Dev 011" }, mf.Split_Font_Chain(source));
                Assert.Equal(new[] { "Mangal", "Arial" }, mf.Get_Mapped_Font(source));

                FontMapper.FontMapping ff = mf.Fetch_Font(source, mf.Get_Font_Name("Mangal"));
                Assert.NotEqual(100, ff.Font_Status);
                string[] value = ff.Font_Subst.Split(new string[] { "*#*" }, StringSplitOptions.None);
                string text = "ekk";
                for (int i = 0; i < value.Length; i += 2)
                    text = mf.ReplaceFontSymbol(value[i], value[i + 1], text);
                Assert.Equal("मकक", text);

                Assert.Equal(100, mf.Fetch_Font("Mangal", source).Font_Status);
            }
            finally
            {
                Directory.Delete(DBModule.DBPath, true);
                DBModule.DBPath = oldPath;
            }
        }

        /// <summary>
        /// A data file as LoginScreen makes it (its CREATE TABLE), with the given LeoPalmData rows:
        /// DirNo, SubDirName ("\name" for a group, whose own number is SubDirNo), SubDirNo,
        /// SubDirDetail, ModifyDate.
        /// </summary>
        private static void MakeDataFile(string file, params object[][] rows)
        {
            DBModule.GetExecuteNonQuery("CREATE TABLE LeoPalmData(DirNo NUMERIC,SubDirName TEXT,SubDirNo NUMERIC,SubDirDetail TEXT,Buffer TEXT,BufferImg BLOB,ModifyDate TEXT)", "Data\\" + file, false);
            foreach (object[] r in rows)
                DBModule.GetExecuteNonQuery("insert into LeoPalmData(DirNo,SubDirName,SubDirNo,SubDirDetail,ModifyDate) values(" + r[0] + ",'" + r[1] + "'," + r[2] + ",'" + r[3] + "','" + r[4] + "')", "Data\\" + file, false);
        }

        private static void InTempDatabaseFolder(Action job)
        {
            string oldPath = DBModule.DBPath;
            DBModule.DBPath = Path.Combine(Path.GetTempPath(), "ScreensTests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(DBModule.DBPath, "Data"));
            try { job(); }
            finally
            {
                System.Data.SQLite.SQLiteConnection.ClearAllPools();
                Directory.Delete(DBModule.DBPath, true);
                DBModule.DBPath = oldPath;
            }
        }

        private const string Place = ",IN,Delhi,New Delhi,28:36N,77:12E,82:30E,S";

        /// <summary>
        /// BirthDayFinder, as its statements run: the group picked in the name combo is found by its
        /// "\" name (cmbDlist_SelectedIndexChanged), FillDataOnDirNo walks it and every group below
        /// it, keeping the records whose birthday, moved into the start date's year or the next, lies
        /// in the window (an end before the start is moved a year on), and FillDataGrid lists them
        /// from the picked group down in birthday (MM/dd) order.
        /// </summary>
        [Fact]
        public void BirthdayFinderListsTheGroupsBirthdaysOfTheWindowInCalendarOrder()
        {
            InTempDatabaseFolder(() =>
            {
                MakeDataFile("Friends",
                    new object[] { 0, "\\Family", 1, "", "01/01/2020 10:00:00" },
                    new object[] { 1, "\\Cousins", 2, "", "01/01/2020 10:00:00" },
                    new object[] { 1, "Asha", 0, "1,30/12/1985,06:30:00" + Place, "02/01/2020 10:00:00" },
                    new object[] { 1, "Ravi", 0, "0,15/06/1990,18:00:00" + Place, "02/01/2020 10:00:00" },
                    new object[] { 2, "Meena", 0, "1,24/12/1979,04:10:00" + Place, "03/01/2020 10:00:00" },
                    new object[] { 2, "Dev", 0, "0,02/01/1999,12:00:00" + Place, "03/01/2020 10:00:00" },
                    new object[] { 0, "Outside", 0, "0,26/12/1980,12:00:00" + Place, "04/01/2020 10:00:00" });
                DateTime start = new DateTime(2024, 12, 20), end = new DateTime(2024, 1, 5);

                int curDirNo = Convert.ToInt32(DBModule.GetExecuteScalar("Select SubDirNo from LeoPalmData where DirNo=0 and SubDirName like '\\Family'", "Data\\Friends", false));
                DataTable listTable = new DataTable();
                listTable.Columns.Add("Name", typeof(string));
                listTable.Columns.Add("DirNo", typeof(int));
                listTable.Columns.Add("DB", typeof(string));
                Action<int> fillDataOnDirNo = null;
                fillDataOnDirNo = dirNo =>
                {
                    DataTable folders = DBModule.GetDataTable("Select DirNo ,SubDirName,SubDirNo ,SubDirDetail ,buffer,ModifyDate from LeoPalmData where DirNo=" + dirNo, "Data\\Friends", false);
                    foreach (DataRow row in folders.Rows)
                    {
                        if (row["SubDirName"].ToString().StartsWith("\\"))
                        {
                            fillDataOnDirNo(Convert.ToInt32(row["SubDirNo"]));
                            continue;
                        }
                        string[] dob = row["SubDirDetail"].ToString().Split(',')[1].Split('/');
                        int mth = Convert.ToInt32(dob[1]), day = Convert.ToInt32(dob[0]);
                        if (day > DateTime.DaysInMonth(start.Year, mth))
                            continue;
                        DateTime birthday = new DateTime(start.Year, mth, day);
                        DateTime to = start > end ? end.AddYears(1) : end;
                        if (birthday < start)
                            birthday = birthday.AddYears(1);
                        if (birthday >= start && birthday <= to)
                            listTable.Rows.Add(row["SubDirName"], dirNo, birthday.ToString("MM/dd"));
                    }
                };
                fillDataOnDirNo(curDirNo);
                DataRow[] result = listTable.Select("DirNo>=" + curDirNo, "DB Asc");

                Assert.Equal(1, curDirNo);
                // Ravi (June) is outside the window and Outside is above the picked group; Dev's
                // 2 January, before the start, is tried in the next year (2 January 2025), inside it.
                Assert.Equal(new[] { "Dev", "Meena", "Asha" }, result.Select(r => (string)r["Name"]).ToArray());
                Assert.Equal(new[] { 2, 2, 1 }, result.Select(r => (int)r["DirNo"]).ToArray());
                Assert.Equal("01/02", result[0]["DB"]);
            });
        }

        /// <summary>
        /// FrmNameSearch's search (List_Category_SubCategory_Name, IterateNamesForSearch): the
        /// groups are walked from the picked one down; a name matches when it holds the search text
        /// anywhere, in any case; a matching record with no date field is deleted from the file; the
        /// matches are listed by name, the birth date year first.
        /// </summary>
        [Fact]
        public void NameSearchFindsTheTextAnywhereInTheNamesAndDropsBrokenRecords()
        {
            InTempDatabaseFolder(() =>
            {
                MakeDataFile("Friends",
                    new object[] { 0, "\\Family", 1, "", "01/01/2020 10:00:00" },
                    new object[] { 1, "\\Cousins", 2, "", "01/01/2020 10:00:00" },
                    new object[] { 1, "Rashid", 0, "1,05/03/1984,06:30:00" + Place, "02/01/2020 10:00:00" },
                    new object[] { 2, "Bashir", 0, "0,15/06/1990,18:00:00" + Place, "02/01/2020 10:00:00" },
                    new object[] { 2, "Shirin", 0, "1", "03/01/2020 10:00:00" },
                    new object[] { 1, "Meena", 0, "1,24/12/1979,04:10:00" + Place, "03/01/2020 10:00:00" });
                string search = "SHI";

                DataTable dtbSearch = new DataTable();
                dtbSearch.Columns.Add("Name", typeof(string));
                dtbSearch.Columns.Add("DOB", typeof(string));
                dtbSearch.Columns.Add("DirNo", typeof(int));
                Action<int> iterate = null;
                iterate = dirNo =>
                {
                    DataTable dataTable = DBModule.GetDataTable("Select DirNo ,SubDirName,SubDirNo ,SubDirDetail ,ModifyDate,buffer from LeoPalmData where DirNo=" + dirNo, "Data\\Friends", false);
                    foreach (DataRow row in dataTable.Rows)
                    {
                        string text = row["SubDirName"].ToString();
                        if (text.StartsWith("\\")) { iterate(Convert.ToInt32(row["SubDirNo"])); continue; }
                        if (!(text.ToLower().Contains(search.ToLower()) || search.Length == 0))
                            continue;
                        string[] array = row["SubDirDetail"].ToString().Split(',');
                        if (array.Length < 2)
                        {
                            DBModule.GetExecuteNonQuery("delete from LeoPalmData where DirNo=" + dirNo + " and SubDirName='" + text.Replace("'", "''") + "' and SubDirNo=" + Convert.ToInt32(row["SubDirNo"]), "Data\\Friends", false);
                            continue;
                        }
                        string[] d = array[1].Split('/');
                        dtbSearch.Rows.Add(text, $"{Convert.ToInt32(d[2]):D4}/{Convert.ToInt32(d[1]):D2}/{Convert.ToInt32(d[0]):D2}", dirNo);
                    }
                };
                iterate(0);
                DataRow[] rows = dtbSearch.Select("DirNo>=" + 0, "Name Asc");

                Assert.Equal(new[] { "Bashir", "Rashid" }, rows.Select(r => (string)r["Name"]).ToArray());
                Assert.Equal(new[] { 2, 1 }, rows.Select(r => (int)r["DirNo"]).ToArray());
                Assert.Equal("1984/03/05", rows[1]["DOB"]);
                Assert.Equal(0L, Convert.ToInt64(DBModule.GetExecuteScalar("select count(*) from LeoPalmData where SubDirName='Shirin'", "Data\\Friends", false)));
            });
        }

        /// <summary>
        /// The muhurta time graph (MuhurtaControl view 5 -> LeoBarGraph.CallMuhurtaTimeGraph, drawn
        /// by ayurdaysgraph1 on a fixed 0..100 axis, at most 15 bars): FrmMuhurat takes the day's
        /// time table and its record numbers from MuhurtaProcess.CallFillTime; each bar is the marks
        /// of its lagna span as a percentage of the span's maximum (Alf[n].Points * 100 /
        /// AlfTotMaxMarks[n]) and is labelled with the row's end time. Here the category grades the
        /// lagna's nature (mode 1): Sagittarius (8) 3 of 5 marks, Capricorn (9) none, every other lagna 5.
        /// </summary>
        [Fact]
        public void MuhurtaTimeGraphBarsAreTheMarkPercentOfEachLagnaSpan()
        {
            InTempDatabaseFolder(() =>
            {
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DataBase", "Schema.sql"), Path.Combine(DBModule.DBPath, "Schema.sql"));
                // The muhurta master's INSERT: every rule group off (4) but the weekday (Tuesday
                // rejected) and the lagna nature (grades per lagna, then the mode).
                Func<int, string> off = n => string.Join(",", Enumerable.Repeat("4", n));
                string[] rules = { off(28), off(31), off(12), off(28), "2,2,0,2,2,2,2,0", off(13), off(11), off(14), off(14), off(5), off(7), off(5), off(7), off(27), off(10), off(32), off(13), "2,2,2,2,2,2,2,2,1,0,2,2,1", off(13), off(11), off(8), off(2), off(2), off(13) };
                string[] special = { off(22), off(5), off(27), off(13), off(5) };
                DBModule.GetExecuteNonQuery("insert into muhurthaaccess(CategoryIndex, SubIndex, FromTime, ToTime, Period, Nakshatra, Tithi, Karan, Yoga, Vaar, SunInSign, TaraBala, ChandraBala, SuryaBala, VivahSpecial, YatraSpecialCheck, PlanetCombust, InauspiciousYoga, InauspiciousTithi, AuspiciousYoga, AuspiciousTithi, MoonInHouse, LagnaNature, PlanetInHouse, Chaugharia, Hora, Rahukaal, [Direction_TimeSetting], MoonInSign,SpecialCheck,Eclipse,MahPaksh,SunInSign_Sayan,VastuSpecial)"
                    + " values(3,1,'','',0," + string.Join(",", rules.Concat(special).Select(r => "'" + r + "'")) + ")", "LeoMaster", true);
                Birth("03/01/2000", "12:00:00");
                MuhurtaProcess process = new MuhurtaProcess();
                process.InitializeMuhurtaInputVariables("0#3,1,28:36N,77:12E,82:30E,0,03/01/2000,09/01/2000,0,8,-1,-1,1,-1,-1,2");
                process.CallFillDates(1);
                DataTable timeTable = process.CallFillTime(0, out _, out int[] detailRecordNo);

                int[] bars = new int[detailRecordNo.Length];
                string[] labels = new string[detailRecordNo.Length];
                for (int i = 0; i < detailRecordNo.Length; i++)
                {
                    int n = detailRecordNo[i];
                    bars[i] = process.AlfTotMaxMarks[n] != 0 ? process.Alf[n].Points * 100 / process.AlfTotMaxMarks[n] : 0;
                    TmType end = new TmType();
                    end.StrToTmType(timeTable.Rows[i][1].ToString());
                    labels[i] = end.TimeToStr();
                }

                Assert.Equal(timeTable.Rows.Count, bars.Length);
                Assert.InRange(bars.Length, 1, 15);
                Assert.Equal(new byte[] { 8, 9, 10, 11, 0, 1, 2 }, timeTable.Rows.Cast<DataRow>().Select(r => Convert.ToByte(r["Lagna"])).ToArray());
                Assert.Equal(new[] { 86, 66, 100, 100, 100, 100, 100 }, bars);
                // Each bar is the rate that the day's time table shows for its row.
                Assert.Equal(timeTable.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["Star Rate"])).ToArray(), bars);
                Assert.Equal("08:06", labels[0].Substring(0, 5));
            });
        }
    }
}
