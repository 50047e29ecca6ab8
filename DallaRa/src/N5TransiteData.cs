namespace DallaRa
{
	/// <summary>
	/// One record covers a FromDate–ToDate span, with Percentage stored as a short.
	/// </summary>
	public struct N5TransiteData
	{
		public double FromDate;

		public double ToDate;

		public short Percentage;
	}
}
