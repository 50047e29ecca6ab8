/*
 * Builds a weighted research report as a DataTable. For each rule in a named rule set, the rule's
 * first row decides which of ten filter bodies, chart types, sexes and calculation options apply.
 * Each enabled combination adds detail rows whose weights come from
 * GlobalState.ChartData2.ResearchVariableSet: Yoga rules weigh natal placements, Transit rules
 * weigh noon positions for the date parsed from ChartData.BirthPlace against the natal chart, and
 * Dasha rules weigh the running period planets derived from the Moon degree. AddResearchRow feeds
 * one shared LordState that keeps a per-rule subtotal and a grand total, and each rule ends with
 * one summary row. IsResearchFlagSet reads the rule's comma-separated 0/1 flag lists, and
 * MatchOptionKey turns transit option keys into body or house indexes.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Resources;
using DallaRa;
using Horoscope;

public sealed partial class ChartDataBuilder
{
    /// <summary>
    /// Returns the report table and sets totalScore to the sum of every weight passed to
    /// AddResearchRow across all rules, including zero-weight rows that skipZeroRows keeps out of
    /// the table. primaryDegrees and secondaryDegrees are comma-separated degree lists that go to
    /// ParseDegreeValues together with ChartData2.DegreeMode. birthValue is used only by the dasha
    /// calculation. ChartData2.SignDivisionMode, ChartTypeToken and ryr, and the arrays of
    /// GlobalFunction.ActiveSet, are overwritten on the way and keep the last values written after
    /// the method returns.
    /// </summary>
    public DataTable BuildResearchTable(string primaryDegrees, string secondaryDegrees, double birthValue, string ruleSetName, DataTable sourceTable, bool skipZeroRows, out float totalScore)
    {
        // ReportInfo carries the output table and the skip switch into AddResearchRow and into the
        // helper visitors, so they all write to the same table.
        ReportInfo report = new ReportInfo();
        // When Enabled is true, AddResearchRow leaves out rows whose weight is exactly zero; their
        // weight, being zero, changes neither total.
        report.Enabled = skipZeroRows;
        report.Owner = this;
        // totalScore gets its real value from state.Scale only after the last rule has been
        // processed.
        totalScore = 0f;
        report.Table = new DataTable();
        // Detail rows from AddResearchRow and the one summary row per rule fill the same six
        // columns. SNo is one running counter for both kinds, starting at 1.
        report.Table.Columns.AddRange(new DataColumn[]
        {
            new DataColumn("SNo", typeof(int)),
            new DataColumn("Filter", typeof(string)),
            new DataColumn("Chart", typeof(string)),
            new DataColumn("Graph", typeof(string)),
            new DataColumn("Value", typeof(float)),
            new DataColumn("Total", typeof(float))
        });
        // Any exception thrown while building ends the work early and reaches the caller, so a
        // table holding only the rows added up to that point is never returned as the result.
        try
        {
            // LordState is the mutable context shared by the loops, AddResearchRow and the helper
            // visitors. Weight is the value of the row about to be written, Ratio the current
            // rule's subtotal, Scale the grand total and Total the next SNo. Title, Mode and Tone
            // describe the current filter, chart and sex index, Kind picks the dasha level, and
            // Count is the subgroup count.
            LordState state = new LordState();
            // Prefixes the Filter title when SignDivisionMode is 0 and is indexed by the filter
            // body 0 to 9, so body 1 in sign 5 gives "Sun5".
            string[] rasiLabels = { "L", "Sun", "Mon", "Mar", "Mer", "Jup", "Ven", "Sat", "Rah", "Ket" };
            // The 13-slot arrays use the body order of planetNames: slot 0 is the ascendant and
            // slots 1 to 12 are the bodies in that list. Most of them are replaced by arrays
            // produced for each filter or chart, so these first allocations only give them a
            // starting value.
            double[] degrees = new double[13];
            byte[] signs = new byte[13];
            byte[] signsFromZero = new byte[13];
            byte[] nakshatras = new byte[13];
            byte[] chartRc = new byte[13];
            byte[] chartTx = new byte[13];
            // One VarshPhal instance is passed by ref to every ShowChart call, so whatever
            // ShowChart stores in it carries over from chart to chart.
            VarshPhal varshPhal = new VarshPhal();
            DallaRa.LeoChart leoChart = new DallaRa.LeoChart();
            // planetNames gives the labels in the Graph column. Its index order is the same as
            // that used for degrees, signs, nakshatras and the first body dimension of the weight
            // tables.
            string[] planetNames = { "Asc", "Sun", "Mon", "Mar", "Mer", "Jup", "Ven", "Sat", "Rah", "Ket", "Ura", "Nep", "Plu" };
            // Slot 0 is a placeholder so that a one-based sign number indexes the array directly.
            // The hora and decanate titles use it, with 5 giving "Leo".
            string[] signNames = { "None", "Ari", "Tau", "Gem", "Can", "Leo", "Vir", "Lib", "Sco", "Sag", "Cap", "Aqu", "Pis" };
            // Names labels the dasha lord loops: index 0 is "All" and indexes 1 to 9 name the same
            // bodies as planetNames.
            state.Names = new string[] { "All", "Sun", "Mon", "Mar", "Mer", "Jup", "Ven", "Sat", "Rah", "Ket" };

            // Builds keys such as "OverNatalSun" at index 1 and "OverNatalSunHL" at the same index
            // in the HL array, so MatchOptionKey can turn a transit option key back into a body
            // index.
            string[] natalKeys = new string[10];
            string[] natalKeysHL = new string[10];
            for (int k = 0; k < 10; k++)
            {
                natalKeys[k] = "OverNatal" + planetNames[k];
                natalKeysHL[k] = natalKeys[k] + "HL";
            }
            // Builds "OverHouseLrd1" at index 0 up to "OverHouseLrd12" at index 11, so a matched
            // index plus one is the house number.
            string[] houseLordKeys = new string[12];
            string[] houseLordKeysHL = new string[12];
            for (int k = 0; k < 12; k++)
            {
                houseLordKeys[k] = "OverHouseLrd" + (k + 1);
                houseLordKeysHL[k] = houseLordKeys[k] + "HL";
            }

            // Loads the resources for language index 0. The template is split into segments, the
            // first segment is dropped and the next 24 become the chart labels that the Chart
            // column reads through MapSignCodeToIndex(state.Mode).
            ResourceManager resources = GlobalState.SetLanguageByIndex(0);
            state.Labels = GlobalState.ExpandTemplateSegments(resources.GetString("AstroChartTypeNm"), ref resources).Skip(1).Take(24).ToArray();
            state.Weight = 0f;
            // Keeps ChartData.rxn so it can be written back once all rules have run.
            byte savedChartType = GlobalState.ChartData.rxn;
            string researchPath = "Research\\LeoResearch";
            // The rule numbers come from the same research path that LoadRuleTable reads. Their
            // order in the list is the order in which the rules appear in the report.
            ArrayList ruleNumbers = GetRuleNumbers(ruleSetName, researchPath);
            state.Title = "";
            state.Kind = 0;
            Astronomy astronomy = new Astronomy();
            byte[] dashaInfo = new byte[5];
            double moonDegree = 0d;
            // Count starts at 1 but is recomputed from each rule before it is used.
            state.Count = 1;
            state.Scale = 0f;
            state.Mode = 0;
            state.Tone = 2;
            // fromSex and toSex start at 0 and 2, so if the first rule sets no Sex flag all three
            // tones are tried. They are declared outside the rule loop, so a later rule with no
            // Sex flag reuses the range left by the rule before it.
            byte fromSex = 0;
            byte toSex = 2;
            state.Tags = new string[] { "MD-", "AD-", "PD-" };
            // dashaPlanets is assigned only by a DashaPln option and is kept across options,
            // filters and rules. A LordPln or LordPlnAspects option read before any DashaPln
            // option dereferences null and throws; one read later uses the last list seen.
            string[] dashaPlanets = null;
            // SNo numbering starts at 1 and is shared by detail rows and summary rows.
            state.Total = 1;
            state.Ratio = 0f;
            // ruleCursor holds the position in ruleNumbers. The same object is handed to ChartInfo
            // and to each helper visitor, which read it as the rule index into the variable sets.
            ChartCursor ruleCursor = new ChartCursor();
            ruleCursor.Value = 0;
            while (ruleCursor.Value < ruleNumbers.Count)
            {
                // Ratio is the subtotal of the current rule only and ends up in that rule's
                // summary row, whereas Scale keeps growing across all rules.
                state.Ratio = 0f;
                // Only the first row of the loaded rule table is read, so an empty rule table
                // throws here.
                DataTable rule = LoadRuleTable(ruleSetName, Convert.ToInt32(ruleNumbers[ruleCursor.Value]), researchPath);
                DataRow ruleRow = rule.Rows[0];
                // Count is the number of subgroups. With DataBaseOption 0 it is the number of
                // comma-separated names in SubGroupName, so "A,B,C" gives 3 and an empty string
                // gives 1. Otherwise it is the size of ChartData.SubGroupNumbers. Dasha weights
                // sum over groups 0 to Count-1, and Yoga weights use Count as the index of their
                // second table.
                if (Convert.ToByte(ruleRow["DataBaseOption"]) == 0)
                {
                    if (ruleRow["SubGroupName"].ToString().Length > 0)
                    {
                        state.Count = ruleRow["SubGroupName"].ToString().Split(',').Length;
                    }
                    else
                    {
                        state.Count = 1;
                    }
                }
                else
                {
                    state.Count = GlobalState.ChartData.SubGroupNumbers.Count;
                }

                // The first Sex flag that is set decides the range. Flag 0 takes it from chart
                // data: rzp true gives 0 to 1, otherwise ryo 0, 1 or 2 gives that single value and
                // any other ryo keeps the previous range. Flags 1, 2 and 3 give the single values
                // 0, 1 and 2, and flag 4 gives 0 to 1.
                string sexOptions = ruleRow["Sex"].ToString();
                if (IsResearchFlagSet(sexOptions, 0))
                {
                    if (GlobalState.ChartData.rzp)
                    {
                        fromSex = 0;
                        toSex = 1;
                    }
                    else if (GlobalState.ChartData.ryo == 0)
                    {
                        fromSex = 0;
                        toSex = 0;
                    }
                    else if (GlobalState.ChartData.ryo == 1)
                    {
                        fromSex = 1;
                        toSex = 1;
                    }
                    else if (GlobalState.ChartData.ryo == 2)
                    {
                        fromSex = 2;
                        toSex = 2;
                    }
                }
                else if (IsResearchFlagSet(sexOptions, 1))
                {
                    fromSex = 0;
                    toSex = 0;
                }
                else if (IsResearchFlagSet(sexOptions, 2))
                {
                    fromSex = 1;
                    toSex = 1;
                }
                else if (IsResearchFlagSet(sexOptions, 3))
                {
                    fromSex = 2;
                    toSex = 2;
                }
                else if (IsResearchFlagSet(sexOptions, 4))
                {
                    fromSex = 0;
                    toSex = 1;
                }

                // researchType is compared exactly with "Yoga", "Transit" and "Dasha". Any other
                // value produces no detail rows, but the rule still gets a summary row.
                string researchType = ruleRow["ResearchType"].ToString();
                // filterCursor walks the ten bodies from the ascendant to Ket. It is also an index
                // into the variable sets, and the helper visitors read it through the same object.
                FilterCursor filterCursor = new FilterCursor();
                filterCursor.Value = 0;
                while (filterCursor.Value < 10)
                {
                    // A new ChartInfo is made for every filter position. It links the cursors,
                    // state and report together and holds the three dasha planet bytes that the
                    // helper visitors read through it.
                    ChartInfo chartInfo = new ChartInfo();
                    chartInfo.LordSource = filterCursor;
                    chartInfo.PlanetSource = ruleCursor;
                    chartInfo.Context = state;
                    chartInfo.HouseSource = report;
                    // Body k is processed only when flag k+1 of the rule's Filter list is set, so
                    // "0,1,0,0,0,0,0,0,0,0,0" enables only the ascendant. Index 0 of that list is
                    // not read here.
                    if (IsResearchFlagSet(ruleRow["Filter"].ToString(), filterCursor.Value + 1))
                    {
                        // Sets ChartData2.SignDivisionMode, which picks the filter branch further down. Flag 0
                        // copies the value from ChartData, and flags 1 to 6 set it to 0 to 5. If
                        // no flag is set, the earlier value stays.
                        string filterOption = ruleRow["FilterOption"].ToString();
                        if (IsResearchFlagSet(filterOption, 0))
                        {
                            GlobalState.ChartData2.SignDivisionMode = GlobalState.ChartData.SignDivisionMode;
                        }
                        else if (IsResearchFlagSet(filterOption, 1))
                        {
                            GlobalState.ChartData2.SignDivisionMode = 0;
                        }
                        else if (IsResearchFlagSet(filterOption, 2))
                        {
                            GlobalState.ChartData2.SignDivisionMode = 1;
                        }
                        else if (IsResearchFlagSet(filterOption, 3))
                        {
                            GlobalState.ChartData2.SignDivisionMode = 2;
                        }
                        else if (IsResearchFlagSet(filterOption, 4))
                        {
                            GlobalState.ChartData2.SignDivisionMode = 3;
                        }
                        else if (IsResearchFlagSet(filterOption, 5))
                        {
                            GlobalState.ChartData2.SignDivisionMode = 4;
                        }
                        else if (IsResearchFlagSet(filterOption, 6))
                        {
                            GlobalState.ChartData2.SignDivisionMode = 5;
                        }

                        // The same input strings are parsed again for each enabled filter, because
                        // DegreeMode can differ between rules. The global ActiveSet then receives
                        // the degrees, signs and nakshatra indexes through the per-element
                        // converters, replacing whatever it held.
                        degrees = ParseDegreeValues(GlobalState.ChartData2.DegreeMode, primaryDegrees, secondaryDegrees);
                        GlobalFunction.ActiveSet.PlanetDegree = degrees.Select<double, double>(PassDouble).ToArray();
                        GlobalFunction.ActiveSet.Rasi = degrees.Select<double, byte>(ToZodiacSign).ToArray();
                        GlobalFunction.ActiveSet.Nakshatra = degrees.Select<double, byte>(ToNakshatraIndex).ToArray();
                        // nakshatras is filled by a different converter from the one stored in
                        // ActiveSet. This local array is the one used for Status, the PlnInNak
                        // weights and the dasha nakshatra lookups.
                        nakshatras = degrees.Select<double, byte>(ToNakshatraSlot).ToArray();
                        signs = GlobalFunction.ActiveSet.Rasi.Select<byte, byte>(PassByte).ToArray();
                        // Index 2 is the Moon, whose degree feeds the dasha calculation below.
                        moonDegree = degrees[2];
                        // The date is parsed from ChartData.BirthPlace and paired with a fixed
                        // noon time. Both the Dasha and Transit branches turn these into a day
                        // count through astronomy.Days.
                        DtType date = default(DtType);
                        date.StrToDtType(GlobalState.ChartData.BirthPlace);
                        TmType time = default(TmType);
                        time.StrToTmType("12:00:00");
                        double days = 0d;
                        // A fresh three-byte array is made for each filter. It stays all zero
                        // unless the rule is a Dasha rule, and the dasha code indexes it by Kind
                        // 0, 1 and 2, matching the MD-, AD- and PD- tags.
                        chartInfo.Bytes = new byte[3];
                        if (researchType == "Dasha")
                        {
                            days = astronomy.Days(date, time);
                            // Entries 1 to 3 of the returned dasha info are copied into Bytes 0 to
                            // 2. Entries 0 and 4 are not used here.
                            new DashasResearch().GetDasaDetailsForResearch((byte)4, moonDegree, birthValue, days, out dashaInfo);
                            chartInfo.Bytes[0] = dashaInfo[1];
                            chartInfo.Bytes[1] = dashaInfo[2];
                            chartInfo.Bytes[2] = dashaInfo[3];
                        }

                        // These transit arrays are new and all zero for each filter, and only the
                        // Transit branch fills them.
                        byte[] transitSigns = new byte[13];
                        byte[] transitNaks = new byte[13];
                        byte[] transitNakLords = new byte[13];
                        byte[] transitHouseLords = new byte[13];
                        if (researchType == "Transit")
                        {
                            // The calculation flag is cleared and the planet degree variables are
                            // reset before the day count and both position sets are computed. Each
                            // set is joined into a comma string so it goes through
                            // ParseDegreeValues in the same way as the natal input strings.
                            GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
                            astronomy.InitializePlanetDegreeVariables();
                            days = astronomy.Days(date, time);
                            double[] transitDegrees = astronomy.CalcPlnDegreeSayan(days, 3);
                            string transitPrimary = string.Join<double>(",", transitDegrees);
                            transitDegrees = astronomy.CalcPlnDegreeSayan(days, 2);
                            string transitSecondary = string.Join<double>(",", transitDegrees);
                            double[] transitDeg = ParseDegreeValues(GlobalState.ChartData2.DegreeMode, transitPrimary, transitSecondary);
                            // For each body the sign index is floor(degree / 30) from 0, and the
                            // nakshatra index is floor(degree * 3 / 40), meaning 13°20' spans,
                            // from 0. The lord comes from nLord of ((nakshatra - 1) mod 9) + 1. At
                            // 100° this gives sign 3, nakshatra index 7, nakshatra 8, and so
                            // nLord(8).
                            for (int k = 0; k < 13; k++)
                            {
                                transitSigns[k] = (byte)Math.Floor(transitDeg[k] / 30d);
                                transitNaks[k] = (byte)Math.Floor(transitDeg[k] * 3d / 40d);
                                byte nak = (byte)(Math.Floor(transitDeg[k] * 3d / 40d) + 1d);
                                transitNakLords[k] = Astronomy.nLord((int)CalculationHelpers.FloorRemainderFloat(nak - 1, 9f) + 1);
                            }
                            // The ascendant and bodies 10 to 12 get lord 0, so only Sun to Ket
                            // keep a computed nakshatra lord.
                            transitNakLords[0] = 0;
                            transitNakLords[10] = 0;
                            transitNakLords[11] = 0;
                            transitNakLords[12] = 0;
                            // The transit ascendant sign is counted from 0, and house h falls in
                            // sign ((ascSign + h - 1) mod 12) + 1. With ascSign 3, house 1 is sign
                            // 4 and house 12 is sign 3. RLord turns that sign into its lord's body
                            // index, and slot 0 of transitHouseLords stays 0.
                            sbyte ascSign = Convert.ToSByte(Math.Truncate(transitDeg[0] / 30d));
                            for (int h = 1; h <= 12; h++)
                            {
                                transitHouseLords[h] = Astronomy.RLord(Convert.ToByte(CalculationHelpers.FloorRemainderFloat(ascSign + h - 1, 12f) + 1f));
                            }
                        }

                        // Chart positions 0 to 5 correspond to ChartType flags 1 to 6 and to chart
                        // indexes 0 to 4 and 12. chartPosition.Value is also the fourth index into
                        // the variable sets, and the helper visitors read it through this object.
                        ChartPosition chartPosition = new ChartPosition();
                        for (chartPosition.Value = 0; chartPosition.Value < 6; chartPosition.Value++)
                        {
                            ChartRowState rowState = new ChartRowState();
                            string chartType = ruleRow["ChartType"].ToString();
                            if (IsResearchFlagSet(chartType, 0))
                            {
                                // Uses the current chart type stored in ChartData.rxn instead of a
                                // position from the rule.
                                state.Mode = GlobalState.ChartData.rxn;
                                // With ChartType flag 0, only the first position goes on, so
                                // the current chart is used once per filter.
                                GlobalState.ChartData2.ryr = UpdateIfChanged(state.Mode, ref GlobalState.ChartData2.ChartTypeToken);
                                if (chartPosition.Value > 0)
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                if (!IsResearchFlagSet(chartType, chartPosition.Value + 1))
                                {
                                    continue;
                                }
                                // Position 5 is mapped to chart index 12 and the others keep their
                                // own number, so position 2 gives index 2. MapIndexToSignCode
                                // turns the index into state.Mode, and UpdateIfChanged writes
                                // ChartTypeToken and returns the value stored in ryr.
                                int chartIndex = chartPosition.Value == 5 ? 12 : chartPosition.Value;
                                state.Mode = MapIndexToSignCode(chartIndex);
                                GlobalState.ChartData2.ryr = UpdateIfChanged(state.Mode, ref GlobalState.ChartData2.ChartTypeToken);
                            }

                            // ShowChart fills signs, chartRc and chartTx for the chart named by
                            // ChartTypeToken. This replaces the signs taken from the parsed
                            // degrees, so everything after this point uses the chart's one-based
                            // signs. signsFromZero is each sign minus one, and the transit code
                            // adds the one back.
                            leoChart.ShowChart(GlobalState.ChartData2.ChartTypeToken, out signs, out chartRc, out chartTx, ref varshPhal);
                            signsFromZero = signs.Select<byte, byte>(DecrementByte).ToArray();
                            byte[] housesFromAsc = new byte[13];
                            byte[] natalHouseLords = new byte[13];
                            // The ascendant is house 1 by definition. Every other body gets
                            // ModuloOneBased of its sign minus the ascendant sign.
                            housesFromAsc[0] = 1;
                            for (int h = 1; h <= 12; h++)
                            {
                                housesFromAsc[h] = (byte)CalculationHelpers.ModuloOneBased(signs[h] - signs[0], 12);
                                // House h falls in sign ((signs[0] + h - 2) mod 12) + 1. With the
                                // ascendant in sign 4, house 1 is sign 4, house 2 is sign 5 and
                                // house 12 is sign 3. natalHouseLords therefore holds the body
                                // index of each house's lord, indexed 1 to 12.
                                natalHouseLords[h] = Astronomy.RLord(Convert.ToByte(CalculationHelpers.FloorRemainderFloat(signs[0] + h - 2, 12f) + 1f));
                            }
                            state.Title = "";
                            // Status is reset for every chart and becomes the third index into the
                            // variable sets, so the SignDivisionMode branch chosen decides which
                            // slot of the tables a chart reads.
                            rowState.Status = 0;
                            int filterIndex = filterCursor.Value;
                            if (GlobalState.ChartData2.SignDivisionMode == 0)
                            {
                                // Mode 0 uses the body's chart sign itself, so body 1 in sign 5
                                // gets Status 5 and the title "Sun5".
                                rowState.Status = signs[filterIndex];
                                state.Title = rasiLabels[filterIndex] + rowState.Status;
                            }
                            else if (GlobalState.ChartData2.SignDivisionMode == 1)
                            {
                                rowState.Status = nakshatras[filterIndex];
                                state.Title = "Nx" + filterIndex + "-" + rowState.Status;
                            }
                            else if (GlobalState.ChartData2.SignDivisionMode == 2)
                            {
                                // Mode 2 adds floor(sign * 3 / 4) to the nakshatra slot. With sign
                                // 5 the term is floor(3.75) = 3, so nakshatra slot 7 gives Status
                                // 10.
                                rowState.Status = (byte)(nakshatras[filterIndex] + Convert.ToInt32(Math.Floor(signs[filterIndex] * 3 / 4f)));
                                state.Title = "Case_Nx" + filterIndex + "-" + rowState.Status;
                            }
                            else if (GlobalState.ChartData2.SignDivisionMode == 3)
                            {
                                // Mode 3 splits each sign into two 15° halves, giving Status =
                                // sign * 2 - 1 for the first half and sign * 2 for the second.
                                // With sign 5 at 12° into the sign, Status is 9: odd, so half 1,
                                // and floor(4.5 + 0.5) = 5 gives "Leo-1". At 20° Status is 10,
                                // half 2, and floor(5.5) = 5 again gives "Leo".
                                int half = CalculationHelpers.FloorRemainder(degrees[filterIndex], 30d) < 15d ? 1 : 2;
                                int shift = half == 2 ? 0 : 1;
                                rowState.Status = (byte)(signs[filterIndex] * 2 - shift);
                                half = rowState.Status % 2 == 0 ? 2 : 1;
                                string hora = signNames[Convert.ToInt32(Math.Floor(rowState.Status / 2d + 0.5))] + "-" + half.ToString();
                                state.Title = "Rasi" + filterIndex.ToString() + "Deg2-" + hora;
                            }
                            else if (GlobalState.ChartData2.SignDivisionMode == 4)
                            {
                                double offset = CalculationHelpers.FloorRemainder(degrees[filterIndex], 30d);
                                // Mode 4 splits each sign into three 10° parts, giving Status =
                                // sign * 3 - 2, - 1 or - 0. With sign 5, offsets of 5°, 15° and
                                // 25° give 13, 14 and 15. The remainder rebuilds the part number,
                                // and Round(Status / 3 + 0.4) gives 4.73, 5.07 and 5.4, which all
                                // round to 5, "Leo".
                                int third = offset < 10d ? 1 : offset >= 10d && offset < 20d ? 2 : 3;
                                int shift = third == 3 ? 0 : third == 2 ? 1 : 2;
                                rowState.Status = (byte)(signs[filterIndex] * 3 - shift);
                                third = rowState.Status % 3 == 0 ? 3 : rowState.Status % 3;
                                string decanate = signNames[Convert.ToInt32(Math.Round(rowState.Status / 3d + 0.4))] + "-" + third.ToString();
                                state.Title = "Rasi" + filterIndex.ToString() + "Deg3-" + decanate;
                            }
                            else if (GlobalState.ChartData2.SignDivisionMode == 5)
                            {
                                // SignDivisionMode 5 leaves Status at 0, so every chart uses the first slot of
                                // the variable tables.
                                state.Title = "No Filter";
                            }

                            // CalculationOptions is a '#'-separated list of "Key:flags" entries,
                            // in which flags is another comma list read by IsResearchFlagSet. The
                            // flags are read only after a key matches, so a recognized key written
                            // without ':' throws.
                            string[] options = ruleRow["CalculationOptions"].ToString().Split('#');
                            // Tone runs over the rule's sex range, but tone 2 is always kept and
                            // tones 0 and 1 are kept only when they equal ActiveSet.Sex. A range
                            // of 0 to 2 with Sex 1 therefore processes tones 1 and 2.
                            for (state.Tone = fromSex; state.Tone <= toSex; state.Tone++)
                            {
                                if (state.Tone != 2 && state.Tone != GlobalFunction.ActiveSet.Sex)
                                {
                                    continue;
                                }
                                for (int optionIndex = 0; optionIndex < options.Length; optionIndex++)
                                {
                                    string[] option = options[optionIndex].Split(':');
                                    if (researchType == "Yoga")
                                    {
                                        // The yoga weight tables are picked by rule, filter,
                                        // Status, chart position and tone. Every yoga weight is
                                        // the entry at the row's slot in table 0 multiplied by
                                        // slot 0 of the same body in table Count.
                                        var yoga = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[ruleCursor.Value][filterCursor.Value][rowState.Status][chartPosition.Value][state.Tone]._YogaVariablesForResearch;
                                        // Flag 0 enables the option and flag planet+1 selects each
                                        // body. The filter body itself is skipped. With Count 3
                                        // and Mars in sign 7 the weight is PlnInSign[0][3][7] *
                                        // PlnInSign[3][3][0].
                                        if (option[0] == "PlnInSgn" && IsResearchFlagSet(option[1], 0))
                                        {
                                            for (int planet = 0; planet < 10; planet++)
                                            {
                                                if (IsResearchFlagSet(option[1], planet + 1) && filterCursor.Value != planet)
                                                {
                                                    // Weight is cleared after each yoga row so that a
                                                    // later row never carries over a value it did not
                                                    // set.
                                                    state.Weight = yoga.PlnInSign[0][planet][signs[planet]] * yoga.PlnInSign[state.Count][planet][0];
                                                    AddResearchRow(report, rowState, state, "PlnInSgn - " + planetNames[planet], signs[planet]);
                                                    state.Weight = 0f;
                                                }
                                            }
                                        }
                                        // Unlike the sign and nakshatra options, the house option
                                        // does not skip the filter body. The slot is Astronomy.Mod
                                        // of the body's sign against the ascendant sign, with 12
                                        // as the cycle.
                                        if (option[0] == "PlnInHse" && IsResearchFlagSet(option[1], 0))
                                        {
                                            for (int planet = 0; planet < 10; planet++)
                                            {
                                                if (IsResearchFlagSet(option[1], planet + 1))
                                                {
                                                    byte slot = (byte)Astronomy.Mod(signs[planet], signs[0], (byte)12, true);
                                                    state.Weight = yoga.PlnInHse[0][planet][slot] * yoga.PlnInHse[state.Count][planet][0];
                                                    AddResearchRow(report, rowState, state, "PlnInHse - " + planetNames[planet], slot);
                                                    state.Weight = 0f;
                                                }
                                            }
                                        }
                                        // Works like the sign option, but the slot is the body's
                                        // nakshatra slot from the local nakshatras array.
                                        if (option[0] == "PlnInNak" && IsResearchFlagSet(option[1], 0))
                                        {
                                            for (int planet = 0; planet < 10; planet++)
                                            {
                                                if (IsResearchFlagSet(option[1], planet + 1) && filterCursor.Value != planet)
                                                {
                                                    state.Weight = yoga.PlnInNak[0][planet][nakshatras[planet]] * yoga.PlnInNak[state.Count][planet][0];
                                                    AddResearchRow(report, rowState, state, "PlnInNak - " + planetNames[planet], nakshatras[planet]);
                                                    state.Weight = 0f;
                                                }
                                            }
                                        }
                                        // The upper bounds shrink so that the second body runs
                                        // from first+2 up to 8. This forms each pair of a first
                                        // body 1 to 7 with a later body up to Rah. first 0 pairs
                                        // Sun with Mon to Rah, which is seven pairs, and first 6
                                        // pairs Sat with Rah only. Flag first+1 selects which
                                        // first body is used.
                                        string[] pairRanges = { "0-7", "0-6", "0-5", "0-4", "0-3", "0-2", "0-1" };
                                        for (int first = 0; first < 7; first++)
                                        {
                                            if (option[0] == "PlnPlnHse" && IsResearchFlagSet(option[1], 0) && IsResearchFlagSet(option[1], first + 1))
                                            {
                                                for (int offset = Convert.ToInt32(pairRanges[first].Split('-')[0]); offset < Convert.ToInt32(pairRanges[first].Split('-')[1]); offset++)
                                                {
                                                    int second = offset + (first + 2);
                                                    // The slot is the one-based distance in houses from
                                                    // the first body to the second. The sign option
                                                    // below does the same with signs, so the two can
                                                    // differ only through the housesFromAsc values.
                                                    byte slot = Convert.ToByte(CalculationHelpers.ModuloOneBased(housesFromAsc[second] - housesFromAsc[first + 1], 12));
                                                    state.Weight = yoga.PlnPlnHse[0][first + 1][second][slot] * yoga.PlnPlnHse[state.Count][first + 1][second][0];
                                                    AddResearchRow(report, rowState, state, "PlnPlnHse - " + planetNames[first + 1] + " - " + planetNames[second], slot);
                                                    state.Weight = 0f;
                                                }
                                            }
                                            if (option[0] == "PlnPlnSgn" && IsResearchFlagSet(option[1], 0) && IsResearchFlagSet(option[1], first + 1))
                                            {
                                                for (int offset = Convert.ToInt32(pairRanges[first].Split('-')[0]); offset < Convert.ToInt32(pairRanges[first].Split('-')[1]); offset++)
                                                {
                                                    int second = offset + (first + 2);
                                                    byte slot = Convert.ToByte(CalculationHelpers.ModuloOneBased(signs[second] - signs[first + 1], 12));
                                                    state.Weight = yoga.PlnPlnSgn[0][first + 1][second][slot] * yoga.PlnPlnSgn[state.Count][first + 1][second][0];
                                                    AddResearchRow(report, rowState, state, "PlnPlnSgn - " + planetNames[first + 1] + " - " + planetNames[second], slot);
                                                    state.Weight = 0f;
                                                }
                                            }
                                        }
                                        // House h+1 falls in sign ((signs[0] + h - 1) mod 12) + 1,
                                        // and its lord's sign becomes the slot. The weight tables
                                        // are indexed by house number 1 to 12, not by the loop
                                        // index.
                                        if (option[0] == "LrInSgn" && IsResearchFlagSet(option[1], 0))
                                        {
                                            for (int h = 0; h < 12; h++)
                                            {
                                                byte lord = Astronomy.RLord((byte)(CalculationHelpers.FloorRemainderFloat(signs[0] + h - 1, 12f) + 1f));
                                                byte slot = signs[lord];
                                                state.Weight = yoga.LordOfHouseInSgn[0][h + 1][slot] * yoga.LordOfHouseInSgn[state.Count][h + 1][0];
                                                AddResearchRow(report, rowState, state, "LrInSgn - H" + (h + 1), slot);
                                                state.Weight = 0f;
                                            }
                                        }
                                        // The same house lord is found as in the sign option, but
                                        // the slot is the house that lord occupies, counted from
                                        // the ascendant.
                                        if (option[0] == "LrInHse" && IsResearchFlagSet(option[1], 0))
                                        {
                                            for (int h = 0; h < 12; h++)
                                            {
                                                byte lord = Astronomy.RLord((byte)(CalculationHelpers.FloorRemainderFloat(signs[0] + h - 1, 12f) + 1f));
                                                byte slot = housesFromAsc[lord];
                                                state.Weight = yoga.LordOfHouseInHse[0][h + 1][slot] * yoga.LordOfHouseInHse[state.Count][h + 1][0];
                                                AddResearchRow(report, rowState, state, "LrInHse - H" + (h + 1), slot);
                                                state.Weight = 0f;
                                            }
                                        }
                                    }
                                    if (researchType == "Transit")
                                    {
                                        // The transit set is picked with state.Tone like the yoga
                                        // set, but inside it the first table index is
                                        // ActiveSet.Sex. Each weight is the entry at the slot
                                        // multiplied by slot 0 of the same table.
                                        var transit = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[ruleCursor.Value][filterCursor.Value][rowState.Status][chartPosition.Value][state.Tone]._TransitVariablesForResearch;
                                        int target = 0;
                                        // Keys are tested by prefix, so any "OverNatal..." key
                                        // enters this branch. The HL suffix picks between transit
                                        // bodies and transit house lords, and an unlisted key maps
                                        // to target 0, the ascendant.
                                        if (option[0].StartsWith("OverNatal"))
                                        {
                                            if (IsResearchFlagSet(option[1], 0) && !option[0].EndsWith("HL"))
                                            {
                                                target = MatchOptionKey(option[0], natalKeys);
                                                for (int planet = 1; planet < 10; planet++)
                                                {
                                                    // Both signs are passed one-based, the transit sign
                                                    // by adding 1 and the natal sign by adding 1 back to
                                                    // signsFromZero, so Mod compares them on the same 1
                                                    // to 12 scale for Sun to Ket.
                                                    byte slot = (byte)Astronomy.Mod((byte)(transitSigns[planet] + 1), (byte)(signsFromZero[target] + 1), (byte)12, true);
                                                    state.Weight = transit.TrPlnOverPln[GlobalFunction.ActiveSet.Sex][planet][target][slot] * transit.TrPlnOverPln[GlobalFunction.ActiveSet.Sex][planet][target][0];
                                                    AddResearchRow(report, rowState, state, planetNames[planet] + "-Over-" + planetNames[target], slot);
                                                }
                                            }
                                            else if (IsResearchFlagSet(option[1], 0) && option[0].EndsWith("HL"))
                                            {
                                                // For each house 1 to 12 the transit lord of that
                                                // house is looked up in transitHouseLords, and that
                                                // lord's transit sign is measured against the natal
                                                // target body's sign.
                                                target = MatchOptionKey(option[0], natalKeysHL);
                                                for (int lordHouse = 1; lordHouse <= 12; lordHouse++)
                                                {
                                                    int house = Astronomy.Mod((byte)(transitSigns[transitHouseLords[lordHouse]] + 1), (byte)(signsFromZero[target] + 1), (byte)12, true);
                                                    state.Weight = transit.TrHLOverPln[GlobalFunction.ActiveSet.Sex][lordHouse][target][house] * transit.TrHLOverPln[GlobalFunction.ActiveSet.Sex][lordHouse][target][0];
                                                    AddResearchRow(report, rowState, state, "HL" + lordHouse + "-Over-" + planetNames[target], house);
                                                }
                                            }
                                        }
                                        // "OverHouseLrd3" matches index 2, so target + 1 is house
                                        // 3, and the natal lord of house 3 from natalHouseLords
                                        // supplies the reference sign.
                                        if (option[0].StartsWith("OverHouseLrd"))
                                        {
                                            if (IsResearchFlagSet(option[1], 0) && !option[0].EndsWith("HL"))
                                            {
                                                target = MatchOptionKey(option[0], houseLordKeys);
                                                for (int planet = 1; planet < 10; planet++)
                                                {
                                                    int house = Astronomy.Mod((byte)(transitSigns[planet] + 1), (byte)(signsFromZero[natalHouseLords[target + 1]] + 1), (byte)12, true);
                                                    state.Weight = transit.TrPlnOverHL[GlobalFunction.ActiveSet.Sex][planet][target + 1][house] * transit.TrPlnOverHL[GlobalFunction.ActiveSet.Sex][planet][target + 1][0];
                                                    AddResearchRow(report, rowState, state, planetNames[planet] + "-Over-HL" + (target + 1), house);
                                                }
                                            }
                                            else if (IsResearchFlagSet(option[1], 0) && option[0].EndsWith("HL"))
                                            {
                                                // Combines the two lookups: the transit lord of each
                                                // house 1 to 12 is measured against the sign of the
                                                // natal lord of the house named in the key.
                                                target = MatchOptionKey(option[0], houseLordKeysHL);
                                                for (int lordHouse = 1; lordHouse <= 12; lordHouse++)
                                                {
                                                    int house = Astronomy.Mod((byte)(transitSigns[transitHouseLords[lordHouse]] + 1), (byte)(signsFromZero[natalHouseLords[target + 1]] + 1), (byte)12, true);
                                                    state.Weight = transit.TrHLOverHL[GlobalFunction.ActiveSet.Sex][lordHouse][target + 1][house] * transit.TrHLOverHL[GlobalFunction.ActiveSet.Sex][lordHouse][target + 1][0];
                                                    AddResearchRow(report, rowState, state, "HL" + lordHouse + "-Over-HL" + (target + 1), house);
                                                }
                                            }
                                        }
                                        // The slot is the transit sign of Sun to Ket, one-based
                                        // from 1 to 12.
                                        if (option[0] == "OverSgn" && IsResearchFlagSet(option[1], 0))
                                        {
                                            for (int planet = 1; planet < 10; planet++)
                                            {
                                                int house = transitSigns[planet] + 1;
                                                state.Weight = transit.TrPlnOverSgn[GlobalFunction.ActiveSet.Sex][planet][house] * transit.TrPlnOverSgn[GlobalFunction.ActiveSet.Sex][planet][0];
                                                AddResearchRow(report, rowState, state, planetNames[planet] + "-OverSgn", house);
                                            }
                                        }
                                        // The slot is the lord of the body's transit sign, given
                                        // as a body index by RLord.
                                        if (option[0] == "OverSgnLrd" && IsResearchFlagSet(option[1], 0))
                                        {
                                            for (int planet = 1; planet < 10; planet++)
                                            {
                                                int house = Astronomy.RLord((byte)(transitSigns[planet] + 1));
                                                state.Weight = transit.TrPlnOverSgnLrd[GlobalFunction.ActiveSet.Sex][planet][house] * transit.TrPlnOverSgnLrd[GlobalFunction.ActiveSet.Sex][planet][0];
                                                AddResearchRow(report, rowState, state, planetNames[planet] + "-OverSgnLrd", house);
                                            }
                                        }
                                        // The slot is the transit nakshatra, one-based from 1 to
                                        // 27.
                                        if (option[0] == "OverNak" && IsResearchFlagSet(option[1], 0))
                                        {
                                            for (int planet = 1; planet < 10; planet++)
                                            {
                                                int house = transitNaks[planet] + 1;
                                                state.Weight = transit.TrPlnOverNx[GlobalFunction.ActiveSet.Sex][planet][house] * transit.TrPlnOverNx[GlobalFunction.ActiveSet.Sex][planet][0];
                                                AddResearchRow(report, rowState, state, planetNames[planet] + "-OverNak", house);
                                            }
                                        }
                                        // The slot is the nakshatra lord computed above, which is
                                        // non-zero for Sun to Ket.
                                        if (option[0] == "OverNakLrd" && IsResearchFlagSet(option[1], 0))
                                        {
                                            for (int planet = 1; planet < 10; planet++)
                                            {
                                                int house = transitNakLords[planet];
                                                state.Weight = transit.TrPlnOverNxLrd[GlobalFunction.ActiveSet.Sex][planet][house] * transit.TrPlnOverNxLrd[GlobalFunction.ActiveSet.Sex][planet][0];
                                                AddResearchRow(report, rowState, state, planetNames[planet] + "-OverNakLord", house);
                                            }
                                        }
                                        // The HL options from here on repeat the sign and
                                        // nakshatra lookups for the transit lord of each house 1
                                        // to 12 instead of for each body.
                                        if (option[0] == "OverSgnHL" && IsResearchFlagSet(option[1], 0))
                                        {
                                            for (int lordHouse = 1; lordHouse <= 12; lordHouse++)
                                            {
                                                int house = transitSigns[transitHouseLords[lordHouse]] + 1;
                                                state.Weight = transit.TrHLOverSgn[GlobalFunction.ActiveSet.Sex][lordHouse][house] * transit.TrHLOverSgn[GlobalFunction.ActiveSet.Sex][lordHouse][0];
                                                AddResearchRow(report, rowState, state, "HL" + lordHouse + "-OverSgn", house);
                                            }
                                        }
                                        if (option[0] == "OverSgnLrdHL" && IsResearchFlagSet(option[1], 0))
                                        {
                                            for (int lordHouse = 1; lordHouse <= 12; lordHouse++)
                                            {
                                                int house = Astronomy.RLord(Convert.ToByte(transitSigns[transitHouseLords[lordHouse]] + 1));
                                                state.Weight = transit.TrHLOverSgnLrd[GlobalFunction.ActiveSet.Sex][lordHouse][house] * transit.TrHLOverSgnLrd[GlobalFunction.ActiveSet.Sex][lordHouse][0];
                                                AddResearchRow(report, rowState, state, "HL" + lordHouse + "-OverSgnLrd", house);
                                            }
                                        }
                                        if (option[0] == "OverNakHL" && IsResearchFlagSet(option[1], 0))
                                        {
                                            for (int lordHouse = 1; lordHouse <= 12; lordHouse++)
                                            {
                                                int house = transitNaks[transitHouseLords[lordHouse]] + 1;
                                                state.Weight = transit.TrHLOverNx[GlobalFunction.ActiveSet.Sex][lordHouse][house] * transit.TrHLOverNx[GlobalFunction.ActiveSet.Sex][lordHouse][0];
                                                AddResearchRow(report, rowState, state, "HL" + lordHouse + "-OverNak", house);
                                            }
                                        }
                                        if (option[0] == "OverNakLrdHL" && IsResearchFlagSet(option[1], 0))
                                        {
                                            for (int lordHouse = 1; lordHouse <= 12; lordHouse++)
                                            {
                                                int house = transitNakLords[transitHouseLords[lordHouse]];
                                                state.Weight = transit.TrHLOverNxLrd[GlobalFunction.ActiveSet.Sex][lordHouse][house] * transit.TrHLOverNxLrd[GlobalFunction.ActiveSet.Sex][lordHouse][0];
                                                AddResearchRow(report, rowState, state, "HL" + lordHouse + "-OverNakLord", house);
                                            }
                                        }
                                    }
                                    if (researchType == "Dasha")
                                    {
                                        // MDADPD sets the dasha level through the first flag set
                                        // among 0, 1 and 2. With none set, Kind keeps its previous
                                        // value, which carries across options and rules and starts
                                        // at 0. It selects both the Bytes entry and the tag used
                                        // in each label.
                                        if (option[0] == "MDADPD")
                                        {
                                            if (IsResearchFlagSet(option[1], 0))
                                            {
                                                state.Kind = 0;
                                            }
                                            else if (IsResearchFlagSet(option[1], 1))
                                            {
                                                state.Kind = 1;
                                            }
                                            else if (IsResearchFlagSet(option[1], 2))
                                            {
                                                state.Kind = 2;
                                            }
                                        }
                                        else if (option[0] == "DashaPln")
                                        {
                                            // Each comma token is read later as a one-value flag
                                            // list: index 0 is "All" and indexes 1 to 9 are the
                                            // bodies. The LordPln and LordPlnAspects loops read
                                            // ten tokens.
                                            dashaPlanets = option[1].Split(',');
                                        }
                                        else if (option[0] == "LordPln")
                                        {
                                            // Flag 0 enables the option, and flags 1 to 9 each
                                            // switch on one independent block below. The blocks
                                            // run in flag order and add their rows one after
                                            // another.
                                            if (IsResearchFlagSet(option[1], 0))
                                            {
                                                if (IsResearchFlagSet(option[1], 1))
                                                {
                                                    var dasha = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[ruleCursor.Value][filterCursor.Value][rowState.Status][chartPosition.Value][state.Tone]._DashaVariablesForResearch;
                                                    for (int lord = 0; lord < 10; lord++)
                                                    {
                                                        if (!IsResearchFlagSet(dashaPlanets[lord], 0))
                                                        {
                                                            continue;
                                                        }
                                                        // The "All" row uses the dasha planet at the current
                                                        // Kind as its slot and sums over the Count groups.
                                                        // With Count 2 and slot 5 the weight is
                                                        // DashaLord[0][Kind][0][0][5] *
                                                        // DashaLord[0][Kind][0][0][0] +
                                                        // DashaLord[1][Kind][0][0][5] *
                                                        // DashaLord[1][Kind][0][0][0].
                                                        if (lord == 0)
                                                        {
                                                            byte slot = chartInfo.Bytes[state.Kind];
                                                            state.Weight = 0f;
                                                            for (int group = 0; group < state.Count; group++)
                                                            {
                                                                state.Weight += dasha.DashaLord[group][state.Kind][lord][0][slot] * dasha.DashaLord[group][state.Kind][lord][0][0];
                                                            }
                                                            AddResearchRow(report, rowState, state, state.Tags[state.Kind] + "All", slot);
                                                        }
                                                        else
                                                        {
                                                            // A per-body row appears only when the body matches
                                                            // the running period. With Bytes {5, 3, 7} and Kind
                                                            // 0, body 5 gives the row "MD-AntarDasha-Jup" with
                                                            // slot 3.
                                                            if (state.Kind == 0 && chartInfo.Bytes[0] == lord)
                                                            {
                                                                byte slot = chartInfo.Bytes[1];
                                                                state.Weight = 0f;
                                                                for (int group = 0; group < state.Count; group++)
                                                                {
                                                                    state.Weight += dasha.DashaLord[group][state.Kind][lord][0][slot] * dasha.DashaLord[group][state.Kind][lord][0][0];
                                                                }
                                                                AddResearchRow(report, rowState, state, state.Tags[state.Kind] + "AntarDasha-" + planetNames[lord], slot);
                                                            }
                                                            if (state.Kind == 1)
                                                            {
                                                                // With Bytes {5, 3, 7} and Kind 1, only body 5 with
                                                                // sub 2 matches, so a single row "AD-PD-Jup-Mar"
                                                                // with slot 7 is written from the table at sub index
                                                                // 3.
                                                                for (int sub = 0; sub < 9; sub++)
                                                                {
                                                                    if (chartInfo.Bytes[0] == lord && chartInfo.Bytes[1] == sub + 1)
                                                                    {
                                                                        byte slot = chartInfo.Bytes[2];
                                                                        state.Weight = 0f;
                                                                        for (int group = 0; group < state.Count; group++)
                                                                        {
                                                                            state.Weight += dasha.DashaLord[group][state.Kind][lord][sub + 1][slot] * dasha.DashaLord[group][state.Kind][lord][sub + 1][0];
                                                                        }
                                                                        AddResearchRow(report, rowState, state, state.Tags[state.Kind] + "PD-" + planetNames[lord] + "-" + planetNames[sub + 1], slot);
                                                                    }
                                                                }
                                                            }
                                                            // With Bytes {5, 3, 7} and Kind 2, body 3 matches
                                                            // the second byte, so a single row "PD-Antar
                                                            // Pratyantar-Mar" with slot 7 is written.
                                                            if (state.Kind == 2 && chartInfo.Bytes[1] == lord)
                                                            {
                                                                byte slot = chartInfo.Bytes[2];
                                                                state.Weight = 0f;
                                                                for (int group = 0; group < state.Count; group++)
                                                                {
                                                                    state.Weight += dasha.DashaLord[group][state.Kind][lord][0][slot] * dasha.DashaLord[group][state.Kind][lord][0][0];
                                                                }
                                                                AddResearchRow(report, rowState, state, state.Tags[state.Kind] + "Antar Pratyantar-" + planetNames[lord], slot);
                                                            }
                                                        }
                                                    }
                                                }
                                                if (IsResearchFlagSet(option[1], 2))
                                                {
                                                    // The helper receives the loop objects and report so
                                                    // that its callback can find the right table and
                                                    // write rows. HouseIndex is advanced on the helper
                                                    // itself, which lets the callback see which dasha
                                                    // lord is current. A null result from Lord_of_House
                                                    // writes nothing.
                                                    AspectedLordBundle bundle = new AspectedLordBundle();
                                                    bundle.ChartSource = rowState;
                                                    bundle.ChartPosition = chartPosition;
                                                    bundle.FilterSource = chartInfo;
                                                    bundle.QueryKeySource = filterCursor;
                                                    bundle.PeriodContext = ruleCursor;
                                                    bundle.AccumulatorTarget = state;
                                                    bundle.ChartTable = report;
                                                    for (bundle.HouseIndex = 0; bundle.HouseIndex < 10; bundle.HouseIndex++)
                                                    {
                                                        if (IsResearchFlagSet(dashaPlanets[bundle.HouseIndex], 0))
                                                        {
                                                            int[] lords = astronomy.Lord_of_House(chartInfo.Bytes[state.Kind], signs, true);
                                                            if (lords != null)
                                                            {
                                                                ArrayHelpers.ForEachWithIndex<int>(lords, bundle.AddDashaLordRow);
                                                            }
                                                        }
                                                    }
                                                }
                                                if (IsResearchFlagSet(option[1], 3))
                                                {
                                                    DashaLordWriter writer = new DashaLordWriter();
                                                    writer.ugeInfo = rowState;
                                                    writer.tnwInfo = chartPosition;
                                                    writer.chartInfo = chartInfo;
                                                    writer.tqkInfo = filterCursor;
                                                    writer.ualInfo = ruleCursor;
                                                    writer.valueBucket = state;
                                                    writer.reportInfo = report;
                                                    // Only Sun to Sat are checked. A body qualifies when
                                                    // it is selected, is not the dasha planet itself and
                                                    // has the same sign as the dasha planet, and its
                                                    // house lordships are then passed to the writer's
                                                    // callback.
                                                    for (writer.lordIndex = 1; writer.lordIndex < 8; writer.lordIndex++)
                                                    {
                                                        if (IsResearchFlagSet(dashaPlanets[writer.lordIndex], 0) && chartInfo.Bytes[state.Kind] != writer.lordIndex && signs[chartInfo.Bytes[state.Kind]] == signs[writer.lordIndex])
                                                        {
                                                            int[] lords = astronomy.Lord_of_House(writer.lordIndex, signs, true);
                                                            if (lords != null)
                                                            {
                                                                ArrayHelpers.ForEachWithIndex<int>(lords, writer.WriteDashaLordRow);
                                                            }
                                                        }
                                                    }
                                                }
                                                if (IsResearchFlagSet(option[1], 4))
                                                {
                                                    var dasha = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[ruleCursor.Value][filterCursor.Value][rowState.Status][chartPosition.Value][state.Tone]._DashaVariablesForResearch;
                                                    for (int lord = 0; lord < 10; lord++)
                                                    {
                                                        if (IsResearchFlagSet(dashaPlanets[lord], 0))
                                                        {
                                                            // The slot is the house of the dasha planet at the
                                                            // current Kind. It is the same for each selected
                                                            // lord index, while each lord index reads its own
                                                            // row of DashaLordInHouses.
                                                            byte slot = (byte)astronomy.GetHousePosition(chartInfo.Bytes[state.Kind], signs, true);
                                                            state.Weight = 0f;
                                                            for (int group = 0; group < state.Count; group++)
                                                            {
                                                                state.Weight += dasha.DashaLordInHouses[group][state.Kind][lord][slot] * dasha.DashaLordInHouses[group][state.Kind][lord][0];
                                                            }
                                                            AddResearchRow(report, rowState, state, state.Tags[state.Kind] + "inHouses-" + state.Names[lord], slot);
                                                        }
                                                    }
                                                }
                                                if (IsResearchFlagSet(option[1], 5))
                                                {
                                                    Depth depth = new Depth();
                                                    // A new visitor is made for each depth. matches
                                                    // holds the indexes among the first ten bodies whose
                                                    // sign equals the dasha planet's sign, narrowed by
                                                    // chartInfo.DiffersFromStored. The visitor's
                                                    // callback then gets each remaining index.
                                                    for (depth.Value = 0; depth.Value < 10; depth.Value++)
                                                    {
                                                        HouseLordVisitor visitor = new HouseLordVisitor();
                                                        visitor.LordSourceTable = depth;
                                                        visitor.RowSource = rowState;
                                                        visitor.HouseSourceTable = chartPosition;
                                                        visitor.SignCheck = chartInfo;
                                                        visitor.SourceA = filterCursor;
                                                        visitor.SourceB = ruleCursor;
                                                        visitor.Context = state;
                                                        visitor.Table = report;
                                                        if (IsResearchFlagSet(dashaPlanets[depth.Value], 0))
                                                        {
                                                            int[] matches = ArrayHelpers.FindAllIndexof<byte>(signs.Take(10), signs[chartInfo.Bytes[state.Kind]]);
                                                            visitor.Values = matches.Where<int>(chartInfo.DiffersFromStored).ToArray();
                                                            ArrayHelpers.ForEachWithIndex<int>(visitor.Values, visitor.Accumulate);
                                                        }
                                                    }
                                                }
                                                if (IsResearchFlagSet(option[1], 6))
                                                {
                                                    var dasha = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[ruleCursor.Value][filterCursor.Value][rowState.Status][chartPosition.Value][state.Tone]._DashaVariablesForResearch;
                                                    for (int lord = 0; lord < 10; lord++)
                                                    {
                                                        if (IsResearchFlagSet(dashaPlanets[lord], 0))
                                                        {
                                                            // The slot is Lord_of_Planet applied to the sign of
                                                            // the dasha planet at the current Kind.
                                                            byte slot = (byte)astronomy.Lord_of_Planet(Convert.ToInt32(signs[chartInfo.Bytes[state.Kind]]));
                                                            state.Weight = 0f;
                                                            for (int group = 0; group < state.Count; group++)
                                                            {
                                                                state.Weight += dasha.DashaLordInHouseofPlanet[group][state.Kind][lord][slot] * dasha.DashaLordInHouseofPlanet[group][state.Kind][lord][0];
                                                            }
                                                            AddResearchRow(report, rowState, state, state.Tags[state.Kind] + "inHouseofPlanet-" + state.Names[lord], slot);
                                                        }
                                                    }
                                                }
                                                if (IsResearchFlagSet(option[1], 7))
                                                {
                                                    var dasha = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[ruleCursor.Value][filterCursor.Value][rowState.Status][chartPosition.Value][state.Tone]._DashaVariablesForResearch;
                                                    for (int lord = 0; lord < 10; lord++)
                                                    {
                                                        if (IsResearchFlagSet(dashaPlanets[lord], 0))
                                                        {
                                                            // The slot is PlanetOrder at the dasha planet's
                                                            // nakshatra slot mod 9. A nakshatra slot of 12 reads
                                                            // PlanetOrder[3].
                                                            byte slot = (byte)CalculationHelpers.PlanetOrder[(int)CalculationHelpers.FloorRemainderFloat(nakshatras[chartInfo.Bytes[state.Kind]], 9f)];
                                                            state.Weight = 0f;
                                                            for (int group = 0; group < state.Count; group++)
                                                            {
                                                                state.Weight += dasha.DashaLordInNakofPlanet[group][state.Kind][lord][slot] * dasha.DashaLordInNakofPlanet[group][state.Kind][lord][0];
                                                            }
                                                            AddResearchRow(report, rowState, state, state.Tags[state.Kind] + "inNakofPlanet-" + state.Names[lord], slot);
                                                        }
                                                    }
                                                }
                                                if (IsResearchFlagSet(option[1], 8))
                                                {
                                                    var dasha = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[ruleCursor.Value][filterCursor.Value][rowState.Status][chartPosition.Value][state.Tone]._DashaVariablesForResearch;
                                                    for (int lord = 0; lord < 10; lord++)
                                                    {
                                                        if (IsResearchFlagSet(dashaPlanets[lord], 0))
                                                        {
                                                            // The same PlanetOrder lookup as in the previous
                                                            // block, but the slot is the house that this body
                                                            // occupies.
                                                            int nakLord = CalculationHelpers.PlanetOrder[(int)CalculationHelpers.FloorRemainderFloat(nakshatras[chartInfo.Bytes[state.Kind]], 9f)];
                                                            byte slot = (byte)astronomy.GetHousePosition((byte)nakLord, signs, true);
                                                            state.Weight = 0f;
                                                            for (int group = 0; group < state.Count; group++)
                                                            {
                                                                state.Weight += dasha.DashaLordInNakofPlanetInHouse[group][state.Kind][lord][slot] * dasha.DashaLordInNakofPlanetInHouse[group][state.Kind][lord][0];
                                                            }
                                                            AddResearchRow(report, rowState, state, state.Tags[state.Kind] + "inNakofPlanetinHouse-" + state.Names[lord], slot);
                                                        }
                                                    }
                                                }
                                                if (IsResearchFlagSet(option[1], 9))
                                                {
                                                    // Like the aspected-lord helper, but the house
                                                    // lordships passed to the callback are those of the
                                                    // body found by the PlanetOrder lookup of the dasha
                                                    // planet's nakshatra.
                                                    DashaLordInNakLordRows nakLordRows = new DashaLordInNakLordRows();
                                                    nakLordRows.Output = rowState;
                                                    nakLordRows.ChartPosition = chartPosition;
                                                    nakLordRows.HouseContext = chartInfo;
                                                    nakLordRows.SubjectIndex = filterCursor;
                                                    nakLordRows.PeriodContext = ruleCursor;
                                                    nakLordRows.LordState = state;
                                                    nakLordRows.TableContext = report;
                                                    for (nakLordRows.HouseIndex = 0; nakLordRows.HouseIndex < 10; nakLordRows.HouseIndex++)
                                                    {
                                                        if (IsResearchFlagSet(dashaPlanets[nakLordRows.HouseIndex], 0))
                                                        {
                                                            int nakLord = CalculationHelpers.PlanetOrder[(int)CalculationHelpers.FloorRemainderFloat(nakshatras[chartInfo.Bytes[state.Kind]], 9f)];
                                                            int[] lords = astronomy.Lord_of_House(nakLord, signs, true);
                                                            if (lords != null)
                                                            {
                                                                ArrayHelpers.ForEachWithIndex<int>(lords, nakLordRows.AddDashaLordInNakLordRow);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else if (option[0] == "LordPlnAspects")
                                        {
                                            // Flag 0 enables the option and flags 1 to 5 choose
                                            // aspect blocks. Offsets are counted inclusively from
                                            // the source sign or house, so an offset of 1 points
                                            // back to the source itself.
                                            if (IsResearchFlagSet(option[1], 0))
                                            {
                                                if (IsResearchFlagSet(option[1], 1))
                                                {
                                                    var dasha = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[ruleCursor.Value][filterCursor.Value][rowState.Status][chartPosition.Value][state.Tone]._DashaVariablesForResearch;
                                                    for (int lord = 0; lord < 10; lord++)
                                                    {
                                                        if (IsResearchFlagSet(dashaPlanets[lord], 0))
                                                        {
                                                            // AspectOffsets is indexed from 0 for planet 1. Empty entries
                                                            // are skipped because a trailing comma leaves an
                                                            // empty string after Split.
                                                            string[] aspects = GlobalState.ChartData2.AspectOffsets[chartInfo.Bytes[state.Kind] - 1].Split(',');
                                                            // The slot is WrapToTwelve(lordHouse - 1 + offset).
                                                            // With the dasha planet in house 4 and an offset of
                                                            // 7 the argument is 10, and with house 10 the
                                                            // argument is 16, which WrapToTwelve brings back
                                                            // into the twelve-house range.
                                                            int lordHouse = astronomy.GetHousePosition(chartInfo.Bytes[state.Kind], signs, true);
                                                            for (int a = 0; a < aspects.Length; a++)
                                                            {
                                                                if (aspects[a] != "")
                                                                {
                                                                    byte slot = (byte)CalculationHelpers.WrapToTwelve(lordHouse - 1 + Convert.ToInt32(aspects[a]));
                                                                    state.Weight = 0f;
                                                                    for (int group = 0; group < state.Count; group++)
                                                                    {
                                                                        state.Weight += dasha.AspectsHouse[group][state.Kind][lord][slot] * dasha.AspectsHouse[group][state.Kind][lord][0];
                                                                    }
                                                                    AddResearchRow(report, rowState, state, state.Tags[state.Kind] + "AspectsHouses-" + state.Names[lord], slot);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                // The blocks for flags 2 and 3 use only a dasha
                                                // planet from 1 to 7. A body from Sun to Ket is
                                                // aspected when its sign equals WrapToTwelve(dasha
                                                // sign + offset - 1), so a dasha planet in sign 3
                                                // with offset 7 targets WrapToTwelve(9).
                                                if (IsResearchFlagSet(option[1], 2))
                                                {
                                                    AspectHouseVisitor houseVisitor = new AspectHouseVisitor();
                                                    houseVisitor.Output = rowState;
                                                    houseVisitor.ChartPosition = chartPosition;
                                                    houseVisitor.HouseContext = chartInfo;
                                                    houseVisitor.SubjectIndex = filterCursor;
                                                    houseVisitor.PeriodContext = ruleCursor;
                                                    houseVisitor.LordState = state;
                                                    houseVisitor.TableContext = report;
                                                    for (houseVisitor.HouseIndex = 0; houseVisitor.HouseIndex < 10; houseVisitor.HouseIndex++)
                                                    {
                                                        if (IsResearchFlagSet(dashaPlanets[houseVisitor.HouseIndex], 0))
                                                        {
                                                            string[] aspects = GlobalState.ChartData2.AspectOffsets[chartInfo.Bytes[state.Kind] - 1].Split(',');
                                                            for (int a = 0; a < aspects.Length; a++)
                                                            {
                                                                if (aspects[a] != "" && chartInfo.Bytes[state.Kind] < 8)
                                                                {
                                                                    for (int planet = 1; planet <= 9; planet++)
                                                                    {
                                                                        // A planet counts as aspected when its sign equals
                                                                        // the wrapped target sign.
                                                                        if (signs[planet] == CalculationHelpers.WrapToTwelve(signs[chartInfo.Bytes[state.Kind]] + Convert.ToInt32(aspects[a]) - 1))
                                                                        {
                                                                            // Each aspected body's house lordships go to the
                                                                            // visitor's callback, so one dasha lord can add
                                                                            // several rows for each aspect offset.
                                                                            int[] lords = astronomy.Lord_of_House(planet, signs, true);
                                                                            if (lords != null)
                                                                            {
                                                                                ArrayHelpers.ForEachWithIndex<int>(lords, houseVisitor.AddAspectLordRow);
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                // The weight is read at the aspected body's index,
                                                // and that index is also written as the row's Value.
                                                if (IsResearchFlagSet(option[1], 3))
                                                {
                                                    var dasha = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[ruleCursor.Value][filterCursor.Value][rowState.Status][chartPosition.Value][state.Tone]._DashaVariablesForResearch;
                                                    for (int lord = 0; lord < 10; lord++)
                                                    {
                                                        if (IsResearchFlagSet(dashaPlanets[lord], 0))
                                                        {
                                                            string[] aspects = GlobalState.ChartData2.AspectOffsets[chartInfo.Bytes[state.Kind] - 1].Split(',');
                                                            for (int a = 0; a < aspects.Length; a++)
                                                            {
                                                                if (aspects[a] != "" && chartInfo.Bytes[state.Kind] < 8)
                                                                {
                                                                    for (int planet = 1; planet <= 9; planet++)
                                                                    {
                                                                        if (signs[planet] == CalculationHelpers.WrapToTwelve(signs[chartInfo.Bytes[state.Kind]] + Convert.ToInt32(aspects[a]) - 1))
                                                                        {
                                                                            state.Weight = 0f;
                                                                            for (int group = 0; group < state.Count; group++)
                                                                            {
                                                                                state.Weight += dasha.AspectsPlanet[group][state.Kind][lord][planet] * dasha.AspectsPlanet[group][state.Kind][lord][0];
                                                                            }
                                                                            AddResearchRow(report, rowState, state, state.Tags[state.Kind] + "AspectsPlanet-" + state.Names[lord], planet);
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                // This block reverses the direction. Each of Sun to
                                                // Sat uses its own offsets from AspectOffsets, and
                                                // it counts when an offset lands on the dasha
                                                // planet's sign. The aspecting body's house
                                                // lordships then go to the visitor's callback.
                                                if (IsResearchFlagSet(option[1], 4))
                                                {
                                                    AspectPlanetVisitor planetVisitor = new AspectPlanetVisitor();
                                                    planetVisitor.ChartRowSource = rowState;
                                                    planetVisitor.ResearchSource = chartPosition;
                                                    planetVisitor.FilterSource = chartInfo;
                                                    planetVisitor.QueryKeySource = filterCursor;
                                                    planetVisitor.ResearchKeySource = ruleCursor;
                                                    planetVisitor.AccumulatorTarget = state;
                                                    planetVisitor.ChartTable = report;
                                                    for (planetVisitor.HouseIndex = 0; planetVisitor.HouseIndex < 10; planetVisitor.HouseIndex++)
                                                    {
                                                        if (IsResearchFlagSet(dashaPlanets[planetVisitor.HouseIndex], 0))
                                                        {
                                                            for (int other = 1; other <= 7; other++)
                                                            {
                                                                string[] aspects = GlobalState.ChartData2.AspectOffsets[other - 1].Split(',');
                                                                for (int a = 0; a < aspects.Length; a++)
                                                                {
                                                                    if (aspects[a] != "" && signs[chartInfo.Bytes[state.Kind]] == CalculationHelpers.WrapToTwelve(signs[other] + Convert.ToInt32(aspects[a]) - 1))
                                                                    {
                                                                        int[] lords = astronomy.Lord_of_House(other, signs, true);
                                                                        if (lords != null)
                                                                        {
                                                                            ArrayHelpers.ForEachWithIndex<int>(lords, planetVisitor.AccumulateAspectedByLord);
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                // Uses the same reverse test as the previous block,
                                                // but writes one row per aspecting body, with that
                                                // body's index as both the weight slot and the
                                                // Value.
                                                if (IsResearchFlagSet(option[1], 5))
                                                {
                                                    var dasha = GlobalState.ChartData2.ResearchVariableSet._ResearchTypeVariables[ruleCursor.Value][filterCursor.Value][rowState.Status][chartPosition.Value][state.Tone]._DashaVariablesForResearch;
                                                    for (int lord = 0; lord < 10; lord++)
                                                    {
                                                        if (IsResearchFlagSet(dashaPlanets[lord], 0))
                                                        {
                                                            for (int other = 1; other <= 7; other++)
                                                            {
                                                                string[] aspects = GlobalState.ChartData2.AspectOffsets[other - 1].Split(',');
                                                                for (int a = 0; a < aspects.Length; a++)
                                                                {
                                                                    if (aspects[a] != "" && signs[chartInfo.Bytes[state.Kind]] == CalculationHelpers.WrapToTwelve(signs[other] + Convert.ToInt32(aspects[a]) - 1))
                                                                    {
                                                                        state.Weight = 0f;
                                                                        for (int group = 0; group < state.Count; group++)
                                                                        {
                                                                            state.Weight += dasha.AspectedByPlanet[group][state.Kind][lord][other] * dasha.AspectedByPlanet[group][state.Kind][lord][0];
                                                                        }
                                                                        AddResearchRow(report, rowState, state, state.Tags[state.Kind] + "AspectedbyPlanet-" + state.Names[lord], other);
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
                        }
                    }
                    // The cursor moves on whether or not the filter was enabled, so disabled
                    // bodies are simply passed over.
                    filterCursor.Value++;
                }

                // The summary row takes Title and Mode from the last combination processed. If the
                // rule enabled no filter, these still hold the previous rule's values. Value is 0,
                // and Total is the rule subtotal rounded to two decimals, so 3.14159 is shown as
                // 3.14.
                DataRow summary = report.Table.NewRow();
                summary["SNo"] = state.Total++;
                summary["Filter"] = state.Title;
                summary["Chart"] = state.Labels[MapSignCodeToIndex(state.Mode)];
                summary["Graph"] = "";
                summary["Value"] = 0;
                summary["Total"] = Convert.ToSingle(string.Format("{0:f2}", state.Ratio));
                report.Table.Rows.Add(summary);
                // The rule cursor is advanced only after the summary row is added, so each summary
                // row follows that rule's own detail rows.
                ruleCursor.Value++;
            }
            // The saved chart type is written back after the last rule. An exception jumps past
            // this line.
            GlobalState.ChartData.rxn = savedChartType;
            // totalScore is the grand total of every weight from every rule, including weights
            // whose rows were not added.
            totalScore = state.Scale;
        }
        catch (Exception)
        {
            throw;
        }
        // The table holds each rule's detail rows followed by its summary row, in the order of the
        // rule list.
        return report.Table;
    }

    /// <summary>
    /// Adds one weight to both running totals and, when allowed, writes one detail row. The label
    /// fields come from the state, and the weight must already be in state.Weight when this is
    /// called.
    /// </summary>
    private void AddResearchRow(ReportInfo report, ChartRowState rowState, LordState state, string graph, object value)
    {
        // Both totals grow even when the row is skipped below, so skipZeroRows never changes the
        // subtotal or the grand total.
        state.Scale += state.Weight;
        state.Ratio += state.Weight;
        // With Enabled false every call writes a row, and with Enabled true only non-zero weights
        // do.
        if (!report.Enabled || state.Weight != 0f)
        {
            rowState.Row = report.Table.NewRow();
            // SNo advances only when a row is actually added, so skipped rows leave no gaps in the
            // numbering.
            rowState.Row["SNo"] = state.Total++;
            rowState.Row["Filter"] = state.Title;
            rowState.Row["Chart"] = state.Labels[MapSignCodeToIndex(state.Mode)];
            rowState.Row["Graph"] = graph;
            // The value is formatted with two decimals and then converted back to float, both
            // using the current culture. A slot of 7 becomes 7.00, and a weight of 0.4567 is
            // stored as 0.46.
            rowState.Row["Value"] = Convert.ToSingle(string.Format("{0:f2}", value));
            rowState.Row["Total"] = Convert.ToSingle(string.Format("{0:f2}", state.Weight));
            report.Table.Rows.Add(rowState.Row);
        }
    }

    /// <summary>
    /// Splits the comma list, converts the token at index to a byte and treats any non-zero value
    /// as set, so "1,0,2" gives true at index 2. An index past the end throws
    /// IndexOutOfRangeException, and an empty or non-numeric token throws FormatException. A value
    /// above 255 throws OverflowException, and each of these reaches the caller of
    /// BuildResearchTable.
    /// </summary>
    private static bool IsResearchFlagSet(string values, int index)
    {
        return Convert.ToBoolean(Convert.ToByte(values.Split(',')[index]));
    }

    /// <summary>
    /// Looks for an exact, case-sensitive match. A key that is not found returns 0, the same as the
    /// first entry, so "OverNatalXyz" is treated as the ascendant and an unknown house key as house
    /// 1.
    /// </summary>
    private static int MatchOptionKey(string key, string[] candidates)
    {
        int index = Array.IndexOf(candidates, key);
        return index < 0 ? 0 : index;
    }
}
