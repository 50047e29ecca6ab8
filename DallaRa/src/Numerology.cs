/*
 * Works out numerology readings from a birth date and a name and fetches the matching prediction
 * text. FillNumerology turns the date and the name into several results: a radical number, a lucky
 * number and a name number, their relation codes, favourable years and ages, and a ranking of the
 * digits 1–9 drawn from one nine-row table. The Call*Prediction methods turn such numbers into
 * record indexes for GlobalFunction.PredictionDB and store the text in
 * GlobalFunction.gPredictionText, after switching language through
 * GlobalFunction.SetLanguageChanges. GraphNumerologyLife scores 100 successive years of
 * GlobalFunction.ActiveSet's birth date. LoshuCalc builds the digit grid that CallLoshuPrediction
 * expects as its lLoshu argument, so it has to run first.
 */
using System;
using System.Linq;

namespace DallaRa
{
    /// <summary>
    /// Declares no fields. Every input arrives as a parameter or is read from GlobalFunction, and
    /// every result goes to out or ref parameters or to GlobalFunction.
    /// </summary>
    public class Numerology
    {
        public Numerology()
        {

        }
        /// <summary>
        /// Method for evaluation by Numerology
        /// </summary>
        public bool LeoStarEvaluationData()
        {
            bool bReturn = true;
            return bReturn;
        }
        #region Numerology
        /// <summary>
        /// Method For get Values of Numerology from given DOB
        /// </summary>
        public void FillNumerology(DtType mDOB, String mName,
            out  short radicalno ,
           out short luckyno,
           out short naamank,
           out ushort[] ShubhYears ,
           out short[] ShubhAge ,
           out short NaamankTotal ,
           out string NaamankNumber ,
           out short nBest ,
           out short nWorst ,
           out string nGood ,
           out string nBad ,
           out short NaamankRadical ,
           out short NaamankLucky)
        {
            // Every out parameter gets a default before the try block: zeros, empty strings and
            // two eight-element arrays. Because of that, the method still returns defined values
            // when the catch at the end swallows an exception.
            radicalno = 0;
            luckyno = 0;
            naamank = 0;
            NaamankTotal = 0;
            nBest = 0;
            nWorst = 0;
            NaamankRadical = 0;
            NaamankLucky = 0;
            NaamankNumber = String.Empty;
            nGood = String.Empty;
            nBad = String.Empty;
            ShubhYears = new ushort[8];
            ShubhAge = new short[8];

            // Any exception thrown in here is caught and ignored. One case is Convert.ToInt16
            // overflowing on the sum of a very long name. The outputs then keep whatever had been
            // assigned up to that point.
            try
            {
                float[] p = new float[10];
                float s;
                // Nine rows of eight digits. The loop below splits row X - 1 into kata[X] (the
                // first two entries), katakarak[X] (the next two) and friend[X] (the last four).
                short[] q = new short[72] {
		    4,8,5,6,2,3,7,9,
		    7,9,5,8,1,3,4,6,
		    6,9,4,8,1,2,5,7,
		    1,8,3,5,2,6,7,9,
		    3,9,2,4,1,6,7,8,
		    3,9,1,8,2,4,5,7,
		    2,6,1,9,3,4,5,8,
		    1,4,3,6,2,5,7,9,
		    3,6,1,7,2,4,5,8 };
                #region Name Table
                // Name and Naamank are parallel arrays: Naamank[X] is the value added for the
                // character Name[X]. The first 26 entries are letters, and the lookup compares
                // upper-cased text, so letter case does not matter.
                String[] Name = new String[35] { "a", "b", "c", "d", "e", "f", "g", "h", "i", "j", "k", "l", "m", "n", "o", "p", "q", "r", "s", "t", "u", "v", "w", "x", "y", "z", "\u0020", "\u0021", "\u0022", "\u0023", "\u0024", "\u0025", "\u0026", "\u0027", "\u0028" };
                Int16[] Naamank = new short[35] { 1, 2, 3, 4, 5, 8, 3, 5, 1, 1, 2, 3, 4, 5, 7, 8, 1, 2, 3, 4, 6, 6, 6, 5, 1, 7, 1, 2, 3, 4, 5, 6, 7, 8, 9 };
                #endregion
                // The tables have ten rows so that a digit from 1 to 9 can index them directly.
                // Row 0 stays all zeros and is never filled.
                Int16[][] kata = new Int16[10][];
                for (int i = 0; i < kata.Length; i++)
                {
                    kata[i] = new Int16[2];
                }
                Int16[][] katakarak = new Int16[10][];
                for (int i = 0; i < katakarak.Length; i++)
                {
                    katakarak[i] = new Int16[2];
                }
                Int16[][] friend = new Int16[10][];
                for (int i = 0; i < friend.Length; i++)
                {
                    friend[i] = new Int16[4];
                }

                // Count[X] starts as the digit X and is swapped together with p during the sort,
                // so after sorting it tells which digit each score belongs to.
                Int16[] Count = new Int16[10];
                Int16 j = 0;
                ushort i1;
                ushort temp3;

                i1 = Convert.ToUInt16(mName.Length); ;

                string org = mName;
                string Upper = mName.ToUpper();
                Int16 X;
                for (X = 1; X <= 9; X++)
                {
                    kata[X][0] = q[8 * (X - 1)];
                    kata[X][1] = q[1 + 8 * (X - 1)];
                    katakarak[X][0] = q[2 + 8 * (X - 1)];
                    katakarak[X][1] = q[3 + 8 * (X - 1)];
                    friend[X][0] = q[4 + 8 * (X - 1)];
                    friend[X][1] = q[5 + 8 * (X - 1)];
                    friend[X][2] = q[6 + 8 * (X - 1)];
                    friend[X][3] = q[7 + 8 * (X - 1)];
                }



                // The radical number is the sum of the day's two digits reduced by % 9, with 0
                // turned into 9 so the result stays in 1–9. For day 29: 2 + 9 = 11, and 11 % 9 =
                // 2. For day 18: 1 + 8 = 9, which % 9 gives 0 and so becomes 9.
                temp3 = Convert.ToUInt16(Math.Floor(mDOB.Day / 10.0));
                //Radical Number
                radicalno = Convert.ToInt16(temp3 + (mDOB.Day - temp3 * 10));
                radicalno = Convert.ToInt16(radicalno % 9);
                if (radicalno == 0)
                    radicalno = 9;

                // The lucky number adds the day digits, the month digits and the four year digits,
                // then reduces the total the same way. For 29/7/1985: 2 + 9 + 0 + 7 + 1 + 9 + 8 +
                // 5 = 41, and 41 % 9 = 5.
                temp3 = Convert.ToUInt16(Math.Floor(mDOB.Day / 10.0));
                //Lucky Number
                luckyno = Convert.ToInt16(((temp3) + (mDOB.Day - temp3 * 10)));

                temp3 = Convert.ToUInt16(Math.Floor(mDOB.Month / 10.0));
                luckyno = Convert.ToInt16((luckyno + (temp3 + (mDOB.Month - temp3 * 10))));

                // The year is split into thousands, hundreds, tens and units by repeated floor
                // division and subtraction. temp1 carries the remainder from one step to the next.
                temp3 = Convert.ToUInt16(Math.Floor(mDOB.Year / 1000.0));
                luckyno = Convert.ToInt16(luckyno + temp3);
                ushort temp1 = Convert.ToUInt16(mDOB.Year - temp3 * 1000);
                temp3 = Convert.ToUInt16(Math.Floor(temp1 / 100.0));
                luckyno = Convert.ToInt16(luckyno + temp3);
                temp1 = Convert.ToUInt16((temp1 - temp3 * 100));
                temp3 = Convert.ToUInt16(Math.Floor(temp1 / 10.0));
                luckyno = Convert.ToInt16(luckyno + temp3);
                temp1 = Convert.ToUInt16(temp1 - temp3 * 10);
                luckyno = Convert.ToInt16(luckyno + temp1);
                luckyno = Convert.ToInt16((luckyno % 9));
                if (luckyno == 0)
                    luckyno = 9;

                // The year reduced by % 9 (0 becomes 9) is combined with the radical number
                // through Astronomy.amod, and 9 is added to the result. That gives temp3, the
                // first favourable age.
                temp3 = Convert.ToUInt16((mDOB.Year % 9));
                if (temp3 == 0)
                    temp3 = 9;
                temp3 = Convert.ToUInt16(Astronomy.amod((double)(9 - temp3 + radicalno), 9) + 9);
                temp1 = Convert.ToUInt16((mDOB.Year + temp3));
                // Eight favourable years 9 apart. ShubhYears[X] always equals mDOB.Year +
                // ShubhAge[X].
                for (X = 0; X < 8; X++)
                {
                    ShubhYears[X] = Convert.ToUInt16(temp1 + (X) * 9);
                }
				for (X = 0; X < 8; X++)
                {
                    ShubhAge[X] = Convert.ToInt16(temp3 + (X) * 9);
                }
                naamank = 0;
                NaamankNumber = String.Empty;
                char[] TArray = Upper.ToCharArray();


                // Before each character j is incremented, and it is reset to 0 only on a match. So
                // after the inner loop, j == 0 exactly when the current character was found in
                // Name.
                for (int i = 0; i != TArray.Length; i++)
                {
                    j += 1;
                    // When nothing matches, X finishes at 35, one past the table. That is harmless
                    // because j is nonzero, so Naamank[X] is not read for that character.
                    for (X = 0; X < 35; X++)
                    {
                        if ((Name[X]).ToUpper() == (TArray[i]).ToString())
                        {
                            j = 0;
                            break;
                        }
                    }
                    if (j == 0)
                        naamank = Convert.ToInt16((naamank + Naamank[X]));
                    // NaamankNumber records each character's value in order, with "=" for
                    // characters outside the table. For example, the name "A-B" gives "1=2" and a
                    // raw sum of 3.
                    if (j != 0)
                        NaamankNumber = NaamankNumber + "=";
                    else
                        NaamankNumber = NaamankNumber + Naamank[X];
                }

                // NaamankTotal keeps the raw sum. naamank is then reduced to 1–9 like the other
                // numbers, but goes back to 0 at the end if the sum was 0, for instance for an
                // empty name.
                NaamankTotal = naamank;
                naamank = Convert.ToInt16((naamank % 9));
                if (naamank == 0)
                    naamank = 9;
				// Relation codes: 1 means the radical number equals the name number, 2 means it is
				// in kata[naamank], 4 means it is in katakarak[naamank], and 3 means none of
				// these. The lucky number is classified the same way below. The kata check is
				// tested first, so it wins if a digit were listed in both.
				if (radicalno == naamank)
					NaamankRadical = 1;
				else if (((radicalno == (kata[naamank][0])) || (radicalno == (kata[naamank][1]))))
					NaamankRadical = 2;
				else if ((radicalno == (katakarak[naamank][0])) || (radicalno == (katakarak[naamank][1])))
					NaamankRadical = 4;
				else
					NaamankRadical = 3;

				if (luckyno == naamank)
					NaamankLucky = 1;
				else if (((luckyno == (kata[naamank][0])) || (luckyno == (kata[naamank][1]))))
					NaamankLucky = 2;
				else if (((luckyno == (katakarak[naamank][0])) || (luckyno == (katakarak[naamank][1]))))
					NaamankLucky = 4;
				else
					NaamankLucky = 3;

				// Each digit 1–9 is scored as follows: +2 if it is the radical number, +1.5 if it
				// is the lucky number, +1 for each of kata[radical] and kata[lucky] that contains
				// it, and -2 for each of katakarak[radical] and katakarak[lucky]. With radical 2
				// and lucky 5, 9 scores +2, 3 and 7 score +1, 4 and 8 score -2, 5 scores -0.5, and
				// 1, 2 and 6 score 0.
				for (X = 1; X <= 9; X++)
				{
					p[X] = 0;
					if ((X == radicalno))
						p[X] = p[X] + (2f);
					if ((X == luckyno))
						p[X] = (float)p[X] + (1.5f);

					if (((X == (kata[radicalno][0])) || (X == (kata[radicalno][1]))))
						p[X] = (float)p[X] + (1f);

					if (((X == (katakarak[radicalno][0])) || (X == (katakarak[radicalno][1]))))
						p[X] = (float)p[X] - (2f);
					if (((X == (katakarak[luckyno][0])) || (X == (katakarak[luckyno][1]))))
						p[X] = (float)p[X] - (2f);
					if (((X == (kata[luckyno][0])) || (X == (kata[luckyno][1]))))
						p[X] = (float)p[X] + (1f);
				}

				for (X = 1; X <= (9); X++)
				{
					Count[X] = X;
				}

				// A bubble sort into ascending score order that starts again from the front after
				// each swap. It swaps only on a strictly greater score, so digits with equal
				// scores keep ascending digit order. That ordering decides ties for nBest and
				// nWorst: with all scores zero, nBest is 9 and nWorst is 1.
				bool swapped = true;
				while (swapped)
				{
					swapped = false;
					for (X = 1; X <= (8); X++)
					{
						if (p[X] > p[X + 1])
						{
							s = p[X];
							temp3 = (ushort)Count[X];
							p[X] = p[X + 1];
							p[X + 1] = s;
							Count[X] = (Int16)Count[X + 1];
							Count[X + 1] = (Int16)temp3;
							swapped = true;
							break;
						}

					}
				}

				// After sorting, Count[9] holds the highest-scoring digit and Count[1] the lowest.
				// In the example above, nBest = 9 and nWorst = 4, because 4 and 8 tie at -2 and 4
				// comes first.
				nBest = (Int16)Count[9];
				nWorst = (Int16)Count[1];
				String s1 = string.Empty;
				nGood = string.Empty;
				nBad = string.Empty;

				// Positions 2–8, the digits that are neither best nor worst, go into
				// comma-separated lists by the sign of their score, still in ascending score
				// order. Zero scores collect only in s1, which is not returned. The example gives
				// nGood = "3, 7" and nBad = "8, 5".
				for (X = 2; X <= (8); X++)
				{
					if (p[X] == 0)
					{
						if (s1.Length > 0)
						{
							s1 = s1 + ", ";
						}
						s1 = s1 + (Count[X]).ToString();
					}
					if (p[X] > 0)
					{
						if (nGood.Length > 0)
						{
							nGood = nGood + ", ";
						}
						nGood = nGood + Count[X].ToString();
					}

					if (p[X] < 0)
					{
						if (nBad.Length > 0)
						{
							nBad = nBad + ", ";
						}
						nBad = nBad + Count[X].ToString();
					}

				}
				mName = org;

				if (NaamankTotal == 0)
					naamank = 0;

			}
			catch (Exception ex)
			{ }
		}
        /// <summary>
        /// Recomputes every value from GlobalFunction.ActiveSet's date and name, then fetches one
        /// "Numerology_*" record chosen by optSub.
        /// </summary>
        public void CallNumerologyPrediction(byte optSub, byte currentLangCode)
        {
            Int16 radicalno = 0;
            Int16 luckyno = 0;
            Int16 naamank = 0;
            Int16 NaamankTotal = 0;
            Int16 nBest = 0;
            Int16 nWorst = 0;
            string nGood = String.Empty;
            string nBad = String.Empty;
            ushort[] ShubhYears = new ushort[8];
            Int16 NaamankRadical = 0;
            Int16 NaamankLucky = 0;
            string NaamankNumber = String.Empty;
            Int16[] ShubhAge = new Int16[8];
            DtType mDOB = GlobalFunction.ActiveSet.DOB;
            String mName = GlobalFunction.ActiveSet.Name;
            FillNumerology(mDOB, mName,
                        out radicalno,
                        out luckyno,
                        out naamank,
                        out ShubhYears,
                        out ShubhAge,
                        out NaamankTotal,
                        out NaamankNumber,
                        out nBest,
                        out nWorst,
                        out nGood,
                        out nBad,
                        out NaamankRadical,
                        out NaamankLucky);
            // Switches the language before any lookup, so PredictionDB returns text in
            // currentLangCode.
            GlobalFunction.SetLanguageChanges(currentLangCode);

            String s = string.Empty;
           
            #region Pratice
            switch (optSub)
            {
                // Radical Number OptNumerology_0                
                case 0: s = "Numerology_0";
                    // Case 0 looks up the raw day of the month (1–31), not the reduced radical
                    // number.
                    GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.GetDBFieldValue(s, Convert.ToUInt16(GlobalFunction.ActiveSet.DOB.Day),
                    0, 0, 0, 0, 0, 0, 0, 0);

                    break;
                // Destiny Number
                case 1: s = "Numerology_1";
                    // Case 1 looks up the unreduced name total, cast to byte.
                    GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.GetDBFieldValue(s, (byte)NaamankTotal,
                                          0, 0, 0, 0, 0, 0, 0, 0);
                    break;
                    // Lucky Number
                case 2: s = "Numerology_2";
                    GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.GetDBFieldValue(s, Convert.ToUInt16(luckyno),
                                          0, 0, 0, 0, 0, 0, 0, 0);
                    break;
                // Radical Number and Lucky Number 
                case 3: s = "Numerology_3";
                    GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.GetDBFieldValue(s, Convert.ToUInt16(radicalno),
                    (UInt16)luckyno, 0, 0, 0, 0, 0, 0, 0);
                    break;
                // Friendly and Unfriendly Combinations
                case 4: s = "Numerology_4";

                    // In case 4 the two lookup indexes are the relation codes 1–4 against the name
                    // number, not the numbers themselves.
                    radicalno = NaamankRadical;
                    luckyno = NaamankLucky;
                    GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.GetDBFieldValue(s, Convert.ToUInt16(radicalno),
                    (UInt16)luckyno, 0, 0, 0, 0, 0, 0, 0);
                    break;

            }
            #endregion
            // The flag is set for any optSub. A value outside 0–4 leaves gPredictionText as it
            // was.
            GlobalFunction.PredictionFromDBFlag = true;
            
        }
        /// <summary>
        /// Same lookups as cases 1 and 4 above, but from values the caller has already computed.
        /// Case 4 passes radicalno and luckyno through unchanged, so the record is keyed by
        /// whatever the caller supplies. Other optSub values only switch language and set the flag.
        /// </summary>
        public void CallNumNamePrediction(byte optSub, Int16 radicalno, Int16 luckyno, Int16 NaamankTotal, byte currentLangCode)
        {
            GlobalFunction.SetLanguageChanges(currentLangCode);
            String s = string.Empty;
            #region Pratice
            switch (optSub)
            {
                // Destiny Number
                case 1: s = "Numerology_1";
                    GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.GetDBFieldValue(s, (byte)NaamankTotal,
                                          0, 0, 0, 0, 0, 0, 0, 0);
                    break;
                // Friendly and Unfriendly Combinations
                case 4: s = "Numerology_4";
                    GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.GetDBFieldValue(s, Convert.ToUInt16(radicalno),
                    (UInt16)luckyno, 0, 0, 0, 0, 0, 0, 0);
                    break;

            }
            #endregion
            GlobalFunction.PredictionFromDBFlag = true;
        }
        public void CallNumRemediesPrediction(byte optSub, Int16 radicalno, byte currentLangCode)
        {
            GlobalFunction.SetLanguageChanges(currentLangCode);
            String s = string.Empty;
            s = "Numerology_5";
            // Remedy records are keyed by the radical number first and by optSub second.
            GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.GetDBFieldValue(s, Convert.ToUInt16(radicalno),
         Convert.ToUInt16(optSub), 0, 0, 0, 0, 0, 0, 0);
            GlobalFunction.PredictionFromDBFlag = true;
        }
        #endregion
        /// <summary>
        /// Fills AstroPoints[1..100] with one score per year of life, starting at the birth year;
        /// index 0 is left at 0. All inputs come from GlobalFunction.ActiveSet.DOB. The birth month
        /// decides whether yr starts shifted by 8.
        /// </summary>
        public void GraphNumerologyLife(out Int32[] AstroPoints)
        {
            AstroPoints = new Int32[101];
            int i;

            int rno;

            int dayno;
            int yr;
            int hd;
            int hy;

            //RADICAL NUMBER
            rno = (int)Astronomy.amod(GlobalFunction.ActiveSet.DOB.Day, 9);

            //DESTINY NUMBER
            dayno = (int)Astronomy.amod((double)(GlobalFunction.ActiveSet.DOB.Day + GlobalFunction.ActiveSet.DOB.Month + GlobalFunction.ActiveSet.DOB.Year), (short)9);

            //REGULAR YEARLY NUMBER
            yr = (int)Astronomy.amod(GlobalFunction.ActiveSet.DOB.Year, 9);

            //YEARLY NUMBER ADDITION
            if (GlobalFunction.ActiveSet.DOB.Month < 7)
                yr = (int)Astronomy.amod((double)(yr + 8), 9);

            // An 81-entry table read as rows of nine: entry row * 9 + column. The row is rno or
            // dayno, and the column is a number reduced by Astronomy.amod or a decimal digit minus
            // 1.
            int[] Text = {3,1,1,2,0,0,1,2,1,
				1,3,1,1,0,1,2,0,2,1,
				1,3,0,1,2,1,0,2,2,1,
				0,3,0,1,1,2,1,1,0,2,
				0,3,1,1,1,2,0,1,2,1,
				1,3,1,0,2,0,2,1,1,1,
				2,3,1,0,2,1,0,2,1,0,
				1,3,1,0,1,2,1,1,2,0,
				1,3 };
            // Scratch values for one year: x and y come from the rno row, hd and hy from the dayno
            // row. The four averages are digit-by-digit lookups of the year index and of the
            // calendar year.
            int n = 0, num, zero, nyr, nday, dday, dyr;
            int x;
            int y = 0;
            int dt = 0;
            // yr is updated in place. Each pass adds i - 1 to the previous pass's yr, not to the
            // starting value, so the amount added grows as 0, 1, 2 and so on.
            for (i = 1; i <= 100; i++)
            {
                //REGULAR DATE NUMBER
                n = (int)Astronomy.amod((double)(i - 1), 9);
                //REGULAR YEARLY NUMBER
                yr = (int)Astronomy.amod((double)(yr + i - 1), 9);

                x = Text[rno * 9 + n];
                y = Text[rno * 9 + yr];
                hd = Text[dayno * 9 + n];
                hy = Text[dayno * 9 + yr];

                // Goes through the digits of num by repeated integer division by 10. dt counts the
                // passes, which is the number of decimal digits: i = 100 gives dt = 3. Digits that
                // are 0 add nothing but still count toward dt.
                nday = 0;
                num = i;
                dt = 0;
                do
                {
                    zero = (int)Astronomy.amod((double)num, (short)10.0);
                    if (zero != 0)
                    {
                        nday = nday + Text[rno * 9 + (zero - 1)];
                    }
                    num = Convert.ToInt32(num / 10);
                    dt = dt + 1;
                }
                while (num != 0);
                // Integer division, so the average of the looked-up values is truncated.
                nday = nday / dt;

                nyr = 0;
                // The same digit average, taken over the calendar year of this pass (birth year +
                // i - 1). For example, 1985 gives dt = 4.
                num = GlobalFunction.ActiveSet.DOB.Year + i - 1;
                dt = 0;
                do
                {
                    zero = (int)Astronomy.amod((double)num, (short)10.0);
                    if (zero != 0)
                    {
                        nyr = nyr + Text[rno * 9 + (zero - 1)];
                    }
                    num = Convert.ToInt32(num / 10);
                    dt = dt + 1;
                }
                while (num != 0);
                nyr = nyr / dt;

                // The two averages below repeat the two above but use the dayno row instead of the
                // rno row.
                dday = 0;
                num = i;
                dt = 0;
                do
                {
                    zero = (int)Astronomy.amod((double)num, (short)10.0);
                    if (zero != 0)
                    {
                        dday = dday + Text[dayno * 9 + (zero - 1)];
                    }
                    num = Convert.ToInt32(num / 10);
                    dt = dt + 1;
                }
                while (num != 0);
                dday = dday / dt;

                dyr = 0;
                num = GlobalFunction.ActiveSet.DOB.Year + i - 1;
                dt = 0;
                do
                {
                    zero = (int)Astronomy.amod((double)num, (short)10.0);
                    if (zero != 0)
                    {
                        dyr = dyr + Text[dayno * 9 + (zero - 1)];
                    }
                    num = Convert.ToInt32(num / 10);
                    dt = dt + 1;
                }
                while (num != 0);
                dyr = dyr / dt;

                // The pairs hd + hy and the four digit averages are halved before the sum is
                // scaled by 100 / 18 and offset by 15. If every lookup is 1: 1 + 1 + 1 + (1 + 1 +
                // 2) / 2 = 5, and 5 * 100 / 18 + 15 = 27 + 15 = 42. Twice then limits the result
                // to 100.
                AstroPoints[i] = Twice((x + y + (hd + hy) / 2 + (nday + nyr + (dday + dyr)) / 2) * 100 / 18 + 15);
            }

        }
        /// <summary>
        /// Caps the score at 100 and returns any value of 100 or less unchanged, including negative
        /// values.
        /// </summary>
        public int Twice(int Marks)
        {
            if (Marks > 100)
                Marks = 100;
            return Marks;
        }

