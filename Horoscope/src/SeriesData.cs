/*
 * Holds the style of point markers (shape, size, outline brush, fill brush and outline width) and
 * draws one marker at a time onto a WPF Canvas. Callers set the style through the Set methods and
 * then call DrawMarker once per point. Each call adds new shapes to the canvas and removes
 * nothing, so redrawing a plot means clearing the canvas first. Changing the style affects later
 * calls only, never markers already drawn.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

public sealed partial class SeriesData
{
  private SeriesData.MarkerShape shape;
  /// <summary>
  /// Full width and height of the marker's bounding square, in canvas units; DrawMarker works from
  /// half of it.
  /// </summary>
  private double size;
  private Brush stroke;
  private Brush fill;
  private double strokeThickness;

  /// <summary>
  /// Defaults are no marker, 8 units across, black outline and fill, and an outline 1 unit wide.
  /// Because the shape starts as None, DrawMarker adds nothing until SetShape picks another shape.
  /// </summary>
  public SeriesData()
  {
    this.shape = SeriesData.MarkerShape.None;
    this.size = 8.0;
    this.stroke = Brushes.Black;
    this.fill = Brushes.Black;
    this.strokeThickness = 1.0;
  }

  public double GetStrokeThickness()
  {
    return this.strokeThickness;
  }

  public void SetStrokeThickness(double value)
  {
    this.strokeThickness = value;
  }

  public Brush GetStroke()
  {
    return this.stroke;
  }

  /// <summary>
  /// Used for the outline of polygons and ellipses, and as the only brush of the line-drawn shapes
  /// (Cross, Plus, Star).
  /// </summary>
  public void SetStroke(Brush value)
  {
    this.stroke = value;
  }

  public Brush GetFill()
  {
    return this.fill;
  }

  /// <summary>
  /// Only the filled shapes read this; the Open shapes always paint their inside white.
  /// </summary>
  public void SetFill(Brush value)
  {
    this.fill = value;
  }

  public double GetSize()
  {
    return this.size;
  }

  /// <summary>
  /// Stored without checks, and takes effect on the next DrawMarker call.
  /// </summary>
  public void SetSize(double value)
  {
    this.size = value;
  }

  public SeriesData.MarkerShape GetShape()
  {
    return this.shape;
  }

  public void SetShape(SeriesData.MarkerShape value)
  {
    this.shape = value;
  }

  /// <summary>
  /// Centres one marker of the current shape on pt, in the canvas's own coordinates, and adds its
  /// shapes to a's Children. A polygon and an ellipse are prepared up front with the outline
  /// settings, but only the one the chosen shape needs is added. Line-based shapes build their own
  /// lines.
  /// </summary>
  public void DrawMarker(Canvas a, Point pt)
  {
    Polygon polygon = new Polygon();
    polygon.Stroke = this.GetStroke();
    polygon.StrokeThickness = this.GetStrokeThickness();
    Ellipse ellipse = new Ellipse();
    ellipse.Stroke = this.GetStroke();
    ellipse.StrokeThickness = this.GetStrokeThickness();
    Line line = new Line();
    // Half the size: each vertex lies this far from pt along x, y or both. With size 8 and pt
    // (100, 50), a square spans (96, 46) to (104, 54).
    double num = 0.5 * this.GetSize();
    // Z-index 5 draws markers above canvas children that keep the default z-index of 0.
    Panel.SetZIndex(polygon, 5);
    Panel.SetZIndex(ellipse, 5);
    switch (this.GetShape())
    {
      case SeriesData.MarkerShape.Square:
        polygon.Fill = this.GetFill();
        // Polygon vertices are absolute canvas coordinates, so the polygon needs no Canvas.SetLeft
        // or SetTop, unlike the ellipse branches.
        polygon.Points.Add(new Point(pt.X - num, pt.Y - num));
        polygon.Points.Add(new Point(pt.X + num, pt.Y - num));
        polygon.Points.Add(new Point(pt.X + num, pt.Y + num));
        polygon.Points.Add(new Point(pt.X - num, pt.Y + num));
        a.Children.Add(polygon);
        break;
      case SeriesData.MarkerShape.OpenCircle:
        ellipse.Fill = Brushes.White;
        ellipse.Width = this.GetSize();
        ellipse.Height = this.GetSize();
        // An ellipse is sized rather than given points, so it is placed by its top-left corner,
        // half the size left of and above pt.
        Canvas.SetLeft(ellipse, pt.X - num);
        Canvas.SetTop(ellipse, pt.Y - num);
        a.Children.Add(ellipse);
        break;
      // Two diagonals through pt, drawn with the stroke brush only; the fill brush plays no part.
      case SeriesData.MarkerShape.Cross:
        line = new Line();
        Panel.SetZIndex(line, 5);
        line.Stroke = this.GetStroke();
        line.StrokeThickness = this.GetStrokeThickness();
        line.X1 = pt.X - num;
        line.Y1 = pt.Y + num;
        line.X2 = pt.X + num;
        line.Y2 = pt.Y - num;
        a.Children.Add(line);
        line = new Line();
        Panel.SetZIndex(line, 5);
        line.Stroke = this.GetStroke();
        line.StrokeThickness = this.GetStrokeThickness();
        line.X1 = pt.X - num;
        line.Y1 = pt.Y - num;
        line.X2 = pt.X + num;
        line.Y2 = pt.Y + num;
        a.Children.Add(line);
        Panel.SetZIndex(line, 5);
        break;
      case SeriesData.MarkerShape.Diamond:
        polygon.Fill = this.GetFill();
        polygon.Points.Add(new Point(pt.X - num, pt.Y));
        polygon.Points.Add(new Point(pt.X, pt.Y - num));
        polygon.Points.Add(new Point(pt.X + num, pt.Y));
        polygon.Points.Add(new Point(pt.X, pt.Y + num));
        a.Children.Add(polygon);
        break;
      case SeriesData.MarkerShape.Circle:
        ellipse.Fill = this.GetFill();
        ellipse.Width = this.GetSize();
        ellipse.Height = this.GetSize();
        Canvas.SetLeft(ellipse, pt.X - num);
        Canvas.SetTop(ellipse, pt.Y - num);
        a.Children.Add(ellipse);
        break;
      case SeriesData.MarkerShape.InvertedTriangle:
        polygon.Fill = this.GetFill();
        // WPF's y axis grows downward, so the vertex at pt.Y + num is the bottom apex and the flat
        // edge is on top.
        polygon.Points.Add(new Point(pt.X, pt.Y + num));
        polygon.Points.Add(new Point(pt.X - num, pt.Y - num));
        polygon.Points.Add(new Point(pt.X + num, pt.Y - num));
        a.Children.Add(polygon);
        break;
      // Adds nothing to the canvas.
      case SeriesData.MarkerShape.None:
        break;
      case SeriesData.MarkerShape.OpenDiamond:
        polygon.Fill = Brushes.White;
        polygon.Points.Add(new Point(pt.X - num, pt.Y));
        polygon.Points.Add(new Point(pt.X, pt.Y - num));
        polygon.Points.Add(new Point(pt.X + num, pt.Y));
        polygon.Points.Add(new Point(pt.X, pt.Y + num));
        a.Children.Add(polygon);
        break;
      case SeriesData.MarkerShape.OpenInvertedTriangle:
        polygon.Fill = Brushes.White;
        polygon.Points.Add(new Point(pt.X, pt.Y + num));
        polygon.Points.Add(new Point(pt.X - num, pt.Y - num));
        polygon.Points.Add(new Point(pt.X + num, pt.Y - num));
        a.Children.Add(polygon);
        break;
      case SeriesData.MarkerShape.OpenTriangle:
        polygon.Fill = Brushes.White;
        // The apex at pt.Y - num is on top on screen; the base runs along the bottom edge of the
        // bounding square.
        polygon.Points.Add(new Point(pt.X - num, pt.Y + num));
        polygon.Points.Add(new Point(pt.X, pt.Y - num));
        polygon.Points.Add(new Point(pt.X + num, pt.Y + num));
        a.Children.Add(polygon);
        break;
      case SeriesData.MarkerShape.OpenSquare:
        polygon.Fill = Brushes.White;
        polygon.Points.Add(new Point(pt.X - num, pt.Y - num));
        polygon.Points.Add(new Point(pt.X + num, pt.Y - num));
        polygon.Points.Add(new Point(pt.X + num, pt.Y + num));
        polygon.Points.Add(new Point(pt.X - num, pt.Y + num));
        a.Children.Add(polygon);
        break;
      // The two Cross diagonals plus one horizontal and one vertical line, all through pt: four
      // lines in all.
      case SeriesData.MarkerShape.Star:
        line = new Line();
        Panel.SetZIndex(line, 5);
        line.Stroke = this.GetStroke();
        line.StrokeThickness = this.GetStrokeThickness();
        line.X1 = pt.X - num;
        line.Y1 = pt.Y + num;
        line.X2 = pt.X + num;
        line.Y2 = pt.Y - num;
        a.Children.Add(line);
        line = new Line();
        Panel.SetZIndex(line, 5);
        line.Stroke = this.GetStroke();
        line.StrokeThickness = this.GetStrokeThickness();
        line.X1 = pt.X - num;
        line.Y1 = pt.Y - num;
        line.X2 = pt.X + num;
        line.Y2 = pt.Y + num;
        a.Children.Add(line);
        line = new Line();
        Panel.SetZIndex(line, 5);
        line.Stroke = this.GetStroke();
        line.StrokeThickness = this.GetStrokeThickness();
        line.X1 = pt.X - num;
        line.Y1 = pt.Y;
        line.X2 = pt.X + num;
        line.Y2 = pt.Y;
        a.Children.Add(line);
        line = new Line();
        Panel.SetZIndex(line, 5);
        line.Stroke = this.GetStroke();
        line.StrokeThickness = this.GetStrokeThickness();
        line.X1 = pt.X;
        line.Y1 = pt.Y - num;
        line.X2 = pt.X;
        line.Y2 = pt.Y + num;
        a.Children.Add(line);
        break;
      case SeriesData.MarkerShape.Triangle:
        polygon.Fill = this.GetFill();
        polygon.Points.Add(new Point(pt.X - num, pt.Y + num));
        polygon.Points.Add(new Point(pt.X, pt.Y - num));
        polygon.Points.Add(new Point(pt.X + num, pt.Y + num));
        a.Children.Add(polygon);
        break;
      case SeriesData.MarkerShape.Plus:
        line = new Line();
        Panel.SetZIndex(line, 5);
        line.Stroke = this.GetStroke();
        line.StrokeThickness = this.GetStrokeThickness();
        line.X1 = pt.X - num;
        line.Y1 = pt.Y;
        line.X2 = pt.X + num;
        line.Y2 = pt.Y;
        a.Children.Add(line);
        line = new Line();
        Panel.SetZIndex(line, 5);
        line.Stroke = this.GetStroke();
        line.StrokeThickness = this.GetStrokeThickness();
        line.X1 = pt.X;
        line.Y1 = pt.Y - num;
        line.X2 = pt.X;
        line.Y2 = pt.Y + num;
        a.Children.Add(line);
        break;
    }
  }
}
