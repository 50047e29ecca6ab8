/*
 * Draws a stored chart design onto ChartCanvas and manages the population text labels placed over
 * it. DrawChartDesign reads shape rows for a design, scales them to the requested area and adds
 * WPF shapes, while ResizeChart sizes the canvas and its border. LoadHouseRows fills the
 * houseTable cache from ChartPopMaster and empties the canvas. RefreshGrid then builds designTable
 * from that cache, or from the database when the cache has no match, binds it to LabelGrid and
 * places a TextBlock per row via AddPopulationLabel and PositionLabel. SaveGridChanges writes the
 * current page's edits back into houseTable, keyed by the combo selections and activePageNumber.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using Microsoft.Win32;
using DallaRa;
using System.Data;
using System.Xml.Linq;
using System.Windows.Shapes;

namespace ChartMaster
{
    /// <summary>
    /// Interaction logic for ChartPopulation.xaml
    /// </summary>
    public sealed partial class ChartPopulation : UserControl
    {
        #region Master 생성
        /// <summary>
        /// Reads every shape row of the named design and adds one shape per recognised ObjectName
        /// to ChartCanvas, scaled so the design's stored ChartW by ChartH area fills Width by
        /// Height, offset by startX and startY. Rows whose ObjectName matches no branch are skipped
        /// without error.
        /// </summary>
        private void DrawChartDesign(string strGeoName, double startX, double startY, double Width, double Height)
        {
            // Single quotes in the name are doubled so the value stays inside the SQL string
            // literal. Rows come back in ObjectSeq order, which is also the order shapes are
            // added, so later rows draw on top of earlier ones.
            string getGeo_info = "Select * from ChartDesign where DesignName like " + "'" + (strGeoName ?? "").Replace("'", "''") + "'" + " order by ObjectSeq";

            // An empty result leaves the canvas unchanged.
            DataTable geoTable = DallaRa.DBModule.GetDataTable(getGeo_info, "ChartMaster", false);
            if (geoTable.Rows.Count > 0)
            {
                double Rateh = 0.0;
                double Ratev = 0.0;

                // The scale comes only from the first row's ChartW and ChartH; every row is
                // assumed to share them. Example: a 600 wide area over ChartW 300 gives Rateh 2.0.
                Rateh = Width / Convert.ToDouble(geoTable.Rows[0]["ChartW"]); //__캔버스창/원본사이즈
                Ratev = Height / Convert.ToDouble(geoTable.Rows[0]["ChartH"]); //__캔버스창/원본사이즈

                double new_X1 = 0.0;
                double new_X2 = 0.0;
                double new_Y1 = 0.0;
                double new_Y2 = 0.0;

                for (int i = 0; i < geoTable.Rows.Count; i++)
                {
                    // Stored coordinates are converted to integers, then scaled and offset. With
                    // Rateh 2.0 and startX 10, a stored X1 of 50 becomes 110.
                    new_X1 = (Convert.ToInt32(geoTable.Rows[i]["X1"]) * Rateh) + startX;	//_시작좌표+(작성원본좌표*배율)
                    new_X2 = (Convert.ToInt32(geoTable.Rows[i]["X2"]) * Rateh) + startX;	//_시작좌표+(작성원본좌표*배율)
                    new_Y1 = (Convert.ToInt32(geoTable.Rows[i]["Y1"]) * Ratev) + startY;	//_시작좌표+(작성원본좌표*배율)
                    new_Y2 = (Convert.ToInt32(geoTable.Rows[i]["Y2"]) * Ratev) + startY;	//_시작좌표+(작성원본좌표*배율)
                    if (geoTable.Rows[i]["ObjectName"].ToString() == "line")
                    {
                        // Each non-Poly branch resets the shared polygonPoints field to an empty
                        // string; the Poly branch leaves it as it was.
                        polygonPoints = "";
                        lastLine = new Line();
                        // The element name joins type and sequence, so a "line" row with ObjectSeq
                        // 4 is named "line4".
                        lastLine.Name = geoTable.Rows[i]["ObjectName"].ToString() + geoTable.Rows[i]["ObjectSeq"].ToString();
                        // For lines and closed shapes the Polygon column holds a rotation angle in
                        // degrees, applied as a layout transform.
                        lastLine.LayoutTransform = new RotateTransform(Convert.ToDouble(geoTable.Rows[i]["Polygon"]));
                        lastLine.Stroke = GetColorBrush(geoTable.Rows[i]["LineColor"].ToString());
                        lastLine.StrokeThickness = Convert.ToDouble(geoTable.Rows[i]["LineWidth"].ToString());
                        lastLine.StrokeDashArray = ButtonColors.ParseDashArray(geoTable.Rows[i]["LineStyle"].ToString());
                        lastLine.X1 = new_X1;
                        lastLine.Y1 = new_Y1;
                        lastLine.X2 = new_X2;
                        lastLine.Y2 = new_Y2;
                        ChartCanvas.Children.Add(lastLine);
                    }
                    else if (geoTable.Rows[i]["ObjectName"].ToString() == "Rect")
                    {
                        polygonPoints = "";
                        lastRectangle = new Rectangle();
                        lastRectangle.Name = geoTable.Rows[i]["ObjectName"].ToString() + geoTable.Rows[i]["ObjectSeq"].ToString();
                        // A Rectangle is placed by its top-left corner, so the smaller X and
                        // smaller Y are used whichever order the two corners were stored in. For
                        // X1 200 and X2 80, Left is 80.
                        if (new_X1 < new_X2)
                        {
                            Canvas.SetLeft(lastRectangle, new_X1);
                        }
                        else
                        {
                            Canvas.SetLeft(lastRectangle, new_X2);
                        }
                        if (new_Y1 < new_Y2)
                        {
                            Canvas.SetTop(lastRectangle, new_Y1);
                        }
                        else
                        {
                            Canvas.SetTop(lastRectangle, new_Y2);
                        }

                        lastRectangle.LayoutTransform = new RotateTransform(Convert.ToDouble(geoTable.Rows[i]["Polygon"]));
                        lastRectangle.Stroke = GetColorBrush(geoTable.Rows[i]["LineColor"].ToString());
                        lastRectangle.StrokeThickness = Convert.ToDouble(geoTable.Rows[i]["LineWidth"].ToString());
                        lastRectangle.StrokeDashArray = ButtonColors.ParseDashArray(geoTable.Rows[i]["LineStyle"].ToString());
                        // Absolute differences keep the size positive when the corners are stored
                        // reversed: X1 200 and X2 80 give Width 120.
                        lastRectangle.Width = Math.Abs(new_X2 - new_X1);
                        lastRectangle.Height = Math.Abs(new_Y2 - new_Y1);
                        ChartCanvas.Children.Add(lastRectangle);
                    }
                    else if (geoTable.Rows[i]["ObjectName"].ToString() == "FRect")
                    {
                        polygonPoints = "";
                        lastRectangle = new Rectangle();
                        lastRectangle.Name = geoTable.Rows[i]["ObjectName"].ToString() + geoTable.Rows[i]["ObjectSeq"].ToString();
                        // The filled variant differs from "Rect" only by this opaque white fill.
                        lastRectangle.Fill = new System.Windows.Media.SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
                        if (new_X1 < new_X2)
                        {
                            Canvas.SetLeft(lastRectangle, new_X1);
                        }
                        else
                        {
                            Canvas.SetLeft(lastRectangle, new_X2);
                        }
                        if (new_Y1 < new_Y2)
                        {
                            Canvas.SetTop(lastRectangle, new_Y1);
                        }
                        else
                        {
                            Canvas.SetTop(lastRectangle, new_Y2);
                        }
                        lastRectangle.LayoutTransform = new RotateTransform(Convert.ToDouble(geoTable.Rows[i]["Polygon"]));
                        lastRectangle.Stroke = GetColorBrush(geoTable.Rows[i]["LineColor"].ToString());

                        lastRectangle.StrokeThickness = Convert.ToDouble(geoTable.Rows[i]["LineWidth"].ToString());
                        lastRectangle.StrokeDashArray = ButtonColors.ParseDashArray(geoTable.Rows[i]["LineStyle"].ToString());
                        lastRectangle.Width = Math.Abs(new_X2 - new_X1);
                        lastRectangle.Height = Math.Abs(new_Y2 - new_Y1);
                        ChartCanvas.Children.Add(lastRectangle);
                    }
                    else if (geoTable.Rows[i]["ObjectName"].ToString() == "Circle")
                    {
                        polygonPoints = "";
                        ellipseShape = new Ellipse();
                        ellipseShape.Name = geoTable.Rows[i]["ObjectName"].ToString() + geoTable.Rows[i]["ObjectSeq"].ToString();
                        if (new_X1 < new_X2)
                        {
                            Canvas.SetLeft(ellipseShape, new_X1);
                        }
                        else
                        {
                            Canvas.SetLeft(ellipseShape, new_X2);
                        }
                        if (new_Y1 < new_Y2)
                        {
                            Canvas.SetTop(ellipseShape, new_Y1);
                        }
                        else
                        {
                            Canvas.SetTop(ellipseShape, new_Y2);
                        }

                        ellipseShape.LayoutTransform = new RotateTransform(Convert.ToDouble(geoTable.Rows[i]["Polygon"]));
                        ellipseShape.Stroke = GetColorBrush(geoTable.Rows[i]["LineColor"].ToString());
                        ellipseShape.StrokeThickness = Convert.ToDouble(geoTable.Rows[i]["LineWidth"].ToString());
                        ellipseShape.StrokeDashArray = ButtonColors.ParseDashArray(geoTable.Rows[i]["LineStyle"].ToString());
                        // Height is taken from the X span as well, so a "Circle" row draws with
                        // equal width and height; an X span of 40 gives a 40 by 40 ellipse
                        // whatever the Y values are.
                        ellipseShape.Width = Math.Abs(new_X2 - new_X1);
                        ellipseShape.Height = Math.Abs(new_X2 - new_X1);
                        ChartCanvas.Children.Add(ellipseShape);
                    }
                    else if (geoTable.Rows[i]["ObjectName"].ToString() == "FCircle")
                    {
                        polygonPoints = "";
                        ellipseShape = new Ellipse();
                        ellipseShape.Name = geoTable.Rows[i]["ObjectName"].ToString() + geoTable.Rows[i]["ObjectSeq"].ToString();
                        ellipseShape.Fill = new System.Windows.Media.SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
                        if (new_X1 < new_X2)
                        {
                            Canvas.SetLeft(ellipseShape, new_X1);
                        }
                        else
                        {
                            Canvas.SetLeft(ellipseShape, new_X2);
                        }
                        if (new_Y1 < new_Y2)
                        {
                            Canvas.SetTop(ellipseShape, new_Y1);
                        }
                        else
                        {
                            Canvas.SetTop(ellipseShape, new_Y2);
                        }

                        ellipseShape.LayoutTransform = new RotateTransform(Convert.ToDouble(geoTable.Rows[i]["Polygon"]));
                        ellipseShape.Stroke = GetColorBrush(geoTable.Rows[i]["LineColor"].ToString());
                        ellipseShape.StrokeThickness = Convert.ToDouble(geoTable.Rows[i]["LineWidth"].ToString());
                        ellipseShape.StrokeDashArray = ButtonColors.ParseDashArray(geoTable.Rows[i]["LineStyle"].ToString());
                        // As with "Circle", the height repeats the X span, so the filled circle is
                        // round too.
                        ellipseShape.Width = Math.Abs(new_X2 - new_X1);
                        ellipseShape.Height = Math.Abs(new_X2 - new_X1);
                        ChartCanvas.Children.Add(ellipseShape);
                    }
                    else if (geoTable.Rows[i]["ObjectName"].ToString() == "Oval")
                    {
                        polygonPoints = "";
                        ellipseShape = new Ellipse();
                        ellipseShape.Name = geoTable.Rows[i]["ObjectName"].ToString() + geoTable.Rows[i]["ObjectSeq"].ToString();
                        if (new_X1 < new_X2)
                        {
                            Canvas.SetLeft(ellipseShape, new_X1);
                        }
                        else
                        {
                            Canvas.SetLeft(ellipseShape, new_X2);
                        }
                        if (new_Y1 < new_Y2)
                        {
                            Canvas.SetTop(ellipseShape, new_Y1);
                        }
                        else
                        {
                            Canvas.SetTop(ellipseShape, new_Y2);
                        }

                        ellipseShape.LayoutTransform = new RotateTransform(Convert.ToDouble(geoTable.Rows[i]["Polygon"]));
                        ellipseShape.Stroke = GetColorBrush(geoTable.Rows[i]["LineColor"].ToString());

                        ellipseShape.StrokeThickness = Convert.ToDouble(geoTable.Rows[i]["LineWidth"].ToString());
                        ellipseShape.StrokeDashArray = ButtonColors.ParseDashArray(geoTable.Rows[i]["LineStyle"].ToString());
                        // Unlike the circle cases, an oval uses both spans, so it can be stretched
                        // in either direction.
                        ellipseShape.Width = Math.Abs(new_X2 - new_X1);
                        ellipseShape.Height = Math.Abs(new_Y2 - new_Y1);
                        ChartCanvas.Children.Add(ellipseShape);
                    }
                    else if (geoTable.Rows[i]["ObjectName"].ToString() == "FOval")
                    {
                        polygonPoints = "";
                        ellipseShape = new Ellipse();
                        ellipseShape.Name = geoTable.Rows[i]["ObjectName"].ToString() + geoTable.Rows[i]["ObjectSeq"].ToString();
                        ellipseShape.Fill = new System.Windows.Media.SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
                        if (new_X1 < new_X2)
                        {
                            Canvas.SetLeft(ellipseShape, new_X1);
                        }
                        else
                        {
                            Canvas.SetLeft(ellipseShape, new_X2);
                        }
                        if (new_Y1 < new_Y2)
                        {
                            Canvas.SetTop(ellipseShape, new_Y1);
                        }
                        else
                        {
                            Canvas.SetTop(ellipseShape, new_Y2);
                        }

                        ellipseShape.LayoutTransform = new RotateTransform(Convert.ToDouble(geoTable.Rows[i]["Polygon"]));
                        ellipseShape.Stroke = GetColorBrush(geoTable.Rows[i]["LineColor"].ToString());
                        ellipseShape.StrokeThickness = Convert.ToDouble(geoTable.Rows[i]["LineWidth"].ToString());
                        ellipseShape.StrokeDashArray = ButtonColors.ParseDashArray(geoTable.Rows[i]["LineStyle"].ToString());
                        ellipseShape.Width = Math.Abs(new_X2 - new_X1);
                        ellipseShape.Height = Math.Abs(new_Y2 - new_Y1);
                        ChartCanvas.Children.Add(ellipseShape);
                    }
                    else if (geoTable.Rows[i]["ObjectName"].ToString() == "Poly")
                    {
                        // For a "Poly" row the Polygon column is not an angle but a
                        // comma-separated list whose first four values are x1, y1, x2, y2 of the
                        // two Bezier control points. Fewer than four values makes the indexing
                        // below throw.
                        string sTmpPolygon = geoTable.Rows[i]["Polygon"].ToString();
                        string[] xypoly = sTmpPolygon.Split(',');
                        // Control points get the same scale and offset as the end points, so the
                        // curve keeps its shape at any canvas size.
                        double temppoX1 = Convert.ToDouble(xypoly[0].ToString()) * Rateh + startX;
                        double temppoX2 = Convert.ToDouble(xypoly[2].ToString()) * Rateh + startX;
                        double temppoY1 = Convert.ToDouble(xypoly[1].ToString()) * Ratev + startY;
                        double temppoY2 = Convert.ToDouble(xypoly[3].ToString()) * Ratev + startY;

                        lastPath = new Path();
                        lastPath.Name = geoTable.Rows[i]["ObjectName"].ToString() + geoTable.Rows[i]["ObjectSeq"].ToString();

                        PathFigure pathFigure = new PathFigure();
                        // The curve runs from the row's (X1,Y1) to its (X2,Y2), bending toward the
                        // two control points from the Polygon column.
                        pathFigure.StartPoint = new System.Windows.Point(Convert.ToDouble(new_X1), Convert.ToDouble(new_Y1));

                        BezierSegment bezier = new BezierSegment();
                        bezier.Point1 = new System.Windows.Point(temppoX1, temppoY1);
                        bezier.Point2 = new System.Windows.Point(temppoX2, temppoY2);
                        bezier.Point3 = new System.Windows.Point(Convert.ToDouble(new_X2), Convert.ToDouble(new_Y2));

                        // A single cubic segment forms the whole figure; no rotation is applied to
                        // this shape.
                        pathFigure.Segments.Add(bezier);

                        PathGeometry pathgeometry = new PathGeometry();

                        pathgeometry.Figures.Add(pathFigure);
                        lastPath.Stroke = GetColorBrush(geoTable.Rows[i]["LineColor"].ToString());

                        lastPath.StrokeThickness = Convert.ToDouble(geoTable.Rows[i]["LineWidth"].ToString());
                        lastPath.StrokeDashArray = ButtonColors.ParseDashArray(geoTable.Rows[i]["LineStyle"].ToString());
                        lastPath.Data = pathgeometry;
                        ChartCanvas.Children.Add(lastPath);
                    }
                }
            }
        }

        /// <summary>
        /// Sizes the drawing canvas to m_wid by m_hei and makes the surrounding border 2 units
        /// larger in each dimension, e.g. a 800 by 600 canvas sits in a 802 by 602 border.
        /// </summary>
        private void ResizeChart(double m_wid, double m_hei)
        {
            ChartBorder.Width = (m_wid) + 2; ChartBorder.Height = (m_hei) + 2;
            ChartCanvas.Width = (m_wid); ChartCanvas.Height = (m_hei);
        }

        #endregion

        #region Population 생성
        /// <summary>
        /// Loads all label rows for the selected population name, house and population into
        /// houseTable, across all language codes, and empties the canvas before RenderChart runs.
        /// </summary>
        private void LoadHouseRows()
        {
            // Combo indexes are zero-based while the stored HouseNo and Population are one-based,
            // hence the +1; the first house item maps to HouseNo 1.
            object[] popNumber = new object[6] { "Select * from ChartPopMaster where PopulationName like ", "'", PopulationNameCombo.SelectedItem.ToString().Replace("'", "''"), "'", " and HouseNo=", (HouseComboBox.SelectedIndex + 1) + " and Population=" + (PopulationCombo.SelectedIndex + 1) };
            string getPop_num = String.Concat(popNumber);

            DataTable popTable = DallaRa.DBModule.GetDataTable(getPop_num, "ChartMaster", false);

            // The canvas is cleared before RenderChart so shapes and labels from the previous
            // selection do not stay on screen.
            ChartCanvas.Children.Clear();
            RenderChart();
            // When the query returns nothing, houseTable keeps whatever rows it already held.
            if (popTable.Rows.Count > 0)
            {
                // The cache is replaced, not merged, so rows from a previous selection are dropped
                // before the new rows are added.
                houseTable.Rows.Clear();
                for (int i = 0; i < popTable.Rows.Count; i++)
                {
                    DataRow newRow = houseTable.NewRow();
                    newRow["HouseNo"] = popTable.Rows[i]["HouseNo"].ToString();
                    newRow["Population"] = popTable.Rows[i]["Population"].ToString();
                    newRow["PopulationNo"] = Convert.ToInt32(popTable.Rows[i]["PopulationNo"]);
                    newRow["X"] = Convert.ToInt32(popTable.Rows[i]["X"]);
                    newRow["Y"] = Convert.ToInt32(popTable.Rows[i]["Y"]);
                    newRow["Align"] = popTable.Rows[i]["Align"].ToString();
                    newRow["Angle"] = Convert.ToInt32(popTable.Rows[i]["Angle"]);
                    newRow["FontSize"] = Convert.ToInt32(popTable.Rows[i]["FontSize"]);
                    newRow["LanguageCode"] = Convert.ToInt32(popTable.Rows[i]["LanguageCode"]);
                    houseTable.Rows.Add(newRow);
                }
            }
        }
        #endregion


        #region 인구 불러오기(Datagrid)
        /// <summary>
        /// Fills designTable and LabelGrid for one house and population in the current languageCode
        /// and draws a label per row. Cached houseTable rows are used when present; otherwise rows
        /// are read from ChartPopMaster and, if the cache still lacks them, appended to houseTable
        /// so the next call can use the cache.
        /// </summary>
        private void RefreshGrid(int houseNum, int popNum)
        {
            // Cleared first, so the grid ends up empty when neither the cache nor the database has
            // matching rows.
            designTable.Rows.Clear();
            if (houseTable.Rows.Count > 0)
            {
                // Rows are sorted by PopulationNo so grid row order matches label numbering.
                DataRow[] getDBPopu = houseTable.Select("HouseNo=" + houseNum + " and Population=" + popNum + " and LanguageCode=" + languageCode, "PopulationNo ASC");
                if (getDBPopu.Length > 0)
                {
                    // In this branch the font size label shows the first row's value; the database
                    // branches below leave it at the last row's value.
                    FontSizeLabel.Content = getDBPopu[0]["FontSize"].ToString();
                    for (int i = 0; i < getDBPopu.Length; i++)
                    {

                        DataRow newRow = designTable.NewRow();
                        newRow["No"] = getDBPopu[i]["PopulationNo"];
                        newRow["X"] = getDBPopu[i]["X"]; ;
                        newRow["Y"] = getDBPopu[i]["Y"];
                        newRow["Align"] = getDBPopu[i]["Align"];
                        newRow["Angle"] = getDBPopu[i]["Angle"];
                        newRow["Width"] = getDBPopu[i]["Width"];
                        newRow["Height"] = getDBPopu[i]["Height"];
                        designTable.Rows.Add(newRow);

                        // Each grid row gets a matching canvas label named from house, population
                        // and PopulationNo, so calling this again replaces labels instead of
                        // stacking duplicates.
                        AddPopulationLabel(houseNum, popNum, Convert.ToInt32(getDBPopu[i]["PopulationNo"]), Convert.ToInt32(getDBPopu[i]["FontSize"]), Convert.ToInt32(getDBPopu[i]["X"]), Convert.ToInt32(getDBPopu[i]["Y"]), getDBPopu[i]["Align"].ToString(), Convert.ToDouble(getDBPopu[i]["Width"]), Convert.ToDouble(getDBPopu[i]["Height"]));
                    }

                    // Setting ItemsSource to null first forces the grid to rebind to the refreshed
                    // view.
                    LabelGrid.ItemsSource = null;
                    LabelGrid.ItemsSource = designTable.DefaultView;
                    // activePageNumber is one-based, so page 1 selects grid row 0.
                    LabelGrid.SelectedIndex = activePageNumber - 1;
                }
                else
                {
                    // Cache miss for this key: the same rows are read from the database, filtered
                    // by population name, house, population and language code and ordered by
                    // PopulationNo.
                    object[] popNumber = new object[9] { "Select * from ChartPopMaster where PopulationName like '", PopulationNameCombo.SelectedItem.ToString().Replace("'", "''"), "' and HouseNo like '", houseNum, "' and Population like '", popNum, "' and LanguageCode=", languageCode, " order by PopulationNo" };

                    string getPop_num = String.Concat(popNumber);

                    DataTable popTable = DallaRa.DBModule.GetDataTable(getPop_num, "ChartMaster", false);
                    if (popTable.Rows.Count > 0)
                    {
                        for (int i = 0; i < popTable.Rows.Count; i++)
                        {
                            DataRow newRow = designTable.NewRow();
                            newRow["No"] = popTable.Rows[i]["PopulationNo"];
                            newRow["X"] = popTable.Rows[i]["X"];
                            newRow["Y"] = popTable.Rows[i]["Y"];
                            newRow["Align"] = popTable.Rows[i]["Align"];
                            newRow["Angle"] = popTable.Rows[i]["Angle"];
                            newRow["Width"] = popTable.Rows[i]["Width"];
                            newRow["Height"] = popTable.Rows[i]["Height"];
                            designTable.Rows.Add(newRow);


                            AddPopulationLabel(houseNum, popNum, Convert.ToInt32(popTable.Rows[i]["PopulationNo"]), Convert.ToInt32(popTable.Rows[i]["FontSize"]), Convert.ToInt32(popTable.Rows[i]["X"]), Convert.ToInt32(popTable.Rows[i]["Y"]), popTable.Rows[i]["Align"].ToString(),
                                                                                                    Convert.ToDouble(popTable.Rows[i]["Width"]), Convert.ToDouble(popTable.Rows[i]["Height"]));


                            // Overwritten on every row, so the label ends with the last row's font
                            // size.
                            FontSizeLabel.Content = popTable.Rows[i]["FontSize"].ToString();
                        }
                        // Checks the cache again before appending, so these rows are added only
                        // when no cached row has this house, population and language code.
                        getDBPopu = houseTable.Select("HouseNo='" + houseNum + "' and Population='" + popNum + "' and LanguageCode=" + languageCode, "PopulationNo ASC");
                        if (getDBPopu.Length == 0)
                        {
                            for (int i = 0; i < popTable.Rows.Count; i++)
                            {
                                DataRow poprow = houseTable.NewRow();
                                poprow["HouseNo"] = popTable.Rows[i]["HouseNo"].ToString();
                                poprow["Population"] = popTable.Rows[i]["Population"].ToString();
                                poprow["PopulationNo"] = Convert.ToInt32(popTable.Rows[i]["PopulationNo"]);
                                poprow["X"] = Convert.ToInt32(popTable.Rows[i]["X"]);
                                poprow["Y"] = Convert.ToInt32(popTable.Rows[i]["Y"]);
                                poprow["Align"] = popTable.Rows[i]["Align"].ToString();
                                poprow["Angle"] = Convert.ToInt32(popTable.Rows[i]["Angle"]);
                                // Width and Height are stored as integers in the cache, so
                                // fractional sizes from the database are rounded when the rows are
                                // later served from houseTable.
                                poprow["Width"] = Convert.ToInt32(popTable.Rows[i]["Width"]);
                                poprow["Height"] = Convert.ToInt32(popTable.Rows[i]["Height"]);
                                poprow["FontSize"] = Convert.ToInt32(popTable.Rows[i]["FontSize"]);
                                poprow["LanguageCode"] = Convert.ToInt32(popTable.Rows[i]["LanguageCode"]);
                                houseTable.Rows.Add(poprow);
                            }
                        }

                        LabelGrid.ItemsSource = null;
                        LabelGrid.ItemsSource = designTable.DefaultView;
                        LabelGrid.SelectedIndex = activePageNumber - 1;
                    }
                }
            }
            else
            {
                // Empty-cache path: identical to the cache-miss path above but reached when
                // houseTable holds no rows at all.
                string getPopu = "Select * from ChartPopMaster where PopulationName like " + "'" + PopulationNameCombo.SelectedItem.ToString().Replace("'", "''") + "'"
                       + " and HouseNo like " + "'" + houseNum + "'"
                       + " and Population like " + "'" + popNum + "'"
                       + " and LanguageCode=" + languageCode + " order by PopulationNo";

                DataTable popTable = DallaRa.DBModule.GetDataTable(getPopu, "ChartMaster", false);
                if (popTable.Rows.Count > 0)
                {
                    for (int i = 0; i < popTable.Rows.Count; i++)
                    {
                        DataRow newRow = designTable.NewRow();
                        newRow["No"] = popTable.Rows[i]["PopulationNo"];
                        newRow["X"] = popTable.Rows[i]["X"];
                        newRow["Y"] = popTable.Rows[i]["Y"];
                        newRow["Align"] = popTable.Rows[i]["Align"];
                        newRow["Angle"] = popTable.Rows[i]["Angle"];
                        newRow["Width"] = popTable.Rows[i]["Width"];
                        newRow["Height"] = popTable.Rows[i]["Height"];
                        designTable.Rows.Add(newRow);

                        AddPopulationLabel(houseNum, popNum, Convert.ToInt32(popTable.Rows[i]["PopulationNo"]), Convert.ToInt32(popTable.Rows[i]["FontSize"]), Convert.ToInt32(popTable.Rows[i]["X"]), Convert.ToInt32(popTable.Rows[i]["Y"]),
                                                                                popTable.Rows[i]["Align"].ToString(), Convert.ToDouble(popTable.Rows[i]["Width"]), Convert.ToDouble(popTable.Rows[i]["Height"]));
                        FontSizeLabel.Content = popTable.Rows[i]["FontSize"].ToString();
                    }


                    // After this path the cache holds the loaded rows, so the next call for the
                    // same key takes the cached branch.
                    DataRow[] getDBPopu = houseTable.Select("HouseNo='" + houseNum + "' and Population='" + popNum + "' and LanguageCode=" + languageCode, "PopulationNo ASC");
                    if (getDBPopu.Length == 0)
                    {
                        for (int i = 0; i < popTable.Rows.Count; i++)
                        {
                            DataRow poprow = houseTable.NewRow();
                            poprow["HouseNo"] = popTable.Rows[i]["HouseNo"].ToString();
                            poprow["Population"] = popTable.Rows[i]["Population"].ToString();
                            poprow["PopulationNo"] = Convert.ToInt32(popTable.Rows[i]["PopulationNo"]);
                            poprow["X"] = Convert.ToInt32(popTable.Rows[i]["X"]);
                            poprow["Y"] = Convert.ToInt32(popTable.Rows[i]["Y"]);
                            poprow["Align"] = popTable.Rows[i]["Align"].ToString();
                            poprow["Angle"] = Convert.ToInt32(popTable.Rows[i]["Angle"]);
                            poprow["Width"] = Convert.ToInt32(popTable.Rows[i]["Width"]);
                            poprow["Height"] = Convert.ToInt32(popTable.Rows[i]["Height"]);
                            poprow["FontSize"] = Convert.ToInt32(popTable.Rows[i]["FontSize"]);
                            poprow["LanguageCode"] = Convert.ToInt32(popTable.Rows[i]["LanguageCode"]);
                            houseTable.Rows.Add(poprow);
                        }
                    }

                    LabelGrid.ItemsSource = null;
                    LabelGrid.ItemsSource = designTable.DefaultView;
                    LabelGrid.SelectedIndex = activePageNumber - 1;

                }
            }
        }
        #endregion

        /// <summary>
        /// Creates or replaces the TextBlock for one population entry and adds it to ChartCanvas.
        /// Every label shows the current LabelTextBox text, not per-row text.
        /// </summary>
        private void AddPopulationLabel(int m_preH, int m_preN, int m_preP, int m_fontsize, int m_X, int m_Y, string m_align, double m_Wid, double m_Hei)
        {
            // The stored size is divided by ten, e.g. 120 becomes 12.0; this scaled value is
            // passed to PositionLabel while the TextBlock itself gets the raw size.
            double setFontPoint = Convert.ToDouble(m_fontsize) / 10;
            int m_prePopu = Convert.ToInt32(m_preN);
            int m_preHouse = Convert.ToInt32(m_preH);

            // Population comes before house in the name: house 2, population 3, entry 5 gives
            // "Pop_3_2_5".
            currentBlockName = "Pop_" + m_prePopu + "_" + m_preHouse + "_" + m_preP;
            activeBlock = (System.Windows.Controls.TextBlock)LogicalTreeHelper.FindLogicalNode(ChartCanvas, currentBlockName);

            // An existing label with the same name is removed first, so the canvas never holds two
            // blocks for one entry.
            if (activeBlock != null)
            {
                ChartCanvas.Children.Remove(activeBlock);
            }
            activeBlock = new System.Windows.Controls.TextBlock();
            activeBlock.Name = currentBlockName;
            activeBlock.HorizontalAlignment = HorizontalAlignment.Center;
            activeBlock.VerticalAlignment = VerticalAlignment.Center;
            activeBlock.Foreground = Brushes.Blue;
            activeBlock.FontWeight = System.Windows.FontWeights.Bold;
            activeBlock.FontFamily = fontFamily;
            activeBlock.Text = LabelTextBox.Text;
            activeBlock.FontSize = Convert.ToDouble(m_fontsize);

            // Positioning runs before the block is added to the canvas, so it appears in place
            // from the start.
            PositionLabel(m_X, m_Y, m_align, setFontPoint, LabelTextBox.Text.Length, m_Wid, m_Hei);

            ChartCanvas.Children.Add(activeBlock);
        }

        /// <summary>
        /// Places activeBlock with its top-left corner at (m_XX, m_YY). A zero or NaN width leaves
        /// the block auto-sized and centred in text; any other width gives a fixed-width pink box
        /// aligned per m_alignX.
        /// </summary>
        private void PositionLabel(int m_XX, int m_YY, string m_alignX, double m_fontsize, int m_txtlength, double m_Wid, double m_Hei)
        {
            // Double.CompareTo treats NaN as equal to NaN, so this test catches an unset width
            // that a plain == comparison would miss.
            if (m_Wid == 0 || double.NaN.CompareTo(m_Wid) == 0)
            {
                activeBlock.TextAlignment = TextAlignment.Center;
                Canvas.SetTop(activeBlock, m_YY);
                Canvas.SetLeft(activeBlock, m_XX);
            }
            else
            {
                // Any value other than "Left" or "Right", including an empty string, falls back to
                // centred text.
                if (m_alignX == "Left")
                {
                    activeBlock.TextAlignment = TextAlignment.Left;
                }
                else if (m_alignX == "Right")
                {
                    activeBlock.TextAlignment = TextAlignment.Right;
                }
                else
                {
                    activeBlock.TextAlignment = TextAlignment.Center;
                }

                // The pink background shows the extent of a fixed-size label box on the canvas.
                activeBlock.Background = Brushes.LightPink;
                activeBlock.Width = m_Wid;
                // A height of zero or less leaves Height unset, so the block grows to fit its
                // text.
                if (m_Hei > 0)
                {
                    activeBlock.Height = m_Hei;
                }

                Canvas.SetTop(activeBlock, m_YY);
                Canvas.SetLeft(activeBlock, m_XX);
            }
        }

        /// <summary>
        /// Stores the current page's label position in houseTable. If a cached row exists for the
        /// selected house, population and activePageNumber, its coordinates are updated; otherwise
        /// designTable rows from the current page onward are appended to the cache.
        /// </summary>
        private void SaveGridChanges()
        {
            // Builds a DataTable filter such as "HouseNo=1 and Population=2 and PopulationNo=3"
            // from the one-based combo selections and page number.
            object[] mCateDesign = new object[6] { "HouseNo=", (HouseComboBox.SelectedIndex + 1), " and Population=", (PopulationCombo.SelectedIndex + 1), " and PopulationNo=", activePageNumber };

            DataRow[] getModiInfo = houseTable.Select(String.Concat(mCateDesign), "PopulationNo ASC");

            if (getModiInfo.Length > 0)
            {
                // Walks every cached row rather than the Select result, updating each one whose
                // house, population and number match; duplicate matches are all updated.
                for (int i = 0; i < houseTable.Rows.Count; i++)
                {
                    if (Convert.ToInt32(houseTable.Rows[i]["HouseNo"]) == (HouseComboBox.SelectedIndex + 1) && Convert.ToInt32(houseTable.Rows[i]["Population"]) == (PopulationCombo.SelectedIndex + 1) && activePageNumber == Convert.ToInt32(houseTable.Rows[i]["PopulationNo"]))	//_같은 번호인것은
                    {
                        // The row's X and Y columns are taken from the minX and maxX fields of the
                        // control.
                        houseTable.Rows[i]["X"] = minX;	//_시작O
                        houseTable.Rows[i]["Y"] = maxX;	//_시작y
                        // AcceptChanges commits the edits, so the updated rows are no longer
                        // marked as modified in houseTable.
                        houseTable.AcceptChanges();
                    }
                }
            }
            else
            {
                DataRow popDef;
                if (designTable.Rows.Count > 0)
                {
                    // Copies starts at the current page's row, so with activePageNumber 3 and five
                    // design rows, grid rows 2, 3 and 4 are appended and rows 0 and 1 are not.
                    for (int i = activePageNumber - 1; i < designTable.Rows.Count; i++)
                    {
                        popDef = houseTable.NewRow();
                        popDef["HouseNo"] = HouseComboBox.SelectedIndex + 1;
                        popDef["Population"] = PopulationCombo.SelectedIndex + 1;
                        popDef["PopulationNo"] = Convert.ToInt32(designTable.Rows[i]["No"]);
                        popDef["X"] = Convert.ToInt32(designTable.Rows[i]["X"]);
                        popDef["Y"] = Convert.ToInt32(designTable.Rows[i]["Y"]);
                        popDef["Align"] = designTable.Rows[i]["Align"].ToString();
                        popDef["Angle"] = Convert.ToInt32(designTable.Rows[i]["Angle"]);
                        popDef["Width"] = Convert.ToInt32(designTable.Rows[i]["Width"]);
                        popDef["Height"] = Convert.ToInt32(designTable.Rows[i]["Height"]);

                        // Every appended row takes the font size shown in FontSizeLabel and the
                        // current languageCode, not values from the design row.
                        popDef["FontSize"] = Convert.ToInt32(FontSizeLabel.Content);
                        popDef["LanguageCode"] = languageCode;
                        houseTable.Rows.Add(popDef);
                    }
                }
            }
        }
    }
}
