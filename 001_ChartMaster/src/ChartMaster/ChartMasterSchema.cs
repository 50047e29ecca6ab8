using DallaRa;

namespace ChartMaster
{
    /// <summary>
    /// The "ChartMaster" database in its plainest working form: the tables and columns that the
    /// designer's SQL names (chart and frame designs, label populations, borders), made when they
    /// are missing.
    /// </summary>
    public static class ChartMasterSchema
    {
        private static readonly string[] Tables =
        {
            "ChartDesign(ChartStyle TEXT,PopulationName TEXT,LineColor TEXT,LineStyle TEXT,LineWidth INTEGER,ObjectName TEXT,ObjectSeq INTEGER,DesignName TEXT,ChartX INTEGER,ChartY INTEGER,ChartW INTEGER,ChartH INTEGER,X1 INTEGER,Y1 INTEGER,X2 INTEGER,Y2 INTEGER,Polygon TEXT,ImgName TEXT,DefaultFlag INTEGER)",
            "FrameDesign(LineColor TEXT,LineStyle TEXT,LineWidth INTEGER,ObjectName TEXT,ObjectSeq INTEGER,DesignName TEXT,FrameX INTEGER,FrameY INTEGER,FrameW INTEGER,FrameH INTEGER,X1 INTEGER,Y1 INTEGER,X2 INTEGER,Y2 INTEGER,Polygon TEXT,ImgName TEXT,DefaultFlag INTEGER)",
            "ChartPopMaster(PopulationName TEXT,HouseNo INTEGER,Population INTEGER,PopulationNo INTEGER,X INTEGER,Y INTEGER,FontSize INTEGER,LanguageCode INTEGER,Align TEXT,Angle INTEGER,Width INTEGER,Height INTEGER)",
            "BorderDesign(BorderName TEXT,BorderW INTEGER,BorderH INTEGER,InnerX INTEGER,InnerY INTEGER,InnerW INTEGER,InnerH INTEGER,SelectedFlag INTEGER)"
        };

        public static void Create()
        {
            DBModule.CreateSqLiteDB(DBModule.GetDBFileName("ChartMaster"));
            foreach (string table in Tables)
            {
                DBModule.GetExecuteNonQuery("CREATE TABLE IF NOT EXISTS " + table, "ChartMaster", false);
            }
        }
    }
}
