/*
 * Supplies built-in place names and coordinates for a few country codes, and merges them with
 * places read from a file into shared global lists. InitializeCityUArray picks one country's pair
 * of parallel arrays and records its code. CopyCityUData must run after it, because it reads those
 * arrays and that code. CopyCityUData clears the global name and data lists, loads extra rows for
 * the same country when a city file exists, and interleaves them with the built-in entries by
 * name, so the two global lists stay index-aligned.
 */
using System;
using System.Data;

namespace CityDB
{
    public class CityU
    {
        /// <summary>
        /// Built-in place names for the current country, listed in ascending name order, which the
        /// merge in CopyCityUData relies on. The name at index i pairs with LatLongArray[i].
        /// </summary>
        private string[] CityUArray;
        /// <summary>
        /// Coordinates in the form "##lat#lon#", such as "##57:09N#2:06W#": degrees with optional
        /// minutes and a hemisphere letter. The two leading empty fields line up with the code and
        /// district fields of file rows, so every GlobalCityData entry splits on '#' into the same
        /// positions.
        /// </summary>
        private string[] LatLongArray;
        /// <summary>
        /// Country code from the last InitializeCityUArray call that passed the Lmt1 check.
        /// CopyCityUData uses it to look up file rows for the same country.
        /// </summary>
        private string ThisCountryCode;

