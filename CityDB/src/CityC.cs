/*
 * Provides built-in place names and coordinate records for a fixed set of country codes, and
 * merges them with extra places read from a file. InitializeCityCArray has to run first: it fills
 * two parallel arrays, one of names and one of '#'-separated records, and stores the country code.
 * CopyCityCData then reads all three fields. It clears the two lists on the GlobalCityVar it
 * receives and walks the built-in names in order. Before each name it adds any file rows whose
 * Place sorts ahead of it, and file rows left over at the end are appended after the last built-in
 * entry.
 */
using System;
using System.Data;

namespace CityDB
{
    /// <summary>
    /// Keeps the built-in places of one selected country at a time. A second InitializeCityCArray
    /// call with a matching code replaces the arrays and code from the first.
    /// </summary>
    public class CityC
    {
        /// <summary>
        /// Built-in names for the selected country, in the order CopyCityCData emits them. Entry i
        /// pairs with cityData[i] by position only, so repeated names such as the two "Yaounde"
        /// entries stay separate and keep their own coordinates.
        /// </summary>
        string[] CityCArray;
        /// <summary>
        /// Records parallel to CityCArray. Split on '#', each record gives an optional leading tag
        /// (empty when the record starts with "##"), an empty field, latitude, longitude, and an
        /// optional trailing code.
        /// </summary>
        string[] cityData;
        /// <summary>
        /// Set by InitializeCityCArray and passed by CopyCityCData to
        /// NewAdditionOnCity.GetDataFromFile to pick the file rows for this country.
        /// </summary>
        string CountryCode;

