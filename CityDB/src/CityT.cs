/*
 * Builds the town list for one country by merging a hard-coded set of towns with rows from a user
 * city file. InitializeCityTArray has to run first with the accepted Lmt1 value. It stores the
 * country code and loads two parallel arrays: one of town names and one of
 * "Code#district#latitude#longitude#" strings. CopyCityTData then clears the caller's
 * GlobalCityVar lists and fills them with the built-in towns, interleaved by name order with the
 * file rows for the stored code. The instance keeps this state between calls, so a later accepted
 * InitializeCityTArray changes what the next CopyCityTData lists.
 */
using System;
using System.Data;

namespace CityDB
{
    public class CityT
    {
        /// <summary>
        /// Until a matching country code is initialised, both arrays hold a single null entry.
        /// Copying at that point lists only the user file rows.
        /// </summary>
        string[] clT = new string[1];
        /// <summary>
        /// Parallel to clT: clData[i] is the data string for town clT[i]. Built-in strings start
        /// with "##" because their Code and district fields are empty, which gives them the same
        /// four-field layout that CopyCityTData builds for file rows.
        /// </summary>
        string[] clData = new string[1];
        /// <summary>
        /// Null until an InitializeCityTArray call gets past its Lmt1 check. CopyCityTData hands it
        /// to the file reader as it stands, null included.
        /// </summary>
        string CountryCode;

        public CityT()
        {
        }

