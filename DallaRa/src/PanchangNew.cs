using System;
using System.Data;
using System.Collections;

namespace DallaRa
{
	public partial class Panchang
	{
		#region "Solar Month"
		/// <summary>
		/// Only the month, adhik, tithi and paksh results are passed back; samvat and saka are
		/// dropped.
		/// </summary>
		public void GetMah(DtType piday, out int pCalendarMah, out int pCalendarAdhik, out int pCalendarTithi, out int pCalendarPaksh)
		{
			int pCalendarSamvat, pCalendarSaka;

			pCalendarSaka = 0;
			CallAfterCalanderChange(piday, out pCalendarPaksh, out pCalendarTithi, out pCalendarSamvat, out pCalendarSaka, out pCalendarMah, out pCalendarAdhik);
		}

		public void GetSamvat(DtType piday, out int pCalendarSamvat, out int pCalendarSaka)
		{
			int Mah, Adhik, Tithi, Paksh;

			CallAfterCalanderChange(piday, out Paksh, out Tithi, out pCalendarSamvat, out pCalendarSaka, out Mah, out Adhik);
		}
		#endregion

		#region Lunar Month
		/// <summary>
		/// Sets the month to pCalendarMah and adjusts spareInt6 and spareInt8 from the values TmToSun leaves
		/// for piday, then runs the same search as the one-argument overload. pNextMonth 0 lets
		/// month 1 step spareInt6 back.
		/// </summary>
		public DtType CalendarLunarToGregorian(DtType piday, int pCalendarMah, int pNextMonth)
		{
			try
			{
				double x, y, z, pBoardDay, pBoardDay1;
				DtType rtnDay = new DtType();

				Astronomy AstrologicalTools = new Astronomy();

				TmType tTimeZone = new TmType();
				tTimeZone.Hour = 12;
				tTimeZone.Minute = 0;
				tTimeZone.Second = 0;
				// TmToSun must run first; the tests below read the spareInt3, spareInt9, spareInt8 and spareInt6 values it
				// leaves.
				TmToSun(piday, tTimeZone);

				if(spareInt3 == 1 && spareInt9 == 2 && spareInt8 == 0 && pCalendarMah > 1)
					spareInt6++;
				else if(pCalendarMah == 1 && spareInt3 > 1 && pNextMonth == 0)
					spareInt6--;

				if(spareInt3 != pCalendarMah && spareInt8 > 1)
					spareInt8 = 0;
	
				spareInt3 = pCalendarMah;

				//Find day of Lunar new month				
				if(GlobalFunction.OptCalanderMode == 6)
				{
					// First estimate of the day count for the target month, which the loops below
					// refine. Each unit of spareInt6 adds one sidereal-length year of 365.2564 days, so
					// spareInt6 2058 starts 365.2564 days later than spareInt6 2057.
					x = (spareInt6 - 2057) * 365.2564 + 104 + 30.5 * Astronomy.Modulo(spareInt3 - 2, 12); 
					// In mode 6, month 1 with spareInt9 1 falls in the previous solar year, so the
					// estimate steps back one year.
					if (spareInt3 == 1 && spareInt9 == 1)
						x -= 365.256;
				}
				else
				{
					x = (spareInt6 - 2057) * 365.2564 + 290 + 30.5 * Astronomy.Modulo(spareInt3 - 8, 12); 
				}

				spareDouble1 = Astronomy.Modulo(spareInt3 - 2, 12) * 30;

				/* compute the time to a dergee of error of 0.0001 */
				SunDeg = AstrologicalTools.CalcDegree(1,x);
				// y is how far the Sun is from the target longitude spareDouble1, in degrees.
				y = SunDeg - spareDouble1;

				for (int i=1; i<=10; i++)
				{
					// Converts the degree error into days at the Sun's mean rate: 1 degree is
					// about 1.0146 days.
					z = y * 365.2564 / 360;
					x -= z;

					SunDeg = AstrologicalTools.CalcDegree(1,x);
					y = SunDeg - spareDouble1;

					// Keeps the error on the short way round the circle, so a step never jumps
					// almost a full year.
					if(y > 180)
						y = y - 360;
					else if(y < -180)
						y = 360 + y;

					// Setting i past 10 ends the loop once the error is under 0.0001 degree. After
					// 10 passes the last estimate is kept, with no error raised.
					if (Math.Abs(y) < 0.0001)
					{
						i = 99;
					}
				}
				// end of computation of d. (MyDays)
	
				MonDeg = AstrologicalTools.CalcDegree(2,x);
				// Moon-Sun elongation at the solar crossing. It decides below whether the lunar
				// month starts a solar month later.
				pBoardDay = Astronomy.Modulo(MonDeg - SunDeg, 360); // current angle
				// Keeps the first solar crossing; the lunar search at the end always starts from
				// it, not from the later crossing found next.
				pBoardDay1 = x;
				// The later crossing is tested only while spareInt8 is 0 and the elongation is under 30
				// degrees. The test can set spareInt8 to 1.
				if(spareInt8 == 0 && pBoardDay < 30)
				{
					spareDouble1 = Astronomy.Modulo(spareDouble1 + 30, 360);

					/* compute the time to a dergee of error of 0.0001 */
					y = -30;

					for (int i=1; i<=10; i++)
					{
						z = y * 365.2564 / 360;
						x -= z;
						
						SunDeg = AstrologicalTools.CalcDegree(1,x);
						y = SunDeg - spareDouble1;

						if(y > 180)
							y = y - 360;
						else if(y < -180)
							y = 360 + y;

						if (Math.Abs(y) < 0.0001)
						{
								i = 99;
						}
					}
					// end of computation of d. (MyDays)
					MonDeg = AstrologicalTools.CalcDegree(2,x);
					y = Astronomy.Modulo(MonDeg - SunDeg, 360); // current angle

					// An elongation under 60 degrees at the next crossing sets spareInt8 to 1; the later
					// target-angle logic reads spareInt8.
					if(y < 60)
						spareInt8 = 1;
				}

				// Target elongation: 12 degrees per step of spareInt4, plus or minus 180 for spareInt9 2. Mode
				// 6 subtracts the half, other modes add it. Example, outside mode 6: spareInt4 3, spareInt9 2
				// gives 24 + 180 = 204 degrees.
				if(GlobalFunction.OptCalanderMode == 6)
					spareDouble1 = (spareInt4 - 1) * 12 - (spareInt9 - 1) * 180;
				else
					spareDouble1 = (spareInt4 - 1) * 12 + (spareInt9 - 1) * 180;
				y = pBoardDay - spareDouble1 - 360;

				// spareInt8 2 moves the lunar target one more full cycle back.
				if (spareInt8 == 2)
					y -= 360;
				x = pBoardDay1;
				/* compute the time to a dergee of error of 0.0001 */
				for (int i=1; i<=10; i++)
				{
					// Lunar refinement uses the synodic rate: 12 degrees of elongation is about
					// 0.98 day.
					z = y * 29.53 / 360;
					x -= z;

					SunDeg = AstrologicalTools.CalcDegree(1,x);
					MonDeg = AstrologicalTools.CalcDegree(2,x);
					y = -Astronomy.Modulo(SunDeg - MonDeg, 360) - spareDouble1;

					if(y > 180)
						y = 360 - y;
					else if(y < -180)
						y = 360 + y;

					if (Math.Abs(y) < 0.0001)
					{
						i = 99;
					}
				}
		
				// The answer is the day after the sunrise that SunRise returns for the found
				// instant.
				y = (double)AstrologicalTools.SunRise(x) + 1;
				rtnDay.NumToDateType(y);
		
				return rtnDay;
			}
			catch(Exception ex)
			{
				// Any failure gives a default DtType instead of an exception, so callers cannot
				// tell a failure from a real date.
				return new DtType();
			}
		}

