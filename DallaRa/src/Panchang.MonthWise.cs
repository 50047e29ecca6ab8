/*
 * Builds display text for panchang events and runs a month-wide or year-wide festival lookup.
 * PrintVal fetches a template for an event with DBModule.GetExecuteScalar, picks one
 * marker-separated segment of it and fills its placeholders with names from the name tables and
 * with times from TimeStr or TimeStrForYoga. TimeStr also writes nextSunRiseTime, which the class
 * keeps between calls. GetDateDetails copies the transit-file record for CurrentSunRise into the
 * spare fields, and PanchangMonthWise checks the requested date against a stored range, works out
 * padded start and end dates, then calls FillSubEvents, FillBinaryData and FindFestivals in that
 * order. Most failures are caught and discarded, so callers get an empty or partial result instead
 * of an exception.
 */
using System;
using System.Data;

namespace DallaRa
{
    public partial class Panchang
    {
        /// <summary>
        /// Returns the template text for eventId with its placeholders filled. The template query
        /// is chosen by langcode: 1 picks one query and any other value picks the other, with
        /// eventId appended. In many branches the template holds several variants split by the
        /// marker q.ahw(340662298), and FIndex (or FVal in some branches) selects one variant. An
        /// eventId that matches no branch leaves the result empty, and any exception inside the
        /// branches also gives the text built so far, usually empty.
        /// </summary>
        public string PrintVal(byte FVal, double[] FDays, byte FIndex, int eventId, byte langcode)
        {
            // Purpose: Print this dates tithi, lagna etc.
            string strRet = string.Empty;
            // Holds the query text, which is the language-specific prefix followed by the event
            // number.
            string strTemp = string.Empty;

            try
            {
                //build the where clause
                if (langcode == 1)
                    strTemp = q.ahw(340662409) + eventId;
                else
                    strTemp = q.ahw(340662481) + eventId;

                // If the scalar comes back null, ToString throws, the catch below discards it, and
                // the method returns an empty string.
                string strOut = DBModule.GetExecuteScalar(strTemp, q.ahw(340677789), true).ToString();

                // strVal, strVal2 and strVal4 carry names or prefixes, and strVal1, strVal3 and
                // strVal5 carry formatted times, filling the matching placeholders in order.
                string strVal = string.Empty;
                string strVal2 = string.Empty;
                string strVal3 = string.Empty;
                string strVal1 = string.Empty;
                string strVal4;
                // Reused by the hora branches: it first holds the group index hora / 3 and is then
                // recomputed as an index into NakshatraNames.
                byte subaart = 0;

                if (eventId == 1002)//vaar
                {
                    // The name table is indexed through KaranaOfSlot of the value one past FVal, wrapped at
                    // 60. For FVal 59 the wrap gives 0, so the next period after the last one
                    // starts the cycle again.
                    strVal = KaranNames[KaranaOfSlot((byte)((FVal + 1) % 60))];
                    // Index 0 makes TimeStr skip its half-day sunrise retry, which it only applies
                    // to later entries.
                    strVal1 = TimeStr(FDays[0], (byte)0);

                    // With one entry, only the text before the first marker is used, and only its
                    // first name and time placeholders are filled.
                    if (FIndex == 1)
                    {
                        strRet = strOut.Substring(0, strOut.IndexOf(q.ahw(340662298)));
                        strRet = strRet.Replace(q.ahw(340662288), strVal).Replace(q.ahw(340662285), strVal1);
                    }
                    else
                    {
                        // The second name is one step further than the first. For FVal 58 the
                        // first is slot 59 and the second wraps to slot 0.
                        strVal2 = KaranNames[KaranaOfSlot((byte)((FVal + 2) % 60))];
                        strVal3 = TimeStr(FDays[1], (byte)1);

                        if (FIndex == 2)//ahorater
                        {
                            // Adding 3 skips the marker's first three characters, and the next
                            // Substring cuts at the following marker, which leaves the middle
                            // variant. If no marker follows, IndexOf returns -1 and Substring
                            // throws, so the catch leaves the result empty.
                            strRet = strOut.Substring(strOut.IndexOf(q.ahw(340662298)) + 3);
                            strRet = strRet.Substring(0, strRet.IndexOf(q.ahw(340662298)));
                            strRet = strRet.Replace(q.ahw(340662288), strVal).Replace(q.ahw(340662285), strVal1).Replace(q.ahw(340662394), strVal2).Replace(q.ahw(340662391), strVal3);
                        }
                        else     //hora
                        {
                            // Any FIndex other than 1 or 2 lands here and reads FDays[2], so FDays
                            // must hold at least three entries.
                            strVal4 = KaranNames[KaranaOfSlot((byte)((FVal + 3) % 60))];
                            string strVal5 = TimeStr(FDays[2], (byte)2);
                            // LastIndexOf takes the text after the final marker, which is the
                            // three-entry variant.
                            strRet = strOut.Substring(strOut.LastIndexOf(q.ahw(340662298)) + 3);
                            strRet = strRet.Replace(q.ahw(340662288), strVal).Replace(q.ahw(340662285), strVal1).Replace(q.ahw(340662394), strVal2).Replace(q.ahw(340662391), strVal3).Replace(q.ahw(340662380), strVal4).Replace(q.ahw(340662361), strVal5);
                        }
                    }

                }
                else if (eventId == 1003)//nakshatra
                {
                    // Wraps at 27: FVal 26 gives index 0, and FVal 25 gives 26.
                    strVal = YogaNames[(FVal + 1) % 27];
                    strVal1 = TimeStr(FDays[0], (byte)0);

                    // FIndex values other than 1 and 2 match no branch here and leave the result
                    // empty.
                    if (FIndex == 1)
                    {
                        strRet = strOut.Substring(0, strOut.IndexOf(q.ahw(340662298)));
                        strRet = strRet.Replace(q.ahw(340662288), strVal).Replace(q.ahw(340662285), strVal1);
                    }
                    else if (FIndex == 2)
                    {
                        strVal2 = YogaNames[(FVal + 2) % 27];
                        strVal3 = TimeStr(FDays[1], (byte)1);

                        strRet = strOut.Substring(strOut.IndexOf(q.ahw(340662298)) + 3);
                        strRet = strRet.Replace(q.ahw(340662288), strVal).Replace(q.ahw(340662285), strVal1).Replace(q.ahw(340662394), strVal2).Replace(q.ahw(340662391), strVal3);
                    }
                }
                else if (eventId == 1001)//tithi
                {
                    // Maps FVal onto 1 to 15. FVal 17 gives 17 % 15 + 1 = 3, and FVal 14 gives 15.
                    strVal = Convert.ToString((FVal % 15) + 1);
                    strVal1 = TimeStr(FDays[0], (byte)0);

                    if (FIndex == 1)
                    {
                        strRet = strOut.Substring(0, strOut.IndexOf(q.ahw(340662298)));
                        strRet = strRet.Replace(q.ahw(340662288), strVal).Replace(q.ahw(340662285), strVal1);
                    }
                    else if (FIndex == 2)
                    {
                        // For FVal 14 the next number would wrap to 1, but this branch repeats 15
                        // instead. Other values step on by one, for example FVal 29 gives (30 %
                        // 15) + 1 = 1.
                        if (FVal == 14)
                            strVal2 = Convert.ToString((FVal % 15) + 1);
                        else
                            strVal2 = Convert.ToString((((FVal + 1) % 15) + 1));

                        // FIndex is 2 here, so this reads FDays[1] and passes index 1 to TimeStr.
                        strVal3 = TimeStr(FDays[FIndex - 1], (byte)(FIndex - 1));
                        strRet = strOut.Substring(strOut.IndexOf(q.ahw(340662298)) + 3);
                        strRet = strRet.Replace(q.ahw(340662288), strVal).Replace(q.ahw(340662285), strVal1).Replace(q.ahw(340662394), strVal2).Replace(q.ahw(340662391), strVal3);
                    }
                }
                else if (eventId == 2001)
                {
                    strVal1 = TimeStr(FDays[0], (byte)0);

                    if (FIndex == 1)
                    {
                        // The second variant is used when KaranaOfSlot of the saved Karan value spareByte4 equals
                        // 6. spareByte4 is set in GetDateDetails, so that method must run before this
                        // branch is reached.
                        if (KaranaOfSlot(spareByte4) != 6)
                        {
                            // This template variant has only a time placeholder, so no name is
                            // substituted.
                            strRet = strOut.Substring(0, strOut.IndexOf(q.ahw(340662298)));
                            strRet = strRet.Replace(q.ahw(340662285), strVal1);
                        }
                        else
                        {
                            strRet = strOut.Substring(strOut.IndexOf(q.ahw(340662298)) + 3);
                            strRet = strRet.Substring(0, strRet.IndexOf(q.ahw(340662298)));
                            strRet = strRet.Replace(q.ahw(340662285), strVal1);
                        }
                    }
                    else if (FIndex == 2)
                    {
                        // The two-entry case ignores the spareByte4 test and takes the text after
                        // the last marker.
                        strVal3 = TimeStr(FDays[1], (byte)1);

                        strRet = strOut.Substring(strOut.LastIndexOf(q.ahw(340662298)) + 3);
                        strRet = strRet.Replace(q.ahw(340662285), strVal1).Replace(q.ahw(340662391), strVal3);
                    }
                }
                else if (eventId == 2002) //chandrabalam
                {
                    // Both the time slot and TimeStr's index come from FIndex, so FDays needs more
                    // than FIndex entries. FVal, not FIndex, then picks the variant.
                    strVal1 = TimeStr(FDays[FIndex], FIndex);

                    // FVal 0 takes the text before the first marker. Any other value takes
                    // everything after the first marker, without a cut at a later marker.
                    if (FVal == 0)
                    {
                        strRet = strOut.Substring(0, strOut.IndexOf(q.ahw(340662298)));
                        strRet = strRet.Replace(q.ahw(340662285), strVal1);
                    }
                    else
                    {
                        strRet = strOut.Substring(strOut.IndexOf(q.ahw(340662298)) + 3);
                        strRet = strRet.Replace(q.ahw(340662285), strVal1);
                    }

                }
                else if (eventId == 2003)//tarabalam
                {
                    // Works the same way as the branch above, with FDays[FIndex] giving the only
                    // time.
                    strVal1 = TimeStr(FDays[FIndex], FIndex);

                    if (FVal == 0)
                    {
                        strRet = strOut.Substring(0, strOut.IndexOf(q.ahw(340662298)));
                        strRet = strRet.Replace(q.ahw(340662285), strVal1);
                    }
                    else
                    {
                        strRet = strOut.Substring(strOut.IndexOf(q.ahw(340662298)) + 3);
                        strRet = strRet.Replace(q.ahw(340662285), strVal1);
                    }
                }
                else if (eventId == 2004)//abhijit
                {
                    // Here FVal picks a prefix string that is put in front of the filled segment
                    // rather than substituted into it.
                    strVal1 = TimeStr(FDays[0], (byte)0);

                    if (FVal == 0)
                        strVal = q.ahw(340662358);
                    else
                        strVal = q.ahw(340662337);

                    // One entry uses the first variant. Two entries use the middle variant, and
                    // more than two use the last one, each with one more time placeholder.
                    if (FIndex == 1)
                    {
                        strRet = strOut.Substring(0, strOut.IndexOf(q.ahw(340662298)));
                        strRet = strVal + strRet.Replace(q.ahw(340662285), strVal1);
                    }
                    else
                    {
                        strVal3 = TimeStr(FDays[1], (byte)1);

                        // The middle variant is cut off at the next marker so that the text of the
                        // last variant is left out.
                        if (FIndex == 2)
                        {
                            strRet = strOut.Substring(strOut.IndexOf(q.ahw(340662298)) + 3);
                            strRet = strRet.Substring(0, strRet.IndexOf(q.ahw(340662298)));
                            strRet = strVal + strRet.Replace(q.ahw(340662285), strVal1).Replace(q.ahw(340662391), strVal3);
                        }
                        else
                        {
                            // The third time fills placeholder q.ahw(340662361), the same one the
                            // vaar branch uses for its third time.
                            strVal4 = TimeStr(FDays[2], (byte)2);
                            strRet = strOut.Substring(strOut.LastIndexOf(q.ahw(340662298)) + 3);
                            strRet = strVal + strRet.Replace(q.ahw(340662285), strVal1).Replace(q.ahw(340662391), strVal3).Replace(q.ahw(340662361), strVal4);
                        }
                    }
                }
                else if (eventId == 2005)//dur muhurtam
                {
                    // Works like the branch above with only two variants: FIndex 1 takes the
                    // first, and any other value takes everything after the first marker.
                    strVal1 = TimeStr(FDays[0], (byte)0);

                    if (FVal == 0)
                        strVal = q.ahw(340662358);
                    else
                        strVal = q.ahw(340662337);

                    if (FIndex == 1)
                    {
                        strRet = strOut.Substring(0, strOut.IndexOf(q.ahw(340662298)));
                        strRet = strVal + strRet.Replace(q.ahw(340662285), strVal1);
                    }
                    else
                    {
                        strVal3 = TimeStr(FDays[1], (byte)1);

                        strRet = strOut.Substring(strOut.IndexOf(q.ahw(340662298)) + 3);
                        strRet = strVal + strRet.Replace(q.ahw(340662285), strVal1).Replace(q.ahw(340662391), strVal3);
                    }
                }
                else if (eventId == 3011 || eventId == 3012 || eventId == 3013)
                {
                    //hora
                    strRet = string.Empty;
                    // One hora per call, always timed from FDays[0].
                    strVal1 = TimeStr(FDays[0], (byte)0);

                    byte hora;

                    // hora runs 0 to 35, one past FVal and wrapping at 36, and subaart = hora / 3
                    // by integer division. For FVal 8, hora is 9 and subaart is 3; since 3 * 3
                    // equals 9, the first form is produced with RasiNames3[3].
                    hora = (byte)((FVal + 1) % 36);
                    subaart = (byte)((int)(hora / 3));

                    // 3011 can emit both forms, 3012 only the first and 3013 only the second. Each
                    // piece gets q.ahw(340661790) appended, and the cleanup at the end deals with
                    // the trailing one.
                    if (eventId == 3011 || eventId == 3012)
                    {
                        if ((subaart * 3) == hora)
                        {
                            //prabha hora
                            strRet = (strOut.Replace(q.ahw(340662716), RasiNames3[subaart]).Replace(q.ahw(340662698), strVal1)) + q.ahw(340661790);
                        }
                    }
                    if (eventId == 3011 || eventId == 3013)
                    {
                        // Maps hora 0 to 35 onto indices 0 to 26: hora + hora / 12 - hora / 3.
                        // hora 13 gives 13 + 1 - 4 = 10, hora 12 gives 9, and hora 35 gives 35 + 2
                        // - 11 = 26.
                        subaart = (byte)(hora + ((Convert.ToInt32(hora / 12)) - (Convert.ToInt32(hora / 3))));

                        // Passes when hora is not a multiple of 3 or is a multiple of 12. So hora
                        // 12 yields both forms under 3011, hora 9 only the first form and hora 10
                        // only the second.
                        if (hora % 3 != 0 || hora % 12 == 0)//Graha Hora
                            strRet = strRet + (strOut.Replace(q.ahw(340662716), NakshatraNames[subaart]).Replace(q.ahw(340662698), strVal1)) + q.ahw(340661790);
                    }
                }
                else if (eventId == 4021 || eventId == 4022 || eventId == 4023)
                {
                    //ahorater hora
                    strRet = string.Empty;
                    // Builds FIndex consecutive horas, each timed from its own FDays[i], so FDays
                    // needs at least FIndex entries. FIndex 0 returns an empty string.
                    strVal1 = string.Empty;
                    int i;
                    byte hora = 0;

                    for (i = 0; i < FIndex; i++)
                    {
                        // The same hora and subaart arithmetic as the single-hora branch, offset
                        // by the loop counter, but the first form here reads RasiNames rather than
                        // RasiNames3.
                        hora = (byte)((FVal + i + 1) % 36);
                        strVal1 = TimeStr(FDays[i], (byte)i);
                        subaart = (byte)((int)(hora / 3));

                        if (eventId == 4021 || eventId == 4022)
                        {
                            if ((subaart * 3) == hora)
                            {
                                //prabha hora
                                strRet = strRet + ((strOut.Replace(q.ahw(340662716), RasiNames[subaart]).Replace(q.ahw(340662698), strVal1)) + q.ahw(340661790));
                            }
                        }
                        if (eventId == 4021 || eventId == 4023)
                        {
                            // Same mapping as above: for example, hora 24 gives 24 + 2 - 8 = 18.
                            subaart = (byte)(hora + ((Convert.ToInt32(hora / 12)) - (Convert.ToInt32(hora / 3))));

                            if (hora % 3 != 0 || hora % 12 == 0)//Graha Hora
                                strRet = strRet + (strOut.Replace(q.ahw(340662716), NakshatraNames[subaart]).Replace(q.ahw(340662698), strVal1)) + q.ahw(340661790);
                        }
                    }
                }
                else if (eventId == 5034 || eventId == 5035 || eventId == 5036 || eventId == 5037 ||
                        eventId == 5044 || eventId == 5045 || eventId == 5046 || eventId == 5047 ||
                        eventId == 5054 || eventId == 5055 || eventId == 5056 || eventId == 5057 ||
                        eventId == 5064 || eventId == 5065 || eventId == 5066 || eventId == 5067 ||
                        eventId == 5074 || eventId == 5075 || eventId == 5076 || eventId == 5077)
                {
                    //festival Nts
                    strVal1 = TimeStr(FDays[FIndex], FIndex);
                    // The whole template is used, and only its time placeholder is filled. The
                    // time is taken from slot FIndex.
                    strRet = strOut.Replace(q.ahw(340662698), strVal1);
                }
                else if (eventId == 5032 || eventId == 5042 || eventId == 5052 || eventId == 5062 || eventId == 5072)
                {
                    //nd-anyvik
                    strRet = string.Empty;

                    strVal1 = TimeStr(FDays[0], (byte)0);
                    // FVal indexes RasiNames3 directly, with no offset or wrap.
                    strRet = (strOut.Replace(q.ahw(340662716), RasiNames3[FVal]).Replace(q.ahw(340662698), strVal1)) + q.ahw(340661790);
                }
                else if (eventId == 5033 || eventId == 5043 || eventId == 5053 || eventId == 5063 || eventId == 5073)
                {
                    //nd-anyvik-ahor-subaart
                    strRet = string.Empty;

                    strVal1 = TimeStr(FDays[0], (byte)0);
                    // FVal indexes NakshatraNames directly, with no offset or wrap.
                    strRet = (strOut.Replace(q.ahw(340662716), NakshatraNames[FVal]).Replace(q.ahw(340662698), strVal1)) + q.ahw(340661790);
                }
                else if (eventId == 5031 || eventId == 5041 || eventId == 5051 || eventId == 5061 || eventId == 5071)
                {
                    //nd-anyvik	& nnd-anyvik-ahor-subaart
                    if (FIndex == 0)
                    {
                        strRet = string.Empty;
                        strVal1 = TimeStr(FDays[0], (byte)0);
                        strRet = (strOut.Replace(q.ahw(340662716), RasiNames3[FVal]).Replace(q.ahw(340662698), strVal1)) + q.ahw(340661790);
                    }

                    if (FIndex == 1)
                    {
                        strRet = string.Empty;
                        strVal1 = TimeStr(FDays[0], (byte)0);
                        strRet = (strOut.Replace(q.ahw(340662716), NakshatraNames[FVal]).Replace(q.ahw(340662698), strVal1)) + q.ahw(340661790);
                    }
                }
                else if ((eventId > 7000 && eventId < 8000) || eventId == 36239)
                {
                    //amrit/siddha/yoga	-sunrise/moonrise/moonsign
                    strVal1 = TimeStrForYoga(FDays[0]);

                    if (FIndex == 1)
                    {
                        // With one entry, FVal 1 selects the first variant and any other value
                        // selects the middle one.
                        if (FVal == 1)
                        {
                            strRet = strOut.Substring(0, strOut.IndexOf(q.ahw(340662298)));
                            strRet = strRet.Replace(q.ahw(340662698), strVal1);
                        }
                        else
                        {
                            strRet = strOut.Substring(strOut.IndexOf(q.ahw(340662298)) + 3);
                            strRet = strRet.Substring(0, strRet.IndexOf(q.ahw(340662298)));
                            strRet = strRet.Replace(q.ahw(340662698), strVal1);
                        }
                    }
                    else if (FIndex == 2)
                    {
                        // Two entries always use the last variant. The second time goes into
                        // placeholder q.ahw(340662285), which is the first-time placeholder in the
                        // earlier branches.
                        strVal3 = TimeStrForYoga(FDays[1]);

                        strRet = strOut.Substring(strOut.LastIndexOf(q.ahw(340662298)) + 3);
                        strRet = strRet.Replace(q.ahw(340662698), strVal1).Replace(q.ahw(340662285), strVal3);
                    }
                }
            }
            catch (Exception)
            {
            }
            // Trimming comes first so that trailing whitespace cannot hide a trailing
            // q.ahw(340674933).
            strRet = strRet.Trim();
            // Only one character is removed from the end. Any remaining occurrences are then
            // replaced with q.ahw(340660479).
            if (strRet.EndsWith(q.ahw(340674933)))
                strRet = strRet.Substring(0, strRet.Length - 1);
            if (strRet.Contains(q.ahw(340674933)))
                strRet = strRet.Replace(q.ahw(340674933), q.ahw(340660479));
            return strRet;
        }

