/*
 * Holds 88 built-in place names starting with R, in alphabetical order, with a parallel array of
 * data strings. InitializeCityUSAArray fills both arrays only when given the matching key value,
 * and CopyCityUSAData depends on that having happened. The copy empties GCity's name and data
 * lists and walks the built-in names. Before each name it inserts the rows for letter R whose
 * Place sorts earlier, then appends the remaining rows and sets gCode to r. Names and data are
 * always appended in pairs, so the two lists stay index-aligned.
 */
using System.Data;
using System;

namespace CityDB
{
	public class CityUSAR
	{
		/// <summary>
		/// Parallel to CityNam by index. Identical strings can appear for different names or
		/// repeated names, as at 40 and 42 (Richmond) and at 54 and 55 (Roanoke); each is kept as
		/// its own entry.
		/// </summary>
		private string[] CityDat;

		/// <summary>
		/// Alphabetical order is required for the merge to place file rows correctly. Repeats are
		/// normal: Randolph fills 7 through 12 and Richland 34 through 39, each copy with its own
		/// data string.
		/// </summary>
		private string[] CityNam;

		/// <summary>
		/// Any Lmt1 other than the tested value leaves both arrays untouched. On a new instance
		/// they stay null, and CopyCityUSAData then fails at CityNam.Length.
		/// </summary>
		public void InitializeCityUSAArray(int Lmt1)
		{
			if(Lmt1 == 0xe5498e)
			{
				CityNam = new string[88];
				CityNam[0] = "Rabun";
				CityNam[1] = "Racine";
				CityNam[2] = "Radford";
				CityNam[3] = "Raleigh";
				CityNam[4] = "Ralls";
				CityNam[5] = "Ramsey";
				CityNam[6] = "Ramsey";
				CityNam[7] = "Randolph";
				CityNam[8] = "Randolph";
				CityNam[9] = "Randolph";
				CityNam[10] = "Randolph";
				CityNam[11] = "Randolph";
				CityNam[12] = "Randolph";
				CityNam[13] = "Rankin";
				CityNam[14] = "Rapides";
				CityNam[15] = "Rappahannock";
				CityNam[16] = "Ravalli";
				CityNam[17] = "Ray";
				CityNam[18] = "Reagan";
				CityNam[19] = "Red lake";
				CityNam[20] = "Red river";
				CityNam[21] = "Red willow";
				CityNam[22] = "Redwood";
				CityNam[23] = "Refugio";
				CityNam[24] = "Reno";
				CityNam[25] = "Rensselaer";
				CityNam[26] = "Renville";
				CityNam[27] = "Renville";
				CityNam[28] = "Republic";
				CityNam[29] = "Reynolds";
				CityNam[30] = "Rice";
				CityNam[31] = "Rice";
				CityNam[32] = "Rich";
				CityNam[33] = "Richardson";
				CityNam[34] = "Richland";
				CityNam[35] = "Richland";
				CityNam[36] = "Richland";
				CityNam[37] = "Richland";
				CityNam[38] = "Richland";
				CityNam[39] = "Richland";
				CityNam[40] = "Richmond";
				CityNam[41] = "Richmond";
				CityNam[42] = "Richmond";
				CityNam[43] = "Richmond";
				CityNam[44] = "Richmond";
				CityNam[45] = "Riley";
				CityNam[46] = "Rincon";
				CityNam[47] = "Rio blanco";
				CityNam[48] = "Rio grande";
				CityNam[49] = "Rio grande";
				CityNam[50] = "Ripley";
				CityNam[51] = "Ripley";
				CityNam[52] = "Ritchie";
				CityNam[53] = "Riverside";
				CityNam[54] = "Roanoke";
				CityNam[55] = "Roanoke";
				CityNam[56] = "Roberts";
				CityNam[57] = "Robertson";
				CityNam[58] = "Robertson";
				CityNam[59] = "Rock";
				CityNam[60] = "Rock";
				CityNam[61] = "Rock";
				CityNam[62] = "Rock island";
				CityNam[63] = "Rockbridge";
				CityNam[64] = "Rockcastle";
				CityNam[65] = "Rockdale";
				CityNam[66] = "Rockingham";
				CityNam[67] = "Rockingham";
				CityNam[68] = "Rockland";
				CityNam[69] = "Rockwall";
				CityNam[70] = "Rogers";
				CityNam[71] = "Rolette";
				CityNam[72] = "Roscommon";
				CityNam[73] = "Roseau";
				CityNam[74] = "Rosebud";
				CityNam[75] = "Ross";
				CityNam[76] = "Rowan";
				CityNam[77] = "Rush";
				CityNam[78] = "Rush";
				CityNam[79] = "Rusk";
				CityNam[80] = "Rusk";
				CityNam[81] = "Russell";
				CityNam[82] = "Russell";
				CityNam[83] = "Russell";
				CityNam[84] = "Russell";
				CityNam[85] = "Rutherford";
				CityNam[86] = "Rutherford";
				CityNam[87] = "Rutland";

				// Must match CityNam in length and order; CopyCityUSAData reads CityDat[i] for
				// each index of CityNam.
				CityDat = new string[88];
				CityDat[0] = "GA##34:58N#83:23W#GA0001";
				CityDat[1] = "WI##42:43N#87:46W#WI0001";
				CityDat[2] = "VA##37:07N#80:34W#VA0001";
				CityDat[3] = "WV##37:45N#81:10W#WV0001";
				CityDat[4] = "MO##39:41N#91:24W#MO0001";
				CityDat[5] = "MN##45:16N#93:26W#MN0001";
				CityDat[6] = "ND##48:09N#99:05W#ND0001";
				CityDat[7] = "AR##33:55N#91:31W#AR0001";
				CityDat[8] = "MO##39:09N#94:29W#MO0001";
				CityDat[9] = "IN##40:15N#84:58W#IN0001";
				CityDat[10] = "NC##35:10N#80:48W#NC0001";
				CityDat[11] = "IL##40:22N#88:58W#IL0001";
				CityDat[12] = "AL##32:53N#86:54W#AL0001";
				CityDat[13] = "MS##32:17N#89:54W#MS0001";
				CityDat[14] = "LA##31:21N#92:35W#LA0001";
				CityDat[15] = "VA##38:11N#77:17W#VA0001";
				CityDat[16] = "MT##47:16N#114:10W#MT0001";
				CityDat[17] = "MO##39:20N#94:03W#MO0001";
				CityDat[18] = "TX##31:13N#96:46W#TX0001";
				CityDat[19] = "MN##47:52N#95:01W#MN0001";
				CityDat[20] = "LA##30:57N#91:39W#LA0001";
				CityDat[21] = "NE##40:13N#100:29W#NE0001";
				CityDat[22] = "MN##44:32N#95:07W#MN0001";
				CityDat[23] = "TX##28:18N#97:16W#TX0001";
				CityDat[24] = "KS##39:03N#95:07W#KS0001";
				CityDat[25] = "NY##42:38N#73:44W#NY0001";
				CityDat[26] = "ND##48:45N#101:17W#ND0001";
				CityDat[27] = "MN##44:47N#95:12W#MN0001";
				CityDat[28] = "KS##39:55N#97:49W#KS0001";
				CityDat[29] = "MO##37:24N#91:04W#MO0001";
				CityDat[30] = "MN##45:45N#94:13W#MN0001";
				CityDat[31] = "KS##39:34N#97:33W#KS0001";
				CityDat[32] = "UT##41N#111:41W#UT0001";
				CityDat[33] = "NE##41:05N#96:58W#NE0001";
				CityDat[34] = "OH##40:31N#83:44W#OH0001";
				CityDat[35] = "WI##43:20N#90:23W#WI0001";
				CityDat[36] = "LA##30:08N#91:10W#LA0001";
				CityDat[37] = "MT##48:49N#106:03W#MT0001";
				CityDat[38] = "IL##39:23N#88:38W#IL0001";
				CityDat[39] = "SC##33:57N#81:41W#SC0001";
				CityDat[40] = "VA##37:33N#77:27W#VA0001";
				CityDat[41] = "NC##34:57N#79:45W#NC0001";
				CityDat[42] = "VA##37:33N#77:27W#VA0001";
				CityDat[43] = "GA##31:56N#81:18W#GA0001";
				CityDat[44] = "NY##42:47N#77:31W#NY0001";
				CityDat[45] = "KS##39:17N#96:49W#KS0001";
				CityDat[46] = "PR##18:20N#67:15W#PR0001";
				CityDat[47] = "CO##39:44N#107:56W#CO0001";
				CityDat[48] = "CO##37:43N#107:19W#CO0001";
				CityDat[49] = "PR##18:22N#65:49W#PR0001";
				CityDat[50] = "IN##41:06N#86:39W#IN0001";
				CityDat[51] = "MO##39:08N#94:18W#MO0001";
				CityDat[52] = "WV##40:03N#80:43W#WV0001";
				CityDat[53] = "CA##33:59N#117:22W#CA0001";
				CityDat[54] = "VA##37:16N#79:56W#VA0001";
				CityDat[55] = "VA##37:16N#79:56W#VA0001";
				CityDat[56] = "TX##31:50N#100:30W#TX0001";
				CityDat[57] = "TN##35:15N#88:43W#TN0001";
				CityDat[58] = "TX##33:33N#101:30W#TX0001";
				CityDat[59] = "NE##41:07N#98:49W#NE0001";
				CityDat[60] = "WI##42:43N#90:40W#WI0001";
				CityDat[61] = "MN##44:04N#96:07W#MN0001";
				CityDat[62] = "IL##41:30N#90:34W#IL0001";
				CityDat[63] = "VA##37:54N#79:24W#VA0001";
				CityDat[64] = "KY##36:53N#87:59W#KY0001";
				CityDat[65] = "GA##33:47N#84:26W#GA0001";
				CityDat[66] = "NC##34:56N#79:46W#NC0001";
				CityDat[67] = "NH##43:03N#70:56W#NH0001";
				CityDat[68] = "NY##41:03N#73:57W#NY0001";
				CityDat[69] = "TX##32:55N#96:27W#TX0001";
				CityDat[70] = "OK##36:55N#95:11W#OK0001";
				CityDat[71] = "ND##48:39N#99:50W#ND0001";
				CityDat[72] = "MI##44:29N#84:35W#MI0001";
				CityDat[73] = "MN##48:50N#95:45W#MN0001";
				CityDat[74] = "MT##46:16N#106:26W#MT0001";
				CityDat[75] = "OH##39:18N#84:39W#OH0001";
				CityDat[76] = "NC##34:30N#78:16W#NC0001";
				CityDat[77] = "IN##39:36N#85:26W#IN0001";
				CityDat[78] = "KS##39:21N#99:26W#KS0001";
				CityDat[79] = "TX##31:47N#95:09W#TX0001";
				CityDat[80] = "WI##44:54N#91:50W#WI0001";
				CityDat[81] = "KS##38:53N#98:51W#KS0001";
				CityDat[82] = "AL##33:50N#87:50W#AL0001";
				CityDat[83] = "KY##38:31N#82:41W#KY0001";
				CityDat[84] = "VA##37:01N#81:59W#VA0001";
				CityDat[85] = "NC##35:45N#81:32W#NC0001";
				CityDat[86] = "TN##36:07N#88:59W#TN0001";
				CityDat[87] = "VT##43:36N#72:58W#VT0001";
			}
		}

