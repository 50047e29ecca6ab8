/*
 * Works out house divisions for the chart held in GlobalFunction.ActiveSet. It produces cusp
 * longitudes from an iterative spherical calculation, bhava starts and middles spaced between the
 * first and tenth cusps, each planet's house, and lord, occupant, star and significator tables.
 * Most public Call methods recompute from the global chart on each call and return results through
 * out parameters, usually as a 0-based 30° segment index plus degrees inside that segment. CuspCal
 * fills Cusp and PlanetIncusp; CalcCuspLords and CalcCuspStrengths call it themselves, but the
 * FillBhava-based methods read Cusp[1] and Cusp[10] as they stand. Most methods catch and discard
 * any exception, so outputs can come back null, zeroed or partly filled.
 */
using System;
namespace DallaRa
{
	public partial class House_KP
	{
#region "Variable declaration"
		/// <summary>
		/// Start longitudes of bhavas 1 to 12, with index 0 unused, replaced on every FillBhava
		/// call; BhavaMiddle holds the matching middle longitudes.
		/// </summary>
		internal double[] bhavaStart;
		public double[] BhavaMiddle;
		
		/// <summary>
		/// Per-cusp results of CalcCuspLords. Index 0 is taken from PlanetDegree[0] and Rasi[0],
		/// and indices 1 to 12 from the cusps. cuspRasi is a 1-based segment number, which the Call
		/// methods turn 0-based.
		/// </summary>
		internal byte[] cuspRasiLord;
		internal byte[] cuspNakshatraLord;
		internal byte[] cuspSubSubLord;
		internal byte[] cuspSubLord;
		internal byte[] cuspRasi;
		/// <summary>
		/// Filled by CalcChalitRasi: slot 0 is the reference segment and slots 1 to 12 the possibly
		/// shifted segment of each planet; chalitHouseRasi turns each planet's house back into a
		/// segment number.
		/// </summary>
		internal byte[] chalitRasi;
		internal byte[] chalitHouseRasi;
		
		internal byte[] cuspOwner;
		internal string[] cuspSignLord;
		internal string[] cuspStarLord;
		
		/// <summary>
		/// Rows are cusps 1 to 12, and row 0 stays zero. Columns 1 to 9 list planet numbers in the
		/// order found, and column 0 and unused columns stay 0. CalcCuspTables zeroes these in
		/// place, so an array handed to a caller is overwritten by the next call.
		/// </summary>
		internal byte[,] cuspOccupant = new byte[13, 10];
		internal byte[,] starOwner = new byte[13, 10];
		internal byte[,] starOccupant = new byte[13, 10];
		
		/// <summary>
		/// Last results of CallPlanetSignCalc and CallHouseSignCalc; the same instances are given
		/// to callers.
		/// </summary>
		private sbyte[][] planetSignificators;
		private sbyte[][] houseSignificators;
#endregion
		
		/// <summary>
		/// Arrays of 13 let indices 1 to 12 address cusps or planets directly, leaving index 0 for
		/// the ascendant values.
		/// </summary>
		public House_KP()
		{
			cuspRasi = new byte[13];
			cuspSubLord = new byte[13];
			cuspSubSubLord = new byte[13];
			cuspRasiLord = new byte[13];
			cuspNakshatraLord = new byte[13];
			chalitRasi = new byte[13];
			chalitHouseRasi = new byte[13];
			cuspSignLord = new string[10];
			cuspStarLord = new string[10];
		}
		
		/// <summary>
		/// Returns, for bhavas 1 to 12, each start and middle as a 0-based segment index plus
		/// degrees inside it; index 0 of each output stays 0. Example: a start at 83° gives segment
		/// 2 and 23°.
		/// </summary>
		public void CallChalitDegreesCalc(out double[] pBhavaMiddle, out double[] pBhavaStart, out byte[] pBhavaStartRasi, out byte[] pBhavaMiddleRasi)
		{
			pBhavaMiddle = null;
			pBhavaStart = null;
			pBhavaStartRasi = null;
			pBhavaMiddleRasi = null;

            Util obj = new Util();

            // When Util.bkq returns exactly this string, the method returns at once with all four
            // outputs null.
            if (obj.bkq() == "-94aeaf91074811281")
            {
                return;
            }

            try
			{
				pBhavaMiddle = new double[13];
				pBhavaStart = new double[13];
				pBhavaStartRasi = new byte[13];
				pBhavaMiddleRasi = new byte[13];
				
				// Cusps are not recomputed here, so Cusp[1] and Cusp[10] must already hold values
				// for the active chart.
				FillBhava(GlobalFunction.ActiveSet.Cusp[1], GlobalFunction.ActiveSet.Cusp[10]);
				
				int i;
				for (i = 1; i <= 12; i += 1)
				{
					// The +1.0 and -1.0 cancel, leaving floor(longitude/30), a 0-based segment 0
					// to 11 for longitudes below 360.
					pBhavaStartRasi[i] = Convert.ToByte((Math.Floor(bhavaStart[i] / 30.0) + 1.0) - 1.0);
					pBhavaMiddleRasi[i] = Convert.ToByte((Math.Floor(BhavaMiddle[i] / 30.0) + 1.0) - 1.0);
					
					pBhavaStart[i] = Astronomy.Modulo(bhavaStart[i], 30);
					pBhavaMiddle[i] = Astronomy.Modulo(BhavaMiddle[i], 30);
				}
			}
			catch (System.Exception ex)
			{
			}
		}
		
