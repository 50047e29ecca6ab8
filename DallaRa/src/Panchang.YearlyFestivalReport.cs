using System;
using System.Data.Common;
using System.Data;
using System.Collections;

namespace DallaRa
{
   public partial class Panchang
   {
      /// <summary>
      /// Yearly Festival Calculation of all Panchang festivals.
      /// </summary>
      /// <param name="pidayFrom">From Date DtType type.</param>
      /// <param name="pidayTo">To Date DtType type.</param>
      /// <param name="PanchangFestivals"></param>
      /// <param name="strFestival">Festival names as Hashtable.</param>
      /// <param name="strDate">Festival date as Hashtable.</param>
      /// <param name="strFestivalEventVal"> Festival event day value as Hashtable.</param>
      /// <param name="strFestivalType"> Festvial Type (Festival / Vrat / Khas - Day / Others)as Hastable</param>
      /// <param name="strFestivalVaar">Festival Vaar </param>
      /// <param name="langcode">Language code.</param>
      public int PanchangYearlyFestivalReport_FP(DtType pidayFrom, DtType pidayTo, string PanchangFestivals, out Hashtable strFestival, out Hashtable strDate, out Hashtable strFestivalEventVal, out Hashtable strFestivalType, out Hashtable strFestivalVaar, byte langcode)
      {
         // initialization of all out variables
         strFestival = new Hashtable();
         strDate = new Hashtable();
         strFestivalEventVal = new Hashtable();
         strFestivalType = new Hashtable();
         strFestivalVaar = new Hashtable();

         // The shared festivalTable is replaced on every call, so rows from an earlier report are
         // discarded.
         festivalTable = new DataTable();

         DataColumnCollection bct = festivalTable.Columns;
         // Add eight columns.
         bct.AddRange(new DataColumn[] {
            new DataColumn("i_Horizon_Bit", typeof (System.Int32)),
            new DataColumn("i_Dinank_Bit", typeof (System.Int32)),
            new DataColumn("i_FestivalPriority_Bit", typeof(System.Int32)),
            new DataColumn("i_Session", typeof(System.Int32)),
            new DataColumn("i_FestivalType", typeof(System.Int32)),
            new DataColumn("s_FestivalEvent", typeof(System.String)),
            new DataColumn("s_SubstituteDate", typeof(System.String)),
            new DataColumn("s_SubstituteMonth", typeof(System.String))});

         // The method returns 0 for an out-of-range start date and for any exception, because the
         // catch below discards every exception.
         int datasource = 0;

         try
         {
            TmType tm = new TmType();
            // Add 5 hrs in Timezone to accomodate days in India.
            tm.StrToTmType("5:0:0");

            Astronomy a1 = new Astronomy();
            // Calculate Sunrise at pidayFrom
            double SunRise1 = a1.SunRise(a1.Days(pidayFrom, tm));

            string qSunRiseFortidayTo = Queries.SunRiseForPidayto;
            double SunRise3 = Convert.ToDouble(DBModule.GetExecuteScalar(qSunRiseFortidayTo, Queries.SunRise2000Query, true));
            SunRise3 = a1.SunRise(SunRise3);
            // A start date whose sunrise falls before the earliest stored sunrise returns 0, and
            // the out tables stay empty.
            if (SunRise1 < SunRise3)
               return datasource;

            string qSunRiseFortidayFrom = Queries.SunRiseForPidayFrom;
            double SunRise2 = Convert.ToDouble(DBModule.GetExecuteScalar(qSunRiseFortidayFrom, Queries.SunRise2000Query, true));
            SunRise2 = a1.SunRise(SunRise2);
            // A start date whose sunrise falls after the latest stored sunrise also returns 0,
            // before any events are loaded.
            if (SunRise1 > SunRise2)
               return datasource;

            FillSubEvents(PanchangFestivals, langcode);

            DtType dtx = new DtType();
            DateTime invDateFromPrev, invDateToNext, invDateFrom, invDateTo;

            // The 0.0 * 0.25 term adds nothing, so Lmt is 12964.0 and Lmt1 is 10964.0. Both are
            // static and shared by every caller.
            GlobalFunction.Lmt = 12964.0 + (0.0 * 0.25);
            GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000.0;

            // fill dtx with local vars PidayFrom and PidayTo.
            // This solves problem with PidayFrom being changed inside FillBinaryData for pidayFrom-1 & pidayTo+1.
            dtx.Day = pidayFrom.Day;
            dtx.Month = pidayFrom.Month;
            dtx.Year = pidayFrom.Year;

            invDateFrom = new DateTime(dtx.Year, dtx.Month, dtx.Day);
            // The binary data is widened by one day on each side of the range. AddDays carries
            // across month and year ends, so 1 Jan 2024 to 31 Dec 2024 loads 31 Dec 2023 to 1 Jan
            // 2025.
            invDateFromPrev = invDateFrom.AddDays(-1);
            invDateTo = new DateTime(pidayTo.Year, pidayTo.Month, pidayTo.Day);
            invDateToNext = invDateTo.AddDays(1);
            invDateFrom = new DateTime(dtx.Year, dtx.Month, dtx.Day);
            invDateTo = new DateTime(pidayTo.Year, pidayTo.Month, pidayTo.Day);

            dtx.Day = invDateFromPrev.Day;
            dtx.Month = invDateFromPrev.Month;
            dtx.Year = invDateFromPrev.Year;

            DtType dtxx = new DtType();
            dtxx.Day = invDateToNext.Day;
            dtxx.Month = invDateToNext.Month;
            dtxx.Year = invDateToNext.Year;

            FillBinaryData(dtx, dtxx);

            // dtx now holds the day before pidayFrom, and both the widened bounds and the
            // requested bounds are passed.
            datasource = RetrieveFestivalList(ref pidayFrom, out strFestival, out strDate,
                                                                                            out strFestivalEventVal, out strFestivalType, out strFestivalVaar, langcode, ref dtx,
                                                                                            invDateFromPrev, invDateToNext, invDateFrom, invDateTo);
         }
         catch (Exception)
         {
         }

         return datasource;
      }
   }
}