		/// <summary>
		/// Uses the current values of spareInt3, spareInt6, spareInt9, spareInt4 and spareInt8, so callers must set them first.
		/// Month values 0 or 13 are wrapped once into 1..12.
		/// </summary>
		public DtType CalendarLunarToGregorian(int pCalendarMah)
		{
			try
			{
				double x, y, z, pBoardDay, pBoardDay1;
				DtType rtnDay = new DtType();

				Astronomy AstrologicalTools = new Astronomy();

				if(spareInt3 < 1)
					spareInt3 += 12;
				else if(spareInt3 > 12)
					spareInt3 -= 12;

				//Find day of Lunar new month				
				if(GlobalFunction.OptCalanderMode == 6)
				{
					x = (spareInt6 - 2057) * 365.2564 + 104 + 30.5 * Astronomy.Modulo(spareInt3 - 2, 12); 
					if (spareInt3 == 1 && spareInt9 == 1)
						x -= 365.256;
				}
				else
				{
					x = (spareInt6 - 2057) * 365.2564 + 290 + 30.5 * Astronomy.Modulo(spareInt3 - 8, 12); 
				}

				spareDouble1 = Astronomy.Modulo(spareInt3 - 2, 12) * 30;

				/* compute the time to a dergee of error of 0.0001 */
				SunDeg = AstrologicalTools.CalcDegree(1,x);
				y = SunDeg - spareDouble1;

				for (int i=1; i<=10; i++)
				{
					z = y * 365.2564 / 360;
					x -= z;

					SunDeg = AstrologicalTools.CalcDegree(1,x);
					y = SunDeg - spareDouble1;

					if(y > 180)
						y = y - 360;
					else if(y < -180)
						y = 360 + y;

					if (Math.Abs(y) < 0.0001)
					{
						i = 99;
					}
				}
				// end of computation of d. (MyDays)
	
				MonDeg = AstrologicalTools.CalcDegree(2,x);
				pBoardDay = Astronomy.Modulo(MonDeg - SunDeg, 360); // current angle
				pBoardDay1 = x;
				if(spareInt8 == 0 && pBoardDay < 30)
				{
					spareDouble1 = Astronomy.Modulo(spareDouble1 + 30, 360);

					/* compute the time to a dergee of error of 0.0001 */
					y = -30;

					for (int i=1; i<=10; i++)
					{
						z = y * 365.2564 / 360;
						x -= z;
						
						SunDeg = AstrologicalTools.CalcDegree(1,x);
						y = SunDeg - spareDouble1;

						if(y > 180)
							y = y - 360;
						else if(y < -180)
							y = 360 + y;

						if (Math.Abs(y) < 0.0001)
						{
								i = 99;
						}
					}
					// end of computation of d. (MyDays)
					MonDeg = AstrologicalTools.CalcDegree(2,x);
					y = Astronomy.Modulo(MonDeg - SunDeg, 360); // current angle

					if(y < 60)
						spareInt8 = 1;
				}

				if(GlobalFunction.OptCalanderMode == 6)
					spareDouble1 = (spareInt4 - 1) * 12 - (spareInt9 - 1) * 180;
				else
					spareDouble1 = (spareInt4 - 1) * 12 + (spareInt9 - 1) * 180;
				y = pBoardDay - spareDouble1 - 360;

				if (spareInt8 == 2)
					y -= 360;
				x = pBoardDay1;
				/* compute the time to a dergee of error of 0.0001 */
				for (int i=1; i<=10; i++)
				{
					z = y * 29.53 / 360;
					x -= z;

					SunDeg = AstrologicalTools.CalcDegree(1,x);
					MonDeg = AstrologicalTools.CalcDegree(2,x);
					y = -Astronomy.Modulo(SunDeg - MonDeg, 360) - spareDouble1;

					if(y > 180)
						y = 360 - y;
					else if(y < -180)
						y = 360 + y;

					if (Math.Abs(y) < 0.0001)
					{
						i = 99;
					}
				}
		
				y = (double)AstrologicalTools.SunRise(x) + 1;
				rtnDay.NumToDateType(y);
		
				return rtnDay;
			}
			catch(Exception ex)
			{
				return new DtType();
			}
		}


