/*
 * Builds one printable page listing the dates of eleven monthly fasts between StartDate and
 * EndDate. BuildFestivalCalendar asks the Panchang engine for each fast in turn, copies every hit
 * into one DataTable tagged with a FestivalType from 1 to 11, and counts the grid rows each of
 * four output columns will need. It then picks font sizes from ScaleX, ScaleY and ChartType and
 * builds a main grid: a two-row title above one row of four inner grids, each filled from the
 * table. Rules are drawn over the main grid, which is wrapped in a Border and a Viewbox and added
 * to Page.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl, IComponentConnector
    {

        /// <summary>
        /// Builds the whole Masik Vrat page: it queries eleven monthly fasts for
        /// StartDate..EndDate, flattens them into one DataTable, then lays them out as four
        /// side-by-side column grids (types 1-3, 4-6, 7-9 and 10-11) inside a scaled Viewbox added
        /// to Page.
        /// </summary>
        private void BuildFestivalCalendar(double marginLeft, double marginRight, double marginTop, double marginBottom, double PageWidth, double PageHeight)
        {
            // One table holds every fast. Rows are told apart by FestivalType (1..11), and a row
            // with MonthNo 0 is a year heading rather than a date.
            DataTable dataTable = new DataTable();

            // These start as null only so the variables are definitely assigned. Each
            // PanchangYearlyFestivalReport_FP call assigns all five through its out parameters and
            // so replaces the previous fast's tables. As a result, each loop reads only the hits
            // of the fast just queried.
            Hashtable _MonthFestival = null;
            Hashtable _FestivalEng = null;
            Hashtable _index = null;
            Hashtable _FestivalDBValue = null;
            Hashtable _vardaySt = null;
            // lngValue, i and yr are shared by all eleven query blocks. lngValue is overwritten by
            // every call, i restarts in every for loop, and yr is reset to 0 before each new fast.
            int lngValue = 0;
            int i = 0;
            int yr = 0;
            // LoadDtTypes runs before the DtType values are filled from StartDate and EndDate.
            LoadDtTypes();
            // Only the Day, Month and Year parts of StartDate and EndDate are copied into the two
            // DtType values. The same frmDt and tilldt pair is passed unchanged to all eleven
            // engine calls, so every fast is searched over the same range.
            DtType frmDt = new DtType();
            DtType tilldt = new DtType();
            frmDt.Day = StartDate.Day; frmDt.Month = StartDate.Month; frmDt.Year = StartDate.Year;
            tilldt.Day = EndDate.Day; tilldt.Month = EndDate.Month; tilldt.Year = EndDate.Year;
            // One Panchang instance serves all eleven queries. FillSubEventFlag is the only engine
            // setting this method changes between calls.
            Panchang objPanchang = new Panchang();


            // SNo gives one running order across all fasts, so sorting by SNo within a
            // FestivalType brings back insertion order: each year heading comes just before that
            // year's dates.
            dataTable.Columns.AddRange(new DataColumn[] {
                new DataColumn("SNo", typeof(int)),
                                new DataColumn("FestivalType", typeof(int)),
                                new DataColumn("Date", typeof(int)),
                                new DataColumn("MonthNo", typeof(int)),
                                new DataColumn("Year", typeof(int)),
                                new DataColumn("FestivalValue",typeof(string)),
                                new DataColumn("Vaar",typeof(string))});
            CalculationHelpers objmn = new CalculationHelpers();
            // festType first holds the query key for each engine call. It is reused at the end as
            // the page title string, so its last query value is overwritten before the title is
            // drawn.
            string festType = "";

            lngValue = 0;
            i = 0;
            yr = 0;
            // objdr is reused for every new row. Each assignment to it creates a fresh row with
            // NewRow, so no row object is added twice.
            DataRow objdr = null;
            // SNo is the running order across the whole table. SNo11, SNo5, SNo9 and SNo1 receive
            // the row counts of the first, second, third and fourth column grids once the fasts
            // that feed them have been read.
            int SNo = 0;
            int SNo1 = 0;
            int SNo11 = 0;
            // The title and the outer rules span all four columns of mainGridR, so this must match
            // the number of ColumnDefinitions added below.
            int colSpan = 4;

            // SNo5 and SNo9 are filled in only after types 6 and 9 have been added, because each
            // is derived from SNo at that point.
            int SNo5 = 0;
            int SNo9 = 0;
            // The flag is set to false before every engine call, so each fast is queried the same
            // way whatever the previous call left behind.
            objPanchang.FillSubEventFlag = false;
            // Type 1, the first fast in column one. The key string is passed to the engine as is,
            // and the position of this block decides which msname entry later titles it.
            festType = "Masik GaneshChaturthi (S)_FP";
            // Returns the number of hits. The five Hashtables are filled in parallel, keyed
            // 0..lngValue-1, so entry i of each describes the same day. _index[i] is a
            // "day/month/year" string.
            lngValue = objPanchang.PanchangYearlyFestivalReport_FP(frmDt, tilldt, festType, out _MonthFestival, out _index, out _FestivalDBValue, out _FestivalEng, out _vardaySt, ChartType);
            // vT is the FestivalType written into every row this loop adds, both headings and
            // dates. It must match the fast's position in msname, because titles are looked up as
            // msname[FestivalType - 1].
            int vT = 1;
            // If the engine returns 0, this fast adds no rows, no year heading and no title row,
            // and its column then shows nothing for it.
            for (i = 0; i < lngValue; i++)
            {
                // Split('/')[2] is the year part of "day/month/year". When the year changes, a
                // heading row (Date 0, MonthNo 0, empty value) is added first, so a range crossing
                // New Year shows a heading for each year.
                if (yr != Convert.ToInt32(_index[i].ToString().Split('/')[2]))
                {
                    // Each _index[i] must split into at least three '/'-separated numeric parts.
                    // With fewer parts, Split('/')[2] throws IndexOutOfRangeException, and a
                    // non-numeric part makes Convert.ToInt32 throw FormatException. Either
                    // exception stops the whole page build.
                    yr = Convert.ToInt32(_index[i].ToString().Split('/')[2]);
                    SNo += 1;
                    objdr = dataTable.NewRow();
                    objdr["SNo"] = SNo;
                    // The heading takes the same FestivalType as the dates below it. That way, the
                    // Select for this type returns the heading together with its dates and places
                    // it in the same column.
                    objdr["FestivalType"] = vT;
                    objdr["Date"] = 0;
                    objdr["MonthNo"] = 0;
                    objdr["Year"] = yr;
                    // Vaar is a string column, so this 0 is stored as "0". Heading rows take the
                    // MonthNo 0 branch during layout, so their Vaar and Date are not displayed.
                    objdr["Vaar"] = 0;
                    // The empty FestivalValue is not shown. The heading branch builds its text
                    // from the Year column and a language template instead.
                    objdr["FestivalValue"] = "";
                    dataTable.Rows.Add(objdr);
                }
                // SNo grows for heading rows and date rows alike. The row totals worked out below
                // count both kinds.
                SNo += 1;

                objdr = dataTable.NewRow();
                objdr["SNo"] = SNo;
                objdr["FestivalType"] = vT;
                // The day comes from part 0 and the month from part 1. For example, parts ["5",
                // "9", year] give Date 5 and MonthNo 9. During layout, MonthNo 9 reads
                // msStateForFast[8], and Date 5 prints as "05".
                objdr["Date"] = Convert.ToInt32(_index[i].ToString().Split('/')[0]);
                objdr["MonthNo"] = Convert.ToInt32(_index[i].ToString().Split('/')[1]);
                objdr["Year"] = Convert.ToInt32(_index[i].ToString().Split('/')[2]);
                // Vaar is used later as an index into WeekdayNames.
                objdr["Vaar"] = Convert.ToInt32(_vardaySt[i]);
                // When _FestivalEng is 3, the display name comes from the local FestivalNames
                // table by its database index. Otherwise the engine's own text is shown.
                if (Convert.ToInt32(_FestivalEng[i]) == 3)
                {
                    // _FestivalDBValue[i] must convert to an in-range FestivalNames index.
                    // Otherwise the array access throws and the page is not built.
                    objdr["FestivalValue"] = FestivalNames[Convert.ToInt32(_FestivalDBValue[i])];
                }
                else
                {
                    // If a key from 0 to lngValue-1 is missing in _MonthFestival, the Hashtable
                    // returns null and ToString throws NullReferenceException. This branch
                    // therefore relies on the engine filling that table for every hit.
                    objdr["FestivalValue"] = _MonthFestival[i].ToString();
                }
                // Rows are appended in query order. Together with the rising SNo, this is the
                // order in which the layout loops later read them back.
                dataTable.Rows.Add(objdr);
            }
            // The flag is reset here, after type 1 has been read and before the type 2 call.
            objPanchang.FillSubEventFlag = false;

            // yr is reset so the first hit of the next fast always opens with a year heading, even
            // in the same year as the previous fast.
            yr = 0;
            // Type 2 is the second fast of column one. The block that follows repeats the type 1
            // logic with only festType and vT changed.
            festType = "Masik GaneshChaturthi (K)_FP";
            lngValue = objPanchang.PanchangYearlyFestivalReport_FP(frmDt, tilldt, festType, out _MonthFestival, out _index, out _FestivalDBValue, out _FestivalEng, out _vardaySt, ChartType);
            // vT is assigned after the engine call but before the loop, which is the only code
            // that reads it. Its position relative to the call therefore makes no difference.
            vT = 2;
            for (i = 0; i < lngValue; i++)
            {
                // Because yr was reset to 0, this test is true for the first hit of this fast, so
                // its first year heading is written even if type 1 ended in the same year.
                if (yr != Convert.ToInt32(_index[i].ToString().Split('/')[2]))
                {
                    yr = Convert.ToInt32(_index[i].ToString().Split('/')[2]);
                    SNo += 1;
                    objdr = dataTable.NewRow();
                    objdr["SNo"] = SNo;
                    objdr["FestivalType"] = vT;
                    objdr["Date"] = 0;
                    objdr["MonthNo"] = 0;
                    objdr["Year"] = yr;
                    objdr["Vaar"] = 0;
                    objdr["FestivalValue"] = "";
                    dataTable.Rows.Add(objdr);
                }
                SNo += 1;

                objdr = dataTable.NewRow();
                objdr["SNo"] = SNo;
                objdr["FestivalType"] = vT;
                objdr["Date"] = Convert.ToInt32(_index[i].ToString().Split('/')[0]);
                objdr["MonthNo"] = Convert.ToInt32(_index[i].ToString().Split('/')[1]);
                objdr["Year"] = Convert.ToInt32(_index[i].ToString().Split('/')[2]);
                objdr["Vaar"] = Convert.ToInt32(_vardaySt[i]);
                if (Convert.ToInt32(_FestivalEng[i]) == 3)
                {
                    objdr["FestivalValue"] = FestivalNames[Convert.ToInt32(_FestivalDBValue[i])];
                }
                else
                {
                    objdr["FestivalValue"] = _MonthFestival[i].ToString();
                }
                dataTable.Rows.Add(objdr);
            }
            objPanchang.FillSubEventFlag = false;
            yr = 0;
            // Type 3 is the last fast of column one. After its loop, SNo holds the rows for types
            // 1 to 3, and SNo11 is taken from that value.
            festType = "Masik Shivaratri";
            lngValue = objPanchang.PanchangYearlyFestivalReport_FP(frmDt, tilldt, festType, out _MonthFestival, out _index, out _FestivalDBValue, out _FestivalEng, out _vardaySt, ChartType);
            vT = 3;
            for (i = 0; i < lngValue; i++)
            {
                // The same year-change test as in the type 1 block. A range covering two calendar
                // years gives this fast two heading rows.
                if (yr != Convert.ToInt32(_index[i].ToString().Split('/')[2]))
                {
                    yr = Convert.ToInt32(_index[i].ToString().Split('/')[2]);
                    SNo += 1;
                    objdr = dataTable.NewRow();
                    objdr["SNo"] = SNo;
                    objdr["FestivalType"] = vT;
                    objdr["Date"] = 0;
                    objdr["MonthNo"] = 0;
                    objdr["Year"] = yr;
                    objdr["Vaar"] = 0;
                    objdr["FestivalValue"] = "";
                    dataTable.Rows.Add(objdr);
                }
                SNo += 1;

                objdr = dataTable.NewRow();
                objdr["SNo"] = SNo;
                objdr["FestivalType"] = vT;
                objdr["Date"] = Convert.ToInt32(_index[i].ToString().Split('/')[0]);
                objdr["MonthNo"] = Convert.ToInt32(_index[i].ToString().Split('/')[1]);
                objdr["Year"] = Convert.ToInt32(_index[i].ToString().Split('/')[2]);
                objdr["Vaar"] = Convert.ToInt32(_vardaySt[i]);
                if (Convert.ToInt32(_FestivalEng[i]) == 3)
                {
                    objdr["FestivalValue"] = FestivalNames[Convert.ToInt32(_FestivalDBValue[i])];
                }
                else
                {
                    objdr["FestivalValue"] = _MonthFestival[i].ToString();
                }
                dataTable.Rows.Add(objdr);
            }
            // Rows needed in the first column grid: every row added for types 1-3, plus 3 title
            // rows, one for each fast. For example, three fasts with 12 dates each in one year add
            // 3 × (1 + 12) = 39 rows, so SNo11 = 42.
            SNo11 = SNo + 3;
            objPanchang.FillSubEventFlag = false;
            yr = 0;
            // Type 4 opens column two. Its rows are counted through SNo5, which is computed after
            // type 6.
            festType = "Masik Durgashtami";
            lngValue = objPanchang.PanchangYearlyFestivalReport_FP(frmDt, tilldt, festType, out _MonthFestival, out _index, out _FestivalDBValue, out _FestivalEng, out _vardaySt, ChartType);
            vT = 4;
            for (i = 0; i < lngValue; i++)
            {
                // The heading logic is the same as in the earlier blocks. SNo keeps counting from
                // where type 3 left it, so the type 4 rows sort after all rows of column one.
                if (yr != Convert.ToInt32(_index[i].ToString().Split('/')[2]))
                {
                    yr = Convert.ToInt32(_index[i].ToString().Split('/')[2]);
                    SNo += 1;
                    objdr = dataTable.NewRow();
                    objdr["SNo"] = SNo;
                    objdr["FestivalType"] = vT;
                    objdr["Date"] = 0;
                    objdr["MonthNo"] = 0;
                    objdr["Year"] = yr;
                    objdr["Vaar"] = 0;
                    objdr["FestivalValue"] = "";
                    dataTable.Rows.Add(objdr);
                }
                SNo += 1;

                objdr = dataTable.NewRow();
                objdr["SNo"] = SNo;
                objdr["FestivalType"] = vT;
                objdr["Date"] = Convert.ToInt32(_index[i].ToString().Split('/')[0]);
                objdr["MonthNo"] = Convert.ToInt32(_index[i].ToString().Split('/')[1]);
                objdr["Year"] = Convert.ToInt32(_index[i].ToString().Split('/')[2]);
                objdr["Vaar"] = Convert.ToInt32(_vardaySt[i]);
                if (Convert.ToInt32(_FestivalEng[i]) == 3)
                {
                    objdr["FestivalValue"] = FestivalNames[Convert.ToInt32(_FestivalDBValue[i])];
                }
                else
                {
                    objdr["FestivalValue"] = _MonthFestival[i].ToString();
                }
                dataTable.Rows.Add(objdr);
            }
            objPanchang.FillSubEventFlag = false;
            yr = 0;
            // Type 5 is the middle fast of column two. It is read into gridTwo by the loop over
            // types 4 to 6.
            festType = "Masik Kalashtami";
            lngValue = objPanchang.PanchangYearlyFestivalReport_FP(frmDt, tilldt, festType, out _MonthFestival, out _index, out _FestivalDBValue, out _FestivalEng, out _vardaySt, ChartType);
            vT = 5;
            for (i = 0; i < lngValue; i++)
            {
                if (yr != Convert.ToInt32(_index[i].ToString().Split('/')[2]))
                {
                    yr = Convert.ToInt32(_index[i].ToString().Split('/')[2]);
                    SNo += 1;
                    objdr = dataTable.NewRow();
                    objdr["SNo"] = SNo;
                    objdr["FestivalType"] = vT;
                    objdr["Date"] = 0;
                    objdr["MonthNo"] = 0;
                    objdr["Year"] = yr;
                    objdr["Vaar"] = 0;
                    objdr["FestivalValue"] = "";
                    dataTable.Rows.Add(objdr);
                }
                SNo += 1;

                objdr = dataTable.NewRow();
                objdr["SNo"] = SNo;
                objdr["FestivalType"] = vT;
                objdr["Date"] = Convert.ToInt32(_index[i].ToString().Split('/')[0]);
                objdr["MonthNo"] = Convert.ToInt32(_index[i].ToString().Split('/')[1]);
                objdr["Year"] = Convert.ToInt32(_index[i].ToString().Split('/')[2]);
                objdr["Vaar"] = Convert.ToInt32(_vardaySt[i]);
                if (Convert.ToInt32(_FestivalEng[i]) == 3)
                {
                    objdr["FestivalValue"] = FestivalNames[Convert.ToInt32(_FestivalDBValue[i])];
                }
                else
                {
                    objdr["FestivalValue"] = _MonthFestival[i].ToString();
                }
                dataTable.Rows.Add(objdr);
            }
            objPanchang.FillSubEventFlag = false;
            yr = 0;
            // Type 6 closes column two. SNo5 is computed right after this loop, so any rows added
            // to types 4 to 6 after that point would not be counted.
            festType = "Amavasya";
            lngValue = objPanchang.PanchangYearlyFestivalReport_FP(frmDt, tilldt, festType, out _MonthFestival, out _index, out _FestivalDBValue, out _FestivalEng, out _vardaySt, ChartType);
            vT = 6;
            for (i = 0; i < lngValue; i++)
            {
                if (yr != Convert.ToInt32(_index[i].ToString().Split('/')[2]))
                {
                    yr = Convert.ToInt32(_index[i].ToString().Split('/')[2]);
                    SNo += 1;
                    objdr = dataTable.NewRow();
                    objdr["SNo"] = SNo;
                    objdr["FestivalType"] = vT;
                    objdr["Date"] = 0;
                    objdr["MonthNo"] = 0;
                    objdr["Year"] = yr;
                    objdr["Vaar"] = 0;
                    objdr["FestivalValue"] = "";
                    dataTable.Rows.Add(objdr);
                }
                SNo += 1;

                objdr = dataTable.NewRow();
                objdr["SNo"] = SNo;
                objdr["FestivalType"] = vT;
                objdr["Date"] = Convert.ToInt32(_index[i].ToString().Split('/')[0]);
                objdr["MonthNo"] = Convert.ToInt32(_index[i].ToString().Split('/')[1]);
                objdr["Year"] = Convert.ToInt32(_index[i].ToString().Split('/')[2]);
                objdr["Vaar"] = Convert.ToInt32(_vardaySt[i]);
                if (Convert.ToInt32(_FestivalEng[i]) == 3)
                {
                    objdr["FestivalValue"] = FestivalNames[Convert.ToInt32(_FestivalDBValue[i])];
                }
                else
                {
                    objdr["FestivalValue"] = _MonthFestival[i].ToString();
                }
                dataTable.Rows.Add(objdr);
            }

            // Rows for types 4-6 alone: the current total minus the rows counted for types 1-3
            // (SNo11 - 3), plus their 3 title rows. For example, if SNo has reached 78 and SNo11
            // is 42, then SNo5 = 78 - 39 + 3 = 42.
            SNo5 = SNo - (SNo11 - 3) + 3;
            objPanchang.FillSubEventFlag = false;
            yr = 0;
            // Type 7 opens column three. It is counted by SNo9 after type 9 and laid out in
            // gridThree.
            festType = "Pradosh Vrat (S)_FP";
            lngValue = objPanchang.PanchangYearlyFestivalReport_FP(frmDt, tilldt, festType, out _MonthFestival, out _index, out _FestivalDBValue, out _FestivalEng, out _vardaySt, ChartType);
            vT = 7;
            for (i = 0; i < lngValue; i++)
            {
                if (yr != Convert.ToInt32(_index[i].ToString().Split('/')[2]))
                {
                    yr = Convert.ToInt32(_index[i].ToString().Split('/')[2]);
                    SNo += 1;
                    objdr = dataTable.NewRow();
                    objdr["SNo"] = SNo;
                    objdr["FestivalType"] = vT;
                    objdr["Date"] = 0;
                    objdr["MonthNo"] = 0;
                    objdr["Year"] = yr;
                    objdr["Vaar"] = 0;
                    objdr["FestivalValue"] = "";
                    dataTable.Rows.Add(objdr);
                }
                SNo += 1;

                objdr = dataTable.NewRow();
                objdr["SNo"] = SNo;
                objdr["FestivalType"] = vT;
                objdr["Date"] = Convert.ToInt32(_index[i].ToString().Split('/')[0]);
                objdr["MonthNo"] = Convert.ToInt32(_index[i].ToString().Split('/')[1]);
                objdr["Year"] = Convert.ToInt32(_index[i].ToString().Split('/')[2]);
                objdr["Vaar"] = Convert.ToInt32(_vardaySt[i]);
                if (Convert.ToInt32(_FestivalEng[i]) == 3)
                {
                    objdr["FestivalValue"] = FestivalNames[Convert.ToInt32(_FestivalDBValue[i])];
                }
                else
                {
                    objdr["FestivalValue"] = _MonthFestival[i].ToString();
                }
                dataTable.Rows.Add(objdr);
            }
            objPanchang.FillSubEventFlag = false;
            yr = 0;
            // Type 8 is the second fast of column three. The block logic is unchanged apart from
            // festType and vT.
            festType = "Pradosh Vrat (K)_FP";
            lngValue = objPanchang.PanchangYearlyFestivalReport_FP(frmDt, tilldt, festType, out _MonthFestival, out _index, out _FestivalDBValue, out _FestivalEng, out _vardaySt, ChartType);
            vT = 8;
            for (i = 0; i < lngValue; i++)
            {
                if (yr != Convert.ToInt32(_index[i].ToString().Split('/')[2]))
                {
                    yr = Convert.ToInt32(_index[i].ToString().Split('/')[2]);
                    SNo += 1;
                    objdr = dataTable.NewRow();
                    objdr["SNo"] = SNo;
                    objdr["FestivalType"] = vT;
                    objdr["Date"] = 0;
                    objdr["MonthNo"] = 0;
                    objdr["Year"] = yr;
                    objdr["Vaar"] = 0;
                    objdr["FestivalValue"] = "";
                    dataTable.Rows.Add(objdr);
                }
                SNo += 1;

                objdr = dataTable.NewRow();
                objdr["SNo"] = SNo;
                objdr["FestivalType"] = vT;
                objdr["Date"] = Convert.ToInt32(_index[i].ToString().Split('/')[0]);
                objdr["MonthNo"] = Convert.ToInt32(_index[i].ToString().Split('/')[1]);
                objdr["Year"] = Convert.ToInt32(_index[i].ToString().Split('/')[2]);
                objdr["Vaar"] = Convert.ToInt32(_vardaySt[i]);
                if (Convert.ToInt32(_FestivalEng[i]) == 3)
                {
                    objdr["FestivalValue"] = FestivalNames[Convert.ToInt32(_FestivalDBValue[i])];
                }
                else
                {
                    objdr["FestivalValue"] = _MonthFestival[i].ToString();
                }
                dataTable.Rows.Add(objdr);
            }
            objPanchang.FillSubEventFlag = false;
            yr = 0;
            // Type 9 closes column three. The next assignment takes its count from SNo as it
            // stands after this loop.
            festType = "Purnima Vrat";
            lngValue = objPanchang.PanchangYearlyFestivalReport_FP(frmDt, tilldt, festType, out _MonthFestival, out _index, out _FestivalDBValue, out _FestivalEng, out _vardaySt, ChartType);
            vT = 9;
            for (i = 0; i < lngValue; i++)
            {
                if (yr != Convert.ToInt32(_index[i].ToString().Split('/')[2]))
                {
                    yr = Convert.ToInt32(_index[i].ToString().Split('/')[2]);
                    SNo += 1;
                    objdr = dataTable.NewRow();
                    objdr["SNo"] = SNo;
                    objdr["FestivalType"] = vT;
                    objdr["Date"] = 0;
                    objdr["MonthNo"] = 0;
                    objdr["Year"] = yr;
                    objdr["Vaar"] = 0;
                    objdr["FestivalValue"] = "";
                    dataTable.Rows.Add(objdr);
                }
                SNo += 1;

                objdr = dataTable.NewRow();
                objdr["SNo"] = SNo;
                objdr["FestivalType"] = vT;
                objdr["Date"] = Convert.ToInt32(_index[i].ToString().Split('/')[0]);
                objdr["MonthNo"] = Convert.ToInt32(_index[i].ToString().Split('/')[1]);
                objdr["Year"] = Convert.ToInt32(_index[i].ToString().Split('/')[2]);
                objdr["Vaar"] = Convert.ToInt32(_vardaySt[i]);
                if (Convert.ToInt32(_FestivalEng[i]) == 3)
                {
                    objdr["FestivalValue"] = FestivalNames[Convert.ToInt32(_FestivalDBValue[i])];
                }
                else
                {
                    objdr["FestivalValue"] = _MonthFestival[i].ToString();
                }
                dataTable.Rows.Add(objdr);
            }
            // Same subtraction for types 7-9: the total minus the rows already given to columns
            // one and two, plus 3 titles.
            SNo9 = SNo - (SNo11 - 3) - (SNo5 - 3) + 3;
            objPanchang.FillSubEventFlag = false;
            yr = 0;
            // Type 10 opens column four, which holds only types 10 and 11. That is why SNo1 adds
            // two title rows instead of three.
            festType = "Ekadashi Vrat";
            lngValue = objPanchang.PanchangYearlyFestivalReport_FP(frmDt, tilldt, festType, out _MonthFestival, out _index, out _FestivalDBValue, out _FestivalEng, out _vardaySt, ChartType);
            vT = 10;
            for (i = 0; i < lngValue; i++)
            {
                // The year heading is written as in every other block. Rows of types 10 and 11
                // still take SNo values after all rows of types 1 to 9.
                if (yr != Convert.ToInt32(_index[i].ToString().Split('/')[2]))
                {
                    yr = Convert.ToInt32(_index[i].ToString().Split('/')[2]);
                    SNo += 1;
                    objdr = dataTable.NewRow();
                    objdr["SNo"] = SNo;
                    objdr["FestivalType"] = vT;
                    objdr["Date"] = 0;
                    objdr["MonthNo"] = 0;
                    objdr["Year"] = yr;
                    objdr["Vaar"] = 0;
                    objdr["FestivalValue"] = "";
                    dataTable.Rows.Add(objdr);
                }
                SNo += 1;

                objdr = dataTable.NewRow();
                objdr["SNo"] = SNo;
                objdr["FestivalType"] = vT;
                objdr["Date"] = Convert.ToInt32(_index[i].ToString().Split('/')[0]);
                objdr["MonthNo"] = Convert.ToInt32(_index[i].ToString().Split('/')[1]);
                objdr["Year"] = Convert.ToInt32(_index[i].ToString().Split('/')[2]);
                objdr["Vaar"] = Convert.ToInt32(_vardaySt[i]);
                if (Convert.ToInt32(_FestivalEng[i]) == 3)
                {
                    objdr["FestivalValue"] = FestivalNames[Convert.ToInt32(_FestivalDBValue[i])];
                }
                else
                {
                    objdr["FestivalValue"] = _MonthFestival[i].ToString();
                }
                dataTable.Rows.Add(objdr);
            }
            objPanchang.FillSubEventFlag = false;
            yr = 0;
            // Type 11 is the last query. After its loop the table is complete, and no further rows
            // are added to dataTable.
            festType = "Shri Satyanarayana Vrat";
            lngValue = objPanchang.PanchangYearlyFestivalReport_FP(frmDt, tilldt, festType, out _MonthFestival, out _index, out _FestivalDBValue, out _FestivalEng, out _vardaySt, ChartType);
            vT = 11;
            for (i = 0; i < lngValue; i++)
            {
                // After this fast's year headings and dates, the table holds all eleven types,
                // each with its own headings.
                if (yr != Convert.ToInt32(_index[i].ToString().Split('/')[2]))
                {
                    yr = Convert.ToInt32(_index[i].ToString().Split('/')[2]);
                    SNo += 1;
                    objdr = dataTable.NewRow();
                    objdr["SNo"] = SNo;
                    objdr["FestivalType"] = vT;
                    objdr["Date"] = 0;
                    objdr["MonthNo"] = 0;
                    objdr["Year"] = yr;
                    objdr["Vaar"] = 0;
                    objdr["FestivalValue"] = "";
                    dataTable.Rows.Add(objdr);
                }
                SNo += 1;

                objdr = dataTable.NewRow();
                objdr["SNo"] = SNo;
                objdr["FestivalType"] = vT;
                objdr["Date"] = Convert.ToInt32(_index[i].ToString().Split('/')[0]);
                objdr["MonthNo"] = Convert.ToInt32(_index[i].ToString().Split('/')[1]);
                objdr["Year"] = Convert.ToInt32(_index[i].ToString().Split('/')[2]);
                objdr["Vaar"] = Convert.ToInt32(_vardaySt[i]);
                if (Convert.ToInt32(_FestivalEng[i]) == 3)
                {
                    objdr["FestivalValue"] = FestivalNames[Convert.ToInt32(_FestivalDBValue[i])];
                }
                else
                {
                    objdr["FestivalValue"] = _MonthFestival[i].ToString();
                }
                dataTable.Rows.Add(objdr);
            }
            // The fourth column holds only two fasts (types 10 and 11), so 2 title rows are added
            // instead of 3.
            SNo1 = SNo - (SNo11 - 3) - (SNo5 - 3) - (SNo9 - 3) + 2;


            int SNoMax = 11;
            SNo = dataTable.Rows.Count + SNoMax;
            // The left and top margins go through PageOffsetX and PageOffsetY below. The right and
            // bottom margins go into MaingridA.Margin exactly as passed in.
            double marginleft = marginLeft;
            double marginright = marginRight;
            double marginbottom = marginBottom;

            // StartPage and ComputeScale are called before ScaleX, ScaleY, HeightScale and the
            // offset helpers are read. The font sizes, widths and margins below all depend on
            // those values.
            StartPage();

            BaseOffset = 0;
            ComputeScale(PageWidth, PageHeight);
            // leftMargin and topMargin are used only in MaingridA.Margin further down.
            double leftMargin = PageOffsetX(marginleft);
            double topMargin = PageOffsetY(marginTop);

            // The smaller of ScaleX and ScaleY scales every font, so text never grows
            // faster than the row height. For example, with BaseSize 12, Padding 0 and gap 1.5,
            // SmallFontSize2 = (int)(11 × 1.5) = 16; the cast drops the fraction.
            double gap = ScaleX;
            // gap ends up as the smaller of the two scales. For example, ScaleX 1.2 and ScaleY 0.9
            // give a gap of 0.9, so every font shrinks with the shorter page direction.
            if (ScaleX > ScaleY)
            {
                gap = ScaleY;
            }



            // ChartType 0 and 11 use the plain font sizes and the English text set. Every other
            // ChartType uses the clsTribuvanRcChanakya sizes and text set below.
            if (ChartType != 0 && ChartType != 11)
            {
                // More examples with BaseSize 12, Padding 0 and gap 1.5: TitleFontSize2 = (int)(13
                // × 1.5) = 19 and CellFontSize = (int)(7 × 1.5) = 10. If TitleFontBase were 14,
                // TitleFontSize would be (int)(16 × 1.5) = 24.
                SmallFontSize2 = (int)((BaseSize - 1 + Padding) * gap);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * gap);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * gap);
                CellFontSize = (int)((BaseSize - 5 + Padding) * gap);
            }
            else
            {
                // SmallFontSize2 uses the same formula in both branches. This branch makes
                // TitleFontSize three units of base smaller, makes TitleFontSize2 two units
                // smaller, and takes CellFontSize from ValueBaseSize instead of BaseSize.
                SmallFontSize2 = (int)((BaseSize - 1 + Padding) * gap);
                TitleFontSize = (int)((TitleFontBase - 1 + Padding) * gap);
                TitleFontSize2 = (int)((BaseSize - 1 + Padding) * gap);
                CellFontSize = (int)((ValueBaseSize - 1 + Padding) * gap);
            }
            
            // The main grid is sized from PageWidth and PageHeight. Its four columns add up to 640
            // × ScaleX whatever PageWidth is, and the Viewbox at the end scales the finished grid
            // as one piece.
            Grid mainGridR = new Grid();
            mainGridR.Width = PageWidth * ScaleX;
            mainGridR.Height = PageHeight * HeightScale;


            // columndefi is reused. A fresh ColumnDefinition is created before each Add, because
            // one definition cannot belong to two grids or be added twice.
            ColumnDefinition columndefi = new ColumnDefinition();
            // Four equal 160-unit columns, one per column grid. Each inner grid's three columns
            // total 160 as well (50+40+70 or 60+40+60).
            columndefi.Width = new GridLength(160 * ScaleX);
            mainGridR.ColumnDefinitions.Add(columndefi); columndefi = new ColumnDefinition();
            columndefi.Width = new GridLength(160 * ScaleX);
            mainGridR.ColumnDefinitions.Add(columndefi); columndefi = new ColumnDefinition();
            columndefi.Width = new GridLength(160 * ScaleX);
            mainGridR.ColumnDefinitions.Add(columndefi); columndefi = new ColumnDefinition();
            columndefi.Width = new GridLength(160 * ScaleX);
            mainGridR.ColumnDefinitions.Add(columndefi);


            // k tracks the last row index added to mainGridR. Rows 0 and 1 hold the page title,
            // and row 2 holds the four column grids.
            int k = -1;

            // Row 0 is fixed at 18 × ScaleY. Together with row 1, the title gets 36 × ScaleY in
            // total.
            mainGridR.RowDefinitions.Add(new RowDefinition());
            k += 1;
            mainGridR.RowDefinitions[k].Height = new GridLength(18 * ScaleY);



            StackPanel stackpan = new StackPanel();
            stackpan.Orientation = Orientation.Vertical;
            stackpan.HorizontalAlignment = HorizontalAlignment.Center;

            // MaingridA is the outer host with a single cell. It holds the Viewbox and is the only
            // element this method adds to Page.
            Grid MaingridA = new Grid();
            MaingridA.RowDefinitions.Add(new RowDefinition());
            MaingridA.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewbox7 = new Viewbox();

            // MaingridA is given the same size as mainGridR. The margins are then applied around
            // it.
            MaingridA.Margin = new Thickness(leftMargin, topMargin, marginright, marginbottom);
            MaingridA.Width = PageWidth * ScaleX;
            MaingridA.Height = PageHeight * HeightScale;

            MaingridA.HorizontalAlignment = HorizontalAlignment.Stretch;
            // The Viewbox is placed in the single cell of MaingridA and aligned left, so any width
            // left over after uniform scaling falls on the right.
            Grid.SetRow(viewbox7, 0);
            Grid.SetColumn(viewbox7, 0);
            viewbox7.HorizontalAlignment = HorizontalAlignment.Left;
            // Uniform keeps the aspect ratio by using the smaller of the width and height ratios.
            // For example, content 640 wide and 900 tall in a space 800 by 1000 scales by
            // min(1.25, 1.11), which is 1.11.
            viewbox7.Stretch = Stretch.Uniform;


            // Row 1 is also 18 × ScaleY. The title TextBlock spans rows 0 and 1, and the rule
            // under the title is set on row 1.
            mainGridR.RowDefinitions.Add(new RowDefinition());
            k += 1;
            mainGridR.RowDefinitions[k].Height = new GridLength(18 * ScaleY);


            // The title string and the title font are picked by the same ChartType test. The
            // non-English string is meant only for the clsTribuvanRcChanakya font.
            festType = "Masik Vrat";
            // This title string is shown only with clsTribuvanRcChanakya, as the next branch sets
            // up. It is used exactly as written.
            if (ChartType != 0 && ChartType != 11)
            {
                festType = "ekfld ozr";
            }


            if (ChartType != 0 && ChartType != 11)
            {


                // In this branch, the font, size and weight are set on the Run rather than on the
                // TextBlock. The visible text takes its styling from the Run.
                TextBlock txtvrtm = new TextBlock();
                txtvrtm.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                // k is 1 here, so the title starts at row 0 and spans rows 0-1, centred across all
                // colSpan columns.
                Grid.SetRow(txtvrtm, k - 1);
                Grid.SetRowSpan(txtvrtm, 2);
                Grid.SetColumn(txtvrtm, 0);
                Grid.SetColumnSpan(txtvrtm, colSpan);
                txtvrtm.HorizontalAlignment = HorizontalAlignment.Center;
                txtvrtm.VerticalAlignment = VerticalAlignment.Center;
                Run runvrtl = new Run();
                runvrtl.FontSize = TitleFontSize;
                runvrtl.FontFamily = FontResources.clsTribuvanRcChanakya;
                runvrtl.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                runvrtl.FontWeight = FontWeights.Bold;
                runvrtl.Text = festType;
                txtvrtm.Inlines.Add(runvrtl);
                mainGridR.Children.Add(txtvrtm);
            }
            else
            {
                // In the English branch, the styling is set on the TextBlock itself, using
                // deftxtFont, and the text is assigned directly without a Run.
                TextBlock txtvrtm = new TextBlock();
                txtvrtm.FontSize = TitleFontSize;
                txtvrtm.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                txtvrtm.FontFamily = FontResources.deftxtFont;
                txtvrtm.FontWeight = FontWeights.Bold;
                Grid.SetRow(txtvrtm, k - 1);
                Grid.SetRowSpan(txtvrtm, 2);
                Grid.SetColumn(txtvrtm, 0);
                Grid.SetColumnSpan(txtvrtm, colSpan);
                txtvrtm.HorizontalAlignment = HorizontalAlignment.Center;
                txtvrtm.VerticalAlignment = VerticalAlignment.Center;
                txtvrtm.Text = festType;
                mainGridR.Children.Add(txtvrtm);
            }

            // Row 2 keeps the default star height, so it takes whatever height of mainGridR is
            // left after the two 18 × ScaleY rows. For example, a height of 1000 with ScaleY 1
            // leaves 964.
            mainGridR.RowDefinitions.Add(new RowDefinition());
            k += 1;

            // Saved before any grid is filled: all four column grids sit in this single mainGridR
            // row.
            int SNOne10 = k;
            // The three column widths of gridOne add up to 160 × ScaleX, so it fills column 0 of
            // mainGridR. The columns hold the name, the weekday, and the day and month.
            Grid gridOne = new Grid();
            columndefi = new ColumnDefinition();
            columndefi.Width = new GridLength(50 * ScaleX);
            gridOne.ColumnDefinitions.Add(columndefi);
            columndefi = new ColumnDefinition();
            columndefi.Width = new GridLength(40 * ScaleX);
            gridOne.ColumnDefinitions.Add(columndefi);
            columndefi = new ColumnDefinition();
            columndefi.Width = new GridLength(70 * ScaleX);
            gridOne.ColumnDefinitions.Add(columndefi);
            // Row counts come from SNo11, SNo5, SNo9 and SNo1. Each column's loop must add exactly
            // one row per title, heading or date, or Grid.SetRow will point past the defined rows.
            for (int a01 = 0; a01 < SNo11; a01++)
            {
                // Every row starts with a star height. The title and heading rows are later fixed
                // at 16 × ScaleY, and the date rows share what is left. For example, 42 rows with
                // 6 fixed leave 964 - 96 = 868 for 36 date rows, about 24 each.
                gridOne.RowDefinitions.Add(new RowDefinition());
            }
            Grid gridTwo = new Grid();
            columndefi = new ColumnDefinition();
            columndefi.Width = new GridLength(50 * ScaleX);
            gridTwo.ColumnDefinitions.Add(columndefi);
            columndefi = new ColumnDefinition();
            columndefi.Width = new GridLength(40 * ScaleX);
            gridTwo.ColumnDefinitions.Add(columndefi);
            columndefi = new ColumnDefinition();
            columndefi.Width = new GridLength(70 * ScaleX);
            gridTwo.ColumnDefinitions.Add(columndefi);
            // gridTwo gets SNo5 rows for types 4 to 6. Its columns match those of gridOne.
            for (int a02 = 0; a02 < SNo5; a02++)
            {
                gridTwo.RowDefinitions.Add(new RowDefinition());
            }
            Grid gridThree = new Grid();
            columndefi = new ColumnDefinition();
            columndefi.Width = new GridLength(50 * ScaleX);
            gridThree.ColumnDefinitions.Add(columndefi);
            columndefi = new ColumnDefinition();
            columndefi.Width = new GridLength(40 * ScaleX);
            gridThree.ColumnDefinitions.Add(columndefi);
            columndefi = new ColumnDefinition();
            columndefi.Width = new GridLength(70 * ScaleX);
            gridThree.ColumnDefinitions.Add(columndefi);
            // gridThree gets SNo9 rows for types 7 to 9.
            for (int a03 = 0; a03 < SNo9; a03++)
            {
                gridThree.RowDefinitions.Add(new RowDefinition());
            }
            // The fourth column uses 60/40/60 widths instead of 50/40/70.
            Grid gridFour = new Grid();
            columndefi = new ColumnDefinition();
            columndefi.Width = new GridLength(60 * ScaleX);
            gridFour.ColumnDefinitions.Add(columndefi);
            columndefi = new ColumnDefinition();
            columndefi.Width = new GridLength(40 * ScaleX);
            gridFour.ColumnDefinitions.Add(columndefi);
            columndefi = new ColumnDefinition();
            columndefi.Width = new GridLength(60 * ScaleX);
            gridFour.ColumnDefinitions.Add(columndefi);
            // gridFour gets SNo1 rows for types 10 and 11. Its 60/40/60 widths also add up to 160
            // × ScaleX.
            for (int a04 = 0; a04 < SNo1; a04++)
            {
                gridFour.RowDefinitions.Add(new RowDefinition());
            }

            // All four grids share mainGridR row 2 and differ only by column, so they sit side by
            // side with the same height.
            Grid.SetRow(gridOne, SNOne10);
            Grid.SetColumn(gridOne, 0);

            Grid.SetRow(gridTwo, SNOne10);
            Grid.SetColumn(gridTwo, 1);

            Grid.SetRow(gridThree, SNOne10);
            Grid.SetColumn(gridThree, 2);

            Grid.SetRow(gridFour, SNOne10);
            Grid.SetColumn(gridFour, 3);


            // aaa keeps the last FestivalType that got a title row. It is not reset between
            // columns; because types are read in rising order, each new type still differs from
            // aaa, so every fast that has rows gets exactly one title.
            int aaa = 0;
            // SNOne is the next free row in whichever inner grid is being filled. Each title, year
            // heading or date row uses one row and advances it by one.
            int SNOne = 0;
            // The order follows FestivalType 1..11, read as msname[FestivalType - 1]. Both
            // language lists must keep the same order and length of 11.
            string[] msname = new string[] { "Masik Ganesh Chaturthi (Shukla Paksh)", "Masik Ganesh Chaturthi (Krishna Paksh)", "Masik Shivratri", "Masik Durgashtami", "Masik Kalashtami", "Amavasya", "Pradosh Vrat (Shukla Paksh)", "Pradosh Vrat (Krishna Paksh)", "Purnima", "Ekadashi Vrat", "Masik Satya Narayan Vrat" };

            // The same ChartType test as for the title and fonts. The alternate list replaces the
            // English one so that the fast titles match the clsTribuvanRcChanakya font.
            if (ChartType != 0 && ChartType != 11)
            {
                // These entries are used exactly as written and index the same way as the English
                // list.
                msname = new string[] { "x.ks'k prqFkhZ ¼'kqDy i{k½", "x.ks'k prqFkhZ ¼Ñ\".k i{k½", "ekfld f'kojkf=", "ekfld nqxkZ\"Veh", "ekfld dkyk\"Veh", "vekoL;k", "Án¨\"k ozr ¼'kqDy i{k½", "Án¨\"k ozr ¼Ñ\".k i{k½", "iwf.kZek", ",dkn'kh ozr", "ekfld lR;ukjk;.k ozr" };
            }


            // The column loops split the types as 1-3, 4-6, 7-9 and 10-11. These ranges must match
            // the SNo11, SNo5, SNo9 and SNo1 totals.
            for (int ppp = 1; ppp <= 3; ppp++)
            {
                // Select filters on the int column and sorts by SNo, bringing back insertion
                // order, so each year heading comes before its dates.
                DataRow[] dr = dataTable.Select("FestivalType=" + ppp, "SNo ASC");
                // An empty dr adds nothing, and the title test inside this loop never runs, so a
                // fast with no hits gets no title row in the grid.
                for (int k1 = 0; k1 < dr.Length; k1++)
                {
                    // Only the first row of each type passes this test. That row is a year
                    // heading, so the layout for each fast is a title, then a year heading, then
                    // its dates.
                    if (aaa != Convert.ToInt32(dr[k1]["FestivalType"]))
                    {
                        aaa = Convert.ToInt32(dr[k1]["FestivalType"]);
                        Border bBottTabe__1 = new Border();
                        bBottTabe__1.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
                        bBottTabe__1.BorderBrush = new SolidColorBrush(GlobalState.Palette.Cbl_1F1F1F);
                        bBottTabe__1.Background = new SolidColorBrush(GlobalState.Palette.Cbl_B4E3E6);
                        bBottTabe__1.HorizontalAlignment = HorizontalAlignment.Stretch;
                        TextBlock txtVartblSatSub__2 = new TextBlock();
                        txtVartblSatSub__2.FontSize = SmallFontSize2;
                        txtVartblSatSub__2.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                        txtVartblSatSub__2.FontFamily = FontResources.clsTribuvanRcChanakya;
                        txtVartblSatSub__2.FontWeight = FontWeights.Bold;
                        txtVartblSatSub__2.HorizontalAlignment = HorizontalAlignment.Center;
                        txtVartblSatSub__2.VerticalAlignment = VerticalAlignment.Center;
                        // For example, when aaa is 3 the title is msname[2], the third entry of
                        // whichever language list was chosen.
                        txtVartblSatSub__2.Text = msname[aaa - 1];
                        bBottTabe__1.Child = txtVartblSatSub__2;
                        Grid.SetColumn(bBottTabe__1, 0);
                        Grid.SetRow(bBottTabe__1, SNOne);
                        Grid.SetColumnSpan(bBottTabe__1, 3);
                        // Title and year-heading rows get a fixed 16 × ScaleY height. Date
                        // rows keep the default star height and share whatever space is left.
                        gridOne.RowDefinitions[SNOne].Height = new GridLength(16 * ScaleY);
                        // The title Border spans all three columns and has a shaded background,
                        // which sets it apart from the plain date rows.
                        gridOne.Children.Add(bBottTabe__1);
                        SNOne += 1;
                    }
                    // MonthNo 0 marks a year heading. Only date rows reach the else branch, where
                    // MonthNo - 1 indexes msStateForFast.
                    if (Convert.ToInt32(dr[k1]["MonthNo"]) == 0)
                    {
                        Border bBottTabe__1 = new Border();
                        bBottTabe__1.BorderThickness = new Thickness(0, (0.25), 0, (0.25));
                        bBottTabe__1.BorderBrush = new SolidColorBrush(GlobalState.Palette.Cbl_1F1F1F);
                        bBottTabe__1.HorizontalAlignment = HorizontalAlignment.Stretch;
                        // Element [3] of the expanded "PrnPanchEkadashiRpt" template is the label
                        // put before the year number.
                        string testYr = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " " + Convert.ToInt32(dr[k1]["Year"]);
                        // No FontSize is set on the TextBlock. The size of each part comes from
                        // its own Run: CellFontSize for the brackets and SmallFontSize2 for the
                        // label and year.
                        TextBlock txtVartblSatSub__2 = new TextBlock();
                        txtVartblSatSub__2.FontWeight = FontWeights.Bold;
                        txtVartblSatSub__2.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                        txtVartblSatSub__2.HorizontalAlignment = HorizontalAlignment.Center;
                        txtVartblSatSub__2.VerticalAlignment = VerticalAlignment.Center;
                        // The parentheses use deftxtFont while the label uses
                        // clsTribuvanRcChanakya, so the brackets are drawn by a separate font.
                        Run runn = new Run();
                        runn.Text = "(";
                        runn.FontFamily = FontResources.deftxtFont;
                        runn.FontSize = CellFontSize;
                        txtVartblSatSub__2.Inlines.Add(runn);
                        Run runn1 = new Run();
                        runn1.Text = testYr;
                        runn1.FontFamily = FontResources.clsTribuvanRcChanakya;
                        runn1.FontSize = SmallFontSize2;
                        txtVartblSatSub__2.Inlines.Add(runn1);
                        Run runn2 = new Run();
                        runn2.Text = ")";
                        runn2.FontFamily = FontResources.deftxtFont;
                        runn2.FontSize = CellFontSize;
                        txtVartblSatSub__2.Inlines.Add(runn2);
                        bBottTabe__1.Child = txtVartblSatSub__2;
                        Grid.SetColumn(bBottTabe__1, 0);
                        Grid.SetRow(bBottTabe__1, SNOne);
                        Grid.SetColumnSpan(bBottTabe__1, 3);
                        gridOne.RowDefinitions[SNOne].Height = new GridLength(16 * ScaleY);
                        gridOne.Children.Add(bBottTabe__1);
                        SNOne += 1;
                    }
                    else
                    {
                        // A date row is made of three separate Borders in columns 0, 1 and 2 that
                        // share row SNOne. The fast name, the weekday, and the day with its month
                        // are placed side by side.
                        Border bBottTabe__1 = new Border();
                        bBottTabe__1.HorizontalAlignment = HorizontalAlignment.Stretch;
                        TextBlock txtVartblSatSub__2 = new TextBlock();
                        txtVartblSatSub__2.Foreground = new SolidColorBrush(GlobalState.Palette.COLOR_MainOrange);
                        txtVartblSatSub__2.Margin = new Thickness(5, 0, 0, 0);
                        txtVartblSatSub__2.HorizontalAlignment = HorizontalAlignment.Left;
                        txtVartblSatSub__2.VerticalAlignment = VerticalAlignment.Center;
                        Run runn = new Run();
                        // FestivalValue holds either the FestivalNames entry or the engine's text,
                        // as chosen when the row was stored.
                        runn.Text = dr[k1]["FestivalValue"].ToString();
                        runn.FontFamily = FontResources.clsTribuvanRcChanakya;
                        runn.FontSize = SmallFontSize2;
                        txtVartblSatSub__2.Inlines.Add(runn);
                        bBottTabe__1.Child = txtVartblSatSub__2;
                        Grid.SetColumn(bBottTabe__1, 0);
                        Grid.SetRow(bBottTabe__1, SNOne);
                        // No row height is set here, so this row keeps its star height from the
                        // grid set-up.
                        gridOne.Children.Add(bBottTabe__1);

                        bBottTabe__1 = new Border();
                        bBottTabe__1.HorizontalAlignment = HorizontalAlignment.Stretch;
                        txtVartblSatSub__2 = new TextBlock();
                        txtVartblSatSub__2.FontSize = SmallFontSize2;
                        txtVartblSatSub__2.Foreground = new SolidColorBrush(GlobalState.Palette.COLOR_MainOrange);
                        txtVartblSatSub__2.FontFamily = FontResources.clsTribuvanRcChanakya;
                        txtVartblSatSub__2.HorizontalAlignment = HorizontalAlignment.Center;
                        txtVartblSatSub__2.VerticalAlignment = VerticalAlignment.Center;
                        // Vaar, as stored from _vardaySt, must be a valid WeekdayNames index.
                        txtVartblSatSub__2.Text = WeekdayNames[Convert.ToInt32(dr[k1]["Vaar"])];
                        bBottTabe__1.Child = txtVartblSatSub__2;
                        Grid.SetColumn(bBottTabe__1, 1);
                        Grid.SetRow(bBottTabe__1, SNOne);
                        gridOne.Children.Add(bBottTabe__1);

                        bBottTabe__1 = new Border();
                        bBottTabe__1.HorizontalAlignment = HorizontalAlignment.Stretch;
                        txtVartblSatSub__2 = new TextBlock();
                        txtVartblSatSub__2.FontSize = SmallFontSize2;
                        txtVartblSatSub__2.Foreground = new SolidColorBrush(GlobalState.Palette.COLOR_MainOrange);
                        txtVartblSatSub__2.FontFamily = FontResources.clsTribuvanRcChanakya;
                        txtVartblSatSub__2.Margin = new Thickness(5, 0, 0, 0);
                        txtVartblSatSub__2.HorizontalAlignment = HorizontalAlignment.Left;
                        txtVartblSatSub__2.VerticalAlignment = VerticalAlignment.Center;
                        // D2 pads the day to two digits, for example 5 becomes "05". MonthNo is
                        // 1-based.
                        txtVartblSatSub__2.Text = string.Format("{0:D2}", Convert.ToInt32(dr[k1]["Date"])) + " " + msStateForFast[Convert.ToInt32(dr[k1]["MonthNo"]) - 1];
                        bBottTabe__1.Child = txtVartblSatSub__2;
                        Grid.SetColumn(bBottTabe__1, 2);
                        Grid.SetRow(bBottTabe__1, SNOne);
                        gridOne.Children.Add(bBottTabe__1);

                        // The cursor moves only once after all three cells, because the three
                        // cells share one grid row.
                        SNOne += 1;
                    }
                }
            }



            // The row cursor restarts for the next column grid. aaa is left as is on purpose, as
            // noted above.
            SNOne = 0;

            // gridOne is added after it has been filled. The Children order sets drawing order
            // only, so the rules added later draw over the inner grids.
            mainGridR.Children.Add(gridOne);

            // Column two repeats the column one logic with gridTwo as the target. aaa still holds
            // 3 here, so type 4 starts with a title.
            for (int ppp = 4; ppp <= 6; ppp++)
            {
                DataRow[] dr = dataTable.Select("FestivalType=" + ppp, "SNo ASC");
                for (int k1 = 0; k1 < dr.Length; k1++)
                {
                    // The title test compares against the type last titled in column one. This
                    // works because type 4 differs from 3.
                    if (aaa != Convert.ToInt32(dr[k1]["FestivalType"]))
                    {
                        aaa = Convert.ToInt32(dr[k1]["FestivalType"]);
                        Border bBottTabe__1 = new Border();
                        bBottTabe__1.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
                        bBottTabe__1.BorderBrush = new SolidColorBrush(GlobalState.Palette.Cbl_1F1F1F);
                        bBottTabe__1.Background = new SolidColorBrush(GlobalState.Palette.Cbl_B4E3E6);
                        bBottTabe__1.HorizontalAlignment = HorizontalAlignment.Stretch;
                        TextBlock txtVartblSatSub__2 = new TextBlock();
                        txtVartblSatSub__2.FontSize = SmallFontSize2;
                        txtVartblSatSub__2.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                        txtVartblSatSub__2.FontFamily = FontResources.clsTribuvanRcChanakya;
                        txtVartblSatSub__2.FontWeight = FontWeights.Bold;
                        txtVartblSatSub__2.HorizontalAlignment = HorizontalAlignment.Center;
                        txtVartblSatSub__2.VerticalAlignment = VerticalAlignment.Center;
                        txtVartblSatSub__2.Text = msname[aaa - 1];
                        bBottTabe__1.Child = txtVartblSatSub__2;
                        Grid.SetColumn(bBottTabe__1, 0);
                        Grid.SetRow(bBottTabe__1, SNOne);
                        Grid.SetColumnSpan(bBottTabe__1, 3);
                        gridTwo.RowDefinitions[SNOne].Height = new GridLength(16 * ScaleY);
                        gridTwo.Children.Add(bBottTabe__1);
                        SNOne += 1;
                    }
                    // Heading and date rows in column two follow the same MonthNo test as in
                    // column one.
                    if (Convert.ToInt32(dr[k1]["MonthNo"]) == 0)
                    {
                        Border bBottTabe__1 = new Border();
                        bBottTabe__1.BorderThickness = new Thickness(0, (0.25), 0, (0.25));
                        bBottTabe__1.BorderBrush = new SolidColorBrush(GlobalState.Palette.Cbl_1F1F1F);
                        bBottTabe__1.HorizontalAlignment = HorizontalAlignment.Stretch;
                        string testYr = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " " + Convert.ToInt32(dr[k1]["Year"]);
                        TextBlock txtVartblSatSub__2 = new TextBlock();
                        txtVartblSatSub__2.FontWeight = FontWeights.Bold;
                        txtVartblSatSub__2.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                        txtVartblSatSub__2.HorizontalAlignment = HorizontalAlignment.Center;
                        txtVartblSatSub__2.VerticalAlignment = VerticalAlignment.Center;
                        Run runn = new Run();
                        runn.Text = "(";
                        runn.FontFamily = FontResources.deftxtFont;
                        runn.FontSize = CellFontSize;
                        txtVartblSatSub__2.Inlines.Add(runn);
                        Run runn1 = new Run();
                        runn1.Text = testYr;
                        runn1.FontFamily = FontResources.clsTribuvanRcChanakya;
                        runn1.FontSize = SmallFontSize2;
                        txtVartblSatSub__2.Inlines.Add(runn1);
                        Run runn2 = new Run();
                        runn2.Text = ")";
                        runn2.FontFamily = FontResources.deftxtFont;
                        runn2.FontSize = CellFontSize;
                        txtVartblSatSub__2.Inlines.Add(runn2);
                        bBottTabe__1.Child = txtVartblSatSub__2;
                        Grid.SetColumn(bBottTabe__1, 0);
                        Grid.SetRow(bBottTabe__1, SNOne);
                        Grid.SetColumnSpan(bBottTabe__1, 3);
                        gridTwo.RowDefinitions[SNOne].Height = new GridLength(16 * ScaleY);
                        gridTwo.Children.Add(bBottTabe__1);
                        SNOne += 1;
                    }
                    else
                    {
                        // Date cells in column two use the same 5-unit left margin and 50/40/70
                        // columns as in column one.
                        Border bBottTabe__1 = new Border();
                        bBottTabe__1.HorizontalAlignment = HorizontalAlignment.Stretch;
                        TextBlock txtVartblSatSub__2 = new TextBlock();
                        txtVartblSatSub__2.Foreground = new SolidColorBrush(GlobalState.Palette.COLOR_MainOrange);
                        txtVartblSatSub__2.Margin = new Thickness(5, 0, 0, 0);
                        txtVartblSatSub__2.HorizontalAlignment = HorizontalAlignment.Left;
                        txtVartblSatSub__2.VerticalAlignment = VerticalAlignment.Center;
                        Run runn = new Run();
                        runn.Text = dr[k1]["FestivalValue"].ToString();
                        runn.FontFamily = FontResources.clsTribuvanRcChanakya;
                        runn.FontSize = SmallFontSize2;
                        txtVartblSatSub__2.Inlines.Add(runn);
                        bBottTabe__1.Child = txtVartblSatSub__2;
                        Grid.SetColumn(bBottTabe__1, 0);
                        Grid.SetRow(bBottTabe__1, SNOne);
                        gridTwo.Children.Add(bBottTabe__1);

                        bBottTabe__1 = new Border();
                        bBottTabe__1.HorizontalAlignment = HorizontalAlignment.Stretch;
                        txtVartblSatSub__2 = new TextBlock();
                        txtVartblSatSub__2.FontSize = SmallFontSize2;
                        txtVartblSatSub__2.Foreground = new SolidColorBrush(GlobalState.Palette.COLOR_MainOrange);
                        txtVartblSatSub__2.FontFamily = FontResources.clsTribuvanRcChanakya;
                        txtVartblSatSub__2.HorizontalAlignment = HorizontalAlignment.Center;
                        txtVartblSatSub__2.VerticalAlignment = VerticalAlignment.Center;
                        // The weekday cell reads Vaar from the row, so every date row of types 4
                        // to 6 needs a Vaar that is a valid index into WeekdayNames.
                        txtVartblSatSub__2.Text = WeekdayNames[Convert.ToInt32(dr[k1]["Vaar"])];
                        bBottTabe__1.Child = txtVartblSatSub__2;
                        Grid.SetColumn(bBottTabe__1, 1);
                        Grid.SetRow(bBottTabe__1, SNOne);
                        gridTwo.Children.Add(bBottTabe__1);

                        bBottTabe__1 = new Border();
                        bBottTabe__1.HorizontalAlignment = HorizontalAlignment.Stretch;
                        txtVartblSatSub__2 = new TextBlock();
                        txtVartblSatSub__2.FontSize = SmallFontSize2;
                        txtVartblSatSub__2.Foreground = new SolidColorBrush(GlobalState.Palette.COLOR_MainOrange);
                        txtVartblSatSub__2.FontFamily = FontResources.clsTribuvanRcChanakya;
                        txtVartblSatSub__2.Margin = new Thickness(5, 0, 0, 0);
                        txtVartblSatSub__2.HorizontalAlignment = HorizontalAlignment.Left;
                        txtVartblSatSub__2.VerticalAlignment = VerticalAlignment.Center;
                        // The day is padded to two digits and followed by a month name taken from
                        // msStateForFast by the 1-based MonthNo.
                        txtVartblSatSub__2.Text = string.Format("{0:D2}", Convert.ToInt32(dr[k1]["Date"])) + " " + msStateForFast[Convert.ToInt32(dr[k1]["MonthNo"]) - 1];
                        bBottTabe__1.Child = txtVartblSatSub__2;
                        Grid.SetColumn(bBottTabe__1, 2);
                        Grid.SetRow(bBottTabe__1, SNOne);
                        gridTwo.Children.Add(bBottTabe__1);

                        SNOne += 1;
                    }
                }
            }


            // The cursor is reset before gridThree is filled, so gridThree starts at its row 0.
            SNOne = 0;

            mainGridR.Children.Add(gridTwo);

            // Column three takes types 7 to 9 into gridThree. SNo9 gave it exactly that many rows.
            for (int ppp = 7; ppp <= 9; ppp++)
            {
                DataRow[] dr = dataTable.Select("FestivalType=" + ppp, "SNo ASC");
                for (int k1 = 0; k1 < dr.Length; k1++)
                {
                    // aaa holds the last type titled in column two when this loop starts, so type
                    // 7 starts with a title.
                    if (aaa != Convert.ToInt32(dr[k1]["FestivalType"]))
                    {
                        aaa = Convert.ToInt32(dr[k1]["FestivalType"]);
                        Border bBottTabe__1 = new Border();
                        bBottTabe__1.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
                        bBottTabe__1.BorderBrush = new SolidColorBrush(GlobalState.Palette.Cbl_1F1F1F);
                        bBottTabe__1.Background = new SolidColorBrush(GlobalState.Palette.Cbl_B4E3E6);
                        bBottTabe__1.HorizontalAlignment = HorizontalAlignment.Stretch;
                        TextBlock txtVartblSatSub__2 = new TextBlock();
                        txtVartblSatSub__2.FontSize = SmallFontSize2;
                        txtVartblSatSub__2.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                        txtVartblSatSub__2.FontFamily = FontResources.clsTribuvanRcChanakya;
                        txtVartblSatSub__2.FontWeight = FontWeights.Bold;
                        txtVartblSatSub__2.HorizontalAlignment = HorizontalAlignment.Center;
                        txtVartblSatSub__2.VerticalAlignment = VerticalAlignment.Center;
                        txtVartblSatSub__2.Text = msname[aaa - 1];
                        bBottTabe__1.Child = txtVartblSatSub__2;
                        Grid.SetColumn(bBottTabe__1, 0);
                        Grid.SetRow(bBottTabe__1, SNOne);
                        Grid.SetColumnSpan(bBottTabe__1, 3);
                        // Writing RowDefinitions[SNOne] needs SNOne to be less than SNo9. This
                        // holds as long as the rows this loop places match the count made for
                        // them.
                        gridThree.RowDefinitions[SNOne].Height = new GridLength(16 * ScaleY);
                        gridThree.Children.Add(bBottTabe__1);
                        SNOne += 1;
                    }
                    if (Convert.ToInt32(dr[k1]["MonthNo"]) == 0)
                    {
                        Border bBottTabe__1 = new Border();
                        bBottTabe__1.BorderThickness = new Thickness(0, (0.25), 0, (0.25));
                        bBottTabe__1.BorderBrush = new SolidColorBrush(GlobalState.Palette.Cbl_1F1F1F);
                        bBottTabe__1.HorizontalAlignment = HorizontalAlignment.Stretch;
                        string testYr = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " " + Convert.ToInt32(dr[k1]["Year"]);
                        TextBlock txtVartblSatSub__2 = new TextBlock();
                        txtVartblSatSub__2.FontWeight = FontWeights.Bold;
                        txtVartblSatSub__2.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                        txtVartblSatSub__2.HorizontalAlignment = HorizontalAlignment.Center;
                        txtVartblSatSub__2.VerticalAlignment = VerticalAlignment.Center;
                        Run runn = new Run();
                        runn.Text = "(";
                        runn.FontFamily = FontResources.deftxtFont;
                        runn.FontSize = CellFontSize;
                        txtVartblSatSub__2.Inlines.Add(runn);
                        Run runn1 = new Run();
                        runn1.Text = testYr;
                        runn1.FontFamily = FontResources.clsTribuvanRcChanakya;
                        runn1.FontSize = SmallFontSize2;
                        txtVartblSatSub__2.Inlines.Add(runn1);
                        Run runn2 = new Run();
                        runn2.Text = ")";
                        runn2.FontFamily = FontResources.deftxtFont;
                        runn2.FontSize = CellFontSize;
                        txtVartblSatSub__2.Inlines.Add(runn2);
                        bBottTabe__1.Child = txtVartblSatSub__2;
                        Grid.SetColumn(bBottTabe__1, 0);
                        Grid.SetRow(bBottTabe__1, SNOne);
                        Grid.SetColumnSpan(bBottTabe__1, 3);
                        gridThree.RowDefinitions[SNOne].Height = new GridLength(16 * ScaleY);
                        gridThree.Children.Add(bBottTabe__1);
                        SNOne += 1;
                    }
                    else
                    {
                        // The date row layout matches columns one and two: name on the left,
                        // weekday centred, day and month on the left.
                        Border bBottTabe__1 = new Border();
                        bBottTabe__1.HorizontalAlignment = HorizontalAlignment.Stretch;
                        TextBlock txtVartblSatSub__2 = new TextBlock();
                        txtVartblSatSub__2.Foreground = new SolidColorBrush(GlobalState.Palette.COLOR_MainOrange);
                        txtVartblSatSub__2.Margin = new Thickness(5, 0, 0, 0);
                        txtVartblSatSub__2.HorizontalAlignment = HorizontalAlignment.Left;
                        txtVartblSatSub__2.VerticalAlignment = VerticalAlignment.Center;
                        Run runn = new Run();
                        runn.Text = dr[k1]["FestivalValue"].ToString();
                        runn.FontFamily = FontResources.clsTribuvanRcChanakya;
                        runn.FontSize = SmallFontSize2;
                        txtVartblSatSub__2.Inlines.Add(runn);
                        bBottTabe__1.Child = txtVartblSatSub__2;
                        Grid.SetColumn(bBottTabe__1, 0);
                        Grid.SetRow(bBottTabe__1, SNOne);
                        gridThree.Children.Add(bBottTabe__1);

                        bBottTabe__1 = new Border();
                        bBottTabe__1.HorizontalAlignment = HorizontalAlignment.Stretch;
                        txtVartblSatSub__2 = new TextBlock();
                        txtVartblSatSub__2.FontSize = SmallFontSize2;
                        txtVartblSatSub__2.Foreground = new SolidColorBrush(GlobalState.Palette.COLOR_MainOrange);
                        txtVartblSatSub__2.FontFamily = FontResources.clsTribuvanRcChanakya;
                        txtVartblSatSub__2.HorizontalAlignment = HorizontalAlignment.Center;
                        txtVartblSatSub__2.VerticalAlignment = VerticalAlignment.Center;
                        txtVartblSatSub__2.Text = WeekdayNames[Convert.ToInt32(dr[k1]["Vaar"])];
                        bBottTabe__1.Child = txtVartblSatSub__2;
                        Grid.SetColumn(bBottTabe__1, 1);
                        Grid.SetRow(bBottTabe__1, SNOne);
                        gridThree.Children.Add(bBottTabe__1);

                        bBottTabe__1 = new Border();
                        bBottTabe__1.HorizontalAlignment = HorizontalAlignment.Stretch;
                        txtVartblSatSub__2 = new TextBlock();
                        txtVartblSatSub__2.FontSize = SmallFontSize2;
                        txtVartblSatSub__2.Foreground = new SolidColorBrush(GlobalState.Palette.COLOR_MainOrange);
                        txtVartblSatSub__2.FontFamily = FontResources.clsTribuvanRcChanakya;
                        txtVartblSatSub__2.Margin = new Thickness(5, 0, 0, 0);
                        txtVartblSatSub__2.HorizontalAlignment = HorizontalAlignment.Left;
                        txtVartblSatSub__2.VerticalAlignment = VerticalAlignment.Center;
                        txtVartblSatSub__2.Text = string.Format("{0:D2}", Convert.ToInt32(dr[k1]["Date"])) + " " + msStateForFast[Convert.ToInt32(dr[k1]["MonthNo"]) - 1];
                        bBottTabe__1.Child = txtVartblSatSub__2;
                        Grid.SetColumn(bBottTabe__1, 2);
                        Grid.SetRow(bBottTabe__1, SNOne);
                        gridThree.Children.Add(bBottTabe__1);

                        SNOne += 1;

                    }
                }
            }


            // Reset before gridFour is filled.
            SNOne = 0;

            mainGridR.Children.Add(gridThree);

            // Column four has only two types. The loop bound of 11 matches the last FestivalType
            // written.
            for (int ppp = 10; ppp <= 11; ppp++)
            {
                DataRow[] dr = dataTable.Select("FestivalType=" + ppp, "SNo ASC");
                for (int k1 = 0; k1 < dr.Length; k1++)
                {
                    // aaa is 9 from column three, or lower if later fasts had no rows, so type 10
                    // gets its title here.
                    if (aaa != Convert.ToInt32(dr[k1]["FestivalType"]))
                    {
                        aaa = Convert.ToInt32(dr[k1]["FestivalType"]);
                        Border bBottTabe__1 = new Border();
                        bBottTabe__1.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
                        bBottTabe__1.BorderBrush = new SolidColorBrush(GlobalState.Palette.Cbl_1F1F1F);
                        bBottTabe__1.Background = new SolidColorBrush(GlobalState.Palette.Cbl_B4E3E6);
                        bBottTabe__1.HorizontalAlignment = HorizontalAlignment.Stretch;
                        TextBlock txtVartblSatSub__2 = new TextBlock();
                        txtVartblSatSub__2.FontSize = SmallFontSize2;
                        txtVartblSatSub__2.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                        txtVartblSatSub__2.FontFamily = FontResources.clsTribuvanRcChanakya;
                        txtVartblSatSub__2.FontWeight = FontWeights.Bold;
                        txtVartblSatSub__2.HorizontalAlignment = HorizontalAlignment.Center;
                        txtVartblSatSub__2.VerticalAlignment = VerticalAlignment.Center;
                        txtVartblSatSub__2.Text = msname[aaa - 1];
                        bBottTabe__1.Child = txtVartblSatSub__2;
                        Grid.SetColumn(bBottTabe__1, 0);
                        Grid.SetRow(bBottTabe__1, SNOne);
                        Grid.SetColumnSpan(bBottTabe__1, 3);
                        // gridFour has SNo1 rows. Its title and heading rows get the same fixed 16
                        // × ScaleY height as in the other grids.
                        gridFour.RowDefinitions[SNOne].Height = new GridLength(16 * ScaleY);
                        gridFour.Children.Add(bBottTabe__1);
                        SNOne += 1;
                    }
                    if (Convert.ToInt32(dr[k1]["MonthNo"]) == 0)
                    {
                        Border bBottTabe__1 = new Border();
                        bBottTabe__1.BorderThickness = new Thickness(0, (0.25), 0, (0.25));
                        bBottTabe__1.BorderBrush = new SolidColorBrush(GlobalState.Palette.Cbl_1F1F1F);
                        bBottTabe__1.HorizontalAlignment = HorizontalAlignment.Stretch;
                        string testYr = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " " + Convert.ToInt32(dr[k1]["Year"]);
                        TextBlock txtVartblSatSub__2 = new TextBlock();
                        txtVartblSatSub__2.FontWeight = FontWeights.Bold;
                        txtVartblSatSub__2.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                        txtVartblSatSub__2.HorizontalAlignment = HorizontalAlignment.Center;
                        txtVartblSatSub__2.VerticalAlignment = VerticalAlignment.Center;
                        Run runn = new Run();
                        runn.Text = "(";
                        runn.FontFamily = FontResources.deftxtFont;
                        runn.FontSize = CellFontSize;
                        txtVartblSatSub__2.Inlines.Add(runn);
                        Run runn1 = new Run();
                        runn1.Text = testYr;
                        runn1.FontFamily = FontResources.clsTribuvanRcChanakya;
                        runn1.FontSize = SmallFontSize2;
                        txtVartblSatSub__2.Inlines.Add(runn1);
                        Run runn2 = new Run();
                        runn2.Text = ")";
                        runn2.FontFamily = FontResources.deftxtFont;
                        runn2.FontSize = CellFontSize;
                        txtVartblSatSub__2.Inlines.Add(runn2);
                        bBottTabe__1.Child = txtVartblSatSub__2;
                        Grid.SetColumn(bBottTabe__1, 0);
                        Grid.SetRow(bBottTabe__1, SNOne);
                        Grid.SetColumnSpan(bBottTabe__1, 3);
                        gridFour.RowDefinitions[SNOne].Height = new GridLength(16 * ScaleY);
                        gridFour.Children.Add(bBottTabe__1);
                        SNOne += 1;
                    }
                    else
                    {
                        // The date row layout is the same as in the other grids, apart from the
                        // smaller margin noted below.
                        Border bBottTabe__1 = new Border();
                        bBottTabe__1.HorizontalAlignment = HorizontalAlignment.Stretch;
                        TextBlock txtVartblSatSub__2 = new TextBlock();
                        txtVartblSatSub__2.Foreground = new SolidColorBrush(GlobalState.Palette.COLOR_MainOrange);
                        // The fourth column uses a 3-unit left margin instead of 5, in step with
                        // its 60/40/60 widths.
                        txtVartblSatSub__2.Margin = new Thickness(3, 0, 0, 0);
                        txtVartblSatSub__2.HorizontalAlignment = HorizontalAlignment.Left;
                        txtVartblSatSub__2.VerticalAlignment = VerticalAlignment.Center;
                        Run runn = new Run();
                        runn.Text = dr[k1]["FestivalValue"].ToString();
                        runn.FontFamily = FontResources.clsTribuvanRcChanakya;
                        runn.FontSize = SmallFontSize2;
                        txtVartblSatSub__2.Inlines.Add(runn);
                        bBottTabe__1.Child = txtVartblSatSub__2;
                        Grid.SetColumn(bBottTabe__1, 0);
                        Grid.SetRow(bBottTabe__1, SNOne);
                        gridFour.Children.Add(bBottTabe__1);

                        bBottTabe__1 = new Border();
                        bBottTabe__1.HorizontalAlignment = HorizontalAlignment.Stretch;
                        txtVartblSatSub__2 = new TextBlock();
                        txtVartblSatSub__2.FontSize = SmallFontSize2;
                        txtVartblSatSub__2.Foreground = new SolidColorBrush(GlobalState.Palette.COLOR_MainOrange);
                        txtVartblSatSub__2.FontFamily = FontResources.clsTribuvanRcChanakya;
                        txtVartblSatSub__2.HorizontalAlignment = HorizontalAlignment.Center;
                        txtVartblSatSub__2.VerticalAlignment = VerticalAlignment.Center;
                        // The weekday sits in the middle 40-unit column, which has the same width
                        // in all four grids.
                        txtVartblSatSub__2.Text = WeekdayNames[Convert.ToInt32(dr[k1]["Vaar"])];
                        bBottTabe__1.Child = txtVartblSatSub__2;
                        Grid.SetColumn(bBottTabe__1, 1);
                        Grid.SetRow(bBottTabe__1, SNOne);
                        gridFour.Children.Add(bBottTabe__1);

                        bBottTabe__1 = new Border();
                        bBottTabe__1.HorizontalAlignment = HorizontalAlignment.Stretch;
                        txtVartblSatSub__2 = new TextBlock();
                        txtVartblSatSub__2.FontSize = SmallFontSize2;
                        txtVartblSatSub__2.Foreground = new SolidColorBrush(GlobalState.Palette.COLOR_MainOrange);
                        txtVartblSatSub__2.FontFamily = FontResources.clsTribuvanRcChanakya;
                        txtVartblSatSub__2.Margin = new Thickness(3, 0, 0, 0);
                        txtVartblSatSub__2.HorizontalAlignment = HorizontalAlignment.Left;
                        txtVartblSatSub__2.VerticalAlignment = VerticalAlignment.Center;
                        // The day and month sit in the 60-unit right column of gridFour, narrower
                        // than the 70-unit column in the other grids.
                        txtVartblSatSub__2.Text = string.Format("{0:D2}", Convert.ToInt32(dr[k1]["Date"])) + " " + msStateForFast[Convert.ToInt32(dr[k1]["MonthNo"]) - 1];
                        bBottTabe__1.Child = txtVartblSatSub__2;
                        Grid.SetColumn(bBottTabe__1, 2);
                        Grid.SetRow(bBottTabe__1, SNOne);
                        gridFour.Children.Add(bBottTabe__1);
                        SNOne += 1;
                    }
                }
            }


            // The cursor is reset once more after the last grid.
            SNOne = 0;

            // gridFour is the last inner grid added. Everything added to mainGridR after this
            // point is a rule drawn on top of the grids.
            mainGridR.Children.Add(gridFour);





            // The first Border is replaced at once; only the second instance is configured and
            // added.
            Border outeregapline__1 = new Border();
            outeregapline__1 = new Border();
            outeregapline__1.BorderThickness = new Thickness(0, 1, 0, 0);
            // BorderRadius rounds the corners of this rule, just as it does for the outer border
            // further down.
            outeregapline__1.CornerRadius = new CornerRadius(BorderRadius);
            outeregapline__1.BorderBrush = new SolidColorBrush(GlobalState.Palette.Cbl_1F1F1F);
            outeregapline__1.HorizontalAlignment = HorizontalAlignment.Stretch;
            outeregapline__1.VerticalAlignment = VerticalAlignment.Top;
            // Top rule on row 2, the first row of the column grids.
            Grid.SetRow(outeregapline__1, 2);
            Grid.SetColumn(outeregapline__1, 0);
            Grid.SetColumnSpan(outeregapline__1, colSpan);
            // The top rule spans all colSpan columns, so it runs across all four inner grids.
            mainGridR.Children.Add(outeregapline__1);

            outeregapline__1 = new Border();
            outeregapline__1.BorderThickness = new Thickness(0, 0, 0, 1);
            outeregapline__1.CornerRadius = new CornerRadius(BorderRadius);
            outeregapline__1.BorderBrush = new SolidColorBrush(GlobalState.Palette.Cbl_1F1F1F);
            outeregapline__1.HorizontalAlignment = HorizontalAlignment.Stretch;
            outeregapline__1.VerticalAlignment = VerticalAlignment.Bottom;
            // k is 2 here, so this bottom rule sits on row 1, below the title.
            Grid.SetRow(outeregapline__1, k - 1);
            Grid.SetColumn(outeregapline__1, 0);
            Grid.SetColumnSpan(outeregapline__1, colSpan);
            mainGridR.Children.Add(outeregapline__1);
            // A right-edge line on each of the four columns draws the dividers between columns and
            // the right edge of the last one.
            int[] gaplist = new int[] { 0, 1, 2, 3 };
            for (int g = 0; g < gaplist.Length; g++)
            {
                outeregapline__1 = new Border();
                // The border has only its left side set, but it is aligned Right and has no child.
                // It collapses to 1 unit wide at the column's right edge, so its left line falls
                // on that edge.
                outeregapline__1.BorderThickness = new Thickness(1, 0, 0, 0);
                outeregapline__1.BorderBrush = new SolidColorBrush(GlobalState.Palette.Cbl_1F1F1F);
                outeregapline__1.HorizontalAlignment = HorizontalAlignment.Right;
                outeregapline__1.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(outeregapline__1, 2);
                Grid.SetColumn(outeregapline__1, gaplist[g]);
                // RowSpan is k - 1, which is 1 while k is 2, so the dividers cover only the row of
                // column grids.
                Grid.SetRowSpan(outeregapline__1, k - 1);
                mainGridR.Children.Add(outeregapline__1);
            }
            // Without the outer border, separate left, right and bottom lines are drawn instead.
            if (!BordersEnabled)
            {
                outeregapline__1 = new Border();
                outeregapline__1.BorderThickness = new Thickness(1, 0, 0, 0);
                outeregapline__1.BorderBrush = new SolidColorBrush(GlobalState.Palette.Cbl_1F1F1F);
                outeregapline__1.HorizontalAlignment = HorizontalAlignment.Right;
                outeregapline__1.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(outeregapline__1, 2);
                // Column 5 is past the four defined columns; WPF places an out-of-range
                // Grid.Column in the last column, so this line falls on the right edge.
                Grid.SetColumn(outeregapline__1, 5);
                // k + 1 is 3, so a span starting at row 2 reaches past the grid's three rows. WPF
                // clamps a span to the rows that exist, so the line covers row 2.
                Grid.SetRowSpan(outeregapline__1, k + 1);
                mainGridR.Children.Add(outeregapline__1);

                // This left edge line mirrors the right one: it is aligned Left in column 0 and
                // uses the same row and span.
                outeregapline__1 = new Border();
                outeregapline__1.BorderThickness = new Thickness(1, 0, 0, 0);
                outeregapline__1.BorderBrush = new SolidColorBrush(GlobalState.Palette.Cbl_1F1F1F);
                outeregapline__1.HorizontalAlignment = HorizontalAlignment.Left;
                outeregapline__1.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(outeregapline__1, 2);
                Grid.SetColumn(outeregapline__1, 0);
                Grid.SetRowSpan(outeregapline__1, k + 1);
                mainGridR.Children.Add(outeregapline__1);

                // The bottom rule sits on row k, the row of inner grids. Its bottom edge is
                // aligned with the bottom of the page body.
                outeregapline__1 = new Border();
                outeregapline__1.BorderThickness = new Thickness(0, 0, 0, 1);
                outeregapline__1.CornerRadius = new CornerRadius(BorderRadius);
                outeregapline__1.BorderBrush = new SolidColorBrush(GlobalState.Palette.Cbl_1F1F1F);
                outeregapline__1.HorizontalAlignment = HorizontalAlignment.Stretch;
                outeregapline__1.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(outeregapline__1, k);
                Grid.SetColumn(outeregapline__1, 0);
                Grid.SetColumnSpan(outeregapline__1, colSpan);
                mainGridR.Children.Add(outeregapline__1);
            }
            // outereddge wraps mainGridR whatever the value of BordersEnabled. The test below only
            // decides whether it draws a frame.
            Border outereddge = new Border();
            // The outer border gets thickness only when BordersEnabled is set. Otherwise it
            // stays an empty wrapper, so the tree shape does not depend on the setting.
            if (BordersEnabled)
            {
                outereddge.BorderThickness = new Thickness(1, 1, 1, 1);
                outereddge.BorderBrush = new SolidColorBrush(GlobalState.Palette.Cbl_1F1F1F);
                outereddge.CornerRadius = new CornerRadius(BorderRadius);
            }

            // With i3 equal to 1, the call below passes 2, 2 and k, which is 2, so every row
            // argument is 2.
            int i3 = 1;
            // Horizontal rules start at row 2 and run to k. Vertical rules are added through
            // AddVerticalRulesAt.
            AddRangeRowRules(ref mainGridR, 2, i3 + 1, k);
            // SNTwo is passed as 1, together with the column list { 0, 2, 4 } and k, to
            // AddVerticalRulesAt.
            int SNTwo = 1;
            // Index 0 keeps its default of 0, so the array passed is { 0, 2, 4 }.
            int[] twoAndthere = new int[3];
            twoAndthere[1] = 2;
            twoAndthere[2] = 4;
            // Both rule helpers take mainGridR by ref. They run after all the inner grids and the
            // hand-drawn lines have been added, so what they add is placed last in Children.
            AddVerticalRulesAt(ref mainGridR, SNTwo, twoAndthere, k);

            // The nesting from the outside in is Page, MaingridA, viewbox7, outereddge, then
            // mainGridR. Only the top of this chain is added to Page.
            outereddge.Child = mainGridR;

            // The Viewbox with Stretch.Uniform scales the whole fixed-size grid to fit MaingridA,
            // keeping its proportions.
            viewbox7.Child = outereddge;
            // The Viewbox gets its child before it joins MaingridA, so the whole scaled tree is
            // complete when it is attached.
            MaingridA.Children.Add(viewbox7);

            // Adding MaingridA to Page is what places the finished Masik Vrat layout on the page.
            // Everything above only builds the detached tree.
            Page.Children.Add(MaingridA);


            // Cleared only after the page has been built, as the last step.
            GlobalFunction.ActiveSet = null;
        }
    }
}
