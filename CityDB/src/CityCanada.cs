/*
 * Holds built-in lists of Canadian place names, with a matching encoded coordinate string for
 * each, grouped by province or territory code. It also merges them with extra places from a file
 * into a shared GlobalCityVar. InitializeCityArray must run first: it picks the pair of parallel
 * arrays for a code and keeps that code, and GetCityOnState, GetCityData and CopyCityData all read
 * that state. GetCityData maps a name to its encoded string by position. CopyCityData interleaves
 * file rows with the built-in names in name order, filling the name and data lists in step.
 */
using System;
using System.Data;

namespace CityDB
{
    public class CityCanada
    {
        #region   Variables needed for this class objects

        /// <summary>
        /// Names for the loaded code. Index i here pairs with index i in MyTempCityPara, and both
        /// stay null on a fresh instance until a recognised code is loaded.
        /// </summary>
        private string[] MyTempCityName;
        /// <summary>
        /// Each entry splits on '#' into five fields: code, an empty field, latitude, longitude and
        /// an optional trailing tag. For example, "Man.##49:54N#97:09W#" gives "Man.", "",
        /// "49:54N", "97:09W" and "".
        /// </summary>
        private string[] MyTempCityPara;
        /// <summary>
        /// Code from the last call that passed the Lmt1 check, reused as the state argument of the
        /// file lookup in CopyCityData.
        /// </summary>
        private string HoldMyState;

        #endregion

