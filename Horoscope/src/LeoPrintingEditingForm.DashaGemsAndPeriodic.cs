/*
 * Builds the text of several report pages for this print-and-edit window: dasha periods, rudraksh,
 * gems, nakshatra, yearly and monthly predictions. Each Show method calls a DallaRa prediction
 * routine, which leaves its result in the shared static GlobalFunction.gPredictionText. The method
 * strips trailing CRLF pairs from that text and appends it to ReportText, with blank lines and
 * heading wrappers between sections. Because every call overwrites gPredictionText, the text must
 * be read before the next call. Each method then sets the title block amyc and ImageSource from a
 * ThemePalette loaded through GlobalState.LoadFontSchemeWithCount.
 */
using System;
using System.Collections;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using DallaRa;
using Microsoft.Win32;

using System.Data;
using System.Data.OleDb;
using System.Data.SQLite;
using System.Data.Common;
using System.Text;
using System.Xml.XPath;

using System.Windows.Documents;
using System.Windows.Media;


namespace Horoscope
{
    public sealed partial class LeoPrintingEditingForm : Window
    {
        /// <summary>
        /// Writes each mahadasha section to ReportText, and under it the antardasha sections that
        /// fall in range. Year 0 selects all nine mahadashas and all their sub-periods. A positive
        /// Year keeps only periods from GlobalFunction.LKVarshYear up to LKVarshYear + Year. A
        /// negative Year leaves both bounds at 0, so no section is written.
        /// </summary>
        private void ShowDashaReport(int Year)
        {
            DallaRa.Dashas d = new DallaRa.Dashas();
            string[] DashaStartDate = new string[10];
            short[] DashaLord = new short[9];
            double[] FctAge = null;
            int idx1 = 0;
            string[] Star = new string[10];
            double[] FctAge1 = null;
            short[] Rashi = new short[9];
            int idx11 = 0;
            bool isYearFile = default(bool);
            string str_Part_2;
            // Fills DashaStartDate with ten dates, the start of each of the nine periods plus the
            // end of the last, and DashaLord with the nine lord codes. The year of each date is
            // read from the third '/'-separated field.
            d.CallDashaPredictionCalc(1, 0, ref FctAge, ref idx1, ref DashaStartDate, ref DashaLord);

            DallaRa.Prediction p = new DallaRa.Prediction();

            int start_Dasa = 0;
            int end_Dasa = 0;
            int transiting_Date = DallaRa.GlobalFunction.LKVarshYear;

            // The end bounds below are exclusive, so 0..9 covers the nine mahadashas, and
            // DashaStartDate[i + 1] stays within the ten dates.
            if (Year == 0)
            {
                start_Dasa = 0;
                end_Dasa = 9;
            }
            else if (Year > 0)
            {
                // The first period starting in or after the transit year is found, and the period
                // before it, the one still running, is kept. With start years 1990, 2005 and 2012
                // and a transit year of 2010, index 2 matches, so start_Dasa is 1. A match at
                // index 0 is clamped to 0.
                for (int i = 0; i < 9; i++)
                {
                    if (Convert.ToInt32(DashaStartDate[i].ToString().Split('/')[2]) >= transiting_Date)
                    {
                        start_Dasa = i - 1;
                        if (start_Dasa < 0)
                            start_Dasa = 0;
                        break;
                    }
                }
                // The end is the first period whose start year reaches the transit year plus Year.
                // That index is excluded, so the period starting in or after the limit is not
                // printed.
                for (int i = 0; i < 9; i++)
                {
                    if (Convert.ToInt32(DashaStartDate[i].ToString().Split('/')[2]) >= (transiting_Date + Year))
                    {
                        end_Dasa = i;
                        if (end_Dasa < 0)
                            end_Dasa = 0;
                        break;
                    }
                }
            }

            ThemePalette oPrint = default(ThemePalette);
            for (byte i = (byte)start_Dasa; i < (byte)end_Dasa; i++)
            {
                // Mode 2 loads the reading for mahadasha i into gPredictionText. ExpandDasaBlock
                // then gets the dates and the index.
                p.GetDasaReading(2, lxtLanguageCode, i, DashaLord, FctAge);

                ExpandDasaBlock(DashaStartDate, i);

                oPrint = default(ThemePalette);
                // The palette, the resource manager and the localized styling are reloaded on
                // every pass. ReplaceDashaPlaceholders reads mantra names from this same
                // Resources.
                oPrint = GlobalState.LoadFontSchemeWithCount();
                Resources = GlobalState.GetCurrentResourceManager();
                ApplyLocalizedStyling();

                // Row 1 of the MahaDasaSmall header table is a template; <Planet1> is filled with
                // the localized name for this period's lord code.
                str_Part_2 = DallaRa.GlobalFunction.GetTable_Header("MahaDasaSmall", lxtLanguageCode, 1);
                str_Part_2 = str_Part_2.Replace("<Planet1>", PlanetNames[DashaLord[i]]);

                ReportText += WrapSubHeading2(str_Part_2);

                str_Part_2 = DallaRa.GlobalFunction.GetTable_Header("MahaDasaSmall", lxtLanguageCode, 2);
                // Row 2 holds the date range, from this period's start date to the next period's
                // start date.
                str_Part_2 = str_Part_2.Replace("<Date1>", DashaStartDate[i]).Replace("<Date2>", DashaStartDate[i + 1]);

                ReportText += WrapSubHeading2Eng(str_Part_2);

                // Trailing CRLF pairs are removed so that the separators added after the text are
                // the only blank lines.
                while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                {
                    DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                }

                ReportText += DallaRa.GlobalFunction.gPredictionText + "\r\n\r\n";

                // The mahadasha arrays are computed again before each sub-period calculation.
                d.CallDashaPredictionCalc(1, 0, ref FctAge, ref idx1, ref DashaStartDate, ref DashaLord);

                // Mode 2 fills Star with ten sub-period dates and Rashi with nine sub-lord codes
                // for mahadasha i + 1, counted from 1. FctAge1[15] is read below as the lord code
                // of this mahadasha.
                d.CallDashaCalc(2, 0, (byte)(i + 1), ref FctAge1, ref idx11, ref Star, ref Rashi);

                int calc_Dash2 = 0;
                int calc_Dash2_End = 0;

                if (Year == 0)
                {
                    calc_Dash2 = 0;
                    calc_Dash2_End = 9;
                }
                else if (Year > 0)
                {
                    // The same window search is done on the sub-period dates, over all ten
                    // entries. When nothing reaches the transit year, calc_Dash2 stays 0.
                    for (int k = 0; k <= 9; k++)
                    {
                        if (Convert.ToInt32(Star[k].ToString().Split('/')[2]) >= transiting_Date)
                        {
                            calc_Dash2 = k - 1;
                            if (calc_Dash2 < 0)
                                calc_Dash2 = 0;
                            break;
                        }
                    }

                    // Each non-matching k moves the end forward, so if no date reaches the limit
                    // the end becomes 9 and every sub-period from calc_Dash2 onward is printed.
                    for (int k = 0; k <= 9; k++)
                    {
                        if (Convert.ToInt32(Star[k].ToString().Split('/')[2]) >= (transiting_Date + Year))
                        {
                            calc_Dash2_End = k;
                            if (calc_Dash2_End < 0)
                                calc_Dash2_End = 0;
                            break;
                        }
                        calc_Dash2_End = k;
                    }
                }


                // Mode 3 loads the reading for sub-period j into gPredictionText before its
                // placeholders are filled.
                for (byte j = (byte)calc_Dash2; j < (byte)calc_Dash2_End; j++)
                {
                    p.GetDasaReading(3, lxtLanguageCode, j, Rashi, FctAge1);

                    // The positional order matters here. ReplaceDashaPlaceholders receives the
                    // mahadasha dates in its parameter named Star, with i as Antar. Its
                    // DashaStartDate parameter receives the sub-period dates, with j as Year.
                    DallaRa.GlobalFunction.gPredictionText = ReplaceDashaPlaceholders(DallaRa.GlobalFunction.gPredictionText, DashaStartDate, i, Star, j, (byte)FctAge1[15], (byte)Rashi[j]);

                    oPrint = default(ThemePalette);
                    oPrint = GlobalState.LoadFontSchemeWithCount();
                    Resources = GlobalState.GetCurrentResourceManager();
                    ApplyLocalizedStyling();

                    // An all-zero start or end date, with either separator, marks the sub-period
                    // as empty. No heading or text is written for it, and the flag also decides
                    // whether a page break follows the mahadasha.
                    if (Star[j] == "00/00/0000" || Star[j + 1] == "00/00/0000" || Star[j] == "00.00.0000" || Star[j + 1] == "00.00.0000")
                        isYearFile = true;
                    else
                    {
                        isYearFile = false;

                        str_Part_2 = DallaRa.GlobalFunction.GetTable_Header("AntarDasaSmall", lxtLanguageCode, 1);
                        // The heading joins the mahadasha lord and the sub-lord. Every '-' in the
                        // template is replaced with minusSign.
                        str_Part_2 = str_Part_2.Replace("<Planet1>", PlanetNames[(int)FctAge1[15]]).Replace("<Planet2>", PlanetNames[Rashi[j]]).Replace("-", minusSign);

                        ReportText += "\r\n\r\n";

                        ReportText += WrapSubHeading2(str_Part_2);

                        str_Part_2 = DallaRa.GlobalFunction.GetTable_Header("AntarDasaSmall", lxtLanguageCode, 2);
                        str_Part_2 = str_Part_2.Replace("<Date1>", Star[j]).Replace("<Date2>", Star[j + 1]);

                        ReportText += WrapSubHeading2Eng(str_Part_2);

                        while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                        {
                            DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                        }

                        ReportText += DallaRa.GlobalFunction.gPredictionText;

                        // Sub-periods are separated by a blank line; the last one in the window
                        // gets none.
                        if (j < calc_Dash2_End - 1)
                            ReportText += "\r\n\r\n";
                    }
                }

                // Page breaks go between mahadashas only. isYearFile holds the value from the last
                // sub-period processed, so a trailing empty sub-period suppresses the break.
                if (i < end_Dasa - 1 && isYearFile == false)
                {
                    ReportText += "\r\n" + NewPageMarker();
                }
            }
            ApplyLanguageResources();

            // Row 0 of the MahaDasaSmall table is the page title. It uses the palette loaded
            // during the last pass of the loop.
            string sPrint = DallaRa.GlobalFunction.GetTable_Header("MahaDasaSmall", lxtLanguageCode, 0);
            amyc.Text = sPrint;
            amyc.Foreground = new SolidColorBrush(oPrint.ThemeColor03);
            amyc.FontFamily = oPrint.TextFamily08;
            amyc.FontWeight = FontWeights.Bold;

            ImageSource = oPrint.TextFamily11.Source;
        }

