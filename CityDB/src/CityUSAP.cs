/*
 * Holds a built-in, alphabetically ordered list of place names starting with P, with one data
 * string per name, and merges it with extra rows for the same letter into GCity's shared lists.
 * InitializeCityUSAArray must run first with the matching key value, because CopyCityUSAData reads
 * both arrays without checking them. The copy clears GCity's name and data lists and walks the
 * built-in names in order. Before each name it slips in every file row whose Place sorts before
 * that name, and it appends any leftover rows at the end. GCity's two lists stay index-aligned, so
 * name k always pairs with data string k.
 */
using System.Data;
using System;

namespace CityDB
{
	public class CityUSAP
	{
		/// <summary>
		/// Data strings parallel to CityNam: index k here belongs to the name at index k. Each
		/// built-in string splits on '#' into five fields, the second empty and the third and
		/// fourth holding coordinates such as 47:15N and 122:14W. The strings that CopyCityUSAData
		/// builds from file rows also give five fields: Code, district, Latitude, Longitude, then
		/// an empty one.
		/// </summary>
		private string[] CityDat;

		/// <summary>
		/// Place names kept in alphabetical order; CopyCityUSAData uses this order to decide where
		/// file rows go. Names may repeat, for example Page at 1 and 2 and Perry at 35 through 44,
		/// each copy with its own data string, so a name alone does not identify an entry.
		/// </summary>
		private string[] CityNam;

