/*
 * Holds a built-in alphabetical list of place names beginning with O and a parallel list of
 * #-separated location strings, and merges them with rows read from an optional data file into the
 * two lists of a GlobalCityVar. InitializeCityInArray must run first with the expected argument,
 * because only it fills the arrays that CopyCityInData reads. The merge walks the built-in names
 * in order and inserts file rows that sort before each name. It then appends any file rows still
 * left and tags the result with the code "o".
 */
using System;
using System.Data;

namespace CityDB
{
    public class CityIndiaO
    {
       /// <summary>
       /// Place names in alphabetical order; null until InitializeCityInArray accepts its argument.
       /// </summary>
       private String[] cityO;
       /// <summary>
       /// Entry i holds state#district#latitude#longitude# for cityO[i]; the state or district
       /// field may be empty.
       /// </summary>
       private String[] GPSO;
       public void InitializeCityInArray(int Lmt1)
         {
             // Any other value leaves both arrays unset, so a later CopyCityInData call fails on
             // the null cityO.
             if (Lmt1 != 15026574)
                return;
            String[] cityName = { "Obhra Dam",      "Oghna River",   "Okalipuram",    "Okha",              "Okhla",       "Okhlmath",        "Olakur",          "Olavakkod",     "Old Bastar",   "Old Vadaj",
                                  "Olpad",          "Om Vihar",      "Omalur",        "Onchai",            "Onda",        "Onder",           "Ongole",          "Onkar Nagar",   "Ootacamund",   "Open Air Theatre",
                                  "Orai",           "Oran",          "Orang",         "Orchha",            "Orissa Trunk Road",                  "Oshiwara",        "Osiyan",   "Osmanabad",    "Osmannapar",
                                  "Ottapalam",      "Ottapidaram",   "Otteri",        "Outram Lines",      "Owe",         "Owsa",            "Oyster Rock",     "Oyster Rocks"};

            String[] cityCGPS ={ "U.P.##24:26N#83:02E#",               
                                "Raj.##24:32N#73:29E#",               
                                "Kar.#Bangalore#12:59N#77:34E#",               
                                "Guj.##22:26N#69:02E#",               
                                "Del.#Delhi#28:34N#77:17E#",               
                                "U.P.##30:31N#79:06E#",               
                                "T.N.##12:21N#79:46E#",               
                                "Ker.##10:49N#76:37E#",               
                                "M.P.##19:12N#81:59E#",               
                                "Guj.#Ahmedabad#23:03N#72:34E#",               
                                "Guj.##21:20N#72:49E#",               
                                "Del.#Delhi#28:45N#77:17E#",               
                                "##11:47N#78:03E#",               
                                "##22:57N#88:19E#",               
                                "W.B.##24:07N#87:12E#",               
                                "M.P.##24:18N#77:55E#",               
                                "##15:33N#80:03E#",               
                                "Del.#Delhi#28:41N#77:10E#",               
                                "T.N.##11:28N#76:42E#",               
                                "Raj.#Jaipur#26:56N#75:50E#",               
                                "U.P.##26N#79:26E#",               
                                "U.P.##25:22N#80:44E#",               
                                "Ass.##26:41N#92:16E#",               
                                "M.P.##25:21N#78:38E#",               
                                "W.B.#Calcutta#22:31N#88:17E#",               
                                "Mah.#Mumbai#19:09N#72:51E#",               
                                "Raj.##26:43N#72:55E#",               
                                "Mah.##18:09N#76:06E#",               
                                "A.P.##18:33N#79:15E#",               
                                "Kar.##10:46N#76:23E#",               
                                "T.N.##8:55N#78:05E#",               
                                "T.N.#Chennai#13:05N#80:15E#",               
                                "Del.#Delhi#28:43N#77:12E#",               
                                "##19:04N#73:04E#",               
                                "##18:15N#76:34E#",               
                                "Mah.##18:54N#72:50E#",
                                "Kar.##14:52N#74:06E#" };
         
          cityO = cityName;
          GPSO = cityCGPS;
        }

        public void CopyCityInData(ref GlobalCityVar GCity)
        {
            // Clearing first makes each call rebuild both lists from scratch instead of appending
            // to earlier results.
            GCity.GlobalCityName.Clear();
            GCity.GlobalCityData.Clear();
            // Without the file the table stays empty with no rows, so the loops below emit only
            // the built-in entries.
            DataTable dt = new DataTable();
            if (GlobalCityVar.CityFileExists==true)
            {
                NewAdditionOnCity na = new NewAdditionOnCity();               
                dt = na.GetDataFromFile("Ind.","O");
            }
            // start counts the file rows already emitted; the merge relies on the file rows being
            // sorted in the same order as cityO.
            int start = 0;
            for (int i = 0; i < cityO.Length; i++)
            {
                for (int j = start; j < dt.Rows.Count; j++)
                {
                    // Example: the built-in names run "Obhra Dam" then "Oghna River". A file row
                    // "Oda" sorts after "Obhra Dam", so it is skipped on that pass. On the next
                    // pass it is emitted just before "Oghna River", and start moves past it.
                    if(String.Compare(cityO[i], dt.Rows[j]["Place"].ToString()) > 0)
                    {
                        GCity.GlobalCityName.Add(dt.Rows[j]["Place"].ToString());
                        // Builds the same #-separated shape as the built-in GPSO entries so both
                        // kinds of entry can be read alike.
                        GCity.GlobalCityData.Add(dt.Rows[j]["Code"].ToString() + "#" + dt.Rows[j]["district"].ToString() + "#" + dt.Rows[j]["Latitude"].ToString() + "#" + dt.Rows[j]["Longitude"].ToString() + "#");
                        start++;
                    }
                }
                GCity.GlobalCityName.Add(cityO[i]);
                GCity.GlobalCityData.Add(GPSO[i]);
            }
            // File rows that sort after every built-in name are appended here in file order.
            for (int j = start; j < dt.Rows.Count; j++)
            {
                GCity.GlobalCityName.Add(dt.Rows[j]["Place"].ToString());
                GCity.GlobalCityData.Add(dt.Rows[j]["Code"].ToString() + "#" + dt.Rows[j]["district"].ToString() + "#" + dt.Rows[j]["Latitude"].ToString() + "#" + dt.Rows[j]["Longitude"].ToString() + "#");
            }
            GCity.gCode = "o";
        }

    }
}
