/*
 * Draws the Sudarshan chart into nested WPF canvases. DrawSudarshanChart picks a colour scheme and
 * border image from StyleMaster and BorderDesign rows, sizes aitg to DesignWidth by DesignHeight,
 * places the inner canvas aiti inside it, and calls PlotChartObjects. PlotChartObjects reads the
 * ChartDesign shapes of the first matching Sudarshan design, scales them into aiti, and passes a
 * population name to PlotPopulationLabels. PlotPopulationLabels then draws three rings of sign
 * numbers and planet labels at positions taken from ChartPopMaster rows. The methods pass
 * InnerWidth, InnerHeight, DesignChartWidth, DesignChartHeight, OriginX and OriginY through
 * instance fields, so they must run in this order. Each method catches its own exceptions and
 * shows the message in a message box, with a method tag appended.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Media.Imaging;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Windows.Media.Animation;
namespace Horoscope
{
    public sealed partial class LeoChart
    {
        /// <summary>
        /// Rebuilds the border and inner area on every call. It clears aiti, works out the border
        /// image name, removes the extra children of aith, sizes everything from the BorderDesign
        /// row, and then hands off to PlotChartObjects. Any exception is caught and shown with
        /// "SudarshanChart()" appended, including an empty BorderDesign result read at Rows[0].
        /// </summary>
        internal void DrawSudarshanChart()
        {
            string query;
            string extension;
            string borderType;
            try
            {
                // Clearing aiti's background and children first keeps a redraw from stacking
                // shapes on top of those from an earlier call.
                aiti.Background = null; aiti.Children.Clear();
                // The chosen scheme is read later in PlotPopulationLabels. ColorRampB colours the
                // sign numbers and ColorRampA colours the planet labels.
                if (UseAltTheme)
                    ColorScheme = GlobalState.DefaultScheme;
                else
                    ColorScheme = GlobalState.FontScheme;
                // borderType drives three later branches: "Rect" may set a solid background,
                // "Circle" adds a prefix to the border name, and "None" forces the no-border path.
                query = ""; extension = ""; borderType = GlobalState.GetSudarshanBorderType();
                // The inner if has no braces and is the whole body of the outer one. The solid
                // background is set only when borderType is "Rect" and UseAltTheme is also true.
                if (borderType == "Rect")
                    if (UseAltTheme) aiti.Background = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor32);
                object[] queryParts;
                // The style name goes through EscapeSqlText so that quotes inside it cannot end
                // the literal early. Only the single scalar result of the query is used.
                queryParts = new object[] { "select distinct BorderName from StyleMaster where Style Like '", EscapeSqlText(GlobalState.ChartStyleName), "' and DisplayFlag>=", GlobalState.MinDisplayFlag };
                query = String.Concat(queryParts);
                // A null or DBNull scalar becomes an empty string through Convert.ToString, and
                // the check below turns that into the "None" border.
                BorderName = Convert.ToString(DallaRa.DBModule.GetExecuteScalar(query, "LeoMaster", true));
                // Only a ".png" suffix is recognised. Replace removes every ".png" in the name, so
                // "Gold.png" becomes "Gold" and extension becomes ".png".
                if (BorderName.EndsWith(".png"))
                {
                    BorderName = BorderName.Replace(".png", "");
                    extension = ".png";
                }
                // An empty name or a "None" border type forces BorderName to "None" and sets
                // extension, so the SetCaption branch is skipped. The "Circle-" prefix is added
                // only when a real name exists, for example "Circle-Gold".
                if ((BorderName == "") || (borderType == "None"))
                { BorderName = "None"; extension = ".png"; }
                else
                {
                    if (borderType == "Circle")
                        BorderName = "Circle-" + BorderName;
                }
                // Removes every child of aith whose exact runtime type is not Canvas. Because
                // GetType is compared, subclasses of Canvas are removed too. Setting i to -1 after
                // a removal makes the scan restart at index 0 after the increment, so no child is
                // skipped when the indexes shift.
                for (int i = 0; i < aith.Children.Count; i++)
                {
                    if (aith.Children[i].GetType() != typeof(Canvas))
                    {
                        aith.Children.RemoveAt(i);
                        i = -1;
                    }
                }
                // Both backgrounds are cleared here. aitg gets an image brush again below only
                // when a named PNG border exists.
                aith.Background = null; aitg.Background = null;
                // This folder is the prefix that the "Img-" design rows in PlotChartObjects load
                // from. It switches to the BWChart tree for style names that start with "Black".
                if (ChartStyleName.StartsWith("Black"))
                    ChartImageFolder = GlobalState.InstallFolder + "\\Database\\Images\\Charts\\BWChart\\ChartImage\\";
                else
                    ChartImageFolder = GlobalState.InstallFolder + "\\Database\\Images\\Charts\\ChartImage\\";
                // A set extension means an image border is loaded. A name that did not end in
                // ".png" and is not "None" leaves extension empty, and SetCaption receives the
                // name instead.
                if (extension != "")
                {
                    if (BorderName != "None")
                    {
                        // The border path follows the same colour or BWChart folder split as
                        // ChartImageFolder, keyed on the same "Black" prefix.
                        string borderPath = GlobalState.InstallFolder + "\\Database\\Images\\Charts\\ChartsBorder\\" + BorderName + ".png";
                        if (ChartStyleName.StartsWith("Black"))
                            borderPath = GlobalState.InstallFolder + "\\Database\\Images\\Charts\\BWChart\\ChartsBorder\\" + BorderName + ".png";
                        aiti.Children.Clear();
                        var borderBrush = new ImageBrush();
                        borderBrush.ImageSource = new BitmapImage(new Uri(borderPath));
                        // The border image becomes aitg's background. aiti, which sits inside
                        // aitg, is positioned over it further down.
                        aitg.Background = borderBrush;
                    }
                }
                else
                    SetCaption(BorderName);
                // The lookup uses the final BorderName, including any "Circle-" prefix or the
                // value "None", so each such name needs its own BorderDesign row. If none matches,
                // the Rows[0] reads below throw and the catch reports it.
                query = "Select * from BorderDesign where BorderName like '" + EscapeSqlText(BorderName) + "'";
                var borderDesign = DallaRa.DBModule.GetDataTable(query, "ChartMaster", false);
                double borderWidth, borderHeight;
                double scaleX = 1.0d, scaleY = 1.0d;
                borderWidth = Convert.ToDouble(borderDesign.Rows[0]["BorderW"]);
                borderHeight = Convert.ToDouble(borderDesign.Rows[0]["BorderH"]);
                // Scales map design units to control pixels. For example, DesignWidth 400 with BorderW
                // 800 gives scaleX 0.5. A BorderW of 0 gives an infinite scale and no exception.
                scaleX = DesignWidth / borderWidth;
                scaleY = DesignHeight / borderHeight;
                // aitg always takes the design size, and BorderW and BorderH only decide how the
                // BorderDesign inner rectangle is mapped into it.
                aitg.Width = DesignWidth; aitg.Height = DesignHeight;
                // Offsets are zeroed here, so in the drawing and label code below, adding DesignOffsetX or
                // DesignOffsetY changes nothing when it is reached from this method.
                DesignOffsetX = 0; DesignOffsetY = 0;
                // The inner rectangle is scaled per axis: InnerX and InnerW use scaleX, InnerY and
                // InnerH use scaleY. The values in InnerWidth and InnerHeight are what PlotChartObjects scales
                // the design into.
                InnerWidth = Convert.ToDouble(borderDesign.Rows[0]["InnerW"]) * scaleX; InnerHeight = Convert.ToDouble(borderDesign.Rows[0]["InnerH"]) * scaleY; Canvas.SetTop(aiti, Convert.ToDouble(borderDesign.Rows[0]["InnerY"]) * scaleY); Canvas.SetLeft(aiti, Convert.ToDouble(borderDesign.Rows[0]["InnerX"]) * scaleX); aiti.Width = InnerWidth; aiti.Height = InnerHeight;
                // The font scale stays in design units and is not multiplied by scaleY. For
                // example, InnerH 400, BorderScale 10 and BorderH 500 give 8. PlotChartObjects
                // passes this value on to PlotChartFromDesign2, and PlotPopulationLabels later
                // divides it by DesignChartHeight.
                double fontScale = Convert.ToDouble(borderDesign.Rows[0]["InnerH"]) * (BorderScale / borderHeight);
                // This call must come after InnerWidth and InnerHeight are assigned, because
                // PlotChartObjects scales its design box from those fields.
                PlotChartObjects(InnerWidth, InnerHeight, fontScale);
            }
            catch (Exception ex)
            {
                // The method tag is appended straight after the exception text, with no separator.
                MessageBox.Show(ex.Message + "SudarshanChart()");
            }
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal: O'Neil
        /// becomes O''Neil. A null value gives an empty string through Convert.ToString.
        /// </summary>
        private static string EscapeSqlText(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// Draws each ChartDesign row of the first matching Sudarshan design into aiti, scaled from
        /// the ChartX/ChartY/ChartW/ChartH box to InnerWidth by InnerHeight. It then places the labels. With no
        /// design rows, nothing is drawn and no labels are placed.
        /// </summary>
        void PlotChartObjects(double chartWidth, double chartHeight, double fontScale)
        {
            string query; System.Data.DataTable designTable, objectTable; object[] queryParts;
            try
            {
                // Only the first matching DesignName is used. When no design matches the style,
                // reading Rows[0] below throws and the catch shows the error.
                queryParts = new object[] { "Select DesignName from StyleMaster where Chart like 'Miscellaneous' and DesignName like 'Sudarshan%' and Style like '", EscapeSqlText(GlobalState.ChartStyleName), "' and DisplayFlag>=", GlobalState.MinDisplayFlag };
                query = String.Concat(queryParts);
                designTable = DallaRa.DBModule.GetDataTable(query, "LeoMaster", true);
                // The ChartDesign rows for that design carry the shape type, the coordinates, and
                // the colour, width and dash style. Shapes are added in the order the rows come
                // back, so later rows draw over earlier ones.
                query = "Select * from ChartDesign where ChartStyle like 'Miscellaneous' and DesignName like '" + EscapeSqlText(designTable.Rows[0]["DesignName"].ToString()) + "'";
                objectTable = DallaRa.DBModule.GetDataTable(query, "ChartMaster", false);
                double scaleX = 1.0d, scaleY = 1.0d, lineScale = 1.0d;
                if (objectTable.Rows.Count > 0)
                {
                    // The first row alone supplies the design box for every row. Its ChartX and
                    // ChartY values are stored in aisp and aisq.
                    aisp = Convert.ToDouble(objectTable.Rows[0]["ChartX"]);
                    aisq = Convert.ToDouble(objectTable.Rows[0]["ChartY"]);
                    DesignChartWidth = Convert.ToDouble(objectTable.Rows[0]["ChartW"]);
                    DesignChartHeight = Convert.ToDouble(objectTable.Rows[0]["ChartH"]);
                    // The design box is stretched to fill the inner area on each axis. For
                    // example, InnerWidth 300 with ChartW 600 gives 0.5.
                    scaleX = InnerWidth / DesignChartWidth;
                    scaleY = InnerHeight / DesignChartHeight;
                    // lineScale is the smaller of the two axis scales, so stroke widths do not
                    // grow when the box is stretched more on one axis. For example, scaleX 0.5 and
                    // scaleY 0.8 give a lineScale of 0.5.
                    lineScale = scaleX;
                    if (scaleX > scaleY) lineScale = scaleY;
                    // Clears aiti again so that only this design's shapes remain before drawing
                    // starts.
                    aiti.Children.Clear();
                    double x1 = 0, x2 = 0, y1 = 0, y2 = 0, width = 0, height = 0;
                    for (int i = 0; i < objectTable.Rows.Count; i++)
                    {
                        // Endpoints are offset and then scaled per axis. Width and height use
                        // absolute differences, so a row with X2 below X1 still gets a positive
                        // size. For example, X1 100, X2 40 and scaleX 0.5 give x1 50, x2 20 and
                        // width 30.
                        x1 = (Convert.ToDouble(objectTable.Rows[i]["X1"]) + DesignOffsetX) * scaleX; x2 = (Convert.ToDouble(objectTable.Rows[i]["X2"]) + DesignOffsetX) * scaleX;
                        y1 = (Convert.ToDouble(objectTable.Rows[i]["Y1"]) + DesignOffsetY) * scaleY; y2 = (Convert.ToDouble(objectTable.Rows[i]["Y2"]) + DesignOffsetY) * scaleY;
                        width = Math.Abs(Convert.ToDouble(objectTable.Rows[i]["X2"]) - Convert.ToDouble(objectTable.Rows[i]["X1"])) * scaleX; height = Math.Abs(Convert.ToDouble(objectTable.Rows[i]["Y2"]) - Convert.ToDouble(objectTable.Rows[i]["Y1"])) * scaleY;
                        // Dispatches on an exact, case-sensitive ObjectName. Each shape is named
                        // ObjectName plus ObjectSeq, such as "line3". Any name without a branch of
                        // its own goes to PlotChartFromDesign2 with the scaled endpoints and
                        // fontScale.
                        if (objectTable.Rows[i]["ObjectName"].ToString() == "line")
                        {
                            // A Line is placed by its own X1/Y1/X2/Y2, so it needs no Canvas.Left
                            // or Canvas.Top.
                            LineShape = new Line();
                            LineShape.Name = objectTable.Rows[i]["ObjectName"].ToString() + objectTable.Rows[i]["ObjectSeq"].ToString();
                            LineShape.Stroke = GetChartBrush(objectTable.Rows[i]["LineColor"].ToString());
                            LineShape.StrokeThickness = Convert.ToDouble(objectTable.Rows[i]["LineWidth"].ToString()) * lineScale;
                            LineShape.StrokeDashArray = GlobalState.GetDashArray(objectTable.Rows[i]["LineStyle"].ToString());
                            LineShape.X1 = x1;
                            LineShape.Y1 = y1; LineShape.X2 = x2; LineShape.Y2 = y2;
                            aiti.Children.Add(LineShape);
                        }
                        else if (objectTable.Rows[i]["ObjectName"].ToString() == "Rect")
                        {
                            // The rectangle's left and top come from the smaller corner on each
                            // axis, so the shape spans the two points whatever order they were
                            // stored in.
                            DrawnRectangle = new Rectangle();
                            DrawnRectangle.Name = objectTable.Rows[i]["ObjectName"].ToString() + objectTable.Rows[i]["ObjectSeq"].ToString();
                            if (x1 < x2) Canvas.SetLeft(DrawnRectangle, x1);
                            else Canvas.SetLeft(DrawnRectangle, x2); if (y1 < y2) Canvas.SetTop(DrawnRectangle, y1);
                            else Canvas.SetTop(DrawnRectangle, y2);
                            DrawnRectangle.Stroke = GetChartBrush(objectTable.Rows[i]["LineColor"].ToString());
                            DrawnRectangle.StrokeThickness = Convert.ToDouble(objectTable.Rows[i]["LineWidth"].ToString()) * lineScale;
                            DrawnRectangle.StrokeDashArray = GlobalState.GetDashArray(objectTable.Rows[i]["LineStyle"].ToString());
                            DrawnRectangle.Width = width; DrawnRectangle.Height = height;
                            aiti.Children.Add(DrawnRectangle);
                        }
                        else if (objectTable.Rows[i]["ObjectName"].ToString() == "FRect")
                        {
                            // Same as "Rect" except that Fill uses the same LineColor brush as the
                            // stroke, so the fill and the outline match.
                            DrawnRectangle = new Rectangle();
                            DrawnRectangle.Name = objectTable.Rows[i]["ObjectName"].ToString() + objectTable.Rows[i]["ObjectSeq"].ToString();
                            DrawnRectangle.Fill = GetChartBrush(objectTable.Rows[i]["LineColor"].ToString());
                            if (x1 < x2) Canvas.SetLeft(DrawnRectangle, x1);
                            else Canvas.SetLeft(DrawnRectangle, x2); if (y1 < y2) Canvas.SetTop(DrawnRectangle, y1);
                            else Canvas.SetTop(DrawnRectangle, y2);
                            DrawnRectangle.Stroke = GetChartBrush(objectTable.Rows[i]["LineColor"].ToString());
                            DrawnRectangle.StrokeThickness = Convert.ToDouble(objectTable.Rows[i]["LineWidth"].ToString()) * lineScale;
                            DrawnRectangle.StrokeDashArray = GlobalState.GetDashArray(objectTable.Rows[i]["LineStyle"].ToString());
                            DrawnRectangle.Width = width; DrawnRectangle.Height = height;
                            aiti.Children.Add(DrawnRectangle);
                        }
                        else if (objectTable.Rows[i]["ObjectName"].ToString() == "Circle")
                        {
                            // Both sides are set to the X span and the Y span is ignored, so the
                            // shape is always round and anchored at the top-left corner. For
                            // example, an X span of 60 and a Y span of 40 give a 60 by 60 circle.
                            DrawnEllipse = new Ellipse();
                            DrawnEllipse.Name = objectTable.Rows[i]["ObjectName"].ToString() + objectTable.Rows[i]["ObjectSeq"].ToString();
                            if (x1 < x2) Canvas.SetLeft(DrawnEllipse, x1);
                            else Canvas.SetLeft(DrawnEllipse, x2);
                            if (y1 < y2) Canvas.SetTop(DrawnEllipse, y1);
                            else Canvas.SetTop(DrawnEllipse, y2);
                            DrawnEllipse.Stroke = GetChartBrush(objectTable.Rows[i]["LineColor"].ToString());
                            DrawnEllipse.StrokeThickness = Convert.ToDouble(objectTable.Rows[i]["LineWidth"].ToString()) * lineScale;
                            DrawnEllipse.StrokeDashArray = GlobalState.GetDashArray(objectTable.Rows[i]["LineStyle"].ToString());
                            DrawnEllipse.Width = width; DrawnEllipse.Height = width;
                            aiti.Children.Add(DrawnEllipse);
                        }
                        else if (objectTable.Rows[i]["ObjectName"].ToString() == "FCircle")
                        {
                            // Same as "Circle" but filled with the LineColor brush.
                            DrawnEllipse = new Ellipse();
                            DrawnEllipse.Name = objectTable.Rows[i]["ObjectName"].ToString() + objectTable.Rows[i]["ObjectSeq"].ToString();
                            DrawnEllipse.Fill = GetChartBrush(objectTable.Rows[i]["LineColor"].ToString());
                            if (x1 < x2) Canvas.SetLeft(DrawnEllipse, x1);
                            else Canvas.SetLeft(DrawnEllipse, x2);
                            if (y1 < y2) Canvas.SetTop(DrawnEllipse, y1);
                            else Canvas.SetTop(DrawnEllipse, y2);
                            DrawnEllipse.Stroke = GetChartBrush(objectTable.Rows[i]["LineColor"].ToString());
                            DrawnEllipse.StrokeThickness = Convert.ToDouble(objectTable.Rows[i]["LineWidth"].ToString()) * lineScale;
                            DrawnEllipse.StrokeDashArray = GlobalState.GetDashArray(objectTable.Rows[i]["LineStyle"].ToString());
                            DrawnEllipse.Width = width; DrawnEllipse.Height = width;
                            aiti.Children.Add(DrawnEllipse);
                        }
                        else if (objectTable.Rows[i]["ObjectName"].ToString() == "Oval")
                        {
                            // Unlike "Circle", an oval uses both the X span and the Y span, so it
                            // can be stretched.
                            DrawnEllipse = new Ellipse();
                            DrawnEllipse.Name = objectTable.Rows[i]["ObjectName"].ToString() + objectTable.Rows[i]["ObjectSeq"].ToString();
                            if (x1 < x2) Canvas.SetLeft(DrawnEllipse, x1);
                            else Canvas.SetLeft(DrawnEllipse, x2);
                            if (y1 < y2) Canvas.SetTop(DrawnEllipse, y1);
                            else Canvas.SetTop(DrawnEllipse, y2);
                            DrawnEllipse.Stroke = GetChartBrush(objectTable.Rows[i]["LineColor"].ToString());
                            DrawnEllipse.StrokeThickness = Convert.ToDouble(objectTable.Rows[i]["LineWidth"].ToString()) * lineScale;
                            DrawnEllipse.StrokeDashArray = GlobalState.GetDashArray(objectTable.Rows[i]["LineStyle"].ToString());
                            DrawnEllipse.Width = width; DrawnEllipse.Height = height;
                            aiti.Children.Add(DrawnEllipse);
                        }
                        else if (objectTable.Rows[i]["ObjectName"].ToString() == "FOval")
                        {
                            // Same as "Oval" but filled with the LineColor brush.
                            DrawnEllipse = new Ellipse();
                            DrawnEllipse.Name = objectTable.Rows[i]["ObjectName"].ToString() + objectTable.Rows[i]["ObjectSeq"].ToString();
                            DrawnEllipse.Fill = GetChartBrush(objectTable.Rows[i]["LineColor"].ToString());
                            if (x1 < x2) Canvas.SetLeft(DrawnEllipse, x1);
                            else Canvas.SetLeft(DrawnEllipse, x2);
                            if (y1 < y2) Canvas.SetTop(DrawnEllipse, y1);
                            else Canvas.SetTop(DrawnEllipse, y2);
                            DrawnEllipse.Stroke = GetChartBrush(objectTable.Rows[i]["LineColor"].ToString());
                            DrawnEllipse.StrokeThickness = Convert.ToDouble(objectTable.Rows[i]["LineWidth"].ToString()) * lineScale;
                            DrawnEllipse.StrokeDashArray = GlobalState.GetDashArray(objectTable.Rows[i]["LineStyle"].ToString());
                            DrawnEllipse.Width = width; DrawnEllipse.Height = height;
                            aiti.Children.Add(DrawnEllipse);
                        }
                        else if (objectTable.Rows[i]["ObjectName"].ToString() == "Poly")
                        {
                            // The Polygon column must hold at least four comma-separated numbers:
                            // the x and y of the first control point, then the x and y of the
                            // second. A single cubic Bezier runs from (x1,y1) to (x2,y2). For
                            // example, "10,20,30,40" gives control points (10,20) and (30,40)
                            // before scaling. Fewer than four values throws, and the catch reports
                            // it.
                            double controlX1, controlX2, controlY1, controlY2;
                            controlX1 = 0; controlX2 = 0; controlY1 = 0; controlY2 = 0;
                            string[] polygon = { "" }; char[] separator = new char[1]; separator[0] = ',';
                            polygon = objectTable.Rows[i]["Polygon"].ToString().Split(separator);
                            controlX1 = (Convert.ToDouble(polygon[0]) + DesignOffsetX) * scaleX;
                            controlX2 = (Convert.ToDouble(polygon[2]) + DesignOffsetX) * scaleX;
                            controlY1 = (Convert.ToDouble(polygon[1]) + DesignOffsetY) * scaleY;
                            controlY2 = (Convert.ToDouble(polygon[3]) + DesignOffsetY) * scaleY;
                            DrawnPath = new System.Windows.Shapes.Path();
                            DrawnPath.Name = objectTable.Rows[i]["ObjectName"].ToString() + objectTable.Rows[i]["ObjectSeq"].ToString();
                            PathFigure figure = new PathFigure();
                            figure.StartPoint = new System.Windows.Point(Convert.ToDouble(x1), Convert.ToDouble(y1));
                            BezierSegment curve = new BezierSegment();
                            curve.Point1 = new System.Windows.Point(controlX1, controlY1);
                            curve.Point2 = new System.Windows.Point(controlX2, controlY2);
                            curve.Point3 = new System.Windows.Point(Convert.ToDouble(x2), Convert.ToDouble(y2));
                            figure.Segments.Add(curve);
                            // The geometry holds one open figure with no fill, so only the stroked
                            // curve shows.
                            System.Windows.Media.PathGeometry geometry = new System.Windows.Media.PathGeometry();
                            geometry.Figures.Add(figure);
                            DrawnPath.Stroke = GetChartBrush(objectTable.Rows[i]["LineColor"].ToString());
                            DrawnPath.StrokeThickness = Convert.ToDouble(objectTable.Rows[i]["LineWidth"].ToString()) * lineScale;
                            DrawnPath.StrokeDashArray = GlobalState.GetDashArray(objectTable.Rows[i]["LineStyle"].ToString());
                            DrawnPath.Data = geometry;
                            aiti.Children.Add(DrawnPath);
                        }
                        else if (objectTable.Rows[i]["ObjectName"].ToString().StartsWith("Img-"))
                        {
                            // An "Img-" row sets aiti's background rather than adding a child. Its
                            // coordinates are not used, a later "Img-" row replaces an earlier
                            // one, and the ImageBrush stretches the image over all of aiti by
                            // default.
                            System.Windows.Media.ImageBrush imageBrush = new ImageBrush();
                            // ChartImageFolder is used as a folder prefix and must end with a separator. It is
                            // switched to the BW folder only for styles that start with "Black".
                            imageBrush.ImageSource = new BitmapImage(new Uri(ChartImageFolder + objectTable.Rows[i]["ImgName"].ToString()));
                            aiti.Background = imageBrush;
                        }
                        else PlotChartFromDesign2(objectTable.Rows[i]["ObjectName"].ToString(), x1, y1, x2, y2, fontScale);
                    }
                    // Labels are placed after every shape, so the text is added last and draws on
                    // top. The population name comes from the first design row.
                    PlotPopulationLabels(fontScale, objectTable.Rows[0]["PopulationName"].ToString());
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "PlotChartChalit()");
            }
        }
        /// <summary>
        /// Draws three rings of twelve houses. Each house gets one sign-number TextBlock plus one
        /// TextBlock for each planet in that sign, placed from the ChartPopMaster rows for the
        /// given population name. The method depends on DesignChartWidth and DesignChartHeight from
        /// PlotChartObjects. It also converts OriginX and OriginY in place.
        /// </summary>
        void PlotPopulationLabels(double fontScale, string populationName)
        {
            System.Windows.Controls.TextBlock textBlock;
            try
            {
                System.Data.DataTable populationTable; DataRow[] rows;
                // ChartStyleNo is fixed to 1 before LoadChartLabels runs and is then copied into
                // ActiveStyleCode.
                ChartStyleNo = 1;
                LoadChartLabels();
                int labelX = 0, labelY = 0;
                double[] offset = null;
                string label = "Su";
                // The position arrays are recreated on every call. Planet slots are indexed by
                // PlanetNo, which is at most 12 here, and house slots by HouseIndex from 0 to 11.
                // Each ring overwrites the previous ring's entries, so after the method returns
                // they hold the last ring's positions.
                PlanetTextPositions = new int[13, 2];
                HouseTextPositions = new int[12, 2];
                ActiveStyleCode = ChartStyleNo;
                populationTable = new System.Data.DataTable();
                double widthScale = 1d, heightScale = 1d;
                // These are the same axis scales that PlotChartObjects used, rebuilt from the
                // shared fields.
                widthScale = InnerWidth / DesignChartWidth;
                heightScale = InnerHeight / DesignChartHeight;
                fontScale /= DesignChartHeight;
                // Moves the OriginX and OriginY origins into canvas pixels. Running this method twice
                // without resetting them would scale them twice.
                OriginX = DesignOffsetX + OriginX * widthScale;
                OriginY = DesignOffsetY + OriginY * heightScale;
                // The mean of the two axis scales sizes every font and is passed to
                // CalculatePopulationOffset. For example, widthScale 0.5 and heightScale 0.7 give
                // 0.6.
                double averageScale = (widthScale + heightScale) / 2d;
                // These defaults apply only to houses with no matching row. For example,
                // TextSize10 14, BitFieldWidth 2 and FontSizeOffset 1 give 13, and times 0.6 that
                // truncates to 7.
                double labelSize = ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset;
                CurrentFontSize = (int)ChartFonts.TextSize10;
                // Variants other than 0 and 11 start 5 points smaller before the offset and scale
                // are applied. For example, 14 becomes 9, plus 1 gives 10, and times 0.6 truncates
                // to 6.
                if (ChartVariant != 0 && ChartVariant != 11) CurrentFontSize = (int)(ChartFonts.TextSize10 - 5d);
                CurrentFontSize += FontSizeOffset;
                CurrentFontSize = (int)(CurrentFontSize * averageScale);
                labelSize = (int)(labelSize * averageScale);
                string query = "";
                AltCounter = 0;
                // Only LanguageCode 0 rows are read, sorted by PopulationNo. Each house's rows are
                // then filtered from this table in memory with DataTable.Select.
                query = "Select * from ChartPopMaster where PopulationName like '" + EscapeSqlText(populationName) + "' and LanguageCode=0 order by PopulationNo";
                populationTable = DallaRa.DBModule.GetDataTable(query, "ChartMaster", false);
                // An empty population table leaves the chart without any labels.
                if (populationTable.Rows.Count > 0)
                {
                    // LastPlanetNo is how many PlanetSignCodes entries (indexes 1 through LastPlanetNo) are checked against
                    // each sign.
                    if (ChartTypeCode == 81 || DallaRa.GlobalFunction.OptUNP) LastPlanetNo = 12;
                    else if (ChartTypeCode == 82) LastPlanetNo = 10;
                    else LastPlanetNo = 9;
                    HouseIndex = 0;
                    // Copies BaseLabels entries 0 through 12 into DisplayLabels, which supplies
                    // the planet label text below.
                    while (HouseIndex < 13) { DisplayLabels[HouseIndex] = BaseLabels[HouseIndex]; HouseIndex++; }
                    DisplayLabels[10] = BaseLabels[10];
                    // houseOffset maps HouseIndex 0–11 onto the ChartPopMaster HouseNo range of
                    // the current ring.
                    ActiveStyleCode = ChartStyleNo; int houseOffset = 1;
                    // Ring 0 uses HouseNo 1–12, ring 1 uses 13–24, and ring 2 uses 25–36. Each
                    // ring also sets ChartTypeCode before LoadChartArray refills PlanetSignCodes.
                    for (int i = 0; i < 3; i++)
                    {
                        // ChartTypeCode is overwritten for each ring and is left at 63 when the
                        // method ends. LastPlanetNo was already chosen from the value the field
                        // held before this loop.
                        if (i == 0) { ChartTypeCode = 0; houseOffset = 1; }
                        else if (i == 1) { ChartTypeCode = 64; houseOffset = 13; }
                        else if (i == 2) { ChartTypeCode = 63; houseOffset = 25; }
                        LoadChartArray();
                        // Under code 62 the starting sign comes from HouseSequence[1]. Otherwise
                        // it comes from PlanetSignCodes[0], as refilled by LoadChartArray.
                        if (ChartTypeCode == 62) HouseSign = HouseSequence[1];
                        else HouseSign = PlanetSignCodes[0];
                        // CenterY is the sign whose planets are listed in the current house. It
                        // steps forward one sign per house and wraps from 12 to 1.
                        CenterY = HouseSign;
                        // The counters are reset at the start of each ring so that nothing carries
                        // over from the ring before.
                        AltCounter = 0; Cursor = 0; RunningSign = HouseSequence[1];
                        for (HouseIndex = 0; HouseIndex < 12; HouseIndex++)
                        {
                            PopulationBase = 0;
                            // Counts the PlanetSignCodes entries that fall in this sign. One more than that
                            // count is the Population layout to look for first. For example, 2
                            // matches look up Population 3 first.
                            for (PlanetNo = 1; PlanetNo <= LastPlanetNo; PlanetNo++)
                            {
                                if (PlanetSignCodes[PlanetNo] == HouseSign) PopulationBase = PopulationBase + 1;
                            }
                            // PlanetNo is reused here as the search step added to PopulationBase.
                            PlanetNo = 0; PopulationBase = PopulationBase + 1;
                            // Tries Population values PopulationBase, PopulationBase+1 and so on,
                            // up to PopulationBase+14, for this HouseNo, and stops at the first
                            // one that has rows. For example, a base of 3 with rows only for
                            // Population 5 stops at step 2. When none match, rows stays empty and
                            // the defaults apply.
                            do
                            {
                                rows = populationTable.Select("HouseNo=" + (HouseIndex + houseOffset).ToString() + " and Population=" + (PopulationBase + PlanetNo).ToString(), "PopulationNo ASC");
                                if (rows.Length != 0) break;
                                PlanetNo++;
                            } while (PlanetNo < 15);
                            // HouseSign is 1-based here, so HouseSign 0 would index NumberLabels[-1] and throw.
                            label = NumberLabels[HouseSign - 1];
                            // With no matching rows the label stays at 0,0, and its alignment
                            // falls back to Center.
                            labelX = 0; labelY = 0;
                            if (rows.Length > 0)
                            {
                                // Size is (FontSize + TextSize10 − BitFieldWidth + FontSizeOffset)
                                // × averageScale. labelSize keeps the fraction, and
                                // Convert.ToInt32 rounds CurrentFontSize to the nearest even value
                                // on ties. For example, FontSize 2 plus 13, times 0.6, gives 9.
                                // Sign numbers use CurrentFontSize, which shrinks to 70% outside
                                // variants 0 and 11.
                                labelSize = (Convert.ToInt32(rows[0]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * averageScale; CurrentFontSize = Convert.ToInt32((Convert.ToInt32(rows[0]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * averageScale);
                                if (ChartVariant != 0 && ChartVariant != 11) CurrentFontSize = (int)(CurrentFontSize * 0.7);
                                // Row 0 of the chosen population places the sign number. Later
                                // rows, indexed by AltCounter, place the planets.
                                offset = CalculatePopulationOffset(Convert.ToInt32(rows[0]["X"]), Convert.ToInt32(rows[0]["Y"]), rows[0]["Align"].ToString(), averageScale, label.Length, OriginX, OriginY, widthScale, heightScale, Convert.ToDouble(rows[0]["Width"]));
                                labelX = Convert.ToInt32(offset[0]);
                                labelY = Convert.ToInt32(offset[1]);
                            }
                            HouseTextPositions[HouseIndex, 0] = labelX;
                            HouseTextPositions[HouseIndex, 1] = labelY;
                            textBlock = new System.Windows.Controls.TextBlock();
                            // A "tx" prefix on the Uid marks sign-number blocks, while planet
                            // blocks take the bare HouseIndex. Sign numbers are coloured from
                            // ColorRampB by sign.
                            textBlock.Uid = "tx" + HouseIndex.ToString();
                            textBlock.Text = NumberLabels[HouseSign - 1].ToString();
                            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(ColorScheme.ColorRampB[HouseSign - 1]);
                            textBlock.FontFamily = ChartFonts.TextFamily25;
                            textBlock.FontSize = (double)CurrentFontSize;
                            // Row 0's Align, Width, Height and Angle are applied. textBlock is
                            // passed by ref, so ApplyTextLayout works on this same block.
                            if (rows.Length > 0)
                                ApplyTextLayout(rows[0]["Align"].ToString(), widthScale, heightScale, Convert.ToDouble(rows[0]["Width"]), Convert.ToDouble(rows[0]["Height"]), Convert.ToInt32(rows[0]["Angle"]), ref textBlock);
                            else
                                textBlock.TextAlignment = TextAlignment.Center;
                            Canvas.SetLeft(textBlock, (double)(labelX));
                            Canvas.SetTop(textBlock, (double)(labelY));
                            aiti.Children.Add(textBlock);
                            AltCounter = 0;
                            // Lists each planet whose sign equals CenterY. AltCounter counts the
                            // matches so that the nth planet uses rows[n]. A layout chosen as
                            // count plus one holds one sign row plus one row per planet, so with 2
                            // planets rows[1] and rows[2] are used.
                            for (PlanetNo = 1; PlanetNo <= LastPlanetNo; PlanetNo++)
                            {
                                if (PlanetSignCodes[PlanetNo] == CenterY)
                                {
                                    AltCounter = AltCounter + 1;
                                    label = DisplayLabels[PlanetNo];
                                    labelX = 0; labelY = 0;
                                    if (rows.Length > 0)
                                    {
                                        labelSize = (Convert.ToInt32(rows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * averageScale; CurrentFontSize = Convert.ToInt32((Convert.ToInt32(rows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * averageScale);
                                        // Planet labels in variants other than 0 and 11 shrink to
                                        // 80% of CurrentFontSize. That value is set on CurrentFontSize only, while the
                                        // font below uses labelSize.
                                        if (ChartVariant != 0 && ChartVariant != 11) CurrentFontSize = (int)(CurrentFontSize * 0.8);
                                        offset = CalculatePopulationOffset(Convert.ToInt32(rows[AltCounter]["X"]), Convert.ToInt32(rows[AltCounter]["Y"]), rows[AltCounter]["Align"].ToString(), averageScale, label.Length, OriginX, OriginY, widthScale, heightScale, Convert.ToDouble(rows[AltCounter]["Width"]));
                                        labelX = Convert.ToInt32(offset[0]);
                                        labelY = Convert.ToInt32(offset[1]);
                                    }
                                    PlanetTextPositions[PlanetNo, 0] = labelX;
                                    PlanetTextPositions[PlanetNo, 1] = labelY;
                                    textBlock = new System.Windows.Controls.TextBlock();
                                    textBlock.Uid = HouseIndex.ToString();
                                    textBlock.Text = DisplayLabels[PlanetNo];
                                    textBlock.Uid = HouseIndex.ToString();
                                    textBlock.FontFamily = ChartFonts.TextFamily10;
                                    textBlock.FontSize = labelSize;
                                    // Alignment and angle come from row 0, the sign-number row,
                                    // even for planet labels. Only the size and position come from
                                    // rows[AltCounter].
                                    if (rows.Length > 0)
                                        ApplyTextLayout(rows[0]["Align"].ToString(), widthScale, heightScale, Convert.ToDouble(rows[0]["Width"]), Convert.ToDouble(rows[0]["Height"]), Convert.ToInt32(rows[0]["Angle"]), ref textBlock);
                                    else
                                        textBlock.TextAlignment = TextAlignment.Center;
                                    // Planet colours are indexed by PlanetNo in ColorRampA, so
                                    // each planet keeps its own colour in every house.
                                    textBlock.Foreground = new System.Windows.Media.SolidColorBrush(ColorScheme.ColorRampA[PlanetNo]);
                                    Canvas.SetLeft(textBlock, (double)(labelX));
                                    Canvas.SetTop(textBlock, (double)(labelY));
                                    aiti.Children.Add(textBlock);
                                }
                            }
                            // Moves both running signs forward one step with wraparound, so 12
                            // becomes 1.
                            CenterY = CenterY + 1;
                            if (CenterY > 12) CenterY = CenterY - 12;
                            RunningSign = RunningSign + 1;
                            if (RunningSign > 12) RunningSign = RunningSign - 12;
                            // Under code 62 the next house takes its sign from
                            // HouseSequence[HouseIndex + 2]; for example, after HouseIndex 0 it
                            // reads HouseSequence[2]. Otherwise HouseSign follows CenterY.
                            if (ChartTypeCode == 62)
                            {
                                // Past the end of HouseSequence, HouseSign becomes 0.
                                if (HouseIndex + 2 < HouseSequence.Length) HouseSign = HouseSequence[HouseIndex + 2];
                                else HouseSign = 0;
                            }
                            else
                                HouseSign = CenterY;
                        }
                    }
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message + "PlotPopulationChalit()"); }
        }
    }
} //Class
