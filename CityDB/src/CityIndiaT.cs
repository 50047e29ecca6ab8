/*
 * Supplies the built-in place names beginning with "T" and their data strings, and merges them
 * with rows read from an external file into two shared lists. InitializeCityInArray must run first
 * with the expected argument, because CopyCityInData reads both arrays. CopyCityInData clears the
 * lists on GCity, then walks the built-in names in order. Before each name it inserts every
 * unmerged file row whose Place sorts before that name, and it appends any remaining rows at the
 * end. GlobalCityName and GlobalCityData are filled in step, so index i of one always matches
 * index i of the other, and gCode is set once the lists are complete.
 */
using System;
using System.Data;

namespace CityDB
{
    /// <summary>
    /// Holds the built-in place names beginning with "T" and their matching data strings. cityNames and
    /// cityData are parallel arrays, so entry i of one always belongs with entry i of the other.
    /// </summary>
    public class CityIndiaT
    {
        /// <summary>
        /// Place names in ascending order. The list keeps repeated names such as "Tala" and "Tanda"
        /// as separate entries, because each one has its own data string at the same index in cityData.
        /// </summary>
        string[] cityNames;
        /// <summary>
        /// Data strings in the same order as cityNames, each holding four "#"-terminated fields. An
        /// unknown field stays empty, which leaves two separators side by side: "##16:50N#81:30E#"
        /// has neither of the first two fields, while "A.P.##14:55N#77:59E#" has only the second
        /// one empty. Latitude and longitude are kept as text such as "13:05N" or "21N", and are
        /// never parsed here.
        /// </summary>
        string[] cityData;

