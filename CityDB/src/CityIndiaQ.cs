/*
 * Builds a list of places whose names begin with Q, each with a coordinate record, and merges it
 * with rows from an optional city file into a GlobalCityVar's name and data lists. CopyCityInData
 * reads both arrays, so InitializeCityInArray must first be called with its expected argument.
 * File rows are placed between built-in entries by string comparison.
 */
using System;
using System.Data;
namespace CityDB
{
    public class CityIndiaQ
    {
        string[] MainCityList;
        string[] MainCityData;
        public void InitializeCityInArray(int Lmt1)
        {
            // Any other value returns with both arrays still null.
            if (Lmt1 != 15026574) return;
            this.MainCityList = new string[] { "Qadian", "Qadirganj", "Qasba", "Qazigund", "Qizil Jilga", "Qizil Langar", "Quepem", "Quepem", "Quilandi", "Quilon", "Qutab Enclave", "Qutab Minar", "Qutram Road", "Qutub Shahi Tomb" };
            // Entries match MainCityList by index, in the form state#district#latitude#longitude#.
            this.MainCityData = new string[] { "##31:49N#75:23E#", "U.P.##27:48N#79:02E#", "Bih.##25:51N#87:32E#", "##33:38N#75:09E#", "##35:21N#78:52E#", "##35:13N#77:59E#", "Mah.##15:13N#74E#", "Goa.##15:13N#74:03E#", "Ker.##11:25N#75:41E#", "Ker.##8:53N#76:38E#", "Del.#Delhi#28:33N#77:12E#", "Del.#Delhi#28:31N#77:12E#", "W.B.#Calcutta#22:33N#88:21E#", "Tel.#Hyderabad#17:23N#78:24E#" };
        }

        public void CopyCityInData(ref GlobalCityVar GCity)
        {
            GCity.GlobalCityName.Clear();
            GCity.GlobalCityData.Clear();
            // With no city file the table stays empty, so only built-in entries are copied.
            DataTable dtCity = new DataTable();
            if (GlobalCityVar.CityFileExists)
            {
                NewAdditionOnCity objNAO = new NewAdditionOnCity();
                dtCity = objNAO.GetDataFromFile("Ind.", "Q");
            }
            int JC = 0;
            for (int KK = 0; KK < MainCityList.Length; KK++)
            {
                // JC advances once per file row added. For example, "Qamar" is not lower than
                // "Qadirganj" but is lower than "Qasba", so it is added just before "Qasba".
                for (int IC = JC; IC < dtCity.Rows.Count; IC++)
                {
                    if (MainCityList[KK].CompareTo(dtCity.Rows[IC]["Place"].ToString()) > 0)
                    {
                        GCity.GlobalCityName.Add(dtCity.Rows[IC]["Place"].ToString());
                        // Builds the same four-field record as MainCityData.
                        GCity.GlobalCityData.Add(dtCity.Rows[IC]["Code"].ToString() + "#" + dtCity.Rows[IC]["district"].ToString() + "#" + dtCity.Rows[IC]["Latitude"].ToString() + "#" + dtCity.Rows[IC]["Longitude"].ToString() + "#");
                        JC++;
                    }
                }
                GCity.GlobalCityName.Add(MainCityList[KK]);
                GCity.GlobalCityData.Add(MainCityData[KK]);
            }
            // File rows that sort after the last built-in name go at the end.
            for (int IC = JC; IC < dtCity.Rows.Count; IC++)
            {
                GCity.GlobalCityName.Add(dtCity.Rows[IC]["Place"].ToString());
                GCity.GlobalCityData.Add(dtCity.Rows[IC]["Code"].ToString() + "#" + dtCity.Rows[IC]["district"].ToString() + "#" + dtCity.Rows[IC]["Latitude"].ToString() + "#" + dtCity.Rows[IC]["Longitude"].ToString() + "#");
            }
            GCity.gCode = "q";
        }
    }
}
