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
    }
}
