using System;
using System.Windows.Media;
using DallaRa;

namespace DrariVo
{
    /// <summary>
    /// The program's shared state: the install folder, the language and font scheme chosen by the
    /// last screen, the colours and fonts built from them, and the licence fields that the
    /// activation screen fills. Written from its callers.
    /// </summary>
    internal static class ag
    {
        // Folders: abv is the install folder, abd the data folder.
        internal static string abv = "";
        internal static string abd = "";
        // Language name ("English", "Hindi", "Gujarati") and the font scheme read for it.
        internal static string abm = "English";
        internal static string abp = "";
        // Colour scheme name and the colours and fonts built from it.
        internal static string abq = "";
        internal static l abr;
        // English names of the twelve signs, in order.
        internal static readonly string[] arrStatusEng = { "Aries", "Taurus", "Gemini", "Cancer", "Leo", "Virgo", "Libra", "Scorpio", "Sagittarius", "Capricorn", "Aquarius", "Pisces" };
        // Separator of the items of one resource text.
        internal const char aeh = '~';
        // Background of the screens.
        internal static Brush aei = Brushes.White;

        // The view that FrmApps reopens: 1 daily, 2 love calculator, 3 biorhythm, 4 weekly, 5 monthly, 6 yearly.
        internal static int Page_Name;

        // Licence and registration fields (set by the activation screen).
        internal static int[] aab = new int[4];
        internal static string aac, aaj, aal, aam, abx, aaq, aar, aan, aas, aat, aaw;
        internal static long aad;
        internal static int aae, aaf, aah, aai, aau, aav;
        internal static bool abz, aca;
        internal static string ace = "", acf = "", acg = "", ade = "", adf = "", acs = "", acz = "", aer = "", aes = "", aet = "";
        // Date of the installed release, read by the version check.
        internal static string abo = DateTime.Today.ToString("dd-MMM-yyyy");

        /// <summary>First column of the first row that sql returns from LeoMaster, or "".</summary>
        internal static string afg(string sql)
        {
            try
            {
                return Convert.ToString(DBModule.GetExecuteScalar(sql, "LeoMaster"));
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>Fills the font fields of abr from the scheme abp (sizes by language).</summary>
        internal static void afd()
        {
            FontFamily family = new FontFamily(abp.Length > 0 ? abp : (abm == "English" ? "LeopalmEng01" : "LeoPalmHindi01K010"));
            double size = abm == "English" ? 12 : 18;
            abr.it = abr.iw = abr.iz = abr.jc = abr.jf = abr.ji = abr.jl = abr.jo = abr.jr = abr.ju = abr.jx = abr.ka = abr.kd = abr.kg = abr.kj = abr.km = abr.kp = abr.ks = abr.kv = abr.ky = abr.lb = abr.le = abr.lh = family;
            abr.iu = abr.ix = abr.ja = abr.jd = abr.jg = abr.jj = abr.jm = abr.jp = abr.js = abr.jv = abr.jy = abr.kb = abr.ke = abr.kh = abr.kk = abr.kn = abr.kq = abr.kt = abr.kw = abr.kz = abr.lc = abr.lf = abr.li = size;
        }

        /// <summary>Sets the colours of abr from the scheme abq, keeping its fonts; returns abr.</summary>
        internal static l afe()
        {
            l colours = afb(abq);
            abr.gs = colours.gs; abr.gt = colours.gt; abr.he = colours.he; abr.hf = colours.hf;
            return abr;
        }

        /// <summary>
        /// The colour set of a scheme: gs/gt label background and text, he/hf prediction text. The
        /// schemes' colour tables are not in the sources, so every scheme has the plain set.
        /// </summary>
        internal static l afb(string scheme)
        {
            l set = abr;
            set.gs = Colors.White;
            set.gt = Colors.Black;
            set.he = Colors.White;
            set.hf = Colors.Black;
            return set;
        }

        /// <summary>Language of code dtf: its resource manager, font family and font size.</summary>
        internal static void aez(ref byte dtf, ref System.Resources.ResourceManager resourceManager, ref FontFamily fontFamily, ref int fontSetting)
        {
            if (dtf >= 1 && dtf <= 9)
            {
                abm = "Hindi";
                fontFamily = new FontFamily("LeoPalmHindi01K010");
                fontSetting = 18;
                dtf = 1;
            }
            else
            {
                abm = "English";
                fontFamily = new FontFamily("LeopalmEng01");
                fontSetting = 12;
                dtf = 0;
            }
            resourceManager = Globals.GetResourceManager(abm);
        }

        /// <summary>Writes the registration record of an activation (the licence store: LicenceCodec.cs).</summary>
        internal static void afr(string record)
        {
            LResult.WriteLicenseInfo(record);
        }

        /// <summary>Opens an XPS document in the viewer.</summary>
        internal static void afj(string fileName, bool show, bool pdf)
        {
            new XPSDoc(fileName, show, pdf);
        }
    }
}
