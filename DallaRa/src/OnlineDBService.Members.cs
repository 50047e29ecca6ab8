namespace DallaRa
{
    /// <summary>The kinds of on-line database server that OnlineDBService connects to.</summary>
    public static class DBServerTypes
    {
        public const string SqlServer = "SqlServer";
        public const string MSAccess = "MSAccess";
    }

    /// <summary>
    /// The on-line master tables that OnlineDBService reads: TableDetail (one row a table,
    /// column TableName) and MasterDataTypes (a local column type, then its server type).
    /// </summary>
    public static class OnlinemasterDataServices
    {
        public const string getTablesSchema = "Tables";
        public const string CF_TableName = "TableName";
        public const string SelectTableDetail = "SELECT TableName FROM TableDetail WHERE TableName IN ('";
        public const string GetMasterTableDetails = "SELECT LocalType, ServerType FROM MasterDataTypes";
    }

    /// <summary>The symbols that OnlineDBService splits table definitions on.</summary>
    public static class SymbolList
    {
        public const string BraceOpen = "(";
        public const string Comma = ",";
    }
}
