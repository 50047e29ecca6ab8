/*
 * Builds a fixed table of 237 places whose names begin with S, each paired with a '#'-separated
 * location string, and merges it with optional extra rows from a city file into the caller's
 * GlobalCityVar. InitializeCityUSAArray fills the two parallel arrays, but only when it is given
 * one exact value. It must have done so before CopyCityUSAData runs, because the copy reads
 * cityUSA.Length. CopyCityUSAData clears the caller's name and data lists and walks the built-in
 * names in order. Ahead of each name it inserts any file rows that compare lower, appends the
 * leftover rows at the end, and finally sets gCode to "s".
 */
using System;
using System.Data;


namespace CityDB
{
	/// <summary>
	/// Instances keep their arrays between calls, so one successful InitializeCityUSAArray call can
	/// serve any number of later CopyCityUSAData calls on the same object.
	/// </summary>
	public class CityUSAS
	{
		/// <summary>
		/// Names of the built-in places, matched to cityLocat by index; null until
		/// InitializeCityUSAArray runs with its accepted value.
		/// </summary>
		private string[] cityUSA;

		/// <summary>
		/// Location strings matched to cityUSA by index. Each has five '#'-separated fields: a
		/// two-letter region, an empty field, latitude, longitude, and a code such as CA0001. For
		/// example, "CA##38:34N#121:29W#CA0001" belongs to Sacramento at index 4.
		/// </summary>
		private string[] cityLocat;

