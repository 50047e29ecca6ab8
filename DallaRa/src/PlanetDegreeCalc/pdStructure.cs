namespace PlanetDegreeCalc
{
	/// <summary>
	/// Angles are split into degree, minute and second ints, with the direction held separately as
	/// strings.
	/// </summary>
	public struct pdStructure
	{
		public string etut;

		public string lon_e_w;

		public string lat_n_s;

		public string ephe;

		public string plansel;

		public string ctr;

		public string hsysname;

		public string sast;

		public int mday;

		public int mon;

		public int hour;

		public int min;

		public int sec;

		public int year;

		public int lon_deg;

		public int lon_min;

		public int lon_sec;

		public int lat_deg;

		public int lat_min;

		public int lat_sec;

		public int Zone_deg;

		public int Zone_min;

		public int Zone_sec;

		public string Zone_e_w;

		public string TCorrectionCode;

		public long alt;
	}
}
