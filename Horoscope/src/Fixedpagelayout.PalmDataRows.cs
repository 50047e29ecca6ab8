/*
 * Builds chart rows from a directory table. Each row whose SubGroupNo is non-zero has the birth
 * record in SubDirDetail parsed into a SetClass, which becomes GlobalFunction.ActiveSet.
 * Identifying fields and selected extra columns are copied, and comma-joined 13-entry lists of
 * signs, mansions and lords are derived from the stored degrees, for birth and for an event.
 * FillPalmRowsSimple uses arithmetic alone and hands off to FillPalmRowsWithChart when
 * ShowChartMode is non-zero; that path takes signs from LeoChart.ShowChart instead. Both rebuild
 * this.chartDataTable and reset GlobalState.ServiceClient.ResultTable to an empty table of the
 * same schema, which CopyRowsToSnapshot then fills by column position.
 */
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using DallaRa;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Drawing.Imaging;
using System.Linq;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Xps.Packaging;

namespace Horoscope
{
    public sealed partial class Fixedpagelayout : Window
    {
        /// <summary>
        /// Builds chartDataTable from the rows of subdirtable whose SubGroupNo is not zero.
        /// Birth-side values come from the stored degree string, and event-side values come from a
        /// stored event column or from today's sky. When GlobalState.ServiceClient.ShowChartMode is non-zero,
        /// the work goes to FillPalmRowsWithChart instead.
        /// </summary>
        private void FillPalmRowsSimple(DataTable subdirtable)
        {
            // A non-zero ShowChartMode picks the chart-engine path, and this method returns without building
            // anything itself.
            if (GlobalState.ServiceClient.ShowChartMode != 0)
            {
                this.FillPalmRowsWithChart(subdirtable);
                return;
            }
            // Column names come from the data file's LeoPalmData Columns entry. Only names
            // accepted by both predicates become extra columns, and they are appended after the 18
            // fixed columns in the order returned here.
            string[] elements = ChartDataBuilder.GetColumnNames(this.DataFileName, "LeoPalmData", "Columns");
            string[] array = elements.Where(new Func<string, bool>(HasUnderscoreAtThirdE)).Where(new Func<string, bool>(IsNotPdCodeE)).ToArray<string>();
            // A new table replaces the previous chartDataTable on every call, so each build starts
            // with zero rows and no leftover columns from an earlier call.
            this.chartDataTable = new DataTable();
            this.chartDataTable.Columns.AddRange(new DataColumn[]
            {
                new DataColumn("DirNo", typeof(int)),
                new DataColumn("SubDirNo", typeof(int)),
                new DataColumn("Sex", typeof(int)),
                new DataColumn("DOB", typeof(string)),
                new DataColumn("TOB", typeof(string)),
                new DataColumn("SubDirName", typeof(string)),
                new DataColumn("SubDirDetail", typeof(string)),
                new DataColumn("SubGroupNo", typeof(int)),
                new DataColumn("PlanetDegree", typeof(string)),
                new DataColumn("Rasi", typeof(string)),
                new DataColumn("Nakshatra", typeof(string)),
                new DataColumn("NakshatraLord", typeof(string)),
                new DataColumn("Retro", typeof(string)),
                new DataColumn("Combust", typeof(string)),
                new DataColumn("EventPlanetDegree", typeof(string)),
                new DataColumn("EventRasi", typeof(string)),
                new DataColumn("EventNakshatra", typeof(string)),
                new DataColumn("EventNakshatraLord", typeof(string))
            });
            // Extra columns are typed string whatever their type is in subdirtable, so the values
            // copied into them later are converted to text on assignment.
            for (int i = 0; i < array.Length; i++)
            {
                this.chartDataTable.Columns.Add(array[i], typeof(string));
            }
            // ResultTable is replaced with a fresh, empty table that has the same columns as
            // chartDataTable. CopyRowsToSnapshot relies on this by copying by column position, so
            // the two column lists must stay in the same order.
            GlobalState.ServiceClient.ResultTable = new DataTable();
            GlobalState.ServiceClient.ResultTable.Columns.AddRange(new DataColumn[]
            {
                new DataColumn("DirNo", typeof(int)),
                new DataColumn("SubDirNo", typeof(int)),
                new DataColumn("Sex", typeof(int)),
                new DataColumn("DOB", typeof(string)),
                new DataColumn("TOB", typeof(string)),
                new DataColumn("SubDirName", typeof(string)),
                new DataColumn("SubDirDetail", typeof(string)),
                new DataColumn("SubGroupNo", typeof(int)),
                new DataColumn("PlanetDegree", typeof(string)),
                new DataColumn("Rasi", typeof(string)),
                new DataColumn("Nakshatra", typeof(string)),
                new DataColumn("NakshatraLord", typeof(string)),
                new DataColumn("Retro", typeof(string)),
                new DataColumn("Combust", typeof(string)),
                new DataColumn("EventPlanetDegree", typeof(string)),
                new DataColumn("EventRasi", typeof(string)),
                new DataColumn("EventNakshatra", typeof(string)),
                new DataColumn("EventNakshatraLord", typeof(string))
            });
            string[] array2 = array;
            for (int j = 0; j < array2.Length; j++)
            {
                string columnname = array2[j];
                GlobalState.ServiceClient.ResultTable.Columns.Add(columnname, typeof(string));
            }
            // Rows with SubGroupNo 0 are skipped entirely, so chartDataTable can end up with fewer
            // rows than subdirtable, in the same relative order.
            int k = 0;
            while (k < subdirtable.Rows.Count)
            {
                if (Convert.ToInt32(subdirtable.Rows[k]["SubGroupNo"]) != 0)
                {
                    // SubDirDetail is read by position: 0 sex, 1 date, 2 time, 3 country code, 4
                    // state, 5 city, 6 latitude, 7 longitude, 8 zone, 9 time-correction code. A
                    // record with fewer than ten comma fields throws IndexOutOfRangeException, and
                    // extra fields are ignored.
                    string[] line = subdirtable.Rows[k]["SubDirDetail"].ToString().Split(new char[]
                    {
                        ','
                    });
                    SetClass setclass = new SetClass();
                    setclass.Sex = Convert.ToByte(line[0]);
                    setclass.DOB.StrToDtType(line[1]);
                    setclass.TOB.StrToTmType(line[2]);
                    setclass.CountryCode = line[3];
                    setclass.State = line[4];
                    setclass.City = line[5];
                    setclass.Latitude.StrToLatLongType(line[6]);
                    setclass.Longitude.StrToLatLongType(line[7]);
                    setclass.Zone.StrToLatLongType(line[8]);
                    setclass.TCorString = line[9];
                    // The time-correction code is the single character in field 9, mapped first to
                    // a list index and then to its value. Convert.ToChar throws unless that field
                    // is exactly one character long.
                    setclass.TCor = GlobalFunction.GetTCorValFromIndex(GlobalFunction.GetTCorListIndex(Convert.ToChar(line[9])));
                    GlobalFunction.ActiveSet = null;
                    // ActiveSet and setclass now refer to the same object, so later writes through
                    // either name in this iteration change the same data.
                    GlobalFunction.ActiveSet = setclass;
                    DataRow datarow = this.chartDataTable.NewRow();
                    datarow["DirNo"] = subdirtable.Rows[k]["DirNo"];
                    datarow["SubDirNo"] = subdirtable.Rows[k]["SubDirNo"];
                    datarow["Sex"] = GlobalFunction.ActiveSet.Sex;
                    // DOB and TOB are captured here, before either event branch rewrites the date
                    // and time on setclass, so the row keeps the birth date and time.
                    datarow["DOB"] = GlobalFunction.ActiveSet.DOB.DateToStr();
                    datarow["TOB"] = GlobalFunction.ActiveSet.TOB.TimeToStr();
                    datarow["SubDirName"] = subdirtable.Rows[k]["SubDirName"];
                    datarow["SubDirDetail"] = subdirtable.Rows[k]["SubDirDetail"];
                    // Each filtered extra column name must also exist in subdirtable, or the row
                    // indexer throws ArgumentException.
                    for (int i = 0; i < array.Length; i++)
                    {
                        datarow[array[i]] = subdirtable.Rows[k][array[i]];
                    }
                    string str = "";
                    datarow["PlanetDegree"] = subdirtable.Rows[k]["PlanetDegree"].ToString();
                    str = "";
                    // Sign number is floor(degree / 30) + 1 for each of the first 13
                    // comma-separated degrees. For 45.5 that is floor(1.517) + 1 = 2, and degrees
                    // from 0 up to below 360 give 1 to 12. A list with fewer than 13 entries
                    // throws, and entries past the thirteenth are ignored.
                    for (int i = 0; i < 13; i++)
                    {
                        str = str + ((byte)(Math.Floor(Convert.ToDouble(subdirtable.Rows[k]["PlanetDegree"].ToString().Split(new char[]
                        {
                            ','
                        })[i]) / 30.0) + 1.0)).ToString() + ",";
                    }
                    // Substring drops the trailing comma, leaving exactly 13 values joined by
                    // commas.
                    str = str.Substring(0, str.Length - 1);
                    datarow["Rasi"] = str;
                    str = "";
                    // Mansion number is floor(degree × 3 / 40) + 1, which gives 40/3 degrees per
                    // mansion. For 45.5 that is floor(3.4125) + 1 = 4, and degrees from 0 up to
                    // below 360 give 1 to 27.
                    for (int i = 0; i < 13; i++)
                    {
                        str = str + ((byte)(Math.Floor(Convert.ToDouble(subdirtable.Rows[k]["PlanetDegree"].ToString().Split(new char[]
                        {
                            ','
                        })[i]) * 3.0 / 40.0) + 1.0)).ToString() + ",";
                    }
                    str = str.Substring(0, str.Length - 1);
                    datarow["Nakshatra"] = str;
                    str = "";
                    byte[] nklord = new byte[13];
                    for (int i = 0; i < 13; i++)
                    {
                        byte nkno = (byte)(Math.Floor(Convert.ToDouble(subdirtable.Rows[k]["PlanetDegree"].ToString().Split(new char[]
                        {
                            ','
                        })[i]) * 3.0 / 40.0) + 1.0);
                        // The mansion number is folded to 1..9 by (nkno − 1) mod 9 + 1 before
                        // Astronomy.nLord is applied. For example, mansions 4 and 13 both pass 4,
                        // and mansion 10 passes 1.
                        nklord[i] = Astronomy.nLord((int)CalculationHelpers.FloorRemainderFloat(nkno - 1, 9f) + 1);
                        // These four slots are reset on every pass, after slot i is assigned but
                        // before it is appended. As a result, entries 0, 10, 11 and 12 of the lord
                        // list always come out as 0, and only entries 1 to 9 carry nLord results.
                        nklord[0] = 0;
                        nklord[10] = 0;
                        nklord[11] = 0;
                        nklord[12] = 0;
                        str = str + nklord[i].ToString() + ",";
                    }
                    str = str.Substring(0, str.Length - 1);
                    datarow["NakshatraLord"] = str;
                    // Combust and Retro are copied as stored text with no parsing, so their format
                    // is whatever subdirtable holds.
                    datarow["Combust"] = subdirtable.Rows[k]["Combust"].ToString();
                    datarow["Retro"] = subdirtable.Rows[k]["Retro"].ToString();
                    // A non-empty EventColumnName names the row's event-date column, and the event degrees are
                    // then read from the stored column "PD_" + EventName. When EventColumnName is empty, the event
                    // side is computed for today instead.
                    if (GlobalState.ServiceClient.EventColumnName != "")
                    {
                        // The event date comes from the column named by EventColumnName, and the
                        // time is fixed at 23:00:00. The event degrees are still read from the PD_
                        // column below and are not recomputed from this date.
                        setclass.DOB.StrToDtType(subdirtable.Rows[k][GlobalState.ServiceClient.EventColumnName].ToString());
                        setclass.TOB.StrToTmType("23:00:00");
                        str = "";
                        // The "PD_" + EventName column needs the same 13-degree layout as PlanetDegree.
                        // The event sign, mansion and lord below use the same formulas as the
                        // birth side.
                        datarow["EventPlanetDegree"] = subdirtable.Rows[k]["PD_" + GlobalState.ServiceClient.EventName].ToString();
                        str = "";
                        // Event signs use the same floor(degree / 30) + 1 rule, so the PD_ text
                        // also needs at least 13 numeric comma fields.
                        for (int i = 0; i < 13; i++)
                        {
                            str = str + ((byte)(Math.Floor(Convert.ToDouble(subdirtable.Rows[k]["PD_" + GlobalState.ServiceClient.EventName].ToString().Split(new char[]
                            {
                                ','
                            })[i]) / 30.0) + 1.0)).ToString() + ",";
                        }
                        str = str.Substring(0, str.Length - 1);
                        datarow["EventRasi"] = str;
                        str = "";
                        for (int i = 0; i < 13; i++)
                        {
                            str = str + ((byte)(Math.Floor(Convert.ToDouble(subdirtable.Rows[k]["PD_" + GlobalState.ServiceClient.EventName].ToString().Split(new char[]
                            {
                                ','
                            })[i]) * 3.0 / 40.0) + 1.0)).ToString() + ",";
                        }
                        str = str.Substring(0, str.Length - 1);
                        datarow["EventNakshatra"] = str;
                        str = "";
                        nklord = new byte[13];
                        for (int i = 0; i < 13; i++)
                        {
                            byte nkno = (byte)(Math.Floor(Convert.ToDouble(subdirtable.Rows[k]["PD_" + GlobalState.ServiceClient.EventName].ToString().Split(new char[]
                            {
                                ','
                            })[i]) * 3.0 / 40.0) + 1.0);
                            nklord[i] = Astronomy.nLord((int)CalculationHelpers.FloorRemainderFloat(nkno - 1, 9f) + 1);
                            // Same reset as on the birth side, so event lord entries 0, 10, 11 and
                            // 12 are always 0.
                            nklord[0] = 0;
                            nklord[10] = 0;
                            nklord[11] = 0;
                            nklord[12] = 0;
                            str = str + nklord[i].ToString() + ",";
                        }
                        str = str.Substring(0, str.Length - 1);
                        datarow["EventNakshatraLord"] = str;
                    }
                    else
                    {
                        // Today's event uses DateTime.Now formatted as dd/MM/yyyy, with the time
                        // fixed at 23:00:00. setclass is the object ActiveSet refers to, so these
                        // writes and the pair below set the same fields.
                        setclass.DOB.StrToDtType(DateTime.Now.ToString("dd/MM/yyyy"));
                        setclass.TOB.StrToTmType("23:00:00");
                        Astronomy astronomy = new Astronomy();
                        GlobalFunction.ActiveSet.DOB.StrToDtType(DateTime.Now.ToString("dd/MM/yyyy"));
                        GlobalFunction.ActiveSet.TOB.StrToTmType("23:00:00");
                        // PlanetDegreeCalcFlag is cleared before SetAstroData runs. Afterwards,
                        // the four event columns are read straight from ActiveSet's PlanetDegree,
                        // Rasi, Nakshatra and NakshatraLord arrays, each of which must hold at
                        // least 13 entries.
                        GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
                        astronomy.SetAstroData();
                        str = "";
                        for (int i = 0; i < 13; i++)
                        {
                            // Unlike the stored branch, these degrees are formatted from doubles
                            // with the default ToString rather than copied as stored text.
                            str = str + GlobalFunction.ActiveSet.PlanetDegree[i].ToString() + ",";
                        }
                        str = str.Substring(0, str.Length - 1);
                        datarow["EventPlanetDegree"] = str;
                        str = "";
                        for (int i = 0; i < 13; i++)
                        {
                            str = str + GlobalFunction.ActiveSet.Rasi[i].ToString() + ",";
                        }
                        str = str.Substring(0, str.Length - 1);
                        datarow["EventRasi"] = str;
                        str = "";
                        for (int i = 0; i < 13; i++)
                        {
                            str = str + GlobalFunction.ActiveSet.Nakshatra[i].ToString() + ",";
                        }
                        str = str.Substring(0, str.Length - 1);
                        datarow["EventNakshatra"] = str;
                        str = "";
                        for (int i = 0; i < 13; i++)
                        {
                            str = str + GlobalFunction.ActiveSet.NakshatraLord[i].ToString() + ",";
                        }
                        str = str.Substring(0, str.Length - 1);
                        datarow["EventNakshatraLord"] = str;
                    }
                    // SubGroupNo is set last and converted to int. The row is then added, so row
                    // order follows subdirtable with the SubGroupNo 0 rows removed.
                    datarow["SubGroupNo"] = Convert.ToInt32(subdirtable.Rows[k]["SubGroupNo"]);
                    this.chartDataTable.Rows.Add(datarow);
                }
                k++;
            }
        }

