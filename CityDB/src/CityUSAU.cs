using System;
using System.Data;

namespace CityDB
{
	/// <summary>
	/// Summary description for CityUSAU.
	/// </summary>

	// This class file includes following cities and corrosponding longitude, latitudes starting with
	// alphabate < U >

	public class CityUSAU
	{
		private string[] GCityName ;
		private string[] GCityData ;
															
		/// <summary>
		/// Any value other than 15026574 returns with both arrays unset, and CopyCityUSAData would
		/// then fail.
		/// </summary>
		public void InitializeCityUSAArray(int Lmt1)
		{
			if(Lmt1 != 15026574)
				return;
															
			// Kept in ascending order for the merge; each "Union" is a different place, told apart
			// by its GCityData entry.
			GCityName = new string[]
			{
				"Uintah", "Ulster", "Umatilla", "Unicoi", "Union", "Union", "Union", "Union", "Union",
				"Union", "Union", "Union", "Union", "Union", "Union", "Union", "Union", "Union", "Union",
				"Union", "Union", "Union", "Upton", "Utah", "Utica", "Utuado", "Uvalde"
			};										

			// Must stay parallel to GCityName, one entry per name in the same order.
			GCityData = new string[]
			{
				"UT##41:08N#111:55W#UT0001", "NY##41:59N#73:59W#NY0001", "OR##45:55N#119:20W#OR0001", 
					"TN##36:11N#82:20W#TN0001", "FL##28:34N#81:14W#FL0001", 
					"GA##33:09N#84:03W#GA0001", 
					"IL##40:01N#87:38W#IL0001", 
					"IN##38:27N#87:26W#IN0001", 
					"IA##42:14N#93:03W#IA0001", 
					"KY##38:56N#84:40W#KY0001", 
					"LA##30:05N#90:54W#LA0001", 
					"MS##34:29N#88:57W#MS0001", 
					"PA##39:50N#76:03W#PA0001", 
					"SC##34:42N#81:37W#SC0001", 
					"AR##33:04N#92:20W#AR0001", 
					"TN##35:26N#89:47W#TN0001", 
					"NJ##40:41N#74:15W#NJ0001", 
					"NM##32:50N#108:04W#NM0001", 
					"NC##35:05N#80:30W#NC0001", 
					"OH##40:11N#84:48W#OH0001", 
					"OR##45:12N#117:51W#OR0001", 
					"SD##44:33N#102:40W#SD0001", 
					"TX##30N#97:15W#TX0001", 
					"UT##39:41N#111:09W#UT0001", 
					"NY##43:6N#75:13W#NY0001", 
					"PR##18:16N#66:42W#PR0001", 
					"TX##29:12N#99:47W#TX0001" 
			};										
		}												

		/// <summary>
		/// Clears the shared lists and refills them with built-in "U" names merged with file rows
		/// that sort before each one; rows past the last built-in name go at the end.
		/// </summary>
		public void CopyCityUSAData(ref GlobalCityVar GCity)
		{
			GCity.GlobalCityName.Clear();
			GCity.GlobalCityData.Clear();

			DataTable dt = new DataTable();

			if(GlobalCityVar.CityFileExists)
			{
				NewAdditionOnCity obj = new NewAdditionOnCity();
				dt = obj.GetDataFromFile("USA", "U");
			}

			int dtIndex = 0;

			for(int i = 0; i < GCityName.Length; i++)
			{
				for(int j = dtIndex; j < dt.Rows.Count; j++)
				{
					// A file row sorting after "Uvalde" is added after this loop, and a row equal to a
					// built-in name goes after it.
					if(GCityName[i].CompareTo(dt.Rows[j]["Place"].ToString()) > 0)
					{
						GCity.GlobalCityName.Add(dt.Rows[j]["Place"].ToString());
						GCity.GlobalCityData.Add(dt.Rows[j]["Code"].ToString() + "#" + dt.Rows[j]["district"].ToString() + 
							"#" + dt.Rows[j]["Latitude"].ToString() + "#" + dt.Rows[j]["Longitude"].ToString() + "#");

						// Counts taken rows, so the next outer pass starts past them.
						dtIndex++;
					}
				}
					
				GCity.GlobalCityName.Add(GCityName[i]);
				GCity.GlobalCityData.Add(GCityData[i]);
			}

			for(int j = dtIndex; j < dt.Rows.Count; j++)
			{
				GCity.GlobalCityName.Add(dt.Rows[j]["Place"].ToString());
				GCity.GlobalCityData.Add(dt.Rows[j]["Code"].ToString() + "#" + dt.Rows[j]["district"].ToString() + 
					"#" + dt.Rows[j]["Latitude"].ToString() + "#" + dt.Rows[j]["Longitude"].ToString() + "#");
			}

			GCity.gCode = "u";
		}		
	}
}
