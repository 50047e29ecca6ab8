/*
 * Scores each day in MuhurtaTable by its best time-slot grade and copies one page of those scores
 * into mdPrintDateTable. For each day, muhurtaProcess.CallFillTime returns that day's slot table,
 * with a grade in column 2, and a per-slot flag array. A day whose last MuhurtaTable column is 1
 * takes the highest grade of any slot. Other days take the highest grade among slots flagged 0.
 * Days scoring above zero are kept in table order, and pageStartRow selects up to 15 of them for
 * the page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using System.Data.OleDb;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// MuhurthaControl.xaml 的交互逻辑
    /// </summary>
    public sealed partial class MuhurtaControl : UserControl
    {
        /// <summary>
        /// Fills mdPrintDateTable with Date/Grade rows for the current page, reading MuhurtaTable,
        /// muhurtaProcess and pageStartRow and writing pageRowCount.
        /// </summary>
        private void BuildGradeRows()
        {
            //获取或构造最合吉日时辰表
            {
                // mdPrintDateTable is rebuilt on every call, so the page never keeps rows from an earlier
                // call.
                mdPrintDateTable = new System.Data.DataTable();
                mdPrintDateTable.Columns.AddRange(new System.Data.DataColumn[2] {
                    new System.Data.DataColumn("Date",typeof(string)),
                    new System.Data.DataColumn("Grade",typeof(int))
                });

                // This holds every scored day before paging; mdPrintDateTable receives only the current page.
                System.Data.DataTable tempdata = new System.Data.DataTable();
                tempdata.Columns.AddRange(new System.Data.DataColumn[2] {
                    new System.Data.DataColumn("Date",typeof(string)),
                    new System.Data.DataColumn("Grade",typeof(int))
                });


                // bFindTravelDay marks that the scan is inside a run of slots flagged 0.
                // bContains1 is set together with it, and a run's best grade is folded into
                // maxAllGrade only while both are true.
                bool bFindTravelDay = false;
                bool bContains1 = false;
                // maxGrade is the best grade within the current run; maxAllGrade is the best for
                // the whole day and decides whether the day is kept.
                int maxGrade = 0;
                int maxAllGrade = 0;

                System.Data.DataRow row;

                // These receive CallFillTime's out values on each pass; WorkDayArray is indexed by
                // slot, so it must be at least as long as the slot table.
                byte[] WorkDayArray = null;
                int[] WellGrade = null;
                System.Data.DataTable tempDate;

                //首先获取所有的满分时间
                //以每一天来进行处理
                for (int row_index = 0; row_index < this.MuhurtaTable.Rows.Count; row_index++)
                {
                    // Reset per day so one day's score never carries into the next row.
                    maxAllGrade = 0;
                    row = tempdata.NewRow();
                    tempDate = muhurtaProcess.CallFillTime(row_index, out WorkDayArray, out WellGrade);

                    // The day's last MuhurtaTable column picks the rule: 1 means every slot
                    // counts, so the day's score is simply its highest slot grade.
                    if (Convert.ToInt32(MuhurtaTable.Rows[row_index][MuhurtaTable.Columns.Count - 1]) == 1)
                    {
                        maxGrade = 0;
                        for (int col_index = 0; col_index < tempDate.Rows.Count; col_index++)
                        {
                            if (maxGrade < Convert.ToInt32(tempDate.Rows[col_index][2]))
                            {
                                maxGrade = Convert.ToInt32(tempDate.Rows[col_index][2]);
                            }
                        }

                        if (maxAllGrade < maxGrade)
                        {
                            maxAllGrade = maxGrade;
                        }
                    }
                    else
                    {
                        // Run state is reset per day so a run left open on the previous day cannot
                        // merge into this one.
                        bFindTravelDay = false;
                        bContains1 = false;

                        maxGrade = 0;
                        for (int col_index = 0; col_index < tempDate.Rows.Count; col_index++)
                        {
                            // Only slots flagged 0 add to the running maximum. Slots flagged 1
                            // close a run, and any other flag value is skipped without closing it.
                            if (WorkDayArray[col_index] == 0)
                            {
                                if (bFindTravelDay == false)
                                {
                                    bFindTravelDay = true;
                                    bContains1 = true;
                                    //第一次查找到异动
                                    if (maxGrade < Convert.ToInt32(tempDate.Rows[col_index][2]))
                                    {
                                        maxGrade = Convert.ToInt32(tempDate.Rows[col_index][2]);
                                    }
                                }
                                else
                                {
                                    bContains1 = true;
                                    if (maxGrade < Convert.ToInt32(tempDate.Rows[col_index][2]))
                                    {
                                        maxGrade = Convert.ToInt32(tempDate.Rows[col_index][2]);
                                    }
                                }
                            }
                            else if (WorkDayArray[col_index] == 1)
                            {
                                // Closing a run folds its best grade into the day total. Example:
                                // flags {0,0,1,0} with grades {3,7,5,4} give run max 7, closed at
                                // slot 2. Slot 3 then opens a run with max 4, so the day scores 7,
                                // and the 5 on the flag-1 slot is never counted.
                                if (bFindTravelDay == true)
                                {
                                    //进行分数整理
                                    if (bContains1 == true)
                                    {
                                        if (maxAllGrade < maxGrade)
                                        {
                                            maxAllGrade = maxGrade;
                                        }
                                        bFindTravelDay = false;
                                        bContains1 = false;
                                        maxGrade = 0;
                                    }
                                }
                            }
                            //到最后一个
                            if (col_index == tempDate.Rows.Count - 1)
                            {
                                // A run still open at the last slot has no flag 1 after it to
                                // close it, so it is folded in here.
                                if (bFindTravelDay == true)
                                {
                                    if (bContains1 == true)
                                    {
                                        if (maxAllGrade < maxGrade)
                                        {
                                            maxAllGrade = maxGrade;
                                        }
                                        bFindTravelDay = false;
                                        bContains1 = false;
                                        maxGrade = 0;
                                    }
                                }
                            }




                        }
                    }


                    //将最高分数写入表内
                    if (maxAllGrade > 0)
                    {
                        // A day is listed only if its score is above zero, so days with no
                        // 0-flagged slots, or only non-positive grades, are dropped.
                        row["Date"] = this.MuhurtaTable.Rows[row_index][0].ToString();
                        row["Grade"] = maxAllGrade;
                        tempdata.Rows.Add(row);
                    }

                }

                //获取当日的所有时辰分
                tempDate = muhurtaProcess.CallFillTime(dayIndex, out WorkDayArray, out WellGrade);

                //分页，每次显示15条
                this.pageRowCount = 15;

                // Clamps the last page to the rows left. With 20 kept days and pageStartRow = 15, pageRowCount
                // becomes 5. If pageStartRow is at or past the count, pageRowCount is zero or negative and no rows
                // are copied.
                if (this.pageStartRow + this.pageRowCount > tempdata.Rows.Count)
                {
                    this.pageRowCount = tempdata.Rows.Count - this.pageStartRow;
                }

                // Copies rows pageStartRow up to pageStartRow + pageRowCount - 1 of the kept days,
                // keeping their order.
                for (int row_index = this.pageStartRow; row_index < this.pageStartRow + this.pageRowCount; row_index++)
                {
                    row = mdPrintDateTable.NewRow();
                    // Date comes from MuhurtaTable column 0 as text; Grade is converted back to
                    // int to match the page table's column type.
                    row["Date"] = tempdata.Rows[row_index][0].ToString();
                    row["Grade"] = Convert.ToInt32( tempdata.Rows[row_index][1]);
               
                    mdPrintDateTable.Rows.Add(row);
                }

            }
        }
    }
}
