/*
 * Holds a built-in list of place names beginning with M, a parallel list of '#'-separated location
 * strings, and merges both with extra rows read from a file into the shared lists of a
 * GlobalCityVar. InitializeCityUSAArray must run first with its one accepted argument value,
 * because only that path assigns the two arrays that CopyCityUSAData then reads by index. The copy
 * clears the target lists and interleaves file rows among the built-in entries by string
 * comparison. It then appends any file rows left over and finally sets the target's gCode.
 */
using System;
using System.Data;

namespace CityDB
{
    /// <summary>
    /// The two arrays are instance fields, so each instance must be initialized before its own copy
    /// call; another instance's initialization does not carry over.
    /// </summary>
    public class CityUSAM
    {
        /// <summary>
        /// Place names. Entry i pairs with entry i of cityusadata, and repeated names such as the
        /// many "Madison" entries are told apart only by their data strings.
        /// </summary>
        string[] cityusa;
        /// <summary>
        /// Location strings laid out as state code, an empty field, latitude, longitude and a code,
        /// split by '#'; for example "MI##45:50N#84:37W#MI0001" belongs to "Mackinac". It must stay
        /// as long as cityusa, since the copy loop indexes it with cityusa's bounds.
        /// </summary>
        string[] cityusadata;

        public void InitializeCityUSAArray(int Lmt1)
        {
            // Any other argument leaves both fields as they were, so after only such calls they
            // are still null.
            if (Lmt1 == 15026574)
            {
                // Filled in a local and assigned afterwards, so the field changes only once the
                // whole initializer has been built.
                string[] tcityusa = 
            {
                "Mackinac",
"Macomb",
"Macon",
"Macon",
"Macon",
"Macon",
"Macon",
"Macon",
"Macoupin",
"Madera",
"Madison",
"Madison",
"Madison",
"Madison",
"Madison",
"Madison",
"Madison",
"Madison",
"Madison",
"Madison",
"Madison",
"Madison",
"Madison",
"Madison",
"Madison",
"Madison",
"Madison",
"Madison",
"Madison",
"Mahnomen",
"Mahoning",
"Malheur",
"Manassas",
"Manassas park",
"Manatee",
"Manati",
"Manistee",
"Manitowoc",
"Marathon",
"Marengo",
"Maricao",
"Maricopa",
"Marinette",
"Marion",
"Marion",
"Marion",
"Marion",
"Marion",
"Marion",
"Marion",
"Marion",
"Marion",
"Marion",
"Marion",
"Marion",
"Marion",
"Marion",
"Marion",
"Marion",
"Marion",
"Mariposa",
"Marlboro",
"Marquette",
"Marquette",
"Marshall",
"Marshall",
"Marshall",
"Marshall",
"Marshall",
"Marshall",
"Marshall",
"Marshall",
"Marshall",
"Martin",
"Martin",
"Martin",
"Martin",
"Martin",
"Martin",
"Martinsville",
"Maryland",
"Mason",
"Mason",
"Mason",
"Mason",
"Mason",
"Mason",
"Matagorda",
"Matanuska-susitna",
"Mathews",
"Maui",
"Maunabo",
"Maury",
"Maverick",
"Mayaguez",
"Mc cook",
"Mc cormick",
"Mc creary",
"Mc curtain",
"Mc dowell",
"Mc henry",
"Mc henry",
"Mc intosh",
"Mc kean",
"Mc kenzie",
"Mc kinley",
"Mc lean",
"Mc minn",
"Mc nairy",
"Mcpherson",
"Meade",
"Mecosta",
"Medina",
"Medina",
"Meigs",
"Meigs",
"Mellette",
"Menard",
"Menard",
"Mendocino",
"Menominee",
"Merced",
"Mercer",
"Mercer",
"Mercer",
"Mercer",
"Mercer",
"Mercer",
"Mercer",
"Mercer",
"Meriwether",
"Merrimack",
"Mesa",
"Miami",
"Miami",
"Miami",
"Middlesex",
"Middlesex",
"Middlesex",
"Middlesex",
"Midland",
"Midland",
"Mifflin",
"Milam",
"Mille lacs",
"Miller",
"Miller",
"Miller",
"Mills",
"Milwaukee",
"Miner",
"Mineral",
"Mineral",
"Mineral",
"Mingo",
"Minidoka",
"Minneapolis",
"Missaukee",
"Mississippi",
"Missoula",
"Mitchell",
"Mitchell",
"Mitchell",
"Mitchell",
"Mitchell",
"Mobile",
"Moca",
"Moffat",
"Mohave",
"Monmouth",
"Mono",
"Monona",
"Monongalia",
"Monroe",
"Monroe",
"Monroe",
"Monroe",
"Monroe",
"Monroe",
"Monroe",
"Monroe",
"Monroe",
"Monroe",
"Monroe",
"Monroe",
"Monroe",
"Monroe",
"Monroe",
"Monroe",
"Monroe",
"Montague",
"Montcalm",
"Monterey",
"Montezuma",
"Montgomery",
"Montgomery",
"Montgomery",
"Montgomery",
"Montgomery",
"Montgomery",
"Montgomery",
"Montgomery",
"Montgomery",
"Montgomery",
"Montgomery",
"Montgomery",
"Montgomery",
"Montgomery",
"Montgomery",
"Montmorency",
"Montour",
"Montrose",
"Moore",
"Moore",
"Moore",
"Mora",
"Morgan",
"Morgan",
"Morgan",
"Morgan",
"Morgan",
"Morgan",
"Morgan",
"Morgan",
"Morgan",
"Morgan",
"Morgan",
"Morovis",
"Morrill",
"Morris",
"Morris",
"Morrison",
"Morrow",
"Multnomah",
"Murray",
"Murray",
"Murray",
"Muscatine",
"Muskingum",
"Muskogee",
"Musselshell"
            };
                         

                cityusa = tcityusa;

                // Index-aligned with tcityusa: the n-th string here describes the n-th name above,
                // so inserting or removing a name means editing both lists at the same position.
                string[] tcityusadata =
                {
                    "MI##45:50N#84:37W#MI0001","MI##42:42N#82:57W#MI0001","MO##39:44N#92:28W#MO0001","IL##39:42N#88:59W#IL0001","GA##32:50N#83:37W#GA0001",
                    "NC##36:26N#78:05W#NC0001","AL##33:47N#86:01W#AL0001","TN##35:09N#89:29W#TN0001","IL##39:12N#89:57W#IL0001","CA##36:57N#120:04W#CA0001",
                    "AR##35N#90:43W#AR0001","MS##32:27N#90:06W#MS0001","OH##41:46N#81:03W#OH0001","IN##38:44N#85:22W#IN0001","IL##38:40N#90:09W#IL0001",
                    "LA##32:28N#93:43W#LA0001","NE##41:49N#97:27W#NE0001","KY##37:19N#87:29W#KY0001","AL##33:26N#86:56W#AL0001","NC##36:23N#79:57W#NC0001",
                    "NY##42:53N#75:30W#NY0001","MO##39:28N#92:12W#MO0001","TX##30:56N#95:54W#TX0001","GA##33:35N#83:28W#GA0001","VA##38:22N#78:15W#VA0001",
                    "MT##45:16N#111:40W#MT0001","IA##41:16N#95:51W#IA0001","TN##36:15N#86:42W#TN0001","FL##30:28N#83:24W#FL0001","MN##47:18N#95:58W#MN0001",
                    "OH##41:15N#81:02W#OH0001","OR##44:24N#117:43W#OR0001","VA##38:45N#77:28W#VA0001","VA##38:47N#77:28W#VA0001","FL##27:29N#82:32W#FL0001",
                    "PR##18:25N#66:29W#PR0001","MI##44:14N#86:19W#MI0001","WI##44:05N#87:39W#WI0001","WI##44:55N#89:50W#WI0001","AL##32:03N#87:48W#AL0001",
                    "PR##18:10N#66:58W#PR0001","AZ##33:03N#112:02W#AZ0001","WI##45:06N#87:37W#WI0001","MS##32:25N#88:38W#MS0001","MO##38:41N#92:21W#MO0001",
                    "WV##39:40N#80:46W#WV0001","SC##34:10N#79:24W#SC0001","TN##36:19N#87:26W#TN0001","TX##29:34N#98:08W#TX0001","AR##35:12N#90:11W#AR0001",
                    "OH##40:35N#83:07W#OH0001","KY##37:19N#88:04W#KY0001","AL##32:37N#87:19W#AL0001","KS##38:20N#97:01W#KS0001","IA##42:02N#91:35W#IA0001",
                    "OR##44:44N#122:56W#OR0001","FL##30:26N#82:56W#FL0001","IL##37:43N#88:55W#IL0001","GA##34:38N#84:15W#GA0001","IN##40:33N#85:39W#IN0001",
                    "CA##37:30N#119:58W#CA0001","SC##34:32N#79:43W#SC0001","WI##43:44N#89:08W#WI0001","MI##46:32N#87:23W#MI0001","IA##41:10N#91:19W#IA0001",
                    "KY##37:40N#82:59W#KY0001","AL##32:26N#87:19W#AL0001","OK##36:09N#97:37W#OK0001","WV##38:49N#81:32W#WV0001","TN##36:34N#82:39W#TN0001",
                    "IL##39:23N#87:41W#IL0001","MN##44:26N#95:47W#MN0001","IN##39:50N#87:11W#IN0001","NC##35:01N#84:01W#NC0001","FL##29:17N#82:11W#FL0001",
                    "IN##38:07N#87:40W#IN0001","TX##31:02N#94:24W#TX0001","KY##37:34N#82:45W#KY0001","MN##43:33N#96:24W#MN0001","VA##36:41N#79:52W#VA0001",
                    "MD##39:5N#76:49W#MD0001","TX##30:44N#99:13W#TX0001","WA##47:23N#117:44W#WA0001","WV##39:01N#82:01W#WV0001","IL##38:57N#88:37W#IL0001",
                    "MI##47:08N#88:27W#MI0001","KY##36:46N#87:28W#KY0001","TX##28:41N#95:58W#TX0001","AK##61:33N#149:14W#AK0001","VA##37:26N#76:19W#VA0001",
                    "HI##20:50N#156W#HI0001","PR##18N#65:53W#PR0001","TN##35:48N#89:13W#TN0001","TX##31:50N#100:11W#TX0001","PR##18:12N#67:08W#PR0001",
                    "SD##42:36N#96:34W#SD0001","SC##33:54N#82:17W#SC0001","KY##37:40N#84:30W#KY0001","OK##35:08N#94:58W#OK0001","WV##37:24N#81:22W#WV0001",
                    "ND##47:34N#98:35W#ND0001","IL##42:20N#88:16W#IL0001","GA##31:49N#81:31W#GA0001","PA##41:49N#78:33W#PA0001","ND##46:49N#100:24W#ND0001",
                    "NM##34:38N#106:22W#NM0001","IL##40:18N#89:10W#IL0001","TN##35:41N#85:46W#TN0001","TN##35:18N#88:37W#TN0001","KS##38:22N#97:39W#KS0001",
                    "KS##37:17N#100:20W#KS0001","MI##43:37N#85:13W#MI0001","OH##41:08N#81:51W#OH0001","TX##29:47N#99:14W#TX0001","OH##39:09N#81:53W#OH0001",
                    "TN##35:41N#84:42W#TN0001","SD##45:09N#98:29W#SD0001","TX##30:55N#99:47W#TX0001","IL##37:54N#89:50W#IL0001","CA##39:20N#123:46W#CA0001",
                    "MI##45:06N#87:36W#MI0001","CA##37:17N#120:29W#CA0001","KY##37:15N#87:09W#KY0001","IL##41:12N#90:43W#IL0001","PA##41:13N#80:14W#PA0001",
                    "NJ##40:14N#74:41W#NJ0001","ND##47:29N#100:42W#ND0001","MO##40:30N#93:31W#MO0001","OH##40:39N#84:35W#OH0001","WV##38:38N#82:09W#WV0001",
                    "GA##33:09N#83:19W#GA0001","NH##42:51N#71:29W#NH0001","CO##39:09N#108:08W#CO0001","OH##39:13N#84:42W#OH0001","IN##40:36N#86:06W#IN0001",
                    "FL##25:46N#80:11W#FL0001","NJ##40:34N#74:29W#NJ0001","CT##41:50N#72:50W#CT0001","MA##42:38N#71:20W#MA0001","VA##37:35N#75:48W#VA0001",
                    "MI##43:36N#84:14W#MI0001","TX##31:59N#102:04W#TX0001","PA##40:34N#77:24W#PA0001","TX##31:25N#93:50W#TX0001","MN##46:03N#92:28W#MN0001",
                    "MO##37:12N#93:50W#MO0001","GA##33:32N#84:08W#GA0001","AR##33:47N#94:28W#AR0001","TX##33:43N#96:32W#TX0001","WI##43:02N#87:54W#WI0001",
                    "SD##44:04N#97:47W#SD0001","WV##37:44N#81:49W#WV0001","NV##40:10N#116:11W#NV0001","CO##38:10N#105:55W#CO0001","WV##38:29N#80:03W#WV0001",
                    "ID##42:45N#113:29W#ID0001","MN##44:58N#93:20W#MN0001","MI##44:18N#85:24W#MI0001","MO##36:49N#89:13W#MO0001","MT##46:52N#113:59W#MT0001",
                    "IA##43:19N#92:52W#IA0001","TX##32:20N#99:03W#TX0001","NC##36:12N#77:02W#NC0001","KS##38:23N#98:05W#KS0001","GA##33:13N#82:42W#GA0001",
                    "AL##30:41N#88:02W#AL0001","PR##18:23N#67:06W#PR0001","CO##40:20N#107:36W#CO0001","AZ##34:52N#114:09W#AZ0001","NJ##40:19N#74:04W#NJ0001",
                    "CA##38:08N#119:22W#CA0001","IA##43:03N#91:23W#IA0001","WV##39:27N#80:16W#WV0001","IL##38:15N#90:15W#IL0001","NY##41:19N#74:11W#NY0001",
                    "GA##33:47N#83:42W#GA0001","IA##41:31N#93:06W#IA0001","TN##36:26N#85:14W#TN0001","AR##34:44N#91:06W#AR0001","WI##42:36N#89:38W#WI0001",
                    "MS##31:28N#90:49W#MS0001","WV##37:31N#79:09W#WV0001","PA##40:26N#79:45W#PA0001","MI##41:54N#83:23W#MI0001","IN##38:36N#87:21W#IN0001",
                    "MO##39:39N#91:44W#MO0001","FL##25:54N#81:17W#FL0001","KY##37:13N#85:41W#KY0001","AL##31:31N#87:19W#AL0001","OH##40:25N#82:20W#OH0001",
                    "TX##33:39N#97:43W#TX0001","MI##43:15N#85:16W#MI0001","CA##36:36N#121:53W#CA0001","CO##39:34N#105:52W#CO0001","GA##31:56N#81:07W#GA0001",
                    "AL##32:22N#86:18W#AL0001","OH##39:13N#84:21W#OH0001","VA##37:09N#80:19W#VA0001","MO##37:25N#92:20W#MO0001","KY##36:52N#87:44W#KY0001",
                    "MS##33:17N#90:19W#MS0001","PA##41:10N#76:52W#PA0001","IA##43:26N#95:12W#IA0001","MD##39:08N#77:12W#MD0001","TX##30:23N#95:41W#TX0001",
                    "IL##41:43N#88:20W#IL0001","IN##38:39N#87:02W#IN0001","NY##41:31N#74:14W#NY0001","TN##35:27N#88:09W#TN0001","MI##45:09N#84:02W#MI0001",
                    "PA##40:59N#76:30W#PA0001","CO##38:28N#107:52W#CO0001","NC##35:35N#80:48W#NC0001","TN##35:17N#86:21W#TN0001","TX##30:46N#96:19W#TX0001",
                    "NM##35:58N#105:19W#NM0001","UT##41:02N#111:40W#UT0001","MO##37:30N#92:40W#MO0001","CO##37:19N#106:01W#CO0001","TN##35:12N#85:31W#TN0001",
                    "WV##39:37N#79:55W#WV0001","KY##38:36N#84:23W#KY0001","GA##31:32N#84:35W#GA0001","IL##39:36N#88:06W#IL0001","IN##41:36N#87:02W#IN0001",
                    "OH##39:39N#81:52W#OH0001","AL##33:20N#86:55W#AL0001","PR##18:19N#66:24W#PR0001","NE##41:57N#103:55W#NE0001","NJ##40:48N#74:29W#NJ0001",
                    "KS##39:03N#94:45W#KS0001","MN##46:37N#93:37W#MN0001","OH##39:21N#84:07W#OH0001","OR##45:28N#122:42W#OR0001","MN##44:04N#95:39W#MN0001",
                    "OK##34:03N#97:04W#OK0001","GA##34:25N#83:54W#GA0001","IA##41:25N#91:03W#IA0001","OH##39:10N#81:50W#OH0001","OK##35:44N#95:22W#OK0001",
                    "MT##46:31N#108:05W#MT0001"
                };

                cityusadata = tcityusadata;
            }
        }

