/*
 * Holds a built-in table of 85 names starting with J, with their coordinate strings, and merges it
 * with J rows from an optional city file into a GlobalCityVar's name and data lists.
 * InitializeCityUSAArray fills the two parallel arrays only when passed the expected value.
 * CopyCityUSAData must run after that. It clears the target lists and walks the built-in names in
 * order, inserting ahead of each one the file rows that sort before it. It then appends the
 * remaining rows and sets the code to "j".
 */
using System;


namespace CityDB
{
    public  class CityUSAJ
    {
        /// <summary>
        /// Repeated names, such as the many "Jackson" entries, are separate records told apart only
        /// by their data strings. Adding or removing an entry in one array needs the same change at
        /// the same index in the other.
        /// </summary>
        private string[] USACap = null;
        private string[] USAlatlong = null;
        public void InitializeCityUSAArray(int Lmt1)
        {

            if (Lmt1 != 15026574)
            {
                return;
            }
            USACap = new string[85] { "Jackson", "Jackson", "Jackson", "Jackson", "Jackson", "Jackson", "Jackson", "Jackson", "Jackson", "Jackson", "Jackson", "Jackson", "Jackson", "Jackson", "Jackson", "Jackson", "Jackson", "Jackson", "Jackson", "Jackson", "Jackson", "James city", "Jasper", "Jasper", "Jasper", "Jasper", "Jasper", "Jasper", "Jay", "Jayuya", "Jeff davis", "Jefferson", "Jefferson", "Jefferson", "Jefferson", "Jefferson", "Jefferson", "Jefferson", "Jefferson", "Jefferson", "Jefferson", "Jefferson", "Jefferson", "Jefferson", "Jefferson", "Jefferson", "Jefferson", "Jefferson", "Jefferson", "Jefferson", "Jefferson", "Jefferson", "Jefferson", "Jefferson", "Jefferson davis", "Jerome", "Jersey", "Jersey City", "Jessamine", "Jewell", "Johnson", "Johnson", "Johnson", "Johnson", "Johnson", "Johnson", "Johnson", "Johnson", "Johnson", "Johnson", "Johnson", "Jones", "Jones", "Jones", "Jones", "Jones", "Jones", "Joplin", "Juab", "Juana dias", "Judith basin", "Juncos", "Juneau", "Juneau", "Juniata" };
            // Each data string reads two-letter prefix, empty field, latitude, longitude, then a
            // code, as in "OR##42:18N#122:57W#OR0001". A few leave out the minutes, as in
            // "VA##37:30N#78W#VA0001".
            USAlatlong = new string[85] { "OR##42:18N#122:57W#OR0001", "IN##40:11N#85:23W#IN0001", "GA##33:17N#83:57W#GA0001", "TN##35:36N#88:48W#TN0001", "IL##39:44N#90:13W#IL0001", "TX##31:57N#95:16W#TX0001", "WV##38:53N#80:29W#WV0001", "NC##34:45N#77:25W#NC0001", "OH##39:01N#82:37W#OH0001", "MO##37:22N#89:39W#MO0001", "MS##32:17N#90:11W#MS0001", "AL##31:55N#88:19W#AL0001", "MN##43:37N#94:59W#MN0001", "MI##42:14N#84:24W#MI0001", "FL##30:19N#81:39W#FL0001", "WI##43:19N#88:10W#WI0001", "LA##30:50N#91:13W#LA0001", "IA##43:06N#92:01W#IA0001", "CO##40:24N#104:41W#CO0001", "KY##37:33N#83:23W#KY0001", "AR##34:51N#92:06W#AR0001", "VA##37:30N#78W#VA0001", "SC##32:20N#80:56W#SC0001", "MO##37:20N#94:18W#MO0001", "GA##34:28N#84:25W#GA0001", "IN##38:23N#86:55W#IN0001", "IL##38:26N#88:19W#IL0001", "TX##30:55N#93:59W#TX0001", "IN##40:34N#84:50W#IN0001", "PR##18:13N#66:35W#PR0001", "GA##31:33N#84:48W#GA0001", "NY##42:13N#73:51W#NY0001", "AR##33:21N#93:22W#AR0001", "KY##37:58N#83:50W#KY0001", "IA##42N#94:22W#IA0001", "CO##39:22N#105:48W#CO0001", "WI##43N#88:48W#WI0001", "LA##29:58N#90:10W#LA0001", "PA##40:46N#79:50W#PA0001", "OR##44:43N#123W#OR0001", "OK##36:44N#97:46W#OK0001", "GA##33:26N#83:18W#GA0001", "IN##40:16N#86:35W#IN0001", "TX##32:45N#94:20W#TX0001", "AL##32:23N#87:53W#AL0001", "NE##40:52N#100:23W#NE0001", "MT##46:23N#112:01W#MT0001", "MO##39:51N#94:50W#MO0001", "IL##41:58N#87:45W#IL0001", "WV##39:19N#77:53W#WV0001", "TN##35:53N#85:42W#TN0001", "MS##33:37N#89:53W#MS0001", "KS##37:06N#95:45W#KS0001", "OH##40:48N#82:01W#OH0001", "MS##32:11N#90:52W#MS0001", "ID##42:43N#114:31W#ID0001", "IL##39:09N#90:18W#IL0001", "NJ##40:43N#74:4W#NJ0001", "KY##37:52N#84:37W#KY0001", "KS##39:40N#98:09W#KS0001", "AR##35:20N#93:27W#AR0001", "WY##43:26N#107:35W#WY0001", "NE##40:24N#95:59W#NE0001", "MO##38:07N#93:55W#MO0001", "GA##33:05N#84:04W#GA0001", "TX##30:16N#98:24W#TX0001", "TN##36:18N#82:21W#TN0001", "IN##38:16N#87:44W#IN0001", "IL##38:31N#88:32W#IL0001", "KS##38:20N#100:08W#KS0001", "KY##37:56N#85:06W#KY0001", "MS##30:23N#89:11W#MS0001", "TX##32:36N#95:40W#TX0001", "SD##43:07N#99:21W#SD0001", "IA##41:02N#94:04W#IA0001", "GA##31:38N#81:28W#GA0001", "NC##36:25N#79:25W#NC0001", "MO##37:5N#94:30W#MO0001", "UT##39:31N#111:56W#UT0001", "PR##18:03N#66:30W#PR0001", "MT##46:40N#109:45W#MT0001", "PR##18:13N#65:55W#PR0001", "WI##43:03N#87:54W#WI0001", "AK##58:18N#134:25W#AK0001", "PA##40:29N#77:12W#PA0001" };
        }

