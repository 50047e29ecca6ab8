/*
 * Provides built-in tables of place names and coordinates for a fixed set of country codes, and
 * merges one of those tables with user-added places into the shared lists held by a GlobalCityVar.
 * InitializeCityAArray must run first: given the required key value and a code, it loads the
 * parallel CityName and CityData arrays and stores the code in _type. CopyCityAData then clears
 * the GlobalCityVar lists and, when a user file exists, reads rows for the stored code. It
 * interleaves those rows with the built-in entries by string comparison, so the caller receives
 * one name list and one data list at matching indexes.
 */
using System;
using System.Data;

namespace CityDB
{
    /// <summary>
    /// An instance holds one country's table at a time. Each matching InitializeCityAArray call
    /// replaces both arrays, so CopyCityAData merges whichever table was loaded last, and the
    /// instance can be reused for another country without clearing anything first.
    /// </summary>
    public class CityA
    {
        /// <summary>
        /// CityName and CityData are parallel arrays. Index i in one always describes the same
        /// place as index i in the other, so both must keep the same length and order. Names are in
        /// alphabetical order, which the merge in CopyCityAData relies on. Duplicate names such as
        /// "Kabul" or "Parana" are separate entries with different coordinates.
        /// </summary>
        public string[] CityName;
        /// <summary>
        /// Each entry is '#'-separated: an optional leading prefix, an empty field, latitude as
        /// degrees[:minutes] with N/S, longitude as degrees[:minutes] with E/W, then an optional
        /// suffix. For example, "WAUS##35:01S#117:58E#WAUS01" splits into "WAUS", "", "35:01S",
        /// "117:58E" and "WAUS01".
        /// </summary>
        public string[] CityData;

        /// <summary>
        /// Holds the code last passed to InitializeCityAArray. CopyCityAData passes it on to look
        /// up user-added places for the same country.
        /// </summary>
        private string _type;

