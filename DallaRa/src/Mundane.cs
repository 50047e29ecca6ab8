/*
 * Computes year start points from the active chart's date and fills result tables and prediction
 * text for several mundane charts. CalcStartPointInSun is the shared first step: it reads
 * GlobalFunction.ActiveSet.DOB, lets Panchang set Krit, and CalcBasic then fills Samvat, Sun11_20,
 * prevCouncilSun and Sun21_00, which the chart methods read afterwards. Day numbers are found by
 * short correction loops (CalculateStartDegree, CalculateStartPointCt,
 * CalculateEntryinSaptarsiYoga, CalculateStartDegreeCT) that call Astro.CalcDegree with the body
 * codes SUN and MOON. Several methods write back into ActiveSet (DOB, TOB, Dayan) or call
 * Astro.SetAstroData, so a later call starts from the changed date. The prediction methods read
 * ActiveSet.Nakshatra or Rasi and leave their text in GlobalFunction.gPredictionText.
 */
using System;
using System.Data;

namespace DallaRa
{
	public partial class Mundane
    {
        #region Fields

        /// <summary>
        /// Body codes passed to Astro.CalcDegree; every degree in this class is fetched through one
        /// of these two.
        /// </summary>
        private const int SUN = 1;
        private const int MOON = 2;

        /// <summary>
        /// Derived from Krit in CalcBasic; read by the cloud-snake prediction.
        /// </summary>
        private int Samvat = 0;
        /// <summary>
        /// Assigned by Panchang.CallForSamvat inside CalcStartPointInSun; it is the source of every
        /// day number CalcBasic computes.
        /// </summary>
        private int Krit = 0;
        /// <summary>
        /// Day number at which body SUN stands at 0 degrees, set in CalcBasic; the other Sun fields
        /// and most searches start from it plus an offset.
        /// </summary>
        private double Sun11_20 = 0;
        /// <summary>
        /// Day number at which body SUN stands at 66.67 degrees, set in CalcBasic and used as the
        /// moment of the CallArdraEntry table.
        /// </summary>
        private double Sun21_00 = 0;
        /// <summary>
        /// These remain 0 until CallGetSunDeg runs; CalcStambh also writes Sun03_08.
        /// </summary>
        private double Sun03_08 = 0;
        private double Sun15_20 = 0;
        private double Sun21_26 = 0;
        private double Sun27_02 = 0;
        private double Sun03_08_07_06 = 0;
        private double Sun09_14_13_12 = 0;
        private double Sun27_02_01_00 = 0;
        /// <summary>
        /// SUN/MOON meeting day found by stepping back from Sun11_20 in CalcBasic.
        /// </summary>
        private double prevCouncilSun = 0;
        /// <summary>
        /// Shared calculator instance; SetAstroData and the degree calls on it work from ActiveSet.
        /// </summary>
        private Astronomy Astro = new Astronomy();
        private DtType datetype = new DtType();

        /// <summary>
        /// Index lists into ActiveSet.Nakshatra; together they name positions 1 to 9, each exactly
        /// once, so summing matches over both lists covers all nine positions.
        /// </summary>
        byte[] iLambaHasta = new byte[] {1,3,7,8,9};
        byte[] iLaghuHasta = new byte[] { 2,4,5,6};
                
        #endregion

        #region General Purpose

        /// <summary>
        /// Finds the day when codes SUN and MOON share a degree near sunrise of the DOB day, checks
        /// whether, when that meeting lies late in a 30-degree sign, the meeting one month earlier
        /// sat in the same sign, and adjusts a year count from it. Panchang.CallForSamvat then
        /// assigns Krit and CalcBasic derives the remaining fields, so this must run before
        /// anything reads Krit, Samvat, Sun11_20, Sun21_00 or prevCouncilSun.
        /// </summary>
        private void CalcStartPointInSun()
        {
            TmType TOB;  //Time of Birth
            short i = 0;
            double Sundif,Sunday;
            double nextSunDif, tt, solarMonth, sunInSign;
            short Gana = 0;
            
            // The DOB date is evaluated at noon; the clock time of the chart is not used here.
            TOB.Hour = 12;
            TOB.Minute = 0;
            TOB.Second = 0;
            //Calculate the start point of the samvatsar

            datetype.Day = GlobalFunction.ActiveSet.DOB.Day;
            datetype.Month = GlobalFunction.ActiveSet.DOB.Month;
            datetype.Year = GlobalFunction.ActiveSet.DOB.Year;
            GlobalFunction.Lmt1 = 10964.00;
            short iYear;
            // Astro.Days turns the date and noon time into a day number, and SunRise moves it to
            // that day's sunrise.
            double dDay = Astro.Days(datetype, TOB);

            dDay = Astro.SunRise(dDay);

            double PlanetDegree = Astro.CalcDegree(SUN, dDay);

            double SunDegree = Astro.CalcDegree(MOON, dDay);

            // Gana is the 12-degree step of the MOON code ahead of the SUN code: a gap of 100
            // degrees gives floor(100 / 12) = 8, and the range is 0 to 29.
            Gana = (short)System.Math.Floor((double)Astronomy.MyMod((SunDegree - PlanetDegree), 360.00) / 12);

            Sundif = Astronomy.MyMod((SunDegree - PlanetDegree), 360.00);

            // Values above 180 are shifted down by 360 so the search below heads for the nearer
            // meeting, forward in time when the value turns negative.
            if (Sundif > 180)
            {
                Sundif = Sundif - 360;
            }

            //*** initialized the presentday as the present sun time

            Sunday = dDay;

            // Each pass moves Sunday back by the current gap at 29.5 days per 360 degrees and
            // recomputes it: a gap of 24 degrees steps back 24 × 29.5 / 360 ≈ 1.97 days. The loop
            // stops after 10 passes or once the gap is under 0.0001 degree.
            for (i = 1; i <= 10; i++)
            {
              Sunday = Sunday - ((Sundif * 29.5)/360);
              PlanetDegree = Astro.CalcDegree(SUN, Sunday);
              SunDegree = Astro.CalcDegree(MOON, Sunday);
              Sundif = SunDegree - PlanetDegree;

              if (Sundif > 180)
                Sundif = Sundif - 360;
              else if (Sundif < -180)
                Sundif = Sundif + 360;

              if (Math.Abs(Sundif) < 0.0001) break;
            }

            // Sign index of body SUN at the meeting day: degree 58 gives floor(58 / 30) = 1.
            solarMonth = System.Math.Floor(PlanetDegree / 30);

            /****** Now adjust samvat to the check the exact Panchang ******/
            short bhramsFlag = 0;

            sunInSign = PlanetDegree - solarMonth * 30;

            // sunInSign is the degree inside that sign; degree 58 leaves 28, which is above 27, so
            // the earlier meeting is also located.
            if (sunInSign > 27) 
            {
                // Starting from 360 makes the first step exactly 29.5 days back, so the loop
                // refines the meeting about one month earlier rather than the one just found.
                nextSunDif = 360;

                for (i = 1; i <= 10; i++)
                {
                    Sunday = Sunday - ((nextSunDif*29.5)/360);
                    PlanetDegree = Astro.CalcDegree(SUN, Sunday);
                    SunDegree =  Astro.CalcDegree(MOON, Sunday);
                    nextSunDif = SunDegree - PlanetDegree;

                    if (nextSunDif > 180)

                        nextSunDif = 360 - nextSunDif;

                    else if (nextSunDif < -180)
                        nextSunDif = nextSunDif + 360;

                    if (Math.Abs(nextSunDif) < 0.0001) break;
                }

                tt = System.Math.Floor(PlanetDegree/30);

                // bhramsFlag is 1 only when that earlier meeting lies in the same sign; it matters
                // only for the Krit adjustment below.
                if (solarMonth == tt) bhramsFlag = 1;
            }

           

            // Gana 0 to 14 gives 0 and 15 to 29 gives 1, so this tells which half of the 30 steps
            // the sunrise falls in.
            short sun15_20 = (short)Math.Floor((double)Gana /15);
            // Next sign index with 11 wrapping to 0: solarMonth 11 gives lunarMonth 0, solarMonth
            // 5 gives 6.
            short lunarMonth = (short)((solarMonth +1)%12);

            iYear = (short) GlobalFunction.ActiveSet.DOB.Month;

            // Base count: DOB year 2000 gives 2057; the three conditions that follow subtract or
            // add one.
            Krit = GlobalFunction.ActiveSet.DOB.Year + 57;

            if (iYear < 6 && lunarMonth>6) 			
                Krit=Krit-1;

            if (lunarMonth == 0 && sun15_20 ==1 )
                Krit=Krit-1;

            if ( lunarMonth == 0 && sun15_20 == 1 && bhramsFlag ==1 ) 
                Krit=Krit+1;

            Panchang p = new Panchang();
            // CallForSamvat assigns Krit through its out parameter, so the Krit that CalcBasic and
            // the callers read is the value Panchang produces for datetype.
            p.CallForSamvat(datetype, out Krit);
            // Must come after Krit is assigned, since every field CalcBasic fills is derived from
            // Krit.
            CalcBasic();
            
        }//CalcStartPointInSun()

        /// <summary>
        /// Derives Samvat and the base day numbers from Krit: Sun11_20 is the day body SUN reaches
        /// 0 degrees, prevCouncilSun the SUN/MOON meeting found by stepping back from it, and
        /// Sun21_00 the day SUN reaches 66.67 degrees.
        /// </summary>
        private void CalcBasic()
        {
            // Example: Krit 2057 gives Samvat 1922.
            Samvat = Krit - 135;

            // First guess for the search: Krit 2057 gives day 105, and each further year adds
            // 365.2563 days.
            double dday = (Krit - 2057) * 365.2563 + 105;

            double sunfirstpoint = 000;
            Sun11_20 = CalculateStartDegree(dday, sunfirstpoint);

            prevCouncilSun = CalculateStartPointCt(Sun11_20);

            // 67.64005555555556 is 66.66666666666667 × 365.2563 / 360, the days SUN needs to move
            // that many degrees, so the search starts close to its target.
            dday = Sun11_20 + 67.64005555555556;

            sunfirstpoint = 66.66666666666667;

            Sun21_00 = CalculateStartDegree(dday, sunfirstpoint);
        }//CalcBasic()

