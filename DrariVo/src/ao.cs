namespace DrariVo
{
    /// <summary>A book of the books screen: its id and the address that opens it.</summary>
    internal sealed class BookEntry
    {
        private string id;
        private string url;

        internal void SetId(string value) { id = value; }

        internal string GetId() { return id; }

        internal void SetUrl(string value) { url = value; }

        internal string GetUrl() { return url; }
    }
}
