// Stand-in for the obfuscator's hidden-string class q that the DallaRa engine calls (q.ahw(N),
// some 2,400 calls: table and column names, SQL pieces, labels). Neither its string table nor its
// decoder is in the sources, and none is written here: each key comes back as its own number in
// text, so every name or text that the engine builds from q.ahw is that number, not the real text.
namespace DallaRa
{
    internal static class q
    {
        internal static string ahw(int key)
        {
            return key.ToString();
        }
    }
}
