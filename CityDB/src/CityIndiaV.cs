/*
 * Supplies the built-in places starting with V, each name paired by index with a
 * code#district#latitude#longitude# string, and copies them into the GlobalCityVar name and data
 * lists. InitializeCityInArray must be called first with the expected value, because
 * CopyCityInData reads both arrays. CopyCityInData clears the shared lists. If
 * GlobalCityVar.CityFileExists is set, it also takes extra rows for "Ind." and "V" from
 * NewAdditionOnCity and slots each one in ahead of the first built-in name that sorts after it.
 * Any rows left over are added at the end, and gCode is set to "v".
 */
namespace CityDB
{
    using System;
    using System.Data;
    using System.Resources;
    using System.Data.SQLite;
    public class CityIndiaV
    {
        /// <summary>
        /// Place names in ascending order by the list's own order; each index pairs with the same
        /// index in cityData.
        /// </summary>
        string[] cityNames;
        /// <summary>
        /// Location strings in the form code#district#latitude#longitude#; some carry a city name
        /// in the second field, such as "T.N.#Chennai#13:06N#80:17E#" for V Nagar, while others
        /// leave it empty, as in "Mah.##19:40N#73:11E#" for Vada.
        /// </summary>
        string[] cityData;
        /// <summary>
        /// Fills cityNames and cityData only when Lmt1 equals the expected value; otherwise both stay null and a
        /// later CopyCityInData call throws a NullReferenceException.
        /// </summary>
        public void InitializeCityInArray(int Lmt1)
        {
            if (Lmt1 == 15026574)
			{
                // The order follows culture-sensitive comparison, the same kind CompareTo uses in
                // CopyCityInData: "VOC Nagar" sits after "Vizianagaram", where an ordinal
                // comparison would put it before "Vada". Repeated names such as "Vijayawada" are
                // separate entries, each with its own data string.
                cityNames = new string[]{"V Nagar", "Vada", "Vadapalani", "Vadarpalya", "Vadi", "Vadnagar", "Vadodara", "Vagra", "Vaidik Ashram", 
                "Vaijapur", "Vaikam", "Vairowal", "Vaishali Enclave", "Vaishnav Devi", "Vaiyalikaval", "Vaiyampatti", "Vajpur", "Vakaner", 
                "Vaklan", "Vakola", "Vala Ull", "Valap", "Valdavur", "Valha", "Vallabhipur", "Vallikodu", "Valluvar Kottam", "Valmiki Nagar", 
                "Valparai", "Valpoy", "Valsad", "Vandavasi", "Vanganahalli", "Vaniyambadi", "Vannarpet", "Vansada", "Vanthali", "Varahi", 
                "Varanasi", "Vardannapet", "Vardhman Nagar", "Varindavan", "Varkallai", "Varttirayirupu", "Vasai", "Vasana", "Vasant Kunj", 
                "Vasant Vihar", "Vasantha Nagar", "Vasar", "Vashi", "Vashisht Park", "Vashudha Enclave", "Vastrapur", "Vathar", "Vattalkundu", 
                "Vav", "Vayalpad", "Vayalpao", "Vayittiri", "Vayusenabad", "Vedaranniyam", "Vedasandur", "Veer Nagar", "Veer Savarkar Smriti Kandr", 
                "Vehar", "Vejalpur", "Velachcheri", "Velachha", "Velankanni Church", "Velapada", "Veldurti", "Vellore", "Velpura", "Vemalwada", 
                "Vempalle", "Vengurla", "Venkanteshwara Mandir", "Venkatagiri", "Venkatagiri Kota", "Venkatapalem", "Venkatapura", 
                "Venkatapuram", "Venukonda", "Vepery", "Veraval", "Vesava", "Vetapalemu", "Vettaikkeranpudur", "Viajaya Health Centre", 
                "Vibhutipura Extn.", "Victoria & Albert Museum", "Victoria Layout", "Victoria Memorial", "Victoria Memorial Home", "Victoria Terminus", 
                "Vidhyadhar Ka Bagh", "Vidhyadhar Nagar", "Vidisha", "Vidya Nagari Campus", "Vidyaranyapura", "Vidyasagar Setu", "Vidyut Saudha", 
                "View Point", "Vijapur", "Vijay Ghat", "Vijay Nagar", "Vijaya Nagar", "Vijayadurg", "Vijayanagar", "Vijayanagar Colony", 
                "Vijayanagram", "Vijayapati", "Vijayapuri", "Vijayawada", "Vijayawada", "Vikarabad", "Vikas Kunj", 
		        "Vikasnagar", "Vikaspuri", "Vikhroli", "Vikramasingapuram", "Vilattikulam", "Vilayankod", "Vile Parle", 
		        "Villivakkam", "Villupuram", "Vimananagar", "Vindhyachal", "Vinjhan", 
                "Vinoba Basti", "Vinobapuri", "Vinod Nagar", "Vinukonda", "Vipam Sarabhai Inst.Campus", 
		        "Viramgam", "Virarajendrapet", "Virat Nagar", "Viravanallur", "Virdel", "Virdhunagar", "Virpur", "Virudunagar", 
		        "Virugambakkam", "Visapur", "Visavadar", "Vishakha Enclave", "Vishakhapatnam", "Vishala", 
                "Vishalgarh", "Vishnu Garden", "Vishwas Nagar", "Visnagar", "Vissannapeta", "Visveswarapuram", "Viswema", "Vita", "Vivek Nagar", 
                "Vivek Vihar", "Vivekanand Nagar", "Vivekananda Bridge", "Vizagapatam", "Vizianagaram", "VOC Nagar", "Vontimitta", "Vorjing Mt", 
                "Vriddhachalam", "Vrindavan", "Vuyyuru", "Vyara", "Vyasarpadi"};
				
                // The declared size of 171 must equal the number of entries listed, or the code
                // does not compile; every entry must stay in the same position as its name in cityNames.
                cityData = new string[171] {"T.N.#Chennai#13:06N#80:17E#", "Mah.##19:40N#73:11E#", "T.N.#Chennai#13:03N#80:13E#", "Kar.#Bangalore#13:01N#77:32E#", "##18:56N#73:06E#", 
                "Guj.##23:48N#72:40E#", "Guj.##22:19N#73:14E#", "Guj.##21:46N#72:48E#", "Tel.#Hyderabad#17:25N#78:28E#", "Mah.##19:58N#74:46E#", 
                "Ker.##9:46N#76:24E#", "Pun.##31:22N#75:10E#", "Del.#Delhi#28:43N#77:08E#", "J&K.##33N#74:59E#", "Kar.#Bangalore#13N#77:34E#", 
                "##10:33N#78:19E#", "Guj.##21:21N#73:43E#", "##22:35N#71E#", "##19:07N#73:06E#", "Mah.#Mumbai#19:05N#72:51E#", 
                "##19:02N#73:07E#", "##19:03N#73:08E#", "T.N.##12:01N#79:44E#", "Mah.##18:15N#74:13E#", "Guj.##20:52N#71:58E#", 
                "Ker.##9:13N#76:50E#", "T.N.#Chennai#13:03N#80:14E#", "Kar.#Bangalore#12:57N#77:33E#", "T.N.##10:19N#76:58E#", "Mah.##15:32N#74:05E#", 
                "Guj.##20:40N#72:55E#", "##12:30N#79:37E#", "Kar.#Bangalore#12:54N#77:39E#", "T.N.##12:43N#78:37E#", "Kar.#Bangalore#12:57N#77:38E#", 
                "Guj.##20:47N#73:25E#", "##21:29N#70:20E#", "Guj.##23:48N#71:29E#", "U.P.##25:20N#83E#", "A.P.##17:47N#79:34E#", 
                "Del.#Delhi#28:41N#77:11E#", "U.P.##27:28N#77:41E#", "##8:40N#76:50E#", "T.N.##9:38N#77:37E#", "Mah.##19:21N#72:48E#", 
                "Guj.#Ahmedabad#23N#72:33E#", "Del.#Delhi#28:32N#77:10E#", "Del.#Delhi#28:34N#77:10E#", "Kar.#Bangalore#13N#77:36E#", "##19:11N#73:09E#", 
                "##19:04N#72:59E#", "Del.#Delhi#28:37N#77:06E#", "Del.#Delhi#28:42N#77:09E#", "Guj.#Ahmedabad#23:02N#72:31E#", "Mah.##17:56N#74:14E#", 
                "##10:10N#77:46E#", "Guj.##24:22N#71:32E#", "A.P.##13:38N#78:37E#", "A.P.##13:38N#78:40E#", "Ker.##11:31N#76:02E#", 
                "Del.#Delhi#28:31N#77:15E#", "T.N.##10:22N#79:51E#", "T.N.##10:33N#77:58E#", "Del.#Delhi#28:42N#77:11E#", "Mah.#Mumbai#19:02N#72:50E#", 
                "##19:11N#72:53E#", "Guj.#Ahmedabad#23N#72:31E#", "T.N.#Chennai#12:59N#80:13E#", "Guj.##21:26N#73:06E#", "T.N.#Chennai#12:59N#80:16E#", 
                "##18:59N#73:04E#", "A.P.##15:35N#77:55E#", "T.N.##12:56N#79:09E#", "A.P.##16:53N#81:38E#", "A.P.##18:30N#78:53E#", 
                "A.P.##14:20N#78:26E#", "Mah.##15:53N#73:41E#", "Tel.#Hyderabad#17:21N#78:31E#", "A.P.##13:59N#79:35E#", "A.P.##13N#78:34E#", 
                "Ori.##18:05N#81:40E#", "Kar.#Bangalore#12:55N#77:39E#", "A.P.##18:19N#80:34E#", "A.P.##16:04N#79:47E#", "T.N.#Chennai#13:05N#80:16E#", 
                "Guj.##20:53N#70:28E#", "Mah.#Mumbai#19:09N#72:48E#", "A.P.##15:47N#80:19E#", "##10:34N#76:56E#", "T.N.#Chennai#13:03N#80:13E#", 
                "Kar.#Bangalore#12:58N#77:42E#", "Mah.#Mumbai#18:59N#72:50E#", "Kar.#Bangalore#12:58N#77:37E#", "W.B.#Calcutta#22:38N#88:25E#", "Tel.#Hyderabad#17:21N#78:32E#", 
                "Mah.#Mumbai#18:57N#72:50E#", "Raj.#Jaipur#26:55N#75:52E#", "Raj.#Jaipur#26:51N#75:49E#", "M.P.##23:30N#77:50E#", "Mah.#Mumbai#19:05N#72:51E#", 
                "Kar.#Bangalore#13:05N#77:33E#", "W.B.#Calcutta#22:33N#88:20E#", "Tel.#Hyderabad#17:24N#78:27E#", "Tel.#Hyderabad#17:24N#78:28E#", "Guj.##23:34N#72:45E#", 
                "Del.#Delhi#28:40N#77:15E#", "Del.#Delhi#28:42N#77:12E#", "Kar.#Bangalore#12:58N#77:32E#", "##16:34N#73:22E#", "##15:20N#76:30E#", 
                "Mah.#Mumbai#19:07N#72:52E#", "A.P.##18:07N#83:25E#", "T.N.##8:12N#77:45E#", "##16:52N#79:35E#", "A.P.##15:14N#76:28E#", 
                "A.P.##16:34N#80:40E#", "A.P.##17:20N#77:54E#", "Del.#Delhi#28:45N#77:18E#", "U.P.##30:26N#77:43E#", "Del.#Delhi#28:39N#77:05E#", 
                "Mah.#Mumbai#19:07N#72:56E#", "##8:43N#77:24E#", "T.N.##9:10N#78:11E#", "T.N.##8:17N#77:13E#", "Mah.#Mumbai#19:06N#72:51E#", 
                "T.N.#Chennai#13:06N#80:13E#", "T.N.##11:56N#79:29E#", "Kar.#Bangalore#12:58N#77:40E#", "U.P.##25:10N#82:30E#", "Guj.##23:04N#69:02E#", 
                "Raj.#Jaipur#26:57N#75:48E#", "Del.#Delhi#28:34N#77:15E#", "Del.#Delhi#28:38N#77:18E#", "A.P.##16:04N#79:45E#", "T.N.#Chennai#12:59N#80:15E#", 
                "Guj.##23:08N#72:04E#", "Kar.##12:12N#75:46E#", "Guj.#Ahmedabad#23:01N#72:38E#", "##8:42N#77:31E#", "Mah.##21:20N#74:44E#", 
                "##9:35N#77:57E#", "Guj.##21:51N#70:46E#", "T.N.##9:36N#77:58E#", "T.N.#Chennai#13:03N#80:11E#", "Mah.##18:53N#74:42E#", 
                "Guj.##21:22N#70:52E#", "Del.#Delhi#28:43N#77:09E#", "A.P.##17:42N#83:24E#", "Guj.#Ahmedabad#22:59N#72:32E#", "Mah.##16:55N#73:46E#", 
                "Del.#Delhi#28:39N#77:06E#", "Del.#Delhi#28:41N#77:17E#", "Guj.##23:41N#72:36E#", "A.P.##16:58N#80:50E#", "Kar.#Bangalore#12:57N#77:35E#", 
                "Nag.##25:34N#94:10E#", "Mah.##17:17N#74:33E#", "Kar.#Bangalore#12:57N#77:38E#", "Raj.#Jaipur#26:56N#75:47E#", "Del.#Delhi#28:41N#77:10E#", 
                "W.B.#Calcutta#22:39N#88:22E#", "##17:42N#83:18E#", "A.P.##18:07N#83:25E#", "T.N.#Chennai#13:02N#80:15E#", "A.P.##14:24N#79E#", 
                "Ass.##28:19N#94:20E#", "T.N.##11:33N#79:20E#", "U.P.##27:35N#77:42E#", "A.P.##16:23N#80:51E#", "Guj.##21:09N#73:28E#", 
                "T.N.#Chennai#13:07N#80:16E#"};
			}
        }

