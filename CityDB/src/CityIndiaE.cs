/*
 * Builds two parallel lists, place names and their '#'-separated records, for places starting with
 * E by merging a built-in table with rows read from an extra file when one is present.
 * InitializeCityInArray must run first with the expected key, because only it fills the two
 * private arrays that CopyCityInData walks. CopyCityInData clears the shared GlobalCityVar lists,
 * inserts each file row ahead of the first built-in name that sorts after it, appends the
 * remaining rows, and then sets a code letter.
 */
using System;
using System.Data;

namespace CityDB {
    public class CityIndiaE {

        /// <summary>
        /// Built-in names in alphabetical order, with repeats allowed ("Etawah" appears twice);
        /// each index matches the same index in cityspE.
        /// </summary>
        private string[] cityNameE;
        /// <summary>
        /// Each entry has the form state#district#latitude#longitude#, and an unknown field is left
        /// empty, so "Ker.##11:12N#76:11E#" has no district.
        /// </summary>
        private string[] cityspE;
        public void InitializeCityInArray(int Lmt1) {
            // Any other value returns with both arrays still null, so a later CopyCityInData call
            // would fail at cityNameE.Length.
            if (Lmt1 != 15026574) { return; }
            cityNameE = new string[59] {
                "Eagangipuram", "East Bengal&Aryan Ground", "East Gokalpur", "East of Kailash", "East Patel Nagar", "Edavanna",
                "Eden Garden", "Edi Bazar", "Egmore", "Egra", "Eibri", "Eirauli", "Ejjipur Extension", "Ekangar Sarai", "Ekchari",
                "Ekdari", "Ekkattuthangal", "Eklingji", "Eksara", "Elagondanpallia", "Elamanchlli", "Elango Nagar", "Electric Colony",
                "Elephant Caves", "Elephant Gate", "Ellenabad", "Elliehpur", "Ellis Bridge", "Ellora", "Elluru", "Elura", "Emmiganuru",
                "English Bazar", "Ennar", "Entali", "Eonti", "Erachh", "Eran", "Erandol", "Erangal", "Erich", "Erinpura", "Erinpura Road",
                "Ernakulam", "Erode", "Errammanzil", "Errappa Block", "Eruar", "Erukkancheri", "Esamia Bazar", "Espland", "Essel World",
                "Etah", "Etawa", "Etawah", "Etawah", "Etmadpur", "Ettaiyapuram", "Ettumanur"
            };

            cityspE = new string[59] {
                "T.N.#Chennai#13:06N#80:15E#", "W.B.#Calcutta#22:33N#88:20E#", "Del.#Delhi#28:43N#77:17E#", "Del.#Delhi#28:34N#77:15E#",
                "Del.#Delhi#28:39N#77:10E#", "Ker.##11:12N#76:11E#", "W.B.#Calcutta#22:34N#88:21E#", "Tel.#Hyderabad#17:20N#78:30E#",
                "T.N.#Chennai#13:04N#80:16E#", "##21:54N#87:32E#", "##29:06N#77:03E#", "##19:10N#72:59E#", "Kar.#Bangalore#12:57N#77:38E#",
                "Bih.##25:14N#85:14E#", "Bih.##25:13N#87:14E#", "Bih.##26:51N#85:01E#", "T.N.#Chennai#13:01N#80:12E#", "Raj.##24:55N#73:50E#",
                "##22:38N#88:17E#", "Kar.#Bangalore#12:58N#77:37E#", "A.P.##17:33N#83:01E#", "T.N.#Chennai#13:07N#80:16E#", "Del.#Delhi#28:41N#77:09E#",
                "Mah.#Mumbai#18:58N#72:56E#", "T.N.#Chennai#13:05N#80:16E#", "Har.##29:25N#74:40E#", "##21:12N#77:08E#", "Guj.#Ahmedabad#23:01N#72:34E#",
                "Mah.##20:04N#75:15E#", "A.P.##16:45N#81:10E#", "##20:01N#75:10E#", "A.P.##15:44N#77:29E#", "W.B.##25N#88:12E#", "T.N.##13:14N#80:20E#",
                "W.B.#Calcutta#22:33N#88:23E#", "U.P.##25:24N#83:28E#", "##25:47N#79:05E#", "##23:52N#78:18E#", "Mah.##20:53N#75:23E#",
                "Mah.#Mumbai#19:10N#72:47E#", "U.P.##27:47N#79:05E#", "Raj.##25:09N#73:09E#", "Raj.##25:04N#73:13E#", "Ker.##10N#76:16E#", "T.N.##11:21N#77:43E#",
                "Tel.#Hyderabad#17:24N#78:28E#", "Kar.#Bangalore#12:59N#77:34E#", "##23:28N#87:52E#", "T.N.#Chennai#13:07N#80:15E#", "Tel.#Hyderabad#17:22N#78:29E#",
                "W.B.#Calcutta#22:34N#88:21E#", "Mah.#Mumbai#19:14N#72:46E#", "U.P.##27:33N#78:39E#", "M.P.##24:08N#78:13E#", "U.P.##26:46N#79:02E#",
                "Raj.##25:32N#76:22E#", "U.P.##27:14N#78:12E#", "T.N.##9:09N#78:01E#", "Ker.##9:39N#76:34E#"
            };
        }
        public void CopyCityInData(ref GlobalCityVar GCity) {
            // Both lists are cleared together so that names and records stay paired index for
            // index.
            GCity.GlobalCityName.Clear();
            GCity.GlobalCityData.Clear();
            DataTable dt = new DataTable();
            if (GlobalCityVar.CityFileExists == true) {
                NewAdditionOnCity np = new NewAdditionOnCity();
                // dt gets rows only when the file flag is set; otherwise it stays an empty table.
                dt = np.GetDataFromFile("Ind.", "E");
            }
            // ir counts the file rows already placed, so each later scan starts past them and no
            // row is inserted twice.
            int ir = 0;
            for (int ix = 0; ix < cityNameE.Length; ix++) {
                if (GlobalCityVar.CityFileExists == true) {
                    for (int fx = ir; fx < dt.Rows.Count; fx++) {
                        // This uses culture-sensitive string ordering: for the built-in
                        // "Edavanna", a file row "Ebony" compares lower, so it is added before
                        // "Edavanna" and ir moves past it.
                        if (cityNameE[ix].CompareTo(dt.Rows[fx]["Place"].ToString()) > 0) {
                            GCity.GlobalCityName.Add(dt.Rows[fx]["Place"].ToString());
                            // The record is built in the same four-field layout as cityspE from
                            // the file's Code, district, Latitude and Longitude columns.
                            GCity.GlobalCityData.Add(dt.Rows[fx]["Code"].ToString() + "#" + dt.Rows[fx]["district"].ToString() + "#" +
                                                     dt.Rows[fx]["Latitude"].ToString() + "#" + dt.Rows[fx]["Longitude"].ToString() + "#");
                            ir++;
                        }
                    }
                }
                // A built-in entry is added only after every remaining file row that sorts before
                // it.
                GCity.GlobalCityName.Add(cityNameE[ix]);
                GCity.GlobalCityData.Add(cityspE[ix]);
            }
            // File rows that sort after the last built-in name are appended at the end.
            if (GlobalCityVar.CityFileExists == true) {
                for (int fx = ir; fx < dt.Rows.Count; fx++) {
                    GCity.GlobalCityName.Add(dt.Rows[fx]["Place"].ToString());
                    GCity.GlobalCityData.Add(dt.Rows[fx]["Code"].ToString() + "#" + dt.Rows[fx]["district"].ToString() + "#" +
                                             dt.Rows[fx]["Latitude"].ToString() + "#" + dt.Rows[fx]["Longitude"].ToString() + "#");
                }
            }
            // The code letter is set only after both lists are fully built.
            GCity.gCode = "e";
        }
    }
}
