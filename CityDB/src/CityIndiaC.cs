/*
 * Builds a combined, name-ordered list of place names and their location records by merging a
 * built-in set of names beginning with "C" with extra rows that may come from a user file.
 * InitializeCityInArray must run first, with the one argument value it accepts, because it is the
 * only code that fills the two parallel arrays. CopyCityInData then clears the caller's lists in
 * GlobalCityVar and walks the built-in names in order. Before each built-in name it inserts any
 * user rows that sort ahead of it, and it appends leftover rows at the end. Every record uses the
 * same four '#'-terminated fields, whichever source it comes from.
 */
using System;
using System.Data;
using System.Data.SQLite;

namespace CityDB
{
    /// <summary>
    /// Holds the built-in "C" names and their records, and merges them with user-supplied rows into
    /// a GlobalCityVar. An instance is only usable after a successful InitializeCityInArray call;
    /// before that both arrays are null.
    /// </summary>
    public class CityIndiaC
    {
        /// <summary>
        /// Built-in place names, read in array order by the merge. Duplicates such as "Chakia" or
        /// "Chanda" are kept as separate entries, each with its own record.
        /// </summary>
        private string[] CityArray;
        /// <summary>
        /// Record for the name at the same index in CityArray, written as
        /// code#district#latitude#longitude# with a trailing '#'. The code and district fields may
        /// be empty, as in "##10:17N#79:52E#". Latitude and longitude are degrees with optional
        /// :minutes plus a hemisphere letter, for example "13:02N" or "13N".
        /// </summary>
        private string[] CityData;

