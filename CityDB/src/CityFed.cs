namespace CityDB
{
    /// <summary>
    /// The cities of one state of the Federated States of Micronesia, from CityD's "F.S." list.
    /// </summary>
    public class CityFed : CityDroc
    {
        public CityFed()
        {
            MyCountryCode = "F.S.";
        }
    }
}