        /// <summary>
        /// Converts a day value to hours and minutes text. As a side effect it stores the next
        /// day's sunrise in nextSunRiseTime. Returns an empty string on any failure.
        /// </summary>
        public string TimeStr(double Days, byte indexNo)
        {
            string strRet = string.Empty;
            try
            {
                // BdltoDou takes Days by ref, so the sunrise calculations below use whatever value it
                // leaves.
                double r = BdltoDou(ref Days);
                // A fresh Astronomy instance is made on each call, and nothing from it is kept
                // except nextSunRiseTime.
                Astronomy ast = new Astronomy();

                //Sunrise
                double m = ast.SunRise(Days);

                //to incorporate Ekadashi Viddha Vaishnava and Shaiva condition
                if (indexNo > 0 && m == Days)
                    m = ast.SunRise(Days - 0.5);

                //jd for next day sunrise 
                nextSunRiseTime = ast.SunRise(m + 1.5);

                // Converts r in place. Its whole part becomes the hours and its fraction is scaled
                // to minutes.
                AscdeltoDou(ref r);
                double hours = Math.Floor(r);
                double minutes = r - hours;
                minutes = minutes * 60;
                double roundedMinutes = Math.Round(minutes);
                // Rounding can reach 60. For r = 6.9958, the minutes are 59.75, which rounds to
                // 60, so the result becomes 7 hours and 0 minutes. hours is not wrapped, so a
                // value just under 24 gives 24.
                if (roundedMinutes > 59)
                {
                    hours++;
                    roundedMinutes = roundedMinutes - 60;
                }
                // Both parts are cast to int before they are placed into the q.ahw(340682346)
                // format.
                strRet = string.Format(q.ahw(340682346), (int)hours, (int)roundedMinutes);

            }
            catch (Exception)
            {
            }

            return strRet;
        } //TimeStr

