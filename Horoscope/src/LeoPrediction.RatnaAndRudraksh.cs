/*
 * Builds two report views for the LeoPrediction control's PredictionDocument flow document: a
 * gemstone report and a Rudraksh report. Each method clears the document and rebuilds it from
 * passages that Prediction calls leave in the shared GlobalFunction.gPredictionText, plus rows
 * looked up with GlobalFunction.GetTable_Header and GetTable_Notes. Each Prediction call
 * overwrites that shared text, so it has to be read or copied before the next call. The gem report
 * ranks planet strengths from Remedies in descending order, groups them into strength bands, and
 * puts gem names into placeholder tokens. It then adds one section per ranked planet and one
 * section per period. Both methods end by copying GlobalFunction.PredictionFromDBFlag into
 * FromDatabase.
 */
namespace Horoscope
{
    using DallaRa;
    using System;
    using System.Collections;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Media;

    public sealed partial class LeoPrediction : UserControl, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Builds the gemstone report in four stages, all added to PredictionDocument in order.
        /// First come the intro passages. Next comes one recommendation paragraph per strength band
        /// of the overall ranking. Then a heading and body are added for each ranked planet. Last,
        /// for each period from the current one onward, the ranking and banding are repeated on
        /// that period's strengths to give best, good, bad and worst gem notes.
        /// </summary>
        private void BuildRatnaReport()
        {
            // Clearing first keeps a rebuild from adding to an earlier report already in the
            // document.
            this.PredictionDocument.Blocks.Clear();
            int[] array = null;
            int[][] numArray = null;
            byte[] destinationArray = null;
            string[] aa = null;
            Remedies remedies = new Remedies();
            // Fills all four outputs by ref. array[i] is read as the strength of planet i+1, and
            // destinationArray[p] as the planet of period p. numArray[planet-1][p] holds
            // per-period strengths, and aa holds slash-separated date strings that bound the
            // periods.
            remedies.PlanetStrengthForGemSelection(ref array, ref destinationArray, ref numArray, ref aa);
            int index = 0;
            int num2 = 0;
            int sourceIndex = 0;
            // hashtable maps rank (0 = strongest) to strength, and hashtable2 maps the same rank
            // to the 1-based planet number.
            Hashtable hashtable = new Hashtable();
            Hashtable hashtable2 = new Hashtable();
            sourceIndex = -1;
            bool flag = false;
            // Selection sort into the two tables: each pass takes the largest strength among
            // planets not yet ranked. Example: array {30, 80, 55} gives strengths {0:80, 1:55,
            // 2:30} and planets {0:2, 1:3, 2:1}. The loop ends when a pass finds nothing, so
            // negative strengths are never ranked.
            while (true)
            {
                flag = false;
                for (int i = 0; i < array.Length; i++)
                {
                    // ContainsValue skips planets already placed. The strict "<" means that for
                    // equal strengths the lower planet number is ranked first.
                    if ((sourceIndex < array[i]) && !hashtable2.ContainsValue(i + 1))
                    {
                        sourceIndex = array[i];
                        num2 = i + 1;
                        flag = true;
                    }
                }
                if (!flag)
                {
                    break;
                }
                hashtable.Add(index, sourceIndex);
                hashtable2.Add(index, num2);
                index++;
                // Reset to -1 so that the next pass can pick any remaining strength of zero or
                // more.
                sourceIndex = -1;
            }
            string text = "";
            this.PredictionDocument.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
            this.PredictionDocument.FontSize = (double)this.aken;
            this.PredictionDocument.TextAlignment = System.Windows.TextAlignment.Justify;
            string text2 = "";
            string tableName = "Ratna_Vichar_House";
            Prediction prediction = new Prediction();
            prediction.GetRatnaVicharPrediction(this.akem, 0, 0, 0, 0);
            text = GlobalFunction.gPredictionText;
            ThemePalette xt = GlobalState.LoadDefaultFontScheme();
            string str3 = GlobalFunction.gPredictionText;
            string[] strArray = str3.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            text = "\t\t" + strArray[0] + "\r\n\t\t" + strArray[1];
            Run run = new Run();
            run.Text = text;
            run.FontFamily = xt.TextFamily12;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            this.PredictionDocument.Blocks.Add(new Paragraph(run));
            // The second and third intro passages come from selectors 1 and 2 and differ only in
            // font and colour.
            prediction.GetRatnaVicharPrediction(this.akem, 0, 0, 0, 1);
            text = GlobalFunction.gPredictionText;
            run = new Run();
            run.Text = text;
            run.FontFamily = xt.TextFamily11;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            this.PredictionDocument.Blocks.Add(new Paragraph(run));
            prediction.GetRatnaVicharPrediction(this.akem, 0, 0, 0, 2);
            text = GlobalFunction.gPredictionText;
            run = new Run();
            run.Text = text;
            run.FontFamily = xt.TextFamily11;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
            this.PredictionDocument.Blocks.Add(new Paragraph(run));
            text = "";
            tableName = "GemsPredictionOnStrength";
            // Notes row 1 of GemsPredictionOnStrength is the lead-in to the band recommendations.
            text2 = GlobalFunction.GetTable_Notes(tableName, this.akem, 1);
            xt = GlobalState.LoadDefaultFontScheme();
            run = new Run();
            run.Text = "\t\t" + text2;
            run.FontFamily = xt.TextFamily11;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            this.PredictionDocument.Blocks.Add(new Paragraph(run));
            tableName = "Ratna_Vichar_House";
            // Band floors: band 0 is 75 and up, band 1 is 50-74, band 2 is 25-49 and band 3 is
            // 0-24, given that the ranking is in descending order.
            int[] numArray2 = new int[4] { 0x4b, 50, 0x19, 0 };
            int[] numArray3 = new int[4];
            index = 0;
            int num3 = 0;
            int num4 = 0;
            int num5 = 0;
            // Counts how many ranked entries fall in each band into numArray3. Example: strengths
            // 80, 60, 55, 30, 10 give {1, 2, 1, 1}. Here 60 breaks band 0, 30 breaks band 1, and
            // 10 breaks band 2 and is then counted in band 3.
            for (num4 = 0; num4 < numArray2.Length; num4++)
            {
                // Each band starts scanning at num3, the first entry that did not fit the band
                // before it.
                for (num5 = num3; num5 < hashtable.Count; num5++)
                {
                    if (numArray2[num4] <= Convert.ToInt32(hashtable[num5]))
                    {
                        index++;
                    }
                    else
                    {
                        // The entry that broke this band is not counted here. num3 keeps its
                        // position, so the next band tests it against the lower floor.
                        numArray3[num4] = index;
                        index = 0;
                        num3 = num5;
                        break;
                    }
                }
                // The scan reached the end of the ranking, so the count is recorded here. Every
                // later band then starts at Count and records 0.
                if (num5 == hashtable.Count)
                {
                    numArray3[num4] = index;
                    index = 0;
                    num3 = num5;
                }
            }
            text2 = "";
            string str = "";
            string str2 = "";
            strArray = null;
            int num6 = 0;
            int num7 = 0;
            index = 0;
            num3 = 0;
            // One passage per band. index is the rank where the band starts and num3 is how many
            // ranks it covers.
            for (int num8 = 0; num8 < numArray3.Length; num8++)
            {
                text2 = "";
                str = "";
                num3 = numArray3[num8];
                // Collects the gem name for each planet in ranks index to index+num3-1 as a
                // comma-joined list.
                for (int j = index; j < num3 + index; j++)
                {
                    text2 = text2 + GlobalFunction.GetTable_Header(tableName, this.akem, Convert.ToByte(hashtable2[j]));
                    if (j < ((num3 + index) - 1))
                    {
                        text2 = text2 + ",";
                    }
                }
                // An empty band makes a one-element array holding "", so str ends up empty.
                strArray = text2.Split(',');
                text2 = "";
                if (strArray.Length == 1)
                {
                    str = strArray[0];
                    str2 = "";
                }
                else
                {
                    // The last name goes to str2 for the Ratna2 token. The others are each
                    // followed by akeh and a space.
                    str2 = strArray[strArray.Length - 1];
                    str = "";
                    for (int k = 0; k < (strArray.Length - 1); k++)
                    {
                        str = str + strArray[k];
                        str = str + this.akeh + " ";
                    }
                    // Drops the last two characters, which are the space and the character before
                    // it. This removes the trailing separator when akeh is one character long.
                    str = str.Substring(0, str.Length - 2);
                }
                // Passage variant: 0 for one gem, 1 for several, -1 for none. Cast to byte later,
                // -1 becomes 255 unless overflow checking is on.
                if (num3 == 1)
                {
                    num7 = 0;
                }
                else if (num3 > 1)
                {
                    num7 = 1;
                }
                else
                {
                    num7 = -1;
                }
                // The 1-based band number selects the passage group.
                num6 = num8 + 1;
                // Only the strongest band gets the extra life-stone, lucky-stone and Karak
                // passages.
                if (num8 == 0)
                {
                    if (num3 == 1)
                    {
                        prediction.GetRatnaVicharPrediction(this.akem, 3, 0, Convert.ToByte(num6), (byte)num7);
                        text = GlobalFunction.gPredictionText;
                        text = text.Replace("<Ratna1>", str);
                        // num8 is 0 in this branch, so hashtable2[num8] is the top-ranked planet.
                        // Variant 2 applies when that planet is the RLord of the sign in Rasi[0].
                        if (Convert.ToInt32(hashtable2[num8]) == Astronomy.RLord(GlobalFunction.ActiveSet.Rasi[0]))
                        {
                            num7 = 2;
                            prediction.GetRatnaVicharPrediction(this.akem, 3, 0, Convert.ToByte(num6), (byte)num7);
                            text = text + "\r\n\r\n";
                            text = text + GlobalFunction.gPredictionText;
                            text = text.Replace("<LifeStone>", str);
                        }
                        else if (Convert.ToInt32(hashtable2[num8]) == Astronomy.RLord((byte)(CalculationHelpers.FloorRemainderFloat(GlobalFunction.ActiveSet.Rasi[0] - 1 + 8, 12f) + 1f)))
                        {
                            // Reached when the top planet rules the sign eight places on from
                            // Rasi[0], wrapped into 1-12 by the remainder by 12 plus one. Example:
                            // Rasi[0]=1 gives sign 9, and Rasi[0]=5 gives (4+8) rem 12 + 1 = 1.
                            num7 = 3;
                            prediction.GetRatnaVicharPrediction(this.akem, 3, 0, Convert.ToByte(num6), (byte)num7);
                            text = text + "\r\n\r\n";
                            text = text + GlobalFunction.gPredictionText;
                            text = text.Replace("<LuckyStone>", str);
                        }
                        else
                        {
                            // The top planet matches neither lord, so it gets the Karak passage,
                            // variant 4.
                            num7 = 4;
                            prediction.GetRatnaVicharPrediction(this.akem, 3, 0, Convert.ToByte(num6), (byte)num7);
                            text = text + "\r\n\r\n";
                            text = text + GlobalFunction.gPredictionText;
                            text = text.Replace("<Karak1>", str);
                        }
                        // Variant 6 closes the single-gem case of band 0.
                        num7 = 6;
                        prediction.GetRatnaVicharPrediction(this.akem, 3, 0, Convert.ToByte(num6), (byte)num7);
                        text = text + "\r\n\r\n";
                        text = text + GlobalFunction.gPredictionText;
                    }
                    else if (num3 > 1)
                    {
                        // Several gems in band 0: variant 1 names all but the last in Ratna1 and
                        // the last in Ratna2.
                        prediction.GetRatnaVicharPrediction(this.akem, 3, 0, Convert.ToByte(num6), (byte)num7);
                        text = GlobalFunction.gPredictionText;
                        text = text.Replace("<Ratna1>", str).Replace("<Ratna2>", str2);
                        // Cleared so that str can now collect only the planets that are neither
                        // life-stone nor lucky-stone lords.
                        str = "";
                        str2 = "";
                        // Each planet in the band adds its life-stone or lucky-stone passage,
                        // using the same lord tests as the single-gem case. Any other planet is
                        // queued for the Karak passage.
                        for (int k = index; k < num3 + index; k++)
                        {
                            if (Convert.ToInt32(hashtable2[k]) == Astronomy.RLord(GlobalFunction.ActiveSet.Rasi[0]))
                            {
                                text2 = GlobalFunction.GetTable_Header(tableName, this.akem, Convert.ToByte(hashtable2[k]));
                                num7 = 2;
                                prediction.GetRatnaVicharPrediction(this.akem, 3, 0, Convert.ToByte(num6), (byte)num7);
                                text = text + "\r\n\r\n";
                                text = text + GlobalFunction.gPredictionText;
                                text = text.Replace("<LifeStone>", text2);
                            }
                            else if (Convert.ToInt32(hashtable2[k]) == Astronomy.RLord((byte)(CalculationHelpers.FloorRemainderFloat(GlobalFunction.ActiveSet.Rasi[0] - 1 + 8, 12f) + 1f)))
                            {
                                text2 = GlobalFunction.GetTable_Header(tableName, this.akem, Convert.ToByte(hashtable2[k]));
                                num7 = 3;
                                prediction.GetRatnaVicharPrediction(this.akem, 3, 0, Convert.ToByte(num6), (byte)num7);
                                text = text + "\r\n\r\n";
                                text = text + GlobalFunction.gPredictionText;
                                text = text.Replace("<LuckyStone>", text2);
                            }
                            else
                            {
                                text2 = GlobalFunction.GetTable_Header(tableName, this.akem, Convert.ToByte(hashtable2[k]));
                                str = str + text2 + ",";
                            }
                        }
                        // A Karak passage is written only if some planet was queued. Variant 4 is
                        // used for one planet and 5 for several, with the same Ratna-style name
                        // split.
                        if (str.Length > 0)
                        {
                            // Removes the comma added after the last queued name.
                            text2 = str.Substring(0, str.Length - 1);
                            strArray = text2.Split(',');
                            text2 = "";
                            if (strArray.Length == 1)
                            {
                                str = strArray[0];
                                str2 = "";
                                num7 = 4;
                            }
                            else
                            {
                                str2 = strArray[strArray.Length - 1];
                                str = "";
                                for (int k = 0; k < (strArray.Length - 1); k++)
                                {
                                    str = str + strArray[k];
                                    str = str + this.akeh + " ";
                                }
                                str = str.Substring(0, str.Length - 2);
                                num7 = 5;
                            }
                            prediction.GetRatnaVicharPrediction(this.akem, 3, 0, Convert.ToByte(num6), (byte)num7);
                            text = text + "\r\n\r\n";
                            text = text + GlobalFunction.gPredictionText;
                            text = text.Replace("<Karak1>", str).Replace("<Karak2>", str2);
                        }
                        // Variant 7 closes the several-gems case of band 0.
                        num7 = 7;
                        prediction.GetRatnaVicharPrediction(this.akem, 3, 0, Convert.ToByte(num6), (byte)num7);
                        text = text + "\r\n\r\n";
                        text = text + GlobalFunction.gPredictionText;
                    }
                }
                else
                {
                    // Bands 1-3 get one passage each. An empty band asks for the variant from num7
                    // = -1.
                    prediction.GetRatnaVicharPrediction(this.akem, 3, 0, Convert.ToByte(num6), (byte)num7);
                    text = GlobalFunction.gPredictionText;
                    text = text.Replace("<Ratna1>", str).Replace("<Ratna2>", str2);
                }
                // Passages of six characters or fewer are left out, which drops an empty band 0,
                // whose text is still "".
                if (text.Length > 6)
                {
                    xt = GlobalState.LoadDefaultFontScheme();
                    run = new Run();
                    run.Text = text;
                    run.FontFamily = xt.TextFamily11;
                    run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
                    this.PredictionDocument.Blocks.Add(new Paragraph(run));
                }
                // Moves the band start past this band's ranks. An empty band adds 0.
                index += num3;
            }
            tableName = "GemsPredictionOnStrength";
            // Notes row 2 introduces the per-planet section.
            text2 = GlobalFunction.GetTable_Notes(tableName, this.akem, 2);
            xt = GlobalState.LoadDefaultFontScheme();
            run = new Run();
            run.Text = "\t\t" + text2;
            run.FontFamily = xt.TextFamily11;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            this.PredictionDocument.Blocks.Add(new Paragraph(run));
            tableName = "Ratna_Vichar_House";
            byte num17 = 0;
            // One heading and body per ranked planet, strongest first.
            for (int i = 0; i < hashtable2.Count; i++)
            {
                if (Convert.ToInt32(hashtable[i]) >= 50)
                {
                    num17 = 0;
                }
                else
                {
                    num17 = 1;
                }
                // House of the planet counted from Rasi[0] as 1-12. Example: Rasi[planet]=7 and
                // Rasi[0]=3 give 4 rem 12 + 1 = 5.
                byte num14 = (byte)(CalculationHelpers.FloorRemainderFloat(GlobalFunction.ActiveSet.Rasi[Convert.ToInt32(hashtable2[i])] - GlobalFunction.ActiveSet.Rasi[0], 12f) + 1f);
                prediction.GetRatnaVicharPrediction(this.akem, 0, Convert.ToByte(hashtable2[i]), num14, num17);
                text = GlobalFunction.gPredictionText;
                // Trailing CRLFs are stripped so that each join below puts exactly one blank line
                // between passages.
                while (text.EndsWith("\r\n"))
                {
                    text = text.Substring(0, text.Length - 2);
                }
                // Selector 1 is keyed by planet and Rasi[0]. It is trimmed in place in the shared
                // global, because the placeholder fills below read from there.
                prediction.GetRatnaVicharPrediction(this.akem, 1, Convert.ToByte(hashtable2[i]), GlobalFunction.ActiveSet.Rasi[0], num17);
                while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                {
                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                }
                // Only planet numbers above 7 get the <Rasi>, <RasiLord> and <RasiGem> tokens
                // filled. They become the sign name, the name of that sign's lord and the planet's
                // gem.
                if (Convert.ToByte(hashtable2[i]) > 7)
                {
                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Replace("<Rasi>", GlobalFunction.GetTable_Header("Ratna_Vichar_Lagna", this.akem, GlobalFunction.ActiveSet.Rasi[Convert.ToByte(hashtable2[i])]));
                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Replace("<RasiLord>", GlobalFunction.GetTable_Header("Planet_In_House_Reading", this.akem, Astronomy.RLord(GlobalFunction.ActiveSet.Rasi[Convert.ToByte(hashtable2[i])])));
                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Replace("<RasiGem>", GlobalFunction.GetTable_Header(tableName, this.akem, Convert.ToByte(hashtable2[i])));
                }
                // Passages of ten characters or fewer are treated as empty and not appended.
                if (GlobalFunction.gPredictionText.Length > 10)
                {
                    text = text + "\r\n\r\n" + GlobalFunction.gPredictionText;
                }
                // Only planets of strength 50 or more get the extra selector-2 passage.
                if (num17 == 0)
                {
                    prediction.GetRatnaVicharPrediction(this.akem, 2, Convert.ToByte(hashtable2[i]), GlobalFunction.ActiveSet.Rasi[0], num17);
                    while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                    {
                        GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                    }
                    if (GlobalFunction.gPredictionText.Length > 10)
                    {
                        text = text + "\r\n\r\n" + GlobalFunction.gPredictionText;
                    }
                }
                // The heading is the planet's gem name with three tabs, followed by the body
                // paragraph.
                string table_Header = GlobalFunction.GetTable_Header(tableName, this.akem, Convert.ToByte(hashtable2[i]));
                xt = GlobalState.LoadDefaultFontScheme();
                run = new Run();
                run.Text = "\t\t\t" + table_Header;
                run.FontFamily = xt.TextFamily11;
                run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                this.PredictionDocument.Blocks.Add(new Paragraph(run));
                while (text.EndsWith("\r\n"))
                {
                    text = text.Substring(0, text.Length - 2);
                }
                run = new Run();
                run.Text = text;
                run.FontFamily = xt.TextFamily11;
                run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
                this.PredictionDocument.Blocks.Add(new Paragraph(run));
            }
            tableName = "GemsPredictionOnStrength";
            // Row 2 header of GemsPredictionOnStrength heads the period section.
            text2 = GlobalFunction.GetTable_Header(tableName, this.akem, 2);
            xt = GlobalState.LoadDefaultFontScheme();
            run = new Run();
            run.Text = "\t\t\t" + text2;
            run.FontFamily = xt.TextFamily11;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            this.PredictionDocument.Blocks.Add(new Paragraph(run));
            int index4 = 0;
            int num11 = DateTime.Now.Year;
            // Finds the first of the first nine boundaries whose year is at least the current
            // year, and starts one period before it. Example: if aa[3] is the first such boundary,
            // periods 2-8 are shown. A match at 0 clamps to 0, and if nothing matches index4 stays
            // 0.
            for (int i = 0; i < 9; i++)
            {
                // Each aa entry has to split on '/' into at least three parts with a numeric third
                // part. Otherwise the index or Convert.ToInt32 throws.
                if (Convert.ToInt32(aa[i].Split('/')[2]) >= num11)
                {
                    index4 = i - 1;
                    if (index4 >= 0)
                    {
                        break;
                    }
                    index4 = 0;
                    break;
                }
            }
            string str5 = "";
            // aa[num19 + 1] needs at least ten aa entries, and destinationArray and each numArray
            // row need nine.
            for (int num19 = index4; num19 < 9; num19++)
            {
                tableName = "Planet_In_House_Reading";
                // str5 is the period planet's name. It is reused below for the <DashaPlanet>
                // token.
                str5 = GlobalFunction.GetTable_Header(tableName, this.akem, destinationArray[num19]);
                xt = GlobalState.LoadDefaultFontScheme();
                run = new Run();
                run.Text = "\t\t\t" + str5;
                run.FontFamily = xt.TextFamily11;
                run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                this.PredictionDocument.Blocks.Add(new Paragraph(run));
                // Date range of the period, from this boundary to the next, shown in the
                // TextFamily25 font and size.
                text2 = "(" + aa[num19] + "-" + aa[num19 + 1] + ")";
                run = new Run();
                run.Text = "\t\t" + text2;
                run.FontFamily = xt.TextFamily25;
                run.FontSize = xt.TextSize25;
                run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                this.PredictionDocument.Blocks.Add(new Paragraph(run));
                index = 0;
                num2 = 0;
                sourceIndex = 0;
                // Takes column num19, the nine planets' strengths in this period, and ranks and
                // bands it exactly as above.
                int[] sourceArray = new int[9];
                for (int k = 0; k < 9; k++)
                {
                    sourceArray[k] = numArray[k][num19];
                }
                hashtable = new Hashtable();
                hashtable2 = new Hashtable();
                sourceIndex = -1;
                flag = false;
                while (true)
                {
                    flag = false;
                    for (int k = 0; k < sourceArray.Length; k++)
                    {
                        if ((sourceIndex < sourceArray[k]) && !hashtable2.ContainsValue(k + 1))
                        {
                            sourceIndex = sourceArray[k];
                            num2 = k + 1;
                            flag = true;
                        }
                    }
                    if (!flag)
                    {
                        break;
                    }
                    hashtable.Add(index, sourceIndex);
                    hashtable2.Add(index, num2);
                    index++;
                    sourceIndex = -1;
                }
                index = 0;
                num3 = 0;
                num4 = 0;
                num5 = 0;
                // A fresh count array is needed because the band loop only writes numArray3
                // entries that it reaches.
                numArray3 = new int[4];
                for (num4 = 0; num4 < numArray2.Length; num4++)
                {
                    for (num5 = num3; num5 < hashtable.Count; num5++)
                    {
                        if (numArray2[num4] <= Convert.ToInt32(hashtable[num5]))
                        {
                            index++;
                        }
                        else
                        {
                            numArray3[num4] = index;
                            index = 0;
                            num3 = num5;
                            break;
                        }
                    }
                    if (num5 == hashtable.Count)
                    {
                        numArray3[num4] = index;
                        index = 0;
                        num3 = num5;
                    }
                }
                text2 = "";
                str = "";
                str2 = "";
                strArray = null;
                tableName = "GemsPredictionOnStrength";
                index = 0;
                num3 = 0;
                // Bands 0 and 1 each get their own paragraph, and only when they hold at least one
                // planet.
                for (int num10 = 0; num10 < 2; num10++)
                {
                    text2 = "";
                    str = "";
                    str2 = "";
                    num3 = numArray3[num10];
                    if (num3 >= 1)
                    {
                        for (int j = index; j < num3 + index; j++)
                        {
                            tableName = "Ratna_Vichar_House";
                            text2 = text2 + GlobalFunction.GetTable_Header(tableName, this.akem, Convert.ToByte(hashtable2[j]));
                            if (j < ((num3 + index) - 1))
                            {
                                text2 = text2 + ",";
                            }
                        }
                        strArray = text2.Split(',');
                        text2 = "";
                        if (strArray.Length == 1)
                        {
                            str = strArray[0];
                            str2 = "";
                        }
                        else
                        {
                            str2 = strArray[strArray.Length - 1];
                            str = "";
                            for (int k = 0; k < (strArray.Length - 1); k++)
                            {
                                str = str + strArray[k];
                                str = str + this.akeh + " ";
                            }
                            str = str.Substring(0, str.Length - 2);
                        }
                        tableName = "GemsPredictionOnStrength";
                        if (num3 == 1)
                        {
                            // Notes row 2·band+4 is used for one gem and 2·band+5 for several:
                            // rows 4/5 for band 0 and 6/7 for band 1.
                            text = GlobalFunction.GetTable_Notes(tableName, this.akem, (byte)((num10 * 2) + 4));
                        }
                        else
                        {
                            text = GlobalFunction.GetTable_Notes(tableName, this.akem, (byte)((num10 * 2) + 5));
                        }
                        // The best-band text also names the period planet through <DashaPlanet>.
                        if (num10 == 0)
                        {
                            text = text.Replace("<BestRatna1>", str).Replace("<BestRatna2>", str2).Replace("<DashaPlanet>", str5);
                        }
                        else
                        {
                            text = text.Replace("<GoodRatna1>", str).Replace("<GoodRatna2>", str2);
                        }
                        run = new Run();
                        run.Text = text;
                        run.FontFamily = xt.TextFamily11;
                        run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
                        this.PredictionDocument.Blocks.Add(new Paragraph(run));
                    }
                    index += num3;
                }
                // Bands 2 and 3 go into one combined paragraph, built up in text.
                num4 = 2;
                text2 = "";
                str = "";
                str2 = "";
                num3 = numArray3[num4];
                // Cleared so that an empty band 2 leaves nothing before the band-3 text.
                text = "";
                if (num3 >= 1)
                {
                    for (int j = index; j < num3 + index; j++)
                    {
                        tableName = "Ratna_Vichar_House";
                        text2 = text2 + GlobalFunction.GetTable_Header(tableName, this.akem, Convert.ToByte(hashtable2[j]));
                        if (j < ((num3 + index) - 1))
                        {
                            text2 = text2 + ",";
                        }
                    }
                    strArray = text2.Split(',');
                    text2 = "";
                    if (strArray.Length == 1)
                    {
                        str = strArray[0];
                        str2 = "";
                    }
                    else
                    {
                        str2 = strArray[strArray.Length - 1];
                        str = "";
                        for (int k = 0; k < (strArray.Length - 1); k++)
                        {
                            str = str + strArray[k];
                            str = str + this.akeh + " ";
                        }
                        str = str.Substring(0, str.Length - 2);
                    }
                    tableName = "GemsPredictionOnStrength";
                    if (num3 == 1)
                    {
                        // Rows 8/9 hold the bad-gem text.
                        text = GlobalFunction.GetTable_Notes(tableName, this.akem, (byte)((num4 * 2) + 4));
                    }
                    else
                    {
                        text = GlobalFunction.GetTable_Notes(tableName, this.akem, (byte)((num4 * 2) + 5));
                    }
                    text = text.Replace("<BadRatna1>", str).Replace("<BadRatna2>", str2);
                }
                index += num3;
                num4 = 3;
                text2 = "";
                str = "";
                str2 = "";
                num3 = numArray3[num4];
                // Row 12 is put between the bad and worst texts only when both bands hold planets.
                // tableName is GemsPredictionOnStrength here on every path.
                if ((num3 >= 1) && (numArray3[num4 - 1] >= 1))
                {
                    text = text + GlobalFunction.GetTable_Notes(tableName, this.akem, 0xc);
                }
                if (num3 >= 1)
                {
                    for (int j = index; j < num3 + index; j++)
                    {
                        tableName = "Ratna_Vichar_House";
                        text2 = text2 + GlobalFunction.GetTable_Header(tableName, this.akem, Convert.ToByte(hashtable2[j]));
                        if (j < ((num3 + index) - 1))
                        {
                            text2 = text2 + ",";
                        }
                    }
                    strArray = text2.Split(',');
                    text2 = "";
                    if (strArray.Length == 1)
                    {
                        str = strArray[0];
                        str2 = "";
                    }
                    else
                    {
                        str2 = strArray[strArray.Length - 1];
                        str = "";
                        for (int k = 0; k < (strArray.Length - 1); k++)
                        {
                            str = str + strArray[k];
                            str = str + this.akeh + " ";
                        }
                        str = str.Substring(0, str.Length - 2);
                    }
                    tableName = "GemsPredictionOnStrength";
                    string table_Notes = "";
                    if (num3 == 1)
                    {
                        // Rows 10/11 hold the worst-gem text.
                        table_Notes = table_Notes + GlobalFunction.GetTable_Notes(tableName, this.akem, (byte)((num4 * 2) + 4));
                    }
                    else
                    {
                        table_Notes = table_Notes + GlobalFunction.GetTable_Notes(tableName, this.akem, (byte)((num4 * 2) + 5));
                    }
                    // Trimmed whenever band 2 holds planets, so it joins straight onto the text
                    // before it.
                    if (numArray3[num4 - 1] > 0)
                    {
                        table_Notes = table_Notes.Trim();
                    }
                    text = text + table_Notes;
                    text = text.Replace("<WorstRatna1>", str).Replace("<WorstRatna2>", str2);
                }
                // Trailer row 13 is added only when some bad or worst text exists.
                if (text != "")
                {
                    text = text + GlobalFunction.GetTable_Notes(tableName, this.akem, 13);
                }
                // This paragraph is added even when text is empty.
                run = new Run();
                run.Text = text;
                run.FontFamily = xt.TextFamily11;
                run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
                this.PredictionDocument.Blocks.Add(new Paragraph(run));
            }
            // Cleared here and then mirrored into FromDatabase.
            GlobalFunction.PredictionFromDBFlag = false;
            this.FromDatabase = GlobalFunction.PredictionFromDBFlag;
        }

