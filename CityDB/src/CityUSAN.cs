/*
 * Holds a fixed, alphabetically ordered list of place names beginning with N and a parallel list
 * of '#'-separated data strings, and copies both into a shared GlobalCityVar.
 * InitializeCityUSAArray must run first with the expected argument, since it alone fills the
 * fields that CopyCityUSAData reads. The copy clears the target lists, reads extra "N" rows from a
 * file when one exists, merges them in name order and sets gCode to "n".
 */
namespace CityDB
{
    public class CityUSAN
    {
        /// <summary>
        /// Ascending names whose index i pairs with cityDts[i]; names may repeat, such as the six
        /// "Newton" entries, each with its own data.
        /// </summary>
        string[] cityNms;
        string[] cityDts;

        /// <summary>
        /// Method to Initialize City USA Array
        /// </summary>
        public void InitializeCityUSAArray(int Lmt1)
        {
            // Only this exact value fills the arrays; with any other value both fields stay
            // unassigned and CopyCityUSAData, which reads cityNms.Length, cannot run.
            if (Lmt1 == 15026574)
            {
                string[] CityNms = new string[]{ "Nacogdoches","Naguabo","Nantucket","Napa","Naples",
											     "Naranjito","Nash","Nassau","Nassau","Natchitoches",
											     "Natrona","Navajo","Navarro","Nelson","Nelson",
											     "Nemaha","Nemaha","Neosho","Neshoba","Ness",
											     "Nevada","New castle","New haven","New Jersey","New kent",
											     "New london","New madrid","New york","Newaygo","Newberry",
											     "Newport","Newport news","Newton","Newton","Newton",
											     "Newton","Newton","Newton","Nez perce","Niagara",
											     "Nicholas","Nicollet","Niobrara","Noble","Noble",
											     "Noble","Nodaway","Nolan","Nome","Norfolk",
											     "Norfolk","North slope","Northampton","Northampton","Northumberland",
											     "Norton","Norton","Nottoway","Nowata","Noxubee",
											     "Nueces"
										         };

                // Must keep the same length and order as CityNms, 61 entries each, because
                // CopyCityUSAData reads both with the same index.
                string[] CityDts = new string[]{"TX##31:36N#94:39W#TX0001","PR##18:12N#65:44W#PR0001","MA##41:17N#70:06W#MA0001","CA##38:17N#122:17W#CA0001","FL##26:9N#81:48W#",
												"PR##18:18N#66:14W#PR0001","NC##35:58N#77:57W#NC0001","FL##30:34N#81:31W#FL0001","NY##42:30N#73:36W#NY0001","LA##31:45N#93:05W#LA0001",
												"WY##43:01N#106:48W#WY0001","AZ##35:07N#109:32W#AZ0001","TX##31:59N#96:22W#TX0001","KY##37:19N#87:03W#KY0001","VA##36:34N#78:42W#VA0001",
												"KS##39:57N#96:04W#KS0001","NE##40:20N#95:40W#NE0001","KS##38N#95:33W#KS0001","MS##32:37N#89:08W#MS0001","KS##38:27N#99:54W#KS0001",
												"CA##39:19N#120:59W#CA0001","DE##39:39N#75:34W#DE0001","CT##41:18N#72:55W#CT0001","NJ##40:50N#74:6W#NJ0001","VA##37:31N#76:58W#VA0001",
												"CT##41:21N#72:06W#CT0001","MO##36:35N#89:31W#MO0001","NY##40:42N#74W#NY0001","MI##43:25N#85:48W#MI0001","SC##34:16N#81:37W#SC0001",
												"RI##41:29N#71:18W#RI0001","VA##36:58N#76:25W#VA0001","MO##37:21N#91:25W#MO0001","AR##35:09N#92:12W#AR0001","IN##40:58N#87:14W#IN0001",
                                                "GA##31:18N#84:20W#GA0001","TX##30:50N#93:45W#TX0001","MS##32:19N#89:09W#MS0001","ID##46:14N#116:14W#ID0001","NY##43:07N#78:59W#NY0001",
												"KY##37:52N#84:34W#KY0001","MN##44:16N#94:11W#MN0001","WY##43N#104:38W#WY0001","OK##35:08N#97:23W#OK0001","IN##40:28N#84:49W#IN0001",
												"OH##41:36N#81:31W#OH0001","MO##39:54N#94:58W#MO0001","TX##32:16N#100:14W#TX0001","AK##64:30N#165:24W#AK0001","VA##36:50N#76:17W#VA0001",
												"MA##42:07N#71:19W#MA0001","AK##70:15N#148:25W#AK0001","PA##40:41N#75:29W#PA0001","VA##37:02N#76:25W#VA0001","PA##40:53N#76:47W#PA0001",
												"KS##39:50N#99:53W#KS0001","VA##36:56N#82:37W#VA0001","VA##37:08N#78:05W#VA0001","OK##36:42N#95:38W#OK0001","MS##33:10N#88:50W#MS0001",
												"TX##27:48N#97:27W#TX0001"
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
            // Clearing first makes each call replace the lists rather than extend them, and both
            // are then filled in step so a name and its data share an index.
            GCity.GlobalCityName.Clear();
            GCity.GlobalCityData.Clear();

            // When no city file exists this empty table is kept, Rows.Count is 0, the file loops
            // do nothing and only the built-in entries are copied.
            System.Data.DataTable newdt = new System.Data.DataTable();
            if (GlobalCityVar.CityFileExists)
            {
                NewAdditionOnCity objfile = new NewAdditionOnCity();
                newdt = objfile.GetDataFromFile("USA", "N");
            }

            // j counts file rows already added, and each built-in name resumes the scan at row j
            // so no file row is added twice.
            int j = 0;
            for (int i = 0; i < cityNms.Length; i++)
            {
                for (int k = j; k < newdt.Rows.Count; k++)
                {
                    // A file row goes in ahead of the current built-in name while its Place
                    // compares lower. Example: file rows "Nabb" and "Nome": "Nabb" precedes
                    // "Nacogdoches" and j becomes 1; "Nome" equals the built-in "Nome", gives 0,
                    // and is added just before "Norfolk".
                    if (cityNms[i].CompareTo(newdt.Rows[k]["Place"].ToString()) > 0)
                    {
                        GCity.GlobalCityName.Add(newdt.Rows[k]["Place"].ToString());
                        GCity.GlobalCityData.Add(newdt.Rows[k]["Code"].ToString() + "#" + newdt.Rows[k]["district"].ToString() + "#" + newdt.Rows[k]["Latitude"].ToString() + "#" + newdt.Rows[k]["Longitude"].ToString() + "#");
                        j++;
                    }
                }
                GCity.GlobalCityName.Add(cityNms[i]);
                GCity.GlobalCityData.Add(cityDts[i]);
            }
            // File rows that sort after the last built-in name are appended at the end.
            for (int k = j; k < newdt.Rows.Count; k++)
            {
                GCity.GlobalCityName.Add(newdt.Rows[k]["Place"].ToString());
                GCity.GlobalCityData.Add(newdt.Rows[k]["Code"].ToString() + "#" + newdt.Rows[k]["district"].ToString() + "#" + newdt.Rows[k]["Latitude"].ToString() + "#" + newdt.Rows[k]["Longitude"].ToString() + "#");
            }
            // Set only once both lists are complete; the lower-case letter matches the "N" passed
            // to GetDataFromFile.
            GCity.gCode = "n";
        }
    }    //class ends here
}
