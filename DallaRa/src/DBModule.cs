using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Text;

namespace DallaRa
{
    /// <summary>
    /// SQLite access by database name, as every part calls it. A name such as "LeoMaster" is the
    /// file LeoMaster.db in the database folder (GlobalFunction.SetDBPath, the program's
    /// DataBase folder); a relative path such as "Data\X" lies under that folder too; a rooted
    /// path or a "Data Source=..." connection string is used as it is. DataBase tells the
    /// program's own databases (true) from the user's data files (false): both open the same way,
    /// since the served SQLite library has no encryption for DBPassword to open.
    /// </summary>
    public static class DBModule
    {
        public static string DBPath
        {
            get { return GlobalFunction.SetDBPath; }
            set { GlobalFunction.SetDBPath = value; }
        }

        public static string DBPassword
        {
            get { return GlobalFunction.SetDBPassword; }
            set { GlobalFunction.SetDBPassword = value; }
        }

        /// <summary>The file that a database name stands for.</summary>
        public static string GetDBFileName(string DataBaseName)
        {
            string name = DataBaseName.Trim().Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
            while (name.Contains(new string(Path.DirectorySeparatorChar, 2)))
                name = name.Replace(new string(Path.DirectorySeparatorChar, 2), Path.DirectorySeparatorChar.ToString());
            if (!Path.IsPathRooted(name) && !(name.Length > 1 && name[1] == ':'))
                name = Path.Combine(DBPath ?? "DataBase", name);
            if (Path.GetExtension(name) == string.Empty)
                name += ".db";
            return name;
        }