        /// <summary>
        /// Builds the Rudraksh report from one prediction passage. It fills in the recommended list
        /// only for MatchingIndex 3, sets the document's font and colours, and then adds the
        /// passage through TextLayout.
        /// </summary>
        private void BuildRudrakshReport()
        {
            this.PredictionDocument.Blocks.Clear();
            Prediction prediction2 = new Prediction();
            // The 1-based selector is MatchingIndex + 1, and the passage is read back from the
            // shared gPredictionText.
            prediction2.CallRudrakshPrediction((byte)(this.MatchingIndex + 1), this.akem);
            string prediction = GlobalFunction.gPredictionText;
            // Only MatchingIndex 3 has its <Rudraksh> token filled, with the list from
            // GetRudrakshReading.
            if (this.MatchingIndex == 3)
            {
                ArrayList rudrakshReading = prediction2.GetRudrakshReading();
                string str = "";
                for (int index = 0; index < rudrakshReading.Count; index++)
                {
                    // Each entry is followed by akeh and a space.
                    str = str + rudrakshReading[index].ToString() + this.akeh + " ";
                }
                // The last two characters are dropped to remove the trailing separator. An empty
                // list leaves str as "", so the token is replaced with nothing.
                if (str.Length > 1)
                {
                    str = str.Substring(0, str.Length - 2);
                }
                prediction = prediction.Replace("<Rudraksh>", str);
            }
            ThemePalette xt = GlobalState.LoadDefaultFontScheme();
            // The font family changes only for PredictionFontFamily 1 or 2. Any other value keeps
            // the document's current family.
            if (GlobalFunction.PredictionFontFamily == 1)
            {
                this.PredictionDocument.FontFamily = xt.TextFamily11;
            }
            else if (GlobalFunction.PredictionFontFamily == 2)
            {
                this.PredictionDocument.FontFamily = xt.TextFamily16;
            }
            this.PredictionDocument.FontSize = (double)this.aken;
            this.PredictionDocument.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
            this.PredictionDocument.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
            this.PredictionDocument.TextAlignment = System.Windows.TextAlignment.Justify;
            // Runs after the font setup, because it is passed PredictionDocument.FontFamily.Source
            // and aken.
            TextLayout.AddParagraphToFlowDocument(prediction, this.PredictionDocument.FontFamily.Source, this.aken, GlobalState.FontScheme.ThemeColor03, GlobalState.FontScheme.ThemeColor27, this.PredictionDocument);
            this.FromDatabase = GlobalFunction.PredictionFromDBFlag;
            // Keeps the final passage text and font family in akes and aket.
            this.akes = prediction;
            this.aket = this.PredictionDocument.FontFamily;
        }
    }
}
