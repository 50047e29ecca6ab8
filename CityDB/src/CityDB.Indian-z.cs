/*
 * Builds the list of Indian places starting with Z, each with a
 * "state#district#latitude#longitude#" string, and merges it by name order with user-added rows
 * into the shared name and data lists. InitializeCityInArray fills the two parallel arrays only
 * for one exact key value, and CopyCityInData must run after it. The merge walks the built-in
 * names in order and puts user rows that sort before a name ahead of it. Leftover user rows go at
 * the end, and gCode is then set to "z".
 */
using System;
using System.Data;


namespace CityDB
{
    //----------------------------------------------------------------------
    public class CityIndiaZ
    {
        //--- City Variable ---------------------------------
        private string[] CityCollZ;
        /// <summary>
        /// Index-matched to CityCollZ, one "state#district#latitude#longitude#" entry per name.
        /// </summary>
        private string[] CityDataZ;

        //----------------------------------------------------------------------
        public void InitializeCityInArray(int Lmt1)
        {
            // Any other value leaves both arrays unset, and CopyCityInData needs them filled
            // first.
            if (Lmt1 != 0xe5498e)
                return;

            // The names are kept in ascending order, because the merge below relies on it.
            string[] ValCityNameZ = new string[]{"Zackariya Colony","Zafarabad","Zahirabad","Zaidpur","Zakir Nagar",
			"Zalkhi","Zamaniah","Zamrudpur","Zangla","Zankvav","Zaskar","Zeyadah Kot","Zira","Zirapur",
			"Ziro","Zoji La Pass","Zoo","Zoological Garden"};

            // Same order as ValCityNameZ. Example: "Pun.##30:58N#74:59E#" has no district.
            string[] ValCityDataZ = new string[]{"T.N.#Chennai#13:03N#80:14E#","U.P.##25:42N#82:44E#","A.P.##17:41N#77:37E#",
			"U.P.##26:50N#81:20E#","Del.#Delhi#28:34N#77:17E#","Kar.##17:18N#75:50E#","U.P.##25:26N#83:34E#",
			"Del.#Delhi#28:34N#77:14E#","J&K.##33:40N#77:01E#","##21:26N#73:34E#","J&K.##33:30N#77E#","##22:27N#88:20E#",
			"Pun.##30:58N#74:59E#","##24:01N#76:22E#","##27:38N#93:42E#","J&K.##34:18N#75:31E#","Raj.#Jaipur#26:54N#75:51E#",
			"Raj.#Jaipur#26:54N#75:50E#"};

            CityCollZ = ValCityNameZ;
            CityDataZ = ValCityDataZ;
        }

        //--------------------------------------------------
        public void CopyCityInData(ref GlobalCityVar GCity)
        {
            // Clearing both lists keeps names and data aligned by index.
            GCity.GlobalCityName.Clear();
            GCity.GlobalCityData.Clear();

            // With no file, dt has zero rows, so both user-row loops are skipped and only the 18
            // built-in pairs are copied.
            DataTable dt = new DataTable();
            if (GlobalCityVar.CityFileExists)
            {
                NewAdditionOnCity Ncity = new NewAdditionOnCity();
                // The rows are read below through the Place, Code, district, Latitude and
                // Longitude columns.
                dt = Ncity.GetDataFromFile("Ind.","Z");
            }
            //------------------------------------------------
            int Pos1 = 0;
            // Pos1 counts the user rows already emitted, and each inner pass starts there.
            // Example: a user row "Zebra" is passed over for "Zackariya Colony" through "Zeyadah
            // Kot"'s predecessors and added just before "Zeyadah Kot".
            for (int Ind2 = 0; Ind2 < CityCollZ.Length; Ind2++)
            {
                for (int Ind3 = Pos1; Ind3 < dt.Rows.Count; Ind3++)
                {
                    // Culture-sensitive ordering. User rows go ahead of the first built-in name
                    // that sorts after them.
                    if (CityCollZ[Ind2].CompareTo(dt.Rows[Ind3]["Place"].ToString()) > 0)
                    {
                        GCity.GlobalCityName.Add(dt.Rows[Ind3]["Place"].ToString());
                        // The Code column fills the state part of the string.
                        GCity.GlobalCityData.Add(dt.Rows[Ind3]["Code"].ToString() + "#" + dt.Rows[Ind3]["district"].ToString() + "#" + dt.Rows[Ind3]["Latitude"].ToString() + "#" + dt.Rows[Ind3]["Longitude"].ToString() + "#");

                        Pos1++;
                    }
                }
                GCity.GlobalCityName.Add(CityCollZ[Ind2]);
                GCity.GlobalCityData.Add(CityDataZ[Ind2]);
            }
            // User rows that sort after every built-in name, e.g. "Zulu" after "Zoological
            // Garden", are appended here.
            for (int Ind3 = Pos1; Ind3 < dt.Rows.Count; Ind3++)
            {
                GCity.GlobalCityName.Add(dt.Rows[Ind3]["Place"].ToString());
                GCity.GlobalCityData.Add(dt.Rows[Ind3]["Code"].ToString() + "#" + dt.Rows[Ind3]["district"].ToString() + "#" + dt.Rows[Ind3]["Latitude"].ToString() + "#" + dt.Rows[Ind3]["Longitude"].ToString() + "#");
            }
            // Marks the shared lists as holding Z places.
            GCity.gCode = "z";
        }
    }
}
