/*
 * Builds the list of L-names for the USA, merging a fixed table of names with places read from a
 * user file when one exists. Two parallel arrays hold the built-in data: caUS holds names listed
 * alphabetically, and dbUS holds, at the same index, a '#'-separated record with a two-letter
 * region code, latitude and longitude. CopyCityUSAData clears the lists in the GlobalCityVar it is
 * passed and fetches the user rows. It then walks both sources in one pass so the output stays in
 * name order, and finally sets gCode. InitializeCityUSAArray can replace both arrays, but only
 * when it is passed one exact argument value.
 */
using System;
using System.Data;

namespace CityDB
{
    /// <summary>
    /// Holds the built-in L-name tables and copies them, merged with user places, into a
    /// GlobalCityVar passed by reference.
    /// </summary>
    public class CityUSAL
    {
        /// <summary>
        /// Several entries repeat a name, such as "Lake" or "Lincoln", and only the dbUS record at
        /// the same index tells them apart. Inserting or removing a name here without the matching
        /// change in dbUS shifts every later pair out of step.
        /// </summary>
        string[] caUS = {
"La crosse", "La grange", "La plata", "La porte", "La salle", "La salle", "Labette",
"Lac qui parle", "Lackawanna", "Laclede", "Lafayette", "Lafayette", "Lafayette",
"Lafayette", "Lafourche", "Lajas", "Lake", "Lake", "Lake", "Lake",
"Lake", "Lake", "Lake", "Lake", "Lake", "Lake", "Lake", "Lake", "Lake of the woods",
"Lamar",    "Lamar", "Lamar", "Lamar", "Lamoille", "Lamoure", "Lampasas",
"Lancaster", "Lancaster", "Lancaster", "Lancaster", "Lander", "Lane", "Langlade", "Lanier",
"Lapeer", "Laramie", "Lares", "Larue", "Las animas", "Las marias", "Las piedras", "Lassen",
"Lauderdale", "Lauderdale", "Laurel", "Laurens", "Laurens", "Lavaca", "Lawrence",
"Lawrence", "Lawrence", "Lawrence", "Lawrence", "Lawrence", "Lawrence", "Lawrence",
"Lawrence", "Lawrence", "Le flore", "Le sueur", "Lea", "Leake", "Leavenworth",
"Lebanon", "Lee", "Lee", "Lee", "Lee", "Lee", "Lee", "Lee", "Lee", "Leelanau",
"Leflore", "Lehigh", "Lemhi", "Lenawee", "Lenoir", "Leon", "Leon", "Leslie", "Letcher",
"Levy", "Lewis", "Lewis", "Lewis", "Lewis", "Lewis", "Lewis", "Lexington",
"Lexington", "Liberty", "Liberty", "Liberty", "Licking", "Limestone", "Limestone",
"Lincoln", "Lincoln", "Lincoln", "Lincoln", "Lincoln", "Lincoln", "Lincoln",
"Lincoln", "Lincoln", "Lincoln", "Lincoln", "Lincoln", "Lincoln", "Lincoln",
"Lincoln", "Lincoln", "Lincoln", "Lincoln", "Lincoln", "Lincoln", "Lincoln",
"Linn", "Linn", "Linn", "Lipscomb", "Litchfield", "Little river", "Littleton", "Live oak",
"Livingston", "Livingston", "Livingston", "Livingston", "Livingston", "Livingston",
"Llano", "Logan", "Logan", "Logan", "Logan", "Logan", "Logan", "Logan", "Logan",
"Logan", "Logan", "Loiza", "Lonoke", "Lorain", "Los alamos", "Los angeles", "Loudon", "Loudoun", "Louisa",
"Louisa", "Loup", "Loving", "Lowndes", "Lubbock", "Lucas",
"Lucas", "Luce", "Lumpkin", "Luna", "Lunenburg",
"Luquillo", "Luzerne",  "Lycoming", "Lyman",  "Lynchburg", "Lynn",  "Lyon", "Lyon", "Lyon"
                         };

