using System.Collections;

namespace CityDB
{
    /// <summary>
    /// Holds per-country city lists and a code; CityFileExists is static, so each new instance
    /// resets it for every user.
    /// </summary>
    public class GlobalCityVar
    {
        public System.Collections.ArrayList GlobalCityData;
		public System.Collections.ArrayList GlobalCityName;
		public string gCode;
		public static bool CityFileExists;

		public GlobalCityVar()
		{
			GlobalCityData = new ArrayList();
			GlobalCityName = new ArrayList();
			gCode = "";
			CityFileExists = false;
		}

		/// <summary>The lists of a code whose built-in places are not in the sources: only the places
		/// that the user added (rows of NewAdditionOnCity), in the "Code#district#Latitude#Longitude#"
		/// form of the built-in lists.</summary>
		internal void CopyUserPlaces(string countryCode, string firstLetter)
		{
			GlobalCityName.Clear();
			GlobalCityData.Clear();
			if (CityFileExists == true)
			{
				System.Data.DataTable dt = new NewAdditionOnCity().GetDataFromFile(countryCode, firstLetter);
				for (int i = 0; i < dt.Rows.Count; i++)
				{
					GlobalCityName.Add(dt.Rows[i]["Place"].ToString());
					GlobalCityData.Add(dt.Rows[i]["Code"].ToString() + "#" + dt.Rows[i]["district"].ToString() + "#" + dt.Rows[i]["Latitude"].ToString() + "#" + dt.Rows[i]["Longitude"].ToString() + "#");
				}
			}
		}
    }
}
