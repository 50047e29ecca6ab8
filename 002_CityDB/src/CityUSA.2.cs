using System;
using System.Data;

namespace CityDB
{
    public partial class CityUSA
    {
        string[] cityNameArray;
        string[] cityDataArray;
        string cityFilter;

        public string[] GetCityOnState()
        {
            return cityNameArray;
        }

        /// <summary>
        /// Returns the data of the first entry whose name matches exactly (case-sensitive), so for
        /// a repeated name only the first entry's data is found. Returns an empty string when
        /// nothing matches.
        /// </summary>
        public string GetCityData(string MyCity)
        {
            string strCityData = "";

            int i = 0;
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

        /// <summary>
        /// Merges the built-in names with places read from the user's file into GCity's two
        /// parallel lists, which stay index-aligned.
        /// </summary>
        public void CopyCityData(ref GlobalCityVar GCity)
        {           
            GCity.GlobalCityName.Clear();

            GCity.GlobalCityData.Clear();
            DataTable dtTable = new DataTable();

            // With no user file the table stays empty and only the built-in entries are copied.
            if (GlobalCityVar.CityFileExists)
            {
                NewAdditionOnCity addedCity = new NewAdditionOnCity();
                dtTable = addedCity.GetDataFromFile("USA", "", cityFilter);
            }

            int number = 0;
            for (int i = 0; i < cityNameArray.Length; i++)
            {
                // File rows are expected to be sorted ascending by Place. The scan starts at
                // number, the count of rows already inserted.
                for (int j = number; j < dtTable.Rows.Count; j++)
                {
                    // A file row goes before the first built-in name that sorts after it. On an
                    // equal name the built-in entry comes first, because the comparison is
                    // strictly greater than zero.
                    if (cityNameArray[i].CompareTo(dtTable.Rows[j]["Place"].ToString()) > 0)
                    {
                        GCity.GlobalCityName.Add(dtTable.Rows[j]["Place"].ToString());
                        // Builds the same '#'-separated layout from the file columns:
                        // Code#district#Latitude#Longitude# with a trailing '#'.
                        GCity.GlobalCityData.Add(dtTable.Rows[j]["Code"].ToString() + "#" +
                            dtTable.Rows[j]["district"].ToString() + "#" + dtTable.Rows[j]["Latitude"].ToString() + "#" + dtTable.Rows[j]["Longitude"].ToString() + "#");
                        number++;
                    }
                }

                GCity.GlobalCityName.Add(cityNameArray[i]);
                GCity.GlobalCityData.Add(cityDataArray[i]);
            }

            GCity.gCode = "";
        }
        
    }
}
