/*
 * Calendar routines for the Panchang class that read and write its shared instance fields and
 * several global settings on GlobalFunction, so results depend on call order. A transit search
 * finds up to ten start/end pairs within two years by refining from alternating 0/180 transits. An
 * eclipse lookup copies at most ten rows from a database query. A day-by-day tithi walk fills ten
 * rows starting at a sunrise and leaves month, paksha and year values in fields. A month grid runs
 * CallAfterCalanderChange for every day under six calendar modes and joins the results into one
 * table.
 */
using System;
using System.Collections;
using System.Data;

namespace DallaRa
{
	public partial class Panchang
	{
        #region Public Methods
        /// <summary>
        /// Fills pStart and pEnding with up to ten day-number pairs between piday and two years
        /// later. Unused slots stay 0, and any exception ends the search, keeping the pairs found
        /// so far.
        /// </summary>
        public void CallKrantiSamya(DtType piday, out double[] pStart, out double[] pEnding)
        {
            pStart = new double[10];
            pEnding = new double[10];
            // Saved so the finally block can restore the global ayanamsa index, including on the
            // early return after the tenth pair and after an exception.
            byte lastayanamsa = GlobalFunction.OptAyanamsaIndex;
            try
            {
                MuTransit tr = new MuTransit();
                Astronomy ayana = new Astronomy();
                DtType StartDay = new DtType();
                DtType EndDay = new DtType();
                double stime, eTime;
                TmType tmKamm = new TmType();
                int i;
                int j = 0;

                // Midnight is used for both the start and the end day numbers.
                tmKamm.Hour = 0;
                tmKamm.Minute = 0;
                tmKamm.Second = 0;

                StartDay.Day = piday.Day;
                StartDay.Month = piday.Month;
                StartDay.Year = piday.Year;

                // Example: 29 Feb 2024 plus two years gives 28 Feb 2026, because DateTime.AddYears
                // clamps to the last valid day of the month.
                DateTime dt = new DateTime(piday.Year, piday.Month, piday.Day);
                dt = dt.AddYears(2);

                EndDay.Day = dt.Day;
                EndDay.Month = dt.Month;
                EndDay.Year = dt.Year;

                stime = tr.CalcDays(StartDay, tmKamm);
                eTime = tr.CalcDays(EndDay, tmKamm);

                // All transit and latitude calls below run under ayanamsa index 4, not the user's
                // choice.
                GlobalFunction.OptAyanamsaIndex = 4;

                double EndTime = 0;
                double StartTime = 0;
                double tDay;
                double transitDay;
                double SunMoon;
                double paydeg, paydeg2;
                double decl1, latit, decl2, latit2;
                double rejm2, rejSun;
                double diff, oldDiff = 0;
                bool found;


                tDay = stime;
                // Starting a tenth of a day early lets a transit close to midnight of the start
                // day still be found.
                tDay -= .1;

                paydeg = ayana.CalcDegreePanchang(SunType.Sun, tDay);
                paydeg2 = ayana.CalcDegreePanchang(SunType.Moon, tDay);

                // Picks which target, 0 or 180, is searched first from the sum of the Sun and Moon
                // longitudes. The loop then alternates between the two.
                SunMoon = Astronomy.Modulo((paydeg + paydeg2), 180);
                if (SunMoon < 180)
                    SunMoon = 180;
                else
                    SunMoon = 0;

                // transitDay is the next moment the searched quantity reaches SunMoon, and each
                // later search starts from the previous transit.
                transitDay = tr.GetReqCalculateTransit(tDay, SunMoon, 4, (short)Transit.Tropicpar);
                while (tDay < eTime)
                {
                    tDay = transitDay;
                    found = false;
                    // Newton-style refinement of the start time. f = latit2 - latit - tempRav is
                    // driven to zero by stepping tDay by -f / rejm2, so rejm2 serves as the Moon's
                    // rate per day. Example: f = 0.3 and rejm2 = 0.25 move tDay back 1.2 days. At
                    // most 20 steps are taken.
                    for (i = 0; i < 20; i++)
                    {
                        tr.GetDeclination_Ascension(tDay, CelesType.Sun, out latit, out decl1, out rejSun);
                        tr.GetDeclination_Ascension(tDay, CelesType.Moon, out latit2, out decl2, out rejm2);
                        // For the 0 target, the Sun's latitude enters with the opposite sign.
                        if (SunMoon == 0) latit = -latit;
                        double tempRav;
                        // The ±0.5 offset depends on whether the Moon's second output lies
                        // strictly between 90 and 270.
                        if (decl2 > 90 && decl2 < 270)
                            tempRav = (double).5;
                        else
                            tempRav = -.5;

                        diff = Math.Abs(latit2 - latit - tempRav);
                        if (diff < .0001)
                        {
                            found = true;
                            break;
                        }
                        // The first error, floored at 1, becomes the bound. Any later error above
                        // it abandons this transit with found still false. The bound is not
                        // tightened after the first step.
                        if (i == 0)
                        {
                            oldDiff = Math.Abs(latit2 - latit - tempRav);
                            if (oldDiff < 1) oldDiff = 1;
                        }
                        else if (oldDiff < Math.Abs(latit2 - latit - tempRav))
                            break;
                        tDay = (-(latit2 - latit - tempRav) / rejm2 + tDay);
                    }

                    if (found)
                    {
                        StartTime = tDay;

                        // The end search restarts from the same transit but uses +tempRav where
                        // the start used -tempRav.
                        tDay = transitDay;
                        found = false;
                        for (i = 0; i < 20; i++)
                        {
                            tr.GetDeclination_Ascension(tDay, CelesType.Sun, out latit, out decl1, out rejSun);
                            tr.GetDeclination_Ascension(tDay, CelesType.Moon, out latit2, out decl2, out rejm2);

                            if (SunMoon == 0) latit = -latit;

                            double tempRav;
                            if (decl2 > 90 && decl2 < 270)
                                tempRav = (double).5;
                            else
                                tempRav = -.5;


                            diff = Math.Abs(latit2 - latit + tempRav);
                            if (diff < .0001)
                            {
                                found = true;
                                break;
                            }
                            if (i == 0)
                            {
                                oldDiff = Math.Abs(latit2 - latit + tempRav);
                                if (oldDiff < 1) oldDiff = 1;
                            }
                            else if (oldDiff < Math.Abs(latit2 - latit + tempRav))
                                break;
                            tDay = (-(latit2 - latit + tempRav) / rejm2 + tDay);
                        }

                        if (found)
                        {
                            EndTime = tDay;
                            // A pair is kept only if the end is not before the start and the two
                            // are at most 3 days apart, so j counts accepted pairs only.
                            if ((EndTime >= StartTime))
                                if (Math.Abs(EndTime - StartTime) <= 3)
                                {
                                    pStart[j] = StartTime;
                                    pEnding[j] = EndTime;
                                    j++;
                                }
                            // Stops once all ten slots are filled.
                            if (j > 9) return;
                        }
                    }

                    if (SunMoon == 0)
                        SunMoon = 180;
                    else
                        SunMoon = 0;

                    // The next search starts from the previous transit, not from the refined
                    // times.
                    transitDay = tr.GetReqCalculateTransit(transitDay, SunMoon, 4, (short)Transit.Tropicpar);
                    tDay = transitDay;
                }
                return;
            }
            catch (Exception)
            {
                return;
            }
            finally
            {
                GlobalFunction.OptAyanamsaIndex = lastayanamsa;
            }
        }

