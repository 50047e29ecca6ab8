/*
 * Builds a table of house muhurats (laying a foundation, house warming in an old house and house
 * warming in a new house) for each year in a range and stores it in PanchangHouseMuhurat. For each
 * year and type, GenerateHouseMuhurat builds a comma-separated input string from the place, the
 * year's date range and two slot indexes looked up from MuhurthaAccess, then passes it to
 * ParseInputSet. It then walks this.dateTable and, through muhurtaProcess, the time rows of each
 * date. A date is kept when at least one time row has a zero entry in timeBuffer. The collected
 * rows replace the whole contents of PanchangHouseMuhurat, grouped by type.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using DallaRa;
using PdfSharp.Pdf;
using System.Windows.Threading;
using System.Printing;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Windows.Controls.Primitives;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Runs all the work on the calling thread and ends with a message box, so it expects to be
        /// called from the UI thread; it also overwrites the shared fields dateTable, timeTable,
        /// timeBuffer, timeIndexes, recordResult, SelectedDateIndex and bestTimeIndex.
        /// </summary>
        private void GenerateHouseMuhurat()
        {
            // When disabled, nothing is computed and the stored table keeps its previous rows.
            if (this.IsDisabled)
            {
                return;
            }
            // Collects results in memory first, so the database is only touched after every year
            // and type has been processed.
            DataTable muhurtaRows = new DataTable();
            muhurtaRows.Columns.AddRange(new DataColumn[]
            {
                new DataColumn("SrNo", typeof(int)),
                new DataColumn("MuhurtaType", typeof(int)),
                new DataColumn("MuhurtaName", typeof(string)),
                new DataColumn("Year", typeof(int)),
                new DataColumn("MonthNo", typeof(int)),
                new DataColumn("Date", typeof(string)),
                new DataColumn("Time", typeof(string))
            });
            string inputSet = "";
            DataRow muhurtaRow;
            string cellText;
            bool slotFound = false;
            string startTime = "";
            string endTime = "";
            DtType candidateDate = default(DtType);
            int serialNo = 0;
            DateTime rangeStart;
            DateTime rangeEnd;
            if (GlobalState.CalculationMode == "MixMode")
            {
                // MixMode narrows the range to 2020. The year loop below runs over 2015 to 2050
                // and skips the years outside the range.
                rangeStart = new DateTime(2020, 1, 1);
                rangeEnd = new DateTime(2020, 12, 31);
            }
            else
            {
                rangeStart = new DateTime(2015, 1, 1);
                rangeEnd = new DateTime(2050, 12, 31);
            }
            DtType rangeFrom = default(DtType);
            DtType rangeTo = default(DtType);
            rangeFrom.Day = rangeStart.Day;
            rangeFrom.Month = rangeStart.Month;
            rangeFrom.Year = rangeStart.Year;
            rangeTo.Day = rangeEnd.Day;
            rangeTo.Month = rangeEnd.Month;
            rangeTo.Year = rangeEnd.Year;
            // Start and end of the whole range, joined with a comma. In MixMode the range is only
            // 2020; otherwise it is 2015 to 2050. The year loop rebuilds it for each single year.
            string dateRange = rangeFrom.DateToStr() + "," + rangeTo.DateToStr();
            // Must equal the number of j branches below; a value above 3 would reach no branch and
            // reuse the previous pass's inputSet and muhurtaName.
            int muhurtaTypeCount = 3;
            byte categoryIndex = 0;
            byte subIndex = 0;
            byte fromSlot = 0;
            byte toSlot = 0;
            // Index 0 is SS-8 and index 25 is SR, so a ToTime of "SR" gives toSlot 25 and "SS"
            // gives 8.
            string[] toTimeLabels = new string[]
            {
                "SS-8",
                "SS-7",
                "SS-6",
                "SS-5",
                "SS-4",
                "SS-3",
                "SS-2",
                "SS-1",
                "SS",
                "SS+1",
                "SS+2",
                "SS+3",
                "SS+4",
                "SS+5",
                "SS+6",
                "SS+7",
                "SS+8",
                "SR-8",
                "SR-7",
                "SR-6",
                "SR-5",
                "SR-4",
                "SR-3",
                "SR-2",
                "SR-1",
                "SR"
            };
            // Starts at SR, so a FromTime of "SR" gives fromSlot 0 and "SS+8" gives 25; a label
            // such as "SS" sits at different indexes in the two lists (17 here, 8 in
            // toTimeLabels).
            string[] fromTimeLabels = new string[]
            {
                "SR",
                "SR+1",
                "SR+2",
                "SR+3",
                "SR+4",
                "SR+5",
                "SR+6",
                "SR+7",
                "SR+8",
                "SS-8",
                "SS-7",
                "SS-6",
                "SS-5",
                "SS-4",
                "SS-3",
                "SS-2",
                "SS-1",
                "SS",
                "SS+1",
                "SS+2",
                "SS+3",
                "SS+4",
                "SS+5",
                "SS+6",
                "SS+7",
                "SS+8"
            };
            // Latitude, longitude and zone of MaleSet, joined with commas, are placed after the
            // two index fields in every input string.
            string placeFields = GlobalFunction.MaleSet.Latitude.LatLongToStrMuhurat() + "," + GlobalFunction.MaleSet.Longitude.LatLongToStrMuhurat() + "," + GlobalFunction.MaleSet.Zone.LatLongToStrMuhurat();
            string muhurtaName = "";
            // The category is the same for all three types; only subIndex (3, 4 or 5) tells them
            // apart in the input string and in the MuhurthaAccess query.
            categoryIndex = 20;
            for (int i = 2015; i <= 2050; i++)
            {
                // Bounds come from rangeFrom and rangeTo, so in MixMode only i = 2020 passes.
                if (i < rangeFrom.Year || i > rangeTo.Year)
                {
                    continue;
                }
                rangeStart = new DateTime(i, 1, 1);
                rangeEnd = new DateTime(i, 12, 31);
                DtType dtTypeFrom = default(DtType);
                DtType dtTypeTo = default(DtType);
                dtTypeFrom.Day = rangeStart.Day;
                dtTypeFrom.Month = rangeStart.Month;
                dtTypeFrom.Year = rangeStart.Year;
                dtTypeTo.Day = rangeEnd.Day;
                dtTypeTo.Month = rangeEnd.Month;
                dtTypeTo.Year = rangeEnd.Year;
                // For i = 2021 this covers 1 January to 31 December 2021, as formatted by
                // DateToStr.
                dateRange = dtTypeFrom.DateToStr() + "," + dtTypeTo.DateToStr();
                for (int j = 1; j <= muhurtaTypeCount; j++)
                {
                    if (j == 1)
                    {
                        subIndex = 3;
                        // For j = 1 the string starts as "0,20,3,<lat>,<long>,<zone>,0,<from
                        // date>,<to date>," and the slot indexes are appended further down.
                        inputSet = string.Concat(new object[]
                        {
                            "0,",
                            categoryIndex,
                            ",",
                            subIndex,
                            ",",
                            placeFields,
                            ",0,",
                            dateRange,
                            ","
                        });
                        muhurtaName = "Lay Foundation";
                    }
                    else if (j == 2)
                    {
                        subIndex = 4;
                        inputSet = string.Concat(new object[]
                        {
                            "0,",
                            categoryIndex,
                            ",",
                            subIndex,
                            ",",
                            placeFields,
                            ",0,",
                            dateRange,
                            ","
                        });
                        muhurtaName = "House Warming in an old house";
                    }
                    else if (j == 3)
                    {
                        subIndex = 5;
                        inputSet = string.Concat(new object[]
                        {
                            "0,",
                            categoryIndex,
                            ",",
                            subIndex,
                            ",",
                            placeFields,
                            ",0,",
                            dateRange,
                            ","
                        });
                        muhurtaName = "House Warming in new house";
                    }
                    // Only the first returned row is read, so one FromTime/ToTime pair governs
                    // each subIndex.
                    DataTable slotTable = DBModule.GetDataTable(string.Concat(new object[]
                    {
                        "Select FromTime,ToTime from MuhurthaAccess where CategoryIndex=",
                        categoryIndex,
                        " and SubIndex=",
                        subIndex
                    }), "LeoMaster", true);
                    // FromTime labels are looked up in fromTimeLabels and ToTime labels in toTimeLabels, so each
                    // label's position is its index in the list that belongs to that column. If no
                    // label matches, the index keeps its value from the previous pass, which is 0
                    // on the first pass.
                    for (int k = 0; k < fromTimeLabels.Length; k++)
                    {
                        if (slotTable.Rows[0]["FromTime"].ToString() == fromTimeLabels[k])
                        {
                            fromSlot = (byte)k;
                            break;
                        }
                    }
                    for (int l = 0; l < toTimeLabels.Length; l++)
                    {
                        if (slotTable.Rows[0]["ToTime"].ToString() == toTimeLabels[l])
                        {
                            toSlot = (byte)l;
                            break;
                        }
                    }
                    // Appends the two slot positions, for example "0,25," when FromTime is SR and
                    // ToTime is SR.
                    inputSet = string.Concat(new string[]
                    {
                        inputSet,
                        fromSlot.ToString(),
                        ",",
                        toSlot.ToString(),
                        ","
                    });
                    // The fixed fields and the city, with their "##" separators, complete the
                    // string that ParseInputSet receives; the date loop below reads this.dateTable
                    // after this call.
                    inputSet = inputSet + "-1,-1,0,-1,-1,1,0,0,Ind.##" + GlobalFunction.MaleSet.City + "##S";
                    this.ParseInputSet(inputSet);
                    // Each row of dateTable is one candidate date. Its first column is a date
                    // string that is parsed into candidateDate.
                    for (int m = 0; m < this.dateTable.Rows.Count; m++)
                    {
                        cellText = this.dateTable.Rows[m][0].ToString();
                        candidateDate.StrToDtType(cellText);
                        // SelectedDateIndex must be set to m before CallFillTime, which is given
                        // that index and fills timeBuffer and timeIndexes for the same date.
                        this.bestTimeIndex = 0;
                        this.SelectedDateIndex = m;
                        this.timeTable = this.muhurtaProcess.CallFillTime(this.SelectedDateIndex, out this.timeBuffer, out this.timeIndexes);
                        // The result is stored in the field and is not read again in this method.
                        this.recordResult = this.muhurtaProcess.SetRecForMuArr(2, this.SelectedDateIndex, 0);
                        slotFound = false;
                        startTime = "";
                        endTime = "";
                        // startTime comes from the first row whose timeBuffer entry is 0, and
                        // endTime from column 1 of the last such row. With zeros at rows 2 and 5,
                        // the span runs from row 2's start to row 5's end, including rows 3 and 4
                        // between them.
                        for (int timeRow = 0; timeRow < this.timeTable.Rows.Count; timeRow++)
                        {
                            cellText = this.timeTable.Rows[timeRow][0].ToString();
                            // timeBuffer is indexed by the same row number as timeTable, so it
                            // must have at least as many entries as timeTable has rows.
                            if (this.timeBuffer[timeRow] == 0)
                            {
                                if (!slotFound)
                                {
                                    startTime = cellText;
                                    slotFound = true;
                                    cellText = this.timeTable.Rows[timeRow][1].ToString();
                                    endTime = cellText;
                                }
                                else
                                {
                                    cellText = this.timeTable.Rows[timeRow][1].ToString();
                                    endTime = cellText;
                                }
                            }
                        }
                        // Both values are set together, so this is false only when no row had a
                        // zero entry, and such dates add no row.
                        if (startTime != "" && endTime != "")
                        {
                            // serialNo is never reset, so SrNo keeps counting across all years and all
                            // three types rather than restarting for each.
                            serialNo++;
                            muhurtaRow = muhurtaRows.NewRow();
                            muhurtaRow["SrNo"] = serialNo;
                            muhurtaRow["MuhurtaType"] = j;
                            muhurtaRow["MuhurtaName"] = muhurtaName;
                            muhurtaRow["Year"] = candidateDate.Year;
                            muhurtaRow["MonthNo"] = candidateDate.Month;
                            // Keeps the text before the first '/', so a cell such as "15/03/2020"
                            // gives "15"; a cell without '/' is stored whole.
                            muhurtaRow["Date"] = this.dateTable.Rows[m][0].ToString().Split(new char[]
                            {
                                '/'
                            })[0];
                            // Stored as "start-end" using the cell text of the two time columns.
                            muhurtaRow["Time"] = string.Concat(new string[]
                            {
                                startTime,
                                "-",
                                endTime
                            });
                            muhurtaRows.Rows.Add(muhurtaRow);
                        }
                    }
                }
            }
            // Clears the stored table before inserting, so a run that finds no dates leaves it
            // empty.
            string sql = "Delete from PanchangHouseMuhurat";
            DBModule.GetExecuteNonQuery(sql, "LeoMaster", true);
            sql = "Insert Into PanchangHouseMuhurat(SNo,MuhuratType,MuhuratName,Year,Month,Date,Time) values(@p1,@p2,@p3,@p4,@p5,@p6,@p7)";
            // Both arrays are reused for every insert; each row overwrites all seven values before
            // the call.
            object[] paramValues = new object[7];
            string[] paramNames = new string[7];
            // The parameter names @p1 to @p7 must follow the column order of the insert statement,
            // because paramValues is filled in that same order.
            for (int paramIndex = 0; paramIndex < 7; paramIndex++)
            {
                paramNames[paramIndex] = "@p" + (paramIndex + 1);
            }
            // Inserts all type 1 rows first, then type 2, then type 3, each group in SrNo order;
            // since SrNo rises across years, a type's rows for 2015 come before its rows for 2016.
            for (int m = 1; m < 4; m++)
            {
                // The filter expression is built from m, which only takes the values 1, 2 and 3,
                // matching the values written to MuhurtaType.
                DataRow[] typeRows = muhurtaRows.Select("MuhurtaType=" + m, "SrNo");
                for (int rowIndex = 0; rowIndex < typeRows.Length; rowIndex++)
                {
                    paramValues[0] = typeRows[rowIndex]["SrNo"];
                    paramValues[1] = typeRows[rowIndex]["MuhurtaType"];
                    paramValues[2] = typeRows[rowIndex]["MuhurtaName"];
                    paramValues[3] = typeRows[rowIndex]["Year"];
                    paramValues[4] = typeRows[rowIndex]["MonthNo"];
                    paramValues[5] = typeRows[rowIndex]["Date"];
                    paramValues[6] = typeRows[rowIndex]["Time"];
                    // Runs one statement per row, so the number of database calls equals the
                    // number of collected rows.
                    DBModule.GetExecuteNonQuery(sql, paramNames, paramValues, "LeoMaster", true);
                }
            }
            // Shown whether or not any rows were inserted.
            MessageBox.Show("Data Insert..");
            // Cleared once the inserts are done, so later code that reads ActiveSet finds it null
            // after this method.
            GlobalFunction.ActiveSet = null;
        }
    }
}
