using System;
using System.Data;
using System.IO;
using System.Linq;
using ChartMaster;
using DallaRa;
using Horoscope;
using Xunit;

namespace Tests
{
    /// <summary>
    /// ChartMaster's save and load run inside MainWindow and ChartPopulation, which do not load under
    /// Mono: the test runs the same statements through DBModule on the database that DBModule makes
    /// from the shared schema (DataBase/Schema.sql) when the program first opens it.
    /// </summary>
    public class ChartMasterTests : IDisposable
    {
        private readonly string oldPath = GlobalFunction.SetDBPath;
        private readonly string dir = Path.Combine(Path.GetTempPath(), "chartmaster-" + Guid.NewGuid().ToString("N"));

        public ChartMasterTests()
        {
            GlobalFunction.SetDBPath = dir;
            Directory.CreateDirectory(dir);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DataBase", "Schema.sql"), Path.Combine(dir, "Schema.sql"));
        }

        public void Dispose()
        {
            GlobalFunction.SetDBPath = oldPath;
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        private static void SaveObject(string design, int seq, string name, int x1, int y1, int x2, int y2, string style = "North Indian", string population = "Pop1")
        {
            // ChartSave's insert, with its values as the screen hands them (text from the boxes).
            string[] names = new string[19];
            for (int i = 0; i < names.Length; i++) names[i] = "@p" + (i + 1);
            object[] values = { style, population, "ChartLineColor1", "Dash", "2", name, seq.ToString(), design, "10", "20", "400", "300", x1.ToString(), y1.ToString(), x2.ToString(), y2.ToString(), "0", "", 0 };
            DBModule.GetExecuteNonQuery("Insert into ChartDesign(ChartStyle,PopulationName,LineColor,LineStyle,LineWidth,ObjectName,ObjectSeq,DesignName,ChartX,ChartY,ChartW,ChartH,X1,Y1,X2,Y2,Polygon,ImgName,DefaultFlag) values(@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p15,@p16,@p17,@p18,@p19)", names, values, "ChartMaster", false);
        }

        [Fact]
        public void SavedDesignLoadsBackInDrawingOrder()
        {
            SaveObject("Square's", 10, "Rect", 120, 40, 40, 200);
            SaveObject("Square's", 9, "line", 0, 0, 400, 300);
            SaveObject("Other", 1, "line", 1, 1, 2, 2);

            // SelectDesignGrid's query: the rows of one design, in ObjectSeq order (9 before 10).
            DataTable dt = DBModule.GetDataTable("Select * from ChartDesign where chartStyle like 'North Indian' and DesignName like 'Square''s' order by ObjectSeq", "ChartMaster", false);
            Assert.Equal(2, dt.Rows.Count);
            Assert.Equal("line", dt.Rows[0]["ObjectName"].ToString());
            Assert.Equal(10, Convert.ToInt32(dt.Rows[1]["ObjectSeq"]));
            Assert.Equal(120, Convert.ToInt32(dt.Rows[1]["X1"]));
            Assert.Equal(400, Convert.ToInt32(dt.Rows[0]["ChartW"]));
            Assert.Equal("Dash", dt.Rows[1]["LineStyle"].ToString());
            Assert.Equal(1, Convert.ToInt32(DBModule.GetExecuteScalar("Select count(*) from ChartDesign where DesignName like 'other' and ChartStyle like 'North Indian'", "ChartMaster", false)));
        }

        [Fact]
        public void MainProgramReadsTheDesignOfTheLayoutBeingDrawn()
        {
            // One design name saved for two layouts, and the style "Mine" naming it for both (the
            // StyleMaster rows that chartstylemaster saves).
            SaveObject("Square's", 2, "Rect", 1, 1, 2, 2, "South Indian", "PopS");
            SaveObject("Square's", 1, "line", 3, 3, 4, 4, "South Indian", "PopS");
            SaveObject("Square's", 1, "line", 5, 5, 6, 6, "North Indian", "PopN");
            string[] names = { "@p1", "@p2", "@p3", "@p4", "@p5", "@p6" };
            foreach (string chart in new[] { "North Indian", "South Indian" })
            {
                DBModule.GetExecuteNonQuery("insert into StyleMaster(Style,Chart,DesignName,BorderType,BorderName,DisplayFlag) values(@p1,@p2,@p3,@p4,@p5,@p6)", names, new object[] { "Mine", chart, "Square's", "Rect", "", 0 }, "LeoMaster", true);
            }
            DBModule.GetExecuteNonQuery("insert into ChartPopMaster(PopulationName,HouseNo) values(@p1,@p2)", new[] { "@p1", "@p2" }, new object[] { "PopS", 1 }, "ChartMaster", false);
            string oldStyle = GlobalState.ChartStyleName;
            try
            {
                GlobalState.SetChartStyleName("Mine");
                bool dirty = false;
                GlobalState.LoadChartDesignTables("South Indian", 1, 0, false, ref dirty);
                Assert.Equal(new[] { "line", "Rect" }, GlobalState.ChartDesignTable.Rows.Cast<DataRow>().Select(r => r["ObjectName"].ToString()).ToArray());
                Assert.Equal(3, Convert.ToInt32(GlobalState.ChartDesignTable.Rows[0]["X1"]));
                Assert.Equal(1, GlobalState.ChartPopulationTable.Rows.Count);
                GlobalState.LoadChartDesignTables("North Indian", 1, 0, false, ref dirty);
                Assert.Equal(1, GlobalState.ChartDesignTable.Rows.Count);
                Assert.Equal(5, Convert.ToInt32(GlobalState.ChartDesignTable.Rows[0]["X1"]));
                Assert.Equal(0, GlobalState.ChartPopulationTable.Rows.Count);
            }
            finally
            {
                GlobalState.SetChartStyleName(oldStyle);
            }
        }
    }
}