        /// <summary>
        /// Returns at most ten eclipse rows dated on or before piday, newest first. On any
        /// exception it returns whatever rows were added, possibly none.
        /// </summary>
        public DataTable CallEclipse(DtType piday)
        {
            DataTable dt = new DataTable();
            DataTable lunderarvar = new DataTable();
            try
            {
                DtType day = new DtType();
                day.Day = piday.Day;
                day.Month = piday.Month;
                day.Year = piday.Year;
                TmType xlndrtob = new TmType();
                xlndrtob.Hour = 0;
                xlndrtob.Minute = 0;
                xlndrtob.Second = 0;
                Astronomy xastro = new Astronomy();
                // These global settings are changed here and not restored.
                GlobalFunction.ActiveSet.OptSunRise = false;
                GlobalFunction.Lmt1 = 10964;
                // Day number of piday at midnight, compared against the table's xDAY column.
                double xlndrgeodays = xastro.Days(day, xlndrtob);
                // The invariant culture keeps a dot as the decimal separator whatever the machine
                // locale. The query allows 100 rows, but only the first ten are copied.
                string Str = "Select LunarYear,LunarMonth,GlndrDay,HrIndex,SAVATSAR_NAME_UTT eClipsdate FROM Eclipse " + "WHERE xDAY <=" + xlndrgeodays.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + "ORDER BY xDAY DESC LIMIT 100";
                dt = DBModule.GetDataTable(Str, "Eclipse", true);

                DataColumnCollection lundarvars = lunderarvar.Columns;
                // Every column is typed string, so s.no stores i + 1 as text.
                lundarvars.AddRange(new DataColumn[] { new DataColumn("s.no", typeof(string)), new DataColumn("LunarYear", typeof(string)), new DataColumn("LunarMonth", typeof(string)), new DataColumn("GlndrDay", typeof(string)), new DataColumn("HrIndex", typeof(string)), new DataColumn("Eclipsdate", typeof(string)) });
                int i, n;

                n = 10;
                // If fewer than ten rows match, only those are copied; an empty result gives an
                // empty table.
                if (dt.Rows.Count < 10)
                {
                    n = dt.Rows.Count;
                }
                for (i = 0; i < n; i++)
                {
                    DataRow xrow = lunderarvar.NewRow();

                    xrow["s.no"] = i + 1;
                    // Only s.no, LunarYear, GlndrDay and Eclipsdate are assigned, so LunarMonth
                    // and HrIndex keep DBNull.
                    xrow["LunarYear"] = dt.Rows[i]["LunarYear"];
                    xrow["GlndrDay"] = dt.Rows[i]["GlndrDay"];
                    // The query aliases the column as eClipsdate. DataTable column lookup ignores
                    // case when unambiguous, so Eclipsdate finds it.
                    xrow["Eclipsdate"] = dt.Rows[i]["Eclipsdate"];
                    lunderarvar.Rows.Add(xrow);
                }
            }
            catch (Exception)
            { }
            return lunderarvar;
        }




