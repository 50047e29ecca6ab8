/*
 * Draws and hit-tests a rectangular pad split into twelve keys. The two corner diagonals, plus a
 * diamond through the edge midpoints, cut it into four inner pieces and eight corner triangles,
 * numbered counterclockwise from the top inner piece. DrawKeyPolygons fills a grid with one tagged
 * polygon per key, and DrawKeyLines adds only the outline. The two label methods place text at
 * fixed spots in a 240 by 320 design space, which ScalePoint maps to the real size. HitTestKey
 * maps a point back to a key as a zero-based index, one less than the polygon Tag.
 */
using System;
using System.Windows;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows.Controls;

public sealed class SixKeyPad
{
	internal static void DrawKeyPolygons(Size size, Grid grid)
	{
		// Every child is cleared first, so calling this again replaces the old polygons, and any
		// labels added earlier, instead of stacking on them.
		grid.Children.Clear();
		// The pad is inset by one unit from each edge. centerX and centerY then come out at
		// exactly half the size, for example 120 and 160 for 240 by 320.
		double left = 1.0;
		double top = 1.0;
		double right = size.Width - 1.0;
		double bottom = size.Height - 1.0;
		double centerX = ((right - left) / 2d) + left;
		double centerY = ((bottom - top) / 2d) + top;
		Brush stroke = Brushes.Black;
		Brush fill = Brushes.White;
		double thickness = 1.0;
		// Key 1 is the top inner piece. For 240 by 320 its points are (120,1), (179.25,79.75),
		// (120,160) and (60,80). The point (centerX/2, centerY/2) sits near where the main
		// diagonal crosses the diamond's upper-left edge.
		Polygon polygon = new Polygon() {
			Stroke = stroke, 
			StrokeThickness = thickness, 
			Fill = fill, 
			Tag = "1", 
			Points = new PointCollection() {
				new Point(centerX, top), 
				new Point(3.0 * right / 4.0, bottom / 4.0), 
				new Point(centerX, centerY), 
				new Point(centerX / 2.0, centerY / 2.0)
			}
		};
		grid.Children.Add(polygon);
		// Keys 2 and 3 split the top-left corner triangle along the main diagonal: 2 touches the
		// top edge and 3 the left edge.
		polygon = new Polygon() {
			Stroke = stroke, 
			StrokeThickness = thickness, 
			Fill = fill, 
			Tag = "2", 
			Points = new PointCollection() {
				new Point(left, top), 
				new Point(centerX, top), 
				new Point(centerX / 2.0, centerY / 2.0)
			}
		};
		grid.Children.Add(polygon);
		polygon = new Polygon() {
			Stroke = stroke, 
			StrokeThickness = thickness, 
			Fill = fill, 
			Tag = "3", 
			Points = new PointCollection() {
				new Point(left, top), 
				new Point(centerX / 2.0, centerY / 2.0), 
				new Point(left, centerY)
			}
		};
		grid.Children.Add(polygon);
		// Key 4 is the left inner piece, between the left midpoint and the center.
		polygon = new Polygon() {
			Stroke = stroke, 
			StrokeThickness = thickness, 
			Fill = fill, 
			Tag = "4", 
			Points = new PointCollection() {
				new Point(left, centerY), 
				new Point(centerX / 2.0, centerY / 2.0), 
				new Point(centerX, centerY), 
				new Point(right / 4.0, 3.0 * bottom / 4.0)
			}
		};
		grid.Children.Add(polygon);
		// Keys 5 and 6 split the bottom-left corner, with 5 on the left edge and 6 on the bottom
		// edge. Key 7 is the bottom inner piece.
		polygon = new Polygon() {
			Stroke = stroke, 
			StrokeThickness = thickness, 
			Fill = fill, 
			Tag = "5", 
			Points = new PointCollection() {
				new Point(left, centerY), 
				new Point(centerX / 2.0, 3.0 * bottom / 4.0), 
				new Point(left, bottom)
			}
		};
		grid.Children.Add(polygon);
		polygon = new Polygon() {
			Stroke = stroke, 
			StrokeThickness = thickness, 
			Fill = fill, 
			Tag = "6", 
			Points = new PointCollection() {
				new Point(centerX, bottom), 
				new Point(centerX / 2.0, 3.0 * bottom / 4.0), 
				new Point(left, bottom)
			}
		};
		grid.Children.Add(polygon);
		polygon = new Polygon() {
			Stroke = stroke, 
			StrokeThickness = thickness, 
			Fill = fill, 
			Tag = "7", 
			Points = new PointCollection() {
				new Point(centerX, centerY), 
				new Point(centerX / 2.0, 3.0 * bottom / 4.0), 
				new Point(centerX, bottom), 
				new Point(3.0 * right / 4.0, 3.0 * bottom / 4.0)
			}
		};
		grid.Children.Add(polygon);
		// Keys 8 and 9 split the bottom-right corner and 10 is the right inner piece. Keys 11 and
		// 12 then split the top-right corner, so the tags run counterclockwise around the pad.
		polygon = new Polygon() {
			Stroke = stroke, 
			StrokeThickness = thickness, 
			Fill = fill, 
			Tag = "8", 
			Points = new PointCollection() {
				new Point(3.0 * right / 4.0, 3.0 * bottom / 4.0), 
				new Point(right, bottom), 
				new Point(centerX, bottom)
			}
		};
		grid.Children.Add(polygon);
		polygon = new Polygon() {
			Stroke = stroke, 
			StrokeThickness = thickness, 
			Fill = fill, 
			Tag = "9", 
			Points = new PointCollection() {
				new Point(3.0 * right / 4.0, 3.0 * bottom / 4.0), 
				new Point(right, bottom), 
				new Point(right, bottom / 2.0)
			}
		};
		grid.Children.Add(polygon);
		polygon = new Polygon() {
			Stroke = stroke, 
			StrokeThickness = thickness, 
			Fill = fill, 
			Tag = "10", 
			Points = new PointCollection() {
				new Point(3.0 * right / 4.0, 3.0 * bottom / 4.0), 
				new Point(right / 2.0, bottom / 2.0), 
				new Point(3.0 * right / 4.0, bottom / 4.0), 
				new Point(right, bottom / 2.0)
			}
		};
		grid.Children.Add(polygon);
		polygon = new Polygon() {
			Stroke = stroke, 
			StrokeThickness = thickness, 
			Fill = fill, 
			Tag = "11", 
			Points = new PointCollection() {
				new Point(right, bottom / 2.0), 
				new Point(3.0 * right / 4.0, bottom / 4.0), 
				new Point(right, top)
			}
		};
		grid.Children.Add(polygon);
		polygon = new Polygon() {
			Stroke = stroke, 
			StrokeThickness = thickness, 
			Fill = fill, 
			Tag = "12", 
			Points = new PointCollection() {
				new Point(centerX, top), 
				new Point(3.0 * right / 4.0, bottom / 4.0), 
				new Point(right, top)
			}
		};
		grid.Children.Add(polygon);
	}

