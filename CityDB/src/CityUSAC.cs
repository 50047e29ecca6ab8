/*
 * Builds a list of US place names beginning with C, each paired by index with a data string, and
 * merges it with places read from a file into the shared name and data lists of a GlobalCityVar.
 * InitializeCityUSAArray fills the two parallel arrays, and it must run with its expected argument
 * before CopyCityUSAData reads them. CopyCityUSAData clears the target lists, walks the built-in
 * names in order, and before each one inserts the file rows whose Place sorts below it. Both
 * sources end up in one name-ordered list when the built-in names and the file rows are each
 * already in ascending order.
 */
namespace CityDB
{
    using System;
    using System.Data;

    /// <summary>
    /// Keeps the built-in names and their data in two private arrays that only this class reads;
    /// the arrays stay null until InitializeCityUSAArray accepts its argument.
    /// </summary>
    public class CityUSAC
    {
        /// <summary>
        /// Place names, where entry i belongs to txtContent[i]; repeated names such as the many
        /// "Clay" entries are separate places told apart only by their index.
        /// </summary>
        private string[] txtArray1;
        /// <summary>
        /// Data for each name in the form state##latitude#longitude#code, with an empty field
        /// between the first two hashes; for example, index 0 ("Cabarrus") holds
        /// "NC##35:14N#80:32W#NC0001", and whole degrees drop the minutes, as in "112W".
        /// </summary>
        private string[] txtContent;