        /// <summary>
        /// Loads the built-in towns for MyCountryCode. Codes must match exactly, case and trailing
        /// dot included, so "Tur." and "Turk" are different countries. An unknown code has no
        /// built-in towns, so only its user file rows are listed.
        /// </summary>
        public void InitializeCityTArray(string MyCountryCode, int Lmt1)
        {
            // Any other Lmt1 value returns at once. CountryCode and both arrays then keep whatever
            // the last accepted call set, or their initial single-null state if no call was
            // accepted.
            if (Lmt1 != 15026574)
                return;

            // Set before the code is matched, so an unknown code still changes which file rows
            // CopyCityTData reads; the built-in towns of an earlier call are dropped likewise.
            CountryCode = MyCountryCode;
            clT = new string[1];
            clData = new string[1];

            // At most one branch can match. Each branch fills a local name array and a data array
            // of the same length, then assigns both fields, so clT and clData always have equal
            // lengths. CopyCityTData relies on that when it reads clData[i] for each clT[i].
            if (MyCountryCode == "T&C.")
            {
                string[] T = new string[3];
                string[] Data = new string[3];

                T[0] = "Grand Turk";
                T[1] = "Caicos Is.";
                T[2] = "Turks Is.";

                // Each coordinate is degrees:minutes followed by a hemisphere letter, for example
                // 21:28N and 71:08W. The values stay as text and are never parsed in this class.
                Data[0] = "##21:28N#71:08W#";
                Data[1] = "##21:56N#71:58W#";
                Data[2] = "##21:24N#71:07W#";

                clT = T;
                clData = Data;
            }
            else if (MyCountryCode == "T&T.")
            {
                string[] T = new string[2];
                string[] Data = new string[2];

                T[0] = "Port of Spain";
                T[1] = "San Fernando";

                Data[0] = "##10:40N#61:31W#";
                Data[1] = "##10:17N#61:28W#";

                clT = T;
                clData = Data;
            }
            else if (MyCountryCode == "Taiw")
            {
                string[] T = new string[1];
                string[] Data = new string[1];

                T[0] = "Taipei";
                clT = T;

                Data[0] = "##25:02N#121:30E#";
                clData = Data;
            }
            else if (MyCountryCode == "Taji")
            {
                string[] T = new string[2];
                string[] Data = new string[2];

                T[0] = "Communism Peak";
                T[1] = "Dushanbe";

                Data[0] = "##38:40N#72:20E#";
                Data[1] = "##38:33N#68:48E#";

                clT = T;
                clData = Data;
            }
            else if (MyCountryCode == "Tanz")
            {
                string[] T = new string[7];
                string[] Data = new string[7];

                T[0] = "Bukoba";
                T[1] = "Dar-es-Salaam";
                T[2] = "Dodoma";
                T[3] = "Kilimanjaro";
                T[4] = "Mwanza";
                T[5] = "Pemba";
                T[6] = "Zanzibar";

                Data[0] = "##1:20S#31:49E#";
                Data[1] = "##6:50S#39:12E#";
                Data[2] = "##6:08S#35:45E#";
                Data[3] = "##3:07S#37:20E#";
                Data[4] = "##2:30S#32:58E#";
                // Whole-degree values drop the minutes part, so "5S" here has no colon. The text
                // is passed through unchanged, so anything that later reads these strings has to
                // accept both forms.
                Data[5] = "##5S#39:45E#";
                Data[6] = "##6:12S#39:12E#";

                clT = T;
                clData = Data;
            }
            else if (MyCountryCode == "Tasm")
            {
                string[] T = new string[1];
                string[] Data = new string[1];

                T[0] = "Tasmania";
                clT = T;

                Data[0] = "##42:53S#147:19E#";
                clData = Data;
            }
            else if (MyCountryCode == "Thai")
            {
                string[] T = new string[35];
                string[] Data = new string[35];

                T[0] = "Ayutthaya";
                T[1] = "Bangkok";
                T[2] = "Chanthaburi";
                T[3] = "Chao Phraoyae";
                T[4] = "Chi";
                T[5] = "Chiang Mal";
                T[6] = "Chiang Rai";
                T[7] = "Chumphon";
                T[8] = "Hat Yai";
                T[9] = "Istmus of Kra";
                T[10] = "Khon Kaen";
                T[11] = "Ko Samui";
                T[12] = "Lampang";
                T[13] = "Mae Klong";
                T[14] = "Mal Hong Son";
                T[15] = "Nakhon Phanom";
                T[16] = "Nakhon Ratchasima";
                T[17] = "Nakhon Sawan";
                T[18] = "NakhonSI Thammarat";
                // Nan appears at index 19 and again at index 20, each with its own Data entry.
                // CopyCityTData adds both, so the name shows up twice in the output lists.
                T[19] = "Nan";
                T[20] = "Nan";
                T[21] = "P a Sak";
                T[22] = "Pattani";
                T[23] = "Phitsanuloka";
                T[24] = "Ping";
                T[25] = "Samut Songkhram";
                T[26] = "Sisaket";
                T[27] = "Songkhla";
                T[28] = "Surat Thani";
                T[29] = "Tak";
                T[30] = "Thon Buri";
                T[31] = "Trang";
                T[32] = "Ubon Ratchathani";
                T[33] = "Udon Thani";
                T[34] = "Uttaradit";


                Data[0] = "##14:25N#100:30E#";
                Data[1] = "##13:45N#100:35E#";
                Data[2] = "##12:35N#102:08E#";
                Data[3] = "##13:32N#100:36E#";
                Data[4] = "##15:11N#104:43E#";
                Data[5] = "##18:48N#98:59E#";
                Data[6] = "##19:56N#99:51E#";
                Data[7] = "##10:35N#99:14E#";
                Data[8] = "##7:01N#100:27E#";
                Data[9] = "##10:15N#99:30E#";
                Data[10] = "##16:30N#102:47E#";
                Data[11] = "##9:30N#100E#";
                Data[12] = "##18:18N#99:31E#";
                Data[13] = "##13:24N#100E#";
                Data[14] = "##19:16N#98:08E#";
                Data[15] = "##18:02N#105E#";
                Data[16] = "##14:59N#102:12E#";
                Data[17] = "##15:35N#100:10E#";
                Data[18] = "##8:29N#100E#";
                Data[19] = "##15:42N#100:09E#";
                Data[20] = "##18:48N#100:46E#";
                Data[21] = "##15:30N#101E#";
                Data[22] = "##6:48N#101:15E#";
                Data[23] = "##17N#100E#";
                Data[24] = "##15:42N#100:09E#";
                Data[25] = "##13:25N#100:01E#";
                Data[26] = "##15:08N#104:23E#";
                Data[27] = "##7:13N#100:37E#";
                Data[28] = "##9:06N#99:14E#";
                Data[29] = "##16:52N#99:08E#";
                Data[30] = "##13:50N#100:36E#";
                Data[31] = "##7:33N#99:38E#";
                Data[32] = "##15:15N#104:50E#";
                Data[33] = "##17:29N#102:46E#";
                Data[34] = "##17:36N#100:05E#";

                clT = T;
                clData = Data;
            }
            else if (MyCountryCode == "Tls.")
            {
                string[] T = new string[1];
                string[] Data = new string[1];

                T[0] = "Dili";
                clT = T;

                Data[0] = "##08:34S#125:34E#";
                clData = Data;
            }
            else if (MyCountryCode == "Togo")
            {
                string[] T = new string[1];
                string[] Data = new string[1];

                T[0] = "Lome";
                clT = T;

                Data[0] = "##6:09N#1:20E#";
                clData = Data;
            }
            else if (MyCountryCode == "Tong")
            {
                string[] T = new string[1];
                string[] Data = new string[1];

                T[0] = "Nukualofa";
                clT = T;

                Data[0] = "##21:08S#175:12W#";
                clData = Data;
            }
            else if (MyCountryCode == "TokIs")
            {
                string[] T = new string[1];
                string[] Data = new string[1];

                T[0] = "Tokelau Island";
                clT = T;

                Data[0] = "##08:31S#172:31W#";
                clData = Data;
            }
            else if (MyCountryCode == "Tun.")
            {
                string[] T = new string[3];
                string[] Data = new string[3];

                T[0] = "Bon";
                T[1] = "Sfax";
                T[2] = "Tunis";

                Data[0] = "##37:01N#11:02E#";
                Data[1] = "##34:49N#10:48E#";
                Data[2] = "##36:50N#10:11E#";

                clT = T;
                clData = Data;

            }
            else if (MyCountryCode == "Trank")
            {
                string[] T = new string[1];
                string[] Data = new string[1];

                T[0] = "Transkei";
                clT = T;

                Data[0] = "##31:33S#28:40E#";
                clData = Data;
            }
            else if (MyCountryCode == "Tur.")
            {
                string[] T = new string[36];
                string[] Data = new string[36];

                T[0] = "Adana";
                T[1] = "Adapazari";
                T[2] = "Ankara";
                T[3] = "Antalya";
                T[4] = "Ararat";
                T[5] = "Balikesir";
                T[6] = "Beysehir Golu";
                T[7] = "Bursa";
                T[8] = "Denizli";
                T[9] = "Diyarbakir";
                T[10] = "Elazig";
                T[11] = "Erciyas Dagi";
                T[12] = "Erzururm";
                T[13] = "Eskisehir";
                T[14] = "Gaziantep";
                T[15] = "Isparta";
                T[16] = "Istanbul";
                T[17] = "Izmir";
                T[18] = "Izmit";
                T[19] = "Kackar";
                T[20] = "Kayseri";
                T[21] = "Konya";
                T[22] = "Kutahya";
                T[23] = "Matatya";
                T[24] = "Menderes";
                T[25] = "Mersin";
                T[26] = "Sakarya";
                T[27] = "Samsun";
                T[28] = "Sivas";
                T[29] = "Taurus Mts";
                T[30] = "Trabzon";
                T[31] = "Tuz Golu";
                T[32] = "Urfa";
                T[33] = "Van";
                T[34] = "Van.L.";
                T[35] = "Zonguldak";

                Data[0] = "##37N#35:16E#";
                Data[1] = "##40:48N#30:25E#";
                Data[2] = "##40N#32:54E#";
                Data[3] = "##36:52N#30:45E#";
                Data[4] = "##39:50N#44:15E#";
                Data[5] = "##39:35N#27:58E#";
                Data[6] = "##37:40N#31:45E#";
                Data[7] = "##40:15N#29:05E#";
                Data[8] = "##37:42N#29:02E#";
                Data[9] = "##37:55N#40:18E#";
                Data[10] = "##38:37N#39:22E#";
                Data[11] = "##38:30N#35:30E#";
                Data[12] = "##39:57N#41:15E#";
                Data[13] = "##39:50N#30:35E#";
                Data[14] = "##37:06N#37:23E#";
                Data[15] = "##37:47N#30:30E#";
                Data[16] = "##41N#29E#";
                Data[17] = "##38:25N#27:08E#";
                Data[18] = "##40:45N#29:50E#";
                Data[19] = "##40:45N#41:30E#";
                Data[20] = "##38:45N#35:30E#";
                Data[21] = "##37:52N#35:35E#";
                Data[22] = "##39:30N#30:02E#";
                Data[23] = "##38:25N#38:20E#";
                Data[24] = "##37:25N#28:45E#";
                Data[25] = "##36:51N#34:36E#";
                Data[26] = "##40:05N#31E#";
                Data[27] = "##41:15N#36:15E#";
                Data[28] = "##39:43N#36:58E#";
                Data[29] = "##37N#35E#";
                Data[30] = "##41N#39:45E#";
                Data[31] = "##38:45N#33:30E#";
                Data[32] = "##37:12N#38:50E#";
                Data[33] = "##37:01N#44E#";
                Data[34] = "##38:30N#43E#";
                Data[35] = "##41:28N#31:50E#";

                clT = T;
                clData = Data;
            }
            else if (MyCountryCode == "Turk")
            {
                string[] T = new string[4];
                string[] Data = new string[4];

                T[0] = "Ashkhabad";
                T[1] = "Krasnovodsk";
                T[2] = "Kum";
                T[3] = "Mary";

                Data[0] = "##38N#57:50E#";
                Data[1] = "##40N#52:52E#";
                Data[2] = "##39:30N#60E#";
                Data[3] = "##37:40N#61:50E#";

                clT = T;
                clData = Data;
            }
            else if (MyCountryCode == "Tuva")
            {
                string[] T = new string[2];
                string[] Data = new string[2];

                T[0] = "Fongafalo";
                T[1] = "Funafati";

                Data[0] = "##8S#178E#";
                Data[1] = "##8:30S#179E#";

                clT = T;
                clData = Data;
            }
        }

