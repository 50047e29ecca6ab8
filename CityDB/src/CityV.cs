using System;

using System.Data;
using System.Data.SQLite;

namespace CityDB {
    /*
        City Database class is a module that stores the cities of a country. This class will store city name, and district, latitude, and longitude.  
    */
    public class CityV {
        private string[] cityNames;
        private string[] cityData;
        private string MyCountryCode;

        /// <summary>
        /// Both arrays start with one null entry until InitializeCityVArray fills them.
        /// </summary>
        public CityV() {     //constructor, when one is created. 
            cityNames = new string[1];
            cityData = new string[1];
        }

        /// <summary>
        /// Loads the built-in cities for one country code, but only when Lmt1 equals the fixed
        /// access value.
        /// </summary>
        public void InitializeCityVArray(String MyCountryCode, Int32 Lmt1) {
            // With any other value the method returns at once, leaving the country code and both
            // arrays as they were.
            if (Lmt1 != 15026574) {
                return;
            }
            this.MyCountryCode = MyCountryCode;

           // cityNames and cityData are parallel arrays: cityData[i] holds the data for cityNames[i], so both must
           // always have the same length and order. If no branch matches, the arrays keep their
           // previous contents.
           if (MyCountryCode == "V.C") {
               cityNames = new string[] { "Vatican City" };
               // cityData strings start with "##" because the code and district fields are empty, then
               // hold latitude and longitude, each followed by "#". For example "##41:54N#12:27E#"
               // has empty code and district, latitude 41:54N and longitude 12:27E.
               cityData = new string[] { "##41:54N#12:27E#" };
           } else if (MyCountryCode == "Vanu") {
                cityNames = new string[] { "Vila" };
                cityData = new string[] { "##17:44S#168:19E#" };
           } else if (MyCountryCode == "Ven.") {
               cityNames = new String[] { "Cabimas", "Caracas", "Ciudad Bolivar", "Cumana", "La Blanquilia", "La Tortuga", "Maracaibo", "Maracaibo L.", "Margarita", "Merida", "Orinoco", "Puerto Ayacucho", "Roraima", "San Cristobai" };
               cityData = new String[] { "##10:23N#71:25W#", "##10:30N#66:55W#", "##8:05N#63:36W#", "##10:30N#64:05W#", "##12:01N#65W#", "##10:02N#68W#", "##10:40N#71:37W#", "##9:40N#71:30W#", "##10:59N#63:56W#", "##8:24N#71:08W#", "##9N#68:40W#", "##5:40N#67:35W#", "##5:10N#60:40W#", "##7:46N#72:14W#" };
           } else if (MyCountryCode == "Vend") {
               cityNames = new string[] { "Sibasa", "Thohoyandou" };
               cityData = new string[] { "##22:53S#30:33E#", "##23:00S#30:29E#" };
           } else if (MyCountryCode == "Viet") {
               cityNames = new string[] { "An Nhon", "Ba Don", "Bien Hoa", "Can Tho", "Cua Rao", "Da Lat", "Da Nang", "Dien Bien Phu", "Dong Hoi", "Duong Dang", "Haiphong", "Hanoi", "Ho Chi Minh City", "Hoa Binh", "Hue", "Lai Chau", "Loc Ninh", "Long Xuyen", "Mong Cai", "My Tho", "Nha Trang", "Phan Thiet", "Phu Quoc", "Pleiku", "Quang Ngai", "Quang Tri", "Qui Nhon", "Tan An", "Thanh Hoa", "Yen Bai" };
               cityData = new string[] { "##13:55N#109:07E#", "##17:45N#106:26E#", "##10:57N#106:49E#", "##10:02N#105:46E#", "##19:16N#104:27E#", "##11:56N#108:25E#", "##16:04N#108:13E#", "##21:20N#103E#", "##17:29N#106:36E#", "##10:13N#103:58E#", "##20:47N#106:41E#", "##21:05N#105:55E#", "##10:58N#106:40E#", "##20:50N#105:20E#", "##16:30N#107:35E#", "##22:05N#103:03E#", "##11:50N#106:34E#", "##10:19N#105:28E#", "##21:27N#107:54E#", "##10:29N#106:23E#", "##12:16N#109:10E#", "##11:01N#108:09E#", "##19:20N#105:26E#", "##14:03N#108E#", "##15:13N#108:58E#", "##16:46N#107:11E#", "##13:40N#109:13E#", "##10:32N#106:25E#", "##19:48N#105:46E#", "##21:42N#104:52E#" };
           } else if (MyCountryCode == "V-UK") {
               cityNames = new string[] { "Road Town", "Virgin Is." };
               cityData = new string[] { "##18:27N#64:37W#", "##18:40N#64:30W#" };
           } else if (MyCountryCode == "V-US") {
               cityNames = new string[] { "Charlotte Amalie" };
               cityData = new string[] { "##18:22N#64:56W#" };
           } else if (MyCountryCode == "W&F.") {
               cityNames = new string[] { "Mata-Utu", "Wallis & Futuna" };
               cityData = new string[] { "##13:17S#176:08W#", "##13:18S#176:10W#" };
           } else if (MyCountryCode == "W.S.") {
               cityNames = new string[] { "El Aaiun", "El Aaiun" };
               cityData = new string[] { "##27:09N#13:12W#", "##27:09N#13:12W#" };
           } else if (MyCountryCode == "W.B.") {
               cityNames = new string[] { "Bethlehem" };
               cityData = new string[] { "##31:42N#35:11E#" };
           } else if (MyCountryCode == "Wales") {
               cityNames = new string[] { "Wales" };
               cityData = new string[] { "##52:30N#03:30W#" };
           } else if (MyCountryCode == "Wsam") {
               cityNames = new string[] { "Apia" };
               cityData = new string[] { "##13:49S#171:46W#" };
           } else if (MyCountryCode == "Yemn") {
               cityNames = new string[] { "Aden", "Dhamar", "Hodeida", "Mokha", "Mukalla", "Sada", "San A", "Sana", "Taizz" };
               cityData = new string[] { "##12:45N#45E#", "##14:33N#44:30E#", "##14:50N#43E#", "##12:04N#43:04E#", "##14:33N#49:02E#", "##17:05N#44E#", "##15:27N#44:12E#", "##15:27N#44:12E#", "##13:35N#44:02E#" };
           } else if (MyCountryCode == "YemS") {
               cityNames = new string[] { "Aden" };
               cityData = new string[] { "##12:45N#45:12E#" };
           } else if (MyCountryCode == "Yug.") {
               cityNames = new string[] { "Belgrade", "Cacak", "Drava", "Drina", "Kikinda", "Krusevac", "Leskovac", "Nis", "Novi Sad", "Pec", "Pristina", "Prizren", "Rijeka", "Sava", "Smederevo", "Subotica", "Titograd", "Zajecar" };
               cityData = new string[] { "##44:50N#20:37E#", "##43:54N#20:20E#", "##45:33N#18:55E#", "##44:53N#19:21E#", "##45:50N#20:30E#", "##43:35N#21:28E#", "##43N#21:58E#", "##43:19N#21:58E#", "##45:18N#19:52E#", "##42:40N#20:19E#", "##42:40N#21:13E#", "##42:13N#20:45E#", "##45:20N#14:27E#", "##44:50N#20:26E#", "##44:40N#20:57E#", "##46:06N#19:49E#", "##42:30N#19:19E#", "##43:54N#22:17E#" };
           } else if (MyCountryCode == "Zam.") {
               cityNames = new string[] { "Bangweulu", "Kitwe", "Livingstone", "Lusaka", "Mongu", "Ndola" };
               cityData = new string[] { "##11S#30E#", "##12:54S#28:13E#", "##17:46S#25:52E#", "##15:28S#28:16E#", "##15:16S#23:12E#", "##13S#28:34E#" };
           } else if (MyCountryCode == "Zim.") {
               cityNames = new string[] { "Bulawayo", "Gweru", "Harare" };
               cityData = new string[] { "##20:07S#28:32E#", "##19:28S#29:45E#", "##17:43S#31:02E#" };
           } else if (MyCountryCode == "Zre.") {
               cityNames = new string[] { "Boyoma Falls", "Edward", "Ilebo", "Kamina", "Kananga", "Kasal", "Kinhasa", "Kisangani", "Luapula", "Lubumbashi", "Mbuji-Mayi" };
               cityData = new string[] { "##0:12N#25:25E#", "##0:25S#29:40E#", "##4:17S#20:47E#", "##8:45S#25E#", "##5:55S#22:15E#", "##8:20S#22E#", "##4:18S#15E#", "##0:35N#25:15E#", "##5:45S#26:50E#", "##11:40S#27:28E#", "##6:09S#23:40E#" };
           }
        }

