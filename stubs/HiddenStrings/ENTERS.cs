// Stand-in for the obfuscator's hidden-string enum ENTERS that Mundane.cs calls
// (ENTERS.X.ahw(): table and column names of the mundane predictions). Neither its string table
// nor its decoder is in the sources, and none is written here: each member's ahw() gives the
// member's own number in text. Compiled into DallaRa.
namespace DallaRa
{
    internal enum ENTERS
    {
        AGNISTHAUKOLUMN = 1, AGNISTHAUTABLE, ARDRACOLUMN, ARDRAENTRY, CALCULATIONRESULT, CHALTARAASHRAYCOLUMN,
        CHALTARAASHRAYENTRY, CLOUDSNAKE, CODEINDEX, COLUMNNAME, DEGREE, ENTERINTOTARA, ICXMAPX, INDEXVALUE, ISHWAR,
        KARNADIPHADAENTRY, MERUPARVATA, NAKSHETRARAYIENTRY, PRAMODA, RAIN, RESULTNO, REVATAENTRY, REVATATABLE,
        SAMVATCHAKRASH, SAMVATCHAKRASH10, SAMVATCHAKRASH11, SAMVATSTHITI, TABLENAME, TARAENTRY, THREESNAKSHETRAKALKUT
    }

    internal static class ENTERSStrings
    {
        internal static string ahw(this ENTERS key)
        {
            return ((int)key).ToString();
        }
    }
}