	/// <summary>
	/// Each label sits at a fixed design-space spot offset from the base point (37, 50), and
	/// reaches its real place through ScalePoint and its left and top margin. For example, key 1 at
	/// design point (119, 67) lands at (238, 134) on a 480 by 640 grid. The grid is not cleared, so
	/// the labels are added on top of whatever is already there.
	/// </summary>
	internal static void AddKeyNumberLabels(Grid grid, Size size)
	{
		int baseX = 37;
		int baseY = 50;
		Point position = ScalePoint(new Point(baseX + 82, baseY + 17), size);
		Label label1 = new Label();
		label1.Content = "1";
		label1.Margin = new Thickness(position.X, position.Y, 0, 0);
		grid.Children.Add(label1);

		position = ScalePoint(new Point(baseX + 20, baseY - 25), size);
		Label label2 = new Label();
		label2.Content = "2";
		label2.Margin = new Thickness(position.X, position.Y, 0, 0);
		grid.Children.Add(label2);

		position = ScalePoint(new Point(baseX - 20, baseY + 20), size);
		Label label3 = new Label();
		label3.Content = "3";
		label3.Margin = new Thickness(position.X, position.Y, 0, 0);
		grid.Children.Add(label3);

		position = ScalePoint(new Point(baseX + 20, baseY + 100), size);
		Label label4 = new Label();
		label4.Content = "4";
		label4.Margin = new Thickness(position.X, position.Y, 0, 0);
		grid.Children.Add(label4);

		position = ScalePoint(new Point(baseX - 20, baseY + 175), size);
		grid.Children.Add(new Label()
		{
			Content = "5",
			Margin = new Thickness(position.X, position.Y, 0, 0)
		});

		position = ScalePoint(new Point(baseX + 20, baseY + 230), size);
		grid.Children.Add(new Label()
		{
			Content = "6",
			Margin = new Thickness(position.X, position.Y, 0, 0)
		});

		position = ScalePoint(new Point(baseX + 82, baseY + 175), size);
		grid.Children.Add(new Label()
		{
			Content = "7",
			Margin = new Thickness(position.X, position.Y, 0, 0)
		});

		position = ScalePoint(new Point(baseX + 140, baseY + 230), size);
		grid.Children.Add(new Label()
		{
			Content = "8",
			Margin = new Thickness(position.X, position.Y, 0, 0)
		});

		position = ScalePoint(new Point(baseX + 180, baseY + 175), size);
		grid.Children.Add(new Label()
		{
			Content = "9",
			Margin = new Thickness(position.X, position.Y, 0, 0)
		});

		position = ScalePoint(new Point(baseX + 140, baseY + 100), size);
		grid.Children.Add(new Label()
		{
			Content = "10",
			Margin = new Thickness(position.X, position.Y, 0, 0)
		});

		position = ScalePoint(new Point(baseX + 180, baseY + 17), size);
		grid.Children.Add(new Label()
		{
			Content = "11",
			Margin = new Thickness(position.X, position.Y, 0, 0)
		});

		position = ScalePoint(new Point(baseX + 140, baseY - 25), size);
		grid.Children.Add(new Label()
		{
			Content = "12",
			Margin = new Thickness(position.X, position.Y, 0, 0)
		});
	}