        /// <summary>
        /// Fills CityName and CityData for one country code. Codes are compared exactly and are
        /// case-sensitive, and each branch replaces both arrays together and returns at once.
        /// </summary>
        public void InitializeCityAArray(string MyCountryCode, int Lmt1)
        {
            // Nothing is set, not even _type, unless the caller passes this exact value. On a
            // mismatch both arrays keep whatever they held before.
            if (15026574 != Lmt1) return;
            // _type is stored before the code is matched. An unknown code still changes _type but
            // leaves CityName and CityData unchanged, possibly null.
            this._type = MyCountryCode;
            // Every code tested in this chain is exactly four characters, some ending in a period
            // and some not. A call with "Afg" without its period, or "afg." in lower case, falls
            // through every test and leaves the arrays as they were. Because each matching branch
            // returns at once and the codes are distinct, the order of these tests does not change
            // the result.
            if (MyCountryCode == "A&B.")
            {
                // The two names differ only by the space after the period, and both carry
                // identical data. Both spellings are kept as separate entries, so the merged
                // output lists this place twice.
                this.CityName = new string[] { "St. Johns", "St.Johns" };
                // Both strings have an empty prefix and suffix: "##17:06N#61:51W#" splits on '#'
                // into "", "", "17:06N", "61:51W" and a final "". The W marks the longitude as
                // west of the prime meridian.
                this.CityData = new string[] { "##17:06N#61:51W#", "##17:06N#61:51W#" };
                return;
            }
            // This branch loads 40 names and 40 data strings, so the two arrays line up one to
            // one.
            if (MyCountryCode == "Afg.")
            {
                // "Kabul" sits at indexes 15 and 16, with data 34:30N 69:13E and 34:28N 69:18E. A
                // search by name that stops at its first hit only ever returns index 15.
                this.CityName = new string[] 
                                    { "Andkhui",
                                        "Baghlan",
                                        "Bamiyan",
                                        "Chaghcharan",
                                        "Chahar Burjak",
                                        "Dasht-I-Margo",
                                        "Faizabad",
                                        "Farah",
                                        "Ghazni",
                                        "Girishk",
                                        "Hari",
                                        "Helmand",
                                        "Herat",
                                        "Hindu Kush",
                                        "Jalalabad",
                                        "Kabul",
                                        "Kabul",
                                        "Kang",
                                        "Khash",
                                        "Khojak pass",
                                        "Khyber Pass",
                                        "Kunar",
                                        "Kunduz",
                                        "Kushk",
                                        "Lore",
                                        "Maimana",
                                        "Maruf",
                                        "Mazar-I-Sharif",
                                        "Musa Qala",
                                        "Obeh",
                                        "ParoPamisus Ra.",
                                        "Qalat-i-Ghilzai",
                                        "Qandahar",
                                        "Qarabagh",
                                        "Samangan",
                                        "Shibarghan",
                                        "Shindand",
                                        "Taiwara",
                                        "Tulak",
                                        "Urgun"};

                // Minutes are optional in both coordinates. Index 2 is "##35N#67E#", whole degrees
                // only, while index 0 is "##36:52N#65:08E#", so anything that reads these strings
                // has to accept both forms.
                this.CityData = new string[] { "##36:52N#65:08E#",
                                        "##36:12N#69E#",
                                        "##35N#67E#",
                                        "##34:04N#65:03E#",
                                        "##30:04N#62E#",
                                        "##30:40N#62:30E#",
                                        "##37:07N#70:33E#",
                                        "##32:20N#62:07E#",
                                        "##33:30N#68:17E#",
                                        "##31:47N#64:24E#",
                                        "##34:20N#64:30E#",
                                        "##34N#67E#",
                                        "##34:20N#62:07E#",
                                        "##36N#71E#",
                                        "##34:30N#70:29E#",
                                        "##34:30N#69:13E#",
                                        "##34:28N#69:18E#",
                                        "##30:55N#61:55E#",
                                        "##28:15N#61:05E#",
                                        "##30:55N#66:30E#",
                                        "##34:10N#71:08E#",
                                        "##34:30N#71:03E#",
                                        "##36:50N#68:50E#",
                                        "##34:55N#62:30E#",
                                        "##32N#67:15E#",
                                        "##35:53N#64:38E#",
                                        "##31:30N#67E#",
                                        "##36:41N#67E#",
                                        "##32:20N#64:50E#",
                                        "##34:28N#63:10E#",
                                        "##34:45N#63E#",
                                        "##32:02N#67:04E#",
                                        "##31:04N#65:04E#",
                                        "##33:02N#68:04E#",
                                        "##36:15N#67:40E#",
                                        "##35:45N#66E#",
                                        "##33:12N#62:08E#",
                                        "##33:30N#64:24E#",
                                        "##33:55N#63:40E#",
                                        "##32:55N#69:12E#"};
                return;
            }
            if (MyCountryCode == "Ala.")
            {
                // Single-place countries still use one-element arrays. CopyCityAData's outer loop
                // then runs once, and user rows can be written before or after this single entry.
                this.CityName = new string[] { "Mariehamn" };
                this.CityData = new string[] { "##60:06N#19:56E#" };
                return;
            }
            if (MyCountryCode == "Alb.")
            {
                // Names and data pair by position: Tirane at index 7 takes "##41:18N#19:49E#" from
                // index 7 of the next array, so inserting a name means inserting its data at the
                // same place.
                this.CityName = new string[] { "Berat", "Durres", "Elbasan", "Gjirokaster", "Kavaje", "Korce", "Shkoder", "Tirane", "Vlore" };
                this.CityData = new string[] { "##40:43N#19:46E#", "##41:19N#19:28E#", "##41:09N#20:09E#", "##40:05N#20:10E#", "##41:11N#19:33E#", "##40:37N#20:50E#", "##42:06N#9:20E#", "##41:18N#19:49E#", "##40:32N#19:28E#" };
                return;
            }
            if (MyCountryCode == "Alg.")
            {
                // Adrar's longitude is 0:11W, so a zero-degree value still carries a hemisphere
                // letter. The sign comes from the E or W, not from the number.
                this.CityName = new string[] { "Adrar", "Algiers", "Annaba", "Bejaia", "Constantine", "Guerzim", "Hoggar", "In Salah", "Saharan Atlas" };
                // Hoggar is stored as "##23N#6:30E#", which mixes a degrees-only latitude with a
                // degrees-and-minutes longitude in one entry.
                this.CityData = new string[] { "##27:51N#0:11W#", "##36:42N#3:08E#", "##36:50N#7:46E#", "##36:42N#5:13E#", "##36:25N#6:42E#", "##29:45N#1:47W#", "##23N#6:30E#", "##27:12N#2:29E#", "##34:09N#3:29E#" };
                return;
            }
            if (MyCountryCode == "And.")
            {
                // The name list is one element long and so is the data list, which keeps the
                // arrays the same length.
                this.CityName = new string[] { "Andorra la Vella" };
                this.CityData = new string[] { "##42:30N#1:30E#" };
                return;
            }
            if (MyCountryCode == "Ang.")
            {
                // Twelve names pair with the twelve data strings on the next line, in the same
                // order.
                this.CityName = new string[] { "Benguela", "Bie Plateau", "Butung", "Cabinda", "Cuango", "Cunene", "Huambo", "Lobito", "Luanda", "Lubango", "Malanje", "Namibe" };
                // Degree fields are not padded the same way. Butung at index 2 has "09:08S" while
                // Luanda at index 8 has "8:50S", so the degree part has to be read as a number up
                // to the colon rather than as a fixed number of characters.
                this.CityData = new string[] { "##12:37S#13:25E#", "##12S#16E#", "##09:08S#14:32E#", "##5:34S#12:12E#", "##6:15S#16:35E#", "##17S#15E#", "##12:42S#15:54E#", "##12:18S#13:35E#", "##8:50S#13:15E#", "##14:55S#13:30E#", "##9:32S#16:20E#", "##15:07S#12:11E#" };
                return;
            }
            // "Angu" has no trailing period, unlike "Ang.", so the exact comparison keeps the two
            // codes apart.
            if (MyCountryCode == "Angu")
            {
                this.CityName = new string[] { "The Valley" };
                this.CityData = new string[] { "##18:13N#63:04W#" };
                return;
            }
            if (MyCountryCode == "Arge")
            {
                // "Parana" sits at indexes 17 and 18. Their data differ, 31:45S 60:30W and 33:43S
                // 59:15W, so each name is a separate place rather than a repeated row.
                this.CityName = new string[] { "Aconcagua", 
                    "Bahia Blanca",
                    "Buenos Aires",
                    "Catamarca",
                    "Chubut",
                    "Colorado",
                    "Cordoba",
                    "Corrientes",
                    "Formosa",
                    "La Plata",
                    "La Rioja",
                    "Mar Chiquita L",
                   "Mar Del Plata",
                    "Mendoza",
                    "Neuquen",
                    "Ojos del Salado",
                    "Pampas",
                    "Parana",
                    "Parana",
                    "Patagonia",
                    "Rawson",
                    "Resistencia",
                    "Rio Cuarto",
                    "Rio Gallegos",
                    "Rosario",
                    "Salado",
                    "Salta",
                    "San Rafael",
                    "San-Diego.C.",
                    "SanMiguelde",
                    "Santa Fe",
                    "Staten I.",
                    "Tandil",
                    "Tres Arroyos",
                    "Tres Puntas",
                    "Tueo",
                    "Ushuaia",
                    "Valdes Penin."};
                // Every entry in this list ends its latitude with S and its longitude with W.
                // Chubut's "##43S#70W#" shows both coordinates without minutes.
                this.CityData = new string[] { "##32:39S#70W#",
                    "##38:35S#62:13W#",
                    "##34:30S#58:20W#",
                    "##28:30S#65:50W#",
                    "##43S#70W#",
                    "##37:30S#69W#",
                    "##31:20S#64:10W#",
                    "##27:30S#58:45W#",
                    "##26:15S#58:10W#",
                    "##35S#57:55W#",
                    "##29:20S#67W#",
                    "##30:40S#62:50W#",
                    "##38S#57:32W#",
                    "##32:50S#68:52W#",
                    "##38S#68W#",
                    "##27S#68:40W#",
                    "##35S#63W#",
                    "##31:45S#60:30W#",
                    "##33:43S#59:15W#",
                    "##45S#69W#",
                    "##43:15S#65W#",
                    "##27:30S#59W#",
                    "##33:08S#64:20W#",
                    "##51:35S#69:15W#",
                    "##33S#60:40W#",
                    "##31:40S#60:41W#",
                    "##24:57S#65:25W#",
                    "##34:04S#68W#",
                    "##54:40S#65:10W#",
                    "##26:50S#65:20W#",
                    "##31:35S#60:41W#",
                    "##54:40S#64W#",
                    "##37:15S#59:06W#",
                    "##38:20S#60:20W#",
                    "##47S#66W#",
                    "##54S#67:45W#",
                    "##54:50S#68:23W#",
                    "##42:30S#63:45W#"};
                return;
            }
            if (MyCountryCode == "Arme")
            {
                // A code that matches only replaces this table; _type was already set to the code
                // before the chain of tests began.
                this.CityName = new string[] { "Yerevan" };
                this.CityData = new string[] { "##40:10N#44:31E#" };
                return;
            }

            if (MyCountryCode == "Arub")
            {
                this.CityName = new string[] { "Oranjestad" };
                this.CityData = new string[] { "##12:33N#70:06W#" };
                return;
            }

            if (MyCountryCode == "Asm.")
            {
                // The single name pairs with the single data string below it.
                this.CityName = new string[] { "Pago Pago" };
                // Longitude degrees can run to three digits, as in 170:42W, so the degree part is
                // not limited to two characters.
                this.CityData = new string[] { "##14:16S#170:42W#" };
                return;
            }

            // "Asti" and "Astr" differ only in the last letter; the exact comparison keeps them
            // apart, and each branch loads its own pair of arrays.
            if (MyCountryCode == "Asti")
            {
                this.CityName = new string[] { "Graz", "Inn", "Innsbruck", "Kapfenberg", "Klagenfurt", "Linz", "Salzburg", "St. Polten", "Steyr", "Vienna", "Wels" };
                // Minutes are not zero-padded everywhere. Steyr at index 8 is stored as 48:3N, so
                // minutes have to be read as a number rather than as two fixed characters.
                this.CityData = new string[] { "##47:04N#15:27E#", "##48:35N#13:28E#", "##47:16N#11:24E#", "##47:27N#15:18E#", "##46:38N#14:20E#", "##48:18N#14:18E#", "##47:48N#13:03E#", "##48:13N#15:37E#", "##48:3N#14:25E#", "##48:12N#16:22E#", "##48:10N#14:02E#" };
                return;
            }
            if (MyCountryCode == "Astr")
            {
                // Unlike the other countries, this list includes regions, ranges, lakes and capes
                // as well as towns, and "Victoria" appears twice in a row as separate entries. For
                // Adelaide at index 0, "SAUS##34:52S#138:30E#SAUS01" splits into "SAUS", "",
                // "34:52S", "138:30E" and "SAUS01". Prefix and suffix spellings differ for the
                // same region, such as QLAND with QLND01 and NTR with NTR001, so the suffix is not
                // just the prefix followed by digits.
                this.CityName = new string[] { "Adelaide", "Admiralty Ra.", "Albany",
"Albury", "Alyangula", "Amadeus L.", "Armadale", "Arnhem",
"Ashburton", "Atherton", "Augustus Mt.", "Austin L",
"Australian Alps", "Ballarat", "Balleny Is.", "Banzare Land",
"Barcoo", "Barkly Tableland", "Barlee L.", "Barrow Creek",
"Batchelor", "Bathurst", "Bedourie", "Benalla", "Birdsville",
"Birdum", "Blackall", "Blair Athol", "Blanche L.", "Blue Mts.",
"Bonnie Rock", "Bordertown", "Borroloola", "Bourke", "Bowen",
"Brisbane", "Broken Hill", "Broome", "Bruce Mt.", "Bunbury",
"Bundaberg", "Burketown", "Burnie", "Busselton", "Byron",
"Cairns", "Camooweal", "Canberra", "Canning Basin",
"Cape York Penin.", "Carnarvon", "Carnegie L.", "Casino",
"Ceduna", "Charleville", "Clermont", "Cloncurry", "Cobar",
"Coen", "Collinsville", "Condobolin", "Coober Pedy", "Cooktown",
 "Coolgardle", "Coonamble", "Croydon", "Cunnamulla", "Dajarra",
 "Daly", "Dampier", "Darling", "Darling Ra.", "Darwin", "De Grey",
 "Denham", "Derby", "Devonport", "Dirranbandi",
 "Disappointment L.", "Dubbo", "Elizabeth", "Esperance",
 "Exmouth", "Eyre", "Eyre L.", "Eyre Penin.", "Fitzroy",
 "Fitzroy Crossing", "Flinders", "Forrest", "Forsayth",
 "Fraser I.", "Fremantle", "Gambier Is", "Gambier Mt.",
 "Gascoyne", "Gayndah", "Geelong", "Geraldton", "Gibson Desert",
 "Gilbert", "Goorgina", "Gordon Downs", "Goulburn", "Grafton",
 "Granites The", "Great Dividing Ra", "Great Sandy Desert",
 "Great Victoria Des", "Gregory L.", "Grey Ra.", "Griffith",
 "Gympie", "Halls Creek", "Hampton Tableland", "Hay", "Hobart",
 "Home Hill", "Horsham", "Howe C.", "Hughenden", "Ingham",
 "Inverell", "Ipswich", "Iron knob", "Isa Mt.", "Kajabbi",
 "Kangaroo I.", "Katanning", "Katherine", "King I.", "King Sd.",
 "Knox Land", "Kosciusko Mt.", "Kununurra", "Kyabram", "L Dore",
 "L Gairdner", "Lachion", "Launceston", "Laura", "Laverton",
 "Leeton", "Leeuwin C.", "Leichhardt", "Lismore", "Longreach",
 "Lyons", "Macdonald L.", "Macdonnell Ra.", "Mackay",
 "Magnet Mt.", "Maitland", "Marble Bar", "Mareeba", "Marree",
 "Mataranka", "Meekatharra", "Melbourne", "Melville", "Menzies",
 "Mildura", "Mitchell", "Monger L.", "Moore L.", "Moree",
 "Morgan", "Morgan Mt.", "Mossman", "Mullewa", "Murray",
 "Murrumbidgee", "Musgrave Ra.", "Nambour", "Naracoorte",
 "Narrabri", "Narrogin", "Narromine", "New England Ra.",
 "New Norfolk", "Newcastle", "Newcastle Waters", "Newman",
 "Nhulunbuy", "Norman", "Normanton", "Norseman", "North West C.",
 "Northam", "Northampton", "Northern Territory", "Nullagine",
 "Nullarbor Plain", "Nyngan", "Onslow", "Oodnadatta", "Ooldea",
 "Orange", "Orbost", "Ord", "Ouyen", "Paraburdoo", "Paroo",
 "Parramnatta", "Peak Hill", "Penong", "Perth", "Pinjarra",
 "Plibara", "Port Augusta", "Port Hedland", "Port Lincoln",
 "Port Pirie", "Queanbeyan", "Queens Chan.", "Queensland",
 "Queenstown", "Quilpie", "Quorn", "Reynolds Ra.", "Rockhampton",
 "Roebourne", "Rum Jungle", "Sabrina Land", "Sale", "Sandstone",
 "Scottsdale", "Shellharbour", "Shepparton", "Simpson Desert",
 "Somerstet", "Southern Cross", "St. George", "Steep Point",
 "Sturt", "Swan Hill", "Sydney", "Tamworth", "Tanami",
 "Taree", "Tasmania", "Tennant Creek", "Thomson", "Tibooburra",
 "Toowoomba", "Torcoola", "Townsville", "Victoria",
 "Victoria", "Wagga Wagga", "Wagin", "Walgett", "Warrego",
 "Warrina", "Warrnambool", "Wave Hill", "Wentworth", "Whyalla",
 "Wilcannia", "Wiluna", "Windorah", "Winton", "Wollongong",
 "Woodroffe Mt.", "Woomera", "Wyndham", "Yamma Yamma L.",
 "Yaraka", "Yeppoon", "York", "York C.", "Zanthus" };
                // Entries here carry a region prefix before "##" and a region tag after the
                // longitude. Other countries use only "##lat#lon#".
                this.CityData = new string[] { "SAUS##34:52S#138:30E#SAUS01","##72S#164E#ASTR01",
        "WAUS##35:01S#117:58E#WAUS01","VICT##36:03S#146:56E#VICT01",
        "##13:55S#136:30E#ASTR01","##24:54S#131E#ASTR01",
        "WAUS##32:11S#116:06E#WAUS01","##12:20S#137E#ASTR01",
        "WAUS##21:40S#114:56E#WAUS01","QLAND##17:17S#145:30E#QLND01",
        "WAUS##22:37S#118:08E#WAUS01","WAUS##27:40S#118E#WAUS01",
        "##36:30S#148:30E#ASTR01","VICT##37:33S#143:50E#VICT01",
        "##66:30S#163E#ASTR01","##66:30S#125E#ASTR01",
        "##28:29S#137:46E#ASTR01","##17:50S#136:40E#ASTR01",
        "WAUS##29:15S#119:30E#WAUS01","NTR##21:30S#135:55E#NTR001",
        "NTR##13:04S#131:01E#NTR001","NSW##33:25S#149:31E#NSW001",
        "QLAND##24:20S#139:17E#QLND01","VICT##36:30S#146E#VICT01",
        "QLAND##25:51S#139:20E#QLND01","NTR##15:39S#133:13E#NTR001",
        "QLAND##24:25S#145:45E#QLND01","QLAND##22:41S#147:30E#QLND01",
        "##22:25S#123:17E#ASTR01","##33:40S#150E#ASTR01",
        "WAUS##30:29S#118:22E#WAUS01","SAUS##36:19S#140:45E#SAUS01",
        "NTR##16:04S#136:17E#NTR001","NSW##30:08S#145:55E#NSW001",
        "QLAND##20S#148:16E#QLND01","QLAND##27:25S#153:02E#QLND01",
        "NSW##31:58S#141:29E#NSW001","WAUS##18S#122:15E#WAUS01",
        "WAUS##22:37S#118:08E#WAUS01","WAUS##33:20S#115:35E#WAUS01",
        "QLAND##24:54S#152:22E#QLND01","QLAND##17:45S#139:33E#QLND01",
        "TASM##41:04S#145:56E#TASM01","WAUS##33:42S#115:15E#WAUS01",
        "NSW##28:38S#153:40E#NSW001","QLAND##16:51S#145:43E#QLND01",
        "QLAND##19:56S#138:07E#QLND01","CTR##35:15S#149:08E#CTR001",
        "##19:50S#124E#ASTR01","##12S#142:30E#ASTR01",
        "WAUS##24:51S#113:42E#WAUS01","WAUS##26:05S#122:30E#WAUS01",
        "NSW##28:52S#153:03E#NSW001","SAUS##32:07S#133:46E#SAUS01",
        "QLAND##26:24S#146:15E#QLND01","QLAND##22:49S#147:39E#QLND01",
        "QLAND##20:40S#140:28E#QLND01","NSW##31:27S#145:48E#NSW001",
        "QLAND##13:52S#143:12E#QLND01","QLAND##20:30S#147:56E#QLND01",
        "NSW##33:04S#147:06E#NSW001","SAUS##29:01S#134:43E#SAUS01",
        "QLAND##15:30S#145:16E#QLND01","WAUS##30:55S#121:08E#WAUS01",
        "NSW##30:56S#148:27E#NSW001","QLAND##18:13S#142:14E#QLND01",
        "QLAND##28:02S#145:38E#QLND01","QLAND##21:42S#139:30E#QLND01",
        "NTR##13:21S#130:18E#NTR001","WAUS##20:41S#116:42E#WAUS01",
        "##34:04S#141:54E#ASTR01","WAUS##32:30S#116E#WAUS01",
        "NTR##12:25S#130:51E#NTR001","WAUS##20:12S#119:13E#WAUS01",
        "WAUS##25:56S#113:31E#WAUS01","WAUS##17:18S#123:38E#WAUS01",
        "TASM##41:10S#146:22E#TASM01","QLAND##28:33S#148:17E#QLND01",
        "##23:20S#122:40E#ASTR01","NSW##32:11S#148:35E#NSW001",
        "SAUS##34:42S#138:41E#SAUS01","WAUS##33:45S#121:55E#WAUS01",
        "WAUS##21:54S#114:10E#WAUS01","WAUS##32:15S#126:18E#WAUS01",
        "##29:30S#137:26E#ASTR01","##33:30S#137:17E#ASTR01",
        "VICT##17:31S#123:35E#VICT01","WAUS##18:09S#125:38E#WAUS01",
        "##17:36S#140:36E#ASTR01","WAUS##30:51S#128:06E#WAUS01",
        "QLAND##18:33S#143:34E#QLND01","##25:15S#153:10E#ASTR01",
        "WAUS##32:07S#115:47E#WAUS01","##35:03S#136:30E#ASTR01",
        "##37:50S#140:46E#ASTR01","WAUS##24:52S#113:37E#WAUS01",
        "QLAND##25:35S#151:39E#QLND01","VICT##38:10S#144:22E#VICT01",
        "WAUS##28:48S#114:32E#WAUS01","##24S#126E#ASTR01",
        "QLAND##16:35S#141:15E#QLND01","##23:30S#139:47E#ASTR01",
        "WAUS##18:48S#128:40E#WAUS01","NSW##34:44S#149:44E#NSW001",
        "NSW##29:38S#152:58E#NSW001","##20:35S#130:21E#ASTR01",
        "##23S#146E#ASTR01","##21S#124E#ASTR01",
        "##29:30S#126:30E#ASTR01","##20:05S#127E#ASTR01",
        "##27S#143:30E#ASTR01","NSW##34:18S#146:02E#NSW001",
        "QLAND##26:11S#152:38E#QLND01","WAUS##18:16S#127:46E#WAUS01",
        "VICT##32N#127E#VICT01","NSW##24:10S#137:20E#NSW001",
        "TASM##42:50S#147:21E#TASM01","QLAND##19:43S#147:25E#QLND01",
        "VICT##36:44S#142:13E#VICT01","NSW##37:30S#150E#NSW001",
        "QLAND##20:52S#144:10E#QLND01","QLAND##18:43S#146:10E#QLND01",
        "NSW##29:46S#151:10E#NSW001","QLAND##27:35S#152:46E#QLND01",
        "SAUS##32:46S#137:08E#SAUS01","QLAND##20:42S#139:26E#QLND01",
        "QLAND##20S#140:01E#QLND01","SAUS##35:45S#137E#SAUS01",
        "WAUS##33:40S#117:33E#WAUS01","NTR##14:27S#132:20E#NTR001",
        "##39:50S#144E#ASTR01","##16:50S#123:20E#ASTR01",
        "##66:30S#108E#ASTR01","##36:27S#148:16E#ASTR01",
        "WAUS##15:40S#128:39E#WAUS01","VICT##36:19S#145:3E#VICT01",
        "##22S#122E#ASTR01","##31S#135E#ASTR01",
        "##34:22S#143:55E#ASTR01","TASM##41:24S#147:08E#TASM01",
        "QLAND##15:32S#144:32E#QLND01","WAUS##28:44S#122:29E#WAUS01",
        "NSW##34:33S#146:23E#NSW001","WAUS##34:20S#115:09E#WAUS01",
        "NSW##17:50S#139:49E#NSW001","NSW##28:44S#153:21E#NSW001",
        "QLAND##23:28S#144:14E#QLND01","VICT##38:01S#141:28E#VICT01",
        "NTR##23:30S#129E#NTR001","SAUS##23:40S#133:06E#SAUS01",
        "QLAND##21:08S#149:11E#QLND01","WAUS##28:02S#117:47E#WAUS01",
        "NSW##32:33S#151:36E#NSW001","WAUS##21:09S#119:44E#WAUS01",
        "QLAND##16:59S#145:28E#QLND01","SAUS##29:40S#138:04E#SAUS01",
        "NTR##14:55S#133:04E#NTR001","WAUS##26:32S#118:29E#WAUS01",
        "VICT##37:50S#145E#VICT01","WAUS##14:11S#144:30E#WAUS01",
        "WAUS##29:40S#120:58E#WAUS01","VICT##34:13S#142:09E#VICT01",
        "QLAND##26:29S#147:58E#QLND01","WAUS##29:30S#116:45E#WAUS01",
        "WAUS##29:50S#117:35E#WAUS01","NSW##29:28S#149:54E#NSW001",
        "SAUS##34S#139:35E#SAUS01","QLAND##23:40S#150:25E#QLND01",
        "QLAND##16:28S#145:23E#QLND01","WAUS##28:29S#115:30E#WAUS01",
        "SAUS##35:20S#139:22E#SAUS01","##34:43S#143:12E#ASTR01",
        "##26S#132E#ASTR01","QLAND##26:32S#152:58E#QLND01",
        "SAUS##36:58S#140:45E#SAUS01","NSW##30:19S#149:46E#NSW001",
        "WAUS##32:58S#117:14E#WAUS01","NSW##32:12S#148:12E#NSW001",
        "##30:20S#151:45E#ASTR01","TASM##42:46S#147:02E#TASM01",
        "NSW##33S#151:46E#NSW001","NTR##17:30S#133:28E#NTR001",
        "WAUS##23:20S#119:44E#WAUS01","NTR##12:10S#136:45E#NTR001",
        "##19:20S#142:35E#ASTR01","QLAND##17:40S#141:10E#QLND01",
        "WAUS##32:08S#121:43E#WAUS01","WAUS##21:52S#114:08E#WAUS01",
        "WAUS##31:35S#116:42E#WAUS01","WAUS##28:21S#114:33E#WAUS01",
        "NTR##16S#133E#NTR001","WAUS##21:53S#120:06E#WAUS01",
        "SAUS##30:45S#129E#SAUS01","NSW##31:30S#147:08E#NSW001",
        "WAUS##21:40S#115E#WAUS01","SAUS##27:30S#135:27E#SAUS01",
        "SAUS##30:30S#131:45E#SAUS01","NSW##33:15S#149:07E#NSW001",
        "VICT##37:40S#148:29E#VICT01","WAUS##15:33S#128:35E#WAUS01",
        "VICT##35:01S#142:22E#VICT01","WAUS##23:12N#117:40E#WAUS01",
        "WAUS##30S#144:05E#WAUS01","NSW##33:48S#151:01E#NSW001",
        "WAUS##25:35S#118:43E#WAUS01","SAUS##31:59S#133:05E#SAUS01",
        "WAUS##31:56S#115:50E#WAUS01","WAUS##32:37S#115:52E#WAUS01",
        "WAUS##21:15S#118:16E#WAUS01","SAUS##32:30S#137:50E#SAUS01",
        "WAUS##20:25S#118:35E#WAUS01","SAUS##34:42S#135:52E#SAUS01",
        "SAUS##33:10S#138:01E#SAUS01","NSW##35:17S#149:14E#NSW001",
        "##15S#129:30E#ASTR01","QLAND##22S#142E#QLND01",
        "TASM##42:04S#145:35E#TASM01","QLAND##26:35S#144:11E#QLND01",
        "SAUS##32:25S#138E#SAUS01","##22:30S#133E#ASTR01",
        "QLAND##23:22S#150:32E#QLND01","WAUS##20:44S#117:09E#WAUS01",
        "NTR##13S#130:59E#NTR001","WAUS##26:08S#113:08E#WAUS01",
        "VICT##38:06S#147:06E#VICT01","WAUS##27:59S#119:16E#WAUS01",
        "TASM##41:09S#147:31E#TASM01","NSW##34:31S#150:51E#NSW001",
        "VICT##36:23S#145:26E#VICT01","##25S#137E#ASTR01",
        "##10:45S#142:25E#ASTR01","WAUS##31:12S#119:15E#WAUS01",
        "QLAND##28:01S#148:41E#QLND01","WAUS##26:08S#113:08E#WAUS01",
        "WAUS##20:08S#127:24E#WAUS01","VICT##35:20S#143:33E#VICT01",
        "NSW##33:53S#151:10E#NSW001","NSW##31:07S#150:58E#NSW001",
        "NTR##19:59S#129:43E#NTR001","NSW##31:50S#152:30E#NSW001",
        "TASM##42S#146:30E#TASM01","NTR##19:30S#134E#NTR001",
        "##25:11S#142:53E#ASTR01","##29:26S#142:01E#ASTR01",
        "QLAND##27:32S#151:56E#QLND01","##30:43S#134:34E#ASTR01",
        "QLAND##19:15S#146:45E#QLND01","NTR##15:10S#129:40E#NTR001",
        "VICT##37S#144E#VICT01","NSW##35:07S#147:24E#NSW001",
        "WAUS##33:17S#117:25E#WAUS01","NSW##30S#148:05E#NSW001",
        "##30:24S#145:21E#ASTR01","SAUS##28S#136E#SAUS01",
        "VICT##38:25S#142:30E#VICT01","NTR##17:32N#131E#NTR001",
        "VICT##34:02S#141:54E#VICT01","SAUS##33:02S#137:30E#SAUS01",
        "NSW##31:30S#143:26E#NSW001","WAUS##26:36S#120:14E#WAUS01",
        "QLAND##25:24S#142:37E#QLND01","QLAND##22:24S#143:03E#QLND01",
        "NSW##34:25S#150:54E#NSW001","##26:20S#131:45E#ASTR01",
        "SAUS##31:11S#136:55E#SAUS01","WAUS##15:33S#128:03E#WAUS01",
        "##26:16S#141:20E#ASTR01","QLAND##24:53S#144:03E#QLND01",
        "QLAND##23:05S#150:47E#QLND01","WAUS##31:52S#116:47E#WAUS01",
        "##10:42S#142:31E#ASTR01","WAUS##31:02S#123:34E#WAUS01"};

                return;
            }
            if (MyCountryCode == "Ata.")
            {
                this.CityName = new string[] { "Antarctica" };
                // Minutes are written out as 00 here, and a longitude of zero still carries E, so
                // a reader sees the same field layout as for any other entry.
                this.CityData = new string[] { "##90:00S#0:00E#" };
                return;
            }
            if (MyCountryCode == "Azer")
            {
                // Azer and Azor differ only in the last letter and load different single-entry
                // tables.
                this.CityName = new string[] { "Baku" };
                this.CityData = new string[] { "##40:25N#49:45E#" };
                return;
            }
            if (MyCountryCode == "Azor")
            {
                this.CityName = new string[] { "Ponta Delgada" };
                // The W longitude, 28:38W, places this entry west of the prime meridian while its
                // latitude is north.
                this.CityData = new string[] { "##38:31N#28:38W#" };
                return;
            }
        }
         
