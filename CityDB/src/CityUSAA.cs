/*
 * Holds the built-in places whose names start with A as two parallel arrays, and copies them into
 * a GlobalCityVar merged with A-places from the user's file. InitializeCityUSAArray must run with
 * the accepted value first; otherwise the arrays stay null and CopyCityUSAData fails.
 * CityUSA.InitializeCityArray calls the two in that order and then filters the copied entries by
 * state.
 */
using System;
using System.Data;

namespace CityDB
{
    public class CityUSAA
    {
        /// <summary>
        /// Names in alphabetical order, which the merge in CopyCityUSAData relies on. The same name
        /// can appear once per state, as Adams does.
        /// </summary>
        string[] place_array;
        /// <summary>
        /// Entry i describes place_array[i]. Split on '#', its fields are state code, an empty
        /// field, latitude, longitude and a trailing tag, e.g. "SC##34:10N#82:22W#SC0001" for
        /// Abbeville. Coordinates are degrees with minutes after a colon, or whole degrees such as
        /// 57N.
        /// </summary>
        string[] code_array;

        public void InitializeCityUSAArray(int Lmt1)
        {
            // Any other value returns before the arrays are built.
            if (Lmt1 != 15026574)
                return;

            this.place_array = new string[]
            {
            "Abbeville", "Acadia",  "Accomack", "Adair", "Adair", "Adair",
            "Adair", "Adams", "Adams", "Adams", "Adams", "Adams",   
            "Adams", "Adams", "Adams", "Adams", "Adams", "Addison", 
            "Adjuntas", "Aguada", "Aguadilla", "Aibonito", "Aiken",
            "Alachua", "Alamance", "Alameda", "Alamosa", "Albany",
            "Albany", "Albemarle", "Alcona", "Alcorn", "Aleutian islands",
            "Aleutians east", "Alexander", "Alexandria", "Alexender", "Alfalfa",
            "Alger", "Allegan", "Allegany", "Allegany", "Alleghany",
            "Alleghany", "Allegheny", "Allen", "Allen", "Allen",
            "Allen", "Allen", "Allendale", "Alpena", "Alpine",

            "Amador", "Amelia", "Amherst", "Amite", "Anasco",
            "Anchorage", "Anderson", "Anderson", "Anderson", "Anderson",
            "Andrews", "Androscoggin", "Angelina", "Anne arundel", "Anoka",
            "Anson", "Antrim", "Apache", "Appling", "Appomattox",
            "Aransas", "Arapahoe", "Archer", "Archuleta", "Arecibo",
            "Arenac", "Arkansas", "Arlington", "Arlington", "Armstrong",
            "Armstrong", "Aroostook", "Arroyo", "Arthur", "Ashe",
            "Ashland", "Ashland", "Ashley", "Ashtabula", "Asotin",
            "Atascosa", "Atchison", "Athens", "Atkinson", "Atlanta",
            "Atlantic", "Atoka", "Audubon", "Augusta", "Aurora",
            "Austin", "Autauga", "Avery" };

            code_array =
            new string[]
            { "SC##34:10N#82:22W#SC0001", "LA##29:46N#90:48W#LA0001", "VA##37:43N#75:39W#VA0001",
            "MO##40:15N#92:22W#MO0001", "OK##36:26N#95:16W#OK0001", "KY##37:57N#86:49W#KY0001",
            "IA##41:30N#94:38W#IA0001", "PA##40:56N#79:38W#PA0001", "IN##39:22N#85:33W#IN0001",
            "IL##39:51N#91:11W#IL0001", "CO##39:50N#104:56W#CO0001", "NE##40:27N#96:30W#NE0001",
            "OH##40:04N#81:52W#OH0001", "ND##48:25N#98:04W#ND0001", "WI##43:57N#89:49W#WI0001",
            "WA##46:13N#121:29W#WA0001", "MS##32:09N#90:33W#MS0001", "VT##44:05N#73:11W#VT0001",
            "PR##18:09N#66:43W#PR0001", "PR##18:22N#67:11W#PR0001", "PR##18:25N#67:09W#PR0001",
            "PR##18:08N#66:15W#PR0001", "SC##33:33N#81:43W#SC0001", "FL##29:47N#82:29W#FL0001",
            "NC##36:02N#79:29W#NC0001", "CA##37:45N#122:14W#CA0001", "CO##37:28N#105:52W#CO0001",
            "NY##42:39N#73:45W#NY0001", "WY##41:11N#106:07W#WY0001", "VA##37:53N#78:37W#VA0001",
            "MI##44:45N#83:17W#MI0001", "MS##31:52N#91:08W#MS0001", "AK##52:07N#176:36W#AK0001",
            "AK##57N#159W#AK0001", "NC##35:42N#82:37W#NC0001", "VA##38:48N#77:02W#VA0001",
            "IL##39:43N#90:02W#IL0001", "OK##35:13N#98:36W#OK0001", "MI##44:07N#84:07W#MI0001",
            "MI##42:31N#85:51W#MI0001", "NY##42:05N#78:29W#NY0001", "MD##39:39N#78:55W#MD0001",
            "NC##35:32N#80:07W#NC0001", "VA##37:44N#80:14W#VA0001", "PA##40:28N#80:01W#PA0001",
            "KS##38:39N#96:10W#KS0001", "LA##31:50N#93:17W#LA0001", "KY##37:36N#82:43W#KY0001",
            "OH##40:14N#83:28W#OH0001", "IN##38:52N#85:01W#IN0001", "SC##33N#81:18W#SC0001",                        
            "MI##45:03N#83:25W#MI0001", "CA##39:26N#123:34W#CA0001", "CA##38:25N#120:49W#CA0001",

            "VA##37:20N#77:58W#VA0001", "VA##37:35N#79:03W#VA0001", "MS##30:42N#90:30W#MS0001",
            "PR##18:17N#67:08W#PR0001", "AK##61:13N#149:54W#AK0001", "TN##36:32N#82:19W#TN0001",
            "KY##38N#85:01W#KY0001", "SC##34:30N#82:39W#SC0001", "TX##30:29N#95:59W#TX0001",
            "TX##32:19N#102:32W#TX0001", "ME##45N#71:30W#ME0001", "TX##31:30N#94:50W#TX0001",
            "MD##39:10N#76:30W#MD0001", "MN##45:11N#93:23W#MN0001", "NC##35:06N#80:06W#NC0001",
            "MI##44:53N#85:04W#MI0001", "AZ##33:57N#110:05W#AZ0001", "GA##33:32N#82:18W#GA0001",
            "VA##37:21N#78:49W#VA0001", "TX##27:54N#97:08W#TX0001", "CO##38:51N#102:11W#CO0001",
            "TX##33:35N#98:37W#TX0001", "CO##36:46N#107:42W#CO0001", "PR##18:28N#66:42W#PR0001",
            "MI##44N#83:51W#MI0001", "AR##34:04N#91:22W#AR0001", "VA##38:53N#77:07W#VA0001",
            "TX##32:44N#97:6W#TX0001", "PA##41:05N#80:03W#PA0001", "TX##29:43N#97:12W#TX0001",
            "ME##46:42N#68W#ME0001", "PR##17:58N#66:03W#PR0001", "NE##41:34N#101:41W#NE0001",
            "NC##35:36N#82:33W#NC0001", "WI##46:35N#90:53W#WI0001", "OH##40:52N#82:19W#OH0001",
            "AR##35:51N#91:37W#AR0001", "OH##41:51N#80:47W#OH0001", "WA##46:20N#117:02W#WA0001",
            "TX##29:16N#98:43W#TX0001", "KS##39:33N#95:07W#KS0001", "OH##39:19N#82:06W#OH0001",
            "GA##31:13N#81:51W#GA0001", "GA##33:44N#84:23W#GA0001", "NJ##39:21N#74:25W#NJ0001",
            "OK##34:23N#96:07W#OK0001", "IA##41:43N#94:55W#IA0001", "VA##38:06N#79:19W#VA0001",
            "SD##43:31N#98:35W#SD0001", "TX##30:16N#97:44W#TX0001", "AL##32:26N#86:39W#AL0001",
            "NC##35:27N#82:34W#NC0001"
            };
        }