	/// <summary>
	/// Uses the same spots as AddKeyNumberLabels, with texts[i] shown on key i + 1, so the two
	/// lists of positions must change together. texts needs at least twelve entries, or the
	/// indexing throws IndexOutOfRangeException.
	/// </summary>
	internal static void AddKeyTextLabels(Grid grid, Size size, string[] texts, FontFamily fontFamily, double fontSize)
	{
		int baseX = 37;
		int baseY = 50;
		Point position = ScalePoint(new Point(baseX + 82, baseY + 17), size);
		Label label1 = new Label();
		label1.Content = texts[0];
		label1.Margin = new Thickness(position.X, position.Y, 0, 0);
		label1.FontFamily = fontFamily;
		label1.FontSize = fontSize;
		grid.Children.Add(label1);

		position = ScalePoint(new Point(baseX + 20, baseY - 25), size);
		Label label2 = new Label();
		label2.Content = texts[1];
		label2.Margin = new Thickness(position.X, position.Y, 0, 0);
		label2.FontFamily = fontFamily;
		label2.FontSize = fontSize;
		grid.Children.Add(label2);

		position = ScalePoint(new Point(baseX - 20, baseY + 20), size);
		Label label3 = new Label();
		label3.Content = texts[2];
		label3.Margin = new Thickness(position.X, position.Y, 0, 0);
		label3.FontFamily = fontFamily;
		label3.FontSize = fontSize;
		grid.Children.Add(label3);

		position = ScalePoint(new Point(baseX + 20, baseY + 100), size);
		Label label4 = new Label();
		label4.Content = texts[3];
		label4.Margin = new Thickness(position.X, position.Y, 0, 0);
		label4.FontFamily = fontFamily;
		label4.FontSize = fontSize;
		grid.Children.Add(label4);

		position = ScalePoint(new Point(baseX - 20, baseY + 175), size);
		grid.Children.Add(new Label()
		{
			Content = texts[4],
			Margin = new Thickness(position.X, position.Y, 0, 0),
			FontFamily = fontFamily,
			FontSize = fontSize
		});

		position = ScalePoint(new Point(baseX + 20, baseY + 230), size);
		grid.Children.Add(new Label()
		{
			Content = texts[5],
			Margin = new Thickness(position.X, position.Y, 0, 0),
			FontFamily = fontFamily,
			FontSize = fontSize
		});

		position = ScalePoint(new Point(baseX + 82, baseY + 175), size);
		grid.Children.Add(new Label()
		{
			Content = texts[6],
			Margin = new Thickness(position.X, position.Y, 0, 0),
			FontFamily = fontFamily,
			FontSize = fontSize
		});

		position = ScalePoint(new Point(baseX + 140, baseY + 230), size);
		grid.Children.Add(new Label()
		{
			Content = texts[7],
			Margin = new Thickness(position.X, position.Y, 0, 0),
			FontFamily = fontFamily,
			FontSize = fontSize
		});

		position = ScalePoint(new Point(baseX + 180, baseY + 175), size);
		grid.Children.Add(new Label()
		{
			Content = texts[8],
			Margin = new Thickness(position.X, position.Y, 0, 0),
			FontFamily = fontFamily,
			FontSize = fontSize
		});

		position = ScalePoint(new Point(baseX + 140, baseY + 100), size);
		grid.Children.Add(new Label()
		{
			Content = texts[9],
			Margin = new Thickness(position.X, position.Y, 0, 0),
			FontFamily = fontFamily,
			FontSize = fontSize
		});

		position = ScalePoint(new Point(baseX + 180, baseY + 17), size);
		grid.Children.Add(new Label()
		{
			Content = texts[10],
			Margin = new Thickness(position.X, position.Y, 0, 0),
			FontFamily = fontFamily,
			FontSize = fontSize
		});

		position = ScalePoint(new Point(baseX + 140, baseY - 25), size);
		grid.Children.Add(new Label()
		{
			Content = texts[11],
			Margin = new Thickness(position.X, position.Y, 0, 0),
			FontFamily = fontFamily,
			FontSize = fontSize
		});
	}

