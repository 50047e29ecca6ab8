using System.Data.SQLite;

namespace CityDB
{
    public partial class TimeCorrection //時刻補正クラスの定義
    {
        /// <summary>
        /// Shared by all instances; holds the database path.
        /// </summary>
        public static string DBPathForTCorTable;

        /// <summary>Whether the date looked up is before Christ (the set's BCFlag, which BirthDetails hands on).</summary>
        public bool BCFlag;
    }
}
