/*
 * Works out a time-correction value and a time-zone string for a birth date given as "dd/MM/yyyy".
 * The rules for a code are loaded from the TimeCorrection table into three parallel arrays sorted
 * by start date. GetTimeCorrectionCode picks the rule in force on the date; when the picked value
 * is itself a code, it loads that code's rules and repeats. A value of seven or more characters is
 * read as a yearly start/end pattern, with its boundary dates worked out for the birth year by
 * GetExactDateForATC (nth or last weekday of a month) or GetExactDateForBTC (fixed day and month).
 * Dates before the first rule give "L", an empty result gives "S", and both take a zone from the
 * longitude.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DallaRa;
namespace CityDB
{
    public partial class TimeCorrection
    {
        /// <summary>
        /// Parallel arrays filled by InitializeTableArray: index i of FromDates, TCorS and
        /// TCorZones comes from one table row, in ascending FromDate order. Each load replaces all
        /// three, so they describe only the code loaded last.
        /// </summary>
        private string[] FromDates;
        private string[] TCorS;
        private string[] TCorZones;

        /// <summary>
        /// Reads the rules of one code from the time-correction table in the database at
        /// DBPathForTCorTable, in place of the program's own LeoMaster.
        /// </summary>
        private void InitializeTable(string TimeCorrectionCode)
        {
            InitializeTableArray(TimeCorrectionCode, DBPathForTCorTable);
        }

        /// <summary>
        /// Loads the rules whose Code matches TimeCorrectionCode from database DBName and leaves
        /// them in the three arrays, sorted by FromDate. A null code is treated as empty, and with
        /// no matching rows the arrays are empty, which GetTimeCorrectionCode treats as having no
        /// rules.
        /// </summary>
        private void InitializeTableArray(string TimeCorrectionCode, string DBName = "LeoMaster")
        {
            DataColumn[] TCorCols;
            // Single quotes in the code are doubled so the value stays inside the SQL string
            // literal.
            string Sqry = "Select * from [TimeCorrection] where [Code] like '" + (TimeCorrectionCode ?? "").Replace("'", "''") + "'";
            DataTable dtbl = new DataTable();
            DataTable mydatatable = new DataTable();
            dtbl = DBModule.GetDataTable(Sqry, DBName, true);
            DataView dv = new DataView();
            TCorCols = new DataColumn[3];

            DataTable dataTable = new DataTable("TCor");

            DataColumnCollection Masterclmns = dataTable.Columns;

            TCorCols[0] = new DataColumn("FromDate", typeof(string));
            TCorCols[1] = new DataColumn("TCor", typeof(string));
            TCorCols[2] = new DataColumn("Zone", typeof(string));


            Masterclmns.AddRange(TCorCols);
            dataTable.Clear();
            // Copies each fetched row into the string-typed TCor table; the source column TCorZone
            // becomes Zone.
            for (int i = 0; i < dtbl.Rows.Count; i++)
            {
                // Create new DataRow objects and add to the DataTable.
                DataRow UserRow;
                UserRow = dataTable.NewRow();
                UserRow["FromDate"] = dtbl.Rows[i]["FromDate"].ToString();
                UserRow["TCor"] = dtbl.Rows[i]["TCor"].ToString();
                UserRow["Zone"] = dtbl.Rows[i]["TCorZone"];

                dataTable.Rows.Add(UserRow);
            }
            string strFromDate = "";
            string strTCor = "";
            string strZone = "";

            DateTime dtCheck, dtPrev;
            string[] strDateArr;
            FromDates = new string[dataTable.Rows.Count];
            TCorS = new string[dataTable.Rows.Count];
            TCorZones = new string[dataTable.Rows.Count];

            // Selection-style sort: every later row j with an earlier date is swapped into place
            // i, so after the inner loop row i holds the earliest remaining date and can be copied
            // to the arrays. Example: 01/04/1990, 01/01/1980, 01/07/1985 end up ordered 1980,
            // 1985, 1990.
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                for (int j = i; j < dataTable.Rows.Count; j++)
                {
                    string strCheckDT = dataTable.Rows[i]["FromDate"].ToString();
                    strDateArr = strCheckDT.Split('/');
                    // FromDate is split on '/' as day/month/year, so "15/08/1947" becomes new
                    // DateTime(1947, 8, 15); every stored FromDate must be in this form.
                    dtCheck = new DateTime(Convert.ToInt32(strDateArr[2]), Convert.ToInt32(strDateArr[1]), Convert.ToInt32(strDateArr[0]));
                    string strDT = dataTable.Rows[j]["FromDate"].ToString();
                    strDateArr = strDT.Split('/');
                    dtPrev = new DateTime(Convert.ToInt32(strDateArr[2]), Convert.ToInt32(strDateArr[1]), Convert.ToInt32(strDateArr[0]));
                    if (dtPrev.CompareTo(dtCheck) < 0)
                    {
                        strFromDate = dataTable.Rows[i]["FromDate"].ToString();
                        strTCor = dataTable.Rows[i]["TCor"].ToString();
                        strZone = dataTable.Rows[i]["Zone"].ToString();

                        dataTable.Rows[i]["FromDate"] = dataTable.Rows[j]["FromDate"].ToString();
                        dataTable.Rows[i]["TCor"] = dataTable.Rows[j]["TCor"].ToString();
                        dataTable.Rows[i]["Zone"] = dataTable.Rows[j]["Zone"].ToString();

                        dataTable.Rows[j]["FromDate"] = strFromDate;
                        dataTable.Rows[j]["TCor"] = strTCor;
                        dataTable.Rows[j]["Zone"] = strZone;
                    }
                }
                FromDates[i] = dataTable.Rows[i]["FromDate"].ToString();
                TCorS[i] = dataTable.Rows[i]["TCor"].ToString();
                TCorZones[i] = dataTable.Rows[i]["Zone"].ToString();

            }
        }
        /// <summary>
        /// Returns the value in force on MyDOB for code MyTCor and sets RetZone. GoogleSearchOn
        /// true loads rules through InitializeTable (DBPathForTCorTable); false loads them from the
        /// default database of InitializeTableArray.
        /// </summary>
        public string GetTimeCorrectionCode(string MyTCor, string MyDOB, double dLong, ref string RetZone, bool GoogleSearchOn)
        {
            string strReturn = "";
            string[] strDateArr;
            bool FirstDateSearch = false;

            // Each pass loads the rules of MyTCor and picks one value. An empty or one-character
            // value ends the loop, a longer one becomes the next code to look up, and one of seven
            // or more characters is resolved as a yearly pattern instead.
            while (true)
            {
                if (GoogleSearchOn == true)
                    InitializeTable(MyTCor);
                else
                    InitializeTableArray(MyTCor);
                // MyDOB is "dd/MM/yyyy". A value with no '/', or a code with no rules, skips the
                // lookup and falls through to the standard-time default below.
                strDateArr = MyDOB.Split('/');
                if ((strDateArr.Length > 1) && (FromDates != null) && (FromDates.Length > 0))
                {
                    DateTime dtMyDOB = new DateTime(Convert.ToInt32(strDateArr[2]), Convert.ToInt32(strDateArr[1]), Convert.ToInt32(strDateArr[0]));
                    // A DOB on or after the latest start date takes the last rule directly,
                    // without scanning.
                    strDateArr = FromDates[FromDates.Length - 1].Split('/');
                    DateTime dt = new DateTime(Convert.ToInt32(strDateArr[2]), Convert.ToInt32(strDateArr[1]), Convert.ToInt32(strDateArr[0]));
                    if (dtMyDOB.CompareTo(dt) >= 0)
                    {
                        strReturn = TCorS[FromDates.Length - 1];
                        if (FirstDateSearch == false) //If Time Correction Changed that second search dont allow zone change
                            RetZone = TCorZones[FromDates.Length - 1];
                    }
                    else
                    {
                        strDateArr = FromDates[0].Split('/');
                        dt = new DateTime(Convert.ToInt32(strDateArr[2]), Convert.ToInt32(strDateArr[1]), Convert.ToInt32(strDateArr[0]));
                        // A DOB before the earliest start date has no rule: the result is "L" and
                        // the zone comes from the longitude, even on a chained pass.
                        if (dtMyDOB.CompareTo(dt) < 0)
                        {
                            strReturn = "L";
                            int vv;
                            // The zone is the nearest 15-degree meridian (Math.Round uses banker's
                            // rounding). Example: dLong 77.2 gives 5.147, which rounds to 5, so
                            // vv = 75 and the zone is "075:00E". Example: dLong -74 gives -4.933,
                            // which rounds to -5, so vv = -75 and the zone is "075:00W".
                            vv = Convert.ToInt32((Math.Round((dLong / 15))) * 15);
                            string lng;
                            lng = "E";
                            if (vv < 0)
                                lng = "W";
                            RetZone = System.String.Format("{0:D3}:{1:D2}{2}", Math.Abs(vv), 0, lng);
                        }
                        else
                        {
                            // Here FromDates[0] <= DOB < latest date, so scanning down from the
                            // newest rule always stops at the latest rule starting on or before
                            // DOB. Example: starts 01/01/1940 and 01/01/1960 with DOB 05/05/1950
                            // pick index 0.
                            for (int i = FromDates.Length - 1; i >= 0; i--)
                            {
                                strDateArr = FromDates[i].Split('/');
                                dt = new DateTime(Convert.ToInt32(strDateArr[2]), Convert.ToInt32(strDateArr[1]), Convert.ToInt32(strDateArr[0]));
                                if (dt.CompareTo(dtMyDOB) <= 0)
                                {
                                    strReturn = TCorS[i];
                                    if (FirstDateSearch == false) //If Time Correction Changed that second search dont allow zone change
                                        RetZone = TCorZones[i];
                                    break;
                                }
                            }
                        }
                    }

                }
                else
                    break;
                // A value longer than one character is a further code; setting FirstDateSearch
                // makes the next pass keep the zone chosen by this one.
                if (strReturn.Length > 1)
                {
                    MyTCor = strReturn;
                    // Seven or more characters is a start/end pattern, so the pattern, not another
                    // table lookup, decides the value for this DOB.
                    if (strReturn.Length >= 7)
                    {
                        strReturn = ConvertToZalbetecYearTC(MyTCor, MyDOB);
                        break;
                    }
                    else
                        FirstDateSearch = true;
                }
                else
                    break;
            }
            // Empty means no rules were found, DOB had no '/', or the pattern resolver returned
            // nothing; the result defaults to "S" with the same meridian-based zone as the "L"
            // case.
            if (strReturn == "")
            {
                strReturn = "S";
                int vv;
                vv = Convert.ToInt32((Math.Round((dLong / 15))) * 15);
                string lng;
                lng = "E";
                if (vv < 0)
                    lng = "W";
                RetZone = System.String.Format("{0:D3}:{1:D2}{2}", Math.Abs(vv), 0, lng);
            }
            return strReturn;
        }
        /// <summary>
        /// Reads a pattern shaped as one leading character, then start/end/value: the leading
        /// character is dropped, and start and end are rules prefixed "A" (weekday rule) or "B"
        /// (fixed day). Value is returned when DOB falls in the period, otherwise "S"; a start rule
        /// with neither prefix yields an empty string.
        /// </summary>
        private string ConvertToZalbetecYearTC(string myTimeCorrection, string MyDOB)
        {
            string strTCor = "";
            string[] strDateArr;

            string[] strTC;
            strDateArr = MyDOB.Split('/');
            DateTime dtMyDOB = new DateTime(Convert.ToInt32(strDateArr[2]), Convert.ToInt32(strDateArr[1]), Convert.ToInt32(strDateArr[0]));
            strTC = myTimeCorrection.Substring(1).Split('/');
            if (strTC[0].StartsWith("A"))
            {
                // The start date is always computed in the DOB's year.
                strDateArr = GetExactDateForATC(strTC[0].Substring(1), dtMyDOB.Year).Split('/');
                DateTime dtTC = new DateTime(Convert.ToInt32(strDateArr[2]), Convert.ToInt32(strDateArr[1]), Convert.ToInt32(strDateArr[0]));
                if (strTC[1].StartsWith("A"))
                {
                    // Substring(3) skips the prefix and two more characters, leaving the end
                    // rule's month for both forms. If the start month is later, the period runs
                    // over New Year and the end date is taken in the next year. Example: start
                    // 01/10 and end rule B3103 give an end of 31/03 of year+1.
                    if (dtTC.Month > Convert.ToInt32(strTC[1].Substring(3)))
                        strDateArr = GetExactDateForATC(strTC[1].Substring(1), dtMyDOB.Year + 1).Split('/');
                    else
                        strDateArr = GetExactDateForATC(strTC[1].Substring(1), dtMyDOB.Year).Split('/');
                }
                else if (strTC[1].StartsWith("B"))
                {
                    if (dtTC.Month > Convert.ToInt32(strTC[1].Substring(3)))
                        strDateArr = GetExactDateForBTC(strTC[1].Substring(1), dtMyDOB.Year + 1).Split('/');
                    else
                        strDateArr = GetExactDateForBTC(strTC[1].Substring(1), dtMyDOB.Year).Split('/');
                }

                DateTime dtTC2 = new DateTime(Convert.ToInt32(strDateArr[2]), Convert.ToInt32(strDateArr[1]), Convert.ToInt32(strDateArr[0]));
                // A DOB within start..end inclusive gets the value. Example: start B0110, end
                // B3103 and DOB 15/11/2020 give start 01/10/2020 and end 31/03/2021, so the value
                // applies.
                if ((dtTC.CompareTo(dtMyDOB) <= 0) && (dtTC2.CompareTo(dtMyDOB) >= 0))
                    strTCor = strTC[2];
                else if ((dtMyDOB.Month <= dtTC2.Month) && (dtTC.Month > dtTC2.Month))
                {

                    // Reached when the period runs over New Year and DOB falls in the early
                    // months, the tail of a period that began the previous year. The end date is
                    // rebuilt the same way, then compared by month and day only, ignoring its
                    // year. Example: with B0110 and B3103, DOB 15/01/2020 gets the value while
                    // 15/06/2020 gets "S".
                    if (strTC[1].StartsWith("A"))
                    {
                        if (dtTC.Month > Convert.ToInt32(strTC[1].Substring(3)))
                            strDateArr = GetExactDateForATC(strTC[1].Substring(1), dtMyDOB.Year + 1).Split('/');
                        else
                            strDateArr = GetExactDateForATC(strTC[1].Substring(1), dtMyDOB.Year).Split('/');
                    }
                    else if (strTC[1].StartsWith("B"))
                    {
                        if (dtTC.Month > Convert.ToInt32(strTC[1].Substring(3)))
                            strDateArr = GetExactDateForBTC(strTC[1].Substring(1), dtMyDOB.Year + 1).Split('/');
                        else
                            strDateArr = GetExactDateForBTC(strTC[1].Substring(1), dtMyDOB.Year).Split('/');
                    }

                    dtTC2 = new DateTime(Convert.ToInt32(strDateArr[2]), Convert.ToInt32(strDateArr[1]), Convert.ToInt32(strDateArr[0]));
                    if (dtMyDOB.Month < dtTC2.Month)
                        strTCor = strTC[2];
                    else if ((dtMyDOB.Month == dtTC2.Month) && (dtMyDOB.Day <= dtTC2.Day))
                        strTCor = strTC[2];
                    else
                        strTCor = "S";
                }
                else
                    strTCor = "S";

            }
            else if (strTC[0].StartsWith("B"))
            {
                // Same steps as the "A" branch, with the start date taken from a fixed day and
                // month.
                strDateArr = GetExactDateForBTC(strTC[0].Substring(1), dtMyDOB.Year).Split('/');
                DateTime dtTC = new DateTime(Convert.ToInt32(strDateArr[2]), Convert.ToInt32(strDateArr[1]), Convert.ToInt32(strDateArr[0]));
                if (strTC[1].StartsWith("A"))
                {
                    if (dtTC.Month > Convert.ToInt32(strTC[1].Substring(3)))
                        strDateArr = GetExactDateForATC(strTC[1].Substring(1), dtMyDOB.Year + 1).Split('/');
                    else
                        strDateArr = GetExactDateForATC(strTC[1].Substring(1), dtMyDOB.Year).Split('/');
                }
                else if (strTC[1].StartsWith("B"))
                {
                    if (dtTC.Month > Convert.ToInt32(strTC[1].Substring(3)))
                        strDateArr = GetExactDateForBTC(strTC[1].Substring(1), dtMyDOB.Year + 1).Split('/');
                    else
                        strDateArr = GetExactDateForBTC(strTC[1].Substring(1), dtMyDOB.Year).Split('/');
                }

                DateTime dtTC2 = new DateTime(Convert.ToInt32(strDateArr[2]), Convert.ToInt32(strDateArr[1]), Convert.ToInt32(strDateArr[0]));
                if ((dtTC.CompareTo(dtMyDOB) <= 0) && (dtTC2.CompareTo(dtMyDOB) >= 0))
                    strTCor = strTC[2];
                else if ((dtMyDOB.Month <= dtTC2.Month) && (dtTC.Month > dtTC2.Month))
                {

                    if (strTC[1].StartsWith("A"))
                    {
                        if (dtTC.Month > Convert.ToInt32(strTC[1].Substring(3)))
                            strDateArr = GetExactDateForATC(strTC[1].Substring(1), dtMyDOB.Year + 1).Split('/');
                        else
                            strDateArr = GetExactDateForATC(strTC[1].Substring(1), dtMyDOB.Year).Split('/');
                    }
                    else if (strTC[1].StartsWith("B"))
                    {
                        if (dtTC.Month > Convert.ToInt32(strTC[1].Substring(3)))
                            strDateArr = GetExactDateForBTC(strTC[1].Substring(1), dtMyDOB.Year + 1).Split('/');
                        else
                            strDateArr = GetExactDateForBTC(strTC[1].Substring(1), dtMyDOB.Year).Split('/');
                    }

                    dtTC2 = new DateTime(Convert.ToInt32(strDateArr[2]), Convert.ToInt32(strDateArr[1]), Convert.ToInt32(strDateArr[0]));
                    if (dtMyDOB.Month < dtTC2.Month)
                        strTCor = strTC[2];
                    else if ((dtMyDOB.Month == dtTC2.Month) && (dtMyDOB.Day <= dtTC2.Day))
                        strTCor = strTC[2];
                    else
                        strTCor = "S";
                }
                else
                    strTCor = "S";

            }
            return strTCor;
        }
        /// <summary>
        /// Turns a weekday rule into a date in iYear. The first digit is the occurrence (1–5 for
        /// the nth, 6 or more for the last), the second is the weekday 0–6 from Sunday, and the
        /// rest is the month. Example: "203" in 2021 is the second Sunday of March, 14/03/2021;
        /// "6010" in 2021 is the last Sunday of October, 31/10/2021.
        /// </summary>
        private string GetExactDateForATC(string AstTimeCorrection, int iYear)
        {
            string strReturn = "";
            int Occurence = 0;
            int[] DayOfWeek = { 0, 0, 0, 0, 0, 0, 0 };
            int DOW = 0;
            int MonthNum = 0;

            Occurence = Convert.ToInt32(AstTimeCorrection.Substring(0, 1));
            MonthNum = Convert.ToInt32(AstTimeCorrection.Substring(1, 1));
            DOW = Convert.ToInt32(AstTimeCorrection.Substring(2));
            System.DayOfWeek theDay = GetDayOfWeek(MonthNum);

            if (Occurence < 6)
            {
                // Starts on the day before the 1st and walks forward, counting each day with the
                // wanted weekday, until the count equals Occurence. With Occurence 0 the loop
                // never runs and the result is the last day of the previous month.
                DateTime temp = new DateTime(iYear, DOW, 1).AddDays(-1.0);
                while (Occurence != DayOfWeek[(int)theDay])
                {
                    temp = temp.AddDays(1.0);
                    if (temp.DayOfWeek == theDay)
                    {
                        DayOfWeek[(int)temp.DayOfWeek]++;
                    }
                }
                strReturn = temp.ToString("dd/MM/yyyy");
            }
            else
            {
                // Starts on the month's last day and steps back until the weekday matches, giving
                // the last such weekday in the month.
                DateTime temp = new DateTime(iYear, DOW, System.DateTime.DaysInMonth(iYear, DOW));

                while (temp.DayOfWeek != theDay)
                {
                    temp = temp.AddDays(-1.0);
                    DayOfWeek[(int)temp.DayOfWeek]++;
                }

                strReturn = temp.ToString("dd/MM/yyyy");
            }
            return strReturn;

        }
        /// <summary>
        /// Maps 0–6 to Sunday through Saturday, the same numbering as System.DayOfWeek; any other
        /// value gives Sunday.
        /// </summary>
        private System.DayOfWeek GetDayOfWeek(int DOW)
        {
            System.DayOfWeek theDay = DayOfWeek.Sunday;

            switch (DOW)
            {
                case 0:
                    theDay = DayOfWeek.Sunday;
                    break;
                case 1:
                    theDay = DayOfWeek.Monday;
                    break;
                case 2:
                    theDay = DayOfWeek.Tuesday;
                    break;
                case 3:
                    theDay = DayOfWeek.Wednesday;
                    break;
                case 4:
                    theDay = DayOfWeek.Thursday;
                    break;
                case 5:
                    theDay = DayOfWeek.Friday;
                    break;
                case 6:
                    theDay = DayOfWeek.Saturday;
                    break;
                default:
                    break;
            }

            return theDay;
        }
        /// <summary>
        /// Turns a fixed rule into a date in iYear: the first two digits are the day and the rest
        /// the month, so "2503" gives 25/03/iYear. A day that does not exist in that month and year
        /// makes the DateTime constructor throw.
        /// </summary>
        private string GetExactDateForBTC(string GregTimeCorrection, int iYear)
        {
            string strReturn = "";
            int MonthNum = 0;
            int DateNum = 0;


            DateNum = Convert.ToInt32(GregTimeCorrection.Substring(0, 2));
            MonthNum = Convert.ToInt32(GregTimeCorrection.Substring(2));
            DateTime Temp = new DateTime(Convert.ToInt32(iYear), Convert.ToInt32(MonthNum), Convert.ToInt32(DateNum));
            strReturn = Temp.ToString("dd/MM/yyyy");
            return strReturn;


        }


        /// <summary>
        /// Finds the starting code from the country and, when given, the state, then resolves it
        /// for MyDOB.
        /// </summary>
        public void GetTimeCorrectionCode(string MyDOB, string CountryCode, string StateCd, double dLong, double dLat, out string RetTimeCor, out string RetZone)
        {
            RetZone = "";
            RetTimeCor = "";
            Country objCountry = new Country(15026574);
            StateCode objStateCode = new StateCode();
            string strCC4 = objCountry.GetCountryCode4OnCountryCode2(CountryCode);
            objStateCode.InitializeStateArray(strCC4, 15026574);

            string MyTCor = "";
            // Each lookup result must contain a '#'; the segment after the first '#' is the code.
            // A non-empty StateCd replaces the country's code.
            if (CountryCode.Length > 0)
                MyTCor = objCountry.GetTCorCodeOnCountryCode(CountryCode).Split('#')[1];
            if (StateCd.Length > 0)
                MyTCor = objStateCode.GetTCorCodeOnStateCode(StateCd).Split('#')[1];
            // Passing true routes every rule load through InitializeTable, so the rules come from
            // DBPathForTCorTable.
            RetTimeCor = GetTimeCorrectionCode(MyTCor, MyDOB, dLong, ref RetZone, true);
        }




    }
}
