namespace DallaRa
{
	public struct TransiteHeader
	{
		/// <summary>
		/// Each count N1–N5 pairs with the StDate/EndDate range of the same suffix.
		/// </summary>
		public int N1;

		public int N2;

		public int N3;

		public int N4;

		public int N5;

		public double StDateN1;

		public double EndDateN1;

		public double StDateN2;

		public double EndDateN2;

		public double StDateN3;

		public double EndDateN3;

		public double StDateN4;

		public double EndDateN4;

		public double StDateN5;

		public double EndDateN5;
	}
}