        /// <summary>
        /// Formatting is left to FormatClockTime, and any failure gives an empty string.
        /// </summary>
        public string TimeStrForYoga(double Days)
        {
            string strRet = string.Empty;

            try
            {
                // Any exception from FormatClockTime is discarded, and whatever strRet holds at
                // that point is returned.
                FormatClockTime(Days, out strRet);
            }
            catch (Exception)
            {
            }
            return strRet;
        }

        /// <summary>
        /// Loads the record for day CurrentSunRise into the day fields (lunar day, yoga, karan, month, eclipse
        /// and mansions). It opens the data file and reads its header on first use only. Errors are
        /// swallowed, and the fields keep their earlier values.
        /// </summary>
        public void GetDateDetails()//get date details by jd
        {
            // The Astronomy instance is used only for the two neighbouring sunrise reads near the
            // end.
            Astronomy ast = new Astronomy();

            // The file is opened once and kept in TransitFile for later calls. ReadFileHeader runs
            // outside the try, so its exceptions reach the caller.
            if (TransitFile == null)
            {
                TransitFile = new AccessingBinaryFile();
                TransitFile.ReadFileHeader();
            }

            try
            {
                // Reads type-1 records between CurrentSunRise and one day later. The fields below
                // are copied from TransitFile.N1TD as it stands after this read.
                TransitFile.ReadForward((short)1, CurrentSunRise, CurrentSunRise + 1);
                // If the first read stops short of CurrentSunRise, one more record is read to reach the
                // wanted day.
                if (CurrentSunRise > TransitFile.N1TD.Date)
                    TransitFile.ReadForward((short)1);

                // spareDouble2 keeps the date of the record that was used, and ue starts from the
                // same value.
                spareDouble2 = TransitFile.N1TD.Date;
                double ue = spareDouble2;

                // Extract Tithi
                spareByte1 = (byte)((TransitFile.N1TD.Karan / 2) + 1);

                // Extract Yoga
                spareByte3 = TransitFile.N1TD.Yoga;

                // Save Karan for use afterwards
                spareByte4 = TransitFile.N1TD.Karan;

                //Mah
                if (TransitFile.N1TD.Mah < 12)
                    spareByte2 = TransitFile.N1TD.Mah;
                else if (TransitFile.N1TD.Mah < 24)
                    spareByte2 = (byte)((int)TransitFile.N1TD.Mah - 12);
                else
                    spareByte2 = (byte)((int)TransitFile.N1TD.Mah - 24);

                // Extract Eclipse
                spareByte5 = TransitFile.N1TD.Eclipse;

                // Extract Sun Moon naksatram
                spareByte6 = TransitFile.N1TD.SunRasiNx;
                // Each spare field is overwritten only if every read before it succeeded. An
                // exception part way through leaves the later fields at their old values.
                spareByte7 = TransitFile.N1TD.MonRasiNx;

                var currentRecord = TransitFile.CurrRec;

                // These reads go to the sunrise half a day before and the sunrise after the next
                // day. They move TransitFile on, so afterwards N1TD holds the last record read,
                // not the current day's record, which is why the day values were copied out first.
                double jd2 = ast.SunRise(CurrentSunRise - 0.5);
                TransitFile.ReadForward((short)1, jd2, ue);
                ue = TransitFile.N1TD.Date;

                double jd1 = ast.SunRise(CurrentSunRise + 1.5);
                TransitFile.ReadForward((short)1, jd1, jd1 + 1);
                ue = TransitFile.N1TD.Date;
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// This function will be used to calculate the Panchang details of the month..with the help of Hashtables
        /// </summary>
        /// <param name="piday">DtType</param>
        /// <param name="PanchangFestivals">string</param>
        /// <param name="pMonthYearFlag">byte</param>
        /// <param name="strFestival">System.Collections.Hashtable</param>
        /// <param name="strDate">System.Collections.Hashtable</param>
        /// <param name="strFestivalEventVal">System.Collections.Hashtable</param>
        /// <param name="strFestivalType">System.Collections.Hashtable</param>
        /// <param name="strFestivalVaar">System.Collections.Hashtable</param>
        /// <returns>int</returns>
        public int PanchangMonthWise(DtType piday, string PanchangFestivals, byte pMonthYearFlag, out System.Collections.Hashtable strFestival, out System.Collections.Hashtable strDate,
            out System.Collections.Hashtable strFestivalEventVal, out System.Collections.Hashtable strFestivalType, out System.Collections.Hashtable strFestivalVaar, byte langcode)
        {
            // The out tables are created first, so an early return or an exception still gives the
            // caller empty tables. FindFestivals replaces them when it runs.
            strFestival = new System.Collections.Hashtable();
            strDate = new System.Collections.Hashtable();
            strFestivalEventVal = new System.Collections.Hashtable();
            strFestivalType = new System.Collections.Hashtable();
            strFestivalVaar = new System.Collections.Hashtable();

            // FestivalMatches is rebuilt on each call with nine columns: the first, third, fourth,
            // fifth and sixth are int, and the others are string.
            FestivalMatches = new DataTable();
            DataColumnCollection colCollection = FestivalMatches.Columns;
            colCollection.AddRange(new DataColumn[] { new DataColumn(q.ahw(340662050), typeof(int)), new DataColumn(q.ahw(340664250), typeof(string)), 
                new DataColumn(q.ahw(340684151), typeof(int)), new DataColumn(q.ahw(340662044), typeof(int)), new DataColumn(q.ahw(340662024), typeof(int)), 
                new DataColumn(q.ahw(340683947), typeof(int)), new DataColumn(q.ahw(340662021), typeof(string)), new DataColumn(q.ahw(340662134), typeof(string)), 
                new DataColumn(q.ahw(340662115), typeof(string)) });

            // 0 is returned for dates outside the stored range and for any exception before
            // FindFestivals finishes.
            int num = 0;

            try
            {
                TmType tmNew = new TmType();
                tmNew.StrToTmType(q.ahw(340662104));
                Astronomy objAstronomy = new Astronomy();
                // The request is compared at sunrise on the requested day, using the fixed time
                // parsed into tmNew.
                double jdDate = objAstronomy.SunRise(objAstronomy.Days(piday, tmNew));
                string strQuery = q.ahw(340662089);
                // The lower bound comes from the database, is moved to its sunrise, and requests
                // before it return 0 without loading anything.
                double jdStart = Convert.ToDouble(DBModule.GetExecuteScalar(strQuery, q.ahw(340677789), true));
                jdStart = objAstronomy.SunRise(jdStart);

                if (jdDate < jdStart)
                    return num;

                strQuery = q.ahw(340660391);
                // The upper bound is handled the same way, and requests after it return 0.
                double jdEnd = Convert.ToDouble(DBModule.GetExecuteScalar(strQuery, q.ahw(340677789), true));
                jdEnd = objAstronomy.SunRise(jdEnd);

                if (jdDate > jdEnd)
                    return num;

                // Sub-events are loaded before the date range is worked out and before the binary
                // data is filled.
                FillSubEvents(PanchangFestivals, langcode);

                DtType diwDate = new DtType();//date
                DateTime date1 = new DateTime();//date - 2
                DateTime date2 = new DateTime();//date + 2
                DateTime dateMonth1 = new DateTime();//date of last month
                DateTime date3 = new DateTime();//date + 2 + 1month or 16 months

                // Lmt and Lmt1 are static globals reset on every call, with Lmt1 kept 2000 below
                // Lmt.
                GlobalFunction.Lmt = 12964;
                GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;
                diwDate.Day = piday.Day;

                // For flags 1 and up the range starts on the 1st of the month. Flag 0 keeps the
                // requested day.
                if (pMonthYearFlag >= 1)
                    diwDate.Day = 1;

                diwDate.Month = piday.Month;
                diwDate.Year = piday.Year;
                //0 - month, 1 - year, 2 - samvastara
                DateTime date = new DateTime(diwDate.Year, diwDate.Month, diwDate.Day);
                // date1 is the start padded back by two days.
                date1 = date.AddDays(-2);

                date = new DateTime(diwDate.Year, diwDate.Month, diwDate.Day);

                // bcm keeps the flag for the rest of the class.
                bcm = pMonthYearFlag;

                // Flag 1 moves the end by a month, 2 by a year and 3 by 16 months. Flag 0 leaves
                // it at the start.
                if (pMonthYearFlag == 1)
                    date = date.AddMonths(1);
                else if (pMonthYearFlag == 2)
                    date = date.AddYears(1);
                else if (pMonthYearFlag == 3)
                    date = date.AddMonths(16);

                // date2 is two days past the end. For flag 1, starting on the 1st, that is the 3rd
                // of the next month.
                date2 = date.AddDays(2);

                // dateMonth1 is the unpadded first day of the range.
                dateMonth1 = new DateTime(diwDate.Year, diwDate.Month, diwDate.Day);
                date = new DateTime(diwDate.Year, diwDate.Month, diwDate.Day);

                // date3 is the last day inside the range, one day before the end. For flag 1 it is
                // the month's last day, and for flag 0 it stays equal to the start.
                if (pMonthYearFlag == 1)
                {
                    date = date.AddMonths(1);
                    date = date.AddDays(-1);
                }
                else if (pMonthYearFlag == 2)
                {
                    date = date.AddYears(1);
                    date = date.AddDays(-1);
                }
                else if (pMonthYearFlag == 3)
                {
                    date = date.AddMonths(16);
                    date = date.AddDays(-1);
                }

                date3 = date;//details of festival.. only festival like 5051, 5061, 5071

                // diwDate is reused to carry the padded start, date1, to FillBinaryData and
                // FindFestivals.
                diwDate.Day = date1.Day;
                diwDate.Month = date1.Month;
                diwDate.Year = date1.Year;

                DtType diwDate1 = new DtType();
                diwDate1.Day = date2.Day;
                diwDate1.Month = date2.Month;
                diwDate1.Year = date2.Year;

                // The binary data must be loaded for the padded range before FindFestivals builds the tables
                // from it.
                FillBinaryData(diwDate, diwDate1);
                // FindFestivals gets the range both as DtType values and as DateTime values, and
                // its count is what this method returns.
                num = FindFestivals(ref piday, out strFestival, out strDate, out strFestivalEventVal, out strFestivalType, out strFestivalVaar, langcode, ref diwDate, date1, date2, dateMonth1, date3);
            }
            catch (Exception)
            {
            }

            return num;
        }
    }
}
