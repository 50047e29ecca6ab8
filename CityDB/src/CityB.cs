/*
 * Supplies built-in city names and position strings for a set of four-character country codes, and
 * merges them with the user's own cities into GlobalCityVar's shared name and data lists.
 * InitializeCityBArray is guarded by a fixed numeric argument. It picks the branch for the code,
 * fills two parallel arrays and remembers the code in ccodeb. CopyCityBData then clears the shared
 * lists, reads the user's rows for that same code when the city file exists, and walks both
 * sources in one pass so that each name lands at the same index as its data string. The order of
 * calls matters: CopyCityBData reads whatever arrays and code the last accepted
 * InitializeCityBArray call left behind.
 */
using System;
using System.Data;

namespace CityDB
{
    /// <summary>
    /// Holds the built-in cities for one country code as two parallel arrays, and merges them with
    /// cities the user has added into the shared lookup lists.
    /// </summary>
    public class CityB
    {

        #region

        /// <summary>
        /// City names for the selected country. The entry at each index belongs with the entry at
        /// the same index in CityBData, so both arrays must have the same length and the same
        /// order.
        /// </summary>
        private String[] CityBName;
        /// <summary>
        /// Position strings in the form "##lat#lon#". For example, "##11:08N#4:13E#" split on '#'
        /// gives "", "", "11:08N", "4:13E" and "". The two empty leading fields line up with the
        /// Code and district fields of file rows built in CopyCityBData.
        /// </summary>
        private String[] CityBData;
        /// <summary>
        /// Country code from the last accepted call. CopyCityBData passes it on when it reads the
        /// user's cities from the file.
        /// </summary>
        private String ccodeb;

