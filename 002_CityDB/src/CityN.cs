namespace CityDB
{
    /// <summary>
    /// The built-in places of the countries whose codes start with N. Their lists are not in the
    /// sources, so a look-up lists no place: like the other country classes, CopyCityNData adds the
    /// user's places only in front of a built-in name.
    /// </summary>
    public class CityN
    {
        public void InitializeCityNArray(string MyCountryCode, int Lmt1)
        {
        }

        public void CopyCityNData(ref GlobalCityVar GCity)
        {
            GCity.GlobalCityName.Clear();

            GCity.GlobalCityData.Clear();
        }
    }
}