        /// <summary>
        /// Fills both arrays only when Lmt1 equals the single value tested below. Any other value
        /// returns without touching either field, so on a fresh instance they stay null. Each
        /// successful call assigns new arrays, replacing the ones from an earlier call.
        /// </summary>
        public void InitializeCityInArray(int Lmt1)
        {
            // The unlock check must pass before CopyCityInData runs. Otherwise cityNames is still null
            // there, and reading cityNames.Length throws a NullReferenceException.
            if (Lmt1 == 15026574)
            {
                // Any name added, removed or reordered here needs the same change at the same
                // index in cityData. Otherwise every later name gets paired with the wrong data.
                cityNames = new string[]{
                "T T C Bus Depo.","T T D C","Tadepalligudem","Tadpatri",
                "Tadwale","Tagore Garden","Tagore Garden","Taiabpur",
                "Taimur Nagar","Taipudia","Tajobum","Tajpur",
                "Takal","Takapalle","Takhat-E-Shahi","Takhatpur",
                "Taki","Takipur","Takkar Bapa Nagar","Takpa Shirl Mount",
                "Tal Lah","Tala","Tala","Talaja",
                "Talala","Talap","Talbahat","Talband",
                "Talcher","Taldangra","Talegaon","Talegaon",
                "Talen","Talgram","Talguppa","Taliganja",
                "Talihari","Talikota","Taliparamba","Taloda",
                "Taloje Budrukh","Talong","Talpada","Talsa",
                "Talsana","Taltala","Talwandi Bhai","Tamar",
                "Tambaram","Tamkuhi","Tamkuhi","Tamluk",
                "Tamma","Tamna","Tanakpur","Tanda",
                "Tanda","Tanda","Tanda Urmar","Tandaurmar",
                "Tandawara","Tandi","Tandiala","Tandor Karim Nagar",
                "Tandur Hyd.","Tangala","Tangasseri","Tangi",
                "Tangla","Tangmarg","Tangra","Tangtse",
                "Tangu La Pass","Tankhala","Tankse","Tankse",
                "Tanot River","Tantipara","Tantpur River","Tanuku",
                "Tanur","Tapa","Tapal","Tapasi",
                "Tappal","Tara","Tara","Tara Apartments",
                "Tarabganj","Tarabhai Hall","Tarahuwan","Tarai",
                "Taraia","Tarakeswar","Taramani","Taranagar",
                "Taranagar","Taranga Hill","Tarangambadi","Taraporewala Aquarium",
                "Tarapur","Tarapur","Taratala","Taratanr",
                "Tardah","Tardehi","Targa","Tarikere",
                "Tariyod","Tarn Taran","Tarna","Tasgaon",
                "Tata Theatre","Tatarpur","Taunsa","Tavarekere",
                "Tawang","Taxpur","Teen Darwaja","Teen Murti Bhawan",
                "Teghra","Teharka","Tehatu","Tehri",
                "Tehri Garhwal","Tehta","Tejpal Auditorium","Tejpur",
                "Teju","Tekari","Tekkali","Tekmal",
                "Tela","Telkel Ghat","Tellar","Tellicherry",
                "Telwabazar","Tenali","Tendukheda","Tengra",
                "Tenkasi","Tentra","Tentulia","Teonthar",
                "Teraht","Terakanambi","Teram Kangri","Teramangiri",
                "Terdal","Terhagachh","Terwara","Tesgaon",
                "Tetaria","Tetrawan","Tevaram","Teynampet",
                "Tezan","Tezpur","Tezu","Thagaon",
                "Thai Dat","Thair","Thakkar Bapu Nagar","Thakur Complex",
                "Thakurdwar","Thakurdwara","Thakurdwari","Thakurpukur",
                "Thakurtola","Thakurvadi","Thana","Thana Bhawan",
                "Thana Gazi River","Thana Kasba","Thanagaon","Thandla",
                "Thane","Thaneshar","Thangra","Thanikudi",
                "Thanjavur","Thanlon","Thara","Tharad",
                "Tharet","Thargram","Thari Sonaraj","Tharoch",
                "Thathankappam","Thati Katur","Thattan Kolam","The Big Mosque",
                "The Corporation Campus","The Island","The Marsna","Theagaraya Nagar",
                "Thekma","Then","Theog","Theosophical Hqrs. Estate",
                "Theosophy Hall","Thilak Nagar","Thimmenahalli","Thirumangalam",
                "Thiruppunithura","Thiruvananthapuram","Thiru-Vi-Ka Nagar","Thkman",
                "Thodhunter Nagar","Thomas Town","Thondhe","Thoubal",
                "Thousand  Lights","Three Jain Idols","Thuthbari","Thyagaraja Nagar",
                "Thyagarajanagar","Thyappanahalli","Tibi River","Tibri",
                "Tighara Reservoir","Tighri","Tigiria","Tihar Jail",
                "Tijara","Tikaitnagar","Tikamgarh","Tikarpara Dam",
                "Tiklapara","Tiklik","Tikse","Tikuiya",
                "Tikulia","Tilaiya","Tilak Nagar","Tilak Nagar",
                "Tilak Nagar","Tilak Vihar","Tilaunia River","Tilhar",
                "Tilonia","Tiluria","Timarpur","Timberyard Layout",
                "Timli","Timrani","Timurni Muafi","Tinali",
                "Tindis","Tindivanam","Tindlu","Tindumal",
                "Tindwari","Tinpahar","Tinsukia","Tiptur",
                "Tirap","Tiretta","Tiri","Tirikuvlai",
                "Tirikuvlai","Tirodi","Tirthapalli","Tirtol",
                "Tirtol","Tiruchirappalli","Tiruchendur","Tiruchengodu",
                "Tirukkalukkunram","Tirukkoyilur","Tirumangalam","Tirumayam",
                "Tirunelvelli","Tirupati","Tirupattur","Tirupattur",
                "Tirupparangunram","Tiruppattur","Tiruppur","Tirur",
                "Tiruthurapundi","Tiruttani","Tirutturaippundi","Tiruvalla",
                "Tiruvallur","Tiruvallur","Tiruvanmiyur","Tiruvannamalai",
                "Tiruvettipuram","Tiruvotrivur","Tiruvottiyur","Tiruvuru",
                "Tirwa","Tisatyanvilai","Titabar","Titagarh",
                "Tithwal","Titilagarh","Titron","Tiuni",
                "Tivari","To Baruipur","Toda","Toda Bhim River",
                "Toda Rai Singh","Todgarh River","Tohana","TollGati",
                "Tolly Gunge","Tondhre","Tondi","Tondiarpet",
                "Tonk","Tonwada","Top Khand",
                "Topchanchi","Tori","Tori Fatehpur","Tosham",
                "Totanala","Town Hall","Tranquebar","Travancore",
                "Tribeni","Tribeniganj","Trichendur","Trichur",
                "Triloknath","Trilokpuri","Trinagar","Triplicane",
                "Tripolia Gate","Tripti Co-op Super Bazar","Tripunittura","Trisul Mount",
                "Triuni","Trivandrum","Trombay","Troop Bazar",
                "Trust Puram","Tsokr","Tsunthang","Tudaram",
                "Tuensang","Tufanganj","Tughlakabad","Tulasi Mount",
                "Tulieng","Tuljapur","Tulsi Nagar","Tulsi Nagar",
                "Tulsihata","Tulsipur","Tulsipur","Tulung La Pass",
                "Tumain","Tumbal","Tumkur","Tumsar",
                "Tumudibandh","Tuna","Tundi","Tundla",
                "Tungabhadra Dam","Tuni","Tura","Turaiyur",
                "Turambhe","Turavanur","Turkauliya","Turki Kharar",
                "Turtipar","Turuvanur","Tuticorin"
            };

                // Entry i describes cityNames[i]. Each string ends with "#", which is the same shape
                // CopyCityInData builds for the rows read from the file.
                cityData = new string[]{"T.N.#Chennai#13:05N#80:17E#","T.N.#Chennai#13:02N#80:16E#","##16:50N#81:30E#","A.P.##14:55N#77:59E#",
            "Mah.##18:26N#76:10E#","Mah.#Mumbai#19:08N#72:56E#","Del.#Delhi#28:39N#77:07E#",
            "Bih.##26:22N#88:13E#","Del.#Delhi#28:35N#77:16E#","Ass.##27:41N#94:25E#","Ass.##28:22N#96:34E#","Bih.##25:51N#85:41E#",
            "M.P.##21:43N#76:32E#","A.P.##15:55N#79:16E#","Raj.#Jaipur#26:55N#75:50E#","M.P.##22:02N#81:55E#",
            "##22:36N#88:55E#","##24:19N#87:58E#","Del.#Delhi#28:40N#77:11E#","Ass.##28:10N#92:52E#",
            "##22:19N#87:18E#","##23:43N#81:02E#","W.B.#Calcutta#22:37N#88:23E#",
            "Guj.##21:20N#72:08E#","Guj.#Junagarh#21N#70:39E#",
            "Ass.##27:43N#95:34E#","U.P.##25:02N#78:26E#","##22:01N#86:21E#","Ori.##21N#85:18E#","W.B.##23:02N#87:06E#",
            "Mah.#Wardha#20:20N#78:10E#","Mah.#Poona#18:41N#74:14E#","M.P.##23:32N#76:48E#",
            "U.P.##27:03N#79:40E#","Kar.##14:12N#74:50E#","W.B.#Calcutta#22:30N#88:22E#",
            "Bih.##25:05N#87:44E#","Kar.##16:31N#76:20E#","Kar.##12:03N#75:21E#",
            "Mah.##21:32N#74:11E#","##19:05N#73:05E#","Ass.##27:31N#92:56E#","Ori.##21:10N#83:22E#",
            "##22:49N#88:33E#","Ori.##22:20N#84:05E#","W.B.#Calcutta#22:33N#88:19E#","##30:51N#74:56E#",
            "##23:02N#85:40E#","##12:55N#80:07E#","U.P.##26:42N#84:11E#","U.P.##26:41N#84:11E#",
            "W.B.##22:19N#88E#","##25:11N#93:42E#","##23:15N#86:21E#","U.P.##29:04N#80:06E#","U.P.#Rampur#28:58N#78:57E#",
            "U.P.#Faizabad#26:33N#82:39E#","H.P.##31:35N#76:54E#",
            "Pun.##31:38N#75:44E#","Pun.##31:40N#75:49E#","M.P.##19:20N#81:12E#","H.P.##32:32N#77E#",
            "Pun.##31:32N#75:06E#","A.P.##19:10N#79:22E#","A.P.##17:17N#77:33E#","##26:40N#91:57E#",
            "Kar.##8:54N#76:35E#","##19:56N#85:24E#","Ass.##26:40N#92E#","##34:02N#74:26E#",
            "W.B.#Calcutta#22:33N#88:23E#","##34:02N#78:11E#","##28:55N#94:09E#","Guj.##21:58N#72:50E#",
            "J&K.##34:03N#78:13E#","J&K.##34:01N#80:08E#","Raj.##27:44N#70:17E#",
            "##23:54N#87:22E#","U.P.##26:51N#77:29E#","A.P.##16:48N#81:45E#","Ker.##10:59N#75:52E#",
            "##30:19N#75:21E#","Mah.##21:29N#75:05E#","##23:40N#87:08E#","U.P.##28:02N#77:34E#",
            "Mah.#Mumbai#19:06N#72:49E#","Guj.##24N#71:51E#","Del.#Delhi#28:32N#77:15E#",
            "U.P.##26:57N#81:59E#","Mah.#Mumbai#18:56N#72:50E#","U.P.##25:12N#80:54E#","M.P.##24:38N#77:56E#",
            "##26:05N#84:53E#","##22:54N#88:02E#","T.N.#Chennai#12:59N#80:15E#","Raj.##28:40N#75:06E#",
            "Raj.##28:41N#75:5E#","Guj.##24N#72:43E#","T.N.##11:04N#79:50E#","Mah.#Mumbai#18:57N#72:49E#",
            "Mah.##19:52N#72:42E#","Bih.##25:05N#86:39E#","W.B.#Calcutta#22:30N#88:19E#","##23:58N#86:29E#",
            "##22:27N#88:31E#","M.P.##23:18N#79:22E#","##22:27N#84:40E#","Kar.##13:43N#75:49E#",
            "Ker.##11:42N#75:57E#","##31:27N#74:55E#","H.P.##30:48N#77:27E#","Mah.##17:04N#74:41E#",
            "Mah.#Mumbai#18:56N#72:49E#","Del.#Delhi#28:39N#77:07E#","Bih.##24:57N#85:09E#",
            "Kar.#Bangalore#12:55N#77:37E#","Ass.##27:34N#91:54E#","Ass.##26:37N#92:58E#",
            "Guj.#Ahmedabad#23:01N#72:35E#","Del.#Delhi#28:36N#77:12E#",
            "Bih.##25:31N#85:57E#","M.P.##25:18N#78:54E#","Bih.##23:43N#88:32E#","Utr.##30:21N#78:29E#",
            "Utr.##30:21N#78:29E#","##25:07N#85E#","Mah.#Mumbai#18:58N#72:49E#","Ass.##26:37N#92:50E#","Aru.##27:55N#96:11E#",
            "Bih.##24:57N#84:50E#","A.P.##18:37N#84:15E#","A.P.##17:59N#78:02E#","##28:44N#77:20E#",
            "W.B.#Calcutta#22:35N#88:21E#","T.N.##12:25N#79:33E#","Ker.##11:45N#75:32E#",
            "Bih.##24:42N#86:33E#","A.P.##16:13N#80:42E#","M.P.##23:08N#78:55E#",
            "##22:48N#88:32E#","T.N.##8:58N#77:22E#","M.P.##26:12N#77:18E#","##22:50N#88:28E#","M.P.##25N#81:38E#",
            "##25:02N#80:30E#","Kar.##11:50N#76:44E#","J&K.##35:42N#77:03E#",
            "J&K.##35:45N#78E#","##16:30N#75:03E#",
            "Bih.##26:24N#87:41E#","Guj.##24:02N#71:43E#","##17:02N#74:36E#",
            "Bih.##26:24N#85:12E#","Bih.##25:08N#85:34E#","T.N.##9:55N#77:18E#","T.N.#Chennai#13:02N#80:15E#",
            "U.P.##29:59N#80:08E#","Ass.##26:38N#92:49E#","Ass.##27:54N#96:10E#","M.P.##23:10N#82:20E#",
            "J&K.##35:15N#79:30E#","Mah.##18:22N#76:14E#","Guj.#Ahmedabad#23:02N#72:39E#",
            "Mah.#Mumbai#19:13N#72:51E#","Mah.#Mumbai#18:58N#72:49E#","U.P.##29:12N#78:52E#","##22:34N#88:28E#",
            "##22:28N#88:19E#","M.P.##21:40N#81:01E#","##18:54N#73:04E#","Mah.##19:14N#73:02E#","U.P.##29:35N#77:25E#",
            "Raj.##27:23N#76:18E#","Raj.##25:13N#77:20E#","U.P.##27:28N#81:15E#","M.P.##23N#74:38E#",
            "Mah.#Mumbai#19:12N#72:58E#","Har.##29:59N#76:49E#",
            "J&K.##33:14N#78:55E#","Ker.##9:32N#77:18E#","T.N.##10:46N#79:09E#","Man.##24:18N#93:17E#","Guj.##24N#71:51E#",
            "Guj.##24:26N#71:44E#","M.P.##26:01N#78:39E#","W.B.##22:26N#87E#",
            "Bih.##24:24N#86:54E#","H.P.##30:59N#77:42E#","T.N.#Chennai#13:07N#80:12E#","U.P.##30:36N#78:40E#","T.N.#Chennai#13:06N#80:16E#",
            "T.N.#Chennai#13:04N#80:16E#","T.N.#Chennai#13:05N#80:15E#","T.N.#Chennai#13:04N#80:17E#","T.N.#Chennai#13:03N#80:17E#","T.N.#Chennai#13:02N#80:14E#",
            "U.P.##25:53N#82:57E#","##32:26N#75:44E#","H.P.##31:07N#77:21E#",
            "T.N.#Chennai#13N#80:16E#","Mah.#Mumbai#19:05N#72:49E#",
            "Kar.#Bangalore#12:55N#77:36E#","Kar.#Bangalore#12:59N#77:32E#","T.N.#Chennai#13:05N#80:12E#","##9:56N#76:21E#",
            "Ker.##08:48N#76:95E#","T.N.#Chennai#13:06N#80:15E#",
            "##25:53N#82:57E#","T.N.#Chennai#13:01N#80:14E#","Kar.#Bangalore#13:01N#77:38E#",
            "J&K.##33:32N#77E#","Man.##24:35N#94E#","T.N.#Chennai#13:03N#80:15E#",
            "Mah.#Mumbai#19:14N#72:52E#","U.P.##27:26N#83:42E#","T.N.#Chennai#13:02N#80:15E#",
            "Kar.#Bangalore#12:55N#77:34E#","Kar.#Bangalore#12:55N#77:35E#",
            "Raj.##29:23N#74:16E#","Har.##29:06N#77:03E#","##26:14N#77:59E#","Del.#Delhi#28:31N#77:14E#","Ori.##20:28N#85:34E#",
            "Del.#Delhi#28:37N#77:06E#",
            "Raj.##27:56N#76:55E#","U.P.##26:57N#81:31E#","M.P.##24:44N#78:50E#",
            "Ori.##20:32N#84:56E#","W.B.#Calcutta#22:36N#88:20E#","H.P.##31:22N#77:43E#",
            "J&K.##34:01N#77:44E#","##24:20N#85:38E#","Bih.##26:57N#84:33E#","Bih.##24:20N#85:38E#",
            "Mah.#Mumbai#19:05N#72:54E#","Del.#Delhi#28:39N#77:06E#","Raj.#Jaipur#26:56N#75:50E#",
            "Del.#Delhi#28:39N#77:06E#","##26:38N#74:58E#","U.P.##27:59N#79:44E#",
            "Raj.##26:38N#74:58E#","W.B.##23:34N#86:59E#","Del.#Delhi#28:43N#77:13E#","Kar.#Bangalore#12:57N#77:32E#",
            "U.P.##30:22N#77:43E#","##22:22N#77:13E#","M.P.##22:22N#77:13E#","Ass.##28:05N#97E#",
            "##21:35N#86:44E#","T.N.##12:15N#79:41E#","Kar.#Bangalore#13:05N#77:34E#","Ker.##11:50N#75:58E#",
            "U.P.##25:37N#80:32E#","##25N#87:43E#","Ass.##27:28N#95:20E#","Kar.##13:16N#76:29E#",
            "Ass.##27:16N#95:46E#","W.B.#Calcutta#22:34N#88:22E#",
            "J&K.##33:40N#80:02E#","##11:59N#79:13E#","##11:59N#79:13E#","M.P.##21:41N#79:42E#",
            "Kar.##13:41N#75:10E#","##20:17N#86:22E#","Ori.##20:17N#86:22E#",
            "T.N.##10:49N#78:41E#","T.N.##8:29N#78:07E#","T.N.##11:23N#77:56E#","##12:37N#80:04E#",
            "T.N.##11:59N#79:13E#","T.N.##9:50N#78:10E#","T.N.##10:15N#78:46E#",
            "T.N.##8:45N#77:43E#","A.P.##13:39N#79:25E#","T.N.##10:07N#78:39E#","T.N.##12:29N#78:34E#",
            "##9:53N#78:05E#","##10:08N#78:37E#","T.N.##11:05N#77:20E#","##10:54N#75:55E#",
            "##10:31N#79:39E#","A.P.##13:12N#79:35E#","T.N.##10:32N#79:39E#","Ker.##9:23N#76:34E#","T.N.##10:45N#79:48E#",
            "T.N.##13:07N#79:54E#","T.N.#Chennai#12:59N#80:15E#","T.N.##12:15N#79:05E#","T.N.##12:40N#79:33E#","##12:41N#79:32E#",
            "##13:09N#80:18E#","A.P.##17:06N#80:38E#",
            "U.P.##26:58N#79:49E#","T.N.##8:20N#77:53E#","Ass.##26:36N#94:12E#","W.B.##22:44N#88:24E#","J&K.##34:24N#73:47E#",
            "Ori.##20:18N#83:11E#","U.P.##29:40N#77:20E#","U.P.##30:57N#77:51E#",
            "Raj.##26:34N#72:56E#","W.B.#Calcutta#22:28N#88:23E#","Raj.##26N#75:28E#",
            "Raj.##26:52N#76:49E#","Raj.##26:01N#75:35E#","Raj.##25:38N#73:58E#","Har.##29:41N#75:58E#","T.N.#Chennai#13:09N#80:18E#",
            "W.B.#Calcutta#22:29N#88:21E#","##19:05N#73:08E#","T.N.##9:44N#79E#",
            "T.N.#Chennai#13:08N#80:17E#","Raj.##26:10N#75:50E#","##18:01N#75:52E#",
            "Raj.#Jaipur#26:54N#75:50E#","##23:54N#86:12E#","Bih.##23:44N#84:48E#",
            "M.P.##25:27N#79:06E#","Har.##28:56N#75:58E#","##22:05N#87:40E#",
            "Mah.#Mumbai#18:56N#72:50E#","##11:04N#79:50E#","Ker.##9N#77E#","##22:59N#88:24E#",
            "Bih.##26:09N#86:53E#","T.N.##8:30N#78:11E#","Ker.##10:32N#76:14E#","H.P.##32:42N#76:41E#",
            "Del.#Delhi#28:38N#77:18E#","Del.#Delhi#28:41N#77:10E#","T.N.#Chennai#13:03N#80:16E#","Raj.#Jaipur#26:54N#75:50E#","Tel.#Hyderabad#17:25N#78:29E#",
            "Ker.##9:56N#76:21E#","U.P.##30:19N#79:48E#","##30:56N#77:51E#",
            "Ker.##8:30N#76:57E#","Mah.##19:01N#72:58E#","Tel.#Hyderabad#17:22N#78:29E#","T.N.#Chennai#13:03N#80:13E#",
            "J&K.##33:20N#78E#","Sik.##27:38N#88:35E#","A.P.##18:51N#79:30E#","Nag.##26:16N#94:45E#","##26:19N#89:40E#",
            "Del.#Delhi#28:31N#77:16E#","M.P.##18:42N#82:04E#","Ass.##27:39N#96:18E#",
            "Mah.##18:03N#76:10E#","Del.#Delhi#28:41N#77:10E#","Raj.#Jaipur#26:52N#75:49E#",
            "W.B.##25:27N#87:54E#","U.P.##27:32N#82:24E#","Bih.##25:22N#87:03E#",
            "##27:49N#92:16E#","##24:29N#77:43E#","T.N.##11:53N#78:36E#","Kar.##13:21N#77:05E#","Mah.##21:24N#79:48E#",
            "Ori.##19:59N#83:46E#","Guj.##22:59N#70:04E#","Bih.##23:58N#86:25E#",
            "U.P.##27:13N#78:14E#","Kar.##15N#75:50E#","A.P.##17:21N#82:33E#","Meg.##25:32N#90:14E#",
            "T.N.##11:13N#78:35E#","##19:04N#73:01E#","##14:27N#76:26E#","Bih.##26:36N#84:49E#",
            "Bih.##26:19N#85:21E#","##26:10N#83:54E#","Kar.##14:27N#76:26E#","T.N.##8:48N#78:10E#"};

            }
        }