		/// <summary>
		/// Allocates and fills both arrays, but returns at once unless Lmt1 is exactly 15026574.
		/// Any other value is a no-op, so the fields stay null or keep whatever an earlier
		/// successful call stored. A repeat call with the accepted value replaces both arrays with
		/// fresh instances holding the same data.
		/// </summary>
		public void InitializeCityUSAArray(int Lmt1)
		{
			// The check comes before any allocation, so a rejected call changes no state at all.
			if (Lmt1 != 15026574)
			{
				return;
			}

            // Both arrays get the same length, 237, giving indices 0 to 236. The copy loop uses
            // cityUSA.Length to index cityLocat as well, so the two arrays must stay equal in
            // length and in entry order.
            cityUSA = new string[237];
            cityLocat = new string[237];

            // A name can repeat; the copies are separate entries told apart only by the cityLocat
            // value at the same index. For example, "Sabine" at index 1 pairs with a TX string and
            // at index 2 with an LA string, and "Scott" fills indices 63 to 72 with ten different
            // regions.
            this.cityUSA[0] = "Sabana grande";
            this.cityUSA[1] = "Sabine";
            this.cityUSA[2] = "Sabine";
            this.cityUSA[3] = "Sac";
            this.cityUSA[4] = "Sacramento";
            this.cityUSA[5] = "Saginaw";
            this.cityUSA[6] = "Saguache";
            this.cityUSA[7] = "Salem";
            this.cityUSA[8] = "Salem";
            this.cityUSA[9] = "Salinas";
            this.cityUSA[10] = "Saline";
            this.cityUSA[11] = "Saline";
            this.cityUSA[12] = "Saline";
            this.cityUSA[13] = "Saline";
            this.cityUSA[14] = "Salt lake";
            this.cityUSA[15] = "Saluda";
            this.cityUSA[16] = "San augustine";
            this.cityUSA[17] = "San benito";
            this.cityUSA[18] = "San bernardino";
            this.cityUSA[19] = "San diego";
            this.cityUSA[20] = "San francisco";
            this.cityUSA[21] = "San german";
            this.cityUSA[22] = "San jacinto";
            this.cityUSA[23] = "San joaquin";
            this.cityUSA[24] = "San Jose";
            this.cityUSA[25] = "San juan";
            this.cityUSA[26] = "San juan";
            this.cityUSA[27] = "San juan";
            this.cityUSA[28] = "San juan";
            this.cityUSA[29] = "San lorenzo";
            this.cityUSA[30] = "San luis obispo";
            this.cityUSA[31] = "San mateo";
            this.cityUSA[32] = "San miguel";
            this.cityUSA[33] = "San miguel";
            this.cityUSA[34] = "San patricio";
            this.cityUSA[35] = "San saba";
            this.cityUSA[36] = "San sebastian";
            this.cityUSA[37] = "Sanders";
            this.cityUSA[38] = "Sandusky";
            this.cityUSA[39] = "Sangamon";
            this.cityUSA[40] = "Sanilac";
            this.cityUSA[41] = "Santa barbara";
            this.cityUSA[42] = "Santa clara";
            this.cityUSA[43] = "Santa cruz";
            this.cityUSA[44] = "Santa cruz";
            this.cityUSA[45] = "Santa fe";
            this.cityUSA[46] = "Santa isabel";
            this.cityUSA[47] = "Santa rosa";
            this.cityUSA[48] = "Santa Rosa";
            this.cityUSA[49] = "Sarasota";
            this.cityUSA[50] = "Saratoga";
            this.cityUSA[51] = "Sauk";
            this.cityUSA[52] = "Saunders";
            this.cityUSA[53] = "Sawyer";
            this.cityUSA[54] = "Schenectady";
            this.cityUSA[55] = "Schley";
            this.cityUSA[56] = "Schoharie";
            this.cityUSA[57] = "Schoolcraft";
            this.cityUSA[58] = "Schuyler";
            this.cityUSA[59] = "Schuylkill";
            this.cityUSA[60] = "Scioto";
            this.cityUSA[61] = "Scotland";
            this.cityUSA[62] = "Scotland";
            this.cityUSA[63] = "Scott";
            this.cityUSA[64] = "Scott";
            this.cityUSA[65] = "Scott";
            this.cityUSA[66] = "Scott";
            this.cityUSA[67] = "Scott";
            this.cityUSA[68] = "Scott";
            this.cityUSA[69] = "Scott";
            this.cityUSA[70] = "Scott";
            this.cityUSA[71] = "Scott";
            this.cityUSA[72] = "Scott";
            this.cityUSA[73] = "Scotts bluff";
            this.cityUSA[74] = "Screven";
            this.cityUSA[75] = "Scurry";
            this.cityUSA[76] = "Searcy";
            this.cityUSA[77] = "Seattle";
            this.cityUSA[78] = "Sedgwick";
            this.cityUSA[79] = "Sedgwick";
            this.cityUSA[80] = "Seminole";
            this.cityUSA[81] = "Seminole";
            this.cityUSA[82] = "Seneca";
            this.cityUSA[83] = "Seneca";
            this.cityUSA[84] = "Sequatchie";
            this.cityUSA[85] = "Sequoyah";
            this.cityUSA[86] = "Sevier";
            this.cityUSA[87] = "Sevier";
            this.cityUSA[88] = "Seward";
            this.cityUSA[89] = "Seward";
            this.cityUSA[90] = "Sharkey";
            this.cityUSA[91] = "Sharp";
            this.cityUSA[92] = "Shasta";
            this.cityUSA[93] = "Shawnee";
            this.cityUSA[94] = "Sheboygan";
            this.cityUSA[95] = "Shelby";
            this.cityUSA[96] = "Shelby";
            this.cityUSA[97] = "Shelby";
            this.cityUSA[98] = "Shelby";
            this.cityUSA[99] = "Shelby";
            this.cityUSA[100] = "Shelby";
            this.cityUSA[101] = "Shelby";
            this.cityUSA[102] = "Shelby";
            this.cityUSA[103] = "Shelby";
            this.cityUSA[104] = "Shenandoah";
            this.cityUSA[105] = "Sherburne";
            this.cityUSA[106] = "Sheridan";
            this.cityUSA[107] = "Sheridan";
            this.cityUSA[108] = "Sherman";
            this.cityUSA[109] = "Sherman";
            this.cityUSA[110] = "Sherman";
            this.cityUSA[111] = "Shiawassee";
            this.cityUSA[112] = "Shoshone";
            this.cityUSA[113] = "Sierra";
            this.cityUSA[114] = "Sierra";
            this.cityUSA[115] = "Silver bow";
            this.cityUSA[116] = "Simpson";
            this.cityUSA[117] = "Sioux";
            this.cityUSA[118] = "Siskiyou";
            this.cityUSA[119] = "Sitka";
            this.cityUSA[120] = "Skagit";
            this.cityUSA[121] = "Skagway-yakutat-angoon";
            this.cityUSA[122] = "Skamania";
            this.cityUSA[123] = "Smith";
            this.cityUSA[124] = "Smith";
            this.cityUSA[125] = "Smith";
            this.cityUSA[126] = "Smith";
            this.cityUSA[127] = "Snohomish";
            this.cityUSA[128] = "Snyder";
            this.cityUSA[129] = "Socorro";
            this.cityUSA[130] = "Solano";
            this.cityUSA[131] = "Somerset";
            this.cityUSA[132] = "Somerset";
            this.cityUSA[133] = "Somerset";
            this.cityUSA[134] = "Somerset";
            this.cityUSA[135] = "Sonoma";
            this.cityUSA[136] = "South boston";
            this.cityUSA[137] = "Southampton";
            this.cityUSA[138] = "Spalding";
            this.cityUSA[139] = "Spartanburg";
            this.cityUSA[140] = "Spencer";
            this.cityUSA[141] = "Spencer";
            this.cityUSA[142] = "Spink";
            this.cityUSA[143] = "Spokane";
            this.cityUSA[144] = "Spotsylvania";
            this.cityUSA[145] = "Springfield";
            this.cityUSA[146] = "Springfield";
            this.cityUSA[147] = "St bernard";
            this.cityUSA[148] = "St charles";
            this.cityUSA[149] = "St charles";
            this.cityUSA[150] = "St clair";
            this.cityUSA[151] = "St clair";
            this.cityUSA[152] = "St clair";
            this.cityUSA[153] = "St clair";
            this.cityUSA[154] = "St croix";
            this.cityUSA[155] = "St francis";
            this.cityUSA[156] = "St francois";
            this.cityUSA[157] = "St james";
            this.cityUSA[158] = "St johns";
            this.cityUSA[159] = "St joseph";
            this.cityUSA[160] = "St joseph";
            this.cityUSA[161] = "St landry";
            this.cityUSA[162] = "St lawrence";
            this.cityUSA[163] = "St louis";
            this.cityUSA[164] = "St louis";
            this.cityUSA[165] = "St louis city";
            this.cityUSA[166] = "St lucie";
            this.cityUSA[167] = "St martin";
            this.cityUSA[168] = "St marys";
            this.cityUSA[169] = "St tammany";
            this.cityUSA[170] = "Stafford";
            this.cityUSA[171] = "Stafford";
            this.cityUSA[172] = "Stamford";
            this.cityUSA[173] = "Stanislaus";
            this.cityUSA[174] = "Stanley";
            this.cityUSA[175] = "Stanly";
            this.cityUSA[176] = "Stanton";
            this.cityUSA[177] = "Stanton";
            this.cityUSA[178] = "Stark";
            this.cityUSA[179] = "Stark";
            this.cityUSA[180] = "Stark";
            this.cityUSA[181] = "Starr";
            this.cityUSA[182] = "Staunton";
            this.cityUSA[183] = "Ste genevieve";
            this.cityUSA[184] = "Steele";
            this.cityUSA[185] = "Steele";
            this.cityUSA[186] = "Stephens";
            this.cityUSA[187] = "Stephens";
            this.cityUSA[188] = "Sterling";
            this.cityUSA[189] = "Steuben";
            this.cityUSA[190] = "Steuben";
            this.cityUSA[191] = "Stevens";
            this.cityUSA[192] = "Stevens";
            this.cityUSA[193] = "Stewart";
            this.cityUSA[194] = "Stewart";
            this.cityUSA[195] = "Stillwater";
            this.cityUSA[196] = "Stoddard";
            this.cityUSA[197] = "Stokes";
            this.cityUSA[198] = "Stone";
            this.cityUSA[199] = "Stone";
            this.cityUSA[200] = "Stone";
            this.cityUSA[201] = "Stonewall";
            this.cityUSA[202] = "Story";
            this.cityUSA[203] = "Strafford";
            this.cityUSA[204] = "Suffolk";
            this.cityUSA[205] = "Suffolk";
            this.cityUSA[206] = "Suffolk";
            this.cityUSA[207] = "Sullivan";
            this.cityUSA[208] = "Sullivan";
            this.cityUSA[209] = "Sullivan";
            this.cityUSA[210] = "Sullivan";
            this.cityUSA[211] = "Sullivan";
            this.cityUSA[212] = "Sullivan";
            this.cityUSA[213] = "Sully";
            this.cityUSA[214] = "Summers";
            this.cityUSA[215] = "Summit";
            this.cityUSA[216] = "Summit";
            this.cityUSA[217] = "Summit";
            this.cityUSA[218] = "Sumner";
            this.cityUSA[219] = "Sumter";
            this.cityUSA[220] = "Sumter";
            this.cityUSA[221] = "Sumter";
            this.cityUSA[222] = "Sumter";
            this.cityUSA[223] = "Sunflower";
            this.cityUSA[224] = "Surry";
            this.cityUSA[225] = "Susquehanna";
            this.cityUSA[226] = "Sussex";
            this.cityUSA[227] = "Sussex";
            this.cityUSA[228] = "Sussex";
            this.cityUSA[229] = "Sutter";
            this.cityUSA[230] = "Sutton";
            this.cityUSA[231] = "Suwannee";
            this.cityUSA[232] = "Swain";
            this.cityUSA[233] = "Sweet grass";
            this.cityUSA[234] = "Sweetwater";
            this.cityUSA[235] = "Swift";
            this.cityUSA[236] = "Switzerland";

			// The latitude is degrees:minutes followed by N and the longitude degrees:minutes
			// followed by W; here that is 18:04N and 66:57W for index 0.
			this.cityLocat[0] = "PR##18:04N#66:57W#PR0001";
			this.cityLocat[1] = "TX##29:43N#93:52W#TX0001";
			this.cityLocat[2] = "LA##30:50N#93:50W#LA0001";
			this.cityLocat[3] = "IA##42:25N#94:59W#IA0001";
			this.cityLocat[4] = "CA##38:34N#121:29W#CA0001";
			this.cityLocat[5] = "MI##43:25N#83:57W#MI0001";
			this.cityLocat[6] = "CO##38:05N#106:05W#CO0001";
			this.cityLocat[7] = "NJ##39:34N#75:28W#NJ0001";
			this.cityLocat[8] = "VA##37:17N#80:03W#VA0001";
			this.cityLocat[9] = "PR##17:58N#66:17W#PR0001";
			this.cityLocat[10] = "AR##33:52N#92:16W#AR0001";
			this.cityLocat[11] = "IL##38:47N#89:39W#IL0001";
			this.cityLocat[12] = "MO##40:31N#93:43W#MO0001";
			this.cityLocat[13] = "KS##39:04N#99:07W#KS0001";
			this.cityLocat[14] = "UT##40:45N#111:53W#UT0001";
			// Minutes can be absent, as in 34N here, so code reading the latitude field cannot
			// assume it always contains a colon.
			this.cityLocat[15] = "SC##34N#81:46W#SC0001";
			this.cityLocat[16] = "TX##31:31N#94:06W#TX0001";
			this.cityLocat[17] = "CA##36:30N#121:04W#CA0001";
			this.cityLocat[18] = "CA##34:07N#117:18W#CA0001";
			this.cityLocat[19] = "CA##32:42N#117:09W#CA0001";
			this.cityLocat[20] = "CA##37:46N#122:25W#CA0001";
			this.cityLocat[21] = "PR##18:05N#67:02W#PR0001";
			this.cityLocat[22] = "TX##35:12N#101:53W#TX0001";
			this.cityLocat[23] = "CA##36:36N#120:11W#CA0001";
			this.cityLocat[24] = "CA##37:20N#121:53W#CA0001";
			this.cityLocat[25] = "CO##37:07N#104:45W#CO0001";
			this.cityLocat[26] = "NM##35:08N#105:21W#NM0001";
			this.cityLocat[27] = "PR##18:28N#66:06W#PR0001";
			this.cityLocat[28] = "UT##37:10N#109:30W#UT0001";
			this.cityLocat[29] = "PR##18:11N#65:57W#PR0001";
			this.cityLocat[30] = "CA##35:16N#120:39W#CA0001";
			this.cityLocat[31] = "CA##37:33N#122:19W#CA0001";
			this.cityLocat[32] = "CO##37:56N#107:50W#CO0001";
			this.cityLocat[33] = "NM##35:22N#105:27W#NM0001";
			this.cityLocat[34] = "TX##27:57N#97:46W#TX0001";
			this.cityLocat[35] = "TX##31:11N#98:43W#TX0001";
			this.cityLocat[36] = "PR##18:20N#66:59W#PR0001";
			this.cityLocat[37] = "MT##46:17N#107:05W#MT0001";
			this.cityLocat[38] = "OH##41:26N#82:42W#OH0001";
			this.cityLocat[39] = "IL##39:52N#88:51W#IL0001";
			this.cityLocat[40] = "MI##43:24N#82:35W#MI0001";
			this.cityLocat[41] = "CA##34:25N#119:42W#CA0001";
			this.cityLocat[42] = "CA##37:20N#121:15W#CA0001";
			this.cityLocat[43] = "CA##36:58N#122:01W#CA0001";
			this.cityLocat[44] = "AZ##32:02N#114:54W#AZ0001";
			this.cityLocat[45] = "NM##35:41N#105:56W#NM0001";
			this.cityLocat[46] = "PR##17:58N#66:24W#PR0001";
			this.cityLocat[47] = "FL##30:23N#86:13W#FL0001";
			this.cityLocat[48] = "CA##38:26N#122:43W#CA0001";
			this.cityLocat[49] = "FL##27:20N#82:31W#FL0001";
			this.cityLocat[50] = "NY##43:04N#73:37W#NY0001";
			this.cityLocat[51] = "WI##43:16N#89:43W#WI0001";
			this.cityLocat[52] = "NE##41:35N#98:53W#NE0001";
			this.cityLocat[53] = "WI##44:49N#87:23W#WI0001";
			this.cityLocat[54] = "NY##42:48N#73:56W#NY0001";
			this.cityLocat[55] = "GA##31:14N#83:49W#GA0001";
			this.cityLocat[56] = "NY##42:39N#74:18W#NY0001";
			this.cityLocat[57] = "MI##42:06N#85:38W#MI0001";
			this.cityLocat[58] = "NY##43:06N#75:06W#NY0001";
			this.cityLocat[59] = "PA##39:56N#75:11W#PA0001";
			this.cityLocat[60] = "OH##40:16N#83:08W#OH0001";
			this.cityLocat[61] = "MO##37:04N#94:22W#MO0001";
			this.cityLocat[62] = "NC##36:07N#77:25W#NC0001";
			this.cityLocat[63] = "MS##33:35N#91:04W#MS0001";
			this.cityLocat[64] = "TN##35:39N#84:45W#TN0001";
			this.cityLocat[65] = "MN##45:33N#96:03W#MN0001";
			this.cityLocat[66] = "VA##38:55N#77:48W#VA0001";
			this.cityLocat[67] = "KY##39:02N#84:34W#KY0001";
			this.cityLocat[68] = "KS##38:28N#100:54W#KS0001";
			this.cityLocat[69] = "IN##39:11N#87:27W#IN0001";
			this.cityLocat[70] = "IL##39:28N#90:06W#IL0001";
			this.cityLocat[71] = "MO##36:33N#93:06W#MO0001";
			this.cityLocat[72] = "AR##34:41N#92:05W#AR0001";
			this.cityLocat[73] = "NE##41:52N#103:40W#NE0001";
			this.cityLocat[74] = "GA##31:29N#82:01W#GA0001";
			this.cityLocat[75] = "TX##32:31N#96:22W#TX0001";
			this.cityLocat[76] = "AR##35:15N#91:44W#AR0001";
			this.cityLocat[77] = "WA##47:36N#122:19W#WA0001";
			this.cityLocat[78] = "KS##37:55N#97:25W#KS0001";
			this.cityLocat[79] = "CO##40:56N#102:31W#CO0001";
			this.cityLocat[80] = "FL##30:28N#86:24W#FL0001";
			this.cityLocat[81] = "OK##35:13N#96:40W#OK0001";
			this.cityLocat[82] = "OH##39:56N#81:27W#OH0001";
			this.cityLocat[83] = "NY##42:50N#77:05W#NY0001";
			this.cityLocat[84] = "TN##35:06N#85:35W#TN0001";
			this.cityLocat[85] = "OK##36:22N#95:33W#OK0001";
			this.cityLocat[86] = "UT##38:35N#112:15W#UT0001";
			this.cityLocat[87] = "TN##35:52N#83:33W#TN0001";
			this.cityLocat[88] = "KS##38:10N#98:47W#KS0001";
			this.cityLocat[89] = "NE##40:54N#97:05W#NE0001";
			this.cityLocat[90] = "MS##34N#90:03W#MS0001";
			this.cityLocat[91] = "AR##36:14N#93:54W#AR0001";
			this.cityLocat[92] = "CA##40:35N#122:29W#CA0001";
			this.cityLocat[93] = "KS##39:02N#94:43W#KS0001";
			this.cityLocat[94] = "WI##43:45N#87:42W#WI0001";
			this.cityLocat[95] = "MO##39:58N#93:01W#MO0001";
			this.cityLocat[96] = "IL##38:30N#88:06W#IL0001";
			this.cityLocat[97] = "IN##41:11N#87:20W#IN0001";
			this.cityLocat[98] = "TN##35:12N#89:54W#TN0001";
			this.cityLocat[99] = "OH##40:52N#82:39W#OH0001";
			this.cityLocat[100] = "TX##30:01N#96:35W#TX0001";
			this.cityLocat[101] = "IA##41:30N#95:27W#IA0001";
			this.cityLocat[102] = "KY##38:13N#85:44W#KY0001";
			this.cityLocat[103] = "AL##33:06N#86:35W#AL0001";
			this.cityLocat[104] = "VA##38:41N#78:41W#VA0001";
			this.cityLocat[105] = "MN##43:39N#94:43W#MN0001";
			this.cityLocat[106] = "WY##44:47N#106:57W#WY0001";
			this.cityLocat[107] = "MT##45:27N#112:11W#MT0001";
			this.cityLocat[108] = "NE##41:18N#98:52W#NE0001";
			this.cityLocat[109] = "TX##33:38N#96:36W#TX0001";
			this.cityLocat[110] = "KS##37:15N#95:03W#KS0001";
			this.cityLocat[111] = "MI##42:55N#84:04W#MI0001";
			this.cityLocat[112] = "ID##42:56N#114:24W#ID0001";
			this.cityLocat[113] = "NM##35:04N#106:31W#NM0001";
			this.cityLocat[114] = "CA##36:59N#119:20W#CA0001";
			this.cityLocat[115] = "MT##46N#112:40W#MT0001";
			this.cityLocat[116] = "KY##37:40N#83:22W#KY0001";
			this.cityLocat[117] = "IA##42:30N#96:24W#IA0001";
			this.cityLocat[118] = "CA##42N#124W#CA0001";
			this.cityLocat[119] = "AK##57:03N#135:19W#AK0001";
			this.cityLocat[120] = "WA##48:23N#122:21W#WA0001";
			this.cityLocat[121] = "AK##59:27N#135:18W#AK0001";
			this.cityLocat[122] = "WA##45:37N#122:02W#WA0001";
			this.cityLocat[123] = "TN##35:57N#85:48W#TN0001";
			this.cityLocat[124] = "KS##39:27N#100:47W#KS0001";
			this.cityLocat[125] = "MS##34:04N#88:23W#MS0001";
			this.cityLocat[126] = "TX##31:03N#97:21W#TX0001";
			this.cityLocat[127] = "WA##47:54N#122:05W#WA0001";
			this.cityLocat[128] = "PA##40:53N#79:15W#PA0001";
			this.cityLocat[129] = "NM##34:03N#106:53W#NM0001";
			this.cityLocat[130] = "CA##38:08N#122:14W#CA0001";
			this.cityLocat[131] = "MD##38:57N#77:05W#MD0001";
			this.cityLocat[132] = "ME##45:36N#69:47W#ME0001";
			this.cityLocat[133] = "NJ##40:16N#74:50W#NJ0001";
			this.cityLocat[134] = "PA##40N#79:04W#PA0001";
			this.cityLocat[135] = "CA##38:17N#122:27W#CA0001";
			this.cityLocat[136] = "VA##36:41N#78:54W#VA0001";
			this.cityLocat[137] = "VA##37:02N#76:21W#VA0001";
			this.cityLocat[138] = "GA##32:17N#83:59W#GA0001";
			this.cityLocat[139] = "SC##34:56N#81:55W#SC0001";
			this.cityLocat[140] = "KY##38:03N#83:57W#KY0001";
			this.cityLocat[141] = "IN##39:17N#86:45W#IN0001";
			this.cityLocat[142] = "SD##42:51N#96:44W#SD0001";
			this.cityLocat[143] = "WA##47:39N#117:25W#WA0001";
			this.cityLocat[144] = "VA##38:12N#77:35W#VA0001";
			this.cityLocat[145] = "MO##37:12N#93:17W#MO0001";
			this.cityLocat[146] = "IL##39:48N#89:38W#IL0001";
			this.cityLocat[147] = "LA##29:52N#89:51W#LA0001";
			this.cityLocat[148] = "MO##38:47N#90:28W#MO0001";
			this.cityLocat[149] = "LA##29:43N#90:36W#LA0001";
			this.cityLocat[150] = "IL##38:32N#89:59W#IL0001";
			this.cityLocat[151] = "MI##42:49N#82:29W#MI0001";
			this.cityLocat[152] = "MO##38:20N#90:58W#MO0001";
			this.cityLocat[153] = "AL##32:19N#86:37W#AL0001";
			this.cityLocat[154] = "WI##45:31N#92:16W#WI0001";
			this.cityLocat[155] = "AR##36:27N#90:08W#AR0001";
			this.cityLocat[156] = "MO##37:52N#90:31W#MO0001";
			this.cityLocat[157] = "LA##29:58N#90:49W#LA0001";
			this.cityLocat[158] = "FL##30:17N#81:42W#FL0001";
			this.cityLocat[159] = "IN##41:08N#85:04W#IN0001";
			this.cityLocat[160] = "MI##42:06N#86:28W#MI0001";
			this.cityLocat[161] = "LA##30:50N#92:15W#LA0001";
			this.cityLocat[162] = "NY##44:10N#76:10W#NY0001";
			this.cityLocat[163] = "MO##38:37N#90:11W#MO0001";
			this.cityLocat[164] = "MN##44:56N#93:20W#MN0001";
			this.cityLocat[165] = "MO##38:40N#90:15W#MO0001";
			this.cityLocat[166] = "FL##27:29N#80:20W#FL0001";
			this.cityLocat[167] = "LA##30:07N#91:50W#LA0001";
			this.cityLocat[168] = "MD##38:11N#76:26W#MD0001";
			this.cityLocat[169] = "LA##30:23N#89:53W#LA0001";
			this.cityLocat[170] = "VA##38:25N#77:24W#VA0001";
			this.cityLocat[171] = "KS##37:57N#98:36W#KS0001";
			this.cityLocat[172] = "CT##41:3N#73:32W#CT0001";
			this.cityLocat[173] = "CA##38:08N#120:22W#CA0001";
			this.cityLocat[174] = "SD##43:32N#97:23W#SD0001";
			this.cityLocat[175] = "NC##35:54N#80:34W#NC0001";
			this.cityLocat[176] = "KS##38:32N#95:03W#KS0001";
			this.cityLocat[177] = "NE##41:57N#97:13W#NE0001";
			this.cityLocat[178] = "OH##40:18N#82:50W#OH0001";
			this.cityLocat[179] = "IL##40:59N#89:44W#IL0001";
			this.cityLocat[180] = "ND##48:27N#98:53W#ND0001";
			this.cityLocat[181] = "TX##32:28N#95:06W#TX0001";
			this.cityLocat[182] = "VA##38:08N#79:04W#VA0001";
			this.cityLocat[183] = "MO##37:59N#90:03W#MO0001";
			this.cityLocat[184] = "ND##46:51N#99:54W#ND0001";
			this.cityLocat[185] = "MN##43:59N#93:13W#MN0001";
			this.cityLocat[186] = "GA##33:47N#83:09W#GA0001";
			this.cityLocat[187] = "TX##32:13N#98:12W#TX0001";
			this.cityLocat[188] = "TX##31:50N#100:59W#TX0001";
			this.cityLocat[189] = "NY##43:19N#75:17W#NY0001";
			this.cityLocat[190] = "IN##41:31N#85:01W#IN0001";
			this.cityLocat[191] = "MN##45:28N#96:11W#MN0001";
			this.cityLocat[192] = "WA##48N#122:03W#WA0001";
			this.cityLocat[193] = "GA##33:25N#83:51W#GA0001";
			this.cityLocat[194] = "TN##36:19N#87:50W#TN0001";
			this.cityLocat[195] = "MT##48:30N#114:30W#MT0001";
			this.cityLocat[196] = "MO##36:47N#90:02W#MO0001";
			this.cityLocat[197] = "NC##35:42N#77:15W#NC0001";
			this.cityLocat[198] = "AR##35:04N#91:53W#AR0001";
			this.cityLocat[199] = "MO##37:36N#91:20W#MO0001";
			this.cityLocat[200] = "MS##33:25N#90:54W#MS0001";
			this.cityLocat[201] = "TX##30:14N#98:39W#TX0001";
			this.cityLocat[202] = "IA##42:11N#93:35W#IA0001";
			this.cityLocat[203] = "NH##43:19N#71:11W#NH0001";
			this.cityLocat[204] = "VA##36:43N#76:35W#VA0001";
			this.cityLocat[205] = "NY##40:52N#74:49W#NY0001";
			this.cityLocat[206] = "MA##42:23N#70:59W#MA0001";
			this.cityLocat[207] = "NY##43:03N#75:50W#NY0001";
			this.cityLocat[208] = "MO##38:12N#91:09W#MO0001";
			this.cityLocat[209] = "TN##36:28N#82:35W#TN0001";
			this.cityLocat[210] = "NH##43N#72:13W#NH0001";
			this.cityLocat[211] = "IN##39:05N#87:24W#IN0001";
			this.cityLocat[212] = "PA##41:48N#76:57W#PA0001";
			this.cityLocat[213] = "SD##43:23N#99:36W#SD0001";
			this.cityLocat[214] = "WV##39:09N#80:49W#WV0001";
			this.cityLocat[215] = "CO##37:25N#106:35W#CO0001";
			this.cityLocat[216] = "OH##40:40N#80:53W#OH0001";
			this.cityLocat[217] = "UT##37:48N#112:56W#UT0001";
			this.cityLocat[218] = "KS##39:11N#97:44W#KS0001";
			this.cityLocat[219] = "GA##31:56N#84:15W#GA0001";
			this.cityLocat[220] = "AL##33:21N#87:07W#AL0001";
			this.cityLocat[221] = "FL##28:44N#82:03W#FL0001";
			this.cityLocat[222] = "SC##33:55N#80:20W#SC0001";
			this.cityLocat[223] = "MS##33:32N#90:32W#MS0001";
			this.cityLocat[224] = "VA##37:08N#76:50W#VA0001";
			this.cityLocat[225] = "PA##41:56N#75:36W#PA0001";
			this.cityLocat[226] = "DE##38:33N#75:03W#DE0001";
			this.cityLocat[227] = "VA##36:54N#77:16W#VA0001";
			this.cityLocat[228] = "NJ##41:12N#74:36W#NJ0001";
			this.cityLocat[229] = "CA##39:09N#121:44W#CA0001";
			this.cityLocat[230] = "TX##30:49N#96:31W#TX0001";
			this.cityLocat[231] = "FL##30:23N#82:57W#FL0001";
			this.cityLocat[232] = "NC##35:53N#76:36W#NC0001";
			this.cityLocat[233] = "MT##48:59N#111:57W#MT0001";
			this.cityLocat[234] = "WY##42:34N#107:54W#WY0001";
			this.cityLocat[235] = "MN##48:51N#95:13W#MN0001";
			this.cityLocat[236] = "IN##39:16N#87:03W#IN0001";
		}

