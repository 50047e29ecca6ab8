/*
 * Looks up the localized astro header template, expands it into segments and draws the second
 * segment as a stretched title inside the given box.
 */
using System.Data.SQLite;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// All six layout arguments pass unchanged to AddStretchedTitle.
        /// </summary>
        private void PrintAstroHeader2(double x, double y, double width, double height, double fontSize, double margin)
        {
            LeoPrinting lp = this;
            // The expanded template needs at least two segments, because only index 1 is drawn.
            string header = lp.LanguageResources.GetString("PrnAstroHeader");
            // LanguageResources is passed by ref, so ExpandTemplateSegments may replace it before
            // AddStretchedTitle runs.
            lp.AddStretchedTitle(GlobalState.ExpandTemplateSegments(header, ref this.LanguageResources)[1], x, y, width, height, fontSize, margin);
        }
    }
}
