/*
 * Builds the text of two printable reports for this window: a gem-recommendation report driven by
 * planet strengths, and a six-section matching report. Both append to the shared ReportText
 * string, then set the title in amyc and ImageSource from the loaded font scheme. The gem report
 * ranks planets by strength and groups them into four strength bands. It fills placeholders in
 * prediction texts with each band's gem names, adds a reading per planet, and repeats the ranking
 * and banding for each period from the one now running. Every prediction lookup is read back from
 * the shared GlobalFunction.gPredictionText right after the call, before the next lookup.
 */
using System;
using System.Windows;
using Microsoft.Win32;
using System.Windows.Threading;
using System.Drawing;
using System.Windows.Controls;
using System.Windows.Media;
using DallaRa;
using System.Collections;
using System.Windows.Documents;

namespace Horoscope
{
    public sealed partial class LeoPrintingEditingForm : Window
    {
        /// <summary>
        /// Appends the whole gem report in order: introduction and band paragraphs, per-planet
        /// readings, per-period advice, and finally the title. Strengths are read back from the
        /// hashtables through Convert.ToInt32, so comparisons stay numeric.
        /// </summary>
        private void BuildGemsReport()
        {
            // PlanetStrengthForGemSelection fills these. gDasaSt holds one strength per planet,
            // with index i standing for planet i+1. gDasaPl and gDasaPeriod hold each period's
            // planet and start date. gAntaSt[c][i] holds the strength of planet c+1 within period
            // i.
            int[] gDasaSt = null;
            int[][] gAntaSt = null;
            byte[] gDasaPl = null;
            string[] gDasaPeriod = null;
            string planet="";
            DallaRa.Remedies ratna = new DallaRa.Remedies();
            // All four arrays are replaced through ref. Later code needs gDasaPeriod to hold at
            // least ten entries, since it reads [i + 1] for i up to 8, and gAntaSt to hold nine
            // rows of at least nine values.
            ratna.PlanetStrengthForGemSelection(ref gDasaSt, ref gDasaPl, ref gAntaSt, ref gDasaPeriod);

            int cnt = 0;
            int j = 0;
            int temp = 0;
            // Both tables are keyed by rank 0, 1, 2… in falling strength: gDasaStTable holds the
            // strength and gPlanetSeTable the 1-based planet number.
            System.Collections.Hashtable gDasaStTable = new System.Collections.Hashtable();
            System.Collections.Hashtable gPlanetSeTable = new System.Collections.Hashtable();
            temp = -1;
            bool found = false;
            // Ranks planets by repeated maximum: each pass finds the strongest planet not yet
            // ranked and appends it, and the loop ends when a pass finds nothing. The strict <
            // keeps the lowest index on ties. Because temp restarts at -1, only strengths of 0 or
            // more are ranked. Example: strengths {40, 80, 40} rank planet 2 (80), then planet 1
            // (40), then planet 3 (40).
            while (true)
            {
                found = false;
                for (int i = 0; i < gDasaSt.Length; i++)
                {
                    if (temp < gDasaSt[i])
                    {
                        // Planet numbers already ranked are skipped, so each planet appears once
                        // in the order.
                        bool existNow = gPlanetSeTable.ContainsValue(i + 1);
                        if (existNow == false)
                        {
                            temp = gDasaSt[i];
                            j = i + 1;
                            found = true;
                        }
                    }
                }
                if (!found)
                    break;

                gDasaStTable.Add(cnt, temp);
                gPlanetSeTable.Add(cnt, j);
                cnt++;
                temp = -1;
            }

            Prediction table = new Prediction();
            string gTable;
            string tableHeader;
            gTable = "Ratna_Vichar_House";
            // The three introductory texts are variants 0, 1 and 2 with no planet or house. Each
            // is stripped of trailing CRLF pairs so the separator added after it leaves exactly
            // one blank line.
            table.GetRatnaVicharPrediction(lxtLanguageCode, 0, 0, 0, 0);
            while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
            ReportText += WrapCenteredShloka(GlobalFunction.gPredictionText);
            ReportText += "\r\n\r\n";
            table.GetRatnaVicharPrediction(lxtLanguageCode, 0, 0, 0, 1);
            while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
            ReportText += WrapColoredText(GlobalFunction.gPredictionText);
            ReportText += "\r\n\r\n";
            table.GetRatnaVicharPrediction(lxtLanguageCode, 0, 0, 0, 2);
            while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
            ReportText += GlobalFunction.gPredictionText;
            ReportText += "\r\n\r\n";
            gTable = "GemsPredictionOnStrength";
            // The subheading before the band paragraphs is note 1 of GemsPredictionOnStrength.
            planet = GlobalFunction.GetTable_Notes(gTable, lxtLanguageCode, 1);
            ReportText += WrapSubHeading(planet);

            gTable = "Ratna_Vichar_House";
            // Inclusive lower bounds of the four strength bands, in falling order; the per-period
            // section below reuses them.
            int[] StRange = { 75, 50, 25, 0 };
            int[] StCnt = new int[4];
            cnt = 0;
            int x = 0;
            int y = 0;
            int l = 0;
            // Splits the ranked list, already in falling order, into consecutive runs. StCnt[y]
            // counts entries at or above StRange[y] that did not fit an earlier band, and x
            // carries the index where the next band starts. Example: ranked strengths 90, 80, 60,
            // 30, 10 give StCnt {2, 1, 1, 1}.
            for (y = 0; y < StRange.GetLength(0); y++)
            {
                for (l = x; l < gDasaStTable.Count; l++)
                {
                    if (StRange[y] <= Convert.ToInt32(gDasaStTable[l]))
                        cnt++;
                    else
                    {
                        StCnt[y] = cnt;
                        cnt = 0;
                        x = l;
                        break;
                    }
                }
                // Reached when the list runs out inside this band: the remaining count is stored
                // and x stays at Count, so any later bands get 0.
                if (l == gDasaStTable.Count)
                {
                    StCnt[y] = cnt;
                    cnt = 0;
                    x = l;
                }
            }

            string ratnaNames = "";
            string ratnaImages = "";
            string lastRatna = "";
            string[] imageName = null;
            int nos = 0;
            int text = 0;
            cnt = 0;
            x = 0;
            string tableValue = "";
            // cnt marks where the current band starts in the ranked list and advances by the band
            // size at the end of each pass.
            for (int stCnt = 0; stCnt < StCnt.Length; stCnt++)
            {
                ratnaNames = "";
                ratnaImages = "";
                x = StCnt[stCnt];
                // Collects this band's gem names, looked up in Ratna_Vichar_House by planet
                // number.
                for (l = cnt; l < x + cnt; l++)
                {
                    ratnaNames += GlobalFunction.GetTable_Header(gTable, lxtLanguageCode, Convert.ToByte(gPlanetSeTable[l]));
                    if (l < x + cnt - 1)
                        ratnaNames += ",";
                }
                // Separates the last gem name (for <Ratna2>) from the rest, which are rejoined
                // with ListSeparator and a space. The final Substring drops two characters,
                // matching the trailing separator and space when ListSeparator is one character.
                // An empty band splits into a single empty name.
                imageName = ratnaNames.Split(',');
                ratnaNames = "";
                if (imageName.Length == 1)
                {
                    ratnaImages = imageName[0];
                    lastRatna = "";
                }
                else
                {
                    lastRatna = imageName[imageName.Length - 1];
                    ratnaImages = "";
                    for (int i = 0; i < imageName.Length - 1; i++)
                    {
                        ratnaImages += imageName[i];
                        ratnaImages += ListSeparator + " ";
                    }
                    ratnaImages = ratnaImages.Substring(0, ratnaImages.Length - 2);
                }

                // Variant 0 is the wording for one gem and 1 for several; -1 marks an empty band.
                if (x == 1)
                text = 0;
                else if (x > 1)
                text = 1;
                else
                text = -1;
                nos = stCnt + 1;
                // The strongest band gets extra paragraphs. A gem of the lord of Rasi[0] fills
                // <LifeStone> (variant 2), and a gem of the lord of the sign eight places after it
                // fills <LuckyStone> (variant 3). Other gems go to <Karak1>/<Karak2> (variant 4
                // for one, 5 for several).
                if (stCnt == 0)
                {
                    if (x == 1)
                    {
                        table.GetRatnaVicharPrediction(lxtLanguageCode, 3, 0, Convert.ToByte(nos), (byte)text);
                        while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                            GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                        tableValue = GlobalFunction.gPredictionText;
                        tableValue = tableValue.Replace("<Ratna1>", ratnaImages);
                        
                        // With a single member, key stCnt (0) is that member, the strongest
                        // planet.
                        if (Convert.ToInt32(gPlanetSeTable[stCnt]) == Astronomy.RLord(GlobalFunction.ActiveSet.Rasi[0]))
                        {
                            text = 2;
                            table.GetRatnaVicharPrediction(lxtLanguageCode, 3, 0, Convert.ToByte(nos), (byte)text);
                            while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);

                            tableValue += "\r\n\r\n";
                            tableValue += GlobalFunction.gPredictionText;
                            tableValue = tableValue.Replace("<LifeStone>", ratnaImages);
                        }
                        else if (Convert.ToInt32(gPlanetSeTable[stCnt]) == Astronomy.RLord((byte)(CalculationHelpers.FloorRemainderFloat(GlobalFunction.ActiveSet.Rasi[0] - 1 + 8, 12f) + 1f)))
                        {
                            text = 3;
                            table.GetRatnaVicharPrediction(lxtLanguageCode, 3, 0, Convert.ToByte(nos), (byte)text);
                            while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);

                            tableValue += "\r\n\r\n";
                            tableValue += GlobalFunction.gPredictionText;
                            tableValue = tableValue.Replace("<LuckyStone>", ratnaImages);
                        }
                        else
                        {
                            text = 4;
                            table.GetRatnaVicharPrediction(lxtLanguageCode, 3, 0, Convert.ToByte(nos), (byte)text);
                            while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);

                            tableValue += "\r\n\r\n";
                            tableValue += GlobalFunction.gPredictionText;
                            tableValue = tableValue.Replace("<Karak1>", ratnaImages);
                        }
                        
                        // Variant 6 closes the paragraph when the top band has one gem; variant 7
                        // does so for several.
                        text = 6;
                        table.GetRatnaVicharPrediction(lxtLanguageCode, 3, 0, Convert.ToByte(nos), (byte)text);
                        while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                            GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                        tableValue += "\r\n\r\n";
                        tableValue += GlobalFunction.gPredictionText;
                    }
                    else if (x > 1)
                    {
                        table.GetRatnaVicharPrediction(lxtLanguageCode, 3, 0, Convert.ToByte(nos), (byte)text);
                        while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                            GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                        tableValue = GlobalFunction.gPredictionText;
                        tableValue = tableValue.Replace("<Ratna1>", ratnaImages).Replace("<Ratna2>", lastRatna);
                        
                        // Walks the band again. Gems of the two lords get their own paragraphs
                        // with a single name filled in. All others are collected, each followed by
                        // a comma, for one combined Karak paragraph.
                        bool isFound = false;
                        lastRatna = "";
                        ratnaImages = "";
                        for (l = cnt; l < x + cnt; l++)
                        {
                            isFound = false;

                            if ((Convert.ToInt32(gPlanetSeTable[l]) == Astronomy.RLord(GlobalFunction.ActiveSet.Rasi[0])))
                            {
                                isFound = true;
                                tableHeader = GlobalFunction.GetTable_Header(gTable, lxtLanguageCode, Convert.ToByte(gPlanetSeTable[l]));
                                text = 2;
                                table.GetRatnaVicharPrediction(lxtLanguageCode, 3, 0, Convert.ToByte(nos), (byte)text);
                                while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);

                                tableValue += "\r\n\r\n";
                                tableValue += GlobalFunction.gPredictionText;
                                tableValue = tableValue.Replace("<LifeStone>", tableHeader);
                            }
                            else if (Convert.ToInt32(gPlanetSeTable[l]) == Astronomy.RLord((byte)(CalculationHelpers.FloorRemainderFloat(GlobalFunction.ActiveSet.Rasi[0] - 1 + 8, 12f) + 1f)))
                            {
                                isFound = true;
                                tableHeader = GlobalFunction.GetTable_Header(gTable, lxtLanguageCode, Convert.ToByte(gPlanetSeTable[l]));
                                text = 3;
                                table.GetRatnaVicharPrediction(lxtLanguageCode, 3, 0, Convert.ToByte(nos), (byte)text);
                                while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                                tableValue += "\r\n\r\n";
                                tableValue += GlobalFunction.gPredictionText;
                                tableValue = tableValue.Replace("<LuckyStone>", tableHeader);
                            }
                            else
                            {
                                tableHeader = GlobalFunction.GetTable_Header(gTable, lxtLanguageCode, Convert.ToByte(gPlanetSeTable[l]));
                                ratnaImages += tableHeader;
                                ratnaImages += ",";
                            }

                        }
                        // Runs only when some gem in the band matched neither lord; the trailing
                        // comma is cut before splitting.
                        if (ratnaImages.Length > 0)
                        {
                            tableHeader = ratnaImages.Substring(0, ratnaImages.Length - 1);
                            imageName = tableHeader.Split(',');
                            tableHeader = "";
                            if (imageName.Length == 1)
                            {
                                ratnaImages = imageName[0];
                                lastRatna = "";
                                text = 4;
                            }
                            else
                            {
                                lastRatna = imageName[imageName.Length - 1];
                                ratnaImages = "";
                                for (int i = 0; i < imageName.Length - 1; i++)
                                {
                                    ratnaImages += imageName[i];
                                    ratnaImages += ListSeparator + " ";
                                }
                                ratnaImages = ratnaImages.Substring(0, ratnaImages.Length - 2);
                                text = 5;
                            }
                            table.GetRatnaVicharPrediction(lxtLanguageCode, 3, 0, Convert.ToByte(nos), (byte)text);
                            while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                            tableValue += "\r\n\r\n";
                            tableValue += GlobalFunction.gPredictionText;
                            tableValue = tableValue.Replace("<Karak1>", ratnaImages).Replace("<Karak2>", lastRatna);
                        }
                        
