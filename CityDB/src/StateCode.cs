/*
 * Keeps the state tables for one country at a time: four parallel string arrays holding display
 * names, two code forms and a data string made of a longitude and a region key. The constructor
 * fills the list of accepted country keys. InitializeStateArray, when given the expected gate
 * value, replaces all four tables with the chosen country's set; an unrecognised key gets
 * one-element placeholder tables instead. Each lookup then scans one table for the first exact,
 * case-sensitive match and returns the entry at the same index in another table, or a fixed
 * default when nothing matches. Results depend on the country most recently loaded, because every
 * lookup reads these shared fields.
 */
namespace CityDB
{
	using System;
	using System.Collections;

	/// <summary>
	/// Summary description for StateCode.
	/// </summary>
	public class StateCode
	{
		/// <summary>
		/// stateNames, stateCodes, stateCodes2 and stateData are parallel: index i in each refers
		/// to the same state. Any edit to one country's list must add or remove the same position
		/// in all four.
		/// </summary>
		string[] stateNames = null;
		/// <summary>
		/// Searched by GetStateNameOnStateCode and returned by GetStateCodeOnStateName and
		/// GetStateCode.
		/// </summary>
		string[] stateCodes = null;
		/// <summary>
		/// Searched by GetTCorCodeOnStateCode, GetStateNameOnStateCode2 and
		/// GetStateCode4OnStateCode2. For USA it holds the same values as stateCodes; for other
		/// countries the two forms differ.
		/// </summary>
		string[] stateCodes2 = null;
		/// <summary>
		/// This class only returns these strings and never parses them, so it does not check the
		/// longitude or key format.
		/// </summary>
		string[] stateData = null;

        /// <summary>
        /// CountryCode and CountryCode2 are parallel lists: the same index gives the same country
        /// in both. Only the CountryCode forms are the keys that InitializeStateArray accepts.
        /// </summary>
        public ArrayList CountryCode = new ArrayList();
		public ArrayList CountryCode2 = new ArrayList();

