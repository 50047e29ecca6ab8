/*
 * Holds a built-in table of US place names that start with F and merges it with rows from an
 * external city file into the shared name and data lists of a GlobalCityVar.
 * InitializeCityUSAArray fills the two parallel arrays only when given the expected key, and
 * CopyCityUSAData depends on that having happened. The copy clears the caller's lists, emits file
 * rows ahead of each built-in name they sort before, and finally sets the letter code. Each name
 * added is matched by a data string at the same index.
 */
using System;
using System.Data;

namespace CityDB
{
    public class CityUSAF
    {
        /// <summary>
        /// Built-in names in ascending order, where entry i pairs with m_DataArrayF[i]. Long runs
        /// of one name, such as the seven "Fulton" entries, are told apart only by their data
        /// strings.
        /// </summary>
        private string[] m_CityArrayF;
        /// <summary>
        /// Each built-in data string is split by '#' into state, an empty field, latitude,
        /// longitude and a trailing code. Coordinates are degree:minute values that may leave out
        /// the minutes, as in "42N" or "37N".
        /// </summary>
        private string[] m_DataArrayF;

        /// <summary>
        /// Fills the arrays only for the expected Lmt1. Any other value returns early and leaves
        /// them null on a fresh instance, and CopyCityUSAData then has no arrays to read.
        /// </summary>
        public void InitializeCityUSAArray(int Lmt1)
        {
            if (Lmt1 != 15026574)
                return;

            // The merge relies on ascending order, so a new name must be inserted in sorted
            // position, together with its data at the same index in m_DataArrayF.
            m_CityArrayF = new string[] 
                {"Fairbanks north star",
                "Fairfax",
                "Fairfax",
                "Fairfield",
                "Fairfield",
                "Fairfield",
                "Fairfield",
                "Fairfield",
                "Fajardo",
                "Fallon",
                "Falls",
                "Falls church",
                "Fannin",
                "Faribault",
                "Faulk",
                "Faulkner",
                "Fauquier",
                "Fayette",
                "Fayette",
                "Fayette",
                "Fayette",
                "Fayette",
                "Fayette",
                "Fayette",
                "Fayette",
                "Fayette",
                "Fayette",
                "Fergus",
                "Fillmore",
                "Fisher",
                "Flagler",
                "Flathead",
                "Fleming",
                "Florence",
                "Florence",
                "Florida",
                "Floyd",
                "Floyd",
                "Floyd",
                "Floyd",
                "Floyd",
                "Floyd",
                "Foard",
                "Fond du lac",
                "Ford",
                "Forest",
                "Forest",
                "Forsyth",
                "Fort Collins",
                "Fountain",
                "Frankfort",
                "Franklin",
                "Franklin",
                "Franklin",
                "Franklin",
                "Franklin",
                "Franklin",
                "Franklin",
                "Franklin",
                "Franklin",
                "Franklin",
                "Franklin",
                "Franklin",
                "Franklin",
                "Franklin",
                "Franklin",
                "Franklin",
                "Franklin",
                "Franklin",
                "Franklin",
                "Franklin",
                "Franklin",
                "Franklin",
                "Franklin",
                "Franklin",
                "Franklin",
                "Franklin",
                "Frederick",
                "Frederick",
                "Fredericksburg",
                "Freeborn",
                "Freestone",
                "Fremont",
                "Fremont",
                "Fremont",
                "Fresno",
                "Frio",
                "Fulton",
                "Fulton",
                "Fulton",
                "Fulton",
                "Fulton",
                "Fulton",
                "Fulton"
               };
            // This array must be at least as long as m_CityArrayF, because CopyCityUSAData indexes
            // both arrays with the same counter.
            m_DataArrayF = new string[]{
                "AK##64:48N#148:21W#AK0001",
                "VA##38:52N#77:19W#VA0001",
                "VA##38:50N#77:18W#VA0001",
                "SC##32:13N#80:45W#SC0001",
                "CT##41:08N#73:15W#CT0001",
                "CA##38:16N#121:56W#CA0001",
                "CA##38:16N#121:56W#CA0001",
                "OH##39:54N#82:28W#OH0001",
                "PR##18:19N#65:39W#PR0001",
                "MT##46:50N#105:07W#MT0001",
                "TX##28:58N#98:01W#TX0001",
                "VA##38:53N#77:10W#VA0001",
                "TX##28:41N#97:14W#TX0001",
                "MN##44:17N#93:16W#MN0001",
                "SD##45:03N#99:08W#SD0001",
                "AR##36:10N#90:37W#AR0001",
                "VA##38:44N#77:44W#VA0001",
                "IN##39:34N#87:28W#IN0001",
                "PA##39:49N#79:55W#PA0001",
                "TN##35:09N#86:34W#TN0001",
                "TX##29:54N#96:40W#TX0001",
                "IL##40:42N#88:24W#IL0001",
                "WV##38:03N#81:04W#WV0001",
                "OH##41:40N#84:19W#OH0001",
                "GA##33:26N#84:27W#GA0001",
                "AL##33:41N#87:49W#AL0001",
                "IA##42:50N#91:48W#IA0001",
                "MT##47:19N#109:03W#MT0001",
                "MN##43:44N#92:16W#MN0001",
                "TX##32:47N#100:23W#TX0001",
                "FL##29:28N#81:07W#FL0001",
                "MT##47:32N#114:06W#MT0001",
                "KY##37:11N#82:41W#KY0001",
                "WI##45:55N#88:15W#WI0001",
                "SC##34:11N#79:45W#SC0001",
                "PR##18:21N#66:34W#PR0001",
                "TX##33:08N#96:14W#TX0001",
                "VA##36:54N#80:19W#VA0001",
                "IA##43:07N#92:44W#IA0001",
                "IN##39:44N#86:44W#IN0001",
                "GA##33:50N#84:35W#GA0001",
                "KY##37:15N#84:39W#KY0001",
                "TX##33:52N#99:47W#TX0001",
                "WI##43:46N#88:26W#WI0001",
                "KS##37:38N#99:45W#KS0001",
                "PA##41:39N#75:28W#PA0001",
                "WI##45:08N#92:15W#WI0001",
                "GA##33:02N#83:56W#GA0001",
                "CO##40:35N#105:5W#CO0001",
                "IN##40:13N#87:20W#IN0001",
                "KY##38:12N#84:52W#KY0001",
                "IN##39:28N#86:03W#IN0001",
                "MA##42:05N#71:23W#MA0001",
                "VA##36:40N#76:55W#VA0001",
                "IL##39:37N#90:02W#IL0001",
                "WA##48:05N#118:15W#WA0001",
                "ID##42N#111:48W#ID0001",
                "TN##35:55N#86:52W#TN0001",
                "MO##39N#92:45W#MO0001",
                "OH##39:33N#84:18W#OH0001",
                "NE##40:05N#98:57W#NE0001",
                "AL##32:28N#85:48W#AL0001",
                "NY##42:20N#75:09W#NY0001",
                "FL##29:44N#85:01W#FL0001",
                "AR##36:10N#91:46W#AR0001",
                "GA##33:16N#85:05W#GA0001",
                "VT##44:58N#72:55W#VT0001",
                "PA##39:55N#75:22W#PA0001",
                "TX##32:43N#101:01W#TX0001",
                "MS##31:25N#91:05W#MS0001",
                "NC##35:44N#79:41W#NC0001",
                "IA##41:16N#95:51W#IA0001",
                "ME##44:35N#68:13W#ME0001",
                "LA##29:47N#91:30W#LA0001",
                "KS##37:31N#94:42W#KS0001",
                "KY##36:43N#86:34W#KY0001",
                "VA##37N#79:53W#VA0001",
                "MD##39:24N#77:24W#MD0001",
                "VA##39:10N#78:07W#VA0001",
                "VA##38:18N#77:27W#VA0001",
                "MN##43:45N#93:33W#MN0001",
                "TX##31:32N#96:14W#TX0001",
                "IA##41:12N#92:26W#IA0001",
                "CO##39:24N#106:12W#CO0001",
                "WY##43:05N#109:39W#WY0001",
                "CA##36:41N#119:47W#CA0001",
                "TX##29:01N#99:18W#TX0001",
                "IN##40:56N#86:15W#IN0001",
                "IL##41:52N#90:09W#IL0001",
                "KY##36:30N#88:52W#KY0001",
                "NY##43:19N#76:25W#NY0001",
                "PA##39:47N#76:11W#PA0001",
                "AR##33:36N#93:48W#AR0001",
                "OH##40:27N#82:49W#OH0001"
                };
        }

