/*
 * Holds a built-in list of place names and coordinate strings for one country code at a time, and
 * merges that list with extra rows from NewAdditionOnCity.GetDataFromFile into the name and data
 * lists of a GlobalCityVar. InitializeCityDArray must run first. It checks a numeric argument,
 * records the code, and swaps in the matching pair of parallel arrays. CopyCityDData then clears
 * the target lists and walks the built-in names and the returned rows together in one pass. When
 * both inputs are in ascending order, the output is too, and each name sits at the same index as
 * its data string.
 */
using System;
using System.Data;

namespace CityDB
{
	/// <summary>
	/// Instances carry state between calls: the code and the two arrays set by InitializeCityDArray
	/// are what CopyCityDData later reads. One instance therefore serves one country at a time, and
	/// a later successful Initialize call replaces the previous country's lists.
	/// </summary>
	public class CityD
	{
		/// <summary>
		/// Place names for the current code, indexed in step with LatLonArr. CopyCityDData emits
		/// CityArr[i] and LatLonArr[i] as one pair, so both arrays must keep equal length and
		/// matching order.
		/// </summary>
		private string[] CityArr;
		/// <summary>
		/// Each entry is a '#'-separated string laid out like the rows CopyCityDData builds from
		/// the table: a code field, a district field, latitude as degrees with optional :minutes
		/// plus N or S, longitude the same way plus E or W, then a trailing '#'. In
		/// "##19:40N#70:45W#" the first two fields are empty.
		/// </summary>
		private string[] LatLonArr;

		/// <summary>
		/// Code from the last InitializeCityDArray call that passed the numeric check.
		/// CopyCityDData passes it to GetDataFromFile, and it stays null until such a call has
		/// happened.
		/// </summary>
		private string strCountryCode;

		/// <summary>
		/// Starts with one-element arrays whose only entry is null, so the two arrays have equal
		/// length even before any country is chosen.
		/// </summary>
		public CityD ()
		{
			CityArr       = new string[1];
			LatLonArr     = new string[1];

		}