	/// <summary>
	/// Scales from the fixed 240 by 320 design size to the given size and floors each coordinate to
	/// a whole number. For example, (119, 67) at 360 by 480 scales by 1.5 to (178.5, 100.5) and
	/// floors to (178, 100). A zero size gives (0, 0).
	/// </summary>
	internal static Point ScalePoint(Point point, Size size)
	{
		Size designSize = new Size(240, 320);
		double scaleX = size.Width / designSize.Width;
		double scaleY = size.Height / designSize.Height;
		return new Point(Convert.ToInt32(Math.Floor(point.X * scaleX)), Convert.ToInt32(Math.Floor(point.Y * scaleY)));
	}

	/// <summary>
	/// Unlike DrawKeyPolygons, this does not clear the grid, and it insets the far edges by two
	/// instead of one. For 240 by 320 the lines therefore end at 238 and 318, while the polygons
	/// reach 239 and 319.
	/// </summary>
	internal static void DrawKeyLines(Grid grid, Size size)
	{
		double left = 1.0;
		double top = 1.0;
		double right = size.Width - 2.0;
		double bottom = size.Height - 2.0;
		double centerX = ((right - left) / 2d) + left;
		double centerY = ((bottom - top) / 2d) + top;
		// Stretch.Fill makes the border rectangle take the grid's size without explicit
		// coordinates.
		grid.Children.Add(new Rectangle()
		{
			Stroke = Brushes.Black,
			StrokeThickness = 2.0,
			Stretch = Stretch.Fill
		});
		// The two full diagonals come first, then four lines from the top and bottom midpoints to
		// the side midpoints that form the inner diamond. Together they outline the same twelve
		// keys as DrawKeyPolygons.
		grid.Children.Add(new Line()
		{
			X1 = left,
			Y1 = top,
			X2 = right,
			Y2 = bottom,
			Stroke = Brushes.Black,
			StrokeThickness = 2.0
		});
		grid.Children.Add(new Line()
		{
			X1 = right,
			Y1 = top,
			X2 = left,
			Y2 = bottom,
			Stroke = Brushes.Black,
			StrokeThickness = 2.0
		});
		grid.Children.Add(new Line()
		{
			X1 = centerX,
			Y1 = top,
			X2 = left,
			Y2 = centerY,
			Stroke = Brushes.Black,
			StrokeThickness = 2.0
		});
		grid.Children.Add(new Line()
		{
			X1 = centerX,
			Y1 = top,
			X2 = right,
			Y2 = centerY,
			Stroke = Brushes.Black,
			StrokeThickness = 2.0
		});
		grid.Children.Add(new Line()
		{
			X1 = centerX,
			Y1 = bottom,
			X2 = left,
			Y2 = centerY,
			Stroke = Brushes.Black,
			StrokeThickness = 2.0
		});
		grid.Children.Add(new Line()
		{
			X1 = centerX,
			Y1 = bottom,
			X2 = right,
			Y2 = centerY,
			Stroke = Brushes.Black,
			StrokeThickness = 2.0
		});
	}

