/*
 * Turns one template element record into a drawn block on the printed page. PrintChartPage splits
 * the comma-separated element, start and end strings and parses the optional style string into
 * Padding, LabelHeight and a border flag. It then reads the page size for the element name from
 * the database and selects the shared DallaRa.GlobalFunction.ActiveSet before handing the
 * coordinates to one builder method of the partial LeoPrinting class. Dispatch has three tiers:
 * names starting with "Dasha", names ending with "Chart" other than Family, Teva and Transit ones,
 * and an exact-name switch for everything else. Builders read ActiveSet, Padding, LabelHeight and
 * the border setting while they run, so these are set first. Afterwards ActiveSet is cleared and
 * the border setting captured on entry is put back.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// b is the element record: a[0] is the element name, a[1] is a byte that drives set
        /// selection, and a[2] to a[5] hold element-specific numbers that only the branches needing
        /// them read. e and p are "x,y" pairs: e gives (x, y) and p gives (x2, y2), and both go
        /// unchanged to the chosen builder. s is the style string; three text cases also receive it
        /// whole as content.
        /// </summary>
        private void PrintChartPage(string b, string e, string p, string s)
        {
            // Each split keeps empty fields, so ",," yields empty strings that a later
            // Convert.ToByte or ToInt32 rejects with FormatException. A record only needs the
            // indices its branch reads. A switch element such as "SrNo,0" is enough because a[1]
            // is always parsed, while a dasha element needs six fields. Both e and p need at least
            // two fields.
            string[] a = b.Split(new char[] { ',' }), c = e.Split(new char[] { ',' }), d = p.Split(new char[] { ',' });

            // IsSameStyle captures the border setting in force on entry, so the closing call can
            // restore it whatever border code this element's style applied.
            int n = 0; bool IsSameStyle = BordersEnabled; string[] val = null;
            // Padding and LabelHeight are reset on every call, so a value parsed for one element
            // never reaches the next. When the style is skipped or too short, builders see 0.
            Padding = 0;
            LabelHeight = 0;
            // A style string that contains the "*#*" marker is not parsed for layout. Its element
            // is drawn with zero padding, zero label height and the border setting unchanged.
            if (!s.Contains("*#*"))
            {
                // The style is a set of '$'-separated "key:value" pieces that are read by
                // position, not by key. Piece 0 is padding, piece 1 is the border code and the
                // optional piece 2 is the label height. Example: "P:4$B:1$L:20" gives Padding 4, n
                // = 1 and LabelHeight 20.
                val = s.Split(new char[] { '$' });
                // A string with no '$' yields one piece and leaves all three settings at their
                // defaults. Once a second piece exists, the border code becomes mandatory.
                if (val.Length > 1)
                {
                    // An empty padding value such as "P:" keeps Padding at 0 instead of letting
                    // Convert.ToInt32 throw. Each piece must contain a ':', or index [1] is out of
                    // range. Only the text between the first and second colon is used, so "P:4:x"
                    // still reads 4.
                    if (val[0].Split(new char[] { ':' })[1].ToString() != "")
                        Padding = Convert.ToInt32(val[0].Split(new char[] { ':' })[1]);
                    // The border value gets no empty-string check, so "B:" throws FormatException
                    // here, and a non-numeric value does the same.
                    n = Convert.ToInt32(val[1].Split(new char[] { ':' })[1]);
                    // ResolveBorderFlag maps the numeric code to a flag, which applies to this
                    // element only. The flag captured on entry is restored after drawing.
                    SetBordersEnabled(ResolveBorderFlag(n));
                    // The label height is optional, so a two-piece style leaves it at 0. Any
                    // pieces after the third are ignored.
                    if (val.Length > 2)
                        LabelHeight = Convert.ToInt32(val[2].Split(new char[] { ':' })[1]);
                }
            }

            // The zero initialisers are overwritten at once. Only the first two fields of e and p
            // are read, and extra fields are ignored.
            double x = 0d, y = 0d, x2 = 0d, y2 = 0d;
            x = Convert.ToDouble(c[0]);
            y = Convert.ToDouble(c[1]);
            x2 = Convert.ToDouble(d[0]);
            y2 = Convert.ToDouble(d[1]);

            #region ScreenSize change
            // Looks up the page size stored for this element name in the ScreenMaster table of the
            // LeoMaster database. Single quotes in the name are doubled so they stay inside the
            // SQL literal. Because the comparison is LIKE, a '%' or '_' in the name acts as a
            // wildcard rather than a literal character.
            string str = @"Select distinct ScreenSize from [ScreenMaster] where Screens like '" + a[0].Replace("'", "''") + "'";
            // The scalar is turned into text and reused in str. It must have the form
            // "width,height": for example, "595,842" sets PageWidth2 to 595 and PageHeight2 to
            // 842. A value with no comma leaves ss[1] out of range.
            str = DallaRa.DBModule.GetExecuteScalar(str, "LeoMaster", true).ToString();
            string[] ss = str.Split(',');
            PageWidth2 = Convert.ToDouble(ss[0]);
            PageHeight2 = Convert.ToDouble(ss[1]);
            // currentGender takes a[1] for every element, not only for those drawn from gender
            // sets. So a[1] must be a byte from 0 to 255 in every record, or Convert.ToByte
            // throws.
            currentGender = Convert.ToByte(a[1]);
            // BoxWidth is compared with a[1]. Only when the two differ is HasEmptyDate cleared and
            // BoxWidth updated, so the reset happens once per change and not once per element.
            // Example: if BoxWidth starts at 0 and records carry a[1] values of 0, 0 and 1, only
            // the third record clears HasEmptyDate.
            if (BoxWidth != currentGender)
            {
                HasEmptyDate = false;
                BoxWidth = currentGender;
            }
            #endregion ScreenSize change...
            #region DallaRa.GlobalFunction.ActiveSet settings
            // The active data set must be chosen before any builder runs, because builders read
            // the data set from DallaRa.GlobalFunction.ActiveSet. printMode 2 picks the male or
            // female set by the gender byte, printMode 3 always picks the annual set, and every
            // other mode uses nativeSet.
            if (Convert.ToByte(a[1]) == 0 && printMode == 2)
            {
                DallaRa.GlobalFunction.ActiveSet = null; DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.MaleSet;
            }
            else if (Convert.ToByte(a[1]) == 1 && printMode == 2)
            {
                // a[1] is parsed again in each test. In printMode 2, a value other than 0 or 1,
                // such as 2, matches neither gender test.
                DallaRa.GlobalFunction.ActiveSet = null; DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.FemaleSet;
            }
            else if (printMode == 3)
            {
                // The printMode 3 test comes after the two printMode 2 tests and ignores a[1], so
                // any a[1] value selects VarshPhalSet in that mode.
                DallaRa.GlobalFunction.ActiveSet = null; DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.VarshPhalSet;
            }
            else
            {
                // Also reached in printMode 2 when a[1] is neither 0 nor 1, so such records draw
                // from nativeSet.
                DallaRa.GlobalFunction.ActiveSet = null; DallaRa.GlobalFunction.ActiveSet = nativeSet;
            }
            #endregion DallaRa.GlobalFunction.ActiveSet settings...

            // SubName is filled only in the dasha branch, and no other branch reads it.
            string[] SubName = null;
            // Names beginning with "Dasha" are split on '-' and routed by their second segment.
            // For example, "Dasha-CurrentAntar" yields SubName[1] = "CurrentAntar".
            if (a[0].StartsWith("Dasha"))
            {
                // The name must contain a '-'; otherwise SubName has one element and SubName[1]
                // throws. Only the second segment is examined, so a third segment, as in
                // "Dasha-Antar-X", has no effect on routing.
                SubName = a[0].Split(new char[] { '-' });
                #region Vimshottari_Dasha...
                // dashaType and BoxHeight remember a[3] and a[4] from the previous dasha element.
                // When either value changes, both are updated and HasEmptyDate is cleared. This
                // check runs for every dasha element, including header and comment ones whose
                // builders ignore a[3] and a[4], so those records still need numeric a[3] and
                // a[4].
                if (BoxHeight != Convert.ToInt32(a[4]) || dashaType != Convert.ToByte(a[3]))
                {
                    dashaType = Convert.ToByte(a[3]); BoxHeight = Convert.ToInt32(a[4]); HasEmptyDate = false;
                }
                // The second-segment tests run in order and the first match wins. All StartsWith
                // tests come before the EndsWith ones, so a segment such as "AntarHeader" goes to
                // the Antar builder, not to a header builder. "CurrentAntar" does not begin with
                // "Antar", so the Current variants are not taken by the earlier test.
                if (SubName[1].StartsWith("Antar"))
                {
                    // The dasha table builders share one argument layout: a[2] as a signed byte
                    // (-128 to 127), a[3] as a byte, a[4] as an int and a[5] as a byte, followed
                    // by x, 0, y, 0, x2, y2. Example: "Dasha-Antar,0,-1,2,120,3" passes -1, 2, 120
                    // and 3. An a[2] of 200 would throw OverflowException.
                    PrintForwardDashas(Convert.ToSByte(a[2]), Convert.ToByte(a[3]), Convert.ToInt32(a[4]), Convert.ToByte(a[5]), x, 0, y, 0, x2, y2);
                }
                else if (SubName[1].StartsWith("CurrentAntar"))
                {
                    PrintDashasWithDirection(Convert.ToSByte(a[2]), Convert.ToByte(a[3]), Convert.ToInt32(a[4]), Convert.ToByte(a[5]), x, 0, y, 0, x2, y2);
                }
                else if (SubName[1].StartsWith("Pratyantar"))
                {
                    // The Pratyantar and Sookshma pairs mirror the Antar pair: the plain segment
                    // and its "Current"-prefixed variant go to different builders with identical
                    // arguments.
                    PrintDashaSequenceZero(Convert.ToSByte(a[2]), Convert.ToByte(a[3]), Convert.ToInt32(a[4]), Convert.ToByte(a[5]), x, 0, y, 0, x2, y2);
                }
                else if (SubName[1].StartsWith("CurrentPratyantar"))
                {
                    PrintDashaCycle(Convert.ToSByte(a[2]), Convert.ToByte(a[3]), Convert.ToInt32(a[4]), Convert.ToByte(a[5]), x, 0, y, 0, x2, y2);
                }
                else if (SubName[1].StartsWith("Sookshma"))
                {
                    PrintDashaSequenceOne(Convert.ToSByte(a[2]), Convert.ToByte(a[3]), Convert.ToInt32(a[4]), Convert.ToByte(a[5]), x, 0, y, 0, x2, y2);
                }
                else if (SubName[1].StartsWith("CurrentSookshma"))
                {
                    PrintDashaCycleNegative(Convert.ToSByte(a[2]), Convert.ToByte(a[3]), Convert.ToInt32(a[4]), Convert.ToByte(a[5]), x, 0, y, 0, x2, y2);

                }
                else if (SubName[1].EndsWith("Header"))
                {
                    // Header segments are matched by suffix and then by prefix. "LK", "SaiLK" and
                    // "SHeader" prefixes have their own builders, and every other segment ending
                    // in "Header" goes to PrintTevaSection. "SaiLKHeader" does not start with
                    // "LK", so it is not caught by the first test.
                    if (SubName[1].StartsWith("LK"))
                    {
                        // The LK and SaiLK headers read a[2] as an unsigned byte. A negative a[2]
                        // such as "-1", which the table builders accept as a signed byte, throws
                        // OverflowException here.
                        PrintDasaHeader(Convert.ToByte(a[2]), x, 0, y, 0, x2, y2);
                    }
                    else if (SubName[1].StartsWith("SaiLK"))
                    {
                        PrintDashaSection(Convert.ToByte(a[2]), x, 0, y, 0, x2, y2);
                    }
                    else if (SubName[1].StartsWith("SHeader"))
                    {
                        // The SHeader case and the fallback read a[4] before a[3], and both as
                        // bytes. An a[4] above 255, such as 300, passes the earlier int parse in
                        // the cache check but overflows here.
                        PrintLevel1Entry(Convert.ToByte(a[4]), Convert.ToByte(a[3]), x, 0, y, 0, x2, y2);
                    }
                    else
                    {
                        PrintTevaSection(Convert.ToByte(a[4]), Convert.ToByte(a[3]), x, 0, y, 0, x2, y2);
                    }
                }
                else if (SubName[1].EndsWith("Balance"))
                {
                    // Balance segments split four ways by prefix: KP, KaalChakra, Short and the
                    // rest. Three of these read a[2] to a[4] as byte, byte and int. The Short
                    // variant instead uses the full table layout, with a signed a[2] and a
                    // required a[5].
                    if (SubName[1].StartsWith("KP"))
                    {
                        AddKpDashaBalance(Convert.ToByte(a[2]), Convert.ToByte(a[3]), Convert.ToInt32(a[4]), x, 0, y, 0, x2, y2);
                    }
                    else if (SubName[1].StartsWith("KaalChakra"))
                    {
                        AddBalanceDashaPanel(Convert.ToByte(a[2]), Convert.ToByte(a[3]), Convert.ToInt32(a[4]), x, 0, y, 0, x2, y2);
                    }
                    else if (SubName[1].StartsWith("Short"))
                    {
                        PrintChart(Convert.ToSByte(a[2]), Convert.ToByte(a[3]), Convert.ToInt32(a[4]), Convert.ToByte(a[5]), x, 0, y, 0, x2, y2);
                    }
                    else
                    {
                        AddBalanceWithTextBox(Convert.ToByte(a[2]), Convert.ToByte(a[3]), Convert.ToInt32(a[4]), x, 0, y, 0, x2, y2);
                    }
                }
                else if (SubName[1].EndsWith("BalWithout"))
                {
                    // A segment ending in "BalWithout" does not end in "Balance", so it reaches
                    // this test. Every prefix here shares AddBalanceCompact.
                    AddBalanceCompact(Convert.ToByte(a[2]), Convert.ToByte(a[3]), Convert.ToInt32(a[4]), x, 0, y, 0, x2, y2);
                }
                else if (SubName[1].EndsWith("Comment"))
                {
                    // The LK, SaiLK and Yogini comment prefixes draw from the coordinates alone.
                    // Any other prefix chooses its builder by the sign of a[4].
                    if (SubName[1].StartsWith("LK"))
                    {
                        PrintDashaComment2(x, 0, y, 0, x2, y2);
                    }
                    else if (SubName[1].StartsWith("SaiLK"))
                    {
                        PrintCommentBlock(x, 0, y, 0, x2, y2);
                    }
                    else if (SubName[1].StartsWith("Yogini"))
                    {
                        PrintDashaComment(x, 0, y, 0, x2, y2);
                    }
                    else if (Convert.ToInt32(a[4]) > 0)
                    {
                        PrintDashaCommentBlock(Convert.ToByte(a[3]), Convert.ToInt32(a[4]), Convert.ToByte(a[5]), x, 0, y, 0, x2, y2);
                    }
                    else
                    {
                        PrintDashaCommentGrid(Convert.ToByte(a[3]), Convert.ToInt32(a[4]), Convert.ToByte(a[5]), x, 0, y, 0, x2, y2);
                    }
                }
                else if (SubName[1].EndsWith("Comment1"))
                {
                    // A segment ending in "Comment1" does not end in "Comment", so the earlier
                    // test passes it through to here.
                    DrawDashaComment(Convert.ToByte(a[3]), Convert.ToInt32(a[4]), Convert.ToByte(a[5]), x, 0, y, 0, x2, y2);
                }
                else if (SubName[1].EndsWith("LalKitab"))
                {
                    // PrintDashaSection is overloaded. The SaiLK header passes a single byte,
                    // while this LalKitab case passes the full four-value table layout.
                    PrintDashaSection(Convert.ToSByte(a[2]), Convert.ToByte(a[3]), Convert.ToInt32(a[4]), Convert.ToByte(a[5]), x, 0, y, 0, x2, y2);
                }
                else
                {
                    // Any dasha segment not matched above, such as "Dasha-X", is drawn by
                    // PrintDashaTable with the table layout, so it still needs six record fields.
                    PrintDashaTable(Convert.ToSByte(a[2]), Convert.ToByte(a[3]), Convert.ToInt32(a[4]), Convert.ToByte(a[5]), x, 0, y, 0, x2, y2);
                }
                #endregion Vimshottari_Dasha
            }
            else if (a[0].EndsWith("Chart") && !a[0].StartsWith("Family") && !a[0].StartsWith("Teva") && !a[0].StartsWith("Transit"))
            {
                #region Chart...
                // The branch condition excludes Family, Teva and Transit prefixes, so
                // "TransitChart", "FamilyLagnaChart" and "TevaHLagnaChart" reach their switch
                // cases instead. Names such as "LagnaChart_FS" do not end in "Chart" and also go
                // to the switch. currentChartName is set only in this branch, so elements routed
                // by the switch leave the previous value in place.
                currentChartName = a[0];
                // KP is tested first, so a name such as "KPVarshChart" would be drawn by
                // RenderHouseCell rather than by the Varsh builders.
                if (a[0].StartsWith("KP"))
                {
                    RenderHouseCell(Convert.ToByte(a[2]), SelectedTheme, x, 0, y, 0, x2, y2);
                }
                else if (a[0] == "LKVarshChart")
                {
                    // Only the exact name "LKVarshChart" takes this path. It reads a[2] and a[3]
                    // as bytes and passes the StartYear field.
                    PrintSection(Convert.ToByte(a[2]), Convert.ToByte(a[3]), StartYear, x, 0, y, 0, x2, y2);
                }
                else if (a[0].StartsWith("Varsh"))
                {
                    // Varsh charts force VarshPhalSet whatever printMode holds and set
                    // gPackageType to 3. This method clears ActiveSet at its end but does not
                    // restore gPackageType, so later elements still see 3.
                    DallaRa.GlobalFunction.gPackageType = 3; DallaRa.GlobalFunction.ActiveSet = null; DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.VarshPhalSet;
                    // A name containing "Month" anywhere, such as "VarshMonthChart", uses
                    // BuildPlanetBlock. Other Varsh names use BuildSignRow with a literal 0 as the
                    // third argument.
                    if (!a[0].Contains("Month"))
                    {
                        BuildSignRow(Convert.ToByte(a[2]), SelectedTheme, 0, x, 0, y, 0, x2, y2);
                    }
                    else
                    {
                        BuildPlanetBlock(Convert.ToByte(a[2]), SelectedTheme, x, 0, y, 0, x2, y2);
                    }
                }
                else if (a[0].StartsWith("Sai"))
                {
                    // Sai charts always draw from nativeSet, replacing any MaleSet, FemaleSet or
                    // VarshPhalSet chosen earlier.
                    DallaRa.GlobalFunction.ActiveSet = null; DallaRa.GlobalFunction.ActiveSet = nativeSet;
                    RenderChartCell(Convert.ToByte(a[2]), SelectedTheme, x, 0, y, 0, x2, y2);
                }
                else
                {
                    // This repeats the earlier set choice for the remaining charts but leaves out
                    // the printMode 3 case. So in printMode 3 these charts draw from nativeSet
                    // rather than VarshPhalSet.
                    if (Convert.ToByte(a[1]) == 0 && printMode == 2)
                    {
                        DallaRa.GlobalFunction.ActiveSet = null; DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.MaleSet;
                    }
                    else if (Convert.ToByte(a[1]) == 1 && printMode == 2)
                    {
                        DallaRa.GlobalFunction.ActiveSet = null; DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.FemaleSet;
                    }
                    else
                    {
                        DallaRa.GlobalFunction.ActiveSet = null; DallaRa.GlobalFunction.ActiveSet = nativeSet;
                    }
                    // chartStyle comes from a[5] before BuildSignRow runs, so plain chart records
                    // need six fields. The value stays set for later elements.
                    chartStyle = Convert.ToInt32(a[5]);
                    BuildSignRow(Convert.ToByte(a[2]), SelectedTheme, 0, x, 0, y, 0, x2, y2);
                }
                #endregion Chart...
            }
            else
                switch (a[0])
                {
                    // Elements that neither start with "Dasha" nor qualify as charts are matched
                    // here by exact, case-sensitive ordinal name. A name with no case draws
                    // nothing, and the method still clears ActiveSet and restores the border flag.
                    // No case in this switch changes ActiveSet, so each element draws from the set
                    // chosen at the start. Most builders take only the coordinates, with the same
                    // two literal zeros used above.
                    case "SnoVno": AddHeaderBlock(x, 0, y, 0, x2, y2); break;
                    case "SrNo": AddSerialLabel(x, 0, y, 0, x2, y2); break;
                    case "ModelName": AddModelLabel(x, 0, y, 0, x2, y2); break;
                    case "PrintDate": PrintDate(x, 0, y, 0, x2, y2); break;
                    case "M-SnoVno": DrawModelHeader(x, 0, y, 0, x2, y2); break;
                    case "BirthDetails": BuildBirthDetailsBlock(x, 0, y, 0, x2, y2); break;
                    // TransitChart is kept out of the chart branch by its prefix and lands here.
                    // It reads a[2] as a byte and, like BuildSignRow, passes a literal 0 before
                    // the coordinates.
                    case "TransitChart": BuildTransitRow(Convert.ToByte(a[2]), SelectedTheme, 0, x, 0, y, 0, x2, y2); break;
                    case "Panchang": BuildPanchangLayout(x, 0, y, 0, x2, y2); break;
                    case "Avakhada": BuildAvakhadaPanel(x, 0, y, 0, x2, y2); break;
                    case "FamilyAvakhada": BuildFamilyAvakhadaPanel(x, 0, y, 0, x2, y2); break;
                    case "PlanetDegree": BuildPlanetDegreePanel(x, 0, y, 0, x2, y2); break;
                    case "H0PlanetDegree": BuildH0PlanetDegreePanel(x, 0, y, 0, x2, y2); break;
                    case "T_H0PlanetDegree": BuildTransitH0PlanetDegreePanel(x, 0, y, 0, x2, y2); break;
                    case "M-PlanetDegree-I": BuildPlanetDegreePartOne(x, 0, y, 0, x2, y2); break;
                    case "S-PlanetDegree": BuildPlanetDegreeSmall(x, 0, y, 0, x2, y2); break;
                    case "M-PlanetDegree-II": BuildPlanetPanel(x, 0, y, 0, x2, y2); break;
                    case "M-PlanetDegreeSingTabl": AddPlanetTable(x, 0, y, 0, x2, y2); break;
                    case "BirthDetails1": BuildBirthDetailsBlock1(x, 0, y, 0, x2, y2); break;
                    case "Heritage": BuildHeritagePanel(x, 0, y, 0, x2, y2); break;
                    case "SunPosition": BuildDetailsPanel(x, 0, y, 0, x2, y2); break;
                    case "S-SunPosition": BuildSunPositionSmall(x, 0, y, 0, x2, y2); break;
                    // Several labels can share one builder; "Panchang1" and "M-Panchang1", for
                    // example, draw the same panel. Sized variants prefixed "M-" or "S-" are
                    // separate exact names, so a new sized variant needs its own case.
                    case "Panchang1": case "M-Panchang1": BuildPanchangPanel1(x, 0, y, 0, x2, y2); break;
                    case "Panchang2": BuildPanchangPanel(x, 0, y, 0, x2, y2); break;
                    case "PanchangWithoutDasha": BuildPanchangWithoutDasha(x, 0, y, 0, x2, y2); break;
                    case "Calendar": BuildPanchangLayout2(x, 0, y, 0, x2, y2); break;
                    case "BirthChartsHeader": RenderHeaderPrimary(x, 0, y, 0, x2, y2); break;
                    case "LagnaChartsWithDashaHeader": RenderHeaderSecondary(x, 0, y, 0, x2, y2); break;
                    case "AvakhadaChakra": BuildAvakhadaChakra(x, 0, y, 0, x2, y2); break;
                    case "M-AvakhadaChakra": BuildAvakhadaChakraMedium(x, 0, y, 0, x2, y2); break;
                    case "S-AvakhadaChakra": BuildAvakhadaChakraSmall(x, 0, y, 0, x2, y2); break;
                    case "Ghatak": BuildGhatakPanel(x, 0, y, 0, x2, y2); break;
                    case "M-Ghatak": BuildGhatakMedium(x, 0, y, 0, x2, y2); break;
                    case "S-Ghatak": BuildGhatakSmall(x, 0, y, 0, x2, y2); break;
                    case "PlanetDegreeHeader": PrintAstroHeader2(x, 0, y, 0, x2, y2); break;
                    case "Ayanamsa": PrintPlanetPosition(x, 0, y, 0, x2, y2); break;
                    case "RetroCombustRahu": case "M-RetroCombustRahu": PrintRetroCombustRahu(x, 0, y, 0, x2, y2); break;
                    case "ChalitHeader": PrintAstroTitle(x, 0, y, 0, x2, y2); break;
                    case "S-BirthDetailsHeader": PrintAvakhadaTitle(x, 0, y, 0, x2, y2); break;
                    case "S-PlanetDegreeHeader": PrintPocketSizeHeaders(x, 0, y, 0, x2, y2); break;
                    case "S-FamilyIntroHeader": PrintBirthDetail(x, 0, y, 0, x2, y2); break;
                    case "S-GhatakHeader": case "M-GhatakHeader": PrintAstroHeader3(x, 0, y, 0, x2, y2); break;
                    case "S-PanchangHeader": PrintAvakhadaOption(x, 0, y, 0, x2, y2); break;
                    case "M-AvakahadaChakraHeader": case "S-AvakahadaChakraHeader": PrintAstroSubHeader(x, 0, y, 0, x2, y2); break;
                    case "ChalitDegree": PrintBhavaChalitTable(x, 0, y, 0, x2, y2); break;
                    case "M-ChalitDegree": PrintChalitDegreeMedium(x, 0, y, 0, x2, y2); break;
                    case "ChalitDegree1": PrintChalitDegree1(x, 0, y, 0, x2, y2); break;
                    case "S-ChalitDegreeHeader": case "M-ChalitDegreeHeader": PrintChalitDegreeHeader(x, 0, y, 0, x2, y2); break;
                    case "S-ChalitDegree": PrintChalitDegreeSmall(x, 0, y, 0, x2, y2); break;
                    case "Bhava": BuildBhavaGrid(x, 0, y, 0, x2, y2); break;
                    case "Bhava1": BuildHouseGrid(x, 0, y, 0, x2, y2); break;
                    case "TaraChakra": BuildTaraChakraGrid(x, 0, y, 0, x2, y2); break;
                    case "M-TaraChakra": BuildWideChart(x, 0, y, 0, x2, y2); break;
                    case "S-TaraChakra": BuildNarrowChart(x, 0, y, 0, x2, y2); break;
                    case "KarakAvasthaRashmiHeader": ComposeTitleAndRender(x, 0, y, 0, x2, y2); break;
                    case "KarakAwasthaRashmi": RenderJaiminiReport(x, 0, y, 0, x2, y2); break;
                    case "M-KarakAwasthaRashmi": RenderKarakAwasthaMedium(x, 0, y, 0, x2, y2); break;
                    case "S-Karaka": BuildChartGrid(x, 0, y, 0, x2, y2); break;
                    case "KPHeader": RenderKpHeader(x, 0, y, 0, x2, y2); break;
                    case "KPBirthDetails": BuildKpBirthDetails(x, 0, y, 0, x2, y2); break;
                    case "KPBirthDetailsWithSeed": BuildKpBirthDetailsWithSeed(x, 0, y, 0, x2, y2); break;
                    case "KPAyanamsa": BuildKpAyanamsa(x, 0, y, 0, x2, y2); break;
                    case "KPFortuna": PrintKpHeader(x, 0, y, 0, x2, y2); break;
                    case "KPPlanetSub": RenderPlanetTable(x, 0, y, 0, x2, y2); break;
                    case "S-KPPlanetSub": RenderKpPlanetSubSmall(x, 0, y, 0, x2, y2); break;
                    case "KPBhava": RenderKpBhavaTable(x, 0, y, 0, x2, y2); break;
                    case "S-KPBhava": AddPlanetCuspTable(x, 0, y, 0, x2, y2); break;
                    case "SignificatorHeader": AddKpHeaderPage(x, 0, y, 0, x2, y2); break;
                    case "KPHouseSign": AddHouseSignificatorTable(x, 0, y, 0, x2, y2); break;
                    case "S-KPHouseSign": DrawHouseChart(x, 0, y, 0, x2, y2); break;
                    case "KPPlanetSign": DrawPlanetChart(x, 0, y, 0, x2, y2); break;
                    case "S-KPPlanetSign": BuildSignificatorGrid(x, 0, y, 0, x2, y2); break;
                    case "KPRulingPlanet": BuildRulingPlanetsGrid(x, 0, y, 0, x2, y2); break;
                    case "M-KPRulingPlanet": BuildRulingPlanetsGridCompact(x, 0, y, 0, x2, y2); break;
                    case "S-KPRulingPlanet": RenderRulingPlanets(x, 0, y, 0, x2, y2); break;
                    case "KPStarOfOcc": RenderStarOccupancy(x, 0, y, 0, x2, y2); break;
                    case "KPSignStarLord": BuildKpPage(x, 0, y, 0, x2, y2); break;
                    case "KPDepositedInStarSub": PrintKpPage(x, 0, y, 0, x2, y2); break;

                    case "ShodashvargaHeader": PrintShodashvargaSection(x, 0, y, 0, x2, y2); break;
                    case "ShodashvargaTableHeader": PrintAstrologyOptions(x, 0, y, 0, x2, y2); break;
                    case "ShodashvargaInfo": case "M-ShodashvargaInfo": PrintWrappedText(x, 0, y, 0, x2, y2); break;
                    // ShodashvargaBottomHead reads a[2] as an int. The other Shodashvarga cases
                    // ignore a[2] to a[5].
                    case "ShodashvargaBottomHead": PrintShodashvargaCell(Convert.ToInt32(a[2]), x, 0, y, 0, x2, y2); break;
                    case "ShodashvargaTable": AddBorderedChartTable(x, 0, y, 0, x2, y2); break;
                    case "M-ShodashvargaTable-I": AddChartTable(x, 0, y, 0, x2, y2); break;
                    case "M-ShodashvargaTable-II": BuildShodashVargaGrid(x, 0, y, 0, x2, y2); break;
                    case "VargaBhedas": BuildVargaBhedasGrid(x, 0, y, 0, x2, y2); break;
                    case "M-VargaBhedas": BuildVargaBhedasGridMedium(x, 0, y, 0, x2, y2); break;
                    case "VimsopakaStrength": BuildVimsopakaStrength(x, 0, y, 0, x2, y2); break;
                    case "M-VimsopakaStrength": BuildVimsopakaTable(x, 0, y, 0, x2, y2); break;

                    case "FriendshipHeader": RenderHeaderSection(x, 0, y, 0, x2, y2); break;
                    case "ParmanentFriendship": BuildFriendshipTable(x, 0, y, 0, x2, y2); break;
                    case "M-ParmanentFriendship": RenderFriendshipTable(x, 0, y, 0, x2, y2); break;
                    case "S-PermanentFriendshipHeader": RenderHeaderPage(x, 0, y, 0, x2, y2); break;
                    case "S-PermanentFriendship": RenderHouseSignificatorsTable(x, 0, y, 0, x2, y2); break;

                    case "TemporaryFriendship": BuildWideTableT(x, 0, y, 0, x2, y2); break;
                    case "M-TemporaryFriendship": BuildNarrowTableT(x, 0, y, 0, x2, y2); break;

                    case "FiveFoldFriendship": BuildWideTableF(x, 0, y, 0, x2, y2); break;
                    case "M-FiveFoldFriendship": BuildGridCell(x, 0, y, 0, x2, y2); break;
                    case "S-FiveFoldFriendshipHeader": BuildTitleCell(x, 0, y, 0, x2, y2); break;
                    case "S-FiveFoldFriendship": BuildFiveFoldFriendshipSmall(x, 0, y, 0, x2, y2); break;

                    case "ShadbalaHeader": PrintShadBalaSection(x, 0, y, 0, x2, y2); break;
                    case "S-BhavaBalaHeader": PrintShadBalaOptions(x, 0, y, 0, x2, y2); break;
                    case "ShadbalGraphHeader": case "S-ShadbalaGraphHeader": PrintShadbalGraph(x, 0, y, 0, x2, y2); break;

                    case "Shadbal_10Header": PrintAstroRange(x, 0, y, 0, x2, y2); break;
                    case "Shadbal_10": BuildHoroscopePanel(x, 0, y, 0, x2, y2); break;
                    case "Shadbal_Birth": BuildPrintLayout(x, 0, y, 0, x2, y2); break;
                    case "BhavaBala_Birth": BuildBhavaBalaPanel2(x, 0, y, 0, x2, y2); break;
                    case "Shadbal_1Date": BuildShadBalaPanel(x, 0, y, 0, x2, y2); break;
                    case "IshtaPhal_1Date": BuildPrintLayout2(x, 0, y, 0, x2, y2); break;
                    case "BhavaBala_1Date": BuildBhavaBalaGrid(x, 0, y, 0, x2, y2); break;
                    case "ShadbalBhavabalGraphHeader": PrintShadBhavabalaGraph(x, 0, y, 0, x2, y2); break;
                    case "Shadbal": BuildShadbalTable(x, 0, y, 0, x2, y2); break;
                    // The ten Shadbala graph names map to BuildBarGraphCell indices 0 to 9 in the
                    // order listed; for example, "Shadbala_KalaGraph" passes 2. The first name is
                    // spelled "Shadbal_SthanGraph", and only that exact spelling reaches index 0.
                    case "Shadbal_SthanGraph": BuildBarGraphCell(0, x, 0, y, 0, x2, y2); break;
                    case "Shadbala_DigGraph": BuildBarGraphCell(1, x, 0, y, 0, x2, y2); break;
                    case "Shadbala_KalaGraph": BuildBarGraphCell(2, x, 0, y, 0, x2, y2); break;
                    case "Shadbala_ChestaGraph": BuildBarGraphCell(3, x, 0, y, 0, x2, y2); break;
                    case "Shadbala_NaisarGraph": BuildBarGraphCell(4, x, 0, y, 0, x2, y2); break;
                    case "Shadbala_DrikGraph": BuildBarGraphCell(5, x, 0, y, 0, x2, y2); break;
                    case "Shadbala_ShadGraph": BuildBarGraphCell(6, x, 0, y, 0, x2, y2); break;
                    case "Shadbala_RupasGraph": BuildBarGraphCell(7, x, 0, y, 0, x2, y2); break;
                    case "Shadbala_MinGraph": BuildBarGraphCell(8, x, 0, y, 0, x2, y2); break;
                    case "Shadbala_RatioGraph": BuildBarGraphCell(9, x, 0, y, 0, x2, y2); break;

                    case "M-Shadbal": BuildShadbalMedium(x, 0, y, 0, x2, y2); break;
                    case "S-Shadbal": BuildShadbalSmall(x, 0, y, 0, x2, y2); break;

                    case "IshtaPhal": BuildIshtaPhalTable(x, 0, y, 0, x2, y2); break;
                    case "IshtaphalGraph": BuildIshtaPhalGraph(x, 0, y, 0, x2, y2); break;
                    case "M-IshtaPhal": BuildIshtaPhalMedium(x, 0, y, 0, x2, y2); break;
                    case "S-IshtaPhal": BuildIshtaPhalSmall(x, 0, y, 0, x2, y2); break;

                    case "BhavaBala": RenderBhavaBalaTable(x, 0, y, 0, x2, y2); break;
                    case "S-BhavaBala": BuildBhavaBalaPanel(x, 0, y, 0, x2, y2); break;
                    case "BhavabalaGraphHeader": RenderBhavaBalaGraph(x, 0, y, 0, x2, y2); break;
                    // The Bhavabala graph names map to RenderBhavaBalaBarGraph indices 0 to 5:
                    // "Bhavabala_Rupas" passes 4 and "Bhavbal_rankGraph" passes 5. Matching is
                    // exact, including the lower-case letters in the last two names.
                    case "Bhavbal_BhavpatiGraph": RenderBhavaBalaBarGraph(0, x, 0, y, 0, x2, y2); break;
                    case "Bhavbal_BhavDigGraph": RenderBhavaBalaBarGraph(1, x, 0, y, 0, x2, y2); break;
                    case "Bhavbal_BhavDristiGraph": RenderBhavaBalaBarGraph(2, x, 0, y, 0, x2, y2); break;
                    case "Bhavbal_Bhavbalagraph": RenderBhavaBalaBarGraph(3, x, 0, y, 0, x2, y2); break;
                    case "Bhavabala_Rupas": RenderBhavaBalaBarGraph(4, x, 0, y, 0, x2, y2); break;
                    case "Bhavbal_rankGraph": RenderBhavaBalaBarGraph(5, x, 0, y, 0, x2, y2); break;

                    case "M-BhavaBala-I": DrawBhavaBalaFirstHalf(x, 0, y, 0, x2, y2); break;
                    case "M-BhavaBala-II": DrawBhavaBalaSecondHalf(x, 0, y, 0, x2, y2); break;

                    case "Upagrahas": BuildUpagrahaPanel(x, 0, y, 0, x2, y2); break;
                    case "M-Upagrahas": BuildPlanetGrid(x, 0, y, 0, x2, y2); break;
                    case "UpagrahasHeader": RenderUpagrahaSection(x, 0, y, 0, x2, y2); break;
                    case "Pranpada": BuildJaminiGrid(x, 0, y, 0, x2, y2); break;
                    case "M-Pranpada": BuildFirstHalfChart(x, 0, y, 0, x2, y2); break;
                    case "M-Pranpada1": BuildSecondHalfChart(x, 0, y, 0, x2, y2); break;
                    case "PrastharashtakvargaHeader": PrintAshtakChart(x, 0, y, 0, x2, y2); break;
                    case "TrikonaGraph": RenderTrikonaGraph(x, 0, y, 0, x2, y2); break;
                    case "EkadhipatiGraph": RenderEkadhipatyaGraph(x, 0, y, 0, x2, y2); break;
                    case "ShodyaGraph": RenderShodyaGraph(x, 0, y, 0, x2, y2); break;

                    case "SarvashtakGraphHeader": RenderAshtakvargaGraph(x, 0, y, 0, x2, y2); break;
                    case "SarvashtakaGraph": DrawAshtakvargaCell(x, 0, y, 0, x2, y2); break;
                    case "BhinnashtakGraphHeader": DrawAshtakvargaGraph(x, 0, y, 0, x2, y2); break;
                    // The Bhinasthak graph names map to DrawPlanetPositionCell indices 0
                    // (Ascendant) to 7. "Bhinasthak_SaturanGraph" is the spelling that yields 7.
                    case "Bhinasthak_AscendantGraph": DrawPlanetPositionCell(0, x, 0, y, 0, x2, y2); break;
                    case "Bhinasthak_SunGraph": DrawPlanetPositionCell(1, x, 0, y, 0, x2, y2); break;
                    case "Bhinasthak_MoonGraph": DrawPlanetPositionCell(2, x, 0, y, 0, x2, y2); break;
                    case "Bhinasthak_MarsGraph": DrawPlanetPositionCell(3, x, 0, y, 0, x2, y2); break;
                    case "Bhinasthak_MercuryGraph": DrawPlanetPositionCell(4, x, 0, y, 0, x2, y2); break;
                    case "Bhinasthak_JupiterGraph": DrawPlanetPositionCell(5, x, 0, y, 0, x2, y2); break;
                    case "Bhinasthak_VenusGraph": DrawPlanetPositionCell(6, x, 0, y, 0, x2, y2); break;
                    case "Bhinasthak_SaturanGraph": DrawPlanetPositionCell(7, x, 0, y, 0, x2, y2); break;

                    // The eight Bhinnashtak names share one builder, and the index comes from
                    // a[2], not from the name. For example, "Bhinnashtak-Moon,0,2" passes 2, and
                    // nothing checks that a[2] agrees with the name.
                    case "Bhinnashtak-Ascendant": case "Bhinnashtak-Sun": case "Bhinnashtak-Moon":
                    case "Bhinnashtak-Mars": case "Bhinnashtak-Mercury": case "Bhinnashtak-Jupiter":
                    case "Bhinnashtak-Venus": case "Bhinnashtak-Saturn": BuildAshtakGrid(Convert.ToInt32(a[2]), x, 0, y, 0, x2, y2); break;

                    case "M-Bhinnashtak-Ascendant": case "M-Bhinnashtak-Sun": case "M-Bhinnashtak-Moon":
                    case "M-Bhinnashtak-Mars": case "M-Bhinnashtak-Mercury": case "M-Bhinnashtak-Jupiter":
                    // The M- variants follow the same rule, passing a[2] to BuildPrashtaChart.
                    case "M-Bhinnashtak-Venus": case "M-Bhinnashtak-Saturn": BuildPrashtaChart(Convert.ToInt32(a[2]), x, 0, y, 0, x2, y2); break;

                    case "AshtakVargaHeader": RenderAshtakTable(x, 0, y, 0, x2, y2); break;
                    // BuildAshtakGrid is overloaded. This call passes no index, unlike the
                    // Bhinnashtak cases that pass a[2].
                    case "BeforeReduction": BuildAshtakGrid(x, 0, y, 0, x2, y2); break;
                    case "M-BeforeReduction": BuildBeforeReductionMedium(x, 0, y, 0, x2, y2); break;
                    case "S-BeforeReduction": BuildBeforeReductionSmall(x, 0, y, 0, x2, y2); break;

                    case "AfterTrikonaReduction": BuildTrikonaReductionGrid(x, 0, y, 0, x2, y2); break;
                    case "M-AfterTrikonaReduction": BuildTrikonaReductionMedium(x, 0, y, 0, x2, y2); break;

                    case "AfterEkadhipatyaReduction": BuildEkadhipatyaReductionGrid(x, 0, y, 0, x2, y2); break;
                    case "M-AfterEkadhipatyaReduction": BuildEkadhipatyaReductionMedium(x, 0, y, 0, x2, y2); break;
                    case "SodyaPindas": DrawAshtakGrid(x, 0, y, 0, x2, y2); break;
                    case "M-SodyaPindas": DrawAshtakStackGrid(x, 0, y, 0, x2, y2); break;

                    case "AspectPlanet": BuildWideAspectGrid(x, 0, y, 0, x2, y2); break;
                    case "M-AspectPlanet-I": BuildCompactAspectGrid(x, 0, y, 0, x2, y2); break;
                    case "M-AspectPlanet-II": BuildWideAspectGrid2(x, 0, y, 0, x2, y2); break;
                    case "AspectsOnPlanetsHeader": PrintAspectSection(x, 0, y, 0, x2, y2); break;

                    case "AspectHouseHeader": RenderHeaderPanel(x, 0, y, 0, x2, y2); break;
                    case "AspectHouse": BuildAspectGrid(x, 0, y, 0, x2, y2); break;
                    case "M-AspectHouse-I": BuildFirstHalfGrid(x, 0, y, 0, x2, y2); break;
                    case "M-AspectHouse-II": BuildSecondHalfGrid(x, 0, y, 0, x2, y2); break;

                    case "AspectCuspHeader": PrintAspectPage(x, 0, y, 0, x2, y2); break;
                    case "AspectCusp": BuildFullAspectGrid(x, 0, y, 0, x2, y2); break;
                    case "M-AspectCusp-I": BuildHalfAspectGrid(x, 0, y, 0, x2, y2); break;
                    case "M-AspectCusp-II": BuildAspectTable(x, 0, y, 0, x2, y2); break;

                    case "AspectComments": BuildAspectComment(x, 0, y, 0, x2, y2); break;
                    case "M-AspectComments": PrintAspect(x, 0, y, 0, x2, y2); break;

                    case "NativeName": PrintActiveSetName(x, 0, y, 0, x2, y2); break;
                    case "BirthDetails2": BuildBirthDetailsPanel(x, 0, y, 0, x2, y2); break;

                    case "BorderHeading": DrawHeaderBlock(x, 0, y, 0, x2, y2); break;
                    case "BorderHeadingMatching": DrawNameBlock(x, 0, y, 0, x2, y2); break;

                    case "HoroHeader": PrintAstroHeader(x, 0, y, 0, x2, y2); break;

                    case "YogaKarakasTextHeader": PrintYogaKarakasTitle(x, 0, y, 0, x2, y2); break;
                    case "YogaKarakText": case "M-YogaKarakText": PrintYogaKarakas(x, 0, y, 0, x2, y2); break;
                    case "YogaKarakStrength": BuildPlanetStrengthGrid(x, 0, y, 0, x2, y2); break;
                    case "YogaKarak": BuildYogaKarakasGrid(x, 0, y, 0, x2, y2); break;
                    case "YogaKarakDasaStrength": AddYogaKarakasGridPanel(x, 0, y, 0, x2, y2); break;
                    case "M-YogaKarakDasaStrength": AddYogaKarakasRightPanel(x, 0, y, 0, x2, y2); break;

                    case "SudarshanChakraComment": AddSudarshanText(x, 0, y, 0, x2, y2); break;
                    case "SudarshanChakraHeader": AddSudarshanPanel(x, 0, y, 0, x2, y2); break;
                    case "SarvatobhadraChakraComment": AddSarvatobhadraText(x, 0, y, 0, x2, y2); break;
                    case "SarvatobhadraChakraHeader": AddPricesOptionPanel(x, 0, y, 0, x2, y2); break;

                    case "TripapChakra": BuildTripapaGrid(x, 0, y, 0, x2, y2); break;
                    case "M-TripapChakra": BuildTripapaPage(x, 0, y, 0, x2, y2); break;
                    case "ShannadiChakra": BuildChartPanel(x, 0, y, 0, x2, y2); break;

                    // The plain, M- and S- navamsa prediction names all share RenderReadingPage,
                    // so the sized variants draw identical content.
                    case "NavamsaPrediction": case "M-NavamsaPrediction": case "S-NavamsaPrediction": RenderReadingPage(x, 0, y, 0, x2, y2); break;
                    case "NavamsaPredictionHeader": RenderNavamsaReading(x, 0, y, 0, x2, y2); break;

                    case "UserRemarks": RenderSplitPrediction(x, 0, y, 0, x2, y2); break;

                    //Planet Readings
                    case "PlanetPrediction": case "M-PlanetPrediction": case "S-PlanetPrediction": RenderPlanetReadings(x, 0, y, 0, x2, y2); break;
                    case "PlanetReadingHeader": RenderPlanetInHouse(x, 0, y, 0, x2, y2); break;
                    case "HousePrediction": case "M-HousePrediction": case "S-HousePrediction": RenderReadingSections(x, 0, y, 0, x2, y2); break;
                    case "HouseReadingHeader": RenderPlanetInHouseNotes(x, 0, y, 0, x2, y2); break;
                    case "TransitPrediction": case "M-TransitPrediction": case "S-TransitPrediction": PrintGocharReadings(x, 0, y, 0, x2, y2); break;
                    case "TransitReadingHeader": PrintTableHeader(x, 0, y, 0, x2, y2); break;
                    case "DetailedYearlyPrediction": AddYearlyDetailed(x, 0, y, 0, x2, y2); break;
                    case "DetailedYearlyPredictionHeader": AddYearlyPrediction(x, 0, y, 0, x2, y2); break;

                    // Each prediction topic passes the same number to its header builder and its
                    // body builder: Health 1, Finance 2, Profession 3, Education 4 and Family 6.
                    // No case here passes 5.
                    case "HealthPredictionHeader": AddMahaPhalHeader(x, 0, y, 0, x2, y2, 1); break;
                    case "HealthPrediction": AddMonthlyPredictions(x, 0, y, 0, x2, y2, 1); break;
                    case "FinancePredictionHeader": AddMahaPhalHeader(x, 0, y, 0, x2, y2, 2); break;
                    case "FinancePrediction": AddMonthlyPredictions(x, 0, y, 0, x2, y2, 2); break;
                    case "EducationPredictionHeader": AddMahaPhalHeader(x, 0, y, 0, x2, y2, 4); break;
                    case "EducationPrediction": AddMonthlyPredictions(x, 0, y, 0, x2, y2, 4); break;
                    case "ProfessionPredictionHeader": AddMahaPhalHeader(x, 0, y, 0, x2, y2, 3); break;
                    case "ProfessionPrediction": AddMonthlyPredictions(x, 0, y, 0, x2, y2, 3); break;
                    case "FamilyPredictionHeader": AddMahaPhalHeader(x, 0, y, 0, x2, y2, 6); break;
                    case "FamilyPrediction": AddMonthlyPredictions(x, 0, y, 0, x2, y2, 6); break;

                    case "TransitPredictionMonth": RenderMonthlyPredictions(x, 0, y, 0, x2, y2); break;
                    case "TransitReadingDailyHeader": RenderPredictionHeader(x, 0, y, 0, x2, y2); break;
                    case "TransitPredictionDaily": RenderDailyPredictions(x, 0, y, 0, x2, y2); break;
                    case "TransitPredictionDailyNew": RenderMahaPredictions(x, 0, y, 0, x2, y2); break;
                    case "TransitPredictionMonthlyNew": AddMahaPhalWithSections(x, 0, y, 0, x2, y2); break;
                    case "TransitPredictionMonthlyWeekly": AddMahaPhalWithWeekly(x, 0, y, 0, x2, y2); break;

                    case "MahaDasaHeader": AddMahaDasaSummary(x, 0, y, 0, x2, y2); break;
                    // The trailing digits of the name become the last argument: no suffix gives 0
                    // and "MahaDasaPrediction10" gives 10. Only 0, 1, 2, 5, 10, 20 and 30 have
                    // cases, and the M- names pass the same value as their plain twins.
                    case "MahaDasaPrediction": case "M-MahaDasaPrediction": DrawMahaDasas(x, 0, y, 0, x2, y2, 0); break;
                    case "MahaDasaPrediction1": case "M-MahaDasaPrediction1": DrawMahaDasas(x, 0, y, 0, x2, y2, 1); break;
                    case "MahaDasaPrediction2": case "M-MahaDasaPrediction2": DrawMahaDasas(x, 0, y, 0, x2, y2, 2); break;
                    case "MahaDasaPrediction5": case "M-MahaDasaPrediction5": DrawMahaDasas(x, 0, y, 0, x2, y2, 5); break;
                    case "MahaDasaPrediction10": case "M-MahaDasaPrediction10": DrawMahaDasas(x, 0, y, 0, x2, y2, 10); break;
                    case "MahaDasaPrediction20": case "M-MahaDasaPrediction20": DrawMahaDasas(x, 0, y, 0, x2, y2, 20); break;
                    case "MahaDasaPrediction30": case "M-MahaDasaPrediction30": DrawMahaDasas(x, 0, y, 0, x2, y2, 30); break;

                    // The Antar cases follow the same suffix-to-argument rule, with
                    // DrawAntarDasas.
                    case "AntarDasaPrediction": case "M-AntarDasaPrediction": DrawAntarDasas(x, 0, y, 0, x2, y2, 0); break;
                    case "AntarDasaPrediction1": case "M-AntarDasaPrediction1": DrawAntarDasas(x, 0, y, 0, x2, y2, 1); break;
                    case "AntarDasaPrediction2": case "M-AntarDasaPrediction2": DrawAntarDasas(x, 0, y, 0, x2, y2, 2); break;
                    case "AntarDasaPrediction5": case "M-AntarDasaPrediction5": DrawAntarDasas(x, 0, y, 0, x2, y2, 5); break;
                    case "AntarDasaPrediction10": case "M-AntarDasaPrediction10": DrawAntarDasas(x, 0, y, 0, x2, y2, 10); break;
                    case "AntarDasaPrediction20": case "M-AntarDasaPrediction20": DrawAntarDasas(x, 0, y, 0, x2, y2, 20); break;
                    case "AntarDasaPrediction30": case "M-AntarDasaPrediction30": DrawAntarDasas(x, 0, y, 0, x2, y2, 30); break;

                    case "GemSelectionPrediction": PrintGemSelectionPrediction(x, 0, y, 0, x2, y2); break;

                    case "RatnaPower": BuildStrengthTable(x, 0, y, 0, x2, y2); break;
                    case "RatnaDasha": BuildRemedyTable(x, 0, y, 0, x2, y2); break;
                    case "RatnaPowerGraph": BuildBarGraph(x, 0, y, 0, x2, y2); break;
                    case "RatnaDashaPlanetGraph": BuildGraphPanel(x, 0, y, 0, x2, y2); break;
                    case "RatnaSelectionText": PrintGemSelection(x, 0, y, 0, x2, y2); break;
                    case "RatnaVicharPrediction": BuildPredictionPanel(x, 0, y, 0, x2, y2); break;
                    case "RatnaVicharPredictionHeader": PrintPredictionTable(x, 0, y, 0, x2, y2); break;
                    case "RatnaDashaGraphHeader": PrintTitledGraph(x, 0, y, 0, x2, y2); break;

                    case "M-FavourableGems": PrintFavourableGemsMedium(x, 0, y, 0, x2, y2); break;
                    case "S-FavourableGems": PrintFavourableGemsSmall(x, 0, y, 0, x2, y2); break;
                    case "M-GemSelectionPrediction": PrintGemSelectionMedium(x, 0, y, 0, x2, y2); break;
                    case "S-GemSelectionPrediction": PrintGemSelectionSmall(x, 0, y, 0, x2, y2); break;
                    case "S-StoneSelectionHeader": PrintStoneSelectionHeader(x, 0, y, 0, x2, y2); break;
                    case "M-GemSelectionPrediction-I": BuildDashaPage(x, 0, y, 0, x2, y2); break;
                    case "GemWearingIntroHeader": RenderRemediesOption(x, 0, y, 0, x2, y2); break;
                    case "GemWearingIntro": case "M-GemWearingIntro": RenderWearStone(x, 0, y, 0, x2, y2); break;

                    case "GemRemedieTextHeader": PrintRemediesOption(x, 0, y, 0, x2, y2); break;
                    case "GemRemedieText": case "M-GemRemedieText": case "S-GemRemedieText": PrintGemRemediesText(x, 0, y, 0, x2, y2); break;

                    case "SadesatiPeriodTextHeader": RenderSadeSatiOption(x, 0, y, 0, x2, y2); break;
                    case "SadesatiPeriodText": case "M-SadesatiPeriodText": RenderSadeSatiConsiderations(x, 0, y, 0, x2, y2); break;

                    case "GemStoneNak": RenderStoneTable(x, 0, y, 0, x2, y2); break;
                    case "M-GemStoneNak": BuildPrimaryGrid(x, 0, y, 0, x2, y2); break;
                    case "M-GemStoneNakshatra": BuildSecondaryGrid(x, 0, y, 0, x2, y2); break;
                    case "GemStoneMantra": RenderStoneGrid(x, 0, y, 0, x2, y2); break;
                    case "M-GemStoneMantra": RenderStoneGridCompact(x, 0, y, 0, x2, y2); break;
                    case "SadesatiRemedieHeader": PrintSadeSatiOptions(x, 0, y, 0, x2, y2); break;

                    case "SadeSatiPrediction": RenderSadeSati(x, 0, y, 0, x2, y2); break;
                    case "SadeSatiManuPrediction":LayoutRemedies(x, 0, y, 0, x2, y2); break;
                    case "M-SadeSatiPrediction":case "S-SadeSatiPrediction":PrintSadeSatiRemedy(x, 0, y, 0, x2, y2); break;
                    case "SadeSatiPeriod": BuildSadeSatiGrid(x, 0, y, 0, x2, y2); break;
                    case "SadeSatiPeriod3": BuildCyclesGrid(x, 0, y, 0, x2, y2); break;
                    case "M-SadeSatiPeriod": BuildSadeSatiPage(x, 0, y, 0, x2, y2); break;
                    case "S-SadeSatiPeriod": BuildPeriodGrid(x, 0, y, 0, x2, y2); break;
                    case "S-SadeSatiPeriodHeader": PrintSadeSatiPeriod(x, 0, y, 0, x2, y2); break;

                    case "ManglikVicharPrediction": case "M-ManglikVicharPrediction": RenderMainPrediction(x, 0, y, 0, x2, y2); break;
                    case "ManglikVicharHeader": RenderManglikVichar(x, 0, y, 0, x2, y2); break;

                    case "KaalSarpYogaPrediction": case "M-KaalSarpYogaPrediction": PrintKaalSarpReading(x, 0, y, 0, x2, y2); break;
                    case "KaalSarpYogaHeader": RenderKaalSarp(x, 0, y, 0, x2, y2); break;

                    case "FavourablePointsTextHeader": ShowFavourableSummary(x, 0, y, 0, x2, y2); break;
                    case "FavourablePointsText": case "M-FavourablePointsPrediction-I": LayoutBodyText(x, 0, y, 0, x2, y2); break;
                    case "FavourablePoints": BuildListingGrid(x, 0, y, 0, x2, y2); break;
                    case "M-FavourablePointsPrediction-II": BuildFavourablePointsGrid(x, 0, y, 0, x2, y2); break;
                    case "S-FavourablePointsPrediction-II": RenderFavourablePoints(x, 0, y, 0, x2, y2); break;

                    case "YogaPredictionHeader": RenderPopularYogas(x, 0, y, 0, x2, y2); break;
                    case "YogaPrediction": RenderYogaPredictions(x, 0, y, 0, x2, y2); break;
                    case "M-YogaPrediction": RenderPrediction(x, 0, y, 0, x2, y2); break;

                    case "NakshatraPrediction": RenderFullReading(x, 0, y, 0, x2, y2); break;
                    case "M-NakshatraPrediction": BuildNakshatraReading(x, 0, y, 0, x2, y2); break;
                    case "NakshatraReadingHeader": RenderNakshatraTable(x, 0, y, 0, x2, y2); break;

                    case "OnBirthPredictionHeader": AddHeader(x, 0, y, 0, x2, y2); break;
                    case "OnBirthPrediction": AddReadings(x, 0, y, 0, x2, y2); break;

                    case "RudrakshPredictionHeader": BuildRudrakshHeader(x, 0, y, 0, x2, y2); break;
                    case "RudrakshPrediction": BuildRudrakshReading(x, 0, y, 0, x2, y2); break;
                    case "SadesatiPrediction": BuildSadesatiPage(x, 0, y, 0, x2, y2); break;
                    case "SadesatiPredictionHeader": BuildSadesatiHeader(x, 0, y, 0, x2, y2); break;
                    case "PitridoshVicharPrediction": BuildPitridoshPage(x, 0, y, 0, x2, y2); break;
                    case "PitridoshVicharHeader": RenderPitridoshHeader(x, 0, y, 0, x2, y2); break;

                    case "LuckyStonePredictionHeader": DrawGemsPrediction(x, 0, y, 0, x2, y2); break;
                    case "LuckyStonePrediction": RenderGemsReading(x, 0, y, 0, x2, y2); break;

                    // These matching elements take coordinates only and draw from the ActiveSet
                    // chosen from a[1] and printMode; MAstroGraph is the one case in this group
                    // that reads record fields.
                    case "M0BirthDetails": BuildMatchBirthDetails(x, 0, y, 0, x2, y2); break;
                    case "M0PlanetDegree": BuildPlanetTable(x, 0, y, 0, x2, y2); break;
                    case "M0Ashtakoot": BuildAshtakootRow(x, 0, y, 0, x2, y2); break;
                    case "M0ManglikMatch": BuildMatchingRow(x, 0, y, 0, x2, y2); break;
                    case "MatchPredictionHeader": BuildHeaderSection(x, 0, y, 0, x2, y2); break;
                    case "MatchingPrediction": case "M-MatchingPrediction": RenderPredictions(x, 0, y, 0, x2, y2); break;
                    case "MDetailsHeader": RenderPrediction2(x, 0, y, 0, x2, y2); break;
                    case "MDetails": case "M-MDetailsPrediction": RenderPredictionText(x, 0, y, 0, x2, y2); break;
                    case "M1Avakhada": BuildMatchAvakhada(x, 0, y, 0, x2, y2); break;
                    case "M1PlanetaryHeader": PrintMatchHeader(x, 0, y, 0, x2, y2); break;

                    case "AshtakootPrediction": case "M-AshtakootPrediction": BuildMatchingPredictions(x, 0, y, 0, x2, y2); break;
                    case "AshtakootMatchingPrediction": PrintMatchingReport(x, 0, y, 0, x2, y2); break;
                    case "AshtakootGuna": BuildAshtakootGrid(x, 0, y, 0, x2, y2); break;
                    case "AshtakootGraph": BuildBarGraph2(x, 0, y, 0, x2, y2); break;
                    case "M-AshtakootGuna": BuildMatchGrid(x, 0, y, 0, x2, y2); break;
                    case "MFiveFoldFriendship": BuildFriendshipGrid(x, 0, y, 0, x2, y2); break;
                    case "MSodyaPindas": DrawAshtakVargaTable(x, 0, y, 0, x2, y2); break;
                    case "MBeforeRed": BuildAshtakvargaGrid(x, 0, y, 0, x2, y2); break;
                    case "MFavourablePoints": DrawFavourablePointsPanel(x, 0, y, 0, x2, y2); break;
                    case "MRemedieGemsSelection": BuildGemsGrid(x, 0, y, 0, x2, y2); break;
                    case "MKaalSarpYoga": BuildPredictionReport(x, 0, y, 0, x2, y2); break;

                    case "MNumPrediction": BuildNumerologyReport(x, 0, y, 0, x2, y2); break;
                    case "MNavamsaPrediction": BuildReadingReport(x, 0, y, 0, x2, y2); break;
                    case "MPlanetReadingHeader": BuildPlanetInHouseReport(x, 0, y, 0, x2, y2); break;
                    case "MPlanetReading": PrintPlanetReadings(x, 0, y, 0, x2, y2); break;
                    case "MHouseReading": PrintRashiReadings(x, 0, y, 0, x2, y2); break;
                    case "MNakshatraPhal": PrintNakshatraReadings(x, 0, y, 0, x2, y2); break;
                    case "MRashiPhalHeader": PrintNakshatraTable(x, 0, y, 0, x2, y2); break;
                    case "MRashiPhal": PrintNakshatraShlokas(x, 0, y, 0, x2, y2); break;

                    case "MPayaVicharHeader": RenderPayaVicharHeader(x, 0, y, 0, x2, y2); break;
                    case "MPayaVichar": RenderPayaVichar(x, 0, y, 0, x2, y2); break;

                    case "MGanaReadingHeader": RenderNakshatraHeader(x, 0, y, 0, x2, y2); break;
                    case "MGanaReading": RenderNakshatraReading(x, 0, y, 0, x2, y2); break;

                    case "MYoniReadingHeader": RenderNakshatraSubheader(x, 0, y, 0, x2, y2); break;
                    case "MYoniReading": RenderNakshatraYoniReading(x, 0, y, 0, x2, y2); break;

                    case "MMahaDashaReading": BuildPredictionPage(x, 0, y, 0, x2, y2); break;
                    // MAstroGraph reads a[2] and a[3] as bytes for BuildDasaChart, so its record
                    // needs at least four fields.
                    case "MAstroGraph": BuildDasaChart(Convert.ToByte(a[2]), Convert.ToByte(a[3]), x, 0, y, 0, x2, y2); break;
                    case "MPanchang": BuildMatchPanchang(x, 0, y, 0, x2, y2); break;
                    case "M4PlanetDegree": BuildMatchPlanetDegree(x, 0, y, 0, x2, y2); break;
                    case "MatchAyanamsa": AddPlanetRow(x, 0, y, 0, x2, y2); break;
                    case "MatchChalitDegree": BuildChalitPanel(x, 0, y, 0, x2, y2); break;
                    case "MatchTaraChakra": BuildTaraChakraPanel(x, 0, y, 0, x2, y2); break;
                    case "MatchAshtakootMatchingHeader": ShowMatchingHeader(x, 0, y, 0, x2, y2); break;

                    case "MatchKootPredictionHeader": BuildVarnaPanel(x, 0, y, 0, x2, y2); break;
                    case "MatchKootPrediction": RenderKootPrediction(x, 0, y, 0, x2, y2); break;

                    //LalKitab...
                    case "SaiLKBorderHeading": DrawAlternateBorderHeading(x, 0, y, 0, x2, y2); break;
                    // LalKitab switch elements do not pick a set of their own and draw from
                    // whichever set the opening selection made.
                    case "LKBorderHeading": AddBorderedCell(x, 0, y, 0, x2, y2); break;
                    case "LKGaneshShloka": AddHeaderBlock2(x, 0, y, 0, x2, y2); break;
                    case "LKShubhLaabh": AddThreeColumnRow(x, 0, y, 0, x2, y2); break;
                    case "LKGaneshPhoto": AddGaneshjiImage(x, 0, y, 0, x2, y2); break;
                    case "LKHoroHeader": PrintLkHeader(x, 0, y, 0, x2, y2); break;
                    case "LKTopHead": AddPackageLabel(x, 0, y, 0, x2, y2); break;
                    case "SaiLKTopHead": RenderLkVarshSpecial(x, 0, y, 0, x2, y2); break;
                    case "LKHindiHead": AddHindiHeading(x, 0, y, 0, x2, y2); break;
                    case "LKPlanetDegree": RenderLalKitabPlanetDegree(x, 0, y, 0, x2, y2); break;
                    case "M-LKPlanetDegree-I": RenderPlanetTable2(x, 0, y, 0, x2, y2); break;
                    case "M-LKPlanetDegree-II": RenderLalKitabTable(x, 0, y, 0, x2, y2); break;

                    case "LKHousePositionHeader": AddEnglishHeading(x, 0, y, 0, x2, y2); break;
                    case "LKHousePosition": BuildLayout(x, 0, y, 0, x2, y2); break;
                    case "M-LKHousePosition-I": BuildStandardChart(x, 0, y, 0, x2, y2); break;
                    case "M-LKHousePosition-II": BuildStatusChart(x, 0, y, 0, x2, y2); break;

                    case "LKFriendship": RenderFriendshipTable2(x, 0, y, 0, x2, y2); break;
                    case "M-LKFriendship": RenderFriendshipCompactTable(x, 0, y, 0, x2, y2); break;

                    case "LKGrahRasiPhal": RenderGrahaRashiTable(x, 0, y, 0, x2, y2); break;
                    case "M-LKGrahRasiPhal": BuildNatalGrid(x, 0, y, 0, x2, y2); break;
                    case "LKVarshYearHeader": AddYearHeader(x, 0, y, 0, x2, y2); break;
                    case "SaiLKVarshYearHeader": RenderReadingHeader(x, 0, y, 0, x2, y2); break;
                    case "LKVarshPlanet": AddLalKitabPlanetTable(x, 0, y, 0, x2, y2); break;
                    case "LKVarshHouse": AddVarshHouseTable(x, 0, y, 0, x2, y2); break;
                    case "M-LKVarshHouse": AddHouseStatusGrid(x, 0, y, 0, x2, y2); break;
                    case "LKVarshCurrentAgeHeader": AddBirthHeader(x, 0, y, 0, x2, y2); break;

                    case "LKDebtsPredictionHeader": PrintLalKitabDebts(x, 0, y, 0, x2, y2); break;
                    case "LKDebtsPrediction": case "M-LKDebtsPrediction": PrintDebtsPredictions(x, 0, y, 0, x2, y2); break;
                    case "SaiLKDebtsPrediction": RenderDebtsDetail(x, 0, y, 0, x2, y2); break;
                    case "SaiLKDebtsPredictionHeader": RenderDebts(x, 0, y, 0, x2, y2); break;

                    case "LKPlanetaryPredictionHeader": PrintLalKitabTable(x, 0, y, 0, x2, y2); break;
                    case "LKPlanetaryPrediction": case "M-LKPlanetaryPrediction": PrintLalKitabReadings(x, 0, y, 0, x2, y2); break;
                    case "FreeLKPlanetaryPrediction": PrintLalKitabReading(x, 0, y, 0, x2, y2); break;
                    case "SaiLKPlanetaryPredictionHeader": RenderLalKitabNotes(x, 0, y, 0, x2, y2); break;
                    case "SaiLKPlanetaryPrediction": RenderReadings(x, 0, y, 0, x2, y2); break;

                    case "LKTevaHeader": AddNameSection(x, 0, y, 0, x2, y2); break;
                    case "LKTeva": case "M-LKTeva": AddTevaSection(x, 0, y, 0, x2, y2); break;
                    case "SaiLKTeva": RenderTevaSections(x, 0, y, 0, x2, y2); break;
                    case "LKVarshChartsHeader": AddFirstSection(x, 0, y, 0, x2, y2); break;
                    case "SaiLKVarshChartsHeader": PrintSectionFooter(x, 0, y, 0, x2, y2); break;
                    case "LKVarshPredictionHeader": AddVarshHeader(x, 0, y, 0, x2, y2); break;
                    case "LKVarshPrediction": case "M-LKVarshPrediction": AddReadingSection(x, 0, y, 0, x2, y2); break;
                    case "SaiLKVarshPredictionHeader": PrintAgePeriod(x, 0, y, 0, x2, y2); break;
                    case "SaiLKVarshPrediction": PrintLalKitabReading2(x, 0, y, 0, x2, y2); break;

                    case "LKNotePredictionHeader": AddSummarySection(x, 0, y, 0, x2, y2); break;
                    case "LKNotePrediction": case "M-LKNotePrediction": AddNoteSection(x, 0, y, 0, x2, y2); break;
                    case "SaiLKNotesHeader": RenderHeader(x, 0, y, 0, x2, y2); break;
                    case "SaiLKNotePrediction": RenderNote(x, 0, y, 0, x2, y2); break;
                    // PaginatePrediction is the only case that receives just x2 and y2; the start
                    // coordinates are not passed.
                    case "SaiLKPrecautionPrediction": PaginatePrediction(x2, y2);break;
                    case "SaiLKIntroduction": RenderLalKitabPredictions(x, 0, y, 0, x2, y2);break;


                    case "LKIntroductionHeader": AddSpecialPredictionAlt(x, 0, y, 0, x2, y2); break;
                    case "LKIntroduction": case "M-LKIntroduction": AddPredictionParagraphs(x, 0, y, 0, x2, y2); break;
                    case "LKRatnaIntoductionHeader": AddSpecialPrediction(x, 0, y, 0, x2, y2); break;
                    case "LKRatnaIntroduction": AddPredictionSections(x, 0, y, 0, x2, y2); break;

                    //Numerology:
                    case "NumRadicalHeader": PrintHeaderBlock(x, 0, y, 0, x2, y2); break;
                    case "NumRadical": PrintRadicalNumber(x, 0, y, 0, x2, y2); break;
                    case "NumYantra": DrawNumberSquare(x, 0, y, 0, x2, y2); break;
                    case "NumPredictionHeader": PrintRedicalSection(x, 0, y, 0, x2, y2); break;
                    case "NumPrediction": case "M-NumPrediction": PrintPredictionSection(x, 0, y, 0, x2, y2); break;
                    case "FreeNumPrediction": PrintPredictionPair(x, 0, y, 0, x2, y2); break;
                    case "NumNamePredictionHeader": PrintNameSection(x, 0, y, 0, x2, y2); break;
                    case "NumNamePrediction": case "M-NumNamePrediction": PrintNameNumerology(x, 0, y, 0, x2, y2); break;
                    case "NumRemediesPredictionHeader": RenderRemedies(x, 0, y, 0, x2, y2); break;
                    case "NumRemediePrediction": case "M-NumRemediePrediction": RenderNumerologyPages(x, 0, y, 0, x2, y2); break;
                    case "NumGraph": RenderBarGraph(x, 0, y, 0, x2, y2); break;
                    case "NumerologyLifeGraphTextHeader": RenderNumerologyHeader(x, 0, y, 0, x2, y2); break;
                    case "NumGraphText": case "M-NumGraphText": RenderNumGraphText(x, 0, y, 0, x2, y2); break;
                    case "NumAgeYear": RenderFavoritesGrid(x, 0, y, 0, x2, y2); break;

                    case "LoshuPredictionHeader": RenderLoshuRemedies(x, 0, y, 0, x2, y2); break;
                    case "LoshuPrediction": RenderLoshuPredictions(x, 0, y, 0, x2, y2); break;

                    //Horary
                    case "HoraryAnalysis": BuildHoraryAnalysis(x, 0, y, 0, x2, y2); break;
                    case "M-HoraryAnalysis": BuildHoraryAnalysisMedium(x, 0, y, 0, x2, y2); break;
                    case "HoraryPrediction": BuildHoraryPanel(x, 0, y, 0, x2, y2); break;

                    //Varshphal
                    case "VBirthDetail": BuildVarshBirthDetail(x, 0, y, 0, x2, y2); break;
                    case "VAvakhada": BuildAvakhadaGrid(x, 0, y, 0, x2, y2); break;
                    case "VPlanetDegree": BuildVarshPlanetDegree(x, 0, y, 0, x2, y2); break;
                    case "M-VPlanetDegNatal": BuildVarshNatalDegree(x, 0, y, 0, x2, y2); break;
                    case "M-VPlanetDegProgressed": BuildVarshProgressedDegree(x, 0, y, 0, x2, y2); break;

                    case "VHarshaBala": BuildHarshaBala(x, 0, y, 0, x2, y2); break;
                    case "M-VHarshaBala": BuildHarshaBalaMedium(x, 0, y, 0, x2, y2); break;
                    case "VPanchvargeeyaBala": BuildPanchvargeeyaBala(x, 0, y, 0, x2, y2); break;
                    case "VVarsheshwar": BuildVarsheshwar(x, 0, y, 0, x2, y2); break;
                    case "VFriendship": BuildVarshFriendship(x, 0, y, 0, x2, y2); break;
                    case "M-VFriendship": BuildVarshFriendshipMedium(x, 0, y, 0, x2, y2); break;
                    case "VDwadasvarga": BuildDwadasvarga(x, 0, y, 0, x2, y2); break;
                    case "M-VDwadasvarga": BuildDwadasvargaGrid(x, 0, y, 0, x2, y2); break;
                    case "VDwadasvargeeya": BuildVarshPhalGrid(x, 0, y, 0, x2, y2); break;
                    case "M-VDwadasvargeeya": BuildVargaGrid(x, 0, y, 0, x2, y2); break;
                    case "VSahamText": case "M-VSahamText": BuildPrintTextBlocks(x, 0, y, 0, x2, y2); break;
                    case "VSahamPage1": BuildSahamTable(x, 0, y, 0, x2, y2); break;
                    case "M-VSahamPage1": BuildSahamTableMedium(x, 0, y, 0, x2, y2); break;
                    case "VSahamPage2": BuildSahamPage2(x, 0, y, 0, x2, y2); break;
                    case "M-VSahamPage2": BuildSahamPage2Medium(x, 0, y, 0, x2, y2); break;
                    case "VSahamHeader": BuildSahamSections(x, 0, y, 0, x2, y2); break;

                    case "VarsheshPredictionHeader": PrintVarsheshHeader(x, 0, y, 0, x2, y2); break;
                    case "VarsheshPrediction": case "M-VarsheshPrediction": PrintReadingNotesType2(x, 0, y, 0, x2, y2); break;
                    case "MunthaPredictionHeader": PrintMunthaHeader(x, 0, y, 0, x2, y2); break;
                    case "MunthaPrediction": case "M-MunthaPrediction": PrintReadingNotesType0(x, 0, y, 0, x2, y2); break;
                    case "MuntheshPredictionHeader": PrintMuntheshHeader(x, 0, y, 0, x2, y2); break;
                    case "MuntheshPrediction": case "M-MuntheshPrediction": PrintReadingNotesType1(x, 0, y, 0, x2, y2); break;
                    case "VarshLagneshPredictionHeader": PrintVarshLagneshHeader(x, 0, y, 0, x2, y2); break;
                    case "VarshLagneshPrediction": case "M-VarshLagneshPrediction": PrintReadingNotesType3(x, 0, y, 0, x2, y2); break;
                    case "VYogaPredictionHeader": PrintVarshYogaHeader(x, 0, y, 0, x2, y2); break;
                    case "VYogaPrediction": case "M-VYogaPrediction": PrintYogaSection(x, 0, y, 0, x2, y2); break;
                    case "VMonthPlnDeg": BuildPlanetTable2(x, 0, y, 0, x2, y2); break;
                    case "VMonthNumber": case "M-VMonthNumber": AddPredictionBlock(x, 0, y, 0, x2, y2); break;
                    case "VMonthPred": case "M-VMonthPred": BuildPredictionText(x, 0, y, 0, x2, y2); break;
                    case "V12MonthPredictionHeader": BuildHeaderTable(x, 0, y, 0, x2, y2); break;
                    case "V12MonthPrediction": case "M-V12MonthPrediction": BuildMonthlyPredictions(x, 0, y, 0, x2, y2); break;

                    //Muhurta:
                    case "MuCategoryHeader": BuildCategoryPanel(x, 0, y, 0, x2, y2); break;
                    case "MuFromToDateTime": BuildMuhurtaPanel(x, 0, y, 0, x2, y2); break;
                    case "MuCityDetails": BuildBirthPanel(x, 0, y, 0, x2, y2); break;
                    case "NativeBirthHeader": BuildMuhurtaPanel2(x, 0, y, 0, x2, y2); break;
                    case "Native1BirthDetails": BuildFirstNativeDetails(x, 0, y, 0, x2, y2); break;
                    case "M-Native1BirthDetails": BuildFirstNativeDetailsMedium(x, 0, y, 0, x2, y2); break;
                    case "Native2BirthDetails": BuildSecondNativeDetails(x, 0, y, 0, x2, y2); break;
                    case "M-Native2BirthDetails": BuildSecondNativeDetailsMedium(x, 0, y, 0, x2, y2); break;
                    case "MuBestTimes": BuildPrintGrid(x, 0, y, 0, x2, y2); break;
                    case "M-MuBestTimes": BuildMuhurtaTable(x, 0, y, 0, x2, y2); break;
                    case "AuspiciousDateHeader": BuildMuhurtaHeader(x, 0, y, 0, x2, y2); break;
                    case "MuGraph": BuildKundliGrid(x, 0, y, 0, x2, y2); break;
                    case "M-MuGraph": BuildDateGrid(x, 0, y, 0, x2, y2); break;
                    case "MuBestTimesOnADay": BuildDetailPanel(x, 0, y, 0, x2, y2); break;
                    case "M-MuBestTimesOnADay": BuildPage(x, 0, y, 0, x2, y2); break;
                    case "AuspiciousTimeHeader": BuildMuhurtaSubHeader(x, 0, y, 0, x2, y2); break;
                    case "MuBestTimesOnADayHeader": AddMuhurtaBlock(x, 0, y, 0, x2, y2); break;

                    // BuildHeaderSection is overloaded. MuTimeKundli passes a[2] and a[3] as
                    // bytes, while MatchPredictionHeader passes coordinates only.
                    case "MuTimeKundli": BuildHeaderSection(Convert.ToByte(a[2]), Convert.ToByte(a[3]), x, 0, y, 0, x2, y2); break;
                    case "MuTimeGraph": BuildSummaryPage(x, 0, y, 0, x2, y2); break;
                    case "MuGradeDetails": AddGradeGrid(x, 0, y, 0, x2, y2); break;
                    case "MuhurtaReport": LayoutThreeColumnPages(x, 0, y, 0, x2, y2); break;
                    case "MuReport0": LayoutTwoColumnPages(x, 0, y, 0, x2, y2); break;
                    case "MuReport1": BuildPage2(x, 0, y, 0, x2, y2); break;
                    case "MuReport2": BuildMuhurtaReportPage(x, 0, y, 0, x2, y2); break;
                    case "MuMaleFemaleReport": BuildHoroscopeGrid(x, 0, y, 0, x2, y2); break;
                    case "MuReport3": BuildMuhurtaReport3(x, 0, y, 0, x2, y2); break;
                    case "MuReport4": BuildMuhurtaReport4(x, 0, y, 0, x2, y2); break;
                    case "MuReport_FP": BuildCalendarPage(x, 0, y, 0, x2, y2); break;
                    // MuImportant_FP needs a[2] to a[5], each parsed as a byte (0 to 255).
                    case "MuImportant_FP": BuildMuhurtaReport(Convert.ToByte(a[2]), Convert.ToByte(a[3]), Convert.ToByte(a[4]), Convert.ToByte(a[5]), x, 0, y, 0, x2, y2); break;
                    case "Jain_MuImportant":BuildJainImportantMuhurta(x, 0, y, 0, x2, y2); break;
                    // The FP and Jain tribal-shuddhi sheets share BuildMuhurthaSheet and differ
                    // only in the trailing 0 or 1.
                    case "MuTribalShuddhi_FP": BuildMuhurthaSheet(x, 0, y, 0, x2, y2,0); break;
                    case "Jain_MuTribalShuddhi": BuildMuhurthaSheet(x, 0, y, 0, x2, y2,1); break;
                    case "MuImportant_Calendar": BuildImportantMuhurtaCalendar(x, 0, y, 0, x2, y2); break;
                    case "MuTribalShuddhi_FS": BuildMuhurtaGrid2(x, 0, y, 0, x2, y2); break;
                    case "MuReport_FS": RenderPanchangPage(x, 0, y, 0, x2, y2); break;
                    case "MuImportant_FS": BuildImportantMuhurtaSheet(x, 0, y, 0, x2, y2); break;
                    case "PanchMuhurtaMF": BuildMuhurtaGrid(x, 0, y, 0, x2, y2); break;
                    case "PanchImportantMuhurta": BuildImportantMuhurtaList(x, 0, y, 0, x2, y2); break;
                    case "PanchImportantMuhurta1": BuildImportantMuhurtaList1(x, 0, y, 0, x2, y2); break;
                    case "PanchImportantMuhurta2": BuildImportantMuhurtaList2(x, 0, y, 0, x2, y2); break;
                    case "PanchMarriageMu": AddMuhurtaReport(x, 0, y, 0, x2, y2); break;
                    case "Jain_MuReport": PrintMuhurtaPanel(x, 0, y, 0, x2, y2); break;

                    //Astrograph
                    case "AstroGraph": DrawMonthGraph(Convert.ToByte(a[2]), Convert.ToByte(a[3]), x, 0, y, 0, x2, y2); break;
                    // DrawMonthGraph is overloaded. These three names add a[4] as an int, while
                    // AstroGraph and AstroGraphYearly pass only a[2] and a[3]. The matching header
                    // names pass the same a[4] to PrintOptionLabel, so a header and its graph
                    // share one a[4] value.
                    case "AstroHealth":case "AstroFinance": case "AstroEmotion": DrawMonthGraph(Convert.ToByte(a[2]), Convert.ToByte(a[3]), Convert.ToInt32(a[4]), x, 0, y, 0, x2, y2); break;
                    case "AstroHealthHeader": case "AstroFinanceHeader": case "AstroEmotionHeader": PrintOptionLabel(Convert.ToInt32(a[4]), x, 0, y, 0, x2, y2); break;
                    case "M-AstroGraph":DrawHalfMonthGraph(Convert.ToByte(a[2]), Convert.ToByte(a[3]), x, 0, y, 0, x2, y2); break;
                    case "AstroGraphNoteHeader":DrawAstrologyTitle(x, 0, y, 0, x2, y2); break;
                    case "AstroGraphNote":DrawNoteText(x, 0, y, 0, x2, y2); break;
                    case "AstroGraphNoteBottom":AddHoroscopeGridOne(x, 0, y, 0, x2, y2); break;
                    case "M-AstroGraphNoteBottom":AddHoroscopeGridTwo(x, 0, y, 0, x2, y2); break;

                    // AstroGraphYearly makes the same call as AstroGraph, so nothing in this
                    // dispatch tells the two apart.
                    case "AstroGraphYearly":DrawMonthGraph(Convert.ToByte(a[2]), Convert.ToByte(a[3]), x, 0, y, 0, x2, y2); break;

                    //Ephemeries
                    case "MoonReport": BuildMoonReport(x, 0, y, 0, x2, y2); break;
                    case "PlanetRetroCombustReportTemplate": BuildRetroCombustReport(x, 0, y, 0, x2, y2); break;

                    case "PlanetEntryReportTemplate": BuildPlanetEntryReport(x, 0, y, 0, x2, y2); break;

                    case "EphemeriesMoonReport": BuildEphemerisMoonReport(x, 0, y, 0, x2, y2); break;
                    case "EphemeriesNepaliMoonReport": BuildNepaliMoonReport(x, 0, y, 0, x2, y2); break;
                    case "EphemeriesPlanetReportTemplate": BuildEphemerisPlanetReport(x, 0, y, 0, x2, y2); break;
                    case "EphemeriesPlanetPunjabiBenReportTemplate": BuildEphemerisRegionalReport(x, 0, y, 0, x2, y2); break;
                    case "EphemeriesPlanetReport1Template": BuildEphemerisPlanetReport1(x, 0, y, 0, x2, y2); break;
                    case "EphemeriesPlanetTamilKeralaTemplate": BuildEphemerisSouthernReport(x, 0, y, 0, x2, y2); break;
                    case "PanchangReport": BuildPanchangReport(x, 0, y, 0, x2, y2); break;
                    case "RahuKaalReport": BuildRahuKaalReport(x, 0, y, 0, x2, y2); break;
                    case "RahuKaalReportMultipleCity": BuildRahuKaalMultiCity(x, 0, y, 0, x2, y2); break;
                    case "RahuKaalReportMultipleCity_FP": BuildRahuKaalMultiCityAlmanac(x, 0, y, 0, x2, y2); break;
                    case "RahuKaalReportMultipleCity_FS": BuildRahuKaalMultiCityCompact(x, 0, y, 0, x2, y2); break;
                    case "AscendantReport": BuildPanchangPage(x, 0, y, 0, x2, y2); break;
                    case "AscendantReportPortrait": BuildAscendantPortrait(x, 0, y, 0, x2, y2); break;
                    case "AscendantReportPortrait_FP": BuildAscendantPortraitAlmanac(x, 0, y, 0, x2, y2); break;
                    case "Jain_AscendantReportPortrait": BuildJainAscendantPortrait(x, 0, y, 0, x2, y2); break;
                    case "AscendantReportPortrait_FS": BuildAscendantPortraitCompact(x, 0, y, 0, x2, y2); break;

                    case "PanchangReport4TemplateHeader": BuildPanchangReportHeader(x, 0, y, 0, x2, y2); break;
                    case "PanchangReport4MonthTemplate": BuildPanchangMonthReport(x, 0, y, 0, x2, y2); break;
                    case "SomBhaumShaniPradoshTemplate": BuildPradoshReport(x, 0, y, 0, x2, y2); break;

                    case "PanchSRSSReport": BuildSunTimesGrid(x, 0, y, 0, x2, y2); break;
                    case "PanchSROnLatitude": BuildPanchangGrid2(x, 0, y, 0, x2, y2); break;
                    case "TenthHouseReport": BuildTenthHouseReport(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude": LayoutPage(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude1": BuildHoroscopePage(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude2": BuildPrintLayout3(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude3": BuildAscendantTable(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude4": BuildAscendantTable2(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude5": RenderPage(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude6": BuildPage3(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude7": BuildAscendantPage(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude8": BuildAscendantPage2(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude9": BuildTimeTable(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude10": DrawTable(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude11": BuildChartGrid2(x, 0, y, 0, x2, y2); break;

                    case "AscEndingOnUjjainVsLat": BuildAscEndingByLatitude(x, 0, y, 0, x2, y2); break;
                    case "AscEndingOnUjjainVsOthers": BuildAscEndingByCity(x, 0, y, 0, x2, y2); break;
                    case "AscEndingDelhiVsOtherCity_FP": BuildAscEndingCityAlmanac(x, 0, y, 0, x2, y2); break;
                    case "Bhadra_FP": BuildBhadraAlmanac(x, 0, y, 0, x2, y2); break;
                    case "GandMoolPanchak_FP": BuildGandMoolAlmanac(x, 0, y, 0, x2, y2); break;
                    case "Bhadra_GandMoolHeader_FP": RenderHoroscopeBlock(x, 0, y, 0, x2, y2); break;

                    case "SarvarthSiddhiYoga_FP":BuildSarvarthSiddhiAlmanac(x, 0, y, 0, x2, y2); break;
                    case "Jain_SarvarthSiddhiYoga":BuildJainSarvarthSiddhi(x, 0, y, 0, x2, y2); break;
                    case "Jain_PanchKalyanak":RenderFestivalChart(x, 0, y, 0, x2, y2); break;
                    case "MasikParv_FP":BuildFestivalCalendar(x, 0, y, 0, x2, y2); break;
                    case "FestivalsVrat_FP":BuildFestivalsVratAlmanac(x, 0, y, 0, x2, y2); break;
                    case "Jain_MasikParv":BuildJainMasikParv(x, 0, y, 0, x2, y2); break;
                    case "Jain_FestivalsVrat":BuildJainFestivalsVrat(x, 0, y, 0, x2, y2); break;
                    // Jain_OthersFestivals reads a[2] to a[5] as bytes, so its record needs six
                    // fields.
                    case "Jain_OthersFestivals":BuildJainOtherFestivals(Convert.ToByte(a[2]), Convert.ToByte(a[3]), Convert.ToByte(a[4]), Convert.ToByte(a[5]), x, 0, y, 0, x2, y2); break;
                    
                    case "RasiEntryRetroCombust_FP":BuildRasiEntryAlmanac(x, 0, y, 0, x2, y2); break;
                    case "AscEndingDelhiVsOtherCity_FS":BuildAscEndingCityCompact(x, 0, y, 0, x2, y2); break;
                    case "RasiEntryTemplate":BuildRasiEntryReport(x, 0, y, 0, x2, y2); break;
                    case "PlanetRetroCombustTemplate":BuildPlanetTable3(x, 0, y, 0, x2, y2); break;
                    case "Bhadra_FS":BuildPanchangPrintLayout(x, 0, y, 0, x2, y2); break;
                    case "LagnaChart_FS":AddChartCard(x, 0, y, 0, x2, y2); break;
                    case "LagnaChartDateHeader_FS":AddDateAndTimeCard(x, 0, y, 0, x2, y2); break;

                    // Each _JS name and its _JS_New twin map to different builders, so changing
                    // one layout leaves the other untouched.
                    case "AscEndingDelhiVsOtherCity_JS":BuildAscEndingCityExtended(x, 0, y, 0, x2, y2); break;
                    case "AscEndingOnUjjainVsYear":BuildAscEndingByYear(x, 0, y, 0, x2, y2); break;
                    case "AscEndingOnUjjainVsYear_JS":BuildAscEndingByYearExtended(x, 0, y, 0, x2, y2); break;
                    case "AscEndingOnUjjainVsLat_JS":BuildAscEndingByLatitudeExtended(x, 0, y, 0, x2, y2); break;
                    case "TenthHouseReport_JS":BuildTenthHouseReportExtended(x, 0, y, 0, x2, y2); break;
                    case "TenthHouseReport_JS_New":BuildTenthHouseReportExtendedNew(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude_JS":BuildAscendantOnLatitudeExtended(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude_JS_New":BuildAscendantOnLatitudeExtendedNew(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude1_JS":BuildAscendantOnLatitude1Extended(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude1_JS_New":BuildAscendantOnLatitude1ExtendedNew(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude2_JS":BuildAscTablePage(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude2_JS_New":BuildPrintPage(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude3_JS":BuildPrintLayout4(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude3_JS_New":BuildAscendantPage3(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude4_JS":BuildAscendantOnLatitude4Extended(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude4_JS_New":BuildPrintLayout6(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude5_JS":BuildAscendantOnLatitude5Extended(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude5_JS_New":BuildPrintLayout7(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude6_JS":BuildAscendantOnLatitude6Extended(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude6_JS_New":BuildAscendantGrid(x, 0, y, 0, x2, y2); break;
                    // RenderChart is overloaded. This case passes coordinates only, while the H7
                    // dasha templates pass the four-value dasha layout.
                    case "AscendantOnLatitude7_JS":RenderChart(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude7_JS_New":BuildAscendantGrid2(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude8_JS":BuildAscendantOnLatitude8Extended(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude8_JS_New":BuildAscendantOnLatitude8ExtendedNew(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude9_JS":BuildAscendantOnLatitude9Extended(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude9_JS_New":BuildAscendantOnLatitude9ExtendedNew(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude10_JS":BuildAscendantOnLatitude10Extended(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude10_JS_New":BuildAscendantOnLatitude10ExtendedNew(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude11_JS":BuildAscendantOnLatitude11Extended(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude11_JS_New":RenderChart2(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude12_JS":BuildPrintLayout5(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude12_JS_New":BuildTablePage(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude13_JS":BuildAscendantOnLatitude13Extended(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude13_JS_New":BuildAscendantOnLatitude13ExtendedNew(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude14_JS":BuildAscendantOnLatitude14Extended(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude14_JS_New":BuildAscendantOnLatitude14ExtendedNew(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude15_JS":BuildAscendantOnLatitude15Extended(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude15_JS_New":BuildPrintLayout8(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude16_JS":BuildAscendantOnLatitude16Extended(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude16_JS_New":BuildPrintLayout9(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude17_JS":BuildAscendantOnLatitude17Extended(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude17_JS_New":BuildChartLayout(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude18_JS":BuildTableGrid(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude18_JS_New":BuildAscTablePage2(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude19_JS":BuildAscendantOnLatitude19Extended(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude19_JS_New":BuildAscTableReport(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude20_JS":BuildAscendantOnLatitude20Extended(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude20_JS_New":BuildAscTablePanel(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude21_JS":BuildAscendantOnLatitude21Extended(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude21_JS_New":BuildAscendantOnLatitude21ExtendedNew(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude22_JS":BuildAscendantOnLatitude22Extended(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude22_JS_New":BuildAscendantOnLatitude22ExtendedNew(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude23_JS":BuildAscendantOnLatitude23Extended(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude23_JS_New":BuildAscendantOnLatitude23ExtendedNew(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude24_JS":BuildAscendantOnLatitude24Extended(x, 0, y, 0, x2, y2); break;
                    case "AscendantOnLatitude24_JS_New":BuildAscendantOnLatitude24ExtendedNew(x, 0, y, 0, x2, y2); break;


                    case "DailyPanchang": BuildDailyPanchang(x, 0, y, 0, x2, y2); break;
                    case "Panchang1Report": BuildPanchangReport1(x, 0, y, 0, x2, y2); break;
                    case "Panchang2Report": BuildPanchangReport2(x, 0, y, 0, x2, y2); break;
                    case "EphemeriesReport": BuildEphemerisReport(x, 0, y, 0, x2, y2); break;
                    case "EphemeriesReport_FP": BuildEphemerisReportAlmanac(x, 0, y, 0, x2, y2); break;
                    case "EphemeriesReport_FS": BuildEphemerisReportCompact(x, 0, y, 0, x2, y2); break;
                    case "YearMonthHeader_FS": BuildYearMonthHeader(x, 0, y, 0, x2, y2); break;
                    case "NakSubLordReport": BuildNakshatraSubLordReport(x, 0, y, 0, x2, y2); break;
                    case "EphemeriesFestivalReportTemplate": BuildEphemerisFestivalReport(x, 0, y, 0, x2, y2); break;
                    case "EphemeriesHeaderTemplate": BuildEphemerisHeader(x, 0, y, 0, x2, y2); break;
                    case "EclipseTemplate": BuildEclipseReport(x, 0, y, 0, x2, y2); break;
                    case "EkadashiFestivalReport": BuildPanchangGrid3(x, 0, y, 0, x2, y2); break;
                    case "SankrantiReport": BuildSankrantiReport(x, 0, y, 0, x2, y2); break;
                    case "PurnimaReport": BuildPurnimaReport(x, 0, y, 0, x2, y2); break;
                    case "SatyanarayanaVratReport": BuildSatyanarayanaReport(x, 0, y, 0, x2, y2); break;
                    case "AmavasyaReport": BuildAmavasyaReport(x, 0, y, 0, x2, y2); break;
                    case "GaneshChaturthiVratReport": BuildPanchangPage2(x, 0, y, 0, x2, y2); break;
                    case "PradoshVratReport": BuildPradoshPrintGrid(x, 0, y, 0, x2, y2); break;
                    case "KalashtamiVratReport": BuildKalashtamiReport(x, 0, y, 0, x2, y2); break;
                    case "DurgashtamiVratReport": BuildDurgashtamiReport(x, 0, y, 0, x2, y2); break;
                    case "ShivaratriVratReport": BuildShivaratriReport(x, 0, y, 0, x2, y2); break;
                    case "PanchFestivalsList": BuildFestivalsList(x, 0, y, 0, x2, y2); break;
                    case "JainFestivals": BuildJainFestivals(x, 0, y, 0, x2, y2); break;
                    case "JainAshtamiReport": BuildJainAshtamiReport(x, 0, y, 0, x2, y2); break;
                    case "JainChodasReport": BuildJainChodasReport(x, 0, y, 0, x2, y2); break;
                    case "RohiniVratReport": BuildRohiniVratReport(x, 0, y, 0, x2, y2); break;
                    case "SikhaFestivals": BuildSikhFestivals(x, 0, y, 0, x2, y2); break;
                    case "Jayanti": BuildPanchangLayout3(x, 0, y, 0, x2, y2); break;
                    case "PanchImpFestivalsList": BuildImportantFestivalsList(x, 0, y, 0, x2, y2); break;
                    case "MuslimMonth": BuildMuslimMonths(x, 0, y, 0, x2, y2); break;
                    case "MuslimFestivals": BuildMuslimFestivals(x, 0, y, 0, x2, y2); break;
                    case "ChristianFestivals": BuildPanchangGrid4(x, 0, y, 0, x2, y2); break;
                    case "PanchBottom": BuildCompareBlock(x, 0, y, 0, x2, y2); break;

                    // UserHeader and UserPrediction also receive the raw style string s. A style
                    // containing "*#*" skips layout parsing but still reaches these builders
                    // unchanged.
                    case "UserHeader": RenderPredictionBlock(x, 0, y, 0, x2, y2, s); break;
                    case "UserPrediction": RenderUserPrediction(x, 0, y, 0, x2, y2, s); break;

                    //Web:
                    case "BorderHeadingForWeb": BuildPageLayout(x, 0, y, 0, x2, y2); break;
                    case "FamilyChartHeader": PrintBirthHeader(x, 0, y, 0, x2, y2); break;
                    case "FamilyChartBirthDetails2": PrintChartDetails(x, 0, y, 0, x2, y2); break;
                    case "FamilyChartBirthDetails4": BuildHoroscopeHeader(x, 0, y, 0, x2, y2); break;
                    case "FamilyChartPlanetDegree2": BuildPlanetGrid2(x, 0, y, 0, x2, y2); break;
                    case "FamilyChartPlanetDegree4": BuildPlanetDegreeTable(x, 0, y, 0, x2, y2); break;
                    case "RowSeparator": AddHorizontalSplitter(x, 0, y, 0, x2, y2); break;
                    case "ColSeparator": AddVerticalSplitter(x, 0, y, 0, x2, y2); break;
                    case "FamilyChartPlanetDegree6": PrintPlanetDegrees(x, 0, y, 0, x2, y2); break;
                    // FamilyDasha-Vimshottari starts with "Family", not "Dasha", so it bypasses
                    // the dasha branch and its dashaType/BoxHeight check. It still uses the same
                    // four-value layout with a signed a[2].
                    case "FamilyDasha-Vimshottari": BuildDashaPage2(Convert.ToSByte(a[2]), Convert.ToByte(a[3]), Convert.ToInt32(a[4]), Convert.ToByte(a[5]), x, 0, y, 0, x2, y2); break;
                    // Family charts end in "Chart" but are kept out of the chart branch by their
                    // prefix. So they never set currentChartName or chartStyle, and they draw from
                    // the set chosen at the start.
                    case "FamilyLagnaChart":case "FamilyMoonChart":case "FamilyNavamsaChart": BuildChartBox(Convert.ToByte(a[2]), SelectedTheme, x, 0, y, 0, x2, y2); break;

                    case "TevaHindiText": PrintTevaHindiText(x, 0, y, 0, x2, y2); break;

                    case "LagnaPatrikaHindiText": PrintLagnaPatrika(x, 0, y, 0, x2, y2); break;
                    case "LagnaPatrikaHindiTextBottom": PrintGrandParentsChart(x, 0, y, 0, x2, y2); break;
                    case "MuBaanTelMale": PrintPanchOilBath(x, 0, y, 0, x2, y2); break;
                    case "MuBaanTelFemale": RenderBaanTelPage(x, 0, y, 0, x2, y2); break;
                    case "Chart-LagnaPatrika": PrintRasiChart(Convert.ToByte(a[2]), SelectedTheme, x, 0, y, 0, x2, y2); break;
                    case "MuLagnaPatrikaHeader":RenderHeaderTitle(x, 0, y, 0, x2, y2); break;
                    case "MuGaneshMantraHeader":RenderGaneshSecondLine(x, 0, y, 0, x2, y2); break;
                    case "MuGaneshInvitationMantraHeader":RenderGaneshHeader(x, 0, y, 0, x2, y2); break;
                    case "MuLagnaPatrikaSanjoyaMale":RenderSanjayaMale(x, 0, y, 0, x2, y2); break;
                    case "MuLagnaPatrikaSanjoyaFemale":RenderSanjayaFemale(x, 0, y, 0, x2, y2); break;
                    case "MuhurtaTextFixed":RenderPredictionText2(x, 0, y, 0, x2, y2); break;


                    case "TevaHLagnaChart":
                    // The TevaH charts are likewise kept out of the chart branch by the Teva
                    // prefix; both names share PrintTevaChart, with a[2] as a byte.
                    case "TevaHMoonChart": PrintTevaChart(Convert.ToByte(a[2]), SelectedTheme, x, 0, y, 0, x2, y2); break;

                    // BuildDashaPage is overloaded: these templates pass the dasha layout, while
                    // M-GemSelectionPrediction-I passes coordinates only. These names do not start
                    // with "Dasha", so the dasha cache check does not run for them.
                    case "Vimshottari-2DashaTemplate": case "Yogini-2DashaTemplate": BuildDashaPage(Convert.ToSByte(a[2]), Convert.ToByte(a[3]), Convert.ToInt32(a[4]), Convert.ToByte(a[5]), x, 0, y, 0, x2, y2); break;
                    case "Vimshottari-Antar2DashaTemplate": case "Yogini-Antar2DashaTemplate": case "Char-Antar2DashaTemplate": BuildDashaGrid2(Convert.ToSByte(a[2]), Convert.ToByte(a[3]), Convert.ToInt32(a[4]), Convert.ToByte(a[5]), x, 0, y, 0, x2, y2); break;
                    case "H7Vimshottari-Antar2DashaTemplate": case "H7Yogini-Antar2DashaTemplate": case "H7Char-Antar2DashaTemplate": RenderChart(Convert.ToSByte(a[2]), Convert.ToByte(a[3]), Convert.ToInt32(a[4]), Convert.ToByte(a[5]), x, 0, y, 0, x2, y2); break;

                    case "H9BirthDetails2": BuildBirthDetailsBlock2(x, 0, y, 0, x2, y2); break;
                    case "Mandi": BuildAstroHeaderPage(x, 0, y, 0, x2, y2); break;
                    case "Fortuna": BuildKpHeaderPage(x, 0, y, 0, x2, y2); break;
                    case "Gulika": BuildUpagrahaPage(x, 0, y, 0, x2, y2); break;
                    case "H4PlanetDegree": BuildH4PlanetDegree(x, 0, y, 0, x2, y2); break;
                    case "H4PlanetDegreeTransit": BuildH4PlanetDegreeTransit(x, 0, y, 0, x2, y2); break;

                    case "Image": PrintAddImage(x, 0, y, 0, x2, y2); break;
                    case "EndPage": AddSignLinesTop(x, 0, y, 0, x2, y2); break;

                    // These page-furniture elements read no record fields beyond the a[0] and a[1]
                    // that every element parses.
                    case "NameHeader": PrintSetNameFirstLayout(x, 0, y, 0, x2, y2); break;
                    case "NativeNameHeader": PrintSetNameLayout(x, 0, y, 0, x2, y2); break;
                    case "NameHeaderWhite": PrintNameHeader(x, 0, y, 0, x2, y2); break;
                    case "PageNo": AddLabeledValueRow(x, 0, y, 0, x2, y2); break;
                    // Text hands s to AddMultiLineText. When s holds '$' pieces, the same string
                    // has already been parsed for padding, border and label height.
                    case "Text": AddMultiLineText(x, 0, y, 0, x2, y2, s); break;
                    case "LineColumn": PrintTopRule(x, 0, y, 0, x2, y2); break;
                    case "LineRow": PrintBottomRuleWide(x, 0, y, 0, x2, y2); break;
                    case "Rectangle": DrawBorderFrame(x, 0, y, 0, x2, y2); break;
                    case "FillRectangle": DrawFilledFrame(x, 0, y, 0, x2, y2); break;
                    case "DateOfBirth": DrawBcDateLabel(x, 0, y, 0, x2, y2); break;
                    case "TimeOfBirth": DrawBcDateTimeLabel(x, 0, y, 0, x2, y2); break;
                    case "PlaceOfBirth": DrawCityLabel(x, 0, y, 0, x2, y2); break;
                    case "DateTimePlaceDetails": DrawBirthDetails(x, 0, y, 0, x2, y2); break;
                    case "PrintDateWhite": AddDateStamp(x, 0, y, 0, x2, y2); break;
                    case "SrNoWhite": PrintSerialNumberScaled(x, 0, y, 0, x2, y2); break;
                    case "DisclaimerHeader": AddDisclaimerHeader(x, 0, y, 0, x2, y2); break;
                    case "Disclaimer": AddDisclaimerText(x, 0, y, 0, x2, y2); break;
                    case "ModelContent": AddPredictionBody(x, 0, y, 0, x2, y2); break;
                    case "PageStartModelName": AddPredictionHeader(x, 0, y, 0, x2, y2); break;
                    case "TextOnPageName": AddSelectionText(x, 0, y, 0, x2, y2); break;
                    case "HeaderOnPageName": AddSelectionHeader(x, 0, y, 0, x2, y2); break;
                    case "PageIndex": PrintIndexTable(x, 0, y, 0, x2, y2); break;
                    case "PageIndexHeader": PrintHeader(x, 0, y, 0, x2, y2); break;
                    case "FrontPageName": PrintRightAligned(x, 0, y, 0, x2, y2); break;
                    case "ColoredPageName_BW": PrintHeaderRight(x, 0, y, 0, x2, y2); break;
                    case "FrontPageContent": PrintCenteredText(x, 0, y, 0, x2, y2); break;
                    case "BackPageName": PrintRotatedText(x, 0, y, 0, x2, y2); break;
                    case "BackPageContent": PrintJustifiedText(x, 0, y, 0, x2, y2); break;
                    case "BlankNotes": PrintBlankText(x, 0, y, 0, x2, y2); break;
                    case "NameRotated": PrintPalmSetName(x, 0, y, 0, x2, y2); break;
                    case "NativePhoto": PrintImageBlock(x, 0, y, 0, x2, y2); break;
                    case "MatchingNameRotated": PrintPalmGenders(x, 0, y, 0, x2, y2); break;
                    case "ColoredPageContent1": PrintCenteredText2(x, 0, y, 0, x2, y2); break;
                    case "ColoredPageContent2": PrintJustifiedText2(x, 0, y, 0, x2, y2); break;

                }

            // ActiveSet is cleared after every element, so any code that reads it between calls
            // finds null. Each call selects a set again before drawing.
            DallaRa.GlobalFunction.ActiveSet = null;
            // This restores the border flag captured on entry, undoing this element's border code
            // so the next element starts from the same setting. Padding and LabelHeight are not
            // restored here because each call resets them at its start.
            SetBordersEnabled(IsSameStyle);
        }
    }
}