		/// <summary>
		/// Selects the built-in list for MyCountryCode. Codes are compared with ==, an ordinal,
		/// case-sensitive match, so "den." or "Den" selects nothing. The ifs are independent rather
		/// than else-if, but since every code differs, at most one block runs. A code with no block
		/// leaves both arrays as they were, whether from the constructor or from an earlier call.
		/// </summary>
		public void InitializeCityDArray (string MyCountryCode, int Lmt1)
		{
			// The call has no effect, not even on strCountryCode, unless Lmt1 equals 151 +
			// 15026423, which is 15026574. Any other value, including zero, returns at once.
			if (Lmt1 != 151 + 15026423) 
				return;
			// This is recorded before any block is matched. An unknown code therefore still
			// changes which table rows CopyCityDData requests, while CityArr and LatLonArr keep
			// the previous country's lists.
			strCountryCode = MyCountryCode;
			//===================================================================
			if (MyCountryCode == "D.R.") {  // Dominican Republic
				// Each block replaces both arrays with new ones of the same declared length. C#
				// rejects an initializer whose element count differs from the stated size, which
				// keeps names and coordinate strings paired by index.
				CityArr = new string[3] {"Puerto Plata", "San Domingo", "Santiago" };
				LatLonArr = new string[3] {"##19:40N#70:45W#", "##18:29S#69:53W#", "##19:30N#70:40W#" };
			}

			//===================================================================
			if (MyCountryCode == "Den.") {  // Denmark
				// CopyCityDData inserts table rows by comparing them against these names in order.
				// A block's names therefore need ascending order for inserted rows to land between
				// the right neighbours.
				CityArr = new string[21]{"Aabenraa", "Aalborg", "Aarhus", "Blavands Huk", "Bornholm", "Copenhagen", 
					"Esbjerg", "Falster", "Faroe Is.", "Frederikshavn", "Fyn", "Hjorring", "Holstebro", 
					"Jutland", "Laeso", "Lille Baelt", "Lolland", "Mon", "Odense", "Randers", "Sjaelland" };
				LatLonArr = new string[21]{ "##55N#9:30E#", "##57:02N#9:54E#", "##56:08N#10:11E#", "##55:33N#8:03E#", "##55:10N#15E#", "##55:41N#12:34E#",
					"##55:29N#8:29E#", "##54:45N#11:55E#", "##62N#7W#", "##57:28N#10:33E#", "##55:20N#10:30E#", "##57:29N#9:59E#", "##56:22N#8:37E#", 
					"##56:25N#9:30E#", "##57:15N#10:53E#", "##55:20N#9:45E#", "##54:45N#11:30E#", "##54:57N#12:15E#", "##55:22N#10:23E#", 
					"##56:29N#10:1E#", "##55:30N#11:30E#" };
			}

			//===================================================================
			if (MyCountryCode == "Dji.") {  // Djibouti
				CityArr = new string[1]{"Djibouti"};
				LatLonArr = new string[1] {"##11:30N#43:02E#" };
			}

			//===================================================================
			if (MyCountryCode == "Dom.") {  // Dominica
				CityArr = new string[4]{ "Bani", "Barahona", "Roseau", "Santo Domingo"};
				LatLonArr = new string[4]{ "##18:16N#70:22W#", "##18:13N#71:07W#", "##15:20N#61:24W#", "##18:30N#64:54W#" };
			}

			//===================================================================
			if (MyCountryCode == "Droc") {  // The Dem. Rep. of Congo
				CityArr = new string[12]{ "Bandundu", "Bukavu", "Goma", "Kananga", "Kikwit", "Kinshasa", "Kindu", 
					"Kisangani", "Lubumbashi", "Matadi", "Mbandaka", "Mbuji-Mayi" };
				// These strings carry text before the "##". When split on '#', their first field
				// is non-empty, in the slot where table-built entries hold their Code value, and
				// the second field stays empty.
				LatLonArr = new string[12]{ "BN.##3:19S#17:22E#", "SK.##2:30S#28:52E#", "NK.##1:41S#29:14E#", 
					"KW.##5:54S#22:27E#", "BN.##5:02S#18:49E#", "KN.##04:19S#15:19E#", "MA.##2:57S#25:57E#", 
					"OR.##0:31S#25:12E#", "KA.##11:40S#27:28E#", "BC.##5:49S#13:29E#", "EQ.##0:02S#18:15E#", "KE.##06:09S#23:36E#" };
			}

			//===================================================================
			if (MyCountryCode == "Erit") {  // Eritrea
				CityArr = new string[1]{ "Asmara" };
				LatLonArr = new string[1]{ "##15:20N#38:56E#" };
			}

			//===================================================================
			if (MyCountryCode == "E&G.") {  // Equatorial Guinea
				// A name may appear more than once in a block. Each copy keeps its own coordinate
				// string, and CopyCityDData emits both, giving the same name at two indexes.
				CityArr = new string[2]{ "Malabo", "Malabo" };
				LatLonArr = new string[2]{ "##4:03N#9:02E#", "##3:45N#8:48E#" };
			}

			//===================================================================
			if (MyCountryCode == "Ecu.") {  // Ecuador
				CityArr = new string[11]{ "Ambato", "Chimborazo", "Cotopaxi", "Cuenca",	"Esmeraidas", "Guayaquil",
				"Loja", "Machala", "Portoviejo", "Quito", "Riobamba" };
				LatLonArr = new string[11]{ "##1:05S#78:42W#", "##1:29S#78:55W#", "##0:40S#78:30W#", "##2:50S#79:09W#", 
					"##1N#79:40W#", "##2:15S#79:52W#", "##3:59S#79:16W#", "##3:20S#79:57W#", "##1:07S#80:28W#", 
					"##0:15S#78:35W#", "##1:50S#78:45W#" };
			}

			//===================================================================
			if (MyCountryCode == "Egy.") {  // Egypt
				CityArr = new string[20]{ "Alexandria", "Arabian Desert", "Aswan", "Asyut", "Cairo", "Damietta", "Damodar", "El Giza", "El Matarlya", "El Minya", 
					"El Qantara", "El Salhiya", "Ismailiya", "Port Fuad", "Port Said", "Prot Tautiq", "Qena", "San El Hagar", "Sinai Penin.", "Suez" };
				LatLonArr = new string[20]{ "##31N#30E#", "##26N#33:30E#", "##24:04N#32:57E#", "##27:11N#31:04E#", "##30:01N#31:14E#", "##31:26N#31:48E#", 
					"##31:26N#31:48E#", "##30N#31:10E#", "##31:02N#32:01E#", "##28:07N#30:33E#", "##30:52N#32:42E#", "##30:05N#31:05E#", "##30:36N#32:15E#", 
					"##31:02N#32:02E#", "##31:16N#32:18E#", "##29:52N#32:05E#", "##26:10N#32:43E#", "##30:59N#31:52E#", "##29:30N#34E#", "##29:58N#32:31E#" };
			}

			//===================================================================
			if (MyCountryCode == "ElS.") {  // El Salvador
				CityArr = new string[5]{ "Cojutepeque", "San Miguel", "San Salvador", "Santa Ana", "Usulutan" };
				LatLonArr = new string[5]{ "##13:41N#88:54W#", "##13:30N#88:12W#", "##13:40N#89:10W#", "##14N#89:40W#", "##13:25N#88:28W#" };
			}

			//===================================================================
			if (MyCountryCode == "Est.") {  // Estonia
				CityArr = new string[10]{ "Chudskoye L.", "Haapsalu", "Narva", "Parnu", "Rakvere", "Saaremaa", "Tallinn", "Tartu", "Valga", "Viljandi" };
				LatLonArr = new string[10]{ "##58:13N#27:30E#", "##58:56N#23:30E#", "##59:10N#28:05E#", "##58:12N#24:33E#", "##59:21N#26:20E#", 
					"##58:30N#22:30E#", "##59:29N#24:58E#", "##58:04N#27:01E#", "##57:44N#26E#", "##58:28N#25:30E#" };
			}

			//===================================================================
			if (MyCountryCode == "Eth.") {  // Ethiopia
				CityArr = new string[9]{ "Addis Abada", "Asmera", "Eritrea", "Ethiopian Highlands", "Harer", "Jima", "Mesewa", "Ras Dashan Mt.", "Tena L.", };
				LatLonArr = new string[9]{ "##9:02N#38:42E#", "##15:19N#38:55E#", "##14N#41E#", "##10N#37E#", 
					"##9:20N#42:10E#", "##7:40N#36:47E#", "##18:01N#38:05E#", "##13:08N#37:45E#", "##13:05N#37:30E#" };
			}

			//===================================================================
			if (MyCountryCode == "F&I.") {  // Faroe Islands
				CityArr = new string[1]{ "Torshavn" };
				LatLonArr = new string[1]{ "##62:01N#6:45W#" };
			}

			//===================================================================
			if (MyCountryCode == "F.S.") {  // Federated States of Micronesia
				CityArr = new string[4]{ "Colonia", "Palikir", "Tafunsak", "Weno" };
				// As in the Droc block, text sits before "##" and fills the first field.
				// CopyCityDData copies the whole string unchanged, so nothing in these strings is
				// parsed or checked by this class.
				LatLonArr = new string[4]{ "Yap##09:51N#138:12E#", "Pohnpei##06:91N#158:15E#", "Kosrae##05:36N#162:98E#", "Chuuk##07:45N#151:84E#" };
			}

			//===================================================================
			if (MyCountryCode == "Falk") {  // Falkland Islands (Islas Malvinas)
				CityArr = new string[2]{ "Falkland Is.", "Stanley" };
				LatLonArr = new string[2]{ "##51:48S#58:43W#", "##51:42S#57:50W#" };
			}

			//===================================================================
			if (MyCountryCode == "Fiji") {  // Fiji
				CityArr = new string[6]{ "Lautoka", "Rotuma", "Suva", "Suva", "Vanua Levu", "Viti Levu" };
				LatLonArr = new string[6]{ "##17:37S#177:27E#", "##12:25S#177:05E#",  "##17:40S#178:8E#", "##17:40S#178:08E#", "##16:33S#179:15E#", "##17:30S#177:30E#" };
			}

			//===================================================================
			if (MyCountryCode == "Fgui") {  // French Guiana
				CityArr = new string[3]{ "Cayenne", "French Guiana", "St. Barthelemy" };
				LatLonArr = new string[3]{ "##04:56N#52:20W#", "##4N#53W#", "##17:50N#62:50W#" };
			}

			//===================================================================
			if (MyCountryCode == "Fpol") {  // French Polynesia
				CityArr = new string[8]{ "Clipperton I.", "French Polynesia", "Marquesas Is.", "Rapa Iti I.", "Society Is.", "Tahiti", "Tuamotu Arch.", "Tubuai Is." };
				LatLonArr = new string[8]{ "##10:30N#109:22W#", "##17:53S#149:56W#", "##09:45S#139:39W#", "##27:60S#144:33W#", 
					"##17:53S#149:83W#", "##17:66S#149:41W#", "##18:41S#140:67W#", "##23:23S#149:45W#" };
			}

			//===================================================================
			if (MyCountryCode == "Fin.") {  // Finland
				CityArr = new string[42]{ "Aland", "Espoo", "Finland", "Hameenlinna", "Hanko", "Helsinki", "Inari", "Inari L.", "Ivalo", "Ivalojoki",
					"Joensuu", "Jyvaskyla", "Kajaani", "Kaskinen", "Kelloselko", "Kemi", "Kemi L.", "Kemijarvi", "Kokkola", "Kotka", "Kristiinankapunki", 
					"Kuopio", "Lahti", "Lappeenranta", "Lisalmi", "Mikkeli", "Oulu", "Oulu L.", "Oulujoki", "Ounasjoki", "Pietarsaari", "Pori", "Porvoo",
					"Rauma", "Rovaniemi", "Savonlinna", "Tammisaari", "Tampere", "Tornio", "Turku", "Uusikaupunki", "Ylivieska" };
				LatLonArr = new string[42]{ "##60:15N#20E#", "##60:10N#24:42E#", "##60:27N#22:17E#", "##61N#24:28E#", "##59:59N#22:57E#", "##60:15N#25:03E#", "##68:54N#27:05E#",
					"##69N#28E#", "##68:38N#27:35E#", "##68:30N#27E#", "##62:37N#29:49E#", "##62:14N#25:50E#", "##64:17N#27:46E#", "##62:22N#21:15E#", "##66:56N#28:53E#", 
					"##65:44N#24:34E#", "##65:44N#24:34E#", "##66:43N#27:22E#", "##63:50N#23:08E#", "##60:28N#26:58E#", "##62:16N#21:21E#", "##62:53N#27:35E#", 
					"##60:58N#25:40E#", "##61:05N#28:03E#", "##63:04N#26:05E#", "##61:43N#27:15E#", "##65:01N#25:29E#", "##64:25N#27E#", "##64:45N#26:30E#", 
					"##66:31N#25:44E#", "##63:41N#22:40E#", "##61:29N#21:48E#", "##60:24N#25:40E#", "##61:10N#21:30E#", "##66:29N#25:41E#", "##61:52N#28:53E#", 
					"##60N#23:26E#", "##61:30N#23:50E#", "##65:50N#24:12E#", "##60:30N#22:19E#", "##60:47N#21:25E#", "##64:04N#24:28E#" };
			}

			//===================================================================
			if (MyCountryCode == "Fran") {  // France (including Corsica)
				CityArr = new string[76]{ "Agen", "Alencon", "Angers", "Angouleme", "Annemasse", "Arras", "Avignon", "Belle Is.", "Besancon", "Beziers", 
					"Blols", "Bondues", "Bordeaux", "Bourges", "Brest", "Caen", "Calais", "Cambrai", "Cannes", "Cevennes", "Chambery", "Chateauroux", "Chaumont", 
					"Clermont Ferrand", "Corsica", "Creil", "Dieppe", "Dijon", "Dreux", "Garonne", "Grenoble", "Gueret", "La Rochelle", "Laon", "Laval", "Le Havre", 
					"Le Mans", "Lille", "Limoges", "Loire", "Lorient", "Luxembourg", "Luxembourg City", "Lyons", "Marne", "Mayotte", "Melun", "Metz", "Montpellier", 
					"Mt. Canigou", "Mulhouse", "Nantes", "Narbonne", "Nice", "Nimes", "Orleans", "Paris", "Pau", "Perigueux", "Perpignan", "Poitiers", "Reims", 
					"Rennes", "Rhone", "Roanne", "Seine", "St. Etienne", "St. Malo", "St. Nazaire", "Strasbourg", "Toulon", "Toulouse", "Tours", "Troyes", "Valence", "Vosges" };
				LatLonArr = new string[76]{ "##44:12N#38E#", "##48:25N#0:05E#", "##47:30N#0:35W#", "##45:39N#0:10E#", "##46:12N#6:15E#", "##50:17N#2:46E#", "##43:57N#4:50E#", 
					"##47:20N#3:10W#", "##47:15N#6E#", "##43:20N#3:12E#", "##47:35N#1:20E#", "##50:42N#3:6E#", "##44:50N#0:36W#", "##47:09N#2:25E#", "##48:24N#4:31W#", 
					"##49:10N#0:22W#", "##50:57N#1:50E#", "##50:10N#3:14E#", "##43:32N#7E#", "##44:10N#3:50E#", "##45:34N#5:55E#", "##46:50N#1:40E#", "##48:07N#5:08E#", 
					"##45:46N#3:04E#", "##42N#9E#", "##49:16N#2:29E#", "##49:54N#1:04E#", "##47:20N#5E#", "##48:44N#1:23E#", "##45:02N#0:36W#", "##45:12N#5:42E#", 
					"##46:10N#1:52E#", "##46:10N#1:09W#", "##50:01N#3:52E#", "##48:04N#0:48W#", "##49:30N#0:05E#", "##48N#0:10E#", "##50:38N#3:03E#", "##45:50N#1:15E#", 
					"##47:16N#2:10W#", "##47:45N#3:23W#", "##49:37N#6:08E#", "##49:37N#6:08E#", "##45:46N#4:50E#", "##48:48N#2:24E#", "##44:27N#1:08W#", "##48:32N#2:40E#", 
					"##49:08N#6:10E#", "##43:36N#8:53E#", "##43N#3E#", "##47:40N#7:20E#", "##47:12N#1:33W#", "##43:11N#3E#", "##43:42N#7:14E#", "##43:50N#4:23E#", 
					"##47:54N#1:52E#", "##48:50N#2:20E#", "##43:19N#0:25W#", "##45:12N#0:44E#", "##42:42N#2:53E#", "##46:35N#0:20E#", "##49:15N#4:01E#", "##48:07N#1:41W#", 
					"##43:28N#4:42E#", "##46:03N#4:04E#", "##49:36N#0:26E#", "##45:27N#4:22E#", "##48:39N#2:01W#", "##47:17N#2:12W#", "##48:35N#7:42E#", "##43:10N#5:55E#", 
					"##43:37N#1:27E#", "##47:22N#0:40E#", "##48:19N#4:03E#", "##44:57N#4:54E#", "##48:20N#7:10E#" };
			}

			//===================================================================
			if (MyCountryCode == "Fst.") {
				CityArr = new string[1]{ "Saint-Pierre" };
				LatLonArr = new string[1]{ "##21:20S#55:28E#" };
			}

			//===================================================================
			if (MyCountryCode == "G.L.") {  // Greenland
				CityArr = new string[2]{ "Nuuk", "Thule" };
				LatLonArr = new string[2]{ "##64:11N#51:43W#", "##76:34N#68:45W#" };
			}

			//===================================================================
			if (MyCountryCode == "Gab.") {  // Gabon
				CityArr = new string[3]{ "Franceville", "Libreville", "Lopez" };
				LatLonArr = new string[3]{ "##1:40S#13:32E#", "##0:25N#9:26E#", "##18S#12E#" };
			}

			//===================================================================
			if (MyCountryCode == "Gamb") {  // Gambia
				CityArr = new string[1]{ "Banjul" };
				LatLonArr = new string[1]{ "##13:28N#16:40W#" };
			}

			//===================================================================
			if (MyCountryCode == "Gzs.") {  // Gaza Strip
				CityArr = new string[1]{ "Gaza" };
				LatLonArr = new string[1]{ "##31:25N#34:20E#" };
			}

			//===================================================================
			if (MyCountryCode == "G-B.") {  // Guinea-Bissau
				CityArr = new string[1]{ "Bissau" };
				LatLonArr = new string[1]{ "##11:45N#15:45W#" };
			}

			//===================================================================
			if (MyCountryCode == "Geo.") {  // Republic of Georgia
				CityArr = new string[1]{ "Tbilisi" };
				LatLonArr = new string[1]{ "##41:43N#44:50E#" };
			}

			//===================================================================
			if (MyCountryCode == "Ger.") {  // Germany
				CityArr = new string[76]{ "Aachen", "Augsburg", "Bemberg", "Berlin", "Bielefeld", "Black Forest", "Boblingen", "Bochum", "Bodensee", 
					"Bonn", "Bremen", "Bremerhaven", "Brunswick", "Cologne", "Cottbus", "Darmstadt", "Dessau", "Dortmund", "Dresden", "Duisburg", "Dusseldorf", "Elbe", 
					"Erfurt", "Erlangen", "Essen", "Frankfurt", "Freiburg", "Gelsenkirchen", "Gelsenkirchen", "Gera", "Gladbach", "Goppingen", "Haigerloch", "Halle", 
					"Hamburg", "Hanover", "Heidelborg", "Heligoland", "Hunxe", "Ider-Oberstein", "Jena", "Karl Marx Stadt", "Karlsruhe", "Kassel", "Kiel", "Koblenz", 
					"Krefeld", "Leipzig", "Lich", "Lubeck", "Ludwigshafen", "Magdeburg", "Mainz", "Mannheim", "Mulheim", "Munich", "Munster", "Nuremberg", "Oldenburg", 
					"Osnabruck", "Pforzheim", "Potsdam", "Regensburg", "Rostock", "Saarbrucken", "Saizgitter", "Schwerin", "Siegen", "Stuttgart", "Ulm", "Welzheim", 
					"Weser", "Wiesbaden", "Wuppertal", "Wurzburg", "Zwickau" };
				LatLonArr = new string[76]{ "##50:47N#6:04E#", "##48:22N#10:54E#", "##49:53N#10:53E#", "##52:32N#13:24E#", "##52:02N#8:31E#", "##48N#8E#", 
					"##48:41N#9:1E#", "##51:28N#7:12E#", "##47:35N#9:25E#", "##50:43N#7:06E#", "##53:04N#8:47E#", "##53:34N#8:35E#", "##52:17N#10:28E#", "##50:56N#6:58E#", 
					"##51:44N#14:20E#", "##49:51N#8:40E#", "##51:49N#12:15E#", "##51:32N#7:28E#", "##51:02N#13:45E#", "##51:27N#6:42E#", "##51:15N#6:46E#", "##53:50N#9E#", 
					"##50:58N#11:02E#", "##49:35N#11E#", "##51:28N#6:59E#", "##50:07N#8:40E#", "##48N#7:52E#", "##50:57N#6:7E#", "##51:31N#7:7E#", "##50:53N#12:11E#", 
					"##51:34N#6:59E#", "##48:42N#9:40E#", "##48:26N#8:41E#", "##51:29N#12E#", "##53:32N#9:59E#", "##52:23N#9:43E#", "##49:23N#8:41E#", "##54:10N#7:51E#", 
					"##51:38N#6:46E#", "##49:42N#7:19E#", "##50:56N#11:33E#", "##50:50N#12:55E#", "##49:03N#8:23E#", "##51:19N#9:32E#", "##54:16N#10:08E#", "##50:21N#7:36E#", 
					"##51:20N#6:32E#", "##51:20N#12:23E#", "##50:33N#8:50E#", "##53:52N#10:41E#", "##49:27N#8:27E#", "##52:08N#11:36E#", "##50N#8:17E#", "##49:28N#8:29E#", 
					"##51:26N#6:53E#", "##48:08N#11:33E#", "##51:58N#7:37E#", "##49:26N#11:05E#", "##53:10N#8:10E#", "##52:16N#8:02E#", "##48:53N#8:43E#", "##52:23N#13:04E#", 
					"##49:01N#12:07E#", "##54:04N#12:09E#", "##49:15N#6:58E#", "##52:13N#10:22E#", "##53:37N#11:22E#", "##52:52N#8:02E#", "##48:46N#9:10E#", "##48:23N#10E#", 
					"##48:53N#9:38E#", "##53:33N#8:30E#", "##50:07N#8:17E#", "##51:15N#7:08E#", "##49:46N#9:55E#", "##50:43N#12:30E#" };
			}

			//===================================================================
			if (MyCountryCode == "Ghan") {  // Ghana
				CityArr = new string[2]{ "Accra", "Kumasi" };
				LatLonArr = new string[2]{ "##5:35N#0:06W#", "##6:41N#1:35W#" };
			}

			//===================================================================
			if (MyCountryCode == "Gib.") {  // Gibraltar
				CityArr = new string[1]{ "Gibraltar" };
				LatLonArr = new string[1]{ "##35:55N#5:40W#" };
			}

			//===================================================================
			if (MyCountryCode == "Gnia") {
				CityArr = new string[1]{ "Cayenne" };
				// This entry has text after the last '#'. When split on '#', it yields a fifth
				// non-empty field that entries built from table rows never have.
				LatLonArr = new string[1]{ "##4:55N#52:18W#GNIA01" };
			}

			//===================================================================
			if (MyCountryCode == "Gre.") {  // Greece
				CityArr = new string[47]{ "Agrinion", "Angmagssalik", "Athens", "Brewster.C.", "Crete", "Dodecanese Is.", "Drama", "Evvola", "Frederikshab", "Godthaab", 
					"Ioannina", "Iraklion", "Jakobshavn", "Julianehab", "Kalamata", "Kavalla", "Kefallinia", "Kerkire I", "Khalkis", "Khania", "Khios", "Kikladhes", 
					"Kithira", "Komotini", "Lamia", "Larisa", "Lesvos", "Limnos", "Loannina", "Mt.ldhi", "Naxos", "Olympus", "Parnassos", "Patrai", "Pindus Mts.", 
					"Piraievs", "Rodhos", "Serrai", "Shannon I", "Thessaloniki", "Trikkala", "Tripolis", "Umanak", "Upernavik", "Veroia", "Volos", "Zakinthos" };
				LatLonArr = new string[47]{ "##38:38N#28:25E#", "##65:35N#38W#", "##37:58N#23:46E#", "##70:07N#22W#", "##35:15N#25E#", "##36:35N#27E#", "##41:10N#24:11E#", 
					"##38:30N#24E#", "##61:04N#59:02W#", "##64:15N#51:35W#", "##39:40N#20:51E#", "##35:20N#25:12E#", "##69:10N#51:05W#", "##60:40N#46W#", "##37:02N#22:07E#", 
					"##40:57N#24:28E#", "##38:20N#20:30E#", "##39:38N#19:50E#", "##38:28N#23:36E#", "##35:31N#24:01E#", "##38:20N#26E#", "##37:20N#24:30E#", "##36:09N#23E#", 
					"##41:06N#25:25E#", "##38:55N#22:26E#", "##39:49N#22:28E#", "##39:10N#26:20E#", "##39:50N#25:05E#", "##39:40N#20:51E#", "##35N#26:06E#", "##37:08N#25:25E#", 
					"##40:06N#22:23E#", "##38:01N#23E#", "##38:14N#21:47E#", "##40N#21E#", "##37:57N#23:42E#", "##36:15N#28:10E#", "##41:03N#23:33E#", "##75N#18W#", "##40:38N#22:58E#", 
					"##39:33N#21:46E#", "##37:31N#22:22E#", "##70:01N#50:01W#", "##71:05N#53:05W#", "##40:32N#22:11E#", "##39:24N#22:59E#", "##37:47N#20:57E#" };
			}

			//===================================================================
			if (MyCountryCode == "Gren") {  // Grenada
				CityArr = new string[2]{ "Bequia", "St. Georges" };
				LatLonArr = new string[2]{ "##13N#61:15W#", "##12:05N#61:43W#" };
			}

			//===================================================================
			if (MyCountryCode == "Gu.L") {  // Guadeloupe
				CityArr = new string[4]{ "Basse Terra", "Guadeloupe", "Marie-Galante", "Pointe A Pitre" };
				LatLonArr = new string[4]{ "##56N#61:40W#", "##16:20N#61:40W#", "##15:56N#61:16W#", "##16:14N#61:32W#" };
			}

			//===================================================================
			if (MyCountryCode == "Guam") {  // Guam
				CityArr = new string[1]{ "Agana" };
				LatLonArr = new string[1]{ "##13:28N#144:45E#" };
			}

			//===================================================================
			if (MyCountryCode == "Guat") {  // Guatemala
				CityArr = new string[8]{ "Guatemala", "Antigua", "Coban", "Guatemala City", "Mazatenango", "Puerto Barrios", "Usumacinta", "Zacapa" };
				LatLonArr = new string[8]{ "##15:40N#90:30W#", "##14:34N#90:41W#", "##15:41N#90:32W#", "##14:37N#90:31W#", "##14:31N#91:28W#", "##15:43N#88:35W#", "##17:33N#91:29W#", "##14:58N#89:31W#" };
			}

			//===================================================================
			if (MyCountryCode == "Guer") {  // Guernsey
				CityArr = new string[1]{ "Guernsey" };
				LatLonArr = new string[1]{ "##49:26N#02:35W#" };
			}

			//===================================================================
			if (MyCountryCode == "Guin") {  // Guinea
				CityArr = new string[2]{ "Conakry", "Conarky" };
				LatLonArr = new string[2]{ "##9:29N#13:49W#", "##9:30N#13:43W#" };
			}

			//===================================================================
			if (MyCountryCode == "Guy.") {  // Guyana
				CityArr = new string[5]{ "Bartica", "Dadanawa", "Georgetown", "Linden", "Morawhanna" };
				LatLonArr = new string[5]{ "##6:25N#58:40W#", "##3N#59:30W#", "##6:50N#58:12W#", "##6N#58:10W#", "##8:30N#59:40W#" };
			}

			//===================================================================
			if (MyCountryCode == "H&K.") {  // Hong Kong
				CityArr = new string[2]{ "Hong Kong", "Victoria" };
				LatLonArr = new string[2]{ "##22:17N#114:09E#", "##22:16N#114:10E#" };
			}

			//===================================================================
			if (MyCountryCode == "Hait") {  // Haiti
				CityArr = new string[6]{ "Fort-Liberte", "Jacmel", "Jeremie", "Martinique", "Port au Prince", "Port-de-Paix" };
				LatLonArr = new string[6]{ "##19:42N#71:51W#", "##18:20N#72:40W#", "##18:40N#74:10W#", "##19:49N#72:32W#", "##18:40N#72:20W#", "##19:50N#72:50W#" };
			}

			//===================================================================
			if (MyCountryCode == "Hmd.") {  // Heard Island and McDonald Islands
				CityArr = new string[1]{ "Heard Island" };
				LatLonArr = new string[1]{ "##53:06S#73:31E#" };
			}

			//===================================================================
			if (MyCountryCode == "Hon.") {  // Honduras
				CityArr = new string[9]{ "Choluteca", "Comayagua", "El Progreso", "Juticalpa", "La Ceiba", "San Pedro Sula", "Santa Rosa de Copan", "Tegucigalpa", "Tela" };
				LatLonArr = new string[9]{ "##13:20N#87:14W#", "##14:25N#87:37W#", "##15:26N#87:51W#", "##14:40N#85:50W#", "##15:45N#86:45W#", "##15:30N#88W#", "##14:47N#88:46W#", "##14:05N#87:14W#", "##15:40N#87:28W#" };
			}

			//===================================================================
			if (MyCountryCode == "Hun.") {  // Hungary
				CityArr = new string[17]{ "Bakony Forest", "Bekescsaba", "Budapest", "Cegled", "Debrecen", "Dunaujvaros", "Eger", "Gyor", "Kecskemet", "Miskolc", "Nyiregyhaza", "Pecs", "Szeged", "Szekesfehervar", "Szekszard", "Tisza", "Ujpest" };
				LatLonArr = new string[17]{ "##47:10N#17:30E#", "##46:40N#21:05E#", "##47:29N#19:05E#", "##47:10N#19:47E#", "##47:33N#21:42E#", "##46:58N#18:57E#", "##47:53N#20:28E#", "##47:41N#17:40E#", "##46:57N#19:42E#", "##48:07N#20:50E#", "##47:58N#21:47E#", "##46:05N#18:15E#", "##46:16N#20:10E#", "##47:15N#18:25E#", "##46:21N#18:41E#", "##46:08N#20:02E#", "##47:33N#19:05E#" };
			}
		}

