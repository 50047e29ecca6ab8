using System;
using System.Collections.Generic;
using System.Data;
namespace CityDB
{
    /// <summary>
    /// The cities of one state of the Dem. Rep. of Congo: the entries of CityD's "Droc" list whose
    /// data begins with the state code, merged with the places the user added to that state.
    /// </summary>
    public class CityDroc
    {
        protected string MyCountryCode = "Droc";
        string[] PlaceName;
        string[] StateArray;
        string StateCode;

        public void InitializeCityArray(string MyStateCode, int Lmt1)
        {
            if (Lmt1 != 15026574)
                return;
            StateCode = MyStateCode;
            // A new GlobalCityVar clears CityFileExists, so CityD copies only its built-in places;
            // the caller's setting is put back afterwards.
            bool fileExists = GlobalCityVar.CityFileExists;
            GlobalCityVar country = new GlobalCityVar();
            CityD cities = new CityD();
            cities.InitializeCityDArray(MyCountryCode, Lmt1);
            cities.CopyCityDData(ref country);
            GlobalCityVar.CityFileExists = fileExists;
            List<string> names = new List<string>();
            List<string> details = new List<string>();
            for (int i = 0; i < country.GlobalCityData.Count; i++)
            {
                if (country.GlobalCityData[i].ToString().Split('#')[0] == MyStateCode)
                {
                    names.Add(country.GlobalCityName[i].ToString());
                    details.Add(country.GlobalCityData[i].ToString());
                }
            }
            PlaceName = names.ToArray();
            StateArray = details.ToArray();
        }

        public void CopyCityData(ref GlobalCityVar GCity)
        {
            GCity.GlobalCityName.Clear();
            GCity.GlobalCityData.Clear();
            DataTable dTable = new DataTable();
            if (GlobalCityVar.CityFileExists == true)
            {
                NewAdditionOnCity cN = new NewAdditionOnCity();
                dTable = cN.GetDataFromFile(MyCountryCode, "", StateCode);
            }
            int CountCity = 0;
            for (int i = 0; i < PlaceName.Length; i++)
            {
                for (int j = CountCity; j < dTable.Rows.Count; j++)
                {
                    if (PlaceName[i].CompareTo(dTable.Rows[j]["Place"].ToString()) > 0)
                    {
                        GCity.GlobalCityName.Add(dTable.Rows[j]["Place"].ToString());
                        GCity.GlobalCityData.Add(dTable.Rows[j]["Code"].ToString() + "#" + dTable.Rows[j]["district"].ToString() + "#" + dTable.Rows[j]["Latitude"].ToString() + "#" + dTable.Rows[j]["Longitude"].ToString() + "#");
                        CountCity++;
                    }
                }
                GCity.GlobalCityName.Add(PlaceName[i]);
                GCity.GlobalCityData.Add(StateArray[i]);
            }
            for (int j = CountCity; j < dTable.Rows.Count; j++)
            {
                GCity.GlobalCityName.Add(dTable.Rows[j]["Place"].ToString());
                GCity.GlobalCityData.Add(dTable.Rows[j]["Code"].ToString() + "#" + dTable.Rows[j]["district"].ToString() + "#" + dTable.Rows[j]["Latitude"].ToString() + "#" + dTable.Rows[j]["Longitude"].ToString() + "#");
            }
            GCity.gCode = "";
        }
    }
}
