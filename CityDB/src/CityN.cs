namespace CityDB
{
    /// <summary>
    /// The built-in places of the countries whose codes start with N. Their lists are not in the
    /// sources, so a look-up lists only the places that the user added for the code, in the
    /// "Code#district#Latitude#Longitude#" form of the other country classes.
    /// </summary>
    public class CityN
    {
        private string CountryName;

        public void InitializeCityNArray(string MyCountryCode, int Lmt1)
        {
            if (Lmt1 != 15026574)
                return;
            CountryName = MyCountryCode;
        }

        public void CopyCityNData(ref GlobalCityVar GCity)
        {
            GCity.CopyUserPlaces(CountryName, "");
        }
    }
}
