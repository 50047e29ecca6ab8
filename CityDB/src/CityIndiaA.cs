using System;
using System.Data;


namespace CityDB
{
    /// <summary>
    /// Holds the built-in places whose names start with "A". Each place is split between a name
    /// array and a detail array. It fills shared global lists, merging in any user-supplied places
    /// for the same letter.
    /// </summary>
    public class CityIndiaA
    {
        /// <summary>
        /// Place names, sorted so that the merge with file rows can rely on alphabetical order. The
        /// order follows culture comparison, so "AGCR Enclave" sits among the "Ag" names. Names
        /// repeat, as with three "Adarsh Nagar" entries, when they are different places. Each index
        /// pairs with the same index in cityData, so the two arrays must keep equal length and the same
        /// order.
        /// </summary>
        string[] cityNames;
        /// <summary>
        /// Detail strings, one per entry in cityNames at the same index, in the form
        /// "State#District#Latitude#Longitude#" with a trailing '#'. State and district may be
        /// empty, giving "##" at the start, as in "##26:20N#90:40E#". Coordinates are
        /// degrees:minutes with a hemisphere letter. The minutes part is left out when it is zero,
        /// so "19N" means 19 degrees 0 minutes north and "80E" means 80 degrees east. Parsers must
        /// accept both forms.
        /// </summary>
        string[] cityData;

