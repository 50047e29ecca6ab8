/*
 * Builds, for one state, a list of place names and a matching list of '#'-separated data strings.
 * It does this by running each letter list and keeping the entries whose first field equals the
 * state code. InitializeCityArray must run first, because it fills CityName, Details and the saved
 * state code that the other methods read. CopyCityData then writes these entries into a caller's
 * GlobalCityVar. When GlobalCityVar.CityFileExists is set, it interleaves by name the rows that
 * NewAdditionOnCity returns for the same state.
 */
using System;

namespace CityDB
{
    public partial class CityIndia
    {
        /// <summary>
        /// Matches Details index for index: position i of both arrays describes the same place, in
        /// the order the letter lists produced them.
        /// </summary>
        string[] CityName;
        string[] Details;
        /// <summary>
        /// State code saved by InitializeCityArray and passed to NewAdditionOnCity by CopyCityData,
        /// so both read the same state.
        /// </summary>
        string oneOfMatch = "";

        /// <summary>
        /// Loads the built-in places of one state: the entries of the letter lists (CityIndiaA to
        /// CityIndiaZ) whose data begins with the state code. Places the user added are merged in
        /// later by CopyCityData.
        /// </summary>
        public void InitializeCityArray(string MyStateCode, int Lmt1)
        {
            // Any other value returns at once and leaves CityName, Details and the saved state
            // code as they were; this same value is passed on to each letter list.
            if (Lmt1 != 15026574)
                return;
            oneOfMatch = MyStateCode;
            // A new GlobalCityVar clears CityFileExists, so the letter lists copy only built-in
            // places; the caller's setting is put back afterwards.
            bool fileExists = GlobalCityVar.CityFileExists;
            GlobalCityVar letter = new GlobalCityVar();
            System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> details = new System.Collections.Generic.List<string>();
            // Each entry creates one letter list, loads it with Lmt1 and copies its entries into
            // the GlobalCityVar it is given.
            System.Action<GlobalCityVar>[] lists = {
                g => { CityIndiaA c = new CityIndiaA(); c.InitializeCityInArray(Lmt1); c.CopyCityInData(ref g); },
                g => { CityIndiaB c = new CityIndiaB(); c.InitializeCityInArray(Lmt1); c.CopyCityInData(ref g); },
                g => { CityIndiaC c = new CityIndiaC(); c.InitializeCityInArray(Lmt1); c.CopyCityInData(ref g); },
                g => { CityIndiaD c = new CityIndiaD(); c.InitializeCityInArray(Lmt1); c.CopyCityInData(ref g); },
                g => { CityIndiaE c = new CityIndiaE(); c.InitializeCityInArray(Lmt1); c.CopyCityInData(ref g); },
                g => { CityIndiaF c = new CityIndiaF(); c.InitializeCityInArray(Lmt1); c.CopyCityInData(ref g); },
                g => { CityIndiaH c = new CityIndiaH(); c.InitializeCityInArray(Lmt1); c.CopyCityInData(ref g); },
                g => { CityIndiaI c = new CityIndiaI(); c.InitializeCityInArray(Lmt1); c.CopyCityInData(ref g); },
                g => { CityIndiaJ c = new CityIndiaJ(); c.InitializeCityInArray(Lmt1); c.CopyCityInData(ref g); },
                g => { CityIndiaK c = new CityIndiaK(); c.InitializeCityInArray(Lmt1); c.CopyCityInData(ref g); },
                g => { CityIndiaL c = new CityIndiaL(); c.InitializeCityInArray(Lmt1); c.CopyCityInData(ref g); },
                g => { CityIndiaM c = new CityIndiaM(); c.InitializeCityInArray(Lmt1); c.CopyCityInData(ref g); },
                g => { CityIndiaN c = new CityIndiaN(); c.InitializeCityInArray(Lmt1); c.CopyCityInData(ref g); },
                g => { CityIndiaO c = new CityIndiaO(); c.InitializeCityInArray(Lmt1); c.CopyCityInData(ref g); },
                g => { CityIndiaP c = new CityIndiaP(); c.InitializeCityInArray(Lmt1); c.CopyCityInData(ref g); },
                g => { CityIndiaQ c = new CityIndiaQ(); c.InitializeCityInArray(Lmt1); c.CopyCityInData(ref g); },
                g => { CityIndiaR c = new CityIndiaR(); c.InitializeCityInArray(Lmt1); c.CopyCityInData(ref g); },
                g => { CityIndiaS c = new CityIndiaS(); c.InitializeCityInArray(Lmt1); c.CopyCityInData(ref g); },
                g => { CityIndiaT c = new CityIndiaT(); c.InitializeCityInArray(Lmt1); c.CopyCityInData(ref g); },
                g => { CityIndiaU c = new CityIndiaU(); c.InitializeCityInArray(Lmt1); c.CopyCityInData(ref g); },
                g => { CityIndiaV c = new CityIndiaV(); c.InitializeCityInArray(Lmt1); c.CopyCityInData(ref g); },
                g => { CityIndiaW c = new CityIndiaW(); c.InitializeCityInArray(Lmt1); c.CopyCityInData(ref g); },
                g => { CityIndiaY c = new CityIndiaY(); c.InitializeCityInArray(Lmt1); c.CopyCityInData(ref g); },
                g => { CityIndiaZ c = new CityIndiaZ(); c.InitializeCityInArray(Lmt1); c.CopyCityInData(ref g); } };
            // The same letter object is handed to every list, and its contents are scanned right
            // after each call, before the next list runs.
            foreach (System.Action<GlobalCityVar> list in lists)
            {
                list(letter);
                for (int i = 0; i < letter.GlobalCityData.Count; i++)
                {
                    // Only the first '#' field is compared, exactly and case-sensitively; for
                    // example, data "S1#D#12.3#45.6#" is kept when MyStateCode is "S1".
                    if (letter.GlobalCityData[i].ToString().Split('#')[0] == MyStateCode)
                    {
                        names.Add(letter.GlobalCityName[i].ToString());
                        details.Add(letter.GlobalCityData[i].ToString());
                    }
                }
            }
            GlobalCityVar.CityFileExists = fileExists;
            CityName = names.ToArray();
            Details = details.ToArray();
        }

