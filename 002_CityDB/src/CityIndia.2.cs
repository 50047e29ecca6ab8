using System;

namespace CityDB
{
    public partial class CityIndia
    {
        string[] CityName;
        string[] Details;
        string oneOfMatch = "";

        public string[] GetCityOnState()
        {
            return CityName;
        }

        public string GetCityData(string MyCity)
        {
            // An unknown name returns an empty string, and the first match wins.
            string CityDet = "";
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
            GCity.GlobalCityName.Clear();
            GCity.GlobalCityData.Clear();

            System.Data.DataTable dt = new System.Data.DataTable();
            // Without the file, dt stays empty and only the built-in list is copied.
            if (GlobalCityVar.CityFileExists == true)
            {
                NewAdditionOnCity newCity = new NewAdditionOnCity();
                dt = newCity.GetDataFromFile("Ind.", "", oneOfMatch);
            }

            int j = 0;
            for (int cn = 0; cn < CityName.Length; cn++)
            {
                for (int nc = j; nc < dt.Rows.Count; nc++)
                {
                    // A file row goes in ahead of the current built-in name when it sorts earlier
                    // under culture-sensitive string comparison, so the merged order holds only
                    // when both lists are already sorted that way.
                    if (CityName[cn].CompareTo(dt.Rows[nc]["Place"].ToString()) > 0)
                    {
                        GCity.GlobalCityName.Add(dt.Rows[nc]["Place"].ToString());
                        // Each entry is stored as "code#district#latitude#longitude#", with a
                        // trailing separator.
                        GCity.GlobalCityData.Add(dt.Rows[nc]["Code"].ToString() + "#" +
                            dt.Rows[nc]["district"].ToString() + "#" +
                            dt.Rows[nc]["Latitude"].ToString() + "#" +
                            dt.Rows[nc]["Longitude"].ToString() + "#");
                        // j marks how many file rows have been placed, so later cities resume the
                        // scan after them.
                        j++;
                    }
                }
                GCity.GlobalCityName.Add(CityName[cn]);
                GCity.GlobalCityData.Add(Details[cn]);
            }
            GCity.gCode = "";
        }
    }
}
