/*
 * Builds the daily panchang table for the active chart's date. It covers calendar dates in two
 * calendar modes, values and change times read from a three-day binary table, sunrise and sunset,
 * moon times, moon-sign and nakshatra crossings, the Rahu, Yama and Gulik eighths of the day, and
 * many weekday-dependent yoga windows. CallPanchDetailsForDailyPanchang first gets sunrise, the
 * next sunrise and the day length from Astronomy. It then calls CallPanchangCalc,
 * CallAfterCalanderChange and FillBinaryData, and the last of these fills the DTBinaryFile member
 * that the change loops scan in row order. Instants from CalculateTransit and KHAND are day-based
 * values that are turned into hours and formatted with ConvertTime. Each row takes the next S_No,
 * and the method leaves several GlobalFunction settings and the MonDeg member changed.
 */
using System;
using System.Collections;
using System.Data;

namespace DallaRa
{
    public partial class Panchang
    {
        /// <summary>
        /// Replaces the caller's table with a new five-column table and fills it row by row. It
        /// reads the date, place and zone from GlobalFunction.ActiveSet. On return OptCalanderMode
        /// is left at 6, OptCalculationMode is left false, and Lmt and Lmt1 keep the values set
        /// here. The ayanamsa name and index are put back after one temporary change. Nothing is
        /// returned; any failure inside the try is swallowed, so the result has to be judged by the
        /// rows present.
        /// </summary>
        public void CallPanchDetailsForDailyPanchang(ref DataTable dtPanchang)
        {
            // sPanch is used only as a marker. The two MIN scans append a ',' for each change row
            // they write, and EndsWith(",") after each scan decides whether the fallback row with
            // no time is needed.
            string sPanch = string.Empty;
            string sText = string.Empty;
            // Filled as text by SunRiseSet_Lalkitab. Each is later compared with the localized NA
            // description before it is parsed.
            string sMoonRizeTime = string.Empty;
            string sMoonSetTime = string.Empty;

            Astronomy astronomy = new Astronomy();

            // Lmt is set to a fixed value and Lmt1 is derived from it as 2000 less, so 12964 gives
            // 10964. Both remain set after the method returns.
            GlobalFunction.Lmt = 12964.0;
            GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000.0;

            // shAyana, shGola and shRitu are small 1-based bucket numbers from the sun degree.
            // shWeekDay is 1-based at first and is reassigned later as a 0-based value for the
            // yoga tables.
            short shAyana;
            short shGola;
            short shRitu;
            short shWeekDay;

            // dSunDeg holds the sun degree taken under the 'Z' ayanamsa. dSunDegree and
            // dMoonDegree hold positions under the caller's own ayanamsa, so they can differ by
            // the ayanamsa offset.
            double dSunDeg;
            double dTransit;
            double dSunRise;
            double dSunSet;
            double dDayLength;
            double dSunDegree;
            double dMoonDegree;
            double dNextSunRise;

            // Saves the current ayanamsa name so it can be put back right after the single sun
            // position that is computed under 'Z'.
            char OptAyanamsaName1 = GlobalFunction.OptAyanamsaName;

            // Noon of the birth date is the instant passed to Days, from which the first sunrise
            // is found.
            TmType tmType = new TmType()
            {
                Hour = 12
            };

            // dSunRise is a day-based value: adding 1.5 to it reaches the next sunrise, and
            // differences from it are multiplied by 24 to get hours. Every window in this method
            // is measured against it.
            dSunRise = astronomy.SunRise(astronomy.Days(GlobalFunction.ActiveSet.DOB, tmType));

            // The first sunrise is computed under whatever OptCalculationMode was set on entry.
            // SetAstroData then runs, and every later sunrise, sunset and position is taken after
            // the mode is set to false. The mode is not restored on exit.
            astronomy.SetAstroData();

            GlobalFunction.OptCalculationMode = false;

            // dNextSunRise is the upper bound used everywhere below. Change times and crossings
            // are reported only when they fall before it, and open windows are capped at it.
            dNextSunRise = astronomy.SunRise(dSunRise + 1.5);
            dSunSet = astronomy.SunSet(dSunRise);

            // The day length is the sunset-minus-sunrise difference after TimeNum turns both into
            // clock time, and one eighth of it is the unit for the Rahu, Yama and Gulik periods.
            // Example: sunrise 6.0 and sunset 18.0 give 12.0, so each eighth is 1.5.
            dDayLength = astronomy.TimeNum(dSunSet) - astronomy.TimeNum(dSunRise);

            // The name and the index that GetAyanamsaIndex derives from it are changed together,
            // and both are put back the same way right after the sun degree is taken.
            GlobalFunction.OptAyanamsaName = 'Z';
            GlobalFunction.OptAyanamsaIndex = (byte)astronomy.GetAyanamsaIndex(GlobalFunction.OptAyanamsaName);

            // Body 1, stored as the sun degree, taken at sunrise under 'Z'. Modulo then wraps it
            // into 0..360 so that the bucket divisions below stay small.
            dSunDeg = astronomy.CalcDegreePanchang(1, dSunRise);

            dSunDeg = Astronomy.Modulo(dSunDeg, 360);
            // shAyana is 1 or 2. The degree is shifted by 90 and split into halves. Example: 100
            // degrees gives 190 / 180 + 1 = 2.05, truncated to 2; 300 degrees gives 30 / 180 + 1,
            // truncated to 1.
            shAyana = (short)(Astronomy.Modulo(dSunDeg + 90.0, 360) / 180.0 + 1.0);
            // shGola is 1 below 180 degrees and 2 from 180 upward. Example: 100 degrees gives
            // 1.55, truncated to 1.
            shGola = (short)(dSunDeg / 180.0 + 1.0);
            // shRitu is 1..6, made of sixty-degree buckets of the same shifted degree. Example:
            // 100 degrees gives 190 / 60 + 1 = 4.17, truncated to 4; 280 degrees gives 10 / 60 +
            // 1, truncated to 1.
            shRitu = (short)(Astronomy.Modulo(dSunDeg + 90.0, 360) / 60.0 + 1.0);

            // Restores the caller's ayanamsa, so every position taken after this uses the original
            // setting. dSunDeg keeps the 'Z' value and is used again for the Hindu day row.
            GlobalFunction.OptAyanamsaName = OptAyanamsaName1;
            GlobalFunction.OptAyanamsaIndex = (byte)astronomy.GetAyanamsaIndex(GlobalFunction.OptAyanamsaName);

            // 1-based weekday from sunrise plus dZone / 360, added as a fraction of a day.
            // Example: if the sum minus 1 leaves 3.3 after Modulo 7, shWeekDay is 4. This value
            // indexes shRahuSlot, sets the Yama and Gulik slots and is shown in the weekday row.
            shWeekDay = (short)(Astronomy.Modulo(dSunRise + GlobalFunction.ActiveSet.dZone / 360.0 - 1.0, 7.0) + 1.0);
            // Rahu Kaal eighth for each 1-based weekday, read as shRahuSlot[shWeekDay]. The slot
            // counts eighths from sunrise.
            short[] shRahuSlot = { 2, 7, 1, 6, 4, 5, 3, 2 };
            // All three periods are worked out here in TimeNum clock units, before the table
            // exists. They are only formatted much later, after the yoga searches.
            double dRahuEnd = 0;
            double dRahuStart = 0;
            double dGulikEnd = 0;
            double dGulikStart = 0;
            double dYamaEnd = 0;
            double dYamaStart = 0;

            // Start is sunrise plus slot times one eighth of the day, and each period lasts
            // exactly one eighth. Example: weekday 1 reads slot 7, so on a 12 h day from 6.0 Rahu
            // runs 16.5 to 18.0. Weekday 2 reads slot 1 and runs 7.5 to 9.0.
            dRahuStart = dDayLength / 8.0 * shRahuSlot[shWeekDay] + astronomy.TimeNum(dSunRise);
            dRahuEnd = dRahuStart + dDayLength / 8.0;

            // Yamaganda slot is (12 - weekday) mod 7. Example: weekday 1 gives 11 % 7 = 4, and
            // weekday 5 gives 0, which is sunrise itself.
            dYamaStart = dDayLength / 8.0 * ((12 - shWeekDay) % 7) + astronomy.TimeNum(dSunRise);
            dYamaEnd = dYamaStart + dDayLength / 8.0;

            // Gulik slot is 7 minus the weekday. Example: weekday 1 gives slot 6, which is 9 h
            // after sunrise on a 12 h day.
            dGulikStart = dDayLength / 8.0 * (7 - shWeekDay) + astronomy.TimeNum(dSunRise);
            dGulikEnd = dGulikStart + dDayLength / 8.0;

            // Fills the moonrise and moonset texts from the active latitude, longitude and date.
            // Only these two strings are used from this call.
            astronomy.SunRiseSet_Lalkitab(GlobalFunction.ActiveSet.Latitude, GlobalFunction.ActiveSet.Longitude, GlobalFunction.ActiveSet.DOB, ref sMoonRizeTime, ref sMoonSetTime);

            // Sun and moon at sunrise under the restored ayanamsa, wrapped to 0..360. Both are
            // taken again, unwrapped, before the sign and karana searches.
            dSunDegree = Astronomy.Modulo(astronomy.CalcDegreePanchang(1, dSunRise), 360.0);
            dMoonDegree = Astronomy.Modulo(astronomy.CalcDegreePanchang(2, dSunRise), 360.0);

            // timeType is reused. It formats sunrise and sunset, is overwritten by the parsed
            // moonrise, and is overwritten again by the parsed moonset.
            TmType timeType = new TmType();

            // The new table replaces the caller's reference before the try block. A failure inside
            // the try therefore still hands back this table with whatever rows were added before
            // it.
            dtPanchang = new DataTable();

            DataColumnCollection dataColumns = dtPanchang.Columns;

            DataRow dataRow;

            double[] _Value;

            // Several of these outputs from CallAfterCalanderChange (paksha, samvat, month and
            // adhik) are replaced later by values read from DTBinaryFile before they are shown.
            int iPaksha;
            int iSamvat;
            int iDate1;
            int iDate2;
            int iMonth;
            int iAdhik;
            int iSerialNo;
            int iCalanderMode;

            // All five columns are added before any row. S_No is the running order, ColumnType and
            // Value carry labels, TimeValue usually holds a number, and FutureValue holds a
            // formatted time, a flag or an empty string.
            dataColumns.AddRange(new[] { new DataColumn("S_No", typeof(int)), new DataColumn("ColumnType", typeof(string)),
                    new DataColumn("Value", typeof(string)), new DataColumn("TimeValue", typeof(string)),
                    new DataColumn("FutureValue", typeof(string)) });

            iPaksha = 0;
            sPanch = string.Empty;

            // One try covers all remaining work, and its catch is empty. Any exception, such as
            // reading row 0 of an empty DTBinaryFile or a DIN or MIN above 255 in Convert.ToByte,
            // stops the filling. The method then returns normally with the rows already added.
            try
            {
                // iSerialNo is raised before each row, so S_No starts at 1 and runs without gaps
                // in the order rows are added.
                iSerialNo = 0;
                // The calendar mode is put into the global before each pair of calls, which
                // receive only the date. The last value set here, 6, stays in place after the
                // method.
                iCalanderMode = 7;
                GlobalFunction.OptCalanderMode = (byte)iCalanderMode;
                CallPanchangCalc(GlobalFunction.ActiveSet.DOB, out _Value);
                // From this mode-7 call only iDate1 is shown, in the first calendar row.
                CallAfterCalanderChange(GlobalFunction.ActiveSet.DOB, out iPaksha, out iSamvat, out iDate1, out iDate2, out iMonth, out iAdhik);

                iSerialNo++;

                dataRow = dtPanchang.NewRow();
                dataRow["S_No"] = iSerialNo;

                // The first calendar row shows the mode number in Value and that mode's iDate1 in
                // TimeValue.
                dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_OldCalender);
                dataRow["Value"] = iCalanderMode.ToString();
                dataRow["TimeValue"] = iDate1.ToString();
                dataRow["FutureValue"] = string.Empty;
                dtPanchang.Rows.Add(dataRow);

                // Mode 6 gives two rows under the same label and mode value: one with iDate1 and
                // one with iDate2.
                iCalanderMode = 6;
                GlobalFunction.OptCalanderMode = (byte)iCalanderMode;
                CallPanchangCalc(GlobalFunction.ActiveSet.DOB, out _Value);
                CallAfterCalanderChange(GlobalFunction.ActiveSet.DOB, out iPaksha, out iSamvat, out iDate1, out iDate2, out iMonth, out iAdhik);

                iSerialNo++;

                dataRow = dtPanchang.NewRow();
                dataRow["S_No"] = iSerialNo;

                dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_OldCalender);
                dataRow["Value"] = iCalanderMode.ToString();
                dataRow["TimeValue"] = iDate1.ToString();
                dataRow["FutureValue"] = string.Empty;
                dtPanchang.Rows.Add(dataRow);

                iSerialNo++;
                dataRow = dtPanchang.NewRow();
                dataRow["S_No"] = iSerialNo;

                // Same label and mode as the row above, with iDate2 instead of iDate1.
                dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_OldCalender);
                dataRow["Value"] = iCalanderMode.ToString();
                dataRow["TimeValue"] = iDate2.ToString();
                dataRow["FutureValue"] = string.Empty;
                dtPanchang.Rows.Add(dataRow);

                DtType dtTo, dtFrom;

                dtFrom = new DtType();
                dtTo = new DtType();

                // The date is rebuilt from year, month and day only, so any time of day on DOB is
                // dropped. dtFrom is the birth date.
                System.DateTime dateTime = new DateTime(GlobalFunction.ActiveSet.DOB.Year, GlobalFunction.ActiveSet.DOB.Month, GlobalFunction.ActiveSet.DOB.Day);

                dtFrom.Day = dateTime.Day;
                dtFrom.Month = dateTime.Month;
                dtFrom.Year = dateTime.Year;

                dateTime = new DateTime(GlobalFunction.ActiveSet.DOB.Year, GlobalFunction.ActiveSet.DOB.Month, GlobalFunction.ActiveSet.DOB.Day);

                // dtTo is two days later. AddDays rolls the month and year, so the 30th of a
                // 31-day month gives the 1st of the next month.
                dateTime = dateTime.AddDays(2);

                dtTo.Day = dateTime.Day;
                dtTo.Month = dateTime.Month;
                dtTo.Year = dateTime.Year;

                // FillBinaryData fills the DTBinaryFile member for the span from dtFrom to dtTo.
                // The loops below treat row 0 as the state at the start and read rows in order.
                // Each row's KHAND is compared with dNextSunRise, so it is on the same day-based
                // scale as the sunrise values.
                FillBinaryData(dtFrom, dtTo);

                // iSamvat, iTithi and iYoga are all taken from row 0. As a result, each change
                // loop below finds row 0 equal to its tracked value and reads row l - 1 only from
                // l = 1 onward.
                iSamvat = Convert.ToInt32(DTBinaryFile.Rows[0]["SAMVAT"]);
                // The stored month is 0-based. In the second fortnight (SAMVAT above 15) a month
                // of 1..12 is moved on by one. Example: 5 becomes Modulo(5, 12) + 1 = 6. Values of
                // 13 or more are left for the adhik check at line 521.
                iMonth = Convert.ToInt32(DTBinaryFile.Rows[0]["MONTH"]) + 1;
                if (iSamvat > 15 && iMonth < 13)
                    iMonth = (int)Astronomy.Modulo(iMonth, 12) + 1;