        private static string GetConnectionString(string DataBaseName)
        {
            if (DataBaseName.IndexOf("Data Source", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                string[] parts = DataBaseName.Split(';');
                StringBuilder sb = new StringBuilder();
                foreach (string part in parts)
                {
                    int eq = part.IndexOf('=');
                    if (eq < 0) continue;
                    string key = part.Substring(0, eq).Trim();
                    string value = part.Substring(eq + 1).Trim();
                    if (key.Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                        value = value.Replace('\\', Path.DirectorySeparatorChar);
                    else if (key.Equals("Password", StringComparison.OrdinalIgnoreCase))
                        continue;
                    sb.Append(key).Append('=').Append(value).Append(';');
                }
                return sb.ToString();
            }
            return "Data Source=" + GetDBFileName(DataBaseName) + ";Version=3;";
        }

        private static SQLiteConnection Open(string DataBaseName)
        {
            string file = DataBaseName.IndexOf("Data Source", StringComparison.OrdinalIgnoreCase) >= 0 ? null : GetDBFileName(DataBaseName);
            bool create = file != null && !File.Exists(file);
            if (create)
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            SQLiteConnection conn = new SQLiteConnection(GetConnectionString(DataBaseName));
            conn.Open();
            if (create)
                CreateFromSchema(conn, file);
            return conn;
        }

        /// <summary>
        /// Runs, on a database file just made, the CREATE TABLE and INSERT INTO lines of its section
        /// ("-- database: Name") of Schema.sql, which the program keeps beside its databases (in DBPath).
        /// </summary>
        private static void CreateFromSchema(SQLiteConnection conn, string file)
        {
            string schema = Path.Combine(DBPath ?? "DataBase", "Schema.sql");
            if (!File.Exists(schema))
                return;
            bool section = false;
            foreach (string line in File.ReadAllLines(schema))
            {
                if (line.StartsWith("-- database:"))
                    section = GetDBFileName(line.Substring(12)) == file;
                else if (section && (line.StartsWith("CREATE TABLE", StringComparison.OrdinalIgnoreCase) || line.StartsWith("INSERT INTO", StringComparison.OrdinalIgnoreCase)))
                    using (SQLiteCommand cmd = new SQLiteCommand(line, conn))
                        cmd.ExecuteNonQuery();
            }
        }

        private static void AddParameters(SQLiteCommand cmd, string[] ParamNames, object[] ParamValues)
        {
            if (ParamNames == null || ParamValues == null)
                return;
            for (int i = 0; i < ParamNames.Length && i < ParamValues.Length; i++)
                cmd.Parameters.AddWithValue(ParamNames[i], ParamValues[i] ?? DBNull.Value);
        }

        public static DataTable GetDataTable(string SQLString, string DataBaseName, bool DataBase = true, string Password = null)
        {
            return GetDataTable(SQLString, null, null, DataBaseName, DataBase);
        }

        /// <summary>Reads rows by SQL whose values are parameters: ParamNames[i] takes ParamValues[i].</summary>
        public static DataTable GetDataTable(string SQLString, string[] ParamNames, object[] ParamValues, string DataBaseName, bool DataBase = true)
        {
            DataTable dt = new DataTable();
            try
            {
                using (SQLiteConnection conn = Open(DataBaseName))
                using (SQLiteCommand cmd = new SQLiteCommand(SQLString, conn))
                using (SQLiteDataAdapter da = new SQLiteDataAdapter(cmd))
                {
                    AddParameters(cmd, ParamNames, ParamValues);
                    da.Fill(dt);
                }
            }
            catch (Exception)
            {
            }
            return dt;
        }

        public static int GetExecuteNonQuery(string SQLString, string DataBaseName, bool DataBase = true, string Password = null)
        {
            return GetExecuteNonQuery(SQLString, null, null, DataBaseName, DataBase, Password);
        }

        /// <summary>The overload that the callers give a third argument 0 (a DataBase of false).</summary>
        public static int GetExecuteNonQuery(string SQLString, string DataBaseName, int DataBase)
        {
            return GetExecuteNonQuery(SQLString, null, null, DataBaseName, DataBase != 0, null);
        }

        /// <summary>Runs SQL whose values are parameters: ParamNames[i] takes ParamValues[i].</summary>
        public static int GetExecuteNonQuery(string SQLString, string[] ParamNames, object[] ParamValues, string DataBaseName, bool DataBase = true, string Password = null)
        {
            int result = 0;
            try
            {
                using (SQLiteConnection conn = Open(DataBaseName))
                using (SQLiteCommand cmd = new SQLiteCommand(SQLString, conn))
                {
                    AddParameters(cmd, ParamNames, ParamValues);
                    result = cmd.ExecuteNonQuery();
                }
            }
            catch (Exception)
            {
            }
            return result;
        }

        public static object GetExecuteScalar(string SQLString, string DataBaseName, bool DataBase = true, string Password = null)
        {
            return GetExecuteScalar(SQLString, null, null, DataBaseName, DataBase);
        }

        /// <summary>The overloads that the callers give a third argument 0 (a DataBase of false).</summary>
        public static object GetExecuteScalar(string SQLString, string DataBaseName, int DataBase)
        {
            return GetExecuteScalar(SQLString, DataBaseName, DataBase != 0, null);
        }

        public static DataTable GetDataTable(string SQLString, string DataBaseName, int DataBase)
        {
            return GetDataTable(SQLString, DataBaseName, DataBase != 0, null);
        }

        public static object GetExecuteScalar(string SQLString, string[] ParamNames, object[] ParamValues, string DataBaseName, bool DataBase = true)
        {
            object result = null;
            try
            {
                using (SQLiteConnection conn = Open(DataBaseName))
                using (SQLiteCommand cmd = new SQLiteCommand(SQLString, conn))
                {
                    AddParameters(cmd, ParamNames, ParamValues);
                    result = cmd.ExecuteScalar();
                }
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>The schema collection ("Tables", "Columns", ...) of a database.</summary>
        public static DataTable GetDataTableSchema(string CollectionName, string DataBaseName, bool DataBase = true, string Password = null)
        {
            DataTable dt = new DataTable();
            try
            {
                using (SQLiteConnection conn = Open(DataBaseName))
                    dt = conn.GetSchema(CollectionName);
            }
            catch (Exception)
            {
            }
            return dt;
        }

        /// <summary>The number that a "select count(*)" query gives.</summary>
        public static int CountRecord(string SQLString, string DataBaseName, bool DataBase = true)
        {
            object o = GetExecuteScalar(SQLString, DataBaseName, DataBase);
            return (o == null || o == DBNull.Value) ? 0 : Convert.ToInt32(o);
        }

        /// <summary>Creates an empty SQLite database file at the path (its folder too).</summary>
        public static void CreateSqLiteDB(string FilePath)
        {
            try
            {
                string path = FilePath.Replace('\\', Path.DirectorySeparatorChar);
                string dir = Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(dir))
                    Directory.CreateDirectory(dir);
                if (!File.Exists(path))
                    SQLiteConnection.CreateFile(path);
            }
            catch (Exception)
            {
            }
        }

        public static bool CheckTableExist(string TableName, string DataBaseName = "LeoMaster", bool DataBase = true)
        {
            return CountRecord("select count(*) from sqlite_master where type='table' and name=@p1", DataBaseName, DataBase, TableName) > 0;
        }

        private static int CountRecord(string SQLString, string DataBaseName, bool DataBase, string TableName)
        {
            object o = GetExecuteScalar(SQLString, new string[] { "@p1" }, new object[] { TableName }, DataBaseName, DataBase);
            return (o == null || o == DBNull.Value) ? 0 : Convert.ToInt32(o);
        }

        /// <summary>
        /// Makes sure that the log table of a master table stands in LeoUser: the columns of the
        /// LeoMaster table of the same name, then RecordType and NewName, as the callers' log
        /// inserts name them.
        /// </summary>
        public static void CreateTable(string TableName)
        {
            if (CheckTableExist(TableName, "LeoUser"))
                return;
            DataTable cols = GetDataTable("PRAGMA table_info([" + TableName + "])", "LeoMaster", true);
            StringBuilder sb = new StringBuilder();
            foreach (DataRow row in cols.Rows)
            {
                string name = row["name"].ToString();
                if (name.Equals("RecordType", StringComparison.OrdinalIgnoreCase) || name.Equals("NewName", StringComparison.OrdinalIgnoreCase))
                    continue;
                sb.Append("[").Append(name).Append("] ").Append(row["type"].ToString()).Append(",");
            }
            sb.Append("RecordType TEXT,NewName TEXT");
            GetExecuteNonQuery("CREATE TABLE IF NOT EXISTS [" + TableName + "](" + sb + ")", "LeoUser", true);
        }

        /// <summary>The print accounting table of LeoAccounting, with the columns that LogPrintAccount writes.</summary>
        public static void CreateTableAccount(string TableName)
        {
            GetExecuteNonQuery("CREATE TABLE IF NOT EXISTS [" + TableName + "](SrNo INTEGER,Name1 TEXT,Name2 TEXT,PrintPages TEXT,OtherInfo TEXT,PrintDate TEXT,Astrologer TEXT,Model TEXT,Language TEXT,User TEXT,FileType TEXT)", "LeoAccounting", false);
        }

        /// <summary>
        /// The stored form of an "Encoded" text: each character less 1..8 by its place in its group
        /// of eight, the inverse of what DecodeString (Compression.ald) adds back.
        /// </summary>
        public static string EncodeString(string Text)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < Text.Length; i++)
                sb.Append((char)((Text[i] - (i % 8 + 1)) & 0xFF));
            return sb.ToString();
        }

        public static string DecodeString(string Text)
        {
            return Compression.ald(Text);
        }

        /// <summary>The bytes of an "Encoded" blob.</summary>
        public static byte[] GetEncodedBytes(string Text)
        {
            string s = EncodeString(Text);
            byte[] b = new byte[s.Length];
            for (int i = 0; i < s.Length; i++)
                b[i] = (byte)s[i];
            return b;
        }

        /// <summary>
        /// The bytes of an "Encoding+Compression" blob, as Compression.DecompressEngString reads
        /// them back: one byte a character, less 1..8 by place (the character-table codes for
        /// other scripts are left out, their table not being in the sources).
        /// </summary>
        public static byte[] GetCompressedBytes(string Text)
        {
            return GetEncodedBytes(Text);
        }

        private static readonly string[] LanguageNames = { "English", "Hindi", "Gujarati", "Marathi", "Tamil", "Telugu", "Thai", "Bengali", "Punjabi", "Nepali", "Oriya", "Spanish", "Malayalam" };

        /// <summary>The prediction database of a language code: "Leo" and the language name.</summary>
        public static string GetLangDBName(int LanguageCode)
        {
            return "Leo" + ((LanguageCode >= 0 && LanguageCode < LanguageNames.Length) ? LanguageNames[LanguageCode] : LanguageNames[0]);
        }
    }
}