        /// <summary>
        /// Builds the six-column table for the year chakra. Row 0 carries Krit, rows 1 and 2 carry
        /// (Krit + 9) mod 60 under two column keys, and the rows with RESULTNO 1 to 10 each carry
        /// an index from CalcBasicFirstPt with the day number it came from. As a side effect it
        /// stores the remaining Sun fields, each from its own CalculateStartDegree search.
        /// </summary>
        public void CallGetSunDeg(out DataTable CouncilDT, byte currentLangCode)
        {
            GlobalFunction.SetLanguageChanges(currentLangCode);
            //*** Get Sun Degree ( Chaitri Shukla Pratipad - Pro-rohitaksh) ***/
            CalcStartPointInSun();

            CouncilDT = new DataTable();

            DataColumnCollection col = CouncilDT.Columns;

            // Every row below writes these same six column names; RESULTNO marks a row's place
            // among the ten day rows, and 0 marks the header rows.
            col.AddRange(new DataColumn[6] {
				new DataColumn(ENTERS.CALCULATIONRESULT.ahw(), typeof(string)),
				new DataColumn(ENTERS.CODEINDEX.ahw(), typeof(int)),
				new DataColumn(ENTERS.RESULTNO.ahw(), typeof(int)),
				new DataColumn(ENTERS.DEGREE.ahw(), typeof(double)),
				new DataColumn(ENTERS.TABLENAME.ahw(), typeof(string)),
				new DataColumn(ENTERS.COLUMNNAME.ahw(), typeof(string)) });

            // ***initialized the data for samvatsr chakra***
            int iValue = 0;
            // Header row: Krit itself, with zero indices and empty table and column names.
            DataRow topRow = CouncilDT.NewRow();
            topRow[ENTERS.CALCULATIONRESULT.ahw()] = Krit;
            topRow[ENTERS.CODEINDEX.ahw()] = 0;
            topRow[ENTERS.DEGREE.ahw()] = 0;
            topRow[ENTERS.RESULTNO.ahw()] = 0;
            topRow[ENTERS.TABLENAME.ahw()] = string.Empty;
            topRow[ENTERS.COLUMNNAME.ahw()] = string.Empty;
            CouncilDT.Rows.Add(topRow);

            topRow = CouncilDT.NewRow();


            // Example: Krit 2057 gives 2066 mod 60 = 26, stored with CODEINDEX 27; from here on
            // CODEINDEX is the result plus one.
            iValue = Convert.ToInt32(Astronomy.MyMod((Krit + 9), 60));

            topRow[ENTERS.CALCULATIONRESULT.ahw()] = iValue;

            string columnName = ENTERS.SAMVATCHAKRASH10.ahw();

            topRow[ENTERS.CODEINDEX.ahw()] = Convert.ToInt32(iValue + 1);

            topRow[ENTERS.DEGREE.ahw()] = 0;
            topRow[ENTERS.RESULTNO.ahw()] = 0;
            topRow[ENTERS.TABLENAME.ahw()] = ENTERS.SAMVATCHAKRASH.ahw();

            // Rows 1 and 2 hold the same value and table and differ only in the column key.
            topRow[ENTERS.COLUMNNAME.ahw()] = ENTERS.SAMVATCHAKRASH10.ahw();

            CouncilDT.Rows.Add(topRow);

            topRow = CouncilDT.NewRow();
            topRow[ENTERS.CALCULATIONRESULT.ahw()] = iValue;

            topRow[ENTERS.CODEINDEX.ahw()] = Convert.ToInt32(iValue + 1);

            topRow[ENTERS.DEGREE.ahw()] = 0;
            topRow[ENTERS.RESULTNO.ahw()] = 0;
            topRow[ENTERS.TABLENAME.ahw()] = ENTERS.SAMVATCHAKRASH.ahw();

            topRow[ENTERS.COLUMNNAME.ahw()] = ENTERS.SAMVATCHAKRASH11.ahw();

            CouncilDT.Rows.Add(topRow);


            // tdeg is the first-guess day and tfoo the target SUN degree for each
            // CalculateStartDegree call below.
            double tdeg = 0;
            double tfoo = 0;

            string tableName = ENTERS.SAMVATSTHITI.ahw();

            topRow = CouncilDT.NewRow();
            // Only this row adds one with a wrap at 7: an index of 6 becomes 0 and 2 becomes 3.
            iValue = (CalcBasicFirstPt(prevCouncilSun) + 1) % 7;
            topRow[ENTERS.CALCULATIONRESULT.ahw()] = iValue;


            topRow[ENTERS.CODEINDEX.ahw()] = Convert.ToInt32(iValue + 1);
            topRow[ENTERS.DEGREE.ahw()] = prevCouncilSun;

            topRow[ENTERS.RESULTNO.ahw()] = 1;
            topRow[ENTERS.TABLENAME.ahw()] = tableName;
            // columnName still holds the SAMVATCHAKRASH10 key set above; all ten day rows share it
            // and tableName.
            topRow[ENTERS.COLUMNNAME.ahw()] = columnName;
            CouncilDT.Rows.Add(topRow);

            topRow = CouncilDT.NewRow();
            iValue = CalcBasicFirstPt(Sun11_20);
            topRow[ENTERS.CALCULATIONRESULT.ahw()] = iValue;

            topRow[ENTERS.CODEINDEX.ahw()] = Convert.ToInt32(iValue + 1);

            topRow[ENTERS.DEGREE.ahw()] = Sun11_20;
            topRow[ENTERS.RESULTNO.ahw()] = 2;
            topRow[ENTERS.TABLENAME.ahw()] = tableName;
            topRow[ENTERS.COLUMNNAME.ahw()] = columnName;
            CouncilDT.Rows.Add(topRow);

            // Each offset added to Sun11_20 is the target degree × 365.2563 / 360: 90 gives
            // 91.314075, and likewise 240 → 243.5042, 180 → 182.62815, 270 → 273.942225, 330 →
            // 334.818275, 150 → 152.190125 and 120 → 121.7521.
            tdeg = Sun11_20 + 91.314075;
            tfoo = 90;

            Sun03_08 = CalculateStartDegree(tdeg, tfoo);

            topRow = CouncilDT.NewRow();
            iValue = CalcBasicFirstPt(Sun03_08);

            topRow[ENTERS.CALCULATIONRESULT.ahw()] = iValue;

            topRow[ENTERS.CODEINDEX.ahw()] = Convert.ToInt32(iValue + 1);

            topRow[ENTERS.DEGREE.ahw()] = Sun03_08;
            topRow[ENTERS.RESULTNO.ahw()] = 3;
            topRow[ENTERS.TABLENAME.ahw()] = tableName;
            topRow[ENTERS.COLUMNNAME.ahw()] = columnName;
            CouncilDT.Rows.Add(topRow);

            tdeg = Sun11_20 + 243.5042;

            tfoo = 240;

            Sun15_20 = CalculateStartDegree(tdeg, tfoo);

            topRow = CouncilDT.NewRow();
            iValue = CalcBasicFirstPt(Sun15_20);
            topRow[ENTERS.CALCULATIONRESULT.ahw()] = iValue;

            topRow[ENTERS.CODEINDEX.ahw()] = Convert.ToInt32(iValue + 1);

            topRow[ENTERS.DEGREE.ahw()] = Sun15_20;
            topRow[ENTERS.RESULTNO.ahw()] = 4;
            topRow[ENTERS.TABLENAME.ahw()] = tableName;
            topRow[ENTERS.COLUMNNAME.ahw()] = columnName;
            CouncilDT.Rows.Add(topRow);

            topRow = CouncilDT.NewRow();
            // Sun21_00 was already found in CalcBasic, so this row needs no new search.
            iValue = CalcBasicFirstPt(Sun21_00);

            topRow[ENTERS.CALCULATIONRESULT.ahw()] = iValue;

            topRow[ENTERS.CODEINDEX.ahw()] = Convert.ToInt32(iValue + 1);

            topRow[ENTERS.DEGREE.ahw()] = Sun21_00;
            topRow[ENTERS.RESULTNO.ahw()] = 5;
            topRow[ENTERS.TABLENAME.ahw()] = tableName;
            topRow[ENTERS.COLUMNNAME.ahw()] = columnName;
            CouncilDT.Rows.Add(topRow);

            tdeg = Sun11_20 + 182.62815;

            tfoo = 180;

            Sun21_26 = CalculateStartDegree(tdeg, tfoo);

            topRow = CouncilDT.NewRow();
            iValue = CalcBasicFirstPt(Sun21_26);
            topRow[ENTERS.CALCULATIONRESULT.ahw()] = iValue;

            topRow[ENTERS.CODEINDEX.ahw()] = Convert.ToInt32(iValue + 1);

            topRow[ENTERS.DEGREE.ahw()] = Sun21_26;
            topRow[ENTERS.RESULTNO.ahw()] = 6;
            topRow[ENTERS.TABLENAME.ahw()] = tableName;
            topRow[ENTERS.COLUMNNAME.ahw()] = columnName;
            CouncilDT.Rows.Add(topRow);

            tdeg = Sun11_20 + 273.942225;

            tfoo = 270;

            Sun27_02 = CalculateStartDegree(tdeg, tfoo);

            topRow = CouncilDT.NewRow();
            iValue = CalcBasicFirstPt(Sun27_02);

            topRow[ENTERS.CALCULATIONRESULT.ahw()] = iValue;

            topRow[ENTERS.CODEINDEX.ahw()] = Convert.ToInt32(iValue + 1);

            topRow[ENTERS.DEGREE.ahw()] = Sun27_02;
            topRow[ENTERS.RESULTNO.ahw()] = 7;
            topRow[ENTERS.TABLENAME.ahw()] = tableName;
            topRow[ENTERS.COLUMNNAME.ahw()] = columnName;
            CouncilDT.Rows.Add(topRow);

            tdeg = Sun11_20 + 334.81827499999997;
            tfoo = 330;
            Sun03_08_07_06 = CalculateStartDegree(tdeg, tfoo);

            topRow = CouncilDT.NewRow();
            iValue = CalcBasicFirstPt(Sun03_08_07_06);
            topRow[ENTERS.CALCULATIONRESULT.ahw()] = iValue;

            topRow[ENTERS.CODEINDEX.ahw()] = Convert.ToInt32(iValue + 1);

            topRow[ENTERS.DEGREE.ahw()] = Sun03_08_07_06;
            topRow[ENTERS.RESULTNO.ahw()] = 8;
            topRow[ENTERS.TABLENAME.ahw()] = tableName;
            topRow[ENTERS.COLUMNNAME.ahw()] = columnName;
            CouncilDT.Rows.Add(topRow);

            tdeg = Sun11_20 + 152.190125;

            tfoo = 150;

            Sun09_14_13_12 = CalculateStartDegree(tdeg, tfoo);

            topRow = CouncilDT.NewRow();
            iValue = CalcBasicFirstPt(Sun09_14_13_12);

            topRow[ENTERS.CALCULATIONRESULT.ahw()] = iValue;

            topRow[ENTERS.CODEINDEX.ahw()] = Convert.ToInt32(iValue + 1);

            topRow[ENTERS.DEGREE.ahw()] = Sun09_14_13_12;
            topRow[ENTERS.RESULTNO.ahw()] = 9;
            topRow[ENTERS.TABLENAME.ahw()] = tableName;
            topRow[ENTERS.COLUMNNAME.ahw()] = columnName;
            CouncilDT.Rows.Add(topRow);

            tdeg = Sun11_20 + 121.7521;

            tfoo = 120;

            Sun27_02_01_00 = CalculateStartDegree(tdeg, tfoo);

            topRow = CouncilDT.NewRow();
            iValue = CalcBasicFirstPt(Sun27_02_01_00);

            topRow[ENTERS.CALCULATIONRESULT.ahw()] = iValue;

            topRow[ENTERS.CODEINDEX.ahw()] = Convert.ToInt32(iValue + 1);

            topRow[ENTERS.DEGREE.ahw()] = Sun27_02_01_00;
            topRow[ENTERS.RESULTNO.ahw()] = 10;
            topRow[ENTERS.TABLENAME.ahw()] = tableName;
            topRow[ENTERS.COLUMNNAME.ahw()] = columnName;
            CouncilDT.Rows.Add(topRow);
        }//CallGetSunDeg()

