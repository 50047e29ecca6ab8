/*
 * Builds the control's chart grid decorations. Width and height setters store each size together
 * with its ratio to 250, and the constructor seeds both at 240. A family of helpers adds thin
 * Border lines to a caller's Grid: horizontal lines along row bottoms and vertical lines along
 * column right edges, placed by count, by row or column arrays, or by a starting row. Every helper
 * draws only when hideSeparators is true. A static helper maps a degree value to a 1-based band of
 * 30.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
namespace Horoscope
{
    public sealed partial class LeoPlanetDegree : UserControl
    {
        // PUBLIC
        // ---GETTERS/SETTERS---
        public double GetLongitude()
        {
            double @out = this.chartWidth;
            return @out;
        }
        /// <summary>
        /// Keeps longitudeRatio in step with chartWidth, so width must be changed through here; for
        /// example 240 gives a ratio of 0.96.
        /// </summary>
        public void SetLongitude(double newWidth)
        {
            this.chartWidth = newWidth;
            this.longitudeRatio = this.chartWidth / 250.0;
        }
        public double GetLatitude()
        {
            double @out = this.chartHeight;
            return @out;
        }
        public void SetLatitude(double newHeight)
        {
            // Same pairing as SetLongitude: chartHeight 240 stores a latitudeRatio of 0.96.
            this.chartHeight = newHeight;
            this.latitudeRatio = this.chartHeight / 250.0;
        }
        private void AddHorizontalSeparators(ref Grid inputGrid, int[] rows, int totalcolumns, int borderCount)
        {
            // Returns without drawing unless hideSeparators is true, and the same check guards
            // every helper below.
            if (!this.hideSeparators)
            {
                return;
            }
            // Reads rows[0] through rows[borderCount - 1], so rows needs at least borderCount
            // entries or indexing throws.
            for (int counter1 = 0;
            counter1 < borderCount; counter1 += 1)
            {
                Border border9 = new Border();
                // A 0.5 bottom edge on a stretched, bottom-aligned Border draws a line under the
                // row, spanning totalcolumns columns from column 0.
                border9.BorderThickness = new System.Windows.Thickness(0.0, 0.0, 0.0, 0.5);
                border9.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
                border9.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                border9.VerticalAlignment = System.Windows.VerticalAlignment.@Bottom;
                Grid.SetRow(border9, rows[counter1]);
                Grid.SetColumn(border9, 0);
                Grid.SetColumnSpan(border9, totalcolumns);
                inputGrid.Children.Add(border9);
            }
        }
        /// <summary>
        /// Same as AddHorizontalSeparators, but starts at column col and gives each Border the
        /// control's cornerRadius.
        /// </summary>
        private void AddRoundedSeparators(ref Grid inputGrid, int[] rows, int col, int totalcolumns, int borderCount)
        {
            if (!this.hideSeparators)
            {
                return;
            }
            for (int counter1 = 0;
            counter1 < borderCount; counter1 += 1)
            {
                Border border11 = new Border();
                border11.BorderThickness = new System.Windows.Thickness(0.0, 0.0, 0.0, 0.5);
                border11.CornerRadius = new System.Windows.CornerRadius(this.cornerRadius);
                border11.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
                border11.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                border11.VerticalAlignment = System.Windows.VerticalAlignment.@Bottom;
                Grid.SetRow(border11, rows[counter1]);
                Grid.SetColumn(border11, col);
                Grid.SetColumnSpan(border11, totalcolumns);
                inputGrid.Children.Add(border11);
            }
        }
        private void AddHorizontalSeparatorsFrom(ref Grid inputGrid, int rowStart, int totalcolumns, int borderCount)
        {
            if (!this.hideSeparators)
            {
                return;
            }
            // Here borderCount is the exclusive end row, not a count: rowStart 2 and borderCount 5
            // mark rows 2, 3 and 4, and rowStart >= borderCount adds nothing.
            for (int counter1 = rowStart;
            counter1 < borderCount; counter1 += 1)
            {
                Border border7 = new Border();
                border7.BorderThickness = new System.Windows.Thickness(0.0, 0.0, 0.0, 0.5);
                border7.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor33);
                border7.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                border7.VerticalAlignment = System.Windows.VerticalAlignment.@Bottom;
                Grid.SetRow(border7, counter1);
                Grid.SetColumn(border7, 0);
                Grid.SetColumnSpan(border7, totalcolumns);
                inputGrid.Children.Add(border7);
            }
        }
        /// <summary>
        /// Places one line at the right edge of each column from 0 to borderCount - 1, each
        /// spanning from rowStart to the end of the grid.
        /// </summary>
        private void AddVerticalSeparators(ref Grid inputGrid, int rowStart, int totalRows, int borderCount)
        {
            if (!this.hideSeparators)
            {
                return;
            }
            for (int counter1 = 0;
            counter1 < borderCount; counter1 += 1)
            {
                Border border9 = new Border();
                border9.BorderThickness = new System.Windows.Thickness(0.5, 0.0, 0.0, 0.0);
                border9.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor33);
                border9.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                border9.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(border9, rowStart);
                Grid.SetColumn(border9, counter1);
                // WPF requires RowSpan to be at least 1, so totalRows must exceed rowStart;
                // rowStart 1 with totalRows 6 gives a span of 5.
                Grid.SetRowSpan(border9, totalRows - rowStart);
                inputGrid.Children.Add(border9);
            }
        }
        /// <summary>
        /// Pairs column i with rows[i]: each column's line starts at its own row and runs to
        /// totalRows, so rows[i] must be below totalRows.
        /// </summary>
        private void AddVerticalSeparatorsByRow(ref Grid inputGrid, int[] rows, int totalRows, int borderCount)
        {
            if (!this.hideSeparators)
            {
                return;
            }
            for (int counter1 = 0;
            counter1 < borderCount; counter1 += 1)
            {
                Border border9 = new Border();
                border9.BorderThickness = new System.Windows.Thickness(0.5, 0.0, 0.0, 0.0);
                border9.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor33);
                border9.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                border9.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(border9, rows[counter1]);
                Grid.SetColumn(border9, counter1);
                Grid.SetRowSpan(border9, totalRows - rows[counter1]);
                inputGrid.Children.Add(border9);
            }
        }
        /// <summary>
        /// Draws one line per entry in cols rather than per leading column, with each line spanning
        /// rowCount rows from rowStart.
        /// </summary>
        private void AddVerticalSeparatorsAtColumns(ref Grid inputGrid, int rowStart, int[] cols, int rowCount)
        {
            if (!this.hideSeparators)
            {
                return;
            }
            for (int counter1 = 0;
            counter1 < cols.Length; counter1 += 1)
            {
                Border border14 = new Border();
                border14.BorderThickness = new System.Windows.Thickness(0.5, 0.0, 0.0, 0.0);
                border14.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor33);
                border14.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                border14.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(border14, rowStart);
                Grid.SetColumn(border14, cols[counter1]);
                Grid.SetRowSpan(border14, rowCount);
                inputGrid.Children.Add(border14);
            }
        }
        /// <summary>
        /// Draws a single line centred in column col rather than on its right edge.
        /// </summary>
        private void AddCenteredVerticalSeparator(ref Grid inputGrid, int rowStart, int col, int rowCount)
        {
            if (!this.hideSeparators)
            {
                return;
            }
            Border border10 = new Border();
            border10.BorderThickness = new System.Windows.Thickness(0.5, 0.0, 0.0, 0.0);
            border10.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor33);
            border10.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            border10.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            // The 2-unit right margin narrows the slot before centring, which moves the line about
            // 1 unit left of the column's true centre.
            border10.Margin = new System.Windows.Thickness(0.0, 0.0, 2.0, 0.0);
            Grid.SetRow(border10, rowStart);
            Grid.SetColumn(border10, col);
            Grid.SetRowSpan(border10, rowCount);
            inputGrid.Children.Add(border10);
        }
        public LeoPlanetDegree()
        {
            // InitializeComponent runs before the size setters, so any XAML-set values are
            // replaced by the 240 defaults and their 0.96 ratios.
            InitializeComponent();
            this.SetLongitude(240.0);
            this.SetLatitude(240.0);
        }
        /// <summary>
        /// Returns floor(n1 / 30) + 1: 0 to under 30 gives 1, 45 gives 2, and 359.9 gives 12.
        /// </summary>
        private static byte GetZodiacSign(double n1)
        {
            double degreeIn = n1;
            int n2 = 30;
            int n3 = 1;
            double n4 = degreeIn / (double)n2;
            double n5 = Math.Floor(n4);
            // The value is already whole, so Convert.ToByte does no rounding. A result below 0 or
            // above 255 throws OverflowException: -10 gives 0, but -40 gives -1 and throws.
            double n6 = n5 + (double)n3;
            return Convert.ToByte(n6);
        }
    }
}