        /// <summary>
        /// Fills the arrays for one country code. Lmt1 must equal the fixed value below, or nothing
        /// changes at all.
        /// </summary>
        public void InitializeCityBArray(String MyCountryCode, Int32 Lmt1)
        {
            // Any other value returns before ccodeb or the arrays are touched, so they keep
            // whatever an earlier call left in them.
            if (Lmt1 != 15026574)
            {
                // The method returns void and throws nothing here, so a caller cannot tell a
                // refused call from an accepted one. The refusal shows up only later, as arrays
                // from an earlier country, or as null arrays if no call has been accepted yet.
                return;
            }

            #region
            // Stored before the code is matched. If the code matches no branch below, ccodeb
            // changes but the arrays keep their previous contents.
            ccodeb = MyCountryCode;
            // The codes are four characters, some padded with '.', and the match is exact and
            // case-sensitive.
            if (MyCountryCode == "B&F.")
            {

                #region
                // Each branch allocates both arrays at the same size. When adding a city, grow
                // both counts and fill both arrays at the new index.
                CityBName = new String[2];
                // CopyCityBData loops up to CityBName.Length, so the name array sets the count.
                // Extra entries in a longer data array would be ignored, and a shorter data array
                // would make the copy throw IndexOutOfRangeException.
                CityBData = new String[2];
                // CopyCityBData does not sort the names. It emits them in the order they are
                // written here, and it places file rows correctly only when this order is
                // ascending.
                CityBName[0] = "Bobo-Dioulasso";
                CityBName[1] = "Ouagadougou";
                // Leaving a data entry unset would put a null into GlobalCityData for that city.
                CityBData[0] = "##11:08N#4:13E#";
                // The hemisphere is a letter suffix, W or E for longitude and N or S for latitude,
                // not a sign. This code stores the string unchanged.
                CityBData[1] = "##12:26N#1:30W#";
                #endregion
            }

            else if (MyCountryCode == "B&H.")
            {
                #region
                // Six names and six data strings. Adding a city here means changing both sizes to
                // seven and assigning index 6 in each array.
                CityBName = new String[6];
                CityBData = new String[6];
                // Index 3, "Sarajevo", goes with CityBData[3], "##43:52N#18:26E#". The pairing is
                // by position only, and nothing links the two strings by name.
                CityBName[0] = "Banja Luka";
                CityBName[1] = "Dubrovnik";
                CityBName[2] = "Mostar";
                CityBName[3] = "Sarajevo";
                CityBName[4] = "Tuzla";
                CityBName[5] = "Zenica";
                CityBData[0] = "##44:47N#17:11E#";
                CityBData[1] = "##42:39N#18:06E#";
                CityBData[2] = "##43:22N#17:50E#";
                CityBData[3] = "##43:52N#18:26E#";
                CityBData[4] = "##44:34N#18:41E#";
                CityBData[5] = "##44:11N#17:53E#";

                #endregion
            }
            else if(MyCountryCode == "Baha")
            {
                #region
                CityBName = new String[6];
                CityBData = new String[6];
                // These names are not in ascending order, and CopyCityBData keeps them as given.
                // For example, a file row "Bimini" sorts before "Nassau", so it is written ahead
                // of "Nassau" and therefore also ahead of "Andros I.", which it would follow
                // alphabetically.
                CityBName[0] = "Nassau";
                CityBName[1] = "Andros I.";
                CityBName[2] = "Eleuthera I.";
                CityBName[3] = "Freeport";
                CityBName[4] = "Grand Bahama I.";
                CityBName[5] = "Abaco I.";
                // The data block follows the same order as the names, so "##25:05N#77:21W#" at
                // index 0 stays with "Nassau" even though "Nassau" is not first alphabetically.
                CityBData[0] = "##25:05N#77:21W#";
                CityBData[1] = "##24:26N#77:57W#";
                CityBData[2] = "##25:10N#76:14W#";
                CityBData[3] = "##26:32N#78:42W#";
                CityBData[4] = "##26:38N#78:25W#";
                CityBData[5] = "##26:28N#77:05W#";
                #endregion
            }
            else if (MyCountryCode == "Bahr")
            {
                #region
                CityBName = new String[6];
                CityBData = new String[6];
                // These six names run in ascending order from "Acklins I." to "Mayaguana", which
                // lets sorted file rows merge between them in place.
                CityBName[0] = "Acklins I.";
                CityBName[1] = "Cat I.";
                CityBName[2] = "Gt.Inagua I.";
                CityBName[3] = "Long I.";
                CityBName[4] = "Manama";
                CityBName[5] = "Mayaguana";
                // Whole degrees are written without minutes. "##22:30N#74W#" splits on '#' into
                // "", "", "22:30N", "74W" and "", so the longitude field can be "74W" as well as a
                // form like "75:30W".
                CityBData[0] = "##22:30N#74W#";
                CityBData[1] = "##24:30N#75:30W#";
                CityBData[2] = "##21N#73:20W#";
                CityBData[3] = "##23:20N#75:10W#";
                CityBData[4] = "##26:11N#50:35E#";
                CityBData[5] = "##21:30N#72:44W#";

                #endregion
            }
            else if (MyCountryCode == "Bang")
            {
                #region
                // Names may repeat, as "Chittagong" does here. Each entry is still copied out on
                // its own with its own position.
                CityBName = new String[50];
                // Fifty entries, the largest branch after "Braz". Both allocations must carry the
                // same number, because CopyCityBData walks CityBName and reads CityBData at each
                // index.
                CityBData = new String[50];
                CityBName[0] = "Bagherhat";
                CityBName[1] = "Barisal";
                CityBName[2] = "Bhairab Bazar";
                CityBName[3] = "Bhola";
                CityBName[4] = "Bogra";
                CityBName[5] = "Brahmanbaria";
                CityBName[6] = "C.Omilia";
                CityBName[7] = "Chandpur";
                // The two "Chittagong" entries at indexes 8 and 9 have slightly different
                // positions, "##22:20N#91:50E#" and "##22:19N#91:55E#". Any file row that sorts
                // before "Chittagong" is used up at index 8, so these two come out as adjacent
                // entries in GlobalCityName.
                CityBName[8] = "Chittagong";
                CityBName[9] = "Chittagong";
                CityBName[10] = "Coxs Bazar";
                CityBName[11] = "Dhaka";
                CityBName[12] = "Dinajpur";
                CityBName[13] = "Dohazari";
                CityBName[14] = "Faridpur";
                CityBName[15] = "Fernando";
                CityBName[16] = "Gaibanda";
                CityBName[17] = "Ganga";
                CityBName[18] = "Gopalganj";
                CityBName[19] = "Jessore";
                CityBName[20] = "Khulna";
                CityBName[21] = "Kishorganj";
                CityBName[22] = "Kushtia";
                // "Kushtia" and "Kustia" at indexes 22 and 23 share the identical data string
                // "##23:55N#89:7E#". Nothing here checks for repeated positions, so both are
                // copied.
                CityBName[23] = "Kustia";
                CityBName[24] = "Laksham";
                CityBName[25] = "Madaripur";
                CityBName[26] = "Madhumati";
                CityBName[27] = "Maijdi";
                CityBName[28] = "Manikganj";
                CityBName[29] = "Meghna";
                CityBName[30] = "Munshiganj";
                CityBName[31] = "Mymensingh";
                CityBName[32] = "Naogaon";
                CityBName[33] = "Narayanganj";
                CityBName[34] = "Nazir Hat";
                CityBName[35] = "Pabna";
                CityBName[36] = "Padma";
                CityBName[37] = "Patuakhali";
                CityBName[38] = "Pirojpur";
                CityBName[39] = "Rajshahi";
                CityBName[40] = "Rangamati";
                CityBName[41] = "Rangpur";
                CityBName[42] = "Ruhea";
                CityBName[43] = "Santahar";
                CityBName[44] = "Sirajganj";
                CityBName[45] = "Sundarbans";
                CityBName[46] = "Sylhet";
                CityBName[47] = "Tangail";
                CityBName[48] = "Thakurgaon";
                CityBName[49] = "Tsangpo";

                // Read this block against the name block above: entry i here belongs to
                // CityBName[i]. Inserting a city in the middle means shifting every later index in
                // both blocks by one, not just appending at the end.
                CityBData[0] = "##22:40N#89:47E#";
                CityBData[1] = "##22:45N#90:20E#";
                CityBData[2] = "##24:04N#90:58E#";
                CityBData[3] = "##22:45N#90:35E#";
                CityBData[4] = "##24:51N#89:22E#";
                CityBData[5] = "##23:50N#91:15E#";
                CityBData[6] = "##23:28N#91:10E#";
                CityBData[7] = "##22:08N#90:55E#";
                CityBData[8] = "##22:20N#91:50E#";
                CityBData[9] = "##22:19N#91:55E#";
                CityBData[10] = "##21:25N#91:59E#";
                CityBData[11] = "##23:43N#90:26E#";
                CityBData[12] = "##25:33N#88:43E#";
                CityBData[13] = "##22:10N#92:05E#";
                CityBData[14] = "##23:15N#90E#";
                CityBData[15] = "##4S#33:10W#";
                CityBData[16] = "##25:20N#89:36E#";
                CityBData[17] = "##21:30N#90E#";
                CityBData[18] = "##23:01N#89:50E#";
                CityBData[19] = "##23:10N#89:10E#";
                CityBData[20] = "##22:45N#89:34E#";
                CityBData[21] = "##24:26N#90:40E#";
                CityBData[22] = "##23:55N#89:7E#";
                CityBData[23] = "##23:55N#89:7E#";
                CityBData[24] = "##23:14N#91:08E#";
                CityBData[25] = "##23:09N#90:11E#";
                CityBData[26] = "##22:53N#89:52E#";
                CityBData[27] = "##22:48N#91:10E#";
                CityBData[28] = "##23:52N#90E#";
                CityBData[29] = "##23:45N#90:40E#";
                CityBData[30] = "##23:33N#90:32E#";
                CityBData[31] = "##24:45N#90:24E#";
                CityBData[32] = "##24:52N#88:52E#";
                CityBData[33] = "##23:31N#90:33E#";
                CityBData[34] = "##22:35N#91:55E#";
                CityBData[35] = "##24:01N#89:18E#";
                CityBData[36] = "##23:22N#90:32E#";
                CityBData[37] = "##22:20N#90:25E#";
                CityBData[38] = "##22:35N#90:01E#";
                CityBData[39] = "##24:22N#88:39E#";
                CityBData[40] = "##22:38N#92:12E#";
                CityBData[41] = "##25:42N#89:22E#";
                CityBData[42] = "##26:10N#88:25E#";
                CityBData[43] = "##24:48N#88:59E#";
                CityBData[44] = "##24:25N#89:47E#";
                CityBData[45] = "##22N#89E#";
                CityBData[46] = "##24:54N#91:52E#";
                CityBData[47] = "##24:15N#89:59E#";
                CityBData[48] = "##26:02N#88:28E#";
                CityBData[49] = "##24:02N#90:59E#";
                #endregion
            }
            else if(MyCountryCode == "Barb")
            {
                #region
                CityBName = new String[6];
                CityBData = new String[6];
                // Names such as "Leeward is." and "Mona Pass." are compared by CompareTo as whole
                // strings, spaces and punctuation included, when file rows are merged around them.
                CityBName[0] = "Anguilla";
                CityBName[1] = "Bridgetown";
                CityBName[2] = "Greater Antilles";
                CityBName[3] = "Leeward is.";
                CityBName[4] = "Mona Pass.";
                CityBName[5] = "Windward Is.";
                CityBData[0] = "##18:14N#63:05W#";
                // The latitude "13N" has no minutes part. Splitting it on ':' gives the single
                // piece "13N", not a degree and a minute.
                CityBData[1] = "##13N#59:30W#";
                CityBData[2] = "##17:40N#74W#";
                CityBData[3] = "##16:30N#63:30W#";
                CityBData[4] = "##18N#67:40W#";
                CityBData[5] = "##13N#63W#";
                #endregion
            }
            else if (MyCountryCode == "Bela")
            {
                #region
                CityBName = new String[1];
                CityBData = new String[1];
                // With one built-in name and sorted file rows, the merge gives two groups. Rows
                // that sort before "Mensk" come first, then "Mensk", then the remaining rows
                // through the tail loop.
                CityBName[0] = "Mensk";
                CityBData[0] = "##53:52N#27:30E#";
                #endregion
            }
            else if (MyCountryCode == "Belg")
            {
                #region
                CityBName = new String[12];
                CityBData = new String[12];
                // Alternate spellings are separate entries. "Antwerp" and "Antwerpen" carry the
                // same data string at indexes 0 and 1, and both appear in the merged lists.
                CityBName[0] = "Antwerp";
                CityBName[1] = "Antwerpen";
                CityBName[2] = "Bruges";
                CityBName[3] = "Brugge";
                CityBName[4] = "Brussels";
                CityBName[5] = "Charleroi";
                CityBName[6] = "Ghent";
                CityBName[7] = "Gomel";
                CityBName[8] = "Grodno";
                CityBName[9] = "Liege";
                CityBName[10] = "Mogilev";
                CityBName[11] = "Namur";
                CityBData[0] = "##51:13N#4:25E#";
                CityBData[1] = "##51:13N#4:25E#";
                CityBData[2] = "##51:13N#3:13E#";
                CityBData[3] = "##51:13N#3:14E#";
                CityBData[4] = "##50:51N#4:21E#";
                CityBData[5] = "##50:24N#4:27E#";
                CityBData[6] = "##51:02N#3:42E#";
                CityBData[7] = "##52:28N#31E#";
                CityBData[8] = "##53:42N#23:52E#";
                CityBData[9] = "##50:38N#5:35E#";
                CityBData[10] = "##53:55N#30:18E#";
                CityBData[11] = "##50:27N#4:52E#";
                #endregion
            }
            else if (MyCountryCode == "Beli")
            {
                #region
                CityBName = new String[2];
                CityBData = new String[2];
                CityBName[0] = "Belize City";
                CityBName[1] = "Belmopan";
                CityBData[0] = "##17:25N#88W#";
                CityBData[1] = "##17:18N#88:30W#";
                #endregion
            }
            else if (MyCountryCode == "Beni")
            {
                #region
                CityBName = new String[2];
                CityBData = new String[2];
                CityBName[0] = "Cotonou";
                CityBName[1] = "Porto Novo";
                CityBData[0] = "##6:27N#2:27E#";
                CityBData[1] = "##6:23N#2:42E#";
                #endregion
            }
            else if (MyCountryCode == "Berm")
            {
                #region
                CityBName = new String[1];
                CityBData = new String[1];
                CityBName[0] = "Hamilton";
                CityBData[0] = "##32:18N#64:47W#";
                #endregion
            }
            else if (MyCountryCode == "Bhut")
            {
                #region
                CityBName = new String[5];
                CityBData = new String[5];
                CityBName[0] = "Gola Bazar";
                CityBName[1] = "Hindang Gang Jung";
                CityBName[2] = "Lhuntsi Dzong";
                CityBName[3] = "Punakha";
                CityBName[4] = "Thimphu";
                // "Gola Bazar" here and "Thimphu" at index 4 have the same data string,
                // "##27:31N#89:45E#". Like repeated names, repeated positions are copied as they
                // are.
                CityBData[0] = "##27:31N#89:45E#";
                CityBData[1] = "##27:02N#91E#";
                CityBData[2] = "##27:39N#91:10E#";
                CityBData[3] = "##27:42N#89:52E#";
                CityBData[4] = "##27:31N#89:45E#";
                #endregion
            }
            else if (MyCountryCode == "Boli")
            {
                #region
                CityBName = new String[11];
                CityBData = new String[11];
                CityBName[0] = "Cobija";
                CityBName[1] = "Cochabamba";
                CityBName[2] = "La Paz";
                CityBName[3] = "Oruro";
                CityBName[4] = "Potosi";
                CityBName[5] = "Riberatta";
                CityBName[6] = "Santa Cruz";
                CityBName[7] = "Sucre";
                CityBName[8] = "Tarija";
                CityBName[9] = "Trinidad";
                CityBName[10] = "Villa Montes";
                // Southern latitudes end in S, and this one has no minutes: "##11S#68:50W#" yields
                // the fields "11S" and "68:50W".
                CityBData[0] = "##11S#68:50W#";
                CityBData[1] = "##17:26S#66:10W#";
                CityBData[2] = "##16:20S#68:10W#";
                CityBData[3] = "##18S#67:09W#";
                CityBData[4] = "##19:38S#65:50W#";
                CityBData[5] = "##11S#66W#";
                CityBData[6] = "##17:43S#63:10W#";
                CityBData[7] = "##19S#65:15W#";
                CityBData[8] = "##21:30S#64:40W#";
                CityBData[9] = "##14:54S#64:50W#";
                CityBData[10] = "##21:10S#63:30W#";
                #endregion
            }
            else if (MyCountryCode == "Bes.")
            {
                #region
                // The branches are not tested in alphabetical order ("Bes." comes after "Boli",
                // and "Bvt." after "Bots"). Each code string appears in one branch only, so the
                // order of the tests does not change which branch runs.
                CityBName = new String[1];
                CityBData = new String[1];
                CityBName[0] = "Kralendijk";
                CityBData[0] = "##12:15N#68:27W#";
                #endregion
            }
            else if (MyCountryCode == "Bots")
            {
                #region
                CityBName = new String[5];
                CityBData = new String[5];
                CityBName[0] = "Francistown";
                CityBName[1] = "Gaborone";
                CityBName[2] = "Lobatse";
                CityBName[3] = "Mahalapye";
                CityBName[4] = "Serowe";
                CityBData[0] = "##21:07S#27:33E#";
                CityBData[1] = "##24:45S#25:57E#";
                CityBData[2] = "##25:11S#25:40E#";
                CityBData[3] = "##23:01S#26:51E#";
                CityBData[4] = "##22:25S#26:43E#";
                #endregion
            }
            else if (MyCountryCode == "Bvt.")
            {
                #region
                CityBName = new String[1];
                CityBData = new String[1];
                CityBName[0] = "Bouvet Island";
                // Degrees may carry a leading zero, as in "03:23E", while other entries write
                // "3:13E". Both forms are stored exactly as given.
                CityBData[0] = "##54:25S#03:23E#";
                #endregion
            }
            else if (MyCountryCode == "Braz")
            {
                #region
                // 79 entries. Adding cities means raising both sizes together and assigning every
                // index from 0 through the new last index in both arrays.
                CityBName = new String[79];
                CityBData = new String[79];
                CityBName[0] = "Almelcim";
                CityBName[1] = "Altamira";
                CityBName[2] = "Amapa";
                CityBName[3] = "Aracaju";
                CityBName[4] = "Araguaia";
                CityBName[5] = "Araguari";
                CityBName[6] = "Arinos";
                CityBName[7] = "Aripuana";
                CityBName[8] = "Bacabal";
                CityBName[9] = "Baido";
                CityBName[10] = "Barcelos";
                CityBName[11] = "Belem";
                CityBName[12] = "Belo Horizonte";
                // "Benjamin Constant" appears twice, at indexes 13 and 14, and its data string
                // "##4:23S#69:59W#" is repeated as well. Both pairs are copied as separate
                // entries.
                CityBName[13] = "Benjamin Constant";
                CityBName[14] = "Benjamin Constant";
                CityBName[15] = "Boa Vista";
                CityBName[16] = "Borba";
                CityBName[17] = "Borborema";
                CityBName[18] = "Brasilia";
                CityBName[19] = "Campinas";
                CityBName[20] = "Campo Grande";
                CityBName[21] = "Campos";
                CityBName[22] = "Carolina";
                CityBName[23] = "Coxim";
                CityBName[24] = "Cucil";
                CityBName[25] = "Cuiaba";
                CityBName[26] = "Curitiba";
                CityBName[27] = "Eirunepe";
                CityBName[28] = "Florianopolis";
                CityBName[29] = "Formosa";
                CityBName[30] = "Fortaleza";
                CityBName[31] = "Goiania";
                CityBName[32] = "Goias";
                CityBName[33] = "Guapore";
                CityBName[34] = "Januaria";
                CityBName[35] = "Japura";
                CityBName[36] = "Joao Pessoa";
                CityBName[37] = "Joinvile";
                CityBName[38] = "Juruti";
                CityBName[39] = "Leticia";
                CityBName[40] = "Macapa";
                CityBName[41] = "Maceio";
                CityBName[42] = "Madeira";
                CityBName[43] = "Manaus";
                CityBName[44] = "Manicore";
                CityBName[45] = "Maraba";
                CityBName[46] = "Maraghen";
                CityBName[47] = "Mato Grosso";
                CityBName[48] = "Natal";
                CityBName[49] = "Niteroi";
                CityBName[50] = "Obidos";
                CityBName[51] = "Parintins";
                CityBName[52] = "Parnaiba";
                CityBName[53] = "Pelotas";
                CityBName[54] = "Porto Alegre";
                CityBName[55] = "Porto Velho";
                CityBName[56] = "Purus";
                CityBName[57] = "Recife";
                CityBName[58] = "Rio Branco";
                CityBName[59] = "Rio de Janeiro";
                CityBName[60] = "Rio Grande";
                CityBName[61] = "Salvador";
                CityBName[62] = "Santa Maria";
                CityBName[63] = "Santarem";
                CityBName[64] = "Santos";
                CityBName[65] = "Sao Francisco";
                CityBName[66] = "Sao Luis";
                CityBName[67] = "Sao Paulo";
                CityBName[68] = "Selvas";
                CityBName[69] = "Soure";
                CityBName[70] = "Tapajos";
                CityBName[71] = "Teles Pires";
                CityBName[72] = "Teresina";
                CityBName[73] = "Tocantins";
                CityBName[74] = "Uaupes";
                CityBName[75] = "Urucui";
                CityBName[76] = "Viana";
                CityBName[77] = "Vitoria";
                CityBName[78] = "Xingu";

                // Pairing check by index: CityBName[18], "Brasilia", goes with CityBData[18],
                // "##15:47S#47:55W#". In blocks this long, counting indexes is the only way to
                // confirm a pair.
                CityBData[0] = "##1:30S#52:35W#";
                CityBData[1] = "##3:13S#52:15W#";
                CityBData[2] = "##10:20S#69:35W#";
                CityBData[3] = "##10:55S#37:04W#";
                CityBData[4] = "##5:21S#48:41W#";
                CityBData[5] = "##18:38S#48:11W#";
                CityBData[6] = "##11:15S#57W#";
                CityBData[7] = "##7:30S#60:25W#";
                CityBData[8] = "##4:15S#44:45W#";
                CityBData[9] = "##2S#49:09W#";
                CityBData[10] = "##0:59S#62:58W#";
                CityBData[11] = "##1:20S#48:30W#";
                CityBData[12] = "##19:55S#43:56W#";
                CityBData[13] = "##4:23S#69:59W#";
                CityBData[14] = "##4:23S#69:59W#";
                CityBData[15] = "##2:48N#60:30W#";
                CityBData[16] = "##4:39S#59:35W#";
                CityBData[17] = "##7S#37W#";
                CityBData[18] = "##15:47S#47:55W#";
                CityBData[19] = "##22:50S#47W#";
                CityBData[20] = "##20:25S#54:40W#";
                CityBData[21] = "##21:50S#41:20W#";
                CityBData[22] = "##8:01S#48:02W#";
                CityBData[23] = "##18:28S#54:45W#";
                CityBData[24] = "##2:06N#68:01W#";
                CityBData[25] = "##15:30S#56W#";
                CityBData[26] = "##25:20S#49:10W#";
                CityBData[27] = "##6:38S#69:53W#";
                CityBData[28] = "##27:30S#40:30W#";
                CityBData[29] = "##15:30S#47:22W#";
                CityBData[30] = "##3:45S#38:35W#";
                CityBData[31] = "##16:43S#49:20W#";
                CityBData[32] = "##15:57S#50:07W#";
                CityBData[33] = "##11:55S#65:04W#";
                CityBData[34] = "##15:28S#44:23W#";
                CityBData[35] = "##3:08S#64:46W#";
                CityBData[36] = "##7:10S#34:52W#";
                CityBData[37] = "##26:15S#48:55W#";
                CityBData[38] = "##2:10S#56W#";
                CityBData[39] = "##4:09S#69:57W#";
                CityBData[40] = "##0:05N#51:04W#";
                CityBData[41] = "##9:40S#35:41W#";
                CityBData[42] = "##3:22S#58:45W#";
                CityBData[43] = "##3S#60W#";
                CityBData[44] = "##5:48S#61:16W#";
                CityBData[45] = "##5:23S#49:10W#";
                CityBData[46] = "##37:25N#46:13E#";
                CityBData[47] = "##15:05S#59:57W#";
                CityBData[48] = "##5:47S#35:33W#";
                CityBData[49] = "##22:52S#43W#";
                CityBData[50] = "##1:52S#55:30W#";
                CityBData[51] = "##2:38S#56:45W#";
                CityBData[52] = "##3S#41:50W#";
                CityBData[53] = "##31:42S#52:23W#";
                CityBData[54] = "##30:05S#51:10W#";
                CityBData[55] = "##8:46S#63:54W#";
                CityBData[56] = "##3:42S#61:28W#";
                CityBData[57] = "##8S#35W#";
                CityBData[58] = "##9:58S#67:49W#";
                CityBData[59] = "##23S#43:12W#";
                CityBData[60] = "##32S#52:20W#";
                CityBData[61] = "##13S#38:30W#";
                CityBData[62] = "##29:40S#53:48W#";
                CityBData[63] = "##2:26S#54:41W#";
                CityBData[64] = "##24S#46:20W#";
                CityBData[65] = "##10:30S#36:24W#";
                CityBData[66] = "##2:39S#44:15W#";
                CityBData[67] = "##23:32S#46:37W#";
                CityBData[68] = "##6:30S#67W#";
                CityBData[69] = "##0:40S#48:30W#";
                CityBData[70] = "##2:24S#54:41W#";
                CityBData[71] = "##8:40S#57W#";
                CityBData[72] = "##5:09S#42:45W#";
                CityBData[73] = "##1:45S#49:10W#";
                CityBData[74] = "##0:07S#67:05W#";
                CityBData[75] = "##7:14S#44:30W#";
                CityBData[76] = "##3:15S#44:59W#";
                CityBData[77] = "##20:20S#40:22W#";
                CityBData[78] = "##1:30S#51:53W#";
                #endregion
            }
            else if (MyCountryCode == "Brun")
            {
                #region
                CityBName = new String[3];
                CityBData = new String[3];
                // These names are ascending, so file rows interleave by CompareTo. A row "Muara"
                // fails against "Bandar Seri Begawan" and "Brunei" but sorts before "Seria", so it
                // is added after "Brunei" and before "Seria".
                CityBName[0] = "Bandar Seri Begawan";
                CityBName[1] = "Brunei";
                CityBName[2] = "Seria";
                CityBData[0] = "##4:52N#115E#";
                CityBData[1] = "##4:50N#115E#";
                CityBData[2] = "##4:37N#114:30E#";
                #endregion
            }
            else if (MyCountryCode == "Bulg")
            {
                #region
                CityBName = new String[19];
                CityBData = new String[19];
                CityBName[0] = "Balkans";
                CityBName[1] = "Burgas";
                CityBName[2] = "Gabrovo";
                CityBName[3] = "Khaskovo";
                CityBName[4] = "Kyustendil";
                CityBName[5] = "Oryakhovo";
                CityBName[6] = "Pernik";
                CityBName[7] = "Pleven";
                CityBName[8] = "Ruse";
                CityBName[9] = "Silistra";
                CityBName[10] = "Sliven";
                CityBName[11] = "Sofia";
                CityBName[12] = "Stara Zagora";
                CityBName[13] = "Sumen";
                CityBName[14] = "Svishtov";
                CityBName[15] = "Tolbukhin";
                CityBName[16] = "Tutrakan";
                CityBName[17] = "Varna";
                CityBName[18] = "Vidin";
                CityBData[0] = "##43:15N#23E#";
                CityBData[1] = "##42:33N#27:29E#";
                CityBData[2] = "##42:52N#25:19E#";
                CityBData[3] = "##41:56N#25:30E#";
                CityBData[4] = "##42:16N#22:40E#";
                CityBData[5] = "##43:44N#23:56E#";
                CityBData[6] = "##42:36N#23:03E#";
                CityBData[7] = "##43:26N#24:37E#";
                CityBData[8] = "##43:48N#25:59E#";
                CityBData[9] = "##44:06N#27:17E#";
                CityBData[10] = "##42:42N#26:19E#";
                CityBData[11] = "##42:45N#23:20E#";
                CityBData[12] = "##42:26N#25:39E#";
                CityBData[13] = "##43N#26:05E#";
                CityBData[14] = "##43:36N#25:22E#";
                CityBData[15] = "##43:37N#27:49E#";
                CityBData[16] = "##44:02N#26:40E#";
                CityBData[17] = "##43:13N#27:56E#";
                CityBData[18] = "##44N#22:50E#";
                #endregion
            }
            else if (MyCountryCode == "Burm")
            {
                #region
                CityBName = new String[4];
                CityBData = new String[4];
                CityBName[0] = "Lashio";
                CityBName[1] = "Mogok";
                CityBName[2] = "Monywa";
                CityBName[3] = "Rangoon";
                CityBData[0] = "##22:56N#97:45E#";
                CityBData[1] = "##22:55N#96:30E#";
                // Minutes are not always two digits. "22:5N" and "95:8E" appear here beside
                // two-digit forms elsewhere, and the string is copied as written.
                CityBData[2] = "##22:5N#95:8E#";
                CityBData[3] = "##16:48N#96:9E#";
                #endregion
            }
            else if (MyCountryCode == "Buru")
            {
                #region
                CityBName = new String[1];
                CityBData = new String[1];
                CityBName[0] = "Bujumbura";
                CityBData[0] = "##3:16S#29:18E#";
                #endregion
            }
            #endregion
        }

