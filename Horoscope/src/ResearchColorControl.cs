using System.Windows.Media;

namespace Horoscope
{
    /// <summary>
    /// The colour picker of the research and statistics screens: one research group colour
    /// (GlobalState.SqlCache.GrpColor, Fixedpagelayout.ColorsViewsAndPageTabs EditColor) or one statistics series colour
    /// (GlobalState.ServiceClient.SubGroupColors, Fixedpagelayout.SavedStateAndGroupLists EditColor2). The caller names the
    /// slot and hands the slot's colour, ShowDialog lets
    /// the user pick one and stores it in that slot (Cancel leaves it), and the caller then repaints.
    /// </summary>
    public class ResearchColorControl
    {
        public int intColorIndex = -1;
        public int MainColorIndex = -1;
        private Color colour;

        public void GivenGroupColor(Color given) { colour = given; }
        public void setthecolour(Color given) { colour = given; }

        public bool? ShowDialog()
        {
            using (System.Windows.Forms.ColorDialog dialog = new System.Windows.Forms.ColorDialog())
            {
                dialog.Color = System.Drawing.Color.FromArgb(colour.A, colour.R, colour.G, colour.B);
                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return false;
                colour = Color.FromArgb(dialog.Color.A, dialog.Color.R, dialog.Color.G, dialog.Color.B);
            }
            if (intColorIndex >= 0)
                GlobalState.SqlCache.GrpColor[intColorIndex] = colour;
            if (MainColorIndex >= 0)
                GlobalState.ServiceClient.SubGroupColors[MainColorIndex] = colour;
            return true;
        }
    }
}