		/// <summary>
		/// Same bhava work, but returns absolute longitudes instead of segment and offset; the
		/// outputs are ordered start then middle, the reverse of CallChalitDegreesCalc.
		/// </summary>
		public void CallChalitDegreesCalc_ForTransit(out double[] pBhavaStart, out double[] pBhavaMiddle)
		{
			pBhavaStart = null;
			pBhavaMiddle = null;
			
			try
			{
				pBhavaMiddle = new double[13];
				pBhavaStart = new double[13];
				
				FillBhava(GlobalFunction.ActiveSet.Cusp[1], GlobalFunction.ActiveSet.Cusp[10]);
				
				int i;
				for (i = 1; i <= 12; i += 1)
				{
					pBhavaMiddle[i] = BhavaMiddle[i];
					pBhavaStart[i] = bhavaStart[i];
				}
			}
			catch (System.Exception ex)
			{
			}
		}
		
		
		/// <summary>
		/// BhavaConstant is one sixth of the arc from cusp 10 forward to cusp 1. Bhavas 1 to 3 step
		/// by 30 minus that constant and bhavas 4 to 6 by the constant itself, so six steps of each
		/// cover 180°. Example: BHAVA1 100 and Bhava10 358 give a constant of 17. The starts are
		/// then 83, 113, 139, 165, 195 and 229, and the middles 100, 126, 152, 178, 212 and 246.
		/// </summary>
		public void FillBhava(double BHAVA1, double Bhava10)
		{
			try
			{
				// New arrays on every call, so a reference a caller took to the old BhavaMiddle
				// keeps the old values.
				BhavaMiddle = new double[13];
				bhavaStart = new double[13];
				double BhavaConstant = 0.0;
				
				BhavaConstant = Astronomy.Modulo(BHAVA1 - Bhava10, 360) / 6.0;
				bhavaStart[1] = Astronomy.Modulo(BHAVA1 - BhavaConstant, 360);
				BhavaMiddle[1] = Astronomy.Modulo(BHAVA1, 360);
				bhavaStart[2] = Astronomy.Modulo(BHAVA1 + 30.0 - BhavaConstant, 360);
				BhavaMiddle[2] = Astronomy.Modulo(bhavaStart[2] + 30.0 - BhavaConstant, 360);
				
				bhavaStart[3] = Astronomy.Modulo(BhavaMiddle[2] + 30.0 - BhavaConstant, 360);
				BhavaMiddle[3] = Astronomy.Modulo(bhavaStart[3] + 30.0 - BhavaConstant, 360);
				
				bhavaStart[4] = Astronomy.Modulo(BhavaMiddle[3] + 30.0 - BhavaConstant, 360);
				// The middle of bhava 4 is pinned opposite cusp 10 rather than stepped, which
				// closes the first half exactly: 358+180 = 178 in the example above, equal to
				// 165+13.
				BhavaMiddle[4] = Astronomy.Modulo((Bhava10 + 180.0), 360);
				
				bhavaStart[5] = Astronomy.Modulo(BhavaMiddle[4] + BhavaConstant, 360);
				BhavaMiddle[5] = Astronomy.Modulo(bhavaStart[5] + BhavaConstant, 360);
				
				bhavaStart[6] = Astronomy.Modulo(BhavaMiddle[5] + BhavaConstant, 360);
				BhavaMiddle[6] = Astronomy.Modulo(bhavaStart[6] + BhavaConstant, 360);
				short i;
				// Bhavas 7 to 12 mirror 1 to 6, each lying 180° from its opposite.
				for (i = 7; i <= 12; i += 1)
				{
					bhavaStart[i] = Astronomy.Modulo(bhavaStart[i - 6] + 180.0, 360);
					BhavaMiddle[i] = Astronomy.Modulo(BhavaMiddle[i - 6] + 180.0, 360);
				}
				
			}
			catch (System.Exception ex)
			{
			}
		}
		
		/// <summary>
		/// For each index 1 to 12, picks the bhava the planet would fall in by whole segments
		/// counted from a reference segment. If the planet's longitude lies outside that bhava,
		/// from its start to the next bhava's start, the planet is moved one segment back or
		/// forward.
		/// </summary>
		internal void CalcChalitRasi()
		{
			try
			{
				FillBhava(GlobalFunction.ActiveSet.Cusp[1], GlobalFunction.ActiveSet.Cusp[10]);
				
				int i, a, b;
				double buf, buf1;
				
				byte byRasi = 0;
				
				// The reference is the 1-based segment of Cusp[1] for the KP package with a
				// nonzero KPNo, and Rasi[0] otherwise.
				if (GlobalFunction.gPackageType == eModulePackage.KP && GlobalFunction.ActiveSet.KPNo != 0)
				{
					byRasi = Convert.ToByte(Math.Floor(GlobalFunction.ActiveSet.Cusp[1] / 30.0) + 1);
				}
				else
				{
					byRasi = GlobalFunction.ActiveSet.Rasi[0];
				}
				 
				chalitRasi[0] = byRasi;
				
				for (i = 1; i <= 12; i += 1)
				{
					// Example: Rasi 5 with reference 3 gives ((5-3) mod 12)+1 = 3.
					a = (int)(Astronomy.Modulo((GlobalFunction.ActiveSet.Rasi[i] - byRasi), 12) + 1.0);
					buf = GlobalFunction.ActiveSet.PlanetDegree[i] - bhavaStart[a];
					b = a + 1;
					if (b > 12)
					{
						b = 1;
					}
					buf1 = bhavaStart[b] - GlobalFunction.ActiveSet.PlanetDegree[i];
					// Both gaps are made non-negative: buf measures forward from the bhava start
					// to the planet, and buf1 forward from the planet to the next start.
					if (buf < 0.0)
					{
						buf += 360.0;
					}
					if (buf1 < 0.0)
					{
						buf1 += 360.0;
					}
					// A forward gap above 120° means the planet really lies just before the bhava
					// start, a small negative gap wrapped near 360, so it moves one segment back,
					// with 0 wrapping to 12. A buf1 above 120 means it lies past the next start,
					// so it moves forward, with 13 wrapping to 1.
					if (buf > 120.0)
					{
						chalitRasi[i] = GlobalFunction.ActiveSet.Rasi[i];
						chalitRasi[i] -= 1;
						if (chalitRasi[i] == 0)
						{
							chalitRasi[i] = 12;
						}
					}
					else if (buf1 > 120.0)
					{
						chalitRasi[i] = GlobalFunction.ActiveSet.Rasi[i];
						chalitRasi[i] += 1;
						if (chalitRasi[i] > 12)
						{
							chalitRasi[i] = 1;
						}
					}
					else
					{
						chalitRasi[i] = GlobalFunction.ActiveSet.Rasi[i];
					}
					// Turns the planet's house into a segment counted from Rasi[0]: house 4 with
					// Rasi[0] 3 gives ((4+3-2) mod 12)+1 = 6.
					chalitHouseRasi[i] = Convert.ToByte((Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetIncusp[i] + GlobalFunction.ActiveSet.Rasi[0] - 2, 12) + 1.0));
				}
			}
			catch (System.Exception ex)
			{
			}
		}
		
		/// <summary>
		/// Reports only the middle of bhava 10, which FillBhava sets to the middle of bhava 4 plus
		/// 180. That is cusp 10 plus 360, so it equals Cusp[10] once wrapped.
		/// </summary>
		public void CallMidHeavenDegreesCalc(out double pBhavaMiddle, out byte pBhavaMiddleRasi, out byte pBhaveNakshatra, out byte pBhaveRasiLord, out byte pBhaveNakshatraLord, out byte pBhavaSubLord)
		{
			pBhavaMiddle = 0.0;
			pBhavaMiddleRasi = 0;
			pBhaveNakshatra = 0;
			pBhavaSubLord = 0;
			pBhaveNakshatraLord = 0;
			pBhaveRasiLord = 0;
			
			try
			{
				Astronomy objAstro = new Astronomy();
				
				FillBhava(GlobalFunction.ActiveSet.Cusp[1], GlobalFunction.ActiveSet.Cusp[10]);
				
				pBhavaMiddleRasi = Convert.ToByte((Math.Floor(BhavaMiddle[10] / 30.0) + 1.0) - 1.0);
				pBhavaMiddle = Astronomy.Modulo(BhavaMiddle[10], 30);
				
				// The nakshatra index is floor(longitude × 3/40), one per 40/3° arc and 0-based;
				// 178° gives 13.35, so 13.
				pBhaveNakshatra = Convert.ToByte((Math.Floor(BhavaMiddle[10] * 3.0 / 40.0) + 1.0) - 1.0);
				objAstro.KPLords(BhavaMiddle[10], out pBhaveRasiLord, out pBhaveNakshatraLord, out pBhavaSubLord);
			}
			catch (System.Exception ex)
			{
			}
		}
		