        /// <summary>
        /// This is the chart-engine variant of FillPalmRowsSimple, and it builds the same two table
        /// schemas. Signs come from LeoChart.ShowChart using mode ShowChartMode. Mansions and lords are still
        /// computed from the degrees.
        /// </summary>
        private void FillPalmRowsWithChart(DataTable subdirtable)
        {
            // Column discovery matches the simple path but uses the F predicates. Both tables get
            // the 18 fixed columns plus the filtered names in the same order.
            string[] elements = ChartDataBuilder.GetColumnNames(this.DataFileName, "LeoPalmData", "Columns");
            string[] array = elements.Where(new Func<string, bool>(HasUnderscoreAtThirdF))
                .Where(new Func<string, bool>(IsNotPdCodeF)).ToArray<string>();
            this.chartDataTable = new DataTable();
            this.chartDataTable.Columns.AddRange(new DataColumn[]
            {
                new DataColumn("DirNo", typeof(int)),
                new DataColumn("SubDirNo", typeof(int)),
                new DataColumn("Sex", typeof(int)),
                new DataColumn("DOB", typeof(string)),
                new DataColumn("TOB", typeof(string)),
                new DataColumn("SubDirName", typeof(string)),
                new DataColumn("SubDirDetail", typeof(string)),
                new DataColumn("SubGroupNo", typeof(int)),
                new DataColumn("PlanetDegree", typeof(string)),
                new DataColumn("Rasi", typeof(string)),
                new DataColumn("Nakshatra", typeof(string)),
                new DataColumn("NakshatraLord", typeof(string)),
                new DataColumn("Retro", typeof(string)),
                new DataColumn("Combust", typeof(string)),
                new DataColumn("EventPlanetDegree", typeof(string)),
                new DataColumn("EventRasi", typeof(string)),
                new DataColumn("EventNakshatra", typeof(string)),
                new DataColumn("EventNakshatraLord", typeof(string))
            });
            string[] array2 = array;
            for (int j = 0; j < array2.Length; j++)
            {
                string columnname = array2[j];
                this.chartDataTable.Columns.Add(columnname, typeof(string));
            }
            GlobalState.ServiceClient.ResultTable = new DataTable();
            GlobalState.ServiceClient.ResultTable.Columns.AddRange(new DataColumn[]
            {
                new DataColumn("DirNo", typeof(int)),
                new DataColumn("SubDirNo", typeof(int)),
                new DataColumn("Sex", typeof(int)),
                new DataColumn("DOB", typeof(string)),
                new DataColumn("TOB", typeof(string)),
                new DataColumn("SubDirName", typeof(string)),
                new DataColumn("SubDirDetail", typeof(string)),
                new DataColumn("SubGroupNo", typeof(int)),
                new DataColumn("PlanetDegree", typeof(string)),
                new DataColumn("Rasi", typeof(string)),
                new DataColumn("Nakshatra", typeof(string)),
                new DataColumn("NakshatraLord", typeof(string)),
                new DataColumn("Retro", typeof(string)),
                new DataColumn("Combust", typeof(string)),
                new DataColumn("EventPlanetDegree", typeof(string)),
                new DataColumn("EventRasi", typeof(string)),
                new DataColumn("EventNakshatra", typeof(string)),
                new DataColumn("EventNakshatraLord", typeof(string))
            });
            string[] array3 = array;
            for (int j = 0; j < array3.Length; j++)
            {
                string columnname2 = array3[j];
                GlobalState.ServiceClient.ResultTable.Columns.Add(columnname2, typeof(string));
            }
            // These buffers are shared by every row and filled by ShowChart (out parameters). Each row
            // reads them right after its own ShowChart call, before the next call overwrites them.
            byte[] rasi = new byte[13];
            byte[] nakshatra = new byte[13];
            byte[] nakshatralord = new byte[13];
            // One VarshPhal and one LeoChart serve every row. varshPhal is passed by ref, so any
            // change ShowChart makes to it carries over into the calls for later rows.
            VarshPhal varshPhal = new VarshPhal();
            DallaRa.LeoChart leoChart = new DallaRa.LeoChart();
            int i = 0;
            while (i < subdirtable.Rows.Count)
            {
                // As in the simple path, rows with SubGroupNo 0 produce no output row.
                if (Convert.ToInt32(subdirtable.Rows[i]["SubGroupNo"]) != 0)
                {
                    string[] line = subdirtable.Rows[i]["SubDirDetail"].ToString().Split(new char[]
                    {
                        ','
                    });
                    SetClass setclass = new SetClass();
                    setclass.Sex = Convert.ToByte(line[0]);
                    setclass.DOB.StrToDtType(line[1]);
                    setclass.TOB.StrToTmType(line[2]);
                    setclass.CountryCode = line[3];
                    setclass.State = line[4];
                    setclass.City = line[5];
                    setclass.Latitude.StrToLatLongType(line[6]);
                    setclass.Longitude.StrToLatLongType(line[7]);
                    setclass.Zone.StrToLatLongType(line[8]);
                    setclass.TCorString = line[9];
                    setclass.TCor = GlobalFunction.GetTCorValFromIndex(GlobalFunction.GetTCorListIndex(Convert.ToChar(line[9])));
                    GlobalFunction.ActiveSet = null;
                    GlobalFunction.ActiveSet = setclass;
                    string str = "";
                    DataRow datarow = this.chartDataTable.NewRow();
                    datarow["DirNo"] = subdirtable.Rows[i]["DirNo"];
                    datarow["SubDirNo"] = subdirtable.Rows[i]["SubDirNo"];
                    datarow["Sex"] = GlobalFunction.ActiveSet.Sex;
                    // Birth DOB and TOB are taken here, before the event branches overwrite the
                    // active set's date and time.
                    datarow["DOB"] = GlobalFunction.ActiveSet.DOB.DateToStr();
                    datarow["TOB"] = GlobalFunction.ActiveSet.TOB.TimeToStr();
                    datarow["SubDirName"] = subdirtable.Rows[i]["SubDirName"];
                    datarow["SubDirDetail"] = subdirtable.Rows[i]["SubDirDetail"];
                    for (int j = 0; j < array.Length; j++)
                    {
                        datarow[array[j]] = subdirtable.Rows[i][array[j]];
                    }
                    datarow["PlanetDegree"] = subdirtable.Rows[i]["PlanetDegree"].ToString();
                    // ActiveSet's degree, sign and mansion arrays are loaded with this row's
                    // stored birth values before ShowChart is called, so at that call the active
                    // set holds stored degrees rather than freshly computed ones.
                    GlobalFunction.ActiveSet.PlanetDegree = new double[13];
                    GlobalFunction.ActiveSet.Rasi = new byte[13];
                    GlobalFunction.ActiveSet.Nakshatra = new byte[13];
                    // PlanetDegree is replaced by the parsed array, which has one entry per comma
                    // field. Its length can differ from 13, while Rasi and Nakshatra stay at 13.
                    GlobalFunction.ActiveSet.PlanetDegree = subdirtable.Rows[i]["PlanetDegree"].ToString().Split(new char[] { ',' }).Select(new Func<string, double>(ParseDoubleA)).ToArray();
                    for (int j = 0; j < 13; j++)
                    {
                        // ActiveSet.Rasi gets the arithmetic signs, but the Rasi column itself is
                        // later taken from ShowChart's output, not from this array.
                        GlobalFunction.ActiveSet.Rasi[j] = (byte)(Math.Floor(Convert.ToDouble(subdirtable.Rows[i]["PlanetDegree"].ToString().Split(new char[]
                        {
                            ','
                        })[j]) / 30.0) + 1.0);
                    }
                    str = "";
                    // Birth mansions use floor(degree × 3 / 40) + 1. Each value goes both into
                    // ActiveSet.Nakshatra and into the Nakshatra column string.
                    for (int j = 0; j < 13; j++)
                    {
                        GlobalFunction.ActiveSet.Nakshatra[j] = (byte)(Math.Floor(Convert.ToDouble(subdirtable.Rows[i]["PlanetDegree"].ToString().Split(new char[]
                        {
                            ','
                        })[j]) * 3.0 / 40.0) + 1.0);
                        str = str + GlobalFunction.ActiveSet.Nakshatra[j].ToString() + ",";
                    }
                    str = str.Substring(0, str.Length - 1);
                    datarow["Nakshatra"] = str;
                    // ShowChart runs with the current ShowChartMode, and its rasi output becomes
                    // the Rasi column. Its nakshatra and nakshatralord outputs are not read here,
                    // because the Nakshatra and NakshatraLord columns come from the degree
                    // arithmetic.
                    leoChart.ShowChart(GlobalState.ServiceClient.ShowChartMode, out rasi, out nakshatra, out nakshatralord, ref varshPhal);
                    str = "";
                    for (int j = 0; j < 13; j++)
                    {
                        str = str + rasi[j].ToString() + ",";
                    }
                    str = str.Substring(0, str.Length - 1);
                    datarow["Rasi"] = str;
                    str = "";
                    // Birth lords are computed as in FillPalmRowsSimple, with entries 0, 10, 11
                    // and 12 forced to 0.
                    byte[] nklord = new byte[13];
                    for (int j = 0; j < 13; j++)
                    {
                        byte nkno = (byte)(Math.Floor(Convert.ToDouble(subdirtable.Rows[i]["PlanetDegree"].ToString().Split(new char[]
                        {
                            ','
                        })[j]) * 3.0 / 40.0) + 1.0);
                        nklord[j] = Astronomy.nLord((int)CalculationHelpers.FloorRemainderFloat(nkno - 1, 9f) + 1);
                        nklord[0] = 0;
                        nklord[10] = 0;
                        nklord[11] = 0;
                        nklord[12] = 0;
                        str = str + nklord[j].ToString() + ",";
                    }
                    str = str.Substring(0, str.Length - 1);
                    datarow["NakshatraLord"] = str;
                    datarow["Combust"] = subdirtable.Rows[i]["Combust"].ToString();
                    datarow["Retro"] = subdirtable.Rows[i]["Retro"].ToString();
                    // The event side is either taken from the stored "PD_" + EventName degrees or
                    // computed for today at 23:00:00. Both branches then re-run ShowChart for the
                    // event signs.
                    if (GlobalState.ServiceClient.EventColumnName != "")
                    {
                        // The active set's date and time are rewritten to the event column value
                        // at 23:00:00. This does not affect the row, whose DOB and TOB were
                        // captured earlier.
                        setclass.DOB.StrToDtType(subdirtable.Rows[i][GlobalState.ServiceClient.EventColumnName].ToString());
                        setclass.TOB.StrToTmType("23:00:00");
                        str = "";
                        datarow["EventPlanetDegree"] = subdirtable.Rows[i]["PD_" + GlobalState.ServiceClient.EventName].ToString();
                        // The active set's arrays are replaced with event values parsed from the
                        // PD_ column. At the second ShowChart call, the active set therefore holds
                        // event data rather than the birth data present at the first call.
                        GlobalFunction.ActiveSet.PlanetDegree = new double[13];
                        GlobalFunction.ActiveSet.Rasi = new byte[13];
                        GlobalFunction.ActiveSet.Nakshatra = new byte[13];
                        GlobalFunction.ActiveSet.PlanetDegree = subdirtable.Rows[i]["PD_" + GlobalState.ServiceClient.EventName].ToString().Split(new char[] { ',' }).Select(new Func<string, double>(ParseDoubleB)).ToArray();
                        for (int j = 0; j < 13; j++)
                        {
                            GlobalFunction.ActiveSet.Rasi[j] = (byte)(Math.Floor(Convert.ToDouble(subdirtable.Rows[i]["PD_" + GlobalState.ServiceClient.EventName].ToString().Split(new char[]
                            {
                                ','
                            })[j]) / 30.0) + 1.0);
                        }
                        str = "";
                        for (int j = 0; j < 13; j++)
                        {
                            GlobalFunction.ActiveSet.Nakshatra[j] = (byte)(Math.Floor(Convert.ToDouble(subdirtable.Rows[i]["PD_" + GlobalState.ServiceClient.EventName].ToString().Split(new char[]
                            {
                                ','
                            })[j]) * 3.0 / 40.0) + 1.0);
                            str = str + GlobalFunction.ActiveSet.Nakshatra[j].ToString() + ",";
                        }
                        str = str.Substring(0, str.Length - 1);
                        datarow["EventNakshatra"] = str;
                        // Event signs come from this call's rasi output, which replaces the array
                        // from the birth-side call. The birth Rasi string was already stored, so
                        // nothing is lost.
                        leoChart.ShowChart(GlobalState.ServiceClient.ShowChartMode, out rasi, out nakshatra, out nakshatralord, ref varshPhal);
                        str = "";
                        for (int j = 0; j < 13; j++)
                        {
                            str = str + rasi[j].ToString() + ",";
                        }
                        str = str.Substring(0, str.Length - 1);
                        datarow["EventRasi"] = str;
                        str = "";
                        nklord = new byte[13];
                        // Event lords follow the same fold-and-reset rule, so entries 0, 10, 11
                        // and 12 are again 0.
                        for (int j = 0; j < 13; j++)
                        {
                            byte nkno = (byte)(Math.Floor(Convert.ToDouble(subdirtable.Rows[i]["PD_" + GlobalState.ServiceClient.EventName].ToString().Split(new char[]
                            {
                                ','
                            })[j]) * 3.0 / 40.0) + 1.0);
                            nklord[j] = Astronomy.nLord((int)CalculationHelpers.FloorRemainderFloat(nkno - 1, 9f) + 1);
                            nklord[0] = 0;
                            nklord[10] = 0;
                            nklord[11] = 0;
                            nklord[12] = 0;
                            str = str + nklord[j].ToString() + ",";
                        }
                        str = str.Substring(0, str.Length - 1);
                        datarow["EventNakshatraLord"] = str;
                    }
                    else
                    {
                        // Today's branch sets the date and time as the simple path does, then runs
                        // SetAstroData. EventNakshatra is read from ActiveSet before ShowChart,
                        // and EventNakshatraLord after it.
                        setclass.DOB.StrToDtType(DateTime.Now.ToString("dd/MM/yyyy"));
                        setclass.TOB.StrToTmType("23:00:00");
                        GlobalFunction.ActiveSet.DOB.StrToDtType(DateTime.Now.ToString("dd/MM/yyyy"));
                        GlobalFunction.ActiveSet.TOB.StrToTmType("23:00:00");
                        GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
                        Astronomy astronomy = new Astronomy();
                        astronomy.SetAstroData();
                        str = "";
                        for (int j = 0; j < 13; j++)
                        {
                            str = str + GlobalFunction.ActiveSet.PlanetDegree[j].ToString() + ",";
                        }
                        str = str.Substring(0, str.Length - 1);
                        datarow["EventPlanetDegree"] = str;
                        str = "";
                        for (int j = 0; j < 13; j++)
                        {
                            str = str + GlobalFunction.ActiveSet.Nakshatra[j].ToString() + ",";
                        }
                        str = str.Substring(0, str.Length - 1);
                        datarow["EventNakshatra"] = str;
                        // EventRasi again comes from ShowChart's rasi output, while
                        // EventPlanetDegree above was taken from ActiveSet after SetAstroData.
                        leoChart.ShowChart(GlobalState.ServiceClient.ShowChartMode, out rasi, out nakshatra, out nakshatralord, ref varshPhal);
                        str = "";
                        for (int j = 0; j < 13; j++)
                        {
                            str = str + rasi[j].ToString() + ",";
                        }
                        str = str.Substring(0, str.Length - 1);
                        datarow["EventRasi"] = str;
                        str = "";
                        for (int j = 0; j < 13; j++)
                        {
                            // This lord list is whatever ActiveSet.NakshatraLord holds after
                            // SetAstroData and ShowChart. The zeroing of entries 0, 10, 11 and 12
                            // used on the other branches is not applied here.
                            str = str + GlobalFunction.ActiveSet.NakshatraLord[j].ToString() + ",";
                        }
                        str = str.Substring(0, str.Length - 1);
                        datarow["EventNakshatraLord"] = str;
                    }

                    // SubGroupNo is written last, and the finished row is appended in subdirtable
                    // order.
                    datarow["SubGroupNo"] = Convert.ToInt32(subdirtable.Rows[i]["SubGroupNo"]);
                    this.chartDataTable.Rows.Add(datarow);
                }
                i++;
            }
        }

