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
    }
}