		/// <summary>
		/// Adds to the CallChalitDegreesCalc outputs the nakshatra index and the KPLords results
		/// for both the start and the middle of each bhava 1 to 12.
		/// </summary>
		public void CallChalitDegreesCalc1(out double[] pBhavaMiddle, out double[] pBhavaStart, out byte[] pBhavaStartRasi, out byte[] pBhavaMiddleRasi, out byte[] pBhaveStartNakshatra, out byte[] pBhaveStartNakshatraLord, out byte[] pBhavaStartRasiLord, out byte[] pBhavaStartSubLord, out byte[] pBhaveMiddleNakshatra, out byte[] pBhaveMiddleNakshatraLord, out byte[] pBhavaMiddleRasiLord, out byte[] pBhavaMiddleSubLord)
		{
			pBhavaMiddle = null;
			pBhavaStart = null;
			pBhavaStartRasi = null;
			pBhavaMiddleRasi = null;
			pBhaveStartNakshatra = null;
			pBhaveStartNakshatraLord = null;
			pBhavaStartRasiLord = null;
			pBhaveMiddleNakshatra = null;
			pBhaveMiddleNakshatraLord = null;
			pBhavaMiddleRasiLord = null;
			pBhavaStartSubLord = null;
			pBhavaMiddleSubLord = null;
			
			try
			{
                pBhavaStartRasi = new byte[13];
				pBhavaMiddleRasi = new byte[13];
                pBhavaMiddle = new double[13];
                pBhavaStart = new double[13];
				pBhaveStartNakshatra = new byte[13];
				pBhaveStartNakshatraLord = new byte[13];
				pBhavaStartRasiLord = new byte[13];
				pBhavaStartSubLord = new byte[13];
				
				pBhaveMiddleNakshatra = new byte[13];
				pBhaveMiddleNakshatraLord = new byte[13];
				pBhavaMiddleRasiLord = new byte[13];
				pBhavaMiddleSubLord = new byte[13];
				
				// Scratch outputs reused by every KPLords call; each result is copied into the
				// per-bhava arrays before the next call overwrites it.
				byte pBhavaRasiLord = 0;
				byte pBhaveNakshatraLord = 0;
				byte pBhavaSubLord = 0;
                Astronomy objAstro = new Astronomy();
				
                FillBhava(GlobalFunction.ActiveSet.Cusp[1], GlobalFunction.ActiveSet.Cusp[10]);
				int i;
				for (i = 1; i <= 12; i += 1)
				{
					pBhavaStartRasi[i] = Convert.ToByte((Math.Floor(bhavaStart[i] / 30.0) + 1) - 1);
					pBhavaMiddleRasi[i] = Convert.ToByte((Math.Floor(BhavaMiddle[i] / 30.0) + 1) - 1);
					
					pBhavaStart[i] = Astronomy.Modulo(bhavaStart[i], 30);
					pBhavaMiddle[i] = Astronomy.Modulo(BhavaMiddle[i], 30);
					
					pBhaveStartNakshatra[i] = Convert.ToByte((Math.Floor(bhavaStart[i] * 3.0 / 40.0) + 1) - 1.0);
					objAstro.KPLords(bhavaStart[i], out pBhavaRasiLord, out pBhaveNakshatraLord, out pBhavaSubLord);
					pBhavaStartRasiLord[i] = pBhavaRasiLord;
					pBhaveStartNakshatraLord[i] = pBhaveNakshatraLord;
					pBhavaStartSubLord[i] = pBhavaSubLord;
					
					
					pBhaveMiddleNakshatra[i] = Convert.ToByte((Math.Floor(BhavaMiddle[i] * 3.0 / 40.0) + 1) - 1.0);
					objAstro.KPLords(BhavaMiddle[i], out pBhavaRasiLord, out pBhaveNakshatraLord, out pBhavaSubLord);
					pBhavaMiddleRasiLord[i] = pBhavaRasiLord;
					pBhaveMiddleNakshatraLord[i] = pBhaveNakshatraLord;
					pBhavaMiddleSubLord[i] = pBhavaSubLord;
				}
			}
			catch (System.Exception ex)
			{
			}
		}
		
		/// <summary>
		/// CalcCuspLords runs first so that cuspRasi and the PlanetIncusp values written by CuspCal
		/// match the current chart before any table reads them.
		/// </summary>
		internal void CalcCuspTables()
		{
			try
			{
				int i, j;
				cuspOwner = new byte[13];
				CalcCuspLords();
				
				for (i = 1; i <= 12; i += 1)
				{
					cuspOwner[i] = Astronomy.RLord(cuspRasi[i]);
				}
				for (i = 0; i <= 12; i += 1)
				{
					for (j = 0; j <= 9; j += 1)
					{
						cuspOccupant[i, j] = 0;
					}
				}
				
				// Packs the planets 1 to 9 whose house equals cusp i from column 1, in planet
				// order. Example: planets 2 and 7 in house 5 make row 5 read 0, 2, 7, 0, and so
				// on.
				for (i = 1; i <= 12; i += 1)
				{
					int m = 1;
					
					for (j = 1; j <= 9; j += 1)
					{
						if (GlobalFunction.ActiveSet.PlanetIncusp[j] == i)
						{
							cuspOccupant[i, m] = Convert.ToByte(j);
							m += 1;
						}
					}
				}
				
				
				for (i = 0; i <= 12; i += 1)
				{
					for (j = 0; j <= 9; j += 1)
					{
						starOwner[i, j] = 0;
						starOccupant[i, j] = 0;
					}
				}
				
				// starOwner lists the planets whose nakshatra lord is the cusp's owner.
				for (i = 1; i <= 12; i += 1)
				{
					int m = 1;
					
					for (j = 1; j <= 9; j += 1)
					{
						if ((GlobalFunction.ActiveSet.NakshatraLord[j]) == cuspOwner[i])
						{
							starOwner[i, m] = Convert.ToByte(j);
							m += 1;
						}
					}
				}
				
				// starOccupant lists the planets whose nakshatra lord matches any entry in the
				// cusp's occupant row; the break keeps a planet from being listed twice for one
				// cusp.
				for (i = 1; i <= 12; i += 1)
				{
					int n = 1;
					
					for (j = 1; j <= 9; j += 1)
					{
						for (int k = 0; k <= 8; k += 1)
						{
							if (GlobalFunction.ActiveSet.NakshatraLord[j] == cuspOccupant[i, k])
							{
								starOccupant[i, n] = Convert.ToByte(j);
								n += 1;
								break;
							}
						}
					}
				}
			}
			catch (System.Exception ex)
			{
			}
		}
		
		/// <summary>
		/// Recomputes the cusps, using ActiveSet.KPNo only for the KP package and 0 otherwise, and
		/// then the four lords of each cusp longitude.
		/// </summary>
		internal void CalcCuspLords()
		{
			try
			{
				byte i;
				Astronomy objAstro = new Astronomy();
				
				if (GlobalFunction.gPackageType == eModulePackage.KP)
				{
					CuspCal(GlobalFunction.ActiveSet.KPNo);
				}
				else
				{
					CuspCal(0);
				}
				
				//Cusp Rasi and Nakshatra finding
				cuspRasi[0] = GlobalFunction.ActiveSet.Rasi[0];
				objAstro.KPLords(GlobalFunction.ActiveSet.PlanetDegree[0], out cuspRasiLord[0], out cuspNakshatraLord[0], out cuspSubLord[0], out cuspSubSubLord[0]);
				for (i = 1; i <= 12; i += 1)
				{
					// 1-based segment: a cusp at 83° gives floor(2.77)+1 = 3.
					cuspRasi[i] = Convert.ToByte((Math.Floor(GlobalFunction.ActiveSet.Cusp[i] / 30.0) + 1.0));
					
					objAstro.KPLords(GlobalFunction.ActiveSet.Cusp[i], out cuspRasiLord[i], out cuspNakshatraLord[i], out cuspSubLord[i], out cuspSubSubLord[i]);
				}
			}
			catch (System.Exception ex)
			{
			}
		}
		