        /// <summary>
        /// Rebuilds GCity's name and data lists so that entry n of GlobalCityName and entry n of
        /// GlobalCityData always describe the same place, whether it came from the built-in arrays
        /// or from the file.
        /// </summary>
        public void CopyCityUSAData(ref GlobalCityVar GCity)
        {
            // Clearing both lists first means repeated calls replace the earlier content rather
            // than adding to it.
            GCity.GlobalCityName.Clear();
            GCity.GlobalCityData.Clear();
            // When no file exists the table keeps zero rows, so both file loops skip and only the
            // built-in arrays are copied.
            DataTable dt = new DataTable();

            if (GlobalCityVar.CityFileExists)
            {
                NewAdditionOnCity obj = new NewAdditionOnCity();
                // Rows are expected to carry Place, Code, district, Latitude and Longitude
                // columns, which the loops below read by name.
                dt = obj.GetDataFromFile("USA", "M");
            }

            // k counts file rows already emitted. Each new inner pass starts at k so that no file
            // row is added twice.
            int k = 0;

            for (int i = 0; i < cityusa.Length; i++)
            {
                // Assumes file rows are in ascending CompareTo order by Place. Then the rows added
                // in one pass form a run starting at k, and once a row is not smaller than the
                // current name, no later row is smaller either.
                for (int j = k; j < dt.Rows.Count; j++)
                {
                    // A file row goes in before the first built-in name that compares greater than
                    // it. For example, file row "Mad" is not placed before "Macon" because "Macon"
                    // compares smaller, but it is placed before "Madera" because the longer
                    // "Madera" compares greater. On a tie CompareTo returns 0, so a file "Madison"
                    // lands after all the built-in "Madison" entries, once "Mahnomen" is reached.
                    if (cityusa[i].CompareTo(dt.Rows[j]["Place"].ToString()) > 0)
                    {
                        GCity.GlobalCityName.Add(dt.Rows[j]["Place"].ToString());
                        // File rows are stored as Code#district#Latitude#Longitude#, a different
                        // field order from the built-in strings, so readers of GlobalCityData meet
                        // both layouts.
                        GCity.GlobalCityData.Add(dt.Rows[j]["Code"].ToString() + "#" + dt.Rows[j]["district"].ToString()
                            + "#" + dt.Rows[j]["Latitude"].ToString() + "#" + dt.Rows[j]["Longitude"].ToString() + "#");
                        // Advancing k, not resetting j, is what carries the merge position into
                        // the next outer iteration.
                        k++;
                    }
                }

                // Each built-in entry is added right after any file rows that sort before it,
                // keeping the name and its data string at the same index in both lists.
                GCity.GlobalCityName.Add(cityusa[i]);
                GCity.GlobalCityData.Add(cityusadata[i]);
            }

            // File rows that sort after every built-in name are appended at the end.
            for (int j = k; j < dt.Rows.Count; j++)
            {
                // Uses the same string layout as the merge loop above, so every file-sourced entry
                // is formatted alike.
                GCity.GlobalCityName.Add(dt.Rows[j]["Place"].ToString());
                GCity.GlobalCityData.Add(dt.Rows[j]["Code"].ToString() + "#" + dt.Rows[j]["district"].ToString()
                    + "#" + dt.Rows[j]["Latitude"].ToString() + "#" + dt.Rows[j]["Longitude"].ToString() + "#");
            }

            // Set last, after both lists have been filled.
            GCity.gCode = "m";

        }

    }
}