        /// <summary>
        /// Returns an integer index from the sunrise of day d: the sunrise day number is shifted by
        /// ActiveSet.dZone / 360 and by −1, taken MyMod 7 and truncated by the cast. Example:
        /// sunrise at 10.3 with dZone 0 gives 9.3 mod 7 = 2.3, returned as 2.
        /// </summary>
        private short CalcBasicFirstPt(double d)
        {
            short i = 0;

            d = Astro.SunRise(d);

            i = (short)Astronomy.MyMod(d + (GlobalFunction.ActiveSet.dZone / 360d) - 1, 7);

            return i;
        }//CalcBasicFirstPt()

        /// <summary>
        /// Returns the day number at which body SUN stands at bbsun degrees, refining tsundeg for
        /// at most 10 passes. Each pass takes how far SUN is short of the target, folds it into a
        /// signed gap and moves the day by gap × 365.2563 / 360, so being 1 degree short advances
        /// it about 1.0146 days. The fold at 180 makes the search go the short way round, which is
        /// why callers pass a first guess near the target.
        /// </summary>
        private double CalculateStartDegree(double tsundeg, double bbsun)
        {
            int i = 0;

            double tSunDif,tbbSun;
       
            for (i = 1; i <= 10; i++)
            {
                double Planetdeg = Astro.CalcDegree(SUN, tsundeg);

                tbbSun = bbsun - Planetdeg;

                tSunDif = (double)Astronomy.MyMod(tbbSun, 360);

                if (tSunDif > 180) tSunDif = tSunDif - 360;

                if (Math.Abs(tSunDif) < 0.0001) break;

                tsundeg = tsundeg + ((tSunDif * 365.2563) / 360);
            }

            return tsundeg;
        }

        /// <summary>
        /// Finds the day when codes MOON and SUN share a degree, starting from tsun. The first step
        /// moves back by the whole MOON-minus-SUN gap at 29.5 days per 360 degrees, so a gap of 90
        /// moves back about 7.4 days; later passes use the recomputed gap and stop after 10 passes
        /// or once it is under 0.0001 degree.
        /// </summary>
        private double CalculateStartPointCt(double tsun)
        {
            double presentsun = Astro.CalcDegree(SUN, tsun);
            double presentmoon = Astro.CalcDegree(MOON, tsun);
            double moonDif = (double)Astronomy.MyMod(presentmoon - presentsun + 0.001, 360);

            for (int i = 1; i <= 10; i++)
            {
                tsun = tsun - ((moonDif * 29.5) / 360);
                presentsun = Astro.CalcDegree(SUN, tsun);
                presentmoon = Astro.CalcDegree(MOON, tsun);
                moonDif = presentmoon - presentsun;

                if (moonDif > 180)
                    moonDif = 360 - moonDif;
                else if (moonDif < -180)
                    moonDif = moonDif + 360;

                if (Math.Abs(moonDif) < 0.0001) break;
            }

            return tsun;
        }

        /// <summary>
        /// Loads day number d into ActiveSet as date and time, clears PlanetDegreeCalcFlag and runs
        /// Astro.SetAstroData on it; the navigation methods use this to move the active chart to a
        /// computed moment.
        /// </summary>
        internal void CalcCouncilBasic(double d)
        {
            GlobalFunction.ActiveSet.DOB.NumToDateType(d);
            GlobalFunction.ActiveSet.TOB.NumToTimeType(d);
            GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
            Astro.SetAstroData();
        }

        /// <summary>
        /// CalcStartPointInSun must run first, since it reads the current DOB and fills
        /// prevCouncilSun.
        /// </summary>
        internal void GoToSamvatStart()
        {
            CalcStartPointInSun();
            CalcCouncilBasic(prevCouncilSun);
        }

        /// <summary>
        /// Same sequence, moving the active chart to Sun11_20 instead.
        /// </summary>
        internal void GoToSunStart()
        {
            CalcStartPointInSun();
            CalcCouncilBasic(Sun11_20);
        }
        #endregion

        #region MERU_PARVAT

        /// <summary>
        /// Returns the day after tsun when MOON leads SUN by councilno × 12 degrees. The first step
        /// uses the unfolded MyMod gap at 29.5 days per 360 degrees; later gaps are folded above
        /// 180 so the day can move either way. Example: councilno 1 with MOON 4 degrees ahead gives
        /// a gap of 8 and a first step of about 0.66 days.
        /// </summary>
        private double CalculateEntryinSaptarsiYoga(double tsun, int councilno)
        {
            int i = 0;

            double presentsun = Astro.CalcDegree(SUN, tsun);
            double presentmoon = Astro.CalcDegree(MOON, tsun);
            double tbbsun = (double)Astronomy.MyMod((councilno * 12 - presentmoon + presentsun), 360);
            
            for (i = 1; i <= 10; i++)
            {
                tsun = tsun + ((tbbsun * 29.5) / 360);

                presentsun = Astro.CalcDegree(SUN, tsun);
                presentmoon = Astro.CalcDegree(MOON, tsun);

                tbbsun = (double)Astronomy.MyMod((councilno * 12 - presentmoon + presentsun), 360);

                if (tbbsun > 180)tbbsun = tbbsun - 360;
                
                if (Math.Abs(tbbsun) < 0.0001) break;
            }

            return tsun;
        }

        // >>Ardra Entries 

