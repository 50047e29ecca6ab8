/*
 * Loads the built-in Y place names and their '#'-separated details into private parallel arrays.
 * It then fills the GlobalCityVar lists by merging these in name order with Y rows read from the
 * extra-city file when one exists. The arrays are set only by InitializeCityInArray with the
 * matching key, which has to run before CopyCityInData.
 */
using System;
using System.Data;


namespace CityDB
{
    //----------------------------------------------------------------------
    public class CityIndiaY
    {
        //--- City Variable ---------------------------------
        private string[] CityCollY;
        /// <summary>
        /// Same length and order as CityCollY; index i describes name i.
        /// </summary>
        private string[] CityDataY;

        //----------------------------------------------------------------------
        public void InitializeCityInArray(int Lmt1)
        {
            // A mismatched value returns early and leaves CityCollY null.
            if (Lmt1 != 0xe5498e)
                return;

            // Must stay sorted ascending for the merge to interleave file rows correctly.
            string[] ValCityNameY = new string[]{"Y M C A College","Yadgir","Yadiki","Yalachenahalli","Yallareddi",
			"Yalvigi","Yamalur","Yamnotri","Yamuna Apartment","Yamuna Vihar","Yamunanagar","Yanam","Yasin",
			"Yaval","Yavatmal","Yedatore","Yelandur","Yellandu","Yellapur","Yellareddi","Yelleshwaram Museum",
			"Yellukunte","Yemmiganur","Yenur","Yeola","Yeotmal","Yercaud","Yergara","Yernagudem",
			"Yerrayyanapalya","Yeshvi","Yesvantpur","Yesvantpur Ind. Suburb","Yeur","Yoginagar","Yol","Yomtam",
			"Yusuf Sarai","Yusufains Tomb"};

            // Fields are code, district, latitude and longitude, each ended by '#'. Missing values
            // are left empty, as in "##21:10N#75:42E#".
            string[] ValCityDataY = new string[]{"T.N.#Chennai#13:02N#80:14E#","Kar.##16:46N#77:08E#","A.P.##15:04N#77:54E#",
			"Kar.#Bangalore#12:53N#77:34E#","A.P.##18:13N#78E#","Kar.##15:10N#75:16E#","Kar.#Bangalore#12:56N#77:42E#",
			"U.P.##30:57N#78:23E#","Del.#Delhi#28:32N#77:15E#","Del.#Delhi#28:43N#77:16E#","Har.##30:07N#77:18E#",
			"A.P.##16:44N#82:13E#","J&K.##36:23N#73:23E#","##21:10N#75:42E#","Mah.##20:24N#78:08E#","Kar.##12:28N#76:22E#",
			"Kar.##12:03N#77E#","A.P.##17:39N#80:23E#","Kar.##14:59N#74:46E#","A.P.##18:10N#77:59E#","Tel.#Hyderabad#17:23N#78:28E#",
			"Kar.#Bangalore#12:54N#77:39E#","##15:46N#77:32E#","Kar.##13N#75:06E#","##20:02N#74:29E#","Mah.##20:20N#78:03E#",
			"T.N.##11:46N#78:11E#","Kar.##16:05N#77:27E#","A.P.##17:01N#81:34E#","Kar.#Bangalore#13:01N#77:41E#","##18:55N#73:03E#",
			"Kar.#Bangalore#13:03N#77:33E#","Kar.#Bangalore#13:02N#77:32E#","Mah.#Mumbai#19:15N#72:56E#","Mah.#Mumbai#19:15N#72:50E#",
			"H.P.##32:12N#76:26E#","Ass.##27:46N#93:37E#","Del.#Delhi#28:34N#77:12E#","Tel.#Hyderabad#17:22N#78:27E#"};

            CityCollY = ValCityNameY;
            CityDataY = ValCityDataY;
        }

        //--------------------------------------------------
        public void CopyCityInData(ref GlobalCityVar GCity)
        {
            // Clearing first keeps the name and data lists index-aligned and free of another
            // letter's entries.
            GCity.GlobalCityName.Clear();
            GCity.GlobalCityData.Clear();

            DataTable dt = new DataTable();
            if (GlobalCityVar.CityFileExists)
            {
                NewAdditionOnCity Ncity = new NewAdditionOnCity();
                // Requests only the rows for the Y letter group.
                dt = Ncity.GetDataFromFile("Ind.","Y");
            }
            //------------------------------------------------
            int Pos1 = 0;
            // For each built-in name, first emits every remaining file row whose Place sorts
            // before it, then the name itself.
            for (int Ind2 = 0; Ind2 < CityCollY.Length; Ind2++)
            {
                for (int Ind3 = Pos1; Ind3 < dt.Rows.Count; Ind3++)
                {
                    // Equal names give 0, so the built-in entry precedes the file row. For
                    // example, "Yol" compared with a row "Yeola" is positive, so Yeola is added
                    // first.
                    if (CityCollY[Ind2].CompareTo(dt.Rows[Ind3]["Place"].ToString()) > 0)
                    {
                        GCity.GlobalCityName.Add(dt.Rows[Ind3]["Place"].ToString());
                        GCity.GlobalCityData.Add(dt.Rows[Ind3]["Code"].ToString() + "#" + dt.Rows[Ind3]["district"].ToString() + "#" + dt.Rows[Ind3]["Latitude"].ToString() + "#" + dt.Rows[Ind3]["Longitude"].ToString() + "#");

                        // Advances the starting point so consumed rows are not added again.
                        Pos1++;
                    }
                }
                GCity.GlobalCityName.Add(CityCollY[Ind2]);
                GCity.GlobalCityData.Add(CityDataY[Ind2]);
            }
            // Appends the file rows that sort after the last built-in name.
            for (int Ind3 = Pos1; Ind3 < dt.Rows.Count; Ind3++)
            {
                GCity.GlobalCityName.Add(dt.Rows[Ind3]["Place"].ToString());
                GCity.GlobalCityData.Add(dt.Rows[Ind3]["Code"].ToString() + "#" + dt.Rows[Ind3]["district"].ToString() + "#" + dt.Rows[Ind3]["Latitude"].ToString() + "#" + dt.Rows[Ind3]["Longitude"].ToString() + "#");
            }
            // Records that GCity now holds the Y list.
            GCity.gCode = "y";
        }
    }
}
