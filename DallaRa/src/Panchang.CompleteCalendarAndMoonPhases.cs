/*
 * Builds panchang reports from the astronomy routines: a month calendar table, two timings for the
 * Moon's current 27-part segment, a per-day yearly report and a list of full and new moons for a
 * year. Each method walks forward from the given day using sunrise times and CalculateTransit
 * crossing times. The methods read and overwrite shared instance fields such as sunRiseTime,
 * nextSunRiseTime, weekDay, SunDeg, MonDeg and TrDaysToAdd. They also change settings in
 * GlobalFunction; only some of these are put back before returning.
 */
using System;
using System.Collections;
using System.Data;

namespace DallaRa
{
	public partial class Panchang 
	{
		/// <summary>
		/// Runs CallAfterCalanderChange once per calendar mode (0–7) for each day from piday up to
		/// the same date next month. It collects the four values each call returns into per-mode
		/// hashtables keyed by row number, then turns those into one DataTable row per key.
		/// </summary>
		public DataTable CallPanchCompleteCalendar(DtType piday)
		{
			// Every table below maps a row key (int) to a boxed int. Modes 0–5 each fill four
			// tables, and modes 6 and 7 fill the day, weekday and tithi-related tables.
			Hashtable pMahaHT = new Hashtable();
			Hashtable pKshayMaharHT = new Hashtable();
			Hashtable pMaharstartHT = new Hashtable();
			Hashtable pMaharendHT = new Hashtable();
			Hashtable pMalmahastartHT = new Hashtable();
			Hashtable pMalmahaendHT = new Hashtable();
			Hashtable pVarahrastartHT = new Hashtable();
			Hashtable pVarhraendHT = new Hashtable();
            Hashtable pBrahmaMuhrtastartHT = new Hashtable();
            Hashtable pBrahmaMuhartendHT = new Hashtable();
			Hashtable pratahstartHT = new Hashtable();
			Hashtable pratahendHT = new Hashtable();
			Hashtable pnishitimestartHT = new Hashtable();
            Hashtable pnishitimeendHT = new Hashtable();
            Hashtable pGodhuliMuhurtastartHT = new Hashtable();
			Hashtable pGodhuliMuhurtendHT = new Hashtable();
			Hashtable psandhyastartHT = new Hashtable();
			Hashtable psandhyaendHT = new Hashtable();
			Hashtable pkaalratristartHT = new Hashtable();
			Hashtable pkaalratriendHT = new Hashtable();
			Hashtable ppradoshastartHT = new Hashtable();
			Hashtable ppradoshaendHT = new Hashtable();
			Hashtable pnishithstartHT = new Hashtable();
			Hashtable pnishithendHT = new Hashtable();
			Hashtable pKhdatepanchaknmstartHT = new Hashtable();
			Hashtable pKhdatepanchaknmendHT = new Hashtable();
			Hashtable pKhdateagnivaastartHT = new Hashtable();
			Hashtable pKhdateagnivaaendHT = new Hashtable();
			Hashtable pKhdateagmitrageetstartHT = new Hashtable();
			Hashtable pKhdateagmitrageetendHT = new Hashtable();
			Hashtable pKhdatemritbhatSutastartHT = new Hashtable();
			Hashtable pKhdatemritbhatSutaendHT = new Hashtable();
			Hashtable pKhkarkatenhristartHT = new Hashtable();
			Hashtable pKhkarkatenhriendHT = new Hashtable();
			int pPaksha = 0;
			// These are reassigned by every CallAfterCalanderChange call, so the +15 adjustments
			// made in modes 6 and 7 never carry into the next mode.
			int pms, pMalmasaHar, pKshayPrehar, pKshayMahar, pKshayPramas;
			byte savedMode = GlobalFunction.OptCalanderMode;

			DataTable dt = new DataTable();
            DataColumnCollection dcc = dt.Columns;
			// There are 34 Int32 columns in order: day, weekday, then four columns each for modes
			// 0–5, mode 6 and mode 7, matching the filling order in the row loop.
			DataColumn[] dc =  new DataColumn[34];
			dc[0] = new DataColumn(q.ahw(340678061), typeof(System.Int32));
            dc[1] = new DataColumn(q.ahw(340684151), typeof(System.Int32));
			dc[2] = new DataColumn(q.ahw(340660993), typeof(System.Int32));
			dc[3] = new DataColumn(q.ahw(340661116), typeof(System.Int32));
			dc[4] = new DataColumn(q.ahw(340663513), typeof(System.Int32));
			dc[5] = new DataColumn(q.ahw(340663497), typeof(System.Int32));
			dc[6] = new DataColumn(q.ahw(340661101), typeof(System.Int32));
			dc[7] = new DataColumn(q.ahw(340661080), typeof(System.Int32));
			dc[8] = new DataColumn(q.ahw(340663355), typeof(System.Int32));
			dc[9] = new DataColumn(q.ahw(340663339), typeof(System.Int32));
			dc[10] = new DataColumn(q.ahw(340661065), typeof(System.Int32));
			dc[11] = new DataColumn(q.ahw(340661060), typeof(System.Int32));
			dc[12] = new DataColumn(q.ahw(340663333), typeof(System.Int32));
			dc[13] = new DataColumn(q.ahw(340663317), typeof(System.Int32));
			dc[14] = new DataColumn(q.ahw(340663477), typeof(System.Int32));
			dc[15] = new DataColumn(q.ahw(340663456), typeof(System.Int32));
			dc[16] = new DataColumn(q.ahw(340663303), typeof(System.Int32));
			dc[17] = new DataColumn(q.ahw(340663415), typeof(System.Int32));
			dc[18] = new DataColumn(q.ahw(340663441), typeof(System.Int32));
			dc[19] = new DataColumn(q.ahw(340663436), typeof(System.Int32));
			dc[20] = new DataColumn(q.ahw(340663393), typeof(System.Int32));
			dc[21] = new DataColumn(q.ahw(340663377), typeof(System.Int32));
			dc[22] = new DataColumn(q.ahw(340663549), typeof(System.Int32));
			dc[23] = new DataColumn(q.ahw(340663528), typeof(System.Int32));
			dc[24] = new DataColumn(q.ahw(340663363), typeof(System.Int32));
			dc[25] = new DataColumn(q.ahw(340663731), typeof(System.Int32));
			dc[26] = new DataColumn(q.ahw(340663725), typeof(System.Int32));
			dc[27] = new DataColumn(q.ahw(340663705), typeof(System.Int32));
			dc[28] = new DataColumn(q.ahw(340663691), typeof(System.Int32));
			dc[29] = new DataColumn(q.ahw(340663684), typeof(System.Int32));
			dc[30] = new DataColumn(q.ahw(340663799), typeof(System.Int32));
			dc[31] = new DataColumn(q.ahw(340663779), typeof(System.Int32));
			dc[32] = new DataColumn(q.ahw(340663773), typeof(System.Int32));
			dc[33] = new DataColumn(q.ahw(340663758), typeof(System.Int32));
			dcc.AddRange(dc);

			DateTime currDate = new DateTime(piday.Year, piday.Month, piday.Day);
            DateTime NextMonthDate = currDate.AddMonths(1);
			// AddMonths clamps to the month's end, so 15 Jan gives 31 days and 31 Jan gives 28
			// days in a non-leap year.
			int nodays = NextMonthDate.Subtract(currDate).Days;

			// These global settings stay changed after the method returns; only OptCalanderMode is
			// restored.
			GlobalFunction.ActiveSet.OptSunRise = false;
			GlobalFunction.Lmt1 = 10964;
			bakTOB.Hour = 12;
			bakTOB.Minute = 0;
			bakTOB.Second = 0;

			Astronomy objAshtr = new Astronomy();

			// k is the row key for mode 6 and modes 0–5. It rises by one per day plus one for
			// every inserted extra row.
			int k = 0;
			int kNext = 0;
			int pPrevTithi = 0;
			int pPrevTithiNext = 0;
			int pTithi = 0;
			int pMahar = 0;

			DtType pMalmasaDayArr;

			// The day number at noon of the first day gives the starting weekday, which is then
			// advanced by one per day.
			sunRiseTime = objAshtr.Days(piday, bakTOB);

			// Modulo keeps the result in 0..6 even when the shifted day number is negative.
			weekDay = (short)Astronomy.Modulo(sunRiseTime + GlobalFunction.ActiveSet.dZone / 360d - 1d, 7d);

			int m;
			for (m = 0; m < nodays; m++)
			{
				for (int calStep = 0; calStep < 8; calStep++)
				{
					// Modes 6 and 7 run first so that modes 0-5 use the key of the real day.
					int calMode = (calStep + 6) % 8;
					GlobalFunction.OptCalanderMode = System.Convert.ToByte(calMode);
					CallAfterCalanderChange(piday, out pPaksha, out pms, out pMalmasaHar, out pKshayPrehar, out pKshayMahar, out pKshayPramas);
					// Modes 0–5 store the four outputs under key k in the same order for every
					// mode, so each mode fills four consecutive columns.
					if (calMode == 0)
					{
						pMahaHT.Add(k, pKshayMahar);
						pKshayMaharHT.Add(k, pms);
						pMaharstartHT.Add(k, pMalmasaHar);
						pMaharendHT.Add(k, pKshayPrehar);
					}
					else if (calMode == 1)
					{
						pMalmahastartHT.Add(k, pKshayMahar);
						pMalmahaendHT.Add(k, pms);
						pVarahrastartHT.Add(k, pMalmasaHar);
						pVarhraendHT.Add(k, pKshayPrehar);
					}
					else if (calMode == 2)
					{
						pBrahmaMuhrtastartHT.Add(k, pKshayMahar);
						pBrahmaMuhartendHT.Add(k, pms);
						pratahstartHT.Add(k, pMalmasaHar);
						pratahendHT.Add(k, pKshayPrehar);
					}
					else if (calMode == 3)
					{
						pnishitimestartHT.Add(k, pKshayMahar);
						pnishitimeendHT.Add(k, pms);
						pGodhuliMuhurtastartHT.Add(k, pMalmasaHar);
						pGodhuliMuhurtendHT.Add(k, pKshayPrehar);
					}
					else if (calMode == 4)
					{
						psandhyastartHT.Add(k, pKshayMahar);
						psandhyaendHT.Add(k, pms);
						pkaalratristartHT.Add(k, pMalmasaHar);
						pkaalratriendHT.Add(k, pKshayPrehar);
					}
					else if (calMode == 5)
					{
						ppradoshastartHT.Add(k, pKshayMahar);
						ppradoshaendHT.Add(k, pms);
						pnishithstartHT.Add(k, pMalmasaHar);
						pnishithendHT.Add(k, pKshayPrehar);
					}
					else if (calMode == 6)
					{
						// Mode 7 starts from the key mode 6 began with on this day, before any
						// extra row of mode 6 moved k on.
						kNext = k;
						// A jump of more than one since the previous day means a tithi was
						// skipped. Example: previous 4, now 6 inserts a row with 5 (or 20 in
						// paksha 2) before today's row.
						if (pPrevTithi > 0 && pms - pPrevTithi > 1)
						{
							if (pPaksha == 2)
								pms += 15;
							// The inserted row carries the previous calendar day and previous
							// weekday, so it sorts just before the current day.
							pMalmasaDayArr = objAshtr.AddDays(piday, -1);
							pKhdatepanchaknmendHT.Add(k, pMalmasaDayArr.Day);
							pKhdatepanchaknmstartHT.Add(k, (int)Astronomy.Modulo((double)(weekDay - 1), 7d));
							pKhdateagnivaastartHT.Add(k, pKshayMahar);
							pKhdateagnivaaendHT.Add(k, pms - 1);
							pKhdateagmitrageetstartHT.Add(k, pMalmasaHar);
							pKhdateagmitrageetendHT.Add(k, pKshayPrehar);
							k++;
							if (pPaksha == 2)
								pms -= 15;
						}
						else if (pms < pPrevTithi)
						{
							// Wrap across a fortnight with 15 skipped. With paksha 1 the inserted
							// tithi is 30 and the month value is unchanged; with paksha 2 it is 15
							// and the month value is one less, with -1 wrapping to 12.
							if (pms == 1 && pPrevTithi == 14)
							{
								pTithi = pPrevTithi + 1;
								pMahar = pKshayMahar;
								if (pPaksha == 2)
								{
									pMahar = pKshayMahar - 1;
									if (pMahar < 0)
									{
										pMahar = 12;
									}
								}
								if (pPaksha == 1)
								{
									pTithi += 15;
								}
								pMalmasaDayArr = objAshtr.AddDays(piday, -1);
								pKhdatepanchaknmendHT.Add(k, pMalmasaDayArr.Day);
								pKhdatepanchaknmstartHT.Add(k, (int)Astronomy.Modulo((double)(weekDay - 1), 7d));
								pKhdateagnivaastartHT.Add(k, pMahar);
								pKhdateagnivaaendHT.Add(k, pTithi);
								pKhdateagmitrageetstartHT.Add(k, pMalmasaHar);
								pKhdateagmitrageetendHT.Add(k, pKshayPrehar);
								k++;
							}
							else if (pms == 2 && pPrevTithi == 15)
							{
								if (pPaksha == 2)
								{
									pms += 15;
								}
								pMalmasaDayArr = objAshtr.AddDays(piday, -1);
								pKhdatepanchaknmendHT.Add(k, pMalmasaDayArr.Day);
								pKhdatepanchaknmstartHT.Add(k, (int)Astronomy.Modulo((double)(weekDay - 1), 7d));
								pKhdateagnivaastartHT.Add(k, pKshayMahar);
								pKhdateagnivaaendHT.Add(k, pms - 1);
								pKhdateagmitrageetstartHT.Add(k, pMalmasaHar);
								pKhdateagmitrageetendHT.Add(k, pKshayPrehar);
								k++;
								if (pPaksha == 2)
									pms -= 15;
							}
						}
						// Today's row always follows any inserted one, with paksha 2 tithis
						// shifted into 16..30.
						if (pPaksha == 2)
						{
							pms += 15;
						}
						pKhdatepanchaknmendHT.Add(k, piday.Day);
						pKhdatepanchaknmstartHT.Add(k, weekDay);
						pKhdateagnivaastartHT.Add(k, pKshayMahar);
						pKhdateagnivaaendHT.Add(k, pms);
						pKhdateagmitrageetstartHT.Add(k, pMalmasaHar);
						pKhdateagmitrageetendHT.Add(k, pKshayPrehar);
						// The stored previous tithi is back in 1..15 so the next day's comparison
						// works within a fortnight. For example 16 gives 1 and 30 gives 15.
						pPrevTithi = (int)Astronomy.Modulo((double)pms, 15d);
						if (pPrevTithi == 0)
						{
							pPrevTithi = 15;
						}
					}
					else if (calMode == 7)
					{
						// This is the same skip and wrap detection as mode 6, using its own
						// previous tithi and key, and filling the last four columns.
						if (pPrevTithiNext > 0 && pms - pPrevTithiNext > 1)
						{
							if (pPaksha == 2)
								pms += 15;
							pKhdatemritbhatSutastartHT.Add(kNext, pKshayMahar);
							pKhdatemritbhatSutaendHT.Add(kNext, pms - 1);
							pKhkarkatenhristartHT.Add(kNext, pMalmasaHar);
							pKhkarkatenhriendHT.Add(kNext, pKshayPrehar);
							kNext++;
							if (pPaksha == 2)
								pms -= 15;
						}
						else if (pms < pPrevTithiNext)
						{
							if (pms == 1 && pPrevTithiNext == 14)
							{
								pTithi = pPrevTithiNext + 1;
								if (pPaksha == 1)
								{
									pTithi += 15;
								}
								pKhdatemritbhatSutastartHT.Add(kNext, pKshayMahar);
								pKhdatemritbhatSutaendHT.Add(kNext, pTithi);
								pKhkarkatenhristartHT.Add(kNext, pMalmasaHar);
								pKhkarkatenhriendHT.Add(kNext, pKshayPrehar);
								kNext++;
							}
							else if (pms == 2 && pPrevTithiNext == 15)
							{
								if (pPaksha == 2)
								{
									pms += 15;
								}
								pKhdatemritbhatSutastartHT.Add(kNext, pKshayMahar);
								pKhdatemritbhatSutaendHT.Add(kNext, pms - 1);
								pKhkarkatenhristartHT.Add(kNext, pMalmasaHar);
								pKhkarkatenhriendHT.Add(kNext, pKshayPrehar);
								kNext++;
								if (pPaksha == 2)
									pms -= 15;
							}
						}
						if (pPaksha == 2)
						{
							pms += 15;
						}
						pKhdatemritbhatSutastartHT.Add(kNext, pKshayMahar);
						pKhdatemritbhatSutaendHT.Add(kNext, pms);
						pKhkarkatenhristartHT.Add(kNext, pMalmasaHar);
						pKhkarkatenhriendHT.Add(kNext, pKshayPrehar);
						pPrevTithiNext = (int)Astronomy.Modulo((double)pms, 15d);
						if (pPrevTithiNext == 0)
						{
							pPrevTithiNext = 15;
						}
					}
				}
				// Advancing piday here means every mode of the next pass computes for the new day.
				piday = objAshtr.AddDays(piday, 1);
				weekDay = (short)((weekDay + 1) % 7);
				k++;
			}

			// The caller's calendar mode is restored only after all modes have run for every day.
			GlobalFunction.OptCalanderMode = savedMode;

			// sunRiseTime and weekDay are recomputed from the day after the range and left set on
			// the instance.
			sunRiseTime = objAshtr.Days(piday, bakTOB);
			weekDay = (short)Astronomy.Modulo(sunRiseTime + GlobalFunction.ActiveSet.dZone / 360d - 1d, 7d);
			// Keys with no day entry are skipped. Each remaining key becomes one row in key order.
			for (int i = 0; i < k; i++)
			{
				if ((pKhdatepanchaknmendHT.Contains(i)))
				{
					DataRow dr = dt.NewRow();
					dr[q.ahw(340678061)] = pKhdatepanchaknmendHT[i];
					dr[q.ahw(340684151)] = pKhdatepanchaknmstartHT[i];
					// Extra rows inserted by mode 6 have no mode 0–5 entries, so those cells stay
					// DBNull.
					if (pMahaHT.Contains(i))
					{
						dr[q.ahw(340660993)] = Convert.ToInt32(pMahaHT[i]);
						dr[q.ahw(340661116)] = Convert.ToInt32(pKshayMaharHT[i]);
						dr[q.ahw(340663513)] = Convert.ToInt32(pMaharstartHT[i]);
						dr[q.ahw(340663497)] = Convert.ToInt32(pMaharendHT[i]);

					}
					if (pMalmahastartHT.Contains(i))
					{
						dr[q.ahw(340661101)] = Convert.ToInt32(pMalmahastartHT[i]);
						dr[q.ahw(340661080)] = Convert.ToInt32(pMalmahaendHT[i]);
						dr[q.ahw(340663355)] = Convert.ToInt32(pVarahrastartHT[i]);
						dr[q.ahw(340663339)] = Convert.ToInt32(pVarhraendHT[i]);

					}
					if (pBrahmaMuhrtastartHT.Contains(i))
					{
						dr[q.ahw(340661065)] = Convert.ToInt32(pBrahmaMuhrtastartHT[i]);
						dr[q.ahw(340661060)] = Convert.ToInt32(pBrahmaMuhartendHT[i]);
						dr[q.ahw(340663333)] = Convert.ToInt32(pratahstartHT[i]);
						dr[q.ahw(340663317)] = Convert.ToInt32(pratahendHT[i]);

					}

					if (pnishitimestartHT.Contains(i))
					{
						dr[q.ahw(340663477)] = Convert.ToInt32(pnishitimestartHT[i]);
						dr[q.ahw(340663456)] = Convert.ToInt32(pnishitimeendHT[i]);
						dr[q.ahw(340663303)] = Convert.ToInt32(pGodhuliMuhurtastartHT[i]);
						dr[q.ahw(340663415)] = Convert.ToInt32(pGodhuliMuhurtendHT[i]);

					}
					if (psandhyastartHT.Contains(i))
					{
						dr[q.ahw(340663441)] = Convert.ToInt32(psandhyastartHT[i]);
						dr[q.ahw(340663436)] = Convert.ToInt32(psandhyaendHT[i]);
						dr[q.ahw(340663393)] = Convert.ToInt32(pkaalratristartHT[i]);
						dr[q.ahw(340663377)] = Convert.ToInt32(pkaalratriendHT[i]);

					}
					if (ppradoshastartHT.Contains(i))
					{
						dr[q.ahw(340663549)] = Convert.ToInt32(ppradoshastartHT[i]);
						dr[q.ahw(340663528)] = Convert.ToInt32(ppradoshaendHT[i]);
						dr[q.ahw(340663363)] = Convert.ToInt32(pnishithstartHT[i]);
						dr[q.ahw(340663731)] = Convert.ToInt32(pnishithendHT[i]);

					}
					if (pKhdateagnivaastartHT.Contains(i))
					{
						dr[q.ahw(340663725)] = Convert.ToInt32(pKhdateagnivaastartHT[i]);
						dr[q.ahw(340663705)] = Convert.ToInt32(pKhdateagnivaaendHT[i]);
						dr[q.ahw(340663691)] = Convert.ToInt32(pKhdateagmitrageetstartHT[i]);
						dr[q.ahw(340663684)] = Convert.ToInt32(pKhdateagmitrageetendHT[i]);

					}
					// Mode 7 uses its own key sequence, so its values land on whichever row shares
					// that key number.
					if (pKhdatemritbhatSutastartHT.Contains(i))
					{
						dr[q.ahw(340663799)] = Convert.ToInt32(pKhdatemritbhatSutastartHT[i]);
						dr[q.ahw(340663779)] = Convert.ToInt32(pKhdatemritbhatSutaendHT[i]);
						dr[q.ahw(340663773)] = Convert.ToInt32(pKhkarkatenhristartHT[i]);
						dr[q.ahw(340663758)] = Convert.ToInt32(pKhkarkatenhriendHT[i]);

					}

					dt.Rows.Add(dr);
					weekDay = (short)((weekDay + 1) % 7);
				}
			}

			return dt;
		}

