/*
 * Reads and writes the user's own places in a NewCityAdded table of the "AppUser" database through
 * DBModule. Each read overload builds a SQL string from quote-escaped values and returns an empty
 * DataTable when the table does not exist yet. The write path creates the table first when it is
 * missing, then runs the caller's statement.
 */
using System;
using System.Data;
using DallaRa;
namespace CityDB
{
    public class NewAdditionOnCity
	{
		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal, and turns
		/// null into an empty string; for example, O'Hara becomes O''Hara.
		/// </summary>
		private static string Quote(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}
		public DataTable GetDataFromFile(string MyTempCountryCode, string PlaceLike)
		{
			DataTable dt = new DataTable();
			// PlaceLike works as a prefix, so "Ba" matches every place whose name starts with Ba.
			string SqlQ = "Select Place,[State Code] as code,District,Latitude,Longitude from NewCityAdded where [country code]='" + Quote(MyTempCountryCode) + "' and Place like '" + Quote(PlaceLike) + "%' order by place";
            if (DBModule.CheckTableExist("NewCityAdded", "AppUser"))
            {
                dt = DBModule.GetDataTable(SqlQ, "AppUser", true, "<db-password>");

            }
			return dt;
		}
        public DataTable GetDataFromFile(string MyTempCountryCode)
        {
            DataTable dt = new DataTable();
            string SqlQ = "Select Place,[State Code] as code,District,Latitude,Longitude from NewCityAdded where [country code]='" + Quote(MyTempCountryCode) + "' order by place";
            if (DBModule.CheckTableExist("NewCityAdded", "AppUser"))
            {
                dt = DBModule.GetDataTable(SqlQ, "AppUser", true, "<db-password>");

            }
            return dt;
        }
		public DataTable GetDataFromFile(string MyTempCountryCode, string PlaceLike, string Code)
		{
			DataTable dt = new DataTable();
			// PlaceLike is not used here: rows are filtered by country and state code only.
			string SqlQ = "Select Place,[State Code] as code,District,Latitude,Longitude from NewCityAdded where [country code]='" + Quote(MyTempCountryCode) + "' and [State code]='" + Quote(Code) + "' order by place";
            if (DBModule.CheckTableExist("NewCityAdded", "AppUser"))
            {
                dt = DBModule.GetDataTable(SqlQ, "AppUser", true, "<db-password>");

            }
			return dt;
		}
		public void ExecuteNonQuery(string strSql)
		{
            // The table is created on the first write, so an insert in strSql has a table to go
            // into.
            if (!DBModule.CheckTableExist("NewCityAdded", "AppUser"))
            {
                DBModule.GetExecuteNonQuery("CREATE TABLE [NewCityAdded]([Place] TEXT,[District] TEXT,[Latitude] TEXT,[Longitude] TEXT,[Country Code] TEXT,[State Code] TEXT)", "AppUser", true, "<db-password>");
            }
            string sql = strSql;
            DBModule.GetExecuteNonQuery(sql, "AppUser", true, "<db-password>");
		}

	}
}
