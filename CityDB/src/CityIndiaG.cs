namespace CityDB
{
    /// <summary>
    /// The built-in Indian places starting with G. Their list is not in the sources, so a look-up
    /// lists only the places that the user added for "Ind." starting with G, in the
    /// "Code#district#Latitude#Longitude#" form of the other letter classes.
    /// </summary>
    public class CityIndiaG
    {
        public void InitializeCityInArray(int Lmt1)
        {
        }

        public void CopyCityInData(ref GlobalCityVar GCity)
        {
            GCity.CopyUserPlaces("Ind.", "G");
            GCity.gCode = "g";
        }
    }
}
