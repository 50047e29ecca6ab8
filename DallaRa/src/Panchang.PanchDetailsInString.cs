/*
 * Computes panchang values for one date, time and place and flattens them into an ordered array of
 * "#"-delimited strings, and also finds when a given sign, degree, minute and second is reached by
 * a transit. Both methods work through shared static state on GlobalFunction. ActiveSet holds the
 * parsed inputs and derived positions, and the option fields (ayanamsa, calendar mode) steer what
 * Astronomy and the calendar helpers return, so they are set before the calls that read them.
 * CallPanchDetailsInString walks eight calendar modes, then adds sunrise, tithi, moon and
 * nakshatra rows. ComputeTransit turns its target into a longitude and a direction and hands them
 * to CalculateAscTime.
 */
using System;
using DallaRa;

namespace DallaRa
{
    /// <summary>
    /// Panchang
    /// </summary>
    public partial class Panchang
    {
        /// <summary>
        /// Compute Transit Method.
        /// </summary>
        public void ComputeTransit(double TrDegree, byte rasi, int Deg, int Min, int Sec, double TrDays, out DtType tDOB, out double TEnding)
        {
            // TransitStartDegree keeps the incoming degree so the direction test below can compare the requested
            // target against it.
            TransitStartDegree = TrDegree;
            double rasiValue = rasi;
            double degValue = Deg;
            double minValue = Min;
            double secValue = Sec;
            // The target longitude is rasi times 30 degrees plus degrees, minutes and seconds; for
            // example rasi 2, Deg 15, Min 30, Sec 0 gives 60 + 15 + 0.5 = 75.5.
            TrDegree = (rasiValue * 30) + degValue + (minValue / 60) + (secValue / 3600);
            // A tiny 1e-7 is added before wrapping to 360, so a target of exactly 360 becomes just
            // above 0 rather than 360.
            TrDegree = (Astronomy.Modulo(TrDegree + 0.0000001, 360));

            short direction;

            // Direction is 1 when the target lies less than 180 degrees ahead of the start, else
            // -1; start 350 and target 10 gives Modulo(-340, 360) = 20, so 1, while start 10 and
            // target 350 gives 340, so -1.
            if (Astronomy.Modulo(TrDegree - TransitStartDegree, 360) < 180)
            {
                direction = 1;
            }
            else
            {
                direction = -1;
            }

            // Tr360 on the shared set is reset to zero before each search, so a value left by an
            // earlier call does not carry into this one.
            GlobalFunction.ActiveSet.Tr360 = 0;
            // The instant found is kept in the field spareDouble1, and every later value in this
            // method is derived from it.
            spareDouble1 = CalculateAscTime(TrDays, TrDegree, direction);

            Astronomy astro = new Astronomy();
            // MonDeg is taken from body 2 at the found instant spareDouble1, so it reflects the moment of
            // transit, not the input date.
            MonDeg = astro.CalcDegree(2, spareDouble1);
            tDOB = new DtType();
            // tDOB is filled from the same instant as TEnding, so the date and the time-of-day
            // always describe one moment.
            tDOB.NumToDateType(spareDouble1);
            // TEnding is the time-of-day part of spareDouble1, while tDOB carries the date part.
            TEnding = astro.TimeNum(spareDouble1);
        }

