using System.Data;

namespace CityDB
{
    public class CityUSAY
    {
        private string[] USACityY;
        private string[] USACityYData;

        public void InitializeCityUSAArray(int Lmt1)
        {
            if (Lmt1 != 15026574) return;

            USACityY = new string[] { "Yabucoa", "Yadkin", "Yakima", "Yalobusha", "Yamhill", "Yancey", "Yankton", "Yates", "Yauco", "Yavapai", "Yazoo", "Yell", "Yellow medicine", "Yellowstone", "Yoakum", "Yolo", "York", "York", "York", "York", "York", "Young", "Yuba", "Yuba City", "Yukon-koyukuk", "Yuma", "Yuma" };
            USACityYData = new string[] { "PR##18:03N#65:52W#PR0001", "NC##36:19N#80:22W#NC0001", "WA##46:36N#120:30W#WA0001", "MS##33:50N#90W#MS0001", "OR##45:20N#123:11W#OR0001", "NC##36:24N#79:20W#NC0001", "SD##42:52N#97:23W#SD0001", "NY##43:21N#78:23W#NY0001", "PR##18:02N#66:51W#PR0001", "AZ##34:34N#112:28W#AZ0001", "MS##32:51N#90:24W#MS0001", "AR##36:11N#94:23W#AR0001", "MN##44:30N#95:30W#MN0001", "MT##47:30N#104:10W#MT0001", "TX##29:17N#97:09W#TX0001", "CA##38:43N#121:48W#CA0001", "SC##34:59N#81:14W#SC0001", "NE##40:52N#97:35W#NE0001", "VA##37:08N#76:23W#VA0001", "PA##39:57N#76:43W#PA0001", "ME##43:10N#70:40W#ME0001", "TX##31:50N#96:04W#TX0001", "CA##39:08N#121:36W#CA0001", "CA##39:8N#121:36W#CA0001", "AK##64N#140W#AK0001", "CO##40:07N#102:43W#CO0001", "AZ##32:43N#114:37W#AZ0001" };
        }

        public void CopyCityUSAData(ref GlobalCityVar GCity)
        {
            GCity.GlobalCityName.Clear();
            GCity.GlobalCityData.Clear();
            DataTable dtGlobalCity = new DataTable();
            if (GlobalCityVar.CityFileExists)
            {
                NewAdditionOnCity objNewAdtnCity = new NewAdditionOnCity();
                dtGlobalCity = objNewAdtnCity.GetDataFromFile("USA", "Y");
            }
            int rowCount = 0;
            for (int arrItem = 0; arrItem < this.USACityY.Length; arrItem++)
            {
                for (int rowItem = rowCount; rowItem < dtGlobalCity.Rows.Count; rowItem++)
                {
                    if (string.Compare(this.USACityY[arrItem], dtGlobalCity.Rows[rowItem]["Place"].ToString()) > 0)
                    {
                        GCity.GlobalCityName.Add(dtGlobalCity.Rows[rowItem]["Place"].ToString());
                        GCity.GlobalCityData.Add(dtGlobalCity.Rows[rowItem]["Code"].ToString() + "#"
                                + dtGlobalCity.Rows[rowItem]["district"].ToString() + "#"
                                + dtGlobalCity.Rows[rowItem]["Latitude"].ToString() + "#"
                                + dtGlobalCity.Rows[rowItem]["Longitude"].ToString() + "#");
                        ++rowCount;
                    }
                }
                GCity.GlobalCityName.Add(this.USACityY[arrItem]);
                GCity.GlobalCityData.Add(this.USACityYData[arrItem]);
            }
            for (int rowItem = rowCount; rowItem < dtGlobalCity.Rows.Count; rowItem++)
            {
                GCity.GlobalCityName.Add(dtGlobalCity.Rows[rowItem]["Place"].ToString());
                GCity.GlobalCityData.Add(dtGlobalCity.Rows[rowItem]["Code"].ToString() + "#"
                        + dtGlobalCity.Rows[rowItem]["district"].ToString() + "#"
                        + dtGlobalCity.Rows[rowItem]["Latitude"].ToString() + "#"
                        + dtGlobalCity.Rows[rowItem]["Longitude"].ToString() + "#");
            }
            GCity.gCode = "y";
        }
    }
}
