namespace DallaRa
{
    public partial class Jamini
    {
        /// <summary>The signs (1..12) of the upagrahas, for the chart of chart number 82; the name LeoChart calls GetUpagrahaRasi by.</summary>
        public void GetDesiraHouseArray(out byte[] Rasi)
        {
            GetUpagrahaRasi(out Rasi);
        }
    }
}
