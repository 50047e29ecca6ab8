namespace Horoscope
{
	public sealed partial class LeoPrinting : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
	{
		/// <summary>
		/// Finds monthKey in MonthNamesShort by exact, case-sensitive match and returns the entry at the same
		/// position in AlternateMonthNames; AlternateMonthNames must be at least as long as MonthNamesShort. An unmatched key returns "Jan".
		/// </summary>
		private string LookupMonthName(string monthKey)
		{
			string result = "Jan";
			for (int index = 0;; index++)
			{
				if (index >= MonthNamesShort.Length)
				{
					break;
				}
				if (MonthNamesShort[index] == monthKey)
				{
					result = AlternateMonthNames[index];
					break;
				}
			}
			return result;
		}
		private string LookupPanchangMonthName(string monthKey)
		{
			string result = "Jan";
			// aktr is rebuilt from the language strings on every call, so it follows the current
			// language.
			aktr = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchMonthNm2"), ref LanguageResources);
			for (int index = 0;; index++)
			{
				if (index >= MonthNamesShort.Length)
				{
					break;
				}
				if (MonthNamesShort[index] == monthKey)
				{
					result = aktr[index];
					break;
				}
			}
			return result;
		}
		private string LookupMonthNumber(string monthKey)
		{
			string result = "Jan";
			int index;
			for (index = 0;; index++)
			{
				if (index >= MonthNamesShort.Length)
				{
					break;
				}
				if (MonthNamesShort[index] == monthKey)
				{
					// Returns the 1-based position as text, e.g. index 2 gives "3"; an unmatched
					// key still returns "Jan", not a number.
					result = System.Convert.ToString(index + 1);
					break;
				}
			}
			return result;
		}
		private int IndexOfMonth(string monthKey)
		{
			// An unmatched key returns 0, the same as a match on the first entry.
			int result = 0;
			int index;
			for (index = 0; index < MonthNamesShort.Length; index++)
			{
				if (MonthNamesShort[index] == monthKey)
				{
					result = index;
					break;
				}
			}
			return result;
		}
	}
}
