namespace PlanetDegreeCalc
{
	public interface IPlanetDegreeCalc
	{
		double SunSet(double MyDate);

		double EquTime(double MyDate);

		double SunRise(double MyDate);

		/// <summary>
		/// Date and time are passed as strings, unlike the other methods, which take a day number.
		/// </summary>
		double Days(string MyDate, string MyTime);

		double Asn(double x);

		double Acs(double x);

		/// <summary>
		/// This sets shared state that the other calculations may use, so call it before them.
		/// </summary>
		void AstronomyGlobalVar(string txtDOB, string txtTOB, double txtTcor, double Latitude1, double Longitude1, double Zone1, bool TrueRahu1, double Ayanamsa, double Lmt11);

		double earth(double DayNum);

		double moon1(double DayNum);

		double Ayanamsa(double DayNum);

		double Nutation(double tjd_ut);

		/// <summary>
		/// The planet is chosen by a byte number, Plno.
		/// </summary>
		double CalcDegree(double tjd_ut, byte Plno);

		string ChangeDateFormat(double Mydaynum);
	}
}
