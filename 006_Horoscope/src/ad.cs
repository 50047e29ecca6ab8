namespace Horoscope
{
    /// <summary>
    /// The form in which App keeps the command-line mode (GlobalState.ReportMode): the character
    /// codes of the text and then the closing number, joined by '-'. The start's own fallback,
    /// "115-120-105-1000", is this form of "sxi" with 1000. Missing from the sources; written from
    /// App.OnStartup, its one caller.
    /// </summary>
    internal static class ad
    {
        internal static string aex(string text, int end)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (char c in text)
            {
                sb.Append((int)c).Append('-');
            }
            return sb.Append(end).ToString();
        }
    }
}