        /// <summary>
        /// Holds Panchang Data In String Array To Send To Other Classes
        /// </summary>
        public string[] CallPanchDetailsInString(int para1, string DOB, string TOB, string Latitude, string Longitude, string Zone, double TCor, char AyanCode, string vCode, string weburl, int para2)
        {
            // Keys are the consecutive integers 0, 1, 2 and so on from index, and the final copy
            // loop looks each one up by position, so every Add must be followed by index++.
            System.Collections.Hashtable table = new System.Collections.Hashtable();
            int index = 0;
            // errorValue stays empty, so any failure inside the try block yields a one-element
            // array holding an empty string.
            string errorValue = String.Empty;
            string entry = String.Empty;
            string value = String.Empty;
            string tithiStart = String.Empty;
            string tithiEnd = String.Empty;

            Astronomy astro = new Astronomy();
            // The ayanamsa option is set on the shared globals before any position is computed,
            // because the Astronomy calls below read it from there.
            GlobalFunction.OptAyanamsaName = AyanCode;
            GlobalFunction.OptAyanamsaIndex = (byte)astro.GetAyanamsaIndex(GlobalFunction.OptAyanamsaName);

            short moonVaran, moonSign, moonNakshatra, weekDay;
            double planetDegree, sunRiseDegree, sunRise, sunSet, dayLength, moonRiseDegree;

            // Set Values
            SetClass buf = new SetClass();
            // Each input string is parsed into its typed field on a fresh SetClass, so nothing is
            // reused from an earlier call.
            buf.DOB.StrToDtType(DOB);
            buf.TOB.StrToTmType(TOB);
            buf.Latitude.StrToLatLongType(Latitude);
            buf.Longitude.StrToLatLongType(Longitude);
            buf.Zone.StrToLatLongType(Zone);
            buf.TCor = TCor;

            GlobalFunction.ActiveSet = null;
            // The new set replaces the shared ActiveSet, and the later reads of DayNum,
            // PlanetDegree, Dayan and dZone all come from this object.
            GlobalFunction.ActiveSet = buf;
            // SetAstroData runs only after ActiveSet points at the new inputs.
            astro.SetAstroData();

            // Calculation Of Panchanga
            GlobalFunction.OptCalculationMode = false;

            short[] kdr = new short[] { 2, 7, 1, 6, 4, 5, 3, 2 };
            double rt, rt1, ert;
            rt = 0.0;
            rt1 = 0.0;
            ert = 0.0;

            sunRise = astro.SunRise(GlobalFunction.ActiveSet.DayNum);
            sunSet = astro.SunSet(GlobalFunction.ActiveSet.DayNum);
            // dayLength is the sunset time-of-day minus the sunrise time-of-day, and it feeds the
            // eighth-of-day arithmetic and the Sun.Diff row.
            dayLength = astro.TimeNum(sunSet) - astro.TimeNum(sunRise);
            // planetDegree is PlanetDegree[1] plus Dayan, wrapped to 0..360.
            planetDegree = Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[1] + GlobalFunction.ActiveSet.Dayan, 360);

            // Shifting by 90 and dividing by 180 gives 1 or 2; for example planetDegree 100 gives
            // 190 / 180 = 1.06, which truncates to 1, plus 1 gives 2.
            moonVaran = (short)((Astronomy.Modulo(planetDegree + 90, 360) / 180.0) + 1.0);
            // Without the shift, 0 to 180 maps to 1 and 180 to 360 maps to 2.
            moonSign = (short)((planetDegree / 180.0) + 1.0);
            // The same 90-degree shift divided into 60-degree bands gives 1 to 6; planetDegree 100
            // gives 190 / 60 = 3.17, which truncates to 3, plus 1 gives 4.
            moonNakshatra = (short)((Astronomy.Modulo(planetDegree + 90, 360) / 60.0) + 1.0);
            // If Modulo returns a value in [0, 7), adding 1 and truncating to short gives a
            // weekDay from 1 to 7.
            weekDay = (short)((Astronomy.Modulo(sunRise + GlobalFunction.ActiveSet.dZone / 360.0 - 1.0, 7.0)) + 1.0);
            // Tithi start and end come back by ref as text and are only parsed later, when their
            // rows are written.
            astro.CalculateSunTimes(GlobalFunction.ActiveSet.Latitude, GlobalFunction.ActiveSet.Longitude, GlobalFunction.ActiveSet.DOB, ref tithiStart, ref tithiEnd);

            // weekDay indexes kdr, which has eight entries, so weekDay must lie in 0..7. Each day eighth
            // is dayLength/8 past sunrise.
            rt = (dayLength / 8.0 * kdr[weekDay]) + astro.TimeNum(sunRise);
            rt1 = dayLength / 8.0;
            // ert marks the start of eighth number 7 - weekDay; with weekDay 1 that is 6 eighths
            // after sunrise.
            ert = dayLength / 8.0 * (7 - weekDay) + astro.TimeNum(sunRise);
            rt1 = dayLength / 8.0;
            // With weekDay 1, (12 - 1) % 7 = 4, so rt is 4 eighths of the day after sunrise.
            rt = dayLength / 8.0 * ((12 - weekDay) % 7) + astro.TimeNum(sunRise);
            rt1 = dayLength / 8.0;

            // Both degrees are taken at sunrise, not at the input time, and feed the combust rows
            // at the end.
            sunRiseDegree = astro.CalcDegreePanchang(1, sunRise);
            moonRiseDegree = astro.CalcDegreePanchang(2, sunRise);

            TmType time = new TmType();
            double[] panchangData;
            string[] values;
            int calendarCode = 0;
            int calendarNo, nameIndex, dateIndex, checkValue, extraValue;

            //MAKE THE HASH
            entry += "365#";
            // Each definition is the prefix for its calendar's rows; the calendar number indexes
            // this array, so its order must match the modes 0 to 7.
            string[] defs = new string[8] { "Panchangam365#Gregorian.Date#0", "Panchangam365#Lunar.Date#", "Panchangam365#Lunar.Sub#", "Panchangam365#Week.Day#", "Panchangam365#Other.Calendar#1", "Panchangam365#Other.Date#", "Panchangam365#Other.Kali.Yuga#", "Panchangam365#Other.Saptarishi.Calendar#" };


