/*
 * Holds a fixed table of countries as four parallel string arrays: display name, short code,
 * two-letter code and a data string with a '#' in it. Lookups scan one array for an exact match
 * and read the same index from another array. The arrays are filled only when the constructor
 * receives one specific value; with any other value they stay null and every lookup throws
 * NullReferenceException at its first Length access. Each lookup is a linear, case-sensitive scan
 * that stops at the first match and returns an empty string or 0 when nothing matches.
 */
namespace CityDB
{
    public class Country
    {
        /// <summary>
        /// Display names. Index i in this array and in the three arrays below describes the same
        /// entry, so an edit to one array must be mirrored at the same position in the other three.
        /// </summary>
        public string[] CountryName;
        /// <summary>
        /// Short codes, mostly four characters or ending in a dot, though some differ ("USA",
        /// "TokIs", "I.M"). These are the keys for GetCountryOnCountryCode, GetZoneOnCountryCode
        /// and GetCountryIndexOnCountryCode.
        /// </summary>
        public string[] CountryCode;
        /// <summary>
        /// Two-letter codes, the key searched by GetTCorCodeOnCountryCode,
        /// GetCountryIndexOnCountryCode2 and GetCountryCode4OnCountryCode2.
        /// </summary>
        public string[] CountryCode2;
        /// <summary>
        /// Each entry is text, a '#', then a tag. The text before the '#' is what
        /// GetZoneOnCountryCode returns: a number, sometimes with a colon part, followed by E or W
        /// (for example "82:30E"). The tag after the '#' can be empty, as in "75W#".
        /// </summary>
        public string[] CountryData;