		/// <summary>
		/// Both lists gain entries in the same order, so index i pairs a key with its two-letter
		/// form. For example, "Can." at index 1 pairs with "CA". No state table is filled here.
		/// </summary>
		public StateCode()
		{
			// A new country must be added to both lists in one step, or every later pairing shifts
			// by one.
			CountryCode.Add("Astr");
			CountryCode2.Add("AU");

			CountryCode.Add("Can.");
			CountryCode2.Add("CA");

			CountryCode.Add("Droc");
			CountryCode2.Add("CD");

			CountryCode.Add("F.S.");
			CountryCode2.Add("FM");

			CountryCode.Add("Ind.");
			CountryCode2.Add("IN");

			CountryCode.Add("Indo");
			CountryCode2.Add("ID");

			CountryCode.Add("Rus.");
			CountryCode2.Add("RU");

			CountryCode.Add("USA");
			CountryCode2.Add("US");
		}
		/*.....................................*/
		public void InitializeStateArray(String MyCountryCode, int Lmt1)
		{
			// Any value other than 15026574 returns at once and leaves all four tables as they
			// were, which is null if no country was ever loaded; every lookup below then throws
			// NullReferenceException.
			if(Lmt1 != 15026574)
			return;

			// C# string == compares by value, so the caller's string need not be interned to
			// match.
			if((MyCountryCode == string.Intern("Astr")))
			{
             // Index 0 is always the "Any State" entry, with "" in the three other tables, so a
             // lookup by "" lands on it.
             string[] names= {
                    "Any State","Australian Capital Territory", "Christmas Island",
					"Lord Howe Island", 
					"New South Wales",  "Northern Territory", "Queensland", 
					"South Australia", "Tasmania" , "Victoria","Western Australia"};
              stateNames = names;

             // The first code form can differ from the second, so GetStateCode4OnStateCode2("QLD")
             // finds index 6 and returns "QLAND".
             string[] codes= { "" , "CTR", "CHI" , "LHI",              "NSW","NTR",               "QLAND","SAUS", "TASM", "VICT","WAUS" };
			 stateCodes = codes;

            string[] codes2= { "" , "ACT", "CX" , "LI",            "NSW","NT",               "QLD","SA", "TAS", "VIC","WA" };
            stateCodes2 = codes2;

             // Each entry is a longitude, with optional minutes after ':', then '#' and a region
             // key. For example, "157:30E#LHI001" is 157°30' east, key LHI001.
             string[] data= {"", "150:00E#CTR001" , "105E#CHI001","157:30E#LHI001" , 
				  "150:00E#NSW001" , "142:30E#NTR001", 
				  "150:00E#QLND01" , "142:30E#SAUS01", "150:00E#TASM01" , "150:00E#VICT01", "120:00E#WAUS01"	};
                 stateData = data;

				     // Each country block returns at once so that the fallback at the end of the
				     // method does not overwrite the tables just set.
				     return;
			}

			if((MyCountryCode == string.Intern("Can.")))
			{
                string[] names= {"Any State","Alberta", "British Columbia",
					"Manitoba" , "New Brunswick", "NewfoundLand",
					"Northwest Terr", "Nova Scotia", "Nunavut", "Ontario",
					"Pr. Edward Is.",  "Quebec", "Saskatchewan", "Yukon Terr."};
                stateNames = names;

                 string[] codes= {"",  "Alta", "B.C."	,
					 "Man."  , "N.B."	, "Nfld",
		  			"NWT." , "N.S."	, "Nuvt", "Ont." ,
					"P.E." , "Que." 	, "Sask", "Y.T."	};
                stateCodes = codes;

                 string[] codes2= {"",   "AB", "BC",
					"MB" ,"NB", "NL",
					"NT", "NS", "NU","ON",
					"PE" , "QC", "SK",  "YT"};
                stateCodes2 = codes2;

                     string[] data= {"", "105W#ALB001","120W#BC0001",
					"90W#MAN001","60W#NB0001","52:30W#NF0001",
					"105W#NT0001","60W#NS0001","75W#NU0001",
					"75W#ON0001","60W#PE0001","75W#QU0001",
					"105W#SAS001","120W#YU0001"};
                 stateData = data;

				     return;
			}

			if((MyCountryCode == string.Intern("Droc")))
			{
               string[] names= {"Any State","Bandundu", "Bas-Congo", "Equateur",
					"Kasai-Occidental", "Kasai-Oriental", "Katanga", 
					"Kinshasa", "Maniema", "Nord-Kivu", "Orientale", "Sud-Kivu"};
                stateNames = names;

                string[] codes= {"", "BN.", "BC." ,"EQ." ,
					"KW." , "KE.","KA.",
		  			"KN.","MA.", "NK." ,
					"OR."	, "SK."	};
                stateCodes = codes;

				// Here the second code form is a spelled-out name that differs from stateNames.
				// GetStateNameOnStateCode2("Bas Congo") returns "Bas-Congo", while a lookup by
				// "Bas-Congo" in this table finds nothing.
				string[] codes2= {"",  "Bandundu", "Bas Congo",
					"Equator"  ,
					"Kasai Occidental"	, "Kasai Oriental" , "Katanga",
		  			"Kinshasa" , "Maniema", "North-Kivu", "Orientale",
					"South-Kivu"	};
                stateCodes2 = codes2;

				// Several provinces share one entry here, so a region key does not identify a
				// single province.
				string[] data= {"",  "15E#WEA001",
					"15E#WEA001",
					"15E#WEA001"  ,
					"30E#CEA001"	, "30E#CEA001" , "30E#CEA001",
		  			"15E#WEA001"	, "30E#CEA001", "30E#CEA001", "30E#CEA001",
					"30E#CEA001"	};
                stateData = data;

				     return;
			}

			if((MyCountryCode == string.Intern("F.S.")))
			{ string[] names= {"Any State", "Chuuk", "Kosrae", "Pohnpei", "Yap" };
                stateNames = names;

				 // Past index 0, names and both code tables hold identical strings, so "Yap"
				 // resolves to index 4 by any lookup.
				 string[] codes= {"" , "Chuuk", "Kosrae", "Pohnpei", "Yap" };
                 stateCodes = codes;

					      string[] codes2= {"" , "Chuuk", "Kosrae", "Pohnpei", "Yap" };
                      stateCodes2 = codes2;

					      string[] data= {"" , "150E#CHUK01", "165E#KOSR01", "165E#POHN01", "150E#YAP001" };
                       stateData = data;

				     return;
			}

			if((MyCountryCode == string.Intern("Ind.")))
			{
               string[] names= { "Any State",
					"Andaman and Nicobar Islands",
					"Andhra Pradesh" ,
					"Arunachal Pradesh" ,
					"Assam" ,
					"Bihar" ,
					"Chandigarh" ,
					"Chhattisgarh" ,
					"Dadra and Nagar Haveli" ,
					"Daman and Diu" ,
					"Delhi" ,
					"Goa" ,
					"Gujarat" ,
					"Himachal Pradesh" ,
					"Haryana" ,
					"J & K" ,
					"Jharkhand" ,
					"Karnataka" ,
					"Kerala" ,
					"Lakshadweep" ,
					"Madhya Pradesh" ,
					"Maharashtra" ,
					"Manipur" ,
					"Meghalaya" ,
					"Mizoram" ,
					"Nagaland" ,
					"Odisha" ,
					"Puducherry" ,
					"Punjab" ,
					"Rajasthan" ,
					"Sikkim" ,
					"Tamil Nadu" ,
					"Telangana" ,
					"Tripura" ,
					"Uttar Pradesh" ,
					"Uttarakhand" ,
					"West Bengal" };
                stateNames = names;

                string[] codes= { "" ,
					"A&N." ,
					"A.P.",
					"Aru.",
					"Ass.",
					"Bih.",
					"Chd.",
					"Chh.",
					"D&N.",
					"D&D.",
					"Del.",
					"Goa." ,
					"Guj.",
					"H.P.",
					"Har.",
					"J&K.",
					"Jha.",
					"Kar.",
					"Ker.",
					"Lak.",
					"M.P.",
					"Mah.",
					"Man.",
					"Meg.",
					"Miz.",
					"Nag.",
					"Ori.",
					"Pon.",
					"Pun.",
					"Raj.",
					"Sik.",
					"T.N.",
					"Tel.",
					"Tri.",
					"U.P.",
					"Utr.",
					"W.B." };
                stateCodes = codes;

             string[] codes2= {"",
					"AN",
					"AP",
					"AR",
					"AS",
					"BR",
					"CH",
					"CT",
					"DN",
					"DD",
					"DL",
					"GA",
					"GJ",
					"HP",
					"HR",
					"JK",
					"JH" ,
					"KA" ,
					"KL" ,
					"LD",
					"MP",
					"MH",
					"MN" ,
					"ML",
					"MZ",
					"NL",
					"OD",
					"PY",
					"PB",
					"RJ",
					"SK",
					"TN",
					"TS",
					"TR",
					"UP",
					"UT",
					"WB" };
                stateCodes2 = codes2;

				// Every state except the last shares one entry.
				string[] data= {"",  "82:30E#IND001" ,"82:30E#IND001" ,
					"82:30E#IND001" ,"82:30E#IND001" ,"82:30E#IND001" ,
					"82:30E#IND001" ,"82:30E#IND001" ,"82:30E#IND001" ,
					"82:30E#IND001" ,"82:30E#IND001" ,"82:30E#IND001" ,
					"82:30E#IND001" ,"82:30E#IND001" ,"82:30E#IND001" ,
					"82:30E#IND001" ,"82:30E#IND001" ,"82:30E#IND001" ,
					"82:30E#IND001" ,"82:30E#IND001" ,"82:30E#IND001" ,
					"82:30E#IND001" ,"82:30E#IND001" ,"82:30E#IND001" ,
					"82:30E#IND001" ,"82:30E#IND001" ,"82:30E#IND001" ,
					"82:30E#IND001" ,"82:30E#IND001" ,"82:30E#IND001" ,
					"82:30E#IND001" ,"82:30E#IND001" ,"82:30E#IND001" ,
					"82:30E#IND001" ,"82:30E#IND001" ,"82:30E#IND001" ,
					"82:30E#IND002" };
                 stateData = data;

				     return;
			}

			if((MyCountryCode == string.Intern("Indo")))
			{
              string[] names= {"Any State", "Indonesia Central", "Indonesia Eastern",  "Indonesia Western"};
                stateNames = names;

				 // Lookups by the first code form turn "Indo W" into "Indonesia Western" at index
				 // 3.
				 string[] codes= { "" , "Indo C", "Indo E",     "Indo W"};
                 stateCodes = codes;

				 string[] codes2= { "" , "Indonesia Central", "Indonesia Eastern",     "Indonesia Western"};
                 stateCodes2 = codes2;

				 string[] data= {"" , "120E#INC001", "135E#INE001",     "105E#INW001"};
                 stateData = data;

				     return;
			}

			if((MyCountryCode == string.Intern("Rus.")))
			{ string[] names= {"Any State", "Irkutsk", "Kaliningrad", "Krasnoyarsk",
					"Magadan", "Moscow", "Omsk",     "Vladimir", "Yakutsk",
					"Yekaterinburg"};
                stateNames = names;

                string[] codes= {"", "Irku.", "Kalin.", "Kras.",
					"Maga.", "Mos.", "Omsk",     "Vlad.", "Yaku.",
					"Yeka."};
                stateCodes = codes;

                string[] codes2= {"", "IK", "KN", "KX",
					"MG", "MC", "OM",     "VL", "YK",
					"YE"};
                stateCodes2 = codes2;

                string[] data= {"", "135E#IRK001", "45E#KAL001", "120E#KRA001",                    
					"180E#MAG001",                     "60E#MOS001",                     "105E#OMS001",  "165E#VLA001",
					"150E#YAK001",                     "90E#YEK001"};
                stateData = data;

				     return;
			}

			if((MyCountryCode == string.Intern("USA")))
			{ string[] names= {"Any State","Alabama", "Alaska", "Arizona",
					"Arkansas", "California", "Colorado", "Connecticut", "Delaware",
					"Dist. of Col.", "Florida", "Georgia", "Hawaii", "Idaho",
					"Illinois", "Indiana", "Iowa", "Kansas", "Kentucky",
					"Louisiana", "Maine", "Maryland", "Massachusetts", "Michigan",
					"Minnesota", "Mississippi", "Missouri", "Montana", "Nebraska",
					"Nevada", "New Hampshire", "New Jersey", "New Mexico",
					"New York", "North Carolina", "North Dakota", "Ohio", "Oklahoma",
					"Oregon", "Pennsylvania", "Puerto Rico", "Rhode Island",
					"S. Carolina", "South Dakota", "Tennessee", "Texas",
					"Utah", "Vermont", "Virginia", "Washington",
					"West Virginia", "Wisconsin", "Wyoming"};
                stateNames = names;

                string[] codes= {"", "AL",  "AK", "AZ",
					"AR",	"CA", "CO", "CT", "DE",
					"DC", "FL", "GA", "HI", "ID",
					"IL", "IN", "IA", "KS", "KY",
					"LA", "ME", "MD", "MA", "MI",
					"MN", "MS", "MO", "MT", "NE",
					"NV", "NH", "NJ", "NM",
					"NY", "NC", "ND", "OH", "OK",
					"OR", "PA", "PR", "RI",
					"SC", "SD", "TN", "TX",
					"UT", "VT", "VA", "WA",
					"WV", "WI", "WY"};
                stateCodes = codes;

                string[] codes2= {"",  "AL",  "AK", "AZ",
					"AR" , "CA", "CO", "CT", "DE",
					"DC", "FL", "GA", "HI", "ID",
					"IL", "IN", "IA", "KS", "KY",
					"LA", "ME", "MD", "MA", "MI",
					"MN", "MS", "MO", "MT", "NE",
					"NV", "NH", "NJ", "NM",
					"NY", "NC", "ND", "OH", "OK",
					"OR", "PA", "PR", "RI",
					"SC", "SD", "TN", "TX",
					"UT", "VT", "VA", "WA",
					"WV", "WI", "WY"};
                stateCodes2 = codes2;

                // Region key suffixes do not follow one pattern ("IA0002" beside "AL0001", and
                // "QLND01" for code "QLAND"), so a key cannot be built from a state code and must
                // come from this table.
                string[] data= {"",  "90W#AL0001", "150W#AK0001", "120W#AZ0001",
					"90W#AR0001", "120W#CA0001", "105W#CO0001", "75W#CT0001", "75W#DE0001",
					"75W#DC0001", "75W#FL0001", "75W#GA0001", "150W#HI0001", "105W#ID0001",
					"90W#IL0001", "75W#IN0001", "90W#IA0002", "90W#KS0001", "75W#KY0001",
					"90W#LA0001", "75W#ME0001", "75W#MD0001", "75W#MA0001", "75W#MI0001",
					"90W#MN0001", "90W#MS0001", "90W#MO0001", "105W#MT0001", "90W#NE0001",
					"105W#NV0001", "75W#NH0001", "75W#NJ0001", "105W#NM0001",
					"75W#NY0001", "75W#NC0001", "90W#ND0001", "75W#OH0001", "90W#OK0001",
					"120W#OR0001", "75W#PA0001", "60W#PR0001", "75W#RI0001",
					"75W#SC0001", "105W#SD0001", "90W#TN0001", "105W#TX0001",
					"105W#UT0001", "75W#VT0001", "75W#VA0001", "120W#WA0001", "75W#WV0001",
					"90W#WI0001", "105W#WY0001"};
                 stateData = data;

				     return;
			}

               // An unknown country code leaves one-element tables holding only "". Name lookups
               // then return "" and position lookups return 0, the same results as for "Any
               // State".
               string[] emptyNames= {""}; 
               stateNames = emptyNames;

                string[] emptyCodes= {""}; 
                stateCodes = emptyCodes;

                string[] emptyCodes2= {""}; 
                stateCodes2 = emptyCodes2;
                string[] emptyData= {""}; 
                stateData = emptyData;
			return;
		}
		/*.....................................*/
		/// <returns>String[]</returns>
		public string[] GetStateName(String MyCountryCode)
		{
			// Returns the table from the most recent successful InitializeStateArray as a
			// reference to the stored array. Writing into the returned array changes what every
			// later lookup sees.
			return(stateNames);
		}
		/*.....................................*/
		/// <returns>String</returns>
		public string GetStateNameOnStateCode(String MyStateCode)
		{
			// "" is returned when no code matches, including for a null argument, since no table
			// entry is null. A lookup by "" matches index 0 and returns "Any State".
			string tmpStr = "";

			int i = 0;
			// Linear scan that stops at the first match. For USA, "TX" reaches the Texas index and
			// returns "Texas".
			while(i < stateCodes.Length)
			{
				if(MyStateCode == stateCodes[i])
				{
					tmpStr = stateNames[i];
					break;
				}
				i++;
			}

			return(tmpStr);
		}
		/*.....................................*/
		/// <returns>String</returns>
		public string GetStateData(String MyStateNameVar )
		{
			 // Matching is exact and case-sensitive: with Canada loaded, "Ontario" returns
			 // "75W#ON0001", but "ontario" returns "".
			 string tmpStr = "";

			int i= 0;
			while (i < stateNames.Length)
			{
				if(MyStateNameVar == stateNames[i])
				{
					tmpStr = stateData[i];
					break;
				}
				i++;
			}
			return(tmpStr);
		}
		/*.....................................*/
		/// <returns>int</returns>
		public int GetStateDataPosition(String MyStateNameVar)
		{
			// 0 serves as both the "Any State" position and the not-found result, so a caller
			// cannot tell an unknown name from "Any State".
			int tmpInt = 0;

			// The first match wins. With USA loaded, "Alaska" gives 2.
			for(int i=0; i < stateNames.Length;	i++)
			{
				if(MyStateNameVar == stateNames[i])
				{
					tmpInt = i;
					break;
				}
			}
			return(tmpInt);
		}
		/*................................*/
		/// <returns>String</returns>
		public string GetStateCodeOnStateName(String MyStateNameVar)
		{
			// With Australia loaded, "Victoria" is found at index 9 and gives "VICT".
			string tmpStr = "";

			int i = 0;
			while(i < stateNames.Length)
			{
				if(MyStateNameVar == stateNames[i])
				{
					tmpStr = stateCodes[i];
					break;
				}
				i++;
			}
			return(tmpStr);
		}