        /// <summary>
        /// Selects the built-in data for MyCountryCode by exact, case-sensitive string equality.
        /// Codes are four characters, some ending in '.', e.g. "Can." or "Chin". An unlisted code
        /// still updates CountryCode but leaves both arrays as they were: null on a fresh instance,
        /// or the previous country's data.
        /// </summary>
        public void InitializeCityCArray(string MyCountryCode,int Lmt1)
        {
            // Any other Lmt1 value returns at once and changes nothing, not even CountryCode. On a
            // fresh instance CityCArray then stays null, and a later CopyCityCData call throws
            // when it reads CityCArray.Length.
            if (Lmt1 != 15026574) return;

            // Stored before the branch test, so it is set even when no branch below matches.
            CountryCode = MyCountryCode;
            // Each branch assigns both arrays together so their lengths and positions stay
            // matched. CopyCityCData reads cityData[i] for every index of CityCArray.
            if (MyCountryCode == "C.A.")
            {

                // A sized array initializer must list exactly the declared count of elements or it
                // does not compile, so the [n] values here and below always equal the entry
                // counts.
                CityCArray = new string[3] { "Bambari", "Bangui", "Bouar" };

                // Coordinates are degrees, optionally ":minutes", then a hemisphere letter.
                // "##6N#15:40E#" is 6°N, 15°40'E, and a bare degree value like "6N" has no minutes
                // part.
                cityData = new string[3] 
                { "##5:40N#20:35E#","##4:23N#18:35E#","##6N#15:40E#"};
            }
            else if (MyCountryCode == "C.Is")
            {

                // Single-place countries use one-element arrays. The merge loop in CopyCityCData
                // then runs once, placing file rows before or after this one name.
                CityCArray = new string[1] { "Santa Cruz De Tenerife" };
                cityData = new string[1] { "##28:28N#16:16W#" };
            }
            else if (MyCountryCode == "C.V.")
            {

                CityCArray = new string[1] { "Praia" };
                cityData = new string[1] { "##14:56N#23:31W#" };
            }
            else if (MyCountryCode == "Camb")
            {

                // Kept in alphabetical order so that the merge in CopyCityCData can place file
                // rows before the first built-in name that sorts after them.
                CityCArray = new string[10] 
                { "Battambang" ,
                "Kampot"      ,
                "Kg.Cham"     ,
                "Kompong Som" ,
                "Kratie"      ,
                "Pouthisat"   ,
                "Phnom Penh"  ,
                "Siem Reap"   ,
                "Sifophon"    ,
                "Stung Treng" 
                };


                // Record k belongs to name k above. "##12N#105:05E#" for "Kg.Cham" shows the
                // minute-less latitude form.
                cityData = new string[10]
                {
                "##13:07N#103:12E#",
                "##10:36N#104:10E#",
                "##12N#105:05E#"   ,
                "##10:50N#103:32E#",
                "##12:32N#106:10E#",
                "##12:20N#103:40E#",
                "##11:33N#104:55E#",
                "##13:22N#103:51E#",
                "##13:31N#102:59E#",
                "##13:31N#105:58E#"
                };
            }
            else if (MyCountryCode == "Came")
            {

                // "Yaounde" appears twice with different coordinates; both are emitted, each with
                // its own record.
                CityCArray = new string[4] 
                { "Adamawa Highlands", 
                "Douala",
                "Yaounde",
                "Yaounde"                };


                // Record order follows the four names above, so the third and fourth records
                // belong to the two "Yaounde" entries.
                cityData = new string[4] 
                {"##7:20N#12:20E#",
                 "##4N#9:45E#"    ,
                 "##4:02N#12:01E#",
                 "##3:50N#11:35E#"
                };
            }
            else if (MyCountryCode == "Can.")
            {

                // Duplicates "St. Johns" (twice) and "Vancouver" (three times) each keep their own
                // record at the same position in cityData. The name "New Westminster  " keeps its
                // trailing spaces, which take part in the CompareTo calls during the merge.
                CityCArray = new string[95] 
                { "Anticosti I",      
"Athabasca",        
"Athabasca L.",     
"Baffin B.",        
"Baffin I.",        
"Banks I",          
"Belcher ls.",      
"Boothia Penin.",   
"Bylot I",          
"Calgary",          
"Charlottetown",    
"Chicoutimi",       
"Chidley.C.",       
"Churchill",        
"Coast Mts.",       
"Columbia C.",      
"Coppermine",       
"Cumberland.",      
"Dawson",           
"Devon I.",         
"Duncan",           
"Eastmain",         
"Edmonton",         
"Ellesmere Is.",    
"Fraser",           
"Fredericton",      
"Good Hope",        
"Ft. Simpson",      
"Ft. Smith",        
"Great Bear L.",    
"Great Slave L.",   
"Halifax",          
"Hamilton",         
"Hay River",        
"Hopedale",         
"Inuvik",           
"Jonquiere",        
"Kamloops",         
"Kingston",         
"Kitchener",        
"Kitimat",          
"Labrador",         
"Logan Mt",         
"London",           
"Mackenzie",        
"Mackenzie Mts.",   
"Mansel I",         
"Medicine Hat",     
"Melville I",       
"Mercy C.",         
"Montreal",         
"Moosonee",         
"Nelson",           
"New Westminster  ",
"NewFoundLand",     
"Niagare Falls",    
"Norman Wells",     
"Orillia",          
"Ottawa",           
"Parry Is",         
"Peace",            
"Pr. Rupert",       
"Prince Charles I", 
"Prince George",    
"Prince of Wales I.",
"Prince Patrick",   
"Quebec",           
"Queen Elizabeth Is",
"Regina",           
"Reindeer L.",      
"Robson Mt",        
"Sable C.",         
"Saskatchewan",     
"Saskatoon",        
"Schefferville",    
"Sept lles",        
"Southampton I.",   
"St. Johns",        
"St. Johns",        
"St. Lawrence",     
"Sudbury",          
"Sverdrup Is.",     
"Thunder Bay",      
"Toronto",          
"Vancouver",        
"Vancouver",        
"Vancouver",        
"Vancouver I",      
"Victoria",         
"Victoria ls.",     
"Whitehorse",       
"Windsor",          
"Winnipeg",         
"Winnipeg.L",       
"Yellowknife"       
                };


                // Unlike most countries, many records here carry a leading tag before "##" and a
                // trailing code after the final '#'. Some records have only the tag
                // ("Alta##51:3N#114:5W#") or neither ("##49:12N#122:55W#"). Latitude and longitude
                // stay the third and fourth '#'-separated fields in every form.
                cityData = new string[95] 
                {
"Que.##49:30N#63W#QU0001",
"Alta##58:40N#110:50W#ALB001",
"Alta##59:15N#109:51W#ALB001",
"NWT.##72N#64W#NT0001",
"NWT.##68N#75W#NT0001",
"NWT.##73:15N#121:30W#NT0001",
"NWT.##56:15N#78:45W#NT0001",
"NWT.##70:30N#94:30W#NT0001",
"NWT.##73:13N#78:34W#NT0001",
"Alta##51:3N#114:5W#",
"P.E.##46:14N#63:08W#PE0001",
"Que.##49:02N#70:01W#QU0001",
"Nfld##60:23N#64:26W#NF0001",
"Manitoba##58:47N#94:12W#MAN001",
"B.C.##55N#129W#BC0001",
"NWT.##83N#70W#NT0001",
"NWT.##46:58N#84:47W#NT0001",
"N.S.##65:30N#66W#NS0001",
"Y.T.##64:04N#139:24W#YU0001",
"NWT.##75:47N#88W#NT0001",
"B.C.##48:47N#123:42W#",
"Que.##52:20N#78:30W#QU0001",
"Alta##53:30N#113:30W#ALB001",
"NWT.##79:30N#80W#NT0001",
"B.C.##49:07N#123:11W#BC0001",
"N.B.##45:57N#66:40W#NB0001",
"NWT.##66:04N#129W#NT0001",
"NWT.##61:51N#121:20W#NT0001",
"Alta##55:10N#114:02W#ALB001",
"NWT.##66:00N#121W#NT0001",
"NWT.##61:40N#114:00W#NT0001",
"N.S.##44:38N#63:35W#NS0001",
"Ont.##43:15N#79:50W#ON0001",
"NWT.##60:02N#118W#NT0001",
"Nfld##55:30N#60:10W#NF0001",
"NWT.##68:16N#133:40W#NT0001",
"Que.##48:25N#71:16W#QU0001",
"B.C.##50:39N#120:24W#BC0001",
"Ont.##44:14N#76:30W#",
"Ont.##43:27N#80:29W#",
"B.C.##54:05N#120:38W#BC0001",
"Nfld##53:20N#61W#NF0001",
"Y.T.##60:31N#140:22W#YU0001",
"Ont.##42:58N#81:15W#ON0001",
"NWT.##69:10N#134:20W#NT0001",
"Y.T.##64N#130W#YU0001",
"NWT.##62N#79:50W#NT0001",
"Alta##50:03N#110:41W#ALB001",
"NWT.##75:30N#111W#NT0001",
"NWT.##65N#62:30W#NT0001",
"Que.##45:31N#73:34W#QU0001",
"Ont.##51:18N#80:40W#ON0001",
"B.C.##54:33N#98:02W#BC0001",
"##49:12N#122:55W#",
"Nfld##48:28N#56W#NF0001",
"Ont.##43:07N#79:05W#ON0001",
"NWT.##65:18N#126:42W#NT0001",
"Ont.##44:37N#79:25W#",
"Ont.##45:27N#75:42W#ON0001",
"NWT.##77N#110W#NT0001",
"Alta##59N#111:25W#ALB001",
"B.C.##54:18N#130:17W#BC0001",
"NWT.##67:47N#76:12W#NT0001",
"B.C.##53:55N#120:49W#BC0001",
"NWT.##73N#99W#NT0001",
"NWT.##77N#120W#NT0001",
"Que.##46:52N#71:13W#QU0001",
"NWT.##76N#95W#NT0001",
"Sask##50:27N#104:35W#SAS001",
"NWT.##57:15N#102:15W#NT0001",
"B.C.##53:10N#119:10W#BC0001",
"N.S.##43:29N#65:38W#NS0001",
"Sask##54:40N#106W#SAS001",
"Sask##52:10N#106:38W#SAS001",
"Que.##54:05N#67W#QU0001",
"Que.##50:13N#66:22W#QU0001",
"NWT.##64:30N#84W#NT0001",
"N.B.##47:39N#59:20W#NB0001",
"Nfld##47:34N#52:42W#NF0001",
"Nfld##49:30N#66W#NF0001",
"Ont.##46:30N#81:01W#ON0001",
"NWT.##79N#97W#NT0001",
"Ont.##48:27N#89:12W#ON0001",
"Ont.##43:39N#79:20W#ON0001",
"B.C.##49:13N#123:10W#BC0001",
"B.C.##49:16N#123:7W#",
"##49:15N#123:10W#",
"B.C.##49:50N#126W#BC0001",
"B.C.##48:30N#123:25W#BC0001",
"NWT.##71N#111W#NT0001",
"Y.T.##60:43N#135:03W#YU0001",
"Ont.##42:18N#83:1W#",
"Manitoba##49:54N#97:09W#MAN001",
"Manitoba##52N#97W#MAN001",
"NWT.##62:27N#114:29W#NT0001"
                };
            }
            else if (MyCountryCode == "Ceu.")
            {

                // Same one-entry shape as the other single-place codes; only the name and record
                // differ.
                CityCArray = new string[1] { "Ceuta" };
                cityData = new string[1] { "##35:53N#5:19W#" };
            }
            else if (MyCountryCode == "Chad")
            {

                // Region names such as "Chad" and "Tibesti" are stored the same way as city names;
                // nothing in this class tells the two apart.
                CityCArray = new string[4] 
                { "Chad", 
                "Ndjamena",
                "Sarh",
                "Tibesti"                };


                cityData = new string[4] 
                {"##13:30N#14:30E#",
                 "##12:10N#14:59E#",
                 "##9:05N#18:23E#" ,
                 "##21N#17:30E#"
                };
            }
            else if (MyCountryCode == "Chan")
            {

                CityCArray = new string[1] { "Georgetown" };
                cityData = new string[1] { "##6:50N#58:12W#" };
            }
            else if (MyCountryCode == "Chil")
            {

                // Names are in ascending order, which the merge depends on to slot file rows
                // before the right built-in name.
                CityCArray = new string[26] 
                { 
	"Antofagasta",
	"Arica",
	"Atacama Desert",
	"Calama",
	"Chiloe I",
	"Chonos Arch.",
	"Concopclon",
	"Copiapo",
	"Horn C.",
	"Iquique",
	"La Serena",
	"Los Angeles",
	"Puerto Montt",
	"Punta Arenas",
	"San Ambrosio",
	"San Felix",
	"San Fernando",
	"Santiago",
	"Taitao Penin.",
	"Talcahuano",
	"Temuco",
	"Tocopilla",
	"Valdivia",
	"Vallenar",
	"Vina del Mar",
	"Wellington I."
                };


                // Southern latitudes use 'S', e.g. "##55:50S#67:30W#" for "Horn C.", 55°50'S and
                // 67°30'W.
                cityData = new string[26] 
                {
"##23:50S#70:30W#",
"##18:32S#70:20W#",
"##24:30S#69:15W#",
"##22:30S#68:55W#",
"##42:50S#73:45W#",
"##45S#75W#",
"##36:50S#73W#",
"##27:15S#70:20W#",
"##55:50S#67:30W#",
"##20:19S#70:05W#",
"##29:55S#71:10W#",
"##37:28S#72:23W#",
"##41:28S#73W#",
"##53:10S#71W#",
"##26:35S#79:30W#",
"##26:30S#80W#",
"##34:30S#71W#",
"##33:24S#70:40W#",
"##46:30S#75W#",
"##36:40S#73:10W#",
"##38:50S#72:50W#",
"##22:05S#70:10W#",
"##39:50S#73:14W#",
"##28:36S#70:45W#",
"##33S#71:30W#",
"##49:30S#75W#"
                };
            }
            else if (MyCountryCode == "Chin")
            {

                // The largest list, 201 names. "Jining" appears twice and each copy is paired with
                // its own record by position.
                CityCArray = new string[201] 
                { "Aksu",     
	"Ala Shan",    
	"Alxa Zuoqi",  
	"Amdo",        
	"Ankang",      
	"Anshan",      
	"Anshun",      
	"Anyang",      
	"Baoding",     
	"Baoji",       
	"Baotou",      
	"Beihei",      
	"Beijing",     
	"Benxi",       
	"Bose",        
	"Changchun",   
	"Changde",     
	"Changsha",    
	"Changzhou",   
	"Chengdu",     
	"Chifeng",     
	"Chongqing",   
	"Da Qaidam",   
	"Daging",      
	"Dandong",     
	"Darlag",      
	"Datong",      
	"Delingha",    
	"Dongting L.", 
	"Dukou",       
	"Dulan",       
	"Dunhuang",    
	"Erenhot",     
	"Foshan",      
	"Fushun",      
	"Fuxin",       
	"Fuzhou",      
	"Gan",         
	"Gar",         
	"Garze",       
	"Gejiu",       
	"Golmud",      
	"Guangzhou",   
	"Guilin",      
	"Guiyang",     
	"Haikou",      
	"Hailar",      
	"Hainan",      
	"Hami",        
	"Handan",      
	"Hangzhou",    
	"Hangzhou Wan",
	"Hanzhong",    
	"Harbin",      
	"Hefel",       
	"Hegang",      
	"Hengyang",    
	"Hohhot",      
	"Horqin Youyi Qianqi",
	"Hotan",       
	"Huainan",     
	"Huang Ho",    
	"Huangshi",    
	"Jiamusi",     
	"Jian",        
	"Jiangcheng",  
	"Jiangmen",    
	"Jiayuguan",   
	"Jilin",       
	"Jinan",       
	"Jingdezhen",  
	"Jining",      
	"Jining",      
	"Jinzhou",     
	"Jiujiang",    
	"Jixi",        
	"Kaifeng",     
	"Karamay",     
	"Kashi",       
	"Korla",       
	"Kunming",     
	"Kuqa",        
	"Lanzhou",     
	"Lhasa",       
	"Lhaze",       
	"Lianyungang", 
	"Liaoyang",    
	"Liaoyuan",    
	"Lijiang",     
	"Linhe",       
	"Liuzhou",     
	"Lop Nor",     
	"Luda",        
	"Luxi",        
	"Luzhou",      
	"Manchurian Plain",
	"Mangnai",     
	"Mei Xian",    
	"Meoming",     
	"Mianyang",    
	"Mishan",      
	"Mudanjiang",  
	"Namcha Barwa",
	"Nanchang",    
	"Nanchong",    
	"Nanjing",     
	"Nanning",     
	"Nantong",     
	"Neijiang",    
	"Ningbo",      
	"NyenchenTanglhaRa.",
	"Oroqen Zizhiqi",
	"Poyang L.",   
	"Qamdo",       
	"Qingdao",     
	"Qinghuangdao",
	"Qingjiang",   
	"Qinzhou",     
	"Qiqihar",     
	"Quanzhou",    
	"Qumarleb",    
	"Ruoqiang",    
	"Rutog",       
	"Sanming",     
	"Shanghai",    
	"Shangqiu",    
	"Shangrao",    
	"Shangshui",   
	"Shantou",     
	"Shaoguan",    
	"Shaoxing",    
	"Shaoyang",    
	"Shashi",      
	"Shenyang",    
	"Shihezi",     
	"Shijiazhuang",
	"Shiping",     
	"Shiyan",      
	"Shizuishan",  
	"Shuangyashan",
	"Si Kiang",    
	"Suihua",      
	"Suzhou",      
	"Taiyuan",     
	"Takla Makan", 
	"Tanglha Ra.", 
	"Tangshan",    
	"Taoan",       
	"Tarim",       
	"Tarim Basin", 
	"Tianjin",     
	"Tianjun",     
	"Tianshui",    
	"Tibet",       
	"Tonghua",     
	"Urumqi",      
	"Wanxian",     
	"Weifang",     
	"Weihei",      
	"Wenshan",     
	"Wenzhou",     
	"Wuhan",       
	"Wuhu",        
	"Wuwei",       
	"Wuxi",        
	"Wuzhou",      
	"Xi An",       
	"Xiamen",      
	"Xiangfan",    
	"Xiangtan",    
	"Xianyang",    
	"Xichang",     
	"Xingyi",      
	"Xining",      
	"Xinxiang",    
	"Xuzhou",      
	"Yangquan",    
	"Yangtze",     
	"Yanji",       
	"Yantai",      
	"Yecheng",     
	"Yibin",       
	"Yichang",     
	"Yichun",      
	"Yinchuan",    
	"Yining",      
	"Yumen",       
	"Yushu",       
	"Yutian",      
	"Zayu",        
	"Zekog",       
	"Zhangjiakou", 
	"Zhangye",     
	"Zhanjiang",   
	"Zhengzhou",   
	"Zhenjiang",   
	"Zhongdian",   
	"Zhuzhou",     
	"Zibo",        
	"Zigong",      
	"Zunyi"        
              };


                // Record 13 ("##39:55N#116:20E#") is the one paired with "Beijing", the 13th name
                // above. Pairing is purely by position, so inserting or removing an entry in one
                // array without the other would shift every later pairing.
                cityData = new string[201] 
                {
"##41:10N#80:20E#",
"##40N#104E#",
"##38:58N#105:35E#",
"##32:22N#91:07E#",
"##32:38N#109:05E#",
"##41:05N#122:58E#",
"##26:18N#105:57E#",
"##36:05N#114:21E#",
"##38:50N#115:28E#",
"##34:20N#107:05E#",
"##40:32N#110:02E#",
"##38:37N#114:29E#",
"##39:55N#116:20E#",
"##41:20N#123:48E#",
"##23:55N#106:32E#",
"##43:58N#125:19E#",
"##29:04N#111:35E#",
"##28:05N#113:01E#",
"##31:47N#119:58E#",
"##30:38N#104:02E#",
"##42:17N#118:56E#",
"##29:35N#106:25E#",
"##37:50N#95:18E#",
"##46:37N#124:59E#",
"##40:10N#124:20E#",
"##36:01N#99:05E#",
"##40:06N#113:18E#",
"##37:16N#97:12E#",
"##29:18N#112:45E#",
"##26:30N#101:45E#",
"##38:10N#98:16E#",
"##40:05N#94:45E#",
"##43:50N#112E#",
"##23:04N#113:05E#",
"##41:50N#123:56E#",
"##42:05N#121:48E#",
"##26:05N#119:16E#",
"##29:15N#116E#",
"##32:11N#79:59E#",
"##31:39N#99:58E#",
"##23:20N#103:10E#",
"##23:05N#113:10E#",
"##36:22N#94:55E#",
"##25:18N#110:15E#",
"##26:32N#106:40E#",
"##20:01N#110:16E#",
"##49:12N#119:37E#",
"##19N#109:30E#",
"##42:47N#93:32E#",
"##36:37N#114:25E#",
"##30:18N#120:11E#",
"##30:30N#121:30E#",
"##33:09N#107:03E#",
"##45:46N#126:51E#",
"##31:52N#117:18E#",
"##47:20N#130:19E#",
"##26:51N#112:30E#",
"##40:52N#111:40E#",
"##47:23N#119:36E#",
"##37:25N#79:55E#",
"##32:39N#117:02E#",
"##37:55N#118:50E#",
"##30:10N#115:03E#",
"##46:40N#130:26E#",
"##27:06N#114:59E#",
"##22:36N#101:50E#",
"##22:40N#113:05E#",
"##39:47N#98:14E#",
"##43:44N#126:30E#",
"##36:41N#117E#",
"##29:17N#117:12E#",
"##35:25N#116:40E#",
"##40:58N#113:01E#",
"##41:05N#121:03E#",
"##29:41N#116:03E#",
"##45:20N#130:50E#",
"##34:49N#114:30E#",
"##45:48N#84:30E#",
"##39:30N#76:02E#",
"##41:45N#86:04E#",
"##25:01N#102:41E#",
"##41:43N#82:58E#",
"##36:01N#103:52E#",
"##29:50N#91:03E#",
"##29:08N#87:43E#",
"##34:37N#119:28E#",
"##41:15N#123:10E#",
"##42:55N#125:10E#",
"##23:34N#102:00E#",
"##40:45N#107:26E#",
"##24:22N#109:32E#",
"##40:20N#90:10E#",
"##38:50N#121:40E#",
"##24N#99E#",
"##28:52N#105:20E#",
"##42N#125E#",
"##37:52N#91:26E#",
"##24:16N#116:06E#",
"##21:50N#110:54E#",
"##23:31N#116:16E#",
"##45:32N#131:51E#",
"##44:38N#129:30E#",
"##29:40N#95:10E#",
"##28:42N#115:55E#",
"##30:43N#106:02E#",
"##32:02N#118:47E#",
"##22:48N#108:20E#",
"##32:01N#120:52E#",
"##29:35N#104:55E#",
"##29:51N#121:28E#",
"##30:30N#95E#",
"##50:31N#123:45E#",
"##29:10N#116:10E#",
"##31N#97:18E#",
"##36:05N#120:20E#",
"##39:04N#120E#",
"##33:30N#119:02E#",
"##22N#108E#",
"##47:26N#124E#",
"##26N#110:57E#",
"##34:33N#95:25E#",
"##39:02N#88:02E#",
"##39:01N#88:09E#",
"##26:13N#117:35E#",
"##31:15N#121:26E#",
"##34:27N#115:07E#",
"##28:25N#117:59E#",
"##33:42N#114:34E#",
"##23:18N#116:40E#",
"##24:48N#113:35E#",
"##30:02N#120:35E#",
"##27:14N#111:25E#",
"##30:16N#112:20E#",
"##41:50N#123:25E#",
"##44:19N#86:10E#",
"##38:02N#114:28E#",
"##23:43N#102:27E#",
"##32:31N#110:45E#",
"##39:04N#106:22E#",
"##46:28N#131:05E#",
"##22:20N#113:20E#",
"##46:40N#127E#",
"##31:19N#120:38E#",
"##37:52N#112:33E#",
"##39N#83E#",
"##33N#90E#",
"##39:38N#118:10E#",
"##45:20N#122:50E#",
"##41:05N#86:40E#",
"##40N#84E#",
"##39:08N#117:12E#",
"##37:18N#99:04E#",
"##34:32N#105:40E#",
"##31N#84E#",
"##41:45N#125:50E#",
"##43:45N#87:45E#",
"##30:48N#108:17E#",
"##36:47N#119:10E#",
"##44:56N#128:20E#",
"##23:25N#104:15E#",
"##28N#120:38E#",
"##30:31N#114:18E#",
"##31:22N#118:21E#",
"##37:55N#102:48E#",
"##31:30N#120:30E#",
"##23:30N#111:18E#",
"##34:16N#108:54E#",
"##24:25N#118:04E#",
"##32:02N#112:08E#",
"##27:51N#112:54E#",
"##32:01N#112:08E#",
"##27:52N#102:16E#",
"##25:05N#105E#",
"##36:34N#101:40E#",
"##35:16N#113:51E#",
"##34:18N#117:10E#",
"##37:05N#113:52E#",
"##31:40N#122E#",
"##42:59N#129:30E#",
"##37:34N#121:22E#",
"##37:52N#75:52E#",
"##28:45N#104:32E#",
"##30:40N#111:20E#",
"##47:41N#129:10E#",
"##38:30N#106:20E#",
"##29:02N#114:33E#",
"##39:54N#97:43E#",
"##33:06N#96:48E#",
"##39:52N#117:44E#",
"##28:28N#97:05E#",
"##36:05N#101E#",
"##40:48N#114:55E#",
"##38:58N#100:30E#",
"##21:15N#110:20E#",
"##34:45N#113:34E#",
"##32:08N#119:30E#",
"##27:46N#99:45E#",
"##27:43N#113:10E#",
"##36:47N#118:03E#",
"##29:15N#104:48E#",
"##27:41N#106:50E#"
                };
            }
            else if (MyCountryCode == "Chi.")
            {

                // Southern and eastern hemisphere letters together: 10°25'S, 105°40'E.
                CityCArray = new string[1] { "Flying Fish Cove" };
                cityData = new string[1] { "##10:25S#105:40E#" };
            }
            else if (MyCountryCode == "Cisk")
            {

                CityCArray = new string[1] { "Berlin" };
                cityData = new string[1] { "##32:54S#27:35E#" };
            }
            else if (MyCountryCode == "Cck.")
            {

                CityCArray = new string[1] { "West Island" };
                cityData = new string[1] { "##12:11S#96:49E#" };
            }
            else if (MyCountryCode == "Cnry")
            {

                CityCArray = new string[1] { "Las Palmas" };
                cityData = new string[1] { "##28:15N#15:42W#" };
            }
            else if (MyCountryCode == "Col.")
            {

                // Both "Bogata" and "Bogota" are listed, each with a different record. Names are
                // matched to records by index only.
                CityCArray = new string[22] 
                { 
	"Arauca"        ,
	"Barranquilla"  ,
	"Bogata"        ,
	"Bogota"        ,
	"Buenaventura"  ,
	"Call"          ,
	"Caqueta"       ,
	"Cartagena"     ,
	"Colorado"      ,
	"Guaviare"      ,
	"Magdalena"     ,
	"Medellin"      ,
	"Monteria"      ,
	"Neiva"         ,
	"Pasto"         ,
	"Pereira"       ,
	"Point Gallines",
	"Popayan"       ,
	"Provindencia"  ,
	"Puerto Carreno",
	"Santa Marta"   ,
	"Sincelejo"};


                // Records may have a leading zero in degrees ("08:33N"), which stays part of the
                // stored text as-is.
                cityData = new string[22] 
                {
"##7N#70:40W#",
"##11N#74:50W#",
"##5:05N#75:02W#",
"##5:50N#75:02W#",
"##3:53N#77:04W#",
"##3:25N#76:35W#",
"##1N#76:20W#",
"##10:25N#75:33W#",
"##08:33N#74:15W#",
"##4:03N#67:44W#",
"##11:06N#74:51W#",
"##6:15N#75:35W#",
"##8:46N#75:53W#",
"##2:56N#75:18W#",
"##1:13N#77:17W#",
"##4:49N#75:43W#",
"##12:28N#71:40W#",
"##2:27N#76:36W#",
"##13:25N#81:26W#",
"##6:12N#67:22W#",
"##11:15N#74:13W#",
"##9:18N#75:24W#"
                };
            }
            else if (MyCountryCode == "Como")
            {

                // Two names, two records, matched by index: "Mornoni" gets 2:04S and "Moroni" gets
                // 11:40S.
                CityCArray = new string[2] { "Mornoni", "Moroni" };
                cityData = new string[2] { "##2:04S#43:03E#","##11:40S#43:16E#"};
            }
            else if (MyCountryCode == "Cong")
            {

                CityCArray = new string[1] { "Brazzaville" };
                cityData = new string[1] { "##4:09S#15:12E#" };
            }
            else if (MyCountryCode == "Cook")
            {

                CityCArray = new string[2] { "Manihiki", "Rarotonga" };
                cityData = new string[2] { "##10:24S#161:01W#", "##21:30S#160W#" };
            }
            else if (MyCountryCode == "Cost")
            {

                CityCArray = new string[2] { "Nicoya Penin.", "San Jose" };
                cityData = new string[2] { "##9:45N#85:40W#", "##10N#84:02W#" };
            }
            else if (MyCountryCode == "Cro.")
            {

                // Order here is alphabetical except "Sibenlk" before "Sisak", which still holds
                // under string comparison since 'b' sorts before 's'.
                CityCArray = new string[11] 
                { "Dinaric Alps",  
"Karlovac",      
"Koper",         
"Pula",          
"Rijeka",        
"Sibenlk",       
"Sisak",         
"Split",         
"Varazdin",      
"Zadar",         
"Zagreb"         
                };


                cityData = new string[11] 
                {
"##44N#16:30E#",
"##45:30N#15:54E#",
"##45:31N#13:44E#",
"##44:52N#13:52E#",
"##45:20N#14:21E#",
"##43:45N#15:55E#",
"##45:30N#16:22E#",
"##43:31N#16:26E#",
"##46:18N#16:21E#",
"##44:07N#15:14E#",
"##45:50N#16E#"
                };
            }
            else if (MyCountryCode == "Cuba")
            {

                // "La Romana" and "La Vega (Don.Rep)" sit in this list and are emitted for "Cuba"
                // like any other entry.
                CityCArray = new string[18] 
                { 
	"Bayamo",   
"Camaguey", 
"Ciego de Avila",
"Cienfuegos",
"Gracias a Dios",
"Guantanamo",
"Havana",
"Holguin",
"La Romana",
"La Vega (Don.Rep)",
"Manzanillo",
"Matanzas",  
"Moron",     
"Pinar Del Rio",
"Sagua la Grande",
"Sancti Spiritus",
"Santa Clara",
"Santiago De"
                };


                cityData = new string[18] 
                {
"##20:20N#76:40W#",
"##21:20N#78W#",
"##21:50N#78:50W#",
"##22:10N#80:30W#",
"##21:17N#77:14W#",
"##20:09N#75:14W#",
"##23:08N#82:22W#",
"##20:50N#76:20W#",
"##18:27N#68:57W#",
"##19:15N#70:33W#",
"##20:20N#77:10W#",
"##23N#81:40W#",
"##22N#78:30W#",
"##22:24N#83:42W#",
"##22:50N#80:10W#",
"##21:52N#79:33W#",
"##22:20N#80W#",
"##20N#75:49W#"
                };
            }
            else if (MyCountryCode == "Cura")
            {

                CityCArray = new string[1] { "Willemstad" };
                cityData = new string[1] { "##12:07N#68:56W#" };
            }
            else if (MyCountryCode == "Cymn")
            {

                // Names are not in alphabetical order here ("Kingstown" before "Cayman ls."). A
                // file row sorting between them is added before "Cayman ls." and after
                // "Kingstown", or before "Kingstown" if it sorts before both.
                CityCArray = new string[2] { "Kingstown", "Cayman ls."};
                cityData = new string[2] { "##18N#76:50W#", "##19:30N#80:40W#"};
            }
            else if (MyCountryCode == "Cypr")
            {

                CityCArray = new string[2] { "Limassol", "Nicosia" };
                cityData = new string[2] { "##34:42N#33:01E#", "##35:10N#33:25E#" };
            }
            else if (MyCountryCode == "Czec")
            {

                // Last branch; any code not matched above leaves the arrays unchanged.
                CityCArray = new string[10] 
                { "Bohemian Forest", 
	"Brno",           
	"Ceske Budejovice",
	"Cheb",           
	"Hradec Kralove", 
	"Liberec",        
	"Olomouc",        
	"Ostrava",        
	"Pardubice",      
	"Prague"          
                };


                cityData = new string[10] 
                {
"##49:20N#13E#",
"##49:10N#16:35E#",
"##49:02N#14:06E#",
"##50:08N#12:28E#",
"##50:15N#15:50E#",
"##50:05N#15:04E#",
"##49:38N#17:12E#",
"##49:51N#18:18E#",
"##50:03N#15:45E#",
"##50:05N#14:22E#"
                };
            }
        }
        /// <summary>
        /// Rebuilds the two lists on GCity from the built-in arrays plus file rows. Call
        /// InitializeCityCArray first. Each output entry is a name in GlobalCityName and a record
        /// at the same index in GlobalCityData.
        /// </summary>
        public void CopyCityCData(ref GlobalCityVar GCity)
        {
            // Both lists are emptied first, so the result replaces rather than extends whatever
            // was there.
            GCity.GlobalCityName.Clear();
            GCity.GlobalCityData.Clear();
            // Starts as an empty table with no rows, so when no file exists both inner loops do
            // nothing and only built-in entries are copied.
            DataTable CityCData=new DataTable();
            if (GlobalCityVar.CityFileExists)
            {
                NewAdditionOnCity NewReg=new NewAdditionOnCity();
                // The rows must have the columns "Place", "Code", "district", "Latitude" and
                // "Longitude". Reading a missing column by name throws ArgumentException in the
                // loops below.
                CityCData = NewReg.GetDataFromFile(CountryCode);
            }
            // Counts file rows already added. The inner loop starts from it, and the final loop
            // appends every row from this index on.
            int ff=0;

            // File rows whose Place sorts after the last built-in name are never reached by this
            // loop; they are appended after it.
            for (int i = 0; i < CityCArray.Length; i++)
            {
                // For the current built-in name, every file row from ff onward that sorts before
                // it is added, and ff advances once per added row. Example: built-ins "Bangui",
                // "Bouar" and file rows "Bata", "Birao", "Zemio". At "Bangui" no row sorts
                // earlier, so only "Bangui" is added. At "Bouar", "Bata" and "Birao" are added (ff
                // becomes 2) and then "Bouar". The final loop appends "Zemio".
                for (int j = ff; j < CityCData.Rows.Count; j++)
                {
                    // string.CompareTo uses the current culture. A positive result means the
                    // built-in name sorts after the file's Place, so the file row goes first.
                    // Equal names give zero, and the file row waits for a later built-in name or
                    // the final loop.
                    if (CityCArray[i].CompareTo(CityCData.Rows[j]["Place"].ToString()) > 0)
                    {
                        // Row values are turned into text with ToString; a DBNull cell becomes an
                        // empty string.
                        GCity.GlobalCityName.Add(CityCData.Rows[j]["Place"].ToString());
                        // File records are built as Code#district#Latitude#Longitude#. Split on
                        // '#', latitude and longitude fall in the third and fourth fields, the
                        // same positions as in the built-in records.
                        GCity.GlobalCityData.Add(CityCData.Rows[j]["Code"].ToString() + "#"
                            + CityCData.Rows[j]["district"].ToString() + "#"
                            + CityCData.Rows[j]["Latitude"].ToString() + "#"
                            + CityCData.Rows[j]["Longitude"].ToString() + "#");
                        // Advances only when a row is added, so ff stays equal to the number of
                        // file rows emitted so far.
                        ff++;
                    }
                }
                // The built-in entry goes in after any file rows that sort before it, keeping
                // names and records at matching indexes in the two lists.
                GCity.GlobalCityName.Add(CityCArray[i]);
                GCity.GlobalCityData.Add(cityData[i]);


            }
            // Remaining file rows sort after every built-in name and go at the end.
            for (int j = ff; j < CityCData.Rows.Count; j++)
            {
                // Same record layout as inside the merge loop, so every file row, whether merged
                // or appended, reads the same way.
                GCity.GlobalCityName.Add(CityCData.Rows[j]["Place"].ToString());
                GCity.GlobalCityData.Add(CityCData.Rows[j]["Code"].ToString() + "#"
                    + CityCData.Rows[j]["district"].ToString() + "#"
                    + CityCData.Rows[j]["Latitude"].ToString() + "#"
                    + CityCData.Rows[j]["Longitude"].ToString() + "#");
            }
        }
    }
}
