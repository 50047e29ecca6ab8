/*
 * Draws a chart onto the aiti panel from rows of a design table that GlobalState loads. DrawChart3
 * reads the chart's design size from row 0 and scales every row's coordinates to InnerWidth and
 * InnerHeight. Each row then becomes a line, rectangle, ellipse, Bezier path or background image,
 * or is passed to PlotChartFromDesign5. GetChartBrush turns each row's color name into a theme
 * brush. After the loop the population value is plotted once.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
namespace Horoscope
{
	public sealed partial class LeoChart : UserControl
	{
		/// <summary>
		/// Maps a design color name to a new SolidColorBrush built from ColorScheme.ThemeColor52
		/// through ThemeColor61. Names are compared exactly and are case-sensitive. Any name not
		/// listed falls through to the black brush created first, so a misspelled color still
		/// draws, but in black.
		/// </summary>
		private Brush GetChartBrush(string colorName)
		{
			Brush brush = new SolidColorBrush(Colors.Black);
			if (colorName == "ChartLineColor1")
			{
				brush = new SolidColorBrush(ColorScheme.ThemeColor52);
			}
			else if (colorName == "ChartLineColor2")
			{
				brush = new SolidColorBrush(ColorScheme.ThemeColor53);
			}
			else if (colorName == "ChartLineColor3")
			{
				brush = new SolidColorBrush(ColorScheme.ThemeColor54);
			}
			else if (colorName == "ChartLineColor4")
			{
				brush = new SolidColorBrush(ColorScheme.ThemeColor55);
			}
			else if (colorName == "ChartLineColor5")
			{
				brush = new SolidColorBrush(ColorScheme.ThemeColor56);
			}
			else if (colorName == "ChartFillColor1")
			{
				brush = new SolidColorBrush(ColorScheme.ThemeColor57);
			}
			else if (colorName == "ChartFillColor2")
			{
				brush = new SolidColorBrush(ColorScheme.ThemeColor58);
			}
			else if (colorName == "ChartFillColor3")
			{
				brush = new SolidColorBrush(ColorScheme.ThemeColor59);
			}
			else if (colorName == "ChartFillColor4")
			{
				brush = new SolidColorBrush(ColorScheme.ThemeColor60);
			}
			else if (colorName == "ChartBackColor")
			{
				brush = new SolidColorBrush(ColorScheme.ThemeColor61);
			}
			return brush;
		}
		private void DrawChart3(string designPath, double unused1, double unused2, double populationValue)
		{
			try
			{
				{
					// IsDirty is reset before being passed by ref, so after the call it reflects
					// only what LoadChartDesignTables did on this run.
					IsDirty = false;
					GlobalState.LoadChartDesignTables(designPath, ChartStyleNo, ChartTypeCode, ShowLabels, ref IsDirty);
					double scaleX = 1;
					double scaleY = 1;
					double lineScrF = 1;
					// With an empty design table nothing below runs. The panel is not cleared and
					// no population is plotted.
					if (GlobalState.ChartDesignTable.Rows.Count > 0)
					{
						// Row 0 carries the chart-level geometry as well as its own drawing
						// columns. The loop below starts at 0, so row 0 is also drawn as an
						// object.
						aisp = Convert.ToDouble(GlobalState.ChartDesignTable.Rows[0]["ChartX"]);
						aisq = Convert.ToDouble(GlobalState.ChartDesignTable.Rows[0]["ChartY"]);
						DesignChartWidth = Convert.ToDouble(GlobalState.ChartDesignTable.Rows[0]["ChartW"]);
						DesignChartHeight = Convert.ToDouble(GlobalState.ChartDesignTable.Rows[0]["ChartH"]);
						// The scales can differ on each axis, so shapes stretch non-uniformly to
						// fill the inner area. A zero design width or height gives an infinite
						// ratio rather than an exception, because this is double division.
						double ratioX = InnerWidth / DesignChartWidth;
						double ratioY = InnerHeight / DesignChartHeight;
						scaleX = ratioX;
						scaleY = ratioY;
						// Stroke thickness uses the smaller ratio so lines don't thicken along the
						// stretched axis. For an 800x600 inner area and a 400x400 design, ratioX=2
						// and ratioY=1.5, so lineScrF=1.5.
						if (ratioX > ratioY)
						{
							lineScrF = ratioY;
						}
						else lineScrF = ratioX;
						// Children are cleared so that redrawing does not stack shapes. The
						// background is only replaced when an Img- row appears.
						aiti.Children.Clear();
						double x1 = 0;
						double x2 = 0;
						double y1 = 0;
						double y2 = 0;
						double width = 0;
						double height = 0;
						for (int i = 0; i < GlobalState.ChartDesignTable.Rows.Count; i++)
						{
							// Endpoints are shifted by the design offset and then scaled. Width
							// and height use the raw difference, so the offset cancels out. For
							// X1=10, X2=50, offset 5 and scaleX 2, this gives x1=30, x2=110 and
							// width=80.
							x1 = (Convert.ToDouble(GlobalState.ChartDesignTable.Rows[i]["X1"]) + DesignOffsetX) * scaleX;
							x2 = (Convert.ToDouble(GlobalState.ChartDesignTable.Rows[i]["X2"]) + DesignOffsetX) * scaleX;
							y1 = (Convert.ToDouble(GlobalState.ChartDesignTable.Rows[i]["Y1"]) + DesignOffsetY) * scaleY;
							y2 = (Convert.ToDouble(GlobalState.ChartDesignTable.Rows[i]["Y2"]) + DesignOffsetY) * scaleY;
							width = Math.Abs(Convert.ToDouble(GlobalState.ChartDesignTable.Rows[i]["X2"]) - Convert.ToDouble(GlobalState.ChartDesignTable.Rows[i]["X1"])) * scaleX;
							height = Math.Abs(Convert.ToDouble(GlobalState.ChartDesignTable.Rows[i]["Y2"]) - Convert.ToDouble(GlobalState.ChartDesignTable.Rows[i]["Y1"])) * scaleY;
							// The row kind is chosen by an exact, case-sensitive match on
							// ObjectName, so "line" and "Line" take different branches.
							if (GlobalState.ChartDesignTable.Rows[i]["ObjectName"].ToString() == "line")
							{
								LineShape = new Line();
								// The element name joins ObjectName and ObjectSeq, for example
								// "line" and "3" give "line3".
								LineShape.Name = GlobalState.ChartDesignTable.Rows[i]["ObjectName"].ToString() + GlobalState.ChartDesignTable.Rows[i]["ObjectSeq"].ToString();
								LineShape.Stroke = GetChartBrush(GlobalState.ChartDesignTable.Rows[i]["LineColor"].ToString());
								LineShape.StrokeThickness = Convert.ToDouble(GlobalState.ChartDesignTable.Rows[i]["LineWidth"].ToString()) * lineScrF;
								LineShape.StrokeDashArray = GlobalState.GetDashArray(GlobalState.ChartDesignTable.Rows[i]["LineStyle"].ToString());
								LineShape.X1 = x1;
								LineShape.Y1 = y1;
								LineShape.X2 = x2;
								LineShape.Y2 = y2;
								aiti.Children.Add(LineShape);
							}
							else if (GlobalState.ChartDesignTable.Rows[i]["ObjectName"].ToString() == "Rect")
							{
								DrawnRectangle = new Rectangle();
								DrawnRectangle.Name = GlobalState.ChartDesignTable.Rows[i]["ObjectName"].ToString() + GlobalState.ChartDesignTable.Rows[i]["ObjectSeq"].ToString();
								// The smaller coordinate becomes the top-left corner. Because
								// width and height are absolute values, rows whose endpoints are
								// given in reverse still land in the same box.
								if (x1 < x2)
								{
									Canvas.SetLeft(DrawnRectangle, x1);
								}
								else Canvas.SetLeft(DrawnRectangle, x2);
								if (y1 < y2)
								{
									Canvas.SetTop(DrawnRectangle, y1);
								}
								else Canvas.SetTop(DrawnRectangle, y2);
								DrawnRectangle.Stroke = GetChartBrush(GlobalState.ChartDesignTable.Rows[i]["LineColor"].ToString());
								DrawnRectangle.StrokeThickness = Convert.ToDouble(GlobalState.ChartDesignTable.Rows[i]["LineWidth"].ToString()) * lineScrF;
								DrawnRectangle.StrokeDashArray = GlobalState.GetDashArray(GlobalState.ChartDesignTable.Rows[i]["LineStyle"].ToString());
								DrawnRectangle.Width = width;
								DrawnRectangle.Height = height;
								aiti.Children.Add(DrawnRectangle);
							}
							else if (GlobalState.ChartDesignTable.Rows[i]["ObjectName"].ToString() == "FRect")
							{
								DrawnRectangle = new Rectangle();
								DrawnRectangle.Name = GlobalState.ChartDesignTable.Rows[i]["ObjectName"].ToString() + GlobalState.ChartDesignTable.Rows[i]["ObjectSeq"].ToString();
								// Fill and stroke both take the LineColor column, so a filled
								// rectangle has its outline in the same color as its fill.
								DrawnRectangle.Fill = GetChartBrush(GlobalState.ChartDesignTable.Rows[i]["LineColor"].ToString());
								if (x1 < x2)
								{
									Canvas.SetLeft(DrawnRectangle, x1);
								}
								else Canvas.SetLeft(DrawnRectangle, x2);
								if (y1 < y2)
								{
									Canvas.SetTop(DrawnRectangle, y1);
								}
								else Canvas.SetTop(DrawnRectangle, y2);
								DrawnRectangle.Stroke = GetChartBrush(GlobalState.ChartDesignTable.Rows[i]["LineColor"].ToString());
								DrawnRectangle.StrokeThickness = Convert.ToDouble(GlobalState.ChartDesignTable.Rows[i]["LineWidth"].ToString()) * lineScrF;
								DrawnRectangle.StrokeDashArray = GlobalState.GetDashArray(GlobalState.ChartDesignTable.Rows[i]["LineStyle"].ToString());
								DrawnRectangle.Width = width;
								DrawnRectangle.Height = height;
								aiti.Children.Add(DrawnRectangle);
							}
							else if (GlobalState.ChartDesignTable.Rows[i]["ObjectName"].ToString() == "Circle")
							{
								DrawnEllipse = new Ellipse();
								DrawnEllipse.Name = GlobalState.ChartDesignTable.Rows[i]["ObjectName"].ToString() + GlobalState.ChartDesignTable.Rows[i]["ObjectSeq"].ToString();
								if (x1 < x2)
								{
									Canvas.SetLeft(DrawnEllipse, x1);
								}
								else Canvas.SetLeft(DrawnEllipse, x2);
								if (y1 < y2)
								{
									Canvas.SetTop(DrawnEllipse, y1);
								}
								else Canvas.SetTop(DrawnEllipse, y2);
								DrawnEllipse.Stroke = GetChartBrush(GlobalState.ChartDesignTable.Rows[i]["LineColor"].ToString());
								DrawnEllipse.StrokeThickness = Convert.ToDouble(GlobalState.ChartDesignTable.Rows[i]["LineWidth"].ToString()) * lineScrF;
								DrawnEllipse.StrokeDashArray = GlobalState.GetDashArray(GlobalState.ChartDesignTable.Rows[i]["LineStyle"].ToString());
								DrawnEllipse.Width = width;
								// Circle uses the horizontal extent for both dimensions, so Y2
								// affects only the top position and never the size.
								DrawnEllipse.Height = width;
								aiti.Children.Add(DrawnEllipse);
							}
							else if (GlobalState.ChartDesignTable.Rows[i]["ObjectName"].ToString() == "FCircle")
							{
								DrawnEllipse = new Ellipse();
								DrawnEllipse.Name = GlobalState.ChartDesignTable.Rows[i]["ObjectName"].ToString() + GlobalState.ChartDesignTable.Rows[i]["ObjectSeq"].ToString();
								DrawnEllipse.Fill = GetChartBrush(GlobalState.ChartDesignTable.Rows[i]["LineColor"].ToString());
								if (x1 < x2)
								{
									Canvas.SetLeft(DrawnEllipse, x1);
								}
								else Canvas.SetLeft(DrawnEllipse, x2);
								if (y1 < y2)
								{
									Canvas.SetTop(DrawnEllipse, y1);
								}
								else Canvas.SetTop(DrawnEllipse, y2);
								DrawnEllipse.Stroke = GetChartBrush(GlobalState.ChartDesignTable.Rows[i]["LineColor"].ToString());
								DrawnEllipse.StrokeThickness = Convert.ToDouble(GlobalState.ChartDesignTable.Rows[i]["LineWidth"].ToString()) * lineScrF;
								DrawnEllipse.StrokeDashArray = GlobalState.GetDashArray(GlobalState.ChartDesignTable.Rows[i]["LineStyle"].ToString());
								DrawnEllipse.Width = width;
								// FCircle is sized from width alone, just like Circle.
								DrawnEllipse.Height = width;
								aiti.Children.Add(DrawnEllipse);
							}
							else if (GlobalState.ChartDesignTable.Rows[i]["ObjectName"].ToString() == "Oval")
							{
								DrawnEllipse = new Ellipse();
								DrawnEllipse.Name = GlobalState.ChartDesignTable.Rows[i]["ObjectName"].ToString() + GlobalState.ChartDesignTable.Rows[i]["ObjectSeq"].ToString();
								if (x1 < x2)
								{
									Canvas.SetLeft(DrawnEllipse, x1);
								}
								else Canvas.SetLeft(DrawnEllipse, x2);
								if (y1 < y2)
								{
									Canvas.SetTop(DrawnEllipse, y1);
								}
								else Canvas.SetTop(DrawnEllipse, y2);
								DrawnEllipse.Stroke = GetChartBrush(GlobalState.ChartDesignTable.Rows[i]["LineColor"].ToString());
								DrawnEllipse.StrokeThickness = Convert.ToDouble(GlobalState.ChartDesignTable.Rows[i]["LineWidth"].ToString()) * lineScrF;
								DrawnEllipse.StrokeDashArray = GlobalState.GetDashArray(GlobalState.ChartDesignTable.Rows[i]["LineStyle"].ToString());
								DrawnEllipse.Width = width;
								// Oval keeps separate width and height, unlike Circle, so it
								// follows the full bounding box.
								DrawnEllipse.Height = height;
								aiti.Children.Add(DrawnEllipse);
							}
							else if (GlobalState.ChartDesignTable.Rows[i]["ObjectName"].ToString() == "FOval")
							{
								DrawnEllipse = new Ellipse();
								DrawnEllipse.Name = GlobalState.ChartDesignTable.Rows[i]["ObjectName"].ToString() + GlobalState.ChartDesignTable.Rows[i]["ObjectSeq"].ToString();
								DrawnEllipse.Fill = GetChartBrush(GlobalState.ChartDesignTable.Rows[i]["LineColor"].ToString());
								if (x1 < x2)
								{
									Canvas.SetLeft(DrawnEllipse, x1);
								}
								else Canvas.SetLeft(DrawnEllipse, x2);
								if (y1 < y2)
								{
									Canvas.SetTop(DrawnEllipse, y1);
								}
								else Canvas.SetTop(DrawnEllipse, y2);
								DrawnEllipse.Stroke = GetChartBrush(GlobalState.ChartDesignTable.Rows[i]["LineColor"].ToString());
								DrawnEllipse.StrokeThickness = Convert.ToDouble(GlobalState.ChartDesignTable.Rows[i]["LineWidth"].ToString()) * lineScrF;
								DrawnEllipse.StrokeDashArray = GlobalState.GetDashArray(GlobalState.ChartDesignTable.Rows[i]["LineStyle"].ToString());
								DrawnEllipse.Width = width;
								DrawnEllipse.Height = height;
								aiti.Children.Add(DrawnEllipse);
							}
							else if (GlobalState.ChartDesignTable.Rows[i]["ObjectName"].ToString() == "Poly")
							{
								double controlX1 = 0;
								double controlX2 = 0;
								double controlY1 = 0;
								double controlY2 = 0;
								// The Polygon column must hold at least four comma-separated
								// numbers. Read in order, they are control point 1 x, y and
								// control point 2 x, y. Fewer parts throw
								// IndexOutOfRangeException, which the catch below reports.
								string polygon = GlobalState.ChartDesignTable.Rows[i]["Polygon"].ToString();
								char[] separators = { ',' };
								string[] parts = polygon.Split(separators);
								// The control points get the same offset and scale as the
								// endpoints, so the curve keeps its shape relative to (x1,y1) and
								// (x2,y2).
								controlX1 = (Convert.ToDouble(parts[0]) + DesignOffsetX) * scaleX;
								controlX2 = (Convert.ToDouble(parts[2]) + DesignOffsetX) * scaleX;
								controlY1 = (Convert.ToDouble(parts[1]) + DesignOffsetY) * scaleY;
								controlY2 = (Convert.ToDouble(parts[3]) + DesignOffsetY) * scaleY;
								DrawnPath = new Path();
								DrawnPath.Name = GlobalState.ChartDesignTable.Rows[i]["ObjectName"].ToString() + GlobalState.ChartDesignTable.Rows[i]["ObjectSeq"].ToString();
								PathFigure figure = new PathFigure();
								// The cubic Bezier curve runs from the row's scaled first endpoint
								// to its scaled second endpoint and bends toward the two control
								// points.
								figure.StartPoint = new Point(Convert.ToDouble(x1), Convert.ToDouble(y1));
								BezierSegment bezier = new BezierSegment();
								bezier.Point1 = new Point(controlX1, controlY1);
								bezier.Point2 = new Point(controlX2, controlY2);
								bezier.Point3 = new Point(Convert.ToDouble(x2), Convert.ToDouble(y2));
								figure.Segments.Add(bezier);
								PathGeometry geometry = new PathGeometry();
								geometry.Figures.Add(figure);
								DrawnPath.Stroke = GetChartBrush(GlobalState.ChartDesignTable.Rows[i]["LineColor"].ToString());
								DrawnPath.StrokeThickness = Convert.ToDouble(GlobalState.ChartDesignTable.Rows[i]["LineWidth"].ToString()) * lineScrF;
								DrawnPath.StrokeDashArray = GlobalState.GetDashArray(GlobalState.ChartDesignTable.Rows[i]["LineStyle"].ToString());
								DrawnPath.Data = geometry;
								aiti.Children.Add(DrawnPath);
							}
							else if (GlobalState.ChartDesignTable.Rows[i]["ObjectName"].ToString().StartsWith("Img-"))
							{
								ImageBrush imgBrush = new ImageBrush();
								// The image URI is built by plain concatenation of
								// ChartImageFolder and ImgName, so the folder must end with its
								// own separator. A string that is not a valid absolute URI throws
								// and aborts the rest of the drawing.
								imgBrush.ImageSource = new BitmapImage(new Uri(ChartImageFolder + GlobalState.ChartDesignTable.Rows[i]["ImgName"].ToString()));
								// The image becomes the panel background rather than a child
								// element. If several Img- rows exist, the last one processed
								// wins.
								aiti.Background = imgBrush;
							}
							else
							{
								// TXT Element
								PlotChartFromDesign5(GlobalState.ChartDesignTable.Rows[i]["ObjectName"].ToString(), designPath, x1, y1, x2, y2, populationValue);
							}
						}
						// Called once after every row is processed, using row 0's PopulationName
						// together with the populationValue passed in.
						PlotPopulation6(populationValue, GlobalState.ChartDesignTable.Rows[0]["PopulationName"].ToString());
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure while loading, parsing or drawing stops the loop at that row. Shapes
				// already added stay on the panel. The message has "PlotChart()" appended directly
				// after the exception text, with no separator.
				System.Windows.MessageBox.Show(ex.Message + "PlotChart()");
			}
		}
	}
}
