// Stand-in for the obfuscator's hidden-string class StringTable that LanguageSelector.cs calls
// (StringTable.u(N)). Neither its string table nor its decoder is in the sources, and none is
// written here: each key comes back as its own number in text, so the keyboard layout
// identifiers and language names that LanguageSelector uses are these numbers, not the real text.
internal static partial class StringTable
{
    internal static string u(int key)
    {
        return key.ToString();
    }
}