		/// <summary>
		/// Replaces the contents of GCity's name and data lists with the built-in entries merged
		/// with the file rows in a single forward pass. The counter n records how many file rows
		/// have already been emitted, so each built-in name looks only at rows from n onward. For
		/// the merged output to come out in order, the file rows must already be sorted ascending
		/// by Place under the same string comparison. If InitializeCityUSAArray has not filled
		/// cityUSA, reading its Length throws NullReferenceException.
		/// </summary>
		public void CopyCityUSAData(ref GlobalCityVar GCity)
		{
			// Both lists are cleared together, and each later Add to one is paired with an Add to
			// the other, so a given index in GlobalCityName and GlobalCityData refers to the same
			// place.
			GCity.GlobalCityName.Clear();
			GCity.GlobalCityData.Clear();
			
			// Starts as an empty table with no rows. When the file flag is false, both row loops
			// run zero times and only the 237 built-in entries are copied.
			DataTable data = new DataTable();
			if (GlobalCityVar.CityFileExists)
			{
				var cityFile = new NewAdditionOnCity();
                // The returned rows must carry the Place, Code, district, Latitude and Longitude
                // columns used below, because DataRow's string indexer throws ArgumentException
                // for an unknown column name.
                data = cityFile.GetDataFromFile("USA", "S");
			}
			
			// Shared across every built-in name rather than reset per name, so each file row is
			// offered to successive names only until it is emitted once.
			int n = 0;
			// Built-in entries are emitted in array order, so the output keeps their sequence,
			// with file rows interleaved between them.
			for (int i = 0; i < this.cityUSA.Length; i++)
			{
				// Scans every remaining row instead of stopping at the first one that sorts
				// higher. With sorted rows, the rows added here form one contiguous run starting
				// at n, so n ends just past them, and the later rows in the same scan compare no
				// lower and are skipped.
				for (int j = n; j < data.Rows.Count; j++)
				{
					// CompareTo is a culture-sensitive comparison under the current culture, so
					// case is not the primary difference between names. Trace with file rows
					// "Saba" and "Sable": for "Sabana grande", "Saba" compares lower and is added
					// (n becomes 1), while "Sable" is higher and skipped. For both "Sabine"
					// entries, "Sable" is still higher. For "Sac", "Sable" compares lower and is
					// added (n becomes 2). The result is Saba, Sabana grande, Sabine, Sabine,
					// Sable, Sac.
					if (this.cityUSA[i].CompareTo(data.Rows[j]["Place"].ToString()) > 0)
					{
						GCity.GlobalCityName.Add(data.Rows[j]["Place"].ToString());
						// The data string is built as Code#district#Latitude#Longitude#. Split on
						// '#', it puts latitude and longitude at positions 2 and 3, just as in the
						// built-in strings, though the other fields differ: here the last field is
						// empty, while built-in strings end with a code like TX0001. A null column
						// value comes back as DBNull, which adds an empty string, and the same
						// holds for Place.
						GCity.GlobalCityData.Add(data.Rows[j]["Code"] + "#" + data.Rows[j]["district"] + "#" + data.Rows[j]["Latitude"] + "#" + data.Rows[j]["Longitude"] + "#");
						// Advances n in step with j for contiguous sorted rows, so the next
						// built-in name starts its scan just past the rows emitted here.
						n++;
					}
				}
				// A file row whose Place equals this name, where CompareTo returns 0, is not
				// emitted before it. Such a row goes out later, ahead of the next built-in name
				// that compares higher, or in the trailing loop. A file "Sabine" would therefore
				// land after both built-in "Sabine" entries and before "Sac".
				GCity.GlobalCityName.Add(this.cityUSA[i]);
				GCity.GlobalCityData.Add(this.cityLocat[i]);
			}
			// File rows that sort after the last built-in name are added at the end.
			for (int j = n; j < data.Rows.Count; j++)
			{
				// With sorted input these are the rows from n to the end, such as any Place that
				// compares higher than "Switzerland". When there are no file rows, or all have
				// been consumed, this loop does nothing.
				GCity.GlobalCityName.Add(data.Rows[j]["Place"].ToString());
				GCity.GlobalCityData.Add(data.Rows[j]["Code"] + "#" + data.Rows[j]["district"] + "#" + data.Rows[j]["Latitude"] + "#" + data.Rows[j]["Longitude"] + "#");
			}
			// Set only after both lists are filled. An exception during the merge leaves gCode
			// unchanged and the lists cleared and partly refilled.
			GCity.gCode = "s";
		}
	}
}