        public void CopyCityUSAData(ref GlobalCityVar GCity)
        {
            // When the file flag is off, this empty table has no rows, so both row loops are
            // skipped and only the built-in entries are copied.
            System.Data.DataTable dtable = new System.Data.DataTable();
            GCity.GlobalCityName.Clear();
            GCity.GlobalCityData.Clear();
            // CityFileExists is read as a static member of GlobalCityVar, not from the GCity
            // instance.
            if (GlobalCityVar.CityFileExists == true)
            {
                NewAdditionOnCity ObjNew = new NewAdditionOnCity();
                dtable = ObjNew.GetDataFromFile("USA", "J");
            }
            // temp1 counts file rows already placed, and each inner scan starts there so placed
            // rows are not added twice.
            int temp1 = 0;
            for (int i = 0; i < USACap.Length; i++)
            {
                // Example with rows "Jab" then "Jen": for "Jackson", "Jab" sorts first, so it is
                // added and temp1 becomes 1, while "Jen" sorts later and is skipped. Later scans
                // start at "Jen" and add it just before "Jerome", the first built-in name that
                // sorts after it.
                for (int j = temp1; j < dtable.Rows.Count; j++)
                {
                    if (USACap[i].CompareTo(dtable.Rows[j]["Place"].ToString()) > 0)
                    {
                        GCity.GlobalCityName.Add(dtable.Rows[j]["Place"].ToString());
                        GCity.GlobalCityData.Add(dtable.Rows[j]["Code"].ToString() + "#" + dtable.Rows[j]["district"].ToString() + "#" + dtable.Rows[j]["Latitude"].ToString() + "#" + dtable.Rows[j]["Longitude"].ToString() + "#");
                        temp1++;
                    }
                }

                // Each name and its data are added together, so the two lists keep equal length
                // and matching indexes.
                GCity.GlobalCityName.Add(USACap[i].ToString());
                GCity.GlobalCityData.Add(USAlatlong[i].ToString());
            }
            // Rows from index temp1 onward, those sorting after "Juniata", are appended in table
            // order.
            for (int j = temp1; j < dtable.Rows.Count; j++)
            {
                GCity.GlobalCityName.Add(dtable.Rows[j]["Place"].ToString());
                GCity.GlobalCityData.Add(dtable.Rows[j]["Code"].ToString() + "#" + dtable.Rows[j]["district"].ToString() + "#" + dtable.Rows[j]["Latitude"].ToString() + "#" + dtable.Rows[j]["Longitude"].ToString() + "#");
            }
            // The lowercase letter is set only after both lists are filled.
            GCity.gCode = "j";
        }

    }
}
