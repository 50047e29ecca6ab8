namespace CityDB
{
    /// <summary>
    /// The built-in Indian places starting with G. Their list is not in the sources, so a look-up
    /// lists no place: like the other letter classes, CopyCityInData adds the user's places only in
    /// front of a built-in name.
    /// </summary>
    public class CityIndiaG
    {
        public void InitializeCityInArray(int Lmt1)
        {
        }

        public void CopyCityInData(ref GlobalCityVar GCity)
        {
            GCity.GlobalCityName.Clear();

            GCity.GlobalCityData.Clear();
        }
    }
}
