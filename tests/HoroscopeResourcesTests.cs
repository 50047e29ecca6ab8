using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Resources;
using DallaRa;
using Horoscope;
using Xunit;

namespace Tests
{
    // DBModule.DBPath is one static setting: tests that set it share this collection.
    [Collection("DBModule.DBPath")]
    public class HoroscopeResourcesTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "HoroscopeResourcesTests" + Guid.NewGuid().ToString("N"));

        public HoroscopeResourcesTests()
        {
            Directory.CreateDirectory(folder);
            DBModule.DBPath = folder;
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void BirthScreenListsComeFromTheLanguageResource()
        {
            // As the birth-detail and Muhurta screens read them: a language's resources from
            // GlobalState, each list cut into its items by ExpandTemplateSegments.
            ResourceManager rm = GlobalState.GetLanguageResourceManager("Hindi");
            string[] signs = GlobalState.ExpandTemplateSegments(rm.GetString("AstroRasiNm"), ref rm);
            Assert.Equal(12, signs.Length);
            Assert.Equal("Aries", signs[0]);
            Assert.Equal("Pisces", signs[11]);
            Assert.Equal(27, GlobalState.ExpandTemplateSegments(rm.GetString("AstroNakshatraNm"), ref rm).Length);
            Assert.Equal("Latitude", GlobalState.ExpandTemplateSegments(rm.GetString("lBirthDetails"), ref rm)[7]);
            // lAvakhada items 5 to 8 are cut again at the Minus text into two labels.
            string minus = GlobalState.ExpandTemplateSegments(rm.GetString("Minus"), ref rm)[0];
            string[] signLord = GlobalState.ExpandTemplateSegments(rm.GetString("lAvakhada"), ref rm)[5].Split(new[] { minus }, StringSplitOptions.None);
            Assert.Equal(new[] { "Sign", "Sign Lord" }, signLord);
            // The stored house and planet lists are cut at the whole Comma text.
            Assert.Equal(",", GlobalState.ExpandTemplateSegments(rm.GetString("Comma"), ref rm)[0]);
        }

        [Fact]
        public void SchemaDatabasesTakeTheProgramsQueries()
        {
            // DBModule makes LeoMaster from its section of the shared schema, kept beside the databases.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DataBase", "Schema.sql"), Path.Combine(folder, "Schema.sql"));

            // The Mass of Planets screen's own insert and select, and the festival screen's scalar.
            string insert = "Insert Into MassOfPlanets(SelectFlag,Sun,Mon,Mar,Mer,Jup,Ven,Sat) values(@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8)";
            string[] names = Enumerable.Range(1, 8).Select(i => "@p" + i).ToArray();
            object[] values = { 1, 332946.0, 0.0123, 0.107, 0.0553, 317.8, 0.815, 95.2 };
            Assert.Equal(1, DBModule.GetExecuteNonQuery(insert, names, values, "LeoMaster", true));
            DataTable dt = DBModule.GetDataTable("Select * from MassOfPlanets", "LeoMaster");
            Assert.Equal(1, dt.Rows.Count);
            Assert.Equal(317.8, Convert.ToDouble(dt.Rows[0]["Jup"]));
            Assert.Equal(DBNull.Value, DBModule.GetExecuteScalar("Select Max(EventID)+1 From [EventMaster] where GroupID=1", "LeoMaster"));
            // DrariVo's header reads the selected theme when its main window opens: one ships selected.
            Assert.Equal("Standard", DBModule.GetExecuteScalar("select themes from thememaster where selected = 'True'", "LeoMaster"));
        }
    }
}