        /// <summary>
        /// Fills CityArray and CityData from literals, but only when Lmt1 equals the one accepted
        /// value. For any other value the method returns early and leaves both arrays unset. A
        /// later CopyCityInData call would then fail with a NullReferenceException on
        /// CityArray.Length.
        /// </summary>
        public void InitializeCityInArray(int Lmt1)
        {
            // The guard sits before both assignments, so the arrays are either filled together or
            // not at all. CityArray is never set without CityData.
            if (Lmt1 != 15026574) 
                return;
            // Order matters here: CopyCityInData compares each user row against these names in
            // sequence, and the entry at index i pairs with CityData[i].
            CityArray = new string[] {
                "C I T Campus", "C I T Nagar", "C J Hall", "C L R I Campus", "C S I R Campus", "Calcutta", "Calcutta Maidan", 
                "Calicut", "Calimere Point", "Cambay", "Cannanore", "Canning Port", "Canvery Falls", "Cape Comorin", "Captainganj", 
                "Cardmom", "Cassimbazar", "Castle Rock", "Cawnpore", "CGO Complex", "Chaainpur", "Chabi", "Chabua", "Chachapar", 
                "Chachora", "Chachrauli", "Chachynt", "Chagalamurry", "Chaibassa", "Chaikodi", "Chail", "Chainpur", "Chaital", 
                "Chakai", "Chakaltor", "Chakand", "Chakdaha", "Chakia", "Chakia", "Chakra", "Chakradharpur", "Chakrata", "Chaksu", 
                "Chaktalas", "Chakulia", "Chal", "Chalgali", "Chalisgaon", "Chalisseri", "Challakere", "Chalt", "Chalyama", "Chamar  Para", 
                "Chamarajpet", "Chamba", "Chambhai", "Chameliang", "Chamoli", "Champa", "Champadanga", "Champahati", "Champapur", 
                "Champawat", "Champdani", "Champhai", "Champua", "Chamrajnagar", "Chamreil", "Chamrupur", "Chanakyapuri", "Chanakyapuri", 
                "Chanakyapuri Pole", "Chananwala", "Chanasma", "Chand Gate", "Chand Nagar", "Chand Nagar", "Chanda", "Chanda", "Chandabila", 
                "Chandan", "Chandan Choki", "Chandankiari", "Chandannagar", "Chandanpur", "Chandapar", "Chandarpur", "Chandauli", "Chandauri", 
                "Chandausi", "Chandaut", "Chandbali", "Chander Nagar", "Chandera", "Chanderi", "Chanderi Tikamgarh", "Chandernagore", "Chandi", 
                "Chandia", "Chandigarh", "Chandigarh Mandir", "Chandil", "Chandipash", "Chanditala", "Chandla", "Chandni Chawk", "Chandni Chowk", 
                "Chandod", "Chandor", "Chandpal Ghat", "Chandpara", "Chandpur", "Chandpur", "Chandpur", "Chandra", "Chandra Layout", 
                "Chandra Vihar", "Chandragiri", "Chandrakona", "Chandrakona Road", "Chandrapur", "Chandrupatla", "Chandupura", "Chandur", 
                "Chandur", "Chandusi", "Chandvad", "Chandwak", "Changanacheri", "Changlung", "Changlung Pass", "Changwinti", "Channagiri", 
                "Channapatna", "Channaravapatna", "Channasandra", "Chanod", "Chanumla", "Chapa Fong MT", "Chapa Tont Mt", "Chapari", "Chaparmukh", 
                "Chapra", "Chapra", "Char", "Char Darwaja", "Charakra Doi", "Charanpur", "Charduar", "Charhanta", "Charhi", "Charkhari", 
                "Charkhi Dadri", "Charkop", "Charminar", "Charminar", "Charthari", "Charthawal", "Chas", "Chassad", "Chatia", 
                "Chatpalgarh", "Chatra", "Chatrapur", "Chatsa", "Chatsu", "Chattarpur", "Chaubaria", "Chaubattia", "Chaubia", "Chauhtan", 
                "Chauka", "Chaukandi", "Chaukhamba MT", "Chaukhandi", "Chaukhutia", "Chaukranda", "Chaul", "Chaumahalla Palace", "Chaumu", 
                "Chaumua", "Chaupal", "Chauparan", "Chauragarh", "Chauraha", "Chaurai", "Chausa", "Chausaia", "Chavakkad", 
                "Chechat", "Chelakara", "Chelakudi", "Chellagatta", "Chellakere", "Cheluvadipalya", "Chelyama", "Chembur", "Chembur", 
                "Chengalpatta", "Chengam", "Chengannur", "Chengele", "Chennai", "Chennai Beach", "Chennai Suburbani", "Chepauk", "Cheramnahadev", 
                "Cherial", "Cherian Nagar (N)", "Cherian Nagar (S)", "Cherla", "Cherrapunji", "Chetla", "Chetput", "Chetput", "Chetro", "Cheyur", 
                "Chhabra", "Chhachrauli", "Chhajarsi", "Chhalera Bangar", "Chhapar", "Chhapara", "Chhapra", "Chhaprauli", "Chhaprawat", "Chharchh", 
                "Chharra", "Chhata", "Chhatapur", "Chhatarpur", "Chhatna", "Chhatrapur", "Chhattarpur", "Chheharta", "Chhibraman", "Chhinamor", 
                "Chhindwara", "Chhiraman", "Chhiruti", "Chhitauni", "Chhota Bazar", "Chhota Chhindwara", "Chhota Udepur", "Chhoti Khatu", 
                "Chhoti Sadri", "Chhuikhadan", "Chhuri", "Chiahapui", "Chichgarh", "Chichli", "Chichola", "Chichot", "Chichpokli", "Chichra", 
                "Chickmagalur", "Chickpet", "Chidambaram", "Chik Ballapur", "Chikalda", "Chikhli", "Chikhli", "Chikka Adugodi", "Chikka Banaswadi", 
                "Chikka Kalsanora", "Chikka Madivala", "Chikli", "Chikmagalur", "Chiknayakanhalli", "Chikodi", "Chikodi Road", "Chilakalurupet", 
                "Chilas", "Chilhar", "Chilkalke", "Chilla Saroda Bangar", "Chillinji", "Chillypar", "Chilo", "Chilpi", "Chilpi", "Chilung Pass", 
                "Chilwaria", "Chimkpada", "Chimmaya Nagar", "Chimray", "Chimur", "Chincholi", "Chineni", "Chineni", "Chingleput", "Chinhat", 
                "Chinna Ganjam", "Chinna Salem", "Chinnamanur", "Chinnappa Garden", "Chinnayanpalya", "Chinni", "Chinnur", "Chinpai", "Chinsura", 
                "Chintadripet", "Chintalnar", "Chintamani", "Chipa Board", "Chipalgarh", "Chiplun", "Chipurupalle", "Chipurupalle", "Chirad", 
                "Chirag Delhi", "Chiragh Enclave", "Chirakhal", "Chirala", "Chirala", "Chirawa", "Chirayinkil", "Chirgaon", "Chiriakot", "Chirki", 
                "Chirle", "Chirmiri", "Chitaldrug", "Chitalwana", "Chitapur", "Chitarda", "Chitkul", "Chitorgarh", "Chitpur", "Chitradurga", 
                "Chitrakut", "Chitranjan Park", "Chitrasali", "Chitrod", "Chittaranjan", "Chittoor", "Chittur", "Chityal", "Chknayakanhalli", "Choali", 
                "Chodavaram", "Chohtan", "Chokodi Road", "Cholavandan", "Chomun", "Chonkham", "Choolai", "Choolai Medu", "Chopan", "Chopda", "Chopra", 
                "Chor Gudari", "Chora Saadatpur", "Chorgallia", "Chorhat", "Chorhata", "Chorwad", "Chota Udaipur", "Chotan", "Choti Malabar Hill", 
                "Chotila", "Chowghat", "Chowlurpalya", "Chudi Bazar", "Chulung Pass", "Chumar", "Chumatang", "Chumo Lake", "Chuna Bhatti", "Chunar", 
                "Chunchura", "Churachandpur", "Churelkhera", "Churi", "Churk", "Churu", "Chushal", "Chutia", "Chutia", "City Palace", 
                "Civil Aviation Colony", "Civil Lines", "Civil Lines", "Cleveland Town", "Cnangancheri", "Cochin", "Cohir", "Coigong", "Coimbatore", 
                "Colaba", "Colaba Point", "Coleganj", "Colegong", "Coleroon", "Colgong", "Colonelganj", "Comorin Cape", "Conjeeveram", 
                "Connaught Place", "Conoor", "Contai", "Cooch Bihar", "Cooke Town", "Coondapoor", "Coonoor", "Co-operative Stores", "Coringa", 
                "Coronation Memorial", "Cosaigon", "Cottonpet", "Covelong Beach", "CPWD Quarters", "Cranganur", "Cross I", "Cuddalore", 
                "Cuddapah", "Cumbala Hill", "Cumbum", "Cuttack", "CV Raman Nagar" };
            // Each entry must stay at the same index as its name in CityArray. Inserting or
            // removing an entry in only one of the two arrays shifts every later record onto the
            // wrong name. The merge reads CityData[i] for every i in CityArray, so a shorter
            // CityData throws IndexOutOfRangeException.
            CityData = new string[] {
                "T.N.#Chennai#13N#80:15E#", "T.N.#Chennai#13:02N#80:14E#", "Mah.#Mumbai#18:56N#72:50E#", "T.N.#Chennai#13N#80:15E#", 
                "T.N.#Chennai#13N#80:15E#", "W.B.##22:30N#88:20E#", "W.B.#Calcutta#22:34N#88:21E#", "Ker.##11:15N#75:46E#", "##10:17N#79:52E#", "Guj.##22:19N#72:39E#", 
                "Ker.##11:51N#75:22E#", "W.B.##22:20N#88:40E#", "##12:17N#77:08E#", "##8:05N#77:34E#", "U.P.##26:55N#83:42E#", "Ker.##9:27N#76:52E#", 
                "##24:07N#88:16E#", "Kar.##15:25N#74:22E#", "##26:28N#80:21E#", "Del.#Delhi#26:26N#77:14E#", "Bih.##23:10N#84:16E#", "##22:49N#80:41E#", 
                "Ass.##27:30N#95:09E#", "##22:44N#70:36E#", "##24:10N#76:59E#", "Har.##30:18N#77:27E#", "H.P.##31:32N#77:02E#", "A.P.##15N#78:35E#",
                "Jha.##22:31N#85:50E#", "Kar.##16:25N#74:32E#", "##31:06N#77:10E#", "Bih.##23:08N#84:15E#", "##22:31N#88:47E#", "Bih.##24:34N#86:24E#", 
                "##23:14N#86:22E#", "Bih.##24:54N#84:59E#", "W.B.##23:05N#88:31E#", "U.P.##25:03N#83:13E#", "Bih.##26:25N#85:03E#", 
                "M.P.##24:02N#80:03E#", "Bih.##22:42N#85:38E#", "U.P.##30:43N#77:54E#", "Raj.##26:36N#76E#", "M.P.##22:07N#74:13E#", 
                "Bih.##22:29N#86:43E#", "##19:06N#73:08E#", "M.P.##23:20N#83:40E#", "Mah.##20:29N#75:10E#", "Ker.##10:53N#76:05E#", 
                "Kar.##14:19N#76:40E#", "J&K.##36:13N#74:19E#", "##23:37N#86:33E#", "##22:35N#88:08E#", "Kar.#Bangalore#12:57N#77:34E#", 
                "H.P.##32:33N#76:10E#", "##23:32N#93:18E#", "##28:06N#96:30E#", "Utr.##30:22N#79:19E#", "Chh.##22:02N#82:42E#", 
                "##22:50N#87:58E#", "##22:23N#88:29E#", "##24:02N#86:31E#", "Utr.##29:20N#80:06E#", "W.B.##22:48N#88:21E#", "Miz.##23:72N#93:18E#", 
                "Ori.##22:05N#85:40E#", "Kar.##11:58N#76:54E#", "##22:38N#88:18E#", "U.P.##27:19N#82:29E#", "Del.#Delhi#28:36N#77:11E#", 
                "Guj.#Ahmedabad#23:04N#72:32E#", "Raj.#Jaipur#26:54N#75:52E#", "##30:22N#73:57E#", "##23:43N#72:07E#", "Raj.#Jaipur#26:53N#75:50E#", 
                "Del.#Delhi#28:39N#77:07E#", "Del.#Delhi#28:39N#77:07E#", "U.P.##26:06N#82:18E#", "Mah.##19:58N#79:21E#", "##22:05N#87E#", 
                "Bih.##24:38N#86:40E#", "U.P.##28:32N#80:43E#", "##23:34N#86:22E#", "W.B.##22:51N#88:21E#", "U.P.##27:40N#82:39E#", 
                "U.P.##27:24N#82:59E#", "M.P.##21:42N#83:16E#", "W.B.##25:15N#83:17E#", "Bih.##24:37N#86:03E#", "U.P.##28:06N#77:50E#", 
                "U.P.##25:54N#79:40E#", "Ori.##20:46N#84:49E#", "Del.#Delhi#28:40N#77:17E#", "M.P.##25:06N#78:59E#", "M.P.#Guna#24:43N#78:08E#", 
                "M.P.##24:49N#79:17E#", "W.B.##22:52N#88:21E#", "Bih.##25:20N#85:25E#", "M.P.##23:40N#80:43E#", "##30:43N#76:47E#", 
                "Har.##30:44N#76:54E#", "Bih.##22:58N#86:04E#", "Ori.##22:01N#84:55E#", "##22:41N#88:16E#", "M.P.##25:05N#80:12E#", "W.B.#Calcutta#22:34N#88:22E#", 
                "Del.#Delhi#28:40N#77:14E#", "Guj.##22N#73:30E#", "Mah.##20:20N#74:18E#", "W.B.#Calcutta#22:34N#88:21E#", "##22:58N#88:47E#", 
                "U.P.#Bijnor#29:08N#78:16E#", "U.P.#Fatehpur#25:56N#80:21E#", "U.P.#Ballia#25:55N#84:20E#", "W.B.#Kona#22:28N#87:10E#", 
                "Kar.#Bangalore#12:57N#77:31E#", "Del.#Delhi#28:38N#77:17E#", "A.P.##13:36N#79:20E#", "W.B.##22:44N#87:31E#", "##22:44N#87:21E#",
                "Mah.##19:57N#79:18E#", "A.P.##18:34N#80:23E#", "M.P.##26:10N#75:50E#", "Mah.#Amraoti#21:18N#77:49E#", "Mah.#Amraoti#20:48N#78:02E#", 
                "U.P.#MORD#28:27N#78:43E#", "##20:20N#74:15E#", "U.P.##25:36N#83E#", "Ker.##9:28N#76:33E#", "J&K.##34:54N#77:33E#", "J&K.##34:37N#78:45E#",
                "Aru.##27:58N#96:51E#", "Kar.##14:03N#75:54E#", "Kar.##12:43N#77:14E#", "Kar.##12:54N#76:22E#", "Kar.#Bangalore#13:01N#77:40E#", 
                "Raj.##25:32N#76:12E#", "##8:19N#93:05E#", "Miz.##22:25N#92:25E#", "##22:25N#92:55E#", "Bih.##24:55N#83:48E#", "##26:12N#92:32E#", 
                "Bih.##25:47N#84:47E#", "W.B.##23:31N#88:40E#", "##33:15N#77:10E#", "Raj.#Jaipur#26:53N#75:51E#", "Guj.##23:57N#69:20E#", 
                "##23:45N#87:02E#", "##26:52N#92:44E#", "##24:24N#80:55E#", "Bih.##23:51N#85:27E#", "U.P.##25:24N#79:45E#", "Har.##28:37N#76:16E#", 
                "Mah.#Mumbai#19:13N#72:49E#", "Tel.#Hyderabad#17:21N#78:28E#", "Tel.#Hyderabad#17:21N#78:28E#", "U.P.##27:06N#82:59E#", 
                "U.P.##29:32N#77:36E#", "Bih.##23:38N#86:20E#", "Man.##24:53N#94:31E#", "Bih.##26:33N#84:34E#", "U.P.##25:44N#81:52E#", 
                "Jha.##24:14N#84:57E#", "Ori.##19:21N#84:59E#", "Raj.##26:40N#79:59E#", "##26:32N#77:57E#", "Bih.##24:23N#84:11E#", 
                "##22:59N#88:40E#", "U.P.##29:38N#79:25E#", "U.P.##26:52N#79:08E#", "Raj.##25:27N#71:08E#", "M.P.##24:52N#79:31E#", 
                "Del.#Delhi#28:38N#77:05E#", "U.P.##30:44N#79:16E#", "##28:37N#77:24E#", "U.P.##29:52N#79:20E#", "M.P.##26:35N#77:57E#", 
                "Mah.##18:35N#72:57E#", "Tel.#Hyderabad#17:20N#78:28E#", "Raj.##27:08N#75:47E#", "##22:39N#88:33E#", "H.P.##30:56N#77:35E#", 
                "Bih.##24:24N#85:15E#", "M.P.##22:49N#78:59E#", "U.P.##27:20N#83:36E#", "M.P.##22:02N#79:18E#", "Bih.##25:31N#83:54E#", 
                "Mah.##18:38N#75:40E#", "##10:32N#76:06E#", "Raj.##24:46N#75:58E#", "Ker.##10:45N#76:24E#", "##10:18N#76:20E#", 
                "Kar.#Bangalore#12:56N#77:40E#", "Kar.#Bangalore#13:02N#77:39E#", "Kar.#Bangalore#12:58N#77:34E#", "W.B.##23:36N#86:34E#", 
                "Mah.##19:03N#72:54E#", "Mah.#Mumbai#19:03N#72:54E#", "T.N.##12:42N#80:01E#", "T.N.##12:20N#78:46E#", "##9:20N#76:38E#", 
                "Ass.##28:44N#96:18E#", "T.N.##13:05N#80:18E#", "T.N.#Chennai#13:05N#80:18E#", "T.N.#Chennai#13:05N#80:16E#", 
                "T.N.#Chennai#13:03N#80:17E#", "T.N.##8:42N#77:31E#", "A.P.##17:59N#79E#", "T.N.#Chennai#13:08N#80:18E#", "T.N.#Chennai#13:08N#80:18E#",
                "A.P.##18:05N#80:55E#", "Meg.##25:18N#91:42E#", "W.B.#Calcutta#22:31N#88:20E#", "##12:28N#79:21E#", "T.N.#Chennai#13:04N#80:14E#",
                "Bih.##24:28N#86:15E#", "T.N.##12:22N#80:01E#", "Raj.##24:39N#76:50E#", "Har.##30:14N#77:22E#", "##28:38N#77:23E#", "##28:33N#77:20E#",
                "U.P.##29:34N#77:46E#", "M.P.##22:22N#79:35E#", "Bih.##25:46N#84:44E#", "U.P.##29:12N#77:10E#", "U.P.##28:32N#77:48E#", "M.P.##25:24N#77:12E#", 
                "U.P.##27:56N#78:24E#", "U.P.##27:43N#77:30E#", "Bih.##26:12N#87:01E#", "M.P.##24:54N#79:35E#", "W.B.##23:18N#86:58E#", 
                "Ori.##19:26N#85:02E#", "Bih.##24:23N#84:11E#", "##31:38N#74:48E#", "##27:09N#79:30E#", "##22:48N#88:18E#", "M.P.##22:04N#78:58E#", 
                "U.P.##27:09N#79:30E#", "##24:01N#88:11E#", "U.P.##27:09N#83:58E#", "Tel.#Hyderabad#17:22N#78:24E#", "M.P.##23:03N#79:29E#", 
                "Guj.##22:19N#74:01E#", "##27:11N#73:46E#", "##24:22N#74:45E#", "M.P.##21:32N#81:02E#", "M.P.##22:29N#82:40E#", "Miz.##24:02N#93:11E#", 
                "Mah.##20:54N#80:26E#", "M.P.##22:48N#78:52E#", "M.P.##22N#77:41E#", "##11:33N#77:01E#", "Mah.#Mumbai#18:59N#72:49E#", "##22:19N#86:53E#", 
                "Kar.##13:29N#77:43E#", "Kar.#Bangalore#12:58N#77:35E#", "T.N.##11:25N#79:42E#", "Kar.##13:28N#77:44E#", "Mah.##21:29N#77:21E#", 
                "Guj.##21:27N#73:59E#", "Mah.##20:21N#76:15E#", "Kar.#Bangalore#12:55N#77:37E#", "Kar.#Bangalore#13:01N#77:40E#", 
                "Kar.#Bangalore#12:54N#77:34E#", "Kar.#Bangalore#12:54N#77:37E#", "Guj.##20:45N#73:01E#", "Kar.##13:19N#75:47E#", "Kar.##13:26N#76:37E#", 
                "Kar.##16:27N#74:37E#", "Kar.##16:25N#74:51E#", "##16:05N#80:10E#", "J&K.##35:24N#74:11E#", "Bih.##25:26N#83:59E#", "Ori.##19:35N#85:20E#", 
                "Del.#Delhi#28:36N#77:18E#", "J&K.##36:47N#74:02E#", "U.P.##26:17N#83:30E#", "Raj.##27:25N#73:34E#", "##22:15N#81:33E#", 
                "J&K.##36:14N#73:52E#", "J&K.##33:54N#76:17E#", "U.P.##27:30N#81:43E#", "Mah.#Mumbai#19:07N#72:53E#", "T.N.#Chennai#13:03N#80:11E#", 
                "J&K.##33:54N#77:58E#", "Mah.##20:28N#79:22E#", "Kar.##16:29N#77:23E#", "M.P.##26:24N#77:33E#", "J&K.##33:01N#75:20E#", 
                "##12:42N#80:01E#", "##26:52N#81:02E#", "A.P.##15:43N#80:26E#", "T.N.##11:40N#78:52E#", "T.N.##9:50N#77:24E#", 
                "Kar.#Bangalore#13:01N#77:36E#", "Kar.#Bangalore#12:56N#77:36E#", "H.P.##31:33N#78:16E#", "A.P.##18:53N#79:49E#", 
                "##23:50N#87:28E#", "W.B.##22:53N#88:25E#", "T.N.#Chennai#13:04N#80:16E#", "M.P.##18:21N#81:16E#", "Kar.##13:26N#78:05E#", 
                "Raj.##24:35N#76:42E#", "##25:44N#81:52E#", "Mah.##17:32N#73:32E#", "A.P.#V Patnam#18:17N#83:45E#", "A.P.#V Patnam#17:34N#83:10E#", 
                "##19:09N#73:07E#", "Del.#Delhi#28:32N#77:14E#", "Del.#Delhi#28:33N#77:15E#", "Ker.##11:56N#75:22E#", "A.P.##15:52N#80:26E#", 
                "A.P.#Guntur#15:59N#80:05E#", "Raj.##28:12N#75:42E#", "Ker.##8:40N#76:50E#", "U.P.##25:34N#78:49E#", "U.P.##25:53N#83:20E#", "Bih.##24:02N#86:09E#", 
                "##18:56N#73:02E#", "Chh.##23:18N#82:26E#", "##14:16N#76:23E#", "Raj.##24:55N#71:44E#", "##17:07N#77:05E#", "##21:50N#86:57E#", 
                "H.P.##31:21N#78:24E#", "Raj.##24:53N#74:38E#", "W.B.#Calcutta#22:37N#88:22E#", "Kar.##14:14N#76:24E#", "U.P.##25:13N#80:48E#", 
                "Del.#Delhi#28:33N#77:15E#", "##22:52N#88:09E#", "Guj.##23:25N#70:42E#", "Bih.##23:52N#86:40E#", "A.P.##13:12N#79:07E#", 
                "Ker.##10:42N#76:46E#", "A.P.##17:15N#79:11E#", "##13:25N#76:36E#", "##22:24N#88:24E#", "A.P.##17:28N#81:50E#", "##25:29N#71:04E#", 
                "##16:55N#74:51E#", "T.N.##10N#78E#", "Raj.##27:09N#75:44E#", "Ass.##27:48N#96:03E#", "T.N.#Chennai#13:05N#80:16E#", 
                "T.N.#Chennai#13:03N#80:13E#", "U.P.##24:31N#83:02E#", "Mah.##21:15N#75:20E#", "W.B.##26:20N#88:19E#", "Raj.#Jaipur#26:55N#75:48E#", 
                "##28:36N#77:21E#", "U.P.##29:06N#79:42E#", "M.P.##24:26N#81:38E#", "M.P.##24:24N#80:55E#", "Guj.##21N#70:19E#", 
                "Guj.##22:19N#73:13E#", "##25:27N#71:08E#", "Mah.#Mumbai#19:04N#72:53E#", "Guj.##22:23N#71:18E#", "Ker.##10:34N#76:01E#", 
                "Kar.#Bangalore#12:58N#77:37E#", "Tel.#Hyderabad#17:21N#78:27E#", "J&K.##34:59N#77:03E#", "J&K.##32:38N#78:36E#", "J&K.##33:25N#78:20E#",
                "##33:16N#78:05E#", "Mah.#Mumbai#19:04N#72:53E#", "U.P.##25:08N#82:54E#", "W.B.##22:54N#88:20E#", "##24:20N#93:40E#", 
                "M.P.##25:44N#77:44E#", "##22:29N#82:40E#", "U.P.##24:40N#83:06E#", "Raj.##28:18N#75E#", "J&K.##33:30N#83:30E#", 
                "Ass.##26:45N#93E#", "Bih.##23:22N#85:25E#", "Raj.#Jaipur#26:53N#75:51E#", "Del.#Delhi#28:35N#77:13E#", "Del.#Delhi#28:41N#77:13E#", 
                "Raj.#Jaipur#26:55N#75:48E#", "Kar.#Bangalore#13N#77:37E#", "##9:26N#76:31E#", "Ker.##9:58N#76:14E#", "##17:35N#77:40E#", 
                "##25:16N#87:13E#", "T.N.##11N#76:58E#", "Mah.#Mumbai#18:54N#72:49E#", "Mah.##18:54N#72:49E#", "##27:07N#81:42E#", "##21:15N#87:15E#",
                "T.N.##11:20N#79:44E#", "Bih.##25:16N#87:17E#", "U.P.##27:08N#81:42E#", "T.N.##8:04N#77:35E#", "##12:50N#79:43E#", 
                "Del.#Delhi#28:38N#77:13E#", "##11:21N#76:46E#", "W.B.##21:49N#87:46E#", "W.B.##26:18N#89:32E#", "Kar.#Bangalore#13N#77:38E#", 
                "Kar.##13:38N#74:42E#", "T.N.##11:21N#76:49E#", "Tel.#Hyderabad#17:25N#78:31E#", "A.P.##16:52N#82:19E#", "Del.#Delhi#28:44N#77:12E#",
                "Ass.##26:50N#94:17E#", "Kar.#Bangalore#12:58N#77:34E#", "T.N.##12:46N#80:15E#", "Kar.#Bangalore#12:55N#77:38E#", 
                "Ker.##10:12N#76:11E#", "Mah.#Mumbai#18:57N#72:52E#", "T.N.##11:43N#79:46E#", "A.P.##14:30N#78:50E#", "Mah.#Mumbai#18:58N#72:48E#", 
                "A.P.##15:34N#79:09E#", "Ori.##20:26N#85:56E#", "Kar.#Bangalore#12:59N#77:40E#" 
                };
        }