        /// <summary>
        /// Loads both arrays. This must happen before CopyCityInData.
        /// </summary>
        public void InitializeCityInArray(int Lmt1)
        {
            // Only this exact argument fills the tables. Any other value returns with cityNames and cityData
            // left unassigned, and a later CopyCityInData then fails with a NullReferenceException
            // on cityNames.Length. A second accepted call replaces both arrays with fresh copies.
            if (Lmt1 != 15026574)
                return;

            // Entries must stay sorted in the same culture-sensitive order used by
            // String.CompareTo in CopyCityInData. An out-of-order name makes file rows land in the
            // wrong position in the merged list. Duplicates are allowed and are kept as separate
            // entries.
            this.cityNames = new string[]{
            "A K Mukherjee Road"
            ,"A P Stadium Farm"
            ,"A. F. C."
            ,"Aarey Colony"
            ,"Abbigere"
            ,"Abdul Fazal Enclave"
            ,"Abdullahpur"
            ,"Abhanpur"
            ,"Abhayapuri"
            ,"Abhudaya Nagar"
            ,"Abids"
            ,"Abikapur"
            ,"Abiramapuram"
            ,"Abohar"
            ,"Abring"
            ,"Abu"
            ,"Abu Road"
            ,"Achalpur"
            ,"Achampet"
            ,"Achanta"
            ,"Achar"
            ,"Achariya Niketan"
            ,"Achhalda"
            ,"Achhibal"
            ,"Achhnera"
            ,"Achhota"
            ,"Adai"
            ,"Adambakkam"
            ,"Adampur"
            ,"Adapur"
            ,"Adarsh Nagar"
            ,"Adarsh Nagar"
            ,"Adarsh Nagar"
            ,"Adauli"
            ,"Adayar"
            ,"Adbhar"
            ,"Addanki"
            ,"Addatigala"
            ,"Adegaon"
            ,"Adesar"
            ,"Adh Chini"
            ,"Adhata"
            ,"Adhaura"
            ,"Adhoi"
            ,"Adigaon"
            ,"Adilabad"
            ,"Adilabad"
            ,"Adiramapattinam"
            ,"Adoni"
            ,"Adra"
            ,"Adugodi"
            ,"Adugudi Extension"
            ,"Adur"
            ,"Adyar"
            ,"Afaspida"
            ,"Afzalgarh"
            ,"Agahpur"
            ,"Agar"
            ,"Agara"
            ,"Agara Extension"
            ,"Agaram"
            ,"Agartala"
            ,"Agasan"
            ,"Agashi"
            ,"Agasode"
            ,"AGCR Enclave"
            ,"Aghil Pass"
            ,"Agia"
            ,"Agiaon"
            ,"Agil Dawan Pass"
            ,"Agori Khas"
            ,"Agra"
            ,"Agrahar Dasarahalli"
            ,"Agumbe"
            ,"Ahar"
            ,"Ahar"
            ,"Aharula"
            ,"Ahichhattra"
            ,"Ahinsa Ayurvedic College"
            ,"Ahiri"
            ,"Ahiri"
            ,"Ahmadgarh"
            ,"Ahmadnagar"
            ,"Ahmadpur"
            ,"Ahmadpur"
            ,"Ahmedabad"
            ,"Ahraula"
            ,"Ahraura"
            ,"Ahwa"
            ,"Aichwara"
            ,"Aigain"
            ,"Aihraura"
            ,"Aijal"
            ,"Ailnabad"
            ,"Aimangula"
            ,"Air India Building"
            ,"Air India Colony"
            ,"Airlines Hotel Building"
            ,"Airwa"
            ,"Ait"
            ,"Aizawl"
            ,"Ajaigarh"
            ,"Ajanta"
            ,"Ajay Enclave"
            ,"Ajgain"
            ,"Ajimganj"
            ,"Ajmer"
            ,"Ajmeri Gate"
            ,"Ajnala"
            ,"Ajra"
            ,"Akajhiri"
            ,"Akalkot"
            ,"Akaltara"
            ,"Akbar Kos Minar"
            ,"Akbarpur"
            ,"Akbarpur"
            ,"Akbarpur"
            ,"Akbars Mosque"
            ,"Akhegarh"
            ,"Akhnur"
            ,"Akkipet"
            ,"Akkithimmanhalli"
            ,"Aklera"
            ,"Akna"
            ,"Aknur"
            ,"Akodha"
            ,"Akodia"
            ,"Akola"
            ,"Akola"
            ,"Akot"
            ,"Akrabad"
            ,"Aksai Chin Lake"
            ,"Aktagh"
            ,"Akurli"
            ,"Alagapuram"
            ,"Alaknanda"
            ,"Alaknanda"
            ,"Alamdur"
            ,"Alamnagar"
            ,"Alampur"
            ,"Alampur"
            ,"Aland"
            ,"Alandur"
            ,"Alangudi"
            ,"Alapakkam"
            ,"Alapur"
            ,"Alaut"
            ,"Alawalpur"
            ,"Albaka"
            ,"Ali Khera"
            ,"Ali Rajpur"
            ,"Alibag"
            ,"Alibagh"
            ,"Aliganj"
            ,"Aliganj"
            ,"Aliganj"
            ,"Aligarh"
            ,"Aligarh"
            ,"Aligarh"
            ,"Alikhar"
            ,"Alipore"
            ,"Alipur"
            ,"Alipur"
            ,"Alipur Duar"
            ,"Alipura"
            ,"Alirajpur"
            ,"Aliwal"
            ,"Allagadda"
            ,"Allah Durg"
            ,"Allahabad"
            ,"Allahaganj"
            ,"Allahbas"
            ,"Allahwardipur"
            ,"Alleppey"
            ,"Allikher"
            ,"Allinagaram"
            ,"Allpur"
            ,"Allur"
            ,"Almora"
            ,"Along"
            ,"Alot"
            ,"Alpadi"
            ,"Alur"
            ,"Alwalpur"
            ,"Alwar"
            ,"Alwar Tirunagari"
            ,"Alwara"
            ,"Alwarpet"
            ,"Alwaye"
            ,"Ama"
            ,"Amagaon"
            ,"Amalapuram"
            ,"Amalner"
            ,"Amalner"
            ,"Amamalaipuram"
            ,"Amanganj"
            ,"Amaniganj"
            ,"Amar Colony"
            ,"Amar Palace & Fort"
            ,"Amar Vihar"
            ,"Amarapatah"
            ,"Amaravati"
            ,"Amarchand Mansion"
            ,"Amarda"
            ,"Amargarh"
            ,"Amarkantak"
            ,"Amarpatan"
            ,"Amarpur"
            ,"Amarpur"
            ,"Amarwara"
            ,"Amas"
            ,"Amatulla"
            ,"Amaule"
            ,"Amausi"
            ,"Amawan"
            ,"Ambad"
            ,"Ambagarh Fort"
            ,"Ambagon"
            ,"Ambah"
            ,"Ambahta"
            ,"Ambajogai"
            ,"Ambala"
            ,"Ambalapulai"
            ,"Ambarnath"
            ,"Ambasa"
            ,"Ambasamudram"
            ,"Ambaturai"
            ,"Ambavadi"
            ,"Ambawadi"
            ,"Ambedkar Nagar"
            ,"Ambeh"
            ,"Amber"
            ,"Amber Fort"
            ,"Ambesh"
            ,"Ambica Vihar"
            ,"Ambikanagar"
            ,"Ambikapur"
            ,"Amblipura"
            ,"Ambo"
            ,"Amboshe"
            ,"Ambur"
            ,"Amdanga"
            ,"Amdi"
            ,"Amer"
            ,"Amet"
            ,"Amethi"
            ,"Amethi"
            ,"Amhat"
            ,"Amili"
            ,"Amingaon"
            ,"Aminji Karai"
            ,"Amir Mahal"
            ,"Amitha"
            ,"Amjhera"
            ,"Amla"
            ,"Amla"
            ,"Amlagora"
            ,"Amloh"
            ,"Amnan"
            ,"Amnaur"
            ,"Amod"
            ,"Amola"
            ,"Ampam"
            ,"Amra"
            ,"Amrabad"
            ,"Amraiwadi"
            ,"Amraoti"
            ,"Amrapara"
            ,"Amrapur"
            ,"Amratpuri"
            ,"Amravati"
            ,"Amrawad"
            ,"Amreli"
            ,"Amreli"
            ,"Amreswar"
            ,"Amring"
            ,"Amritpuri"
            ,"Amritsar"
            ,"Amroha"
            ,"Amrutahalli"
            ,"Amrutnagar"
            ,"Amta"
            ,"Amtala"
            ,"Amwa Majhar"
            ,"Amy Rustomji Hall"
            ,"Anadapuram"
            ,"Anagaudi"
            ,"Anai Mydi"
            ,"Anakapalle"
            ,"Anamalai"
            ,"Anand"
            ,"Anand Niketan"
            ,"Anand Parbat"
            ,"Anand Vihar"
            ,"Anandanagar"
            ,"Anandanagar"
            ,"Anandapur"
            ,"Anandapur"
            ,"Anandlok"
            ,"Anandpur"
            ,"Anandpur"
            ,"Anandpur"
            ,"Anandpur Sahib"
            ,"Anandvas"
            ,"Anant Paith"
            ,"Anantapur"
            ,"Anantapur"
            ,"Ananthapur"
            ,"Anantnag"
            ,"Anara"
            ,"Anasandrapalya"
            ,"Anchipura"
            ,"Andal"
            ,"Andal"
            ,"Andaman"
            ,"Anderson Weir"
            ,"Andha Mughal"
            ,"Andheri"
            ,"Andheria Bagh"
            ,"Andhra L"
            ,"Andhra Mahila S. N. Home"
            ,"Andiyur"
            ,"Andol"
            ,"Andola"
            ,"Andrews Ganj"
            ,"Anekal"
            ,"Anepalya"
            ,"Angadipuram"
            ,"Angara"
            ,"Angul"
            ,"Ani"
            ,"Animudi Peak"
            ,"Anjad"
            ,"Anjangaon"
            ,"Anjanwel"
            ,"Anjar"
            ,"Anjengo"
            ,"Anjha"
            ,"Anji"
            ,"Anjidip Island"
            ,"Anjorpur"
            ,"Ankaleswar"
            ,"Ankola"
            ,"Anna Nagar"
            ,"Anna Nagar West"
            ,"Anna Park"
            ,"Anna University Campus"
            ,"Annapark"
            ,"Ansari Nagar"
            ,"Antri"
            ,"Antu"
            ,"Antur"
            ,"Anupgarh"
            ,"Anupgarli"
            ,"Anuppur"
            ,"Anupshahr"
            ,"Anur"
            ,"Anushakti Nagar"
            ,"Aonla"
            ,"Appavoo Nagar"
            ,"Aprunyi"
            ,"Ara"
            ,"Arai"
            ,"Arakkonam"
            ,"Araku"
            ,"Aram Nagar"
            ,"Arambagh"
            ,"Arambagh"
            ,"Aramda"
            ,"Arang"
            ,"Arang"
            ,"Arangan Gudda"
            ,"Arani"
            ,"Arantangi"
            ,"Arapanja"
            ,"Arapau"
            ,"Araraj"
            ,"Araria"
            ,"Araul"
            ,"Aravali Hills"
            ,"Arbaila"
            ,"Arcot (North)"
            ,"Argaon"
            ,"Argoal"
            ,"Argur"
            ,"Ariah"
            ,"Arigam"
            ,"Arinda"
            ,"Ariyalur"
            ,"Arjun Nagar"
            ,"Arjuni"
            ,"Arkalgud"
            ,"Arki"
            ,"Arkonam"
            ,"Armagon"
            ,"Armori"
            ,"Armur"
            ,"Arni"
            ,"Arnia Khurd"
            ,"Aroali"
            ,"Aron"
            ,"Aron"
            ,"Arpalli"
            ,"Arrah"
            ,"Arsapota"
            ,"Arsikere"
            ,"Arthal"
            ,"Arthala"
            ,"Aruku"
            ,"Arumbakkam"
            ,"Arumuganeri"
            ,"Aruppukottai"
            ,"Arvi"
            ,"Arwal"
            ,"Arya Nagar"
            ,"Asaltagunj"
            ,"Asanbani"
            ,"Asansol"
            ,"Asansol"
            ,"Asargar"
            ,"Asarwa"
            ,"Asati"
            ,"Ashkuman"
            ,"Ashok Enclave"
            ,"Ashok Nagar"
            ,"Ashok Nagar"
            ,"Ashok Nagar"
            ,"Ashok Nagar"
            ,"Ashok Vihar"
            ,"Ashoka Nagar"
            ,"Ashoknagar"
            ,"Ashta"
            ,"Ashta"
            ,"Ashta"
            ,"Ashta lakshmi Temple"
            ,"Ashti"
            ,"Ashti"
            ,"Ashti"
            ,"Asiad Centre"
            ,"Asifabad"
            ,"Asind"
            ,"Asirgarh"
            ,"Asiwan"
            ,"Aska"
            ,"Askole"
            ,"Askot"
            ,"Asmangadh Fort"
            ,"Asna"
            ,"Asna Hara"
            ,"Asonli"
            ,"Asope"
            ,"Asothar"
            ,"Aspur"
            ,"Assaye"
            ,"Assundi"
            ,"Astodia"
            ,"Astodia Chakla"
            ,"Astor"
            ,"Asvattanarayanapura"
            ,"Aswatthaberia"
            ,"Atari"
            ,"Atarra"
            ,"Ataur"
            ,"Ateha"
            ,"Ateli"
            ,"Ater"
            ,"Atghara"
            ,"Athaikhera"
            ,"Athamallik"
            ,"Athgarh"
            ,"Athni"
            ,"Atirampattinam"
            ,"Atmakur"
            ,"Atmakur"
            ,"Atmakur"
            ,"Atner"
            ,"Atnur"
            ,"Atpadi"
            ,"Atpur"
            ,"Atrampur"
            ,"Atrauli"
            ,"Atrauli"
            ,"Atraulia"
            ,"Atta"
            ,"Attapadi"
            ,"Attar"
            ,"Attikope"
            ,"Attingal"
            ,"Attur"
            ,"Atur"
            ,"Atzalpur"
            ,"Au"
            ,"Auagram"
            ,"Aul"
            ,"Auldan"
            ,"Aundh"
            ,"Aundhi"
            ,"Aundi"
            ,"Aunrihar"
            ,"Aurad"
            ,"Aurai"
            ,"Auraiya"
            ,"Aurangabad"
            ,"Aurangabad"
            ,"Aurangabad"
            ,"Aurangabad"
            ,"Aurangabad"
            ,"Ausa"
            ,"Austin New Township"
            ,"Austin Town"
            ,"Autagarh"
            ,"Avalahali"
            ,"Avanigadda"
            ,"Avinashi"
            ,"Awagarh"
            ,"Awai Nagar"
            ,"Awan"
            ,"Awantipura"
            ,"Awar"
            ,"Ayan"
            ,"Ayanavaram"
            ,"Ayodhya"
            ,"Ayodhya Enclave"
            ,"Ayojan Nagar"
            ,"Ayyappa temple"
            ,"Azad Market"
            ,"Azad Nagar"
            ,"Azad Nagar"
            ,"Azadpur"
            ,"Azadpur"
            ,"Azamgarh"
            ,"Azamnagar"
            ,"Azhagiri Nagar"
            ,"Azhikal"
            ,"Azhikode"
            ,"Azimganj"
        	};

            // Must stay index-aligned with cityNames. Inserting or removing a line here without doing the
            // same in cityNames shifts every later detail onto the wrong place name, and nothing checks
            // this. The trailing comment on each line names the cityNames entry it belongs to. Repeated
            // names, such as Akbarpur or Aurangabad, are told apart only by their details here,
            // often by the district field.
            this.cityData = new string[]{
            "W.B.#Calcutta#22:39N#88:23E#"	// A K Mukherjee Road
            ,"Tel.#Hyderabad#17:21N#78:32E#"	// A P Stadium Farm
            ,"Del.#Delhi#28:37N#77:12E#"	// A. F. C.
            ,"Mah.#Mumbai#19:09N#72:52E#"	// Aarey Colony
            ,"Kar.#Bangalore#13:05N#77:31E#"	// Abbigere
            ,"Del.#Delhi#28:34N#77:18E#"	// Abdul Fazal Enclave
            ,"Har.##30:07N#77:17E#"	// Abdullahpur
            ,"Chh.##21:05N#81:46E#"	// Abhanpur
            ,"##26:20N#90:40E#"	// Abhayapuri
            ,"Mah.#Mumbai#19N#72:50E#"	// Abhudaya Nagar
            ,"Tel.#Hyderabad#17:23N#78:28E#"	// Abids
            ,"M.P.##22:31N#83:05E#"	// Abikapur
            ,"T.N.#Chennai#13:02N#80:16E#"	// Abiramapuram
            ,"Pun.##30:09N#74:11E#"	// Abohar
            ,"##33:42N#76:35E#"	// Abring
            ,"Raj.##24:41N#72:50E#"	// Abu
            ,"Raj.##24:30N#72:59E#"	// Abu Road
            ,"Mah.##21:19N#77:30E#"	// Achalpur
            ,"A.P.##16:30N#78:38E#"	// Achampet
            ,"A.P.##16:37N#81:55E#"	// Achanta
            ,"Guj.#Ahmedabad#23:05N#72:36E#"	// Achar
            ,"Del.#Delhi#28:37N#77:17E#"	// Achariya Niketan
            ,"U.P.##26:44N#79:24E#"	// Achhalda
            ,"##33:41N#75:14E#"	// Achhibal
            ,"U.P.##27:10N#77:45E#"	// Achhnera
            ,"M.P.##20:40N#81:39E#"	// Achhota
            ,"##19:01N#73:08E#"	// Adai
            ,"T.N.#Chennai#12:59N#80:12E#"	// Adambakkam
            ,"##31:26N#75:43E#"	// Adampur
            ,"Bih.##26:57N#84:57E#"	// Adapur
            ,"Mah.#Mumbai#19:09N#72:52E#"	// Adarsh Nagar
            ,"Raj.#Jaipur#26:55N#75:51E#"	// Adarsh Nagar
            ,"Del.#Delhi#28:44N#77:10E#"	// Adarsh Nagar
            ,"##19:06N#73:02E#"	// Adauli
            ,"##13:01N#80:15E#"	// Adayar
            ,"M.P.##21:57N#83:04E#"	// Adbhar
            ,"A.P.##15:50N#80E#"	// Addanki
            ,"A.P.##17:31N#82:03E#"	// Addatigala
            ,"M.P.##22:37N#79:32E#"	// Adegaon
            ,"Guj.##23:36N#70:58E#"	// Adesar
            ,"Del.#Delhi#28:32N#77:12E#"	// Adh Chini
            ,"##22:52N#88:32E#"	// Adhata
            ,"Bih.##24:43N#83:37E#"	// Adhaura
            ,"Guj.##23:25N#70:32E#"	// Adhoi
            ,"M.P.##22:38N#79:32E#"	// Adigaon
            ,"Tel.##19:40N#78:31E#"	// Adilabad
            ,"U.P.##29:07N#77:10E#"	// Adilabad
            ,"##10:21N#79:24E#"	// Adiramapattinam
            ,"A.P.##15:38N#77:16E#"	// Adoni
            ,"W.B.##23:30N#86:40E#"	// Adra
            ,"Kar.#Bangalore#12:56N#77:37E#"	// Adugodi
            ,"Kar.#Bangalore#12:56N#77:37E#"	// Adugudi Extension
            ,"Ker.##9:10N#76:46E#"	// Adur
            ,"T.N.#Chennai#13N#80:15E#"	// Adyar
            ,"##19:08N#73:04E#"	// Afaspida
            ,"U.P.##29:24N#78:41E#"	// Afzalgarh
            ,"##28:34N#77:22E#"	// Agahpur
            ,"M.P.##23:44N#76:01E#"	// Agar
            ,"Kar.#Bangalore#13:03N#77:46E#"	// Agara
            ,"Kar.#Bangalore#12:54N#77:39E#"	// Agara Extension
            ,"T.N.#Chennai#13:06N#80:14E#"	// Agaram
            ,"Tri.##23:49N#91:15E#"	// Agartala
            ,"##19:11N#73:04E#"	// Agasan
            ,"Mah.##19:30N#72:50E#"	// Agashi
            ,"M.P.##24:17N#78:10E#"	// Agasode
            ,"Del.#Delhi#28:40N#77:17E#"	// AGCR Enclave
            ,"J&K.##36:13N#76:27E#"	// Aghil Pass
            ,"##26:05N#90:32E#"	// Agia
            ,"Bih.##25:22N#84:21E#"	// Agiaon
            ,"J&K.##36:13N#76:27E#"	// Agil Dawan Pass
            ,"U.P.##24:33N#82:57E#"	// Agori Khas
            ,"U.P.##27:09N#78E#"	// Agra
            ,"Kar.#Bangalore#12:59N#77:32E#"	// Agrahar Dasarahalli
            ,"Kar.##13:30N#75:02E#"	// Agumbe
            ,"U.P.##28:29N#78:13E#"	// Ahar
            ,"Raj.##24:33N#73:48E#"	// Ahar
            ,"##26:12N#82:55E#"	// Aharula
            ,"U.P.##28:21N#79:08E#"	// Ahichhattra
            ,"Del.#Delhi#28:38N#77:11E#"	// Ahinsa Ayurvedic College
            ,"Mah.##19:26N#80:04E#"	// Ahiri
            ,"Mah.##19:28N#79:50E#"	// Ahiri
            ,"##30:41N#75:50E#"	// Ahmadgarh
            ,"Mah.##19:05N#74:44E#"	// Ahmadnagar
            ,"Mah.##18:40N#76:57E#"	// Ahmadpur
            ,"W.B.##23:50N#87:41E#"	// Ahmadpur
            ,"Guj.##23:03N#72:40E#"	// Ahmedabad
            ,"U.P.##26:12N#82:55E#"	// Ahraula
            ,"U.P.##25:01N#83:02E#"	// Ahraura
            ,"Guj.##20:44N#73:41E#"	// Ahwa
            ,"M.P.##25:42N#77:32E#"	// Aichwara
            ,"##26:37N#80:37E#"	// Aigain
            ,"U.P.##24:59N#83:02E#"	// Aihraura
            ,"Miz.##23:30N#93:57E#"	// Aijal
            ,"Har.##29:26N#74:54E#"	// Ailnabad
            ,"Kar.##14:09N#76:30E#"	// Aimangula
            ,"Mah.#Mumbai#18:56N#72:50E#"	// Air India Building
            ,"Mah.#Mumbai#19:07N#72:51E#"	// Air India Colony
            ,"Mah.#Mumbai#18:56N#72:50E#"	// Airlines Hotel Building
            ,"U.P.##26:54N#79:25E#"	// Airwa
            ,"U.P.##25:54N#79:14E#"	// Ait
            ,"Miz.##23:45N#92:45E#"	// Aizawl
            ,"M.P.##24:54N#80:15E#"	// Ajaigarh
            ,"Mah.##20:30N#75:48E#"	// Ajanta
            ,"Del.#Delhi#28:38N#77:06E#"	// Ajay Enclave
            ,"U.P.##26:37N#80:37E#"	// Ajgain
            ,"W.B.##24:14N#88:14E#"	// Ajimganj
            ,"Raj.##26:29N#74:40E#"	// Ajmer
            ,"Raj.#Jaipur#26:54N#75:50E#"	// Ajmeri Gate
            ,"Pun.##31:51N#74:48E#"	// Ajnala
            ,"Mah.##16:08N#74:17E#"	// Ajra
            ,"M.P.##25:07N#77:51E#"	// Akajhiri
            ,"Mah.##17:31N#76:14E#"	// Akalkot
            ,"##22:01N#82:26E#"	// Akaltara
            ,"Raj.#Jaipur#26:56N#75:48E#"	// Akbar Kos Minar
            ,"Bih.##24:39N#83:58E#"	// Akbarpur
            ,"U.P.#Faizabad#26:25N#82:32E#"	// Akbarpur
            ,"U.P.#Kanpur#26:21N#79:57E#"	// Akbarpur
            ,"Raj.#Jaipur#26:52N#75:54E#"	// Akbars Mosque
            ,"Raj.##27:14N#77:04E#"	// Akhegarh
            ,"J&K.##32:54N#74:44E#"	// Akhnur
            ,"Kar.#Bangalore#12:58N#77:34E#"	// Akkipet
            ,"Kar.#Bangalore#12:57N#77:36E#"	// Akkithimmanhalli
            ,"##24:26N#76:32E#"	// Aklera
            ,"##22:59N#88:21E#"	// Akna
            ,"##32:53N#74:46E#"	// Aknur
            ,"U.P.##25:14N#81:53E#"	// Akodha
            ,"M.P.##23:20N#76:38E#"	// Akodia
            ,"Mah.#Akola#20:40N#77:05E#"	// Akola
            ,"Mah.#Ahmadnagar#19:32N#74:03E#"	// Akola
            ,"Mah.##21:06N#77:08E#"	// Akot
            ,"U.P.##27:49N#78:16E#"	// Akrabad
            ,"J&K.##35:08N#79:45E#"	// Aksai Chin Lake
            ,"##35:57N#77:13E#"	// Aktagh
            ,"##19:01N#73:08E#"	// Akurli
            ,"T.N.##11:54N#78:53E#"	// Alagapuram
            ,"Del.#Delhi#28:32N#77:16E#"	// Alaknanda
            ,"Del.#Delhi#28:32N#77:16E#"	// Alaknanda
            ,"T.N.#Chennai#13N#80:12E#"	// Alamdur
            ,"Bih.##25:34N#86:54E#"	// Alamnagar
            ,"A.P.##15:55N#78:06E#"	// Alampur
            ,"M.P.##26N#78:46E#"	// Alampur
            ,"Kar.##17:35N#76:38E#"	// Aland
            ,"##13:02N#80:15E#"	// Alandur
            ,"T.N.##10:22N#78:59E#"	// Alangudi
            ,"T.N.##11:36N#79:44E#"	// Alapakkam
            ,"U.P.##27:57N#79:16E#"	// Alapur
            ,"##23:56N#75:40E#"	// Alaut
            ,"Pun.##31:26N#75:39E#"	// Alawalpur
            ,"A.P.##18:15N#80:43E#"	// Albaka
            ,"U.P.##27:18N#79:10E#"	// Ali Khera
            ,"##22:19N#74:21E#"	// Ali Rajpur
            ,"Mah.##18:38N#72:55E#"	// Alibag
            ,"Mah.##16:42N#72:48E#"	// Alibagh
            ,"U.P.#Kheri#28:07N#80:36E#"	// Aliganj
            ,"Del.#Delhi#28:35N#77:13E#"	// Aliganj
            ,"U.P.#Hardoi#27:30N#79:10E#"	// Aliganj
            ,"U.P.#Hardoi#27:29N#79:41E#"	// Aligarh
            ,"U.P.##27:54N#78:04E#"	// Aligarh
            ,"Raj.##25:58N#76:09E#"	// Aligarh
            ,"Kar.##17:47N#77:16E#"	// Alikhar
            ,"W.B.##22:32N#88:20E#"	// Alipore
            ,"Mah.##20:32N#78:41E#"	// Alipur
            ,"W.B.#Calcutta#22:32N#88:20E#"	// Alipur
            ,"W.B.##26:29N#89:38E#"	// Alipur Duar
            ,"M.P.##25:10N#79:20E#"	// Alipura
            ,"M.P.##22:18N#74:22E#"	// Alirajpur
            ,"##30:57N#75:38E#"	// Aliwal
            ,"A.P.##15:08N#78:30E#"	// Allagadda
            ,"A.P.##18:01N#77:46E#"	// Allah Durg
            ,"U.P.##25:27N#81:50E#"	// Allahabad
            ,"U.P.##27:33N#79:41E#"	// Allahaganj
            ,"##28:31N#77:25E#"	// Allahbas
            ,"##28:33N#77:26E#"	// Allahwardipur
            ,"Ker.##9:30N#76:22E#"	// Alleppey
            ,"Kar.##18:10N#77:14E#"	// Allikher
            ,"##10:02N#77:30E#"	// Allinagaram
            ,"Del.##28:48N#77:06E#"	// Allpur
            ,"A.P.##14:41N#80:04E#"	// Allur
            ,"Utr.##29:36N#79:40E#"	// Almora
            ,"Ass.##28:12N#94:52E#"	// Along
            ,"M.P.##23:56N#75:40E#"	// Alot
            ,"##17:28N#75:02E#"	// Alpadi
            ,"A.P.##15:24N#77:15E#"	// Alur
            ,"##31:28N#75:42E#"	// Alwalpur
            ,"Raj.##27:32N#76:35E#"	// Alwar
            ,"T.N.##8:36N#77:57E#"	// Alwar Tirunagari
            ,"##29:21N#73:48E#"	// Alwara
            ,"T.N.#Chennai#13:02N#80:15E#"	// Alwarpet
            ,"Ker.##10:07N#76:21E#"	// Alwaye
            ,"U.P.##26:53N#82:39E#"	// Ama
            ,"Mah.##21:24N#80:18E#"	// Amagaon
            ,"A.P.##16:36N#82:03E#"	// Amalapuram
            ,"Mah.#Bir#18:57N#75:24E#"	// Amalner
            ,"Mah.#Jalgaon#21:01N#75:09E#"	// Amalner
            ,"T.N.#Chennai#13:02N#80:15E#"	// Amamalaipuram
            ,"M.P.##24:25N#80:02E#"	// Amanganj
            ,"U.P.##26:40N#81:40E#"	// Amaniganj
            ,"Del.#Delhi#28:34N#77:15E#"	// Amar Colony
            ,"Raj.#Jaipur#26:52N#75:54E#"	// Amar Palace & Fort
            ,"Del.#Delhi#28:43N#77:16E#"	// Amar Vihar
            ,"##24:18N#80:59E#"	// Amarapatah
            ,"A.P.##16:35N#80:20E#"	// Amaravati
            ,"Mah.#Mumbai#18:56N#72:50E#"	// Amarchand Mansion
            ,"##21:07N#87:08E#"	// Amarda
            ,"U.P.##25:42N#78:54E#"	// Amargarh
            ,"M.P.##22:40N#81:48E#"	// Amarkantak
            ,"M.P.##24:19N#80:59E#"	// Amarpatan
            ,"Bih.#Bhagalpur#25:02N#86:55E#"	// Amarpur
            ,"Bih.#Saran#26:06N#84:06E#"	// Amarpur
            ,"M.P.##22:20N#79:12E#"	// Amarwara
            ,"Bih.##24:38N#84:39E#"	// Amas
            ,"Ass.##26:59N#92:06E#"	// Amatulla
            ,"U.P.##26:01N#80:01E#"	// Amaule
            ,"##26:46N#80:51E#"	// Amausi
            ,"Bih.##25:06N#83:27E#"	// Amawan
            ,"Mah.##19:33N#75:50E#"	// Ambad
            ,"Raj.#Jaipur#26:55N#75:52E#"	// Ambagarh Fort
            ,"Mah.##20:38N#80E#"	// Ambagon
            ,"M.P.##26:43N#78:13E#"	// Ambah
            ,"U.P.##29:51N#77:20E#"	// Ambahta
            ,"Mah.##18:44N#76:23E#"	// Ambajogai
            ,"Har.##30:19N#76:49E#"	// Ambala
            ,"Ker.##9:27N#76:21E#"	// Ambalapulai
            ,"##19:11N#73:10E#"	// Ambarnath
            ,"Tri.##23:56N#91:52E#"	// Ambasa
            ,"T.N.##8:45N#77:27E#"	// Ambasamudram
            ,"T.N.##10:18N#77:57E#"	// Ambaturai
            ,"Guj.#Ahmedabad#23:01N#72:33E#"	// Ambavadi
            ,"Guj.#Ahmedabad#23:05N#72:38E#"	// Ambawadi
            ,"Del.#Delhi#28:31N#77:14E#"	// Ambedkar Nagar
            ,"##26:43N#78:14E#"	// Ambeh
            ,"Raj.##27N#75:51E#"	// Amber
            ,"Raj.#Jaipur#26:51N#75:53E#"	// Amber Fort
            ,"J&K.##35:56N#72:45E#"	// Ambesh
            ,"Del.#Delhi#28:40N#77:05E#"	// Ambica Vihar
            ,"##22:57N#86:46E#"	// Ambikanagar
            ,"Chh.##23:09N#83:12E#"	// Ambikapur
            ,"Kar.#Bangalore#12:54N#77:41E#"	// Amblipura
            ,"Ori.##21:08N#86:16E#"	// Ambo
            ,"##19:09N#73:08E#"	// Amboshe
            ,"T.N.##12:48N#78:44E#"	// Ambur
            ,"##22:49N#88:31E#"	// Amdanga
            ,"M.P.##30:51N#81:30E#"	// Amdi
            ,"Raj.##27N#75:51E#"	// Amer
            ,"Raj.##25:18N#73:59E#"	// Amet
            ,"U.P.#Barabanki#26:51N#81:08E#"	// Amethi
            ,"U.P.#Sultanpur#26:09N#81:48E#"	// Amethi
            ,"U.P.##24:57N#83:48E#"	// Amhat
            ,"##28:26N#95:52E#"	// Amili
            ,"##26:13N#91:45E#"	// Amingaon
            ,"T.N.#Chennai#13:04N#80:13E#"	// Aminji Karai
            ,"T.N.#Chennai#13:03N#80:16E#"	// Amir Mahal
            ,"W.B.##22:35N#88E#"	// Amitha
            ,"M.P.##22:30N#75:09E#"	// Amjhera
            ,"M.P.##21:24N#76:42E#"	// Amla
            ,"M.P.##21:56N#78:07E#"	// Amla
            ,"##22:50N#87:20E#"	// Amlagora
            ,"##30:37N#76:14E#"	// Amloh
            ,"##22:56N#88:18E#"	// Amnan
            ,"Bih.##25:59N#84:56E#"	// Amnaur
            ,"Guj.##21:59N#72:54E#"	// Amod
            ,"M.P.##25:25N#77:56E#"	// Amola
            ,"Ori.##19:37N#82:40E#"	// Ampam
            ,"U.P.##25:20N#83:27E#"	// Amra
            ,"A.P.##16:22N#78:48E#"	// Amrabad
            ,"Guj.#Ahmedabad#23N#72:38E#"	// Amraiwadi
            ,"Mah.##20:56N#77:45E#"	// Amraoti
            ,"Bih.##24:33N#87:34E#"	// Amrapara
            ,"Guj.##21:45N#70:02E#"	// Amrapur
            ,"Raj.#Jaipur#26:54N#75:51E#"	// Amratpuri
            ,"Mah.##20:58N#77:50E#"	// Amravati
            ,"M.P.##23N#78:08E#"	// Amrawad
            ,"Guj.##21:36N#71:20E#"	// Amreli
            ,"Guj.##21:28N#70:58E#"	// Amreli
            ,"##22:29N#88:34E#"	// Amreswar
            ,"Ass.##25:43N#92:54E#"	// Amring
            ,"Del.#Delhi#28:34N#77:15E#"	// Amritpuri
            ,"Pun.##31:35N#74:56E#"	// Amritsar
            ,"U.P.##28:55N#78:28E#"	// Amroha
            ,"Kar.#Bangalore#13:05N#77:36E#"	// Amrutahalli
            ,"Mah.#Mumbai#19:07N#72:55E#"	// Amrutnagar
            ,"W.B.##22:35N#88:01E#"	// Amta
            ,"W.B.##23:55N#88:27E#"	// Amtala
            ,"Bih.##26:45N#84:36E#"	// Amwa Majhar
            ,"Mah.#Mumbai#18:55N#72:50E#"	// Amy Rustomji Hall
            ,"Kar.##14:04N#75:07E#"	// Anadapuram
            ,"##15:27N#76:35E#"	// Anagaudi
            ,"Ker.##10:14N#77:07E#"	// Anai Mydi
            ,"A.P.##17:42N#83:06E#"	// Anakapalle
            ,"##10:35N#76:56E#"	// Anamalai
            ,"Guj.##22:34N#73:01E#"	// Anand
            ,"Del.#Delhi#28:35N#77:10E#"	// Anand Niketan
            ,"Del.#Delhi#28:40N#77:11E#"	// Anand Parbat
            ,"Del.#Delhi#28:42N#77:08E#"	// Anand Vihar
            ,"##22:51N#88:16E#"	// Anandanagar
            ,"Kar.#Bangalore#13:03N#77:36E#"	// Anandanagar
            ,"Ori.##21:14N#86:10E#"	// Anandapur
            ,"##22:34N#87:25E#"	// Anandapur
            ,"Del.#Delhi#28:34N#77:13E#"	// Anandlok
            ,"H.P.##31:13N#76:34E#"	// Anandpur
            ,"Guj.##22:16N#70:53E#"	// Anandpur
            ,"Bih.##22:29N#85:15E#"	// Anandpur
            ,"Pun.##31:15N#76:34E#"	// Anandpur Sahib
            ,"Del.#Delhi#28:41N#77:09E#"	// Anandvas
            ,"M.P.##25:57N#78:16E#"	// Anant Paith
            ,"##14:04N#75:07E#"	// Anantapur
            ,"Ori.##20:17N#86:34E#"	// Anantapur
            ,"A.P.##14:42N#77:05E#"	// Ananthapur
            ,"J&K.##33:44N#75:09E#"	// Anantnag
            ,"##23:28N#86:33E#"	// Anara
            ,"Kar.#Bangalore#12:57N#77:41E#"	// Anasandrapalya
            ,"Kar.#Bangalore#13:06N#77:37E#"	// Anchipura
            ,"A.P.##17:49N#78:03E#"	// Andal
            ,"W.B.##23:35N#87:14E#"	// Andal
            ,"##12N#92:45E#"	// Andaman
            ,"W.B.##23:18N#87:33E#"	// Anderson Weir
            ,"Del.#Delhi#28:41N#77:11E#"	// Andha Mughal
            ,"Mah.#Mumbai#19:08N#72:50E#"	// Andheri
            ,"Del.#Delhi#28:30N#77:11E#"	// Andheria Bagh
            ,"Mah.##18:55N#73:35E#"	// Andhra L
            ,"T.N.#Chennai#13:01N#80:16E#"	// Andhra Mahila S. N. Home
            ,"T.N.##11:36N#77:37E#"	// Andiyur
            ,"A.P.##17:49N#78:03E#"	// Andol
            ,"Kar.##16:55N#76:47E#"	// Andola
            ,"Del.#Delhi#28:34N#77:14E#"	// Andrews Ganj
            ,"Kar.##12:44N#77:41E#"	// Anekal
            ,"Kar.#Bangalore#12:52N#77:37E#"	// Anepalya
            ,"Ker.##10:58N#76:15E#"	// Angadipuram
            ,"Bih.##23:24N#85:30E#"	// Angara
            ,"Ori.##20:48N#85:04E#"	// Angul
            ,"H.P.##31:25N#77:24E#"	// Ani
            ,"##17:42N#77:07E#"	// Animudi Peak
            ,"##22:02N#75:03E#"	// Anjad
            ,"Mah.##21:11N#77:21E#"	// Anjangaon
            ,"Mah.##17:36N#73:10E#"	// Anjanwel
            ,"Guj.##23:06N#70:05E#"	// Anjar
            ,"Ker.##8:40N#76:47E#"	// Anjengo
            ,"##23:48N#72:29E#"	// Anjha
            ,"Mah.##20:52N#78:34E#"	// Anji
            ,"Kar.##14:46N#74:07E#"	// Anjidip Island
            ,"U.P.##25:43N#84:03E#"	// Anjorpur
            ,"Guj.##21:38N#73:02E#"	// Ankaleswar
            ,"Kar.##14:40N#74:18E#"	// Ankola
            ,"T.N.#Chennai#13:05N#80:13E#"	// Anna Nagar
            ,"T.N.#Chennai#13:06N#80:12E#"	// Anna Nagar West
            ,"T.N.#Chennai#13:04N#80:17E#"	// Anna Park
            ,"T.N.#Chennai#13N#80:14E#"	// Anna University Campus
            ,"T.N.#Chennai#13:05N#80:13E#"	// Annapark
            ,"Del.#Delhi#28:34N#77:13E#"	// Ansari Nagar
            ,"M.P.##26:03N#78:13E#"	// Antri
            ,"U.P.##26:03N#81:54E#"	// Antu
            ,"Mah.##20:26N#75:18E#"	// Antur
            ,"Raj.##29:11N#73:13E#"	// Anupgarh
            ,"##29:10N#73:14E#"	// Anupgarli
            ,"M.P.##23:05N#81:45E#"	// Anuppur
            ,"U.P.##28:22N#78:16E#"	// Anupshahr
            ,"##22:55N#87:39E#"	// Anur
            ,"Mah.#Mumbai#19:03N#72:56E#"	// Anushakti Nagar
            ,"U.P.##28:17N#79:09E#"	// Aonla
            ,"T.N.#Chennai#13:02N#80:14E#"	// Appavoo Nagar
            ,"Ass.##28:35N#95:50E#"	// Aprunyi
            ,"Bih.##25:34N#84:40E#"	// Ara
            ,"Bih.##24:57N#85:21E#"	// Arai
            ,"T.N.##13:05N#79:04E#"	// Arakkonam
            ,"A.P.##18:15N#82:56E#"	// Araku
            ,"Del.#Delhi#28:39N#77:13E#"	// Aram Nagar
            ,"Del.#Delhi#28:39N#77:12E#"	// Arambagh
            ,"W.B.##22:54N#87:47E#"	// Arambagh
            ,"Mah.##22:28N#69:08E#"	// Aramda
            ,"Chh.##21:14N#82:02E#"	// Arang
            ,"Bih.##25:10N#84:05E#"	// Arang
            ,"Kar.#Bangalore#12:56N#77:32E#"	// Arangan Gudda
            ,"T.N.##12:40N#79:17E#"	// Arani
            ,"T.N.##10:11N#79E#"	// Arantangi
            ,"##22:26N#88:28E#"	// Arapanja
            ,"##17:35N#81:16E#"	// Arapau
            ,"Bih.##26:33N#84:40E#"	// Araraj
            ,"Bih.##26:09N#87:31E#"	// Araria
            ,"U.P.##26:55N#80:02E#"	// Araul
            ,"Raj.##26N#74E#"	// Aravali Hills
            ,"##22:41N#88:47E#"	// Arbaila
            ,"T.N.##12:54N#79:20E#"	// Arcot (North)
            ,"Mah.##21:10N#77:04E#"	// Argaon
            ,"##21:58N#87:38E#"	// Argoal
            ,"##22:48N#88:13E#"	// Argur
            ,"##23:33N#86:20E#"	// Ariah
            ,"J&K.##33:57N#74:38E#"	// Arigam
            ,"A.P.##18:47N#79:48E#"	// Arinda
            ,"T.N.##11:11N#79:04E#"	// Ariyalur
            ,"Del.#Delhi#28:34N#77:12E#"	// Arjun Nagar
            ,"Mah.##21:04N#80:15E#"	// Arjuni
            ,"Kar.##12:47N#76:03E#"	// Arkalgud
            ,"H.P.##31:09N#66:57E#"	// Arki
            ,"T.N.##13:05N#79:40E#"	// Arkonam
            ,"A.P.##13:55N#80:14E#"	// Armagon
            ,"Mah.##20:30N#80:01E#"	// Armori
            ,"A.P.##18:49N#78:15E#"	// Armur
            ,"T.N.##12:41N#79:17E#"	// Arni
            ,"U.P.##28:08N#77:55E#"	// Arnia Khurd
            ,"##24:03N#87:56E#"	// Aroali
            ,"M.P.#Gwalior#25:57N#77:56E#"	// Aron
            ,"M.P.#Guna#24:23N#77:19E#"	// Aron
            ,"Mah.##19:45N#79:58E#"	// Arpalli
            ,"Bih.##25:34N#84:40E#"	// Arrah
            ,"##22:55N#88:18E#"	// Arsapota
            ,"Kar.##13:20N#76:13E#"	// Arsikere
            ,"##33:16N#76:11E#"	// Arthal
            ,"##28:40N#77:24E#"	// Arthala
            ,"##18:18N#82:57E#"	// Aruku
            ,"T.N.#Chennai#13:04N#80:12E#"	// Arumbakkam
            ,"##8:34N#78:07E#"	// Arumuganeri
            ,"T.N.##9:31N#78:03E#"	// Aruppukottai
            ,"Mah.##21N#78:18E#"	// Arvi
            ,"Bih.##25:16N#84:41E#"	// Arwal
            ,"Del.#Delhi#28:40N#77:18E#"	// Arya Nagar
            ,"U.P.##26:41N#79:53E#"	// Asaltagunj
            ,"##24:07N#87:27E#"	// Asanbani
            ,"Bih.##24:14N#87:17E#"	// Asansol
            ,"W.B.##23:40N#87E#"	// Asansol
            ,"Bih.##25:09N#86:41E#"	// Asargar
            ,"Guj.#Ahmedabad#23:02N#72:36E#"	// Asarwa
            ,"##22:29N#88:14E#"	// Asati
            ,"##36:35N#73:50E#"	// Ashkuman
            ,"Del.#Delhi#28:41N#77:06E#"	// Ashok Enclave
            ,"Del.#Delhi#28:38N#77:06E#"	// Ashok Nagar
            ,"T.N.#Chennai#13:02N#80:13E#"	// Ashok Nagar
            ,"Kar.#Bangalore#12:58N#77:37E#"	// Ashok Nagar
            ,"Raj.#Jaipur#26:55N#75:49E#"	// Ashok Nagar
            ,"Del.#Delhi#28:42N#77:10E#"	// Ashok Vihar
            ,"Kar.#Bangalore#13:02N#77:37E#"	// Ashoka Nagar
            ,"M.P.##24:34N#77:43E#"	// Ashoknagar
            ,"M.P.#Balaghat#21:57N#79:56E#"	// Ashta
            ,"Mah.##17:06N#74:34E#"	// Ashta
            ,"M.P.#Sehore#23N#76:47E#"	// Ashta
            ,"T.N.#Chennai#12:59N#80:16E#"	// Ashta lakshmi Temple
            ,"Mah.#Wardha#21:13N#78:15E#"	// Ashti
            ,"Mah.#Bir#18:50N#75:14E#"	// Ashti
            ,"Mah.#Chanda#19:52N#79:52E#"	// Ashti
            ,"Del.#Delhi#28:33N#77:13E#"	// Asiad Centre
            ,"A.P.##19:23N#79:21E#"	// Asifabad
            ,"Raj.##25:42N#74:21E#"	// Asind
            ,"M.P.##21:31N#76:22E#"	// Asirgarh
            ,"U.P.##26:48N#80:26E#"	// Asiwan
            ,"##19:38N#84:41E#"	// Aska
            ,"J&K.##35:39N#75:50E#"	// Askole
            ,"U.P.##29:40N#80:20E#"	// Askot
            ,"Tel.#Hyderabad#17:21N#78:31E#"	// Asmangadh Fort
            ,"U.P.##25:21N#83:31E#"	// Asna
            ,"U.P.##27:06N#82:41E#"	// Asna Hara
            ,"Ass.##28:44N#95:35E#"	// Asonli
            ,"Raj.##26:48N#73:41E#"	// Asope
            ,"U.P.##25:45N#80:54E#"	// Asothar
            ,"Raj.##23:58N#74:06E#"	// Aspur
            ,"Mah.##20:15N#75:59E#"	// Assaye
            ,"Mah.##19:52N#80:20E#"	// Assundi
            ,"Guj.#Ahmedabad#23:01N#72:35E#"	// Astodia
            ,"Guj.#Ahmedabad#23:01N#72:35E#"	// Astodia Chakla
            ,"J&K.##35:21N#74:52E#"	// Astor
            ,"Kar.#Bangalore#13:02N#77:35E#"	// Asvattanarayanapura
            ,"##22:26N#88:32E#"	// Aswatthaberia
            ,"##31:36N#74:35E#"	// Atari
            ,"U.P.##25:17N#80:34E#"	// Atarra
            ,"##28:43N#77:24E#"	// Ataur
            ,"U.P.##26:06N#81:38E#"	// Ateha
            ,"##28:06N#76:17E#"	// Ateli
            ,"M.P.##26:45N#78:39E#"	// Ater
            ,"##22:37N#88:27E#"	// Atghara
            ,"M.P.##24:26N#77:48E#"	// Athaikhera
            ,"Ori.##20:55N#83:30E#"	// Athamallik
            ,"Ori.##20:31N#85:41E#"	// Athgarh
            ,"Kar.##16:44N#75:07E#"	// Athni
            ,"T.N.##10:21N#79:24E#"	// Atirampattinam
            ,"A.P.#Karim Nagar#18:46N#78:38E#"	// Atmakur
            ,"A.P.#Kurnool#15:56N#78:43E#"	// Atmakur
            ,"A.P.#Nellore#14:39N#79:43E#"	// Atmakur
            ,"M.P.##21:40N#77:59E#"	// Atner
            ,"Kar.##17:16N#76:27E#"	// Atnur
            ,"Mah.##17:28N#75:02E#"	// Atpadi
            ,"##22:50N#88:23E#"	// Atpur
            ,"U.P.##25:34N#81:45E#"	// Atrampur
            ,"U.P.#Aligarh#28:02N#78:16E#"	// Atrauli
            ,"U.P.#Hardoi#27:10N#80:40E#"	// Atrauli
            ,"U.P.##26:20N#82:57E#"	// Atraulia
            ,"##28:34N#77:20E#"	// Atta
            ,"Ker.##11:05N#76:37E#"	// Attapadi
            ,"M.P.##22:01N#76:14E#"	// Attar
            ,"Kar.#Bangalore#12:57N#77:31E#"	// Attikope
            ,"Ker.##8:42N#76:51E#"	// Attingal
            ,"T.N.#Madurai#10:19N#77:52E#"	// Attur
            ,"T.N.##11:36N#78:35E#"	// Atur
            ,"##28:43N#77:21E#"	// Atzalpur
            ,"##26:16N#78:40E#"	// Au
            ,"##23:31N#87:41E#"	// Auagram
            ,"##20:40N#86:41E#"	// Aul
            ,"##25:24N#79:02E#"	// Auldan
            ,"Mah.##17:33N#74:16E#"	// Aundh
            ,"M.P.##20:13N#80:32E#"	// Aundhi
            ,"U.P.##25:48N#83:58E#"	// Aundi
            ,"U.P.##25:32N#83:14E#"	// Aunrihar
            ,"Kar.##18:17N#77:27E#"	// Aurad
            ,"U.P.##25:16N#82:34E#"	// Aurai
            ,"U.P.##26:27N#79:13E#"	// Auraiya
            ,"Mah.##19:52N#75:22E#"	// Aurangabad
            ,"U.P.#Shajanpur#27:47N#80:22E#"	// Aurangabad
            ,"U.P.#Bulandshahr#28:30N#77:57E#"	// Aurangabad
            ,"Bih.##24:46N#84:23E#"	// Aurangabad
            ,"##24:48N#84:24E#"	// Aurangabad
            ,"Mah.##18:15N#76:34E#"	// Ausa
            ,"Kar.#Bangalore#12:57N#77:37E#"	// Austin New Township
            ,"Kar.#Bangalore#12:57N#77:37E#"	// Austin Town
            ,"M.P.##19:42N#81:15E#"	// Autagarh
            ,"Kar.#Bangalore#12:56N#77:32E#"	// Avalahali
            ,"A.P.##16:03N#80:59E#"	// Avanigadda
            ,"##11:12N#77:15E#"	// Avinashi
            ,"U.P.##27:26N#78:29E#"	// Awagarh
            ,"T.N.#Chennai#13:01N#80:17E#"	// Awai Nagar
            ,"M.P.##24:24N#77:08E#"	// Awan
            ,"J&K.##33:57N#75E#"	// Awantipura
            ,"Raj.##24:06N#75:56E#"	// Awar
            ,"##22:43N#88:09E#"	// Ayan
            ,"T.N.#Chennai#13:06N#80:14E#"	// Ayanavaram
            ,"U.P.##26:47N#82:12E#"	// Ayodhya
            ,"Del.#Delhi#28:43N#77:08E#"	// Ayodhya Enclave
            ,"Guj.#Ahmedabad#23N#72:32E#"	// Ayojan Nagar
            ,"T.N.#Chennai#13:01N#80:16E#"	// Ayyappa temple
            ,"Del.#Delhi#28:40N#77:13E#"	// Azad Market
            ,"Del.#Delhi#28:41N#77:17E#"	// Azad Nagar
            ,"Kar.#Bangalore#12:57N#77:33E#"	// Azad Nagar
            ,"Del.##28:42N#77:11E#"	// Azadpur
            ,"Del.#Delhi#28:43N#77:11E#"	// Azadpur
            ,"U.P.##26:03N#83:10E#"	// Azamgarh
            ,"Bih.##25:33N#87:50E#"	// Azamnagar
            ,"T.N.#Chennai#13:03N#80:15E#"	// Azhagiri Nagar
            ,"Ker.##11:59N#75:21E#"	// Azhikal
            ,"##11:59N#75:21E#"	// Azhikode
            ,"W.B.##24:14N#88:15E#"	// Azimganj
        	};
        }
        /// <summary>
        /// Rebuilds GCity.GlobalCityName and GCity.GlobalCityData as two parallel lists. Index k of
        /// one always pairs with index k of the other, because every Add to one list is immediately
        /// followed by the matching Add to the other. The built-in names come out in array order,
        /// with file rows interleaved before the first built-in name that sorts after them.
        /// InitializeCityInArray must have run with the accepted value first, because cityNames and cityData are
        /// read without a null check.
        /// </summary>
        public void CopyCityInData(ref GlobalCityVar GCity)
        {
            // Both lists are cleared first, so repeated calls replace the content rather than
            // appending duplicates. They are cleared together to keep them the same length.
            GCity.GlobalCityName.Clear();
            GCity.GlobalCityData.Clear();

            // Starts as an empty table with no rows. When no city file exists, the inner loop runs
            // zero times and the output is exactly the built-in cityNames/cityData pairs in order.
            DataTable TDataTable = new DataTable();
            if (GlobalCityVar.CityFileExists == true)
            {
                // Created only when the file flag is set, so no file access happens when the flag
                // is false.
                NewAdditionOnCity NAC = new NewAdditionOnCity();
                // The arguments select the file rows for the country code "Ind." and the letter
                // "A". The returned table must expose Place, Code, district, Latitude and
                // Longitude columns. Indexing a missing column throws ArgumentException inside the
                // merge loop.
                TDataTable = NAC.GetDataFromFile("Ind.", "A");
            }

            // Index of the first file row not yet emitted. It only ever increases during one call.
            int starttemp = 0;

            for (int i = 0; i < cityNames.Length; i++)
            {
                // The scan restarts at starttemp, the count of file rows already emitted. Each row
                // is therefore output at most once across all values of i, provided the rows are
                // sorted ascending by Place under the same comparison as cityNames. With unsorted rows,
                // an earlier row that is not yet due sits at index starttemp. A later row emitted
                // in the same pass then advances starttemp past the waiting row, so the two
                // indexes drift apart. For example, with rows "Agra2", "Abc" and cityNames[i] "Abd",
                // "Abc" is added and starttemp becomes 1, which points at "Abc" again instead of
                // "Agra2".
                for (int tempi = starttemp; tempi < TDataTable.Rows.Count; tempi++)
                {
                    // This is the merge step. A file row is emitted ahead of cityNames[i] only when cityNames[i]
                    // sorts strictly after its Place under culture-sensitive string comparison, so
                    // the output order follows CompareTo rather than ordinal order. A Place equal
                    // to cityNames[i] gives zero and is not emitted here. It waits until a later built-in
                    // name sorts after it, which puts the built-in entry first for equal names.
                    if (cityNames[i].CompareTo(TDataTable.Rows[tempi]["Place"].ToString()) > 0)
                    {
                        GCity.GlobalCityName.Add(TDataTable.Rows[tempi]["Place"].ToString());
                        // Builds the same "Code#district#Latitude#Longitude#" layout as the
                        // built-in cityData strings, trailing '#' included, so consumers can split file
                        // rows and built-in rows alike. A null cell (DBNull) converts to an empty
                        // string, which yields an empty field just like the built-in entries with
                        // no state or district.
                        GCity.GlobalCityData.Add(TDataTable.Rows[tempi]["Code"].ToString()
                                                     + "#" + TDataTable.Rows[tempi]["district"].ToString()
                                                     + "#" + TDataTable.Rows[tempi]["Latitude"].ToString()
                                                     + "#" + TDataTable.Rows[tempi]["Longitude"].ToString() + "#");
                        // This counts emitted rows rather than recording tempi. It matches the
                        // next row to examine only while the emitted rows form a contiguous prefix
                        // of the table, which sorted input guarantees.
                        starttemp++;
                    }
                }

                // Added after all file rows that sort before cityNames[i]. Built-in entries are never
                // skipped or merged with file rows, even when a file row has the same name.
                GCity.GlobalCityName.Add(cityNames[i]);
                // Taken at the same index i as the name, which keeps the parallel lists aligned as
                // long as cityData is at least as long as cityNames.
                GCity.GlobalCityData.Add(cityData[i]);
            }

            for (int tempi = starttemp; tempi < TDataTable.Rows.Count; tempi++)
            {
                GCity.GlobalCityName.Add(TDataTable.Rows[tempi]["Place"].ToString());
                GCity.GlobalCityData.Add(TDataTable.Rows[tempi]["Code"].ToString()
                                             + "#" + TDataTable.Rows[tempi]["district"].ToString()
                                             + "#" + TDataTable.Rows[tempi]["Latitude"].ToString()
                                             + "#" + TDataTable.Rows[tempi]["Longitude"].ToString() + "#");
            }

            // Set only after both lists are complete. It marks which letter table the lists now
            // hold, so readers should check it only after this method returns.
            GCity.gCode = "a";
        }
    }
}
