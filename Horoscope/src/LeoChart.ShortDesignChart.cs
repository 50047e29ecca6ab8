/*
 * Draws a chart layout and its labels from design tables. PlotChart3 loads the short design into
 * GlobalState.ShortDesignTable and scales each row from the first row's ChartW/ChartH onto the
 * requested Width and Height. It adds lines, rectangles, ellipses, Bezier paths or a background
 * image to a new canvas placed at X1, Y1 on aiti, then calls PlotPopulation2 with the same ratios.
 * PlotPopulation2 lays a second canvas over the same area, with one sign-number label per house
 * and one label per planet in that house's sign, each positioned from rows of
 * GlobalState.ShortPopTable. Both methods overwrite shared instance fields such as OriginX,
 * HouseSign, PlanetNo and the shape fields as they go, and both catch any exception and show its
 * message in a message box.
 */
using System;

using System.Data;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Windows.Controls;

namespace Horoscope
{
    public sealed partial class LeoChart : UserControl
    {
  /// <summary>
  /// str and grno are passed, with ChartStyleNo and ChartTypeCode, to GlobalState.LoadShortDesign,
  /// which fills ShortDesignTable. X1, Y1, Width and Height place and size the drawing canvas. Size
  /// is not used here and is only passed on to PlotPopulation2. The canvas is added to aiti even
  /// when the table has no rows, in which case it stays unsized and empty.
  /// </summary>
  private void PlotChart3(string str, string grno, double X1, double Y1, double Width, double Height, double Size)
  {
    try
    {
      Canvas canvas = new Canvas();
      // This must run before any ShortDesignTable read below, because the table is shared global
      // state. Whatever this load leaves in it is also what the PopulationName lookup at the end
      // reads.
      GlobalState.LoadShortDesign(grno, str, this.ChartStyleNo, this.ChartTypeCode);
      // The ratios stay at 1.0 unless the table has rows.
      double CWRatio = 1.0;
      double CHRatio = 1.0;
      double ChartLWRatio = 1.0;
      if (GlobalState.ShortDesignTable.Rows.Count > 0)
      {
        // Design coordinates are in the units of row 0's ChartW and ChartH, and those two values
        // are used for every row. For example, a design 400 wide drawn at Width 200 gives CWRatio
        // 0.5, so a design X of 120 lands at 60.
        CWRatio =
          Width /
          Convert.ToDouble(GlobalState.ShortDesignTable.Rows[0]["ChartW"]);
        CHRatio =
          Height /
          Convert.ToDouble(GlobalState.ShortDesignTable.Rows[0]["ChartH"]);
        canvas.Background = null;
        // Math.Abs keeps the canvas size non-negative, while the ratios above keep the sign of
        // Width and Height. A negative Width therefore gives negative scaled X coordinates.
        canvas.Width = Math.Abs(Width);
        canvas.Height = Math.Abs(Height);
        Canvas.SetTop(canvas, Y1);
        Canvas.SetLeft(canvas, X1);
        ChartLWRatio = CWRatio;
        if (CWRatio > CHRatio)
        {
          ChartLWRatio = CHRatio;
        }
        double ChartX1 = 0.0;
        double ChartY1 = 0.0;
        double ChartX2 = 0.0;
        double ChartY2 = 0.0;
        // Each row becomes at most one element. Rows are added in table order, so later rows sit
        // on top of earlier ones within this canvas.
        for (int i = 0; i < GlobalState.ShortDesignTable.Rows.Count; i++)
        {
          // Coordinates are converted to whole design units before scaling, so the scaled result
          // can be fractional while the stored value cannot.
          ChartX1 =
            Convert.ToInt32(GlobalState.ShortDesignTable.Rows[i]["X1"]) * CWRatio;
          ChartX2 =
            Convert.ToInt32(GlobalState.ShortDesignTable.Rows[i]["X2"]) * CWRatio;
          ChartY1 =
            Convert.ToInt32(GlobalState.ShortDesignTable.Rows[i]["Y1"]) * CHRatio;
          ChartY2 =
            Convert.ToInt32(GlobalState.ShortDesignTable.Rows[i]["Y2"]) * CHRatio;
          // ObjectName selects the shape, and the match is case-sensitive. A value such as "Line"
          // falls to the default branch and draws nothing unless it starts with "Img-".
          switch (GlobalState.ShortDesignTable.Rows[i]["ObjectName"].ToString())
          {
            case "line":
              // LineShape, DrawnRectangle, DrawnEllipse and DrawnPath are instance fields
              // reassigned for every row. After the loop, each one refers only to the last element
              // of its kind.
              this.LineShape =
                new Line();
              // Name joins ObjectName and ObjectSeq, so "line" and 3 give "line3". WPF requires
              // Name to be a valid identifier, so a pair that does not form one makes this setter
              // throw, and the catch ends the whole plot.
              this.LineShape.Name =
                GlobalState.ShortDesignTable.Rows[i]["ObjectName"].ToString()
                  + GlobalState.ShortDesignTable.Rows[i]["ObjectSeq"].ToString();
              // For every shape except Poly, the Polygon column is read as a rotation angle in
              // degrees. As a LayoutTransform, the rotation is applied during layout, so it
              // affects the element's layout bounds.
              this.LineShape.LayoutTransform =
                new RotateTransform(
                  Convert.ToDouble(GlobalState.ShortDesignTable.Rows[i]["Polygon"]));
              this.LineShape.Stroke =
                this.GetChartBrush(
                  GlobalState.ShortDesignTable.Rows[i]["LineColor"].ToString());
              // LineWidth is parsed from its string form and scaled by the smaller ratio. For
              // example, a width of 2 at ChartLWRatio 0.5 gives a stroke of 1.
              this.LineShape.StrokeThickness =
                Convert.ToDouble(
                  GlobalState.ShortDesignTable.Rows[i]["LineWidth"].ToString())
                  * ChartLWRatio;
              this.LineShape.StrokeDashArray =
                GlobalState.GetDashArray(
                  GlobalState.ShortDesignTable.Rows[i]["LineStyle"].ToString());
              // Line endpoints are used as given, so a line may run in any direction. Unlike the
              // rectangle and ellipse cases, no corner ordering is needed.
              this.LineShape.X1 = ChartX1;
              this.LineShape.Y1 = ChartY1;
              this.LineShape.X2 = ChartX2;
              this.LineShape.Y2 = ChartY2;
              canvas.Children.Add(this.LineShape);
              break;
            case "Rect":
              this.DrawnRectangle =
                new Rectangle();
              this.DrawnRectangle.Name =
                GlobalState.ShortDesignTable.Rows[i]["ObjectName"].ToString()
                  + GlobalState.ShortDesignTable.Rows[i]["ObjectSeq"].ToString();
              // A Rectangle is placed by its top-left corner, so the smaller coordinate of each
              // pair is used and the design may store the corners in either order. For example, X1
              // 80 and X2 20 put the left edge at 20, and the width below becomes 60.
              if (ChartX1 < ChartX2)
              {
                Canvas.SetLeft(this.DrawnRectangle, ChartX1);
              }
              else
              {
                Canvas.SetLeft(this.DrawnRectangle, ChartX2);
              }
              if (ChartY1 < ChartY2)
              {
                Canvas.SetTop(this.DrawnRectangle, ChartY1);
              }
              else
              {
                Canvas.SetTop(this.DrawnRectangle, ChartY2);
              }
              this.DrawnRectangle.LayoutTransform =
                new RotateTransform(
                  Convert.ToDouble(GlobalState.ShortDesignTable.Rows[i]["Polygon"]));
              this.DrawnRectangle.Stroke =
                this.GetChartBrush(
                  GlobalState.ShortDesignTable.Rows[i]["LineColor"].ToString());
              this.DrawnRectangle.StrokeThickness =
                Convert.ToDouble(
                  GlobalState.ShortDesignTable.Rows[i]["LineWidth"].ToString())
                  * ChartLWRatio;
              this.DrawnRectangle.StrokeDashArray =
                GlobalState.GetDashArray(
                  GlobalState.ShortDesignTable.Rows[i]["LineStyle"].ToString());
              this.DrawnRectangle.Width =
                Math.Abs(ChartX2 - ChartX1);
              this.DrawnRectangle.Height =
                Math.Abs(ChartY2 - ChartY1);
              canvas.Children.Add(this.DrawnRectangle);
              break;
            // FRect differs from Rect only by also filling with the LineColor brush, so its fill
            // and stroke share the same colour.
            case "FRect":
              this.DrawnRectangle =
                new Rectangle();
              this.DrawnRectangle.Name =
                GlobalState.ShortDesignTable.Rows[i]["ObjectName"].ToString()
                  + GlobalState.ShortDesignTable.Rows[i]["ObjectSeq"].ToString();
              this.DrawnRectangle.Fill =
                this.GetChartBrush(
                  GlobalState.ShortDesignTable.Rows[i]["LineColor"].ToString());
              if (ChartX1 < ChartX2)
              {
                Canvas.SetLeft(this.DrawnRectangle, ChartX1);
              }
              else
              {
                Canvas.SetLeft(this.DrawnRectangle, ChartX2);
              }
              if (ChartY1 < ChartY2)
              {
                Canvas.SetTop(this.DrawnRectangle, ChartY1);
              }
              else
              {
                Canvas.SetTop(this.DrawnRectangle, ChartY2);
              }
              this.DrawnRectangle.LayoutTransform =
                new RotateTransform(
                  Convert.ToDouble(GlobalState.ShortDesignTable.Rows[i]["Polygon"]));
              this.DrawnRectangle.Stroke =
                this.GetChartBrush(
                  GlobalState.ShortDesignTable.Rows[i]["LineColor"].ToString());
              this.DrawnRectangle.StrokeThickness =
                Convert.ToDouble(
                  GlobalState.ShortDesignTable.Rows[i]["LineWidth"].ToString())
                  * ChartLWRatio;
              this.DrawnRectangle.StrokeDashArray =
                GlobalState.GetDashArray(
                  GlobalState.ShortDesignTable.Rows[i]["LineStyle"].ToString());
              this.DrawnRectangle.Width =
                Math.Abs(ChartX2 - ChartX1);
              this.DrawnRectangle.Height =
                Math.Abs(ChartY2 - ChartY1);
              canvas.Children.Add(this.DrawnRectangle);
              break;
            // Circle uses only the horizontal span for both Width and Height. Y1 and Y2 therefore
            // affect only the top position, never the size.
            case "Circle":
              this.DrawnEllipse =
                new Ellipse();
              this.DrawnEllipse.Name =
                GlobalState.ShortDesignTable.Rows[i]["ObjectName"].ToString()
                  + GlobalState.ShortDesignTable.Rows[i]["ObjectSeq"].ToString();
              if (ChartX1 < ChartX2)
              {
                Canvas.SetLeft(this.DrawnEllipse, ChartX1);
              }
              else
              {
                Canvas.SetLeft(this.DrawnEllipse, ChartX2);
              }
              if (ChartY1 < ChartY2)
              {
                Canvas.SetTop(this.DrawnEllipse, ChartY1);
              }
              else
              {
                Canvas.SetTop(this.DrawnEllipse, ChartY2);
              }
              this.DrawnEllipse.LayoutTransform =
                new RotateTransform(
                  Convert.ToDouble(GlobalState.ShortDesignTable.Rows[i]["Polygon"]));
              this.DrawnEllipse.Stroke =
                this.GetChartBrush(
                  GlobalState.ShortDesignTable.Rows[i]["LineColor"].ToString());
              this.DrawnEllipse.StrokeThickness =
                Convert.ToDouble(
                  GlobalState.ShortDesignTable.Rows[i]["LineWidth"].ToString())
                  * ChartLWRatio;
              this.DrawnEllipse.StrokeDashArray =
                GlobalState.GetDashArray(
                  GlobalState.ShortDesignTable.Rows[i]["LineStyle"].ToString());
              this.DrawnEllipse.Width =
                Math.Abs(ChartX2 - ChartX1);
              // Height copies Width, so a span of 40 by 25 design units draws a 40-wide circle.
              this.DrawnEllipse.Height =
                this.DrawnEllipse.Width;
              canvas.Children.Add(this.DrawnEllipse);
              break;
            // FCircle is the Circle case with a LineColor fill added.
            case "FCircle":
              this.DrawnEllipse =
                new Ellipse();
              this.DrawnEllipse.Name =
                GlobalState.ShortDesignTable.Rows[i]["ObjectName"].ToString()
                  + GlobalState.ShortDesignTable.Rows[i]["ObjectSeq"].ToString();
              this.DrawnEllipse.Fill =
                this.GetChartBrush(
                  GlobalState.ShortDesignTable.Rows[i]["LineColor"].ToString());
              if (ChartX1 < ChartX2)
              {
                Canvas.SetLeft(this.DrawnEllipse, ChartX1);
              }
              else
              {
                Canvas.SetLeft(this.DrawnEllipse, ChartX2);
              }
              if (ChartY1 < ChartY2)
              {
                Canvas.SetTop(this.DrawnEllipse, ChartY1);
              }
              else
              {
                Canvas.SetTop(this.DrawnEllipse, ChartY2);
              }
              this.DrawnEllipse.LayoutTransform =
                new RotateTransform(
                  Convert.ToDouble(GlobalState.ShortDesignTable.Rows[i]["Polygon"]));
              this.DrawnEllipse.Stroke =
                this.GetChartBrush(
                  GlobalState.ShortDesignTable.Rows[i]["LineColor"].ToString());
              this.DrawnEllipse.StrokeThickness =
                Convert.ToDouble(
                  GlobalState.ShortDesignTable.Rows[i]["LineWidth"].ToString())
                  * ChartLWRatio;
              this.DrawnEllipse.StrokeDashArray =
                GlobalState.GetDashArray(
                  GlobalState.ShortDesignTable.Rows[i]["LineStyle"].ToString());
              this.DrawnEllipse.Width =
                Math.Abs(ChartX2 - ChartX1);
              this.DrawnEllipse.Height =
                this.DrawnEllipse.Width;
              canvas.Children.Add(this.DrawnEllipse);
              break;
            // Unlike Circle, Oval keeps an independent width and height taken from both coordinate
            // spans.
            case "Oval":
              this.DrawnEllipse =
                new Ellipse();
              this.DrawnEllipse.Name =
                GlobalState.ShortDesignTable.Rows[i]["ObjectName"].ToString()
                  + GlobalState.ShortDesignTable.Rows[i]["ObjectSeq"].ToString();
              if (ChartX1 < ChartX2)
              {
                Canvas.SetLeft(this.DrawnEllipse, ChartX1);
              }
              else
              {
                Canvas.SetLeft(this.DrawnEllipse, ChartX2);
              }
              if (ChartY1 < ChartY2)
              {
                Canvas.SetTop(this.DrawnEllipse, ChartY1);
              }
              else
              {
                Canvas.SetTop(this.DrawnEllipse, ChartY2);
              }
              this.DrawnEllipse.LayoutTransform =
                new RotateTransform(
                  Convert.ToDouble(GlobalState.ShortDesignTable.Rows[i]["Polygon"]));
              this.DrawnEllipse.Stroke =
                this.GetChartBrush(
                  GlobalState.ShortDesignTable.Rows[i]["LineColor"].ToString());
              this.DrawnEllipse.StrokeThickness =
                Convert.ToDouble(
                  GlobalState.ShortDesignTable.Rows[i]["LineWidth"].ToString())
                  * ChartLWRatio;
              this.DrawnEllipse.StrokeDashArray =
                GlobalState.GetDashArray(
                  GlobalState.ShortDesignTable.Rows[i]["LineStyle"].ToString());
              this.DrawnEllipse.Width =
                Math.Abs(ChartX2 - ChartX1);
              this.DrawnEllipse.Height =
                Math.Abs(ChartY2 - ChartY1);
              canvas.Children.Add(this.DrawnEllipse);
              break;
            // FOval is the filled form of Oval, with fill and stroke both taken from LineColor.
            case "FOval":
              this.DrawnEllipse =
                new Ellipse();
              this.DrawnEllipse.Name =
                GlobalState.ShortDesignTable.Rows[i]["ObjectName"].ToString()
                  + GlobalState.ShortDesignTable.Rows[i]["ObjectSeq"].ToString();
              this.DrawnEllipse.Fill =
                this.GetChartBrush(
                  GlobalState.ShortDesignTable.Rows[i]["LineColor"].ToString());
              if (ChartX1 < ChartX2)
              {
                Canvas.SetLeft(this.DrawnEllipse, ChartX1);
              }
              else
              {
                Canvas.SetLeft(this.DrawnEllipse, ChartX2);
              }
              if (ChartY1 < ChartY2)
              {
                Canvas.SetTop(this.DrawnEllipse, ChartY1);
              }
              else
              {
                Canvas.SetTop(this.DrawnEllipse, ChartY2);
              }
              this.DrawnEllipse.LayoutTransform =
                new RotateTransform(
                  Convert.ToDouble(GlobalState.ShortDesignTable.Rows[i]["Polygon"]));
              this.DrawnEllipse.Stroke =
                this.GetChartBrush(
                  GlobalState.ShortDesignTable.Rows[i]["LineColor"].ToString());
              this.DrawnEllipse.StrokeThickness =
                Convert.ToDouble(
                  GlobalState.ShortDesignTable.Rows[i]["LineWidth"].ToString())
                  * ChartLWRatio;
              this.DrawnEllipse.StrokeDashArray =
                GlobalState.GetDashArray(
                  GlobalState.ShortDesignTable.Rows[i]["LineStyle"].ToString());
              this.DrawnEllipse.Width =
                Math.Abs(ChartX2 - ChartX1);
              this.DrawnEllipse.Height =
                Math.Abs(ChartY2 - ChartY1);
              canvas.Children.Add(this.DrawnEllipse);
              break;

            // For Poly, Polygon is a comma-separated list whose entries 0 to 3 are two control
            // points (x, y, x, y), so it needs at least four numbers. A missing or non-numeric
            // entry throws and ends the plot in the catch.
            case "Poly":
              string[] pxx =
                GlobalState.ShortDesignTable.Rows[i]["Polygon"].ToString().Split(new Char[] { ',' });
              // Control points get the same per-axis scaling as the endpoints: entries 0 and 2 by
              // CWRatio, entries 1 and 3 by CHRatio.
              double PolyX1 =
                Convert.ToDouble(pxx[0]) * CWRatio;
              double PolyX3 =
                Convert.ToDouble(pxx[2]) * CWRatio;
              double PolyY1 =
                Convert.ToDouble(pxx[1]) * CHRatio;
              double PolyY3 =
                Convert.ToDouble(pxx[3]) * CHRatio;
              this.DrawnPath = new Path();
              this.DrawnPath.Name =
                GlobalState.ShortDesignTable.Rows[i]["ObjectName"].ToString() +
                GlobalState.ShortDesignTable.Rows[i]["ObjectSeq"].ToString();
              PathFigure myPathFigure = new PathFigure();
              myPathFigure.StartPoint =
                new Point(
                  Convert.ToDouble(ChartX1), Convert.ToDouble(ChartY1));
              // This is one cubic Bezier segment from (ChartX1, ChartY1). Point1 and Point2 bend
              // the curve, and Point3 is the end point (ChartX2, ChartY2).
              BezierSegment myBezierSegment = new BezierSegment();
              myBezierSegment.Point1 =
                new Point(
                  PolyX1, PolyY1);
              myBezierSegment.Point2 =
                new Point(
                  PolyX3, PolyY3);
              myBezierSegment.Point3 =
                new Point(
                  Convert.ToDouble(ChartX2), Convert.ToDouble(ChartY2));
              myPathFigure.Segments.Add(myBezierSegment);
              PathGeometry myPathGeometry = new PathGeometry();
              myPathGeometry.Figures.Add(myPathFigure);
              this.DrawnPath.Stroke =
                this.GetChartBrush(
                  GlobalState.ShortDesignTable.Rows[i]["LineColor"].ToString());
              this.DrawnPath.StrokeThickness =
                Convert.ToDouble(
                  GlobalState.ShortDesignTable.Rows[i]["LineWidth"].ToString())
                  * ChartLWRatio;
              this.DrawnPath.StrokeDashArray =
                GlobalState.GetDashArray(
                  GlobalState.ShortDesignTable.Rows[i]["LineStyle"].ToString());
              this.DrawnPath.Data = myPathGeometry;
              canvas.Children.Add(this.DrawnPath);
              break;
            // A row whose ObjectName starts with "Img-" replaces the canvas background with an
            // image brush, so with several such rows the last one wins. An ImageBrush stretches
            // its image to fill the canvas by default.
            default:
              if (GlobalState.ShortDesignTable.Rows[i]["ObjectName"].ToString().StartsWith("Img-"))
              {
                ImageBrush ib = new ImageBrush();
                // The image URI is ChartImageFolder followed directly by ImgName, so ChartImageFolder must already end
                // with whatever separator the path needs.
                ib.ImageSource =
                  new BitmapImage(new Uri(this.ChartImageFolder + GlobalState.ShortDesignTable.Rows[i]["ImgName"].ToString()));

                canvas.Background = ib;
              }
              break;
          }
        }
      }
      // The drawing canvas is added before PlotPopulation2 runs, so the label canvas added there
      // comes later in aiti's children and draws above it.
      this.aiti.Children.Add(canvas);
      // PopulationName comes from the first design row only. The raw Width and Height are passed
      // along so the label canvas covers the same rectangle as the drawing.
      this.PlotPopulation2(
        CWRatio, CHRatio, GlobalState.ShortDesignTable.Rows[0]["PopulationName"].ToString(),
        X1, Y1, Width, Height, Size);
    }
    catch (Exception ex)
    {
      // A failure inside the row loop happens before the local canvas is attached, so every shape
      // already built for this call is discarded, and the population labels are never drawn.
      MessageBox.Show(ex.Message + "PlotChartFromDesignChalit()");
    }
  }
  /// <summary>
  /// CWRatio and CHRatio are the drawing's axis scales and are reused to scale origins, fonts and
  /// offsets. Size is the target label height in the same units as DesignChartHeight, and X1, Y1,
  /// Width and Height place the label canvas over the drawing.
  /// </summary>
  private void PlotPopulation2(double CWRatio, double CHRatio, string PopName, double X1, double Y1, double Width, double Height, double Size)
  {
    try
    {
      LoadChartLabels();
      Canvas canvas = new Canvas();
      canvas.Width = Math.Abs(Width);
      canvas.Height = Math.Abs(Height);
      Canvas.SetLeft(canvas, X1);
      Canvas.SetTop(canvas, Y1);
      double ratio = 1.0;
      // Size is turned into a ratio by dividing by DesignChartHeight. The label scale is then the smaller of
      // that value and CWRatio.
      Size = Size / this.DesignChartHeight;
      // For example, Size 300 and DesignChartHeight 600 give 0.5, and with CWRatio 0.8 the label
      // scale becomes 0.5.
      double ChartLWRatio = CWRatio;
      if (CWRatio > Size)
      {
        ChartLWRatio = Size;
      }
      // OriginX and OriginY are updated from their own current values, so each call rescales whatever
      // the previous call left. Calling this twice compounds the scaling.
      this.OriginX = this.DesignOffsetX + this.OriginX * CWRatio;
      this.OriginY = this.DesignOffsetY + this.OriginY * CHRatio;
      int TextXPos = 0;
      int TextYPos = 0;
      string TmpPop = "";
      // PlanetTextPositions has 13 rows because it is indexed by planet number PlanetNo, which runs from 1 up to LastPlanetNo
      // (at most 12). HouseTextPositions holds one position per house.
      this.PlanetTextPositions = new int[13, 2];
      this.HouseTextPositions = new int[12, 2];
      // Font sizes scale by the mean of the two axis ratios, so 0.5 and 1.0 give 0.75.
      double FontRatio = (CWRatio + CHRatio) / 2;
      // These starting sizes apply to the first label only when it finds no layout row. Every
      // matched label recomputes both sizes from its row's FontSize.
      double PlanetFontSize = this.ChartFonts.TextSize10 - GlobalState.BitFieldWidth + this.FontSizeOffset;
      this.CurrentFontSize = (int)this.ChartFonts.TextSize10;
      // Variants other than 0 and 11 start from a base five points smaller.
      if (this.ChartVariant != 0 && this.ChartVariant != 11)
      {
        this.CurrentFontSize = (int)(this.ChartFonts.TextSize10 - 5);
      }
      this.CurrentFontSize += this.FontSizeOffset;
      // The cast truncates, so 13 at FontRatio 0.75 gives 9 rather than 9.75.
      this.CurrentFontSize = (int)(this.CurrentFontSize * FontRatio);
      PlanetFontSize = (int)(PlanetFontSize * FontRatio);
      // LastPlanetNo is the number of planets checked in each sign: 12 for mode 81 or when OptUNP is set,
      // 10 for mode 82, otherwise 9.
      if (this.ChartTypeCode == 81 || DallaRa.GlobalFunction.OptUNP)
      {
        this.LastPlanetNo = 12;
      }
      else if (this.ChartTypeCode == 82)
      {
        this.LastPlanetNo = 10;
      }
      else
      {
        this.LastPlanetNo = 9;
      }
      // The copy covers indexes 0 to 12, so BaseLabels and DisplayLabels need at least 13 entries.
      for (this.HouseIndex = 0; this.HouseIndex < 13; this.HouseIndex++)
      {
        this.DisplayLabels[this.HouseIndex] = this.BaseLabels[this.HouseIndex];
      }
      this.DisplayLabels[10] = this.BaseLabels[10];
      this.ActiveStyleCode = this.ChartStyleNo;

      // In mode 62 the sign for each house follows HouseSequence. Otherwise it starts at PlanetSignCodes[0]
      // and steps through the signs in order.
      if (this.ChartTypeCode == 62)
      {
        // HouseSequence is read at index 1 for the first house and at HouseIndex + 2 for each next
        // one, so it is used as a 1-based array.
        this.HouseSign = this.HouseSequence[1];
      }
      else
      {
        this.HouseSign = this.PlanetSignCodes[0];
      }
      // CenterY is the sign that planets are matched against. Outside mode 62 it stays equal to
      // HouseSign throughout.
      this.CenterY = this.HouseSign;
      this.AltCounter = 0;
      this.Cursor = 0;
      this.RunningSign = this.HouseSequence[1];
      DataRow[] dr;
      int PopNo;
      // Each pass handles one house in four steps: count the planets in its sign, find and draw
      // the house label, place each planet of that sign, then advance to the next sign.
      for (this.HouseIndex = 0; this.HouseIndex < 12; this.HouseIndex++)
      {
        this.PopulationBase = 0;
        // PopulationBase counts the planets occupying the current sign. Adding one gives the first
        // population slot tried, so houses with more planets use a different layout row.
        for (this.PlanetNo = 1; this.PlanetNo <= this.LastPlanetNo; this.PlanetNo++)
        {
          // PlanetSignCodes is read at 1 to LastPlanetNo for planets. Index 0 only supplies the
          // starting sign outside mode 62.
          if (this.PlanetSignCodes[this.PlanetNo] == this.HouseSign)
          {
            this.PopulationBase++;
          }
        }
        this.PlanetNo = 0;
        this.PopulationBase++;
        // PlanetNo is borrowed here as the attempt counter and is reset by the planet loop below.
        // The search tries Population values PopulationBase, PopulationBase + 1 and so on, up to
        // 15 attempts. For example, with 2 planets in the sign it starts at 3, and if only
        // Population 4 exists for this house it stops at the second attempt.
        do
        {
          // The filter text is built by concatenating numbers. Sorting by PopulationNo makes dr[0]
          // the lowest-numbered slot.
          dr = GlobalState.ShortPopTable.Select("HouseNo=" + (this.HouseIndex + 1) + " and Population=" + (this.PopulationBase + this.PlanetNo), "PopulationNo ASC");
          if (dr.Length > 0)
          {
            break;
          }
          this.PlanetNo++;
        }
        while (this.PlanetNo < 15);
        // HouseSign is a 1-based sign number, so it must be between 1 and 12 here for the NumberLabels and
        // ColorRampB lookups.
        TmpPop = this.NumberLabels[this.HouseSign - 1];
        TextXPos = 0;
        TextYPos = 0;

        // Without a matching row, the house label stays at (0, 0) and keeps the font size left by
        // the previous label.
        if (dr.Length > 0)
        {
          // A FontSize of 12 at ChartLWRatio 0.5 gives ratio 0.6. The same FontSize is also added
          // to the base text size before scaling by FontRatio: (12 + 8) * 0.75 gives 15.
          ratio = Convert.ToDouble(dr[0]["FontSize"]) / 10 * ChartLWRatio;

          PlanetFontSize = (Convert.ToInt32(dr[0]["FontSize"]) + (this.ChartFonts.TextSize10 - GlobalState.BitFieldWidth + this.FontSizeOffset)) * FontRatio;

          this.CurrentFontSize = Convert.ToInt32((Convert.ToInt32(dr[0]["FontSize"]) + (this.ChartFonts.TextSize10 - GlobalState.BitFieldWidth + this.FontSizeOffset)) * FontRatio);
          // Variants other than 0 and 11 shrink the house-label font to 80 percent, truncated, so
          // 15 becomes 12.
          if (this.ChartVariant != 0)
          {
            if (this.ChartVariant != 11)
            {
              this.CurrentFontSize = (int)((double)this.CurrentFontSize * 0.8);
            }
          }
          double[] arr;
          // CalculatePopulationOffset receives the row's design X, Y, alignment and width, the
          // label's character count, OriginX/OriginY and both axis ratios. It returns the canvas
          // position in arr[0] and arr[1].
          arr =
            this.CalculatePopulationOffset(
              Convert.ToInt32(dr[0]["X"]), Convert.ToInt32(dr[0]["Y"]),
              dr[0]["Align"].ToString(),
              ratio, TmpPop.Length, this.OriginX, this.OriginY,
              CWRatio, CHRatio,
              Convert.ToDouble(dr[0]["Width"]));
          TextXPos = Convert.ToInt32(arr[0]);
          TextYPos = Convert.ToInt32(arr[1]);

        }
        // HouseTextPositions records where each house label went, with (0, 0) when no row matched.
        // It is rebuilt on every call.
        this.HouseTextPositions[this.HouseIndex, 0] = TextXPos;
        this.HouseTextPositions[this.HouseIndex, 1] = TextYPos;
        TextBlock txb =
          new TextBlock();
        // House labels get a Uid of "tx" plus the house index, while planet labels get just the
        // house index, so the two kinds can be told apart.
        txb.Uid =
          "tx" + this.HouseIndex.ToString();
        txb.Text =
          this.NumberLabels[this.HouseSign - 1].ToString();

        if (dr.Length > 0)
        {
          // ApplyTextLayout receives the row's alignment, width, height and angle along with the
          // text block by ref. Unmatched labels are only centred.
          this.ApplyTextLayout(
            dr[0]["Align"].ToString(),
            CWRatio, CHRatio,
            Convert.ToDouble(dr[0]["Width"]),
            Convert.ToDouble(dr[0]["Height"]),
            Convert.ToInt32(dr[0]["Angle"]),
            ref txb);
        }
        else
        {
          txb.TextAlignment = TextAlignment.Center;
        }
        // Sign colours come from ColorRampB by zero-based sign number, while planet colours below
        // come from ColorRampA by planet number.
        txb.Foreground =
          new SolidColorBrush(this.ColorScheme.ColorRampB[this.HouseSign - 1]);
        // House labels use TextFamily25 at CurrentFontSize, while planet labels use TextFamily10
        // at PlanetFontSize.
        txb.FontFamily =
          this.ChartFonts.TextFamily25;
        txb.FontSize =
          this.CurrentFontSize;

        Canvas.SetLeft(
          txb,
          TextXPos);
        Canvas.SetTop(
          txb,
          TextYPos);
        canvas.Children.Add(txb);
        this.AltCounter = 0;
        // h1 is the index into dr of the row used for the current planet. A plain planet uses the
        // count of planets met so far in this house, so the first reads dr[1] and the second
        // dr[2]. The first "+" or "-" planet uses its own counter and reads dr[0]. h12 saves the
        // plain count so h1 can be restored after each planet.
        int h1Plus = -1;
        int h12Minus = -1;
        int h1 = 0;
        int h12 = 0;
        for (this.PlanetNo = 1; this.PlanetNo <= this.LastPlanetNo; this.PlanetNo++)
        {
          // Planets are matched against CenterY, which moves in step with HouseSign except in mode 62,
          // where HouseSign follows HouseSequence instead.
          if (this.PlanetSignCodes[this.PlanetNo] == this.CenterY)
          {
            // AltCounter restarts for every planet, so each planet's slot search begins at PopulationBase
            // again.
            this.AltCounter = 0;
            ++h1;
            TmpPop = "";
            // GetPlanetSign2's result picks the variant: 0 marks the planet "-", 2 marks it "+",
            // and any other value leaves it plain. TmpPop serves only as that flag until the
            // planet's label replaces it.
            this.AspectCode =
              this.GetPlanetSign2(this.PlanetNo);
            if (this.AspectCode == 0)
            {
              TmpPop =
                TmpPop + "-";
            }
            else if (this.AspectCode == 2)
            {
              TmpPop =
                TmpPop + "+";
            }
            if (TmpPop == "+")
            {
              ++h1Plus;
              // "+" planets look up layout house (HouseIndex + 1) mod 12 + 13. HouseIndex 0 gives
              // 14 and HouseIndex 11 wraps to 13, so the values run from 13 to 24.
              PopNo =
                Convert.ToInt32(
                  CalculationHelpers.FloorRemainderFloat(this.HouseIndex + 1, 12f)
                  + 13f);
              // This slot search mirrors the one for house labels but counts with AltCounter,
              // starting again at PopulationBase for each planet.
              do
              {
                dr = GlobalState.ShortPopTable.Select("HouseNo=" + PopNo + " and Population=" + (this.PopulationBase + this.AltCounter), "PopulationNo ASC");
                if (dr.Length > 0)
                {
                  break;
                }
                this.AltCounter++;
              }
              while (this.AltCounter < 15);
              h12 = h1;
              h1 = h1Plus;
            }
            else if (TmpPop == "-")
            {
              ++h12Minus;
              // "-" planets look up layout house HouseIndex + 13, from 13 to 24. A "-" planet in
              // one house therefore shares the layout house that a "+" planet in the house before
              // it uses.
              PopNo =
                Convert.ToInt32(
                  CalculationHelpers.FloorRemainderFloat(this.HouseIndex + 1 - 1, 12f)
                  + 13f);
              do
              {
                dr = GlobalState.ShortPopTable.Select("HouseNo=" + PopNo + " and Population=" + (this.PopulationBase + this.AltCounter), "PopulationNo ASC");
                if (dr.Length > 0)
                {
                  break;
                }
                this.AltCounter++;
              }
              while (this.AltCounter < 15);
              h12 = h1;
              h1 = h12Minus;
            }
            else
            {
              h12 = h1;
              // Plain planets use the house's own layout rows, HouseNo 1 to 12, the same range as
              // the house labels.
              PopNo =
                Convert.ToInt32(
                  CalculationHelpers.FloorRemainderFloat(this.HouseIndex, 12f) + 1f);
              do
              {
                dr = GlobalState.ShortPopTable.Select("HouseNo=" + PopNo + " and Population=" + (this.PopulationBase + this.AltCounter), "PopulationNo ASC");
                if (dr.Length > 0)
                {
                  break;
                }
                this.AltCounter++;
              }
              while (this.AltCounter < 15);
            }
            // TmpPop now holds the planet's display label, so its length can size the offset
            // below.
            TmpPop = this.DisplayLabels[this.PlanetNo];

            TextXPos = 0;
            TextYPos = 0;
            // With no matching row, the planet stays at (0, 0) with the PlanetFontSize left by the
            // previous label.
            if (dr.Length > 0)
            {
              // dr must hold more than h1 rows. For example, the second plain planet in a house
              // reads dr[2], which needs three rows for that layout house and Population.
              ratio = Convert.ToDouble(dr[h1]["FontSize"]) / 10 * ChartLWRatio;

              PlanetFontSize = (Convert.ToInt32(dr[h1]["FontSize"]) + (this.ChartFonts.TextSize10 - GlobalState.BitFieldWidth + this.FontSizeOffset)) * FontRatio;

              this.CurrentFontSize = Convert.ToInt32((Convert.ToInt32(dr[h1]["FontSize"]) + (this.ChartFonts.TextSize10 - GlobalState.BitFieldWidth + this.FontSizeOffset)) * FontRatio);
              if (this.ChartVariant != 0)
              {
                if (this.ChartVariant != 11)
                {
                  this.CurrentFontSize = (int)((double)this.CurrentFontSize * 0.8);
                }
              }
              double[] arr;
              arr =
                this.CalculatePopulationOffset(
                  Convert.ToInt32(dr[h1]["X"]), Convert.ToInt32(dr[h1]["Y"]),
                  dr[h1]["Align"].ToString(),
                  ratio, TmpPop.Length, this.OriginX, this.OriginY,
                  CWRatio, CHRatio,
                  Convert.ToDouble(dr[h1]["Width"]));
              TextXPos = Convert.ToInt32(arr[0]);
              TextYPos = Convert.ToInt32(arr[1]);


            }
            // PlanetTextPositions is indexed by planet number, so row 0 is never written here.
            this.PlanetTextPositions[this.PlanetNo, 0] = TextXPos;
            this.PlanetTextPositions[this.PlanetNo, 1] = TextYPos;
            txb =
              new TextBlock();
            txb.Uid =
              this.HouseIndex.ToString();
            txb.Text =
              this.DisplayLabels[this.PlanetNo];
            txb.Uid =
              this.HouseIndex.ToString();
            txb.FontFamily =
              this.ChartFonts.TextFamily10;
            txb.FontSize =
              PlanetFontSize;
            if (dr.Length > 0)
            {
              this.ApplyTextLayout(
                dr[h1]["Align"].ToString(),
                CWRatio, CHRatio,
                Convert.ToDouble(dr[h1]["Width"]),
                Convert.ToDouble(dr[h1]["Height"]),
                Convert.ToInt32(dr[h1]["Angle"]),
                ref txb);
            }
            else
            {
              txb.TextAlignment = TextAlignment.Center;
            }
            txb.Foreground =
              new SolidColorBrush(this.ColorScheme.ColorRampA[this.PlanetNo]);
            Canvas.SetLeft(
                txb,
                TextXPos);
            Canvas.SetTop(
              txb,
              TextYPos);
            canvas.Children.Add(txb);
            // Restoring the plain count lets the next planet's ++h1 continue from it, whatever
            // variant this planet used.
            h1 = h12;
          }
        }
        // CenterY and RunningSign wrap from 12 back to 1, so the walk through the twelve signs continues
        // past Pisces to Aries.
        this.CenterY++;
        if (this.CenterY > 12)
        {
          this.CenterY -=
            12;
        }
        this.RunningSign++;
        if (this.RunningSign > 12)
        {
          this.RunningSign -=
            12;
        }
        // In mode 62 the next house's sign comes from HouseSequence[HouseIndex + 2], and past the
        // array's end HouseSign becomes 0. That value is only used if another house follows.
        if (this.ChartTypeCode == 62)
        {

          if (this.HouseIndex + 2 < this.HouseSequence.Length)
          {
            this.HouseSign =
              this.HouseSequence[this.HouseIndex + 2];
          }
          else
          {
            this.HouseSign = 0;
          }
        }
        else
        {
          // Outside mode 62 HouseSign just follows CenterY, so starting at sign 11 the houses run
          // 11, 12, 1, 2 and so on.
          this.HouseSign =
            this.CenterY;
        }
      }
      // The label canvas is added after the drawing canvas, so the labels draw over the shapes.
      this.aiti.Children.Add(canvas);
    }
    catch (Exception ex)
    {
      // An exception anywhere above discards the whole label canvas, because it is only attached
      // on the line before. OriginX and OriginY keep the values already assigned earlier in this
      // call.
      MessageBox.Show(ex.Message + "PlotPopulationForDesignChalit()");
    }
  }
    }
}
