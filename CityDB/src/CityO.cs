/*
 * Holds fixed lists of place names and coordinate strings for a set of country codes, and merges
 * one of these lists with places read from a file into a shared name list and data list.
 * InitializeCityOArray picks the pair of parallel arrays for a code and remembers that code.
 * CopyCityOData then empties the two lists in the GlobalCityVar it is given and refills them, so
 * entry i of the name list belongs to entry i of the data list. CopyCityOData reads state that
 * only InitializeCityOArray sets, so it must run after a call that passes the accepted value.
 */
using System;
using System.Data;

namespace CityDB
{
    /// <summary>
    /// Instances carry state between the two calls. CityName, CityCoordinate and CountryName are
    /// written by InitializeCityOArray, read by CopyCityOData, and stay as they are until the next
    /// accepted initialisation.
    /// </summary>
    public class CityO
    {
        /// <summary>
        /// Built-in place names for the selected code. CopyCityOData treats them as already in
        /// ascending order when it interleaves file rows, and reads CityCoordinate at the same
        /// index for each name.
        /// </summary>
        private string[] CityName;
        /// <summary>
        /// One coordinate string per CityName entry, in the form
        /// "##&lt;latitude&gt;#&lt;longitude&gt;#". The two leading '#' leave the first two fields
        /// empty; for file rows those fields hold Code and district, so both kinds of entry share
        /// one '#'-separated layout.
        /// </summary>
        private string[] CityCoordinate;

        /// <summary>
        /// The code from the last accepted InitializeCityOArray call. CopyCityOData hands it to
        /// GetDataFromFile to choose which file rows to load.
        /// </summary>
        private string CountryName;

