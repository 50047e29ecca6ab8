/*
 * Builds one state's place list from the per-letter built-in lists, then interleaves places read
 * from the user's file into it. InitializeCityArray must run first. It fills the parallel arrays
 * cityNameArray and cityDataArray and stores the state code in cityFilter. GetCityOnState,
 * GetCityData and CopyCityData then read that state. CopyCityData writes the merged result into
 * the caller's GlobalCityVar and clears whatever that object held before.
 */
using System;
using System.Data;

namespace CityDB
{
    public partial class CityUSA
    {
        /// <summary>
        /// Parallel to cityDataArray, so entry i of each describes the same place. Both stay null
        /// until InitializeCityArray passes its check, so the other methods throw if they are
        /// called before it.
        /// </summary>
        string[] cityNameArray;
        string[] cityDataArray;
        /// <summary>
        /// State code of the last load. CopyCityData passes it on when it reads added places from
        /// the file.
        /// </summary>
        string cityFilter;

        /// <summary>
        /// Loads the built-in places of one state: the entries of the letter lists (CityUSAA to
        /// CityUSAZ) whose data begins with the state code. Places the user added are merged in
        /// later by CopyCityData.
        /// </summary>
        public void InitializeCityArray(string MyStateCode, int Lmt1)
        {
            // Any other value returns at once and leaves the arrays and cityFilter as they were.
            if (Lmt1 != 15026574)
                return;
            cityFilter = MyStateCode;
            // A new GlobalCityVar clears CityFileExists, so the letter lists copy only built-in
            // places; the caller's setting is put back afterwards.
            bool fileExists = GlobalCityVar.CityFileExists;
            GlobalCityVar letter = new GlobalCityVar();
            System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> details = new System.Collections.Generic.List<string>();
            // One loader per letter list, run in this order, so the result is grouped by list in
            // the order each list holds its entries. Every loader fills the same shared object,
            // and CopyCityUSAData clears it first, so after each call the object holds only that
            // list's places.
            Action<GlobalCityVar>[] lists = {
                g => { CityUSAA c = new CityUSAA(); c.InitializeCityUSAArray(Lmt1); c.CopyCityUSAData(ref g); },
                g => { CityUSAB c = new CityUSAB(); c.InitializeCityUSAArray(Lmt1); c.CopyCityUSAData(ref g); },
                g => { CityUSAC c = new CityUSAC(); c.InitializeCityUSAArray(Lmt1); c.CopyCityUSAData(ref g); },
                g => { CityUSAD c = new CityUSAD(); c.InitializeCityUSAArray(Lmt1); c.CopyCityUSAData(ref g); },
                g => { CityUSAE c = new CityUSAE(); c.InitializeCityUSAArray(Lmt1); c.CopyCityUSAData(ref g); },
                g => { CityUSAF c = new CityUSAF(); c.InitializeCityUSAArray(Lmt1); c.CopyCityUSAData(ref g); },
                g => { CityUSAG c = new CityUSAG(); c.InitializeCityUSAArray(Lmt1); c.CopyCityUSAData(ref g); },
                g => { CityUSAH c = new CityUSAH(); c.InitializeCityUSAArray(Lmt1); c.CopyCityUSAData(ref g); },
                g => { CityUSAI c = new CityUSAI(); c.InitializeCityUSAArray(Lmt1); c.CopyCityUSAData(ref g); },
                g => { CityUSAJ c = new CityUSAJ(); c.InitializeCityUSAArray(Lmt1); c.CopyCityUSAData(ref g); },
                g => { CityUSAK c = new CityUSAK(); c.InitializeCityUSAArray(Lmt1); c.CopyCityUSAData(ref g); },
                g => { CityUSAL c = new CityUSAL(); c.InitializeCityUSAArray(Lmt1); c.CopyCityUSAData(ref g); },
                g => { CityUSAM c = new CityUSAM(); c.InitializeCityUSAArray(Lmt1); c.CopyCityUSAData(ref g); },
                g => { CityUSAN c = new CityUSAN(); c.InitializeCityUSAArray(Lmt1); c.CopyCityUSAData(ref g); },
                g => { CityUSAO c = new CityUSAO(); c.InitializeCityUSAArray(Lmt1); c.CopyCityUSAData(ref g); },
                g => { CityUSAP c = new CityUSAP(); c.InitializeCityUSAArray(Lmt1); c.CopyCityUSAData(ref g); },
                g => { CityUSAQ c = new CityUSAQ(); c.InitializeCityUSAArray(Lmt1); c.CopyCityUSAData(ref g); },
                g => { CityUSAR c = new CityUSAR(); c.InitializeCityUSAArray(Lmt1); c.CopyCityUSAData(ref g); },
                g => { CityUSAS c = new CityUSAS(); c.InitializeCityUSAArray(Lmt1); c.CopyCityUSAData(ref g); },
                g => { CityUSAT c = new CityUSAT(); c.InitializeCityUSAArray(Lmt1); c.CopyCityUSAData(ref g); },
                g => { CityUSAU c = new CityUSAU(); c.InitializeCityUSAArray(Lmt1); c.CopyCityUSAData(ref g); },
                g => { CityUSAV c = new CityUSAV(); c.InitializeCityUSAArray(Lmt1); c.CopyCityUSAData(ref g); },
                g => { CityUSAW c = new CityUSAW(); c.InitializeCityUSAArray(Lmt1); c.CopyCityUSAData(ref g); },
                g => { CityUSAY c = new CityUSAY(); c.InitializeCityUSAArray(Lmt1); c.CopyCityUSAData(ref g); },
                g => { CityUSAZ c = new CityUSAZ(); c.InitializeCityUSAArray(Lmt1); c.CopyCityUSAData(ref g); } };
            foreach (Action<GlobalCityVar> list in lists)
            {
                list(letter);
                for (int i = 0; i < letter.GlobalCityData.Count; i++)
                {
                    // The state code is the text before the first '#'. For example, CityUSAA holds
                    // Adair four times, with data starting MO, OK, KY and IA. With MyStateCode
                    // "IA" only the last of these is kept.
                    if (letter.GlobalCityData[i].ToString().Split('#')[0] == MyStateCode)
                    {
                        names.Add(letter.GlobalCityName[i].ToString());
                        details.Add(letter.GlobalCityData[i].ToString());
                    }
                }
            }
            // Restoring the caller's flag lets CopyCityData read the file again later.
            GlobalCityVar.CityFileExists = fileExists;
            cityNameArray = names.ToArray();
            cityDataArray = details.ToArray();
        }

