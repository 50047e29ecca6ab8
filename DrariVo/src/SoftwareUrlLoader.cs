/*
 * Reads section names and web URLs for the drarivo software from a SQL Server table into two
 * parallel static arrays, where index i of SectionNames pairs with index i of WebUrls. LoadUrls
 * returns true only when rows were read; otherwise the arrays keep whatever they held before.
 */
using DrariVo;
using System.Data.SqlClient;
using System.Data;
using System.Windows;

internal static class SoftwareUrlLoader {
        internal static string[] SectionNames;
        internal static string[] WebUrls;
        internal static bool LoadUrls() {
        string userId;
        bool loaded = false;
        SqlConnection connection = null;
        bool connected = false;
string configuredUser  = "YOUR_DB_USER";
        userId = configuredUser;
        string password = "YOUR_DB_PASSWORD";
        string connectionString = "Network Library=DBMSSOCN;Data Source="+ SharedState.acz +";Initial catalog=indianastrology;User ID=" + userId + ";Password=" + password;
        try {
            connection = new SqlConnection(connectionString);
            if (connection.State == ConnectionState.Closed) {
                connection.Open();
                connected = true;
            }
        } catch (SqlException) {
            // Only SqlException is caught here, and the method then skips the query and returns
            // false.
            connected = false;
        }
        if (connected) {
            try {
                string query  = "select section_name,web_url from dbo.software_urls where software='drarivo'";
                SqlCommand command = new SqlCommand(query, connection);
                // CloseConnection ties the connection's lifetime to the reader, and DataTable.Load
                // closes the reader once all rows are read.
                SqlDataReader reader = command.ExecuteReader(CommandBehavior.CloseConnection);
                int index = 0;
                // With zero rows nothing is replaced and loaded stays false.
                if (reader.HasRows) {
                    DataTable table = new DataTable();
                    table.Load(reader);
                    int count = table.Rows.Count;
                    SectionNames = new string[count];
                    WebUrls = new string[count];
                    loaded = true;
                    foreach (DataRow row in table.Rows) {
                        SectionNames[index] = row["section_name"].ToString();
                        WebUrls[index] = row["web_url"].ToString();
                        index++;
                    }
                }
            } catch (SqlException sqlEx) {
                MessageBox.Show(sqlEx.Message);
            }
        }
        // Closes the connection on paths where the reader never closed it, such as a failed query.
        if (connection.State == ConnectionState.Open) connection.Close(); //Closing Connection Here
        return loaded;
    }
}
