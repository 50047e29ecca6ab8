using System.Resources;
using DallaRa;
using Horoscope;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stubs.SignInService;
using Xunit;

namespace Tests
{
    // GlobalState is one static state: these tests share this collection.
    [Collection("GlobalState")]
    public class HoroscopeStartTests
    {
        [Fact]
        public void TemplateExpansionCutsAResourceStringIntoItsItems()
        {
            ResourceManager rm = null;
            string[] labels = GlobalState.ExpandTemplateSegments(GlobalState.GetLanguageResourceManager("English").GetString("DirectionLabels"), ref rm);
            Assert.Equal(new[] { "N", "S", "E", "W" }, labels);
            // A null resource manager is set to the current language's resources.
            Assert.Same(GlobalState.GetCurrentResourceManager(), rm);
            // A key that the resource lacks gives no items rather than failing.
            Assert.Empty(GlobalState.ExpandTemplateSegments(null, ref rm));
        }

        [Fact]
        public void SignInAndCloudFileComeFromTheSignInService()
        {
            using (SignInServer server = new SignInServer())
            {
                server.AddAccount("Asha", "5550100", "asha@example.org", "secret", "AshaData");
                CalculationHelpers.ApiUrl = SignInServer.Prefix;
                // LoginScreen's sign-in: the answer is read as LoginButton_Click reads it.
                JArray answer = (JArray)JsonConvert.DeserializeObject(new CalculationHelpers().PostApiRequest("GetLoginDetail", "username=5550100&password=secret"));
                Assert.Equal(1, (int)((JObject)answer[0]).GetValue("Status"));
                GlobalState.CurrentUserName = (string)((JObject)answer[1]).GetValue("Mobile");
                Assert.Equal("5550100", GlobalState.CurrentUserName);
                GlobalState.FetchServerMessage();
                Assert.Equal("AshaData", GlobalState.ServerMessage);
            }
        }

        [Fact]
        public void ChartSetIsRebuiltFromItsBirthDetailsText()
        {
            // The details text in the form that BirthDetails stores under a set number.
            SetClass a = new SetClass();
            a.Name = "Ravi"; a.Sex = 1; a.City = "Pune"; a.State = "MH"; a.District = "Pune"; a.CountryCode = "IN"; a.TCorString = "IST";
            a.DOB.StrToDtType("05/03/1990"); a.TOB.StrToTmType("14:30:15");
            a.Latitude.StrToLatLongType("18:31:00:N"); a.Longitude.StrToLatLongType("73:51:00:E"); a.Zone.StrToLatLongType("05:30:00:E");
            string details = a.Name + "," + a.Sex + "," + a.DOB.DateToStr() + "," + a.TOB.TimeToStrFull() + "," + a.City + "," + a.State + "," +
                a.District + "," + a.CountryCode + "," + a.Latitude.LatLongToStrFull() + "," + a.Longitude.LatLongToStrFull() + "," +
                a.Zone.LatLongToStrFull() + "," + a.TCorString;
            GlobalState.InitializeSets();
            GlobalState.SetDetails.Add(3, details);
            GlobalState.LoadSetFromDetails(3);
            SetClass b = GlobalState.CurrentSet;
            Assert.Same(b, GlobalState.SetCharts[3]);
            Assert.Equal("Ravi", b.Name);
            Assert.Equal(1990, b.DOB.Year);
            Assert.Equal(30, b.TOB.Minute);
            Assert.Equal("73:51:00:E", b.Longitude.LatLongToStrFull());
            Assert.Equal("IST", b.TCorString);
            // Without a Varshphal part the Varshphal place is the birth place.
            Assert.Equal("Pune", b.VarshCity);
        }

        [Fact]
        public void LanguageListsFollowTheInstalledLanguageCodes()
        {
            byte[] installed = GlobalState.InstalledLanguageCodes;
            try
            {
                // English and Hindi (0, 1) are always listed; Gujarati (2) and Bengali (7) follow
                // in the order of the installed codes, a repeated code twice.
                GlobalState.InstalledLanguageCodes = new byte[] { 0, 1, 7, 2, 7 };
                Assert.Equal(new[] { "All", "Eng", "Eng like", "Hnd", "Hnd Like", "Ben", "Guj", "Ben" }, LanguageHelpers.GetShortLanguageNames());
                Assert.Equal(new[] { "All", "English", "English Like", "Hindi", "Hindi Like", "Bengali", "Gujarati", "Bengali" }, LanguageHelpers.GetFullLanguageNames());
            }
            finally
            {
                GlobalState.InstalledLanguageCodes = installed;
            }
        }

        [Fact]
        public void SetRecordReadsBackFieldByFieldUnderGlobalStateKeys()
        {
            // ConfigRecord (the record kept in GlobalState.DataServerInfoValue) stores each field under
            // GlobalState.PrintTemplateNames[0..11]; with missing or repeated keys fields swap or throw.
            ConfigRecord saved = new ConfigRecord(0) { Title = "Ravi", Comment = "twin", Source = "Pune", Label = "B" };
            ConfigRecord read = new ConfigRecord(0);
            read.Parse(saved.Serialize());
            Assert.Equal(new[] { "Ravi", "twin", "Pune", "B", "" }, new[] { read.Title, read.Comment, read.Source, read.Label, read.Artist });
        }
    }
}
