/*
 * Holds built-in place lists for a set of country codes and merges them with rows from an optional
 * place file into a shared GlobalCityVar. InitializeCityJArray picks a pair of parallel name and
 * coordinate arrays by country code and stores that code. CopyCityJData must run after it, because
 * it reads those arrays and passes the stored code to NewAdditionOnCity.GetDataFromFile. The merge
 * walks the built-in names in order, slots in each file row that sorts before the current name,
 * then appends whatever rows are left. If both inputs are sorted by name, the combined list stays
 * sorted, and every data entry has the shape "Code#district#Latitude#Longitude#".
 */
namespace CityDB
{

	public class CityJ
	{
		/// <summary>
		/// Place names for the selected country, parallel by index to cityData, so both arrays must
		/// keep the same length and order.
		/// </summary>
		private string[] cityNames;
		/// <summary>
		/// Coordinate strings in the merged "Code#district#Latitude#Longitude#" layout. They start
		/// with "##", which leaves code and district empty. Latitude and longitude are
		/// degrees:minutes with a hemisphere letter, and minutes are dropped when zero (e.g.
		/// "18N").
		/// </summary>
		private string[] cityData;
		/// <summary>
		/// Remembered so CopyCityJData can ask the place file for rows of the same country.
		/// </summary>
		private string countryCode;
		/// <summary>
		/// Fills cityNames, cityData and countryCode for one country code. The code must match one
		/// of the listed strings exactly, since == on strings is ordinal and case-sensitive.
		/// </summary>
		public void InitializeCityJArray(string MyCountryCode, int Lmt1)
		{
			// Any other value returns at once and leaves all three fields untouched, which on a
			// fresh instance means they stay null.
			if (Lmt1 != 15026574)
				return;

			// Set before the country is matched, so an unknown code is still stored even though
			// the arrays keep their earlier contents.
			countryCode = MyCountryCode;
			if (MyCountryCode == "Jam.")
			{
				cityNames = new string[]
				{
					"Kingston",
					"May Penin."
				};
				// Entry i here belongs to cityNames[i]; inserting a name without its coordinate
				// string at the same index shifts every later pairing.
				cityData = new string[]
				{
					"##18N#76:50W#",
					"##17:58N#76:48W#"
				};
			}
			else if (MyCountryCode == "Jap.")
			{
				cityNames = new string[]
				{
					"Agano",
					"Aizuwakamatsu",
					"Akita",
					"Anan",
					"Aogo-Shima",
					"Aomori",
					"Ashizuri C.",
					"Bandai",
					"Beppu",
					"Bungo Chan.",
					"Daio C.",
					"Erimo C.",
					"Fuji",
					"Fujisawa",
					"Fukui",
					"Fukuoka",
					"Fukushima",
					"Gifu",
					"Goshogawara",
					"Hachijo jime",
					"Hachinohe",
					"Hagi",
					"Hakodate",
					"Hamada",
					"Hamamatsu",
					"Himeji",
					"Hiroshima",
					"Hokkaido",
					"Honshu",
					"Iki",
					"Imabari",
					"Ishinomaki",
					"Iwaki",
					"Kagoshima",
					"Kamui C.",
					"Kanazawa",
					"Kitakyushu",
					"Kobe",
					"Kochi",
					"Komatsu",
					"Koriyama",
					"Kuchinoerabu-Jima",
					"Kurume",
					"Kushiro",
					"Kyoto",
					"Kyushu",
					"Maizuru",
					"Masuda",
					"Matsue",
					"Matsumae",
					"Matsumoto",
					"Matsuyama",
					"Mirioka",
					"Mito",
					"Miyake-Jima",
					"Miyako",
					"Miyazaki",
					"Mogami",
					"Mombetsu",
					"Muroran",
					"Mutsu",
					"Nagaoka",
					"Nagasaki",
					"Nagoya",
					"Naka-no-Shima",
					"Nara",
					"Nemuro",
					"Nigata",
					"Nii-Jima",
					"Nobeoka",
					"Numazu",
					"Oga-Hanto",
					"Oita",
					"Okayama",
					"Omono",
					"Omuta",
					"Ontake",
					"Osaka",
					"O-Shimo",
					"Otaru",
					"Poroshiri-Dake",
					"Rebun-To",
					"Rumoi",
					"Ryukyuls.",
					"Saga",
					"Sakata",
					"Sapporo",
					"Sasebo",
					"Shibushi",
					"Shikoku",
					"Shimonoseki",
					"Shio-No C.",
					"Shizuoka",
					"Suwanose Jima",
					"Suzuka",
					"Tanabe",
					"Tene- ga-Shima",
					"Teshio",
					"Tokushima",
					"Tokyo",
					"Tomakomai",
					"Tottori",
					"Toyama",
					"Toyonaka",
					"Tsu",
					"Tsuchiura",
					"Tsuruoka",
					"Wajima",
					"Wakkanai",
					"Yaku Jima",
					"Yamagata",
					"Yatsushiro",
					"Yawatahama",
					"Yokohama",
					"Yokosuka",
					"Yonago"
				};
				// Kept in the same order as the names above, which are alphabetical so the merge
				// in CopyCityJData can interleave file rows correctly.
				cityData = new string[]
				{
					"##37:50N#139:30E#",
					"##37:30N#139:56E#",
					"##39:44N#140:05E#",
					"##33:54N#134:40E#",
					"##32:28N#139:46E#",
					"##40:45N#140:45E#",
					"##32:35N#132:50E#",
					"##37:36N#140:04E#",
					"##33:15N#131:30E#",
					"##33N#132:15E#",
					"##34:15N#136:45E#",
					"##41:50N#143:15E#",
					"##35:22N#138:44E#",
					"##35:22N#139:29E#",
					"##36N#136:10E#",
					"##33:39N#130:21E#",
					"##37:44N#140:28E#",
					"##35:30N#136:45E#",
					"##40:48N#140:27E#",
					"##33:05N#139:45E#",
					"##40:30N#141:30E#",
					"##34:30N#131:30E#",
					"##41:45N#140:44E#",
					"##34:50N#132:10E#",
					"##34:42N#137:42E#",
					"##34:50N#134:40E#",
					"##34:24N#132:30E#",
					"##43:30N#143E#",
					"##36N#138E#",
					"##33:45N#129:42E#",
					"##34:04N#133E#",
					"##38:32N#141:20E#",
					"##37:03N#140:55E#",
					"##31:35N#130:33E#",
					"##45:03N#142:30E#",
					"##36:30N#136:38E#",
					"##33:50N#130:50E#",
					"##34:45N#135:10E#",
					"##33:30N#133:35E#",
					"##36:25N#136:27E#",
					"##37:23N#140:22E#",
					"##30:28N#130:11E#",
					"##33:15N#130:30E#",
					"##42:59N#144:23E#",
					"##35N#135:45E#",
					"##33N#131E#",
					"##35:25N#135:22E#",
					"##34:40N#131:51E#",
					"##35:25N#133:10E#",
					"##41:26N#140:07E#",
					"##36:15N#138E#",
					"##33:45N#132:45E#",
					"##40N#141:02E#",
					"##36:20N#140:30E#",
					"##34N#139:30E#",
					"##39:38N#141:59E#",
					"##31:56N#131:30E#",
					"##38:45N#140E#",
					"##44:21N#143:22E#",
					"##42:25N#141E#",
					"##41:18N#141:15E#",
					"##37:27N#138:51E#",
					"##32:47N#129:50E#",
					"##35:10N#136:50E#",
					"##29:51N#129:46E#",
					"##34:40N#135:49E#",
					"##43:20N#145:35E#",
					"##37:09N#139E#",
					"##34:20N#139:15E#",
					"##32:36N#131:41E#",
					"##35:08N#138:50E#",
					"##39:58N#139:59E#",
					"##33:15N#131:36E#",
					"##34:40N#133:54E#",
					"##39:46N#140:03E#",
					"##33N#130:26E#",
					"##35:53N#137:29E#",
					"##34:40N#135:30E#",
					"##34:44N#139:24E#",
					"##43:10N#141E#",
					"##42:41N#142:52E#",
					"##45:23N#141:02E#",
					"##43:26N#141:39E#",
					"##26N#128E#",
					"##33:15N#130:16E#",
					"##38:55N#139:51E#",
					"##43N#141:21E#",
					"##33:10N#129:43E#",
					"##31:24N#131:08E#",
					"##33:30N#133:30E#",
					"##33:58N#131E#",
					"##33:25N#135:45E#",
					"##35N#138:24E#",
					"##29:38N#129:38E#",
					"##34:52N#136:37E#",
					"##33:44N#135:22E#",
					"##30:35N#130:59E#",
					"##44:53N#141:46E#",
					"##34:04N#134:34E#",
					"##35:45N#139:45E#",
					"##42:38N#141:36E#",
					"##35:32N#134:12E#",
					"##36:40N#137:15E#",
					"##34:50N#135:28E#",
					"##34:45N#136:25E#",
					"##36:05N#140:11E#",
					"##38:22N#139:50E#",
					"##37:23N#136:53E#",
					"##45:28N#141:35E#",
					"##30:20N#130:30E#",
					"##38:16N#140:19E#",
					"##32:30N#130:40E#",
					"##33:27N#132:24E#",
					"##35:27N#139:28E#",
					"##35:18N#139:39E#",
					"##35:27N#133:20E#"
				};
			}
			else if (MyCountryCode == "Jers")
			{
				// One-entry countries still use arrays so CopyCityJData can treat every country
				// the same way.
				cityNames = new string[] { "Jersey" };
				cityData = new string[] { "##49:11N#02:07W#" };
			}
			else if (MyCountryCode == "Jor.")
			{
				cityNames = new string[]
				{
					"Amman",
					"Aqaba",
					"Irbid",
					"Maan",
					"Nabulus"
				};
				cityData = new string[]
				{
					"##31:57N#35:52E#",
					"##29:31N#35E#",
					"##32:35N#35:48E#",
					"##30:12N#35:44E#",
					"##32:13N#35:16E#"
				};
			}
			else if (MyCountryCode == "Kaz.")
			{
				cityNames = new string[]
				{
					"Aktyubinsk",
					"Alma-Ata",
					"Balkhash L.",
					"Chimkent",
					"Dzhambul",
					"Karaganda",
					"Kustanay",
					"Pavlodar",
					"Petropavlovsk",
					"Semipalatinsk",
					"Syr Darya",
					"Temirtau",
					"Tselinograd",
					"Uralsk",
					"Ust Urt Plateau"
				};
				cityData = new string[]
				{
					"##50:17N#57:10E#",
					"##43:15N#76:57E#",
					"##46N#74:50E#",
					"##42:18N#69:36E#",
					"##47:50N#71:25E#",
					"##49:50N#73:10E#",
					"##53:10N#63:35E#",
					"##52:33N#77E#",
					"##54:53N#69:13E#",
					"##50:30N#80:10E#",
					"##45N#65E#",
					"##50:05N#72:56E#",
					"##51:10N#71:30E#",
					"##51:20N#51:20E#",
					"##44N#55E#"
				};
			}
			else if (MyCountryCode == "Ken.")
			{
				cityNames = new string[]
				{
					"Eldoret",
					"Kisumu",
					"Kisumu",
					"Meru",
					"Mombasa",
					"Nairobi",
					"Nakuru",
					"Tana",
					"Turkana"
				};
				cityData = new string[]
				{
					"##0:31S#35:17E#",
					"##0:6S#34:45E#",
					"##0:03S#34:45E#",
					"##0:03N#37:40E#",
					"##4:02S#39:43E#",
					"##1:17S#36:50E#",
					"##0:17S#36:4E#",
					"##0:50S#39:45E#",
					"##3:30N#36:05E#"
				};
			}
			else if (MyCountryCode == "Kiri")
			{
				cityNames = new string[]
				{
					"Enderbury I.",
					"Flint I",
					"Malden I.",
					"Rawaki Is.",
					"Starbuck I.",
					"Tarawa",
					"Teraina I.",
					"Vostok I"
				};
				cityData = new string[]
				{
					"##3:08S#171:05W#",
					"##11:26S#151:48W#",
					"##4:03S#155:01W#",
					"##3:30S#172W#",
					"##5:37S#155:55W#",
					"##1:30N#173E#",
					"##4:43N#160:25W#",
					"##10:05S#152:23W#"
				};
			}
			else if (MyCountryCode == "Ko.N")
			{
				cityNames = new string[] { "Pyongyang" };
				cityData = new string[] { "##39:01N#125:44E#" };
			}
			else if (MyCountryCode == "Ko.S")
			{
				cityNames = new string[] { "Seoul" };
				cityData = new string[] { "##37:34N#126:58E#" };
			}
			else if (MyCountryCode == "Ksv.")
			{
				cityNames = new string[] { "Pristina" };
				cityData = new string[] { "##42:40N#21:10E#" };
			}
			else if (MyCountryCode == "Kuw.")
			{
				cityNames = new string[]
				{
					"Al Jahrah",
					"Kuwait",
					"Mina al Ahmadi"
				};
				cityData = new string[]
				{
					"##29:25N#47:40E#",
					"##29:20N#47:59E#",
					"##29:05N#48:10E#"
				};
			}
			else if (MyCountryCode == "Kyr.")
			{
				cityNames = new string[]
				{
					"Bishkek",
					"Pobedy",
					"Tian Shan"
				};
				cityData = new string[]
				{
					"##42:54N#74:46E#",
					"##40:45N#79:58E#",
					"##42N#80E#"
				};
			}
			else if (MyCountryCode == "Laos")
			{
				cityNames = new string[]
				{
					"Attopeu",
					"Luang Prabang",
					"Pak Beng",
					"Pakse",
					"Pakxan",
					"Phongsali",
					"San Nua",
					"Saravane",
					"Savannakhet",
					"Vientiane"
				};
				cityData = new string[]
				{
					"##14:48N#106:50E#",
					"##19:45N#102:10E#",
					"##19:57N#101:08E#",
					"##15:05N#105:52E#",
					"##18:04N#103:03E#",
					"##21:42N#102:09E#",
					"##20:05N#104:01E#",
					"##15:43N#106:25E#",
					"##16:30N#104:49E#",
					"##17:58N#102:36E#"
				};
			}
			else if (MyCountryCode == "Lat.")
			{
				cityNames = new string[]
				{
					"Daugava",
					"Daugavpils",
					"Gauja",
					"Jelgava",
					"Liepaja",
					"Riga",
					"Valmiera",
					"Ventspils"
				};
				cityData = new string[]
				{
					"##57N#24E#",
					"##55:52N#26:31E#",
					"##57:10N#24:45E#",
					"##56:41N#22:49E#",
					"##56:30N#21E#",
					"##56:53N#24:08E#",
					"##57:37N#25:38E#",
					"##57:25N#21:32E#"
				};
			}
			else if (MyCountryCode == "Lby.")
			{
				cityNames = new string[]
				{
					"Al Jawf",
					"Al Khums",
					"Al Oatrun",
					"Banghazi",
					"Ghat",
					"Monrovia",
					"Sabhab",
					"Tobruk",
					"Tripoli",
					"Tripoli"
				};
				cityData = new string[]
				{
					"##23:08N#23E#",
					"##32:39N#14:16E#",
					"##24:56N#15:03E#",
					"##32:07N#20:04E#",
					"##24:59N#10:19E#",
					"##6:18N#10:47W#",
					"##27:09N#14:29E#",
					"##32:07N#23:55E#",
					"##32:54N#13:11E#",
					"##32:49N#13:07E#"
				};
			}
			else if (MyCountryCode == "Leb.")
			{
				cityNames = new string[]
				{
					"Beirut",
					"Tripoli"
				};
				cityData = new string[]
				{
					"##33:53N#35:31E#",
					"##34:31N#35:50E#"
				};
			}
			else if (MyCountryCode == "Les.")
			{
				cityNames = new string[] { "Maseru" };
				cityData = new string[] { "##29:18S#27:30E#" };
			}
			else if (MyCountryCode == "Lib.")
			{
				cityNames = new string[]
				{
					"Benghazi",
					"Buchanan",
					"Greenville",
					"Misrath",
					"Monoriva",
					"Palmas Cape"
				};
				cityData = new string[]
				{
					"##32:07N#20:04E#",
					"##5:57N#10:02W#",
					"##5:07N#9:06W#",
					"##32:23N#15:06E#",
					"##6:20N#10:48W#",
					"##4:27N#7:46W#"
				};
			}
			else if (MyCountryCode == "Lie.")
			{
				cityNames = new string[]
				{
					"Mt. Viso",
					"Vaduz"
				};
				cityData = new string[]
				{
					"##44:02N#7:01E#",
					"##48:08N#9:31E#"
				};
			}
			else if (MyCountryCode == "Lith")
			{
				cityNames = new string[]
				{
					"Kaunas",
					"Klaipeda",
					"Panevezys",
					"Siauliai",
					"Sovetsk",
					"Vilnius"
				};
				cityData = new string[]
				{
					"##54:54N#23:54E#",
					"##55:43N#21:10E#",
					"##55:42N#24:25E#",
					"##55:56N#23:15E#",
					"##55:06N#21:50E#",
					"##54:38N#25:25E#"
				};
			}
			else if (MyCountryCode == "Lux.")
			{
				cityNames = new string[] { "Luxembourg" };
				// There is no final else, so a code that matches none of the branches leaves the
				// arrays from any earlier call in place.
				cityData = new string[] { "##49:38N#6:10E#" };
			}
		}
		/// <summary>
		/// Rebuilds GCity's name and data lists from the built-in arrays plus any file rows for
		/// countryCode. It must follow a successful InitializeCityJArray call, because it indexes
		/// cityNames and cityData directly.
		/// </summary>
		public void CopyCityJData(ref GlobalCityVar GCity)
		{
			// Both lists are emptied first, so the result replaces, rather than extends, whatever
			// another country left there.
			GCity.GlobalCityName.Clear();
			GCity.GlobalCityData.Clear();
			// With no place file this stays an empty table with no rows, so both row loops do
			// nothing and only the built-in entries are copied.
			System.Data.DataTable dataTable = new System.Data.DataTable();
			NewAdditionOnCity addOnCity;
			if (GlobalCityVar.CityFileExists)
			{
				addOnCity = new NewAdditionOnCity();
				// The returned table must have the columns Place, Code, district, Latitude and
				// Longitude, because the loops below read them by name.
				dataTable = addOnCity.GetDataFromFile(countryCode);
			}
			// Index of the first file row not yet emitted. Rows before it are already in GCity and
			// are skipped for later names.
			int nextRow = 0;
			for (int i = 0; i < cityNames.Length; i++)
			{
				int row = nextRow;
				// Scans from nextRow to the end of the table, emitting each row whose Place sorts
				// before the current built-in name.
				while (row < dataTable.Rows.Count)
				{
					// A positive CompareTo means the built-in name sorts after the file's Place,
					// so that row goes first. A row with an equal name is held back, so it lands
					// after the built-in entry. Example: built-in Kingston and May Penin., file
					// Bath, Lucea, Ocho Rios gives Bath, Kingston, Lucea, May Penin., and then
					// Ocho Rios from the tail loop.
					if (cityNames[i].CompareTo(dataTable.Rows[row]["Place"].ToString()) > 0)
					{
						GCity.GlobalCityName.Add(dataTable.Rows[row]["Place"].ToString());
						System.Collections.ArrayList globalCityData = GCity.GlobalCityData;
						// Builds the same "Code#district#Latitude#Longitude#" layout that the
						// built-in strings use, with the code and district filled in from the
						// file.
						string[] parts = new string[8];
						parts[0] = dataTable.Rows[row]["Code"].ToString();
						parts[1] = "#";
						parts[2] = dataTable.Rows[row]["district"].ToString();
						parts[3] = "#";
						parts[4] = dataTable.Rows[row]["Latitude"].ToString();
						parts[5] = "#";
						parts[6] = dataTable.Rows[row]["Longitude"].ToString();
						parts[7] = "#";
						globalCityData.Add(string.Concat(parts));
						// Counts emitted rows. It matches the next unemitted index only while the
						// table is sorted by Place, which makes the emitted rows a contiguous run.
						nextRow++;
					}
					row++;
				}
				// The built-in entry goes in after every earlier-sorting file row, keeping name
				// and data lists aligned index for index.
				GCity.GlobalCityName.Add(cityNames[i]);
				GCity.GlobalCityData.Add(cityData[i]);
			}
			// File rows that sort after the last built-in name, or that never sorted before any
			// name, are appended here in table order.
			for (int row = nextRow; row < dataTable.Rows.Count; row++)
			{
				GCity.GlobalCityName.Add(dataTable.Rows[row]["Place"].ToString());
				// Same string layout as the parts array above, built by direct concatenation.
				GCity.GlobalCityData.Add(dataTable.Rows[row]["Code"].ToString() + "#" + dataTable.Rows[row]["district"].ToString() + "#" + dataTable.Rows[row]["Latitude"].ToString() + "#" + dataTable.Rows[row]["Longitude"].ToString() + "#");
			}
		}
	}
}
