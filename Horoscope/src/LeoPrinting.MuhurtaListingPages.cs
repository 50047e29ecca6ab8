/*
 * Builds paged muhurta listing tables from the results of muhurtaProcess and adds them to Page.
 * amde drives the work. It sizes the layout, writes a title and headers, then takes each date from
 * CallFillDates and each time row from CallFillTime. For each time row it walks the Alf entries
 * starting at CurrentIndex and joins neighbouring entries with the same tithi, sign and nakshatra
 * into one row, showing start time, end time and the best percent. Every row write first goes
 * through EnsureMuhurtaRow. When rc reaches maxRows, NextMuhurtaPage attaches the full table and
 * builds a fresh one, or stops once MaxPages is reached. The shared state is rc passed by ref, the
 * CurrentIndex field that GetMuhurtaPercent reads, and the Latitudes labels that
 * AddMuhurtaHeaderRow reads.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;

namespace Horoscope {
  public sealed partial class LeoPrinting : System.Windows.Controls.UserControl {
    /// <summary>
    /// General layout with eight columns: date, weekday, start, end, percent, tithi, sign,
    /// nakshatra, in the column numbers AddMuhurtaRow writes. The widths are unscaled units that
    /// add up to 470. CreateMuhurtaTable multiplies each one by ScaleX, so at ScaleX 2 the columns
    /// span 940.
    /// </summary>
    private static readonly double[] MuhurtaGeneralColumns = { 60, 50, 65, 65, 35, 65, 65, 65 };
    /// <summary>
    /// Electional layout: the same first eight columns, mostly narrower, plus column 8 for
    /// AddMuhurtaRekhaCell. These widths also add up to 470, so both layouts fill the same scaled
    /// width.
    /// </summary>
    private static readonly double[] MuhurtaElectionalColumns = { 60, 40, 40, 40, 30, 40, 40, 40, 140 };

    /// <summary>
    /// Renders the listing for the current ChartType, CategoryIndex and subIndex. The left and top
    /// margins are scaled here, while right and bottom go to CreateMuhurtaPageGrid as given.
    /// Nothing happens when IsDisabled is set.
    /// </summary>
    private void amde(double left, double right, double top, double bottom, double width, double height) {
      if (IsDisabled) return;
      // Follows the same reset, scale and font order as NextMuhurtaPage, so the first page and
      // later pages get matching sizes.
      BaseOffset = 0;
      ComputeScale(width, height);
      double marginLeft = ScaleHorizontal(left);
      double marginTop = ScaleVertical(top);
      ScaleMuhurtaFonts();
      // rc is the next free row of the current table. It goes from -1 to 0 here. The title takes
      // rows 0 and 1, the header row 2 and the sub-header row 3, so the body starts at row 4. With
      // maxRows 50 the first page holds 46 body and month rows, and later pages hold 50 because
      // EnsureMuhurtaRow restarts them at row 0 without headers.
      int rc = -1;
      int maxRows = 50;
      rc++;
      Grid pageGrid = CreateMuhurtaPageGrid(marginLeft, marginTop, right, bottom, width, height);
      Viewbox viewbox = CreateMuhurtaViewbox();
      // ActiveSet points at this control's activeSet while muhurtaProcess is queried. It is set
      // back to null after the last page is attached.
      GlobalFunction.ActiveSet = null;
      GlobalFunction.ActiveSet = activeSet;
      dateMode = 1;
      // dateTable column 0 holds the date text, which is parsed below and printed by
      // AddMuhurtaRow. Column 1 holds the weekday number used to index WeekdayNames.
      dateTable = muhurtaProcess.CallFillDates(dateMode);
      DataTable subCategories = new DataTable();
      GlobalFunction.GetSubCategoryFromMuhurtha(ChartType, ref subCategories, (byte)CategoryIndex);
      // subIndex must match at least one SubCategory row, because indexing an empty result at [0]
      // throws IndexOutOfRangeException. The first match's text becomes the page title.
      DataRow[] subRows = subCategories.Select("SubIndex=" + subIndex);
      string text = subRows[0]["SubCategory"].ToString();
      // Both name arrays are expanded once here and passed to every GetMuhurtaTithiLabel call.
      string[] pakshaNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TablesPakshaNm"), ref LanguageResources);
      string[] tithiNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchKaranTithiNm3"), ref LanguageResources);
      Grid table;
      // Only these two category and subIndex pairs get the nine-column layout with the rekha
      // column. Every other pair takes the general branch.
      if ((CategoryIndex == 1 && subIndex == 4) || (CategoryIndex == 20 && subIndex == 1))
      {
        // Electional muhurtha: narrower time columns and an extra rekha column
        table = CreateMuhurtaTable(width, height, MuhurtaElectionalColumns, maxRows);
        rc++;
        // rc is already 1, so the title goes to row 0. It spans rows 0 and 1 and all nine columns.
        TextBlock title = AddMuhurtaHeaderCell(table, rc - 1, 0, TitleFontSize2, Fonts.zch, text);
        Grid.SetRowSpan(title, 2);
        Grid.SetColumnSpan(title, 9);
        title.VerticalAlignment = System.Windows.VerticalAlignment.Center;
        rc++;
        // The order is significant. AddMuhurtaHeaderRow writes the first seven labels and skips
        // the last two, and entries 7 and 8 become the sub-headers over the start and end time
        // columns.
        Latitudes = new string[9] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Date"), ref LanguageResources)[0], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Day1"), ref LanguageResources)[0],
          GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuTimesTopHead"), ref LanguageResources)[8], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Tithi"), ref LanguageResources)[0],
          GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TevaCommonStr"), ref LanguageResources)[7], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[5],
          GlobalState.ExpandTemplateSegments(LanguageResources.GetString("MuhuratLagnaTithiNm"), ref LanguageResources)[7], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuTimesTopHead"), ref LanguageResources)[9],
          GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuTimesTopHead"), ref LanguageResources)[10] };
        // AddMuhurtaHeaderRow leaves column 4 empty, and the percent sign is written into it on
        // the same row.
        AddMuhurtaHeaderRow(table, rc);
        AddMuhurtaHeaderCell(table, rc, 4, CellFontSize, Fonts.zdx, "%");
        rc++;
        AddMuhurtaHeaderCell(table, rc, 2, SmallFontSize2, Fonts.zch, Latitudes[7]);
        AddMuhurtaHeaderCell(table, rc, 3, SmallFontSize2, Fonts.zch, Latitudes[8]);
        rc++;
        text = "";
        // State of the open segment for the current date. started means a segment is open and
        // hasEnd means endTime is set. bestPercent is the highest percent among the entries merged
        // into the segment. The prev values describe the open segment, while tithiText, sign and
        // nakshatra describe the entry read last.
        bool started = false;
        bool hasEnd = false;
        string startTime = "";
        string endTime = "";
        string nextTime = "";
        DtType date = default(DtType);
        TmType time = default(TmType);
        // Both start at 0, so the first date gets a month heading unless its parsed month and year
        // are both 0.
        int lastMonth = 0;
        int lastYear = 0;
        int dateRowCount = 0;
        int bestPercent = 0;
        // -1 marks "no entry read yet". The first row written in a segment falls back to the
        // current values while the previous ones are still negative or empty.
        int prevNakshatra = -1;
        int prevSign = -1;
        int nakshatra = -1;
        int sign = -1;
        int percent = 0;
        string tithiText = "";
        string prevTithiText = "";
        _VivahArray vivah = new _VivahArray();
        for (int dateIndex = 0; dateIndex < dateTable.Rows.Count; dateIndex++)
        {
          // Each row write is preceded by this check. A false result means the page limit was
          // reached, and amde returns at once. The final attach, the clearing of ActiveSet and
          // showing PrintButton are then skipped, though NextMuhurtaPage has already attached the
          // page it filled.
          if (!EnsureMuhurtaRow(ref rc, maxRows, ref table, ref pageGrid, ref viewbox, left, right, top, bottom, width, height, MuhurtaElectionalColumns)) return;
          text = dateTable.Rows[dateIndex][0].ToString();
          date.StrToDtType(text);
          // A heading row is added whenever the month or year changes, for example between the
          // last day of one month and the first of the next. It uses up one table row.
          if (date.Month != lastMonth || date.Year != lastYear)
          {
            lastMonth = date.Month;
            lastYear = date.Year;
            AddMuhurtaMonthRow(table, rc, 9, lastMonth, lastYear);
            rc++;
          }
          bestTimeIndex = 0;
          SelectedDateIndex = dateIndex;
          // timeBuffer holds one flag per time row and is read by timeIndex below. recordResult is
          // only stored here.
          timeTable = muhurtaProcess.CallFillTime(SelectedDateIndex, out timeBuffer, out timeIndexes);
          recordResult = muhurtaProcess.SetRecForMuArr(2, SelectedDateIndex, 0);
          // Per-date reset. dateRowCount lets only the first row of a date show the date and
          // weekday, so later rows leave columns 0 and 1 blank.
          started = false;
          hasEnd = false;
          dateRowCount = 0;
          bestPercent = 0;
          for (int timeIndex = 0; timeIndex < timeTable.Rows.Count; timeIndex++)
          {
            if (!EnsureMuhurtaRow(ref rc, maxRows, ref table, ref pageGrid, ref viewbox, left, right, top, bottom, width, height, MuhurtaElectionalColumns)) return;
            bestTimeIndex = timeIndex;
            // ShowTimesKundli sets the CurrentIndex field to the Alf entry for this time row.
            // Alf[CurrentIndex - 1].ToTime then gives the start of that entry, so CurrentIndex
            // must be at least 1.
            muhurtaProcess.ShowTimesKundli(SelectedDateIndex, bestTimeIndex, out kundliBuffer, out CurrentIndex);
            recordResult = muhurtaProcess.SetRecForMuArr(7, SelectedDateIndex, bestTimeIndex);
            time.NumToTmType(muhurtaProcess.Alf[CurrentIndex - 1].ToTime);
            text = time.TimeToStr();
            // A flag of 0 adds the row's entries to the listing and a flag of 1 closes the open
            // segment. Any other value changes nothing.
            if (timeBuffer[timeIndex] == 0)
            {
              bool merged = false;
              // Opens a segment. The start is the previous entry's ToTime and the end is this
              // entry's ToTime. The first entry's values become both current and previous, so the
              // scan below compares later entries against it.
              if (!started)
              {
                startTime = text;
                started = true;
                time.NumToTmType(muhurtaProcess.Alf[CurrentIndex].ToTime);
                text = time.TimeToStr();
                endTime = text;
                hasEnd = true;
                percent = GetMuhurtaPercent();
                if (bestPercent < percent)
                  bestPercent = percent;
                tithiText = GetMuhurtaTithiLabel(muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi, pakshaNames, tithiNames);
                sign = muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2];
                nakshatra = muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2];
                vivah = muhurtaProcess.Alf[CurrentIndex].VivArr;
                prevTithiText = tithiText;
                prevSign = sign;
                prevNakshatra = nakshatra;
                // Walks forward through Alf until an entry's formatted ToTime equals column 1 of
                // the time row exactly. Example: entries end at t1, t2, t3 (t3 being the row's
                // end) with nakshatras A, B, B. Reading t2 sees a change, so a row from the start
                // to t1 is written and a segment t1 to t2 opens. Reading t3 matches B, so the loop
                // stops with merged set, and the segment later stretches to t3.
                while (timeTable.Rows[timeIndex][1].ToString() != endTime)
                {
                  CurrentIndex++;
                  time.NumToTmType(muhurtaProcess.Alf[CurrentIndex].ToTime);
                  text = time.TimeToStr();
                  nextTime = text;
                  hasEnd = true;
                  tithiText = GetMuhurtaTithiLabel(muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi, pakshaNames, tithiNames);
                  sign = muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2];
                  nakshatra = muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2];
                  vivah = muhurtaProcess.Alf[CurrentIndex].VivArr;
                  if (prevTithiText == tithiText && prevSign == sign && prevNakshatra == nakshatra)
                  {
                    merged = true;
                    break;
                  }
                  if (!EnsureMuhurtaRow(ref rc, maxRows, ref table, ref pageGrid, ref viewbox, left, right, top, bottom, width, height, MuhurtaElectionalColumns)) return;
                  dateRowCount++;
                  // The current values are used only while the previous ones are still empty or
                  // negative. Otherwise the row shows the previous segment's tithi, sign and
                  // nakshatra.
                  AddMuhurtaRow(table, rc, dateIndex, dateRowCount == 1, startTime, endTime, bestPercent,
                    prevTithiText == "" ? tithiText : prevTithiText,
                    prevSign < 0 ? SignNames[sign] : SignNames[prevSign],
                    prevNakshatra < 0 ? NakshatraNames2[nakshatra] : NakshatraNames2[prevNakshatra]);
                  AddMuhurtaRekhaCell(table, rc, vivah);
                  rc++;
                  // The row just written closes the segment. A new one opens at its end time, with
                  // the entry just read as its only member so far.
                  started = false;
                  hasEnd = false;
                  bestPercent = 0;
                  startTime = endTime;
                  started = true;
                  prevTithiText = tithiText;
                  prevSign = sign;
                  prevNakshatra = nakshatra;
                  endTime = nextTime;
                  hasEnd = true;
                  percent = GetMuhurtaPercent();
                  if (bestPercent < percent)
                    bestPercent = percent;
                }
              }
              else
              {
                // A segment is already open from an earlier time row. If the values read last
                // differ from the segment's values, the segment is written and reopened at endTime
                // before this time row's entry is added.
                if (prevTithiText != tithiText || prevSign != sign || prevNakshatra != nakshatra)
                {
                  if (!EnsureMuhurtaRow(ref rc, maxRows, ref table, ref pageGrid, ref viewbox, left, right, top, bottom, width, height, MuhurtaElectionalColumns)) return;
                  dateRowCount++;
                  AddMuhurtaRow(table, rc, dateIndex, dateRowCount == 1, startTime, endTime, bestPercent,
                    prevTithiText, SignNames[prevSign], NakshatraNames2[prevNakshatra]);
                  AddMuhurtaRekhaCell(table, rc, vivah);
                  rc++;
                  started = false;
                  hasEnd = false;
                  bestPercent = 0;
                  startTime = endTime;
                  started = true;
                }
                // Takes on the values read last, moves endTime to this time row's own entry, and
                // reads that entry's values. The same scan as in the opening case then runs.
                prevTithiText = tithiText;
                prevSign = sign;
                prevNakshatra = nakshatra;
                time.NumToTmType(muhurtaProcess.Alf[CurrentIndex].ToTime);
                text = time.TimeToStr();
                endTime = text;
                hasEnd = true;
                percent = GetMuhurtaPercent();
                if (bestPercent < percent)
                  bestPercent = percent;
                tithiText = GetMuhurtaTithiLabel(muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi, pakshaNames, tithiNames);
                sign = muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2];
                nakshatra = muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2];
                vivah = muhurtaProcess.Alf[CurrentIndex].VivArr;
                while (timeTable.Rows[timeIndex][1].ToString() != endTime)
                {
                  CurrentIndex++;
                  time.NumToTmType(muhurtaProcess.Alf[CurrentIndex].ToTime);
                  text = time.TimeToStr();
                  nextTime = text;
                  hasEnd = true;
                  tithiText = GetMuhurtaTithiLabel(muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi, pakshaNames, tithiNames);
                  sign = muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2];
                  nakshatra = muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2];
                  vivah = muhurtaProcess.Alf[CurrentIndex].VivArr;
                  if (prevTithiText == tithiText && prevSign == sign && prevNakshatra == nakshatra)
                  {
                    merged = true;
                    break;
                  }
                  if (!EnsureMuhurtaRow(ref rc, maxRows, ref table, ref pageGrid, ref viewbox, left, right, top, bottom, width, height, MuhurtaElectionalColumns)) return;
                  dateRowCount++;
                  AddMuhurtaRow(table, rc, dateIndex, dateRowCount == 1, startTime, endTime, bestPercent,
                    prevTithiText, SignNames[prevSign], NakshatraNames2[prevNakshatra]);
                  AddMuhurtaRekhaCell(table, rc, vivah);
                  rc++;
                  started = false;
                  hasEnd = false;
                  bestPercent = 0;
                  startTime = endTime;
                  started = true;
                  prevTithiText = tithiText;
                  prevSign = sign;
                  prevNakshatra = nakshatra;
                  endTime = nextTime;
                  hasEnd = true;
                  percent = GetMuhurtaPercent();
                  if (bestPercent < percent)
                    bestPercent = percent;
                }
              }
              // The scan stopped on an entry that matches the open segment. The segment's end
              // moves to that entry's end and its percent counts toward bestPercent. The segment
              // stays open for later time rows or for the closing cases below.
              if (merged)
              {
                endTime = nextTime;
                hasEnd = true;
                percent = GetMuhurtaPercent();
                if (bestPercent < percent)
                  bestPercent = percent;
              }
            }
            else if (timeBuffer[timeIndex] == 1)
            {
              // A flag of 1 writes the open segment using the entry read last and closes it. A
              // flag of 1 with no open segment adds nothing.
              if (started)
              {
                if (hasEnd)
                {
                  if (!EnsureMuhurtaRow(ref rc, maxRows, ref table, ref pageGrid, ref viewbox, left, right, top, bottom, width, height, MuhurtaElectionalColumns)) return;
                  dateRowCount++;
                  AddMuhurtaRow(table, rc, dateIndex, dateRowCount == 1, startTime, endTime, bestPercent,
                    tithiText, SignNames[sign], NakshatraNames2[nakshatra]);
                  AddMuhurtaRekhaCell(table, rc, vivah);
                  rc++;
                  started = false;
                  hasEnd = false;
                  bestPercent = 0;
                }
              }
            }
            // On the date's last time row, any open segment is written. The remaining entries up
            // to that row's end time are then walked, so the date's final stretch is listed.
            if (timeIndex == timeTable.Rows.Count - 1)
            {
              if (started)
              {
                if (hasEnd)
                {
                  if (!EnsureMuhurtaRow(ref rc, maxRows, ref table, ref pageGrid, ref viewbox, left, right, top, bottom, width, height, MuhurtaElectionalColumns)) return;
                  dateRowCount++;
                  AddMuhurtaRow(table, rc, dateIndex, dateRowCount == 1, startTime, endTime, bestPercent,
                    tithiText, SignNames[sign], NakshatraNames2[nakshatra]);
                  AddMuhurtaRekhaCell(table, rc, vivah);
                  rc++;
                  started = false;
                  hasEnd = false;
                  bestPercent = 0;
                  // Each step opens a segment from the previous end to the next entry's end. If
                  // that end equals the time row's end, the segment is written with the current
                  // values and the walk stops. If the values match the previous entry, the walk
                  // stops without another row. Otherwise a row with the previous values is
                  // written.
                  while (timeTable.Rows[timeIndex][1].ToString() != endTime)
                  {
                    prevTithiText = tithiText;
                    prevSign = sign;
                    prevNakshatra = nakshatra;
                    startTime = endTime;
                    started = true;
                    CurrentIndex++;
                    time.NumToTmType(muhurtaProcess.Alf[CurrentIndex].ToTime);
                    text = time.TimeToStr();
                    endTime = text;
                    hasEnd = true;
                    percent = GetMuhurtaPercent();
                    if (bestPercent < percent)
                      bestPercent = percent;
                    tithiText = GetMuhurtaTithiLabel(muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi, pakshaNames, tithiNames);
                    sign = muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2];
                    nakshatra = muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2];
                    vivah = muhurtaProcess.Alf[CurrentIndex].VivArr;
                    if (timeTable.Rows[timeIndex][1].ToString() == endTime)
                    {
                      if (!EnsureMuhurtaRow(ref rc, maxRows, ref table, ref pageGrid, ref viewbox, left, right, top, bottom, width, height, MuhurtaElectionalColumns)) return;
                      dateRowCount++;
                      AddMuhurtaRow(table, rc, dateIndex, dateRowCount == 1, startTime, endTime, bestPercent,
                        tithiText, SignNames[sign], NakshatraNames2[nakshatra]);
                      AddMuhurtaRekhaCell(table, rc, vivah);
                      rc++;
                      started = false;
                      hasEnd = false;
                      bestPercent = 0;
                      break;
                    }
                    if (prevTithiText == tithiText && prevSign == sign && prevNakshatra == nakshatra)
                      break;
                    if (!EnsureMuhurtaRow(ref rc, maxRows, ref table, ref pageGrid, ref viewbox, left, right, top, bottom, width, height, MuhurtaElectionalColumns)) return;
                    dateRowCount++;
                    AddMuhurtaRow(table, rc, dateIndex, dateRowCount == 1, startTime, endTime, bestPercent,
                      prevTithiText, SignNames[prevSign], NakshatraNames2[prevNakshatra]);
                    AddMuhurtaRekhaCell(table, rc, vivah);
                    rc++;
                    started = false;
                    hasEnd = false;
                    bestPercent = 0;
                  }
                }
              }
            }
          }
        }
      }
      else
      {
        // The general branch has the same structure with eight columns. It adds no rekha cell and
        // does not track VivArr.
        table = CreateMuhurtaTable(width, height, MuhurtaGeneralColumns, maxRows);
        rc++;
        TextBlock title = AddMuhurtaHeaderCell(table, rc - 1, 0, TitleFontSize2, Fonts.zch, text);
        Grid.SetRowSpan(title, 2);
        Grid.SetColumnSpan(title, 8);
        title.VerticalAlignment = System.Windows.VerticalAlignment.Center;
        rc++;
        // Eight labels: AddMuhurtaHeaderRow writes the first six, and entries 6 and 7 become the
        // start and end sub-headers.
        Latitudes = new string[8] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Date"), ref LanguageResources)[0], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Day1"), ref LanguageResources)[0],
          GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuTimesTopHead"), ref LanguageResources)[8], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Tithi"), ref LanguageResources)[0],
          GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TevaCommonStr"), ref LanguageResources)[7], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[5],
          GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuTimesTopHead"), ref LanguageResources)[9], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuTimesTopHead"), ref LanguageResources)[10] };
        AddMuhurtaHeaderRow(table, rc);
        AddMuhurtaHeaderCell(table, rc, 4, CellFontSize, Fonts.zdx, "%");
        rc++;
        AddMuhurtaHeaderCell(table, rc, 2, SmallFontSize2, Fonts.zch, Latitudes[6]);
        AddMuhurtaHeaderCell(table, rc, 3, SmallFontSize2, Fonts.zch, Latitudes[7]);
        rc++;
        text = "";
        bool started = false;
        bool hasEnd = false;
        string startTime = "";
        string endTime = "";
        string nextTime = "";
        DtType date = default(DtType);
        TmType time = default(TmType);
        int lastMonth = 0;
        int lastYear = 0;
        int dateRowCount = 0;
        int bestPercent = 0;
        // These start at 0 rather than -1. The opening path copies the first entry's values into
        // them before any row is written.
        int prevNakshatra = 0;
        int prevSign = 0;
        int nakshatra = 0;
        int sign = 0;
        int percent = 0;
        string tithiText = "";
        string prevTithiText = "";
        for (int dateIndex = 0; dateIndex < dateTable.Rows.Count; dateIndex++)
        {
          if (!EnsureMuhurtaRow(ref rc, maxRows, ref table, ref pageGrid, ref viewbox, left, right, top, bottom, width, height, MuhurtaGeneralColumns)) return;
          text = dateTable.Rows[dateIndex][0].ToString();
          date.StrToDtType(text);
          if (date.Month != lastMonth || date.Year != lastYear)
          {
            lastMonth = date.Month;
            lastYear = date.Year;
            // The heading spans all eight columns of this layout.
            AddMuhurtaMonthRow(table, rc, 8, lastMonth, lastYear);
            rc++;
          }
          bestTimeIndex = 0;
          SelectedDateIndex = dateIndex;
          timeTable = muhurtaProcess.CallFillTime(SelectedDateIndex, out timeBuffer, out timeIndexes);
          recordResult = muhurtaProcess.SetRecForMuArr(2, SelectedDateIndex, 0);
          started = false;
          hasEnd = false;
          dateRowCount = 0;
          bestPercent = 0;
          for (int timeIndex = 0; timeIndex < timeTable.Rows.Count; timeIndex++)
          {
            if (!EnsureMuhurtaRow(ref rc, maxRows, ref table, ref pageGrid, ref viewbox, left, right, top, bottom, width, height, MuhurtaGeneralColumns)) return;
            bestTimeIndex = timeIndex;
            muhurtaProcess.ShowTimesKundli(SelectedDateIndex, bestTimeIndex, out kundliBuffer, out CurrentIndex);
            recordResult = muhurtaProcess.SetRecForMuArr(7, SelectedDateIndex, bestTimeIndex);
            time.NumToTmType(muhurtaProcess.Alf[CurrentIndex - 1].ToTime);
            text = time.TimeToStr();
            if (timeBuffer[timeIndex] == 0)
            {
              bool merged = false;
              if (!started)
              {
                startTime = text;
                started = true;
                time.NumToTmType(muhurtaProcess.Alf[CurrentIndex].ToTime);
                text = time.TimeToStr();
                endTime = text;
                hasEnd = true;
                percent = GetMuhurtaPercent();
                if (bestPercent < percent)
                  bestPercent = percent;
                tithiText = GetMuhurtaTithiLabel(muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi, pakshaNames, tithiNames);
                sign = muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2];
                nakshatra = muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2];
                prevTithiText = tithiText;
                prevSign = sign;
                prevNakshatra = nakshatra;
                while (timeTable.Rows[timeIndex][1].ToString() != endTime)
                {
                  CurrentIndex++;
                  time.NumToTmType(muhurtaProcess.Alf[CurrentIndex].ToTime);
                  text = time.TimeToStr();
                  nextTime = text;
                  hasEnd = true;
                  tithiText = GetMuhurtaTithiLabel(muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi, pakshaNames, tithiNames);
                  sign = muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2];
                  nakshatra = muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2];
                  if (prevTithiText == tithiText && prevSign == sign && prevNakshatra == nakshatra)
                  {
                    merged = true;
                    break;
                  }
                  if (!EnsureMuhurtaRow(ref rc, maxRows, ref table, ref pageGrid, ref viewbox, left, right, top, bottom, width, height, MuhurtaGeneralColumns)) return;
                  dateRowCount++;
                  // Same fallback as in the electional branch: the current values are used only
                  // when the previous ones are empty or negative.
                  AddMuhurtaRow(table, rc, dateIndex, dateRowCount == 1, startTime, endTime, bestPercent,
                    prevTithiText == "" ? tithiText : prevTithiText,
                    prevSign < 0 ? SignNames[sign] : SignNames[prevSign],
                    prevNakshatra < 0 ? NakshatraNames2[nakshatra] : NakshatraNames2[prevNakshatra]);
                  rc++;
                  started = false;
                  hasEnd = false;
                  bestPercent = 0;
                  startTime = endTime;
                  started = true;
                  prevTithiText = tithiText;
                  prevSign = sign;
                  prevNakshatra = nakshatra;
                  endTime = nextTime;
                  hasEnd = true;
                  percent = GetMuhurtaPercent();
                  if (bestPercent < percent)
                    bestPercent = percent;
                }
              }
              else
              {
                if (prevTithiText != tithiText || prevSign != sign || prevNakshatra != nakshatra)
                {
                  if (!EnsureMuhurtaRow(ref rc, maxRows, ref table, ref pageGrid, ref viewbox, left, right, top, bottom, width, height, MuhurtaGeneralColumns)) return;
                  dateRowCount++;
                  AddMuhurtaRow(table, rc, dateIndex, dateRowCount == 1, startTime, endTime, bestPercent,
                    prevTithiText, SignNames[prevSign], NakshatraNames2[prevNakshatra]);
                  rc++;
                  started = false;
                  hasEnd = false;
                  bestPercent = 0;
                  startTime = endTime;
                  started = true;
                }
                prevTithiText = tithiText;
                prevSign = sign;
                prevNakshatra = nakshatra;
                time.NumToTmType(muhurtaProcess.Alf[CurrentIndex].ToTime);
                text = time.TimeToStr();
                endTime = text;
                hasEnd = true;
                percent = GetMuhurtaPercent();
                if (bestPercent < percent)
                  bestPercent = percent;
                tithiText = GetMuhurtaTithiLabel(muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi, pakshaNames, tithiNames);
                sign = muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2];
                nakshatra = muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2];
                while (timeTable.Rows[timeIndex][1].ToString() != endTime)
                {
                  CurrentIndex++;
                  time.NumToTmType(muhurtaProcess.Alf[CurrentIndex].ToTime);
                  text = time.TimeToStr();
                  nextTime = text;
                  hasEnd = true;
                  tithiText = GetMuhurtaTithiLabel(muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi, pakshaNames, tithiNames);
                  sign = muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2];
                  nakshatra = muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2];
                  if (prevTithiText == tithiText && prevSign == sign && prevNakshatra == nakshatra)
                  {
                    merged = true;
                    break;
                  }
                  if (!EnsureMuhurtaRow(ref rc, maxRows, ref table, ref pageGrid, ref viewbox, left, right, top, bottom, width, height, MuhurtaGeneralColumns)) return;
                  dateRowCount++;
                  AddMuhurtaRow(table, rc, dateIndex, dateRowCount == 1, startTime, endTime, bestPercent,
                    prevTithiText, SignNames[prevSign], NakshatraNames2[prevNakshatra]);
                  rc++;
                  started = false;
                  hasEnd = false;
                  bestPercent = 0;
                  startTime = endTime;
                  started = true;
                  prevTithiText = tithiText;
                  prevSign = sign;
                  prevNakshatra = nakshatra;
                  endTime = nextTime;
                  hasEnd = true;
                  percent = GetMuhurtaPercent();
                  if (bestPercent < percent)
                    bestPercent = percent;
                }
              }
              if (merged)
              {
                endTime = nextTime;
                hasEnd = true;
                percent = GetMuhurtaPercent();
                if (bestPercent < percent)
                  bestPercent = percent;
              }
            }
            else if (timeBuffer[timeIndex] == 1)
            {
              if (started)
              {
                if (hasEnd)
                {
                  if (!EnsureMuhurtaRow(ref rc, maxRows, ref table, ref pageGrid, ref viewbox, left, right, top, bottom, width, height, MuhurtaGeneralColumns)) return;
                  dateRowCount++;
                  AddMuhurtaRow(table, rc, dateIndex, dateRowCount == 1, startTime, endTime, bestPercent,
                    tithiText, SignNames[sign], NakshatraNames2[nakshatra]);
                  rc++;
                  started = false;
                  hasEnd = false;
                  bestPercent = 0;
                }
              }
            }
            if (timeIndex == timeTable.Rows.Count - 1)
            {
              if (started)
              {
                if (hasEnd)
                {
                  if (!EnsureMuhurtaRow(ref rc, maxRows, ref table, ref pageGrid, ref viewbox, left, right, top, bottom, width, height, MuhurtaGeneralColumns)) return;
                  dateRowCount++;
                  AddMuhurtaRow(table, rc, dateIndex, dateRowCount == 1, startTime, endTime, bestPercent,
                    tithiText, SignNames[sign], NakshatraNames2[nakshatra]);
                  rc++;
                  started = false;
                  hasEnd = false;
                  bestPercent = 0;
                  while (timeTable.Rows[timeIndex][1].ToString() != endTime)
                  {
                    prevTithiText = tithiText;
                    prevSign = sign;
                    prevNakshatra = nakshatra;
                    startTime = endTime;
                    started = true;
                    CurrentIndex++;
                    time.NumToTmType(muhurtaProcess.Alf[CurrentIndex].ToTime);
                    text = time.TimeToStr();
                    endTime = text;
                    hasEnd = true;
                    percent = GetMuhurtaPercent();
                    if (bestPercent < percent)
                      bestPercent = percent;
                    tithiText = GetMuhurtaTithiLabel(muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi, pakshaNames, tithiNames);
                    sign = muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2];
                    nakshatra = muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2];
                    if (timeTable.Rows[timeIndex][1].ToString() == endTime)
                    {
                      if (!EnsureMuhurtaRow(ref rc, maxRows, ref table, ref pageGrid, ref viewbox, left, right, top, bottom, width, height, MuhurtaGeneralColumns)) return;
                      dateRowCount++;
                      AddMuhurtaRow(table, rc, dateIndex, dateRowCount == 1, startTime, endTime, bestPercent,
                        tithiText, SignNames[sign], NakshatraNames2[nakshatra]);
                      rc++;
                      started = false;
                      hasEnd = false;
                      bestPercent = 0;
                      break;
                    }
                    if (prevTithiText == tithiText && prevSign == sign && prevNakshatra == nakshatra)
                      break;
                    if (!EnsureMuhurtaRow(ref rc, maxRows, ref table, ref pageGrid, ref viewbox, left, right, top, bottom, width, height, MuhurtaGeneralColumns)) return;
                    dateRowCount++;
                    AddMuhurtaRow(table, rc, dateIndex, dateRowCount == 1, startTime, endTime, bestPercent,
                      prevTithiText, SignNames[prevSign], NakshatraNames2[prevNakshatra]);
                    rc++;
                    started = false;
                    hasEnd = false;
                    bestPercent = 0;
                  }
                }
              }
            }
          }
        }
      }
      // The last table is attached here, whether it is full or only partly filled. Earlier pages
      // were attached by NextMuhurtaPage.
      viewbox.Child = table;
      pageGrid.Children.Add(viewbox);
      Page.Children.Add(pageGrid);
      // Releases ActiveSet and shows PrintButton. Both happen only when the loops finish without
      // hitting the page limit.
      GlobalFunction.ActiveSet = null;
      PrintButton.Visibility = System.Windows.Visibility.Visible;
    }

    /// <summary>
    /// Fonts are scaled by the smaller of ScaleX and ScaleY and truncated to whole points. For example,
    /// 12 + Padding 2 at scale 0.75 gives 10.
    /// </summary>
    private void ScaleMuhurtaFonts()
    {
      double scale = ScaleX;
      if (ScaleX > ScaleY) scale = ScaleY;
      // SmallFontSize2 is used for labels and header text, TitleFontSize2 for the title, and
      // CellFontSize for dates, times, percents and the year.
      SmallFontSize2 = (int)((BaseSize + Padding) * scale);
      TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
      CellFontSize = (int)((ValueBaseSize + Padding) * scale);
    }

    /// <summary>
    /// The page grid has a single cell. Its size is the paper size multiplied by WidthScale for width and
    /// by HeightScale for height, the same factors CreateMuhurtaTable uses.
    /// </summary>
    private Grid CreateMuhurtaPageGrid(double marginLeft, double marginTop, double marginRight, double marginBottom, double width, double height)
    {
      Grid pageGrid = new Grid();
      pageGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
      pageGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
      // The left and top margins arrive already scaled by the caller. The right and bottom margins
      // are used as passed.
      pageGrid.Margin = new System.Windows.Thickness(marginLeft, marginTop, marginRight, marginBottom);
      pageGrid.Width = width * WidthScale;
      pageGrid.Height = height * HeightScale;
      pageGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
      return pageGrid;
    }

    /// <summary>
    /// Builds one page's table with exactly rowCount rows of default star height, so every row
    /// takes 1/rowCount of the page height whether it is filled or not. Column widths are
    /// multiplied by ScaleX, the same factor used for fonts.
    /// </summary>
    private Grid CreateMuhurtaTable(double width, double height, double[] columnWidths, int rowCount)
    {
      Grid table = new System.Windows.Controls.Grid();
      table.Width = width * WidthScale;
      table.Height = height * HeightScale;
      foreach (double columnWidth in columnWidths)
      {
        ColumnDefinition coldef = new ColumnDefinition();
        // GridLength with a plain number is a fixed pixel width, so columns keep their scaled size
        // while rows share the height equally.
        coldef.Width = new GridLength(columnWidth * ScaleX);
        table.ColumnDefinitions.Add(coldef);
      }
      for (int i = 0; i < rowCount; i++)
      {
        table.RowDefinitions.Add(new RowDefinition());
      }
      return table;
    }

    /// <summary>
    /// Attaches the full table and, when allowed, builds a new empty table, page grid and viewbox
    /// through the ref parameters. It returns false only in alcy mode when PageNumber2 has reached
    /// MaxPages, and then nothing new is built.
    /// </summary>
    private bool NextMuhurtaPage(ref Grid table, ref Grid pageGrid, ref Viewbox viewbox, double left, double right, double top, double bottom, double width, double height, double[] columnWidths, int rowCount)
    {
      // The current page is finished before any counters move, so a false return still leaves the
      // filled table on Page.
      viewbox.Child = table;
      pageGrid.Children.Add(viewbox);
      Page.Children.Add(pageGrid);
      // In alcy mode only PageNumber2 counts pages, and MaxPages caps it. Otherwise PageNumber
      // also advances, AddCurrentPage runs and a label is stored under PageNumber. For example,
      // with PageNumber2 going from 3 to 4 the label is PageLabelPrefix followed by "-[4]".
      if (alcy)
      {
        if (MaxPages == PageNumber2) return false;
        PageNumber2++;
      }
      else
      {
        PageNumber++;
        AddCurrentPage();
        PageNumber2++;
        PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
      }
      // StartPage and the layout recalculation must run before the new table is built, because
      // CreateMuhurtaTable and ScaleMuhurtaFonts read the scale values that ComputeScale sets.
      StartPage();
      BaseOffset = 0;
      ComputeScale(width, height);
      double marginLeft = ScaleHorizontal(left);
      double marginTop = ScaleVertical(top);
      ScaleMuhurtaFonts();
      table = CreateMuhurtaTable(width, height, columnWidths, rowCount);
      pageGrid = CreateMuhurtaPageGrid(marginLeft, marginTop, right, bottom, width, height);
      viewbox = CreateMuhurtaViewbox();
      return true;
    }

    /// <summary>
    /// Returns true when row rc is free. Otherwise it starts a new page and resets rc. With maxRows
    /// 50, rc 49 passes unchanged, while rc 50 becomes -1, then 0 after a successful page switch,
    /// so the next row goes to the top of the new table. A false result tells amde to stop.
    /// </summary>
    private bool EnsureMuhurtaRow(ref int rc, int maxRows, ref Grid table, ref Grid pageGrid, ref Viewbox viewbox, double left, double right, double top, double bottom, double width, double height, double[] columnWidths)
    {
      if (rc < maxRows) return true;
      rc = -1;
      if (!NextMuhurtaPage(ref table, ref pageGrid, ref viewbox, left, right, top, bottom, width, height, columnWidths, maxRows)) return false;
      rc++;
      return true;
    }

    /// <summary>
    /// Returns the cell so callers can set row or column spans and alignment afterwards. Header
    /// cells are bold and use PrimaryBrushColor.
    /// </summary>
    private TextBlock AddMuhurtaHeaderCell(Grid table, int row, int column, double fontSize, System.Windows.Media.FontFamily family, string text)
    {
      TextBlock cell = new System.Windows.Controls.TextBlock();
      cell.FontSize = fontSize;
      cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
      cell.FontFamily = family;
      cell.FontWeight = System.Windows.FontWeights.Bold;
      Grid.SetRow(cell, row);
      Grid.SetColumn(cell, column);
      cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
      cell.Text = text;
      table.Children.Add(cell);
      return cell;
    }

    /// <summary>
    /// Maps label indexes to columns and skips column 4 for the percent sign. Label 2 spans columns
    /// 2 and 3. Trace: labels 0, 1 and 2 go to columns 0, 1 and 2; label 3 goes to column 5, label
    /// 4 to 6, label 5 to 7 and label 6 to 8. The last two labels are left to the caller as
    /// sub-headers.
    /// </summary>
    private void AddMuhurtaHeaderRow(Grid table, int row)
    {
      int headerColumn = 0;
      for (int i = 0; i < Latitudes.Length - 2; i++)
      {
        if (i == 3) headerColumn++;
        TextBlock header = AddMuhurtaHeaderCell(table, row, headerColumn, SmallFontSize2, Fonts.zch, Latitudes[i]);
        if (i == 2)
        {
          Grid.SetColumnSpan(header, 2);
          headerColumn++;
        }
        headerColumn++;
      }
    }

    /// <summary>
    /// Month heading spanning the whole table. MonthNames is indexed by month - 1, so month must be
    /// between 1 and 12. The year is drawn in the number font, separated by a comma.
    /// </summary>
    private void AddMuhurtaMonthRow(Grid table, int row, int columnSpan, int month, int year)
    {
      TextBlock cell = new System.Windows.Controls.TextBlock();
      Grid.SetRow(cell, row);
      Grid.SetColumn(cell, 0);
      Grid.SetColumnSpan(cell, columnSpan);
      cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
      // Two runs share one cell, so the month name and the year can have different fonts and sizes
      // while staying on one line.
      Run mTxt = new Run();
      mTxt.FontFamily = Fonts.zch;
      // A month outside 1 to 12 indexes outside MonthNames and throws.
      mTxt.Text = MonthNames[month - 1];
      mTxt.FontSize = SmallFontSize2;
      mTxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
      cell.Inlines.Add(mTxt);
      mTxt = new Run();
      mTxt.FontFamily = Fonts.zdx;
      mTxt.Text = "," + year.ToString();
      mTxt.FontSize = CellFontSize;
      mTxt.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
      cell.Inlines.Add(mTxt);
      table.Children.Add(cell);
    }

    /// <summary>
    /// Body cells are not bold and use EntryForeground, unlike the header cells.
    /// </summary>
    private void AddMuhurtaBodyCell(Grid table, int row, int column, double fontSize, System.Windows.Media.FontFamily family, string text)
    {
      TextBlock cell = new System.Windows.Controls.TextBlock();
      cell.FontSize = fontSize;
      cell.FontFamily = family;
      cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.EntryForeground);
      Grid.SetRow(cell, row);
      Grid.SetColumn(cell, column);
      cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
      cell.Text = text;
      table.Children.Add(cell);
    }

    /// <summary>
    /// Writes one listing row into columns 0 to 7. Date and weekday appear only when showDate is
    /// true. The weekday comes from dateTable column 1 converted to an int and used as an index
    /// into WeekdayNames. The percent is printed with a trailing percent sign, for example 77
    /// becomes "77%".
    /// </summary>
    private void AddMuhurtaRow(Grid table, int row, int dateIndex, bool showDate, string startTime, string endTime, int percent, string tithiText, string signText, string nakshatraText)
    {
      if (showDate)
      {
        AddMuhurtaBodyCell(table, row, 0, CellFontSize, Fonts.zdx, dateTable.Rows[dateIndex][0].ToString());
        AddMuhurtaBodyCell(table, row, 1, SmallFontSize2, Fonts.zch, WeekdayNames[Convert.ToInt32(dateTable.Rows[dateIndex][1])]);
      }
      AddMuhurtaBodyCell(table, row, 2, CellFontSize, Fonts.zdx, startTime);
      AddMuhurtaBodyCell(table, row, 3, CellFontSize, Fonts.zdx, endTime);
      AddMuhurtaBodyCell(table, row, 4, CellFontSize, Fonts.zdx, percent.ToString() + "%");
      AddMuhurtaBodyCell(table, row, 5, SmallFontSize2, Fonts.zch, tithiText);
      AddMuhurtaBodyCell(table, row, 6, SmallFontSize2, Fonts.zch, signText);
      AddMuhurtaBodyCell(table, row, 7, SmallFontSize2, Fonts.zch, nakshatraText);
    }

    /// <summary>
    /// Only the electional branch calls this. BuildRekhaInlines fills the cell from the given
    /// _VivahArray before it is placed in column 8.
    /// </summary>
    private void AddMuhurtaRekhaCell(Grid table, int row, _VivahArray vivah)
    {
      TextBlock cell = new System.Windows.Controls.TextBlock();
      Grid.SetRow(cell, row);
      Grid.SetColumn(cell, 8);
      cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
      BuildRekhaInlines(vivah, ref cell);
      table.Children.Add(cell);
    }

    /// <summary>
    /// Uses the CurrentIndex field, so it must be called after CurrentIndex points at the entry
    /// being scored. Integer division truncates, so 37 points out of 48 gives 3700 / 48 = 77. A
    /// zero maximum throws DivideByZeroException.
    /// </summary>
    private int GetMuhurtaPercent()
    {
      return muhurtaProcess.Alf[CurrentIndex].Points * 100 / muhurtaProcess.AlfTotMaxMarks[CurrentIndex];
    }

    private string GetMuhurtaTithiLabel(float tithi, string[] pakshaNames, string[] tithiNames)
    {
      string label = "";
      // The value returned by FloorRemainderFloat is cast to byte and printed after the paksha
      // name in the two numbered branches.
      int tithiNumber = (byte)CalculationHelpers.FloorRemainderFloat(tithi, 15f);
      // The comparisons use exact float equality, so only exactly 15 or exactly 30 picks a name
      // from tithiNames. A value such as 15.5 takes the numbered second-paksha branch, and any
      // value below 15 takes the first-paksha branch.
      if (tithi > 15)
      {
        if (tithi == 30)
        {
          label = tithiNames[15];
        }
        else
        {
          label = pakshaNames[1];
          label = label + " " + tithiNumber.ToString();
        }
      }
      else if (tithi == 15)
      {
        label = tithiNames[14];
      }
      else
      {
        label = pakshaNames[0];
        label = label + " " + tithiNumber.ToString();
      }
      return label;
    }
  }
}
