using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.Linq;

namespace DallaRa
{
    /// <summary>
    /// The time-correction labels of a research chart, in the order and with the corrections of
    /// ResearchFormula.GetResultOnData's labels.
    /// </summary>
    internal static class ClsMsg
    {
        public const string msgSVP = "Local MMT";
        public const string msgZero = "Host MMT";
        public const string msgOneHalf = "Half Hour before";
        public const string msgLocalMean = "TCor";
        public const string msgEasterm = "Grid Wise";
        public const string msgEmpherisTime = "Day Light Saving";
    }

    /// <summary>The number format (two decimals with a dot) that research marks are stored in.</summary>
    internal static class ClsGlobal
    {
        public const string _DOT_StrUSFormat = "{0:0.00}";
    }

    /// <summary>
    /// The ResearchFormula members that its pieces call: the chart of a result
    /// kind, the longitudes of a chart from the degree lists the callers join, and the monthly
    /// timing curve of a chart against a formula table.
    /// </summary>
    public partial class ResearchFormula
    {
        /// <summary>
        /// The chart number of a result, algorithm or condition kind. Callers have already sent the
        /// navamsa position (5) to 12, so the index is the chart number.
        /// </summary>
        internal byte GetChartType(int ChartIndex)
        {
            return (byte)ChartIndex;
        }

        /// <summary>
        /// The 13 longitudes (lagna, planets 1..12) of chart ChartNo from the joined degree lists
        /// of a chart (separated by ',', ';' or '|'): 0 the sidereal list, 1 the sayana list, and
        /// N from 2 up the harmonic (varga) chart N of the sidereal list, e.g. 9 the navamsa.
        /// </summary>
        internal double[] GetPlanetDegrees(byte ChartNo, string Degrees, string SayanDegrees)
        {
            double[] source = ParseDegrees(ChartNo == 1 ? SayanDegrees : Degrees);
            double[] result = new double[13];
            for (int i = 0; i < result.Length && i < source.Length; i++)
                result[i] = ChartNo < 2 ? source[i] : Astronomy.Modulo(source[i] * ChartNo, 360.0);
            return result;
        }

        private static double[] ParseDegrees(string Degrees)
        {
            return (Degrees ?? string.Empty).Split(new[] { ',', ';', '|' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => Convert.ToDouble(s.Trim(), CultureInfo.CurrentCulture)).ToArray();
        }

        /// <summary>
        /// Scores the chart (its sidereal and sayana degree lists and day number) against the
        /// formula rows for every transit month of Transit, through ExecuteFormulas with the month's
        /// date as the transit date. Returns a row per month (SNo, Date, Result, Smooth: the
        /// centred five-month average), the raw results, and the peaks of the smoothed curve with
        /// their dates.
        /// </summary>
        internal DataTable Planet_Final_Result_vs_Transit_3(DtType DOB, string PlanetDegree, string SayanDegree, double Days,
            DataTable Formulas, TransitData Transit, int Sex, out float[] Result, ref FormulaTable Table, out ArrayList SmoothMax, out ArrayList MaxDate)
        {
            DataTable dt = new DataTable();
            dt.Columns.AddRange(new DataColumn[] {
                new DataColumn("SNo", typeof(int)), new DataColumn("Date", typeof(string)),
                new DataColumn("Result", typeof(float)), new DataColumn("Smooth", typeof(float)) });
            SmoothMax = new ArrayList();
            MaxDate = new ArrayList();
            TransitDataArray[] months = (Transit == null || Transit._TransitDataArr == null) ? new TransitDataArray[0]
                : Transit._TransitDataArr.Where(m => m != null).ToArray();
            Result = new float[months.Length];
            string[] dates = new string[months.Length];
            for (int i = 0; i < months.Length; i++)
            {
                DateTime date;
                // Transit tables key their months as yyyyMMdd or MM/dd/yyyy.
                if (!DateTime.TryParseExact(months[i].TransitDate, new[] { "yyyyMMdd", "MM/dd/yyyy" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                    continue;
                dates[i] = date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                float score;
                int scoreId;
                ExecuteFormulas(PlanetDegree, SayanDegree, Days, Formulas, dates[i], 0, out score, out scoreId, ref Table);
                Result[i] = score;
            }
            float[] smooth = GetSmoothingBySMA(Result, 100, 5);
            for (int i = 0; i < months.Length; i++)
            {
                dt.Rows.Add(i + 1, dates[i] ?? months[i].TransitDate, Result[i], smooth[i]);
                if (i > 0 && i < months.Length - 1 && smooth[i] > smooth[i - 1] && smooth[i] >= smooth[i + 1])
                {
                    SmoothMax.Add(smooth[i]);
                    MaxDate.Add(dates[i]);
                }
            }
            return dt;
        }
    }
}
