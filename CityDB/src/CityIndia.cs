/*
 * Part of the partial CityIndia class, declaring two private string arrays and one string.
 */
using System.Data.SqlClient;
using System.Data.SQLite;
namespace CityDB
{
	public partial class CityIndia
	{
		private string[] firstValues;
		private string[] secondValues;
		private string text;
	}
}
