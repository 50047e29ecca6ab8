/*
 * Builds a chart table from the LeoPalmData table in a database file under the Data folder. It
 * selects either one directory with its subdirectories or the top-level entries, and can require a
 * filter column to be non-empty. Before the row loop it adds any missing cache columns
 * (PlanetDegree, HelioDegree, PD_ and PDHelio_ per event) to both the database and the loaded
 * table. The loop keeps and skips rows in a repeating pattern and fills empty cached degree
 * strings by running Astronomy against a per-row GlobalFunction.ActiveSet. Each computed value is
 * written back to the database and the table. From the degrees it derives sign, Nx, Case and Rasi
 * columns into a new table, and at the end it restores the ActiveSet saved at the start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using DallaRa;
using PdfSharp.Drawing;

#region-----------MainClass---------


public sealed partial class ChartDataBuilder
{
    /// <summary>
    /// chartMode is only passed to ParseDegreeValues; keepCount and skipCount set the keep/skip row
    /// pattern; dirNo above zero selects a directory group, otherwise top-level rows are read.
    /// </summary>
    public DataTable BuildChartTable(int dirNo, string dbName, string filterColumn,byte chartMode,int keepCount,int skipCount)
    {
        string cv = "";
        string condition = "";
        // An empty filterColumn adds no condition; otherwise the name is pasted into every query
        // as a column that must not be an empty string.
        if (filterColumn != "")
        {
            condition = " and " + filterColumn + "<>''";
        }
      

        DataTable dt = new DataTable();
        string cmd = "";
        if (dirNo > 0)
        {
            // This first query only gathers the SubDirNo values of dirNo's subdirectories; its
            // rows are replaced by the second query.
            cmd = "Select DirNo,SubDirName,SubDirNo from LeoPalmData where DirNo=" + dirNo + " and subDirNo>0 " + condition + " order by SubDirName";
            dt = DBModule.GetDataTable(cmd, "Data\\" + dbName,false); 

            // The list starts with dirNo itself so the directory's own rows are included; e.g.
            // dirNo 5 with subdirectories 7 and 9 gives "5,7,9," and the trailing comma is cut to
            // "5,7,9". With no subdirectories it becomes just "5".
            string ids = dirNo.ToString() + ",";  
            if(dt.Rows.Count>0)
            {
                for(int d=0;d<dt.Rows.Count;d++)
                {
                    ids = ids + dt.Rows[d]["SubDirNo"].ToString() + "," ;
                }
            }
            ids = ids.Substring(0, ids.Length - 1);

            // Loads full rows for every listed DirNo, but only those with a non-empty
            // SubDirDetail, since the degree calculations below parse that field.
            cmd = "Select * from LeoPalmData where DirNo in (" + ids + ")  and subdirdetail<>'' " +condition + " order by SubDirName";
            dt = DBModule.GetDataTable(cmd,"Data\\" + dbName,false);
        }
        else
        {
            // With dirNo zero or negative only entries whose SubDirNo is 0 are read.
            cmd = "Select * from LeoPalmData where SubDirNo=0  and subdirdetail<>'' " + condition + " order by SubDirName";
            dt = DBModule.GetDataTable(cmd, "Data\\" + dbName, false); 
        }

       
        // Collects event names from every column containing "Ev_" and drops the first three
        // characters, so "Ev_X" yields "X"; each name drives a PD_ and a PDHelio_ column below.
        List<string> lst = (from dc in dt.Columns.Cast<DataColumn>()
                            where dc.ColumnName.Contains("Ev_")
                            select dc.ColumnName.Substring(3)).ToList();

        //Sort based on events
        lst.Sort();

        // Snapshot of the loaded column names, used only to decide which cache columns still have
        // to be created.
        List<string> cols = (from DataColumn column in dt.Columns select column.ColumnName).ToList();
        //Sort based on names
        cols.Sort();

        // Missing cache columns are added to the database table and to dt, so the row loop can
        // read them; new cells are DBNull, whose ToString is "", so they get computed.
        if (!cols.Contains("PlanetDegree")) 
        {
            DBModule.GetExecuteNonQuery("Alter table LeoPalmData add column PlanetDegree TEXT", "Data\\" + dbName, false);
            dt.Columns.Add("PlanetDegree", typeof(string));
        }
        if (!cols.Contains("HelioDegree"))
        {
            DBModule.GetExecuteNonQuery("Alter table LeoPalmData add column HelioDegree TEXT", "Data\\" + dbName, false);
            dt.Columns.Add("HelioDegree", typeof(string));
        }

        // Each event needs two cache columns, PD_name and PDHelio_name, created the same way as
        // PlanetDegree.
        for (int n = 0; n < lst.Count; n++)
        {
            cv = "PD_" + lst[n];
            if (!cols.Contains(cv))
            {
                DBModule.GetExecuteNonQuery("Alter table LeoPalmData add column " + cv + " TEXT", "Data\\" + dbName, false);
                dt.Columns.Add(cv, typeof(string)); 
            }

            cv = "PDHelio_" + lst[n];
            if (!cols.Contains(cv))
            {
                DBModule.GetExecuteNonQuery("Alter table LeoPalmData add column " + cv + " TEXT", "Data\\" + dbName, false);
                dt.Columns.Add(cv, typeof(string));
            }
        }

        // These derived columns exist only in memory; they are added before ndt copies dt's schema
        // so the result table carries them too.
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

        // The loop replaces GlobalFunction.ActiveSet with a new set per row, so a copy of the
        // current set is taken here and put back at the end; it stays null if no set was active.
        SetClass lset = null;
        if (GlobalFunction.ActiveSet != null)
        {
            lset = new SetClass();
            lset.CopyInputVars(ref GlobalFunction.ActiveSet);
            lset.CopyCalculations(ref GlobalFunction.ActiveSet);
            lset.CopyAstroOptions(ref GlobalFunction.ActiveSet);
            lset.CopyHoraryData(ref GlobalFunction.ActiveSet);
        }

        // ndt gets dt's full column set, including the added ones, and receives only the rows the
        // keep/skip pattern lets through.
        DataTable ndt = new DataTable();
        for (int r = 0; r < dt.Columns.Count; r++) 
        {
            ndt.Columns.Add(new DataColumn(dt.Columns[r].ColumnName, dt.Columns[r].DataType));
        }

        // Keep/skip state: w is 1 while keeping and 2 while skipping, wst counts kept rows and n1
        // counts skipped ones. With keepCount 2 and skipCount 1, rows 0 and 1 are kept, 2 skipped,
        // 3 and 4 kept, 5 skipped. If skipCount is 0 or less every row is kept. If keepCount is 0
        // and skipCount 1, rows alternate starting with a skip.
        int wst = 0;
        int w = 1;
        int n1 = 0;
        for (int i=0;i<dt.Rows.Count;i++)
        {
            if(w==1)
            {
                wst++;
                if(keepCount>0)
                {
                    if (wst == (keepCount + 1))
                    {
                        wst = 0;
                        w=2;
                    }
                }
                else
                {
                    w = 2;
                }
            }
            if(w==2)
            {
                n1++;
                if(skipCount >0)
                {
                    if(n1 != skipCount + 1)
                    {
                        continue;
                    }
                    else
                    {
                        // The row that ends a skip run is itself kept and counted as the first of
                        // the next keep run, which is why wst becomes 1 here rather than 0.
                        n1 = 0;
                        wst++;
                        w = 1;
                    }
                }
                else
                {
                    w = 1;
                }
            }

            // The output row is created up front but filled only after all cache and derived
            // columns of dt.Rows[i] are set.
            DataRow row = ndt.NewRow();
            // Planet degrees are computed only when the cached string is empty, so each entry is
            // calculated once and later calls reuse the stored value.
            if (dt.Rows[i]["PlanetDegree"].ToString() == "" || dt.Rows[i]["PlanetDegree"]==null)
            {
                // SubDirDetail is a comma list read by position: 1 date, 2 time, 6 latitude, 7
                // longitude, 8 zone, 9 a one-character time correction code; fewer than ten fields
                // throws on the index.
                string[] str = dt.Rows[i]["SubDirDetail"].ToString().Split(',');
                SetClass aset = new SetClass();

                DtType d = new DtType();
                d.StrToDtType(str[1]);
                aset.DOB = d;

                TmType tm = new TmType();
                tm.StrToTmType(str[2]);
                aset.TOB = tm;

                LatLongType lg = new LatLongType();
                lg.StrToLatLongType(str[6]);
                aset.Latitude = lg;

                LatLongType lt = new LatLongType();
                lt.StrToLatLongType(str[7]);
                aset.Longitude = lt;

                LatLongType zs = new LatLongType();
                zs.StrToLatLongType(str[8]);
                aset.Zone = zs;

                aset.TCorString = str[9];
                // Convert.ToChar on a string throws unless it has exactly one character, so field
                // 9 must be a single character.
                aset.TCor = GlobalFunction.GetTCorValFromIndex(GlobalFunction.GetTCorListIndex(Convert.ToChar(aset.TCorString)));

                // The degrees are read back from GlobalFunction.ActiveSet.PlanetDegree after
                // SetAstroData, so this row's set has to be installed there first.
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = aset;

                Astronomy astro = new Astronomy();
                astro.SetAstroData();

                string pdegree = string.Join<double>(",", GlobalFunction.ActiveSet.PlanetDegree);
                // The update is keyed by DirNo and SubDirName, with apostrophes in the name
                // doubled for the SQL literal; the value is also written into dt so the steps
                // below see it.
                string upcmd = "update LeopalmData set PlanetDegree='" + pdegree + "' where Dirno=" + dt.Rows[i]["Dirno"].ToString() + " and SubdirName='" + dt.Rows[i]["SubDirName"].ToString().Replace("'", "''") + "'";
                DBModule.GetExecuteNonQuery(upcmd, "Data\\" + dbName, false);
                dt.Rows[i]["PlanetDegree"] = pdegree;
            }

            // HelioDegree is filled the same way, but from Days and CalcPlnDegreeSayan with mode 2
            // instead of SetAstroData.
            if (dt.Rows[i]["HelioDegree"].ToString() == "" || dt.Rows[i]["HelioDegree"] == null)
            {
                string[] str = dt.Rows[i]["SubDirDetail"].ToString().Split(',');
                SetClass aset = new SetClass();

                DtType d = new DtType();
                d.StrToDtType(str[1]);
                aset.DOB = d;

                TmType tm = new TmType();
                tm.StrToTmType(str[2]);
                aset.TOB = tm;

                LatLongType lg = new LatLongType();
                lg.StrToLatLongType(str[6]);
                aset.Latitude = lg;

                LatLongType lt = new LatLongType();
                lt.StrToLatLongType(str[7]);
                aset.Longitude = lt;

                LatLongType zs = new LatLongType();
                zs.StrToLatLongType(str[8]);
                aset.Zone = zs;

                aset.TCorString = str[9];
                aset.TCor = GlobalFunction.GetTCorValFromIndex(GlobalFunction.GetTCorListIndex(Convert.ToChar(aset.TCorString)));

                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = aset;

                Astronomy astro = new Astronomy();
                // The preallocated array is replaced by the array CalcPlnDegreeSayan returns.
                double[] pos=new double[4];

                double days = astro.Days(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB);
                pos = astro.CalcPlnDegreeSayan(days, 2);
                string hpdegree = string.Join<double>(",", pos);
                string hupcmd = "update LeopalmData set HelioDegree='" + hpdegree + "' where Dirno=" + dt.Rows[i]["Dirno"].ToString() + " and SubdirName='" + dt.Rows[i]["SubDirName"].ToString().Replace("'", "''") + "'";
                DBModule.GetExecuteNonQuery(hupcmd, "Data\\" + dbName, false);
                dt.Rows[i]["HelioDegree"] = hpdegree;
            }

            // For each event with a non-empty date whose PD_ cache is empty, both PD_ and PDHelio_
            // are computed. The event date replaces the birth date, the time is fixed at 12:00:00,
            // and the place and correction still come from SubDirDetail.
            for (int j = 0; j < lst.Count; j++)
            {
                cv = "PD_" + lst[j];
                string evv = "Ev_" + lst[j];
                if(dt.Rows[i][evv].ToString().Length>0)
                {
                    // PDHelio_ is filled only inside this branch, so it is recomputed only while
                    // PD_ for the same event is still empty.
                    if (dt.Rows[i][cv].ToString() == "" || dt.Rows[i][cv] == null)
                    {
                        string[] str = dt.Rows[i]["SubDirDetail"].ToString().Split(',');
                        SetClass aset = new SetClass();

                        DtType d = new DtType();
                        d.StrToDtType(dt.Rows[i][evv].ToString());
                        aset.DOB = d;

                        TmType tm = new TmType();
                        tm.StrToTmType("12:00:00");
                        aset.TOB = tm;

                        LatLongType lg = new LatLongType();
                        lg.StrToLatLongType(str[6]);
                        aset.Latitude = lg;

                        LatLongType lt = new LatLongType();
                        lt.StrToLatLongType(str[7]);
                        aset.Longitude = lt;

                        LatLongType zs = new LatLongType();
                        zs.StrToLatLongType(str[8]);
                        aset.Zone = zs;

                        aset.TCorString = str[9];
                        aset.TCor = GlobalFunction.GetTCorValFromIndex(GlobalFunction.GetTCorListIndex(Convert.ToChar(aset.TCorString)));

                        GlobalFunction.ActiveSet = null;
                        GlobalFunction.ActiveSet = aset;

                        Astronomy astro = new Astronomy();
                        astro.InitializePlanetDegreeVariables();
                        double[] pos = new double[4];

                        double days = astro.Days(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB);
                        // Mode 3 result goes into PD_; the mode 2 call below, on the same day
                        // count, goes into PDHelio_.
                        pos = astro.CalcPlnDegreeSayan(days, 3);

                        string pdegree = string.Join<double>(",", pos);
                        string upcmd = "update LeopalmData set " + cv + "='" + pdegree + "' where Dirno=" + dt.Rows[i]["Dirno"].ToString() + " and SubdirName='" + dt.Rows[i]["SubDirName"].ToString().Replace("'", "''") + "'";
                        DBModule.GetExecuteNonQuery(upcmd, "Data\\" + dbName, false);
                        dt.Rows[i][cv] = pdegree;

                        // cv is reused for the helio column; the next event iteration resets it to
                        // the PD_ name at the top of the loop.
                        cv= "PDHelio_" + lst[j];

                        days = astro.Days(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB);
                        pos = astro.CalcPlnDegreeSayan(days, 2);

                        pdegree = string.Join<double>(",", pos);
                        upcmd = "update LeopalmData set " + cv + "='" + pdegree + "' where Dirno=" + dt.Rows[i]["Dirno"].ToString() + " and SubdirName='" + dt.Rows[i]["SubDirName"].ToString().Replace("'", "''") + "'";
                        DBModule.GetExecuteNonQuery(upcmd, "Data\\" + dbName, false);
                        dt.Rows[i][cv] = pdegree;
                    }
                }
                
            }

            // rg holds the chosen degrees for this row, indexed 0 to 9 in the order Asc, Sun, Mon,
            // Mar, Mer, Jup, Ven, Sat, Rah, Ket used by the columns below.
            double[] rg =ParseDegreeValues(chartMode, dt.Rows[i]["PlanetDegree"].ToString(), dt.Rows[i]["HelioDegree"].ToString());
            // Sign number is the 30-degree span plus one, 1 to 12 for degrees in 0 to under 360;
            // e.g. 45 gives Floor(1.5)+1 = 2.
            dt.Rows[i]["Asc"] = Math.Floor(rg[0] / 30) + 1;
            dt.Rows[i]["Sun"] = Math.Floor(rg[1] / 30) + 1;
            dt.Rows[i]["Mon"] = Math.Floor(rg[2] / 30) + 1;
            dt.Rows[i]["Mar"] = Math.Floor(rg[3] / 30) + 1;
            dt.Rows[i]["Mer"] = Math.Floor(rg[4] / 30) + 1;
            dt.Rows[i]["Jup"] = Math.Floor(rg[5] / 30) + 1;     
            dt.Rows[i]["Ven"] = Math.Floor(rg[6] / 30) + 1;
            dt.Rows[i]["Sat"] = Math.Floor(rg[7] / 30) + 1;
            dt.Rows[i]["Rah"] = Math.Floor(rg[8] / 30) + 1;
            dt.Rows[i]["Ket"] = Math.Floor(rg[9] / 30) + 1;
            // Multiplying by 3/40 splits 360 degrees into 27 spans of 40/3 degrees, numbered from
            // 1; e.g. 45 gives Floor(3.375)+1 = 4.
            dt.Rows[i]["Nx0"] = Math.Floor(rg[0]*3/40.0) + 1;   
            dt.Rows[i]["Nx1"] = Math.Floor(rg[1] * 3 / 40.0) + 1;
            dt.Rows[i]["Nx2"] = Math.Floor(rg[2] * 3 / 40.0) + 1;
            dt.Rows[i]["Nx3"] = Math.Floor(rg[3] * 3 / 40.0) + 1;
            dt.Rows[i]["Nx4"] = Math.Floor(rg[4] * 3 / 40.0) + 1;
            dt.Rows[i]["Nx5"] = Math.Floor(rg[5] * 3 / 40.0) + 1;    
            dt.Rows[i]["Nx6"] = Math.Floor(rg[6] * 3 / 40.0) + 1;
            dt.Rows[i]["Nx7"] = Math.Floor(rg[7] * 3 / 40.0) + 1;
            dt.Rows[i]["Nx8"] = Math.Floor(rg[8] * 3 / 40.0) + 1;
            dt.Rows[i]["Nx9"] = Math.Floor(rg[9] * 3 / 40.0) + 1;
            // Case value is the Nx number plus Floor(sign*3/4); for 45 degrees Nx is 4, sign 2,
            // 2*3/4 = 1.5 floors to 1, giving 5.
            dt.Rows[i]["Case_Nx0"] = (Math.Floor(rg[0] * 3 / 40.0) + 1) + Convert.ToInt32((Math.Floor((Convert.ToInt32(Math.Floor(rg[0] / 30) + 1) * 3) / 4f)));
            dt.Rows[i]["Case_Nx1"] = (Math.Floor(rg[1] * 3 / 40.0) + 1) + Convert.ToInt32((Math.Floor((Convert.ToInt32(Math.Floor(rg[1] / 30) + 1) * 3) / 4f)));
            dt.Rows[i]["Case_Nx2"] = (Math.Floor(rg[2] * 3 / 40.0) + 1) + Convert.ToInt32((Math.Floor((Convert.ToInt32(Math.Floor(rg[2] / 30) + 1) * 3) / 4f)));
            dt.Rows[i]["Case_Nx3"] = (Math.Floor(rg[3] * 3 / 40.0) + 1) + Convert.ToInt32((Math.Floor((Convert.ToInt32(Math.Floor(rg[3] / 30) + 1) * 3) / 4f)));
            dt.Rows[i]["Case_Nx4"] = (Math.Floor(rg[4] * 3 / 40.0) + 1) + Convert.ToInt32((Math.Floor((Convert.ToInt32(Math.Floor(rg[4] / 30) + 1) * 3) / 4f)));
            dt.Rows[i]["Case_Nx5"] = (Math.Floor(rg[5] * 3 / 40.0) + 1) + Convert.ToInt32((Math.Floor((Convert.ToInt32(Math.Floor(rg[5] / 30) + 1) * 3) / 4f)));
            dt.Rows[i]["Case_Nx6"] = (Math.Floor(rg[6] * 3 / 40.0) + 1) + Convert.ToInt32((Math.Floor((Convert.ToInt32(Math.Floor(rg[6] / 30) + 1) * 3) / 4f)));
            dt.Rows[i]["Case_Nx7"] = (Math.Floor(rg[7] * 3 / 40.0) + 1) + Convert.ToInt32((Math.Floor((Convert.ToInt32(Math.Floor(rg[7] / 30) + 1) * 3) / 4f)));
            dt.Rows[i]["Case_Nx8"] = (Math.Floor(rg[8] * 3 / 40.0) + 1) + Convert.ToInt32((Math.Floor((Convert.ToInt32(Math.Floor(rg[8] / 30) + 1) * 3) / 4f)));
            dt.Rows[i]["Case_Nx9"] = (Math.Floor(rg[9] * 3 / 40.0) + 1) + Convert.ToInt32((Math.Floor((Convert.ToInt32(Math.Floor(rg[9] / 30) + 1) * 3) / 4f)));

            // Deg2 labels split each sign into halves: a FloorRemainder(rg, 30) result under 15 is
            // part 1, otherwise 2. The label is rasiNames at the 1-based sign number, a dash, then
            // the part.
            int deg = 1;
            deg = CalculationHelpers.FloorRemainder(rg[0], 30) < 15 ? 1 : 2;
            dt.Rows[i]["Rasi0Deg2"] = rasiNames[(int)(Math.Floor(rg[0] / 30) + 1)] + "-" +  deg;

            deg = CalculationHelpers.FloorRemainder(rg[1], 30) < 15 ? 1 : 2;
            dt.Rows[i]["Rasi1Deg2"] = rasiNames[(int)(Math.Floor(rg[1] / 30) + 1)] + "-" +  deg;

            deg = CalculationHelpers.FloorRemainder(rg[2], 30) < 15 ? 1 : 2;
            dt.Rows[i]["Rasi2Deg2"] = rasiNames[(int)(Math.Floor(rg[2] / 30) + 1)] + "-" +  deg;

            deg = CalculationHelpers.FloorRemainder(rg[3], 30) < 15 ? 1 : 2;
            dt.Rows[i]["Rasi3Deg2"] = rasiNames[(int)(Math.Floor(rg[3] / 30) + 1)] + "-" +  deg;

            deg = CalculationHelpers.FloorRemainder(rg[4], 30) < 15 ? 1 : 2;
            dt.Rows[i]["Rasi4Deg2"] = rasiNames[(int)(Math.Floor(rg[4] / 30) + 1)] + "-" +  deg;

            deg = CalculationHelpers.FloorRemainder(rg[5], 30) < 15 ? 1 : 2;
            dt.Rows[i]["Rasi5Deg2"] = rasiNames[(int)(Math.Floor(rg[5] / 30) + 1)] + "-" +  deg;

            deg = CalculationHelpers.FloorRemainder(rg[6], 30) < 15 ? 1 : 2;
            dt.Rows[i]["Rasi6Deg2"] = rasiNames[(int)(Math.Floor(rg[6] / 30) + 1)] + "-" +  deg;

            deg = CalculationHelpers.FloorRemainder(rg[7], 30) < 15 ? 1 : 2;
            dt.Rows[i]["Rasi7Deg2"] = rasiNames[(int)(Math.Floor(rg[7] / 30) + 1)] + "-" +  deg;

            deg = CalculationHelpers.FloorRemainder(rg[8], 30) < 15 ? 1 : 2;
            dt.Rows[i]["Rasi8Deg2"] = rasiNames[(int)(Math.Floor(rg[8] / 30) + 1)] + "-" +  deg;

            deg = CalculationHelpers.FloorRemainder(rg[9], 30) < 15 ? 1 : 2;
            dt.Rows[i]["Rasi9Deg2"] = rasiNames[(int)(Math.Floor(rg[9] / 30) + 1)] + "-" +  deg;

            // Deg3 labels split each sign into thirds: under 10 is part 1, 10 up to under 20 is
            // part 2, the rest part 3; a result of 15 therefore gives "-2" here as in Deg2.
            deg = CalculationHelpers.FloorRemainder(rg[0], 30) < 10 ? 1 : CalculationHelpers.FloorRemainder(rg[0], 30) >= 10 && CalculationHelpers.FloorRemainder(rg[0], 30) < 20 ? 2 : 3;
            dt.Rows[i]["Rasi0Deg3"] = rasiNames[(int)(Math.Floor(rg[0] / 30) + 1)] + "-" +  deg;

            deg = CalculationHelpers.FloorRemainder(rg[1], 30) < 10 ? 1 : CalculationHelpers.FloorRemainder(rg[1], 30) >= 10 && CalculationHelpers.FloorRemainder(rg[1], 30) < 20 ? 2 : 3;
            dt.Rows[i]["Rasi1Deg3"] = rasiNames[(int)(Math.Floor(rg[1] / 30) + 1)] + "-" +  deg;

            deg = CalculationHelpers.FloorRemainder(rg[2], 30) < 10 ? 1 : CalculationHelpers.FloorRemainder(rg[2], 30) >= 10 && CalculationHelpers.FloorRemainder(rg[2], 30) < 20 ? 2 : 3;
            dt.Rows[i]["Rasi2Deg3"] = rasiNames[(int)(Math.Floor(rg[2] / 30) + 1)] + "-" +  deg;

            deg = CalculationHelpers.FloorRemainder(rg[3], 30) < 10 ? 1 : CalculationHelpers.FloorRemainder(rg[3], 30) >= 10 && CalculationHelpers.FloorRemainder(rg[3], 30) < 20 ? 2 : 3;
            dt.Rows[i]["Rasi3Deg3"] = rasiNames[(int)(Math.Floor(rg[3] / 30) + 1)] + "-" +  deg;

            deg = CalculationHelpers.FloorRemainder(rg[4], 30) < 10 ? 1 : CalculationHelpers.FloorRemainder(rg[4], 30) >= 10 && CalculationHelpers.FloorRemainder(rg[4], 30) < 20 ? 2 : 3;
            dt.Rows[i]["Rasi4Deg3"] = rasiNames[(int)(Math.Floor(rg[4] / 30) + 1)] + "-" +  deg;

            deg = CalculationHelpers.FloorRemainder(rg[5], 30) < 10 ? 1 : CalculationHelpers.FloorRemainder(rg[5], 30) >= 10 && CalculationHelpers.FloorRemainder(rg[5], 30) < 20 ? 2 : 3;
            dt.Rows[i]["Rasi5Deg3"] = rasiNames[(int)(Math.Floor(rg[5] / 30) + 1)] + "-" +  deg;

            deg = CalculationHelpers.FloorRemainder(rg[6], 30) < 10 ? 1 : CalculationHelpers.FloorRemainder(rg[6], 30) >= 10 && CalculationHelpers.FloorRemainder(rg[6], 30) < 20 ? 2 : 3;
            dt.Rows[i]["Rasi6Deg3"] = rasiNames[(int)(Math.Floor(rg[6] / 30) + 1)] + "-" +  deg;

            deg = CalculationHelpers.FloorRemainder(rg[7], 30) < 10 ? 1 : CalculationHelpers.FloorRemainder(rg[7], 30) >= 10 && CalculationHelpers.FloorRemainder(rg[7], 30) < 20 ? 2 : 3;
            dt.Rows[i]["Rasi7Deg3"] = rasiNames[(int)(Math.Floor(rg[7] / 30) + 1)] + "-" +  deg;

            deg = CalculationHelpers.FloorRemainder(rg[8], 30) < 10 ? 1 : CalculationHelpers.FloorRemainder(rg[8], 30) >= 10 && CalculationHelpers.FloorRemainder(rg[8], 30) < 20 ? 2 : 3;
            dt.Rows[i]["Rasi8Deg3"] = rasiNames[(int)(Math.Floor(rg[8] / 30) + 1)] + "-" +  deg;

            deg = CalculationHelpers.FloorRemainder(rg[9], 30) < 10 ? 1 : CalculationHelpers.FloorRemainder(rg[9], 30) >= 10 && CalculationHelpers.FloorRemainder(rg[9], 30) < 20 ? 2 : 3;
            dt.Rows[i]["Rasi9Deg3"] = rasiNames[(int)(Math.Floor(rg[9] / 30) + 1)] + "-" +  deg;

            // SubGroupNo is always 0 here.
            dt.Rows[i]["SubGroupNo"] = 0;

            // Copies every column by name, cached strings and derived values alike, from the
            // working row into the output row.
            for (int j = 0; j < dt.Columns.Count; j++)
            {
                row[dt.Columns[j].ColumnName] = dt.Rows[i][dt.Columns[j].ColumnName];  
            }

            ndt.Rows.Add(row);
        }

        // The saved set is put back only after the loop completes; an exception inside the loop
        // leaves ActiveSet holding the last row's set.
        GlobalFunction.ActiveSet = null;
        if (lset != null)
        {
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet=lset;
        }

        // ndt holds only the kept rows; dt, which also has the skipped rows and cache values, is
        // discarded.
        return ndt;

    }



}
#endregion-----------------
