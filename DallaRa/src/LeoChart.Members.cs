namespace DallaRa
{
    /// <summary>
    /// The chart numbers of LeoChart.ShowChart, as the chart screens number their modes: the
    /// divisional charts Dn are n, BHAVALIT (the rasi chart) 0, the Lal Kitab charts 31 to 34,
    /// 56 and 61 to 64 the cusp and bhava charts, 70 to 78 the ashtakavarga charts (SAV the
    /// sarva, then sun, moon, mars, mercury, jupiter, venus, saturn and the ascendant), 81 the
    /// arudha padas and 82 the upagrahas.
    /// </summary>
    internal enum ChartTypeN : byte
    {
        BHAVALIT = 0, D2 = 2, D3 = 3, D4 = 4, D5 = 5, D6 = 6, D7 = 7, D8 = 8, D9 = 9, D10 = 10, D11 = 11, D12 = 12,
        D16 = 16, D20 = 20, D24 = 24, D27 = 27, D30 = 30, D31 = 31, D32 = 32, D33 = 33, D34 = 34, D40 = 40, D45 = 45,
        D56 = 56, D60 = 60, D61 = 61, D62 = 62, D63 = 63, D64 = 64,
        D70 = 70, SAV = 70, AS = 71, CL = 72, KJ = 73, MR = 74, PTR = 75, PUTR = 76, PAP = 77, PO = 78, D78 = 78,
        D81 = 81, D82 = 82
    }

    /// <summary>The package types that GlobalFunction.gPackageType holds, as the programs' menus number them.</summary>
    internal enum PackageType : byte
    {
        Astrology = 1, Matching = 2, Varshphal = 3, Horary = 4, LalKitab = 5, KP = 6, Numerology = 7, Panchang = 8, Muhurta = 9, Mundane = 13
    }
}