		/// <summary>
		/// Same search as above, but it returns the raw day count plus one. If the search throws, x
		/// stays 0 and MyDays1 is 1.
		/// </summary>
		public void CalendarLunarToGregorian(int pCalendarMah, out double MyDays1)
		{
			double x = 0;

			try
			{
				double y, z, pBoardDay, pBoardDay1;

				Astronomy AstrologicalTools = new Astronomy();

				if(spareInt3 < 1)
					spareInt3 += 12;
				else if(spareInt3 > 12)
					spareInt3 -= 12;

				//Find day of Lunar new month				
				if(GlobalFunction.OptCalanderMode == 6)
				{
					x = (spareInt6 - 2057) * 365.2564 + 104 + 30.5 * Astronomy.Modulo(spareInt3 - 2, 12); 
					if (spareInt3 == 1 && spareInt9 == 1)
						x -= 365.256;
				}
				else
				{
					x = (spareInt6 - 2057) * 365.2564 + 290 + 30.5 * Astronomy.Modulo(spareInt3 - 8, 12); 
				}

				spareDouble1 = Astronomy.Modulo(spareInt3 - 2, 12) * 30;

				/* compute the time to a dergee of error of 0.0001 */
				SunDeg = AstrologicalTools.CalcDegree(1,x);
				y = SunDeg - spareDouble1;

				for (int i=1; i<=10; i++)
				{
					z = y * 365.2564 / 360;
					x -= z;

					SunDeg = AstrologicalTools.CalcDegree(1,x);
					y = SunDeg - spareDouble1;

					if(y > 180)
						y = y - 360;
					else if(y < -180)
						y = 360 + y;

					if (Math.Abs(y) < 0.0001)
					{
						i = 99;
					}
				}
				// end of computation of d. (MyDays)
	
				MonDeg = AstrologicalTools.CalcDegree(2,x);
				pBoardDay = Astronomy.Modulo(MonDeg - SunDeg, 360); // current angle
				pBoardDay1 = x;
				if(spareInt8 == 0 && pBoardDay < 30)
				{
					spareDouble1 = Astronomy.Modulo(spareDouble1 + 30, 360);

					/* compute the time to a dergee of error of 0.0001 */
					y = -30;

					for (int i=1; i<=10; i++)
					{
						z = y * 365.2564 / 360;
						x -= z;
						
						SunDeg = AstrologicalTools.CalcDegree(1,x);
						y = SunDeg - spareDouble1;

						if(y > 180)
							y = y - 360;
						else if(y < -180)
							y = 360 + y;

						if (Math.Abs(y) < 0.0001)
						{
								i = 99;
						}
					}
					// end of computation of d. (MyDays)
					MonDeg = AstrologicalTools.CalcDegree(2,x);
					y = Astronomy.Modulo(MonDeg - SunDeg, 360); // current angle

					if(y < 60)
						spareInt8 = 1;
				}

				if(GlobalFunction.OptCalanderMode == 6)
					spareDouble1 = (spareInt4 - 1) * 12 - (spareInt9 - 1) * 180;
				else
					spareDouble1 = (spareInt4 - 1) * 12 + (spareInt9 - 1) * 180;
				y = pBoardDay - spareDouble1 - 360;

				if (spareInt8 == 2)
					y -= 360;
				x = pBoardDay1;
				/* compute the time to a dergee of error of 0.0001 */
				for (int i=1; i<=10; i++)
				{
					z = y * 29.53 / 360;
					x -= z;

					SunDeg = AstrologicalTools.CalcDegree(1,x);
					MonDeg = AstrologicalTools.CalcDegree(2,x);
					y = -Astronomy.Modulo(SunDeg - MonDeg, 360) - spareDouble1;

					if(y > 180)
						y = 360 - y;
					else if(y < -180)
						y = 360 + y;

					if (Math.Abs(y) < 0.0001)
					{
						i = 99;
					}
				}
			}
			catch(Exception ex)
			{
			}
			// Runs after the catch, so MyDays1 is always assigned.
			MyDays1 = x + 1;
		}
		#endregion