        public void CallArdraEntry(out DataTable CouncilDT, byte currentLangCode)
        {
            // Builds the seven-row table for the moment Sun21_00. It overwrites ActiveSet.DOB, TOB
            // and Dayan with that moment, so later calls that read ActiveSet start from it.
            GlobalFunction.SetLanguageChanges(currentLangCode);
            CalcStartPointInSun();
            // A separate Astronomy instance serves the ayanamsa and degree calls below;
            // CalcBasicFirstPt still goes through the field Astro.
            Astronomy astro = new Astronomy();
            //****************** Calc Ardra entry ******************
            CouncilDT = new DataTable();

            DataColumnCollection col = CouncilDT.Columns;
           
            col.AddRange(new DataColumn[5] {
				new DataColumn(ENTERS.CALCULATIONRESULT.ahw(), typeof(string)),
				new DataColumn(ENTERS.INDEXVALUE.ahw(), typeof(int)),
				new DataColumn(ENTERS.DEGREE.ahw(), typeof(double)),
				new DataColumn(ENTERS.TABLENAME.ahw(), typeof(string)),
				new DataColumn(ENTERS.COLUMNNAME.ahw(), typeof(string)) });


            GlobalFunction.ActiveSet.DOB.NumToDateType(Sun21_00);

            GlobalFunction.ActiveSet.TOB.NumToTimeType(Sun21_00);

            // With OptAyanamsaIndex above 0 the chosen ayanamsa is used; otherwise Dayan is the
            // sum of GetSunAyanamsa and GetKPAyanamsa.
            if (GlobalFunction.OptAyanamsaIndex > 0)
            {
                GlobalFunction.ActiveSet.Dayan = astro.GetSunAyanamsa(Sun21_00, GlobalFunction.OptAyanamsaIndex);
            }
            else
            {
                GlobalFunction.ActiveSet.Dayan = astro.GetSunAyanamsa(Sun21_00) + astro.GetKPAyanamsa(Sun21_00);
            }

            double SunDegree = astro.GetSunDegree(Sun21_00);

            // For a chosen ayanamsa the SUN degree is shifted by the default sum minus the chosen
            // value before the sign is taken.
            if (GlobalFunction.OptAyanamsaIndex > 0)
            {
                SunDegree = SunDegree + astro.GetSunAyanamsa(Sun21_00) + astro.GetKPAyanamsa(Sun21_00) - astro.GetSunAyanamsa(Sun21_00, GlobalFunction.OptAyanamsaIndex);
            }

            // Sign number 1 to 12: degree 100 gives floor(3.33) + 1 = 4.
            byte byRasi = (byte)(System.Math.Floor(SunDegree / 30) + 1);

            short iPhada = 0;
            short iSign = 0;

            double dPresentmoon = astro.CalcDegree(SUN, Sun21_00);

            double dPresentmoon2 = astro.CalcDegree(MOON, Sun21_00);

            // Gana runs 0 to 29; currentrecord folds it to 1..15, so Gana 17 gives 17 mod 15 + 1 =
            // 3.
            short Gana = (short)System.Math.Floor((double)Astronomy.MyMod((dPresentmoon2 - dPresentmoon), 360) / 12);

            short currentrecord = (short)((Gana % 15) + 1);

            // Index of the 40/3-degree part holding the MOON degree, 0 to 26: degree 100 gives
            // floor(300 / 40) = 7.
            short naksChar = (short)System.Math.Floor((double)Astronomy.MyMod(dPresentmoon2, 360) * 3 / 40);

            // Same division applied to the sum of the SUN and MOON degrees.
            short rebNaksno = (short)System.Math.Floor((double)Astronomy.MyMod(dPresentmoon2 + dPresentmoon, 360) * 3 / 40);

            short input23 = CalcBasicFirstPt(Sun21_00);

            // For a nonnegative Gana, currentrecord is at least 1, so iPhada takes it.
            if (currentrecord > 0) iPhada = currentrecord;

            else if (currentrecord == 0) iPhada = Gana;

            // Hour bands of the moment's time: 5–7 → 1, 8–10 → 2, 11–15 → 3, 16–18 → 4, 19–21 → 5,
            // 22–24 and 0 → 6, 1–4 → 7; any other hour leaves 0.
            if (GlobalFunction.ActiveSet.TOB.Hour >= 5 && GlobalFunction.ActiveSet.TOB.Hour < 8)
                iSign = 1;
            else if (GlobalFunction.ActiveSet.TOB.Hour >= 8 && GlobalFunction.ActiveSet.TOB.Hour < 11)
                iSign = 2;
            else if (GlobalFunction.ActiveSet.TOB.Hour >= 11 && GlobalFunction.ActiveSet.TOB.Hour < 16 )
                iSign = 3;
            else if (GlobalFunction.ActiveSet.TOB.Hour >= 16 && GlobalFunction.ActiveSet.TOB.Hour < 19 )
                iSign = 4;
            else if (GlobalFunction.ActiveSet.TOB.Hour >= 19 && GlobalFunction.ActiveSet.TOB.Hour < 22)
                iSign = 5;
            else if (GlobalFunction.ActiveSet.TOB.Hour >= 22 && GlobalFunction.ActiveSet.TOB.Hour < 25 || GlobalFunction.ActiveSet.TOB.Hour >= 0 && GlobalFunction.ActiveSet.TOB.Hour < 1)
                iSign = 6;
            else if (GlobalFunction.ActiveSet.TOB.Hour >= 1 && GlobalFunction.ActiveSet.TOB.Hour < 5)
                iSign = 7;

            CouncilDT.Rows.Clear();

            DataRow topRow = CouncilDT.NewRow();
            // Rows follow in a fixed order: date, time, currentrecord, naksChar, rebNaksno,
            // byRasi, input23, each with Sun21_00 as DEGREE.
            topRow[ENTERS.CALCULATIONRESULT.ahw()] = GlobalFunction.ActiveSet.DOB.DateToStr();
            topRow[ENTERS.INDEXVALUE.ahw()] = 0;
            topRow[ENTERS.DEGREE.ahw()] = Sun21_00;
            topRow[ENTERS.TABLENAME.ahw()] = string.Empty;
            topRow[ENTERS.COLUMNNAME.ahw()] = string.Empty;
            CouncilDT.Rows.Add(topRow);

            topRow = CouncilDT.NewRow();

            topRow[ENTERS.CALCULATIONRESULT.ahw()] = GlobalFunction.ActiveSet.TOB.TimeToStrFull();

            topRow[ENTERS.INDEXVALUE.ahw()] = iSign;

            topRow[ENTERS.DEGREE.ahw()] = Sun21_00;
            topRow[ENTERS.TABLENAME.ahw()] = ENTERS.ARDRAENTRY.ahw();

            topRow[ENTERS.COLUMNNAME.ahw()] = ENTERS.ARDRACOLUMN.ahw();

            CouncilDT.Rows.Add(topRow);

            topRow = CouncilDT.NewRow();
            topRow[ENTERS.CALCULATIONRESULT.ahw()] = currentrecord;

            topRow[ENTERS.INDEXVALUE.ahw()] = iPhada;

            topRow[ENTERS.DEGREE.ahw()] = Sun21_00;
            topRow[ENTERS.TABLENAME.ahw()] = ENTERS.KARNADIPHADAENTRY.ahw();

            topRow[ENTERS.COLUMNNAME.ahw()] = ENTERS.KARNADIPHADAENTRY.ahw();

            CouncilDT.Rows.Add(topRow);

            topRow = CouncilDT.NewRow();

            topRow[ENTERS.CALCULATIONRESULT.ahw()] = naksChar;
            // Zero-based results get INDEXVALUE plus one; byRasi and currentrecord are already
            // one-based and are stored unchanged.
            topRow[ENTERS.INDEXVALUE.ahw()] = naksChar + 1;
            topRow[ENTERS.DEGREE.ahw()] = Sun21_00;
            topRow[ENTERS.TABLENAME.ahw()] = ENTERS.THREESNAKSHETRAKALKUT.ahw();

            topRow[ENTERS.COLUMNNAME.ahw()] = ENTERS.NAKSHETRARAYIENTRY.ahw();

            CouncilDT.Rows.Add(topRow);

            topRow = CouncilDT.NewRow();

            topRow[ENTERS.CALCULATIONRESULT.ahw()] = rebNaksno;
            topRow[ENTERS.INDEXVALUE.ahw()] = rebNaksno + 1;
            topRow[ENTERS.DEGREE.ahw()] = Sun21_00;
            topRow[ENTERS.TABLENAME.ahw()] = ENTERS.REVATATABLE.ahw();

            topRow[ENTERS.COLUMNNAME.ahw()] = ENTERS.REVATAENTRY.ahw();

            CouncilDT.Rows.Add(topRow);

            topRow = CouncilDT.NewRow();

            topRow[ENTERS.CALCULATIONRESULT.ahw()] = byRasi;
            topRow[ENTERS.INDEXVALUE.ahw()] = byRasi;
            topRow[ENTERS.DEGREE.ahw()] = Sun21_00;
            topRow[ENTERS.TABLENAME.ahw()] = ENTERS.CHALTARAASHRAYENTRY.ahw();

            topRow[ENTERS.COLUMNNAME.ahw()] = ENTERS.CHALTARAASHRAYCOLUMN.ahw();

            CouncilDT.Rows.Add(topRow);

            topRow = CouncilDT.NewRow();

            topRow[ENTERS.CALCULATIONRESULT.ahw()] = input23;
            topRow[ENTERS.INDEXVALUE.ahw()] = input23 + 1;
            topRow[ENTERS.DEGREE.ahw()] = Sun21_00;
            topRow[ENTERS.TABLENAME.ahw()] = ENTERS.ENTERINTOTARA.ahw();

            topRow[ENTERS.COLUMNNAME.ahw()] = ENTERS.TARAENTRY.ahw();

            CouncilDT.Rows.Add(topRow);




        }//CallArdraEntry()

        /// <summary>
        /// The three arguments match the TABLENAME, COLUMNNAME and INDEXVALUE columns that
        /// CallArdraEntry writes.
        /// </summary>
        public void CallArdraEntryPrediction(string pTablename, string pColumnName, int IndexVal)
        {
            GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.GetCloudSnakeString(pTablename, pColumnName, IndexVal);
        }

        /// <summary>
        /// Builds a five-row table for the moment Sun11_20 and returns the matching text in
        /// strResult. It overwrites ActiveSet.DOB, TOB and Dayan with that moment.
        /// </summary>
        public void CallRohiniChakra(out DataTable CouncilDT, byte currentLangCode, out string strResult)
        {
            GlobalFunction.SetLanguageChanges(currentLangCode);
            CalcStartPointInSun();

            //****************** Calc Archa entry ******************
            CouncilDT = new DataTable();

            DataColumnCollection col = CouncilDT.Columns;

            col.AddRange(new DataColumn[2] {
				new DataColumn(ENTERS.CALCULATIONRESULT.ahw(), typeof(string)),
				new DataColumn(ENTERS.DEGREE.ahw(), typeof(double)) });
			
            GlobalFunction.ActiveSet.DOB.NumToDateType(Sun11_20);

            GlobalFunction.ActiveSet.TOB.NumToTimeType(Sun11_20);

            GlobalFunction.ActiveSet.Dayan = Astro.GetSunAyanamsa(Sun11_20) + Astro.GetKPAyanamsa(Sun11_20);

            if (GlobalFunction.OptAyanamsaIndex > 0)
            {
                GlobalFunction.ActiveSet.Dayan = Astro.GetSunAyanamsa(Sun11_20, GlobalFunction.OptAyanamsaIndex);
            }
            else
            {
                GlobalFunction.ActiveSet.Dayan = Astro.GetSunAyanamsa(Sun11_20) + Astro.GetKPAyanamsa(Sun11_20);
            }

            double SunDegree = Astro.GetSunDegree(Sun11_20);

            if (GlobalFunction.OptAyanamsaIndex > 0)
            {
                SunDegree = SunDegree + Astro.GetSunAyanamsa(Sun11_20) + Astro.GetKPAyanamsa(Sun11_20) - Astro.GetSunAyanamsa(Sun11_20, GlobalFunction.OptAyanamsaIndex);
            }

            byte byRasi = (byte)(System.Math.Floor(SunDegree / 30) + 1);

            // Calculate the Nakshatra which shows the varsheesh chakra fire element 
            double var3 = Astro.CalcDegree(MOON, Sun11_20);

            // MOON part index 0 to 26, computed as in CallArdraEntry.
            short sun15_20 = (short)System.Math.Floor((double)Astronomy.MyMod(var3, 360) * 3 / 40);

            short astaka = 3;

            // Example: index 10 gives 27 − 10 + 3 + 1 = 21, plus 1 since 10 < 21, so 22, and 22
            // mod 7 = 1. Index 25 gives 6 with no extra step.
            byte naksmap = (byte)(27 - sun15_20 + astaka + 1);
            if (sun15_20 < 21) naksmap += 1;

            short year = (short)Astronomy.MyMod(naksmap, 7);
            byte resultIndex = 0;
            short naksch = 0;
            short agni = 0;

            // year 1–2 → naksch 0, result 1, agni 0; 3–4 → 1, 2, 3; 5 → 2, 4, 2; 0 or 6 → 3, 3, 1.
            // Index 10 (year 1) takes the first branch and index 25 (year 6) the last.
            if (year > 0 && year < 3)
            {
                naksch = 0;
                resultIndex = 1;
                agni = 0;
            }
            else if (year > 2 && year < 5)
            {
                naksch = 1;
                resultIndex = 2;
                agni = 3;
            }
            else if (year == 5)
            {
                naksch = 2;
                resultIndex = 4;
                agni = 2;
            }
            else
            {
                naksch = 3;
                resultIndex = 3;
                agni = 1;
            }

            // Rows in order: date, time, sign number, naksch and agni, each with Sun11_20 as
            // DEGREE.
            CouncilDT.Rows.Clear();
            DataRow topRow = CouncilDT.NewRow();
            topRow[ENTERS.CALCULATIONRESULT.ahw()] = GlobalFunction.ActiveSet.DOB.DateToStr();
            topRow[ENTERS.DEGREE.ahw()] = Sun11_20;
            CouncilDT.Rows.Add(topRow);

            topRow = CouncilDT.NewRow();
            topRow[ENTERS.CALCULATIONRESULT.ahw()] = GlobalFunction.ActiveSet.TOB.TimeToStrFull();
            topRow[ENTERS.DEGREE.ahw()] = Sun11_20;
            CouncilDT.Rows.Add(topRow);

            topRow = CouncilDT.NewRow();

            topRow[ENTERS.CALCULATIONRESULT.ahw()] = byRasi;

            topRow[ENTERS.DEGREE.ahw()] = Sun11_20;
            CouncilDT.Rows.Add(topRow);

            topRow = CouncilDT.NewRow();

            topRow[ENTERS.CALCULATIONRESULT.ahw()] = naksch;

            topRow[ENTERS.DEGREE.ahw()] = Sun11_20;
            CouncilDT.Rows.Add(topRow);

            topRow = CouncilDT.NewRow();

            topRow[ENTERS.CALCULATIONRESULT.ahw()] = agni;
            topRow[ENTERS.DEGREE.ahw()] = Sun11_20;
            CouncilDT.Rows.Add(topRow);

            // resultIndex, not naksch, selects the text.
            strResult = GlobalFunction.PredictionDB.GetCloudSnakeString(ENTERS.AGNISTHAUTABLE.ahw(), ENTERS.AGNISTHAUKOLUMN.ahw(), resultIndex);

            /**************************End  Archa****************************/
        }//CallRohiniChakra()

