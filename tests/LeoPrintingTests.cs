using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using DallaRa;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The logic under the printing control LeoPrinting. LeoPrinting is a WPF UserControl, and
    /// neither it nor GlobalState loads under Mono, so the test makes the calls that its print log
    /// makes (LogPrintAccount, LeoPrinting_Div529_Github.cs), in the same order and form, on the
    /// options record that the printing-options screen fills (LeoPrintingOpt.PrintAndBorderChoices: Line01..Line08).
    /// </summary>
    [Collection("DallaRa engine")]
    public class LeoPrintingTests
    {
        /// <summary>SqlText of LeoPrinting_Div529_Github.cs: quotes doubled, null as empty.</summary>
        private static string SqlText(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// A print job logged as LogPrintAccount logs it: the options that LeoPrintingOpt stored
        /// under Line01..Line08 are read back in that order and land in the
        /// PrintAccount columns Name1 .. User of the table DBModule.CreateTableAccount makes,
        /// a quote in a value included.
        /// </summary>
        [Fact]
        public void PrintLogPutsEachOptionInItsColumn()
        {
            TextRecord options = default(TextRecord);
            options.Line01 = "Ram";
            options.Line02 = "Sita";
            options.Line03 = "All";
            options.Line04 = "*$*PredictionYear:2024";
            options.Line05 = "Q1 Horary";
            options.Line06 = "D'Souza";
            options.Line07 = "English";
            options.Line08 = "Admin";
            string folder = Path.Combine(Path.GetTempPath(), "leoprint" + Guid.NewGuid().ToString("N"));
            string saved = GlobalFunction.SetDBPath;
            try
            {
                GlobalFunction.SetDBPath = folder;
                string query = "Insert into [PrintAccount](SrNo,Name1,Name2,PrintPages,OtherInfo,PrintDate,Astrologer,Model,Language,User,FileType) values("
                    + 7 + ",'"
                    + SqlText(options.Line01) + "','"
                    + SqlText(options.Line02) + "','"
                    + SqlText(options.Line03) + "','"
                    + SqlText(options.Line04) + "','"
                    + "2024-3-7" + "','"
                    + SqlText(options.Line05) + "','"
                    + SqlText(options.Line06) + "','"
                    + SqlText(options.Line07) + "','"
                    + SqlText(options.Line08) + "','"
                    + SqlText("PDF") + "')";
                DBModule.CreateTableAccount("PrintAccount");
                DBModule.GetExecuteNonQuery(query, "LeoAccounting", false);

                DataTable log = DBModule.GetDataTable("select * from PrintAccount", "LeoAccounting", false);
                Assert.Equal(1, log.Rows.Count);
                DataRow row = log.Rows[0];
                Assert.Equal("7", row["SrNo"].ToString());
                Assert.Equal("Ram", row["Name1"]);
                Assert.Equal("Sita", row["Name2"]);
                Assert.Equal("All", row["PrintPages"]);
                Assert.Equal("*$*PredictionYear:2024", row["OtherInfo"]);
                Assert.Equal("Q1 Horary", row["Astrologer"]);
                Assert.Equal("D'Souza", row["Model"]);
                Assert.Equal("English", row["Language"]);
                Assert.Equal("Admin", row["User"]);
                Assert.Equal("PDF", row["FileType"]);
            }
            finally
            {
                GlobalFunction.SetDBPath = saved;
                System.Data.SQLite.SQLiteConnection.ClearAllPools();
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
            }
        }
            /// <summary>
        /// A report page's place made active and calculated, as the pages do it before their engine
        /// call: ActiveSet replaced, PlanetDegreeCalcFlag cleared, SetAstroData (Lahiri ayanamsa, the
        /// default option 0).
        /// </summary>
        private static SetClass ActivatePlace(string date, string time, string latitude, string longitude)
        {
            SetClass set = new SetClass();
            set.DOB.StrToDtType(date);
            set.TOB.StrToTmType(time);
            set.Latitude.StrToLatLongType(latitude);
            set.Longitude.StrToLatLongType(longitude);
            set.Zone.StrToLatLongType("82:30E");
            set.TCor = 0;
            GlobalFunction.OptAyanamsaIndex = 0;
            GlobalFunction.ModernCalculationFlag = 0;
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = set;
            GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
            new Astronomy().SetAstroData();
            return set;
        }

        /// <summary>
        /// The ashtakvarga page (LeoPrinting.PredictionFriendshipAshtakvarga.cs): CallAshtakVargaCalc gives the row order q,
        /// the page prints SarvAshtak[q[row]][1..12] and column 13 for rows 0..7 (option off), then
        /// the summary rows 8 and 9. Whatever the chart, the bindus of each contributor add up to the
        /// classical totals (ascendant 49, Sun 48, Moon 49, Mars 39, Mercury 54, Jupiter 56, Venus 52,
        /// Saturn 39), row 8 is the column sum and row 9 what is left of 64.
        /// </summary>
        [Fact]
        public void AshtakvargaPageRowsAddUpToTheClassicalTotals()
        {
            SetClass set = ActivatePlace("01/05/2000", "12:00:00", "28:36N", "77:12E");
            new Astronomy().CallAshtakVargaCalc(out byte[] startSigns, out byte[] order);
            int[] totals = { 49, 48, 49, 39, 54, 56, 52, 39 };
            for (byte row = 0; row <= 7; row++)
            {
                int[] bindus = set.SarvAshtak[order[row]].Select(v => (int)v).ToArray();
                Assert.Equal(totals[row], bindus[13]);
                Assert.Equal(bindus[13], bindus.Skip(1).Take(12).Sum());
            }
            for (int sign = 1; sign <= 12; sign++)
            {
                int sum = Enumerable.Range(0, 8).Sum(row => (int)set.SarvAshtak[order[row]][sign]);
                Assert.Equal(sum, (int)set.SarvAshtak[8][sign]);
                Assert.Equal(64 - sum, (int)set.SarvAshtak[9][sign]);
            }
            Assert.Equal(337 + 49, (int)set.SarvAshtak[8][13]);
        }

        /// <summary>
        /// The shadbala pages (LeoPrinting.ShadbalaBarGraphs.cs and the tables of 25.cs/32.cs): the active
        /// chart, then CallShadBalCalc: rows of planets Sun..Saturn. The natural strength is the
        /// classical sevenths of 60 virupas (Sun 7, Moon 6, Mars 2, Mercury 3, Jupiter 4, Venus 5,
        /// Saturn 1, to a fiftieth); the total is the sum of the
        /// six strengths, the rupas a sixtieth of it, the required rupas 5, 6, 5, 7, 6.5, 5.5, 5,
        /// and the rank orders the planets by rupas over required.
        /// </summary>
        [Fact]
        public void ShadbalaPageTotalsTheSixStrengths()
        {
            ActivatePlace("01/05/2000", "12:00:00", "28:36N", "77:12E");
            new Astronomy().CallShadBalCalc(out double[][] rows);
            int[] sevenths = { 7, 6, 2, 3, 4, 5, 1 };
            double[] required = { 5, 6, 5, 7, 6.5, 5.5, 5 };
            for (int p = 0; p < 7; p++)
            {
                Assert.Equal(60.0 * sevenths[p] / 7, rows[4][p], 0.02);
                Assert.Equal(Enumerable.Range(0, 6).Sum(r => rows[r][p]), rows[6][p], 6);
                Assert.Equal(rows[6][p] / 60, rows[7][p], 6);
                Assert.Equal(required[p], rows[8][p], 6);
                Assert.Equal(rows[7][p] / rows[8][p], rows[9][p], 6);
            }
            int[] byRatio = Enumerable.Range(0, 7).OrderByDescending(p => rows[9][p]).ToArray();
            for (int rank = 0; rank < 7; rank++)
                Assert.Equal(rank + 1, (int)rows[10][byRatio[rank]]);
        }

        /// <summary>
        /// The friendship tables (LeoPrinting.VimsopakaAndFriendshipTables.cs natural, 24.cs temporal and five-fold): the active
        /// chart, then CallFriendShipCalc('P' / 'T' / 'F'); cell [j][i] is how planet i holds planet j.
        /// Natural: the Sun holds the Moon, Mars and Jupiter as friends (3), Mercury neutral (2), Venus
        /// and Saturn as enemies (1). Temporal: a planet in the 2nd, 3rd, 4th, 10th, 11th or 12th sign
        /// from i is a friend (3), any other an enemy (1). Five-fold: the two added (friend +1, enemy
        /// -1), from great enemy (1) to great friend (5).
        /// </summary>
        [Fact]
        public void FriendshipPagesCombineNaturalAndTemporalFriendship()
        {
            SetClass set = ActivatePlace("01/05/2000", "12:00:00", "28:36N", "77:12E");
            Teva teva = new Teva();
            teva.CallFriendShipCalc('P', out byte[][] natural);
            teva.CallFriendShipCalc('T', out byte[][] temporal);
            teva.CallFriendShipCalc('F', out byte[][] fiveFold);
            Assert.Equal(new byte[] { 3, 3, 2, 3, 1, 1 }, Enumerable.Range(2, 6).Select(j => natural[j][1]).ToArray());
            int[] friendlyHouses = { 2, 3, 4, 10, 11, 12 };
            for (int i = 1; i <= 7; i++)
                for (int j = 1; j <= 7; j++)
                {
                    if (i == j) continue;
                    int house = (set.Rasi[j] - set.Rasi[i] + 12) % 12 + 1;
                    Assert.Equal(friendlyHouses.Contains(house) ? 3 : 1, (int)temporal[j][i]);
                    Assert.Equal(natural[j][i] - 2 + (temporal[j][i] == 3 ? 1 : -1) + 3, (int)fiveFold[j][i]);
                }
        }

        /// <summary>
        /// The ChalitDegree1 page (LeoPrinting.ChalitAndCuspSubTables.cs BuildCuspTable): the active chart, then
        /// CallChalitDegreesCalc1: per house the bhava start and middle, each as sign (0 = Aries) and
        /// degree in the sign, with its nakshatra (0 = Ashwini) and lords. The signs and degrees are
        /// those of the chalit table (CallChalitDegreesCalc), the first middle is the ascendant, and
        /// each nakshatra is the 13 degrees 20 minutes span that holds the longitude.
        /// </summary>
        [Fact]
        public void ChalitDegree1PageGivesTheChalitTableWithItsNakshatras()
        {
            SetClass set = ActivatePlace("01/05/2000", "12:00:00", "28:36N", "77:12E");
            new House_KP().CallChalitDegreesCalc1(out double[] middle, out double[] start, out byte[] startSign, out byte[] middleSign,
                out byte[] startStar, out byte[] startStarLord, out byte[] startSignLord, out byte[] startSub,
                out byte[] middleStar, out byte[] middleStarLord, out byte[] middleSignLord, out byte[] middleSub);
            new House_KP().CallChalitDegreesCalc(out double[] chalitMiddle, out double[] chalitStart, out byte[] chalitStartSign, out byte[] chalitMiddleSign);
            // At noon in spring at Delhi the ascendant stands in Cancer or Leo.
            Assert.InRange(set.Cusp[1], 90.0, 150.0);
            Assert.Equal(set.Cusp[1], middleSign[1] * 30 + middle[1], 6);
            for (int house = 1; house <= 12; house++)
            {
                Assert.Equal(chalitStartSign[house], startSign[house]);
                Assert.Equal(chalitMiddleSign[house], middleSign[house]);
                Assert.Equal(chalitStart[house], start[house], 6);
                Assert.Equal(chalitMiddle[house], middle[house], 6);
                Assert.Equal((int)Math.Floor((startSign[house] * 30 + start[house]) * 3 / 40), (int)startStar[house]);
                Assert.Equal((int)Math.Floor((middleSign[house] * 30 + middle[house]) * 3 / 40), (int)middleStar[house]);
            }
        }

        /// <summary>
        /// The lagna table page (LeoPrinting.AscendantTableLat05NBanded.cs): the reference set (1 January 2001, 00:00,
        /// 82:30E) at the page's latitude, then CallAscTableReportForPrint: 144 rows, one per ten
        /// minutes of sidereal time, each the sidereal ascendant. At sidereal time 0 the tropical
        /// ascendant is atan2(1, -tan(latitude) sin(obliquity)); at 6 h it is 180 degrees; the table
        /// gives both less the same ayanamsa (Lahiri, about 23.87 in 2001) and moves forward at
        /// every step, once round the zodiac.
        /// </summary>
        [Fact]
        public void LagnaTableGivesTheAscendantOfEachSiderealTime()
        {
            ActivatePlace("01/01/2001", "00:00:00", "28:36N", "82:30E");
            DtType date = new DtType();
            date.StrToDtType("01/01/2001");
            new Panchang().CallAscTableReportForPrint(date, out double[] times, out double[] degrees);
            Assert.Equal(144, times.Length);
            Assert.Equal(144, degrees.Length);
            Assert.Equal(6.0, times[36], 6);
            double latitude = (28 + 36 / 60.0) * Math.PI / 180, obliquity = 23.44 * Math.PI / 180;
            double tropicalAtZero = Math.Atan2(1, -Math.Tan(latitude) * Math.Sin(obliquity)) * 180 / Math.PI;
            Assert.InRange(tropicalAtZero - degrees[0], 23.7, 24.0);
            Assert.Equal(tropicalAtZero - degrees[0], 180 - degrees[36], 1);
            double round = 0;
            for (int i = 1; i < 144; i++)
            {
                double step = (degrees[i] - degrees[i - 1] + 360) % 360;
                Assert.InRange(step, 1.0, 5.0);
                round += step;
            }
            Assert.InRange(round + (degrees[0] - degrees[143] + 360) % 360, 359.9, 360.1);
        }

        /// <summary>
        /// The Rahu Kaal pages (LeoPrinting.RahuKaalDailyReport.cs for the chart's place, 101.cs per city): the place's
        /// set active, then CallRahuKaalReport from the first of the month: one row per day to the
        /// month's end. The day from sunrise to
        /// sunset falls into eight parts; by weekday, Rahu Kaal is part 8, 2, 7, 5, 6, 4, 3 (Sunday
        /// first), Gulika 7, 6, 5, 4, 3, 2, 1 and Yamaganda 5, 4, 3, 2, 1, 7, 6, each one part long.
        /// </summary>
        [Fact]
        public void RahuKaalPageTakesEachWeekdaysPartOfTheDay()
        {
            ActivatePlace("01/06/2000", "12:00:00", "30:56N", "75:52E");
            DtType month = new DtType();
            month.StrToDtType("01/06/2000");
            new Panchang().CallRahuKaalReport(month, out Hashtable days, out Hashtable weekdays, out Hashtable sunrise,
                out Hashtable sunset, out Hashtable duration, out Hashtable rahuStart, out Hashtable rahuEnd,
                out Hashtable gulikStart, out Hashtable gulikEnd, out Hashtable yamStart, out Hashtable yamEnd);
            int[] rahu = { 8, 2, 7, 5, 6, 4, 3 }, gulik = { 7, 6, 5, 4, 3, 2, 1 }, yam = { 5, 4, 3, 2, 1, 7, 6 };
            Assert.Equal(30, days.Count);
            // 1 June 2000 was a Thursday: Yamaganda, part 1, opens at Ludhiana's sunrise, about 05:24.
            Assert.Equal(4, Convert.ToInt32(weekdays[0]));
            Assert.InRange(Convert.ToDouble(yamStart[0]), 5.2, 5.6);
            for (int day = 0; day < 30; day++)
            {
                int w = Convert.ToInt32(weekdays[day]);
                double part = Convert.ToDouble(duration[day]) / 8;
                double dayStart = Convert.ToDouble(yamStart[day]) - (yam[w] - 1) * part;
                Assert.Equal(dayStart + (rahu[w] - 1) * part, Convert.ToDouble(rahuStart[day]), 2);
                Assert.Equal(dayStart + (gulik[w] - 1) * part, Convert.ToDouble(gulikStart[day]), 2);
                Assert.Equal(part, Convert.ToDouble(rahuEnd[day]) - Convert.ToDouble(rahuStart[day]), 2);
                Assert.Equal(part, Convert.ToDouble(gulikEnd[day]) - Convert.ToDouble(gulikStart[day]), 2);
                Assert.Equal(part, Convert.ToDouble(yamEnd[day]) - Convert.ToDouble(yamStart[day]), 2);
            }
        }

        /// <summary>
        /// The monthly ephemeris page (LeoPrinting.EphemerisTwoMonths.cs): the set made active for the month's first
        /// day, then CallEphemeriesReport: one row per day to the month's end, each the planets'
        /// degree in sign (arr) and sign (color, 0 = Aries). On 1 June 2000 the Sun stands at about
        /// 17 degrees Taurus (Lahiri), and moves about one degree a day; the nodes stand opposite.
        /// </summary>
        [Fact]
        public void EphemerisPageGivesEachDaysPlanetPlaces()
        {
            ActivatePlace("01/06/2000", "12:00:00", "28:36N", "77:12E");
            DtType month = new DtType();
            month.StrToDtType("01/06/2000");
            new Panchang().CallEphemeriesReport(month, out Hashtable days, out Hashtable weekdays, out Hashtable degrees,
                out Hashtable signs, out double ayanamsa);
            Assert.Equal(30, degrees.Count);
            Assert.InRange(ayanamsa, 23.8, 23.95);
            double[] first = (double[])degrees[0];
            int[] firstSigns = (int[])signs[0];
            Assert.Equal(1, firstSigns[1]);
            Assert.InRange(first[1], 16.5, 17.5);
            for (int day = 1; day < 30; day++)
            {
                double[] today = (double[])degrees[day], before = (double[])degrees[day - 1];
                int[] todaySigns = (int[])signs[day], beforeSigns = (int[])signs[day - 1];
                double sunMotion = todaySigns[1] * 30 + today[1] - (beforeSigns[1] * 30 + before[1]);
                Assert.InRange(sunMotion, 0.9, 1.05);
                Assert.Equal(6, (todaySigns[8] - todaySigns[9] + 12) % 12);
                Assert.Equal(today[8], today[9], 6);
            }
        }

        /// <summary>
        /// The yearly sign-entry page (LeoPrinting.MoonPhasesAndSignEntriesYear.cs): the noon chart of 1 January made
        /// active, then CallPlanetRasiEntryReport for the Sun (planet 1, no retrograde, mode 0); the
        /// page reads each entry's moment with NumToDateType and its sign. The Sun enters
        /// Capricorn on 14 or 15 January (Makar Sankranti) and then each next sign a month apart.
        /// </summary>
        [Fact]
        public void SignEntryPageListsTheSunsSankrantis()
        {
            ActivatePlace("01/01/2000", "12:00:00", "28:39N", "77:13E");
            DtType year = new DtType();
            year.StrToDtType("01/01/2000");
            int count = new Panchang().CallPlanetRasiEntryReport(year, 1, false, 0, out Hashtable moments, out Hashtable signs,
                out Hashtable flags, out Hashtable others);
            Assert.InRange(count, 12, 13);
            DtType entry = new DtType();
            entry.NumToDateType(Convert.ToDouble(moments[0]));
            Assert.Equal(9, Convert.ToInt32(signs[0]));
            Assert.InRange(entry.Day, 14, 15);
            Assert.Equal(1, entry.Month);
            for (int i = 1; i < count; i++)
            {
                Assert.Equal((Convert.ToInt32(signs[i - 1]) + 1) % 12, Convert.ToInt32(signs[i]));
                Assert.InRange(Convert.ToDouble(moments[i]) - Convert.ToDouble(moments[i - 1]), 29.0, 32.0);
            }
        }
    }
}