        /// <summary>
        /// Each initializer declares size 267, so the compiler rejects any array whose element
        /// count differs; this keeps all four arrays the same length, which every lookup below
        /// relies on.
        /// </summary>
        public Country(int Lmt1)
        {
            // Any other Lmt1 leaves all four fields null, so this exact value must be passed
            // before any lookup is called.
            if (Lmt1 == 15026574)
            {
                CountryName = new string[267] { "Afghanistan", "Aland Islands", "Albania", "Algeria", "American Samoa", "Andorra", "Angola", "Anguilla", "Antarctica", "Antigua & Bar.", "Argentina", "Armenia", "Aruba", "Australia", "Austria", "Azerbaijan", "Azores", "Bahamas", "Bahrain", "Bangladesh", "Barbados", "Belarus", "Belgium", "Belize", "Benin", "Bermuda", "Bhutan", "Bolivia", "Bonaire", "Bosnia & Herz.", "Botswana", "Bouvet Island", "Brazil", "British Indian Oce. Terr.", "Brunei", "Bulgaria", "Burkina & Fasso", "Burma", "Burundi", "Cambodia", "Cameroon", "Canada", "Canary Is.", "Cape Verde", "Cayman Is.", "Cen. Afr. Rep.", "Ceuta", "Chad", "Channel Is.", "Chile", "China", "Christmas Island", "Ciskei", "Cocos Islands", "Colombia", "Comoros", "Congo", "Congo The DR", "Cook Is.", "Costa Rica", "Croatia", "Cuba", "Curacao", "Cyprus", "Czecho", "Denmark", "Djibouti", "Dominica", "Dominican Rep.", "Ecuador", "Egypt", "El Salvador", "Eq. Guinea", "Eritrea", "Estonia", "Ethiopia", "Falkland Is.", "Faroe Is.", "Fed.St.of Micro.", "Fiji", "Finland", "France", "French Guiana", "French Polynesia", "French Southern Terr.", "Gabon", "Gambia", "Gaza Strip", "Georgia", "Germany", "Ghana", "Gibraltar", "Greece", "Greenland", "Grenada", "Guadeloupe", "Guam", "Guatemala", "Guernsey", "Guinea", "Guinea-Bissau", "Guyana", "Haiti", "Heard Is. & McDonald Is.", "Honduras", "Hong Kong", "Hungary", "Iceland", "India", "Indonesia", "Iran", "Iraq", "Ireland", "Isle of Man", "Israel", "Italy", "Ivory Coast", "Jamaica", "Japan", "Jesrsey", "Jordan", "Kazakhstan", "Kenya", "Kiribati", "Korea North", "Korea South", "Kosovo", "Kuwait", "Kyrgyzstan", "Laos", "Latvia", "Lebanon", "Lesotho", "Liberia", "Libya", "Liechtenstein", "Lithuania", "Luxembourg", "Macau", "Macedonia", "Madagascar", "Madeira", "Malawi", "Malaysia", "Maldives", "Mali", "Malta", "Marshall Is.", "Martinique", "Mauritania", "Mauritius", "Mayotte", "Melilla", "Mexico", "Moldova", "Monaco", "Mongolia", "Montenegro", "Montserrat", "Morocco", "Mozambique", "Myanmar", "Namibia", "Nauru", "Nepal", "Netherlands", "Netherlands Ant.", "New Caledonia", "New Zealand", "Nicaragua", "Niger", "Nigeria", "Niue", "Norfolk Is.", "North Mariana Islands", "Norway", "Oman", "Pakistan", "Palau", "Palestine", "Panama", "Papua New Guinea", "Paraguay", "Peru", "Philippines", "Pitcairn Is.", "Poland", "Portugal", "Puerto Rico", "Qatar", "Reunion", "Romania", "Russia", "Rwanda", "Saint Barthelemy", "Saint Helena", "Saint Kitts-Nevis", "Saint Lucia", "Saint Martin", "Saint Pierre & Miq", "Saint Vin. & Gren.", "Samoa", "San Marino", "Sao Tome & E-Pri", "Saudi Arabia", "Scotland", "Senegal", "Serbia", "Seychelles", "Sierra Leone", "Singapore", "Sint Maarten", "Slovakia", "Slovenia", "Solomon Is.", "Somalia", "South Africa", "South Georgia & Sou.", "Spain", "Sri Lanka", "Sudan", "Suriname", "Sv. Jan Mayen", "Swaziland", "Sweden", "Switzerland", "Syria", "Taiwan", "Tajikistan", "Tanzania", "Tasmania (Australia)", "Thailand", "Timor-Leste", "Togo", "Tokelau Island", "Tonga", "Transkei", "Trinidad & Tobago", "Tunisia", "Turkey", "Turkmenistan", "Turks & Caicos", "Tuvalu", "Uganda", "Ukraine", "United Arab Emirates", "United Kingdom", "United States", "United St. Minor Out.", "Uruguay", "Uzbekistan", "Vanuatu", "Vatican City", "Venda", "Venezuella", "Vietnam", "Virgin Is. (UK)", "Virgin Is. (USA)", "Wales", "Wallis & Futuna", "West Bank", "West Sahara", "Yemen", "Yugoslavia", "Zaire", "Zambia", "Zimbabwe" };
                CountryCode = new string[267] { "Afg.", "Ala.", "Alb.", "Alg.", "Asm.", "And.", "Ang.", "Angu", "Ata.", "A&B.", "Arge", "Arme", "Arub", "Astr", "Asti", "Azer", "Azor", "Baha", "Bahr", "Bang", "Barb", "Bela", "Belg", "Beli", "Beni", "Berm", "Bhut", "Boli", "Bes.", "B&H.", "Bots", "Bvt.", "Braz", "Iot.", "Brun", "Bulg", "B&F.", "Burm", "Buru", "Camb", "Came", "Can.", "Cnry", "C.V.", "Cymn", "C.A.", "Ceu.", "Chad", "Chan", "Chil", "Chin", "Chi.", "Cisk", "Cck.", "Col.", "Como", "Cong", "Droc", "Cook", "Cost", "Cro.", "Cuba", "Cura", "Cypr", "Czec", "Den.", "Dji.", "Dom.", "D.R.", "Ecu.", "Egy.", "ElS.", "E&G.", "Erit", "Est.", "Eth.", "Falk", "F&I.", "F.S.", "Fiji", "Fin.", "Fran", "Fgui", "Fpol", "Fst.", "Gab.", "Gamb", "Gzs.", "Geo.", "Ger.", "Ghan", "Gib.", "Gre.", "G.L.", "Gren", "Gu.L", "Guam", "Guat", "Guer", "Guin", "G-B.", "Guy.", "Hait", "Hmd.", "Hon.", "H&K.", "Hun.", "Ice.", "Ind.", "Indo", "Iran", "Iraq", "Ire.", "I.M", "Isr.", "Ital", "I.C", "Jam.", "Jap.", "Jers", "Jor.", "Kaz.", "Ken.", "Kiri", "Ko.N", "Ko.S", "Ksv.", "Kuw.", "Kyr.", "Laos", "Lat.", "Leb.", "Les.", "Lib.", "Lby.", "Lie.", "Lith", "Lux.", "Mac.", "Mace", "Mad.", "Made", "Mwi.", "Mal.", "Mald", "Mali", "Malt", "Mars", "Mart", "Maur", "Maus", "Mayo", "Mel.", "Mex.", "Mol.", "Mon.", "Mong", "Mne.", "Mont", "Mor.", "Moz.", "Myan", "Nam.", "Nau.", "Nep.", "Neth", "Net.", "New", "N.Z.", "Nica", "Nig", "Nig.", "Niue", "Nfk.", "N.Ma", "Nor.", "Oman", "Pak.", "Pal.", "Pale", "Pan.", "Pap.", "Para", "Peru", "Phil", "P&I", "Pol.", "Port", "Pue.", "Qat.", "Reu.", "Rom.", "Rus.", "Rwa.", "Stb.", "St.H", "St.K", "S&L.", "Maf.", "St.P", "St.V", "Samo", "S&M.", "Sao.", "S.Ar", "Scot", "Sen.", "Srb.", "Sey.", "Sier", "Sing", "Sxm.", "Slvk", "Slov", "Solo", "Soma", "S.A.", "Sgs.", "Spai", "S.L.", "Suda", "Suri", "Sjm.", "Swaz", "Swed", "Swld", "Syri", "Taiw", "Taji", "Tanz", "Tasm", "Thai", "Tls.", "Togo", "TokIs", "Tong", "Trank", "T&T.", "Tun.", "Tur.", "Turk", "T&C.", "Tuva", "Ugan", "Ukr.", "UAE.", "U.K.", "USA", "UMI", "Uru.", "Uzbe", "Vanu", "V.C", "Vend", "Ven.", "Viet", "V-UK", "V-US", "Wales", "W&F.", "W.B.", "W.S.", "Yemn", "Yug.", "Zre.", "Zam.", "Zim." };
                CountryCode2 = new string[267] { "AF", "AX", "AL", "DZ", "AS", "AD", "AO", "AI", "AQ", "AG", "AR", "AM", "AW", "AU", "AT", "AZ", "AJ", "BS", "BH", "BD", "BB", "BY", "BE", "BZ", "BJ", "BM", "BT", "BO", "BQ", "BA", "BW", "BV", "BR", "IO", "BN", "BG", "BF", "BU", "BI", "KH", "CM", "CA", "EI", "CV", "KY", "CF", "EA", "TD", "GC", "CL", "CN", "CX", "CS", "CC", "CO", "KM", "CG", "CD", "CK", "CR", "HR", "CU", "CW", "CY", "CZ", "DK", "DJ", "DM", "DO", "EC", "EG", "SV", "GQ", "ER", "EE", "ET", "FK", "FO", "FM", "FJ", "FI", "FR", "GF", "PF", "TF", "GA", "GM", "GZ", "GE", "DE", "GH", "GI", "GR", "GL", "GD", "GP", "GU", "GT", "GG", "GN", "GW", "GY", "HT", "HM", "HN", "HK", "HU", "IS", "IN", "ID", "IR", "IQ", "IE", "IM", "IL", "IT", "CI", "JM", "JP", "JE", "JO", "KZ", "KE", "KI", "KP", "KR", "KV", "KW", "KG", "LA", "LV", "LB", "LS", "LR", "LY", "LI", "LT", "LU", "MO", "MK", "MG", "MI", "MW", "MY", "MV", "ML", "MT", "MH", "MQ", "MR", "MU", "YT", "EL", "MX", "MD", "MC", "MN", "ME", "MS", "MA", "MZ", "MM", "NA", "NR", "NP", "NL", "AN", "NC", "NZ", "NI", "NE", "NG", "NU", "NF", "MP", "NO", "OM", "PK", "PW", "PS", "PA", "PG", "PY", "PE", "PH", "PN", "PL", "PT", "PR", "QA", "RE", "RO", "RU", "RW", "BL", "SH", "KN", "LC", "MF", "PM", "VC", "WS", "SM", "ST", "SA", "SF", "SN", "RS", "SC", "SL", "SG", "SX", "SK", "SI", "SB", "SO", "ZA", "GS", "ES", "LK", "SD", "SR", "SJ", "SZ", "SE", "CH", "SY", "TW", "TJ", "TZ", "TS", "TH", "TL", "TG", "TK", "TO", "TA", "TT", "TN", "TR", "TM", "TC", "TV", "UG", "UA", "AE", "GB", "US", "UM", "UY", "UZ", "VU", "VA", "VD", "VE", "VN", "VG", "VI", "WA", "WF", "WE", "EH", "YE", "YU", "ZR", "ZM", "ZW" };
                CountryData = new string[267] { "67:30E#AFG001", "30E#ALI001", "15E#ALA001", "15E#ALG001", "165W#ASM001", "15E#AND001", "15E#ANG001", "60E#ANGU01", "120E#ATA001", "60W#A&B001", "45W#ARGE01", "60E#ARM001", "60W#ARU001", "105E#ASTR01", "15E#ASTI01", "45E#AZB001", "30W#AZOR01", "75W#BAHA01", "60E#BAHR01", "90E#BNG001", "60W#BARB01", "45E#BELA01", "15E#BELG01", "90W#BELI01", "15E#BENI01", "60W#BERM01", "82:30E#BHUT01", "60W#BOLI01", "60W#BES001", "15E#BOSH01", "30E#BOTS01", "0E#BVT001", "45W#BRAZ02", "90E#IOT001", "120E#BRUN01", "30E#BULG01", "00W#B&F001", "97:30E#BURM01", "30E#BURU01", "105E#CAM001", "15E#CAME01", "75W#", "75W#CNRY01", "15W#CV0001", "75W#CYMN01", "15E#CAR001", "00W#CEU001", "15E#CHAD01", "0W#CHIS01", "60W#CHIL01", "120E#CHIN01", "105E#CHI001", "30E#CISK01", "97:30E#CCK001", "75W#COL001", "45E#COMO01", "15E#CONG01", "15E#", "150W#COOK01", "90W#COST01", "15E#CRO001", "75W#CUBA01", "60W#CURA01", "30E#CYPR01", "15E#CZEC01", "15E#DEN001", "45E#DIJI01", "60W#DOM001", "60W#DR0001", "75W#ECU001", "30E#EGY001", "90W#ELS001", "15E#E&G001", "45E#ERIT01", "45E#EST001", "45E#ETH001", "00W#FALK01", "00W#F&I001", "150E#", "180E#FIJI01", "30E#FIN001", "15E#FRAN01", "45W#FGUI01", "135W#FPOL01", "60E#FST001", "15E#GAB001", "00W#GAMB01", "30E#GZS001", "60E#GEO001", "15E#GER001", "00W#GHAN01", "15E#GIB001", "30E#GRE001", "45W#GL0001", "60W#GREN01", "60W#GUL001", "150E#GUAM01", "90W#GUAT01", "00W#GUER01", "00W#GUIN01", "00W#GB0001", "45W#GUY001", "75W#HAIT01", "75E#HMD001", "90W#HON001", "120E#H&K001", "15E#HUN001", "00W#ICE001", "82:30E#IND001", "105E#INDO01", "52:30E#IRAN01", "45E#IRAQ01", "00W#IRE002", "00W#IM0001", "30E#ISR003", "15E#ITAL01", "00W#IC0001", "75W#JAM001", "135E#JAP001", "00W#JER001", "30E#JOR001", "90E#KAZ001", "45E#KEN001", "180E#KIRI01", "120E#NK0001", "135E#SKO001", "15E#KSV001", "45E#KUW001", "90E#KGZ001", "105E#LAOS01", "45E#LAT001", "30E#LEB001", "30E#LES001", "00W#LIB001", "15E#LBY001", "15E#LIE001", "45E#LITH01", "15E#LUX001", "120E#MAC001", "15E#MACE01", "45E#MADA01", "15W#MADE01", "30E#MWI001", "120E#MAL002", "75E#MALD01", "00W#MALI02", "15E#MALT01", "165E#MARS01", "60W#MART01", "00W#MAUR01", "60E#MAUS01", "45E#MAY001", "00W#MELI01", "90W#MEX005", "45E#MOLD01", "15E#MON001", "120E#MONG02", "15E#MNE001", "60W#MONT01", "15E#MOR001", "30E#MOZ001", "90E#MYMR01", "30E#NAM001", "180E#NAU001", "86:15E#NEP001", "15E#NETH01", "60W#NET001", "165E#NEW001", "180E#NZ0001", "90W#NICA01", "15E#NIG001", "15E#NIGA01", "165W#NIUE01", "172:30E#NFK001", "150E#NMI001", "15E#NOR001", "60E#OMAN01", "75E#PAK001", "135E#PLW001", "30E#PSE001", "75W#PAN001", "150E#PAP001", "60W#PARA01", "75W#PERU01", "120E#PHIL01", "127:30W#P&I001", "15E#POL001", "00W#PORT01", "60W#PUER01", "135E#ROPA01", "60E#REU001", "30E#ROMA01", "45E#", "30E#RWA001", "60W#BLM001", "00W#HELE01", "60W#KITT01", "60W#LUCI01", "60W#MAF001", "45W#PIER01", "60W#SAN001", "165W#SAMA01", "15E#MARI01", "00W#TOME01", "45E#ARAB01", "00W#SCOT01", "00W#SEN001", "15E#SRB001", "60E#SEY001", "00W#SIER01", "120E#SING01", "60W#SXM001", "15E#SLOV01", "15E#SLON01", "165E#SOLO01", "45E#SOMA01", "30E#SA0001", "30W#SGS001", "15E#SPAI01", "82:30E#SL0001", "45E#SUDA01", "45W#SURI01", "15E#SJM001", "30E#SWAZ01", "15E#SWED01", "15E#SWLD02", "30E#SYRI01", "120E#TAIW01", "90E#TJKS01", "45E#TANZ01", "150E#TASM01", "105E#THAI01", "135E#TLS001", "00E#TOGO01", "150W#TOKE01", "180W#TONG01", "30E#TRAN01", "60W#T&T001", "15E#TUN001", "45E#TUR003", "75E#TRK001", "75W#T&C001", "180E#TUVA01", "45E#UGAN01", "45E#UKRN01", "60E#UAE001", "00W#ENG001", "75W#", "180W#UMI001", "45W#URU001", "90E#UBKS01", "165E#VANU01", "15E#VAT001", "30E#VEND01", "60W#VEN001", "105E#VIET01", "60W#VIR001", "60W#VIR001", "0W#WALE01", "180E#W&F001", "30E#WEB001", "15W#WES001", "45E#YEMN01", "15E#YUG001", "15E#ZRE002", "30E#ZAM001", "30E#ZIM001" };
            }
        }

