using System;

namespace DallaRa
{
    /// <summary>
    /// The mundane charts of LeoChart: the active set is moved to the moment of the event after
    /// (or, for the lunation, before) its present moment and calculated there.
    /// </summary>
    public partial class Mundane
    {
        private static double Sun(Astronomy a, double d) { return a.CalcDegree(1, d); }
        private static double Moon(Astronomy a, double d) { return a.CalcDegree(2, d); }

        /// <summary>The first day number after Start (by Step days) at which F crosses 0 from below, refined by halving.</summary>
        private static double Crossing(Func<double, double> F, double Start, double Step, int MaxSteps)
        {
            double prev = F(Start), d = Start;
            for (int i = 0; i < MaxSteps; i++)
            {
                double next = F(d + Step);
                if (prev < 0 && next >= 0 && next - prev < 180)
                {
                    double lo = d, hi = d + Step;
                    for (int k = 0; k < 40; k++)
                    {
                        double mid = (lo + hi) / 2;
                        if (F(mid) < 0) lo = mid; else hi = mid;
                    }
                    return hi;
                }
                prev = next;
                d += Step;
            }
            return Start;
        }

        private static double Signed(double x) { return Astronomy.Modulo(x + 180, 360) - 180; }

        private static Astronomy Prepare(out double Now)
        {
            Astronomy astro = new Astronomy();
            if (!GlobalFunction.ActiveSet.PlanetDegreeCalcFlag)
                astro.SetAstroData();
            Now = GlobalFunction.ActiveSet.DayNum;
            return astro;
        }

        private static void MoveTo(Astronomy Astro, double DayNum)
        {
            GlobalFunction.ActiveSet.DOB.NumToDateType(DayNum);
            GlobalFunction.ActiveSet.TOB.NumToTimeType(DayNum);
            GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
            Astro.SetAstroData();
        }

        /// <summary>The sun's entry into sidereal Aries.</summary>
        public void CalculateSwissIngress()
        {
            double now;
            Astronomy a = Prepare(out now);
            MoveTo(a, Crossing(d => Signed(Sun(a, d)), now, 1, 400));
        }

        /// <summary>The next new moon within 18 degrees of the node (a solar eclipse).</summary>
        public void CalculateSwissEclipse()
        {
            double now;
            Astronomy a = Prepare(out now);
            double d = now;
            for (int i = 0; i < 40; i++)
            {
                d = Crossing(x => Signed(Moon(a, x) - Sun(a, x)), d + 1, 1, 40);
                double fromNode = Math.Abs(Signed(Sun(a, d) - a.CalcDegree(8, d)));
                if (fromNode < 18 || fromNode > 162) break;
            }
            MoveTo(a, d);
        }

        /// <summary>The last new moon before the present moment.</summary>
        public void CalculateSwissLunation()
        {
            double now;
            Astronomy a = Prepare(out now);
            MoveTo(a, Crossing(x => Signed(Moon(a, x) - Sun(a, x)), now - 31, 1, 40));
        }

        /// <summary>The moon's next return to its longitude at the present moment.</summary>
        public void CalculateSwissLunarReturn()
        {
            double now;
            Astronomy a = Prepare(out now);
            double natal = Moon(a, now);
            MoveTo(a, Crossing(x => Signed(Moon(a, x) - natal), now + 1, 1, 40));
        }
    }
}
