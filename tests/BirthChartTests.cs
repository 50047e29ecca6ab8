using System;
using System.IO;
using DallaRa;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The logic under BirthDetails, FrmShow, LeoChart and LeoPrediction (WPF controls, which do not
    /// load under Mono), driven the way those screens drive it, on a birth that the test makes:
    /// 1 January 2000, 12:00:00 at New Delhi (28:36 N, 77:12 E, zone meridian 82:30 E).
    /// </summary>
    public class BirthChartTests
    {
        /// <summary>
        /// The birth as BirthDetails enters it: date "dd/MM/yyyy", time "HH:mm:ss" and the place's
        /// latitude, longitude and zone as "deg:min:sec:dir" text, parsed into a new ActiveSet.
        /// </summary>
        private static SetClass EnterBirth()
        {
            var set = new SetClass();
            set.Name = "Test Native";
            set.DOB.StrToDtType("01" + "/" + "01" + "/" + "2000");
            set.TOB.StrToTmType("12" + ":" + "00" + ":" + "00");
            set.Latitude.StrToLatLongType("28:36:00:N");
            set.Longitude.StrToLatLongType("77:12:00:E");
            set.Zone.StrToLatLongType("82:30:00:E");
            set.BCFlag = false;
            GlobalFunction.ActiveSet = set;
            return set;
        }

        [Fact]
        public void BirthEntered_ChartDataBuilt()
        {
            SetClass set = EnterBirth();

            // FrmShow and LeoChart compute the chart of the active set before drawing it.
            new Astronomy().SetAstroData();

            // Sidereal longitudes: ascendant in Pisces (12), Sun in Sagittarius (9) near 256
            // degrees, Moon in Libra (7).
            Assert.Equal(12, set.Rasi[0]);
            Assert.Equal(9, set.Rasi[1]);
            Assert.InRange(set.PlanetDegree[1], 255.5, 256.5);
            Assert.Equal(7, set.Rasi[2]);
        }

        [Fact]
        public void ChartDrawn_HousesAndSignsOfRasiAndNavamsa()
        {
            EnterBirth();
            new Astronomy().SetAstroData();
            VarshPhal varsh = null;
            byte[] signs, bhava, cusps;

            // LeoChart.LoadChartArray: the sign of the ascendant (0) and of each planet (1..9).
            new DallaRa.LeoChart().ShowChart(0, out signs, out bhava, out cusps, ref varsh);
            Assert.Equal(12, signs[0]);
            Assert.Equal(9, signs[1]);
            Assert.Equal(7, signs[2]);
            // LeoChart draws a planet in house (sign - ascendant sign) mod 12 + 1: Sun in 10, Moon in 8.
            Assert.Equal(10, (signs[1] - signs[0] + 12) % 12 + 1);
            Assert.Equal(8, (signs[2] - signs[0] + 12) % 12 + 1);

            // The navamsa (D9): ascendant Pisces 13 deg -> Libra, Sun Sagittarius 16 deg -> Leo,
            // Moon Libra 15.5 deg -> Aquarius.
            new DallaRa.LeoChart().ShowChart(9, out signs, out bhava, out cusps, ref varsh);
            Assert.Equal(7, signs[0]);
            Assert.Equal(5, signs[1]);
            Assert.Equal(11, signs[2]);
        }

        [Fact]
        public void PredictionLookedUp_ForTheBirthNakshatra()
        {
            EnterBirth();
            new Astronomy().SetAstroData();
            string oldPath = DBModule.DBPath;
            DBModule.DBPath = Path.Combine(Path.GetTempPath(), "BirthChartTests" + Guid.NewGuid().ToString("N"));
            try
            {
                // The prediction database of the table language, with one Nakshatra_Reading text
                // for Swati (15), pada 3, topic 1, and one for another pada.
                string db = GlobalFunction.PredictionDBName;
                DBModule.CreateSqLiteDB(DBModule.GetDBFileName(db));
                DBModule.GetExecuteNonQuery("CREATE TABLE Nakshatra_Reading (K1 INTEGER, K2 INTEGER, K3 INTEGER, K4 INTEGER, K5 INTEGER, K6 INTEGER, K7 INTEGER, K8 INTEGER, K9 INTEGER, Text TEXT)", db, true);
                DBModule.GetExecuteNonQuery("INSERT INTO Nakshatra_Reading VALUES (15,3,1,0,0,0,0,0,0,'Swati pada 3')", db, true);
                DBModule.GetExecuteNonQuery("INSERT INTO Nakshatra_Reading VALUES (15,2,1,0,0,0,0,0,0,'Swati pada 2')", db, true);

                // LeoPrediction: the avakhada gives the moon's nakshatra (0-based) and pada.
                byte[] avakhada;
                new Teva().CallAvakhadaCalc(out avakhada);
                Assert.Equal(14, avakhada[4]);
                Assert.Equal(3, avakhada[5]);
                GlobalFunction.GetNakshatraPrediction("Nakshatra_Reading", (ushort)(avakhada[4] + 1), (ushort)avakhada[5], 1, 0);
                Assert.Equal("Swati pada 3", GlobalFunction.gPredictionText);
            }
            finally
            {
                Directory.Delete(DBModule.DBPath, true);
                DBModule.DBPath = oldPath;
            }
        }


        /// <summary>
        /// The research tables keep a birth's chart as text (ChartDataBuilder.ChartTable: PlanetDegree and
        /// HelioDegree, comma-joined); ChartDataBuilder reads it back into degrees and signs.
        /// </summary>
        [Fact]
        public void BirthEntered_ChartDataReadBackByChartDataBuilder()
        {
            SetClass set = EnterBirth();
            var astronomy = new Astronomy();
            astronomy.SetAstroData();
            string geo = string.Join(",", set.PlanetDegree);
            double[] helioDegrees = astronomy.CalcPlnDegreeSayan(astronomy.Days(set.DOB, set.TOB), 2);
            string helio = string.Join(",", helioDegrees);

            var builder = new ChartDataBuilder();
            double[] degrees = builder.ParseDegreeValues(0, geo, helio);
            Assert.Equal(12, (int)Math.Floor(degrees[0] / 30) + 1);
            Assert.Equal(9, (int)Math.Floor(degrees[1] / 30) + 1);
            Assert.Equal(7, (int)Math.Floor(degrees[2] / 30) + 1);
            Assert.Equal(helioDegrees[1], builder.ParseDegreeValues(1, geo, helio)[1], 6);
        }
}
}
