namespace DallaRa
{
	public struct N4TransiteData
	{
		public double Date;

		public short SunDeg;
	}
}