        /// <summary>
        /// Fills the date and mantra placeholders in one sub-period's text. Num1 is the mahadasha
        /// lord code and Num2 the sub-lord code. The lord codes are placed on a ten-slot cycle, and
        /// the forward distance from Num1 to Num2 on that cycle picks which numbered SubDasaLord
        /// date tags are filled.
        /// </summary>
        private string ReplaceDashaPlaceholders(string strIn, string[] Star, byte Antar, string[] DashaStartDate, byte Year, byte Num1, byte Num2)
        {
            byte[] planets = new Byte[] { 4, 9, 6, 1, 2, 3, 8, 5, 7, 4 };

            string arr1 = "";

            int Lagna_Dasha_Balance = 0;

            byte num3 = 0;
            byte num4 = 0;

            // The loop does not stop at the first match, so a code that appears twice (4, at index
            // 0 and index 9) resolves to its last position, 9.
            for (int i = 0; i < planets.Length; i++)
            {
                if (planets[i] == Num1)
                {
                    num3 = (byte)i;
                }
                if (planets[i] == Num2)
                {
                    num4 = (byte)i;
                }
            }

            // Examples of the forward distance: Num1 9 (index 1) and Num2 1 (index 3) give 2. Num1
            // 1 and Num2 9 give 1 - 3 + 9 = 7. Num1 4 (index 9) and Num2 9 give 1 - 9 + 9 = 1.
            // Equal positions leave 0.
            if (num4 > num3)
            {
                Lagna_Dasha_Balance = num4 - num3;
            }
            if (num3 > num4)
            {
                Lagna_Dasha_Balance = (num4 - num3) + (planets.Length - 1);
            }

            // With a distance of 2 and Num1 9, okn is <SubDasaLord2Date[9]> and oko is
            // <SubDasaLord3Date[9]>. These tags receive the sub-period's start date and end date.
            string okn = "<SubDasaLord" + Lagna_Dasha_Balance + "Date[" + Num1 + "]>";
            string oko = "<SubDasaLord" + (Lagna_Dasha_Balance + 1) + "Date[" + Num1 + "]>";

            // The note text, minus its "DateSeparator=" prefix, becomes the separator that
            // replaces '/' in every date after GlobalState.AppendText has localized it.
            string spl = DallaRa.GlobalFunction.GetTable_Notes("AntarDasaSmall", lxtLanguageCode, 0);
            spl = spl.Replace("DateSeparator=", "");

            // The mahadasha dates are taken at Antar and Antar + 1, which is why the caller passes
            // the mahadasha array and index in these positions.
            if (strIn.Contains("<MahaDasaFrom"))
            {
                arr1 = GlobalState.AppendText(Star[Antar], lxtLanguageCode);
                strIn = strIn.Replace("<MahaDasaFrom[" + Num1 + "]>", arr1.Replace("/", spl));
            }
            if (strIn.Contains("<MahaDasaTo"))
            {
                arr1 = GlobalState.AppendText(Star[Antar + 1], lxtLanguageCode);
                strIn = strIn.Replace("<MahaDasaTo[" + Num1 + "]>", arr1.Replace("/", spl));
            }
            // The sub-period dates are taken at Year and Year + 1. Only tags that match the
            // computed distance and Num1 exactly are replaced.
            if (strIn.Contains(okn))
            {
                arr1 = GlobalState.AppendText(DashaStartDate[Year], lxtLanguageCode);
                strIn = strIn.Replace(okn, arr1.Replace("/", spl));
            }
            if (strIn.Contains(oko))
            {
                arr1 = GlobalState.AppendText(DashaStartDate[Year + 1], lxtLanguageCode);
                strIn = strIn.Replace(oko, arr1.Replace("/", spl));
            }

            // The mantra names are split from one resource string. This runs even when the text
            // has no AstroStrings tag.
            string[] sT = GlobalState.ExpandTemplateSegments(Resources.GetString("DBPlanetMantraSmallNm"), ref Resources);
            if (strIn.Contains("<AstroStrings."))
            {
                // Only the first mantra tag found, checked in order from index 0 to 8, is
                // replaced; every occurrence of that one tag is replaced.
                if (strIn.Contains("<AstroStrings.PlanetMantraSmall(0)>"))
                {
                    strIn = strIn.Replace("<AstroStrings.PlanetMantraSmall(0)>", sT[0]);
                }
                else if (strIn.Contains("<AstroStrings.PlanetMantraSmall(1)>"))
                {
                    strIn = strIn.Replace("<AstroStrings.PlanetMantraSmall(1)>", sT[1]);
                }
                else if (strIn.Contains("<AstroStrings.PlanetMantraSmall(2)>"))
                {
                    strIn = strIn.Replace("<AstroStrings.PlanetMantraSmall(2)>", sT[2]);
                }
                else if (strIn.Contains("<AstroStrings.PlanetMantraSmall(3)>"))
                {
                    strIn = strIn.Replace("<AstroStrings.PlanetMantraSmall(3)>", sT[3]);
                }
                else if (strIn.Contains("<AstroStrings.PlanetMantraSmall(4)>"))
                {
                    strIn = strIn.Replace("<AstroStrings.PlanetMantraSmall(4)>", sT[4]);
                }
                else if (strIn.Contains("<AstroStrings.PlanetMantraSmall(5)>"))
                {
                    strIn = strIn.Replace("<AstroStrings.PlanetMantraSmall(5)>", sT[5]);
                }
                else if (strIn.Contains("<AstroStrings.PlanetMantraSmall(6)>"))
                {
                    strIn = strIn.Replace("<AstroStrings.PlanetMantraSmall(6)>", sT[6]);
                }
                else if (strIn.Contains("<AstroStrings.PlanetMantraSmall(7)>"))
                {
                    strIn = strIn.Replace("<AstroStrings.PlanetMantraSmall(7)>", sT[7]);
                }
                else if (strIn.Contains("<AstroStrings.PlanetMantraSmall(8)>"))
                {
                    strIn = strIn.Replace("<AstroStrings.PlanetMantraSmall(8)>", sT[8]);
                }
            }

            return strIn;
        }

