namespace DallaRa
{
	/// <summary>
	/// Each byte field is limited to 0–255 per dated record.
	/// </summary>
	public struct N1TransiteData
	{
		public double Date;

		public byte SunRasiNx;

		public byte MonRasiNx;

		public byte Karan;

		public byte Yoga;

		public byte Mah;

		public byte Eclipse;
	}
}