		/// <summary>
		/// Finds when the Moon entered and left the 27-part segment (13°20′ each) that holds the
		/// Moon degree in ActiveSet.PlanetDegree[2]. It returns the time between the two crossings
		/// times 60.
		/// </summary>
		public double GetBhabhog(DtType piday)
		{
			Astronomy objAshtr = new Astronomy();
			short hr;
			double t1, t2;
			double tsiid;

			short s, q;
			TmType TOB;
			double tiid = 0;
			float dkar = 0;
			short diru = 0;
			short rilKh = 0;
			ushort yogen;
			double[] ykhenuma = new double[2];

			// TmType is a struct, so these field assignments fully initialize the local noon time.
			TOB.Hour = 12;
			TOB.Minute = 0;
			TOB.Second = 0;

			DateTime tempDate;

			// For BC dates the year is converted to 1 - Year before building the DateTime.
			if (GlobalFunction.ActiveSet.BCFlag)
				tempDate = new DateTime(1 - piday.Year, piday.Month, piday.Day);
			else
				tempDate = new DateTime(piday.Year, piday.Month, piday.Day);

			// q is the 0-based segment index, with 0 written as 27. Example: 100° × 3 / 40 = 7.5,
			// giving 7.
			MonDeg = GlobalFunction.ActiveSet.PlanetDegree[2];
			q = (short)System.Math.Floor(Astronomy.Modulo(MonDeg, 360) * 3 / 40.0);
			if (q == 0) q = 27;

			// The search starts two days earlier so it can begin before the Moon entered segment
			// q. Year 1 is not moved back.
			if (tempDate.Year > 1)
				tempDate = tempDate.AddDays(-2.0);

			piday.Day = tempDate.Day;
			piday.Month = tempDate.Month;
			piday.Year = tempDate.Year;

			t1 = objAshtr.Days(piday, TOB);
			t1 = objAshtr.SunRise(t1);
			MonDeg = objAshtr.CalcDegreePanchang(2, t1);

			s = (short)Math.Floor(Astronomy.Modulo(MonDeg, 360) * 3 / 40.0);
			dkar = 13.333333f;
			diru = 2;
			// tiid is the next segment, whose starting boundary lies at tiid × 40/3 degrees.
			// CalculateTransit gives the time the Moon reaches it.
			tiid = System.Convert.ToDouble(Astronomy.Modulo((double)(s + 1)
				, 27));
			t2 = CalculateTransit(t1, tiid * 40 / 3, 2, 1);
			tsiid = t2;
			rilKh = (short)tiid;
			if (rilKh == 0) rilKh = 27;
			yogen = 0;
			int yokheph = 0;
			// At most ten passes. Each pass either takes the next crossing before the next sunrise
			// or moves to the following day.
			for (hr = 0; hr < 10; hr++)
			{
				if (yogen == 0)
				{
					// The next sunrise is recomputed only when the previous pass moved to a new
					// day.
					nextSunRiseTime = objAshtr.SunRise(t1 + 1.5);
				}
				if (t2 < nextSunRiseTime)
				{
					// The first match is the entry into segment q, and q then moves on so the
					// second match is the entry into the following segment.
					if (tsiid < nextSunRiseTime && rilKh == q)
					{
						ykhenuma[yokheph] = tsiid;
						yokheph++;
						q = (short)Astronomy.Modulo((double)(q + 1)
							, 27);
						if (q == 0) q = 27;
						// Both times are recorded after the second match. If ten passes end first,
						// the missing entries stay 0.
						if (yokheph > 1) break;
					}
					t1 = t2;
					tiid = Astronomy.Modulo((double)(tiid + 1)
						, 27);
					rilKh = (short)tiid;
					if (rilKh == 0) rilKh = 27;
					t2 = CalculateTransit(t1, tiid * dkar, diru, 1);
					tsiid = t2;
					// yogen = 1 means the new crossing still falls before the same next sunrise,
					// so the day does not advance.
					if (t2 < nextSunRiseTime) yogen = 1; else yogen = 0;
				}
				else
				{
					yogen = 0;
				}

				// Moving to the next day restarts the crossing check from that day's sunrise.
				if (yogen == 0)
				{
					piday = objAshtr.AddDays(piday, 1);
					// TrDaysToAdd and weekDay are advanced as side effects on the instance.
					TrDaysToAdd = (ushort)(TrDaysToAdd + 1);
					weekDay = (short)((weekDay + 1) % 7);
					t1 = nextSunRiseTime;
				}
			}
			// Day-number difference between leaving and entering the segment, scaled by 60.
			return (ykhenuma[1] - ykhenuma[0]) * 60;
		}