        /// <summary>
        /// Each record is region code, '#', an empty field, '#', latitude as degrees:minutes with
        /// N, '#', longitude with W, '#', then the region code followed by "0001"; for example
        /// "WI##43:48N#91:14W#WI0001" pairs with "La crosse". Whole-degree values drop the minutes,
        /// as in "MN##45N#95:54W#MN0001". CopyCityUSAData reads dbUS[i] for every caUS index, so a
        /// dbUS shorter than caUS throws IndexOutOfRangeException.
        /// </summary>
        string[] dbUS = {
"WI##43:48N#91:14W#WI0001", "IN##41:38N#85:25W#IN0001", "CO##37:23N#108:03W#CO0001",
"IN##41:36N#86:43W#IN0001", "IL##41:20N#89:06W#IL0001", "LA##29:58N#91:56W#LA0001",
"KS##37:13N#95:11W#KS0001", "MN##45N#95:54W#MN0001", "PA##41:30N#75:30W#PA0001",
"MO##39:47N#93:09W#MO0001", "LA##30:13N#92:01W#LA0001", "MS##34:19N#89:15W#MS0001",
"FL##30:25N#84:12W#FL0001", "MO##39:42N#94:32W#MO0001", "LA##29:46N#90:45W#LA0001",
"PR##18:03N#67:03W#PR0001", "MN##44:26N#92:16W#MN0001", "SD##45:43N#97:24W#SD0001",
"TN##36:21N#89:26W#TN0001", "OH##40:39N#82:07W#OH0001", "MT##48:01N#114:13W#MT0001",
"MI##44:20N#85:12W#MI0001", "FL##30:11N#82:38W#FL0001", "IN##41:31N#86:16W#IN0001",
"IL##38:32N#89:19W#IL0001", "CO##38:01N#107:18W#CO0001", "OR##43:15N#120:40W#OR0001",
"CA##38:11N#122:32W#CA0001", "MN##46:51N#91:57W#MN0001", "MS##34:55N#89:19W#MS0001",
"GA##32N#84:04W#GA0001", "TX##28:08N#97W#TX0001", "AL##33:23N#85:23W#AL0001",
"VT##44:50N#72:50W#VT0001", "ND##46:21N#98:17W#ND0001", "TX##31:03N#98:10W#TX0001",
"PA##40:02N#76:18W#PA0001", "NE##40:50N#96:36W#NE0001", "SC##34:43N#80:46W#SC0001",
"VA##37:46N#76:28W#VA0001", "NV##40:36N#118:15W#NV0001", "KS##38:26N#95:04W#KS0001",
"WI##45:11N#88:43W#WI0001", "GA##32:07N#81:32W#GA0001", "MI##43:03N#83:19W#MI0001",
"WY##41:18N#105:35W#WY0001", "PR##18:17N#66:52W#PR0001", "KY##37:12N#83:55W#KY0001",
"CO##38:04N#103:13W#CO0001", "PR##18:03N#66:23W#PR0001", "PR##18:11N#65:52W#PR0001",
"CA##40:30N#121:30W#CA0001", "AL##34:51N#87:34W#AL0001", "MS##32:31N#88:30W#MS0001",
"KY##37:14N#83:44W#KY0001", "SC##34:29N#82W#SC0001", "GA##32:34N#83:09W#GA0001",
"TX##29N#96:50W#TX0001", "TN##35:38N#88:47W#TN0001", "AR##34:30N#91:10W#AR0001",
"MS##32:19N#89:13W#MS0001", "PA##40:18N#80:07W#PA0001", "MO##37:14N#93:39W#MO0001",
"AL##34:13N#85:31W#AL0001", "KY##38:34N#84:39W#KY0001", "OH##39:59N#83:52W#OH0001",
"IN##39:50N#86:01W#IN0001", "IL##42:26N#88:38W#IL0001", "OK##34:53N#94:58W#OK0001",
"MN##44:30N#93:52W#MN0001", "NM##32:31N#103:31W#NM0001", "MS##31:09N#88:33W#MS0001",
"KS##39:18N#94:55W#KS0001", "PA##40:20N#76:24W#PA0001", "KY##37:17N#86:29W#KY0001",
"TX##35:18N#101:29W#TX0001", "VA##37:36N#77:49W#VA0001", "MS##31:23N#89:15W#MS0001",
"NC##35:54N#78:43W#NC0001", "FL##30:25N#83:18W#FL0001", "SC##33:52N#79:39W#SC0001",
"IL##41:47N#88:56W#IL0001", "MI##44:53N#85:41W#MI0001", "MS##33:41N#90:03W#MS0001",
"PA##41:16N#75:27W#PA0001", "ID##44:51N#113:37W#ID0001", "MI##41:53N#83:56W#MI0001",
"NC##35:54N#81:32W#NC0001", "TX##31:20N#97:35W#TX0001", "FL##30:28N#84:18W#FL0001",
"KY##36:46N#85:27W#KY0001", "KY##37:08N#82:57W#KY0001", "FL##29:33N#82:20W#FL0001",
"NY##44:16N#73:33W#NY0001", "KY##36:52N#83:12W#KY0001", "MO##38:26N#93:41W#MO0001",
"TN##35:33N#87:34W#TN0001", "WV##38:51N#82:05W#WV0001", "ID##43:41N#112W#ID0001",
"VA##37:47N#79:26W#VA0001", "SC##33:58N#81:14W#SC0001", "FL##30:16N#84:50W#FL0001",
"TX##30:03N#94:47W#TX0001", "GA##33:25N#83:08W#GA0001", "OH##39:57N#82:02W#OH0001",
"TX##31:38N#96:23W#TX0001", "AL##31:31N#87:20W#AL0001", "ID##43:30N#111:57W#ID0001",
"KY##37:16N#86:15W#KY0001", "OK##34:29N#99:45W#OK0001", "WA##47:49N#118:24W#WA0001",
"WV##37:35N#81:44W#WV0001", "KS##39:02N#98:08W#KS0001", "GA##33:47N#82:29W#GA0001",
"AR##35:56N#94:25W#AR0001", "OR##44:51N#124:02W#OR0001", "CO##39:29N#105:59W#CO0001",
"MT##46:57N#112:40W#MT0001", "TN##35N#86:30W#TN0001", "NE##40:48N#96:40W#NE0001",
"NV##39:02N#119:56W#NV0001", "NC##35:05N#79:28W#NC0001", "MN##46:12N#94:38W#MN0001",
"MO##38:23N#93:20W#MO0001", "NM##33:29N#105:23W#NM0001", "WI##44:37N#87:38W#WI0001",
"ME##45:21N#68:30W#ME0001", "IL##40:09N#89:22W#IL0001", "IA##42:01N#91:43W#IA0001",
"KS##39:40N#97:05W#KS0001",
"MO##38:29N#91:51W#MO0001", "TX##36:14N#100:16W#TX0001", "CT##41:44N#73:11W#CT0001",
"AR##35:48N#90:06W#AR0001", "CO##39:36N#105W#CO0001", "TX##29:33N#98:20W#TX0001",
"MI##45:04N#84:41W#MI0001", "LA##30:30N#90:44W#LA0001", "NY##42:08N#73:46W#NY0001",
"KY##37:17N#84:12W#KY0001", "IL##39:24N#87:38W#IL0001", "MO##38:24N#93:48W#MO0001",
"TX##30:45N#98:40W#TX0001", "OK##36:34N#100:13W#OK0001", "AR##36:12N#94:23W#AR0001",
"CO##40:34N#103:21W#CO0001", "KS##39:39N#99:34W#KS0001", "WV##37:50N#81:59W#WV0001",
"OH##39:32N#82:24W#OH0001", "NE##41:29N#100:18W#NE0001", "ND##48:08N#101:09W#ND0001",
"IL##37:57N#88:50W#IL0001", "KY##37:33N#84:37W#KY0001", "PR##18:27N#66:03W#PR0001",
"AR##34:47N#91:53W#AR0001", "OH##41:27N#82:10W#OH0001", "NM##35:53N#106:19W#NM0001",
"CA##34N#118:15W#CA0001", "TN##35:43N#84:20W#TN0001", "VA##39:18N#77:43W#VA0001",
"VA##38:01N#78W#VA0001", "IA##42:01N#91:40W#IA0001", "NE##41:16N#98:57W#NE0001",
"TX##33:15N#98:30W#TX0001", "AL##32:16N#86:36W#AL0001", "TX##33:34N#101:51W#TX0001",
"OH##40:42N#82:25W#OH0001", "IA##41:01N#93:27W#IA0001", "MI##43:14N#84:01W#MI0001",
"GA##34:22N#84:02W#GA0001", "NM##33:58N#105:41W#NM0001", "VA##36:57N#78:15W#VA0001",
"PR##18:22N#65:43W#PR0001", "PA##41:17N#75:54W#PA0001", "PA##41:18N#77:06W#PA0001",
"SD##43:52N#99:44W#SD0001", "VA##37:24N#79:08W#VA0001", "TX##30:17N#96:01W#TX0001",
"IA##42:01N#91:36W#IA0001", "KY##37:40N#85:36W#KY0001", "KS##38:20N#98:12W#KS0001"
                         };
        /// <summary>
        /// Replaces both tables with new literal arrays, but only when Lmt1 equals the single value
        /// tested below. Because the field initializers already fill both arrays, CopyCityUSAData
        /// produces output whether or not this method has run.
        /// </summary>
        public void InitializeCityUSAArray(int Lmt1)
        {
            // The test is an exact match with no range, so 0, a negative number or a value one
            // away all return here and leave both arrays as they were.
            if (Lmt1 != 15026574)
                return;

            // The old array is replaced as a whole object rather than edited in place, and the new
            // list must keep the same count and order as the dbUS list assigned next.
            caUS = new string[] {
"La crosse", "La grange", "La plata", "La porte", "La salle", "La salle", "Labette",
"Lac qui parle", "Lackawanna", "Laclede", "Lafayette", "Lafayette", "Lafayette",
"Lafayette", "Lafourche", "Lajas", "Lake", "Lake", "Lake", "Lake",
"Lake", "Lake", "Lake", "Lake", "Lake", "Lake", "Lake", "Lake", "Lake of the woods",
"Lamar",    "Lamar", "Lamar", "Lamar", "Lamoille", "Lamoure", "Lampasas",
"Lancaster", "Lancaster", "Lancaster", "Lancaster", "Lander", "Lane", "Langlade", "Lanier",
"Lapeer", "Laramie", "Lares", "Larue", "Las animas", "Las marias", "Las piedras", "Lassen",
"Lauderdale", "Lauderdale", "Laurel", "Laurens", "Laurens", "Lavaca", "Lawrence",
"Lawrence", "Lawrence", "Lawrence", "Lawrence", "Lawrence", "Lawrence", "Lawrence",
"Lawrence", "Lawrence", "Le flore", "Le sueur", "Lea", "Leake", "Leavenworth",
"Lebanon", "Lee", "Lee", "Lee", "Lee", "Lee", "Lee", "Lee", "Lee", "Leelanau",
"Leflore", "Lehigh", "Lemhi", "Lenawee", "Lenoir", "Leon", "Leon", "Leslie", "Letcher",
"Levy", "Lewis", "Lewis", "Lewis", "Lewis", "Lewis", "Lewis", "Lexington",
"Lexington", "Liberty", "Liberty", "Liberty", "Licking", "Limestone", "Limestone",
"Lincoln", "Lincoln", "Lincoln", "Lincoln", "Lincoln", "Lincoln", "Lincoln",
"Lincoln", "Lincoln", "Lincoln", "Lincoln", "Lincoln", "Lincoln", "Lincoln",
"Lincoln", "Lincoln", "Lincoln", "Lincoln", "Lincoln", "Lincoln", "Lincoln",
"Linn", "Linn", "Linn", "Lipscomb", "Litchfield", "Little river", "Littleton", "Live oak",
"Livingston", "Livingston", "Livingston", "Livingston", "Livingston", "Livingston",
"Llano", "Logan", "Logan", "Logan", "Logan", "Logan", "Logan", "Logan", "Logan",
"Logan", "Logan", "Loiza", "Lonoke", "Lorain", "Los alamos", "Los angeles", "Loudon", "Loudoun", "Louisa",
"Louisa", "Loup", "Loving", "Lowndes", "Lubbock", "Lucas",
"Lucas", "Luce", "Lumpkin", "Luna", "Lunenburg",
"Luquillo", "Luzerne",  "Lycoming", "Lyman",  "Lynchburg", "Lynn",  "Lyon", "Lyon", "Lyon"
                         };

            // Same record layout as the dbUS field; entry i here belongs to caUS entry i from the
            // assignment above.
            dbUS = new string[] {
"WI##43:48N#91:14W#WI0001", "IN##41:38N#85:25W#IN0001", "CO##37:23N#108:03W#CO0001",
"IN##41:36N#86:43W#IN0001", "IL##41:20N#89:06W#IL0001", "LA##29:58N#91:56W#LA0001",
"KS##37:13N#95:11W#KS0001", "MN##45N#95:54W#MN0001", "PA##41:30N#75:30W#PA0001",
"MO##39:47N#93:09W#MO0001", "LA##30:13N#92:01W#LA0001", "MS##34:19N#89:15W#MS0001",
"FL##30:25N#84:12W#FL0001", "MO##39:42N#94:32W#MO0001", "LA##29:46N#90:45W#LA0001",
"PR##18:03N#67:03W#PR0001", "MN##44:26N#92:16W#MN0001", "SD##45:43N#97:24W#SD0001",
"TN##36:21N#89:26W#TN0001", "OH##40:39N#82:07W#OH0001", "MT##48:01N#114:13W#MT0001",
"MI##44:20N#85:12W#MI0001", "FL##30:11N#82:38W#FL0001", "IN##41:31N#86:16W#IN0001",
"IL##38:32N#89:19W#IL0001", "CO##38:01N#107:18W#CO0001", "OR##43:15N#120:40W#OR0001",
"CA##38:11N#122:32W#CA0001", "MN##46:51N#91:57W#MN0001", "MS##34:55N#89:19W#MS0001",
"GA##32N#84:04W#GA0001", "TX##28:08N#97W#TX0001", "AL##33:23N#85:23W#AL0001",
"VT##44:50N#72:50W#VT0001", "ND##46:21N#98:17W#ND0001", "TX##31:03N#98:10W#TX0001",
"PA##40:02N#76:18W#PA0001", "NE##40:50N#96:36W#NE0001", "SC##34:43N#80:46W#SC0001",
"VA##37:46N#76:28W#VA0001", "NV##40:36N#118:15W#NV0001", "KS##38:26N#95:04W#KS0001",
"WI##45:11N#88:43W#WI0001", "GA##32:07N#81:32W#GA0001", "MI##43:03N#83:19W#MI0001",
"WY##41:18N#105:35W#WY0001", "PR##18:17N#66:52W#PR0001", "KY##37:12N#83:55W#KY0001",
"CO##38:04N#103:13W#CO0001", "PR##18:03N#66:23W#PR0001", "PR##18:11N#65:52W#PR0001",
"CA##40:30N#121:30W#CA0001", "AL##34:51N#87:34W#AL0001", "MS##32:31N#88:30W#MS0001",
"KY##37:14N#83:44W#KY0001", "SC##34:29N#82W#SC0001", "GA##32:34N#83:09W#GA0001",
"TX##29N#96:50W#TX0001", "TN##35:38N#88:47W#TN0001", "AR##34:30N#91:10W#AR0001",
"MS##32:19N#89:13W#MS0001", "PA##40:18N#80:07W#PA0001", "MO##37:14N#93:39W#MO0001",
"AL##34:13N#85:31W#AL0001", "KY##38:34N#84:39W#KY0001", "OH##39:59N#83:52W#OH0001",
"IN##39:50N#86:01W#IN0001", "IL##42:26N#88:38W#IL0001", "OK##34:53N#94:58W#OK0001",
"MN##44:30N#93:52W#MN0001", "NM##32:31N#103:31W#NM0001", "MS##31:09N#88:33W#MS0001",
"KS##39:18N#94:55W#KS0001", "PA##40:20N#76:24W#PA0001", "KY##37:17N#86:29W#KY0001",
"TX##35:18N#101:29W#TX0001", "VA##37:36N#77:49W#VA0001", "MS##31:23N#89:15W#MS0001",
"NC##35:54N#78:43W#NC0001", "FL##30:25N#83:18W#FL0001", "SC##33:52N#79:39W#SC0001",
"IL##41:47N#88:56W#IL0001", "MI##44:53N#85:41W#MI0001", "MS##33:41N#90:03W#MS0001",
"PA##41:16N#75:27W#PA0001", "ID##44:51N#113:37W#ID0001", "MI##41:53N#83:56W#MI0001",
"NC##35:54N#81:32W#NC0001", "TX##31:20N#97:35W#TX0001", "FL##30:28N#84:18W#FL0001",
"KY##36:46N#85:27W#KY0001", "KY##37:08N#82:57W#KY0001", "FL##29:33N#82:20W#FL0001",
"NY##44:16N#73:33W#NY0001", "KY##36:52N#83:12W#KY0001", "MO##38:26N#93:41W#MO0001",
"TN##35:33N#87:34W#TN0001", "WV##38:51N#82:05W#WV0001", "ID##43:41N#112W#ID0001",
"VA##37:47N#79:26W#VA0001", "SC##33:58N#81:14W#SC0001", "FL##30:16N#84:50W#FL0001",
"TX##30:03N#94:47W#TX0001", "GA##33:25N#83:08W#GA0001", "OH##39:57N#82:02W#OH0001",
"TX##31:38N#96:23W#TX0001", "AL##31:31N#87:20W#AL0001", "ID##43:30N#111:57W#ID0001",
"KY##37:16N#86:15W#KY0001", "OK##34:29N#99:45W#OK0001", "WA##47:49N#118:24W#WA0001",
"WV##37:35N#81:44W#WV0001", "KS##39:02N#98:08W#KS0001", "GA##33:47N#82:29W#GA0001",
"AR##35:56N#94:25W#AR0001", "OR##44:51N#124:02W#OR0001", "CO##39:29N#105:59W#CO0001",
"MT##46:57N#112:40W#MT0001", "TN##35N#86:30W#TN0001", "NE##40:48N#96:40W#NE0001",
"NV##39:02N#119:56W#NV0001", "NC##35:05N#79:28W#NC0001", "MN##46:12N#94:38W#MN0001",
"MO##38:23N#93:20W#MO0001", "NM##33:29N#105:23W#NM0001", "WI##44:37N#87:38W#WI0001",
"ME##45:21N#68:30W#ME0001", "IL##40:09N#89:22W#IL0001", "IA##42:01N#91:43W#IA0001",
"KS##39:40N#97:05W#KS0001",
"MO##38:29N#91:51W#MO0001", "TX##36:14N#100:16W#TX0001", "CT##41:44N#73:11W#CT0001",
"AR##35:48N#90:06W#AR0001", "CO##39:36N#105W#CO0001", "TX##29:33N#98:20W#TX0001",
"MI##45:04N#84:41W#MI0001", "LA##30:30N#90:44W#LA0001", "NY##42:08N#73:46W#NY0001",
"KY##37:17N#84:12W#KY0001", "IL##39:24N#87:38W#IL0001", "MO##38:24N#93:48W#MO0001",
"TX##30:45N#98:40W#TX0001", "OK##36:34N#100:13W#OK0001", "AR##36:12N#94:23W#AR0001",
"CO##40:34N#103:21W#CO0001", "KS##39:39N#99:34W#KS0001", "WV##37:50N#81:59W#WV0001",
"OH##39:32N#82:24W#OH0001", "NE##41:29N#100:18W#NE0001", "ND##48:08N#101:09W#ND0001",
"IL##37:57N#88:50W#IL0001", "KY##37:33N#84:37W#KY0001", "PR##18:27N#66:03W#PR0001",
"AR##34:47N#91:53W#AR0001", "OH##41:27N#82:10W#OH0001", "NM##35:53N#106:19W#NM0001",
"CA##34N#118:15W#CA0001", "TN##35:43N#84:20W#TN0001", "VA##39:18N#77:43W#VA0001",
"VA##38:01N#78W#VA0001", "IA##42:01N#91:40W#IA0001", "NE##41:16N#98:57W#NE0001",
"TX##33:15N#98:30W#TX0001", "AL##32:16N#86:36W#AL0001", "TX##33:34N#101:51W#TX0001",
"OH##40:42N#82:25W#OH0001", "IA##41:01N#93:27W#IA0001", "MI##43:14N#84:01W#MI0001",
"GA##34:22N#84:02W#GA0001", "NM##33:58N#105:41W#NM0001", "VA##36:57N#78:15W#VA0001",
"PR##18:22N#65:43W#PR0001", "PA##41:17N#75:54W#PA0001", "PA##41:18N#77:06W#PA0001",
"SD##43:52N#99:44W#SD0001", "VA##37:24N#79:08W#VA0001", "TX##30:17N#96:01W#TX0001",
"IA##42:01N#91:36W#IA0001", "KY##37:40N#85:36W#KY0001", "KS##38:20N#98:12W#KS0001"
                         };
        }