        /// <summary>
        /// Returns the MOON part index 0 to 26 at Sun11_20, without the ActiveSet writes that
        /// CallRohiniChakra makes.
        /// </summary>
        public void CallRohiniwaas(out int pNakNo)
        {
            CalcStartPointInSun();

            //****************** Calc Archa entry ******************

            double sunVar = Astro.CalcDegree(MOON, Sun11_20);

            short sun15_20 = (short)System.Math.Floor((double)Astronomy.MyMod(sunVar, 360) * 3 / 40);

            pNakNo = sun15_20;

            /**************************End  Archa****************************/
        }//CallRohiniwaas()

        // /Rohini Finish

        // >>Trinadi Prediction

        public void CallTrinadiPrediction( byte currentLangCode)
        {
            // SetAstroData runs before CcTrinadi reads ActiveSet.Nakshatra; the returned rule
            // number 1 to 8 selects the text.
            GlobalFunction.SetLanguageChanges(currentLangCode);
            Astro.SetAstroData();
            byte outPhase = CcTrinadi();
            GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.GetCloudSnakeString("TRINADITABLEPRE", ENTERS.AGNISTHAUKOLUMN.ahw(), outPhase);
        }//CallTrinadiPrediction()

        /// <summary>
        /// Tests positions 1 to 9 of ActiveSet.Nakshatra, each made 0-based by subtracting 1,
        /// against fixed groups, sets up to eight flags and returns the number (1 to 8) of the
        /// first flag set, or 8 when none is set. The values in each group differ, so a position
        /// adds at most one to a count, and a count of 9 means all nine positions fall in that
        /// group.
        /// </summary>
        private byte CcTrinadi()
        {
            // arrM, arrV and arrK split 0..26 into three groups of nine with no overlap, so any
            // position in that range lies in exactly one of them.
            byte[] arrM = new byte[] { 0, 5, 6, 11, 12, 17, 18, 23, 24 };

            byte[] arrV = new byte[] { 1, 4, 7, 10, 13, 16, 19, 22, 25 };

            byte[] arrK = new byte[] { 2, 3, 8, 9, 14, 15, 20, 21, 26 };

            // arrM2 with arrMX make up arrM, arrV2 with arrVV make up arrV, and arrK2 with arrKK
            // make up arrK.
            byte[] arrM2 = new byte[] { 0, 18, 23, 24 };
            byte[] arrV2 = new byte[] { 1, 4, 19, 22, 25 };
            byte[] arrK2 = new byte[] { 2, 3, 20, 21, 26 };

            byte[] arrMX = new byte[] { 5, 6, 11, 12, 17 };                 
            byte[] arrVV = new byte[] { 7, 10, 13, 16 };
            byte[] arrKK = new byte[] { 8, 9, 14, 15 };

            byte[] byTrinadiPhada = new byte[8];

            int iValue = 0;

            byte i = 0, j = 0;
            // Flag 0: all nine positions in arrM2, or all in arrV2, or all in arrK2.
            for (i = 1; i < 10; i++)
            {
                for (j = 0; j < arrM2.Length; j++)
                {
                    if (arrM2[j] == (GlobalFunction.ActiveSet.Nakshatra[i] - 1))
                    {
                        iValue = iValue + 1;

                    }
                }
            }
            if (iValue == 9)
                byTrinadiPhada[0] = 1;

            iValue = 0;

            for (i = 1; i < 10; i++)
            {
                for (j = 0; j < arrV2.Length; j++)
                {
                    if (arrV2[j] == (GlobalFunction.ActiveSet.Nakshatra[i] - 1))
                    {
                        iValue = iValue + 1;

                    }
                }
            }
            if (iValue == 9)

                byTrinadiPhada[0] = 1;
            iValue = 0;

            for (i = 1; i < 10; i++)
            {
                for (j = 0; j < arrK2.Length; j++)
                {
                    if (arrK2[j] == (GlobalFunction.ActiveSet.Nakshatra[i] - 1))
                    {
                        iValue = iValue + 1;

                    }
                }
            }
            if (iValue == 9)

                byTrinadiPhada[0] = 1;
            iValue = 0;

            int iValue2 = 0;

            // Flag 1: every iLambaHasta position in arrM and every iLaghuHasta position in arrK;
            // the counts are compared with the list lengths, 5 and 4.
            for (j = 0; j < iLambaHasta.Length; j++)
            {
                for (i = 0;i < arrM.Length; i++)
                {

                    if (arrM[i] == (GlobalFunction.ActiveSet.Nakshatra[iLambaHasta[j]] - 1))
                    {
                        iValue = iValue + 1;

                    }
                }
            }

            for (j = 0; j < iLaghuHasta.Length; j++)
            {
                for (i = 0;i < arrK.Length; i++)
                {

                    if (arrK[i] == (GlobalFunction.ActiveSet.Nakshatra[iLaghuHasta[j]] - 1))
                    {
                        iValue2 = iValue2 + 1;

                    }
                }
            }
            if ((iValue == iLambaHasta.Length) && (iValue2 == iLaghuHasta.Length))

                byTrinadiPhada[1] = 1;
            iValue = 0;
            iValue2 = 0;

            // Flag 2: the reverse, iLambaHasta positions in arrK and iLaghuHasta positions in
            // arrM.
            for (j = 0; j < iLambaHasta.Length; j++)
            {
                for (i = 0;i < arrK.Length; i++)
                {

                    if (arrK[i] == (GlobalFunction.ActiveSet.Nakshatra[iLambaHasta[j]] - 1))
                    {
                        iValue = iValue + 1;

                    }
                }
            }

            for (j = 0; j < iLaghuHasta.Length; j++)
            {
                for (i = 0;i < arrM.Length; i++)
                {

                    if (arrM[i] == (GlobalFunction.ActiveSet.Nakshatra[iLaghuHasta[j]] - 1))
                    {
                        iValue2 = iValue2 + 1;

                    }
                }
            }
            if ((iValue == iLambaHasta.Length) && (iValue2 == iLaghuHasta.Length))

                byTrinadiPhada[2] = 1;
            iValue = 0;
            iValue2 = 0;

            // Flag 3: the two index lists together cover positions 1 to 9, so a count of 9 means
            // all nine lie in arrM; the next two blocks test arrV and arrK the same way.
            for (j = 0; j < arrM.Length; j++)
            {
                for (i = 0; i < iLambaHasta.Length; i++)
                {

                    if (arrM[j] == (GlobalFunction.ActiveSet.Nakshatra[iLambaHasta[i]] - 1))
                    {
                        iValue = iValue + 1;

                    }
                }

                for (i = 0; i < iLaghuHasta.Length; i++)
                {

                    if (arrM[j] == (GlobalFunction.ActiveSet.Nakshatra[iLaghuHasta[i]] - 1))
                    {
                        iValue = iValue + 1;

                    }
                }
            }
            if (iValue == 9)

                byTrinadiPhada[3] = 1;
            iValue = 0;

            for (j = 0; j < arrV.Length; j++)
            {
                for (i = 0;i < iLambaHasta.Length; i++)
                {

                    if (arrV[j] == (GlobalFunction.ActiveSet.Nakshatra[iLambaHasta[i]] - 1))
                    {
                        iValue = iValue + 1;

                    }
                }

                for (i = 0;i < iLaghuHasta.Length; i++)
                {

                    if (arrV[j] == (GlobalFunction.ActiveSet.Nakshatra[iLaghuHasta[i]] - 1))
                    {
                        iValue = iValue + 1;

                    }
                }
            }
            if (iValue == 9)

                byTrinadiPhada[3] = 1;
            iValue = 0;

            for (j = 0; j < arrK.Length; j++)
            {
                for (i = 0;i < iLambaHasta.Length; i++)
                {

                    if (arrK[j] == (GlobalFunction.ActiveSet.Nakshatra[iLambaHasta[i]] - 1))
                    {
                        iValue = iValue + 1;

                    }
                }

                for (i = 0; i < iLaghuHasta.Length; i++)
                {

                    if (arrK[j] == (GlobalFunction.ActiveSet.Nakshatra[iLaghuHasta[i]] - 1))
                    {
                        iValue = iValue + 1;

                    }
                }
            }
            if (iValue == 9)

                byTrinadiPhada[3] = 1;
            iValue = 0;

            // Flag 4: positions 1 and 5 both in arrM, both in arrV or both in arrK; a count of 2
            // needs both to match.
            for (j = 0; j < arrM.Length; j++)
            {
                if (arrM[j] == (GlobalFunction.ActiveSet.Nakshatra[1] - 1))
                    iValue++;

                if (arrM[j] == (GlobalFunction.ActiveSet.Nakshatra[5] - 1))
                    iValue++;
            }

            if (iValue == 2)
                byTrinadiPhada[4] = 1;
            iValue = 0;

            for (j = 0; j < arrV.Length; j++)
            {
                if (arrV[j] == (GlobalFunction.ActiveSet.Nakshatra[1] - 1))
                    iValue++;

                if (arrV[j] == (GlobalFunction.ActiveSet.Nakshatra[5] - 1))
                    iValue++;
            }

            if (iValue == 2)
                byTrinadiPhada[4] = 1;
            iValue = 0;

            for (j = 0; j < arrK.Length; j++)
            {
                if (arrK[j] == (GlobalFunction.ActiveSet.Nakshatra[1] - 1))
                    iValue++;

                if (arrK[j] == (GlobalFunction.ActiveSet.Nakshatra[5] - 1))
                    iValue++;
            }

            if (iValue == 2)
                byTrinadiPhada[4] = 1;
            iValue = 0;

            // Flag 5: all nine positions in arrMX, arrVV or arrKK; a group of four or five values
            // can still hold nine positions when positions share a value.
            for (i = 1; i < 10; i++)
            {
                for (j = 0; j < arrMX.Length; j++)
                {
                    if (arrMX[j] == (GlobalFunction.ActiveSet.Nakshatra[i] - 1))
                    {
                        iValue = iValue + 1;

                    }
                }
            }
            if (iValue == 9)
                byTrinadiPhada[5] = 1;

            iValue = 0;

            for (i = 1; i < 10; i++)
            {
                for (j = 0; j < arrVV.Length; j++)
                {
                    if (arrVV[j] == (GlobalFunction.ActiveSet.Nakshatra[i] - 1))
                    {
                        iValue = iValue + 1;

                    }
                }
            }
            if (iValue == 9)
                byTrinadiPhada[5] = 1;
            iValue = 0;

            for (i = 1; i < 10; i++)
            {
                for (j = 0; j < arrKK.Length; j++)
                {
                    if (arrKK[j] == (GlobalFunction.ActiveSet.Nakshatra[i] - 1))
                    {
                        iValue = iValue + 1;

                    }
                }
            }
            if (iValue == 9)
                byTrinadiPhada[5] = 1;
            iValue = 0;

            // Flag 6: all nine positions in arrM, counted through the two index lists.
            for (j = 0; j < arrM.Length; j++)
            {
                for (i = 0; i < iLambaHasta.Length; i++)
                {
                    if (arrM[j] == (GlobalFunction.ActiveSet.Nakshatra[iLambaHasta[i]] - 1))
                    {
                        iValue = iValue + 1;
                    }
                }
                for (i = 0;i < iLaghuHasta.Length; i++)
                {
                    if (arrM[j] == (GlobalFunction.ActiveSet.Nakshatra[iLaghuHasta[i]] - 1))
                    {
                        iValue = iValue + 1;

                    }
                }
            }
            if (iValue == 9)
                byTrinadiPhada[6] = 1;
            iValue = 0;
            iValue2 = 0;
            // Flag 7: iLambaHasta positions in arrM and iLaghuHasta positions in arrV.
            for (j = 0; j < iLambaHasta.Length; j++)
            {
                for (i = 0;i < arrM.Length; i++)
                {
                    if (arrM[i] == (GlobalFunction.ActiveSet.Nakshatra[iLambaHasta[j]] - 1))
                    {
                        iValue = iValue + 1;
                    }
                }
            }

            for (j = 0; j < iLaghuHasta.Length; j++)
            {
                for (i = 0;i < arrV.Length; i++)
                {
                    if (arrV[i] == (GlobalFunction.ActiveSet.Nakshatra[iLaghuHasta[j]] - 1))
                    {
                        iValue2 = iValue2 + 1;
                    }
                }
            }

            if (iValue == iLambaHasta.Length && iValue2 == iLaghuHasta.Length)
                byTrinadiPhada[7] = 1;
            byte getValue = 8;

            // Lower flags take priority: with flags 3 and 6 both set the result is 4.
            for (byte k = 0; k < byTrinadiPhada.Length; k++)
            {
                if (byTrinadiPhada[k] == 1)
                {
                    getValue = (byte)(k + 1);
                    break;
                }
            }

            return getValue;

        }//CcTrinadi()

