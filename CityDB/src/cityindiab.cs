/*
 * Builds the alphabetical list of place names starting with "B", with one location record per
 * name, and loads it into the shared lists of a GlobalCityVar. InitializeCityInArray fills two
 * parallel arrays of built-in names and "State#District#Latitude#Longitude#" records, but only
 * when it is passed one particular value. CopyCityInData then empties GCity's name and data lists
 * and, when the class-wide file flag is set, fetches user-added "B" rows through
 * NewAdditionOnCity. It merges those rows with the built-in entries by name so the two lists grow
 * in step, and marks the loaded set in gCode. The initializer must run first with that value.
 * Otherwise CityinArray is still null, and CopyCityInData throws a NullReferenceException when it
 * reads CityinArray.Length.
 */
using System;
using System.Data;

namespace CityDB
{
    /// <summary>
    /// Supplies the built-in places whose names start with "B" and merges them with any user-added
    /// "B" places into the shared lists held by GlobalCityVar.
    /// </summary>
    public class CityIndiaB
    {
        /// <summary>
        /// Built-in place names in alphabetical order. They pair index for index with CityinData,
        /// so both arrays must keep the same length and order.
        /// </summary>
        String []CityinArray;
        /// <summary>
        /// One record per entry of CityinArray, shaped "State#District#Latitude#Longitude#" with a
        /// trailing '#'. State and district may be empty, as in "U.P.##27:57N#81:34E#". Coordinates
        /// are degrees:minutes plus a hemisphere letter, and the minutes may be left out, as in
        /// "25N".
        /// </summary>
        String[] CityinData;
               
