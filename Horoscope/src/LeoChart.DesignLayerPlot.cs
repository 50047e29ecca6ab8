/*
 * Builds one chart layer as a child Canvas from the rows of a design table, then hands the same
 * geometry to the population plot. PlotChartFromDesign3 has GlobalState load the design tables and
 * derives one scale factor per axis from the first cusp-design row. It then walks CuspDesignTable
 * in row order, turning each ObjectName into a WPF shape (line, outlined or filled rectangle,
 * circle, oval, cubic Bezier path) or an image background. The finished canvas goes into aiti, and
 * PlotPopulationForDesign2 gets the same scales, origin and size so it can draw in the same space.
 * Any exception ends the method with a message box.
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
        /// p2 and p3 only select the design to load, and are passed to LoadDesignTables with p3
        /// first. p1 and dborder are only forwarded to PlotPopulationForDesign2. canv_tp_x and
        /// canv_tp_y place the new canvas, and op_canv_w and op_canv_h both size it and set the
        /// scale.
        /// </summary>
        private void PlotChartFromDesign3(byte p1, string p2, string p3, double canv_tp_x, double canv_tp_y,
            double op_canv_w, double op_canv_h, double dborder)
        {
            try
            {
                // A fresh canvas is built on every call and added to aiti at the end, so each call
                // stacks one more layer instead of replacing an earlier one.
                Canvas canv = new Canvas();
                // This background is set before the rows are read, so an "Img-" row later in the
                // table replaces it, because that branch assigns canv.Background as well.
                if (UseAltTheme)
                {
                    canv.Background = new SolidColorBrush(GlobalState.Palette.ThemeColor32);
                }
                // This must run before any read of CuspDesignTable, since every later step,
                // including the population name at the end, comes from the rows this call loads.
                GlobalState.LoadDesignTables(p3, p2, ChartStyleNo, ChartTypeCode);
                double widthScale, heightScale;
                // Both scales start at 1 so they have a value when the table is empty. In that
                // case the loop below draws nothing and Rows[0] at the end throws, which the catch
                // reports.
                widthScale = 1;
                heightScale = 1;
                if (GlobalState.CuspDesignTable.Rows.Count > 0)
                {
                    // Design coordinates are stored for a ChartW by ChartH chart. Each axis is
                    // scaled on its own, so a 300x300 design drawn at 600x450 gives widthScale = 2 and
                    // heightScale = 1.5, and X1 = 50 lands at 100.
                    widthScale = op_canv_w / Convert.ToDouble(GlobalState.CuspDesignTable.Rows[0]["ChartW"]);
                    heightScale = op_canv_h / Convert.ToDouble(GlobalState.CuspDesignTable.Rows[0]["ChartH"]);
                }
                // The size is made positive here, but the scales above keep the sign of the
                // requested size. A negative width therefore mirrors every X coordinate while the
                // canvas itself still has a positive width.
                canv.Width = Math.Abs(op_canv_w);
                canv.Height = Math.Abs(op_canv_h);
                Canvas.SetTop(canv, canv_tp_y);
                Canvas.SetLeft(canv, canv_tp_x);

                // These hold the scaled corners of the current row and are overwritten on every
                // pass. Rows are drawn in table order, so a later shape paints over an earlier
                // one.
                double dx1 = 0, dx2 = 0, dy1 = 0, dy2 = 0;
                int di = 0;
                while (GlobalState.CuspDesignTable.Rows.Count > 0 && di < GlobalState.CuspDesignTable.Rows.Count)
                {
                    // Convert.ToInt32 rounds a fractional stored value to a whole design unit
                    // before the scale is applied. For example, 50 with widthScale 2 gives 100.
                    dx1 = Convert.ToInt32(GlobalState.CuspDesignTable.Rows[di]["X1"]) * widthScale;
                    dx2 = (Convert.ToInt32(GlobalState.CuspDesignTable.Rows[di]["X2"])) * widthScale;
                    dy1 = Convert.ToInt32(GlobalState.CuspDesignTable.Rows[di]["Y1"]) * heightScale;
                    dy2 = (Convert.ToInt32(GlobalState.CuspDesignTable.Rows[di]["Y2"])) * heightScale;

                    //line
                    if (GlobalState.CuspDesignTable.Rows[di]["ObjectName"].ToString() == "line")
                    {
                        // LineShape, DrawnRectangle, DrawnEllipse and DrawnPath are fields. Each new row overwrites them,
                        // so after the loop they refer only to the last shape of each kind.
                        LineShape = new Line();
                        // The element name joins ObjectName and ObjectSeq, so "line" with sequence
                        // 3 becomes "line3". The result must be a valid WPF element name, or
                        // assigning Name throws.
                        LineShape.Name = GlobalState.CuspDesignTable.Rows[di]["ObjectName"].ToString() + GlobalState.CuspDesignTable.Rows[di]["ObjectSeq"].ToString();
                        // For every shape except "Poly", the Polygon column is read as a rotation
                        // angle in degrees. Because it is a LayoutTransform, the rotation also
                        // changes the size the element takes in layout.
                        LineShape.LayoutTransform = new RotateTransform(Convert.ToDouble(GlobalState.CuspDesignTable.Rows[di]["Polygon"]));
                        // The colour text is turned into a brush by GetChartBrush, and the
                        // LineStyle text into a dash pattern by GetDashArray, the same way for
                        // every stroked shape below.
                        LineShape.Stroke = GetChartBrush(GlobalState.CuspDesignTable.Rows[di]["LineColor"].ToString());
                        LineShape.StrokeThickness = Convert.ToDouble(GlobalState.CuspDesignTable.Rows[di]["LineWidth"].ToString());
                        LineShape.StrokeDashArray = GlobalState.GetDashArray(GlobalState.CuspDesignTable.Rows[di]["LineStyle"].ToString());
                        // A Line stores both endpoints in canvas coordinates, so unlike the other
                        // shapes it needs no Canvas.SetLeft or SetTop.
                        LineShape.X1 = dx1;
                        LineShape.Y1 = dy1;
                        LineShape.X2 = dx2;
                        LineShape.Y2 = dy2;
                        canv.Children.Add(LineShape);
                    }
                    //Rect
                    else if (GlobalState.CuspDesignTable.Rows[di]["ObjectName"].ToString() == "Rect")
                    {
                        DrawnRectangle = new Rectangle();
                        DrawnRectangle.Name = GlobalState.CuspDesignTable.Rows[di]["ObjectName"].ToString() + GlobalState.CuspDesignTable.Rows[di]["ObjectSeq"].ToString();
                        // The smaller X and Y become the top-left corner, so the two corners may
                        // be stored in any order. X1 = 200 and X2 = 80 give left 80 and width 120.
                        if (dx1 < dx2)
                            Canvas.SetLeft(DrawnRectangle, dx1);
                        else
                            Canvas.SetLeft(DrawnRectangle, dx2);
                        if (dy1 < dy2)
                            Canvas.SetTop(DrawnRectangle, dy1);
                        else
                            Canvas.SetTop(DrawnRectangle, dy2);
                        DrawnRectangle.LayoutTransform = new RotateTransform(Convert.ToDouble(GlobalState.CuspDesignTable.Rows[di]["Polygon"]));
                        DrawnRectangle.Stroke = GetChartBrush(GlobalState.CuspDesignTable.Rows[di]["LineColor"].ToString());
                        DrawnRectangle.StrokeThickness = Convert.ToDouble(GlobalState.CuspDesignTable.Rows[di]["LineWidth"].ToString());
                        DrawnRectangle.StrokeDashArray = GlobalState.GetDashArray(GlobalState.CuspDesignTable.Rows[di]["LineStyle"].ToString());
                        DrawnRectangle.Width = Math.Abs((dx2 - dx1));
                        DrawnRectangle.Height = Math.Abs((dy2 - dy1));
                        canv.Children.Add(DrawnRectangle);
                    }
                    //FRect
                    else if (GlobalState.CuspDesignTable.Rows[di]["ObjectName"].ToString() == "FRect")
                    {
                        DrawnRectangle = new Rectangle();
                        DrawnRectangle.Name = GlobalState.CuspDesignTable.Rows[di]["ObjectName"].ToString() + GlobalState.CuspDesignTable.Rows[di]["ObjectSeq"].ToString();
                        // Fill and Stroke both take LineColor, so a filled rectangle's outline has
                        // the same colour as its interior.
                        DrawnRectangle.Fill = GetChartBrush(GlobalState.CuspDesignTable.Rows[di]["LineColor"].ToString());
                        if (dx1 < dx2)
                            Canvas.SetLeft(DrawnRectangle, dx1);
                        else
                            Canvas.SetLeft(DrawnRectangle, dx2);
                        if (dy1 < dy2)
                            Canvas.SetTop(DrawnRectangle, dy1);
                        else
                            Canvas.SetTop(DrawnRectangle, dy2);
                        DrawnRectangle.LayoutTransform = new RotateTransform(Convert.ToDouble(GlobalState.CuspDesignTable.Rows[di]["Polygon"]));
                        DrawnRectangle.Stroke = GetChartBrush(GlobalState.CuspDesignTable.Rows[di]["LineColor"].ToString());
                        DrawnRectangle.StrokeThickness = Convert.ToDouble(GlobalState.CuspDesignTable.Rows[di]["LineWidth"].ToString());
                        DrawnRectangle.StrokeDashArray = GlobalState.GetDashArray(GlobalState.CuspDesignTable.Rows[di]["LineStyle"].ToString());
                        DrawnRectangle.Width = Math.Abs((dx2 - dx1));
                        DrawnRectangle.Height = Math.Abs((dy2 - dy1));
                        canv.Children.Add(DrawnRectangle);
                    }
                    //Circle
                    else if (GlobalState.CuspDesignTable.Rows[di]["ObjectName"].ToString() == "Circle")
                    {
                        // A "Circle" is placed at the smaller X and Y of the two corners, like the
                        // rectangles.
                        DrawnEllipse = new Ellipse();
                        DrawnEllipse.Name = GlobalState.CuspDesignTable.Rows[di]["ObjectName"].ToString() + GlobalState.CuspDesignTable.Rows[di]["ObjectSeq"].ToString();
                        if (dx1 < dx2)
                            Canvas.SetLeft(DrawnEllipse, dx1);
                        else
                            Canvas.SetLeft(DrawnEllipse, dx2);
                        if (dy1 < dy2)
                            Canvas.SetTop(DrawnEllipse, dy1);
                        else
                            Canvas.SetTop(DrawnEllipse, dy2);
                        DrawnEllipse.LayoutTransform = new RotateTransform(Convert.ToDouble(GlobalState.CuspDesignTable.Rows[di]["Polygon"]));
                        DrawnEllipse.Stroke = GetChartBrush(GlobalState.CuspDesignTable.Rows[di]["LineColor"].ToString());
                        DrawnEllipse.StrokeThickness = Convert.ToDouble(GlobalState.CuspDesignTable.Rows[di]["LineWidth"].ToString());
                        DrawnEllipse.StrokeDashArray = GlobalState.GetDashArray(GlobalState.CuspDesignTable.Rows[di]["LineStyle"].ToString());
                        DrawnEllipse.Width = Math.Abs((dx2 - dx1));
                        // The height is taken from the X span as well, so the shape is always
                        // round. With widthScale 2, X1 = 10 and X2 = 60 give a 100 by 100 circle
                        // whatever Y2 and heightScale are, and the Y values only set its top edge.
                        DrawnEllipse.Height = Math.Abs((dx2 - dx1));
                        canv.Children.Add(DrawnEllipse);
                    }
                    //FCircle
                    else if (GlobalState.CuspDesignTable.Rows[di]["ObjectName"].ToString() == "FCircle")
                    {
                        DrawnEllipse = new Ellipse();
                        DrawnEllipse.Name = GlobalState.CuspDesignTable.Rows[di]["ObjectName"].ToString() + GlobalState.CuspDesignTable.Rows[di]["ObjectSeq"].ToString();
                        // "FCircle" matches "Circle" in placement and round sizing, and adds a
                        // fill in LineColor.
                        DrawnEllipse.Fill = GetChartBrush(GlobalState.CuspDesignTable.Rows[di]["LineColor"].ToString());
                        if (dx1 < dx2)
                            Canvas.SetLeft(DrawnEllipse, dx1);
                        else
                            Canvas.SetLeft(DrawnEllipse, dx2);
                        if (dy1 < dy2)
                            Canvas.SetTop(DrawnEllipse, dy1);
                        else
                            Canvas.SetTop(DrawnEllipse, dy2);
                        DrawnEllipse.LayoutTransform = new RotateTransform(Convert.ToDouble(GlobalState.CuspDesignTable.Rows[di]["Polygon"]));
                        DrawnEllipse.Stroke = GetChartBrush(GlobalState.CuspDesignTable.Rows[di]["LineColor"].ToString());
                        DrawnEllipse.StrokeThickness = Convert.ToDouble(GlobalState.CuspDesignTable.Rows[di]["LineWidth"].ToString());
                        DrawnEllipse.StrokeDashArray = GlobalState.GetDashArray(GlobalState.CuspDesignTable.Rows[di]["LineStyle"].ToString());
                        DrawnEllipse.Width = Math.Abs((dx2 - dx1));
                        DrawnEllipse.Height = Math.Abs((dx2 - dx1));
                        canv.Children.Add(DrawnEllipse);
                    }
                    //Oval
                    else if (GlobalState.CuspDesignTable.Rows[di]["ObjectName"].ToString() == "Oval")
                    {
                        // An "Oval" uses both spans, so it fills its bounding box and is stretched
                        // by uneven scales. A 300x300 design drawn at 600x450 turns a 50 by 50
                        // oval into 100 by 75.
                        DrawnEllipse = new Ellipse();
                        DrawnEllipse.Name = GlobalState.CuspDesignTable.Rows[di]["ObjectName"].ToString() + GlobalState.CuspDesignTable.Rows[di]["ObjectSeq"].ToString();
                        if (dx1 < dx2)
                            Canvas.SetLeft(DrawnEllipse, dx1);
                        else
                            Canvas.SetLeft(DrawnEllipse, dx2);
                        if (dy1 < dy2)
                            Canvas.SetTop(DrawnEllipse, dy1);
                        else
                            Canvas.SetTop(DrawnEllipse, dy2);
                        DrawnEllipse.LayoutTransform = new RotateTransform(Convert.ToDouble(GlobalState.CuspDesignTable.Rows[di]["Polygon"]));
                        DrawnEllipse.Stroke = GetChartBrush(GlobalState.CuspDesignTable.Rows[di]["LineColor"].ToString());
                        DrawnEllipse.StrokeThickness = Convert.ToDouble(GlobalState.CuspDesignTable.Rows[di]["LineWidth"].ToString());
                        DrawnEllipse.StrokeDashArray = GlobalState.GetDashArray(GlobalState.CuspDesignTable.Rows[di]["LineStyle"].ToString());
                        DrawnEllipse.Width = Math.Abs((dx2 - dx1));
                        DrawnEllipse.Height = Math.Abs((dy2 - dy1));
                        canv.Children.Add(DrawnEllipse);
                    }
                    //FOval
                    else if (GlobalState.CuspDesignTable.Rows[di]["ObjectName"].ToString() == "FOval")
                    {
                        // "FOval" is an "Oval" with a fill in LineColor.
                        DrawnEllipse = new Ellipse();
                        DrawnEllipse.Name = GlobalState.CuspDesignTable.Rows[di]["ObjectName"].ToString() + GlobalState.CuspDesignTable.Rows[di]["ObjectSeq"].ToString();
                        DrawnEllipse.Fill = GetChartBrush(GlobalState.CuspDesignTable.Rows[di]["LineColor"].ToString());
                        if (dx1 < dx2)
                            Canvas.SetLeft(DrawnEllipse, dx1);
                        else
                            Canvas.SetLeft(DrawnEllipse, dx2);
                        if (dy1 < dy2)
                            Canvas.SetTop(DrawnEllipse, dy1);
                        else
                            Canvas.SetTop(DrawnEllipse, dy2);
                        DrawnEllipse.LayoutTransform = new RotateTransform(Convert.ToDouble(GlobalState.CuspDesignTable.Rows[di]["Polygon"]));
                        DrawnEllipse.Stroke = GetChartBrush(GlobalState.CuspDesignTable.Rows[di]["LineColor"].ToString());
                        DrawnEllipse.StrokeThickness = Convert.ToDouble(GlobalState.CuspDesignTable.Rows[di]["LineWidth"].ToString());
                        DrawnEllipse.StrokeDashArray = GlobalState.GetDashArray(GlobalState.CuspDesignTable.Rows[di]["LineStyle"].ToString());
                        DrawnEllipse.Width = Math.Abs((dx2 - dx1));
                        DrawnEllipse.Height = Math.Abs((dy2 - dy1));
                        canv.Children.Add(DrawnEllipse);
                    }
                    //Path
                    else if (GlobalState.CuspDesignTable.Rows[di]["ObjectName"].ToString() == "Poly")
                    {
                        // For "Poly" rows, the Polygon column holds four comma-separated numbers
                        // instead of an angle: indexes 0 and 1 are the first control point, and 2
                        // and 3 the second. Fewer than four parts throws IndexOutOfRangeException,
                        // which the catch reports.
                        string[] array = GlobalState.CuspDesignTable.Rows[di]["Polygon"].ToString().Split(',');
                        double cx1 = Convert.ToDouble(array[0]) * widthScale;
                        double cx2 = Convert.ToDouble(array[2]) * widthScale;
                        double cy1 = Convert.ToDouble(array[1]) * heightScale;
                        double cy2 = Convert.ToDouble(array[3]) * heightScale;

                        DrawnPath = new Path();
                        DrawnPath.Name = GlobalState.CuspDesignTable.Rows[di]["ObjectName"].ToString() + GlobalState.CuspDesignTable.Rows[di]["ObjectSeq"].ToString();
                        PathFigure pathFigure = new PathFigure();
                        // The curve starts at the scaled X1, Y1 and ends at X2, Y2, so a "Poly"
                        // row uses the corner columns as endpoints rather than as a bounding box.
                        pathFigure.StartPoint = new Point(Convert.ToDouble(dx1), Convert.ToDouble(dy1));
                        BezierSegment bezierSegment = new BezierSegment();
                        bezierSegment.Point1 = new Point(cx1, cy1);
                        bezierSegment.Point2 = new Point(cx2, cy2);
                        bezierSegment.Point3 = new Point(Convert.ToDouble(dx2), Convert.ToDouble(dy2));
                        pathFigure.Segments.Add(bezierSegment);
                        PathGeometry pathGeometry = new PathGeometry();
                        pathGeometry.Figures.Add(pathFigure);
                        DrawnPath.Stroke = GetChartBrush(GlobalState.CuspDesignTable.Rows[di]["LineColor"].ToString());
                        DrawnPath.StrokeThickness = Convert.ToDouble(GlobalState.CuspDesignTable.Rows[di]["LineWidth"].ToString());
                        DrawnPath.StrokeDashArray = GlobalState.GetDashArray(GlobalState.CuspDesignTable.Rows[di]["LineStyle"].ToString());
                        // A path gets no RotateTransform, since its Polygon column already holds
                        // the control points. It also gets no Canvas.SetLeft or SetTop, because
                        // its geometry is in canvas coordinates.
                        DrawnPath.Data = pathGeometry;
                        canv.Children.Add(DrawnPath);
                    }
                    //background-picture
                    else if (GlobalState.CuspDesignTable.Rows[di]["ObjectName"].ToString().StartsWith("Img-"))
                    {
                        // An "Img-" row uses only ImgName, and its scaled coordinates are ignored.
                        // An ImageBrush stretches to fill by default, so the picture is scaled to
                        // the whole canvas, and a later "Img-" row replaces an earlier one.
                        ImageBrush myBrush = new ImageBrush();
                        // The folder and file name are joined as plain text. The one-argument Uri
                        // constructor rejects a relative string, so the joined text must form an
                        // absolute URI.
                        myBrush.ImageSource = new BitmapImage(new Uri(ChartImageFolder + GlobalState.CuspDesignTable.Rows[di]["ImgName"].ToString()));
                        canv.Background = myBrush;
                    }
                    // A row whose ObjectName matches none of these checks reaches here without
                    // drawing anything. The checks are case-sensitive, so "Line" or "rect" would
                    // be skipped.
                    di++;
                }
                // The canvas joins aiti only after every row is built, so a failure inside the
                // loop leaves no partial layer behind.
                aiti.Children.Add(canv);
                // The population name comes only from the first row. The same scales, origin, size
                // and border are forwarded so the population layer lines up with the shapes drawn
                // here.
                PlotPopulationForDesign2(p1, widthScale, heightScale, GlobalState.CuspDesignTable.Rows[0]["PopulationName"].ToString(), canv_tp_x, canv_tp_y,
                    op_canv_w,
                    op_canv_h,
                    dborder);
            }
            catch (Exception ex)
            {
                // The message box is the only report of the failure. If the exception came from
                // PlotPopulationForDesign2, the canvas added just before that call stays in aiti.
                System.Windows.MessageBox.Show(ex.Message + "PlotChartFromDesign_KP()");
                return;
            }
        }
    }
}
