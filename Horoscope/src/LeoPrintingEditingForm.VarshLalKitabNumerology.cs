/*
 * Builds a printable report one section at a time: each Show method fills the shared ReportText
 * from reading calls on VarshPhalReader, DallaRa.LalKitab and DallaRa.Numerology and from resource
 * templates, then sets the amyc caption and ImageSource for that section.
 * DallaRa.GlobalFunction.gPredictionText is the handoff between steps: the reading calls are
 * followed at once by reads of this global, and local steps also write to it, so it must be read
 * before the next call replaces it. Most readings are stripped of trailing CRLF pairs and then
 * joined with one blank line, with no separator after the last item of a section. lxtLanguageCode
 * selects the language for every lookup.
 */
namespace Horoscope {
    using System;
    using System.Data;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Microsoft.Win32;

    public sealed partial class LeoPrintingEditingForm : Window {
        /// <summary>
        /// Appends three parts in fixed order: the notes reading, a divider line, then the main
        /// reading, each followed by a blank line. The section's caption comes from row 0 of the
        /// Varsh_Lagnesh header table.
        /// </summary>
        private void ShowVarshLagnesh()
        {
            byte section;
            for (section = 0; section < 3; section++) {
                if (section == 0) {
                    // The notes reading is picked up from gPredictionText right after this call.
                    VarshPhalReader.CallVPReadingNotes(3, lxtLanguageCode);
                    // Removes every trailing CRLF pair, not just one. For example, "text\r\n\r\n"
                    // becomes "text" after two passes. A lone trailing "\n" does not match, so it
                    // stays. The same loop appears throughout this file.
                    while (true) {
                        if (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n") == true) {
                            DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, (DallaRa.GlobalFunction.gPredictionText.Length - 2));
                        } else
                            break;
                    }

                    ReportText = (ReportText + (DallaRa.GlobalFunction.gPredictionText + "\r\n\r\n"));
                } else if (section == 1) {
                    // The divider is written into gPredictionText, so the notes reading stored
                    // there is overwritten by this point.
                    DallaRa.GlobalFunction.gPredictionText = "-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-";
                    // Only the divider goes through WrapSpecial. The two readings are appended
                    // without wrapping.
                    ReportText = (ReportText + (this.WrapSpecial(DallaRa.GlobalFunction.gPredictionText) + "\r\n\r\n"));
                } else {
                    VarshPhalReader.CallVPReading(3, lxtLanguageCode);
                    while (true) {
                        if (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n") == true) {
                            DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, (DallaRa.GlobalFunction.gPredictionText.Length - 2));
                        } else
                            break;
                    }

                    ReportText = (ReportText + (DallaRa.GlobalFunction.gPredictionText + "\r\n\r\n"));
                }
            }