        /// <summary>
        /// Returns the array field itself, not a copy, so changes made by the caller show up in
        /// later lookups.
        /// </summary>
        public string[] GetCityOnState()
        {
            return cityNameArray;
        }

        public string GetCityData(string MyCity)
        {
            string strCityData = "";

            int i = 0;
            // Linear scan for the first exact, case-sensitive match. With duplicate names the
            // earlier entry wins, and an unknown name gives the empty string.
            while (i < cityNameArray.Length)
            {
                if (MyCity == cityNameArray[i])
                {
                    strCityData = cityDataArray[i];
                    break;
                }
                i++;
            }
            return strCityData;
        }

        public void CopyCityData(ref GlobalCityVar GCity)
        {           
            GCity.GlobalCityName.Clear();

            GCity.GlobalCityData.Clear();
            // When no file is read this table has no rows, so both merge loops add nothing from it
            // and only the built-in places are copied.
            DataTable dtTable = new DataTable();

            if (GlobalCityVar.CityFileExists)
            {
                NewAdditionOnCity addedCity = new NewAdditionOnCity();
                dtTable = addedCity.GetDataFromFile("USA", "", cityFilter);
            }

            int number = 0;
            // Merge by name: before each built-in name, file rows from position number onward that
            // sort before it (culture-aware String.CompareTo) are added. number counts the rows
            // already added, so none is added twice. A row whose name equals a built-in name is
            // not smaller, so it lands after that name.
            for (int i = 0; i < cityNameArray.Length; i++)
            {
                for (int j = number; j < dtTable.Rows.Count; j++)
                {
                    // Example with built-in Adair, Adams and file rows Abbot, Adamsville. At
                    // Adair, Abbot is smaller and is added (number becomes 1), but Adamsville is
                    // not, and Adair follows. At Adams, Adamsville starts the same but is longer,
                    // so it is not smaller, and Adams follows. The tail loop then adds Adamsville.
                    if (cityNameArray[i].CompareTo(dtTable.Rows[j]["Place"].ToString()) > 0)
                    {
                        GCity.GlobalCityName.Add(dtTable.Rows[j]["Place"].ToString());
                        // File rows take the built-in layout: code, district, latitude and
                        // longitude, each followed by '#'. A split on '#' then puts the code at
                        // index 0, as in the built-in entries.
                        GCity.GlobalCityData.Add(dtTable.Rows[j]["Code"].ToString() + "#" +
                            dtTable.Rows[j]["district"].ToString() + "#" + dtTable.Rows[j]["Latitude"].ToString() + "#" + dtTable.Rows[j]["Longitude"].ToString() + "#");
                        number++;
                    }
                }

                GCity.GlobalCityName.Add(cityNameArray[i]);
                GCity.GlobalCityData.Add(cityDataArray[i]);
            }

            // File rows that sort after every built-in name go at the end.
            for (int j = number; j < dtTable.Rows.Count; j++)
            {
                GCity.GlobalCityName.Add(dtTable.Rows[j]["Place"].ToString());
                GCity.GlobalCityData.Add(dtTable.Rows[j]["Code"].ToString() + "#" +
                    dtTable.Rows[j]["district"].ToString() + "#" + dtTable.Rows[j]["Latitude"].ToString() + "#" + dtTable.Rows[j]["Longitude"].ToString() + "#");
            }

            // CityUSAA sets this field to "a" in its copy method; the merged state list leaves it
            // empty.
            GCity.gCode = "";
        }
        
    }
}
