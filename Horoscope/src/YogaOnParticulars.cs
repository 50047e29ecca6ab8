namespace Horoscope
{
    /// <summary>
    /// Stand-in for the yoga rule parser that the rule editor (frmRuleEditor) drives: it tokenises
    /// a rule text (axyq) into axym/axyn/axyo (axyp tokens), parses the tokens into axyt/axyu/axyv
    /// (axyw entries), resolves them against chart entry c (ayau, ayaw; axyj/axyk carry the text
    /// between two resolutions) and evaluates the result (ayaz, aybb, aybd, ayba), reporting a
    /// failed stage in axys. FrmShow only holds one (lYogaClass). No file, comment or resource of
    /// the sources gives the rule language, so nothing is parsed here: ayby yields no tokens and no
    /// entries and says so in axys, which the editor logs and stops at; the evaluations give empty
    /// results. The members are the ones the editor calls, nothing more.
    /// </summary>
    public sealed class YogaOnParticulars
    {
        /// <summary>The rule text to parse.</summary>
        public string axyq = "";
        /// <summary>The message of the stage that failed; empty when it passed.</summary>
        public string axys = "";
        /// <summary>The resolved text that ayau leaves (read back as axyj) and ayaw takes.</summary>
        public string axyj = "";
        public string axyk = "";

        /// <summary>The tokens: three parts each, axyp of them.</summary>
        public string[] axym = new string[0];
        public string[] axyn = new string[0];
        public string[] axyo = new string[0];
        public int axyp;

        /// <summary>The parse entries: three parts each, axyw of them.</summary>
        public string[] axyt = new string[0];
        public string[] axyu = new string[0];
        public string[] axyv = new string[0];
        public int axyw;

        /// <summary>Tokenises and parses axyq.</summary>
        public void ayby()
        {
            axym = new string[0];
            axyn = new string[0];
            axyo = new string[0];
            axyp = 0;
            axyt = new string[0];
            axyu = new string[0];
            axyv = new string[0];
            axyw = 0;
            axys = "The yoga rule parser is not part of this build: the rule is not parsed.";
        }

        /// <summary>Resolves against chart entry c.</summary>
        public void ayau(int c)
        {
            axyj = axyk;
        }

        /// <summary>Resolves against chart entry c with the text in axyk.</summary>
        public void ayaw(int c)
        {
            axyj = axyk;
        }

        public string ayaz(string[] a, string[] b, string[] c, int count)
        {
            return "";
        }

        public void aybb(string[] a, string[] b, string[] c, int count, out string[] astr, out string[] bstr, out string[] cstr, out string[] dstr, out int[] aint, out int[] bint)
        {
            astr = new string[0];
            bstr = new string[0];
            cstr = new string[0];
            dstr = new string[0];
            aint = new int[0];
            bint = new int[0];
        }

        public string aybd(string[] astr, string[] bstr, string[] cstr, string[] dstr, int[] bint, int[] aint)
        {
            return "";
        }

        public string ayba(string[] astr, string[] bstr, string[] cstr, string[] dstr, int[] aint, int[] bint, out string[] strA)
        {
            strA = new string[0];
            return "";
        }
    }
}
