/*
 * Holds built-in city names and coordinate strings for a few country codes, and merges them with
 * rows read from a city file into a caller-supplied GlobalCityVar. InitializeCityIArray must run
 * first: it stores the country code and fills two parallel arrays. CopyCityIData later reads both
 * arrays and that stored code. The merge walks the built-in names in order and inserts each file
 * row whose Place sorts before the current name, so two lists that are each sorted alphabetically
 * come out as one sorted list. Every data string, whether built-in or from the file, uses one
 * Code#district#Latitude#Longitude# layout.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Data;

namespace CityDB
{
    /// <summary>
    /// State is kept per instance. A new instance has all three fields null, so calling
    /// CopyCityIData on it fails at GlobalCity.Length.
    /// </summary>
    public class CityI
    {
        /// <summary>
        /// Built-in names for the selected country. Index i pairs with GlobalCityData[i], so both
        /// arrays must keep the same length and order when entries are added or removed.
        /// </summary>
        string[] GlobalCity;
        /// <summary>
        /// Coordinate strings for GlobalCity, in the same Code#district#Latitude#Longitude# layout
        /// that CopyCityIData builds for file rows. Most entries leave Code and district empty,
        /// which gives the leading "##".
        /// </summary>
        string[] GlobalCityData;
        /// <summary>
        /// Country code from the last InitializeCityIArray call that passed the Lmt1 check.
        /// CopyCityIData passes it to the file lookup, so it stays null until such a call has
        /// happened.
        /// </summary>
        string globalCountryCode = null;
        /// <summary>
        /// Method to Initialize City
        /// </summary>
        public void InitializeCityIArray(string MyCountryCode, int Lmt1)
        {
            // Any other Lmt1 value returns without touching the fields, so earlier arrays and the
            // earlier country code stay in place.
            if (Lmt1 == 15026574)
            {
                // The code is stored before the branch match. An unrecognised code is therefore
                // still kept here, while GlobalCity and GlobalCityData keep whatever an earlier
                // call put in them, or stay null.
                globalCountryCode = MyCountryCode;   //added in version 2.2.3
                //Start of Initialising (Global City)
                if (MyCountryCode == "I.C")
                {
                    this.GlobalCity = new string[] 
                { "Abidjan", "Bouake", "Daloa" , "Yamoussoukro"};

                    // Each coordinate is degrees with optional minutes after a colon, then a
                    // hemisphere letter. For example, 5:26N is 5 degrees 26 minutes north, and a
                    // whole-degree value such as 7N leaves out the minutes.
                    this.GlobalCityData = new string[] 
                { "##5:26N#3:58W#", "##7:40N#5:02W#", "##7N#6:30W#" , "##6:04N#6:04W#"};
                }
                else if (MyCountryCode == "Iot.")
                {
                    this.GlobalCity = new string[] 
                { "Diego Garcia" };

                    this.GlobalCityData = new string[] 
                { "##07:18S#72:24E#" };
                }
                else if (MyCountryCode == "I.M")
                {
                    this.GlobalCity = new string[] 
                { "Douglas" };

                    this.GlobalCityData = new string[] 
                { "##54:09N#4:29W#" };
                }
                else if (MyCountryCode == "Ice.")
                {
                    this.GlobalCity = new string[] 
                { "Akureyri","Digranes","Hvita","Isfjorour", "Reykjavik", "Sauoarkrokur", "Seyoisfjorour", "Stokksnes" };

                    this.GlobalCityData = new string[] 
                { "##65:40N#18:06W#", "##66:04N#14:44W#", "##64N#28:58W#" , "##66:01N#23:54W#", "##64:10N#21:57W#", "##65:45N#19:40W#", "##65N#14W#", "##64:14N#14:58W#"};
                }
                else if (MyCountryCode == "Indo")
                {
                    // The trailing //1d to //14d markers tag each source row of names.
                    // GlobalCityData uses the same markers, so marked row N of names lines up by
                    // index with marked row N of data.
                    this.GlobalCity = new string[] 
                { "Alor","Ambon","Aru Is","Babar","Bacon Gr.","Bali","Balikpapan","Banda","Banda Acch"   //1d
                ,"Bandung","Banggai Arch.","Bangka","Banjarmasin","Barisan Mts","Baturaja","Baubau","Bawean","Beliton Is","Bengkulu"   //2d
                ,"Beo","Besar Mt.","Bogor","Bukittinggi","Buru","Ceram","Cirebon","Damar","Dempo Mt.","Denpasar"    //3d
                ,"Ende","Enggano","Fakfak","Flores","Gebe","Gorontalo","Halmahera","Irian Jaya","Jakarta","Jambi"    //4d
                ,"Jambi","Java","Jayapura","Jayawijaya Ra.","Kabaena","Kai Is.","Kaimana","Kalimanton","Kapuas","Karimata Is."    //5d
                ,"Kediri","Kendari","Kobroor","Kolaka","Krakatau","Kualakapuas","Kupang","Larantuka","Laut I.","Leti Is."    //6d
                ,"Lingga Arch","Lombok","Longiram","Luwuk","Mahakam","Majene","Malang","Maling Mt.","Manado","Manokwari" //7d
                ,"Mapia","Martapura","Mataram","Medan","Memberamo","Merauke","Misool","Morotai","Muarateweh","N. Bunguran Is."  //8d
                ,"Namlea","Nias","Obi Is.", "Padang","Pakanbaru","Palembang","Palopo","Palu","Payakumbah","Pematang Siantar"   //9d
                ,"Pontianak","Poso","Purwakarta","Raba","Rantauprapat","Riniani Mt.","Romang","Roti","Selayar","Salembu Is."    //10d
                ,"Samarinda","Sambas","Sangihe Is.","Sangkulirang","Sarmi","Sawu","Selaru","Selatan","Semarang","Sibolga"  //11d
                ,"Simeulue","Singkawang","Sintang","Sorong","Sudirman Ra.","Sulawesi","Sumba","Sumbawa","Surabaya","Surakarta" //12d
                ,"Tahuna","Talaud Is.","Tanah Merah","Tanimbar Is","Tanjung Pandan","Tanjung Redeb","Tarakan","Teluk Betung","Tolitoli","Ujung Pandang"    //13d
                ,"Wahai","Waigeo","Waingapu","Watampone","Weda","Wetar","Wokam","Yamdena","Yogyakarta"};  //14d

                    // Unlike the other countries, these strings put a value before "##". In the
                    // Code#district#Latitude#Longitude# layout, Code is therefore "Indo C", "Indo
                    // E" or "Indo W", and district is empty.
                    this.GlobalCityData = new string[] 
                { "Indo C##8:15S#124:30E#","Indo E##3:35S#128:20E#","Indo E##6S#134:30E#","Indo C##8S#129:30E#","Indo C##0:50S#127:30E#","Indo C##8:20S#115E#","Indo C##1:10S#116:55E#","Indo W##5:30N#95:20E#","Indo W##5:35N#95:20E#"   //1d   
                ,"Indo W##6:54S#107:36E#","Indo C##1:46S#123:31E#","Indo W##2:30S#105:30E#","Indo C##3:20S#114:35E#","Indo W##3:30S#102:15E#","Indo W##4:11S#104:15E#","Indo C##5:25S#123:50E#","Indo W##5:46S#112:35E#","Indo W##3:10S#107:50E#","Indo W##3:50S#102:12E#"   //2d   
                ,"Indo C##4:25N#126:50E#","Indo C##2:40S#116E#","Indo W##6:36S#106:48E#","Indo W##0:20S#100:20E#","Indo W##3:30S#126:30E#","Indo E##3:10S#129E#","Indo W##6:45S#108:32E#","Indo E##7:15S#128:30E#","Indo W##4:10S#103:15E#","Indo C##8:01S#115:01E#"   //3d   
                ,"Indo C##8:45S#121:30E#","Indo W##5:20S#102:40E#","Indo C##3S#132:15E#","Indo C##8:35S#121E#", "Indo E##0:05N#129:25E#","Indo C##0:35N#123:13E#","Indo E##0:40N#128E#","Indo E##4S#137E#","Indo W##6:09S#106:49E#","Indo W##1:38S#103:30E#"     //4d   
                ,"Indo W##1:38S#103:30E#","Indo W##7S#110E#","Indo E##2:37S#140:39E#","Indo E##7S#139E#","Indo C##5:15S#122E#","Indo E##5:55S#132:45E#","Indo E##3:39S#133:44E#","Indo W##0:36N#114E#","Indo W##0:20N#111:40E#","Indo W##1:40S#109E#"     //5d   
                ,"Indo W##7:51S#112:11E#","Indo C##3:50S#122:30E#","Indo E##6:10S#134:30E#","Indo C##4:03S#121:46E#","Indo W##6:10S#105:20E#","Indo W##2:55S#114:20E#","Indo C##10:19S#123:39E#","Indo C##8:05S#122:55E#","Indo W##4:45S#115:40E#","Indo E##8:10S#128E#"   //6d   
                ,"Indo W##0:10S#104:30E#","Indo C##8:35S#116:20E#","Indo C##0:05S#115:45E#","Indo C##0:56S#122:47E#","Indo W##1N#114:40E#","Indo C##3:27S#118:57E#","Indo W##7:59S#112:45E#","Indo C##1N#121E#","Indo C##1:29N#124:51E#","Indo C##0:54S#134E#"     //7d   
                ,"Indo E##0:50N#134:20E#","Indo W##3:22S#114:56E#","Indo C##8:41S#116:10E#","Indo W##3:40N#98:38E#","Indo E##2S#137:50E#","Indo C##8:29S#140:24E#","Indo E##2S#130E#","Indo E##2:10N#128:30E#","Indo W##0:50S#115E#","Indo W##4:45N#108E#"     //8d   
                ,"Indo E##3:15S#127:07E#","Indo W##1N#97:40E#","Indo E##1:30S#127:30E#", "Indo W##1S#100:21E#", "Indo W##0:03N#102E#", "Indo W##3S#104:50E#", "Indo C##3S#120:16E#", "Indo C##1S#119:59E#", "Indo W##0:20S#100:35E#", "Indo W##2:57N#99:50E#"     //9d   
                ,"Indo W##0:03S#109:15E#","Indo C##1:20S#120:55E#","Indo W##6:34S#107:26E#","Indo C##8:36S#118:55E#","Indo W##2:15N#99:50E#","Indo C##8:20S#116:30E#","Indo E##7:30S#127:20E#","Indo C##10:50S#123E#","Indo C##6:15S#120:30E#","Indo C##5:35S#114:30E#"     //10d   
                ,"Indo C##0:30S#117:09E#","Indo W##1:20N#109:20E#","Indo C##3N#126E#","Indo C##0:55N#118:01E#","Indo E##1:49S#138:38E#","Indo C##10:35S#121:50E#","Indo E##8:18S#131E#","Indo E##4:09S#114:36E#","Indo W##7S#110:26E#","Indo W##1:50N#98:45E#"     //11d   
                ,"Indo W##2:45N#95:45E#","Indo W##1N#109:05E#","Indo W##0:05N#111:35E#","Indo E##0:55S#131:15E#","Indo W##4:30S#137E#","Indo C##2:05N#120E#","Indo C##9:45S#119:35E#","Indo C##8:26S#117:30E#","Indo W##7:17S#112:45E#","Indo W##7:35S#110:48E#"     //12d   
                ,"Indo C##3:45N#125:30E#","Indo W##4:30N#127:10E#","Indo E##6:08S#140:18E#","Indo E##7:30S#131:30E#","Indo W##2:44S#107:37E#","Indo C##2:09N#117:29E#","Indo C##3:20N#117:35E#","Indo W##5:20S#105:10E#","Indo C##1:05N#120:50E#","Indo C##5:10S#119:20E#"     //13d   
                ,"Indo E##2:48S#129:35E#","Indo E##0:20S#130:40E#","Indo C##9:35S#120:11E#","Indo C##4:29S#120:25E#","Indo E##0:30N#127:50E#","Indo E##7:30S#126:30E#","Indo E##5:45S#134:28E#","Indo E##7:45S#131:20E#","Indo W##7:49S#110:22E#"};    //14d
                }
                else if (MyCountryCode == "Iran")
                {
                    this.GlobalCity = new string[] 
                { "Abadan", "Ahvaz", "Bandar-abbas" , "Birjand", "Burujird", "Bushehr", "Daryacheh-ye-Sistan", "Dasht-I-Kavir", "Dasht-I-Lut", "Elburz Mts.",
                "Esfahan", "Hamadan", "Karaj", "Kerman", "Khorramabad", "Khorramshahr", "Khvoy", "Kuh-E-Hazaran", "Kuh-I-Taftan", "Mahabad",
                  "Mashhad", "Qazvin", "Qom", "Rasht", "Samnan", "Sanandaj", "Shahr Kord", "Shiraz", "Tabriz", "Tehran", "Urmia L.", 
                "Yazd", "Zagros Mts.", "Zahidan", "Zanjan"};

                    this.GlobalCityData = new string[] 
                { "##30:22N#48:20E#", "##31:20N#48:40E#", "##27:15N#56:15E#" , "##32:57N#59:10E#", "##33:58N#48:41E#",
                "##28:20N#51:45E#", "##31N#61E#", "##34:30N#55E#", "##31:30N#58E#", "##36N#52E#",
                "##33N#53E#", "##34:52N#48:32E#", "##35:04N#51E#", "##30:15N#57:01E#", "##33:30N#48:25E#",
                "##30:29N#48:15E#", "##38:35N#45E#", "##29:35N#57:20E#", "##28:40N#61E#", "##36:50N#45:45E#",
                "##36:20N#59:35E#", "##36:15N#50E#", "##34:40N#51E#", "##37:20N#49:40E#", "##35:30N#53:25E#",
                "##35:25N#47:07E#", "##32:15N#50:55E#", "##29:42N#52:30E#", "##38:07N#46:20E#", "##35:44N#51:30E#", 
                "##37:50N#45:30E#", "##31:55N#54:27E#", "##33:45N#47E#", "##29:30N#60:50E#", "##36:40N#48:35E#"};
                }
                else if (MyCountryCode == "Iraq")
                {
                    this.GlobalCity = new string[] 
                { "Al Basrah", "Amara", "Baghdad" , "Baquba", "Erbil", "Hilla", "Karbaia", "Kirkuk", "Kut", "Mosul", "Ramadi", "Samarra", "Sulaimaniya", "Tigris"};

                    this.GlobalCityData = new string[] 
                { "##30:30N#47:50E#", "##31:57N#47:12E#", "##33:20N#44:30E#" , "##33:45N#44:50E#", "##36:12N#44:01E#", 
                "##32:30N#44:27E#", "##32:36N#44:03E#", "##35:30N#44:21E#", "##33:02N#46E#", "##36:15N#43:05E#", 
                "##33:28N#43:15E#", "##34:16N#43:55E#", "##35:32N#45:27E#", "##37N#42:30E#"};
                }
                else if (MyCountryCode == "Ire.")
                {
                    this.GlobalCity = new string[] 
                { "Achill Is.", "Aran Is.", "Barrow" , "Blackwater", "Bray", "C.onn L.", "Carlow", "Clonmei", "Cork", "Corrib L.",
                "Derg L.", "Drcgheda", "Dublin", "Dun Laoghaire", "Dundalk", "Galway", "Golden Vale", "Lee", "Limerick", "Mask L.",
                "Ree L.", "Shannon", "Sligo", "Suir", "Tralee", "Waterford", "Wexford", "Wicklow Mts."};

                    this.GlobalCityData = new string[] 
                { "##53:58N#10:05W#", "##55N#8:30W#", "##52:10N#6:57W#" , "##51:55N#7:50W#", "##53:12N#6:06W#",
                "##54:03N#9:15W#", "##52:50N#6:58W#", "##52:22N#7:42W#", "##51:54N#8:30W#", "##53:05N#9:10W#",
                "##53N#8:20W#", "##53:45N#6:20W#", "##53:20N#6:18W#", "##53:17N#6:09W#", "##54:01N#6:25W#",
                "##53:16N#9:04W#", "##52:33N#8:17W#", "##51:50N#8:30W#", "##52:40N#8:38W#", "##53:36N#9:24W#",
                "##53:35N#8W#", "##52:35N#9:30W#", "##54:17N#8:28W#", "##52:15N#7:10W#", "##52:16N#9:42W#",
                "##52:16N#7:08W#", "##52:20N#6:28W#", "##53N#6:30W#"};
                }
                else if (MyCountryCode == "Isr.")
                {
                    this.GlobalCity = new string[] 
                { "Beersheba", "Haifa", "Jerusalem" , "Tel Aviv-Jaffa"};

                    this.GlobalCityData = new string[] 
                { "##31:15N#34:48E#", "##32:46N#35E#", "##31:47N#35:10E#" , "##32:04N#34:48E#"};
                }
                else if (MyCountryCode == "Ital")
                {
                    this.GlobalCity = new string[] 
                { "Andria", "Apennines", "Bari", "Barletta", "Bergamo", "Bologna", "Bolzano", "Brescia", "Brindisi", "Cagliari", //1d
                "Calabria", "Capri I.", "Catania", "Cosenza", "Dolomites", "Elba", "Etna Mt.", "Foggia", "Garde L.", "Gennargentu", //2d
                "Gran Sasso", "Grosseto", "La Spezia", "Latina", "Lecce", "Leghorn", "Lipari Is.", "Lucca", "Messina", "Milan",  //3d
                "Modena", "Monza", "Naples", "Novara", "Padua", "Palermo", "Pantelleria", "Parma", "Pescara", "Pisa", //4d
                "Po", "Prato", "Reggio", "Rimini", "Rome", "Salerno", "Sardinia", "Sassari", "Savona", "Siracusa", //5d
                "Taranto", "Terni", "Tiber", "Trapani", "Trieste", "Turin", "Tuscan Arch.", "Udine", "Venice", "Verona"};

                    this.GlobalCityData = new string[] 
                { "##41:13N#16:17E#", "##44:20N#10:20E#", "##41:06N#16:52E#" , "##41:20N#16:17E#", "##45:42N#9:40E#", 
                "##44:30N#11:20E#", "##46:30N#11:22E#", "##45:33N#10:13E#", "##40:39N#17:55E#", "##39:15N#9:06E#", 
                "##39:24N#16:30E#", "##40:34N#14:15E#", "##37:31N#15E#", "##39:17N#16:14E#", "##46:30N#11:40E#",
                "##42:48N#10:15E#", "##37:45N#15E#", "##41:28N#15:31E#", "##45:40N#10:40E#", "##40N#9:10E#",
                "##42:25N#13:30E#", "##43:04N#11E#", "##44:08N#9:50E#", "##41:26N#12:53E#", "##40:20N#18:10E#",
                "##43:32N#10:18E#", "##38:30N#14:50E#", "##43:50N#10:29E#", "##38:10N#15:32E#", "##45:28N#9:10E#", 
                "##44:39N#10:55E#", "##45:35N#9:15E#", "##40:50N#14:17E#", "##45:27N#8:37E#", "##45:24N#11:52E#",
                "##38:08N#13:20E#", "##36:52N#12E#", "##44:50N#10:20E#", "##42:28N#14:13E#", "##43:43N#10:23E#",
                "##44:57N#12:04E#", "##43:53N#11:05E#", "##44:42N#10:38E#", "##44:03N#12:33E#", "##41:54N#12:30E#",
                "##40:40N#14:44E#", "##40N#9E#", "##41N#8:05E#", "##44:18N#8:28E#", "##37:04N#15:18E#",
                "##40:30N#17:11E#", "##42:34N#12:38E#", "##41:44N#12:14E#", "##38:01N#12:30E#", "##45:39N#13:45E#",
                "##45:04N#7:40E#", "##43:28N#11:15E#", "##46:05N#13:10E#", "##45:27N#12:20E#", "##45:27N#11E#"};
                }
            }
        }
        /// <summary>
        /// Method to copy City Data
        /// </summary>
        public void CopyCityIData(ref GlobalCityVar GCity)
        {
            //Start of file existence check
            //Clear the array data if there
            GCity.GlobalCityName.Clear();
            // Both lists are cleared first, so repeated calls replace the previous result instead
            // of appending to it.
            GCity.GlobalCityData.Clear();
            // Starts as an empty table with no rows. When the file flag is false, both loops over
            // rows do nothing and only the built-in arrays are copied.
            System.Data.DataTable GDataTable = new System.Data.DataTable();
            bool flagmatch12 = GlobalCityVar.CityFileExists;   //true, if all of these file exists
            if (flagmatch12 == true)
            {
                NewAdditionOnCity _NewAdditionOnCity = new NewAdditionOnCity();
                // Rows are looked up by the country code saved during initialization. The merge
                // below reads the Place, Code, district, Latitude and Longitude columns and
                // expects the rows in ascending Place order.
                GDataTable = _NewAdditionOnCity.GetDataFromFile(globalCountryCode);
            }
            // k counts the file rows emitted so far, and each scan for the next built-in name
            // starts from it.
            int k = 0;
            for (int i = 0; i < GlobalCity.Length; i++)
            {
                // Example with built-in names Bray and Cork, and file Places Athy, Cobh and
                // Youghal. For Bray, Athy sorts before it and is added (k=1), while Cobh and
                // Youghal are not, and then Bray is added. For Cork, the scan starts at k=1, so
                // Cobh is added (k=2) and then Cork. The trailing loop adds Youghal from k=2,
                // giving Athy, Bray, Cobh, Cork, Youghal.
                for (int j = k; j < GDataTable.Rows.Count; j++)
                {
                    // String.CompareTo uses culture-sensitive ordering, so the file's sort order
                    // has to agree with it for the rows to interleave correctly. An equal Place is
                    // not greater, so a file row matching a built-in name is emitted after that
                    // name, on the next name's scan or in the trailing loop.
                    if (GlobalCity[i].CompareTo(GDataTable.Rows[j]["Place"].ToString()) > 0)   //file entry sorts before this city
                    {
                        GCity.GlobalCityName.Add(GDataTable.Rows[j]["Place"].ToString());
                        // The file row is flattened into the same
                        // Code#district#Latitude#Longitude# string as the built-in entries, so
                        // both kinds share one layout in GlobalCityData.
                        GCity.GlobalCityData.Add(GDataTable.Rows[j]["Code"].ToString() + @"#"
                            + GDataTable.Rows[j]["district"].ToString() + @"#"
                            + GDataTable.Rows[j]["Latitude"].ToString() + @"#"
                            + GDataTable.Rows[j]["Longitude"].ToString() + @"#");
                        // k advances only when a row is emitted, so the next built-in name's scan
                        // skips rows already placed.
                        k++;
                    }
                }
                // The built-in name is added after the file rows that sort before it. This keeps
                // GlobalCityName and GlobalCityData at equal length with matching indexes.
                GCity.GlobalCityName.Add(GlobalCity[i]);
                GCity.GlobalCityData.Add(GlobalCityData[i]);
            }
            // File rows that sort after the last built-in name are appended at the end.
            for (int j = k; j < GDataTable.Rows.Count; j++)
            {
                // This is the same row-to-string conversion as inside the merge loop, so any
                // change to the layout must be made in both places.
                GCity.GlobalCityName.Add(GDataTable.Rows[j]["Place"].ToString());
                GCity.GlobalCityData.Add(GDataTable.Rows[j]["Code"].ToString() + @"#"
                    + GDataTable.Rows[j]["district"].ToString() + @"#"
                    + GDataTable.Rows[j]["Latitude"].ToString() + @"#"
                    + GDataTable.Rows[j]["Longitude"].ToString() + @"#");
            }
        }
    }
}
