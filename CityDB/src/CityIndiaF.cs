/*
 * Fills shared GlobalCityVar name and record lists with places starting with F, merging a fixed
 * alphabetical table with rows from an optional extra file in sort order. The key check in
 * InitializeCityInArray guards the array setup, and CopyCityInData depends on that setup having
 * happened. Each file row goes in just before the first built-in name that sorts after it, and
 * rows sorting after "Funde" go at the end.
 */
using System;
using System.Data;

namespace CityDB {
    public class CityIndiaF {

        private string[] cityNameF;
        private string[] cityspF;
        public void InitializeCityInArray(int Lmt1) {
            // With a different value the arrays remain null and CopyCityInData cannot run.
            if (Lmt1 != 15026574) { return; }
            // Duplicates are separate places: the six "Fatehpur" entries each have their own
            // record at the same index in cityspF.
            cityNameF = new string[61] {
                "Faizabad", "Fakharpur", "Fakhr-ul-mulks Palace", "Fakirganj", "Fakirgram", "Falakata", "Falaknuma Palace",
                "False Pt", "Falta", "Family Planning Centre", "Fantasy World", "Farah", "Farakka", "Farakka Barrage", "Faridabad",
                "Faridkot", "Faridnagar", "Faridpur", "Farkawn", "Farrukhabad", "Farrukhnagar", "Fatahpur", "Fatakata", "Fateh Nagar",
                "Fateh Teeba", "Fatehabad", "Fatehbad", "Fatehgarh", "Fatehgarh", "Fatehgarh Churian", "Fatehgarj Sharki", "Fatehpur",
                "Fatehpur", "Fatehpur", "Fatehpur", "Fatehpur", "Fatehpur", "Fatehpur Sikri", "Fathkhelda", "Fatwa", "Fazilka", "Fedusar",
                "Ferokh", "Ferozeshalir", "Film City", "Fine Art Society Hall", "Firozabad", "Firozabad", "Firozpur", "Firozpur Jhirka", "Forbesganj",
                "Foreshore Estate", "Fort", "Fort", "Fort Songad", "Fort St David", "Fort St George", "Fort William", "Fraser Town", "Friends Colony", "Funde"
            };

            // Some records lack a state as well as a district, such as "##22:18N#88:08E#", which
            // keeps only the two coordinates.
            cityspF = new string[61] {
                "U.P.##26:46N#82:08E#", "U.P.##27:25N#81:32E#", "Tel.#Hyderabad#17:25N#78:27E#", "##25:58N#90:02E#", "Ass.##26:22N#90:15E#",
                "W.B.##26:32N#89:16E#", "Tel.#Hyderabad#17:19N#78:28E#", "Ori.##20:22N#86:52E#", "##22:18N#88:08E#", "Del.#Delhi#28:34N#77:11E#",
                "Mah.#Mumbai#19:09N#72:52E#", "U.P.##27:20N#77:47E#", "W.B.##24:50N#87:54E#", "W.B.##24:43N#87:55E#", "Har.##28:24N#77:18E#",
                "Pun.##30:42N#74:47E#", "##28:46N#77:37E#", "U.P.##28:12N#79:32E#", "Miz.##23:08N#93:16E#", "U.P.##27:23N#79:35E#", "Har.##28:28N#76:51E#",
                "U.P.##30:03N#77:45E#", "##26:32N#79:16E#", "Del.#Delhi#28:38N#77:06E#", "Raj.#Jaipur#26:55N#75:51E#", "Har.##29:31N#75:27E#",
                "U.P.##27:01N#78:18E#", "M.P.##24:47N#77E#", "U.P.##27:22N#79:38E#", "##31:52N#74:58E#", "##28:06N#79:38E#", "U.P.#Fatehpur#25:56N#80:55E#",
                "Bih.##24:38N#85:14E#", "Guj.#Ahmedabad#23N#72:34E#", "Bih.#Shahba#25:32N#85:20E#", "Raj.##27:59N#75:01E#", "U.P.##27:10N#81:12E#",
                "U.P.##27:06N#77:39E#", "Mah.##20:13N#76:29E#", "##25:30N#85:18E#", "Pun.##30:26N#74:04E#", "Raj.##26:14N#72:59E#", "Ker.##11:10N#75:50E#",
                "Pun.##30:54N#74:50E#", "Mah.#Mumbai#19:10N#72:53E#", "Mah.#Mumbai#19:06N#72:50E#", "Del.##28:38N#77:14E#", "U.P.##27:09N#78:24E#",
                "Pun.##30:55N#74:38E#", "Har.##27:45N#76:58E#", "Bih.##26:18N#87:16E#", "T.N.#Chennai#13:02N#80:17E#", "Mah.#Mumbai#18:56N#72:50E#",
                "T.N.#Chennai#13:05N#80:17E#", "Guj.##21:12N#73:42E#", "T.N.##11:46N#79:46E#", "T.N.##13:03N#80:17E#", "W.B.##22:33N#88:20E#",
                "Kar.#Bangalore#13N#77:38E#", "Del.#Delhi#28:35N#77:16E#", "##18:54N#72:58E#"
            };
        }
        public void CopyCityInData(ref GlobalCityVar GCity) {
            GCity.GlobalCityName.Clear();
            GCity.GlobalCityData.Clear();
            DataTable dt = new DataTable();
            if (GlobalCityVar.CityFileExists == true) {
                NewAdditionOnCity np = new NewAdditionOnCity();
                // dt is filled only when the flag is set; otherwise it remains the empty table
                // created above.
                dt = np.GetDataFromFile("Ind.", "F");
            }
            // ir is the index of the first file row not yet placed, and each insertion advances it
            // by one.
            int ir = 0;
            for (int ix = 0; ix < cityNameF.Length; ix++) {
                if (GlobalCityVar.CityFileExists == true) {
                    for (int fx = ir; fx < dt.Rows.Count; fx++) {
                        // For example, a file row "Fabrica" sorts before "Faizabad" ('b' before
                        // 'i'), so it is inserted ahead of it.
                        if (cityNameF[ix].CompareTo(dt.Rows[fx]["Place"].ToString()) > 0) {
                            GCity.GlobalCityName.Add(dt.Rows[fx]["Place"].ToString());
                            // File rows are converted to the same
                            // Code#district#Latitude#Longitude# layout used by cityspF.
                            GCity.GlobalCityData.Add(dt.Rows[fx]["Code"].ToString() + "#" + dt.Rows[fx]["district"].ToString() + "#" +
                                                     dt.Rows[fx]["Latitude"].ToString() + "#" + dt.Rows[fx]["Longitude"].ToString() + "#");
                            ir++;
                        }
                    }
                }
                // The built-in entry follows every earlier-sorting file row that has been inserted
                // so far.
                GCity.GlobalCityName.Add(cityNameF[ix]);
                GCity.GlobalCityData.Add(cityspF[ix]);
            }
            // This loop runs without the flag check; when there is no file, dt.Rows.Count is 0 and
            // nothing is added.
            for (int fx = ir; fx < dt.Rows.Count; fx++) {
                GCity.GlobalCityName.Add(dt.Rows[fx]["Place"].ToString());
                GCity.GlobalCityData.Add(dt.Rows[fx]["Code"].ToString() + "#" + dt.Rows[fx]["district"].ToString() + "#" +
                                         dt.Rows[fx]["Latitude"].ToString() + "#" + dt.Rows[fx]["Longitude"].ToString() + "#");
            }
            // The letter marks which table now fills the shared lists.
            GCity.gCode = "f";
        }
    }
}
