/*
 * Builds a lookup of place names that begin with J, each paired with a "#"-separated record of
 * state abbreviation, district, latitude and longitude, and merges it with user-added places into
 * a shared GlobalCityVar. The two private arrays are parallel, and InitializeCityInArray fills
 * both of them only when given the single value it accepts, calling Initialize4 for the records.
 * CopyCityInData must run after a successful initialization because it reads both arrays by index.
 * It clears the target lists, loads extra rows from NewAdditionOnCity when
 * GlobalCityVar.CityFileExists is set, and interleaves them with the built-in entries so that
 * names and records stay aligned position for position.
 */
using System;
using System.Windows.Forms;

namespace CityDB
{
    /// <summary>
    /// Holds the built-in data in two arrays that stay null until InitializeCityInArray receives
    /// its accepted value. Entry i of arrCityData always describes entry i of arrCityA.
    /// </summary>
    public class CityIndiaJ
    { 
         /// <summary>
         /// Place names. Repeats such as "Jaipur" four times are separate entries, told apart only
         /// by the record at the same index in arrCityData.
         /// </summary>
         private String[] arrCityA; 
     	 /// <summary>
     	 /// Each record has the form state#district#latitude#longitude# with a trailing "#". State
     	 /// or district can be empty, as in "##22:43N#88:19E#", so splitting a record on "#" yields
     	 /// empty strings in those positions.
     	 /// </summary>
     	 private String[] arrCityData;
         
