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
    }
}