		/// <summary>
		/// Runs the same segment search as GetBhabhog and with the same side effects on piday,
		/// TrDaysToAdd and weekDay. It returns the time from the Moon's entry into its segment up
		/// to ActiveSet.DayNum, times 60.
		/// </summary>
		public double GetBhayat(DtType piday)
		{
			Astronomy objAshtr = new Astronomy();
			short hr;
			double t1, t2;
			double tsiid;

			short s, q;
			TmType TOB;
			double tiid = 0;
			float dkar = 0;
			short diru = 0;
			short rilKh = 0;
			ushort yogen;
			double[] ykhenuma = new double[2];

			TOB.Hour = 12;
			TOB.Minute = 0;
			TOB.Second = 0;

			DateTime tempDate;

			if (GlobalFunction.ActiveSet.BCFlag)
				tempDate = new DateTime(1 - piday.Year, piday.Month, piday.Day);
			else
				tempDate = new DateTime(piday.Year, piday.Month, piday.Day);

			MonDeg = GlobalFunction.ActiveSet.PlanetDegree[2];
			q = (short)System.Math.Floor(Astronomy.Modulo(MonDeg, 360) * 3 / 40.0);
			if (q == 0) q = 27;

			if (tempDate.Year > 1)
				tempDate = tempDate.AddDays(-2.0);

			piday.Day = tempDate.Day;
			piday.Month = tempDate.Month;
			piday.Year = tempDate.Year;

			t1 = objAshtr.Days(piday, TOB);
			t1 = objAshtr.SunRise(t1);
			MonDeg = objAshtr.CalcDegreePanchang(2, t1);

			s = (short)System.Math.Floor(Astronomy.Modulo(MonDeg, 360) * 3 / 40.000000);
			dkar = 13.333333f;
			diru = 2;
			tiid = Astronomy.Modulo((double)(s + 1)
				, 27);
			t2 = CalculateTransit(t1, tiid * 40 / 3, 2, 1);
			tsiid = t2;
			rilKh = (short)tiid;
			if (rilKh == 0) rilKh = 27;
			yogen = 0;
			int yokheph = 0;
			for (hr = 0; hr < 10; hr++)
			{
				if (yogen == 0)
				{
					nextSunRiseTime = objAshtr.SunRise(t1 + 1.5);
				}
				if (t2 < nextSunRiseTime)
				{
					if (tsiid < nextSunRiseTime && rilKh == q)
					{
						ykhenuma[yokheph] = tsiid;
						yokheph++;
						q = (short)Astronomy.Modulo((double)(q + 1)
							, 27);
						if (q == 0) q = 27;
						if (yokheph > 1) break;
					}
					t1 = t2;
					tiid = (double)Astronomy.Modulo((double)(tiid + 1)
						, 27);
					rilKh = (short)tiid;
					if (rilKh == 0) rilKh = 27;
					t2 = CalculateTransit(t1, tiid * dkar, diru, 1);
					tsiid = t2;
					if (t2 < nextSunRiseTime) yogen = 1; else yogen = 0;
				}
				else
				{
					yogen = 0;
				}

				if (yogen == 0)
				{
					piday = objAshtr.AddDays(piday, 1);
					TrDaysToAdd = (ushort)(TrDaysToAdd + 1);
					weekDay = (short)((weekDay + 1) % 7);
					t1 = nextSunRiseTime;
				}
			}
			// Only the entry time is used. If no crossing was found it stays 0.
			return (GlobalFunction.ActiveSet.DayNum - ykhenuma[0]) * 60;
		}