        /// <summary>
        /// Fills both arrays only when Lmt1 equals the expected constant; any other value leaves
        /// the fields as they were, so on a new instance a later CopyCityUSAData throws
        /// NullReferenceException at txtArray1.Length. Calling it again with the accepted value
        /// replaces both arrays with fresh ones.
        /// </summary>
        public void InitializeCityUSAArray(int Lmt1)
        {
            // int.Equals(int) compares by value, so this is the same as testing Lmt1 == 0xE5498E.
            if (Lmt1.Equals(0xE5498E) == true)
            {
                // This array and txtContent must stay the same length and in step: adding or
                // removing a name without its data entry shifts every later pairing, and a shorter
                // txtContent makes CopyCityUSAData throw IndexOutOfRangeException. The merge also
                // depends on these names staying in ascending order.
                this.txtArray1 = new string[] { 
                    "Cabarrus", "Cabell", "Cabo rojo", "Cache", "Caddo", "Caddo", "Caguas", "Calaveras", "Calcasieu", "Caldwell", "Caldwell", "Caldwell", "Caldwell", "Calhoun", "Calhoun", "Calhoun", 
                    "Calhoun", "Calhoun", "Calhoun", "Calhoun", "Calhoun", "Calhoun", "California", "Callaway", "Calloway", "Calumet", "Calvert", "Camas", "Camden", "Camden", "Camden", "Cameron", 
                    "Cameron", "Cameron", "Camp", "Campbell", "Campbell", "Campbell", "Campbell", "Camuy", "Canadian", "Candler", "Canovanas", "Canyon", "Cape girardeau", "Cape may", "Carbon", "Carbon", 
                    "Carbon", "Caribou", "Carlisle", "Carlton", "Carolina", "Caroline", "Caroline", "Carroll", "Carroll", "Carroll", "Carroll", "Carroll", "Carroll", "Carroll", "Carroll", "Carroll", 
                    "Carroll", "Carroll", "Carroll", "Carson", "Carson city", "Carter", "Carter", "Carter", "Carter", "Carter", "Carver", "Cascade", "Casey", "Cass", "Cass", "Cass", 
                    "Cass", "Cass", "Cass", "Castro", "Caswell", "Catahoula", "Catano", "Catawba", "Catoosa", "Cattaraugus", "Cavalier", "Cayey", "Cayuga", "Cecil", "Cedar", "Cedar", 
                    "Cedar", "Ceiba", "Centre", "Chambers", "Chambers", "Champaign", "Chariton", "Charles", "Charles city", "Charleston", "Charlevoix", "Charlotte", "Charlotte", "Charlottesville", "Chase", "Chase", 
                    "Chatham", "Chattahoochee", "Chattooga", "Chautauqua", "Chautauqua", "Chaves", "Cheatham", "Cheboygan", "Chelan", "Chemung", "Chenango", "Cherokee", "Cherokee", "Cherokee", "Cherokee", "Cherokee", 
                    "Cherokee", "Cherokee", "Cherokee", "Cherry", "Chesapeake", "Chester", "Chester", "Chester", "Chesterfield", "Chesterfield", "Cheyenne", "Cheyenne", "Chicago", "Chickasaw", "Chicot", "Childress", 
                    "Chilton", "Chippewa", "Chippewa", "Chippewa", "Chisago", "Chittenden", "Choctaw", "Choctaw", "Choctaw", "Chouteau", "Chowan", "Christian", "Christian", "Churchill", "Ciales", "Cidra", 
                    "Cimarron", "Cincinnati", "Citrus", "Clackamas", "Claiborne", "Clallam", "Clare", "Clarion", "Clark", "Clark", "Clark", "Clark", "Clark", "Clark", "Clark", "Clark", 
                    "Clark", "Clark", "Clark", "Clarke", "Clarke", "Clarke", "Clarke", "Clarke", "Clatsop", "Clay", "Clay", "Clay", "Clay", "Clay", "Clay", "Clay", 
                    "Clay", "Clay", "Clay", "Clay", "Clay", "Clay", "Clay", "Clay", "Clayton", "Clayton", "Clearfield", "Clearwater", "Clearwater", "Cleburne", "Clermont", "Cleveland", 
                    "Cleveland", "Cleveland", "Cleveland", "Clifton forge", "Clinch", "Clinton", "Clinton", "Clinton", "Clinton", "Clinton", "Clinton", "Clinton", "Clinton", "Clinton", "Coahoma", "Coal", 
                    "Coamo", "Cobb", "Cochise", "Cochran", "Coconino", "Coffee", "Coffee", "Coffee", "Coffey", "Coke", "Colbert", "Cole", "Coleman", "Coles", "Colfax", "Colfax", 
                    "Colleton", "Collier", "Collin", "Colonial heights", "Colorado", "Colquitt", "Columbia", "Columbia", "Columbia", "Columbia", "Columbia", "Columbia", "Columbia", "Columbia", "Columbiana", "Columbus", 
                    "Columbus", "Columbus", "Columbus", "Colusa", "Comal", "Comanche", "Comanche", "Comanche", "Comerio", "Concho", "Concordia", "Conecuh", "Conejos", "Conway", "Cook", "Cook", 
                    "Cook", "Cooke", "Cooper", "Coos", "Coos", "Coosa", "Corozal", "Corsicana", "Corson", "Cortland", "Coryell", "Coshocton", "Cotton", "Cottonwood", "Covington", "Cowlitz", 
                    "Craig", "Craig", "Crane", "Craven", "Crawford", "Crawford", "Crawford", "Crawford", "Crawford", "Crawford", "Crawford", "Crawford", "Crawford", "Crawford", "Crawford", "Crenshaw", 
                    "Crittenden", "Crittenden", "Crockett", "Crockett", "Crook", "Crosby", "Cross", "Crow wing", "Crowley", "Culebra", "Cullman", "Culpeper", "Cumberland", "Cumberland", "Cumberland", "Cumberland", 
                    "Cumberland", "Cumberland", "Cumberland", "Cumberland", "Cuming", "Cupertino", "Currituck", "Custer", "Custer", "Custer", "Custer", "Custer", "Cuyahoga"
                 };
                // Entries line up one to one with txtArray1, so the tenth name, the first
                // "Caldwell", gets "KY##38:48N#84:23W#KY0001".
                this.txtContent = new string[] { 
                    "NC##35:14N#80:32W#NC0001", "WV##37:47N#81:13W#WV0001", "PR##18:05N#67:08W#PR0001", "UT##41:50N#112W#UT0001", "LA##32:45N#93:59W#LA0001", "OK##34:07N#96:15W#OK0001", "PR##18:14N#66:02W#PR0001", "CA##38N#121:20W#CA0001", "LA##31:05N#92:42W#LA0001", "KY##38:48N#84:23W#KY0001", 
                    "MO##38:43N#92W#MO0001", "NC##35:27N#80:50W#NC0001", "TX##30:31N#96:41W#TX0001", "WV##39:05N#79:59W#WV0001", "MS##32:19N#89:10W#MS0001", "IL##38:39N#88:02W#IL0001", "AL##32:03N#86:32W#AL0001", "SC##34:41N#82:49W#SC0001", "GA##34:30N#84:57W#GA0001", "IA##41:37N#95:53W#IA0001", 
                    "AR##33:13N#93:09W#AR0001", "FL##30:26N#85:16W#FL0001", "CA##35:7N#117:59W#CA0001", "MO##38:45N#90:52W#MO0001", "KY##37:43N#84W#KY0001", "WI##43:56N#88:15W#WI0001", "MD##39:18N#76:36W#MD0001", "ID##44N#112:13W#ID0001", "MO##39:11N#94:01W#MO0001", "NC##36:19N#76:10W#NC0001", 
                    "NJ##39:55N#75:07W#NJ0001", "LA##29:47N#93:19W#LA0001", "PA##41:27N#78:10W#PA0001", "TX##30:51N#96:58W#TX0001", "TX##29:54N#99:06W#TX0001", "SD##44:41N#99:16W#SD0001", "TN##36:38N#87:28W#TN0001", "VA##38:01N#78:18W#VA0001", "KY##37:20N#85:20W#KY0001", "PR##18:29N#66:50W#PR0001", 
                    "OK##35:10N#95:39W#OK0001", "GA##34:12N#83:46W#GA0001", "PR##18:22N#65:54W#PR0001", "ID##43:53N#111:36W#ID0001", "MO##37:18N#89:31W#MO0001", "NJ##38:56N#74:54W#NJ0001", "WY##41:50N#106:22W#WY0001", "PA##40:48N#75:36W#PA0001", "UT##39:37N#110:50W#UT0001", "ID##43:06N#111:15W#ID0001", 
                    "KY##38:18N#84:01W#KY0001", "MN##46:39N#92:25W#MN0001", "PR##18:22N#65:57W#PR0001", "VA##37:53N#77:26W#VA0001", "MD##39:20N#75:40W#MD0001", "NH##44:17N#71:32W#NH0001", "VA##36:40N#83:15W#VA0001", "MD##39:16N#76:40W#MD0001", "MS##33:31N#89:59W#MS0001", "MO##37:44N#92:36W#MO0001", 
                    "KY##38:41N#85:09W#KY0001", "IA##42:03N#94:52W#IA0001", "IL##39:55N#87:45W#IL0001", "OH##39:47N#82:42W#OH0001", "GA##33N#84:33W#GA0001", "TN##35:43N#88:49W#TN0001", "AR##33:44N#92:50W#AR0001", "TX##33:42N#96W#TX0001", "NV##39:09N#119:45W#NV0001", "MT##47:46N#110:57W#MT0001", 
                    "MO##36:59N#91:01W#MO0001", "OK##35:52N#94:58W#OK0001", "KY##38:25N#83:07W#KY0001", "TN##36:24N#82:04W#TN0001", "MN##44:45N#93:37W#MN0001", "MT##47:16N#111:41W#MT0001", "KY##37:20N#86:36W#KY0001", "IL##39:58N#90:16W#IL0001", "MI##43:36N#83:10W#MI0001", "MN##47:22N#94:36W#MN0001", 
                    "MO##36:40N#93:52W#MO0001", "IN##39:05N#87:16W#IN0001", "TX##33:11N#94:03W#TX0001", "TX##29:21N#98:52W#TX0001", "NC##34:30N#78:09W#NC0001", "LA##30:12N#91:42W#LA0001", "PR##18:26N#66:07W#PR0001", "NC##35:42N#81:04W#NC0001", "GA##34:55N#85:03W#GA0001", "NY##42:19N#78:52W#NY0001", 
                    "ND##48:47N#97:37W#ND0001", "PR##18:06N#66:09W#PR0001", "NY##42:55N#76:43W#NY0001", "MD##39:24N#75:52W#MD0001", "MO##38:35N#92:10W#MO0001", "IA##41:43N#91:14W#IA0001", "NE##41:34N#98:09W#NE0001", "PR##18:15N#65:38W#PR0001", "PA##40:28N#79:45W#PA0001", "AL##33:14N#87:09W#AL0001", 
                    "TX##33:18N#96:38W#TX0001", "IL##40:06N#88:14W#IL0001", "MO##40:34N#92:46W#MO0001", "MD##39:29N#77:25W#MD0001", "VA##37:21N#77:04W#VA0001", "SC##32:46N#79:55W#SC0001", "MI##45:19N#85:15W#MI0001", "VA##38:01N#78:28W#VA0001", "FL##26:56N#82:14W#FL0001", "VA##38:01N#78:28W#VA0001", 
                    "KS##38:21N#98:20W#KS0001", "NE##40:34N#101:49W#NE0001", "GA##32:06N#81:09W#GA0001", "GA##33:48N#84:28W#GA0001", "GA##34:20N#85:26W#GA0001", "NY##42:12N#79:28W#NY0001", "KS##37:01N#96:10W#KS0001", "NM##33:24N#107:30W#NM0001", "TN##36:17N#87:15W#TN0001", "MI##45:38N#84:28W#MI0001", 
                    "WA##47:50N#120W#WA0001", "NY##42N#76:37W#NY0001", "NY##42:12N#75:53W#NY0001", "KS##37:20N#94:48W#KS0001", "IA##42:44N#95:33W#IA0001", "TX##30:58N#98:42W#TX0001", "NC##35:28N#83:18W#NC0001", "SC##34:56N#81:56W#SC0001", "AL##34:45N#87:58W#AL0001", "GA##34:10N#84:34W#GA0001", 
                    "OK##36:45N#98:21W#OK0001", "NE##41N#98:47W#NE0001", "VA##36:49N#76:16W#VA0001", "PA##39:50N#75:21W#PA0001", "SC##34:42N#81:12W#SC0001", "TN##35:38N#88:16W#TN0001", "SC##34:44N#80:05W#SC0001", "VA##37:22N#77:30W#VA0001", "KS##39:10N#98:38W#KS0001", "CO##38:53N#104:48W#CO0001", 
                    "IL##41:51N#87:39W#IL0001", "IA##43:02N#92:29W#IA0001", "AR##33:12N#91:17W#AR0001", "TX##34:25N#100:12W#TX0001", "AL##31:46N#87:50W#AL0001", "MI##43:44N#85:05W#MI0001", "MN##47:45N#90:18W#MN0001", "WI##44:56N#91:23W#WI0001", "MN##45:22N#92:53W#MN0001", "VT##43:42N#72:56W#VT0001", 
                    "OK##35:29N#97:16W#OK0001", "MS##31:42N#89:08W#MS0001", "AL##32:12N#88:05W#AL0001", "MT##47:48N#112:40W#MT0001", "NC##36:15N#76:40W#NC0001", "MO##36:56N#93:10W#MO0001", "KY##38:16N#85:05W#KY0001", "NV##39:16N#119:16W#NV0001", "PR##18:20N#66:28W#PR0001", "PR##18:10N#66:09W#PR0001", 
                    "OK##35:31N#97:29W#OK0001", "OH##39:9N#84:27W#OH0001", "FL##26:50N#81:06W#FL0001", "OR##45:24N#122:34W#OR0001", "LA##32:30N#92:11W#LA0001", "WA##48:15N#124:15W#WA0001", "MI##43:49N#84:46W#MI0001", "PA##41:12N#79:23W#PA0001", "AR##35:28N#93:27W#AR0001", "IN##38:18N#85:46W#IN0001", 
                    "KY##38:11N#85:28W#KY0001", "IL##39:15N#90:34W#IL0001", "KS##38:29N#97:06W#KS0001", "ID##47:46N#116:46W#ID0001", "OH##40:26N#81:54W#OH0001", "MO##39:16N#92:20W#MO0001", "NV##39:33N#119:28W#NV0001", "SD##44:52N#97:43W#SD0001", "WI##45:01N#90:39W#WI0001", "MS##31:53N#90:53W#MS0001", 
                    "GA##34:36N#83:31W#GA0001", "IA##42:10N#92:23W#IA0001", "VA##39:07N#77:34W#VA0001", "AL##33:54N#87:34W#AL0001", "OR##46:03N#123:55W#OR0001", "AL##33:42N#86:35W#AL0001", "NE##40:31N#98:03W#NE0001", "KS##39:22N#97:07W#KS0001", "WV##38:27N#81:05W#WV0001", "MO##40:13N#92:27W#MO0001", 
                    "FL##28:39N#81:41W#FL0001", "GA##33:39N#82:26W#GA0001", "IA##42:11N#90:56W#IA0001", "TN##35:58N#85:08W#TN0001", "IN##38:37N#86:17W#IN0001", "IL##38:41N#88:21W#IL0001", "AR##35:23N#91:47W#AR0001", "TX##30:23N#96:20W#TX0001", "MS##34:16N#88:20W#MS0001", "NC##35:58N#79:40W#NC0001", 
                    "IA##42:54N#91:08W#IA0001", "GA##34:52N#83:24W#GA0001", "PA##41:01N#78:26W#PA0001", "MN##45:25N#94:02W#MN0001", "ID##46:01N#115:53W#ID0001", "AL##33:38N#85:37W#AL0001", "OH##38:55N#84:15W#OH0001", "OH##41:29N#81:41W#OH0001", "NC##35:43N#80:40W#NC0001", "OK##36:18N#96:27W#OK0001", 
                    "AR##35:25N#92:42W#AR0001", "VA##37:48N#79:49W#VA0001", "GA##32:24N#83:38W#GA0001", "IL##40:09N#88:57W#IL0001", "MO##38:22N#93:46W#MO0001", "IN##39:12N#85:07W#IN0001", "PA##41:01N#77:31W#PA0001", "NY##43:02N#75:22W#NY0001", "MI##42:04N#83:58W#MI0001", "IA##41:50N#90:11W#IA0001", 
                    "OH##40:56N#81:38W#OH0001", "KY##36:40N#88:59W#KY0001", "MS##34:22N#90:31W#MS0001", "OK##35:11N#94:39W#OK0001", "PR##18:04N#66:21W#PR0001", "GA##31:57N#83:59W#GA0001", "AZ##32:06N#109:55W#AZ0001", "TX##30:01N#96:07W#TX0001", "AZ##35:59N#112:11W#AZ0001", "TN##36:01N#82:30W#TN0001", 
                    "GA##31:30N#82:18W#GA0001", "AL##31:45N#88:05W#AL0001", "KS##37:02N#95:36W#KS0001", "TX##32:55N#95:26W#TX0001", "AL##32:16N#85:14W#AL0001", "MO##38:19N#93:12W#MO0001", "TX##31:49N#99:25W#TX0001", "IL##39:31N#88:28W#IL0001", "NE##41:32N#96:58W#NE0001", "NM##36:35N#104:44W#NM0001", 
                    "SC##33:02N#80:52W#SC0001", "FL##26:15N#80:09W#FL0001", "TX##33:11N#96:48W#TX0001", "VA##37:14N#77:24W#VA0001", "TX##29:59N#97:08W#TX0001", "GA##31:10N#84:44W#GA0001", "WI##44:30N#90:43W#WI0001", "NY##42:56N#75:02W#NY0001", "FL##30:04N#82:41W#FL0001", "PA##40:02N#76:30W#PA0001", 
                    "OR##45:53N#122:48W#OR0001", "AR##36:22N#90:56W#AR0001", "GA##33:29N#82:02W#GA0001", "WA##47:33N#122:16W#WA0001", "OH##40:53N#80:41W#OH0001", "GA##32:27N#84:59W#GA0001", "GA##32:30N#84:58W#GA0001", "OH##39:57N#82:59W#OH0001", "NC##35:15N#82:11W#NC0001", "CA##39:12N#122W#CA0001", 
                    "TX##29:38N#98:13W#TX0001", "TX##31:53N#98:36W#TX0001", "OK##34:22N#97:57W#OK0001", "KS##38:18N#98:35W#KS0001", "PR##18:13N#66:13W#PR0001", "TX##31:32N#99:48W#TX0001", "LA##32:52N#91:23W#LA0001", "AL##31:50N#86:50W#AL0001", "CO##37:05N#106:01W#CO0001", "AR##35:05N#92:26W#AR0001", 
                    "MN##47:51N#92:41W#MN0001", "IL##40:32N#88:42W#IL0001", "GA##33:14N#84:59W#GA0001", "TX##33:36N#97:07W#TX0001", "MO##40:13N#94:31W#MO0001", "OR##43:22N#124:12W#OR0001", "NH##44:30N#71:34W#NH0001", "AL##33:16N#86:20W#AL0001", "PR##18:20N#66:19W#PR0001", "TX##32:5N#96:28W#TX0001", 
                    "SD##43:36N#96:34W#SD0001", "NY##42:36N#76:10W#NY0001", "TX##31:32N#97:37W#TX0001", "OH##40:16N#81:51W#OH0001", "OK##36:58N#95:51W#OK0001", "MN##44:36N#95:40W#MN0001", "VA##37:47N#79:59W#VA0001", "WA##46:27N#122:50W#WA0001", "VA##36:36N#80:01W#VA0001", "OK##34:50N#95:37W#OK0001", 
                    "TX##31:23N#102:20W#TX0001", "NC##35:37N#80:19W#NC0001", "KS##38:30N#98:02W#KS0001", "MI##43:31N#84:47W#MI0001", "OH##40:18N#80:59W#OH0001", "MO##40:28N#92:16W#MO0001", "IA##41:14N#91:33W#IA0001", "PA##41:06N#77:16W#PA0001", "WI##43:27N#89:43W#WI0001", "GA##33:52N#83:09W#GA0001", 
                    "AR##36:10N#92:54W#AR0001", "IN##38:51N#86:30W#IN0001", "IL##41:31N#87:42W#IL0001", "AL##34:30N#90:11W#AL0001", "KY##38:46N#84:36W#KY0001", "AR##35:14N#90:27W#AR0001", "TN##36:17N#89:02W#TN0001", "TX##31:19N#95:27W#TX0001", "OR##45:08N#117:52W#OR0001", "TX##29:54N#95:03W#TX0001", 
                    "AR##36:29N#93:38W#AR0001", "MN##46:16N#94:17W#MN0001", "CO##38:11N#103:51W#CO0001", "PR##18:18N#65:18W#PR0001", "AL##34:10N#86:50W#AL0001", "VA##38:28N#77:59W#VA0001", "TN##36:23N#87:38W#TN0001", "NC##35N#78:58W#NC0001", "KY##36:58N#82:59W#KY0001", "PA##39:53N#79:58W#PA0001", 
                    "ME##43:47N#70:15W#ME0001", "NJ##39:22N#74:56W#NJ0001", "VA##37:29N#78:14W#VA0001", "IL##41:54N#88:19W#IL0001", "NE##41:36N#96:09W#NE0001", "CA##37:19N#122:1W#CA0001", "NC##35:31N#76:27W#NC0001", "CO##35:41N#98:54W#CO0001", "ID##44:23N#114:41W#ID0001", "OK##35:39N#98:52W#OK0001", 
                    "SD##43:46N#103:35W#SD0001", "MT##46:07N#107:33W#MT0001", "OH##41:08N#81:29W#OH0001"
                 };
            }
        }