                // Row 0's tithi and yoga are the starting values tracked by the THITHI and YOGA
                // scans.
                int iTithi = Convert.ToInt32(DTBinaryFile.Rows[0]["THITHI"]);
                int iYoga = Convert.ToInt32(DTBinaryFile.Rows[0]["YOGA"]);

                string sDate = string.Empty;
                byte bDin = 0;
                byte bDinDate = 0;
                byte bMin = 0;
                byte bMinDate = 0;
                byte bRowMin = 0;
                byte bRowMinDate = 0;

                // The body runs only for l = 0. It writes two rows and then breaks, and both rows
                // are computed from row 0's DIN.
                for (int l = 0; l < DTBinaryFile.Rows.Count; l++)
                {
                    // bDin is DIN / 3 with integer division, and bDinDate is DIN minus that plus a
                    // quarter of it. Example: DIN 30 gives bDin 10 and bDinDate 20 + 2 = 22; DIN
                    // 12 gives 4 and 8 + 1 = 9.
                    bDin = (byte)(Convert.ToByte(DTBinaryFile.Rows[0]["DIN"]) / 3);
                    bDinDate = (byte)((Convert.ToByte(DTBinaryFile.Rows[0]["DIN"]) - bDin) + bDin / 4);

                    if (l == 0)
                    {
                        iSerialNo++;

                        dataRow = dtPanchang.NewRow();
                        dataRow["S_No"] = iSerialNo;

                        dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Days);
                        dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_National);
                        // The first day row shows bDin under the national label.
                        dataRow["TimeValue"] = bDin.ToString();
                        dataRow["FutureValue"] = string.Empty;
                        dtPanchang.Rows.Add(dataRow);

                        iSerialNo++;

                        dataRow = dtPanchang.NewRow();
                        dataRow["S_No"] = iSerialNo;

