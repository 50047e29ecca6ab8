using System;
using System.IO;
using DallaRa;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The logic under the main program's other screens. The screens are WPF controls that do not
    /// load under Mono, so each test makes the engine calls that the screen makes, in the same order
    /// and form, and checks what the screen shows.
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
    }
}
