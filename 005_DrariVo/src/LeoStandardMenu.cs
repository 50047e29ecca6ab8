namespace DrariVo
{
    /// <summary>
    /// The shared state ag under the names that UserRegistrationImode reads: ActvationImodePaid
    /// sets the same licence fields of ag at the same points of the same activation job.
    /// </summary>
    internal static class LeoStandardMenu
    {
        internal static string Main_Path { get => ag.abv; set => ag.abv = value; }
        internal static string DocPath { get => ag.abd; set => ag.abd = value; }
        internal static string LanguageName { get => ag.abm; set => ag.abm = value; }
        internal static string SelectedPath { get => ag.abp; set => ag.abp = value; }
        internal static l Fonts => ag.abr;
        internal static bool ReturnToMenu { get => ag.abz; set => ag.abz = value; }

        internal static string UserName { get => ag.ace; set => ag.ace = value; }
        internal static string UserEmail { get => ag.acf; set => ag.acf = value; }
        internal static string UserMobile { get => ag.acg; set => ag.acg = value; }
        internal static string ActivationMode { get => ag.acs; set => ag.acs = value; }
        internal static string ActivationResult { get => ag.aet; set => ag.aet = value; }
        internal static string ActivationMsg { get => ag.aes; set => ag.aes = value; }
        internal static string OneTimeSoftwareSerial { get => ag.aer; set => ag.aer = value; }

        internal static int[] SerialKeyPara => ag.aab;
        internal static int Key1 { get => ag.aae; set => ag.aae = value; }
        internal static int Key2 { get => ag.aaf; set => ag.aaf = value; }
        internal static string CHKey { get => ag.aac; set => ag.aac = value; }
        internal static int Key1Show { get => ag.aah; set => ag.aah = value; }
        internal static int Key2Show { get => ag.aai; set => ag.aai = value; }
        internal static string Key3Show { get => ag.aaj; set => ag.aaj = value; }
        internal static string SPKey { get => ag.aam; set => ag.aam = value; }
        internal static long ProtectCode { get => ag.aad; set => ag.aad = value; }
        internal static string DecyptKey { get => ag.abx; set => ag.abx = value; }
        internal static string LastDate { get => ag.aaw; set => ag.aaw = value; }
        internal static string Hn { get => ag.aal; set => ag.aal = value; }
        internal static string EndDate { get => ag.aas; set => ag.aas = value; }
        internal static string LatDate { get => ag.aat; set => ag.aat = value; }
        internal static int RecCnt { get => ag.aau; set => ag.aau = value; }
        internal static int IdNo { get => ag.aav; set => ag.aav = value; }
        internal static string CalcPara { get => ag.aaq; set => ag.aaq = value; }
        internal static string PredPara { get => ag.aar; set => ag.aar = value; }
        internal static string LanguageCode { get => ag.aan; set => ag.aan = value; }
        /// <summary>Key id of a decoded licence (none can be decoded: see LicenceCodec.cs).</summary>
        internal static long PublicKeyId;

        internal static string GetScalarValue(string sql) => ag.afg(sql);
        internal static void CloseReader() => ag.afd();
        internal static void CloseConnection() => ag.afe();
        internal static bool IsInternetAvailable() => Functions.NetConnection();
        internal static void SendRegistrationData(string record) => ag.afr(record);
    }
}