	/// <summary>
	/// Returns -1 when the point lies outside the inset rectangle; otherwise it returns a key index
	/// from 0 to 11 equal to the polygon Tag minus one. The two diagonals pick one quarter of the
	/// pad. The diamond edge through that quarter's edge midpoint then separates the inner piece
	/// from the two corner triangles.
	/// </summary>
	internal static int HitTestKey(double x, double y, Size size)
	{
		Point topLeft = new Point(1.0, 1.0);
		Point bottomRight = new Point(size.Width - 2.0, size.Height - 2.0);
		if (x >= topLeft.X && y >= topLeft.Y && x <= bottomRight.X && y <= bottomRight.Y) {
			int key = 0;
			double pointX = x;
			double pointY = y;
			double left = topLeft.X;
			double top = topLeft.Y;
			double right = bottomRight.X;
			double bottom = bottomRight.Y;
			// Width and height are measured from the inset corner, for example 237 by 317 for a
			// 240 by 320 size. The origin is the top-left inset corner (1, 1).
			double height = bottom - top;
			double width = right - left;
			double originX = left;
			double originY = top;
			double angle;
			double limit;
			// Converts radians to degrees; every comparison below uses the same unit, so only the
			// ordering of the angles matters.
			double degreesPerRadian = 57.295779513082323;
			// The diagonal's angle in degrees, about 53.2 for 237 by 317. Because
			// (height/2)/(width/2) is the same ratio, every later limit equals this value, so the
			// diamond edges share the diagonals' slope.
			limit = Math.Atan(height / width) * degreesPerRadian;
			// Compares the point against the diagonal from bottom-left to top-right; an angle
			// between 0 and the limit means the point lies below it. At x equal to originX the
			// division gives infinity or NaN, neither of which passes, so such a point takes the
			// upper-left branch.
			angle = Math.Atan((height - pointY) / (pointX - originX)) * degreesPerRadian;
			if (angle > 0 && angle < limit) {
				// Below that line, the point is measured against the main diagonal through the
				// bottom-right corner. A shallow angle means it is also below that diagonal, in
				// the bottom quarter (indexes 5, 6, 7); otherwise it is in the right quarter (8,
				// 9, 10).
				angle = Math.Atan(Math.Abs(height - pointY) / Math.Abs(width - pointX)) * degreesPerRadian;
				if (angle > 0 && angle < limit) {
					limit = Math.Atan(height / 2d / (width / 2d)) * degreesPerRadian;
					// In the bottom quarter, a shallow angle from the bottom midpoint puts the
					// point outside the diamond, in a corner triangle chosen by which side of the
					// center it is on. A steep angle puts it in the inner piece, index 6.
					angle = Math.Atan(Math.Abs(height - pointY) / Math.Abs(width / 2d - pointX)) * degreesPerRadian;
					if (angle > 0 && angle < limit) {
						if (pointX < width / 2d) {
							key = 5;
						} else {
							key = 7;
						}
					} else {
						key = 6;
					}
				} else {
					limit = Math.Atan(height / 2d / (width / 2d)) * degreesPerRadian;
					// In the right quarter the test is made from the right midpoint. A steep angle
					// means a corner triangle, 8 below the middle and 10 above; otherwise the
					// point is in the inner piece, 9. For 240 by 320 and point (200, 160), the
					// angles are about 38.3, 76.7 and 2.3, so the result is 9.
					angle = Math.Atan(Math.Abs(pointY - height / 2d) / Math.Abs(width - pointX)) * degreesPerRadian;
					if (angle > limit) {
						if (pointY > height / 2d) {
							key = 8;
						} else {
							key = 10;
						}
					} else {
						key = 9;
					}
				}
			} else {
				// Above the first diagonal, the point is compared with the main diagonal through
				// the origin. A steep angle means the left quarter (2, 3, 4) and a shallow one the
				// top quarter (0, 1, 11). For example, (20, 20) first gives about 86.3, then 45
				// here, then about 10.9 from the top midpoint, so the result is 1.
				angle = Math.Atan(Math.Abs(pointY - originY) / Math.Abs(pointX - originX)) * degreesPerRadian;
				if (angle > limit) {
					limit = Math.Atan(height / 2d / (width / 2d)) * degreesPerRadian;
					angle = Math.Atan(Math.Abs(pointY - height / 2d) / Math.Abs(pointX - originX)) * degreesPerRadian;
					if (angle > limit) {
						if (pointY > height / 2d) {
							key = 4;
						} else {
							key = 2;
						}
					} else {
						key = 3;
					}
				} else {
					limit = Math.Atan(height / 2d / (width / 2d)) * degreesPerRadian;
					angle = Math.Atan(Math.Abs(pointY - originY) / Math.Abs(width / 2d - pointX)) * degreesPerRadian;
					if (angle < limit) {
						if (pointX < width / 2d) {
							key = 1;
						} else {
							key = 11;
						}
					} else {
						// The point is inside the top part of the diamond, so it is the top inner
						// piece, index 0.
						key = 0;
					}
				}
			}
			return key;
		}
		return -1;
	}
}
