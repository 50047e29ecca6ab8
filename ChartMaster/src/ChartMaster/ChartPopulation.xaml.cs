/*
 * Draws a saved chart design onto ChartCanvas, one shape per row of the ChartDesign table. The
 * chart style and design name are set through their setters, and RenderChart then uses them as
 * LIKE filters in a query run through DBModule. For each row, RenderChart reads the row's
 * coordinates and ObjectName and builds the matching WPF Line, Rectangle, Ellipse or Bezier Path.
 * It styles each shape with a brush from GetColorBrush and the stroke helpers on ButtonColors,
 * then adds it to the canvas. Rows whose name starts with "Img-" instead set the canvas background
 * to an image loaded from ImageBaseUrl.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

using System.Data;
using System.Data.SQLite;
using System.Data.SqlClient;

using DallaRa;

namespace ChartMaster
{
    public sealed partial class ChartPopulation : UserControl
    {
        bool isInitialized = false;

        DataTable designTable = null;
        DataTable houseTable = null;

        int minX = 0;
        int minY = 0;
        int maxX = 0;
        int maxY = 0;

        Rectangle lastRectangle = null;
        Line lastLine = null;
        Ellipse ellipseShape = null;
        string currentBlockName = "";
        Path lastPath = null;
        /// <summary>
        /// Raw text of the Polygon column for the latest "Poly" row, and "" after any other shape
        /// row, so after RenderChart it reflects the last shape drawn.
        /// </summary>
        string polygonPoints = null;
        /// <summary>
        /// Brush that RenderChart reuses for "Img-" rows: it receives the loaded bitmap as its
        /// ImageSource and is then set as the canvas background.
        /// </summary>
        ImageBrush backgroundBrush = null;
        /// <summary>
        /// Prefix joined directly to the image file name of an "Img-" row, so the joined text must
        /// form an absolute URI for the Uri constructor to accept it.
        /// </summary>
        public string ImageBaseUrl = null;
        /// <summary>
        /// LIKE pattern matched against the chartStyle column when RenderChart queries the design
        /// rows.
        /// </summary>
        string chartStyle = null;
        /// <summary>
        /// LIKE pattern matched against the DesignName column; together with chartStyle it selects
        /// which rows RenderChart draws.
        /// </summary>
        string designName = null;
        public string DefaultDesign = null;
        int pointX = 0;
        int activePageNumber = 0;
        Point dragPoint;
        TextBlock activeBlock = null;
        int selectedRowIndex = 0;

        string defaultAlign = null;
        FontFamily fontFamily = null;
        byte languageCode = 8;
        bool isLoadingDesign = false;
        bool isDragging = false;
        bool isAlignToggled = false;
        int alignMode = 0;
        int anchorX = 0;
        int anchorY = 0;
        int anchorWidth = 0;
        int anchorHeight = 0;
        int pageSize = 0;
        int pointerY = 0;
        string anchorAlign = null;
        byte pendingChanges = 0;
        bool applyToAll = false;
        bool isGenerating = false;
        bool ignorePopulation = true;
        bool ignoreHouseNo = false;

        bool isBusy = false;

        public string GetChartStyle() { 
            return chartStyle;
        }

        /// <summary>
        /// Only stores the value; nothing is redrawn until RenderChart is called again.
        /// </summary>
        public void SetChartStyle(string chartStyle) {
            this.chartStyle = chartStyle;
        }

        public string GetDesignName()
        {
            return designName;
        }
        /// <summary>
        /// Like SetChartStyle, this only changes the filter for the next RenderChart call.
        /// </summary>
        public void SetDesignName(string designName)
        {
            this.designName = designName;
        }

        /// <summary>
        /// Maps a symbolic colour name to a new SolidColorBrush built from
        /// ButtonColors.ChartColors, with an exact, case-sensitive match. Any unrecognised name,
        /// including an empty one, falls through to black. Every call creates a fresh brush, so two
        /// shapes never share a brush instance.
        /// </summary>
        private Brush GetColorBrush(string color) {
            Brush parsingColor = new SolidColorBrush(Colors.Black);
            if (color == "ChartLineColor1")
            {
                parsingColor = new SolidColorBrush(ButtonColors.ChartColors.lineColor1);
            }
            else if (color == "ChartLineColor2")
            {
                parsingColor = new SolidColorBrush(ButtonColors.ChartColors.lineColor2);
            }
            else if (color == "ChartLineColor3")
            {
                parsingColor = new SolidColorBrush(ButtonColors.ChartColors.lineColor3);
            }
            else if (color == "ChartLineColor4")
            {
                parsingColor = new SolidColorBrush(ButtonColors.ChartColors.lineColor4);
            }
            else if (color == "ChartLineColor5")
            {
                parsingColor = new SolidColorBrush(ButtonColors.ChartColors.lineColor5);
            }
            else if (color == "ChartFillColor1")
            {
                parsingColor = new SolidColorBrush(ButtonColors.ChartColors.fillColor1);
            }
            else if (color == "ChartFillColor2")
            {
                parsingColor = new SolidColorBrush(ButtonColors.ChartColors.fillColor2);
            }
            else if (color == "ChartFillColor3")
            {
                parsingColor = new SolidColorBrush(ButtonColors.ChartColors.fillColor3);
            }
            else if (color == "ChartFillColor4")
            {
                parsingColor = new SolidColorBrush(ButtonColors.ChartColors.fillColor4);
            }
            else if (color == "ChartBackColor")
            {
                parsingColor = new SolidColorBrush(ButtonColors.ChartColors.backColor);
            }
            return parsingColor;
        }

        /// <summary>
        /// Rebuilds the canvas from the design rows that match chartStyle and designName; both
        /// setters should be called first. If the query returns no rows, the method returns without
        /// touching the canvas, so the previous drawing stays on screen.
        /// </summary>
        public void RenderChart()
        {
            // Both offsets stay zero throughout this method, so every shape is placed at the
            // coordinates stored in its row.
            int offset_Col = 0;
            int offset_Row = 0;
            int x1 = 0, x2 = 0, y1 = 0, y2 = 0;

            string sql = "Select * from ChartDesign where chartStyle like '";
            // A null style is treated as empty text, and each single quote is doubled so the value
            // stays inside the SQL literal, e.g. O'Brien becomes O''Brien. Because the comparison
            // is LIKE, any % or _ in the value acts as a wildcard.
            sql += (chartStyle ?? "").Replace("'", "''");
            sql += "' and DesignName like '";
            sql += (designName ?? "").Replace("'", "''");
            // Ordering by ObjectSeq sets the order in which shapes are added to the canvas, and
            // that order decides which shapes are painted on top.
            sql += "' order by ObjectSeq";

            DataTable dtPopulation = DBModule.GetDataTable(sql, "ChartMaster", false);
            // An empty result set leaves the current drawing and canvas size unchanged.
            if (dtPopulation.Rows.Count > 0)
            {
                ChartCanvas.Background = null;
                // Resetting to plain white removes any image background left by an earlier render
                // before the new rows are processed.
                ChartCanvas.Background = new SolidColorBrush(Colors.White);
                ChartCanvas.Children.Clear();
                // The canvas size is taken from the first row only; ChartW and ChartH on later
                // rows are ignored.
                ChartCanvas.Width = Convert.ToInt32(dtPopulation.Rows[0]["ChartW"]);
                ChartCanvas.Height = Convert.ToInt32(dtPopulation.Rows[0]["ChartH"]);
                offset_Row = 0;
                offset_Col = 0;
                x1 = 0;
                x2 = 0;
                y1 = 0;
                y2 = 0;
                // Each shape is appended in row order; within the Canvas, children with equal
                // ZIndex paint in insertion order, so higher ObjectSeq values cover lower ones.
                for (int i = 0; i < dtPopulation.Rows.Count; i++)
                {
                    // Convert.ToInt32 throws if a coordinate column holds DBNull or a non-numeric
                    // value, which aborts the rest of the render with shapes drawn so far left on
                    // the canvas.
                    x1 = Convert.ToInt32(dtPopulation.Rows[i]["X1"]) + offset_Col;
                    x2 = Convert.ToInt32(dtPopulation.Rows[i]["X2"]) + offset_Col;
                    y1 = Convert.ToInt32(dtPopulation.Rows[i]["Y1"]) + offset_Row;
                    y2 = Convert.ToInt32(dtPopulation.Rows[i]["Y2"]) + offset_Row;

                    // ObjectName is compared case-sensitively, so "line" must be lowercase while
                    // the other kinds are capitalised as written; a row with an unrecognised name
                    // is skipped without drawing.
                    if (dtPopulation.Rows[i]["ObjectName"].ToString() == "line")
                    {
                        polygonPoints = "";
                        lastLine = new Line();
                        // The element name joins the kind and sequence, e.g. "line" and 3 give
                        // "line3".
                        lastLine.Name = dtPopulation.Rows[i]["ObjectName"].ToString() + dtPopulation.Rows[i]["ObjectSeq"].ToString();
                        // For every shape except "Poly", the Polygon column holds a rotation angle
                        // in degrees rather than points.
                        lastLine.LayoutTransform = new RotateTransform(Convert.ToDouble(dtPopulation.Rows[i]["Polygon"]));
                        lastLine.Stroke = GetColorBrush(dtPopulation.Rows[i]["LineColor"].ToString());
                        // The width text is parsed with the current culture's number format, so
                        // the decimal separator stored in the table must match that culture.
                        lastLine.StrokeThickness = Convert.ToDouble(dtPopulation.Rows[i]["LineWidth"].ToString());
                        lastLine.StrokeDashArray = ButtonColors.ParseDashArray(dtPopulation.Rows[i]["LineStyle"].ToString());
                        // A Line is not positioned with Canvas.SetLeft/SetTop; its own endpoints
                        // place it relative to the canvas origin, e.g. X1=10,Y1=20,X2=110,Y2=20
                        // draws a 100-unit horizontal line.
                        lastLine.X1 = x1;
                        lastLine.Y1 = y1;
                        lastLine.X2 = x2;
                        lastLine.Y2 = y2;
                        ChartCanvas.Children.Add(lastLine);
                    }
                    else if (dtPopulation.Rows[i]["ObjectName"].ToString() == "Rect")
                    {
                        polygonPoints = "";
                        lastRectangle = new Rectangle();
                        lastRectangle.Name = dtPopulation.Rows[i]["ObjectName"].ToString() + dtPopulation.Rows[i]["ObjectSeq"].ToString();
                        // The top-left corner is the smaller of each coordinate pair, e.g.
                        // X1=100,X2=40 gives Left=40 with Width=|40-100|=60.
                        if (x1 < x2)
                        {
                            Canvas.SetLeft(lastRectangle, x1);
                        }
                        else
                        {
                            Canvas.SetLeft(lastRectangle, x2);
                        }
                        if (y1 < y2)
                        {
                            Canvas.SetTop(lastRectangle, y1);
                        }
                        else
                        {
                            Canvas.SetTop(lastRectangle, y2);
                        }
                        lastRectangle.LayoutTransform = new RotateTransform(Convert.ToDouble(dtPopulation.Rows[i]["Polygon"]));
                        lastRectangle.Stroke = GetColorBrush(dtPopulation.Rows[i]["LineColor"].ToString());
                        lastRectangle.StrokeThickness = Convert.ToDouble(dtPopulation.Rows[i]["LineWidth"].ToString());
                        lastRectangle.StrokeDashArray = ButtonColors.ParseDashArray(dtPopulation.Rows[i]["LineStyle"].ToString());
                        lastRectangle.Width = Math.Abs(x2 - x1);
                        lastRectangle.Height = Math.Abs(y2 - y1);
                        ChartCanvas.Children.Add(lastRectangle);
                    }
                    else if (dtPopulation.Rows[i]["ObjectName"].ToString() == "FRect")
                    {
                        polygonPoints = "";
                        lastRectangle = new Rectangle();
                        lastRectangle.Name = dtPopulation.Rows[i]["ObjectName"].ToString() + dtPopulation.Rows[i]["ObjectSeq"].ToString();
                        lastRectangle.Fill = GetColorBrush(dtPopulation.Rows[i]["LineColor"].ToString());
                        if (x1 < x2)
                        {
                            Canvas.SetLeft(lastRectangle, x1);
                        }
                        else
                        {
                            Canvas.SetLeft(lastRectangle, x2);
                        }
                        if (y1 < y2)
                        {
                            Canvas.SetTop(lastRectangle, y1);
                        }
                        else
                        {
                            Canvas.SetTop(lastRectangle, y2);
                        }
                        lastRectangle.LayoutTransform = new RotateTransform(Convert.ToDouble(dtPopulation.Rows[i]["Polygon"]));
                        lastRectangle.Stroke = GetColorBrush(dtPopulation.Rows[i]["LineColor"].ToString());
                        lastRectangle.StrokeThickness = Convert.ToDouble(dtPopulation.Rows[i]["LineWidth"].ToString());
                        lastRectangle.StrokeDashArray = ButtonColors.ParseDashArray(dtPopulation.Rows[i]["LineStyle"].ToString());
                        lastRectangle.Width = Math.Abs(x2 - x1);
                        lastRectangle.Height = Math.Abs(y2 - y1);
                        ChartCanvas.Children.Add(lastRectangle);
                    }
                    else if (dtPopulation.Rows[i]["ObjectName"].ToString() == "Circle")
                    {
                        polygonPoints = "";
                        ellipseShape = new Ellipse();
                        ellipseShape.Name = dtPopulation.Rows[i]["ObjectName"].ToString() + dtPopulation.Rows[i]["ObjectSeq"].ToString();
                        if (x1 < x2)
                        {
                            Canvas.SetLeft(ellipseShape, x1);
                        }
                        else
                        {
                            Canvas.SetLeft(ellipseShape, x2);
                        }
                        if (y1 < y2)
                        {
                            Canvas.SetTop(ellipseShape, y1);
                        }
                        else
                        {
                            Canvas.SetTop(ellipseShape, y2);
                        }
                        ellipseShape.LayoutTransform = new RotateTransform(Convert.ToDouble(dtPopulation.Rows[i]["Polygon"]));
                        ellipseShape.Stroke = GetColorBrush(dtPopulation.Rows[i]["LineColor"].ToString());
                        ellipseShape.StrokeThickness = Convert.ToDouble(dtPopulation.Rows[i]["LineWidth"].ToString());
                        ellipseShape.StrokeDashArray = ButtonColors.ParseDashArray(dtPopulation.Rows[i]["LineStyle"].ToString());
                        ellipseShape.Width = Math.Abs(x2 - x1);
                        // Height uses the X span rather than the Y span, so the ellipse is always
                        // round; e.g. X1=10,X2=50,Y1=0,Y2=20 gives a 40x40 circle with its top at
                        // 0.
                        ellipseShape.Height = Math.Abs(x2 - x1);
                        ChartCanvas.Children.Add(ellipseShape);
                    }
                    else if (dtPopulation.Rows[i]["ObjectName"].ToString() == "FCircle")
                    {
                        polygonPoints = "";
                        ellipseShape = new Ellipse();
                        ellipseShape.Name = dtPopulation.Rows[i]["ObjectName"].ToString() + dtPopulation.Rows[i]["ObjectSeq"].ToString();
                        ellipseShape.Fill = GetColorBrush(dtPopulation.Rows[i]["LineColor"].ToString());
                        if (x1 < x2)
                        {
                            Canvas.SetLeft(ellipseShape, x1);
                        }
                        else
                        {
                            Canvas.SetLeft(ellipseShape, x2);
                        }
                        if (y1 < y2)
                        {
                            Canvas.SetTop(ellipseShape, y1);
                        }
                        else
                        {
                            Canvas.SetTop(ellipseShape, y2);
                        }
                        ellipseShape.LayoutTransform = new RotateTransform(Convert.ToDouble(dtPopulation.Rows[i]["Polygon"]));
                        ellipseShape.Stroke = GetColorBrush(dtPopulation.Rows[i]["LineColor"].ToString());
                        ellipseShape.StrokeThickness = Convert.ToDouble(dtPopulation.Rows[i]["LineWidth"].ToString());
                        ellipseShape.StrokeDashArray = ButtonColors.ParseDashArray(dtPopulation.Rows[i]["LineStyle"].ToString());
                        ellipseShape.Width = Math.Abs(x2 - x1);
                        ellipseShape.Height = Math.Abs(x2 - x1);
                        ChartCanvas.Children.Add(ellipseShape);
                    }
                    else if (dtPopulation.Rows[i]["ObjectName"].ToString() == "Oval")
                    {
                        polygonPoints = "";
                        ellipseShape = new Ellipse();
                        ellipseShape.Name = dtPopulation.Rows[i]["ObjectName"].ToString() + dtPopulation.Rows[i]["ObjectSeq"].ToString();
                        if (x1 < x2)
                        {
                            Canvas.SetLeft(ellipseShape, x1);
                        }
                        else
                        {
                            Canvas.SetLeft(ellipseShape, x2);
                        }
                        if (y1 < y2)
                        {
                            Canvas.SetTop(ellipseShape, y1);
                        }
                        else
                        {
                            Canvas.SetTop(ellipseShape, y2);
                        }
                        ellipseShape.LayoutTransform = new RotateTransform(Convert.ToDouble(dtPopulation.Rows[i]["Polygon"]));
                        ellipseShape.Stroke = GetColorBrush(dtPopulation.Rows[i]["LineColor"].ToString());
                        ellipseShape.StrokeThickness = Convert.ToDouble(dtPopulation.Rows[i]["LineWidth"].ToString());
                        ellipseShape.StrokeDashArray = ButtonColors.ParseDashArray(dtPopulation.Rows[i]["LineStyle"].ToString());
                        ellipseShape.Width = Math.Abs(x2 - x1);
                        ellipseShape.Height = Math.Abs(y2 - y1);
                        ChartCanvas.Children.Add(ellipseShape);
                    }
                    else if (dtPopulation.Rows[i]["ObjectName"].ToString() == "FOval")
                    {
                        polygonPoints = "";
                        ellipseShape = new Ellipse();
                        ellipseShape.Name = dtPopulation.Rows[i]["ObjectName"].ToString() + dtPopulation.Rows[i]["ObjectSeq"].ToString();
                        ellipseShape.Fill = GetColorBrush(dtPopulation.Rows[i]["LineColor"].ToString());
                        if (x1 < x2)
                        {
                            Canvas.SetLeft(ellipseShape, x1);
                        }
                        else
                        {
                            Canvas.SetLeft(ellipseShape, x2);
                        }
                        if (y1 < y2)
                        {
                            Canvas.SetTop(ellipseShape, y1);
                        }
                        else
                        {
                            Canvas.SetTop(ellipseShape, y2);
                        }
                        ellipseShape.LayoutTransform = new RotateTransform(Convert.ToDouble(dtPopulation.Rows[i]["Polygon"]));
                        ellipseShape.Stroke = GetColorBrush(dtPopulation.Rows[i]["LineColor"].ToString());
                        ellipseShape.StrokeThickness = Convert.ToDouble(dtPopulation.Rows[i]["LineWidth"].ToString());
                        ellipseShape.StrokeDashArray = ButtonColors.ParseDashArray(dtPopulation.Rows[i]["LineStyle"].ToString());
                        ellipseShape.Width = Math.Abs(x2 - x1);
                        ellipseShape.Height = Math.Abs(y2 - y1);
                        ChartCanvas.Children.Add(ellipseShape);
                    }
                    else if (dtPopulation.Rows[i]["ObjectName"].ToString() == "Poly")
                    {
                        polygonPoints = dtPopulation.Rows[i]["Polygon"].ToString();
                        string[] temp_xy = polygonPoints.Split(',');

                        lastPath = new Path();
                        lastPath.Name = dtPopulation.Rows[i]["ObjectName"].ToString() + dtPopulation.Rows[i]["ObjectSeq"].ToString();
                        PathFigure myPathFigure = new PathFigure();
                        // Example: X1=0,Y1=50,X2=100,Y2=50 with Polygon "20,0,80,100" draws an
                        // S-shaped curve through controls (20,0) and (80,100).
                        myPathFigure.StartPoint = new Point(Convert.ToDouble(x1), Convert.ToDouble(y1));
                        // The geometry is in canvas coordinates, so the path gets no
                        // Canvas.SetLeft/SetTop and, unlike the other shapes, no rotation.
                        BezierSegment myBezierSegment = new BezierSegment();
                        myBezierSegment.Point1 = new Point(Convert.ToDouble(temp_xy[0]), Convert.ToDouble(temp_xy[1]));
                        myBezierSegment.Point2 = new Point(Convert.ToDouble(temp_xy[2]), Convert.ToDouble(temp_xy[3]));
                        myBezierSegment.Point3 = new Point(Convert.ToDouble(x2), Convert.ToDouble(y2));
                        myPathFigure.Segments.Add(myBezierSegment);

                        PathGeometry myPathGeometry = new PathGeometry();
                        myPathGeometry.Figures.Add(myPathFigure);

                        lastPath.Stroke = GetColorBrush(dtPopulation.Rows[i]["LineColor"].ToString());
                        lastPath.StrokeThickness = Convert.ToDouble(dtPopulation.Rows[i]["LineWidth"].ToString());
                        lastPath.StrokeDashArray = ButtonColors.ParseDashArray(dtPopulation.Rows[i]["LineStyle"].ToString());
                        lastPath.Data = myPathGeometry;
                        ChartCanvas.Children.Add(lastPath);
                    }
                    else if (dtPopulation.Rows[i]["ObjectName"].ToString().StartsWith("Img-")){
                        // Replace strips every "Img-" occurrence, e.g. "Img-map.png" loads
                        // ImageBaseUrl + "map.png". The resulting text must be an absolute URI, or
                        // the Uri constructor throws.
                        backgroundBrush.ImageSource = new BitmapImage(new Uri(ImageBaseUrl + dtPopulation.Rows[i]["ObjectName"].ToString().Replace("Img-", "")));
                        // Assigning the shared brush here replaces the white background set before
                        // the loop.
                        ChartCanvas.Background = backgroundBrush;
                    }
                }
            }
        }
    }
}