        public void InitializeCityUArray(String MyCountryCode, int Lmt1)
        {
            // Any other Lmt1 returns before ThisCountryCode or either array is touched, so earlier
            // state is kept.
            if (Lmt1 != 15026574)
                return;
            ThisCountryCode = MyCountryCode;
            // Codes are matched exactly, including case and any trailing period, e.g. "U.K." or
            // "Ugan". Each case must keep both arrays the same length and in the same order,
            // because CopyCityUData reads LatLongArray[i] for every name index i.
            switch (MyCountryCode)
            {
                case "U.K.":
                    // A repeated name such as "Tay" stays as two entries, each with its own
                    // coordinates.
                    CityUArray = new string[]
                        {
                        "Aberdeen","Arran Is.","Avon","Bala L.","Bann","Barnet","Barra Is.","Basildon",
                        "Belfast","Ben Macdui.Mt.","Ben Nevis Mt.","Berkshire","Bermuda","Bexley","Birkenhead",
                        "Birmingham","Blackpool","Bournemouth","Bradford","Brighton","Bristol","Bromley",
                        "Cambrian Mts.","Cambridge","Canna I.","Cardiff","Carlisle","Carn Eige","Channel Is."
                        ,"Cheviot Hills","Chiltern Hills","Clyde","Coll I.","Colonsay I.","Cotswold Hills","Coventry",
                        "Croydon","Cuillin Hills","Dartmoor","Dee","Derby","Derwent","Don","Dover","Dudley",
                        "Dundee","Durham","East Kilbride","Eastbourne","Eden","Edinburgh","Eigg I.",
                        "England","Exe","Fife Ness","Flannan Is.","Forth","Glasgow","Gloucester","Greenock",
                        "Greenwich","Gt.Ouse","Harrow","Hartlepool","Hilingdon","Hoy I.","Hull","Ipswich","Islay I",
                        "Isle of Man","Jura I","Kintyre","Lands End","Leeds","Leicester","Lewis I.","Little Minch",
                        "Liverpool","Lizard Point","Lochnagar","Lomond L.","London","Lorn","Mainland I.",
                        "Manchester","Middlesbrough","Moray Firth","Mulli","Neagh L.","Nene","Ness L.","Newcastle",
                        "Newport","North Downs","North Foreland","North Minch","North Uist I.","Northwest Highlands"
                        ,"Norwich","Orkney Is.","Pennine Chain","Peterborough","Plymouth","Poole","Portland Bill",
                        "Portsmouth","Preston","Reading","Redhill","Rhum I.","Rousay I.","Scotland","Severn",
                        "Sheffield","Shetland Is.","Shin L.","Shrewsburg","Skye I.","Sleat","Solway Firth",
                        "South Downs","South Shields","South Uist I.","Southampton","Southend-On-Sea",
                        "Southern Uplands","Spey","Spurn Hd.","St. Catherins Pt.","St. Georges Channel",
                        "Stockton-on-Tees","Stoke-on-Trent","Stroud","Swansea","Tamar","Tarbat Ness","Tay","Tay",
                        "Tay L.","Tees","Tiree I.","Trent","Tweed","Tyne","Wales","Warminster","Western Is.",
                        "Westray I.","Wharfe","Wight","Witham","Wolverhampton","Wrath C."};

                    LatLongArray = new string[]
                        {
                         "##57:09N#2:06W#","##55:34N#5:12W#","##52N#2:09W#","##52:53N#3:38W#","##55:10N#6:34W#",
	                     "##51:37N#0:15W#","##57N#7:30W#","##51:34N#0:29E#","##54:35N#5:56W#","##57:04N#3:40W#",
	                     "##56:48N#5W#","##51:30N#0:5W#","##32:45N#65W#","##51:26N#0:10E#","##53:24N#3:01W#",
	                     "##52:30N#1:50W#","##53:48N#3:03W#","##50:43N#1:53W#","##53:47N#1:45W#","##50:50N#0:09W#",
	                     "##51:26N#2:35W#","##51:20N#0:05E#","##52:25N#3:52W#","##52:13N#0:08E#","##57:03N#6:33W#",
	                     "##51:28N#3:11W#","##54:54N#2:55W#","##57:17N#5:09W#","##49:30N#2:40W#","##55:20N#2:30W#",
	                     "##51:44N#0:42W#","##55:20N#5W#","##56:40N#6:35W#","##56:04N#6:12W#","##51:42N#2:10W#",
	                     "##52:25N#1:31W#","##51:18N#0:05W#","##57:14N#6:15W#","##50:36N#4W#","##53:15N#3:07W#",
	                     "##52:55N#1:28W#","##54:58N#1:40W#","##57:14N#2:05W#","##51:07N#1:19E#","##52:30N#2:05W#",
	                     "##56:29N#3W#","##54:47N#1:34W#","##55:46N#4:10W#","##50:46N#0:18W#","##54:57N#3:02W#",
	                     "##55:57N#3:12W#","##56:54N#6:10W#","##54N#2W#","##50:38N#3:27W#","##56:13N#3:02W#",
	                     "##58:09N#7:52W#","##56:05N#2:55W#","##55:52N#4:14W#","##51:52N#2:15W#","##55:57N#4:46W#",
	                     "##51:28N#0E#","##52:47N#0:22W#","##51:35N#0:15W#","##54:42N#1:11W#","##51:33N#0:29W#",
	                     "##58:50N#3:15W#","##53:45N#0:20W#","##52:04N#1:09E#","##55:46N#6:10W#","##54:15N#4:30W#",
	                     "##56N#5:50W#","##55:17N#5:04W#","##50:04N#5:43W#","##53:48N#1:34W#","##52:39N#1:09W#",
	                     "##58:10N#6:40W#","##57:35N#6:45W#","##53:25N#3W#","##49:57N#5:11W#","##56:57N#3:14W#",
	                     "##56:08N#4:38W#","##51:30N#0:05W#","##56:20N#5:40W#","##59N#3:10W#","##53:30N#2:15W#",
	                     "##54:35N#1:14W#","##57:50N#3:30W#","##56:27N#6W#","##54:35N#6:25W#","##52:38N#0:13E#",
	                     "##57:15N#4:30W#","##54:13N#5:54W#","##51:35N#3W#","##51:17N#0:30E#","##51:22N#1:28E#",
	                     "##58:05N#5:55W#","##57:40N#7:15W#","##57:35N#5:02W#","##52:38N#1:17E#","##59N#3W#",
	                     "##54:50N#2:20W#","##52:35N#00:15W#","##50:23N#4:09W#","##50:42N#1:58W#","##50:31N#2:27W#",
	                     "##50:48N#1:06W#","##53:46N#2:42W#","##51:27N#0:57W#","##51:14N#0:11W#","##57N#6:20W#",
	                     "##59:10N#3:02W#","##57N#5W#","##51:35N#2:38W#","##53:23N#1:28W#","##60:30N#1:30W#",
	                     "##58:07N#4:30W#","##52:43N#2:45W#","##57:15N#6:10W#","##57:05N#5:47W#","##54:45N#3:38W#",
	                     "##50:53N#0:10W#","##54:59N#1:26W#","##57:20N#7:01W#","##50:54N#1:23W#","##51:32N#0:42E#",
	                     "##55:30N#3:03W#","##57:26N#3:25W#","##53:34N#0:08E#","##50:34N#1:18W#","##51:21N#0:27W#",
	                     "##54:34N#1:20W#","##53:01N#2:11W#","##51:45N#2:12W#","##51:37N#3:57W#","##50:33N#4:15W#",
	                     "##57:52N#3:48W#","##56:25N#3:08W#","##56:37N#3:38W#","##56:30N#4:10W#","##54:36N#1:25W#",
	                     "##56:31N#6:55W#","##53:33N#0:44W#","##55:42N#2:10W#","##54:55N#1:35W#","##52N#4W#",
	                     "##51:13N#2:12W#","##57:30N#7:10W#","##59:18N#3W#","##53:55N#1:30W#","##50:40N#1:20W#",
	                     "##53:03N#0:08W#","##52:35N#2:06W#","##58:38N#5W#"};

                    break;
                case "UAE.":

                    CityUArray = new string[] { "Abu Dhabi", "Buraimi", "Dubai" };

                    LatLongArray = new string[] {"##24:28N#54:36E#",
                                                 "##24:15N#55:43E#",
                                                 "##25:18N#55:20E#"};
                    break;
                case "Ugan":

                    CityUArray = new string[] { "Kampala" };

                    LatLongArray = new string[] { "##0:20N#32:30E#" };

                    break;
                case "Ukr.":
                    // "Kiev" appears twice with different coordinates, so both become separate
                    // entries in the merged lists.
                    CityUArray = new string[] {"Bug","Crimea","Dnepr", "Dnepropetrovsk","Kerch","Kharkov","Kherson",
                                               "Kiev","Kiev","Lugansk","Odessa","Sevastopol","Simferopol",
                                               "Sumy","Vinnitsa","Zhitomir"};

                    LatLongArray = new string[] {"##46:59N#31:58E#","##45N#34E#","##46:30N#32:18E#","##48:30N#35E#",
	                                             "##45:22N#36:27E#","##49:58N#36:20E#","##46:35N#32:35E#",
	                                             "##50:30N#30:28E#","##50:26N#30:31E#","##48:35N#39:20E#",
	                                             "##46:30N#30:45E#","##44:35N#33:30E#","##44:55N#34:03E#",
	                                             "##50:55N#34:49E#","##49:15N#28:30E#","##50:20N#28:40E#"};

                    break;
                case "Uru.":
                    CityUArray = new string[] {"Artigas","Mercedes","Montevideo","Paysandu","Rivera",
                                               "Rocha","Salto"};
                    LatLongArray = new string[]{"##30:20S#56:30W#","##33:12S#58W#","##34:50S#56:11W#",
	                                            "##32:19S#58:08W#","##31S#55:50W#","##34:30S#54:25W#",
	                                            "##31:27S#57:50W#"};
                    break;
                case "USA.":
                    CityUArray = new string[] { "Anvers ls.", "Caroline Is.", "Horlick Mts", "Koror",
                                                "Marshall Is.", "Palau Is.", "Truk", "Yap" };
                    LatLongArray = new string[]{"##64:30S#63:40W#","##8N#150E#","##84S#102W#","##7:20N#134:28E#",
	                                            "##9N#171E#","##7:30N#134:30E#","##7:25N#151:46E#","##9:30N#138:10E#"};
                    break;
                // This code has no trailing period, so callers must pass "UMI" exactly as written.
                case "UMI":
                    CityUArray = new string[] { "Wake Island" };
                    LatLongArray = new string[] { "##19:18N#166:38E#" };
                    break;
                case "Uzbe":
                    CityUArray = new string[] { "Kyzyl Kum", "Nukus", "Samarkand", "Tashkent" };
                    LatLongArray = new string[]{"##42:30N#65E#","##42:28N#59:07E#","##39:20N#66:57E#",
	                                            "##41:20N#69:10E#"};
                    break;
                // An unlisted code sets ThisCountryCode but leaves both arrays as they were, which
                // is null on a fresh instance.
                default:
                    break;
            }

        }