		/// <summary>
		/// Fills both arrays only when Lmt1 equals the exact value tested below. Any other value
		/// leaves them as they were, which on a new instance means null, and a later
		/// CopyCityUSAData call then throws NullReferenceException at CityNam.Length. Calling it
		/// again with the matching value replaces both arrays with fresh ones.
		/// </summary>
		public void InitializeCityUSAArray(int Lmt1)
		{
			if(Lmt1 == 0xe5498e)
			{
				// Adding or removing a name means making the same change at the same index in
				// CityDat, both array sizes must change with it, and the name must go at its
				// alphabetical position.
				CityNam = new string[140];
				CityNam[0] = "Pacific";
				CityNam[1] = "Page";
				CityNam[2] = "Page";
				CityNam[3] = "Palm beach";
				CityNam[4] = "Palo alto";
				CityNam[5] = "Palo pinto";
				CityNam[6] = "Pamlico";
				CityNam[7] = "Panola";
				CityNam[8] = "Park";
				CityNam[9] = "Park";
				CityNam[10] = "Parker";
				CityNam[11] = "Pasco";
				CityNam[12] = "Pasquotank";
				CityNam[13] = "Passaic";
				CityNam[14] = "Patillas";
				CityNam[15] = "Patrick";
				CityNam[16] = "Paulding";
				CityNam[17] = "Pawnee";
				CityNam[18] = "Pawnee";
				CityNam[19] = "Pawnee";
				CityNam[20] = "Payette";
				CityNam[21] = "Payne";
				CityNam[22] = "Pearl river";
				CityNam[23] = "Pembina";
				CityNam[24] = "Pemiscot";
				CityNam[25] = "Pend oreille";
				CityNam[26] = "Pender";
				CityNam[27] = "Pendleton";
				CityNam[28] = "Pennington";
				CityNam[29] = "Penobscot";
				CityNam[30] = "Penuelas";
				CityNam[31] = "Peoria";
				CityNam[32] = "Pepin";
				CityNam[33] = "Perkins";
				CityNam[34] = "Perquimana";
				CityNam[35] = "Perry";
				CityNam[36] = "Perry";
				CityNam[37] = "Perry";
				CityNam[38] = "Perry";
				CityNam[39] = "Perry";
				CityNam[40] = "Perry";
				CityNam[41] = "Perry";
				CityNam[42] = "Perry";
				CityNam[43] = "Perry";
				CityNam[44] = "Perry";
				CityNam[45] = "Petersburg";
				CityNam[46] = "Phelps";
				CityNam[47] = "Philadelphia";
				CityNam[48] = "Phillips";
				CityNam[49] = "Phillips";
				CityNam[50] = "Phillips";
				CityNam[51] = "Pickaway";
				CityNam[52] = "Pickens";
				CityNam[53] = "Pickens";
				CityNam[54] = "Pierce";
				CityNam[55] = "Pierce";
				CityNam[56] = "Pierce";
				CityNam[57] = "Pierce";
				CityNam[58] = "Pierce";
				CityNam[59] = "Pike";
				CityNam[60] = "Pike";
				CityNam[61] = "Pike";
				CityNam[62] = "Pike";
				CityNam[63] = "Pike";
				CityNam[64] = "Pike";
				CityNam[65] = "Pike";
				CityNam[66] = "Pima";
				CityNam[67] = "Pinal";
				CityNam[68] = "Pine";
				CityNam[69] = "Pinellas";
				CityNam[70] = "Pipestone";
				CityNam[71] = "Pitkin";
				CityNam[72] = "Pitt";
				CityNam[73] = "Pittsburg";
				CityNam[74] = "Piute";
				CityNam[75] = "Placer";
				CityNam[76] = "Plano";
				CityNam[77] = "Plaquemines";
				CityNam[78] = "Platte";
				CityNam[79] = "Platte";
				CityNam[80] = "Pleasanton";
				CityNam[81] = "Pleasants";
				CityNam[82] = "Plymouth";
				CityNam[83] = "Plymouth";
				CityNam[84] = "Pocahontas";
				CityNam[85] = "Pocahontas";
				CityNam[86] = "Pointe coupee";
				CityNam[87] = "Polk";
				CityNam[88] = "Polk";
				CityNam[89] = "Polk";
				CityNam[90] = "Polk";
				CityNam[91] = "Polk";
				CityNam[92] = "Polk";
				CityNam[93] = "Polk";
				CityNam[94] = "Polk";
				CityNam[95] = "Polk";
				CityNam[96] = "Ponce";
				CityNam[97] = "Pontotoc";
				CityNam[98] = "Pontotoc";
				CityNam[99] = "Pope";
				CityNam[100] = "Poquoson";
				CityNam[101] = "Portage";
				CityNam[102] = "Portage";
				CityNam[103] = "Porter";
				CityNam[104] = "Portland";
				CityNam[105] = "Portsmouth";
				CityNam[106] = "Posey";
				CityNam[107] = "Pottawatomie";
				CityNam[108] = "Potter";
				CityNam[109] = "Potter";
				CityNam[110] = "Powder river";
				CityNam[111] = "Powell";
				CityNam[112] = "Poweshiek";
				CityNam[113] = "Powhatan";
				CityNam[114] = "Pr of wales-o ketchikan";
				CityNam[115] = "Prairie";
				CityNam[116] = "Pratt";
				CityNam[117] = "Prentiss";
				CityNam[118] = "Presidio";
				CityNam[119] = "Presque isle";
				CityNam[120] = "Preston";
				CityNam[121] = "Price";
				CityNam[122] = "Prince george";
				CityNam[123] = "Prince georges";
				CityNam[124] = "Providence";
				CityNam[125] = "Prowers";
				CityNam[126] = "Pueblo";
				CityNam[127] = "Pulaski";
				CityNam[128] = "Pulaski";
				CityNam[129] = "Pulaski";
				CityNam[130] = "Pulaski";
				CityNam[131] = "Pulaski";
				CityNam[132] = "Pulaski";
				CityNam[133] = "Pulaski";
				CityNam[134] = "Putnam";
				CityNam[135] = "Putnam";
				CityNam[136] = "Putnam";
				CityNam[137] = "Putnam";
				CityNam[138] = "Putnam";
				CityNam[139] = "Putnam";

				// CopyCityUSAData reads CityDat[i] for every i below CityNam.Length, so this array
				// must be at least as long as CityNam or the copy throws IndexOutOfRangeException.
				CityDat = new string[140];
				CityDat[0] = "WA##47:15N#122:14W#WA0001";
				CityDat[1] = "VA##38:07N#77:25W#VA0001";
				CityDat[2] = "IA##40:42N#95:07W#IA0001";
				CityDat[3] = "FL##26:42N#80:02W#FL0001";
				CityDat[4] = "IA##41:39N#93:03W#IA0001";
				CityDat[5] = "TX##32:46N#98:17W#TX0001";
				CityDat[6] = "NC##35:05N#76:38W#NC0001";
				CityDat[7] = "TX##32:21N#94:05W#TX0001";
				CityDat[8] = "CO##38:13N#106:06W#CO0001";
				CityDat[9] = "MT##46:32N#112:06W#MT0001";
				CityDat[10] = "TX##30:36N#96:31W#TX0001";
				CityDat[11] = "FL##28:19N#82:20W#FL0001";
				CityDat[12] = "NC##36:16N#76:20W#NC0001";
				CityDat[13] = "NJ##40:51N#74:07W#NJ0001";
				CityDat[14] = "PR##18N#66W#PR0001";
				CityDat[15] = "VA##36:38N#80:11W#VA0001";
				CityDat[16] = "OH##41:08N#84:34W#OH0001";
				CityDat[17] = "NE##40:06N#96:09W#NE0001";
				CityDat[18] = "KS##37:42N#94:47W#KS0001";
				CityDat[19] = "OK##36:20N#96:48W#OK0001";
				CityDat[20] = "ID##44:04N#116:55W#ID0001";
				CityDat[21] = "OK##34:54N#97:31W#OK0001";
				CityDat[22] = "MS##32:47N#89:13W#MS0001";
				CityDat[23] = "ND##48:57N#97:14W#ND0001";
				CityDat[24] = "MO##36:04N#89:44W#MO0001";
				CityDat[25] = "WA##48:52N#117:21W#WA0001";
				CityDat[26] = "NC##36:18N#77:35W#NC0001";
				CityDat[27] = "KY##38:27N#85:18W#KY0001";
				CityDat[28] = "MN##47:29N#94:28W#MN0001";
				CityDat[29] = "ME##44:27N#68:42W#ME0001";
				CityDat[30] = "PR##18:03N#66:43W#PR0001";
				CityDat[31] = "IL##40:41N#89:35W#IL0001";
				CityDat[32] = "WI##44:26N#92:08W#WI0001";
				CityDat[33] = "SD##42:51N#98W#SD0001";
				CityDat[34] = "NC##36:10N#76:30W#NC0001";
				CityDat[35] = "IL##39:46N#90:44W#IL0001";
				CityDat[36] = "TN##35:39N#88:53W#TN0001";
				CityDat[37] = "AR##35:02N#92:47W#AR0001";
				CityDat[38] = "PA##41:05N#79:04W#PA0001";
				CityDat[39] = "MS##30:43N#89:08W#MS0001";
				CityDat[40] = "KY##36:45N#86:11W#KY0001";
				CityDat[41] = "AL##32:37N#87:06W#AL0001";
				CityDat[42] = "IN##40:35N#85:02W#IN0001";
				CityDat[43] = "MO##39:25N#91:40W#MO0001";
				CityDat[44] = "OH##41:45N#81:08W#OH0001";
				CityDat[45] = "VA##37:13N#77:24W#VA0001";
				CityDat[46] = "MO##37:11N#93:54W#MO0001";
				CityDat[47] = "PA##39:57N#75:09W#PA0001";
				CityDat[48] = "MT##48M05#108:09W#MT0001";
				CityDat[49] = "AR##34:33N#92:50W#AR0001";
				CityDat[50] = "KS##38:45N#97:41W#KS0001";
				CityDat[51] = "OH##39:32N#82:55W#OH0001";
				CityDat[52] = "AL##33:13N#88:15W#AL0001";
				CityDat[53] = "SC##34:53N#82:42W#SC0001";
				CityDat[54] = "ND##46:21N#103:04W#ND0001";
				CityDat[55] = "WA##46:38N#119:27W#WA0001";
				CityDat[56] = "WI##44:32N#87:30W#WI0001";
				CityDat[57] = "GA##34:59N#84:22W#GA0001";
				CityDat[58] = "NE##42:11N#97:31W#NE0001";
				CityDat[59] = "IL##40:48N#88:45W#IL0001";
				CityDat[60] = "PA##40:23N#75:43W#PA0001";
				CityDat[61] = "AR##34:06N#93:34W#AR0001";
				CityDat[62] = "KY##37:28N#82:31W#KY0001";
				CityDat[63] = "IN##40:07N#86:28W#IN0001";
				CityDat[64] = "AL##34:44N#86:02W#AL0001";
				CityDat[65] = "OH##39:21N#83:24W#OH0001";
				CityDat[66] = "AZ##32:53N#109:49W#AZ0001";
				CityDat[67] = "AZ##33:22N#110:45W#AZ0001";
				CityDat[68] = "MN##45:49N#92:58W#MN0001";
				CityDat[69] = "FL##27:50N#82:41W#FL0001";
				CityDat[70] = "MN##44N#96:19W#MN0001";
				CityDat[71] = "CO##38:36N#106:30W#CO0001";
				CityDat[72] = "NC##35:46N#79:12W#NC0001";
				CityDat[73] = "OK##34:42N#95:50W#OK0001";
				CityDat[74] = "UT##38:15N#112:12W#UT0001";
				CityDat[75] = "CA##38:43N#120:47W#CA0001";
				CityDat[76] = "TX##33:1N#96:41W#TX0001";
				CityDat[77] = "LA##30:17N#91:14W#LA0001";
				CityDat[78] = "MO##39:22N#94:46W#MO0001";
				CityDat[79] = "NE##41:32N#97:29W#NE0001";
				CityDat[80] = "CA##37:39N#121:52W#CA0001";
				CityDat[81] = "WV##39:19N#81:10W#WV0001";
				CityDat[82] = "IA##43:14N#93:07W#IA0001";
				CityDat[83] = "MA##41:57N#70:40W#MA0001";
				CityDat[84] = "IA##42:44N#94:40W#IA0001";
				CityDat[85] = "WV##37:17N#81:22W#WV0001";
				CityDat[86] = "LA##30:44N#91:25W#LA0001";
				CityDat[87] = "MO##37:43N#93:17W#MO0001";
				CityDat[88] = "OR##44:55N#123:19W#OR0001";
				CityDat[89] = "NE##41:04N#97:47W#NE0001";
				CityDat[90] = "FL##28:10N#81:49W#FL0001";
				CityDat[91] = "NC##35:25N#81:38W#NC0001";
				CityDat[92] = "IA##41:46N#93:42W#IA0001";
				CityDat[93] = "WI##43:20N#88:15W#WI0001";
				CityDat[94] = "TN##36:18N#89:07W#TN0001";
				CityDat[95] = "MN##48N#96:25W#MN0001";
				CityDat[96] = "PR##18N#66:36W#PR0001";
				CityDat[97] = "OK##34:29N#96:37W#OK0001";
				CityDat[98] = "MS##34:14N#88:59W#MS0001";
				CityDat[99] = "IL##38:47N#89:11W#IL0001";
				CityDat[100] = "VA##37:07N#76:20W#VA0001";
				CityDat[101] = "OH##41:19N#83:39W#OH0001";
				CityDat[102] = "WI##43:32N#89:27W#WI0001";
				CityDat[103] = "IN##41:36N#87:04W#IN0001";
				CityDat[104] = "OR##45:31N#122:40W#OR0001";
				CityDat[105] = "VA##36:50N#76:17W#VA0001";
				CityDat[106] = "IN##38:10N#87:46W#IN0001";
				CityDat[107] = "KS##39:20N#95:51W#KS0001";
				CityDat[108] = "TX##32:46N#94:21W#TX0001";
				CityDat[109] = "PA##41:52N#76:14W#PA0001";
				CityDat[110] = "MT##45:45N#105:06W#MT0001";
				CityDat[111] = "KY##37:42N#83:58W#KY0001";
				CityDat[112] = "IA##41:45N#93:17W#IA0001";
				CityDat[113] = "VA##37:32N#77:55W#VA0001";
				CityDat[114] = "AK##65:35W#168:05W#AK0001";
				CityDat[115] = "AR##34:04N#91:11W#AR0001";
				CityDat[116] = "KS##37:38N#98:44W#KS0001";
				CityDat[117] = "MS##31:35N#89:52W#MS0001";
				CityDat[118] = "TX##29:33N#104:22W#TX0001";
				CityDat[119] = "MI##45:18N#83:28W#MI0001";
				CityDat[120] = "WV##39:26N#79:41W#WV0001";
				CityDat[121] = "WI##45:15N#88:59W#WI0001";
				CityDat[122] = "VA##37:13N#77:17W#VA0001";
				CityDat[123] = "MD##38:57N#76:57W#MD0001";
				CityDat[124] = "RI##41:49N#71:24W#RI0001";
				CityDat[125] = "CO##38:04N#102:46W#CO0001";
				CityDat[126] = "CO##38:15N#104:36W#CO0001";
				CityDat[127] = "AR##34:46N#92:18W#AR0001";
				CityDat[128] = "GA##32:23N#81:57W#GA0001";
				CityDat[129] = "IL##37:12N#89:12W#IL0001";
				CityDat[130] = "IN##40:58N#86:39W#IN0001";
				CityDat[131] = "MO##36:36N#90:44W#MO0001";
				CityDat[132] = "KY##37:12N#84:38W#KY0001";
				CityDat[133] = "VA##37:02N#80:46W#VA0001";
				CityDat[134] = "FL##29:44N#81:58W#FL0001";
				CityDat[135] = "OH##39:27N#81:28W#OH0001";
				CityDat[136] = "GA##32:15N#84:25W#GA0001";
				CityDat[137] = "NY##43:44N#73:23W#NY0001";
				CityDat[138] = "IL##41:11N#89:23W#IL0001";
				CityDat[139] = "IN##39:34N#86:51W#IN0001";
			}
		}

