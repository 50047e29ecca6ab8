/*
 * Holds built-in lists of Australian place names and their coordinate records, chosen by a state
 * or territory code, and merges them with place rows read from a user file into the shared lists
 * of a GlobalCityVar. InitializeCityArray must run first; it fills two parallel arrays that
 * GetCityOnState, GetCityData and CopyCityData all read. Until it has filled them, those arrays
 * are null, so the lookup and the copy throw and GetCityOnState returns null. CopyCityData
 * interleaves the file rows with the built-in names by string comparison, so user places land
 * beside the built-in ones instead of in a block.
 */
using System;
using System.Data;
namespace CityDB
{
	public class CityAstr
	{
		/// <summary>
		/// Fills the name and record arrays for one state code, but only when Lmt1 equals the exact
		/// value tested below; any other value leaves every field unchanged. Each record is a
		/// '#'-separated string: state code, an empty second field, latitude, longitude, then a
		/// trailing code that is empty for CHI and LHI. An unmatched state code still stores
		/// StateCode, yet the arrays keep whatever they held before, or stay null on a first call.
		/// </summary>
		public void InitializeCityArray(string MyStateCode,int Lmt1)
		{
			
					if (Lmt1==15026574)
					{
						// StateCode is stored before the arrays are chosen, so CopyCityData later
						// passes this code to the file lookup even when no branch matched.
						StateCode=MyStateCode;
						if (MyStateCode=="CHI")
						{
							// Name and record arrays are built at the same length and order, so
							// PlaceName[i] always describes StateArray[i]; adding a place means
							// inserting into both at the same index.
							this.PlaceName=new string[]{"Christmas Island","Flying Fish Cove"};
							this.StateArray=new string[]{"CHI##10:25S#105:43E#","CHI##10:25S#105:40E#"};
						}
						else if (MyStateCode=="CTR")
						{
							this.PlaceName=new string[]{"Canberra"};
							this.StateArray=new string[]{"CTR##35:15S#149:08E#CTR001"};
						}
						else if (MyStateCode=="LHI")
						{
							this.PlaceName=new string[]{"Lord Howe Island"};
							this.StateArray=new string[]{"LHI##31:33S#159:05E#"};
						}
						else if (MyStateCode=="NSW")
						{
							this.PlaceName=new string[]{"Bathurst","Bourke","Broken Hill","Byron","Casino","Cobar","Condobolin","Coonamble","Dubbo","Goulburn","Grafton","Griffith","Hay","Howe C.","Inverell","Leeton","Leichhardt","Lismore","Maitland","Moree","Narrabri","Narromine","Newcastle","Nyngan","Orange","Parramnatta","Queanbeyan","Shellharbour","Sydney","Tamworth","Taree","Wagga Wagga","Walgett","Wilcannia","Wollongong"};
							this.StateArray=new string[]{"NSW##33:25S#149:31E#NSW001","NSW##30:08S#145:55E#NSW001","NSW##31:58S#141:29E#NSW001","NSW##28:38S#153:40E#NSW001","NSW##28:52S#153:03E#NSW001","NSW##31:27S#145:48E#NSW001","NSW##33:04S#147:06E#NSW001","NSW##30:56S#148:27E#NSW001","NSW##32:11S#148:35E#NSW001","NSW##34:44S#149:44E#NSW001","NSW##29:38S#152:58E#NSW001","NSW##34:18S#146:02E#NSW001","NSW##24:10S#137:20E#NSW001","NSW##37:30S#150E#NSW001","NSW##29:46S#151:10E#NSW001","NSW##34:33S#146:23E#NSW001","NSW##17:50S#139:49E#NSW001","NSW##28:44S#153:21E#NSW001","NSW##32:33S#151:36E#NSW001","NSW##29:28S#149:54E#NSW001","NSW##30:19S#149:46E#NSW001","NSW##32:12S#148:12E#NSW001","NSW##33S#151:46E#NSW001","NSW##31:30S#147:08E#NSW001","NSW##33:15S#149:07E#NSW001","NSW##33:48S#151:01E#NSW001","NSW##35:17S#149:14E#NSW001","NSW##34:31S#150:51E#NSW001","NSW##33:53S#151:10E#NSW001","NSW##31:07S#150:58E#NSW001","NSW##31:50S#152:30E#NSW001","NSW##35:07S#147:24E#NSW001","NSW##30S#148:05E#NSW001","NSW##31:30S#143:26E#NSW001","NSW##34:25S#150:54E#NSW001"};
						}
						else if (MyStateCode=="NTR")
						{
							this.PlaceName=new string[]{"Barrow Creek","Batchelor","Birdum","Borroloola","Daly","Darwin","Katherine","Macdonald L.","Mataranka","Newcastle Waters","Nhulunbuy","Northern Territory","Rum Jungle","Tanami","Tennant Creek","Victoria","Wave Hill"};
							this.StateArray=new string[]{"NTR##21:30S#135:55E#NTR001","NTR##13:04S#131:01E#NTR001","NTR##15:39S#133:13E#NTR001","NTR##16:04S#136:17E#NTR001","NTR##13:21S#130:18E#NTR001","NTR##12:25S#130:51E#NTR001","NTR##14:27S#132:20E#NTR001","NTR##23:30S#129E#NTR001","NTR##14:55S#133:04E#NTR001","NTR##17:30S#133:28E#NTR001","NTR##12:10S#136:45E#NTR001","NTR##16S#133E#NTR001","NTR##13S#130:59E#NTR001","NTR##19:59S#129:43E#NTR001","NTR##19:30S#134E#NTR001","NTR##15:10S#129:40E#NTR001","NTR##17:32S#131E#NTR001"};
						}
						else if (MyStateCode=="QLAND")
						{
							this.PlaceName=new string[]{"Atherton","Bedourie","Birdsville","Blackall","Blair Athol","Bowen","Brisbane","Bundaberg","Burketown","Cairns","Camooweal","Charleville","Clermont","Cloncurry","Coen","Collinsville","Cooktown","Croydon","Cunnamulla","Dajarra","Dirranbandi","Forsayth","Gayndah","Gilbert","Gympie","Home Hill","Hughenden","Ingham","Ipswich","Isa Mt.","Kajabbi","Laura","Longreach","Mackay","Mareeba","Mitchell","Morgan Mt.","Mossman","Nambour","Normanton","Queensland","Quilpie","Rockhampton","St. George","Toowoomba","Townsville","Windorah","Winton","Yaraka","Yeppoon"};
							this.StateArray=new string[]{"QLAND##17:17S#145:30E#QLND01","QLAND##24:20S#139:17E#QLND01","QLAND##25:51S#139:20E#QLND01","QLAND##24:25S#145:45E#QLND01","QLAND##22:41S#147:30E#QLND01","QLAND##20S#148:16E#QLND01","QLAND##27:25S#153:02E#QLND01","QLAND##24:54S#152:22E#QLND01","QLAND##17:45S#139:33E#QLND01","QLAND##16:51S#145:43E#QLND01","QLAND##19:56S#138:07E#QLND01","QLAND##26:24S#146:15E#QLND01","QLAND##22:49S#147:39E#QLND01","QLAND##20:40S#140:28E#QLND01","QLAND##13:52S#143:12E#QLND01","QLAND##20:30S#147:56E#QLND01","QLAND##15:30S#145:16E#QLND01","QLAND##18:13S#142:14E#QLND01","QLAND##28:02S#145:38E#QLND01","QLAND##21:42S#139:30E#QLND01","QLAND##28:33S#148:17E#QLND01","QLAND##18:33S#143:34E#QLND01","QLAND##25:35S#151:39E#QLND01","QLAND##16:35S#141:15E#QLND01","QLAND##26:11S#152:38E#QLND01","QLAND##19:43S#147:25E#QLND01","QLAND##20:52S#144:10E#QLND01","QLAND##18:43S#146:10E#QLND01","QLAND##27:35S#152:46E#QLND01","QLAND##20:42S#139:26E#QLND01","QLAND##20S#140:01E#QLND01","QLAND##15:32S#144:32E#QLND01","QLAND##23:28S#144:14E#QLND01","QLAND##21:08S#149:11E#QLND01","QLAND##16:59S#145:28E#QLND01","QLAND##26:29S#147:58E#QLND01","QLAND##23:40S#150:25E#QLND01","QLAND##16:28S#145:23E#QLND01","QLAND##26:32S#152:58E#QLND01","QLAND##17:40S#141:10E#QLND01","QLAND##22S#142E#QLND01","QLAND##26:35S#144:11E#QLND01","QLAND##23:22S#150:32E#QLND01","QLAND##28:01S#148:41E#QLND01","QLAND##27:32S#151:56E#QLND01","QLAND##19:15S#146:45E#QLND01","QLAND##25:24S#142:37E#QLND01","QLAND##22:24S#143:03E#QLND01","QLAND##24:53S#144:03E#QLND01","QLAND##23:05S#150:47E#QLND01"};
						}
						else if (MyStateCode=="SAUS")
						{
							this.PlaceName=new string[]{"Adelaide","Bordertown","Ceduna","Coober Pedy","Elizabeth","Iron knob","Kangaroo I.","Macdonnell Ra.","Marree","Morgan","Murray","Naracoorte","Nullarbor Plain","Oodnadatta","Ooldea","Penong","Port Augusta","Port Lincoln","Port Pirie","Quorn","Warrina","Whyalla","Woomera"};
							this.StateArray=new string[]{"SAUS##34:52S#138:30E#SAUS01","SAUS##36:19S#140:45E#SAUS01","SAUS##32:07S#133:46E#SAUS01","SAUS##29:01S#134:43E#SAUS01","SAUS##34:42S#138:41E#SAUS01","SAUS##32:46S#137:08E#SAUS01","SAUS##35:45S#137E#SAUS01","SAUS##23:40S#133:06E#SAUS01","SAUS##29:40S#138:04E#SAUS01","SAUS##34S#139:35E#SAUS01","SAUS##35:20S#139:22E#SAUS01","SAUS##36:58S#140:45E#SAUS01","SAUS##30:45S#129E#SAUS01","SAUS##27:30S#135:27E#SAUS01","SAUS##30:30S#131:45E#SAUS01","SAUS##31:59S#133:05E#SAUS01","SAUS##32:30S#137:50E#SAUS01","SAUS##34:42S#135:52E#SAUS01","SAUS##33:10S#138:01E#SAUS01","SAUS##32:25S#138E#SAUS01","SAUS##28S#136E#SAUS01","SAUS##33:02S#137:30E#SAUS01","SAUS##31:11S#136:55E#SAUS01"};
						}
						else if (MyStateCode=="TASM")
						{
							this.PlaceName=new string[]{"Burnie","Devonport","Hobart","Launceston","New Norfolk","Queenstown","Scottsdale","Tasmania"};
							this.StateArray=new string[]{"TASM##41:04S#145:56E#TASM01","TASM##41:10S#146:22E#TASM01","TASM##42:50S#147:21E#TASM01","TASM##41:24S#147:08E#TASM01","TASM##42:46S#147:02E#TASM01","TASM##42:04S#145:35E#TASM01","TASM##41:09S#147:31E#TASM01","TASM##42S#146:30E#TASM01"};
						}
						else if (MyStateCode=="VICT")
						{
							this.PlaceName=new string[]{"Albury","Ballarat","Benalla","Fitzroy","Geelong","Hampton Tableland","Horsham","Kyabram","Melbourne","Mildura","Orbost","Ouyen","Sale","Shepparton","Swan Hill","Victoria","Warrnambool","Wentworth"};
							this.StateArray=new string[]{"VICT##36:03S#146:56E#VICT01","VICT##37:33S#143:50E#VICT01","VICT##36:30S#146E#VICT01","VICT##17:31S#123:35E#VICT01","VICT##38:10S#144:22E#VICT01","VICT##32S#127E#VICT01","VICT##36:44S#142:13E#VICT01","VICT##36:19S#145:3E#VICT01","VICT##37:50S#145E#VICT01","VICT##34:13S#142:09E#VICT01","VICT##37:40S#148:29E#VICT01","VICT##35:01S#142:22E#VICT01","VICT##38:06S#147:06E#VICT01","VICT##36:23S#145:26E#VICT01","VICT##35:20S#143:33E#VICT01","VICT##37S#144E#VICT01","VICT##38:25S#142:30E#VICT01","VICT##34:02S#141:54E#VICT01"};
						}
						else if (MyStateCode=="WAUS")
						{
							this.PlaceName=new string[]{"Albany","Armadale","Ashburton","Augustus Mt.","Bonnie Rock","Broome","Bruce Mt.","Bunbury","Busselton","Carnarvon","Carnegie L.","Coolgardle","Dampier","De Grey","Denham","Derby","Esperance","Exmouth","Eyre","Fitzroy Crossing","Forrest","Fremantle","Gascoyne","Geraldton","Gordon Downs","Halls Creek","Katanning","Kununurra","Laverton","Magnet Mt.","Marble Bar","Meekatharra","Melville","Menzies","Mullewa","Narrogin","Norseman","Northam","Northampton","Nullagine","Onslow","Ord","Paroo","Peak Hill","Perth","Pinjarra","Port Hedland","Roebourne","Sandstone","Southern Cross","Sturt","Wagin","Wiluna","Wyndham","York","Zanthus"};
							this.StateArray=new string[]{"WAUS##35:01S#117:58E#WAUS01","WAUS##32:11S#116:06E#WAUS01","WAUS##21:40S#114:56E#WAUS01","WAUS##22:37S#118:08E#WAUS01","WAUS##30:29S#118:22E#WAUS01","WAUS##18S#122:15E#WAUS01","WAUS##22:37S#118:08E#WAUS01","WAUS##33:20S#115:35E#WAUS01","WAUS##33:42S#115:15E#WAUS01","WAUS##24:51S#113:42E#WAUS01","WAUS##26:05S#122:30E#WAUS01","WAUS##30:55S#121:08E#WAUS01","WAUS##20:41S#116:42E#WAUS01","WAUS##20:12S#119:13E#WAUS01","WAUS##25:56S#113:31E#WAUS01","WAUS##17:18S#123:38E#WAUS01","WAUS##33:45S#121:55E#WAUS01","WAUS##21:54S#114:10E#WAUS01","WAUS##32:15S#126:18E#WAUS01","WAUS##18:09S#125:38E#WAUS01","WAUS##30:51S#128:06E#WAUS01","WAUS##32:07S#115:47E#WAUS01","WAUS##24:52S#113:37E#WAUS01","WAUS##28:48S#114:32E#WAUS01","WAUS##18:48S#128:40E#WAUS01","WAUS##18:16S#127:46E#WAUS01","WAUS##33:40S#117:33E#WAUS01","WAUS##15:40S#128:39E#WAUS01","WAUS##28:44S#122:29E#WAUS01","WAUS##28:02S#117:47E#WAUS01","WAUS##21:09S#119:44E#WAUS01","WAUS##26:32S#118:29E#WAUS01","WAUS##14:11S#144:30E#WAUS01","WAUS##29:40S#120:58E#WAUS01","WAUS##28:29S#115:30E#WAUS01","WAUS##32:58S#117:14E#WAUS01","WAUS##32:08S#121:43E#WAUS01","WAUS##31:35S#116:42E#WAUS01","WAUS##28:21S#114:33E#WAUS01","WAUS##21:53S#120:06E#WAUS01","WAUS##21:40S#115E#WAUS01","WAUS##15:33S#128:35E#WAUS01","WAUS##30S#144:05E#WAUS01","WAUS##25:35S#118:43E#WAUS01","WAUS##31:56S#115:50E#WAUS01","WAUS##32:37S#115:52E#WAUS01","WAUS##20:25S#118:35E#WAUS01","WAUS##20:44S#117:09E#WAUS01","WAUS##27:59S#119:16E#WAUS01","WAUS##31:12S#119:15E#WAUS01","WAUS##20:08S#127:24E#WAUS01","WAUS##33:17S#117:25E#WAUS01","WAUS##26:36S#120:14E#WAUS01","WAUS##15:33S#128:03E#WAUS01","WAUS##31:52S#116:47E#WAUS01","WAUS##31:02S#123:34E#WAUS01"};
						}
					}
		}
		
