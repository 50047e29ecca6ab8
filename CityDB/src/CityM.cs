/*
 * Holds a built-in list of place names and their latitude/longitude strings for one four-character
 * country code, then merges that list with any rows for the same code from a city file into the
 * two shared lists of a GlobalCityVar. InitializeCityMArray must run first: it records the code
 * and fills the paired name and coordinate arrays, which CopyCityMData later reads along with the
 * stored code. The merge walks the built-in names in order and inserts file rows whose Place sorts
 * before each name, so both sources end up in one name list with a parallel data list.
 */
using System;

namespace CityDB
{
    /// <summary>
    /// One instance holds the data of a single country; calling InitializeCityMArray again with
    /// another matching code replaces the arrays and the stored code.
    /// </summary>
    public class CityM
    {
        string[] MCountry;
        /// <summary>
        /// Coordinates in the same "#"-separated layout that CopyCityMData builds for file rows
        /// (Code#district#Latitude#Longitude#), but with the first two fields empty. For example,
        /// "##22:14N#113:35E#" splits into an empty code, an empty district, latitude "22:14N" and
        /// longitude "113:35E". Some values omit the minutes, such as "##7N#170E#".
        /// </summary>
        string[] MCountryLatLng;

        /// <summary>
        /// Code from the last accepted InitializeCityMArray call; CopyCityMData passes it to the
        /// file reader to select that country's rows.
        /// </summary>
        string CCode;

        public CityM()
        {
        }

