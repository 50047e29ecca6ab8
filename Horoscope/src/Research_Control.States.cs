using System.Data;

namespace Horoscope
{
    /// <summary>
    /// The small shared holders that the research passes of Research_Control hand to their
    /// accumulator closures (the closures read the same instance, so a loop counter kept here is
    /// seen by all of them). The
    /// pieces read one value under several names (IndexState.RowIndex as Index and Value,
    /// ChartTypeCursor.ChartIndex as Index and Position, and the like): each holder keeps the
    /// value once and gives the other names as read-only views of it.
    /// </summary>
    public partial class Research_Control
    {
        /// <summary>The stored sex code of a chart: 0 male, 1 female (as Research_Control.MatchTableAndChart reads it).</summary>
        private enum Gender : byte
        {
            Male = 0,
            Female = 1
        }

        private sealed class IndexState
        {
            public int RowIndex;
            public int Index { get { return RowIndex; } }
            public int Value { get { return RowIndex; } }
        }

        private sealed class ChartTypeCursor
        {
            public int ChartIndex;
            public int Index { get { return ChartIndex; } }
            public int Position { get { return ChartIndex; } }
        }

        private sealed class ChartRowCursor
        {
            public int Index;
            public int Position { get { return Index; } }
        }

        private sealed class ChartTypeIndex
        {
            public int Value;
            public int Index { get { return Value; } }
        }

        private sealed class FilterIndexState
        {
            public int Index;
            public int Value { get { return Index; } }
        }

        private sealed class FilterIterationState
        {
            public int Step;
        }

        private sealed class AmountState
        {
            public int Index;
            public int Value { get { return Index; } }
        }

        private sealed class FilterIndexCounter
        {
            public int Value;
        }

        private sealed class DashaCycleCounter
        {
            public int Value;
        }

        private sealed class AspectIndexHolder
        {
            public int Value;
        }

        private sealed class AgeState
        {
            public int Value;
        }

        private sealed class BranchIndexHolder
        {
            public int Value;
        }

        private sealed class ColumnIndexHolder
        {
            public int Value;
        }

        private sealed class ChartValueHolder
        {
            public byte Value;
        }

        /// <summary>One lord slot of a dasha pass: its level, gender, subgroup and running total.</summary>
        private sealed class LordSlotState
        {
            public int Level;
            public int Gender;
            public int SubGroup;
            public float Total;
        }

        /// <summary>
        /// The research table being filled and the names its rows are matched by: the rating
        /// labels (read as Labels and GraphNames), sign and chart names, and the builder whose
        /// chart types give a chart's position (Period).
        /// </summary>
        private sealed class ChartData
        {
            public int Rating;
            public DataTable Table;
            public string[] Labels;
            public string[] GraphNames { get { return Labels; } }
            public string[] Signs;
            public string[] Names;
            public string[] PeriodPrefixes;
            public ChartDataBuilder Period;
        }

        /// <summary>The saved charts' table that FillResearchFilter reads, as its row loop (RowLoopState) holds it.</summary>
        private sealed class ResearchTable
        {
            public DataTable Table;
        }
    }
}
