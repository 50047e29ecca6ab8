namespace CityDB
{
    /// <summary>
    /// The built-in Indian places starting with G. Their list is not in the sources, so a look-up
    /// lists only the places that the user added for "Ind." starting with G, in the
    /// "Code#district#Latitude#Longitude#" form of the other letter classes.
    /// </summary>
    public class CityIndiaG
    {
        public void InitializeCityInArray(int Lmt1)
        {
        }

        public void CopyCityInData(ref GlobalCityVar GCity)
        {
            GCity.GlobalCityName.Clear();

            GCity.GlobalCityData.Clear();
            System.Data.DataTable dt = new System.Data.DataTable();
            if (GlobalCityVar.CityFileExists == true)
            {
                NewAdditionOnCity newCity = new NewAdditionOnCity();
                dt = newCity.GetDataFromFile("Ind.", "G");
            }
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                GCity.GlobalCityName.Add(dt.Rows[i]["Place"].ToString());
                GCity.GlobalCityData.Add(dt.Rows[i]["Code"].ToString() + "#" + dt.Rows[i]["district"].ToString() + "#" + dt.Rows[i]["Latitude"].ToString() + "#" + dt.Rows[i]["Longitude"].ToString() + "#");
            }
            GCity.gCode = "g";
        }
    }
}
