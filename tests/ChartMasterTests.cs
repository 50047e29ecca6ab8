using System;
using System.Data;
using System.IO;
using ChartMaster;
using DallaRa;
using Xunit;

namespace Tests
{
    /// <summary>
    /// ChartMaster's save and load run inside MainWindow and ChartPopulation, which do not load under
    /// Mono: these tests run the same statements through DBModule on the schema that the program
    /// creates at its start (ChartMasterSchema.Create, called from MainWindow_Loaded).
    /// </summary>
    public class ChartMasterTests : IDisposable
    {
        private readonly string oldPath = GlobalFunction.SetDBPath;
        private readonly string dir = Path.Combine(Path.GetTempPath(), "chartmaster-" + Guid.NewGuid().ToString("N"));

        public ChartMasterTests()
        {
            GlobalFunction.SetDBPath = dir;
            ChartMasterSchema.Create();
        }

        public void Dispose()
        {
            GlobalFunction.SetDBPath = oldPath;
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        private static void SaveObject(string design, int seq, string name, int x1, int y1, int x2, int y2)
        {
            // ChartSave's insert, with its values as the screen hands them (text from the boxes).
            string[] names = new string[19];
            for (int i = 0; i < names.Length; i++) names[i] = "@p" + (i + 1);
            object[] values = { "North Indian", "Pop1", "ChartLineColor1", "Dash", "2", name, seq.ToString(), design, "10", "20", "400", "300", x1.ToString(), y1.ToString(), x2.ToString(), y2.ToString(), "0", "", 0 };
            DBModule.GetExecuteNonQuery("Insert into ChartDesign(ChartStyle,PopulationName,LineColor,LineStyle,LineWidth,ObjectName,ObjectSeq,DesignName,ChartX,ChartY,ChartW,ChartH,X1,Y1,X2,Y2,Polygon,ImgName,DefaultFlag) values(@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p15,@p16,@p17,@p18,@p19)", names, values, "ChartMaster", false);
        }

        [Fact]
        public void SavedDesignLoadsBackInDrawingOrder()
        {
            SaveObject("Square's", 10, "Rect", 120, 40, 40, 200);
            SaveObject("Square's", 9, "line", 0, 0, 400, 300);
            SaveObject("Other", 1, "line", 1, 1, 2, 2);
            // The next start creates the schema again; saved designs stay.
            ChartMasterSchema.Create();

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
        public void SavedPopulationLoadsBackPerHouse()
        {
            // SavePopulation's insert, then LoadPopulation's query and its per-house ordering.
            string[] names = { "@p1", "@p2", "@p3", "@p4", "@p5", "@p6", "@p7", "@p8", "@p9", "@p10", "@p11", "@p12" };
            string sql = "Insert into ChartPopMaster(PopulationName,HouseNo,Population,PopulationNo,X,Y,FontSize,LanguageCode,Align,Angle,Width,Height) values(@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12)";
            DBModule.GetExecuteNonQuery(sql, names, new object[] { "Pop1", 2, 1, 2, 50, 60, 12, 0, "Left", 0, 30, 10 }, "ChartMaster", false);
            DBModule.GetExecuteNonQuery(sql, names, new object[] { "Pop1", 2, 1, 1, 40, 60, 12, 0, "Center", 90, 0, 0 }, "ChartMaster", false);
            DBModule.GetExecuteNonQuery(sql, names, new object[] { "Pop1", 3, 1, 1, 70, 80, 12, 0, "Right", 0, 0, 0 }, "ChartMaster", false);

            DataTable rt = DBModule.GetDataTable("Select distinct * from ChartPopMaster where PopulationName like 'Pop1' and Population=1 and LanguageCode=0", "ChartMaster", false);
            Assert.Equal(3, rt.Rows.Count);
            DataRow[] house2 = rt.Select("HouseNo=2", "PopulationNo ASC");
            Assert.Equal(2, house2.Length);
            Assert.Equal("Center", house2[0]["Align"].ToString());
            Assert.Equal(90, Convert.ToInt32(house2[0]["Angle"]));
            Assert.Equal(30, Convert.ToInt32(house2[1]["Width"]));
        }

        [Fact]
        public void SavingABorderAgainUpdatesIt()
        {
            // BorderMaster.btnSave_Click: a new name is inserted, a known one updated in place.
            string[] names = { "@p1", "@p2", "@p3", "@p4", "@p5", "@p6", "@p7", "@p8" };
            foreach (int width in new[] { 500, 640 })
            {
                int count = Convert.ToInt32(DBModule.GetExecuteScalar("Select count(*) from BorderDesign where BorderName like 'frame.png'", "ChartMaster", false));
                if (count == 0)
                    DBModule.GetExecuteNonQuery("insert into BorderDesign(BorderName,BorderW,BorderH,InnerX,InnerY,InnerW,InnerH,SelectedFlag) values(@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8)", names, new object[] { "frame.png", width, 400, 20, 20, 460, 360, 0 }, "ChartMaster", false);
                else
                    DBModule.GetExecuteNonQuery("Update BorderDesign set BorderW=@p2,BorderH=@p3,InnerX=@p4,InnerY=@p5,InnerW=@p6,InnerH=@p7 where BorderName=@p1", new[] { "@p1", "@p2", "@p3", "@p4", "@p5", "@p6", "@p7" }, new object[] { "frame.png", width, 400, 20, 20, 600, 360 }, "ChartMaster", false);
            }
            DataTable dt = DBModule.GetDataTable("Select * from BorderDesign", "ChartMaster", false);
            Assert.Equal(1, dt.Rows.Count);
            Assert.Equal(640, Convert.ToInt32(dt.Rows[0]["BorderW"]));
            Assert.Equal(600, Convert.ToInt32(dt.Rows[0]["InnerW"]));
        }
    }
}
