/*
 * Provides the V set of built-in place names and records and merges them with the V rows of the
 * user city file. The merged result goes into a caller's GlobalCityVar, replacing whatever it
 * held. The arrays exist only after InitializeCityUSAArray receives the expected value. Merging
 * walks the names in order and inserts each file row just before the first built-in name that
 * sorts above it.
 */
using System;
using System.Data;

namespace CityDB
{
	/// <summary>
	/// Summary description for CityUSAV.
	/// </summary>

	// This class file includes following cities and corrosponding longitude, latitudes starting with
	// alphabate < V >

	public class CityUSAV
	{
		/// <summary>
		/// Sorted names, repeated for places that share a name. They are read by index alongside
		/// GCityData.
		/// </summary>
		private string[] GCityName ;
		/// <summary>
		/// Records in the same order as GCityName, one per name.
		/// </summary>
		private string[] GCityData ;
															
		public void InitializeCityUSAArray(int Lmt1)
		{
			// Any other value leaves both arrays null, and CopyCityUSAData then fails at
			// GCityName.Length.
			if(Lmt1 != 15026574)
				return;
															
			GCityName = new string[]
			{
				"Val verde", "Valdez-cordova", "Valencia", "Valley", "Valley", "Valley", "Van buren", 
					"Van buren", "Van buren", "Van buren", "Van wert", "Vance", "Vega alta", "Vega baja", 
					"Venango", "Ventura", "Vermilion", "Vermilion", "Vermillion", "Vernon", "Vernon", 
					"Vernon", "Victoria", "Viennna", "Vieques", "Vigo", "Vilas", "Villalba", "Vinton", 
					"Virginia beach", "Volusia"
			};										

			GCityData = new string[]
			{
				"TX##26:10N#98:04W#TX0001", "AK##61:07N#146:17W#AK0001", "NM##34:47N#106:41W#NM0001", 
					"NE##41:18N#96:20W#NE0001", "MT##48:42N#107:14W#MT0001", 
					"ID##46:25N#116:58W#ID0001", 
					"IA##42:05N#90:21W#IA0001", 
					"MI##42:13N#83:29W#MI0001", 
					"AR##35:26N#94:20W#AR0001", 
					"TN##35:07N#89:04W#TN0001", 
					"OH##40:52N#84:35W#OH0001", 
					"NC##35:20N#77:08W#NC0001", 
					"PR##18:24N#66:19W#PR0001", 
					"PR##18:26N#66:23W#PR0001", 
					"PA##41:22N#79:48W#PA0001", 
					"CA##34:16N#119:17W#CA0001", 
					"IL##39:34N#87:35W#IL0001", 
					"LA##30N#92:50W#LA0001", 
					"IN##39:53N#87:27W#IN0001", 
					"MO##40:21N#91:29W#MO0001", 
					"WI##42:54N#88:15W#WI0001", 
					"LA##32:23N#92:34W#LA0001", 
					"TX##28:48N#97W#TX0001", 
					"VA##38:54N#77:15W#VA0001", 
					"PR##18:25N#65:50W#PR0001", 
					"IN##38:48N#87:15W#IN0001", 
					"WI##45:15N#89:21W#WI0001", 
					"PR##18:07N#66:29W#PR0001", 
					"OH##39:14N#82:26W#OH0001", 
					"VA##36:51N#75:58W#VA0001", 
					"FL##29:10N#81:31W#FL0001" 
			};										
		}												

		public void CopyCityUSAData(ref GlobalCityVar GCity)
		{
			GCity.GlobalCityName.Clear();
			GCity.GlobalCityData.Clear();

			// This stays a table with no rows when no city file exists, so only built-in entries
			// are copied.
			DataTable dt = new DataTable();

			if(GlobalCityVar.CityFileExists)
			{
				NewAdditionOnCity obj = new NewAdditionOnCity();
				dt = obj.GetDataFromFile("USA", "V");
			}

			int dtIndex = 0;

			for(int i = 0; i < GCityName.Length; i++)
			{
				// Example: a file row "Vega" is added just before "Vega alta", because the longer
				// string with the same start compares greater.
				for(int j = dtIndex; j < dt.Rows.Count; j++)
				{
					// Strictly greater: a file row equal to a built-in name goes after it, and
					// rows past "Volusia" are added after the loop.
					if(GCityName[i].CompareTo(dt.Rows[j]["Place"].ToString()) > 0)
					{
						GCity.GlobalCityName.Add(dt.Rows[j]["Place"].ToString());
						GCity.GlobalCityData.Add(dt.Rows[j]["Code"].ToString() + "#" + dt.Rows[j]["district"].ToString() + 
							"#" + dt.Rows[j]["Latitude"].ToString() + "#" + dt.Rows[j]["Longitude"].ToString() + "#");

						dtIndex++;
					}
				}
					
				// Added after any file rows that sorted below it, keeping names and records at
				// matching indexes.
				GCity.GlobalCityName.Add(GCityName[i]);
				GCity.GlobalCityData.Add(GCityData[i]);
			}

			for(int j = dtIndex; j < dt.Rows.Count; j++)
			{
				GCity.GlobalCityName.Add(dt.Rows[j]["Place"].ToString());
				GCity.GlobalCityData.Add(dt.Rows[j]["Code"].ToString() + "#" + dt.Rows[j]["district"].ToString() + 
					"#" + dt.Rows[j]["Latitude"].ToString() + "#" + dt.Rows[j]["Longitude"].ToString() + "#");
			}

			// Marks the shared lists as holding the V set.
			GCity.gCode = "v";
		}		
	}
}
