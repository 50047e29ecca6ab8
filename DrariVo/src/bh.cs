using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace DrariVo
{
    /// <summary>
    /// Draws the clickable charts of the prashna screens into a grid: the twelve houses of the
    /// diamond chart (AddHouses, fitted by FitGrid) and the twelve-sign wheel (DrawSignWheel). Each house or sign is a
    /// Polygon whose Tag is its number, 1 to 12, which the screens' click handlers read.
    /// </summary>
    internal static class PrashnaCharts
    {
        // The houses of the diamond chart on a 4 by 4 grid of quarter steps, house 1 at the top.
        private static readonly double[][] houses =
        {
            new double[] { 2, 0, 1, 1, 2, 2, 3, 1 },
            new double[] { 0, 0, 2, 0, 1, 1 },
            new double[] { 0, 0, 1, 1, 0, 2 },
            new double[] { 0, 2, 1, 1, 2, 2, 1, 3 },
            new double[] { 0, 2, 1, 3, 0, 4 },
            new double[] { 0, 4, 1, 3, 2, 4 },
            new double[] { 2, 4, 1, 3, 2, 2, 3, 3 },
            new double[] { 2, 4, 3, 3, 4, 4 },
            new double[] { 4, 4, 3, 3, 4, 2 },
            new double[] { 4, 2, 3, 3, 2, 2, 3, 1 },
            new double[] { 4, 2, 3, 1, 4, 0 },
            new double[] { 4, 0, 3, 1, 2, 0 }
        };

        /// <summary>Adds the twelve houses of the diamond chart, sized to size, to grid.</summary>
        internal static void AddHouses(Size size, Grid grid)
        {
            double stepX = size.Width / 4, stepY = size.Height / 4;
            for (int house = 0; house < 12; house++)
            {
                Polygon polygon = NewPolygon(house + 1);
                for (int i = 0; i < houses[house].Length; i += 2)
                    polygon.Points.Add(new Point(houses[house][i] * stepX, houses[house][i + 1] * stepY));
                grid.Children.Add(polygon);
            }
        }

        /// <summary>Fits grid to size.</summary>
        internal static void FitGrid(Grid grid, Size size)
        {
            grid.Width = size.Width;
            grid.Height = size.Height;
        }

        /// <summary>
        /// Draws the twelve-sign wheel, sized to size, with the sign names as labels, in place of
        /// what grid held, so that its sign wedges are the polygons that a click hits.
        /// </summary>
        internal static void DrawSignWheel(Grid grid, Size size, string[] names, FontFamily font, double fontSize)
        {
            grid.Children.Clear();
            Point centre = new Point(size.Width / 2, size.Height / 2);
            double radius = Math.Min(size.Width, size.Height) / 2;
            for (int sign = 0; sign < 12; sign++)
            {
                Polygon polygon = NewPolygon(sign + 1);
                polygon.Points.Add(centre);
                for (int step = 0; step <= 6; step++)
                    polygon.Points.Add(OnCircle(centre, radius, sign * 30 + step * 5));
                grid.Children.Add(polygon);
                if (sign < names.Length)
                {
                    Point at = OnCircle(centre, radius * 0.7, sign * 30 + 15);
                    TextBlock label = new TextBlock { Text = names[sign], FontFamily = font, FontSize = fontSize, IsHitTestVisible = false,
                        HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Top, Margin = new Thickness(at.X - fontSize, at.Y - fontSize / 2, 0, 0) };
                    grid.Children.Add(label);
                }
            }
        }

        private static Polygon NewPolygon(int number)
        {
            return new Polygon { Tag = number.ToString(), Stroke = Brushes.Black, Fill = Brushes.White,
                HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Top };
        }

        // Degrees counted clockwise from the top.
        private static Point OnCircle(Point centre, double radius, double degrees)
        {
            double angle = (degrees - 90) * Math.PI / 180;
            return new Point(centre.X + radius * Math.Cos(angle), centre.Y + radius * Math.Sin(angle));
        }
    }
}