        /// <summary>
        /// Writes four rudraksh prediction parts, numbered 1 to 4, to ReportText with a blank line
        /// between them. The title comes from the Rudraksh header table.
        /// </summary>
        private void ShowRudrakshReading()
        {
            DallaRa.Prediction p = new DallaRa.Prediction();

            string arl = "";
            ThemePalette oPrint = default(ThemePalette);

            for (int i = 0; i < 4; i++)
            {
                p.CallRudrakshPrediction((byte)(i + 1), lxtLanguageCode);

                if (i == 3)
                {
                    // Only in the fourth part is the <Rudraksh> tag filled, with the recommended
                    // items joined by ListSeparator and a space.
                    ArrayList the = p.GetRudrakshReading();
                    arl = "";
                    for (int j = 0; j < the.Count; j++)
                    {
                        arl = arl + the[j].ToString() + ListSeparator + " ";
                    }
                    // The last two characters are the trailing separator and space, assuming
                    // ListSeparator is one character. An empty list leaves the string empty, and
                    // the tag is replaced by nothing.
                    if (arl.Length > 1)
                    {
                        arl = arl.Substring(0, arl.Length - 2);
                    }
                    DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Replace("<Rudraksh>", arl);
                }

                while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                {
                    DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                }

                oPrint = default(ThemePalette);
                oPrint = GlobalState.LoadFontSchemeWithCount();

                ReportText += DallaRa.GlobalFunction.gPredictionText;

                if (i < 3)
                    ReportText += "\r\n\r\n";
            }

            string sPrint = DallaRa.GlobalFunction.GetTable_Header("Rudraksh", lxtLanguageCode, 0);

            amyc.Text = sPrint;
            amyc.Foreground = new SolidColorBrush(oPrint.ThemeColor03);
            amyc.FontFamily = oPrint.TextFamily08;
            amyc.FontWeight = FontWeights.Bold;

            ImageSource = oPrint.TextFamily11.Source;
        }

