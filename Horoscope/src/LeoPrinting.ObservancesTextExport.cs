/*
 * Builds a plain-text report of monthly observances for the StartDate-to-EndDate range and appends
 * it to the caller's StringBuilder. First it calls PanchangYearlyFestivalReport_FP once for each
 * of eleven observance names. It flattens the parallel Hashtables each call returns into one
 * DataTable, tagging rows with a type number from 1 to 11 and inserting a year header row whenever
 * the year changes. Then it walks that table type by type in SNo order, printing a heading per
 * type, a bracketed line per year header and one tab-separated line per date. ChartType selects
 * both the heading strings and the bracket characters.
 */
#pragma warning disable 1591

namespace Horoscope {
    
    
    /// <summary>
    /// LeoPrinting
    /// </summary>
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        /// <summary>
        /// The builder is passed by ref and only appended to, so the text lands in the caller's
        /// instance. Output is grouped by observance type, not merged by date across types.
        /// </summary>
        private void BuildFestivalReport(ref System.Text.StringBuilder b)
        {
            // Each report call fills these afresh through out parameters, and index i across them
            // describes one occurrence. S gives a day/month/year string split on '/', Wkday gives
            // a weekday index, and FType decides whether the name comes from FestivalNames by
            // DayNo or directly from P.
            System.Collections.Hashtable P = null, S = null, DayNo = null, FType = null, Wkday = null;
            // Holds the occurrence count from the latest report call. Each loop reads indexes 0 to
            // ToTRecords-1 of the Hashtables, so a count of zero adds neither rows nor a year
            // header for that type.
            int ToTRecords = 0;
            LoadDtTypes();
            DallaRa.DtType Dt;
            
            Dt = new DallaRa.DtType();
            DallaRa.DtType ToDt;

            ToDt = new DallaRa.DtType();

            // Only day, month and year are copied from StartDate and EndDate. The same two bounds
            // are passed unchanged to all eleven report calls.
            Dt.Day = StartDate.Day;
            Dt.Month = StartDate.Month;
            Dt.Year = StartDate.Year;
            ToDt.Day = EndDate.Day;
            ToDt.Month = EndDate.Month;
            ToDt.Year = EndDate.Year;

            string FN;
            DallaRa.Panchang Pnchg = new DallaRa.Panchang();
            System.Data.DataTable dt = new System.Data.DataTable();

            // Header rows and occurrence rows share this schema. A header row carries Date 0,
            // MonthNo 0, Vaar 0 and an empty FestivalValue, and the printing phase tests MonthNo
            // for 0 to recognise it, so a real occurrence never has month 0. SNo records insertion
            // order for the later sort.
            dt.Columns.AddRange(new System.Data.DataColumn[] { new System.Data.DataColumn  ("SNo",typeof(int))
                                                             , new System.Data.DataColumn  ("FestivalType",typeof(int))
                                                             , new System.Data.DataColumn  ("Date",typeof(int))
                                                             , new System.Data.DataColumn  ("MonthNo",typeof(int))
                                                             , new System.Data.DataColumn  ("Year",typeof(int))
                                                             , new System.Data.DataColumn  ("FestivalValue",typeof(string))
                                                             , new System.Data.DataColumn  ("Vaar",typeof(string))
                                                            } ); 

            new CalculationHelpers();

            // yr holds the year of the previous occurrence within the current type. Starting at 0
            // means the first occurrence of each type always gets a header, as long as real years
            // are nonzero.
            int yr = 0;
            System.Data.DataRow newRow = null;
            // m1 to m11 hold the FestivalType number written into the rows of each of the eleven
            // blocks. Each is assigned just before its block's loop.
            int m1 = 0;
            int m2 = 0;
            int m3 = 0;
            int m4 = 0;
            int m5 = 0;
            int m6 = 0;
            int m7 = 0;
            int m8 = 0;
            int m9 = 0;
            int m10 = 0;
            int m11 = 0;
            // The flag is set to false before every one of the eleven calls, so each call starts
            // with it cleared regardless of what an earlier call left.
            Pnchg.FillSubEventFlag = false;
            FN = "Masik GaneshChaturthi (S)_FP";
            // Block 1 of 11. The returned count bounds the loop, and the out Hashtables replace
            // whatever the previous call produced.
            ToTRecords = Pnchg.PanchangYearlyFestivalReport_FP(Dt, ToDt, FN, out P, out S, out DayNo, out FType, out Wkday, ChartType);
            // count is declared once and never reset. SNo therefore keeps rising across all
            // blocks, and within any one type the rows keep the order in which they were added.
            int count = 0;
            m1 = 1;
            // The inclusive bound ToTRecords-1 visits each returned index exactly once. With
            // ToTRecords 0 the body never runs.
            for (int i = 0; i <= (ToTRecords - 1); i++)
            {
                // Take occurrences "28/12/2023" then "11/1/2024": part [2] of the second is 2024,
                // which differs from yr 2023, so a 2024 header row is added first. Occurrences
                // must arrive grouped by year to get a single header per year.
                if (yr != System.Convert.ToInt32(S[i].ToString().Split('/')[2]))
                {
                    yr = System.Convert.ToInt32((S[i].ToString().Split('/'))[2]);
                    count++;
                    // Zero date fields and an empty value mark this row as a year separator rather
                    // than a date.
                    newRow = dt.NewRow();
                    newRow["SNo"] = count;
                    newRow["FestivalType"] = m1;
                    newRow["Date"] = 0;
                    newRow["MonthNo"] = 0;
                    newRow["Year"] = yr;
                    newRow["Vaar"] = 0;
                    newRow["FestivalValue"] = "";
                    dt.Rows.Add(newRow);
                }
                // The occurrence row is counted after any header, so the header's SNo is one lower
                // and prints first.
                count++;
                newRow = dt.NewRow();
                newRow["SNo"] = count;
                newRow["FestivalType"] = m1;
                // "14/3/2024" splits into Date 14, MonthNo 3 and Year 2024. A string with fewer
                // than three '/'-separated parts throws IndexOutOfRangeException, and a
                // non-numeric part makes Convert.ToInt32 throw FormatException.
                newRow["Date"] = System.Convert.ToInt32((S[i].ToString().Split('/'))[0]);
                newRow["MonthNo"] = System.Convert.ToInt32((S[i].ToString().Split('/'))[1]);
                newRow["Year"] = System.Convert.ToInt32((S[i].ToString().Split('/'))[2]);
                // Vaar is later used as an index into WeekdayNames, so the value must fall within
                // that array's range.
                newRow["Vaar"] = System.Convert.ToInt32(Wkday[i]);
                // When FType is 3, the display name is looked up in FestivalNames at index DayNo.
                // Any other FType uses the text in P unchanged.
                if (System.Convert.ToInt32(FType[i]) == 3)
                    newRow["FestivalValue"] = FestivalNames[System.Convert.ToInt32(DayNo[i])];
                else
                    newRow["FestivalValue"] = P[i].ToString();

                dt.Rows.Add(newRow);
            }

            // Block 2 uses type 2, whose heading is arr2[1]. yr is reset so this type's first
            // occurrence gets its own year header, even when its year matches the last year of
            // type 1.
            Pnchg.FillSubEventFlag = false;
            yr = 0;
            FN = "Masik GaneshChaturthi (K)_FP";
            // The FN string selects which occurrences the call returns. Each block passes a
            // different name, but the date range and ChartType stay the same.
            ToTRecords = Pnchg.PanchangYearlyFestivalReport_FP(Dt, ToDt, FN, out P, out S, out DayNo, out FType, out Wkday, ChartType);
            m2 = 2;
            for (int i = 0; i <= (ToTRecords - 1); i++)
            {
                if (yr != System.Convert.ToInt32(S[i].ToString().Split('/')[2]))
                {
                    yr = System.Convert.ToInt32((S[i].ToString().Split('/'))[2]);
                    count++;
                    newRow = dt.NewRow();
                    newRow["SNo"] = count;
                    newRow["FestivalType"] = m2;
                    newRow["Date"] = 0;
                    newRow["MonthNo"] = 0;
                    newRow["Year"] = yr;
                    newRow["Vaar"] = 0;
                    newRow["FestivalValue"] = "";
                    dt.Rows.Add(newRow);
                }
                count++;
                newRow = dt.NewRow();
                newRow["SNo"] = count;
                newRow["FestivalType"] = m2;
                newRow["Date"] = System.Convert.ToInt32((S[i].ToString().Split('/'))[0]);
                newRow["MonthNo"] = System.Convert.ToInt32((S[i].ToString().Split('/'))[1]);
                newRow["Year"] = System.Convert.ToInt32((S[i].ToString().Split('/'))[2]);
                newRow["Vaar"] = System.Convert.ToInt32(Wkday[i]);
                if (System.Convert.ToInt32(FType[i]) == 3)
                    newRow["FestivalValue"] = FestivalNames[System.Convert.ToInt32(DayNo[i])];
                else
                    newRow["FestivalValue"] = P[i].ToString();

                dt.Rows.Add(newRow);

            }

            // Block 3 uses type 3, whose heading is arr2[2]. The type numbers and the heading
            // order must stay aligned if blocks are added or reordered.
            Pnchg.FillSubEventFlag = false;
            yr = 0;
            FN = "Masik Shivaratri";
            ToTRecords = Pnchg.PanchangYearlyFestivalReport_FP(Dt, ToDt, FN, out P, out S, out DayNo, out FType, out Wkday, ChartType);
            m3 = 3;
            for (int i = 0; i <= (ToTRecords - 1); i++)
            {
                if (yr != System.Convert.ToInt32(S[i].ToString().Split('/')[2]))
                {
                    yr = System.Convert.ToInt32((S[i].ToString().Split('/'))[2]);
                    count++;
                    newRow = dt.NewRow();
                    newRow["SNo"] = count;
                    newRow["FestivalType"] = m3;
                    newRow["Date"] = 0;
                    newRow["MonthNo"] = 0;
                    newRow["Year"] = yr;
                    newRow["Vaar"] = 0;
                    newRow["FestivalValue"] = "";
                    dt.Rows.Add(newRow);
                }
                count++;
                newRow = dt.NewRow();
                newRow["SNo"] = count;
                newRow["FestivalType"] = m3;
                newRow["Date"] = System.Convert.ToInt32((S[i].ToString().Split('/'))[0]);
                newRow["MonthNo"] = System.Convert.ToInt32((S[i].ToString().Split('/'))[1]);
                newRow["Year"] = System.Convert.ToInt32((S[i].ToString().Split('/'))[2]);
                newRow["Vaar"] = System.Convert.ToInt32(Wkday[i]);
                if (System.Convert.ToInt32(FType[i]) == 3)
                    newRow["FestivalValue"] = FestivalNames[System.Convert.ToInt32(DayNo[i])];
                else
                    newRow["FestivalValue"] = P[i].ToString();

                dt.Rows.Add(newRow);

            }


            // Block 4 uses type 4, whose heading is arr2[3]. The flag reset, year reset and row
            // layout match the earlier blocks.
            Pnchg.FillSubEventFlag = false;
            yr = 0;
            FN = "Masik Durgashtami";
            ToTRecords = Pnchg.PanchangYearlyFestivalReport_FP(Dt, ToDt, FN, out P, out S, out DayNo, out FType, out Wkday, ChartType);
            m4 = 4;
            for (int i = 0; i <= (ToTRecords - 1); i++)
            {
                if (yr != System.Convert.ToInt32(S[i].ToString().Split('/')[2]))
                {
                    yr = System.Convert.ToInt32((S[i].ToString().Split('/'))[2]);
                    count++;
                    newRow = dt.NewRow();
                    newRow["SNo"] = count;
                    newRow["FestivalType"] = m4;
                    newRow["Date"] = 0;
                    newRow["MonthNo"] = 0;
                    newRow["Year"] = yr;
                    newRow["Vaar"] = 0;
                    newRow["FestivalValue"] = "";
                    dt.Rows.Add(newRow);
                }
                count++;
                newRow = dt.NewRow();
                newRow["SNo"] = count;
                newRow["FestivalType"] = m4;
                newRow["Date"] = System.Convert.ToInt32((S[i].ToString().Split('/'))[0]);
                newRow["MonthNo"] = System.Convert.ToInt32((S[i].ToString().Split('/'))[1]);
                newRow["Year"] = System.Convert.ToInt32((S[i].ToString().Split('/'))[2]);
                newRow["Vaar"] = System.Convert.ToInt32(Wkday[i]);
                if (System.Convert.ToInt32(FType[i]) == 3)
                    newRow["FestivalValue"] = FestivalNames[System.Convert.ToInt32(DayNo[i])];
                else
                    newRow["FestivalValue"] = P[i].ToString();

                dt.Rows.Add(newRow);


            }

            // Block 5 uses type 5, whose heading is arr2[4].
            Pnchg.FillSubEventFlag = false;
            yr = 0;
            FN = "Masik Kalashtami";
            ToTRecords = Pnchg.PanchangYearlyFestivalReport_FP(Dt, ToDt, FN, out P, out S, out DayNo, out FType, out Wkday, ChartType);
            m5 = 5;
            for (int i = 0; i <= (ToTRecords - 1); i++)
            {
                if (yr != System.Convert.ToInt32(S[i].ToString().Split('/')[2]))
                {
                    yr = System.Convert.ToInt32((S[i].ToString().Split('/'))[2]);
                    count++;
                    newRow = dt.NewRow();
                    newRow["SNo"] = count;
                    newRow["FestivalType"] = m5;
                    newRow["Date"] = 0;
                    newRow["MonthNo"] = 0;
                    newRow["Year"] = yr;
                    newRow["Vaar"] = 0;
                    newRow["FestivalValue"] = "";
                    dt.Rows.Add(newRow);
                }
                count++;
                newRow = dt.NewRow();
                newRow["SNo"] = count;
                newRow["FestivalType"] = m5;
                newRow["Date"] = System.Convert.ToInt32((S[i].ToString().Split('/'))[0]);
                newRow["MonthNo"] = System.Convert.ToInt32((S[i].ToString().Split('/'))[1]);
                newRow["Year"] = System.Convert.ToInt32((S[i].ToString().Split('/'))[2]);
                newRow["Vaar"] = System.Convert.ToInt32(Wkday[i]);
                if (System.Convert.ToInt32(FType[i]) == 3)
                    newRow["FestivalValue"] = FestivalNames[System.Convert.ToInt32(DayNo[i])];
                else
                    newRow["FestivalValue"] = P[i].ToString();

                dt.Rows.Add(newRow);

            }

            // Block 6 uses type 6, whose heading is arr2[5]. Its year headers start from yr 0
            // again.
            Pnchg.FillSubEventFlag = false;
            yr = 0;
            FN = "Amavasya";
            ToTRecords = Pnchg.PanchangYearlyFestivalReport_FP(Dt, ToDt, FN, out P, out S, out DayNo, out FType, out Wkday, ChartType);
            m6 = 6;
            for (int i = 0; i <= (ToTRecords - 1); i++)
            {
                if (yr != System.Convert.ToInt32(S[i].ToString().Split('/')[2]))
                {
                    yr = System.Convert.ToInt32((S[i].ToString().Split('/'))[2]);
                    count++;
                    newRow = dt.NewRow();
                    newRow["SNo"] = count;
                    newRow["FestivalType"] = m6;
                    newRow["Date"] = 0;
                    newRow["MonthNo"] = 0;
                    newRow["Year"] = yr;
                    newRow["Vaar"] = 0;
                    newRow["FestivalValue"] = "";
                    dt.Rows.Add(newRow);
                }
                count++;
                newRow = dt.NewRow();
                newRow["SNo"] = count;
                newRow["FestivalType"] = m6;
                newRow["Date"] = System.Convert.ToInt32((S[i].ToString().Split('/'))[0]);
                newRow["MonthNo"] = System.Convert.ToInt32((S[i].ToString().Split('/'))[1]);
                newRow["Year"] = System.Convert.ToInt32((S[i].ToString().Split('/'))[2]);
                newRow["Vaar"] = System.Convert.ToInt32(Wkday[i]);
                if (System.Convert.ToInt32(FType[i]) == 3)
                    newRow["FestivalValue"] = FestivalNames[System.Convert.ToInt32(DayNo[i])];
                else
                    newRow["FestivalValue"] = P[i].ToString();

                dt.Rows.Add(newRow);

            }

            // Block 7 uses type 7, whose heading is arr2[6].
            Pnchg.FillSubEventFlag = false;
            yr = 0;
            FN = "Pradosh Vrat (S)_FP";
            ToTRecords = Pnchg.PanchangYearlyFestivalReport_FP(Dt, ToDt, FN, out P, out S, out DayNo, out FType, out Wkday, ChartType);
            m7 = 7;
            for (int i = 0; i <= (ToTRecords - 1); i++)
            {
                if (yr != System.Convert.ToInt32(S[i].ToString().Split('/')[2]))
                {
                    yr = System.Convert.ToInt32((S[i].ToString().Split('/'))[2]);
                    count++;
                    newRow = dt.NewRow();
                    newRow["SNo"] = count;
                    newRow["FestivalType"] = m7;
                    newRow["Date"] = 0;
                    newRow["MonthNo"] = 0;
                    newRow["Year"] = yr;
                    newRow["Vaar"] = 0;
                    newRow["FestivalValue"] = "";
                    dt.Rows.Add(newRow);
                }
                count++;
                newRow = dt.NewRow();
                newRow["SNo"] = count;
                newRow["FestivalType"] = m7;
                newRow["Date"] = System.Convert.ToInt32((S[i].ToString().Split('/'))[0]);
                newRow["MonthNo"] = System.Convert.ToInt32((S[i].ToString().Split('/'))[1]);
                newRow["Year"] = System.Convert.ToInt32((S[i].ToString().Split('/'))[2]);
                newRow["Vaar"] = System.Convert.ToInt32(Wkday[i]);
                if (System.Convert.ToInt32(FType[i]) == 3)
                    newRow["FestivalValue"] = FestivalNames[System.Convert.ToInt32(DayNo[i])];
                else
                    newRow["FestivalValue"] = P[i].ToString();

                dt.Rows.Add(newRow);
            }

            // Block 8 uses type 8, whose heading is arr2[7].
            Pnchg.FillSubEventFlag = false;
            yr = 0;
            FN = "Pradosh Vrat (K)_FP";
            ToTRecords = Pnchg.PanchangYearlyFestivalReport_FP(Dt, ToDt, FN, out P, out S, out DayNo, out FType, out Wkday, ChartType);
            m8 = 8;
            for (int i = 0; i <= (ToTRecords - 1); i++)
            {
                if (yr != System.Convert.ToInt32(S[i].ToString().Split('/')[2]))
                {
                    yr = System.Convert.ToInt32((S[i].ToString().Split('/'))[2]);
                    count++;
                    newRow = dt.NewRow();
                    newRow["SNo"] = count;
                    newRow["FestivalType"] = m8;
                    newRow["Date"] = 0;
                    newRow["MonthNo"] = 0;
                    newRow["Year"] = yr;
                    newRow["Vaar"] = 0;
                    newRow["FestivalValue"] = "";
                    dt.Rows.Add(newRow);
                }
                count++;
                newRow = dt.NewRow();
                newRow["SNo"] = count;
                newRow["FestivalType"] = m8;
                newRow["Date"] = System.Convert.ToInt32((S[i].ToString().Split('/'))[0]);
                newRow["MonthNo"] = System.Convert.ToInt32((S[i].ToString().Split('/'))[1]);
                newRow["Year"] = System.Convert.ToInt32((S[i].ToString().Split('/'))[2]);
                newRow["Vaar"] = System.Convert.ToInt32(Wkday[i]);
                if (System.Convert.ToInt32(FType[i]) == 3)
                    newRow["FestivalValue"] = FestivalNames[System.Convert.ToInt32(DayNo[i])];
                else
                    newRow["FestivalValue"] = P[i].ToString();

                dt.Rows.Add(newRow);

            }

            // Block 9 uses type 9, whose heading is arr2[8].
            Pnchg.FillSubEventFlag = false;
            yr = 0;
            FN = "Purnima Vrat";
            ToTRecords = Pnchg.PanchangYearlyFestivalReport_FP(Dt, ToDt, FN, out P, out S, out DayNo, out FType, out Wkday, ChartType);
            m9 = 9;
            for (int i = 0; i <= (ToTRecords - 1); i++)
            {
                if (yr != System.Convert.ToInt32(S[i].ToString().Split('/')[2]))
                {
                    yr = System.Convert.ToInt32((S[i].ToString().Split('/'))[2]);
                    count++;
                    newRow = dt.NewRow();
                    newRow["SNo"] = count;
                    newRow["FestivalType"] = m9;
                    newRow["Date"] = 0;
                    newRow["MonthNo"] = 0;
                    newRow["Year"] = yr;
                    newRow["Vaar"] = 0;
                    newRow["FestivalValue"] = "";
                    dt.Rows.Add(newRow);
                }
                count++;
                newRow = dt.NewRow();
                newRow["SNo"] = count;
                newRow["FestivalType"] = m9;
                newRow["Date"] = System.Convert.ToInt32((S[i].ToString().Split('/'))[0]);
                newRow["MonthNo"] = System.Convert.ToInt32((S[i].ToString().Split('/'))[1]);
                newRow["Year"] = System.Convert.ToInt32((S[i].ToString().Split('/'))[2]);
                newRow["Vaar"] = System.Convert.ToInt32(Wkday[i]);
                if (System.Convert.ToInt32(FType[i]) == 3)
                    newRow["FestivalValue"] = FestivalNames[System.Convert.ToInt32(DayNo[i])];
                else
                    newRow["FestivalValue"] = P[i].ToString();

                dt.Rows.Add(newRow);


            }

            // Block 10 uses type 10, whose heading is arr2[9].
            Pnchg.FillSubEventFlag = false;
            yr = 0;
            FN = "Ekadashi Vrat";
            ToTRecords = Pnchg.PanchangYearlyFestivalReport_FP(Dt, ToDt, FN, out P, out S, out DayNo, out FType, out Wkday, ChartType);
            m10 = 10;
            for (int i = 0; i <= (ToTRecords - 1); i++)
            {
                if (yr != System.Convert.ToInt32(S[i].ToString().Split('/')[2]))
                {
                    yr = System.Convert.ToInt32((S[i].ToString().Split('/'))[2]);
                    count++;
                    newRow = dt.NewRow();
                    newRow["SNo"] = count;
                    newRow["FestivalType"] = m10;
                    newRow["Date"] = 0;
                    newRow["MonthNo"] = 0;
                    newRow["Year"] = yr;
                    newRow["Vaar"] = 0;
                    newRow["FestivalValue"] = "";
                    dt.Rows.Add(newRow);
                }
                count++;
                newRow = dt.NewRow();
                newRow["SNo"] = count;
                newRow["FestivalType"] = m10;
                newRow["Date"] = System.Convert.ToInt32((S[i].ToString().Split('/'))[0]);
                newRow["MonthNo"] = System.Convert.ToInt32((S[i].ToString().Split('/'))[1]);
                newRow["Year"] = System.Convert.ToInt32((S[i].ToString().Split('/'))[2]);
                newRow["Vaar"] = System.Convert.ToInt32(Wkday[i]);
                if (System.Convert.ToInt32(FType[i]) == 3)
                    newRow["FestivalValue"] = FestivalNames[System.Convert.ToInt32(DayNo[i])];
                else
                    newRow["FestivalValue"] = P[i].ToString();
                dt.Rows.Add(newRow);

            }

            // Block 11 uses type 11, the last one. Its heading is arr2[10], the final entry in
            // both heading arrays.
            Pnchg.FillSubEventFlag = false;
            yr = 0;
            FN = "Shri Satyanarayana Vrat";

            ToTRecords = Pnchg.PanchangYearlyFestivalReport_FP(Dt, ToDt, FN, out P, out S, out DayNo, out FType, out Wkday, ChartType);
            m11 = 11;
            for (int i = 0; i <= (ToTRecords - 1); i++)
            {

                if (yr != System.Convert.ToInt32(S[i].ToString().Split('/')[2]))
                {
                    yr = System.Convert.ToInt32((S[i].ToString().Split('/'))[2]);
                    count++;
                    newRow = dt.NewRow();
                    newRow["SNo"] = count;
                    newRow["FestivalType"] = m11;
                    newRow["Date"] = 0;
                    newRow["MonthNo"] = 0;
                    newRow["Year"] = yr;
                    newRow["Vaar"] = 0;
                    newRow["FestivalValue"] = "";
                    dt.Rows.Add(newRow);
                }
                count++;
                newRow = dt.NewRow();
                newRow["SNo"] = count;
                newRow["FestivalType"] = m11;
                newRow["Date"] = System.Convert.ToInt32((S[i].ToString().Split('/'))[0]);
                newRow["MonthNo"] = System.Convert.ToInt32((S[i].ToString().Split('/'))[1]);
                newRow["Year"] = System.Convert.ToInt32((S[i].ToString().Split('/'))[2]);
                newRow["Vaar"] = System.Convert.ToInt32(Wkday[i]);
                if (System.Convert.ToInt32(FType[i]) == 3)
                    newRow["FestivalValue"] = FestivalNames[System.Convert.ToInt32(DayNo[i])];
                else
                    newRow["FestivalValue"] = P[i].ToString();

                dt.Rows.Add(newRow);
            }

            // mems is the number of types printed. It must equal the number of blocks above and
            // the length of both heading arrays, because headings are read at arr2[type-1].
            int mems = 11;
            // The report title defaults to this string and is swapped when ChartType is neither 0
            // nor 11. The same test later picks the headings and the brackets, and the title is
            // followed by a blank line.
            FN = "Masik Vrat";
            if (ChartType != 0 && ChartType != 11)
                FN = "ekfld ozr";
            b.Append(FN + "\r\n\r\n");

            // m2 is reused here to track the last printed type. Resetting it to 0, which no row
            // carries, forces a heading before the first printed row.
            m2 = 0;
            // These brackets wrap each year line. With the default set, a 2024 header prints as
            // "(" plus the resource segment, a space, "2024" and ")".
            string strmessage = "(";
            string strmessage1 = ")";
            // Headings are indexed by type minus one, so entry 0 belongs to type 1 and entry 10 to
            // type 11.
            string[] arr1 =	{	"Masik Ganesh Chaturthi (Shukla Paksh)"
																  , "Masik Ganesh Chaturthi (Krishna Paksh)"
																  , "Masik Shivratri"
				                                                  , "Masik Durgashtami"
				                                                  , "Masik Kalashtami"
				                                                  , "Amavasya"
 				                                                  , "Pradosh Vrat (Shukla Paksh)"
				                                                  , "Pradosh Vrat (Krishna Paksh)"
				                                                  , "Purnima"
				                                                  , "Ekadashi Vrat"
				                                                  , "Masik Satya Narayan Vrat"
			                                                      }; 
            // arr2 refers to the same array as arr1, and arr2 is the one read during printing.
            string[] arr2 = arr1;

            // This uses the same ChartType test as the title, so the headings and the bracket
            // characters always switch together.
            if (ChartType != 0 && ChartType != 11)
            {
                arr1 = new string[] {	"x.ks'k prqFkhZ ¼'kqDy i{k½"
				                    , "x.ks'k prqFkhZ ¼Ñ\".k i{k½"
				                    , "ekfld f'kojkf="
				                    , "ekfld nqxkZ\"Veh"
				                    , "ekfld dkyk\"Veh"
				                    , "vekoL;k"
				                    , "Án¨\"k ozr ¼'kqDy i{k½"
				                    , "Án¨\"k ozr ¼Ñ\".k i{k½"
				                    , "iwf.kZek"
				                    , ",dkn'kh ozr"
				                    , "ekfld lR;ukjk;.k ozr"
                                        }; 
                // arr2 still points to the default array from its declaration, so it must be
                // repointed here, or printing would keep the default headings.
                arr2 = arr1; 
                strmessage = "¼";
                strmessage1 = "½";
            } 
			// Types print in number order from 1 to mems, so all occurrences of one type appear
			// together, each year block in the order it was collected.
			for (int i = 1; i <=mems; i++)
			{
				// The filter keeps only rows of type i, and sorting by SNo restores insertion
				// order. That places each year header directly before its occurrences.
				System.Data.DataRow[] drLst = dt.Select("FestivalType=" + i, "SNo ASC");
				for (int j = 0; j <= drLst.Length - 1; j++)
				{
					// drLst holds a single type, so the heading prints once, on its first row. A
					// type with no rows gets no heading at all.
					if (m2 != (System.Convert.ToInt32(drLst[j]["FestivalType"])))
					{
						m2 = System.Convert.ToInt32(drLst[j]["FestivalType"]);
						b.Append("\r\n" + arr2[m2 - 1] + "\r\n");
					}
					// MonthNo 0 identifies a header row inserted during collection, so these rows
					// print a year line instead of a date line.
					if (System.Convert.ToInt32(drLst[j]["MonthNo"]) == 0)
					{
						// The year text is element 3 of the expanded PrnPanchEkadashiRpt resource,
						// followed by a space and the year. The expansion must therefore yield at
						// least four segments.
						FN = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " " + System.Convert.ToInt32(drLst[j]["Year"]);
						b.Append(strmessage + FN + strmessage1 + "\r\n");
					}
					else
					{
						// An entry line holds the name, weekday and date, separated by double
						// tabs. The weekday comes from WeekdayNames indexed by Vaar. The day is
						// padded to two digits, so 5 prints as "05". The month name comes from
						// MonthNames, indexed MonthNo-1, so MonthNo is expected to be 1 to 12.
						b.Append(drLst[j]["FestivalValue"].ToString() + "\t\t" + WeekdayNames[System.Convert.ToInt32(drLst[j]["Vaar"])] + "\t\t" + string.Format("{0:D2}", System.Convert.ToInt32(drLst[j]["Date"])) + " " + MonthNames[System.Convert.ToInt32(drLst[j]["MonthNo"]) - 1] + "\r\n");
					}
				}
			} 
// Once the report text is built, the shared DallaRa.GlobalFunction.ActiveSet is set to null. The
// report calls above all ran with whatever value it held before.
DallaRa.GlobalFunction.ActiveSet = null;
		}
    }
}

#pragma warning restore 1591