        // >>Saptanadi Prediction

		public void CallSaptanadiPrediction( byte currentLangCode)
		{
            // SetAstroData runs before CcSaptanadiPhada reads ActiveSet.Nakshatra; the text comes
            // back from it directly.
            GlobalFunction.SetLanguageChanges(currentLangCode);
			Astro.SetAstroData();
			GlobalFunction.gPredictionText = CcSaptanadiPhada();
		}//CallSaptanadiPrediction()

        /// <summary>
        /// Sets up to eight flags when more than one position falls in one of seven fixed groups,
        /// then fetches the text for the first flag set; with no flag set it returns an empty
        /// string.
        /// </summary>
        private string CcSaptanadiPhada()
        {
            // The seven groups of four split 0..27 with no overlap.
            byte[] arrSA1 = new byte[] { 2, 15, 16, 1 };

            byte[] arrSA2 = new byte[] { 3, 14, 17, 0 };

            byte[] arrSA3 = new byte[] { 4, 13, 18, 27 };

            byte[] arrSA4 = new byte[] { 5, 12, 19, 26 };

            byte[] arrSA5 = new byte[] { 6, 11, 20, 25 };

            byte[] arrSA6 = new byte[] { 7, 10, 21, 24 };

            byte[] arrSA7 = new byte[] { 8, 9, 22, 23 };

            byte[] byTemp = new byte[8];

            int iValue = 0;

            byte i = 0, j = 0;

            // Flags 0 and 1 look only at arrSA1, split by the iLambaHasta and iLaghuHasta
            // positions; flags 2 to 7 test arrSA2 to arrSA7 across positions 1 to 9.
            for (i = 0; i < iLambaHasta.Length; i++)
            {
                for (j = 0;j < arrSA1.Length; j++)
                {
                    if (arrSA1[j] == (GlobalFunction.ActiveSet.Nakshatra[iLambaHasta[i]] - 1))
                    {
                        iValue = iValue + 1;

                    }
                }
            }

            // More than one match is enough, and two positions on the same value both count.
            if (iValue > 1)

                byTemp[0] = 1;
            iValue = 0;

            for (i = 0; i < iLaghuHasta.Length; i++)
            {
                for (j = 0;j < arrSA1.Length; j++)
                {
                    if (arrSA1[j] == (GlobalFunction.ActiveSet.Nakshatra[iLaghuHasta[i]] - 1))
                    {
                        iValue = iValue + 1;

                    }
                }
            }

            if (iValue > 1)

                byTemp[1] = 1;
            iValue = 0;

            for (i = 1; i < 10; i++)
            {
                for (j = 0; j < arrSA2.Length; j++)
                {
                    if (arrSA2[j] == (GlobalFunction.ActiveSet.Nakshatra[i] - 1))
                    {
                        iValue = iValue + 1;

                    }
                }
            }

            if (iValue > 1)
                byTemp[2] = 1;

            iValue = 0;

            for (i = 1; i < 10; i++)
            {
                for (j = 0; j < arrSA3.Length; j++)
                {
                    if (arrSA3[j] == (GlobalFunction.ActiveSet.Nakshatra[i] - 1))
                    {
                        iValue = iValue + 1;

                    }
                }
            }

            if (iValue > 1)
                byTemp[3] = 1;
            iValue = 0;

            for (i = 1; i < 10; i++)
            {
                for (j = 0; j < arrSA4.Length; j++)
                {
                    if (arrSA4[j] == (GlobalFunction.ActiveSet.Nakshatra[i] - 1))
                    {

                        iValue = iValue + 1;
                    }
                }
            }

            if (iValue > 1)
                byTemp[4] = 1;
            iValue = 0;

            for (i = 1; i < 10; i++)
            {
                for (j = 0; j < arrSA5.Length; j++)
                {
                    if (arrSA5[j] == (GlobalFunction.ActiveSet.Nakshatra[i] - 1))
                    {

                        iValue = iValue + 1;
                    }
                }
            }

            if (iValue > 1)
                byTemp[5] = 1;
            iValue = 0;

            for (i = 1; i < 10; i++)
            {
                for (j = 0; j < arrSA6.Length; j++)
                {
                    if (arrSA6[j] == (GlobalFunction.ActiveSet.Nakshatra[i] - 1))
                    {

                        iValue = iValue + 1;
                    }
                }
            }

            if (iValue > 1)
                byTemp[6] = 1;
            iValue = 0;

            for (i = 1; i < 10; i++)
            {
                for (j = 0; j < arrSA7.Length; j++)
                {
                    if (arrSA7[j] == (GlobalFunction.ActiveSet.Nakshatra[i] - 1))
                    {

                        iValue = iValue + 1;
                    }
                }
            }

            if (iValue > 1)
                byTemp[7] = 1;
            byte byV = 0, byV2 = 0;
            string getValue = string.Empty;

            // Flag 0 maps to (1, 1), flag 1 to (1, 2) and flag k from 2 up to (k, 1): flag 4 asks
            // GetSaptnadiPrediction for (4, 1).
            for (byte k = 0; k < byTemp.Length; k++)
            {
                if (byTemp[k] == 1)
                {
                    if (k == 0)
                    {
                        byV2 = 1;
                        byV = 1;
                    }
                    else if (k == 1)
                    {
                        byV2 = 1;
                        byV = 2;
                    }
                    else
                    {
                        byV2 = k;
                        byV = 1;
                    }
                    getValue = GlobalFunction.PredictionDB.GetSaptnadiPrediction(byV2, byV);

                    break;
                }
            }

            return getValue;

        }//CcSaptnadiPhada()

