using System;
using System.Windows.Media;
using DallaRa;

namespace DrariVo
{
    /// <summary>
    /// The program's shared state: the install folder, the language and font scheme chosen by the
    /// last screen, the colours and fonts built from them, and the licence fields that the
    /// activation screen fills.
    /// </summary>
    internal static class SharedState
    {
        // Folders: MainPath is the install folder, DocPath the data folder.
        internal static string MainPath = "";
        internal static string DocPath = "";
        // Language name ("English", "Hindi", "Gujarati") and the font scheme read for it.
        internal static string LanguageName = "English";
        internal static string FontScheme = "";
        // Colour scheme name and the colours and fonts built from it.
        internal static string ColourScheme = "";
        internal static ScreenTheme Theme;
        // English names of the twelve signs, in order.
        internal static readonly string[] SignNamesEnglish = { "Aries", "Taurus", "Gemini", "Cancer", "Leo", "Virgo", "Libra", "Scorpio", "Sagittarius", "Capricorn", "Aquarius", "Pisces" };
        // Separator of the items of one resource text.
        internal const char ItemSeparator = '~';
        // Background of the screens.
        internal static Brush ScreenBackground = Brushes.White;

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
        internal static string GetScalarValue(string sql)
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

        /// <summary>Fills the font fields of Theme from the scheme FontScheme (sizes by language).</summary>
        internal static void LoadFonts()
        {
            FontFamily family = new FontFamily(FontScheme.Length > 0 ? FontScheme : (LanguageName == "English" ? "LeopalmEng01" : "LeoPalmHindi01K010"));
            double size = LanguageName == "English" ? 12 : 18;
            Theme.it = Theme.iw = Theme.LabelFont = Theme.jc = Theme.jf = Theme.ji = Theme.jl = Theme.jo = Theme.jr = Theme.ju = Theme.PredictionFont1 = Theme.ka = Theme.kd = Theme.kg = Theme.ButtonFont = Theme.PredictionFont2 = Theme.kp = Theme.ks = Theme.kv = Theme.ky = Theme.lb = Theme.le = Theme.lh = family;
            Theme.iu = Theme.ix = Theme.LabelFontSize = Theme.jd = Theme.jg = Theme.jj = Theme.jm = Theme.jp = Theme.js = Theme.jv = Theme.jy = Theme.kb = Theme.ke = Theme.kh = Theme.ButtonFontSize = Theme.kn = Theme.kq = Theme.kt = Theme.kw = Theme.kz = Theme.lc = Theme.lf = Theme.li = size;
        }

        /// <summary>Sets the colours of Theme from the scheme ColourScheme, keeping its fonts; returns Theme.</summary>
        internal static ScreenTheme LoadColours()
        {
            ScreenTheme colours = GetColourSet(ColourScheme);
            Theme.LabelBackground = colours.LabelBackground; Theme.LabelForeground = colours.LabelForeground; Theme.TextBackground = colours.TextBackground; Theme.TextForeground = colours.TextForeground;
            return Theme;
        }

        /// <summary>
        /// The colour set of a scheme: LabelBackground/LabelForeground label background and text, TextBackground/TextForeground prediction text. The
        /// schemes' colour tables are not in the sources, so every scheme has the plain set.
        /// </summary>
        internal static ScreenTheme GetColourSet(string scheme)
        {
            ScreenTheme set = Theme;
            set.LabelBackground = Colors.White;
            set.LabelForeground = Colors.Black;
            set.TextBackground = Colors.White;
            set.TextForeground = Colors.Black;
            return set;
        }

        /// <summary>Language of code languageCode: its resource manager, font family and font size.</summary>
        internal static void SetLanguage(ref byte languageCode, ref System.Resources.ResourceManager resourceManager, ref FontFamily fontFamily, ref int fontSetting)
        {
            if (languageCode >= 1 && languageCode <= 9)
            {
                LanguageName = "Hindi";
                fontFamily = new FontFamily("LeoPalmHindi01K010");
                fontSetting = 18;
                languageCode = 1;
            }
            else
            {
                LanguageName = "English";
                fontFamily = new FontFamily("LeopalmEng01");
                fontSetting = 12;
                languageCode = 0;
            }
            resourceManager = Globals.GetResourceManager(LanguageName);
        }

        /// <summary>Writes the registration record of an activation (the licence store: LicenceCodec.cs).</summary>
        internal static void afr(string record)
        {
            LResult.WriteLicenseInfo(record);
        }

        /// <summary>Opens an XPS document in the viewer.</summary>
        internal static void OpenXps(string fileName, bool show, bool pdf)
        {
            new XPSDoc(fileName, show, pdf);
        }
    }
}
