/*
 * Holds a fixed table of states or provinces for eight countries and answers lookups on whichever
 * country was loaded last. The constructor fills only the paired country code lists;
 * InitializeStateArray then picks one country's name, code, second-code and data arrays by exact
 * string match on its short code. The getters read those arrays either by index or by scanning the
 * second-code array for a match and returning the entry at the same index. InitializeStateArray
 * must run before any getter, and each call replaces all four arrays, so one instance holds a
 * single country at a time.
 */
using System.Collections;
namespace CityDB
{
	/// <summary>
	/// Each list built by InitializeStateArray is index-aligned: entry i of the name, code, code2
	/// and data arrays describes the same state.
	/// </summary>
	public class State
	{
		/// <summary>
		/// Only the two country code lists are built here; the four state arrays stay null until
		/// InitializeStateArray loads a country.
		/// </summary>
		public State()
		{
			// CountryCode and CountryCode2 are parallel: the short code at index i pairs with the
			// two-letter code at the same index.
			this.CountryCode = new ArrayList();
			this.CountryCode2 = new ArrayList();
			// To turn a short code into its two-letter code, find its index in CountryCode and
			// read CountryCode2 at that index: "Ind." sits at index 4, so it gives "IN". The short
			// codes are the same strings that InitializeStateArray compares against.
			this.CountryCode.Add("Astr");
			this.CountryCode2.Add("AU");
			this.CountryCode.Add("Can.");
			this.CountryCode2.Add("CA");
			this.CountryCode.Add("Droc");
			this.CountryCode2.Add("CD");
			this.CountryCode.Add("F.S.");
			this.CountryCode2.Add("FM");
			this.CountryCode.Add("Ind.");
			this.CountryCode2.Add("IN");
			this.CountryCode.Add("Indo");
			this.CountryCode2.Add("ID");
			this.CountryCode.Add("Rus.");
			this.CountryCode2.Add("RU");
			this.CountryCode.Add("USA");
			this.CountryCode2.Add("US");
		}

