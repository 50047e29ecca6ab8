/*
 * Computes a chart's positions and the point tables derived from them, keeping everything in the
 * shared GlobalFunction.ActiveSet. Initialise turns birth date, time and place into a day number,
 * an ayanamsa value and sidereal longitudes for slots 0 to 12. It then fills the sign, nakshatra
 * and KP lord arrays, and only after that runs the retrograde and combustion passes. SetAstroData
 * runs the planet calculation only when PlanetDegreeCalcFlag is clear, then computes cusps.
 * CalcAshtakVarga reads Rasi (or signs derived from cusps) from ActiveSet, so positions must exist
 * first, and it writes PPOS, SarvAshtak, Trikona, Ekadhipatya and the three pinda arrays.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
namespace DallaRa
{
	public partial class Astronomy
	{
		/// <summary>
		/// Runs only when neither GlobalFunction.CalcDisabled nor CalcBlocked is set; otherwise it
		/// returns without touching ActiveSet. An exception ends the method quietly and keeps
		/// whatever fields were already assigned.
		/// </summary>
		public void Initialise(DallaRa.DtType MyDOB, DallaRa.TmType MyTOB, DallaRa.LatLongType Mylatitude, DallaRa.LatLongType Mylongitude, DallaRa.LatLongType MyZone, double MyTimeCorrection, char AyanamsaType, bool TrueMeanRahu)
		{
			// Holds the extra outputs of PlanetPosition: index 1 is copied to PlanetLat, 2 to
			// PlanetDistance and 3 to PlanetSpeed below, and index 0 is not read here.
			double[] planetMat = new double[4];
			try
			{
				bool calcDisabled = GlobalFunction.CalcDisabled;
				if (!calcDisabled)
				{
					bool calcBlocked = GlobalFunction.CalcBlocked;
					if (!calcBlocked)
					{
						GlobalFunction.Lmt = 12964.0;
						// Lmt1 is derived from this first value of Lmt, before Lmt is replaced by
						// the local time below.
						GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000.0;
						GlobalFunction.ActiveSet.TCor = MyTimeCorrection;
						GlobalFunction.ActiveSet.dZone = MyZone.StrDeg();
						GlobalFunction.ActiveSet.dLongitude = Mylongitude.StrDeg();
						// Dividing degrees by 15 gives hours; with zone 82.5, longitude 77.5 and
						// TCor 0, TotCor = 0 - 5/15 = -0.333 h.
						GlobalFunction.ActiveSet.TotCor = GlobalFunction.ActiveSet.TCor - (GlobalFunction.ActiveSet.dZone - GlobalFunction.ActiveSet.dLongitude) / 15.0;
						GlobalFunction.ActiveSet.dLatitude = Mylatitude.StrDeg();
						double hour_TOB = MyTOB.Hour;
						double minute_TOB = MyTOB.Minute;
						double second_TOB = MyTOB.Second;
						// Clock time in decimal hours plus the same correction as TotCor; 10:30:00
						// with the numbers above gives 10.5 - 0.333 = 10.167.
						GlobalFunction.Lmt = hour_TOB + minute_TOB / 60.0 + second_TOB / 3600.0 + (GlobalFunction.ActiveSet.dLongitude - GlobalFunction.ActiveSet.dZone) / 15.0 + GlobalFunction.ActiveSet.TCor;
						// DayNum feeds every later ayanamsa and position call, so it must be set
						// before them.
						GlobalFunction.ActiveSet.DayNum = this.Days(MyDOB, MyTOB);
						// Dayan is the custom ayanamsa for the selected index, or, when the index
						// is 0 or below, nutation plus the default ayanamsa.
						if (GlobalFunction.OptAyanamsaIndex > 0)
						{
							GlobalFunction.ActiveSet.Dayan = this.CalcCustomAyanamsa(GlobalFunction.ActiveSet.DayNum, GlobalFunction.OptAyanamsaIndex);
						}
						else
						{
							GlobalFunction.ActiveSet.Dayan = this.CalcNutation(GlobalFunction.ActiveSet.DayNum) + this.CalcAyanamsa(GlobalFunction.ActiveSet.DayNum);
						}
						this.InitCombust();
						byte Cnt = 0;
						// Fills PlanetDegree slots 0 to 12: slot 0 is the ascendant, slots 8 and 9
						// are a pair of opposite points, and every other slot comes from
						// PlanetPosition with the slot number as the body index.
						do
						{
							if (Cnt == 0)
							{
								GlobalFunction.ActiveSet.PlanetDegree[0] = this.CalcAscendant(GlobalFunction.ActiveSet.DayNum);
								// With a custom ayanamsa this adds nutation plus the default
								// ayanamsa and subtracts the custom value, so the longitude shifts
								// by default minus custom; every other slot gets the same
								// adjustment below.
								if (GlobalFunction.OptAyanamsaIndex > 0)
								{
									GlobalFunction.ActiveSet.PlanetDegree[0] = GlobalFunction.ActiveSet.PlanetDegree[0] + this.CalcNutation(GlobalFunction.ActiveSet.DayNum) + this.CalcAyanamsa(GlobalFunction.ActiveSet.DayNum) - this.CalcCustomAyanamsa(GlobalFunction.ActiveSet.DayNum, GlobalFunction.OptAyanamsaIndex);
								}
								GlobalFunction.ActiveSet.PlanetDegree[0] = DallaRa.Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[0], 360.0);
							}
							else
							{
								// Slots 8 and 9 come from one body index, 8 when OptRahu is set
								// and 9 otherwise. Slot 8 takes the value directly and slot 9
								// takes it minus 180, wrapped, so 100 in slot 8 gives 280 in slot
								// 9. Both get the same ayanamsa adjustment, so they stay opposite.
								bool flag = Cnt == 8 || Cnt == 9;
								checked
								{
									if (flag)
									{
										bool optRahu = GlobalFunction.OptRahu;
										if (optRahu)
										{
											if (Cnt == 8)
											{
												GlobalFunction.ActiveSet.PlanetDegree[(int)Cnt] = this.PlanetPosition(8, GlobalFunction.ActiveSet.DayNum, ref planetMat);
											}
											else
											{
												GlobalFunction.ActiveSet.PlanetDegree[(int)Cnt] = DallaRa.Astronomy.Modulo(this.PlanetPosition(8, GlobalFunction.ActiveSet.DayNum, ref planetMat) - 180.0, 360.0);
											}
										}
										else if (Cnt == 8)
										{
											GlobalFunction.ActiveSet.PlanetDegree[(int)Cnt] = this.PlanetPosition(9, GlobalFunction.ActiveSet.DayNum, ref planetMat);
										}
										else
										{
											GlobalFunction.ActiveSet.PlanetDegree[(int)Cnt] = DallaRa.Astronomy.Modulo(this.PlanetPosition(9, GlobalFunction.ActiveSet.DayNum, ref planetMat) - 180.0, 360.0);
										}
									}
									else
									{
										GlobalFunction.ActiveSet.PlanetDegree[(int)Cnt] = this.PlanetPosition(Cnt, GlobalFunction.ActiveSet.DayNum, ref planetMat);
									}
									bool flag2 = GlobalFunction.OptAyanamsaIndex > 0;
									if (flag2)
									{
										GlobalFunction.ActiveSet.PlanetDegree[(int)Cnt] = GlobalFunction.ActiveSet.PlanetDegree[(int)Cnt] + this.CalcNutation(GlobalFunction.ActiveSet.DayNum) + this.CalcAyanamsa(GlobalFunction.ActiveSet.DayNum) - this.CalcCustomAyanamsa(GlobalFunction.ActiveSet.DayNum, GlobalFunction.OptAyanamsaIndex);
									}
									GlobalFunction.ActiveSet.PlanetDegree[(int)Cnt] = DallaRa.Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[(int)Cnt], 360.0);
									// Latitude, distance and speed come from planetMat as the last
									// PlanetPosition call left it; slot 0 never reaches here, so
									// this method does not set its entries in these arrays.
									GlobalFunction.ActiveSet.PlanetLat[(int)Cnt] = planetMat[1];
									GlobalFunction.ActiveSet.PlanetDistance[(int)Cnt] = planetMat[2];
									GlobalFunction.ActiveSet.PlanetSpeed[(int)Cnt] = planetMat[3];
								}
							}
							Cnt += 1;
						}
						while ((int)Cnt <= 12);
						// A time value in hours wrapped to the range 0 to 24, shifted by the
						// instance field siderealOffset.
						GlobalFunction.ActiveSet.Rlst = DallaRa.Astronomy.Modulo((GlobalFunction.ActiveSet.DayNum + 1.0) / 365.2422 * 24.0 - 17.401211 + this.siderealOffset, 24.0);
						byte I = 0;
						checked
						{
							do
							{
								// The sign, 1 to 12, comes from 30-degree spans, and the
								// nakshatra, 1 to 27, from spans of 40/3 degrees. For example, 75
								// degrees gives sign floor(2.5)+1 = 3 and nakshatra floor(5.625)+1
								// = 6.
								GlobalFunction.ActiveSet.Rasi[(int)I] = (byte)(Math.Floor(GlobalFunction.ActiveSet.PlanetDegree[(int)I] / 30.0) + 1.0);
								GlobalFunction.ActiveSet.Nakshatra[(int)I] = (byte)(Math.Floor(GlobalFunction.ActiveSet.PlanetDegree[(int)I] * 3.0 / 40.0) + 1.0);
								// KPLords writes the four lord values for this longitude straight
								// into the ActiveSet arrays through out parameters.
								this.KPLords(GlobalFunction.ActiveSet.PlanetDegree[(int)I], out GlobalFunction.ActiveSet.RasiLord[(int)I], out GlobalFunction.ActiveSet.NakshatraLord[(int)I], out GlobalFunction.ActiveSet.SubLord[(int)I], out GlobalFunction.ActiveSet.SubSubLord[(int)I]);
								I += 1;
							}
							while ((int)I <= 12);
							// These run only after all thirteen slots and their signs are filled.
							this.CalcRetrograde(GlobalFunction.ActiveSet.DayNum);
							this.CalcCombustionByZenith();
						}
						return;
					}
				}
			}
			catch (Exception)
			{
			}
		}
		/// <summary>
		/// Returns a fixed code string. When pType equals "a", ignoring case, Strings.Mid with
		/// 1-based start 4 drops the first three characters; any other value returns the whole
		/// string. A null pType throws from ToLower.
		/// </summary>
		public string SetAstroData(string pType)
		{
			string text = ";;1111141000141000141;1";
			if (!(pType.ToLower() != "a"))
			{
				text = Strings.Mid(text, 4);
			}
			return text;
		}
		/// <summary>
		/// Recomputes planets through CalculatePlanets only when PlanetDegreeCalcFlag is clear,
		/// then always recalculates cusps with a new House_KP and clears InitReq. Package type 6
		/// passes ActiveSet.KPNo, converted to short, to CuspCal; every other package type passes
		/// 0. An exception skips the remaining steps, so InitReq may stay set.
		/// </summary>
		public void SetAstroData()
		{
			try
			{
				bool planetDegreeCalcFlag = GlobalFunction.ActiveSet.PlanetDegreeCalcFlag;
				if (!planetDegreeCalcFlag)
				{
					this.CalculatePlanets();
					GlobalFunction.ActiveSet.ForceCalcFlag = false;
				}
				House_KP house_KP = new House_KP();
				bool flag = GlobalFunction.gPackageType == 6;
				if (flag)
				{
					house_KP.CuspCal(Conversions.ToShort(GlobalFunction.ActiveSet.KPNo));
				}
				else
				{
					house_KP.CuspCal(0);
				}
				GlobalFunction.ActiveSet.InitReq = false;
			}
			catch (Exception)
			{
			}
		}
		/// <summary>
		/// Builds point tables for reference rows b2 0 to 7 against contributors b3 0 to 7. Every
		/// output is reset first, so repeated calls do not accumulate; this matters for the +=
		/// pinda sums at the end. AshtakVargaCalcFlag and the return value are both set after the
		/// try block, so they are the same whether or not the body finished.
		/// </summary>
		internal bool CalcAshtakVarga()
		{
			checked
			{
				try
				{
					sbyte[] array2 = null;
					byte[] array3 = new byte[13];
					// PPOS is jagged and is cleared to whatever lengths it already has.
					for (byte I = 0; I < GlobalFunction.ActiveSet.PPOS.Length; I += 1)
					{
						for (byte J = 0; J < GlobalFunction.ActiveSet.PPOS[(int)I].Length; J += 1)
						{
							for (byte K = 0; K < GlobalFunction.ActiveSet.PPOS[(int)I][(int)J].Length; K += 1)
							{
								GlobalFunction.ActiveSet.PPOS[(int)I][(int)J][(int)K] = 0;
							}
						}
					}
					for (int I = 0; I < GlobalFunction.ActiveSet.SarvAshtak.Length; I++)
					{
						for (byte J = 0; J < GlobalFunction.ActiveSet.SarvAshtak[I].Length; J += 1)
						{
							GlobalFunction.ActiveSet.SarvAshtak[I][(int)J] = 0;
						}
					}
					// Rows 0 to 9 and columns 0 to 13 are cleared; below, rows 8 and 9 hold column
					// totals and column 13 holds row sums.
					for (byte I = 0; I <= 9; I += 1)
					{
						for (byte J = 0; J <= 13; J += 1)
						{
							GlobalFunction.ActiveSet.Trikona[(int)I, (int)J] = 0;
							GlobalFunction.ActiveSet.Ekadhipatya[(int)I, (int)J] = 0;
						}
					}
					for (byte I = 0; I <= 9; I += 1)
					{
						GlobalFunction.ActiveSet.RASHIPINDA[(int)I] = 0;
						GlobalFunction.ActiveSet.GRAHAPINDA[(int)I] = 0;
						GlobalFunction.ActiveSet.SHODYAPINDA[(int)I] = 0;
					}
					// A flat run of lists, each ending in -1, read in order through num5: one list
					// per (b2, b3) pair, 64 in all. Each entry is an offset from 0 to 11 counted
					// from the contributor's reference sign, so changing one list's length shifts
					// every later list.
					sbyte[] array4 = new sbyte[]
					{
						2, 5, 9, 10, -1, 2, 3, 5, 9, 10,
						11, -1, 2, 5, 9, 10, -1, 0, 2, 5,
						9, 10, -1, 0, 1, 3, 5, 7, 9, 10,
						-1, 0, 1, 3, 4, 5, 6, 8, 9, 10,
						-1, 0, 1, 2, 3, 4, 7, 8, 10, -1,
						0, 2, 3, 5, 9, 10, -1, 2, 3, 5,
						9, 10, 11, -1, 0, 1, 3, 6, 7, 8,
						9, 10, -1, 2, 5, 9, 10, -1, 0, 1,
						3, 6, 7, 8, 9, 10, -1, 2, 4, 5,
						8, 9, 10, 11, -1, 4, 5, 8, 10, -1,
						5, 6, 11, -1, 0, 1, 3, 6, 7, 8,
						9, 10, -1, 2, 5, 9, 10, -1, 2, 5,
						6, 7, 9, 10, -1, 0, 2, 5, 6, 9,
						10, -1, 1, 2, 4, 5, 8, 9, 10, -1,
						0, 2, 3, 4, 6, 7, 9, 10, -1, 0,
						3, 6, 7, 9, 10, 11, -1, 2, 3, 4,
						6, 8, 9, 10, -1, 2, 4, 5, 10, -1,
						0, 2, 5, 9, 10, -1, 2, 4, 5, 9,
						10, -1, 2, 5, 10, -1, 0, 1, 3, 6,
						7, 9, 10, -1, 2, 4, 5, 10, -1, 5,
						9, 10, 11, -1, 5, 7, 10, 11, -1, 0,
						3, 6, 7, 8, 9, 10, -1, 0, 1, 3,
						5, 7, 9, 10, -1, 4, 5, 8, 10, 11,
						-1, 1, 3, 5, 7, 9, 10, -1, 0, 1,
						3, 6, 7, 8, 9, 10, -1, 0, 2, 4,
						5, 8, 9, 10, 11, -1, 5, 7, 10, 11,
						-1, 0, 1, 2, 3, 4, 7, 8, 10, -1,
						0, 1, 3, 6, 7, 8, 9, 10, -1, 0,
						1, 3, 4, 5, 6, 8, 9, 10, -1, 0,
						1, 2, 3, 6, 7, 8, 9, 10, -1, 1,
						4, 6, 8, 10, -1, 0, 1, 3, 6, 7,
						9, 10, -1, 0, 1, 3, 4, 5, 8, 9,
						10, -1, 0, 1, 2, 3, 6, 7, 9, 10,
						-1, 1, 4, 5, 8, 9, 10, -1, 2, 4,
						5, 11, -1, 0, 1, 2, 3, 4, 7, 8,
						10, -1, 7, 10, 11, -1, 0, 1, 2, 3,
						4, 7, 8, 10, 11, -1, 2, 4, 5, 8,
						10, 11, -1, 2, 4, 5, 8, 10, -1, 4,
						7, 8, 9, 10, -1, 0, 1, 2, 3, 4,
						7, 8, 9, 10, -1, 2, 3, 4, 7, 8,
						9, 10, -1, 0, 2, 3, 5, 9, 10, -1,
						0, 1, 3, 6, 7, 9, 10, -1, 2, 5,
						10, -1, 2, 4, 5, 9, 10, 11, -1, 5,
						7, 8, 9, 10, 11, -1, 4, 5, 10, 11,
						-1, 5, 10, 11, -1, 2, 4, 5, 10, -1
					};
					// Same layout as array4 and used when OptAstPaddhatiType is not 0; it differs
					// from array4 in a few lists and must also hold exactly 64 terminators.
					array2 = new sbyte[]
					{
						2, 5, 9, 10, -1, 2, 3, 5, 9, 10,
						11, -1, 2, 5, 9, 10, 11, -1, 0, 2,
						5, 9, 10, -1, 0, 1, 3, 5, 7, 9,
						10, -1, 0, 1, 3, 4, 5, 6, 8, 9,
						10, -1, 0, 1, 2, 3, 4, 7, 8, -1,
						0, 2, 3, 5, 9, 10, -1, 2, 3, 5,
						9, 10, 11, -1, 0, 1, 3, 6, 7, 8,
						9, 10, -1, 2, 5, 9, 10, -1, 0, 1,
						3, 6, 7, 8, 9, 10, -1, 2, 4, 5,
						8, 9, 10, 11, -1, 4, 5, 8, 10, -1,
						5, 6, 11, -1, 0, 1, 3, 6, 7, 8,
						9, 10, -1, 2, 5, 9, 10, -1, 2, 5,
						6, 7, 9, 10, -1, 0, 2, 5, 6, 8,
						9, 10, -1, 1, 2, 4, 5, 9, 10, -1,
						0, 2, 3, 4, 6, 7, 9, 10, -1, 0,
						1, 3, 6, 7, 9, 10, -1, 2, 3, 4,
						6, 8, 9, 10, -1, 2, 4, 5, 10, -1,
						0, 2, 5, 9, 10, -1, 2, 4, 5, 9,
						10, -1, 2, 5, 10, -1, 0, 1, 3, 6,
						7, 9, 10, -1, 2, 4, 5, 10, -1, 5,
						9, 10, 11, -1, 5, 7, 10, 11, -1, 0,
						3, 6, 7, 8, 9, 10, -1, 0, 1, 3,
						5, 7, 9, 10, -1, 4, 5, 8, 10, 11,
						-1, 1, 3, 5, 7, 9, 10, -1, 0, 1,
						3, 6, 7, 8, 9, 10, -1, 0, 2, 4,
						5, 8, 9, 10, 11, -1, 5, 7, 10, 11,
						-1, 0, 1, 2, 3, 4, 7, 8, 10, -1,
						0, 1, 3, 6, 7, 8, 9, 10, -1, 0,
						1, 3, 4, 5, 6, 8, 9, 10, -1, 0,
						1, 2, 3, 6, 7, 8, 9, 10, -1, 1,
						4, 6, 8, 10, -1, 0, 1, 3, 6, 7,
						9, 10, -1, 0, 1, 3, 4, 5, 8, 9,
						10, -1, 0, 1, 2, 3, 6, 7, 9, 10,
						-1, 1, 4, 5, 8, 9, 10, -1, 2, 4,
						5, 11, -1, 0, 1, 2, 3, 4, 7, 8,
						10, -1, 7, 10, 11, -1, 0, 1, 2, 3,
						4, 7, 8, 10, 11, -1, 2, 3, 5, 8,
						10, 11, -1, 2, 4, 5, 8, 10, -1, 4,
						7, 8, 9, 10, -1, 0, 1, 2, 3, 4,
						7, 8, 9, 10, -1, 2, 3, 4, 7, 8,
						9, 10, -1, 0, 2, 3, 5, 9, 10, -1,
						0, 1, 3, 6, 7, 9, 10, -1, 2, 5,
						10, -1, 2, 4, 5, 9, 10, 11, -1, 5,
						7, 8, 9, 10, 11, -1, 4, 5, 10, 11,
						-1, 5, 10, 11, -1, 2, 4, 5, 10, -1
					};
					// Sign pairs read two at a time in the Ekadhipatya step: pair n uses entries
					// 2n-2 and 2n-1.
					byte[] array5 = new byte[]
					{
						1, 8, 2, 7, 3, 6, 9, 12, 10, 11
					};
					// Per-sign multipliers for RASHIPINDA, read at indexes 1 to 12; index 0 is
					// never read.
					byte[] array6 = new byte[]
					{
						0, 7, 10, 8, 4, 10, 5, 7, 8, 9,
						5, 11, 12
					};
					// Per-contributor multipliers for GRAHAPINDA, read at indexes 1 to 7; index 0
					// is never read.
					byte[] array7 = new byte[]
					{
						0, 5, 5, 8, 5, 10, 7, 5
					};
					bool optAshtakVarga = GlobalFunction.ActiveSet.OptAshtakVarga;
					House_KP house_KP = new House_KP();
					// Reference signs for contributors 0 to 7. Mode 0 uses the Rasi array itself,
					// mode 1 uses the cusp values from House_KP.Calc, and any other mode uses
					// equal-house positions.
					bool flag = GlobalFunction.ActiveSet.OptAstHouse == 0;
					if (flag)
					{
						array3 = GlobalFunction.ActiveSet.Rasi;
					}
					else
					{
						bool flag2 = GlobalFunction.ActiveSet.OptAstHouse == 1;
						if (flag2)
						{
							house_KP.Calc();
							for (byte b = 0; b <= 12; b += 1)
							{
								array3[(int)b] = house_KP.dblHcusp[(int)b];
							}
						}
						else
						{
							house_KP.EqCusp();
							for (byte b = 0; b <= 12; b += 1)
							{
								// Adds the whole-sign offset of cusp 1 to the planet's house
								// number and wraps by 12, turning 0 into 12 so the result stays 1
								// to 12. For example, house 6 with Cusp[1] at 200 degrees gives 6
								// + 6 = 12, which wraps to 0 and becomes 12.
								array3[(int)b] = (byte)DallaRa.Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetIncusp[(int)b] + Math.Floor(GlobalFunction.ActiveSet.Cusp[1] / 30.0), 12.0);
								bool flag3 = array3[(int)b] == 0;
								if (flag3)
								{
									array3[(int)b] = 12;
								}
							}
						}
					}
					// With OptAshtakVarga set, b2 starts at num4 = 1, so row 0 is left out of the
					// SarvAshtak, Trikona, Ekadhipatya and pinda steps. The constants for the
					// shortfall rows also drop from 96 and 64 to 84 and 56; PPOS is still filled
					// for all eight rows.
					int num2 = 96;
					int num3 = 64;
					byte num4 = 0;
					bool flag4 = optAshtakVarga;
					if (flag4)
					{
						num2 = 84;
						num3 = 56;
						num4 = 1;
					}
					int num5 = 0;
					byte b2 = 0;
					do
					{
						int num6 = 0;
						byte b3 = 0;
						do
						{
							byte b4 = 0;
							// num5 never resets, so lists are consumed strictly in b2-then-b3
							// order.
							bool flag5 = GlobalFunction.ActiveSet.OptAstPaddhatiType == 0;
							if (flag5)
							{
								while (array4[num5] != -1)
								{
									// Rotates the offset onto a sign from 1 to 12 as (offset +
									// sign - 1) mod 12 + 1; offset 2 from sign 11 gives 12 mod 12
									// + 1 = 1.
									byte b5 = (byte)(checked((short)array4[num5++] + (short)array3[(int)b3] - 1) % 12 + 1);
									GlobalFunction.ActiveSet.PPOS[(int)b2][(int)b3][(int)b5] = 1;
									b4 += 1;
								}
							}
							else
							{
								while (array2[num5] != -1)
								{
									byte b5 = (byte)(checked((short)array2[num5++] + (short)array3[(int)b3] - 1) % 12 + 1);
									GlobalFunction.ActiveSet.PPOS[(int)b2][(int)b3][(int)b5] = 1;
									b4 += 1;
								}
							}
							// Steps past the -1 so the next contributor starts on its own list.
							num5++;
							// Column 13 keeps the points this contributor gave; after the
							// contributors, row 8 column 13 holds the row total and row 9 column
							// 13 holds num2 minus that total.
							GlobalFunction.ActiveSet.PPOS[(int)b2][(int)b3][13] = (short)b4;
							num6 += (int)b4;
							b3 += 1;
						}
						while ((int)b3 <= 7);
						GlobalFunction.ActiveSet.PPOS[(int)b2][8][13] = (short)num6;
						GlobalFunction.ActiveSet.PPOS[(int)b2][9][13] = (short)(num2 - num6);
						b2 += 1;
					}
					while ((int)b2 <= 7);
					// For each sign, row 8 counts how many of the eight contributors marked it (0
					// to 8), and row 9 holds 8 minus that count.
					b2 = 0;
					do
					{
						byte b5 = 1;
						do
						{
							int num7 = 0;
							byte b3 = 0;
							do
							{
								num7 += (int)GlobalFunction.ActiveSet.PPOS[(int)b2][(int)b3][(int)b5];
								b3 += 1;
							}
							while ((int)b3 <= 7);
							GlobalFunction.ActiveSet.PPOS[(int)b2][8][(int)b5] = (short)num7;
							GlobalFunction.ActiveSet.PPOS[(int)b2][9][(int)b5] = (short)(8 - num7);
							b5 += 1;
						}
						while ((int)b5 <= 12);
						b2 += 1;
					}
					while ((int)b2 <= 7);
					// Copies each included row's per-sign totals into SarvAshtak, including column
					// 13, which carries the grand total set earlier.
					b2 = num4;
					do
					{
						byte b5 = 1;
						do
						{
							GlobalFunction.ActiveSet.SarvAshtak[(int)b2][(int)b5] = (int)GlobalFunction.ActiveSet.PPOS[(int)b2][8][(int)b5];
							b5 += 1;
						}
						while ((int)b5 <= 13);
						b2 += 1;
					}
					while ((int)b2 <= 7);
					// Row 8 sums the included rows for each column and row 9 holds the shortfall
					// from num3; column 13 of row 9 is then recomputed against num3 * 12.
					int num8 = 1;
					do
					{
						int num7 = 0;
						b2 = num4;
						do
						{
							num7 += GlobalFunction.ActiveSet.SarvAshtak[(int)b2][num8];
							b2 += 1;
						}
						while ((int)b2 <= 7);
						GlobalFunction.ActiveSet.SarvAshtak[8][num8] = num7;
						GlobalFunction.ActiveSet.SarvAshtak[9][num8] = num3 - num7;
						num8++;
					}
					while (num8 <= 13);
					GlobalFunction.ActiveSet.SarvAshtak[9][13] = num3 * 12 - GlobalFunction.ActiveSet.SarvAshtak[8][13];
					byte b6;
					byte b7;
					// For each of the four groups b6, b6+4 and b6+8, the group minimum is
					// subtracted from all three, so at least one member becomes 0; for example, 5,
					// 3 and 7 become 2, 0 and 4. Column 13 sums the reduced values.
					b2 = num4;
					do
					{
						int num7 = 0;
						b6 = 1;
						do
						{
							int num9 = GlobalFunction.ActiveSet.SarvAshtak[(int)b2][(int)b6];
							bool flag6 = GlobalFunction.ActiveSet.SarvAshtak[(int)b2][(int)b6 + 4] < num9;
							checked
							{
								if (flag6)
								{
									num9 = GlobalFunction.ActiveSet.SarvAshtak[(int)b2][(int)b6 + 4];
								}
								bool flag7 = GlobalFunction.ActiveSet.SarvAshtak[(int)b2][(int)b6 + 8] < num9;
								if (flag7)
								{
									num9 = GlobalFunction.ActiveSet.SarvAshtak[(int)b2][(int)b6 + 8];
								}
								b7 = b6;
								do
								{
									GlobalFunction.ActiveSet.Trikona[(int)b2, (int)b7] = GlobalFunction.ActiveSet.SarvAshtak[(int)b2][(int)b7] - num9;
									num7 += GlobalFunction.ActiveSet.Trikona[(int)b2, (int)b7];
									b7 += 4;
								}
								while ((int)b7 <= 12);
								b6 += 1;
							}
						}
						while ((int)b6 <= 4);
						GlobalFunction.ActiveSet.Trikona[(int)b2, 13] = num7;
						b2 += 1;
					}
					while ((int)b2 <= 7);
					// Row 8 totals the reduced values in each column over the included rows.
					b6 = 1;
					do
					{
						int num7 = 0;
						b2 = num4;
						do
						{
							num7 += GlobalFunction.ActiveSet.Trikona[(int)b2, (int)b6];
							b2 += 1;
						}
						while ((int)b2 <= 7);
						GlobalFunction.ActiveSet.Trikona[8, (int)b6] = num7;
						b6 += 1;
					}
					while ((int)b6 <= 13);
					// Starts from the Trikona values and reduces each array5 pair, skipping a pair
					// when either value is already 0.
					b2 = num4;
					do
					{
						int num7 = 0;
						b7 = 1;
						do
						{
							GlobalFunction.ActiveSet.Ekadhipatya[(int)b2, (int)b7] = GlobalFunction.ActiveSet.Trikona[(int)b2, (int)b7];
							b7 += 1;
						}
						while ((int)b7 <= 12);
						b6 = 1;
						do
						{
							byte b8 = array5[b6 * 2 - 2];
							byte b9 = array5[b6 * 2 - 1];
							bool flag8 = GlobalFunction.ActiveSet.Ekadhipatya[(int)b2, (int)b8] != 0 && GlobalFunction.ActiveSet.Ekadhipatya[(int)b2, (int)b9] != 0;
							checked
							{
								if (flag8)
								{
									bool flag9 = false;
									bool flag10 = false;
									b7 = 1;
									do
									{
										// flag9 and flag10 record whether any of Rasi[1] to
										// Rasi[7] falls in the pair's first or second sign; when
										// both signs are occupied the pair is left unchanged.
										bool flag11 = (int)GlobalFunction.ActiveSet.Rasi[(int)b7] == (int)b8;
										if (flag11)
										{
											flag9 = true;
										}
										bool flag12 = (int)GlobalFunction.ActiveSet.Rasi[(int)b7] == (int)b9;
										if (flag12)
										{
											flag10 = true;
										}
										b7 += 1;
									}
									while ((int)b7 <= 7);
									bool flag13 = !flag9 || !flag10;
									if (flag13)
									{
										// When neither sign is occupied, equal values are both
										// zeroed. Otherwise the larger value becomes larger minus
										// smaller under paddhati type 1, or equal to the smaller
										// under other types; 4 and 6 give 4 and 2 with type 1, and
										// 4 and 4 otherwise.
										bool flag14 = !flag9 && !flag10;
										if (flag14)
										{
											bool flag15 = GlobalFunction.ActiveSet.Ekadhipatya[(int)b2, (int)b8] == GlobalFunction.ActiveSet.Ekadhipatya[(int)b2, (int)b9];
											if (flag15)
											{
												GlobalFunction.ActiveSet.Ekadhipatya[(int)b2, (int)b8] = 0;
												GlobalFunction.ActiveSet.Ekadhipatya[(int)b2, (int)b9] = 0;
											}
											else
											{
												bool flag16 = GlobalFunction.ActiveSet.Ekadhipatya[(int)b2, (int)b8] < GlobalFunction.ActiveSet.Ekadhipatya[(int)b2, (int)b9];
												if (flag16)
												{
													bool flag17 = GlobalFunction.ActiveSet.OptAstPaddhatiType == 1;
													if (flag17)
													{
														ref int ptr = ref GlobalFunction.ActiveSet.Ekadhipatya[(int)b2, (int)b9];
														ptr -= GlobalFunction.ActiveSet.Ekadhipatya[(int)b2, (int)b8];
													}
													else
													{
														GlobalFunction.ActiveSet.Ekadhipatya[(int)b2, (int)b9] = GlobalFunction.ActiveSet.Ekadhipatya[(int)b2, (int)b8];
													}
												}
												else
												{
													bool flag18 = GlobalFunction.ActiveSet.OptAstPaddhatiType == 1;
													if (flag18)
													{
														ref int ptr2 = ref GlobalFunction.ActiveSet.Ekadhipatya[(int)b2, (int)b8];
														ptr2 -= GlobalFunction.ActiveSet.Ekadhipatya[(int)b2, (int)b9];
													}
													else
													{
														GlobalFunction.ActiveSet.Ekadhipatya[(int)b2, (int)b8] = GlobalFunction.ActiveSet.Ekadhipatya[(int)b2, (int)b9];
													}
												}
											}
										}
										else
										{
											// When only the first sign is occupied and its value
											// is at least the second's, the second is zeroed.
											// Otherwise the second is reduced by the first's value
											// under type 1, or set to it under other types. The
											// branch below mirrors this for the second sign.
											bool flag19 = flag9;
											if (flag19)
											{
												bool flag20 = GlobalFunction.ActiveSet.Ekadhipatya[(int)b2, (int)b8] >= GlobalFunction.ActiveSet.Ekadhipatya[(int)b2, (int)b9];
												if (flag20)
												{
													GlobalFunction.ActiveSet.Ekadhipatya[(int)b2, (int)b9] = 0;
												}
												else
												{
													bool flag21 = GlobalFunction.ActiveSet.OptAstPaddhatiType == 1;
													if (flag21)
													{
														ref int ptr3 = ref GlobalFunction.ActiveSet.Ekadhipatya[(int)b2, (int)b9];
														ptr3 -= GlobalFunction.ActiveSet.Ekadhipatya[(int)b2, (int)b8];
													}
													else
													{
														GlobalFunction.ActiveSet.Ekadhipatya[(int)b2, (int)b9] = GlobalFunction.ActiveSet.Ekadhipatya[(int)b2, (int)b8];
													}
												}
											}
											else
											{
												bool flag22 = GlobalFunction.ActiveSet.Ekadhipatya[(int)b2, (int)b9] >= GlobalFunction.ActiveSet.Ekadhipatya[(int)b2, (int)b8];
												if (flag22)
												{
													GlobalFunction.ActiveSet.Ekadhipatya[(int)b2, (int)b8] = 0;
												}
												else
												{
													bool flag23 = GlobalFunction.ActiveSet.OptAstPaddhatiType == 1;
													if (flag23)
													{
														ref int ptr4 = ref GlobalFunction.ActiveSet.Ekadhipatya[(int)b2, (int)b8];
														ptr4 -= GlobalFunction.ActiveSet.Ekadhipatya[(int)b2, (int)b9];
													}
													else
													{
														GlobalFunction.ActiveSet.Ekadhipatya[(int)b2, (int)b8] = GlobalFunction.ActiveSet.Ekadhipatya[(int)b2, (int)b9];
													}
												}
											}
										}
									}
								}
								b6 += 1;
							}
						}
						while ((int)b6 <= 5);
						// num7 sums the reduced values for column 13 after all five pairs are
						// handled.
						b7 = 1;
						do
						{
							num7 += GlobalFunction.ActiveSet.Ekadhipatya[(int)b2, (int)b7];
							b7 += 1;
						}
						while ((int)b7 <= 12);
						GlobalFunction.ActiveSet.Ekadhipatya[(int)b2, 13] = num7;
						b2 += 1;
					}
					while ((int)b2 <= 7);
					// Row 8 totals each column over the included rows.
					b6 = 1;
					do
					{
						int num7 = 0;
						b2 = num4;
						do
						{
							num7 += GlobalFunction.ActiveSet.Ekadhipatya[(int)b2, (int)b6];
							b2 += 1;
						}
						while ((int)b2 <= 7);
						GlobalFunction.ActiveSet.Ekadhipatya[8, (int)b6] = num7;
						b6 += 1;
					}
					while ((int)b6 <= 13);
					// Weights each reduced sign value by its array6 multiplier; this accumulates
					// with +=, so it relies on the reset at the top.
					b6 = 1;
					do
					{
						b2 = num4;
						do
						{
							GlobalFunction.ActiveSet.RASHIPINDA[(int)b2] += GlobalFunction.ActiveSet.Ekadhipatya[(int)b2, (int)b6] * (int)array6[(int)b6];
							b2 += 1;
						}
						while ((int)b2 <= 7);
						b6 += 1;
					}
					while ((int)b6 <= 12);
					// Looks up the reduced value of the sign that each of Rasi[1] to Rasi[7]
					// occupies and weights it by array7, so Rasi must already hold sign numbers
					// from Initialise.
					b6 = 1;
					do
					{
						b2 = num4;
						do
						{
							GlobalFunction.ActiveSet.GRAHAPINDA[(int)b2] += GlobalFunction.ActiveSet.Ekadhipatya[(int)b2, (int)GlobalFunction.ActiveSet.Rasi[(int)b6]] * (int)array7[(int)b6];
							b2 += 1;
						}
						while ((int)b2 <= 7);
						b6 += 1;
					}
					while ((int)b6 <= 7);
					// Each included row's total is the sum of its two pindas.
					b2 = num4;
					do
					{
						GlobalFunction.ActiveSet.SHODYAPINDA[(int)b2] = GlobalFunction.ActiveSet.RASHIPINDA[(int)b2] + GlobalFunction.ActiveSet.GRAHAPINDA[(int)b2];
						b2 += 1;
					}
					while ((int)b2 <= 7);
				}
				catch (Exception)
				{
				}
				GlobalFunction.ActiveSet.AshtakVargaCalcFlag = true;
				return true;
			}
		}
	}
}