		/// <summary>
		/// Returns the internal array itself, so a caller that writes into it changes what
		/// GetCityData and CopyCityData see.
		/// </summary>
		public string[] GetCityOnState()
		{
			
					return this.PlaceName;
		}
		
		/// <summary>
		/// Linear search with ordinal, case-sensitive equality; the first matching name wins, and
		/// its record at the same index is returned. An unknown name yields an empty string, not
		/// null.
		/// </summary>
		public string GetCityData(string MyCity)
		{
			
					string TempString="";
for (int i = 0; i < this.PlaceName.Length; i++)
{
	if (MyCity == this.PlaceName[i])
	{
		TempString = this.StateArray[i];
		break;
	}
}
return TempString;
		}
		
		/// <summary>
		/// Rebuilds the caller's name and data lists from scratch, merging file rows into the
		/// built-in order. For example, with built-ins Adelaide, Bordertown and one file row Alpha:
		/// at Adelaide the comparison is negative so nothing is inserted; at Bordertown it is
		/// positive, so Alpha is added first, giving Adelaide, Alpha, Bordertown.
		/// </summary>
		public void CopyCityData(ref GlobalCityVar GCity)
		{
			
					// Both lists are cleared so repeated calls replace the contents rather than
					// appending a second copy.
					GCity.GlobalCityName.Clear();
GCity.GlobalCityData.Clear();
// Starting from an empty table means that, when no city file exists, the row loops below run zero
// times and only the built-in places are copied.
DataTable dTable=new DataTable();
if (GlobalCityVar.CityFileExists == true)
{
	NewAdditionOnCity cN=new NewAdditionOnCity();
	dTable=cN.GetDataFromFile("Astr","",StateCode);
}
// CountCity counts file rows already copied and is the starting index for every later scan, so
// those rows are not added again.
int CountCity=0;
for (int i = 0; i < this.PlaceName.Length; i++)
{
	for (int j = CountCity; j < dTable.Rows.Count; j++)
	{
		// CompareTo uses culture-sensitive ordering, so the interleaving follows current-culture
		// rules rather than raw character codes.
		if (this.PlaceName[i].CompareTo(dTable.Rows[j]["Place"].ToString())>0)
		{
			GCity.GlobalCityName.Add(dTable.Rows[j]["Place"].ToString());
			// File rows are formatted as Code#district#Latitude#Longitude#, so the district fills
			// the second field that built-in records leave empty and the record starts with the
			// row's code.
			GCity.GlobalCityData.Add(dTable.Rows[j]["Code"].ToString() + "#" + dTable.Rows[j]["district"].ToString() + "#" + dTable.Rows[j]["Latitude"].ToString() + "#" + dTable.Rows[j]["Longitude"].ToString() + "#");
			CountCity++;
		}
	}
	// The built-in place is appended after any file rows that sort before it, keeping the name
	// list and data list at equal length.
	GCity.GlobalCityName.Add(this.PlaceName[i]);
	GCity.GlobalCityData.Add(this.StateArray[i]);
}
// User towns that sort after the last built-in town are added at the end.
for (int j = CountCity; j < dTable.Rows.Count; j++)
{
	// Rows are rebuilt in the same field order as inside the main loop so both sources can be
	// parsed alike.
	GCity.GlobalCityName.Add(dTable.Rows[j]["Place"].ToString());
	GCity.GlobalCityData.Add(dTable.Rows[j]["Code"].ToString() + "#" + dTable.Rows[j]["district"].ToString() + "#" + dTable.Rows[j]["Latitude"].ToString() + "#" + dTable.Rows[j]["Longitude"].ToString() + "#");
}
// gCode is emptied each time the lists are rebuilt.
GCity.gCode = "";
		}
		
		/// <summary>
		/// Place names for the current state code, parallel to StateArray.
		/// </summary>
		private string[] PlaceName;
		/// <summary>
		/// '#'-separated coordinate records, one per entry of PlaceName at the same index.
		/// </summary>
		private string[] StateArray;
		/// <summary>
		/// The code last passed to InitializeCityArray, reused as the filter when reading user rows
		/// from the file.
		/// </summary>
		private string StateCode;
	}
}