		/// <summary>
		/// Returns the festival count for lunar month pCalendarMah of the year holding piday. It
		/// returns 0 when piday's sunrise lies outside the METDAYS range in UJJAINMETRONOME, or
		/// when anything throws. The out tables are empty in those cases.
		/// </summary>
		public int PanchangMahWise(DtType piday, string PanchangFestivals, 
            out Hashtable strFestival, out Hashtable strDate, out Hashtable strFestivalEventVal, 
            out Hashtable strFestivalType, out Hashtable strFestivalVaar, out DtType pStartDate, 
            out DtType pEndDate, int pCalendarMah, byte langcode)
		{
			strFestival = new Hashtable();
			strDate = new Hashtable();
			pStartDate = new DtType();
			pEndDate = new DtType();
			strFestivalEventVal = new Hashtable();
			strFestivalType = new Hashtable();
			strFestivalVaar = new Hashtable();

			// FestivalMatches is replaced on every call; the three report methods build the same 9 columns.
			FestivalMatches = new DataTable();
			DataColumnCollection dclCols = FestivalMatches.Columns;
			DataColumn[] dclArray = new DataColumn[]
			{
				new DataColumn("Column0", typeof(int)),
				new DataColumn("Column1", typeof(string)),
				new DataColumn("Column2", typeof(int)),
				new DataColumn("Column3", typeof(int)),
				new DataColumn("Column4", typeof(int)),
				new DataColumn("Column5", typeof(int)),
				new DataColumn("Column6", typeof(string)),
				new DataColumn("Column7", typeof(string)),
				new DataColumn("Column8", typeof(string))
			};
			dclCols.AddRange(dclArray);

			int i=0;

			try
			{
				TmType tmTimeZone = new TmType();
				tmTimeZone.StrToTmType(sDefaultTimezone);
				Astronomy astro = new Astronomy();
				double onDays;


				// First find starting date of the month
				// Start calculation
				double onDaySunRise = astro.SunRise(astro.Days(piday, tmTimeZone));

				string strQuery = "SELECT MIN(METDAYS) FROM UJJAINMETRONOME";

				double enDaysMinDays = Convert.ToDouble(DBModule.GetExecuteScalar(strQuery,"Time Metronome",true));
				enDaysMinDays = astro.SunRise(enDaysMinDays);

				// Dates before the first or after the last table entry cannot be computed, so the
				// method exits with 0 festivals.
				if(onDaySunRise<enDaysMinDays)
					return i;

				strQuery = "SELECT MAX(METDAYS) FROM UJJAINMETRONOME";
				double enDaysMaxDays = Convert.ToDouble(DBModule.GetExecuteScalar(strQuery,"Time Metronome",true));
				enDaysMaxDays = astro.SunRise(enDaysMaxDays);

				if(onDaySunRise>enDaysMaxDays)
					return i;

				//Get All Festivals
				FillSubEvents(PanchangFestivals, langcode);
				onDays=0;

				// Start calculation			
				DtType onDayMon = new DtType();
				DateTime onStartDate = new DateTime();
				DateTime startDate = new DateTime();
				DateTime enDate = new DateTime();
				DateTime chkStartDate = new DateTime();
				DateTime chkEndDate = new DateTime();
				// These values are global, so they affect every later calculation that reads them.
				GlobalFunction.Lmt = 12964;
				GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;

				int tempMah = 0;
				int tempSaka = 0;
				GetSamvat(piday, out tempMah, out tempSaka);
				spareInt5 = tempSaka;
				spareInt6 = tempMah;
				spareInt4 = 1;
				spareInt9 = 2;
				// spareInt3 must be set last; CalendarLunarToGregorian(int) reads all of these fields.
				spareInt3 = pCalendarMah;

				// Now Find Start Day
				onDayMon = CalendarLunarToGregorian(spareInt3);
				onStartDate = new DateTime(onDayMon.Year,onDayMon.Month,onDayMon.Day);
				onDayMon.Day = onStartDate.Day;
				onDayMon.Month = onStartDate.Month;
				onDayMon.Year = onStartDate.Year;			

				// Start Check from N+20 days as no festival starts later then 20 - 01/07/2004
				chkStartDate = new DateTime(onDayMon.Year,onDayMon.Month,onDayMon.Day);
				chkStartDate = chkStartDate.AddDays(20);
				onDayMon.Day = chkStartDate.Day;
				onDayMon.Month = chkStartDate.Month;
				onDayMon.Year = chkStartDate.Year;	
							
				// Now find Samvat
				tempMah = 0;
				tempSaka = 0;

				GetSamvat(onDayMon, out tempMah, out tempSaka);
				spareInt5 = tempSaka;
				spareInt6 = tempMah;
				spareInt4 = 1;
				spareInt9 = 2;
				// Month 13 is accepted here; the overload wraps it to 1.
				spareInt3 = pCalendarMah+1;

				// Get Next Date
				onDayMon = CalendarLunarToGregorian(spareInt3);
				chkEndDate = new DateTime(onDayMon.Year,onDayMon.Month,onDayMon.Day);
				// The day before next month's start is the last day of this month.
				chkEndDate = chkEndDate.AddDays(-1);
				onDayMon.Day = chkEndDate.Day;
				onDayMon.Month = chkEndDate.Month;
				onDayMon.Year = chkEndDate.Year;			
				// Now find End Day
				TmToSun(onDayMon, tmTimeZone);
				onDayMon = CalendarLunarToGregorian(onDayMon,spareInt3,0);

				int chkFest = spareInt4;
				if(spareInt4==15)
				{
					chkEndDate = new DateTime(onDayMon.Year,onDayMon.Month,onDayMon.Day);
				}
				else
				{
					// chkFest is the number of tithis left up to 15. spareDouble1 below is a tithi offset
					// folded into -7..7, so the day shift runs both ways. Example: an offset of 9
					// becomes -6.
					chkFest = 15-spareInt4;
					//Find Date and do finetune
					onDays=astro.Days(onDayMon,tmTimeZone);
					onDaySunRise=astro.SunRise(onDays+chkFest);
                    spareDouble1 = (int)(Astronomy.Modulo(astro.moon1(onDaySunRise) - astro.earth(onDaySunRise), 360) / 12);
                    spareDouble1 = Astronomy.Modulo(spareInt4 - 1 + chkFest - spareDouble1, 15);
					if(spareDouble1>7)
						spareDouble1-=15;

					onDayMon.Day = onDayMon.Day + (chkFest + (int)spareDouble1);

					// An offset of exactly 1 is checked again at the new date, and pulled back a
					// day if the tithi there is still off.
					if(spareDouble1==1)
					{
						//Find Date and do finetune
						onDays=astro.Days(onDayMon,tmTimeZone);
						onDaySunRise=astro.SunRise(onDays);
                        spareDouble1 = (int)(Astronomy.Modulo(astro.moon1(onDaySunRise) - astro.earth(onDaySunRise), 360) / 12);
                        spareDouble1 = Astronomy.Modulo(spareInt4 - 1 + chkFest - spareDouble1, 15);
						if(spareDouble1>0)
							onDayMon.Day -= 1;
					}
					// Adding chkFest to Day can pass the month end; NormalDate carries it into the
					// month and year.
					GlobalFunction.NormalDate(ref onDayMon.Day,ref onDayMon.Month,ref onDayMon.Year);
					chkEndDate = new DateTime(onDayMon.Year,onDayMon.Month,onDayMon.Day);
				}

				startDate = onStartDate;
				enDate = chkEndDate;
				// Data is loaded 2 days beyond each end, while pStartDate and pEndDate keep the
				// exact month bounds.
				startDate = startDate.AddDays(-2);
				enDate = enDate.AddDays(2);

				onDayMon.Day = startDate.Day;
				onDayMon.Month = startDate.Month;
				onDayMon.Year = startDate.Year;			

				DtType enDay;
				enDay = new DtType();
				enDay.Day = enDate.Day;
				enDay.Month = enDate.Month;
				enDay.Year = enDate.Year;			

				//Fill Data
				FillBinaryData(onDayMon,enDay);
					
				// Fill the StartDate and EndDate 
				pStartDate.Day = onStartDate.Day;
				pStartDate.Month = onStartDate.Month;
				pStartDate.Year = onStartDate.Year;
				pEndDate.Day = chkEndDate.Day;
				pEndDate.Month = chkEndDate.Month;
				pEndDate.Year = chkEndDate.Year;
				
				// Check for Festivals
				i = PanchangMahCalculation(ref piday, out strFestival, out strDate, out strFestivalEventVal ,out strFestivalType, 
                    out strFestivalVaar, langcode, ref onDayMon, startDate, enDate, onStartDate, chkEndDate);
				return i;
			}
			catch(Exception ex)
			{
				return i;
			}
		}