        /// <summary>
        /// Rebuilds GCity's name and data lists as one merged list of built-in and user-added
        /// places. InitializeCityAArray must have set CityName first, or reading its Length throws
        /// a NullReferenceException.
        /// </summary>
        public void CopyCityAData(ref GlobalCityVar GCity)
        {
            // Both lists are cleared together so their indexes stay paired with each other.
            GCity.GlobalCityName.Clear();
            // Both lists are cleared before the user file is read. If reading it throws, the
            // caller is left with empty lists, not the previous country's entries.
            GCity.GlobalCityData.Clear();

            // With no user file this table stays empty, the inner loop never runs, and the output
            // is just the built-in arrays in order.
            DataTable XXX = new DataTable();
            
            // When no user file exists, XXX keeps no columns and no rows. Rows.Count is then 0, so
            // the column lookups by name below are never reached and no missing-column error can
            // occur.
            if ( GlobalCityVar.CityFileExists ) {
                // A new reader is made on each call, and it is given _type, the code stored by the
                // last InitializeCityAArray call.
                NewAdditionOnCity NC = new NewAdditionOnCity();
                // The user rows must have Place, Code, district, Latitude and Longitude columns,
                // since these are read by name below.
                XXX = NC.GetDataFromFile(_type);
            }
            
            // _start counts user rows written so far. With a table sorted by Place, it is also the
            // index of the first row not yet written, and both loops that read XXX start from it.
            int _start = 0;
            // Each built-in place is written once, after any user rows compared against it, so
            // built-in names keep their own order in the output.
            for (int i = 0; i < this.CityName.Length; i++)
            {
                // The scan starts at _start, which counts user rows already written, so row j is
                // assumed to be one not yet added. The user table is assumed sorted by Place in
                // the same ordering CompareTo uses.
                for (int j = _start; j < XXX.Rows.Count; j++)
                {
                    // string.CompareTo is a culture-sensitive comparison, so "St. Johns" and
                    // "St.Johns" may sort differently than an ordinal compare would. Only user
                    // places that sort strictly before this built-in name are written here, so a
                    // user place with an identical name follows the built-in one.
                    if (this.CityName[i].CompareTo(XXX.Rows[j]["Place"].ToString()) > 0)
                    {
                        // A null Place cell converts through DBNull.ToString to an empty string.
                        // Any non-empty built-in name compares greater than "", so such a row is
                        // written before the first built-in name.
                        GCity.GlobalCityName.Add(XXX.Rows[j]["Place"].ToString());
                        // User rows are packed into the same '#'-separated layout as the built-in
                        // strings. Code and district fill the first two fields, then latitude and
                        // longitude, with a trailing '#'. For example, Code "X", district "Y",
                        // 34:30N, 69:13E gives "X#Y#34:30N#69:13E#", which splits like
                        // "##34:30N#69:13E#" with the first two fields filled.
                        GCity.GlobalCityData.Add(XXX.Rows[j]["Code"].ToString() + "#" + XXX.Rows[j]["district"].ToString() + "#" +
                            XXX.Rows[j]["Latitude"].ToString() + "#" + XXX.Rows[j]["Longitude"].ToString() + "#");
                        // The inner loop does not stop at the first row that fails the test; it
                        // keeps comparing the remaining rows against the same built-in name.
                        // Example: built-in "Baghlan", "Herat" and user "Bamiyan East", "Zebak".
                        // For "Baghlan", neither user row sorts before it, so Baghlan is written.
                        // For "Herat", "Bamiyan East" sorts before it and is written, making
                        // _start 1, then Herat is written. The final loop writes "Zebak", giving
                        // Baghlan, Bamiyan East, Herat, Zebak.
                        _start++;
                    }
                }
                // The built-in name and data are added at the same index, keeping GlobalCityName
                // and GlobalCityData parallel.
                GCity.GlobalCityName.Add(this.CityName[i]);
                // CityData is read at the same index i as CityName, so CityData must be at least
                // as long as CityName, or this line throws IndexOutOfRangeException.
                GCity.GlobalCityData.Add(this.CityData[i]);
            }
            // User rows that sort after the last built-in name are written at the end.
            for (int j = _start; j < XXX.Rows.Count; j++)
            {
                // When the table is empty, or every row was already merged, _start equals
                // Rows.Count and this loop does nothing.
                GCity.GlobalCityName.Add(XXX.Rows[j]["Place"].ToString());
                // Rows written here use the same layout as in the merge loop above. Their final
                // field after the last '#' is empty, unlike the built-in Australian entries, which
                // carry a region tag there.
                GCity.GlobalCityData.Add(XXX.Rows[j]["Code"].ToString() + "#" + XXX.Rows[j]["district"].ToString() + "#" +
                    XXX.Rows[j]["Latitude"].ToString() + "#" + XXX.Rows[j]["Longitude"].ToString() + "#");
            }
        }
    }
}
