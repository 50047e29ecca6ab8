/*
 * Builds a text report of the active person's birth month: for each of nine event categories it
 * lists when each event starts and ends. BuildReport reduces the stored date of birth to a DtType
 * and passes it to nine Panchang calls (Bhadra, Panchak, GandMoolNakshatra and six yoga reports).
 * Each call fills hashtables keyed by entry index, and the method pairs start and end values from
 * them into rows of one DataTable. The Type column of that table records which call produced each
 * row. The table is then read back one type at a time to append a header, column labels and
 * tab-separated start and end fields to the caller's StringBuilder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using DallaRa;
using System.Data;
using System.Data.OleDb;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {

        /// <summary>
        /// To Generate the data for Panchang Eclipse Report
        /// </summary>
        /// <param name="b">Output String Builder</param>
        private void BuildReport(ref StringBuilder b)
        {            
            #region "Variable Declarations"
            // Every Panchang call below overwrites these through out parameters. result holds a
            // DtType date per entry index, result_valueS and result_valueE hold the start and end
            // values, and dayNos and dYear hold the DayNames indexes for the start and end day.
            Hashtable result = null;
            Hashtable result_valueS = null;
            Hashtable result_valueE = null;
            Hashtable dYear = null;
            Hashtable dayNos = null;

            // Ten columns shared by rows of all nine categories; a row carries both its start side
            // and its end side.
            DataColumn[] dt_Cols;
            
            // Only year, month and day of the date of birth are kept, so any time of day is
            // dropped before the date reaches the Panchang calls.
            DateTime d_input = new DateTime(GlobalFunction.ActiveSet.DOB.Year, GlobalFunction.ActiveSet.DOB.Month, GlobalFunction.ActiveSet.DOB.Day);

            // The same inp goes to all nine calls, and its Month and Year also build the report's
            // first line.
            DtType inp = new DtType();
            inp.Day = d_input.Day;
            inp.Month = d_input.Month;
            inp.Year = d_input.Year;

            // Runs from 1 to 9 in the print loop, one pass per Type value stamped below.
            Int32 VarNo;
            
            
            // One Panchang instance serves all nine calls; each call hands back fresh hashtables
            // through its out parameters.
            Panchang myPanchang = new Panchang();
            // Collects rows from every category so they can be filtered by Type and ordered by SNo
            // when printing.
            DataTable dt_Reports = new DataTable();
            

            DataColumnCollection MyColls = dt_Reports.Columns;
            // StartDate and EndDate hold a day of the month, with 0 where that side is absent. The
            // time and day columns are strings, with "" where the side is absent. Type holds the
            // category number 1 to 9.
            dt_Cols = new DataColumn[]{
                new DataColumn("SNo", Type.GetType("System.Int32")),
                new DataColumn("Type", Type.GetType("System.Int32")),
                new DataColumn("StartDate", Type.GetType("System.Int32")),
                new DataColumn("StartTime", Type.GetType("System.String")),
                new DataColumn("StartDay", Type.GetType("System.String")),
                new DataColumn("Month", Type.GetType("System.Int32")),
                new DataColumn("Year", Type.GetType("System.Int32")),
                new DataColumn("EndDate", Type.GetType("System.Int32")),
                new DataColumn("EndTime", Type.GetType("System.String")),
                new DataColumn("EndDay", Type.GetType("System.String"))
            };

            MyColls.AddRange(dt_Cols);
            // Used here only to turn start and end values into time text.
            CalculationHelpers myMapper = new CalculationHelpers();
            string strValue = "";

            // Stamped into the Type column of each row the current block creates; each block sets
            // its own value before its call.
            int myBit = 0;
            // Entry count returned by each call; indexes 0 to cnt-1 are probed in the hashtables.
            int cnt=0;
            // Shared by all nine blocks and never reset, so SNo is unique across the whole table.
            // For example, if Bhadra creates three rows (SNo 1 to 3), the first Panchak row gets
            // SNo 4.
            int rowNo = 0;
            // Holds the row being built. It can stay detached across loop passes while a start
            // waits for its end.
            DataRow dr=null;
            #endregion
            // Type 1 is Bhadra.
            myBit = 1;
           
            //Bhadra 
            cnt = myPanchang.CallBhadra(inp, 1, out result, out result_valueS, out result_valueE, out dayNos, out dYear);

            // True while dr holds a filled start side that has not been added to the table yet.
            Boolean StartTime = false;
            // Indexes absent from result are skipped entirely, even if a start or end value exists
            // for them.
            for (int srNo = 0; srNo < cnt; srNo++)
            {
                if (result.Contains(srNo))
                {
                    // A start value opens a new row. Its end side is filled with placeholders that
                    // the print step turns into separators if no end arrives.
                    if (result_valueS.Contains(srNo))
                    {
                        // NewRow only creates a detached row. It joins the table when an end value
                        // completes it or when the flush after the loop runs.
                        dr = dt_Reports.NewRow();
                        rowNo += 1;
                        DtType value = (DtType)result[srNo];
                        // FormatDegreeMinuteSecond turns the numeric start value into
                        // colon-separated text. Colons are later replaced with Colon when printing.
                        myMapper.FormatDegreeMinuteSecond(Convert.ToDouble(result_valueS[srNo]), out strValue);
                        dr["Month"] = value.Month;
                        dr["Year"] = value.Year;
                        dr["SNo"] = rowNo;
                        dr["Type"] = myBit;

                        // The start date is the day of result[srNo]. A start on 7 March stores
                        // StartDate 7, Month 3 and the Year.
                        dr["StartDate"] = value.Day;
                        dr["StartTime"] = strValue;
                        // Convert.ToInt32 of a missing hashtable key (null) yields 0, so an absent
                        // dayNos entry maps to DayNames[0].
                        dr["StartDay"] = DayNames[Convert.ToInt32(dayNos[srNo])];
                        // These placeholders remain on the row if it is flushed after the loop
                        // without an end.
                        dr["EndDate"] = 0;
                        dr["EndTime"] = "";
                        dr["EndDay"] = "";
                        StartTime = true;
                    }

                    strValue = "";
                    // The end side fills the open row if there is one. Otherwise it opens a row of
                    // its own.
                    if (result_valueE.Contains(srNo))
                    {
                        // The end date is also taken from result[srNo]. When one index has both a
                        // start and an end value, StartDate and EndDate are the same day.
                        DtType value = (DtType)result[srNo];
                        myMapper.FormatDegreeMinuteSecond(Convert.ToDouble(result_valueE[srNo]), out strValue);
                        // An end with no open start produces a row whose start side is 0 and "".
                        // Because StartTime is "", the print step shows separators in all three
                        // start fields.
                        if (!StartTime)
                        {
                            dr = dt_Reports.NewRow();
                            rowNo += 1;
                            dr["StartDate"] = 0;
                            dr["StartTime"] = "";
                            dr["StartDay"] = "";
                        }

                        // For a row opened at an earlier index, these overwrite Month and Year
                        // with the end entry's values. With a start at index 2 in March and an end
                        // at index 3 in April, the row keeps the March StartDate but carries Month
                        // 4.
                        dr["Month"] = value.Month;
                        dr["Year"] = value.Year;
                        dr["SNo"] = rowNo;
                        dr["Type"] = myBit;

                        dr["EndDate"] = value.Day;
                        dr["EndTime"] = strValue;
                        // The end day name is looked up through dYear, while the start day used
                        // dayNos.
                        dr["EndDay"] = DayNames[Convert.ToInt32(dYear[srNo])];
                        // The row is complete and joins the table here. Its SNo was fixed when it
                        // was created, so print order follows creation order.
                        dt_Reports.Rows.Add(dr);
                        // Clearing the flag makes the next end value without a start open its own
                        // row instead of writing into the row just added.
                        StartTime = false;
                    }
                }
            }

            // Adds a start that ran out of entries before any end appeared. Its end side keeps the
            // 0 and "" placeholders.
            if (StartTime)
            {
                dt_Reports.Rows.Add(dr);
            }

            
            // Type 2 is Panchak. The out parameters replace the Bhadra hashtables, and rows follow
            // the same start and end pairing.
            myBit = 2;            
            cnt = myPanchang.CallPanchak(inp, 1, out result, out result_valueS, out result_valueE, out dayNos, out dYear);
            // The reset is required. Otherwise a leftover true flag would make the first end in
            // this block write into the previous block's row, which is already in the table, and
            // adding it again would throw.
            StartTime = false;
            // Same pairing as the Bhadra loop; only the Type value and the source hashtables
            // differ.
            for (int srNo = 0; srNo < cnt; srNo++)
            {
                if (result.Contains(srNo))
                {
                    if (result_valueS.Contains(srNo))
                    {
                        dr = dt_Reports.NewRow();
                        rowNo += 1;
                        DtType value = (DtType)result[srNo];
                        myMapper.FormatDegreeMinuteSecond(Convert.ToDouble(result_valueS[srNo]), out strValue);
                        dr["Month"] = value.Month;
                        dr["Year"] = value.Year;
                        dr["SNo"] = rowNo;
                        dr["Type"] = myBit;

                        dr["StartDate"] = value.Day;
                        dr["StartTime"] = strValue;
                        dr["StartDay"] = DayNames[Convert.ToInt32(dayNos[srNo])];
                        dr["EndDate"] = 0;
                        dr["EndTime"] = "";
                        dr["EndDay"] = "";
                        StartTime = true;
                    }

                    strValue = "";
                    if (result_valueE.Contains(srNo))
                    {
                        DtType value = (DtType)result[srNo];
                        myMapper.FormatDegreeMinuteSecond(Convert.ToDouble(result_valueE[srNo]), out strValue);
                        // A Panchak end with no open start gets its own row, with a start side
                        // that prints as separators.
                        if (!StartTime)
                        {
                            dr = dt_Reports.NewRow();
                            rowNo += 1;
                            dr["StartDate"] = 0;
                            dr["StartTime"] = "";
                            dr["StartDay"] = "";
                        }

                        dr["Month"] = value.Month;
                        dr["Year"] = value.Year;
                        dr["SNo"] = rowNo;
                        dr["Type"] = myBit;

                        dr["EndDate"] = value.Day;
                        dr["EndTime"] = strValue;
                        dr["EndDay"] = DayNames[Convert.ToInt32(dYear[srNo])];
                        dt_Reports.Rows.Add(dr);
                        StartTime = false;
                    }
                }
            }

            // Adds the last Panchak start if no end followed it.
            if (StartTime)
            {
                dt_Reports.Rows.Add(dr);
            }
            
            // Type 3 is GandMoolNakshatra, with SNo numbering continuing from the Panchak rows.
            myBit = 3;            
            cnt = myPanchang.CallGandMoolNakshatra(inp, 1, out result, out result_valueS, out result_valueE, out dayNos, out dYear);
            // Cleared so an open row from an earlier block cannot receive this block's end values.
            StartTime = false;
            for (int srNo = 0; srNo < cnt; srNo++)
            {
                if (result.Contains(srNo))
                {
                    if (result_valueS.Contains(srNo))
                    {
                        dr = dt_Reports.NewRow();
                        rowNo += 1;
                        DtType value = (DtType)result[srNo];
                        myMapper.FormatDegreeMinuteSecond(Convert.ToDouble(result_valueS[srNo]), out strValue);
                        dr["Month"] = value.Month;
                        dr["Year"] = value.Year;
                        dr["SNo"] = rowNo;
                        dr["Type"] = myBit;

                        dr["StartDate"] = value.Day;
                        dr["StartTime"] = strValue;
                        dr["StartDay"] = DayNames[Convert.ToInt32(dayNos[srNo])];
                        dr["EndDate"] = 0;
                        dr["EndTime"] = "";
                        dr["EndDay"] = "";
                        StartTime = true;
                    }

                    strValue = "";
                    if (result_valueE.Contains(srNo))
                    {
                        DtType value = (DtType)result[srNo];
                        myMapper.FormatDegreeMinuteSecond(Convert.ToDouble(result_valueE[srNo]), out strValue);
                        // Same end-only handling as above, now stamped with Type 3.
                        if (!StartTime)
                        {
                            dr = dt_Reports.NewRow();
                            rowNo += 1;
                            dr["StartDate"] = 0;
                            dr["StartTime"] = "";
                            dr["StartDay"] = "";
                        }

                        dr["Month"] = value.Month;
                        dr["Year"] = value.Year;
                        dr["SNo"] = rowNo;
                        dr["Type"] = myBit;

                        dr["EndDate"] = value.Day;
                        dr["EndTime"] = strValue;
                        dr["EndDay"] = DayNames[Convert.ToInt32(dYear[srNo])];
                        dt_Reports.Rows.Add(dr);
                        StartTime = false;
                    }
                }
            }

            // Adds the last GandMoolNakshatra start if no end followed it.
            if (StartTime)
            {
                dt_Reports.Rows.Add(dr);
            }

            
            // Type 4 is SarvarthSiddhiYogaReport.
            myBit = 4;            
            cnt = myPanchang.CallSarvarthSiddhiYogaReport(inp, 1, out result, out result_valueS, out result_valueE, out dayNos, out dYear);
            // Reset before the loop for the same reason as in the Panchak block.
            StartTime = false;
            for (int srNo = 0; srNo < cnt; srNo++)
            {
                if (result.Contains(srNo))
                {
                    if (result_valueS.Contains(srNo))
                    {
                        dr = dt_Reports.NewRow();
                        rowNo += 1;
                        DtType value = (DtType)result[srNo];
                        myMapper.FormatDegreeMinuteSecond(Convert.ToDouble(result_valueS[srNo]), out strValue);
                        dr["Month"] = value.Month;
                        dr["Year"] = value.Year;
                        dr["SNo"] = rowNo;
                        dr["Type"] = myBit;

                        dr["StartDate"] = value.Day;
                        dr["StartTime"] = strValue;
                        dr["StartDay"] = DayNames[Convert.ToInt32(dayNos[srNo])];
                        dr["EndDate"] = 0;
                        dr["EndTime"] = "";
                        dr["EndDay"] = "";
                        StartTime = true;
                    }

                    strValue = "";
                    if (result_valueE.Contains(srNo))
                    {
                        DtType value = (DtType)result[srNo];
                        myMapper.FormatDegreeMinuteSecond(Convert.ToDouble(result_valueE[srNo]), out strValue);
                        if (!StartTime)
                        {
                            dr = dt_Reports.NewRow();
                            rowNo += 1;
                            dr["StartDate"] = 0;
                            dr["StartTime"] = "";
                            dr["StartDay"] = "";
                        }

                        dr["Month"] = value.Month;
                        dr["Year"] = value.Year;
                        dr["SNo"] = rowNo;
                        dr["Type"] = myBit;

                        dr["EndDate"] = value.Day;
                        dr["EndTime"] = strValue;
                        dr["EndDay"] = DayNames[Convert.ToInt32(dYear[srNo])];
                        dt_Reports.Rows.Add(dr);
                        StartTime = false;
                    }
                }
            }

            // Adds the last type 4 start if no end followed it.
            if (StartTime)
            {
                dt_Reports.Rows.Add(dr);
            }

            
            // Type 5 is AmritYogaReport.
            myBit = 5;            
            cnt = myPanchang.CallAmritYogaReport(inp, 1, out result, out result_valueS, out result_valueE, out dayNos, out dYear);
            StartTime = false;
            for (int srNo = 0; srNo < cnt; srNo++)
            {
                if (result.Contains(srNo))
                {
                    if (result_valueS.Contains(srNo))
                    {
                        dr = dt_Reports.NewRow();
                        rowNo += 1;
                        DtType value = (DtType)result[srNo];
                        myMapper.FormatDegreeMinuteSecond(Convert.ToDouble(result_valueS[srNo]), out strValue);
                        dr["Month"] = value.Month;
                        dr["Year"] = value.Year;
                        dr["SNo"] = rowNo;
                        dr["Type"] = myBit;

                        dr["StartDate"] = value.Day;
                        dr["StartTime"] = strValue;
                        dr["StartDay"] = DayNames[Convert.ToInt32(dayNos[srNo])];
                        dr["EndDate"] = 0;
                        dr["EndTime"] = "";
                        dr["EndDay"] = "";
                        StartTime = true;
                    }

                    strValue = "";
                    if (result_valueE.Contains(srNo))
                    {
                        DtType value = (DtType)result[srNo];
                        myMapper.FormatDegreeMinuteSecond(Convert.ToDouble(result_valueE[srNo]), out strValue);
                        if (!StartTime)
                        {
                            dr = dt_Reports.NewRow();
                            rowNo += 1;
                            dr["StartDate"] = 0;
                            dr["StartTime"] = "";
                            dr["StartDay"] = "";
                        }
                        dr["Month"] = value.Month;
                        dr["Year"] = value.Year;
                        dr["SNo"] = rowNo;
                        dr["Type"] = myBit;

                        dr["EndDate"] = value.Day;
                        dr["EndTime"] = strValue;
                        dr["EndDay"] = DayNames[Convert.ToInt32(dYear[srNo])];
                        dt_Reports.Rows.Add(dr);
                        StartTime = false;
                    }
                }
            }

            // Adds the last type 5 start if no end followed it.
            if (StartTime)
            {
                dt_Reports.Rows.Add(dr);
            }

            
            // Type 6 is DwipushkarYogaReport.
            myBit = 6;            
            cnt = myPanchang.CallDwipushkarYogaReport(inp, 1, out result, out result_valueS, out result_valueE, out dayNos, out dYear);
            StartTime = false;
            for (int srNo = 0; srNo < cnt; srNo++)
            {
                if (result.Contains(srNo))
                {
                    if (result_valueS.Contains(srNo))
                    {
                        dr = dt_Reports.NewRow();
                        rowNo += 1;
                        DtType value = (DtType)result[srNo];
                        myMapper.FormatDegreeMinuteSecond(Convert.ToDouble(result_valueS[srNo]), out strValue);
                        dr["Month"] = value.Month;
                        dr["Year"] = value.Year;
                        dr["SNo"] = rowNo;
                        dr["Type"] = myBit;

                        dr["StartDate"] = value.Day;
                        dr["StartTime"] = strValue;
                        dr["StartDay"] = DayNames[Convert.ToInt32(dayNos[srNo])];
                        dr["EndDate"] = 0;
                        dr["EndTime"] = "";
                        dr["EndDay"] = "";
                        StartTime = true;
                    }

                    strValue = "";
                    if (result_valueE.Contains(srNo))
                    {
                        DtType value = (DtType)result[srNo];
                        myMapper.FormatDegreeMinuteSecond(Convert.ToDouble(result_valueE[srNo]), out strValue);
                        if (!StartTime)
                        {
                            dr = dt_Reports.NewRow();
                            rowNo += 1;
                            dr["StartDate"] = 0;
                            dr["StartTime"] = "";
                            dr["StartDay"] = "";
                        }
                        dr["Month"] = value.Month;
                        dr["Year"] = value.Year;
                        dr["SNo"] = rowNo;
                        dr["Type"] = myBit;

                        dr["EndDate"] = value.Day;
                        dr["EndTime"] = strValue;
                        dr["EndDay"] = DayNames[Convert.ToInt32(dYear[srNo])];
                        dt_Reports.Rows.Add(dr);
                        StartTime = false;
                    }
                }
            }

            // Adds the last type 6 start if no end followed it.
            if (StartTime)
            {
                dt_Reports.Rows.Add(dr);
            }
            
            // Type 7 is TripushkarYogaReport.
            myBit = 7;           
            cnt = myPanchang.CallTripushkarYogaReport(inp, 1, out result, out result_valueS, out result_valueE, out dayNos, out dYear);
            StartTime = false;
            for (int srNo = 0; srNo < cnt; srNo++)
            {
                if (result.Contains(srNo))
                {
                    if (result_valueS.Contains(srNo))
                    {
                        dr = dt_Reports.NewRow();
                        rowNo += 1;
                        DtType value = (DtType)result[srNo];
                        myMapper.FormatDegreeMinuteSecond(Convert.ToDouble(result_valueS[srNo]), out strValue);
                        dr["Month"] = value.Month;
                        dr["Year"] = value.Year;
                        dr["SNo"] = rowNo;
                        dr["Type"] = myBit;

                        dr["StartDate"] = value.Day;
                        dr["StartTime"] = strValue;
                        dr["StartDay"] = DayNames[Convert.ToInt32(dayNos[srNo])];
                        dr["EndDate"] = 0;
                        dr["EndTime"] = "";
                        dr["EndDay"] = "";
                        StartTime = true;
                    }

                    strValue = "";
                    if (result_valueE.Contains(srNo))
                    {
                        DtType value = (DtType)result[srNo];
                        myMapper.FormatDegreeMinuteSecond(Convert.ToDouble(result_valueE[srNo]), out strValue);
                        if (!StartTime)
                        {
                            dr = dt_Reports.NewRow();
                            rowNo += 1;
                            dr["StartDate"] = 0;
                            dr["StartTime"] = "";
                            dr["StartDay"] = "";
                        }

                        dr["Month"] = value.Month;
                        dr["Year"] = value.Year;
                        dr["SNo"] = rowNo;
                        dr["Type"] = myBit;

                        dr["EndDate"] = value.Day;
                        dr["EndTime"] = strValue;
                        dr["EndDay"] = DayNames[Convert.ToInt32(dYear[srNo])];
                        dt_Reports.Rows.Add(dr);
                        StartTime = false;
                    }
                }
            }

            // Adds the last type 7 start if no end followed it.
            if (StartTime)
            {
                dt_Reports.Rows.Add(dr);
            }
            
            // Type 8 is AmritSiddhiYogaReport.
            myBit = 8;            
            cnt = myPanchang.CallAmritSiddhiYogaReport(inp, 1, out result, out result_valueS, out result_valueE, out dayNos, out dYear);
            StartTime = false;
            for (int srNo = 0; srNo < cnt; srNo++)
            {
                if (result.Contains(srNo))
                {
                    if (result_valueS.Contains(srNo))
                    {
                        dr = dt_Reports.NewRow();
                        rowNo += 1;
                        DtType value = (DtType)result[srNo];
                        myMapper.FormatDegreeMinuteSecond(Convert.ToDouble(result_valueS[srNo]), out strValue);
                        dr["Month"] = value.Month;
                        dr["Year"] = value.Year;
                        dr["SNo"] = rowNo;
                        dr["Type"] = myBit;

                        dr["StartDate"] = value.Day;
                        dr["StartTime"] = strValue;
                        dr["StartDay"] = DayNames[Convert.ToInt32(dayNos[srNo])];
                        dr["EndDate"] = 0;
                        dr["EndTime"] = "";
                        dr["EndDay"] = "";
                        StartTime = true;
                    }

                    strValue = "";
                    if (result_valueE.Contains(srNo))
                    {
                        DtType value = (DtType)result[srNo];
                        myMapper.FormatDegreeMinuteSecond(Convert.ToDouble(result_valueE[srNo]), out strValue);
                        if (!StartTime)
                        {
                            dr = dt_Reports.NewRow();
                            rowNo += 1;
                            dr["StartDate"] = 0;
                            dr["StartTime"] = "";
                            dr["StartDay"] = "";
                        }
                        dr["Month"] = value.Month;
                        dr["Year"] = value.Year;
                        dr["SNo"] = rowNo;
                        dr["Type"] = myBit;

                        dr["EndDate"] = value.Day;
                        dr["EndTime"] = strValue;
                        dr["EndDay"] = DayNames[Convert.ToInt32(dYear[srNo])];
                        dt_Reports.Rows.Add(dr);
                        StartTime = false;
                    }
                }
            }

            // Adds the last type 8 start if no end followed it.
            if (StartTime)
            {
                dt_Reports.Rows.Add(dr);
            }

            // Type 9 is RaviPushyaYogaReport, the last category. Its number must match the 9 bound
            // of the print loop.
            myBit = 9;            
            cnt = myPanchang.CallRaviPushyaYogaReport(inp, 1, out result, out result_valueS, out result_valueE, out dayNos, out dYear);
            StartTime = false;
            for (int srNo = 0; srNo < cnt; srNo++)
            {
                if (result.Contains(srNo))
                {
                    if (result_valueS.Contains(srNo))
                    {
                        dr = dt_Reports.NewRow();
                        rowNo += 1;
                        DtType value = (DtType)result[srNo];
                        myMapper.FormatDegreeMinuteSecond(Convert.ToDouble(result_valueS[srNo]), out strValue);
                        dr["Month"] = value.Month;
                        dr["Year"] = value.Year;
                        dr["SNo"] = rowNo;
                        dr["Type"] = myBit;

                        dr["StartDate"] = value.Day;
                        dr["StartTime"] = strValue;
                        dr["StartDay"] = DayNames[Convert.ToInt32(dayNos[srNo])];
                        dr["EndDate"] = 0;
                        dr["EndTime"] = "";
                        dr["EndDay"] = "";
                        StartTime = true;
                    }

                    strValue = "";
                    if (result_valueE.Contains(srNo))
                    {
                        DtType value = (DtType)result[srNo];
                        myMapper.FormatDegreeMinuteSecond(Convert.ToDouble(result_valueE[srNo]), out strValue);
                        if (!StartTime)
                        {
                            dr = dt_Reports.NewRow();
                            rowNo += 1;
                            dr["StartDate"] = 0;
                            dr["StartTime"] = "";
                            dr["StartDay"] = "";
                        }

                        dr["Month"] = value.Month;
                        dr["Year"] = value.Year;
                        dr["SNo"] = rowNo;
                        dr["Type"] = myBit;

                        dr["EndDate"] = value.Day;
                        dr["EndTime"] = strValue;
                        dr["EndDay"] = DayNames[Convert.ToInt32(dYear[srNo])];
                        dt_Reports.Rows.Add(dr);
                        StartTime = false;
                    }
                }
            }

            // Adds the last type 9 start if no end followed it. After this, dt_Reports holds every
            // row that will be printed.
            if (StartTime)
            {
                dt_Reports.Rows.Add(dr);
            }




            // The month name is indexed from zero, so month 1 uses MonthNames[0]. The header line has
            // the form "month separator year", followed by a blank line.
            b.Append(MonthNames[inp.Month - 1] + " " + Separator + " " + inp.Year + "\r\n\r\n");
            // The Latitudes field is reused here to hold two label strings, segments 3 and 4 of
            // the PrnPanchEclipseRpt resource. Each label is followed by three tabs.
            Latitudes = new string[] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEclipseRpt"), ref LanguageResources)[3], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEclipseRpt"), ref LanguageResources)[4] };
            for (int i = 0; i < Latitudes.Length; i++)
                b.Append(Latitudes[i] + "\t\t\t");
            b.Append("\r\n");
            // Three column labels: one segment each from PrnPanchRpt4 and lGhatak, and segments 1
            // and 2 of GhatiStrings joined by a space.
            Latitudes = new string[] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchRpt4"), ref LanguageResources)[0], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lGhatak"), ref LanguageResources)[2], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("GhatiStrings"), ref LanguageResources)[1] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("GhatiStrings"), ref LanguageResources)[2] };
            // j % 3 gives 0,1,2,0,1,2, so the three labels print twice: once above the three start
            // fields and once above the three end fields of each row.
            for (int j = 0; j < 6; j++)
                b.Append(Latitudes[j % 3] + "\t");
            b.Append("\r\n");
            // Reprts[VarNo-1] titles the section for Type VarNo, so this array order is tied to
            // the myBit values set above. Reordering either one pairs titles with the wrong rows.
            string[] Reprts = new string[] {GlobalState.ExpandTemplateSegments(LanguageResources.GetString("ReportsOptNm"), ref LanguageResources)[11],GlobalState.ExpandTemplateSegments(LanguageResources.GetString("ReportsOptNm"), ref LanguageResources)[12],GlobalState.ExpandTemplateSegments(LanguageResources.GetString("ReportsOptNm"), ref LanguageResources)[10],
                   GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TablesGoodYoga"), ref LanguageResources)[0],GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TablesGoodYoga"), ref LanguageResources)[2],GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TablesGoodYoga"), ref LanguageResources)[4],
                   GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TablesGoodYoga"), ref LanguageResources)[3],GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TablesGoodYoga"), ref LanguageResources)[5],GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchOthersYogaNm"), ref LanguageResources)[0]};
            // Sections always print in Type order 1 to 9, whatever order rows were added in.
            for (VarNo = 1; VarNo <= 9; VarNo++)
            {
                // The filter for VarNo 3 is "Type=3". Sorting by SNo keeps the rows in the order
                // they were created.
                DataRow[] dRow = dt_Reports.Select("" + "Type=" + VarNo, "SNo ASC");
                // A category with no rows prints neither a title nor lines.
                if (dRow.Length > 0)
                {
                    b.Append("\r\n" + Reprts[VarNo-1] + "\r\n");
                }
                for (int _cnt = 0; _cnt < dRow.Length; _cnt++)
                {
                    // D2 pads the day to two digits, so 5 becomes "05". An end-only row has
                    // StartDate 0, which is replaced below.
                    strValue = string.Format("{0:D2}", Convert.ToInt32(dRow[_cnt]["StartDate"]));
                    // The start side counts as absent when StartTime is "". Each of the three
                    // start fields checks this same test, not its own value.
                    if (dRow[_cnt]["StartTime"].ToString() == "")
                    {
                        strValue = Separator+Separator+Separator;
                    }
                    b.Append(strValue + "\t");
                    strValue = dRow[_cnt]["StartDay"].ToString();
                    if (dRow[_cnt]["StartTime"].ToString() == "")
                    {
                        strValue = Separator+Separator+Separator;
                    }
                    b.Append(strValue + "\t");
                    // The colons in the formatted time are swapped for the Colon marker. For
                    // example, a time of 10:25:30 prints with Colon between its parts.
                    strValue = dRow[_cnt]["StartTime"].ToString().Replace(":", Colon);
                    // For an end-only row, this third check turns the start time field into three
                    // separators as well.
                    if (dRow[_cnt]["StartTime"].ToString() == "")
                    {
                        strValue = Separator+Separator+Separator;
                    }
                    b.Append(strValue + "\t");
                    // The end side mirrors the start side. A row flushed without an end has
                    // EndTime "", so its date, day and time all print as Separator three times.
                    strValue = string.Format("{0:D2}", Convert.ToInt32(dRow[_cnt]["EndDate"]));
                    if (dRow[_cnt]["EndTime"].ToString() == "")
                    {
                        strValue = Separator+Separator+Separator;
                    }
                    b.Append(strValue + "\t");
                    strValue = dRow[_cnt]["EndDay"].ToString();
                    if (dRow[_cnt]["EndTime"].ToString() == "")
                    {
                        strValue = Separator+Separator+Separator;
                    }
                    b.Append(strValue + "\t");
                    // Same Colon substitution as for the start time.
                    strValue = dRow[_cnt]["EndTime"].ToString().Replace(":", Colon);
                    if (dRow[_cnt]["EndTime"].ToString() == "")
                    {
                        strValue =Separator+Separator+Separator;
                    }
                    // The end time is the sixth and last field, so it ends the line with CRLF
                    // instead of a tab.
                    b.Append(strValue + "\r\n");
                }
            }
        }
    }
}
