/*
 * Adds three private fields, visible to every part of the partial CityUSA class.
 */
using System.Data.SQLite;

namespace CityDB
{
    public partial class CityUSA
    {
        private string[] da;
        private string[] db;
        private string dc;
    }
}