        public string[] GetCityOnState()
        {
            return CityName;
        }

        public string GetCityData(string MyCity)
        {
            string CityDet = "";
            // Linear search: the first equal name wins, so with duplicate names only the first
            // entry's data is returned, and an unknown name gives "".
            for (int i = 0; i < CityName.Length; i++)
            {
                if (MyCity == CityName[i])
                {
                    CityDet = Details[i];
                    break;
                }
            }
            return CityDet;
        }

        public void CopyCityData(ref GlobalCityVar GCity)
        {
            // Both target lists are cleared first, so afterwards they hold only this state's
            // places; gCode is emptied at the end.
            GCity.GlobalCityName.Clear();
            GCity.GlobalCityData.Clear();

            // Stays an empty table with no rows when CityFileExists is false, so the loops below
            // copy only the built-in entries.
            System.Data.DataTable dt = new System.Data.DataTable();
            if (GlobalCityVar.CityFileExists == true)
            {
                NewAdditionOnCity newCity = new NewAdditionOnCity();
                dt = newCity.GetDataFromFile("Ind.", "", oneOfMatch);
            }

            // j counts the file rows already written, and before each built-in name the unwritten
            // rows that sort before it are written. With CityName {"B","D"} and rows
            // {"A","C","E"}, the output is A, B, C, D, then E from the tail loop. The result is
            // alphabetical only when both inputs are already sorted.
            int j = 0;
            for (int cn = 0; cn < CityName.Length; cn++)
            {
                for (int nc = j; nc < dt.Rows.Count; nc++)
                {
                    // CompareTo is culture-sensitive; a row whose Place equals the built-in name
                    // is not written here and ends up after it.
                    if (CityName[cn].CompareTo(dt.Rows[nc]["Place"].ToString()) > 0)
                    {
                        GCity.GlobalCityName.Add(dt.Rows[nc]["Place"].ToString());
                        // Uses the same layout as the built-in data,
                        // Code#district#Latitude#Longitude#, with a trailing '#'.
                        GCity.GlobalCityData.Add(dt.Rows[nc]["Code"].ToString() + "#" +
                            dt.Rows[nc]["district"].ToString() + "#" +
                            dt.Rows[nc]["Latitude"].ToString() + "#" +
                            dt.Rows[nc]["Longitude"].ToString() + "#");
                        j++;
                    }
                }
                GCity.GlobalCityName.Add(CityName[cn]);
                GCity.GlobalCityData.Add(Details[cn]);
            }
            // Rows that sort after the last built-in name are appended here in table order, as are
            // all rows when the state has no built-in places.
            for (int nc = j; nc < dt.Rows.Count; nc++)
            {
                GCity.GlobalCityName.Add(dt.Rows[nc]["Place"].ToString());
                GCity.GlobalCityData.Add(dt.Rows[nc]["Code"].ToString() + "#" +
                    dt.Rows[nc]["district"].ToString() + "#" +
                    dt.Rows[nc]["Latitude"].ToString() + "#" +
                    dt.Rows[nc]["Longitude"].ToString() + "#");
            }
            GCity.gCode = "";
        }
    }
}