        /// <summary>
        /// Selects the built-in arrays by comparing MyCountryCode with a fixed set of
        /// four-character codes, each in its own if block. Because the codes differ, at most one
        /// block runs. An unlisted code still sets CCode but leaves both arrays as they were, which
        /// is null on a fresh instance.
        /// </summary>
        public void InitializeCityMArray(string MyCountryCode, int Lmt1)
        {
            // Any other Lmt1 value makes the whole call do nothing, so CCode and both arrays keep
            // their previous values.
            if (Lmt1 != 15026574)
            {
                return;
            }

            // This is stored before the match checks, so it is set even when no block below
            // matches.
            CCode = MyCountryCode;

            if (MyCountryCode == "Mac.")
            {
                MCountry = new string[] { "Macau" };

                MCountryLatLng = new string[] { "##22:14N#113:35E#" };
            }

            if (MyCountryCode == "Mace")
            {
                MCountry = new string[] { "Bitola", "Kumanovo", "Skopje" };

                MCountryLatLng = new string[] { "##41:05N#21:10E#", "##42:09N#21:42E#", "##42:01N#21:32E#" };
            }

            if (MyCountryCode == "Mad.")
            {
                MCountry = new string[] { "Ambre D C.", "Antananarivo", "Antsiranana", "Fianarantsoa", "Mahajanga", "Ste-Marie", "Tananarive", "Toamasina" };

                MCountryLatLng = new string[] { "##11:58S#49:14E#", "##18:56S#47:31E#", "##12:26S#49:28E#", "##21:26S#47:05E#", "##15:43S#46:19E#", "##25:36S#45:08E#", "##18:56S#47:31E#", "##18:15S#49:41E#" };
            }

            if (MyCountryCode == "Made")
            {
                MCountry = new string[] { "Funchal" };

                MCountryLatLng = new string[] { "##32:39N#16:55W#" };
            }

            if (MyCountryCode == "Maf.")
            {
                MCountry = new string[] { "Saint Martin" };

                MCountryLatLng = new string[] { "##18:04N#63:03W#" };
            }

            if (MyCountryCode == "Mal.")
            {
                MCountry = new string[] { "Alor Setar", "Banggi", "Cukai", "George Town", "Ipoh", "Johor Baharu", "Kapuas Hulu Ra.", "Keluang", "Kinabalu Mt.", "Kota Baharu", "Kota Kinabalu", "Kuala Dungan", "Kuala Lumpur", "Kuala Selangor", "Kuala Terengganu", "Kuantan", "Kucing", "Kudat", "Malaka", "Miri", "Peninsular", "Pinang", "Rejang", "Sabah", "Sandakan", "Sarawak", "Sibu", "Simanggang", "Taiping", "Tama Abu Ra.", "Weston" };

                MCountryLatLng = new string[] { "##6:7N#100:22E#", "##7:50N#117E#", "##4:16N#103:26E#", "##5:25N#100:15E#", "##4:35N#101:05E#", "##1:28N#103:46E#", "##1:30N#113:30E#", "##2:03N#103:18E#", "##6N#116E#", "##6:07N#102:14E#", "##6N#116:04E#", "##4:45N#103:25E#", "##3:09N#101:41E#", "##3:20N#101:15E#", "##5:20N#103:08E#", "##3:49N#103:20E#", "##1:33N#110:25E#", "##6:55N#116:55E#", "##2:12N#102:15E#", "##4:18N#114E#", "##4N#102E#", "##5:25N#100:15E#", "##2:30N#113:30E#", "##6N#117E#", "##5:53N#118:10E#", "##2N#113E#", "##2:18N#111:49E#", "##1:10N#111:32E#", "##4:51N#100:44E#", "##3:10N#115E#", "##5:10N#115:35E#" };
            }

            if (MyCountryCode == "Mald")
            {
                MCountry = new string[] { "Faaf", "Gan", "Hulule", "Male" };

                MCountryLatLng = new string[] { "##04:02N#74:52E#", "##00:41S#73:09E#", "##04:52N#74:52E#", "##03:20N#73:20E#" };
            }

            if (MyCountryCode == "Mali")
            {
               MCountry = new string[] { "Bamako", "Gao", "Kayes", "Mopti", "Timbuktu" };

                MCountryLatLng = new string[] { "##12:34N#7:55W#", "##16:10N#0:05W#", "##14:25N#11:30W#", "##14:30N#4W#", "##16:49N#2:59W#" };
            }

            if (MyCountryCode == "Malt")
            {
                MCountry = new string[] { "Malta", "Valetta", "Valletta" };

                MCountryLatLng = new string[] { "##36:01N#14E#", "##35:54N#14:30E#", "##35:54N#14:30E#" };
            }

            if (MyCountryCode == "Mars")
            {
                MCountry = new string[] { "Dalap Vliga Darrit" };

                MCountryLatLng = new string[] { "##7N#170E#" };
            }

            if (MyCountryCode == "Mart")
            {
                MCountry = new string[] { "Fort de France" };

                MCountryLatLng = new string[] { "##14:36N#61:02W#" };
            }

            if (MyCountryCode == "Maur")
            {
                MCountry = new string[] { "Atar", "Bir Mogrein", "Blanc", "Fderik", "Kaedi", "Nema", "Nouakchott", "Zouerate" };

                MCountryLatLng = new string[] { "##20:30N#13:05W#", "##25:10N#11:25W#", "##20:50N#17W#", "##22:40N#12:41W#", "##16:09N#13:28W#", "##16:37N#7:15W#", "##18:09N#15:58W#", "##22:35N#12:30W#" };
            }

            if (MyCountryCode == "Maus")
            {
                MCountry = new string[] { "Pamplemousses", "Port Louis" };

                MCountryLatLng = new string[] { "##20:6S#57:34E#", "##20:9S#57:30E#" };
            }

            if (MyCountryCode == "Mayo")
            {
                MCountry = new string[] { "Dzaoudzi" };

                MCountryLatLng = new string[] { "##12:48S#45:18E#" };
            }

            if (MyCountryCode == "Mel.")
            {
                MCountry = new string[] { "Melila" };

                MCountryLatLng = new string[] { "##35:20N#3W#" };
            }

            if (MyCountryCode == "Mex.")
            {
                MCountry = new string[] { "Aguascalientes", "Catoche C.", "Chihuahua", "Chilpancingo", "Citlaltepeti", "Ciudad Victoria", "Cludad Juarez", "Culiacan", "Frontera", "Guadalajara", "Guadalajara", "Hermositio", "Jalapa Enriquez", "Lower California", "Macuspana", "Merida", "Mexico", "Mexico City", "Monterrey", "Morelia", "Oaxaca", "Popocatepett", "Puebla", "Puerto Morelos", "Revilla Gigedo Is.", "Saltillo", "San Lucas C.", "San Luis Potosi", "Sierra Madre", "Temax", "Yucatan Penin." };

                MCountryLatLng = new string[] { "##21:53N#102:18W#", "##21:40N#87W#", "##28:40N#106:03W#", "##17:33N#99:30W#", "##19N#97:20W#", "##23:43N#99:10W#", "##31:42N#106:29W#", "##24:50N#107:23W#", "##18:37N#92:38W#", "##20:40N#103:20W#", "##20:40N#103:20W#", "##29:15N#110:59W#", "##19:32N#96:56W#", "##31:10N#115:12W#", "##17:46N#92:36W#", "##20:59N#89:39W#", "##19:20N#99:10W#", "##19:24N#99:9W#", "##25:40N#100:30W#", "##19:40N#101:11W#", "##17:05N#96:41W#", "##19:10N#98:40W#", "##19:03N#98:12W#", "##20:51N#86:53W#", "##18:40N#112W#", "##25:30N#101W#", "##22:50N#110W#", "##22:09N#100:59W#", "##16N#93W#", "##21:09N#88:56W#", "##19:30N#89W#" };
            }

            if (MyCountryCode == "Mol.")
            {
                MCountry = new string[] { "Kishinev" };

                MCountryLatLng = new string[] { "##47N#28:50E#" };
            }

            if (MyCountryCode == "Mon.")
            {
                MCountry = new string[] { "Monaco" };

                MCountryLatLng = new string[] { "##43:46N#7:23E#" };
            }

            if (MyCountryCode == "Mont")
            {
                MCountry = new string[] { "Montserrat" };

                MCountryLatLng = new string[] { "##16:44N#62:11W#" };
            }

            if (MyCountryCode == "Mong")
            {
                MCountry = new string[] { "Arvayheer", "Bulgan", "Choybalsan", "Dalandzadgad", "Darkhan", "Doroo Nuur", "Dzamin Uud", "Dzuumcod", "Hangayn Nuruu", "Har us Nuur", "Hatgal", "Hentiyn Nuruu", "Hovd", "Hovsgol", "Hyargas Nuur", "Kerulen", "Kyakhta", "Mandalgovi", "Olgiy", "Ondorhaan", "Saynshand", "Ulaangom", "Ulan Bator", "Uvs Nuur" };

                MCountryLatLng = new string[] { "##46:15N#102:48E#", "##48:45N#103:34E#", "##48:04N#114:30E#", "##43:27N#104:30E#", "##49:29N#105:55E#", "##47:40N#93:30E#", "##43:43N#111:54E#", "##47:02N#106:04E#", "##47:30N#100E#", "##48N#92:10E#", "##50:26N#100:09E#", "##48:30N#108:30E#", "##48:02N#91:37E#", "##51N#100:30E#", "##49:12N#93:34E#", "##48:48N#117E#", "##50:30N#106:25E#", "##45:46N#106:16E#", "##48:58N#90:04E#", "##47:19N#110:39E#", "##44:55N#110:11E#", "##49:58N#92:02E#", "##47:55N#106:53E#", "##50:20N#92:45E#" };
            }

            if (MyCountryCode == "Mne.")
            {
                MCountry = new string[] { "Podgorica" };

                MCountryLatLng = new string[] { "##42:26N#19:16E#" };
            }

            if (MyCountryCode == "Mor.")
            {
                MCountry = new string[] { "Casablanca", "Fes", "High Atlas", "Marrakesh", "Meknes", "Rabat", "Safi", "Sale", "Tangier", "Toubkal Mt." };

                MCountryLatLng = new string[] { "##33:36N#7:36W#", "##34N#5W#", "##32:30N#5W#", "##31:09N#8W#", "##33:57N#5:33W#", "##34:02N#6:48W#", "##32:18N#9:20W#", "##34:03N#6:48W#", "##35:50N#5:49W#", "##31N#8W#" };
            }

            if (MyCountryCode == "Moz.")
            {
                MCountry = new string[] { "Beira", "Limpopo", "Maputo", "Mozambique", "Nampula" };

                MCountryLatLng = new string[] { "##19:50S#34:52E#", "##25:15S#33:30E#", "##25:58S#32:32E#", "##15:3S#40:42E#", "##15:06S#39:15E#" };
            }

            if (MyCountryCode == "Mwi.")
            {
                MCountry = new string[] { "Blantyre", "Lilongwe" };

                MCountryLatLng = new string[] { "##15:45S#35E#", "##14S#33:48E#" };
            }

            // This is the last listed code, and no default branch follows it.
            if (MyCountryCode == "Myan")
            {
                MCountry = new string[] { "Arakan Yoma", "Bassein", "Bhamo", "Chaukan Pass", "Chedube I.", "Gwa", "Haka", "Henzada", "Homatin", "Hpungan Pass", "Insein", "Irrawaddy", "Kaladan", "Kalagauk I.", "Keng Tung", "Kumon Bum", "Lashio", "Letpadan", "Loi-Kaw", "Magwe", "Mandalay", "Maungdaw", "Meiktila", "Mergui", "Mergui Arch.", "Mong Ton", "Monywa", "Moscos Is.", "Moulmein", "Mouths thelrrawaddy", "Myanaung", "Myingyan", "Myitkyina", "Namtu", "Negrais C.", "Pegu", "Pegu Yoma", "Prome", "Pyapon", "Pyinmana", "Ramree I.", "Sagaing", "Salween", "Sandoway", "Shingbwiyang", "Shwebo", "Shweli", "Sittwe", "Taungdwingyi", "Taunggyi", "Tavoy", "Thala Pass", "Thaton", "Thayetmyo", "Toungoo", "Yamethin", "Yangon" };

                MCountryLatLng = new string[] { "##20N#94:40E#", "##16:45N#94:30E#", "##24:15N#97:15E#", "##27:08N#97:10E#", "##18:45N#93:40E#", "##17:30N#94:40E#", "##22:39N#93:37E#", "##17:38N#95:26E#", "##24:55N#95E#", "##27:30N#96:55E#", "##17:15N#96E#", "##15:50N#95:06E#", "##21:30N#92:45E#", "##15:33N#97:35E#", "##21N#99:30E#", "##26:30N#97:15E#", "##22:56N#97:45E#", "##17:45N#96E#", "##19:40N#97:17E#", "##20:10N#95E#", "##22N#96:04E#", "##20:50N#92:35E#", "##21N#96E#", "##12:30N#98:35E#", "##11:30N#97:30E#", "##20:25N#98:45E#", "##22:07N#95:11E#", "##14N#97:30E#", "##16:30N#97:40E#", "##15:03N#94E#", "##18:25N#95:10E#", "##21:30N#95:30E#", "##25:24N#97:26E#", "##23:05N#97:28E#", "##16N#94:30E#", "##17:20N#96:29E#", "##19N#96E#", "##18:49N#95:13E#", "##16:05N#95:50E#", "##19:45N#96:20E#", "##19N#94E#", "##23:30N#95:30E#", "##16:31N#97:37E#", "##18:20N#94:30E#", "##26:41N#96:13E#", "##22:30N#95:45E#", "##23:45N#96:45E#", "##20:18N#92:45E#", "##20:01N#95:40E#", "##20:50N#97E#", "##14:02N#98:12E#", "##28:25N#97:23E#", "##16:55N#97:22E#", "##19:20N#95:18E#", "##19N#96:30E#", "##20:29N#96:18E#", "##16:45N#96:20E#" };
            }
        }