		/// <summary>
		/// Computes and stores every cusp, then gives each planet 1 to 12 a house by finding the
		/// cusp span that holds its longitude, and stores that as well. A KPNo of 0 passes
		/// PlanetDegree[0] as the starting longitude, and any other value passes
		/// GetKPAyanamsa(KPNo). CalcCusps adds ActiveSet.Dayan to either one.
		/// </summary>
		public void CuspCal(short KPNo)
		{
			try
			{
				if (KPNo == 0)
				{
					CalcCusps(GlobalFunction.ActiveSet.PlanetDegree[0], GlobalFunction.ActiveSet.DayNum, GlobalFunction.ActiveSet.dLatitude, GlobalFunction.ActiveSet.Dayan);
					SaveCusps(0);
				}
				else
				{
					CalcCusps(GetKPAyanamsa(KPNo), GlobalFunction.ActiveSet.DayNum, GlobalFunction.ActiveSet.dLatitude, GlobalFunction.ActiveSet.Dayan);
					// Stored under ActiveSet.KPNo rather than the KPNo argument; SaveCusps only
					// tests it against zero.
					SaveCusps(GlobalFunction.ActiveSet.KPNo);
				}
				
				int i;
				for (i = 1; i <= 12; i += 1)
				{
					int j;
					for (j = 1; j <= 12; j += 1)
					{
						double diff;
						
						diff = GlobalFunction.ActiveSet.PlanetDegree[i];
						double A, B, C;
						A = GlobalFunction.ActiveSet.Cusp[j];
						// B is the next cusp number, with 12 wrapping to 1.
						B = Astronomy.Modulo(j, 12) + 1;
						C = GlobalFunction.ActiveSet.Cusp[Convert.ToInt32(B)];
						// A span that crosses 0°, such as cusp 12 at 340 and cusp 1 at 20, is
						// unrolled to 340 to 380. Planets below 180 are raised by 360, so a planet
						// at 5 is tested as 365 and falls inside.
						if (GlobalFunction.ActiveSet.Cusp[j] > GlobalFunction.ActiveSet.Cusp[(int)B])
						{
							C += 360;
							if (diff < 180)
							{
								diff += 360;
							}
						}
						if (diff >= A && diff <= C)
						{
							// Stores the house shifted by Rasi[0]; setting j to 12 ends the search
							// at the first matching span.
							GlobalFunction.ActiveSet.PlanetIncusp[i] = Convert.ToByte(Astronomy.Modulo((j - 1 + GlobalFunction.ActiveSet.Rasi[0]), 12));
							j = 12;
						}
					}
					// Removes that shift, leaving the house 1 to 12: j 3 with Rasi[0] 5 stores
					// (2+5) mod 12 = 7, then (7-5) mod 12 + 1 = 3.
					GlobalFunction.ActiveSet.PlanetIncusp[i] = Convert.ToByte((Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetIncusp[i] - GlobalFunction.ActiveSet.Rasi[0], 12) + 1.0));
				}
				SavePlanetIncusp(KPNo);
			}
			catch (System.Exception ex)
			{
			}
		}
		
		/// <summary>
		/// Cusp 1 is Longitude plus Dayan, and cusp 10 follows from it directly. Cusps 11, 12, 2
		/// and 3 are each found by iteration, starting 30° past an earlier cusp. Dayan is then
		/// removed from cusps 10 to 3, and cusps 4 to 9 are set opposite them.
		/// </summary>
		internal void CalcCusps(double Longitude, double d1, double pdLatitude, double Dayan)
		{
			try
			{
				double buf = 0.0;
				double buf1;
				double A;
				double C;
				double D;
				double E;
				double F;
				double G;
				double H;
				double I;
				double tmp;
				double alt1 = 0.0;
				double alt2;
				double buf4 = 0.0;
				double a;
				double b;
				double c;
				double ayan = Dayan;
				GlobalFunction.ActiveSet.Cusp[1] = Astronomy.Modulo(Longitude + ayan, 360);
				int j;
				
				c = GlobalFunction.ActiveSet.Cusp[1];
				
				for (j = 0; j <= 4; j += 1)
				{
					A = pdLatitude * Math.PI / 180.0;
					// C, in radians, varies linearly with d1 and serves as the tilt in the
					// ecliptic-to-equatorial conversions below.
					C = (23.45229444 - 3.5626283E-07 * (29218.5 + d1)) * Math.PI / 180.0;
					
					F = c;
					D = (F * Math.PI) / 180.0;
					buf1 = 0.0;
					while (true)
					{
						// Arcsine written as atan(x/sqrt(1-x²)); G is the declination of the trial
						// longitude F in degrees.
						E = (Math.Sin(D) * Math.Sin(C));
						E = Math.Atan(E / Math.Sqrt(1.0 - E * E));
						G = (E * 180.0) / Math.PI;
						// H is the right ascension; because atan covers only ±90°, longitudes in
						// the second and third quadrants get 180° added.
						H = (Math.Atan(Math.Cos(C) * Math.Tan(D))) * 180.0 / Math.PI;
						if (D > 1.5707963267948966 && D <= 4.71238898038469)
						{
							H += 180.0;
							H = Astronomy.Modulo(H, 360);
						}
						E = Math.Tan(A) * Math.Tan(((G * Math.PI) / 180.0));
						E = Math.Atan(E / Math.Sqrt(1.0 - E * E));
						
						I = E * 180.0 / Math.PI;
						
						tmp = I + 90.0;
						// On pass 0 the value H − tmp computed from cusp 1 becomes the target alt1
						// and is converted straight to cusp 10, with no iteration.
						if (j == 0)
						{
							//Tenth cusp
							buf4 = Astronomy.Modulo(H - tmp, 360);
							if (buf4 == 90.0)
							{
								F = 2.287733E+07;
							}
							else if (buf4 == 270.0)
							{
								F = -83858280;
							}
							else
							{
								F = Math.Tan(((buf4 * Math.PI) / 180.0));
							}
							// Converts buf4 back to a longitude with atan(tan/cos C), adding 180
							// for values between 90 and 270 because atan returns only ±90°.
							F = Math.Atan((F / Math.Cos(C))) * 180.0 / Math.PI;
							if (buf4 > 90.0 && buf4 < 270.0)
							{
								F += 180.0;
							}
							F = Astronomy.Modulo(F, 360);
							alt1 = buf4;
							GlobalFunction.ActiveSet.Cusp[10] = F;
							break;
						}
						else if (j == 1)
						{
							//Eleventh cusp
							buf4 = H - tmp / 3.0;
						}
						else if (j == 2)
						{
							buf4 = H - tmp * 2.0 / 3.0;
						}
						else if (j == 3)
						{
							//Trine cusp
							buf4 = H - tmp * 2.0 / 3.0 - 60;
						}
						else if (j == 4)
						{
							//cadent cusp
							buf4 = H - tmp / 3.0 - 120;
						}
						
						// For cusps 11, 12, 2 and 3, buf4 is the value from the trial F that must
						// match alt1. The trial moves until the two agree within 0.001°, with the
						// gap measured the short way round the circle.
						buf4 = Astronomy.Modulo(buf4, 360);
						alt2 = Math.Abs(buf4 - alt1);
						if (alt2 > 180)
						{
							alt2 = 360 - alt2;
						}
						if (!(alt2 > 0.001))
						{
							break;
						}
						else
						{
							// After the first miss, F shifts by the whole gap. Later misses scale
							// the gap by a/b, the previous error divided by the change between the
							// last two buf4 values. buf keeps the previous buf4 and buf1 counts
							// the steps.
							if (buf1 == 0)
							{
								buf = buf4;
								buf1 = 1.0;
								F = Astronomy.Modulo((F + (alt1 - buf4)), 360);
								D = (F * Math.PI) / 180.0;
							}
							else
							{
								buf1 += 1.0;
								a = Math.Abs(buf - alt1);
								
								if (a > 180)
								{
									a = 360 - a;
								}
								b = Math.Abs(buf - buf4);
								if (b > 180)
								{
									b = 360 - b;
								}
								F = Astronomy.Modulo((F + (alt1 - buf4) * a / b), 360);
								buf = buf4;
								D = (F * Math.PI) / 180.0;
							}
						}
					}
					
					// Each result seeds the next search 30° further on: cusp 10 seeds 11 and 11
					// seeds 12, then cusp 1 seeds cusp 2 and cusp 2 seeds cusp 3.
					switch (j)
					{
						case 0:
							c = Astronomy.Modulo(GlobalFunction.ActiveSet.Cusp[10] + 30.0, 360);
							break;
						case 1:
							//Eleventh cusp
							GlobalFunction.ActiveSet.Cusp[11] = F;
							c = Astronomy.Modulo(GlobalFunction.ActiveSet.Cusp[11] + 30.0, 360);
							break;
						case 2:
							//Twelfth cusp
							GlobalFunction.ActiveSet.Cusp[12] = F;
							c = Astronomy.Modulo(GlobalFunction.ActiveSet.Cusp[1] + 30.0, 360);
							break;
						case 3:
							//Second cusp
							GlobalFunction.ActiveSet.Cusp[2] = F;
							c = Astronomy.Modulo(GlobalFunction.ActiveSet.Cusp[2] + 30.0, 360);
							break;
						case 4:
							//Third cusp
							GlobalFunction.ActiveSet.Cusp[3] = F;
							break;
					}
				}
				
				int i1, b1;
				for (i1 = 1; i1 <= 6; i1 += 1)
				{
					// b1 runs 10, 11, 12, 1, 2, 3 for i1 from 1 to 6, for example (1+8) mod 12 + 1
					// = 10 and (4+8) mod 12 + 1 = 1. This removes Dayan from exactly the cusps
					// computed above.
					b1 = (int)(Astronomy.Modulo(i1 + 8.0, 12.0) + 1);
					GlobalFunction.ActiveSet.Cusp[b1] = Astronomy.Modulo(GlobalFunction.ActiveSet.Cusp[b1] - ayan, 360);
				}
				//cusps 4 to 9 lie opposite cusps 10 to 3
				GlobalFunction.ActiveSet.Cusp[4] = Astronomy.Modulo(GlobalFunction.ActiveSet.Cusp[10] + 180.0, 360);
				GlobalFunction.ActiveSet.Cusp[5] = Astronomy.Modulo(GlobalFunction.ActiveSet.Cusp[11] + 180.0, 360);
				GlobalFunction.ActiveSet.Cusp[6] = Astronomy.Modulo(GlobalFunction.ActiveSet.Cusp[12] + 180.0, 360);
				GlobalFunction.ActiveSet.Cusp[7] = Astronomy.Modulo(GlobalFunction.ActiveSet.Cusp[1] + 180.0, 360);
				GlobalFunction.ActiveSet.Cusp[8] = Astronomy.Modulo(GlobalFunction.ActiveSet.Cusp[2] + 180.0, 360);
				GlobalFunction.ActiveSet.Cusp[9] = Astronomy.Modulo(GlobalFunction.ActiveSet.Cusp[3] + 180.0, 360);
			}
			catch (System.Exception ex)
			{
			}
		}
		/// <summary>
		/// Turns jNo into an angle from a table of degree, minute and second triples: (jNo − 1) mod
		/// 83 picks the triple, and each further block of 83 adds 120°. So jNo 1 and 84 read the
		/// same triple, the latter 120° higher. If the lookup throws, 0.0 is returned.
		/// </summary>
		internal double GetKPAyanamsa(short jNo)
		{
			double aysh = 0.0;
			try
			{
				byte[] temp = new byte[]{0, 0, 0, 0, 46, 40, 3, 0, 0, 3, 40, 0, 4, 46, 40, 5, 33, 20, 7, 33, 20, 9, 20, 0, 11, 26, 40, 13, 20, 0, 15, 33, 20, 16, 13, 20, 17, 20, 0, 18, 6, 40, 20, 6, 40, 21, 53, 20, 24, 0, 0, 25, 53, 20, 26, 40, 0, 27, 20, 0, 28, 26, 40, 29, 13, 20, 30, 0, 0, 31, 13, 20, 33, 0, 0, 35, 6, 40, 37, 0, 0, 37, 46, 40, 40, 0, 0, 41, 6, 40, 41, 53, 20, 43, 53, 20, 45, 40, 0, 47, 46, 40, 49, 40, 0, 50, 26, 40, 52, 40, 0, 53, 20, 0, 54, 6, 40, 56, 6, 40, 57, 53, 20, 60, 0, 0, 61, 53, 20, 62, 40, 0, 64, 53, 20, 65, 33, 20, 66, 40, 0, 68, 40, 0, 70, 26, 40, 72, 33, 20, 74, 26, 40, 75, 13, 20, 77, 26, 40, 78, 6, 40, 79, 13, 20, 80, 0, 0, 81, 46, 40, 83, 53, 20, 85, 46, 40, 86, 33, 20, 88, 46, 40, 89, 26, 40, 90, 0, 0, 90, 33, 20, 91, 20, 0, 93, 20, 0, 95, 26, 40, 97, 20, 0, 98, 6, 40, 100, 20, 0, 101, 0, 0, 102, 6, 40, 102, 53, 20, 104, 53, 20, 106, 40, 0, 108, 33, 20, 109, 20, 0, 111, 33, 20, 112, 13, 20, 113, 20, 0, 114, 6, 40, 116, 6, 40, 117, 53, 20};
				short F = Convert.ToInt16(Math.Floor((jNo - (1.0)) / (83)));
				short degq;
				short minq;
				short secq;
				byte count1;
				count1 = Convert.ToByte(Astronomy.Modulo(((jNo - (1.0))), 83));
				
				degq = temp[count1 * 3];
				minq = (temp[(count1 * 3) + 1]);
				secq = (temp[(count1 * 3) + 2]);
				
				// Degrees plus minutes and seconds converted to a fraction, with 0.00001 added.
				aysh = degq + (minq + (secq / 60.0)) / 60.0 + 0.00001;
				aysh += F * 120;
			}
			catch (System.Exception ex)
			{
			}
			return aysh;
		}
		/// <summary>
		/// Keeps house placements in one of two slots depending on whether kpno is zero; SaveCusps
		/// does the same for the cusps.
		/// </summary>
		internal void SavePlanetIncusp(short kpno)
		{
			if (kpno == 0)
			{
				GlobalFunction.ActiveSet.PlanetIncusp0 = GlobalFunction.ActiveSet.PlanetIncusp;
			}
			else
			{
				GlobalFunction.ActiveSet.PlanetIncusp249 = GlobalFunction.ActiveSet.PlanetIncusp;
			}
		}
		internal void SaveCusps(short kpno)
		{
			if (kpno == 0)
			{
				GlobalFunction.ActiveSet.Cusp0 = GlobalFunction.ActiveSet.Cusp;
			}
			else
			{
				GlobalFunction.ActiveSet.Cusp249 = GlobalFunction.ActiveSet.Cusp;
			}
		}
		
		/// <summary>
		/// Outputs are allocated before the try, so on failure they come back zero-filled rather
		/// than null; segments are made 0-based by subtracting 1 from cuspRasi.
		/// </summary>
		public void CallCuspCalc(out byte[] pCUSPRASI, out double[] pCuspDeg, out byte[] pCuspLord, out byte[] pCuspNakshatraLord, out byte[] pCuspSub, out byte[] pCuspSubSub)
		{
			pCUSPRASI = new byte[13];
			pCuspDeg = new double[13];
			pCuspLord = new byte[13];
			pCuspNakshatraLord = new byte[13];
			pCuspSub = new byte[13];
			pCuspSubSub = new byte[13];
			
			try
			{
				CalcCuspLords();
				int i;
				for (i = 1; i <= 12; i++)
				{
					pCUSPRASI[i] = Convert.ToByte(cuspRasi[i] - 1);
					pCuspDeg[i] = Astronomy.Modulo(GlobalFunction.ActiveSet.Cusp[i], 30);
					
					pCuspLord[i] = cuspRasiLord[i];
					pCuspNakshatraLord[i] = cuspNakshatraLord[i];
					pCuspSub[i] = cuspSubLord[i];
					pCuspSubSub[i] = cuspSubSubLord[i];
				}
			}
			catch (System.Exception ex)
			{
			}
		}
		/// <summary>
		/// Returns absolute cusp longitudes after the same recomputation.
		/// </summary>
		public void CallCuspCalc_ForTransit(out double[] pCuspDeg)
		{
			pCuspDeg = new double[13];
			
			try
			{
				CalcCuspLords();
				
				for (int i = 1; i <= 12; i++)
				{
					pCuspDeg[i] = GlobalFunction.ActiveSet.Cusp[i];
				}
			}
			catch (System.Exception ex)
			{
			}
		}
		
		/// <summary>
		/// This and the wrappers below rerun CalcCuspTables and return the class's own array
		/// itself, so a later call on this instance changes what the caller holds.
		/// </summary>
		public void CallStarOccupntCalc(out byte[,] pStarOccupnt)
		{
			pStarOccupnt = null;
			
			try
			{
				CalcCuspTables();
				pStarOccupnt = starOccupant;
			}
			catch (System.Exception ex)
			{
			}
		}
		
		public void CallOccupantsOfCuspCalc(out byte[,] pOccupant)
		{
			pOccupant = null;
			
			try
			{
				CalcCuspTables();
				pOccupant = cuspOccupant;
			}
			catch (System.Exception ex)
			{
			}
		}
		
		public void CallStarOwnerCalc(out byte[,] pStarOwner)
		{
			pStarOwner = null;
			
			try
			{
				CalcCuspTables();
				pStarOwner = starOwner;
			}
			catch (System.Exception ex)
			{
			}
		}
		
		public void CallOwnerCalc(out byte[] pOwner)
		{
			pOwner = null;
			
			try
			{
				CalcCuspTables();
				pOwner = cuspOwner;
			}
			catch (System.Exception ex)
			{
			}
		}
		
		public void CallSignStarLordCalc(out string[] pCuspSignLord, out string[] pCuspStarLord)
		{
			pCuspSignLord = null;
			pCuspStarLord = null;
			
			try
			{
				CalcCuspTables();
				pCuspSignLord = cuspSignLord;
				pCuspStarLord = cuspStarLord;
			}
			catch (System.Exception ex)
			{
			}
		}
		
		/// <summary>
		/// Reads PlanetIncusp as last written, without recomputing cusps, and makes each planet's
		/// segment 0-based.
		/// </summary>
		public void CallOccupantsCalc(out byte[] pCusp, out byte[] pSign)
		{
			pCusp = new byte[10];
			pSign = new byte[10];
			
			try
			{
				int i;
				for (i = 1; i <= 9; i += 1)
				{
					pCusp[i] = GlobalFunction.ActiveSet.PlanetIncusp[i];
					pSign[i] = Convert.ToByte((GlobalFunction.ActiveSet.Rasi[i] - 1));
				}
			}
			catch (System.Exception ex)
			{
			}
		}
		
		/// <summary>
		/// For each planet 1 to 9, looks up its nakshatra lord's slot in cuspSignLord and
		/// cuspStarLord and that lord's own house.
		/// </summary>
		public void CallDepositedInStarCalc(out string[] pCuspSignLord, out string[] pCuspStarLord, out string[] pPlanetIncusp)
		{
			pCuspSignLord = new string[10];
			pCuspStarLord = new string[10];
			pPlanetIncusp = new string[10];
			
			try
			{
				CalcCuspTables();
				int i;
				for (i = 1; i <= 9; i += 1)
				{
					pCuspSignLord[i] = cuspSignLord[GlobalFunction.ActiveSet.NakshatraLord[i]];
					pCuspStarLord[i] = cuspStarLord[GlobalFunction.ActiveSet.NakshatraLord[i]];
					pPlanetIncusp[i] = GlobalFunction.ActiveSet.PlanetIncusp[GlobalFunction.ActiveSet.NakshatraLord[i]].ToString();
				}
			}
			catch (System.Exception ex)
			{
			}
		}
		
		/// <summary>
		/// Same lookup, keyed by each planet's SubLord instead of its NakshatraLord.
		/// </summary>
		public void DispDepositedInSub(out string[] pCuspSignLord, out string[] pCuspStarLord, out string[] pPlanetIncusp)
		{
			pCuspSignLord = new string[10];
			pCuspStarLord = new string[10];
			pPlanetIncusp = new string[10];
			
			try
			{
				CalcCuspTables();
				int i;
				for (i = 1; i <= 9; i += 1)
				{
					pCuspSignLord[i] = cuspSignLord[GlobalFunction.ActiveSet.SubLord[i]];
					pCuspStarLord[i] = cuspStarLord[GlobalFunction.ActiveSet.SubLord[i]];
					pPlanetIncusp[i] = GlobalFunction.ActiveSet.PlanetIncusp[GlobalFunction.ActiveSet.SubLord[i]].ToString();
				}
			}
			catch (System.Exception ex)
			{
			}
		}
		
		
		/// <summary>
		/// For each planet 1 to 9, walks cusps 1 to 12 in order and appends a code for each cusp
		/// where the planet has strength. The code is the cusp number above 1, plus 12 from 0.75 to
		/// 1, and plus 24 below 0.75. Example: 1.75 at cusp 4 gives 4, 0.75 gives 16 and 0.25 gives
		/// 28.
		/// </summary>
		internal void CalcPlanetSignificators(ref sbyte[][] pPlanetSig)
		{
			
			try
			{
				
				// CalcCuspStrengths adds into these cells, so they must start at zero, which new
				// arrays ensure.
				float[][] ppcuss = new float[12][];
				sbyte j = 0;
				
				for (; j < (ppcuss.Length); j += 1)
				{
					ppcuss[j] = new float[10];
				}
				
				CalcCuspStrengths(ref ppcuss);
				
				
				for (j = 1; j < 10; j += 1)
				{
					sbyte A;
					sbyte point_count = 0;
					
					for (A = 0; A <= 11; A += 1)
					{
						sbyte loop_count = 0;
						if (ppcuss[A][j] != 0)
						{
							if (ppcuss[A][j] > 1)
							{
								loop_count = 1;
							}
							else if (ppcuss[A][j] >= 0.75 && ppcuss[A][j] <= 1)
							{
								loop_count = 2;
							}
							else if (ppcuss[A][j] < 0.75)
							{
								loop_count = 3;
							}
						}
						if (loop_count != 0)
						{
							sbyte insert_value;
							insert_value = (sbyte)(A + 1);
							if (loop_count == 2)
							{
								insert_value += 12;
							}
							if (loop_count == 3)
							{
								insert_value += 24;
							}
							pPlanetSig[j][point_count] = insert_value;
							point_count += 1;
						}
					}
				}
			}
			catch (System.Exception ex)
			{
			}
		}
		
		/// <summary>
		/// Adds weights into ppcuss[cusp−1][planet]. A planet occupying the cusp gets 0.75 and the
		/// lord of the cusp's segment 0.25. Each planet in the nakshatra of an occupant gets 1.0,
		/// and each in the nakshatra of that lord 0.5. Example: a planet that occupies a house and
		/// sits in the nakshatra of another occupant reaches 1.75.
		/// </summary>
		internal void CalcCuspStrengths(ref float[][] ppcuss)
		{
			try
			{
				if (GlobalFunction.gPackageType == eModulePackage.KP)
				{
					// CuspCal works only on the global chart, so running it on a new instance
					// refreshes Cusp and PlanetIncusp just as it would on this one.
					new House_KP().CuspCal(GlobalFunction.ActiveSet.KPNo);
				}
				else
				{
					new House_KP().CuspCal(0);
				}
				
				byte[] CuspDeg = new byte[12];
				short i;
				
				for (i = 0; i <= 11; i += 1)
				{
					CuspDeg[i] = Convert.ToByte((Math.Floor(GlobalFunction.ActiveSet.Cusp[i + 1] / 30.0) + 1.0));
					
				}
				short loop_i;
				for (loop_i = 0; loop_i <= 11; loop_i += 1)
				{
					short planetLord = -1;
					
					for (i = 1; i <= 9; i += 1)
					{
						short asc;
						if ((loop_i + 1) != GlobalFunction.ActiveSet.PlanetIncusp[i])
						{
							asc = -1;
						}
						else
						{
							asc = i;
						}
						// asc is −1 for planets not in the house, and −1 never equals a byte
						// NakshatraLord, so only occupants pass on their star weight.
						if (asc != -1)
						{
							ppcuss[loop_i][i] = (float) (ppcuss[loop_i][i] + 0.75);
						}
						// The i == 1 test makes the owner weights apply once per cusp rather than
						// once per planet.
						if (i == 1)
						{
							planetLord = Astronomy.RLord(CuspDeg[loop_i]);
							ppcuss[loop_i][planetLord] = (float) (ppcuss[loop_i][planetLord] + 0.25);
						}
						
						short h;
						for (h = 1; h <= 9; h += 1)
						{
							if (asc == GlobalFunction.ActiveSet.NakshatraLord[h])
							{
								ppcuss[loop_i][h] = (float) (ppcuss[loop_i][h] + 1.0);
							}
							if (i == 1 && planetLord == GlobalFunction.ActiveSet.NakshatraLord[h])
							{
								ppcuss[loop_i][h] = (float) (ppcuss[loop_i][h] + 0.5);
							}
						}
					}
				}
			}
			catch (System.Exception ex)
			{
			}
		}
		
		/// <summary>
		/// Same grouping as CalcPlanetSignificators, but row by cusp. Planet j is coded j above 1,
		/// j + 9 from 0.75 to 1 and j + 18 below 0.75, so codes run from 1 to 27. A strength of
		/// exactly 1.0 lands in the middle group.
		/// </summary>
		internal void CalcHouseSignificators(ref sbyte[][] ppcuss)
		{
			try
			{
				sbyte j, point_count, loop_count;
				sbyte h;
				byte i;
				
				float[][] dblppcuss = new float[12][];
				i = 0;
				
				for (; i < 12; i += 1)
				{
					dblppcuss[i] = new float[10];
				}
				
				CalcCuspStrengths(ref dblppcuss);
				
				i = 0;
				
				for (; i < 12; i += 1)
				{
					point_count = 0;
					for (j = 1; j <= 9; j += 1)
					{
						loop_count = 0;
						if (dblppcuss[i][(int)j] != 0.0)
						{
							if (dblppcuss[i][(int)j] > 1.0)
							{
								loop_count = 1;
							}
							else if (dblppcuss[i][(int)j] >= 0.75 && dblppcuss[i][(int)j] <= 1.0)
							{
								loop_count = 2;
							}
							else if (dblppcuss[i][(int)j] < 0.75)
							{
								loop_count = 3;
							}
						}
						if (loop_count != 0)
						{
							h = j;
							if (loop_count == 2)
							{
								h += 9;
							}
							if (loop_count == 3)
							{
								h += 18;
							}
							ppcuss[i][(int)point_count] = h;
							point_count += 1;
						}
					}
				}
				
			}
			catch (System.Exception ex)
			{
			}
		}
		
		/// <summary>
		/// Twelve rows of ten, one row per cusp, with room for all nine planets; the same array is
		/// kept in houseSignificators and returned.
		/// </summary>
		public void CallHouseSignCalc(out sbyte[][] pHouseSig)
		{
			byte i = 0;
			houseSignificators = new sbyte[12][];
			i = 0;
			
			for (; i < 12; i += 1)
			{
				houseSignificators[i] = new sbyte[10];
			}
			
			CalcHouseSignificators(ref houseSignificators);
			pHouseSig = houseSignificators;
		}
		
		/// <summary>
		/// Rows 0 to 9 by planet, each with 12 slots for the cusps; the fill loop starts at planet
		/// 1, so row 0 stays zero.
		/// </summary>
		public void CallPlanetSignCalc(out sbyte[][] pPlanetSig)
		{
			byte i = 0;
			planetSignificators = new sbyte[10][];
			i = 0;
			
			for (; i < 10; i += 1)
			{
				planetSignificators[i] = new sbyte[12];
			}
			
			CalcPlanetSignificators(ref planetSignificators);
			pPlanetSig = planetSignificators;
		}
		
		/// <summary>
		/// For indices 1 to 12 of the global chart, reports the 0-based segment, the degrees inside
		/// it and the lord of the 1-based segment, without recomputing anything.
		/// </summary>
		public void CallPlanetsSubCalc(out double[] pPlnDeg, out byte[] pRasi, out byte[] pRasiLord)
		{
			pPlnDeg = null;
			pRasi = null;
			pRasiLord = null;
			
			try
			{
				pPlnDeg = new double[13];
				pRasi = new byte[13];
				pRasiLord = new byte[13];
				int i;
				for (i = 1; i <= 12; i += 1)
				{
					pRasi[i] = Convert.ToByte(((GlobalFunction.ActiveSet.Rasi[i] - 1)));
					pPlnDeg[i] = Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30.0);
					pRasiLord[i] = Astronomy.RLord(GlobalFunction.ActiveSet.Rasi[i]);
				}
			}
			catch (System.Exception ex)
			{
			}
		}
		
		/// <summary>
		/// Collects seven values from the current chart: the nakshatra lord and segment lord for
		/// indices 0 and 2, a day value, then the sub lords of indices 0 and 2.
		/// </summary>
		public void CallRulingPlanetsCalc(out byte[] pRulingPlanets)
		{
			pRulingPlanets = null;
			
			try
			{
				Astronomy objAstro = new Astronomy();
				pRulingPlanets = new byte[7];
				
				pRulingPlanets[0] = GlobalFunction.ActiveSet.NakshatraLord[0];
				pRulingPlanets[1] = Astronomy.RLord(GlobalFunction.ActiveSet.Rasi[0]);
				pRulingPlanets[2] = GlobalFunction.ActiveSet.NakshatraLord[2];
				pRulingPlanets[3] = Astronomy.RLord(GlobalFunction.ActiveSet.Rasi[2]);
				
				// The value from objAstro.MidnightDayNum for the date of birth is folded into the range 1 to
				// 7.
				pRulingPlanets[4] = Convert.ToByte(Astronomy.Modulo(objAstro.MidnightDayNum(GlobalFunction.ActiveSet.DOB) - 1.0, 7.0) + 1.0);
				
				pRulingPlanets[5] = GlobalFunction.ActiveSet.SubLord[0];
				
				pRulingPlanets[6] = GlobalFunction.ActiveSet.SubLord[2];
			}
			catch (System.Exception ex)
			{
			}
		}
		
		/// <summary>
		/// Builds rows 1 to 249, three 120° blocks of 83 rows. In a block, nine 40/3° arcs each
		/// hold nine sub-spans of dates[k]/9 degrees, taken in order starting at the arc's own
		/// index. The dates sum to 120, so each arc fills exactly 40/3°. Rows 22 and 62 of a block
		/// are extra, splitting the sub-spans that cross 30° and 90°.
		/// </summary>
		public void KPTables(out int[] pVal1, out int[] pVal2, out int[] pVal3, out byte[] pRasi, out double[] pFromDeg, out double[] pToDeg)
		{
			pVal1 = new int[250];
			pVal2 = new int[250];
			pVal3 = new int[250];
			pRasi = new byte[250];
			pFromDeg = new double[250];
			pToDeg = new double[250];
			
			// start maps each arc or sub index 0 to 8 to the value written to pVal2 and pVal3.
			ushort[] dates = new ushort[]{7, 20, 6, 10, 7, 18, 16, 19, 17};
			ushort[] start = new ushort[]{9, 6, 1, 2, 3, 8, 5, 7, 4};
			ushort i;
			double returnV;
			double A;
			double B = 0.0;
			double C;
			double D = 0.0;
			for (i = 1; i <= 249; i += 1)
			{
				A = i;
				// C is the 120° block 0 to 2 and A the row position 0 to 82 within it.
				A = ((A - 1.0) % 249);
				C = (int) (A / 83.0);
				A = A % 83;
				// Rows 22 and 62 start at exactly 30° and 90°. D and B are not recomputed for
				// them, so they keep the previous row's arc and sub and repeat that sub's entries
				// for its second part.
				if (A == 22.0)
				{
					returnV = 30.0;
				}
				else if (A == 62.0)
				{
					returnV = 90.0;
				}
				else
				{
					// Skipping the two extra rows maps positions 0 to 82 onto 0 to 80, giving arc
					// D = A/9 and sub B = A mod 9.
					if (A > 21)
					{
						A -= 1.0;
					}
					if (A > 61)
					{
						A -= 1.0;
					}
					B = A % 9;
					D = (int) (A / 9.0);
					A = 0.0;
					// Example: position 23 becomes 22, which is arc 2, sub 4. It sums dates[2..5]
					// = 6+10+7+18 = 41, giving a start of 80/3 + 41/9 ≈ 31.22°. Position 21 gives
					// 29.22°, so row 22's 30° splits that sub.
					for (int j = 0; j < B; j++)
					{
						A += dates[((int) ((D + j)) % 9)];
					}
					returnV = ((D * 40.0) / 3.0 + A / 9.0);
					// B becomes the index of this sub in the rotated order.
					B = (int) ((D + B) % 9.0);
				}
				returnV += C * 120.0;
				A = (int) (returnV / 30.0);
				
				// pVal1 is the lord of the row's 1-based segment, pRasi the 0-based segment and
				// pFromDeg the start inside that segment.
				C = Astronomy.RLord((byte) ((int) ((returnV / 30.0)) + 1));
				returnV = Astronomy.Modulo(returnV, 30);
				
				pVal1[i] = (int) C;
				pVal2[i] = start[(int) D];
				pVal3[i] = start[(int) B];
				pRasi[i] = (byte) A;
				pFromDeg[i] = returnV;
				
				// A row ends where row i + 1 starts, computed by the same steps; row 1 runs from
				// 0° to 7/9 ≈ 0.78°. For row 249 the index wraps to 0, so its end reads 0°.
				A = i + 1;
				A = (A - 1.0) % 249;
				C = (int) (A / 83.0);
				A = A % 83;
				if (A == 22.0)
				{
					returnV = 30.0;
				}
				else if (A == 62.0)
				{
					returnV = 90.0;
				}
				else
				{
					if (A > 21)
					{
						A -= 1.0;
					}
					if (A > 61)
					{
						A -= 1.0;
					}
					B = A % 9;
					D = (int) (A / 9.0);
					A = 0.0;
					for (int j = 0; j < B; j++)
					{
						A += dates[((int) ((D + j)) % 9)];
					}
					returnV = ((D * 40.0) / 3.0 + A / 9.0);
					B = (int) ((D + B) % 9.0);
				}
				returnV += C * 120.0;
				returnV = Astronomy.Modulo(returnV, 30);
				
				pToDeg[i] = returnV;
			}
		}
		
		/// <summary>
		/// The longitude is PlanetDegree[0] + PlanetDegree[2] − PlanetDegree[1], modulo 360.
		/// fortunaRasi is 1-based, unlike the 0-based segments of the Call methods. Example: 100 +
		/// 260 − 200 = 160 gives 10° in segment 6.
		/// </summary>
		public void CallFortuna(out double fortunaDeg, out byte fortunaRasi)
		{
			fortunaDeg = 0.0;
			fortunaRasi = 0;
			double lon;
			lon = Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[0] + GlobalFunction.ActiveSet.PlanetDegree[2] - GlobalFunction.ActiveSet.PlanetDegree[1], 360);
			fortunaDeg = Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[0] + GlobalFunction.ActiveSet.PlanetDegree[2] - GlobalFunction.ActiveSet.PlanetDegree[1], 30.0);
			fortunaRasi = (byte)((Math.Floor((lon / 30.0)) + 1.0));
		}
	}
}
