/*
 * Produces the combined list of United States places under the letter H: a fixed set of names and
 * data strings plus any rows a user has added through the city file, merged into one sequence on a
 * GlobalCityVar object. The fixed arrays exist only after InitializeCityUSAArray is called with
 * its single accepted value. CopyCityUSAData then clears the name and data lists and walks the
 * built-in names in order, inserting each file row ahead of the first built-in name that compares
 * greater. Finally it appends the rows left over and marks the set with gCode "h".
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Data.OleDb;
using System.Data;
namespace CityDB
{
    /// <summary>
    /// Same layout as CityUSAG, but with its own arrays, so the H data lives in a separate object.
    /// </summary>
    public class CityUSAH
    {
        /// <summary>
        /// Built-in names. Repeats such as the several Hamilton entries are separate places, told
        /// apart only by their gStr entries.
        /// </summary>
        private String[] gPlace;
        /// <summary>
        /// Example: splitting "HI##21:18N#157:51W#HI0001" on '#' gives HI, an empty second field,
        /// 21:18N, 157:51W and HI0001. In strings built from file rows, that second field holds
        /// district instead.
        /// </summary>
        private String[] gStr;
        /// <summary>
        /// Acts as a guarded initializer: the arrays are assigned only for one exact argument, and
        /// otherwise the method does nothing. Calling it again with that value builds fresh arrays.
        /// </summary>
        public void InitializeCityUSAArray(int Lmt1)
        {
            if (Lmt1 == 15026574)
            {

                // CopyCityUSAData walks this list from first to last, so the position of each name
                // fixes where user rows land among the built-in names.
                gPlace = new String[]{
                        "Habersham", "Haines", "Hale", "Hale", "Halifax",
 "Halifax", "Hall", "Hall", "Hamilton", "Hamilton", "Hamilton", 
		"Hamilton", "Hamilton", "Hamilton", "Hamilton", 
		"Hamilton", "Hamilton", "Hamlin", "Hampden", 
		"Hampshire", "Hampshire", "Hampton", "Hampton", "Hancock", 
		"Hancock", "Hancock", "Hancock", "Hancock", 
		"Hancock","Hanover","Hansford","Hanson","Haralson", "Hardee", 
		"Hardin", "Hardin", "Hardin", "Hardin", "Hardin", 		
		"Hardin", "Harding", "Hardy", "Harford", "Harlan", 
		"Harlan", "Harmon", "Harnett", "Harney", 
		"Harper","Harris", "Harrison", "Harrison", "Harrison", 
		"Harrison", "Harrison", "Harrison", "Harrisonburg", "Hart", 
		"Hart", "Hartford", "Hartley", "Harvey", "Haskell", 
		"Haskell", "Haskell", "Hatillo", "Hawaii", "Hawkins", 
		"Hayes", "Hays", "Haywood", "Heard", "Hemphill", 		
		"Henderson", "Henderson", "Henderson", "Henderson",
		 "Henderson", "Hendricks", "Henrico", "Henry",
		 "Henry", "Henry", "Henry", "Henry", "Henry", 
		"Henry", "Henry", "Herkimer", "Hernando", "Hertford",
		 "Hettinger", "Hickman", "Hickman", 
		"Hickory", "Hidalgo", "Highland", "Highland", 
		"Highlands","Hill","Hill","Hillsborough",
		 "Hillsborough","Hillsdale","Hinckley","Hocking",
		 "Hockley","Hoke","Hollywood","Holmes",
		 "Holmes","Holmes","Holt","Holt",
		 "Honolulu", "Hood", "Hood river","Hopewell",
		 "Hopkins","Hormigueros","Horry","Hot spring",
		 "Houghton", "Houston", "Houston",
		"Houston","Houston", "Houston", "Howard", 
		"Howard","Howard","Howard","Howard",
		 "Howard", "Howard","Howell", "Hubbard",
		 "Hudson", "Huerfano","Hughes","Humacao",
		 "Humboldt", "Humboldt","Humboldt",
		"Humphreys","Hunt","Huntingdon","Huntington",
		 "Huntsville","Huron", "Huron",
		"Hutchinson", "Hyde"};
                // Kept index for index with gPlace. CopyCityUSAData reads gStr[Lmt1] for
                // gPlace[Lmt1] without checking lengths, so a shorter gStr throws
                // IndexOutOfRangeException.
                gStr = new String[]{
"GA##34:35N#83:33W#GA0001", 
"AK##59:14N#135:26W#AK0001", 
"TX##34:03N#101:50W#TX0001",
 "AL##34:13N#87:37W#AL0001", 
"VA##36:45N#78:55W#VA0001",
 "NC##36:19N#77:35W#NC0001",
 "TX##32:49N#94:19W#TX0001",
 "GA##34:18N#84:56W#GA0001", 
"NY##42:49N#75:32W#NY0001", 
"KS##37:58N#96:09W#KS0001", 
"FL##26:15N#80:09W#FL0001", 
"TN##35:06N#86:46W#TN0001", 
"IN##41:32N#84:56W#IN0001",
 "IA##41:10N#92:54W#IA0001",
 "IL##40:23N#91:20W#IL0001",
 "TX##31:42N#98:07W#TX0001",
 "OH##39:23N#84:33W#OH0001",
 "SD##44:46N#96:57W#SD0001",
 "MA##42:03N#72:24W#MA0001", 
"WV##39:28N#79:04W#WV0001", 
"MA##42:30N#72:30W#MA0001", 
"VA##37:01N#76:20W#VA0001",
 "SC##32:52N#81:06W#SC0001", 
"IN##38:20N#86:13W#IN0001", 
"IA##41:23N#95:21W#IA0001",
 "ME##44:31N#68:15W#ME0001", 
"WV##39:41N#78:10W#WV0001",
 "OH##41:09N#83:51W#OH0001", 
"GA##33:09N#81:45W#GA0001",
 "VA##37:45N#77:22W#VA0001", 
"TX##36:12N#101:18W#TX0001",
 "SD##43:43N#97:54W#SD0001", 
"GA##33:13N#84:34W#GA0001", 
"FL##29:29N#82:51W#FL0001", 
"IL##39:09N#90:37W#IL0001",
 "OH##40:17N#84:14W#OH0001", 
"TN##35:56N#84:11W#TN0001", 
"IA##43:04N#91:29W#IA0001",
 "TX##30:09N#94:44W#TX0001", 
"KY##36:45N#88:17W#KY0001",
 "SD##45:23N#103:49W#SD0001", 
"WV##37:18N#81:01W#WV0001",
 "MD##39:23N#76:33W#MD0001", 
"KY##36:50N#83:19W#KY0001",
 "NE##40N#99:30W#NE0001",
 "OK##36:08N#99:33W#OK0001", 
"NC##34:14N#77:51W#NC0001",
 "OR##43:38N#118:49W#OR0001",
 "KS##37:17N#98:01W#KS0001",
 "GA##33:04N#84:45W#GA0001", 
"TX##31:31N#96:59W#TX0001",
 "OH##39:15N#84:49W#OH0001", 
"WV##38:30N#80:57W#WV0001",
 "KY##38:05N#85:04W#KY0001", 
"IN##39:13N#85:54W#IN0001",
 "MO##38:39N#94:20W#MO0001", 
"VA##38:26N#78:52W#VA0001",
 "GA##33:19N#82:33W#GA0001", 
"KY##37:08N#84:05W#KY0001", 
"CT##41:45N#72:41W#CT0001", 
"TX##35:53N#102:23W#TX0001", 
"KS##38:47N#95:57W#KS0001", 
"TX##33:09N#99:44W#TX0001",
 "OK##35:49N#95:40W#OK0001",
 "KS##37:33N#100:51W#KS0001",
 "PR##18:29N#66:49W#PR0001", 
"HI##19:26N#155:15W#HI0001", 
"TN##35:54N#89:17W#TN0001",
 "NE##40:30N#101:01W#NE0001", 
"TX##31:28N#99:26W#TX0001",
 "NC##35:37N#79:03W#NC0001",
 "GA##34:16N#84:14W#GA0001", 
"TX##31:20N#93:50W#TX0001", 
"KY##37:50N#87:35W#KY0001", 
"TN##35:26N#88:38W#TN0001",
 "IL##41:01N#90:21W#IL0001", 
"NC##36:19N#78:23W#NC0001",
 "TX##32:09N#94:47W#TX0001", 
"IN##39:36N#86:08W#IN0001",
 "VA##36:35N#78:36W#VA0001", 
"IL##41:06N#89:21W#IL0001",
 "VA##37:40N#77:23W#VA0001", 
"OH##41:14N#83:43W#OH0001",
 "KY##38:19N#84:02W#KY0001", 
"MO##38N#94:33W#MO0001",
 "AL##34:25N#86:15W#AL0001", 
"IN##38:32N#85:46W#IN0001",
 "TN##36:12N#88:25W#TN0001", 
"NY##43:01N#74:59W#NY0001", 
"FL##28:54N#82:22W#FL0001",
 "NC##36:11N#76:27W#NC0001", 
"ND##46N#102:38W#ND0001",
 "KY##36:34N#89:11W#KY0001", 
"TN##36:08N#85:56W#TN0001",
 "MO##40:05N#95:06W#MO0001", 
"TX##26:06N#98:15W#TX0001",
 "VA##37:34N#77:26W#VA0001", 
"OH##39:20N#83:35W#OH0001",
 "FL##26:17N#80:09W#FL0001", 
"TX##30:07N#97:19W#TX0001",
 "MT##48:47N#111:09W#MT0001",
 "NH##43:06N#71:53W#NH0001",
 "FL##26:17N#80:04W#FL0001", 
"MI##41:55N#84:37W#MI0001",
 "MN##46N#92:56W#MN0001",
 "OH##39:22N#82:15W#OH0001", 
"TX##30:01N#95:50W#TX0001", 
"NC##35:44N#76:48W#NC0001",
 "FL##26N#80:8W#FL0001", 
"MS##31:12N#90:18W#MS0001", 
"OH##40:51N#83:01W#OH0001",
 "FL##30:52N#85:56W#FL0001", 
"NE##40:24N#96:45W#NE0001",
 "MO##39:27N#94:20W#MO0001", 
"HI##21:18N#157:51W#HI0001", 
"TX##33:32N#97:20W#TX0001", 
"OR##45:22N#121:31W#OR0001", 
"VA##37:18N#77:17W#VA0001", 
"KY##36:51N#87:29W#KY0001", 
"PR##18:08N#67:07W#PR0001",
 "SC##33:56N#79:08W#SC0001", 
"AR##34:30N#93:03W#AR0001",
 "MI##47:07N#88:34W#MI0001",
 "TN##35:14N#87:55W#TN0001", 
"AL##34:08N#87:15W#AL0001", 
"MN##43:45N#91:34W#MN0001", 
"GA##33:09N#85:08W#GA0001",
 "TX##29:45N#95:21W#TX0001",
 "IN##39:54N#87:22W#IN0001", 
"MD##39:21N#76:43W#MD0001", 
"AR##35:09N#92:37W#AR0001",
 "MO##36:34N#89:36W#MO0001",
 "NE##41:04N#98:43W#NE0001", 
"IA##43:23N#92:15W#IA0001", 
"TX##32:17N#96:46W#TX0001", 
"MO##36:43N#91:50W#MO0001",
 "MN##46:50N#95W#MN0001", 
"NJ##40:45N#74:04W#NJ0001", 
"CO##38:02N#104:17W#CO0001", 
"OK##34:56N#94:58W#OK0001", 
"PR##18:09N#65:49W#PR0001",
 "IA##42:43N#94:12W#IA0001", 
"CA##41N#124W#CA0001",
 "NV##40:35N#118:12W#NV0001", 
"MS##32:04N#90:50W#MS0001", 
"TX##33:08N#96:07W#TX0001",
 "PA##40:29N#78W#PA0001", 
"IN##40:52N#85:29W#IN0001",
 "AL##34:43N#86:35W#AL0001", 
"OH##41:22N#82:33W#OH0001",
 "MI##44:01N#82:49W#MI0001",
 "TX##32:40N#96:43W#TX0001", 
"NC##35:25N#76:13W#NC0001"};
            }
        }
        /// <summary>
        /// Writes into GCity's two lists, which each receive one Add per entry, keeping name i
        /// paired with data i.
        /// </summary>
        public void CopyCityUSAData(ref GlobalCityVar GCity)
        {
            // Both lists are emptied together so that entries from an earlier load cannot mix with
            // the H entries.
            GCity.GlobalCityName.Clear();
            GCity.GlobalCityData.Clear();
            // With no city file this table has no rows, so every scan of dt is skipped and the
            // result is exactly the built-in entries.
            DataTable dt = new DataTable();
            if (GlobalCityVar.CityFileExists)
            {
                NewAdditionOnCity nac = new NewAdditionOnCity();
                // Asks for the USA rows under H. The merge below treats them as already ordered by
                // Place.
                dt = nac.GetDataFromFile("USA", "H");
            }
            // Counts the file rows written so far; this is also the index where every later scan
            // begins, so rows before it are not revisited.
            int n1 = 0;
            // Example: file rows "Haddam" and "Hyland". At "Habersham", CompareTo against "Haddam"
            // is negative, so nothing is written. At "Haines" it is positive, so "Haddam" is
            // written first and n1 becomes 1. No built-in name exceeds "Hyland", so the final loop
            // appends it after "Hyde".
            for (int Lmt1 = 0; Lmt1 < gPlace.Length; Lmt1++)
            {
                // The scan does not stop at the first row that fails the test; it checks every
                // remaining row against the current name.
                for (int Lmt2 = n1; Lmt2 < dt.Rows.Count; Lmt2++)
                {
                    // The comparison is a culture-sensitive string CompareTo. Rows equal to a
                    // built-in name are written after it. Rows greater than every built-in name
                    // are appended after the last built-in name.
                    if (gPlace[Lmt1].CompareTo(dt.Rows[Lmt2]["Place"].ToString()) > 0)
                    {
                        GCity.GlobalCityName.Add(dt.Rows[Lmt2]["Place"].ToString());
                        // Data is joined as Code#district#Latitude#Longitude#, so its fields split
                        // at the same '#' positions as the built-in strings.
                        GCity.GlobalCityData.Add(dt.Rows[Lmt2]["Code"].ToString() + "#" + dt.Rows[Lmt2]["district"].ToString() + "#" + dt.Rows[Lmt2]["Latitude"].ToString() + "#" + dt.Rows[Lmt2]["Longitude"].ToString() + "#");
                        // Advancing n1 keeps the next built-in name from rescanning rows already
                        // written.
                        n1++;
                    }
                }
                // The built-in pair is added after any file rows that precede it, whether or not
                // any were written.
                GCity.GlobalCityName.Add(gPlace[Lmt1]);
                GCity.GlobalCityData.Add(gStr[Lmt1]);
            }
            // The remaining rows, from n1 on, are ones that no built-in name compared greater
            // than, so they go after the whole fixed list.
            for (int Lmt2 = n1; Lmt2 < dt.Rows.Count; Lmt2++)
            {
                GCity.GlobalCityName.Add(dt.Rows[Lmt2]["Place"].ToString());
                GCity.GlobalCityData.Add(dt.Rows[Lmt2]["Code"].ToString() + "#" + dt.Rows[Lmt2]["district"].ToString() + "#" + dt.Rows[Lmt2]["Latitude"].ToString() + "#" + dt.Rows[Lmt2]["Longitude"].ToString() + "#");
            }
            // Set last, once both lists hold the merged H set; the letter matches the one passed
            // to GetDataFromFile.
            GCity.gCode = "h";
        }
    }
}
