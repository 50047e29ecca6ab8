namespace DrariVo
{
    /// <summary>The screens' language codes: 0 English, 1 Hindi, 2 Gujarati, 3 to 9 shown in Hindi (10 to 15 only by the mantra screen).</summary>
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
        Bengali = 9,
        // The mantra screen's names: Bangle is Bengali; the others are shown with the Hindi labels there.
        Bangle = Bengali,
        Urdu = 10,
        Arabic = 11,
        Oriya = 12,
        Tamil = 13,
        Telegu = 14,
        Malayalam = 15
    }
}