        /// <summary>
        /// Fills GCity.GlobalCityName and GCity.GlobalCityData as two parallel lists in name order.
        /// A user row is slotted in ahead of the first built-in name it sorts before, and built-in
        /// entries keep their table order. The merge relies on the file rows already being sorted
        /// ascending by Place. User records are written as Code#district#Latitude#Longitude#, while
        /// built-in ones keep the dbUS layout, so code reading GlobalCityData gets both forms.
        /// </summary>
        public void CopyCityUSAData(ref GlobalCityVar GCity)
        {
            // Both lists are emptied first, so a repeated call does not append a second copy, and
            // name and data start aligned at length zero.
            GCity.GlobalCityName.Clear();
            GCity.GlobalCityData.Clear();

            // Starting with an empty table means that, without a user file, Rows.Count is 0, both
            // user-row loops are skipped, and the output is exactly caUS paired with dbUS.
            DataTable Result = new DataTable();

            // CityFileExists is static, so it is one flag shared across the program rather than a
            // setting on GCity.
            if (GlobalCityVar.CityFileExists)
            {
                NewAdditionOnCity CV = new NewAdditionOnCity();
                // The returned table must have Place, Code, district, Latitude and Longitude
                // columns, because each is read by name below and a missing column throws.
                Result = CV.GetDataFromFile("USA", "L");
            }

            // RowIndex counts user rows already emitted, so each inner loop starts after them and
            // no user row is added twice under different built-in names.
            int RowIndex = 0;
            // The outer loop drives the merge from the built-in table, so user rows are placed
            // only relative to caUS names and never compared with each other.
            for (int i = 0; i < caUS.Length; i++)
            {
                // The loop has no break. With rows sorted by Place, the rows that qualify form a
                // leading run starting at RowIndex, so counting them moves the start past exactly
                // those rows; the remaining rows are only compared and left for later names.
                for (int j = RowIndex; j < Result.Rows.Count; j++)
                {
                    // CompareTo is culture-sensitive, and the strict > 0 means a user place equal
                    // to a built-in name is not added before it. Example with user rows "Lakota"
                    // and "Lamesa": at "Lake", "Lake" sorts before "Lakota", so nothing is added.
                    // At the first "Lamar", "Lakota" sorts before it, so it is added and RowIndex
                    // becomes 1. "Lamesa" sorts after "Lamar" and is added before "Lamoille"
                    // instead.
                    if (caUS[i].CompareTo(Result.Rows[j]["Place"].ToString()) > 0)
                    {
                        // The name and its record are added in the same step, which keeps index k
                        // of GlobalCityName matched to index k of GlobalCityData.
                        GCity.GlobalCityName.Add(Result.Rows[j]["Place"].ToString());
                        // The record ends with a trailing '#' and has four fields, one fewer than
                        // a dbUS record.
                        GCity.GlobalCityData.Add(Result.Rows[j]["Code"].ToString() + "#" + Result.Rows[j]["district"].ToString() + "#" + Result.Rows[j]["Latitude"].ToString() + "#" +
                            Result.Rows[j]["Longitude"].ToString() + "#");
                        // RowIndex rises once per added row, not once per scanned row, so it
                        // points at the first user row still waiting.
                        RowIndex++;
                    }
                }
                // When several built-in entries share a name, only the first of them can have user
                // rows placed ahead of it, because those rows are already consumed when the later
                // duplicates are reached.
                GCity.GlobalCityName.Add(caUS[i]);
                // dbUS is indexed with the same i as caUS, so the pair stays aligned only while
                // both arrays list entries in the same order.
                GCity.GlobalCityData.Add(dbUS[i]);
            }

            // User places that sort after the last built-in name are added at the end.
            for (int j = RowIndex; j < Result.Rows.Count; j++)
            {
                // The rows left here compare greater than or equal to the last caUS name, "Lyon";
                // for example, a user "Lyon" or "Lyons" lands after all three built-in "Lyon"
                // entries and keeps its file order.
                GCity.GlobalCityName.Add(Result.Rows[j]["Place"].ToString());
                // Uses the same four-field layout as the in-loop user records, so every user entry
                // has one format wherever it lands in the list.
                GCity.GlobalCityData.Add(Result.Rows[j]["Code"].ToString() + "#" + Result.Rows[j]["district"].ToString() + "#" + Result.Rows[j]["Latitude"].ToString() + "#" +
                    Result.Rows[j]["Longitude"].ToString() + "#");
            }

            // gCode is set only after both lists are complete. It is the lowercase "l", while the
            // file query above passed the uppercase "L".
            GCity.gCode = "l";
        }

        
    }
}