		/// <summary>
		/// Rebuilds GCity's two lists from the built-in arrays plus the rows returned for
		/// strCountryCode, in the manner of a merge step. Before each built-in name it emits every
		/// pending row whose Place sorts before that name, then the name itself, and finally any
		/// leftover rows. Example: built-ins Bonn, Essen and rows Aue, Celle, Zell give Aue, Bonn,
		/// Celle, Essen, Zell.
		/// </summary>
		public void CopyCityDData (ref GlobalCityVar GCity)
		{
			// Both lists are emptied first, so the result replaces whatever an earlier call left
			// there rather than appending to it. Every later Add goes to both lists together,
			// which keeps them index-aligned.
			GCity.GlobalCityName.Clear ();
			GCity.GlobalCityData.Clear ();
			// The table starts empty so that, when the static CityFileExists flag is false, the
			// row loops below run zero times and only built-in entries are copied.
			DataTable newCityDtTbl = new DataTable ();
			if (GlobalCityVar.CityFileExists) {
				NewAdditionOnCity objNewCity = new NewAdditionOnCity ();
				// Rows are read by column name, so the returned table needs Place, Code, district,
				// Latitude and Longitude columns. The merge also expects the rows in ascending
				// Place order.
				newCityDtTbl = objNewCity.GetDataFromFile (strCountryCode);
			}
			// j counts the table rows already emitted. With sorted rows it is also the index of
			// the first row not yet emitted, so each inner loop resumes there instead of
			// rescanning from zero.
			int j = 0;
			for (int i = 0; i < CityArr.Length; i++) {
				// The scan does not stop at the first row that fails the test. With rows in
				// ascending order this makes no difference: once one Place sorts at or after
				// CityArr[i], every later one does too. A match can then only come at jj == j,
				// which keeps j and jj in step.
				for (int jj = j; jj < newCityDtTbl.Rows.Count; jj++) {
					// CompareTo is culture-sensitive. A positive result means the built-in name
					// sorts after this Place, so the row goes first. An equal name gives 0, so
					// that row is placed after the built-in, before the next larger built-in or at
					// the end. Trace: "Bonn" against "Aue" is positive, so Aue is added and j
					// becomes 1.
					if (CityArr [i].CompareTo (newCityDtTbl.Rows [jj] ["Place"].ToString ()) > 0) {
						GCity.GlobalCityName.Add (newCityDtTbl.Rows [jj] ["Place"].ToString ());
						// Builds Code#district#Latitude#Longitude# to match the LatLonArr layout.
						// A DBNull cell becomes an empty string through ToString, so its field is
						// empty but the '#' separators remain.
						GCity.GlobalCityData.Add (newCityDtTbl.Rows [jj] ["Code"].ToString () + "#" + newCityDtTbl.Rows [jj] ["district"].ToString () + "#" + newCityDtTbl.Rows [jj] ["Latitude"].ToString () + "#" + newCityDtTbl.Rows [jj] ["Longitude"].ToString () + "#");
						// Moves the resume point past this row. In the trace, "Celle" then fails
						// against "Bonn" and waits for "Essen", which sorts after it.
						j++;
					}
				}
				// The built-in pair is added after any earlier-sorting table rows, so for each i
				// the name and its LatLonArr string land at the same index in both lists.
				GCity.GlobalCityName.Add (CityArr [i]);
				GCity.GlobalCityData.Add (LatLonArr [i]);
			}
			// File rows that sort after the last built-in name go at the end.
			for (int jj = j; jj < newCityDtTbl.Rows.Count; jj++) {
				// In the example only "Zell" remains here, since j is 2 after the main loop. With
				// an empty table this loop does nothing.
				GCity.GlobalCityName.Add (newCityDtTbl.Rows [jj] ["Place"].ToString ());
				// Uses the same string layout as rows added in the main loop, so entries from
				// either source read the same way.
				GCity.GlobalCityData.Add (newCityDtTbl.Rows [jj] ["Code"].ToString () + "#" + newCityDtTbl.Rows [jj] ["district"].ToString () + "#" + newCityDtTbl.Rows [jj] ["Latitude"].ToString () + "#" + newCityDtTbl.Rows [jj] ["Longitude"].ToString () + "#");
			}
		}
	}
}
