/*
 * Takes the global muhurta string, drops its first comma-separated field, splits the rest on
 * commas and loads the seventh and eighth fields into the start and end dates.
 */
namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting
    {
        private void LoadDtTypes()
        {
            char[] p;
            string muhurtaString = GlobalState.GetMuhurtaString();
            // With no comma, IndexOf gives -1, so the start index becomes 0 and the whole string
            // is kept.
            string fieldText = muhurtaString.Substring(muhurtaString.IndexOf(",") + 1);
            var array = new[] { ',' };
            p = array;
            string[] fields = fieldText.Split(p);
            // Indexes 6 and 7 require at least eight fields after the first comma.
            this.StartDate.StrToDtType(fields[6]);
            this.EndDate.StrToDtType(fields[7]);
        }
    }
}
