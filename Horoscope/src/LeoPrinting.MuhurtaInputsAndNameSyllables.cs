/*
 * Reads a packed muhurta settings string into the current location set and search options, fills
 * in country and state time-zone data, and then asks the muhurta engine for its table of candidate
 * dates. A separate path maps the leading letters of a name to a pair of sign and nakshatra names.
 * ParseInputs drives the first path: it fills activeSet from comma- and colon-separated fields,
 * may call ApplyStateData (which calls LoadCountryData), and ends in FillDates. Zone values are
 * overwritten in order: first the parsed field, then country data, then state data. GetNameIndex
 * turns the first letter into a case key and hands the letters to one Resolve helper, and each
 * helper returns a position from 1 to 108.
 */
using System;

using System.Resources; 
using System.Windows;
using System.Windows.Controls; 
using System.Windows.Ink;
using Microsoft.Win32;
using System.Windows.Xps;
using System.IO.Packaging;
using System.Windows.Threading;  
using DallaRa;
using CityDB; 
using System.Data;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    { 
        #region Methods 
        /// <summary>
        /// Expects a comma-separated string: a leading integer, then category, sub-index, latitude,
        /// longitude, zone, time correction, start date, end date, from-label index, to-label
        /// index, eight numeric option fields, and an optional '#'-joined location field. Fields up
        /// to the eight options must all be present, or indexing throws. Malformed numbers throw
        /// FormatException or OverflowException. Nothing here catches these errors.
        /// </summary>
        void ParseInputs()
        {
            // The two label lists are picked from later by fields tt[8] and tt[9], so those fields
            // must fall inside the expanded lists.
            string[] mon = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("MuToTime"), ref LanguageResources);
            string[] mm = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("MuFromTime"), ref LanguageResources);
            string timeformat = GlobalState.GetMuhurtaString();
            // If the string has no comma, IndexOf returns -1 and Substring(0, -1) throws before
            // any field is read.
            int i = Convert.ToInt32(timeformat.Substring(0, timeformat.IndexOf(",")));
             
            TmType tm = new TmType();
            tm.Hour = 12;
            tm.Minute = 0;
            tm.Second = 0;
            GlobalFunction.Lmt = 12964;
            GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;
            // Splits only the text after the first comma, so tt[0] is the second field of the
            // whole string.
            string ts = timeformat.Substring(timeformat.IndexOf(",") + 1);
            char []dp=new char[]{','};
            string[] tt = ts.Split(dp);
            
            CategoryIndex = Convert.ToInt32(tt[0]);
           
            subIndex = Convert.ToInt32(tt[1]);
             
            // Latitude is "deg:min:secD" with the direction letter glued to the seconds. For
            // "28:36:54N" this gives Deg 28, Min 36, Sec 54 and Direction 'N'. The last character
            // is always taken as the direction, so the letter must be there.
            string sstr = tt[2];
            char []dp1=new char[]{':'};
            string[] t = sstr.Split(dp1);
            
            activeSet = new SetClass();
            activeSet.Name = "";
            activeSet.Latitude.Deg = Convert.ToInt32(t[0]);
            activeSet.Latitude.Min = Convert.ToInt32(t[1]);
            activeSet.Latitude.Sec = Convert.ToInt32(t[2]
              .Substring(0, t[2].Length - 1));
            activeSet.Latitude.Direction = Convert.ToChar(t[2]
              .Substring(t[2].Length - 1, 1));
            // Longitude uses the same colon format and the same trailing direction letter.
            string slong = tt[3];
            string[] t1 = slong.Split(dp1);
            
            activeSet.Longitude.Deg = Convert.ToInt32(t1[0]);
            activeSet.Longitude.Min = Convert.ToInt32(t1[1]);
            activeSet.Longitude.Sec = Convert.ToInt32(t1[2]
              .Substring(0, t1[2].Length - 1));
            activeSet.Longitude.Direction = Convert.ToChar(t1[2]
              .Substring(t1[2].Length - 1, 1));
            // The zone value read here is provisional: when the location field exists,
            // ApplyStateData replaces it with country and possibly state data.
            string szone = tt[4];
            string[] t2 = szone.Split(dp1);
            
            activeSet.Zone.Deg = Convert.ToInt32(t2[0]);
            activeSet.Zone.Min = Convert.ToInt32(t2[1]);
            activeSet.Zone.Sec = Convert.ToInt32(t2[2]
              .Substring(0, t2[2].Length - 1));
            activeSet.Zone.Direction = Convert.ToChar(t2[2]
                .Substring(t2[2].Length - 1, 1));
            activeSet.TCor =Convert.ToDouble(tt[5]);
            StartDate.StrToDtType(tt[6]);
            EndDate.StrToDtType(tt[7]);
            dos = mm[Convert.ToInt32(tt[8])];
            tos = mon[Convert.ToInt32(tt[9])];
            activeSet.DOB.StrToDtType(tt[6]);
            activeSet.TOB.StrToTmType(GlobalState.DefaultTimeText);
            // Convert.ToSByte accepts only -128 to 127 and Convert.ToByte only 0 to 255; anything
            // outside throws OverflowException.
            pms=Convert.ToSByte(tt[10]);
            pie=Convert.ToSByte(tt[11]);
            jset.Sex = Convert.ToByte(tt[12]);
            pme=Convert.ToSByte(tt[13]);
            presult=Convert.ToSByte(tt[14]);
            lset.Sex = Convert.ToByte(tt[15]);
            ie = Convert.ToInt32(tt[16]);
            result = Convert.ToInt32(tt[17]); 
            // Country and SelectedState are rebuilt on every call, so the lookups in
            // ApplyStateData always run against fresh objects.
            Country = new Country(15026574);
            SelectedState = new StateCode();
            // The location field is optional, but when it is present its '#' split must yield at
            // least five parts (country code, state, city, district, time-correction text), or
            // indexing throws.
            if (tt.Length > 18)
            {
                string s = tt[18];
                char[] dp2 = new char[] { '#' };
                string[] dp3 = s.Split(dp2);
                activeSet.CountryCode = dp3[0];
                activeSet.State = dp3[1];
                activeSet.City = dp3[2];
                activeSet.District = dp3[3];
                activeSet.TCorString = dp3[4];
                
                string cname = Country.GetZoneOnCountryCode(dp3[0]);
                
                // Passes the stored state name and country code on, so the country and state zones
                // replace the one parsed from tt[4].
                this.ApplyStateData(activeSet.CountryCode, tt[2],tt[3], cname, activeSet.City, activeSet.State, activeSet.TCorString);
            }
            // The first call creates the engine and opens its connection. Later calls reuse both
            // and only refresh the active set and the results.
            if(muhurtaProcess==null)
            {               
                muhurtaProcess = new MuhurtaProcess();
                GlobalFunction.GetConnectionForMuhurta();
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = activeSet;
                if (Astronomy == null) Astronomy = new Astronomy();
                Astronomy.SetAstroData();
                // The engine gets the full original string, including the leading field that is
                // split off above.
                MuhurtaResult = muhurtaProcess.InitializeMuhurtaInputVariables(timeformat);
                // Mode 2 is the value handed to CallFillDates; FillDatesForPanch reads the same
                // field.
                dateMode = (byte)2;
                FillDates();
            }
            else
            {
                // This branch calls Astronomy without a null check, so it depends on Astronomy
                // existing whenever muhurtaProcess does, as the first branch ensures.
                GlobalFunction.ActiveSet = activeSet;
                Astronomy.SetAstroData();
                MuhurtaResult = muhurtaProcess.InitializeMuhurtaInputVariables(timeformat);
                dateMode = (byte)2;
                FillDates();
            }
        }

        /// <summary>
        /// Sets the country on activeSet, loads its zone and time correction, and then, if a state
        /// name is given, lets the state's data override the zone.
        /// </summary>
        private void ApplyStateData(string ccode, string latitude,string longitude, string cnm,
            string cityname, string statename, string statezone)
        {
            activeSet.CountryCode = ccode;
            activeSet.Country = Country.GetCountryOnCountryCode(ccode);
            // Must run after CountryCode is set, because LoadCountryData looks up the country by
            // activeSet.CountryCode.
            LoadCountryData();
            if (statename.Length > 0)
            {
                SelectedState.InitializeStateArray(activeSet.CountryCode, 15026574);
                string s = SelectedState.GetStateCodeOnStateName(statename);
                // An empty result from the name lookup means the value is treated as a state code
                // and swapped for its name. Otherwise the given value is kept and stored in
                // StateCode.
                if (s == "")
                {
                    statename = SelectedState.GetStateNameOnStateCode(statename);
                    activeSet.State = statename;
                }
                else activeSet.StateCode = statename;
                // The state data is fetched with activeSet.State. When called from ParseInputs,
                // this is the same value that was passed in as statename.
                string scs = SelectedState.GetStateData(activeSet.State);

                string[] sc = scs.Split('#');
                // Only data with at least two '#' parts overrides the zone; otherwise the country
                // zone and time correction stay in force.
                if (sc.Length > 1)
                {
                    activeSet.Zone.StrToLatLongType(sc[0]);
                    // Any direction other than 'W' is forced to 'E', so a state zone is always
                    // east or west.
                    if (activeSet.Zone.Direction != 'W') activeSet.Zone.Direction = 'E';
                    activeSet.StateTimeCorr = sc[1];
                }
            }
            
        }

        /// <summary>
        /// Finds the country's record by its index for activeSet.CountryCode and splits it on '#':
        /// the first part is the zone and the second the country time correction.
        /// </summary>
        void LoadCountryData()
        {
            string[] data;  string zone;
            // If the record has only one part, Zone is already updated before data[1] throws, so a
            // failure can leave activeSet half changed.
            try
            {
                string s = Country.CountryData[Country.
                    GetCountryIndexOnCountryCode(activeSet.CountryCode)].ToString();
                char[] dp = new char[] { '#' };
                data = s.Split(dp);
                
                zone=data[0];
                activeSet.Zone.StrToLatLongType(zone);
                activeSet.CountryTimeCorr = data[1];
            }
            catch (Exception ex)
            { 
                // Errors go to a message box tagged with the method label and are not rethrown, so
                // ParseInputs goes on with whatever was loaded.
                MessageBox.Show(ex.Message + " GetCountryData()");
            }
        }

        /// <summary>
        /// Replaces dateTable with the engine's dates for the current dateMode and sets the enabled
        /// state from the row count.
        /// </summary>
        void FillDates()
        {
            dateTable = muhurtaProcess.CallFillDates(dateMode);
            // With no rows the control is disabled, and ColIndex and bestTimeIndex keep their old
            // values. Only a non-empty table resets both to zero.
            if (dateTable.Rows.Count == 0) { IsDisabled = true; return; }
            else
            {
                IsDisabled = false;
                ColIndex = 0;
                bestTimeIndex = 0;
            }
        }

        /// <summary>
        /// Needs an existing dateTable, since it clears the old table's rows before replacing it. A
        /// null table throws NullReferenceException. Any other reference to the old instance sees
        /// it emptied.
        /// </summary>
        void FillDatesForPanch()
        {                
            dateTable.Rows.Clear();
            dateTable = muhurtaProcess.CallFillDatesForPanch(dateMode);
            // Unlike FillDates, it re-enables the control and resets both indexes even when the
            // new table is empty.
            IsDisabled = false;
            ColIndex = 0;
            bestTimeIndex = 0;
        }
       
        #endregion methods end

        #region Hello
        /// <summary>
        /// Maps a name to a zero-based position ok and a text dayno of the form "sign +
        /// DateSeparator + nakshatra".
        /// </summary>
        private void GetNameIndex(string dayplanet, 
            ref string dayno, out int ok)
        {
            string str1, str2, str3; int ind = 0;

            // An empty name yields index 0, the same output as a name whose helper returns 1.
            if (dayplanet.Length == 0)
            {
                dayno = SignNames[0] + DateSeparator + NakshatraNames2[0];
                ok = ind;
                return;
            }
            // Upper-casing first lets the helpers match only upper-case prefixes.
            dayplanet = dayplanet.ToUpper();
            str1 = dayplanet.Substring(0, 1);
            string dix = " "; 
            // The two-letter prefix is taken only when the name is longer than two letters, and
            // the three-letter prefix only when it is longer than three; otherwise a single space
            // stands in.
            if (dayplanet.Length > 2)
                str2 = dayplanet.Substring(0, 2);
            else str2 = dix;
            string diy = " ";
            if (dayplanet.Length > 3)
                str3 = dayplanet.Substring(0, 3);
            else str3 = diy;

            // Implicit char-to-int conversion gives the code point, for example 'K' = 75.
            ind = Convert.ToChar(str1);

            // Letters A to Z map to keys 2110 through 2360 in steps of ten: 'A' gives (65 - 64) *
            // 10 + 2100 = 2110, and 'K' gives 2210.
            ind = (ind - 64) * 10 + 2100;
            switch (ind)
            {
                case 2110: ind = ResolveSyllableVowelI(str1); break;
                case 2120: ind = ResolveSyllableHaGroup(str2, str3); break;
                case 2130: ind = ResolveSyllableHuGroup(str2, str3); break;
                case 2140: ind = ResolveSyllableVowelGroupA(str1, str2); break;
                case 2150: ind = ResolveEndingE(str1); break;
                case 2160: ind = ResolveConstant79(); break;
                case 2170: ind = ResolveSyllableVowelGroupB(str1, str2); break;
                case 2180: ind = ResolveSyllableVowelGroupC(str1, str2); break;
                case 2190: ind = ResolveConstant10(); break;
                case 2200: ind = ResolveSyllableVowelGroupD(str1, str2); break;
                // The K helper reads the letters after the K: the second letter, then two and three
                // letters from there.
                case 2210: ind = ResolveSyllableVowelGroupE(dayplanet.Length > 1 ? dayplanet.Substring(1, 1) : dix, dayplanet.Length > 2 ? dayplanet.Substring(1, 2) : dix, dayplanet.Length > 3 ? dayplanet.Substring(1, 3) : diy); break;
                case 2220: ind = ResolveSyllableVowelGroupF(str1, str2); break;
                case 2230: ind = ResolveSyllableVowelGroupG(str1, str2); break;
                case 2240: ind = ResolveSyllableVowelGroupH(str1, str2); break;
                case 2250: ind = ResolveEndingU(str1); break;
                case 2260: ind = ResolveSyllableVowelGroupJ(str1, str2); break;
                case 2270: ind = ResolveSyllableVowelGroupK(str1, str2); break;
                case 2280: ind = ResolveSyllableVowelGroupL(str1, str2); break;
                case 2290: ind = ResolveSyllableVowelGroupM(str1, str2); break;
                case 2300: ind = ResolveSyllableVowelGroupN(str1, str2); break;
                case 2310: ind = ResolveConstant11(); break;
                case 2320: ind = ResolveSyllableVowelGroupO(str1, str2); break;
                case 2330: ind = ResolveSyllableVowelGroupP(str1, str2); break;
                case 2340: ind = ResolveConstant103(); break;
                case 2350: ind = ResolveSyllableVowelGroupQ(str1, str2); break;
                case 2360: ind = ResolveSyllableVowelGroupR(str1, str2); break;
                case 2370: ind = ResolveConstant24(); break;
                case 2380: ind = ResolveSyllableVowelGroupS(str1, str2); break;
                case 2390: ind = ResolveConstant51(str1, str2); break;
                case 2400: ind = ResolveConstant50(str1, str2); break;
                case 2410: ind = ResolveSyllableVowelGroupT(str1, str2); break;
                case 2420: ind = ResolveConstant104(str1, str2); break;
            }
            // Helper results from 1 to 108 become zero-based 0 to 107.
            ind = ind - 1;
            ok = ind;
           
             
            // Flooring by 9 and by 4 splits 108 positions into 12 signs of 9 and 27 nakshatras of
            // 4. For "KIRAN", K passes "I" to its helper, which returns 20, so ind is 19, the sign
            // index is (19 - 1) / 9 = 2 and the nakshatra index is (19 - 3) / 4 = 4.
            dayno = SignNames[(ind - (ind % 9)) / 9].ToString() 
                +DateSeparator +NakshatraNames2[(ind- (ind % 4)) / 4].ToString();
        }
        #endregion helfunction
        #region Query programs

        /// <summary>
        /// Returns 12 for I, E or Y, 13 for U, and 9 for anything else.
        /// </summary>
        private int ResolveSyllableVowelI(string val)
        {
            string str1 = val;
            switch (str1)
            {
                case "I":
                case "E":
                case "Y": return 12;
                case "U": return 13;
                default: return 9;
            }
        }
        /// <summary>
        /// Matches two-letter H prefixes. HEE takes the HI value 76 and HOO the HU value 77. The
        /// three-letter HAI and HAU share the HE value 81 and the HO value 82. Everything else
        /// falls to 75.
        /// </summary>
        private int ResolveSyllableHaGroup(string str1, string str2)
        {
            string str = str1;
            switch (str)
            {
                case "HI": return 76;
                case "HU": return 77;
                case "HO":
                    if (str2 == "HOO") return 77;
                    else return 82;
                case "HE":
                    if (str2 == "HEE") return 76;
                    return 81;
                default:
                    if (str2 == "HAI") return 81;
                    else if (str2 == "HAU") return 82;
                    else return 75;
            }
        }

        /// <summary>
        /// Same folding as the H-prefix helper above, with other values: HI and HEE give 108, HU
        /// and HOO give 1, HE and HAI give 2, HO and HAU give 3, and the rest gives 107.
        /// </summary>
        private int ResolveSyllableHuGroup(string str1, string str2)
        {
            string str = str1;
            switch (str)
            {
                case "HI": return 108;
                case "HE":
                    if (str2 == "HEE") return 108;
                    return 2; 
                case "HU": return 1;
                case "HO":
                    if (str2 == "HOO") return 1;
                    else return 3;
                default:
                    if (str2 == "HAI") return 2;
                    else if (str2 == "HAU") return 3;
                    else return 107;
            }
        }

        private int ResolveSyllableVowelGroupA(string str1, string str2)
        {

            string str = str1;
            switch (str)
            {
                case "H": return 80;
                case "I": return 33;
                case "E":
                    if (str2 == "EE") return 33;
                    return 35; 
                case "U": return 34;
                case "O":
                    if (str2 == "OO") return 34;
                    return 36;
                
                default:
                    if (str2 == "AI") return 35;
                    else if (str2 == "AU") return 36;
                    else return 32; 
            }
        }

        /// <summary>
        /// Returns 10 only for an exact "E", and 12 otherwise.
        /// </summary>
        private int ResolveEndingE(string str1)
        {
            string str = str1;
            if (str == "E") return 10;
            else return 12;
        }
        private int ResolveConstant79()
        {
            return 79;
        }

        /// <summary>
        /// Uses the same vowel folding as group A: EE to I (90), OO to U (91), AI to E (92), AU to
        /// O (93). H gives 22, and the base is 89.
        /// </summary>
        private int ResolveSyllableVowelGroupB(string str1, string str2)
        {
            string str = str1;
            switch (str)
            {
                case "H": return 22;
                case "I": return 90;
                case "E":
                    if (str2 == "EE") return 90;
                    return 92; 
                case "U": return 91;
                case "O":
                    if (str2 == "OO") return 91;
                    return 93;
                default:
                    if (str2 == "AI") return 92;
                    else if (str2 == "AU") return 93;
                    else return 89; 
            }
        }
        private int ResolveSyllableVowelGroupC(string str1, string str2)
        {
            string str = str1;
            switch (str)
            {
                case "I": return 28;
                case "E":
                    if (str2 == "EE") return 28;
                    return 30;  
                case "U": return 29;
                case "O":
                    if (str2 == "OO") return 29;
                    return 31;
                default:
                    if (str2 == "AI") return 30;
                    else if (str2 == "AU") return 32;
                    else return 27; 
            }
        }

        private int ResolveConstant10()
        {
            return 10;
        }

        private int ResolveSyllableVowelGroupD(string str1, string str2)
        {
            string str = str1;
            switch (str)
            {
                case "H": return 103;
                case "I": return 84;
                case "E":
                    if (str2 == "EE") return 84;
                    else return 83;  
                default:
                    return 83; 
            }
        }

        private int ResolveSyllableVowelGroupE(string str1, string str2, string str3)
        {
            string str = str1;
            switch (str)
            {
                case "O":
                    if (str2 == "OO")
                        return 21;
                    else return 26;
                case "I": return 20;
                case "U": return 21;
                case "H":
                    if (str2 == "HI") { return 85; }
                    else if (str2 == "HU") { return 86; }
                    else if (str2 == "HE")
                    {
                        if (str3 == "HEE") { return 85; }
                        else return 87;
                    }
                    else if (str2 == "HO")
                    {
                        if (str3 == "HOO") { return 86; }
                        else return 88;
                    }
                    else return 85;
                case "E":
                    if (str2 == "EE")
                        return 20;
                    else return 25;
                default:
                    if (str2 == "AI") { return 25; }
                    else if (str2 == "AU") { return 26; }
                    else if (str3 == "HAI") { return 87; }
                    else if (str3 == "HAU") { return 88; }
                    else return 19; 
            }
        }
        private int ResolveSyllableVowelGroupF(string str1, string str2)
        {
            string str = str1;
            switch (str)
            {
                case "I": return 5;
                case "U": return 6;
                case "E":
                    if (str2 == "EE")
                        return 5;
                    return 7;
                case "O":
                    if (str2 == "OO")
                        return 6;
                    return 8;
                default:
                    if (str2 == "AI") { return 7; }
                    else if (str2 == "AU") { return 8; }
                    else return 4; 
            }
        }

        private int ResolveSyllableVowelGroupG(string str1, string str2)
        {
            string str = str1;
            switch (str)
            {
                case "I": return 38;
                case "U": return 39;
                case "E":
                    if (str2 == "EE")
                        return 38;
                    return 40;
                case "O":
                    if (str1 == "OO")
                        return 39;
                    return 41;
                default:
                    if (str2 == "AI") { return 40; }
                    else if (str2 == "AU") { return 41; }
                    else return 37; 
            }
        }
        private int ResolveSyllableVowelGroupH(string str1, string str2)
        {
            string str = str1;
            switch (str)
            {
                case "I": return 66;
                case "U": return 67;
                case "E":
                    if (str2 == "EE")
                        return 66;
                    return 68;
                case "O":
                    if (str2 == "OO")
                        return 67;
                    return 69;
                default:
                    if (str2 == "AI") { return 68; }
                    else if (str2 == "AU") { return 69; }
                    else return 65; 
            }
        }
        /// <summary>
        /// Returns 11 only for an exact "U", and 13 otherwise.
        /// </summary>
        private int ResolveEndingU(string str1)
        {
            string str = str1;
            if (str == "U") return 11;
            else return 13; 
        }

        private int ResolveSyllableVowelGroupJ(string str1, string str2)
        {
            string str = str1;
            switch (str)
            {
                case "H": return 79;
                case "I": return 48;
                case "U": return 49;
                case "E":
                    if (str2 == "EE")
                        return 48;
                    return 53;
                case "O":
                    if (str2 == "OO")
                        return 49;
                    return 54;
                default:
                    if (str2 == "AI") { return 53; }
                    else if (str2 == "AU") { return 54; }
                    else return 47; 
            }
        }
        
        /// <summary>
        /// Uses the vowel values of the K helper without the aspirated branch. A U followed by O
        /// gives 26, the same as O and AU.
        /// </summary>
        private int ResolveSyllableVowelGroupK(string str1, string str2)
        {
            string str = str1;
            switch (str)
            {
                case "I": return 20;
                case "E":
                    if (str2 == "EE")
                        return 20;
                    return 25;
                case "U":
                    if (str2 == "UO") return 26; 
                    else return 21;
                case "O":
                    if (str2 == "OO")
                        return 21;
                    else return 26; 
                default:
                    if (str2 == "AI") { return 25; }
                    else if (str2 == "AU") { return 26; }
                    else return 19; 
            }
        }
        private int ResolveSyllableVowelGroupL(string str1, string str2)
        {
            string str = str1;
            switch (str)
            {
                case "I": return 56;
                case "E":
                    if (str2 == "EE")
                        return 56;
                    return 58;
                case "U": return 57;
                case "O":
                    if (str2 == "OO")
                        return 57;
                    return 59;
                default:
                    if (str2 == "AI") { return 58; }
                    else if (str2 == "AU") { return 59; }
                    else return 55; 
            }
        }
        /// <summary>
        /// H gives 50. The vowel folding gives 95 to 98 for I, U, E and O, and the base is 94.
        /// </summary>
        private int ResolveSyllableVowelGroupM(string str1, string str2)
        {
            string str = str1;
            switch (str)
            {
                case "H": return 50;
                case "I": return 95;
                case "E":
                    if (str2 == "EE") return 95;
                    return 97;
                case "U": return 96;
                case "O":
                    if (str2 == "OO") return 96;
                    return 98;
                default:
                    if (str2 == "AI") { return 97; }
                    else if (str2 == "AU") { return 98; }
                    else return 94; 
            }
        }
        private int ResolveSyllableVowelGroupN(string str1, string str2)
        {
            string str = str1;
            switch (str)
            {
                case "H": return 52;
                case "I": return 43;
                case "U": return 44;
                case "E":
                    if (str2 == "EE")
                        return 43;
                    return 45;
                case "O":
                    if (str2 == "OO")
                        return 44;
                    return 46;
                default:
                    if (str2 == "AI") { return 45; }
                    else if (str2 == "AU") { return 46; }
                    else return 42; 
            }
        }
        private int ResolveConstant11()
        {
            return 11;
        }

        private int ResolveSyllableVowelGroupO(string str1, string str2)
        {
            string str = str1;
            switch (str)
            {
                case "I": return 15;
                case "E":
                    if (str2 == "EE") return 15;
                    return 17;
                case "U": return 16;
                case "O":
                    if (str2 == "OO") return 16;
                    return 18;
                default:
                    if (str2 == "AI") { return 17; }
                    else if (str2 == "AU") { return 18; }
                    else return 14; 
            }
        }
        /// <summary>
        /// Holds exactly the same table as ResolveSyllableVowelGroupO, so both case keys give
        /// identical results.
        /// </summary>
        private int ResolveSyllableVowelGroupP(string str1, string str2)
        {
            string str = str1;
            switch (str)
            {
                case "I": return 15;
                case "E":
                    if (str2 == "EE") return 15;
                    return 17;
                case "U": return 16;
                case "O":
                    if (str2 == "OO") return 16;
                    return 18;
                default:
                    if (str2 == "AI") { return 17; }
                    else if (str2 == "AU") { return 18; }
                    else return 14; 
            }
        }
        private int ResolveConstant103()
        {
            return 103;
        }

        private int ResolveSyllableVowelGroupQ(string str1, string str2)
        {
            string str = str1;
            switch (str)
            {
                case "I": return 71;
                case "E":
                    if (str2 == "EE") return 71;
                    return 73;
                case "U": return 72;
                case "O":
                    if (str2 == "OO") return 72;
                    return 74;
                default:
                    if (str2 == "AI") { return 73; }
                    else if (str2 == "AU") { return 74; }
                    else return 70; 
            }
        }
        private int ResolveSyllableVowelGroupR(string str1, string str2)
        {
            string str = str1;
            switch (str)
            {
                case "H": return 103;
                case "I": return 84;
                default:
                    if (str2 == "EE") { return 84; }
                    else return 83;
            }
        }
        private int ResolveConstant24()
        {
            return 24;
        }
        private int ResolveSyllableVowelGroupS(string str1, string str2)
        {
            string str = str1;
            switch (str)
            {
                case "H": return 78;
                case "I": return 100;
                case "U": return 101;
                case "E":
                    if (str2 == "EE") return 100;
                    return 105;
                case "O":
                    if (str2 == "OO") return 101;
                    return 106;
                default:
                    if (str2 == "AI") { return 105; }
                    else if (str2 == "AU") { return 106; }
                    else return 96; 
            }
        }
        /// <summary>
        /// Ignores both arguments and always returns 51.
        /// </summary>
        private int ResolveConstant51(string str1, string str2)
        {
           
            return 51;
        }
        /// <summary>
        /// Ignores both arguments and always returns 50.
        /// </summary>
        private int ResolveConstant50(string str1, string str2)
        {
            return 50;
        }
        private int ResolveSyllableVowelGroupT(string str1, string str2)
        {
            string str = str1;
            switch (str)
            {
                case "H": return 102;
                case "I": return 61;
                case "U": return 62;
                case "E":
                    if (str2 == "EE") return 61;
                    return 63;
                case "O":
                    if (str2 == "OO") return 62;
                    return 64;
                default:
                    if (str2 == "AI") { return 63; }
                    else if (str2 == "AU") { return 64; }
                    else return 60; 
            }
        }
        /// <summary>
        /// Ignores both arguments and always returns 104.
        /// </summary>
        private int ResolveConstant104(string str1, string str2)
        {
            return 104; 
        }
        #endregion query end    

    }
   
}
