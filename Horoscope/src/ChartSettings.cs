/*
 * Holds chart and report settings as public fields, plus string lookup tables of rule and label
 * tokens. Only InitializeLookups assigns anything here. Every other field keeps its default (null,
 * zero or false) until code outside the class sets it, and the six lookup arrays stay null until
 * that method runs.
 */
using System;
using System.Windows.Media;

public sealed class ChartSettings {

    public string ProgramTitle, ReportTitle, OutputFolder, LanguageCode, FontName;
    public string DateFormat, TimeFormat, NameLabel, PlaceLabel, ZoneName;
    public string Ayanamsa;
    public string[] ExcludedPlanets;
    public string[] ExcludedHouses;
    public int Precision;
    public string ChartStyle;

    public System.Data.DataTable PlanetTable;
    public System.Data.DataTable HouseTable;
    public System.Data.DataTable DashaTable;
    public System.Data.DataTable YogaTable;

    /// <summary>
    /// These are untyped ArrayList collections, so elements come back as object and need a cast
    /// when read.
    /// </summary>
    public System.Collections.ArrayList PlanetRows, HouseRows, DashaRows, YogaRows, AspectRows;

    public bool ShowDegrees, ShowNakshatras;

    /// <summary>
    /// Each InitializeLookups call replaces these arrays rather than appending to them, so a
    /// reference held to an older array keeps the old contents.
    /// </summary>
    public string[] AspectLabels, StrengthCodes, StrengthNames, ArithmeticOperators, ChartLabels, ComparisonOperators;
    public System.Windows.Media.Color[] SignColors;
    public byte ChartScale;


    public bool ShowAspects, ShowCombustion, ShowRetrograde, ShowHouses, ShowDashas;
    /// <summary>
    /// These byte-typed sizes and codes hold only 0 to 255, and a larger int needs a cast that
    /// wraps.
    /// </summary>
    public byte LineWeight, TextSize, MarginSize, SymbolSize;
    public string ThemeName;
    public int ImageWidth, ImageHeight;

    public byte ExportFormat;

    public int[] ColumnWidths;


    public System.Collections.ArrayList CustomRules;

    public DataBuffers[] ChartPoints;

