/*
 * Runs SQL against one shared online database, either SQL Server through SqlClient or Access
 * through OLE DB, chosen by comparing a server-type string with DBServerTypes values.
 * GetConnection opens a static connection for each provider, and the execute and fill methods
 * reuse it, so GetConnection must have run once before them. Higher-level helpers take the
 * provider from DBServerName. They turn a column list into server types from a master table,
 * create bracket-quoted tables and record each created table in tblCreatedTableDetail.
 * GetExecuteTransaction runs a list of OnlineTransation statements as one unit on the SQL Server
 * connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Linq;
using System.Data.SQLite;
using System.Net;

namespace DallaRa
{
    public class OnlineDBService
    {
        /// <summary>
        /// One connection per provider, shared by every method in the class; they stay null until
        /// GetConnection runs for that provider.
        /// </summary>
        internal static SqlConnection onlineSQLConnection;
        internal static OleDbConnection onlineOLEDBConnection;
        /// <summary>
        /// Provider used by the helpers that take no server name (schema and record checks, DDL,
        /// table-detail rows); defaults to SQL Server.
        /// </summary>
        public static String DBServerName = DBServerTypes.SqlServer;
        public static string EncriptedText = "BTY1B1FH57F3H9EY3Y4XEXIISHIE5X9HU3HD43SE1SQFHTGYHXIE5X1S5S5JSHITSEXIXFDWOUKJN39RTLDHDGNESXDSKOKLMKFHTOTGHORTKFKJ2332LYEXKFBHGY2I7NHGKKHTRHGHHTTRFBN373SDSWETSTGRTJB73VV4GJGMGHILTKEYD6N8C8NSB8EWRH232RR33CBV4C3T4G5G646X6X2Y4G5T56GJSRTT7657WSDFJJSBRNTNTNVGJTSTRFBN373573768DWE61635CSGGGHFHHH33BV4FFJ76TTTHKHGICNUIUYYI90ONBN1578GTRGY436SGFCV355DDF3245B3C25I";
        /// <summary>
        /// Both GetConnection branches open with this same string, so it must suit whichever
        /// provider is requested; Trim drops surrounding whitespace.
        /// </summary>
        private static string GetConnectionString()
        {
            return "YOUR_CONNECTION_STRING".Trim();
        }
        /// <summary>
        /// Each call assigns a new connection object to the static field for the matching provider
        /// and opens it; an unrecognised server name leaves both fields untouched. Open failures
        /// reach the caller.
        /// </summary>
        public static void GetConnection(string serverName)
        {
            try
            {
                if (serverName == DBServerTypes.SqlServer)
                {
                    onlineSQLConnection = new SqlConnection();
                    if (onlineSQLConnection.State == System.Data.ConnectionState.Closed)
                    {
                        onlineSQLConnection = new SqlConnection(GetConnectionString());
                        onlineSQLConnection.Open();
                    }
                }
                else if (serverName == DBServerTypes.MSAccess)
                {
                    onlineOLEDBConnection = new OleDbConnection();
                    if (onlineOLEDBConnection.State == System.Data.ConnectionState.Closed)
                    {
                        onlineOLEDBConnection = new OleDbConnection(GetConnectionString());
                        onlineOLEDBConnection.Open();
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Closing keeps the object in the static field, so a later execute call sees State Closed
        /// and calls GetConnection, which replaces it with a freshly opened connection.
        /// </summary>
        public static void CloseConnection(string servername)
        {
            try
            {
                if (servername == DBServerTypes.SqlServer)
                {
                    if (onlineSQLConnection.State == System.Data.ConnectionState.Open)
                    {
                        onlineSQLConnection.Close();
                    }
                }
                else if (servername == DBServerTypes.MSAccess)
                {
                    if (onlineOLEDBConnection.State == System.Data.ConnectionState.Open)
                    {
                        onlineOLEDBConnection.Close();
                    }
                }
            }
            catch 
            {
                // Close failures propagate, including a null connection
                // when GetConnection never succeeded.
                throw;
            }
        }
        /// <summary>
        /// Returns the first column of the first row, or null when the server name matches neither
        /// provider.
        /// </summary>
        public static object GetExecuteScalar(string querry, string servername)
        {
            object value = null;
            try
            {
                if (servername == DBServerTypes.SqlServer)
                {
                    // The static connection must already exist. If it was never created, State
                    // throws and the exception reaches the caller.
                    if (onlineSQLConnection.State == System.Data.ConnectionState.Closed)
                    {
                        GetConnection(servername);
                    }
                    SqlCommand commQuerry = new SqlCommand(querry, onlineSQLConnection);
                    // The scalar query runs once here. A null or empty result leaves the
                    // return value null.
                    object result = commQuerry.ExecuteScalar();
                    // DBNull.Value.ToString() is empty, so a database NULL also comes back as null
                    // rather than DBNull.
                    if (result != null && result.ToString() != String.Empty)
                    {
                        value = result;
                    }
                    
                }
                else if (servername == DBServerTypes.MSAccess)
                {
                    if (onlineOLEDBConnection.State == System.Data.ConnectionState.Closed)
                    {
                        GetConnection(servername);
                    }
                    OleDbCommand commQuerry = new OleDbCommand(querry, onlineOLEDBConnection);
                    object result = commQuerry.ExecuteScalar();
                    if (result != null && result.ToString() != String.Empty)
                    {
                        value = result;
                    }
                    
                }
            }
            catch (Exception)
            {
                throw;
            }
            return value;
        }
        /// <summary>
        /// The affected-row count from ExecuteNonQuery is discarded; an unmatched server name runs
        /// nothing.
        /// </summary>
        public static void GetExecuteNonQuery(string querry, string servername)
        {
            try
            {                
                if (servername == DBServerTypes.SqlServer)
                {
                    if (onlineSQLConnection.State == System.Data.ConnectionState.Closed)
                    {
                        GetConnection(servername);
                    }
                    SqlCommand commQuerry = new SqlCommand(querry, onlineSQLConnection);
                    commQuerry.ExecuteNonQuery();
                }
                else if (servername == DBServerTypes.MSAccess)
                {
                    if (onlineOLEDBConnection.State == System.Data.ConnectionState.Closed)
                    {
                        GetConnection(servername);
                    }
                    OleDbCommand commQuerry = new OleDbCommand(querry, onlineOLEDBConnection);
                    commQuerry.ExecuteNonQuery();
                }
            }
            catch (Exception) 
            {
                throw;
            }
        }
        /// <summary>
        /// Works only on the SQL Server connection whatever servername says; servername only
        /// decides which connection GetConnection opens when the SQL connection is closed. The SQL
        /// connection must already exist, or State throws.
        /// </summary>
        public static void GetExecuteTransaction(List<OnlineTransation> transactionList, string servername)
        {
            if (onlineSQLConnection.State == System.Data.ConnectionState.Closed)
            {
                GetConnection(servername);
            }
            // The transaction starts before the try block, so a failure to begin it propagates
            // without any rollback attempt.
            SqlTransaction trns = onlineSQLConnection.BeginTransaction();
            string executingQuerry = string.Empty;
            try
            {
                foreach (OnlineTransation tr in transactionList)
                {
                    executingQuerry = tr.Querry;
                    string[] para = tr.Para;
                    object[] values = tr.Values;
                    SqlCommand commQuerry = new SqlCommand(executingQuerry, onlineSQLConnection);
                    if (para != null)
                    {
                        for (int i = 0; i < para.Length; i++)
                        {
                            commQuerry.Parameters.AddWithValue(para[i], values[i]);
                        }
                    }
                    // SqlClient refuses to run a command on a connection with a pending local
                    // transaction unless the command is enlisted in it, so every statement gets
                    // trns.
                    commQuerry.Transaction = trns;
                    commQuerry.ExecuteNonQuery();
                }
                trns.Commit();
            }
            catch (Exception)
            {
                // Any failing statement undoes the whole batch and the error is passed on to
                // the caller.
                trns.Rollback();
                throw;
            }
        }
        public static void GetExecuteNonQuery(string querry, string[] Param, object[] obj1, string servername)
        {
            try
            {
                if (servername == DBServerTypes.SqlServer)
                {
                    if (onlineSQLConnection.State == System.Data.ConnectionState.Closed)
                    {
                        GetConnection(servername);
                    }
                    SqlCommand commQuerry = new SqlCommand(querry, onlineSQLConnection);
                    // Param and obj1 must be non-null and match by index, otherwise the exception
                    // reaches the caller and nothing runs.
                    for (int i = 0; i < Param.Length; i++)
                    {
                        commQuerry.Parameters.AddWithValue(Param[i], obj1[i]);
                    }
                    commQuerry.ExecuteNonQuery();
                }
                else if (servername == DBServerTypes.MSAccess)
                {
                    if (onlineOLEDBConnection.State == System.Data.ConnectionState.Closed)
                    {
                        GetConnection(servername);
                    }
                    OleDbCommand commQuerry = new OleDbCommand(querry, onlineOLEDBConnection);
                    // OLE DB binds parameters by position rather than name, so for Access the
                    // arrays must follow the order of the placeholders in the query.
                    for (int i = 0; i < Param.Length; i++)
                    {
                        commQuerry.Parameters.AddWithValue(Param[i], obj1[i]);
                    }
                    commQuerry.ExecuteNonQuery();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// An unmatched server name returns an empty table with no columns.
        /// </summary>
        public static DataTable GetDataTable(string CommandText, string servername)
        {
            DataTable dt = new DataTable();
            try
            {
                if (servername == DBServerTypes.SqlServer)
                {
                    // No open check is made here. The data adapter opens and closes a closed
                    // connection itself, but a null connection makes Fill throw.
                    SqlDataAdapter adp = new SqlDataAdapter(CommandText, onlineSQLConnection);
                    adp.Fill(dt);
                }
                else if (servername == DBServerTypes.MSAccess)
                {
                    OleDbDataAdapter adp = new OleDbDataAdapter(CommandText, onlineOLEDBConnection);
                    adp.Fill(dt);
                }
            }
            catch (Exception)
            {
                throw;
            }
            return dt;
        }
        /// <summary>
        /// Joins the first four numbers with hyphens, for example {12,3,456,7} gives "12-3-456-7".
        /// Extra elements are ignored, and fewer than four throw IndexOutOfRangeException.
        /// </summary>
        public static string GetSoftwareSerialNo(int[] serialNo)
        {
            string ssNumber = string.Empty;
            ssNumber = serialNo[0].ToString() + "-" + serialNo[1].ToString() + "-" + serialNo[2].ToString() + "-" + serialNo[3].ToString();
            return ssNumber;
        }
        /// <summary>
        /// Looks the name up in the provider's tables schema, chosen by DBServerName, and returns
        /// true on the first exact match.
        /// </summary>
        public static bool IsTableExistInSchema(string tablename)
        {
            bool status = false;
            if (DBServerName == DBServerTypes.MSAccess)
            {
                // GetSchema needs an open connection, so GetConnection must have opened this one
                // first.
                DataTable dt = onlineOLEDBConnection.GetSchema(OnlinemasterDataServices.getTablesSchema);
                int rowCnt = dt.Rows.Count;
                if (rowCnt > 0)
                {
                    for (int i = 0; i < rowCnt; i++)
                    {
                        DataRow row = dt.Rows[i];
                        // Plain string equality, so "Sales" does not match "sales".
                        if (tablename == row["TABLE_NAME"].ToString())
                        {
                            status = true;
                            break;
                        }
                    }
                }
            }
            else if (DBServerName == DBServerTypes.SqlServer)
            {
                DataTable dt = onlineSQLConnection.GetSchema(OnlinemasterDataServices.getTablesSchema);
                int rowCnt = dt.Rows.Count;
                if (rowCnt > 0)
                {
                    for (int i = 0; i < rowCnt; i++)
                    {
                        DataRow row = dt.Rows[i];
                        if (tablename == row["TABLE_NAME"].ToString())
                        {
                            status = true;
                            break;
                        }
                    }
                }
            }
            return status;
        }
        /// <summary>
        /// Checks the table-detail records rather than the database schema; true only when the
        /// first returned row's CF_TableName equals the given name exactly.
        /// </summary>
        public static bool IsTableExistInRecords(string tablename)
        {
            bool status = false;            
            // The prefix query must end inside an opening parenthesis and quote, which the
            // appended "')" closes. Single quotes are doubled, so O'Brien becomes O''Brien, and
            // null becomes an empty name.
            string querry = OnlinemasterDataServices.SelectTableDetail + (tablename ?? string.Empty).Replace("'", "''") + "')";
            DataTable dt = GetDataTable(querry, DBServerName);
            int rowCnt = dt.Rows.Count;
            if (rowCnt > 0)
            {
                // Only the first row is compared, against the unescaped name.
                if (dt.Rows[0][OnlinemasterDataServices.CF_TableName].ToString() == tablename)
                {
                    status = true;
                }
                else
                {
                    status = false;
                }
            }
            else
            {
                status = false;
            }
            return status;
        }
        /// <summary>
        /// Converts a column list into server-typed column definitions. Each type is looked up in
        /// the master type table read once at the start. Returns only the column list, without the
        /// surrounding braces or table name.
        /// </summary>
        public static string GetServerQuerry(string sqlitequerry)
        {
            string querry = OnlinemasterDataServices.GetMasterTableDetails;
            DataTable dt = GetDataTable(querry, DBServerName);
            int IndexOfBraceOpen = sqlitequerry.IndexOf(SymbolList.BraceOpen);
            int lens = sqlitequerry.Length;
            // Takes the text after the first BraceOpen up to but not including the last character.
            // For "T(a int,b text)" (length 15, brace at index 1) it takes 12 characters from
            // index 2, giving "a int,b text".
            string strFields = sqlitequerry.Substring(IndexOfBraceOpen + 1, (lens - 1) - (IndexOfBraceOpen + 1));
            string[] fieldsWithDatatype = strFields.Split(new String[] { SymbolList.Comma }, StringSplitOptions.RemoveEmptyEntries);
            string strVal = string.Empty;
            foreach (string s in fieldsWithDatatype)
            {

                // Only the first two space-separated tokens count: the name and the type. Extra
                // words such as a constraint are dropped, and a field with no type token throws
                // IndexOutOfRangeException.
                string[] fieldNameWithDatatype = s.Split(new String[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                string dataType = string.Empty;
                dataType = GetServerDataType(fieldNameWithDatatype[1], dt);
                strVal = strVal + QuoteIdentifier(fieldNameWithDatatype[0]) + " " + dataType + SymbolList.Comma + " ";
            }                
            lens = strVal.Length;
            // Removes the trailing comma and space, so "[a] X, [b] Y, " becomes "[a] X, [b] Y". An
            // empty field list makes lens 0 and Substring throws.
            strVal = strVal.Substring(0, lens - 2);
            return strVal;
        }
        /// <summary>
        /// createquerry is inserted as-is, so it should be column definitions such as the output of
        /// GetServerQuerry.
        /// </summary>
        public static void CreateTable(string tablename, string createquerry)
        {
            string querry1 = "Create Table " + QuoteIdentifier(tablename) + " (" + createquerry +")";
            GetExecuteNonQuery(querry1, DBServerName);
        }
        /// <summary>
        /// Strips one matching pair of surrounding brackets, double quotes or backticks, doubles
        /// any ']' and wraps the result in brackets. For example "\"Order\"" gives [Order], and a]b
        /// gives [a]]b].
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            string n = (name ?? string.Empty).Trim();
            if (n.Length >= 2 && ((n[0] == '[' && n[n.Length - 1] == ']') || (n[0] == '"' && n[n.Length - 1] == '"') || (n[0] == '`' && n[n.Length - 1] == '`')))
            {
                n = n.Substring(1, n.Length - 2);
            }
            return "[" + n.Replace("]", "]]") + "]";
        }
        /// <summary>
        /// Column 0 of dt holds source type names and column 1 the matching server type names, both
        /// read as strings.
        /// </summary>
        private static string GetServerDataType(string key, DataTable dt)
        {
            string[] KeyArrays = dt.AsEnumerable().Select(a => a.Field<String>(0)).ToArray();
            string[] ValueArrays = dt.AsEnumerable().Select(a => a.Field<String>(1)).ToArray();
            // Upper-casing means the names in column 0 must be stored in upper case for the
            // case-sensitive IndexOf to find them.
            key = key.Trim().ToUpper();
            // An unknown type gives index -1, and ValueArrays[-1] then throws
            // IndexOutOfRangeException.
            int index = System.Array.IndexOf(KeyArrays, key);
            string val = ValueArrays[index];
            return val;
        }
        /// <summary>
        /// For example "Sales" and "12-3-456-7" give "Sales-12-3-456-7". The hyphens are why
        /// CreateTable bracket-quotes the name.
        /// </summary>
        public static string CreateTableName(string filename, string SoftwareSerialNo)
        {
            string stablename = filename + "-" + SoftwareSerialNo;
            return stablename;
        }
        /// <summary>
        /// Null inputs are stored as empty strings in the serial and master-table columns. The
        /// table name concatenates the raw values, and C# treats null as empty there too, so both
        /// agree.
        /// </summary>
        public static void CreatTableDetails(string SSNo, string filename)
        {
            string tablename = CreateTableName(filename, SSNo);
            string querry = "Insert into tblCreatedTableDetail (CF_SoftwareSerialNo,CF_MasterTable, CF_TableName, CF_CreatedOn) values (@SSNo, @MasterTable, @TableName, @CreatedOn)";
            GetExecuteNonQuery(querry, new string[] { "@SSNo", "@MasterTable", "@TableName", "@CreatedOn" }, new object[] { SSNo ?? string.Empty, filename ?? string.Empty, tablename, GetCurrentDateTimeInString() }, DBServerName);
        }
        /// <summary>
        /// Matches the row by the table name rebuilt from the same two inputs, so they must equal
        /// those given to CreatTableDetails or no row is updated.
        /// </summary>
        public static void UpdateTableDetails(string SSNo, string filename)
        {
            string tablename = CreateTableName(filename, SSNo);
            string querry = "update tblCreatedTableDetail set CF_ModifiedOn = @ModifiedOn where CF_TableName = @TableName";
            GetExecuteNonQuery(querry, new string[] { "@ModifiedOn", "@TableName" }, new object[] { GetCurrentDateTimeInString(), tablename }, DBServerName);
        }
        /// <summary>
        /// Builds month/day/year hour:minute:second with no zero padding in 24-hour form, so
        /// 9:05:07 comes out as 9:5:7.
        /// </summary>
        private static string GetCurrentDateTimeInString()
        {
            string systemDate = string.Empty;
            systemDate = DateTime.Now.Month + "/" + DateTime.Now.Day + "/" + DateTime.Now.Year + " " + DateTime.Now.Hour + ":" + DateTime.Now.Minute + ":" + DateTime.Now.Second;
            return systemDate;
        }
        /// <summary>
        /// True when a read stream to a fixed web address opens. The stream and client are disposed
        /// right away, and any exception counts as no connection.
        /// </summary>
        public static Boolean GetConnectionStatus()
        {
            String url = "http://www.google.com";
            try
            {
                using (var client = new WebClient())
                using (client.OpenRead(url))
                    return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Both permission checks return true unconditionally.
        /// </summary>
        public static bool AllowToCreateNewTable()
        {
            bool status = true;
            return status;
        }
        public static bool AllowToInsertRecord()
        {
            bool status = true;
            return status;
        }   
    }
    /// <summary>
    /// One statement for GetExecuteTransaction: the SQL text with parallel arrays of parameter
    /// names and values.
    /// </summary>
    public class OnlineTransation
    {
        public string Querry = string.Empty;
        public string[] Para = new string[] { };
        public object[] Values = new object[] { };
        /// <summary>
        /// The constructor replaces the empty defaults. Passing null for the parameter list makes
        /// the transaction skip parameters, while Values must have at least as many entries as
        /// Para.
        /// </summary>
        public OnlineTransation(string querry, string[] parameterList, object[] valueList)
        {
            this.Querry = querry;
            this.Para = parameterList;
            this.Values = valueList;
        }
    }
}
