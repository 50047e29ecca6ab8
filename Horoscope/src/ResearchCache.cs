/// <summary>
/// The research screens' shared working data (GlobalState.ReportCache, SqlCache, ChartData,
/// ChartData2: one kind, since each is handed where another is expected, e.g.
/// SqlCache.CopyFlagFields(ref ReportCache)) is HoroscopeChart (ChartDataBuilder and Fixedpagelayout assign
/// `new HoroscopeChart()` to them). Each part of the program adds the members that it reads and
/// HoroscopeChart.cs does not hold in its own partial piece.
/// </summary>
public sealed partial class HoroscopeChart
{
    // The probability bands of a research result, as CalculationHelpers computes them: the
    // percentage or probability of each positive (PositiveBandValues) and negative (NegativeBandValues) band, the totals that
    // bound them (PositiveBandBounds, NegativeBandBounds), and the last band filled (LastBandIndex).
    public int[] PositiveBandValues;
    public int[] NegativeBandValues;
    public float[] PositiveBandBounds;
    public float[] NegativeBandBounds;
    public int LastBandIndex;
}

namespace Horoscope
{
    /// <summary>
    /// The options and tables of the rule and report screens (GlobalState.ServiceClient). Each
    /// part of the program adds the members that it reads in its own
    /// partial piece.
    /// </summary>
    public sealed partial class ResearchOptions
    {
    }

    public static partial class GlobalState
    {
        // HoroscopeChart and ResearchOptions hold WPF-typed fields (Color[]), so the objects live in
        // a nested class that loads only when one is first used (as GlobalState.Theme.cs keeps its
        // palettes); reads, assignments and `ref` arguments work as on fields.
        private static class Caches
        {
            internal static HoroscopeChart ReportCache = new HoroscopeChart();
            internal static HoroscopeChart SqlCache = new HoroscopeChart();
            internal static ResearchOptions ServiceClient = new ResearchOptions();
        }
        public static ref HoroscopeChart ReportCache => ref Caches.ReportCache;
        public static ref HoroscopeChart SqlCache => ref Caches.SqlCache;
        // ChartData2 and ChartData are the other names of ReportCache and SqlCache: the first commit's
        // files each use one pair, and the same blocks stand in both with one name for the other.
        public static ref HoroscopeChart ChartData => ref Caches.SqlCache;
        public static ref HoroscopeChart ChartData2 => ref Caches.ReportCache;
        public static ref ResearchOptions ServiceClient => ref Caches.ServiceClient;
    }
}
