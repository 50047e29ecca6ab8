/*
 * Renders a chart layout, described row by row in a design table, onto the aiti canvas and scales
 * it to the control's inner size. DrawChart2 has GlobalState.LoadChalitDesign fill
 * GlobalState.ChalitDesignTable for the current style and type, then takes the design frame from
 * the first row. It turns each row into a WPF line, rectangle, ellipse, Bezier path or background
 * image. Rows whose ObjectName matches none of those shapes go to PlotChart3 with their scaled
 * corners, and after the loop PlotPopulationChalit2 runs with the first row's population name.
 * State is shared with the rest of the class through fields such as aisp, aisq, DesignChartWidth,
 * DesignChartHeight and the shape fields, and any exception ends drawing and is shown in a message
 * box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Data.SqlClient;
using System.Windows.Controls.Primitives;
using System.Data.SQLite;
using CityDB;
using DallaRa;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Horoscope
{
    public sealed partial class LeoChart : UserControl
    {
        #region DrawChart2
        /// <summary>
        /// Clears and redraws aiti from the design table in table order, so each row's element is
        /// added after the elements of earlier rows. signSize is only forwarded to PlotChart3 and
        /// PlotPopulationChalit2.
        /// </summary>
        private void DrawChart2(string WorkDBPath, double SetW, double SetH, double signSize)
        {
            try
            {
                // IsDirty is reset before the load and passed by reference, so after the call it
                // reflects only what LoadChalitDesign set during this load.
                IsDirty = false;
                GlobalState.LoadChalitDesign(WorkDBPath, ChartStyleNo, ChartTypeCode, ShowLabels, ref IsDirty);
                double ratioX = 1;
                double ratioY = 1;
                double strokeRatio = 1;
                // With an empty table nothing below runs: the canvas keeps its previous children
                // and background, and PlotPopulationChalit2 is not called.
                if (GlobalState.ChalitDesignTable.Rows.Count > 0)
                {
                    // Only the first row supplies the design frame. ChartX and ChartY go into aisp
                    // and aisq, and ChartW and ChartH become the size the design was drawn at.
                    aisp = Convert.ToDouble(GlobalState.ChalitDesignTable.Rows[0]["ChartX"]);
                    aisq = Convert.ToDouble(GlobalState.ChalitDesignTable.Rows[0]["ChartY"]);
                    DesignChartWidth = Convert.ToDouble(GlobalState.ChalitDesignTable.Rows[0]["ChartW"]);
                    DesignChartHeight = Convert.ToDouble(GlobalState.ChalitDesignTable.Rows[0]["ChartH"]);

                    // Each axis is scaled separately, so the layout stretches to fill InnerWidth
                    // by InnerHeight. Example: InnerWidth 400 over a design width of 500 gives
                    // ratioX 0.8, and InnerHeight 300 over 300 gives ratioY 1. A design size of
                    // zero gives an infinite ratio rather than an exception, because this is
                    // double division.
                    ratioX = InnerWidth / DesignChartWidth;
                    ratioY = InnerHeight / DesignChartHeight;
                    // Stroke widths use the smaller ratio, so lines get thinner when either axis
                    // shrinks. In the example above strokeRatio is 0.8, so a LineWidth of 2 draws
                    // 1.6 wide.
                    if (ratioX > ratioY)
                    {
                        strokeRatio = ratioY;
                    }
                    else
                    {
                        strokeRatio = ratioX;
                    }

                    // Clearing first makes each call rebuild the canvas instead of stacking a
                    // second copy. The background brush is not reset here, so an image set by an
                    // earlier call stays unless an image row replaces it.
                    aiti.Children.Clear();
                    double X1 = 0;
                    double X2 = 0;
                    double Y1 = 0;
                    double Y2 = 0;
                    double W = 0;
                    double H = 0;
                    for (int i = 0; i < GlobalState.ChalitDesignTable.Rows.Count; i++)
                    {
                        // Corners get the design offset added before scaling. Example: X1 of 10
                        // with DesignOffsetX 5 and ratioX 0.8 gives (10 + 5) * 0.8 = 12.
                        X1 = (Convert.ToDouble(GlobalState.ChalitDesignTable.Rows[i]["X1"]) + DesignOffsetX) * ratioX;
                        X2 = (Convert.ToDouble(GlobalState.ChalitDesignTable.Rows[i]["X2"]) + DesignOffsetX) * ratioX;
                        Y1 = (Convert.ToDouble(GlobalState.ChalitDesignTable.Rows[i]["Y1"]) + DesignOffsetY) * ratioY;
                        Y2 = (Convert.ToDouble(GlobalState.ChalitDesignTable.Rows[i]["Y2"]) + DesignOffsetY) * ratioY;

                        // Width and height come from the raw difference, where the offset cancels,
                        // and Math.Abs keeps them positive when a row lists its corners in reverse
                        // order. Example: X1 40, X2 10 and ratioX 0.8 give W 24.
                        W = Math.Abs(Convert.ToDouble(GlobalState.ChalitDesignTable.Rows[i]["X2"]) - Convert.ToDouble(GlobalState.ChalitDesignTable.Rows[i]["X1"])) * ratioX;
                        H = Math.Abs(Convert.ToDouble(GlobalState.ChalitDesignTable.Rows[i]["Y2"]) - Convert.ToDouble(GlobalState.ChalitDesignTable.Rows[i]["Y1"])) * ratioY;

                        // ObjectName is matched by exact, case-sensitive comparison, so lowercase
                        // line and capitalised Rect, Circle and the rest must match the table text
                        // exactly. Anything else falls through to the final branch.
                        if (GlobalState.ChalitDesignTable.Rows[i]["ObjectName"].ToString() == "line")
                        {
                            LineShape = new Line();
                            // The element name joins ObjectName and ObjectSeq; for example, line
                            // and 3 give line3.
                            LineShape.Name = GlobalState.ChalitDesignTable.Rows[i]["ObjectName"].ToString() + GlobalState.ChalitDesignTable.Rows[i]["ObjectSeq"].ToString();
                            LineShape.Stroke = GetChartBrush(GlobalState.ChalitDesignTable.Rows[i]["LineColor"].ToString());
                            LineShape.StrokeThickness = Convert.ToDouble(GlobalState.ChalitDesignTable.Rows[i]["LineWidth"].ToString()) * strokeRatio;
                            LineShape.StrokeDashArray = GlobalState.GetDashArray(GlobalState.ChalitDesignTable.Rows[i]["LineStyle"].ToString());
                            // A line uses both scaled endpoints directly, so unlike the shapes
                            // below it needs no left or top placement on the canvas.
                            LineShape.X1 = X1;
                            LineShape.Y1 = Y1;
                            LineShape.X2 = X2;
                            LineShape.Y2 = Y2;
                            aiti.Children.Add(LineShape);
                        }
                        else if (GlobalState.ChalitDesignTable.Rows[i]["ObjectName"].ToString() == "Rect")
                        {
                            DrawnRectangle = new Rectangle();
                            DrawnRectangle.Name = GlobalState.ChalitDesignTable.Rows[i]["ObjectName"].ToString() + GlobalState.ChalitDesignTable.Rows[i]["ObjectSeq"].ToString();
                            // Canvas position is the smaller value of each corner pair. Together
                            // with the Math.Abs sizes, this places the rectangle the same way
                            // whichever corner the row lists first.
                            if (X1 < X2) { Canvas.SetLeft(DrawnRectangle, X1); } else { Canvas.SetLeft(DrawnRectangle, X2); }
                            if (Y1 < Y2) { Canvas.SetTop(DrawnRectangle, Y1); } else { Canvas.SetTop(DrawnRectangle, Y2); }
                            DrawnRectangle.Stroke = GetChartBrush(GlobalState.ChalitDesignTable.Rows[i]["LineColor"].ToString());
                            DrawnRectangle.StrokeThickness = Convert.ToDouble(GlobalState.ChalitDesignTable.Rows[i]["LineWidth"].ToString()) * strokeRatio;
                            DrawnRectangle.StrokeDashArray = GlobalState.GetDashArray(GlobalState.ChalitDesignTable.Rows[i]["LineStyle"].ToString());
                            DrawnRectangle.Width = W;
                            DrawnRectangle.Height = H;
                            aiti.Children.Add(DrawnRectangle);
                        }
                        else if (GlobalState.ChalitDesignTable.Rows[i]["ObjectName"].ToString() == "FRect")
                        {
                            DrawnRectangle = new Rectangle();
                            DrawnRectangle.Name = GlobalState.ChalitDesignTable.Rows[i]["ObjectName"].ToString() + GlobalState.ChalitDesignTable.Rows[i]["ObjectSeq"].ToString();
                            // Filled variants paint Fill and Stroke from the same LineColor, so
                            // the outline matches the inside; otherwise they are set up like the
                            // outlined shape.
                            DrawnRectangle.Fill = GetChartBrush(GlobalState.ChalitDesignTable.Rows[i]["LineColor"].ToString());
                            if (X1 < X2) { Canvas.SetLeft(DrawnRectangle, X1); } else { Canvas.SetLeft(DrawnRectangle, X2); }
                            if (Y1 < Y2) { Canvas.SetTop(DrawnRectangle, Y1); } else { Canvas.SetTop(DrawnRectangle, Y2); }
                            DrawnRectangle.Stroke = GetChartBrush(GlobalState.ChalitDesignTable.Rows[i]["LineColor"].ToString());
                            DrawnRectangle.StrokeThickness = Convert.ToDouble(GlobalState.ChalitDesignTable.Rows[i]["LineWidth"].ToString()) * strokeRatio;
                            DrawnRectangle.StrokeDashArray = GlobalState.GetDashArray(GlobalState.ChalitDesignTable.Rows[i]["LineStyle"].ToString());
                            DrawnRectangle.Width = W;
                            DrawnRectangle.Height = H;
                            aiti.Children.Add(DrawnRectangle);
                        }
                        else if (GlobalState.ChalitDesignTable.Rows[i]["ObjectName"].ToString() == "Circle")
                        {
                            DrawnEllipse = new Ellipse();
                            DrawnEllipse.Name = GlobalState.ChalitDesignTable.Rows[i]["ObjectName"].ToString() + GlobalState.ChalitDesignTable.Rows[i]["ObjectSeq"].ToString();
                            if (X1 < X2) { Canvas.SetLeft(DrawnEllipse, X1); } else { Canvas.SetLeft(DrawnEllipse, X2); }
                            if (Y1 < Y2) { Canvas.SetTop(DrawnEllipse, Y1); } else { Canvas.SetTop(DrawnEllipse, Y2); }
                            DrawnEllipse.Stroke = GetChartBrush(GlobalState.ChalitDesignTable.Rows[i]["LineColor"].ToString());
                            DrawnEllipse.StrokeThickness = Convert.ToDouble(GlobalState.ChalitDesignTable.Rows[i]["LineWidth"].ToString()) * strokeRatio;
                            DrawnEllipse.StrokeDashArray = GlobalState.GetDashArray(GlobalState.ChalitDesignTable.Rows[i]["LineStyle"].ToString());
                            // Circle and FCircle set both width and height to W. The diameter
                            // therefore comes from the horizontal extent scaled by ratioX, and Y2
                            // only helps pick the top edge. Example: W 24 draws a 24 by 24 circle
                            // even when ratioY differs from ratioX.
                            DrawnEllipse.Width = W;
                            DrawnEllipse.Height = W;
                            aiti.Children.Add(DrawnEllipse);
                        }
                        else if (GlobalState.ChalitDesignTable.Rows[i]["ObjectName"].ToString() == "FCircle")
                        {
                            DrawnEllipse = new Ellipse();
                            DrawnEllipse.Name = GlobalState.ChalitDesignTable.Rows[i]["ObjectName"].ToString() + GlobalState.ChalitDesignTable.Rows[i]["ObjectSeq"].ToString();
                            DrawnEllipse.Fill = GetChartBrush(GlobalState.ChalitDesignTable.Rows[i]["LineColor"].ToString());
                            if (X1 < X2) { Canvas.SetLeft(DrawnEllipse, X1); } else { Canvas.SetLeft(DrawnEllipse, X2); }
                            if (Y1 < Y2) { Canvas.SetTop(DrawnEllipse, Y1); } else { Canvas.SetTop(DrawnEllipse, Y2); }
                            DrawnEllipse.Stroke = GetChartBrush(GlobalState.ChalitDesignTable.Rows[i]["LineColor"].ToString());
                            DrawnEllipse.StrokeThickness = Convert.ToDouble(GlobalState.ChalitDesignTable.Rows[i]["LineWidth"].ToString()) * strokeRatio;
                            DrawnEllipse.StrokeDashArray = GlobalState.GetDashArray(GlobalState.ChalitDesignTable.Rows[i]["LineStyle"].ToString());
                            DrawnEllipse.Width = W;
                            DrawnEllipse.Height = W;
                            aiti.Children.Add(DrawnEllipse);
                        }
                        else if (GlobalState.ChalitDesignTable.Rows[i]["ObjectName"].ToString() == "Oval")
                        {
                            DrawnEllipse = new Ellipse();
                            DrawnEllipse.Name = GlobalState.ChalitDesignTable.Rows[i]["ObjectName"].ToString() + GlobalState.ChalitDesignTable.Rows[i]["ObjectSeq"].ToString();
                            if (X1 < X2) { Canvas.SetLeft(DrawnEllipse, X1); } else { Canvas.SetLeft(DrawnEllipse, X2); }
                            if (Y1 < Y2) { Canvas.SetTop(DrawnEllipse, Y1); } else { Canvas.SetTop(DrawnEllipse, Y2); }
                            DrawnEllipse.Stroke = GetChartBrush(GlobalState.ChalitDesignTable.Rows[i]["LineColor"].ToString());
                            DrawnEllipse.StrokeThickness = Convert.ToDouble(GlobalState.ChalitDesignTable.Rows[i]["LineWidth"].ToString()) * strokeRatio;
                            DrawnEllipse.StrokeDashArray = GlobalState.GetDashArray(GlobalState.ChalitDesignTable.Rows[i]["LineStyle"].ToString());
                            // Oval and FOval use W and H separately, so their shape follows both
                            // axis ratios.
                            DrawnEllipse.Width = W;
                            DrawnEllipse.Height = H;
                            aiti.Children.Add(DrawnEllipse);
                        }
                        else if (GlobalState.ChalitDesignTable.Rows[i]["ObjectName"].ToString() == "FOval")
                        {
                            DrawnEllipse = new Ellipse();
                            DrawnEllipse.Name = GlobalState.ChalitDesignTable.Rows[i]["ObjectName"].ToString() + GlobalState.ChalitDesignTable.Rows[i]["ObjectSeq"].ToString();
                            DrawnEllipse.Fill = GetChartBrush(GlobalState.ChalitDesignTable.Rows[i]["LineColor"].ToString());
                            if (X1 < X2) { Canvas.SetLeft(DrawnEllipse, X1); } else { Canvas.SetLeft(DrawnEllipse, X2); }
                            if (Y1 < Y2) { Canvas.SetTop(DrawnEllipse, Y1); } else { Canvas.SetTop(DrawnEllipse, Y2); }
                            DrawnEllipse.Stroke = GetChartBrush(GlobalState.ChalitDesignTable.Rows[i]["LineColor"].ToString());
                            DrawnEllipse.StrokeThickness = Convert.ToDouble(GlobalState.ChalitDesignTable.Rows[i]["LineWidth"].ToString()) * strokeRatio;
                            DrawnEllipse.StrokeDashArray = GlobalState.GetDashArray(GlobalState.ChalitDesignTable.Rows[i]["LineStyle"].ToString());
                            DrawnEllipse.Width = W;
                            DrawnEllipse.Height = H;
                            aiti.Children.Add(DrawnEllipse);
                        }
                        else if (GlobalState.ChalitDesignTable.Rows[i]["ObjectName"].ToString() == "Poly")
                        {
                            double tx;
                            double ty;
                            double bx;
                            double by;
                            tx = 0; ty = 0; bx = 0; by = 0;
                            // Polygon must hold at least four comma-separated numbers, each parsed
                            // with the current culture. Fewer raises an index exception, which the
                            // catch below turns into a message box, and that ends drawing for this
                            // call.
                            string[] spoints = GlobalState.ChalitDesignTable.Rows[i]["Polygon"].ToString().Split(',');

                            // Items 0 and 1 form the first control point and items 2 and 3 the
                            // second. X values take the X offset and ratioX, and Y values take the
                            // Y offset and ratioY. ty holds the second point's X and bx its Y, as
                            // Point1 and Point2 use them below.
                            tx = (Convert.ToDouble(spoints[0]) + DesignOffsetX) * ratioX;
                            ty = (Convert.ToDouble(spoints[2]) + DesignOffsetX) * ratioX;
                            by = (Convert.ToDouble(spoints[1]) + DesignOffsetY) * ratioY;
                            bx = (Convert.ToDouble(spoints[3]) + DesignOffsetY) * ratioY;

                            DrawnPath = new Path();
                            DrawnPath.Name = GlobalState.ChalitDesignTable.Rows[i]["ObjectName"].ToString() + GlobalState.ChalitDesignTable.Rows[i]["ObjectSeq"].ToString();

                            // The curve is a single cubic Bezier segment. It runs from the scaled
                            // first corner to the scaled second corner and is bent by the two
                            // control points computed above.
                            PathFigure pf = new PathFigure();
                            pf.StartPoint = new Point(Convert.ToDouble(X1), Convert.ToDouble(Y1));

                            BezierSegment bz = new BezierSegment();
                            bz.Point1 = new Point(tx, by);
                            bz.Point2 = new Point(ty, bx);
                            bz.Point3 = new Point(Convert.ToDouble(X2), Convert.ToDouble(Y2));
                            pf.Segments.Add(bz);

                            PathGeometry myPathGeometry = new PathGeometry();
                            myPathGeometry.Figures.Add(pf);

                            DrawnPath.Stroke = GetChartBrush(GlobalState.ChalitDesignTable.Rows[i]["LineColor"].ToString());
                            DrawnPath.StrokeThickness = Convert.ToDouble(GlobalState.ChalitDesignTable.Rows[i]["LineWidth"].ToString()) * strokeRatio;
                            DrawnPath.StrokeDashArray = GlobalState.GetDashArray(GlobalState.ChalitDesignTable.Rows[i]["LineStyle"].ToString());
                            DrawnPath.Data = myPathGeometry;
                            aiti.Children.Add(DrawnPath);
                        }
                        else if (GlobalState.ChalitDesignTable.Rows[i]["ObjectName"].ToString().StartsWith("Img-"))
                        {
                            // new Uri throws UriFormatException when the combined text is not an
                            // absolute URI, so ChartImageFolder must make it absolute; otherwise
                            // the catch below ends drawing.
                            ImageBrush myBrush1 = new ImageBrush();
                            // An image row replaces the canvas background instead of adding a
                            // child. If several image rows exist, the last one read wins. The
                            // image path is ChartImageFolder followed directly by ImgName, with nothing
                            // inserted between them.
                            myBrush1.ImageSource = new BitmapImage(new Uri(ChartImageFolder + GlobalState.ChalitDesignTable.Rows[i]["ImgName"].ToString()));
                            aiti.Background = myBrush1;
                        }
                        else
                        {
                            // Any other ObjectName is passed unchanged to PlotChart3 with the
                            // scaled corners and signSize. W and H are not passed, so that method
                            // sees only the corner points.
                            PlotChart3(GlobalState.ChalitDesignTable.Rows[i]["ObjectName"].ToString(), WorkDBPath, X1, Y1, X2, Y2, signSize);
                        }
                    }

                    // Runs once after every row is handled, and only when the table has rows. It
                    // takes PopulationName from the first row alone.
                    PlotPopulationChalit2(signSize, GlobalState.ChalitDesignTable.Rows[0]["PopulationName"].ToString());
                }
            }
            catch (Exception err)
            {
                // An exception from any row stops the loop. Shapes added before it stay on the
                // canvas, while later rows and the population step are skipped. The message is the
                // exception text followed directly by a fixed label.
                System.Windows.MessageBox.Show(err.Message + "PlotChartChalit()");
            }
        }
        #endregion
    }
}
