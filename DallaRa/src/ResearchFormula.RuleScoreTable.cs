/*
 * Scores one chart against research rules stored in SQLite and returns one table row for each
 * scored contribution. ScoreResearchRules first reads the rule rows for tableName. For each rule
 * it loads the formula rows and parses their '#'- and ','-separated numbers into weight rows
 * inside a FormulaTable, keyed by rule, planet, sign, cell and type. It then builds that rule's
 * chart: planet degrees, plus the three dasha lords or the transit positions. It walks the rule's
 * '#'-separated settings, and each enabled flag adds rows whose score is a looked-up weight times
 * that weight row's slot-0 multiplier. The running total over all rules is finally mapped to a
 * probability bucket through threshold lists kept on the first rule row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SQLite;

namespace DallaRa
{
    public partial class ResearchFormula
    {

        /// <summary>
        /// Returns the result table, and through the out parameters the summed score of all rules
        /// and its probability bucket. planetDegreeList and sayanDegreeList go unchanged into
        /// GetPlanetDegrees for every rule. julianDay is used only by the dasha calculation. A
        /// non-empty eventDate replaces the current date as the moment for dasha and transit
        /// positions. sex is used as the first array index whenever dasha and transit weights are
        /// read, which is the dimension that loading fills once per '#'-separated set; yoga weights
        /// are always read from set 0.
        /// </summary>
        internal DataTable ScoreResearchRules(string planetDegreeList, string sayanDegreeList, double julianDay, string tableName, string eventDate, int sex, out float grandAverageTotal, out int probability)
        {
            // Both out values are assigned before the try so that the method can leave through the
            // catch with them defined. On success they are overwritten at the end of the try.
            grandAverageTotal = 0;
            probability = 0;
            // The result table has six columns in a fixed order: an int running number, the row
            // label, the cell code, the formula text, a float position value and a float score.
            // Every row added below fills all six. The per-rule summary row uses an empty formula
            // text and position 0.
            DataTable dt = new DataTable();
            DataColumnCollection columns = dt.Columns;
            columns.AddRange(new DataColumn[] {
                    new DataColumn(q.ahw(340683023), typeof(int)),
                    new DataColumn(q.ahw(340659027), typeof(string)),
                    new DataColumn(q.ahw(340659022), typeof(string)),
                    new DataColumn(q.ahw(340669626), typeof(string)),
                    new DataColumn(q.ahw(340678103), typeof(float)),
                    new DataColumn(q.ahw(340669758), typeof(float))
                });
            try
            {
                // Ten planet prefixes. The position of the prefix that the planet column starts
                // with becomes planetNo, so planetNo stays within 0 to 9. planetNo is also the
                // planet whose position is read when the row label is built, and the prefix at
                // that position begins a mode 0 label.
                string[] planetPrefixes = new string[10] { q.ahw(340682129), q.ahw(340677971), q.ahw(340677961), q.ahw(340677959), q.ahw(340678333), q.ahw(340678315), q.ahw(340678305), q.ahw(340678303), q.ahw(340681074), q.ahw(340681064) };
                string label = string.Empty, sql = string.Empty;
                // Per-rule longitudes, replaced for each rule by GetPlanetDegrees. Every later
                // loop that reads them assumes thirteen slots, with slot 0 as the reference and
                // slots 1 to 12 as the other chart points.
                double[] planetDegrees = new double[13];
                // F1 ends up holding the sign of each chart slot as returned by ShowChart, and it
                // is the main input to all yoga and dasha checks. F3 holds truncated degrees and
                // is read wherever a nakshatra position is needed: PlnInNak and the planetToHriin
                // lookups. natalRasi is derived from F1 for the transit comparisons.
                byte[] F1 = new byte[13], natalRasi = new byte[13], F3 = new byte[13], F2 = new byte[13], F4 = new byte[13];
                // buf and chart are created once and reused for every rule. ShowChart receives buf
                // by reference on each call.
                VarshPhal buf = new VarshPhal();
                LeoChart chart = new LeoChart();
                // Three type codes. The position of the one that matches becomes typeNo. Scoring
                // later turns typeNo 0 or 1 into the active set's sex as the last researchRef
                // index, and any other value into 2.
                string[] str4 = new string[3] { q.ahw(340682121), q.ahw(340681793), q.ahw(340682113) };
                // Eleven names for the single-planet yoga arrays. The position of parts[1] in this
                // list becomes the second index of PlnInSign, PlnInHse and PlnInNak when their
                // rows are loaded.
                string[] B1 = new string[11] { q.ahw(340669738), q.ahw(340677971), q.ahw(340677961), q.ahw(340677959), q.ahw(340678333), q.ahw(340678315), q.ahw(340678305), q.ahw(340678303), q.ahw(340681074), q.ahw(340681064), q.ahw(340669728) };
                // Thirteen names used for two things: building planet-pair labels, and turning the
                // name fields of dasha and transit formulas into array positions. Positions 1 to 9
                // hold the same codes as planetPrefixes 1 to 9, so a planet keeps one number in
                // both lists. Scoring labels also pick names from this list by planet number.
                string[] B2 = new string[13] { q.ahw(340669738), q.ahw(340677971), q.ahw(340677961), q.ahw(340677959), q.ahw(340678333), q.ahw(340678315), q.ahw(340678305), q.ahw(340678303), q.ahw(340681074), q.ahw(340681064), q.ahw(340669712), q.ahw(340669710), q.ahw(340669700) };
                // Thirteen names indexed by the divisional position computed for label modes 3 and
                // 4. For F1 signs 1 to 12, the index formulas there always give a value from 1 to
                // 12, so position 0 is never reached from those modes.
                string[] B3 = new string[13] { q.ahw(340669810), q.ahw(340669807), q.ahw(340669797), q.ahw(340669779), q.ahw(340669769), q.ahw(340669767), q.ahw(340670141), q.ahw(340670123), q.ahw(340670113), q.ahw(340670111), q.ahw(340670101), q.ahw(340670083), q.ahw(340670201) };
                // Ten names. The position of parts[2] in this list selects the planet slot for
                // most dasha weight arrays. B4[index] is also appended to the label of every dasha
                // row after the first group.
                string[] B4 = new string[10] { q.ahw(340670199), q.ahw(340677971), q.ahw(340677961), q.ahw(340677959), q.ahw(340678333), q.ahw(340678315), q.ahw(340678305), q.ahw(340678303), q.ahw(340681074), q.ahw(340681064) };
                // Six cell codes. The formula's cell column is looked up here to set cellNo, the
                // fourth researchRef index, and B5[cellNo] is written into the cell column of
                // every result row, including the summary rows.
                string[] B5 = new string[6] { q.ahw(340680988), q.ahw(340670189), q.ahw(340670168), q.ahw(340677971), q.ahw(340680968), q.ahw(340670165) };
                // B6 holds the current rule's settings split on '#'. plusval is the score of the
                // row being added and is reset after most rows. rowLabel is rebuilt for each rule
                // before scoring, and it is the same for all rows of that rule.
                string[] B6 = null; float plusval = 0; string rowLabel = string.Empty;
                // Dasha level 0, 1 or 2, chosen by the settings segment that carries three flags.
                // It is not reset per rule, so a dasha rule without that segment reuses the level
                // of an earlier rule.
                byte dashaLevel = 0;
                // Receives the two CalcPlnDegreeSayan results in turn for transit rules. Only
                // their joined text is passed on, to GetPlanetDegrees.
                double[] planetRasisDegree = new double[4];
                Astronomy astronomy = new Astronomy();
                // Filled by GetDasaDetailsForResearch. Entries 1, 2 and 3 are copied into
                // dashaLords as the lords of levels 0, 1 and 2; entry 0 is not read.
                byte[] dashaSplit = new byte[5];
                // total is not reset between rules, so it sums every score of every rule and
                // becomes grandAverageTotal. setCount is the number of '#' sets in the formula row
                // being loaded, and age is refreshed from the degrees of each rule.
                double age = 0; int setCount = 1; float total = 0;
                // cellNo and chartNo keep their previous values when a formula row's cell code is
                // not in B5. sexNo starts at 2 and is set per rule from typeNo just before
                // scoring. value holds the weight position for the current row.
                byte value = 0, cellNo = 0, chartNo = 0, sexNo = 2;
                // Three label prefixes indexed by dashaLevel. The formula text of every dasha row
                // starts with yogaLord[dashaLevel].
                string[] yogaLord = new string[3] {
                    q.ahw(340670151), q.ahw(340670013), q.ahw(340669995)
                };
                // Set by the combination settings segment and read by the dasha flag segments as
                // ten entries, one for each index from 0 to 9, each parsed with Convert.ToByte. It
                // is never reset, so the combination segment must come earlier in B6 or in an
                // earlier rule. While it is still null, the first read throws and the catch ends
                // all scoring.
                string[] dhasaCombinationPlanet = null;
                // dasanaNo numbers rows 1, 2, 3 and so on across all rules, summary rows included,
                // so numbers never restart per rule. dasaQNo is read per rule and chooses which
                // degrees GetPlanetDegrees returns.
                int dasanaNo = 1; int dasaQNo = 0;
                // Nine planet numbers indexed by a truncated degree reduced modulo 9. If Modulo is
                // the plain remainder, an F3 of 10 gives index 1 and planet 6, and an F3 of 7
                // gives index 7 and planet 7.
                int[] planetToHriin = new int[9] { 9, 6, 1, 2, 3, 8, 5, 7, 4 };
                // Aspect offsets per dasha lord, indexed by the lord's number minus one. Each
                // entry is split on ',' and each non-empty piece is added to a house or a sign.
                // The last two entries are empty strings, which split into a single empty piece,
                // so lords 8 and 9 produce no aspect rows.
                string[] dhasaLordInHouses = new string[9] {
                    q.ahw(340678583), q.ahw(340678583), q.ahw(340678519), q.ahw(340678583), q.ahw(340669985),
                    q.ahw(340678583), q.ahw(340669981), string.Empty, string.Empty
                };
                // Seven 'from-to' ranges, one for each first planet of a pair. For index i, k runs
                // from the first number up to but excluding the second, and the pair is B2[i + 1]
                // with B2[k + i + 2]. A range of 0-3 at i = 0 would pair planet 1 with planets 2,
                // 3 and 4. Loading and scoring both walk these ranges, so the pairs they visit
                // match.
                string[] planetPairRanges = new string[7] { q.ahw(340670247), q.ahw(340670237), q.ahw(340670219), q.ahw(340670209), q.ahw(340670335), q.ahw(340670325), q.ahw(340670307) };
                // Single quotes are doubled before tableName is pasted into the SQL text, so a quote in tableName
                // cannot end the literal early. A null tableName becomes an empty string.
                string safeTableName = (tableName ?? string.Empty).Replace("'", "''");
                // First query: the rule rows of this table. Their order decides searchNo and the
                // order of the result rows. It also decides which row carries the probability
                // thresholds, because only the first row is read for them.
                sql = q.ahw(340669960) + safeTableName + q.ahw(340670346);
                DataTable resultDt = new DataTable();
                // The SQLiteDataAdapter opens and closes its own connection from ConnStr during
                // Fill, so no connection is held across rules. A new adapter is made for each
                // formula query below.
                SQLiteDataAdapter resultPtDa = new SQLiteDataAdapter(sql, ConnStr);
                resultPtDa.Fill(resultDt);
                // typeNo starts at 2 and changes only when a type code matches, so it carries over
                // from one formula row to the next. index is shared by every lookup and scoring
                // loop below, and it keeps its last value wherever a lookup finds nothing.
                int searchNo = 1, planetNo = 1, signNo = 1, typeNo = 2, index = 0;
                // The weight store is sized by the number of rule rows, cast to byte. searchNo,
                // the rule's position, is its first index both when loading and when scoring.
                FormulaTable researchRef = new FormulaTable((byte)resultDt.Rows.Count);
                // Sum of this rule's yoga scores only. It is written into the rule's summary row
                // and does not affect the probability.
                float sumPlusVal = 0;

                // Each rule is handled in two phases. All its formula rows are first parsed into
                // researchRef, and then the chart is built and the settings are scored against
                // those weights.
                for (int searchInd = 0; searchInd < resultDt.Rows.Count; searchInd++)
                {
                    // Lords of the three dasha levels for this rule. They are assigned below
                    // before any dasha segment reads them, and they stay all zero for rules of the
                    // other categories.
                    byte[] dashaLords;
                    sumPlusVal = 0;
                    // dasaQNo is passed to GetPlanetDegrees both for the natal degrees and for the
                    // transit degrees of this rule.
                    dasaQNo = Convert.ToInt32(resultDt.Rows[searchInd][q.ahw(340669572)]);
                    // The rule's position in resultDt, not its stored id, is the first researchRef
                    // index, both when loading and when scoring.
                    searchNo = searchInd;
                    // Second query: the formula rows of this rule, selected by the rule row's id
                    // column. The id goes through Convert.ToInt32 before it is appended, so the
                    // text added is always a plain integer.
                    sql = q.ahw(340685582) + safeTableName + q.ahw(340670450) + Convert.ToInt32(resultDt.Rows[searchInd][q.ahw(340669577)]);
                    DataTable formulaDt = new DataTable();
                    resultPtDa = new SQLiteDataAdapter(sql, ConnStr);
                    resultPtDa.Fill(formulaDt);

                    // Each formula row first sets the key (cellNo, typeNo, planetNo, signNo) and
                    // then fills one weight row under that key. The target array depends on the
                    // rule's category and on the formula text.
                    for (int formulaInd = 0; formulaInd < formulaDt.Rows.Count; formulaInd++)
                    {
                        // parts is the formula text split on '-'. parts[0] names the target array
                        // or the transit source, and parts[1] and later name the relation and the
                        // objects. If the split is shorter than a branch expects, indexing throws
                        // and the catch ends all scoring.
                        string[] parts = formulaDt.Rows[formulaInd][q.ahw(340669626)].ToString().Split('-');
                        for (int i = 0; i < B5.Length; i++)
                        {
                            // The cell column is matched against B5. The matched position becomes
                            // cellNo, and ScoreResearchRules turns that position into chartNo.
                            if (formulaDt.Rows[formulaInd][q.ahw(340659022)].ToString() == B5[i])
                            {
                                // Positions 0 to 4 go to GetChartType as they are; position 5 goes
                                // as 12. The resulting chartNo is the chart that ShowChart draws
                                // for the rule, and the last formula row with a known cell decides
                                // it.
                                int chartIndex = i;
                                if (i == 5)
                                {
                                    chartIndex = 12;
                                }
                                chartNo = GetChartType(chartIndex);
                                cellNo = (byte)i;
                                break;
                            }
                        }
                        // The type column is compared on the length of each str4 code. The position of
                        // the match in str4 becomes typeNo, and typeNo stays at its previous value
                        // when nothing matches.
                        for (int i = 0; i < str4.Length; i++)
                        {
                            if (formulaDt.Rows[formulaInd][q.ahw(340681890)].ToString().StartsWith(str4[i]))
                            {
                                typeNo = i;
                                break;
                            }
                        }
                        // Unlike cellNo and typeNo, planetNo and signNo restart at 0 for every
                        // formula row. A planet text that matches no prefix therefore keys its
                        // weights under planet 0 and sign 0.
                        planetNo = 0;
                        signNo = 0;
                        string planetText = formulaDt.Rows[formulaInd][q.ahw(340659027)].ToString();
                        for (int i = 0; i < planetPrefixes.Length; i++)
                        {
                            // This check uses the same prefix as planetPrefixes[0] and runs on
                            // every pass of the loop. When it matches it wins on the first pass
                            // with planetNo 0, which is also what the general branch would give
                            // for position 0.
                            if (planetText.StartsWith(q.ahw(340682129)))
                            {
                                planetNo = 0;
                                // The sign is the number left in the text before the first '-'
                                // after the prefix is removed: for prefix P and text 'P 5-x',
                                // signNo is 5. Text that is not a number makes Convert.ToInt32
                                // throw, which ends all scoring through the catch.
                                signNo = Convert.ToInt32(planetText.Split('-')[0].Replace(q.ahw(340682129), string.Empty).Trim());
                                break;
                            }
                            // The text is compared on the length of each prefix.
                            if (planetText.StartsWith(planetPrefixes[i]))
                            {
                                planetNo = i;
                                signNo = Convert.ToInt32(planetText.Split('-')[0].Replace(planetPrefixes[i], string.Empty).Trim());
                                break;
                            }
                        }
                        // values holds one set per '#' segment, each set a comma list of position
                        // values. weights holds one comma-separated multiplier per set. For values
                        // 'a1,...,a12#b1,...,b12' and weights '0.5,2', set 0 gets multiplier 0.5
                        // and set 1 gets 2.
                        string values = formulaDt.Rows[formulaInd][q.ahw(340669622)].ToString();
                        string weights = formulaDt.Rows[formulaInd][q.ahw(340659040)].ToString();

                        // The rule's category column decides which of the three weight structures
                        // this formula fills. The same comparison is repeated after loading to
                        // pick the scoring branch, so the loaded and scored structures always
                        // agree.
                        if (resultDt.Rows[searchInd][q.ahw(340669604)].ToString() == q.ahw(340687663))
                        {
                            // Two '#' segments give setCount 2. An empty values string still
                            // splits into one piece and gives 1.
                            setCount = values.Split('#').Length;
                            // The yoga arrays for a key are allocated only by its first formula
                            // row, with PlnInSign as the marker for all of them. That row's set
                            // count therefore fixes the allocation for every later row with the
                            // same key.
                            if (researchRef._ResearchTypeVariables[searchNo][planetNo][signNo][cellNo][typeNo]._YogaVariablesForResearch.PlnInSign == null)
                            {
                                researchRef._ResearchTypeVariables[searchNo][planetNo][signNo][cellNo][typeNo]._YogaVariablesForResearch.InitializeVariable(setCount);
                            }
                            // The formula text is tested against each target code in turn, without
                            // else, but parts[0] can equal at most one code, so only one branch
                            // fills a row.
                            if (parts[0].Trim() == q.ahw(340670436))
                            {
                                // If parts[1] is at no B1 position, index keeps the value left by
                                // the previous lookup, and the row is written there.
                                for (int i = 0; i < B1.Length; i++)
                                {
                                    if (parts[1].Trim() == B1[i])
                                    {
                                        index = i;
                                        break;
                                    }
                                }
                                // Each weight row keeps the set's multiplier in slot 0 and the
                                // values in slots 1 to 12, so position p is read as row[p] during
                                // scoring. A set with fewer than twelve values throws and ends
                                // scoring, and extra values are ignored.
                                for (int set = 0; set < setCount; set++)
                                {
                                    float[] row = researchRef._ResearchTypeVariables[searchNo][planetNo][signNo][cellNo][typeNo]._YogaVariablesForResearch.PlnInSign[set][index];
                                    for (int k = 0; k < 12; k++)
                                    {
                                        row[k + 1] = Convert.ToSingle(values.Split('#')[set].Split(',')[k]);
                                    }
                                    row[0] = Convert.ToSingle(weights.Split(',')[set]);
                                }
                            }
                            if (parts[0].Trim() == q.ahw(340670421))
                            {
                                for (int i = 0; i < B1.Length; i++)
                                {
                                    if (parts[1].Trim() == B1[i])
                                    {
                                        index = i;
                                        break;
                                    }
                                }
                                for (int set = 0; set < setCount; set++)
                                {
                                    float[] row = researchRef._ResearchTypeVariables[searchNo][planetNo][signNo][cellNo][typeNo]._YogaVariablesForResearch.PlnInHse[set][index];
                                    for (int k = 0; k < 12; k++)
                                    {
                                        row[k + 1] = Convert.ToSingle(values.Split('#')[set].Split(',')[k]);
                                    }
                                    row[0] = Convert.ToSingle(weights.Split(',')[set]);
                                }
                            }
                            if (parts[0].Trim() == q.ahw(340670406))
                            {
                                for (int i = 0; i < B1.Length; i++)
                                {
                                    if (parts[1].Trim() == B1[i])
                                    {
                                        index = i;
                                        break;
                                    }
                                }
                                for (int set = 0; set < setCount; set++)
                                {
                                    float[] row = researchRef._ResearchTypeVariables[searchNo][planetNo][signNo][cellNo][typeNo]._YogaVariablesForResearch.PlnInNak[set][index];
                                    // Nakshatra rows take 27 values, filling slots 1 to 27, so
                                    // scoring can read them directly at a 1-based nakshatra
                                    // position.
                                    for (int k = 0; k < 27; k++)
                                    {
                                        row[k + 1] = Convert.ToSingle(values.Split('#')[set].Split(',')[k]);
                                    }
                                    row[0] = Convert.ToSingle(weights.Split(',')[set]);
                                }
                            }
                            // Planet-pair rows are found by rebuilding every pair label from
                            // planetPairRanges and comparing it with the whole formula text. Only
                            // an exact match fills a row, and index is left at 7 when the walk
                            // ends.
                            if (parts[0].Trim() == q.ahw(340670263))
                            {
                                for (index = 0; index < 7; index++)
                                {
                                    for (int k = Convert.ToInt32(planetPairRanges[index].Split('-')[0]); k < Convert.ToInt32(planetPairRanges[index].Split('-')[1]); k++)
                                    {
                                        label = q.ahw(340670297) + B2[index + 1] + q.ahw(340670286) + B2[k + (index + 2)];
                                        if (formulaDt.Rows[formulaInd][q.ahw(340669626)].ToString() == label)
                                        {
                                            for (int set = 0; set < setCount; set++)
                                            {
                                                // The row sits at [set][first planet][second
                                                // planet], the same positions that scoring reads for
                                                // that pair.
                                                float[] row = researchRef._ResearchTypeVariables[searchNo][planetNo][signNo][cellNo][typeNo]._YogaVariablesForResearch.PlnPlnHse[set][index + 1][k + (index + 2)];
                                                for (int m = 0; m < 12; m++)
                                                {
                                                    row[m + 1] = Convert.ToSingle(values.Split('#')[set].Split(',')[m]);
                                                }
                                                row[0] = Convert.ToSingle(weights.Split(',')[set]);
                                            }
                                        }
                                    }
                                }
                            }
                            // Same pair walk as above, but with a different label prefix, and it
                            // fills PlnPlnSgn for the sign-distance check.
                            if (parts[0].Trim() == q.ahw(340670276))
                            {
                                for (index = 0; index < 7; index++)
                                {
                                    for (int k = Convert.ToInt32(planetPairRanges[index].Split('-')[0]); k < Convert.ToInt32(planetPairRanges[index].Split('-')[1]); k++)
                                    {
                                        label = q.ahw(340668596) + B2[index + 1] + q.ahw(340670286) + B2[k + (index + 2)];
                                        if (formulaDt.Rows[formulaInd][q.ahw(340669626)].ToString() == label)
                                        {
                                            for (int set = 0; set < setCount; set++)
                                            {
                                                float[] row = researchRef._ResearchTypeVariables[searchNo][planetNo][signNo][cellNo][typeNo]._YogaVariablesForResearch.PlnPlnSgn[set][index + 1][k + (index + 2)];
                                                for (int m = 0; m < 12; m++)
                                                {
                                                    row[m + 1] = Convert.ToSingle(values.Split('#')[set].Split(',')[m]);
                                                }
                                                row[0] = Convert.ToSingle(weights.Split(',')[set]);
                                            }
                                        }
                                    }
                                }
                            }
                            // House-lord rows: the label is a prefix followed by the house number
                            // 1 to 12. A match fills the row for house index + 1, the same slot
                            // that scoring reads for that house.
                            if (parts[0].Trim() == q.ahw(340668569))
                            {
                                for (index = 0; index < 12; index++)
                                {
                                    label = q.ahw(340668555) + (index + 1);
                                    if (formulaDt.Rows[formulaInd][q.ahw(340669626)].ToString() == label)
                                    {
                                        for (int set = 0; set < setCount; set++)
                                        {
                                            float[] row = researchRef._ResearchTypeVariables[searchNo][planetNo][signNo][cellNo][typeNo]._YogaVariablesForResearch.LordOfHouseInSgn[set][index + 1];
                                            for (int k = 0; k < 12; k++)
                                            {
                                                row[k + 1] = Convert.ToSingle(values.Split('#')[set].Split(',')[k]);
                                            }
                                            row[0] = Convert.ToSingle(weights.Split(',')[set]);
                                        }
                                    }
                                }
                            }
                            // Same as above for LordOfHouseInHse, with its own label prefix.
                            if (parts[0].Trim() == q.ahw(340668665))
                            {
                                for (index = 0; index < 12; index++)
                                {
                                    label = q.ahw(340668651) + (index + 1);
                                    if (formulaDt.Rows[formulaInd][q.ahw(340669626)].ToString() == label)
                                    {
                                        for (int set = 0; set < setCount; set++)
                                        {
                                            float[] row = researchRef._ResearchTypeVariables[searchNo][planetNo][signNo][cellNo][typeNo]._YogaVariablesForResearch.LordOfHouseInHse[set][index + 1];
                                            for (int k = 0; k < 12; k++)
                                            {
                                                row[k + 1] = Convert.ToSingle(values.Split('#')[set].Split(',')[k]);
                                            }
                                            row[0] = Convert.ToSingle(weights.Split(',')[set]);
                                        }
                                    }
                                }
                            }
                        }

                        // Dasha formulas: parts[0] gives the level, parts[1] the relation, and
                        // parts[2] (with parts[3] for the two-planet relation) names the planet or
                        // planets.
                        if (resultDt.Rows[searchInd][q.ahw(340669604)].ToString() == q.ahw(340668633))
                        {
                            setCount = values.Split('#').Length;
                            // DashaLord is the marker that the dasha arrays for this key are
                            // already allocated. As with the yoga arrays, the first row's set
                            // count fixes their size.
                            if (researchRef._ResearchTypeVariables[searchNo][planetNo][signNo][cellNo][typeNo]._DashaVariablesForResearch.DashaLord == null)
                            {
                                researchRef._ResearchTypeVariables[searchNo][planetNo][signNo][cellNo][typeNo]._DashaVariablesForResearch.InitializeVariable(setCount);
                            }
                            // level stays 0 when parts[0] matches none of the three level codes.
                            // subIndex is non-zero only for the two-planet relation.
                            int level = 0, subIndex = 0;
                            if (parts[0].Trim() == q.ahw(340668629))
                            {
                                level = 0;
                            }
                            if (parts[0].Trim() == q.ahw(340668620))
                            {
                                level = 1;
                            }
                            if (parts[0].Trim() == q.ahw(340668475))
                            {
                                level = 2;
                            }
                            // A two-part formula names no planet and fills the row at index 0,
                            // sub-index 0. Scoring reads that row for the lord of the chosen level
                            // itself.
                            if (parts.Length == 2)
                            {
                                index = 0;
                                for (int set = 0; set < setCount; set++)
                                {
                                    float[] row = researchRef._ResearchTypeVariables[searchNo][planetNo][signNo][cellNo][typeNo]._DashaVariablesForResearch.DashaLord[set][level][index][0];
                                    for (int k = 0; k < 9; k++)
                                    {
                                        row[k + 1] = Convert.ToSingle(values.Split('#')[set].Split(',')[k]);
                                    }
                                    row[0] = Convert.ToSingle(weights.Split(',')[set]);
                                }
                            }
                            else if (parts[1].Trim() == q.ahw(340668466))
                            {
                                // parts[2] is looked up in B2 and the row is written at sub-index
                                // 0. A later branch writes the same DashaLord slot in the same way
                                // for another relation code.
                                for (int i = 0; i < B2.Length; i++)
                                {
                                    if (parts[2].Trim() == B2[i])
                                    {
                                        index = i;
                                        break;
                                    }
                                }
                                for (int set = 0; set < setCount; set++)
                                {
                                    float[] row = researchRef._ResearchTypeVariables[searchNo][planetNo][signNo][cellNo][typeNo]._DashaVariablesForResearch.DashaLord[set][level][index][0];
                                    for (int k = 0; k < 9; k++)
                                    {
                                        row[k + 1] = Convert.ToSingle(values.Split('#')[set].Split(',')[k]);
                                    }
                                    row[0] = Convert.ToSingle(weights.Split(',')[set]);
                                }
                            }
                            else if (parts[1].Trim() == q.ahw(340668475))
                            {
                                // Two-planet rows. The break leaves only the inner loop, so the
                                // outer loop keeps scanning and the last matching i wins. parts[2]
                                // is compared without Trim while parts[3] is trimmed, and only B2
                                // positions 0 to 8 are tried for either name.
                                for (int i = 0; i < 9; i++)
                                {
                                    for (int k = 0; k < 9; k++)
                                    {
                                        if (parts[2] == B2[i] && parts[3].Trim() == B2[k])
                                        {
                                            index = i;
                                            subIndex = k;
                                            break;
                                        }
                                    }
                                }
                                for (int set = 0; set < setCount; set++)
                                {
                                    // Stored at [set][level][first][second]. The level 1 scoring
                                    // reads [main lord][sub-lord], so the B2 position of each name
                                    // is taken as that planet's number.
                                    float[] row = researchRef._ResearchTypeVariables[searchNo][planetNo][signNo][cellNo][typeNo]._DashaVariablesForResearch.DashaLord[set][level][index][subIndex];
                                    for (int k = 0; k < 9; k++)
                                    {
                                        row[k + 1] = Convert.ToSingle(values.Split('#')[set].Split(',')[k]);
                                    }
                                    row[0] = Convert.ToSingle(weights.Split(',')[set]);
                                }
                            }
                            else if (parts[1].Trim() == q.ahw(340668449))
                            {
                                // Writes the same DashaLord slot as the single-name branch above,
                                // looking parts[2] up in B2 as well.
                                for (int i = 0; i < B2.Length; i++)
                                {
                                    if (parts[2].Trim() == B2[i])
                                    {
                                        index = i;
                                        break;
                                    }
                                }
                                for (int set = 0; set < setCount; set++)
                                {
                                    float[] row = researchRef._ResearchTypeVariables[searchNo][planetNo][signNo][cellNo][typeNo]._DashaVariablesForResearch.DashaLord[set][level][index][0];
                                    for (int k = 0; k < 9; k++)
                                    {
                                        row[k + 1] = Convert.ToSingle(values.Split('#')[set].Split(',')[k]);
                                    }
                                    row[0] = Convert.ToSingle(weights.Split(',')[set]);
                                }
                            }
                            else if (parts[1].Trim() == q.ahw(340668426))
                            {
                                // From here on every relation looks parts[2] up in B4 instead of
                                // B2 and fills a three-index row at [set][level][index]. index
                                // keeps its previous value when the name is not in B4.
                                for (int i = 0; i < B4.Length; i++)
                                {
                                    if (parts[2].Trim() == B4[i])
                                    {
                                        index = i;
                                        break;
                                    }
                                }
                                for (int set = 0; set < setCount; set++)
                                {
                                    // Twelve values, read during scoring at the numbers of the
                                    // houses the dasha lord owns.
                                    float[] row = researchRef._ResearchTypeVariables[searchNo][planetNo][signNo][cellNo][typeNo]._DashaVariablesForResearch.DashaLordIsLordofHouses[set][level][index];
                                    for (int k = 0; k < 12; k++)
                                    {
                                        row[k + 1] = Convert.ToSingle(values.Split('#')[set].Split(',')[k]);
                                    }
                                    row[0] = Convert.ToSingle(weights.Split(',')[set]);
                                }
                            }
                            else if (parts[1].Trim() == q.ahw(340668541))
                            {
                                for (int i = 0; i < B4.Length; i++)
                                {
                                    if (parts[2].Trim() == B4[i])
                                    {
                                        index = i;
                                        break;
                                    }
                                }
                                for (int set = 0; set < setCount; set++)
                                {
                                    // Twelve values, read at the houses owned by a planet that
                                    // shares the dasha lord's sign.
                                    float[] row = researchRef._ResearchTypeVariables[searchNo][planetNo][signNo][cellNo][typeNo]._DashaVariablesForResearch.DashaLordIsWithLordofHouses[set][level][index];
                                    for (int k = 0; k < 12; k++)
                                    {
                                        row[k + 1] = Convert.ToSingle(values.Split('#')[set].Split(',')[k]);
                                    }
                                    row[0] = Convert.ToSingle(weights.Split(',')[set]);
                                }
                            }
                            else if (parts[1].Trim() == q.ahw(340668516))
                            {
                                for (int i = 0; i < B4.Length; i++)
                                {
                                    if (parts[2].Trim() == B4[i])
                                    {
                                        index = i;
                                        break;
                                    }
                                }
                                for (int set = 0; set < setCount; set++)
                                {
                                    // Twelve values, read at the house the dasha lord occupies.
                                    float[] row = researchRef._ResearchTypeVariables[searchNo][planetNo][signNo][cellNo][typeNo]._DashaVariablesForResearch.DashaLordInHouses[set][level][index];
                                    for (int k = 0; k < 12; k++)
                                    {
                                        row[k + 1] = Convert.ToSingle(values.Split('#')[set].Split(',')[k]);
                                    }
                                    row[0] = Convert.ToSingle(weights.Split(',')[set]);
                                }
                            }
                            else if (parts[1].Trim() == q.ahw(340668501))
                            {
                                for (int i = 0; i < B4.Length; i++)
                                {
                                    if (parts[2].Trim() == B4[i])
                                    {
                                        index = i;
                                        break;
                                    }
                                }
                                for (int set = 0; set < setCount; set++)
                                {
                                    // Nine values, read at the number of each planet in the same
                                    // sign as the dasha lord.
                                    float[] row = researchRef._ResearchTypeVariables[searchNo][planetNo][signNo][cellNo][typeNo]._DashaVariablesForResearch.DashaLordWithPlanet[set][level][index];
                                    for (int k = 0; k < 9; k++)
                                    {
                                        row[k + 1] = Convert.ToSingle(values.Split('#')[set].Split(',')[k]);
                                    }
                                    row[0] = Convert.ToSingle(weights.Split(',')[set]);
                                }
                            }
                            else if (parts[1].Trim() == q.ahw(340668484))
                            {
                                for (int i = 0; i < B4.Length; i++)
                                {
                                    if (parts[2].Trim() == B4[i])
                                    {
                                        index = i;
                                        break;
                                    }
                                }
                                for (int set = 0; set < setCount; set++)
                                {
                                    // Nine values, read at the ruler of the sign the dasha lord is
                                    // in.
                                    float[] row = researchRef._ResearchTypeVariables[searchNo][planetNo][signNo][cellNo][typeNo]._DashaVariablesForResearch.DashaLordInHouseofPlanet[set][level][index];
                                    for (int k = 0; k < 9; k++)
                                    {
                                        row[k + 1] = Convert.ToSingle(values.Split('#')[set].Split(',')[k]);
                                    }
                                    row[0] = Convert.ToSingle(weights.Split(',')[set]);
                                }
                            }
                            else if (parts[1].Trim() == q.ahw(340668846))
                            {
                                for (int i = 0; i < B4.Length; i++)
                                {
                                    if (parts[2].Trim() == B4[i])
                                    {
                                        index = i;
                                        break;
                                    }
                                }
                                for (int set = 0; set < setCount; set++)
                                {
                                    // Nine values, read at the planet that planetToHriin gives for
                                    // the dasha lord's F3.
                                    float[] row = researchRef._ResearchTypeVariables[searchNo][planetNo][signNo][cellNo][typeNo]._DashaVariablesForResearch.DashaLordInNakofPlanet[set][level][index];
                                    for (int k = 0; k < 9; k++)
                                    {
                                        row[k + 1] = Convert.ToSingle(values.Split('#')[set].Split(',')[k]);
                                    }
                                    row[0] = Convert.ToSingle(weights.Split(',')[set]);
                                }
                            }
                            else if (parts[1].Trim() == q.ahw(340668818))
                            {
                                for (int i = 0; i < B4.Length; i++)
                                {
                                    if (parts[2].Trim() == B4[i])
                                    {
                                        index = i;
                                        break;
                                    }
                                }
                                for (int set = 0; set < setCount; set++)
                                {
                                    // Twelve values, read at the house of the planet taken from
                                    // planetToHriin.
                                    float[] row = researchRef._ResearchTypeVariables[searchNo][planetNo][signNo][cellNo][typeNo]._DashaVariablesForResearch.DashaLordInNakofPlanetInHouse[set][level][index];
                                    for (int k = 0; k < 12; k++)
                                    {
                                        row[k + 1] = Convert.ToSingle(values.Split('#')[set].Split(',')[k]);
                                    }
                                    row[0] = Convert.ToSingle(weights.Split(',')[set]);
                                }
                            }
                            else if (parts[1].Trim() == q.ahw(340668927))
                            {
                                for (int i = 0; i < B4.Length; i++)
                                {
                                    if (parts[2].Trim() == B4[i])
                                    {
                                        index = i;
                                        break;
                                    }
                                }
                                for (int set = 0; set < setCount; set++)
                                {
                                    // Twelve values, read at the houses owned by the planet taken
                                    // from planetToHriin.
                                    float[] row = researchRef._ResearchTypeVariables[searchNo][planetNo][signNo][cellNo][typeNo]._DashaVariablesForResearch.DashaLordInNakofLordofHouse[set][level][index];
                                    for (int k = 0; k < 12; k++)
                                    {
                                        row[k + 1] = Convert.ToSingle(values.Split('#')[set].Split(',')[k]);
                                    }
                                    row[0] = Convert.ToSingle(weights.Split(',')[set]);
                                }
                            }
                            else if (parts[1].Trim() == q.ahw(340668902))
                            {
                                for (int i = 0; i < B4.Length; i++)
                                {
                                    if (parts[2].Trim() == B4[i])
                                    {
                                        index = i;
                                        break;
                                    }
                                }
                                for (int set = 0; set < setCount; set++)
                                {
                                    // Twelve values, read at the houses the dasha lord aspects
                                    // through its offsets.
                                    float[] row = researchRef._ResearchTypeVariables[searchNo][planetNo][signNo][cellNo][typeNo]._DashaVariablesForResearch.AspectsHouse[set][level][index];
                                    for (int k = 0; k < 12; k++)
                                    {
                                        row[k + 1] = Convert.ToSingle(values.Split('#')[set].Split(',')[k]);
                                    }
                                    row[0] = Convert.ToSingle(weights.Split(',')[set]);
                                }
                            }
                            else if (parts[1].Trim() == q.ahw(340668874))
                            {
                                for (int i = 0; i < B4.Length; i++)
                                {
                                    if (parts[2].Trim() == B4[i])
                                    {
                                        index = i;
                                        break;
                                    }
                                }
                                for (int set = 0; set < setCount; set++)
                                {
                                    // Twelve values, read at the houses owned by planets in the
                                    // signs the dasha lord aspects.
                                    float[] row = researchRef._ResearchTypeVariables[searchNo][planetNo][signNo][cellNo][typeNo]._DashaVariablesForResearch.AspectsLordofHouse[set][level][index];
                                    for (int k = 0; k < 12; k++)
                                    {
                                        row[k + 1] = Convert.ToSingle(values.Split('#')[set].Split(',')[k]);
                                    }
                                    row[0] = Convert.ToSingle(weights.Split(',')[set]);
                                }
                            }
                            else if (parts[1].Trim() == q.ahw(340668720))
                            {
                                for (int i = 0; i < B4.Length; i++)
                                {
                                    if (parts[2].Trim() == B4[i])
                                    {
                                        index = i;
                                        break;
                                    }
                                }
                                for (int set = 0; set < setCount; set++)
                                {
                                    // Nine values, read at the number of each planet the dasha
                                    // lord aspects.
                                    float[] row = researchRef._ResearchTypeVariables[searchNo][planetNo][signNo][cellNo][typeNo]._DashaVariablesForResearch.AspectsPlanet[set][level][index];
                                    for (int k = 0; k < 9; k++)
                                    {
                                        row[k + 1] = Convert.ToSingle(values.Split('#')[set].Split(',')[k]);
                                    }
                                    row[0] = Convert.ToSingle(weights.Split(',')[set]);
                                }
                            }
                            else if (parts[1].Trim() == q.ahw(340668708))
                            {
                                for (int i = 0; i < B4.Length; i++)
                                {
                                    if (parts[2].Trim() == B4[i])
                                    {
                                        index = i;
                                        break;
                                    }
                                }
                                for (int set = 0; set < setCount; set++)
                                {
                                    // Twelve values, read at the houses owned by planets whose
                                    // offsets land on the dasha lord's sign.
                                    float[] row = researchRef._ResearchTypeVariables[searchNo][planetNo][signNo][cellNo][typeNo]._DashaVariablesForResearch.AspectedByLordofHouse[set][level][index];
                                    for (int k = 0; k < 12; k++)
                                    {
                                        row[k + 1] = Convert.ToSingle(values.Split('#')[set].Split(',')[k]);
                                    }
                                    row[0] = Convert.ToSingle(weights.Split(',')[set]);
                                }
                            }
                            else if (parts[1].Trim() == q.ahw(340668679))
                            {
                                for (int i = 0; i < B4.Length; i++)
                                {
                                    if (parts[2].Trim() == B4[i])
                                    {
                                        index = i;
                                        break;
                                    }
                                }
                                for (int set = 0; set < setCount; set++)
                                {
                                    // Nine values, read at the number of each planet whose offsets
                                    // land on the dasha lord's sign.
                                    float[] row = researchRef._ResearchTypeVariables[searchNo][planetNo][signNo][cellNo][typeNo]._DashaVariablesForResearch.AspectedByPlanet[set][level][index];
                                    for (int k = 0; k < 9; k++)
                                    {
                                        row[k + 1] = Convert.ToSingle(values.Split('#')[set].Split(',')[k]);
                                    }
                                    row[0] = Convert.ToSingle(weights.Split(',')[set]);
                                }
                            }
                        }

                        // Transit formulas: parts[0] is the transiting source, either a house-lord
                        // code followed by a number or a planet name. parts[1] is the relation and
                        // parts[2] the target.
                        if (resultDt.Rows[searchInd][q.ahw(340669604)].ToString() == q.ahw(340668776)) // Transit
                        {
                            setCount = values.Split('#').Length;
                            // transitNo is the second array index: a house number for house-lord
                            // sources, or a B2 position for planet sources.
                            int transitNo = 0;
                            // TrHLOverHL is the marker that all transit arrays for this key are
                            // already allocated.
                            if (researchRef._ResearchTypeVariables[searchNo][planetNo][signNo][cellNo][typeNo]._TransitVariablesForResearch.TrHLOverHL == null)
                            {
                                researchRef._ResearchTypeVariables[searchNo][planetNo][signNo][cellNo][typeNo]._TransitVariablesForResearch.InitializeVariable(setCount);
                            }
                            // A source that starts with the house-lord prefix carries its house
                            // number right after the prefix. Anything else in parts[0] is treated
                            // as a B2 planet name in the branch below.
                            if (parts[0].Trim().StartsWith(q.ahw(340668762)))
                            {
                                // The target is a planet when parts[2] lacks the house-lord
                                // prefix, and it is then looked up in B2.
                                if (parts[1].Trim() == q.ahw(340668753) && !parts[2].Trim().StartsWith(q.ahw(340668762)))
                                {
                                    // For a source made of the prefix followed by 4, transitNo is
                                    // 4. Non-numeric text after the prefix throws and ends
                                    // scoring.
                                    transitNo = Convert.ToInt32(parts[0].Trim().Replace(q.ahw(340668762), string.Empty));
                                    for (int i = 0; i < B2.Length; i++)
                                    {
                                        if (parts[2].Trim() == B2[i])
                                        {
                                            index = i;
                                            break;
                                        }
                                    }
                                    for (int set = 0; set < setCount; set++)
                                    {
                                        float[] row = researchRef._ResearchTypeVariables[searchNo][planetNo][signNo][cellNo][typeNo]._TransitVariablesForResearch.TrHLOverPln[set][transitNo][index];
                                        for (int k = 0; k < 12; k++)
                                        {
                                            row[k + 1] = Convert.ToSingle(values.Split('#')[set].Split(',')[k]);
                                        }
                                        row[0] = Convert.ToSingle(weights.Split(',')[set]);
                                    }
                                }
                                // The target is a house lord. Its number minus one becomes index
                                // and the row is written at index + 1, so a target numbered 3
                                // lands in slot 3, the house number that scoring uses.
                                if (parts[1].Trim() == q.ahw(340668753) && parts[2].Trim().StartsWith(q.ahw(340668762)))
                                {
                                    transitNo = Convert.ToInt32(parts[0].Trim().Replace(q.ahw(340668762), string.Empty));
                                    index = Convert.ToInt32(parts[2].Trim().Replace(q.ahw(340668762), string.Empty)) - 1;
                                    for (int set = 0; set < setCount; set++)
                                    {
                                        float[] row = researchRef._ResearchTypeVariables[searchNo][planetNo][signNo][cellNo][typeNo]._TransitVariablesForResearch.TrHLOverHL[set][transitNo][index + 1];
                                        for (int k = 0; k < 12; k++)
                                        {
                                            row[k + 1] = Convert.ToSingle(values.Split('#')[set].Split(',')[k]);
                                        }
                                        row[0] = Convert.ToSingle(weights.Split(',')[set]);
                                    }
                                }
                                // Relations without a target name use the source's own house
                                // number as index.
                                if (parts[1].Trim() == q.ahw(340668750))
                                {
                                    index = Convert.ToInt32(parts[0].Trim().Replace(q.ahw(340668762), string.Empty));
                                    for (int set = 0; set < setCount; set++)
                                    {
                                        float[] row = researchRef._ResearchTypeVariables[searchNo][planetNo][signNo][cellNo][typeNo]._TransitVariablesForResearch.TrHLOverSgn[set][index];
                                        for (int k = 0; k < 12; k++)
                                        {
                                            row[k + 1] = Convert.ToSingle(values.Split('#')[set].Split(',')[k]);
                                        }
                                        row[0] = Convert.ToSingle(weights.Split(',')[set]);
                                    }
                                }
                                if (parts[1].Trim() == q.ahw(340669112))
                                {
                                    index = Convert.ToInt32(parts[0].Trim().Replace(q.ahw(340668762), string.Empty));
                                    for (int set = 0; set < setCount; set++)
                                    {
                                        float[] row = researchRef._ResearchTypeVariables[searchNo][planetNo][signNo][cellNo][typeNo]._TransitVariablesForResearch.TrHLOverSgnLrd[set][index];
                                        // Seven values, one for each sign ruler, read at the ruler
                                        // of the transit sign.
                                        for (int k = 0; k < 7; k++)
                                        {
                                            row[k + 1] = Convert.ToSingle(values.Split('#')[set].Split(',')[k]);
                                        }
                                        row[0] = Convert.ToSingle(weights.Split(',')[set]);
                                    }
                                }
                                if (parts[1].Trim() == q.ahw(340669103))
                                {
                                    index = Convert.ToInt32(parts[0].Trim().Replace(q.ahw(340668762), string.Empty));
                                    for (int set = 0; set < setCount; set++)
                                    {
                                        float[] row = researchRef._ResearchTypeVariables[searchNo][planetNo][signNo][cellNo][typeNo]._TransitVariablesForResearch.TrHLOverNx[set][index];
                                        // Twenty-seven values, read at the 1-based transit
                                        // nakshatra.
                                        for (int k = 0; k < 27; k++)
                                        {
                                            row[k + 1] = Convert.ToSingle(values.Split('#')[set].Split(',')[k]);
                                        }
                                        row[0] = Convert.ToSingle(weights.Split(',')[set]);
                                    }
                                }
                                if (parts[1].Trim() == q.ahw(340669081))
                                {
                                    index = Convert.ToInt32(parts[0].Trim().Replace(q.ahw(340668762), string.Empty));
                                    for (int set = 0; set < setCount; set++)
                                    {
                                        float[] row = researchRef._ResearchTypeVariables[searchNo][planetNo][signNo][cellNo][typeNo]._TransitVariablesForResearch.TrHLOverNxLrd[set][index];
                                        // Nine values, read at the transit nakshatra's ruler.
                                        for (int k = 0; k < 9; k++)
                                        {
                                            row[k + 1] = Convert.ToSingle(values.Split('#')[set].Split(',')[k]);
                                        }
                                        row[0] = Convert.ToSingle(weights.Split(',')[set]);
                                    }
                                }
                            }
                            else
                            {
                                // Planet sources: both the source and the target planet are found
                                // by their B2 positions. A name found in neither list leaves
                                // transitNo or index at its earlier value.
                                if (parts[1].Trim() == q.ahw(340668753) && !parts[2].Trim().StartsWith(q.ahw(340668762)))
                                {
                                    for (int i = 0; i < B2.Length; i++)
                                    {
                                        if (parts[0].Trim() == B2[i])
                                        {
                                            transitNo = i;
                                            break;
                                        }
                                    }
                                    for (int i = 0; i < B2.Length; i++)
                                    {
                                        if (parts[2].Trim() == B2[i])
                                        {
                                            index = i;
                                            break;
                                        }
                                    }
                                    for (int set = 0; set < setCount; set++)
                                    {
                                        float[] row = researchRef._ResearchTypeVariables[searchNo][planetNo][signNo][cellNo][typeNo]._TransitVariablesForResearch.TrPlnOverPln[set][transitNo][index];
                                        for (int k = 0; k < 12; k++)
                                        {
                                            row[k + 1] = Convert.ToSingle(values.Split('#')[set].Split(',')[k]);
                                        }
                                        row[0] = Convert.ToSingle(weights.Split(',')[set]);
                                    }
                                }
                                if (parts[1].Trim() == q.ahw(340668753) && parts[2].Trim().StartsWith(q.ahw(340668762)))
                                {
                                    for (int i = 0; i < B2.Length; i++)
                                    {
                                        if (parts[0].Trim() == B2[i])
                                        {
                                            transitNo = i;
                                            break;
                                        }
                                    }
                                    // As for house-lord sources, the target house number is stored
                                    // at index + 1.
                                    index = Convert.ToInt32(parts[2].Trim().Replace(q.ahw(340668762), string.Empty)) - 1;
                                    for (int set = 0; set < setCount; set++)
                                    {
                                        float[] row = researchRef._ResearchTypeVariables[searchNo][planetNo][signNo][cellNo][typeNo]._TransitVariablesForResearch.TrPlnOverHL[set][transitNo][index + 1];
                                        for (int k = 0; k < 12; k++)
                                        {
                                            row[k + 1] = Convert.ToSingle(values.Split('#')[set].Split(',')[k]);
                                        }
                                        row[0] = Convert.ToSingle(weights.Split(',')[set]);
                                    }
                                }
                                if (parts[1].Trim() == q.ahw(340668750))
                                {
                                    // For relations without a target, the source planet's B2
                                    // position becomes index.
                                    for (int i = 0; i < B2.Length; i++)
                                    {
                                        if (parts[0].Trim() == B2[i])
                                        {
                                            index = i;
                                            break;
                                        }
                                    }
                                    for (int set = 0; set < setCount; set++)
                                    {
                                        float[] row = researchRef._ResearchTypeVariables[searchNo][planetNo][signNo][cellNo][typeNo]._TransitVariablesForResearch.TrPlnOverSgn[set][index];
                                        for (int k = 0; k < 12; k++)
                                        {
                                            row[k + 1] = Convert.ToSingle(values.Split('#')[set].Split(',')[k]);
                                        }
                                        row[0] = Convert.ToSingle(weights.Split(',')[set]);
                                    }
                                }
                                if (parts[1].Trim() == q.ahw(340669112))
                                {
                                    for (int i = 0; i < B2.Length; i++)
                                    {
                                        if (parts[0].Trim() == B2[i])
                                        {
                                            index = i;
                                            break;
                                        }
                                    }
                                    for (int set = 0; set < setCount; set++)
                                    {
                                        float[] row = researchRef._ResearchTypeVariables[searchNo][planetNo][signNo][cellNo][typeNo]._TransitVariablesForResearch.TrPlnOverSgnLrd[set][index];
                                        for (int k = 0; k < 7; k++)
                                        {
                                            row[k + 1] = Convert.ToSingle(values.Split('#')[set].Split(',')[k]);
                                        }
                                        row[0] = Convert.ToSingle(weights.Split(',')[set]);
                                    }
                                }
                                if (parts[1].Trim() == q.ahw(340669103))
                                {
                                    for (int i = 0; i < B2.Length; i++)
                                    {
                                        if (parts[0].Trim() == B2[i])
                                        {
                                            index = i;
                                            break;
                                        }
                                    }
                                    for (int set = 0; set < setCount; set++)
                                    {
                                        float[] row = researchRef._ResearchTypeVariables[searchNo][planetNo][signNo][cellNo][typeNo]._TransitVariablesForResearch.TrPlnOverNx[set][index];
                                        for (int k = 0; k < 27; k++)
                                        {
                                            row[k + 1] = Convert.ToSingle(values.Split('#')[set].Split(',')[k]);
                                        }
                                        row[0] = Convert.ToSingle(weights.Split(',')[set]);
                                    }
                                }
                                if (parts[1].Trim() == q.ahw(340669081))
                                {
                                    for (int i = 0; i < B2.Length; i++)
                                    {
                                        if (parts[0].Trim() == B2[i])
                                        {
                                            index = i;
                                            break;
                                        }
                                    }
                                    for (int set = 0; set < setCount; set++)
                                    {
                                        float[] row = researchRef._ResearchTypeVariables[searchNo][planetNo][signNo][cellNo][typeNo]._TransitVariablesForResearch.TrPlnOverNxLrd[set][index];
                                        for (int k = 0; k < 9; k++)
                                        {
                                            row[k + 1] = Convert.ToSingle(values.Split('#')[set].Split(',')[k]);
                                        }
                                        row[0] = Convert.ToSingle(weights.Split(',')[set]);
                                    }
                                }
                            }
                        }
                    }

                    // Scoring phase for this rule. The degrees for dasaQNo are written into the
                    // shared GlobalFunction.ActiveSet, so each rule replaces what the previous
                    // rule left there.
                    planetDegrees = GetPlanetDegrees((byte)dasaQNo, planetDegreeList, sayanDegreeList);

                    GlobalFunction.ActiveSet.PlanetDegree = planetDegrees.Select(j => DegToRadV1(j)).ToArray();
                    GlobalFunction.ActiveSet.Rasi = planetDegrees.Select(j => DegV1(j)).ToArray();
                    GlobalFunction.ActiveSet.Nakshatra = planetDegrees.Select(j => ModulusV1(j)).ToArray();

                    // F3 comes from the truncated degrees and keeps its value until the next rule.
                    // It is the value used for every nakshatra check below.
                    F3 = planetDegrees.Select(j => TruncateV1(j)).ToArray();
                    F1 = GlobalFunction.ActiveSet.Rasi.Select(i => DegToRadV1(i)).ToArray();

                    // The third degree slot is passed as the age argument of the dasha
                    // calculation.
                    age = planetDegrees[2];

                    DtType sTDT = new DtType();
                    // Without an event date, the current local time, formatted with the shared
                    // format, is parsed as the moment. A non-empty eventDate replaces it.
                    string tmpStr = DateTime.Now.ToString(q.ahw(340662688));

                    if (eventDate != string.Empty)
                        tmpStr = eventDate;

                    // The date text is parsed into sTDT and a fixed time text into timeOfBirth.
                    // Both go into astronomy.Days to get the day count used by the dasha and
                    // transit calculations.
                    sTDT.StrToDtType(tmpStr);
                    TmType timeOfBirth = new TmType();
                    timeOfBirth.StrToTmType(q.ahw(340662104));

                    double modJD = 0;
                    dashaLords = new byte[3];

                    int[] lordOf108Nakshatra = new int[10];
                    int[][] lordOf108Nakshatra_9Lord = new int[10][];
                    int[][][] lordOf108Nakshatra_9Lord_9Lord = new int[10][][];

                    // Dasha lords are computed only for dasha rules. For other rules dashaLords
                    // stays all zero and no dasha segment is scored.
                    if (resultDt.Rows[searchInd][q.ahw(340669604)].ToString() == q.ahw(340668633))
                    {
                        modJD = astronomy.Days(sTDT, timeOfBirth);
                        // GetDasaDetailsForResearch is called with 4 as its first argument, the
                        // age, julianDay and the day count of the chosen moment. Entries 1 to 3 of
                        // the returned split become the lords of levels 0, 1 and 2.
                        new DashasResearch().GetDasaDetailsForResearch(4, age, julianDay, modJD, out dashaSplit);
                        dashaLords[0] = dashaSplit[1];
                        dashaLords[1] = dashaSplit[2];
                        dashaLords[2] = dashaSplit[3];

                        lordOf108Nakshatra_9Lord = lordOf108Nakshatra_9Lord.Select(j => DegV1(j)).ToArray();
                        lordOf108Nakshatra_9Lord_9Lord = lordOf108Nakshatra_9Lord_9Lord.Select(j => Deg360V1(j)).ToArray();

                        lordOf108Nakshatra[dashaSplit[1]] += 1;
                        lordOf108Nakshatra_9Lord[dashaSplit[1]][dashaSplit[2]] += 1;
                        lordOf108Nakshatra_9Lord_9Lord[dashaSplit[1]][dashaSplit[2]][dashaSplit[3]] += 1;
                    }

                    // Transit positions for 13 slots. They stay zero for rules that are not
                    // transit rules.
                    double[] planetRasis = new double[13];
                    byte[] planetRasis_RasiOnly = new byte[13];
                    byte[] planetRasis_NakshatraOnly = new byte[13];
                    byte[] planetRasis_NakshatraOnly_Lord = new byte[13];
                    byte[] planetRasis_RasiOnly_Lord = new byte[13];

                    if (resultDt.Rows[searchInd][q.ahw(340669604)].ToString() == q.ahw(340668776))
                    {
                        // The calculation flag is cleared and the degree variables are reset
                        // before the two CalcPlnDegreeSayan calls, so the transit degrees are
                        // computed afresh for each transit rule.
                        GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;

                        astronomy.InitializePlanetDegreeVariables();

                        modJD = astronomy.Days(sTDT, timeOfBirth);
                        // Two degree sets are computed for the same moment, with modes 3 and 2.
                        // Each is joined with the shared separator, giving the two list arguments
                        // that GetPlanetDegrees expects.
                        planetRasisDegree = astronomy.CalcPlnDegreeSayan(modJD, 3);
                        string degreeList = string.Join<double>(q.ahw(340674933), planetRasisDegree);

                        planetRasisDegree = astronomy.CalcPlnDegreeSayan(modJD, 2);
                        string degreeList2 = string.Join<double>(q.ahw(340674933), planetRasisDegree);

                        // Both degree lists, joined with the same separator, are passed to ScoreResearchRules to
                        // get the 13 transit longitudes.
                        planetRasis = GetPlanetDegrees((byte)dasaQNo, degreeList, degreeList2);

                        for (int p_x = 0; p_x < 13; p_x++)
                        {
                            // Sign index 0 to 11 from the longitude: 95 degrees gives floor(95 /
                            // 30) = 3.
                            planetRasis_RasiOnly[p_x] = (byte)Math.Floor(planetRasis[p_x] / 30);
                            // Nakshatra index 0 to 26, each 40/3 degrees wide: 95 degrees gives
                            // floor(285 / 40) = 7.
                            planetRasis_NakshatraOnly[p_x] = (byte)Math.Floor((planetRasis[p_x] * 3) / 40);
                            // nkt is the 1-based nakshatra, 8 for 95 degrees. Modulo(7, 9) + 1
                            // keeps it at 8, while nakshatra 10 would become 1.
                            byte nkt = (byte)(Math.Floor((planetRasis[p_x] * 3) / 40) + 1);
                            // The nakshatra lord repeats every nine nakshatras, so the 1-based
                            // nakshatra is reduced with Modulo by 9 before the lord lookup.
                            planetRasis_NakshatraOnly_Lord[p_x] = Astronomy.nLord((int)Astronomy.Modulo(nkt - 1, 9) + 1);
                            // Slots 0, 10, 11 and 12 are set to 0 on every pass. After the loop
                            // only slots 1 to 9 keep a nakshatra ruler.
                            planetRasis_NakshatraOnly_Lord[0] = 0;
                            planetRasis_NakshatraOnly_Lord[10] = 0;
                            planetRasis_NakshatraOnly_Lord[11] = 0;
                            planetRasis_NakshatraOnly_Lord[12] = 0;
                        }
                        // firstRasi is the 0-based sign of transit slot 0, and the transit houses
                        // are counted from it.
                        sbyte firstRasi = Convert.ToSByte(Math.Truncate(planetRasis[0] / 30));
                        for (int p_x = 1; p_x <= 12; p_x++)
                        {
                            // House p_x takes sign Modulo(firstRasi + p_x - 1, 12) + 1. With
                            // firstRasi 3, house 1 is sign 4 and, with Modulo as the plain
                            // remainder, house 10 wraps to sign 1. The ruler of that sign is
                            // stored, so slot p_x names the transit ruler of house p_x.
                            planetRasis_RasiOnly_Lord[p_x] = Astronomy.RLord(Convert.ToByte(Astronomy.Modulo(firstRasi + p_x - 1, 12) + 1));
                        }
                    }

                    // ShowChart draws chart chartNo, which the cell of the last matched formula
                    // row chose. Its F1 output replaces the signs used by every check below.
                    chart.ShowChart(chartNo, out F1, out F2, out F4, ref buf);

                    // natalRasi is what the transit checks compare against. Both sides get + 1
                    // before Astronomy.Mod.
                    natalRasi = F1.Select(i => ModulusV1(i)).ToArray();

                    byte[] yogaPlnRasi = new byte[13], yogaPlnOwnerRasi = new byte[13];
                    // Slot 0 is the reference of the relative chart and is set to 1. The other
                    // slots are taken relative to F1[0].
                    yogaPlnRasi[0] = 1;
                    for (int i = 1; i <= 12; i++)
                    {
                        // yogaPlnRasi[i] is slot i's sign counted from slot 0 through MOD12, used
                        // for pair house distances. yogaPlnOwnerRasi[i] is the ruler of house i
                        // counted from F1[0]. With F1[0] = 4 and Modulo as the plain remainder,
                        // house 1 is sign 4 and house 12 is sign 3.
                        yogaPlnRasi[i] = (byte)Astronomy.MOD12(F1[i] - F1[0], 12);
                        yogaPlnOwnerRasi[i] = Astronomy.RLord(Convert.ToByte(Astronomy.Modulo((F1[0] + i) - 2, 12) + 1));
                    }
                    // The row label names the planet and its position in the division picked by
                    // the rule's division column. The sign computed here is the third researchRef
                    // index for every score of this rule, whereas loading used signNo.
                    rowLabel = string.Empty;
                    byte sign = 0;
                    // Mode 0 uses the planet's sign from F1 directly, and the label is that
                    // planet's prefix followed by the sign.
                    if (Convert.ToInt32(resultDt.Rows[searchInd][q.ahw(340669686)]) == 0)
                    {
                        sign = F1[planetNo];
                        rowLabel = planetPrefixes[planetNo] + sign;
                    }
                    else if (Convert.ToInt32(resultDt.Rows[searchInd][q.ahw(340669686)]) == 1)
                    {
                        // Mode 1 uses the planet's F3 value.
                        sign = F3[planetNo];
                        rowLabel = q.ahw(340669179) + planetNo + q.ahw(340676844) + sign;
                    }
                    else if (Convert.ToInt32(resultDt.Rows[searchInd][q.ahw(340669686)]) == 2)
                    {
                        // Mode 2 adds floor(F1 * 3 / 4) to F3. F3 = 7 and F1 = 4 give 7 + 3 = 10.
                        sign = (byte)(F3[planetNo] + Convert.ToInt32(Math.Floor((double)(F1[planetNo] * 3 / 4f))));
                        rowLabel = q.ahw(340669170) + planetNo + q.ahw(340676844) + sign;
                    }
                    else if (Convert.ToInt32(resultDt.Rows[searchInd][q.ahw(340669686)]) == 3)
                    {
                        // Mode 3 splits the sign at 15 degrees. For F1 = 4, a degree below 15
                        // gives k = 1 and sign 7, otherwise k = 0 and sign 8. half then becomes 1
                        // for odd and 2 for even. B3 is indexed by floor(sign / 2 + 0.5), which is
                        // 4 for both 7 and 8, so both halves point to the planet's own sign.
                        int half = (Astronomy.Modulo(planetDegrees[planetNo], 30) < 15 ? 1 : 2);
                        int k = (half == 2 ? 0 : 1);
                        sign = (byte)(F1[planetNo] * 2 - k);
                        half = (sign % 2 == 0 ? 2 : 1);
                        string part = B3[Convert.ToInt32(Math.Floor(sign / 2d + 0.5))] + q.ahw(340676844) + half.ToString();
                        rowLabel = q.ahw(340687858) + planetNo.ToString() + q.ahw(340669164) + part;
                    }
                    else if (Convert.ToInt32(resultDt.Rows[searchInd][q.ahw(340669686)]) == 4)
                    {
                        // Mode 4 splits the sign into thirds. Only degrees strictly between 10 and
                        // 20 give the second third, so exactly 10 counts as the third. For F1 = 4
                        // the thirds give sign 10, 11 and 12, third becomes 1, 2 and 3, and
                        // Math.Round(sign / 3 + 0.4) gives 4 each time.
                        int third = (Astronomy.Modulo(planetDegrees[planetNo], 30) < 10 ? 1 : (Astronomy.Modulo(planetDegrees[planetNo], 30) > 10 && Astronomy.Modulo(planetDegrees[planetNo], 30) < 20 ? 2 : 3));
                        int k = (third == 3 ? 0 : (third == 2 ? 1 : 2));
                        sign = (byte)(F1[planetNo] * 3 - k);
                        third = (sign % 3 == 0 ? 3 : sign % 3);
                        string part = B3[Convert.ToInt32(Math.Round(sign / 3d + 0.4))] + q.ahw(340676844) + third.ToString();
                        rowLabel = q.ahw(340687858) + planetNo.ToString() + q.ahw(340669144) + part;
                    }
                    else if (Convert.ToInt32(resultDt.Rows[searchInd][q.ahw(340669686)]) == 5)
                    {
                        // Mode 5 uses a fixed label and leaves sign at 0. Any mode not listed
                        // leaves the label empty and sign at 0.
                        rowLabel = q.ahw(340669728);
                    }
                    // typeNo is whatever the last formula row set, so the sex slot for the whole
                    // rule follows its final type code.
                    if (typeNo < 2)
                    {
                        sexNo = GlobalFunction.ActiveSet.Sex;
                    }
                    else
                    {
                        sexNo = 2;
                    }
                    // Segments are handled in stored order. For dasha rules this matters: the
                    // level and combination segments must come before the flag segments that read
                    // them. Segments whose code fits no group of the rule's category add nothing.
                    B6 = resultDt.Rows[searchInd][q.ahw(340669654)].ToString().Split('#');
                    for (int i = 0; i < B6.Length; i++)
                    {
                        // h2[0] is the segment code and h2[1] its comma-separated flags. A segment
                        // without ':' throws when h2[1] is read, which ends scoring.
                        string[] h2 = B6[i].Split(':');
                        if (resultDt.Rows[searchInd][q.ahw(340669604)].ToString() == q.ahw(340687663))
                        {
                            // flags[0] switches the whole group on. flags[1] to flags[10] switch
                            // planets 0 to 9, so the flag list needs eleven entries.
                            if (h2[0] == q.ahw(340670436))
                            {
                                string[] flags = h2[1].Split(',');
                                if (Convert.ToBoolean(Convert.ToByte(flags[0])))
                                {
                                    for (index = 0; index < 10; index++)
                                    {
                                        // The rule's own planet is skipped in the sign and
                                        // nakshatra groups, but the house group below scores it
                                        // too.
                                        if (Convert.ToBoolean(Convert.ToByte(flags[index + 1])) && planetNo != index)
                                        {
                                            // Score = row[position] * row[0], read from set 0. A
                                            // planet in sign 5 with row[5] = 2 and multiplier 0.5
                                            // scores 1.
                                            plusval = researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._YogaVariablesForResearch.PlnInSign[0][index][F1[index]] * researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._YogaVariablesForResearch.PlnInSign[0][index][0];
                                            // Yoga scores add both to the overall total and to
                                            // this rule's summary. The dasha and transit scores
                                            // below add to total only.
                                            total += plusval; sumPlusVal += plusval;
                                            DataRow dr = dt.NewRow();
                                            dr[q.ahw(340683023)] = dasanaNo++;
                                            dr[q.ahw(340659027)] = rowLabel;
                                            dr[q.ahw(340659022)] = B5[cellNo];
                                            dr[q.ahw(340669626)] = q.ahw(340669140) + B2[index];
                                            // Numbers pass through the shared format string and
                                            // back to float before they are stored, so the table
                                            // holds them at that format's precision.
                                            dr[q.ahw(340678103)] = Convert.ToSingle(string.Format(q.ahw(340681351), F1[index]));
                                            dr[q.ahw(340669758)] = Convert.ToSingle(string.Format(q.ahw(340681351), plusval));
                                            dt.Rows.Add(dr);
                                            plusval = 0;
                                        }
                                    }
                                }
                            }
                            if (h2[0] == q.ahw(340670421))
                            {
                                string[] flags = h2[1].Split(',');
                                if (Convert.ToBoolean(Convert.ToByte(flags[0])))
                                {
                                    for (index = 0; index < 10; index++)
                                    {
                                        if (Convert.ToBoolean(Convert.ToByte(flags[index + 1])))
                                        {
                                            // value is the planet's house counted from slot 0 by
                                            // Astronomy.Mod with wrap at 12.
                                            value = (byte)Astronomy.Mod(F1[index], F1[0], 12, true);
                                            plusval = researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._YogaVariablesForResearch.PlnInHse[0][index][value] * researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._YogaVariablesForResearch.PlnInHse[0][index][0];
                                            total += plusval; sumPlusVal += plusval;
                                            DataRow dr = dt.NewRow();
                                            dr[q.ahw(340683023)] = dasanaNo++;
                                            dr[q.ahw(340659027)] = rowLabel;
                                            dr[q.ahw(340659022)] = B5[cellNo];
                                            dr[q.ahw(340669626)] = q.ahw(340668986) + B2[index];
                                            dr[q.ahw(340678103)] = Convert.ToSingle(string.Format(q.ahw(340681351), value));
                                            dr[q.ahw(340669758)] = Convert.ToSingle(string.Format(q.ahw(340681351), plusval));
                                            dt.Rows.Add(dr);
                                            plusval = 0;
                                        }
                                    }
                                }
                            }
                            if (h2[0] == q.ahw(340670406))
                            {
                                string[] flags = h2[1].Split(',');
                                if (Convert.ToBoolean(Convert.ToByte(flags[0])))
                                {
                                    for (index = 0; index < 10; index++)
                                    {
                                        if (Convert.ToBoolean(Convert.ToByte(flags[index + 1])) && planetNo != index)
                                        {
                                            // The nakshatra group reads the weight row at the
                                            // planet's F3 value.
                                            plusval = researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._YogaVariablesForResearch.PlnInNak[0][index][F3[index]] * researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._YogaVariablesForResearch.PlnInNak[0][index][0];
                                            total += plusval; sumPlusVal += plusval;
                                            DataRow dr = dt.NewRow();
                                            dr[q.ahw(340683023)] = dasanaNo++;
                                            dr[q.ahw(340659027)] = rowLabel;
                                            dr[q.ahw(340659022)] = B5[cellNo];
                                            dr[q.ahw(340669626)] = q.ahw(340668968) + B2[index];
                                            dr[q.ahw(340678103)] = Convert.ToSingle(string.Format(q.ahw(340681351), F3[index]));
                                            dr[q.ahw(340669758)] = Convert.ToSingle(string.Format(q.ahw(340681351), plusval));
                                            dt.Rows.Add(dr);
                                            plusval = 0;
                                        }
                                    }
                                }
                            }
                            // Both pair segments run inside this loop over the seven first
                            // planets. flags[index + 1] switches each first planet, so these flag
                            // lists need eight entries.
                            for (index = 0; index < 7; index++)
                            {
                                if (h2[0] == q.ahw(340670263))
                                {
                                    string[] flags = h2[1].Split(',');
                                    if (Convert.ToBoolean(Convert.ToByte(flags[0])))
                                    {
                                        if (Convert.ToBoolean(Convert.ToByte(flags[index + 1])))
                                        {
                                            for (int k = Convert.ToInt32(planetPairRanges[index].Split('-')[0]); k < Convert.ToInt32(planetPairRanges[index].Split('-')[1]); k++)
                                            {
                                                // House distance of the pair, taken from the
                                                // relative chart and reduced by MOD12.
                                                value = Convert.ToByte(Astronomy.MOD12(yogaPlnRasi[k + (index + 2)] - yogaPlnRasi[index + 1], 12));
                                                plusval = researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._YogaVariablesForResearch.PlnPlnHse[0][index + 1][k + (index + 2)][value] * researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._YogaVariablesForResearch.PlnPlnHse[0][index + 1][k + (index + 2)][0];
                                                total += plusval; sumPlusVal += plusval;
                                                DataRow dr = dt.NewRow();
                                                dr[q.ahw(340683023)] = dasanaNo++;
                                                dr[q.ahw(340659027)] = rowLabel;
                                                dr[q.ahw(340659022)] = B5[cellNo];
                                                dr[q.ahw(340669626)] = q.ahw(340670297) + B2[index + 1] + q.ahw(340670286) + B2[k + (index + 2)];
                                                dr[q.ahw(340678103)] = Convert.ToSingle(string.Format(q.ahw(340681351), value));
                                                dr[q.ahw(340669758)] = Convert.ToSingle(string.Format(q.ahw(340681351), plusval));
                                                dt.Rows.Add(dr);
                                                plusval = 0;
                                            }
                                        }
                                    }
                                }
                                if (h2[0] == q.ahw(340670276))
                                {
                                    string[] flags = h2[1].Split(',');
                                    if (Convert.ToBoolean(Convert.ToByte(flags[0])))
                                    {
                                        if (Convert.ToBoolean(Convert.ToByte(flags[index + 1])))
                                        {
                                            for (int k = Convert.ToInt32(planetPairRanges[index].Split('-')[0]); k < Convert.ToInt32(planetPairRanges[index].Split('-')[1]); k++)
                                            {
                                                // Sign distance of the pair, taken from F1 directly.
                                                value = Convert.ToByte(Astronomy.MOD12(F1[k + (index + 2)] - F1[index + 1], 12));
                                                plusval = researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._YogaVariablesForResearch.PlnPlnSgn[0][index + 1][k + (index + 2)][value] * researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._YogaVariablesForResearch.PlnPlnSgn[0][index + 1][k + (index + 2)][0];
                                                total += plusval; sumPlusVal += plusval;
                                                DataRow dr = dt.NewRow();
                                                dr[q.ahw(340683023)] = dasanaNo++;
                                                dr[q.ahw(340659027)] = rowLabel;
                                                dr[q.ahw(340659022)] = B5[cellNo];
                                                dr[q.ahw(340669626)] = q.ahw(340668596) + B2[index + 1] + q.ahw(340670286) + B2[k + (index + 2)];
                                                dr[q.ahw(340678103)] = Convert.ToSingle(string.Format(q.ahw(340681351), value));
                                                dr[q.ahw(340669758)] = Convert.ToSingle(string.Format(q.ahw(340681351), plusval));
                                                dt.Rows.Add(dr);
                                                plusval = 0;
                                            }
                                        }
                                    }
                                }
                            }
                            // This group has no per-house flags: when it is on, all twelve houses
                            // are scored.
                            if (h2[0] == q.ahw(340668569))
                            {
                                string[] flags = h2[1].Split(',');
                                if (Convert.ToBoolean(Convert.ToByte(flags[0])))
                                {
                                    for (index = 0; index < 12; index++)
                                    {
                                        // lord is the ruler of house index + 1 counted from F1[0],
                                        // by the same rule as yogaPlnOwnerRasi. value is that
                                        // ruler's sign here, and its relative house in the next
                                        // group.
                                        byte lord = Astronomy.RLord((byte)(Astronomy.Modulo((F1[0] + index - 1), 12) + 1));
                                        value = F1[lord];
                                        plusval = researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._YogaVariablesForResearch.LordOfHouseInSgn[0][index + 1][value] * researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._YogaVariablesForResearch.LordOfHouseInSgn[0][index + 1][0];
                                        total += plusval; sumPlusVal += plusval;
                                        DataRow dr = dt.NewRow();
                                        dr[q.ahw(340683023)] = dasanaNo++;
                                        dr[q.ahw(340659027)] = rowLabel;
                                        dr[q.ahw(340659022)] = B5[cellNo];
                                        dr[q.ahw(340669626)] = q.ahw(340668555) + (index + 1);
                                        dr[q.ahw(340678103)] = Convert.ToSingle(string.Format(q.ahw(340681351), value));
                                        dr[q.ahw(340669758)] = Convert.ToSingle(string.Format(q.ahw(340681351), plusval));
                                        dt.Rows.Add(dr);
                                        plusval = 0;
                                    }
                                }
                            }
                            if (h2[0] == q.ahw(340668665))
                            {
                                string[] flags = h2[1].Split(',');
                                if (Convert.ToBoolean(Convert.ToByte(flags[0])))
                                {
                                    for (index = 0; index < 12; index++)
                                    {
                                        byte lord = Astronomy.RLord((byte)(Astronomy.Modulo((F1[0] + index - 1), 12) + 1));
                                        value = yogaPlnRasi[lord];
                                        plusval = researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._YogaVariablesForResearch.LordOfHouseInHse[0][index + 1][value] * researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._YogaVariablesForResearch.LordOfHouseInHse[0][index + 1][0];
                                        total += plusval; sumPlusVal += plusval;
                                        DataRow dr = dt.NewRow();
                                        dr[q.ahw(340683023)] = dasanaNo++;
                                        dr[q.ahw(340659027)] = rowLabel;
                                        dr[q.ahw(340659022)] = B5[cellNo];
                                        dr[q.ahw(340669626)] = q.ahw(340668651) + (index + 1);
                                        dr[q.ahw(340678103)] = Convert.ToSingle(string.Format(q.ahw(340681351), value));
                                        dr[q.ahw(340669758)] = Convert.ToSingle(string.Format(q.ahw(340681351), plusval));
                                        dt.Rows.Add(dr);
                                        plusval = 0;
                                    }
                                }
                            }
                        }

                        // Dasha scores read rows at [sex][dashaLevel], so the caller's sex picks
                        // which loaded set is used.
                        if (resultDt.Rows[searchInd][q.ahw(340669604)].ToString() == q.ahw(340668633))
                        {
                            // The first of the three flags that is set picks the level. With none
                            // set, dashaLevel keeps its earlier value.
                            if (h2[0] == q.ahw(340668958))
                            {
                                string[] flags = h2[1].Split(',');
                                if (Convert.ToBoolean(Convert.ToByte(flags[0])))
                                {
                                    dashaLevel = 0;
                                }
                                else if (Convert.ToBoolean(Convert.ToByte(flags[1])))
                                {
                                    dashaLevel = 1;
                                }
                                else if (Convert.ToBoolean(Convert.ToByte(flags[2])))
                                {
                                    dashaLevel = 2;
                                }
                            }
                            else if (h2[0] == q.ahw(340668937))
                            {
                                dhasaCombinationPlanet = h2[1].Split(',');
                            }
                            else if (h2[0] == q.ahw(340669050))
                            {
                                // flags[0] switches the group on. flags[1] to flags[9] each switch
                                // one check, and every check is repeated for each index 0 to 9
                                // enabled in dhasaCombinationPlanet.
                                string[] flags = h2[1].Split(',');
                                if (Convert.ToBoolean(Convert.ToByte(flags[0])))
                                {
                                    if (Convert.ToBoolean(Convert.ToByte(flags[1])))
                                    {
                                        for (index = 0; index < 10; index++)
                                        {
                                            if (Convert.ToBoolean(Convert.ToByte(dhasaCombinationPlanet[index].Split(',')[0])))
                                            {
                                                // Index 0 scores the lord of the chosen level
                                                // itself, reading row [0][0] at that lord's number.
                                                if (index == 0)
                                                {
                                                    value = dashaLords[dashaLevel];
                                                    plusval = 0;
                                                    plusval += researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._DashaVariablesForResearch.DashaLord[sex][dashaLevel][index][0][value] * researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._DashaVariablesForResearch.DashaLord[sex][dashaLevel][index][0][0];
                                                    total += plusval;
                                                    DataRow dr = dt.NewRow();
                                                    dr[q.ahw(340683023)] = dasanaNo++;
                                                    dr[q.ahw(340659027)] = rowLabel;
                                                    dr[q.ahw(340659022)] = B5[cellNo];
                                                    dr[q.ahw(340669626)] = yogaLord[dashaLevel] + q.ahw(340670199);
                                                    dr[q.ahw(340678103)] = Convert.ToSingle(string.Format(q.ahw(340681351), value));
                                                    dr[q.ahw(340669758)] = Convert.ToSingle(string.Format(q.ahw(340681351), plusval));
                                                    dt.Rows.Add(dr);
                                                    plusval = 0;
                                                }
                                                else
                                                {
                                                    // At level 0 the row of the main lord scores at the
                                                    // second-level lord, but only when the main lord's
                                                    // number equals index.
                                                    if (dashaLevel == 0 && dashaLords[0] == index)
                                                    {
                                                        value = dashaLords[1];
                                                        plusval = 0;
                                                        plusval += researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._DashaVariablesForResearch.DashaLord[sex][dashaLevel][index][0][value] * researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._DashaVariablesForResearch.DashaLord[sex][dashaLevel][index][0][0];
                                                        total += plusval;
                                                        DataRow dr = dt.NewRow();
                                                        dr[q.ahw(340683023)] = dasanaNo++;
                                                        dr[q.ahw(340659027)] = rowLabel;
                                                        dr[q.ahw(340659022)] = B5[cellNo];
                                                        dr[q.ahw(340669626)] = yogaLord[dashaLevel] + q.ahw(340669044) + B2[index];
                                                        dr[q.ahw(340678103)] = Convert.ToSingle(string.Format(q.ahw(340681351), value));
                                                        dr[q.ahw(340669758)] = Convert.ToSingle(string.Format(q.ahw(340681351), plusval));
                                                        dt.Rows.Add(dr);
                                                        plusval = 0;
                                                    }
                                                    // At level 1 the row [main lord][sub-lord] scores at
                                                    // the third-level lord. Because dashaLords[1] is
                                                    // fixed, at most one i2 matches.
                                                    if (dashaLevel == 1)
                                                    {
                                                        for (int i2 = 0; i2 < 9; i2++)
                                                        {
                                                            if (dashaLords[0] == index && dashaLords[1] == i2 + 1)
                                                            {
                                                                value = dashaLords[2];
                                                                plusval = 0;
                                                                plusval += researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._DashaVariablesForResearch.DashaLord[sex][dashaLevel][index][i2 + 1][value] * researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._DashaVariablesForResearch.DashaLord[sex][dashaLevel][index][i2 + 1][0];
                                                                total += plusval;
                                                                DataRow dr = dt.NewRow();
                                                                dr[q.ahw(340683023)] = dasanaNo++;
                                                                dr[q.ahw(340659027)] = rowLabel;
                                                                dr[q.ahw(340659022)] = B5[cellNo];
                                                                dr[q.ahw(340669626)] = yogaLord[dashaLevel] + q.ahw(340669995) + B2[index] + q.ahw(340676844) + B2[i2 + 1];
                                                                dr[q.ahw(340678103)] = Convert.ToSingle(string.Format(q.ahw(340681351), value));
                                                                dr[q.ahw(340669758)] = Convert.ToSingle(string.Format(q.ahw(340681351), plusval));
                                                                dt.Rows.Add(dr);
                                                                plusval = 0;
                                                            }
                                                        }
                                                    }
                                                    // At level 2 the row of the sub-lord, at sub-index
                                                    // 0, scores at the third-level lord.
                                                    if (dashaLevel == 2 && dashaLords[1] == index)
                                                    {
                                                        value = dashaLords[2];
                                                        plusval = 0;
                                                        plusval += researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._DashaVariablesForResearch.DashaLord[sex][dashaLevel][index][0][value] * researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._DashaVariablesForResearch.DashaLord[sex][dashaLevel][index][0][0];
                                                        total += plusval;
                                                        DataRow dr = dt.NewRow();
                                                        dr[q.ahw(340683023)] = dasanaNo++;
                                                        dr[q.ahw(340659027)] = rowLabel;
                                                        dr[q.ahw(340659022)] = B5[cellNo];
                                                        dr[q.ahw(340669626)] = yogaLord[dashaLevel] + q.ahw(340669018) + B2[index];
                                                        dr[q.ahw(340678103)] = Convert.ToSingle(string.Format(q.ahw(340681351), value));
                                                        dr[q.ahw(340669758)] = Convert.ToSingle(string.Format(q.ahw(340681351), plusval));
                                                        dt.Rows.Add(dr);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    if (Convert.ToBoolean(Convert.ToByte(flags[2])))
                                    {
                                        for (index = 0; index < 10; index++)
                                        {
                                            if (Convert.ToBoolean(Convert.ToByte(dhasaCombinationPlanet[index].Split(',')[0])))
                                            {
                                                // Houses owned by the level's lord: Lord_of_House
                                                // returns them or null, and each house gives one
                                                // row. The lord does not depend on index, so every
                                                // enabled index scores the same houses against its
                                                // own weight row.
                                                int[] lords = astronomy.Lord_of_House(dashaLords[dashaLevel], F1, true);
                                                if (lords != null)
                                                {
                                                    for (int i2 = 0; i2 < lords.Length; i2++)
                                                    {
                                                        plusval = 0;
                                                        plusval += researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._DashaVariablesForResearch.DashaLordIsLordofHouses[sex][dashaLevel][index][lords[i2]] * researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._DashaVariablesForResearch.DashaLordIsLordofHouses[sex][dashaLevel][index][0];
                                                        total += plusval;
                                                        DataRow dr = dt.NewRow();
                                                        dr[q.ahw(340683023)] = dasanaNo++;
                                                        dr[q.ahw(340659027)] = rowLabel;
                                                        dr[q.ahw(340659022)] = B5[cellNo];
                                                        dr[q.ahw(340669626)] = yogaLord[dashaLevel] + q.ahw(340668994) + B4[index];
                                                        dr[q.ahw(340678103)] = Convert.ToSingle(string.Format(q.ahw(340681351), lords[i2]));
                                                        dr[q.ahw(340669758)] = Convert.ToSingle(string.Format(q.ahw(340681351), plusval));
                                                        dt.Rows.Add(dr);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    if (Convert.ToBoolean(Convert.ToByte(flags[3])))
                                    {
                                        for (index = 1; index < 8; index++)
                                        {
                                            // Only planets 1 to 7 that share the lord's sign and
                                            // are not the lord are considered. The houses each of
                                            // them owns are then scored.
                                            if (Convert.ToBoolean(Convert.ToByte(dhasaCombinationPlanet[index].Split(',')[0])) && dashaLords[dashaLevel] != index && F1[dashaLords[dashaLevel]] == F1[index])
                                            {
                                                int[] lords = astronomy.Lord_of_House(index, F1, true);
                                                if (lords != null)
                                                {
                                                    for (int i2 = 0; i2 < lords.Length; i2++)
                                                    {
                                                        plusval = 0;
                                                        plusval += researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._DashaVariablesForResearch.DashaLordIsWithLordofHouses[sex][dashaLevel][index][lords[i2]] * researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._DashaVariablesForResearch.DashaLordIsWithLordofHouses[sex][dashaLevel][index][0];
                                                        total += plusval;
                                                        DataRow dr = dt.NewRow();
                                                        dr[q.ahw(340683023)] = dasanaNo++;
                                                        dr[q.ahw(340659027)] = rowLabel;
                                                        dr[q.ahw(340659022)] = B5[cellNo];
                                                        dr[q.ahw(340669626)] = yogaLord[dashaLevel] + q.ahw(340669364) + B4[index];
                                                        dr[q.ahw(340678103)] = Convert.ToSingle(string.Format(q.ahw(340681351), lords[i2]));
                                                        dr[q.ahw(340669758)] = Convert.ToSingle(string.Format(q.ahw(340681351), plusval));
                                                        dt.Rows.Add(dr);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    if (Convert.ToBoolean(Convert.ToByte(flags[4])))
                                    {
                                        for (index = 0; index < 10; index++)
                                        {
                                            if (Convert.ToBoolean(Convert.ToByte(dhasaCombinationPlanet[index].Split(',')[0])))
                                            {
                                                // The lord's house position is read as the weight
                                                // position.
                                                value = (byte)astronomy.GetHousePosition(dashaLords[dashaLevel], F1, true);
                                                plusval = 0;
                                                plusval += researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._DashaVariablesForResearch.DashaLordInHouses[sex][dashaLevel][index][value] * researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._DashaVariablesForResearch.DashaLordInHouses[sex][dashaLevel][index][0];
                                                total += plusval;
                                                DataRow dr = dt.NewRow();
                                                dr[q.ahw(340683023)] = dasanaNo++;
                                                dr[q.ahw(340659027)] = rowLabel;
                                                dr[q.ahw(340659022)] = B5[cellNo];
                                                dr[q.ahw(340669626)] = yogaLord[dashaLevel] + q.ahw(340669330) + B4[index];
                                                dr[q.ahw(340678103)] = Convert.ToSingle(string.Format(q.ahw(340681351), value));
                                                dr[q.ahw(340669758)] = Convert.ToSingle(string.Format(q.ahw(340681351), plusval));
                                                dt.Rows.Add(dr);
                                            }
                                        }
                                    }
                                    if (Convert.ToBoolean(Convert.ToByte(flags[5])))
                                    {
                                        for (index = 0; index < 10; index++)
                                        {
                                            if (Convert.ToBoolean(Convert.ToByte(dhasaCombinationPlanet[index].Split(',')[0])))
                                            {
                                                // Positions among the first ten slots whose sign
                                                // equals the lord's sign, without the lord itself.
                                                // The check below also skips slot 0.
                                                int[] together = ArrayHelpers.FindAllIndexof(F1.Take(10), Convert.ToByte(F1[dashaLords[dashaLevel]])).Where(p => p != dashaLords[dashaLevel]).ToArray();
                                                for (int i2 = 0; i2 < together.Length; i2++)
                                                {
                                                    if (together[i2] != 0)
                                                    {
                                                        plusval = 0;
                                                        plusval += researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._DashaVariablesForResearch.DashaLordWithPlanet[sex][dashaLevel][index][together[i2]] * researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._DashaVariablesForResearch.DashaLordWithPlanet[sex][dashaLevel][index][0];
                                                        total += plusval;
                                                        DataRow dr = dt.NewRow();
                                                        dr[q.ahw(340683023)] = dasanaNo++;
                                                        dr[q.ahw(340659027)] = rowLabel;
                                                        dr[q.ahw(340659022)] = B5[cellNo];
                                                        dr[q.ahw(340669626)] = yogaLord[dashaLevel] + q.ahw(340669314) + B4[index];
                                                        dr[q.ahw(340678103)] = Convert.ToSingle(string.Format(q.ahw(340681351), together[i2]));
                                                        dr[q.ahw(340669758)] = Convert.ToSingle(string.Format(q.ahw(340681351), plusval));
                                                        dt.Rows.Add(dr);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    if (Convert.ToBoolean(Convert.ToByte(flags[6])))
                                    {
                                        for (index = 0; index < 10; index++)
                                        {
                                            if (Convert.ToBoolean(Convert.ToByte(dhasaCombinationPlanet[index].Split(',')[0])))
                                            {
                                                // Lord_of_Planet of the sign the dasha lord occupies
                                                // gives the weight position.
                                                value = (byte)astronomy.Lord_of_Planet(Convert.ToInt32(F1[dashaLords[dashaLevel]]));
                                                plusval = 0;
                                                plusval += researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._DashaVariablesForResearch.DashaLordInHouseofPlanet[sex][dashaLevel][index][value] * researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._DashaVariablesForResearch.DashaLordInHouseofPlanet[sex][dashaLevel][index][0];
                                                total += plusval;
                                                DataRow dr = dt.NewRow();
                                                dr[q.ahw(340683023)] = dasanaNo++;
                                                dr[q.ahw(340659027)] = rowLabel;
                                                dr[q.ahw(340659022)] = B5[cellNo];
                                                dr[q.ahw(340669626)] = yogaLord[dashaLevel] + q.ahw(340669424) + B4[index];
                                                dr[q.ahw(340678103)] = Convert.ToSingle(string.Format(q.ahw(340681351), value));
                                                dr[q.ahw(340669758)] = Convert.ToSingle(string.Format(q.ahw(340681351), plusval));
                                                dt.Rows.Add(dr);
                                            }
                                        }
                                    }
                                    if (Convert.ToBoolean(Convert.ToByte(flags[7])))
                                    {
                                        for (index = 0; index < 10; index++)
                                        {
                                            if (Convert.ToBoolean(Convert.ToByte(dhasaCombinationPlanet[index].Split(',')[0])))
                                            {
                                                // The lord's F3 reduced modulo 9 indexes
                                                // planetToHriin, and the planet found there is the
                                                // weight position.
                                                value = (byte)planetToHriin[(int)Astronomy.Modulo(F3[dashaLords[dashaLevel]], 9)];
                                                plusval = 0;
                                                plusval += researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._DashaVariablesForResearch.DashaLordInNakofPlanet[sex][dashaLevel][index][value] * researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._DashaVariablesForResearch.DashaLordInNakofPlanet[sex][dashaLevel][index][0];
                                                total += plusval;
                                                DataRow dr = dt.NewRow();
                                                dr[q.ahw(340683023)] = dasanaNo++;
                                                dr[q.ahw(340659027)] = rowLabel;
                                                dr[q.ahw(340659022)] = B5[cellNo];
                                                dr[q.ahw(340669626)] = yogaLord[dashaLevel] + q.ahw(340669401) + B4[index];
                                                dr[q.ahw(340678103)] = Convert.ToSingle(string.Format(q.ahw(340681351), value));
                                                dr[q.ahw(340669758)] = Convert.ToSingle(string.Format(q.ahw(340681351), plusval));
                                                dt.Rows.Add(dr);
                                            }
                                        }
                                    }
                                    if (Convert.ToBoolean(Convert.ToByte(flags[8])))
                                    {
                                        for (index = 0; index < 10; index++)
                                        {
                                            if (Convert.ToBoolean(Convert.ToByte(dhasaCombinationPlanet[index].Split(',')[0])))
                                            {
                                                int nakLord = planetToHriin[(int)Astronomy.Modulo(F3[dashaLords[dashaLevel]], 9)];
                                                // House position of the planet taken from
                                                // planetToHriin.
                                                value = (byte)astronomy.GetHousePosition((byte)nakLord, F1, true);
                                                plusval = 0;
                                                plusval += researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._DashaVariablesForResearch.DashaLordInNakofPlanetInHouse[sex][dashaLevel][index][value] * researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._DashaVariablesForResearch.DashaLordInNakofPlanetInHouse[sex][dashaLevel][index][0];
                                                total += plusval;
                                                DataRow dr = dt.NewRow();
                                                dr[q.ahw(340683023)] = dasanaNo++;
                                                dr[q.ahw(340659027)] = rowLabel;
                                                dr[q.ahw(340659022)] = B5[cellNo];
                                                dr[q.ahw(340669626)] = yogaLord[dashaLevel] + q.ahw(340669388) + B4[index];
                                                dr[q.ahw(340678103)] = Convert.ToSingle(string.Format(q.ahw(340681351), value));
                                                dr[q.ahw(340669758)] = Convert.ToSingle(string.Format(q.ahw(340681351), plusval));
                                                dt.Rows.Add(dr);
                                            }
                                        }
                                    }
                                    if (Convert.ToBoolean(Convert.ToByte(flags[9])))
                                    {
                                        for (index = 0; index < 10; index++)
                                        {
                                            if (Convert.ToBoolean(Convert.ToByte(dhasaCombinationPlanet[index].Split(',')[0])))
                                            {
                                                int nakLord = planetToHriin[(int)Astronomy.Modulo(F3[dashaLords[dashaLevel]], 9)];
                                                // Houses owned by the planet taken from
                                                // planetToHriin; a null result adds no rows.
                                                int[] lords = astronomy.Lord_of_House((byte)nakLord, F1, true);
                                                if (lords != null)
                                                {
                                                    for (int i2 = 0; i2 < lords.Length; i2++)
                                                    {
                                                        plusval = 0;
                                                        plusval += researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._DashaVariablesForResearch.DashaLordInNakofLordofHouse[sex][dashaLevel][index][lords[i2]] * researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._DashaVariablesForResearch.DashaLordInNakofLordofHouse[sex][dashaLevel][index][0];
                                                        total += plusval;
                                                        DataRow dr = dt.NewRow();
                                                        dr[q.ahw(340683023)] = dasanaNo++;
                                                        dr[q.ahw(340659027)] = rowLabel;
                                                        dr[q.ahw(340659022)] = B5[cellNo];
                                                        dr[q.ahw(340669626)] = yogaLord[dashaLevel] + q.ahw(340669224) + B4[index];
                                                        dr[q.ahw(340678103)] = Convert.ToSingle(string.Format(q.ahw(340681351), lords[i2]));
                                                        dr[q.ahw(340669758)] = Convert.ToSingle(string.Format(q.ahw(340681351), plusval));
                                                        dt.Rows.Add(dr);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else if (h2[0] == q.ahw(340669206))
                            {
                                // Aspect segment. The offsets come from dhasaLordInHouses for the
                                // dasha lord, whose number is used minus one as the index, so it
                                // must lie between 1 and 9.
                                string[] flags = h2[1].Split(',');
                                if (Convert.ToBoolean(Convert.ToByte(flags[0])))
                                {
                                    if (Convert.ToBoolean(Convert.ToByte(flags[1])))
                                    {
                                        for (index = 0; index < 10; index++)
                                        {
                                            if (Convert.ToBoolean(Convert.ToByte(dhasaCombinationPlanet[index].Split(',')[0])))
                                            {
                                                string[] l2 = dhasaLordInHouses[dashaLords[dashaLevel] - 1].Split(',');
                                                // l4 is the lord's house. Each offset o gives house
                                                // MOD12(l4 - 1 + o).
                                                int l4 = astronomy.GetHousePosition(dashaLords[dashaLevel], F1, true);

                                                for (int i2 = 0; i2 < l2.Length; i2++)
                                                {
                                                    if (l2[i2].ToString() != string.Empty)
                                                    {
                                                        value = (byte)(Astronomy.MOD12(l4 - 1 + Convert.ToInt32(l2[i2])));
                                                        plusval = 0;
                                                        plusval += researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._DashaVariablesForResearch.AspectsHouse[sex][dashaLevel][index][value] * researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._DashaVariablesForResearch.AspectsHouse[sex][dashaLevel][index][0];
                                                        total += plusval;
                                                        DataRow dr = dt.NewRow();
                                                        dr[q.ahw(340683023)] = dasanaNo++;
                                                        dr[q.ahw(340659027)] = rowLabel;
                                                        dr[q.ahw(340659022)] = B5[cellNo];
                                                        dr[q.ahw(340669626)] = yogaLord[dashaLevel] + q.ahw(340669305) + B4[index];
                                                        dr[q.ahw(340678103)] = Convert.ToSingle(string.Format(q.ahw(340681351), value));
                                                        dr[q.ahw(340669758)] = Convert.ToSingle(string.Format(q.ahw(340681351), plusval));
                                                        dt.Rows.Add(dr);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // For lords below 8, planets 1 to 9 whose sign equals
                                    // MOD12(lord's sign + offset) - 1 count as aspected. The
                                    // houses they own are scored.
                                    if (Convert.ToBoolean(Convert.ToByte(flags[2])))
                                    {
                                        for (index = 0; index < 10; index++)
                                        {
                                            if (Convert.ToBoolean(Convert.ToByte(dhasaCombinationPlanet[index].Split(',')[0])))
                                            {
                                                string[] l2 = dhasaLordInHouses[dashaLords[dashaLevel] - 1].Split(',');

                                                for (int i2 = 0; i2 < l2.Length; i2++)
                                                {
                                                    if (l2[i2].ToString() != string.Empty && dashaLords[dashaLevel] < 8)
                                                    {
                                                        for (int i3 = 1; i3 <= 9; i3++)
                                                        {
                                                            if (F1[i3] == Astronomy.MOD12(F1[dashaLords[dashaLevel]] + Convert.ToInt32(l2[i2])) - 1)
                                                            {
                                                                int[] l3 = astronomy.Lord_of_House(i3, F1, true);
                                                                if (l3 != null)
                                                                {
                                                                    for (int l5 = 0; l5 < l3.Length; l5++)
                                                                    {
                                                                        plusval = 0;
                                                                        plusval += researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._DashaVariablesForResearch.AspectsLordofHouse[sex][dashaLevel][index][l3[l5]] * researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._DashaVariablesForResearch.AspectsLordofHouse[sex][dashaLevel][index][0];
                                                                        total += plusval;
                                                                        DataRow dr = dt.NewRow();
                                                                        dr[q.ahw(340683023)] = dasanaNo++;
                                                                        dr[q.ahw(340659027)] = rowLabel;
                                                                        dr[q.ahw(340659022)] = B5[cellNo];
                                                                        dr[q.ahw(340669626)] = yogaLord[dashaLevel] + q.ahw(340669292) + B4[index];
                                                                        dr[q.ahw(340678103)] = Convert.ToSingle(string.Format(q.ahw(340681351), l3[l5]));
                                                                        dr[q.ahw(340669758)] = Convert.ToSingle(string.Format(q.ahw(340681351), plusval));
                                                                        dt.Rows.Add(dr);
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // The same aspected planets as in the group above, each scored
                                    // at its own number.
                                    if (Convert.ToBoolean(Convert.ToByte(flags[3])))
                                    {
                                        for (index = 0; index < 10; index++)
                                        {
                                            if (Convert.ToBoolean(Convert.ToByte(dhasaCombinationPlanet[index].Split(',')[0])))
                                            {
                                                string[] l2 = dhasaLordInHouses[dashaLords[dashaLevel] - 1].Split(',');

                                                for (int i2 = 0; i2 < l2.Length; i2++)
                                                {
                                                    if (l2[i2].ToString() != string.Empty && dashaLords[dashaLevel] < 8)
                                                    {
                                                        for (int i3 = 1; i3 <= 9; i3++)
                                                        {
                                                            if (F1[i3] == Astronomy.MOD12(F1[dashaLords[dashaLevel]] + Convert.ToInt32(l2[i2])) - 1)
                                                            {
                                                                plusval = 0;
                                                                plusval += researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._DashaVariablesForResearch.AspectsPlanet[sex][dashaLevel][index][i3] * researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._DashaVariablesForResearch.AspectsPlanet[sex][dashaLevel][index][0];
                                                                total += plusval;
                                                                DataRow dr = dt.NewRow();
                                                                dr[q.ahw(340683023)] = dasanaNo++;
                                                                dr[q.ahw(340659027)] = rowLabel;
                                                                dr[q.ahw(340659022)] = B5[cellNo];
                                                                dr[q.ahw(340669626)] = yogaLord[dashaLevel] + q.ahw(340669257) + B4[index];
                                                                dr[q.ahw(340678103)] = Convert.ToSingle(string.Format(q.ahw(340681351), i3));
                                                                dr[q.ahw(340669758)] = Convert.ToSingle(string.Format(q.ahw(340681351), plusval));
                                                                dt.Rows.Add(dr);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Reverse direction: planets 1 to 7 whose offsets land on the
                                    // lord's sign count as aspecting it. The houses they own are
                                    // scored.
                                    if (Convert.ToBoolean(Convert.ToByte(flags[4])))
                                    {
                                        for (index = 0; index < 10; index++)
                                        {
                                            if (Convert.ToBoolean(Convert.ToByte(dhasaCombinationPlanet[index].Split(',')[0])))
                                            {
                                                for (int i2 = 1; i2 <= 7; i2++)
                                                {
                                                    string[] l2 = dhasaLordInHouses[i2 - 1].Split(',');
                                                    for (int i3 = 0; i3 < l2.Length; i3++)
                                                    {
                                                        if (l2[i3].ToString() != string.Empty && F1[dashaLords[dashaLevel]] == Astronomy.MOD12(F1[i2] + Convert.ToInt32(l2[i3])) - 1)
                                                        {
                                                            int[] l3 = astronomy.Lord_of_House(i2, F1, true);
                                                            if (l3 != null)
                                                            {
                                                                for (int l5 = 0; l5 < l3.Length; l5++)
                                                                {
                                                                    plusval = 0;
                                                                    plusval += researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._DashaVariablesForResearch.AspectedByLordofHouse[sex][dashaLevel][index][l3[l5]] * researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._DashaVariablesForResearch.AspectedByLordofHouse[sex][dashaLevel][index][0];
                                                                    total += plusval;
                                                                    DataRow dr = dt.NewRow();
                                                                    dr[q.ahw(340683023)] = dasanaNo++;
                                                                    dr[q.ahw(340659027)] = rowLabel;
                                                                    dr[q.ahw(340659022)] = B5[cellNo];
                                                                    dr[q.ahw(340669626)] = yogaLord[dashaLevel] + q.ahw(340671676) + B4[index];
                                                                    dr[q.ahw(340678103)] = Convert.ToSingle(string.Format(q.ahw(340681351), l3[l5]));
                                                                    dr[q.ahw(340669758)] = Convert.ToSingle(string.Format(q.ahw(340681351), plusval));
                                                                    dt.Rows.Add(dr);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // The same aspecting planets as in the group above, each
                                    // scored at its own number.
                                    if (Convert.ToBoolean(Convert.ToByte(flags[5])))
                                    {
                                        for (index = 0; index < 10; index++)
                                        {
                                            if (Convert.ToBoolean(Convert.ToByte(dhasaCombinationPlanet[index].Split(',')[0])))
                                            {
                                                for (int i2 = 1; i2 <= 7; i2++)
                                                {
                                                    string[] l2 = dhasaLordInHouses[i2 - 1].Split(',');
                                                    for (int i3 = 0; i3 < l2.Length; i3++)
                                                    {
                                                        if (l2[i3].ToString() != string.Empty && F1[dashaLords[dashaLevel]] == Astronomy.MOD12(F1[i2] + Convert.ToInt32(l2[i3])) - 1)
                                                        {
                                                            plusval = 0;
                                                            plusval += researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._DashaVariablesForResearch.AspectedByPlanet[sex][dashaLevel][index][i2] * researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._DashaVariablesForResearch.AspectedByPlanet[sex][dashaLevel][index][0];
                                                            total += plusval;
                                                            DataRow dr = dt.NewRow();
                                                            dr[q.ahw(340683023)] = dasanaNo++;
                                                            dr[q.ahw(340659027)] = rowLabel;
                                                            dr[q.ahw(340659022)] = B5[cellNo];
                                                            dr[q.ahw(340669626)] = yogaLord[dashaLevel] + q.ahw(340671646) + B4[index];
                                                            dr[q.ahw(340678103)] = Convert.ToSingle(string.Format(q.ahw(340681351), i2));
                                                            dr[q.ahw(340669758)] = Convert.ToSingle(string.Format(q.ahw(340681351), plusval));
                                                            dt.Rows.Add(dr);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Transit scores read rows at [sex][source][target]. The position is the
                        // transit sign counted from the natal sign through Astronomy.Mod.
                        if (resultDt.Rows[searchInd][q.ahw(340669604)].ToString() == q.ahw(340668776)) // Transit
                        {
                            index = 0;
                            int lTr = 0;
                            // Segments with this prefix target a natal planet. An ending with the
                            // house-lord marker switches the sources from planets to house rulers.
                            if (h2[0].StartsWith(q.ahw(340671622)))
                            {
                                string[] flags = h2[1].Split(',');
                                if (Convert.ToBoolean(Convert.ToByte(flags[0])) && !h2[0].EndsWith(q.ahw(340668762)))
                                {
                                    index = 0;
                                    // The segment code maps to target planet 0 to 9. An unknown
                                    // code leaves index at 0.
                                    if (h2[0] == q.ahw(340671734))
                                    {
                                        index = 0;
                                    }
                                    else if (h2[0] == q.ahw(340671707))
                                    {
                                        index = 1;
                                    }
                                    else if (h2[0] == q.ahw(340671688))
                                    {
                                        index = 2;
                                    }
                                    else if (h2[0] == q.ahw(340671549))
                                    {
                                        index = 3;
                                    }
                                    else if (h2[0] == q.ahw(340671522))
                                    {
                                        index = 4;
                                    }
                                    else if (h2[0] == q.ahw(340671511))
                                    {
                                        index = 5;
                                    }
                                    else if (h2[0] == q.ahw(340671492))
                                    {
                                        index = 6;
                                    }
                                    else if (h2[0] == q.ahw(340671593))
                                    {
                                        index = 7;
                                    }
                                    else if (h2[0] == q.ahw(340671582))
                                    {
                                        index = 8;
                                    }
                                    else if (h2[0] == q.ahw(340671555))
                                    {
                                        index = 9;
                                    }

                                    // Transiting planets 1 to 9: value is the transit sign counted
                                    // from the target's natal sign, both made 1-based first.
                                    for (int l5 = 1; l5 < 10; l5++)
                                    {
                                        value = (byte)Astronomy.Mod((byte)(planetRasis_RasiOnly[l5] + 1), (byte)(natalRasi[index] + 1), 12, true);
                                        plusval = 0;
                                        plusval += researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._TransitVariablesForResearch.TrPlnOverPln[sex][l5][index][value] * researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._TransitVariablesForResearch.TrPlnOverPln[sex][l5][index][0];
                                        total += plusval;
                                        DataRow dr = dt.NewRow();
                                        dr[q.ahw(340683023)] = dasanaNo++;
                                        dr[q.ahw(340659027)] = rowLabel;
                                        dr[q.ahw(340659022)] = B5[cellNo];
                                        dr[q.ahw(340669626)] = B2[l5] + q.ahw(340671920) + B2[index];
                                        dr[q.ahw(340678103)] = Convert.ToSingle(string.Format(q.ahw(340681351), value));
                                        dr[q.ahw(340669758)] = Convert.ToSingle(string.Format(q.ahw(340681351), plusval));
                                        dt.Rows.Add(dr);
                                    }
                                }
                                else if (Convert.ToBoolean(Convert.ToByte(flags[0])) && h2[0].EndsWith(q.ahw(340668762)))
                                {
                                    index = 0;
                                    if (h2[0] == q.ahw(340671907))
                                    {
                                        index = 0;
                                    }
                                    else if (h2[0] == q.ahw(340671894))
                                    {
                                        index = 1;
                                    }
                                    else if (h2[0] == q.ahw(340671993))
                                    {
                                        index = 2;
                                    }
                                    else if (h2[0] == q.ahw(340671980))
                                    {
                                        index = 3;
                                    }
                                    else if (h2[0] == q.ahw(340671959))
                                    {
                                        index = 4;
                                    }
                                    else if (h2[0] == q.ahw(340671802))
                                    {
                                        index = 5;
                                    }
                                    else if (h2[0] == q.ahw(340671789))
                                    {
                                        index = 6;
                                    }
                                    else if (h2[0] == q.ahw(340671760))
                                    {
                                        index = 7;
                                    }
                                    else if (h2[0] == q.ahw(340671867))
                                    {
                                        index = 8;
                                    }
                                    else if (h2[0] == q.ahw(340671854))
                                    {
                                        index = 9;
                                    }

                                    // Houses 1 to 12: the transit ruler of house l6 comes from
                                    // planetRasis_RasiOnly_Lord, and its transit sign is counted
                                    // from the target's natal sign.
                                    for (int l6 = 1; l6 <= 12; l6++)
                                    {
                                        lTr = Astronomy.Mod((byte)(planetRasis_RasiOnly[planetRasis_RasiOnly_Lord[l6]] + 1), (byte)(natalRasi[index] + 1), 12, true);
                                        plusval = 0;
                                        plusval += researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._TransitVariablesForResearch.TrHLOverPln[sex][l6][index][lTr] * researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._TransitVariablesForResearch.TrHLOverPln[sex][l6][index][0];
                                        total += plusval;
                                        DataRow dr = dt.NewRow();
                                        dr[q.ahw(340683023)] = dasanaNo++;
                                        dr[q.ahw(340659027)] = rowLabel;
                                        dr[q.ahw(340659022)] = B5[cellNo];
                                        dr[q.ahw(340669626)] = q.ahw(340668762) + l6 + q.ahw(340671920) + B2[index];
                                        dr[q.ahw(340678103)] = Convert.ToSingle(string.Format(q.ahw(340681351), lTr));
                                        dr[q.ahw(340669758)] = Convert.ToSingle(string.Format(q.ahw(340681351), plusval));
                                        dt.Rows.Add(dr);
                                    }
                                }
                            }
                            // Segments with this prefix target natal houses 1 to 12. The compared
                            // sign is the natal sign of that house's ruler, yogaPlnOwnerRasi[index
                            // + 1].
                            if (h2[0].StartsWith(q.ahw(340671825)))
                            {
                                string[] flags = h2[1].Split(',');
                                if (Convert.ToBoolean(Convert.ToByte(flags[0])) && !h2[0].EndsWith(q.ahw(340668762)))
                                {
                                    index = 0;
                                    if (h2[0] == q.ahw(340671814))
                                    {
                                        index = 0;
                                    }
                                    else if (h2[0] == q.ahw(340672170))
                                    {
                                        index = 1;
                                    }
                                    else if (h2[0] == q.ahw(340672158))
                                    {
                                        index = 2;
                                    }
                                    else if (h2[0] == q.ahw(340672130))
                                    {
                                        index = 3;
                                    }
                                    else if (h2[0] == q.ahw(340672246))
                                    {
                                        index = 4;
                                    }
                                    else if (h2[0] == q.ahw(340672218))
                                    {
                                        index = 5;
                                    }
                                    else if (h2[0] == q.ahw(340672206))
                                    {
                                        index = 6;
                                    }
                                    else if (h2[0] == q.ahw(340672050))
                                    {
                                        index = 7;
                                    }
                                    else if (h2[0] == q.ahw(340672038))
                                    {
                                        index = 8;
                                    }
                                    else if (h2[0] == q.ahw(340672010))
                                    {
                                        index = 9;
                                    }
                                    else if (h2[0] == q.ahw(340672125))
                                    {
                                        index = 10;
                                    }
                                    else if (h2[0] == q.ahw(340672096))
                                    {
                                        index = 11;
                                    }

                                    for (int l5 = 1; l5 < 10; l5++)
                                    {
                                        // The transit sign of each planet is counted from the
                                        // natal sign of the target house's ruler.
                                        lTr = Astronomy.Mod((byte)(planetRasis_RasiOnly[l5] + 1), (byte)(natalRasi[yogaPlnOwnerRasi[index + 1]] + 1), 12, true);
                                        plusval = 0;
                                        plusval += researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._TransitVariablesForResearch.TrPlnOverHL[sex][l5][index + 1][lTr] * researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._TransitVariablesForResearch.TrPlnOverHL[sex][l5][index + 1][0];
                                        total += plusval;
                                        DataRow dr = dt.NewRow();
                                        dr[q.ahw(340683023)] = dasanaNo++;
                                        dr[q.ahw(340659027)] = rowLabel;
                                        dr[q.ahw(340659022)] = B5[cellNo];
                                        dr[q.ahw(340669626)] = B2[l5] + q.ahw(340672075) + (index + 1);
                                        dr[q.ahw(340678103)] = Convert.ToSingle(string.Format(q.ahw(340681351), lTr));
                                        dr[q.ahw(340669758)] = Convert.ToSingle(string.Format(q.ahw(340681351), plusval));
                                        dt.Rows.Add(dr);
                                    }
                                }
                                else if (Convert.ToBoolean(Convert.ToByte(flags[0])) && h2[0].EndsWith(q.ahw(340668762)))
                                {
                                    index = 0;
                                    if (h2[0] == q.ahw(340672068))
                                    {
                                        index = 0;
                                    }
                                    else if (h2[0] == q.ahw(340672430))
                                    {
                                        index = 1;
                                    }
                                    else if (h2[0] == q.ahw(340672400))
                                    {
                                        index = 2;
                                    }
                                    else if (h2[0] == q.ahw(340672506))
                                    {
                                        index = 3;
                                    }
                                    else if (h2[0] == q.ahw(340672492))
                                    {
                                        index = 4;
                                    }
                                    else if (h2[0] == q.ahw(340672470))
                                    {
                                        index = 5;
                                    }
                                    else if (h2[0] == q.ahw(340672312))
                                    {
                                        index = 6;
                                    }
                                    else if (h2[0] == q.ahw(340672290))
                                    {
                                        index = 7;
                                    }
                                    else if (h2[0] == q.ahw(340672276))
                                    {
                                        index = 8;
                                    }
                                    else if (h2[0] == q.ahw(340672382))
                                    {
                                        index = 9;
                                    }
                                    else if (h2[0] == q.ahw(340672359))
                                    {
                                        index = 10;
                                    }
                                    else if (h2[0] == q.ahw(340672328))
                                    {
                                        index = 11;
                                    }

                                    for (int l6 = 1; l6 <= 12; l6++)
                                    {
                                        // The transit sign of each house's transit ruler is
                                        // counted from the natal sign of the target house's ruler.
                                        lTr = Astronomy.Mod((byte)(planetRasis_RasiOnly[planetRasis_RasiOnly_Lord[l6]] + 1), (byte)(natalRasi[yogaPlnOwnerRasi[index + 1]] + 1), 12, true);
                                        plusval = 0;
                                        plusval += researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._TransitVariablesForResearch.TrHLOverHL[sex][l6][index + 1][lTr] * researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._TransitVariablesForResearch.TrHLOverHL[sex][l6][index + 1][0];
                                        total += plusval;
                                        DataRow dr = dt.NewRow();
                                        dr[q.ahw(340683023)] = dasanaNo++;
                                        dr[q.ahw(340659027)] = rowLabel;
                                        dr[q.ahw(340659022)] = B5[cellNo];
                                        dr[q.ahw(340669626)] = q.ahw(340668762) + l6 + q.ahw(340672075) + (index + 1);
                                        dr[q.ahw(340678103)] = Convert.ToSingle(string.Format(q.ahw(340681351), lTr));
                                        dr[q.ahw(340669758)] = Convert.ToSingle(string.Format(q.ahw(340681351), plusval));
                                        dt.Rows.Add(dr);
                                    }
                                }
                            }
                            // Each transiting planet 1 to 9 is scored at its 1-based transit sign.
                            if (h2[0] == q.ahw(340668750))
                            {
                                string[] flags = h2[1].Split(',');
                                if (Convert.ToBoolean(Convert.ToByte(flags[0])))
                                {
                                    for (index = 1; index < 10; index++)
                                    {
                                        lTr = planetRasis_RasiOnly[index] + 1;
                                        plusval = 0;
                                        plusval += researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._TransitVariablesForResearch.TrPlnOverSgn[sex][index][lTr] * researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._TransitVariablesForResearch.TrPlnOverSgn[sex][index][0];
                                        total += plusval;
                                        DataRow dr = dt.NewRow();
                                        dr[q.ahw(340683023)] = dasanaNo++;
                                        dr[q.ahw(340659027)] = rowLabel;
                                        dr[q.ahw(340659022)] = B5[cellNo];
                                        dr[q.ahw(340669626)] = B2[index] + q.ahw(340670641);
                                        dr[q.ahw(340678103)] = Convert.ToSingle(string.Format(q.ahw(340681351), lTr));
                                        dr[q.ahw(340669758)] = Convert.ToSingle(string.Format(q.ahw(340681351), plusval));
                                        dt.Rows.Add(dr);
                                    }
                                }
                            }
                            // Each transiting planet 1 to 9 is scored at the ruler of its transit
                            // sign.
                            if (h2[0] == q.ahw(340669112))
                            {
                                string[] flags = h2[1].Split(',');
                                if (Convert.ToBoolean(Convert.ToByte(flags[0])))
                                {
                                    for (index = 1; index < 10; index++)
                                    {
                                        lTr = Astronomy.RLord((byte)(planetRasis_RasiOnly[index] + 1));
                                        plusval = 0;
                                        plusval += researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._TransitVariablesForResearch.TrPlnOverSgnLrd[sex][index][lTr] * researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._TransitVariablesForResearch.TrPlnOverSgnLrd[sex][index][0];
                                        total += plusval;
                                        DataRow dr = dt.NewRow();
                                        dr[q.ahw(340683023)] = dasanaNo++;
                                        dr[q.ahw(340659027)] = rowLabel;
                                        dr[q.ahw(340659022)] = B5[cellNo];
                                        dr[q.ahw(340669626)] = B2[index] + q.ahw(340670626);
                                        dr[q.ahw(340678103)] = Convert.ToSingle(string.Format(q.ahw(340681351), lTr));
                                        dr[q.ahw(340669758)] = Convert.ToSingle(string.Format(q.ahw(340681351), plusval));
                                        dt.Rows.Add(dr);
                                    }
                                }
                            }
                            // Each transiting planet 1 to 9 is scored at its 1-based transit
                            // nakshatra.
                            if (h2[0] == q.ahw(340669103))
                            {
                                string[] flags = h2[1].Split(',');
                                if (Convert.ToBoolean(Convert.ToByte(flags[0])))
                                {
                                    for (index = 1; index < 10; index++)
                                    {
                                        lTr = planetRasis_NakshatraOnly[index] + 1;
                                        plusval = 0;
                                        plusval += researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._TransitVariablesForResearch.TrPlnOverNx[sex][index][lTr] * researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._TransitVariablesForResearch.TrPlnOverNx[sex][index][0];
                                        total += plusval;
                                        DataRow dr = dt.NewRow();
                                        dr[q.ahw(340683023)] = dasanaNo++;
                                        dr[q.ahw(340659027)] = rowLabel;
                                        dr[q.ahw(340659022)] = B5[cellNo];
                                        dr[q.ahw(340669626)] = B2[index] + q.ahw(340670608);
                                        dr[q.ahw(340678103)] = Convert.ToSingle(string.Format(q.ahw(340681351), lTr));
                                        dr[q.ahw(340669758)] = Convert.ToSingle(string.Format(q.ahw(340681351), plusval));
                                        dt.Rows.Add(dr);
                                    }
                                }
                            }
                            // Each transiting planet 1 to 9 is scored at its transit nakshatra
                            // ruler, taken from slots 1 to 9 of planetRasis_NakshatraOnly_Lord.
                            if (h2[0] == q.ahw(340670593))
                            {
                                string[] flags = h2[1].Split(',');
                                if (Convert.ToBoolean(Convert.ToByte(flags[0])))
                                {
                                    for (index = 1; index < 10; index++)
                                    {
                                        lTr = planetRasis_NakshatraOnly_Lord[index];
                                        plusval = 0;
                                        plusval += researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._TransitVariablesForResearch.TrPlnOverNxLrd[sex][index][lTr] * researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._TransitVariablesForResearch.TrPlnOverNxLrd[sex][index][0];
                                        total += plusval;
                                        DataRow dr = dt.NewRow();
                                        dr[q.ahw(340683023)] = dasanaNo++;
                                        dr[q.ahw(340659027)] = rowLabel;
                                        dr[q.ahw(340659022)] = B5[cellNo];
                                        dr[q.ahw(340669626)] = B2[index] + q.ahw(340670704);
                                        dr[q.ahw(340678103)] = Convert.ToSingle(string.Format(q.ahw(340681351), lTr));
                                        dr[q.ahw(340669758)] = Convert.ToSingle(string.Format(q.ahw(340681351), plusval));
                                        dt.Rows.Add(dr);
                                    }
                                }
                            }
                            // Each house 1 to 12 is scored through the 1-based transit sign of its
                            // transit ruler.
                            if (h2[0] == q.ahw(340670693))
                            {
                                string[] flags = h2[1].Split(',');
                                if (Convert.ToBoolean(Convert.ToByte(flags[0])))
                                {
                                    for (index = 1; index <= 12; index++)
                                    {
                                        lTr = planetRasis_RasiOnly[planetRasis_RasiOnly_Lord[index]] + 1;
                                        plusval = 0;
                                        plusval += researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._TransitVariablesForResearch.TrHLOverSgn[sex][index][lTr] * researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._TransitVariablesForResearch.TrHLOverSgn[sex][index][0];
                                        total += plusval;
                                        DataRow dr = dt.NewRow();
                                        dr[q.ahw(340683023)] = dasanaNo++;
                                        dr[q.ahw(340659027)] = rowLabel;
                                        dr[q.ahw(340659022)] = B5[cellNo];
                                        dr[q.ahw(340669626)] = q.ahw(340668762) + index + q.ahw(340670641);
                                        dr[q.ahw(340678103)] = Convert.ToSingle(string.Format(q.ahw(340681351), lTr));
                                        dr[q.ahw(340669758)] = Convert.ToSingle(string.Format(q.ahw(340681351), plusval));
                                        dt.Rows.Add(dr);
                                    }
                                }
                            }
                            // Each house 1 to 12 is scored at the ruler of its transit ruler's
                            // sign.
                            if (h2[0] == q.ahw(340670677))
                            {
                                string[] flags = h2[1].Split(',');
                                if (Convert.ToBoolean(Convert.ToByte(flags[0])))
                                {
                                    for (index = 1; index <= 12; index++)
                                    {
                                        lTr = Astronomy.RLord(Convert.ToByte(planetRasis_RasiOnly[planetRasis_RasiOnly_Lord[index]] + 1));
                                        plusval = 0;
                                        plusval += researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._TransitVariablesForResearch.TrHLOverSgnLrd[sex][index][lTr] * researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._TransitVariablesForResearch.TrHLOverSgnLrd[sex][index][0];
                                        total += plusval;
                                        DataRow dr = dt.NewRow();
                                        dr[q.ahw(340683023)] = dasanaNo++;
                                        dr[q.ahw(340659027)] = rowLabel;
                                        dr[q.ahw(340659022)] = B5[cellNo];
                                        dr[q.ahw(340669626)] = q.ahw(340668762) + index + q.ahw(340670626);
                                        dr[q.ahw(340678103)] = Convert.ToSingle(string.Format(q.ahw(340681351), lTr));
                                        dr[q.ahw(340669758)] = Convert.ToSingle(string.Format(q.ahw(340681351), plusval));
                                        dt.Rows.Add(dr);
                                    }
                                }
                            }
                            // Each house 1 to 12 is scored at its transit ruler's 1-based
                            // nakshatra.
                            if (h2[0] == q.ahw(340670522))
                            {
                                string[] flags = h2[1].Split(',');
                                if (Convert.ToBoolean(Convert.ToByte(flags[0])))
                                {
                                    for (index = 1; index <= 12; index++)
                                    {
                                        lTr = planetRasis_NakshatraOnly[planetRasis_RasiOnly_Lord[index]] + 1;
                                        plusval = 0;
                                        plusval += researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._TransitVariablesForResearch.TrHLOverNx[sex][index][lTr] * researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._TransitVariablesForResearch.TrHLOverNx[sex][index][0];
                                        total += plusval;
                                        DataRow dr = dt.NewRow();
                                        dr[q.ahw(340683023)] = dasanaNo++;
                                        dr[q.ahw(340659027)] = rowLabel;
                                        dr[q.ahw(340659022)] = B5[cellNo];
                                        dr[q.ahw(340669626)] = q.ahw(340668762) + index + q.ahw(340670608);
                                        dr[q.ahw(340678103)] = Convert.ToSingle(string.Format(q.ahw(340681351), lTr));
                                        dr[q.ahw(340669758)] = Convert.ToSingle(string.Format(q.ahw(340681351), plusval));
                                        dt.Rows.Add(dr);
                                    }
                                }
                            }
                            // Each house 1 to 12 is scored at its transit ruler's nakshatra ruler.
                            // A ruler in slot 0 or in slots 10 to 12 reads 0 there.
                            if (h2[0] == q.ahw(340670506))
                            {
                                string[] flags = h2[1].Split(',');
                                if (Convert.ToBoolean(Convert.ToByte(flags[0])))
                                {
                                    for (index = 1; index <= 12; index++)
                                    {
                                        lTr = planetRasis_NakshatraOnly_Lord[planetRasis_RasiOnly_Lord[index]];
                                        plusval = 0;
                                        plusval += researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._TransitVariablesForResearch.TrHLOverNxLrd[sex][index][lTr] * researchRef._ResearchTypeVariables[searchNo][planetNo][sign][cellNo][sexNo]._TransitVariablesForResearch.TrHLOverNxLrd[sex][index][0];
                                        total += plusval;
                                        DataRow dr = dt.NewRow();
                                        dr[q.ahw(340683023)] = dasanaNo++;
                                        dr[q.ahw(340659027)] = rowLabel;
                                        dr[q.ahw(340659022)] = B5[cellNo];
                                        dr[q.ahw(340669626)] = q.ahw(340668762) + index + q.ahw(340670704);
                                        dr[q.ahw(340678103)] = Convert.ToSingle(string.Format(q.ahw(340681351), lTr));
                                        dr[q.ahw(340669758)] = Convert.ToSingle(string.Format(q.ahw(340681351), plusval));
                                        dt.Rows.Add(dr);
                                    }
                                }
                            }
                        }
                    }
                    // Summary row for each rule, even a rule with no scored rows: empty formula
                    // text, position 0 and the rule's yoga sum.
                    DataRow drR = dt.NewRow();
                    drR[q.ahw(340683023)] = dasanaNo++;
                    drR[q.ahw(340659027)] = rowLabel;
                    drR[q.ahw(340659022)] = B5[cellNo];
                    drR[q.ahw(340669626)] = string.Empty;
                    drR[q.ahw(340678103)] = 0;
                    drR[q.ahw(340669758)] = Convert.ToSingle(string.Format(q.ahw(340681351), sumPlusVal));
                    dt.Rows.Add(drR);
                }
                // Thresholds come from the first rule row only. With no rule rows, reading Rows[0]
                // throws, and the catch leaves probability and grandAverageTotal at 0.
                probability = 0;
                if (resultDt.Rows[0][q.ahw(340670495)].ToString().Length > 0)
                {
                    // Each of the two columns holds two '#' parts. Part 0 gives the probability
                    // values and part 1 the thresholds, each converted through the named helpers.
                    string sourceString = resultDt.Rows[0][q.ahw(340670495)].ToString();
                    string resultString = resultDt.Rows[0][q.ahw(340670472)].ToString();
                    string[] sourcesPoint = sourceString.Split('#');
                    var booleanPoint = sourcesPoint[0].Split(',').Select(word => TruncateV1(word)).ToArray();
                    var floatPoint = sourcesPoint[1].Split(',').Select(word => ACosV1(word)).ToArray();

                    var sourcesResults = resultString.Split('#');
                    var booleanResults = sourcesResults[0].Split(',').Select(word => ATan2V1(word)).ToArray();
                    var floatResults = sourcesResults[1].Split(',').Select(word => RadToDegV1(word)).ToArray();

                    // A non-negative total takes the probability of the first threshold not below
                    // it, scanned in stored order. With thresholds 10, 20, 30 and a total of 15,
                    // entry 1 is picked. A total above every threshold leaves probability at 0.
                    if (total >= 0)
                    {
                        for (int i2 = 0; i2 < floatPoint.Length; i2++)
                        {
                            if (total <= floatPoint[i2])
                            {
                                probability = booleanPoint[i2];
                                break;
                            }
                        }

                    }
                    else
                    {
                        // A negative total is matched the same way, by its absolute value, against
                        // the lists of the second column.
                        for (int i2 = 0; i2 < floatResults.Length; i2++)
                        {
                            if (Math.Abs(total) <= floatResults[i2])
                            {
                                probability = booleanResults[i2];
                                break;
                            }
                        }
                    }

                }
                // grandAverageTotal is written only after every rule has been scored. Any exception inside the
                // try leaves it at 0.
                grandAverageTotal = total;
            }
            catch (Exception)
            {
            }
            // An exception thrown anywhere in the try is swallowed. The table then holds whatever
            // rows were added before the failure, and grandAverageTotal and probability keep their earlier values.
            return dt;
        }
    }
}