        /// <summary>
        /// Needs ref because it fills GCity's lists in place. Called before any accepted
        /// initialisation, it skips the single null town and lists only what the file reader
        /// returns for a null code. If no city file exists, it lists nothing.
        /// </summary>
        public void CopyCityTData(ref GlobalCityVar GCity)
        {
            // Both lists are cleared first so the result holds only the current country. Every Add
            // below comes in a name/data pair, which keeps the two lists index-aligned.
            GCity.GlobalCityName.Clear();
            GCity.GlobalCityData.Clear();

            //Check Country Name is within list of country or just file have full data
            DataTable dataTable = new DataTable();
            // With no city file, dataTable stays empty with zero rows. Both file loops then do
            // nothing and only the built-in towns are listed, in clT order.
            if (GlobalCityVar.CityFileExists == true)
            {
                NewAdditionOnCity NAC = new NewAdditionOnCity();
                // Every row is later read through the Place, Code, district, Latitude and
                // Longitude columns, so the returned table has to carry those column names.
                dataTable = NAC.GetDataFromFile(CountryCode); //CountryCode

            }
            // Counts the file rows emitted so far. It is shared across all built-in towns, so each
            // scan starts at the first row not yet emitted, and the trailing loop adds only the
            // remainder.
            int len = 0;
            for (int i = 0; i < clT.Length; i++)
            {
                // A code with no built-in towns leaves the single null entry: only the file rows
                // are listed, by the pass after this loop.
                if (clT[i] == null) continue;
                // The interleaving comes out in name order only as far as clT and the file rows
                // are each in ascending order. Example: built-ins Bon, Sfax, Tunis and file rows
                // Gabes, Zarzis. Bon sorts before both, so Bon is added alone. Sfax sorts after
                // Gabes, so Gabes is added, len becomes 1, and then Sfax is added. Tunis sorts
                // before Zarzis, so Tunis is added alone. The trailing loop then adds Zarzis.
                for (int j = len; j < dataTable.Rows.Count; j++)
                {
                    // string.CompareTo compares with the current culture, so the order can vary
                    // with culture settings. A positive result means the file place sorts before
                    // the built-in name. On an equal name x is 0, so the built-in is added first,
                    // and the file row follows when the next, later-sorting built-in is processed,
                    // or at the end.
                    int x = clT[i].CompareTo(dataTable.Rows[j]["Place"].ToString());
                    if (x > 0)
                    {
                        GCity.GlobalCityName.Add(dataTable.Rows[j]["Place"].ToString());
                        // File rows use the same layout as the built-in strings. For example, Code
                        // "X", district "D", Latitude "36:50N" and Longitude "10:11E" give
                        // "X#D#36:50N#10:11E#", while a built-in town has "##36:50N#10:11E#".
                        GCity.GlobalCityData.Add(dataTable.Rows[j]["Code"].ToString() + "#" + dataTable.Rows[j]["district"].ToString() + "#" + dataTable.Rows[j]["Latitude"].ToString() + "#" + dataTable.Rows[j]["Longitude"].ToString() + "#");
                        len++;
                    }

                }
                // The built-in town goes in after every file row that sorted before it, so it
                // lands at its place in the merged order.
                GCity.GlobalCityName.Add(clT[i]);
                GCity.GlobalCityData.Add(clData[i]);
            }
            // File rows that sort after the last built-in town go in at the end.
            for (int j = len; j < dataTable.Rows.Count; j++)
            {
                GCity.GlobalCityName.Add(dataTable.Rows[j]["Place"].ToString());
                // When clT holds only the null entry, len is still 0 here, so this loop adds every
                // file row in the order the table returns them, with no comparison at all.
                GCity.GlobalCityData.Add(dataTable.Rows[j]["Code"].ToString() + "#" + dataTable.Rows[j]["district"].ToString() + "#" + dataTable.Rows[j]["Latitude"].ToString() + "#" + dataTable.Rows[j]["Longitude"].ToString() + "#");
            }

        }


    }
}
