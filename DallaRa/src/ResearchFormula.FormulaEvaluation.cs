/*
 * Scores two date-and-time moments against weight rules stored in SQLite and returns one DataTable
 * row for each weight that applies, plus the summed points and a band number. Every row of the
 * "<tableName>_ai" table is an expression row. For each one, the base-table rows with the same Srl
 * store markers and weights in a FormulaTable slot chosen by row, rule code, rule number, result
 * and method. Charts are then built for both moments with the row's chart id, and its Remark
 * entries are scored against those slots through a closure that keeps the running sums. Last,
 * thresholds read from the first expression row turn the sum into percentageType.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Linq;

namespace DallaRa
{
    public partial class ResearchFormula
    {
        /// <summary>
        /// Returns the scored rows. totalPoint receives the sum of every row's points and
        /// percentageType the band picked from that sum. Each moment is given as a date string and
        /// a time string, which are passed to GetPlanetDegrees together with the expression row's
        /// chart id. tableName names the base table, and the expression table is the same name with
        /// "_ai" appended.
        /// </summary>
        internal DataTable Formula(string firstDate, string firstTime, string secondDate, string secondTime, double extraValue,
            string tableName, string extraText, out float totalPoint, out int percentageType)
        {
            // Both outputs get a value before the try block, so a run that ends in the catch still
            // reports 0 for each.
            totalPoint = 0;
            percentageType = 0;
            var dt1 = new DataTable();
            // Points receives the cell index that was read (dp or r), not a weight. TotalPoint
            // receives only that row's own product of weight and factor, because addRow clears
            // point after each row.
            dt1.Columns.AddRange(new[]
            {
                new DataColumn("SLNo", typeof(int)),
                new DataColumn("Rule", typeof(string)),
                new DataColumn("Result", typeof(string)),
                new DataColumn("YogLbl", typeof(string)),
                new DataColumn("Points", typeof(float)),
                new DataColumn("TotalPoint", typeof(float))
            });
            // Any exception inside ends the run without rethrowing. The rows added so far are
            // still returned, and both outputs stay 0, because totalPoint is set only at the end
            // and percentageType is only ever set right before that.
            try
            {
                // Rule codes. The index of the first code that a Rule starts with becomes p. p
                // picks the planet slot read from the charts (ban[p], ng[p]) and the second
                // FormulaTable index. With lS 0, inll[p] is also written back into bps, so the row
                // label starts with the same code as the Rule.
                var inll = new string[10]; inll[0] = "l"; inll[1] = "j"; inll[2] = "z"; inll[3] = "sN"; inll[4] = "D"; inll[5] = "ME"; inll[6] = "L"; inll[7] = "MN"; inll[8] = "i";
                inll[9] = "dk";
                var yogLbl = string.Empty;
                string query;
                // Thirteen-slot arrays, one entry per slot 0..12 of the degree arrays. Every one
                // of them is given a new array once the charts of an expression row are computed,
                // so the values created here are only placeholders until then.
                var dPlanetsDegree = new double[13];
                var sPlanetsDegree = new double[13];
                var ban = new byte[13];
                var lQL = new byte[13];
                var mnm = new byte[13];
                var lnm = new byte[13];
                var ng = new byte[13];
                var mng = new byte[13];
                var f = new byte[13];
                var m = new byte[13];
                // mv is passed by ref to both ShowChart calls of every expression row, so whatever
                // ShowChart leaves in it carries from one call into the next.
                var mv = new VarshPhal();
                var ch = new LeoChart();

                // Method prefixes. The match index is knt, the last FormulaTable index used when
                // definitions are stored. tSex takes that place when scoring, so prefix 2 lines up
                // with tSex 2, and prefixes 0 and 1 line up with the active set's Sex.
                var ra = new[] { "z", "n", "sA" };

                // Labels by planet slot, shown as g[h] for h 0..9 in the planet labels. Planet
                // definitions look up splitn[3] across all 13 entries. The Maitri lookup starts at
                // index 1 and stores the index minus one as gar.
                var g = new string[13];
                g[0] = "bdkE";
                g[1] = "j";
                g[2] = "z";
                g[3] = "sN";
                g[4] = "D";
                g[5] = "ME";
                g[6] = "L";
                g[7] = "MN";
                g[8] = "i";
                g[9] = "dk";
                g[10] = "bdkx";
                g[11] = "bdkm";
                g[12] = "bdkbehgC";

                // The 27 labels used by the nak_ rows; nak27 moves each one up one place.
                var nk = new string[27];
                nk[0] = "TvtCvt";
                nk[1] = "jgCNEMG";
                nk[2] = "dCIMR";
                nk[3] = "efcrNRh";
                nk[4] = "afwefgC";
                nk[5] = "krskb";
                nk[6] = "CThNCgC";
                nk[7] = "eMIrrb";
                nk[8] = "bbhMr";
                nk[9] = "eMfLNE";
                nk[10] = "cACWbhnR";
                nk[11] = "bLYcW";
                nk[12] = "IvCTvM";
                nk[13] = "IeN";
                nk[14] = "IRr";
                nk[15] = "IsMbhT";
                nk[16] = "IsMbhnR";
                nk[17] = "aebMrCBkf";
                nk[18] = "aMkbOIrN";
                nk[19] = "aMksbIE";
                nk[20] = "aMkLdE";
                nk[21] = "aMkLdOIrN";
                nk[22] = "aMbM";
                nk[23] = "MN";
                nk[24] = "dgsTzf";
                nk[25] = "dgsbzf";
                nk[26] = "dgsWbhnR";

                // Slot 0 takes the same leading entry as houses[0] and ld36[0], so a number 1..27
                // reads its own label directly.
                var nak27 = new string[28];
                nak27[0] = "jgEKTNzM";
                // The lambda writes each nk item one place higher, which fills nak27[1..27].
                ArrayHelpers.ForEachWithIndex(nk, (item, index) => nak27[index + 1] = item);

                // Twelve labels at 1..12 behind a leading entry. Bhakoot definitions search from
                // index 1, so label k gives row k. The lS 3 and lS 4 labels index this array with
                // a computed number.
                var ld12 = new string[13];
                ld12[0] = "JRvEKT";
                ld12[1] = "ecM";
                ld12[2] = "esM";
                ld12[3] = "eNM";
                ld12[4] = "ehtM";
                ld12[5] = "ehbM";
                ld12[6] = "ceEbRhb";
                ld12[7] = "ceECbM";
                ld12[8] = "ceCbb";
                ld12[9] = "ceEbRb";
                ld12[10] = "ceENbht";
                ld12[11] = "ceENbhb";
                ld12[12] = "dgbdk";

                // The same twelve labels as ld12 with a different slot 0. Signplanet definitions
                // map splitn[2] to signIdx here, and signplanet rows use it to label column l.
                var ld36 = new string[13];
                ld36[0] = "jgEKTNzM";
                ld36[1] = "ecM";
                ld36[2] = "esM";
                ld36[3] = "eNM";
                ld36[4] = "ehtM";
                ld36[5] = "ehbM";
                ld36[6] = "ceEbRhb";
                ld36[7] = "ceECbM";
                ld36[8] = "ceCbb";
                ld36[9] = "ceEbRb";
                ld36[10] = "ceENbht";
                ld36[11] = "ceENbhb";
                ld36[12] = "dgbdk";

                // House labels "H1".."H12" at indexes 1..12. Planet_H definitions turn splitn[2]
                // such as "H5" into signIdx 5, and a label that is not found falls back to 0
                // through Math.Max.
                var houses = new[] { "jgEKTNzM", "H1", "H2", "H3", "H4", "H5", "H6", "H7", "H8", "H9", "H10", "H11", "H12" };

                // Result names. A definition row's Result sets tType to the matching index, and
                // every output row shows bp[tType] as its Result.
                var bp = new string[6]; bp[0] = "scbxg"; bp[1] = "de"; bp[2] = "ecb"; bp[3] = "j"; bp[4] = "kd"; bp[5] = "ecbN";

                // Row names for each keyword. The index of the matching name plus one is the row
                // number stored, and the list length equals the count of weights read for that
                // row. Maitri and bhakoot use g and ld12 instead.
                var varna = new[] { "Brahmin", "Kshatriya", "Vaishya", "Shudra" };
                var vashya = new[] { "Brahmin", "Kshatriya", "Vaishya", "Shudra", "Mlechchha" };
                var bhCalc = new[] { "Sampat", "Vipat", "Kshem", "Pratyari", "Sadhak", "Vadhak", "Mitra", "Tara8", "Tara9" };
                var yonis = new[] { "Horse", "Elephant", "Sheep", "Snake", "Dog", "Cat", "Rat", "Cow", "Buffalo", "Tiger", "Deer", "Monkey", "Lion", "Mongoose" };
                var ganas = new[] { "Dev", "Manushya", "Rakshasa" };
                var nadies = new[] { "Adya", "Madhya", "Antya" };

                // Keys for the four planet blocks, 11 each. Key 0 is the single-cell form:
                // definitions store it at row 0, column 0, and scoring visits only that cell. Key
                // k above 0 stores at row k - 1, and scoring treats that row as planet slot k - 1.
                // A key missing from the list gives -1: definitions keep the earlier gar, and
                // scoring visits nothing.
                var houseKeys = new[] { "planet_H", "planet_HE", "planet_HEE", "planet_HEEE", "planet_HEEN", "planet_HEEH", "planet_HEEHE", "planet_HEEET", "planet_HEEEN", "planet_HEEEK", "planet_HEEES" };
                var signKeys = new[] { "signplanet_WH", "signplanet_WHE", "signplanet_WHEE", "signplanet_WHEEE", "signplanet_WHEEH", "signplanet_WHEEHE", "signplanet_WHEEHEE", "signplanet_WHEEET", "signplanet_WHEEEN", "signplanet_WHEEEK", "signplanet_WHEEES" };
                var nakKeys = new[] { "nak_N", "nak_NK", "nak_e", "nak_s", "nak_N;", "nak_h", "nak_z", "nak_k", "nak_p", "nak_o", "nak_L" };
                var nak36Keys = new[] { "planet36_Nph", "planet36_NK", "planet36_e", "planet36_s", "planet36_N;", "planet36_h", "planet36_z", "planet36_k", "planet36_p", "planet36_o", "planet36_L" };

                string[] splitNo;
                var point = 0f;
                var bps = string.Empty;
                var nd = new Astronomy();
                var sumPoint = 0f;
                // Shared by every scoring block. Each block sets the ones it reads before it reads
                // them.
                byte r = 0;
                byte dp = 0;
                // tType and tstm are set by definition rows and reused when scoring, so an
                // expression row is scored with the values from its last definition row whose
                // Result matched.
                byte tType = 0;
                byte tstm = 0;
                byte tSex = 2;
                var rc = 1;
                var chartId = 0;
                // lSex picks the side of each Match_ array that holds row markers, and clasNum
                // picks the side that holds weights. Every assignment keeps them opposite: 0 with
                // 1, or 1 with 0.
                byte lSex = 0;
                byte clasNum = 1;
                // Selects the third FormulaTable index when scoring. A definition row's weights
                // are found only when mpq equals that row's rule number c.
                byte mpq = 0;
                // A definition whose second YogLbl part equals pstr[0] is stored with lSex 0, and
                // anything else with lSex 1. pstr[lSex] also goes into every row label.
                var pstr = new[] { "oC", "g" };

                // Doubling each closing bracket keeps the whole name inside the bracketed
                // identifier. A null name becomes empty, which gives the table "[_ai]".
                var safeTable = (tableName ?? string.Empty).Replace("]", "]]");
                // Every expression row is loaded at once. The columns read from it are bg, Srl,
                // Category, lS, Remark, AS and r.
                query = "SELECT * FROM [" + safeTable + "_ai]";
                var dtExpr = new DataTable();
                var da = new SQLiteDataAdapter(query, ConnStr);
                da.Fill(dtExpr);

                // rw follows the expression row index and is the first FormulaTable index, so the
                // definitions and the scoring of one row share their slots. knt keeps its value
                // across rows whenever a Method matches no prefix.
                var rw = 1;
                var p = 1;
                var c = 1;
                var knt = 2;
                var gar = 0;
                // Sized by the number of expression rows. The byte cast wraps above 255, so 256
                // rows give a size of 0.
                var formulaTable = new FormulaTable((byte)dtExpr.Rows.Count);

                // Slot 0 of the target gets the first Weight entry, and slots 1..count get the
                // first count Value entries. For example, Value "2,0,1,3", Weight "1.5" and count
                // 4 give [1.5, 2, 0, 1, 3]. A Value with fewer than count entries throws, and
                // Convert.ToSingle parses with the current culture.
                Action<DataRow, float[], int> fillRow = (row, values, count) =>
                {
                    for (var l = 0; l < count; l++)
                        values[l + 1] = Convert.ToSingle(row["Value"].ToString().Split(',')[l]);
                    values[0] = Convert.ToSingle(row["Weight"].ToString().Split(',')[0]);
                };

                // Reads bps, tType, yogLbl and point at the moment of the call, so callers set
                // them first. point is added to sumPoint and then cleared, so each row carries
                // only its own product. For example, a point of 4.567 is stored as 4.57, and the
                // byte shown is stored as a whole number.
                Action<byte> addRow = shown =>
                {
                    sumPoint += point;
                    var dr = dt1.NewRow();
                    dr["SLNo"] = rc++;
                    dr["Rule"] = bps;
                    dr["Result"] = bp[tType];
                    dr["YogLbl"] = yogLbl;
                    dr["Points"] = Convert.ToSingle(string.Format("{0:0.##}", shown));
                    dr["TotalPoint"] = Convert.ToSingle(string.Format("{0:0.##}", point));
                    dt1.Rows.Add(dr);
                    point = 0;
                };

                // Each expression row takes two passes. Its definition rows first fill
                // FormulaTable slots, and then its Remark entries read those slots back against
                // the charts of both moments.
                for (var b = 0; b < dtExpr.Rows.Count; b++)
                {
                    // The chart id is cast to byte when it is passed to GetPlanetDegrees, so
                    // values above 255 wrap.
                    chartId = Convert.ToInt32(dtExpr.Rows[b]["bg"]);
                    rw = b;
                    // Convert.ToInt32 reduces Srl to a plain number in the query; a Srl that is
                    // not a number throws and ends the run.
                    query = "SELECT * FROM [" + safeTable + "] WHERE [Srl]=" + Convert.ToInt32(dtExpr.Rows[b]["Srl"]);

                    var dtResearch = new DataTable();
                    var daResearch = new SQLiteDataAdapter(query, ConnStr);
                    daResearch.Fill(dtResearch);

                    for (var j = 0; j < dtResearch.Rows.Count; j++)
                    {
                        // The YogLbl parts are the keyword, the side code, the value name and, for
                        // the planet blocks, the planet name. A label with fewer parts throws when
                        // a missing part is read.
                        var splitn = dtResearch.Rows[j]["YogLbl"].ToString().Split('-');

                        // The first bp entry equal to Result sets tType and the chart type tstm.
                        // With no match, both keep the values of an earlier row, which are 0 at
                        // first.
                        for (var z = 0; z < bp.Length; z++)
                        {
                            if (dtResearch.Rows[j]["Result"].ToString() == bp[z])
                            {
                                var chartIndex = z;
                                // Result index 5 asks GetChartType for chart type 12 instead of 5.
                                if (z == 5)
                                    chartIndex = 12;
                                tstm = GetChartType(chartIndex);
                                tType = (byte)z;
                                break;
                            }
                        }

                        // The code Method starts with picks knt (0..2). knt selects the slot
                        // that weights are filled into. If nothing matches, the previous row's knt
                        // stays.
                        for (var l = 0; l < ra.Length; l++)
                            if (dtResearch.Rows[j]["Method"].ToString().StartsWith(ra[l]))
                            {
                                knt = l;
                                break;
                            }

                        // Cleared first, so a Rule that starts with none of the codes stores at p
                        // 0 and number 0.
                        p = 0;
                        c = 0;

                        for (var l = 0; l < inll.Length; l++)
                        {
                            // A Rule starting with "l" is settled on the first pass with p 0, the
                            // same result as matching inll[0].
                            if (dtResearch.Rows[j]["Rule"].ToString().StartsWith("l"))
                            {
                                p = 0;
                                c = Convert.ToInt32(dtResearch.Rows[j]["Rule"].ToString().Split('-')[0].Replace("l", string.Empty).Trim());
                                break;
                            }
                            // The codes are one or two characters long, so the Rule is compared on
                            // the code's own length. Convert.ToInt32 throws when the text left
                            // before "-" is not a whole number.
                            if (dtResearch.Rows[j]["Rule"].ToString().StartsWith(inll[l]))
                            {
                                p = l;
                                // For example, "sN4-x" gives "sN4" before the dash. Removing "sN"
                                // leaves "4", so c is 4 and p is 3. Replace removes every copy of
                                // the code in that part, not only the leading one.
                                c = Convert.ToInt32(dtResearch.Rows[j]["Rule"].ToString().Split('-')[0].Replace(inll[l], string.Empty).Trim());
                                break;
                            }
                        }

                        // Only category "p" rows store weights. Rows of other categories still
                        // have their charts computed, but every Remark entry is skipped for them.
                        if (dtExpr.Rows[b]["Category"].ToString() == "p")
                        {
                            var signIdx = 0;
                            var planetIdx = 0;
                            // Definitions pick the slot by rule number c and Method index knt,
                            // while scoring reads by mpq and tSex. A stored weight is therefore
                            // used only when both pairs agree.
                            var matchVars = formulaTable._ResearchTypeVariables[rw][p][c][tType][knt]._MatchVariablesForResearch;
                            // The slot's arrays are created on first use, which is detected
                            // through Match_Varan alone. Every keyword below writes into its own
                            // Match_ array right after this.
                            if (matchVars.Match_Varan == null)
                                matchVars.InitializeVariable(1);

                            // The side code decides which half of the arrays gets the markers and
                            // which gets the weights for this row.
                            if (splitn[1].Trim() == pstr[0])
                            {
                                lSex = 0;
                                clasNum = 1;
                            }
                            else
                            {
                                lSex = 1;
                                clasNum = 0;
                            }

                            var keyword = splitn[0].Trim();

                            if (keyword == "varna")
                            {
                                for (var l = 0; l < varna.Length; l++)
                                    if (splitn[2].Trim() == varna[l]) { gar = l; break; }
                                // The row number is written on the diagonal cell of the marker
                                // side, so scoring can find the row by value. For example,
                                // "Vaishya" gives gar 2, a marker 3 at [3][3], and weights in
                                // [clasNum][3][0..4]. A name that is not found keeps gar from an
                                // earlier keyword, and that earlier row is written again.
                                matchVars.Match_Varan[0][lSex][gar + 1][gar + 1] = gar + 1;
                                fillRow(dtResearch.Rows[j], matchVars.Match_Varan[0][clasNum][gar + 1], 4);
                            }
                            if (keyword == "vashya")
                            {
                                for (var l = 0; l < vashya.Length; l++)
                                    if (splitn[2].Trim() == vashya[l]) { gar = l; break; }
                                // The same pattern with five rows and five weights per row.
                                matchVars.Match_Vashya[0][lSex][gar + 1][gar + 1] = gar + 1;
                                fillRow(dtResearch.Rows[j], matchVars.Match_Vashya[0][clasNum][gar + 1], 5);
                            }
                            if (keyword == "tara")
                            {
                                for (var l = 0; l < bhCalc.Length; l++)
                                    if (splitn[2].Trim() == bhCalc[l]) { gar = l; break; }
                                matchVars.Match_Tara[0][lSex][gar + 1][gar + 1] = gar + 1;
                                // Nine rows, each with nine weights, one for every tara count
                                // 1..9.
                                fillRow(dtResearch.Rows[j], matchVars.Match_Tara[0][clasNum][gar + 1], 9);
                            }
                            if (keyword == "yoni")
                            {
                                for (var l = 0; l < yonis.Length; l++)
                                    if (splitn[2].Trim() == yonis[l]) { gar = l; break; }
                                matchVars.Match_Yoni[0][lSex][gar + 1][gar + 1] = gar + 1;
                                // Fourteen rows, each with fourteen weights.
                                fillRow(dtResearch.Rows[j], matchVars.Match_Yoni[0][clasNum][gar + 1], 14);
                            }
                            if (keyword == "Maitri")
                            {
                                for (var l = 1; l < g.Length; l++)
                                    if (splitn[2].Trim() == g[l]) { gar = l - 1; break; }
                                matchVars.Match_Maitri[0][lSex][gar + 1][gar + 1] = gar + 1;
                                fillRow(dtResearch.Rows[j], matchVars.Match_Maitri[0][clasNum][gar + 1], 7);
                            }
                            if (keyword == "gana")
                            {
                                for (var l = 0; l < ganas.Length; l++)
                                    if (splitn[2].Trim() == ganas[l]) { gar = l; break; }
                                matchVars.Match_Gana[0][lSex][gar + 1][gar + 1] = gar + 1;
                                fillRow(dtResearch.Rows[j], matchVars.Match_Gana[0][clasNum][gar + 1], 3);
                            }
                            if (keyword == "bhakoot")
                            {
                                for (var l = 1; l < ld12.Length; l++)
                                    if (splitn[2].Trim() == ld12[l]) { gar = l - 1; break; }
                                matchVars.Match_Bhakut[0][lSex][gar + 1][gar + 1] = gar + 1;
                                fillRow(dtResearch.Rows[j], matchVars.Match_Bhakut[0][clasNum][gar + 1], 12);
                            }
                            if (keyword == "nadi")
                            {
                                for (var l = 0; l < nadies.Length; l++)
                                    if (splitn[2].Trim() == nadies[l]) { gar = l; break; }
                                matchVars.Match_Nadi[0][lSex][gar + 1][gar + 1] = gar + 1;
                                fillRow(dtResearch.Rows[j], matchVars.Match_Nadi[0][clasNum][gar + 1], 3);
                            }

                            // For example, keyword "planet_HEE" has index 2, so gar is 1, and
                            // splitn[2] "H5" gives signIdx 5. Key 0 stores at row 0, column 0
                            // whatever the label says.
                            if (keyword.StartsWith("planet_H"))
                            {
                                var keyIdx = Array.IndexOf(houseKeys, keyword);
                                if (keyIdx == 0)
                                {
                                    gar = 0;
                                    signIdx = 0;
                                }
                                else if (keyIdx > 0)
                                {
                                    gar = keyIdx - 1;
                                    signIdx = Math.Max(0, Array.IndexOf(houses, splitn[2].Trim()));
                                }
                                // A planet name that is not found leaves planetIdx at 0, the slot
                                // of g[0].
                                var found = Array.IndexOf(g, splitn[3].Trim());
                                if (found >= 0)
                                    planetIdx = found;
                                // Slot 0 of the marker vector keeps signIdx, and scoring compares
                                // it with column l. Slot 0 of the weight vector is the factor, and
                                // 12 weights follow it.
                                matchVars.Match_PlanetInHouse[0][lSex][gar][signIdx][planetIdx][0] = signIdx;
                                fillRow(dtResearch.Rows[j], matchVars.Match_PlanetInHouse[0][clasNum][gar][signIdx][planetIdx], 12);
                            }

                            if (keyword.StartsWith("signplanet"))
                            {
                                var keyIdx = Array.IndexOf(signKeys, keyword);
                                if (keyIdx == 0)
                                {
                                    gar = 0;
                                    signIdx = 0;
                                }
                                else if (keyIdx > 0)
                                {
                                    gar = keyIdx - 1;
                                    // Same as planet_H, but the label is looked up in ld36 and the
                                    // 12 weights follow the factor.
                                    signIdx = Math.Max(0, Array.IndexOf(ld36, splitn[2].Trim()));
                                }
                                var found = Array.IndexOf(g, splitn[3].Trim());
                                if (found >= 0)
                                    planetIdx = found;
                                matchVars.Match_PlanetInSign[0][lSex][gar][signIdx][planetIdx][0] = signIdx;
                                fillRow(dtResearch.Rows[j], matchVars.Match_PlanetInSign[0][clasNum][gar][signIdx][planetIdx], 12);
                            }

                            if (keyword.StartsWith("nak_"))
                            {
                                var keyIdx = Array.IndexOf(nakKeys, keyword);
                                if (keyIdx == 0)
                                {
                                    gar = 0;
                                    signIdx = 0;
                                }
                                else if (keyIdx > 0)
                                {
                                    gar = keyIdx - 1;
                                    // Same again with nak27, so columns run 1..27 and 27 weights
                                    // follow the factor.
                                    signIdx = Math.Max(0, Array.IndexOf(nak27, splitn[2].Trim()));
                                }
                                var found = Array.IndexOf(g, splitn[3].Trim());
                                if (found >= 0)
                                    planetIdx = found;
                                matchVars.Match_PlanetInNak[0][lSex][gar][signIdx][planetIdx][0] = signIdx;
                                fillRow(dtResearch.Rows[j], matchVars.Match_PlanetInNak[0][clasNum][gar][signIdx][planetIdx], 27);
                            }

                            if (keyword.StartsWith("planet36_"))
                            {
                                var nak36 = GetNak36CaseArr();
                                // Slot 0 gets the same leading entry as nak27[0]; the labels are
                                // read at indexes 1..36.
                                nak36[0] = "jgEKTNzM";
                                var keyIdx = Array.IndexOf(nak36Keys, keyword);
                                if (keyIdx == 0)
                                {
                                    gar = 0;
                                    signIdx = 0;
                                }
                                else if (keyIdx > 0)
                                {
                                    gar = keyIdx - 1;
                                    signIdx = Math.Max(0, Array.IndexOf(nak36, splitn[2].Trim()));
                                }
                                var found = Array.IndexOf(g, splitn[3].Trim());
                                if (found >= 0)
                                    planetIdx = found;
                                matchVars.Match_PlanetInNak36[0][lSex][gar][signIdx][planetIdx][0] = signIdx;
                                // Thirty-six weights follow the factor, one for each value of the
                                // combined count used in scoring.
                                fillRow(dtResearch.Rows[j], matchVars.Match_PlanetInNak36[0][clasNum][gar][signIdx][planetIdx], 36);
                            }
                        }
                    }

                    // The active set is refilled before each ShowChart call, and ShowChart takes
                    // no degrees as arguments, so this order has to be kept for each moment.
                    dPlanetsDegree = GetPlanetDegrees((byte)chartId, firstDate, firstTime);
                    GlobalFunction.ActiveSet.PlanetDegree = dPlanetsDegree.Select(dPlanetsDegrees => dPlanetsDegrees).ToArray();
                    GlobalFunction.ActiveSet.Rasi = dPlanetsDegree.Select(dPlanetsDegrees => DegV7(dPlanetsDegrees)).ToArray();
                    GlobalFunction.ActiveSet.Nakshatra = dPlanetsDegree.Select(dPlanetsDegrees => ModulusV7(dPlanetsDegrees)).ToArray();
                    // Later code indexes 27-entry tables with ng[h] - 1, so each value is expected
                    // in 1..27. A 0 would index -1 and throw.
                    ng = dPlanetsDegree.Select(dPlanetsDegrees => TruncateV7(dPlanetsDegrees)).ToArray();

                    ban = GlobalFunction.ActiveSet.Rasi.Select(banas => banas).ToArray();

                    // ban, f and m are out parameters, so ShowChart assigns them. The ban values
                    // are later compared with the numbers 1..12 used as bhakoot markers and
                    // signplanet columns.
                    ch.ShowChart(tstm, out ban, out f, out m, ref mv);

                    // ModulusV7 counts the signs from 0 (0..11). mnm and lnm are what varna
                    // and vashya use.
                    mnm = ban.Select(mnms => ModulusV7(mnms)).ToArray();

                    // The second moment uses the same chart id and the same chart type, and its
                    // results go into separate arrays.
                    sPlanetsDegree = GetPlanetDegrees((byte)chartId, secondDate, secondTime);
                    GlobalFunction.ActiveSet.PlanetDegree = sPlanetsDegree.Select(sPlanetsDegrees => sPlanetsDegrees).ToArray();
                    GlobalFunction.ActiveSet.Rasi = sPlanetsDegree.Select(sPlanetsDegrees => DegV7(sPlanetsDegrees)).ToArray();
                    GlobalFunction.ActiveSet.Nakshatra = sPlanetsDegree.Select(sPlanetsDegrees => ModulusV7(sPlanetsDegrees)).ToArray();
                    mng = sPlanetsDegree.Select(sPlanetsDegrees => TruncateV7(sPlanetsDegrees)).ToArray();

                    ch.ShowChart(tstm, out lQL, out f, out m, ref mv);

                    // lnm is built from the second chart the same way mnm is built from the first.
                    lnm = lQL.Select(lnms => ModulusV7(lnms)).ToArray();
                    mpq = ban[p];
                    byte[] fGrahaForGhr = new byte[13];
                    byte[] sGrahaForGh = new byte[13];

                    fGrahaForGhr[0] = 1;
                    // fGrahaForGhr[h] is planet h's house counted from ban[0]. sGrahaForGh[h] is
                    // the lord of the sign h - 1 places after ban[0]. For example, with ban[0] =
                    // 5, h = 1 gives sign Modulo(4, 12) + 1 = 5 and h = 12 gives sign 4. Slot 0 is
                    // fixed at 1.
                    for (var h = 1; h <= 12; h++)
                    {
                        fGrahaForGhr[h] = (byte)(Astronomy.MOD12(ban[h] - ban[0], 12));
                        sGrahaForGh[h] = Astronomy.RLord(Convert.ToByte(Astronomy.Modulo(ban[0] + h - 2, 12) + 1));
                    }

                    byte[] sGrahaForGhr = new byte[13];
                    byte[] fGrahaForGh = new byte[13];

                    // The same house count for the second chart, measured from lQL[0]; slot 0 is
                    // again fixed at 1.
                    sGrahaForGhr[0] = 1;
                    for (var h = 1; h <= 12; h++)
                    {
                        sGrahaForGhr[h] = (byte)(Astronomy.MOD12(lQL[h] - lQL[0], 12));
                        fGrahaForGh[h] = Astronomy.RLord(Convert.ToByte(Astronomy.Modulo(lQL[0] + h - 2, 12) + 1));
                    }

                    bps = string.Empty;
                    mpq = 0;
                    // lS decides how mpq, the number that chooses the weight slot, and the label
                    // bps are derived. Any lS other than 0..5 leaves bps empty and mpq 0.
                    // Convert.ToInt32 throws on an empty cell.
                    if (Convert.ToInt32(dtExpr.Rows[b]["lS"]) == 0)
                    {
                        mpq = ban[p];
                        // bps rebuilds the Rule prefix. For example, p 3 with sign 4 gives "sN4".
                        bps = inll[p] + mpq;
                    }
                    else if (Convert.ToInt32(dtExpr.Rows[b]["lS"]) == 1)
                    {
                        mpq = ng[p];
                        bps = "Nak " + p + " in " + mpq;
                    }
                    else if (Convert.ToInt32(dtExpr.Rows[b]["lS"]) == 2)
                    {
                        // For example, ban[p] 5 and ng[p] 10 give 10 + floor(15 / 4) = 10 + 3 =
                        // 13.
                        mpq = (byte)(ng[p] + Convert.ToInt32(Math.Floor(ban[p] * 3 / 4f)));
                        bps = "Nak36 " + p + " in " + mpq;
                    }
                    else if (Convert.ToInt32(dtExpr.Rows[b]["lS"]) == 3)
                    {
                        // Degrees below 15 within their 30-degree span give startSq 1. For
                        // example, degree 47 leaves 17, so startSq is 0, and with ban[p] 2, mpq is
                        // 4. half is then 2, and the label index is floor(2 + 0.5) = 2.
                        var half = Astronomy.Modulo(dPlanetsDegree[p], 30) < 15 ? 1 : 2;
                        var startSq = half == 2 ? 0 : 1;
                        mpq = (byte)(ban[p] * 2 - startSq);
                        half = mpq % 2 == 0 ? 2 : 1;
                        var rn5 = ld12[Convert.ToInt32(Math.Floor(mpq / 2d + 0.5))] + " in " + half;
                        bps = "For " + p + " is Lagna in " + rn5;
                    }
                    else if (Convert.ToInt32(dtExpr.Rows[b]["lS"]) == 4)
                    {
                        // The degree within its 30-degree span sets startSq. For example, 25 gives
                        // part 3 and startSq 0, and ban[p] 4 gives mpq 12, part 3 and label index
                        // Round(4.4) = 4. A degree of 5 gives mpq 10, part 1 and index Round(3.73)
                        // = 4.
                        var part = Astronomy.Modulo(dPlanetsDegree[p], 30) < 10 ? 1 : (Astronomy.Modulo(dPlanetsDegree[p], 30) > 10 && Astronomy.Modulo(dPlanetsDegree[p], 30) < 20 ? 2 : 3);
                        var startSq = part == 3 ? 0 : (part == 2 ? 1 : 2);
                        mpq = (byte)((ban[p] * 3) - startSq);
                        part = mpq % 3 == 0 ? 3 : mpq % 3;
                        var rn5 = ld12[Convert.ToInt32(Math.Round(mpq / 3d + 0.4))] + " in " + part;
                        bps = "For " + p + " is Lagna in " + rn5;
                    }
                    else if (Convert.ToInt32(dtExpr.Rows[b]["lS"]) == 5)
                    {
                        // mpq stays 0 here, so only definitions with rule number 0 can be found.
                        bps = "Moon";
                    }

                    // knt is whatever the last definition row of this or an earlier expression row
                    // set, so tSex follows the same Method prefix that chose the slot.
                    if (knt < 2)
                        tSex = GlobalFunction.ActiveSet.Sex;
                    else
                        tSex = 2;

                    // Entries are separated by '#', and each has the form "key:flags" with
                    // comma-separated flags. An empty Remark gives one empty entry, which matches
                    // no key.
                    splitNo = dtExpr.Rows[b]["Remark"].ToString().Split('#');

                    for (var n = 0; n < splitNo.Length; n++)
                    {
                        var jn = splitNo[n].Split(':');
                        if (dtExpr.Rows[b]["Category"].ToString() != "p")
                            continue;

                        // The first flag selects lSex 0, otherwise the second selects lSex 1, and
                        // with neither both keep their earlier values. Entries run in order, so a
                        // Gender entry affects only the keys after it. Any flag that is not zero
                        // counts as true.
                        if (jn[0] == "Gender")
                        {
                            if (Convert.ToBoolean(Convert.ToByte(jn[1].Split(',')[0])))
                            {
                                lSex = 0;
                                clasNum = 1;
                            }
                            else if (Convert.ToBoolean(Convert.ToByte(jn[1].Split(',')[1])))
                            {
                                lSex = 1;
                                clasNum = 0;
                            }
                            continue;
                        }

                        if (jn[0] == "varna")
                        {
                            if (Convert.ToBoolean(Convert.ToByte(jn[1].Split(',')[0])))
                            {
                                if (lSex == 0)
                                {
                                    // Maps a sign to one of four groups: (sign + 1) % 4 + 1. For
                                    // example, sign 0 gives 2 and sign 3 gives 1. r is the
                                    // category row looked up by its diagonal marker, and dp is the
                                    // column read from that row.
                                    r = (byte)((mnm[2] + 1) % 4 + 1);
                                    dp = (byte)((lnm[2] + 1) % 4 + 1);
                                }
                                else
                                {
                                    r = (byte)((lnm[2] + 1) % 4 + 1);
                                    dp = (byte)((mnm[2] + 1) % 4 + 1);
                                }
                                // If no definition row reached this slot, its arrays may still be
                                // missing (definitions test Match_Varan for null). Indexing one
                                // then throws, which ends the whole run through the catch.
                                var matchVars = formulaTable._ResearchTypeVariables[rw][p][mpq][tType][tSex]._MatchVariablesForResearch;
                                for (gar = 0; gar < 4; gar++)
                                {
                                    if (matchVars.Match_Varan[0][lSex][gar + 1][gar + 1] == r)
                                    {
                                        yogLbl = "Y" + pstr[lSex] + ":" + varna[gar];
                                        // For example, weights [1.5, 2, 0, 1, 3] with dp 4 add 3 ×
                                        // 1.5 = 4.5. addRow(4) then writes Points 4 and TotalPoint
                                        // 4.5.
                                        point += matchVars.Match_Varan[0][clasNum][gar + 1][dp] *
                                                 matchVars.Match_Varan[0][clasNum][gar + 1][0];
                                        addRow(dp);
                                    }
                                }
                            }
                        }

                        if (jn[0] == "vashya")
                        {
                            if (Convert.ToBoolean(Convert.ToByte(jn[1].Split(',')[0])))
                            {
                                // This table is indexed by sign from 0 to 11. It yields vashya
                                // rows 1..5.
                                byte[] st = { 1, 1, 2, 3, 4, 2, 2, 5, 2, 3, 2, 3 };
                                // Both signs index st, so mnm[2] and lnm[2] must be 0..11; r and
                                // dp come out in 1..5.
                                if (lSex == 0)
                                {
                                    r = st[mnm[2]];
                                    dp = st[lnm[2]];
                                }
                                else
                                {
                                    r = st[lnm[2]];
                                    dp = st[mnm[2]];
                                }
                                var matchVars = formulaTable._ResearchTypeVariables[rw][p][mpq][tType][tSex]._MatchVariablesForResearch;
                                for (gar = 0; gar < 5; gar++)
                                {
                                    if (matchVars.Match_Vashya[0][lSex][gar + 1][gar + 1] == r)
                                    {
                                        yogLbl = "V" + pstr[lSex] + ":" + vashya[gar];
                                        point += matchVars.Match_Vashya[0][clasNum][gar + 1][dp] *
                                                 matchVars.Match_Vashya[0][clasNum][gar + 1][0];
                                        addRow(dp);
                                    }
                                }
                            }
                        }

                        if (jn[0] == "tara")
                        {
                            if (Convert.ToBoolean(Convert.ToByte(jn[1].Split(',')[0])))
                            {
                                // Gives the tara count from one nakshatra to the other, 1..9, in
                                // each direction. For example, nakshatras 10 and 3 give r = Modulo(7,
                                // 9) + 1 = 8 and dp = Modulo(-7, 9) + 1 = 3, Modulo returning
                                // 0..8.
                                var jQ = (short)(ng[2] - 1);
                                var mn = (short)(mng[2] - 1);
                                if (lSex == 0)
                                {
                                    r = (byte)(Astronomy.Modulo(jQ - mn, 9) + 1);
                                    dp = (byte)(Astronomy.Modulo(mn - jQ, 9) + 1);
                                }
                                else
                                {
                                    dp = (byte)(Astronomy.Modulo(jQ - mn, 9) + 1);
                                    r = (byte)(Astronomy.Modulo(mn - jQ, 9) + 1);
                                }
                                // Each of the nine rows whose marker equals r adds its weight at
                                // column dp.
                                var matchVars = formulaTable._ResearchTypeVariables[rw][p][mpq][tType][tSex]._MatchVariablesForResearch;
                                for (gar = 0; gar < bhCalc.Length; gar++)
                                {
                                    if (matchVars.Match_Tara[0][lSex][gar + 1][gar + 1] == r)
                                    {
                                        yogLbl = "T" + pstr[lSex] + ":" + bhCalc[gar];
                                        point += matchVars.Match_Tara[0][clasNum][gar + 1][dp] *
                                                 matchVars.Match_Tara[0][clasNum][gar + 1][0];
                                        addRow(dp);
                                    }
                                }
                            }
                        }

                        if (jn[0] == "yoni")
                        {
                            if (Convert.ToBoolean(Convert.ToByte(jn[1].Split(',')[0])))
                            {
                                byte[] st = { 0, 1, 2, 3, 3, 4, 5, 2, 5, 6, 6, 7, 8, 9, 8, 9, 10, 10, 4, 11, 12, 11, 13, 0, 13, 7, 1 };
                                // The table has 27 entries and values 0..13, so with the +1, r and
                                // dp lie in 1..14 and match rows 1..14. ng[2] and mng[2] must be
                                // 1..27.
                                if (lSex == 0)
                                {
                                    r = (byte)(st[ng[2] - 1] + 1);
                                    dp = (byte)(st[mng[2] - 1] + 1);
                                }
                                else
                                {
                                    r = (byte)(st[mng[2] - 1] + 1);
                                    dp = (byte)(st[ng[2] - 1] + 1);
                                }
                                var matchVars = formulaTable._ResearchTypeVariables[rw][p][mpq][tType][tSex]._MatchVariablesForResearch;
                                for (gar = 0; gar < 14; gar++)
                                {
                                    if (matchVars.Match_Yoni[0][lSex][gar + 1][gar + 1] == r)
                                    {
                                        yogLbl = "Y" + pstr[lSex] + ":" + yonis[gar];
                                        point += matchVars.Match_Yoni[0][clasNum][gar + 1][dp] *
                                                 matchVars.Match_Yoni[0][clasNum][gar + 1][0];
                                        addRow(dp);
                                    }
                                }
                            }
                        }

                        if (jn[0] == "Maitri")
                        {
                            if (Convert.ToBoolean(Convert.ToByte(jn[1].Split(',')[0])))
                            {
                                if (lSex == 0)
                                {
                                    // The marker side uses the lord of one chart's sign and the
                                    // column uses the lord of the other chart's sign. Only rows
                                    // 1..7 are checked.
                                    r = Astronomy.RLord(ban[2]);
                                    dp = Astronomy.RLord(lQL[2]);
                                }
                                else
                                {
                                    r = Astronomy.RLord(lQL[2]);
                                    dp = Astronomy.RLord(ban[2]);
                                }
                                var matchVars = formulaTable._ResearchTypeVariables[rw][p][mpq][tType][tSex]._MatchVariablesForResearch;
                                for (gar = 0; gar < 7; gar++)
                                {
                                    if (matchVars.Match_Maitri[0][lSex][gar + 1][gar + 1] == r)
                                    {
                                        yogLbl = "M" + pstr[lSex] + ":" + g[gar + 1];
                                        point += matchVars.Match_Maitri[0][clasNum][gar + 1][dp] *
                                                 matchVars.Match_Maitri[0][clasNum][gar + 1][0];
                                        addRow(dp);
                                    }
                                }
                            }
                        }

                        if (jn[0] == "gana")
                        {
                            if (Convert.ToBoolean(Convert.ToByte(jn[1].Split(',')[0])))
                            {
                                byte[] st = { 1, 2, 3, 2, 1, 2, 1, 1, 3, 3, 2, 2, 1, 3, 1, 3, 1, 3, 3, 2, 2, 1, 3, 3, 2, 2, 1 };
                                if (lSex == 0)
                                {
                                    // Values in st are 1..3, so r and dp match the three gana rows
                                    // and columns.
                                    r = st[ng[2] - 1];
                                    dp = st[mng[2] - 1];
                                }
                                else
                                {
                                    r = st[mng[2] - 1];
                                    dp = st[ng[2] - 1];
                                }
                                var matchVars = formulaTable._ResearchTypeVariables[rw][p][mpq][tType][tSex]._MatchVariablesForResearch;
                                for (gar = 0; gar < 3; gar++)
                                {
                                    if (matchVars.Match_Gana[0][lSex][gar + 1][gar + 1] == r)
                                    {
                                        yogLbl = "G" + pstr[lSex] + ":" + ganas[gar];
                                        point += matchVars.Match_Gana[0][clasNum][gar + 1][dp] *
                                                 matchVars.Match_Gana[0][clasNum][gar + 1][0];
                                        addRow(dp);
                                    }
                                }
                            }
                        }

                        if (jn[0] == "bhakoot")
                        {
                            if (Convert.ToBoolean(Convert.ToByte(jn[1].Split(',')[0])))
                            {
                                if (lSex == 0)
                                {
                                    // Raw sign numbers are used here; rows 1..12 match only when
                                    // the sign lies in 1..12.
                                    r = ban[2];
                                    dp = lQL[2];
                                }
                                else
                                {
                                    r = lQL[2];
                                    dp = ban[2];
                                }
                                var matchVars = formulaTable._ResearchTypeVariables[rw][p][mpq][tType][tSex]._MatchVariablesForResearch;
                                for (gar = 0; gar < 12; gar++)
                                {
                                    if (matchVars.Match_Bhakut[0][lSex][gar + 1][gar + 1] == r)
                                    {
                                        yogLbl = "B" + pstr[lSex] + ":" + ld12[gar + 1];
                                        point += matchVars.Match_Bhakut[0][clasNum][gar + 1][dp] *
                                                 matchVars.Match_Bhakut[0][clasNum][gar + 1][0];
                                        addRow(dp);
                                    }
                                }
                            }
                        }

                        if (jn[0] == "nadi")
                        {
                            if (Convert.ToBoolean(Convert.ToByte(jn[1].Split(',')[0])))
                            {
                                byte[] st = { 1, 2, 3, 3, 2, 1, 1, 2, 3, 3, 2, 1, 1, 2, 3, 3, 2, 1, 1, 2, 3, 3, 2, 1, 1, 2, 3 };
                                if (lSex == 0)
                                {
                                    // Values in st are 1..3, picking one of the three nadi rows
                                    // and columns.
                                    r = st[ng[2] - 1];
                                    dp = st[mng[2] - 1];
                                }
                                else
                                {
                                    r = st[mng[2] - 1];
                                    dp = st[ng[2] - 1];
                                }
                                var matchVars = formulaTable._ResearchTypeVariables[rw][p][mpq][tType][tSex]._MatchVariablesForResearch;
                                for (gar = 0; gar < 3; gar++)
                                {
                                    if (matchVars.Match_Nadi[0][lSex][gar + 1][gar + 1] == r)
                                    {
                                        yogLbl = "n" + pstr[lSex] + ":" + nadies[gar];
                                        point += matchVars.Match_Nadi[0][clasNum][gar + 1][dp] *
                                                 matchVars.Match_Nadi[0][clasNum][gar + 1][0];
                                        addRow(dp);
                                    }
                                }
                            }
                        }

                        if (jn[0].StartsWith("planet_H"))
                        {
                            if (Convert.ToBoolean(Convert.ToByte(jn[1].Split(',')[0])))
                            {
                                // Key 0 visits only row 0, column 0. Key k visits row k - 1 with
                                // columns 1..12.
                                int rStart = 0, rEnd = 0, cStart = 0, cEnd = 0;
                                var keyIdx = Array.IndexOf(houseKeys, jn[0]);
                                if (keyIdx == 0)
                                {
                                    rEnd = 1;
                                    cEnd = 1;
                                }
                                else if (keyIdx > 0)
                                {
                                    rStart = keyIdx - 1;
                                    rEnd = keyIdx;
                                    cStart = 1;
                                    cEnd = 13;
                                }
                                // point is cleared before summing, and each addRow also clears it,
                                // so every row carries only its own product.
                                point = 0;
                                for (gar = rStart; gar < rEnd; gar++)
                                {
                                    for (var l = cStart; l < cEnd; l++)
                                    {
                                        if (keyIdx == 0)
                                        {
                                            for (var h = 0; h < 10; h++)
                                            {
                                                // Flags 1..10 turn planets 0..9 on, so the flag list
                                                // needs at least 11 entries or the read throws.
                                                if (Convert.ToBoolean(Convert.ToByte(jn[1].Split(',')[h + 1])))
                                                {
                                                    yogLbl = jn[0] + ":" + pstr[lSex] + ":" + houses[l] + " in " + g[h];
                                                    // With lSex 0 the column comes from the second
                                                    // moment, and with lSex 1 from the first, the same
                                                    // as in every block below.
                                                    r = lSex == 0 ? sGrahaForGhr[h] : fGrahaForGhr[h];
                                                    var matchVars = formulaTable._ResearchTypeVariables[rw][p][mpq][tType][tSex]._MatchVariablesForResearch;
                                                    point += matchVars.Match_PlanetInHouse[0][clasNum][gar][l][h][r] *
                                                             matchVars.Match_PlanetInHouse[0][clasNum][gar][l][h][0];
                                                    addRow(r);
                                                }
                                            }
                                        }
                                        else if (lSex == 0)
                                        {
                                            // Here gar is planet slot k - 1: its house in the
                                            // first chart must equal column l before any planet h
                                            // is scored.
                                            if (fGrahaForGhr[gar] == l)
                                            {
                                                for (var h = 0; h < 10; h++)
                                                {
                                                    if (Convert.ToBoolean(Convert.ToByte(jn[1].Split(',')[h + 1])))
                                                    {
                                                        yogLbl = jn[0] + ":" + pstr[lSex] + ":" + houses[l] + " in " + g[h];
                                                        var matchVars = formulaTable._ResearchTypeVariables[rw][p][mpq][tType][tSex]._MatchVariablesForResearch;
                                                        // A stored weight counts only when the column saved
                                                        // by its definition equals l. The weight is then
                                                        // read at the second chart's house of planet h.
                                                        if (l == matchVars.Match_PlanetInHouse[0][lSex][gar][l][h][0])
                                                        {
                                                            point += matchVars.Match_PlanetInHouse[0][clasNum][gar][l][h][sGrahaForGhr[h]] *
                                                                     matchVars.Match_PlanetInHouse[0][clasNum][gar][l][h][0];
                                                            addRow(sGrahaForGhr[h]);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else if (sGrahaForGhr[gar] == l)
                                        {
                                            // The mirror of the lSex 0 case: planet gar's house in
                                            // the second chart must equal l, and the weight is
                                            // read at the first chart's house of h.
                                            for (var h = 0; h < 10; h++)
                                            {
                                                if (Convert.ToBoolean(Convert.ToByte(jn[1].Split(',')[h + 1])))
                                                {
                                                    yogLbl = jn[0] + ":" + pstr[lSex] + ":" + houses[l] + " in " + g[h];
                                                    var matchVars = formulaTable._ResearchTypeVariables[rw][p][mpq][tType][tSex]._MatchVariablesForResearch;
                                                    if (l == matchVars.Match_PlanetInHouse[0][lSex][gar][l][h][0])
                                                    {
                                                        point += matchVars.Match_PlanetInHouse[0][clasNum][gar][l][h][fGrahaForGhr[h]] *
                                                                 matchVars.Match_PlanetInHouse[0][clasNum][gar][l][h][0];
                                                        addRow(fGrahaForGhr[h]);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        if (jn[0].StartsWith("signplanet"))
                        {
                            if (Convert.ToBoolean(Convert.ToByte(jn[1].Split(',')[0])))
                            {
                                int rStart = 0, rEnd = 0, cStart = 0, cEnd = 0;
                                var keyIdx = Array.IndexOf(signKeys, jn[0]);
                                if (keyIdx == 0)
                                {
                                    rEnd = 1;
                                    cEnd = 1;
                                }
                                else if (keyIdx > 0)
                                {
                                    rStart = keyIdx - 1;
                                    rEnd = keyIdx;
                                    cStart = 1;
                                    cEnd = 13;
                                }
                                point = 0;
                                for (gar = rStart; gar < rEnd; gar++)
                                {
                                    for (var l = cStart; l < cEnd; l++)
                                    {
                                        if (keyIdx == 0)
                                        {
                                            for (var h = 0; h < 10; h++)
                                            {
                                                if (Convert.ToBoolean(Convert.ToByte(jn[1].Split(',')[h + 1])))
                                                {
                                                    yogLbl = jn[0] + ":" + pstr[lSex] + ":" + ld36[l] + " in " + g[h];
                                                    // Signs are used directly, with no house count; lSex
                                                    // 0 reads the second moment's sign.
                                                    r = lSex == 0 ? lQL[h] : ban[h];
                                                    var matchVars = formulaTable._ResearchTypeVariables[rw][p][mpq][tType][tSex]._MatchVariablesForResearch;
                                                    point += matchVars.Match_PlanetInSign[0][clasNum][gar][l][h][r] *
                                                             matchVars.Match_PlanetInSign[0][clasNum][gar][l][h][0];
                                                    addRow(r);
                                                }
                                            }
                                        }
                                        else if (lSex == 0)
                                        {
                                            // The sign of planet gar in the first chart must equal
                                            // column l, which runs 1..12.
                                            if (ban[gar] == l)
                                            {
                                                for (var h = 0; h < 10; h++)
                                                {
                                                    if (Convert.ToBoolean(Convert.ToByte(jn[1].Split(',')[h + 1])))
                                                    {
                                                        yogLbl = jn[0] + ":" + pstr[lSex] + ":" + ld36[l] + " in " + g[h];
                                                        var matchVars = formulaTable._ResearchTypeVariables[rw][p][mpq][tType][tSex]._MatchVariablesForResearch;
                                                        if (l == matchVars.Match_PlanetInSign[0][lSex][gar][l][h][0])
                                                        {
                                                            point += matchVars.Match_PlanetInSign[0][clasNum][gar][l][h][lQL[h]] *
                                                                     matchVars.Match_PlanetInSign[0][clasNum][gar][l][h][0];
                                                            addRow(lQL[h]);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else if (lQL[gar] == l)
                                        {
                                            for (var h = 0; h < 10; h++)
                                            {
                                                if (Convert.ToBoolean(Convert.ToByte(jn[1].Split(',')[h + 1])))
                                                {
                                                    yogLbl = jn[0] + ":" + pstr[lSex] + ":" + ld36[l] + " in " + g[h];
                                                    var matchVars = formulaTable._ResearchTypeVariables[rw][p][mpq][tType][tSex]._MatchVariablesForResearch;
                                                    if (l == matchVars.Match_PlanetInSign[0][lSex][gar][l][h][0])
                                                    {
                                                        point += matchVars.Match_PlanetInSign[0][clasNum][gar][l][h][ban[h]] *
                                                                 matchVars.Match_PlanetInSign[0][clasNum][gar][l][h][0];
                                                        addRow(ban[h]);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        if (jn[0].StartsWith("nak_"))
                        {
                            if (Convert.ToBoolean(Convert.ToByte(jn[1].Split(',')[0])))
                            {
                                int rStart = 0, rEnd = 0, cStart = 0, cEnd = 0;
                                var keyIdx = Array.IndexOf(nakKeys, jn[0]);
                                if (keyIdx == 0)
                                {
                                    rEnd = 1;
                                    cEnd = 1;
                                }
                                else if (keyIdx > 0)
                                {
                                    rStart = keyIdx - 1;
                                    rEnd = keyIdx;
                                    cStart = 1;
                                    cEnd = 28;
                                }
                                point = 0;
                                for (gar = rStart; gar < rEnd; gar++)
                                {
                                    for (var l = cStart; l < cEnd; l++)
                                    {
                                        if (keyIdx == 0)
                                        {
                                            for (var h = 0; h < 10; h++)
                                            {
                                                if (Convert.ToBoolean(Convert.ToByte(jn[1].Split(',')[h + 1])))
                                                {
                                                    yogLbl = jn[0] + ":" + pstr[lSex] + ":" + nak27[l] + " in " + g[h];
                                                    // Nakshatra numbers are used directly, with the same
                                                    // choice of moment by lSex.
                                                    r = lSex == 0 ? mng[h] : ng[h];
                                                    var matchVars = formulaTable._ResearchTypeVariables[rw][p][mpq][tType][tSex]._MatchVariablesForResearch;
                                                    point += matchVars.Match_PlanetInNak[0][clasNum][gar][l][h][r] *
                                                             matchVars.Match_PlanetInNak[0][clasNum][gar][l][h][0];
                                                    addRow(r);
                                                }
                                            }
                                        }
                                        else if (lSex == 0)
                                        {
                                            // Planet gar's nakshatra in the first chart must equal
                                            // column l, which runs 1..27.
                                            if (ng[gar] == l)
                                            {
                                                for (var h = 0; h < 10; h++)
                                                {
                                                    if (Convert.ToBoolean(Convert.ToByte(jn[1].Split(',')[h + 1])))
                                                    {
                                                        yogLbl = jn[0] + ":" + pstr[lSex] + ":" + nak27[l] + " in " + g[h];
                                                        var matchVars = formulaTable._ResearchTypeVariables[rw][p][mpq][tType][tSex]._MatchVariablesForResearch;
                                                        if (l == matchVars.Match_PlanetInNak[0][lSex][gar][l][h][0])
                                                        {
                                                            point += matchVars.Match_PlanetInNak[0][clasNum][gar][l][h][mng[h]] *
                                                                     matchVars.Match_PlanetInNak[0][clasNum][gar][l][h][0];
                                                            addRow(mng[h]);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else if (mng[gar] == l)
                                        {
                                            for (var h = 0; h < 10; h++)
                                            {
                                                if (Convert.ToBoolean(Convert.ToByte(jn[1].Split(',')[h + 1])))
                                                {
                                                    yogLbl = jn[0] + ":" + pstr[lSex] + ":" + nak27[l] + " in " + g[h];
                                                    var matchVars = formulaTable._ResearchTypeVariables[rw][p][mpq][tType][tSex]._MatchVariablesForResearch;
                                                    if (l == matchVars.Match_PlanetInNak[0][lSex][gar][l][h][0])
                                                    {
                                                        point += matchVars.Match_PlanetInNak[0][clasNum][gar][l][h][ng[h]] *
                                                                 matchVars.Match_PlanetInNak[0][clasNum][gar][l][h][0];
                                                        addRow(ng[h]);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        if (jn[0].StartsWith("planet36_"))
                        {
                            if (Convert.ToBoolean(Convert.ToByte(jn[1].Split(',')[0])))
                            {
                                int rStart = 0, rEnd = 0, cStart = 0, cEnd = 0;
                                // Labels are read at indexes 1..36, and slot 0 gets the same
                                // leading entry as nak27.
                                var p1 = GetNak36CaseArr();
                                p1[0] = "jgEKTNzM";
                                var keyIdx = Array.IndexOf(nak36Keys, jn[0]);
                                if (keyIdx == 0)
                                {
                                    rEnd = 1;
                                    cEnd = 1;
                                }
                                else if (keyIdx > 0)
                                {
                                    rStart = keyIdx - 1;
                                    rEnd = keyIdx;
                                    cStart = 1;
                                    cEnd = 37;
                                }
                                point = 0;
                                for (gar = rStart; gar < rEnd; gar++)
                                {
                                    for (var l = cStart; l < cEnd; l++)
                                    {
                                        if (keyIdx == 0)
                                        {
                                            for (var h = 0; h < 10; h++)
                                            {
                                                if (Convert.ToBoolean(Convert.ToByte(jn[1].Split(',')[h + 1])))
                                                {
                                                    yogLbl = jn[0] + ":" + pstr[lSex] + ":" + p1[l] + " in " + g[h];
                                                    if (lSex == 0)
                                                    {
                                                        // The combined count is the same as for lS 2. For
                                                        // example, mng[h] 10 and lQL[h] 5 give 10 + 3 = 13.
                                                        dp = (byte)(mng[h] + Convert.ToInt32(Math.Floor(lQL[h] * 3 / 4f)));
                                                    }
                                                    else
                                                    {
                                                        dp = (byte)(ng[h] + Convert.ToInt32(Math.Floor(ban[h] * 3 / 4f)));
                                                    }
                                                    var matchVars = formulaTable._ResearchTypeVariables[rw][p][mpq][tType][tSex]._MatchVariablesForResearch;
                                                    point += matchVars.Match_PlanetInNak36[0][clasNum][gar][l][h][dp] *
                                                             matchVars.Match_PlanetInNak36[0][clasNum][gar][l][h][0];
                                                    addRow(dp);
                                                }
                                            }
                                        }
                                        else if (lSex == 0)
                                        {
                                            // Planet gar's combined count in the first chart must
                                            // equal column l, which runs 1..36.
                                            r = (byte)(ng[gar] + Convert.ToInt32(Math.Floor(ban[gar] * 3 / 4f)));
                                            if (r == l)
                                            {
                                                for (var h = 0; h < 10; h++)
                                                {
                                                    if (Convert.ToBoolean(Convert.ToByte(jn[1].Split(',')[h + 1])))
                                                    {
                                                        yogLbl = jn[0] + ":" + pstr[lSex] + ":" + p1[l] + " in " + g[h];
                                                        var matchVars = formulaTable._ResearchTypeVariables[rw][p][mpq][tType][tSex]._MatchVariablesForResearch;
                                                        if (l == matchVars.Match_PlanetInNak36[0][lSex][gar][l][h][0])
                                                        {
                                                            dp = (byte)(mng[h] + Convert.ToInt32(Math.Floor(lQL[h] * 3 / 4f)));
                                                            point += matchVars.Match_PlanetInNak36[0][clasNum][gar][l][h][dp] *
                                                                     matchVars.Match_PlanetInNak36[0][clasNum][gar][l][h][0];
                                                            addRow(dp);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // The mirror case: planet gar's combined count in the
                                            // second chart must equal l.
                                            r = (byte)(mng[gar] + Convert.ToInt32(Math.Floor(lQL[gar] * 3 / 4f)));
                                            if (r == l)
                                            {
                                                for (var h = 0; h < 10; h++)
                                                {
                                                    if (Convert.ToBoolean(Convert.ToByte(jn[1].Split(',')[h + 1])))
                                                    {
                                                        yogLbl = jn[0] + ":" + pstr[lSex] + ":" + p1[l] + " in " + g[h];
                                                        var matchVars = formulaTable._ResearchTypeVariables[rw][p][mpq][tType][tSex]._MatchVariablesForResearch;
                                                        if (l == matchVars.Match_PlanetInNak36[0][lSex][gar][l][h][0])
                                                        {
                                                            dp = (byte)(ng[h] + Convert.ToInt32(Math.Floor(ban[h] * 3 / 4f)));
                                                            point += matchVars.Match_PlanetInNak36[0][clasNum][gar][l][h][dp] *
                                                                     matchVars.Match_PlanetInNak36[0][clasNum][gar][l][h][0];
                                                            addRow(dp);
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
                }

                percentageType = 0;
                // Bands come only from the first expression row. With no expression rows this read
                // throws and the run ends with both outputs at 0.
                if (dtExpr.Rows[0]["AS"].ToString().Length > 0)
                {
                    var YG = dtExpr.Rows[0]["AS"].ToString();
                    var yGNm = dtExpr.Rows[0]["r"].ToString();

                    splitNo = YG.Split('#');
                    var sNo = splitNo[0].Split(',');
                    // The AS column holds "ids#thresholds", two comma lists paired by index.
                    // int.Parse and float.Parse throw on any entry that is not a number.
                    var igArry = sNo.Select(int.Parse).ToArray();
                    var sArry = splitNo[1].Split(',');
                    var fArry = sArry.Select(float.Parse).ToArray();

                    // The r column has the same "ids#thresholds" form and is used only when the
                    // sum is negative.
                    splitNo = yGNm.Split('#');
                    var yNo = splitNo[0].Split(',');
                    var iArry = yNo.Select(int.Parse).ToArray();
                    var yArry = splitNo[1].Split(',');
                    var eArry = yArry.Select(float.Parse).ToArray();

                    if (sumPoint >= 0)
                    {
                        // Thresholds are tried in order, and the first one at or above the sum
                        // picks the id at the same index. For example, "1,2,3#10,20,30" with a sum
                        // of 14.5 gives 2. If none is large enough, the result stays 0.
                        for (var nt = 0; nt < fArry.Length; nt++)
                        {
                            if (sumPoint <= fArry[nt])
                            {
                                percentageType = igArry[nt];
                                break;
                            }
                        }
                    }
                    else
                    {
                        // The size of a negative sum is used. For example, a sum of -7 with
                        // "4,5#5,10" gives 5.
                        for (var nt = 0; nt < eArry.Length; nt++)
                        {
                            if (Math.Abs(sumPoint) <= eArry[nt])
                            {
                                percentageType = iArry[nt];
                                break;
                            }
                        }
                    }
                }
                // Set only after every expression row and the band have been handled, so any
                // earlier exception leaves it at 0.
                totalPoint = sumPoint;
            }
            catch (Exception)
            {
            }
            // Returned whether or not an exception was caught; it holds every row added before the
            // run stopped.
            return dt1;
        }
    }
}