		/// <summary>
		/// Festivals for samvat pSamvat, from month 1 with spareInt9 1 and spareInt4 1 through month 1 with spareInt9
		/// 2 and spareInt4 15. Returns 0 outside the table range or on any error.
		/// </summary>
		public int PanchangSamvatWise(string PanchangFestivals, out Hashtable strFestival, out Hashtable strDate, 
            out Hashtable strFestivalEventVal, out Hashtable strFestivalType, out Hashtable strFestivalVaar, 
            out DtType pStartDate, int pSamvat, byte langcode)
		{
			strFestival = new Hashtable();
			strDate = new Hashtable();
			pStartDate = new DtType();
			strFestivalEventVal = new Hashtable();
			strFestivalType = new Hashtable();
			strFestivalVaar = new Hashtable();

			FestivalMatches = new DataTable();
			DataColumnCollection dclCols = FestivalMatches.Columns;
			DataColumn[] dclArray = new DataColumn[]
			{
				new DataColumn("Column0", typeof(int)),
				new DataColumn("Column1", typeof(string)),
				new DataColumn("Column2", typeof(int)),
				new DataColumn("Column3", typeof(int)),
				new DataColumn("Column4", typeof(int)),
				new DataColumn("Column5", typeof(int)),
				new DataColumn("Column6", typeof(string)),
				new DataColumn("Column7", typeof(string)),
				new DataColumn("Column8", typeof(string))
			};
			dclCols.AddRange(dclArray);

			int i=0;

			try
			{
				TmType tmTimeZone = new TmType();
				tmTimeZone.StrToTmType(sDefaultTimezone);
				Astronomy astro = new Astronomy();
				DtType onDayMon = new DtType();
				DateTime onStartDate = new DateTime();
				DateTime onEndDate = new DateTime();
				DateTime startDate = new DateTime(), enDate = new DateTime();

				// Recalculation on actual date and samvat
				GlobalFunction.Lmt = 12964;
				GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;
				spareInt6 = pSamvat;

				// Attempt to find 1st chaitra Krishna Pratipad 
				spareInt9 = 1;
				spareInt3 = 1; 
				spareInt4 = 1;

				// Now Find Start Day
				onDayMon = CalendarLunarToGregorian(spareInt3);
				// The computed date may need normalising before it becomes a DateTime.
				GlobalFunction.NormalDate(ref onDayMon.Day,ref onDayMon.Month,ref onDayMon.Year);
				double onDaySunRise=astro.SunRise(astro.Days(onDayMon,tmTimeZone));
				
				string strQuery = "SELECT MIN(METDAYS) FROM UJJAINMETRONOME";
				double enDaysMinDays = Convert.ToDouble(DBModule.GetExecuteScalar(strQuery,"Time Metronome",true));
				enDaysMinDays = astro.SunRise(enDaysMinDays);
				if(onDaySunRise<enDaysMinDays)
					return i;

				strQuery = "SELECT MAX(METDAYS) FROM UJJAINMETRONOME";
				double enDaysMaxDays = Convert.ToDouble(DBModule.GetExecuteScalar(strQuery,"Time Metronome",true));
				enDaysMaxDays = astro.SunRise(enDaysMaxDays);
				if(onDaySunRise>enDaysMaxDays)
					return i;

				// Check for Chaitra Krishna pratipad + N days
				onStartDate = new DateTime(onDayMon.Year,onDayMon.Month,onDayMon.Day);

				// Attempt to find Krushna Chaitra Amavasya for Next Year
				spareInt9 = 2;
				spareInt4 = 15;

				// Now Find End Day
				onDayMon = CalendarLunarToGregorian(spareInt3);
				GlobalFunction.NormalDate(ref onDayMon.Day,ref onDayMon.Month,ref onDayMon.Year);
				onEndDate = new DateTime(onDayMon.Year,onDayMon.Month,onDayMon.Day);

				startDate = onStartDate.AddDays(-2);
				enDate = onEndDate.AddDays(2);

				onDayMon.Day = startDate.Day;
				onDayMon.Month = startDate.Month;
				onDayMon.Year = startDate.Year;			

				DtType enDay;
				enDay = new DtType();
				enDay.Day = enDate.Day;
				enDay.Month = enDate.Month;
				enDay.Year = enDate.Year;			

				//Get All Festivals
				FillSubEvents(PanchangFestivals, langcode);

				//Fill Data
				FillBinaryData(onDayMon,enDay);
					
				DtType pstartDt = new DtType();

				pstartDt.Day = onStartDate.Day;
				pstartDt.Month = onStartDate.Month;
				pstartDt.Year = onStartDate.Year;
				pStartDate.Day = onStartDate.Day;
				pStartDate.Month = onStartDate.Month;
				pStartDate.Year = onStartDate.Year;

				i = PanchangMahCalculation(ref pstartDt, out strFestival, out strDate, out strFestivalEventVal ,out strFestivalType, 
                    out strFestivalVaar, langcode, ref onDayMon, startDate, enDate, onStartDate, onEndDate);
				return i;
			}
			catch(Exception ex)
			{
				return i;
			}			
		}

