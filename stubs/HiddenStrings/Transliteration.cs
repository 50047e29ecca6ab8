// Stand-in for the obfuscator's hidden-string class Transliteration that the DallaRa Panchang
// pieces call (GetLanguageString(N): place names of the calendar reports). Neither its string
// table nor its decoder is in the sources, and none is written here: each key comes back as its
// own number in text. Compiled into DallaRa.
namespace DallaRa
{
    internal static class Transliteration
    {
        internal static string GetLanguageString(int key)
        {
            return key.ToString();
        }
    }
}
