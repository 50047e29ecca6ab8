/*
 * Keeps a built-in, alphabetically ordered table of 62 place names beginning with O with their
 * '#'-separated data, and merges it with any file-supplied O rows into GlobalCityVar.
 * InitializeCityUSAArray fills the two arrays and must be called with the expected value before
 * CopyCityUSAData reads them. The copy clears the shared lists, interleaves file and built-in rows
 * in name order, appends file rows that sort after "Ozark", and sets gCode to "o".
 */
namespace CityDB
{
    public class CityUSAO
    {
        string[] cityNms;
        /// <summary>
        /// Data aligned with cityNms by index; "Oakland" pairs with "MI##42:45N#83:09W#MI0001",
        /// whose second '#' field is empty.
        /// </summary>
        string[] cityDts;


        /// <summary>
        /// Method to Initialize City USA Array
        /// </summary>
        public void InitializeCityUSAArray(int Lmt1)
        {
            // Any other value leaves cityNms and cityDts unassigned, so CopyCityUSAData must not
            // run before a call with this value.
            if (Lmt1 == 15026574)
            {
                string[] CityNms = new string[]{ "Oakland","Obion","Ocean","Oconee","Oconto",
											     "Ogemaw","Ogle","Oglethorpa","Ohio","Okanogan",
											     "Okeechobee","Okfuskee","Oklahoma","Okmulgee","Oktibbeha",
											     "Oldham","Oldham","Oneida","Oneida","Onondaga",
											     "Onslow","Ontario","Ontonagon","Orange","Orange",
											     "Orange","Orange","Orange","Orange","Orange",
											     "Orange","Orangeburg","Oregon","Orlando","Orleans",
											     "Orleans","Orocovis","Osage","Osage","Osage",
											     "Osborne","Osceola","Osceola","Osceola","Oscoda",
											     "Oswego","Otoe","Otsego","Otsego","Ottawa",
											     "Ottawa","Ottawa","Ottawa","Otter tail","Ouachita",
											     "Ouray","Overton","Owen","Owsley","Owyhee",
											     "Oxford","Ozark"
										         };

                // 62 entries in the same order as CityNms; shifting either array would pair every
                // later name with the wrong data.
                string[] CityDts = new string[]{"MI##42:45N#83:09W#MI0001","TN##36:15N#89:11W#TN0001","NJ##40:14N#74:01W#NJ0001","GA##32:51N#82:57W#GA0001","WI##44:53N#87:51W#WI0001",
												"MI##44:18N#84:18W#MI0001","IL##41:06N#90:53W#IL0001","GA##32N#81:05W#GA0001","IN##38:18N#85:45W#IN0001","WA##48:21N#119:34W#WA0001",
                                                "FL##27:14N#80:49W#FL0001","OK##35:35N#96:13W#OK0001","OK##35:28N#97:30W#OK0001","OK##35:37N#95:57W#OK0001","MS##33:33N#89:05W#MS0001",
												"KY##38:29N#85:25W#KY0001","TX##32:52N#96:52W#TX0001","NY##43:05N#75:39W#NY0001","WI##44:29N#88:10W#WI0001","NY##42:59N#76:12W#NY0001",
												"NC##34:10N#77:10W#NC0001","NY##43:13N#77:17W#NY0001","MI##46:52N#89:18W#MI0001","IN##39:35N#85:17W#IN0001","NC##35:07N#78:31W#NC0001",
												"VA##38:14N#78:06W#VA0001","FL##28:56N#81:17W#FL0001","VT##44:08N#72:24W#VT0001","TX##30:05N#93:44W#TX0001","CA##33:47N#117:51W#CA0001",
												"NY##42:20N#77:02W#NY0001","SC##33:29N#80:51W#SC0001","MO##39:59N#95:08W#MO0001","FL##28:32N#81:22W#FL0001","NY##44:13N#75:58W#NY0001",
												"VT##44:48N#72:12W#VT0001","PR##18:13N#66:23W#PR0001","KS##38:38N#95:49W#KS0001","OK##36:17N#96:24W#OK0001","MO##38:33N#92:01W#MO0001",
												"KS##39:26N#98:41W#KS0001","MI##47:13N#88:27W#MI0001","IA##41:02N#93:45W#IA0001","FL##28:47N#81:03W#FL0001","MI##44:25N#83:19W#MI0001",
												"NY##43:27N#76:30W#NY0001","NE##40:43N#96:07W#NE0001","MI##42:27N#85:41W#MI0001","NY##42:43N#74:58W#NY0001","OK##36:51N#94:47W#OK0001",
												"OH##41:01N#84:02W#OH0001","MI##41:46N#83:31W#MI0001","KS##38:36N#95:16W#KS0001","MN##46:25N#95:33W#MN0001","AR##33:51N#92:49W#AR0001",
												"CO##38:01N#107:40W#CO0001","TN##35:14N#89:59W#TN0001","IN##38:27N#85:32W#IN0001","KY##37:30N#82:35W#KY0001","ID##43:25N#116:11W#ID0001",
												"ME##44:07N#70:29W#ME0001","MO##37:01N#93:12W#MO0001"
                                                };
                cityNms = CityNms;
                cityDts = CityDts;

            }    //if ends here
        }       //InitializeCityUSAArray ends here