    /// <summary>
    /// Builds fresh arrays for every table on each call, so calling it twice only allocates again.
    /// It touches no other field.
    /// </summary>
    public void InitializeLookups() {
        AspectLabels = new string[] { "Aspect", "AspectedBy", "IN", "NOTIN", "IS", "ISNOT", "ARE", "ARENOT", "OF", "NOTOF", "Contain", "With", "NotWith",
            "OnlyWith", "Transit", "Associate" };
        // Alternate spellings are separate entries, such as ">=" and "=>" or "=" and "==". Several
        // longer operators begin with a shorter one: "<=>" starts with both "<" and "<=".
        ComparisonOperators = new string[] { "<", ">", "=", "==", ">=", "<=", "<>", "><", "=>", "=<", "<=>" };
        // D-prefixed codes come first, the same numbers repeat under an LD prefix, and single-word
        // codes follow.
        StrengthCodes = new string[] { "D01", "D02", "D03", "D04", "D05", "D06", "D07", "D08", "D09", "D10", "D11", "D12", "D16", "D20", "D24", "D27", "D30",
            "D40", "D45", "D60", "LD01", "LD02", "LD03", "LD04", "LD05", "LD06", "LD07", "LD08", "LD09", "LD10", "LD11", "LD12", "LD16", "LD20", "LD24",
            "LD27", "LD30", "LD40", "LD45", "LD60", "Sign", "Deg", "Pln", "PH", "Hse", "HP", "PA", "PASP", "LORD", "LH", "LN", "LordNx", "HseOwn",
            "HKendra", "HTrikona", "PStrongest", "PStrong", "PWeak", "PWeakest", "HStrongest", "HStrong", "HWeak", "HWeakest"};
        // Entries run in blocks: twelve P-numbered, twelve planet abbreviations, twelve
        // S-numbered, twelve sign abbreviations, twelve H-numbered, twenty-seven Nx-numbered, then
        // twenty-seven three-letter abbreviations, followed by attribute words.
        StrengthNames = new string[] { "P01", "P02", "P03", "P04", "P05", "P06", "P07", "P08", "P09", "P10", "P11", "P12", "Sun", "Mon", "Mar", "Mer", "Jup",
            "Ven", "Sat", "Rah", "Ket", "Ura", "Nep", "Plu", "S01", "S02", "S03", "S04", "S05", "S06", "S07", "S08", "S09", "S10", "S11", "S12", "Ari",
            "Tau", "Gem", "Can", "Leo", "Vir", "Lib", "Sco", "Sag", "Cap", "Aqu", "Pis", "H01", "H02", "H03", "H04", "H05", "H06", "H07", "H08", "H09",
            "H10", "H11", "H12", "Nx01", "Nx02", "Nx03", "Nx04", "Nx05", "Nx06", "Nx07", "Nx08", "Nx09", "Nx10", "Nx11", "Nx12", "Nx13", "Nx14",
            "Nx15", "Nx16", "Nx17", "Nx18", "Nx19", "Nx20", "Nx21", "Nx22", "Nx23", "Nx24", "Nx25", "Nx26", "Nx27", "Asw", "Bha", "Kri", "Roh",
            "Mrg", "Ard", "Pun", "Pus", "Asl", "Mag",       "PPh", "UPh", "Has", "Chi", "Swa", "Vis", "Anu", "Jye", "Mol", "Psh", "Ush", "Shr", "Dha",
            "Sha", "PBh", "UBh", "Rev", "Age", "Sex", "Male", "Female", "Direct", "Retro", "Combust", "NotCombust", "Strong", "Weak", "Strongest",
            "Weakest", "StrongHouse", "WeakHouse", "StrongestHouse", "WeakestHouse", "Own", "Mool", "Exalt", "Varg", "Debil"};
        ArithmeticOperators = new string[] {"+", "-", "*", "/"};
        // Most blocks run 01 to 12 under prefixes such as LH, PH or LNP, while LN runs 01 to 27.
        // HP and the H-planet block have nine entries, and HOP and HO have seven. "Char" appears
        // twice, so a first-match search always finds the earlier position.
        ChartLabels = new string[] {"LH01", "LH02", "LH03", "LH04", "LH05", "LH06", "LH07", "LH08", "LH09", "LH10", "LH11", "LH12", "LN01", "LN02",
            "LN03", "LN04", "LN05", "LN06", "LN07", "LN08", "LN09", "LN10", "LN11", "LN12", "LN13", "LN14", "LN15", "LN16", "LN17", "LN18",
            "LN19", "LN20", "LN21", "LN22", "LN23", "LN24", "LN25", "LN26", "LN27",
            "PH01", "PH02", "PH03", "PH04", "PH05", "PH06", "PH07", "PH08", "PH09", "PH10", "PH11", "PH12",
            "PS01", "PS02", "PS03", "PS04", "PS05", "PS06", "PS07", "PS08", "PS09", "PS10", "PS11", "PS12",
            "PAH01", "PAH02", "PAH03", "PAH04", "PAH05", "PAH06", "PAH07", "PAH08", "PAH09", "PAH10", "PAH11", "PAH12",
            "PAP01", "PAP02", "PAP03", "PAP04", "PAP05", "PAP06", "PAP07", "PAP08", "PAP09", "PAP10", "PAP11", "PAP12",
            "PAS01", "PAS02", "PAS03", "PAS04", "PAS05", "PAS06", "PAS07", "PAS08", "PAS09", "PAS10", "PAS11", "PAS12",
            "PASun", "PAMon", "PAMar", "PAMer", "PAJup", "PAVen", "PASat", "PARah", "PAKet", "PAUra", "PANep", "PAPlu",
            "LNP01", "LNP02", "LNP03", "LNP04", "LNP05", "LNP06", "LNP07", "LNP08", "LNP09", "LNP10", "LNP11", "LNP12",
            "LNH01", "LNH02", "LNH03", "LNH04", "LNH05", "LNH06", "LNH07", "LNH08", "LNH09", "LNH10", "LNH11", "LNH12",
            "LNSun", "LNMon", "LNMar", "LNMer", "LNJup", "LNVen", "LNSat", "LNRah", "LNKet", "LNUra", "LNNep", "LNPlu",
            "HP01", "HP02", "HP03", "HP04", "HP05", "HP06", "HP07", "HP08", "HP09",
            "HSun", "HMon", "HMar", "HMer", "HJup", "HVen", "HSat", "HRah", "HKet",
            "HOP01", "HOP02", "HOP03", "HOP04", "HOP05", "HOP06", "HOP07",
            "HOSun", "HOMon", "HOMar", "HOMer", "HOJup", "HOVen", "HOSat",
            "Vim", "Shodas", "Dwadas", "Ashto", "Panch", "Shata", "Tribh", "Yogi", "Char", "Kaal",
            "DashaLord", "MDLord", "ADLord", "PDLord", "MDADLord", "ADPDLord",
            "Dasha", "MD", "AD", "PD", "MDAD", "ADPD",
            "Kendra", "PureKendra", "Trikona", "PureTrikona", "Panphar", "Apoklim", "Upchay", "Trik", "Marak", "Badhak",
            "Movable", "Fixed", "Mixed", "Dwi", "SMale", "SFemale", "Firey", "Earthy", "Airy", "Watery",
            "Char", "Sthir", "Malefic", "AllMalefic", "Benefic", "AllBenefic",
            "PYogaKarak", "PMarak", "PBadhak", "PMale", "PFemale", "PNeutral"
        };
    }
}