        /// <summary>
        /// Writes the two gem prediction parts, modes 0 and 1, for ActiveSet.Rasi[0], separated by
        /// a blank line. No trailing CRLF trimming is done here.
        /// </summary>
        private void ShowGemsReading()
        {
            DallaRa.Prediction p = new DallaRa.Prediction();

            p.GetGemsReading(0, DallaRa.GlobalFunction.ActiveSet.Rasi[0], lxtLanguageCode);

            ThemePalette oPrint = default(ThemePalette);
            oPrint = GlobalState.LoadFontSchemeWithCount();

            ReportText = ReportText + DallaRa.GlobalFunction.gPredictionText + "\r\n\r\n";

            p.GetGemsReading(1, DallaRa.GlobalFunction.ActiveSet.Rasi[0], lxtLanguageCode);
            
            ReportText += DallaRa.GlobalFunction.gPredictionText;

            string sPrint = DallaRa.GlobalFunction.GetTable_Header("GemsPrediction", lxtLanguageCode, 0);

            amyc.Text = sPrint;
            amyc.Foreground = new SolidColorBrush(oPrint.ThemeColor03);
            amyc.FontFamily = oPrint.TextFamily08;
            amyc.FontWeight = FontWeights.Bold;

            ImageSource = oPrint.TextFamily11.Source;
        }

