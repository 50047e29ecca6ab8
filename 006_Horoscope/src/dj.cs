namespace Horoscope
{
    /// <summary>
    /// The theme colours as Muhurta_Master's colouring reads them (dj.nac.yys and the like): the
    /// program's current theme, GlobalState.ThemeColors, under the name its callers use.
    /// </summary>
    internal static class dj
    {
        internal static ThemePalette nac
        {
            get { return GlobalState.ThemeColors; }
        }
    }
}