        /// <summary>
        /// Replaces the contents of GCity's name and data lists with the merged result, keeping the
        /// two lists index-aligned. It then sets gCode. User rows are read only when
        /// GlobalCityVar.CityFileExists is true; otherwise the output is exactly the built-in
        /// arrays in order.
        /// </summary>
        public void CopyCityInData(ref GlobalCityVar GCity)
        {
            // i walks the built-in names, k scans user rows, and j counts how many user rows have
            // been emitted so far. Each scan starts at j, so rows already placed are not
            // considered again.
            int i, j, k;

            // Both lists are cleared before filling, so any earlier contents, built-in or from
            // another call, are discarded rather than appended to.
            GCity.GlobalCityName.Clear();
            GCity.GlobalCityData.Clear();
            // Starting with an empty table keeps the merge loops valid when no file exists.
            // Rows.Count is 0, so neither inner loop runs and no column lookups happen.
            DataTable DT = new DataTable();
            // CityFileExists is read as a static flag on GlobalCityVar, not on the GCity instance
            // passed in.
            if (GlobalCityVar.CityFileExists)
            {
                NewAdditionOnCity NewCity = new NewAdditionOnCity();
                // The returned table must have Place, Code, district, Latitude and Longitude
                // columns. The indexers below throw if any of those names is missing. The merge
                // also expects the rows already sorted ascending by Place under the same string
                // comparison.
                DT = NewCity.GetDataFromFile("Ind.", "C");
            }
            // j is set once, outside the outer loop, so emitted user rows stay consumed across all
            // built-in names.
            j = 0;
            // Each pass emits the user rows that sort before CityArray[i], then CityArray[i]
            // itself, giving one merged sequence.
            for (i = 0; i < CityArray.Length; i++)
            {
                // The scan does not stop at the first row that sorts too late. With rows sorted by
                // Place, any row after such a row also sorts too late, so the remaining iterations
                // add nothing.
                for (k = j; k < DT.Rows.Count; k++)
                {
                    // CompareTo is culture-sensitive, so ordering follows the current culture
                    // rather than raw character codes. A user row equal to a built-in name is not
                    // greater-than, so it is placed after that built-in entry. Worked case:
                    // built-ins "Chakia", "Chakia", "Chakra" and one user row "Chakki". Against
                    // "Chakia" the comparison is negative ('i' before 'k'), so nothing is added.
                    // Against "Chakra" it is positive ('r' after 'k'), so "Chakki" is emitted just
                    // before "Chakra" and j becomes 1.
                    if (CityArray[i].CompareTo(DT.Rows[k]["Place"].ToString()) > 0)
                    {
                        // Name and record are added in the same step to both lists, keeping
                        // GlobalCityName and GlobalCityData index-aligned.
                        GCity.GlobalCityName.Add(DT.Rows[k]["Place"].ToString());
                        // The user record is assembled into the same
                        // code#district#latitude#longitude# shape as CityData. Code sits in the
                        // first field, so consumers can parse built-in and user records alike.
                        GCity.GlobalCityData.Add(DT.Rows[k]["Code"].ToString() + "#" + DT.Rows[k]["district"].ToString() + "#" + DT.Rows[k]["Latitude"].ToString() + "#" + DT.Rows[k]["Longitude"].ToString() + "#");
                        // Incrementing j marks this row as emitted. Later passes then begin their
                        // scan after it, so the row is not inserted a second time before a later
                        // built-in name.
                        j++;
                    }
                }
                // The built-in entry is always added, even when a user row has the same name.
                // Duplicate names can therefore appear in the output.
                GCity.GlobalCityName.Add(CityArray[i]);
                // CityData[i] is taken by the same index as the name just added. This is the only
                // place the two arrays are tied together.
                GCity.GlobalCityData.Add(CityData[i]);
            }
            // User rows that sort after the last built-in name are appended at the end.
            for (k = j; k < DT.Rows.Count; k++)
            {
                // If the table is empty or every row was already placed, j equals Rows.Count and
                // this loop adds nothing.
                GCity.GlobalCityName.Add(DT.Rows[k]["Place"].ToString());
                // Built the same way as in the inner merge loop, so records appended at the end
                // share the four-field format.
                GCity.GlobalCityData.Add(DT.Rows[k]["Code"].ToString() + "#" + DT.Rows[k]["district"].ToString() + "#" + DT.Rows[k]["Latitude"].ToString() + "#" + DT.Rows[k]["Longitude"].ToString() + "#");
            }
            // gCode is set only after both lists are fully rebuilt. If an exception occurs
            // earlier, the lists may already be cleared or partly filled while gCode keeps its
            // previous value.
            GCity.gCode = "c";
        }
    }
}
