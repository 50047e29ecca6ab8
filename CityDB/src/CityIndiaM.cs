/*
 * Holds a built-in list of place names with one location entry per name, and merges it with rows
 * from a user place file into the name and data lists of a GlobalCityVar. The two private arrays
 * are shared between the two public methods and are paired purely by index. InitializeCityInArray
 * has to run first, with the one value it accepts, before CopyCityInData can read the arrays.
 * CopyCityInData then walks the names in stored order and slots file rows in between them. It adds
 * every name together with its location entry, and finally sets GCity.gCode.
 */
using System;

namespace CityDB
{
	/// <summary> 
	/// City Database Of By M
	/// </summary>	
	public class CityIndiaM
	{
		                  
		/// <summary>
		/// Place names, kept in ascending alphabetical order. The merge in CopyCityInData walks
		/// this array in stored order and slots file entries between its items, so a name inserted
		/// out of order puts file entries next to the wrong neighbours. Repeated names such as
		/// "Mau" are separate places, told apart only by their entry in gstrCity.
		/// </summary>
		private string[] gstrCiT;
		/// <summary>
		/// Entry i describes gstrCiT[i]. The two arrays are paired purely by position, so adding,
		/// removing or reordering in one without the other shifts every later pairing. A shorter
		/// gstrCity makes CopyCityInData throw IndexOutOfRangeException when it reaches the missing
		/// index.
		/// </summary>
		private string[] gstrCity;
        

