// Stand-in for the obfuscator's hidden-string class Pri.LongList.GlobalFunction that Astrology.cs
// calls (GetStr(N): SQL text, database and column names, labels). Neither its string table nor
// its decoder is in the sources, and none is written here: each key comes back as its own number
// in text. Compiled into DallaRa.
namespace Pri.LongList
{
    internal static class GlobalFunction
    {
        internal static string GetStr(int key)
        {
            return key.ToString();
        }
    }
}