        /// <summary>
        /// Rebuilds GCity's name and data lists from the current arrays plus any file rows for
        /// ThisCountryCode. Names and data are always added in pairs, so GlobalCityName[n] and
        /// GlobalCityData[n] describe the same place.
        /// </summary>
        public void CopyCityUData(ref GlobalCityVar GCity)
        {
            // Both lists are cleared first, so a repeated call replaces their contents rather than
            // appending to them.
            GCity.GlobalCityName.Clear();
            GCity.GlobalCityData.Clear();

            // Without a city file the table stays empty. Both row loops then run zero times, and
            // only the built-in entries are copied.
            DataTable dt = new DataTable();
            if (GlobalCityVar.CityFileExists)
            {
                NewAdditionOnCity cty = new NewAdditionOnCity();
                // The returned table is read by the column names Place, Code, district, Latitude
                // and Longitude.
                dt = cty.GetDataFromFile(ThisCountryCode);
            }

            // j counts the file rows already emitted. Rows before index j are not visited again.
            int j = 0;

            for (int i = 0; i < CityUArray.Length; i++)
            {
                // Before each built-in name, the remaining file rows whose Place sorts before it
                // (culture-sensitive CompareTo) are emitted. The rows must come in ascending Place
                // order, because j advances once per emitted row rather than following k. A row
                // equal to a built-in name is not emitted here, so it lands after that name.
                // Example: with built-ins Avon and Bala L. and rows Ayr and Zeal, nothing comes
                // before Avon, Ayr is emitted ahead of Bala L. (j becomes 1), and Zeal is left for
                // the final loop.
                for (int k = j; k < dt.Rows.Count; k++)
                    if (CityUArray[i].CompareTo(dt.Rows[k]["Place"].ToString()) > 0)
                    {
                        GCity.GlobalCityName.Add(dt.Rows[k]["Place"].ToString());
                        // File entries are stored as code#district#lat#lon#, the same four-field
                        // shape as the built-in coordinate strings.
                        GCity.GlobalCityData.Add(dt.Rows[k]["Code"].ToString() + "#" + dt.Rows[k]["district"].ToString() +
                            "#" + dt.Rows[k]["Latitude"].ToString() + "#" + dt.Rows[k]["Longitude"].ToString() + "#");
                        j++;
                    }

                // The built-in entry follows every file row that sorted before it.
                GCity.GlobalCityName.Add(CityUArray[i]);
                GCity.GlobalCityData.Add(LatLongArray[i]);
            }

            // User rows that sort after the last built-in name are added at the end.
            for (int k = j; k < dt.Rows.Count; k++)
            {
                // These entries use the same code#district#lat#lon# format. With an empty table, j
                // and Rows.Count are both 0 and nothing is added.
                GCity.GlobalCityName.Add(dt.Rows[k]["Place"].ToString());
                GCity.GlobalCityData.Add(dt.Rows[k]["Code"].ToString() + "#" + dt.Rows[k]["district"].ToString() +
                    "#" + dt.Rows[k]["Latitude"].ToString() + "#" + dt.Rows[k]["Longitude"].ToString() + "#");
            }
        }

    }
}
