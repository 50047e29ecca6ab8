/*
 * Computes the start dates of lunar months over roughly a year from a given day number.
 * CalculateTransit finds moon transits, which are then compared with sunset, and in one variant
 * also with moonset. Both calendar methods rebuild the shared FestivalMatches table and return at
 * once when the day's sunrise falls outside the span of two Panchang database rows. Found dates
 * become rows that are sorted, filtered for duplicates and copied into five parallel hashtables
 * keyed 0, 1, 2 and so on. When FirstMonthCalc is false, the search starts from MyDayNum and the
 * month after StartMuslimMonth, so a caller can feed back the day number and month an earlier call
 * returned. A third method uses CalcPlanetTransits to count the days since body 2 entered its
 * current 30-degree sign.
 */
using DallaRa;
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Resources;

namespace DallaRa
{
  public partial class Panchang
  {
    /// <summary>
    /// Finds the start date of each lunar month from the moment the moon reaches transitDegree and
    /// transitDegree + 12, compared with two consecutive sunsets. Fills the out tables with the
    /// months that fall in the accepted range. Returns the last day number reached and
    /// passes the month it reached back through StartMuslimMonth.
    /// </summary>
    public double PanchangMuslimCalendar_2(double MyDayNum, string PanchangFestivals, ref byte StartMuslimMonth, bool FirstMonthCalc, out Hashtable strFestival, out Hashtable strDate, out Hashtable strFestivalEventVal, out Hashtable strFestivalType, out Hashtable strFestivalVaar, byte langcode)
    {
      // The out tables are created before the try block because C# requires every out parameter to
      // be assigned before any return, including the early returns and the path through the empty
      // catch. A caller that hits an early return gets five empty tables.
      strFestival = new Hashtable();
      strDate = new Hashtable();
      strFestivalEventVal = new Hashtable();
      strFestivalType = new Hashtable();
      strFestivalVaar = new Hashtable();
      // FestivalMatches is instance state that both calendar methods replace on each call, so rows
      // from any earlier call are discarded.
      this.FestivalMatches = new DataTable();
      this.FestivalMatches.Columns.AddRange(new DataColumn[9]
      {
        new DataColumn("ValType", typeof (int)),
        new DataColumn("WeekVal", typeof (string)),
        new DataColumn("Day", typeof (int)),
        new DataColumn("Month", typeof (int)),
        new DataColumn("Year", typeof (int)),
        new DataColumn("JD", typeof (int)),
        new DataColumn("Extype", typeof (string)),
        new DataColumn("MonthVal", typeof (string)),
        new DataColumn("FestivalType", typeof (string))
      });
      // festivalIndex is 0 here and doubles as the early-return value. monthNumber and dayNum stay
      // 0 if an exception is thrown before they are set, and they are what the end of the method
      // hands back.
      int festivalIndex = 0;
      int monthNumber = 0;
      double dayNum = 0.0;
      try
      {
        TmType SOLAR_DEFAULT_TIME = new TmType();
        // The same parsed TmType is passed to every Days call below, so each date becomes a day
        // number in the same way.
        SOLAR_DEFAULT_TIME.StrToTmType("NOON;;;0;0;0;;;;1;1.0000;1.0000;0.0000;0.00");
        Astronomy astronomy = new Astronomy();
        double sunRise = astronomy.SunRise(MyDayNum);
        string query = "SELECT JD from Panchang WHERE WeekVal=0 AND ValType=8 AND Extype=0";
        // Reads the JD of the Panchang row with ValType 8 and Extype 0; Extype 48 below gives the
        // other bound. A day whose sunrise lies outside the sunrise span of these two rows returns
        // 0 at once, with empty tables and StartMuslimMonth unchanged.
        double firstSunRise = Convert.ToDouble(DBModule.GetExecuteScalar(query, GlobalFunction.sds_main_db, true));
        firstSunRise = astronomy.SunRise(firstSunRise);
        if (sunRise < firstSunRise)
          return festivalIndex;
        query = "SELECT JD from Panchang WHERE WeekVal=0 AND ValType=8 AND Extype=48";
        double lastSunRise = Convert.ToDouble(DBModule.GetExecuteScalar(query, GlobalFunction.sds_main_db, true));
        lastSunRise = astronomy.SunRise(lastSunRise);
        if (sunRise > lastSunRise)
          return festivalIndex;
        FillSubEvents(PanchangFestivals, langcode);
        DtType MyDate = new DtType();
        // These globals are set on every call; Lmt1 becomes 12964 - 2000 = 10964.
        GlobalFunction.Lmt = 12964.0;
        GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000.0;
        MyDate.NumToDateType(MyDayNum);
        DateTime time = new DateTime(MyDate.Year, MyDate.Month, MyDate.Day);
        // rangeStart and rangeEnd limit the rows kept to one year, inclusive. For example, input
        // 15/03/2024 gives 15/03/2024 to 14/03/2025.
        DateTime startDate = time.AddDays(-2.0);
        DateTime rangeStart = new DateTime(MyDate.Year, MyDate.Month, MyDate.Day);
        time = new DateTime(MyDate.Year, MyDate.Month, MyDate.Day);
        time = time.AddYears(1);
        DateTime rangeEnd = time.AddDays(-1.0);
        MyDate.Day = startDate.Day;
        MyDate.Month = startDate.Month;
        MyDate.Year = startDate.Year;
        strFestival = new Hashtable();
        strDate = new Hashtable();
        strFestivalEventVal = new Hashtable();
        strFestivalType = new Hashtable();
        SOLAR_DEFAULT_TIME.StrToTmType("NOON;;;0;0;0;;;;1;1.0000;1.0000;0.0000;0.00");
        string Tithi = string.Empty;
        this.BinaryFileRow = 0;
        // transitDegree is 2 × 12 = 24. Each month start is judged from the transit at 24 and a
        // second one at 36, both found by CalculateTransit, whose result is used as a day number.
        double transitSpan = 2.0;
        double transitDegree = transitSpan * 12.0;
        // With firstShift 1, secondShift 2 and dayOffset 0, the three placement cases below shift
        // the date reached by 0, 0 and 1 day.
        int firstShift = 1;
        int secondShift = 2;
        int dayOffset = 0;
        int firstMonth = 0;
        int lunation = 0;
        double transitStart = 0.0;
        double transitEnd = 0.0;
        double sunSetToday = 0.0;
        double sunSetNextDay = 0.0;
        DataRow row;
        if (FirstMonthCalc)
        {
          dayNum = MyDayNum;
          // Convert.ToInt32 rounds rather than truncates. Example: dayNum 10000 gives 338.63,
          // rounded to 339, plus 17049 gives 17388; 17388 mod 12 is 0, so firstMonth is 1.
          lunation = Convert.ToInt32(dayNum / 29.531) + 9 + 17040;
          firstMonth = Convert.ToInt32(Astronomy.Modulo((double) lunation, 12.0)) + 1;
          transitStart = CalculateTransit(dayNum, transitDegree, 3, 1);
          dayNum = transitStart;
          MyDate.NumToDateType(transitStart);
          transitEnd = CalculateTransit(transitStart, transitDegree + 12.0, 3, 1);
          // Walks forward one date at a time until the two transits can be placed against this
          // date's sunset and the next. Each pass refreshes the instance field CurrentSunRise for
          // the date under test.
          while (true)
          {
            this.CurrentSunRise = astronomy.SunRise(astronomy.Days(MyDate, SOLAR_DEFAULT_TIME));
            sunSetToday = astronomy.SunSet(astronomy.Days(MyDate, SOLAR_DEFAULT_TIME));
            sunSetNextDay = astronomy.SunSet(sunSetToday + 1.0);
            // Case one: the first transit comes before today's sunset and the second before the
            // next sunset, so the month starts on this date.
            if (transitStart < sunSetToday && transitEnd < sunSetNextDay)
            {
              time = new DateTime(MyDate.Year, MyDate.Month, MyDate.Day);
              time = time.AddDays((double) dayOffset);
              MyDate.StrToDtType(time.ToString("dd/MM/yyyy"));
              // A row is kept only if the date lies inside rangeStart..rangeEnd. The walk stops
              // either way, so an out-of-range month is skipped.
              if (rangeStart.CompareTo(time) <= 0 && rangeEnd.CompareTo(time) >= 0)
              {
                row = this.FestivalMatches.NewRow();
                row["ValType"] = 1;
                row["WeekVal"] = "1";
                // JD holds the sunrise day number shifted by dZone/360 minus one, reduced modulo 7
                // and truncated; strFestivalVaar receives it later. Extype is lunation mod 12 and
                // MonthVal is lunation / 12 with integer division, so 17388 gives 0 and 1449.
                row["JD"] = (int) Astronomy.Modulo(astronomy.SunRise(astronomy.Days(MyDate, SOLAR_DEFAULT_TIME)) + GlobalFunction.ActiveSet.dZone / 360.0 - 1.0, 7.0);
                row["Day"] = MyDate.Day;
                row["Month"] = MyDate.Month;
                row["Year"] = MyDate.Year;
                row["Extype"] = Astronomy.Modulo((double) lunation, 12.0);
                row["MonthVal"] = Convert.ToInt32(lunation / 12);
                row["FestivalType"] = 100;
                this.FestivalMatches.Rows.Add(row);
              }
              break;
            }
            // Case two: the first transit comes before today's sunset but the second after the
            // next sunset. With firstShift 1 the date stays the same, as in case one.
            if (transitStart < sunSetToday && transitEnd > sunSetNextDay)
            {
              time = new DateTime(MyDate.Year, MyDate.Month, MyDate.Day);
              time = time.AddDays((double) (firstShift - 1));
              time = time.AddDays((double) dayOffset);
              MyDate.StrToDtType(time.ToString("dd/MM/yyyy"));
              if (rangeStart.CompareTo(time) <= 0 && rangeEnd.CompareTo(time) >= 0)
              {
                row = this.FestivalMatches.NewRow();
                row["ValType"] = 1;
                row["WeekVal"] = "1";
                row["JD"] = (int) Astronomy.Modulo(astronomy.SunRise(astronomy.Days(MyDate, SOLAR_DEFAULT_TIME)) + GlobalFunction.ActiveSet.dZone / 360.0 - 1.0, 7.0);
                row["Day"] = MyDate.Day;
                row["Month"] = MyDate.Month;
                row["Year"] = MyDate.Year;
                row["Extype"] = Astronomy.Modulo((double) lunation, 12.0);
                row["MonthVal"] = Convert.ToInt32(lunation / 12);
                row["FestivalType"] = 100;
                this.FestivalMatches.Rows.Add(row);
              }
              break;
            }
            // Only when both transits fall after their sunsets does the date advance. Exact
            // equality, or a first transit after sunset with the second before the next sunset,
            // ends the walk.
            if (!(transitStart > sunSetToday) || !(transitEnd > sunSetNextDay))
              break;
            time = new DateTime(MyDate.Year, MyDate.Month, MyDate.Day);
            time = time.AddDays(1.0);
            MyDate.StrToDtType(time.ToString("dd/MM/yyyy"));
          }
          // Only a break from the line above can satisfy this, because cases one and two need
          // transitStart before sunset. The month then starts one day later (secondShift - 1 = 1).
          if (transitStart > sunSetToday && transitEnd < sunSetNextDay)
          {
            time = new DateTime(MyDate.Year, MyDate.Month, MyDate.Day);
            time = time.AddDays((double) (secondShift - 1));
            time = time.AddDays((double) dayOffset);
            MyDate.StrToDtType(time.ToString("dd/MM/yyyy"));
            if (rangeStart.CompareTo(time) <= 0 && rangeEnd.CompareTo(time) >= 0)
            {
              row = this.FestivalMatches.NewRow();
              row["ValType"] = 1;
              row["WeekVal"] = "1";
              row["JD"] = (int) Astronomy.Modulo(astronomy.SunRise(astronomy.Days(MyDate, SOLAR_DEFAULT_TIME)) + GlobalFunction.ActiveSet.dZone / 360.0 - 1.0, 7.0);
              row["Day"] = MyDate.Day;
              row["Month"] = MyDate.Month;
              row["Year"] = MyDate.Year;
              row["Extype"] = Astronomy.Modulo((double) lunation, 12.0);
              row["MonthVal"] = Convert.ToInt32(lunation / 12);
              row["FestivalType"] = 100;
              this.FestivalMatches.Rows.Add(row);
            }
          }
        }
        if (!FirstMonthCalc)
        {
          // Continuing run: the search starts 27 days after MyDayNum and begins with the month
          // after StartMuslimMonth, so 12 gives 1 and 5 gives 6.
          dayNum = MyDayNum + 27.0;
          monthNumber = Convert.ToInt32(Astronomy.Modulo((double) StartMuslimMonth, 12.0) + 1.0);
        }
        else
        {
          // First run: the loop starts at the month after firstMonth, and the next search begins
          // 27 days after the transit just found.
          monthNumber = Convert.ToInt32(Astronomy.Modulo((double) firstMonth, 12.0) + 1.0);
          dayNum += 27.0;
        }
        // Runs 13 - monthNumber times. monthNumber moves in step with month and ends at 12, so a
        // later call that is passed 12 starts again at month 1.
        for (int month = monthNumber; month <= 12; ++month)
        {
          // lunation comes from the search start before the transit, whereas
          // PanchangMuslimCalendar takes it from the transit itself.
          lunation = Convert.ToInt32(dayNum / 29.531) + 9 + 17040;
          transitStart = CalculateTransit(dayNum, transitDegree, 3, 1);
          // dayNum now holds the transit, so the 27-day step below counts from it. After the last
          // month the method returns this transit's day number.
          dayNum = transitStart;
          MyDate.NumToDateType(transitStart);
          transitEnd = CalculateTransit(transitStart, transitDegree + 12.0, 3, 1);
          while (true)
          {
            this.CurrentSunRise = astronomy.SunRise(astronomy.Days(MyDate, SOLAR_DEFAULT_TIME));
            sunSetToday = astronomy.SunSet(astronomy.Days(MyDate, SOLAR_DEFAULT_TIME));
            sunSetNextDay = astronomy.SunSet(sunSetToday + 1.0);
            if (transitStart < sunSetToday && transitEnd < sunSetNextDay)
            {
              time = new DateTime(MyDate.Year, MyDate.Month, MyDate.Day);
              time = time.AddDays((double) dayOffset);
              MyDate.StrToDtType(time.ToString("dd/MM/yyyy"));
              if (rangeStart.CompareTo(time) <= 0 && rangeEnd.CompareTo(time) >= 0)
              {
                row = this.FestivalMatches.NewRow();
                row["ValType"] = 1;
                row["WeekVal"] = "1";
                row["JD"] = (int) Astronomy.Modulo(astronomy.SunRise(astronomy.Days(MyDate, SOLAR_DEFAULT_TIME)) + GlobalFunction.ActiveSet.dZone / 360.0 - 1.0, 7.0);
                row["Day"] = MyDate.Day;
                row["Month"] = MyDate.Month;
                row["Year"] = MyDate.Year;
                row["Extype"] = Astronomy.Modulo((double) lunation, 12.0);
                row["MonthVal"] = Convert.ToInt32(lunation / 12);
                row["FestivalType"] = 100;
                this.FestivalMatches.Rows.Add(row);
              }
              break;
            }
            if (transitStart < sunSetToday && transitEnd > sunSetNextDay)
            {
              time = new DateTime(MyDate.Year, MyDate.Month, MyDate.Day);
              time = time.AddDays((double) (firstShift - 1));
              time = time.AddDays((double) dayOffset);
              MyDate.StrToDtType(time.ToString("dd/MM/yyyy"));
              if (rangeStart.CompareTo(time) <= 0 && rangeEnd.CompareTo(time) >= 0)
              {
                row = this.FestivalMatches.NewRow();
                row["ValType"] = 1;
                row["WeekVal"] = "1";
                row["JD"] = (int) Astronomy.Modulo(astronomy.SunRise(astronomy.Days(MyDate, SOLAR_DEFAULT_TIME)) + GlobalFunction.ActiveSet.dZone / 360.0 - 1.0, 7.0);
                row["Day"] = MyDate.Day;
                row["Month"] = MyDate.Month;
                row["Year"] = MyDate.Year;
                row["Extype"] = Astronomy.Modulo((double) lunation, 12.0);
                row["MonthVal"] = Convert.ToInt32(lunation / 12);
                row["FestivalType"] = 100;
                this.FestivalMatches.Rows.Add(row);
              }
              break;
            }
            if (!(transitStart > sunSetToday) || !(transitEnd > sunSetNextDay))
              break;
            time = new DateTime(MyDate.Year, MyDate.Month, MyDate.Day);
            time = time.AddDays(1.0);
            MyDate.StrToDtType(time.ToString("dd/MM/yyyy"));
          }
          if (transitStart > sunSetToday && transitEnd < sunSetNextDay)
          {
            time = new DateTime(MyDate.Year, MyDate.Month, MyDate.Day);
            time = time.AddDays((double) (secondShift - 1));
            time = time.AddDays((double) dayOffset);
            MyDate.StrToDtType(time.ToString("dd/MM/yyyy"));
            if (rangeStart.CompareTo(time) <= 0 && rangeEnd.CompareTo(time) >= 0)
            {
              row = this.FestivalMatches.NewRow();
              row["ValType"] = 1;
              row["WeekVal"] = "1";
              row["JD"] = (int) Astronomy.Modulo(astronomy.SunRise(astronomy.Days(MyDate, SOLAR_DEFAULT_TIME)) + GlobalFunction.ActiveSet.dZone / 360.0 - 1.0, 7.0);
              row["Day"] = MyDate.Day;
              row["Month"] = MyDate.Month;
              row["Year"] = MyDate.Year;
              row["Extype"] = Astronomy.Modulo((double) lunation, 12.0);
              row["MonthVal"] = Convert.ToInt32(lunation / 12);
              row["FestivalType"] = 100;
              this.FestivalMatches.Rows.Add(row);
            }
          }
          // On month 12 neither counter moves, which leaves dayNum on the final transit.
          if (month < 12)
          {
            monthNumber = Convert.ToInt32(Astronomy.Modulo((double) monthNumber, 12.0) + 1.0);
            dayNum += 27.0;
            lunation = Convert.ToInt32(dayNum / 29.531) + 9 + 17040;
          }
        }
        DtType currentDate = new DtType();
        currentDate.NumToDateType(MyDayNum);
        festivalIndex = 0;
        Tithi = string.Empty;
        // All rows inside the accepted range are kept, sorted by year, month and day.
        DataRow[] rows = this.FestivalMatches.Select(string.Empty, "Year,Month,Day");
        string dateText = string.Empty;
        // Select with an empty filter returns every row, sorted by date. A row is copied unless
        // its Extype value and its date text are both already present, even in different entries.
        // Kept rows get consecutive keys in all five tables.
        for (int index = 0; index < rows.Length; ++index)
        {
          Tithi = rows[index]["Extype"].ToString();
          dateText = string.Format("{0:00}/{1:00}/{2:0000}", Convert.ToInt32(rows[index]["Day"]), Convert.ToInt32(rows[index]["Month"]), Convert.ToInt32(rows[index]["Year"]));
          // Example: saved entries Extype 3 on 01/02/2024 and Extype 4 on 02/03/2024 cause a row
          // with Extype 3 on 02/03/2024 to be skipped.
          if (!strFestival.ContainsValue(Tithi) || !strDate.ContainsValue(dateText))
          {
            strFestival.Add(festivalIndex, Tithi);
            strDate.Add(festivalIndex, dateText);
            strFestivalEventVal.Add(festivalIndex, rows[index]["MonthVal"].ToString());
            strFestivalType.Add(festivalIndex, rows[index]["FestivalType"].ToString());
            strFestivalVaar.Add(festivalIndex, rows[index]["JD"].ToString());
            ++festivalIndex;
          }
        }
      }
      catch (Exception ex)
      {
      }
      // Reached after the try block completes or the empty catch swallows an exception; the tables
      // keep whatever was written. After a full loop StartMuslimMonth becomes 12, but 0 if the
      // exception came before monthNumber was set.
      StartMuslimMonth = (byte) monthNumber;
      return dayNum;
    }

