using System.Data;

namespace CityDB
{
    public class CityUSAZ
    {
        private string[] USACityZ;
        private string[] USACityZData;
        public void InitializeCityUSAArray(int Lmt1)
        {
            if (Lmt1 != 15026574) return;

            USACityZ = new string[] { "Zapata", "Zavala", "Zumbrota" };
            USACityZData = new string[] { "TX##26:54N#99:16W#TX0001", "TX##31:09N#94:25W#TX0001", "MN##44:17N#92:40W#MN0001" };
        }

        public void CopyCityUSAData(ref GlobalCityVar GCity)
        {
            GCity.GlobalCityName.Clear();
            GCity.GlobalCityData.Clear();
            DataTable dtGlobalCity = new DataTable();
            if (GlobalCityVar.CityFileExists)
            {
                NewAdditionOnCity objNewAdtnCity = new NewAdditionOnCity();
                dtGlobalCity = objNewAdtnCity.GetDataFromFile("USA", "Z");
            }
            int rowCount = 0;
            for (int arrItem = 0; arrItem < this.USACityZ.Length; arrItem++)
            {
                for (int rowItem = rowCount; rowItem < dtGlobalCity.Rows.Count; rowItem++)
                {
                    if (string.Compare(this.USACityZ[arrItem], dtGlobalCity.Rows[rowItem]["Place"].ToString()) > 0)
                    {
                        GCity.GlobalCityName.Add(dtGlobalCity.Rows[rowItem]["Place"].ToString());
                        GCity.GlobalCityData.Add(dtGlobalCity.Rows[rowItem]["Code"].ToString() + "#"
                                + dtGlobalCity.Rows[rowItem]["district"].ToString() + "#"
                                + dtGlobalCity.Rows[rowItem]["Latitude"].ToString() + "#"
                                + dtGlobalCity.Rows[rowItem]["Longitude"].ToString() + "#");
                        ++rowCount;
                    }
                }
                GCity.GlobalCityName.Add(this.USACityZ[arrItem]);
                GCity.GlobalCityData.Add(this.USACityZData[arrItem]);
            }
            for (int rowItem = rowCount; rowItem < dtGlobalCity.Rows.Count; rowItem++)
            {
                GCity.GlobalCityName.Add(dtGlobalCity.Rows[rowItem]["Place"].ToString());
                GCity.GlobalCityData.Add(dtGlobalCity.Rows[rowItem]["Code"].ToString() + "#"
                        + dtGlobalCity.Rows[rowItem]["district"].ToString() + "#"
                        + dtGlobalCity.Rows[rowItem]["Latitude"].ToString() + "#"
                        + dtGlobalCity.Rows[rowItem]["Longitude"].ToString() + "#");
            }
            GCity.gCode = "z";
        }
    }
}