            // Every Show method ends with this same block: it loads the palette, then gives amyc
            // the section header as its text, ThemeColor03 as its brush, TextFamily08 in bold, and
            // sets ImageSource from TextFamily11.
            string header = DallaRa.GlobalFunction.GetTable_Header("Varsh_Lagnesh", lxtLanguageCode, 0);
            ThemePalette palette;
            palette = default(ThemePalette);
            palette = GlobalState.LoadFontSchemeWithCount();
            amyc.Text = header;
            amyc.Foreground = new SolidColorBrush(palette.ThemeColor03);
            amyc.FontFamily = palette.TextFamily08;
            amyc.FontWeight = FontWeights.Bold;
            ImageSource = palette.TextFamily11.Source;
        }

        /// <summary>
        /// Appends sixteen yoga entries, numbered 1 to 16. Each entry is a subheading from row n of
        /// the VarshYoga1 header table followed by the text that AppendVarshYogaDetail leaves in
        /// gPredictionText. Blank lines separate the entries, and none follows entry 16.
        /// </summary>
        private void ShowVarshYogas()
        {
            string header;
            byte yogaNumber;
            for (yogaNumber = 1; yogaNumber < 17; yogaNumber++) {
                // This call returns nothing. Its whole result is the string it stores in
                // gPredictionText, which the lines below read.
                this.AppendVarshYogaDetail(yogaNumber);
                while (true) {
                    if (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n") == true) {
                        DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, (DallaRa.GlobalFunction.gPredictionText.Length - 2));
                    } else
                        break;
                }

                header = DallaRa.GlobalFunction.GetTable_Header("VarshYoga1", lxtLanguageCode, yogaNumber);
                ReportText += this.WrapSubHeading(header);
                ReportText += DallaRa.GlobalFunction.gPredictionText;
                if (yogaNumber < 16) {
                    ReportText += "\r\n\r\n";
                }
            }

            // Row 0 of the same table is the caption for the whole section, while rows 1 to 16
            // head the individual entries.
            header = DallaRa.GlobalFunction.GetTable_Header("VarshYoga1", lxtLanguageCode, 0);
            ThemePalette palette;
            palette = default(ThemePalette);
            palette = GlobalState.LoadFontSchemeWithCount();
            amyc.Text = header;
            amyc.Foreground = new SolidColorBrush(palette.ThemeColor03);
            amyc.FontFamily = palette.TextFamily08;
            amyc.FontWeight = FontWeights.Bold;
            ImageSource = palette.TextFamily11.Source;
        }

        /// <summary>
        /// Builds the full text for one yoga number, from 1 to 16, and stores it in
        /// gPredictionText. It always begins with the short VarshYoga1 reading and a blank line.
        /// Then it checks the flag slot for that yoga. If the slot is nonzero, it adds a filled-in
        /// detail template and the detailed reading from the VarshYoga table. Otherwise it adds the
        /// VPYogaDetail17 template. The arrays from CallVPYoga are indexed by slot, 0 to 29, not by
        /// yoga number.
        /// </summary>
        private void AppendVarshYogaDetail(byte yogaNumber)
        {
            CalculationHelpers helpers = new CalculationHelpers();
            short[] yogaFlags;
            short[][] yogaSigns, yogaHouses, yogaPlanets;
            short[] yogaDetailIndexes;
            string[][] yogaTimes;
            double[][] yogaDegrees;
            VarshPhalReader.CallVPYoga(out yogaFlags, out yogaSigns, out yogaHouses, out yogaPlanets, out yogaDetailIndexes, out yogaDegrees);
            // Each slot gets two time strings, one for each entry of its yogaDegrees pair.
            yogaTimes = new string[yogaDegrees.Length][];
            ushort index;
            // The inner arrays have to exist before the next loop, because an out argument such as
            // yogaTimes[index][0] needs its array already created.
            for (index = 0; index < yogaDegrees.Length; index++) {
                yogaTimes[index] = new string[2];
            }

            for (index = 0; index < yogaDegrees.Length; index++) {
                // Both values in a slot's pair are formatted into "h:m:s" style strings. These are
                // later split on ':' and must yield at least three parts.
                helpers.FormatHourMinuteSecondRound(yogaDegrees[index][0], out yogaTimes[index][0]);
                helpers.FormatHourMinuteSecondRound(yogaDegrees[index][1], out yogaTimes[index][1]);
            }

            string[] timeParts;
            string timeText;
            System.Text.StringBuilder detail = new System.Text.StringBuilder();
            string tableName = "VarshYoga1";
            bool isDetailed = false;
            string reading = VarshPhalReader.CallVPYogaDetails(tableName, yogaNumber, isDetailed, lxtLanguageCode);
            detail.Append(reading + "\r\n\r\n");
            // Resources is refreshed here, before any of the templates below are read from it.
            // ApplyLanguageResources is called once the text is finished.
            Resources = GlobalState.GetCurrentResourceManager();
            this.ApplyLocalizedStyling();
            // yogaStrings is indexed with a value minus one, as in yogaSigns[..][2] - 1 and
            // yogaHouses[..][0] - 1, so those stored values start at 1.
            string[] yogaStrings = GlobalState.ExpandTemplateSegments(Resources.GetString("VarshYogaStr"), ref Resources);
            ushort yogaValue = 0;
            // Maps the yoga number to its flag slot. Yogas 1 and 2 use slots 0 and 1. Yoga 3 takes
            // the first nonzero slot in 2..9, and yoga 4 the first nonzero slot in 10..17. Yogas 5
            // to 16 use slot yogaNumber + 13, so yoga 5 maps to 18 and yoga 16 to 29. These match
            // the index values set in the switch below.
            if (yogaNumber <= 2) {
                yogaValue = (ushort) yogaFlags[yogaNumber - 1];
            } else if (yogaNumber == 3) {
                for (index = 2; index <= 9; index++) {
                    if (yogaFlags[index] != 0) {
                        yogaValue = (ushort) yogaFlags[index];
                        break;
                    }
                }
            } else if (yogaNumber == 4) {
                for (index = 10; index <= 17; index++) {
                    if (yogaFlags[index] != 0) {
                        yogaValue = (ushort) yogaFlags[index];
                        break;
                    }
                }
            } else {
                // The cast to ushort means that any nonzero flag, negative ones included, counts
                // as present in the check below.
                yogaValue = (ushort) yogaFlags[yogaNumber + 13];
            }

            if (yogaValue > 0) {
                // Switches to the detailed table. From here on, the reading number is the yoga
                // number itself, except for yogas 3 and 4.
                tableName = "VarshYoga";
                isDetailed = true;
                switch (yogaNumber) {
                    case 1:
                        reading = VarshPhalReader.CallVPYogaDetails(tableName, yogaNumber, isDetailed, lxtLanguageCode);
                        detail.Append(GlobalState.ExpandTemplateSegments(Resources.GetString("VPYogaDetail1"), ref Resources)[0]);
                        detail.Append(reading);
                        break;

                    case 2:
                        reading = VarshPhalReader.CallVPYogaDetails(tableName, yogaNumber, isDetailed, lxtLanguageCode);
                        detail.Append(GlobalState.ExpandTemplateSegments(Resources.GetString("VPYogaDetail2"), ref Resources)[0]);
                        detail.Append(reading);
                        break;

                    case 3:
                        // Yoga 3 can produce several paragraphs, one for each slot from 2 to 9
                        // whose flag is positive. Each paragraph has its own template, both time
                        // stamps and the reading chosen by yogaDetailIndexes for that slot.
                        for (index = 2; index <= 9; index++) {
                            if (yogaFlags[index] > 0) {
                                // Placeholder {0} is filled on the new template string alone.
                                // Placeholders {1} to {6} are then replaced across the whole
                                // builder. That works because each pass fills all of its
                                // placeholders before the next template is appended.
                                detail.Append(GlobalState.ExpandTemplateSegments(Resources.GetString("VPYogaDetail3"), ref Resources)[0].Replace("{0}", yogaStrings[yogaSigns[index][2] - 1]));
                                timeParts = yogaTimes[index][0].Split(':');
                                // Each time part is padded to width 2 and the parts are joined
                                // with Separator. For example, a string "5:7:9" becomes three
                                // padded parts with Separator between them.
                                timeText = GlobalState.AppendTextWithPadding(timeParts[0], 2, lxtLanguageCode) + Separator + GlobalState.AppendTextWithPadding(timeParts[1], 2, lxtLanguageCode) + Separator + GlobalState.AppendTextWithPadding(timeParts[2], 2, lxtLanguageCode);
                                // SignNames is indexed by the stored sign value directly, while
                                // PlanetNames2 takes the planet value minus one.
                                detail = detail.Replace("{1}", SignNames[yogaSigns[index][0]]).Replace("{2}", PlanetNames2[yogaPlanets[index][0] - 1]).Replace("{3}", timeText);
                                timeParts = yogaTimes[index][1].Split(':');
                                timeText = GlobalState.AppendTextWithPadding(timeParts[0], 2, lxtLanguageCode) + Separator + GlobalState.AppendTextWithPadding(timeParts[1], 2, lxtLanguageCode) + Separator + GlobalState.AppendTextWithPadding(timeParts[2], 2, lxtLanguageCode);
                                detail = detail.Replace("{4}", SignNames[yogaSigns[index][1]]).Replace("{5}", PlanetNames2[yogaPlanets[index][1] - 1]).Replace("{6}", timeText);
                                // Uses the reading number stored for this slot rather than the
                                // yoga number.
                                reading = VarshPhalReader.CallVPYogaDetails(tableName, (byte) yogaDetailIndexes[index], isDetailed, lxtLanguageCode);
                                detail.Append(reading);
                            }
                        }

                        break;

                    case 4:
                        // Yoga 4 follows the pattern of yoga 3 over slots 10 to 17. Here the first
                        // time stamp is built before the template, so {0} to {2} are filled on the
                        // template string and {3} to {5} across the builder.
                        for (index = 10; index <= 17; index++) {
                            if (yogaFlags[index] > 0) {
                                timeParts = yogaTimes[index][0].Split(':');
                                timeText = GlobalState.AppendTextWithPadding(timeParts[0], 2, lxtLanguageCode) + Separator + GlobalState.AppendTextWithPadding(timeParts[1], 2, lxtLanguageCode) + Separator + GlobalState.AppendTextWithPadding(timeParts[2], 2, lxtLanguageCode);
                                detail.Append(GlobalState.ExpandTemplateSegments(Resources.GetString("VPYogaDetail4"), ref Resources)[0].Replace("{0}", SignNames[yogaSigns[index][0]]).Replace("{1}", PlanetNames2[yogaPlanets[index][0] - 1]).Replace("{2}", timeText));
                                timeParts = yogaTimes[index][1].Split(':');
                                timeText = GlobalState.AppendTextWithPadding(timeParts[0], 2, lxtLanguageCode) + Separator + GlobalState.AppendTextWithPadding(timeParts[1], 2, lxtLanguageCode) + Separator + GlobalState.AppendTextWithPadding(timeParts[2], 2, lxtLanguageCode);
                                detail = detail.Replace("{3}", SignNames[yogaSigns[index][1]]).Replace("{4}", PlanetNames2[yogaPlanets[index][1] - 1]).Replace("{5}", timeText);
                                reading = VarshPhalReader.CallVPYogaDetails(tableName, (byte) yogaDetailIndexes[index], isDetailed, lxtLanguageCode);
                                detail.Append(reading);
                            }
                        }

                        break;

                    case 5:
                        // Yogas 5 to 16 each read their single fixed slot. The template takes sign
                        // names from the first two, three or four sign entries of that slot.
                        index = 18;
                        detail.Append(GlobalState.ExpandTemplateSegments(Resources.GetString("VPYogaDetail5"), ref Resources)[0].Replace("{0}", SignNames[yogaSigns[index][0]]).Replace("{1}", SignNames[yogaSigns[index][1]]).Replace("{2}", SignNames[yogaSigns[index][2]]));
                        reading = VarshPhalReader.CallVPYogaDetails(tableName, yogaNumber, isDetailed, lxtLanguageCode);
                        detail.Append(reading);
                        break;

                    case 6:
                        index = 19;
                        detail.Append(GlobalState.ExpandTemplateSegments(Resources.GetString("VPYogaDetail6"), ref Resources)[0].Replace("{0}", SignNames[yogaSigns[index][0]]).Replace("{1}", SignNames[yogaSigns[index][1]]).Replace("{2}", SignNames[yogaSigns[index][2]]));
                        reading = VarshPhalReader.CallVPYogaDetails(tableName, yogaNumber, isDetailed, lxtLanguageCode);
                        detail.Append(reading);
                        break;

                    case 7:
                        index = 20;
                        detail.Append(GlobalState.ExpandTemplateSegments(Resources.GetString("VPYogaDetail7"), ref Resources)[0].Replace("{0}", SignNames[yogaSigns[index][0]]).Replace("{1}", SignNames[yogaSigns[index][1]]).Replace("{2}", SignNames[yogaSigns[index][2]]));
                        reading = VarshPhalReader.CallVPYogaDetails(tableName, yogaNumber, isDetailed, lxtLanguageCode);
                        // {3} is filled after the template is appended but before the reading is
                        // added, so the replacement does not reach the reading's text.
                        detail = detail.Replace("{3}", SignNames[yogaSigns[index][3]]);
                        detail.Append(reading);
                        break;

                    case 8:
                        index = 21;
                        detail.Append(GlobalState.ExpandTemplateSegments(Resources.GetString("VPYogaDetail8"), ref Resources)[0].Replace("{0}", SignNames[yogaSigns[index][0]]).Replace("{1}", SignNames[yogaSigns[index][1]]).Replace("{2}", SignNames[yogaSigns[index][2]]));
                        reading = VarshPhalReader.CallVPYogaDetails(tableName, yogaNumber, isDetailed, lxtLanguageCode);
                        detail.Append(reading);
                        break;

                    case 9:
                        index = 22;
                        detail.Append(GlobalState.ExpandTemplateSegments(Resources.GetString("VPYogaDetail9"), ref Resources)[0].Replace("{0}", SignNames[yogaSigns[index][0]]).Replace("{1}", SignNames[yogaSigns[index][1]]).Replace("{2}", SignNames[yogaSigns[index][2]]));
                        reading = VarshPhalReader.CallVPYogaDetails(tableName, yogaNumber, isDetailed, lxtLanguageCode);
                        detail.Append(reading);
                        break;

                    case 10:
                        index = 23;
                        detail.Append(GlobalState.ExpandTemplateSegments(Resources.GetString("VPYogaDetail10"), ref Resources)[0].Replace("{0}", SignNames[yogaSigns[index][0]]).Replace("{1}", SignNames[yogaSigns[index][1]]));
                        reading = VarshPhalReader.CallVPYogaDetails(tableName, yogaNumber, isDetailed, lxtLanguageCode);
                        detail.Append(reading);
                        break;

                    case 11:
                        index = 24;
                        detail.Append(GlobalState.ExpandTemplateSegments(Resources.GetString("VPYogaDetail11"), ref Resources)[0].Replace("{0}", SignNames[yogaSigns[index][0]]).Replace("{1}", SignNames[yogaSigns[index][1]]).Replace("{2}", SignNames[yogaSigns[index][2]]));
                        reading = VarshPhalReader.CallVPYogaDetails(tableName, yogaNumber, isDetailed, lxtLanguageCode);
                        // In this template, {3} is taken from yogaStrings, looked up by the slot's
                        // first house value minus one, rather than from SignNames.
                        detail = detail.Replace("{3}", yogaStrings[yogaHouses[index][0] - 1]);
                        detail.Append(reading);
                        break;

                    case 12:
                        index = 25;
                        detail.Append(GlobalState.ExpandTemplateSegments(Resources.GetString("VPYogaDetail12"), ref Resources)[0].Replace("{0}", SignNames[yogaSigns[index][0]]).Replace("{1}", SignNames[yogaSigns[index][1]]));
                        // {2} and {3} are filled across the whole builder, including the summary
                        // reading appended earlier.
                        detail = detail.Replace("{2}", SignNames[yogaSigns[index][2]]).Replace("{3}", SignNames[yogaSigns[index][3]]);
                        reading = VarshPhalReader.CallVPYogaDetails(tableName, yogaNumber, isDetailed, lxtLanguageCode);
                        detail.Append(reading);
                        break;

                    case 13:
                        index = 26;
                        detail.Append(GlobalState.ExpandTemplateSegments(Resources.GetString("VPYogaDetail13"), ref Resources)[0].Replace("{0}", SignNames[yogaSigns[index][0]]).Replace("{1}", SignNames[yogaSigns[index][1]]));
                        reading = VarshPhalReader.CallVPYogaDetails(tableName, yogaNumber, isDetailed, lxtLanguageCode);
                        detail.Append(reading);
                        break;

                    case 14:
                        index = 27;
                        detail.Append(GlobalState.ExpandTemplateSegments(Resources.GetString("VPYogaDetail14"), ref Resources)[0].Replace("{0}", SignNames[yogaSigns[index][0]]).Replace("{1}", SignNames[yogaSigns[index][1]]).Replace("{2}", SignNames[yogaSigns[index][2]]));
                        reading = VarshPhalReader.CallVPYogaDetails(tableName, yogaNumber, isDetailed, lxtLanguageCode);
                        detail = detail.Replace("{3}", SignNames[yogaSigns[index][3]]);
                        detail.Append(reading);
                        break;

                    case 15:
                        index = 28;
                        reading = VarshPhalReader.CallVPYogaDetails(tableName, yogaNumber, isDetailed, lxtLanguageCode);
                        detail.Append(GlobalState.ExpandTemplateSegments(Resources.GetString("VPYogaDetail15"), ref Resources)[0]);
                        detail.Append(reading);
                        break;

                    case 16:
                        index = 29;
                        reading = VarshPhalReader.CallVPYogaDetails(tableName, yogaNumber, isDetailed, lxtLanguageCode);
                        detail.Append(GlobalState.ExpandTemplateSegments(Resources.GetString("VPYogaDetail16"), ref Resources)[0]);
                        detail.Append(reading);
                        break;

                    default:
                        break;
                }
            } else {
                // Reached when the mapped flag slot holds zero. For yoga 3 or 4, that means every
                // slot in its range is zero.
                detail.Append(GlobalState.ExpandTemplateSegments(Resources.GetString("VPYogaDetail17"), ref Resources)[0]);
            }

            this.ApplyLanguageResources();
            // Publishes the result for the caller, which reads gPredictionText right after this
            // method returns.
            DallaRa.GlobalFunction.gPredictionText = detail.ToString();
        }

        /// <summary>
        /// Stores the chosen year both in PredictionYear2 and in the shared global LKVarshYear. The
        /// Lal Kitab reading calls in this file pass PredictionYear instead.
        /// </summary>
        public void SetVarshYear(short year)
        {
            PredictionYear2 = year;
            DallaRa.GlobalFunction.LKVarshYear = PredictionYear2;
        }

        /// <summary>
        /// Appends three blocks. Each has a name subheading and its description from resources,
        /// then a second subheading and one reading picked by the type that CallGetLkTeva reports
        /// for that block.
        /// </summary>
        private void ShowLalKitabTeva()
        {
            // Both arrays are indexed by teva, 0 to 2, so each resource needs at least three
            // segments. PrnLKTevaNm needs a fourth, which becomes the section caption.
            string[] tevaDetails = GlobalState.ExpandTemplateSegments(Resources.GetString("PrnLKTevaDetails"), ref Resources);
            string[] tevaNames = GlobalState.ExpandTemplateSegments(Resources.GetString("PrnLKTevaNm"), ref Resources);
            byte[] tevaTypes;
            DallaRa.LalKitab lalKitab = new DallaRa.LalKitab();
            lalKitab.CallGetLkTeva(out tevaTypes);
            string[] typeReadings;
            string subHeading;
            for (byte teva = 0; teva < 3; teva++) {
                for (int part = 0; part < 2; part++) {
                    // Part 0 writes the block's name and description. Part 1 writes the
                    // PrnMatchStr[5] subheading and the block's reading.
                    if (part == 0) {
                        ReportText += this.WrapSubHeading(tevaNames[teva]);
                        DallaRa.GlobalFunction.gPredictionText = tevaDetails[teva];
                        while (true) {
                            if (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n") == true) {
                                DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, (DallaRa.GlobalFunction.gPredictionText.Length - 2));
                            } else
                                break;
                        }

                        ReportText = ReportText + DallaRa.GlobalFunction.gPredictionText + "\r\n\r\n";
                    } else {
                        subHeading = GlobalState.ExpandTemplateSegments(Resources.GetString("PrnMatchStr"), ref Resources)[5];
                        ReportText += this.WrapSubHeading(subHeading);
                        // Each block reads from its own resource list: blocks 0, 1 and 2 use
                        // PrnLKRatandh, PrnLKDharmi and PrnLKNaabalig.
                        if (teva == 0) {
                            typeReadings = GlobalState.ExpandTemplateSegments(Resources.GetString("PrnLKRatandh"), ref Resources);
                        } else if (teva == 1) {
                            typeReadings = GlobalState.ExpandTemplateSegments(Resources.GetString("PrnLKDharmi"), ref Resources);
                        } else {
                            typeReadings = GlobalState.ExpandTemplateSegments(Resources.GetString("PrnLKNaabalig"), ref Resources);
                        }

                        // The reported type is the index into that list. For example, tevaTypes[1]
                        // = 2 selects segment 2 of PrnLKDharmi.
                        DallaRa.GlobalFunction.gPredictionText = typeReadings[tevaTypes[teva]];
                        while (true) {
                            if (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n") == true) {
                                DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, (DallaRa.GlobalFunction.gPredictionText.Length - 2));
                            } else
                                break;
                        }

                        ReportText += DallaRa.GlobalFunction.gPredictionText;
                        // A blank line separates the blocks, but none follows the third.
                        if (teva < 2) {
                            ReportText += "\r\n\r\n";
                        }
                    }
                }
            }

            string header = GlobalState.ExpandTemplateSegments(Resources.GetString("PrnLKTevaNm"), ref Resources)[3];
            ThemePalette palette;
            palette = default(ThemePalette);
            palette = GlobalState.LoadFontSchemeWithCount();
            amyc.Text = header;
            amyc.Foreground = new SolidColorBrush(palette.ThemeColor03);
            amyc.FontFamily = palette.TextFamily08;
            amyc.FontWeight = FontWeights.Bold;
            ImageSource = palette.TextFamily11.Source;
        }

        /// <summary>
        /// Appends ten readings. Passes 1 to 9 ask for reading n and put the matching LkVarshPred
        /// header row above it. Pass 10 asks for reading 0, puts notes row 0 above it in colored
        /// text, and follows it with the LKReading template.
        /// </summary>
        private void ShowLalKitabVarshReadings()
        {
            DallaRa.LalKitab lalKitab = new DallaRa.LalKitab();
            string heading;
            byte index;
            for (index = 1; index <= 10; index++) {
                // On the tenth pass, 0 is passed in place of the loop index.
                if (index == 10) {
                    lalKitab.CallGetLkReading(2, 0, 0, lxtLanguageCode, (short) PredictionYear);
                } else {
                    lalKitab.CallGetLkReading(2, 0, index, lxtLanguageCode, (short) PredictionYear);
                }

                while (true) {
                    if (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n") == true) {
                        DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, (DallaRa.GlobalFunction.gPredictionText.Length - 2));
                    } else
                        break;
                }

                if (index < 10) {
                    heading = DallaRa.GlobalFunction.GetTable_Header("LkVarshPred", lxtLanguageCode, index);
                    ReportText += this.WrapSubHeading(heading);
                } else {
                    heading = DallaRa.GlobalFunction.GetTable_Notes("LkVarshPred", lxtLanguageCode, 0);
                    ReportText += this.WrapColoredText(heading);
                }

                ReportText = (ReportText + (DallaRa.GlobalFunction.gPredictionText + "\r\n\r\n"));
                // The LKReading text is appended after the tenth reading's blank line and gets no
                // separator of its own.
                if (index == 10) {
                    index++;
                    DallaRa.GlobalFunction.gPredictionText = GlobalState.ExpandTemplateSegments(Resources.GetString("LKReading"), ref Resources)[0];
                    ReportText += DallaRa.GlobalFunction.gPredictionText;
                }
            }

            string header = DallaRa.GlobalFunction.GetTable_Header("LkVarshPred", lxtLanguageCode, 0);
            ThemePalette palette;
            palette = default(ThemePalette);
            palette = GlobalState.LoadFontSchemeWithCount();
            amyc.Text = header;
            amyc.Foreground = new SolidColorBrush(palette.ThemeColor03);
            amyc.FontFamily = palette.TextFamily08;
            amyc.FontWeight = FontWeights.Bold;
            ImageSource = palette.TextFamily11.Source;
        }

        /// <summary>
        /// Appends nine readings, one for each index from 0 to 8, passed as the second argument.
        /// Each reading is headed by LkVarshPred's counterpart here, the Lalkitab header row index
        /// + 1, so rows 1 to 9 head the readings and row 0 is the caption.
        /// </summary>
        private void ShowLalKitabReadings()
        {
            DallaRa.LalKitab lalKitab = new DallaRa.LalKitab();
            string heading;
            byte index;
            for (index = 0; index <= 8; index++) {
                lalKitab.CallGetLkReading(1, index, 0, lxtLanguageCode, (short) PredictionYear);
                while (true) {
                    if (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n") == true) {
                        DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, (DallaRa.GlobalFunction.gPredictionText.Length - 2));
                    } else
                        break;
                }

                heading = DallaRa.GlobalFunction.GetTable_Header("Lalkitab", lxtLanguageCode, (byte) (index + 1));
                ReportText += this.WrapSubHeading(heading);
                ReportText += DallaRa.GlobalFunction.gPredictionText;
                if (index < 8) {
                    ReportText += "\r\n\r\n";
                }
            }

            string header = DallaRa.GlobalFunction.GetTable_Header("Lalkitab", lxtLanguageCode, 0);
            ThemePalette palette;
            palette = default(ThemePalette);
            palette = GlobalState.LoadFontSchemeWithCount();
            amyc.Text = header;
            amyc.Foreground = new SolidColorBrush(palette.ThemeColor03);
            amyc.FontFamily = palette.TextFamily08;
            amyc.FontWeight = FontWeights.Bold;
            ImageSource = palette.TextFamily11.Source;
        }

        /// <summary>
        /// Appends an introduction from PrnLKDebtsStr, then two parts for each of nine planets. The
        /// first part is a heading and reading from the planet's kind 0 and kind 1 predictions. The
        /// second is an LKDebts row 1 subheading with the branch of the kind 2 text that
        /// ExtractDebtsPrediction picks.
        /// </summary>
        private void ShowLalKitabDebts()
        {
            string extraReading = string.Empty;
            string text = GlobalState.ExpandTemplateSegments(Resources.GetString("PrnLKDebtsStr"), ref Resources)[0];
            DallaRa.LalKitab lalKitab = new DallaRa.LalKitab();
            while (true) {
                if (text.EndsWith("\r\n") == true) {
                    text = text.Substring(0, (text.Length - 2));
                } else
                    break;
            }

            ReportText = (ReportText + (text + "\r\n\r\n"));
            byte planet, debtType;
            string debtHeading;
            for (planet = 0; planet <= 8; planet++) {
                // CallGetLkRina takes the 0-based planet, while the prediction calls below take
                // planet + 1, which runs from 1 to 9.
                debtType = lalKitab.CallGetLkRina(planet);
                debtHeading = string.Empty;
                lalKitab.CallGetLKDebtsPrediction(Convert.ToByte(planet + 1), 0, lxtLanguageCode);
                // The heading has to be copied now, because ExtractDebtsPrediction makes further
                // calls that replace gPredictionText.
                debtHeading = DallaRa.GlobalFunction.gPredictionText;
                for (int part = 0; part < 2; part++) {
                    if (part == 0) {
                        // This call also leaves the trimmed kind 1 reading in gPredictionText, and
                        // that is what part 0 prints beneath the heading.
                        extraReading = this.ExtractDebtsPrediction(planet + 1, debtType);
                        while (true) {
                            if (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n") == true) {
                                DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, (DallaRa.GlobalFunction.gPredictionText.Length - 2));
                            } else
                                break;
                        }

                        text = debtHeading;
                        ReportText += this.WrapSubHeading(text);
                        ReportText = (ReportText + (DallaRa.GlobalFunction.gPredictionText + "\r\n\r\n"));
                    } else {
                        DallaRa.GlobalFunction.gPredictionText = extraReading;
                        while (true) {
                            if (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n") == true) {
                                DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, (DallaRa.GlobalFunction.gPredictionText.Length - 2));
                            } else
                                break;
                        }

                        text = DallaRa.GlobalFunction.GetTable_Header("LKDebts", lxtLanguageCode, 1);
                        ReportText += this.WrapSubHeading(text);
                        ReportText += DallaRa.GlobalFunction.gPredictionText;
                        // Each planet's second part ends with a blank line, except the ninth.
                        if (planet < 8) {
                            ReportText += "\r\n\r\n";
                        }
                    }
                }
            }

            string header = DallaRa.GlobalFunction.GetTable_Header("LKDebts", lxtLanguageCode, 0);
            ThemePalette palette;
            palette = default(ThemePalette);
            palette = GlobalState.LoadFontSchemeWithCount();
            amyc.Text = header;
            amyc.Foreground = new SolidColorBrush(palette.ThemeColor03);
            amyc.FontFamily = palette.TextFamily08;
            amyc.FontWeight = FontWeights.Bold;
            ImageSource = palette.TextFamily11.Source;
        }

        /// <summary>
        /// Returns one branch of the planet's kind 2 text, which uses &lt;Else&gt; and
        /// &lt;EndIf&gt; markers. A debtType of 0 selects the text between &lt;Else&gt; and
        /// &lt;EndIf&gt;. Any other value selects the text from offset 12 up to &lt;Else&gt;.
        /// Before returning, it puts the trimmed kind 1 reading into gPredictionText, which
        /// ShowLalKitabDebts reads afterwards.
        /// </summary>
        internal string ExtractDebtsPrediction(int planet, byte debtType)
        {
            string result;
            string firstReading;
            DallaRa.LalKitab lalKitab = new DallaRa.LalKitab();
            // The input is turned into a branch code here: 0 becomes 2, the <Else> branch, and any
            // nonzero value becomes 1, the first branch.
            if (debtType == 0) {
                debtType = 2;
            } else {
                debtType = 1;
            }

            firstReading = string.Empty;
            lalKitab.CallGetLKDebtsPrediction((byte) planet, 1, lxtLanguageCode);
            while (true) {
                if (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n") == true) {
                    DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, (DallaRa.GlobalFunction.gPredictionText.Length - 2));
                } else
                    break;
            }

            // The kind 1 reading is saved before the kind 2 call replaces gPredictionText. It is
            // restored at the end.
            firstReading = DallaRa.GlobalFunction.gPredictionText.Trim();
            lalKitab.CallGetLKDebtsPrediction((byte) planet, 2, lxtLanguageCode);
            int elsePosition = 0;
            int endIfPosition = 0;
            // The text must contain <Else>, and <EndIf> after it for branch 2. If a marker is
            // missing, IndexOf gives -1 and Substring throws.
            elsePosition = DallaRa.GlobalFunction.gPredictionText.IndexOf("<Else>", endIfPosition);
            if (debtType == 1) {
                result = DallaRa.GlobalFunction.gPredictionText.Substring(12, elsePosition - 12);
            } else {
                endIfPosition = DallaRa.GlobalFunction.gPredictionText.IndexOf("<EndIf>", 0);
                // Adding 6, the length of "<Else>", starts the result just after the marker. For
                // example, with <Else> at 40 and <EndIf> at 90, the result is the 44 characters
                // from 46 to 89.
                result = DallaRa.GlobalFunction.gPredictionText.Substring(elsePosition + 6, endIfPosition - (elsePosition + 6));
            }

            DallaRa.GlobalFunction.gPredictionText = firstReading;
            return result;
        }

        /// <summary>
        /// Appends the LKNote template as is, with no CRLF trimming, and takes its caption from
        /// PrnLKHeadStr segment 7.
        /// </summary>
        private void ShowLalKitabNote()
        {
            DallaRa.GlobalFunction.gPredictionText = GlobalState.ExpandTemplateSegments(Resources.GetString("LKNote"), ref Resources)[0];
            ReportText += DallaRa.GlobalFunction.gPredictionText;
            string header = GlobalState.ExpandTemplateSegments(Resources.GetString("PrnLKHeadStr"), ref Resources)[7];
            ThemePalette palette;
            palette = default(ThemePalette);
            palette = GlobalState.LoadFontSchemeWithCount();
            amyc.Text = header;
            amyc.Foreground = new SolidColorBrush(palette.ThemeColor03);
            amyc.FontFamily = palette.TextFamily08;
            amyc.FontWeight = FontWeights.Bold;
            ImageSource = palette.TextFamily11.Source;
        }

        /// <summary>
        /// Appends one special reading, requested with arguments 3 and 16 and the prediction year,
        /// and uses row 1 of LkVarshPredictSpecial as the caption.
        /// </summary>
        private void ShowLalKitabVarshSpecial()
        {
            DallaRa.LalKitab lalKitab = new DallaRa.LalKitab();
            lalKitab.CallGetLkVarshReadingSpl(3, lxtLanguageCode, 16, (short) PredictionYear);
            ReportText += DallaRa.GlobalFunction.gPredictionText;
            string header = DallaRa.GlobalFunction.GetTable_Header("LkVarshPredictSpecial", lxtLanguageCode, 1);
            ThemePalette palette;
            palette = default(ThemePalette);
            palette = GlobalState.LoadFontSchemeWithCount();
            amyc.Text = header;
            amyc.Foreground = new SolidColorBrush(palette.ThemeColor03);
            amyc.FontFamily = palette.TextFamily08;
            amyc.FontWeight = FontWeights.Bold;
            ImageSource = palette.TextFamily11.Source;
        }

        /// <summary>
        /// Appends two special readings for argument 17, first with 3 and then with 4, separated by
        /// a blank line. Row 0 of LkVarshPredictSpecial is the caption.
        /// </summary>
        private void ShowVarshSpecialReadings()
        {
            DallaRa.LalKitab lalKitab = new DallaRa.LalKitab();
            int index;
            for (index = 0; index < 2; index++) {
                if (index == 0) {
                    lalKitab.CallGetLkVarshReadingSpl(3, lxtLanguageCode, 17, (short) PredictionYear);
                } else {
                    lalKitab.CallGetLkVarshReadingSpl(4, lxtLanguageCode, 17, (short) PredictionYear);
                }

                ReportText = ReportText + DallaRa.GlobalFunction.gPredictionText;
                if (index == 0) {
                    ReportText = ReportText + "\r\n\r\n";
                }
            }

            string header = DallaRa.GlobalFunction.GetTable_Header("LkVarshPredictSpecial", lxtLanguageCode, 0);
            ThemePalette palette;
            palette = default(ThemePalette);
            palette = GlobalState.LoadFontSchemeWithCount();
            amyc.Text = header;
            amyc.Foreground = new SolidColorBrush(palette.ThemeColor03);
            amyc.FontFamily = palette.TextFamily08;
            amyc.FontWeight = FontWeights.Bold;
            ImageSource = palette.TextFamily11.Source;
        }

        /// <summary>
        /// Appends numerology predictions for indexes 0, 2 and 3. Index 1 is skipped. Blank lines
        /// follow the first two, and none follows index 3.
        /// </summary>
        private void ShowNumerology()
        {
            DallaRa.Numerology numerology = new DallaRa.Numerology();
            for (byte index = 0; index < 4; index++) {
                if (index != 1) {
                    numerology.CallNumerologyPrediction(index, lxtLanguageCode);
                    while (true) {
                        if (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n") == true) {
                            DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, (DallaRa.GlobalFunction.gPredictionText.Length - 2));
                        } else
                            break;
                    }

                    ReportText += DallaRa.GlobalFunction.gPredictionText;
                    if (index < 3) {
                        ReportText = ReportText + "\r\n\r\n";
                    }
                }
            }

            string header = DallaRa.GlobalFunction.GetTable_Header("Num_Redical", lxtLanguageCode, 0);
            ThemePalette palette;
            palette = default(ThemePalette);
            palette = GlobalState.LoadFontSchemeWithCount();
            amyc.Text = header;
            amyc.Foreground = new SolidColorBrush(palette.ThemeColor03);
            amyc.FontFamily = palette.TextFamily08;
            amyc.FontWeight = FontWeights.Bold;
            ImageSource = palette.TextFamily11.Source;
        }

        /// <summary>
        /// Works out the numbers from the active chart's date of birth and name, then appends 21
        /// remedy readings for the radical number. The other outputs of FillNumerology are not read
        /// here.
        /// </summary>
        private void ShowNumerologyRemedies()
        {
            short radicalNumber = 1;
            short destinyNumber = 1;
            short nameNumber = 1;
            short luckyNumber = 1;
            short friendlyNumber = 1;
            string numberDetails = string.Empty;
            ushort[] numberGrid = null;
            short birthNumber = 1;
            short compoundNumber = 1;
            short seriesNumber = 1;
            string luckyColours = string.Empty;
            string luckyDays = string.Empty;
            short[] letterValues = null;
            DallaRa.Numerology numerology = new DallaRa.Numerology();
            numerology.FillNumerology(DallaRa.GlobalFunction.ActiveSet.DOB, DallaRa.GlobalFunction.ActiveSet.Name, out radicalNumber, out destinyNumber, out birthNumber, out numberGrid, out letterValues, out nameNumber, out numberDetails, out compoundNumber, out seriesNumber, out luckyDays, out luckyColours, out luckyNumber, out friendlyNumber);
            byte remedyCode = 0;
            string header;
            // remedyCode runs alongside remedyIndex but skips 2. Index 1 uses code 1, index 2 uses
            // code 3, and each later index n uses code n + 1, ending at 22. The header row still
            // follows remedyIndex from 1 to 21.
            for (byte remedyIndex = 1; remedyIndex < 22; remedyIndex++) {
                remedyCode++;
                if (remedyCode == 2) {
                    remedyCode++;
                }

                // The byte cast keeps only the low 8 bits of the radical number. For example, 5
                // stays 5, while 300 would become 44.
                numerology.CallNumRemediesPrediction(remedyCode, (short) (byte) radicalNumber, lxtLanguageCode);
                while (true) {
                    if (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n") == true) {
                        DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, (DallaRa.GlobalFunction.gPredictionText.Length - 2));
                    } else
                        break;
                }

                header = DallaRa.GlobalFunction.GetTable_Header("Num_Remedies", lxtLanguageCode, remedyIndex);
                ReportText += this.WrapSubHeading(header);
                ReportText += DallaRa.GlobalFunction.gPredictionText;
                if (remedyIndex < 21) {
                    ReportText = ReportText + "\r\n\r\n";
                }
            }

            header = DallaRa.GlobalFunction.GetTable_Header("Num_Remedies", lxtLanguageCode, 0);
            ThemePalette palette;
            palette = default(ThemePalette);
            palette = GlobalState.LoadFontSchemeWithCount();
            amyc.Text = header;
            amyc.Foreground = new SolidColorBrush(palette.ThemeColor03);
            amyc.FontFamily = palette.TextFamily08;
            amyc.FontWeight = FontWeights.Bold;
            ImageSource = palette.TextFamily11.Source;
        }

        /// <summary>
        /// Closes the window when the close button is clicked.
        /// </summary>
        private void OnCloseClicked(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