        /// <summary>
        /// The Lo Shu grid of a birth date: entry n - 1 holds the digit n once for each time that it
        /// stands in the day, month and year, separated by commas ("" when it is absent; zeros have no
        /// cell).
        /// </summary>
        public void LoshuCalc(ref string[] lLoshu, DtType mDOB)
        {
            // The incoming array is replaced, so the caller's variable always ends up with exactly
            // nine cells.
            lLoshu = new string[9];
            // The day, month and year strings are concatenated. For 29/7/1985 this gives
            // "2971985", which fills cell 8 with "9,9", cells 0, 1, 4, 6 and 7 with a single
            // digit, and leaves the rest as "".
            string digits = mDOB.Day.ToString() + mDOB.Month.ToString() + mDOB.Year.ToString();
            for (int n = 1; n <= 9; n++)
            {
                char digit = (char)('0' + n);
                lLoshu[n - 1] = string.Join(",", digits.Where(c => c == digit).Select(c => c.ToString()).ToArray());
            }
        }

        /// <summary>
        /// Chooses one "Loshu" record from a grid built by LoshuCalc. CaseType picks the rule and
        /// _index picks the digit set, and the text is written to gPredictionText. Unlike the other
        /// methods, it does not set PredictionFromDBFlag. A CaseType outside 0–10 fetches nothing.
        /// </summary>
        public void CallLoshuPrediction(DtType mDOB, String[] lLoshu ,int CaseType,int _index, byte currentLangCode)
        {
            String StrQuery = "Loshu";
            
            GlobalFunction.SetLanguageChanges(currentLangCode);
            
            int RecordCounter = 0;
            int _Count = 1;
            // Digit sets, each written as a comma-separated string. natural, human and Balance are
            // aliases for entries of these arrays.
            string[] strIndex = { "4,2", "1,3,7", "6,8,9", "1,4,6", "3,5,7", "2,5,8", "3,4,8", "1,5,9", "2,6,7" };
            string[] NonPathack = { "3,5,6,8", "1,2,6,7" };
            string[] splitter = { "1,4,6", "3,4,8", "3,5,6" };
            string[] sideLines = { "1,2,8", "2,3,7", "2,5,8" };
            string[] crossLines = { "1,5,9", "3,5,7" };
            string natural = strIndex[0];
            string human = crossLines[1];
            string Actions = "1,3,7";
            string completeness = "6,8,9";
            string Balance = strIndex[8];
            string[] StrArray;
            bool FoundRecord;
            int x;
            int recIndex;
            bool iResult;
            int Count;
            int i;
            int j;
            int k;

            switch (CaseType)
	    	{
		    case 0:
                    RecordCounter = 0;
                    GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.GetDBFieldValue(StrQuery, (Convert.ToUInt16(RecordCounter)),
                               0, 0, 0, 0, 0, 0, 0, 0);
                    break;
            case 1:
                    // Each strIndex entry owns six consecutive records, starting at _index * 6 +
                    // 1: the first means none of its digits is present, and the rest mean one to
                    // five or more occurrences.
                    recIndex = _index * 6 + 1;
                    _Count = 0;
                    FoundRecord = false;
                    // Cells are scanned in digit order, and an empty cell splits to [""], which
                    // matches no digit. So the count comes from the smallest digit of the set that
                    // is present. For "4,2", digit 2 is found before digit 4.
                    for (x = 0; x < lLoshu.Length; x++)
                    {
                        StrArray = lLoshu[x].Split(',');
                        if (StrArray.Length > 0 && strIndex[_index].Split(',').Contains(StrArray[0]))
                        {
                            FoundRecord = true;
                            _Count = StrArray.Length;
                            break;
                        }

                    }
                    if (FoundRecord)
                    {
                        // Worked example: _index 2 ("6,8,9") with only "9,9" present gives
                        // recIndex 13 and a count of 2, so record 15. Five or more occurrences all
                        // map to recIndex + 5.
                        if (_Count < 5)
                            RecordCounter = recIndex + _Count;
                        else
                            RecordCounter = recIndex + 5;

                        GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.GetDBFieldValue(StrQuery, (Convert.ToUInt16(RecordCounter)),
                                0, 0, 0, 0, 0, 0, 0, 0);

            }
            else
            {
                RecordCounter = recIndex;
                GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.GetDBFieldValue(StrQuery, (Convert.ToUInt16(RecordCounter)),
                         0, 0, 0, 0, 0, 0, 0, 0);
            }
            break;
            case 2:
            // Counts how many digits of the set are present. Cell j holds only the digit j + 1, so
            // comparing with its first element is a presence test. The break leaves only the inner
            // loop.
            StrArray = NonPathack[_index].Split(',');
            Count = 0;
            for (i = 0; i < StrArray.Length; i++)
            {
                    for (j = 0; j < lLoshu.Length; j++)
                    {
                        if(lLoshu[j].Trim().Length!=0)
                        {
                        if(StrArray[i]==lLoshu[j].Split(',')[0])
                        {
                            Count = Count + 1;
                            break;
                        }
                        }
                    }
            
            }
            
            // Only complete presence (records 63–64) or complete absence (records 73–74) fetches
            // text. Partial counts leave gPredictionText unchanged. Cases 3–5 follow the same
            // pattern with three-digit sets.
            if (Count == 4)
            {
                RecordCounter = 63 + _index;
                GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.GetDBFieldValue(StrQuery, (Convert.ToUInt16(RecordCounter)),
                                          0, 0, 0, 0, 0, 0, 0, 0);
            }

            if (Count == 0)
            {
                RecordCounter = 73 + _index;
                GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.GetDBFieldValue(StrQuery, (Convert.ToUInt16(RecordCounter)),
                                          0, 0, 0, 0, 0, 0, 0, 0);
            }
            break;

        case 3:
            StrArray = splitter[_index].Split(',');
            Count = 0;
            for (i = 0; i < StrArray.Length; i++)
            {
                for (j = 0; j < lLoshu.Length; j++)
                {
                    if (lLoshu[j].Trim().Length != 0)
                    {
                        if (StrArray[i] == lLoshu[j].Split(',')[0])
                        {
                            Count = Count + 1;
                            break;
                        }
                    }
                }

            }

            // All three digits present selects records 55–57, and none present selects 65–67.
            if (Count == 3)
            {
                RecordCounter = 55 + _index;
                GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.GetDBFieldValue(StrQuery, (Convert.ToUInt16(RecordCounter)),
                                          0, 0, 0, 0, 0, 0, 0, 0);
            }

            if (Count == 0)
            {
                RecordCounter = 65 + _index;
                GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.GetDBFieldValue(StrQuery, (Convert.ToUInt16(RecordCounter)),
                                          0, 0, 0, 0, 0, 0, 0, 0);
            }
            
            break;
        case 4:
            StrArray = sideLines[_index].Split(',');
            Count = 0;
            for (i = 0; i < StrArray.Length; i++)
            {
                for (j = 0; j < lLoshu.Length; j++)
                {
                    if (lLoshu[j].Trim().Length != 0)
                    {
                        if (StrArray[i] == lLoshu[j].Split(',')[0])
                        {
                            Count = Count + 1;
                            break;
                        }
                    }
                }

            }

            // All three digits present selects records 58–60, and none present selects 68–70.
            if (Count == 3)
            {
                RecordCounter = 58 + _index;
                GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.GetDBFieldValue(StrQuery, (Convert.ToUInt16(RecordCounter)),
                                          0, 0, 0, 0, 0, 0, 0, 0);
            }

            if (Count == 0)
            {
                RecordCounter = 68 + _index;
                GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.GetDBFieldValue(StrQuery, (Convert.ToUInt16(RecordCounter)),
                                          0, 0, 0, 0, 0, 0, 0, 0);
            }
            break;
        case 5:
            StrArray = crossLines[_index].Split(',');
            Count = 0;
            for (i = 0; i < StrArray.Length; i++)
            {
                for (j = 0; j < lLoshu.Length; j++)
                {
                    if (lLoshu[j].Trim().Length != 0)
                    {
                        if (StrArray[i] == lLoshu[j].Split(',')[0])
                        {
                            Count = Count + 1;
                            break;
                        }
                    }
                }

            }

            // All three digits present selects records 61–62, and none present selects 71–72.
            if (Count == 3)
            {
                RecordCounter = 61 + _index;
                GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.GetDBFieldValue(StrQuery, (Convert.ToUInt16(RecordCounter)),
                                          0, 0, 0, 0, 0, 0, 0, 0);
            }

            if (Count == 0)
            {
                RecordCounter = 71 + _index;
                GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.GetDBFieldValue(StrQuery, (Convert.ToUInt16(RecordCounter)),
                                          0, 0, 0, 0, 0, 0, 0, 0);
            }
            break;
        case 6:
            // Cases 6–10 need only one digit of their set to be present, and they always fetch a
            // record. A match gives 75–79 and no match gives 80–84, in case order.
            iResult = false;
            for (i = 0; i < lLoshu.Length; i++)
            {
                if (lLoshu[i].Trim().Length != 0)
                {
                    if (natural.Split(',').Contains(lLoshu[i].Split(',')[0]))
                    {
                        iResult = true;
                        break;
                    }
                }
            }
            if (iResult)
            {
                RecordCounter = 75;
                GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.GetDBFieldValue(StrQuery, (Convert.ToUInt16(RecordCounter)),
                                 0, 0, 0, 0, 0, 0, 0, 0);
            }
            else
            {
                RecordCounter = 80;
                GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.GetDBFieldValue(StrQuery, (Convert.ToUInt16(RecordCounter)),
                                 0, 0, 0, 0, 0, 0, 0, 0);
            }
            break;
        case 7:
            iResult = false;
            StrArray = human.Split(',');
            // The break exits only the inner loop, so the outer loop keeps checking the remaining
            // digits. That does not change the result, because iResult never goes back to false.
            for (j = 0; j < StrArray.Length; j++)
            {
                for (k = 0; k < lLoshu.Length; k++)
                {
                    if (lLoshu[k].Trim().Length != 0)
                    {
                        if (StrArray[j] == lLoshu[k].Split(',')[0])
                        {
                            iResult = true;
                            break;
                        }
                    }
                }
            }
            if (iResult)
            {
                RecordCounter = 76;
                GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.GetDBFieldValue(StrQuery, (Convert.ToUInt16(RecordCounter)),
                     0, 0, 0, 0, 0, 0, 0, 0);
            }
            else
            {
                RecordCounter = 81;
                GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.GetDBFieldValue(StrQuery, (Convert.ToUInt16(RecordCounter)),
                     0, 0, 0, 0, 0, 0, 0, 0);
            }
            break;
        
        case 8:
            iResult = false;
            StrArray = Actions.Split(',');
            for (j = 0; j < StrArray.Length; j++)
            {
                for (k = 0; k < lLoshu.Length; k++)
                {
                    if (lLoshu[k].Trim().Length != 0)
                    {
                        if (StrArray[j] == lLoshu[k].Split(',')[0])
                        {
                            iResult = true;
                            break;
                        }
                    }
                }
            }
            if (iResult)
            {
                RecordCounter = 77;
                GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.GetDBFieldValue(StrQuery, (Convert.ToUInt16(RecordCounter)),
                    0, 0, 0, 0, 0, 0, 0, 0);
            }
            else
            {
                RecordCounter = 82;
                GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.GetDBFieldValue(StrQuery, (Convert.ToUInt16(RecordCounter)),
                 0, 0, 0, 0, 0, 0, 0, 0);
            }
            break;
        

        case 9:
            iResult = false;
            
            StrArray = completeness.Split(',');
            for (j = 0; j < StrArray.Length; j++)
            {
                for (k = 0; k < lLoshu.Length; k++)
                {
                    if (lLoshu[k].Trim().Length != 0)
                    {
                        if (StrArray[j] == lLoshu[k].Split(',')[0])
                        {
                            iResult = true;
                            break;
                        }
                    }
                }
            }
            if (iResult)
            {
                RecordCounter = 78;
                GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.GetDBFieldValue(StrQuery, (Convert.ToUInt16(RecordCounter)),
                   0, 0, 0, 0, 0, 0, 0, 0);
            }
            else
            {
                RecordCounter = 83;
                GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.GetDBFieldValue(StrQuery, (Convert.ToUInt16(RecordCounter)),
                  0, 0, 0, 0, 0, 0, 0, 0);
            }
            break;
            
        case 10:
            iResult = false;
            StrArray = Balance.Split(',');
            for (j = 0; j < StrArray.Length; j++)
            {
                for (k = 0; k < lLoshu.Length; k++)
                {
                    if (lLoshu[k].Trim().Length != 0)
                    {
                        if (StrArray[j] == lLoshu[k].Split(',')[0])
                        {
                            iResult = true;
                            break;
                        }
                    }
                }
            }
            if (iResult)
            {
                RecordCounter = 79;
                GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.GetDBFieldValue(StrQuery, (Convert.ToUInt16(RecordCounter)),
                0, 0, 0, 0, 0, 0, 0, 0);
            }
            else
            {
                RecordCounter = 84;
                GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.GetDBFieldValue(StrQuery, (Convert.ToUInt16(RecordCounter)),
                0, 0, 0, 0, 0, 0, 0, 0);
            }
            break;
            }

        }
       
    }
}
