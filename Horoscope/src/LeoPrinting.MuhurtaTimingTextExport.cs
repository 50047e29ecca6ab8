/*
 * Writes a tab-separated muhurta timing report into a StringBuilder supplied by the caller, for
 * the current category and sub-index. The subcategory title comes first, then a two-line header,
 * then the rows for each date from muhurtaProcess.CallFillDates, with a month-and-year line
 * whenever the month changes. For each date, CallFillTime and SetRecForMuArr are called, then
 * ShowTimesKundli for each qualifying slot. The Alf entry at the resulting CurrentIndex supplies
 * the times, tithi, rasi, nakshatra, yoga, karan and a house number. Two category and sub-index
 * pairs use a wider layout that adds a header column and a RekhaTotal value from VivahArray on
 * each row.
 */
namespace Horoscope
{
    using System;
    using System.Data;
    using System.Resources;
    using System.Text;
    using System.Windows.Controls;
    using DallaRa;

    public sealed partial class LeoPrinting : UserControl, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Appends the whole report to b and keeps its working state in instance fields such as
        /// dateTable, timeTable, timeBuffer, bestTimeIndex and CurrentIndex. When it returns, those
        /// fields hold the last date and slot processed. ChartType, CategoryIndex, subIndex,
        /// LanguageResources and the name arrays are read throughout, so they must already be set.
        /// </summary>
        private void PrintReport(ref System.Text.StringBuilder b)
        {
            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet = activeSet;
            this.dateMode = 1;
            // Date mode 1 is fixed here, and the dates it returns drive every outer loop below.
            this.dateTable = this.muhurtaProcess.CallFillDates(this.dateMode);
            System.Data.DataTable subCategoryTable = new System.Data.DataTable();
            // Fills subCategoryTable through its ref parameter; CategoryIndex is narrowed to a
            // byte for the call.
            DallaRa.GlobalFunction.GetSubCategoryFromMuhurtha(this.ChartType, ref subCategoryTable, (byte)(this.CategoryIndex));
            // The filter keeps rows whose SubIndex column equals subIndex. Element 0 is then read
            // without a length check, so at least one row must match or an
            // IndexOutOfRangeException is thrown.
            System.Data.DataRow[] subCategoryRows = subCategoryTable.Select(("SubIndex=" + this.subIndex));
            string subCategory = subCategoryRows[0]["SubCategory"].ToString();
            b.Append((subCategory + "\r\n\r\n"));
            // Both arrays come from GlobalState.ExpandTemplateSegments. Only pakshaNames[0],
            // pakshaNames[1], tithiNames[14] and tithiNames[15] are read, all in the tithi cell of
            // each row.
            string[] pakshaNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("TablesPakshaNm"), ref this.LanguageResources);
            string[] tithiNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PanchKaranTithiNm3"), ref this.LanguageResources);
            // The standard layout is used for every pair except CategoryIndex 1 with subIndex 4
            // and CategoryIndex 20 with subIndex 1. Those two pairs skip this whole block and fall
            // through to the wider layout after it.
            if (((this.CategoryIndex != 1) || (this.subIndex != 4)))
            {
                if (((this.CategoryIndex != 20) || (this.subIndex != 1)))
                {
                    // Fourteen header labels: indices 0 to 9 go on the first header line and
                    // indices 10 to 13 on the second.
                    this.Latitudes = new string[] {
                            GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("Date"), ref this.LanguageResources)[0],
                            GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("Day1"), ref this.LanguageResources)[0],
                            GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnMuTimesTopHead"), ref this.LanguageResources)[8],
                            GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("Tithi"), ref this.LanguageResources)[0],
                            GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("TevaCommonStr"), ref this.LanguageResources)[7],
                            GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("tPlanetDegree"), ref this.LanguageResources)[5],
                            GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("TevaCommonStr"), ref this.LanguageResources)[0],
                            GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("TevaCommonStr"), ref this.LanguageResources)[10],
                            GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroPlanetNm3"), ref this.LanguageResources)[1],
                            GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroPlanetNm3"), ref this.LanguageResources)[2],
                            GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnMuTimesTopHead"), ref this.LanguageResources)[9],
                            GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnMuTimesTopHead"), ref this.LanguageResources)[10],
                            GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("tPlanetDegree"), ref this.LanguageResources)[3],
                            GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("tHouseSignificators"), ref this.LanguageResources)[0]};
                    int dateRow = 0;
                    // Length - 4 is 10 here, so columns 0 to 9 are written. An extra tab goes
                    // before columns 1, 2, 3 and 5 to 9, and column 3 is also preceded by a "%"
                    // cell that heads the percentage value.
                    for (byte column = 0; (column < (this.Latitudes.Length - 4)); column = ((byte)(column + 1)))
                    {
                        if (((((column == 1) || (column == 2)) 
                                    || (column == 3)) 
                                    || ((column > 4) && (column < 10))))
                        {
                            b.Append('\t');
                        }
                        if ((column == 3))
                        {
                            b.Append("%\t");
                        }
                        b.Append((this.Latitudes[column] + "\t"));
                    }
                    b.Append("\r\n");
                    // The second header line places labels 10 and 11 after four empty cells, then
                    // labels 12 and 13 after a further run of empty cells.
                    b.Append((("\t\t\t\t" + this.Latitudes[10]) + "\t" + this.Latitudes[11]) + "\t");
                    b.Append("\t\t\t\t\t\t\t\t\t\t" + this.Latitudes[12] + "\t\t" + this.Latitudes[13]);
                    b.Append("\r\n");
                    string text = "";
                    DallaRa.DtType date = default(DallaRa.DtType);
                    DallaRa.TmType time = default(DallaRa.TmType);
                    int month = 0;
                    int year = 0;
                    int slotCount = 0;
                    int number = 0;
                    for (dateRow = 0; (dateRow < this.dateTable.Rows.Count); dateRow = ((dateRow + 1)))
                    {
                        // Column 0 of the date row is parsed by StrToDtType; the same text is
                        // printed later with its slashes replaced by DateSeparator.
                        text = this.dateTable.Rows[dateRow][0].ToString();
                        date.StrToDtType(text);
                        // month and year start at 0, so with parsed months in the 1 to 12 range
                        // the first date always writes a heading. Later headings appear only when
                        // the month or year changes from the previous date.
                        if (((date.Month != month) 
                                    || (date.Year != year)))
                        {
                            month = date.Month;
                            year = date.Year;
                            // MonthNames is indexed by month - 1, so the parsed month is expected to run
                            // from 1 to 12.
                            b.Append((((this.MonthNames[(month - 1)] + this.separatorText) + year) + "\r\n"));
                        }
                        // bestTimeIndex is reset for each date and then follows the slot being
                        // printed.
                        this.bestTimeIndex = 0;
                        this.SelectedDateIndex = dateRow;
                        // CallFillTime replaces timeTable and the timeBuffer flags that the slot
                        // loop reads, so it has to run before that loop. SetRecForMuArr is then
                        // called in mode 2 for the same date with a time index of 0.
                        this.timeTable = this.muhurtaProcess.CallFillTime(this.SelectedDateIndex, out this.timeBuffer, out this.timeIndexes);
                        this.recordResult = this.muhurtaProcess.SetRecForMuArr(2, this.SelectedDateIndex, 0);
                        // slotCount counts only the slots printed for the current date.
                        slotCount = 0;
                        for (int slot = 0; (slot < this.timeTable.Rows.Count); slot = ((slot + 1)))
                        {
                            // A slot whose timeBuffer flag equals 1 is skipped. A date whose slots
                            // are all flagged prints no row, though its month heading may already
                            // have been written.
                            if ((this.timeBuffer[slot] != 1))
                            {
                                this.bestTimeIndex = slot;
                                // ShowTimesKundli sets CurrentIndex, which selects the Alf entry
                                // read for this row. Alf[CurrentIndex - 1] is also read below, so
                                // CurrentIndex has to be at least 1. SetRecForMuArr then runs in
                                // mode 7 for this date and slot.
                                this.muhurtaProcess.ShowTimesKundli(this.SelectedDateIndex, this.bestTimeIndex, out this.kundliBuffer, out this.CurrentIndex);
                                this.recordResult = this.muhurtaProcess.SetRecForMuArr(7, this.SelectedDateIndex, this.bestTimeIndex);
                                text = this.timeTable.Rows[slot][0].ToString();
                                slotCount = ((slotCount + 1));
                                // Only the first printed slot of a date carries the date and day
                                // name; later slots start with four tabs in their place. Column 1
                                // of the date row, converted to int, indexes DayNames.
                                if ((slotCount == 1))
                                {
                                    b.Append((this.dateTable.Rows[dateRow][0].ToString().Replace("/", this.DateSeparator) + "\t"));
                                    b.Append((this.DayNames[System.Convert.ToInt32(this.dateTable.Rows[dateRow][1])] + "\t\t"));
                                }
                                else
                                {
                                    b.Append("\t\t\t\t");
                                }
                                // The slot's start is the ToTime of the previous Alf entry and its
                                // end is the ToTime of the entry at CurrentIndex. Each is
                                // formatted by TmType, with colons replaced by Colon.
                                time.NumToTmType(this.muhurtaProcess.Alf[(this.CurrentIndex - 1)].ToTime);
                                text = time.TimeToStr();
                                text = text.Replace(":", this.Colon);
                                b.Append((text + "\t"));
                                time.NumToTmType(this.muhurtaProcess.Alf[this.CurrentIndex].ToTime);
                                text = time.TimeToStr();
                                text = text.Replace(":", this.Colon);
                                b.Append((text + "\t"));
                                // Column 2 of the time table is printed with a trailing percent
                                // sign.
                                text = (this.timeTable.Rows[slot][2].ToString() + "%");
                                b.Append((text + "\t"));
                                text = "";
                                // number is the Tithi passed through
                                // CalculationHelpers.FloorRemainderFloat with divisor 15 and cast
                                // to byte. It is printed only in the two paksha branches.
                                number = ((byte)(CalculationHelpers.FloorRemainderFloat(this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Tithi, 15f)));
                                // A Tithi of exactly 30 prints tithiNames[15] and exactly 15
                                // prints tithiNames[14]. Other values above 15 print
                                // pakshaNames[1] and values below 15 print pakshaNames[0], each
                                // followed by a space and number.
                                if ((this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Tithi > 15))
                                {
                                    if ((this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Tithi == 30))
                                    {
                                        text = tithiNames[15];
                                    }
                                    else
                                    {
                                        text = pakshaNames[1];
                                        text = (text + (" " + number.ToString()));
                                    }
                                }
                                else if ((this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Tithi == 15))
                                {
                                    text = tithiNames[14];
                                }
                                else
                                {
                                    text = pakshaNames[0];
                                    text = (text + (" " + number.ToString()));
                                }
                                b.Append((text + "\t"));
                                // Rasi[2], Nakshatra[2], Yoga and Karan index their name arrays
                                // directly, so each value must lie within its array. Rasi[1] fills
                                // the last name cell before the house number.
                                b.Append((this.RasiNames[this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Rasi[2]] + "\t\t"));
                                b.Append((this.NakshatraNames3[this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Nakshatra[2]] + "\t\t"));
                                b.Append((this.YogaNames[this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Yoga] + "\t\t"));
                                b.Append((this.KaranNames[this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Karan] + "\t\t"));
                                b.Append((this.RasiNames[this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Rasi[1]] + "\t\t"));
                                // Counts houses from Lagna to Rasi[2]. For example, with Rasi[2]
                                // at 2 and Lagna at 10, (2 - 10 + 12) % 12 is 4 and 5 is printed.
                                // Adding 12 keeps the dividend non-negative when both values lie
                                // in 0 to 11, giving a printed range of 1 to 12.
                                number = ((((this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Rasi[2] - this.muhurtaProcess.Alf[this.CurrentIndex].Lagna) + 12) % 12));
                                b.Append((((number + 1).ToString() + "\r\n")));
                            }
                        }
                    }
                    // Returning here stops the wider layout below from also running for the
                    // standard pairs.
                    return;
                }
            }
            // Fifteen labels: the MuOptionStr1 entry at index 10 is inserted, moving the last four
            // labels to indices 11 to 14.
            this.Latitudes = new string[] {
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("Date"), ref this.LanguageResources)[0],
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("Day1"), ref this.LanguageResources)[0],
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnMuTimesTopHead"), ref this.LanguageResources)[8],
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("Tithi"), ref this.LanguageResources)[0],
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("TevaCommonStr"), ref this.LanguageResources)[7],
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("tPlanetDegree"), ref this.LanguageResources)[5],
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("TevaCommonStr"), ref this.LanguageResources)[0],
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("TevaCommonStr"), ref this.LanguageResources)[10],
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroPlanetNm3"), ref this.LanguageResources)[1],
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroPlanetNm3"), ref this.LanguageResources)[2],
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("MuOptionStr1"), ref this.LanguageResources)[30],
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnMuTimesTopHead"), ref this.LanguageResources)[9],
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnMuTimesTopHead"), ref this.LanguageResources)[10],
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("tPlanetDegree"), ref this.LanguageResources)[3],
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("tHouseSignificators"), ref this.LanguageResources)[0]};
            int rowIndex = 0;
            // Length - 4 is 11 here, so label 10 joins the first header line. It gets no extra
            // leading tab because the tab rule stops below 10.
            for (byte headerIndex = 0; (headerIndex < (this.Latitudes.Length - 4)); headerIndex = ((byte)(headerIndex + 1)))
            {
                if (((((headerIndex == 1) || (headerIndex == 2)) 
                            || (headerIndex == 3)) 
                            || ((headerIndex > 4) && (headerIndex < 10))))
                {
                    b.Append('\t');
                }
                if ((headerIndex == 3))
                {
                    b.Append("%\t");
                }
                b.Append((this.Latitudes[headerIndex] + "\t"));
            }
            b.Append("\r\n");
            // The second header line uses labels 11 to 14 in the same positions as labels 10 to 13
            // in the standard layout.
            b.Append((("\t\t\t\t" + this.Latitudes[11]) + "\t" + this.Latitudes[12]) + "\t");
            b.Append("\t\t\t\t\t\t\t\t\t\t" + this.Latitudes[13] + "\t\t" + this.Latitudes[14]);
            b.Append("\r\n");
            string cellText = "";
            DallaRa.DtType rowDate = default(DallaRa.DtType);
            DallaRa.TmType rowTime = default(DallaRa.TmType);
            int currentMonth = 0;
            int currentYear = 0;
            int slotNumber = 0;
            int tithiNumber = 0;
            DallaRa._VivahArray vivahEntry = new DallaRa._VivahArray();
            // Month headings, slot filtering, the call order and the cell formatting below follow
            // the standard layout step for step. The only difference is the closing RekhaTotal
            // cell.
            for (rowIndex = 0; (rowIndex < this.dateTable.Rows.Count); rowIndex = ((rowIndex + 1)))
            {
                cellText = this.dateTable.Rows[rowIndex][0].ToString();
                rowDate.StrToDtType(cellText);
                if (((rowDate.Month != currentMonth) 
                            || (rowDate.Year != currentYear)))
                {
                    currentMonth = rowDate.Month;
                    currentYear = rowDate.Year;
                    b.Append((((this.MonthNames[(currentMonth - 1)] + this.separatorText) + currentYear) + "\r\n"));
                }
                this.bestTimeIndex = 0;
                this.SelectedDateIndex = rowIndex;
                // As above, CallFillTime has to refresh timeTable and timeBuffer before the slot
                // loop reads them.
                this.timeTable = this.muhurtaProcess.CallFillTime(this.SelectedDateIndex, out this.timeBuffer, out this.timeIndexes);
                this.recordResult = this.muhurtaProcess.SetRecForMuArr(2, this.SelectedDateIndex, 0);
                slotNumber = 0;
                for (int timeRow = 0; (timeRow < this.timeTable.Rows.Count); timeRow = ((timeRow + 1)))
                {
                    if ((this.timeBuffer[timeRow] != 1))
                    {
                        this.bestTimeIndex = timeRow;
                        // CurrentIndex from this call selects both the Alf entry and the
                        // VivahArray entry for the row, and it must be at least 1 because the
                        // previous Alf entry supplies the start time.
                        this.muhurtaProcess.ShowTimesKundli(this.SelectedDateIndex, this.bestTimeIndex, out this.kundliBuffer, out this.CurrentIndex);
                        this.recordResult = this.muhurtaProcess.SetRecForMuArr(7, this.SelectedDateIndex, this.bestTimeIndex);
                        cellText = this.timeTable.Rows[timeRow][0].ToString();
                        slotNumber = ((slotNumber + 1));
                        if ((slotNumber == 1))
                        {
                            b.Append((this.dateTable.Rows[rowIndex][0].ToString().Replace("/", this.DateSeparator) + "\t"));
                            b.Append((this.DayNames[System.Convert.ToInt32(this.dateTable.Rows[rowIndex][1])] + "\t\t"));
                        }
                        else
                        {
                            b.Append("\t\t\t\t");
                        }
                        rowTime.NumToTmType(this.muhurtaProcess.Alf[(this.CurrentIndex - 1)].ToTime);
                        cellText = rowTime.TimeToStr();
                        cellText = cellText.Replace(":", this.Colon);
                        b.Append((cellText + "\t"));
                        rowTime.NumToTmType(this.muhurtaProcess.Alf[this.CurrentIndex].ToTime);
                        cellText = rowTime.TimeToStr();
                        cellText = cellText.Replace(":", this.Colon);
                        b.Append((cellText + "\t"));
                        cellText = (this.timeTable.Rows[timeRow][2].ToString() + "%");
                        b.Append((cellText + "\t"));
                        cellText = "";
                        // The tithi cell uses the same rules as the standard layout: exactly 30
                        // and exactly 15 print tithiNames entries, and other values print a paksha
                        // name followed by tithiNumber.
                        tithiNumber = ((byte)(CalculationHelpers.FloorRemainderFloat(this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Tithi, 15f)));
                        if ((this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Tithi > 15))
                        {
                            if ((this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Tithi == 30))
                            {
                                cellText = tithiNames[15];
                            }
                            else
                            {
                                cellText = pakshaNames[1];
                                cellText = (cellText + (" " + tithiNumber.ToString()));
                            }
                        }
                        else if ((this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Tithi == 15))
                        {
                            cellText = tithiNames[14];
                        }
                        else
                        {
                            cellText = pakshaNames[0];
                            cellText = (cellText + (" " + tithiNumber.ToString()));
                        }
                        b.Append((cellText + "\t"));
                        b.Append((this.RasiNames[this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Rasi[2]] + "\t\t"));
                        b.Append((this.NakshatraNames3[this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Nakshatra[2]] + "\t\t"));
                        b.Append((this.YogaNames[this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Yoga] + "\t\t"));
                        b.Append((this.KaranNames[this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Karan] + "\t\t"));
                        b.Append((this.RasiNames[this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Rasi[1]] + "\t\t"));
                        // tithiNumber is reused here for the house number, computed from Rasi[2]
                        // and Lagna exactly as in the standard layout.
                        tithiNumber = ((((this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Rasi[2] - this.muhurtaProcess.Alf[this.CurrentIndex].Lagna) + 12) % 12));
                        // Unlike the standard layout, the house number ends with a tab. The row
                        // then closes with the RekhaTotal of the VivahArray entry at the same
                        // CurrentIndex.
                        b.Append(((tithiNumber + 1).ToString() + "\t"));
                        vivahEntry = this.muhurtaProcess.VivahArray[this.CurrentIndex];
                        b.Append((vivahEntry.RekhaTotal.ToString() + "\r\n"));
                    }
                }
            }
        }

    }
}