        /// <summary>
        /// Selects the built-in arrays for MyCountryCode by exact, case-sensitive string match
        /// against the codes below. Lmt1 acts as a gate: with any value other than the one tested
        /// first, the method leaves every field untouched.
        /// </summary>
        public void InitializeCityOArray(string MyCountryCode, Int32 Lmt1)
        {
            // Returning here keeps any earlier arrays. On a new instance CityName stays null, and
            // a later CopyCityOData then throws NullReferenceException at CityName.Length.
            if (Lmt1 != 15026574)
                return;

            // CountryName is set before the code is matched. An unrecognised code therefore still
            // changes it, while CityName and CityCoordinate keep whatever arrays they held,
            // possibly null.
            CountryName = MyCountryCode;
            // Each branch assigns both arrays together, so names and coordinates come from the
            // same code.
            if (MyCountryCode == "Oman")
            {
                // The names here are in alphabetical order, which the merge in CopyCityOData
                // relies on. The pairing is by index: "Muscat" at index 3 pairs with
                // "##23:40N#58:38E#" at index 3 of the next array.
                CityName = new string[]{"Al Khabura", "Al Masira I.","Kuria Muria Is.","Muscat","Ras AI Hadd","Salala"};
                // Some values give whole degrees with no ":minutes" part, as in the latitude "17N"
                // for Salala, so both forms occur in the data.
                CityCoordinate = new string[]{"##23:57N#57:05E#","##20:25N#58:50E#","##17:30N#55:58E#","##23:40N#58:38E#","##22:31N#59:45E#","##17N#54:04E#"};
            }
            else if(MyCountryCode == "P&I")
            {
                CityName = new string[]{"Adamstown", "Pitcairn ls"};
                // Southern and western values use S and W suffixes rather than signs, e.g.
                // "##25S#130:05W#".
                CityCoordinate = new string[]{"##25S#130:05W#","##24:21S#128:18W#"};
            }
            else if(MyCountryCode == "Pak.")
            {
                 // The list repeats some names, "Chinot" and "Jhelum" each twice. Each copy is a
                 // separate entry and keeps its own coordinate at the matching index.
                 CityName = new string[]{"Abbottabad","Attock","Badin","Bahawalnagar","Bahawalpur","Baluchistan","Bannu",
                                        "Behawalpur","Bela","Bhakkar","Bolan Pass","Camphellpore","Central Makran Ra.",
                                        "Chagai", "Chakwal", "Chaman", "Charsadda", "Chenab", "Chinot", "Chinot",
                                        "Chitral", "Dadu", "Dalbandin", "Daska", "Dera Bugti", "Dera Ghazi Khan",
                                        "Dera Ismail Khan", "Dir", "Faisalabad", "Gandava", "Ghotki", "Gujranwala",
                                        "Gujrat", "Gulistan", "Gwader", "Hafizabad", "Hamun-I-Mashkel", "Hangu",
                                        "Haranpur", "Haripur", "Hazro", "Hyderabad", "Indus", "Islamabad",
                                        "Jacobabad", "Jhang Maghiana", "Jhelum","Jhelum", "Kalat", "Karachi", "Kasur", "Khairpur",
                                        "Khanewal", "Kharan", "Khushab", "Khuzdar", "Kirthar Ra.", "Kohat", "Kotri",
                                        "Kuh-I-Taftan", "Lahore", "Lakki", "Larkana", "Lodhran", "Loralai", "Lyallpur",
                                        "Makran Coast Ra.", "Malakand", "Mandi Bahauddin", "Mansehra", "Mardan",
                                        "Mastuj", "Mastung", "Mianwali", "Miram Shah", "Mirpur Khas", "Mirpur Sakro",
                                        "Montgomery", "Multan", "Muzaffargarh", "Nal", "Narowal", "Nasirabad",
                                        "Naushero Feroze", "Nawabshah", "Nawashahr", "Nok Kundi", "Nowshera", "Nushki",
                                        "Okara", "Paharpur", "Pakpattan", "Panjgur", "Parachinar", "Pasni", "Peshawar",
                                        "Pishin", "Qila Saifullah", "Quetta", "Rajanpur", "Ravi", "Rawalpindi", "Sahiwal",
                                        "Saidu", "Sakhar", "Sanghar", "Sargodha", "Shakargarh", "Shikarpur", "Siahan Ra.",
                                        "Sialkot", "Sibi", "Sukkur", "Sulaimen Ra.", "Surab", "Swabi", "Talamba", "Tando Allahyar",
                                        "Tank", "Thal", "Thul", "Toba Tek Singh", "Turbat", "Umarkot", "Uthal", "Wana", "Ziarat"};
                
                 // Several strings are wrapped onto each line, so the pairing with CityName is by
                 // position, not by line. Inserting or removing a name means inserting or removing
                 // the coordinate at the same position.
                 CityCoordinate = new string[]{"##34:10N#73:15E#","##33:54N#72:15E#","##24:38N#68:54E#","##30N#73:15E#",
                                              "##29:24N#71:41E#","##27:30N#65E#","##33N#70:18E#","##29:24N#71:40E#",
                                              "##26:12N#66:20E#","##31:38N#71:04E#","##29:50N#67:20E#","##33:46N#72:22E#",
                                              "##26:30N#64:15E#","##29:18N#64:42E#","##32:50N#72:45E#","##30:58N#66:25E#",
                                              "##34:09N#71:44E#","##30:40N#73:30E#","##31:19N#72:22E#","##31:19N#72:22E#",
                                              "##35:50N#71:56E#","##26:44N#67:47E#","##29N#64:23E#","##32:21N#74:21E#",
                                              "##29:02N#69:09E#","##30:03N#70:38E#","##31:50N#70:50E#","##35:08N#71:59E#",
                                              "##31:30N#73:05E#","##28:32N#67:32E#","##28:01N#69:19E#","##32:10N#74:12E#",
                                              "##32:40N#74:02E#","##30:36N#66:35E#","##25:07N#62:19E#","##32:04N#73:41E#",
                                              "##28:30N#63E#","##33:32N#71:04E#","##33N#73:45E#","##33:59N#72:56E#","##33:35N#72:33E#",
                                              "##25:23N#68:36E#","##28:40N#70:10E#","##33:40N#73E#","##28:17N#68:26E#","##31:15N#72:15E#",
                                              "##31:50N#72:10E#","##33N#73:45E#","##29:08N#66:31E#","##24:53N#67E#","##31:05N#74:25E#",
                                              "##27:32N#68:49E#","##30:18N#71:56E#","##28:35N#65:25E#","##32:20N#72:20E#",
                                              "##27:52N#66:30E#","##27N#67E#","##33:40N#71:29E#","##25:22N#68:22E#",
                                              "##28:05N#61:04E#","##31:32N#74:22E#","##32:38N#70:50E#","##27:32N#68:02E#",
                                              "##29:32N#71:38E#","##30:29N#68:30E#","##31:25N#73:5E#","##25:40N#64E#",
                                              "##34:40N#71:55E#","##32:35N#73:30E#","##34:20N#73:12E#","##34:20N#72E#",
                                              "##36:20N#72:36E#","##29:50N#66:42E#","##32:38N#71:28E#","##33N#70:05E#",
                                              "##25:33N#69:05E#","##24:33N#67:41E#","##30:40N#73:6E#","##30:15N#71:30E#",
                                              "##30:10N#71:10E#","##27N#65:50E#","##32:07N#73:25E#","##28:23N#68:24E#",
                                              "##26:50N#68:07E#","##26:15N#66:25E#","##34:10N#73:16E#","##28:50N#62:45E#",
                                              "##34:01N#71:59E#","##29:35N#65:55E#","##30:50N#73:25E#","##32:7N#71:2E#",
                                              "##30:21N#73:24E#","##27N#64:05E#","##33:56N#70:04E#","##25:15N#63:27E#",
                                              "##34:02N#71:37E#","##30:35N#67:00E#","##30:45N#68:17E#","##30:15N#66:55E#",
                                              "##29:06N#70:19E#","##31N#73E#","##33:38N#73:08E#","##30:45N#73:08E#",
                                              "##34:50N#72:15E#","##27:42N#68:52E#","##26:10N#68:59E#","##32:10N#72:40E#",
                                              "##32:16N#75:10E#","##27:57N#68:38E#","##27:30N#64:40E#","##32:32N#74:30E#",
                                              "##29:30N#67:48E#","##27:50N#68:46E#","##30:30N#69:50E#","##28:25N#66:15E#",
                                              "##34:07N#72:28E#","##31:10N#71:36E#","##25:28N#68:44E#","##32:13N#70:23E#",
                                              "##33:28N#70:33E#","##28:14N#68:46E#","##30:58N#72:29E#","##25:59N#63:04E#",
                                              "##25:15N#69:40E#","##25:44N#66:40E#","##32:20N#69:32E#","##30:25N#67:30E#"};
            }
            else if(MyCountryCode == "Pal.")
            {
                // Single-entry branches still create arrays, so CopyCityOData emits one built-in
                // entry plus any file rows.
                CityName = new string[]{"Melekeok"};
                CityCoordinate = new string[]{"##07:29N#134:36E#"};
            }
            else if(MyCountryCode == "Pale")
            {
                CityName = new string[]{"Palestine"};
                CityCoordinate = new string[]{"##31:63N#35:15E#"};
            }
            else if(MyCountryCode == "Pan.")
            {
                CityName = new string[]{"Azuero Penin.","Balboa","Coiba","Colon","David","Gatun L.","La Chorrera","La Palma","Panama Canal"};
                CityCoordinate = new string[]{"##7:30N#80:30W#","##9N#79:30W#","##7:30N#81:40W#","##9:20N#80W#","##8:30N#82:30W#",
                                              "##9:07N#79:56W#","##8:51N#79:46W#","##7:44N#80:16W#","##9:10N#79:37W#"};
            }
            else if(MyCountryCode == "Pap.")
            {
                CityName = new string[]{"Port Moresby"};
                CityCoordinate = new string[]{"##8:02S#145:04E#"};
            }
            else if(MyCountryCode == "Para")
            {
                CityName = new string[]{"Asuncion","Encarnacion","Fuerte Olimpo","Paraguay","PedroJuan","Pilar","Pilcomayo","San Pedro","Villarrica"};
                CityCoordinate = new string[]{"##25:10S#57:30W#","##27:15S#56W#","##21S#58W#","##27:18S#58:38W#","##22:30S#55:40W#",
                                              "##26:50S#58:10W#","##25:21S#57:42W#","##24:08S#57:08W#","##25:40S#56:30W#"};
            }
            else if(MyCountryCode == "Peru")
            {
                CityName = new string[]{"Arequipa","Cajamarca","Callao","Chiclayo","Chimbote","Chincha Alta","Cuzco",
                                        "Huancayo","Huanuco","Huaraz","Ica","Iquitos","Lima","Moyobamba","Piura",
                                        "Pucallpa","Puerto Maldonado","Puno","Tacna","Trujillo","Ucayali"};
                CityCoordinate = new string[]{"##16:20S#71:30W#","##7:05S#78:28W#","##12S#77W#","##6:42S#79:50W#","##9S#78:35W#",
                                              "##13:25S#76:07W#","##13:32S#72W#","##12:05S#75:12W#","##9:55S#76:15W#","##9:30S#77:32W#",
                                              "##14S#75:48W#","##3:45S#73:10W#","##12S#77W#","##6S#77W#","##5:48N#80:02W#",
                                              "##8:25S#74:30W#","##12:30S#69:10W#","##15:55S#70:03W#","##18S#70:20W#",
                                              "##8:06S#79W#","##4:30S#73:30W#"};
            }
            else if(MyCountryCode == "Phil")
            {
                CityName = new string[]{"Agusan","Bacolod","Baguio","Basilan","Bayombong","Cagayan","Cagayan de Oro","Calapan","Calbayog",
                                        "Cebu","Cotabato","Daet","Davao","Dinagat","Dipolog","Dumaguete","Iloilo","Isabella","Jolo",
                                        "Laoag","Leyte","Lipa","Lucena","Luzon","Manila","Masbate","Mati","Mindanao","Mindoro","Naga",
                                        "Nogros","Ozamiz","Pagadian","Palawan Is.","Panay","Pasay","Pasig","Quezon City","Roxas","Samar",
                                        "San Carlos","San Fernando","Santiago","Sibuyan","Sierra Madre","Sorsogon","Sulu Arch.",
                                        "Tablas","Tacloban","Tarlac","Taytay","Tinaca Point","Zamboanga"};
                CityCoordinate = new string[]{"##9:20N#125:50E#","##10:40N#122:57E#","##16:26N#120:34E#","##6:40N#121:59E#","##16:29N#121:9E#",
                                              "##18:25N#121:42E#","##8:30N#124:40E#","##13:25N#121:07E#","##12:04N#124:38E#","##10:18N#123:54E#",
                                              "##7:14N#124:15E#","##14:02N#122:55E#","##7N#125:40E#","##10:10N#125:40E#","##8:36N#123:20E#",
                                              "##9:17N#123:15E#","##10:45N#122:33E#","##10:12N#122:59E#","##6N#121E#","##18:07N#120:34E#",
                                              "##11N#125E#","##13:57N#121:10E#","##13:56N#121:37E#","##16N#121E#","##14:40N#121:03E#",
                                              "##12:21N#123:36E#","##6:59N#126:12E#","##8N#125E#","##13N#121E#","##13:38N#123:15E#",
                                              "##9:30N#122:40E#","##8:15N#123:50E#","##7:55N#123:30E#","##9:30N#118:30E#","##11:10N#122:30E#",
                                              "##14:33N#121:08E#","##14:34N#121:04E#","##14:38N#121E#","##11:36N#122:49E#","##12N#125E#",
                                              "##15:55N#120:20E#","##15:05N#120:37E#","##16:41N#121:33E#","##12:25N#122:40E#","##16:20N#122E#",
                                              "##13N#124E#","##6N#121E#","##12:25N#122:02E#","##11:15N#125:00E#","##15:29N#120:35E#","##10:45N#119:30E#",
                                              "##5:30N#125:25E#","##6:55N#122:05E#"};
            }
            else if(MyCountryCode == "Pitc")
            {
                CityName = new string[]{"Adamstown"};
                CityCoordinate = new string[]{"##25:00S#130:05W#"};
            }
            else if(MyCountryCode == "Pol.")
            {
                CityName = new string[]{"Bialystok","Bielsko","Bug","Bydgoszcz","Bytom","Chelm","Czestochowa","Elblag","Gdansk","Gdynia","Gliwice",
                                        "Glowgow","Gorlitz","Gorzow Wielkopolski","Inowroclaw","Jelexia Gora","Kalisz","Katowice","Kielce","Konin",
                                        "Koszalin","Krakow","Legnica","Leszno","Lomza","Lublin","Odra","Olsztyn","Opole","Ostrow Wielkopolski","Pila",
                                        "Piotrkow","Plock","Poznan","Przemysl","Radom","Rzeszow","Slupsk","Sosnowiec","Stalowa Wola","Suwalki","Szczecin",
                                        "Tczew","Torun","Warsaw","Wisla","Wloclawek","Wroclaw","Zamosc"};
                CityCoordinate = new string[]{"##53:10N#23:10E#","##49:50N#19E#","##52:31N#21:05E#","##53:10N#18E#","##50:25N#18:54E#","##51:08N#23:29E#",
                                              "##50:49N#19:07E#","##54:10N#19:25E#","##54:22N#18:41E#","##54:35N#18:33E#","##50:22N#18:41E#","##51:40N#16:06E#",
                                              "##51:10N#14:59E#","##52:43N#15:15E#","##52:49N#18:12E#","##51:58N#15:52E#","##53:18N#15:55E#","##50:17N#19:05E#",
                                              "##50:52N#20:42E#","##52:12N#18:12E#","##54:10N#16:10E#","##50:04N#19:57E#","##51:12N#16:10E#","##51:51N#16:35E#",
                                              "##53:10N#22:02E#","##51:12N#22:38E#","##53:33N#14:38E#","##53:48N#20:29E#","##50:42N#17:58E#","##51:39N#17:50E#",
                                              "##53:10N#16:48E#","##51:23N#19:43E#","##52:32N#19:40E#","##52:25N#16:55E#","##49:50N#22:45E#","##51:23N#21:12E#",
                                              "##50:05N#21:58E#","##54:28N#17E#","##50:20N#10E#","##50:05N#22:05E#","##54:06N#22:56W#","##53:27N#14:27E#",
                                              "##54:05N#18:46E#","##53N#18:39E#","##52:13N#21E#","##54:22N#15:55E#","##52:40N#19:03E#","##51:05N#17:05E#",
                                              "##50:43N#23:15E#"};
            }
            else if(MyCountryCode == "Poly")
            {
                CityName = new string[]{"Papeete","Polynesia"};
                CityCoordinate = new string[]{"##17:32S#149:34W#","##10S#162W#"};
            }
            else if(MyCountryCode == "Port")
            {
                CityName = new string[]{"Braga","Coimbra","Douro","Evora","Lagos","Lisbon","Macao","Setubal"};
                CityCoordinate = new string[]{"##41:35N#8:25W#","##40:15N#8:27W#","##41:08N#8:40W#","##38:33N#7:57W#",
                                              "##37:05N#8:41W#","##38:42N#9:10W#","##39:33N#8:00W#","##38:30N#8:58W#"};
            }
            else if(MyCountryCode == "Pue.")
            {
                CityName = new string[]{"Bayamon","Caguas","Ponce","San Juan"};
                CityCoordinate = new string[]{"##18:24N#66:10W#","##18:14N#66:04W#","##18:01N#66:37W#","##18:28N#66:08W#"};
            }
        }


