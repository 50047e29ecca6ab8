namespace CityDB
{
    /// <summary>
    /// The built-in places of the countries whose codes start with S. Their lists are not in the
    /// sources, so a look-up lists no place: like the other country classes, CopyCitySData adds the
    /// user's places only in front of a built-in name.
    /// </summary>
    public class CityS
    {
        public void InitializeCitySArray(string MyCountryCode, int Lmt1)
        {
        }

        public void CopyCitySData(ref GlobalCityVar GCity)
        {
            GCity.GlobalCityName.Clear();

            GCity.GlobalCityData.Clear();
        }
    }
}