    /// <summary>
    /// Only the exact value 15026574 fills the arrays. Any other value returns without touching
    /// them, so they keep whatever an earlier call left, or stay null if no call has succeeded.
    /// </summary>
    public void InitializeCityInArray(Int32 cl)
	{
		if(cl == 15026574) {
	     arrCityA = new String[]{	"J N U","J P Nagar","Jabalpur","Jadabpur",
             "Jadcherla","Jaddangi","Jadiala","Jafarabad","Jaffakhanpet",
             "Jaffarabad","Jagadhri","Jagalur","Jagamanpur","Jagannathpur",
             "Jagat","Jagat Bank Ghat Rd.","Jagatnagar","Jagatpur",
             "Jagatpuri","Jagatsingpur","Jagdalpur","Jagdishpur","Jagdishpur",
             "Jaggayyapeta","Jagjeevanram Nagar","Jagjit Nagar","Jagnair",
             "Jagraon","Jagruti Nagar","Jagtial","Jaguli","Jagulia",
             "Jahajpur","Jahanabad","Jahanabad","Jahanabad","Jahangirabad",
             "Jahangirpur","Jahangirpuri","Jahazpur",
             "Jai Jawan Nagar","Jaiganj","Jaigarh","Jaigarh Fort",
             "Jaijon Doaba","Jain Mandir","Jainagar","Jainganj","Jainti",
             "Jaiprakash Nagar","Jaipur","Jaipur","Jaipur","Jaipur",
             "Jaipur Rly Station","Jais","Jaisalmer","Jaisingh Nagar",
             "Jait","Jaitaran","Jaitgarh Hill","Jaithwari","Jaitiya","Jaito",
             "Jaitpur","Jaitpur","Jaiwan","Jajau","Jajpur","Jakhal","Jakhau",
             "Jakhaura","Jakhlaun","Jakkasandra","Jakkuru","Jal Mahal",
             "Jal Vihar","Jalahali","Jalahalli","Jalakanteshpura","Jalalabad",
             "Jalalabad","Jalalabad","Jalalabad","Jalalgarh","Jalali",
             "Jalalpur","Jalalpur","Jalalpur","Jalalpur Dhai","Jalandhar",
             "Jalangi","Jalarpet","Jalaun","Jalda","Jaldrug","Jale","Jalesar",
             "Jaleswar","Jalgaon","Jalgaon Akola","Jalna","Jalor","Jalpaiguri",
             "Jalpes","Jalsur","Jam Bazar","Jama Masjid","Jamaibati",
             "Jamalpur","Jamalpur","Jamalpur Darwaja","Jambad","Jambo",
             "Jambusar","Jamda","Jamdaha","Jamekunti","Jami Masjid",
             "Jamia Milia University","Jamjodhpur","Jamkhandi","Jamkhed",
             "Jammalamadugu","Jammu","Jamnagar","Jamner","Jamni","Jamnotri",
             "Jampur","Jamshedpur","Jamtali","Jamtara","Jamuani","Jamui",
             "Jamunai","Jamuria","Janai","Janakpur","Janakpuri","Jandiala",
             "Jangaon","Janghai","Jangi","Jangipara","Jangipur","Jangla",
             "Jangpura","Janjgir","Janjira","Janka","Jankapur","Janpur",
             "Jansath","Janta Colony","Janta Colony","Jantar Mantar",
             "Jantha Bazar","Janwada","Jaora","Japla","Japog","Japyo Mount",
             "Jaradi","Jaram","Jaranahalli","Jareru","Jaridih","Jarmundi",
             "Jarod","Jarwa","Jasai","Jasdan","Jashpurnagar","Jasidih",
             "Jaskhar","Jaso","Jasol","Jasola","Jaspur","Jaspura","Jasra",
             "Jasrana","Jasrasar","Jasrota","Jaswantnagar","Jaswantpura",
             "Jatara","Jatarabad","Jath","Jathwara","Jatindas Park","Jatni",
             "Jaugram","Jaula","Jauli","Jaunpur","Javaran Doddi","Jawad",
             "Jawahar Nagar","Jawahar Nagar","Jawalamukhi","Jawalapur",
             "Jawar","Jawelheri","Jawhar","Jaya Nagar","Jayamahal",
             "Jayamkondacholapuram","Jayanti","Jayanti Nagar","Jayantipur",
             "Jaynagar","Jaynagar","Jaynagar Majllpur","Jaypur","Jedehalli",
             "Jeeram Kangri Mt",
             "Jeeva Nagar (N)", "Jeeva Nagar (S)","Jeevan Bima Nagar",
             "Jeevan Nagar","Jeevanahally","Jehangir Art Gallery",
             "Jehangir Bhabha Auditorium","Jehangir Nicolson Gallery",
             "Jejur","Jetalsar","Jetpur","Jeur","Jewar","Jeypore","Jeypore",
             "Jeypou","Jhabua","Jhabua","Jhagar","Jhahtipahari","Jhainti",
             "Jhajha","Jhajhar","Jhajhar","Jhajjar","Jhajju","Jhalawar",
             "Jhalida","Jhalod","Jhalpo","Jhalrapatan",
             "Jhandewalan","Jhanjharpur","Jhankari","Jhansi",
             "Jharda","Jharera","Jhargram","Jharia","Jharoda Majra Burari",
             "Jharpokharia","Jharsuguda","Jheel Khuranja",
             "Jhikra","Jhilimili","Jhinjhak","Jhinjhana","Jhinjhuvada",
             "Jhinjhwada","Jhinkpani","Jhiri","Jhiri","Jhirka",
             "Jhotwara","Jhund","Jhunjhunu","Jhusi","Jiawan",
             "Jido","Jigna","Jigna","Jigni","Jilo","Jind","Jintur","Jiya Sarai",
             "Jiyanpur","Jobat","Joda","Jodhapur Village","Jodhpur","Jodiya",
             "Joga Bai","Jogalur","Jogbani","Jogighopa","Jogindernagar",
             "Jogupalya","Johari Enclave","Joharipur",
             "John Nagar","Joka","Jolarpettai","Jonk","Jor Bagh","Jora",
             "Jorasanko","Jordiha","Jorhat","Jorikalan","Joshimath",
             "Joshipur","Jowai","Juba Ruins","Jubbal","Juddangi",
             "Juggenath","Juhapura","Juhu",
             "Julana","Jullundur","Jullundur","Jume Koonta",
             "Junagarh","Junagarh","Junga","Junnar","Jutogh","Jwalamukhi",
             "Jyoti Colony","Jyoti Nagar","Jyoti Nagar East","Jyoti Nagar West"
             };
         // Initialize4 checks the same value again, so passing cl through means one successful
         // call fills both arrays together and keeps them aligned.
         Initialize4(cl);
        }
        
	}
    