        /// <summary>
        /// Rebuilds GCity's two lists as one merged, ordered sequence of names and data strings.
        /// Built-in entries come from the arrays, and added entries come from the file when
        /// GlobalCityVar.CityFileExists is set. The merge only interleaves correctly when the file
        /// rows are already in ascending Place order under the same comparison used below. Nothing
        /// here sorts them.
        /// </summary>
        public void CopyCityInData(ref GlobalCityVar GCity)
        {
            // Both lists are cleared first, so a repeated call rebuilds them rather than appending
            // a second copy of every entry.
            GCity.GlobalCityName.Clear();
            // The data list is cleared together with the name list so that the two start at the
            // same length. Later steps rely on that alignment by index.
            GCity.GlobalCityData.Clear();
            // An empty DataTable has zero rows. When there is no file, both row loops below
            // therefore run zero times, and the result is just the built-in arrays in their own
            // order.
            DataTable dt1 = new DataTable();
            // The file is read only when this static flag is set. Otherwise dt1 stays the empty
            // table created above.
            if (GlobalCityVar.CityFileExists)
            {
                // The helper is created only on this branch, so nothing is read from disk when the
                // file flag is off.
                NewAdditionOnCity Nac1 = new NewAdditionOnCity();
                // The returned table replaces the empty one. It must have a Place column as well
                // as the four columns read when building data strings, because every row access
                // below indexes columns by those names.
                dt1 = Nac1.GetDataFromFile("Ind.", "T");
            }
            // IndOn is the index of the first file row not yet copied into the lists. It only
            // moves forward, so no row is added twice.
            int IndOn = 0;
            // The loop bound comes from cityNames, but the same iC indexes cityData. cityData must
            // therefore have at least as many entries as cityNames, or an IndexOutOfRangeException
            // is thrown partway through, after the lists have already been partly filled.
            for (int iC = 0; iC < cityNames.Length; iC++)
            {
                // This scans the unmerged rows from IndOn onward for each built-in name. When the
                // rows are sorted, the matching ones form a run at the start of that range, and
                // every row after the run fails the test.
                for (int i1 = IndOn; i1 < dt1.Rows.Count; i1++)
                {
                    // string.CompareTo uses a culture-sensitive comparison with the current
                    // culture, so the merged order follows that culture's rules rather than
                    // ordinal character codes. A file row goes first only when the built-in name
                    // compares strictly greater. For example, when "Tadepalligudem" is reached and
                    // "Tadepalli" is the next unmerged row, the longer name with the same prefix
                    // compares greater, so the row is added just before it. A row whose Place
                    // equals a built-in name gives 0, so it goes after that built-in entry
                    // instead.
                    if (cityNames[iC].CompareTo(dt1.Rows[i1]["Place"].ToString()) > 0)
                    {
                        // The file's Place becomes the name, and the data string is built at the
                        // same position in the other list. This keeps the two lists aligned by
                        // index.
                        GCity.GlobalCityName.Add(dt1.Rows[i1]["Place"].ToString());
                        // This builds the same "state#district#latitude#longitude#" layout as the
                        // cityData strings, so consumers can split both kinds of entry the same way.
                        // The column names Code, district, Latitude and Longitude must exist in
                        // the returned table, or the row indexer throws.
                        GCity.GlobalCityData.Add(dt1.Rows[i1]["Code"].ToString() + "#" + dt1.Rows[i1]["district"].ToString() + "#" + dt1.Rows[i1]["Latitude"].ToString() + "#" + dt1.Rows[i1]["Longitude"].ToString() + "#");
                        // Advancing IndOn once per added row lets later passes and the final loop
                        // skip rows already copied. This keeps every row once only as long as the
                        // added rows sit in a contiguous run starting at IndOn, which is what
                        // sorted input gives.
                        IndOn++;
                    }
                }
                // The built-in name is added only after every file row that sorts before it, which
                // keeps the merged list in ascending order.
                GCity.GlobalCityName.Add(cityNames[iC]);
                // The data string at the same index as the name is added right after it, so the
                // two lists grow together and stay aligned.
                GCity.GlobalCityData.Add(cityData[iC]);
            }
            // Any file rows that sort after the last built-in name are added at the end.
            for (int i1 = IndOn; i1 < dt1.Rows.Count; i1++)
            {
                // These rows compare at or after the last built-in name. For example, "Tuticorin"
                // compared with a row "Tuzla" is less than zero, because 't' comes before 'z' at
                // the third character. So "Tuzla" is never added inside the loop and ends up here.
                // With no file, or when every row was merged earlier, this loop does nothing.
                GCity.GlobalCityName.Add(dt1.Rows[i1]["Place"].ToString());
                // This builds the same "#"-separated data string as the insertion inside the loop,
                // so entries added at the tail look exactly like entries merged earlier.
                GCity.GlobalCityData.Add(dt1.Rows[i1]["Code"].ToString() + "#" + dt1.Rows[i1]["district"].ToString() + "#" + dt1.Rows[i1]["Latitude"].ToString() + "#" + dt1.Rows[i1]["Longitude"].ToString() + "#");
            }
            // This is set only after both lists are complete. The method has no exception
            // handling, so if an earlier step throws, gCode keeps its previous value while the
            // lists may be left partly filled.
            GCity.gCode = "t";
        }
    }
}
