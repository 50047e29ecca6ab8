using System.Windows.Input;

namespace DrariVo
{
    /// <summary>
    /// What the header shows besides the shared state in SharedState: the licence and dealer details (empty
    /// until a licence is read), the languages it offers and the hand cursor over its links.
    /// </summary>
    internal static class Variables
    {
        internal static string licenseDate = "", licenseTime = "", licValidUpto = "";
        internal static string vFutureInfo = "", vShopName = "", vProprietor = "", vShopAddress = "", vShopCity = "";
        /// <summary>Positions in the "LanguageStr" list that the header offers: English, Hindi, Gujarati.</summary>
        internal static int[] arrLangMask = { 0, 1, 2 };
        /// <summary>Separator of the colours of a theme (each colour "r#g#b").</summary>
        internal const char cColorSplit = ',';

        internal static void SetHandCursor(bool on)
        {
            Mouse.OverrideCursor = on ? Cursors.Hand : null;
        }
    }
}
