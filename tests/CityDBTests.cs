using System;
using System.IO;
using System.Linq;
using CityDB;
using DallaRa;
using Xunit;

namespace Tests
{
    // DBModule.DBPath is one static setting: tests that set it share this collection.
    [Collection("DBModule.DBPath")]
    public class CityDBTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "CityDBTests" + Guid.NewGuid().ToString("N"));

        public CityDBTests()
        {
            Directory.CreateDirectory(folder);
            DBModule.DBPath = folder;
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void CountryStatesComeWithTheirCodes()
        {
            StateCode states = new StateCode();
            states.InitializeStateArray("USA", 15026574);
            string[] names = states.GetStateName();
            Assert.Equal("Any State", names[0]);
            Assert.Contains("Texas", names);
            Assert.Equal("TX", states.GetStateCodeOnStateName("Texas"));
            Assert.Equal("Texas", states.GetStateNameOnStateCode("TX"));
            // New South Wales keeps the 150E meridian (UTC+10) of Queensland and Victoria, in both state lists.
            State australia = new State();
            australia.InitializeStateArray("Astr", 15026574);
            Assert.Equal("150:00E#NSW001", australia.GetTCorCodeOnStateCode("NSW"));
            states.InitializeStateArray("Astr", 15026574);
            Assert.Equal("150:00E#NSW001", states.GetTCorCodeOnStateCode("NSW"));
        }

        [Fact]
        public void StateCitiesComeWithTheirData()
        {
            GlobalCityVar cities = new GlobalCityVar();
            CityIndia state = new CityIndia();
            state.InitializeCityArray("Ker.", 15026574);
            state.CopyCityData(ref cities);
            int azhikal = cities.GlobalCityName.IndexOf("Azhikal");
            Assert.True(azhikal >= 0);
            Assert.Equal("Ker.##11:59N#75:21E#", cities.GlobalCityData[azhikal]);
            Assert.DoesNotContain("Azimganj", cities.GlobalCityName.Cast<string>());
            Assert.All(cities.GlobalCityData.Cast<string>(), d => Assert.StartsWith("Ker.#", d));
            // The U.P. Fatehpur at 27:10N (Barabanki) lies at 81:12E, inside the state.
            CityIndiaF letter = new CityIndiaF();
            letter.InitializeCityInArray(15026574);
            letter.CopyCityInData(ref cities);
            Assert.Equal("U.P.##27:10N#81:12E#", cities.GlobalCityData[36]);
            // Australian towns lie south of the equator.
            CityAstr australianState = new CityAstr();
            australianState.InitializeCityArray("NTR", 15026574);
            Assert.Equal("NTR##17:32S#131E#NTR001", australianState.GetCityData("Wave Hill"));
            australianState.InitializeCityArray("VICT", 15026574);
            Assert.Equal("VICT##32S#127E#VICT01", australianState.GetCityData("Hampton Tableland"));
            // Mexico's places lie at their own positions, west of Greenwich.
            CityM mCountry = new CityM();
            mCountry.InitializeCityMArray("Mex.", 15026574);
            mCountry.CopyCityMData(ref cities);
            Assert.Equal("##21:40N#87W#", cities.GlobalCityData[cities.GlobalCityName.IndexOf("Catoche C.")]);
            Assert.Equal("##19:40N#101:11W#", cities.GlobalCityData[cities.GlobalCityName.IndexOf("Morelia")]);
            Assert.Equal("##21:09N#88:56W#", cities.GlobalCityData[cities.GlobalCityName.IndexOf("Temax")]);
            // Nampula lies south of the equator like the rest of Mozambique, Antananarivo at 18:56S 47:31E (not 18:93S), Tuvalu at east longitude.
            mCountry.InitializeCityMArray("Moz.", 15026574);
            mCountry.CopyCityMData(ref cities);
            Assert.Equal("##15:06S#39:15E#", cities.GlobalCityData[cities.GlobalCityName.IndexOf("Nampula")]);
            mCountry.InitializeCityMArray("Mad.", 15026574);
            mCountry.CopyCityMData(ref cities);
            Assert.Equal("##18:56S#47:31E#", cities.GlobalCityData[cities.GlobalCityName.IndexOf("Antananarivo")]);
            CityT tCountry = new CityT();
            tCountry.InitializeCityTArray("Tuva", 15026574);
            tCountry.CopyCityTData(ref cities);
            Assert.Equal("##8S#178E#", cities.GlobalCityData[cities.GlobalCityName.IndexOf("Fongafalo")]);
            // Kalimantan and Cape Selatan lie within Indonesia's latitudes; Orinoco north of the equator, San Cristobal in Venezuela.
            CityI iCountry = new CityI();
            iCountry.InitializeCityIArray("Indo", 15026574);
            iCountry.CopyCityIData(ref cities);
            Assert.Equal("Indo W##0:36N#114E#", cities.GlobalCityData[cities.GlobalCityName.IndexOf("Kalimanton")]);
            Assert.Equal("Indo E##4:09S#114:36E#", cities.GlobalCityData[cities.GlobalCityName.IndexOf("Selatan")]);
            CityV vCountry = new CityV();
            vCountry.InitializeCityVArray("Ven.", 15026574);
            vCountry.CopyCityVData(ref cities);
            Assert.Equal("##9N#68:40W#", cities.GlobalCityData[cities.GlobalCityName.IndexOf("Orinoco")]);
            Assert.Equal("##7:46N#72:14W#", cities.GlobalCityData[cities.GlobalCityName.IndexOf("San Cristobai")]);
        }

        [Fact]
        public void UsStateCitiesComeWithTheirCoordinates()
        {
            GlobalCityVar cities = new GlobalCityVar();
            CityUSA state = new CityUSA();
            state.InitializeCityArray("IA", 15026574);
            state.CopyCityData(ref cities);
            // The Iowa places of the L list, each with its own record (not a neighbour's).
            Assert.Equal(new[] { "Linn", "Louisa", "Lucas", "Lyon" }, cities.GlobalCityName.Cast<string>().Where(n => n.StartsWith("L")).ToArray());
            Assert.Equal("IA##42:01N#91:43W#IA0001", state.GetCityData("Linn"));
            Assert.Equal("IA##41:01N#93:27W#IA0001", state.GetCityData("Lucas"));
        }

        [Fact]
        public void PlaceAddedByTheUserIsFoundAgain()
        {
            GlobalCityVar cities = new GlobalCityVar();
            GlobalCityVar.CityFileExists = true;
            new NewAdditionOnCity().ExecuteNonQuery("insert into [NewCityAdded]([Place],[district],[Latitude],[Longitude],[country code],[State Code]) Values('Cessnock*','Hunter','32:50S','151:21E','Astr','NSW')");
            CityAstr state = new CityAstr();
            state.InitializeCityArray("NSW", 15026574);
            state.CopyCityData(ref cities);
            int added = cities.GlobalCityName.IndexOf("Cessnock*");
            Assert.Equal("Casino", cities.GlobalCityName[added - 1]);
            Assert.Equal("Cobar", cities.GlobalCityName[added + 1]);
            Assert.Equal("NSW#Hunter#32:50S#151:21E#", cities.GlobalCityData[added]);
            Assert.Equal(cities.GlobalCityName.Count, cities.GlobalCityData.Count);
            // A country code with no built-in towns lists only its file rows, not the last country's towns.
            new NewAdditionOnCity().ExecuteNonQuery("insert into [NewCityAdded]([Place],[district],[Latitude],[Longitude],[country code],[State Code]) Values('Lhasa','','29:39N','91:06E','Tib.','')");
            CityT country = new CityT();
            country.InitializeCityTArray("Togo", 15026574);
            country.InitializeCityTArray("Tib.", 15026574);
            country.CopyCityTData(ref cities);
            Assert.Equal(new[] { "Lhasa" }, cities.GlobalCityName.Cast<string>().ToArray());
        }

        [Fact]
        public void PlaceAddedAfterTheLastBuiltInNameIsListed()
        {
            NewAdditionOnCity file = new NewAdditionOnCity();
            file.ExecuteNonQuery("insert into [NewCityAdded]([Place],[district],[Latitude],[Longitude],[country code],[State Code]) Values('Wayanad','Wayanad','11:36N','76:05E','Ind.','Ker.')");
            file.ExecuteNonQuery("insert into [NewCityAdded]([Place],[district],[Latitude],[Longitude],[country code],[State Code]) Values('Furkating','Golaghat','26:29N','93:56E','Ind.','Ass.')");
            // GlobalCityVar's constructor clears CityFileExists, so all three lists are made before it is set.
            GlobalCityVar cities = new GlobalCityVar(), countryCities = new GlobalCityVar(), usCities = new GlobalCityVar();
            GlobalCityVar.CityFileExists = true;
            CityIndia state = new CityIndia();
            state.InitializeCityArray("Ker.", 15026574);
            state.CopyCityData(ref cities);
            Assert.Equal("Wayanad", cities.GlobalCityName[cities.GlobalCityName.Count - 1]);
            Assert.Equal("Ker.#Wayanad#11:36N#76:05E#", cities.GlobalCityData[cities.GlobalCityData.Count - 1]);
            CityIndiaF letter = new CityIndiaF();
            letter.InitializeCityInArray(15026574);
            letter.CopyCityInData(ref cities);
            Assert.Equal(new[] { "Funde", "Furkating" }, cities.GlobalCityName.Cast<string>().Skip(cities.GlobalCityName.Count - 2).ToArray());
            Assert.Equal("Ass.#Golaghat#26:29N#93:56E#", cities.GlobalCityData[cities.GlobalCityData.Count - 1]);
            file.ExecuteNonQuery("insert into [NewCityAdded]([Place],[district],[Latitude],[Longitude],[country code],[State Code]) Values('West End','','18:10N','63:09W','Angu','')");
            CityA country = new CityA();
            country.InitializeCityAArray("Angu", 15026574);
            country.CopyCityAData(ref countryCities);
            Assert.Equal(new[] { "The Valley", "West End" }, countryCities.GlobalCityName.Cast<string>().ToArray());
            Assert.Equal(new[] { "##18:13N#63:04W#", "##18:10N#63:09W#" }, countryCities.GlobalCityData.Cast<string>().ToArray());
            // An Australian state's list: "Yass" sorts after New South Wales' last built-in town ("Wollongong").
            file.ExecuteNonQuery("insert into [NewCityAdded]([Place],[district],[Latitude],[Longitude],[country code],[State Code]) Values('Yass','Yass Valley','34:50S','148:55E','Astr','NSW')");
            CityAstr australianState = new CityAstr();
            australianState.InitializeCityArray("NSW", 15026574);
            australianState.CopyCityData(ref countryCities);
            Assert.Equal(new[] { "Wollongong", "Yass" }, countryCities.GlobalCityName.Cast<string>().Skip(countryCities.GlobalCityName.Count - 2).ToArray());
            Assert.Equal("NSW#Yass Valley#34:50S#148:55E#", countryCities.GlobalCityData[countryCities.GlobalCityData.Count - 1]);
            // An M country's list: "Tetovo" sorts after Macedonia's last built-in name ("Skopje").
            file.ExecuteNonQuery("insert into [NewCityAdded]([Place],[district],[Latitude],[Longitude],[country code],[State Code]) Values('Tetovo','','42:01N','20:58E','Mace','')");
            CityM mCountry = new CityM();
            mCountry.InitializeCityMArray("Mace", 15026574);
            mCountry.CopyCityMData(ref countryCities);
            Assert.Equal(new[] { "Bitola", "Kumanovo", "Skopje", "Tetovo" }, countryCities.GlobalCityName.Cast<string>().ToArray());
            Assert.Equal("##42:01N#20:58E#", countryCities.GlobalCityData[3]);
            file.ExecuteNonQuery("insert into [NewCityAdded]([Place],[district],[Latitude],[Longitude],[country code],[State Code]) Values('Zwingle','Dubuque','42:18N','90:41W','USA','IA')");
            file.ExecuteNonQuery("insert into [NewCityAdded]([Place],[district],[Latitude],[Longitude],[country code],[State Code]) Values('Lytton','Calhoun','42:25N','94:52W','USA','IA')");
            CityUSA usState = new CityUSA();
            usState.InitializeCityArray("IA", 15026574);
            usState.CopyCityData(ref usCities);
            Assert.Equal("Zwingle", usCities.GlobalCityName[usCities.GlobalCityName.Count - 1]);
            Assert.Equal("IA#Dubuque#42:18N#90:41W#", usCities.GlobalCityData[usCities.GlobalCityData.Count - 1]);
            // The letter list: "Lytton" sorts after the last built-in L name ("Lyon").
            CityUSAL usLetter = new CityUSAL();
            usLetter.InitializeCityUSAArray(15026574);
            usLetter.CopyCityUSAData(ref usCities);
            Assert.Equal("Lytton", usCities.GlobalCityName[usCities.GlobalCityName.Count - 1]);
            Assert.Equal("IA#Calhoun#42:25N#94:52W#", usCities.GlobalCityData[usCities.GlobalCityData.Count - 1]);
        }

        [Fact]
        public void TimeCorrectionFollowsTheRuleOfTheBirthDate()
        {
            DBModule.GetExecuteNonQuery("CREATE TABLE [TimeCorrection]([Code] TEXT,[TCor] TEXT,[FromDate] TEXT,[TCorZone] TEXT,[ModifyDate] TEXT)", "LeoMaster");
            string insert = "insert into [TimeCorrection]([Code],[TCor],[FromDate],[TCorZone]) values(@c,@t,@f,@z)";
            string[] names = { "@c", "@t", "@f", "@z" };
            DBModule.GetExecuteNonQuery(insert, names, new object[] { "TST001", "XA203/A6010/D", "01/01/1967", "075:00W" }, "LeoMaster");
            DBModule.GetExecuteNonQuery(insert, names, new object[] { "TST001", "S", "01/01/1900", "075:00W" }, "LeoMaster");
            TimeCorrection tc = new TimeCorrection();
            string zone = "";
            Assert.Equal("S", tc.GetTimeCorrectionCode("TST001", "15/06/1950", -74.0, ref zone, false));
            Assert.Equal("075:00W", zone);
            Assert.Equal("D", tc.GetTimeCorrectionCode("TST001", "04/07/1980", -74.0, ref zone, false));
            Assert.Equal("S", tc.GetTimeCorrectionCode("TST001", "04/12/1980", -74.0, ref zone, false));
            Assert.Equal("L", tc.GetTimeCorrectionCode("TST001", "04/12/1880", -74.0, ref zone, false));
            Assert.Equal("075:00W", zone);
        }

        [Fact]
        public void CodeWithNoRulesGetsStandardTime()
        {
            DBModule.GetExecuteNonQuery("CREATE TABLE [TimeCorrection]([Code] TEXT,[TCor] TEXT,[FromDate] TEXT,[TCorZone] TEXT,[ModifyDate] TEXT)", "LeoMaster");
            TimeCorrection tc = new TimeCorrection();
            string zone = "";
            Assert.Equal("S", tc.GetTimeCorrectionCode("TST002", "15/06/1950", 77.2, ref zone, false));
            Assert.Equal("075:00E", zone);
        }
    }
}