		/// <summary>
		/// pMonthYearFlag picks the span. 1 is one month and 2 is one year, both from the 1st of
		/// piday's month with 5 days of padding. 3 loads 16 months but reports 4. Any other value
		/// counts that many months from piday itself, with no padding. Example: flag 1, piday 15
		/// March 2023 loads 24 February to 6 April and reports 1 to 31 March.
		/// </summary>
		public int PanchangYearlyFestivalReport(DtType piday, string PanchangFestivals, byte pMonthYearFlag, 
            out Hashtable strFestival, out Hashtable strDate, out Hashtable strFestivalEventVal , 
            out Hashtable strFestivalType, out Hashtable strFestivalVaar, byte langcode)
		{
			strFestival = new Hashtable();
			strDate = new Hashtable();
			strFestivalEventVal = new Hashtable();
			strFestivalType = new Hashtable();
			strFestivalVaar = new Hashtable();

			FestivalMatches = new DataTable();
			DataColumnCollection dclCols = FestivalMatches.Columns;
			DataColumn[] dclArray = new DataColumn[]
			{
				new DataColumn("Column0", typeof(int)),
				new DataColumn("Column1", typeof(string)),
				new DataColumn("Column2", typeof(int)),
				new DataColumn("Column3", typeof(int)),
				new DataColumn("Column4", typeof(int)),
				new DataColumn("Column5", typeof(int)),
				new DataColumn("Column6", typeof(string)),
				new DataColumn("Column7", typeof(string)),
				new DataColumn("Column8", typeof(string))
			};
			dclCols.AddRange(dclArray);

			int i=0;

			try
			{
				TmType tmTimeZone = new TmType();
				tmTimeZone.StrToTmType(sDefaultTimezone);
				Astronomy astro = new Astronomy();
				double onDaySunRise;


				// First find starting date of the month
				// Start calculation
				onDaySunRise = astro.SunRise(astro.Days(piday, tmTimeZone));
				string strsql = "SELECT MIN(METDAYS) FROM UJJAINMETRONOME";
				double enDaysMinDays = Convert.ToDouble(DBModule.GetExecuteScalar(strsql,"Time Metronome",true));
				enDaysMinDays = astro.SunRise(enDaysMinDays);
				if(onDaySunRise<enDaysMinDays)
					return i;

				strsql = "SELECT MAX(METDAYS) FROM UJJAINMETRONOME";
				double enDaysMaxDays = Convert.ToDouble(DBModule.GetExecuteScalar(strsql,"Time Metronome",true));
				enDaysMaxDays = astro.SunRise(enDaysMaxDays);
				if(onDaySunRise>enDaysMaxDays)
					return i;

				//Get All Festivals
				FillSubEvents(PanchangFestivals, langcode);

				// Start calculation			
				DtType StDt = new DtType();
				DateTime StStartDate = new DateTime();
				DateTime StEndDate = new DateTime();
				DateTime FiStartDate = new DateTime();
				DateTime FiEndDate = new DateTime();
				GlobalFunction.Lmt = 12964;
				GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;

				StDt.Day = piday.Day;
				// Any flag of 1 or more starts on the 1st, including the generic case.
				if(pMonthYearFlag>=1)
					StDt.Day = 1;
				StDt.Month = piday.Month;
				StDt.Year = piday.Year;
				DateTime TStTmDt = new DateTime(StDt.Year, StDt.Month, StDt.Day);
				DateTime FwdTmDt = new DateTime(StDt.Year, StDt.Month, StDt.Day);
				if(pMonthYearFlag==1)
				{
					StStartDate = TStTmDt.AddDays(-5);
					FwdTmDt = FwdTmDt.AddMonths(1);
					FiStartDate = FwdTmDt.AddDays(5);
				}
				else if(pMonthYearFlag==2)
				{
					StStartDate = TStTmDt.AddDays(-5);
					FwdTmDt = FwdTmDt.AddYears(1);
					FiStartDate = FwdTmDt.AddDays(5);
				}
				else if(pMonthYearFlag==3)
				{
					StStartDate = TStTmDt.AddDays(-5);
					FwdTmDt = FwdTmDt.AddMonths(16);	// Since we add 16 months 12 month is automatically moved.
					FiStartDate = FwdTmDt.AddDays(5);
				}
				else
				{
					StStartDate = TStTmDt.AddDays(0);
					FwdTmDt = FwdTmDt.AddMonths(pMonthYearFlag);
					// In the generic case the load end is the day before FwdTmDt. With flag 0 that
					// is the day before piday.
					FiStartDate = FwdTmDt.AddDays(-1);
				}
			
				StEndDate = new DateTime(StDt.Year, StDt.Month, StDt.Day);
				FwdTmDt = new DateTime(StDt.Year, StDt.Month, StDt.Day);
				if(pMonthYearFlag==1)
				{
					FwdTmDt = FwdTmDt.AddMonths(1);
					FwdTmDt = FwdTmDt.AddDays(-1);
				}
				else if(pMonthYearFlag==2)
				{
					FwdTmDt = FwdTmDt.AddYears(1);
					FwdTmDt = FwdTmDt.AddDays(-1);
				}
				else if(pMonthYearFlag==3)
				{
					FwdTmDt = FwdTmDt.AddMonths(4);
					FwdTmDt = FwdTmDt.AddDays(-1);
				}
				else
				{
					FwdTmDt = FwdTmDt.AddMonths(pMonthYearFlag);
					FwdTmDt = FwdTmDt.AddDays(-1);
				}
				
				FiEndDate = FwdTmDt;
				StDt.Day = StStartDate.Day;
				StDt.Month = StStartDate.Month;
				StDt.Year = StStartDate.Year;			
				DtType LtDt = new DtType();
				LtDt.Day = FiStartDate.Day;
				LtDt.Month = FiStartDate.Month;
				LtDt.Year = FiStartDate.Year;			

				//Fill Data
				FillBinaryData(StDt,LtDt);
					
				// Check for Festivals
				i = PanchangMahCalculation(ref piday, out strFestival, out strDate, out strFestivalEventVal ,out strFestivalType, 
                    out strFestivalVaar, langcode, ref StDt, StStartDate, FiStartDate, StEndDate, FiEndDate);
				return i;
			}
			catch(Exception ex)
			{
				return i;
			}
		}

