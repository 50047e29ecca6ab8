// Stand-in for AstroGraph, the project's astro-graph engine that LeoBarGraph and LeoBarPrintGraph
// draw from: for a start date (cDOB), a category (GraphCategory, 1-based into the screens' option
// names) and a span (type 1 a day .. 5 ten years), ShowAstrograph hands back one value and one date
// label per point. No file, comment or resource of the sources says what it computes, so it computes
// no graph here: ShowAstrograph gives no points (empty arrays, count 0) and the screens draw empty
// axes with their headings. The members are the ones the two screens call, nothing more.
using DallaRa;

namespace Horoscope
{
    public class AstroGraph
    {
        // A field, not a property: the screens set its Day, Month and Year one by one.
        public DtType cDOB;

        public int GraphCategory;

        public int SetMonthlyGraphNoOfDays { get; set; }

        public int SetAddNoOfDaysInMonth { get; set; }

        // Called before ShowAstrograph; the stand-in has no calculation to set up.
        public void SetAGraphCurrentDateTime()
        {
        }

        public void ShowAstrograph(byte graphType, ref int[] values, ref string[] dates, ref byte count)
        {
            values = new int[0];
            dates = new string[0];
            count = 0;
        }
    }
}
