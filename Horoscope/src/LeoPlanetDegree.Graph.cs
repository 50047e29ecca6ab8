namespace Horoscope
{
    /// <summary>
    /// The bar graph that the strength and ashtakavarga pieces (6.cs, 7.cs, 12.xaml.cs, 13.xaml.cs,
    /// 27.xaml.cs) create once and show in ChartGrid; no piece declares it.
    /// </summary>
    public sealed partial class LeoPlanetDegree
    {
        private LeoBarGraph barGraph;
    }
}
