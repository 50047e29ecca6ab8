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
  private void PlotChart3(string str, string grno, double X1, double Y1, double Width, double Height, double Size)
  {
    try
    {
      Canvas cns = new Canvas();
      GlobalState.LoadShortDesign(grno, str, this.airm, this.aiom);
      double CWRatio = 1.0;
      double CHRatio = 1.0;
      double ChartLWRatio = 1.0;
      if (GlobalState.ShortDesignTable.Rows.Count > 0)
      {
        // Each scale factor is the target size divided by the design size stored on the first row.
        // For example, Width 600 with ChartW 300 gives CWRatio 2.0. A ChartW of 0 gives an
        // infinite ratio rather than an exception.
        CWRatio =
          Width /
          Convert.ToDouble(GlobalState.ShortDesignTable.Rows[0]["ChartW"]);
        CHRatio =
          Height /
          Convert.ToDouble(GlobalState.ShortDesignTable.Rows[0]["ChartH"]);
        cns.Background = null;
        cns.Width = Math.Abs(Width);
        cns.Height = Math.Abs(Height);
        Canvas.SetTop(cns, Y1);
        Canvas.SetLeft(cns, X1);
        ChartLWRatio = CWRatio;
        // Stroke widths use the smaller of the two axis ratios so lines never thicken beyond the
        // tighter axis. For example, CWRatio 2.0 and CHRatio 1.5 give ChartLWRatio 1.5, so a
        // width-2 line becomes 3.
        if (CWRatio > CHRatio)
        {
          ChartLWRatio = CHRatio;
        }
        double ChartX1 = 0.0;
        double ChartY1 = 0.0;
        double ChartX2 = 0.0;
        double ChartY2 = 0.0;
        for (int i = 0; i < GlobalState.ShortDesignTable.Rows.Count; i++)
        {
          // Design coordinates are rounded to whole numbers by Convert.ToInt32 (halves go to the
          // even number) before scaling, so fractional design values lose their fraction.
          ChartX1 =
            Convert.ToInt32(GlobalState.ShortDesignTable.Rows[i]["X1"]) * CWRatio;
          ChartX2 =
            Convert.ToInt32(GlobalState.ShortDesignTable.Rows[i]["X2"]) * CWRatio;
          ChartY1 =
            Convert.ToInt32(GlobalState.ShortDesignTable.Rows[i]["Y1"]) * CHRatio;
          ChartY2 =
            Convert.ToInt32(GlobalState.ShortDesignTable.Rows[i]["Y2"]) * CHRatio;
          switch (GlobalState.ShortDesignTable.Rows[i]["ObjectName"].ToString())
          {
            case "line":
              this.LineShape =
                new Line();
              this.LineShape.Name =
                GlobalState.ShortDesignTable.Rows[i]["ObjectName"].ToString()
                  + GlobalState.ShortDesignTable.Rows[i]["ObjectSeq"].ToString();
              this.LineShape.LayoutTransform =
                new RotateTransform(
                  Convert.ToDouble(GlobalState.ShortDesignTable.Rows[i]["Polygon"]));
              this.LineShape.Stroke =
                this.GetChartBrush(
                  GlobalState.ShortDesignTable.Rows[i]["LineColor"].ToString());
              this.LineShape.StrokeThickness =
                Convert.ToDouble(
                  GlobalState.ShortDesignTable.Rows[i]["LineWidth"].ToString())
                  * ChartLWRatio;
              this.LineShape.StrokeDashArray =
                GlobalState.GetDashArray(
                  GlobalState.ShortDesignTable.Rows[i]["LineStyle"].ToString());
              this.LineShape.X1 = ChartX1;
              this.LineShape.Y1 = ChartY1;
              this.LineShape.X2 = ChartX2;
              this.LineShape.Y2 = ChartY2;
              cns.Children.Add(this.LineShape);
              break;
            case "Rect":
              this.aisy =
                new Rectangle();
              this.aisy.Name =
                GlobalState.ShortDesignTable.Rows[i]["ObjectName"].ToString()
                  + GlobalState.ShortDesignTable.Rows[i]["ObjectSeq"].ToString();
              // Taking the smaller coordinate as the corner and the absolute difference as the
              // size lets a design give rectangle and ellipse corners in either order.
              if (ChartX1 < ChartX2)
              {
                Canvas.SetLeft(this.aisy, ChartX1);
              }
              else
              {
                Canvas.SetLeft(this.aisy, ChartX2);
              }
              if (ChartY1 < ChartY2)
              {
                Canvas.SetTop(this.aisy, ChartY1);
              }
              else
              {
                Canvas.SetTop(this.aisy, ChartY2);
              }
              this.aisy.LayoutTransform =
                new RotateTransform(
                  Convert.ToDouble(GlobalState.ShortDesignTable.Rows[i]["Polygon"]));
              this.aisy.Stroke =
                this.GetChartBrush(
                  GlobalState.ShortDesignTable.Rows[i]["LineColor"].ToString());
              this.aisy.StrokeThickness =
                Convert.ToDouble(
                  GlobalState.ShortDesignTable.Rows[i]["LineWidth"].ToString())
                  * ChartLWRatio;
              this.aisy.StrokeDashArray =
                GlobalState.GetDashArray(
                  GlobalState.ShortDesignTable.Rows[i]["LineStyle"].ToString());
              this.aisy.Width =
                Math.Abs(ChartX2 - ChartX1);
              this.aisy.Height =
                Math.Abs(ChartY2 - ChartY1);
              cns.Children.Add(this.aisy);
              break;
            case "FRect":
              this.aisy =
                new Rectangle();
              this.aisy.Name =
                GlobalState.ShortDesignTable.Rows[i]["ObjectName"].ToString()
                  + GlobalState.ShortDesignTable.Rows[i]["ObjectSeq"].ToString();
              this.aisy.Fill =
                this.GetChartBrush(
                  GlobalState.ShortDesignTable.Rows[i]["LineColor"].ToString());
              if (ChartX1 < ChartX2)
              {
                Canvas.SetLeft(this.aisy, ChartX1);
              }
              else
              {
                Canvas.SetLeft(this.aisy, ChartX2);
              }
              if (ChartY1 < ChartY2)
              {
                Canvas.SetTop(this.aisy, ChartY1);
              }
              else
              {
                Canvas.SetTop(this.aisy, ChartY2);
              }
              this.aisy.LayoutTransform =
                new RotateTransform(
                  Convert.ToDouble(GlobalState.ShortDesignTable.Rows[i]["Polygon"]));
              this.aisy.Stroke =
                this.GetChartBrush(
                  GlobalState.ShortDesignTable.Rows[i]["LineColor"].ToString());
              this.aisy.StrokeThickness =
                Convert.ToDouble(
                  GlobalState.ShortDesignTable.Rows[i]["LineWidth"].ToString())
                  * ChartLWRatio;
              this.aisy.StrokeDashArray =
                GlobalState.GetDashArray(
                  GlobalState.ShortDesignTable.Rows[i]["LineStyle"].ToString());
              this.aisy.Width =
                Math.Abs(ChartX2 - ChartX1);
              this.aisy.Height =
                Math.Abs(ChartY2 - ChartY1);
              cns.Children.Add(this.aisy);
              break;
            case "Circle":
              this.aita =
                new Ellipse();
              this.aita.Name =
                GlobalState.ShortDesignTable.Rows[i]["ObjectName"].ToString()
                  + GlobalState.ShortDesignTable.Rows[i]["ObjectSeq"].ToString();
              if (ChartX1 < ChartX2)
              {
                Canvas.SetLeft(this.aita, ChartX1);
              }
              else
              {
                Canvas.SetLeft(this.aita, ChartX2);
              }
              if (ChartY1 < ChartY2)
              {
                Canvas.SetTop(this.aita, ChartY1);
              }
              else
              {
                Canvas.SetTop(this.aita, ChartY2);
              }
              this.aita.LayoutTransform =
                new RotateTransform(
                  Convert.ToDouble(GlobalState.ShortDesignTable.Rows[i]["Polygon"]));
              this.aita.Stroke =
                this.GetChartBrush(
                  GlobalState.ShortDesignTable.Rows[i]["LineColor"].ToString());
              this.aita.StrokeThickness =
                Convert.ToDouble(
                  GlobalState.ShortDesignTable.Rows[i]["LineWidth"].ToString())
                  * ChartLWRatio;
              this.aita.StrokeDashArray =
                GlobalState.GetDashArray(
                  GlobalState.ShortDesignTable.Rows[i]["LineStyle"].ToString());
              // A circle takes its diameter from the X span only; the Y2 of the row affects only
              // where the top edge goes.
              this.aita.Width =
                Math.Abs(ChartX2 - ChartX1);
              // Height copies Width so the ellipse stays round even when CWRatio and CHRatio
              // differ.
              this.aita.Height =
                this.aita.Width;
              cns.Children.Add(this.aita);
              break;
            case "FCircle":
              this.aita =
                new Ellipse();
              this.aita.Name =
                GlobalState.ShortDesignTable.Rows[i]["ObjectName"].ToString()
                  + GlobalState.ShortDesignTable.Rows[i]["ObjectSeq"].ToString();
              this.aita.Fill =
                this.GetChartBrush(
                  GlobalState.ShortDesignTable.Rows[i]["LineColor"].ToString());
              if (ChartX1 < ChartX2)
              {
                Canvas.SetLeft(this.aita, ChartX1);
              }
              else
              {
                Canvas.SetLeft(this.aita, ChartX2);
              }
              if (ChartY1 < ChartY2)
              {
                Canvas.SetTop(this.aita, ChartY1);
              }
              else
              {
                Canvas.SetTop(this.aita, ChartY2);
              }
              this.aita.LayoutTransform =
                new RotateTransform(
                  Convert.ToDouble(GlobalState.ShortDesignTable.Rows[i]["Polygon"]));
              this.aita.Stroke =
                this.GetChartBrush(
                  GlobalState.ShortDesignTable.Rows[i]["LineColor"].ToString());
              this.aita.StrokeThickness =
                Convert.ToDouble(
                  GlobalState.ShortDesignTable.Rows[i]["LineWidth"].ToString())
                  * ChartLWRatio;
              this.aita.StrokeDashArray =
                GlobalState.GetDashArray(
                  GlobalState.ShortDesignTable.Rows[i]["LineStyle"].ToString());
              this.aita.Width =
                Math.Abs(ChartX2 - ChartX1);
              this.aita.Height =
                this.aita.Width;
              cns.Children.Add(this.aita);
              break;
            case "Oval":
              this.aita =
                new Ellipse();
              this.aita.Name =
                GlobalState.ShortDesignTable.Rows[i]["ObjectName"].ToString()
                  + GlobalState.ShortDesignTable.Rows[i]["ObjectSeq"].ToString();
              if (ChartX1 < ChartX2)
              {
                Canvas.SetLeft(this.aita, ChartX1);
              }
              else
              {
                Canvas.SetLeft(this.aita, ChartX2);
              }
              if (ChartY1 < ChartY2)
              {
                Canvas.SetTop(this.aita, ChartY1);
              }
              else
              {
                Canvas.SetTop(this.aita, ChartY2);
              }
              this.aita.LayoutTransform =
                new RotateTransform(
                  Convert.ToDouble(GlobalState.ShortDesignTable.Rows[i]["Polygon"]));
              this.aita.Stroke =
                this.GetChartBrush(
                  GlobalState.ShortDesignTable.Rows[i]["LineColor"].ToString());
              this.aita.StrokeThickness =
                Convert.ToDouble(
                  GlobalState.ShortDesignTable.Rows[i]["LineWidth"].ToString())
                  * ChartLWRatio;
              this.aita.StrokeDashArray =
                GlobalState.GetDashArray(
                  GlobalState.ShortDesignTable.Rows[i]["LineStyle"].ToString());
              this.aita.Width =
                Math.Abs(ChartX2 - ChartX1);
              this.aita.Height =
                Math.Abs(ChartY2 - ChartY1);
              cns.Children.Add(this.aita);
              break;
            case "FOval":
              this.aita =
                new Ellipse();
              this.aita.Name =
                GlobalState.ShortDesignTable.Rows[i]["ObjectName"].ToString()
                  + GlobalState.ShortDesignTable.Rows[i]["ObjectSeq"].ToString();
              this.aita.Fill =
                this.GetChartBrush(
                  GlobalState.ShortDesignTable.Rows[i]["LineColor"].ToString());
              if (ChartX1 < ChartX2)
              {
                Canvas.SetLeft(this.aita, ChartX1);
              }
              else
              {
                Canvas.SetLeft(this.aita, ChartX2);
              }
              if (ChartY1 < ChartY2)
              {
                Canvas.SetTop(this.aita, ChartY1);
              }
              else
              {
                Canvas.SetTop(this.aita, ChartY2);
              }
              this.aita.LayoutTransform =
                new RotateTransform(
                  Convert.ToDouble(GlobalState.ShortDesignTable.Rows[i]["Polygon"]));
              this.aita.Stroke =
                this.GetChartBrush(
                  GlobalState.ShortDesignTable.Rows[i]["LineColor"].ToString());
              this.aita.StrokeThickness =
                Convert.ToDouble(
                  GlobalState.ShortDesignTable.Rows[i]["LineWidth"].ToString())
                  * ChartLWRatio;
              this.aita.StrokeDashArray =
                GlobalState.GetDashArray(
                  GlobalState.ShortDesignTable.Rows[i]["LineStyle"].ToString());
              this.aita.Width =
                Math.Abs(ChartX2 - ChartX1);
              this.aita.Height =
                Math.Abs(ChartY2 - ChartY1);
              cns.Children.Add(this.aita);
              break;

            case "Poly":
              // For "Poly" rows the Polygon column holds the two Bezier control points as
              // "x1,y1,x2,y2", not a rotation angle as for the other shapes. It needs at least
              // four comma-separated numbers; fewer throw, and the catch below reports the error.
              string[] pxx =
                GlobalState.ShortDesignTable.Rows[i]["Polygon"].ToString().Split(new Char[] { ',' });
              // Control points get the same per-axis scaling as the end points but are not rounded
              // to whole design units first. For example, "10.5,20,30,40" with CWRatio 2 gives
              // PolyX1 = 21.
              double PolyX1 =
                Convert.ToDouble(pxx[0]) * CWRatio;
              double PolyX3 =
                Convert.ToDouble(pxx[2]) * CWRatio;
              double PolyY1 =
                Convert.ToDouble(pxx[1]) * CHRatio;
              double PolyY3 =
                Convert.ToDouble(pxx[3]) * CHRatio;
              this.aitc = new Path();
              this.aitc.Name =
                GlobalState.ShortDesignTable.Rows[i]["ObjectName"].ToString() +
                GlobalState.ShortDesignTable.Rows[i]["ObjectSeq"].ToString();
              PathFigure myPathFigure = new PathFigure();
              myPathFigure.StartPoint =
                new Point(
                  Convert.ToDouble(ChartX1), Convert.ToDouble(ChartY1));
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
              this.aitc.Stroke =
                this.GetChartBrush(
                  GlobalState.ShortDesignTable.Rows[i]["LineColor"].ToString());
              this.aitc.StrokeThickness =
                Convert.ToDouble(
                  GlobalState.ShortDesignTable.Rows[i]["LineWidth"].ToString())
                  * ChartLWRatio;
              this.aitc.StrokeDashArray =
                GlobalState.GetDashArray(
                  GlobalState.ShortDesignTable.Rows[i]["LineStyle"].ToString());
              this.aitc.Data = myPathGeometry;
              cns.Children.Add(this.aitc);
              break;
            default:
              // Any other object name starting with "Img-" becomes the canvas background. If
              // several such rows exist, the last one wins. Names matching no case and no prefix
              // draw nothing.
              if (GlobalState.ShortDesignTable.Rows[i]["ObjectName"].ToString().StartsWith("Img-"))
              {
                ImageBrush ib = new ImageBrush();
                // The image URI is aiqu followed directly by ImgName, so aiqu must already end
                // with whatever separator the path needs.
                ib.ImageSource =
                  new BitmapImage(new Uri(this.aiqu + GlobalState.ShortDesignTable.Rows[i]["ImgName"].ToString()));

                cns.Background = ib;
              }
              break;
          }
        }
      }
      // The shape canvas is added before PlotPopulation2 adds its own canvas, so the sign and
      // planet labels always sit above the drawn lines, shapes and background image.
      this.aiti.Children.Add(cns);
      this.PlotPopulation2(
        CWRatio, CHRatio, GlobalState.ShortDesignTable.Rows[0]["PopulationName"].ToString(),
        X1, Y1, Width, Height, Size);
    }
    catch (Exception ex)
    {
      // Any failure stops drawing at that point, so the shapes or labels already added stay on
      // screen and the message names the failing routine.
      MessageBox.Show(ex.Message + "PlotChartFromDesignChalit()");
    }
  }
  /// <summary>
  /// Places one sign label per house and one label for each planet in that sign. Positions, sizes
  /// and angles come from ShortPopTable rows keyed by house number and population slot.
  /// </summary>
  private void PlotPopulation2(double CWRatio, double CHRatio, string PopName, double X1, double Y1, double Width, double Height, double Size)
  {
    try
    {
      LoadChartLabels();
      Canvas cns = new Canvas();
      cns.Width = Math.Abs(Width);
      cns.Height = Math.Abs(Height);
      Canvas.SetLeft(cns, X1);
      Canvas.SetTop(cns, Y1);
      double ratio = 1.0;
      // Size is turned into a ratio by dividing by aiss. The label scale is then the smaller of
      // that value and CWRatio.
      Size = Size / this.aiss;
      double ChartLWRatio = CWRatio;
      if (CWRatio > Size)
      {
        ChartLWRatio = Size;
      }
      // ScaleX and aisk are updated from their own current values, so each call rescales whatever
      // the previous call left. Calling this twice compounds the scaling.
      this.ScaleX = this.aist + this.ScaleX * CWRatio;
      this.aisk = this.aisu + this.aisk * CHRatio;
      int TextXPos = 0;
      int TextYPos = 0;
      string TmpPop = "";
      // aips has 13 rows because it is indexed by planet number aipa, which runs from 1 up to aipi
      // (at most 12). aipt holds one position per house.
      this.aips = new int[13, 2];
      this.aipt = new int[12, 2];
      double FontRatio = (CWRatio + CHRatio) / 2;
      double PlanetFontSize = this.aisf.TextSize10 - GlobalState.BitFieldWidth + this.aisa;
      this.aisd = (int)this.aisf.TextSize10;
      // Chart variants 0 and 11 keep the full sign font size; every other variant starts 5 points
      // smaller.
      if (this.ChartVariant != 0 && this.ChartVariant != 11)
      {
        this.aisd = (int)(this.aisf.TextSize10 - 5);
      }
      this.aisd += this.aisa;
      this.aisd = (int)(this.aisd * FontRatio);
      PlanetFontSize = (int)(PlanetFontSize * FontRatio);
      // aipi is the number of planets checked in each sign: 12 for mode 81 or when OptUNP is set,
      // 10 for mode 82, otherwise 9.
      if (this.aiom == 81 || DallaRa.GlobalFunction.OptUNP)
      {
        this.aipi = 12;
      }
      else if (this.aiom == 82)
      {
        this.aipi = 10;
      }
      else
      {
        this.aipi = 9;
      }
      for (this.HouseIndex = 0; this.HouseIndex < 13; this.HouseIndex++)
      {
        this.aion[this.HouseIndex] = this.BaseLabels[this.HouseIndex];
      }
      // Label 10 is copied again after the loop, so it stays BaseLabels[10] whatever the loop did.
      this.aion[10] = this.BaseLabels[10];
      this.aioh = this.airm;

      // In mode 62 the sign for each house follows HouseSequence. Otherwise it starts at aiod[0]
      // and steps through the signs in order.
      if (this.aiom == 62)
      {
        this.aipd = this.HouseSequence[1];
      }
      else
      {
        this.aipd = this.aiod[0];
      }
      this.CenterY = this.aipd;
      this.AltCounter = 0;
      this.Cursor = 0;
      this.aipr = this.HouseSequence[1];
      DataRow[] dr;
      int PopNo;
      for (this.HouseIndex = 0; this.HouseIndex < 12; this.HouseIndex++)
      {
        this.aipp = 0;
        // aipp counts the planets occupying the current sign. Adding one gives the first
        // population slot tried, so houses with more planets use a different layout row.
        for (this.aipa = 1; this.aipa <= this.aipi; this.aipa++)
        {
          if (this.aiod[this.aipa] == this.aipd)
          {
            this.aipp++;
          }
        }
        this.aipa = 0;
        this.aipp++;
        // If no row exists for that slot, up to 14 further slots are tried. When none matches, dr
        // stays empty and the label is drawn at 0,0, centred.
        do
        {
          dr = GlobalState.ShortPopTable.Select("HouseNo=" + (this.HouseIndex + 1) + " and Population=" + (this.aipp + this.aipa), "PopulationNo ASC");
          if (dr.Length > 0)
          {
            break;
          }
          this.aipa++;
        }
        while (this.aipa < 15);
        // aipd is a 1-based sign number, so it must be between 1 and 12 here for the aioo and
        // ColorRampB lookups.
        TmpPop = this.aioo[this.aipd - 1];
        TextXPos = 0;
        TextYPos = 0;

        if (dr.Length > 0)
        {
          // The design font size is relative to 10. For example, FontSize 12 with ChartLWRatio 1.5
          // gives ratio 1.8, which is passed on to the offset calculation.
          ratio = Convert.ToDouble(dr[0]["FontSize"]) / 10 * ChartLWRatio;

          PlanetFontSize = (Convert.ToInt32(dr[0]["FontSize"]) + (this.aisf.TextSize10 - GlobalState.BitFieldWidth + this.aisa)) * FontRatio;

          this.aisd = Convert.ToInt32((Convert.ToInt32(dr[0]["FontSize"]) + (this.aisf.TextSize10 - GlobalState.BitFieldWidth + this.aisa)) * FontRatio);
          if (this.ChartVariant != 0)
          {
            if (this.ChartVariant != 11)
            {
              // Variants other than 0 and 11 shrink the sign label to 80%. For example, a computed
              // size of 20 becomes 16.
              this.aisd = (int)((double)this.aisd * 0.8);
            }
          }
          double[] arr;
          arr =
            this.CalculatePopulationOffset(
              Convert.ToInt32(dr[0]["X"]), Convert.ToInt32(dr[0]["Y"]),
              dr[0]["Align"].ToString(),
              ratio, TmpPop.Length, this.ScaleX, this.aisk,
              CWRatio, CHRatio,
              Convert.ToDouble(dr[0]["Width"]));
          TextXPos = Convert.ToInt32(arr[0]);
          TextYPos = Convert.ToInt32(arr[1]);

        }
        this.aipt[this.HouseIndex, 0] = TextXPos;
        this.aipt[this.HouseIndex, 1] = TextYPos;
        TextBlock txb =
          new TextBlock();
        // Sign labels carry Uids of "tx" plus the house index, while planet labels below use the
        // bare house index, so the two kinds can be told apart by Uid.
        txb.Uid =
          "tx" + this.HouseIndex.ToString();
        txb.Text =
          this.aioo[this.aipd - 1].ToString();

        if (dr.Length > 0)
        {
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
        txb.Foreground =
          new SolidColorBrush(this.airi.ColorRampB[this.aipd - 1]);
        txb.FontFamily =
          this.aisf.TextFamily25;
        txb.FontSize =
          this.aisd;

        Canvas.SetLeft(
          txb,
          TextXPos);
        Canvas.SetTop(
          txb,
          TextYPos);
        cns.Children.Add(txb);
        this.AltCounter = 0;
        int h1Plus = -1;
        int h12Minus = -1;
        int h1 = 0;
        int h12 = 0;
        for (this.aipa = 1; this.aipa <= this.aipi; this.aipa++)
        {
          // Planets are matched against CenterY, which moves in step with aipd except in mode 62,
          // where aipd follows HouseSequence instead.
          if (this.aiod[this.aipa] == this.CenterY)
          {
            // AltCounter restarts for every planet, so each planet's slot search begins at aipp
            // again.
            this.AltCounter = 0;
            ++h1;
            TmpPop = "";
            // A sign code of 2 marks the planet "+" and 0 marks it "-". Any other code leaves it
            // unmarked.
            this.AspectCode =
              this.GetPlanetSign2(this.aipa);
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
              // "+" and "-" planets look up rows under house numbers built from a neighbouring
              // house and offset by 12 or 13, which keeps their layouts apart from the house's own
              // rows.
              PopNo =
                Convert.ToInt32(
                  CalculationHelpers.FloorRemainderFloat(this.HouseIndex + 1, 12f)
                  + 13f);
              do
              {
                dr = GlobalState.ShortPopTable.Select("HouseNo=" + PopNo + " and Population=" + (this.aipp + this.AltCounter), "PopulationNo ASC");
                if (dr.Length > 0)
                {
                  break;
                }
                this.AltCounter++;
              }
              while (this.AltCounter < 15);
              h12 = h1;
              // h1 chooses which row of dr positions this planet. "+" and "-" planets use their
              // own counters starting at 0, while unmarked planets use the running count, which
              // starts at 1. dr must therefore hold more than h1 rows, or the lookup throws.
              h1 = h1Plus;
            }
            else if (TmpPop == "-")
            {
              ++h12Minus;
              PopNo =
                Convert.ToInt32(
                  CalculationHelpers.FloorRemainderFloat(this.HouseIndex + 1 - 1, 12f)
                  + 13f);
              do
              {
                dr = GlobalState.ShortPopTable.Select("HouseNo=" + PopNo + " and Population=" + (this.aipp + this.AltCounter), "PopulationNo ASC");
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
              PopNo =
                Convert.ToInt32(
                  CalculationHelpers.FloorRemainderFloat(this.HouseIndex, 12f) + 1f);
              do
              {
                dr = GlobalState.ShortPopTable.Select("HouseNo=" + PopNo + " and Population=" + (this.aipp + this.AltCounter), "PopulationNo ASC");
                if (dr.Length > 0)
                {
                  break;
                }
                this.AltCounter++;
              }
              while (this.AltCounter < 15);
            }
            TmpPop = this.aion[this.aipa];

            TextXPos = 0;
            TextYPos = 0;
            if (dr.Length > 0)
            {
              ratio = Convert.ToDouble(dr[h1]["FontSize"]) / 10 * ChartLWRatio;

              PlanetFontSize = (Convert.ToInt32(dr[h1]["FontSize"]) + (this.aisf.TextSize10 - GlobalState.BitFieldWidth + this.aisa)) * FontRatio;

              this.aisd = Convert.ToInt32((Convert.ToInt32(dr[h1]["FontSize"]) + (this.aisf.TextSize10 - GlobalState.BitFieldWidth + this.aisa)) * FontRatio);
              if (this.ChartVariant != 0)
              {
                if (this.ChartVariant != 11)
                {
                  this.aisd = (int)((double)this.aisd * 0.8);
                }
              }
              double[] arr;
              arr =
                this.CalculatePopulationOffset(
                  Convert.ToInt32(dr[h1]["X"]), Convert.ToInt32(dr[h1]["Y"]),
                  dr[h1]["Align"].ToString(),
                  ratio, TmpPop.Length, this.ScaleX, this.aisk,
                  CWRatio, CHRatio,
                  Convert.ToDouble(dr[h1]["Width"]));
              TextXPos = Convert.ToInt32(arr[0]);
              TextYPos = Convert.ToInt32(arr[1]);


            }
            this.aips[this.aipa, 0] = TextXPos;
            this.aips[this.aipa, 1] = TextYPos;
            txb =
              new TextBlock();
            txb.Uid =
              this.HouseIndex.ToString();
            txb.Text =
              this.aion[this.aipa];
            txb.Uid =
              this.HouseIndex.ToString();
            txb.FontFamily =
              this.aisf.TextFamily10;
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
              new SolidColorBrush(this.airi.ColorRampA[this.aipa]);
            Canvas.SetLeft(
                txb,
                TextXPos);
            Canvas.SetTop(
              txb,
              TextYPos);
            cns.Children.Add(txb);
            // Restoring h1 after a marked planet keeps the running count for unmarked planets
            // unaffected by the "+" and "-" counters.
            h1 = h12;
          }
        }
        // CenterY and aipr wrap from 12 back to 1, so the walk through the twelve signs continues
        // past Pisces to Aries.
        this.CenterY++;
        if (this.CenterY > 12)
        {
          this.CenterY -=
            12;
        }
        this.aipr++;
        if (this.aipr > 12)
        {
          this.aipr -=
            12;
        }
        if (this.aiom == 62)
        {

          // Mode 62 reads HouseSequence two ahead of the house just drawn, because entry 1 belongs
          // to house 0. A 0 is set only when the sequence runs out, and on the last pass the loop
          // ends before it is used.
          if (this.HouseIndex + 2 < this.HouseSequence.Length)
          {
            this.aipd =
              this.HouseSequence[this.HouseIndex + 2];
          }
          else
          {
            this.aipd = 0;
          }
        }
        else
        {
          this.aipd =
            this.CenterY;
        }
      }
      this.aiti.Children.Add(cns);
    }
    catch (Exception ex)
    {
      MessageBox.Show(ex.Message + "PlotPopulationForDesignChalit()");
    }
  }
    }
}
