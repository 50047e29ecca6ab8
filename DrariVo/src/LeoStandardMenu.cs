namespace DrariVo
{
    /// <summary>
    /// The shared state SharedState under the names that UserRegistrationImode reads: ActvationImodePaid
    /// sets the same licence fields of SharedState at the same points of the same activation job.
    /// </summary>
    internal static class LeoStandardMenu
    {
        internal static string Main_Path { get => SharedState.MainPath; set => SharedState.MainPath = value; }
        internal static string DocPath { get => SharedState.DocPath; set => SharedState.DocPath = value; }
        internal static string LanguageName { get => SharedState.LanguageName; set => SharedState.LanguageName = value; }
        internal static string SelectedPath { get => SharedState.FontScheme; set => SharedState.FontScheme = value; }
        internal static ScreenTheme Fonts => SharedState.Theme;
        internal static bool ReturnToMenu { get => SharedState.abz; set => SharedState.abz = value; }

        internal static string UserName { get => SharedState.ace; set => SharedState.ace = value; }
        internal static string UserEmail { get => SharedState.acf; set => SharedState.acf = value; }
        internal static string UserMobile { get => SharedState.acg; set => SharedState.acg = value; }
        internal static string ActivationMode { get => SharedState.acs; set => SharedState.acs = value; }
        internal static string ActivationResult { get => SharedState.aet; set => SharedState.aet = value; }
        internal static string ActivationMsg { get => SharedState.aes; set => SharedState.aes = value; }
        internal static string OneTimeSoftwareSerial { get => SharedState.aer; set => SharedState.aer = value; }

        internal static int[] SerialKeyPara => SharedState.aab;
        internal static int Key1 { get => SharedState.aae; set => SharedState.aae = value; }
        internal static int Key2 { get => SharedState.aaf; set => SharedState.aaf = value; }
        internal static string CHKey { get => SharedState.aac; set => SharedState.aac = value; }
        internal static int Key1Show { get => SharedState.aah; set => SharedState.aah = value; }
        internal static int Key2Show { get => SharedState.aai; set => SharedState.aai = value; }
        internal static string Key3Show { get => SharedState.aaj; set => SharedState.aaj = value; }
        internal static string SPKey { get => SharedState.aam; set => SharedState.aam = value; }
        internal static long ProtectCode { get => SharedState.aad; set => SharedState.aad = value; }
        internal static string DecyptKey { get => SharedState.abx; set => SharedState.abx = value; }
        internal static string LastDate { get => SharedState.aaw; set => SharedState.aaw = value; }
        internal static string Hn { get => SharedState.aal; set => SharedState.aal = value; }
        internal static string EndDate { get => SharedState.aas; set => SharedState.aas = value; }
        internal static string LatDate { get => SharedState.aat; set => SharedState.aat = value; }
        internal static int RecCnt { get => SharedState.aau; set => SharedState.aau = value; }
        internal static int IdNo { get => SharedState.aav; set => SharedState.aav = value; }
        internal static string CalcPara { get => SharedState.aaq; set => SharedState.aaq = value; }
        internal static string PredPara { get => SharedState.aar; set => SharedState.aar = value; }
        internal static string LanguageCode { get => SharedState.aan; set => SharedState.aan = value; }
        /// <summary>Key id of a decoded licence (none can be decoded: see LicenceCodec.cs).</summary>
        internal static long PublicKeyId;

        internal static string GetScalarValue(string sql) => SharedState.GetScalarValue(sql);
        internal static void CloseReader() => SharedState.LoadFonts();
        internal static void CloseConnection() => SharedState.LoadColours();
        internal static bool IsInternetAvailable() => Functions.NetConnection();
        internal static void SendRegistrationData(string record) => SharedState.afr(record);
    }
}