		/// <summary>
		/// Saves the active location into SavedLatitude, SavedLongitude and SavedZone before overwriting it. A second call
		/// before RestoreTimeZone replaces the saved values.
		/// </summary>
		private void ChanageTimeZone(string pLat, string pLog, string pZone)
		{
			SavedLatitude = GlobalFunction.ActiveSet.Latitude.LatLongToStrFull();
			SavedLongitude = GlobalFunction.ActiveSet.Longitude.LatLongToStrFull();
			SavedZone = GlobalFunction.ActiveSet.Zone.LatLongToStrFull();

			GlobalFunction.ActiveSet.Latitude.StrToLatLongType(pLat);
			GlobalFunction.ActiveSet.Longitude.StrToLatLongType(pLog);
			GlobalFunction.ActiveSet.Zone.StrToLatLongType(pZone);

			// The numeric degree fields are refreshed from the strings, so both forms stay in
			// step.
			GlobalFunction.ActiveSet.dZone = GlobalFunction.ActiveSet.Zone.StrDeg();
			GlobalFunction.ActiveSet.dLongitude = GlobalFunction.ActiveSet.Longitude.StrDeg();
			GlobalFunction.ActiveSet.dLatitude = GlobalFunction.ActiveSet.Latitude.StrDeg();
		}