                        text = 7;
                        table.GetRatnaVicharPrediction(lxtLanguageCode, 3, 0, Convert.ToByte(nos), (byte)text);
                        while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                            GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                        tableValue += "\r\n\r\n";
                        tableValue += GlobalFunction.gPredictionText;
                    }
                }
                else
                {
                    // Bands after the first use only the one-or-several wording with
                    // <Ratna1>/<Ratna2>. For an empty band text is -1, and the length check below
                    // decides whether anything is written.
                    table.GetRatnaVicharPrediction(lxtLanguageCode, 3,0,Convert.ToByte(nos),(byte)text);
                    while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                        GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                tableValue = GlobalFunction.gPredictionText;
                tableValue = tableValue.Replace("<Ratna1>", ratnaImages).Replace("<Ratna2>", lastRatna);
                }
                // Texts of six characters or fewer count as empty and are dropped along with their
                // separator; no separator follows the last band.
                if (tableValue.Length > 6)
                {
                    ReportText += tableValue;
                    if (stCnt < StCnt.Length - 1)
                        ReportText += "\r\n\r\n";
                }
                cnt += x;
            }
            ReportText += "\r\n\r\n";
            gTable = "GemsPredictionOnStrength";
            planet = GlobalFunction.GetTable_Notes(gTable, lxtLanguageCode, 2);
            ReportText += WrapColoredText(planet);
            gTable = "Ratna_Vichar_House";
            text = 0;
            // Writes one reading per ranked planet, strongest first: variant 0 for strength 50 or
            // more, variant 1 below that.
            for (x = 0; x < gPlanetSeTable.Count; x++)
            {
                if (Convert.ToInt32(gDasaStTable[x]) >= 50)
                    text = 0;
                else
                    text = 1;

                // Counts the house from Rasi[0] as 1: (planet sign - Rasi[0]) mod 12 + 1. Example:
                // a planet in sign 3 with Rasi[0] 11 gives house 5, taking -8 mod 12 as 4.
                byte house = (byte)(CalculationHelpers.FloorRemainderFloat(GlobalFunction.ActiveSet.Rasi[Convert.ToInt32(gPlanetSeTable[x])] - GlobalFunction.ActiveSet.Rasi[0], 12f) + 1f);
                tableHeader = GlobalFunction.GetTable_Header(gTable, lxtLanguageCode, Convert.ToByte(gPlanetSeTable[x]));
                ReportText += WrapSubHeading(tableHeader);
                // Kind 0 is looked up by planet and house, and kind 1 by planet and Rasi[0]. The
                // kind 0 result is copied into tableValue before the second lookup reuses
                // gPredictionText.
                table.GetRatnaVicharPrediction(lxtLanguageCode, 0, Convert.ToByte(gPlanetSeTable[x]), house, (byte)text);
                tableValue = GlobalFunction.gPredictionText;
                while (tableValue.EndsWith("\r\n"))
                    tableValue = tableValue.Substring(0, tableValue.Length - 2);
                table.GetRatnaVicharPrediction(lxtLanguageCode, 1, Convert.ToByte(gPlanetSeTable[x]), GlobalFunction.ActiveSet.Rasi[0], (byte)text);
                while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                // For planet numbers above 7, the kind 1 text gets the sign the planet occupies,
                // that sign's lord and the planet's gem.
                if (Convert.ToByte(gPlanetSeTable[x]) > 7)
                {
                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Replace("<Rasi>", GlobalFunction.GetTable_Header("Ratna_Vichar_Lagna", lxtLanguageCode, GlobalFunction.ActiveSet.Rasi[Convert.ToByte(gPlanetSeTable[x])]));
                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Replace("<RasiLord>", GlobalFunction.GetTable_Header("Planet_In_House_Reading", lxtLanguageCode, Astronomy.RLord(GlobalFunction.ActiveSet.Rasi[Convert.ToByte(gPlanetSeTable[x])])));
                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Replace("<RasiGem>", GlobalFunction.GetTable_Header(gTable, lxtLanguageCode, Convert.ToByte(gPlanetSeTable[x])));
                }
                // Results of ten characters or fewer are left out along with their separator.
                if (GlobalFunction.gPredictionText.Length > 10)
                {
                    tableValue += "\r\n\r\n"; 
                    tableValue += GlobalFunction.gPredictionText;
                }
                // Kind 2 text is added only for planets with strength 50 or more.
                if (text == 0)
                {
                    table.GetRatnaVicharPrediction(lxtLanguageCode, 2, Convert.ToByte(gPlanetSeTable[x]), GlobalFunction.ActiveSet.Rasi[0], (byte)text);
                    while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                        GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                    if (GlobalFunction.gPredictionText.Length > 10)
                    {
                        tableValue += "\r\n\r\n";
                        tableValue += GlobalFunction.gPredictionText;
                    }

                }
                while (tableValue.EndsWith("\r\n"))
                    tableValue = tableValue.Substring(0, tableValue.Length - 2);
                ReportText += tableValue;
                if (x < gPlanetSeTable.Count-1)
                    ReportText += "\r\n\r\n";
            }
            ReportText += "\r\n\r\n";
            gTable = "GemsPredictionOnStrength";
            tableHeader = GlobalFunction.GetTable_Header(gTable, lxtLanguageCode, 2);
            ReportText += WrapSubHeading(tableHeader);

            cnt = 0;
            // The year comes from the system clock, so which period the list starts from depends
            // on when the report is run.
            int year = DateTime.Now.Year;
            for (x = 0; x < 9; x++)
            {
                // The year is taken as the third '/'-separated field of each period's start date.
                int planetStY = Convert.ToInt32(gDasaPeriod[x].ToString().Split('/')[2]);
                if (planetStY >= year)
                {
                    // Starts one period before the first period that begins this year or later, so
                    // the period already running is included. Example: if the third period is the
                    // first to qualify, cnt becomes 1. If none qualifies, cnt stays 0 and all nine
                    // periods are listed.
                    cnt = x-1;
                    if (cnt < 0)
                        cnt = 0;
                    break;
                }
            }
            string planetName="";
            for (int i = cnt; i < 9; i++)
            {
                GlobalFunction.gPredictionText = "";
                tableValue = "";
                gTable = "Planet_In_House_Reading";
                // Period planet names come from the Planet_In_House_Reading headers, indexed by
                // the planet in gDasaPl.
                planetName = GlobalFunction.GetTable_Header(gTable, lxtLanguageCode, Convert.ToByte(gDasaPl[i]));
                ReportText += WrapSubHeading2(planetName);
                // A period's range runs from its own start date to the next period's, hence
                // gDasaPeriod[i + 1].
                tableHeader = "(" + gDasaPeriod[i] + " - " + gDasaPeriod[i + 1] + ")";
                ReportText += WrapSubHeading2Eng(tableHeader);

                cnt = 0;
                x = 0;
                y = 0;
                temp = 0;
                // Takes column i of gAntaSt: the strength of each of the nine planets within
                // period i, with index c standing for planet c+1.
                int[] gAnta = new int[9];
                for (byte c = 1; c <= 9; c++)
                    gAnta[c - 1] = gAntaSt[c-1][i];

                // Fresh tables keep this period's ranking separate from the overall one; the loop
                // below is the same repeated-maximum ranking as above.
                gDasaStTable = new System.Collections.Hashtable();
                gPlanetSeTable = new System.Collections.Hashtable();

                temp = -1;
                found = false;
                while (true)
                {
                    found = false;
                    for (int c = 0; c < gAnta.Length; c++)
                    {
                        if (temp < gAnta[c])
                        {
                            bool existNow = gPlanetSeTable.ContainsValue(c + 1);
                            if (existNow == false)
                            {
                                temp = gAnta[c];
                                j = c + 1;
                                found = true;
                            }
                        }
                    }
                    if (!found)
                        break;

                    gDasaStTable.Add(cnt, temp);
                    gPlanetSeTable.Add(cnt, j);
                    cnt++;
                    temp = -1;
                }

                cnt = 0;
                x = 0;
                y = 0;
                int l2=0;

                // Applies the same banding as StCnt, with the shared StRange bounds, to this
                // period's ranking.
                int[] StRange1 = new int[4];
                for (y = 0; y < 4; y++)
                {
                    for (l2 = x; l2 < gDasaStTable.Count; l2++)
                    {
                        if (StRange[y] <= Convert.ToInt32(gDasaStTable[l2]))
                            cnt++;
                        else
                        {
                            StRange1[y] = cnt;
                            cnt = 0;
                            x = l2;
                            break;
                        }
                    }
                    if (l2 == gDasaStTable.Count)
                    {
                        StRange1[y] = cnt;
                        cnt = 0;
                        x = l2;
                    }
                }
                GlobalFunction.gPredictionText = "";
                ratnaNames = "";
                ratnaImages = "";
                tableHeader = "";
                gTable = "GemsPredictionOnStrength";
                cnt = 0;
                x = 0;
                // Bands 0 and 1 use notes 4/5 and 6/7 (m * 2 + 4 for one gem, + 5 for several). An
                // empty band is skipped without advancing cnt, since it holds no entries.
                for(int m=0;m<2;m++)
                {
                    
                    ratnaNames = "";
                    ratnaImages = "";
                    tableHeader = "";

                    x = StRange1[m];
                    if (x < 1)
                        continue;

                    
                    // Uses the same join-and-split naming as the first section: the last gem fills
                    // the ...Ratna2 placeholder and the rest fill ...Ratna1.
                    for (l2 = cnt; l2 < x + cnt; l2++)
                    {
                        gTable = "Ratna_Vichar_House";
                        ratnaNames += GlobalFunction.GetTable_Header(gTable, lxtLanguageCode, Convert.ToByte(gPlanetSeTable[l2]));
                        if (l2 < x + cnt - 1)
                            ratnaNames += ",";
                    }
                    imageName = ratnaNames.Split(',');
                    ratnaNames = "";
                    if (imageName.Length == 1)
                    {
                        ratnaImages = imageName[0];
                        tableHeader = "";
                    }
                    else
                    {
                        tableHeader = imageName[imageName.Length - 1];
                        ratnaImages = "";
                        for (int n = 0; n < imageName.Length - 1; n++)
                        {
                            ratnaImages += imageName[n];
                            ratnaImages += ListSeparator + " ";
                        }
                        ratnaImages = ratnaImages.Substring(0, ratnaImages.Length - 2);
                    }
                    gTable = "GemsPredictionOnStrength";
                    
                    if (x == 1)
                        tableValue = GlobalFunction.GetTable_Notes(gTable, lxtLanguageCode, (byte)(m * 2 + 4));
                    else
                        tableValue = GlobalFunction.GetTable_Notes(gTable, lxtLanguageCode, (byte)(m * 2 + 5));
                    
                    // Only the top band's note names the period planet, through <DashaPlanet>.
                    if (m == 0)
                    {
                        tableValue = tableValue.Replace("<BestRatna1>", ratnaImages).Replace("<BestRatna2>", tableHeader).Replace("<DashaPlanet>", planetName);
                    }
                    else
                    {
                        tableValue = tableValue.Replace("<GoodRatna1>", ratnaImages).Replace("<GoodRatna2>", tableHeader);
                    }
                    // A separator goes between the two band notes only when text is already
                    // present.
                    if (GlobalFunction.gPredictionText.Length > 4)
                        GlobalFunction.gPredictionText += "\r\n\r\n";

                    GlobalFunction.gPredictionText += tableValue;
                    cnt += x;
                }

                // Band 2 uses notes 8/9. Its text is held in tableValue rather than added at once,
                // so the band 3 text and the closing note can follow it.
                int band = 2;
                ratnaNames = "";
                ratnaImages = "";
                tableHeader = "";
                x = StRange1[band];
                tableValue = "";
                if (x >= 1)
                {
                    for (l2 = cnt; l2 < x + cnt; l2++)
                    {
                        gTable = "Ratna_Vichar_House";
                        ratnaNames += GlobalFunction.GetTable_Header(gTable, lxtLanguageCode, Convert.ToByte(gPlanetSeTable[l2]));
                        if (l2 < x + cnt - 1)
                            ratnaNames += ",";
                    }
                    imageName = ratnaNames.Split(',');
                    ratnaNames = "";
                    if (imageName.Length == 1)
                    {
                        ratnaImages = imageName[0];
                        tableHeader = "";
                    }
                    else
                    {
                        tableHeader = imageName[imageName.Length - 1];
                        ratnaImages = "";
                        for (int n = 0; n < imageName.Length - 1; n++)
                        {
                            ratnaImages += imageName[n];
                            ratnaImages += ListSeparator + " ";
                        }
                        ratnaImages = ratnaImages.Substring(0, ratnaImages.Length - 2);
                    }
                    gTable = "GemsPredictionOnStrength";

                    if (x == 1)
                        tableValue = GlobalFunction.GetTable_Notes(gTable, lxtLanguageCode, (byte)(band * 2 + 4));
                    else
                        tableValue = GlobalFunction.GetTable_Notes(gTable, lxtLanguageCode, (byte)(band * 2 + 5));

                    tableValue = tableValue.Replace("<BadRatna1>", ratnaImages).Replace("<BadRatna2>", tableHeader);
                }
                if (GlobalFunction.gPredictionText.Length > 4)
                    GlobalFunction.gPredictionText += "\r\n\r\n";
                // cnt advances even when x is 0, so band 3 starts right after band 2.
                cnt += x;

                band = 3;
                ratnaNames = "";
                ratnaImages = "";
                tableHeader = "";
                x = StRange1[band];
                // Note 12 goes between the band 2 and band 3 texts only when both bands have gems.
                // gTable already holds GemsPredictionOnStrength here because band 2 was filled.
                if (x >= 1 && StRange1[band - 1] >= 1)
                    tableValue += GlobalFunction.GetTable_Notes(gTable, lxtLanguageCode, 12);

                if (x >= 1)
                {
                    for (l2 = cnt; l2 < x + cnt; l2++)
                    {
                        gTable = "Ratna_Vichar_House";
                        ratnaNames += GlobalFunction.GetTable_Header(gTable, lxtLanguageCode, Convert.ToByte(gPlanetSeTable[l2]));
                        if (l2 < x + cnt - 1)
                            ratnaNames += ",";
                    }
                    imageName = ratnaNames.Split(',');
                    ratnaNames = "";
                    if (imageName.Length == 1)
                    {
                        ratnaImages = imageName[0];
                        tableHeader = "";
                    }
                    else
                    {
                        tableHeader = imageName[imageName.Length - 1];
                        ratnaImages = "";
                        for (int n = 0; n < imageName.Length - 1; n++)
                        {
                            ratnaImages += imageName[n];
                            ratnaImages += ListSeparator + " ";
                        }
                        ratnaImages = ratnaImages.Substring(0, ratnaImages.Length - 2);
                    }
                    gTable = "GemsPredictionOnStrength";

                    string worstText = "";
                    // Band 3 uses notes 10/11.
                    if (x == 1)
                        worstText += GlobalFunction.GetTable_Notes(gTable, lxtLanguageCode, (byte)(band * 2 + 4));
                    else
                        worstText += GlobalFunction.GetTable_Notes(gTable, lxtLanguageCode, (byte)(band * 2 + 5));

                    // When band 2 text precedes it, the band 3 text is trimmed so it joins that
                    // text without extra spacing.
                    if (StRange1[band - 1] > 0)
                        worstText = worstText.Trim();

                    tableValue += worstText;
                    tableValue = tableValue.Replace("<WorstRatna1>", ratnaImages).Replace("<WorstRatna2>", tableHeader);
                }
                // Note 13 closes the weaker-band text only when band 2 or band 3 produced any
                // text.
                if (tableValue != "")
                    tableValue += GlobalFunction.GetTable_Notes(gTable, lxtLanguageCode, 13);

                GlobalFunction.gPredictionText += tableValue;
                ReportText += GlobalFunction.gPredictionText;
                // No separator follows the ninth period; the TrimEnd below also removes any
                // trailing whitespace left over.
                if (i < 8)
                    ReportText += "\r\n\r\n";
                
            }
            ReportText = ReportText.TrimEnd();
            // The title is header entry 0 of GemsPredictionOnStrength, shown bold in ThemeColor03
            // as a Run in TextFamily08. ImageSource comes from the same loaded scheme.
            tableHeader = GlobalFunction.GetTable_Header("GemsPredictionOnStrength", lxtLanguageCode, 0);
            ThemePalette strct = new ThemePalette();
            strct = GlobalState.LoadFontSchemeWithCount();
            amyc.Text = "";
            amyc.Foreground = new SolidColorBrush(strct.ThemeColor03);
            amyc.FontWeight = FontWeights.Bold;
            Run run = new Run();
            run.Text = tableHeader;
            run.FontFamily=strct.TextFamily08;
            amyc.Inlines.Add(run);
            ImageSource = strct.TextFamily11.Source;            
        }

        /// <summary>
        /// Appends six matching sections to ReportText, each a subheading followed by its
        /// prediction text, then sets the title in amyc.
        /// </summary>
        private void BuildMatchingReport()
        {
            string val = "";
            DallaRa.Matrimony table = new DallaRa.Matrimony();
         string tableHeader = "";

            byte fontType = 1;
            for (int k = 0; k < 6; k++)
            {
            // Only one trailing CRLF is removed here, and a space just before a line break is
            // dropped.
            table.GetMatchingPred((short)k, lxtLanguageCode);
            if (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length- 2);
            
            GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Replace(" \r\n", "\r\n");
            fontType = 1;
            // Section 0's text is passed through ResolveConditionalBlocks. Sections 1 and 2 take
            // their headings from Matching3 and Matching2, in that order. Sections 4 and 5 both
            // use Matching5, with header entries 1 and 2 respectively.
            if (k == 0)
            {
                val = "Matching1";
                GlobalFunction.gPredictionText = ResolveConditionalBlocks(GlobalFunction.gPredictionText);
            }
            else if (k == 1)
            val = "Matching3";
            else if (k == 2)
            val = "Matching2";
            else if (k == 3)
            val = "Matching4";
            else if (k == 4)
            val = "Matching5";
            else if (k == 5)
            {
            val = "Matching5";
            fontType = 2;
            }
            tableHeader = GlobalFunction.GetTable_Header(val, lxtLanguageCode, fontType);
            // A separator precedes every section except the first, so the report has no leading
            // blank lines.
            if (k > 0)
                ReportText += "\r\n\r\n";
            ReportText += WrapSubHeading(tableHeader);
            ReportText += GlobalFunction.gPredictionText;
            }

            // Unlike the gem report, the title is plain text (header entry 0 of Matching1), and
            // the font is set on amyc itself.
            tableHeader = GlobalFunction.GetTable_Header("Matching1", lxtLanguageCode, 0);
            ThemePalette strct = new ThemePalette();
            strct = GlobalState.LoadFontSchemeWithCount();
            amyc.Text = tableHeader;
            amyc.Foreground = new SolidColorBrush(strct.ThemeColor03);
            amyc.FontFamily = strct.TextFamily08;
            amyc.FontWeight = FontWeights.Bold;
            ImageSource = strct.TextFamily11.Source;            
        }


    }
    
   
}