        /// <summary>
        /// Rebuilds GCity's name and data lists from the built-in arrays and the user's file, so
        /// that names and data stay index-aligned. InitializeCityBArray must have filled the arrays
        /// first.
        /// </summary>
        public void CopyCityBData(ref GlobalCityVar GCity)
        {
            // Both lists are emptied first, so the result holds only this country's cities and
            // never mixes them with an earlier country.
            GCity.GlobalCityName.Clear();
            // Both lists are cleared at the same point and every later step adds to them in pairs,
            // so their counts stay equal throughout. This runs before the arrays are read, so if
            // CityBName is still null both lists are cleared and then CityBName.Length throws
            // NullReferenceException.
            GCity.GlobalCityData.Clear();

            // When no city file exists, this empty table means no rows are merged and only the
            // built-in cities are copied.
            DataTable ST = new DataTable();
            // Only rows for ccodeb are requested, so they are tied to the code from the last
            // accepted InitializeCityBArray call.
            if (GlobalCityVar.CityFileExists)
            {
                // CityFileExists is read through the type, not through the GCity passed in. A
                // fresh NewAdditionOnCity is created on each call and nothing keeps it afterwards.
                // The rows it returns are read below through the columns Place, Code, district,
                // Latitude and Longitude.
                NewAdditionOnCity NAC = new NewAdditionOnCity();
                // ST is replaced by the returned table, so the empty table created above is used
                // only when the flag is false.
                ST = NAC.GetDataFromFile(ccodeb);
            }
            // Marks the first file row not yet copied. It only ever grows, so a row that has
            // already been passed is not revisited for the next built-in name.
            int RowIndex = 0;
            // The built-in names decide the output order. Each one is written after any file rows
            // that sort before it.
            for (int Index = 0; Index < CityBName.Length; Index++)
            {
                // File rows are expected in ascending Place order. The merge keeps the output
                // sorted only when both inputs are sorted.
                for (int RIndex = RowIndex; RIndex < ST.Rows.Count; RIndex++)
                {
                    // String.CompareTo uses the current culture's ordering. A positive result
                    // means the file's Place sorts before the built-in name, so that file row goes
                    // first.
                    if (CityBName[Index].CompareTo(ST.Rows[RIndex]["Place"].ToString()) > 0)
                    {
                        // The inner loop does not stop at the first row that fails the test; it
                        // checks every remaining row. With sorted rows, once one row sorts at or
                        // after the name, so do all later rows, so only the leading run is added.
                        // Example: built-in "Bobo-Dioulasso" and "Ouagadougou" with file rows
                        // "Banfora" and "Koudougou" give Banfora, Bobo-Dioulasso, Koudougou,
                        // Ouagadougou, while RowIndex moves from 0 to 1 to 2.
                        GCity.GlobalCityName.Add(ST.Rows[RIndex]["Place"].ToString());
                        // File rows are stored as "Code#district#Latitude#Longitude#". Built-in
                        // entries use the same four-field layout, with empty Code and district.
                        GCity.GlobalCityData.Add(ST.Rows[RIndex]["Code"].ToString() + "#" + ST.Rows[RIndex]["district"].ToString() + "#" + ST.Rows[RIndex]["Latitude"].ToString() + "#" + ST.Rows[RIndex]["Longitude"].ToString() + "#");
                        // Counts the row as used, so a later built-in name starts its search after
                        // it.
                        RowIndex++;
                    }
                }
                // The name and its data are added together, so the same index in both lists always
                // refers to the same city.
                GCity.GlobalCityName.Add(CityBName[Index]);
                // A file row whose Place equals the built-in name compares as 0, so it is not
                // placed before that name. It is written after it, either before a later built-in
                // name or in the tail loop, so two same-named cities end up next to each other.
                // The built-in data string is added as written, starting with "##".
                GCity.GlobalCityData.Add(CityBData[Index]);
            }
            // File rows that sort after the last built-in name are added at the end.
            for (int RIndex = RowIndex; RIndex < ST.Rows.Count; RIndex++)
            {
                // The tail loop starts at RowIndex, the number of rows already used. For example,
                // with the built-in "Mensk" and sorted file rows "Brest" and "Vitebsk", "Brest" is
                // added before "Mensk", RowIndex becomes 1, and "Vitebsk" is added here. An empty
                // table or a fully used one makes this loop do nothing.
                GCity.GlobalCityName.Add(ST.Rows[RIndex]["Place"].ToString());
                // Each cell is turned into text with ToString, so a DBNull cell becomes an empty
                // string and the result still has four '#'-ended fields. For example, Code "12",
                // district "North", Latitude "53:08N" and Longitude "23:50E" give
                // "12#North#53:08N#23:50E#". Indexing a column name the table lacks throws
                // ArgumentException.
                GCity.GlobalCityData.Add(ST.Rows[RIndex]["Code"].ToString() + "#" + ST.Rows[RIndex]["district"].ToString() + "#" + ST.Rows[RIndex]["Latitude"].ToString() + "#" + ST.Rows[RIndex]["Longitude"].ToString() + "#");
            }
        }
        #endregion
    }
}
