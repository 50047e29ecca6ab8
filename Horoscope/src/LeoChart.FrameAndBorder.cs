/*
 * Draws a chart's decorative frame and its border-plus-inner-chart area on nested WPF canvases,
 * using layouts read from the FrameDesign, StyleMaster and BorderDesign tables. DrawFrameObjects
 * reads one design's shapes in ObjectSeq order, scales them from design units to the control's
 * DesignWidth and DesignHeight, and adds them to aith, keeping only child Canvas elements from
 * earlier runs. DrawBorder and RenderBorderAndInner both find the current style's border name, put
 * a border image on aitg, and place and size the inner canvas aiti from the BorderDesign row. The
 * first then fills aiti with a freshly rendered MundaneChart, and the second hands the inner size
 * to PlotLoshuChart2. Both also set ChartImageFolder, which DrawFrameObjects reads for its image
 * rows.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using DallaRa;


namespace Horoscope
{
  public sealed partial class LeoChart : UserControl, IComponentConnector
  {
    private void DrawFrameObjects()
    {
      try
      {
        // The palette is chosen before any early return, so ColorScheme is updated even when the
        // design has no rows.
        this.ColorScheme = !this.UseAltTheme ? (ThemePalette) GlobalState.FontScheme : GlobalState.DefaultScheme;
        // Single quotes in Caption are doubled so the name stays inside the SQL string literal,
        // e.g. a'b becomes a''b; a null Caption matches the empty name.
        string cmdText = "Select * from FrameDesign where DesignName like '" + (this.Caption ?? "").Replace("'", "''") + "' order by ObjectSeq";
        DataTable dataTable = DBModule.GetDataTable(cmdText, "ChartMaster", false);
        // With no rows the canvases are left exactly as the last call drew them.
        if (dataTable.Rows.Count <= 0)
          return;
        // Frame geometry comes from the first row only; FrameX and FrameY stay in raw design units
        // and place aith on its parent without scaling.
        this.aisp = Convert.ToDouble(dataTable.Rows[0]["FrameX"]);
        this.aisq = Convert.ToDouble(dataTable.Rows[0]["FrameY"]);
        this.DesignChartWidth = Convert.ToDouble(dataTable.Rows[0]["FrameW"]);
        this.DesignChartHeight = Convert.ToDouble(dataTable.Rows[0]["FrameH"]);
        // The X and Y scales are kept apart so the design stretches to fill the control on both
        // axes. Example: DesignWidth 600 / FrameW 300 = 2 and DesignHeight 400 / FrameH 400 = 1.
        double num4 = this.DesignWidth / this.DesignChartWidth;
        double num5 = this.DesignHeight / this.DesignChartHeight;
        // num6 is the smaller of the two scales and is used only for stroke thickness, so lines
        // never get thicker than the tighter axis allows; with scales 2 and 1, LineWidth 3 draws 3
        // wide.
        double num6 = num4;
        if (num4 > num5)
          num6 = num5;
        this.aitg.Width = this.DesignWidth;
        this.aitg.Height = this.DesignHeight;
        // Removes every child of aith that is not a Canvas. Setting index to -1 makes the ++
        // restart the scan at 0 after each removal, so no element is skipped when the list shifts;
        // children [Line, Canvas, Rect] end as [Canvas].
        for (int index = 0; index < this.aith.Children.Count; ++index)
        {
          if (this.aith.Children[index].GetType() != typeof (Canvas))
          {
            this.aith.Children.RemoveAt(index);
            index = -1;
          }
        }
        // The background ends as plain white, and any later Img- row replaces it with an image
        // brush, the last such row winning.
        this.aith.Background = (System.Windows.Media.Brush) null;
        this.aith.Background = (System.Windows.Media.Brush) new SolidColorBrush(System.Windows.Media.Colors.White);
        Canvas.SetTop((UIElement) this.aith, this.aisq);
        Canvas.SetLeft((UIElement) this.aith, this.aisp);
        this.aith.Width = this.DesignWidth;
        this.aith.Height = this.DesignHeight;
        // Rows are added in ObjectSeq order, so a later row draws on top of earlier ones on the
        // canvas.
        for (int index = 0; index < dataTable.Rows.Count; ++index)
        {
          // X values use the X scale and Y values the Y scale; val1_11 and val1_12 are the scaled
          // absolute spans, so reversed corners still give positive sizes.
          double val1_7 = Convert.ToDouble(dataTable.Rows[index]["X1"]) * num4;
          double val1_8 = Convert.ToDouble(dataTable.Rows[index]["X2"]) * num4;
          double val1_9 = Convert.ToDouble(dataTable.Rows[index]["Y1"]) * num5;
          double val1_10 = Convert.ToDouble(dataTable.Rows[index]["Y2"]) * num5;
          double val1_11 = Math.Abs(Convert.ToDouble(dataTable.Rows[index]["X2"]) - Convert.ToDouble(dataTable.Rows[index]["X1"])) * num4;
          double val1_12 = Math.Abs(Convert.ToDouble(dataTable.Rows[index]["Y2"]) - Convert.ToDouble(dataTable.Rows[index]["Y1"])) * num5;
          // ObjectName picks the shape kind by exact, case-sensitive match; a row whose name
          // matches no branch adds nothing.
          if (dataTable.Rows[index]["ObjectName"].ToString() == "line")
          {
            this.LineShape = new Line();
            // The element name joins the kind and its sequence number, e.g. line and 4 give
            // "line4".
            this.LineShape.Name = dataTable.Rows[index]["ObjectName"].ToString() + dataTable.Rows[index]["ObjectSeq"].ToString();
            this.LineShape.Stroke = this.GetChartBrush(dataTable.Rows[index]["LineColor"].ToString());
            this.LineShape.StrokeThickness = Convert.ToDouble(dataTable.Rows[index]["LineWidth"].ToString()) * num6;
            this.LineShape.StrokeDashArray = GlobalState.GetDashArray(dataTable.Rows[index]["LineStyle"].ToString());
            this.LineShape.X1 = val1_7;
            this.LineShape.Y1 = val1_9;
            this.LineShape.X2 = val1_8;
            this.LineShape.Y2 = val1_10;
            this.aith.Children.Add((UIElement) this.LineShape);
          }
          else if (dataTable.Rows[index]["ObjectName"].ToString() == "Rect")
          {
            this.DrawnRectangle = new System.Windows.Shapes.Rectangle();
            this.DrawnRectangle.Name = dataTable.Rows[index]["ObjectName"].ToString() + dataTable.Rows[index]["ObjectSeq"].ToString();
            // The smaller scaled corner becomes the top-left. Example: X1 50, X2 20, scale 2 gives
            // left 40 and width 60.
            if (val1_7 < val1_8)
              Canvas.SetLeft((UIElement) this.DrawnRectangle, val1_7);
            else
              Canvas.SetLeft((UIElement) this.DrawnRectangle, val1_8);
            if (val1_9 < val1_10)
              Canvas.SetTop((UIElement) this.DrawnRectangle, val1_9);
            else
              Canvas.SetTop((UIElement) this.DrawnRectangle, val1_10);
            this.DrawnRectangle.Stroke = this.GetChartBrush(dataTable.Rows[index]["LineColor"].ToString());
            this.DrawnRectangle.StrokeThickness = Convert.ToDouble(dataTable.Rows[index]["LineWidth"].ToString()) * num6;
            this.DrawnRectangle.StrokeDashArray = GlobalState.GetDashArray(dataTable.Rows[index]["LineStyle"].ToString());
            this.DrawnRectangle.Width = val1_11;
            this.DrawnRectangle.Height = val1_12;
            this.aith.Children.Add((UIElement) this.DrawnRectangle);
          }
          else if (dataTable.Rows[index]["ObjectName"].ToString() == "FRect")
          {
            this.DrawnRectangle = new System.Windows.Shapes.Rectangle();
            this.DrawnRectangle.Name = dataTable.Rows[index]["ObjectName"].ToString() + dataTable.Rows[index]["ObjectSeq"].ToString();
            // Filled kinds use LineColor for both fill and stroke, so the outline matches the
            // fill.
            this.DrawnRectangle.Fill = this.GetChartBrush(dataTable.Rows[index]["LineColor"].ToString());
            if (val1_7 < val1_8)
              Canvas.SetLeft((UIElement) this.DrawnRectangle, val1_7);
            else
              Canvas.SetLeft((UIElement) this.DrawnRectangle, val1_8);
            if (val1_9 < val1_10)
              Canvas.SetTop((UIElement) this.DrawnRectangle, val1_9);
            else
              Canvas.SetTop((UIElement) this.DrawnRectangle, val1_10);
            this.DrawnRectangle.Stroke = this.GetChartBrush(dataTable.Rows[index]["LineColor"].ToString());
            this.DrawnRectangle.StrokeThickness = Convert.ToDouble(dataTable.Rows[index]["LineWidth"].ToString()) * num6;
            this.DrawnRectangle.StrokeDashArray = GlobalState.GetDashArray(dataTable.Rows[index]["LineStyle"].ToString());
            this.DrawnRectangle.Width = val1_11;
            this.DrawnRectangle.Height = val1_12;
            this.aith.Children.Add((UIElement) this.DrawnRectangle);
          }
          else if (dataTable.Rows[index]["ObjectName"].ToString() == "Circle")
          {
            this.DrawnEllipse = new Ellipse();
            this.DrawnEllipse.Name = dataTable.Rows[index]["ObjectName"].ToString() + dataTable.Rows[index]["ObjectSeq"].ToString();
            if (val1_7 < val1_8)
              Canvas.SetLeft((UIElement) this.DrawnEllipse, val1_7);
            else
              Canvas.SetLeft((UIElement) this.DrawnEllipse, val1_8);
            if (val1_9 < val1_10)
              Canvas.SetTop((UIElement) this.DrawnEllipse, val1_9);
            else
              Canvas.SetTop((UIElement) this.DrawnEllipse, val1_10);
            this.DrawnEllipse.Stroke = this.GetChartBrush(dataTable.Rows[index]["LineColor"].ToString());
            this.DrawnEllipse.StrokeThickness = Convert.ToDouble(dataTable.Rows[index]["LineWidth"].ToString()) * num6;
            this.DrawnEllipse.StrokeDashArray = GlobalState.GetDashArray(dataTable.Rows[index]["LineStyle"].ToString());
            // A circle takes its diameter from the X span only; Y1 and Y2 just pick the top edge.
            this.DrawnEllipse.Width = val1_11;
            this.DrawnEllipse.Height = val1_11;
            this.aith.Children.Add((UIElement) this.DrawnEllipse);
          }
          else if (dataTable.Rows[index]["ObjectName"].ToString() == "FCircle")
          {
            this.DrawnEllipse = new Ellipse();
            this.DrawnEllipse.Name = dataTable.Rows[index]["ObjectName"].ToString() + dataTable.Rows[index]["ObjectSeq"].ToString();
            this.DrawnEllipse.Fill = this.GetChartBrush(dataTable.Rows[index]["LineColor"].ToString());
            if (val1_7 < val1_8)
              Canvas.SetLeft((UIElement) this.DrawnEllipse, val1_7);
            else
              Canvas.SetLeft((UIElement) this.DrawnEllipse, val1_8);
            if (val1_9 < val1_10)
              Canvas.SetTop((UIElement) this.DrawnEllipse, val1_9);
            else
              Canvas.SetTop((UIElement) this.DrawnEllipse, val1_10);
            this.DrawnEllipse.Stroke = this.GetChartBrush(dataTable.Rows[index]["LineColor"].ToString());
            this.DrawnEllipse.StrokeThickness = Convert.ToDouble(dataTable.Rows[index]["LineWidth"].ToString()) * num6;
            this.DrawnEllipse.StrokeDashArray = GlobalState.GetDashArray(dataTable.Rows[index]["LineStyle"].ToString());
            this.DrawnEllipse.Width = val1_11;
            this.DrawnEllipse.Height = val1_11;
            this.aith.Children.Add((UIElement) this.DrawnEllipse);
          }
          else if (dataTable.Rows[index]["ObjectName"].ToString() == "Oval")
          {
            this.DrawnEllipse = new Ellipse();
            this.DrawnEllipse.Name = dataTable.Rows[index]["ObjectName"].ToString() + dataTable.Rows[index]["ObjectSeq"].ToString();
            if (val1_7 < val1_8)
              Canvas.SetLeft((UIElement) this.DrawnEllipse, val1_7);
            else
              Canvas.SetLeft((UIElement) this.DrawnEllipse, val1_8);
            if (val1_9 < val1_10)
              Canvas.SetTop((UIElement) this.DrawnEllipse, val1_9);
            else
              Canvas.SetTop((UIElement) this.DrawnEllipse, val1_10);
            this.DrawnEllipse.Stroke = this.GetChartBrush(dataTable.Rows[index]["LineColor"].ToString());
            this.DrawnEllipse.StrokeThickness = Convert.ToDouble(dataTable.Rows[index]["LineWidth"].ToString()) * num6;
            this.DrawnEllipse.StrokeDashArray = GlobalState.GetDashArray(dataTable.Rows[index]["LineStyle"].ToString());
            // An oval uses both spans, so its width and height can differ.
            this.DrawnEllipse.Width = val1_11;
            this.DrawnEllipse.Height = val1_12;
            this.aith.Children.Add((UIElement) this.DrawnEllipse);
          }
          else if (dataTable.Rows[index]["ObjectName"].ToString() == "FOval")
          {
            this.DrawnEllipse = new Ellipse();
            this.DrawnEllipse.Name = dataTable.Rows[index]["ObjectName"].ToString() + dataTable.Rows[index]["ObjectSeq"].ToString();
            this.DrawnEllipse.Fill = this.GetChartBrush(dataTable.Rows[index]["LineColor"].ToString());
            if (val1_7 < val1_8)
              Canvas.SetLeft((UIElement) this.DrawnEllipse, val1_7);
            else
              Canvas.SetLeft((UIElement) this.DrawnEllipse, val1_8);
            if (val1_9 < val1_10)
              Canvas.SetTop((UIElement) this.DrawnEllipse, val1_9);
            else
              Canvas.SetTop((UIElement) this.DrawnEllipse, val1_10);
            this.DrawnEllipse.Stroke = this.GetChartBrush(dataTable.Rows[index]["LineColor"].ToString());
            this.DrawnEllipse.StrokeThickness = Convert.ToDouble(dataTable.Rows[index]["LineWidth"].ToString()) * num6;
            this.DrawnEllipse.StrokeDashArray = GlobalState.GetDashArray(dataTable.Rows[index]["LineStyle"].ToString());
            this.DrawnEllipse.Width = val1_11;
            this.DrawnEllipse.Height = val1_12;
            this.aith.Children.Add((UIElement) this.DrawnEllipse);
          }
          else if (dataTable.Rows[index]["ObjectName"].ToString() == "Poly")
          {
            double x2 = 0.0;
            double y2 = 0.0;
            double y1 = 0.0;
            double x1 = 0.0;
            // The Polygon column is read as comma-separated numbers: items 0 and 1 are the first
            // Bezier control point as x,y and items 2 and 3 the second. It needs at least four
            // items.
            string[] strArray = dataTable.Rows[index]["Polygon"].ToString().Split(',');
            x2 = Convert.ToDouble(strArray[0]);
            y2 = Convert.ToDouble(strArray[2]);
            y1 = Convert.ToDouble(strArray[1]);
            x1 = Convert.ToDouble(strArray[3]);
            // Items 0 and 2 are x values and take the X scale, items 1 and 3 are y values and take
            // the Y scale, matching how Point1 and Point2 are built below.
            x2 *= num4;
            y2 *= num4;
            y1 *= num5;
            x1 *= num5;
            this.DrawnPath = new System.Windows.Shapes.Path();
            this.DrawnPath.Name = dataTable.Rows[index]["ObjectName"].ToString() + dataTable.Rows[index]["ObjectSeq"].ToString();
            PathFigure pathFigure = new PathFigure();
            // The curve starts at the scaled X1,Y1 corner and ends at the scaled X2,Y2 corner,
            // with the two Polygon points bending it between them.
            pathFigure.StartPoint = new System.Windows.Point(Convert.ToDouble(val1_7), Convert.ToDouble(val1_9));
            BezierSegment bezierSegment = new BezierSegment();
            bezierSegment.Point1 = new System.Windows.Point(x2, y1);
            bezierSegment.Point2 = new System.Windows.Point(y2, x1);
            bezierSegment.Point3 = new System.Windows.Point(Convert.ToDouble(val1_8), Convert.ToDouble(val1_10));
            pathFigure.Segments.Add((PathSegment) bezierSegment);
            PathGeometry pathGeometry = new PathGeometry();
            pathGeometry.Figures.Add(pathFigure);
            this.DrawnPath.Stroke = this.GetChartBrush(dataTable.Rows[index]["LineColor"].ToString());
            this.DrawnPath.StrokeThickness = Convert.ToDouble(dataTable.Rows[index]["LineWidth"].ToString()) * num6;
            this.DrawnPath.StrokeDashArray = GlobalState.GetDashArray(dataTable.Rows[index]["LineStyle"].ToString());
            this.DrawnPath.Data = (Geometry) pathGeometry;
            this.aith.Children.Add((UIElement) this.DrawnPath);
          }
          else if (dataTable.Rows[index]["ObjectName"].ToString().StartsWith("Img-"))
          {
            // Image rows draw no shape; they set the whole aith background.
            ImageBrush imageBrush = new ImageBrush();
            // ChartImageFolder is the image folder. DrawBorder and RenderBorderAndInner switch it to the
            // black-and-white folder for "Black" styles, so they must run before this method for
            // that folder to apply.
            imageBrush.ImageSource = (System.Windows.Media.ImageSource) new BitmapImage(new Uri(this.ChartImageFolder + dataTable.Rows[index]["ImgName"].ToString()));
            this.aith.Background = (System.Windows.Media.Brush) imageBrush;
          }
        }
      }
      catch (Exception ex)
      {
        // Any failure in reading or drawing is shown in a message box together with the method's
        // name, and the shapes already added stay on the canvas.
        MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
      }
    }

    internal void DrawBorder()
    {
      // The inner canvas is emptied and cleared first, so a chart from an earlier call never stays
      // behind the new one.
      this.aiti.Background = (System.Windows.Media.Brush) null;
      this.aiti.Children.Clear();
      this.ColorScheme = !this.UseAltTheme ? (ThemePalette) GlobalState.FontScheme : GlobalState.DefaultScheme;
      string str1 = "";
      string b2 = "";
      if (this.UseAltTheme)
        this.aiti.Background = (System.Windows.Media.Brush) new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor32);
      // The style name is read from GlobalState, its quotes are doubled, and only rows with
      // DisplayFlag at or above MinDisplayFlag count.
      string str2 = "select distinct BorderName from StyleMaster where Style Like '" + (GlobalState.ChartStyleName ?? "").Replace("'", "''") + "' and DisplayFlag>=" + (object) GlobalState.MinDisplayFlag;
      // A null result turns into an empty string here, which the check below changes to "None".
      this.BorderName = Convert.ToString(DBModule.GetExecuteScalar(str2, "LeoMaster", true));
      // A stored name such as "Gold.png" becomes "Gold", and str1 marks that the border is drawn
      // from an image file.
      if (this.BorderName.EndsWith(".png"))
      {
        this.BorderName = this.BorderName.Replace(".png", "");
        str1 = ".png";
      }
      // An empty border name becomes "None", which still takes the image path, but the None check
      // below means no image is loaded.
      if (this.BorderName == "" || b2 == "None")
      {
        this.BorderName = "None";
        str1 = ".png";
      }
      // The same restart scan as in DrawFrameObjects: every non-Canvas child of aith is removed.
      for (int index = 0; index < this.aith.Children.Count; ++index)
      {
        if (this.aith.Children[index].GetType() != typeof (Canvas))
        {
          this.aith.Children.RemoveAt(index);
          index = -1;
        }
      }
      this.aith.Background = (System.Windows.Media.Brush) null;
      this.aitg.Background = (System.Windows.Media.Brush) null;
      // For "Black" styles, the image folder for frame images moves to the black-and-white set.
      // Any other style goes back to the colour set.
      if (this.ChartStyleName.StartsWith("Black"))
        this.ChartImageFolder = GlobalState.InstallFolder + "\\Database\\Images\\Charts\\BWChart\\ChartImage\\";
      else
        this.ChartImageFolder = GlobalState.InstallFolder + "\\Database\\Images\\Charts\\ChartImage\\";
      // Image borders become the aitg background; otherwise the name is passed to SetCaption and
      // no image is set.
      if (str1 != "")
      {
        if (this.BorderName != "None")
        {
          string uriString = GlobalState.InstallFolder + "\\Database\\Images\\Charts\\ChartsBorder\\" + this.BorderName + ".png";
          // Black styles load the border from the black-and-white folder, using the same file
          // name.
          if (this.ChartStyleName.StartsWith("Black"))
            uriString = GlobalState.InstallFolder + "\\Database\\Images\\Charts\\BWChart\\ChartsBorder\\" + this.BorderName + ".png";
          this.aiti.Children.Clear();
          ImageBrush imageBrush = new ImageBrush();
          imageBrush.ImageSource = (System.Windows.Media.ImageSource) new BitmapImage(new Uri(uriString));
          this.aitg.Background = (System.Windows.Media.Brush) imageBrush;
        }
      }
      else
        this.SetCaption(this.BorderName);
      // The final name, "None" included, must have a BorderDesign row, since the first row is read
      // without a count check and DrawBorder catches no exceptions.
      string cmdText = "Select * from BorderDesign where BorderName like '" + this.BorderName.Replace("'", "''") + "'";
      DataTable dataTable = DBModule.GetDataTable(cmdText, "ChartMaster", false);
      double num3 = Convert.ToDouble(dataTable.Rows[0]["BorderW"]);
      double num4 = Convert.ToDouble(dataTable.Rows[0]["BorderH"]);
      // Each axis scales separately. Example: DesignWidth 600 / BorderW 1200 = 0.5, so InnerX 100 places
      // the inner canvas at 50.
      double num5 = this.DesignWidth / num3;
      double num6 = this.DesignHeight / num4;
      this.aitg.Width = this.DesignWidth;
      this.aitg.Height = this.DesignHeight;
      // The design offsets are reset to zero whenever the border is redrawn.
      this.DesignOffsetX = 0.0;
      this.DesignOffsetY = 0.0;
      // The inner size and position scale each axis separately, so the inner area keeps its place
      // inside the border image at any control size.
      this.InnerWidth = Convert.ToDouble(dataTable.Rows[0]["InnerW"]) * num5;
      this.InnerHeight = Convert.ToDouble(dataTable.Rows[0]["InnerH"]) * num6;
      Canvas.SetTop((UIElement) this.aiti, Convert.ToDouble(dataTable.Rows[0]["InnerY"]) * num6);
      Canvas.SetLeft((UIElement) this.aiti, Convert.ToDouble(dataTable.Rows[0]["InnerX"]) * num5);
      this.aiti.Width = this.InnerWidth;
      this.aiti.Height = this.InnerHeight;
      Convert.ToDouble(dataTable.Rows[0]["InnerH"]);
      this.aiti.Children.Clear();
      // The chart gets the control's package type, variant and display mode plus the scaled inner
      // size, and is rendered before it is added, so it must be sized first.
      MundaneChart mundaneChart = new MundaneChart();
      mundaneChart.SetPackageType(this.PackageType);
      mundaneChart.SetLanguageIndex(this.ChartVariant);
      mundaneChart.SetDisplayMode(this.aise);
      mundaneChart.SetChartWidth(this.InnerWidth);
      mundaneChart.SetChartHeight(this.InnerHeight);
      mundaneChart.isDirty = this.UseAltTheme;
      mundaneChart.RenderChart();
      this.aiti.Children.Add((UIElement) mundaneChart);
    }

    internal void RenderBorderAndInner()
    {
      // Unlike DrawBorder, every step here runs inside a try block, so a failure shows a message
      // instead of reaching the caller.
      try
      {
        this.aiti.Background = (System.Windows.Media.Brush) null;
        this.aiti.Children.Clear();
        this.ColorScheme = !this.UseAltTheme ? (ThemePalette) GlobalState.FontScheme : GlobalState.DefaultScheme;
        string str2 = "";
        // The Loshu border type decides three things: "Rect" allows the theme background, "None"
        // forces no border, and "Circle" switches to the circular version of the border.
        string str3 = GlobalState.GetLoshuBorderType();
        // The solid theme background is used only for the rectangular type in the alternate theme.
        if (str3 == "Rect" && this.UseAltTheme)
          this.aiti.Background = (System.Windows.Media.Brush) new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor32);
        string cmdText = "select distinct BorderName from StyleMaster where Style Like '" + (GlobalState.ChartStyleName ?? "").Replace("'", "''") + "' and DisplayFlag>=" + (object) GlobalState.MinDisplayFlag;
        this.BorderName = Convert.ToString(DBModule.GetExecuteScalar(cmdText, "LeoMaster", true));
        if (this.BorderName.EndsWith(".png"))
        {
          this.BorderName = this.BorderName.Replace(".png", "");
          str2 = ".png";
        }
        // The check for "None" comes before the Circle prefix, so an empty or disabled border
        // never becomes "Circle-None".
        if (this.BorderName == "" || str3 == "None")
        {
          this.BorderName = "None";
          str2 = ".png";
        }
        else if (str3 == "Circle")
          this.BorderName = "Circle-" + this.BorderName;
        for (int index = 0; index < this.aith.Children.Count; ++index)
        {
          if (this.aith.Children[index].GetType() != typeof (Canvas))
          {
            this.aith.Children.RemoveAt(index);
            index = -1;
          }
        }
        this.aith.Background = (System.Windows.Media.Brush) null;
        this.aitg.Background = (System.Windows.Media.Brush) null;
        if (this.ChartStyleName.StartsWith("Black"))
          this.ChartImageFolder = GlobalState.InstallFolder + "\\Database\\Images\\Charts\\BWChart\\ChartImage\\";
        else
          this.ChartImageFolder = GlobalState.InstallFolder + "\\Database\\Images\\Charts\\ChartImage\\";
        // As in DrawBorder, image borders go on aitg and other names are passed to SetCaption.
        if (str2 != "")
        {
          if (this.BorderName != "None")
          {
            string uriString = GlobalState.InstallFolder + "\\Database\\Images\\Charts\\ChartsBorder\\" + this.BorderName + ".png";
            if (this.ChartStyleName.StartsWith("Black"))
              uriString = GlobalState.InstallFolder + "\\Database\\Images\\Charts\\BWChart\\ChartsBorder\\" + this.BorderName + ".png";
            this.aiti.Children.Clear();
            ImageBrush imageBrush = new ImageBrush();
            imageBrush.ImageSource = (System.Windows.Media.ImageSource) new BitmapImage(new Uri(uriString));
            this.aitg.Background = (System.Windows.Media.Brush) imageBrush;
          }
        }
        else
          this.SetCaption(this.BorderName);
        // The BorderDesign row for the final, possibly prefixed, name gives the border size and
        // the inner rectangle in design units.
        string cmdText1 = "Select * from BorderDesign where BorderName like '" + this.BorderName.Replace("'", "''") + "'";
        DataTable dataTable = DBModule.GetDataTable(cmdText1, "ChartMaster", false);
        double num3 = Convert.ToDouble(dataTable.Rows[0]["BorderW"]);
        double num4 = Convert.ToDouble(dataTable.Rows[0]["BorderH"]);
        double num5 = this.DesignWidth / num3;
        double num6 = this.DesignHeight / num4;
        this.aitg.Width = this.DesignWidth;
        this.aitg.Height = this.DesignHeight;
        this.DesignOffsetX = 0.0;
        this.DesignOffsetY = 0.0;
        this.InnerWidth = Convert.ToDouble(dataTable.Rows[0]["InnerW"]) * num5;
        this.InnerHeight = Convert.ToDouble(dataTable.Rows[0]["InnerH"]) * num6;
        Canvas.SetTop((UIElement) this.aiti, Convert.ToDouble(dataTable.Rows[0]["InnerY"]) * num6);
        Canvas.SetLeft((UIElement) this.aiti, Convert.ToDouble(dataTable.Rows[0]["InnerX"]) * num5);
        this.aiti.Width = this.InnerWidth;
        this.aiti.Height = this.InnerHeight;
        // The raw, unscaled InnerH is used here rather than the scaled InnerHeight.
        double num7 = Convert.ToDouble(dataTable.Rows[0]["InnerH"]);
        // num8 scales BorderScale by the inner area's share of the border height. Example:
        // BorderScale 500, BorderH 1000, InnerH 800 gives 400.
        double num8 = this.BorderScale / num4 * num7;
        // PlotLoshuChart2 gets the scaled inner width and height along with this derived size.
        this.PlotLoshuChart2(this.InnerWidth, this.InnerHeight, num8);
      }
      catch (Exception ex)
      {
        // The message carries fixed method text instead of the name read from the stack frame.
        MessageBox.Show(ex.Message + "DrawLoshuChart()");
      }
    }
  }
}