        /// <summary>
        /// Writes the nakshatra page. The sequence of prose sections, shlokas and Paya, Moon, Sun
        /// and Mars readings is driven by the code table bx. The indexes into f5 come from
        /// CallAvakhadaCalc: 4 plus 1 and 5 for the nakshatra, 2 for the rashi shlokas, 9 and 10
        /// for gana and yoni, 3 for the planet and 18 for Paya.
        /// </summary>
        private void ShowNakshatraReading()
        {
            DallaRa.Teva jn;
            byte[] f5;
            jn = new DallaRa.Teva();
            jn.CallAvakhadaCalc(out f5);

            string r7 = "Nakshatra_Reading";

            ushort f6 = 0;

            // The codes 1 to 19 are Nakshatra_Reading section numbers, and 0 means the next
            // shloka. 20 is Paya_Vichar, and 30, 40 and 50 are the Moon, Sun and Mars readings.
            // The sixteen zeros are used in order: five nakshatra shlokas, eight rashi shlokas,
            // then one each for gana, yoni and planet.
            int[] bx = new int[] { 1, 0, 2, 0, 3, 0, 4, 0, 5, 0, 20, 6, 0, 7, 0, 8, 0, 9, 0, 10, 0, 11, 0, 12, 0, 14, 0, 15, 0, 16, 0, 30, 40, 50, 17 , 0};

            int en = 0;
            int em = 1;
            int idx1 = 0;
            ThemePalette oPrint = default(ThemePalette);

            string str_Day = "";

            for (int i = 0; i < bx.Length; i++)
            {
                if (bx[i] > 0 && bx[i] < 20)
                {
                    r7 = "Nakshatra_Reading";
                    DallaRa.GlobalFunction.GetNakshatraPrediction(r7, (ushort)(f5[4] + 1), (ushort)(f5[5]), (ushort)(Convert.ToByte(bx[i])), lxtLanguageCode);

                    // The untrimmed length of the latest nakshatra section is kept. Each shloka
                    // slot that follows is written only if that length was at least 5.
                    idx1 = DallaRa.GlobalFunction.gPredictionText.Length;

                    oPrint = default(ThemePalette);
                    oPrint = GlobalState.LoadFontSchemeWithCount();

                    while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                    {
                        DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                    }

                    // Text shorter than 5 characters after trimming is treated as empty and
                    // skipped. The first entry of bx gets no blank lines in front of it.
                    if (DallaRa.GlobalFunction.gPredictionText.Length >= 5)
                    {
                        if (i > 0)
                            ReportText += "\r\n\r\n";
                        ReportText += DallaRa.GlobalFunction.gPredictionText;
                    }
                }
                else if (bx[i] == 0)
                {
                    // en selects the shloka group and em counts within it. When em passes the
                    // group size (5, 8, 1, 1, 1), en moves to the next group and em returns to 1.
                    if (en == 0)
                    {
                        r7 = "Shlokas_on_Nakshatra";
                        DallaRa.GlobalFunction.GetShlokas(r7, (ushort)(f5[4] + 1), (ushort)em, lxtLanguageCode);
                        em++;
                        if (em > 5)
                        {
                            en++;
                            em = 1;
                        }
                    }
                    else if (en == 1)
                    {
                        r7 = "Shlokas_on_Rashi";
                        DallaRa.GlobalFunction.GetShlokas(r7, (ushort)(f5[2] + 1), (ushort)em, lxtLanguageCode);
                        em++;
                        if (em > 8)
                        {
                            en++;
                            em = 1;
                        }
                    }
                    else if (en == 2)
                    {
                        r7 = "Shlokas_on_Gana";
                        DallaRa.GlobalFunction.GetShlokas(r7, (ushort)(f5[9] + 1), (ushort)em, lxtLanguageCode);
                        em++;
                        if (em > 1)
                        {
                            en++;
                            em = 1;
                        }
                    }
                    else if (en == 3)
                    {
                        r7 = "Shlokas_on_Yoni";
                        DallaRa.GlobalFunction.GetShlokas(r7, (ushort)(f5[10] + 1), (ushort)em, lxtLanguageCode);
                        em++;
                        if (em > 1)
                        {
                            en++;
                            em = 1;
                        }
                    }
                    else if (en == 4)
                    {
                        r7 = "Shlokas_on_Planet";
                        DallaRa.GlobalFunction.GetShlokas(r7, f5[3], (ushort)em, lxtLanguageCode);
                        em++;
                        if (em > 1)
                        {
                            en++;
                            em = 1;
                        }
                    }

                    if (idx1 < 5)
                    {
                        DallaRa.GlobalFunction.gPredictionText = "";
                    }
                    else
                    {
                        while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                        {
                            DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                        }

                        if (DallaRa.GlobalFunction.gPredictionText.Length < 5)
                        {
                            DallaRa.GlobalFunction.gPredictionText = "";
                        }
                        else
                        {
                            ReportText += "\r\n\r\n";
                            ReportText += WrapShloka("", 1);

                            // The shloka is placed between WrapShloka markers 1 and 2. Each line
                            // is indented two tabs, and lines shorter than 15 characters get four
                            // tabs.
                            string[] strarr = DallaRa.GlobalFunction.gPredictionText.Split(new string[] { "\r\n" }, StringSplitOptions.None);

                            for (int j = 0; j < strarr.Length ; j++)
                            {
                                str_Day = "\t\t" + strarr[j];

                                if (strarr[j].Length < 15)
                                    str_Day = "\t\t\t\t" + strarr[j];

                                ReportText += str_Day;
                                if (j < strarr.Length - 1)
                                    ReportText += "\r\n";

                            }

                            ReportText += WrapShloka("", 2);
                        }
                    }
                }
                else if (bx[i] == 20)
                {
                    r7 = "Paya_Vichar";
                    DallaRa.GlobalFunction.GetPayaVicharPrediction(r7, (ushort)(f5[18] + 1), lxtLanguageCode);

                    oPrint = default(ThemePalette);
                    oPrint = GlobalState.LoadFontSchemeWithCount();

                    while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                    {
                        DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                    }


                    if (DallaRa.GlobalFunction.gPredictionText.Length >= 5)
                    {
                        ReportText += "\r\n\r\n";
                        ReportText += DallaRa.GlobalFunction.gPredictionText;
                    }
                }
                else if (bx[i] == 30)
                {
                    r7 = "Moon_Reading";
                    // This is the position of Rasi[2] counted from Rasi[0]. For example, with
                    // Rasi[0] 10 and Rasi[2] 3, a floored remainder of -7 by 12 is 5, so f6 is 6.
                    f6 = (ushort)(CalculationHelpers.FloorRemainderFloat(DallaRa.GlobalFunction.ActiveSet.Rasi[2] - DallaRa.GlobalFunction.ActiveSet.Rasi[0], 12) + 1);
                    DallaRa.GlobalFunction.GetSunMoonMarsPrediction(r7, f6, 1, lxtLanguageCode);

                    oPrint = default(ThemePalette);
                    oPrint = GlobalState.LoadFontSchemeWithCount();

                    while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                    {
                        DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                    }

                    if (DallaRa.GlobalFunction.gPredictionText.Length >= 5)
                    {
                        ReportText += "\r\n\r\n";
                        ReportText += DallaRa.GlobalFunction.gPredictionText;
                    }
                }
                else if (bx[i] == 40)
                {
                    r7 = "Sun_Reading";
                    f6 = (ushort)(CalculationHelpers.FloorRemainderFloat(DallaRa.GlobalFunction.ActiveSet.Rasi[1] - DallaRa.GlobalFunction.ActiveSet.Rasi[0], 12) + 1);
                    DallaRa.GlobalFunction.GetSunMoonMarsPrediction(r7, f6, 1, lxtLanguageCode);

                    oPrint = default(ThemePalette);
                    oPrint = GlobalState.LoadFontSchemeWithCount();

                    while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                    {
                        DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                    }

                    if (DallaRa.GlobalFunction.gPredictionText.Length >= 5)
                    {
                        ReportText += "\r\n\r\n";
                        ReportText += DallaRa.GlobalFunction.gPredictionText;
                    }
                }
                else if (bx[i] == 50)
                {
                    r7 = "Mars_Reading";
                    f6 = (ushort)(CalculationHelpers.FloorRemainderFloat(DallaRa.GlobalFunction.ActiveSet.Rasi[3] - DallaRa.GlobalFunction.ActiveSet.Rasi[0], 12) + 1);
                    DallaRa.GlobalFunction.GetSunMoonMarsPrediction(r7, f6, 1, lxtLanguageCode);

                    oPrint = default(ThemePalette);
                    oPrint = GlobalState.LoadFontSchemeWithCount();

                    while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                    {
                        DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                    }

                    if (DallaRa.GlobalFunction.gPredictionText.Length >= 5)
                    {
                        ReportText += "\r\n\r\n";
                        ReportText += DallaRa.GlobalFunction.gPredictionText;
                    }
                }
            }

            // TrimEnd removes the blank lines left by sections that were skipped at the end.
            ReportText = ReportText.TrimEnd();

            string sPrint = DallaRa.GlobalFunction.GetTable_Header("Nakshatra_Reading", lxtLanguageCode, 0);

            amyc.Text = sPrint;
            amyc.Foreground = new SolidColorBrush(oPrint.ThemeColor03);
            amyc.FontFamily = oPrint.TextFamily08;
            amyc.FontWeight = FontWeights.Bold;

            // The palette is the one loaded by the last section that produced text.
            ImageSource = oPrint.TextFamily11.Source;
        }