		/// <summary>
		/// These four arrays are written only by InitializeStateArray, and every branch assigns all
		/// four together. That keeps their lengths equal for a loaded country.
		/// </summary>
		private string[] satName;
		private string[] satCode;
		private string[] satCode2;
		private string[] satData;
		/// <summary>
		/// Both lists are public and can be changed by callers, so adding to one without the other
		/// breaks the index pairing set up in the constructor.
		/// </summary>
		public ArrayList CountryCode;
		public ArrayList CountryCode2;
		/// <summary>
		/// Nothing is loaded unless Lmt1 equals the expected value; otherwise the arrays keep their
		/// previous contents or stay null, and the getters then fail.
		/// </summary>
		public void InitializeStateArray(string MyCountryCode, int Lmt1)
		{
			// The comparison is exact. Each country branch assigns all four arrays and returns, so
			// at most one branch runs per call.
			if (Lmt1 == 15026574)
			{
				// Index 0 of every list is the "Any State" entry with empty codes and data, so a
				// selector's first row means no state filter.
				if (MyCountryCode == "Astr")
				{
					// Australia has 11 entries per array: index 0 plus ten territories and states.
					this.satName = new string[]
					{
						"Any State",
						"Australian Capital Territory",
						"Christmas Island",
						"Lord Howe Island",
						"New South Wales",
						"Northern Territory",
						"Queensland",
						"South Australia",
						"Tasmania",
						"Victoria",
						"Western Australia"
					};
					// The short code and the second code are not always equal. At index 6,
					// Queensland has satCode "QLAND", satCode2 "QLD" and data "150:00E#QLND01", so
					// the id inside the data string does not have to repeat either code.
					this.satCode = new string[]
					{
						"",
						"CTR",
						"CHI",
						"LHI",
						"NSW",
						"NTR",
						"QLAND",
						"SAUS",
						"TASM",
						"VICT",
						"WAUS"
					};
					this.satCode2 = new string[]
					{
						"",
						"ACT",
						"CX",
						"LI",
						"NSW",
						"NT",
						"QLD",
						"SA",
						"TAS",
						"VIC",
						"WA"
					};
					// Each data entry is "meridian#zone id": "157:30E#LHI001" is 157 degrees 30
					// minutes east with id LHI001.
					this.satData = new string[]
					{
						"",
						"150:00E#CTR001",
						"105E#CHI001",
						"157:30E#LHI001",
						"150:00E#NSW001",
						"142:30E#NTR001",
						"150:00E#QLND01",
						"142:30E#SAUS01",
						"150:00E#TASM01",
						"150:00E#VICT01",
						"120:00E#WAUS01"
					};
					return;
				}
				// Canada has 14 entries per array. Newfoundland's "52:30W" shows that a meridian
				// may carry minutes as well as degrees, read as 52 degrees 30 minutes west.
				if (MyCountryCode == "Can.")
				{
					this.satName = new string[]
					{
						"Any State",
						"Alberta",
						"British Columbia",
						"Manitoba",
						"New Brunswick",
						"NewfoundLand",
						"Northwest Terr",
						"Nova Scotia",
						"Nunavut",
						"Ontario",
						"Pr. Edward Is.",
						"Quebec",
						"Saskatchewan",
						"Yukon Terr."
					};
					this.satCode = new string[]
					{
						"",
						"Alta",
						"B.C.",
						"Man.",
						"N.B.",
						"Nfld",
						"NWT.",
						"N.S.",
						"Nuvt",
						"Ont.",
						"P.E.",
						"Que.",
						"Sask",
						"Y.T."
					};
					this.satCode2 = new string[]
					{
						"",
						"AB",
						"BC",
						"MB",
						"NB",
						"NL",
						"NT",
						"NS",
						"NU",
						"ON",
						"PE",
						"QC",
						"SK",
						"YT"
					};
					this.satData = new string[]
					{
						"",
						"105W#ALB001",
						"120W#BC0001",
						"90W#MAN001",
						"60W#NB0001",
						"52:30W#NF0001",
						"105W#NT0001",
						"60W#NS0001",
						"75W#NU0001",
						"75W#ON0001",
						"60W#PE0001",
						"75W#QU0001",
						"105W#SAS001",
						"120W#YU0001"
					};
					return;
				}
				// The name spellings here ("Bas-Congo", "Nord-Kivu") differ from the satCode2
				// spellings below. Code2 lookups match only the satCode2 form, such as "Bas Congo"
				// or "North-Kivu".
				if (MyCountryCode == "Droc")
				{
					this.satName = new string[]
					{
						"Any State",
						"Bandundu",
						"Bas-Congo",
						"Equateur",
						"Kasai-Occidental",
						"Kasai-Oriental",
						"Katanga",
						"Kinshasa",
						"Maniema",
						"Nord-Kivu",
						"Orientale",
						"Sud-Kivu"
					};
					this.satCode = new string[]
					{
						"",
						"BN.",
						"BC.",
						"EQ.",
						"KW.",
						"KE.",
						"KA.",
						"KN.",
						"MA.",
						"NK.",
						"OR.",
						"SK."
					};
					// Here the second code is a spelled-out name rather than a short code, so
					// lookups by code2 must pass the full name.
					this.satCode2 = new string[]
					{
						"",
						"Bandundu",
						"Bas Congo",
						"Equator",
						"Kasai Occidental",
						"Kasai Oriental",
						"Katanga",
						"Kinshasa",
						"Maniema",
						"North-Kivu",
						"Orientale",
						"South-Kivu"
					};
					// Only two distinct data strings occur, "15E#WEA001" and "30E#CEA001", shared
					// across provinces. A data value therefore cannot be mapped back to a single
					// province.
					this.satData = new string[]
					{
						"",
						"15E#WEA001",
						"15E#WEA001",
						"15E#WEA001",
						"30E#CEA001",
						"30E#CEA001",
						"30E#CEA001",
						"15E#WEA001",
						"30E#CEA001",
						"30E#CEA001",
						"30E#CEA001",
						"30E#CEA001"
					};
					return;
				}
				// For this country the names, short codes and second codes are the same words
				// apart from index 0, so GetStateCode4OnStateCode2("Yap") returns "Yap".
				if (MyCountryCode == "F.S.")
				{
					this.satName = new string[]
					{
						"Any State",
						"Chuuk",
						"Kosrae",
						"Pohnpei",
						"Yap"
					};
					this.satCode = new string[]
					{
						"",
						"Chuuk",
						"Kosrae",
						"Pohnpei",
						"Yap"
					};
					this.satCode2 = new string[]
					{
						"",
						"Chuuk",
						"Kosrae",
						"Pohnpei",
						"Yap"
					};
					this.satData = new string[]
					{
						"",
						"150E#CHUK01",
						"165E#KOSR01",
						"165E#POHN01",
						"150E#YAP001"
					};
					return;
				}
				// India has 37 entries per array: index 0 plus 36 states and territories.
				if (MyCountryCode == "Ind.")
				{
					this.satName = new string[]
					{
						"Any State",
						"Andaman and Nicobar Islands",
						"Andhra Pradesh",
						"Arunachal Pradesh",
						"Assam",
						"Bihar",
						"Chandigarh",
						"Chhattisgarh",
						"Dadra and Nagar Haveli",
						"Daman and Diu",
						"Delhi",
						"Goa",
						"Gujarat",
						"Himachal Pradesh",
						"Haryana",
						"J & K",
						"Jharkhand",
						"Karnataka",
						"Kerala",
						"Lakshadweep",
						"Madhya Pradesh",
						"Maharashtra",
						"Manipur",
						"Meghalaya",
						"Mizoram",
						"Nagaland",
						"Odisha",
						"Puducherry",
						"Punjab",
						"Rajasthan",
						"Sikkim",
						"Tamil Nadu",
						"Telangana",
						"Tripura",
						"Uttar Pradesh",
						"Uttarakhand",
						"West Bengal"
					};
					// "Man." here is Manipur, while the Canada branch uses "Man." for Manitoba.
					// Codes are unique only within the country currently loaded, not across
					// countries.
					this.satCode = new string[]
					{
						"",
						"A&N.",
						"A.P.",
						"Aru.",
						"Ass.",
						"Bih.",
						"Chd.",
						"Chh.",
						"D&N.",
						"D&D.",
						"Del.",
						"Goa.",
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
						"W.B."
					};
					this.satCode2 = new string[]
					{
						"",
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
						"JH",
						"KA",
						"KL",
						"LD",
						"MP",
						"MH",
						"MN",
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
						"WB"
					};
					// Every Indian state shares the 82:30E meridian; only West Bengal carries a
					// different id.
					this.satData = new string[]
					{
						"",
						"82:30E#IND001",
						"82:30E#IND001",
						"82:30E#IND001",
						"82:30E#IND001",
						"82:30E#IND001",
						"82:30E#IND001",
						"82:30E#IND001",
						"82:30E#IND001",
						"82:30E#IND001",
						"82:30E#IND001",
						"82:30E#IND001",
						"82:30E#IND001",
						"82:30E#IND001",
						"82:30E#IND001",
						"82:30E#IND001",
						"82:30E#IND001",
						"82:30E#IND001",
						"82:30E#IND001",
						"82:30E#IND001",
						"82:30E#IND001",
						"82:30E#IND001",
						"82:30E#IND001",
						"82:30E#IND001",
						"82:30E#IND001",
						"82:30E#IND001",
						"82:30E#IND001",
						"82:30E#IND001",
						"82:30E#IND001",
						"82:30E#IND001",
						"82:30E#IND001",
						"82:30E#IND001",
						"82:30E#IND001",
						"82:30E#IND001",
						"82:30E#IND001",
						"82:30E#IND001",
						"82:30E#IND002"
					};
					return;
				}
				// As with the Congo branch, satCode2 holds full names such as "Indonesia Central",
				// while satCode holds the short "Indo C" form.
				if (MyCountryCode == "Indo")
				{
					this.satName = new string[]
					{
						"Any State",
						"Indonesia Central",
						"Indonesia Eastern",
						"Indonesia Western"
					};
					this.satCode = new string[]
					{
						"",
						"Indo C",
						"Indo E",
						"Indo W"
					};
					this.satCode2 = new string[]
					{
						"",
						"Indonesia Central",
						"Indonesia Eastern",
						"Indonesia Western"
					};
					this.satData = new string[]
					{
						"",
						"120E#INC001",
						"135E#INE001",
						"105E#INW001"
					};
					return;
				}
				// Russia has 10 entries per array, and each region has its own meridian and id.
				if (MyCountryCode == "Rus.")
				{
					this.satName = new string[]
					{
						"Any State",
						"Irkutsk",
						"Kaliningrad",
						"Krasnoyarsk",
						"Magadan",
						"Moscow",
						"Omsk",
						"Vladimir",
						"Yakutsk",
						"Yekaterinburg"
					};
					this.satCode = new string[]
					{
						"",
						"Irku.",
						"Kalin.",
						"Kras.",
						"Maga.",
						"Mos.",
						"Omsk",
						"Vlad.",
						"Yaku.",
						"Yeka."
					};
					this.satCode2 = new string[]
					{
						"",
						"IK",
						"KN",
						"KX",
						"MG",
						"MC",
						"OM",
						"VL",
						"YK",
						"YE"
					};
					this.satData = new string[]
					{
						"",
						"135E#IRK001",
						"45E#KAL001",
						"120E#KRA001",
						"180E#MAG001",
						"60E#MOS001",
						"105E#OMS001",
						"165E#VLA001",
						"150E#YAK001",
						"90E#YEK001"
					};
					return;
				}
				// USA has 53 entries per array: "Any State", fifty states, "Dist. of Col." and
				// "Puerto Rico". Its satCode and satCode2 arrays are identical, so
				// GetStateCode4OnStateCode2 returns its input for any listed US code.
				if (MyCountryCode == "USA")
				{
					this.satName = new string[]
					{
						"Any State",
						"Alabama",
						"Alaska",
						"Arizona",
						"Arkansas",
						"California",
						"Colorado",
						"Connecticut",
						"Delaware",
						"Dist. of Col.",
						"Florida",
						"Georgia",
						"Hawaii",
						"Idaho",
						"Illinois",
						"Indiana",
						"Iowa",
						"Kansas",
						"Kentucky",
						"Louisiana",
						"Maine",
						"Maryland",
						"Massachusetts",
						"Michigan",
						"Minnesota",
						"Mississippi",
						"Missouri",
						"Montana",
						"Nebraska",
						"Nevada",
						"New Hampshire",
						"New Jersey",
						"New Mexico",
						"New York",
						"North Carolina",
						"North Dakota",
						"Ohio",
						"Oklahoma",
						"Oregon",
						"Pennsylvania",
						"Puerto Rico",
						"Rhode Island",
						"S. Carolina",
						"South Dakota",
						"Tennessee",
						"Texas",
						"Utah",
						"Vermont",
						"Virginia",
						"Washington",
						"West Virginia",
						"Wisconsin",
						"Wyoming"
					};
					this.satCode = new string[]
					{
						"",
						"AL",
						"AK",
						"AZ",
						"AR",
						"CA",
						"CO",
						"CT",
						"DE",
						"DC",
						"FL",
						"GA",
						"HI",
						"ID",
						"IL",
						"IN",
						"IA",
						"KS",
						"KY",
						"LA",
						"ME",
						"MD",
						"MA",
						"MI",
						"MN",
						"MS",
						"MO",
						"MT",
						"NE",
						"NV",
						"NH",
						"NJ",
						"NM",
						"NY",
						"NC",
						"ND",
						"OH",
						"OK",
						"OR",
						"PA",
						"PR",
						"RI",
						"SC",
						"SD",
						"TN",
						"TX",
						"UT",
						"VT",
						"VA",
						"WA",
						"WV",
						"WI",
						"WY"
					};
					this.satCode2 = new string[]
					{
						"",
						"AL",
						"AK",
						"AZ",
						"AR",
						"CA",
						"CO",
						"CT",
						"DE",
						"DC",
						"FL",
						"GA",
						"HI",
						"ID",
						"IL",
						"IN",
						"IA",
						"KS",
						"KY",
						"LA",
						"ME",
						"MD",
						"MA",
						"MI",
						"MN",
						"MS",
						"MO",
						"MT",
						"NE",
						"NV",
						"NH",
						"NJ",
						"NM",
						"NY",
						"NC",
						"ND",
						"OH",
						"OK",
						"OR",
						"PA",
						"PR",
						"RI",
						"SC",
						"SD",
						"TN",
						"TX",
						"UT",
						"VT",
						"VA",
						"WA",
						"WV",
						"WI",
						"WY"
					};
					// Data is indexed the same way as names. Index 44, Texas, gives "105W#TX0001",
					// and index 40, Puerto Rico, gives "60W#PR0001".
					this.satData = new string[]
					{
						"",
						"90W#AL0001",
						"150W#AK0001",
						"120W#AZ0001",
						"90W#AR0001",
						"120W#CA0001",
						"105W#CO0001",
						"75W#CT0001",
						"75W#DE0001",
						"75W#DC0001",
						"75W#FL0001",
						"75W#GA0001",
						"150W#HI0001",
						"105W#ID0001",
						"90W#IL0001",
						"75W#IN0001",
						"90W#IA0002",
						"90W#KS0001",
						"75W#KY0001",
						"90W#LA0001",
						"75W#ME0001",
						"75W#MD0001",
						"75W#MA0001",
						"75W#MI0001",
						"90W#MN0001",
						"90W#MS0001",
						"90W#MO0001",
						"105W#MT0001",
						"90W#NE0001",
						"105W#NV0001",
						"75W#NH0001",
						"75W#NJ0001",
						"105W#NM0001",
						"75W#NY0001",
						"75W#NC0001",
						"90W#ND0001",
						"75W#OH0001",
						"90W#OK0001",
						"120W#OR0001",
						"75W#PA0001",
						"60W#PR0001",
						"75W#RI0001",
						"75W#SC0001",
						"105W#SD0001",
						"90W#TN0001",
						"105W#TX0001",
						"105W#UT0001",
						"75W#VT0001",
						"75W#VA0001",
						"120W#WA0001",
						"75W#WV0001",
						"90W#WI0001",
						"105W#WY0001"
					};
					return;
				}
				// An unknown country code leaves one empty entry, so index 0 stays valid and every
				// lookup returns an empty string.
				this.satName = new string[]
				{
					""
				};
				this.satCode = new string[]
				{
					""
				};
				this.satCode2 = new string[]
				{
					""
				};
				this.satData = new string[]
				{
					""
				};
			}
		}
		/// <summary>
		/// Returns the internal array, so changes made by the caller also change later lookups.
		/// </summary>
		public string[] GetStateName()
		{
			// A null result here means InitializeStateArray never received the expected Lmt1 value
			// on this instance.
			return this.satName;
		}
		/// <summary>
		/// Index must be within the array for the loaded country, including 0 for "Any State"; a
		/// bad index throws IndexOutOfRangeException.
		/// </summary>
		public string GetStateCode(int index)
		{
			return this.satCode[index];
		}
		/// <summary>
		/// The index rule is the same as for GetStateCode. Index 0 always returns an empty string,
		/// and for "Ind." index 36, West Bengal, gives "82:30E#IND002".
		/// </summary>
		public string GetStateData(int index)
		{
			return this.satData[index];
		}
		/// <summary>
		/// Returns the data at the matching index, or an empty string when the code is not in
		/// the list.
		/// </summary>
		public string GetTCorCodeOnStateCode(string MyStateCode)
		{
			// The empty string is also the result when no entry matches, so callers cannot tell
			// "Any State" apart from an unknown code.
			string result = "";
			// An empty MyStateCode matches the "Any State" entry at index 0 first.
			for (int i = 0; i < this.satCode2.Length; i++)
			{
				// String == compares ordinally and is case-sensitive, so "qld" does not match
				// "QLD" and surrounding spaces also prevent a match.
				if (MyStateCode == this.satCode2[i])
				{
					result = this.satData[i];
                    // Breaking stops at the first match. This matters only if a second code
                    // repeats within the loaded country, which none of the built-in lists do
                    // except the empty index 0.
                    break;
				}
			}
			return result;
		}
		/// <summary>
		/// Returns the name at the first matching index; an unknown code yields an empty string.
		/// </summary>
		public string GetStateNameOnStateCode2(string MyStateCode)
		{
			// Example: after loading "Can.", passing "QC" finds index 11 and returns "Quebec".
			// Passing "" returns "Any State", not an empty string.
			string result = "";
			for (int i = 0; i < this.satCode2.Length; i++)
			{
				if (MyStateCode == this.satCode2[i])
				{
					result = this.satName[i];
                    break;
				}
			}
			return result;
		}
		/// <summary>
		/// Maps the second code to the first code at the same index, for example "NSW" to "NSW" and
		/// "QLD" to "QLAND" for Australia.
		/// </summary>
		public string GetStateCode4OnStateCode2(string MyStateCode)
		{
			// Example: after loading "Ind.", passing "TS" finds index 32 and returns "Tel.".
			// Passing "" returns "" from index 0.
			string result = "";
			for (int i = 0; i < this.satCode2.Length; i++)
			{
				if (MyStateCode == this.satCode2[i])
				{
					result = this.satCode[i];
                    break;
				}
			}
			return result;
		}
	}
}
