using System.Data.SQLite;

namespace CityDB
{
    public partial class TimeCorrection //時刻補正クラスの定義
    {
        /// <summary>
        /// Three parallel arrays; an index refers to the same entry in each.
        /// </summary>
        string[] fn;
        string[] fo;
        string[] fp;
        /// <summary>
        /// Shared by all instances; holds the database path.
        /// </summary>
        public static string DBPathForTCorTable;
    }
}
