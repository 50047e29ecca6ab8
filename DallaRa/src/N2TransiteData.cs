namespace DallaRa
{
	/// <summary>
	/// This has the same layout as N4TransiteData, a date paired with a short SunDeg.
	/// </summary>
	public struct N2TransiteData
	{
		public double Date;

		public short SunDeg;
	}
}
