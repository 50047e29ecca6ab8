namespace DallaRa
{
	public struct N3TransiteData
	{
		public double Date;

		/// <summary>
		/// SRNP is an array reference, so copying this struct shares the same array.
		/// </summary>
		public byte[] SRNP;
	}
}