        // >> Nakshatra Chart
        public void CallNakshatraChart(out byte[] pLordVal, out byte[] pSexVal, byte currentLangCode)
        {
            // Places positions 1 and 2 of ActiveSet.Nakshatra in one of five groups, each stored
            // as a pLordVal and pSexVal pair, and looks up the text for the combination through
            // chain. SetAstroData runs first so those positions are current.
            GlobalFunction.SetLanguageChanges(currentLangCode);
            Astro.SetAstroData();
            // The five groups split 0..26 with no overlap: arrB gives (1, 0), arrKS (1, 1), arrV
            // (2, 0), arrSHU (2, 1) and arrC (1, 2).
            byte[] arrB = new byte[] { 3, 4, 18, 23, 24 }; // brahmin

            byte[] arrKS = new byte[] { 10, 11, 12, 13, 14 }; // kshatriya

            byte[] arrV = new byte[] { 0, 1, 2, 19, 20, 21, 22, 25, 26 }; //Vaysh

            byte[] arrSHU = new byte[] { 5, 6, 7, 8, 9 }; // Shudra

            byte[] arrC = new byte[] { 15, 16, 17 }; //Chandal

            pLordVal = new byte[2];

            pSexVal = new byte[2];

            byte i = 0, j = 0, k = 0, m = 0, p = 0, q = 0;

            // A position outside 0..26 matches no group, leaves its pair at (0, 0), and chain then
            // stays 0.
            for (i = 0; i < GlobalFunction.ActiveSet.Nakshatra.Length; i++)
            {
                for (j = 0; j < arrB.Length; j++)
                {
                    if (arrB[j] == (GlobalFunction.ActiveSet.Nakshatra[1] - 1))
                    {
                        pLordVal[0] = 1;
                        pSexVal[0] = 0;
                    }
                    if (arrB[j] == (GlobalFunction.ActiveSet.Nakshatra[2] - 1))
                    {
                        pLordVal[1] = 1;
                        pSexVal[1] = 0;
                    }
                }
                for (k = 0; k < arrKS.Length; k++)
                {
                    if (arrKS[k] == (GlobalFunction.ActiveSet.Nakshatra[1] - 1))
                    {
                        pLordVal[0] = 1;
                        pSexVal[0] = 1;
                    }
                    if (arrKS[k] == (GlobalFunction.ActiveSet.Nakshatra[2] - 1))
                    {
                        pLordVal[1] = 1;
                        pSexVal[1] = 1;
                    }
                }
                for (m = 0; m < arrV.Length; m++)
                {
                    if (arrV[m] == (GlobalFunction.ActiveSet.Nakshatra[1] - 1))
                    {
                        pLordVal[0] = 2;
                        pSexVal[0] = 0;
                    }
                    if (arrV[m] == (GlobalFunction.ActiveSet.Nakshatra[2] - 1))
                    {
                        pLordVal[1] = 2;
                        pSexVal[1] = 0;
                    }
                }
                for (p = 0; p < arrSHU.Length; p++)
                {
                    if (arrSHU[p] == (GlobalFunction.ActiveSet.Nakshatra[1] - 1))
                    {
                        pLordVal[0] = 2;
                        pSexVal[0] = 1;
                    }
                    if (arrSHU[p] == (GlobalFunction.ActiveSet.Nakshatra[2] - 1))
                    {
                        pLordVal[1] = 2;
                        pSexVal[1] = 1;
                    }
                }
                for (q = 0;q < arrC.Length; q++)
                {
                    if (arrC[q] == (GlobalFunction.ActiveSet.Nakshatra[1] - 1))
                    {
                        pLordVal[0] = 1;
                        pSexVal[0] = 2;
                    }
                    if (arrC[q] == (GlobalFunction.ActiveSet.Nakshatra[2] - 1))
                    {
                        pLordVal[1] = 1;
                        pSexVal[1] = 2;
                    }
                }
            }

            // chain is 5 × (group of position 1) + (slot of position 2), with group order arrV,
            // arrB, arrKS, arrSHU, arrC counted from 0 and slot order (2,0), (1,0), (1,1), (2,1),
            // (1,2) counted from 1: position 1 in arrKS and position 2 in arrC give 10 + 5 = 15.
            int chain = 0;

            // >>Vaysh

            if (pLordVal[0] == 2 && pSexVal[0] == 0 && pLordVal[1] == 2 && pSexVal[1] == 0) chain = 1;

            else if (pLordVal[0] == 2 && pSexVal[0] == 0 && pLordVal[1] == 1 && pSexVal[1] == 0) chain = 2;

            else if (pLordVal[0] == 2 && pSexVal[0] == 0 && pLordVal[1] == 1 && pSexVal[1] == 1) chain = 3;

            else if (pLordVal[0] == 2 && pSexVal[0] == 0 && pLordVal[1] == 2 && pSexVal[1] == 1) chain = 4;

            else if (pLordVal[0] == 2 && pSexVal[0] == 0 && pLordVal[1] == 1 && pSexVal[1] == 2) chain = 5;
            //<<

            //>> Brahmin

            else if (pLordVal[0] == 1 && pSexVal[0] == 0 && pLordVal[1] == 2 && pSexVal[1] == 0) chain = 6;

            else if (pLordVal[0] == 1 && pSexVal[0] == 0 && pLordVal[1] == 1 && pSexVal[1] == 0) chain = 7;

            else if (pLordVal[0] == 1 && pSexVal[0] == 0 && pLordVal[1] == 1 && pSexVal[1] == 1) chain = 8;

            else if (pLordVal[0] == 1 && pSexVal[0] == 0 && pLordVal[1] == 2 && pSexVal[1] == 1) chain = 9;

            else if (pLordVal[0] == 1 && pSexVal[0] == 0 && pLordVal[1] == 1 && pSexVal[1] == 2) chain = 10;

            //<<

            //>> Kshatriya

            else if (pLordVal[0] == 1 && pSexVal[0] == 1 && pLordVal[1] == 2 && pSexVal[1] == 0) chain = 11;

            else if (pLordVal[0] == 1 && pSexVal[0] == 1 && pLordVal[1] == 1 && pSexVal[1] == 0) chain = 12;

            else if (pLordVal[0] == 1 && pSexVal[0] == 1 && pLordVal[1] == 1 && pSexVal[1] == 1) chain = 13;

            else if (pLordVal[0] == 1 && pSexVal[0] == 1 && pLordVal[1] == 2 && pSexVal[1] == 1) chain = 14;

            else if (pLordVal[0] == 1 && pSexVal[0] == 1 && pLordVal[1] == 1 && pSexVal[1] == 2) chain = 15;

            //<<

            //>> Sudra 

            else if (pLordVal[0] == 2 && pSexVal[0] == 1 && pLordVal[1] == 2 && pSexVal[1] == 0) chain = 16;

            else if (pLordVal[0] == 2 && pSexVal[0] == 1 && pLordVal[1] == 1 && pSexVal[1] == 0) chain = 17;

            else if (pLordVal[0] == 2 && pSexVal[0] == 1 && pLordVal[1] == 1 && pSexVal[1] == 1) chain = 18;

            else if (pLordVal[0] == 2 && pSexVal[0] == 1 && pLordVal[1] == 2 && pSexVal[1] == 1) chain = 19;

            else if (pLordVal[0] == 2 && pSexVal[0] == 1 && pLordVal[1] == 1 && pSexVal[1] == 2) chain = 20;
            // <<

            // >>  Chandal

            else if (pLordVal[0] == 1 && pSexVal[0] == 2 && pLordVal[1] == 2 && pSexVal[1] == 0) chain = 21;

            else if (pLordVal[0] == 1 && pSexVal[0] == 2 && pLordVal[1] == 1 && pSexVal[1] == 0) chain = 22;

            else if (pLordVal[0] == 1 && pSexVal[0] == 2 && pLordVal[1] == 1 && pSexVal[1] == 1) chain = 23;

            else if (pLordVal[0] == 1 && pSexVal[0] == 2 && pLordVal[1] == 2 && pSexVal[1] == 1) chain = 24;

            else if (pLordVal[0] == 1 && pSexVal[0] == 2 && pLordVal[1] == 1 && pSexVal[1] == 2) chain = 25;
            // <<
            GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.GetNakshatraData(chain);

        }//CallNakshatraChart()

        /// <summary>
        /// Moves the active chart to the day SUN reaches 210 degrees, starting the search
        /// 213.066175 days (210 × 365.2563 / 360) after Sun11_20.
        /// </summary>
        internal void CdBack104()
        {
            CalcStartPointInSun();
            double a = Sun11_20 + 213.06617500000002;
            double foo = 210;
            double sunX = CalculateStartDegree(a, foo);
            CalcCouncilBasic(sunX);
            
        }//CdBack104()

        /// <summary>
        /// Same for 30 degrees, starting 30.438025 days (30 × 365.2563 / 360) after Sun11_20.
        /// </summary>
        internal void CdCntr103()
        {
            CalcStartPointInSun();
            
            double a = Sun11_20 + 30.438025;
            double foo = 30;

            double sunX = CalculateStartDegree(a, foo);
            CalcCouncilBasic(sunX);
        }

        /// <summary>
        /// Builds the text from bodies 1 to 7, each with its Rasi and Nakshatra prediction on
        /// separate lines, then adds the Rasi prediction for body 8 with no Nakshatra line and no
        /// trailing line break.
        /// </summary>
        public void CallResultOfTransit(byte currentLangCode)
        {
            GlobalFunction.SetLanguageChanges(currentLangCode);
            Astro.SetAstroData();
            // Cleared first because the loop only appends.
            GlobalFunction.gPredictionText = string.Empty;
            for (byte i = 1; i < 8; i++)
            {
                GlobalFunction.gPredictionText += GlobalFunction.PredictionDB.GetPlanetOnRasiPrediction(i, GlobalFunction.ActiveSet.Rasi[i]) + "\r\n";

                GlobalFunction.gPredictionText += GlobalFunction.PredictionDB.GetPlanetOnNakshatraPrediction(i, GlobalFunction.ActiveSet.Nakshatra[i]) + "\r\n";
            }

            GlobalFunction.gPredictionText += GlobalFunction.PredictionDB.GetPlanetOnRasiPrediction(8, GlobalFunction.ActiveSet.Rasi[8]);

        }//CallResultOfTransit()

        #endregion

        #region Prediction

        /// <summary>
        /// Returns Krit in pSamvat and sets the text from Samvat: RecNo 0 uses the PRAMODA and
        /// CLOUDSNAKE keys, any other RecNo the ISHWAR and RAIN keys.
        /// </summary>
        public void CallSamvatsarCloudSnakePrediction(int RecNo, out int pSamvat, byte currentLangCode)
        {
            GlobalFunction.SetLanguageChanges(currentLangCode);
            CalcStartPointInSun();

            int cloudSnakeTableIndex = 0;
            pSamvat = Krit;

            // Example for Samvat 1922: 1922 × 8 = 15376, mod 9 = 4, so record 5 is read; the other
            // branch gives (1922 + 2) mod 12 = 4, also record 5.
            if (RecNo == 0)
            {
                // Get the Samvatsar Cloud Snake
                cloudSnakeTableIndex = Convert.ToInt32(Astronomy.MyMod(Samvat * 8, 9));

                GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.GetCloudSnakeString(ENTERS.PRAMODA.ahw(), ENTERS.CLOUDSNAKE.ahw(), cloudSnakeTableIndex + 1);

            }
            else
            {
                cloudSnakeTableIndex = Convert.ToInt32(Astronomy.MyMod(Samvat + 2, 12));

                GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.GetCloudSnakeString(ENTERS.ISHWAR.ahw(), ENTERS.RAIN.ahw(), cloudSnakeTableIndex + 1);
            }
        }