		private void RestoreTimeZone()
		{
			GlobalFunction.ActiveSet.Latitude.StrToLatLongType(SavedLatitude);
			GlobalFunction.ActiveSet.Longitude.StrToLatLongType(SavedLongitude);
			GlobalFunction.ActiveSet.Zone.StrToLatLongType(SavedZone);

			GlobalFunction.ActiveSet.dZone = GlobalFunction.ActiveSet.Zone.StrDeg();
			GlobalFunction.ActiveSet.dLongitude = GlobalFunction.ActiveSet.Longitude.StrDeg();
			GlobalFunction.ActiveSet.dLatitude = GlobalFunction.ActiveSet.Latitude.StrDeg();
		}

        /// <summary>
        /// Scans table rows from the sunrise of piday to that of pEndDate in METDAYS order. It
        /// stops at the first row whose tithi, spareByte4 / 2 + 1, equals pTithi, and returns spareByte2 from
        /// that row. Example: spareByte4 5 gives tithi 3. With no match, the value comes from the last row
        /// read.
        /// </summary>
        public int GetMahOnTithi(DtType piday, DtType pEndDate, int pTithi)
        {
            string strQuery;
			Astronomy astro = new Astronomy();
			double enSunRise;
            byte bMah;
			DtType onDayMon;
            TmType tmTimeZone;
            tmTimeZone = new TmType();
            tmTimeZone.StrToTmType(sDefaultTimezone);
            double enDayCalendarDays = 0;

            // Start Date
            onDayMon = new DtType();

			GlobalFunction.Lmt = 12964;
			GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;

			//get onDays to onDayMon
			onDayMon.Day = piday.Day;
			onDayMon.Month = piday.Month;
			onDayMon.Year = piday.Year;

			enDayCalendarDays = astro.Days(onDayMon, tmTimeZone);

            // Start calculation			
            CurrentSunRise = astro.SunRise(enDayCalendarDays);
            // A sunrise later than the given instant belongs to the next day, so the previous
            // day's sunrise is used.
            if (CurrentSunRise > enDayCalendarDays)
                CurrentSunRise = astro.SunRise(enDayCalendarDays - 1);

            // End Date
            onDayMon.Day = pEndDate.Day;
            onDayMon.Month = pEndDate.Month;
            onDayMon.Year = pEndDate.Year;

			enDayCalendarDays = astro.Days(onDayMon, tmTimeZone);

            enSunRise = astro.SunRise(enDayCalendarDays);
            if (enSunRise > enDayCalendarDays)
                enSunRise = astro.SunRise(enDayCalendarDays - 1);

            strQuery = "SELECT METDAYS,METSAVREDHACHIT,METADHIKMAASH FROM UJJAINMETRONOME WHERE METDAYS>=" + CurrentSunRise +
                      " AND METDAYS<=" + enSunRise + " ORDER BY METDAYS";

			System.Data.DataTable dbTable = DBModule.GetDataTable(strQuery, "Time Metronome", true);		
			onDayMon.Day = piday.Day;
			onDayMon.Month = piday.Month;
			onDayMon.Year = piday.Year;

            bMah = 0;
			for(int j=0;j<dbTable.Rows.Count;j++)
			{
				enDayCalendarDays = Convert.ToDouble(dbTable.Rows[j][clmMetroMetDays]);

                string [] metaachit;
                // Each row's value is comma-separated; at least seven fields are read, and fewer
                // throw.
                metaachit = dbTable.Rows[j][clmMetroSavreDhac].ToString().Split(',');
                spareByte6 = Convert.ToByte(metaachit[0]);
                spareByte7 = Convert.ToByte(metaachit[1]);
                spareByte4 = Convert.ToByte(metaachit[2]);
                spareByte1 = Convert.ToByte(((spareByte4) / 2) + 1);
                spareByte3 = Convert.ToByte(metaachit[3]);
                bMah = Convert.ToByte(metaachit[4]);
                spareByte5 = Convert.ToByte(metaachit[5]);
                spareByte8 = Convert.ToByte(metaachit[6]);
                spareByte2 = bMah;
                if (spareByte1 == pTithi)
                    break;
			}
            return spareByte2;
        }
	}
}
