// Stand-in for the obfuscator's hidden-string class Crypto that CityRussia.cs calls
// (Crypto.MyEncoedStr(N)). Neither its string table nor its decoder is in the sources, and
// none is written here: each key comes back as its own number in text, so the Russian region
// codes, city names and city data that CityRussia looks up are these numbers, not the real text.
namespace CityDB
{
    internal static class Crypto
    {
        internal static string MyEncoedStr(int key)
        {
            return key.ToString();
        }
    }
}
