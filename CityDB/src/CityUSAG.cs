/*
 * Builds the list of United States places whose names begin with G by merging a fixed table of
 * names and data strings with rows read from a user city file. InitializeCityUSAArray must run
 * first with its one accepted argument value, because only that call fills the two parallel arrays
 * that CopyCityUSAData reads. CopyCityUSAData then empties the two lists on the GlobalCityVar it
 * is given and interleaves file rows with the built-in names in CompareTo order. It then appends
 * any leftover rows and finally sets gCode to "g".
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Data.OleDb;
using System.Data;
namespace CityDB
{
    /// <summary>
    /// Holds the built-in G entries as two arrays that share indexes: gPlace[i] is a name and
    /// gStr[i] is its data string.
    /// </summary>
    public class CityUSAG
    {
        /// <summary>
        /// Names of the built-in places. The same name may appear several times, each with its own
        /// entry in gStr. The array stays null until InitializeCityUSAArray receives the accepted
        /// value.
        /// </summary>
        private String[] gPlace;
        /// <summary>
        /// Data strings split by '#': a state code, an empty field, a latitude as degrees:minutes
        /// plus N, a longitude likewise plus W, then a code field. Minutes may be absent, as in
        /// 47N. The first four fields line up with the Code#district#Latitude#Longitude# strings
        /// built from file rows.
        /// </summary>
        private String[] gStr;
        /// <summary>
        /// Fills both arrays only when Lmt1 equals the exact value tested below. Any other argument
        /// leaves them as they were, which is null on a fresh object, and CopyCityUSAData then
        /// fails on gPlace.Length.
        /// </summary>
        public void InitializeCityUSAArray(int Lmt1)
        {
            if (Lmt1 == 15026574)
            {

                // The order of this list decides where file rows are spliced in. A new name must
                // therefore go at its sorted position, with its data string at the same index in
                // gStr.
                gPlace = new String[]{
"Gage","Galax","Gallatin", "Gallia",
         "Galveston", "Garfield","Garfield", "Garfield", 
		"Garfield", "Garland", "Garland", "Garrard", 
		"Garrett", "Garvin", "Garza", "Gasconade", 
		"Gaston", "Gates", "Geary", "Geauga", "Gem", 
		"Genesee", "Genesee", "Geneva", "Gentry", 
		"George", "Georgetown", "Gibson", "Gibson", "Gila", 
		"Gilchrist", "Giles", "Giles", "Gilliam", "Gilmer", 
		"Gilpin", "Glacier", "Glades", "Gladwin", "Glenn", 
		"Gloucester", "Gloucester", "Glynn", "Gogebic", 
		"Golden valley","Goliad","Gonzales","Goochland", "Goodhue", "Gooding", 
		"Gordon","Goshen","Gove", "Grady", "Grady", 
		"Grafton", "Graham", "Graham", "Graham", "Grand", 
		"Grand forks","Grand isle","Grand Rapids","Granite","Grant", "Grant", "Grant", 
		"Grant", "Grant", "Grant", "Grant", "Grant", "Grant", 
		"Grant", "Grant", "Grant", "Grant", "Gratiot", "Gray", 
		"Gray", "Grays harbor", "Grayson", "Grayson", 
		"Greeley","Greeley", "Green", "Green", "Green lake", 		
		"Greenbrier", "Greene", "Greene", "Greene", "Greene", 
		"Greene", "Greene", "Greene", "Greene", "Greene", 
		"Greene", "Greene", "Greene", "Greene", "Greene",
		 "Greenup", "Greenville","Greenville", "Greenville",
		 "Greenwood","Gregg","Gregory","Grenada",
		 "Grimes","Grundy","Guadalupe", 
		"Guadalupe","Guanica","Guayama","Guayanilla",
		 "Guaynabo","Guernsey","Gulf", "Gulford", 
		"Gunnison", "Gurabo","Guthrie"};
                // Each entry belongs to the name at the same index in gPlace. Inserting or
                // removing one without the other shifts every later pairing.
                gStr = new String[]{
"NE##41:12N#98:20W#NE0001",
 "VA##36:39N#80:55W#VA0001",
 "MT##45:35N#111:11W#MT0001",
 "OH##38:46N#82:23W#OH0001", 
"TX##29:18N#94:48W#TX0001", 
"CO##38:33N#106:17W#CO0001",
 "MT##44:31N#112:36W#MT0001",
 "WA##47N#117:08W#WA0001",
 "UT##40:43N#112:09W#UT0001",
 "AR##33:22N#93:43W#AR0001",
 "TX##33:30N#94:40W#TX0001", 
"KY##37:07N#83:44W#KY0001",
 "MD##39:04N#77:04W#MD0001", 
"OK##33:57N#94:56W#OK0001",
 "TX##29:16N#98:36W#TX0001",
 "MO##38:40N#91:33W#MO0001",
 "NC##36:30N#77:38W#NC0001",
 "NC##36:30N#76:46W#NC0001", 
"KS##39:46N#94:57W#KS0001", 
"OH##41:20N#81:22W#OH0001",
 "ID##47:30N#115:52W#ID0001", 
"NY##42:03N#78:15W#NY0001",
 "MI##43:06N#83:37W#MI0001",
 "AL##31:01N#85:51W#AL0001",
 "MO##40:19N#94:25W#MO0001",
 "MS##32:51N#90:42W#MS0001",
 "SC##33:22N#79:17W#SC0001",
 "IN##38:41N#85:57W#IN0001",
 "TN##35:52N#88:50W#TN0001", 
"AZ##33N#113W#AZ0001", 
"FL##26:46N#81:53W#FL0001",
 "TN##35:19N#90:02W#TN0001", 
"VA##37:21N#77:58W#VA0001",
 "OR##44:55N#123:19W#OR0001",
 "WV##38:52N#80:43W#WV0001", 
"CO##39:53N#105:30W#CO0001",
 "MT##48:43N#113:57W#MT0001",
 "FL##26:41N#80:32W#FL0001", 
"MI##43:58N#84:29W#MI0001", 
"CA##39:32N#122W#CA0001", 
"NJ##39:53N#75:07W#NJ0001",
 "VA##37:24N#76:31W#VA0001",
 "GA##31:12N#81:34W#GA0001",
 "MI##46:21N#89:30W#MI0001",
 "ND##47:17N#102:03W#ND0001",
 "TX##28:40N#97:23W#TX0001", 
"TX##29:30N#97:27W#TX0001",
 "VA##37:41N#77:53W#VA0001", 
"MN##44:24N#92:37W#MN0001",
 "ID##42:56N#114:42W#ID0001", 
"GA##32:52N#83:19W#GA0001",
 "WY##41:49N#104:21W#WY0001", 
"KS##38:57N#100:29W#KS0001",
 "OK##34:01N#97:39W#OK0001", 
"GA##34:01N#85:15W#GA0001",
 "NH##43:33N#71:56W#NH0001",
 "NC##36:04N#79:24W#NC0001",
 "KS##39:30N#99:48W#KS0001",
 "AZ##32:52N#109:44W#AZ0001",
 "CO##39:27N#108:03W#CO0001", 
"ND##47:55N#97:01W#ND0001",
 "VT##44:43N#73:17W#VT0001",
 "MI##42:57N#85:40W#MI0001",
 "MT##46:19N#113:14W#MT0001",
 "KS##39:07N#98:20W#KS0001",
 "OR##42:42N#118:30W#OR0001", 
"KY##38:59N#84:49W#KY0001", 
"LA##30:47N#92:56W#LA0001", 
"OK##33:56N#95:30W#OK0001",
 "WI##44:35N#90:28W#WI0001", 
"AR##33:09N#93:39W#AR0001", 
"MN##47:29N#92:47W#MN0001",
 "IN##39:51N#85:32W#IN0001",
 "SD##45:12N#96:42W#SD0001", 
"NE##40:50N#101:43W#NE0001", 
"WA##47:15N#122:55W#WA0001",
 "NM##35:09N#107:50W#NM0001", 
"MI##42:21N#83:01W#MI0001", 
"TX##32:47N#94:04W#TX0001",
 "KS##38:09N#99:38W#KS0001",
 "WA##46:59N#123:57W#WA0001", 
"VA##36:46N#80:56W#VA0001", 
"KY##38:19N#82:56W#KY0001",
 "NE##41:32N#98:31W#NE0001", 
"KS##38:22N#95:07W#KS0001",
 "KY##38:08N#83:04W#KY0001", 
"WI##43:50N#89W#WI0001",
 "WI##43:50N#88:57W#WI0001", 
"WV##38:46N#79:45W#WV0001", 
"IA##42:53N#92:48W#IA0001",
 "IN##40:24N#85:06W#IN0001",
 "AL##31:49N#86:37W#AL0001",
 "GA##30:48N#81:50W#GA0001",
 "NY##42:19N#75:46W#NY0001",
 "MO##40:16N#92:57W#MO0001",
 "IL##38:53N#89:24W#IL0001",
 "PA##39:47N#76:14W#PA0001",
 "AR##36:04N#90:32W#AR0001",
 "VA##37:58N#77:43W#VA0001",
 "OH##41:27N#80:44W#OH0001", 
"MS##33:24N#91:03W#MS0001",
 "TN##36:09N#82:49W#TN0001",
 "NC##35:36N#77:22W#NC0001",
 "KY##38:34N#82:49W#KY0001",
 "NC##35:36N#77:22W#NC0001",
 "SC##34:51N#82:23W#SC0001",
 "VA##38:01N#79:12W#VA0001",
 "SC##34:11N#82:09W#SC0001", 
"TX##30:21N#97:33W#TX0001", 
"SD##43:13N#99:25W#SD0001",
 "MS##33:46N#89:48W#MS0001", 
"TX##32:27N#100:10W#TX0001",
 "IA##42:21N#92:46W#IA0001",
 "NM##34:32N#104:25W#NM0001",
 "TX##28:45N#96:55W#TX0001",
 "PR##17:58N#66:54W#PR0001",
 "PR##17:59N#66:06W#PR0001",
 "PR##18:01N#66:47W#PR0001",
 "PR##18:21N#66:06W#PR0001",
 "OH##40:10N#81:35W#OH0001",
 "FL##27:42N#82:27W#FL0001",
 "NC##36:04N#79:53W#NC0001",
 "CO##38:32N#106:55W#CO0001", 
"PR##18:15N#65:58W#PR0001", 
"IA##41:40N#94:30W#IA0001"};
            }
        }
        /// <summary>
        /// Rebuilds GCity's name and data lists; the result reaches the caller through that object,
        /// not through a return value. Both lists get one Add per entry, so their indexes stay
        /// paired.
        /// </summary>
        public void CopyCityUSAData(ref GlobalCityVar GCity)
        {
            // Clearing first means each call replaces, rather than extends, whatever set was
            // loaded before.
            GCity.GlobalCityName.Clear();
            GCity.GlobalCityData.Clear();
            // Left empty when no city file exists, giving zero rows so that only the built-in
            // entries are copied.
            DataTable dt = new DataTable();
            if (GlobalCityVar.CityFileExists)
            {
                NewAdditionOnCity nac = new NewAdditionOnCity();
                // Requests the USA rows for G. Each row must carry Place, Code, district, Latitude
                // and Longitude columns, which are read by name below.
                dt = nac.GetDataFromFile("USA", "G");
            }
            // n1 counts the file rows written so far. While rows arrive in ascending Place order,
            // that count is also the index of the next unwritten row, which is where each scan
            // restarts.
            int n1 = 0;
            for (int Lmt1 = 0; Lmt1 < gPlace.Length; Lmt1++)
            {
                // Example: with rows "Gaffney" and "Gage", the built-in "Gage" writes "Gaffney"
                // first and n1 becomes 1. It leaves the row "Gage" unwritten because CompareTo
                // returns 0; the next name, "Galax", then writes it.
                for (int Lmt2 = n1; Lmt2 < dt.Rows.Count; Lmt2++)
                {
                    // CompareTo is culture-sensitive and case-aware. A user row that sorts after
                    // every built-in name is added after this loop.
                    if (gPlace[Lmt1].CompareTo(dt.Rows[Lmt2]["Place"].ToString()) > 0)
                    {
                        GCity.GlobalCityName.Add(dt.Rows[Lmt2]["Place"].ToString());
                        // The file row's data string is assembled in the same '#' layout as the
                        // built-in strings and ends with a trailing '#'.
                        GCity.GlobalCityData.Add(dt.Rows[Lmt2]["Code"].ToString() + "#" + dt.Rows[Lmt2]["district"].ToString() + "#" + dt.Rows[Lmt2]["Latitude"].ToString() + "#" + dt.Rows[Lmt2]["Longitude"].ToString() + "#");
                        n1++;
                    }
                }
                // The built-in entry follows every file row that sorted before it.
                GCity.GlobalCityName.Add(gPlace[Lmt1]);
                GCity.GlobalCityData.Add(gStr[Lmt1]);
            }
            // Rows that no built-in name compared greater than are written here in table order.
            for (int Lmt2 = n1; Lmt2 < dt.Rows.Count; Lmt2++)
            {
                GCity.GlobalCityName.Add(dt.Rows[Lmt2]["Place"].ToString());
                GCity.GlobalCityData.Add(dt.Rows[Lmt2]["Code"].ToString() + "#" + dt.Rows[Lmt2]["district"].ToString() + "#" + dt.Rows[Lmt2]["Latitude"].ToString() + "#" + dt.Rows[Lmt2]["Longitude"].ToString() + "#");
            }
            // Set only after both lists are complete; the lowercase letter matches the "G"
            // requested from the file.
            GCity.gCode = "g";
        }
    }
}