		/// <summary>
		/// Fills one array slot per day for a year's worth of days from piday. Each slot holds
		/// tithi, month, paksha, day, weekday, date, and the sign and degree within the sign from
		/// PlanetPosition index 2.
		/// </summary>
		public void CallPlanetentryReport(DtType piday, out string[] pDayArr, out string[] pDay, out double[] pPlanetDegArr,
				out int[] pRashiArr, out double pAyanDeg, out string[] Paksharr, out string[] thithiarr, out string[] Maharr,
				out DateTime[] dtarr)
		{
			Astronomy pAshtr = new Astronomy();

			// Building a DateTime checks the date; an invalid day, month or year throws here.
			DateTime d = new DateTime(piday.Year, piday.Month, piday.Day);

			piday.Year = d.Year;
			piday.Month = d.Month;
			piday.Day = d.Day;

			// This is a struct copy, so setting it to noon below leaves ActiveSet.TOB unchanged.
			TmType TOB = GlobalFunction.ActiveSet.TOB;
			double t2;
			short har = 0;
			double DegPrevDay, DegCurrDay, T;

			int i = 0, j = 0;

			double dayNum2 = 0f;

			// The array length follows piday's year, even when the start is not 1 January.
			pAshtr.SetYearMonthLengths(piday.Year);
			// The array length is 366 in leap years and 365 otherwise.
			int daysInYear = DateTime.IsLeapYear(piday.Year) ? 366 : 365;

			int pd = daysInYear;
			pDay = new string[daysInYear];
			pDayArr = new string[daysInYear];
			pPlanetDegArr = new double[daysInYear];
			pRashiArr = new int[daysInYear];
			Paksharr = new string[daysInYear];
			thithiarr = new string[daysInYear];
			Maharr = new string[daysInYear];
			dtarr = new DateTime[daysInYear];

			GlobalFunction.ActiveSet.OptSunRise = false;
			GlobalFunction.Lmt1 = 10964;
			TOB.Hour = 12;
			TOB.Minute = 0;
			TOB.Second = 0;

			// OptCalculationMode is forced on for the whole loop and restored at the end.
			bool saveMode = GlobalFunction.OptCalculationMode;
			GlobalFunction.OptCalculationMode = true;

			dayNum2 = pAshtr.Days(piday, GlobalFunction.ActiveSet.TOB);


			// The ayanamsa output is computed once, for the first day at the set's time of birth.
			if (GlobalFunction.OptAyanamsaIndex > 0)
			{
				pAyanDeg = pAshtr.CalcCustomAyanamsa(dayNum2, GlobalFunction.OptAyanamsaIndex);
			}
			else
			{
				pAyanDeg = pAshtr.CalcAyanamsa(dayNum2) + pAshtr.CalcNutation(dayNum2);
			}



			double[] pgetPlanetDeg = new double[4];

			for (j = 0; j < pd; j++)
			{
				dayNum2 = pAshtr.Days(piday, TOB);

				sunRiseTime = pAshtr.SunRise(dayNum2);
				t2 = sunRiseTime;
				nextSunRiseTime = pAshtr.SunRise(sunRiseTime + 1.5);



				double ts = pAshtr.SunSet(sunRiseTime);
				pAshtr.TimeNum(ts);
				pAshtr.TimeNum(t2);


				SunDeg = pAshtr.CalcDegreePanchang(1, sunRiseTime);
				MonDeg = pAshtr.CalcDegreePanchang(2, sunRiseTime);

				// The lunar day index is 0..29, from the Moon–Sun elongation in 12° steps. sunriseTithi is
				// 1..15 within the fortnight. Example: 200° gives 16, and sunriseTithi = 2.
				har = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360) / 12);