        /// <summary>
        /// Writes the nine yearly prediction parts, 0 to 8, for NatalSign. The title is made of two
        /// runs: the header row 0 text, then " - " and the sign, in a second font.
        /// </summary>
        private void ShowYearlyPredictions()
        {
            DallaRa.Prediction p = new DallaRa.Prediction();
            string oet = "";
            string str_Part_2 = "";
            for (byte i = 0; i <= (byte)8; i++)
            {
                p.GetYearlyPrediction(NatalSign, i, i, lxtLanguageCode);

                while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                    DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);

                // Part 0 has no subheading. Parts 1 to 8 get row i of the YearlyPredictionNew
                // table, but only when their trimmed text is longer than 2 characters.
                if (i > 0 && DallaRa.GlobalFunction.gPredictionText.Length > 2)
                {
                    str_Part_2 = "YearlyPredictionNew";
                    oet = DallaRa.GlobalFunction.GetTable_Header(str_Part_2, lxtLanguageCode, i);

                    ReportText = ReportText + WrapSubHeading(oet);
                }

                ReportText += DallaRa.GlobalFunction.gPredictionText;

                if (i < (byte)8)
                    ReportText += "\r\n\r\n";
            }
            ReportText = ReportText.TrimEnd();

            oet = DallaRa.GlobalFunction.GetTable_Header("YearlyPredictionNew", lxtLanguageCode, 0);

