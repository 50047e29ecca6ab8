namespace DrariVo
{
    /// <summary>The screens' language codes: 0 English, 1 Hindi, 2 Gujarati, 3 to 9 shown in Hindi.</summary>
    public enum EnumLanguage : byte
    {
        English = 0,
        Hindi = 1,
        Gujarati = 2,
        Marathi = 3,
        Sanskrit = 4,
        Konkani = 5,
        Punjabi = 6,
        Bhojpuri = 7,
        Panjabi = 8,
        Bengali = 9
    }
}
