using System;
using System.Collections;
using Stubs.ActivationService;
using Xunit;

namespace Tests
{
    /// <summary>DrariVo (DrariVo): the logic under its screens, and its activation.</summary>
    public class DrariVoTests
    {
        // The separator of the items of one resource text (SharedState.ItemSeparator).
        private const char Items = DrariVo.SharedState.ItemSeparator;

        [Fact]
        public void LoveCalculator_ScoresTheEightKootas()
        {
            // LoveCalculatorDetails hands the derived nakshatra, rasi and pada of both names to
            // its MatchCalculator and shows the points out of 36.
            var calculator = new DrariVo.MatchCalculator();
            // Both Ashwini pada 1 in Aries: every koota but Nadi (same nadi gives 0) scores.
            Assert.Equal(28, calculator.CalculateScore(1, 1, 1, 1, 1, 1, out int maleVashya, out int femaleVashya));
            Assert.Equal(1, maleVashya);
            // Ashwini with Bharani: different yoni (2 of 4) and nadi (8).
            Assert.Equal(34, calculator.CalculateScore(1, 2, 1, 1, 1, 1, out maleVashya, out femaleVashya));
            // Sagittarius: Mula pada 1 lies in the human half, Uttara Ashadha pada 1 in the quadruped half.
            calculator.CalculateScore(19, 21, 9, 9, 1, 1, out maleVashya, out femaleVashya);
            Assert.Equal(2, maleVashya);
            Assert.Equal(1, femaleVashya);
            // Capricorn, with the padas that taskoflove gives the names: BHOLA, Uttara Ashadha pada 2,
            // lies in the quadruped half (pada 0 would put it in the water half); GITA, Dhanishta
            // pada 2, in the water half.
            calculator.CalculateScore(21, 23, 10, 10, 2, 2, out maleVashya, out femaleVashya);
            Assert.Equal(1, maleVashya);
            Assert.Equal(3, femaleVashya);
        }

        [Fact]
        public void DailyPrediction_FindsTheMoonSignOfTheDay()
        {
            // As DailyRashiDetails.GetData: Delhi at noon of the day, made the active set for the
            // Panchang call; its astro data computed first, as the program's screens do.
            var previous = DallaRa.GlobalFunction.ActiveSet;
            try
            {
                var set = new DallaRa.SetClass();
                set.Latitude.StrToLatLongType("28:39:00:N");
                set.Longitude.StrToLatLongType("77:13:00:E");
                set.Zone.StrToLatLongType("82:30:00:E");
                set.TCor = 0.0;
                set.TCorString = "S";
                set.DOB.StrToDtType("01/01/2000");
                set.TOB.StrToTmType("12:00:00");
                DallaRa.GlobalFunction.ActiveSet = set;
                new DallaRa.Astronomy().SetAstroData();
                int days = new DallaRa.Panchang().CallNextRasiNakshatraDailyPrediction(set.DOB, out byte chalaNo);
                // The sidereal moon stood near 16 degrees Libra (sign 6 from 0), in it since the day
                // before; the screen counts the houses from the chosen sign to sign chalaNo + 1.
                Assert.Equal(6, chalaNo);
                Assert.Equal(1, days);
            }
            finally
            {
                DallaRa.GlobalFunction.ActiveSet = previous;
            }
        }

        [Fact]
        public void MonthlyPrediction_CountsTheSunsHouseFromTheChosenSign()
        {
            // As MonthlyRashiDetails: Delhi at noon of the 1st made the active set, then the one
            // planet, the moon's sign and the cases that pick the MahPhal texts of areas 1..7.
            var previous = DallaRa.GlobalFunction.ActiveSet;
            try
            {
                var set = new DallaRa.SetClass();
                set.Latitude.StrToLatLongType("28:39:00:N");
                set.Longitude.StrToLatLongType("77:13:00:E");
                set.Zone.StrToLatLongType("82:30:00:E");
                set.TCor = 0.0;
                set.TCorString = "S";
                set.TOB.StrToTmType("12:00:00");
                set.DOB.Day = 1;
                set.DOB.Year = 2000;
                set.DOB.Month = 1;
                DallaRa.GlobalFunction.ActiveSet = set;
                byte planet = 0, sign = 0;
                byte[] cases = new byte[8];
                // Sagittarius (9): the sidereal sun stands in it, the moon in Libra (7).
                new DallaRa.Prediction().MahPredictionCalcRashiphal(1, 2000, 9, ref planet, ref sign, ref cases);
                Assert.Equal(1, planet);
                Assert.Equal(7, sign);
                Assert.Equal(1, cases[0]);
                // From Libra the sun is in the third house.
                new DallaRa.Prediction().MahPredictionCalcRashiphal(1, 2000, 7, ref planet, ref sign, ref cases);
                Assert.Equal(3, planet);
            }
            finally
            {
                DallaRa.GlobalFunction.ActiveSet = previous;
            }
        }