		#region " Initialize City In Array "
        /// <summary>
        /// Fills both arrays, but only when Lmt1 is exactly 15026574. CopyCityInData reads
        /// gstrCiT.Length without a check, so it throws NullReferenceException unless this method
        /// has first run with that value.
        /// </summary>
        public void InitializeCityInArray(int Lmt1)
		{

			// Any other value returns before either array is assigned, leaving them as they were
			// (null on a new instance).
			if (Lmt1 != 15026574)
				return;

			// Several names repeat, for example "Madanpur" four times with different states and
			// coordinates. Keep each duplicate, since each one owns its own slot in gstrCity.
			// Spacing and punctuation are part of the name and affect where file entries sort, as
			// with the two spaces in "Madu  Vankarai".
			this.gstrCiT = new string[] {		
											"M G R Film City", "M G R Nagar", "M G R Samadhi", "M M D A Colony", "M R C Nagar",
											"M. G. Road", "M. M. Burman St.", "Ma Po Si Nagar", "Machalpur", "Macheri", 
											"Macherla", "Machgaon", "Machhand", "Machhilskar", "Machhiwara",
											"Machhlimar", "Machhlishahr", "Machilipatnam", "Machilpur", "Machiwara",
											"Machkund Dam", "Machua Bazar", "Madakasira", "Madanapalle", "Madangir",
											"Madangir", "Madanpur", "Madanpur", "Madanpur", "Madanpur",
											"Madanpur Khadar", "Madanpura", "Madaora", "Madarihat", "Madarpur",
											"Madawari", "Maddairi", "Madded", "Maddupur", "Maddur",
											"Madgaon", "Madh", "Madha", "Madhavaram", "Madhavpur",
											"Madhepur", "Madhepura", "Madhira", "Madhoganj", "Madhogarh",
											"Madhogarh", "Madhopur", "Madhopur", "Madhosagar", "Madhra",
											"Madhuban", "Madhubani", "Madhubani", "Madhudaha", "Madhugiri",
											"Madhupar", "Madhupur", "Madhupura", "Madhura", "Madhyamaheshwar",
											"Madhyamgram", "Madikeri", "Madipakkam", "Madipur", "Madipur",
											"Madnapur", "Madnur", "Madonpur", "Madpura", "Madras",
											"Madu  Vankarai", "Madugula", "Madurai", "Madurantakam", "Madvala",
											"Madwas", "Magara", "Magedi", "Maghar", "Magori",
											"Magra", "Mahabaleshwar", "Mahabalipuram", "Mahaban", "Mahabubabad",
											"Mahabubnagar", "Mahad", "Mahadeopur", "Mahadeva Nagar", "Mahadevpura",
											"Mahadewal", "Mahagaon", "Mahajan", "Mahakali Temple", "Mahalakshmi",
											"Mahalakshmipura", "Mahalandi", "Maham", "Mahanadpati", "Maharajganj",
											"Maharajganj", "Maharajganj", "Maharajnagar", "Maharajpur", "Maharajpur",
											"Maharani Bagh", "Mahasamund", "Mahasvad", "Mahava", "Mahavir Enclave",
											"Mahavir Nagar", "Mahavir Nagar", "Mahavir Nagar", "Mahbubabad", "Mahbubnagar",
											"Mahe", "Mahendraganj", "Mahendragarh", "Mahendragarh", "Mahendragiri Mount",
											"Mahesana", "Mahesgadi", "Maheshmunda", "Maheshpur", "Maheshtala",
											"Maheshwar", "Maheshwar", "Mahewa", "Mahgalpur", "Mahgawan",
											"Mahiari", "Mahikpur", "Mahila Super Bazar", "Mahim", "Mahim",
											"Mahim Fort", "Mahindra Park", "Mahipalpur", "Mahishadal", "Mahishdanga",
											"Mahiya", "Mahmudabad", "Mahmudpur", "Mahmudpur", "Mahoba",
											"Maholi", "Mahroni", "Mahrua", "Mahson", "Mahuda",
											"Mahul", "Mahul", "Mahuli", "Mahulia", "Mahumadabad",
											"Mahur", "Mahur", "Mahuva", "Mahuwa", "Mahwah",
											"Maibang", "Maidan", "Maierhat", "Maigalganj", "Maihar",
											"Maihaua", "Maihgawan Tank", "Mailan Hill", "Mailani", "Mainaguri",
											"Mainanagar", "Mainatanr", "Maindargi", "Mainpuri", "Maira",
											"Mairabari", "Mairwa", "Maj Bhupinder Singh Nagar", "Majalgudu", "Majhaua",
											"Majhaul", "Majhauli", "Majhgawan", "Majhiaon Kalan", "Majitha",
											"Majna", "Majnan", "Majra", "Maju", "Makanapur",
											"Makanpur", "Makarachal", "Maker", "Makhalpur", "Makhdumnagar",
											"Makhi", "Makhtal", "Makrai", "Makrana", "Makri",
											"Maksi", "Maksudangarh", "Maksudangarh", "Makum", "Mal",
											"Malab", "Malabar Point", "Malad", "Malad", "Malakanagiri",
											"Malakhera", "Malakpur", "Malancha", "Malandighi", "Malaon",
											"Malappuram", "Malaut", "Malavalli", "Malawan", "Malayagiri Mount",
											"Maldah", "Malegaon Nasik", "Malehra", "Malepur", "Malerkotla",
											"Malhara", "Malhargarh", "Malhargarh Bilsa", "Malighatl", "Malihabad",
											"Malipara", "Malipur", "Maliya", "Malka Ganj", "Malkalganj",
											"Malkangiri", "Malkapur", "Malkapur", "Malkapuram", "Mallannapalya",
											"Mallanpur", "Mallanwan", "Mallepalli Masjid", "Malleswaram", "Malpe",
											"Malpur", "Malpura", "Malsar", "Malsiras", "Malthon",
											"Maluti", "Malvan", "Malviya Nagar", "Malviya Nagar", "Malwa",
											"Mambalam", "Mambat", "Mamdot", "Man", "Mana",
											"Manakpur Basantnagar", "Manali", "Manamdurai", "Manamelkudi", "Manantavadi",
											"Manapparai", "Manasa", "Manasa", "Manasa", "Manasa",
											"Manav Mandir", "Manawar", "Manawar", "Manbazar", "Manchar",
											"Mancheral", "Manda", "Mandakini", "Mandal", "Mandalgarh",
											"Mandalkia", "Mandaoli", "Mandapam", "Mandapeta", "Mandapur",
											"Mandargiri Hills", "Mandasa", "Mandasor", "Mandawa", "Mandawar",
											"Mandawra", "Mandha", "Mandhana", "Mandhata", "Mandi",
											"Mandi Dabwali", "Mandiradam", "Mandla", "Mandleshwar", "Mandor",
											"Mandra", "Mandreal", "Mandro", "Mandsaur", "Mandu",
											"Mandu", "Mandurda", "Mandvi", "Mandvi", "Mandvi",
											"Mandya", "Manek Chowk", "Manekwara", "Manendragarh", "Maner",
											"Mangahpett", "Mangal", "Mangalagiri", "Mangaldai", "Mangalkot",
											"Mangalore", "Mangalur", "Mangalvedha", "Mangammanapalaya", "Mangaon",
											"Mangawan", "Mangen", "Manglapuri", "Manglaur", "Mangoli",
											"Mangolpuri", "Mangral", "Mangrol", "Mangrol", "Mangrul",
											"Mangrul Pir", "Mani Bhawan", "Mani Majra", "Mani Nagar", "Mania",
											"Maniari Tank", "Manigachi", "Manihari", "Manikanali", "Manikarchar",
											"Manikpur", "Maniktala", "Manipal", "Manivartapete", "Maniyachi",
											"Maniyari Aliganj", "Manjarabad", "Manjeri", "Manjeshwara", "Manjhanpur",
											"Manjhi", "Manjunath Nagar", "Mankachar", "Mankapur", "Mankarnacha Mount",
											"Mankheri", "Mankundu", "Mankur", "Manmad", "Mannady",
											"Mannarayanapalya", "Mannargudi", "Manohar Enclave", "Manohar Thana", "Manoharpur",
											"Manori", "Manpada", "Manpur", "Manpur", "Manpur",
											"Mansa", "Mansa", "Mansar", "Mansarovar Colony", "Mansarovar Garden",
											"Mansarovar Park", "Mansinhapur", "Manteswar", "Manthaiveli", "Manthani",
											"Mantri", "Manulia", "Manushmuria", "Manvi", "Manwat",
											"Mapuca", "Mara", "Mara", "Maragondanahalli", "Marahra",
											"Marakkaham", "Maram", "Marang Buru Mount", "Marattahalli", "Maraur",
											"Marbalrocks", "Marbul Pass", "Marcha", "Mardhan", "Marenhalli",
											"Margao", "Margherita", "Margram", "Marhaura", "Mariadoh",
											"Mariahan", "Mariahu", "Mariani", "Marihan", "Marikuppam",
											"Marine Drive", "Mariyannanapalya", "Marka", "Markandi", "Markapur",
											"Marmagao", "Marniu", "Marnju", "Marol", "Marot",
											"Martandam", "Marthapal", "Martoli", "Maru", "Maruthi Sevanagar",
											"Marve", "Marwar", "Marwari", "Marwas", "Masalhada Bazar",
											"Masanjor", "Masar", "Masarkh", "Masharbrum Mount", "Masina",
											"Masjid Moth", "Masjid Moth", "Masudpur", "Mat", "Matabhanga",
											"Matatila Dam", "Mataura", "Matera Bazar", "Math", "Mathaji",
											"Matheran", "Mathikere Layout", "Mathila", "Mathle", "Mathura",
											"Mathura", "Mathura", "Mathura", "Mathurai", "Mathurapaur",
											"Mathwar", "Matiakhola", "Matiali", "Matiana", "Matigara",
											"Matin", "Matiseal Ghat", "Mattancheri", "Matundh", "Matunga",
											"Mau", "Mau", "Mau", "Mau", "Mau",
											"Mau", "Mau Aimma", "Mau Ranipur", "Maudaha", "Maugaldai",
											"Mauganj", "Maujpur", "Maunath Bhanjan", "Maunda", "Maur",
											"Mauranipur", "Maurawan", "Maurya Enclave", "Mausam Vihar", "Mavalli",
											"Mavelikara", "Mawana", "Mawhati", "Mawi", "Mawphlang",
											"Maya Bhiki", "Mayapuri", "Mayfair Garden", "Mayna", "Mayni",
											"Mayur Vihar", "Mayuram", "Mayurbhanj", "Mazagaon", "Mazalgaon",
											"Mebu", "Mecca Masjid", "Mechcher", "Medak", "Medchal",
											"Medinpur", "Mednipur", "Meenakshiammanpet", "Meera Bagh", "Meerut",
											"Meganahalli", "Meghani Nagar", "Meghasani Hills", "Meghatari", "Mehda",
											"Mehdia", "Mehekar", "Mehidpur", "Mehmadabad", "Mehnagar",
											"Mehnaipur Khas", "Mehnar", "Mehndawal", "Mehpalpur", "Mehram Nagar",
											"Mehram Nagar East", "Mehrauli", "Mehrawan", "Mehsana", "Mehta Nagar",
											"Meja", "Mejia", "Mekhliganj", "Melappalaiyam", "Mele",
											"Melghat", "Melur", "Memari", "Memnagar", "Mendarda",
											"Mendhar", "Menkar", "Meola Agri", "Mercara", "Merhatti",
											"Meria", "Merkanam", "Merlara", "Meroe", "Merpatti",
											"Merta", "Merta Road", "Mestripalya", "Metagacha", "Metalli",
											"Methodist Church", "Metra", "Mettupalaiyam", "Mettuppalayam", "Mettur",
											"Mevelikara", "Meyapur", "Mhasvad", "Mhow", "Miajlar",
											"Miana", "Miani", "Michinberi", "Middle Ground Island", "Midnapore",
											"Midnapur", "Miging", "Milak", "Milam", "Milk Colony",
											"Milkipur", "Milsika", "Mimisal", "Mintaka Mount", "Minutang",
											"Minzong", "Mipi", "Mir Wali", "Miraj", "Miralam Cheruvu",
											"Miranpur", "Mira-Watan", "Mirchaduri", "Mirganj", "Mirial Guda",
											"Mirjan", "Mirmau", "Mirpur", "Miryalguda", "Mirza Ismail Road",
											"Mirzapur", "Mirzapur", "Mirzapur", "Mirzapur", "Mirzawal",
											"Misarwala", "Misgar", "Misha", "Misrikh", "Mithakkah",
											"Mithapur", "Mitra Vihar", "Miyani", "Mnudigere", "Mobha",
											"Modasa", "Model Basti", "Model Town", "Modinagar", "Modinagar",
											"Moga", "Mogalturra", "Moha", "Mohala", "Mohamammadan Sport Ground",
											"Mohammadi Bazar", "Mohand", "Mohangarh", "Mohania", "Mohanlalganj",
											"Mohanpani", "Mohanpur", "Mohari", "Mohasa", "Mohean",
											"Mohendroganj", "Mohgaon", "Mohite Stadium", "Mohiuddinnagar", "Mohol",
											"Mohona", "Mohpa", "Mohpani", "Mohuda", "Moirang",
											"Mokama", "Mokameh", "Mokhilspur", "Mokokchung", "Mokri",
											"Molakalmuru", "Molana Ajad Medical Colle.", "Molnom", "Mombi", "Mombi New",
											"Mominabad", "Mominpur", "Monda Market", "Monghur Ghat", "Monghyr",
											"Moolakadai", "Mora", "Mora", "Moradabad", "Moram",
											"Moranj", "Morappur", "Morar", "Morena", "Morena",
											"Morena", "Morna", "Morsi", "Mort", "Morta",
											"Morvi", "Morwara", "Moth", "Moti Bagh", "Moti Bagh South",
											"Moti Bazar", "Moti Doongri Place", "Moti Nagar", "Motia Khan", "Motihari",
											"Motilal Nagar", "Motipur", "Mowar", "Mozamjahi Market", "Mpen",
											"Mphpa", "Mphuda", "Muazzam", "Mubammadgani", "Mubarakpur",
											"Mud Point", "Mudabidri", "Mudde Bihal", "Mudgal", "Mudhol",
											"Mudhol", "Mudigre", "Mudkhed", "Mudki", "Mudra",
											"Mughal Sarai", "Muhamdi", "Muhammadabad", "Muhammadabad", "Muhammadabad",
											"Muhammadabad Mau", "Muhammadganj", "Muhammadgarh", "Muhammadpur", "Muhammadpur",
											"Muhammadpur", "Muhammadpur Balmi", "Muhandi", "Mujahidpur", "Mukandpur",
											"Mukandwara", "Mukerian", "Mukerjee Nagar", "Mukher", "Mukhrawn",
											"Mukki", "Muktanand Nagar", "Muktaram", "Mukteswar", "Muktsar",
											"Mukund Vihar", "Mul", "Mulana", "Mulbekh", "Mulbekh",
											"Muli", "Mulila", "Mulki", "Mullam", "Mullbagal",
											"Mulshi Lake", "Multai", "Mulug", "Mulund", "Mumbai",
											"Mun", "Munabao", "Munagala", "Mundagor", "Mundakayam",
											"Mundargi", "Mundarwa", "Mundarwaganj", "Mundra", "Mundwa",
											"Mungaoli", "Mungeli", "Munger", "Munger Ghati", "Mungod", 
											"Mungra Badshahpur", "Mungri Tal Lake", "Municipal Colony", "Municipal Colony",
											"Munireddipalaya", "Munirka", "Munirka Vihar", "Munjpur", "Munriar",
											"Munsarpur", "Muradnagar", "Muragacha", "Murang", "Murarai",
											"Muratpur", "Murera", "Muri", "Murinda", "Murkong Selek",
											"Murkushi", "Murliganj", "Murphy Town", "Mursan", "Murshidabad",
											"Murtazapur", "Murthal", "Murud", "Murudi", "Murugeshapalya",
											"Murwal", "Murwara", "Musaltivu", "Musaphirkhana", "Musar",
											"Museum", "Museum", "Mushabani", "Musiri", "Muskira",
											"Mussoorie", "Mustafabad", "Mustafabad", "Muth", "Muthailpet",
											"Muttukuru", "Muttum", "Muttyaluppettai", "Mutupet", "Muvattupula",
											"Muzaffarbad", "Muzaffarnagar", "Muzaffarpur", "Myajlar", "Mylapore",
											"Mysore", "Mysore Colony"
										};

			// Each entry is "State#District#Latitude#Longitude#" with a trailing '#'. Splitting
			// "T.N.#Chennai#12:59N#80:15E#" on '#' gives "T.N.", "Chennai", "12:59N", "80:15E" and
			// a final empty string. State and district may be empty, as in "##24:08N#76:18E#".
			// Coordinates are degrees:minutes followed by N or E, so 12:59N is 12 + 59/60, about
			// 12.98 degrees. Minutes are dropped when zero ("29N") and are not always two digits
			// ("78:4E"), so a parser must accept all of these forms.
			this.gstrCity = new string[] {		
											"T.N.#Chennai#12:59N#80:15E#","T.N.#Chennai#13:02N#80:13E#","T.N.#Chennai#13:04N#80:17E#","T.N.#Chennai#13:04N#80:13E#","T.N.#Chennai#13:01N#80:16E#",																		
											"W.B.#Calcutta#22:35N#88:22E#","W.B.#Calcutta#22:35N#88:22E#","T.N.#Chennai#13:07N#80:17E#","##24:08N#76:18E#","##27:16N#76:38E#",
											"##16:29N#79:25E#","##20:03N#86:22E#","##26:20N#79:03E#","##25:42N#82:24E#","Pun.##30:55N#76:12E#",
											"Mah.#Mumbai#19:09N#72:49E#","U.P.##25:41N#82:25E#","A.P.##16:13N#81:12E#","Raj.##26:38N#77:13E#","Pun.##30:55N#76:15E#",
											"A.P.##18:32N#82:34E#","W.B.#Calcutta#22:35N#88:22E#","A.P.##13:56N#77:15E#","A.P.##13:33N#78:30E#","Del.#Delhi#28:32N#77:14E#",
											"Del.#Delhi#28:32N#77:14E#","M.P.##22:18N#82:12E#","Bih.##26:12N#87:31E#","U.P.##24:16N#78:41E#","W.B.##23N#88:29E#",
											"Del.#Delhi#28:32N#77:18E#","Raj.#Jaipur#26:55N#75:48E#","##24:23N#78:48E#","W.B.##26:38N#89:20E#","##22:54N#88:27E#",
											"##22:14N#75:08E#","##13:41N#77:41E#","M.P.##18:45N#80:39E#","U.P.##24:51N#83:03E#","Kar.##12:36N#77E#",
											"##15:18N#73:57E#","Mah.#Mumbai#19:09N#72:47E#","Mah.##18:03N#75:35E#","T.N.#Chennai#13:08N#80:15E#","Guj.##21:18N#70:01E#",
											"Bih.##26:11N#86:23E#","Bih.##25:55N#86:47E#","A.P.##16:58N#80:25E#","U.P.##27:07N#80:08E#","M.P.##24:34N#80:54E#",
											"U.P.##26:17N#79:11E#","Bih.##24:18N#87:54E#","Pun.##32:22N#75:40E#","M.P.##26:14N#77:59E#","A.P.##16:54N#80:25E#",
											"Del.#Delhi#28:43N#77:08E#","Bih.##26:27N#85:08E#","Bih.##26:21N#86:05E#","##22:31N#88:25E#","Kar.##13:40N#77:12E#",
											"##22:56N#86:28E#","Bih.##24:17N#86:38E#","Guj.#Ahmedabad#23:02N#72:35E#","Bih.##26:20N#87:06E#","U.P.##30:37N#79:12E#",
											"##22:42N#86:27E#","Kar.##12:29N#75:40E#","T.N.#Chennai#12:58N#80:12E#","Del.##28:40N#77:08E#","Del.#Delhi#28:40N#77:08E#",
											"U.P.##27:52N#79:40E#","A.P.##18:31N#77:37E#","Ori.##20:20N#83:35E#","Raj.##25:55N#71:32E#","T.N.##13:05N#80:18E#",
											"T.N.#Chennai#13:05N#80:11E#","A.P.##17:53N#82:54E#","T.N.##9:55N#78:07E#","T.N.##12:31N#79:54E#","Kar.#Bangalore#12:55N#77:37E#",
											"M.P.##24:05N#81:47E#","##22:34N#87:34E#","Kar.##12:55N#77:15E#","U.P.##26:45N#83:08E#","Guj.##23:17N#73:23E#",
											"W.B.##22:59N#88:24E#","Mah.##17:56N#73:42E#","T.N.##12:37N#80:12E#","U.P.##27:27N#77:46E#","A.P.##17:40N#80:02E#",
											"A.P.##16:45N#77:57E#","Mah.##18:05N#73:29E#","A.P.##18:44N#80:04E#","Kar.#Bangalore#12:59N#77:35E#","Kar.#Bangalore#13N#77:42E#",
											"U.P.##26:58N#83:10E#","Kar.##17:33N#76:53E#","Raj.##28:47N#73:58E#","Tel.#Hyderabad#17:25N#78:29E#","Mah.#Mumbai#18:59N#72:50E#",
											"Kar.#Bangalore#13:01N#77:32E#","##24:04N#88:07E#","Har.##29N#76:20E#","##23N#88:16E#","U.P.#R Bareilly#26:23N#81:17E#",
											"U.P.#G Pur#27:09N#83:34E#","Bih.##26:07N#84:37E#","U.P.##27:34N#80:46E#","U.P.##26:20N#80:27E#","Bih.##25:13N#87:44E#",
											"Del.#Delhi#28:35N#77:16E#","Chh.##21:06N#82:06E#","Mah.##17:38N#74:48E#","##21:03N#71:50E#","Del.#Delhi#28:36N#77:06E#",
											"Del.#Delhi#28:39N#77:05E#","Mah.#Mumbai#19:15N#72:52E#","Del.#Delhi#28:38N#77:06E#","A.P.##17:37N#80:01E#","A.P.##16:44N#77:59E#",
											"Ker.##11:41N#75:31E#","Meg.##25:20N#89:51E#","M.P.##23:21N#82:21E#","Har.##28:17N#76:14E#","Ori.##19N#84:19E#",
											"Guj.##23:37N#72:28E#","##22:39N#88:33E#","##24:13N#86:24E#","Bih.##24:29N#87:45E#","##22:30N#88:15E#",
											"M.P.##22:11N#75:40E#","Bih.##26:32N#84:28E#","M.P.##24:23N#80:09E#","U.P.##26:31N#79:41E#","M.P.##26:30N#78:36E#",
											"##22:35N#88:14E#","##22:32N#88:14E#","Tel.#Hyderabad#17:23N#78:29E#","Mah.##19:42N#72:36E#","Mah.#Mumbai#19:02N#72:50E#",
											"Mah.#Mumbai#19:03N#72:50E#","Del.#Delhi#28:42N#77:08E#","Del.#Delhi#28:33N#77:09E#","##22:11N#87:59E#","##22:54N#88:11E#",
											"J&K.##33:18N#78:32E#","U.P.##27:18N#81:07E#","##22:41N#88:09E#","##28:46N#77:22E#","U.P.##25:18N#79:53E#",
											"U.P.##27:39N#80:28E#","U.P.##24:36N#78:43E#","U.P.##26:23N#82:23E#","U.P.##26:44N#82:47E#","Bih.##23:45N#86:15E#",
											"Mah.#Mumbai#19:05N#72:53E#","U.P.##26:09N#82:49E#","U.P.##26:38N#83E#","Bih.##22:40N#86:25E#","U.P.##27:20N#81:04E#",
											"Ass.##25:11N#93:07E#","Mah.##19:50N#77:59E#","Guj.##21:05N#71:48E#","Bih.##25:49N#85:25E#","##27:03N#76:56E#",
											"Ass.##25:16N#93:10E#","W.B.#Calcutta#22:33N#88:21E#","W.B.#Calcutta#22:31N#88:20E#","U.P.##27:42N#80:22E#","M.P.##24:14N#80:50E#",
											"##25:48N#84:24E#","U.P.##25:11N#79:33E#","M.P.##23:30N#83:40E#","U.P.##28:17N#80:20E#","U.P.##26:34N#88:49E#",
											"Bih.##25:28N#87:43E#","Bih.##27:07N#84:39E#","Mah.##17:26N#76:15E#","U.P.##27:14N#79:01E#","##25:43N#87:22E#",
											"Ass.##26:28N#92:26E#","Bih.##26:13N#84:10E#","Del.#Delhi#28:39N#77:06E#","Mah.##19:09N#76:14E#","U.P.##25:48N#84:24E#",
											"Bih.##25:34N#86:08E#","U.P.##26:18N#83:57E#","M.P.##24:55N#80:48E#","Bih.##24:20N#83:49E#","Pun.##31:46N#74:57E#",
											"M.P.##24:49N#79E#","##22:59N#88:09E#","Bih.##25:43N#87:22E#","##22:37N#88:05E#","U.P.##28:38N#77:21E#",
											"##26:54N#79:59E#","Ker.##10:14N#76:42E#","Bih.##25:58N#85:03E#","##22:56N#88:10E#","##26:28N#82:46E#",
											"U.P.##26:39N#80:29E#","A.P.##16:30N#77:28E#","M.P.##22:04N#77:08E#","Raj.##27:02N#74:44E#","M.P.##19:46N#81:58E#",
											"M.P.##23:20N#76:36E#","M.P.##24N#77:10E#","M.P.##24:15N#75:30E#","Ass.##27:28N#95:28E#","U.P.##27:02N#80:44E#",
											"Har.##28:02N#77E#","Mah.#Mumbai#18:57N#72:48E#","Mah.##19:20N#72:58E#","Mah.#Mumbai#19:11N#72:50E#","Ori.##18:22N#81:57E#",
											"Raj.##27:16N#76:38E#","Del.#Delhi#28:43N#77:12E#","##22:55N#88:26E#","W.B.##23:33N#87:24E#","U.P.##26:35N#83:26E#",
											"Ker.##11N#76:02E#","Pun.##30:12N#74:40E#","Kar.##12:23N#77:05E#","U.P.##27:29N#78:49E#","Ori.##21:26N#85:24E#",
											"W.B.##25:03N#88:12E#","Mah.##20:32N#74:38E#","M.P.##24:34N#79:18E#","Bih.##24:59N#86:15E#","Pun.##30:34N#75:56E#",
											"M.P.##25:02N#79:41E#","M.P.#Mandasor#24:18N#75:02E#","M.P.##24:17N#78:04E#","##22:33N#87:40E#","U.P.##26:54N#80:42E#",
											"##22:57N#88:14E#","U.P.##26:17N#82:39E#","Guj.##23:03N#70:48E#","Del.#Delhi#28:41N#77:12E#","##27:42N#80:22E#",	
											"##18:22N#81:57E#","Mah.#Kolhapur#16:57N#74E#","Mah.#Buldana#20:52N#76:18E#","##17:42N#83:16E#","Kar.#Bangalore#12:59N#77:41E#",
											"U.P.##27:42N#81:51E#","U.P.##27:02N#80:08E#","Tel.#Hyderabad#17:23N#78:27E#","Kar.#Bangalore#13N#77:34E#",
											"##13:21N#74:43E#","Guj.##23:20N#73:26E#","Raj.##26:19N#75:24E#","Guj.##22N#73:22E#","Mah.##17:53N#74:55E#",
											"M.P.##24:18N#78:32E#","##24:09N#87:41E#","Mah.##16:05N#73:30E#","Raj.#Jaipur#26:57N#75:50E#","Del.#Delhi#28:32N#77:13E#",
											"U.P.##26:02N#80:42E#","T.N.#Chennai#13:02N#80:14E#","Ker.##11:15N#76:11E#","Pun.##30:52N#74:30E#","Mah.##17:49N#74:32E#",
											"U.P.##30:45N#79:30E#","##28:34N#77:10E#","H.P.##32:16N#77:10E#","T.N.##9:40N#78:27E#","T.N.##10:03N#79:15E#",
											"Ker.##11:49N#76:01E#","T.N.##10:36N#78:25E#","##24:27N#74:56E#","##24:27N#74:56E#","##24:27N#74:56E#",
											"##24:27N#74:56E#","Guj.#Ahmedabad#23:02N#72:32E#","M.P.##22:14N#75:08E#","J&K.##32:53N#74:22E#","W.B.##23:04N#86:41E#",
											"Mah.##19N#73:56E#","A.P.##18:52N#79:26E#","U.P.##25:06N#82:15E#","Del.#Delhi#28:32N#77:15E#","Raj.##25:29N#74:38E#",	
											"Raj.##25:16N#75:09E#","##22:43N#88:08E#","Del.#Delhi#28:38N#77:18E#","T.N.##9:18N#79:08E#","##16:52N#81:56E#",
											"##23N#88:29E#","Bih.##24:51N#87:03E#","A.P.##18:53N#84:31E#","M.P.##24:04N#75:04E#","Raj.##28:02N#75:13E#",
											"Raj.##27:52N#76:36E#","U.P.##24:23N#78:48E#","Raj.##27:19N#70:59E#","U.P.##26:34N#80:14E#","M.P.##22:14N#76:11E#",
											"H.P.##31:43N#76:55E#","Har.##29:58N#74:42E#","M.P.##22:17N#84:44E#","M.P.##22:35N#80:28E#","M.P.##22:10N#75:42E#",
											"Raj.##26:25N#73:07E#","##22:55N#88:07E#","Raj.##26:19N#77:14E#","Bih.##25:13N#87:30E#","M.P.##24:03N#75:10E#",
											"Bih.##23:48N#85:29E#","M.P.##22:22N#75:24E#","##21:17N#71:32E#","Mah.#Mumbai#18:58N#72:50E#","Guj.#Surat#21:16N#73:22E#",
											"Guj.#Kutch#22:50N#69:25E#","Kar.##12:34N#76:55E#","Guj.#Ahmedabad#23:01N#72:35E#","Guj.##21:28N#70:56E#","M.P.##23:20N#82:22E#",	
											"Bih.##25:38N#84:53E#","A.P.##18:16N#80:33E#","W.B.##23:31N#87:55E#","A.P.##16:29N#80:35E#","Ass.##26:26N#92:02E#",
											"##23:33N#87:54E#","Kar.##12:54N#74:51E#","##29:45N#77:52E#","Mah.##17:32N#75:32E#","Kar.#Bangalore#12:53N#77:39E#",
											"Mah.##18:15N#73:20E#","M.P.##24:39N#81:33E#","Sik.##27:30N#88:33E#","Del.#Delhi#28:30N#77:10E#","U.P.##29:48N#77:52E#",
											"Kar.##16:44N#75:54E#","Del.#Delhi#28:42N#77:06E#","Guj.##21:05N#70:08E#","M.P.##26:15N#77:20E#","Raj.##25:22N#76:32E#",			
											"Mah.##20:36N#77:52E#","Mah.##20:20N#77:24E#","Mah.#Mumbai#18:58N#72:49E#","##30:43N#76:50E#","Guj.#Ahmedabad#22:59N#72:36E#",
											"Raj.##26:49N#77:55E#","M.P.##22:25N#81:40E#","Bih.##26:13N#86:08E#","Bih.##25:21N#87:38E#","##23:19N#87:03E#",
											"##25:35N#89:54E#","U.P.##25:04N#81:06E#","W.B.#Calcutta#22:35N#88:23E#","Kar.##13N#77:35E#","Kar.#Bangalore#12:58N#77:34E#",
											"T.N.##8:51N#77:56E#","##26:20N#81:51E#","Kar.##12:56N#75:41E#","Ker.##11:06N#76:06E#","Ker.##12:42N#74:53E#",
											"U.P.##25:32N#81:22E#","Bih.##25:50N#84:34E#","Kar.#Bangalore#12:59N#77:32E#","Ass.##25:35N#89:54E#","U.P.##27:03N#82:12E#",
											"Ori.##21:46N#85:16E#","Bih.##23:41N#84:32E#","##22:50N#88:22E#","##23:20N#87:33E#","Mah.##20:15N#74:29E#",
											"T.N.#Chennai#13:06N#80:17E#","Kar.#Bangalore#13:02N#77:36E#","T.N.##10:40N#79:26E#","Del.#Delhi#28:36N#77:06E#","Raj.##24:18N#76:46E#",
											"Raj.##27:19N#76E#","Mah.#Mumbai#19:13N#72:47E#","Mah.#Mumbai#19:15N#72:58E#","Bih.##24:49N#85:02E#","Har.##27:58N#77:17E#",
											"M.P.##22:23N#75:38E#","Pun.##29:59N#75:23E#","Guj.##23:24N#72:42E#","Mah.##21:27N#79:24E#","Raj.#Jaipur#26:57N#75:46E#",
											"Del.#Delhi#28:39N#77:08E#","Del.#Delhi#28:41N#77:18E#","##22:39N#88:09E#","W.B.##23:25N#88:08E#","T.N.#Chennai#13:02N#80:16E#",
											"A.P.##18:40N#79:40E#","##21:39N#86:49E#","Bih.##22:39N#86:30E#","##22:22N#86:47E#","Kar.##15:57N#76:59E#",
											"Mah.##19:20N#76:32E#","Goa.##15:37N#73:50E#","M.P.##23:51N#82:34E#","Ass.##28:11N#94:14E#","Kar.#Bangalore#13:03N#77:45E#",	
											"U.P.##27:44N#78:33E#","T.N.##12:15N#79:59E#","Man.##25:25N#94:06E#","Bih.##23:32N#85:30E#","Kar.#Bangalore#12:57N#77:45E#",	
											"H.P.##31:48N#77:32E#","M.P.##23:08N#79:52E#","J&K.##33:33N#75:27E#","U.P.##30:18N#80:29E#","Bih.##23N#85:46E#",
											"Kar.#Bangalore#12:58N#77:31E#","Mah.##15:50N#73:59E#","Ass.##27:17N#95:40E#","W.B.##24:06N#87:50E#","Bih.##25:58N#84:52E#",
											"M.P.##24:17N#79:41E#","##24:56N#82:41E#","M.P.##25:37N#82:37E#","Ass.##26:39N#94:18E#","U.P.##24:56N#82:41E#",
											"##12:55N#78:16E#","Mah.#Mumbai#18:56N#72:50E#","Kar.#Bangalore#13:04N#77:34E#","U.P.##25:40N#80:53E#","##19:52N#79:52E#",
											"A.P.##15:44N#79:17E#","Goa.##15:26N#73:50E#","Ass.##27:54N#94:26E#","##27:54N#94:26E#","J&K.##34:43N#76:18E#",
											"Raj.##27:06N#75:10E#","##8:18N#77:15E#","##19:24N#81:37E#","U.P.##30:18N#80:11E#","J&K.##33:40N#75:46E#",
											"Kar.#Bangalore#13N#77:38E#","Mah.#Mumbai#19:12N#72:47E#","Raj.##25:44N#73:42E#","##24:18N#80:21E#","##24:05N#81:47E#",
											"W.B.##25:20N#87:55E#","##24:07N#87:19E#","Bih.##25:33N#84:35E#","Bih.##26:06N#84:49E#","J&K.##35:35N#76:20E#",
											"##22:55N#88:32E#","Del.#Delhi#28:32N#77:14E#","Del.##28:33N#73:13E#","Del.#Delhi#28:32N#77:09E#","U.P.##27:39N#77:43E#",
											"W.B.##26:18N#89:20E#","M.P.##25:05N#78:20E#","U.P.##25:26N#80:09E#","U.P.##27:46N#81:33E#","U.P.##25:45N#78:59E#",
											"Raj.##26:30N#71:15E#","Mah.##18:59N#73:28E#","Kar.#Bangalore#13:03N#77:33E#","Bih.##25:28N#84:09E#","##22:35N#88:14E#",
											"U.P.#Gonda#27:35N#82:04E#","U.P.##27:28N#77:41E#","U.P.#Mathura#10:57N#78:27E#","U.P.##27:30N#77:42E#","##9:56N#78:07E#",
											"Bih.##24:38N#84:47E#","M.P.##22:01N#74:10E#","##23:16N#86:56E#","W.B.##26:56N#88:56E#","H.P.##31:12N#77:24E#",
											"W.B.##26:44N#88:24E#","M.P.##22:45N#82:29E#","W.B.#Calcutta#22:35N#88:21E#","Ker.##9:51N#76:16E#","##25:26N#80:09E#",
											"Mah.#Mumbai#19:02N#72:51E#","M.P.#Balaghat#22:14N#80:11E#","U.P.#Banda#25:17N#81:23E#","Bih.##25:01N#84:49E#","U.P.#Azamgarh#25:57N#83:33E#",
											"M.P.#Bhind#26:16N#78:40E#","U.P.#Banda#25:37N#80:53E#","U.P.##25:42N#81:55E#","U.P.##25:15N#79:08E#","U.P.##25:41N#80:07E#",
											"Ass.##26:28N#92:02E#","M.P.##24:40N#81:53E#","Del.#Delhi#28:42N#77:16E#","##25:57N#83:33E#","Mah.##21:10N#79:30E#",
											"##30:05N#75:15E#","U.P.##25:15N#79:11E#","U.P.##26:26N#80:53E#","Del.#Delhi#28:43N#77:09E#","Del.#Delhi#28:39N#77:17E#",
											"Kar.#Bangalore#12:57N#77:35E#","Ker.##9:14N#76:33E#","U.P.##29:06N#77:54E#","Ass.##25:51N#92:07E#","##28:39N#77:25E#",
											"Meg.##25:26N#91:42E#","U.P.##26:40N#82:19E#","Del.#Delhi#28:38N#77:08E#","Del.#Delhi#28:33N#77:13E#","##22:14N#87:47E#",	
											"Mah.##17:26N#74:35E#","Del.#Delhi#28:37N#77:18E#","T.N.##11:08N#79:14E#","Ori.##22:25N#85:3E#","Mah.#Mumbai#18:59N#72:51E#",
											"##19:09N#76:14E#","Ass.##28:09N#95:26E#","Tel.#Hyderabad#17:20N#78:28E#","T.N.##11:50N#77:58E#","A.P.##18:03N#78:15E#",
											"A.P.##17:41N#78:27E#","W.B.##22:25N#87:24E#","Bih.##25:06N#84:24E#","T.N.#Chennai#13:06N#80:18E#","Del.#Delhi#28:40N#77:05E#",
											"U.P.##29N#77:42E#","Kar.#Bangalore#13:02N#77:39E#","Guj.#Ahmedabad#23:03N#72:37E#","Ori.##21:38N#86:26E#","Bih.##24:35N#85:36E#",
											"M.P.##26:25N#78:56E#","U.P.##26:26N#83:27E#","Mah.##20:11N#76:39E#","M.P.##23:30N#75:42E#","Guj.##22:51N#72:46E#",
											"##25:53N#83:07E#","U.P.##25:41N#83:07E#","Bih.##25:37N#85:29E#","U.P.##26:59N#83:06E#","##28:32N#77:08E#",
											"Del.#Delhi#28:34N#77:08E#","Del.#Delhi#28:34N#77:08E#","Del.#Delhi#28:31N#77:11E#","U.P.##25:53N#82:42E#","Guj.##23:37N#72:28E#",
											"T.N.#Chennai#13:04N#80:14E#","U.P.##25:09N#82:06E#","##23:34N#87:06E#","##26:21N#88:55E#","##8:42N#77:43E#",
											"##22:49N#88:09E#","Mah.##21:44N#77:12E#","T.N.##10:04N#78:23E#","W.B.##23:10N#88:07E#","Guj.#Ahmedabad#23:02N#72:32E#",
											"Guj.##21:19N#20:26E#","J&K.##33:36N#74:08E#","Mah.##20:05N#76:32E#","##28:42N#77:23E#","Kar.##12:25N#75:44E#",
											"##19:08N#80:11E#","##22:59N#88:20E#","##12:15N#79:59E#","##12:29N#75:40E#","##7:30N#93:29E#",
											"Mah.##19:08N#80:11E#","Raj.##26:39N#74:07E#","Raj.##26:42N#73:54E#","Kar.#Bangalore#13:05N#77:38E#","##22:38N#88:31E#",
											"##26:54N#88:56E#","Tel.#Hyderabad#17:23N#78:28E#","##26:40N#74:07E#","T.N.#Chennai#13:09N#80:11E#","T.N.##11:18N#76:57E#",
											"T.N.##11:53N#77:51E#","##9:16N#76:33E#","##22:27N#88:08E#","Mah.##17:40N#74:50E#","M.P.##22:32N#75:49E#",
											"##26:16N#70:21E#","M.P.##24:50N#77:28E#","Pun.##31:42N#75:39E#","M.P.##19:32N#81:08E#","Mah.##18:56N#72:51E#",	
											"W.B.##22:26N#87:20E#","##22:25N#87:24E#","Ass.##28:49N#94:42E#","U.P.##28:37N#79:11E#","U.P.##30:26N#80:08E#",
											"Kar.#Bangalore#13:01N#77:33E#","U.P.##26:36N#81:54E#","Ori.##20:19N#83:50E#","T.N.##9:55N#79:09E#","##36:58N#74:54E#",
											"Ass.##28:13N#96:32E#","Ass.##27:57N#96:58E#","##28:57N#95:48E#","##36:33N#73:25E#","Mah.##16:51N#74:42E#",
											"Tel.#Hyderabad#17:20N#78:26E#","U.P.##29:18N#77:56E#","J&K.##36:33N#73:25E#","M.P.##24:18N#82:46E#","Bih.##26:22N#84:21E#",
											"A.P.##16:53N#79:33E#","Kar.##14:33N#74:26E#","U.P.##26:41N#81:40E#","J&K.##33:32N#73:56E#","##16:52N#79:35E#",
											"Raj.#Jaipur#26:54N#75:49E#","Guj.#Ahmedabad#23:01N#72:35E#","U.P.##25:09N#82:34E#","W.B.##24:22N#88:03E#","U.P.#Shahjahanpur#27:41N#79:33E#",
											"Raj.##29:54N#73:49E#","U.P.##30:10N#78:08E#","J&K.##36:48N#74:50E#","A&N.##8N#93:22E#","U.P.##27:27N#80:31E#",
											"Guj.#Ahmedabad#23:01N#72:34E#","##22:25N#69E#","Del.#Delhi#28:42N#77:07E#","Guj.##21:50N#69:26E#","Kar.##13:08N#75:32E#",
											"Guj.##22:05N#73E#","Guj.##23:28N#73:20E#","Del.#Delhi#28:40N#77:12E#","Del.#Delhi#28:43N#77:11E#","##29N#77:42E#",	
											"##29N#77:42E#","Pun.##30:49N#75:13E#","##16:24N#81:42E#","##21:02N#73:13E#","M.P.##20:34N#80:46E#",
											"W.B.#Calcutta#22:33N#88:21E#","Tel.#Hyderabad#17:23N#78:25E#","U.P.##30:11N#77:54E#","M.P.##24:59N#78:41E#","Bih.##25:11N#83:37E#",
											"U.P.##26:41N#80:58E#","M.P.##22:43N#78:52E#","Bih.##24:39N#86:37E#","Mah.##21:19N#79:42E#","M.P.##24:23N#77:40E#",
											"A&N.##7:59N#93:16E#","##25:19N#89:51E#","M.P.##21:40N#78:48E#","T.N.#Chennai#13N#80:12E#","Bih.##25:35N#85:40E#",
											"Mah.##17:53N#75:38E#","M.P.##25:55N#77:46E#","##21:21N#78:49E#","M.P.##22:43N#78:52E#","##23:42N#86:18E#",
											"Man.##24:29N#93:45E#","Bih.##25:24N#85:55E#","Bih.##25:24N#85:55E#","U.P.##26:36N#83:02E#","Nag.##26:20N#94:30E#",
											"Bih.##25:02N#83:34E#","Kar.##14:45N#76:48E#","Del.#Delhi#28:39N#77:14E#","Man.##24:10N#93:22E#","Man.##24:02N#93:59E#",
											"Man.##24:05N#93:53E#","##18:44N#73:23E#","W.B.#Calcutta#22:32N#88:20E#","Tel.#Hyderabad#17:25N#78:29E#","##25:24N#86:25E#",
											"Bih.##25:24N#86:59E#","T.N.#Chennai#13:07N#80:14E#","Mah.#Mumbai#18:54N#72:56E#","##18:54N#72:56E#","U.P.##28:50N#78:45E#",
											"Mah.##17:46N#76:32E#","H.P.##31:36N#78:28E#","Pun.##12:09N#78:23E#","M.P.##26:15N#78:14E#","M.P.##26:30N#78:04E#",
											"M.P.##26:24N#78:4E#","M.P.##26:24N#78:4E#","##28:35N#77:22E#","Mah.##21:21N#78:04E#","##28:43N#77:25E#",	
											"##28:44N#77:27E#","Guj.##22:50N#70:42E#","Guj.##24:02N#71:30E#","U.P.##25:44N#78:56E#","Del.#Delhi#28:35N#77:11E#",
											"Del.#Delhi#28:35N#77:10E#","Tel.#Hyderabad#17:22N#78:29E#","Raj.#Jaipur#26:56N#75:50E#","Del.#Delhi#28:40N#77:09E#","Del.#Delhi#28:40N#77:13E#",
											"Bih.##26:40N#84:55E#","Mah.#Mumbai#19:10N#72:50E#","U.P.##28:01N#81:21E#","Mah.##21:27N#78:31E#","Tel.#Hyderabad#17:22N#78:23E#",
											"Ass.##27:30N#96:16E#","Mah.##21:21N#78:49E#","Bih.##23:42N#86:18E#","Pun.##30:30N#74E#","##24:26N#83:52E#",
											"U.P.##26:05N#83:18E#","W.B.##21:52N#89:09E#","Kar.##13:05N#74:57E#","Kar.##16:20N#76:10E#","Kar.##16:01N#76:27E#",
											"A.P.##19N#77:54E#","Kar.##16:21N#75:18E#","Kar.##13:11N#75:36E#","Mah.##19:08N#77:32E#","Pun.##30:46N#74:53E#",
											"M.P.##24:43N#77:35E#","U.P.##25:18N#83:07E#","U.P.##27:57N#80:13E#","U.P.#Banaras#26:02N#83:23E#","U.P.#F Bad#27:19N#79:26E#",
											"U.P.#G Pur#25:38N#83:47E#","U.P.##25:57N#83:36E#","Bih.##24:36N#83:52E#","M.P.##23:40N#78:12E#","U.P.##25:59N#83:01E#",
											"Bih.##25:58N#84:26E#","Del.#Delhi#28:34N#77:12E#","Bih.##26:16N#85:09E#","##27:57N#80:12E#","Del.#Delhi#28:34N#77:14E#",
											"Del.#Delhi#28:45N#77:11E#","Raj.##24:49N#76:02E#","Pun.##31:57N#75:37E#","Del.#Delhi#28:44N#77:12E#","Mah.##18:42N#77:24E#",
											"Bih.##25:20N#83:51E#","Ass.##28:04N#94:16E#","Raj.#Jaipur#26:57N#75:49E#","W.B.#Calcutta#22:35N#88:22E#","U.P.##29:27N#79:41E#",
											"Pun.##30:30N#74:34E#","Del.#Delhi#28:45N#77:16E#","Mah.##20:04N#79:42E#","Har.##30:16N#77:02E#","##34:22N#76:22E#",
											"J&K.##34:22N#76:22E#","Guj.##22:40N#71:34E#","Guj.##20:05N#70:21E#","##13:06N#74:48E#","T.N.#Chennai#13:06N#80:13E#",
											"Kar.##13:10N#78:24E#","Mah.##18:25N#73:48E#","M.P.##21:46N#78:21E#","A.P.##18:14N#79:57E#","Mah.#Mumbai#19:11N#72:57E#",
											"Mah.##18:58N#72:50E#","J&K.##33:50N#78:32E#","Raj.##25:45N#70:17E#","A.P.##17:04N#79:54E#","Ori.##20:01N#83:30E#",
											"Ker.##9:34N#76:52E#","Kar.##15:16N#75:53E#","##26:57N#79:47E#","U.P.##26:57N#79:47E#","Guj.##22:50N#69:48E#",
											"Raj.##27:02N#73:49E#","M.P.##24:25N#78:06E#","M.P.##22:04N#81:42E#","Bih.##25:24N#86:29E#","Bih.##25:25N#86:25E#",
											"A.P.##17:06N#79E#","U.P.##25:40N#82:11E#","U.P.##25:35N#81:15E#","Del.#Delhi#28:43N#77:11E#","Mah.#Mumbai#19:04N#72:55E#",
											"Kar.#Bangalore#13:01N#77:36E#","Del.#Delhi#28:33N#77:11E#","Del.#Delhi#28:33N#77:11E#","Guj.##23:34N#71:57E#","Bih.##25:01N#84:14E#",
											"##24:18N#88:26E#","U.P.##28:47N#77:29E#","##23:32N#88:24E#","##31:36N#78:28E#","##24:27N#87:52E#",
											"##22:59N#88:27E#","U.P.##26:39N#83:36E#","##23:51N#82:34E#","##30:47N#76:29E#","Ass.##27:49N#95:16E#",
											"J&K.##36:55N#74:49E#","Bih.##25:54N#87E#","Kar.#Bangalore#12:59N#77:38E#","U.P.##27:35N#77:55E#","W.B.##24:11N#88:19E#",
											"Mah.##20:44N#77:23E#","Har.##29:02N#77:05E#","Mah.##18:19N#72:58E#","##18:20N#73E#","Kar.#Bangalore#12:57N#77:40E#",
											"U.P.##25:31N#80:34E#","M.P.##23:49N#80:28E#","##9:12N#79:05E#","U.P.##26:23N#81:48E#","##22:54N#88:14E#",
											"T.N.#Chennai#13:04N#80:15E#","Raj.#Jaipur#26:54N#75:50E#","##22:31N#86:27E#","T.N.##10:58N#78:26E#","U.P.##25:40N#79:48E#",
											"U.P.##30:27N#78:05E#","U.P.##25:54N#81:17E#","U.P.#Agra#27:18N#78:35E#","H.P.##31:58N#78:02E#","T.N.#Chennai#13:06N#80:18E#",
											"A.P.##14:17N#80:08E#","##8:07N#77:21E#","##11:57N#79:50E#","T.N.##10:24N#79:32E#","##9:58N#76:35E#",
											"J&K.##34:23N#73:34E#","U.P.##29:28N#77:42E#","Bih.##26:07N#85:23E#","Raj.##26:16N#70:21E#","T.N.#Chennai#13:02N#80:16E#",
											"Kar.##12:18N#76:37E#","Mah.#Mumbai#19:01N#72:54E#"
										};
		}
		#endregion

