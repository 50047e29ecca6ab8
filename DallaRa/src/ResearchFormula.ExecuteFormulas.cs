/*
 * Scores every row of a combinations table against a chart and maps the combined total to a score
 * band. For each row it turns the supplied degree strings into sign and ninth-of-sign positions,
 * stores them in GlobalFunction.ActiveSet, redraws the chart with LeoChart.ShowChart, and derives
 * a table key, mamet, from the row's Calc mode. The row's MaShD string is split into '#'-separated
 * items, each a name and a comma list of 0/1 flags, and enabled items add products read from the
 * tables in dt. The row's Dasa value picks the item family that applies: ExecuteM, ViMaDaSa or
 * TraPla. The running total becomes MatchedPct and, through the first row's limits, ScoreID.
 */
using System;
using System.Linq;
using System.Data.SQLite;
using System.Data;

namespace DallaRa
{
    public partial class ResearchFormula
    {
        #region ExecuteFormulas

        /// <summary>
        /// strDegrsn and strNutDeg are '|'-joined degree lists handed to GetPlanetDegrees for every
        /// row. days goes unchanged to the dasa calculation. BirthDateTime, when not empty, is the
        /// date string parsed by StrToDtType for dasa and transit rows; otherwise the current date
        /// is used. pyear is the first index of every table read, but an ExecuteM row sets it to 0
        /// and that value stays for all later rows and items. dt is passed by ref but is only read
        /// here.
        /// </summary>
        internal void ExecuteFormulas(string strDegrsn, string strNutDeg, double days, DataTable combinations, string BirthDateTime, int pyear, out float MatchedPct, out int ScoreID, ref FormulaTable dt)
        {           
            // ScoreMatches collects every product from every row and every item. It is not reset
            // between rows, so three rows that each add 2.5 end at 7.5 before banding.
            float ScoreMatches = 0;
            // Both outputs are set before the try so they are assigned on the exception path as
            // well. MatchedPct is only written again as the last step, and ScoreID is only written
            // after all parsing succeeds, so any exception leaves both at 0.
            MatchedPct = 0;
            ScoreID = 0;
            // Any exception in the body ends all further rows and items, and the empty catch
            // swallows it. Examples are a flag that is not a number, a missing column, a matched
            // item name with no ':', or an index past an array end.
            try
            {
                // These 13-slot arrays are indexed by planet slot 0 to 12. pls, plsp and plsm are
                // replaced for each row by the out arrays of ShowChart, and nmpls by a projection
                // of the row's degree list, so their starting contents are not read.
                byte[] pls = new byte[13];
                byte[] on = new byte[13];
                byte[] plsp = new byte[13];
                byte[] plsm = new byte[13];
                byte[] nmpls = new byte[13];
                // vp and gc are created once and reused for every row. vp goes by ref into
                // ShowChart, so anything ShowChart stores in it is seen by the next row's call.
                VarshPhal vp = new VarshPhal();
                LeoChart gc = new LeoChart();
                // The position of each name in this array becomes Match, the fourth dt index, and
                // also sets the code passed to GetChartType. Reordering the array changes both.
                string[] algorithm = { "Icalc", "Bcalc", "Pcalc", "Mcalc", "Calc5", "Calc6" };
                double[] deg = new double[4];
                Astronomy ays = new Astronomy();
                // _Sex receives the array produced by GetDasaDetailsForResearch. Only its entries
                // 1 to 3 are read, so it must hold at least four.
                byte[] _Sex = new byte[5];
                float subttl = 0;
                // Match, dasanumber, dm and algroithmnumber are declared outside the row loop. A
                // row whose algorithm name matches nothing keeps the previous row's Match and
                // chart type. A DaLvn item with no flag on keeps the previous dasanumber.
                byte Match=0;
                byte dasanumber = 0;
                byte dm = 0;
                byte algroithmnumber = 0;
                int lagndeg = 0;
                double exactlagndeg = 0;
                // return5 holds the per-planet flags of the last DaDe item seen, across items and
                // rows. PlPDa and AsPlHsPlIDa read return5[k] for k up to 9. A DaDe item with at
                // least ten entries must therefore come earlier in the same row or in an earlier
                // row; otherwise the null access ends the method through the catch.
                string[] return5 = null;
                // ssss5 is indexed by a ninth-of-sign value reduced modulo 9. The value it gives
                // is used as a planet slot for GetHousePosition and Lord_of_House, and as a cell
                // index. For example, nmpls 4 reads ssss5[4], which is 3.
                int[] ssss5 = { 9, 6, 1, 2, 3, 8, 5, 7, 4 };
                // planetaspects is indexed by the dasa lord minus 1, so lords 1 to 9 are expected.
                // Each entry is a comma list of offsets. The last two entries are empty and
                // produce one empty piece that the aspect loops skip.
                string[] planetaspects = new string[9]{ "7","7","4,7,8","7","5,7,9","7","3,7,10","",""};
                // These three starting values are replaced in every row before any table is read.
                // The astrologer index takes the row index, and the other two take the Bride and
                // Sex columns.
                int Active_Research_Astrologer = 1;
                int Proposed_Research_Away_Family_Blood = 1;                
                int Active_Research_Type = 2;

                // Each row is scored on a freshly computed chart, but its products land in the
                // shared ScoreMatches total. With no rows, the loop does nothing and the banding
                // step throws on Rows[0].
                for (int twin = 0; twin < combinations.Rows.Count; twin++)
                {
                    // lagndeg is read per row and handed to GetPlanetDegrees as a byte, both for
                    // the natal degrees and for the transit degrees of TraPla rows.
                    lagndeg = Convert.ToInt32(combinations.Rows[twin]["lagndeg"]);
                    // The row index is the first dt index, so row order in combinations has to
                    // line up with the entries of dt._ResearchTypeVariables.
                    Active_Research_Astrologer = twin;
                    for (int i = 0; i < algorithm.Length; i++)
                    {
                        // The match is by the algorithm name's position in the list. Index 5
                        // ("Calc6") is passed to GetChartType as 12, while the others pass
                        // their own index. Match keeps the list index and is used later as a table
                        // key. A name that is not in the list leaves both values as they were from
                        // the previous row, or 0 on the first row.
                        if (combinations.Rows[twin]["algorithm"].ToString() == algorithm[i])
                        {
                            int j = i;
                            if (i == 5) { j = 12; }
                            algroithmnumber = GetChartType(j);
                            Match = Convert.ToByte(i);
                            break;
                        }
                    }
                    // The Bride column is used as a planet slot. It indexes pls, nmpls and nl when
                    // deriving mamet, is skipped by RaPlDi and RaPlNa, and is the second dt index,
                    // so it has to stay within 0 to 12.
                    Proposed_Research_Away_Family_Blood = Convert.ToInt32(combinations.Rows[twin]["Bride"]);
                    // This value is overwritten by the Sex-column rule further down before any
                    // table is read.
                    Active_Research_Type = Convert.ToInt32(combinations.Rows[twin]["Sex"]);
                    double[] nl = null;
                    // nl is the degree list that every later natal projection works from. Its slot
                    // 2 is also the degree handed to the dasa step.
                    nl = GetPlanetDegrees((byte)lagndeg, strDegrsn, strNutDeg);
                    // GlobalFunction.ActiveSet is shared state. Each row overwrites its
                    // PlanetDegree, Rasi and Nakshatra arrays, so code reading them after this
                    // method sees the last row's values. Rasi is floor(degree / 30); for example,
                    // 75.2 gives sign index 2.
                    GlobalFunction.ActiveSet.PlanetDegree = nl.Select(c => c).ToArray();
                    GlobalFunction.ActiveSet.Rasi = nl.Select(c => (byte)Math.Floor((c / 30))).ToArray();
                    GlobalFunction.ActiveSet.Nakshatra = nl.Select(c => ModulusV4(c)).ToArray();
                    // 3.3333 degrees is one ninth of a 30 degree sign, so floor(c/3.3333) counts
                    // ninths of the zodiac and Modulo(...,9) reduces that count modulo 9. For
                    // example, 75.2 gives 22, and 22 mod 9 gives 4.
                    nmpls = nl.Select(c => (byte)Astronomy.Modulo((Math.Floor(c / 3.3333)), 9) ).ToArray();

                    pls = GlobalFunction.ActiveSet.Rasi.Select(c => c).ToArray();                                        
                    exactlagndeg = nl[2];
                    // dt1 and tm1 get a current-date default here. The dasa and transit branches
                    // build both again before calling Days.
                    string datetime = DateTime.Now.ToString("dd/MM/yyyy hh:mm tt");
                    DtType dt1 = new DtType();
                    dt1.StrToDtType(datetime);
                    TmType tm1 = new TmType();
                    tm1.StrToTmType("06:00 AM");
                    double days1 = 0;
                    byte[] dasaLords = new byte[3];
                    int[] dsac = new int[10];
                    int[][] dsal = Enumerable.Range(0, 10).Select(test => new int[10]).ToArray();
                    int[][][] dsap = Enumerable.Range(0, 10).Select(test => Enumerable.Range(0, 10).Select(test2 => new int[10]).ToArray()).ToArray();
                    #region Vimsottari
                    // ViMaDaSa rows work out the running dasa lords once per row here. The
                    // ViMaDaSa items further down only read dasaLords and never recompute them.
                    if (combinations.Rows[twin]["Dasa"].ToString() == "ViMaDaSa")
                    {
                        // A non-empty BirthDateTime is the reference date, and an empty one falls
                        // back to the current date. In both cases the time of day passed to Days
                        // is fixed at 06:00 AM.
                        if (BirthDateTime != string.Empty)
                        {
                            dt1 = new DtType();
                            dt1.StrToDtType(BirthDateTime);
                            tm1 = new TmType();
                            tm1.StrToTmType("06:00 AM");
                        }
                        else
                        {
                            dt1 = new DtType();
                            datetime = DateTime.Now.ToString("dd/MM/yyyy hh:mm tt");
                            dt1.StrToDtType(datetime);
                            tm1 = new TmType();
                            tm1.StrToTmType("06:00 AM");
                        }                        
                        days1 = ays.Days(dt1, tm1);
                        // Mode 4, the slot 2 degree, the caller's days and the reference day count
                        // go in. The three lords read back from _Sex are later selected by
                        // dasanumber 0, 1 or 2.
                        new DashasResearch().GetDasaDetailsForResearch(4, exactlagndeg, days, days1, out _Sex);
                        // Entries 1, 2 and 3 of _Sex become dasaLords 0, 1 and 2. These are the
                        // values that the PlPDa and AsPlHsPlIDa items use as planet slots and cell
                        // indexes.
                        dasaLords[0] = _Sex[1];
                        dasaLords[1] = _Sex[2];
                        dasaLords[2] = _Sex[3];
                        int[][] a = dsal; dsal = a.Select(test => test).ToArray();
                        int[][][] a1 = dsap; dsap = a1.Select(test => test).ToArray();
                        // dsal and dsap are allocated in full when declared, so these counts
                        // index them directly.
                        dsac[_Sex[1]]++;
                        dsal[_Sex[1]][_Sex[2]]++;
                        dsap[_Sex[1]][_Sex[2]][_Sex[3]]++;
                    }                    
                    #endregion

                    #region karaka
                    // These transit arrays stay all zero unless the row's Dasa is TraPla, and only
                    // the TraPla items read them.
                    double[] pgs = new double[13];
                    byte[] plsbr = new byte[13];
                    byte[] plsbs = new byte[13];
                    byte[] plsbt = new byte[13];
                    byte[] plsbu = new byte[13];
                    // TraPla rows compute transit positions for the reference date with the same
                    // lagndeg as the chart. Both degree strings are built in the format
                    // GetPlanetDegrees expects.
                    if (combinations.Rows[twin]["Dasa"].ToString() == "TraPla")
                    {
                        if (BirthDateTime != string.Empty)
                        {
                            dt1 = new DtType();
                            dt1.StrToDtType(BirthDateTime);
                            tm1 = new TmType();
                            tm1.StrToTmType("06:00 AM");
                            deg = new double[4];
                            days1 = ays.Days(dt1, tm1);
                            // Modes 3 and 2 give the two "|" joined degree strings in the same
                            // form as strDegrsn and strNutDeg, so that GetPlanetDegrees can
                            // read transit positions the same way as birth positions.
                            deg = ays.CalcPlnDegreeSayan(days1, 3);
                            string trDegrsn = string.Join<double>("|", deg);
                            deg = ays.CalcPlnDegreeSayan(days1, 2);
                            string trNutDeg = string.Join<double>("|", deg);
                            // pgs holds the transit degrees per slot. The loop below reads 13 of
                            // them, so GetPlanetDegrees must return at least 13.
                            pgs = GetPlanetDegrees((byte)lagndeg, trDegrsn, trNutDeg);
                        }
                        else
                        {
                            dt1 = new DtType();
                            datetime = DateTime.Now.ToString("dd/MM/yyyy hh:mm tt");
                            dt1.StrToDtType(datetime);
                            tm1 = new TmType();
                            tm1.StrToTmType("06:00 AM");
                            deg = new double[4];
                            days1 = ays.Days(dt1, tm1);
                            deg = ays.CalcPlnDegreeSayan(days1, 3);
                            string trDegrsn = string.Join<double>("|", deg);
                            deg = ays.CalcPlnDegreeSayan(days1, 2);
                            string trNutDeg = string.Join<double>("|", deg);
                            pgs = GetPlanetDegrees((byte)lagndeg, trDegrsn, trNutDeg);
                        }
                        // plsbr is the transit sign index, floor(deg/30). plsbs counts 40/3-degree
                        // spans, floor(deg*3/40). plsbt is nLord of that count reduced modulo 9,
                        // plus 1. For 100 degrees this gives plsbr 3, plsbs 7, r 8, and nLord(8).
                        for (int i = 0; i < 13; i++)
                        {
                            plsbr[i] = (byte)Math.Floor((double)pgs[i] / 30);
                            plsbs[i] = (byte)Math.Floor(((double)pgs[i] * 3 / 40));
                            byte r = (byte)((Math.Floor((double)pgs[i] * 3 / 40)) + 1);
                            plsbt[i] = Astronomy.nLord((int)Astronomy.Modulo((r - 1), 9) + 1);
                            // Slots 0, 10, 11 and 12 of plsbt are cleared on every pass, so after
                            // the loop only slots 1 to 9 carry an nLord value. Clearing inside the
                            // loop ends with the same result as clearing once afterwards.
                            plsbt[0] = 0;
                            plsbt[10] = 0;
                            plsbt[11] = 0;
                            plsbt[12] = 0;
                        }
                        // ret5 is the transit sign index of slot 0, the starting point for
                        // counting the twelve transit houses.
                        sbyte ret5 = Convert.ToSByte(Math.Truncate(pgs[0] / 30));
                        // plsbu[i] is RLord of the i-th sign counted from ret5, taken as 1 to 12.
                        // With ret5 3, i 1 gives Modulo(3,12)+1 = 4 and i 10 gives Modulo(12,12)+1
                        // = 1. plsbu[0] stays 0.
                        for (int i = 1; i <= 12; i++)
                        {
                            plsbu[i] = Astronomy.RLord(Convert.ToByte(Astronomy.Modulo((ret5 + i - 1), 12) + 1));
                        }
                    }
                    #endregion

                    #region drik
                    // ShowChart replaces pls with its own out array for the chart type picked by
                    // the algorithm column. Every pls read below, mamet included, uses these
                    // values and not the Rasi copy taken earlier. on keeps a separate copy for the
                    // transit comparisons.
                    gc.ShowChart(algroithmnumber, out pls, out plsp, out plsm, ref vp);
                    on = pls.Select(test => test).ToArray(); 
                    #endregion 

                    byte mamet = pls[Proposed_Research_Away_Family_Blood];
                    byte[] lag_0 = new byte[13];
                    byte[] lag_1 = new byte[13];
                    lag_0[0] = 1;
                    // lag_0[i] is planet i's sign counted from pls[0] through MOD12. lag_1[i] is
                    // RLord of the i-th sign counted from pls[0]: with pls[0] 5, i 1 gives
                    // Modulo(4,12)+1 = 5 and i 9 gives Modulo(12,12)+1 = 1. lag_0[0] is set to 1
                    // directly.
                    for (int i = 1; i <= 12; i++)
                    {
                        lag_0[i] = (byte)Astronomy.MOD12((pls[i] - pls[0]), 12);
                        lag_1[i] = Astronomy.RLord(Convert.ToByte(Astronomy.Modulo((pls[0] + i - 2), 12) + 1));
                    }
                    
                    // mamet is the third dt index. The value set just above is discarded here, so
                    // a Calc value outside 0 to 4 leaves mamet at 0.
                    mamet = 0;
                    // Calc 0 keys by the Bride planet's sign in pls, and Calc 1 by its
                    // ninth-of-sign value in nmpls.
                    if (Convert.ToInt32(combinations.Rows[twin]["Calc"]) == 0)
                    {
                        mamet = pls[Proposed_Research_Away_Family_Blood];
                    }
                    else if (Convert.ToInt32(combinations.Rows[twin]["Calc"]) == 1)
                    {
                        mamet = (byte)(nmpls[Proposed_Research_Away_Family_Blood]);
                    }
                    else if (Convert.ToInt32(combinations.Rows[twin]["Calc"]) == 2)
                    {                        
                        // Calc 2 adds nmpls to floor(sign*3/4). For example, sign 5 and nmpls 4
                        // give 4 + floor(3.75) = 7.
                        mamet = (byte)(nmpls[Proposed_Research_Away_Family_Blood] + Convert.ToInt32(Math.Floor(((double)pls[Proposed_Research_Away_Family_Blood] * 3 / 4f))));
                    }
                    else if (Convert.ToInt32(combinations.Rows[twin]["Calc"]) == 3)
                    {
                        // Calc 3 splits the sign into halves. Under 15 degrees into the sign gives
                        // sign*2-1, otherwise sign*2. Sign 4 at 10 degrees gives 7, and at 20
                        // degrees gives 8.
                        byte b = (Astronomy.Modulo(nl[Proposed_Research_Away_Family_Blood], 30) < 15) ? (byte)1 : (byte)2;                        
                        byte c = ( b == 2 )? (byte)0 : (byte)1;
                        mamet = (byte)(pls[Proposed_Research_Away_Family_Blood] * 2 - c);
                    }
                    else if (Convert.ToInt32(combinations.Rows[twin]["Calc"]) == 4)
                    {
                        // Calc 4 splits the sign into thirds and subtracts 2, 1 or 0. Sign 4 at 5
                        // degrees gives 10, at 15 degrees 11, and at 25 degrees 12.
                        byte b = (Astronomy.Modulo(nl[Proposed_Research_Away_Family_Blood], 30) < 10) ? (byte)1 : (Astronomy.Modulo(nl[Proposed_Research_Away_Family_Blood], 30) < 20) ? (byte)2 : (byte)3;
                        byte c = (b == 3) ? (byte)0 : (b == 2) ? (byte)1 : (byte)2;
                        mamet = (byte)(pls[Proposed_Research_Away_Family_Blood] * 3 - c);
                    }
                    // A Sex value of 2 is used as it stands. Any other value is replaced by
                    // GlobalFunction.ActiveSet.Sex, so for those rows the fifth dt index comes
                    // from shared state.
                    if (Convert.ToInt32(combinations.Rows[twin]["Sex"]) == 2)
                    {
                        Active_Research_Type = 2;
                    }
                    else
                    {
                        Active_Research_Type = GlobalFunction.ActiveSet.Sex;
                    }
                    // MaShD holds '#'-separated items of the form name:flags, where the flags are
                    // a comma list parsed as bytes and any non-zero value counts as on. For most
                    // items flag 0 switches the whole item on. An empty item from a trailing '#'
                    // matches no name and does nothing.
                    string expression = combinations.Rows[twin]["MaShD"].ToString();
                    string[] d00 = expression.Split('#');
                    for (int d0 = 0; d0 < d00.Length; d0++)
                    {
                        string d000 = d00[d0];
                        string[] d0000 = d000.Split(':');
                        #region ExecuteM
                        // ExecuteM rows also set pyear to 0, and pyear is not restored, so every
                        // later row and item reads index 0 too.
                        if (combinations.Rows[twin]["Dasa"].ToString() == "ExecuteM")
                        {
                            pyear = 0;
                            // RaPlDi covers planets 0 to 9 whose flag k+1 is on, except the Bride
                            // planet. Each adds the cell at the planet's sign in pls. The flag
                            // list therefore needs at least eleven entries.
                            if (d0000[0] == "RaPlDi")
                            {
                                string[] ddd = d0000[1].Split(',');
                                if (Convert.ToBoolean(Convert.ToByte(ddd[0])))
                                {
                                    for (byte k = 0; k < 10; k++)
                                    {
                                        string[] e0 = d0000[1].Split(',');
                                        if (Convert.ToBoolean(Convert.ToByte(e0[k + 1])) && Proposed_Research_Away_Family_Blood != k)
                                        {
                                            // Each term multiplies the cell picked by a position
                                            // with slot 0 of the same table row, so slot 0 acts as
                                            // that row's multiplier. A zero in slot 0 makes the
                                            // term add nothing, whatever the cell holds. The same
                                            // pattern repeats in every item below.
                                            subttl += dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._YogaVariablesForResearch.PlnInSign[pyear][k][pls[k]] * dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._YogaVariablesForResearch.PlnInSign[pyear][k][0];
                                            ScoreMatches += subttl;
                                            subttl = 0;
                                        }
                                    }
                                }
                            }
                            // PlIH works the same way by house. dm is planet k's place counted
                            // from pls[0] through Astronomy.Mod. Unlike RaPlDi, it does not skip
                            // the Bride planet.
                            if (d0000[0] == "PlIH")
                            {
                                string[] ddd = d0000[1].Split(','); 
                                if (Convert.ToBoolean(Convert.ToByte(ddd[0])))
                                {
                                    for (byte k = 0; k < 10; k++)
                                    {
                                        string[] e0 = d0000[1].Split(','); 
                                        if (Convert.ToBoolean(Convert.ToByte(e0[k + 1])))
                                        {
                                            dm = (byte)Astronomy.Mod(pls[k], pls[0], 12, true);
                                            subttl += dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._YogaVariablesForResearch.PlnInHse[pyear][k][dm] * dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._YogaVariablesForResearch.PlnInHse[pyear][k][0];
                                            ScoreMatches += subttl;
                                            subttl = 0;
                                        }
                                    }
                                }
                            }
                            // RaPlNa reads the cell at the planet's ninth-of-sign value, 0 to 8,
                            // and skips the Bride planet as RaPlDi does.
                            if (d0000[0] == "RaPlNa")
                            {
                                string[] ddd = d0000[1].Split(',');
                                if (Convert.ToBoolean(Convert.ToByte(ddd[0])))
                                {
                                    for (byte k = 0; k < 10; k++)
                                    {
                                        string[] e0 = d0000[1].Split(',');
                                        if (Convert.ToBoolean(Convert.ToByte(e0[k + 1])) && Proposed_Research_Away_Family_Blood != k)
                                        {
                                            subttl += dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._YogaVariablesForResearch.PlnInNak[pyear][k][nmpls[k]] * dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._YogaVariablesForResearch.PlnInNak[pyear][k][0];
                                            ScoreMatches += subttl;
                                            subttl = 0;
                                        }
                                    }
                                }
                            }
                            
                            // asc[k] holds the "from-to" range of d for the first planet k + 1: it
                            // is paired with the planets k + 2 up to 8, as the pair tables hold them.
                            string[] asc = new string[7] { "0-7", "0-6", "0-5", "0-4", "0-3", "0-2", "0-1" };
                            // The k loop wraps both pair items, so ToAs and ToSG are each checked
                            // seven times, once per first planet k+1. Together the ranges cover 28
                            // pairs with 1 <= first < second <= 8: k 0 pairs planet 1 with planets
                            // 2 to 8, and k 6 pairs planet 7 with planet 8.
                            for (byte k = 0; k < 7; k++)
                            {
                                if (d0000[0] == "ToAs")
                                {
                                    string[] e0 = d0000[1].Split(',');
                                    if (Convert.ToBoolean(Convert.ToByte(e0[0])))
                                    {
                                        if (Convert.ToBoolean(Convert.ToByte(e0[k + 1])))
                                        {
                                            string[] dx = asc[k].Split('-');
                                            for (int d = Convert.ToInt32(dx[0]); d < Convert.ToInt32(dx[1]); d++)
                                            {
                                                // ToAs uses the difference of the two lag_0 offsets,
                                                // which is the second planet counted from the first
                                                // in house terms. ToSG below does the same with the
                                                // pls signs.
                                                dm = (byte)Astronomy.MOD12(lag_0[d + k + 2] - lag_0[k + 1], 12);                                                    
                                                subttl += dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._YogaVariablesForResearch.PlnPlnHse[pyear][k + 1][d + k + 2][dm] * dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._YogaVariablesForResearch.PlnPlnHse[pyear][k + 1][d + k + 2][0];
                                                ScoreMatches += subttl;
                                                subttl = 0;
                                            }
                                        }
                                    }
                                }
                                if (d0000[0] == "ToSG")
                                {
                                    string[] e0 = d0000[1].Split(',');
                                    if (Convert.ToBoolean(Convert.ToByte(e0[0])))
                                    {
                                        if (Convert.ToBoolean(Convert.ToByte(e0[k + 1])))
                                        {
                                            string[] dx = asc[k].Split('-');
                                            for (int d = Convert.ToInt32(dx[0]); d < Convert.ToInt32(dx[1]); d++)
                                            {
                                                dm = (byte)Astronomy.MOD12(pls[d + k + 2] - pls[k + 1], 12);
                                                subttl += dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._YogaVariablesForResearch.PlnPlnSgn[pyear][k + 1][d + k + 2][dm] * dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._YogaVariablesForResearch.PlnPlnSgn[pyear][k + 1][d + k + 2][0];
                                                ScoreMatches += subttl;
                                                subttl = 0;
                                            }
                                        }
                                    }
                                }
                            }
                            // For each house k+1 counted from pls[0], LoHin finds its lord, the
                            // same value that lag_1[k+1] holds. dm is the sign where that lord
                            // sits. With pls[0] 5, k 0 gives sign 5 and k 8 gives Modulo(12,12)+1
                            // = 1. Only flag 0 is read.
                            if (d0000[0] == "LoHin")
                            {
                                string[] ddd = d0000[1].Split(',');
                                if (Convert.ToBoolean(Convert.ToByte(ddd[0])))
                                {
                                    for (byte k = 0; k < 12; k++)
                                    {
                                        byte lord = Astronomy.RLord((byte)((Astronomy.Modulo((pls[0] + k - 1), 12)+1)));
                                        dm = pls[lord];
                                        subttl += dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._YogaVariablesForResearch.LordOfHouseInSgn[pyear][k + 1][dm] * dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._YogaVariablesForResearch.LordOfHouseInSgn[pyear][k + 1][0];
                                        ScoreMatches += subttl;
                                        subttl = 0;
                                    }
                                }
                            }
                            // LoHiH differs from LoHin only in dm, which is the lord's lag_0
                            // offset from pls[0] instead of its sign.
                            if (d0000[0] == "LoHiH")
                            {
                                string[] ddd = d0000[1].Split(',');
                                if (Convert.ToBoolean(Convert.ToByte(ddd[0])))
                                {
                                    for (byte k = 0; k < 12; k++)
                                    {
                                        byte lord = Astronomy.RLord((byte)((Astronomy.Modulo((pls[0] + k - 1), 12)+1)));
                                        dm = lag_0[lord];
                                        subttl += dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._YogaVariablesForResearch.LordOfHouseInHse[pyear][k + 1][dm] * dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._YogaVariablesForResearch.LordOfHouseInHse[pyear][k + 1][0];
                                        ScoreMatches += subttl;
                                        subttl = 0;
                                    }
                                }
                            }
                        }
                        #endregion
                        #region Dasas
                        // The ViMaDaSa items read this row's dasaLords and the level stored by
                        // DaLvn. Items take effect in expression order, so DaLvn and DaDe must
                        // come before the items that rely on them.
                        if (combinations.Rows[twin]["Dasa"].ToString() == "ViMaDaSa")
                        {
                            // DaLvn picks the first flag that is on among positions 0, 1 and 2 as
                            // dasanumber. If none is on, dasanumber keeps its earlier value from a
                            // previous item or row, or 0.
                            if (d0000[0] == "DaLvn")
                            {
                                string[] ddd = d0000[1].Split(',');
                                if (Convert.ToBoolean(Convert.ToByte(ddd[0])))
                                {
                                    dasanumber = 0;
                                }
                                else if (Convert.ToBoolean(Convert.ToByte(ddd[1])))
                                {
                                    dasanumber = 1;
                                }
                                else if (Convert.ToBoolean(Convert.ToByte(ddd[2])))
                                {
                                    dasanumber = 2;
                                }
                            }
                            #region daDewy                            
                            // DaDe only stores its flags. Each entry of return5 came from a split
                            // on ',', so splitting it again later yields that single flag.
                            if (d0000[0] == "DaDe")
                            {
                                string[] ddd = d0000[1].Split(',');
                                return5 = ddd;
                            }
                            // In PlPDa, flag 0 switches the item and flags 1 to 9 each enable one
                            // group of lookups below. Inside each group, return5[k] decides which
                            // k rows of the table are read.
                            if (d0000[0] == "PlPDa")
                            {
                                string[] ddd = d0000[1].Split(',');
                                if (Convert.ToBoolean(Convert.ToByte(ddd[0])))
                                {
                                    if (Convert.ToBoolean(Convert.ToByte(ddd[1])))
                                    {
                                        // Group 1 reads DashaLord. For k 0 it always keys by the
                                        // lord at the chosen level. For other k, only the branch
                                        // for the current dasanumber runs, and only when k equals
                                        // the higher lord. For example, at level 0 with dasaLords
                                        // {3,5,7}, k 3 adds cell [3][0][5].
                                        for (byte k = 0; k < 10; k++)
                                        {
                                            string[] e0 = return5[k].Split(',');
                                            if (Convert.ToBoolean(Convert.ToByte(e0[0])))
                                            {
                                                if (k == 0)
                                                {
                                                    dm = dasaLords[dasanumber];
                                                    subttl = 0;
                                                    subttl += dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._DashaVariablesForResearch.DashaLord[pyear][dasanumber][k][0][dm] * dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._DashaVariablesForResearch.DashaLord[pyear][dasanumber][k][0][0];
                                                    ScoreMatches += subttl;
                                                    subttl = 0;
                                                }
                                                else
                                                {
                                                    if (dasanumber == 0)
                                                    {
                                                        if (dasaLords[0] == k)
                                                        {
                                                            dm = dasaLords[1];
                                                            subttl = 0;
                                                            subttl += dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._DashaVariablesForResearch.DashaLord[pyear][dasanumber][k][0][dm] * dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._DashaVariablesForResearch.DashaLord[pyear][dasanumber][k][0][0];
                                                            ScoreMatches += subttl;
                                                            subttl = 0;
                                                        }
                                                    }
                                                    if (dasanumber == 1)
                                                    {
                                                        // At level 1, the aa loop finds the one aa with
                                                        // dasaLords[1] == aa+1. With dasaLords {3,5,7} and k
                                                        // 3, the cell read is [3][5][7]. A second lord
                                                        // outside 1 to 9 matches nothing.
                                                        for (int aa = 0; aa < 9; aa++)
                                                        {
                                                            if (dasaLords[0] == k && dasaLords[1] == aa + 1)
                                                            {
                                                                dm = dasaLords[2];
                                                                subttl = 0;
                                                                subttl += dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._DashaVariablesForResearch.DashaLord[pyear][dasanumber][k][(aa + 1)][dm] * dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._DashaVariablesForResearch.DashaLord[pyear][dasanumber][k][(aa + 1)][0];
                                                                ScoreMatches += subttl;
                                                                subttl = 0;
                                                            }
                                                        }
                                                    }
                                                    // At level 2, the match is on dasaLords[1], the lord
                                                    // one level up, and the cell read is
                                                    // [k][0][dasaLords[2]].
                                                    if (dasanumber == 2)
                                                    {
                                                        if (dasaLords[1] == k)
                                                        {
                                                            dm = dasaLords[2];
                                                            subttl = 0;
                                                            subttl += dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._DashaVariablesForResearch.DashaLord[pyear][dasanumber][k][0][dm] * dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._DashaVariablesForResearch.DashaLord[pyear][dasanumber][k][0][0];
                                                            ScoreMatches += subttl;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Group 2 adds one term per house that Lord_of_House reports
                                    // for the chosen lord. The house list does not depend on k, so
                                    // each enabled k adds the same houses from its own table row.
                                    // A null list adds nothing.
                                    if (Convert.ToBoolean(Convert.ToByte(ddd[2])))
                                    {
                                        for (byte k = 0; k < 10; k++)
                                        {
                                            string[] e0 = return5[k].Split(',');
                                            if (Convert.ToBoolean(Convert.ToByte(e0[0])))
                                            {
                                                int[] dsm = ays.Lord_of_House((int)dasaLords[dasanumber], pls, true);
                                                if (dsm != null)
                                                {
                                                    for (int i = 0; i < dsm.Length; i++)
                                                    {
                                                        subttl = 0;
                                                        subttl += dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._DashaVariablesForResearch.DashaLordIsLordofHouses[pyear][dasanumber][k][dsm[i]] * dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._DashaVariablesForResearch.DashaLordIsLordofHouses[pyear][dasanumber][k][0];
                                                        ScoreMatches += subttl;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Group 3 looks at planets 1 to 7, other than the lord, that
                                    // share the lord's sign in pls. It adds one term for each
                                    // house such a planet rules. Here return5 only needs entries 1
                                    // to 7.
                                    if (Convert.ToBoolean(Convert.ToByte(ddd[3])))
                                    {
                                        for (byte k = 1; k < 8; k++)
                                        {
                                            string[] e0 = return5[k].Split(',');
                                            if (Convert.ToBoolean(Convert.ToByte(e0[0])) && dasaLords[dasanumber] != k && pls[dasaLords[dasanumber]] == pls[k])
                                            {
                                                int[] dsm = ays.Lord_of_House(k, pls, true);
                                                if (dsm != null)
                                                {
                                                    for (int i = 0; i < dsm.Length; i++)
                                                    {
                                                        subttl = 0;
                                                        subttl += dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._DashaVariablesForResearch.DashaLordIsWithLordofHouses[pyear][dasanumber][k][dsm[i]] * dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._DashaVariablesForResearch.DashaLordIsWithLordofHouses[pyear][dasanumber][k][0];
                                                        ScoreMatches += subttl;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Group 4 keys by the lord's house from GetHousePosition. That
                                    // house is the same for every enabled k.
                                    if (Convert.ToBoolean(Convert.ToByte(ddd[4])))
                                    {
                                        for (byte k = 0; k < 10; k++)
                                        {
                                            string[] e0 = return5[k].Split(',');
                                            if (Convert.ToBoolean(Convert.ToByte(e0[0])))
                                            {
                                                dm = (byte)ays.GetHousePosition(dasaLords[dasanumber], pls, true);
                                                subttl = 0;
                                                subttl += dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._DashaVariablesForResearch.DashaLordInHouses[pyear][dasanumber][k][(int)dm] * dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._DashaVariablesForResearch.DashaLordInHouses[pyear][dasanumber][k][0];
                                                ScoreMatches += subttl;
                                            }
                                        }
                                    }
                                    // Group 5 takes the slots among the first ten pls entries
                                    // whose sign equals the lord's sign, as FindAllIndexof returns
                                    // them. It drops the lord and slot 0, and each remaining
                                    // planet adds a term at its own slot.
                                    if (Convert.ToBoolean(Convert.ToByte(ddd[5])))
                                    {
                                        for (byte k = 0; k < 10; k++)
                                        {
                                            string[] e0 = return5[k].Split(',');
                                            if (Convert.ToBoolean(Convert.ToByte(e0[0])))
                                            {
                                                int[] hoasd = pls.Take(10).FindAllIndexof(Convert.ToByte(pls[dasaLords[dasanumber]]));
                                                int[] dsg = hoasd.Where(i => i != dasaLords[dasanumber]).ToArray();
                                                for (int i = 0; i < dsg.Length; i++)
                                                {
                                                    if (dsg[i] != 0)
                                                    {
                                                        subttl = 0;
                                                        subttl += dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._DashaVariablesForResearch.DashaLordWithPlanet[pyear][dasanumber][k][dsg[i]] * dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._DashaVariablesForResearch.DashaLordWithPlanet[pyear][dasanumber][k][0];
                                                        ScoreMatches += subttl;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Group 6 keys by Lord_of_Planet of the lord's sign.
                                    if (Convert.ToBoolean(Convert.ToByte(ddd[6])))
                                    {
                                        for (byte k = 0; k < 10; k++)
                                        {
                                            string[] e0 = return5[k].Split(',');
                                            if (Convert.ToBoolean(Convert.ToByte(e0[0])))
                                            {
                                                dm = (byte)(ays.Lord_of_Planet(Convert.ToInt32(pls[dasaLords[dasanumber]])));
                                                subttl = 0;
                                                subttl += dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._DashaVariablesForResearch.DashaLordInHouseofPlanet[pyear][dasanumber][k][dm] * dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._DashaVariablesForResearch.DashaLordInHouseofPlanet[pyear][dasanumber][k][0];
                                                ScoreMatches += subttl;
                                            }
                                        }
                                    }
                                    // Group 7 maps the lord's ninth-of-sign value through ssss5
                                    // and reads that cell. For example, nmpls 4 gives ssss5[4], so
                                    // cell 3 is read.
                                    if (Convert.ToBoolean(Convert.ToByte(ddd[7])))
                                    {
                                        for (byte k = 0; k < 10; k++)
                                        {
                                            string[] e0 = return5[k].Split(',');
                                            if (Convert.ToBoolean(Convert.ToByte(e0[0])))
                                            {
                                                dm = (byte)ssss5[(int)(Astronomy.Modulo((double)nmpls[dasaLords[dasanumber]], 9))];
                                                subttl = 0;
                                                subttl += dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._DashaVariablesForResearch.DashaLordInNakofPlanet[pyear][dasanumber][k][dm] * dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._DashaVariablesForResearch.DashaLordInNakofPlanet[pyear][dasanumber][k][0];
                                                ScoreMatches += subttl;
                                            }
                                        }
                                    }
                                    // Group 8 keys by the house of the ssss5 planet, which is
                                    // found the same way as in group 7.
                                    if (Convert.ToBoolean(Convert.ToByte(ddd[8])))
                                    {
                                        for (byte k = 0; k < 10; k++)
                                        {
                                            string[] e0 = return5[k].Split(',');
                                            if (Convert.ToBoolean(Convert.ToByte(e0[0])))
                                            {
                                                int x = ssss5[(int)(Astronomy.Modulo((double)nmpls[dasaLords[dasanumber]], 9))];
                                                dm = (byte)ays.GetHousePosition((byte)x, pls, true);
                                                subttl = 0;
                                                subttl += dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._DashaVariablesForResearch.DashaLordInNakofPlanetInHouse[pyear][dasanumber][k][(int)dm] * dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._DashaVariablesForResearch.DashaLordInNakofPlanetInHouse[pyear][dasanumber][k][0];
                                                ScoreMatches += subttl;
                                            }
                                        }
                                    }
                                    // Group 9 adds one term per house that the ssss5 planet rules,
                                    // and skips a null list.
                                    if (Convert.ToBoolean(Convert.ToByte(ddd[9])))
                                    {
                                        for (byte k = 0; k < 10; k++)
                                        {
                                            string[] e0 = return5[k].Split(',');
                                            if (Convert.ToBoolean(Convert.ToByte(e0[0])))
                                            {
                                                int x = ssss5[(int)(Astronomy.Modulo((double)nmpls[dasaLords[dasanumber]], 9))];
                                                int[] dsm = ays.Lord_of_House((int)(byte)x, pls, true);
                                                if (dsm != null)
                                                {
                                                    for (int i = 0; i < dsm.Length; i++)
                                                    {
                                                        subttl = 0;
                                                        subttl += dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._DashaVariablesForResearch.DashaLordInNakofLordofHouse[pyear][dasanumber][k][dsm[i]] * dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._DashaVariablesForResearch.DashaLordInNakofLordofHouse[pyear][dasanumber][k][0];
                                                        ScoreMatches += subttl;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // AsPlHsPlIDa uses the same layout: flag 0 switches the item, flags 1
                            // to 5 choose aspect lookups, and return5[k] gates each k. The lord
                            // indexes planetaspects at lord minus 1, so a lord of 0 throws and
                            // ends the method through the catch.
                            if (d0000[0] == "AsPlHsPlIDa")
                            {
                                string[] ddd = d0000[1].Split(',');
                                if (Convert.ToBoolean(Convert.ToByte(ddd[0])))
                                {
                                    if (Convert.ToBoolean(Convert.ToByte(ddd[1])))
                                    {
                                        for (byte k = 0; k < 10; k++)
                                        {
                                            string[] e0 = return5[k].Split(',');
                                            if (Convert.ToBoolean(Convert.ToByte(e0[0])))
                                            {
                                                // planetaspects holds each lord's aspect offsets as a
                                                // comma list; Rahu and Ketu have none.
                                                string[] ddd00 = planetaspects[(dasaLords[dasanumber]) - 1].Split(',');
                                                // In group 1, dm is MOD12 of the lord's house minus
                                                // 1 plus each offset. For example, house 3 with
                                                // offset 7 reads MOD12(9). Lords 8 and 9 have only
                                                // an empty entry and add nothing.
                                                int hpos = (int)ays.GetHousePosition(dasaLords[dasanumber], pls, true);
                                                for (int idss = 0; idss < ddd00.Length; idss++)
                                                {
                                                    if (ddd00[idss].ToString() != string.Empty)
                                                    {
                                                        dm = (byte)Astronomy.MOD12((hpos - 1) + Convert.ToInt32(ddd00[idss]));
                                                        subttl = 0;
                                                        subttl += dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._DashaVariablesForResearch.AspectsHouse[pyear][dasanumber][k][dm] * dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._DashaVariablesForResearch.AspectsHouse[pyear][dasanumber][k][0];
                                                        ScoreMatches += subttl;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Group 2 finds planets 1 to 9 whose sign equals MOD12(lord's
                                    // sign + offset) - 1. For each such planet it adds one term
                                    // per house that planet rules. The < 8 test leaves out lords 8
                                    // and 9.
                                    if (Convert.ToBoolean(Convert.ToByte(ddd[2])))
                                    {
                                        for (byte k = 0; k < 10; k++)
                                        {
                                            string[] e0 = return5[k].Split(',');
                                            if (Convert.ToBoolean(Convert.ToByte(e0[0])))
                                            {
                                                string[] ddd00 = planetaspects[(dasaLords[dasanumber]) - 1].Split(',');
                                                if (dasaLords[dasanumber] < 8)
                                                {
                                                    for (int idss = 0; idss < ddd00.Length; idss++)
                                                    {
                                                        if (ddd00[idss].ToString() != string.Empty)
                                                        {
                                                            for (int aa = 1; aa <= 9; aa++)
                                                            {
                                                                if (pls[aa] == Astronomy.MOD12(pls[dasaLords[dasanumber]] + Convert.ToInt32(ddd00[idss])) - 1)
                                                                {
                                                                    int[] dsm = ays.Lord_of_House(aa, pls, true);
                                                                    if (dsm != null)
                                                                    {
                                                                        for (int i = 0; i < dsm.Length; i++)
                                                                        {
                                                                            subttl = 0;
                                                                            subttl += dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._DashaVariablesForResearch.AspectsLordofHouse[pyear][dasanumber][k][dsm[i]] * dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._DashaVariablesForResearch.AspectsLordofHouse[pyear][dasanumber][k][0];
                                                                            ScoreMatches += subttl;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Group 3 uses the same match as group 2 but keys by the
                                    // aspected planet aa itself.
                                    if (Convert.ToBoolean(Convert.ToByte(ddd[3])))
                                    {
                                        for (byte k = 0; k < 10; k++)
                                        {
                                            string[] e0 = return5[k].Split(',');
                                            if (Convert.ToBoolean(Convert.ToByte(e0[0])))
                                            {
                                                string[] ddd00 = planetaspects[(dasaLords[dasanumber]) - 1].Split(',');
                                                if (dasaLords[dasanumber] < 8)
                                                {
                                                    for (int idss = 0; idss < ddd00.Length; idss++)
                                                    {
                                                        if (ddd00[idss].ToString() != string.Empty)
                                                        {
                                                            for (int aa = 1; aa <= 9; aa++)
                                                            {
                                                                if (pls[aa] == Astronomy.MOD12(pls[dasaLords[dasanumber]] + Convert.ToInt32(ddd00[idss])) - 1)
                                                                {
                                                                    subttl = 0;
                                                                    subttl += dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._DashaVariablesForResearch.AspectsPlanet[pyear][dasanumber][k][aa] * dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._DashaVariablesForResearch.AspectsPlanet[pyear][dasanumber][k][0];
                                                                    ScoreMatches += subttl;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Group 4 reverses the direction. It takes planets 1 to 7 and
                                    // applies each one's own offsets from its sign. When the
                                    // result lands on the lord's sign, it adds one term per house
                                    // that planet rules.
                                    if (Convert.ToBoolean(Convert.ToByte(ddd[4])))
                                    {
                                        for (byte k = 0; k < 10; k++)
                                        {
                                            string[] e0 = return5[k].Split(',');
                                            if (Convert.ToBoolean(Convert.ToByte(e0[0])))
                                            {
                                                for (int aa = 1; aa <= 7; aa++)
                                                {
                                                    string[] ddd00 = planetaspects[aa - 1].Split(',');
                                                    for (int idss = 0; idss < ddd00.Length; idss++)
                                                    {
                                                        if (ddd00[idss].ToString() != string.Empty)
                                                        {
                                                            if (pls[dasaLords[dasanumber]] == Astronomy.MOD12((pls[aa] + Convert.ToInt32(ddd00[idss]))) - 1)
                                                            {
                                                                int[] dsm = ays.Lord_of_House(aa, pls, true);
                                                                if (dsm != null)
                                                                {
                                                                    for (int i = 0; i < dsm.Length; i++)
                                                                    {
                                                                        subttl = 0;
                                                                        subttl += dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._DashaVariablesForResearch.AspectedByLordofHouse[pyear][dasanumber][k][dsm[i]] * dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._DashaVariablesForResearch.AspectedByLordofHouse[pyear][dasanumber][k][0];
                                                                        ScoreMatches += subttl;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Group 5 uses the same reverse match as group 4 and keys by
                                    // the aspecting planet aa.
                                    if (Convert.ToBoolean(Convert.ToByte(ddd[5])))
                                    {
                                        for (byte k = 0; k < 10; k++)
                                        {
                                            string[] e0 = return5[k].Split(',');
                                            if (Convert.ToBoolean(Convert.ToByte(e0[0])))
                                            {
                                                for (int aa = 1; aa <= 7; aa++)
                                                {
                                                    string[] ddd00 = planetaspects[aa - 1].Split(',');
                                                    for (int idss = 0; idss < ddd00.Length; idss++)
                                                    {
                                                        if (ddd00[idss].ToString() != string.Empty)
                                                        {
                                                            if (pls[dasaLords[dasanumber]] == Astronomy.MOD12((pls[aa] + Convert.ToInt32(ddd00[idss]))) - 1)
                                                            {
                                                                subttl = 0;
                                                                subttl += dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._DashaVariablesForResearch.AspectedByPlanet[pyear][dasanumber][k][aa] * dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._DashaVariablesForResearch.AspectedByPlanet[pyear][dasanumber][k][0];
                                                                ScoreMatches += subttl;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            #endregion
                        }
                        #endregion
                        #region Transits
                        // TraPla items compare the transit arrays plsbr, plsbs, plsbt and plsbu
                        // with the chart held in on, pls and lag_1. The first two blocks test name
                        // prefixes, so one name can pass both. The blocks after them compare whole
                        // names.
                        if (combinations.Rows[twin]["Dasa"].ToString() == "TraPla")
                        {
                            byte vars = 0;
                            // A name beginning 'Tr' runs one branch when flag 0 is on. Names not
                            // ending in 'HL' run the planet-over-planet lookup, and names ending
                            // in 'HL' run the house-lord lookup. vars comes from the whole-name
                            // chain and stays 0 for a name that is not listed.
                            if (d0000[0].StartsWith("Tr"))
                            {
                                string[] ddd = d0000[1].Split(',');
                                if (Convert.ToBoolean(Convert.ToByte(ddd[0])) && !d0000[0].EndsWith("HL"))
                                {
                                    vars = 0;
                                    if (d0000[0] == "TrPlLag")
                                    {
                                        vars = 0;
                                    }
                                    else if (d0000[0] == "TrPlSu")
                                    {
                                        vars = 1;
                                    }
                                    else if (d0000[0] == "TrPlMo")
                                    {
                                        vars = 2;
                                    }
                                    else if (d0000[0] == "TrPlMa")
                                    {
                                        vars = 3;
                                    }
                                    else if (d0000[0] == "TrPlMer")
                                    {
                                        vars = 4;
                                    }
                                    else if (d0000[0] == "TrPlJu")
                                    {
                                        vars = 5;
                                    }
                                    else if (d0000[0] == "TrPlVe")
                                    {
                                        vars = 6;
                                    }
                                    else if (d0000[0] == "TrPlSa")
                                    {
                                        vars = 7;
                                    }
                                    else if (d0000[0] == "TrPlRa")
                                    {
                                        vars = 8;
                                    }
                                    else if (d0000[0] == "TrPlKe")
                                    {
                                        vars = 9;
                                    }
                                    // For transiting planets 1 to 9, dm is the transit sign
                                    // counted against the chart sign of slot vars through
                                    // Astronomy.Mod. Both values are passed one higher, so plsbr's
                                    // 0 to 11 become 1 to 12.
                                    for (int k = 1; k < 10; k++)
                                    {
                                        dm = (byte)Astronomy.Mod((byte)(plsbr[k] + 1), (byte)(on[vars] + 1), 12, true);
                                        subttl = 0;
                                        subttl += dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._TransitVariablesForResearch.TrPlnOverPln[pyear][k][vars][dm] * dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._TransitVariablesForResearch.TrPlnOverPln[pyear][k][vars][0];
                                        ScoreMatches += subttl;
                                    }
                                }
                                else if (Convert.ToBoolean(Convert.ToByte(ddd[0])) && d0000[0].EndsWith("HL"))
                                {
                                    vars = 0;
                                    if (d0000[0] == "TrHLLag")
                                    {
                                        vars = 0;
                                    }
                                    else if (d0000[0] == "TrHLSu")
                                    {
                                        vars = 1;
                                    }
                                    else if (d0000[0] == "TrHLMo")
                                    {
                                        vars = 2;
                                    }
                                    else if (d0000[0] == "TrHLMa")
                                    {
                                        vars = 3;
                                    }
                                    else if (d0000[0] == "TrHLMer")
                                    {
                                        vars = 4;
                                    }
                                    else if (d0000[0] == "TrHLJu")
                                    {
                                        vars = 5;
                                    }
                                    else if (d0000[0] == "TrHLVe")
                                    {
                                        vars = 6;
                                    }
                                    else  if (d0000[0] == "TrHLSa")
                                    {
                                        vars = 7;
                                    }
                                    else if (d0000[0] == "TrHLRa")
                                    {
                                        vars = 8;
                                    }
                                    else if (d0000[0] == "TrHLKe")
                                    {
                                        vars = 9;
                                    }
                                    // For transit houses 1 to 12, the transit sign of each house's
                                    // lord plsbu[k] is compared with the chart sign of slot vars.
                                    for (int k = 1; k <= 12; k++)
                                    {
                                        dm = (byte)Astronomy.Mod((byte)(plsbr[plsbu[k]] + 1), (byte)(on[vars] + 1), 12, true);
                                        subttl = 0;
                                        subttl += dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._TransitVariablesForResearch.TrHLOverPln[pyear][k][vars][dm] * dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._TransitVariablesForResearch.TrHLOverPln[pyear][k][vars][0];
                                        ScoreMatches += subttl;

                                    }
                                }
                            }
                            // The second prefix block compares against a natal house lord. vars+1
                            // picks a house, lag_1 gives its lord, and on gives that lord's sign.
                            // vars 0 therefore means house 1 and vars 11 means house 12.
                            if (d0000[0].StartsWith("TrPl"))
                            {
                                string[] ddd = d0000[1].Split(',');
                                if (Convert.ToBoolean(Convert.ToByte(ddd[0])) && !d0000[0].EndsWith("HL"))
                                {
                                    vars = 0;
                                    if (d0000[0] == "TrPlSuLag")
                                    {
                                        vars = 0;
                                    }
                                    else if (d0000[0] == "TrPlMoSu")
                                    {
                                        vars = 1;
                                    }
                                    else if (d0000[0] == "TrPlMoMo")
                                    {
                                        vars = 2;
                                    }
                                    else if (d0000[0] == "TrPlMoMa")
                                    {
                                        vars = 3;
                                    }
                                    else if (d0000[0] == "TrPlMoMer")
                                    {
                                        vars = 4;
                                    }
                                    else if (d0000[0] == "TrPlMoJu")
                                    {
                                        vars = 5;
                                    }
                                    else if (d0000[0] == "TrPlMoVe")
                                    {
                                        vars = 6;
                                    }
                                    else if (d0000[0] == "TrPlMoSa")
                                    {
                                        vars = 7;
                                    }
                                    else if (d0000[0] == "TrPlMoRa")
                                    {
                                        vars = 8;
                                    }
                                    else if (d0000[0] == "TrPlMoKe")
                                    {
                                        vars = 9;
                                    }
                                    else if (d0000[0] == "TrPlMoUr")
                                    {
                                        vars = 10;
                                    }
                                    else if (d0000[0] == "TrPlMoNp")
                                    {
                                        vars = 11;
                                    }
                                    // Transiting planets 1 to 9 are compared with the lord of
                                    // house vars+1, and the table column is also vars+1.
                                    for (int k = 1; k < 10; k++)
                                    {
                                        dm = (byte)Astronomy.Mod((byte)(plsbr[k] + 1), (byte)(on[lag_1[vars + 1]] + 1), 12, true);
                                        subttl = 0;
                                        subttl += dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._TransitVariablesForResearch.TrPlnOverHL[pyear][k][vars + 1][dm] * dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._TransitVariablesForResearch.TrPlnOverHL[pyear][k][vars + 1][0];
                                        ScoreMatches += subttl;
                                    }
                                }
                                else if (Convert.ToBoolean(Convert.ToByte(ddd[0])) && d0000[0].EndsWith("HL"))
                                {
                                    vars = 0;
                                    if (d0000[0] == "TrPlSuHLLag")
                                    {
                                        vars = 0;
                                    }
                                    else if (d0000[0] == "TrPlMoHLSu")
                                    {
                                        vars = 1;
                                    }
                                    else if (d0000[0] == "TrPlMoHLMa")
                                    {
                                        vars = 2;
                                    }
                                    else if (d0000[0] == "TrPlMoHLMer")
                                    {
                                        vars = 3;
                                    }
                                    else if (d0000[0] == "TrPlMoHLJu")
                                    {
                                        vars = 4;
                                    }
                                    else if (d0000[0] == "TrPlMoHLVe")
                                    {
                                        vars = 5;
                                    }
                                    else if (d0000[0] == "TrPlMoHLSa")
                                    {
                                        vars = 6;
                                    }
                                    else if (d0000[0] == "TrPlMoHLRa")
                                    {
                                        vars = 7;
                                    }
                                    else if (d0000[0] == "TrPlMoHLKe")
                                    {
                                        vars = 8;
                                    }
                                    else if (d0000[0] == "TrPlMoHLUr")
                                    {
                                        vars = 9;
                                    }
                                    else if (d0000[0] == "TrPlMoHLNp")
                                    {
                                        vars = 10;
                                    }
                                    else if (d0000[0] == "TrPlMoHLPl")
                                    {
                                        vars = 11;
                                    }
                                    // Here the transiting lord of each transit house is compared
                                    // with the natal lord of house vars+1.
                                    for (int k = 1; k <= 12; k++)
                                    {
                                        dm = (byte)Astronomy.Mod((byte)(plsbr[plsbu[k]] + 1), (byte)(on[lag_1[vars + 1]] + 1), 12, true);                                        
                                        subttl = 0;
                                        subttl += dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._TransitVariablesForResearch.TrHLOverHL[pyear][k][vars + 1][dm] * dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._TransitVariablesForResearch.TrHLOverHL[pyear][k][vars + 1][0];
                                        ScoreMatches += subttl;
                                    }
                                }
                            }
                            // TrPlSg keys by transit sign plus 1. For example, a planet at 100
                            // degrees has sign index 3 and reads cell 4.
                            if (d0000[0] == "TrPlSg")
                            {
                                string[] ddd = d0000[1].Split(',');
                                if (Convert.ToBoolean(Convert.ToByte(ddd[0])))
                                {
                                    for (int k = 1; k < 10; k++)
                                    {
                                        dm = (byte)(plsbr[k] + 1);
                                        subttl = 0;
                                        subttl += dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._TransitVariablesForResearch.TrPlnOverSgn[pyear][k][dm] * dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._TransitVariablesForResearch.TrPlnOverSgn[pyear][k][0];
                                        ScoreMatches += subttl;
                                    }
                                }
                            }
                            // TrPlSgLoHI keys by RLord of that 1-based transit sign.
                            if (d0000[0] == "TrPlSgLoHI")
                            {
                                string[] ddd = d0000[1].Split(',');
                                if (Convert.ToBoolean(Convert.ToByte(ddd[0])))
                                {
                                    for (int k = 1; k < 10; k++)
                                    {
                                        dm = Astronomy.RLord((byte)(plsbr[k] + 1));
                                        subttl = 0;
                                        subttl += dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._TransitVariablesForResearch.TrPlnOverSgnLrd[pyear][k][dm] * dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._TransitVariablesForResearch.TrPlnOverSgnLrd[pyear][k][0];
                                        ScoreMatches += subttl;
                                    }
                                }
                            }
                            // TrPlNx keys by the 40/3-degree count plus 1. For example, 100
                            // degrees gives a count of 7 and reads cell 8.
                            if (d0000[0] == "TrPlNx")
                            {
                                string[] ddd = d0000[1].Split(',');
                                if (Convert.ToBoolean(Convert.ToByte(ddd[0])))
                                {
                                    for (int k = 1; k < 10; k++)
                                    {
                                        dm = (byte)(plsbs[k] + 1);
                                        subttl = 0;
                                        subttl += dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._TransitVariablesForResearch.TrPlnOverNx[pyear][k][dm] * dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._TransitVariablesForResearch.TrPlnOverNx[pyear][k][0];
                                        ScoreMatches += subttl;
                                    }
                                }
                            }
                            // TrPlNxLoHI keys by plsbt, the nLord value computed above for slots 1
                            // to 9.
                            if (d0000[0] == "TrPlNxLoHI")
                            {
                                string[] ddd = d0000[1].Split(',');
                                if (Convert.ToBoolean(Convert.ToByte(ddd[0])))
                                {
                                    for (int k = 1; k < 10; k++)
                                    {
                                        dm = plsbt[k];
                                        subttl = 0;
                                        subttl += dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._TransitVariablesForResearch.TrPlnOverNxLrd[pyear][k][dm] * dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._TransitVariablesForResearch.TrPlnOverNxLrd[pyear][k][0];
                                        ScoreMatches += subttl;
                                    }
                                }
                            }
                            // TrSgLoHI keys each transit house k by the 1-based transit sign of
                            // its lord plsbu[k].
                            if (d0000[0] == "TrSgLoHI")
                            {
                                string[] ddd = d0000[1].Split(',');
                                if (Convert.ToBoolean(Convert.ToByte(ddd[0])))
                                {
                                    for (int k = 1; k <= 12; k++)
                                    {
                                        dm = (byte)(plsbr[plsbu[k]] + 1);
                                        subttl = 0;
                                        subttl += dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._TransitVariablesForResearch.TrHLOverSgn[pyear][k][dm] * dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._TransitVariablesForResearch.TrHLOverSgn[pyear][k][0];
                                        ScoreMatches += subttl;
                                    }
                                }
                            }
                            // TrSgLoHILh keys by RLord of the house lord's 1-based transit sign.
                            if (d0000[0] == "TrSgLoHILh")
                            {
                                string[] ddd = d0000[1].Split(',');
                                if (Convert.ToBoolean(Convert.ToByte(ddd[0])))
                                {
                                    for (int k = 1; k <= 12; k++)
                                    {
                                        dm = Astronomy.RLord(Convert.ToByte(plsbr[plsbu[k]] + 1));
                                        subttl = 0;
                                        subttl += dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._TransitVariablesForResearch.TrHLOverSgnLrd[pyear][k][dm] * dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._TransitVariablesForResearch.TrHLOverSgnLrd[pyear][k][0];
                                        ScoreMatches += subttl;
                                    }
                                }
                            }
                            // TrNxLoHI keys by the house lord's 40/3-degree count plus 1.
                            if (d0000[0] == "TrNxLoHI")
                            {
                                string[] ddd = d0000[1].Split(',');
                                if (Convert.ToBoolean(Convert.ToByte(ddd[0])))
                                {
                                    for (int k = 1; k <= 12; k++)
                                    {
                                        dm = (byte)(plsbs[plsbu[k]] + 1);
                                        subttl = 0;
                                        subttl += dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._TransitVariablesForResearch.TrHLOverNx[pyear][k][dm] * dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._TransitVariablesForResearch.TrHLOverNx[pyear][k][0];
                                        ScoreMatches += subttl;
                                    }
                                }
                            }
                            // TrNxLoHILh keys by plsbt of the house lord. A lord in slot 0, 10, 11
                            // or 12 reads 0, because those plsbt slots were cleared.
                            if (d0000[0] == "TrNxLoHILh")
                            {
                                string[] ddd = d0000[1].Split(',');
                                if (Convert.ToBoolean(Convert.ToByte(ddd[0])))
                                {
                                    for (int k = 1; k <= 12; k++)
                                    {
                                        dm = plsbt[plsbu[k]];
                                        subttl = 0;
                                        subttl += dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._TransitVariablesForResearch.TrHLOverNxLrd[pyear][k][dm] * dt._ResearchTypeVariables[Active_Research_Astrologer][Proposed_Research_Away_Family_Blood][Convert.ToInt32(mamet)][Match][Active_Research_Type]._TransitVariablesForResearch.TrHLOverNxLrd[pyear][k][0];
                                        ScoreMatches += subttl;
                                    }
                                }
                            }
                        }
                        #endregion
                    }
                }
                // Banding reads only the first row, so all rows share its limits. An empty
                // combinations table throws here and ends in the catch with both outputs at 0.
                ScoreID = 0;
                if (combinations.Rows[0]["aryWeightagedScore"].ToString().Length > 0)
                {
                    // Both columns have the form 'ids#limits', two comma lists of matching length,
                    // such as '1,2,3#10,20,30'. The Text column serves negative totals. Convert
                    // parses the numbers with the current culture, which decides the decimal
                    // separator.
                    string abc = combinations.Rows[0]["aryWeightagedScore"].ToString();
                    string bcd = combinations.Rows[0]["aryWeightagedScoreText"].ToString();
                    string[] mn = abc.Split('#');
                    int[] km;
                    float[] ll;
                    int[] cd = new int[0];
                    float[] ab = new float[0];
                    km = mn[0].Split(',').Select(test => Convert.ToInt32(test)).ToArray();
                    ll = mn[1].Split(',').Select(test => Convert.ToSingle(test)).ToArray();
                    if (bcd.Length > 0)
                    {
                        mn = bcd.Split('#');
                        cd = mn[0].Split(',').Select(test => Convert.ToInt32(test)).ToArray();
                        ab = mn[1].Split(',').Select(test => Convert.ToSingle(test)).ToArray();
                    }
                    // A total of 0 or more takes the id of the first limit it does not exceed,
                    // checked in list order. For example, 15 against limits 10,20,30 gives id 2. A
                    // total above every limit leaves ScoreID at 0.
                    if (ScoreMatches >= 0)
                    {
                        for (int i = 0; i < ll.Length; i++)
                        {
                            if (ScoreMatches <= ll[i])
                            {
                                ScoreID = km[i];
                                break;
                            }
                        }
                    }
                    else
                    {
                        // A negative total is matched by its absolute value against the Text
                        // lists. For example, -25 against '7,8#10,30' gives 8. An empty Text
                        // column leaves both lists empty and ScoreID at 0.
                        for (int i = 0; i < ab.Length; i++)
                        {
                            if (Math.Abs(ScoreMatches) <= ab[i])
                            {
                                ScoreID = cd[i];
                                break;
                            }
                        }
                    }
                }
                // MatchedPct receives the raw summed total from all rows, not a ratio.
                MatchedPct = ScoreMatches;
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}
