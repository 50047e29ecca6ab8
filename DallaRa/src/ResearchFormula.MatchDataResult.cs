/*
 * Builds two charts, one per person, and returns the table that Formula produces from them. For
 * each person, the raw strings are parsed into a SetClass and copied into the shared
 * GlobalFunction.ActiveSet. Then SetAstroData runs, and the planet degrees and CalcPlnDegreeSayan
 * output are read back as comma-joined strings. Because ActiveSet is replaced for the second
 * person, the first chart's strings must be taken before that.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Data;
using System.Data.SQLite;
using System.Linq;

namespace DallaRa {
	public partial class ResearchFormula {

		/// <summary>
		/// GrandAvgTotal, Probability and the returned table all come straight from Formula.
		/// </summary>
		public System.Data.DataTable GetResultOnMatchData(string DOB1, string TOB1, string Latitude1, string Longitude1, string Zone1, string strTCor1, int Sex1,
									string DOB2, string TOB2, string Latitude2, string Longitude2, string Zone2, string strTCor2, int Sex2, string EventDate, string TableName,
									out float GrandAvgTotal, out int Probability) {

			SetClass Set = new SetClass();
			Set.Sex = (Byte)Sex1;
			Set.DOB.StrToDtType(DOB1);
			Set.TOB.StrToTmType(TOB1);
			Set.Latitude.StrToLatLongType(Latitude1);
			Set.Longitude.StrToLatLongType(Longitude1);
			Set.Zone.StrToLatLongType(Zone1);
			// LMT takes the correction as zone minus longitude over 15. For example, 82.5 and 75
			// give 0.5. Any unlisted code falls back to StT with zero correction.
			switch (strTCor1) {
				case "N":
					Set.TCorString = "N";
					Set.TCor = -1;
					break;
				case "E":
					Set.TCorString = "E";
					Set.TCor = -2;
					break;
				case "ET":
					Set.TCorString = "ET";
					Set.TCor = -0.5;
					break;
				case "LMT":
					Set.TCorString = "LMT";
					Set.dZone = Set.Zone.StrDeg();
					Set.dLongitude = Set.Longitude.StrDeg();
					Set.TCor = ((Set.dZone - Set.dLongitude) / 15);
					break;
				case "StT":
					Set.TCorString = "StT"; ;
					Set.TCor = 0.0;
					break;
				case "GMT":
					Set.TCorString = "GMT";
					Set.TCor = -1;
					break;
				default:
					Set.TCorString = "StT";
					Set.TCor = 0.0;
					break;

			}
			Astronomy Astro = new Astronomy();
			GlobalFunction.ActiveSet = null;
			GlobalFunction.ActiveSet = new SetClass();

			// The copy has to precede SetAstroData, since PlanetDegree is read from ActiveSet
			// right after it.
			GlobalFunction.ActiveSet.CopyInputVars(ref Set);

			Astro.SetAstroData();
			// Captured now because the second chart replaces ActiveSet below.
			string s1 = string.Join(", ", GlobalFunction.ActiveSet.PlanetDegree);
			double MTime;
			MTime = Astro.Days(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB);
			double[] MyMVPData = Astro.CalcPlnDegreeSayan(MTime, 2);
			string sMVPData = string.Join(", ", MyMVPData);
			Set = null;
			// Set is rebuilt for the second person with the same parsing and correction codes as
			// the first.
			Set = new SetClass();
			Set.Sex = (Byte)Sex2;
			Set.DOB.StrToDtType(DOB2);
			Set.TOB.StrToTmType(TOB2);
			Set.Latitude.StrToLatLongType(Latitude2);
			Set.Longitude.StrToLatLongType(Longitude2);
			Set.Zone.StrToLatLongType(Zone2);
			switch (strTCor2) {
				case "N":
					Set.TCorString = "N";
					Set.TCor = -1;
					break;
				case "E":
					Set.TCorString = "E";
					Set.TCor = -2;
					break;
				case "ET":
					Set.TCorString = "ET";
					Set.TCor = -0.5;
					break;
				case "LMT":
					Set.TCorString = "LMT";
					Set.dZone = Set.Zone.StrDeg();
					Set.dLongitude = Set.Longitude.StrDeg();
					Set.TCor = ((Set.dZone - Set.dLongitude) / 15);
					break;
				case "StT":
					Set.TCorString = "StT"; ;
					Set.TCor = 0.0;
					break;
				case "GMT":
					Set.TCorString = "GMT";
					Set.TCor = -1;
					break;
				default:
					Set.TCorString = "StT";
					Set.TCor = 0.0;
					break;

			}
			GlobalFunction.ActiveSet = null;
			GlobalFunction.ActiveSet = new SetClass();

			GlobalFunction.ActiveSet.CopyInputVars(ref Set);

			Astro.SetAstroData();
			string s2 = string.Join(", ", GlobalFunction.ActiveSet.PlanetDegree);
			// MTime is overwritten here, so Formula receives the second person's day count.
			MTime = Astro.Days(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB);
			MyMVPData = Astro.CalcPlnDegreeSayan(MTime, 2);

			string sMVPData1 = string.Join(", ", MyMVPData);
			// Formula's out argument replaces this value.
			GrandAvgTotal = 0;
			System.Data.DataTable dt = Formula(s1, sMVPData, s2, sMVPData1, MTime, TableName, EventDate, out GrandAvgTotal, out Probability);

			return dt;
		}

	}

}
