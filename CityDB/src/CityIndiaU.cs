/*
 * Holds a built-in list of place names starting with U, each paired by index with a '#'-separated
 * string of code, district, latitude and longitude, and merges that list into the shared
 * GlobalCityVar lists. InitializeCityInArray must run first with the expected value, because
 * CopyCityInData reads both arrays. CopyCityInData empties GCity's name and data lists. When
 * GlobalCityVar.CityFileExists is set, it also reads extra rows for "Ind." and "U" through
 * NewAdditionOnCity and interleaves them with the built-in entries by string comparison, so the
 * two lists grow in step. It ends by setting gCode to "u".
 */
namespace CityDB
{
    using System;
    using System.Data;
    using System.Resources;
    using System.Data.SQLite;
    public class CityIndiaU
    {
        /// <summary>
        /// Place names in ascending order; each index pairs with the same index in cityData.
        /// </summary>
        string[] cityNames;
        /// <summary>
        /// Location strings in the form code#district#latitude#longitude#, where the code or the
        /// district may be empty, as in "##22:59N#77:36E#" for Ubaidullah Ganj.
        /// </summary>
        string[] cityData;
        /// <summary>
        /// Fills the arrays only when Lmt1 equals the expected value; with any other value they
        /// stay null and CopyCityInData then throws on cityNames.Length.
        /// </summary>
        public void InitializeCityInArray(int Lmt1)
        {
            if (Lmt1 == 15026574)
			{
                // Repeated names such as "Udaipur" are separate places; cityData tells them apart, for
                // example "Raj.#Udaipur#24:36N#73:47E#" against "Raj.#Jhunjhunu#27:40N#75:32E#".
                cityNames = new string[]{"Ubaidullah Ganj", "Uchana", "Udagamandalam", "Udai Park", "Udainagar", "Udaipur", "Udaipur", "Udaipur", 
                "Udaipur", "Udaiyarpalayam", "Udala", "Udalguri", "Udamalpet", "Udankudi", "Udayagiri", "Udayagiri", "Udayagiri", "Udayagiri Hill", 
                "Udayapur", "Udgir", "Udhampur", "Udi", "Udipi", "Udit River", "Udumalaipettai", "Udyog Nagar", "Udyog Vihar", "Ugu", 
                "Ujhani", "Ujjain", "Ukadapalya", "Ukhimat", "Ukhra", "Ukhrul", "Ula", "Uldan", "Ulhasnagar", "Ulsoor", "Ultadanga", 
                "Ultadonga", "Ulubaria", "Uludangar", "Ulva", "Umar Khed", "Umaria", "Umarkot", "Umarpada", "Umbargaon", "Umbarpada", 
                "Umbroli", "Umda Bazar", "Umlaiteng", "Ummarkota", "Ummerrhed", "Umrer", "Umreth", "Umri", "Umri", "Una", "Unao", "Unarsi", 
                "Unaul", "Unawal", "Unchahra", "Uncholia", "Uniara", "Uniara Tonk", "United India Colony", 
                "University", "University Campus", "University Campus", "Universsity U.I.S.&Grounds", "Unjha", "Unnao", "Uperbada", "Upleta", 
                "Uppinangadi", "Uprara", "Upshi", "Uraghum", "Urakam", "Uran", "Uran", "Uravanonda", "Uri", "Urma", "Urmar Tanda", "Urun  Islampur", 
                "Usaihat", "Usas", "Uska", "Usmanpur", "Usmanpura", "Usrahar", "Uterlai", "Utgir", "Utraula", "Uttamapalaiyam", "Uttangarai", 
                "Uttar Bantra", "Uttarkashi", "Uttarpara"};
				
                // The declared size of 102 makes the compiler reject a different number of
                // entries, so adding a name to cityNames needs a matching entry here in the same
                // position.
                cityData = new string[102] {"##22:59N#77:36E#", "##29:28N#76:10E#", "T.N.##11:28N#76:42E#", "Del.#Delhi#28:34N#77:13E#", "M.P.##22:33N#76:13E#", 
                "Raj.#Udaipur#24:36N#73:47E#", "Raj.#Jhunjhunu#27:40N#75:32E#", "Ori.##21:41N#85:58E#", "Raj.##24:30N#75:50E#", "T.N.##11:15N#79:20E#", 
                "##21:35N#86:34E#", "Ass.##26:46N#92:08E#", "T.N.##10:37N#77:16E#", "##8:26N#78:01E#", "Ori.##19:08N#84:25E#", 
                "A.P.##14:54N#79:18E#", "M.P.##23:31N#77:47E#", "Ori.##20:18N#85:51E#", "M.P.##23:55N#78:03E#", "##18:26N#77:11E#", 
                "J&K.##32:56N#75:08E#", "U.P.##26:43N#78:56E#", "Kar.##13:23N#74:45E#", "Raj.##27:32N#72:45E#", "T.N.##10:37N#77:16E#", 
                "Del.#Delhi#28:41N#77:06E#", "Del.#Delhi#28:44N#77:10E#", "U.P.##26:48N#80:19E#", "U.P.##28N#79E#", "M.P.##23:11N#75:50E#", 
                "Kar.#Bangalore#12:57N#77:37E#", "##30:31N#79:06E#", "##23:39N#87:14E#", "Man.##25:08N#94:24E#", "##22:43N#88:33E#", 
                "U.P.##25:24N#79:02E#", "Mah.##19:13N#73:07E#", "Kar.#Bangalore#12:59N#77:38E#", "W.B.#Calcutta#22:36N#88:23E#", "W.B.#Calcutta#22:36N#88:24E#", 
                "##22:28N#88:06E#", "##22:51N#88:31E#", "##18:59N#73:02E#", "Mah.##19:36N#77:46E#", "M.P.##23:30N#80:52E#", 
                "Ori.##19:39N#82:18E#", "Guj.##21:26N#73:33E#", "Guj.##20:12N#72:48E#", "Guj.##21:26N#73:27E#", "##19:11N#73:06E#", 
                "Tel.#Hyderabad#17:20N#78:27E#", "Ass.##25:48N#92:03E#", "##19:39N#82:18E#", "Mah.##19:32N#77:38E#", "Raj.##20:50N#79:24E#", 
                "Guj.##22:42N#73:07E#", "M.P.##24:48N#77:18E#", "Mah.##19N#77:38E#", "H.P.##31:28N#76:19E#", "M.P.##25:36N#78:36E#", 
                "M.P.##24:18N#77:21E#", "##26:28N#83:17E#", "U.P.##26:38N#83:17E#", "M.P.##24:22N#80:46E#", "U.P.##27:48N#80:05E#", 
                "Raj.#Tonk#26:08N#75:16E#", "Raj.##25:54N#76:03E#", "T.N.#Chennai#13:03N#80:14E#", "Guj.#Ahmedabad#23:02N#72:33E#", "T.N.#Chennai#13:04N#80:17E#", 
                "Raj.#Jaipur#26:56N#75:50E#", "T.N.#Chennai#13:04N#80:15E#", "Guj.##23:48N#72:24E#", "U.P.##26:32N#80:30E#", "Ori.##22:10N#86:07E#", 
                "Guj.##21:47N#70:21E#", "Kar.##12:50N#75:13E#", "M.P.##22:39N#82:48E#", "J&K.##33:50N#72:26E#", "##10:26N#76:15E#", 
                "Ker.##10:26N#76:15E#", "Mah.#Mumbai#18:53N#72:57E#", "Mah.##18:51N#72:59E#", "A.P.##14:57N#77:15E#", "J&K.##34:05N#74:03E#", 
                "##23:10N#86:15E#", "##31:42N#75:38E#", "##17:03N#74:16E#", "U.P.##27:22N#79:14E#", "Bih.##25:03N#84:45E#", 
                "U.P.##27:12N#83:07E#", "Del.#Delhi#28:42N#77:15E#", "Guj.#Ahmedabad#23:02N#72:34E#", "U.P.##26:57N#79:18E#", "Raj.##25:50N#71:30E#", 
                "Raj.##26:08N#76:57E#", "U.P.##27:20N#82:25E#", "T.N.##9:48N#77:20E#", "T.N.##12:16N#78:35E#", "W.B.#Calcutta#22:36N#88:19E#", 
                "Utr.##30:44N#78:19E#", "##22:40N#88:21E#"};
			}
        }

