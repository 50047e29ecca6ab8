/*
 * Builds the built-in list of Indian places whose names begin with L, and merges it with places
 * added from a file into the shared GlobalCityVar lists. InitializeCityInArray fills two parallel
 * arrays, a name array and a detail-string array, but only when handed the expected key.
 * CopyCityInData must run after that call: it clears the target lists, reads any added rows, and
 * walks both sources in step. It writes each place's name and details at the same index of two
 * lists and sets a code on the target. Each detail string holds four '#'-terminated fields:
 * region, district, latitude and longitude.
 */
namespace CityDB {
    using System;
    using System.Runtime.CompilerServices;
    using System.Data;
    /// <summary>
    /// Holds the L-section of the place data and copies it, merged with added places, into a
    /// GlobalCityVar instance.
    /// </summary>
    public class CityIndiaL {
        /// <summary>
        /// Place names in ascending order, with repeats allowed; the merge in CopyCityInData relies
        /// on this order to place added names among them.
        /// </summary>
        private string[] cityNames;
        /// <summary>
        /// Detail strings matched by index to cityNames, so cityDetails[i] describes cityNames[i];
        /// CopyCityInData reads one entry per name, so this array must be at least as long as
        /// cityNames.
        /// </summary>
        private string[] cityDetails;

        /// <summary>
        /// Fills both arrays from the literals below, but only when the argument matches the
        /// constant checked next; it must succeed before CopyCityInData is called.
        /// </summary>
        public void InitializeCityInArray(int Lmt1) {
            // Any other argument returns at once and leaves both arrays as they were, which is
            // null on a fresh instance, so a later CopyCityInData would throw on cityNames.Length.
            if (Lmt1 != 15026574) {
                return;
            }
            // Names are listed in ascending order, and some repeat (for example "Laheria Sarai"
            // and "Lucknow" twice, "Lalganj" three times), each repeat keeping its own entry in
            // cityDetails.
            cityNames = new string[] {
                "L Colony",
                "Labpur",
                "Lachen",
                "Lachhmangarh",
                "Lachmangarh",
                "Lachung",
                "Ladania",
                "Laddakh",
                "Ladhuria",
                "Ladhurka",
                "Ladnun",
                "Lado Sarai",
                "Ladu Mount",
                "Ladwa",
                "Lady Amptinll Nurse Instt.",
                "Lady Wellington Nurs. Home",
                "Lagaragawan",
                "Laggere",
                "Lagucha",
                "Lahar",
                "Lahara",
                "Laharibo",
                "Laharpur",
                "Lahchurghat",
                "Laheria Sarai",
                "Laheria Sarai",
                "Lahir",
                "Lahri Colony",
                "Lai",
                "Laichanpur",
                "Laimkuri",
                "Lajpat Nagar",
                "Laju",
                "Lajwanti Garden",
                "Lakadiya",
                "Lakdi Ka Pul",
                "Lake Town",
                "Lakh",
                "Lakha",
                "Lakheri",
                "Lakhimpur",
                "Lakhimpur(North)",
                "Lakhipur",
                "Lakhisarai",
                "Lakhmeswar",
                "Lakhna",
                "Lakhnadon",
                "Lakhnauti",
                "Lakhpat",
                "Lakhsetipet",
                "Lakhtar",
                "Lakhuara",
                "Lakhuti",
                "Laksandra",
                "Laksar",
                "Lakshamannath",
                "Lakshmanpur",
                "Lakshmeshwar",
                "Lakshmi Bai Nagar",
                "Lakshmi Nagar",
                "Lakshmi Narayan Society",
                "Lakshmikantapur",
                "Lakshminarayana Temple",
                "Lakshminarayanpuri",
                "Lakshmipura",
                "Lakshmipura",
                "Lakshmisagar",
                "Lal Bagh",
                "Lal Bahadur Nagar",
                "Lal Bahadur Stadium",
                "Lal Bazar",
                "Lal Darwaja",
                "Lal Dhang",
                "Lal Masjid",
                "Lal Quila",
                "Lala Ghat",
                "Lala Gudi",
                "Lalam",
                "Lalauli",
                "Lalbairo",
                "Lalbara",
                "Lalganj",
                "Lalganj",
                "Lalganj",
                "Lalgarh",
                "Lalgopalganj",
                "Lalgudi",
                "Lalitpur",
                "Lalkua",
                "Lalkuan",
                "Lalpur",
                "Lalpura",
                "Lalsot",
                "Lambhua",
                "Lambi",
                "Lamta",
                "Landour",
                "Langting",
                "Lanji",
                "Lanka La Pass",
                "Lanka Ransar",
                "Lansdowne",
                "Lapchaura",
                "Lar",
                "Larji",
                "Laruri",
                "Lashkar",
                "Laswari",
                "Latehar",
                "Lathi",
                "Lathi",
                "Latho",
                "Latur",
                "Laukaha",
                "Laukahi",
                "Laungowal",
                "Lauri",
                "Lauriya",
                "Lavara",
                "Lawa",
                "Lawan",
                "Lawrence Road Ind Area",
                "Laxmi Garden",
                "Laxmi Nagar",
                "Laxmi Super Bazar",
                "Lebong",
                "Ledo",
                "Leh",
                "Lehra",
                "Lehra Gaga",
                "Lekhu Nagar",
                "Lepakshi",
                "Lephori",
                "Liakzun",
                "LIC Colony",
                "Likhi",
                "Likma",
                "Liluah",
                "Limbda",
                "Limbdi",
                "Lingagiri",
                "Lingampeth",
                "Lingaparthi",
                "Lingapur",
                "Lingarajapuram",
                "Linsugur",
                "Lisket",
                "Litipara",
                "Lobang",
                "Lodhesuli",
                "Lodhi Colony",
                "Lodhika",
                "Lodhikeda",
                "Lodi Road Complex",
                "Lodrani",
                "Logai",
                "Lohardaga",
                "Loharu",
                "Lohawt",
                "Lohba",
                "Lohia Marti Seva Sadan",
                "Lohian",
                "Lohra",
                "Lohria",
                "Lok Vihar",
                "Lokapur",
                "Lokar",
                "Lokbar",
                "Lokhandwala Complex",
                "Lokmanya Tilak Nagar",
                "Lonar",
                "Lonawale",
                "Londa",
                "Loni",
                "Losar",
                "Lotus Nagar",
                "Lowada",
                "Lower Parel",
                "Luckeesarai",
                "Lucknow",
                "Lucknow",
                "Ludhiana",
                "Lugasi",
                "Lugu Hill",
                "Lukwasa",
                "Lumding",
                "Lunavada",
                "Lundra",
                "Lungleh",
                "Luni",
                "Lunkaransar",
                "Lunkha",
                "Lusa"
            };
            // Each entry is "region#district#latitude#longitude#" with latitude and longitude as
            // degrees:minutes plus a hemisphere letter. For example, "Raj.#Alwar#27:20N#76:51E#"
            // gives region "Raj.", district "Alwar", 27°20'N and 76°51'E. Either of the first two
            // fields may be empty, as in "##23:50N#87:49E#", and minutes may be left out, as in
            // "34N".
            cityDetails = new string[] {
                "Guj.#Ahmedabad#23:01N#72:33E#",
                "##23:50N#87:49E#",
                "Sik.##27:46N#88:36E#",
                "Raj.##27:49N#75:02E#",
                "Raj.#Alwar#27:20N#76:51E#",
                "Sik.##27:42N#88:48E#",
                "Bih.##26:37N#86:20E#",
                "J&K.##34N#77:15E#",
                "##25:04N#78:51E#",
                "##23:22N#86:32E#",
                "Raj.##27:36N#74:26E#",
                "Del.#Delhi#28:31N#77:12E#",
                "Ass.##27:55N#93:44E#",
                "Har.##30N#77:02E#",
                "T.N.#Chennai#13:03N#80:15E#",
                "T.N.#Chennai#13:03N#80:15E#",
                "M.P.##24:26N#80:48E#",
                "Kar.#Bangalore#13:01N#77:31E#",
                "##27:49N#80:49E#",
                "M.P.##26:12N#78:56E#",
                "##21:21N#85:18E#",
                "Raj.##23:56N#75:52E#",
                "U.P.##27:43N#80:54E#",
                "U.P.##25:21N#79:16E#",
                "##26:07N#85:54E#",
                "Bih.#Darbhanga#26:7N#85:54E#",
                "Mah.##19:25N#80:48E#",
                "Del.#Delhi#28:40N#77:17E#",
                "Bih.##25:31N#84:48E#",
                "Ori.##21:12N#86:42E#",
                "Ass.##27:42N#95:01E#",
                "Del.#Delhi#28:35N#77:15E#",
                "Ass.##26:55N#95:36E#",
                "Del.#Delhi#28:37N#77:07E#",
                "##23:22N#70:39E#",
                "Tel.#Hyderabad#17:23N#78:27E#",
                "W.B.#Calcutta#22:36N#88:25E#",
                "Raj.##29:32N#73:20E#",
                "Raj.##26:09N#70:54E#",
                "##25:40N#76:10E#",
                "U.P.##27:57N#80:47E#",
                "Ass.##27:14N#94:15E#",
                "##26:02N#90:18E#",
                "##25:12N#86:06E#",
                "##15:10N#75:16E#",
                "U.P.##26:39N#79:09E#",
                "M.P.##22:34N#79:38E#",
                "U.P.##29:48N#77:12E#",
                "Guj.##23:49N#68:54E#",
                "A.P.##18:57N#79:06E#",
                "Guj.##22:53N#70:53E#",
                "Bih.##26:46N#84:58E#",
                "Nag.##26:16N#94:19E#",
                "Kar.#Bangalore#12:56N#77:36E#",
                "U.P.##29:48N#77:32E#",
                "##21:51N#87:13E#",
                "##22:38N#88:16E#",
                "Kar.##15:08N#75:28E#",
                "Del.#Delhi#28:22N#77:13E#",
                "Raj.#Jaipur#26:55N#75:48E#",
                "Guj.#Ahmedabad#22:59N#72:37E#",
                "W.B.##22:05N#88:19E#",
                "Tel.#Hyderabad#17:25N#78:29E#",
                "Raj.#Jaipur#26:54N#75:52E#",
                "A.P.##18:23N#82:28E#",
                "Kar.#Bangalore#12:59N#77:38E#",
                "##22:55N#87:01E#",
                "Kar.#Bangalore#12:57N#77:35E#",
                "Kar.#Bangalore#13:05N#77:39E#",
                "Tel.#Hyderabad#17:23N#78:28E#",
                "W.B.#Calcutta#22:38N#88:20E#",
                "Guj.#Ahmedabad#23:01N#72:35E#",
                "U.P.##29:50N#78:19E#",
                "Tel.#Hyderabad#17:22N#78:25E#",
                "Del.#Delhi#28:40N#77:14E#",
                "Ass.##24:34N#92:35E#",
                "Tel.#Hyderabad#17:25N#78:29E#",
                "Ker.##9:42N#76:46E#",
                "U.P.##25:49N#80:33E#",
                "Bih.##24:53N#86:32E#",
                "M.P.##21:58N#80:08E#",
                "Bih.##25:52N#82:10E#",
                "U.P.#Mirzapur#25:01N#82:21E#",
                "U.P.#Rai Barielly#26:10N#80:58E#",
                "##22:35N#87:03E#",
                "##25:39N#81:37E#",
                "T.N.##10:52N#78:52E#",
                "U.P.##24:42N#78:24E#",
                "U.P.##29:04N#79:31E#",
                "Del.#Delhi#28:30N#77:17E#",
                "##22:12N#69:58E#",
                "U.P.##25:51N#80:03E#",
                "Raj.##26:31N#76:22E#",
                "U.P.##26:08N#82:14E#",
                "Pun.##30:03N#74:35E#",
                "M.P.##22:06N#80:10E#",
                "U.P.##30:27N#78:06E#",
                "Ass.##25:28N#93:10E#",
                "M.P.##21:30N#80:36E#",
                "##34:27N#79:32E#",
                "Pun.##28:27N#73:48E#",
                "U.P.##29:49N#78:42E#",
                "M.P.##24:56N#77:10E#",
                "U.P.##26:11N#83:57E#",
                "H.P.##31:43N#77:13E#",
                "##25:44N#94:29E#",
                "M.P.##26:12N#78:08E#",
                "Raj.##27:32N#76:50E#",
                "##23:45N#84:30E#",
                "Raj.##26:59N#71:37E#",
                "Guj.##21:45N#71:28E#",
                "J&K.##33:42N#77:43E#",
                "Mah.##18:24N#76:34E#",
                "Bih.##26:33N#86:28E#",
                "Bih.##26:28N#86:33E#",
                "##30:13N#75:41E#",
                "M.P.##25:09N#80E#",
                "Bih.#Nandangarh#26:59N#84:24E#",
                "Mah.##18N#76:23E#",
                "Raj.##26:20N#75:38E#",
                "M.P.##21:40N#82:27E#",
                "Del.#Delhi#28:42N#77:09E#",
                "Del.#Delhi#28:44N#77:18E#",
                "Del.#Delhi#28:39N#77:17E#",
                "Tel.#Hyderabad#17:23N#78:28E#",
                "W.B.##27:03N#88:25E#",
                "##27:18N#95:42E#",
                "J&K.##34:09N#77:35E#",
                "Bih.##26:09N#86:07E#",
                "##29:55N#75:49E#",
                "Del.#Delhi#28:41N#77:10E#",
                "Tel.#Hyderabad#17:22N#78:28E#",
                "Nag.##25:35N#94:40E#",
                "J&K.##34:35N#77:40E#",
                "Mah.#Mumbai#19:15N#72:50E#",
                "##28:8N#77:14E#",
                "M.P.##20:12N#82:02E#",
                "##22:35N#88:23E#",
                "Guj.##21:49N#71:43E#",
                "Guj.##22:36N#72E#",
                "##16:53N#79:53E#",
                "A.P.##18:13N#78:05E#",
                "A.P.##17:20N#82:11E#",
                "A.P.##19:03N#78:08E#",
                "Kar.#Bangalore#13:01N#77:38E#",
                "Kar.##16:11N#76:33E#",
                "U.P.##29:48N#79:10E#",
                "##24:42N#87:37E#",
                "Ass.##25:29N#92:39E#",
                "##22:19N#87:03E#",
                "Del.#Delhi#28:35N#77:13E#",
                "Guj.##22:05N#70:41E#",
                "M.P.##21:35N#78:56E#",
                "Del.#Delhi#28:26N#77:14E#",
                "Guj.##23:52N#70:40E#",
                "Bih.##24:56N#87:35E#",
                "Jha.##23:27N#84:42E#",
                "Har.##28:28N#75:50E#",
                "Raj.##26:57N#72:30E#",
                "U.P.##30:03N#79:17E#",
                "W.B.#Calcutta#22:35N#88:22E#",
                "##31:10N#75:11E#",
                "U.P.##25:29N#80:58E#",
                "Pun.##23:46N#74:12E#",
                "Del.#Delhi#28:42N#77:08E#",
                "Kar.##16:09N#75:25E#",
                "##30:55N#81:08E#",
                "U.P.##30:50N#77:57E#",
                "Mah.#Mumbai#19:08N#72:50E#",
                "Mah.#Mumbai#19:06N#72:53E#",
                "Mah.##19:59N#76:38E#",
                "Mah.##18:45N#73:27E#",
                "Kar.##15:38N#74:32E#",
                "##28:45N#77:17E#",
                "H.P.##32:25N#77:50E#",
                "Mah.#Mumbai#19:05N#72:56E#",
                "##22:27N#87:37E#",
                "Mah.#Mumbai#19N#72:49E#",
                "Bih.##25:11N#86:05E#",
                "U.P.##26:50N#80:54E#",
                "U.P.##26:50N#80:54E#",
                "Pun.##30:56N#75:52E#",
                "##25:06N#79:35E#",
                "##23:46N#85:40E#",
                "##25:07N#77:36E#",
                "Ass.##25:46N#93:10E#",
                "Guj.##23:08N#73:37E#",
                "J&K.##33:07N#75:10E#",
                "Miz.##22:55N#92:49E#",
                "Raj.##26:02N#73:09E#",
                "Raj.##28:32N#73:50E#",
                "Raj.##28:42N#72:56E#",
                "U.P.##24:56N#82:49E#"
            };
        }

