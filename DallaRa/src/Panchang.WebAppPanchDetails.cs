/*
 * Builds the list of day-detail strings for a web page from a birth date, time, place, zone and
 * ayanamsa code. CallPanchDetailsForWebApp parses the inputs into a SetClass installed as
 * GlobalFunction.ActiveSet, then finds sunrise, the next sunrise and sunset through Astronomy. It
 * then runs the calendar calculations and FillBinaryData, whose DTBinaryFile rows drive most of
 * the entries. Each entry goes into a Hashtable under a running integer key, and the table is
 * copied into a string array in key order at the end. The global ayanamsa option is switched to
 * 'Z' for one degree value and restored afterwards, and the class field MonDeg is overwritten
 * along the way.
 */
using System;
using System.Linq;

using System.Data.OleDb;
using System.Collections;
using System.Data.SqlClient;
using System.Globalization;


namespace DallaRa
{
    public partial class Panchang
    {
        #region Method

        #region Original page for General
        #region For Web Client
        #region For CallPanchDetailsForWebApp

        /// <summary>
        /// Returns the entries in a fixed order: three calendar lines, the तरिक and घटी entries,
        /// रास, two घटी lists, पक्ष, तिथी, चरण, नक्षत्र, योग, शाके, सौर, sunrise, sunset, day
        /// length, the two Amat values, three derived indices, three degree readings and three
        /// transit lists. Each timed list keeps only the times that fall before the next sunrise.
        /// </summary>
        public string[] CallPanchDetailsForWebApp(int para1, string DOB, string TOB, string Latitude, string Longitude, string Zone, double TCor, char AyanCode, string vCode, string weburl, int para2)
        {
            
            // Keys are the consecutive integers in tab2, starting at 0. The copy loop at the end
            // reads keys 0 to Count-1, so every Add must be followed by tab2++, or a duplicate key
            // throws and the catch replaces the whole result.
            System.Collections.Hashtable Originalhash = new System.Collections.Hashtable();
            int tab2 = 0;
            // stbultemp is only read by the catch block, which returns it as the sole element.
            string stbultemp = string.Empty;
            string stemp = string.Empty;
            string stempp = string.Empty;
            string toorSwa = string.Empty;
            string toorBhuk = string.Empty;
            Astronomy A = new Astronomy();

            // A database path is installed only when none has been set, so a path set earlier by
            // the caller is kept.
            if (GlobalFunction.SetDBPath == null)
            {
                GlobalFunction.SetDBPath = "$_Synedor_WebSite_0910_$";
            }
            // These limits are global and are overwritten on every call, with Lmt1 kept 2000 below
            // Lmt.
            GlobalFunction.Lmt = 12964;
            GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;
            // The caller's ayanamsa code is in force during the sunrise and SetAstroData calls
            // below.
            GlobalFunction.OptAyanamsaName = AyanCode;
            GlobalFunction.OptAyanamsaIndex = (byte)A.GetAyanamsaIndex(GlobalFunction.OptAyanamsaName);

            // Each input string is parsed into its typed field; Zone goes through the same parser
            // as the two coordinates.
            SetClass set = new SetClass();
            set.DOB.StrToDtType(DOB);
            set.TOB.StrToTmType(TOB);
            set.Latitude.StrToLatLongType(Latitude);
            set.Longitude.StrToLatLongType(Longitude);
            set.Zone.StrToLatLongType(Zone);
            set.TCor = TCor;

            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = set;

            // The caller's TOB enters only here, through A.Days. The next line replaces set.TOB
            // with the sunrise value, so from SetAstroData on, set holds sunrise rather than the
            // birth time.
            double Sunrise = A.SunRise(A.Days(DallaRa.GlobalFunction.ActiveSet.DOB, DallaRa.GlobalFunction.ActiveSet.TOB));
            set.TOB.NumToTimeType(Sunrise);
            A.SetAstroData();


            DallaRa.GlobalFunction.OptCalculationMode = false;
            // Sunrise1 is the sunrise found from a point 1.5 past this sunrise. It is the upper
            // bound for every list of changes and transits below.
            double Sunrise1 = A.SunRise(Sunrise + 1.5);

            double Sunset = A.SunSet(Sunrise);
            // Day length is the difference of the two TimeNum values; it is printed later under
            // दिनमान.
            double AMakaFasli = A.TimeNum(Sunset) - A.TimeNum(Sunrise);


            // The ayanamsa is switched to 'Z' only for the degree computed next and is restored
            // before any other calculation. As a result, SriLankaDegMahansih and MahanshaDegree
            // come from the same CalcDegreePanchang(1, Sunrise) call under different ayanamsas.
            GlobalFunction.OptAyanamsaName = 'Z';
            GlobalFunction.OptAyanamsaIndex = (byte)A.GetAyanamsaIndex(GlobalFunction.OptAyanamsaName);

            double SriLankaDegMahansih = A.CalcDegreePanchang(1, Sunrise);
            SriLankaDegMahansih = Astronomy.Amod(SriLankaDegMahansih, 360);

            // All three indices come from the reduced degree. For 100, (100+90)/180 truncates to
            // 1, so sOriginalRashi is 2; 100/180 gives sOriginalNaksh 1; and 190/60 gives
            // sOriginalPada 4. For degrees from 0 to 360 they range 1 to 2, 1 to 2 and 1 to 6.
            Int16 sOriginalRashi = (Int16)(Astronomy.Amod(SriLankaDegMahansih + 90, 360) / 180 + 1);
            Int16 sOriginalNaksh = (Int16)(SriLankaDegMahansih / 180 + 1);
            Int16 sOriginalPada = (Int16)(Astronomy.Amod(SriLankaDegMahansih + 90, 360) / 60 + 1);
           
            //******************************

            GlobalFunction.OptAyanamsaName = AyanCode;
            GlobalFunction.OptAyanamsaIndex = (byte)A.GetAyanamsaIndex(GlobalFunction.OptAyanamsaName);


            // Sunrise plus the zone over 360, less 1, is reduced modulo 7, truncated and shifted
            // to 1 to 7; a reduced value of 3.4 gives 4. The result is printed under सौर.
            Int16 dotra = (Int16)(Astronomy.Amod(Sunrise + GlobalFunction.ActiveSet.dZone / 360f - 1f, 7f) + 1);

            // Amat fills toorSwa and toorBhuk by reference; both are later checked against "NA".
            A.Amat(GlobalFunction.ActiveSet.Latitude, GlobalFunction.ActiveSet.Longitude, GlobalFunction.ActiveSet.DOB, ref toorSwa, ref toorBhuk);

            //**************************For WebApp ****************************//

            double MahanshaDegree = Astronomy.Amod(A.CalcDegreePanchang(1, Sunrise), 360);
            // MahanshaDegree above repeats the type 1 call made for SriLankaDegMahansih, but under
            // the caller's ayanamsa; both degrees are reduced again below for display.
            double NakshatraDegree = Astronomy.Amod(A.CalcDegreePanchang(2, Sunrise), 360);
            double TransitTime = 0;

            TmType WdTime = new TmType();
            double[] Sundar;
            string[] ReturnValue;

            int BirthMonth = 0;

               
            #region Calendar Change
            int Dy = 0;
            int Mt = 0;
            int Yr = 0;
            int Vik = 0;
            int Vik1 = 0;
            int CalMode = 0;
            // Indexed by CalMode, so entries 7, 6 and 0 are used below as label text.
            string[] sCalender = { "विक्रमी संवत१२६६ ई.स.२००९", "विक्रमी संवत१३३१ चक्रधर शके१८९६", "विक्रमी संवत१३३५ कोहलाचल पंचांग शके १८८२ विरोधी", "शालीवाहनविरहित शके १९३१ कार्तिकादि  रौद्र संवत्सर", "शालीवाहन विरहित शके १९३१ चैत्रादि रौद्र संवत्सर", "संवत्  १६६७   पिंगल संवत्सर  (दिनांक १६ एप्रिल२०१० ते १४ एप्रिल२०११)", "विक्रमी संवत २०६६, शके १९३१, जुलियन राशी बदल इ.स.२००९", "पंचांग" };
            // Any failure in this block, such as a nakshatraEndGhati table column or an empty table, leaves the
            // method returning the single-entry fallback array.
            try
            {
                #region Old Calender
                // Each calendar mode is set globally before CallPanchangCalc and
                // CallAfterCalanderChange run, and those calls overwrite BirthMonth, Dy, Mt, Yr,
                // Vik and Vik1. The entry shows the label, CalMode and the returned Mt.
                CalMode = 7;
                GlobalFunction.OptCalanderMode = (byte)CalMode;

                CallPanchangCalc(DallaRa.GlobalFunction.ActiveSet.DOB, out Sundar);
                CallAfterCalanderChange(DallaRa.GlobalFunction.ActiveSet.DOB, out BirthMonth, out Dy, out Mt, out Yr, out Vik, out Vik1);
                stemp = sCalender[CalMode] + "</td><td style='width:100px;font-size:10pt'>" + CalMode + ".स." + CalMode;
                stemp += "<br/>";
                stempp = Mt.ToString();
                stemp = stemp + " संवत " + CalMode + ".स." + stempp;
                Originalhash.Add(tab2, stemp);
                tab2++;
                //*********************************************************************************//
                #endregion

                #region New Calender
                CalMode = 6;
                // Same steps under mode 6; OptCalanderMode stays 6 for the rest of the method.
                GlobalFunction.OptCalanderMode = (byte)CalMode;
                   
                CallPanchangCalc(DallaRa.GlobalFunction.ActiveSet.DOB, out Sundar);
                CallAfterCalanderChange(DallaRa.GlobalFunction.ActiveSet.DOB, out BirthMonth, out Dy, out Mt, out Yr, out Vik, out Vik1);
                stemp = sCalender[CalMode] + "</td><td style='width:100px;font-size:10pt'>" + CalMode + ".स." + CalMode;
                stemp += "<br/>";
                stempp = Mt.ToString();
                stemp = stemp + " संवत " + CalMode + ".स." + stempp;
                Originalhash.Add(tab2, stemp);
                tab2++;
                //*********************************************************************************//
                #endregion

                #region Laddu
                CalMode = 0;
                // No calculation is rerun for mode 0: the label comes from entry 0, and Yr still
                // holds the value returned by the mode 6 call.
                stemp = sCalender[CalMode] + "</td><td style='width:100px;font-size:10pt'>" + CalMode + ".स." + CalMode;
                stemp += "<br/>";
                stempp = Yr.ToString();
                stemp = stemp + " संवत " + CalMode + ".स." + stempp;
                Originalhash.Add(tab2, stemp);
                tab2++;
                //***************************************************************************
                #endregion

                #region Logic For वार ,घटी
                DtType NePlus = new DtType();

                // The end date is the birth date plus two days through DateTime.AddDays, which
                // carries over month and year ends (30 June becomes 2 July). FillBinaryData fills
                // DTBinaryFile for that span, and row 0 seeds the values the lists below track
                // through later rows.
                DateTime sdt = new DateTime(GlobalFunction.ActiveSet.DOB.Year, GlobalFunction.ActiveSet.DOB.Month, GlobalFunction.ActiveSet.DOB.Day);
                sdt = sdt.AddDays(2);
                NePlus.Day = sdt.Day;
                NePlus.Month = sdt.Month;
                NePlus.Year = sdt.Year;
                FillBinaryData(GlobalFunction.ActiveSet.DOB, NePlus);
                Dy = Convert.ToInt32(DTBinaryFile.Rows[0]["sOriginalRashii"]);
                // Vik is row 0's sOriginalThithi plus 1. When Dy is above 15 and Vik below 13, Vik
                // is wrapped by 12 and advanced again, so 12 becomes 1 and 5 becomes 6.
                Vik = Convert.ToInt32(DTBinaryFile.Rows[0]["sOriginalThithi"]) + 1;
                if (Dy > 15 && Vik < 13)
                    Vik = (int)Astronomy.Amod(Vik, 12) + 1;
                // strt and strt1 hold row 0's sWork and Marathi values, which the नक्षत्र and योग
                // lists compare later rows against.
                Int32 strt = Convert.ToInt32(DTBinaryFile.Rows[0]["sWork"]);
                Int32 strt1 = Convert.ToInt32(DTBinaryFile.Rows[0]["Marathi"]);
                string sstr = string.Empty;
                string sstr3 = string.Empty;
                byte bto = 0;
                byte bto1 = 0;
                byte bto2 = 0;
                byte bto3 = 0;
                byte bto4 = 0;
                byte bto5 = 0;
                byte bto6 = 0;
                // Only row 0 is read, and the break ends the loop after its first pass whenever
                // the table has rows.
                for (int iCounter = 0; iCounter < DTBinaryFile.Rows.Count; iCounter++)
                {
                    // These are byte integer divisions. For sOriginalTarik 20, bto is 6 and bto1
                    // is 20 - 6 + 1 = 15. bto4 is then 6*3 - 6 + 1 = 13, so the three वासर-line
                    // numbers are 13, 14 and 15.
                    bto = (byte)(Convert.ToByte(DTBinaryFile.Rows[0]["sOriginalTarik"]) / 3);
                    bto1 = (byte)((Convert.ToByte(DTBinaryFile.Rows[0]["sOriginalTarik"])) - bto + (bto / 4));
                    if (iCounter == 0)
                    {
                        bto4 = (byte)(bto * 3 - bto + Convert.ToInt32(Math.Floor((double)bto / 4)));
                        sstr = "वासर" + bto4 + ".स." + bto4 + "<br/>आदित्यवार" + (bto4 + 1) + ".स." + (bto4 + 1) + "<br/>रविवार" + (bto4 + 2) + ".स." + (bto4 + 2);
                        stemp = "तरिक  " + bto + ".स." + bto + "<br/>" + sstr;
                        Originalhash.Add(tab2, stemp);
                        tab2++;
                        stemp = "घटी " + bto1;
                        Originalhash.Add(tab2, stemp);
                        tab2++;
                        break;
                    }
                }
                //*********************************************************************************//
                #endregion

                #region CalculateRashi For वार & घटी

                bto = (byte)Math.Floor((double)SriLankaDegMahansih / 30);
                // The sign index 0 to 11 comes from the 'Z' ayanamsa degree, counted in whole
                // 30-degree steps.
                stemp = "रास " + bto;
                Originalhash.Add(tab2, stemp);
                tab2++;

                    
                // bto3 is row 0's sTarikJ passed through the same /3 formula as above; each later
                // row is compared by its own bto6 from that formula.
                bto2 = (byte)(Convert.ToByte(DTBinaryFile.Rows[0]["sTarikJ"]) / 3);
                bto3 = (byte)((Convert.ToByte(DTBinaryFile.Rows[0]["sTarikJ"])) - bto2 + (bto2 / 4));
                stemp = "घटी1";
                for (int iCounter = 1; iCounter < DTBinaryFile.Rows.Count; iCounter++)
                {
                    bto5 = (byte)(Convert.ToByte(DTBinaryFile.Rows[iCounter]["sTarikJ"]) / 3);
                    bto6 = (byte)((Convert.ToByte(DTBinaryFile.Rows[iCounter]["sTarikJ"])) - bto5 + (bto5 / 4));
                    // When the value changes, the time is taken from the previous row's sSunSet,
                    // the last row holding the old value, and is kept only if it falls before the
                    // next sunrise. The tracked value moves on either way, so each change is seen
                    // once.
                    if (bto3 != bto6)
                    {
                        if (Sunrise1 > Convert.ToDouble(DTBinaryFile.Rows[iCounter - 1]["sSunSet"]))
                        {
                            TransitTime = Convert.ToDouble(DTBinaryFile.Rows[iCounter - 1]["sSunSet"]);
                            TransitTime = CalcSun(ref TransitTime);
                            // TransitTime goes through the ref overload of TimeStr before the out
                            // overload formats it into sstr3; the same pair handles every transit
                            // time below.
                            TimeStr(ref TransitTime);
                            TimeStr(TransitTime, out sstr3);

                            stemp += " घटी " + bto3 + ".स.";
                            stemp += sstr3;
                            stemp += "<br/>";
                        }
                        bto3 = bto6;
                    }
                }
                // Removes the whole trailing "<br/>" tag.
                if (stemp.EndsWith("<br/>"))
                {
                    stemp = stemp.Substring(0, stemp.Length - 5);
                }
                else
                {
                    // With no change before the next sunrise, the row 0 value is appended without
                    // a time.
                    bto2 = (byte)(Convert.ToByte(DTBinaryFile.Rows[0]["sTarikJ"]) / 3);
                    bto3 = (byte)((Convert.ToByte(DTBinaryFile.Rows[0]["sTarikJ"])) - bto2 + (bto2 / 4));
                    stemp += " घटी " + bto3 + ".स.";
                }
                Originalhash.Add(tab2, stemp);
                tab2++;

                //*********************************************************************************//

                bto2 = (byte)(Convert.ToByte(DTBinaryFile.Rows[0]["sTarikJ"]) / 3);
                // This is the same scan as above, but rows are compared by sTarikJ/3 alone (bto5),
                // and the tracked value is bto2.
                bto3 = (byte)((Convert.ToByte(DTBinaryFile.Rows[0]["sTarikJ"])) - bto2 + (bto2 / 4));
                stemp = "घटी 2";
                sstr3 = string.Empty;
                for (int iCounter = 1; iCounter < DTBinaryFile.Rows.Count; iCounter++)
                {
                    bto5 = (byte)(Convert.ToByte(DTBinaryFile.Rows[iCounter]["sTarikJ"]) / 3);
                    bto6 = (byte)((Convert.ToByte(DTBinaryFile.Rows[iCounter]["sTarikJ"])) - bto5 + (bto5 / 4));
                    if (bto2 != bto5)
                    {
                        if (Sunrise1 > Convert.ToDouble(DTBinaryFile.Rows[iCounter - 1]["sSunSet"]))
                        {
                            TransitTime = Convert.ToDouble(DTBinaryFile.Rows[iCounter - 1]["sSunSet"]);
                            TransitTime = CalcSun(ref TransitTime);
                            TimeStr(ref TransitTime);
                            TimeStr(TransitTime, out sstr3);
                            stemp += " घटी " + bto2 + ".स.";
                            stemp += sstr3;
                            stemp += "<br/>";
                        }
                        bto2 = bto5;
                    }
                }
                if (stemp.EndsWith("<br/>"))
                {
                    stemp = stemp.Substring(0, stemp.Length - 5);
                }
                else
                {
                    bto2 = (byte)(Convert.ToByte(DTBinaryFile.Rows[0]["sTarikJ"]) / 3);
                    stemp += " घटी " + bto2 + ".स.";
                }
                Originalhash.Add(tab2, stemp);
                tab2++;
                //*********************************************************************************//
                if (Dy > 15)
                {
                    BirthMonth = 2;
                }
                else
                {
                    BirthMonth = 1;
                }
                // Dy is still row 0's sOriginalRashii, so values of 16 and up give 2, and 15 or
                // less give 1.
                stemp = "पक्ष " + BirthMonth;
                Originalhash.Add(tab2, stemp);
                tab2++;

                // Row 0 supplied Dy, so the first row that can differ is row 1, and the [iCounter
                // - 1] reads start at row 0. The first change timed before the next sunrise clears
                // bFirst, and a later change past that bound ends the scan. If no change ever
                // falls before the bound, the current value is written once without a time.
                bool bFirst = true;
                stemp = "तिथी";
                for (int iCounter = 0; iCounter < DTBinaryFile.Rows.Count; iCounter++)
                {
                    if (Convert.ToInt32(DTBinaryFile.Rows[iCounter]["sOriginalRashii"]) != Dy)
                    {
                        if (Sunrise1 > Convert.ToDouble(DTBinaryFile.Rows[iCounter - 1]["sSunSet"]))
                        {
                            bFirst = false;
                            TransitTime = Convert.ToDouble(DTBinaryFile.Rows[iCounter - 1]["sSunSet"]);
                            TransitTime = CalcSun(ref TransitTime);
                            TimeStr(ref TransitTime);
                            TimeStr(TransitTime, out stempp);
                            // Values above 15 are folded: 20 becomes 5, and 30, which reduces to
                            // 0, is shown as 30. So 16 to 29 print as 1 to 14.
                            if (Dy > 15)
                            {
                                Dy = (int)Astronomy.Amod(Dy, 15);
                                if (Dy == 0)
                                {
                                    Dy = 30;
                                }
                            }
                            stemp = stemp + " " + Dy + ".स." + stempp;
                            stemp += "<br/>";
                        }
                        else
                        {
                            if (!bFirst)
                            {
                                break;
                            }
                            if (Dy > 15)
                            {
                                Dy = (int)Astronomy.Amod(Dy, 15);
                                if (Dy == 0)
                                {
                                    Dy = 30;
                                }
                            }
                            stemp = stemp + " " + Dy + ".स.";
                            stemp += "<br/>";
                            break;
                        }
                        // The tracked value moves to the new row's value after its interval has
                        // been written.
                        Dy = Convert.ToInt32(DTBinaryFile.Rows[iCounter]["sOriginalRashii"]);
                    }
                }
                if (stemp.EndsWith("<br/>"))
                {
                    stemp = stemp.Substring(0, stemp.Length - 5);
                }
                Originalhash.Add(tab2, stemp);
                tab2++;

                // bto1 counts whole 40/3-degree spans, and the remainder is split into quarters of
                // 10/3 degrees. A degree of 45 gives bto1 3, a remainder of 5 and a चरण of
                // floor(1.5) + 1 = 2.
                bto1 = (byte)Math.Floor(NakshatraDegree * 3 / 40);
                byte bto7 = (byte)(Math.Floor((NakshatraDegree - bto1 * 40.0 / 3) * 3 / 10) + 1);
                stemp = "चरण " + bto7;
                Originalhash.Add(tab2, stemp);
                tab2++;

                bFirst = true;
                stemp = "नक्षत्र";
                // This is the same scan as the तिथी list, run on the sWork column without folding
                // the value.
                for (int iCounter = 0; iCounter < DTBinaryFile.Rows.Count; iCounter++)
                {
                    if (Convert.ToInt32(DTBinaryFile.Rows[iCounter]["sWork"]) != strt)
                    {
                        if (Sunrise1 > Convert.ToDouble(DTBinaryFile.Rows[iCounter - 1]["sSunSet"]))
                        {
                            bFirst = false;
                            TransitTime = Convert.ToDouble(DTBinaryFile.Rows[iCounter - 1]["sSunSet"]);
                            TransitTime = CalcSun(ref TransitTime);
                            TimeStr(ref TransitTime);
                            TimeStr(TransitTime, out stempp);
                            stemp = stemp + " " + strt + ".स." + stempp;
                            stemp += "<br/>";
                        }
                        else
                        {
                            if (!bFirst)
                            {
                                break;
                            }
                            stemp = stemp + " " + strt + ".स.";
                            stemp += "<br/>";
                            break;
                        }
                        strt = Convert.ToInt32(DTBinaryFile.Rows[iCounter]["sWork"]);
                    }
                }
                if (stemp.EndsWith("<br/>"))
                {
                    stemp = stemp.Substring(0, stemp.Length - 5);
                }
                Originalhash.Add(tab2, stemp);
                tab2++;

                // Unlike the two lists above, this scan has no early stop: every change whose
                // previous sSunSet is before the next sunrise is written, and if none is, the
                // entry is the bare label.
                stemp = "योग";
                for (int iCounter = 0; iCounter < DTBinaryFile.Rows.Count; iCounter++)
                {
                    if (Convert.ToInt32(DTBinaryFile.Rows[iCounter]["Marathi"]) != strt1)
                    {
                        if (Sunrise1 > Convert.ToDouble(DTBinaryFile.Rows[iCounter - 1]["sSunSet"]))
                        {
                            TransitTime = Convert.ToDouble(DTBinaryFile.Rows[iCounter - 1]["sSunSet"]);
                            TransitTime = CalcSun(ref TransitTime);
                            TimeStr(ref TransitTime);
                            TimeStr(TransitTime, out stempp);
                            // The time is already formatted into stempp, so TransitTime is reused
                            // as the shown number. A value of 0 prints 11; 57 and up print the
                            // value less 49 (58 prints 9); and 1 to 56 print ((value - 1) mod 7) +
                            // 1, so 9 prints 2.
                            if (strt1 == 0)
                            {
                                TransitTime = 10;
                            }
                            else if (strt1 >= 57)
                            {
                                TransitTime = strt1 - 50;
                            }
                            else if (strt1 > 0 && strt1 < 57)
                            {
                                TransitTime = (strt1 - 1) % 7;
                            }
                            stemp = stemp + " " + (TransitTime + 1) + ".स." + stempp;
                            stemp += "<br/>";
                        }
                        strt1 = Convert.ToInt32(DTBinaryFile.Rows[iCounter]["Marathi"]);
                    }
                }
                if (stemp.EndsWith("<br/>"))
                {
                    stemp = stemp.Substring(0, stemp.Length - 5);
                }
                Originalhash.Add(tab2, stemp);
                tab2++;

                // A positive row 0 sAyan sets Vik1 to 2 and leaves Vik as it is. Otherwise, a Vik
                // above 12 is reduced by 12 with Vik1 set to 1 (14 becomes 2), and any other Vik
                // gets Vik1 0.
                if (Convert.ToInt32(DTBinaryFile.Rows[0]["sAyan"]) > 0)
                {
                    Vik1 = 2;
                }
                else if (Vik > 12)
                {
                    Vik = Vik - 12;
                    Vik1 = 1;
                }
                else
                {
                    Vik1 = 0;
                }
                stempp = Vik.ToString();
                stemp = "शाके " + stempp + ".स." + Vik1;
                Originalhash.Add(tab2, stemp);
                tab2++;
                stempp = dotra.ToString();
                stemp = "सौर " + stempp;
                Originalhash.Add(tab2, stemp);
                tab2++;
                // WdTime serves only as a formatter here; Sunrise and Sunset are the raw values
                // from the top of the method.
                stempp = WdTime.TimeStr(Sunrise);
                stemp = "सूर्योदय " + stempp;
                Originalhash.Add(tab2, stemp);
                tab2++;
                stempp = WdTime.TimeStr(Sunset);
                stemp = "सूर्यास्त " + stempp;
                Originalhash.Add(tab2, stemp);
                tab2++;
                TimeStr(AMakaFasli, out stempp);
                stemp = "दिनमान " + stempp;
                Originalhash.Add(tab2, stemp);
                tab2++;

                // A value other than "NA" is parsed as a time and formatted through A.Days with
                // the birth date; "NA" is shown as it is.
                if (toorSwa != "NA")
                {
                    WdTime.StrToTmType(toorSwa.ToString());
                    stempp = WdTime.TimeStr(A.Days(DallaRa.GlobalFunction.ActiveSet.DOB, WdTime));
                }
                else
                {
                    stempp = toorSwa;
                }
                stemp = "दुष्टहभ शेष " + stempp;
                Originalhash.Add(tab2, stemp);
                tab2++;

                if (toorBhuk != "NA")
                {
                    WdTime.StrToTmType(toorBhuk.ToString());
                    stempp = WdTime.TimeStr(A.Days(DallaRa.GlobalFunction.ActiveSet.DOB, WdTime));
                }
                else
                {
                    stempp = toorBhuk;
                }
                stemp = "दुष्टहभ भुक्त " + stempp;
                Originalhash.Add(tab2, stemp);
                tab2++;

                // These are the three indices derived under the 'Z' ayanamsa near the top.
                stempp = sOriginalRashi.ToString();
                stemp = "(म२) चंद्र " + stempp;
                Originalhash.Add(tab2, stemp);
                tab2++;
                stempp = sOriginalNaksh.ToString();
                stemp = "(भरणी) " + stempp;
                Originalhash.Add(tab2, stemp);
                tab2++;
                stempp = sOriginalPada.ToString();
                stemp = "गण " + stempp;
                Originalhash.Add(tab2, stemp);
                tab2++;

                // Each degree is reduced to its place within a 30-degree sign before formatting.
                // Because this overwrites MahanshaDegree and NakshatraDegree, both are recomputed
                // below.
                MahanshaDegree = Astronomy.Amod(MahanshaDegree, 30);
                TimeStr(MahanshaDegree, out stempp);
                stemp = "अयनांश " + stempp;
                Originalhash.Add(tab2, stemp);
                tab2++;
                SriLankaDegMahansih = Astronomy.Amod(SriLankaDegMahansih, 30);
                TimeStr(SriLankaDegMahansih, out stempp);
                stemp = "रवि अंश " + stempp;
                Originalhash.Add(tab2, stemp);
                tab2++;
                NakshatraDegree = Astronomy.Amod(NakshatraDegree, 30);
                TimeStr(NakshatraDegree, out stempp);
                stemp = "चंद्र अंश " + stempp;
                Originalhash.Add(tab2, stemp);
                tab2++;

                MahanshaDegree = A.CalcDegreePanchang(1, Sunrise);
                NakshatraDegree = A.CalcDegreePanchang(2, Sunrise);
                // rashicount is the sign number of the type 2 degree at sunrise; a degree of 100
                // gives 4.
                Int32 rashicount = (int)(Math.Floor((NakshatraDegree) / 30) + 1);

                // The search starts just before sunrise and targets the start of the next sign:
                // rashicount 4 aims at 120 degrees, while 12 wraps to 0 degrees.
                double rise = Sunrise - 0.00001;
                double r = (double)Astronomy.Amod(rashicount, 12f);
                double Starttransit = CalculateTransit(rise, r * 30, 2, 1);
                double stemp2 = CalcSun(ref Starttransit);


                // MonDeg is a class field, so this write is visible to other members; monRash is
                // the sign number at the next sunrise.
                MonDeg = A.CalcDegreePanchang(2, Sunrise1);
                int monRash = (int)(Math.Floor((MonDeg)/30)+1);
                
                stemp = "एकन्ह ";
                // The three checks are independent and each may add text. Rashicount 12 with
                // monRash 1 adds only the second phrase, while rashicount 11 with monRash 12 adds
                // only the third.
                if (rashicount == 10 && monRash == 11)
                {
                    TimeStr(ref stemp2);
                    TimeStr(stemp2, out stempp);
                    stemp = stemp + " " + "शुक्र रास परिवर्तन १४.१४ / " + stempp;
                }
                if (rashicount == 12 && monRash == 1)
                {
                    TimeStr(ref stemp2);
                    TimeStr(stemp2, out stempp);
                    stemp = stemp + " " + "गुरू रास बदल १४.१३ / " + stempp;
                }
                if ((rashicount >= 11 && monRash >= 11) || (rashicount == 11 && monRash == 1))
                {
                    stemp += " मल्मास कन्या ते मीन";
                }
                Originalhash.Add(tab2, stemp);
                tab2++;

                // The type 2 degree less the type 1 degree, counted in 6-degree steps, gives an
                // index from 0 to 59. The search targets the next step, wrapping 59 to 0.
                short chandravaarIndex = (short)Math.Floor(Astronomy.Amod(NakshatraDegree - MahanshaDegree, 360) / 6);

                double chandravaarvalue = Astronomy.Amod(chandravaarIndex + 1, 60);
                double StartChandro = CalculateTransit(Sunrise, chandravaarvalue * 6, 3, 1);
                double StartChandroTransit = CalcSun(ref StartChandro);
                stemp = "चंद्रवार";
                    
                // Each crossing before the next sunrise is checked. Step values 7, 14 and so on up
                // to 56 add a स time. Values 8, 15 and so on add से if no स has been written yet,
                // else ते, so a run of 7 then 8 reads स then ते, and a run starting at 8 reads से.
                // The > 5 test excludes steps 0 and 1.
                while (StartChandro < Sunrise1)
                {
                    TimeStr(ref StartChandroTransit);
                    if (chandravaarvalue % 7 == 0 && chandravaarvalue > 5)
                    {
                        TimeStr(StartChandroTransit, out stempp);
                        stemp = stemp + " " + "स " + stempp;
                    }
                    else if (chandravaarvalue % 7 == 1 && chandravaarvalue > 5)
                    {
                        TimeStr(StartChandroTransit, out stempp);
                        if (!stemp.Contains("स"))
                        {
                            stemp = stemp + " " + "से " + stempp;
                        }
                        else
                        {
                            stemp = stemp + " " + "ते " + stempp;
                        }
                    }

                    chandravaarvalue = Astronomy.Amod(chandravaarvalue + 1, 60);
                    // Each search starts from the previous crossing, so the loop moves forward
                    // until a crossing at or after Sunrise1 ends it.
                    StartChandro = CalculateTransit(StartChandro, chandravaarvalue * 6, 3, 1);
                    StartChandroTransit = CalcSun(ref StartChandro);
                }
                Originalhash.Add(tab2, stemp);
                tab2++;

                // The index runs 0 to 26 over the type 2 degree in 40/3-degree spans, and k is the
                // next span, wrapping 26 to 0. With the degree at 100, the index is 7 and the
                // first target is 8 * 40 / 3, about 106.67 degrees.
                int rupaiIndex = (short)Math.Floor(Astronomy.Amod(NakshatraDegree, 360) * 3 / 40);
                
                double m = Sunrise;
                double k = (double)Astronomy.Amod(rupaiIndex + 1, 27f);
                double Rupaitransit = CalculateTransit(m, k * 40 / 3, 2, 1);
                double Ruptransit = CalcSun(ref Rupaitransit);
                stemp = "रुपयी ";
                while (Rupaitransit < Sunrise1)
                {
                    TimeStr(ref Ruptransit);
                    // Only targets 8, 17 and 26 add a रो time, and only 1, 10 and 19 add a सु
                    // time; other crossings just advance the search.
                    if (k == 26 || k == 8 || k == 17)
                    {
                        TimeStr(Ruptransit, out stempp);
                        stemp = stemp + " " + "संशय रो " + stempp;
                    }
                    if (k == 1 || k == 10 || k == 19)
                    {
                        TimeStr(Ruptransit, out stempp);
                        stemp = stemp + " " + "संशय सु " + stempp;
                    }

                    m = Rupaitransit;
                    k = (double)Astronomy.Amod(k + 1, 27f);
                    Rupaitransit = CalculateTransit(m, k * 40 / 3, 2, 1);
                    Ruptransit = CalcSun(ref Rupaitransit);
                }

                Originalhash.Add(tab2, stemp);
                tab2++;
                #endregion

                // Keys 0 to Count-1 are read in order, which matches the Add order above.
                ReturnValue = new string[Originalhash.Count];

                for (Int32 indx = 0; indx < ReturnValue.Length; indx++)
                {
                    ReturnValue[indx] = Originalhash[indx].ToString();
                }
            }
            catch (Exception)
            {
                // The partly filled hashtable is discarded; none of the entries added before the
                // exception are returned.
                ReturnValue = new string[1];
                ReturnValue[0] = stbultemp;
            }
            #endregion
            return ReturnValue;
        }
        #endregion
        #endregion

        #endregion Original page for General

        #endregion Method
    }
}