        /// <summary>
        /// Fills both arrays. This must run with the expected Lmt1 before CopyCityInData, which
        /// reads CityinArray.Length.
        /// </summary>
        public void InitializeCityInArray(int Lmt1)
        {

        // Any other value returns at once and leaves both arrays unassigned, so they stay null.
        if (Lmt1 != 15026574) return;
 
	    // Names can repeat, as with "Babai" or "Bansi", because different places share a name.
	    // Each repeat keeps its own record at the same index in CityinData, so repeats must not be
	    // removed from one array alone.
	    CityinArray = new String[1044]{"B B D Begh","Baas","Baawar","Baba Ghat","Babaganj","Babai","Babai","Babarpur","Babarpur Extension","Baberu",
        "Babhar","Babhniaon","Babina","Babu Bheri","Babu Nagar","Babugarh","Babuhri","Babupur","Babupur","Babusahibpalya",
        "Babusar Pass","Bachau","Bacheli","Bachhon","Bachhraon","Bachhrawan","Bada Barabil","Bada Bazar","Badagara","Badahpur",
        "Badakasira","Badal","Badamgarh","Badami","Badampaharh","Badanganj","Badausa","Badeli","Badgaon","Badgom",
        "Badhapur","Badinan","Badkulla","Badlapur","Badli","Badnawar","Badnera","Badnor","Bado Sarai","Badohi",
        "Badpur","Badrinath","Badrinath Mount","Badshahibagh","Badshahpur","Badshahpur","Baduria","Badvel","Bag Bazar","Bagaha",
        "Bagalkot","Bagalur Layout","Bagapar","Bagasra","Bagastha","Bagaud","Bagaura","Bagchini","Bagda","Bagdaha",
        "Bagdanga","Bagdogra","Bagdogra","Bagepalli","Bageshwar","Bagevadi","Bagh","Bagh","Baghar","Baghauli",
        "Baghdoba","Baghel Tal Lake","Baghi","Baghmundi","Baghpat","Bagi","Bagli","Bagnan","Bagodar","Bagor",
        "Bagra Kote","Bagru","Bagsoti","Baguiati","Bagula","Bah","Bahadurganj","Bahadurgarh","Bahadurgarh","Bahadurpur",
        "Bahalda","Baharagora","Baharagora","Baharampur","Bahera","Baheri","Baheri","Bahjoi","Bahl","Bahl",
        "Bahlolpur","Bahraich","Bahramghat","Bahrar","Bahror","Bahua","Baidaura","Baidyabati","Baidyanath","Baihar",
        "Baijala","Baijla","Baijnath","Baijnath","Baikunthpur","Bail Hongal","Bainchi","Bainchipota","Bainduru","Baiohari",
        "Baipariguda","Bairagnia","Bairamkhan Park","Bairat","Bairati","Bairati Banda","Baird Place","Baisingga","Baita","Baitakkhana",
        "Baital","Bajana","Baj-Baj","Bajengdoba","Bajghera","Bajna","Bajrakot","Bajranggarh","Bakaruma","Bakaspur",
        "Bakewar","Bakhasar","Bakhra","Bakhri","Bakhtiapur","Bakhtlyarpur","Bakkeswar","Bakloh","Baksa Daur","Baksara",
        "Bakswaha","Bala","Baladbandh","Baladhan","Balaghat","Balahera","Balahissar Bazar","Balaji Nagar","Balakonda","Balakot",
        "Balamau","Balan","Balandi","Balangir","Balapur","Balaram Ghat St.","Balarambati","Balarampota","Balarampur","Balarampuram",
        "Balasbari","Balasinor","Balasore","Balbir Nagar","Baldeogarh","Baldoh","Bale","Balenj","Balepet","Baleshwar",
        "Balharshah","Bali","Bali","Bali Chak","Bali Ganj","Bali Nagar","Bali Palli","Baliapal","Balidiha","Baliganj Park Road",
        "Balighai","Balihati","Balipada","BalJit Nagar","Balkonda","Balla","Ballabgarh","Ballabhpur","Ballalpur","Ballapurpet",
        "Ballard Estate","Ballarpur","Ballia","Ballia","Balliguda","Bally","Ballyganj","Balod","Baloda","Baloda Bazar",
        "Balog","Balotra","Balraj Nagar","Balrampur","Balrampur","Baltistan","Balu","Balughat","Baluheti","Balumath",
        "Balurghat","Balusseri","Bamangachhi","Bamangawan","Bamangechi","Bamanghara","Bamanghati","Bamanhat","Bamanmura","Bamanwas",
        "Bambavi","Bamdah","Bamhniaon","Bammanghati","Bamor Kalan","Bamori","Bamori","Bananga","Banapur","Banaras",
        "Banarhat","Banashankarai","Banashankari I","Banashankari II","Banashankari III","Banaso","Banaswadi","Band Bareta","Banda","Banda",
        "Bandal","Bandamurlanka","Bandar","Bandar","Bandarpunch Mount","Bandarwas","Bandel","Bandepalya","Bandgaon","Bandhogarh",
        "Bandikui","Bandipur","Bandipura","Bandoyan","Bandra","Bandra","Bandra Point","Banduan","Banehra","Banei",
        "Banera","Banethi","Banga","Bangalore","Banganapalle","Bangaon","Bangarapet","Bangarmau","Bangra","Bangriposi",
        "Bangur Nagar","Bani","Bani Park","Banihalpass","Banjar","Banka","Bankadaha","Bankapur","Bankatwa","Bankheri",
        "Banki","Bankigarh","Bankipore","Bankipur","Bankot","Bankura","Banmankhi","Bannuwala Nagar","Bano","Banpas",
        "Banpur","Banpura","Bansbaria","Bansda","Bansdih","Bansgaon","Bansi","Bansi","Bansi","Bansi",
        "Bansihari","Banskupi","Banspani","Bansrai","Banstala","Bansur","Bansura","Banswada","Banswara","Banta Hajam",
        "Banthra","Bantra","Bantra","Bantra","Bantva","Bantwal","Banur","Bao","Bap","Bapa Nagar",
        "Bapatla","Bapatla","Bapinia","Bapu Nagar","Bapu Nagar","Bapuji Nagar","Bara","Bara","Bara","Bara Bangurda",
        "Bara Bazar","Bara Boarijor","Bara Hindu Rao","Bara Jamda","Bara Jorda","Bara Khunta","Bara Lacha Pass","Barabanki","Barabhum","Barackpur",
        "Baragaon","Baragaon","Baragaon","Baragaon","Baragaon","Baragaon","Baragarh","Baraha Nagar","Barahabhum","Barahanagar",
        "Barahara","Barahat","Baraila Tal Lake","Baraitha","Barakagaon","Barakar","Barakot","Barakpur","Baral","Baram",
        "Baramaria","Baramati","Baramba","Baramula","Baran","Barapeta","Barari","Barasahi","Barasarenga","Barasat",
        "Barathidasan Nagar","Baratolia","Barauda","Baraula","Barauli","Baraunda","Baraundha","Barauni","Barauni","Baraut",
        "Barbigha","Barbil","Barc","Barda","Barddahamau","Bardi","Bardiha","Bardoli","Bareilly","Bareli",
        "Barengapara","Barer","Bareta","Barew","Bargachia","Bargaon","Bargarh","Bargarh","Bargawan","Bargon Shargi",
        "Bargur","Barh","Barhaj","Barhalganj","Barhamba","Barhampur","Barhan","Barhapura","Barhari","Barharia",
        "Barharwa","Barhat","Barhi","Barhini","Barhiya","Bari","Bari Sadri","Baria","Bariarpur","Baripada",
        "Barjora","Barka Kana","Barkagaon","Barkhera","Barki Saraiya","Barkot","Barkuhi","Barmer","Barnagar","Barnala",
        "Barnes Ghat","Baroda","Baroda","Barokhar","Baronda","Barpathar","Barpeta","Barrackpore","Barsana","Barsatpur",
        "Barsi","Barsi Takli","Barsud","Barsur","Bartala","Barthana","Baruari","Baruch","Baruipara","Baruipur",
        "Barul","Barun","Barura","Baruva","Barwa","Barwa","Barwa Sagar","Barwahi","Barwala","Barwani",
        "Barwar Lake","Barwara","Basah","Basai","Basai Darapur","Basai Darapur","Basant Enclave","Basant Gaon","Basanti","Basantpur",
        "Basar","Basarh","Basari","Basauni","Basavakalyan","Basavangudi","Basavanna Gudda","Basavesaranagar","Baseri","Bashar",
        "Bashirbagh","Basi","Basi","Basia","Basim","Basin Bridge","Basirhat","Basiya","Basla","Basmat",
        "Basoda","Basoli","Bassein","Basta","Bastar","Basti","Basti","Basubati","Basudebpur","Baswa",
        "Batala","Batanagar","Batdyabati","Bathnaha","Bathuaka","Batiagarh","Batiguda","Batla House","Batmalo","Batoti",
        "Bauda","Bauliari","Baundal","Baundi","Baura","Bauraha","Bauria","Bausi","Bavanahotte","Bavda",
        "Bavliari","Bawal","Bawali","Bayana","Bazar-dara","Beas Dam","Beawar","Bedi","Bedla","Beer Para",
        "Begam Bazar","Begambad","Begamganj","Begampur","Begowal","Begun","Begusarai","Behala","Behat","Behgama",
        "Behra","Behrampur","Behrampura","Behrar","Behror","Behta Gokul","Behta Hazipuri","Bekal","BEL Colony","Bela",
        "Bela","Bela","Bela","Bela Dila Mount","Bela Muchhpakauni","Bela Sagar Lake","Belahi","Belampalli","Belapur","Belapurpada",
        "Belbunia","Belda","Beldanga","Beleghata","Belgaum","Belguchia","Belha Dih","Belhar","Beliabera","Beliator",
        "Bellamkonda","Bellaru","Bellary","Belmuri","Belonia","Belpada","Belpora","Belsand","Belur","Belur",
        "Belur Ghat","Belurnagasandra","Benagaria","Benaiganhalli","Bengabad","Beniatola","Benibari","Beniganj","Benipatti",
        "Benson Town","Benwalia","Beohari","Beonta","Ber","Ber Sarai","Bera","Beraberi","Berasi","Berasia",
        "Berhampore","Berhampur","Berhampur","Beri","Beri","Beriapukur","Bermo","Berthin","Besani","Besant Nagar",
        "Besantpur","Besarda","Beshnagar","Beta","Betil","Betling Sib Mt","Betnoti","Bettiah","Betul","Bewar",
        "Bewar","Beypore","Beyt","Beza","Bezwada","Bhabanipur","Bhabhar","Bhabta","Bhabua","Bhachau",
        "Bhachhbar","Bhada","Bhadarwah","Bhadas","Bhadaur","Bhadaura","Bhadia","Bhadnara","Bhadohi","Bhadra",
        "Bhadra","Bhadrachalam","Bhadrajan","Bhadrakal","Bhadrakh","Bhadravati","Bhadreswar","Bhadua","Bhagaiya","Bhagalpur",
        "Bhageh","Bhagirathpur","Bhagwan Nagar","Bhagwandas Colony","Bhagwanpur","Bhagwanpur","Bhagwantnagar","Bhai Parmanand Nagar","Bhainsa","Bhainsar",
        "Bhainsdehi","Bhainsrorgarh","Bhaironghati","Bhaisa","Bhajanpura","Bhakra Dam","Bhal","Bhalaswa","Bhalgarh Lake","Bhalki",
        "Bhaloa","Bhaluka","Bhamgarh","Bhandak","Bhandara","Bhandardaha","Bhandaria","Bhander","Bhandkhal","Bhandup",
        "Bhangaha","Bhangar","Bhangor","Bhanjanagar","Bhanpur","Bhanpura","Bhanubari","Bhanvad","Bhanwad","Bhapalapatnam",
        "Bhaptiahi","Bharali","Bharat Kup","Bharat Nagar","Bharatpur","Bharatpur","Bharthana","Bharwa Sumerpur","Bharwain","Bharwalia",
        "Bhaspur","Bhasyamnagar","Bhatapara","Bhatar","Bhatewar","Bhatinda","Bhatkal","Bhatni Junction","Bhatpara","Bhatpur",
        "Bhattiprolu","Bhatua","Bhatwar","Bhauli","Bhaunagar","Bhaunbari","Bhaunja","Bhavani","Bhavanisagar Lak","Bhavnagar",
        "Bhawani Mandi","Bhawanigarh","Bhawanipatna","Bhawanipur","Bhawanipur","Bhawanipur","Bhawanipur Rajdham","Bhawari","Bheja","Bhelki",
        "Bhelwa","Bhelwel","Bheta","Bhikam Singh Colony","Bhikampur","Bhikangaon","Bhikia Sain","Bhiknathori","Bhilai","Bhildi",
        "Bhilsa","Bhilwal","Bhilwara","Bhimadolu","Bhimar","Bhimavaram","Bhimbar","Bhimlath","Bhimnagar","Bhimpur",
        "Bhind","Bhindur","Bhinga","Bhingar","Bhingeswar","Bhinmal","Bhitargaon","Bhitarwar","Bhiwandi","Bhiwani",
        "Bhoagachi","Bhogal","Bhogat","Bhognipur","Bhogriwala","Bhojpur","Bhojudih","Bhokardan","Bholanath Nagar","Bhongaon",
        "Bhongir","Bhongra","Bhonrasa","Bhopal","BhopalPatnam","Bhopar","Bhopura","Bhor","Bhowali","Bhuapur",
        "Bhuban","Bhubaneswar","Bhucho","Bhuj","Bhulabhai Auditorium","Bhultewala","Bhunarheri","Bhundsi","Bhuni","Bhusaval",
        "Bhusawar","Bhutali","Bhuvanagiri","Biaora","Bibiganj","Bichabhera","Bichau","Bichhia","Bicholim","Bidar",
        "Bidesir","Bidhan Nagar","Bidhnu","Bidhuna","Bidyadharpur","Bighapur","Bihar","Bihar Sarai","Bihar Sharif","Bihariganj",
        "Biharipur","Bihat","Bihpur","Bihpuriagaon","Bihta","Bijagarh","Bijainagar","Bijaipur","Bijaipur","Bijaipur",
        "Bijaipura","Bijapur","Bijapur","Bijarkot","Bijarpur","Bijawar","Bijbiara","Bijbiara","Bijerghogarh","Bijeypur",
        "Bijji","Bijna","Bijnaur","Bijni","Bijnor","Bijolia","Bijpur","Bijua","Bikampur","Bikaner",
        "Bikapur","Bikramganj","Bilaigarh","Bilaphond Pass","Bilara","Bilari","Bilariganj","Bilasipara","Bilaspur","Bilaspur",
        "Bilaspur","Bilaspur","Bilaspur","Bilaspur","Bilaspur","Bilawar","Bilehra","Bilgram","Bilheri","Bilikahalli",
        "Bilimora","Billi","Billun","Biloli","Bilrayaganj","Bilsanda","Bilsar","Bilsara","Bilsi","Bilthra",
        "Bimgal","Bimlipatam","Bimpur","Bina","Binandapur","Binauli","Binaur","Bind","Bindki","Bindra Nawagarh",
        "Bini","Binika","Binnypet","Binpur","Bir","Bir","Bir","Bira","Birati","Birbhum",
        "Birbi","Birdha","Birdpur","Birgi","Birhar","Birla Mandir","Birla Mandir","Birla Matushi Sabhagar","Birla Planetarium","Birmitrapur",
        "Birnagar","Birpur","Birpur","Birpur Katra","Birslipur","Birur","Bisa","Bisai","Bisalpur","Bisau",
        "Bisauli","Bisenda","Bishanwara","Bishemnagar","Bishenpur","Bishnah","Bishnath","Bishnupur","Biskohar","Bisrakh",
        "Bisrampur","Bissamcuttack","Bissan","Bissau","Biswan","Bithar","Bithur","Biyavra","Blue Mountain","Bobbili",
        "Bodai","Bodeli","Bodhan","Bodinayakkanur","Boga","Bohrt","Bokad","Bokajan","Bokaro","Bolangir",
        "Bolarum","Bolidh","Bolpur","Bombay","Bomdilla","Bommanahalli","Bonaigarh","Bongaigaon","Bonsari","Borai",
        "Boram","Borasambar","Bordehi","Borgao","Bori","Bori","Borio","Borivili","Borondi","Borsad",
        "Bosna","Boso","Botad","Botanical Garden","Bow Bazar","Bowringpet","Brace Bridge","Brahmakund","Brahmapur","Brahmapuri",
        "Brahmapuri","Brahmaur","Bramhapuri","Bridgmanganj","Brij Vihar","Brijnagar","Brijpuri","Brindaban","Broach","Bruint",
        "Bud","Budaun","BudBud","Buddh Gaya","Buddha Vihar","Budge","Budhalda","Budhamghat","Budhana","Budhlada",
        "Budreshwar","Bug","Buha","Bujudhih","Bukkapatnam","Buksadhar","Bulandshahr","Buldana","Buldur","Bulsar",
        "Bundi","Bundu","Bungtlang","Bunji","Bupsandra","Burda","Burdul","Burdwan","Burero","Burhai",
        "Burhanpur","Burhar","Buria","Burnpur","Burzil Pass","Bus Depot Dharavi","Bus Depot S.T.","Butana","Butcher","Buxara Road",
        "Buxur","Byadgi","Byappannahalli","Byatrayanapura","Byculla"
        };
                       
 // Must hold exactly as many records as CityinArray, in the same order. The declared size 1044
 // makes the compiler reject an initializer with a different count.
 CityinData = new String[1044]{
    "W.B.#Calcutta#22:38N#88:20E#","##31:31N#75:17E#","##26:06N#74:19E#","W.B.#Calcutta#22:34N#88:21E#","U.P.##27:57N#81:34E#","U.P.##26:10N#79:29E#","M.P.##22:44N#77:59E#","Del.#Delhi#28:42N#77:17E#","Del.#Delhi#28:42N#77:17E#","U.P.##25:32N#80:42E#",
    "##24:08N#71:42E#","U.P.##25:33N#82:19E#","##25:15N#78:28E#","##22:51N#88:14E#","Del.#Delhi#28:44N#77:16E#","U.P.##28:43N#77:51E#","Raj.##26:43N#69:38E#","##28:30N#76:59E#","##24:01N#87:10E#","Kar.#Bangalore#13:02N#77:39E#",
    "J&K.##35:10N#74:04E#","Guj.##23:22N#70:18E#","##18:40N#81:16E#","M.P.##25N#80:06E#","U.P.##28:54N#78:14E#","##26:27N#81:07E#","Ori.##22:09N#85:20E#","Tel.#Hyderabad#17:22N#78:24E#","Ker.##11:36N#75:34E#","Bih.##24:54N#85:07E#",
    "A.P.##13:58N#77:14E#","H.P.#Chaghati#32:49N#77:28E#","Ori.##21:50N#85:22E#","Kar.##15:58N#75:45E#","Ori.##22:04N#86:06E#","##22:54N#87:33E#","U.P.##25:18N#80:38E#","Guj.##22:72N#73:42E#","U.P.##29:42N#77:32E#","##34:01N#74:43E#",
    "##25:54N#85:07E#","##22:54N#88:14E#","##23:17N#88:32E#","U.P.##25:54N#82:27E#","Del.##28:47N#77:06E#","M.P.##23:01N#75:16E#","Mah.##20:52N#77:44E#","Raj.##25:47N#74:18E#","U.P.##27:01N#81:27E#","U.P.##25:24N#82:38E#",
    "##22:59N#86:43E#","U.P.##30:44N#79:29E#","##30:44N#79:16E#","U.P.##30:18N#77:39E#","U.P.##25:46N#82:49E#","Har.##28:24N#77:03E#","##22:44N#88:47E#","A.P.##14:46N#79:02E#","W.B.#Calcutta#22:36N#88:22E#","Bih.##27:08N#84:04E#",
    "Kar.##16:14N#75:47E#","Kar.#Bangalore#13:01N#77:37E#","U.P.##27:13N#83:31E#","Guj.##20:59N#70:57E#","##21:30N#71E#","M.P.##22:22N#75:57E#","Bih.##26:02N#84:30E#","M.P.##26:30N#77:49E#","##23:11N#86:42E#","##23:13N#88:53E#",
    "##24:02N#88:32E#","W.B.##26:5N#88:55E#","W.B.##26:5N#88:55E#","Kar.##13:46N#77:48E#","Utr.##29:50N#79:46E#","Kar.##16:34N#76:04E#","M.P.##22:22N#74:49E#","J&K.##34N#73:49E#","U.P.##26:25N#83:07E#","U.P.##27:14N#80:18E#",
    "##22:08N#87:54E#","U.P.##27:24N#81:44E#","##31:38N#77:24E#","W.B.##23:11N#86:04E#","U.P.##28:56N#77:14E#","H.P.##31:14N#77:33E#","##22:39N#76:21E#","##22:28N#87:59E#","Bih.##24:04N#85:50E#","Raj.##25:22N#74:03E#",
    "W.B.##26:53N#88:36E#","Raj.##26:49N#75:36E#","Bih.##24:31N#84:54E#","##22:36N#88:26E#","##23:19N#88:39E#","U.P.##26:52N#78:36E#","Bih.##26:17N#87:49E#","Har.##28:42N#76:54E#","Har.##28:42N#76:54E#","Raj.##27:41N#76:42E#",
    "Ori.##22:22N#86:10E#","W.B.##22:04N#86:47E#","Bih.##22:17N#86:43E#","W.B.##24:06N#88:18E#","Bih.##26:05N#86:08E#","U.P.##28:43N#79:30E#","Bih.##25:57N#86:03E#","##28:24N#78:37E#","H.P.##31:46N#76:56E#","Har.##28:38N#75:39E#",
    "##28:37N#77:24E#","U.P.##27:35N#81:36E#","U.P.##27:07N#81:27E#","M.P.##25:42N#77:27E#","Raj.##27:50N#76:10E#","U.P.##25:51N#80:38E#","##25:22N#78:24E#","W.B.##22:47N#88:20E#","Bih.##24:29N#86:42E#","M.P.##22:04N#80:36E#",
    "##22:51N#88:16E#","Bih.##24:52N#86:22E#","H.P.##32:02N#76:40E#","U.P.##29:55N#79:37E#","M.P.##24:43N#81:25E#","##15:49N#74:52E#","##23:07N#88:14E#","##22:52N#88:16E#","Kar.##13:53N#74:38E#","##24N#81:23E#",
    "##18:26N#82:30E#","Bih.##26:45N#85:16E#","Del.#Delhi#28:41N#77:09E#","Raj.##27:27N#76:11E#","Kar.#Bangalore#13:04N#77:40E#","Kar.#Bangalore#13:06N#77:40E#","Del.#Delhi#28:36N#77:08E#","##21:39N#89:54E#","##22:27N#88:11E#","W.B.#Calcutta#22:34N#88:22E#",
    "##22:57N#87:28E#","Guj.##23:06N#71:47E#","W.B.##22:29N#88:11E#","##25:54N#90:31E#","##28:32N#77:01E#","M.P.##23:21N#74:39E#","Ori.##21:15N#85:08E#","M.P.##24:36N#77:17E#","##22:32N#83:25E#","Bih.##23N#85E#",
    "U.P.##26:40N#79:10E#","Raj.##24:43N#71:11E#","##22:24N#88:11E#","##25:35N#86:16E#","Bih.##25:28N#85:32E#","Bih.##25:28N#85:31E#","##22:25N#88:22E#","##32:28N#75:56E#","##26:43N#89:39E#","W.B.#Calcutta#22:35N#88:17E#",
    "M.P.##24:15N#79:17E#","##27:51N#93:56E#","##22:52N#88:07E#","Ass.##25N#93:06E#","M.P.##21:48N#80:16E#","Raj.##26:45N#76:50E#","Tel.#Hyderabad#17:22N#78:24E#","T.N.#Chennai#13:07N#80:13E#","##18:54N#78:17E#","M.P.##23:42N#79:23E#",
    "U.P.##27:10N#80:21E#","Raj.##27:45N#71:32E#","##22:58N#88:32E#","Ori.##20:43N#83:29E#","Mah.##20:40N#76:51E#","W.B.#Calcutta#22:36N#88:22E#","##22:48N#88:13E#","##22:31N#88:08E#","U.P.##23:07N#86:13E#","##8:26N#77:03E#",
    "Ass.##26:7N#91:30E#","##22:59N#73:22E#","Ori.##21:31N#86:59E#","Del.#Delhi#28:42N#77:17E#","##24:45N#79:03E#","H.P.##32:50N#75:58E#","##19:08N#73:06E#","##28:57N#77:27E#","Kar.#Bangalore#12:58N#77:34E#","Ori.##21:31N#86:59E#",
    "##19:52N#79:25E#","W.B.#Calcutta#22:39N#88:21E#","Raj.##25:41N#72:51E#","##22:22N#87:33E#","W.B.#Calcutta#22:32N#88:22E#","Del.#Delhi#28:40N#77:08E#","Raj.##21:10N#73:20E#","##21:38N#87:20E#","##21:58N#86:38E#","W.B.#Calcutta#22:32N#88:22E#",
    "##21:52N#87:35E#","##22:44N#88:19E#","Ass.##26:09N#92:09E#","Del.#Delhi#28:40N#77:10E#","A.P.##19:05N#78:20E#","Tri.##24:07N#91:32E#","Har.##28:20N#77:19E#","##22:44N#88:21E#","##19:50N#79:22E#","Kar.#Bangalore#12:58N#77:38E#",
    "Mah.#Mumbai#18:56N#72:51E#","Kar.##13:24N#77:46E#","Bih.##25:26N#86:19E#","U.P.##25:45N#84:09E#","Ori.##20:12N#82:58E#","W.B.##22:39N#88:20E#","W.B.##22:40N#88:07E#","Chh.##20:43N#81:13E#","M.P.##22:09N#82:31E#","Chh.##21:40N#82:10E#",
    "##31:10N#77:11E#","Raj.##25:50N#72:21E#","Del.#Delhi#28:44N#77:17E#","W.B.##23:06N#86:13E#","U.P.##27:25N#82:10E#","J&K.##35:30N#76:10E#","Ass.##27:51N#93:56E#","W.B.##22:05N#88E#","##22:39N#88:16E#","Bih.##23:50N#84:54E#",
    "W.B.##25:13N#88:46E#","Ker.##11:30N#75:48E#","W.B.#Calcutta#22:36N#88:20E#","##24:14N#86:49E#","##22:46N#88:31E#","##22:31N#88:28E#","Ori.##22:13N#86:15E#","W.B.##26:03N#89:33E#","##22:42N#88:31E#","Raj.##26:33N#76:24E#",
    "##18:58N#73:03E#","##24:37N#86:25E#","##25:33N#82:19E#","##22:13N#86:15E#","M.P.##24:52N#78:09E#","M.P.#Tikamgarh#25:08N#79:05E#","M.P.#Raisen#23:12N#78:20E#","##6:56N#93:54E#","Ori.##19:50N#85:15E#","U.P.##25:20N#83E#",
    "W.B.##26:44N#89:03E#","Kar.#Bangalore#12:56N#77:33E#","Kar.#Bangalore#12:56N#77:33E#","Kar.#Bangalore#12:55N#77:34E#","Kar.#Bangalore#12:56N#77:32E#","Bih.##23:59N#85:47E#","Kar.#Bangalore#13:01N#77:40E#","Raj.##26:55N#77:23E#","U.P.##25:28N#80:20E#","M.P.##24:01N#78:59E#",
    "H.P.##31:38N#77:27E#","A.P.##16:28N#82:03E#","Guj.##21:48N#72:14E#","Guj.##22:50N#70:20E#","U.P.##31N#78:33E#","M.P.##24:57N#77:34E#","##22:56N#88:22E#","Kar.#Bangalore#12:53N#77:39E#","##22:52N#85:24E#","##23:40N#81:02E#",
    "Raj.##27:01N#76:33E#","##22:44N#88:26E#","##34:25N#74:39E#","W.B.##22:53N#86:31E#","Mah.##19:04N#72:58E#","Mah.#Mumbai#19:03N#72:50E#","Mah.##19:03N#72:50E#","W.B.##22:52N#86:13E#","##28:44N#77:23E#","Ori.##21:47N#85:02E#",
    "Raj.##25:32N#74:42E#","H.P.##30:38N#77:15E#","##31:11N#75:59E#","Kar.##13N#77:35E#","A.P.##15:19N#78:17E#","W.B.##23:01N#88:50E#","Kar.##12:58N#78:12E#","U.P.##26:54N#80:12E#","U.P.##26:12N#79:10E#","Ori.##22:10N#86:32E#",
    "Mah.#Mumbai#19:11N#72:50E#","U.P.##26:39N#80:48E#","Raj.#Jaipur#26:54N#75:49E#","J&K.##33:30N#75:18E#","H.P.##31:38N#77:18E#","Bih.##24:53N#86:56E#","W.B.##22:59N#87:23E#","Kar.##14:55N#75:23E#","U.P.##27:42N#82:14E#","U.P.##22:47N#78:37E#",
    "Ori.##20:20N#85:35E#","Ori.##20:20N#85:35E#","Bih.##25:36N#85:07E#","##22:48N#88:14E#","Mah.##17:57N#73:04E#","W.B.##23:14N#87:05E#","Bih.##25:53N#87:11E#","Del.#Delhi#28:42N#77:07E#","Bih.##23:38N#85E#","##23:24N#87:45E#",
    "U.P.##24:42N#78:44E#","##22:27N#87:22E#","##22:58N#88:24E#","##20:47N#73:25E#","U.P.##25:54N#84:13E#","U.P.##26:32N#83:21E#","Raj.##24:18N#74:32E#","U.P.#Jhansi#24:51N#78:28E#","Bih.##24:49N#87:02E#","U.P.#Basti#27:11N#82:47E#",
    "W.B.##25:25N#88:30E#","##24:10N#86:41E#","Ori.##21:59N#85:25E#","Raj.##26:42N#77:23E#","##22:32N#88:25E#","Raj.##27:42N#76:20E#","U.P.##27:22N#81:15E#","A.P.##18:20N#77:54E#","Raj.##23:32N#74:28E#","Bih.##23:16N#85:50E#",
    "U.P.##27:55N#79:49E#","##21:29N#70:05E#","##22:35N#88:19E#","W.B.#Calcutta#22:35N#88:20E#","Guj.##21:31N#70:09E#","Kar.##12:54N#75E#","Pun.##30:32N#76:42E#","J&K.##32:41N#74:55E#","Raj.##27:22N#72:23E#","Del.#Delhi#28:36N#77:14E#",
    "A.P.#Parkasam#15:54N#80:32E#","A.P.#Guntur#16:22N#80:27E#","##26:59N#73:02E#","Guj.#Ahmedabad#23:01N#72:38E#","Raj.#Jaipur#26:56N#75:50E#","Kar.#Bangalore#12:57N#77:32E#","U.P.##25:15N#81:42E#","U.P.#Ghajipur#25:31N#83:52E#","U.P.#Allahabad#25:15N#81:42E#","##22:57N#86:24E#",
    "W.B.#Calcutta#22:35N#88:21E#","Bih.##25:04N#87:29E#","Del.#Delhi#28:40N#77:12E#","Bih.##22:09N#85:23E#","W.B.##23:10N#86:50E#","##21:43N#86:38E#","H.P.##32:42N#77:30E#","U.P.##26:56N#81:11E#","W.B.##23:01N#86:20E#","W.B.#Calcutta#22:38N#88:21E#",
    "U.P.#Azamgarh#26:08N#83:33E#","Bih.#Nalanda#25:07N#85:25E#","M.P.##24:30N#79:35E#","U.P.#Ballia#25:56N#84:09E#","U.P.#Varanasi#25:26N#82:49E#","H.P.##31:20N#77:22E#","Ori.##21:25N#83:35E#","W.B.#Calcutta#22:39N#88:22E#","W.B.##23:01N#86:22E#","W.B.##22:38N#88:22E#",
    "Bih.##25:47N#87:06E#","Bih.##24:53N#87:01E#","Bih.##25:46N#85:33E#","M.P.##24:17N#78:56E#","Bih.##25:14N#84:26E#","Bih.##24:07N#86:14E#","Ori.##21:33N#85:01E#","W.B.##22:45N#88:20E#","##22:27N#88:22E#","W.B.##23:20N#86:08E#",
    "##21:42N#87:04E#","Mah.##18:12N#74:39E#","##20:24N#85:22E#","J&K.##34:12N#74:24E#","Raj.##25:08N#76:36E#","Ass.##26:20N#91:03E#","Bih.##25:31N#87:23E#","##21:43N#86:44E#","W.B.##22:48N#87E#","W.B.##22:44N#88:31E#",
    "T.N.#Chennai#13:03N#80:16E#","##22:25N#86:37E#","M.P.##23:36N#75:18E#","##28:34N#77:22E#","Bih.##26:22N#84:36E#","M.P.##25:02N#80:38E#","U.P.##24:57N#82:15E#","M.P.##25:42N#78:23E#","Bih.##25:28N#85:59E#","U.P.##29:06N#77:15E#",
    "Bih.##25:15N#85:42E#","##22:06N#85:20E#","Mah.#Mumbai#19:02N#72:56E#","U.P.##25:49N#82:51E#","W.B.##23:15N#87:52E#","M.P.##24:30N#82:28E#","Bih.##24:23N#83:43E#","Guj.##21:07N#73:07E#","U.P.##28:20N#79:24E#","M.P.##23N#78:18E#",
    "Meg.##25:16N#90:13E#","M.P.##25:42N#77:12E#","##29:52N#75:42E#","Bih.##24:51N#85:33E#","##22:48N#88:27E#","Bih.##25:45N#86:49E#","Ori.##21:38N#83:33E#","U.P.##25:08N#81:26E#","M.P.##25:40N#77:03E#","U.P.##26:30N#83:11E#",
    "T.N.##11:49N#77:33E#","Bih.##25:29N#85:43E#","U.P.##26:16N#83:44E#","##26:17N#83:30E#","Ori.##20:24N#88:22E#","Bih.##26:18N#85:45E#","U.P.##27:21N#78:11E#","U.P.##29:32N#78:32E#","##26:02N#86:36E#","Bih.##26:19N#84:27E#",
    "Bih.##24:52N#87:47E#","Bih.##25:02N#86:18E#","Bih.##24:19N#85:25E#","U.P.##27:29N#82:48E#","Bih.##25:18N#86:02E#","Raj.##26:39N#77:37E#","Raj.##24:25N#74:45E#","##22:45N#73:52E#","Bih.##25:17N#86:35E#","Ori.##21:52N#86:48E#",
    "W.B.##23:27N#87:18E#","##23:37N#85:29E#","##25:27N#84:08E#","M.P.##22:54N#77:40E#","##24:10N#85:53E#","U.P.##30:48N#78:12E#","##22:13N#78:42E#","Raj.##25:43N#71:25E#","M.P.##23:01N#75:28E#","Pun.##30:26N#75:33E#",
    "W.B.##26:30N#88:52E#","M.P.##25:29N#76:42E#","Guj.##22:18N#73:13E#","##24:54N#81:56E#","M.P.##24:06N#81:10E#","Ass.##26:16N#93:50E#","Ass.##26:20N#91:02E#","W.B.##22:45N#88:20E#","U.P.##27:38N#77:22E#","Raj.##28:12N#72:08E#",
    "Mah.##18:14N#75:48E#","Mah.##20:30N#77:06E#","##24:18N#77:11E#","M.P.##19:06N#81:30E#","##22:33N#88:16E#","##26:47N#79:13E#","Bih.##26:02N#86:36E#","Guj.##21:40N#73:02E#","##22:46N#88:14E#","W.B.##22:22N#88:25E#",
    "W.B.##23:45N#87:06E#","Bih.##24:53N#84:13E#","M.P.##24:36N#80:24E#","A.P.##18:54N#84:40E#","U.P.##27:50N#79:33E#","Bih.##23:12N#84:18E#","U.P.##25:23N#78:42E#","M.P.##22:16N#76:03E#","Har.##29:20N#75:58E#","M.P.##22:02N#74:56E#",
    "U.P.##25:32N#79:08E#","M.P.##24:36N#80:24E#","Bih.##25:08N#83:49E#","M.P.##25:09N#78:21E#","##28:39N#77:08E#","Del.#Delhi#28:40N#77:08E#","Del.#Delhi#28:34N#77:10E#","Del.#Delhi#28:35N#77:10E#","##22:12N#88:42E#","Bih.##26:08N#87:28E#",
    "##18:55N#77:53E#","Bih.##25:59N#85:04E#","M.P.##24:49N#79:49E#","Bih.##25:14N#86:23E#","##17:52N#76:57E#","Kar.#Bangalore#12:56N#77:35E#","Kar.#Bangalore#13:04N#77:35E#","Kar.#Bangalore#13N#77:32E#","Raj.##26:45N#77:32E#","H.P.##31:30N#78:30E#",
    "Tel.#Hyderabad#17:23N#78:29E#","U.P.#Bulandshahar#28:40N#78:6E#","Pun.#Patiala#30:42N#76:29E#","Bih.##22:52N#84:57E#","Mah.##20:10N#77:11E#","T.N.#Chennai#13:06N#80:16E#","W.B.##22:38N#88:52E#","Bih.##22:52N#84:53E#","M.P.##20:16N#81:02E#","Mah.##19:22N#77:10E#",
    "M.P.##23:51N#77:56E#","J&K.##32:29N#75:51E#","##19:21N#72:52E#","##21:41N#87:03E#","##19:05N#82:04E#","U.P.##26:48N#82:44E#","Del.#Delhi#28:41N#77:16E#","##22:47N#88:12E#","##22:49N#88:25E#","Raj.##27:06N#76:32E#",
    "Pun.##31:48N#75:17E#","##22:31N#88:15E#","##22:47N#88:20E#","Bih.##26:21N#87:14E#","##26:21N#87:14E#","##24:07N#79:21E#","Ori.##20:12N#83:59E#","Del.#Delhi#28:34N#77:17E#","J&K.##34:6N#74:48E#","##33:06N#75:19E#",
    "Ori.##20:50N#84:25E#","Guj.##22N#72:15E#","H.P.##32:48N#75:59E#","U.P.##27:27N#81:25E#","##26:28N#88:55E#","##26:34N#86:16E#","##22:29N#88:10E#","##24:18N#74:32E#","##22:18N#86:10E#","Mah.##16:35N#73:55E#",
    "Guj.##22:02N#72:16E#","Har.##28:05N#76:38E#","##22:25N#88:12E#","Raj.##26:55N#77:18E#","##36:22N#76:49E#","Pun.##31:57N#75:50E#","Raj.##26:02N#74:02E#","Guj.##22:32N#70:02E#","Raj.##24:41N#73:47E#","W.B.#Calcutta#22:37N#88:24E#",
    "Tel.#Hyderabad#17:21N#78:28E#","U.P.##28:49N#77:34E#","##23:36N#78:20E#","Del.#Delhi#28:32N#77:13E#","Pun.##31:40N#75:30E#","Raj.##24:57N#75:06E#","Bih.##25:25N#86:08E#","W.B.##22:31N#88:19E#","U.P.##30:09N#77:36E#","M.P.##25:38N#78:06E#",
    "U.P.##27:45N#81:23E#","##28:38N#77:24E#","Guj.#Ahmedabad#23N#72:35E#","##25:42N#77:27E#","Raj.##27:52N#76:20E#","U.P.##27:30N#80:02E#","Del.#Delhi#28:44N#77:18E#","Ker.##12:24N#75:04E#","Kar.#Bangalore#13:03N#77:33E#","U.P.##26:49N#79:40E#",
    "Bih.##24:58N#84:59E#","U.P.##25:56N#81:59E#","U.P.#Pratapgarh#25:55N#82E#","M.P.##18:46N#81:21E#","Bih.##26:49N#85:43E#","U.P.##25:16N#79:40E#","Bih.##25:43N#86:24E#","##19:02N#79:30E#","Mah.##19:36N#74:40E#","##19:01N#73:02E#",
    "##23:17N#87:09E#","##22:05N#87:21E#","W.B.##23:55N#88:15E#","W.B.#Calcutta#22:34N#88:23E#","Kar.##15:54N#74:36E#","W.B.#Calcutta#22:36N#88:23E#","U.P.##25:47N#83:13E#","Bih.##24:58N#86:35E#","##22:17N#86:57E#","W.B.##23:18N#87:15E#",
    "A.P.##16:35N#80:04E#","Kar.##12:58N#76:44E#","Kar.##15:11N#76:54E#","##22:57N#88:09E#","Tri.##23:15N#91:25E#","##19:02N#73:03E#","M.P.##24:05N#80:05E#","Bih.##26:27N#85:25E#","Kar.##13:08N#75:51E#","W.B.#Calcutta#22:38N#88:21E#",
    "W.B.#Calcutta#22:38N#88:22E#","Kar.#Bangalore#12:56N#77:40E#","##24:11N#87:37E#","Kar.#Bangalore#13N#77:40E#","Bih.##24:19N#86:22E#","W.B.#Calcutta#22:36N#88:22E#","Bih.##25:45N#87:49E#","U.P.##27:18N#80:27E#","Bih.##26:27N#85:54E#","Kar.#Bangalore#13N#77:36E#",
    "Bih.##25:38N#84:32E#","M.P.##24:03N#81:23E#","##22:31N#88:31E#","Guj.##23:24N#68:38E#","Del.#Delhi#28:33N#77:11E#","Guj.##29:41N#73:39E#","##22:51N#88:12E#","##23:36N#81:51E#","M.P.##23:40N#77:25E#","W.B.##24:06N#88:15E#",
    "W.B.##24:06N#88:19E#","Ori.##19:21N#84:51E#","U.P.##25:54N#79:54E#","Har.##28:44N#76:37E#","W.B.#Calcutta#22:33N#88:22E#","Bih.##23:47N#85:57E#","H.P.##31:18N#76:48E#","##24:08N#80:17E#","T.N.#Chennai#12:59N#80:16E#","Bih.##26:11N#84:40E#",
    "Raj.##28N#75:45E#","M.P.##23:32N#77:49E#","##22:55N#88:14E#","##21:50N#77:59E#","Miz.##23:47N#92:35E#","##21:44N#86:51E#","Bih.##26:49N#84:30E#","M.P.##21:55N#77:54E#","U.P.#Mainpuri#27:13N#79:18E#","U.P.#Hamirpur#25:46N#79:55E#",
    "Ker.##11:11N#75:49E#","Guj.##22:27N#69:12E#","U.P.##25:59N#82:02E#","##16:31N#80:37E#","##22:57N#88:27E#","Guj.##24:08N#71:42E#","##23:59N#88:15E#","Bih.##25:04N#83:39E#","Guj.##23:12N#71:23E#","Raj.##25:40N#71E#",
    "U.P.##26:11N#82:04E#","J&K.##32:56N#75:47E#","Har.##27:55N#77E#","Pun.##30:30N#75:22E#","M.P.##24:47N#77:24E#","##23:36N#87:42E#","Mah.##21:22N#79:37E#","U.P.##25:24N#82:35E#","Kar.##13:42N#75:08E#","Raj.##29:08N#75:14E#",
    "A.P.##17:42N#80:59E#","Raj.##25:36N#73E#","W.B.##22:15N#88:24E#","Ori.##21:05N#86:36E#","Kar.##13:52N#75:43E#","##22:50N#88:21E#","##22:41N#88:12E#","##25:12N#87:29E#","Bih.##25:14N#86:59E#","M.P.##26:02N#78:26E#",
    "##24:05N#88:29E#","Del.#Delhi#28:35N#77:16E#","Del.#Delhi#28:41N#77:09E#","Bih.#Patna#25:51N#85:18E#","Bih.#Shahabad#24:57N#83:36E#","U.P.##26:13N#80:46E#","Del.#Delhi#28:44N#77:11E#","A.P.##19:08N#77:59E#","Raj.##24:48N#75:36E#","M.P.##21:40N#77:39E#",
    "Raj.##24:59N#75:40E#","U.P.##31:01N#78:15E#","A.P.##19:06N#77:58E#","Del.#Delhi#28:43N#77:15E#","H.P.##31:24N#76:28E#","##19:11N#73:08E#","Del.#Delhi#28:45N#77:10E#","##18:13N#73:53E#","Kar.##18:04N#77:10E#","Ori.##22:25N#86:30E#",
    "W.B.##25:17N#87:52E#","M.P.##21:50N#76:32E#","Mah.##20:08N#79:10E#","Mah.##21:10N#79:41E#","##22:37N#88:13E#","U.P.##27:10N#82:33E#","M.P.##25:44N#78:44E#","##18:53N#72:59E#","Mah.#Mumbai#19:10N#72:56E#","U.P.##27:43N#81:51E#",
    "##22:31N#88:37E#","Guj.##22:03N#69:55E#","Ori.##19:58N#84:40E#","M.P.##21:48N#80:36E#","M.P.##24:32N#75:50E#","##27:02N#82:30E#","##21:56N#69:47E#","Pun.##31:30N#76:55E#","##18:52N#80:26E#","Bih.##26:18N#86:44E#",
    "U.P.##27:23N#80:17E#","U.P.##25:13N#80:46E#","Del.#Delhi#28:41N#77:11E#","M.P.##23:42N#81:50E#","Raj.##27:13N#77:29E#","U.P.##26:45N#79:14E#","##25:50N#80:09E#","H.P.##31:46N#76:07E#","U.P.##27:04N#83:43E#","##28:53N#79:16E#",
    "Kar.#Bangalore#12:59N#77:34E#","Chh.##21:36N#81:56E#","W.B.##23:25N#87:55E#","##24:38N#74E#","Pun.##30:10N#74:58E#","Kar.##13:58N#74:34E#","U.P.##26:23N#83:56E#","W.B.##22:51N#88:31E#","##22:43N#88:25E#","##16:06N#80:47E#",
    "##22:57N#88:22E#","H.P.##30:42N#77:42E#","U.P.##26:58N#80:52E#","##21:46N#72:09E#","U.P.##27:02N#83:20E#","##28:40N#77:25E#","T.N.##11:28N#77:41E#","T.N.##11:50N#77E#","Guj.##21:46N#72:14E#","Raj.##24:25N#75:50E#",
    "##30:16N#76:02E#","Ori.##19:54N#83:10E#","W.B.#Calcutta#22:32N#88:21E#","Bih.##25:24N#87:30E#","U.P.##26:22N#84:10E#","Bih.##25:39N#87:09E#","Raj.##25:36N#73:05E#","Bih.##26:07N#86:24E#","M.P.##24:26N#81:46E#","Bih.##24:49N#86:37E#",
    "U.P.##26:42N#81:16E#","U.P.##26:59N#81:01E#","Del.#Delhi#28:40N#77:18E#","##28:45N#77:27E#","M.P.##21:52N#75:57E#","U.P.##29:42N#79:16E#","Bih.##27:30N#84:38E#","Chh.##21:13N#81:26E#","Guj.##24:13N#72:04E#","##23:30N#77:50E#",
    "##26:42N#81:16E#","Raj.##25:23N#74:39E#","A.P.##16:45N#81:10E#","Raj.##26:18N#71:30E#","A.P.##16:34N#81:35E#","J&K.##32:59N#74:06E#","M.P.##22:07N#80:48E#","Bih.##26:29N#86:57E#","M.P.##22:46N#88:08E#","M.P.##26:33N#78:47E#",
    "Raj.##24:30N#74:14E#","U.P.##27:42N#81:55E#","Mah.##19:05N#74:53E#","##20:58N#82:08E#","Raj.##25:01N#72:22E#","U.P.##26:18N#80:58E#","M.P.##25:48N#78:06E#","Mah.##19:18N#73:04E#","Har.##28:50N#76:10E#","##22:57N#88:20E#",
    "Del.#Delhi#28:35N#77:15E#","Guj.##21:59N#69:16E#","U.P.##26:12N#79:48E#","Har.##30:18N#77:32E#","M.P.##23:10N#77:41E#","Bih.##23:38N#86:27E#","Mah.##20:18N#75:50E#","Del.#Delhi#28:41N#77:17E#","U.P.##27:15N#79:11E#","A.P.##17:33N#78:55E#",
    "Raj.##23:41N#74:32E#","##22:59N#76:12E#","M.P.##23:17N#77:28E#","M.P.##18:50N#80:26E#","##19:12N#73:05E#","##28:42N#77:20E#","Mah.##18:10N#73:55E#","U.P.##29:22N#79:31E#","##28:43N#77:26E#","Ori.##20:52N#85:51E#",
    "Ori.##20:13N#85:50E#","##30:13N#75:06E#","Guj.##23:12N#69:54E#","Mah.#Mumbai#18:56N#72:50E#","Raj.##27:42N#70:50E#","##30:13N#76:27E#","Har.##28:21N#77:03E#","U.P.##29:08N#77:34E#","Mah.##21:01N#75:50E#","##27:02N#77:02E#",
    "##19:07N#73:04E#","T.N.##11:28N#79:38E#","M.P.##23:59N#76:56E#","Bih.##26:22N#87:46E#","Raj.##24:17N#73:26E#","##23:16N#70:20E#","M.P.##22:27N#80:42E#","Goa.##15:36N#73:57E#","Kar.##17:56N#77:35E#","Raj.##27:50N#74:25E#",
    "W.B.#Calcutta#22:35N#88:25E#","U.P.##26:19N#80:17E#","U.P.##26:48N#79:30E#","##22:50N#88:24E#","U.P.##26:20N#80:40E#","##26:38N#84:54E#","Bih.##25:13N#85:31E#","Bih.##25:7N#85:25E#","Bih.##25:44N#86:59E#","Del.#Delhi#28:44N#77:15E#",
    "U.P.##25:26N#79:21E#","Bih.##25:26N#86:57E#","Ass.##27:03N#93:54E#","Bih.##25:34N#84:51E#","M.P.##21:39N#75:21E#","##25:56N#74:38E#","U.P.##25:07N#82:23E#","M.P.#Morena#26:03N#77:22E#","Kar.##16:25N#75:47E#","##24:46N#77:48E#",
    "Kar.##16:50N#75:42E#","M.P.##18:48N#80:49E#","##21:15N#85:08E#","Chh.#Bastar#18:48N#80:55E#","M.P.##24:36N#79:30E#","J&K.##33:48N#75:6E#","##33:48N#75:06E#","M.P.##23:59N#80:41E#","##26:03N#77:22E#","M.P.##18:03N#81:25E#",
    "U.P.##25:28N#79:02E#","U.P.##26:44N#80:54E#","Ass.##26:31N#90:40E#","U.P.##29:22N#78:09E#","Raj.##25:08N#75:22E#","W.B.##22:56N#88:27E#","U.P.##28:17N#80:37E#","Raj.##27:43N#72:12E#","Raj.##28:01N#73:22E#","U.P.##26:30N#82:09E#",
    "Bih.##25:13N#84:15E#","M.P.##21:37N#82:47E#","J&K.##35:26N#76:59E#","Raj.##26:10N#73:48E#","U.P.##28:37N#78:48E#","##26:13N#83:13E#","##26:14N#90:14E#","U.P.##28:53N#79:16E#","##22:06N#82:12E#","Chh.##22:03N#82:12E#",
    "U.P.#B Shahar#28:24N#77:37E#","U.P.#Bhahraich#27:51N#82E#","Har.##30:18N#77:18E#","H.P.##31:18N#76:48E#","J&K.##32:37E#75:38E#","U.P.##27:14N#81:16E#","U.P.##27:10N#80:03E#","M.P.##23:47N#80:18E#","Kar.#Bangalore#12:53N#77:33E#","Guj.##20:45N#72:57E#",
    "U.P.##24:30N#82:59E#","Raj.##28:44N#74:40E#","Mah.##18:47N#77:42E#","U.P.##26:13N#83:13E#","U.P.##28:14N#79:56E#","U.P.##26:58N#81:54E#","W.B.##23:05N#88:10E#","U.P.##28:08N#78:52E#","U.P.##26:08N#83:53E#","A.P.##18:46N#78:26E#",
    "A.P.##17:54N#83:31E#","##22:36N#87E#","M.P.##24:09N#78:10E#","W.B.##22:2N#88:53E#","U.P.##29:06N#77:24E#","U.P.##26:53N#80:08E#","Bih.##25:19N#85:42E#","U.P.##26:02N#80:34E#","W.B.##20:40N#82:12E#","Ass.##27:39N#94:08E#",
    "Ori.##21:02N#83:51E#","Kar.#Bangalore#12:58N#77:33E#","W.B.##22:35N#86:56E#","Mah.##18:59N#75:50E#","H.P.##32:02N#76:48E#","M.P.##22:02N#76:32E#","M.P.##25:01N#80:15E#","##22:39N#88:27E#","W.B.##23:55N#87:32E#","##22:42N#86:41E#",
    "U.P.##24:32N#78:24E#","U.P.##27:23N#83:07E#","W.B.##22:41N#86:43E#","##26:28N#82:57E#","Del.#Delhi#28:38N#77:12E#","Tel.#Hyderabad#17:23N#78:28E#","Mah.#Mumbai#18:57N#72:50E#","T.N.#Chennai#13:01N#80:15E#","##22:24N#84:46E#","##23:14N#88:33E#",
    "M.P.##26:08N#77:08E#","Bih.##26:30N#86:59E#","U.P.##27:12N#81:48E#","Raj.##28:12N#72:08E#","Kar.##13:38N#76E#","##27:27N#96:56E#","##22:10N#86:24E#","U.P.##28:18N#79:48E#","Raj.##28:12N#75:08E#","U.P.##28:18N#78:55E#",
    "U.P.##25:24N#80:37E#","##24N#77:07E#","Ass.##28:02N#96:01E#","Man.##24:40N#93:45E#","##32:37N#74:52E#","Ass.##26:37N#93:11E#","W.B.##23:05N#87:20E#","U.P.##27:23N#82:34E#","##28:34N#77:26E#","M.P.##24:15N#83:56E#",
    "Ori.##19:34N#83:32E#","##28:12N#75:08E#","Raj.##28:17N#75:08E#","U.P.##27:30N#81E#","U.P.##26:25N#80:34E#","U.P.##26:37N#80:16E#","M.P.##23:56N#76:56E#","Miz.##22:35N#93:02E#","A.P.##18:32N#83:29E#","##22:48N#88:29E#",
    "Guj.##22:16N#73:42E#","A.P.##18:40N#77:51E#","T.N.##10:01N#77:21E#","Ass.##28:24N#94:39E#","J&K.##36:37N#74:05E#","##18:53N#72:58E#","##26:03N#93:49E#","Jha.##23:51N#86:02E#","Ori.##20:41N#83:30E#","A.P.##17:32N#83:30E#",
    "Ori.##20:50N#84:20E#","W.B.##23:40N#87:41E#","Mah.##18:58N#72:50E#","Ass.##27:15N#92:25E#","Kar.#Bangalore#12:54N#77:38E#","##21:47N#85:02E#","##26:28N#90:34E#","##19:04N#73:02E#","M.P.##20:05N#81:58E#","W.B.##23:20N#86:08E#",
    "Ori.##20:58N#83E#","M.P.##22:02N#78:21E#","Ori.##22:09N#84:15E#","M.P.##22:32N#74:42E#","Mah.##20:52N#79:04E#","Bih.##25:03N#87:35E#","Mah.#Mumbai#19:14N#72:51E#","Ori.##19:35N#82:20E#","Guj.##22:24N#72:59E#","##22:37N#88:30E#",
    "##22:58N#88:08E#","Guj.##22:12N#71:44E#","W.B.#Calcutta#22:34N#88:18E#","W.B.#Calcutta#22:34N#88:22E#","##12:59N#78:11E#","W.B.#Calcutta#22:31N#88:18E#","Ass.##27:52N#96:23E#","Ori.##19:21N#84:51E#","Raj.#Jaipur#26:53N#75:51E#","Del.#Delhi#28:42N#77:16E#",
    "H.P.##32:27N#76:32E#","Mah.##20:36N#79:57E#","##27:13N#83:20E#","Del.#Delhi#28:42N#77:07E#","Raj.##24:37N#76:12E#","Del.#Delhi#28:43N#77:16E#","##27:33N#77:44E#","Guj.##21:40N#73:02E#","Ass.##29:07N#96:08E#","##23:25N#87:30E#",
    "U.P.##28:02N#79:07E#","W.B.##23:25N#87:30E#","Bih.##24:42N#85E#","Del.#Delhi#28:41N#77:14E#","##22:29N#88:11E#","##29:54N#75:38E#","Bih.##25:57N#87:02E#","U.P.##29:17N#77:29E#","Pun.##29:56N#75:34E#","Guj.#Ahmedabad#23:05N#72:38E#",
    "##12:58N#77:35E#","Ass.##27:44N#93:59E#","##23:36N#86:32E#","A.P.##14:12N#77:46E#","W.B.##26:43N#89:39E#","U.P.##28:30N#77:49E#","Mah.##20:31N#76:18E#","H.P.##31:47N#77:58E#","Guj.##20:36N#73:03E#","Raj.##25:28N#75:42E#",
    "Bih.##23:08N#85:19E#","##22:20N#92:46E#","J&K.##35:40N#74:40E#","Kar.#Bangalore#13:03N#77:35E#","M.P.##25:50N#77:35E#","##19:07N#73:07E#","W.B.##23:15N#87:52E#","##24:39N#79:06E#","##24:21N#86:33E#","M.P.##21:18N#76:08E#",
    "##23:13N#81:32E#","Har.##30:09N#77:21E#","##23:40N#86:57E#","J&K.##34:50N#75:04E#","Mah.#Mumbai#19:04N#72:52E#","Mah.#Mumbai#19:01N#72:50E#","Har.##29:11N#76:41E#","Mah.##18:58N#72:54E#","W.B.#Calcutta#22:35N#88:18E#","Bih.##25:35N#84E#",
    "Kar.##14:38N#75:31E#","Kar.#Bangalore#13N#77:39E#","Kar.#Bangalore#13:05N#77:36E#","Mah.#Mumbai#18:59N#72:50E#"
   };
     }