        /// <summary>
        /// Rebuilds GCity's two lists from scratch. For each built-in name it first adds every
        /// not-yet-copied file row whose Place compares lower, then adds the name itself; any file
        /// rows left over go at the end. Example for "Mace" with one file row "Ohrid": Bitola and
        /// Kumanovo compare lower than Ohrid, so they are added without it. Ohrid is then added
        /// before Skopje because "Skopje" compares higher. The result is alphabetical when both
        /// inputs are sorted by name.
        /// </summary>
        public void CopyCityMData(ref GlobalCityVar GCity)
        {
            // Both lists are cleared together so that entry N of GlobalCityName keeps matching
            // entry N of GlobalCityData.
            GCity.GlobalCityName.Clear();

            GCity.GlobalCityData.Clear();

            

            // With no city file this empty table stays in use, and its zero rows make both row
            // loops skip, so only built-in entries are copied.
            System.Data.DataTable DT = new System.Data.DataTable();

            // CityFileExists is a static flag on GlobalCityVar, read here rather than from the
            // passed GCity.
            if (GlobalCityVar.CityFileExists == true)
            {
                NewAdditionOnCity NA = new NewAdditionOnCity();

                // The columns read below (Place, Code, district, Latitude, Longitude) must exist
                // in the returned table, because indexing a DataRow by a missing column name
                // throws.
                DT = NA.GetDataFromFile(CCode);
            }

            // Index of the first file row not yet copied. It is shared by the inner loop and the
            // trailing loop so that copied rows are not scanned again.
            int RowSelect = 0;

            for (int I = 0; I < this.MCountry.Length; I++)
            {
                // Starts at RowSelect so that rows already placed before an earlier name are not
                // compared again.
                for (int R = RowSelect; R < DT.Rows.Count; R++)
                {
                    // String.CompareTo is culture-sensitive, so the order follows the current
                    // culture rather than ordinal character codes. A file row whose Place equals
                    // the built-in name compares as 0 and is not added before it.
                    if (this.MCountry[I].CompareTo(DT.Rows[R]["Place"].ToString()) > 0)
                    {
                        GCity.GlobalCityName.Add(DT.Rows[R]["Place"].ToString());

                        // Builds the same Code#district#Latitude#Longitude# layout as the built-in
                        // coordinate strings, so both kinds of entry share one format in
                        // GlobalCityData.
                        GCity.GlobalCityData.Add(DT.Rows[R]["Code"].ToString() + "#" + DT.Rows[R]["district"].ToString() + "#" + DT.Rows[R]["Latitude"].ToString() + "#" + DT.Rows[R]["Longitude"].ToString() + "#");
                        // Advances once per added row, which skips exactly the copied rows when
                        // the table is sorted by Place.
                        RowSelect++;
                    }
                }

                // Each built-in name is added once per pass of the outer loop, after the file rows
                // that sort before it.
                GCity.GlobalCityName.Add(this.MCountry[I]);

                // Read by the same index I, so MCountryLatLng must have at least as many entries
                // as MCountry.
                GCity.GlobalCityData.Add(this.MCountryLatLng[I]);
            }

            // File rows that sort after the last built-in name are added at the end.
            for (int R = RowSelect; R < DT.Rows.Count; R++)
            {
                // A row reaches this loop when no built-in name compared higher than it, and such
                // rows are added in table order.
                GCity.GlobalCityName.Add(DT.Rows[R]["Place"].ToString());

                GCity.GlobalCityData.Add(DT.Rows[R]["Code"].ToString() + "#" + DT.Rows[R]["district"].ToString() + "#" + DT.Rows[R]["Latitude"].ToString() + "#" + DT.Rows[R]["Longitude"].ToString() + "#");
            }
        }
    }
}