    /// <summary>
    /// Rebuilds GCity.GlobalCityName and GCity.GlobalCityData as two parallel lists, with the name
    /// at each index matching the record at the same index. Both arrays must already be filled,
    /// because the loop reads arrCityA.Length and indexes arrCityData with the same counter.
    /// </summary>
    public void CopyCityInData(ref GlobalCityVar GCity)
    {
        // Clearing first means repeated calls replace the lists rather than appending a second
        // copy of every entry.
        GCity.GlobalCityName.Clear();
        GCity.GlobalCityData.Clear();
        // Starts as an empty table with no rows, so when no city file exists both row loops below
        // run zero times and the output is the built-in entries alone.
        System.Data.DataTable tbl = new System.Data.DataTable();
        if (GlobalCityVar.CityFileExists)
        {
            NewAdditionOnCity objNewAddInCity = new NewAdditionOnCity();
            // The returned table must provide the columns Place, Code, district, Latitude and
            // Longitude, because the code below reads each of them by name.
            tbl=objNewAddInCity.GetDataFromFile("Ind." , "J");
        }
         // sttPos counts user rows already placed. Each built-in name resumes scanning from there,
         // so no row is added twice.
         int sttPos = 0;
         for (int i1 = 0; i1 < arrCityA.Length; i1++)
         {
             // This is a merge that expects the table rows to be sorted in the same order as
             // arrCityA. The loop does not stop at the first row that sorts later; it keeps
             // checking every remaining row.
             for (int j1 = sttPos; j1 < tbl.Rows.Count; j1++)
             {
                 // String.CompareTo uses culture-sensitive comparison, and a positive result means
                 // the row's Place sorts before the built-in name. For example, a row "Jacobabad"
                 // is not inserted before "Jabalpur", because "b" sorts before "c". It is inserted
                 // before "Jadabpur", giving the order Jabalpur, Jacobabad, Jadabpur.
                 if (arrCityA[i1].CompareTo(tbl.Rows[j1]["Place"].ToString()) > 0)
                 {
                     GCity.GlobalCityName.Add(tbl.Rows[j1]["Place"].ToString());
                     // The record is assembled in the same four-field "#"-terminated form as the
                     // built-in entries, so consumers can split both kinds alike. Code takes the
                     // first position, where built-in records hold the state abbreviation.
                     GCity.GlobalCityData.Add(tbl.Rows[j1]["Code"].ToString() + "#" + tbl.Rows[j1]["district"].ToString() + "#" + tbl.Rows[j1]["Latitude"].ToString() + "#" + tbl.Rows[j1]["Longitude"].ToString() + "#");
                     // Advancing sttPos moves the start of later scans past this row, so the next
                     // built-in name does not see it again.
                     sttPos++;
                 }
             }
             // The built-in entry goes in after every user row that sorts before it. A user row
             // whose Place equals this name compares as zero, so it is not added here and lands
             // after the built-in entry instead.
             GCity.GlobalCityName.Add(arrCityA[i1]);
             // Adding the record right after its name keeps the two lists the same length and
             // aligned at every step.
             GCity.GlobalCityData.Add(arrCityData[i1]);
         }
         // User rows that sort after the last built-in entry are appended at the end.
         for (int j1 = sttPos; j1 < tbl.Rows.Count; j1++)
         {
             // Here every remaining row is taken in table order with no comparison, starting where
             // the merge stopped.
             GCity.GlobalCityName.Add(tbl.Rows[j1]["Place"].ToString());
             GCity.GlobalCityData.Add(tbl.Rows[j1]["Code"].ToString() + "#" + tbl.Rows[j1]["district"].ToString() + "#" + tbl.Rows[j1]["Latitude"].ToString() + "#" + tbl.Rows[j1]["Longitude"].ToString() + "#");
         }
         // gCode is set to "j" only after both lists are complete, so it is assigned together with
         // the finished data.
         GCity.gCode = "j";
    }

