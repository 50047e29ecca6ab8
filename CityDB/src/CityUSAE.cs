/*
 * Holds a built-in table of US place names that start with E and merges it with rows from an
 * external city file into the shared lists of a GlobalCityVar. InitializeCityUSAArray must succeed
 * before CopyCityUSAData, which clears the lists, interleaves file rows and built-in entries by
 * string comparison, and sets the letter code. Names and data strings are added in pairs, so both
 * lists share indexes.
 */
using System;
using System.Data;

namespace CityDB
{
    public class CityUSAE
    {
        /// <summary>
        /// Ascending built-in names, where entry i pairs with m_DataArrayE[i]. Duplicates such as
        /// the five "Essex" entries are told apart only by their data.
        /// </summary>
        private string[] m_CityArrayE;
        /// <summary>
        /// Each data string has the form state##latitude#longitude#code, with an empty second
        /// field.
        /// </summary>
        private string[] m_DataArrayE;

        public void InitializeCityUSAArray(int Lmt1)
        {
            // Any other value leaves both arrays unset, and the copy step needs them filled.
            if (Lmt1 != 15026574)
                return;
            m_CityArrayE = new string[] 
                {"Eagle",
                "East baton rouge",
                "Eastland",
                "Eaton",
                "Eau claire",
                "Ector",
                "Edgar",
                "Edgecombe",
                "Edgefield",
                "Edwards",
                "Edwards",
                "Edwards",
                "Effingham",
                "El paso",
                "Elbert",
                "Elbert",
                "Elk",
                "Elk",
                "Elkhart",
                "Elko",
                "Elliott",
                "Ellis",
                "Ellsworth",
                "Elmore",
                "Emery",
                "Emmet",
                "Emmet",
                "Emporia",
                "Erath",
                "Erie",
                "Erie",
                "Erie",
                "Escambia",
                "Escambia",
                "Esmeralda",
                "Essex",
                "Essex",
                "Essex",
                "Essex",
                "Essex",
                "Estill",
                "Etowah",
                "Eureka",
                "Evangeline",
                "Evans"};
            // This array must be at least as long as m_CityArrayE, because both are read by the
            // same index.
            m_DataArrayE = new string[]{
                "CO##39:39N#106:49W#CO0001",
                "LA##29:03N#89:18W#LA0001",
                "TX##32:24N#98:49W#TX0001",
                "MI##42:33N#84:46W#MI0001",
                "WI##44:48N#91:29W#WI0001",
                "TX##33:34N#96:16W#TX0001",
                "IL##39:45N#87:42W#IL0001",
                "NC##34:27N#77:35W#NC0001",
                "SC##33:47N#81:55W#SC0001",
                "TX##33:49N#98:01W#TX0001",
                "IL##40:44N#89:44W#IL0001",
                "KS##38:37N#101:14W#KS0001",
                "IL##39:07N#88:32W#IL0001",
                "TX##31:45N#106:49W#TX0002",
                "GA##32:39N#83:37W#GA0001",
                "CO##39:13N#104:32W#CO0001",
                "KS##37:17N#95:54W#KS0001",
                "PA##41:14N#79:30W#PA0001",
                "IN##41:40N#85:58W#IN0001",
                "NV##40:49N#115:45W#NV0001",
                "KY##38:10N#83:16W#KY0001",
                "KS##38:56N#99:33W#KS0001",
                "KS##38:43N#98:13W#KS0001",
                "AL##32:32N#86:18W#AL0001",
                "UT##38:55N#111:14W#UT0001",
                "IA##43:28N#94:49W#IA0001",
                "MI##42:59N#82:45W#MI0001",
                "VA##36:41N#77:32W#VA0001",
                "TX##31:37N#97:15W#TX0001",
                "NY##42:51N#75:45W#NY0001",
                "PA##42:07N#80:06W#PA0001",
                "OH##41:32N#83:01W#OH0001",
                "FL##30:57N#86:37W#FL0001",
                "AL##30:50N#87:50W#AL0001",
                "NV##38:51N#117:07W#NV0001",
                "NY##44:18N#73:21W#NY0001",
                "MA##42:37N#70:47W#MA0001",
                "NJ##40:49N#74:17W#NJ0001",
                "VA##37:51N#76:49W#VA0001",
                "VT##44:30N#73:03W#VT0001",
                "KY##37:27N#82:49W#KY0001",
                "AL##35:20N#84:30W#AL0001",
                "NV##39:30N#115:57W#NV0001",
                "LA##30:15N#92:34W#LA0001",
                "GA##33:32N#82:07W#GA0001"};
        }

        /// <summary>
        /// Rows whose Place sorts before a built-in name are emitted ahead of it, and rows left
        /// over go last. For example, a file row "Eagan" comes before "Eagle", since
        /// "Eagle".CompareTo("Eagan") is positive. A file row "Erie" comes after the three built-in
        /// Erie entries and before "Escambia", because an equal name compares to 0.
        /// </summary>
        public void CopyCityUSAData(ref CityDB.GlobalCityVar GCity)
        {
            GCity.GlobalCityName.Clear();
            GCity.GlobalCityData.Clear();
            
            // With no city file the table stays empty, so only the built-in entries are copied.
            DataTable dtTable=new DataTable();
            if (GlobalCityVar.CityFileExists == true)
            {
                NewAdditionOnCity N = new NewAdditionOnCity();
                dtTable = N.GetDataFromFile("USA", "E");
            }
            int dtI = 0;
            for (int I = 0; I < m_CityArrayE.Length; I++)
            {
                for (int C = dtI; C < dtTable.Rows.Count; C++)
                {
                    if (m_CityArrayE[I].CompareTo(dtTable.Rows[C]["Place"].ToString()) > 0)
                    {
                        GCity.GlobalCityName.Add(dtTable.Rows[C]["Place"].ToString());
                        // A file row becomes Code#district#Latitude#Longitude#, a different field
                        // layout from the built-in strings.
                        GCity.GlobalCityData.Add(dtTable.Rows[C]["Code"].ToString() + "#" + dtTable.Rows[C]["district"].ToString() + "#" + dtTable.Rows[C]["Latitude"].ToString() + "#" + dtTable.Rows[C]["Longitude"].ToString() + "#");
                        dtI += 1;
                    }
                }
                GCity.GlobalCityName.Add(m_CityArrayE[I]);
                GCity.GlobalCityData.Add(m_DataArrayE[I]);
            }
            // Rows that sort after the last built-in name are appended here in file order.
            for (int C = dtI; C < dtTable.Rows.Count; C++)
            {
                GCity.GlobalCityName.Add(dtTable.Rows[C]["Place"].ToString());
                GCity.GlobalCityData.Add(dtTable.Rows[C]["Code"].ToString() + "#" + dtTable.Rows[C]["district"].ToString() + "#" + dtTable.Rows[C]["Latitude"].ToString() + "#" + dtTable.Rows[C]["Longitude"].ToString() + "#");
            }
            // Set after all entries are added, to mark the lists as holding the E table.
            GCity.gCode = "e";
        }
    }
}