        /// <summary>
        /// Needs a prior InitializeCityInArray call that filled the arrays. It builds one combined
        /// list in which file rows appear among the built-in names according to CompareTo, and
        /// touches nothing but GCity's two lists and gCode.
        /// </summary>
        public void CopyCityInData(ref GlobalCityVar GCity)
        {
            // Both lists start empty so no entries from another letter remain; from here on each
            // step adds to both lists together, keeping their indexes aligned.
            GCity.GlobalCityName.Clear();
            GCity.GlobalCityData.Clear();
            
            // Stays an empty table with no rows unless the file flag is set, in which case the
            // loops over file rows do nothing and the output is exactly the 171 built-in entries.
            DataTable dt = new DataTable();
            if(GlobalCityVar.CityFileExists)
            {
                 NewAdditionOnCity dbo = new NewAdditionOnCity();
                 // The returned table is read below through its Place, Code, district, Latitude
                 // and Longitude columns.
                 dt = dbo.GetDataFromFile("Ind.","V");
            }
            // j is the number of file rows placed so far; the inner loop starts from it and the
            // tail loop resumes from it.
            int j = 0;
            for (int i = 0; i < cityNames.Length; i++)
            {
                // Each pass rescans from j, so a row not yet placed is offered again to every
                // later built-in name.
                for(int k = j; k < dt.Rows.Count; k++)
                {
                    // Worked case: a file row "Vadakara" is not placed before "Vada", since "Vada"
                    // sorts first. At "Vadapalani", the letter p sorts after k, so the result is
                    // positive, "Vadakara" is added just ahead of it, and j goes from 0 to 1.
                    if (cityNames[i].CompareTo(dt.Rows[k]["Place"].ToString()) > 0)
                    {
                        GCity.GlobalCityName.Add(dt.Rows[k]["Place"].ToString());
                        // Joins the row's fields into the same "code#district#latitude#longitude#"
                        // form as the cityData entries, so every string in the data list can be read the
                        // same way.
                        GCity.GlobalCityData.Add(dt.Rows[k]["Code"].ToString() + "#" + dt.Rows[k]["district"].ToString() + "#" + dt.Rows[k]["Latitude"].ToString() + "#" + dt.Rows[k]["Longitude"].ToString() + "#");
                        // Advancing j stops the placed row from being offered to later names or
                        // added again in the tail loop.
                        j += 1;                        
                    }   
                }
                // The built-in entry follows any file rows placed before it, and its data comes
                // from the same index in cityData.
                GCity.GlobalCityName.Add(cityNames[i]);
                GCity.GlobalCityData.Add(cityData[i]);
            }
            // File rows that sort after the last built-in name go in at the end.
            for (int k = j; k < dt.Rows.Count; k++)
            {
                // With no file rows, j stays 0 and this loop, like the inner one, adds nothing.
                GCity.GlobalCityName.Add(dt.Rows[k]["Place"].ToString());
                GCity.GlobalCityData.Add(dt.Rows[k]["Code"].ToString() + "#" + dt.Rows[k]["district"].ToString() + "#" + dt.Rows[k]["Latitude"].ToString() + "#" + dt.Rows[k]["Longitude"].ToString() + "#");
            }
            // Marks the loaded list with lowercase "v", matching the "V" passed to
            // GetDataFromFile.
            GCity.gCode = "v";
        }
    }
}
