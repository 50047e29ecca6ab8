/*
 * Holds seven built-in place names starting with Q, each paired with a data string at the same
 * index. These are merged into GCity's shared lists: InitializeCityUSAArray fills the arrays only
 * for the matching key, and CopyCityUSAData then clears GCity. It interleaves rows for letter Q
 * whose Place sorts before each built-in name, appends the rest and sets gCode to q.
 */
using System.Data;
using System;

namespace CityDB
{
	public class CityUSAQ
	{
		private string[] CityDat;

		private string[] CityNam;

		public void InitializeCityUSAArray(int Lmt1)
		{
			if(Lmt1 == 0xe5498e)
			{
				CityNam = new string[7];
				CityNam[0] = "Quachita";
				CityNam[1] = "Quay";
				CityNam[2] = "Quebradillas";
				CityNam[3] = "Queen annes";
				CityNam[4] = "Queens";
				CityNam[5] = "Quitman";
				// Quitman appears twice with different data strings; both are kept and copied in
				// this order.
				CityNam[6] = "Quitman";

				CityDat = new string[7];
				CityDat[0] = "LA##32:43N#92:04W#LA0001";
				CityDat[1] = "NM##34:56N#103:45W#NM0001";
				CityDat[2] = "PR##18:28N#66:56W#PR0001";
				CityDat[3] = "MD##38:55N#75:57W#MD0001";
				CityDat[4] = "NY##40:43N#73:52W#NY0001";
				CityDat[5] = "MS##32:02N#88:43W#MS0001";
				CityDat[6] = "GA##30:47N#83:33W#GA0001";
			}
		}

		public void CopyCityUSAData(ref GlobalCityVar GCity)
		{
			GCity.GlobalCityName.Clear();
			GCity.GlobalCityData.Clear();
			DataTable NewDataFromFile = new DataTable();

			if(GlobalCityVar.CityFileExists)
			{
				NewAdditionOnCity NewCity = new NewAdditionOnCity();
				NewDataFromFile = NewCity.GetDataFromFile("USA", "Q");
			}

			int temp = 0;
			for(int i = 0; i < CityNam.Length; i++)
			{
				for(int j = temp; j < NewDataFromFile.Rows.Count; j++)
				{
					if((CityNam[i].CompareTo(NewDataFromFile.Rows[j]["Place"].ToString()) > 0))
					{
						GCity.GlobalCityName.Add(NewDataFromFile.Rows[j]["Place"].ToString());
						GCity.GlobalCityData.Add(NewDataFromFile.Rows[j]["Code"].ToString() +
							"#" + NewDataFromFile.Rows[j]["district"].ToString() + "#" + NewDataFromFile.Rows[j]["Latitude"].ToString() + 
							"#" + NewDataFromFile.Rows[j]["Longitude"].ToString() + "#");
						temp++;
					}
				}
				GCity.GlobalCityName.Add(CityNam[i]);
				GCity.GlobalCityData.Add(CityDat[i]);
			}
			// With only seven built-in names, every file row sorting after Quitman is added here,
			// in table order.
			for(int j = temp; j < NewDataFromFile.Rows.Count; j++)
			{
				GCity.GlobalCityName.Add(NewDataFromFile.Rows[j]["Place"].ToString());
				GCity.GlobalCityData.Add(NewDataFromFile.Rows[j]["Code"].ToString() +
					"#" + NewDataFromFile.Rows[j]["district"].ToString() + "#" + NewDataFromFile.Rows[j]["Latitude"].ToString() + 
					"#" + NewDataFromFile.Rows[j]["Longitude"].ToString() + "#");
			}
			GCity.gCode = "q";
		}
	}
}
