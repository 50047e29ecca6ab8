using System;
using DallaRa;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The tables of the planet-degree screen (LeoPlanetDegree). The screen is a WPF UserControl
    /// that does not load under Mono, so each test makes the engine calls that the screen's
    /// calculation step makes for one table, in the same form, and checks what that table shows.
    /// </summary>
    [Collection("DallaRa engine")]
    public class LeoPlanetDegreeTests
    {
        /// <summary>A birth at New Delhi (28:36N 77:12E, zone 82:30E), calculated as the birth screens do.</summary>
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

        /// <summary>Planet table (RunPlanetDegreeCalc, phase 1): degree in sign, sign, nakshatra and pada of each point.</summary>
        [Fact]
        public void PlanetTableGivesDegreeSignNakshatraAndPada()
        {
            SetClass set = Birth("15/08/1990", "06:30:00");
            new Teva().CallPlanetDegreeCalc(out double[] degrees, out byte[] signs, out byte[] nakshatras,
                out byte[] placement, out int[] padas, out int ayanIndex, out double ayanDegree);
            for (int i = 0; i <= 9; i++)
            {
                double full = set.PlanetDegree[i];
                Assert.Equal(full % 30.0, degrees[i], 6);
                Assert.Equal((int)Math.Floor(full / 30.0), signs[i]);
                Assert.Equal((int)Math.Floor(full * 3.0 / 40.0), nakshatras[i]);
                Assert.Equal((int)(Math.Floor(full * 3.0 / 10.0) % 4) + 1, padas[i]);
            }
        }

        /// <summary>
        /// Cusp table (RunHouseKpCalc, tab 1): each cusp's degree in its sign and its sign
        /// (0-based); the first cusp is the ascendant.
        /// </summary>
        [Fact]
        public void CuspTableStartsAtTheAscendant()
        {
            SetClass set = Birth("15/08/1990", "06:30:00");
            new House_KP().CallCuspCalc(out byte[] cuspSigns, out double[] cuspDegrees, out byte[] lords,
                out byte[] nakshatraLords, out byte[] subLords, out byte[] subSubLords);
            Assert.Equal(set.PlanetDegree[0] % 30.0, cuspDegrees[1], 4);
            for (int i = 1; i <= 12; i++)
            {
                Assert.Equal(set.Cusp[i] % 30.0, cuspDegrees[i], 6);
                Assert.Equal((int)Math.Floor(set.Cusp[i] / 30.0), cuspSigns[i]);
            }
        }

        /// <summary>KP sub-lord table (RunHouseKpCalc, tab 0): each planet's degree in its sign, sign (0-based) and sign lord.</summary>
        [Fact]
        public void SubLordTableGivesSignAndSignLord()
        {
            // 1 May 2000, noon: the sun stands in Aries (0), whose lord is Mars (3).
            SetClass set = Birth("01/05/2000", "12:00:00");
            new House_KP().CallPlanetsSubCalc(out double[] degrees, out byte[] signs, out byte[] signLords);
            Assert.Equal(set.PlanetDegree[1] % 30.0, degrees[1], 6);
            Assert.Equal(0, signs[1]);
            Assert.Equal(3, signLords[1]);
        }

        /// <summary>Divisional charts (RunVargaCalc, tab 0): D1 is the birth chart and D9 the navamsa of each planet.</summary>
        [Fact]
        public void DivisionalTableGivesRasiAndNavamsa()
        {
            SetClass set = Birth("15/08/1990", "06:30:00");
            new Astronomy().CallSaptaVargaCalc(out byte[][] vargas);
            for (int i = 1; i <= 9; i++)
            {
                Assert.Equal(set.Rasi[i], vargas[0][i]);
                int navamsa = (int)Math.Floor(set.PlanetDegree[i] * 9.0 / 30.0) % 12 + 1;
                Assert.Equal(navamsa, vargas[4][i]);
            }
        }

        /// <summary>
        /// Longevity by mandala (RunLongevityCalc, tab 9): the closing row under the years, loss
        /// and net columns shows each column's total.
        /// </summary>
        [Fact]
        public void MandalaLongevityTotalsAreColumnSums()
        {
            Birth("15/08/1990", "06:30:00");
            new Astrology().Mandalayu(out double[] years, out double[] loss, out double[] net,
                out double netTotal, out double total, out double lossTotal);
            double sumYears = 0, sumLoss = 0, sumNet = 0;
            for (int i = 0; i < 7; i++)
            {
                Assert.InRange(years[i], 0.0, 27.0);
                Assert.Equal(years[i] - loss[i], net[i], 9);
                sumYears += years[i]; sumLoss += loss[i]; sumNet += net[i];
            }
            Assert.Equal(sumYears, total, 9);
            Assert.Equal(sumLoss, lossTotal, 9);
            Assert.Equal(sumNet, netTotal, 9);
        }

        /// <summary>
        /// Mundane Ardra entry (RunMundaneCharts, tab 0; package 13 option 1): the table's first row
        /// is the moment the sun enters Ardra in the year of the date, with the sun at 66 deg 40'.
        /// </summary>
        [Fact]
        public void ArdraEntryIsTheSunAtTheStartOfArdra()
        {
            SetClass set = Birth("15/06/2020", "12:00:00");
            new Mundane().CallArdraEntry(out System.Data.DataTable table, 0);
            double entry = Convert.ToDouble(table.Rows[0][2]);
            Assert.Equal(200.0 / 3.0, new Astronomy().GetSunDegree(entry), 3);
            Assert.Equal(set.DOB.DateToStr(), table.Rows[0][0].ToString());
            Assert.Equal(6, set.DOB.Month);
            Assert.Equal(2020, set.DOB.Year);
        }
    }
}