        /// <summary>
        /// Replaces the contents of ResultTable with a copy of every row of subdirtable, with no SubGroupNo
        /// filter. Values are matched by column position, not by name. subdirtable must not have
        /// more columns than ResultTable, and the types at matching positions must be convertible, or the
        /// assignment throws.
        /// </summary>
        private void CopyRowsToSnapshot(DataTable subdirtable)
        {
            // Existing rows are cleared first so that repeated calls do not pile up duplicates.
            // ResultTable must already exist, which one of the fill methods ensures.
            GlobalState.ServiceClient.ResultTable.Rows.Clear();
            // Every row is copied, including those with SubGroupNo 0 that the fill methods skip.
            // Given the same subdirtable, ResultTable can therefore hold more rows than
            // chartDataTable.
            for (int j = 0; j < subdirtable.Rows.Count; j++)
            {
                DataRow datarow = GlobalState.ServiceClient.ResultTable.NewRow();
                // Column i of subdirtable goes into column i of ResultTable. For example, with a
                // three-column subdirtable only the DirNo, SubDirNo and Sex positions are filled,
                // and the remaining cells keep their column default.
                for (int i = 0; i < subdirtable.Columns.Count; i++)
                {
                    datarow[i] = subdirtable.Rows[j][i];
                }
                // Each row is added only after all its cells are set. If a conversion throws
                // partway through, the rows already added stay in ResultTable.
                GlobalState.ServiceClient.ResultTable.Rows.Add(datarow);
            }
        }

    }
}