        /// <summary>
        /// Needs InitializeCityInArray to have filled both arrays first, and changes only GCity's
        /// two lists and gCode.
        /// </summary>
        public void CopyCityInData(ref GlobalCityVar GCity)
        {
            // Both lists are emptied so the result holds only this letter's places; every later
            // step adds one entry to each list, which keeps name i matched with data i.
            GCity.GlobalCityName.Clear();
            GCity.GlobalCityData.Clear();
            
            // Stays an empty table with no rows when the flag is off, so the loops below find no
            // file rows and only the built-in entries are copied.
            DataTable dt = new DataTable();
            if(GlobalCityVar.CityFileExists)
            {
                 NewAdditionOnCity dbo = new NewAdditionOnCity();
                 dt = dbo.GetDataFromFile("Ind.","U");
            }
            // j counts the file rows already placed; each inner pass starts scanning from it, and
            // the final loop adds the rows from it onward.
            int j = 0;
            for (int i = 0; i < cityNames.Length; i++)
            {
                for(int k = j; k < dt.Rows.Count; k++)
                {
                    // CompareTo here is culture-sensitive. A file row goes ahead of the current
                    // built-in name when that name sorts after it: with cityNames[0] "Ubaidullah
                    // Ganj" and a file row "Ubaid", the result is positive, so "Ubaid" is added
                    // first and j becomes 1.
                    if (cityNames[i].CompareTo(dt.Rows[k]["Place"].ToString()) > 0)
                    {
                        GCity.GlobalCityName.Add(dt.Rows[k]["Place"].ToString());
                        // Builds the same "code#district#latitude#longitude#" form as the cityData
                        // entries.
                        GCity.GlobalCityData.Add(dt.Rows[k]["Code"].ToString() + "#" + dt.Rows[k]["district"].ToString() + "#" + dt.Rows[k]["Latitude"].ToString() + "#" + dt.Rows[k]["Longitude"].ToString() + "#");
                        // Moving j past the placed row keeps it from being offered again to later
                        // names or to the tail loop.
                        j += 1;
                    }   
                }
                // The built-in name and its matching cityData entry come after any file rows
                // placed ahead of it.
                GCity.GlobalCityName.Add(cityNames[i]);
                GCity.GlobalCityData.Add(cityData[i]);
            }
            // File rows not placed inside the main loop are added here in table order.
            for (int k = j; k < dt.Rows.Count; k++)
            {
                GCity.GlobalCityName.Add(dt.Rows[k]["Place"].ToString());
                GCity.GlobalCityData.Add(dt.Rows[k]["Code"].ToString() + "#" + dt.Rows[k]["district"].ToString() + "#" + dt.Rows[k]["Latitude"].ToString() + "#" + dt.Rows[k]["Longitude"].ToString() + "#");
            }
            // Records the letter of the list just loaded, lowercase "u" here against the "U"
            // passed to GetDataFromFile.
            GCity.gCode = "u";
        }
    }
}