    /// <summary>
    /// Has the same out tables, bounds check and return values as PanchangMuslimCalendar_2. Each
    /// month start here comes from one transit at 8 degrees tested against sunset and moonset,
    /// searches step 15 days, and there is no one-year range filter.
    /// </summary>
    public double PanchangMuslimCalendar(double MyDayNum, string PanchangFestivals, ref byte StartMuslimMonth, bool FirstMonthCalc, out Hashtable strFestival, out Hashtable strDate, out Hashtable strFestivalEventVal, out Hashtable strFestivalType, out Hashtable strFestivalVaar, byte langcode)
    {
      strFestival = new Hashtable();
      strDate = new Hashtable();
      strFestivalEventVal = new Hashtable();
      strFestivalType = new Hashtable();
      strFestivalVaar = new Hashtable();
      this.FestivalMatches = new DataTable();
      this.FestivalMatches.Columns.AddRange(new DataColumn[9]
      {
        new DataColumn("ValType", typeof (int)),
        new DataColumn("WeekVal", typeof (string)),
        new DataColumn("Day", typeof (int)),
        new DataColumn("Month", typeof (int)),
        new DataColumn("Year", typeof (int)),
        new DataColumn("JD", typeof (int)),
        new DataColumn("Extype", typeof (string)),
        new DataColumn("MonthVal", typeof (string)),
        new DataColumn("FestivalType", typeof (string))
      });
      int festivalIndex = 0;
      string Tithi = string.Empty;
      int monthNumber = 0;
      double dayNum = 0.0;
      try
      {
        TmType SOLAR_DEFAULT_TIME = new TmType();
        SOLAR_DEFAULT_TIME.StrToTmType("NOON;;;0;0;0;;;;1;1.0000;1.0000;0.0000;0.00");
        Astronomy astronomy = new Astronomy();
        double sunRise = astronomy.SunRise(MyDayNum);
        string query = "SELECT JD from Panchang WHERE WeekVal=0 AND ValType=8 AND Extype=0";
        double firstSunRise = Convert.ToDouble(DBModule.GetExecuteScalar(query, GlobalFunction.sds_main_db, true));
        firstSunRise = astronomy.SunRise(firstSunRise);
        if (sunRise < firstSunRise)
          return festivalIndex;
        query = "SELECT JD from Panchang WHERE WeekVal=0 AND ValType=8 AND Extype=48";
        double lastSunRise = Convert.ToDouble(DBModule.GetExecuteScalar(query, GlobalFunction.sds_main_db, true));
        lastSunRise = astronomy.SunRise(lastSunRise);
        if (sunRise > lastSunRise)
          return festivalIndex;
        FillSubEvents(PanchangFestivals, langcode);
        DtType MyDate = new DtType();
        GlobalFunction.Lmt = 12964.0;
        GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000.0;
        MyDate.NumToDateType(MyDayNum);
        DateTime time = new DateTime(MyDate.Year, MyDate.Month, MyDate.Day);
        DateTime startDate = time.AddDays(-2.0);
        MyDate.Day = startDate.Day;
        MyDate.Month = startDate.Month;
        MyDate.Year = startDate.Year;
        strFestival = new Hashtable();
        strDate = new Hashtable();
        strFestivalEventVal = new Hashtable();
        strFestivalType = new Hashtable();
        SOLAR_DEFAULT_TIME.StrToTmType("NOON;;;0;0;0;;;;1;1.0000;1.0000;0.0000;0.00");
        this.BinaryFileRow = 0;
        Tithi = string.Empty;
        double moonSet = 0.0;
        double correction = 0.0;
        double moonDegree = 0.0;
        double sunDegree = 0.0;
        // dayShift is added to every computed date, so each month start falls at least one day
        // after the date of the sunset test.
        double transitDegree = 8.0;
        int dayShift = 1;
        int firstMonth = 0;
        int lunation = 0;
        double transit = 0.0;
        double sunSet = 0.0;
        DataRow row;
        if (FirstMonthCalc)
        {
          dayNum = MyDayNum;
          lunation = Convert.ToInt32(dayNum / 29.531) + 9 + 17040;
          firstMonth = Convert.ToInt32(Astronomy.Modulo((double) lunation, 12.0)) + 1;
          // The transit result is used as a day number: it becomes dayNum and sets the date in
          // MyDate.
          transit = CalculateTransit(dayNum, transitDegree, 3, 1);
          dayNum = transit;
          MyDate.NumToDateType(transit);
          sunSet = astronomy.SunSet(astronomy.Days(MyDate, SOLAR_DEFAULT_TIME));
          // A transit after that date's sunset moves the test to the next date and its sunset.
          if (transit > sunSet)
          {
            time = new DateTime(MyDate.Year, MyDate.Month, MyDate.Day);
            time = time.AddDays(1.0);
            MyDate.Day = time.Day;
            MyDate.Month = time.Month;
            MyDate.Year = time.Year;
            sunSet = astronomy.SunSet(astronomy.Days(MyDate, SOLAR_DEFAULT_TIME));
          }
          // Body 1 and body 2 degrees at sunset give the elongation, (moon - sun) mod 360.
          sunDegree = astronomy.CalcDegreePanchang(1, sunSet);
          moonDegree = astronomy.CalcDegreePanchang(2, sunSet);
          correction = 0.0;
          // Below 12 degrees a correction of (12 - rounded elongation) × 15 widens the moonset
          // margin. Example: 9.6 truncates to 9, passes, and rounds to 10, so the correction is 30
          // and the margin is 0.75 + 30/60 = 1.25.
          if ((int) Astronomy.Modulo(moonDegree - sunDegree, 360.0) < 12)
            correction = (12.0 - Convert.ToInt32(Astronomy.Modulo(moonDegree - sunDegree, 360.0))) * 15.0;
          // MoonSetInDouble works from MyDate, which may already have moved past the transit date.
          moonSet = astronomy.MoonSetInDouble(MyDate);
          // sunSet is converted by BdltoDou before it is compared with moonSet. The comparison needs
          // both values in the same form.
          sunSet = BdltoDou(ref sunSet);
          // If the moon sets less than 0.75 hours plus the correction after sunset, the month start
          // moves one more day.
          if (moonSet - sunSet < 0.75 + correction / 60.0)
          {
            time = new DateTime(MyDate.Year, MyDate.Month, MyDate.Day);
            time = time.AddDays(1.0);
            MyDate.Day = time.Day;
            MyDate.Month = time.Month;
            MyDate.Year = time.Year;
          }
          time = new DateTime(MyDate.Year, MyDate.Month, MyDate.Day);
          time = time.AddDays((double) dayShift);
          MyDate.Day = time.Day;
          MyDate.Month = time.Month;
          MyDate.Year = time.Year;
          // Every computed month start becomes a row; only the Extype and date test at the end
          // removes any.
          row = this.FestivalMatches.NewRow();
          row["ValType"] = 1;
          row["WeekVal"] = "1";
          row["JD"] = (int) Astronomy.Modulo(astronomy.SunRise(astronomy.Days(MyDate, SOLAR_DEFAULT_TIME)) + GlobalFunction.ActiveSet.dZone / 360.0 - 1.0, 7.0);
          row["Day"] = MyDate.Day;
          row["Month"] = MyDate.Month;
          row["Year"] = MyDate.Year;
          row["Extype"] = Astronomy.Modulo((double) lunation, 12.0);
          row["MonthVal"] = Convert.ToInt32(lunation / 12);
          row["FestivalType"] = 100;
          this.FestivalMatches.Rows.Add(row);
        }
        if (!FirstMonthCalc)
        {
          // Continuing run: the search starts 15 days after MyDayNum and begins with the month
          // after StartMuslimMonth.
          dayNum = MyDayNum + 15.0;
          monthNumber = Convert.ToInt32(Astronomy.Modulo((double) StartMuslimMonth, 12.0) + 1.0);
        }
        else
        {
          monthNumber = Convert.ToInt32(Astronomy.Modulo((double) firstMonth, 12.0) + 1.0);
          // First run: the next search begins 15 days after the first transit, at the month after
          // firstMonth.
          dayNum += 15.0;
        }
        for (int month = monthNumber; month <= 12; ++month)
        {
          transit = CalculateTransit(dayNum, transitDegree, 3, 1);
          dayNum = transit;
          MyDate.NumToDateType(transit);
          // Here lunation comes from the transit's day number, not from the search start.
          lunation = Convert.ToInt32(dayNum / 29.531) + 9 + 17040;
          sunSet = astronomy.SunSet(astronomy.Days(MyDate, SOLAR_DEFAULT_TIME));
          if (transit > sunSet)
          {
            time = new DateTime(MyDate.Year, MyDate.Month, MyDate.Day);
            time = time.AddDays(1.0);
            MyDate.Day = time.Day;
            MyDate.Month = time.Month;
            MyDate.Year = time.Year;
            sunSet = astronomy.SunSet(astronomy.Days(MyDate, SOLAR_DEFAULT_TIME));
          }
          sunDegree = astronomy.CalcDegreePanchang(1, sunSet);
          moonDegree = astronomy.CalcDegreePanchang(2, sunSet);
          correction = 0.0;
          if ((int) Astronomy.Modulo(moonDegree - sunDegree, 360.0) < 12)
            correction = (12.0 - Convert.ToInt32(Astronomy.Modulo(moonDegree - sunDegree, 360.0))) * 15.0;
          moonSet = astronomy.MoonSetInDouble(MyDate);
          // Converted as in the first-month block, so moonSet and sunSet are compared in one form.
          sunSet = BdltoDou(ref sunSet);
          if (moonSet - sunSet < 0.75 + correction / 60.0)
          {
            time = new DateTime(MyDate.Year, MyDate.Month, MyDate.Day);
            time = time.AddDays(1.0);
            MyDate.Day = time.Day;
            MyDate.Month = time.Month;
            MyDate.Year = time.Year;
          }
          time = new DateTime(MyDate.Year, MyDate.Month, MyDate.Day);
          time = time.AddDays((double) dayShift);
          MyDate.Day = time.Day;
          MyDate.Month = time.Month;
          MyDate.Year = time.Year;
          row = this.FestivalMatches.NewRow();
          row["ValType"] = 1;
          row["WeekVal"] = "1";
          row["JD"] = (int) Astronomy.Modulo(astronomy.SunRise(astronomy.Days(MyDate, SOLAR_DEFAULT_TIME)) + GlobalFunction.ActiveSet.dZone / 360.0 - 1.0, 7.0);
          row["Day"] = MyDate.Day;
          row["Month"] = MyDate.Month;
          row["Year"] = MyDate.Year;
          row["Extype"] = Astronomy.Modulo((double) lunation, 12.0);
          row["MonthVal"] = Convert.ToInt32(lunation / 12);
          row["FestivalType"] = 100;
          this.FestivalMatches.Rows.Add(row);
          // dayNum steps 15 days past the transit; on month 12 it stays on the final transit,
          // which the method returns.
          if (month < 12)
          {
            monthNumber = Convert.ToInt32(Astronomy.Modulo((double) monthNumber, 12.0) + 1.0);
            dayNum += 15.0;
          }
        }
        DtType currentDate = new DtType();
        currentDate.NumToDateType(MyDayNum);
        festivalIndex = 0;
        Tithi = string.Empty;
        // Uses the same date sort and duplicate test as PanchangMuslimCalendar_2: a row is dropped
        // only when both its Extype value and its date text are already present.
        DataRow[] rows = this.FestivalMatches.Select(string.Empty, "Year,Month,Day");
        string dateText = string.Empty;
        for (int index = 0; index < rows.Length; ++index)
        {
          Tithi = rows[index]["Extype"].ToString();
          dateText = string.Format("{0:00}/{1:00}/{2:0000}", Convert.ToInt32(rows[index]["Day"]), Convert.ToInt32(rows[index]["Month"]), Convert.ToInt32(rows[index]["Year"]));
          if (!strFestival.ContainsValue(Tithi) || !strDate.ContainsValue(dateText))
          {
            strFestival.Add(festivalIndex, Tithi);
            strDate.Add(festivalIndex, dateText);
            strFestivalEventVal.Add(festivalIndex, rows[index]["MonthVal"].ToString());
            strFestivalType.Add(festivalIndex, rows[index]["FestivalType"].ToString());
            strFestivalVaar.Add(festivalIndex, rows[index]["JD"].ToString());
            ++festivalIndex;
          }
        }
      }
      catch (Exception ex)
      {
      }
      // A full loop leaves monthNumber at 12; an early return skips this line and leaves
      // StartMuslimMonth unchanged.
      StartMuslimMonth = (byte) monthNumber;
      return dayNum;
    }