    /// <summary>
    /// Fills arrCityData under the same value check as InitializeCityInArray. Any other value
    /// leaves the array unchanged, and arrCityA can then be filled while arrCityData is not.
    /// </summary>
    private  void Initialize4(Int32 var)
    {
		if(var == 15026574)
			{
		// Record k here belongs to name k in arrCityA, so inserting, removing or reordering an
		// entry in either array requires the same change in the other. Coordinates appear as
		// values such as 28:32N, and some omit the colon part, as in 26N or 74E, so parsers must
		// accept both shapes.
		arrCityData = new string[] { "Del.#Delhi#28:32N#77:10E#",
"Kar.#Bangalore#12:54N#77:35E#","M.P.##23:10N#79:57E#","W.B.#Calcutta#22:29N#88:22E#",
"A.P.##16:46N#78:05E#","A.P.##17:30N#82:12E#","Pun.##31:51N#75:37E#","Guj.##20:51N#71:27E#","T.N.#Chennai#13:02N#80:13E#",
"Del.#Delhi#28:41N#77:16E#","Har.##30:11N#77:18E#","Kar.##14:32N#76:15E#",
"U.P.##26:24N#79:13E#","##22:43N#88:19E#","U.P.##27:58N#79:13E#",
"W.B.#Calcutta#22:34N#88:20E#","##22:47N#88:13E#","U.P.##26:03N#81:16E#",
"Del.#Delhi#28:40N#77:17E#","##20:16N#86:10E#","M.P.##19:04N#82:05E#",
"U.P.##26:27N#81:37E#","Bih.##25:29N#84:25E#","A.P.##16:56N#80:08E#",
"Kar.#Bangalore#12:58N#77:33E#","Del.#Delhi#28:42N#77:15E#","U.P.##26:52N#77:36E#",
"Pun.##30:48N#75:36E#","Mah.#Mumbai#19:04N#72:53E#","A.P.##18:48N#78:56E#",
"##22:56N#88:32E#","##22:44N#88:32E#","##25:38N#75:20E#",
"U.P.#Kanpur#26:06N#80:21E#","Bih.##25:13N#84:59E#","U.P.#Bareilly#28:38N#79:43E#",
"U.P.##28:25N#78:06E#","U.P.##28:12N#77:42E#","Del.#Delhi#28:44N#77:10E#",
"Raj.##25:38N#75:19E#","Kar.#Bangalore#13:01N#77:39E#","##24:16N#88:19E#",
"Mah.##17:18N#73:13E#","Raj.#Jaipur#26:52N#75:53E#","Pun.##31:21N#76:09E#","Tel.#Hyderabad#17:19N#78:29E#",
"Bih.##24:23N#85:39E#","W.B.##24:14N#88:16E#","##26:42N#89:36E#",
"Mah.#Mumbai#19:10N#72:51E#","Ass.##27:14N#95:24E#","Raj.##26:53N#75:50E#",
"W.B.##23:25N#86:10E#","##27:18N#95:24E#","Raj.#Jaipur#26:54N#75:48E#",
"U.P.##26:16N#86:32E#","Raj.##26:52N#70:55E#","M.P.##23:38N#78:33E#",
"U.P.##27:36N#77:36E#","Raj.##26:14N#74E#","Mah.##20:58N#78:40E#",
"M.P.##23:10N#78:40E#","Bih.##24:55N#84:38E#","##30:28N#74:53E#",
"M.P.##24:19N#79:50E#","U.P.##25:15N#79:34E#","##24:20N#82:17E#","U.P.##26:56N#77:56E#",
"Ori.##20:50N#86:25E#","Har.##29:46N#75:51E#","Guj.##23:15N#68:48E#","U.P.##24:54N#78:20E#",
"U.P.##24:34N#78:18E#","Kar.#Bangalore#12:55N#77:39E#","Kar.#Bangalore#13:06N#77:37E#",
"Raj.#Jaipur#26:52N#75:52E#","Del.#Delhi#28:34N#77:14E#","Kar.##13:05N#77:30E#","Kar.#Bangalore#13:03N#77:35E#",
"Kar.#Bangalore#12:57N#77:36E#","U.P.#Farrukhabad#27:06N#79:47E#","U.P.#Shahjahanpur#27:43N#79:39E#",
"U.P.##29:37N#77:25E#","Pun.##30:36N#74:17E#","Bih.##25:59N#87:31E#",
"U.P.##27:51N#78:15E#","U.P.#Hamirpur#25:52N#79:48E#","U.P.#Faizabad#26:19N#82:44E#",
"Guj.##20:58N#72:59E#","U.P.##26N#81:09E#","Pun.##31:19N#75:34E#","##24:08N#88:42E#",
"T.N.##12:35N#78:33E#","U.P.##26:09N#79:20E#","##21:56N#87:30E#",
"Kar.##16:17N#76:29E#","Bih.##26:23N#85:44E#","U.P.##27:29N#78:18E#","Ori.##21:48N#87:14E#",
"Mah.##21:01N#75:39E#","Mah.##21:01N#76:35E#","Mah.##19:50N#75:58E#","Raj.##25:21N#72:43E#",
"W.B.##26:30N#88:50E#","W.B.##26:30N#88:59E#","Kar.##12:35N#75:20E#","T.N.#Chennai#13:03N#80:16E#",
"Del.#Delhi#28:40N#77:14E#","##22:51N#88:08E#","W.B.##23:04N#87:59E#",
"Bih.##25:19N#86:30E#","Guj.#Ahmedabad#23N#72:35E#","##22:42N#86:35E#",
"Raj.##27:14N#72:30E#","Guj.##22N#72:50E#","##22N#85:25E#","Bih.##24:45N#86:54E#","A.P.##18:17N#79:30E#",
"Tel.#Hyderabad#17:21N#78:28E#","Del.#Delhi#28:34N#77:17E#","##21:54N#70:01E#",
"Kar.##16:31N#75:21E#","Mah.##18:44N#75:24E#",
"A.P.##14:51N#78:21E#","J&K.##32:42N#74:52E#","Guj.##22:28N#70:06E#",
"Mah.##20:47N#75:52E#","##24:57N#86:14E#","U.P.##31:01N#78:27E#",
"##22:56N#88:12E#","Jha.##22:47N#86:12E#","U.P.##25:50N#82:08E#",
"Jha.##23:58N#86:49E#","##21:57N#86:14E#","Bih.##24:55N#86:13E#",
"M.P.##23:10N#80:02E#","##23:44N#87:02E#","##22:43N#88:16E#",
"M.P.##23:40N#81:50E#","Del.#Delhi#28:37N#77:06E#","Pun.##31:36N#75:03E#",
"A.P.##17:44N#79:10E#","U.P.##25:32N#82:18E#","H.P.##31:37N#78:26E#",
"##22:45N#88:04E#","W.B.##24:28N#88:08E#","J&K.##33:46N#77E#",
"Del.#Delhi#28:35N#77:15E#","Chh.##22:02N#82:33E#","Mah.##18:16N#72:59E#",
"##21:52N#87:56E#","##21:54N#87:23E#","##26:10N#83:18E#","U.P.##29:20N#77:50E#",
"Raj.#Jaipur#26:55N#75:51E#","Del.#Delhi#28:40N#77:07E#","Raj.#Jaipur#26:54N#75:50E#",
"Tel.#Hyderabad#17:22N#78:29E#","Kar.##18:01N#77:32E#","M.P.##23:40N#75:10E#",
"Bih.##24:04N#83:38E#","Raj.##26:52N#75:08E#","Nag.##25:32N#94:07E#",
"Raj.##12:40N#78:40E#","Ass.##28:02N#94:10E#","Kar.#Bangalore#12:53N#77:34E#",
"M.P.##26:03N#77:41E#","##23:38N#86:04E#","Bih.##24:25N#87:03E#",
"Guj.##22:25N#73:21E#","U.P.##27:38N#82:32E#","##18:56N#73:01E#",
"Guj.##22:04N#71:19E#","Chh.##22:52N#84:14E#","Bih.##24:32N#86:39E#",
"##18:54N#72:59E#","M.P.##24:29N#80:30E#","Raj.##25:49N#72:18E#",
"Del.#Delhi#28:33N#77:18E#","##29:17N#78:49E#","U.P.##25:48N#80:82E#",
"##25:17N#81:48E#","U.P.##27:15N#78:38E#","Raj.##27:43N#73:52E#",
"J&K.##32:29N#75:27E#","U.P.##26:54N#78:54E#","Raj.##24:50N#72:32E#",
"M.P.##25N#79:03E#","Guj.##20:51N#71:27E#","Mah.##17:01N#75:20E#",
"U.P.##25:49N#81:47E#","W.B.#Calcutta#22:31N#88:21E#","##20:10N#85:42E#",
"##23:06N#88:05E#","U.P.##29:16N#77:24E#","##28:44N#77:21E#",
"U.P.##25:44N#82:41E#","Kar.#Bangalore#12:55N#77:31E#","M.P.##24:35N#74:57E#",
"Del.#Delhi#28:41N#77:12E#","T.N.#Chennai#13:07N#80:13E#","U.P.##31:51N#76:22E#",
"U.P.##29:56N#78:06E#","M.P.##21:57N#76:30E#","Del.#Delhi#28:40N#77:06E#",
"Mah.##19:56N#73:19E#","Kar.#Bangalore#12:56N#77:36E#","Kar.#Bangalore#13N#77:36E#",
"##11:13N#79:22E#","W.B.##26:45N#89:40E#","Kar.#Bangalore#13:02N#77:41E#",
"Meg.##25:04N#92:05E#","Bih.##26:36N#86:08E#","W.B.##22:10N#88:21E#",
"##22:11N#88:25E#","##23:03N#87:27E#","Kar.#Bangalore#12:59N#77:33E#",
"##35:42N#77:03E#","T.N.#Chennai#13:08N#80:18E#","T.N.#Chennai#13:08N#80:17E#",
"Kar.#Bangalore#12:58N#77:40E#","Del.#Delhi#28:35N#77:16E#","Kar.#Bangalore#13N#77:38E#",
"Mah.#Mumbai#18:56N#72:50E#","Mah.#Mumbai#18:54N#72:49E#","Mah.#Mumbai#18:56N#72:49E#",
"##22:53N#88:08E#","Guj.##21:42N#70:40E#","Guj.##21:43N#70:42E#",
"Mah.##18:15N#75:14E#","U.P.##28:08N#77:33E#","Ass.##27:15N#95:26E#",
"Ori.##18:52N#82:38E#","##18:51N#82:41E#","M.P.##25:45N#74:38E#",
"M.P.##22:44N#74:37E#","M.P.##24:40N#77:08E#","##23:22N#86:54E#",
"##26:45N#89:40E#","Bih.##24:46N#86:22E#","U.P.##28:16N#77:40E#","Raj.##28:5N#75:30E#",
"Har.##28:36N#76:42E#","Raj.##27:48N#73:04E#","Raj.##24:36N#76:09E#",
"W.B.##23:21N#85:58E#","##23:06N#74:09E#","Bih.##24:28N#85:30E#",
"Raj.##24:33N#76:10E#","Del.#Delhi#28:39N#77:12E#","Bih.##26:16N#86:17E#","##22:46N#88:18E#","U.P.##25:27N#78:34E#",
"M.P.##23:36N#75:46E#","Del.#Delhi#28:35N#77:09E#","W.B.##22:27N#86:59E#",
"Bih.##23:45N#86:24E#","Del.#Delhi#28:44N#77:12E#","##22:10N#86:38E#",
"Ori.##21:56N#84:04E#","Del.#Delhi#28:40N#77:16E#","##22:37N#87:55E#",
"##22:49N#86:37E#","U.P.##26:33N#79:44E#","U.P.##29:31N#77:13E#",
"Guj.##23:29N#71:39E#","##23:21N#71:43E#","##22:25N#85:47E#","Raj.##27:14N#76:11E#",
"M.P.##25:33N#77:29E#","Har.##27:47N#77E#","Raj.#Jaipur#26:53N#75:47E#","Guj.##23:10N#71:58E#",
"Raj.##28:05N#75:30E#","U.P.##25:26N#81:54E#","M.P.##24:20N#82:17E#","Ass.##28:58N#94:58E#",
"M.P.#Shivpuri#25:39N#78:21E#","M.P.#Rewa#24:23N#81:14E#",
"U.P.##25:48N#79:24E#","Raj.##27:50N#75:58E#",
"Har.##29:19N#76:22E#","Mah.##19:38N#76:40E#","Del.#Delhi#28:33N#77:12E#","U.P.##26:10N#83:18E#",
"M.P.##22:27N#74:34E#","Ori.##22:08N#85:22E#","Guj.#Ahmedabad#23:01N#72:31E#",
"Raj.##26:18N#73:08E#","Guj.##22:42N#70:18E#","Del.#Delhi#28:34N#77:17E#","Kar.##14:31N#76:22E#"
,"Bih.##26:23N#87:16E#","Ass.##26:14N#90:35E#","H.P.##31:51N#76:47E#","Kar.#Bangalore#12:58N#77:38E#",
"Del.#Delhi#28:34N#77:17E#","Del.#Delhi#28:44N#77:16E#","Kar.#Bangalore#12:55N#77:37E#","##22:27N#88:18E#",
"T.N.##12:34N#78:35E#","Ori.##20:52N#82:33E#","Del.#Delhi#28:35N#77:13E#",
"M.P.##26:21N#77:48E#","W.B.#Calcutta#22:35N#88:21E#","Bih.##24:48N#87:33E#","Ass.##26:45N#94:12E#",
"Bih.##24:22N#84:47E#","U.P.##30:34N#79:34E#","W.B.##21:59N#86:04E#","Ass.##25:26N#92:14E#",
"M.P.##23:42N#83:29E#","H.P.##31:05N#77:40E#","##17:30N#82:12E#","##19:56N#86:02E#",
"Guj.#Ahmedabad#22:59N#72:32E#","Mah.#Mumbai#19:06N#72:50E#","##29:08N#76:25E#","Pun.##31:18N#75:40E#","Pun.##31:19N#75:34E#","##18:17N#79:30E#",
"Ori.##19:50N#83E#","Guj.##21:32N#70:32E#","##31:01N#77:11E#","Mah.##19:15N#73:58E#",
"##31:06N#77:07E#","H.P.##31:53N#76:22E#",
"Del.#Delhi#28:42N#77:18E#","Raj.#Jaipur#26:55N#75:49E#","Del.#Delhi#28:42N#77:17E#",
"Del.#Delhi#28:42N#77:18E#"};
		}
	}
    }
}