        /// <summary>
        /// Example: "Ind." is found at the same index as "India" in CountryName, so that name is
        /// returned; an unknown code returns an empty string.
        /// </summary>
        public string GetCountryOnCountryCode(string MyCountryCode)
        {
            // An empty string is the not-found result. A null argument also ends here, because
            // string == is true only when both sides are null and no stored entry is null.
            string retVal = "";

            // The loop bound comes from CountryCode while CountryName is read at the same index,
            // which relies on both arrays having equal length.
            for (int i = 0; i < CountryCode.Length; i++)
            {
                // Ordinal, case-sensitive comparison: "afg." or "Afg" without the dot will not
                // match "Afg.".
                if (MyCountryCode == CountryCode[i])
                {
                    retVal = CountryName[i];
                    // Stops at the first match, so if a code appeared twice only the earlier entry
                    // could ever be returned.
                    break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Same scan as GetCountryOnCountryCode, but it returns only the text before '#' in the
        /// matching CountryData entry.
        /// </summary>
        public string GetZoneOnCountryCode(string MyCountryCode)
        {
            string retVal = "";

            for (int i = 0; i < CountryCode.Length; i++)
            {
                if (MyCountryCode == CountryCode[i])
                {
                    // Example: "Afg." is at index 0, CountryData[0] is "67:30E#AFG001", and
                    // element 0 of the split is "67:30E". An entry with an empty tag such as
                    // "75W#" still yields "75W", and a string with no '#' would come back whole.
                    retVal = CountryData[i].Split(new char[] { '#' })[0];
                    break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Returns the position of the short code, usable as an index into any of the four arrays.
        /// </summary>
        public int GetCountryIndexOnCountryCode(string MyCountryCode)
        {
            // 0 doubles as the not-found result, the same value a match on "Afg." at index 0
            // returns, so a miss cannot be told from the first entry by the return value alone.
            int retVal = 0;

            for (int i = 0; i < CountryCode.Length; i++)
            {
                if (MyCountryCode == CountryCode[i])
                {
                    retVal = i;
                    break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Matches the exact stored spelling, including abbreviations such as "Bosnia &amp; Herz."
        /// or "Cen. Afr. Rep."; a full form like "Central African Republic" misses.
        /// </summary>
        public int GetCountryIndexOnCountryName(string MyCountryName)
        {
            // A miss returns 0, which is also the index of "Afghanistan".
            int retVal = 0;

            // Both the bound and the searched array are CountryName, so this scan touches no other
            // array.
            for (int i = 0; i < CountryName.Length; i++)
            {
                if (MyCountryName == CountryName[i])
                {
                    retVal = i;
                    break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Searches the two-letter codes and returns the whole CountryData string without splitting
        /// it. For example, "AF" matches index 0 and yields "67:30E#AFG001", while an unknown code
        /// yields an empty string.
        /// </summary>
        public string GetTCorCodeOnCountryCode(string MyCountryCode)
        {
            string retVal = "";

            // The bound is CountryCode2.Length but CountryData is the array read, again relying on
            // equal array lengths.
            for (int i = 0; i < CountryCode2.Length; i++)
            {
                if (MyCountryCode == CountryCode2[i])
                {
                    retVal = CountryData[i];
                    break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Index lookup by two-letter code. The result can index any of the four arrays because
        /// they share positions, but 0 comes back both for "AF" and for any code that is not
        /// present.
        /// </summary>
        public int GetCountryIndexOnCountryCode2(string MyCountryCode)
        {
            int retVal = 0;

            for (int i = 0; i < CountryCode2.Length; i++)
            {
                // Case-sensitive, so "af" does not match "AF".
                if (MyCountryCode == CountryCode2[i])
                {
                    retVal = i;
                    break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Translates a two-letter code to the short code at the same index, e.g. "AF" to "Afg." or
        /// "US" to "USA". Its output can feed GetCountryOnCountryCode or GetZoneOnCountryCode,
        /// giving a path from two-letter code to name or zone.
        /// </summary>
        public string GetCountryCode4OnCountryCode2(string MyCountryCode)
        {
            // An empty string is returned when nothing matches; passing it on to the short-code
            // lookups yields an empty string from those too.
            string retVal = "";

            for (int i = 0; i < CountryCode2.Length; i++)
            {
                if (MyCountryCode == CountryCode2[i])
                {
                    retVal = CountryCode[i];
                    break;
                }
            }
            return retVal;
        }
    }
}
