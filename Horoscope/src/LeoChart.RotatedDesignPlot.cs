/*
 * Builds one chart as a WPF Canvas from rows of a stored chart design and places it on aiti, then
 * hands off to PlotPopulationForDesign3. GlobalState.LoadSingleChartDesign runs first, and the
 * method then reads GlobalState.SingleChartDesignTable. Each row's X1/Y1/X2/Y2 are scaled from the
 * design's ChartW/ChartH size to the requested w/h and drawn as a line, rectangle, ellipse, Bezier
 * path or background image, depending on ObjectName. The shape fields LineShape, DrawnRectangle,
 * DrawnEllipse and DrawnPath are reassigned for every matching row, so afterwards each one holds
 * the last shape of its kind. Any exception stops the whole plot and is reported in a message box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Collections.ObjectModel;   //ObservableCollection

namespace Horoscope
{
    /// <summary>
    /// LeoChart.xaml에 대한 상호 작용 논리
    /// </summary>
    public sealed partial class LeoChart : UserControl
    {
        /// <summary>
        /// Draws the design at left/top with a target size of w by h. The rotate argument is not
        /// applied to any shape here; it is only passed on to PlotPopulationForDesign3.
        /// </summary>
        private void PlotChartFromDesign5(string designName, string basedesignName, double left, double top, double w, double h, double rotate) {
            try{
                // All shapes go into this canvas first, and it reaches aiti only after the loop
                // has finished without an exception.
                Canvas chart = new Canvas();    //차트 canvas 생성
				// ChartStyleNo and ChartTypeCode come from the control, and every row read below
				// comes from the table this call leaves in GlobalState.
				GlobalState.LoadSingleChartDesign(basedesignName, designName, ChartStyleNo, ChartTypeCode);
                double widthRatio = 1, heightRatio = 1, CusRatio = 1;
                if (GlobalState.SingleChartDesignTable.Rows.Count > 0)
                {
                    // Row 0's ChartW/ChartH is the design's base size. For example, w = 400 with
                    // ChartW = 800 gives widthRatio 0.5, so a stored X of 300 lands at 150.
                    widthRatio = w / Convert.ToDouble(GlobalState.SingleChartDesignTable.Rows[0]["ChartW"]);
                    heightRatio = h / Convert.ToDouble(GlobalState.SingleChartDesignTable.Rows[0]["ChartH"]);
                    // Starts with no background; an "Img-" row below may set an image brush in its
                    // place.
                    chart.Background = null;
                    // The ratios above keep the sign of w and h, so a negative w gives negative
                    // scaled X values, while the canvas size itself is always positive.
                    chart.Width = Math.Abs(w);  //w는 음수가 들어오기 때문에 절대값 처리
                    chart.Height = Math.Abs(h); //h는 음수가 들어오기 때문에 절대값 처리
                    Canvas.SetTop(chart, top);
                    Canvas.SetLeft(chart, left);
                    // The smaller of the two ratios scales stroke widths. With widthRatio 0.5 and
                    // heightRatio 0.8, CusRatio is 0.5, so a LineWidth of 2 draws 1 unit thick.
                    CusRatio = (widthRatio > heightRatio) ? heightRatio : widthRatio;
                    // Each row becomes at most one shape. A row whose ObjectName matches none of
                    // the branches below is skipped without error, and the rows are drawn in table
                    // order, so later shapes paint over earlier ones.
                    for (int intCount = 0; intCount < GlobalState.SingleChartDesignTable.Rows.Count; intCount++)   //차트 그림 그리기(데이터베이스에 있는 데이터에서 해당 도형 하나씩 가져와서 그리기)
                    {
                        //도형의 좌표에 비율을 곱해서 값을 넣어줌
                        double _LastX = Convert.ToInt32(GlobalState.SingleChartDesignTable.Rows[intCount]["X1"]) * widthRatio;
                        // Stored coordinates go through Convert.ToInt32 before scaling, so the
                        // design values are taken as whole numbers and any fraction comes only
                        // from the ratio.
                        double _LastX1 = Convert.ToInt32(GlobalState.SingleChartDesignTable.Rows[intCount]["X2"]) * widthRatio;
                        double _LastY = Convert.ToInt32(GlobalState.SingleChartDesignTable.Rows[intCount]["Y1"]) * heightRatio;
                        double _LastY1 = Convert.ToInt32(GlobalState.SingleChartDesignTable.Rows[intCount]["Y2"]) * heightRatio;

                        // ObjectName is compared by exact, case-sensitive string equality; "line"
                        // is lowercase, while the other kinds start with a capital letter.
                        if (GlobalState.SingleChartDesignTable.Rows[intCount]["ObjectName"].ToString() == "line")
                        {
                            // LineShape is a field, not a local, so each line row replaces the
                            // previous reference after that line is already on the canvas.
                            LineShape = new Line();
                            // The name joins ObjectName and ObjectSeq, for example "line" and "3"
                            // give "line3". WPF's Name setter rejects strings that are not valid
                            // identifiers, which would end the plot in the catch below.
                            LineShape.Name = GlobalState.SingleChartDesignTable.Rows[intCount]["ObjectName"].ToString() + GlobalState.SingleChartDesignTable.Rows[intCount]["ObjectSeq"].ToString();
                            // For shapes, the Polygon column is read as a rotation angle in
                            // degrees; for "Poly" rows the same column holds control-point
                            // coordinates instead.
                            LineShape.LayoutTransform = new RotateTransform(Convert.ToDouble(GlobalState.SingleChartDesignTable.Rows[intCount]["Polygon"]));//회전각도
                            LineShape.Stroke = this.GetChartBrush(GlobalState.SingleChartDesignTable.Rows[intCount]["LineColor"].ToString());//선색상
                            // The design's line width shrinks or grows with the smaller scale
                            // ratio, so strokes keep their proportion when the chart is stretched
                            // unevenly.
                            LineShape.StrokeThickness = Convert.ToDouble(GlobalState.SingleChartDesignTable.Rows[intCount]["LineWidth"].ToString()) * CusRatio;//라인굵기
                            LineShape.StrokeDashArray = GlobalState.GetDashArray(GlobalState.SingleChartDesignTable.Rows[intCount]["LineStyle"].ToString());//선스타일
                            // A Line's endpoints are set directly in canvas coordinates, so no
                            // Canvas.SetLeft/SetTop is needed here, unlike the boxed shapes below.
                            LineShape.X1 = _LastX;//X1
                            LineShape.Y1 = _LastY;//Y1
                            LineShape.X2 = _LastX1;//X2
                            LineShape.Y2 = _LastY1;//Y2
                            chart.Children.Add(LineShape);
                        }
                        else if (GlobalState.SingleChartDesignTable.Rows[intCount]["ObjectName"].ToString() == "Rect")
                        {
                            DrawnRectangle = new Rectangle();
                            DrawnRectangle.Name = GlobalState.SingleChartDesignTable.Rows[intCount]["ObjectName"].ToString() + GlobalState.SingleChartDesignTable.Rows[intCount]["ObjectSeq"].ToString();
                            // The box is anchored at the smaller X and Y, so reversed corners
                            // still draw. For example, scaled X1 = 150 and X2 = 50 put the left
                            // edge at 50, with a width of 100.
                            if (_LastX < _LastX1) Canvas.SetLeft(DrawnRectangle, _LastX); else Canvas.SetLeft(DrawnRectangle, _LastX1);
                            if (_LastY < _LastY1) Canvas.SetTop(DrawnRectangle, _LastY); else Canvas.SetTop(DrawnRectangle, _LastY1);
                            DrawnRectangle.LayoutTransform = new RotateTransform(Convert.ToDouble(GlobalState.SingleChartDesignTable.Rows[intCount]["Polygon"]));//회전각도
                            DrawnRectangle.Stroke = this.GetChartBrush(GlobalState.SingleChartDesignTable.Rows[intCount]["LineColor"].ToString());
                            DrawnRectangle.StrokeThickness = Convert.ToDouble(GlobalState.SingleChartDesignTable.Rows[intCount]["LineWidth"].ToString()) * CusRatio;
                            DrawnRectangle.StrokeDashArray = GlobalState.GetDashArray(GlobalState.SingleChartDesignTable.Rows[intCount]["LineStyle"].ToString());
                            // The absolute difference keeps the size non-negative whichever corner
                            // was stored first.
                            DrawnRectangle.Width = Math.Abs(_LastX1 - _LastX);
                            DrawnRectangle.Height = Math.Abs(_LastY1 - _LastY);
                            chart.Children.Add(DrawnRectangle);
                        }
                        else if (GlobalState.SingleChartDesignTable.Rows[intCount]["ObjectName"].ToString() == "FRect")
                        {
                            DrawnRectangle = new Rectangle();
                            DrawnRectangle.Name = GlobalState.SingleChartDesignTable.Rows[intCount]["ObjectName"].ToString() + GlobalState.SingleChartDesignTable.Rows[intCount]["ObjectSeq"].ToString();
                            // Filled rectangles use LineColor for both the fill and the stroke, so
                            // the outline is the same color as the interior.
                            DrawnRectangle.Fill = this.GetChartBrush(GlobalState.SingleChartDesignTable.Rows[intCount]["LineColor"].ToString());//채우기 색상
                            if (_LastX < _LastX1) Canvas.SetLeft(DrawnRectangle, _LastX); else Canvas.SetLeft(DrawnRectangle, _LastX1);
                            if (_LastY < _LastY1) Canvas.SetTop(DrawnRectangle, _LastY); else Canvas.SetTop(DrawnRectangle, _LastY1);
                            DrawnRectangle.LayoutTransform = new RotateTransform(Convert.ToDouble(GlobalState.SingleChartDesignTable.Rows[intCount][
                                                                    "Polygon"]));//회전각도
                            DrawnRectangle.Stroke = this.GetChartBrush(GlobalState.SingleChartDesignTable.Rows[intCount]["LineColor"].ToString());
                            DrawnRectangle.StrokeThickness = Convert.ToDouble(GlobalState.SingleChartDesignTable.Rows[intCount]["LineWidth"].ToString()) * CusRatio;
                            DrawnRectangle.StrokeDashArray = GlobalState.GetDashArray(GlobalState.SingleChartDesignTable.Rows[intCount]["LineStyle"].ToString());
                            DrawnRectangle.Width = Math.Abs(_LastX1 - _LastX);
                            DrawnRectangle.Height = Math.Abs(_LastY1 - _LastY);
                            chart.Children.Add(DrawnRectangle);
                        }
                        else if (GlobalState.SingleChartDesignTable.Rows[intCount]["ObjectName"].ToString() == "Circle")
                        {
                            // "Circle" differs from "Oval" only in its height below: Y1/Y2 still
                            // choose the top edge, but they do not affect the size.
                            DrawnEllipse = new Ellipse();
                            DrawnEllipse.Name = GlobalState.SingleChartDesignTable.Rows[intCount]["ObjectName"].ToString() + GlobalState.SingleChartDesignTable.Rows[intCount]["ObjectSeq"].ToString();
                            if (_LastX < _LastX1) Canvas.SetLeft(DrawnEllipse, _LastX); else Canvas.SetLeft(DrawnEllipse, _LastX1);
                            if (_LastY < _LastY1) Canvas.SetTop(DrawnEllipse, _LastY); else Canvas.SetTop(DrawnEllipse, _LastY1);
                            DrawnEllipse.LayoutTransform = new RotateTransform(Convert.ToDouble(GlobalState.SingleChartDesignTable.Rows[intCount]["Polygon"]));//회전각도
                            DrawnEllipse.Stroke = this.GetChartBrush(GlobalState.SingleChartDesignTable.Rows[intCount]["LineColor"].ToString());
                            DrawnEllipse.StrokeThickness = Convert.ToDouble(GlobalState.SingleChartDesignTable.Rows[intCount]["LineWidth"].ToString()) * CusRatio;
                            DrawnEllipse.StrokeDashArray = GlobalState.GetDashArray(GlobalState.SingleChartDesignTable.Rows[intCount]["LineStyle"].ToString());
                            DrawnEllipse.Width = Math.Abs(_LastX1 - _LastX);
                            // Height is taken from the X extent, so the result is always round.
                            // For example, X 50→150 and Y 20→60 give a 100 by 100 circle whose top
                            // is at 20.
                            DrawnEllipse.Height = Math.Abs(_LastX1 - _LastX);
                            chart.Children.Add(DrawnEllipse);
                        }
                        else if (GlobalState.SingleChartDesignTable.Rows[intCount]["ObjectName"].ToString() == "FCircle")
                        {
                            DrawnEllipse = new Ellipse();
                            DrawnEllipse.Name = GlobalState.SingleChartDesignTable.Rows[intCount]["ObjectName"].ToString() + GlobalState.SingleChartDesignTable.Rows[intCount]["ObjectSeq"].ToString();
                            // Like FRect, the fill and the stroke both use LineColor.
                            DrawnEllipse.Fill = this.GetChartBrush(GlobalState.SingleChartDesignTable.Rows[intCount]["LineColor"].ToString());//채우기 색상
                            if (_LastX < _LastX1) Canvas.SetLeft(DrawnEllipse, _LastX); else Canvas.SetLeft(DrawnEllipse, _LastX1);
                            if (_LastY < _LastY1) Canvas.SetTop(DrawnEllipse, _LastY); else Canvas.SetTop(DrawnEllipse, _LastY1);
                            DrawnEllipse.LayoutTransform = new RotateTransform(Convert.ToDouble(GlobalState.SingleChartDesignTable.Rows[intCount]["Polygon"]));//회전각도
                            DrawnEllipse.Stroke = this.GetChartBrush(GlobalState.SingleChartDesignTable.Rows[intCount]["LineColor"].ToString());
                            DrawnEllipse.StrokeThickness = Convert.ToDouble(GlobalState.SingleChartDesignTable.Rows[intCount]["LineWidth"].ToString()) * CusRatio;
                            DrawnEllipse.StrokeDashArray = GlobalState.GetDashArray(GlobalState.SingleChartDesignTable.Rows[intCount]["LineStyle"].ToString());
                            DrawnEllipse.Width = Math.Abs(_LastX1 - _LastX);
                            // As with "Circle", the height copies the horizontal extent, so the Y
                            // span is ignored for size.
                            DrawnEllipse.Height = Math.Abs(_LastX1 - _LastX);
                            chart.Children.Add(DrawnEllipse);
                        }
                        else if (GlobalState.SingleChartDesignTable.Rows[intCount]["ObjectName"].ToString() == "Oval")
                        {
                            DrawnEllipse = new Ellipse();
                            DrawnEllipse.Name = GlobalState.SingleChartDesignTable.Rows[intCount]["ObjectName"].ToString() + GlobalState.SingleChartDesignTable.Rows[intCount]["ObjectSeq"].ToString();
                            if (_LastX < _LastX1) Canvas.SetLeft(DrawnEllipse, _LastX); else Canvas.SetLeft(DrawnEllipse, _LastX1);
                            if (_LastY < _LastY1) Canvas.SetTop(DrawnEllipse, _LastY); else Canvas.SetTop(DrawnEllipse, _LastY1);
                            DrawnEllipse.LayoutTransform = new RotateTransform(Convert.ToDouble(GlobalState.SingleChartDesignTable.Rows[intCount]["Polygon"]));//회전각도
                            DrawnEllipse.Stroke = this.GetChartBrush(GlobalState.SingleChartDesignTable.Rows[intCount]["LineColor"].ToString());
                            DrawnEllipse.StrokeThickness = Convert.ToDouble(GlobalState.SingleChartDesignTable.Rows[intCount]["LineWidth"].ToString()) * CusRatio;
                            DrawnEllipse.StrokeDashArray = GlobalState.GetDashArray(GlobalState.SingleChartDesignTable.Rows[intCount]["LineStyle"].ToString());
                            DrawnEllipse.Width = Math.Abs(_LastX1 - _LastX);
                            // Unlike "Circle", the height comes from the Y extent, so an "Oval"
                            // fills the whole X1/Y1–X2/Y2 box.
                            DrawnEllipse.Height = Math.Abs(_LastY1 - _LastY);
                            chart.Children.Add(DrawnEllipse);
                        }
                        else if (GlobalState.SingleChartDesignTable.Rows[intCount]["ObjectName"].ToString() == "FOval")
                        {
                            DrawnEllipse = new Ellipse();
                            DrawnEllipse.Name = GlobalState.SingleChartDesignTable.Rows[intCount]["ObjectName"].ToString() + GlobalState.SingleChartDesignTable.Rows[intCount]["ObjectSeq"].ToString();
                            DrawnEllipse.Fill = this.GetChartBrush(GlobalState.SingleChartDesignTable.Rows[intCount]["LineColor"].ToString());//채우기 색상
                            if (_LastX < _LastX1) Canvas.SetLeft(DrawnEllipse, _LastX); else Canvas.SetLeft(DrawnEllipse, _LastX1);
                            if (_LastY < _LastY1) Canvas.SetTop(DrawnEllipse, _LastY); else Canvas.SetTop(DrawnEllipse, _LastY1);
                            DrawnEllipse.LayoutTransform = new RotateTransform(Convert.ToDouble(GlobalState.SingleChartDesignTable.Rows[intCount]["Polygon"]));//회전각도
                            DrawnEllipse.Stroke = this.GetChartBrush(GlobalState.SingleChartDesignTable.Rows[intCount]["LineColor"].ToString());
                            DrawnEllipse.StrokeThickness = Convert.ToDouble(GlobalState.SingleChartDesignTable.Rows[intCount]["LineWidth"].ToString()) * CusRatio;
                            DrawnEllipse.StrokeDashArray = GlobalState.GetDashArray(GlobalState.SingleChartDesignTable.Rows[intCount]["LineStyle"].ToString());
                            DrawnEllipse.Width = Math.Abs(_LastX1 - _LastX);
                            DrawnEllipse.Height = Math.Abs(_LastY1 - _LastY);
                            chart.Children.Add(DrawnEllipse);
                        }
                        else if (GlobalState.SingleChartDesignTable.Rows[intCount]["ObjectName"].ToString() == "Poly")
                        {
                            // Polygon must hold at least four comma-separated numbers,
                            // "c1x,c1y,c2x,c2y". Fewer make the indexing below throw, which aborts
                            // the whole chart.
                            string[] arr1 = GlobalState.SingleChartDesignTable.Rows[intCount]["Polygon"].ToString().Split(',');
                            // The control points are scaled by the same ratios as the endpoints,
                            // so the curve keeps its shape relative to the box.
                            double _LastbX = Convert.ToDouble(arr1[0]) * widthRatio;//베지어 곡선 첫번째 컨트롤 포인트 X좌표
                            double _LastbX1 = Convert.ToDouble(arr1[2]) * widthRatio;//베지어 곡선 두번째 컨트롤 포인트 X좌표
                            double _LastbY = Convert.ToDouble(arr1[1]) * heightRatio;//베지어 곡선 첫번째 컨트롤 포인트 Y좌표
                            double _LastbY1 = Convert.ToDouble(arr1[3]) * heightRatio;//베지어 곡선 두번째 컨트롤 포인트 Y좌표
                            DrawnPath = new Path();
                            DrawnPath.Name = GlobalState.SingleChartDesignTable.Rows[intCount]["ObjectName"].ToString() + GlobalState.SingleChartDesignTable.Rows[intCount]["ObjectSeq"].ToString();//Path에 이름 지정하기
                            PathFigure myPathFigure = new PathFigure();
                            // The cubic Bezier runs from (X1,Y1) to (X2,Y2), bending toward the
                            // two Polygon control points.
                            myPathFigure.StartPoint = new Point(Convert.ToDouble(_LastX), Convert.ToDouble(_LastY));//베지어 곡선의 시작점의 _LastX와 _LastY로 지정
                            BezierSegment bezierSegment = new BezierSegment();
                            bezierSegment.Point1 = new Point(_LastbX, _LastbY);
                            bezierSegment.Point2 = new Point(_LastbX1, _LastbY1);
                            bezierSegment.Point3 = new Point(Convert.ToDouble(_LastX1), Convert.ToDouble(_LastY1));
                            myPathFigure.Segments.Add(bezierSegment);
                            PathGeometry myPathGeometry = new PathGeometry();
                            myPathGeometry.Figures.Add(myPathFigure);
                            // The path gets a stroke but no fill and no rotation, because the
                            // Polygon column is already used for its control points.
                            DrawnPath.Stroke = this.GetChartBrush(GlobalState.SingleChartDesignTable.Rows[intCount]["LineColor"].ToString());
                            DrawnPath.StrokeThickness = Convert.ToDouble(GlobalState.SingleChartDesignTable.Rows[intCount]["LineWidth"].ToString()) * CusRatio;
                            DrawnPath.StrokeDashArray = GlobalState.GetDashArray(GlobalState.SingleChartDesignTable.Rows[intCount]["LineStyle"].ToString());
                            DrawnPath.Data = myPathGeometry;
                            chart.Children.Add(DrawnPath);
                        }
                        else if (GlobalState.SingleChartDesignTable.Rows[intCount]["ObjectName"].ToString().StartsWith("Img-") == true)
                        {
                            // An "Img-" row adds no shape. It only replaces the canvas background,
                            // so if several such rows exist, the last one in the table wins.
                            ImageBrush ImageBrush1 = new ImageBrush();
                            // The image URI is ChartImageFolder with ImgName appended directly, so ChartImageFolder must
                            // already end with whatever separator the path needs.
                            ImageBrush1.ImageSource = new BitmapImage(new Uri(ChartImageFolder + GlobalState.SingleChartDesignTable.Rows[intCount]["ImgName"].ToString()));
                            // An ImageBrush stretches to fill by default, so the image is scaled
                            // to the canvas's absolute w by h size.
                            chart.Background = ImageBrush1;
                        }

                    }
                }
                // With an empty design table, the loop never runs, and a canvas with no size or
                // position is still added here, before the Rows[0] read on the next line throws.
                aiti.Children.Add(chart);
                // The same scale ratios and placement are passed on so the population plot lines
                // up with the shapes. The population name comes from row 0, as ChartW/ChartH do.
                PlotPopulationForDesign3(widthRatio, heightRatio, GlobalState.SingleChartDesignTable.Rows[0]["PopulationName"].ToString(), left, top, w, h, rotate);

            }
            catch(Exception e1)
            {
                // Any failure in loading, parsing or drawing lands here. The method name is
                // appended straight after the message with no separator, and when the failure
                // happens inside the loop, no part of the chart is added to aiti.
                MessageBox.Show(e1.Message + "PlotChartFromDesign()");
            }
        }
    }
}