        /// <summary>
        /// Rebuilds GCity's two lists for CountryName by merging the built-in arrays with rows from
        /// the place file. Names go to GlobalCityName. GlobalCityData gets, at the same position,
        /// either the built-in coordinate string or a "Code#district#Latitude#Longitude#" string
        /// built from the file row.
        /// </summary>
        public void CopyCityOData(ref GlobalCityVar GCity)
        {
            // Both lists are cleared first, so entries from a previous country are dropped and the
            // two lists start aligned.
            GCity.GlobalCityName.Clear();
            GCity.GlobalCityData.Clear();
            // Starting with an empty table means that when there is no file, every Rows.Count
            // below is 0 and only the built-in entries are copied.
            DataTable NewDataTable = new DataTable();
            
            // CityFileExists is read on the type rather than on GCity, so one flag governs whether
            // any country loads file rows.
            if(GlobalCityVar.CityFileExists == true)
            {
                NewAdditionOnCity CT = new NewAdditionOnCity();
                // The rows are read by the column names Place, Code, district, Latitude and
                // Longitude, so the returned table must have those columns.
                NewDataTable = CT.GetDataFromFile(CountryName);
            }

            // Cntr counts the file rows written so far. It is where each inner scan and the final
            // tail loop begin.
            Int32 Cntr = 0;
            for (Int32 Cntr1=0; Cntr1 < CityName.Length;Cntr1++)
            {
                // The scan starts at Cntr and does not stop at the first row that sorts after the
                // current name. When the rows are in ascending Place order, every later row also
                // fails the test, so the merge yields one sorted list when both inputs are sorted.
                for (Int32 Cntr2 = Cntr; Cntr2 < NewDataTable.Rows.Count; Cntr2++)
                {
                    // String CompareTo uses the current culture. A file row equal to a built-in
                    // name compares as 0 and is not written here. For example, a row "Muscat" is
                    // written on the next pass, before "Ras AI Hadd", so it lands right after the
                    // built-in "Muscat".
                    if (CityName[Cntr1].CompareTo(NewDataTable.Rows[Cntr2]["Place"].ToString()) > 0)
                    {
                        // A user place is written just before the first built-in name that sorts
                        // after it. For file rows "Barka", "Sohar" and built-in "Muscat",
                        // "Salala", the order becomes Barka, Muscat, Salala, Sohar; rows left
                        // after the last built-in name are appended at the end.
                        GCity.GlobalCityName.Add(NewDataTable.Rows[Cntr2]["Place"].ToString());
                        // The data string joins four columns with '#' and ends with '#', matching
                        // the field positions of the built-in coordinate strings.
                        GCity.GlobalCityData.Add(NewDataTable.Rows[Cntr2]["Code"].ToString()+"#"+
                                                 NewDataTable.Rows[Cntr2]["district"].ToString()+"#" +
                                                NewDataTable.Rows[Cntr2]["Latitude"].ToString() + "#" +
                                                NewDataTable.Rows[Cntr2]["Longitude"].ToString() + "#");
                       
                        // Advancing Cntr makes the next inner scan and the tail loop start past
                        // this row.
                        Cntr++;
                    }
                }

                // The built-in name and its coordinate are added together, after any rows that
                // sort before the name, which keeps the two lists the same length.
                GCity.GlobalCityName.Add(CityName[Cntr1]);
                GCity.GlobalCityData.Add(CityCoordinate[Cntr1]);
            }

            // With sorted input, the rows from Cntr on sort at or after the last built-in name.
            // They are appended in table order.
            for (Int32 Cntr2 = Cntr; Cntr2 < NewDataTable.Rows.Count; Cntr2++)
            {
                GCity.GlobalCityName.Add(NewDataTable.Rows[Cntr2]["Place"].ToString());
                // This builds the same four-field string as inside the loop, so tail entries have
                // the same layout as the others.
                GCity.GlobalCityData.Add(NewDataTable.Rows[Cntr2]["Code"].ToString()+"#"+
                                         NewDataTable.Rows[Cntr2]["district"].ToString()+"#" +
                                        NewDataTable.Rows[Cntr2]["Latitude"].ToString() + "#" +
                                        NewDataTable.Rows[Cntr2]["Longitude"].ToString() + "#");
            }
        } 
    }
}