    /// <summary>
    /// Returns the whole days since body 2 entered the 30-degree sign it occupies on piday, and
    /// passes that sign back as MoonRasi. The result is 0 if none of the listed transits matches.
    /// </summary>
    public int CallNextRasiNakshatraDailyPrediction(DtType piday, out byte MoonRasi)
    {
      Astronomy astronomy = new Astronomy();
      TmType tmType = new TmType();
      tmType.StrToTmType("NOON;;;0;0;0;;;;1;1.0000;1.0000;0.0000;0.00");
      GlobalFunction.Lmt = 12964.0;
      GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000.0;
      double MyDayNum1 = astronomy.Days(piday, tmType);
      // MoonRasi is floor(degree / 30) mod 12, in 0..11; for example, 47.3 degrees gives 1.
      MoonRasi = Convert.ToByte(Astronomy.Modulo(Math.Floor(astronomy.CalcDegreePanchang(2, MyDayNum1) / 30.0), 12.0));
      int daysInRasi = 0;
      DateTime time = new DateTime(piday.Year, piday.Month, piday.Day);
      // Transits are listed from five days before piday, so the sign entry must be among the five
      // transits found from that point.
      DateTime dateTime = time.AddDays(-5.0);
      DtType dtType;
      dtType = new DtType()
      {
        Day = dateTime.Day,
        Month = dateTime.Month,
        Year = dateTime.Year
      };
      double MyDayNum2 = astronomy.Days(dtType, tmType);
      short transitCount = 5;
      double[] TransitTime = new double[transitCount];
      byte[] TransitDir = new byte[transitCount];
      byte planet = 2;
      double[] TransitDegree = new double[transitCount];
      // CalcPlanetTransits fills the three parallel arrays with one transit per index, starting
      // from MyDayNum2.
      CalcPlanetTransits(planet, transitCount, MyDayNum2, ref TransitTime, ref TransitDegree, ref TransitDir, false, 0);
      for (int index = 0; index < transitCount; ++index)
      {
        // With planet 2 the first test is always true, so a transit whose TransitDir is 0 has its
        // degree lowered by 0.0001 before the sign test. For example, 60.0 becomes 59.9999, sign 1
        // instead of 2.
        if ((planet < 8 || planet > 9) && Convert.ToInt32(TransitDir[index]) == 0)
          TransitDegree[index] = Astronomy.Modulo(Convert.ToDouble(TransitDegree[index]) - 0.0001, 360.0);
        // The first transit in MoonRasi wins. The gap is rounded to whole days by adding 0.5 and
        // flooring, so 1000.0 - 997.3 = 2.7 gives 3.
        if (Convert.ToByte(Astronomy.Modulo(Math.Floor(Convert.ToDouble(TransitDegree[index]) / 30.0), 12.0)) == MoonRasi)
        {
          daysInRasi = Convert.ToInt32(Math.Floor(MyDayNum1 - Convert.ToDouble(TransitTime[index]) + 0.5));
          break;
        }
      }
      return daysInRasi;
    }
  }
}