        /// <summary>
        /// Rebuilds GCity's name and data lists from scratch, so the two lists stay parallel and
        /// index k of each describes the same place. File rows arrive as a DataTable, and the merge
        /// runs one pass over the built-in names with a cursor into the table.
        /// </summary>
        public void CopyCityUSAData(ref GlobalCityVar GCity)
        {
            // Both lists are cleared first, so a repeated call replaces the earlier contents
            // instead of appending a second copy.
            GCity.GlobalCityName.Clear();
            GCity.GlobalCityData.Clear();
            // With no city file this empty table has zero rows, so the inner loop and the tail
            // loop do nothing and only the built-in entries are copied.
            DataTable table = new DataTable();
            if (GlobalCityVar.CityFileExists)
            {
                NewAdditionOnCity city = new NewAdditionOnCity();
                // The rows must have Place, Code, district, Latitude and Longitude columns;
                // DataRow's string indexer throws ArgumentException for a column name the table
                // lacks.
                table = city.GetDataFromFile("USA", "C");
            }
            // Cursor to the first file row not yet copied; the inner loop advances it, and the
            // tail loop below starts from wherever it stopped.
            int num = 0;
            for (int i = 0; i < this.txtArray1.Length; i++)
            {
                // Rescans from the cursor for every built-in name. With rows sorted by Place, the
                // first row that does not sort below the current name ends any further matches, so
                // each row is added exactly once.
                for (int j = num; j < table.Rows.Count; j++)
                {
                    // CompareTo is a culture-sensitive string comparison. For the name "Cabell"
                    // and a file row "Cabbage", it returns a positive value because 'e' sorts
                    // after 'b', so "Cabbage" is placed before "Cabell". A row equal to the name
                    // returns 0 and is left for a later name or the tail loop, so it follows the
                    // built-in entry.
                    if (this.txtArray1[i].CompareTo(table.Rows[j]["Place"].ToString()) > 0)
                    {
                        // Name and data are added together, keeping the two lists the same length.
                        GCity.GlobalCityName.Add(table.Rows[j]["Place"].ToString());
                        // File rows are stored as Code#district#Latitude#Longitude# with a
                        // trailing hash, a layout that differs from the built-in txtContent
                        // strings sharing the same list.
                        GCity.GlobalCityData.Add(table.Rows[j]["Code"].ToString() + '#' + table.Rows[j]["district"].ToString() + '#' + table.Rows[j]["Latitude"].ToString() + '#' + table.Rows[j]["Longitude"].ToString() + '#');
                        // Moving the cursor past the copied row keeps later names and the tail
                        // loop from adding it again.
                        num++;
                    }
                }
                // The built-in entry goes in only after every smaller file row, which keeps the
                // combined list in name order.
                GCity.GlobalCityName.Add(this.txtArray1[i]);
                // Indexes txtContent with the same i as the name, which relies on the two arrays
                // being the same length.
                GCity.GlobalCityData.Add(this.txtContent[i]);
            }
            // File rows that sort after the last built-in name are appended at the end.
            for (int j = num; j < table.Rows.Count; j++)
            {
                // Same record layout as the inner loop, so every file-sourced entry reads the same
                // regardless of where it was inserted.
                GCity.GlobalCityName.Add(table.Rows[j]["Place"].ToString());
                GCity.GlobalCityData.Add(table.Rows[j]["Code"].ToString() + '#' + table.Rows[j]["district"].ToString() + '#' + table.Rows[j]["Latitude"].ToString() + '#' + table.Rows[j]["Longitude"].ToString() + '#');
            }
            // Set only after both lists are complete, so gCode is assigned once the merge has
            // finished without throwing.
            GCity.gCode = "c";
        }
    }
}