		/// <summary>
		/// Replaces GCity's contents with the built-in R entries merged with rows from
		/// GetDataFromFile("USA", "R"), read only when GlobalCityVar.CityFileExists is true.
		/// </summary>
		public void CopyCityUSAData(ref GlobalCityVar GCity)
		{
			GCity.GlobalCityName.Clear();
			GCity.GlobalCityData.Clear();
			// The empty default table gives Rows.Count 0, so with no file only the 88 built-in
			// entries are copied.
			DataTable NewDataFromFile = new DataTable();

			if(GlobalCityVar.CityFileExists)
			{
				NewAdditionOnCity NewCity = new NewAdditionOnCity();
				NewDataFromFile = NewCity.GetDataFromFile("USA", "R");
			}

			// Number of file rows added so far, used as the start of every inner scan. With rows
			// sorted by Place it always points at the first row not yet placed.
			int temp = 0;
			for(int i = 0; i < CityNam.Length; i++)
			{
				for(int j = temp; j < NewDataFromFile.Rows.Count; j++)
				{
					// Example: built-in Rabun and a row Rabbit. Rabun vs Rabbit compares u against
					// b and is positive, so Rabbit is added first and temp becomes 1. For a row
					// named Rock, the comparison is zero at each of the three Rock entries (59 to
					// 61), so the row is first added at Rock island, after all three.
					if((CityNam[i].CompareTo(NewDataFromFile.Rows[j]["Place"].ToString()) > 0))
					{
						GCity.GlobalCityName.Add(NewDataFromFile.Rows[j]["Place"].ToString());
						GCity.GlobalCityData.Add(NewDataFromFile.Rows[j]["Code"].ToString() +
							"#" + NewDataFromFile.Rows[j]["district"].ToString() + "#" + NewDataFromFile.Rows[j]["Latitude"].ToString() + 
							"#" + NewDataFromFile.Rows[j]["Longitude"].ToString() + "#");
						temp++;
					}
				}
				// Added after the rows placed before it, so the name and its data string share one
				// index in GCity's lists.
				GCity.GlobalCityName.Add(CityNam[i]);
				GCity.GlobalCityData.Add(CityDat[i]);
			}
			// Rows sorting at or after Rutland, or otherwise not placed above, are appended here
			// in table order.
			for(int j = temp; j < NewDataFromFile.Rows.Count; j++)
			{
				GCity.GlobalCityName.Add(NewDataFromFile.Rows[j]["Place"].ToString());
				GCity.GlobalCityData.Add(NewDataFromFile.Rows[j]["Code"].ToString() +
					"#" + NewDataFromFile.Rows[j]["district"].ToString() + "#" + NewDataFromFile.Rows[j]["Latitude"].ToString() + 
					"#" + NewDataFromFile.Rows[j]["Longitude"].ToString() + "#");
			}
			// Marks GCity as holding the R list, set only once both lists are complete.
			GCity.gCode = "r";
		}
	}
}