        /// <summary>
        /// Rebuilds GCity's name and data lists from the built-in entries plus any user-added "B"
        /// places, interleaved in alphabetical order. The two lists are written in step, so index n
        /// of GlobalCityName always matches index n of GlobalCityData.
        /// </summary>
        public void CopyCityInData( ref GlobalCityVar GCity )
        {
            // Both lists are cleared together, so no entries left over from another letter stay
            // mixed in with these and the lists stay aligned.
            GCity.GlobalCityName.Clear();
            // Clearing comes before the file is read and before the merge, and gCode is set only
            // at the very end. So if GetDataFromFile or the merge throws, the shared lists are
            // left empty or partly filled, and gCode still holds whatever letter it held before
            // this call.
            GCity.GlobalCityData.Clear();
            // When no data file exists this table has no rows, so the merge below only copies the
            // built-in arrays.
            DataTable CityData = new DataTable();
            // CityFileExists is read through the class name, not through the GCity instance passed
            // in, so this is one setting shared by every GlobalCityVar object rather than a
            // property of the lists being filled.
            if (GlobalCityVar.CityFileExists)
            {
                // A new reader is made on each call. The merge below indexes every returned row by
                // the column names Place, Code, district, Latitude and Longitude, so the returned
                // table must have all five. DataRow's string indexer throws ArgumentException for
                // a column name the table lacks.
                NewAdditionOnCity newCity = new NewAdditionOnCity();
                // Asks for rows in the "Ind." group whose place starts with "B". The merge assumes
                // these rows are already in alphabetical order, because it only walks forward
                // through them.
                CityData = newCity.GetDataFromFile("Ind.", "B");
            }

            // j counts the file rows inserted so far. Each scan of the file rows starts at j, so
            // rows already placed before an earlier built-in name are not checked again.
            int j = 0;
            // Worked example, with built-in names "Baas" and "Baba Ghat" and file rows "Ba",
            // "Bab", "Bz". For "Baas", "Ba" sorts before it, so it is inserted and j becomes 1.
            // "Bab" and "Bz" sort after it, so "Baas" follows. For "Baba Ghat", the scan starts at
            // "Bab", which sorts before it because it is a prefix, so it is inserted and j becomes
            // 2. The result is Ba, Baas, Bab, Baba Ghat, and "Bz" is left for the tail loop. Each
            // built-in name rescans all remaining file rows, so the work grows with 1044 times the
            // number of unplaced rows.
            for (int i = 0; i < CityinArray.Length; i++)
            {
                // For each built-in name, this scans the remaining file rows and inserts the ones
                // that sort before it. For example, a file row "Babb" comes before "Babhar", since
                // "Babhar" sorts after it.
                for (int k = j; k < CityData.Rows.Count; k++)
                {
                    // CompareTo on strings uses the current culture's ordering, so the merge order
                    // can change with the machine's culture settings. A file row equal to the
                    // built-in name gives 0 and is not inserted here.
                    if (CityinArray[i].CompareTo(CityData.Rows[k]["Place"].ToString()) > 0)
                    {
                        // The file row's name goes in ahead of CityinArray[i], which is only added
                        // once this scan ends. Its record is appended in the next statement, so a
                        // name and its record are always added as a pair in every branch of this
                        // method, and neither list is ever appended to alone.
                        GCity.GlobalCityName.Add(CityData.Rows[k]["Place"].ToString());
                        // Builds a record in the same "Code#district#Latitude#Longitude#" shape as
                        // CityinData, so readers of GlobalCityData can split file rows and
                        // built-in rows the same way. Empty columns produce empty fields between
                        // the '#' separators.
                        GCity.GlobalCityData.Add(CityData.Rows[k]["Code"].ToString() + "#" + CityData.Rows[k]["district"].ToString() + "#" + CityData.Rows[k]["Latitude"].ToString() + "#" + CityData.Rows[k]["Longitude"].ToString() + "#");
                        // Moves the start of later scans past this row. A file row counts as used
                        // as soon as it sorts before some built-in name.
                        j++;
                    }
                }
                // The built-in name is added after any file rows that sort before it, and its
                // record is added at the same position.
                GCity.GlobalCityName.Add(CityinArray[i]);
                // The built-in record is copied as stored, while file records are composed from
                // columns. Worked example of equal names: with built-in "Bagh", "Bagh", "Baghar"
                // and a file row "Bagh", both built-in "Bagh" entries compare equal (0) and skip
                // it. "Baghar" compares greater, so the file row lands just before it. The order
                // becomes Bagh, Bagh, Bagh (file), Baghar, with every name still paired with its
                // own record.
                GCity.GlobalCityData.Add(CityinData[i]);
            }

            // File rows that sort after the last built-in name are added at the end, in order.
            for (int k = j; k < CityData.Rows.Count; k++)
            {
                // This loop starts at j, so rows already inserted during the main loop are
                // skipped. With no file rows, or when every row was placed, it runs zero times.
                // Example: a file row "Bz" sorts after "Byculla", the last built-in name, because
                // 'y' precedes 'z'. No scan in the main loop inserted it, so it is appended here.
                GCity.GlobalCityName.Add(CityData.Rows[k]["Place"].ToString());
                // This repeats the record layout built in the main loop. Any change to the field
                // order or separators has to be made in both places, so that file rows placed
                // mid-list and at the tail split the same way as the built-in CityinData records.
                GCity.GlobalCityData.Add(CityData.Rows[k]["Code"].ToString() + "#" + CityData.Rows[k]["district"].ToString() + "#" + CityData.Rows[k]["Latitude"].ToString() + "#" + CityData.Rows[k]["Longitude"].ToString() + "#");
            }

            // Records that the shared lists now hold the "b" set, so callers can tell which letter
            // is loaded.
            GCity.gCode = "b";
        }
    }
}