				sunriseTithi = (short)((har % 15) + 1);

				// The elongation is mapped into (-180, 180], so above 180° the search runs forward
				// to the next new moon instead of back.
				DegCurrDay = Astronomy.Modulo(MonDeg - SunDeg, 360);
				if (DegCurrDay > 180)
					DegCurrDay = DegCurrDay - 360;
				T = sunRiseTime;
				for (i = 1; i <= 10; i++)
				{
					// Each step moves by elongation × 29.5/360 days. Example: 90° steps back 7.375
					// days; 200° becomes -160° and steps forward about 13.1 days.
					T = T - (DegCurrDay * 29.5 / 360);
					SunDeg = pAshtr.CalcDegreePanchang(1, T);
					MonDeg = pAshtr.CalcDegreePanchang(2, T);


					DegCurrDay = MonDeg - SunDeg;
					if (DegCurrDay > 180)
						DegCurrDay = DegCurrDay - 360;
					else if (DegCurrDay < -180)
						DegCurrDay = DegCurrDay + 360;


					if (Math.Abs(DegCurrDay) < 0.0001) break;
				}

				// DegCurrDay now holds the Sun's sign (0..11) at the new moon found, and
				// DegPrevDay its degrees within that sign.
				DegCurrDay = Math.Floor(SunDeg / 30);
				adhikMasaFlag = 0;
				DegPrevDay = SunDeg - DegCurrDay * 30;
				// If the Sun is within 3° of a sign boundary, the previous new moon is also found.
				// The same sign at both new moons sets adhikMasaFlag = 1.
				if (DegPrevDay > 27)
				{
					// Seeding with 360 makes the first step exactly 29.5 days back, toward the
					// previous new moon.
					DegPrevDay = 360;
					for (i = 1; i <= 10; i++)
					{
						T = T - (DegPrevDay) * 29.5 / 360;
						SunDeg = pAshtr.CalcDegreePanchang(1, T);
						MonDeg = pAshtr.CalcDegreePanchang(2, T);


						DegPrevDay = MonDeg - SunDeg;
						if (DegPrevDay > 180) DegPrevDay = DegPrevDay - 360;
						else if (DegPrevDay < -180) DegPrevDay = DegPrevDay + 360;
						if (Math.Abs(DegPrevDay) < 0.0001) break;
					}

					DegPrevDay = Math.Floor(SunDeg / 30);
					if (DegCurrDay == DegPrevDay) adhikMasaFlag = 1;
				}

