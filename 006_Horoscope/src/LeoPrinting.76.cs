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
        private void GenerateHouseMuhurat()
        {
            // Nothing is calculated or written while the control is disabled.
            if (this.IsDisabled)
            {
                return;
            }
            DataTable dataTable = new DataTable();
            dataTable.Columns.AddRange(new DataColumn[]
            {
                new DataColumn("SrNo", typeof(int)),
                new DataColumn("MuhurtaType", typeof(int)),
                new DataColumn("MuhurtaName", typeof(string)),
                new DataColumn("Year", typeof(int)),
                new DataColumn("MonthNo", typeof(int)),
                new DataColumn("Date", typeof(string)),
                new DataColumn("Time", typeof(string))
            });
            string text = "";
            DataRow dataRow;
            string srno;
            bool flag = false;
            string startTime = "";
            string endTime = "";
            DtType dtType = default(DtType);
            int n = 0;
            DateTime dateTime;
            DateTime value;
            if (GlobalState.CalculationMode == "MixMode")
            {
                // MixMode narrows the range to 2020. The year loop below runs over 2015 to 2050
                // and skips the years outside the range.
                dateTime = new DateTime(2020, 1, 1);
                value = new DateTime(2020, 12, 31);
            }
            else
            {
                dateTime = new DateTime(2015, 1, 1);
                value = new DateTime(2050, 12, 31);
            }
            DtType dtType2 = default(DtType);
            DtType dtType3 = default(DtType);
            dtType2.Day = dateTime.Day;
            dtType2.Month = dateTime.Month;
            dtType2.Year = dateTime.Year;
            dtType3.Day = value.Day;
            dtType3.Month = value.Month;
            dtType3.Year = value.Year;
            // Start and end of the whole range, joined with a comma. In MixMode the range is only
            // 2020; otherwise it is 2015 to 2050. The year loop rebuilds it for each single year.
            string text2 = dtType2.DateToStr() + "," + dtType3.DateToStr();
            // Three muhurta types. The loop counter j is stored as MuhurtaType, and the insert
            // loop below reads back types 1 to 3.
            int num = 3;
            byte b = 0;
            byte b2 = 0;
            byte item = 0;
            byte item2 = 0;
            string[] array = new string[]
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
            string[] array2 = new string[]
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
            // Latitude, longitude and zone are always taken from MaleSet, the user's place, in
            // this order.
            string text3 = GlobalFunction.MaleSet.Latitude.LatLongToStrMuhurat() + "," + GlobalFunction.MaleSet.Longitude.LatLongToStrMuhurat() + "," + GlobalFunction.MaleSet.Zone.LatLongToStrMuhurat();
            string text4 = "";
            // CategoryIndex 20 in MuhurthaAccess is shared by all three house muhurta types; only
            // SubIndex (3, 4 or 5) tells them apart.
            b = 20;
            for (int i = 2015; i <= 2050; i++)
            {
                if (i < dtType2.Year || i > dtType3.Year)
                {
                    continue;
                }
                dateTime = new DateTime(i, 1, 1);
                value = new DateTime(i, 12, 31);
                DtType dtTypeFrom = default(DtType);
                DtType dtTypeTo = default(DtType);
                dtTypeFrom.Day = dateTime.Day;
                dtTypeFrom.Month = dateTime.Month;
                dtTypeFrom.Year = dateTime.Year;
                dtTypeTo.Day = value.Day;
                dtTypeTo.Month = value.Month;
                dtTypeTo.Year = value.Year;
                text2 = dtTypeFrom.DateToStr() + "," + dtTypeTo.DateToStr();
                for (int j = 1; j <= num; j++)
                {
                    if (j == 1)
                    {
                        b2 = 3;
                        text = string.Concat(new object[]
                        {
                            "0,",
                            b,
                            ",",
                            b2,
                            ",",
                            text3,
                            ",0,",
                            text2,
                            ","
                        });
                        text4 = "Lay Foundation";
                    }
                    else if (j == 2)
                    {
                        b2 = 4;
                        text = string.Concat(new object[]
                        {
                            "0,",
                            b,
                            ",",
                            b2,
                            ",",
                            text3,
                            ",0,",
                            text2,
                            ","
                        });
                        text4 = "House Warming in an old house";
                    }
                    else if (j == 3)
                    {
                        b2 = 5;
                        text = string.Concat(new object[]
                        {
                            "0,",
                            b,
                            ",",
                            b2,
                            ",",
                            text3,
                            ",0,",
                            text2,
                            ","
                        });
                        text4 = "House Warming in new house";
                    }
                    DataTable dataTable2 = DBModule.GetDataTable(string.Concat(new object[]
                    {
                        "Select FromTime,ToTime from MuhurthaAccess where CategoryIndex=",
                        b,
                        " and SubIndex=",
                        b2
                    }), "LeoMaster", true);
                    // FromTime labels are looked up in array2 and ToTime labels in array, so each
                    // label's position is its index in the list that belongs to that column. If no
                    // label matches, the index keeps its value from the previous pass, which is 0
                    // on the first pass.
                    for (int k = 0; k < array2.Length; k++)
                    {
                        // Rows[0] assumes MuhurthaAccess holds at least one row for this
                        // CategoryIndex and SubIndex. With no row, this throws.
                        if (dataTable2.Rows[0]["FromTime"].ToString() == array2[k])
                        {
                            item = (byte)k;
                            break;
                        }
                    }
                    for (int l = 0; l < array.Length; l++)
                    {
                        if (dataTable2.Rows[0]["ToTime"].ToString() == array[l])
                        {
                            item2 = (byte)l;
                            break;
                        }
                    }
                    // The from and to slot indexes go after the date range, and then the fixed
                    // remaining fields and the city.
                    text = string.Concat(new string[]
                    {
                        text,
                        item.ToString(),
                        ",",
                        item2.ToString(),
                        ","
                    });
                    text = text + "-1,-1,0,-1,-1,1,0,0,Ind.##" + GlobalFunction.MaleSet.City + "##S";
                    this.ParseInputSet(text);
                    // Each row of dateTable is one candidate date. Its first column is a date
                    // string that is parsed into dtType.
                    for (int m = 0; m < this.dateTable.Rows.Count; m++)
                    {
                        srno = this.dateTable.Rows[m][0].ToString();
                        dtType.StrToDtType(srno);
                        this.bestTimeIndex = 0;
                        this.SelectedDateIndex = m;
                        this.timeTable = this.muhurtaProcess.CallFillTime(this.SelectedDateIndex, out this.timeBuffer, out this.timeIndexes);
                        this.recordResult = this.muhurtaProcess.SetRecForMuArr(2, this.SelectedDateIndex, 0);
                        flag = false;
                        startTime = "";
                        endTime = "";
                        // A timeBuffer entry of 0 marks an acceptable slot. The window runs from
                        // the start of the first such slot to the end of the last one, so any
                        // rejected slots in between are inside the reported range.
                        for (int num2 = 0; num2 < this.timeTable.Rows.Count; num2++)
                        {
                            srno = this.timeTable.Rows[num2][0].ToString();
                            if (this.timeBuffer[num2] == 0)
                            {
                                if (!flag)
                                {
                                    startTime = srno;
                                    flag = true;
                                    srno = this.timeTable.Rows[num2][1].ToString();
                                    endTime = srno;
                                }
                                else
                                {
                                    srno = this.timeTable.Rows[num2][1].ToString();
                                    endTime = srno;
                                }
                            }
                        }
                        // A date is stored only if at least one slot passed. Otherwise it leaves
                        // no row.
                        if (startTime != "" && endTime != "")
                        {
                            // n is never reset, so SrNo keeps counting across all years and all
                            // three types rather than restarting for each.
                            n++;
                            dataRow = dataTable.NewRow();
                            dataRow["SrNo"] = n;
                            dataRow["MuhurtaType"] = j;
                            dataRow["MuhurtaName"] = text4;
                            dataRow["Year"] = dtType.Year;
                            dataRow["MonthNo"] = dtType.Month;
                            // Only the text before the first '/' of the date string is kept as
                            // Date. Year and month are stored in their own columns.
                            dataRow["Date"] = this.dateTable.Rows[m][0].ToString().Split(new char[]
                            {
                                '/'
                            })[0];
                            dataRow["Time"] = string.Concat(new string[]
                            {
                                startTime,
                                "-",
                                endTime
                            });
                            dataTable.Rows.Add(dataRow);
                        }
                    }
                }
            }
            // The whole table is cleared before it is refilled, so it ends up holding only this
            // run's results. If an insert fails part way, the table stays partly filled.
            string text5 = "Delete from PanchangHouseMuhurat";
            DBModule.GetExecuteNonQuery(text5, "LeoMaster", true);
            text5 = "Insert Into PanchangHouseMuhurat(SNo,MuhuratType,MuhuratName,Year,Month,Date,Time) values(@p1,@p2,@p3,@p4,@p5,@p6,@p7)";
            object[] array3 = new object[7];
            string[] array4 = new string[7];
            // The parameter names @p1 to @p7 must follow the column order of the insert statement,
            // because array3 is filled in that same order.
            for (int num3 = 0; num3 < 7; num3++)
            {
                array4[num3] = "@p" + (num3 + 1);
            }
            // Rows are written grouped by type and, within each type, in SrNo order.
            for (int m = 1; m < 4; m++)
            {
                DataRow[] array5 = dataTable.Select("MuhurtaType=" + m, "SrNo");
                for (int num4 = 0; num4 < array5.Length; num4++)
                {
                    array3[0] = array5[num4]["SrNo"];
                    array3[1] = array5[num4]["MuhurtaType"];
                    array3[2] = array5[num4]["MuhurtaName"];
                    array3[3] = array5[num4]["Year"];
                    array3[4] = array5[num4]["MonthNo"];
                    array3[5] = array5[num4]["Date"];
                    array3[6] = array5[num4]["Time"];
                    DBModule.GetExecuteNonQuery(text5, array4, array3, "LeoMaster", true);
                }
            }
            MessageBox.Show("Data Insert..");
            // ActiveSet is cleared once the table has been rebuilt.
            GlobalFunction.ActiveSet = null;
        }
    }
}