        /*
            this procedure copies the data that is contained in the String[]'s into the Global variable storage type. 
            If the City variable file exists, its entries that sort before a city of the String[]'s
            are added ahead of that city.    
         */

        public void CopyCityVData(ref GlobalCityVar GCity) {
            // Both shared lists are cleared together so that their indexes stay paired.
            GCity.GlobalCityName.Clear();   //clear out anything that is already in those arraylists, as it may have meaning for another country too.
            GCity.GlobalCityData.Clear();

            // With no city file the table has no rows, so the inner loop never runs and only the
            // built-in cities are copied.
            DataTable dtCityData = new DataTable();
            if (GlobalCityVar.CityFileExists) {
                NewAdditionOnCity nac = new NewAdditionOnCity();
                dtCityData = nac.GetDataFromFile(MyCountryCode);
            }

            // j counts the file rows already copied into the shared lists.
            int j = 0;  //STARTING ROW OF BIG ARRAY
            for (int i = 0; i < cityNames.Length; i++) {
                // The scan starts at j, the number of file rows already added, so rows placed
                // ahead of an earlier city are not visited again.
                for (int k = j; k < dtCityData.Rows.Count; k++) {
                    // CompareTo uses culture-sensitive string ordering. A positive result means
                    // the built-in city sorts after the file's place, so that place goes in first.
                    // For example, a file place "Bello" is added ahead of "Cabimas".
                    int compareto = cityNames[i].CompareTo(dtCityData.Rows[k]["Place"].ToString());
                    if (compareto > 0)  {
                        GCity.GlobalCityName.Add(dtCityData.Rows[k]["Place"].ToString());
                        // Each entry is built as Code#district#Latitude#Longitude#, the same
                        // layout as the built-in cityData strings, so both can be read the same way
                        // downstream.
                        GCity.GlobalCityData.Add(dtCityData.Rows[k]["Code"].ToString() + "#" + dtCityData.Rows[k]["district"].ToString() + "#" + dtCityData.Rows[k]["Latitude"].ToString() + "#" + dtCityData.Rows[k]["Longitude"].ToString() + "#");
                        j++;
                    }
                }

                // The built-in city always follows any file rows added for it, keeping the two
                // shared lists aligned index for index.
                GCity.GlobalCityName.Add(cityNames[i]);
                GCity.GlobalCityData.Add(cityData[i]);
            }

            // File rows that sort after the last built-in city go at the end.
            for (int k = j; k < dtCityData.Rows.Count; k++) {
                GCity.GlobalCityName.Add(dtCityData.Rows[k]["Place"].ToString());
                GCity.GlobalCityData.Add(dtCityData.Rows[k]["Code"].ToString() + "#" + dtCityData.Rows[k]["district"].ToString() + "#" + dtCityData.Rows[k]["Latitude"].ToString() + "#" + dtCityData.Rows[k]["Longitude"].ToString() + "#");
            }
        }
    }
}
