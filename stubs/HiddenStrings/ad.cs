// Stand-in for the obfuscator's hidden-string routine ad.aex that the main program's App.OnStartup
// calls on its command-line mode (ad.aex(ReportMode, 1000)). Neither its table nor its routine is in
// the sources, and none is written here: the key comes back as its own number in text, so the report
// mode that the start keeps is that number, not the real form.
namespace Horoscope
{
    internal static class ad
    {
        internal static string aex(string text, int key)
        {
            return key.ToString();
        }
    }
}
