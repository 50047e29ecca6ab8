/*
 * Holds the built-in United States places whose names begin with T, each paired with a
 * '#'-separated record, and merges them with user-added places from a city file into the shared
 * lists of a GlobalCityVar. InitializeCityUSAArray must first fill the two parallel arrays.
 * CopyCityUSAData then rebuilds the shared lists in name order.
 */
using System;
using System.Data;

namespace CityDB
{
	/// <summary>
	/// Summary description for CityUSAT.
	/// </summary>

	// This class file includes following cities and corrosponding longitude, latitudes starting with
	// alphabate < T >

	public class CityUSAT
	{
		/// <summary>
		/// Built-in names in ascending order, repeated where places share a name. Index i here
		/// pairs with index i of GCityData, so both arrays must be edited together.
		/// </summary>
		private string[] GCityName ;
		/// <summary>
		/// Each record splits on '#' into a state code, an empty field, latitude as degrees:minutes
		/// N, longitude as degrees:minutes W and a trailing code.
		/// </summary>
		private string[] GCityData ;
															
		public void InitializeCityUSAArray(int Lmt1)
		{
			// Any other argument returns at once and leaves both arrays null, so a later
			// CopyCityUSAData call throws when it reads GCityName.Length.
			if(Lmt1 != 15026574)
				return;
															
			GCityName = new string[]
			{
				"Talbot", "Talbot", "Talladega", "Tallahatchie", "Tallapoosa", "Tama",
				"Taney", "Tangipahoa", "Taos", "Tarrant", "Tattnall", "Taylor", "Taylor",
				"Taylor", "Taylor", "Taylor", "Taylor", "Taylor", "Tazewell", "Tazewell", "Teaneck",
				"Tehama", "Telfair", "Tensas", "Terrebonne", "Terrell", "Terrell", "Terry", "Teton",
				"Teton", "Texas", "Texas", "Thayer", "Thomas", "Thomas", "Thomas", "Throckmorton",
				"Thurston", "Tift", "Tillamook", "Tioga", "Tioga", "Tippah", "Tippecanoe", "Tipton",
				"Tipton", "Tishomingo", "Toa alta", "Toa baja", "Todd", "Todd", "Tolland", "Tompkins",
				"Tooele", "Toole", "Toombs", "Torrance", "Towner", "Towns", "Traverse", "Travis", "Trego",
				"Trempealeau", "Trigg", "Trimble", "Trinity", "Trinity", "Tripp", "Troup", "Trousdale",
				"Trujilloo alto", "Trumbull", "Tulare", "Tulsa", "Tunica", "Tuolumne", "Turner", "Turner",
				"Tuscaloosa", "Tuscarawas", "Tuscola", "Twin falls", "Tyler", "Tyler"
			};										
				
			GCityData = new string[]
			{
				"MD##38:50N#76:20W#MD0001", "GA##32:41N#84:31W#GA0001", "AL##33:26N#86:06W#AL0001", 
					"MS##34:10N#90W#MS0001", "AL##32:32N#85:53W#AL0001", 
					"IA##41:58N#92:34W#IA0001", 
					"MO##36:44N#93:02W#MO0001", 
					"LA##30:52N#90:30W#LA0001", 
					"NM##36:24N#105:34W#NM0001", 
					"TX##32:49N#97:04W#TX0001", 
					"GA##32:50N#83:38W#GA0001", 
					"TX##30:34N#97:24W#TX0001", 
					"GA##34:05N#84:59W#GA0001", 
					"WV##39:02N#78:58W#WV0001", 
					"KY##38:01N#85:20W#KY0001", 
					"WI##44:19N#91:07W#WI0001", 
					"FL##30:26N#82:17W#FL0001", 
					"IA##41:16N#95:31W#IA0001", 
					"IL##40:29N#89:19W#IL0001", 
					"VA##37:06N#81:31W#VA0001", 
					"NJ##40:53N#74W#NJ0001", 
					"CA##40:01N#122:07W#CA0001", 
					"GA##32:04N#81:08W#GA0001", 
					"LA##32:09N#91:24W#LA0001", 
					"LA##29:30N#90:50W#LA0001", 
					"TX##32:44N#96:16W#TX0001", 
					"GA##31:37N#83:44W#GA0001", 
					"TX##30:05N#93:55W#TX0001", 
					"WY##43:35N#110:49W#WY0001", 
					"ID##43:53N#111:40W#ID0001", 
					"MO##37:34N#91:41W#MO0001", 
					"OK##35:32N#97:57W#OK0001", 
					"NE##41:12N#97:29W#NE0001", 
					"NE##42:20N#100:19W#NE0001", 
					"GA##30:50N#83:58W#GA0001", 
					"KS##38:34N#98:12W#KS0001", 
					"TX##33:10N#99:10W#TX0001", 
					"NE##42:10N#96:42W#NE0001", 
					"GA##31:27N#83:31W#GA0001", 
					"OR##45:27N#123:50W#OR0001", 
					"PA##41:54N#77:08W#PA0001", 
					"NY##42:06N#76:21W#NY0001", 
					"MS##34:50N#89:11W#MS0001", 
					"IN##41:12N#86:06W#IN0001", 
					"IN##40:16N#86:02W#IN0001", 
					"TN##35:24N#89:49W#TN0001", 
					"MS##34:38N#88:13W#MS0001", 
					"PR##18:23N#66:14W#PR0001", 
					"PR##18:26N#66:15W#PR0001", 
					"KY##37:43N#84:38W#KY0001", 
					"MN##46:57N#95:06W#MN0001", 
					"CT##41:52N#72:22W#CT0001", 
					"NY##42:08N#75:16W#NY0001", 
					"UT##40:31N#112:17W#UT0001", 
					"MT##47:19N#115:01W#MT0001", 
					"GA##32:02N#82:20W#GA0001", 
					"NM##34:20N#105:31W#NM0001", 
					"ND##48:20N#100:24W#ND0001", 
					"GA##32N#82:45W#GA0001", 
					"MN##44:20N#94:01W#MN0001", 
					"TX##31:08N#97W#TX0001", 
					"KS##38:53N#99:53W#KS0001", 
					"WI##44N#91:26W#WI0001", 
					"KY##36:53N#87:56W#KY0001", 
					"KY##37N#84:44W#KY0001", 
					"CA##40:52N#123:31W#CA0001", 
					"TX##30:56N#95:22W#TX0001", 
					"SD##43:13N#97:57W#SD0001", 
					"GA##30:50N#83:20W#GA0001", 
					"TN##36:23N#86:24W#TN0001", 
					"PR##18:21N#66W#PR0001", 
					"OH##41:40N#80:57W#OH0001", 
					"CA##36:12N#119:20W#CA0001", 
					"OK##36:09N#95:59W#OK0001", 
					"MS##34:41N#90:22W#MS0001", 
					"CA##37:57N#120:14W#CA0001", 
					"GA##31:35N#84:06W#GA0001", 
					"SD##43:13N#96:59W#SD0001", 
					"AL##33:12N#87:34W#AL0001", 
					"OH##40:23N#81:24W#OH0001", 
					"MI##43:19N#83:39W#MI0001", 
					"ID##42:33N#114:27W#ID0001",
					"WV##39:25N#80:49W#WV0001", 
					"TX##32:21N#95:18W#TX0001" 
			};										
		}												

