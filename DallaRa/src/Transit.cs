using System;

namespace DallaRa
{
    /// <summary>
    /// The transit chart of a moment (cDOB, cTOB) at the active set's place, beside the birth
    /// chart. The screens step cDOB and cTOB by minutes, hours and days and ask for the degrees
    /// again.
    /// </summary>
    public class Transit
    {
        public DtType cDOB;
        public TmType cTOB;

        /// <summary>The direction argument of Panchang.CalculateTransit that the panchang passes under this name (forward, 1, as the transit master passes it).</summary>
        public const short Tropicpar = 1;

        /// <summary>Sets the transit moment to the present.</summary>
        public void SetCurrentDateTime()
        {
            DateTime now = DateTime.Now;
            cDOB.Day = now.Day; cDOB.Month = now.Month; cDOB.Year = now.Year;
            cTOB.Hour = now.Hour; cTOB.Minute = now.Minute; cTOB.Second = now.Second;
        }

        /// <summary>The 13 degrees (ascendant, sun .. pluto) of the birth chart.</summary>
        public void TransitGetBirthDegree(ref double[] PlanetDegree)
        {
            SetClass set = GlobalFunction.ActiveSet;
            if (!set.PlanetDegreeCalcFlag)
                new Astronomy().SetAstroData();
            PlanetDegree = (double[])set.PlanetDegree.Clone();
        }

        /// <summary>
        /// The 13 degrees at the transit moment, after carrying minutes, hours and days that the
        /// screens stepped past their ends, and the weekday (0 Sunday) of that moment.
        /// </summary>
        public void TransitGetCurrentDegree(ref double[] PlanetDegree, ref short WeekDay)
        {
            Normalize();
            SetClass birth = GlobalFunction.ActiveSet;
            SetClass moment = new SetClass();
            moment.CopyInputVars(ref birth);
            moment.DOB = cDOB;
            moment.TOB = cTOB;
            moment.PlanetDegreeCalcFlag = false;
            try
            {
                GlobalFunction.ActiveSet = moment;
                new Astronomy().SetAstroData();
                PlanetDegree = (double[])moment.PlanetDegree.Clone();
                WeekDay = (short)Astronomy.Modulo(moment.DayNum + moment.dZone / 360d - 1d, 7d);
            }
            finally
            {
                GlobalFunction.ActiveSet = birth;
            }
        }

        private void Normalize()
        {
            int carry = (int)Math.Floor(cTOB.Second / 60.0);
            cTOB.Second -= carry * 60; cTOB.Minute += carry;
            carry = (int)Math.Floor(cTOB.Minute / 60.0);
            cTOB.Minute -= carry * 60; cTOB.Hour += carry;
            carry = (int)Math.Floor(cTOB.Hour / 24.0);
            cTOB.Hour -= carry * 24; cDOB.Day += carry;
            GlobalFunction.NormalDate(ref cDOB.Day, ref cDOB.Month, ref cDOB.Year);
        }
    }
}
