/*
 * Builds a chalit-style chart on the control's canvases. DrawChalitChart picks a chart type from
 * LanguageCode and a colour scheme, then chooses a border image or caption. It sizes the inner
 * canvas aiti from a BorderDesign row and ends by calling DrawChart2. PlotChartFromDesign4 reads a
 * named Miscellaneous ChartDesign, scales each stored shape into the requested rectangle, adds
 * them to one canvas on aiti, and then passes the same scales to PlotPopulation5. PlotPopulation5
 * places a sign label and the planet labels for each of the twelve houses, using the
 * ChartPopMaster layouts. The methods share OriginX/OriginY, HouseSign, PlanetSignCodes and
 * ChartImageFolder.
 */
namespace Horoscope;

using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using DallaRa;

public sealed partial class LeoChart : UserControl, IComponentConnector
{
    /// <summary>
    /// Doubles each single quote so the value can sit inside a quoted SQL literal; for example
    /// O'Neil becomes O''Neil. A null value becomes an empty string through Convert.ToString. The %
    /// and _ characters are left as they are, so inside a LIKE clause they still act as wildcards.
    /// </summary>
    private static string EscapeSqlLiteral(object value)
    {
        return Convert.ToString(value).Replace("'", "''");
    }

    /// <summary>
    /// Draws the Miscellaneous chart design named designName into a new canvas at (left, top) sized
    /// width by height. Each ChartDesign row is one shape, chosen by its ObjectName. The scales
    /// worked out here are then handed to PlotPopulation5, so the shapes and the labels share one
    /// mapping.
    /// </summary>
    private void PlotChartFromDesign4(string designName, double left, double top, double width, double height, double fontHeight)
    {
        try
        {
            Canvas element = new Canvas();
            // Both filters use LIKE, so a name holding wildcards can match several designs; every
            // matching row is drawn.
            string sql = "Select * from ChartDesign where ChartStyle like 'Miscellaneous' and DesignName like '" + EscapeSqlLiteral(designName) + "'";
            DataTable dataTable = DBModule.GetDataTable(sql, "ChartMaster", false);
            // These stay at 1.0 when the design has no rows, and they are still passed on to
            // PlotPopulation5 in that case.
            double widthScale = 1.0;
            double heightScale = 1.0;
            double strokeScale = 1.0;
            if (dataTable.Rows.Count > 0)
            {
                // Maps design units to the target size. For example, width 300 over a ChartW of
                // 200 gives widthScale 1.5.
                widthScale = width / Convert.ToDouble(dataTable.Rows[0]["ChartW"]);
                heightScale = height / Convert.ToDouble(dataTable.Rows[0]["ChartH"]);
                element.Background = null;
                // Math.Abs keeps the canvas size non-negative even when a negative width or height
                // is passed in.
                element.Width = Math.Abs(width);
                element.Height = Math.Abs(height);
                Canvas.SetTop(element, top);
                Canvas.SetLeft(element, left);
                // strokeScale is the smaller of the two axis scales. With widthScale 1.5 and
                // heightScale 1.2, line widths are multiplied by 1.2.
                strokeScale = widthScale;
                if (widthScale > heightScale)
                {
                    strokeScale = heightScale;
                }
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    // Stored coordinates go through Convert.ToInt32 before scaling, so a
                    // fractional value is rounded to a whole design unit first.
                    double x1 = Convert.ToInt32(dataTable.Rows[i]["X1"]) * widthScale;
                    double x2 = Convert.ToInt32(dataTable.Rows[i]["X2"]) * widthScale;
                    double y1 = Convert.ToInt32(dataTable.Rows[i]["Y1"]) * heightScale;
                    double y2 = Convert.ToInt32(dataTable.Rows[i]["Y2"]) * heightScale;
                    if (dataTable.Rows[i]["ObjectName"].ToString() == "line")
                    {
                        // LineShape is a field and is overwritten for every line row. After the
                        // loop it refers only to the last line added.
                        LineShape = new Line();
                        LineShape.Name = dataTable.Rows[i]["ObjectName"].ToString() + dataTable.Rows[i]["ObjectSeq"].ToString();
                        // For every shape except Poly, the Polygon column is read as a rotation
                        // angle in degrees. A non-numeric value throws and ends the whole drawing
                        // through the catch below.
                        LineShape.LayoutTransform = new RotateTransform(Convert.ToDouble(dataTable.Rows[i]["Polygon"]));
                        LineShape.Stroke = GetChartBrush(dataTable.Rows[i]["LineColor"].ToString());
                        LineShape.StrokeThickness = Convert.ToDouble(dataTable.Rows[i]["LineWidth"].ToString()) * strokeScale;
                        LineShape.StrokeDashArray = GlobalState.GetDashArray(dataTable.Rows[i]["LineStyle"].ToString());
                        LineShape.X1 = x1;
                        LineShape.Y1 = y1;
                        LineShape.X2 = x2;
                        LineShape.Y2 = y2;
                        element.Children.Add(LineShape);
                    }
                    else if (dataTable.Rows[i]["ObjectName"].ToString() == "Rect")
                    {
                        DrawnRectangle = new Rectangle();
                        DrawnRectangle.Name = dataTable.Rows[i]["ObjectName"].ToString() + dataTable.Rows[i]["ObjectSeq"].ToString();
                        // A rectangle's corner is the smaller of each coordinate pair, and its
                        // size is the absolute span. Rows whose points are stored in either order
                        // therefore draw the same box.
                        if (x1 < x2)
                        {
                            Canvas.SetLeft(DrawnRectangle, x1);
                        }
                        else
                        {
                            Canvas.SetLeft(DrawnRectangle, x2);
                        }
                        if (y1 < y2)
                        {
                            Canvas.SetTop(DrawnRectangle, y1);
                        }
                        else
                        {
                            Canvas.SetTop(DrawnRectangle, y2);
                        }
                        DrawnRectangle.LayoutTransform = new RotateTransform(Convert.ToDouble(dataTable.Rows[i]["Polygon"]));
                        DrawnRectangle.Stroke = GetChartBrush(dataTable.Rows[i]["LineColor"].ToString());
                        DrawnRectangle.StrokeThickness = Convert.ToDouble(dataTable.Rows[i]["LineWidth"].ToString()) * strokeScale;
                        DrawnRectangle.StrokeDashArray = GlobalState.GetDashArray(dataTable.Rows[i]["LineStyle"].ToString());
                        DrawnRectangle.Width = Math.Abs(x2 - x1);
                        DrawnRectangle.Height = Math.Abs(y2 - y1);
                        element.Children.Add(DrawnRectangle);
                    }
                    else if (dataTable.Rows[i]["ObjectName"].ToString() == "FRect")
                    {
                        DrawnRectangle = new Rectangle();
                        DrawnRectangle.Name = dataTable.Rows[i]["ObjectName"].ToString() + dataTable.Rows[i]["ObjectSeq"].ToString();
                        // FRect is a Rect with a fill. Both the fill and the stroke come from
                        // LineColor.
                        DrawnRectangle.Fill = GetChartBrush(dataTable.Rows[i]["LineColor"].ToString());
                        if (x1 < x2)
                        {
                            Canvas.SetLeft(DrawnRectangle, x1);
                        }
                        else
                        {
                            Canvas.SetLeft(DrawnRectangle, x2);
                        }
                        if (y1 < y2)
                        {
                            Canvas.SetTop(DrawnRectangle, y1);
                        }
                        else
                        {
                            Canvas.SetTop(DrawnRectangle, y2);
                        }
                        DrawnRectangle.LayoutTransform = new RotateTransform(Convert.ToDouble(dataTable.Rows[i]["Polygon"]));
                        DrawnRectangle.Stroke = GetChartBrush(dataTable.Rows[i]["LineColor"].ToString());
                        DrawnRectangle.StrokeThickness = Convert.ToDouble(dataTable.Rows[i]["LineWidth"].ToString()) * strokeScale;
                        DrawnRectangle.StrokeDashArray = GlobalState.GetDashArray(dataTable.Rows[i]["LineStyle"].ToString());
                        DrawnRectangle.Width = Math.Abs(x2 - x1);
                        DrawnRectangle.Height = Math.Abs(y2 - y1);
                        element.Children.Add(DrawnRectangle);
                    }
                    else if (dataTable.Rows[i]["ObjectName"].ToString() == "Circle")
                    {
                        // For Circle and FCircle, both Width and Height are taken from the x-span,
                        // so the shape is always round. For example, x1 10, x2 50, y1 10, y2 30
                        // gives a 40 by 40 circle placed at top 10.
                        DrawnEllipse = new Ellipse();
                        DrawnEllipse.Name = dataTable.Rows[i]["ObjectName"].ToString() + dataTable.Rows[i]["ObjectSeq"].ToString();
                        if (x1 < x2)
                        {
                            Canvas.SetLeft(DrawnEllipse, x1);
                        }
                        else
                        {
                            Canvas.SetLeft(DrawnEllipse, x2);
                        }
                        if (y1 < y2)
                        {
                            Canvas.SetTop(DrawnEllipse, y1);
                        }
                        else
                        {
                            Canvas.SetTop(DrawnEllipse, y2);
                        }
                        DrawnEllipse.LayoutTransform = new RotateTransform(Convert.ToDouble(dataTable.Rows[i]["Polygon"]));
                        DrawnEllipse.Stroke = GetChartBrush(dataTable.Rows[i]["LineColor"].ToString());
                        DrawnEllipse.StrokeThickness = Convert.ToDouble(dataTable.Rows[i]["LineWidth"].ToString()) * strokeScale;
                        DrawnEllipse.StrokeDashArray = GlobalState.GetDashArray(dataTable.Rows[i]["LineStyle"].ToString());
                        DrawnEllipse.Width = Math.Abs(x2 - x1);
                        DrawnEllipse.Height = Math.Abs(x2 - x1);
                        element.Children.Add(DrawnEllipse);
                    }
                    else if (dataTable.Rows[i]["ObjectName"].ToString() == "FCircle")
                    {
                        DrawnEllipse = new Ellipse();
                        DrawnEllipse.Name = dataTable.Rows[i]["ObjectName"].ToString() + dataTable.Rows[i]["ObjectSeq"].ToString();
                        DrawnEllipse.Fill = GetChartBrush(dataTable.Rows[i]["LineColor"].ToString());
                        if (x1 < x2)
                        {
                            Canvas.SetLeft(DrawnEllipse, x1);
                        }
                        else
                        {
                            Canvas.SetLeft(DrawnEllipse, x2);
                        }
                        if (y1 < y2)
                        {
                            Canvas.SetTop(DrawnEllipse, y1);
                        }
                        else
                        {
                            Canvas.SetTop(DrawnEllipse, y2);
                        }
                        DrawnEllipse.LayoutTransform = new RotateTransform(Convert.ToDouble(dataTable.Rows[i]["Polygon"]));
                        DrawnEllipse.Stroke = GetChartBrush(dataTable.Rows[i]["LineColor"].ToString());
                        DrawnEllipse.StrokeThickness = Convert.ToDouble(dataTable.Rows[i]["LineWidth"].ToString()) * strokeScale;
                        DrawnEllipse.StrokeDashArray = GlobalState.GetDashArray(dataTable.Rows[i]["LineStyle"].ToString());
                        DrawnEllipse.Width = Math.Abs(x2 - x1);
                        DrawnEllipse.Height = Math.Abs(x2 - x1);
                        element.Children.Add(DrawnEllipse);
                    }
                    else if (dataTable.Rows[i]["ObjectName"].ToString() == "Oval")
                    {
                        // Oval and FOval use the x-span and the y-span separately, so they stretch
                        // with the two scales.
                        DrawnEllipse = new Ellipse();
                        DrawnEllipse.Name = dataTable.Rows[i]["ObjectName"].ToString() + dataTable.Rows[i]["ObjectSeq"].ToString();
                        if (x1 < x2)
                        {
                            Canvas.SetLeft(DrawnEllipse, x1);
                        }
                        else
                        {
                            Canvas.SetLeft(DrawnEllipse, x2);
                        }
                        if (y1 < y2)
                        {
                            Canvas.SetTop(DrawnEllipse, y1);
                        }
                        else
                        {
                            Canvas.SetTop(DrawnEllipse, y2);
                        }
                        DrawnEllipse.LayoutTransform = new RotateTransform(Convert.ToDouble(dataTable.Rows[i]["Polygon"]));
                        DrawnEllipse.Stroke = GetChartBrush(dataTable.Rows[i]["LineColor"].ToString());
                        DrawnEllipse.StrokeThickness = Convert.ToDouble(dataTable.Rows[i]["LineWidth"].ToString()) * strokeScale;
                        DrawnEllipse.StrokeDashArray = GlobalState.GetDashArray(dataTable.Rows[i]["LineStyle"].ToString());
                        DrawnEllipse.Width = Math.Abs(x2 - x1);
                        DrawnEllipse.Height = Math.Abs(y2 - y1);
                        element.Children.Add(DrawnEllipse);
                    }
                    else if (dataTable.Rows[i]["ObjectName"].ToString() == "FOval")
                    {
                        DrawnEllipse = new Ellipse();
                        DrawnEllipse.Name = dataTable.Rows[i]["ObjectName"].ToString() + dataTable.Rows[i]["ObjectSeq"].ToString();
                        DrawnEllipse.Fill = GetChartBrush(dataTable.Rows[i]["LineColor"].ToString());
                        if (x1 < x2)
                        {
                            Canvas.SetLeft(DrawnEllipse, x1);
                        }
                        else
                        {
                            Canvas.SetLeft(DrawnEllipse, x2);
                        }
                        if (y1 < y2)
                        {
                            Canvas.SetTop(DrawnEllipse, y1);
                        }
                        else
                        {
                            Canvas.SetTop(DrawnEllipse, y2);
                        }
                        DrawnEllipse.LayoutTransform = new RotateTransform(Convert.ToDouble(dataTable.Rows[i]["Polygon"]));
                        DrawnEllipse.Stroke = GetChartBrush(dataTable.Rows[i]["LineColor"].ToString());
                        DrawnEllipse.StrokeThickness = Convert.ToDouble(dataTable.Rows[i]["LineWidth"].ToString()) * strokeScale;
                        DrawnEllipse.StrokeDashArray = GlobalState.GetDashArray(dataTable.Rows[i]["LineStyle"].ToString());
                        DrawnEllipse.Width = Math.Abs(x2 - x1);
                        DrawnEllipse.Height = Math.Abs(y2 - y1);
                        element.Children.Add(DrawnEllipse);
                    }
                    else if (dataTable.Rows[i]["ObjectName"].ToString() == "Poly")
                    {
                        // For Poly rows, the Polygon column holds four comma-separated numbers:
                        // the two Bezier control points as x1,y1,x2,y2. Fewer than four parts, or
                        // non-numeric parts, throw and are caught below.
                        string[] controlPoints = dataTable.Rows[i]["Polygon"].ToString().Split(',');
                        double controlX1 = Convert.ToDouble(controlPoints[0]) * widthScale;
                        double controlX2 = Convert.ToDouble(controlPoints[2]) * widthScale;
                        double controlY1 = Convert.ToDouble(controlPoints[1]) * heightScale;
                        double controlY2 = Convert.ToDouble(controlPoints[3]) * heightScale;
                        // DrawnPath is not given a Canvas position. Its geometry points are
                        // already in canvas coordinates.
                        DrawnPath = new Path();
                        DrawnPath.Name = dataTable.Rows[i]["ObjectName"].ToString() + dataTable.Rows[i]["ObjectSeq"].ToString();
                        PathFigure pathFigure = new PathFigure();
                        // One cubic Bezier runs from (x1, y1) to (x2, y2) and is pulled by the two
                        // scaled control points.
                        pathFigure.StartPoint = new Point(Convert.ToDouble(x1), Convert.ToDouble(y1));
                        BezierSegment bezierSegment = new BezierSegment();
                        bezierSegment.Point1 = new Point(controlX1, controlY1);
                        bezierSegment.Point2 = new Point(controlX2, controlY2);
                        bezierSegment.Point3 = new Point(Convert.ToDouble(x2), Convert.ToDouble(y2));
                        pathFigure.Segments.Add(bezierSegment);
                        PathGeometry pathGeometry = new PathGeometry();
                        pathGeometry.Figures.Add(pathFigure);
                        DrawnPath.Stroke = GetChartBrush(dataTable.Rows[i]["LineColor"].ToString());
                        DrawnPath.StrokeThickness = Convert.ToDouble(dataTable.Rows[i]["LineWidth"].ToString()) * strokeScale;
                        DrawnPath.StrokeDashArray = GlobalState.GetDashArray(dataTable.Rows[i]["LineStyle"].ToString());
                        DrawnPath.Data = pathGeometry;
                        element.Children.Add(DrawnPath);
                    }
                    else if (dataTable.Rows[i]["ObjectName"].ToString().StartsWith("Img-"))
                    {
                        // Img- rows draw no shape. They set a picture as the background of the
                        // design canvas, which fills its whole width and height.
                        ImageBrush imageBrush = new ImageBrush();
                        // The image path is ChartImageFolder plus ImgName; DrawChalitChart switches ChartImageFolder to
                        // the black-and-white folder for "Black" styles. If several Img- rows
                        // exist, only the last one stays as the background.
                        imageBrush.ImageSource = new BitmapImage(new Uri(ChartImageFolder + dataTable.Rows[i]["ImgName"].ToString()));
                        element.Background = imageBrush;
                    }
                }
            }
            // The canvas is added even when no rows matched, in which case it has no set size and
            // no children.
            aiti.Children.Add(element);
            // Rows[0] throws when the design has no rows, and the catch below reports it.
            // PlotPopulation5 therefore runs only when the design exists. The layout name comes
            // from the first row only.
            PlotPopulation5(widthScale, heightScale, dataTable.Rows[0]["PopulationName"].ToString(), left, top, width, height, fontHeight);
        }
        catch (Exception ex)
        {
            // The error is shown in a dialog and not rethrown. Shapes already added to aiti stay
            // on screen.
            MessageBox.Show(ex.Message + "PlotChartFromDesignChalit()");
        }
    }

    /// <summary>
    /// Places the text labels over the design. For each house it counts the planets in the current
    /// sign and finds a ChartPopMaster layout for that many labels. It then draws the sign number
    /// followed by each of those planets at the positions that layout gives.
    /// </summary>
    private void PlotPopulation5(double widthScale, double heightScale, string populationName, double left, double top, double width, double height, double fontHeight)
    {
        try
        {
            // ChartStyleNo is set before the labels are reloaded. The same value is later copied
            // into ActiveStyleCode.
            ChartStyleNo = 1;
            LoadChartLabels();
            // This canvas has the same size and position as the design canvas. Because it is added
            // to aiti later, the labels are drawn above the shapes.
            Canvas canvas = new Canvas();
            canvas.Width = Math.Abs(width);
            canvas.Height = Math.Abs(height);
            Canvas.SetLeft(canvas, left);
            Canvas.SetTop(canvas, top);
            DataTable dataTable = new DataTable();
            double fontScale = 1.0;
            double fontSize = 1.0;
            // Font scaling uses the smaller of widthScale and fontHeight / DesignChartHeight. For example,
            // widthScale 0.6 and a reduced fontHeight of 0.5 give fontScale 0.5.
            fontHeight = fontHeight / DesignChartHeight;
            fontScale = widthScale;
            if (widthScale > fontHeight)
            {
                fontScale = fontHeight;
            }
            // OriginX and OriginY are rebuilt from their own current values, so each call compounds
            // the scale on top of the previous result. DrawChalitChart sets DesignOffsetX and DesignOffsetY to 0
            // before this runs.
            OriginX = DesignOffsetX + OriginX * widthScale;
            OriginY = DesignOffsetY + OriginY * heightScale;
            string sql = "";
            int x = 0;
            int y = 0;
            double[] position = null;
            string text = "";
            // PlanetTextPositions is indexed by planet number 1..10, which is why it has spare rows. HouseTextPositions holds
            // one entry per house, 0..11.
            PlanetTextPositions = new int[13, 2];
            HouseTextPositions = new int[12, 2];
            // The mean of the two scales sizes the fonts. For example, 0.8 and 0.6 give 0.7.
            double averageScale = (widthScale + heightScale) / 2.0;
            double planetFontSize = ChartFonts.TextSize10 - GlobalState.BitFieldWidth + (double)FontSizeOffset;
            CurrentFontSize = (int)ChartFonts.TextSize10;
            // Variants other than 0 and 11 start five points smaller. This is the fallback size
            // used when a house has no layout row.
            if (ChartVariant != 0 && ChartVariant != 11)
            {
                CurrentFontSize = (int)(ChartFonts.TextSize10 - 5.0);
            }
            CurrentFontSize += FontSizeOffset;
            // For example, CurrentFontSize 20 with averageScale 0.75 becomes 15.
            CurrentFontSize = (int)((double)CurrentFontSize * averageScale);
            planetFontSize = (int)(planetFontSize * averageScale);
            // Only LanguageCode 0 rows are read, and they are ordered by PopulationNo. Within a
            // matched layout, the first row places the sign label and the following rows place the
            // planets in order.
            sql = "Select * from ChartPopMaster where PopulationName like '" + EscapeSqlLiteral(populationName) + "' and LanguageCode=0 order by PopulationNo";
            dataTable = DBModule.GetDataTable(sql, "ChartMaster", false);
            if (dataTable.Rows.Count > 0)
            {
                // The twelve-house loop below uses HouseSign as its starting sign and leaves it
                // advanced twelve times, so it returns to its start value. NumberLabels[HouseSign
                // - 1] needs it to be between 1 and 12.
                ActiveStyleCode = ChartStyleNo;
                // HouseSign is the sign shown in the current house. It moves forward by one per house
                // and wraps from 12 back to 1, so the twelve houses always cover all twelve signs
                // once.
                for (HouseIndex = 0; HouseIndex < 12; HouseIndex++)
                {
                    PopulationBase = 0;
                    // Counts the planets (slots 1..10 of PlanetSignCodes) in this sign. One more is then
                    // added for the sign label itself, and that total selects the layout whose
                    // Population equals the number of labels.
                    for (PlanetNo = 1; PlanetNo <= 10; PlanetNo++)
                    {
                        if (PlanetSignCodes[PlanetNo] == HouseSign)
                        {
                            PopulationBase++;
                        }
                    }
                    // PlanetNo is reused here as an extra offset. If no layout has exactly
                    // PopulationBase labels for this house, the search tries PopulationBase+1, +2
                    // and so on, up to +14. For example, two planets give PopulationBase 3, and
                    // the populations 3 through 17 are tried.
                    PlanetNo = 0;
                    PopulationBase++;
                    DataRow[] houseRows;
                    while (true)
                    {
                        // DataTable.Select filters the rows already loaded, so the search does not
                        // query the database again. HouseNo is stored 1-based.
                        houseRows = dataTable.Select("HouseNo=" + (HouseIndex + 1) + " and Population=" + (PopulationBase + PlanetNo), "PopulationNo ASC");
                        if (houseRows.Length != 0)
                        {
                            break;
                        }
                        PlanetNo++;
                        if (PlanetNo >= 15)
                        {
                            break;
                        }
                    }
                    // The label text's length is passed to CalculatePopulationOffset, which lets
                    // alignment take the width of the text into account.
                    text = NumberLabels[HouseSign - 1];
                    // When no layout row is found, the label stays at (0, 0) and is centred.
                    x = 0;
                    y = 0;
                    if (houseRows.Length > 0)
                    {
                        // FontSize is divided by 10 and then scaled. For example, FontSize 120
                        // with fontScale 0.5 gives 6.0, which is passed on to position the text.
                        fontSize = Convert.ToDouble(houseRows[0]["FontSize"]) / 10.0 * fontScale;
                        planetFontSize = (Convert.ToInt32(houseRows[0]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + (double)FontSizeOffset)) * averageScale;
                        CurrentFontSize = Convert.ToInt32((Convert.ToInt32(houseRows[0]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + (double)FontSizeOffset)) * averageScale);
                        if (ChartVariant != 0 && ChartVariant != 11)
                        {
                            // The 0.8 factor applies the same variant reduction to sizes that come
                            // from a layout row.
                            CurrentFontSize = (int)((double)CurrentFontSize * 0.8);
                        }
                        // Convert.ToInt32 rounds the returned coordinates to whole pixels before
                        // they are stored and used.
                        position = CalculatePopulationOffset(Convert.ToInt32(houseRows[0]["X"]), Convert.ToInt32(houseRows[0]["Y"]), houseRows[0]["Align"].ToString(), fontSize, text.Length, OriginX, OriginY, widthScale, heightScale, Convert.ToDouble(houseRows[0]["Width"]));
                        x = Convert.ToInt32(position[0]);
                        y = Convert.ToInt32(position[1]);
                    }
                    // The stored positions are kept on the control, indexed by house, after
                    // drawing.
                    HouseTextPositions[HouseIndex, 0] = x;
                    HouseTextPositions[HouseIndex, 1] = y;
                    TextBlock textBlock = new TextBlock();
                    // Sign labels get a Uid of "tx" plus the house index, while the planet labels
                    // below use the bare index. The prefix is what tells them apart.
                    textBlock.Uid = "tx" + HouseIndex;
                    textBlock.Text = NumberLabels[HouseSign - 1];
                    // ColorRampB is indexed by sign, from 0 to 11.
                    textBlock.Foreground = new SolidColorBrush(ColorScheme.ColorRampB[HouseSign - 1]);
                    textBlock.FontFamily = ChartFonts.TextFamily25;
                    textBlock.FontSize = CurrentFontSize;
                    if (houseRows.Length > 0)
                    {
                        // ApplyTextLayout takes the text block by ref and sets its alignment, box
                        // and angle from the row.
                        ApplyTextLayout(houseRows[0]["Align"].ToString(), widthScale, heightScale, Convert.ToDouble(houseRows[0]["Width"]), Convert.ToDouble(houseRows[0]["Height"]), Convert.ToInt32(houseRows[0]["Angle"]), ref textBlock);
                    }
                    else
                    {
                        textBlock.TextAlignment = TextAlignment.Center;
                    }
                    Canvas.SetLeft(textBlock, x);
                    Canvas.SetTop(textBlock, y);
                    canvas.Children.Add(textBlock);
                    // AltCounter counts the planets drawn so far in this sign. The nth such planet
                    // uses houseRows[n], since row 0 belongs to the sign label. A layout with
                    // fewer rows than labels throws and is caught below.
                    for (AltCounter = 0, PlanetNo = 1; PlanetNo <= 10; PlanetNo++)
                    {
                        if (PlanetSignCodes[PlanetNo] != HouseSign)
                        {
                            continue;
                        }
                        AltCounter++;
                        text = DisplayLabels[PlanetNo];
                        x = 0;
                        y = 0;
                        if (houseRows.Length > 0)
                        {
                            // The font size and position come from this planet's own row, while
                            // ApplyTextLayout further down reads alignment, box size and angle
                            // from houseRows[0].
                            fontSize = Convert.ToDouble(houseRows[AltCounter]["FontSize"]) / 10.0 * fontScale;
                            planetFontSize = (Convert.ToInt32(houseRows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + (double)FontSizeOffset)) * averageScale;
                            CurrentFontSize = Convert.ToInt32((Convert.ToInt32(houseRows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + (double)FontSizeOffset)) * averageScale);
                            if (ChartVariant != 0 && ChartVariant != 11)
                            {
                                CurrentFontSize = (int)((double)CurrentFontSize * 0.8);
                            }
                            position = CalculatePopulationOffset(Convert.ToInt32(houseRows[AltCounter]["X"]), Convert.ToInt32(houseRows[AltCounter]["Y"]), houseRows[AltCounter]["Align"].ToString(), fontSize, text.Length, OriginX, OriginY, widthScale, heightScale, Convert.ToDouble(houseRows[AltCounter]["Width"]));
                            x = Convert.ToInt32(position[0]);
                            y = Convert.ToInt32(position[1]);
                        }
                        // PlanetTextPositions is filled only for planets that were placed. The
                        // other entries keep their zeros from the new array.
                        PlanetTextPositions[PlanetNo, 0] = x;
                        PlanetTextPositions[PlanetNo, 1] = y;
                        TextBlock textBlock2 = new TextBlock();
                        textBlock2.Uid = HouseIndex.ToString();
                        textBlock2.Text = DisplayLabels[PlanetNo];
                        textBlock2.Uid = HouseIndex.ToString();
                        textBlock2.FontFamily = ChartFonts.TextFamily10;
                        // Planet labels use planetFontSize and TextFamily10, while sign labels use
                        // CurrentFontSize and TextFamily25.
                        textBlock2.FontSize = planetFontSize;
                        if (houseRows.Length > 0)
                        {
                            ApplyTextLayout(houseRows[0]["Align"].ToString(), widthScale, heightScale, Convert.ToDouble(houseRows[0]["Width"]), Convert.ToDouble(houseRows[0]["Height"]), Convert.ToInt32(houseRows[0]["Angle"]), ref textBlock2);
                        }
                        else
                        {
                            textBlock2.TextAlignment = TextAlignment.Center;
                        }
                        // ColorRampA is indexed by planet number, from 1 to 10.
                        textBlock2.Foreground = new SolidColorBrush(ColorScheme.ColorRampA[PlanetNo]);
                        Canvas.SetLeft(textBlock2, x);
                        Canvas.SetTop(textBlock2, y);
                        canvas.Children.Add(textBlock2);
                    }
                    HouseSign++;
                    if (HouseSign > 12)
                    {
                        HouseSign -= 12;
                    }
                }
                // The label canvas is added only when the layout name has rows. Otherwise no
                // labels appear and no error is raised.
                aiti.Children.Add(canvas);
            }
        }
        catch (Exception ex)
        {
            // Errors are shown, not rethrown. Labels already created are lost because the canvas
            // has not yet been added.
            MessageBox.Show(ex.Message + "PlotPopulationForDesignChalit()");
        }
    }

    /// <summary>
    /// Resets the chart area and works out the chart type, colour scheme and border. It sizes aiti
    /// inside aitg from the BorderDesign row, then draws through DrawChart2. ChartImageFolder and
    /// DesignOffsetX/DesignOffsetY are set here before any drawing starts.
    /// </summary>
    internal void DrawChalitChart()
    {
        try
        {
            LoadChartLabels();
            // Fresh position arrays mean that no label positions from an earlier chart survive.
            PlanetTextPositions = new int[13, 2];
            HouseTextPositions = new int[12, 2];
            aiti.Background = null;
            aiti.Children.Clear();
            // Any LanguageCode other than the six listed leaves the North Indian default.
            string chartType = "North Indian";
            if (LanguageCode == "N")
            {
                chartType = "North Indian";
            }
            else if (LanguageCode == "S")
            {
                chartType = "South Indian";
            }
            else if (LanguageCode == "B")
            {
                chartType = "Bengali";
            }
            else if (LanguageCode == "O")
            {
                chartType = "Oriya";
            }
            else if (LanguageCode == "W")
            {
                chartType = "Western";
            }
            else if (LanguageCode == "L")
            {
                chartType = "Sri Lankan";
            }
            // UseAltTheme chooses which shared scheme supplies the colours used by the label code.
            if (UseAltTheme)
            {
                ColorScheme = GlobalState.DefaultScheme;
            }
            else
            {
                ColorScheme = GlobalState.FontScheme;
            }
            string sql = "";
            string extension = "";
            string borderType = "";
            // The border type, for example Rect, Circle or None, depends only on the chart type.
            borderType = GlobalState.GetChalitBorderType(chartType);
            if (borderType == "Rect" && UseAltTheme)
            {
                aiti.Background = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor32);
            }
            // Only styles whose DisplayFlag reaches the global minimum are considered. A null or
            // DBNull scalar becomes an empty string through Convert.ToString.
            sql = "select distinct BorderName from StyleMaster where Style Like '" + EscapeSqlLiteral(GlobalState.ChartStyleName) + "' and DisplayFlag>=" + GlobalState.MinDisplayFlag;
            BorderName = Convert.ToString(DBModule.GetExecuteScalar(sql, "LeoMaster", true));
            // A stored name such as Floral.png becomes Floral with extension ".png". A name
            // without .png leaves extension empty, which selects the caption path below.
            if (BorderName.EndsWith(".png"))
            {
                BorderName = BorderName.Replace(".png", "");
                extension = ".png";
            }
            // An empty name or a None border type forces "None" with a .png extension, so the
            // image branch runs but loads nothing.
            if (BorderName == "" || borderType == "None")
            {
                BorderName = "None";
                extension = ".png";
            }
            else if (borderType == "Circle")
            {
                // Circle borders use separate images whose names carry a "Circle-" prefix. The
                // prefixed name is also the key for the BorderDesign lookup.
                BorderName = "Circle-" + BorderName;
            }
            // Removes every child of aith that is not a Canvas. Setting i to -1 restarts the scan
            // at 0 after each removal because the indices shift. For example, [TextBlock, Canvas,
            // Image] ends as [Canvas].
            for (int i = 0; i < aith.Children.Count; i++)
            {
                if (aith.Children[i].GetType() != typeof(Canvas))
                {
                    aith.Children.RemoveAt(i);
                    i = -1;
                }
            }
            aith.Background = null;
            aitg.Background = null;
            // Styles whose name starts with "Black" read images from the black-and-white folder.
            // This choice is made before PlotChartFromDesign4 resolves its Img- paths.
            if (ChartStyleName.StartsWith("Black"))
            {
                ChartImageFolder = GlobalState.InstallFolder + "\\Database\\Images\\Charts\\BWChart\\ChartImage\\";
            }
            else
            {
                ChartImageFolder = GlobalState.InstallFolder + "\\Database\\Images\\Charts\\ChartImage\\";
            }
            // Image borders become the background of aitg. Names without .png go to SetCaption
            // instead.
            if (extension != "")
            {
                if (BorderName != "None")
                {
                    string uriString = GlobalState.InstallFolder + "\\Database\\Images\\Charts\\ChartsBorder\\" + BorderName + ".png";
                    if (ChartStyleName.StartsWith("Black"))
                    {
                        uriString = GlobalState.InstallFolder + "\\Database\\Images\\Charts\\BWChart\\ChartsBorder\\" + BorderName + ".png";
                    }
                    // aiti is emptied again here, which also removes the background that the Rect
                    // branch above may have set.
                    aiti.Children.Clear();
                    ImageBrush imageBrush = new ImageBrush();
                    imageBrush.ImageSource = new BitmapImage(new Uri(uriString));
                    aitg.Background = imageBrush;
                }
            }
            else
            {
                SetCaption(BorderName);
            }
            // A border name with no BorderDesign row makes Rows[0] throw. The catch below then
            // reports it and nothing is drawn inside the border.
            sql = "Select * from BorderDesign where BorderName like '" + EscapeSqlLiteral(BorderName) + "'";
            DataTable dataTable = DBModule.GetDataTable(sql, "ChartMaster", false);
            double widthScale = 1.0;
            double heightScale = 1.0;
            // BorderW and BorderH are the border design's own size; every inner measurement below
            // is mapped by DesignWidth / BorderW and DesignHeight / BorderH.
            double borderWidth = Convert.ToDouble(dataTable.Rows[0]["BorderW"]);
            double borderHeight = Convert.ToDouble(dataTable.Rows[0]["BorderH"]);
            // For example, DesignWidth 600 over a BorderW of 400 gives 1.5, so an InnerX of 40 places
            // aiti at 60.
            widthScale = DesignWidth / borderWidth;
            heightScale = DesignHeight / borderHeight;
            aitg.Width = DesignWidth;
            aitg.Height = DesignHeight;
            // Zero offsets mean PlotPopulation5 rebuilds OriginX and OriginY from the scale alone.
            DesignOffsetX = 0.0;
            DesignOffsetY = 0.0;
            InnerWidth = Convert.ToDouble(dataTable.Rows[0]["InnerW"]) * widthScale;
            InnerHeight = Convert.ToDouble(dataTable.Rows[0]["InnerH"]) * heightScale;
            // Places aiti at the inner rectangle of the border, converted from border units to
            // design pixels.
            Canvas.SetTop(aiti, Convert.ToDouble(dataTable.Rows[0]["InnerY"]) * heightScale);
            Canvas.SetLeft(aiti, Convert.ToDouble(dataTable.Rows[0]["InnerX"]) * widthScale);
            aiti.Width = InnerWidth;
            aiti.Height = InnerHeight;
            // The font height is scaled by BorderScale rather than DesignHeight, so label size does not
            // follow the on-screen height of the chart.
            double innerFontHeight = Convert.ToDouble(dataTable.Rows[0]["InnerH"]) * (BorderScale / borderHeight);
            // DrawChart2 receives the chart type and the inner size in pixels, along with the font
            // height.
            DrawChart2(chartType, InnerWidth, InnerHeight, innerFontHeight);
        }
        catch (Exception ex)
        {
            // The error is shown, not rethrown, and whatever was already cleared or drawn stays as
            // it is.
            MessageBox.Show(ex.Message + "ChalitChart()");
        }
    }
}
