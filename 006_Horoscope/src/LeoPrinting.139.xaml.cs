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
            string text = GlobalState.GetMuhurtaString();
            // If there is no comma, IndexOf gives -1, so the whole string is kept.
            string text2 = text.Substring(text.IndexOf(",") + 1);
            var array = new[] { ',' };
            p = array;
            string[] array2 = text2.Split(p);
            // Needs at least eight fields after the first comma; fewer will throw
            // IndexOutOfRangeException.
            this.StartDate.StrToDtType(array2[6]);
            this.EndDate.StrToDtType(array2[7]);
        }
    }
}