		public void CopyCityUSAData(ref GlobalCityVar GCity)
		{
			// Both lists are emptied first, so after this call they hold only the T set.
			GCity.GlobalCityName.Clear();
			GCity.GlobalCityData.Clear();

			// With no city file this table keeps zero rows, so both row loops run zero times and
			// only built-in entries are copied.
			DataTable dt = new DataTable();

			if(GlobalCityVar.CityFileExists)
			{
				NewAdditionOnCity obj = new NewAdditionOnCity();
				dt = obj.GetDataFromFile("USA", "T");
			}

			// Counts file rows already placed. Each inner pass starts there, so with sorted rows a
			// placed row is not visited again.
			int dtIndex = 0;

			// The merge expects the file rows sorted by Place; user rows that sort after the last
			// built-in name are appended after the loop.
			for(int i = 0; i < GCityName.Length; i++)
			{
				for(int j = dtIndex; j < dt.Rows.Count; j++)
				{
					// Example: with file rows "Tacoma" and "Tallahassee", "Talbot" is greater than
					// "Tacoma" because 'l' > 'c', so Tacoma is added first and dtIndex becomes 1.
					// "Tallahassee" waits until "Tallahatchie", which is greater because its
					// eighth letter 't' beats 's'.
					if(GCityName[i].CompareTo(dt.Rows[j]["Place"].ToString()) > 0)
					{
						GCity.GlobalCityName.Add(dt.Rows[j]["Place"].ToString());
						// File rows become Code#district#Latitude#Longitude#, built from those
						// named table columns.
						GCity.GlobalCityData.Add(dt.Rows[j]["Code"].ToString() + "#" + dt.Rows[j]["district"].ToString() + 
							"#" + dt.Rows[j]["Latitude"].ToString() + "#" + dt.Rows[j]["Longitude"].ToString() + "#");

						dtIndex++;
					}
				}
					
				// The built-in entry follows every file row that sorted before it, and both lists
				// grow together so their indexes stay aligned.
				GCity.GlobalCityName.Add(GCityName[i]);
				GCity.GlobalCityData.Add(GCityData[i]);
			}
		
			for(int j = dtIndex; j < dt.Rows.Count; j++)
			{
				GCity.GlobalCityName.Add(dt.Rows[j]["Place"].ToString());
				GCity.GlobalCityData.Add(dt.Rows[j]["Code"].ToString() + "#" + dt.Rows[j]["district"].ToString() + 
					"#" + dt.Rows[j]["Latitude"].ToString() + "#" + dt.Rows[j]["Longitude"].ToString() + "#");
			}

			// Tags the shared object with the lowercase letter whose entries it now holds.
			GCity.gCode = "t";
		}		
	}
}