		#region " Copy City Data "
		/// <summary>
		/// Rebuilds GCity's name and data lists from the built-in table. When
		/// GlobalCityVar.CityFileExists is set, the user's place file is merged in.
		/// InitializeCityInArray must have filled the arrays first. Afterwards GlobalCityName[k]
		/// and GlobalCityData[k] describe the same place for every k, and data entries from either
		/// source share the same '#'-separated shape.
		/// </summary>
		public void CopyCityInData(ref GlobalCityVar GCity)
		{
			// Both lists are cleared together and every later Add is made in pairs. This pairing
			// is what keeps the two lists aligned by index.
			GCity.GlobalCityName.Clear();
			// Both lists are emptied at the start of every call, not appended to. Calling
			// CopyCityInData twice with the same file therefore yields the same lists rather than
			// doubled ones. It also means nothing the caller put in these lists earlier survives
			// the rebuild.
			GCity.GlobalCityData.Clear();
			// Starts as an empty table. With no place file, Rows.Count is 0, the inner loop never
			// runs, and only the built-in entries are copied.
			System.Data.DataTable dataTable = new System.Data.DataTable(); ;
			// CityFileExists is read through the type name rather than through GCity, so it is a
			// static setting shared by every GlobalCityVar. The GCity argument has no say in
			// whether a file is merged. When the flag is false, dataTable stays the empty table
			// created above.
			if(GlobalCityVar.CityFileExists)
			{
				// A new NewAdditionOnCity is created on every call, and nothing from it is kept in
				// this class afterwards. Each merge therefore asks it for the table again. Its
				// result replaces the empty table. If the call returned null, the first Rows.Count
				// read below would throw NullReferenceException.
				NewAdditionOnCity c = new NewAdditionOnCity();
				// The returned table must have Place, Code, district, Latitude and Longitude
				// columns, because they are read by name below.
				dataTable = c.GetDataFromFile("Ind.","M");		
			}
			// Counts the file rows emitted so far and serves as the starting row for the next
			// scan, so no row is added twice. It is a valid resume point only if the file rows are
			// sorted ascending by Place, so that the emitted rows always form a prefix of the
			// table.
			int ind = 0;
			// Output order follows this array. File rows are inserted before the first built-in
			// name that sorts after them.
			for(int i =0;i<gstrCiT.Length;i++)
			{
				// Scans only the rows not yet emitted. With sorted rows, the ones that pass the
				// test are the first few of this range, so ind and j advance together while they
				// match.
				for(int j =ind; j<dataTable.Rows.Count;j++)
				{					
					// String.CompareTo uses the current culture, so the file has to be sorted
					// under the same comparison for the merge to stay in order. The test is
					// strict: a file row whose Place equals a built-in name is not emitted here
					// but before the next larger name. For example, a file "Madras" lands after
					// the built-in "Madras" and before "Madu  Vankarai", giving two separate
					// entries. An empty or DBNull Place becomes "" after ToString and sorts before
					// every built-in name, so it is emitted before the first one.
					if(gstrCiT[i].CompareTo(dataTable.Rows[j]["Place"].ToString())>0)
					{						
						// The name is stored exactly as the Place cell's ToString gives it. For
						// example, take a file row "Madhav". At the built-in "Madha" the
						// comparison is negative, so the row is skipped. At "Madhavaram" it is
						// positive, because a shorter prefix sorts first, so the row is emitted
						// there. The output reads "Madha", "Madhav", "Madhavaram". The data entry
						// added next always goes to the same index as this name.
						GCity.GlobalCityName.Add(dataTable.Rows[j]["Place"].ToString());
						// Builds the same "State#District#Latitude#Longitude#" shape as gstrCity,
						// with the Code column in the state slot and a trailing '#', so consumers
						// can split both kinds of entry alike. A DBNull cell contributes an empty
						// field, matching the empty state and district fields already present in
						// the built-in table.
						GCity.GlobalCityData.Add(dataTable.Rows[j]["Code"].ToString()
							+"#" + dataTable.Rows[j]["district"].ToString() +"#"
							+ dataTable.Rows[j]["Latitude"].ToString()+"#"
							+ dataTable.Rows[j]["Longitude"].ToString() + "#");
						// Marks the row as emitted. The inner loop's own j keeps moving
						// regardless, so this count only sets where the next outer pass starts.
						ind++;
					}
				}
				// Each built-in entry follows any file rows that sort before it, and name and data
				// are added as a pair to keep both lists aligned.
				GCity.GlobalCityName.Add(gstrCiT[i]);
				// The built-in entry is copied as it stands, with no reformatting, so its
				// coordinates keep the table's degrees:minutes text. File entries carry whatever
				// text their Latitude and Longitude cells hold. Index i of both arrays is used
				// together. For example, i = 0 adds "M G R Film City" with
				// "T.N.#Chennai#12:59N#80:15E#".
				GCity.GlobalCityData.Add(gstrCity[i]);
			}							
			// File rows that sort after the last built-in name are appended at the end.
			for(int j =ind; j<dataTable.Rows.Count;j++)
			{
				// Starts at ind, the first row not emitted inside the main loop. These are rows
				// that did not sort before the last built-in name, "Mysore Colony". A file "Mysore
				// North" lands here, because "Colony" sorts before "North". So does a file row
				// equal to "Mysore Colony", placed after the built-in one. For example, with three
				// file rows of which two were already emitted, ind is 2 and only row 2 is
				// appended. With no file, Rows.Count is 0 and nothing is added.
				GCity.GlobalCityName.Add(dataTable.Rows[j]["Place"].ToString());
				// This concatenation has to produce the same shape as the one inside the main
				// loop. A change made to only one of them would give tail entries a different
				// field layout from earlier file entries. For example, Code "Kar.", an empty
				// district, Latitude "12:18N" and Longitude "76:37E" become
				// "Kar.##12:18N#76:37E#".
				GCity.GlobalCityData.Add(dataTable.Rows[j]["Code"].ToString()
					+"#" + dataTable.Rows[j]["district"].ToString() +"#"
					+ dataTable.Rows[j]["Latitude"].ToString()+"#"
					+ dataTable.Rows[j]["Longitude"].ToString() + "#");
			}
			// Set only after both lists are complete. If anything above throws, the lists are
			// already cleared but gCode keeps its previous value.
			GCity.gCode = "m";
		}

		#endregion
	}
}