				// paksha is 0 or 1 from the lunar day index, and the month is the sign after the
				// Sun's sign at the new moon.
				paksha = ((short)Math.Floor((double)har / 15) );
				masa = (short)((DegCurrDay + 1) % 12);
				CallForSamvat(piday, out samvatYear);
				masa = (short)(masa + 1);
				paksha = (short)(paksha + 1);
				// samvatYear is set by CallForSamvat for the current day.
				shakaYear = samvatYear - 135;

				// Restores sunrise positions that the new-moon search overwrote.
				SunDeg = pAshtr.CalcDegreePanchang(1, sunRiseTime);
				MonDeg = pAshtr.CalcDegreePanchang(2, sunRiseTime);


				thithiarr[j] = sunriseTithi.ToString();
				// The stored month is 0..11, one less than masa.
				Maharr[j] = ((short)(masa - 1)).ToString();

				double dayNum = pAshtr.Days(piday, GlobalFunction.ActiveSet.TOB);
				// The weekday uses the set's time of birth, not the noon time used above.
				weekDay = (short)Astronomy.Modulo(dayNum + GlobalFunction.ActiveSet.dZone / 360d - 1d, 7d);
				pDayArr[j] = piday.Day.ToString();
				pDay[j] = weekDay.ToString();
				Paksharr[j] = ((paksha) - 1).ToString();
				dtarr[j] = d.AddDays(j);

