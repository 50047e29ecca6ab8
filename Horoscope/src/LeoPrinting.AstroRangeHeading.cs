/*
 * Prints the astro-range heading: it joins two expanded localized strings into one title and hands
 * it, with the caller's layout sizes, to the shared stretched-title routine.
 */
using System.Windows;
using System.Windows.Controls;
using System.Data;
using System.Resources;
using System.Text;
using System.Management;
using System.Windows.Markup;
using System.Windows.Xps.Packaging;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        private void PrintAstroRange(double dTableHdr, double dTable, double dTableFtr, double d6128, double d6337, double dVerticalSpace)
            {
            // Uses segment 0 of the expanded range text and segment 3 of the options text, so the
            // options resource must expand to at least four segments.
            string title = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroRange"), ref LanguageResources)[0]
                         + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstrologyOptNm"), ref LanguageResources)[3];

            AddStretchedTitle(title, dTableHdr, dTable, dTableFtr, d6128, d6337, dVerticalSpace);
            }
    }
}
