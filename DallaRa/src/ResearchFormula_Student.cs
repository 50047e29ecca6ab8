/*
 * Loads research formulas from a SQLite database into a nested weight table that the caller
 * receives through the ref parameter. ReadTable reads the formula table in variablename order. For
 * each formula it runs a second query on the matching _Condition table. For each condition row,
 * ConditionName, SelectedType and SelectedPlanet choose the cell
 * [formula][ResultType][MD1][Indx1][NR], and the formula's ResultField chooses the Planet, Dasha,
 * Transit or Match decoder, which splits Condition on '-' to pick an array and its indexes. Indx1,
 * NR and MD carry over between condition rows and even between formulas, so where a row is stored
 * can depend on the rows read before it.
 */
using System;
using System.Data;
using System.Data.SQLite;

namespace DallaRa
{
    public partial class ResearchFormula
    {
        /// <summary>
        /// Reads every formula row of TableName and, for each one, its condition rows from
        /// TableName + "_Condition". Each condition is decoded into a weight array inside
        /// _formulaTable, which is replaced with a new instance first. Returns the formula rows.
        /// Any condition string that does not fit the expected pattern throws while the table is
        /// half filled.
        /// </summary>
        public DataTable ReadTable(string TableName, ref FormulaTable _formulaTable)
        {
            // Rows are taken in variablename order, and a row's position here becomes the first
            // index (Y1) into _formulaTable. Changing the ORDER BY moves every formula to a
            // different slot.
            string cmdstr = "SELECT * FROM " + QuoteTableName(TableName) + " order by variablename";
            // dt1 receives the formula rows and is also the value returned at the end. Condition
            // rows go into a separate DataTable for each formula, so dt1 never holds condition
            // data and its row count alone sizes the FormulaTable created below.
            DataTable dt1 = new DataTable();
            // Because the adapter is built from the connection string, Fill opens its own
            // connection and closes it again when done. The formula query and each condition query
            // therefore run on short-lived connections of their own, not on one connection that
            // stays open.
            SQLiteDataAdapter da = new SQLiteDataAdapter(cmdstr, ConnStr);
            // The query is SELECT *, so every column is loaded. The loop below reads Fn_Id,
            // ResultType, Id and ResultField by name, and a table without one of them throws
            // ArgumentException on the first row that asks for it.
            da.Fill(dt1);

            // Y1 is overwritten with the formula's zero-based row position before any write, so
            // its starting value of 1 never selects a cell.
            int Y1 = 1;
            // ResultType is replaced by each formula's own column value before any condition is
            // decoded, so this starting 1 is never used as an index.
            int ResultType = 1;
            // MD1 is set to 0 for every condition row before SelectedPlanet is parsed, so this
            // starting 1 never reaches an index.
            int MD1 = 1;
            // NR changes only when SelectedType starts with one of the inStrResearch prefixes, so
            // until the first such row it stays 2, the same slot an Rs prefix gives. For example,
            // if the very first condition row has SelectedType "Xx", it is stored at NR = 2.
            int NR = 2;
            // MD is shared by every decoder below and is never reset between rows or formulas. A
            // lookup that finds nothing reuses whatever MD an earlier row left, including the end
            // value of a counting loop, such as 7 after a PlnPlnHse row or 12 after a LrdInHsSgn
            // row.
            int MD = 0;
            // The row count is narrowed to byte, so the table is sized for at most 255 formula
            // rows. Larger counts wrap modulo 256.
            _formulaTable = new FormulaTable((byte)dt1.Rows.Count);

            // Planets is used only to strip a prefix off SelectedPlanet when the value does not
            // start with LaL, since LaL is checked first on its own. StartsWith decides the match,
            // so the first entry in this order that is a prefix of the value wins.
            string[] Planets = new string[] { "LaL", "Su", "Mo", "Ma", "Me", "Ju", "Ve", "Sa", "Ra", "Ke" };
            // LP holds the exact Condition text that a branch expects. It is rebuilt on each pass
            // of the pair and house-lord loops and compared with the whole, unsplit Condition
            // column.
            string LP = string.Empty;

            VarshPhal _YearEven8 = new DallaRa.VarshPhal();
            LeoChart _NodalEvent_1 = new LeoChart();

            // SelectedType is matched against these prefixes in order, giving NR = 0, 1 or 2. For
            // example, a SelectedType beginning with "Jy" gives NR = 1, and one beginning with
            // "Rs" gives 2.
            string[] inStrResearch = new string[] { "My", "Jy", "Rs" };
            // Lookup list for myQ1[1] in the PlnInSgn, PlnInHse and PlnInNak kinds. Its eleven
            // entries allow MD from 0 to 10, with As at 0 and Nx at 10.
            string[] Planets3 = new string[] { "As", "Su", "Mo", "Ma", "Me", "Ju", "Ve", "Sa", "Ra", "Ke", "Nx" };
            // Planets4 is the lookup list shared by the pair kinds, the Dasha and Transit decoders
            // and the Match planet lookups. Its thirteen entries put As at 0, Su through Ke at
            // 1..9 and Tk, Pr, Ga at 10..12, so any index taken from it lies in 0..12.
            string[] Planets4 = new string[] { "As", "Su", "Mo", "Ma", "Me", "Ju", "Ve", "Sa", "Ra", "Ke", "Tk", "Pr", "Ga" };
            // Nakshatra supplies slots 1..27 of the 28-entry lookup built for the
            // PlanetInNakshatra Match kinds. The index a match gives is the entry's position here
            // plus one.
            string[] Nakshatra = new string[] { "Nk1", "Nk2", "Nk3", "Nk4", "Nk5", "Nk6", "Nk7", "Nk8", "Nk9", "Nk10", "Nk11", "Nk12", "Nk13", "Nk14", "Nk15", "Nk16", "Nk17", "Nk18", "Nk19", "Nk20", "Nk21", "Nk22", "Nk23", "Sa", "Nk25", "Nk26", "Nk27" };
            // Planets10 is searched from index 1 for the Bhakut factor, so its entry Pd at 0 is
            // never matched there, and S1..S12 give MD 0..11.
            string[] Planets10 = new string[] { "Pd", "S1", "S2", "S3", "S4", "S5", "S6", "S7", "S8", "S9", "S10", "S11", "S12" };
            // Signs is searched from index 0 for the PlanetInSign kinds, so Am gives 0 and S1..S12
            // give 1..12 directly.
            string[] Signs = new string[] { "Am", "S1", "S2", "S3", "S4", "S5", "S6", "S7", "S8", "S9", "S10", "S11", "S12" };
            // Planets7 puts Am at 0, so the planets sit at 1..9 (Su=1 ... Ke=9) when the DLASHLrd
            // kinds look up myQ1[2].
            string[] Planets7 = new string[] { "Am", "Su", "Mo", "Ma", "Me", "Ju", "Ve", "Sa", "Ra", "Ke" };
            // These six names are the only ConditionName values that change Indx1 or call
            // GetChartType. Any other name, including an empty column, leaves both untouched.
            string[] andStrResearch = new string[] { "Lg", "Hr", "Dr", "Su", "Cl", "Nv" };
            // Stays null until a PlanetInNakshatraNx row is decoded. From then on it is replaced
            // for each such row by the list that GetNak36CaseArr returns.
            string[] Nak36CaseArr = null;

            Astronomy AstrolCalc = new Astronomy();

            // Declared outside both loops, so Indx1 and Indx2 keep their values from one condition
            // row to the next and across formulas. Indx1 is the fourth cell index, and Indx2 only
            // feeds GetChartType.
            int Indx1 = 0, Indx2 = 0;
            // I1 and I2 hold the level and sub-index for Dasha rows and the transiting index for
            // Transit rows. Each decoder resets the ones it uses at the start of a row.
            int I1 = 0, I2 = 0;
            // Holds the '#' group count of the current row's PlanetName. It bounds the group loops
            // and, on the first row that reaches a cell, the size passed to InitializeVariable.
            int PlusMinus_Index = 0;
            String myQuery = string.Empty;

            // Handles one formula row. Its ResultField picks which family of weights (Planet,
            // Dasha, Transit or Match) its conditions are decoded into.
            for (int i_table = 0; i_table < dt1.Rows.Count; i_table++)
            {
                // A DBNull Fn_Id makes Convert.ToInt32 throw InvalidCastException. The load then
                // stops before this formula's conditions are read, with _formulaTable already
                // replaced and partly filled.
                int ResearchID = Convert.ToInt32(dt1.Rows[i_table]["Fn_Id"]);
                // ResultType is the second index into _formulaTable for every condition of this
                // formula.
                ResultType = Convert.ToInt32(dt1.Rows[i_table]["ResultType"]);
                // Conditions are linked by the formula's Id column, not by Fn_Id. Id goes through
                // Convert.ToInt32 before it is appended, so only an integer ever reaches the SQL
                // text.
                myQuery = "SELECT * FROM " + QuoteTableName(TableName + "_Condition") + " WHERE ResearchID=" + Convert.ToInt32(dt1.Rows[i_table]["Id"]);
                // A new DataTable for each formula keeps the condition rows of different formulas
                // apart. If the query returns no rows, the inner loop does nothing and this
                // formula's slot keeps what the FormulaTable constructor gave it.
                DataTable dt2 = new DataTable();
                SQLiteDataAdapter da2 = new SQLiteDataAdapter(myQuery, ConnStr);
                // The condition query has no ORDER BY, so rows arrive in the order SQLite returns
                // them. Because Indx1, NR and MD can carry over, that order can decide where a row
                // with an unmatched name or planet is stored.
                da2.Fill(dt2);

                // Each condition row writes into the cell [Y1][ResultType][MD1][Indx1][NR]. Indx1
                // and NR are kept from the previous row when this row does not match, so row order
                // can affect where a row lands.
                for (int rw = 0; rw < dt2.Rows.Count; rw++)
                {
                    // Y1 is the formula's zero-based position in dt1, so the first formula by
                    // variablename uses index 0. A formula whose ResultField is none of Planet,
                    // Dasha, Transit or Match still runs the index parsing and GetChartType for
                    // each row, but stores no weights.
                    Y1 = i_table;
                    // Condition has the form Kind-Arg1-Arg2-...; myQ1[0] picks the decoder below,
                    // and the later parts pick sub-indexes inside it.
                    string[] myQ1 = dt2.Rows[rw]["Condition"].ToString().Split('-');

                    // Maps ConditionName to the fourth index Indx1 (Lg=0 ... Nv=5). When no name
                    // matches, Indx1 keeps its previous value.
                    for (int loop1 = 0; loop1 < andStrResearch.Length; loop1++)
                    {
                        // The comparison is exact and case-sensitive. A DBNull ConditionName
                        // becomes an empty string through ToString and matches none of the names.
                        if (dt2.Rows[rw]["ConditionName"].ToString() == andStrResearch[loop1])
                        {
                            Indx2 = loop1;
                            // The last name, Nv, is passed to GetChartType as 12 rather
                            // than 5. Indx1 still stores 5.
                            if (loop1 == 5)
                                Indx2 = 12;

                            // GetChartType receives Indx2 before Indx1 is updated. For
                            // ConditionName "Dr", loop1 is 2, so GetChartType(2) runs and Indx1
                            // becomes 2. For "Nv", GetChartType(12) runs and Indx1 becomes 5.
                            GetChartType(Indx2);

                            Indx1 = loop1;
                            break;
                        }
                    }

                    for (int loop1 = 0; loop1 < inStrResearch.Length; loop1++)
                    {
                        // The first prefix in My, Jy, Rs order that fits wins. A row with none of
                        // them keeps the NR of the previous row and is stored in that row's NR
                        // slot.
                        if (dt2.Rows[rw]["SelectedType"].ToString().StartsWith(inStrResearch[loop1]))
                        {
                            NR = loop1;
                            break;
                        }
                    }

                    // MD1 is reset for every row, so a SelectedPlanet that matches nothing writes
                    // to MD1 = 0.
                    MD1 = 0;
                    // LaL is checked on every pass, but it can only succeed on the first, so a LaL
                    // value is always parsed before any other prefix is tried.
                    for (int loop1 = 0; loop1 < Planets.Length; loop1++)
                    {
                        if (dt2.Rows[rw]["SelectedPlanet"].ToString().StartsWith("LaL"))
                        {
                            // For a value like "LaL5-xyz", MD1 becomes the number between "LaL"
                            // and the first '-', here 5. A non-numeric remainder throws
                            // FormatException.
                            MD1 = Convert.ToInt32(dt2.Rows[rw]["SelectedPlanet"].ToString().Split('-')[0].Replace("LaL", "").Trim());
                            break;
                        }
                        else if (dt2.Rows[rw]["SelectedPlanet"].ToString().StartsWith(Planets[loop1]))
                        {
                            // The matched prefix is removed with Replace, which removes every
                            // occurrence, and the text up to the first '-' is parsed. For "Ve3-x",
                            // the part before '-' is "Ve3", Replace leaves "3", and MD1 = 3. A
                            // bare "Ve" leaves an empty string and throws FormatException.
                            MD1 = Convert.ToInt32(dt2.Rows[rw]["SelectedPlanet"].ToString().Split('-')[0].Replace(Planets[loop1], "").Trim());
                            break;
                        }
                    }

                    #region Planet
                    // Planet formulas: each condition carries weights for a planet or house lord
                    // across signs, houses or nakshatras.
                    if (dt1.Rows[i_table]["ResultField"].ToString() == "Planet")
                    {
                        // PlanetName holds one or more '#'-separated groups, and each group is a
                        // comma list of weights. ConditionalField has one comma value per group,
                        // in the same order. For example, "1,..,12#2,..,24" gives 2 groups.
                        PlusMinus_Index = dt2.Rows[rw]["PlanetName"].ToString().Split('#').Length;

                        // The arrays are sized only by the first condition row that reaches this
                        // cell. Later rows for the same cell must not have more '#' groups, or the
                        // write goes past the sized range.
                        if (_formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._YogaVariablesForResearch.PlnInSign == null)
                        {
                            // InitializeVariable receives this row's group count. So a cell first
                            // reached by a two-group row is sized for two groups for every Planet
                            // kind stored in it later.
                            _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._YogaVariablesForResearch.InitializeVariable(PlusMinus_Index);
                        }

                        // Layout for every weight row below: slot 0 holds the group's
                        // ConditionalField value, and slots 1..N hold the N weights in order. A
                        // group with fewer than N comma entries throws IndexOutOfRangeException.
                        if (myQ1[0].Trim() == "PlnInSgn")
                        {
                            // myQ1[1] is an index into Planets3 (As=0 ... Nx=10). When nothing
                            // matches, MD keeps the value from an earlier row.
                            for (int j1 = 0; j1 < Planets3.Length; j1++)
                            {
                                // A Condition with only one part has no myQ1[1], so this lookup
                                // throws IndexOutOfRangeException before anything is written.
                                if (myQ1[1].Trim() == Planets3[j1])
                                {
                                    MD = j1;
                                    break;
                                }
                            }
                            // Each pass handles one '#' group of PlanetName together with the
                            // ConditionalField entry at the same position, and writes to group
                            // index i1.
                            for (int i1 = 0; i1 < PlusMinus_Index; i1++)
                            {
                                // Twelve sign weights go into slots 1..12.
                                for (int j1 = 0; j1 < 12; j1++)
                                {
                                    // Convert.ToSingle follows the current culture's number
                                    // format, so the decimal separator in the stored text must
                                    // match it. An empty entry, such as the middle of "1,,3",
                                    // throws FormatException. For example, PlanetName "0.5,1,..."
                                    // with MD = 2 puts 0.5 into PlnInSign[0][2][1].
                                    _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._YogaVariablesForResearch.PlnInSign[i1][MD][j1 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split('#')[i1].Split(',')[j1]);
                                }
                                // ConditionalField needs at least as many comma entries as
                                // PlanetName has '#' groups. With PlanetName "a#b" and
                                // ConditionalField "4,9", slot 0 of group 0 gets 4 and slot 0 of
                                // group 1 gets 9. A ConditionalField of only "4" throws on group
                                // 1.
                                _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._YogaVariablesForResearch.PlnInSign[i1][MD][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[i1]);
                            }
                        }
                        // The kind checks are separate ifs, not an else chain. Each compares
                        // myQ1[0] for equality with a different string, so at most one of them
                        // runs for a row.
                        if (myQ1[0].Trim() == "PlnInHse")
                        {
                            for (int j1 = 0; j1 < Planets3.Length; j1++)
                            {
                                // Same Planets3 lookup as for PlnInSgn. For example, "PlnInHse-Ju"
                                // gives MD = 5.
                                if (myQ1[1].Trim() == Planets3[j1])
                                {
                                    MD = j1;
                                    break;
                                }
                            }
                            for (int i1 = 0; i1 < PlusMinus_Index; i1++)
                            {
                                for (int j1 = 0; j1 < 12; j1++)
                                {
                                    // House weights use the same layout as sign weights: twelve
                                    // values per group go into slots 1..12 of PlnInHse[group][MD].
                                    _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._YogaVariablesForResearch.PlnInHse[i1][MD][j1 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split('#')[i1].Split(',')[j1]);
                                }
                                _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._YogaVariablesForResearch.PlnInHse[i1][MD][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[i1]);
                            }
                        }
                        if (myQ1[0].Trim() == "PlnInNak")
                        {
                            for (int j1 = 0; j1 < Planets3.Length; j1++)
                            {
                                // For "PlnInNak-Nx", MD = 10, the last Planets3 entry.
                                if (myQ1[1].Trim() == Planets3[j1])
                                {
                                    MD = j1;
                                    break;
                                }
                            }
                            for (int i1 = 0; i1 < PlusMinus_Index; i1++)
                            {
                                // Twenty-seven nakshatra weights go into slots 1..27.
                                for (int j1 = 0; j1 < 27; j1++)
                                {
                                    // Each group in PlanetName needs at least 27 comma entries
                                    // here, more than the 12 of the sign and house kinds. Entries
                                    // past the 27th are ignored.
                                    _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._YogaVariablesForResearch.PlnInNak[i1][MD][j1 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split('#')[i1].Split(',')[j1]);
                                }
                                _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._YogaVariablesForResearch.PlnInNak[i1][MD][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[i1]);
                            }
                        }
                        // Pairs of planets by house. Only pairs where the first planet comes
                        // before the second in Planets4 (Su..Ke) are matched. For example,
                        // "PlnPlnHse-Su-Mo" is stored at [1][2], and "PlnPlnHse-Mo-Su" matches
                        // nothing and is ignored.
                        if (myQ1[0].Trim() == "PlnPlnHse")
                        {
                            // The upper bound shrinks by one for each first planet. With MD = 0
                            // (Su), j2 runs 0..7, so the second planet is Planets4[2..9] (Mo..Ke).
                            // With MD = 6 (Sa), j2 runs 0..1, so the second planet is Ra or Ke.
                            string[] PlnPlnRange = new string[] { "0-8", "0-7", "0-6", "0-5", "0-4", "0-3", "0-2" };
                            // MD serves as the loop counter, so when this block ends MD is left at
                            // 7 for every later row until something else sets it.
                            for (MD = 0; MD < 7; MD++)
                            {
                                // The lower bound is always 0 and the upper bound is parsed from
                                // the range text on each pass. The second index j2 + MD + 2 never
                                // exceeds 9: with MD = 0 the last j2 is 7, and with MD = 6 the
                                // last is 1, and both give 9.
                                for (int j2 = Convert.ToInt32(PlnPlnRange[MD].Split('-')[0]); j2 < Convert.ToInt32(PlnPlnRange[MD].Split('-')[1]); j2++)
                                {
                                    // The whole Condition string is compared against this, so
                                    // spacing and case must match exactly.
                                    LP = "PlnPlnHse-" + Planets4[MD + 1] + "-" + Planets4[j2 + (MD + 2)];
                                    // Condition is compared untrimmed, while the kind check above
                                    // trimmed myQ1[0]. A Condition with surrounding spaces
                                    // therefore enters this branch but matches no pair and writes
                                    // nothing.
                                    if (dt2.Rows[rw]["Condition"].ToString() == LP)
                                    {
                                        for (int i1 = 0; i1 < PlusMinus_Index; i1++)
                                        {
                                            for (int j3 = 0; j3 < 12; j3++)
                                            {
                                                // The first index is the first planet's Planets4
                                                // position (MD + 1), and the second is the second
                                                // planet's position (j2 + MD + 2).
                                                _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._YogaVariablesForResearch.PlnPlnHse[i1][MD + 1][j2 + (MD + 2)][j3 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split('#')[i1].Split(',')[j3]);
                                            }
                                            // For "PlnPlnHse-Ma-Ju", the match comes at MD = 2 and
                                            // j2 = 1, so the row fills PlnPlnHse[group][3][5], and
                                            // slot 0 takes that group's ConditionalField entry.
                                            _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._YogaVariablesForResearch.PlnPlnHse[i1][MD + 1][j2 + (MD + 2)][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[i1]);
                                        }
                                    }
                                }
                            }
                        }
                        if (myQ1[0].Trim() == "PlnPlnSgn")
                        {
                            // Same pair layout as PlnPlnHse, but for sign placement.
                            string[] PlnPlnRange = new string[] { "0-8", "0-7", "0-6", "0-5", "0-4", "0-3", "0-2" };
                            // As with PlnPlnHse, MD is left at 7 once this loop ends.
                            for (MD = 0; MD < 7; MD++)
                            {
                                for (int j2 = Convert.ToInt32(PlnPlnRange[MD].Split('-')[0]); j2 < Convert.ToInt32(PlnPlnRange[MD].Split('-')[1]); j2++)
                                {
                                    LP = "PlnPlnSgn-" + Planets4[MD + 1] + "-" + Planets4[j2 + (MD + 2)];
                                    // Only an exact, untrimmed match writes. For
                                    // "PlnPlnSgn-Su-Ke", MD = 0 and j2 = 7, which gives index
                                    // [1][9].
                                    if (dt2.Rows[rw]["Condition"].ToString() == LP)
                                    {
                                        for (int i1 = 0; i1 < PlusMinus_Index; i1++)
                                        {
                                            for (int j3 = 0; j3 < 12; j3++)
                                            {
                                                _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._YogaVariablesForResearch.PlnPlnSgn[i1][MD + 1][j2 + (MD + 2)][j3 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split('#')[i1].Split(',')[j3]);
                                            }
                                            _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._YogaVariablesForResearch.PlnPlnSgn[i1][MD + 1][j2 + (MD + 2)][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[i1]);
                                        }
                                    }
                                }
                            }
                        }
                        // Lord of house N in a sign. The Condition must be exactly
                        // "LrdInHsSgn-LaL1" .. "LrdInHsSgn-LaL12", and it is stored at index N
                        // (1..12).
                        if (myQ1[0].Trim() == "LrdInHsSgn")
                        {
                            // MD runs 0..11 and is left at 12 when the block ends, and later rows
                            // inherit that value if their own lookup finds nothing.
                            for (MD = 0; MD < 12; MD++)
                            {
                                LP = "LrdInHsSgn-LaL" + (MD + 1);
                                // The number is compared as text, so "LrdInHsSgn-LaL13" and
                                // "LrdInHsSgn-LaL07" match no pass and the row writes nothing.
                                if (dt2.Rows[rw]["Condition"].ToString() == LP)
                                {
                                    for (int i1 = 0; i1 < PlusMinus_Index; i1++)
                                    {
                                        for (int j2 = 0; j2 < 12; j2++)
                                        {
                                            _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._YogaVariablesForResearch.LordOfHouseInSgn[i1][MD + 1][j2 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split('#')[i1].Split(',')[j2]);
                                        }
                                        _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._YogaVariablesForResearch.LordOfHouseInSgn[i1][MD + 1][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[i1]);
                                    }
                                }
                            }
                        }
                        // Lord of house N in a house. The Condition must match "LrdInHsHse-LaLN"
                        // exactly, and it is stored at index N.
                        if (myQ1[0].Trim() == "LrdInHsHse")
                        {
                            // As with LrdInHsSgn, MD is left at 12 once this loop ends.
                            for (MD = 0; MD < 12; MD++)
                            {
                                LP = "LrdInHsHse-LaL" + (MD + 1);
                                if (dt2.Rows[rw]["Condition"].ToString() == LP)
                                {
                                    for (int i1 = 0; i1 < PlusMinus_Index; i1++)
                                    {
                                        for (int j2 = 0; j2 < 12; j2++)
                                        {
                                            // Twelve house weights per group go to
                                            // LordOfHouseInHse[group][N][1..12]. For
                                            // "LrdInHsHse-LaL4", the match comes at MD = 3, so N =
                                            // 4.
                                            _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._YogaVariablesForResearch.LordOfHouseInHse[i1][MD + 1][j2 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split('#')[i1].Split(',')[j2]);
                                        }
                                        _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._YogaVariablesForResearch.LordOfHouseInHse[i1][MD + 1][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[i1]);
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                    #region Dasha
                    // Dasha formulas: weights tied to the period lord.
                    if (dt1.Rows[i_table]["ResultField"].ToString() == "Dasha")
                    {
                        // An empty PlanetName still counts as one group, because splitting an
                        // empty string returns one empty part. The weight loop then throws
                        // FormatException on that empty text.
                        PlusMinus_Index = dt2.Rows[rw]["PlanetName"].ToString().Split('#').Length;

                        // Only DashaLord is tested, so InitializeVariable runs once per cell,
                        // sized by the group count of the first Dasha row that reaches it.
                        if (_formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._DashaVariablesForResearch.DashaLord == null)
                        {
                            _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._DashaVariablesForResearch.InitializeVariable(PlusMinus_Index);
                        }

                        // I1 picks the dasha level from myQ1[0]: DL=0, DLALSgn=1, DLAM=2. Any
                        // other kind falls back to 0. I2 starts at 0 each row and only DLAM sets
                        // it.
                        I1 = 0;
                        I2 = 0;
                        // The level comes from the first part, while the branch below is chosen
                        // from the second part. For "DLALSgn-DLASgn-Ma", I1 = 1, and the DLASgn
                        // branch writes with MD = 3.
                        if (myQ1[0].Trim() == "DL")
                        {
                            I1 = 0;
                        }
                        if (myQ1[0].Trim() == "DLALSgn")
                        {
                            I1 = 1;
                        }
                        if (myQ1[0].Trim() == "DLAM")
                        {
                            I1 = 2;
                        }

                        // A bare two-part condition always writes the entry at MD = 0.
                        if (myQ1.Length == 2)
                        {
                            // For example, "DLAM-x" has two parts, so it takes this branch with I1
                            // = 2 and fills DashaLord[group][2][0][0][1..9], whatever its second
                            // part says.
                            MD = 0;
                            for (int i1 = 0; i1 < PlusMinus_Index; i1++)
                            {
                                // Nine planet weights go into slots 1..9.
                                for (int j1 = 0; j1 < 9; j1++)
                                {
                                    // Nine weights are read per group. A group with more entries
                                    // keeps only its first nine, and one with fewer throws
                                    // IndexOutOfRangeException.
                                    _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._DashaVariablesForResearch.DashaLord[i1][I1][MD][0][j1 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split('#')[i1].Split(',')[j1]);
                                }
                                _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._DashaVariablesForResearch.DashaLord[i1][I1][MD][0][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[i1]);
                            }
                        }
                        else if (myQ1[1].Trim() == "DLALSgn")
                        {
                            // In the following branches myQ1[2] is looked up in Planets4, where
                            // index 0 is As. When nothing matches, MD keeps its earlier value.
                            for (int j1 = 0; j1 < Planets4.Length; j1++)
                            {
                                // For "DL-DLALSgn-Ju", MD = 5, the Planets4 index of Ju, so the
                                // weights go to DashaLord[group][0][5][0].
                                if (myQ1[2].Trim() == Planets4[j1])
                                {
                                    MD = j1;
                                    break;
                                }
                            }

                            for (int i1 = 0; i1 < PlusMinus_Index; i1++)
                            {
                                for (int j1 = 0; j1 < 9; j1++)
                                {
                                    _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._DashaVariablesForResearch.DashaLord[i1][I1][MD][0][j1 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split('#')[i1].Split(',')[j1]);
                                }

                                _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._DashaVariablesForResearch.DashaLord[i1][I1][MD][0][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[i1]);
                            }
                        }
                        else if (myQ1[1].Trim() == "DLAM")
                        {
                            // DLAM pairs: myQ1[2] and myQ1[3] are each looked up among the first
                            // nine Planets4 entries (As..Ra). The pair gives MD and I2. Because
                            // entries are distinct, at most one pair matches.
                            for (int i2 = 0; i2 < 9; i2++)
                            {
                                for (int j1 = 0; j1 < 9; j1++)
                                {
                                    // myQ1[2] is compared as it stands, while myQ1[3] is trimmed.
                                    // The inner break ends only the j1 loop, so the i2 loop keeps
                                    // running, but it cannot match again because the entries are
                                    // distinct.
                                    if (myQ1[2] == Planets4[i2] && myQ1[3].Trim() == Planets4[j1])
                                    {
                                        // For "DLAM-DLAM-Su-Mo", i2 = 1 and j1 = 2, which gives MD
                                        // = 1 and I2 = 2. With no match, I2 stays at the 0 set for
                                        // this row, while MD keeps its earlier value.
                                        MD = i2;
                                        I2 = j1;
                                        break;
                                    }
                                }
                            }

                            for (int i1 = 0; i1 < PlusMinus_Index; i1++)
                            {
                                for (int j1 = 0; j1 < 9; j1++)
                                {
                                    // Unlike the other Dasha branches, this one uses I2 as the
                                    // fourth index instead of 0, so different second planets under
                                    // the same MD get separate weight rows.
                                    _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._DashaVariablesForResearch.DashaLord[i1][I1][MD][I2][j1 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split('#')[i1].Split(',')[j1]);
                                }
                                _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._DashaVariablesForResearch.DashaLord[i1][I1][MD][I2][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[i1]);
                            }
                        }
                        else if (myQ1[1].Trim() == "DLASgn")
                        {
                            for (int j1 = 0; j1 < Planets4.Length; j1++)
                            {
                                // DLASgn uses the same Planets4 lookup and the same [MD][0]
                                // position as DLALSgn. When both are written for one cell, only
                                // the level I1 from the first part keeps them apart.
                                if (myQ1[2].Trim() == Planets4[j1])
                                {
                                    MD = j1;
                                    break;
                                }
                            }

                            for (int i1 = 0; i1 < PlusMinus_Index; i1++)
                            {
                                for (int j1 = 0; j1 < 9; j1++)
                                {
                                    _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._DashaVariablesForResearch.DashaLord[i1][I1][MD][0][j1 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split('#')[i1].Split(',')[j1]);
                                }

                                _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._DashaVariablesForResearch.DashaLord[i1][I1][MD][0][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[i1]);
                            }
                        }
                        else if (myQ1[1].Trim() == "DLASHLrd")
                        {
                            // In the DLASHLrd branches the lookup is Planets7, where index 0 is Am
                            // and the planets start at 1.
                            for (int j1 = 0; j1 < Planets7.Length; j1++)
                            {
                                // For "DLAM-DLASHLrd-Ju", MD = 5 because Planets7[5] is Ju. As is
                                // not in Planets7, so "As" matches nothing here, while Am gives 0.
                                if (myQ1[2].Trim() == Planets7[j1])
                                {
                                    MD = j1;
                                    break;
                                }
                            }

                            for (int i1 = 0; i1 < PlusMinus_Index; i1++)
                            {
                                // Twelve house weights.
                                for (int j1 = 0; j1 < 12; j1++)
                                {
                                    // Twelve weights per group fill
                                    // DashaLordIsLordofHouses[group][I1][MD][1..12], and slot 0
                                    // takes the ConditionalField entry.
                                    _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._DashaVariablesForResearch.DashaLordIsLordofHouses[i1][I1][MD][j1 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split('#')[i1].Split(',')[j1]);
                                }

                                _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._DashaVariablesForResearch.DashaLordIsLordofHouses[i1][I1][MD][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[i1]);
                            }
                        }
                        else if (myQ1[1].Trim() == "DLASHLrdWHLrd")
                        {
                            for (int j1 = 0; j1 < Planets7.Length; j1++)
                            {
                                if (myQ1[2].Trim() == Planets7[j1])
                                {
                                    MD = j1;
                                    break;
                                }
                            }

                            for (int i1 = 0; i1 < PlusMinus_Index; i1++)
                            {
                                for (int j1 = 0; j1 < 12; j1++)
                                {
                                    // Twelve weights per group. With "DL-DLASHLrdWHLrd-Sa", Sa is
                                    // Planets7[7], so the row fills
                                    // DashaLordIsWithLordofHouses[group][0][7].
                                    _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._DashaVariablesForResearch.DashaLordIsWithLordofHouses[i1][I1][MD][j1 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split('#')[i1].Split(',')[j1]);
                                }
                                _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._DashaVariablesForResearch.DashaLordIsWithLordofHouses[i1][I1][MD][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[i1]);
                            }
                        }
                        else if (myQ1[1].Trim() == "DLASHLrdInHs")
                        {
                            for (int j1 = 0; j1 < Planets7.Length; j1++)
                            {
                                if (myQ1[2].Trim() == Planets7[j1])
                                {
                                    MD = j1;
                                    break;
                                }
                            }

                            for (int i1 = 0; i1 < PlusMinus_Index; i1++)
                            {
                                for (int j1 = 0; j1 < 12; j1++)
                                {
                                    // Twelve weights per group. "DLALSgn-DLASHLrdInHs-Mo" gives I1
                                    // = 1 and MD = 2, so the row fills
                                    // DashaLordInHouses[group][1][2].
                                    _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._DashaVariablesForResearch.DashaLordInHouses[i1][I1][MD][j1 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split('#')[i1].Split(',')[j1]);
                                }
                                _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._DashaVariablesForResearch.DashaLordInHouses[i1][I1][MD][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[i1]);
                            }
                        }
                        else if (myQ1[1].Trim() == "DLASHLrdInWHPln")
                        {
                            for (int j1 = 0; j1 < Planets7.Length; j1++)
                            {
                                if (myQ1[2].Trim() == Planets7[j1])
                                {
                                    MD = j1;
                                    break;
                                }
                            }

                            for (int i1 = 0; i1 < PlusMinus_Index; i1++)
                            {
                                // Nine planet weights.
                                for (int j1 = 0; j1 < 9; j1++)
                                {
                                    // For "DLAM-DLASHLrdInWHPln-Ke", I1 = 2 and MD = 9, so
                                    // DashaLordWithPlanet[group][2][9] receives nine weights.
                                    _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._DashaVariablesForResearch.DashaLordWithPlanet[i1][I1][MD][j1 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split('#')[i1].Split(',')[j1]);
                                }

                                _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._DashaVariablesForResearch.DashaLordWithPlanet[i1][I1][MD][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[i1]);
                            }
                        }
                        else if (myQ1[1].Trim() == "DLASHLrdInWHPlnHse")
                        {
                            for (int j1 = 0; j1 < Planets7.Length; j1++)
                            {
                                if (myQ1[2].Trim() == Planets7[j1])
                                {
                                    MD = j1;
                                    break;
                                }
                            }

                            for (int i1 = 0; i1 < PlusMinus_Index; i1++)
                            {
                                for (int j1 = 0; j1 < 9; j1++)
                                {
                                    // This branch reads nine weights per group, not twelve. For
                                    // "DL-DLASHLrdInWHPlnHse-Me", MD = 4, so the row fills
                                    // DashaLordInHouseofPlanet[group][0][4][1..9].
                                    _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._DashaVariablesForResearch.DashaLordInHouseofPlanet[i1][I1][MD][j1 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split('#')[i1].Split(',')[j1]);
                                }

                                _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._DashaVariablesForResearch.DashaLordInHouseofPlanet[i1][I1][MD][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[i1]);
                            }
                        }
                        else if (myQ1[1].Trim() == "DLASHLrdInNx")
                        {
                            for (int j1 = 0; j1 < Planets7.Length; j1++)
                            {
                                if (myQ1[2].Trim() == Planets7[j1])
                                {
                                    MD = j1;
                                    break;
                                }
                            }

                            for (int i1 = 0; i1 < PlusMinus_Index; i1++)
                            {
                                for (int j1 = 0; j1 < 9; j1++)
                                {
                                    // Nine weights per group. "DL-DLASHLrdInNx-Ra" gives MD = 8
                                    // and fills DashaLordInNakofPlanet[group][0][8].
                                    _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._DashaVariablesForResearch.DashaLordInNakofPlanet[i1][I1][MD][j1 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split('#')[i1].Split(',')[j1]);
                                }

                                _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._DashaVariablesForResearch.DashaLordInNakofPlanet[i1][I1][MD][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[i1]);
                            }
                        }
                        else if (myQ1[1].Trim() == "DLASHLrdInNxWPlnHse")
                        {
                            for (int j1 = 0; j1 < Planets7.Length; j1++)
                            {
                                if (myQ1[2].Trim() == Planets7[j1])
                                {
                                    MD = j1;
                                    break;
                                }
                            }

                            for (int i1 = 0; i1 < PlusMinus_Index; i1++)
                            {
                                for (int j1 = 0; j1 < 12; j1++)
                                {
                                    // Twelve weights per group. "DL-DLASHLrdInNxWPlnHse-Ve" gives
                                    // MD = 6 and fills DashaLordInNakofPlanetInHouse[group][0][6].
                                    _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._DashaVariablesForResearch.DashaLordInNakofPlanetInHouse[i1][I1][MD][j1 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split('#')[i1].Split(',')[j1]);
                                }

                                _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._DashaVariablesForResearch.DashaLordInNakofPlanetInHouse[i1][I1][MD][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[i1]);
                            }
                        }
                        else if (myQ1[1].Trim() == "DLASHLrdInNxWLrdOfHsLrd")
                        {
                            for (int j1 = 0; j1 < Planets7.Length; j1++)
                            {
                                if (myQ1[2].Trim() == Planets7[j1])
                                {
                                    MD = j1;
                                    break;
                                }
                            }

                            for (int i1 = 0; i1 < PlusMinus_Index; i1++)
                            {
                                for (int j1 = 0; j1 < 12; j1++)
                                {
                                    // Twelve weights per group. "DLAM-DLASHLrdInNxWLrdOfHsLrd-Su"
                                    // gives I1 = 2 and MD = 1, filling
                                    // DashaLordInNakofLordofHouse[group][2][1].
                                    _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._DashaVariablesForResearch.DashaLordInNakofLordofHouse[i1][I1][MD][j1 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split('#')[i1].Split(',')[j1]);
                                }

                                _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._DashaVariablesForResearch.DashaLordInNakofLordofHouse[i1][I1][MD][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[i1]);
                            }
                        }
                        else if (myQ1[1].Trim() == "DLASHLrdASP_L2H")
                        {
                            for (int j1 = 0; j1 < Planets7.Length; j1++)
                            {
                                if (myQ1[2].Trim() == Planets7[j1])
                                {
                                    MD = j1;
                                    break;
                                }
                            }

                            for (int i1 = 0; i1 < PlusMinus_Index; i1++)
                            {
                                for (int j1 = 0; j1 < 12; j1++)
                                {
                                    // Twelve weights per group. "DL-DLASHLrdASP_L2H-Ma" gives MD =
                                    // 3 and fills AspectsHouse[group][0][3].
                                    _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._DashaVariablesForResearch.AspectsHouse[i1][I1][MD][j1 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split('#')[i1].Split(',')[j1]);
                                }

                                _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._DashaVariablesForResearch.AspectsHouse[i1][I1][MD][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[i1]);
                            }
                        }
                        else if (myQ1[1].Trim() == "DLASHLrdASP_L2L")
                        {
                            for (int j1 = 0; j1 < Planets7.Length; j1++)
                            {
                                if (myQ1[2].Trim() == Planets7[j1])
                                {
                                    MD = j1;
                                    break;
                                }
                            }

                            for (int i1 = 0; i1 < PlusMinus_Index; i1++)
                            {
                                for (int j1 = 0; j1 < 12; j1++)
                                {
                                    // Twelve weights per group. "DL-DLASHLrdASP_L2L-Ju" gives MD =
                                    // 5 and fills AspectsLordofHouse[group][0][5].
                                    _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._DashaVariablesForResearch.AspectsLordofHouse[i1][I1][MD][j1 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split('#')[i1].Split(',')[j1]);
                                }

                                _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._DashaVariablesForResearch.AspectsLordofHouse[i1][I1][MD][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[i1]);
                            }
                        }
                        else if (myQ1[1].Trim() == "DLASHLrdASP_L2P")
                        {
                            for (int j1 = 0; j1 < Planets7.Length; j1++)
                            {
                                if (myQ1[2].Trim() == Planets7[j1])
                                {
                                    MD = j1;
                                    break;
                                }
                            }

                            for (int i1 = 0; i1 < PlusMinus_Index; i1++)
                            {
                                for (int j1 = 0; j1 < 9; j1++)
                                {
                                    // Nine weights per group. "DL-DLASHLrdASP_L2P-Sa" gives MD = 7
                                    // and fills AspectsPlanet[group][0][7].
                                    _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._DashaVariablesForResearch.AspectsPlanet[i1][I1][MD][j1 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split('#')[i1].Split(',')[j1]);
                                }

                                _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._DashaVariablesForResearch.AspectsPlanet[i1][I1][MD][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[i1]);
                            }
                        }
                        else if (myQ1[1].Trim() == "DLASHLrdAspByL2H")
                        {
                            for (int j1 = 0; j1 < Planets7.Length; j1++)
                            {
                                if (myQ1[2].Trim() == Planets7[j1])
                                {
                                    MD = j1;
                                    break;
                                }
                            }

                            for (int i1 = 0; i1 < PlusMinus_Index; i1++)
                            {
                                for (int j1 = 0; j1 < 12; j1++)
                                {
                                    // Twelve weights per group. "DL-DLASHLrdAspByL2H-Mo" gives MD
                                    // = 2 and fills AspectedByLordofHouse[group][0][2].
                                    _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._DashaVariablesForResearch.AspectedByLordofHouse[i1][I1][MD][j1 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split('#')[i1].Split(',')[j1]);
                                }

                                _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._DashaVariablesForResearch.AspectedByLordofHouse[i1][I1][MD][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[i1]);
                            }
                        }
                        else if (myQ1[1].Trim() == "DLASHLrdAspByP")
                        {
                            for (int j1 = 0; j1 < Planets7.Length; j1++)
                            {
                                if (myQ1[2].Trim() == Planets7[j1])
                                {
                                    MD = j1;
                                    break;
                                }
                            }

                            for (int i1 = 0; i1 < PlusMinus_Index; i1++)
                            {
                                for (int j1 = 0; j1 < 9; j1++)
                                {
                                    // Nine weights per group. "DL-DLASHLrdAspByP-Ke" gives MD = 9
                                    // and fills AspectedByPlanet[group][0][9].
                                    _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._DashaVariablesForResearch.AspectedByPlanet[i1][I1][MD][j1 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split('#')[i1].Split(',')[j1]);
                                }

                                _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._DashaVariablesForResearch.AspectedByPlanet[i1][I1][MD][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[i1]);
                            }
                        }
                    }
                    #endregion
                    #region Transit
                    // Transit formulas: either a house lord (TrHn) or a planet, moving over a
                    // planet, house lord, sign, sign lord, nakshatra or nakshatra lord.
                    if (dt1.Rows[i_table]["ResultField"].ToString() == "Transit")
                    {
                        PlusMinus_Index = dt2.Rows[rw]["PlanetName"].ToString().Split('#').Length;

                        // I1 is reset for each row. If the transiting planet below matches nothing
                        // in Planets4, I1 stays 0, the As slot, rather than keeping an earlier
                        // row's value.
                        I1 = 0;

                        // Only TrHLOverHL is null-checked, and InitializeVariable allocates the
                        // whole transit set, so all arrays are sized from the first row that
                        // reaches this cell.
                        if (_formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._TransitVariablesForResearch.TrHLOverHL == null)
                        {
                            _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._TransitVariablesForResearch.InitializeVariable(PlusMinus_Index);
                        }
                        // The "TrHn" prefix names the transiting house lord by number. For
                        // example, "TrH3" gives 3.
                        if (myQ1[0].Trim().StartsWith("TrH"))
                        {
                            // The first two checks split HOPln by whether the target in myQ1[2] is
                            // itself a TrH house lord. That test trims the part, so " TrH7" still
                            // counts as a house lord.
                            if (myQ1[1].Trim() == "HOPln" && !myQ1[2].Trim().StartsWith("TrH"))
                            {
                                // I1 is the house number as written (1..12), used directly as an
                                // index.
                                I1 = Convert.ToInt32(myQ1[0].Trim().Replace("TrH", string.Empty).ToString());

                                for (int j1 = 0; j1 < Planets4.Length; j1++)
                                {
                                    if (myQ1[2].Trim() == Planets4[j1])
                                    {
                                        MD = j1;
                                        break;
                                    }
                                }

                                for (int i1 = 0; i1 < PlusMinus_Index; i1++)
                                {
                                    for (int j1 = 0; j1 < 12; j1++)
                                    {
                                        _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._TransitVariablesForResearch.TrHLOverPln[i1][I1][MD][j1 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split('#')[i1].Split(',')[j1]);
                                    }

                                    _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._TransitVariablesForResearch.TrHLOverPln[i1][I1][MD][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[i1]);
                                }
                            }

                            if (myQ1[1].Trim() == "HOPln" && myQ1[2].Trim().StartsWith("TrH"))
                            {
                                I1 = Convert.ToInt32(myQ1[0].Trim().Replace("TrH", string.Empty).ToString());
                                // The target house is written 1-based. It is taken as MD = n - 1
                                // and stored at MD + 1, so "TrH3-HOPln-TrH7" lands at [3][7].
                                MD = Convert.ToInt32(myQ1[2].Trim().Replace("TrH", string.Empty).ToString()) - 1;

                                for (int i1 = 0; i1 < PlusMinus_Index; i1++)
                                {
                                    for (int j1 = 0; j1 < 12; j1++)
                                    {
                                        // Because MD = n - 1 is stored at MD + 1, the stored index
                                        // always equals the house number as written. A target of
                                        // "TrH1" gives MD = 0 and index 1.
                                        _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._TransitVariablesForResearch.TrHLOverHL[i1][I1][MD + 1][j1 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split('#')[i1].Split(',')[j1]);
                                    }
                                    _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._TransitVariablesForResearch.TrHLOverHL[i1][I1][MD + 1][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[i1]);
                                }
                            }

                            if (myQ1[1].Trim() == "HOSgn")
                            {
                                // For sign, sign-lord and nakshatra targets, the transiting house
                                // number itself is the index MD, and I1 stays 0.
                                MD = Convert.ToInt32(myQ1[0].Trim().Replace("TrH", string.Empty).ToString());

                                // For "TrH9-HOSgn", MD = 9, so the twelve sign weights fill
                                // TrHLOverSgn[group][9]. myQ1[2] is never read on this path, so a
                                // two-part condition is enough.
                                for (int i1 = 0; i1 < PlusMinus_Index; i1++)
                                {
                                    for (int j1 = 0; j1 < 12; j1++)
                                    {
                                        _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._TransitVariablesForResearch.TrHLOverSgn[i1][MD][j1 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split('#')[i1].Split(',')[j1]);
                                    }
                                    _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._TransitVariablesForResearch.TrHLOverSgn[i1][MD][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[i1]);
                                }
                            }

                            if (myQ1[1].Trim() == "HOSgnLrd")
                            {
                                // Same index as HOSgn. For example, "TrH2-HOSgnLrd" gives MD = 2.
                                MD = Convert.ToInt32(myQ1[0].Trim().Replace("TrH", string.Empty).ToString());

                                for (int i1 = 0; i1 < PlusMinus_Index; i1++)
                                {
                                    // Seven sign-lord weights go into slots 1..7.
                                    for (int j1 = 0; j1 < 7; j1++)
                                    {
                                        _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._TransitVariablesForResearch.TrHLOverSgnLrd[i1][MD][j1 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split('#')[i1].Split(',')[j1]);
                                    }
                                    _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._TransitVariablesForResearch.TrHLOverSgnLrd[i1][MD][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[i1]);
                                }
                            }

                            if (myQ1[1].Trim() == "HONx")
                            {
                                MD = Convert.ToInt32(myQ1[0].Trim().Replace("TrH", string.Empty).ToString());

                                for (int i1 = 0; i1 < PlusMinus_Index; i1++)
                                {
                                    // Twenty-seven nakshatra weights.
                                    for (int j1 = 0; j1 < 27; j1++)
                                    {
                                        // Each group needs 27 entries. "TrH12-HONx" fills
                                        // TrHLOverNx[group][12].
                                        _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._TransitVariablesForResearch.TrHLOverNx[i1][MD][j1 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split('#')[i1].Split(',')[j1]);
                                    }
                                    _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._TransitVariablesForResearch.TrHLOverNx[i1][MD][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[i1]);
                                }
                            }

                            if (myQ1[1].Trim() == "HONxLrd")
                            {
                                MD = Convert.ToInt32(myQ1[0].Trim().Replace("TrH", string.Empty).ToString());

                                for (int i1 = 0; i1 < PlusMinus_Index; i1++)
                                {
                                    // Nine nakshatra-lord weights.
                                    for (int j1 = 0; j1 < 9; j1++)
                                    {
                                        // "TrH6-HONxLrd" fills TrHLOverNxLrd[group][6] with nine
                                        // weights.
                                        _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._TransitVariablesForResearch.TrHLOverNxLrd[i1][MD][j1 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split('#')[i1].Split(',')[j1]);
                                    }
                                    _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._TransitVariablesForResearch.TrHLOverNxLrd[i1][MD][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[i1]);
                                }
                            }
                        }
                        else
                        {
                            // A transiting planet instead of a house lord. myQ1[0] is looked up in
                            // Planets4 (As=0) and gives I1.
                            if (myQ1[1].Trim() == "HOPln" && !myQ1[2].Trim().StartsWith("TrH"))
                            {
                                // For "Ma-HOPln-Ve", I1 = 3 and MD = 6, so weights fill
                                // TrPlnOverPln[group][3][6]. A first part that is not in Planets4
                                // leaves I1 at the 0 set for this row.
                                for (int j1 = 0; j1 < Planets4.Length; j1++)
                                {
                                    if (myQ1[0].Trim() == Planets4[j1])
                                    {
                                        I1 = j1;
                                        break;
                                    }
                                }

                                // If myQ1[2] is not in Planets4, MD keeps the value from an
                                // earlier row, so the weights may be stored under another planet's
                                // index.
                                for (int j1 = 0; j1 < Planets4.Length; j1++)
                                {
                                    if (myQ1[2].Trim() == Planets4[j1])
                                    {
                                        MD = j1;
                                        break;
                                    }
                                }

                                for (int i1 = 0; i1 < PlusMinus_Index; i1++)
                                {
                                    for (int j1 = 0; j1 < 12; j1++)
                                    {
                                        _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._TransitVariablesForResearch.TrPlnOverPln[i1][I1][MD][j1 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split('#')[i1].Split(',')[j1]);
                                    }

                                    _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._TransitVariablesForResearch.TrPlnOverPln[i1][I1][MD][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[i1]);
                                }
                            }

                            if (myQ1[1].Trim() == "HOPln" && myQ1[2].Trim().StartsWith("TrH"))
                            {
                                for (int j1 = 0; j1 < Planets4.Length; j1++)
                                {
                                    // The transiting planet is looked up the same way as for a
                                    // planet target, so I1 is its Planets4 position, or 0 when
                                    // nothing matches.
                                    if (myQ1[0].Trim() == Planets4[j1])
                                    {
                                        I1 = j1;
                                        break;
                                    }
                                }

                                // The same 1-based house index as above. For example,
                                // "Su-HOPln-TrH7" is stored at TrPlnOverHL[..][1][7].
                                MD = Convert.ToInt32(myQ1[2].Trim().Replace("TrH", string.Empty).ToString()) - 1;

                                for (int i1 = 0; i1 < PlusMinus_Index; i1++)
                                {
                                    for (int j1 = 0; j1 < 12; j1++)
                                    {
                                        _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._TransitVariablesForResearch.TrPlnOverHL[i1][I1][MD + 1][j1 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split('#')[i1].Split(',')[j1]);
                                    }
                                    _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._TransitVariablesForResearch.TrPlnOverHL[i1][I1][MD + 1][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[i1]);
                                }
                            }

                            if (myQ1[1].Trim() == "HOSgn")
                            {
                                // For these targets, the transiting planet's Planets4 index is
                                // used as MD.
                                for (int j1 = 0; j1 < Planets4.Length; j1++)
                                {
                                    if (myQ1[0].Trim() == Planets4[j1])
                                    {
                                        MD = j1;
                                        break;
                                    }
                                }
                                for (int i1 = 0; i1 < PlusMinus_Index; i1++)
                                {
                                    for (int j1 = 0; j1 < 12; j1++)
                                    {
                                        // For "Ju-HOSgn", MD = 5 and TrPlnOverSgn[group][5]
                                        // receives twelve sign weights. A first part that is not
                                        // in Planets4 leaves MD from an earlier row.
                                        _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._TransitVariablesForResearch.TrPlnOverSgn[i1][MD][j1 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split('#')[i1].Split(',')[j1]);
                                    }

                                    _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._TransitVariablesForResearch.TrPlnOverSgn[i1][MD][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[i1]);
                                }
                            }
                            if (myQ1[1].Trim() == "HOSgnLrd")
                            {
                                for (int j1 = 0; j1 < Planets4.Length; j1++)
                                {
                                    if (myQ1[0].Trim() == Planets4[j1])
                                    {
                                        MD = j1;
                                        break;
                                    }
                                }
                                for (int i1 = 0; i1 < PlusMinus_Index; i1++)
                                {
                                    for (int j1 = 0; j1 < 7; j1++)
                                    {
                                        // Seven weights per group, as in the house-lord form.
                                        // "Sa-HOSgnLrd" uses MD = 7.
                                        _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._TransitVariablesForResearch.TrPlnOverSgnLrd[i1][MD][j1 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split('#')[i1].Split(',')[j1]);
                                    }

                                    _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._TransitVariablesForResearch.TrPlnOverSgnLrd[i1][MD][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[i1]);
                                }
                            }
                            if (myQ1[1].Trim() == "HONx")
                            {
                                for (int j1 = 0; j1 < Planets4.Length; j1++)
                                {
                                    if (myQ1[0].Trim() == Planets4[j1])
                                    {
                                        MD = j1;
                                        break;
                                    }
                                }
                                for (int i1 = 0; i1 < PlusMinus_Index; i1++)
                                {
                                    for (int j1 = 0; j1 < 27; j1++)
                                    {
                                        // Twenty-seven weights per group. "Ra-HONx" writes them at
                                        // MD = 8.
                                        _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._TransitVariablesForResearch.TrPlnOverNx[i1][MD][j1 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split('#')[i1].Split(',')[j1]);
                                    }

                                    _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._TransitVariablesForResearch.TrPlnOverNx[i1][MD][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[i1]);
                                }
                            }
                            if (myQ1[1].Trim() == "HONxLrd")
                            {
                                for (int j1 = 0; j1 < Planets4.Length; j1++)
                                {
                                    if (myQ1[0].Trim() == Planets4[j1])
                                    {
                                        MD = j1;
                                        break;
                                    }
                                }
                                for (int i1 = 0; i1 < PlusMinus_Index; i1++)
                                {
                                    for (int j1 = 0; j1 < 9; j1++)
                                    {
                                        // Nine weights per group. "Ke-HONxLrd" writes them at MD =
                                        // 9.
                                        _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._TransitVariablesForResearch.TrPlnOverNxLrd[i1][MD][j1 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split('#')[i1].Split(',')[j1]);
                                    }

                                    _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._TransitVariablesForResearch.TrPlnOverNxLrd[i1][MD][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[i1]);
                                }
                            }
                        }
                    }
                    #endregion
                    #region Match
                    // Match formulas: compatibility weights. Each row carries a single comma list
                    // with no '#' groups, and it is always stored at group index 0.
                    if (dt1.Rows[i_table]["ResultField"].ToString() == "Match")
                    {
                        // These are declared inside the loop, so PlanetIndex and
                        // PlanetMultiple_Index start at 0 for every condition row. MD does not
                        // reset.
                        int MatchIndex = 0, MatchIndexIvalue = 1;
                        // PlanetMultiple_Index and PlanetIndex are local. So, unlike MD, a lookup
                        // that finds nothing falls back to 0 rather than to an earlier row's
                        // value.
                        int PlanetMultiple_Index = 0, PlanetIndex = 0;

                        // Only the first entry, Gn, is ever compared. Any other side text,
                        // including Yn or an empty part, takes the else branch.
                        string[] deCaseMatch = new string[] { "Gn", "Yn" };
                        string[] deCaseVarna = new string[] { "VaBrm", "VaKsh", "VaVsh", "VaShd" };
                        string[] deCaseVashya = new string[] { "ChtSU", "ChtVS", "ChtMA", "ChtS4", "ChtS7" };
                        string[] deCaseTara = new string[] { "Ju", "Te", "Su", "Mo", "Ma", "Ra", "Ke", "Sa", "Me" };
                        string[] deCaseYoni = new string[] { "Yo1", "Yo2", "Yo3", "Yo4", "Yo5", "Ma", "Nk19", "Yo8", "Yo9", "Yo10", "Nk5", "ChtS4", "Yo13", "Yo14" };
                        string[] deCaseGana = new string[] { "GaMnst", "ChtVS", "GaRks" };
                        string[] deCaseNadi = new string[] { "NaAgdi", "NaMadhy", "NaAntmy" };

                        // Only Match_Varan is tested, so InitializeVariable runs once per cell, on
                        // the first Match row that reaches it, whichever factor that row names.
                        if (_formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._MatchVariablesForResearch.Match_Varan == null)
                        {
                            // Match arrays are always allocated with one group, whatever
                            // PlanetName contains.
                            _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._MatchVariablesForResearch.InitializeVariable(1);
                        }

                        // myQ1[1] picks the side. "Gn" puts the weights on side 1 and the marker
                        // on side 0. Anything else swaps them, with the weights on side 0 and the
                        // marker on side 1.
                        if (myQ1[1].Trim() == deCaseMatch[0])
                        {
                            // For "Varna-Gn-VaVsh", MD = 2. Side 0 gets the marker [3][3] = 3, and
                            // side 1 gets the four weights at [3][1..4] and the ConditionalField
                            // at [3][0].
                            MatchIndexIvalue = 0;
                            MatchIndex = 1;
                        }
                        else
                        {
                            MatchIndexIvalue = 1;
                            MatchIndex = 0;
                        }

                        // For each factor, myQ1[2] is looked up in that factor's own list. When
                        // nothing matches, MD keeps its earlier value.
                        if (myQ1[0].Trim() == "Varna")
                        {
                            for (int j1 = 0; j1 < deCaseVarna.Length; j1++)
                            {
                                if (myQ1[2].Trim() == deCaseVarna[j1])
                                {
                                    MD = j1;
                                    break;
                                }
                            }

                            // On the opposite side, the diagonal cell [k][k] is set to k = MD + 1,
                            // marking which category the weights belong to. For example, VaKsh
                            // gives MD = 1, so [2][2] = 2.
                            _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._MatchVariablesForResearch.Match_Varan[0][MatchIndexIvalue][MD + 1][MD + 1] = MD + 1;
                            // The weight count equals the number of categories in the factor:
                            // Varna 4, Vashya 5, Tara 9, Yoni 14, Maitri 7, Gana 3, Bhakut 12,
                            // Nadi 3. Each goes into slots 1..count.
                            for (int j1 = 0; j1 < 4; j1++)
                            {
                                // PlanetName is split only on ',', so a '#' in a Match row stays
                                // inside one entry and Convert.ToSingle throws FormatException on
                                // it. Four entries are read, and any extra ones are ignored.
                                _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._MatchVariablesForResearch.Match_Varan[0][MatchIndex][MD + 1][j1 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split(',')[j1]);
                            }

                            // Only the first ConditionalField value is read, because Match rows
                            // have a single group.
                            _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._MatchVariablesForResearch.Match_Varan[0][MatchIndex][MD + 1][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[0]);
                        }
                        if (myQ1[0].Trim() == "Vashya")
                        {
                            for (int j1 = 0; j1 < deCaseVashya.Length; j1++)
                            {
                                if (myQ1[2].Trim() == deCaseVashya[j1])
                                {
                                    MD = j1;
                                    break;
                                }
                            }

                            // For "Vashya-Yn-ChtS7", MD = 4. Side 1 gets the marker [5][5] = 5,
                            // and side 0 gets five weights at [5][1..5].
                            _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._MatchVariablesForResearch.Match_Vashya[0][MatchIndexIvalue][MD + 1][MD + 1] = MD + 1;
                            for (int j1 = 0; j1 < 5; j1++)
                            {
                                _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._MatchVariablesForResearch.Match_Vashya[0][MatchIndex][MD + 1][j1 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split(',')[j1]);
                            }
                            _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._MatchVariablesForResearch.Match_Vashya[0][MatchIndex][MD + 1][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[0]);
                        }
                        if (myQ1[0].Trim() == "Tara")
                        {
                            for (int j1 = 0; j1 < deCaseTara.Length; j1++)
                            {
                                if (myQ1[2].Trim() == deCaseTara[j1])
                                {
                                    MD = j1;
                                    break;
                                }
                            }
                            // Tara looks up its own nine-entry list. For "Tara-Gn-Sa", MD = 7,
                            // which gives the marker [8][8] = 8 on side 0 and weights at [8][1..9]
                            // on side 1.
                            _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._MatchVariablesForResearch.Match_Tara[0][MatchIndexIvalue][MD + 1][MD + 1] = MD + 1;
                            for (int j1 = 0; j1 < 9; j1++)
                            {
                                _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._MatchVariablesForResearch.Match_Tara[0][MatchIndex][MD + 1][j1 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split(',')[j1]);
                            }

                            _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._MatchVariablesForResearch.Match_Tara[0][MatchIndex][MD + 1][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[0]);
                        }
                        if (myQ1[0].Trim() == "Yoni")
                        {
                            for (int j1 = 0; j1 < deCaseYoni.Length; j1++)
                            {
                                if (myQ1[2].Trim() == deCaseYoni[j1])
                                {
                                    MD = j1;
                                    break;
                                }
                            }

                            // For "Yoni-Gn-Yo14", MD = 13, so the marker [14][14] = 14 is on side
                            // 0 and fourteen weights fill [14][1..14] on side 1.
                            _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._MatchVariablesForResearch.Match_Yoni[0][MatchIndexIvalue][MD + 1][MD + 1] = MD + 1;
                            for (int j1 = 0; j1 < 14; j1++)
                            {
                                _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._MatchVariablesForResearch.Match_Yoni[0][MatchIndex][MD + 1][j1 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split(',')[j1]);
                            }

                            _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._MatchVariablesForResearch.Match_Yoni[0][MatchIndex][MD + 1][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[0]);
                        }
                        if (myQ1[0].Trim() == "Maitri")
                        {
                            // The search starts at 1 and stores j1 - 1, so Su (Planets4[1]) gives
                            // MD = 0 and is stored at index 1.
                            for (int j1 = 1; j1 < Planets4.Length; j1++)
                            {
                                if (myQ1[2].Trim() == Planets4[j1])
                                {
                                    // The loop runs to the full length of Planets4, so Tk, Pr and
                                    // Ga match too, giving MD 9..11 and row index 10..12. As is
                                    // skipped, so "As" leaves MD from an earlier row.
                                    MD = j1 - 1;
                                    break;
                                }
                            }
                            // For "Maitri-Yn-Ve", MD = 5. The marker [6][6] = 6 goes to side 1,
                            // and seven weights go to side 0 at [6][1..7].
                            _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._MatchVariablesForResearch.Match_Maitri[0][MatchIndexIvalue][MD + 1][MD + 1] = MD + 1;
                            for (int j1 = 0; j1 < 7; j1++)
                            {
                                _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._MatchVariablesForResearch.Match_Maitri[0][MatchIndex][MD + 1][j1 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split(',')[j1]);
                            }

                            _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._MatchVariablesForResearch.Match_Maitri[0][MatchIndex][MD + 1][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[0]);
                        }
                        if (myQ1[0].Trim() == "Gana")
                        {
                            for (int j1 = 0; j1 < deCaseGana.Length; j1++)
                            {
                                if (myQ1[2].Trim() == deCaseGana[j1])
                                {
                                    MD = j1;
                                    break;
                                }
                            }

                            // For "Gana-Gn-GaRks", MD = 2, so row 3 holds the marker 3 on side 0
                            // and three weights on side 1.
                            _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._MatchVariablesForResearch.Match_Gana[0][MatchIndexIvalue][MD + 1][MD + 1] = MD + 1;
                            for (int j1 = 0; j1 < 3; j1++)
                            {
                                _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._MatchVariablesForResearch.Match_Gana[0][MatchIndex][MD + 1][j1 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split(',')[j1]);
                            }

                            _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._MatchVariablesForResearch.Match_Gana[0][MatchIndex][MD + 1][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[0]);
                        }
                        if (myQ1[0].Trim() == "Bhakut")
                        {
                            // Same offset: "S1" is Planets10[1], which gives MD = 0 and is stored
                            // at index 1.
                            for (int j1 = 1; j1 < Planets10.Length; j1++)
                            {
                                if (myQ1[2].Trim() == Planets10[j1])
                                {
                                    // "S12" gives MD = 11 and row 12. "Pd" is never tested because
                                    // the search starts at 1.
                                    MD = j1 - 1;
                                    break;
                                }
                            }

                            _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._MatchVariablesForResearch.Match_Bhakut[0][MatchIndexIvalue][MD + 1][MD + 1] = MD + 1;
                            for (int j1 = 0; j1 < 12; j1++)
                            {
                                _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._MatchVariablesForResearch.Match_Bhakut[0][MatchIndex][MD + 1][j1 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split(',')[j1]);
                            }

                            _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._MatchVariablesForResearch.Match_Bhakut[0][MatchIndex][MD + 1][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[0]);
                        }
                        if (myQ1[0].Trim() == "Nadi")
                        {
                            for (int j1 = 0; j1 < deCaseNadi.Length; j1++)
                            {
                                if (myQ1[2].Trim() == deCaseNadi[j1])
                                {
                                    MD = j1;
                                    break;
                                }
                            }

                            // For "Nadi-Yn-NaMadhy", MD = 1. The marker [2][2] = 2 goes on side 1,
                            // and three weights go on side 0.
                            _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._MatchVariablesForResearch.Match_Nadi[0][MatchIndexIvalue][MD + 1][MD + 1] = MD + 1;
                            for (int j1 = 0; j1 < 3; j1++)
                            {
                                _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._MatchVariablesForResearch.Match_Nadi[0][MatchIndex][MD + 1][j1 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split(',')[j1]);
                            }

                            _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._MatchVariablesForResearch.Match_Nadi[0][MatchIndex][MD + 1][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[0]);
                        }
                        // Kinds starting with PlanetInHouse choose the variant index MD (0..9),
                        // while myQ1[2] chooses the house through Houses (Am=0, H1=1 ... H12=12).
                        // Plain PlanetInHouse and the Vrtx variant both use MD = 0, but the plain
                        // form always uses house index 0.
                        if (myQ1[0].Trim().StartsWith("PlanetInHouse"))
                        {
                            // A kind that starts with PlanetInHouse but is none of the names below
                            // falls through every branch. It keeps MD from an earlier row and
                            // house index 0, and it is still written.
                            string[] Houses = new string[] { "Am", "H1", "H2", "H3", "H4", "H5", "H6", "H7", "H8", "H9", "H10", "H11", "H12" };

                            // The plain form ignores myQ1[2] and uses house index 0. It still
                            // needs a fourth part, because myQ1[3] is read below for the planet.
                            if (myQ1[0].Trim() == "PlanetInHouse")
                            {
                                MD = 0;
                                PlanetMultiple_Index = 0;
                            }
                            else if (myQ1[0].Trim() == "PlanetInHouseVrtx")
                            {
                                // Vrtx shares MD = 0 with the plain form, so only the house index
                                // separates them. "PlanetInHouseVrtx-Gn-Am-Su" writes to the same
                                // place as a plain row for Su.
                                MD = 0;
                                PlanetMultiple_Index = 0;
                                for (int j1 = 0; j1 < Houses.Length; j1++)
                                {
                                    if (myQ1[2].Trim() == Houses[j1])
                                    {
                                        PlanetMultiple_Index = j1;
                                        break;
                                    }
                                }
                            }
                            else if (myQ1[0].Trim() == "PlanetInHouseAqar")
                            {
                                // For "PlanetInHouseAqar-Gn-H7-Ju", MD = 1, the house index is 7
                                // and PlanetIndex is 5, so side 0 cell [1][7][5][0] gets 7 and
                                // side 1 cell [1][7][5] gets the weights.
                                MD = 1;
                                PlanetMultiple_Index = 0;
                                for (int j1 = 0; j1 < Houses.Length; j1++)
                                {
                                    if (myQ1[2].Trim() == Houses[j1])
                                    {
                                        PlanetMultiple_Index = j1;
                                        break;
                                    }
                                }
                            }
                            else if (myQ1[0].Trim() == "PlanetInHouseVhrJy")
                            {
                                MD = 2;
                                PlanetMultiple_Index = 0;
                                for (int j1 = 0; j1 < Houses.Length; j1++)
                                {
                                    if (myQ1[2].Trim() == Houses[j1])
                                    {
                                        PlanetMultiple_Index = j1;
                                        break;
                                    }
                                }
                            }
                            else if (myQ1[0].Trim() == "PlanetInHouseMdVrtxMd")
                            {
                                // Each Md variant takes a fixed MD from 3 to 9, in the order
                                // listed. The house lookup itself is the same for every variant.
                                MD = 3;
                                PlanetMultiple_Index = 0;
                                for (int j1 = 0; j1 < Houses.Length; j1++)
                                {
                                    if (myQ1[2].Trim() == Houses[j1])
                                    {
                                        PlanetMultiple_Index = j1;
                                        break;
                                    }
                                }
                            }
                            else if (myQ1[0].Trim() == "PlanetInHouseMdAqar")
                            {
                                MD = 4;
                                PlanetMultiple_Index = 0;
                                for (int j1 = 0; j1 < Houses.Length; j1++)
                                {
                                    if (myQ1[2].Trim() == Houses[j1])
                                    {
                                        PlanetMultiple_Index = j1;
                                        break;
                                    }
                                }
                            }
                            else if (myQ1[0].Trim() == "PlanetInHouseMdVhrJy")
                            {
                                MD = 5;
                                PlanetMultiple_Index = 0;
                                for (int j1 = 0; j1 < Houses.Length; j1++)
                                {
                                    if (myQ1[2].Trim() == Houses[j1])
                                    {
                                        PlanetMultiple_Index = j1;
                                        break;
                                    }
                                }
                            }
                            else if (myQ1[0].Trim() == "PlanetInHouseMdVrtxBN")
                            {
                                MD = 6;
                                PlanetMultiple_Index = 0;
                                for (int j1 = 0; j1 < Houses.Length; j1++)
                                {
                                    if (myQ1[2].Trim() == Houses[j1])
                                    {
                                        PlanetMultiple_Index = j1;
                                        break;
                                    }
                                }
                            }
                            else if (myQ1[0].Trim() == "PlanetInHouseMdVrtxMdBN")
                            {
                                MD = 7;
                                PlanetMultiple_Index = 0;
                                for (int j1 = 0; j1 < Houses.Length; j1++)
                                {
                                    if (myQ1[2].Trim() == Houses[j1])
                                    {
                                        PlanetMultiple_Index = j1;
                                        break;
                                    }
                                }
                            }
                            else if (myQ1[0].Trim() == "PlanetInHouseMdVrtxMdBLrd")
                            {
                                MD = 8;
                                PlanetMultiple_Index = 0;
                                for (int j1 = 0; j1 < Houses.Length; j1++)
                                {
                                    if (myQ1[2].Trim() == Houses[j1])
                                    {
                                        PlanetMultiple_Index = j1;
                                        break;
                                    }
                                }
                            }
                            else if (myQ1[0].Trim() == "PlanetInHouseMdVrtxMdA4BPln")
                            {
                                MD = 9;
                                PlanetMultiple_Index = 0;
                                for (int j1 = 0; j1 < Houses.Length; j1++)
                                {
                                    if (myQ1[2].Trim() == Houses[j1])
                                    {
                                        PlanetMultiple_Index = j1;
                                        break;
                                    }
                                }
                            }

                            // myQ1[3] is the planet, looked up in Planets4 (As=0). When nothing
                            // matches, it stays 0, which is As.
                            for (int j1 = 0; j1 < Planets4.Length; j1++)
                            {
                                // myQ1[3] must exist for every PlanetInHouse kind, or this lookup
                                // throws IndexOutOfRangeException.
                                if (myQ1[3].Trim() == Planets4[j1])
                                {
                                    PlanetIndex = j1;
                                    break;
                                }
                            }

                            // On the marker side, slot 0 holds the house index, not a weight.
                            _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._MatchVariablesForResearch.Match_PlanetInHouse[0][MatchIndexIvalue][MD][PlanetMultiple_Index][PlanetIndex][0] = PlanetMultiple_Index;
                            // Twelve weights go into slots 1..12 on the weights side, and slot 0
                            // there receives the ConditionalField value.
                            for (int j1 = 0; j1 < 12; j1++)
                            {
                                // Twelve comma entries are needed. In the Aqar example, side 1 at
                                // [1][7][5] receives them in slots 1..12.
                                _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._MatchVariablesForResearch.Match_PlanetInHouse[0][MatchIndex][MD][PlanetMultiple_Index][PlanetIndex][j1 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split(',')[j1]);
                            }

                            // The two sides always differ, so slot 0 holds the house index on the
                            // marker side and the ConditionalField value on the weights side, and
                            // neither overwrites the other.
                            _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._MatchVariablesForResearch.Match_PlanetInHouse[0][MatchIndex][MD][PlanetMultiple_Index][PlanetIndex][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[0]);
                        }
                        // Same layout as PlanetInHouse, with signs looked up through Signs (Am=0,
                        // S1=1 ... S12=12).
                        if (myQ1[0].Trim().StartsWith("PlanetInSign"))
                        {
                            // For example, "PlanetInSignMdVhrJy-Yn-S5-Mo" gives MD = 5, sign index
                            // 5 and PlanetIndex 2, with the marker on side 1 and the weights on
                            // side 0.
                            if (myQ1[0].Trim() == "PlanetInSign")
                            {
                                MD = 0;
                                PlanetMultiple_Index = 0;
                            }
                            else if (myQ1[0].Trim() == "PlanetInSignVrtx")
                            {
                                MD = 0;
                                PlanetMultiple_Index = 0;
                                // Am in myQ1[2] gives sign index 0, the same place the plain form
                                // uses.
                                for (int j1 = 0; j1 < Signs.Length; j1++)
                                {
                                    if (myQ1[2].Trim() == Signs[j1])
                                    {
                                        PlanetMultiple_Index = j1;
                                        break;
                                    }
                                }
                            }
                            else if (myQ1[0].Trim() == "PlanetInSignAqar")
                            {
                                MD = 1;
                                PlanetMultiple_Index = 0;
                                for (int j1 = 0; j1 < Signs.Length; j1++)
                                {
                                    if (myQ1[2].Trim() == Signs[j1])
                                    {
                                        PlanetMultiple_Index = j1;
                                        break;
                                    }
                                }
                            }
                            else if (myQ1[0].Trim() == "PlanetInSignVhrJy")
                            {
                                MD = 2;
                                PlanetMultiple_Index = 0;
                                for (int j1 = 0; j1 < Signs.Length; j1++)
                                {
                                    if (myQ1[2].Trim() == Signs[j1])
                                    {
                                        PlanetMultiple_Index = j1;
                                        break;
                                    }
                                }
                            }
                            else if (myQ1[0].Trim() == "PlanetInSignMdVrtxMd")
                            {
                                MD = 3;
                                PlanetMultiple_Index = 0;
                                for (int j1 = 0; j1 < Signs.Length; j1++)
                                {
                                    if (myQ1[2].Trim() == Signs[j1])
                                    {
                                        PlanetMultiple_Index = j1;
                                        break;
                                    }
                                }
                            }
                            else if (myQ1[0].Trim() == "PlanetInSignMdAqar")
                            {
                                MD = 4;
                                PlanetMultiple_Index = 0;
                                for (int j1 = 0; j1 < Signs.Length; j1++)
                                {
                                    if (myQ1[2].Trim() == Signs[j1])
                                    {
                                        PlanetMultiple_Index = j1;
                                        break;
                                    }
                                }
                            }
                            else if (myQ1[0].Trim() == "PlanetInSignMdVhrJy")
                            {
                                MD = 5;
                                PlanetMultiple_Index = 0;
                                for (int j1 = 0; j1 < Signs.Length; j1++)
                                {
                                    if (myQ1[2].Trim() == Signs[j1])
                                    {
                                        PlanetMultiple_Index = j1;
                                        break;
                                    }
                                }
                            }
                            else if (myQ1[0].Trim() == "PlanetInSignMdVrtxBN")
                            {
                                MD = 6;
                                PlanetMultiple_Index = 0;
                                for (int j1 = 0; j1 < Signs.Length; j1++)
                                {
                                    if (myQ1[2].Trim() == Signs[j1])
                                    {
                                        PlanetMultiple_Index = j1;
                                        break;
                                    }
                                }
                            }
                            else if (myQ1[0].Trim() == "PlanetInSignMdVrtxMdBN")
                            {
                                MD = 7;
                                PlanetMultiple_Index = 0;
                                for (int j1 = 0; j1 < Signs.Length; j1++)
                                {
                                    if (myQ1[2].Trim() == Signs[j1])
                                    {
                                        PlanetMultiple_Index = j1;
                                        break;
                                    }
                                }
                            }
                            else if (myQ1[0].Trim() == "PlanetInSignMdVrtxMdBLrd")
                            {
                                MD = 8;
                                PlanetMultiple_Index = 0;
                                for (int j1 = 0; j1 < Signs.Length; j1++)
                                {
                                    if (myQ1[2].Trim() == Signs[j1])
                                    {
                                        PlanetMultiple_Index = j1;
                                        break;
                                    }
                                }
                            }
                            else if (myQ1[0].Trim() == "PlanetInSignMdVrtxMdA4BPln")
                            {
                                MD = 9;
                                PlanetMultiple_Index = 0;
                                for (int j1 = 0; j1 < Signs.Length; j1++)
                                {
                                    if (myQ1[2].Trim() == Signs[j1])
                                    {
                                        PlanetMultiple_Index = j1;
                                        break;
                                    }
                                }
                            }

                            // As in PlanetInHouse, a planet that is not in Planets4 leaves
                            // PlanetIndex at 0, the As slot.
                            for (int j1 = 0; j1 < Planets4.Length; j1++)
                            {
                                if (myQ1[3].Trim() == Planets4[j1])
                                {
                                    PlanetIndex = j1;
                                    break;
                                }
                            }

                            _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._MatchVariablesForResearch.Match_PlanetInSign[0][MatchIndexIvalue][MD][PlanetMultiple_Index][PlanetIndex][0] = PlanetMultiple_Index;
                            for (int j1 = 0; j1 < 12; j1++)
                            {
                                // Each PlanetInSign row needs twelve comma entries. Extra entries
                                // are ignored.
                                _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._MatchVariablesForResearch.Match_PlanetInSign[0][MatchIndex][MD][PlanetMultiple_Index][PlanetIndex][j1 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split(',')[j1]);
                            }

                            _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._MatchVariablesForResearch.Match_PlanetInSign[0][MatchIndex][MD][PlanetMultiple_Index][PlanetIndex][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[0]);
                        }

                        // Kinds beginning with PlanetInNakshatraNx share the prefix but are
                        // excluded here; they are handled only by the block below.
                        if (myQ1[0].Trim().StartsWith("PlanetInNakshatra") && !myQ1[0].Trim().StartsWith("PlanetInNakshatraNx"))
                        {
                            // Index 0 is Am and 1..27 come from Nakshatra in order, so "Nk1" gives
                            // 1.
                            string[] Nak28CaseArr = new string[28];
                            Nak28CaseArr[0] = "Am";
                            ArrayHelpers.ForEachWithIndex(Nakshatra, (item, index) => Nak28CaseArr[index + 1] = item);

                            // For example, "PlanetInNakshatraAqar-Gn-Nk10-Mo" gives MD = 1,
                            // nakshatra index 10 and PlanetIndex 2.
                            if (myQ1[0].Trim() == "PlanetInNakshatra")
                            {
                                MD = 0;
                                PlanetMultiple_Index = 0;
                            }
                            else if (myQ1[0].Trim() == "PlanetInNakshatraVrtx")
                            {
                                MD = 0;
                                PlanetMultiple_Index = 0;
                                // A myQ1[2] that is not in the list leaves the nakshatra index at
                                // 0, the Am slot.
                                for (int j1 = 0; j1 < Nak28CaseArr.Length; j1++)
                                {
                                    if (myQ1[2].Trim() == Nak28CaseArr[j1])
                                    {
                                        PlanetMultiple_Index = j1;
                                        break;
                                    }
                                }
                            }
                            else if (myQ1[0].Trim() == "PlanetInNakshatraAqar")
                            {
                                MD = 1;
                                PlanetMultiple_Index = 0;
                                for (int j1 = 0; j1 < Nak28CaseArr.Length; j1++)
                                {
                                    if (myQ1[2].Trim() == Nak28CaseArr[j1])
                                    {
                                        PlanetMultiple_Index = j1;
                                        break;
                                    }
                                }
                            }
                            else if (myQ1[0].Trim() == "PlanetInNakshatraVhrJy")
                            {
                                MD = 2;
                                PlanetMultiple_Index = 0;
                                for (int j1 = 0; j1 < Nak28CaseArr.Length; j1++)
                                {
                                    if (myQ1[2].Trim() == Nak28CaseArr[j1])
                                    {
                                        PlanetMultiple_Index = j1;
                                        break;
                                    }
                                }
                            }
                            else if (myQ1[0].Trim() == "PlanetInNakshatraMdVrtxMd")
                            {
                                MD = 3;
                                PlanetMultiple_Index = 0;
                                for (int j1 = 0; j1 < Nak28CaseArr.Length; j1++)
                                {
                                    if (myQ1[2].Trim() == Nak28CaseArr[j1])
                                    {
                                        PlanetMultiple_Index = j1;
                                        break;
                                    }
                                }
                            }
                            else if (myQ1[0].Trim() == "PlanetInNakshatraMdAqar")
                            {
                                MD = 4;
                                PlanetMultiple_Index = 0;
                                for (int j1 = 0; j1 < Nak28CaseArr.Length; j1++)
                                {
                                    if (myQ1[2].Trim() == Nak28CaseArr[j1])
                                    {
                                        PlanetMultiple_Index = j1;
                                        break;
                                    }
                                }
                            }
                            else if (myQ1[0].Trim() == "PlanetInNakshatraMdVhrJy")
                            {
                                MD = 5;
                                PlanetMultiple_Index = 0;
                                for (int j1 = 0; j1 < Nak28CaseArr.Length; j1++)
                                {
                                    if (myQ1[2].Trim() == Nak28CaseArr[j1])
                                    {
                                        PlanetMultiple_Index = j1;
                                        break;
                                    }
                                }
                            }
                            else if (myQ1[0].Trim() == "PlanetInNakshatraMdVrtxBN")
                            {
                                MD = 6;
                                PlanetMultiple_Index = 0;
                                for (int j1 = 0; j1 < Nak28CaseArr.Length; j1++)
                                {
                                    if (myQ1[2].Trim() == Nak28CaseArr[j1])
                                    {
                                        PlanetMultiple_Index = j1;
                                        break;
                                    }
                                }
                            }
                            else if (myQ1[0].Trim() == "PlanetInNakshatraMdVrtxMdBN")
                            {
                                MD = 7;
                                PlanetMultiple_Index = 0;
                                for (int j1 = 0; j1 < Nak28CaseArr.Length; j1++)
                                {
                                    if (myQ1[2].Trim() == Nak28CaseArr[j1])
                                    {
                                        PlanetMultiple_Index = j1;
                                        break;
                                    }
                                }
                            }
                            else if (myQ1[0].Trim() == "PlanetInNakshatraMdVrtxMdBLrd")
                            {
                                MD = 8;
                                PlanetMultiple_Index = 0;
                                for (int j1 = 0; j1 < Nak28CaseArr.Length; j1++)
                                {
                                    if (myQ1[2].Trim() == Nak28CaseArr[j1])
                                    {
                                        PlanetMultiple_Index = j1;
                                        break;
                                    }
                                }
                            }
                            else if (myQ1[0].Trim() == "PlanetInNakshatraMdVrtxMdA4BPln")
                            {
                                MD = 9;
                                PlanetMultiple_Index = 0;
                                for (int j1 = 0; j1 < Nak28CaseArr.Length; j1++)
                                {
                                    if (myQ1[2].Trim() == Nak28CaseArr[j1])
                                    {
                                        PlanetMultiple_Index = j1;
                                        break;
                                    }
                                }
                            }

                            // myQ1[3] is read for the planet here too, so every PlanetInNakshatra
                            // kind needs four parts.
                            for (int j1 = 0; j1 < Planets4.Length; j1++)
                            {
                                if (myQ1[3].Trim() == Planets4[j1])
                                {
                                    PlanetIndex = j1;
                                    break;
                                }
                            }

                            _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._MatchVariablesForResearch.Match_PlanetInNak[0][MatchIndexIvalue][MD][PlanetMultiple_Index][PlanetIndex][0] = PlanetMultiple_Index;
                            // Twenty-seven weights go into slots 1..27.
                            for (int j1 = 0; j1 < 27; j1++)
                            {
                                _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._MatchVariablesForResearch.Match_PlanetInNak[0][MatchIndex][MD][PlanetMultiple_Index][PlanetIndex][j1 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split(',')[j1]);
                            }

                            // As in the other Match kinds, slot 0 on the weights side takes the
                            // first ConditionalField entry, while the marker side's slot 0 holds
                            // the nakshatra index.
                            _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._MatchVariablesForResearch.Match_PlanetInNak[0][MatchIndex][MD][PlanetMultiple_Index][PlanetIndex][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[0]);
                        }

                        if (myQ1[0].Trim().StartsWith("PlanetInNakshatraNx"))
                        {
                            // Index 0 of the returned list is set to Am here, so a lookup of "Am"
                            // gives index 0 just as in the other Match lookups.
                            Nak36CaseArr = GetNak36CaseArr();
                            // Because index 0 is set after the call, the returned list's own first
                            // entry can never be matched.
                            Nak36CaseArr[0] = "Am";
                            if (myQ1[0].Trim() == "PlanetInNakshatraNx")
                            {
                                MD = 0;
                                PlanetMultiple_Index = 0;
                            }
                            else if (myQ1[0].Trim() == "PlanetInNakshatraNxVrtx")
                            {
                                MD = 0;
                                PlanetMultiple_Index = 0;
                                // The index taken from myQ1[2] is that entry's position in the
                                // list GetNak36CaseArr returned, so its range depends on that
                                // list's length. No match leaves it at 0.
                                for (int j1 = 0; j1 < Nak36CaseArr.Length; j1++)
                                {
                                    if (myQ1[2].Trim() == Nak36CaseArr[j1])
                                    {
                                        PlanetMultiple_Index = j1;
                                        break;
                                    }
                                }
                            }
                            else if (myQ1[0].Trim() == "PlanetInNakshatraNxAqar")
                            {
                                MD = 1;
                                PlanetMultiple_Index = 0;
                                for (int j1 = 0; j1 < Nak36CaseArr.Length; j1++)
                                {
                                    if (myQ1[2].Trim() == Nak36CaseArr[j1])
                                    {
                                        PlanetMultiple_Index = j1;
                                        break;
                                    }
                                }
                            }
                            else if (myQ1[0].Trim() == "PlanetInNakshatraNxVhrJy")
                            {
                                MD = 2;
                                PlanetMultiple_Index = 0;
                                for (int j1 = 0; j1 < Nak36CaseArr.Length; j1++)
                                {
                                    if (myQ1[2].Trim() == Nak36CaseArr[j1])
                                    {
                                        PlanetMultiple_Index = j1;
                                        break;
                                    }
                                }
                            }
                            else if (myQ1[0].Trim() == "PlanetInNakshatraNxMdVrtxMd")
                            {
                                MD = 3;
                                PlanetMultiple_Index = 0;
                                for (int j1 = 0; j1 < Nak36CaseArr.Length; j1++)
                                {
                                    if (myQ1[2].Trim() == Nak36CaseArr[j1])
                                    {
                                        PlanetMultiple_Index = j1;
                                        break;
                                    }
                                }
                            }
                            else if (myQ1[0].Trim() == "PlanetInNakshatraNxMdAqar")
                            {
                                MD = 4;
                                PlanetMultiple_Index = 0;
                                for (int j1 = 0; j1 < Nak36CaseArr.Length; j1++)
                                {
                                    if (myQ1[2].Trim() == Nak36CaseArr[j1])
                                    {
                                        PlanetMultiple_Index = j1;
                                        break;
                                    }
                                }
                            }
                            else if (myQ1[0].Trim() == "PlanetInNakshatraNxMdVhrJy")
                            {
                                MD = 5;
                                PlanetMultiple_Index = 0;
                                for (int j1 = 0; j1 < Nak36CaseArr.Length; j1++)
                                {
                                    if (myQ1[2].Trim() == Nak36CaseArr[j1])
                                    {
                                        PlanetMultiple_Index = j1;
                                        break;
                                    }
                                }
                            }
                            else if (myQ1[0].Trim() == "PlanetInNakshatraNxMdVrtxBN")
                            {
                                MD = 6;
                                PlanetMultiple_Index = 0;
                                for (int j1 = 0; j1 < Nak36CaseArr.Length; j1++)
                                {
                                    if (myQ1[2].Trim() == Nak36CaseArr[j1])
                                    {
                                        PlanetMultiple_Index = j1;
                                        break;
                                    }
                                }
                            }
                            else if (myQ1[0].Trim() == "PlanetInNakshatraNxMdVrtxMdBN")
                            {
                                MD = 7;
                                PlanetMultiple_Index = 0;
                                for (int j1 = 0; j1 < Nak36CaseArr.Length; j1++)
                                {
                                    if (myQ1[2].Trim() == Nak36CaseArr[j1])
                                    {
                                        PlanetMultiple_Index = j1;
                                        break;
                                    }
                                }
                            }
                            else if (myQ1[0].Trim() == "PlanetInNakshatraNxMdVrtxMdBLrd")
                            {
                                MD = 8;
                                PlanetMultiple_Index = 0;
                                for (int j1 = 0; j1 < Nak36CaseArr.Length; j1++)
                                {
                                    if (myQ1[2].Trim() == Nak36CaseArr[j1])
                                    {
                                        PlanetMultiple_Index = j1;
                                        break;
                                    }
                                }
                            }
                            else if (myQ1[0].Trim() == "PlanetInNakshatraNxMdVrtxMdA4BPln")
                            {
                                MD = 9;
                                PlanetMultiple_Index = 0;
                                for (int j1 = 0; j1 < Nak36CaseArr.Length; j1++)
                                {
                                    if (myQ1[2].Trim() == Nak36CaseArr[j1])
                                    {
                                        PlanetMultiple_Index = j1;
                                        break;
                                    }
                                }
                            }

                            for (int j1 = 0; j1 < Planets4.Length; j1++)
                            {
                                if (myQ1[3].Trim() == Planets4[j1])
                                {
                                    PlanetIndex = j1;
                                    break;
                                }
                            }

                            _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._MatchVariablesForResearch.Match_PlanetInNak36[0][MatchIndexIvalue][MD][PlanetMultiple_Index][PlanetIndex][0] = PlanetMultiple_Index;
                            // Thirty-six weights go into slots 1..36, so PlanetName needs at least
                            // 36 comma entries.
                            for (int j1 = 0; j1 < 36; j1++)
                            {
                                _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._MatchVariablesForResearch.Match_PlanetInNak36[0][MatchIndex][MD][PlanetMultiple_Index][PlanetIndex][j1 + 1] = Convert.ToSingle(dt2.Rows[rw]["PlanetName"].ToString().Split(',')[j1]);
                            }

                            // Slot 0 on the weights side receives the first ConditionalField
                            // entry. The marker side's slot 0 already holds the list index written
                            // just above.
                            _formulaTable._ResearchTypeVariables[Y1][ResultType][MD1][Indx1][NR]._MatchVariablesForResearch.Match_PlanetInNak36[0][MatchIndex][MD][PlanetMultiple_Index][PlanetIndex][0] = Convert.ToSingle(dt2.Rows[rw]["ConditionalField"].ToString().Split(',')[0]);
                        }
                    }
                    #endregion
                }
            }
            // Only the formula rows are returned. The decoded weights reach the caller through the
            // ref parameter.
            return dt1;
        }
    }
}