				pPlanetDegArr[j] = pAshtr.PlanetPosition((byte)2, dayNum, ref pgetPlanetDeg);

				if (GlobalFunction.OptAyanamsaIndex > 0)
				{
					// With a custom ayanamsa, the result is shifted by the standard ayanamsa plus
					// nutation minus the custom value.
					pPlanetDegArr[j] += pAshtr.CalcAyanamsa(dayNum) + pAshtr.CalcNutation(dayNum) - pAshtr.CalcCustomAyanamsa(dayNum, GlobalFunction.OptAyanamsaIndex);
				}
				// The +1 − 1 cancels, giving a 0-based sign. Example: 75.5° gives sign 2 and 15.5°
				// within it.
				pRashiArr[j] = Convert.ToInt32(Math.Floor(pPlanetDegArr[j] / 30) + 1 - 1);
				pPlanetDegArr[j] = Astronomy.Modulo(pPlanetDegArr[j], 30);
				// piday moves on while d stays fixed, and dtarr is built from d.
				piday = pAshtr.AddDays(piday, 1);
			}

			// Restoring happens only on normal completion.
			GlobalFunction.OptCalculationMode = saveMode;
		} 

		/// <summary>
		/// Walks through alternating full and new moons starting at piday until the year changes or
		/// 400 passes end. It returns the number recorded.
		/// </summary>
		public int CallFullMoonNewMoonReport(DtType piday, out Hashtable pNewMoon, out Hashtable pFullMoon, out Hashtable pDayArr)
		{
			Astronomy objAsh = new Astronomy();

			int rn;
			TmType TOB = new TmType();

			// All three tables share one counter as key, so each key appears in pDayArr and in
			// exactly one of pNewMoon or pFullMoon.
			pNewMoon = new Hashtable();
			pFullMoon = new Hashtable();
			pDayArr = new Hashtable();

			double t2;
			short ms;
			double Tcurr, fullMoonTime;

			double dayNum = 0f;





			GlobalFunction.ActiveSet.OptSunRise = false;
			GlobalFunction.Lmt1 = 10964;
			TOB.Hour = 12;
			TOB.Minute = 0;
			TOB.Second = 0;

			// OptCalculationMode is forced on and put back after the loop, inside the try block.
			bool saveAyanamsaMode = GlobalFunction.OptCalculationMode;
			GlobalFunction.OptCalculationMode = true;

			GlobalFunction.ActiveSet.OptSunRise = false;

			int dayCount = 0;
			// The search stops at the first event whose sunrise date falls in a later year.
			int initialYear = piday.Year;
			try
			{

				objAsh.SetYearMonthLengths(piday.Year);

				int sk = 400;


				dayNum = objAsh.Days(piday, TOB);
				sunRiseTime = objAsh.SunRise(dayNum);
				t2 = sunRiseTime;
				nextSunRiseTime = objAsh.SunRise(sunRiseTime + 1.5);

				double ts = objAsh.SunSet(sunRiseTime);
				objAsh.TimeNum(ts);
				objAsh.TimeNum(t2);
				SunDeg = objAsh.CalcDegreePanchang(1, sunRiseTime);
				MonDeg = objAsh.CalcDegreePanchang(2, sunRiseTime);

				// ms is the lunar day index (0..29) at the first sunrise.
				ms = ((short)Math.Floor((double)Astronomy.Modulo(MonDeg - SunDeg, 360) / 12));
				paksha = (short)Math.Floor((double)ms / 15);

				paksha = (short)(paksha + 1);

				tithiEndTime = sunRiseTime;



				// Target 15 (180°) when in the first half, else 0 (0°). Example: ms 8 gives Tcurr
				// 15, so the first event is the next full moon.
				if (ms < 15)
					ms = 14;
				else
					ms = 29;


				Tcurr = Astronomy.Modulo((double)ms + 1, 30);

				// Mode 3 transit gives when the Moon–Sun elongation reaches Tcurr × 12 degrees.
				fullMoonTime = CalculateTransit(tithiEndTime, Tcurr * 12, 3, 1);

				tithiEndTime = BdltoDou(ref fullMoonTime);
				sunRiseTime = fullMoonTime;

				int dayFlag = 0;
				for (rn = 0; rn < sk; rn++)
				{
					// piday changes only when an event is recorded, so this check follows the last
					// recorded date.
					if (piday.Year > initialYear)
						break;

					if (dayFlag == 0)
					{
						nextSunRiseTime = objAsh.SunRise(sunRiseTime + 1.5);
					}

					// Tcurr 0 marks a new-moon target and 15 a full-moon target, which selects the
					// table below.
					if (Tcurr == 0)
						paksha = 2;
					else
						paksha = 1;

					sunriseTithi = 15;


					if (fullMoonTime < nextSunRiseTime)
					{
						AscdeltoDou(ref tithiEndTime);
						if (paksha == 1 && sunriseTithi == 15)
						{
							// The event's date is taken from the sunrise near the event time.
							piday.NumToDateType(objAsh.SunRise(fullMoonTime));
							if (piday.Year > initialYear)
								break;
							pFullMoon.Add(dayCount, tithiEndTime);
							pDayArr.Add(dayCount, piday);
							dayCount++;
						}
						else if (paksha == 2 && sunriseTithi == 15)
						{
							piday.NumToDateType(objAsh.SunRise(fullMoonTime));
							if (piday.Year > initialYear)
								break;
							pNewMoon.Add(dayCount, tithiEndTime);
							pDayArr.Add(dayCount, piday);
							dayCount++;
						}
						// Starting 12 days after the recorded event moves the next search past it,
						// and Tcurr toggles between 0 and 15 so phases alternate.
						sunRiseTime = fullMoonTime + 12;
						Tcurr = Astronomy.Modulo(Tcurr + 15, 30);
						fullMoonTime = CalculateTransit(sunRiseTime, Tcurr * 12, 3, 1);
						tithiEndTime = BdltoDou(ref fullMoonTime);

						sunRiseTime = fullMoonTime;

						// dayFlag = 1 keeps the same next sunrise when the new event falls before
						// it.
						if (fullMoonTime < nextSunRiseTime)
							dayFlag = 1;
						else
							dayFlag = 0;
					}
					else
					{
						dayFlag = 0;
					}
				}//for ends


				GlobalFunction.OptCalculationMode = saveAyanamsaMode;
			}
			catch (Exception)
			{
				 
			}

			// Any exception ends the loop, and the count reached so far is returned.
			return dayCount;
		}
	}
}