        /// <summary>
        /// Produces a single list from the built-in names and the file rows. Before each built-in
        /// name, the remaining rows whose Place sorts before it are emitted. For example, built-in
        /// "Fairfax" with a file row "Fair" gives Fair then Fairfax, because
        /// "Fairfax".CompareTo("Fair") is positive for a longer string with the same prefix.
        /// </summary>
        public void CopyCityUSAData(ref CityDB.GlobalCityVar GCity)
        {
            // Both lists are emptied first, so the result replaces any earlier contents rather
            // than adding to them.
            GCity.GlobalCityName.Clear();
            GCity.GlobalCityData.Clear();
            // The empty table stands in when no city file exists. With zero rows both loops over
            // rows do nothing.
            DataTable dtTable = new DataTable();
            if (GlobalCityVar.CityFileExists == true)
            {
                NewAdditionOnCity N = new NewAdditionOnCity();
                // The returned table must have Place, Code, district, Latitude and Longitude
                // columns, because rows are read by those names.
                dtTable = N.GetDataFromFile("USA", "F");
            }
            // Counts the file rows emitted so far and is the starting row for each scan.
            int dtI = 0;
            for (int I = 0; I < m_CityArrayF.Length; I++)
            {
                for (int C = dtI; C < dtTable.Rows.Count; C++)
                {
                    // String.CompareTo uses the current culture. An equal Place gives 0 and is
                    // held back, so a file row "Fulton" passes all seven built-in Fulton entries
                    // and is added by the trailing loop.
                    if (m_CityArrayF[I].CompareTo(dtTable.Rows[C]["Place"].ToString()) > 0)
                    {
                        GCity.GlobalCityName.Add(dtTable.Rows[C]["Place"].ToString());
                        // File rows become Code#district#Latitude#Longitude# with an empty final
                        // field, a different layout from the built-in strings.
                        GCity.GlobalCityData.Add(dtTable.Rows[C]["Code"].ToString() + "#" + dtTable.Rows[C]["district"].ToString() + "#" + dtTable.Rows[C]["Latitude"].ToString() + "#" + dtTable.Rows[C]["Longitude"].ToString() + "#");
                        dtI += 1;
                    }
                }
                // The built-in name and its data string are added in the same step so that the two
                // lists stay index-aligned.
                GCity.GlobalCityName.Add(m_CityArrayF[I]);
                GCity.GlobalCityData.Add(m_DataArrayF[I]);
            }
            // File rows that sort after every built-in name are appended at the end.
            for (int C = dtI; C < dtTable.Rows.Count; C++)
            {
                // Same field layout as the rows emitted inside the merge loop.
                GCity.GlobalCityName.Add(dtTable.Rows[C]["Place"].ToString());
                GCity.GlobalCityData.Add(dtTable.Rows[C]["Code"].ToString() + "#" + dtTable.Rows[C]["district"].ToString() + "#" + dtTable.Rows[C]["Latitude"].ToString() + "#" + dtTable.Rows[C]["Longitude"].ToString() + "#");
            }
            // Set last, to mark the lists as holding the F table.
            GCity.gCode = "f";
        }
    }

}