        /// <summary>
        /// Rebuilds GCity.GlobalCityName and GCity.GlobalCityData as two parallel lists. Every
        /// branch below adds to both lists together, so index k of one always matches index k of
        /// the other. The built-in names keep their order, and when the added rows are in ascending
        /// Place order, each one lands before the first built-in name that sorts above it.
        /// </summary>
        public void CopyCityInData(ref GlobalCityVar GCity) {
            // Both lists are emptied first, so calling this again replaces the previous contents
            // instead of appending to them.
            GCity.GlobalCityName.Clear();
            GCity.GlobalCityData.Clear();
            // Starting from an empty table means Rows.Count is zero when no file is read, so both
            // merge loops skip and the output is just the built-in arrays in order.
            DataTable addedCities = new DataTable();
            // Added places are read only when the static CityFileExists flag is set on
            // GlobalCityVar.
            if (GlobalCityVar.CityFileExists) {
                NewAdditionOnCity addition = new NewAdditionOnCity();
                // Requests the added rows for "Ind." and "L"; the table must have Place, Code,
                // district, Latitude and Longitude columns, because the loops below index them by
                // those names.
                addedCities = addition.GetDataFromFile("Ind.", "L");
            }
            // Cursor into the added rows that carries over between built-in names, so a row
            // already written is not written again on a later pass.
            int nextRow = 0;
            // Outer walk over the built-in names; each iteration first writes any pending added
            // rows that sort before the current name, then the name itself.
            for (int i = 0; i < cityNames.Length; i++) {
                // The inner loop starts at the cursor and runs to the end of the table on every
                // outer step, testing each remaining row against the current built-in name.
                for (int row = nextRow; row < addedCities.Rows.Count; row++) {
                    // String.CompareTo compares using the current culture, and only a strictly
                    // greater built-in name lets the row in. For example, an added "Lucknow" ties
                    // with both built-in "Lucknow" entries (result 0), so it is held back. It is
                    // written when the next name, "Ludhiana", compares greater, which puts it
                    // after both built-in copies.
                    if (cityNames[i].CompareTo(addedCities.Rows[row]["Place"].ToString()) > 0) {
                        GCity.GlobalCityName.Add(addedCities.Rows[row]["Place"].ToString());
                        // The added row is flattened into the same "field#field#field#field#"
                        // layout as the built-in details, with the Code column in the first slot
                        // where built-in entries keep the region.
                        GCity.GlobalCityData.Add(
                            addedCities.Rows[row]["Code"].ToString() + "#" +
                            addedCities.Rows[row]["district"].ToString() + "#" +
                            addedCities.Rows[row]["Latitude"].ToString() + "#" +
                            addedCities.Rows[row]["Longitude"].ToString() + "#");
                        // Moving the cursor forward marks this row as written, so later outer
                        // iterations start past it.
                        nextRow++;
                    }
                }
                // The built-in name and its matching detail string are added after any added rows
                // that sort before it, keeping both lists aligned.
                GCity.GlobalCityName.Add(cityNames[i]);
                GCity.GlobalCityData.Add(cityDetails[i]);
            }
            // Added places that sort after the last built-in name are written at the end.
            for (int row = nextRow; row < addedCities.Rows.Count; row++) {
                GCity.GlobalCityName.Add(addedCities.Rows[row]["Place"].ToString());
                // This uses the same four-field layout as the in-loop insert, so entries from
                // either source can be split the same way.
                GCity.GlobalCityData.Add(
                    addedCities.Rows[row]["Code"].ToString() + "#" +
                    addedCities.Rows[row]["district"].ToString() + "#" +
                    addedCities.Rows[row]["Latitude"].ToString() + "#" +
                    addedCities.Rows[row]["Longitude"].ToString() + "#");
            }
            // The code is assigned after both lists are complete, on every call that gets this
            // far, whether or not any added rows were found.
            GCity.gCode = "l";
        }
    }
}
