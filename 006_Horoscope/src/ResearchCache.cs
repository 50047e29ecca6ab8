namespace Horoscope
{
    /// <summary>
    /// The research screens' shared working data (GlobalState.ReportCache, SqlCache, ChartData,
    /// ChartData2: one kind, since each is handed where another is expected, e.g.
    /// SqlCache.skm(ref ReportCache)). Missing from the sources; each part of the program adds the
    /// members that it reads in its own partial piece.
    /// </summary>
    public sealed partial class ResearchCache
    {
        // The probability bands of a research result, as CalculationHelpers computes them: the
        // percentage or probability of each positive (rws) and negative (rwt) band, the totals that
        // bound them (rwu, rwv), and the last band filled (rww).
        public int[] rws;
        public int[] rwt;
        public float[] rwu;
        public float[] rwv;
        public int rww;
        /// <summary>The row count of each subgroup.</summary>
        public int[] sal;
    }

    /// <summary>
    /// The options and tables of the rule and report screens (GlobalState.ServiceClient). Missing
    /// from the sources; each part of the program adds the members that it reads in its own
    /// partial piece.
    /// </summary>
    public sealed partial class ResearchOptions
    {
    }

    public static partial class GlobalState
    {
        public static ResearchCache ReportCache = new ResearchCache();
        public static ResearchCache SqlCache = new ResearchCache();
        public static ResearchCache ChartData = new ResearchCache();
        public static ResearchCache ChartData2 = new ResearchCache();
        public static ResearchOptions ServiceClient = new ResearchOptions();
    }
}