            ThemePalette pl;
            pl = GlobalState.LoadFontSchemeWithCount();

            // Text is cleared first so that the two runs added below are the only content of amyc.
            amyc.Text = "";
            amyc.Foreground = new SolidColorBrush(pl.ThemeColor03);
            amyc.FontWeight = FontWeights.Bold;
            Run nnn = new Run();
            nnn.Text = oet;
            nnn.FontFamily = pl.TextFamily08;
            amyc.Inlines.Add(nnn);
            nnn = new Run();
            nnn.Text = " - " + NatalSign.ToString();
            nnn.FontFamily = pl.TextFamily25;
            amyc.Inlines.Add(nnn);

            ImageSource = pl.TextFamily11.Source;
        }

        /// <summary>
        /// Writes the monthly area predictions for a month shifted from MonthIndex2 by MonthOffset.
        /// MahPredictionCalc provides the period values Mhd and Bhuktd and one Star byte per area,
        /// which GetMahPrediction uses for each area.
        /// </summary>
        private void ShowDailyPredictions()
        {
            byte Mhd = 0, Bhuktd = 0;

            DallaRa.Prediction p = new DallaRa.Prediction();

            string sen = "";
            byte[] Star = null;

            // Floored division carries the year. MonthIndex2 11 with offset 3 gives 13, so month 2
            // of the next year. MonthIndex2 1 with offset -2 gives -2, so month 11 of the previous
            // year, assuming a floored remainder.
            int Cmonth1 = (int)(CalculationHelpers.FloorRemainderFloat((MonthIndex2 - 1 + MonthOffset), 12) + 1);
            int StrYear1 = (int)(Math.Floor((double)(MonthIndex2 - 1 + MonthOffset) / 12));

            int TransitingYear = GlobalState.SessionStartTime.Year + StrYear1;
            p.MahPredictionCalc(Cmonth1, TransitingYear, ref Mhd, ref Bhuktd, ref Star);
            

            for (byte i = 1; i <= 8; i++)
            {
                // Area 8 is skipped when ActiveSet.Sex is 0. In that case the separator left after
                // area 7 is removed by the TrimEnd below.
                if (!(i == 8 && DallaRa.GlobalFunction.ActiveSet.Sex == 0))
                {
                    p.GetMahPrediction(i, Mhd, Bhuktd, Star[i - 1], lxtLanguageCode);

                    sen = DallaRa.GlobalFunction.GetTable_Header("MahPhal", lxtLanguageCode, i);

                    // The heading is added only when the untrimmed text is longer than 10
                    // characters, so the text of a very short area still appears, without a
                    // heading.
                    if (DallaRa.GlobalFunction.gPredictionText.Length > 10)
                    {
                        ReportText = ReportText + WrapSubHeading(sen);
                    }

                    while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                    {
                        DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                    }
                    ReportText += DallaRa.GlobalFunction.gPredictionText;

                    if (i < (byte)8)
                    {
                        ReportText += "\r\n\r\n";
                    }
                }
            }
            ReportText = ReportText.TrimEnd();

            // The title is row 2 of the DailyPredictionWithArea table followed by the month name
            // at index Cmonth1 - 1. The year is a separate run in a second font.
            sen = DallaRa.GlobalFunction.GetTable_Header("DailyPredictionWithArea", lxtLanguageCode, (byte)2);

            ThemePalette pl;
            pl = GlobalState.LoadFontSchemeWithCount();

            amyc.Text = "";
            amyc.Foreground = new SolidColorBrush(pl.ThemeColor03);
            amyc.FontWeight = FontWeights.Bold;
            Run nnn = new Run();
            nnn.Text = sen + " " + MonthNames[Cmonth1 - 1];
            nnn.FontFamily = pl.TextFamily08;
            amyc.Inlines.Add(nnn);
            nnn = new Run();
            nnn.Text = " " + (TransitingYear).ToString();
            nnn.FontFamily = pl.TextFamily25;
            amyc.Inlines.Add(nnn);

            ImageSource = pl.TextFamily11.Source;
        }

    }   
}