        public void CopyCityUSAData(ref GlobalCityVar GCity)
        {
            // Clearing first means the target holds only this list afterwards.
            // CityUSA.InitializeCityArray reuses one object across all letters on that basis.
            GCity.GlobalCityName.Clear();
            GCity.GlobalCityData.Clear();
            // Stays rowless unless the file flag is set, and then only built-in entries are
            // copied.
            DataTable dtTable = new DataTable();

            if (GlobalCityVar.CityFileExists)
            {
                NewAdditionOnCity addedCity = new NewAdditionOnCity();
                // Asks for added places under "A". The interleaving below keeps alphabetical order
                // only when these rows come sorted by Place.
                dtTable = addedCity.GetDataFromFile("USA", "A");
            }

            int number = 0;
            for (int i = 0; i < place_array.Length; i++)
            {
                // Scanning resumes at number, the count of file rows already placed. Each row that
                // sorts before place_array[i] is emitted ahead of it. For file rows Aaron and
                // Acme, Aaron is added at Abbeville (number becomes 1). Acme still sorts after
                // Abbeville, Acadia and Accomack, so it is added just before Adair.
                for (int j = number; j < dtTable.Rows.Count; j++)
                {
                    if (place_array[i].CompareTo(dtTable.Rows[j]["Place"].ToString()) > 0)
                    {                        
                        GCity.GlobalCityName.Add(dtTable.Rows[j]["Place"].ToString());
                        // File columns are joined into the same '#'-separated layout as
                        // code_array, with district in the second field and the trailing field
                        // left empty.
                        GCity.GlobalCityData.Add(dtTable.Rows[j]["Code"].ToString() + "#" +
                            dtTable.Rows[j]["district"].ToString() + "#" + dtTable.Rows[j]["Latitude"].ToString() + "#" + dtTable.Rows[j]["Longitude"].ToString() + "#");
                        number++;
                    }
                }

                GCity.GlobalCityName.Add(this.place_array[i]);
                GCity.GlobalCityData.Add(this.code_array[i]);
            }
            // Rows that sort after Avery, the last built-in name, are appended here.
            for (int j = number; j < dtTable.Rows.Count; j++)
            {
                GCity.GlobalCityName.Add(dtTable.Rows[j]["Place"].ToString());
                GCity.GlobalCityData.Add(dtTable.Rows[j]["Code"].ToString() + "#" +
                    dtTable.Rows[j]["district"].ToString() + "#" + dtTable.Rows[j]["Latitude"].ToString() + "#" + dtTable.Rows[j]["Longitude"].ToString() + "#");
            }
            // CityUSA.CopyCityData sets this field to the empty string instead.
            GCity.gCode = "a";
        }
    }
}