        /// <summary>
        /// Fills ten rows of {day, weekday, month-1, paksha-1, tithi, tithi at sunrise+2.4h} plus
        /// each row's tithi end time. It also sets fields such as masa, paksha, adhikMasaFlag,
        /// samvatYear, shakaYear and TrDaysToAdd. Exceptions are swallowed and leave the arrays
        /// partly filled.
        /// </summary>
        public void CallPanchJainTithi(DtType piday, out short[][] pDayArr, out double[] pEnding)
        {
            Astronomy ast = new Astronomy();
            double remaining, tithi, remaningtithi;
            double tempTithi;
            double hindutiming = 0, hindutime = 0;
            float dayt = (float)12, tint = (float)3;
            short tithirem = 0;
            short tithiArithDay;
            short dayTithi;
            ushort rxchakra, k = 0;

            pEnding = new double[10];
            pDayArr = new short[10][];

            for (k = 0; k < 10; k++)
            {
                pDayArr[k] = new short[6];
            }
            try
            {
                // TrDaysToAdd counts the civil days the loop below advances.
                TrDaysToAdd = 0;
                GlobalFunction.ActiveSet.OptSunRise = false;
                GlobalFunction.Lmt1 = 10964;

                sunRiseTime = ast.Days(piday, PanchtxtTime);

                weekDay = (short)Astronomy.Modulo(sunRiseTime + GlobalFunction.ActiveSet.dZone / 360 - 1, 7);

                sunRiseTime = ast.SunRise(sunRiseTime);

                SunDeg = ast.CalcDegreePanchang(SunType.Sun, sunRiseTime);
                MonDeg = ast.CalcDegreePanchang(SunType.Moon, sunRiseTime);

                // Example: an elongation of 100° gives floor(8.33) + 1 = 9, so the value ranges
                // from 1 to 30.
                tithiArithDay = (short)(Math.Floor(Astronomy.Modulo((MonDeg - SunDeg), 360) / 12) + 1);

                tithi = Astronomy.Modulo((MonDeg - SunDeg), 360);

                // The elongation is made signed so the search below moves toward the nearest new
                // moon.
                if (tithi > 180) tithi -= 360;

                tempTithi = sunRiseTime;

                // Steps back by elongation × 29.5 / 360 days, so 100° moves about 8.2 days. It
                // stops when |elongation| < 0.0001 or after ten steps, leaving SunDeg at that new
                // moon.
                for (k = 1; k <= 10; k++)
                {
                    tempTithi -= (tithi * 29.5 / 360);
                    SunDeg = ast.CalcDegreePanchang(SunType.Sun, tempTithi);
                    MonDeg = ast.CalcDegreePanchang(SunType.Moon, tempTithi);
                    tithi = MonDeg - SunDeg;
                    if (tithi > 180)
                        tithi -= 360;
                    else
                    {
                        if (tithi < -180)
                            tithi = tithi + 360;
                    }

                    if (Math.Abs(tithi) < 0.0001)
                        break;
                }

                // Sign index 0 to 11 of the Sun at the new moon found above.
                tithi = Math.Floor((SunDeg / 30));

                adhikMasaFlag = 0;
                remaining = SunDeg - (tithi * 30);

                // When the Sun is past 27° of its sign, the previous new moon is also found; the
                // starting value of 360 makes the first step 29.5 days back. If the Sun is in the
                // same sign at both new moons, adhikMasaFlag becomes 1.
                if (remaining > 27)
                {

                    remaningtithi = 360;

                    for (k = 1; k <= 10; k++)
                    {
                        tempTithi -= (remaningtithi * 29.5 / 360);
                        SunDeg = ast.CalcDegreePanchang(SunType.Sun, tempTithi);
                        MonDeg = ast.CalcDegreePanchang(SunType.Moon, tempTithi);
                        remaningtithi = MonDeg - SunDeg;
                        if (remaningtithi > 180)
                        {
                            remaningtithi -= 360;
                        }
                        else
                        {
                            if (remaningtithi < -180)
                                remaningtithi = remaningtithi + 360;
                        }

                        if (Math.Abs(remaningtithi) < 0.0001)
                            break;
                    }

                    remaningtithi = Math.Floor((SunDeg / 30));
                    if (tithi == remaningtithi)
                    {
                        adhikMasaFlag = 1;
                    }
                }

                // Example: tithiArithDay 9 gives 0 and tithiArithDay 16 gives 1, before the
                // increment below.
                paksha = (short)Math.Floor((tithiArithDay / 15d));

                // Example: sign index 11 gives (12 % 12) = 0, and masa++ makes it 1, so masa ends
                // in the range 1 to 12.
                masa = (short)((tithi + 1) % 12);
                CallForSamvat(piday, out samvatYear);
                masa++;
                paksha++;
                // Example: samvatYear 2080 gives shakaYear 1945.
                shakaYear = samvatYear - 135;

                dayt = 12F;
                tint = 3;
                // The first row adds 1 to this, so 8 becomes 9; tithiArithDay 16 gives 15, which
                // becomes 1.
                tithirem = (short)(tithiArithDay - 1);
                // Tithi index whose end is sought next. Tithi 30 wraps to 0, so its end target is
                // 0°.
                remaningtithi = Astronomy.Modulo(tithiArithDay, 30);

                // tithi now holds the time when the elongation reaches remaningtithi × 12°, the
                // end of the current tithi. Example: tithiArithDay 9 targets 108°.
                tithi = CalculateTransit(sunRiseTime, remaningtithi * 12, 3, (short)Transit.Tropicpar);
                hindutiming = BdltoDou(ref tithi);

                rxchakra = 0;
                k = 0;

                for (k = 0; k < 10; k++)
                {
                    // On a new civil day, finds the next sunrise and the moment 2.4 hours (0.1
                    // day) after sunrise at which column 5 is sampled.
                    if (rxchakra == 0)
                    {
                        nextSunRiseTime = ast.SunRise(sunRiseTime + 1.5);

                        hindutime = sunRiseTime + System.Convert.ToDouble(2.4000000000000004) / 24;
                    }
                    pDayArr[k][0] = (short)piday.Day;
                    pDayArr[k][1] = weekDay;
                    // After the first row, the month advances when the row's tithi is 16, the
                    // first of the second half.
                    if (k > 0)
                        if (remaningtithi == 16)
                        {
                            masa = (short)(((masa % 12) + 1));
                        }
                    pDayArr[k][2] = (short)(masa - 1);
                    // Tithis 16 to 30 (30 held as 0) are paksha 2.
                    if (remaningtithi > 15 || remaningtithi == 0)
                        paksha = 2;
                    else
                        paksha = 1;

                    pDayArr[k][3] = (short)(paksha - 1);
                    tithirem = (short)(((tithirem % 15) + 1));
                    pDayArr[k][4] = tithirem;

                    SunDeg = ast.CalcDegreePanchang(SunType.Sun, hindutime);
                    MonDeg = ast.CalcDegreePanchang(SunType.Moon, hindutime);
                    // Example: an elongation of 200° gives floor 16, then 16 mod 15 + 1 = 2.
                    dayTithi = (short)(Math.Floor((Astronomy.Modulo((MonDeg - SunDeg), 360) / 12)));
                    dayTithi = (short)(Astronomy.Modulo(dayTithi, 15) + 1);
                    pDayArr[k][5] = dayTithi;

                    // If the tithi ends before the next sunrise, its end time is recorded and the
                    // search moves on. If the following tithi also ends before that sunrise,
                    // rxchakra becomes 1 and the next row stays on the same civil day.
                    if (tithi < nextSunRiseTime)
                    {
                        AscdeltoDou(ref hindutiming);

                        pEnding[k] = hindutiming;
                        sunRiseTime = tithi;
                        tithirem = (short)(remaningtithi);
                        remaningtithi = Astronomy.Modulo(remaningtithi + 1, 30);
                        tithi = CalculateTransit(sunRiseTime, remaningtithi * dayt, (short)tint, (short)Transit.Tropicpar);
                        hindutiming = BdltoDou(ref tithi);

                        if (tithi < nextSunRiseTime)
                            rxchakra = 1;
                        else rxchakra = 0;
                    }
                    else
                    {
                        // No tithi ends today, so the ending is 0. Decrementing tithirem makes the
                        // next row's increment repeat the same tithi number on the next day.
                        pEnding[k] = 0;
                        rxchakra = 0;
                        tithirem--;
                    }

                    // Moves to the next civil day only when no second tithi is pending today.
                    if (rxchakra == 0)
                    {
                        piday = ast.AddDays(piday, 1);
                        TrDaysToAdd++;
                        weekDay = (short)((weekDay + 1) % 7);
                        sunRiseTime = nextSunRiseTime;

                    }
                }
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Builds one row per day of a one-month span with two values from CallAfterCalanderChange
        /// for each of six calendar modes, plus a running weekday.
        /// </summary>
        public DataTable CallPanchCalendar(DtType piday)
        {
            Hashtable sjiLumidayMun = new Hashtable();
            Hashtable ccharda = new Hashtable();
            Hashtable kbilda = new Hashtable();
            Hashtable chevpa = new Hashtable();
            Hashtable gyNath = new Hashtable();
            Hashtable sbilda = new Hashtable();
            Hashtable ympila = new Hashtable();
            Hashtable yekadashi = new Hashtable();
            Hashtable chanw = new Hashtable();
            Hashtable No1 = new Hashtable();
            Hashtable amus = new Hashtable();
            Hashtable aspad = new Hashtable();
            int ENDTIME_KHASAK = 0;
            int indexnum, jainTithi, jpks, jpks2, pangScgmntTithi;
            byte tempJainPref = GlobalFunction.OptCalanderMode;
            DataTable dt6x = new DataTable();
            DataColumnCollection dtColumns = dt6x.Columns;
            dtColumns.AddRange(new DataColumn[] { new DataColumn(("s.no"), typeof(Int32)), new DataColumn("StartingDayOfWeek", typeof(Int32)), new DataColumn("Ekam", typeof(Int32)), new DataColumn("Abiju", typeof(Int32)), new DataColumn("Bihujg", typeof(Int32)), new DataColumn("Beetu", typeof(Int32)), new DataColumn("Chovde", typeof(Int32)), new DataColumn("shoud", typeof(Int32)), new DataColumn("Favnum", typeof(Int32)), new DataColumn("Amabus", typeof(Int32)), new DataColumn("Aspadiva", typeof(Int32)), new DataColumn("Adbile", typeof(Int32)), new DataColumn("Chobivodi", typeof(Int32)), new DataColumn("chodsa", typeof(Int32)) });
            DateTime today = new DateTime(piday.Year, piday.Month, piday.Day);

            // Example: 15 Jan to 15 Feb gives 31 rows. From 31 Jan, AddMonths clamps to the end of
            // February, giving 28 or 29.
            DateTime tomarrw = today.AddMonths(1);
            int diff2 = tomarrw.Subtract(today).Days;

            //----------------------------------------
            // Reset Just in case user sets other prefs
            GlobalFunction.ActiveSet.OptSunRise = false;
            GlobalFunction.Lmt1 = 10964;

            // Noon time of day, used for the weekday of the start date below.
            bakTOB.Hour = 12;
            bakTOB.Minute = 0;
            bakTOB.Second = 0;
            Astronomy aAyn = new Astronomy();
            int enddt = 0;
            //Day 1 to 30
            for (int k = 0; k < 6; k++)
            {
                // Each pass sets the global calendar mode before the per-day calls.
                GlobalFunction.OptCalanderMode = (byte)k;
                enddt = 0;
                for (int l = 0; l < diff2; l++)
                {
                    // Of its outputs, only ENDTIME_KHASAK and jpks2 are kept.
                    CallAfterCalanderChange(piday, out jpks, out jpks2, out jainTithi, out indexnum, out ENDTIME_KHASAK, out pangScgmntTithi);
                    if (k == 0)
                    {
                        // Each mode has its own pair of tables, and enddt restarts at 0, so the
                        // keys 0 to diff2-1 are unique and Hashtable.Add does not throw.
                        sjiLumidayMun.Add(enddt, ENDTIME_KHASAK); ccharda.Add(enddt, jpks2);
                        enddt++;
                    }
                    else if (k == 1)
                    {
                        kbilda.Add(enddt, ENDTIME_KHASAK); chevpa.Add(enddt, jpks2);
                        enddt++;
                    }
                    else if (k == 2)
                    {
                        gyNath.Add(enddt, ENDTIME_KHASAK); sbilda.Add(enddt, jpks2);
                        enddt++;
                    }
                    else if (k == 3)
                    {
                        ympila.Add(enddt, ENDTIME_KHASAK); yekadashi.Add(enddt, jpks2);
                        enddt++;
                    }
                    else if (k == 4)
                    {
                        chanw.Add(enddt, ENDTIME_KHASAK); No1.Add(enddt, jpks2);
                        enddt++;
                    }
                    else if (k == 5)
                    {
                        amus.Add(enddt, ENDTIME_KHASAK); aspad.Add(enddt, jpks2);
                        enddt++;
                    }
                    piday = aAyn.AddDays(piday, 1);
                }
                // Resets piday to the start date so the next mode covers the same days.
                piday.Year = today.Year;
                piday.Month = today.Month;
                piday.Day = today.Day;
            }
            // The caller's calendar mode is restored after all six passes.
            GlobalFunction.OptCalanderMode = tempJainPref;

            sunRiseTime = aAyn.Days(piday, bakTOB);

            // Weekday of the start date, computed with the same formula as the tithi routine but
            // at noon.
            weekDay = (short)Astronomy.Modulo(sunRiseTime + GlobalFunction.ActiveSet.dZone / 360 - 1, 7);

            for (int i = 0; i < diff2; i++)
            {
                DataRow xrow = dt6x.NewRow();
                xrow["s.no"] = (i + 1);
                xrow["StartingDayOfWeek"] = weekDay;
                // Int keys box to values equal to the keys added. A missing key returns null,
                // which Convert.ToInt32 turns into 0.
                xrow["Ekam"] = System.Convert.ToInt32(sjiLumidayMun[i]);
                xrow["Abiju"] = System.Convert.ToInt32(ccharda[i]);
                xrow["Bihujg"] = System.Convert.ToInt32(kbilda[i]);
                xrow["Beetu"] = System.Convert.ToInt32(chevpa[i]);
                xrow["Chovde"] = System.Convert.ToInt32(gyNath[i]);
                xrow["shoud"] = System.Convert.ToInt32(sbilda[i]);
                xrow["Favnum"] = System.Convert.ToInt32(ympila[i]);
                xrow["Amabus"] = System.Convert.ToInt32(yekadashi[i]);
                xrow["Aspadiva"] = System.Convert.ToInt32(chanw[i]);
                xrow["Adbile"] = System.Convert.ToInt32(No1[i]);
                xrow["Chobivodi"] = System.Convert.ToInt32(amus[i]);
                xrow["chodsa"] = System.Convert.ToInt32(aspad[i]);
                dt6x.Rows.Add(xrow);
                // The weekday wraps from 6 back to 0.
                weekDay = (short)((weekDay + 1) % 7);
            }
            return dt6x;
        }
        #endregion
	}
}
