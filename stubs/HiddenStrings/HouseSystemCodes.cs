// Stand-in for the obfuscator's hidden-string class HouseSystemCodes that the DallaRa engine calls
// (HouseSystemCodes.ahw(N): house-system codes and the SD-card register texts of __rlib.cs).
// Neither its string table nor its decoder is in the sources, and none is written here: each key
// comes back as its own number in text.
namespace DallaRa
{
    internal static class HouseSystemCodes
    {
        internal static string ahw(int key)
        {
            return key.ToString();
        }
    }
}
