/*
 * Merges a built-in list of Indian place names and their state, district and coordinate records
 * with rows read from an additional city file, filling the shared GlobalCityVar lists.
 * InitializeCityInArray must run first with the matching value, because CopyCityInData reads the
 * arrays it fills. The merge walks both sources in ascending string order, so the output stays
 * ordered when each source is ordered. Names and data records are added in pairs, keeping the two
 * output lists aligned by index.
 */
using System;
using System.Data;

namespace CityDB //2.2.4.0
{
    public class CityIndiaI
    {
        /// <summary>
        /// The entry at each index pairs with the CityListData entry at the same index.
        /// </summary>
        string[] CityListName;
        /// <summary>
        /// Each record is "state#district#latitude#longitude#"; state or district may be empty, as
        /// in "Bih.##24:08N#85:26E#", and latitude may lack minutes, as in "18N".
        /// </summary>
        string[] CityListData;

        public void InitializeCityInArray(int Lmt1)
        {
           // Any other value leaves both arrays unassigned.
           if (Lmt1 == 15026574)
            {
                CityListName = new string[] {
                "I C F Colony", "I G N O U", "I I T Campus", "I N A Colony", "I S B T", "I T D C", "IA Residential Colony",
                "Ibbalur", "Ichak", "Ichallkaranji", "Ichapur", "Ichauli", "Ichchapuram", "Ichhawar", "Ichwaro",
                "Idakki", "Idappadi", "Idar", "IFCI Colony", "Igatpuri", "Iglas", "Ihinjak", "IIT Colony", "Ikauna",
                "Ikra", "Ilaiyankudi", "Ilam Bazar", "Ilayangudi", "Ilkal", "Ilong", "Iluppur", "Imis Pass", "Imphal","Indapur",
                "Indara", "Indargarh", "Indargarh", "Indas", "Inderlok", "Indi", "India Gate", "Indian Inst. of Science",
                "Indian Nagar", "Indira Nagar I Stage", "Indira Nagar II Stage", "Indore", "Indra Nagar", "Indra Park", "Indra Vihar",
                "Indragarh", "Indrapuri", "Indri", "Indupur", "Indurti", "Ingraj Bazar", "Inhauna", "Institutional Area", "Instt. of Basic Medi.",
                "IOC Nagar", "Irinjalakkuda", "Isagarh", "Isanagar", "Isanagar", "Isanpur", "Isauli", "Ishar Lat", "Ishkuman","Ishwar Nagar",
                "Islamnagar", "Islampur", "Islampur", "Italia Pass", "Itanagar", "Itarsi", "Itaunia", "Itiathok", "Itimadpur", "Itkhari","Itwa"
                };

                CityListData = new string[] { 
                  "T.N.#Chennai#13:06N#80:13E#", "Del.#Delhi#28:30N#77:14E#", "T.N.#Chennai#12:59N#80:14E#", "Del.#Delhi#28:35N#77:12E#", "Del.#Delhi#28:41N#77:14E#",
                  "T.N.#Chennai#13:04N#80:15E#", "Del.#Delhi#28:33N#77:08E#", "Kar.#Bangalore#12:55N#77:41E#", "Bih.##24:08N#85:26E#", "Mah.##16:40N#74:33E#",
                  "U.P.##22:47N#88:23E#", "U.P.##25:32N#80:10E#", "Ori.##19:10N#84:43E#", "##23:01N#77:01E#", "##25:42N#77:32E#",
                  "Ker.##9:55N#76:58E#", "##11:35N#77:51E#", "Guj.##23:47N#73:03E#", "Del.#Delhi#28:40N#77:06E#", "Mah.##19:41N#77:38E#",
                  "U.P.##27:43N#77:56E#", "##26:33N#79:44E#", "Mah.#Mumbai#19:08N#72:55E#", "##27:32N#81:58E#", "##23:42N#87:07E#",
                  "T.N.##9:38N#78:38E#", "##23:38N#87:32E#", "##9:37N#78:40E#", "Kar.##15:58N#76:08E#", "Ass.##27:31N#93:51E#",
                  "T.N.##10:32N#78:37E#", "##32:19N#79:05E#", "Man.##24:47N#93:55E#", "Mah.##18N#74:50E#",

                  "U.P.##26N#83:38E#", "M.P.##25:55N#78:34E#", "Raj.##25:40N#76:14E#", "W.B.##23:07N#87:40E#",
                  "Del.#Delhi#28:41N#77:10E#", "Kar.##17:13N#76:01E#", "Del.#Delhi#28:37N#77:14E#", "Kar.#Bangalore#13:01N#77:34E#",
                  "T.N.#Chennai#13N#80:15E#", "Kar.#Bangalore#12:59N#77:39E#", "Kar.#Bangalore#12:59N#77:39E#", "M.P.##22:42N#75:54E#",
                  "Del.#Delhi#28:30N#77:14E#", "Del.#Delhi#28:36N#77:06E#", "Del.#Delhi#28:43N#77:13E#", "U.P.##26:56N#79:40E#",
                  "Del.#Delhi#28:38N#77:09E#", "Har.##29:51N#77:02E#", "W.B.##23:10N#86:57E#", "A.P.##17:01N#78:55E#",

                  "W.B.##25N#88:10E#", "U.P.##26:31N#81:28E#", "Del.#Delhi#28:33N#77:11E#", "T.N.#Chennai#12:59N#80:15E#",
                  "T.N.#Chennai#13:07N#80:17E#", "Ker.##10:22N#76:14E#", "M.P.##24:50N#77:53E#", "M.P.##24:51N#79:22E#",
                  "U.P.##27:54N#81:13E#", "Guj.#Ahmedabad#22:58N#72:36E#", "U.P.##26:25N#81:51E#", "Raj.#Jaipur#26:54N#75:50E#",
                  "J&K.##36:35N#73:50E#", "Del.#Delhi#28:34N#77:14E#", "U.P.##28:19N#78:42E#", "Bih.#Purnea#26:17N#88:11E#",
                  "Bih.#Patna#25:09N#85:13E#", "J&K.##35:27N#77:18E#",

                  "Aru.##27:02N#93:38E#", "M.P.##22:39N#77:48E#", "U.P.##27:05N#80:53E#", "U.P.##27:18N#82:02E#",
                  "##27:14N#78:12E#", "Bih.##24:19N#85:11E#", "U.P.##27:20N#82:42E#"
                };
            }
        }

