namespace DrariVo
{
    /// <summary>The questions of the Garbhini prashna screen, as the Tags of its buttons (0 to 8).</summary>
    public enum EnumHorary : byte
    {
        TatvaGarbhini,
        BalhaGarbhini,
        CasteGarbhini,
        LabhaGarbiniPrashna,
        BirthSonGarbiniPrashna,
        BirthDaughterGarbiniPrashna,
        GrahaGarbiniPrashna,
        MithunGarbiniPrashna,
        MunthaGarbiniPrashna
    }
}
