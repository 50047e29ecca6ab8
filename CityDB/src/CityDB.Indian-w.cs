/*
 * Holds a built-in list of place names beginning with W, plus a parallel list of '#'-separated
 * detail strings, and merges them with any extra W places read from a file into the shared
 * GlobalCityVar lists. InitializeCityInArray must be called first with the expected key value;
 * otherwise the arrays stay null and CopyCityInData fails on CityCollW.Length. CopyCityInData
 * clears the target lists, interleaves file rows and built-in entries in name order, and tags the
 * result with gCode.
 */
using System;
using System.Data;


namespace CityDB
{
    //----------------------------------------------------------------------
    public class CityIndiaW
    {
        //--- City Variable ---------------------------------
        private string[] CityCollW;
        /// <summary>
        /// Parallel to CityCollW: the entry at each index holds the details for the name at the
        /// same index.
        /// </summary>
        private string[] CityDataW;

        //----------------------------------------------------------------------
        public void InitializeCityInArray(int Lmt1)
        {
            // Any other value leaves both arrays unset, so a later CopyCityInData call would
            // throw.
            if (Lmt1 != 0xe5498e)
                return;

            // Kept in ascending order because the merge below relies on it. A repeated name such
            // as Wadgaon is a separate place, told apart only by its detail string.
            string[] ValCityNameW = new string[]{"Wadala","Wadgaon","Wadgaon","Wadi","Wadia Colony",
			"Wadia Nagar","Waghai","Wai","Waidhan","Wainganga","Wairagarh","Walajapet","Walong",
			"Waltair","Walterganj","Wandiwash","Wangtu","Wani","Wankaner","Wanparti","Wapt",
			"Warangal","Waraseoni","Wardha","Waris Aliganj","Waronda","Warora","Warsi Aliganj",
			"Warsinagar","Warud","Washermanpet","Washim","Wasi","Watganj","Wati","Wavonda",
			"Wazirabad","Wazirabad Mandirwala","Wazirganj","Wazirpur","Wedaon","Weir","Wellington",
			"Wer","Wesley Church","West Enclave","West End","West Karawal Nagar","West Mawbalam",
			"West Patel Nagar","Wilson Garden","Wilson Garden Extension","Wokha","Worli","Worli Fort",
			"Writers Colony","Wular","Wun"};

            // Each entry holds code, district, latitude and longitude, each followed by '#', with
            // a field left empty when unknown. For example, "Guj.##20:47N#73:31E#" has no
            // district.
            string[] ValCityDataW = new string[]{"Mah.#Mumbai#19:01N#72:52E#","Mah.#Akola#20:32N#77E#",
			"Mah.#Poona#18:46N#73:41E#","Kar.##17N#77E#","Mah.#Mumbai#19:06N#72:53E#",
			"T.N.#Chennai#13:06N#80:15E#","Guj.##20:47N#73:31E#","Mah.##17:57N#73:57E#","##24:04N#82:20E#",
			"M.P.##22:30N#80:06E#","Mah.##20:28N#80:09E#","T.N.##12:56N#79:23E#","Ass.##28:08N#96:58E#",
			"A.P.##17:45N#83:25E#","U.P.##26:51N#82:44E#","T.N.##12:33N#79:35E#","H.P.##31:32N#78:02E#",
			"##20:04N#78:57E#","Guj.##22:37N#71:60E#","A.P.##16:22N#78:04E#","##20:22N#72:54E#","A.P.##18N#79:35E#",
			"M.P.##21:45N#80:08E#","Mah.##20:41N#78:40E#","Bih.##25:01N#85:38E#","Mah.##19:27N#77:59E#",
			"Mah.##20:15N#79:05E#","##25:02N#85:39E#","Bih.##25:57N#85:52E#","Mah.##21:29N#78:22E#",
			"T.N.#Chennai#13:07N#80:17E#","Mah.##20:06N#77:09E#","Mah.##18:33N#75:50E#","W.B.#Calcutta#22:32N#88:20E#",
			"##28:02N#96:59E#","##19:27N#77:59E#","Del.#Delhi#28:44N#77:13E#","Del.#Delhi#28:44N#77:13E#",
			"Bih.##24:47N#85:15E#","Del.#Delhi#28:42N#77:11E#","##21:06N#77:45E#","##27:01N#77:11E#",
			"##11:23N#76:47E#","Raj.##27N#77:11E#","Tel.#Hyderabad#17:25N#78:30E#","Del.#Delhi#28:42N#77:06E#",
			"Del.#Delhi#28:35N#77:10E#","Del.#Delhi#28:44N#77:15E#","T.N.#Chennai#13:02N#80:14E#","Del.#Delhi#28:40N#77:10E#",
			"Kar.#Bangalore#12:57N#77:36E#","Kar.#Bangalore#12:56N#77:36E#","##26:06N#94:16E#","Mah.#Mumbai#19:01N#72:49E#",
			"Mah.#Mumbai#19:02N#72:49E#","Kar.#Bangalore#12:56N#77:32E#","J&K.##34:20N#74:37E#","Mah.##20N#78:58E#"};

            // The fields keep references to these arrays; no copy is made.
            CityCollW = ValCityNameW;
            CityDataW = ValCityDataW;
        }
        //--------------------------------------------------
        public void CopyCityInData(ref GlobalCityVar GCity)
        {
            // Both target lists are emptied so they end up holding only W entries, with names and
            // data index-aligned.
            GCity.GlobalCityName.Clear();
            GCity.GlobalCityData.Clear();

            // This table has no rows when the extra-city file is absent, so the loops below then
            // add only the built-in entries.
            DataTable dt = new DataTable();
            if (GlobalCityVar.CityFileExists)
            {
                NewAdditionOnCity Ncity = new NewAdditionOnCity();
                dt = Ncity.GetDataFromFile("Ind.","W");
            }
            //------------------------------------------------
            int Pos1 = 0;
            // Two-way merge: before each built-in name, every file row that sorts before it is
            // emitted. For example, built-ins Wadala, Wadgaon and rows Waa, Wab, Zed give Waa,
            // Wab, Wadala, Wadgaon, then Zed from the tail loop.
            for (int Ind2 = 0; Ind2 < CityCollW.Length; Ind2++)
            {
                for (int Ind3 = Pos1; Ind3 < dt.Rows.Count; Ind3++)
                {
                    // Uses culture-sensitive String.CompareTo. On a tie the result is 0, so the
                    // built-in entry is added first and the file row follows it. Output stays
                    // ordered only when file rows are in ascending Place order.
                    if (CityCollW[Ind2].CompareTo(dt.Rows[Ind3]["Place"].ToString()) > 0)
                    {
                        GCity.GlobalCityName.Add(dt.Rows[Ind3]["Place"].ToString());
                        GCity.GlobalCityData.Add(dt.Rows[Ind3]["Code"].ToString() + "#" + dt.Rows[Ind3]["district"].ToString() + "#" + dt.Rows[Ind3]["Latitude"].ToString() + "#" + dt.Rows[Ind3]["Longitude"].ToString() + "#");

                        // Marks the row as consumed so scanning for later built-in names starts
                        // after it.
                        Pos1++;
                    }
                }
                GCity.GlobalCityName.Add(CityCollW[Ind2]);
                GCity.GlobalCityData.Add(CityDataW[Ind2]);
            }
            // File rows that sort after the last built-in name are appended here.
            for (int Ind3 = Pos1; Ind3 < dt.Rows.Count; Ind3++)
            {
                GCity.GlobalCityName.Add(dt.Rows[Ind3]["Place"].ToString());
                GCity.GlobalCityData.Add(dt.Rows[Ind3]["Code"].ToString() + "#" + dt.Rows[Ind3]["district"].ToString() + "#" + dt.Rows[Ind3]["Latitude"].ToString() + "#" + dt.Rows[Ind3]["Longitude"].ToString() + "#");
            }
            // Tags GCity with the letter whose list it now holds.
            GCity.gCode = "w";
        }
    }
}