        public void CopyCityInData(ref GlobalCityVar GCity)
        {
            // Clearing first keeps repeated calls from appending a second copy of every entry.
            GCity.GlobalCityName.Clear();
            GCity.GlobalCityData.Clear();

            //for additional City
            DataTable dt = new DataTable();
            // Without the file, dt stays an empty table with zero rows, so both row loops are
            // skipped and only built-in entries are copied.
            if (GlobalCityVar.CityFileExists == true)
            {
                NewAdditionOnCity NewCity = new NewAdditionOnCity();
                // The returned table must have Place, Code, district, Latitude and Longitude
                // columns, which the loops below read.
                dt = NewCity.GetDataFromFile("Ind.", "I");    //From Our City File
            }

            // Counts file rows already emitted so later built-in names do not add them again; this
            // relies on the file rows being in ascending order.
            int rowLast = 0; 
            for (int i = 0; i < CityListName.Length; i++)
            {
                //User Addition
                for (int j = rowLast; j < dt.Rows.Count; j++)
                {
                    // A file row goes before the current built-in name only when that name sorts
                    // after it, e.g. "Ibbalur" against a row "Iaaa"; an equal name gives zero, so
                    // the built-in entry is emitted first and the file row waits for the next
                    // larger name.
                    if (CityListName[i].CompareTo(dt.Rows[j]["Place"].ToString()) > 0)
                    {
                        GCity.GlobalCityName.Add(dt.Rows[j]["Place"].ToString());
                        // Builds the same '#'-separated layout as CityListData so entries from
                        // both sources read alike.
                        string OurData = dt.Rows[j]["Code"].ToString() + "#" + dt.Rows[j]["district"].ToString() + "#";
                        OurData += dt.Rows[j]["Latitude"].ToString() + "#" + dt.Rows[j]["Longitude"].ToString() + "#";
                        GCity.GlobalCityData.Add(OurData);
                        rowLast += 1;
                    }
                }
                
                // Added after any smaller file rows, keeping name and data at the same index.
                GCity.GlobalCityName.Add(CityListName[i]);
                GCity.GlobalCityData.Add(CityListData[i]);
            }
            //User Addition after the last built-in name
            for (int j = rowLast; j < dt.Rows.Count; j++)
            {
                // Rows not yet emitted, those sorting at or after the last built-in name, are
                // appended here in file order.
                GCity.GlobalCityName.Add(dt.Rows[j]["Place"].ToString());
                string OurData = dt.Rows[j]["Code"].ToString() + "#" + dt.Rows[j]["district"].ToString() + "#";
                OurData += dt.Rows[j]["Latitude"].ToString() + "#" + dt.Rows[j]["Longitude"].ToString() + "#";
                GCity.GlobalCityData.Add(OurData);
            }
            // Set only after both lists are complete.
            GCity.gCode = "i";
        }
    }
}