		/// <summary>
		/// Rebuilds GCity's lists from scratch by merging the built-in arrays with the table
		/// returned for "USA" and "P". When that table's rows come sorted by Place, the rows added
		/// before each built-in name are exactly the run starting at temp. The result is then one
		/// combined alphabetical list. Rows in other orders are placed by the same comparisons
		/// without any re-sorting.
		/// </summary>
		public void CopyCityUSAData(ref GlobalCityVar GCity)
		{
			// Both lists are emptied first, so entries from a previously loaded letter are
			// replaced rather than appended to.
			GCity.GlobalCityName.Clear();
			GCity.GlobalCityData.Clear();
			// Starts as an empty table, so when the file flag is false Rows.Count is 0 and both
			// row loops are skipped. Only the 140 built-in entries are then copied.
			DataTable NewDataFromFile = new DataTable();

			// CityFileExists is a static flag read from the class, not from GCity, so it affects
			// every call the same way.
			if(GlobalCityVar.CityFileExists)
			{
				NewAdditionOnCity NewCity = new NewAdditionOnCity();
				// Each row used below must have Place, Code, district, Latitude and Longitude
				// columns; DataRow's string indexer throws ArgumentException for a column the
				// table lacks.
				NewDataFromFile = NewCity.GetDataFromFile("USA", "P");
			}

			// Counts the file rows added so far; each inner scan starts at this index.
			int temp = 0;
			for(int i = 0; i < CityNam.Length; i++)
			{
				for(int j = temp; j < NewDataFromFile.Rows.Count; j++)
				{
					// String.CompareTo compares culture-sensitively, and a row goes in only when
					// it sorts strictly before the built-in name. Example: built-in Pacific and
					// Page, one row Paddock. Pacific vs Paddock is negative, so Pacific is added
					// alone. At Page the result is positive, so Paddock is added, temp becomes 1,
					// and then Page follows, giving Pacific, Paddock, Page. A row equal to a
					// built-in name is added only at a later, greater name, so it lands after that
					// name.
					if((CityNam[i].CompareTo(NewDataFromFile.Rows[j]["Place"].ToString()) > 0))
					{
						GCity.GlobalCityName.Add(NewDataFromFile.Rows[j]["Place"].ToString());
						GCity.GlobalCityData.Add(NewDataFromFile.Rows[j]["Code"].ToString() +
							"#" + NewDataFromFile.Rows[j]["district"].ToString() + "#" + NewDataFromFile.Rows[j]["Latitude"].ToString() + 
							"#" + NewDataFromFile.Rows[j]["Longitude"].ToString() + "#");
						temp++;
					}
				}
				// The built-in entry follows any rows placed before it, and its name and data are
				// appended together, which keeps the two lists the same length.
				GCity.GlobalCityName.Add(CityNam[i]);
				GCity.GlobalCityData.Add(CityDat[i]);
			}
			// Rows from temp onward were not placed before any built-in name, for example names
			// after Putnam. They are appended in table order, using the same five-field data
			// format as above.
			for(int j = temp; j < NewDataFromFile.Rows.Count; j++)
			{
				GCity.GlobalCityName.Add(NewDataFromFile.Rows[j]["Place"].ToString());
				GCity.GlobalCityData.Add(NewDataFromFile.Rows[j]["Code"].ToString() +
					"#" + NewDataFromFile.Rows[j]["district"].ToString() + "#" + NewDataFromFile.Rows[j]["Latitude"].ToString() + 
					"#" + NewDataFromFile.Rows[j]["Longitude"].ToString() + "#");
			}
			// Set only after both lists are filled, recording in lowercase which letter's list
			// GCity now holds.
			GCity.gCode = "p";
		}
	}
}