        #endregion

        #region STAMBHA

        /// <summary>
        /// Builds four rows with RESULTNO 11 to 14. Each starts from a SUN/MOON meeting day, finds
        /// when MOON next leads by 12 degrees and when MOON reaches two fixed degrees, turns these
        /// into a percentage with CalculateStartPointInDegreeCt and grades it with
        /// CheckValueForAhuti.
        /// </summary>
        public void CalcStambh(out DataTable DTStambh, byte currentLangCode)
        {
            GlobalFunction.SetLanguageChanges(currentLangCode);
            CalcStartPointInSun();

            DTStambh = new DataTable();

            DataColumnCollection col = DTStambh.Columns;

            col.AddRange(new DataColumn[5] {
				new DataColumn(ENTERS.CALCULATIONRESULT.ahw(), typeof(string)),
				new DataColumn(ENTERS.ICXMAPX.ahw(), typeof(string)),
				new DataColumn(ENTERS.RESULTNO.ahw(), typeof(int)),
				new DataColumn(ENTERS.TABLENAME.ahw(), typeof(string)),
				new DataColumn(ENTERS.COLUMNNAME.ahw(), typeof(string)) });

            double PlanetDegree = 0;

			double iYogini = 0;
		
			double iMaxvega = 0;
			
			double iDegree = 0;

            double iPlanetValue = 0;

            double SunDegree1 = 0;

            double iSankramanTime = 0;

            DTStambh.Rows.Clear();

			int iCouncilno = 0;

			string tableName;
			string columnname;

            tableName = ENTERS.MERUPARVATA.ahw();
            columnname = ENTERS.SAMVATCHAKRASH10.ahw();

            // Row 11 starts at prevCouncilSun; its MOON targets are 26 × 40/3 ≈ 346.67 and 0
            // degrees.
            PlanetDegree = prevCouncilSun;

            iYogini = CalculateEntryinSaptarsiYoga(PlanetDegree, 1);

            iMaxvega = CalculateStartDegreeCT(PlanetDegree, 26);

            iDegree  =  CalculateStartDegreeCT(PlanetDegree, 0);

            // The meeting day is the start and the 12-degree day the end of the span that the two
            // MOON target days are measured against.
            iPlanetValue = CalculateStartPointInDegreeCt(PlanetDegree, iYogini, iMaxvega, iDegree);

            iCouncilno = CheckValueForAhuti(iPlanetValue);

            DataRow topRow = DTStambh.NewRow();
            topRow[ENTERS.CALCULATIONRESULT.ahw()] = iPlanetValue;
            topRow[ENTERS.ICXMAPX.ahw()] = iCouncilno;
            topRow[ENTERS.RESULTNO.ahw()] = 11;
            topRow[ENTERS.TABLENAME.ahw()] = tableName;
            topRow[ENTERS.COLUMNNAME.ahw()] = columnname;
            DTStambh.Rows.Add(topRow);

			// Rows 12 to 14 first find the day SUN reaches 30, 60 or 90 degrees, then step back to
			// the meeting before it; their MOON targets are parts 1 and 2, 4 and 5, and 6 and 7.
			SunDegree1 = Sun11_20 + 30.438025;

			iPlanetValue = 30;

            SunDegree1 = CalculateStartDegree(SunDegree1, iPlanetValue);

            PlanetDegree = CalculateStartPointCt(SunDegree1);

            iYogini = CalculateEntryinSaptarsiYoga(PlanetDegree, 1);

            iMaxvega = CalculateStartDegreeCT(PlanetDegree, 1);

            iDegree = CalculateStartDegreeCT(PlanetDegree, 2);

            iSankramanTime = CalculateStartPointInDegreeCt(PlanetDegree, iYogini, iMaxvega, iDegree);

			iCouncilno = CheckValueForAhuti(iSankramanTime);

            topRow = DTStambh.NewRow();

            topRow[ENTERS.CALCULATIONRESULT.ahw()] = iSankramanTime;
            topRow[ENTERS.ICXMAPX.ahw()] = iCouncilno;
            topRow[ENTERS.RESULTNO.ahw()] = 12;

            topRow[ENTERS.TABLENAME.ahw()] = tableName;
            topRow[ENTERS.COLUMNNAME.ahw()] = columnname;
            DTStambh.Rows.Add(topRow);

			SunDegree1 = Sun11_20 + 60.87605;

			iPlanetValue = 60;

            SunDegree1 = CalculateStartDegree(SunDegree1, iPlanetValue);

			PlanetDegree = CalculateStartPointCt(SunDegree1);

			iYogini = CalculateEntryinSaptarsiYoga(PlanetDegree, 1);

            iMaxvega = CalculateStartDegreeCT(PlanetDegree, 4);

            iDegree = CalculateStartDegreeCT(PlanetDegree, 5);

            iSankramanTime = CalculateStartPointInDegreeCt(PlanetDegree, iYogini, iMaxvega, iDegree);

			iCouncilno = CheckValueForAhuti(iSankramanTime);

            topRow = DTStambh.NewRow();
            topRow[ENTERS.CALCULATIONRESULT.ahw()] = iSankramanTime;

            topRow[ENTERS.ICXMAPX.ahw()] = iCouncilno;
            topRow[ENTERS.RESULTNO.ahw()] = 13;

            topRow[ENTERS.TABLENAME.ahw()] = tableName;
            topRow[ENTERS.COLUMNNAME.ahw()] = columnname;
            DTStambh.Rows.Add(topRow);

			SunDegree1 = Sun11_20 + 91.314075;

			iPlanetValue = 90;

            // This row stores its SUN day in the Sun03_08 field, replacing whatever CallGetSunDeg
            // left there.
            Sun03_08 = CalculateStartDegree(SunDegree1, iPlanetValue);

			PlanetDegree = CalculateStartPointCt(Sun03_08);

			iYogini = CalculateEntryinSaptarsiYoga(PlanetDegree, 1);

            iMaxvega = CalculateStartDegreeCT(PlanetDegree, 6);

            iDegree = CalculateStartDegreeCT(PlanetDegree, 7);

            iSankramanTime = CalculateStartPointInDegreeCt(PlanetDegree, iYogini, iMaxvega, iDegree);

			iCouncilno = CheckValueForAhuti(iSankramanTime);

            topRow = DTStambh.NewRow();

            topRow[ENTERS.CALCULATIONRESULT.ahw()] = iSankramanTime;

            topRow[ENTERS.ICXMAPX.ahw()] = iCouncilno;
            topRow[ENTERS.RESULTNO.ahw()] = 14;

            topRow[ENTERS.TABLENAME.ahw()] = tableName;
            topRow[ENTERS.COLUMNNAME.ahw()] = columnname;
            DTStambh.Rows.Add(topRow);
        }


        /// <summary>
        /// The arguments match the columns that CalcStambh writes: the percentage, its grade, and
        /// the table and column keys.
        /// </summary>
        public void CallStambhaPrediction(int pStrength, int pCouncilNo, string TableName,
            string ColumnName, byte currentLangCode)
        {
            GlobalFunction.SetLanguageChanges(currentLangCode);
            GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.GetSamvatsarString(pStrength, TableName, ColumnName, pCouncilNo);
        }


        /// <summary>
        /// Grades a percentage: below 34 gives 0, from 34 to below 61 gives 1, and 61 or more gives
        /// 2. Values between 33 and 34 are caught by the first test, and NaN fails both tests and
        /// gives 2.
        /// </summary>
        private int CheckValueForAhuti(double iYogValue)
        {
            // Check value for the Udavih Ahuti, Bhavish Ahuti or Niral Ahuti

            const int iUdavihAhuti = 0;
            const int iBhavishAhuti = 1;
            const int iNiralAhuti = 2;

            int iCouncilNo = 0;

            if (iYogValue < 34)
                iCouncilNo = iUdavihAhuti;
            else if (iYogValue > 33 && iYogValue < 61)
                iCouncilNo = iBhavishAhuti;
            else
                iCouncilNo = iNiralAhuti;

            return iCouncilNo;
        }


        /// <summary>
        /// Returns how much of the span from iYogValue to iDegreeVal is covered by the span from
        /// iMaxVal to iDegree, as a percentage. CalcStambh passes the meeting day, the 12-degree
        /// day and the two MOON target days. Example: spans 0–10 and 2–6 give (6 − 2) × 100 / 10 =
        /// 40.
        /// </summary>
        private double CalculateStartPointInDegreeCt(double iYogValue, double iDegreeVal, double iMaxVal, double iDegree)
        {
            double iValue = 0;
            double iYogValue2 = 0;
            double iResult = 0;

            // If iDegree is not after iYogValue, or iMaxVal is not before iDegreeVal, the result
            // is 0. The overlap is not clamped, so spans that miss each other give a negative
            // result.
            if (iDegree > iYogValue)
            {
                if (iMaxVal < iDegreeVal)
                {
                    iValue = iYogValue;

                    if (iMaxVal > iYogValue)
                        iValue = iMaxVal;
                    iYogValue2 = iDegreeVal;

                    if (iDegree < iDegreeVal)
                        iYogValue2 = iDegree;
                }
                // If iDegreeVal equals iYogValue, the double division gives NaN or infinity rather
                // than an exception.
                iResult = (iYogValue2 - iValue) * 100 / (iDegreeVal - iYogValue);
            }
            return iResult;
        }

        /// <summary>
        /// Returns the day near SunDegree when body MOON stands at iVal × 40/3 degrees, moving the
        /// day by the signed gap at 27.25 days per 360 degrees for at most 10 passes. Example: iVal
        /// 2 targets 26.67 degrees, and a gap of 5 degrees moves the day about 0.38 days.
        /// </summary>
        private double CalculateStartDegreeCT(double SunDegree, int iVal)
        {
            int i = 0;
            double iDegree;
            double dvar;
            // The 3d forces double division: iVal 1 gives 13.333… rather than 13.
            double iMaxVal = (iVal * 40) / 3d;
            for (i = 1; i <= 10; i++)
            {
                dvar = Astro.CalcDegree(MOON, SunDegree);
                iDegree = Astronomy.MyMod(iMaxVal - dvar, 360);

                if (iDegree > 180) iDegree = iDegree - 360;

                if (Math.Abs(iDegree) < 0.0001) break;

                SunDegree = SunDegree + ((iDegree * 27.25) / 360);
            }
            return SunDegree;
        }

        #endregion

       
    }
   
}
