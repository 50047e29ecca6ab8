/*
 * Builds a table of ten planet rows for one birth date, time and place. The input strings are
 * parsed into a SetClass, which is stored as both GlobalFunction.FemaleSet and
 * GlobalFunction.ActiveSet. Astro.SetAstroData then runs, and Teva.CallPlanetDegreeCalc fills the
 * output arrays. Each row pairs a degree formatted as text with retro and combust values read back
 * from ActiveSet.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Collections;

namespace DallaRa
{
    public partial class Panchang
    {
        #region CallPlanetDegreeForWebApp
        public DataTable CallPlanetDegreeForWebApp(int para1, string DOB, string TOB, string Latitude, string Longitude, string Zone, double TCor, char AyanCode, string vCode, string weburl, int para2)
        {
            Hashtable htWebAdd = new Hashtable();
            string PlayerName = string.Empty;

            Astronomy Astro =new Astronomy();

            // A database path that is already set is kept; the default is only filled in when none
            // exists.
            if (GlobalFunction.SetDBPath == null)
            {
                GlobalFunction.SetDBPath = "Data\\DallaRa.s3db";              
            }

            #region
            GlobalFunction.Lmt = 12964;
            // Lmt1 follows Lmt, so with 12964 it becomes 10964.
            GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;
            #endregion 

            #region
            GlobalFunction.OptAyanamsaName = AyanCode;
            // The ayanamsa code is stored globally and its index is looked up from it and narrowed
            // to a byte.
            GlobalFunction.OptAyanamsaIndex = (byte)Astro.GetAyanamsaIndex(GlobalFunction.OptAyanamsaName);
            #endregion

            SetClass setData = new SetClass();
            #region

            setData.DOB.StrToDtType(DOB);
            setData.TOB.StrToTmType(TOB);
            #endregion

            setData.Latitude.StrToLatLongType(Latitude);

            #region
          setData.Longitude.StrToLatLongType(Longitude);
            #endregion

            #region
            setData.Zone.StrToLatLongType(Zone);

            #endregion 

            setData.TCor = TCor;
            GlobalFunction.FemaleSet = null;
            // The set goes into both global slots before the calculation calls, and the retro and
            // combust columns later read from ActiveSet.
            GlobalFunction.FemaleSet = setData;
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = setData;
            Astro.SetAstroData();

            Teva Teva = new Teva();
            double[] Planets;
            byte[] cusps;
            int[] dignity;
            byte[] navamsa;
            byte[] showdegree;
            int dashaorder;
            double ayanamsa;
            

            // dashaorder and ayanamsa are returned here but not placed in the table.
            Teva.CallPlanetDegreeCalc(out Planets, out showdegree, out cusps, out navamsa, out dignity, out dashaorder, out ayanamsa);
            DataTable dtPlanetdegree = new DataTable();
            DataColumnCollection cols = dtPlanetdegree.Columns;
            cols.AddRange(new DataColumn[] {new DataColumn("index",typeof(int))
            ,  new DataColumn("retro",typeof(int))
            ,  new DataColumn("Combust",typeof(int))
            ,  new DataColumn("navamsa",typeof(int))
            ,  new DataColumn("Planets",typeof(string))
            ,  new DataColumn("dignity",typeof(int))
            ,  new DataColumn("showdegree",typeof(int))
            
            });

            try
            {
                // The row number i is also the position read from every array, so each array is
                // indexed from 0 to 9.
                for (int i = 0; i < 10; ++i)
                {
                    // PlayerName is reused for each planet to hold the text form of its degree.
                    FormatDegreeToString(Planets[i], out PlayerName);
                    DataRow dr = dtPlanetdegree.NewRow();
                    dr["index"] = i;
                    dr["retro"] = GlobalFunction.ActiveSet.Retro[i];
                    dr["Combust"] = GlobalFunction.ActiveSet.Combust[i];
                    dr["navamsa"] = showdegree[i];
                    dr["Planets"] = PlayerName;
                    dr["dignity"] = cusps[i];
                    dr["showdegree"] = dignity[i];
                    dtPlanetdegree.Rows.Add(dr);
                    
                }
            }
            catch (Exception) { }

            return dtPlanetdegree;
        }
        #endregion
    }
}