		/*................................*/
		/// <returns>String[]</returns>
		public string[] GetStateName()
		{
			// Returns the same array reference as the overload that takes a country code.
			return(stateNames);
		}
		/*................................*/
		/// <returns>String</returns>
		public string GetStateCode(int index)
		{
			string tmpStr = "";
			// The index is not range-checked. Values outside 0 to Length-1 throw
			// IndexOutOfRangeException, and 0 gives "".
			tmpStr = stateCodes[index];
			return(tmpStr);
		}
		/*................................*/
		/// <returns>String</returns>
		public string GetStateData(int index)
		{
			string tmpStr ="";
			// The range rule is the same as for GetStateCode: a bad index throws and index 0
			// returns "".
			tmpStr = stateData[index];
			return(tmpStr);
		}
		/*.....................................*/
		/// <returns>String</returns>
		public string GetTCorCodeOnStateCode(String MyStateCode)
		{
			// The search runs on stateCodes2, not stateCodes. With Australia loaded, "NT" finds
			// index 5 and returns "142:30E#NTR001", but "NTR" returns "".
			string tmpStr="";

			int i=0;
			// With Canada loaded, "ON" sits at index 9 and yields "75W#ON0001". With USA loaded,
			// "" yields index 0's empty data.
			while(i < stateCodes2.Length)
			{
				if(MyStateCode == stateCodes2[i])
				{
					tmpStr = stateData[i];
					break;
				}
				i++;
			}

			return(tmpStr);
		}
		/*.....................................*/

		public string GetStateNameOnStateCode2(String MyStateCode)
		{
			// This translates the second code form into a display name. With Russia loaded, "MC"
			// is at index 5 and gives "Moscow". Unmatched input gives "".
			string tmpStr="";
			int i= 0;

			while(i < stateCodes2.Length)
			{

				if(MyStateCode == stateCodes2[i])
				{
					tmpStr = stateNames[i];
					break;
				}
				i++;
			}

			return(tmpStr);
		}
		/*.....................................*/
		public string GetStateCode4OnStateCode2(String MyStateCode)
		{
			// This translates the second code form into the first. With Canada loaded, "BC" gives
			// "B.C.", and with Russia loaded, "MC" gives "Mos.".
			string tmpStr="";
			int i= 0;
			// The first match wins. Within one country's table no second-form code repeats, so the
			// scan order does not change the result.
			while(i < stateCodes2.Length)
			{

				if(MyStateCode == stateCodes2[i])
				{
					tmpStr = stateCodes[i];
					break;
				}
				i++;
			}

			return(tmpStr);
		}
		/*.....................................*/
	}
}