        /// <summary>
        /// Initialize an array of cities on state by user choice
        /// </summary>
        /// <param name="MyStateCode">State the user's choice</param>
        public void InitializeCityArray(string MyStateCode, Int32 Lmt1)
        {
            // Returns without touching any field unless Lmt1 equals exactly this value, so the
            // arrays and HoldMyState keep whatever they held before.
            if (Lmt1 != 15026574) return;

            // Stored before the branches run, so it is set even when the code matches none of
            // them. In that case the arrays keep their previous contents, or stay null on a fresh
            // instance.
            HoldMyState = MyStateCode;

            // String == is an ordinal, case-sensitive comparison, so "alta" or "Alta " matches no
            // branch.
            if (MyStateCode == "Alta")
            {
                // Each branch assigns two arrays that pair up by position, so their lengths must
                // agree for GetCityData and CopyCityData to index them together.
                MyTempCityName = new string[] { "Athabasca",
                    "Athabasca L.",
                        "Calgary",
                        "Edmonton",
                        "Medicine Hat",
                        "Peace"};
                MyTempCityPara = new string[] { "Alta##58:40N#110:50W#ALB001",
                        "Alta##59:15N#109:51W#ALB001",
                        "Alta##51:3N#114:5W#",
                        "Alta##53:30N#113:30W#ALB001",
                        "Alta##50:03N#110:41W#ALB001",
                        "Alta##59N#111:25W#ALB001" };
            }
            else
                if (MyStateCode == "B.C.")
                {
                    // "Vancouver" appears twice, at indices 9 and 10 with different coordinate
                    // strings. GetCityData returns only the first one's string, while CopyCityData
                    // copies both.
                    MyTempCityName = new string[] { "Coast Mts.",
                        "Duncan",
                        "Fraser",
                        "Kamloops",
                        "Kitimat",
                        "Nelson",
                        "Pr. Rupert",
                        "Prince George",
                        "Robson Mt",
                        "Vancouver",
                        "Vancouver",
                        "Vancouver I",
                        "Victoria"};
                    MyTempCityPara = new string[] { "B.C.##55N#129W#BC0001",
                        "B.C.##48:47N#123:42W#",
                        "B.C.##49:07N#123:11W#BC0001",
                        "B.C.##50:39N#120:24W#BC0001",
                        "B.C.##54:05N#120:38W#BC0001",
                        "B.C.##54:33N#98:02W#BC0001",
                        "B.C.##54:18N#130:17W#BC0001",
                        "B.C.##53:55N#120:49W#BC0001",
                        "B.C.##53:10N#119:10W#BC0001",
                        "B.C.##49:16N#123:7W#",
                        "B.C.##49:13N#123:10W#BC0001",
                        "B.C.##49:50N#126W#BC0001",
                        "B.C.##48:30N#123:25W#BC0001"};
                }
                else
                    if (MyStateCode == "Man.")
                    {
                        MyTempCityName = new string[] { "Winnipeg" };
                        MyTempCityPara = new string[] { "Man.##49:54N#97:09W#" };
                    }
                    else
                        if (MyStateCode == "N.B.")
                        {
                            MyTempCityName = new string[] { "Fredericton", "St. Johns" };
                            MyTempCityPara = new string[] { "N.B.##45:57N#66:40W#NB0001", "N.B.##47:39N#59:20W#NB0001" };
                        }
                        else
                            if (MyStateCode == "N.S.")
                            {
                                MyTempCityName = new string[] { "Cumberland.", "Halifax", "Sable C." };
                                MyTempCityPara = new string[] { "N.S.##65:30N#66W#NS0001","N.S.##44:38N#63:35W#NS0001", "N.S.##43:29N#65:38W#NS0001" };
                            }
                            else
                                if (MyStateCode == "Nfld")
                                {
                                    MyTempCityName =new string[]{ "Chidley.C.", "Hopedale", "Labrador", "NewFoundLand", "St. Johns", "St. Lawrence"};
                                    MyTempCityPara =new string[]{ "Nfld##60:23N#64:26W#NF0001","Nfld##55:30N#60:10W#NF0001","Nfld##53:20N#61W#NF0001", "Nfld##48:28N#56W#NF0001","Nfld##47:34N#52:42W#NF0001","Nfld##49:30N#66W#NF0001" };
                                }
                                else
                                    if (MyStateCode == "NWT.")
                                    {
                                        MyTempCityName =new string[]{ "Baffin B.", "Baffin I.", "Banks I", "Belcher ls.", "Boothia Penin.", "Bylot I", "Columbia C.",
                                    "Coppermine", "Devon I.", "Ellesmere Is.", "Good Hope", "Ft. Simpson", "Ft. Smith", "Great Bear L.", "Great Slave L.", "Hay River",
                                    "Inuvik", "Mackenzie", "Mansel I", "Melville I", "Mercy C.", "Norman Wells", "Parry Is", "Prince Charles I", "Prince of Wales I.",
                                    "Prince Patrick", "Queen Elizabeth Is", "Reindeer L.", "Southampton I.", "Sverdrup Is.", "Victoria ls.", "Yellowknife"};

                                        MyTempCityPara =new string[]{ "NWT.##72N#64W#NT0001","NWT.##68N#75W#NT0001","NWT.##73:15N#121:30W#NT0001", "NWT.##56:15N#78:45W#NT0001","NWT.##70:30N#94:30W#NT0001","NWT.##73:13N#78:34W#NT0001",
                                            "NWT.##83N#70W#NT0001", "NWT.##46:58N#84:47W#NT0001","NWT.##75:47N#88W#NT0001","NWT.##79:30N#80W#NT0001","NWT.##66:15N#124W#NT0001",
                                            "NWT.##61:51N#121:20W#NT0001","NWT.##60:01N#111:55W#NT0001","NWT.##66:00N#121W#NT0001","NWT.##61:40N#114:00W#NT0001",
                                            "NWT.##60:02N#118W#NT0001","NWT.##68:21N#133:42W#NT0001","NWT.##69:10N#134:20W#NT0001","NWT.##62N#79:50W#NT0001","NWT.##75:30N#111W#NT0001",
                                            "NWT.##65N#62:30W#NT0001", "NWT.##65:18N#126:42W#NT0001","NWT.##77N#110W#NT0001", "NWT.##67:47N#76:12W#NT0001", "NWT.##73N#99W#NT0001",
                                            "NWT.##77N#120W#NT0001", "NWT.##76N#95W#NT0001", "NWT.##57:15N#102:15W#NT0001", "NWT.##64:30N#84W#NT0001", "NWT.##79N#97W#NT0001",
                                            "NWT.##71N#111W#NT0001","NWT.##62:27N#114:29W#NT0001"};


                                    }
                                    else
                                        if (MyStateCode == "Nuvt")
                                        {
                                            MyTempCityName = new string[] { "Alert", "Baker Lake", "Cambrridge Bay", "Eureka", "Iqaluit", "Kugluktuk", "Rankin" };
                                            MyTempCityPara = new string[] { "Nuvt##82:30N#62:20W#NU0001" , "Nuvt##64:19N#96:01W#NU0001" , "Nuvt##69:07N#105:03W#NU0001" , "Nuvt##79:59N#85:56W#NU0001" , "Nuvt##63:44N#68:31W#NU0001" , "Nuvt##67:49N#115:05W#NU0001" , "Nuvt##62:48N#92:05W#NU0001" };
                                        }
                                        else
                                            if (MyStateCode == "Ont.")
                                            {
                                                MyTempCityName = new string[] {  "Hamilton", "Kingston", "Kitchener",  "London", "Moosonee",
                                        "Niagare Falls", "Orillia", "Ottawa", "Sudbury", "Thunder Bay", "Toronto", "Windsor"};
                                                MyTempCityPara = new string[] {  "Ont.##43:15N#79:50W#ON0001", "Ont.##44:14N#76:30W#", "Ont.##43:27N#80:29W#", "Ont.##42:58N#81:15W#ON0001", "Ont.##51:18N#80:40W#ON0001",
                                            "Ont.##43:07N#79:05W#ON0001", "Ont.##44:37N#79:25W#", "Ont.##45:27N#75:42W#ON0001", "Ont.##46:30N#81:01W#ON0001", "Ont.##48:27N#89:12W#ON0001",
                                            "Ont.##43:39N#79:20W#ON0001", "Ont.##42:18N#83:1W#"};

                                            }
                                            else
                                                if (MyStateCode == "P.E.")
                                                {
                                                    MyTempCityName = new string[] { "Charlottetown" };
                                                    MyTempCityPara = new string[] { "P.E.##46:14N#63:08W#PE0001" };
                                                }
                                                else
                                                    if (MyStateCode == "Que.")
                                                    {
                                                        MyTempCityName = new string[] {  "Anticosti I", "Chicoutimi", "Eastmain", "Jonquiere", "Montreal", "Quebec", "Schefferville", "Sept lles"};
                                                        MyTempCityPara = new string[] { "Que.##49:30N#63W#QU0001", "Que.##49:02N#70:01W#QU0001", "Que.##52:20N#78:30W#QU0001", "Que.##48:25N#71:16W#QU0001", "Que.##45:31N#73:34W#QU0001",
                                            "Que.##46:52N#71:13W#QU0001", "Que.##54:05N#67W#QU0001", "Que.##50:13N#66:22W#QU0001"};

                                                    }
                                                    else
                                                        if (MyStateCode == "Sask")
                                                        {
                                                            MyTempCityName = new string[] {  "Regina", "Saskatchewan", "Saskatoon"};
                                                            MyTempCityPara = new string[] { "Sask##50:27N#104:35W#SAS001", "Sask##54:40N#106W#SAS001", "Sask##52:10N#106:38W#SAS001" };
                                                        }
                                                        else
                                                            if (MyStateCode == "Y.T.")
                                                            {
                                                                MyTempCityName = new string[] {  "Dawson", "Logan Mt", "Mackenzie Mts.", "Whitehorse" };
                                                                MyTempCityPara = new string[] { "Y.T.##64:04N#139:24W#YU0001", "Y.T.##60:31N#140:22W#YU0001", "Y.T.##64N#130W#YU0001", "Y.T.##60:43N#135:03W#YU0001" };
                                                            }

        }