        [Fact]
        public void Calendar_ReportsTheDaysOfTheMonth()
        {
            // As frmcalendar.setDC and DisplayCalendar: Delhi, the 1st of the month at noon, its astro
            // data computed, then the month's panchang tables that the calendar cells show.
            var previous = DallaRa.GlobalFunction.ActiveSet;
            try
            {
                var set = new DallaRa.SetClass();
                set.Latitude.StrToLatLongType("28:39:00:N");
                set.Longitude.StrToLatLongType("77:13:00:E");
                set.Zone.StrToLatLongType("82:30:00:E");
                set.TCorString = "S";
                set.DOB.Day = 1;
                set.DOB.Month = 1;
                set.DOB.Year = 2000;
                set.TOB.StrToTmType("12:00:00");
                set.PlanetDegreeCalcFlag = false;
                DallaRa.GlobalFunction.ActiveSet = set;
                new DallaRa.Astronomy().SetAstroData();
                var month = new DallaRa.DtType { Day = 1, Month = 1, Year = 2000 };
                Hashtable alAstroDay, alVara, alSunset, alSunrise, alJulianDay, alKF, alPaksha, alTiStart, alNakshatra, alNakshatraEnd,
                    alYoga, alYogaEnd, alKarana, alKaranaEnd, alRasi, alRasiEnd, alSunRasi, alSunRasiEnd, alMS, alRitu, alAyanamsa,
                    alSunriseGatival, alMasa, alRahuStart, alRahuEnd;
                new DallaRa.Panchang().CallPanchang3Report(month, out alAstroDay, out alVara, out alSunset, out alSunrise, out alJulianDay,
                    out alKF, out alPaksha, out alTiStart, out alNakshatra, out alNakshatraEnd, out alYoga, out alYogaEnd,
                    out alKarana, out alKaranaEnd, out alRasi, out alRasiEnd, out alSunRasi, out alSunRasiEnd, out alMS,
                    out alRitu, out alAyanamsa, out alSunriseGatival, out alMasa, false, out alRahuStart, out alRahuEnd);
                // 1 January 2000 was a Saturday, the moon in Libra (sign 6 from 0) in Swati
                // (nakshatra 14 from 0).
                Assert.Equal(1, Convert.ToInt32(alAstroDay[0]));
                Assert.Equal(6, Convert.ToInt32(alVara[0]));
                Assert.Equal(6, Convert.ToInt32(alRasi[0]));
                Assert.Equal(14, Convert.ToInt32(alNakshatra[0]));
            }
            finally
            {
                DallaRa.GlobalFunction.ActiveSet = previous;
            }
        }

        [Fact]
        public void RamalNumber_EveryPairOfPicksHasAnAnswer()
        {
            // FrmRamalNumber: the first pick p (1 to 5) and the second q (1 to 5) read item
            // (p - 1) * 5 + q - 1 of "NumberRamal"; Hindi resolves to the English text.
            string[] answers = DrariVo.Globals.GetResourceManager("Hindi").GetString("NumberRamal").Split(Items);
            Assert.Equal(25, answers.Length);
            Assert.Equal("NumberRamal 14", answers[(3 - 1) * 5 + 4 - 1]);
        }

        [Fact]
        public void RamalPrashna_EveryButtonAndHouseHasAnAnswer()
        {
            var resources = DrariVo.Globals.GetResourceManager("English");
            // FrmRamalPrashna: buttons Ramadi1..16, Ramadi17..28 and Ramadi29..44 read
            // Ramadi1, Ramadi2 and Ramadi3; the ramal chart's houses 1 to 12 read ChartRamal.
            Assert.Equal(16, resources.GetString("Ramadi1").Split(Items).Length);
            Assert.Equal(12, resources.GetString("Ramadi2").Split(Items).Length);
            Assert.Equal(44 - 29 + 1, resources.GetString("Ramadi3").Split(Items).Length);
            Assert.Equal(4 + 16 + 12 + 16, resources.GetString("RamadiSelect").Split(Items).Length);
            Assert.Equal(12, resources.GetString("ChartRamal").Split(Items).Length);
        }

        [Fact]
        public void Activation_IsRefusedByTheLicenceServerStandIn()
        {
            using (new RefusingActivationServer())
            {
                // As ActvationImodePaid.Activate_Click: the request (order, date, machine id,
                // mobile, OTP) through the licence codec, to the client at its Url setting. (The
                // screen reads order and date from SharedState, which holds WPF types and does not load
                // under Mono.) The client is called by reflection: its base type lives in
                // System.Web.Services, which the test project does not reference.
                string orderNumber = "", orderDate = "", mobile = "9800000000", otp = "1234";
                string request = orderNumber + "#$*" + orderDate + "#$*" + DrariVo.cm.bbf() + "#$*" + mobile + "#$*" + otp;
                request = DrariVo.cm.bbs(request);
                object service = Activator.CreateInstance(Type.GetType("DrariVo.remotehost.LeoStarActivationService, DrariVo", true));
                string response = (string)service.GetType().GetMethod("LeoStarImodeActivation").Invoke(service, new object[] { request, null, null });
                // "Error" carries no "#$*" licence part, so the screen shows "Activation Error !".
                Assert.Equal("Error", response);
                Assert.DoesNotContain("#$*", response);
            }
        }
    }
}
