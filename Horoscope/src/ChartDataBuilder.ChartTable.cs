/*
 * Builds an in-memory table of chart rows from the LeoPalmData table of a database file under the
 * Data folder, filling in stored position values that are still missing. Rows are picked either
 * for one DirNo plus its subdirectories or for every row with SubDirNo 0. Any missing value
 * columns are added to both the database and the table. Each row with empty cached values has its
 * comma-separated SubDirDetail parsed into a SetClass, installed as GlobalFunction.ActiveSet and
 * run through Astronomy, and the results are written to both the database and the row. Integer and
 * label columns are then derived from ParseDegreeValues, and the shared ActiveSet is restored at
 * the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DallaRa;
using System.Windows.Forms;
using System.Data;

public sealed partial class ChartDataBuilder
{
    /// <summary>
    /// Selects rows by b, adds any missing persisted columns, fills empty cached positions, then
    /// appends derived columns from the degrees that ParseDegreeValues returns for p. Every query
    /// and update goes to the file "Data\\" + e, so the database is changed as a side effect of
    /// building the table.
    /// </summary>
    public System.Data.DataTable BuildChartTable(int b, string e, byte p)
    {
        DataTable dt = new DataTable();
        if (b > 0)
        {
            // This first query only collects the SubDirNo values of rows under DirNo b; their
            // details are read by the second query.
            String q = "Select DirNo,SubDirName,SubDirNo from LeoPalmData where DirNo=" + b + " and subDirNo>0 order by SubDirName";
            dt = DBModule.GetDataTable(q, "Data\\" + e, false);
            // Builds the IN list starting with b itself. For example, b = 5 with subdirectories 7
            // and 9 gives "5,7,9,", and the trailing comma is removed below.
            string sn = b + ",";
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    sn = sn + dt.Rows[i]["SubDirNo"].ToString() + ",";
                }
            }
            // This always trims exactly one character. That is safe even with no subdirectories,
            // because sn still ends with the comma after b: "5," becomes "5".
            sn = sn.Substring(0, sn.Length - 1);
            // Reloads full rows for the directory and its subdirectories, skipping those with an
            // empty SubDirDetail, since the loop below splits that field.
            q = "Select * from LeoPalmData where DirNo in (" + sn + ")  and subdirdetail<>'' order by SubDirName";
            dt = DBModule.GetDataTable(q, "Data\\" + e, false);

        }
        else
        {
            // With b zero or negative, every row with SubDirNo 0 and a non-empty SubDirDetail is
            // taken.
            String q = "Select * from LeoPalmData where SubDirNo=0  and subdirdetail<>'' order by SubDirName";
            dt = DBModule.GetDataTable(q, "Data\\" + e, false);

        }
        // Event names come from columns named "Ev_" plus at least one character, with the prefix
        // stripped, so "Ev_X" yields "X". These names drive the PD_ and PDHelio_ columns below.
        List<string> eventNames = dt.Columns.Cast<DataColumn>()
                                     .Where(c => c.ColumnName.Length > 3 && c.ColumnName.Substring(0, 3) == "Ev_")
                                     .Select(c => c.ColumnName.Substring(3)).ToList<string>();
        eventNames.Sort();
        List<string> cols = dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToList<string>();
        cols.Sort();
        // Each missing column is added both to the database with ALTER TABLE and to the in-memory
        // table. The per-row code indexes these columns by name and would throw if they existed
        // only in the database.
        if (!cols.Contains("PlanetDegree"))
        {
            DBModule.GetExecuteNonQuery("Alter table LeoPalmData add column PlanetDegree TEXT", "Data\\" + e, false);
            dt.Columns.Add("PlanetDegree");
        }
        if (!cols.Contains("HelioDegree"))
        {
            DBModule.GetExecuteNonQuery("Alter table LeoPalmData add column HelioDegree TEXT", "Data\\" + e, false);
            dt.Columns.Add("HelioDegree");
        }
        if (!cols.Contains("Combust"))
        {
            DBModule.GetExecuteNonQuery("Alter table LeoPalmData add column Combust TEXT", "Data\\" + e, false);
            dt.Columns.Add("Combust");
        }
        if (!cols.Contains("Retro"))
        {
            DBModule.GetExecuteNonQuery("Alter table LeoPalmData add column Retro TEXT", "Data\\" + e, false);
            dt.Columns.Add("Retro");
        }
        // For each event, ensures the geocentric (PD_) and heliocentric (PDHelio_) cache columns
        // exist, in the same two places.
        for (int f = 0; f < eventNames.Count; f++)
        {
            string fv = "PD_" + eventNames[f];
            if (!cols.Contains(fv))
            {
                DBModule.GetExecuteNonQuery("Alter table LeoPalmData add column " + fv + " TEXT", "Data\\" + e, false);
                dt.Columns.Add(fv);
            }
            fv = "PDHelio_" + eventNames[f];
            if (!cols.Contains(fv))
            {
                DBModule.GetExecuteNonQuery("Alter table LeoPalmData add column " + fv + " TEXT", "Data\\" + e, false);
                dt.Columns.Add(fv);
            }
        }

        // The derived columns from here on exist only in memory and are never written back.
        // DataColumnCollection.Add throws on a duplicate name, so the query result must not
        // already contain any of these names.
        dt.Columns.Add("Asc", typeof(int));
        dt.Columns.Add("Sun", typeof(int));
        dt.Columns.Add("Mon", typeof(int));
        dt.Columns.Add("Mar", typeof(int));
        dt.Columns.Add("Mer", typeof(int));
        dt.Columns.Add("Jup", typeof(int));
        dt.Columns.Add("Ven", typeof(int));
        dt.Columns.Add("Sat", typeof(int));
        dt.Columns.Add("Rah", typeof(int));
        dt.Columns.Add("Ket", typeof(int));
        // Nx0 to Nx9 and Case_Nx0 to Case_Nx9 take their values from pd[0] to pd[9] in order.
        dt.Columns.Add("Nx0", typeof(int));
        dt.Columns.Add("Nx1", typeof(int));
        dt.Columns.Add("Nx2", typeof(int));
        dt.Columns.Add("Nx3", typeof(int));
        dt.Columns.Add("Nx4", typeof(int));
        dt.Columns.Add("Nx5", typeof(int));
        dt.Columns.Add("Nx6", typeof(int));
        dt.Columns.Add("Nx7", typeof(int));
        dt.Columns.Add("Nx8", typeof(int));
        dt.Columns.Add("Nx9", typeof(int));
        dt.Columns.Add("Case_Nx0", typeof(int));
        dt.Columns.Add("Case_Nx1", typeof(int));
        dt.Columns.Add("Case_Nx2", typeof(int));
        dt.Columns.Add("Case_Nx3", typeof(int));
        dt.Columns.Add("Case_Nx4", typeof(int));
        dt.Columns.Add("Case_Nx5", typeof(int));
        dt.Columns.Add("Case_Nx6", typeof(int));
        dt.Columns.Add("Case_Nx7", typeof(int));
        dt.Columns.Add("Case_Nx8", typeof(int));
        dt.Columns.Add("Case_Nx9", typeof(int));
        // Rasi0Deg2 to Rasi9Deg2 hold a two-way split and Rasi0Deg3 to Rasi9Deg3 a three-way
        // split, one for each of pd[0] to pd[9].
        dt.Columns.Add("Rasi0Deg2", typeof(string));
        dt.Columns.Add("Rasi1Deg2", typeof(string));
        dt.Columns.Add("Rasi2Deg2", typeof(string));
        dt.Columns.Add("Rasi3Deg2", typeof(string));
        dt.Columns.Add("Rasi4Deg2", typeof(string));
        dt.Columns.Add("Rasi5Deg2", typeof(string));
        dt.Columns.Add("Rasi6Deg2", typeof(string));
        dt.Columns.Add("Rasi7Deg2", typeof(string));
        dt.Columns.Add("Rasi8Deg2", typeof(string));
        dt.Columns.Add("Rasi9Deg2", typeof(string));
        dt.Columns.Add("Rasi0Deg3", typeof(string));
        dt.Columns.Add("Rasi1Deg3", typeof(string));
        dt.Columns.Add("Rasi2Deg3", typeof(string));
        dt.Columns.Add("Rasi3Deg3", typeof(string));
        dt.Columns.Add("Rasi4Deg3", typeof(string));
        dt.Columns.Add("Rasi5Deg3", typeof(string));
        dt.Columns.Add("Rasi6Deg3", typeof(string));
        dt.Columns.Add("Rasi7Deg3", typeof(string));
        dt.Columns.Add("Rasi8Deg3", typeof(string));
        dt.Columns.Add("Rasi9Deg3", typeof(string));
        dt.Columns.Add("SubGroupNo", typeof(int));
        // The loop overwrites GlobalFunction.ActiveSet once per row. Any existing set is therefore
        // first copied, through the four Copy calls, into a fresh SetClass so it can be put back
        // after the loop.
        SetClass activeSet1 = null;
        if (GlobalFunction.ActiveSet != null)
        {
            activeSet1 = new SetClass();
            activeSet1.CopyInputVars(ref GlobalFunction.ActiveSet);
            activeSet1.CopyCalculations(ref GlobalFunction.ActiveSet);
            activeSet1.CopyAstroOptions(ref GlobalFunction.ActiveSet);
            activeSet1.CopyHoraryData(ref GlobalFunction.ActiveSet);
        }
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            // Cached values count as missing when any of PlanetDegree, Combust or Retro reads as
            // empty. A database null also gives an empty ToString, so null cells are recomputed
            // too.
            if (dt.Rows[i]["PlanetDegree"].ToString() == "" || dt.Rows[i]["PlanetDegree"] == null || dt.Rows[i]["Combust"].ToString() == "" || dt.Rows[i]["Combust"] == null || dt.Rows[i]["Retro"].ToString() == "" || dt.Rows[i]["Retro"] == null)
            {
                // SubDirDetail fields used by position: 1 date, 2 time, 6 latitude, 7 longitude, 8
                // zone and 9 the TCor character. The field must split into at least ten parts, or
                // the indexing throws.
                string[] par = dt.Rows[i]["SubDirDetail"].ToString().Split(',');
                SetClass currSet = new SetClass();
                DtType z = new DtType();
                z.StrToDtType(par[1]);
                currSet.DOB = z;
                TmType t = new TmType();
                // A blank time field falls back to noon, "12:00:00".
                if (par[2] == "")
                    t.StrToTmType("12:00:00");
                else
                    t.StrToTmType(par[2]);
                currSet.TOB = t;
                LatLongType lat = new LatLongType();
                lat.StrToLatLongType(par[6]);
                currSet.Latitude = lat;
                LatLongType lng = new LatLongType();
                lng.StrToLatLongType(par[7]);
                currSet.Longitude = lng;
                LatLongType z1 = new LatLongType();
                z1.StrToLatLongType(par[8]);
                currSet.Zone = z1;
                currSet.TCorString = par[9];
                // Convert.ToChar(string) needs a string of exactly one character, otherwise it
                // throws FormatException. The character is mapped to a list index and then to the
                // TCor value.
                currSet.TCor = GlobalFunction.GetTCorValFromIndex(GlobalFunction.GetTCorListIndex(Convert.ToChar(currSet.TCorString)));
                GlobalFunction.ActiveSet = null;
                // After SetAstroData, PlanetDegree, Combust and Retro are read back from
                // GlobalFunction.ActiveSet, so the row's set has to be installed there before the
                // Astronomy call.
                GlobalFunction.ActiveSet = currSet;
                Astronomy astro = new Astronomy();
                astro.SetAstroData();
                // Each result array is stored as a comma-joined string, the same form the cached
                // columns are later read in.
                String sgn = string.Join(",", GlobalFunction.ActiveSet.PlanetDegree);
                String cmb = string.Join(",", GlobalFunction.ActiveSet.Combust);
                String ret = string.Join(",", GlobalFunction.ActiveSet.Retro);
                // The database row is matched on Dirno and SubdirName, with single quotes in the
                // name doubled. Every row sharing that pair receives the same values.
                String sq = "update LeopalmData set PlanetDegree='" + sgn + "',Combust='" + cmb + "',Retro='" + ret + "' where Dirno=" + dt.Rows[i]["Dirno"].ToString() + " and SubdirName='" + dt.Rows[i]["SubDirName"].ToString().Replace("'", "''") + "'";
                DBModule.GetExecuteNonQuery(sq, "Data\\" + e, false);
                // The new values are mirrored into the in-memory row so that ParseDegreeValues
                // below sees them without another query.
                dt.Rows[i]["PlanetDegree"] = sgn;
                dt.Rows[i]["Combust"] = cmb;
                dt.Rows[i]["Retro"] = ret;
            }
            // HelioDegree is checked on its own, so a row that already has PlanetDegree but no
            // HelioDegree gets only this computation.
            if (dt.Rows[i]["HelioDegree"].ToString() == "" || dt.Rows[i]["HelioDegree"] == null)
            {
                string[] par = dt.Rows[i]["SubDirDetail"].ToString().Split(',');
                SetClass currSet = new SetClass();
                DtType z = new DtType();
                z.StrToDtType(par[1]);
                currSet.DOB = z;
                TmType t = new TmType();
                if (par[2] == "")
                    t.StrToTmType("12:00:00");
                else
                    t.StrToTmType(par[2]);
                currSet.TOB = t;
                LatLongType lat = new LatLongType();
                lat.StrToLatLongType(par[6]);
                currSet.Latitude = lat;
                LatLongType lng = new LatLongType();
                lng.StrToLatLongType(par[7]);
                currSet.Longitude = lng;
                LatLongType z1 = new LatLongType();
                z1.StrToLatLongType(par[8]);
                currSet.Zone = z1;
                currSet.TCorString = par[9];
                currSet.TCor = GlobalFunction.GetTCorValFromIndex(GlobalFunction.GetTCorListIndex(Convert.ToChar(currSet.TCorString)));
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = currSet;
                Astronomy astro = new Astronomy();
                double[] HelioDegree = new double[4];
                // Converts the row's birth date and time into a day count, which
                // CalcPlnDegreeSayan turns into positions. Mode 2 is the one used for every
                // HelioDegree and PDHelio_ value.
                double days = astro.Days(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB);
                HelioDegree = astro.CalcPlnDegreeSayan(days, 2);
                String hld = string.Join(",", HelioDegree);
                String sq = "update LeopalmData set HelioDegree='" + hld + "' where Dirno=" + dt.Rows[i]["Dirno"].ToString() + " and SubdirName='" + dt.Rows[i]["SubDirName"].ToString().Replace("'", "''") + "'";
                DBModule.GetExecuteNonQuery(sq, "Data\\" + e, false);
                dt.Rows[i]["HelioDegree"] = hld;
            }
            // Event positions are computed only for events whose Ev_ cell holds a value and whose
            // PD_ cell is still empty.
            for (int f = 0; f < eventNames.Count; f++)
            {
                string fv = "PD_" + eventNames[f];
                string ev = "Ev_" + eventNames[f];
                if (dt.Rows[i][ev].ToString().Length > 0)
                {
                    // Only PD_ is tested. PDHelio_ is filled in the same block, so a row with PD_
                    // set but PDHelio_ empty is left unchanged.
                    if (dt.Rows[i][fv].ToString() == "" || dt.Rows[i][fv] == null)
                    {
                        string[] par = dt.Rows[i]["SubDirDetail"].ToString().Split(',');
                        SetClass currSet = new SetClass();
                        DtType z = new DtType();
                        // The event's Ev_ value replaces the birth date, the time is fixed at
                        // noon, and the place fields still come from SubDirDetail.
                        z.StrToDtType(dt.Rows[i][ev].ToString());
                        currSet.DOB = z;
                        TmType t = new TmType();
                        t.StrToTmType("12:00:00");
                        currSet.TOB = t;
                        LatLongType lat = new LatLongType();
                        lat.StrToLatLongType(par[6]);
                        currSet.Latitude = lat;
                        LatLongType lng = new LatLongType();
                        lng.StrToLatLongType(par[7]);
                        currSet.Longitude = lng;
                        LatLongType z1 = new LatLongType();
                        z1.StrToLatLongType(par[8]);
                        currSet.Zone = z1;
                        currSet.TCorString = par[9];
                        currSet.TCor = GlobalFunction.GetTCorValFromIndex(GlobalFunction.GetTCorListIndex(Convert.ToChar(currSet.TCorString)));
                        GlobalFunction.ActiveSet = null;
                        GlobalFunction.ActiveSet = currSet;
                        Astronomy astro = new Astronomy();
                        // Unlike the birth-date block, PlanetDegreeCalcFlag is cleared on the new
                        // set before SetAstroData runs.
                        GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
                        astro.SetAstroData();
                        double[] EvePlanetDegree = new double[4];
                        double days = astro.Days(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB);
                        // Mode 3 produces the value stored in PD_; the PDHelio_ value below uses
                        // mode 2 with the same day count.
                        EvePlanetDegree = astro.CalcPlnDegreeSayan(days, 3);
                        String evep = string.Join(",", EvePlanetDegree);
                        String sq = "update LeopalmData set " + fv + "='" + evep + "' where Dirno=" + dt.Rows[i]["Dirno"].ToString() + " and SubdirName='" + dt.Rows[i]["SubDirName"].ToString().Replace("'", "''") + "'";
                        DBModule.GetExecuteNonQuery(sq, "Data\\" + e, false);
                        dt.Rows[i][fv] = evep;
                        // fv is reused for the PDHelio_ column name, so the update below targets
                        // that column.
                        fv = "PDHelio_" + eventNames[f];
                        days = astro.Days(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB);
                        EvePlanetDegree = astro.CalcPlnDegreeSayan(days, 2);
                        evep = string.Join(",", EvePlanetDegree);

                        sq = "update LeopalmData set " + fv + "='" + evep + "' where Dirno=" + dt.Rows[i]["Dirno"].ToString() + " and SubdirName='" + dt.Rows[i]["SubDirName"].ToString().Replace("'", "''") + "'";
                        DBModule.GetExecuteNonQuery(sq, "Data\\" + e, false);
                        dt.Rows[i][fv] = evep;
                    }
                }
            }
            // Indexes 0 to 9 of the result are read, so ParseDegreeValues must return at least ten
            // values for any p.
            double[] pd = ParseDegreeValues(p, dt.Rows[i]["PlanetDegree"].ToString(), dt.Rows[i]["HelioDegree"].ToString());
            // Each 30-unit band of the value gives a 1-based number. For example, 45.0 gives
            // floor(1.5) + 1 = 2, 0 gives 1, and 359.9 gives 12.
            dt.Rows[i]["Asc"] = (int)Math.Floor(pd[0] / 30) + 1;
            dt.Rows[i]["Sun"] = (int)Math.Floor(pd[1] / 30) + 1;
            dt.Rows[i]["Mon"] = (int)Math.Floor(pd[2] / 30) + 1;
            dt.Rows[i]["Mar"] = (int)Math.Floor(pd[3] / 30) + 1;
            dt.Rows[i]["Mer"] = (int)Math.Floor(pd[4] / 30) + 1;
            dt.Rows[i]["Jup"] = (int)Math.Floor(pd[5] / 30) + 1;
            dt.Rows[i]["Ven"] = (int)Math.Floor(pd[6] / 30) + 1;
            dt.Rows[i]["Sat"] = (int)Math.Floor(pd[7] / 30) + 1;
            dt.Rows[i]["Rah"] = (int)Math.Floor(pd[8] / 30) + 1;
            dt.Rows[i]["Ket"] = (int)Math.Floor(pd[9] / 30) + 1;
            // The value is split into bands of 40/3 units, also counted from 1. For example, 45.0
            // gives floor(135 / 40) + 1 = 3 + 1 = 4.
            dt.Rows[i]["Nx0"] = (int)Math.Floor(pd[0] * 3 / 40) + 1;
            dt.Rows[i]["Nx1"] = (int)Math.Floor(pd[1] * 3 / 40) + 1;
            dt.Rows[i]["Nx2"] = (int)Math.Floor(pd[2] * 3 / 40) + 1;
            dt.Rows[i]["Nx3"] = (int)Math.Floor(pd[3] * 3 / 40) + 1;
            dt.Rows[i]["Nx4"] = (int)Math.Floor(pd[4] * 3 / 40) + 1;
            dt.Rows[i]["Nx5"] = (int)Math.Floor(pd[5] * 3 / 40) + 1;
            dt.Rows[i]["Nx6"] = (int)Math.Floor(pd[6] * 3 / 40) + 1;
            dt.Rows[i]["Nx7"] = (int)Math.Floor(pd[7] * 3 / 40) + 1;
            dt.Rows[i]["Nx8"] = (int)Math.Floor(pd[8] * 3 / 40) + 1;
            dt.Rows[i]["Nx9"] = (int)Math.Floor(pd[9] * 3 / 40) + 1;
            // Adds floor(band * 3 / 4) to the Nx number, where band is the 30-unit number from
            // above. For example, 45.0 gives Nx 4 plus floor(2 * 0.75) = 1, so 5.
            dt.Rows[i]["Case_Nx0"] = (int)Math.Floor(pd[0] * 3 / 40) + 1 + Convert.ToInt32(Math.Floor(((Convert.ToInt32(Math.Floor(pd[0] / 30) + 1)) * 3 / 4.0f)));
            dt.Rows[i]["Case_Nx1"] = (int)Math.Floor(pd[1] * 3 / 40) + 1 + Convert.ToInt32(Math.Floor(((Convert.ToInt32(Math.Floor(pd[1] / 30) + 1)) * 3 / 4.0f)));
            dt.Rows[i]["Case_Nx2"] = (int)Math.Floor(pd[2] * 3 / 40) + 1 + Convert.ToInt32(Math.Floor(((Convert.ToInt32(Math.Floor(pd[2] / 30) + 1)) * 3 / 4.0f)));
            dt.Rows[i]["Case_Nx3"] = (int)Math.Floor(pd[3] * 3 / 40) + 1 + Convert.ToInt32(Math.Floor(((Convert.ToInt32(Math.Floor(pd[3] / 30) + 1)) * 3 / 4.0f)));
            dt.Rows[i]["Case_Nx4"] = (int)Math.Floor(pd[4] * 3 / 40) + 1 + Convert.ToInt32(Math.Floor(((Convert.ToInt32(Math.Floor(pd[4] / 30) + 1)) * 3 / 4.0f)));
            dt.Rows[i]["Case_Nx5"] = (int)Math.Floor(pd[5] * 3 / 40) + 1 + Convert.ToInt32(Math.Floor(((Convert.ToInt32(Math.Floor(pd[5] / 30) + 1)) * 3 / 4.0f)));
            dt.Rows[i]["Case_Nx6"] = (int)Math.Floor(pd[6] * 3 / 40) + 1 + Convert.ToInt32(Math.Floor(((Convert.ToInt32(Math.Floor(pd[6] / 30) + 1)) * 3 / 4.0f)));
            dt.Rows[i]["Case_Nx7"] = (int)Math.Floor(pd[7] * 3 / 40) + 1 + Convert.ToInt32(Math.Floor(((Convert.ToInt32(Math.Floor(pd[7] / 30) + 1)) * 3 / 4.0f)));
            dt.Rows[i]["Case_Nx8"] = (int)Math.Floor(pd[8] * 3 / 40) + 1 + Convert.ToInt32(Math.Floor(((Convert.ToInt32(Math.Floor(pd[8] / 30) + 1)) * 3 / 4.0f)));
            dt.Rows[i]["Case_Nx9"] = (int)Math.Floor(pd[9] * 3 / 40) + 1 + Convert.ToInt32(Math.Floor(((Convert.ToInt32(Math.Floor(pd[9] / 30) + 1)) * 3 / 4.0f)));
            int tn = 1;
            // The split is 1 when FloorRemainder of the value by 30 is below 15, and 2 otherwise.
            tn = CalculationHelpers.FloorRemainder(pd[0], 30) < 15 ? 1 : 2;
            // rasiNames is indexed by the 1-based band number, so it must have an entry at every
            // band index that can occur. For example, 45.0 gives band 2, remainder 15 and split 2,
            // so the label is rasiNames[2] + "-2".
            dt.Rows[i]["Rasi0Deg2"] = rasiNames[(int)Math.Floor(pd[0] / 30) + 1] + "-" + tn;
            tn = CalculationHelpers.FloorRemainder(pd[1], 30) < 15 ? 1 : 2;
            dt.Rows[i]["Rasi1Deg2"] = rasiNames[(int)Math.Floor(pd[1] / 30) + 1] + "-" + tn;
            tn = CalculationHelpers.FloorRemainder(pd[2], 30) < 15 ? 1 : 2;
            dt.Rows[i]["Rasi2Deg2"] = rasiNames[(int)Math.Floor(pd[2] / 30) + 1] + "-" + tn;
            tn = CalculationHelpers.FloorRemainder(pd[3], 30) < 15 ? 1 : 2;
            dt.Rows[i]["Rasi3Deg2"] = rasiNames[(int)Math.Floor(pd[3] / 30) + 1] + "-" + tn;
            tn = CalculationHelpers.FloorRemainder(pd[4], 30) < 15 ? 1 : 2;
            dt.Rows[i]["Rasi4Deg2"] = rasiNames[(int)Math.Floor(pd[4] / 30) + 1] + "-" + tn;
            tn = CalculationHelpers.FloorRemainder(pd[5], 30) < 15 ? 1 : 2;
            dt.Rows[i]["Rasi5Deg2"] = rasiNames[(int)Math.Floor(pd[5] / 30) + 1] + "-" + tn;
            tn = CalculationHelpers.FloorRemainder(pd[6], 30) < 15 ? 1 : 2;
            dt.Rows[i]["Rasi6Deg2"] = rasiNames[(int)Math.Floor(pd[6] / 30) + 1] + "-" + tn;
            tn = CalculationHelpers.FloorRemainder(pd[7], 30) < 15 ? 1 : 2;
            dt.Rows[i]["Rasi7Deg2"] = rasiNames[(int)Math.Floor(pd[7] / 30) + 1] + "-" + tn;
            tn = CalculationHelpers.FloorRemainder(pd[8], 30) < 15 ? 1 : 2;
            dt.Rows[i]["Rasi8Deg2"] = rasiNames[(int)Math.Floor(pd[8] / 30) + 1] + "-" + tn;
            tn = CalculationHelpers.FloorRemainder(pd[9], 30) < 15 ? 1 : 2;
            dt.Rows[i]["Rasi9Deg2"] = rasiNames[(int)Math.Floor(pd[9] / 30) + 1] + "-" + tn;
            // Three-way split of the same remainder: below 10 gives 1, from 10 up to but not
            // including 20 gives 2, and 20 or more gives 3. For example, 45.0 has remainder 15 and
            // gives 2.
            tn = (CalculationHelpers.FloorRemainder(pd[0], 30) < 10 ? 1 : ((CalculationHelpers.FloorRemainder(pd[0], 30) >= 10 && CalculationHelpers.FloorRemainder(pd[0], 30) < 20) ? 2 : 3));
            dt.Rows[i]["Rasi0Deg3"] = rasiNames[(int)Math.Floor(pd[0] / 30) + 1] + "-" + tn;
            tn = (CalculationHelpers.FloorRemainder(pd[1], 30) < 10 ? 1 : ((CalculationHelpers.FloorRemainder(pd[1], 30) >= 10 && CalculationHelpers.FloorRemainder(pd[1], 30) < 20) ? 2 : 3));
            dt.Rows[i]["Rasi1Deg3"] = rasiNames[(int)Math.Floor(pd[1] / 30) + 1] + "-" + tn;
            tn = (CalculationHelpers.FloorRemainder(pd[2], 30) < 10 ? 1 : ((CalculationHelpers.FloorRemainder(pd[2], 30) >= 10 && CalculationHelpers.FloorRemainder(pd[2], 30) < 20) ? 2 : 3));
            dt.Rows[i]["Rasi2Deg3"] = rasiNames[(int)Math.Floor(pd[2] / 30) + 1] + "-" + tn;
            tn = (CalculationHelpers.FloorRemainder(pd[3], 30) < 10 ? 1 : ((CalculationHelpers.FloorRemainder(pd[3], 30) >= 10 && CalculationHelpers.FloorRemainder(pd[3], 30) < 20) ? 2 : 3));
            dt.Rows[i]["Rasi3Deg3"] = rasiNames[(int)Math.Floor(pd[3] / 30) + 1] + "-" + tn;
            tn = (CalculationHelpers.FloorRemainder(pd[4], 30) < 10 ? 1 : ((CalculationHelpers.FloorRemainder(pd[4], 30) >= 10 && CalculationHelpers.FloorRemainder(pd[4], 30) < 20) ? 2 : 3));
            dt.Rows[i]["Rasi4Deg3"] = rasiNames[(int)Math.Floor(pd[4] / 30) + 1] + "-" + tn;
            tn = (CalculationHelpers.FloorRemainder(pd[5], 30) < 10 ? 1 : ((CalculationHelpers.FloorRemainder(pd[5], 30) >= 10 && CalculationHelpers.FloorRemainder(pd[5], 30) < 20) ? 2 : 3));
            dt.Rows[i]["Rasi5Deg3"] = rasiNames[(int)Math.Floor(pd[5] / 30) + 1] + "-" + tn;
            tn = (CalculationHelpers.FloorRemainder(pd[6], 30) < 10 ? 1 : ((CalculationHelpers.FloorRemainder(pd[6], 30) >= 10 && CalculationHelpers.FloorRemainder(pd[6], 30) < 20) ? 2 : 3));
            dt.Rows[i]["Rasi6Deg3"] = rasiNames[(int)Math.Floor(pd[6] / 30) + 1] + "-" + tn;
            tn = (CalculationHelpers.FloorRemainder(pd[7], 30) < 10 ? 1 : ((CalculationHelpers.FloorRemainder(pd[7], 30) >= 10 && CalculationHelpers.FloorRemainder(pd[7], 30) < 20) ? 2 : 3));
            dt.Rows[i]["Rasi7Deg3"] = rasiNames[(int)Math.Floor(pd[7] / 30) + 1] + "-" + tn;
            tn = (CalculationHelpers.FloorRemainder(pd[8], 30) < 10 ? 1 : ((CalculationHelpers.FloorRemainder(pd[8], 30) >= 10 && CalculationHelpers.FloorRemainder(pd[8], 30) < 20) ? 2 : 3));
            dt.Rows[i]["Rasi8Deg3"] = rasiNames[(int)Math.Floor(pd[8] / 30) + 1] + "-" + tn;
            tn = (CalculationHelpers.FloorRemainder(pd[9], 30) < 10 ? 1 : ((CalculationHelpers.FloorRemainder(pd[9], 30) >= 10 && CalculationHelpers.FloorRemainder(pd[9], 30) < 20) ? 2 : 3));
            dt.Rows[i]["Rasi9Deg3"] = rasiNames[(int)Math.Floor(pd[9] / 30) + 1] + "-" + tn;
            // SubGroupNo is always 0 when the table is built.
            dt.Rows[i]["SubGroupNo"] = 0;
        }
        // The last row's set is cleared first. When no set existed before the call, ActiveSet ends
        // null rather than left pointing at a row's data.
        GlobalFunction.ActiveSet = null;
        if (activeSet1 != null)
        {
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = activeSet1;
        }
        // The returned table holds the stored columns, now including any values computed during
        // this call, plus the derived in-memory columns.
        return dt;
    }
}
