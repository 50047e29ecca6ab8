/*
 * Writes a tab-separated text table of muhurta time segments into the caller's StringBuilder. The
 * table has a title, two header lines, and then one block of rows per date, with a month heading
 * whenever the month or year changes. For each date, muhurtaProcess supplies the day's time rows.
 * For each row, ShowTimesKundli positions CurrentIndex in muhurtaProcess.Alf, and the code walks
 * the entries that make up that row. Consecutive entries sharing one tithi label, sign index and
 * nakshatra index merge into a segment whose printed percentage is the best entry score; a change
 * closes and prints it. Category 1 sub-index 4 and category 20 sub-index 1 use a layout with an
 * extra BuildRekhaString2 column; all other combinations use the plain one.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using DallaRa;
using Microsoft.Win32;
using System.Windows.Markup;
using System.Management;
using System.Text;
using CityDB;
using System.Windows.Resources;
using System.Linq;
using System.Security.Cryptography;
using Newtonsoft.Json;
using System.Windows.Xps.Packaging;
using System.Windows.Xps;
using System.Printing;
using System.Windows.Xps.Serialization;
using System.Windows.Controls.Primitives;

namespace Horoscope
{
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Sb is passed by ref but never reassigned, only appended to, so all text lands in the
        /// caller's builder. Each muhurtaProcess call overwrites control fields such as dateTable,
        /// timeTable, timeBuffer, kundliBuffer, CurrentIndex and recordResult, so their values
        /// after this method reflect the last date and row processed.
        /// </summary>
        private void AppendMuhurtaTable(ref StringBuilder Sb)
        {
            int ii;
            string[] langStrArr, langStrArr2;

            // The global active set is cleared and then pointed at this control's activeSet, ahead
            // of every muhurtaProcess call in the method.
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = activeSet;
            // dateTable rows carry the date text in column 0, with '/' as separator as the later
            // Replace shows, and a weekday index in column 1 that selects from WeekdayNames.
            dateMode = 1;
            dateTable = muhurtaProcess.CallFillDates(dateMode);

            // dt is filled for the current chart type and category, then filtered by a
            // DataTable.Select expression on SubIndex to find the sub-category name used as the
            // title.
            System.Data.DataTable dt = new System.Data.DataTable();
            GlobalFunction.GetSubCategoryFromMuhurtha(ChartType, ref dt, (byte)CategoryIndex);
            // subIndex is concatenated into the filter text as-is, so its string form must be
            // something the Select expression parser accepts as a value.
            DataRow[] results = dt.Select("SubIndex=" + subIndex);
            // At least one row must match; with none, results[0] throws IndexOutOfRangeException
            // before anything is appended. The title is followed by one blank line.
            string strList = results[0]["SubCategory"].ToString();
            Sb.Append(strList + "\r\n\r\n");

            // langStrArr supplies the two prefixes for numbered tithi labels: index 0 for tithi
            // values below 15 and index 1 for values from 16 to 29. Each is printed with a number
            // after a space.
            langStrArr = GlobalState.ExpandTemplateSegments(langResources.GetString("TablesPakshaNm"), ref langResources);

            // Only indexes 14 and 15 of langStrArr2 are read. They are the whole labels printed,
            // without a number, when the tithi is exactly 15 or exactly 30.
            langStrArr2 = GlobalState.ExpandTemplateSegments(langResources.GetString("PanchKaranTithiNm3"), ref langResources);

            // kk indexes header labels. kk6 is the number printed after a paksha prefix, derived
            // from the tithi by CalculationHelpers.FloorRemainderFloat with divisor 15 and cast to
            // byte.
            byte kk, kk6;
            // m1 means a segment is open with a start time in muTime; m2 means it also has an end
            // time in muEndTime. Every path sets or clears them together, and the closing checks
            // require both.
            bool m1, m2;
            // muTime, muEndTime and muLan hold the open segment's start, end and tithi label. str2
            // holds the label of the entry just read, and nextEndTime holds that entry's end time
            // while walking forward.
            string str, str2, muTime, muEndTime, nextEndTime, muLan;
            DtType d1;
            TmType t1;
            // muKind2 and muNak are the open segment's sign and nakshatra indexes, compared
            // against lgn and nak of the entry just read. muIndex and muYear remember the month
            // and year of the last heading written.
            int muIndex, muYear, muKind2, muNak, lgn, nak;
            // clr counts rows printed for the current date. ViScc is one entry's score as a whole
            // percent, and maxScore is the highest ViScc seen in the open segment.
            int clr, ViScc, maxScore;

            /*****************************/
            if (!((CategoryIndex == 1 && subIndex == 4) || (CategoryIndex == 20 && subIndex == 1)))
            {
                // Plain layout: eight labels taken from expanded resource strings, where the index
                // after each call picks one segment. Latitudes is a field of the control and is
                // overwritten here. The first six labels form the first header line and the last
                // two form the second.
                Latitudes = new String[8] { GlobalState.ExpandTemplateSegments(langResources.GetString("Date"), ref langResources)[0], GlobalState.ExpandTemplateSegments(langResources.GetString("Day1"), ref langResources)[0],
                    GlobalState.ExpandTemplateSegments(langResources.GetString("PrnMuTimesTopHead"), ref langResources)[8], GlobalState.ExpandTemplateSegments(langResources.GetString("Tithi"), ref langResources)[0],
                    GlobalState.ExpandTemplateSegments(langResources.GetString("TevaCommonStr"), ref langResources)[7],GlobalState.ExpandTemplateSegments(langResources.GetString("tPlanetDegree"), ref langResources)[5],
                    GlobalState.ExpandTemplateSegments(langResources.GetString("PrnMuTimesTopHead"), ref langResources)[9],
                    GlobalState.ExpandTemplateSegments(langResources.GetString("PrnMuTimesTopHead"), ref langResources)[10] };

                // Traced: kk 0 writes label 0; kk 1 first adds an empty cell; kk 3 adds an empty
                // cell and a literal '%' cell. The first header line thus reads label0, blank,
                // label1, label2, blank, %, label3, label4, label5, each followed by a tab.
                for (kk = 0; kk < Latitudes.Length - 2; kk++)
                {
                    if ((kk == 1) || (kk == 3))
                        Sb.Append("\t");

                    if (kk == 3)
                        Sb.Append("%\t");

                    Sb.Append(Latitudes[kk] + "\t");
                }
                Sb.Append("\r\n");

                // The second header line places labels 6 and 7 after three empty cells.
                Sb.Append("\t\t\t" + Latitudes[6] + "\t" + Latitudes[7]);
                Sb.Append("\r\n");

                // These values are set once for the whole table, not per date. Later only m1, m2
                // and clr are reset for each new date, and maxScore after each printed row.
                str = ""; m1 = false; m2 = false; str2 = ""; muTime = ""; muEndTime = ""; nextEndTime = "";

                // d1 parses each date's text and t1 converts Alf times to text. Both objects are
                // reused for every date and entry.
                d1 = new DtType();
                t1 = new TmType();
                // The second layout starts muKind2, muNak, lgn and nak at -1 instead of 0.
                muIndex = 0; muYear = 0; muKind2 = 0; muNak = 0;
                lgn = 0; nak = 0;
                clr = 0; maxScore = 0;

                ViScc = 0;
                muLan = "";

                int kk1;
                kk1 = 0;
                // Dates are handled in dateTable order. Because the heading check compares with
                // the previous date only, a month that reappears after a different one gets a
                // second heading.
                for (kk1 = 0; kk1 < dateTable.Rows.Count; kk1++)
                {
                    // Column 0 is the date text that StrToDtType parses into d1's Month and Year.
                    str = dateTable.Rows[kk1][0].ToString();
                    d1.StrToDtType(str);

                    // A month heading is written whenever month or year changes. Because muIndex
                    // starts at 0, the first date always gets one. Month must be 1..12 to index
                    // MonthNames.
                    if ((d1.Month != muIndex) || (d1.Year != muYear))
                    {
                        muIndex = d1.Month;
                        muYear = d1.Year;

                        Sb.Append(MonthNames[muIndex - 1] + separatorText + muYear + "\r\n");
                    }

                    // bestTimeIndex and SelectedDateIndex are fields passed to the muhurtaProcess
                    // calls below, so they are set for this date before any of those calls run.
                    bestTimeIndex = 0;

                    SelectedDateIndex = kk1;
                    // CallFillTime fills timeBuffer with one status per time row. A value of 0
                    // marks a slot to list, and 1 marks a slot to leave out. It must run before
                    // ShowTimesKundli and SetRecForMuArr for this line, since those read the same
                    // SelectedDateIndex.
                    timeTable = muhurtaProcess.CallFillTime(SelectedDateIndex, out timeBuffer, out timeIndexes);

                    // SetRecForMuArr runs with 2 once per date at time index 0, and then with 7
                    // for each row handled below. recordResult keeps only the latest return value
                    // and is not checked here.
                    recordResult = muhurtaProcess.SetRecForMuArr(2, SelectedDateIndex, 0);

                    // Clearing the flags per date discards any segment still open from the
                    // previous date instead of continuing it into this one.
                    m1 = false; m2 = false;

                    // With clr at 0, the first row printed for this date gets the date and weekday
                    // cells.
                    clr = 0;
                    int cc4 = 0;
                    // Rows are visited in timeTable order. Rows marked 1 skip ShowTimesKundli
                    // entirely, so CurrentIndex keeps the value set by the last row that was read.
                    for (cc4 = 0; cc4 < timeTable.Rows.Count; cc4++)
                    {
                        // In this layout, rows whose timeBuffer entry is 1 are skipped
                        // and do not close the running segment. Only the end-of-day check at 391
                        // flushes it. In the second layout, by contrast, a 1 ends the segment
                        // immediately at 853.
                        if (timeBuffer[cc4] != 1)
                        {
                            // ShowTimesKundli sets CurrentIndex to the first Alf entry inside this
                            // row. The previous entry's ToTime becomes the row's start time and
                            // this entry's ToTime becomes the first end, so CurrentIndex must be
                            // at least 1.
                            bestTimeIndex = cc4;
                            muhurtaProcess.ShowTimesKundli(SelectedDateIndex, bestTimeIndex, out kundliBuffer, out CurrentIndex);

                            recordResult = muhurtaProcess.SetRecForMuArr(7, SelectedDateIndex, bestTimeIndex);

                            t1.NumToTmType(muhurtaProcess.Alf[CurrentIndex - 1].ToTime);
                            str = t1.TimeToStr();

                            // A row with a status other than 0 or 1 is read by ShowTimesKundli but
                            // adds nothing to a segment. It can still reach the end-of-day print
                            // below.
                            if (timeBuffer[cc4] == 0)
                            {
                                // No segment is open, so a new one starts at the row's start time.
                                // Its first entry fixes the end time, the score and the three
                                // attributes later entries are matched against.
                                if (!m1)
                                {
                                    muTime = str;
                                    m1 = true;

                                    t1.NumToTmType(muhurtaProcess.Alf[CurrentIndex].ToTime);
                                    str = t1.TimeToStr();
                                    muEndTime = str;
                                    m2 = true;

                                    // Scores are integer percentages: 37 points of a maximum of 50
                                    // gives 3700 / 50 = 74, and 2 of 3 truncates to 66. A maximum
                                    // of 0 throws DivideByZeroException.
                                    ViScc = muhurtaProcess.Alf[CurrentIndex].Points * 100 / muhurtaProcess.AlfTotMaxMarks[CurrentIndex];
                                    if (maxScore < ViScc)
                                        maxScore = ViScc;

                                    // str2 is cleared and then always set by one of the four
                                    // branches below.
                                    str2 = "";

                                    kk6 = (byte)CalculationHelpers.FloorRemainderFloat(muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi, 15f);
                                    // Label choice by tithi value: 30 prints langStrArr2[15]
                                    // alone, 15 prints langStrArr2[14] alone, 16 to 29 print
                                    // langStrArr[1] plus kk6, and anything below 15 prints
                                    // langStrArr[0] plus kk6.
                                    if (muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi > 15)
                                    {
                                        if (muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi == 30)
                                            str2 = langStrArr2[15];
                                        else
                                        {
                                            str2 = langStrArr[1];
                                            str2 = str2 + " " + kk6;
                                        }
                                    }
                                    else if (muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi == 15)
                                        str2 = langStrArr2[14];
                                    else
                                    {
                                        str2 = langStrArr[0];
                                        str2 = str2 + " " + kk6;
                                    }

                                    // Element 2 of Rasi and Nakshatra is the one this table
                                    // reports. The values are later used as indexes into SignNames
                                    // and NakshatraNames2, so they must lie within those arrays.
                                    lgn = muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2];
                                    nak = muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2];

                                    // The new segment's matching attributes are copied from its
                                    // first entry.
                                    muLan = str2;
                                    muKind2 = lgn;
                                    muNak = nak;

                                    // Walks Alf forward until the open segment's end text equals
                                    // the row's end time in timeTable column 1. The test compares
                                    // strings, so TimeToStr must format exactly like that column;
                                    // otherwise CurrentIndex keeps rising past the row's entries.
                                    while (timeTable.Rows[cc4][1].ToString() != muEndTime)
                                    {
                                        // CurrentIndex is advanced in place. After the walk it
                                        // points at the last entry read, which is where the
                                        // end-of-day walk continues from.
                                        CurrentIndex++;
                                        t1.NumToTmType(muhurtaProcess.Alf[CurrentIndex].ToTime);
                                        str = t1.TimeToStr();
                                        nextEndTime = str;
                                        m2 = true;

                                        str2 = "";

                                        kk6 = (byte)CalculationHelpers.FloorRemainderFloat(muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi, 15f);
                                        if (muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi > 15)
                                        {
                                            if (muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi == 30)
                                                str2 = langStrArr2[15];
                                            else
                                            {
                                                str2 = langStrArr[1];
                                                str2 = str2 + " " + kk6;
                                            }
                                        }
                                        else if (muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi == 15)
                                            str2 = langStrArr2[14];
                                        else
                                        {
                                            str2 = langStrArr[0];
                                            str2 = str2 + " " + kk6;
                                        }

                                        lgn = muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2];
                                        nak = muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2];

                                        // An entry with the same label, sign and nakshatra extends
                                        // the segment to its end and stops the walk for this row,
                                        // even if the row's end has not been reached. Later
                                        // entries of a row that is not the last are never read.
                                        if ((muLan == str2) && (muKind2 == lgn) && (muNak == nak))
                                        {
                                            muEndTime = nextEndTime;
                                            m2 = true;

                                            // The merged entry's score counts toward the segment's
                                            // best percentage.
                                            ViScc = muhurtaProcess.Alf[CurrentIndex].Points * 100 / muhurtaProcess.AlfTotMaxMarks[CurrentIndex];
                                            if (maxScore < ViScc)
                                                maxScore = ViScc;
                                            break;
                                        }

                                        // A differing entry closes the open segment. The segment
                                        // is printed, and a new one starts at the old end with
                                        // this entry's end time, attributes and score.
                                        clr++;
                                        if (clr == 1)
                                        {
                                            // Only the first row printed for a date shows the
                                            // date, with '/' replaced by DateSeparator, and the
                                            // weekday name. Later rows begin with three tabs
                                            // instead.
                                            Sb.Append(dateTable.Rows[kk1][0].ToString().Replace("/", DateSeparator) + "\t");
                                            Sb.Append(WeekdayNames[Convert.ToInt32(dateTable.Rows[kk1][1])] + "\t");
                                        }
                                        else
                                            Sb.Append("\t\t\t");
                                        // Times are stored with ':' and printed with
                                        // Colon in its place.
                                        Sb.Append(muTime.Replace(":", Colon) + "\t");
                                        Sb.Append(muEndTime.Replace(":", Colon) + "\t");
                                        Sb.Append(maxScore + "%\t");
                                        // An empty stored label, or a sign or nakshatra index
                                        // below 0, falls back to the values of the entry just
                                        // read.
                                        if (muLan == "")
                                            Sb.Append(str2 + "\t");
                                        else
                                            Sb.Append(muLan + "\t");
                                        if (muKind2 < 0)
                                            Sb.Append(SignNames[lgn] + "\t");
                                        else
                                            Sb.Append(SignNames[muKind2] + "\t");

                                        if (muNak < 0)
                                            Sb.Append(NakshatraNames2[nak] + "\r\n");
                                        else
                                            Sb.Append(NakshatraNames2[muNak] + "\r\n");

                                        // Clearing maxScore makes each segment's percentage cover
                                        // only its own entries: scores of 80 then 55 across a
                                        // change print 80% for the first segment and start the
                                        // second at 55.
                                        m1 = false; m2 = false;
                                        maxScore = 0;
                                        // The new segment begins where the printed one ended, so
                                        // consecutive printed rows share their boundary time.
                                        muTime = muEndTime; m1 = true;

                                        muLan = str2;
                                        muKind2 = lgn;
                                        muNak = nak;
                                        muEndTime = nextEndTime; m2 = true;

                                        // The score of the entry that started the new segment
                                        // seeds its maxScore.
                                        ViScc = muhurtaProcess.Alf[CurrentIndex].Points * 100 / muhurtaProcess.AlfTotMaxMarks[CurrentIndex];
                                        if (maxScore < ViScc)
                                            maxScore = ViScc;
                                    }
                                } //!m1
                                else
                                {
                                    // A segment is already open from an earlier row. It is printed
                                    // first only if its stored attributes differ from str2, lgn
                                    // and nak, which still hold the last entry read on that
                                    // earlier row.
                                    if (!((muLan == str2) && (muKind2 == lgn) && (muNak == nak)))
                                    {
                                        clr++;
                                        if (clr == 1)
                                        {
                                            Sb.Append(dateTable.Rows[kk1][0].ToString().Replace("/", DateSeparator) + "\t");
                                            Sb.Append(WeekdayNames[Convert.ToInt32(dateTable.Rows[kk1][1])] + "\t");
                                        }
                                        else
                                            Sb.Append("\t\t\t");
                                        Sb.Append(muTime.Replace(":", Colon) + "\t");
                                        Sb.Append(muEndTime.Replace(":", Colon) + "\t");
                                        Sb.Append(maxScore + "%\t");
                                        Sb.Append(muLan + "\t");
                                        Sb.Append(SignNames[muKind2] + "\t");
                                        Sb.Append(NakshatraNames2[muNak] + "\r\n");

                                        m1 = false; m2 = false;
                                        maxScore = 0;
                                        muTime = muEndTime; m1 = true;
                                    }

                                    // The stored attributes are then set from that earlier entry.
                                    // This row's first entry extends the segment without any
                                    // attribute check, taking its end time and score.
                                    muLan = str2;
                                    muKind2 = lgn;
                                    muNak = nak;

                                    // The end text comes from the entry ShowTimesKundli selected
                                    // for this row.
                                    t1.NumToTmType(muhurtaProcess.Alf[CurrentIndex].ToTime);
                                    str = t1.TimeToStr();
                                    muEndTime = str;
                                    m2 = true;

                                    // This first entry's score is merged into maxScore even though
                                    // its attributes are not compared.
                                    ViScc = muhurtaProcess.Alf[CurrentIndex].Points * 100 / muhurtaProcess.AlfTotMaxMarks[CurrentIndex];
                                    if (maxScore < ViScc)
                                        maxScore = ViScc;

                                    str2 = "";

                                    // Only now is the first entry's label read into str2, with lgn
                                    // and nak; the walk below compares later entries against the
                                    // stored values, not against these.
                                    kk6 = (byte)CalculationHelpers.FloorRemainderFloat(muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi, 15f);
                                    if (muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi > 15)
                                    {
                                        if (muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi == 30)
                                            str2 = langStrArr2[15];
                                        else
                                        {
                                            str2 = langStrArr[1];
                                            str2 = str2 + " " + kk6;
                                        }
                                    }
                                    else if (muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi == 15)
                                        str2 = langStrArr2[14];
                                    else
                                    {
                                        str2 = langStrArr[0];
                                        str2 = str2 + " " + kk6;
                                    }

                                    lgn = muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2];
                                    nak = muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2];

                                    // The same forward walk as for a new segment: a matching entry
                                    // extends the segment and stops the walk, and a differing one
                                    // prints it and starts another.
                                    while (timeTable.Rows[cc4][1].ToString() != muEndTime)
                                    {
                                        CurrentIndex++;
                                        t1.NumToTmType(muhurtaProcess.Alf[CurrentIndex].ToTime);
                                        str = t1.TimeToStr();
                                        nextEndTime = str;
                                        m2 = true;

                                        str2 = "";

                                        kk6 = (byte)CalculationHelpers.FloorRemainderFloat(muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi, 15f);
                                        if (muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi > 15)
                                        {
                                            if (muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi == 30)
                                                str2 = langStrArr2[15];
                                            else
                                            {
                                                str2 = langStrArr[1];
                                                str2 = str2 + " " + kk6;
                                            }
                                        }
                                        else if (muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi == 15)
                                            str2 = langStrArr2[14];
                                        else
                                        {
                                            str2 = langStrArr[0];
                                            str2 = str2 + " " + kk6;
                                        }

                                        lgn = muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2];
                                        nak = muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2];

                                        // A match extends the segment and ends the walk for this
                                        // row.
                                        if ((muLan == str2) && (muKind2 == lgn) && (muNak == nak))
                                        {
                                            muEndTime = nextEndTime;
                                            m2 = true;

                                            ViScc = muhurtaProcess.Alf[CurrentIndex].Points * 100 / muhurtaProcess.AlfTotMaxMarks[CurrentIndex];
                                            if (maxScore < ViScc)
                                                maxScore = ViScc;
                                            break;
                                        }

                                        // A mismatch prints the open segment under the date cells
                                        // rule before starting the next one.
                                        clr++;
                                        if (clr == 1)
                                        {
                                            Sb.Append(dateTable.Rows[kk1][0].ToString().Replace("/", DateSeparator) + "\t");
                                            Sb.Append(WeekdayNames[Convert.ToInt32(dateTable.Rows[kk1][1])] + "\t");
                                        }
                                        else
                                            Sb.Append("\t\t\t");
                                        Sb.Append(muTime.Replace(":", Colon) + "\t");
                                        Sb.Append(muEndTime.Replace(":", Colon) + "\t");
                                        Sb.Append(maxScore + "%\t");
                                        Sb.Append(muLan + "\t");
                                        Sb.Append(SignNames[muKind2] + "\t");
                                        Sb.Append(NakshatraNames2[muNak] + "\r\n");

                                        // After printing, the score is reset and the new segment
                                        // starts at the printed end time.
                                        m1 = false; m2 = false;
                                        maxScore = 0;
                                        muTime = muEndTime; m1 = true;

                                        muLan = str2;
                                        muKind2 = lgn;
                                        muNak = nak;
                                        muEndTime = nextEndTime; m2 = true;

                                        // The entry that opened the new segment contributes the
                                        // first score to it.
                                        ViScc = muhurtaProcess.Alf[CurrentIndex].Points * 100 / muhurtaProcess.AlfTotMaxMarks[CurrentIndex];
                                        if (maxScore < ViScc)
                                            maxScore = ViScc;
                                    }
                                }
                            }

                            // On the last row of the date, any open segment is printed. The tithi,
                            // sign and nakshatra printed are str2, lgn and nak from the last entry
                            // read, not the stored muLan, muKind2 and muNak.
                            if (cc4 == timeTable.Rows.Count - 1)
                            {
                                // Both flags must be set; a segment without an end time is not
                                // printed.
                                if (m1)
                                {
                                    if (m2)
                                    {
                                        clr++;
                                        if (clr == 1)
                                        {
                                            Sb.Append(dateTable.Rows[kk1][0].ToString().Replace("/", DateSeparator) + "\t");
                                            Sb.Append(WeekdayNames[Convert.ToInt32(dateTable.Rows[kk1][1])] + "\t");
                                        }
                                        else
                                            Sb.Append("\t\t\t");
                                        Sb.Append(muTime.Replace(":", Colon) + "\t");
                                        Sb.Append(muEndTime.Replace(":", Colon) + "\t");
                                        Sb.Append(maxScore + "%\t");
                                        // The label, sign and nakshatra here come from the most
                                        // recent entry read.
                                        Sb.Append(str2 + "\t");
                                        Sb.Append(SignNames[lgn] + "\t");
                                        Sb.Append(NakshatraNames2[nak] + "\r\n");

                                        // The flags and score are reset after the final print; the
                                        // walk below may reopen a segment.
                                        m1 = false; m2 = false;
                                        maxScore = 0;

                                        // If muEndTime still falls short of the row's end, as
                                        // after a match stopped the earlier walk, the remaining
                                        // entries are walked one at a time. Each piece starts
                                        // where the previous one ended.
                                        while (timeTable.Rows[cc4][1].ToString() != muEndTime)
                                        {
                                            // The previous entry's attributes are stored first, so
                                            // the comparison below is between neighbouring
                                            // entries.
                                            muLan = str2;
                                            muKind2 = lgn;
                                            muNak = nak;
                                            muTime = muEndTime; m1 = true;

                                            // Moves to the next unread entry of the last row.
                                            CurrentIndex++;

                                            t1.NumToTmType(muhurtaProcess.Alf[CurrentIndex].ToTime);
                                            str = t1.TimeToStr();
                                            muEndTime = str;
                                            m2 = true;

                                            // Each remaining piece's percentage comes from its own
                                            // entry only, because maxScore was cleared when the
                                            // previous piece was printed.
                                            ViScc = muhurtaProcess.Alf[CurrentIndex].Points * 100 / muhurtaProcess.AlfTotMaxMarks[CurrentIndex];
                                            if (maxScore < ViScc)
                                                maxScore = ViScc;

                                            str2 = "";

                                            kk6 = (byte)CalculationHelpers.FloorRemainderFloat(muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi, 15f);
                                            if (muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi > 15)
                                            {
                                                if (muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi == 30)
                                                    str2 = langStrArr2[15];
                                                else
                                                {
                                                    str2 = langStrArr[1];
                                                    str2 = str2 + " " + kk6;
                                                }
                                            }
                                            else if (muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi == 15)
                                                str2 = langStrArr2[14];
                                            else
                                            {
                                                str2 = langStrArr[0];
                                                str2 = str2 + " " + kk6;
                                            }

                                            lgn = muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2];
                                            nak = muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2];

                                            // Reaching the row's end prints the final piece with
                                            // the current entry's attributes and stops. A
                                            // neighbour with equal attributes stops the walk
                                            // without printing anything further.
                                            if (timeTable.Rows[cc4][1].ToString() == muEndTime)
                                            {
                                                clr++;
                                                if (clr == 1)
                                                {
                                                    Sb.Append(dateTable.Rows[kk1][0].ToString().Replace("/", DateSeparator) + "\t");
                                                    Sb.Append(WeekdayNames[Convert.ToInt32(dateTable.Rows[kk1][1])] + "\t");
                                                }
                                                else
                                                    Sb.Append("\t\t\t");

                                                Sb.Append(muTime.Replace(":", Colon) + "\t");
                                                Sb.Append(muEndTime.Replace(":", Colon) + "\t");
                                                Sb.Append(maxScore + "%\t");
                                                Sb.Append(str2 + "\t");
                                                Sb.Append(SignNames[lgn] + "\t");
                                                Sb.Append(NakshatraNames2[nak] + "\r\n");

                                                m1 = false; m2 = false;
                                                maxScore = 0;

                                                break;
                                            }
                                            else if ((muLan == str2) && (muKind2 == lgn) && (muNak == nak))
                                                break;
                                            else
                                            {
                                                // A neighbour with different attributes prints the
                                                // piece ending at the current entry, but labelled
                                                // with the previous entry's tithi, sign and
                                                // nakshatra.
                                                clr++;
                                                if (clr == 1)
                                                {
                                                    Sb.Append(dateTable.Rows[kk1][0].ToString().Replace("/", DateSeparator) + "\t");
                                                    Sb.Append(WeekdayNames[Convert.ToInt32(dateTable.Rows[kk1][1])] + "\t");
                                                }
                                                else
                                                    Sb.Append("\t\t\t");
                                                Sb.Append(muTime.Replace(":", Colon) + "\t");
                                                Sb.Append(muEndTime.Replace(":", Colon) + "\t");
                                                Sb.Append(maxScore + "%\t");
                                                Sb.Append(muLan + "\t");
                                                Sb.Append(SignNames[muKind2] + "\t");
                                                Sb.Append(NakshatraNames2[muNak] + "\r\n");

                                                m1 = false; m2 = false;
                                                maxScore = 0;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else if ((cc4 == timeTable.Rows.Count - 1) && m1 && m2)
                        {
                            // A last row marked 1 still prints the segment left open.
                            clr++;
                            if (clr == 1)
                            {
                                Sb.Append(dateTable.Rows[kk1][0].ToString().Replace("/", DateSeparator) + "\t");
                                Sb.Append(WeekdayNames[Convert.ToInt32(dateTable.Rows[kk1][1])] + "\t");
                            }
                            else
                                Sb.Append("\t\t\t");
                            // Like the end-of-day block, this print uses the last entry read for
                            // its tithi, sign and nakshatra, then clears the flags and score.
                            Sb.Append(muTime.Replace(":", Colon) + "\t");
                            Sb.Append(muEndTime.Replace(":", Colon) + "\t");
                            Sb.Append(maxScore + "%\t");
                            Sb.Append(str2 + "\t");
                            Sb.Append(SignNames[lgn] + "\t");
                            Sb.Append(NakshatraNames2[nak] + "\r\n");

                            m1 = false; m2 = false;
                            maxScore = 0;
                        }
                    }
                }
            }
            /*****************************/
            else
            {
                // Second layout, for category 1 sub-index 4 and category 20 sub-index 1: nine
                // labels, with segment 7 of MuhuratLagnaTithiNm as the seventh label. The first
                // seven labels form the first header line and the last two form the second.
                Latitudes = new String[9] { GlobalState.ExpandTemplateSegments(langResources.GetString("Date"), ref langResources)[0], GlobalState.ExpandTemplateSegments(langResources.GetString("Day1"), ref langResources)[0],
                    GlobalState.ExpandTemplateSegments(langResources.GetString("PrnMuTimesTopHead"), ref langResources)[8], GlobalState.ExpandTemplateSegments(langResources.GetString("Tithi"), ref langResources)[0],
                    GlobalState.ExpandTemplateSegments(langResources.GetString("TevaCommonStr"), ref langResources)[7],GlobalState.ExpandTemplateSegments(langResources.GetString("tPlanetDegree"), ref langResources)[5],
                    GlobalState.ExpandTemplateSegments(langResources.GetString("MuhuratLagnaTithiNm"), ref langResources)[7],
                    GlobalState.ExpandTemplateSegments(langResources.GetString("PrnMuTimesTopHead"), ref langResources)[9],
                    GlobalState.ExpandTemplateSegments(langResources.GetString("PrnMuTimesTopHead"), ref langResources)[10] };

                // Traced: kk 0 first adds an empty cell, so the first header line reads blank,
                // label0, label1, label2, blank, %, label3, label4, label5, label6, each followed
                // by a tab.
                for (kk = 0; kk < Latitudes.Length - 2; kk++)
                {
                    if ((kk == 0) || (kk == 3))
                        Sb.Append("\t");

                    if (kk == 3)
                        Sb.Append("%\t");

                    Sb.Append(Latitudes[kk] + "\t");
                }
                Sb.Append("\r\n");

                // The second header line places labels 7 and 8 after three empty cells and ends
                // the line itself.
                Sb.Append("\t\t\t" + Latitudes[7] + "\t" + Latitudes[8] + "\r\n");

                str = ""; m1 = false; m2 = false; str2 = ""; muTime = ""; muEndTime = ""; nextEndTime = "";

                d1 = new DtType();
                t1 = new TmType();
                // The sign and nakshatra values start at -1 here. The printing fallbacks switch to
                // lgn and nak only for values below 0.
                muIndex = 0; muYear = 0; muKind2 = -1; muNak = -1;
                lgn = -1; nak = -1;
                clr = 0; maxScore = 0;

                ViScc = 0;
                muLan = "";

                // Viv gets a value before any branch reads it. It is then replaced by the VivArr
                // of each entry read, and BuildRekhaString2 turns it into the extra column.
                _VivahArray Viv = new _VivahArray();

                int jj;

                // Month headings and per-date resets follow the same rules as the plain layout.
                // Here the loop variable jj selects both the date text and the weekday index.
                for (jj = 0; jj < dateTable.Rows.Count; jj++)
                {
                    str = dateTable.Rows[jj][0].ToString();
                    d1.StrToDtType(str);

                    if ((d1.Month != muIndex) || (d1.Year != muYear))
                    {
                        muIndex = d1.Month;
                        muYear = d1.Year;

                        Sb.Append(MonthNames[muIndex - 1] + separatorText + muYear + "\r\n");
                    }

                    bestTimeIndex = 0;

                    SelectedDateIndex = jj;
                    timeTable = muhurtaProcess.CallFillTime(SelectedDateIndex, out timeBuffer, out timeIndexes);

                    recordResult = muhurtaProcess.SetRecForMuArr(2, SelectedDateIndex, 0);

                    m1 = false; m2 = false;

                    clr = 0;
                    // Every row is visited, including those marked 1, so ShowTimesKundli and
                    // SetRecForMuArr with 7 run for each one. A row with any value other than 0 or
                    // 1 only reaches the end-of-day check.
                    for (ii = 0; ii < timeTable.Rows.Count; ii++)
                    {
                        bestTimeIndex = ii;
                        muhurtaProcess.ShowTimesKundli(SelectedDateIndex, bestTimeIndex, out kundliBuffer, out CurrentIndex);

                        recordResult = muhurtaProcess.SetRecForMuArr(7, SelectedDateIndex, bestTimeIndex);

                        // As in the plain layout, the entry before CurrentIndex gives the row's
                        // start time, so CurrentIndex must be at least 1.
                        t1.NumToTmType(muhurtaProcess.Alf[CurrentIndex - 1].ToTime);
                        str = t1.TimeToStr();

                        if (timeBuffer[ii] == 0)
                        {
                            // A new segment starts at this row's start; its first entry sets the
                            // end time, score, attributes and Viv.
                            if (!m1)
                            {
                                muTime = str;
                                m1 = true;

                                t1.NumToTmType(muhurtaProcess.Alf[CurrentIndex].ToTime);
                                str = t1.TimeToStr();
                                muEndTime = str;
                                m2 = true;

                                // Integer percentage as in the plain layout; a zero maximum for
                                // this entry throws.
                                ViScc = muhurtaProcess.Alf[CurrentIndex].Points * 100 / muhurtaProcess.AlfTotMaxMarks[CurrentIndex];
                                if (maxScore < ViScc)
                                    maxScore = ViScc;

                                str2 = "";

                                kk6 = (byte)CalculationHelpers.FloorRemainderFloat(muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi, 15f);
                                if (muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi > 15)
                                {
                                    if (muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi == 30)
                                        str2 = langStrArr2[15];
                                    else
                                    {
                                        str2 = langStrArr[1];
                                        str2 = str2 + " " + kk6;
                                    }
                                }
                                else if (muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi == 15)
                                    str2 = langStrArr2[14];
                                else
                                {
                                    str2 = langStrArr[0];
                                    str2 = str2 + " " + kk6;
                                }

                                lgn = muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2];
                                nak = muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2];
                                // Viv always holds the VivArr of the most recently read entry.
                                // When a segment is printed inside the walk, the Rekha column
                                // therefore comes from the entry that closed it.
                                Viv = muhurtaProcess.Alf[CurrentIndex].VivArr;

                                muLan = str2;
                                muKind2 = lgn;
                                muNak = nak;
                                // This forward walk stops at the row's end text, or at the first
                                // entry whose label, sign and nakshatra equal the open segment's.
                                while (timeTable.Rows[ii][1].ToString() != muEndTime)
                                {
                                    CurrentIndex++;
                                    t1.NumToTmType(muhurtaProcess.Alf[CurrentIndex].ToTime);
                                    str = t1.TimeToStr();
                                    nextEndTime = str;
                                    m2 = true;

                                    str2 = "";

                                    kk6 = (byte)CalculationHelpers.FloorRemainderFloat(muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi, 15f);
                                    if (muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi > 15)
                                    {
                                        if (muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi == 30)
                                            str2 = langStrArr2[15];
                                        else
                                        {
                                            str2 = langStrArr[1];
                                            str2 = str2 + " " + kk6;
                                        }
                                    }
                                    else if (muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi == 15)
                                        str2 = langStrArr2[14];
                                    else
                                    {
                                        str2 = langStrArr[0];
                                        str2 = str2 + " " + kk6;
                                    }

                                    lgn = muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2];
                                    nak = muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2];
                                    Viv = muhurtaProcess.Alf[CurrentIndex].VivArr;

                                    // A matching entry extends the segment and ends the walk for
                                    // this row.
                                    if ((muLan == str2) && (muKind2 == lgn) && (muNak == nak))
                                    {
                                        muEndTime = nextEndTime;
                                        m2 = true;

                                        ViScc = muhurtaProcess.Alf[CurrentIndex].Points * 100 / muhurtaProcess.AlfTotMaxMarks[CurrentIndex];
                                        if (maxScore < ViScc)
                                            maxScore = ViScc;
                                        break;
                                    }

                                    // A differing entry prints the open segment, then starts a new
                                    // one from the old end.
                                    clr++;
                                    if (clr == 1)
                                    {
                                        Sb.Append(dateTable.Rows[jj][0].ToString().Replace("/", DateSeparator) + "\t");
                                        Sb.Append(WeekdayNames[Convert.ToInt32(dateTable.Rows[jj][1])] + "\t");
                                    }
                                    else
                                        Sb.Append("\t\t\t");
                                    Sb.Append(muTime.Replace(":", Colon) + "\t");
                                    Sb.Append(muEndTime.Replace(":", Colon) + "\t");
                                    Sb.Append(maxScore + "%\t");
                                    if (muLan == "")
                                        Sb.Append(str2 + "\t");
                                    else
                                        Sb.Append(muLan + "\t");
                                    if (muKind2 < 0)
                                        Sb.Append(SignNames[lgn] + "\t");
                                    else
                                        Sb.Append(SignNames[muKind2] + "\t");
                                    if (muNak < 0)
                                        Sb.Append(NakshatraNames2[nak] + "\t");
                                    else
                                        Sb.Append(NakshatraNames2[muNak] + "\t");

                                    // The Rekha column ends the line. The nakshatra cell is
                                    // followed by a tab here, where the plain layout ends the line
                                    // after it.
                                    Sb.Append(BuildRekhaString2(Viv) + "\r\n");

                                    m1 = false; m2 = false;
                                    maxScore = 0;
                                    muTime = muEndTime; m1 = true;

                                    muLan = str2;
                                    muKind2 = lgn;
                                    muNak = nak;
                                    muEndTime = nextEndTime; m2 = true;

                                    ViScc = muhurtaProcess.Alf[CurrentIndex].Points * 100 / muhurtaProcess.AlfTotMaxMarks[CurrentIndex];
                                    if (maxScore < ViScc)
                                        maxScore = ViScc;
                                }
                            } //!m1
                            else
                            {
                                // Continuing an open segment: it is printed only if its stored
                                // attributes differ from the last entry read on the earlier row.
                                if (!((muLan == str2) && (muKind2 == lgn) && (muNak == nak)))
                                {
                                    clr++;
                                    if (clr == 1)
                                    {
                                        Sb.Append(dateTable.Rows[jj][0].ToString().Replace("/", DateSeparator) + "\t");
                                        Sb.Append(WeekdayNames[Convert.ToInt32(dateTable.Rows[jj][1])] + "\t");
                                    }
                                    else
                                        Sb.Append("\t\t\t");
                                    Sb.Append(muTime.Replace(":", Colon) + "\t");
                                    Sb.Append(muEndTime.Replace(":", Colon) + "\t");
                                    Sb.Append(maxScore + "%\t");
                                    Sb.Append(muLan + "\t");
                                    Sb.Append(SignNames[muKind2] + "\t");
                                    Sb.Append(NakshatraNames2[muNak] + "\t");

                                    // The printed segment's Rekha column comes from Viv as last
                                    // read on the earlier row.
                                    Sb.Append(BuildRekhaString2(Viv) + "\r\n");

                                    m1 = false; m2 = false;
                                    maxScore = 0;
                                    muTime = muEndTime; m1 = true;
                                }

                                // The stored attributes come from that earlier entry. This row's
                                // first entry extends the segment, unchecked, with its end time
                                // and score.
                                muLan = str2;
                                muKind2 = lgn;
                                muNak = nak;

                                t1.NumToTmType(muhurtaProcess.Alf[CurrentIndex].ToTime);
                                str = t1.TimeToStr();
                                muEndTime = str;
                                m2 = true;

                                ViScc = muhurtaProcess.Alf[CurrentIndex].Points * 100 / muhurtaProcess.AlfTotMaxMarks[CurrentIndex];
                                if (maxScore < ViScc)
                                    maxScore = ViScc;

                                str2 = "";

                                // The first entry's label, sign, nakshatra and Viv are read only
                                // after the extension; the walk compares later entries against the
                                // stored values.
                                kk6 = (byte)CalculationHelpers.FloorRemainderFloat(muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi, 15f);
                                if (muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi > 15)
                                {
                                    if (muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi == 30)
                                        str2 = langStrArr2[15];
                                    else
                                    {
                                        str2 = langStrArr[1];
                                        str2 = str2 + " " + kk6;
                                    }
                                }
                                else if (muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi == 15)
                                    str2 = langStrArr2[14];
                                else
                                {
                                    str2 = langStrArr[0];
                                    str2 = str2 + " " + kk6;
                                }

                                lgn = muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2];
                                nak = muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2];
                                Viv = muhurtaProcess.Alf[CurrentIndex].VivArr;

                                // The same forward walk as above; CurrentIndex ends on the last
                                // entry it read.
                                while (timeTable.Rows[ii][1].ToString() != muEndTime)
                                {
                                    CurrentIndex++;
                                    t1.NumToTmType(muhurtaProcess.Alf[CurrentIndex].ToTime);
                                    str = t1.TimeToStr();
                                    nextEndTime = str;
                                    m2 = true;

                                    str2 = "";

                                    kk6 = (byte)CalculationHelpers.FloorRemainderFloat(muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi, 15f);
                                    if (muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi > 15)
                                    {
                                        if (muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi == 30)
                                            str2 = langStrArr2[15];
                                        else
                                        {
                                            str2 = langStrArr[1];
                                            str2 = str2 + " " + kk6;
                                        }
                                    }
                                    else if (muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi == 15)
                                        str2 = langStrArr2[14];
                                    else
                                    {
                                        str2 = langStrArr[0];
                                        str2 = str2 + " " + kk6;
                                    }

                                    lgn = muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2];
                                    nak = muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2];

                                    Viv = muhurtaProcess.Alf[CurrentIndex].VivArr;

                                    // A match extends the open segment and stops the walk.
                                    if ((muLan == str2) && (muKind2 == lgn) && (muNak == nak))
                                    {
                                        muEndTime = nextEndTime;
                                        m2 = true;

                                        ViScc = muhurtaProcess.Alf[CurrentIndex].Points * 100 / muhurtaProcess.AlfTotMaxMarks[CurrentIndex];
                                        if (maxScore < ViScc)
                                            maxScore = ViScc;
                                        break;
                                    }

                                    // A mismatch prints the segment and opens the next one at its
                                    // end.
                                    clr++;
                                    if (clr == 1)
                                    {
                                        Sb.Append(dateTable.Rows[jj][0].ToString().Replace("/", DateSeparator) + "\t");
                                        Sb.Append(WeekdayNames[Convert.ToInt32(dateTable.Rows[jj][1])] + "\t");
                                    }
                                    else
                                        Sb.Append("\t\t\t");
                                    Sb.Append(muTime.Replace(":", Colon) + "\t");
                                    Sb.Append(muEndTime.Replace(":", Colon) + "\t");
                                    Sb.Append(maxScore + "%\t");
                                    Sb.Append(muLan + "\t");
                                    Sb.Append(SignNames[muKind2] + "\t");
                                    Sb.Append(NakshatraNames2[muNak] + "\t");

                                    // As elsewhere in this layout, the line ends with the Rekha
                                    // column built from the latest Viv.
                                    Sb.Append(BuildRekhaString2(Viv) + "\r\n");

                                    m1 = false; m2 = false;
                                    maxScore = 0;
                                    muTime = muEndTime; m1 = true;

                                    muLan = str2;
                                    muKind2 = lgn;
                                    muNak = nak;
                                    muEndTime = nextEndTime; m2 = true;

                                    ViScc = muhurtaProcess.Alf[CurrentIndex].Points * 100 / muhurtaProcess.AlfTotMaxMarks[CurrentIndex];
                                    if (maxScore < ViScc)
                                        maxScore = ViScc;
                                }
                            }
                        }
                        else if (timeBuffer[ii] == 1)
                        {
                            // A row marked 1 closes an open segment at once, printing it with the
                            // last entry's tithi, sign and nakshatra. The next row marked 0 then
                            // opens a fresh segment with its own start time.
                            if (m1)
                            {
                                if (m2)
                                {
                                    clr++;
                                    if (clr == 1)
                                    {
                                        Sb.Append(dateTable.Rows[jj][0].ToString().Replace("/", DateSeparator) + "\t");
                                        Sb.Append(WeekdayNames[Convert.ToInt32(dateTable.Rows[jj][1])] + "\t");
                                    }
                                    else
                                        Sb.Append("\t\t\t");
                                    Sb.Append(muTime.Replace(":", Colon) + "\t");
                                    Sb.Append(muEndTime.Replace(":", Colon) + "\t");
                                    Sb.Append(maxScore + "%\t");
                                    Sb.Append(str2 + "\t");
                                    Sb.Append(SignNames[lgn] + "\t");
                                    Sb.Append(NakshatraNames2[nak] + "\t");

                                    // After this print both flags are cleared, so a following row
                                    // marked 1 prints nothing.
                                    Sb.Append(BuildRekhaString2(Viv) + "\r\n");

                                    m1 = false; m2 = false;
                                    maxScore = 0;
                                }
                            }
                        }

                        // On the last row of the date, any segment still open is printed with the
                        // attributes of the last entry read.
                        if (ii == timeTable.Rows.Count - 1)
                        {
                            if (m1)
                            {
                                if (m2)
                                {
                                    clr++;
                                    if (clr == 1)
                                    {
                                        Sb.Append(dateTable.Rows[jj][0].ToString().Replace("/", DateSeparator) + "\t");
                                        Sb.Append(WeekdayNames[Convert.ToInt32(dateTable.Rows[jj][1])] + "\t");
                                    }
                                    else
                                        Sb.Append("\t\t\t");
                                    Sb.Append(muTime.Replace(":", Colon) + "\t");
                                    Sb.Append(muEndTime.Replace(":", Colon) + "\t");
                                    Sb.Append(maxScore + "%\t");
                                    // The tithi, sign and nakshatra here come from str2, lgn and
                                    // nak rather than the stored values.
                                    Sb.Append(str2 + "\t");
                                    Sb.Append(SignNames[lgn] + "\t");
                                    Sb.Append(NakshatraNames2[nak] + "\t");

                                    Sb.Append(BuildRekhaString2(Viv) + "\r\n");

                                    m1 = false; m2 = false;
                                    maxScore = 0;

                                    // Entries left between muEndTime and the row's end, as after a
                                    // match-break, are walked one at a time. Each piece begins
                                    // where the previous one ended.
                                    while (timeTable.Rows[ii][1].ToString() != muEndTime)
                                    {
                                        muLan = str2;
                                        muKind2 = lgn;
                                        muNak = nak;
                                        muTime = muEndTime; m1 = true;

                                        // Advances to the next unread entry; Viv is refreshed from
                                        // it below along with the other attributes.
                                        CurrentIndex++;

                                        t1.NumToTmType(muhurtaProcess.Alf[CurrentIndex].ToTime);
                                        str = t1.TimeToStr();
                                        muEndTime = str;
                                        m2 = true;

                                        ViScc = muhurtaProcess.Alf[CurrentIndex].Points * 100 / muhurtaProcess.AlfTotMaxMarks[CurrentIndex];
                                        if (maxScore < ViScc)
                                            maxScore = ViScc;

                                        str2 = "";

                                        kk6 = (byte)CalculationHelpers.FloorRemainderFloat(muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi, 15f);
                                        if (muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi > 15)
                                        {
                                            if (muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi == 30)
                                                str2 = langStrArr2[15];
                                            else
                                            {
                                                str2 = langStrArr[1];
                                                str2 = str2 + " " + kk6;
                                            }
                                        }
                                        else if (muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi == 15)
                                            str2 = langStrArr2[14];
                                        else
                                        {
                                            str2 = langStrArr[0];
                                            str2 = str2 + " " + kk6;
                                        }

                                        lgn = muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2];
                                        nak = muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2];
                                        Viv = muhurtaProcess.Alf[CurrentIndex].VivArr;

                                        // Reaching the row's end prints the last piece with the
                                        // current entry's attributes and Rekha column, then stops
                                        // the walk.
                                        if (timeTable.Rows[ii][1].ToString() == muEndTime)
                                        {
                                            clr++;
                                            if (clr == 1)
                                            {
                                                Sb.Append(dateTable.Rows[jj][0].ToString().Replace("/", DateSeparator) + "\t");
                                                Sb.Append(WeekdayNames[Convert.ToInt32(dateTable.Rows[jj][1])] + "\t");
                                            }
                                            else
                                                Sb.Append("\t\t\t");
                                            Sb.Append(muTime.Replace(":", Colon) + "\t");
                                            Sb.Append(muEndTime.Replace(":", Colon) + "\t");
                                            Sb.Append(maxScore + "%\t");
                                            Sb.Append(str2 + "\t");
                                            Sb.Append(SignNames[lgn] + "\t");
                                            Sb.Append(NakshatraNames2[nak] + "\t");

                                            Sb.Append(BuildRekhaString2(Viv) + "\r\n");

                                            m1 = false; m2 = false;
                                            maxScore = 0;

                                            break;
                                        }
                                        else if ((muLan == str2) && (muKind2 == lgn) && (muNak == nak))
                                            break;
                                        else
                                        {
                                            // A piece whose neighbour differs is printed with the
                                            // previous entry's tithi, sign and nakshatra, while
                                            // its end time and Viv come from the current entry.
                                            clr++;
                                            if (clr == 1)
                                            {
                                                Sb.Append(dateTable.Rows[jj][0].ToString().Replace("/", DateSeparator) + "\t");
                                                Sb.Append(WeekdayNames[Convert.ToInt32(dateTable.Rows[jj][1])] + "\t");
                                            }
                                            else
                                                Sb.Append("\t\t\t");
                                            Sb.Append(muTime.Replace(":", Colon) + "\t");
                                            Sb.Append(muEndTime.Replace(":", Colon) + "\t");
                                            Sb.Append(maxScore + "%\t");
                                            Sb.Append(muLan + "\t");
                                            Sb.Append(SignNames[muKind2] + "\t");
                                            Sb.Append(NakshatraNames2[muNak] + "\t");

                                            // The printed row ends with the Rekha column, and the
                                            // score is cleared so the next piece counts only its
                                            // own entry.
                                            Sb.Append(BuildRekhaString2(Viv) + "\r\n");

                                            m1 = false; m2 = false;
                                            maxScore = 0;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
