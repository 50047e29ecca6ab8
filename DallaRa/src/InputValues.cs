namespace DallaRa
{
	public struct InputValues
	{
		public byte MuCategory;

		public byte MuSubCategory;

		public DtType FromDt;

		public DtType ToDt;

		public TmType FromTm;

		public TmType ToTm;

		public LatLongType lat;

		public LatLongType longi;

		public LatLongType zone;

		public double TCor;

		public string FromTime;

		public string ToTime;

		/// <summary>
		/// The Rasi and Nak fields are signed and can hold negative values. The Sex fields are
		/// unsigned bytes.
		/// </summary>
		public sbyte BirthRasi1;

		public sbyte BirthRasi2;

		public byte Sex1;

		public byte Sex2;

		public sbyte BirthNak1;

		public sbyte BirthNak2;
	}
}