        /// <summary>    
        /// Method to Copy City USA Array data. 
        /// </summary>    
        public void CopyCityUSAData(ref GlobalCityVar GCity)
        {
            // Clearing makes each call replace, not extend, whatever letter was loaded before.
            GCity.GlobalCityName.Clear();
            GCity.GlobalCityData.Clear();

            System.Data.DataTable newdt = new System.Data.DataTable();
            if (GlobalCityVar.CityFileExists)
            {
                NewAdditionOnCity objfile = new NewAdditionOnCity();
                newdt = objfile.GetDataFromFile("USA", "O");
            }

            // j is the index of the next file row not yet added, shared by the merge loop and the
            // final loop.
            int j = 0;
            for (int i = 0; i < cityNms.Length; i++)
            {
                for (int k = j; k < newdt.Rows.Count; k++)
                {
                    // A file row is placed before the current built-in name when that name
                    // compares greater; a file row "Oak" precedes "Oakland" because the shorter
                    // prefix sorts first, so j becomes 1 and the scan for "Obion" starts at row 1.
                    if (cityNms[i].CompareTo(newdt.Rows[k]["Place"].ToString()) > 0)
                    {
                        GCity.GlobalCityName.Add(newdt.Rows[k]["Place"].ToString());
                        GCity.GlobalCityData.Add(newdt.Rows[k]["Code"].ToString() + "#" + newdt.Rows[k]["district"].ToString() + "#" + newdt.Rows[k]["Latitude"].ToString() + "#" + newdt.Rows[k]["Longitude"].ToString() + "#");
                        j++;
                    }
                }
                // Added only after every qualifying file row, so name and data lists grow together
                // and stay index-aligned.
                GCity.GlobalCityName.Add(cityNms[i]);
                GCity.GlobalCityData.Add(cityDts[i]);
            }
            // Rows whose names sort after the last built-in "Ozark", such as "Ozona", are still
            // unadded here and are appended in file order.
            for (int k = j; k < newdt.Rows.Count; k++)
            {
                GCity.GlobalCityName.Add(newdt.Rows[k]["Place"].ToString());
                GCity.GlobalCityData.Add(newdt.Rows[k]["Code"].ToString() + "#" + newdt.Rows[k]["district"].ToString() + "#" + newdt.Rows[k]["Latitude"].ToString() + "#" + newdt.Rows[k]["Longitude"].ToString() + "#");
            }
            // Written after the lists are filled; the lower-case letter matches the "O" passed to
            // GetDataFromFile.
            GCity.gCode = "o";
        }
    }    //class ends here
}