                        // The second row shows bDinDate under the combined days-and-national
                        // label, with the English label in Value.
                        dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Days) + "(" +
                                                GlobalFunction.GetDesc(Resources.Language.Language.Key_National) + ")";
                        dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_English);
                        dataRow["TimeValue"] = bDinDate.ToString();
                        dataRow["FutureValue"] = string.Empty;
                        dtPanchang.Rows.Add(dataRow);

                        break;
                    }
                }

                // bDin is reused for the Hindu day: the 'Z' sun degree in 30-degree steps, 0..11.
                // Example: 100 degrees gives floor(3.33) = 3.
                bDin = (byte)Math.Floor(dSunDeg / 30);
                iSerialNo++;

                dataRow = dtPanchang.NewRow();
                dataRow["S_No"] = iSerialNo;

                dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Days);
                dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Hindu);
                dataRow["TimeValue"] = bDin.ToString();
                dataRow["FutureValue"] = string.Empty;
                dtPanchang.Rows.Add(dataRow);

                // Row 0's MIN gives bMin = MIN / 3 and bMinDate = MIN - MIN / 3 + (MIN / 3) / 4.
                // The next scan tracks bMinDate. Example: MIN 24 gives bMin 8 and bMinDate 16 + 2
                // = 18.
                bMin = (byte)(Convert.ToByte(DTBinaryFile.Rows[0]["MIN"]) / 3);
                bMinDate = (byte)((Convert.ToByte(DTBinaryFile.Rows[0]["MIN"]) - bMin) + bMin / 4);

                // Cleared so that the EndsWith test after this scan sees only the commas added by
                // this scan.
                sPanch = string.Empty;

                // Scans rows 1 onward for changes in the derived MIN date value. When row l
                // differs from the tracked value, the tracked value ended at row l - 1's KHAND. If
                // that instant is before the next sunrise, a row is written with the old value and
                // its end time.
                for (int l = 1; l < DTBinaryFile.Rows.Count; l++)
                {
                    // Row l's value is derived the same way as row 0's, so the two can be compared
                    // directly.
                    bRowMin = (byte)(Convert.ToByte(DTBinaryFile.Rows[l]["MIN"]) / 3);
                    bRowMinDate = (byte)((Convert.ToByte(DTBinaryFile.Rows[l]["MIN"]) - bRowMin) + bRowMin / 4);

                    if (bMinDate != bRowMinDate)
                    {
                        // Only changes before the next sunrise are reported. A change at or after
                        // it still moves the tracked value on.
                        if (dNextSunRise > Convert.ToDouble(DTBinaryFile.Rows[l - 1]["KHAND"]))
                        {
                            dTransit = Convert.ToDouble(DTBinaryFile.Rows[l - 1]["KHAND"]);
                            // KHAND is turned into hours, converted in place by the ref
                            // ConvertTime overload, and then formatted into sDate by the out
                            // overload.
                            dTransit = JulianToHours(ref dTransit);

                            ConvertTime(ref dTransit);
                            ConvertTime(dTransit, out sDate);

                            // The comma records that at least one change row exists, which
                            // suppresses the fallback row after the scan.
                            sPanch += ",";

                            iSerialNo++;

                            dataRow = dtPanchang.NewRow();
                            dataRow["S_No"] = iSerialNo;

                            dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Days) + "(" + GlobalFunction.GetDesc(Resources.Language.Language.Key_National) + ")";
                            dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_TimesZone_00);
                            // The value shown is the one that held until this change, not the new
                            // one, and FutureValue is the time it ended.
                            dataRow["TimeValue"] = bMinDate.ToString();
                            dataRow["FutureValue"] = sDate;
                            dtPanchang.Rows.Add(dataRow);
                        }

                        // The tracked value moves on even when no row was written, so the next
                        // comparison is made against the latest value.
                        bMinDate = bRowMinDate;
                    }
                }

                // If no change happened before the next sunrise, this writes one row with row 0's
                // value and an empty time, so the item still appears with no end time.
                if (!sPanch.EndsWith(","))
                {
                    bMin = (byte)(Convert.ToByte(DTBinaryFile.Rows[0]["MIN"]) / 3);
                    // Recomputed from row 0 because the scan above may have moved bMinDate on.
                    bMinDate = (byte)(Convert.ToByte(DTBinaryFile.Rows[0]["MIN"]) - bMin + bMin / 4);

                    iSerialNo++;

                    dataRow = dtPanchang.NewRow();
                    dataRow["S_No"] = iSerialNo;

                    dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Days) + "(" +
                                            GlobalFunction.GetDesc(Resources.Language.Language.Key_National) + ")";
                    dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_TimesZone_00);
                    dataRow["TimeValue"] = bMinDate.ToString();
                    dataRow["FutureValue"] = string.Empty;
                    dtPanchang.Rows.Add(dataRow);
                }

                // Resets both values from row 0 for a second scan. It works like the one above but
                // tracks bMin, which is MIN / 3, and uses the English day label.
                bMin = (byte)(Convert.ToByte(DTBinaryFile.Rows[0]["MIN"]) / 3);
                bMinDate = (byte)((Convert.ToByte(DTBinaryFile.Rows[0]["MIN"]) - bMin) + bMin / 4);

                // Cleared again so that this scan's own commas decide the fallback below.
                sPanch = string.Empty;
                sDate = string.Empty;
                for (int l = 1; l < DTBinaryFile.Rows.Count; l++)
                {
                    bRowMin = (byte)(Convert.ToByte(DTBinaryFile.Rows[l]["MIN"]) / 3);
                    bRowMinDate = (byte)((Convert.ToByte(DTBinaryFile.Rows[l]["MIN"]) - bRowMin) + bRowMin / 4);

                    // The comparison uses bMin. Two rows whose MIN differ but give the same MIN /
                    // 3 count as no change; for example, MIN 24 and 26 both give 8.
                    if (bMin != bRowMin)
                    {
                        // As in the first scan, a change is reported only if the last row holding
                        // the old value is before the next sunrise.
                        if (dNextSunRise > Convert.ToDouble(DTBinaryFile.Rows[l - 1]["KHAND"]))
                        {
                            dTransit = Convert.ToDouble(DTBinaryFile.Rows[l - 1]["KHAND"]);
                            dTransit = JulianToHours(ref dTransit);

                            ConvertTime(ref dTransit);
                            ConvertTime(dTransit, out sDate);

                            sPanch += ",";

                            iSerialNo++;

                            dataRow = dtPanchang.NewRow();
                            dataRow["S_No"] = iSerialNo;

                            dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Days) + "(" +
                                                    GlobalFunction.GetDesc(Resources.Language.Language.Key_English) +
                                                    ")";
                            dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_TimesZone_00);
                            // bMin here is still the old value; it is moved to the new value only
                            // after this row is written.
                            dataRow["TimeValue"] = bMin.ToString();
                            dataRow["FutureValue"] = sDate;
                            dtPanchang.Rows.Add(dataRow);
                        }

                        // The tracked value moves on whether or not the change was reported.
                        bMin = bRowMin;
                    }
                }

                // Fallback for the second scan. It is written only when that scan reported no
                // change before the next sunrise, and it shows row 0's MIN / 3 with no time.
                if (!sPanch.EndsWith(","))
                {
                    bMin = (byte)(Convert.ToByte(DTBinaryFile.Rows[0]["MIN"]) / 3);

                    iSerialNo++;

                    dataRow = dtPanchang.NewRow();
                    dataRow["S_No"] = iSerialNo;

                    dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Days) + "(" +
                                            GlobalFunction.GetDesc(Resources.Language.Language.Key_English) + ")";
                    dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_TimesZone_00);
                    dataRow["TimeValue"] = bMin.ToString();
                    dataRow["FutureValue"] = string.Empty;
                    dtPanchang.Rows.Add(dataRow);
                }

                // Paksha row: a SAMVAT above 15 gives 2, otherwise 1. Example: 20 gives 2 and 15
                // gives 1.
                if (iSamvat > 15)
                    iPaksha = 2;
                else
                    iPaksha = 1;

                iSerialNo++;

                dataRow = dtPanchang.NewRow();
                dataRow["S_No"] = iSerialNo;

                dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Month);
                dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Month);
                dataRow["TimeValue"] = iPaksha.ToString();
                dataRow["FutureValue"] = string.Empty;
                dtPanchang.Rows.Add(dataRow);

                // flag stays true until a change row with a time is written. It decides whether a
                // later change past the next sunrise ends the scan silently or first writes the
                // current value with no time.
                bool flag = true;

                // Walks all rows tracking iSamvat, reporting each value that ends before the next
                // sunrise. If every row has the same SAMVAT, the condition never holds and no
                // SAMVAT row is written.
                for (int l = 0; l < DTBinaryFile.Rows.Count; l++)
                {
                    if (Convert.ToInt32(DTBinaryFile.Rows[l]["SAMVAT"]) != iSamvat)
                    {
                        // A change that ends before the next sunrise writes the old value with its
                        // end time, and the scan continues, so several values can be listed for
                        // one day.
                        if (dNextSunRise > Convert.ToDouble(DTBinaryFile.Rows[l - 1]["KHAND"]))
                        {
                            flag = false;
                            dTransit = Convert.ToDouble(DTBinaryFile.Rows[l - 1]["KHAND"]);
                            dTransit = JulianToHours(ref dTransit);

                            ConvertTime(ref dTransit);
                            // The end time goes into sText, which is reused for every formatted
                            // time in the rest of the method.
                            ConvertTime(dTransit, out sText);

                            if (iSamvat > 15)
                            {
                                // Values above 15 are folded into 1..15 for display, with 0 mapped
                                // to 30. Example: 20 gives 5, and 30 gives Modulo 0, which is
                                // shown as 30.
                                iSamvat = (int)Astronomy.Modulo(iSamvat, 15);
                                if (iSamvat == 0)
                                    iSamvat = 30;
                            }

                            iSerialNo++;

                            dataRow = dtPanchang.NewRow();
                            dataRow["S_No"] = iSerialNo;

                            dataRow["ColumnType"] = "SAMVAT";
                            dataRow["Value"] = "SAMVAT";
                            dataRow["TimeValue"] = iSamvat.ToString();
                            dataRow["FutureValue"] = sText;
                            dtPanchang.Rows.Add(dataRow);
                        }
                        else
                        {
                            // A change at or after the next sunrise. If rows with times were
                            // already written, the scan stops. Otherwise the current value is
                            // written with no time and the scan stops, so the value that held all
                            // day is still shown.
                            if (!flag)
                                break;

                            if (iSamvat > 15)
                            {
                                // Same folding as above, so this row shows the value in the same
                                // 1..15 or 30 form as the timed rows.
                                iSamvat = (int)Astronomy.Modulo(iSamvat, 15);
                                if (iSamvat == 0)
                                    iSamvat = 30;
                            }

                            iSerialNo++;

                            dataRow = dtPanchang.NewRow();
                            dataRow["S_No"] = iSerialNo;

                            dataRow["ColumnType"] = "SAMVAT";
                            dataRow["Value"] = "SAMVAT";
                            dataRow["TimeValue"] = iSamvat.ToString();
                            dataRow["FutureValue"] = string.Empty;
                            dtPanchang.Rows.Add(dataRow);
                            break;
                        }

                        // Reached only after a reported change, because the other branch always
                        // breaks. The tracked value becomes the new row's SAMVAT.
                        iSamvat = Convert.ToInt32(DTBinaryFile.Rows[l]["SAMVAT"]);
                    }
                }

                flag = true;

                // Same scheme for THITHI, except the value is shown unfolded. iTithi came from row
                // 0, so the scan starts with no change at l = 0.
                for (int l = 0; l < DTBinaryFile.Rows.Count; l++)
                {
                    if (Convert.ToInt32(DTBinaryFile.Rows[l]["THITHI"]) != iTithi)
                    {
                        // A tithi that ends before the next sunrise gets a row with its end time,
                        // and the scan goes on to find further changes.
                        if (dNextSunRise > Convert.ToDouble(DTBinaryFile.Rows[l - 1]["KHAND"]))
                        {
                            flag = false;
                            dTransit = Convert.ToDouble(DTBinaryFile.Rows[l - 1]["KHAND"]);
                            dTransit = JulianToHours(ref dTransit);

                            ConvertTime(ref dTransit);
                            ConvertTime(dTransit, out sText);

                            iSerialNo++;

                            dataRow = dtPanchang.NewRow();
                            dataRow["S_No"] = iSerialNo;

                            dataRow["ColumnType"] = "THITHI";
                            dataRow["Value"] = "THITHI";
                            dataRow["TimeValue"] = iTithi.ToString();
                            dataRow["FutureValue"] = sText;
                            dtPanchang.Rows.Add(dataRow);
                        }
                        else
                        {
                            // Stops at the first change past the next sunrise once any timed row
                            // exists. Otherwise it writes the current tithi with no time and
                            // stops.
                            if (!flag)
                                break;

                            iSerialNo++;

                            dataRow = dtPanchang.NewRow();
                            dataRow["S_No"] = iSerialNo;

                            dataRow["ColumnType"] = "THITHI";
                            dataRow["Value"] = "THITHI";
                            dataRow["TimeValue"] = iTithi.ToString();
                            dataRow["FutureValue"] = string.Empty;
                            dtPanchang.Rows.Add(dataRow);
                            break;
                        }

                        // Reached only after a reported change; the other branch always breaks.
                        iTithi = Convert.ToInt32(DTBinaryFile.Rows[l]["THITHI"]);
                    }
                }

                // Yoga changes use no flag and no stop. Every change before the next sunrise
                // writes a row, changes after it are only tracked, and no row is written if the
                // yoga never changes before the next sunrise.
                for (int l = 0; l < DTBinaryFile.Rows.Count; l++)
                {
                    if (Convert.ToInt32(DTBinaryFile.Rows[l]["YOGA"]) != iYoga)
                    {
                        if (dNextSunRise > Convert.ToDouble(DTBinaryFile.Rows[l - 1]["KHAND"]))
                        {
                            dTransit = Convert.ToDouble(DTBinaryFile.Rows[l - 1]["KHAND"]);
                            dTransit = JulianToHours(ref dTransit);

                            ConvertTime(ref dTransit);
                            ConvertTime(dTransit, out sText);

                            // dTransit is reused to hold the displayed number, after the time text
                            // has already been formatted into sText. The number is shown plus one:
                            // iYoga 0 shows 11, 57 and above shows iYoga - 49 (58 gives 9), and
                            // 1..56 shows (iYoga - 1) % 7 + 1 (10 gives 3).
                            if (iYoga == 0)
                                dTransit = 10;
                            else if (iYoga >= 57)
                                dTransit = (iYoga - 50);
                            else if (iYoga > 0 && iYoga < 57)
                                dTransit = (iYoga - 1) % 7;

                            iSerialNo++;

                            dataRow = dtPanchang.NewRow();
                            dataRow["S_No"] = iSerialNo;

                            dataRow["ColumnType"] = "YOGA";
                            dataRow["Value"] = "YOGA";
                            // Stored as a float, which the string column keeps as text.
                            dataRow["TimeValue"] = Convert.ToSingle(dTransit + 1);
                            dataRow["FutureValue"] = sText;
                            dtPanchang.Rows.Add(dataRow);
                        }

                        // Tracked even when the change came after the next sunrise, so each later
                        // comparison is against the latest yoga.
                        iYoga = Convert.ToInt32(DTBinaryFile.Rows[l]["YOGA"]);
                    }
                }

                // Row 0's IS_ADHIK takes precedence: any positive value gives flag 2 and leaves
                // the month as it is. Otherwise a month above 12 is brought back by 12 with flag
                // 1, and any other month gets flag 0.
                if (Convert.ToInt32(DTBinaryFile.Rows[0]["IS_ADHIK"]) > 0)
                    iAdhik = 2;
                else if (iMonth > 12)
                {
                    // Example: a month of 14 becomes 2 and is marked with flag 1.
                    iMonth -= 12;
                    iAdhik = 1;
                }
                else
                {
                    iAdhik = 0;
                }

                sText = iMonth.ToString();

                iSerialNo++;

                dataRow = dtPanchang.NewRow();
                dataRow["S_No"] = iSerialNo;

                dataRow["ColumnType"] = "MONTH";
                dataRow["Value"] = "MONTH";
                dataRow["TimeValue"] = iMonth.ToString();
                // FutureValue carries the adhik flag, 0, 1 or 2, as text beside the month in
                // TimeValue.
                dataRow["FutureValue"] = iAdhik;
                dtPanchang.Rows.Add(dataRow);

                sText = shWeekDay.ToString();

                iSerialNo++;

                dataRow = dtPanchang.NewRow();
                dataRow["S_No"] = iSerialNo;

                dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Weekday);
                dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Weekday);
                // This row shows the 1-based weekday, 1..7, that also selected the Rahu, Yama and
                // Gulik slots.
                dataRow["TimeValue"] = shWeekDay.ToString();
                dataRow["FutureValue"] = string.Empty;
                dtPanchang.Rows.Add(dataRow);

                // TimeStr formats the day-based sunrise value directly, and sunset below is
                // formatted the same way.
                sText = timeType.TimeStr(dSunRise);

                iSerialNo++;

                dataRow = dtPanchang.NewRow();
                dataRow["S_No"] = iSerialNo;

                dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Sunrise);
                dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Sunrise);
                dataRow["TimeValue"] = string.Empty;
                dataRow["FutureValue"] = sText;
                dtPanchang.Rows.Add(dataRow);

                sText = timeType.TimeStr(dSunSet);

                iSerialNo++;

                dataRow = dtPanchang.NewRow();
                dataRow["S_No"] = iSerialNo;

                dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Sunset);
                dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Sunset);
                dataRow["TimeValue"] = string.Empty;
                dataRow["FutureValue"] = sText;
                dtPanchang.Rows.Add(dataRow);

                // The day length, a TimeNum difference, is formatted with ConvertTime like the
                // hour values used for the periods and windows.
                ConvertTime(dDayLength, out sText);

                iSerialNo++;

                dataRow = dtPanchang.NewRow();
                dataRow["S_No"] = iSerialNo;

                dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Dayhrs);
                dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Dayhrs);
                dataRow["TimeValue"] = string.Empty;
                dataRow["FutureValue"] = sText;
                dtPanchang.Rows.Add(dataRow);

                // Moonrise text other than the localized NA is parsed into timeType, combined with
                // the birth date by Days and formatted back with TimeStr, so it appears in the
                // same form as sunrise. NA is passed through unchanged.
                if (sMoonRizeTime != GlobalFunction.GetDesc(Resources.Language.Language.Key_NA))
                {
                    timeType.StrToTmType(sMoonRizeTime.ToString());
                    sText = timeType.TimeStr(astronomy.Days(GlobalFunction.ActiveSet.DOB, timeType));
                }
                else
                {
                    sText = sMoonRizeTime;
                }

                iSerialNo++;

                dataRow = dtPanchang.NewRow();
                dataRow["S_No"] = iSerialNo;

                dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Moonrise);
                dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Moonrise);
                dataRow["TimeValue"] = string.Empty;
                dataRow["FutureValue"] = sText;
                dtPanchang.Rows.Add(dataRow);

                // Moonset follows the same rule, and this parse overwrites the moonrise values in
                // timeType.
                if (sMoonSetTime != GlobalFunction.GetDesc(Resources.Language.Language.Key_NA))
                {
                    timeType.StrToTmType(sMoonSetTime.ToString());
                    sText = timeType.TimeStr(astronomy.Days(GlobalFunction.ActiveSet.DOB, timeType));
                }
                else
                {
                    sText = sMoonSetTime;
                }

                iSerialNo++;

                dataRow = dtPanchang.NewRow();
                dataRow["S_No"] = iSerialNo;

                dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Moonset);
                dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Moonset);
                dataRow["TimeValue"] = string.Empty;
                dataRow["FutureValue"] = sText;
                dtPanchang.Rows.Add(dataRow);

                // The ayana, gola and ritu numbers from the 'Z' sun degree fill the next three
                // rows, each in TimeValue with FutureValue empty.
                sText = shAyana.ToString();

                iSerialNo++;

                dataRow = dtPanchang.NewRow();
                dataRow["S_No"] = iSerialNo;

                dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Nakshartra);
                dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Nakshartra);
                dataRow["TimeValue"] = shAyana.ToString();
                dataRow["FutureValue"] = string.Empty;
                dtPanchang.Rows.Add(dataRow);

                sText = shGola.ToString();

                iSerialNo++;

                dataRow = dtPanchang.NewRow();
                dataRow["S_No"] = iSerialNo;

                dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Karana);
                dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Karana);
                dataRow["TimeValue"] = shGola.ToString();
                dataRow["FutureValue"] = string.Empty;
                dtPanchang.Rows.Add(dataRow);

                sText = shRitu.ToString();
                iSerialNo++;

                dataRow = dtPanchang.NewRow();
                dataRow["S_No"] = iSerialNo;

                dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_GatikaYoga);
                dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_GatikaYoga);
                dataRow["TimeValue"] = shRitu.ToString();
                dataRow["FutureValue"] = string.Empty;
                dtPanchang.Rows.Add(dataRow);

                // Sun and moon are taken again at sunrise, this time without Modulo, for the sign,
                // karana and nakshatra searches.
                dSunDegree = astronomy.CalcDegreePanchang(1, dSunRise);
                dMoonDegree = astronomy.CalcDegreePanchang(2, dSunRise);

                // Moon sign 1..12 in 30-degree steps for a degree in 0..360. Example: 100 degrees
                // gives floor(3.33) + 1 = 4.
                int iMoonSign = (int)(Math.Floor(dMoonDegree / 30) + 1);

                // The search starts a tiny step before sunrise, so a crossing at sunrise itself
                // lies inside the searched span.
                double dTime = dSunRise - 0.00001;
                // The target is the end of the current sign, which is the start of the next one.
                // Example: sign 4, covering 90 to 120 degrees, targets 4 x 30 = 120; sign 12
                // targets Modulo 12 = 0, i.e. 0 degrees.
                double dTarget = Astronomy.Modulo(iMoonSign, 12);
                // dTransit is the day-based instant of the crossing, and dTime is its hour form,
                // which is formatted only if one of the sign cases below applies.
                dTransit = CalculateTransit(dTime, dTarget * 30, 2, 1);
                dTime = JulianToHours(ref dTransit);

                // MonDeg is a member, not a local, so the moon degree at the next sunrise stays
                // behind in the object after this call.
                MonDeg = astronomy.CalcDegreePanchang(2, dNextSunRise);
                int iNextMoonSign = (int)(Math.Floor(MonDeg / 30) + 1);

                // Sign 10 moving to 11 by the next sunrise writes one row with the crossing time.
                // The case below handles 12 moving to 1, and the two cannot both hold.
                if (iMoonSign == 10 && iNextMoonSign == 11)
                {
                    ConvertTime(ref dTime);

                    ConvertTime(dTime, out sText);

                    iSerialNo++;

                    dataRow = dtPanchang.NewRow();
                    dataRow["S_No"] = iSerialNo;

                    dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Purnima_Smapt);
                    dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Purnima);
                    dataRow["TimeValue"] = string.Empty;
                    dataRow["FutureValue"] = sText;
                    dtPanchang.Rows.Add(dataRow);
                }

                // Sign 12 at sunrise and sign 1 at the next sunrise: the same crossing time is
                // shown under a different Value label.
                if (iMoonSign == 12 && iNextMoonSign == 1)
                {
                    ConvertTime(ref dTime);

                    ConvertTime(dTime, out sText);

                    iSerialNo++;

                    dataRow = dtPanchang.NewRow();
                    dataRow["S_No"] = iSerialNo;

                    dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Purnima_Smapt);
                    dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Amavasya);
                    dataRow["TimeValue"] = string.Empty;
                    dataRow["FutureValue"] = sText;
                    dtPanchang.Rows.Add(dataRow);
                }

                // Writes a row with no time when both signs are 11 or 12, or when 11 is followed
                // by 1. Example: 11 then 12, 12 then 12, and 11 then 1 qualify; 12 then 1 and 10
                // then 11 do not.
                if ((iMoonSign >= 11 && iNextMoonSign >= 11) || (iMoonSign == 11 && iNextMoonSign == 1))
                {
                    iSerialNo++;

                    dataRow = dtPanchang.NewRow();
                    dataRow["S_No"] = iSerialNo;

                    dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Purnima_Smapt);
                    dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Parva);
                    dataRow["TimeValue"] = string.Empty;
                    dataRow["FutureValue"] = string.Empty;
                    dtPanchang.Rows.Add(dataRow);
                }

                // Elongation (moon minus sun) in 6-degree steps gives 0..59, and the search target
                // is the start of the next step. Example: an elongation of 40 degrees gives step 6
                // and target 7, i.e. 42 degrees.
                int iKarana = (short)Math.Floor(Astronomy.Modulo(dMoonDegree - dSunDegree, 360) / 6);
                dTarget = Astronomy.Modulo(iKarana + 1, 60);
                // The third argument is 3 wherever the target is an elongation and 2 wherever it
                // is a moon longitude. Each call gives an instant on the same scale as dSunRise
                // and dNextSunRise.
                dTransit = CalculateTransit(dSunRise, dTarget * 6, 3, 1);
                dTime = JulianToHours(ref dTransit);

                // Walks each 6-degree boundary crossed before the next sunrise, and each search
                // starts from the previous crossing.
                while (dTransit < dNextSunRise)
                {
                    // dTime is converted in place at every crossing, including crossings that
                    // write no row.
                    ConvertTime(ref dTime);

                    // Targets divisible by 7 and above 5 (7, 14, ..., 56) give a Yoga row, and
                    // targets one more than those (8, 15, ..., 57) give a Gada row. The test for
                    // more than 5 excludes targets 0 and 1.
                    if (dTarget % 7 == 0 && dTarget > 5)
                    {
                        ConvertTime(dTime, out sText);

                        iSerialNo++;

                        dataRow = dtPanchang.NewRow();
                        dataRow["S_No"] = iSerialNo;

                        dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_YogaGadat);
                        dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Yoga);
                        dataRow["TimeValue"] = string.Empty;
                        dataRow["FutureValue"] = sText;
                        dtPanchang.Rows.Add(dataRow);
                    }
                    else if (dTarget % 7 == 1 && dTarget > 5)
                    {
                        ConvertTime(dTime, out sText);

                        iSerialNo++;

                        dataRow = dtPanchang.NewRow();
                        dataRow["S_No"] = iSerialNo;

                        dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_YogaGadat);
                        dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Gada);
                        dataRow["TimeValue"] = string.Empty;
                        dataRow["FutureValue"] = sText;
                        dtPanchang.Rows.Add(dataRow);
                    }

                    // The target wraps after 59 back to 0, so the search after 354 degrees looks
                    // for 0 degrees.
                    dTarget = Astronomy.Modulo(dTarget + 1, 60);
                    dTransit = CalculateTransit(dTransit, dTarget * 6, 3, 1);
                    dTime = JulianToHours(ref dTransit);
                }

                // Nakshatra 0..26 from parts of 40/3 degrees, i.e. 3/40 per degree. Example: 100
                // degrees gives 7.5, floor 7, so the first target is 8 x 40 / 3 = 106.67 degrees.
                int iNakshatra = (short)Math.Floor(Astronomy.Modulo(dMoonDegree, 360) * 3 / 40);

                dTime = dSunRise;

                dTarget = Astronomy.Modulo(iNakshatra + 1, 27);
                // Mode 2 searches for the moon reaching the start of the next nakshatra, starting
                // at sunrise.
                dTransit = CalculateTransit(dTime, dTarget * 40 / 3, 2, 1);
                dTime = JulianToHours(ref dTransit);

                // For each nakshatra boundary before the next sunrise, targets 8, 17 and 26 write
                // a Mrityu row with a time. Targets 1, 10 and 19 write a Bhadra row with a time,
                // and 0, 9 and 18 write a row with no time. Other targets write nothing.
                while (dTransit < dNextSunRise)
                {
                    ConvertTime(ref dTime);

                    if (dTarget == 26 || dTarget == 8 || dTarget == 17)
                    {
                        ConvertTime(dTime, out sText);

                        iSerialNo++;

                        dataRow = dtPanchang.NewRow();
                        dataRow["S_No"] = iSerialNo;

                        dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_YogaMrityu);
                        dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Mrityu);
                        dataRow["TimeValue"] = string.Empty;
                        dataRow["FutureValue"] = sText;
                        dtPanchang.Rows.Add(dataRow);
                    }

                    if (dTarget == 1 || dTarget == 10 || dTarget == 19)
                    {
                        ConvertTime(dTime, out sText);

                        iSerialNo++;

                        dataRow = dtPanchang.NewRow();
                        dataRow["S_No"] = iSerialNo;

                        dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_YogaMrityu);
                        dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Bhadra);
                        dataRow["TimeValue"] = string.Empty;
                        dataRow["FutureValue"] = sText;
                        dtPanchang.Rows.Add(dataRow);
                    }

                    if (dTarget == 0 || dTarget == 9 || dTarget == 18)
                    {
                        iSerialNo++;

                        dataRow = dtPanchang.NewRow();
                        dataRow["S_No"] = iSerialNo;

                        dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_YogaMrityu);
                        dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_NonSpecial);
                        dataRow["TimeValue"] = string.Empty;
                        dataRow["FutureValue"] = string.Empty;
                        dtPanchang.Rows.Add(dataRow);
                    }

                    // The next search starts from the crossing just found, so boundaries are found
                    // in order.
                    dTime = dTransit;
                    // Wraps after 26 back to 0, i.e. 360 degrees becomes 0.
                    dTarget = Astronomy.Modulo(dTarget + 1, 27);
                    dTransit = CalculateTransit(dTime, dTarget * 40 / 3, 2, 1);
                    dTime = JulianToHours(ref dTransit);
                }

                // The Rahu, Yama and Gulik start and end values are already clock values, so they
                // are only formatted here.
                ConvertTime(dRahuStart, out sText);

                iSerialNo++;

                dataRow = dtPanchang.NewRow();
                dataRow["S_No"] = iSerialNo;

                dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_RahuKaal);
                dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_RahuStart);
                dataRow["TimeValue"] = string.Empty;
                dataRow["FutureValue"] = sText;
                dtPanchang.Rows.Add(dataRow);

                ConvertTime(dRahuEnd, out sText);

                iSerialNo++;

                dataRow = dtPanchang.NewRow();
                dataRow["S_No"] = iSerialNo;

                dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_RahuKaal);
                dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_RahuEnd);
                dataRow["TimeValue"] = string.Empty;
                dataRow["FutureValue"] = sText;
                dtPanchang.Rows.Add(dataRow);

                ConvertTime(dYamaStart, out sText);

                iSerialNo++;

                dataRow = dtPanchang.NewRow();
                dataRow["S_No"] = iSerialNo;

                dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Yamaganda);
                dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_YamagandaStart);
                dataRow["TimeValue"] = string.Empty;
                dataRow["FutureValue"] = sText;
                dtPanchang.Rows.Add(dataRow);

                ConvertTime(dYamaEnd, out sText);

                iSerialNo++;

                dataRow = dtPanchang.NewRow();
                dataRow["S_No"] = iSerialNo;

                dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Yamaganda);
                dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_YamagandaEnd);
                dataRow["TimeValue"] = string.Empty;
                dataRow["FutureValue"] = sText;
                dtPanchang.Rows.Add(dataRow);

                ConvertTime(dGulikStart, out sText);

                iSerialNo++;

                dataRow = dtPanchang.NewRow();
                dataRow["S_No"] = iSerialNo;

                dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Gulik);
                dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_GulikStart);
                dataRow["TimeValue"] = string.Empty;
                dataRow["FutureValue"] = sText;
                dtPanchang.Rows.Add(dataRow);

                ConvertTime(dGulikEnd, out sText);

                iSerialNo++;

                dataRow = dtPanchang.NewRow();
                dataRow["S_No"] = iSerialNo;

                dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Gulik);
                dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_GulikEnd);
                dataRow["TimeValue"] = string.Empty;
                dataRow["FutureValue"] = sText;
                dtPanchang.Rows.Add(dataRow);

                // Sunrise in hours. Each window below is converted from a day-based instant x into
                // hours as (x - dSunRise) x 24 + dSunRiseHours. Example: x = dSunRise + 0.25 with
                // sunrise at 6.0 gives 12.0, and the next sunrise comes out near 30, past 24.
                double dSunRiseHours = JulianToHours(ref dSunRise);
                dSunDegree = astronomy.CalcDegreePanchang(1, dSunRise);
                dMoonDegree = astronomy.CalcDegreePanchang(2, dSunRise);
                // 0-based weekday, 0..6, for the yoga tables. It equals the earlier 1-based value
                // minus one; for example, the same Modulo result of 3.3 gives 3 here and gave 4
                // before.
                shWeekDay = (short)Astronomy.Modulo(dSunRise + GlobalFunction.ActiveSet.dZone / 360.0 - 1.0, 7.0);
                // Positions at the next sunrise give the nakshatra and tithi that hold when the
                // day ends.
                double dNextSunDegree = astronomy.CalcDegreePanchang(1, dNextSunRise);
                double dNextMoonDegree = astronomy.CalcDegreePanchang(2, dNextSunRise);
                // iNak and iNextNak are the nakshatras, 0..26, at this sunrise and the next. A
                // difference of 2 (mod 27) means one whole nakshatra starts and ends between the
                // two sunrises.
                int iNak = (short)Math.Floor(Astronomy.Modulo(dMoonDegree, 360) * 3 / 40);
                int iNextNak = (int)Math.Floor(Astronomy.Modulo(dNextMoonDegree, 360) * 3 / 40);
                // Tithi splits the elongation into 12-degree parts. shPaksha is 0 for parts 0..14
                // and 1 for parts 15..29, and shTithi keeps the part within the paksha. Example:
                // 200 degrees gives 16, so paksha 1 and tithi 1, and that tithi ends at (1 + 1 +
                // 15) x 12 = 204 degrees.
                short shTithi = (short)Math.Floor(Astronomy.Modulo(dMoonDegree - dSunDegree, 360) / 12);
                short shPaksha = (short)(shTithi / 15);
                shTithi %= 15;
                // The same split at the next sunrise. Middle-tithi tests below compare shTithi and
                // shNextTithi only within the paksha.
                short shNextTithi = (short)Math.Floor(Astronomy.Modulo(dNextMoonDegree - dNextSunDegree, 360) / 12);
                short shNextPaksha = (short)(shNextTithi / 15);
                shNextTithi %= 15;
                // Working values for the windows. dStart and dEnd are reset to 0 between windows,
                // and each side is written only if it ends up above 0.
                short shEndTithi = 0;
                short shStartTithi = 0;
                short shStartPaksha = 0;
                short shEndPaksha = 0;
                double dSunDeg2 = 0;
                double dMoonDeg2 = 0;
                double dEnd = 0;
                double dStart = 0;
                double dTemp = 0;

                // Sarvartha, first case: if the nakshatra at sunrise is listed for the weekday,
                // the window runs from sunrise to the end of that nakshatra, capped at the next
                // sunrise.
                if ((shWeekDay == 0 && (iNak == 12 || iNak == 18 || iNak == 11 || iNak == 20 || iNak == 25 || iNak == 7 || iNak == 0)) ||
                    (shWeekDay == 1 && (iNak == 21 || iNak == 3 || iNak == 4 || iNak == 7 || iNak == 16)) ||
                    (shWeekDay == 2 && (iNak == 0 || iNak == 25 || iNak == 2 || iNak == 8)) ||
                    (shWeekDay == 3 && (iNak == 3 || iNak == 16 || iNak == 12 || iNak == 2 || iNak == 4)) ||
                    (shWeekDay == 4 && (iNak == 26 || iNak == 16 || iNak == 0 || iNak == 6 || iNak == 7)) ||
                    (shWeekDay == 5 && (iNak == 26 || iNak == 16 || iNak == 0 || iNak == 6 || iNak == 21)) ||
                    (shWeekDay == 6 && (iNak == 21 || iNak == 3 || iNak == 14)))
                {
                    dStart = dSunRise;
                    // For these weekday and nakshatra pairs the end target is two nakshatras
                    // ahead, so the window also covers the following nakshatra. Example: weekday 0
                    // with iNak 11 targets 13 x 40 / 3 = 173.33 degrees.
                    if ((shWeekDay == 0 && iNak == 11) || (shWeekDay == 1 && iNak == 3) ||
                        (shWeekDay == 3 && (iNak == 2 || iNak == 3)) ||
                        (shWeekDay == 4 && (iNak == 6 || iNak == 26)) ||
                        (shWeekDay == 5 && iNak == 26))
                        dTemp = CalculateTransit(dSunRise, (iNak + 2) * 40f / 3f, 2, 1);
                    else
                        dTemp = CalculateTransit(dSunRise, (iNak + 1) * 40f / 3f, 2, 1);

                    // The cap keeps a window from running past the next sunrise.
                    if (dTemp > dNextSunRise)
                        dEnd = dNextSunRise;
                    else
                        dEnd = dTemp;
                }
                else if ((shWeekDay == 0 && (iNextNak == 12 || iNextNak == 18 || iNextNak == 11 || iNextNak == 20 || iNextNak == 25 || iNextNak == 7 || iNextNak == 0)) ||
                         (shWeekDay == 1 && (iNextNak == 21 || iNextNak == 3 || iNextNak == 4 || iNextNak == 7 || iNextNak == 16)) ||
                         (shWeekDay == 2 && (iNextNak == 0 || iNextNak == 25 || iNextNak == 2 || iNextNak == 8)) ||
                         (shWeekDay == 3 && (iNextNak == 3 || iNextNak == 16 || iNextNak == 12 || iNextNak == 2 || iNextNak == 4)) ||
                         (shWeekDay == 4 && (iNextNak == 26 || iNextNak == 16 || iNextNak == 0 || iNextNak == 6 || iNextNak == 7)) ||
                         (shWeekDay == 5 && (iNextNak == 26 || iNextNak == 16 || iNextNak == 0 || iNextNak == 6 || iNextNak == 21)) ||
                         (shWeekDay == 6 && (iNextNak == 21 || iNextNak == 3 || iNextNak == 14)))
                {
                    // Second case: the nakshatra at the next sunrise is listed, so the window
                    // starts where that nakshatra begins, at iNextNak x 40 / 3 degrees, and runs
                    // to the next sunrise.
                    dEnd = dNextSunRise;
                    dTemp = CalculateTransit(dSunRise, iNextNak * 40f / 3f, 2, 1);
                    dStart = dTemp;
                }
                else if ((iNextNak - iNak + 27) % 27 == 2 &&
                         ((shWeekDay == 0 && (iNextNak == 13 || iNextNak == 19 || iNextNak == 12 || iNextNak == 21 || iNextNak == 26 || iNextNak == 8 || iNextNak == 1)) ||
                          (shWeekDay == 1 && (iNextNak == 22 || iNextNak == 4 || iNextNak == 5 || iNextNak == 8 || iNextNak == 17)) ||
                          (shWeekDay == 2 && (iNextNak == 1 || iNextNak == 26 || iNextNak == 3 || iNextNak == 9)) ||
                          (shWeekDay == 3 && (iNextNak == 4 || iNextNak == 17 || iNextNak == 13 || iNextNak == 3 || iNextNak == 5)) ||
                          (shWeekDay == 4 && (iNextNak == 0 || iNextNak == 17 || iNextNak == 1 || iNextNak == 7 || iNextNak == 8)) ||
                          (shWeekDay == 5 && (iNextNak == 0 || iNextNak == 17 || iNextNak == 1 || iNextNak == 7 || iNextNak == 22)) ||
                          (shWeekDay == 6 && (iNextNak == 22 || iNextNak == 4 || iNextNak == 15))))
                {
                    // Third case: one whole nakshatra lies between the sunrises. Each entry in
                    // this list is the matching first-list entry plus one (mod 27), so the test
                    // asks whether the middle nakshatra is listed. The window is that nakshatra,
                    // from the end of iNak to the start of iNextNak.
                    dTemp = CalculateTransit(dSunRise, (iNak + 1) * 40f / 3f, 2, 1);
                    dStart = dTemp;
                    dTemp = CalculateTransit(dSunRise, iNextNak % 27 * 40f / 3f, 2, 1);
                    dEnd = dTemp;
                }
                else
                {
                    // No listed nakshatra touches the day, so no Sarvartha rows are written.
                    dEnd = 0;
                    dStart = 0;
                }

                if (dStart > 0)
                {
                    // Example: a window starting at sunrise gives 0 x 24 + dSunRiseHours, which is
                    // the sunrise time itself.
                    dStart = (dStart - dSunRise) * 24 + dSunRiseHours;
                    ConvertTime(dStart, out sText);

                    iSerialNo++;

                    dataRow = dtPanchang.NewRow();
                    dataRow["S_No"] = iSerialNo;

                    dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Sarvartha);
                    dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Start);
                    dataRow["TimeValue"] = string.Empty;
                    dataRow["FutureValue"] = sText;
                    dtPanchang.Rows.Add(dataRow);
                }

                if (dEnd > 0)
                {
                    // An end capped at the next sunrise shows about 24 hours after the sunrise
                    // time.
                    dEnd = (dEnd - dSunRise) * 24 + dSunRiseHours;
                    ConvertTime(dEnd, out sText);

                    iSerialNo++;

                    dataRow = dtPanchang.NewRow();
                    dataRow["S_No"] = iSerialNo;

                    dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Sarvartha);
                    dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_End);
                    dataRow["TimeValue"] = string.Empty;
                    dataRow["FutureValue"] = sText;
                    dtPanchang.Rows.Add(dataRow);
                }

                // Reset so that the next window starts empty. The second case below relies on
                // dStart being 0 so that its comparison takes the crossing time.
                dTemp = 0;
                dEnd = 0;
                dStart = 0;

                // Yama Ghanta has the same three cases as above but is keyed on the tithi within
                // the paksha. In the first case the tithi at sunrise is listed, so the window runs
                // from sunrise to that tithi's end, capped at the next sunrise.
                if ((shWeekDay == 0 && (shTithi == 2 || shTithi == 7 || shTithi == 12)) ||
                    (shWeekDay == 1 && (shTithi == 0 || shTithi == 5 || shTithi == 10)) ||
                    (shWeekDay == 2 && (shTithi == 2 || shTithi == 7 || shTithi == 12)) ||
                    (shWeekDay == 3 && (shTithi == 1 || shTithi == 6 || shTithi == 11)) ||
                    (shWeekDay == 4 && (shTithi == 4 || shTithi == 9 || shTithi == 14)) ||
                    (shWeekDay == 5 && (shTithi == 0 || shTithi == 5 || shTithi == 10)) ||
                    (shWeekDay == 6 && (shTithi == 3 || shTithi == 8 || shTithi == 13)))
                {
                    dStart = dSunRise;
                    // The end target uses the full 0..29 index. Example: paksha 0 and tithi 7
                    // target (7 + 1) x 12 = 96 degrees of elongation.
                    dTemp = CalculateTransit(dStart, (shTithi + 1 + shPaksha * 15) * 12, 3, 1);
                    if (dTemp > dNextSunRise)
                        dEnd = dNextSunRise;
                    else
                        dEnd = dTemp;
                }
                else if ((shWeekDay == 0 && (shNextTithi == 2 || shNextTithi == 7 || shNextTithi == 12)) ||
                         (shWeekDay == 1 && (shNextTithi == 0 || shNextTithi == 5 || shNextTithi == 10)) ||
                         (shWeekDay == 2 && (shNextTithi == 2 || shNextTithi == 7 || shNextTithi == 12)) ||
                         (shWeekDay == 3 && (shNextTithi == 1 || shNextTithi == 6 || shNextTithi == 11)) ||
                         (shWeekDay == 4 && (shNextTithi == 4 || shNextTithi == 9 || shNextTithi == 14)) ||
                         (shWeekDay == 5 && (shNextTithi == 0 || shNextTithi == 5 || shNextTithi == 10)) ||
                         (shWeekDay == 6 && (shNextTithi == 3 || shNextTithi == 8 || shNextTithi == 13)))
                {
                    // The tithi at the next sunrise is listed, so the window starts where it
                    // begins, at (shNextTithi + shNextPaksha x 15) x 12 degrees, and ends at the
                    // next sunrise.
                    dTemp = CalculateTransit(dSunRise, (shNextTithi + shNextPaksha * 15) * 12, 3, 1);
                    // dStart is 0 from the reset, so any positive crossing time is taken.
                    if (dStart < dTemp) dStart = dTemp;
                    dEnd = dNextSunRise;
                }
                else if ((shNextTithi - shTithi + 15) % 15 == 2)
                {
                    // Two tithis apart (mod 15). The inner list is the outer list minus one (mod
                    // 15), so today's tithi qualifies exactly when the middle tithi is listed. If
                    // the inner test fails, both values stay 0 from the reset.
                    if ((shWeekDay == 0 && (shTithi == 1 || shTithi == 6 || shTithi == 11)) ||
                        (shWeekDay == 1 && (shTithi == 14 || shTithi == 4 || shTithi == 9)) ||
                        (shWeekDay == 2 && (shTithi == 1 || shTithi == 6 || shTithi == 11)) ||
                        (shWeekDay == 3 && (shTithi == 0 || shTithi == 5 || shTithi == 10)) ||
                        (shWeekDay == 4 && (shTithi == 3 || shTithi == 8 || shTithi == 13)) ||
                        (shWeekDay == 5 && (shTithi == 14 || shTithi == 4 || shTithi == 9)) ||
                        (shWeekDay == 6 && (shTithi == 2 || shTithi == 7 || shTithi == 12)))
                    {
                        // The window is the middle tithi: it starts at the end of today's tithi
                        // and ends where the next day's tithi begins, searched from that start.
                        dStart = CalculateTransit(dSunRise, (shTithi + 1 + shPaksha * 15) * 12, 3, 1);
                        dEnd = CalculateTransit(dStart, (shNextTithi + shNextPaksha * 15) * 12, 3, 1);
                    }
                }
                else
                {
                    dEnd = 0;
                    dStart = 0;
                }

                if (dStart > 0)
                {
                    // Converted to hours against sunrise in the same way as the Sarvartha window.
                    dStart = (dStart - dSunRise) * 24 + dSunRiseHours;
                    ConvertTime(dStart, out sText);

                    iSerialNo++;

                    dataRow = dtPanchang.NewRow();
                    dataRow["S_No"] = iSerialNo;

                    dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_YamaGhanta);
                    dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Start);
                    dataRow["TimeValue"] = string.Empty;
                    dataRow["FutureValue"] = sText;
                    dtPanchang.Rows.Add(dataRow);
                }

                if (dEnd > 0)
                {
                    dEnd = (dEnd - dSunRise) * 24 + dSunRiseHours;
                    ConvertTime(dEnd, out sText);

                    iSerialNo++;

                    dataRow = dtPanchang.NewRow();
                    dataRow["S_No"] = iSerialNo;

                    dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_YamaGhanta);
                    dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_End);
                    dataRow["TimeValue"] = string.Empty;
                    dataRow["FutureValue"] = sText;
                    dtPanchang.Rows.Add(dataRow);
                }

                dTemp = 0;
                dEnd = 0;
                dStart = 0;

                // Ardhaprahar has the same tithi shape as Yama Ghanta with its own lists. Example:
                // on weekday 0 or 1, tithi 4, 9 or 14 at sunrise opens the window at sunrise.
                if ((shWeekDay == 0 && (shTithi == 4 || shTithi == 9 || shTithi == 14)) ||
                    (shWeekDay == 1 && (shTithi == 4 || shTithi == 9 || shTithi == 14)) ||
                    (shWeekDay == 2 && (shTithi == 1 || shTithi == 6 || shTithi == 11)) ||
                    (shWeekDay == 3 && (shTithi == 0 || shTithi == 5 || shTithi == 10)) ||
                    (shWeekDay == 4 && (shTithi == 2 || shTithi == 7 || shTithi == 12)) ||
                    (shWeekDay == 5 && (shTithi == 3 || shTithi == 8 || shTithi == 13)) ||
                    (shWeekDay == 6 && (shTithi == 0 || shTithi == 5 || shTithi == 10)))
                {
                    dStart = dSunRise;
                    dTemp = CalculateTransit(dStart, (shTithi + 1 + shPaksha * 15) * 12, 3, 1);
                    if (dTemp > dNextSunRise)
                        dEnd = dNextSunRise;
                    else
                        dEnd = dTemp;
                }
                else if ((shWeekDay == 0 && (shNextTithi == 4 || shNextTithi == 9 || shNextTithi == 14)) ||
                         (shWeekDay == 1 && (shNextTithi == 4 || shNextTithi == 9 || shNextTithi == 14)) ||
                         (shWeekDay == 2 && (shNextTithi == 1 || shNextTithi == 6 || shNextTithi == 11)) ||
                         (shWeekDay == 3 && (shNextTithi == 0 || shNextTithi == 5 || shNextTithi == 10)) ||
                         (shWeekDay == 4 && (shNextTithi == 2 || shNextTithi == 7 || shNextTithi == 12)) ||
                         (shWeekDay == 5 && (shNextTithi == 3 || shNextTithi == 8 || shNextTithi == 13)) ||
                         (shWeekDay == 6 && (shNextTithi == 0 || shNextTithi == 5 || shNextTithi == 10)))
                {
                    // The next-sunrise tithi is listed, so the window opens when that tithi begins
                    // and closes at the next sunrise.
                    dTemp = CalculateTransit(dSunRise, (shNextTithi + shNextPaksha * 15) * 12, 3, 1);
                    if (dStart < dTemp) dStart = dTemp;
                    dEnd = dNextSunRise;
                }
                else if ((shNextTithi - shTithi + 15) % 15 == 2)
                {
                    // The inner list is again one less than the outer list (mod 15). For example,
                    // weekday 3 checks 14, 4 and 9 against the outer 0, 5 and 10.
                    if ((shWeekDay == 0 && (shTithi == 3 || shTithi == 8 || shTithi == 13)) ||
                        (shWeekDay == 1 && (shTithi == 3 || shTithi == 8 || shTithi == 13)) ||
                        (shWeekDay == 2 && (shTithi == 0 || shTithi == 5 || shTithi == 10)) ||
                        (shWeekDay == 3 && (shTithi == 14 || shTithi == 4 || shTithi == 9)) ||
                        (shWeekDay == 4 && (shTithi == 1 || shTithi == 6 || shTithi == 11)) ||
                        (shWeekDay == 5 && (shTithi == 2 || shTithi == 7 || shTithi == 12)) ||
                        (shWeekDay == 6 && (shTithi == 14 || shTithi == 4 || shTithi == 9)))
                    {
                        // Middle-tithi window: from the end of today's tithi to the start of the
                        // next day's tithi.
                        dStart = CalculateTransit(dSunRise, (shTithi + 1 + shPaksha * 15) * 12, 3, 1);
                        dEnd = CalculateTransit(dStart, (shNextTithi + shNextPaksha * 15) * 12, 3, 1);
                    }
                }
                else
                {
                    dEnd = 0;
                    dStart = 0;
                }

                if (dStart > 0)
                {
                    dStart = (dStart - dSunRise) * 24 + dSunRiseHours;
                    ConvertTime(dStart, out sText);

                    iSerialNo++;

                    dataRow = dtPanchang.NewRow();
                    dataRow["S_No"] = iSerialNo;

                    dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Ardhaprahar);
                    dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Start);
                    dataRow["TimeValue"] = string.Empty;
                    dataRow["FutureValue"] = sText;
                    dtPanchang.Rows.Add(dataRow);
                }

                if (dEnd > 0)
                {
                    dEnd = (dEnd - dSunRise) * 24 + dSunRiseHours;
                    ConvertTime(dEnd, out sText);

                    iSerialNo++;

                    dataRow = dtPanchang.NewRow();
                    dataRow["S_No"] = iSerialNo;

                    dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Ardhaprahar);
                    dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_End);
                    dataRow["TimeValue"] = string.Empty;
                    dataRow["FutureValue"] = sText;
                    dtPanchang.Rows.Add(dataRow);
                }

                dTemp = 0;
                dEnd = 0;
                dStart = 0;

                // Tripushkar applies only on weekdays 0, 2 and 6; on other days dStart stays 0
                // from the reset and nothing is written. A nakshatra window is found first, for
                // nakshatras 2, 6, 11, 15, 20 and 24, and is then narrowed by tithi.
                if (shWeekDay == 0 || shWeekDay == 2 || shWeekDay == 6)
                {
                    if (iNak == 2 || iNak == 6 || iNak == 11 || iNak == 15 || iNak == 20 || iNak == 24)
                    {
                        // The nakshatra at sunrise is listed, so the window runs from sunrise to
                        // that nakshatra's end, capped at the next sunrise.
                        dStart = dSunRise;
                        dTemp = CalculateTransit(dSunRise, (iNak + 1) * 40f / 3f, 2, 1);
                        if (dTemp > dNextSunRise)
                            dEnd = dNextSunRise;
                        else
                            dEnd = dTemp;
                    }
                    else if (iNextNak == 2 || iNextNak == 6 || iNextNak == 11 || iNextNak == 15 || iNextNak == 20 || iNextNak == 24)
                    {
                        // The nakshatra at the next sunrise is listed, so the window runs from its
                        // start to the next sunrise.
                        dEnd = dNextSunRise;
                        dTemp = CalculateTransit(dSunRise, iNextNak * 40f / 3f, 2, 1);
                        dStart = dTemp;
                    }
                    else if ((iNextNak - iNak + 27) % 27 == 2 &&
                             (iNextNak == 3 || iNextNak == 7 || iNextNak == 12 || iNextNak == 16 || iNextNak == 21 || iNextNak == 25))
                    {
                        // Middle nakshatra listed: the next values checked, 3, 7, 12, 16, 21 and
                        // 25, are the listed ones plus one.
                        dTemp = CalculateTransit(dSunRise, (iNak + 1) * 40f / 3f, 2, 1);
                        dStart = dTemp;
                        dTemp = CalculateTransit(dSunRise, iNextNak % 27 * 40f / 3f, 2, 1);
                        dEnd = dTemp;
                    }
                    else
                    {
                        dEnd = 0;
                        dStart = 0;
                    }

                    // Narrowing by tithi 1, 6 or 11 within the paksha. If the tithi at the
                    // window's start is one of them, the window ends no later than that tithi's
                    // end.
                    if (dStart != 0)
                    {
                        dSunDeg2 = astronomy.CalcDegreePanchang(1, dStart);
                        dMoonDeg2 = astronomy.CalcDegreePanchang(2, dStart);
                        shStartTithi = (short)Math.Floor(Astronomy.Modulo(dMoonDeg2 - dSunDeg2, 360) / 12);
                        shStartPaksha = (short)(shStartTithi / 15);
                        shStartTithi %= 15;

                        if (shStartTithi == 1 || shStartTithi == 6 || shStartTithi == 11)
                        {
                            // Example: start tithi 6 in paksha 0 ends at (6 + 1) x 12 = 84
                            // degrees, and dEnd moves earlier only if the nakshatra window ran
                            // past that.
                            dTemp = CalculateTransit(dStart, (shStartTithi + 1 + shStartPaksha * 15) * 12, 3, 1);
                            if (dEnd > dTemp)
                                dEnd = dTemp;
                        }
                        else
                        {
                            // Otherwise the tithi at the window's end decides. If it is 1, 6 or
                            // 11, the start moves up to that tithi's beginning. If it is two past
                            // the start tithi and the start tithi is 0, 5 or 10, the window
                            // becomes the middle tithi. Any other case clears the window.
                            dSunDeg2 = astronomy.CalcDegreePanchang(1, dEnd);
                            dMoonDeg2 = astronomy.CalcDegreePanchang(2, dEnd);
                            shEndTithi = (short)Math.Floor(Astronomy.Modulo(dMoonDeg2 - dSunDeg2, 360) / 12);
                            shEndPaksha = (short)(shEndTithi / 15);
                            shEndTithi %= 15;

                            if (shEndTithi == 1 || shEndTithi == 6 || shEndTithi == 11)
                            {
                                // Example: end tithi 6 in paksha 1 gives (6 + 15) x 12 = 252
                                // degrees. The start moves there only if it is later than the
                                // current start.
                                dTemp = CalculateTransit(dStart, (shEndTithi + shEndPaksha * 15) * 12, 3, 1);
                                if (dStart < dTemp)
                                    dStart = dTemp;
                            }
                            else if (shEndTithi - shStartTithi == 2)
                            {
                                if (shStartTithi == 0 || shStartTithi == 5 || shStartTithi == 10)
                                {
                                    // The middle tithi runs from the end of the start tithi to the
                                    // beginning of the end tithi, and both searches stay within
                                    // the nakshatra window's span.
                                    dStart = CalculateTransit(dStart, (shStartTithi + 1 + shStartPaksha * 15) * 12, 3, 1);
                                    dEnd = CalculateTransit(dStart, (shEndTithi + shEndPaksha * 15) * 12, 3, 1);
                                }
                                else
                                {
                                    dEnd = 0;
                                    dStart = 0;
                                }
                            }
                            else
                            {
                                dEnd = 0;
                                dStart = 0;
                            }
                        }
                    }
                }

                // Written only if a window survived both the nakshatra and the tithi tests.
                if (dStart > 0)
                {
                    dStart = (dStart - dSunRise) * 24 + dSunRiseHours;
                    ConvertTime(dStart, out sText);

                    iSerialNo++;

                    dataRow = dtPanchang.NewRow();
                    dataRow["S_No"] = iSerialNo;

                    dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Tripushkar);
                    dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Start);
                    dataRow["TimeValue"] = string.Empty;
                    dataRow["FutureValue"] = sText;
                    dtPanchang.Rows.Add(dataRow);
                }

                if (dEnd > 0)
                {
                    dEnd = (dEnd - dSunRise) * 24 + dSunRiseHours;
                    ConvertTime(dEnd, out sText);

                    iSerialNo++;

                    dataRow = dtPanchang.NewRow();
                    dataRow["S_No"] = iSerialNo;

                    dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Tripushkar);
                    dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_End);
                    dataRow["TimeValue"] = string.Empty;
                    dataRow["FutureValue"] = sText;
                    dtPanchang.Rows.Add(dataRow);
                }

                dEnd = 0;
                dStart = 0;
                dTemp = 0;

                // Dwipushkar uses the same weekdays and the same tithi narrowing as Tripushkar,
                // with nakshatras 4, 13 and 22 in the first two cases.
                if (shWeekDay == 0 || shWeekDay == 2 || shWeekDay == 6)
                {
                    if (iNak == 4 || iNak == 13 || iNak == 22)
                    {
                        dStart = dSunRise;
                        dTemp = CalculateTransit(dSunRise, (iNak + 1) * 40f / 3f, 2, 1);
                        if (dTemp > dNextSunRise)
                            dEnd = dNextSunRise;
                        else
                            dEnd = dTemp;
                    }
                    else if (iNextNak == 4 || iNextNak == 13 || iNextNak == 22)
                    {
                        dEnd = dNextSunRise;
                        dTemp = CalculateTransit(dSunRise, iNextNak * 40f / 3f, 2, 1);
                        dStart = dTemp;
                    }
                    else if ((iNextNak - iNak + 27) % 27 == 2 &&
                             (iNextNak == 5 || iNextNak == 14 || iNextNak == 23))
                    {
                        dTemp = CalculateTransit(dSunRise, (iNak + 1) * 40f / 3f, 2, 1);
                        dStart = dTemp;
                        dTemp = CalculateTransit(dSunRise, iNextNak % 27 * 40f / 3f, 2, 1);
                        dEnd = dTemp;
                    }
                    else
                    {
                        dEnd = 0;
                        dStart = 0;
                    }

                    // Same narrowing as for Tripushkar: tithi 1, 6 or 11 at the start caps the
                    // end, and otherwise the tithi at the end moves the start, picks a middle
                    // tithi or clears the window.
                    if (dStart != 0)
                    {
                        dSunDeg2 = astronomy.CalcDegreePanchang(1, dStart);
                        dMoonDeg2 = astronomy.CalcDegreePanchang(2, dStart);
                        shStartTithi = (short)Math.Floor(Astronomy.Modulo(dMoonDeg2 - dSunDeg2, 360) / 12);
                        shStartPaksha = (short)(shStartTithi / 15);
                        shStartTithi %= 15;

                        if (shStartTithi == 1 || shStartTithi == 6 || shStartTithi == 11)
                        {
                            dTemp = CalculateTransit(dStart, (shStartTithi + 1 + shStartPaksha * 15) * 12, 3, 1);
                            if (dEnd > dTemp)
                                dEnd = dTemp;
                        }
                        else
                        {
                            dSunDeg2 = astronomy.CalcDegreePanchang(1, dEnd);
                            dMoonDeg2 = astronomy.CalcDegreePanchang(2, dEnd);
                            shEndTithi = (short)Math.Floor(Astronomy.Modulo(dMoonDeg2 - dSunDeg2, 360) / 12);
                            shEndPaksha = (short)(shEndTithi / 15);
                            shEndTithi %= 15;

                            if (shEndTithi == 1 || shEndTithi == 6 || shEndTithi == 11)
                            {
                                dTemp = CalculateTransit(dStart, (shEndTithi + shEndPaksha * 15) * 12, 3, 1);
                                if (dStart < dTemp)
                                    dStart = dTemp;
                            }
                            else if (shEndTithi - shStartTithi == 2)
                            {
                                if (shStartTithi == 0 || shStartTithi == 5 || shStartTithi == 10)
                                {
                                    dStart = CalculateTransit(dStart, (shStartTithi + 1 + shStartPaksha * 15) * 12, 3, 1);
                                    dEnd = CalculateTransit(dStart, (shEndTithi + shEndPaksha * 15) * 12, 3, 1);
                                }
                                else
                                {
                                    dEnd = 0;
                                    dStart = 0;
                                }
                            }
                            else
                            {
                                dEnd = 0;
                                dStart = 0;
                            }
                        }
                    }
                }

                // Written only if a window survived both tests; on weekdays other than 0, 2 and 6
                // dStart is still 0 here.
                if (dStart > 0)
                {
                    dStart = (dStart - dSunRise) * 24 + dSunRiseHours;
                    ConvertTime(dStart, out sText);

                    iSerialNo++;

                    dataRow = dtPanchang.NewRow();
                    dataRow["S_No"] = iSerialNo;

                    dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Dwipushkar);
                    dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Start);
                    dataRow["TimeValue"] = string.Empty;
                    dataRow["FutureValue"] = sText;
                    dtPanchang.Rows.Add(dataRow);
                }

                if (dEnd > 0)
                {
                    dEnd = (dEnd - dSunRise) * 24 + dSunRiseHours;
                    ConvertTime(dEnd, out sText);

                    iSerialNo++;

                    dataRow = dtPanchang.NewRow();
                    dataRow["S_No"] = iSerialNo;

                    dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Dwipushkar);
                    dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_End);
                    dataRow["TimeValue"] = string.Empty;
                    dataRow["FutureValue"] = sText;
                    dtPanchang.Rows.Add(dataRow);
                }

                dEnd = 0;
                dStart = 0;
                dTemp = 0;

                // Amrit Siddhi has one nakshatra per weekday: 0 with 12, 1 with 4, 2 with 0, 3
                // with 16, 4 with 7, 5 with 26 and 6 with 3. The window opens at sunrise when the
                // pair holds then, and is capped at the next sunrise.
                if ((shWeekDay == 0 && iNak == 12) || (shWeekDay == 1 && iNak == 4) || (shWeekDay == 2 && iNak == 0) ||
                    (shWeekDay == 3 && iNak == 16) || (shWeekDay == 4 && iNak == 7) || (shWeekDay == 5 && iNak == 26) ||
                    (shWeekDay == 6 && iNak == 3))
                {
                    dStart = dSunRise;
                    dTemp = CalculateTransit(dSunRise, (iNak + 1) * 40f / 3f, 2, 1);
                    if (dTemp > dNextSunRise)
                        dEnd = dNextSunRise;
                    else
                        dEnd = dTemp;
                }
                else if ((shWeekDay == 0 && iNextNak == 12) || (shWeekDay == 1 && iNextNak == 4) || (shWeekDay == 2 && iNextNak == 0) ||
                         (shWeekDay == 3 && iNextNak == 16) || (shWeekDay == 4 && iNextNak == 7) || (shWeekDay == 5 && iNextNak == 26) ||
                         (shWeekDay == 6 && iNextNak == 3))
                {
                    // The pair holds at the next sunrise, so the window runs from that nakshatra's
                    // start to the next sunrise.
                    dEnd = dNextSunRise;
                    dTemp = CalculateTransit(dSunRise, iNextNak * 40f / 3f, 2, 1);
                    dStart = dTemp;
                }
                else if ((iNextNak - iNak + 27) % 27 == 2 &&
                         ((shWeekDay == 0 && iNextNak == 13) || (shWeekDay == 1 && iNextNak == 5) || (shWeekDay == 2 && iNextNak == 1) ||
                          (shWeekDay == 3 && iNextNak == 17) || (shWeekDay == 4 && iNextNak == 8) || (shWeekDay == 5 && iNextNak == 0) ||
                          (shWeekDay == 6 && iNextNak == 4)))
                {
                    // The middle case checks each listed nakshatra plus one; for example, weekday
                    // 5 looks for 0 following 26, two apart with wrap.
                    dTemp = CalculateTransit(dSunRise, (iNak + 1) * 40f / 3f, 2, 1);
                    dStart = dTemp;
                    dTemp = CalculateTransit(dSunRise, iNextNak % 27 * 40f / 3f, 2, 1);
                    dEnd = dTemp;
                }
                else
                {
                    dEnd = 0;
                    dStart = 0;
                }

                if (dStart > 0)
                {
                    dStart = (dStart - dSunRise) * 24 + dSunRiseHours;
                    ConvertTime(dStart, out sText);

                    iSerialNo++;

                    dataRow = dtPanchang.NewRow();
                    dataRow["S_No"] = iSerialNo;

                    dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_AmritSiddhi);
                    dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Start);
                    dataRow["TimeValue"] = string.Empty;
                    dataRow["FutureValue"] = sText;
                    dtPanchang.Rows.Add(dataRow);
                }

                if (dEnd > 0)
                {
                    dEnd = (dEnd - dSunRise) * 24 + dSunRiseHours;
                    ConvertTime(dEnd, out sText);

                    iSerialNo++;

                    dataRow = dtPanchang.NewRow();
                    dataRow["S_No"] = iSerialNo;

                    dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_AmritSiddhi);
                    dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_End);
                    dataRow["TimeValue"] = string.Empty;
                    dataRow["FutureValue"] = sText;
                    dtPanchang.Rows.Add(dataRow);
                }

                dEnd = 0;
                dStart = 0;
                dTemp = 0;

                // Ravi Pushya applies on weekday 0 only, with nakshatra 7. On other weekdays
                // dStart stays 0 and nothing is written.
                if (shWeekDay == 0)
                {
                    if (iNak == 7)
                    {
                        dStart = dSunRise;
                        dTemp = CalculateTransit(dSunRise, (iNak + 1) * 40f / 3f, 2, 1);
                        if (dTemp > dNextSunRise)
                            dEnd = dNextSunRise;
                        else
                            dEnd = dTemp;
                    }
                    else if (iNextNak == 7)
                    {
                        dEnd = dNextSunRise;
                        dTemp = CalculateTransit(dSunRise, iNextNak * 40f / 3f, 2, 1);
                        dStart = dTemp;
                    }
                    else if ((iNextNak - iNak + 27) % 27 == 2 && iNextNak == 8)
                    {
                        // iNextNak 8 two apart means iNak 6, so nakshatra 7 lies wholly between
                        // the sunrises.
                        dTemp = CalculateTransit(dSunRise, (iNak + 1) * 40f / 3f, 2, 1);
                        dStart = dTemp;
                        dTemp = CalculateTransit(dSunRise, iNextNak % 27 * 40f / 3f, 2, 1);
                        dEnd = dTemp;
                    }
                    else
                    {
                        dEnd = 0;
                        dStart = 0;
                    }
                }

                if (dStart > 0)
                {
                    dStart = (dStart - dSunRise) * 24 + dSunRiseHours;
                    ConvertTime(dStart, out sText);

                    iSerialNo++;

                    dataRow = dtPanchang.NewRow();
                    dataRow["S_No"] = iSerialNo;

                    dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_RaviPushya);
                    dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Start);
                    dataRow["TimeValue"] = string.Empty;
                    dataRow["FutureValue"] = sText;
                    dtPanchang.Rows.Add(dataRow);
                }

                if (dEnd > 0)
                {
                    dEnd = (dEnd - dSunRise) * 24 + dSunRiseHours;
                    ConvertTime(dEnd, out sText);

                    iSerialNo++;

                    dataRow = dtPanchang.NewRow();
                    dataRow["S_No"] = iSerialNo;

                    dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_RaviPushya);
                    dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_End);
                    dataRow["TimeValue"] = string.Empty;
                    dataRow["FutureValue"] = sText;
                    dtPanchang.Rows.Add(dataRow);
                }

                dEnd = 0;
                dStart = 0;
                dTemp = 0;

                // Guru Pushya repeats the Ravi Pushya tests on weekday 4.
                if (shWeekDay == 4)
                {
                    if (iNak == 7)
                    {
                        dStart = dSunRise;
                        dTemp = CalculateTransit(dSunRise, (iNak + 1) * 40f / 3f, 2, 1);
                        if (dTemp > dNextSunRise)
                            dEnd = dNextSunRise;
                        else
                            dEnd = dTemp;
                    }
                    else if (iNextNak == 7)
                    {
                        dEnd = dNextSunRise;
                        dTemp = CalculateTransit(dSunRise, iNextNak * 40f / 3f, 2, 1);
                        dStart = dTemp;
                    }
                    else if ((iNextNak - iNak + 27) % 27 == 2 && iNextNak == 8)
                    {
                        // Middle case: nakshatra 7 falls entirely between two sunrises on weekday
                        // 4.
                        dTemp = CalculateTransit(dSunRise, (iNak + 1) * 40f / 3f, 2, 1);
                        dStart = dTemp;
                        dTemp = CalculateTransit(dSunRise, iNextNak % 27 * 40f / 3f, 2, 1);
                        dEnd = dTemp;
                    }
                    else
                    {
                        dEnd = 0;
                        dStart = 0;
                    }
                }

                if (dStart > 0)
                {
                    dStart = (dStart - dSunRise) * 24 + dSunRiseHours;
                    ConvertTime(dStart, out sText);

                    iSerialNo++;

                    dataRow = dtPanchang.NewRow();
                    dataRow["S_No"] = iSerialNo;

                    dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_GuruPushya);
                    dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Start);
                    dataRow["TimeValue"] = string.Empty;
                    dataRow["FutureValue"] = sText;
                    dtPanchang.Rows.Add(dataRow);
                }

                if (dEnd > 0)
                {
                    dEnd = (dEnd - dSunRise) * 24 + dSunRiseHours;
                    ConvertTime(dEnd, out sText);

                    iSerialNo++;

                    dataRow = dtPanchang.NewRow();
                    dataRow["S_No"] = iSerialNo;

                    dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_GuruPushya);
                    dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_End);
                    dataRow["TimeValue"] = string.Empty;
                    dataRow["FutureValue"] = sText;
                    dtPanchang.Rows.Add(dataRow);
                }

                dEnd = 0;
                dStart = 0;
                dTemp = 0;

                // Roga applies on weekdays 2 and 6 with tithi 3, 8 or 13, using the same three
                // cases as the other tithi windows. The middle test here uses the plain difference
                // shNextTithi - shTithi == 2. Example: tithi 7 today and 9 next gives the window
                // of tithi 8.
                if (shWeekDay == 6 || shWeekDay == 2)
                {
                    if (shTithi == 3 || shTithi == 8 || shTithi == 13)
                    {
                        dStart = dSunRise;
                        dTemp = CalculateTransit(dStart, (shTithi + 1 + shPaksha * 15) * 12, 3, 1);
                        if (dTemp > dNextSunRise)
                            dEnd = dNextSunRise;
                        else
                            dEnd = dTemp;
                    }
                    else if (shNextTithi == 3 || shNextTithi == 8 || shNextTithi == 13)
                    {
                        // dStart is 0 from the reset, so the window starts at the crossing time
                        // and ends at the next sunrise.
                        dTemp = CalculateTransit(dSunRise, (shNextTithi + shNextPaksha * 15) * 12, 3, 1);
                        if (dStart < dTemp) dStart = dTemp;
                        dEnd = dNextSunRise;
                    }
                    else if (shNextTithi - shTithi == 2)
                    {
                        // If the difference is 2 but today's tithi is not 2, 7 or 12, both values
                        // stay 0 from the reset.
                        if (shTithi == 2 || shTithi == 7 || shTithi == 12)
                        {
                            dStart = CalculateTransit(dSunRise, (shTithi + 1 + shPaksha * 15) * 12, 3, 1);
                            dEnd = CalculateTransit(dStart, (shNextTithi + shNextPaksha * 15) * 12, 3, 1);
                        }
                    }
                    else
                    {
                        dEnd = 0;
                        dStart = 0;
                    }
                }

                if (dStart > 0)
                {
                    dStart = (dStart - dSunRise) * 24 + dSunRiseHours;
                    ConvertTime(dStart, out sText);

                    iSerialNo++;

                    dataRow = dtPanchang.NewRow();
                    dataRow["S_No"] = iSerialNo;

                    dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Roga);
                    dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Start);
                    dataRow["TimeValue"] = string.Empty;
                    dataRow["FutureValue"] = sText;
                    dtPanchang.Rows.Add(dataRow);
                }

                if (dEnd > 0)
                {
                    dEnd = (dEnd - dSunRise) * 24 + dSunRiseHours;
                    ConvertTime(dEnd, out sText);

                    iSerialNo++;

                    dataRow = dtPanchang.NewRow();
                    dataRow["S_No"] = iSerialNo;

                    dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Roga);
                    dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_End);
                    dataRow["TimeValue"] = string.Empty;
                    dataRow["FutureValue"] = sText;
                    dtPanchang.Rows.Add(dataRow);
                }

                dEnd = 0;
                dStart = 0;
                dTemp = 0;

                // Visha pairs are 0 with 26, 1 with 12, 2 with 7, 3 with 3, 4 with 14, 5 with 11
                // and 6 with 18. The middle case checks each plus one, so weekday 0 looks for 0
                // after 25.
                if ((shWeekDay == 0 && iNak == 26) || (shWeekDay == 1 && iNak == 12) || (shWeekDay == 2 && iNak == 7) ||
                    (shWeekDay == 3 && iNak == 3) || (shWeekDay == 4 && iNak == 14) || (shWeekDay == 5 && iNak == 11) ||
                    (shWeekDay == 6 && iNak == 18))
                {
                    dStart = dSunRise;
                    dTemp = CalculateTransit(dSunRise, (iNak + 1) * 40f / 3f, 2, 1);
                    if (dTemp > dNextSunRise)
                        dEnd = dNextSunRise;
                    else
                        dEnd = dTemp;
                }
                else if ((shWeekDay == 0 && iNextNak == 26) || (shWeekDay == 1 && iNextNak == 12) || (shWeekDay == 2 && iNextNak == 7) ||
                         (shWeekDay == 3 && iNextNak == 3) || (shWeekDay == 4 && iNextNak == 14) || (shWeekDay == 5 && iNextNak == 11) ||
                         (shWeekDay == 6 && iNextNak == 18))
                {
                    dEnd = dNextSunRise;
                    dTemp = CalculateTransit(dSunRise, iNextNak * 40f / 3f, 2, 1);
                    dStart = dTemp;
                }
                else if ((iNextNak - iNak + 27) % 27 == 2 &&
                         ((shWeekDay == 0 && iNextNak == 0) || (shWeekDay == 1 && iNextNak == 13) || (shWeekDay == 2 && iNextNak == 8) ||
                          (shWeekDay == 3 && iNextNak == 4) || (shWeekDay == 4 && iNextNak == 15) || (shWeekDay == 5 && iNextNak == 12) ||
                          (shWeekDay == 6 && iNextNak == 19)))
                {
                    // The window is the listed nakshatra lying wholly between the sunrises.
                    dTemp = CalculateTransit(dSunRise, (iNak + 1) * 40f / 3f, 2, 1);
                    dStart = dTemp;
                    dTemp = CalculateTransit(dSunRise, iNextNak % 27 * 40f / 3f, 2, 1);
                    dEnd = dTemp;
                }
                else
                {
                    dEnd = 0;
                    dStart = 0;
                }

                if (dStart > 0)
                {
                    dStart = (dStart - dSunRise) * 24 + dSunRiseHours;
                    ConvertTime(dStart, out sText);

                    iSerialNo++;

                    dataRow = dtPanchang.NewRow();
                    dataRow["S_No"] = iSerialNo;

                    dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Visha);
                    dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Start);
                    dataRow["TimeValue"] = string.Empty;
                    dataRow["FutureValue"] = sText;
                    dtPanchang.Rows.Add(dataRow);
                }

                if (dEnd > 0)
                {
                    dEnd = (dEnd - dSunRise) * 24 + dSunRiseHours;
                    ConvertTime(dEnd, out sText);

                    iSerialNo++;

                    dataRow = dtPanchang.NewRow();
                    dataRow["S_No"] = iSerialNo;

                    dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Visha);
                    dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_End);
                    dataRow["TimeValue"] = string.Empty;
                    dataRow["FutureValue"] = sText;
                    dtPanchang.Rows.Add(dataRow);
                }

                dEnd = 0;
                dStart = 0;
                dTemp = 0;

                // Siddha uses per-weekday tithi lists in the Yama Ghanta shape. The inner list for
                // the middle case is one less (mod 15); for example, weekday 0 uses inner 14, 4
                // and 9 for outer 0, 5 and 10.
                if ((shWeekDay == 0 && (shTithi == 0 || shTithi == 5 || shTithi == 10)) ||
                    (shWeekDay == 1 && (shTithi == 1 || shTithi == 6 || shTithi == 11)) ||
                    (shWeekDay == 2 && (shTithi == 0 || shTithi == 5 || shTithi == 10)) ||
                    (shWeekDay == 3 && (shTithi == 2 || shTithi == 7 || shTithi == 12)) ||
                    (shWeekDay == 4 && (shTithi == 3 || shTithi == 8 || shTithi == 13)) ||
                    (shWeekDay == 5 && (shTithi == 1 || shTithi == 6 || shTithi == 11)) ||
                    (shWeekDay == 6 && (shTithi == 4 || shTithi == 9 || shTithi == 14)))
                {
                    dStart = dSunRise;
                    dTemp = CalculateTransit(dStart, (shTithi + 1 + shPaksha * 15) * 12, 3, 1);
                    if (dTemp > dNextSunRise)
                        dEnd = dNextSunRise;
                    else
                        dEnd = dTemp;
                }
                else if ((shWeekDay == 0 && (shNextTithi == 0 || shNextTithi == 5 || shNextTithi == 10)) ||
                         (shWeekDay == 1 && (shNextTithi == 1 || shNextTithi == 6 || shNextTithi == 11)) ||
                         (shWeekDay == 2 && (shNextTithi == 0 || shNextTithi == 5 || shNextTithi == 10)) ||
                         (shWeekDay == 3 && (shNextTithi == 2 || shNextTithi == 7 || shNextTithi == 12)) ||
                         (shWeekDay == 4 && (shNextTithi == 3 || shNextTithi == 8 || shNextTithi == 13)) ||
                         (shWeekDay == 5 && (shNextTithi == 1 || shNextTithi == 6 || shNextTithi == 11)) ||
                         (shWeekDay == 6 && (shNextTithi == 4 || shNextTithi == 9 || shNextTithi == 14)))
                {
                    // The next-sunrise tithi is listed, so the window runs from its start to the
                    // next sunrise.
                    dTemp = CalculateTransit(dSunRise, (shNextTithi + shNextPaksha * 15) * 12, 3, 1);
                    if (dStart < dTemp) dStart = dTemp;
                    dEnd = dNextSunRise;
                }
                else if ((shNextTithi - shTithi + 15) % 15 == 2)
                {
                    if ((shWeekDay == 0 && (shTithi == 14 || shTithi == 4 || shTithi == 9)) ||
                        (shWeekDay == 1 && (shTithi == 0 || shTithi == 5 || shTithi == 10)) ||
                        (shWeekDay == 2 && (shTithi == 14 || shTithi == 4 || shTithi == 9)) ||
                        (shWeekDay == 3 && (shTithi == 1 || shTithi == 6 || shTithi == 11)) ||
                        (shWeekDay == 4 && (shTithi == 2 || shTithi == 7 || shTithi == 12)) ||
                        (shWeekDay == 5 && (shTithi == 0 || shTithi == 5 || shTithi == 10)) ||
                        (shWeekDay == 6 && (shTithi == 3 || shTithi == 8 || shTithi == 13)))
                    {
                        // Middle tithi: from the end of today's tithi to the start of the next
                        // day's tithi.
                        dStart = CalculateTransit(dSunRise, (shTithi + 1 + shPaksha * 15) * 12, 3, 1);
                        dEnd = CalculateTransit(dStart, (shNextTithi + shNextPaksha * 15) * 12, 3, 1);
                    }
                }
                else
                {
                    dEnd = 0;
                    dStart = 0;
                }

                if (dStart > 0)
                {
                    dStart = (dStart - dSunRise) * 24 + dSunRiseHours;
                    ConvertTime(dStart, out sText);

                    iSerialNo++;

                    dataRow = dtPanchang.NewRow();
                    dataRow["S_No"] = iSerialNo;

                    dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Siddha);
                    dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Start);
                    dataRow["TimeValue"] = string.Empty;
                    dataRow["FutureValue"] = sText;
                    dtPanchang.Rows.Add(dataRow);
                }

                if (dEnd > 0)
                {
                    dEnd = (dEnd - dSunRise) * 24 + dSunRiseHours;
                    ConvertTime(dEnd, out sText);

                    iSerialNo++;

                    dataRow = dtPanchang.NewRow();
                    dataRow["S_No"] = iSerialNo;

                    dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Siddha);
                    dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_End);
                    dataRow["TimeValue"] = string.Empty;
                    dataRow["FutureValue"] = sText;
                    dtPanchang.Rows.Add(dataRow);
                }

                dEnd = 0;
                dStart = 0;
                dTemp = 0;

                // Yoga Sumukh has no entry for weekday 5, so on that day all three tests fail and
                // nothing is written. The pairs are 0 with 1, 1 with 5, 2 with 9, 3 with 13, 4
                // with 17 and 6 with 24.
                if ((shWeekDay == 0 && iNak == 1) || (shWeekDay == 1 && iNak == 5) || (shWeekDay == 2 && iNak == 9) ||
                    (shWeekDay == 3 && iNak == 13) || (shWeekDay == 4 && iNak == 17) || (shWeekDay == 6 && iNak == 24))
                {
                    dStart = dSunRise;
                    dTemp = CalculateTransit(dSunRise, (iNak + 1) * 40f / 3f, 2, 1);
                    if (dTemp > dNextSunRise)
                        dEnd = dNextSunRise;
                    else
                        dEnd = dTemp;
                }
                else if ((shWeekDay == 0 && iNextNak == 1) || (shWeekDay == 1 && iNextNak == 5) || (shWeekDay == 2 && iNextNak == 9) ||
                         (shWeekDay == 3 && iNextNak == 13) || (shWeekDay == 4 && iNextNak == 17) || (shWeekDay == 6 && iNextNak == 24))
                {
                    dEnd = dNextSunRise;
                    dTemp = CalculateTransit(dSunRise, iNextNak * 40f / 3f, 2, 1);
                    dStart = dTemp;
                }
                else if ((iNextNak - iNak + 27) % 27 == 2 &&
                         ((shWeekDay == 0 && iNextNak == 2) || (shWeekDay == 1 && iNextNak == 6) || (shWeekDay == 2 && iNextNak == 10) ||
                          (shWeekDay == 3 && iNextNak == 14) || (shWeekDay == 4 && iNextNak == 18) || (shWeekDay == 6 && iNextNak == 25)))
                {
                    // The middle case checks the listed nakshatra plus one, such as 25 on weekday
                    // 6.
                    dTemp = CalculateTransit(dSunRise, (iNak + 1) * 40f / 3f, 2, 1);
                    dStart = dTemp;
                    dTemp = CalculateTransit(dSunRise, iNextNak % 27 * 40f / 3f, 2, 1);
                    dEnd = dTemp;
                }
                else
                {
                    dEnd = 0;
                    dStart = 0;
                }

                if (dStart > 0)
                {
                    dStart = (dStart - dSunRise) * 24 + dSunRiseHours;
                    ConvertTime(dStart, out sText);

                    iSerialNo++;

                    dataRow = dtPanchang.NewRow();
                    dataRow["S_No"] = iSerialNo;

                    dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_YogaSumukh);
                    dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Start);
                    dataRow["TimeValue"] = string.Empty;
                    dataRow["FutureValue"] = sText;
                    dtPanchang.Rows.Add(dataRow);
                }

                if (dEnd > 0)
                {
                    dEnd = (dEnd - dSunRise) * 24 + dSunRiseHours;
                    ConvertTime(dEnd, out sText);

                    iSerialNo++;

                    dataRow = dtPanchang.NewRow();
                    dataRow["S_No"] = iSerialNo;

                    dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_YogaSumukh);
                    dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_End);
                    dataRow["TimeValue"] = string.Empty;
                    dataRow["FutureValue"] = sText;
                    dtPanchang.Rows.Add(dataRow);
                }

                dEnd = 0;
                dStart = 0;
                dTemp = 0;

                // Kala Vela has one tithi per weekday: 0 with 11, 1 with 10, 2 with 4, 3 with 2, 4
                // with 5, 5 with 7 and 6 with 8. The middle case needs a plain difference of 2 and
                // today's tithi one less than the listed value.
                if ((shWeekDay == 0 && shTithi == 11) || (shWeekDay == 1 && shTithi == 10) || (shWeekDay == 2 && shTithi == 4) ||
                    (shWeekDay == 3 && shTithi == 2) || (shWeekDay == 4 && shTithi == 5) || (shWeekDay == 5 && shTithi == 7) ||
                    (shWeekDay == 6 && shTithi == 8))
                {
                    dStart = dSunRise;
                    dTemp = CalculateTransit(dStart, (shTithi + 1 + shPaksha * 15) * 12, 3, 1);
                    if (dTemp > dNextSunRise)
                        dEnd = dNextSunRise;
                    else
                        dEnd = dTemp;
                }
                else if ((shWeekDay == 0 && shNextTithi == 11) || (shWeekDay == 1 && shNextTithi == 10) || (shWeekDay == 2 && shNextTithi == 4) ||
                         (shWeekDay == 3 && shNextTithi == 2) || (shWeekDay == 4 && shNextTithi == 5) || (shWeekDay == 5 && shNextTithi == 7) ||
                         (shWeekDay == 6 && shNextTithi == 8))
                {
                    dTemp = CalculateTransit(dSunRise, (shNextTithi + shNextPaksha * 15) * 12, 3, 1);
                    if (dStart < dTemp) dStart = dTemp;
                    dEnd = dNextSunRise;
                }
                else if (shNextTithi - shTithi == 2)
                {
                    if ((shWeekDay == 0 && shTithi == 10) || (shWeekDay == 1 && shTithi == 9) || (shWeekDay == 2 && shTithi == 3) ||
                        (shWeekDay == 3 && shTithi == 1) || (shWeekDay == 4 && shTithi == 4) || (shWeekDay == 5 && shTithi == 6) ||
                        (shWeekDay == 6 && shTithi == 7))
                    {
                        // The window is the listed tithi lying between the two sunrises.
                        dStart = CalculateTransit(dSunRise, (shTithi + 1 + shPaksha * 15) * 12, 3, 1);
                        dEnd = CalculateTransit(dStart, (shNextTithi + shNextPaksha * 15) * 12, 3, 1);
                    }
                }
                else
                {
                    dEnd = 0;
                    dStart = 0;
                }

                if (dStart > 0)
                {
                    dStart = (dStart - dSunRise) * 24 + dSunRiseHours;
                    ConvertTime(dStart, out sText);

                    iSerialNo++;

                    dataRow = dtPanchang.NewRow();
                    dataRow["S_No"] = iSerialNo;

                    dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_KalaVela);
                    dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Start);
                    dataRow["TimeValue"] = string.Empty;
                    dataRow["FutureValue"] = sText;
                    dtPanchang.Rows.Add(dataRow);
                }

                if (dEnd > 0)
                {
                    dEnd = (dEnd - dSunRise) * 24 + dSunRiseHours;
                    ConvertTime(dEnd, out sText);

                    iSerialNo++;

                    dataRow = dtPanchang.NewRow();
                    dataRow["S_No"] = iSerialNo;

                    dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_KalaVela);
                    dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_End);
                    dataRow["TimeValue"] = string.Empty;
                    dataRow["FutureValue"] = sText;
                    dtPanchang.Rows.Add(dataRow);
                }

                dEnd = 0;
                dStart = 0;
                dTemp = 0;

                // For Kala the listed tithi is the weekday plus 4, so weekday 0 gives 4 and
                // weekday 6 gives 10. The middle case looks for today's tithi at the weekday plus
                // 3.
                if ((shWeekDay == 0 && shTithi == 4) || (shWeekDay == 1 && shTithi == 5) || (shWeekDay == 2 && shTithi == 6) ||
                    (shWeekDay == 3 && shTithi == 7) || (shWeekDay == 4 && shTithi == 8) || (shWeekDay == 5 && shTithi == 9) ||
                    (shWeekDay == 6 && shTithi == 10))
                {
                    dStart = dSunRise;
                    dTemp = CalculateTransit(dStart, (shTithi + 1 + shPaksha * 15) * 12, 3, 1);
                    if (dTemp > dNextSunRise)
                        dEnd = dNextSunRise;
                    else
                        dEnd = dTemp;
                }
                else if ((shWeekDay == 0 && shNextTithi == 4) || (shWeekDay == 1 && shNextTithi == 5) || (shWeekDay == 2 && shNextTithi == 6) ||
                         (shWeekDay == 3 && shNextTithi == 7) || (shWeekDay == 4 && shNextTithi == 8) || (shWeekDay == 5 && shNextTithi == 9) ||
                         (shWeekDay == 6 && shNextTithi == 10))
                {
                    dTemp = CalculateTransit(dSunRise, (shNextTithi + shNextPaksha * 15) * 12, 3, 1);
                    if (dStart < dTemp) dStart = dTemp;
                    dEnd = dNextSunRise;
                }
                else if (shNextTithi - shTithi == 2)
                {
                    if ((shWeekDay == 0 && shTithi == 3) || (shWeekDay == 1 && shTithi == 4) || (shWeekDay == 2 && shTithi == 5) ||
                        (shWeekDay == 3 && shTithi == 6) || (shWeekDay == 4 && shTithi == 7) || (shWeekDay == 5 && shTithi == 8) ||
                        (shWeekDay == 6 && shTithi == 9))
                    {
                        // The middle-tithi window runs from the end of today's tithi to the start
                        // of the next day's tithi.
                        dStart = CalculateTransit(dSunRise, (shTithi + 1 + shPaksha * 15) * 12, 3, 1);
                        dEnd = CalculateTransit(dStart, (shNextTithi + shNextPaksha * 15) * 12, 3, 1);
                    }
                }
                else
                {
                    dEnd = 0;
                    dStart = 0;
                }

                if (dStart > 0)
                {
                    dStart = (dStart - dSunRise) * 24 + dSunRiseHours;
                    ConvertTime(dStart, out sText);

                    iSerialNo++;

                    dataRow = dtPanchang.NewRow();
                    dataRow["S_No"] = iSerialNo;

                    dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Kala);
                    dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Start);
                    dataRow["TimeValue"] = string.Empty;
                    dataRow["FutureValue"] = sText;
                    dtPanchang.Rows.Add(dataRow);
                }

                if (dEnd > 0)
                {
                    dEnd = (dEnd - dSunRise) * 24 + dSunRiseHours;
                    ConvertTime(dEnd, out sText);

                    iSerialNo++;

                    dataRow = dtPanchang.NewRow();
                    dataRow["S_No"] = iSerialNo;

                    dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Kala);
                    dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_End);
                    dataRow["TimeValue"] = string.Empty;
                    dataRow["FutureValue"] = sText;
                    dtPanchang.Rows.Add(dataRow);
                }

                dEnd = 0;
                dStart = 0;
                dTemp = 0;

                // Artha is the same as Kala except on weekday 0, which lists 11, with 10 for the
                // middle case.
                if ((shWeekDay == 0 && shTithi == 11) || (shWeekDay == 1 && shTithi == 5) || (shWeekDay == 2 && shTithi == 6) ||
                    (shWeekDay == 3 && shTithi == 7) || (shWeekDay == 4 && shTithi == 8) || (shWeekDay == 5 && shTithi == 9) ||
                    (shWeekDay == 6 && shTithi == 10))
                {
                    dStart = dSunRise;
                    dTemp = CalculateTransit(dStart, (shTithi + 1 + shPaksha * 15) * 12, 3, 1);
                    if (dTemp > dNextSunRise)
                        dEnd = dNextSunRise;
                    else
                        dEnd = dTemp;
                }
                else if ((shWeekDay == 0 && shNextTithi == 11) || (shWeekDay == 1 && shNextTithi == 5) || (shWeekDay == 2 && shNextTithi == 6) ||
                         (shWeekDay == 3 && shNextTithi == 7) || (shWeekDay == 4 && shNextTithi == 8) || (shWeekDay == 5 && shNextTithi == 9) ||
                         (shWeekDay == 6 && shNextTithi == 10))
                {
                    dTemp = CalculateTransit(dSunRise, (shNextTithi + shNextPaksha * 15) * 12, 3, 1);
                    if (dStart < dTemp) dStart = dTemp;
                    dEnd = dNextSunRise;
                }
                else if (shNextTithi - shTithi == 2)
                {
                    if ((shWeekDay == 0 && shTithi == 10) || (shWeekDay == 1 && shTithi == 4) || (shWeekDay == 2 && shTithi == 5) ||
                        (shWeekDay == 3 && shTithi == 6) || (shWeekDay == 4 && shTithi == 7) || (shWeekDay == 5 && shTithi == 8) ||
                        (shWeekDay == 6 && shTithi == 9))
                    {
                        // The middle-tithi window is measured as in Kala.
                        dStart = CalculateTransit(dSunRise, (shTithi + 1 + shPaksha * 15) * 12, 3, 1);
                        dEnd = CalculateTransit(dStart, (shNextTithi + shNextPaksha * 15) * 12, 3, 1);
                    }
                }
                else
                {
                    dEnd = 0;
                    dStart = 0;
                }

                if (dStart > 0)
                {
                    dStart = (dStart - dSunRise) * 24 + dSunRiseHours;
                    ConvertTime(dStart, out sText);

                    iSerialNo++;

                    dataRow = dtPanchang.NewRow();
                    dataRow["S_No"] = iSerialNo;

                    dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Artha);
                    dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Start);
                    dataRow["TimeValue"] = string.Empty;
                    dataRow["FutureValue"] = sText;
                    dtPanchang.Rows.Add(dataRow);
                }

                if (dEnd > 0)
                {
                    dEnd = (dEnd - dSunRise) * 24 + dSunRiseHours;
                    ConvertTime(dEnd, out sText);

                    iSerialNo++;

                    dataRow = dtPanchang.NewRow();
                    dataRow["S_No"] = iSerialNo;

                    dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Artha);
                    dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_End);
                    dataRow["TimeValue"] = string.Empty;
                    dataRow["FutureValue"] = sText;
                    dtPanchang.Rows.Add(dataRow);
                }

                dEnd = 0;
                dStart = 0;
                dTemp = 0;

                // SarInt pairs are 0 with 9, 1 with 15, 2 with 5, 3 with 18, 4 with 2, 5 with 3
                // and 6 with 12. The middle case checks each plus one.
                if ((shWeekDay == 0 && iNak == 9) || (shWeekDay == 1 && iNak == 15) || (shWeekDay == 2 && iNak == 5) ||
                    (shWeekDay == 3 && iNak == 18) || (shWeekDay == 4 && iNak == 2) || (shWeekDay == 5 && iNak == 3) ||
                    (shWeekDay == 6 && iNak == 12))
                {
                    dStart = dSunRise;
                    dTemp = CalculateTransit(dSunRise, (iNak + 1) * 40f / 3f, 2, 1);
                    if (dTemp > dNextSunRise)
                        dEnd = dNextSunRise;
                    else
                        dEnd = dTemp;
                }
                else if ((shWeekDay == 0 && iNextNak == 9) || (shWeekDay == 1 && iNextNak == 15) || (shWeekDay == 2 && iNextNak == 5) ||
                         (shWeekDay == 3 && iNextNak == 18) || (shWeekDay == 4 && iNextNak == 2) || (shWeekDay == 5 && iNextNak == 3) ||
                         (shWeekDay == 6 && iNextNak == 12))
                {
                    dEnd = dNextSunRise;
                    dTemp = CalculateTransit(dSunRise, iNextNak * 40f / 3f, 2, 1);
                    dStart = dTemp;
                }
                else if ((iNextNak - iNak + 27) % 27 == 2 &&
                         ((shWeekDay == 0 && iNextNak == 10) || (shWeekDay == 1 && iNextNak == 16) || (shWeekDay == 2 && iNextNak == 6) ||
                          (shWeekDay == 3 && iNextNak == 19) || (shWeekDay == 4 && iNextNak == 3) || (shWeekDay == 5 && iNextNak == 4) ||
                          (shWeekDay == 6 && iNextNak == 13)))
                {
                    // The window is the listed nakshatra lying wholly between the sunrises.
                    dTemp = CalculateTransit(dSunRise, (iNak + 1) * 40f / 3f, 2, 1);
                    dStart = dTemp;
                    dTemp = CalculateTransit(dSunRise, iNextNak % 27 * 40f / 3f, 2, 1);
                    dEnd = dTemp;
                }
                else
                {
                    dEnd = 0;
                    dStart = 0;
                }

                if (dStart > 0)
                {
                    dStart = (dStart - dSunRise) * 24 + dSunRiseHours;
                    ConvertTime(dStart, out sText);

                    iSerialNo++;

                    dataRow = dtPanchang.NewRow();
                    dataRow["S_No"] = iSerialNo;

                    dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_SarInt);
                    dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Start);
                    dataRow["TimeValue"] = string.Empty;
                    dataRow["FutureValue"] = sText;
                    dtPanchang.Rows.Add(dataRow);
                }

                if (dEnd > 0)
                {
                    dEnd = (dEnd - dSunRise) * 24 + dSunRiseHours;
                    ConvertTime(dEnd, out sText);

                    iSerialNo++;

                    dataRow = dtPanchang.NewRow();
                    dataRow["S_No"] = iSerialNo;

                    dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_SarInt);
                    dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_End);
                    dataRow["TimeValue"] = string.Empty;
                    dataRow["FutureValue"] = sText;
                    dtPanchang.Rows.Add(dataRow);
                }

                dEnd = 0;
                dStart = 0;
                dTemp = 0;

                // MrityuInt pairs are 0 with 18, 1 with 21, 2 with 25, 3 with 2, 4 with 6, 5 with
                // 10 and 6 with 14. The middle case checks each plus one, such as 26 on weekday 2.
                if ((shWeekDay == 0 && iNak == 18) || (shWeekDay == 1 && iNak == 21) || (shWeekDay == 2 && iNak == 25) ||
                    (shWeekDay == 3 && iNak == 2) || (shWeekDay == 4 && iNak == 6) || (shWeekDay == 5 && iNak == 10) ||
                    (shWeekDay == 6 && iNak == 14))
                {
                    dStart = dSunRise;
                    dTemp = CalculateTransit(dSunRise, (iNak + 1) * 40f / 3f, 2, 1);
                    if (dTemp > dNextSunRise)
                        dEnd = dNextSunRise;
                    else
                        dEnd = dTemp;
                }
                else if ((shWeekDay == 0 && iNextNak == 18) || (shWeekDay == 1 && iNextNak == 21) || (shWeekDay == 2 && iNextNak == 25) ||
                         (shWeekDay == 3 && iNextNak == 2) || (shWeekDay == 4 && iNextNak == 6) || (shWeekDay == 5 && iNextNak == 10) ||
                         (shWeekDay == 6 && iNextNak == 14))
                {
                    dEnd = dNextSunRise;
                    dTemp = CalculateTransit(dSunRise, iNextNak * 40f / 3f, 2, 1);
                    dStart = dTemp;
                }
                else if ((iNextNak - iNak + 27) % 27 == 2 &&
                         ((shWeekDay == 0 && iNextNak == 19) || (shWeekDay == 1 && iNextNak == 22) || (shWeekDay == 2 && iNextNak == 26) ||
                          (shWeekDay == 3 && iNextNak == 3) || (shWeekDay == 4 && iNextNak == 7) || (shWeekDay == 5 && iNextNak == 11) ||
                          (shWeekDay == 6 && iNextNak == 15)))
                {
                    // The window runs from the end of iNak to the start of iNextNak.
                    dTemp = CalculateTransit(dSunRise, (iNak + 1) * 40f / 3f, 2, 1);
                    dStart = dTemp;
                    dTemp = CalculateTransit(dSunRise, iNextNak % 27 * 40f / 3f, 2, 1);
                    dEnd = dTemp;
                }
                else
                {
                    dEnd = 0;
                    dStart = 0;
                }

                if (dStart > 0)
                {
                    dStart = (dStart - dSunRise) * 24 + dSunRiseHours;
                    ConvertTime(dStart, out sText);

                    iSerialNo++;

                    dataRow = dtPanchang.NewRow();
                    dataRow["S_No"] = iSerialNo;

                    dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_MrityuInt);
                    dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Start);
                    dataRow["TimeValue"] = string.Empty;
                    dataRow["FutureValue"] = sText;
                    dtPanchang.Rows.Add(dataRow);
                }

                if (dEnd > 0)
                {
                    dEnd = (dEnd - dSunRise) * 24 + dSunRiseHours;
                    ConvertTime(dEnd, out sText);

                    iSerialNo++;

                    dataRow = dtPanchang.NewRow();
                    dataRow["S_No"] = iSerialNo;

                    dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_MrityuInt);
                    dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_End);
                    dataRow["TimeValue"] = string.Empty;
                    dataRow["FutureValue"] = sText;
                    dtPanchang.Rows.Add(dataRow);
                }

                double dAbhijitStart = 0;
                double dAbhijitEnd = 0;
                double dSecondStart = 0;
                double dSecondEnd = 0;

                // CallAbhijitMuhurat returns two start and end pairs that go straight to
                // ConvertTime. Each pair fills one row, with the start in TimeValue and the end in
                // FutureValue.
                CallAbhijitMuhurat(GlobalFunction.ActiveSet.DOB, out dAbhijitStart, out dAbhijitEnd, out dSecondStart, out dSecondEnd);

                ConvertTime(dAbhijitStart, out sText);

                iSerialNo++;

                dataRow = dtPanchang.NewRow();
                dataRow["S_No"] = iSerialNo;

                dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Abhijit);
                dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Weekday);
                dataRow["TimeValue"] = sText;
                // sText is reused: the start text is stored first, and then ConvertTime overwrites
                // sText with the end.
                ConvertTime(dAbhijitEnd, out sText);
                dataRow["FutureValue"] = sText;
                dtPanchang.Rows.Add(dataRow);

                ConvertTime(dSecondStart, out sText);

                iSerialNo++;

                dataRow = dtPanchang.NewRow();
                dataRow["S_No"] = iSerialNo;

                dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Abhijit);
                dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_Muhurat);
                dataRow["TimeValue"] = sText;
                // The second pair is handled the same way under the Muhurat label.
                ConvertTime(dSecondEnd, out sText);
                dataRow["FutureValue"] = sText;
                dtPanchang.Rows.Add(dataRow);

                short iy = 0;

                Hashtable A1;

                Hashtable A1_Value;

                // CallAgnivaas fills A1 with times and A1_Value with the matching display values
                // under the same integer keys.
                CallAgnivaas(GlobalFunction.ActiveSet.DOB, out A1, out A1_Value, out iy);

                for (int brt = 0; brt < A1.Count; brt++)
                {
                    if (Convert.ToDouble(A1[brt]) > 0)
                    {
                        iSerialNo++;

                        dataRow = dtPanchang.NewRow();
                        dataRow["S_No"] = iSerialNo;

                        dataRow["ColumnType"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_AgniVaas);
                        dataRow["Value"] = GlobalFunction.GetDesc(Resources.Language.Language.Key_AgniVaas);
                        // TimeValue takes the entry stored under the same key in A1_Value, and
                        // FutureValue the formatted time from A1.
                        dataRow["TimeValue"] = A1_Value[brt];
                        ConvertTime(Convert.ToDouble(A1[brt]), out sText);
                        dataRow["FutureValue"] = sText;
                        dtPanchang.Rows.Add(dataRow);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
