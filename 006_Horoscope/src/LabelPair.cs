namespace Horoscope
{
    /// <summary>
    /// One entry of the chart-set list (GlobalState.SetEntries): the set number as its label and
    /// "name,sex,date,time,city,country" as its caption (used by Fixedpagelayout's set lists and
    /// menus).
    /// </summary>
    public sealed class LabelPair
    {
        private string label = string.Empty;
        private string caption = string.Empty;

        public string GetLabel() { return label; }
        public void SetLabel(string value) { label = value; }
        public string GetCaption() { return caption; }
        public void SetCaption(string value) { caption = value; }
        // BirthDetails.5's set menu reads the label under this name (Fixedpagelayout.6 builds the same menu with GetLabel).
        public string abp() { return GetLabel(); }
    }
}
