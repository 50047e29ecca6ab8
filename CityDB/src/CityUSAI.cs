using System;


namespace CityDB
{
     public  class CityUSAI
    {
        /// <summary>
        /// USACap and USAlatlong are parallel: entry i of one belongs to entry i of the other. Both
        /// stay null until InitializeCityUSAArray accepts its argument.
        /// </summary>
        private string[] USACap = null;
        private string[] USAlatlong = null;
        public void InitializeCityUSAArray(int Lmt1)
        {

            // Any other value returns at once and leaves both arrays null.
            if (Lmt1 != 15026574)
            {
                return;
            }
            USACap = new string[25] { "Iberville", "Ida", "Idaho", "Imperial", "Indian river", "Indiana", "Ingham", "Inyo", "Ionia", "Iosco", "Iowa", "Iredell", "Iron", "Iron", "Iron", "Iron", "Iroquois", "Irwin", "Isabela", "Isabella", "Isanti", "Island", "Isle of wight", "Issaquena", "Itasca" };
            USAlatlong = new string[25] { "LA##30:17N#91:07W#LA0001", "IA##42:20N#95:28W#IA0001", "ID##43:49N#115:50W#ID0001", "CA##32:50N#115:34W#CA0001", "FL##28:33N#80:47W#FL0001", "PA##40:37N#79:09W#PA0001", "MI##42:33N#84:17W#MI0001", "CA##37:50N#118:50W#CA0001", "MI##42:59N#85:04W#MI0001", "MI##42:33N#84:05W#MI0001", "IA##41:39N#91:31W#IA0001", "NC##33:55N#78:35W#NC0001", "MI##46:05N#88:38W#MI0001", "WI##46:24N#90:19W#WI0001", "UT##37:44N#113:14W#UT0001", "MO##37:41N#90:38W#MO0001", "IL##40:49N#87:34W#IL0001", "GA##31:38N#83:22W#GA0001", "PR##18:30N#67:01W#PR0001", "MI##43:41N#84:47W#MI0001", "MN##45:29N#93:14W#MN0001", "WA##47:38N#122:31W#WA0001", "VA##36:54N#76:42W#VA0001", "MS##32:46N#90:56W#MS0001", "MN##47:17N#95:14W#MN0001" };
        }

        public void CopyCityUSAData(ref GlobalCityVar GCity)
        {
            System.Data.DataTable dtble = new System.Data.DataTable();
            GCity.GlobalCityName.Clear();
            GCity.GlobalCityData.Clear();
            if (GlobalCityVar.CityFileExists == true)
            {
                NewAdditionOnCity ObjNew = new NewAdditionOnCity();
                dtble = ObjNew.GetDataFromFile("USA", "I");
            }
            int temp1 = 0;
            for (int i = 0; i < USACap.Length; i++)
            {
                for (int j = temp1; j < dtble.Rows.Count; j++)
                {
                    // A file row is placed ahead of the current built-in name when that name sorts
                    // after it under the culture-aware string.CompareTo. A row equal to a built-in
                    // name fails this test and lands after that name.
                    if (USACap[i].CompareTo(dtble.Rows[j]["Place"].ToString()) > 0)
                    {
                        GCity.GlobalCityName.Add(dtble.Rows[j]["Place"].ToString());
                        GCity.GlobalCityData.Add(dtble.Rows[j]["Code"].ToString() + "#" + dtble.Rows[j]["district"].ToString() + "#" + dtble.Rows[j]["Latitude"].ToString() + "#" + dtble.Rows[j]["Longitude"].ToString() + "#");
                        temp1++;
                    }
                }

                GCity.GlobalCityName.Add(USACap[i].ToString());
                GCity.GlobalCityData.Add(USAlatlong[i].ToString());
            }
            for (int j = temp1; j < dtble.Rows.Count; j++)
            {
                GCity.GlobalCityName.Add(dtble.Rows[j]["Place"].ToString());
                GCity.GlobalCityData.Add(dtble.Rows[j]["Code"].ToString() + "#" + dtble.Rows[j]["district"].ToString() + "#" + dtble.Rows[j]["Latitude"].ToString() + "#" + dtble.Rows[j]["Longitude"].ToString() + "#");
            }
            GCity.gCode = "i";
        }

    }
}