        /// <summary>
        /// To get array(size is one dimension) of city on the basis of state selected
        /// </summary>
        /// <returns>Array of cities on Part of DefaultCityCode</returns>
        public string[] GetCityOnState()
        {
            // Returns the field array itself, not a copy, so a caller that edits it changes what
            // GetCityData and CopyCityData see. It is null if no code has been loaded yet.
            return MyTempCityName;
        }


        #region For sorting purpose only

        /// <summary>
        /// To get Code of city on the basis of City name selected
        /// </summary>
        /// <param name="MyCity">City name selected</param>
        /// <returns>Code which has a DefaultCityCode concatenated in the first 2 letters in the beginning</returns>
        public string GetCityData(string MyCity)
        {
            // Returned unchanged when no name matches, so an unknown name yields this initial
            // value rather than null.
            string MyTempData = "";

            // Needs MyTempCityName set by InitializeCityArray. The match is exact, and the break
            // makes the first of any duplicate names win.
            for (int i = 0; i < MyTempCityName.Length; i++)
            {
                if (MyCity == MyTempCityName[i])
                {
                    MyTempData = MyTempCityPara[i];
                    break;
                }
            }

            return MyTempData;
        }

        /// <summary>
        /// To transfer data choosed in states to GlobalCityVar of instance of this class
        /// also with additional city from xml file
        /// Also add cities which have its name greater than given one
        /// </summary>
        /// <param name="GCity">ByRef, valid GlobalCityVar class</param>
        public void CopyCityData(ref GlobalCityVar GCity)
        {
            // Both lists are cleared and then appended to in pairs, so position k in
            // GlobalCityName always pairs with position k in GlobalCityData.
            GCity.GlobalCityName.Clear();
            GCity.GlobalCityData.Clear();

            // Stays an empty table with zero rows when CityFileExists is false, so both merge
            // loops below add only built-in entries.
            DataTable MyNewCityTable = new DataTable();

            if (GlobalCityVar.CityFileExists)
            {
                NewAdditionOnCity MyNew = new NewAdditionOnCity();
                // The returned table must have Place, Code, district, Latitude and Longitude
                // columns, because the loops below read each of them by name.
                MyNewCityTable = MyNew.GetDataFromFile("Can.", "", HoldMyState);
            }

            // Index of the first file row not yet copied. The inner loop starts here, so a row
            // copied before one built-in name is not copied again before a later one.
            int MyStarter = 0;
            for (int j = 0; j < MyTempCityName.Length; j++)
            {
                // Copies each file row whose Place sorts before the current built-in name, using
                // culture-sensitive CompareTo. With built-ins Calgary, Edmonton and file rows
                // Banff, Drumheller: for Calgary, Banff sorts earlier and is added (MyStarter
                // becomes 1), Drumheller does not. For Edmonton, the scan starts at row 1,
                // Drumheller is added (MyStarter becomes 2). The final order is Banff, Calgary,
                // Drumheller, Edmonton.
                for (int i = MyStarter; i < MyNewCityTable.Rows.Count; i++)
                {
                    // The inner loop does not stop at the first row that fails this test, so the
                    // merge stays in order only when the file rows come in ascending Place order.
                    if (MyTempCityName[j].CompareTo(MyNewCityTable.Rows[i]["Place"].ToString()) > 0)
                    {
                        GCity.GlobalCityName.Add(MyNewCityTable.Rows[i]["Place"].ToString());
                        // Built as Code#district#Latitude#Longitude#, so it splits into five
                        // '#'-separated fields like the built-in strings, with latitude and
                        // longitude in the same third and fourth positions.
                        GCity.GlobalCityData.Add(MyNewCityTable.Rows[i]["Code"] + "#" + MyNewCityTable.Rows[i]["district"]
                            + "#" + MyNewCityTable.Rows[i]["Latitude"] + "#" + MyNewCityTable.Rows[i]["Longitude"] + "#");
                        MyStarter++;
                    }
                }
                // Added after every file row copied for it, which keeps the combined list in name
                // order.
                GCity.GlobalCityName.Add(MyTempCityName[j]);
                GCity.GlobalCityData.Add(MyTempCityPara[j]);
            }

            // File rows that sort after the last built-in name are appended at the end.
            for (int i = MyStarter; i < MyNewCityTable.Rows.Count; i++)
            {
                // Uses the same name and data encoding as the merge loop, so both lists stay
                // paired by position.
                GCity.GlobalCityName.Add(MyNewCityTable.Rows[i]["Place"].ToString());
                GCity.GlobalCityData.Add(MyNewCityTable.Rows[i]["Code"] + "#" + MyNewCityTable.Rows[i]["district"]
                    + "#" + MyNewCityTable.Rows[i]["Latitude"] + "#" + MyNewCityTable.Rows[i]["Longitude"] + "#");
            }

            // Cleared on every call, after both lists have been rebuilt.
            GCity.gCode = "";
        }
        #endregion
    }
}