            try
            {
                // Modes 0 to 5 each add four rows: Values, Name, Check and No.
                for (int calendar = 0; calendar < 6; calendar++)
                {
                    GlobalFunction.OptCalanderMode = (byte)calendar;

                    // CallAfterCalanderChange reads the mode set on the line above, so its outputs
                    // belong to that calendar.
                    CallAfterCalanderChange(GlobalFunction.ActiveSet.DOB, out calendarCode, out calendarNo, out nameIndex, out dateIndex, out checkValue, out extraValue);

                    // A row looks like "Panchangam365#Lunar.Date##Values#1"; the double "#"
                    // appears because defs[1] already ends in "#".
                    entry = defs[calendar] + "#Values#" + calendar;
                    table.Add(index, entry);
                    index++;

                    entry += "#Values#";
                    // Modes 1, 3 and 5 report nameIndex as the Name row, while modes 0, 2 and 4
                    // report dateIndex.
                    if (GlobalFunction.OptCalanderMode == 1 || GlobalFunction.OptCalanderMode == 3 ||
                        GlobalFunction.OptCalanderMode == 5)
                    {
                        value = nameIndex.ToString();
                        entry = defs[calendar] + "#Name#" + value;
                        table.Add(index, entry);
                        index++;

                        entry += "#Values#";
                    }
                    else if (GlobalFunction.OptCalanderMode == 0)
                    {
                        value = dateIndex.ToString();
                        entry = defs[calendar] + "#Name#" + value;
                        table.Add(index, entry);
                        index++;

                        entry += "#Values#";
                    }
                    else if (GlobalFunction.OptCalanderMode == 2)
                    {
                        value = dateIndex.ToString();
                        entry = defs[calendar] + "#Name#" + value;
                        table.Add(index, entry);
                        index++;
                        entry += "#Values#";
                    }
                    else if (GlobalFunction.OptCalanderMode == 4)
                    {

                        value = dateIndex.ToString();
                        entry = defs[calendar] + "#Name#" + value;
                        table.Add(index, entry);
                        index++;
                        entry += "#Values#";
                    }
                    value = checkValue.ToString();
                    entry = defs[calendar] + "#Check#" + value;
                    table.Add(index, entry);
                    index++;
                    value = calendarNo.ToString();
                    entry = defs[calendar] + "#No#" + value;
                    table.Add(index, entry);
                    index++;
                }

                // Modes 6 and 7 each add five rows, and CallPanchangCalc runs under the same mode
                // first so that panchangData[3] matches the calendar.
                for (int calendar = 6; calendar < 8; calendar++)
                {
                    GlobalFunction.OptCalanderMode = (byte)calendar;
                    CallPanchangCalc(GlobalFunction.ActiveSet.DOB, out panchangData);
                    CallAfterCalanderChange(GlobalFunction.ActiveSet.DOB, out calendarCode, out calendarNo, out nameIndex, out dateIndex, out checkValue, out extraValue);

                    entry = defs[calendar] + "#Values#" + calendar;
                    table.Add(index, entry);
                    index++;

                    entry += "#Values#";

                    value = nameIndex.ToString();
                    entry = defs[calendar] + "#Day#No#" + value;
                    table.Add(index, entry);
                    index++;

                    entry += "#Values#";
                    value = dateIndex.ToString();
                    entry = defs[calendar] + "#Date#Check#" + value;
                    table.Add(index, entry);

                    index++;

                    entry += "#Values#";
                    value = checkValue.ToString();
                    entry = defs[calendar] + "#Check#" + value;
                    table.Add(index, entry);
                    index++;

                    entry += "#Values#";
                    value = panchangData[3].ToString();
                    entry = defs[calendar] + "#Kali.Yuga#No#" + value;
                    table.Add(index, entry);
                    index++;

                    entry += "#Values#";
                }

                // The loop leaves the mode at 7, so it is set back to 6 before the rows below and
                // the CallPanchangCalc call that follows them.
                GlobalFunction.OptCalanderMode = 6;
                //Weekday No
                value = weekDay.ToString();
                entry = "Panchangam365#Other.Weekday#No#" + value;
                table.Add(index, entry);
                index++;
                entry += "#Values#";

                // Sunrise Time And Sunset Time
                value = time.TimeStr(sunRise);
                entry = "Panchangam365#Sun.Rise#LMT#" + value;
                table.Add(index, entry);
                index++;
                entry += "#Values#";

                value = time.TimeStr(sunSet);
                entry = "Panchangam365#Sun.Set#LMT#" + value;
                table.Add(index, entry);
                index++;
                entry += "#Values#";

                // FormatClockTime formats a numeric value as text for output, here the day length.
                FormatClockTime(dayLength, out value);
                // This key contains "Sun.Diff##" because a "#" is added on each side of the
                // concatenation.
                entry = "Panchangam365#Sun.Diff#" + "#" + value;
                table.Add(index, entry);
                index++;
                entry += "#Values#";


                // The tithi text is parsed into a TmType and combined with the input date by Days
                // before it is formatted.
                time.StrToTmType(tithiStart.ToString());
                value = time.TimeStr(astro.Days(GlobalFunction.ActiveSet.DOB, time));
                entry = "Panchangam365#Moon.I.Tithi#LMT" + "#" + value;
                table.Add(index, entry);
                index++;
                entry += "#Values#";

                time.StrToTmType(tithiEnd.ToString());
                value = time.TimeStr(astro.Days(GlobalFunction.ActiveSet.DOB, time));
                entry = "Panchangam365#Moon.E.Tithi#LMT" + "#" + value;
                table.Add(index, entry);
                index++;
                entry += "#Values#";

                value = moonVaran.ToString();
                entry = "Panchangam365#Moon.Varan#and#Yog.Swami#No" + "#" + value;
                table.Add(index, entry);
                index++;
                entry += "#Values#";

                value = moonSign.ToString();
                entry = "Panchangam365#Moon.Sign#No" + "#" + value;
                table.Add(index, entry);
                index++;
                entry += "#Values#";

                value = moonNakshatra.ToString();
                entry = "Panchangam365#Moon.Nakshatra#No" + "#" + value;
                table.Add(index, entry);
                index++;
                entry += "#Values#";

                // panchangData is recomputed here under mode 6, so every field read below comes
                // from that calculation, not from the mode 7 pass.
                CallPanchangCalc(GlobalFunction.ActiveSet.DOB, out panchangData);

                value = panchangData[4].ToString();
                entry = "Panchangam365#Moon.Nakshatra.Charan#No" + "#" + value;
                table.Add(index, entry);
                index++;
                entry += "#Values#";

                FormatClockTime(panchangData[5], out value);
                entry = "Panchangam365#Degree.Moon#Deg" + "#" + value;
                table.Add(index, entry);
                index++;
                entry += "#Values#";

                // The stored index is reported one higher; for example 0 is written as "1".
                value = Convert.ToString(panchangData[9] + 1);
                entry = "Panchangam365#Sun.Nakshatra.Index#No" + "#" + value;
                table.Add(index, entry);
                index++;
                entry += "#Values#";

                FormatClockTime(panchangData[10], out value);
                entry = "Panchangam365#Sun.Nakshtra#Deg" + "#" + value;
                table.Add(index, entry);
                index++;
                entry += "#Values#";

                value = Convert.ToString(panchangData[12] + 1);
                entry = "Panchangam365#Moon.Nakshatra.Index#No" + "#" + value;
                table.Add(index, entry);
                index++;
                entry += "#Values#";

                FormatClockTime(panchangData[13], out value);
                entry = "Panchangam365#Moon.Nakshatra#Deg" + "#" + value;
                table.Add(index, entry);
                index++;
                entry += "#Values#";

                value = Convert.ToString(panchangData[15] + 1);
                entry = "Panchangam365#Ahargana.Nakshatra.Index#No" + "#" + value;
                table.Add(index, entry);
                index++;
                entry += "#Values#";

                FormatClockTime(panchangData[16], out value);
                entry = "Panchangam365#Ahargana.Nakshatra#Deg" + "#" + value;
                table.Add(index, entry);
                index++;

                // Wrapping to 30 keeps only the position inside the current sign; 47.5 becomes
                // 17.5.
                sunRiseDegree = Astronomy.Modulo(sunRiseDegree, 30);
                FormatClockTime(sunRiseDegree, out value);
                entry = "Panchangam365#Sun.Combust.Degree#Deg" + "#" + value;
                table.Add(index, entry);
                index++;

                moonRiseDegree = Astronomy.Modulo(moonRiseDegree, 30);
                FormatClockTime(moonRiseDegree, out value);
                entry = "Panchangam365#Moon.Combust.Degree#Deg" + "#" + value;
                table.Add(index, entry);
                index++;

                // When the try block succeeds, the array holds 53 rows in insertion order: 24 for
                // modes 0 to 5, 10 for modes 6 and 7, and 19 single rows.
                values = new string[table.Count];
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = table[i].ToString();
                }
            }
            catch (Exception)
            {
                // Any exception, including a duplicate key in the table, replaces the whole result
                // with the single error entry.
                values = new string[1];
                values[0] = errorValue;
            }
            return values;
        }
    }
}
