/*
 * Lays out a KP-style chart inside the LeoChart control. DrawKpChart picks a style name from
 * LanguageCode, a colour scheme and a border image from the StyleMaster and BorderDesign tables,
 * then sizes the aitg and aiti canvases before calling PlotChartObjects. PlotChartObjects loads
 * design rows through GlobalState.LoadDesignByPrefix, scales each row into the inner area and
 * draws lines, rectangles, ellipses, Bezier paths or a background image onto aiti. Any other
 * object name goes to PlotChartFromDesign3, and the method finishes with PlotPopulation4. The
 * fields InnerWidth, InnerHeight, DesignOffsetX, DesignOffsetY and ChartImageFolder are written by
 * DrawKpChart and read afterwards by PlotChartObjects, so the first must run before the second.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;
using System.Linq;
using System.Windows.Threading;
using DallaRa;

using System.Printing;

namespace Horoscope
{
  public sealed partial class LeoChart : System.Windows.Controls.UserControl
  {
    /// <summary>
    /// Builds the border and inner layout for the current style and then plots the design objects
    /// into it. Errors are not passed to the caller; the catch at the end reports them in a message
    /// box, and the rest of the layout is skipped.
    /// </summary>
    internal void DrawKpChart(byte b)
    {
      // Holds the chart style name chosen from LanguageCode. It is used both for the border lookup
      // and as the design prefix passed to PlotChartObjects.
      string which;

      try
      {
        // Clears any background image or theme colour left on aiti by an earlier draw. Later
        // steps, such as the Rect branch below or an Img- design row, can set it again.
        aiti.Background = null;

        // Maps the one-letter LanguageCode onto a style name. Any code not listed here, including
        // null, falls back to "North Indian".
        if (LanguageCode == "N")
        {
          which = "North Indian";
        }
        else if (LanguageCode == "S")
        {
          which = "South Indian";
        }
        else if (LanguageCode == "B")
        {
          which = "Bengali";
        }
        else if (LanguageCode == "O")
        {
          which = "Oriya";
        }
        else if (LanguageCode == "W")
        {
          which = "Western";
        }
        else if (LanguageCode == "L")
        {
          which = "Sri Lankan";
        }
        else
        {
          which = "North Indian";
        }

        // The alternate theme uses GlobalState.DefaultScheme, and otherwise GlobalState.FontScheme
        // is used.
        if (UseAltTheme == true)
        {
          ColorScheme = GlobalState.DefaultScheme;
        }
        else
        {
          ColorScheme = GlobalState.FontScheme;
        }

        // An empty extn means the border name had no ".png" suffix. In that case SetCaption is
        // called and no border image is loaded.
        string extn = "";
        // The border type returned here decides the branches below: "Rect" with the alternate
        // theme fills aiti with a theme colour, "None" suppresses the border, and "Circle"
        // prefixes the border name.
        string borderType = GlobalState.GetKpBorderType(which);

        if (borderType == "Rect" && UseAltTheme == true)
        {
          aiti.Background = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor32);
        }


        // Single quotes in the style name are doubled before it is placed inside the quoted LIKE
        // literal.
        string sql = "select distinct BorderName from StyleMaster where Style Like '" + EscapeSqlLiteral(GlobalState.ChartStyleName) + "' and DisplayFlag>=" + GlobalState.MinDisplayFlag;

        // Convert.ToString turns a null or DBNull result into an empty string, and that empty name
        // then falls into the "None" branch below.
        BorderName = Convert.ToString(DBModule.GetExecuteScalar(sql, "LeoMaster", true));

        // Strips a ".png" suffix and records it. For example, "Gold.png" becomes "Gold" with extn
        // ".png", so the image path below is built as "Gold" + ".png".
        if (BorderName.EndsWith(".png"))
        {
          BorderName = BorderName.Replace(".png", "");
          extn = ".png";
        }

        // An empty name or a "None" border type both become "None" with extn ".png". Because of
        // that, the image branch runs but loads no file, and SetCaption is skipped.
        if (BorderName == "" || borderType == "None")
        {
          BorderName = "None";
          extn = ".png";
        }
        else if (borderType == "Circle")
        {
          // For a circle border, "Gold" becomes "Circle-Gold". The new name is used both for the
          // image file and for the BorderDesign lookup further down.
          BorderName = "Circle-" + BorderName;
        }

        //----removing other chartpanels region
        for (int num6 = 0; num6 < aith.Children.Count; num6++)
        {
          // Keeps only the Canvas children of aith. After each removal the index is set to -1, so
          // the increment restarts the scan at 0 and no child is skipped when the list shifts.
          if (aith.Children[num6].GetType() != typeof(System.Windows.Controls.Canvas))
          {
            aith.Children.RemoveAt(num6);
            num6 = -1;
          }
        }

        // Both backgrounds are reset here. That way a style with no border image does not keep the
        // previous style's border.
        aith.Background = null;

        aitg.Background = null;

        // Black styles read their images from the BWChart folder, and any other style from the
        // colour folder.
        if (ChartStyleName.StartsWith("Black"))
        {
          ChartImageFolder = GlobalState.InstallFolder + @"\Database\Images\Charts\BWChart\ChartImage\";
        }
        else
        {
          ChartImageFolder = GlobalState.InstallFolder + @"\Database\Images\Charts\ChartImage\";
        }

        if (extn != "")
        {
          if (BorderName != "None")
          {
            // The colour border folder is used by default, and black styles swap in the BWChart
            // folder, matching the image-folder choice above.
            string fileName = GlobalState.InstallFolder + @"\Database\Images\Charts\ChartsBorder\" + BorderName + ".png";

            if (ChartStyleName.StartsWith("Black"))
            {
              fileName = GlobalState.InstallFolder + @"\Database\Images\Charts\BWChart\ChartsBorder\" + BorderName + ".png";
            }

            // Empties aiti before the border image is applied. PlotChartObjects clears aiti again
            // before drawing.
            aiti.Children.Clear();

            ImageBrush ib = new ImageBrush();
            ib.ImageSource = new BitmapImage(new Uri(fileName));
            // The border image fills the whole aitg background, which is later sized to
            // DesignWidth by DesignHeight.
            aitg.Background = ib;
          }

        }
        else
        {
          // Reached only when the border name had no ".png" suffix and was not empty or "None".
          SetCaption(BorderName);
        }

        // Looks up the design geometry by the final border name, which may be "None" or carry a
        // "Circle-" prefix. This query goes to "ChartMaster", while the style query above went to
        // "LeoMaster".
        string sQuery = "Select * from BorderDesign where BorderName like '" + EscapeSqlLiteral(BorderName) + "'";
        DataTable dt = DBModule.GetDataTable(sQuery, "ChartMaster", false);

        // Both ratios are overwritten below from the first BorderDesign row.
        double ratiox = 1, ratioy = 1;


        // If BorderDesign returns no rows, Rows[0] throws here. Control then passes to the catch,
        // and PlotChartObjects is never called.
        double borderW = Convert.ToDouble(dt.Rows[0]["BorderW"]);
        double borderH = Convert.ToDouble(dt.Rows[0]["BorderH"]);

        // Scale factors map border-design units onto the control size. For example, a design
        // border 500 wide drawn at DesignWidth 250 gives ratiox 0.5. If BorderW is zero the division
        // gives Infinity, not an exception.
        ratiox = DesignWidth / borderW;
        ratioy = DesignHeight / borderH;
        // aitg takes the full design size, so its border image is stretched to that size.
        aitg.Width = DesignWidth;
        aitg.Height = DesignHeight;

        // Both offsets are reset to zero for KP charts. PlotChartObjects adds them to every
        // coordinate, so at zero they do not shift anything.
        DesignOffsetX = 0;
        DesignOffsetY = 0;
        // The inner area is scaled by the same border ratios. With InnerX 50, InnerW 300 and
        // ratiox 0.5, aiti is placed at left 25 with width 150.
        InnerWidth = Convert.ToDouble(dt.Rows[0]["InnerW"])*ratiox;
        InnerHeight = Convert.ToDouble(dt.Rows[0]["InnerH"])*ratioy;
        Canvas.SetTop(aiti, Convert.ToDouble(dt.Rows[0]["InnerY"]) *ratioy);
        Canvas.SetLeft(aiti, Convert.ToDouble(dt.Rows[0]["InnerX"])*ratiox);
        aiti.Width = InnerWidth;
        aiti.Height = InnerHeight;


        // Scales the design's inner height by BorderScale relative to the border height. For
        // example, InnerH 400, BorderScale 250 and BorderH 500 give 400 × 0.5 = 200. The result is
        // passed down to the plotting helpers.
        double Mutivalue = Convert.ToDouble(dt.Rows[0]["InnerH"]) * (BorderScale / borderH);

        // Passes the same chosen style name, "KP" as the draw type and 2 as ps. From here the work
        // continues in PlotChartObjects.
        PlotChartObjects(b, which, "KP", 2, Mutivalue);

      }
      catch (Exception ex)
      {
        // The method name is appended to the exception text so that the message shows which
        // drawing step failed.
        System.Windows.MessageBox.Show(ex.Message + "KPChart()");
      }
    }

    /// <summary>
    /// Doubles each single quote so that the value can sit inside a quoted SQL literal: "a'b"
    /// becomes "a''b". A null input is returned as null.
    /// </summary>
    private static string EscapeSqlLiteral(string value)
    {
      return value == null ? null : value.Replace("'", "''");
    }

    
    /// <summary>
    /// Reads the design rows for the given prefix and draw type and turns each row into a shape on
    /// aiti, scaled to the inner size that DrawKpChart has already set. If the lookup yields no
    /// rows, nothing is cleared or drawn, and aiti keeps its current children.
    /// </summary>
    void PlotChartObjects(byte b, string ra, string drawtype, byte ps, double Mutivalue)
    {
      try
      {
        // This call runs first because everything below reads GlobalState.DesignLookupTable.
        GlobalState.LoadDesignByPrefix(ra, drawtype);
        double ratiox1 = 1, ratioy1 = 1;

        if (GlobalState.DesignLookupTable.Rows.Count > 0)
        {
          // The chart origin and size are taken from the first design row only. ChartW and ChartH
          // set the scale used for every row.
          aisp = Convert.ToDouble(GlobalState.DesignLookupTable.Rows[0]["ChartX"]);
          aisq = Convert.ToDouble(GlobalState.DesignLookupTable.Rows[0]["ChartY"]);
          DesignChartWidth = Convert.ToDouble(GlobalState.DesignLookupTable.Rows[0]["ChartW"]);
          DesignChartHeight = Convert.ToDouble(GlobalState.DesignLookupTable.Rows[0]["ChartH"]);

          // The second scale maps design-table chart units onto the inner area that DrawKpChart
          // has already sized. With InnerWidth 200 and ChartW 400, every X1 and X2 is halved.
          ratiox1 = InnerWidth / DesignChartWidth;
          ratioy1 = InnerHeight / DesignChartHeight;

          // Removes the previous shapes so that a redraw does not stack on top of an older chart.
          aiti.Children.Clear();
         

          double rx1 = 0, ry1 = 0, rx2 = 0, ry2 = 0, rwidth = 0, rheight = 0;
          // The Count check above guarantees at least one row, which is why a do-while can read
          // Rows[0] before any test.
          int index = 0;

          do
          {
            // Each endpoint is shifted by the offset and then scaled. With X1 300, offset 0 and
            // ratiox1 0.5, rx1 is 150.
            rx1 = (Convert.ToDouble(GlobalState.DesignLookupTable.Rows[index]["X1"]) + DesignOffsetX) * ratiox1;
            rx2 = (Convert.ToDouble(GlobalState.DesignLookupTable.Rows[index]["X2"]) + DesignOffsetX) * ratiox1;
            ry1 = (Convert.ToDouble(GlobalState.DesignLookupTable.Rows[index]["Y1"]) + DesignOffsetY) * ratioy1;
            ry2 = (Convert.ToDouble(GlobalState.DesignLookupTable.Rows[index]["Y2"]) + DesignOffsetY) * ratioy1;
            // Width and height use the raw difference, so the offset cancels out. X1 300 and X2
            // 100 at ratio 0.5 give a width of 100 whatever the point order.
            rwidth = Math.Abs(Convert.ToDouble(GlobalState.DesignLookupTable.Rows[index]["X2"]) - Convert.ToDouble(GlobalState.DesignLookupTable.Rows[index]["X1"])) * ratiox1;
            rheight = Math.Abs(Convert.ToDouble(GlobalState.DesignLookupTable.Rows[index]["Y2"]) - Convert.ToDouble(GlobalState.DesignLookupTable.Rows[index]["Y1"])) * ratioy1;

            #region line
            // Object names are matched exactly and case-sensitively, so "line" here must be
            // lowercase while "Rect", "Circle" and the others are capitalised.
            if (GlobalState.DesignLookupTable.Rows[index]["ObjectName"].ToString() == "line")
            {
              LineShape = new System.Windows.Shapes.Line();
              // Each shape is named from its object name and sequence, so "line" with sequence 3
              // becomes "line3".
              LineShape.Name = GlobalState.DesignLookupTable.Rows[index]["ObjectName"].ToString() + GlobalState.DesignLookupTable.Rows[index]["ObjectSeq"].ToString();
              // For line, rectangle and ellipse rows, the Polygon column is read as a rotation
              // angle in degrees. The Poly branch reads the same column as a list of control
              // points instead.
              LineShape.LayoutTransform = new System.Windows.Media.RotateTransform(Convert.ToDouble(GlobalState.DesignLookupTable.Rows[index]["Polygon"]));
              LineShape.Stroke = GetChartBrush(GlobalState.DesignLookupTable.Rows[index]["LineColor"].ToString());
              LineShape.StrokeThickness = Convert.ToDouble(GlobalState.DesignLookupTable.Rows[index]["LineWidth"].ToString());
              LineShape.StrokeDashArray = GlobalState.GetDashArray(GlobalState.DesignLookupTable.Rows[index]["LineStyle"].ToString());
              ((System.Windows.Shapes.Line)LineShape).X1 = rx1;
              ((System.Windows.Shapes.Line)LineShape).Y1 = ry1;
              ((System.Windows.Shapes.Line)LineShape).X2 = rx2;
              ((System.Windows.Shapes.Line)LineShape).Y2 = ry2;
              aiti.Children.Add(((System.Windows.Shapes.Line)LineShape));
            }
            #endregion
            #region Rect
            
             else if (GlobalState.DesignLookupTable.Rows[index]["ObjectName"].ToString() == "Rect")
            {

              DrawnRectangle = new System.Windows.Shapes.Rectangle();
              DrawnRectangle.Name = GlobalState.DesignLookupTable.Rows[index]["ObjectName"].ToString() + GlobalState.DesignLookupTable.Rows[index]["ObjectSeq"].ToString();

              // The shape is placed at the smaller X and the smaller Y, and together with the Abs
              // size above it covers the same box whichever corner the design lists first.
              if (rx1 < rx2)
              {
                                Canvas.SetLeft((System.Windows.Shapes.Rectangle)DrawnRectangle, rx1);
              }
              else
              {
                Canvas.SetLeft((System.Windows.Shapes.Rectangle)DrawnRectangle, rx2);
              }

              if (ry1 < ry2)
              {
                Canvas.SetTop((System.Windows.Shapes.Rectangle)DrawnRectangle, ry1);
              }
              else
              {
                Canvas.SetTop((System.Windows.Shapes.Rectangle)DrawnRectangle, ry2);
              }

              DrawnRectangle.LayoutTransform = new System.Windows.Media.RotateTransform(Convert.ToDouble(GlobalState.DesignLookupTable.Rows[index]["Polygon"]));
              DrawnRectangle.Stroke = GetChartBrush(GlobalState.DesignLookupTable.Rows[index]["LineColor"].ToString());
              DrawnRectangle.StrokeThickness = Convert.ToDouble(GlobalState.DesignLookupTable.Rows[index]["LineWidth"].ToString());
              DrawnRectangle.StrokeDashArray = GlobalState.GetDashArray(GlobalState.DesignLookupTable.Rows[index]["LineStyle"].ToString());
              ((System.Windows.Shapes.Rectangle)DrawnRectangle).Width = rwidth;
              ((System.Windows.Shapes.Rectangle)DrawnRectangle).Height = rheight;

              aiti.Children.Add(((System.Windows.Shapes.Rectangle)DrawnRectangle));
            } 
            #endregion
            #region FRect
            else if (GlobalState.DesignLookupTable.Rows[index]["ObjectName"].ToString() == "FRect")
            {
              // The filled variant uses LineColor for both Fill and Stroke, so the outline matches
              // the fill.
              DrawnRectangle = new System.Windows.Shapes.Rectangle();
              DrawnRectangle.Name = GlobalState.DesignLookupTable.Rows[index]["ObjectName"].ToString() + GlobalState.DesignLookupTable.Rows[index]["ObjectSeq"].ToString();
              ((System.Windows.Shapes.Rectangle)DrawnRectangle).Fill = GetChartBrush(GlobalState.DesignLookupTable.Rows[index]["LineColor"].ToString());

              if (rx1 < rx2)
              {
                Canvas.SetLeft((System.Windows.Shapes.Rectangle)DrawnRectangle, rx1);
              }
              else
              {
                Canvas.SetLeft((System.Windows.Shapes.Rectangle)DrawnRectangle, rx2);
              }

              if (ry1 < ry2)
              {
                                Canvas.SetTop((System.Windows.Shapes.Rectangle)DrawnRectangle, ry1);
              }
              else
              {
                Canvas.SetTop((System.Windows.Shapes.Rectangle)DrawnRectangle, ry2);
              }

              DrawnRectangle.LayoutTransform = new System.Windows.Media.RotateTransform(Convert.ToDouble(GlobalState.DesignLookupTable.Rows[index]["Polygon"]));
              DrawnRectangle.Stroke = GetChartBrush(GlobalState.DesignLookupTable.Rows[index]["LineColor"].ToString());
              DrawnRectangle.StrokeThickness = Convert.ToDouble(GlobalState.DesignLookupTable.Rows[index]["LineWidth"].ToString());
              DrawnRectangle.StrokeDashArray = GlobalState.GetDashArray(GlobalState.DesignLookupTable.Rows[index]["LineStyle"].ToString());
              ((System.Windows.Shapes.Rectangle)DrawnRectangle).Width = rwidth;
              ((System.Windows.Shapes.Rectangle)DrawnRectangle).Height = rheight;

              aiti.Children.Add(((System.Windows.Shapes.Rectangle)DrawnRectangle));
              }
            #endregion
            #region Circle
            else if (GlobalState.DesignLookupTable.Rows[index]["ObjectName"].ToString() == "Circle")
            {
              // Unlike Oval, Circle sets both Width and Height from rwidth, so it is always round
              // and the design's Y span is ignored for size.
              DrawnEllipse = new System.Windows.Shapes.Ellipse();
              DrawnEllipse.Name = GlobalState.DesignLookupTable.Rows[index]["ObjectName"].ToString() + GlobalState.DesignLookupTable.Rows[index]["ObjectSeq"].ToString();
              if (rx1 < rx2)
              {
                Canvas.SetLeft((System.Windows.Shapes.Ellipse)DrawnEllipse, rx1);
              }
              else
              {
                Canvas.SetLeft((System.Windows.Shapes.Ellipse)DrawnEllipse, rx2);
              }
              if (ry1 < ry2)
              {
                Canvas.SetTop((System.Windows.Shapes.Ellipse)DrawnEllipse, ry1);
              }
              else
              {
                Canvas.SetTop((System.Windows.Shapes.Ellipse)DrawnEllipse, ry2);
              }

              DrawnEllipse.LayoutTransform = new System.Windows.Media.RotateTransform(Convert.ToDouble(GlobalState.DesignLookupTable.Rows[index]["Polygon"]));
              DrawnEllipse.Stroke = GetChartBrush(GlobalState.DesignLookupTable.Rows[index]["LineColor"].ToString());
              DrawnEllipse.StrokeThickness = Convert.ToDouble(GlobalState.DesignLookupTable.Rows[index]["LineWidth"].ToString());
              DrawnEllipse.StrokeDashArray = GlobalState.GetDashArray(GlobalState.DesignLookupTable.Rows[index]["LineStyle"].ToString());
              ((System.Windows.Shapes.Ellipse)DrawnEllipse).Width = rwidth;
              ((System.Windows.Shapes.Ellipse)DrawnEllipse).Height = rwidth;

              aiti.Children.Add((System.Windows.Shapes.Ellipse)DrawnEllipse);
            }
            #endregion
            #region FCircle
            else if (GlobalState.DesignLookupTable.Rows[index]["ObjectName"].ToString() == "FCircle")
            {
              DrawnEllipse = new System.Windows.Shapes.Ellipse();
              DrawnEllipse.Name = GlobalState.DesignLookupTable.Rows[index]["ObjectName"].ToString() + GlobalState.DesignLookupTable.Rows[index]["ObjectSeq"].ToString();
              ((System.Windows.Shapes.Ellipse)DrawnEllipse).Fill = GetChartBrush(GlobalState.DesignLookupTable.Rows[index]["LineColor"].ToString());
              if (rx1 < rx2)
              {
                Canvas.SetLeft((System.Windows.Shapes.Ellipse)DrawnEllipse, rx1);
              }
              else
              {
                Canvas.SetLeft((System.Windows.Shapes.Ellipse)DrawnEllipse, rx2);
              }
              if (ry1 < ry2)
              {
                Canvas.SetTop((System.Windows.Shapes.Ellipse)DrawnEllipse, ry1);
              }
              else
              {
                Canvas.SetTop((System.Windows.Shapes.Ellipse)DrawnEllipse, ry2);
              }
              DrawnEllipse.LayoutTransform = new System.Windows.Media.RotateTransform(Convert.ToDouble(GlobalState.DesignLookupTable.Rows[index]["Polygon"]));
              DrawnEllipse.Stroke = GetChartBrush(GlobalState.DesignLookupTable.Rows[index]["LineColor"].ToString());
              DrawnEllipse.StrokeThickness = Convert.ToDouble(GlobalState.DesignLookupTable.Rows[index]["LineWidth"].ToString());
              DrawnEllipse.StrokeDashArray = GlobalState.GetDashArray(GlobalState.DesignLookupTable.Rows[index]["LineStyle"].ToString());
              ((System.Windows.Shapes.Ellipse)DrawnEllipse).Width = rwidth;
              ((System.Windows.Shapes.Ellipse)DrawnEllipse).Height = rwidth;

              aiti.Children.Add((System.Windows.Shapes.Ellipse)DrawnEllipse);
            } 
            #endregion
            #region Oval
            else if (GlobalState.DesignLookupTable.Rows[index]["ObjectName"].ToString() == "Oval")
            {
              // Oval uses rwidth and rheight separately, so it keeps the design's aspect ratio.
              DrawnEllipse = new System.Windows.Shapes.Ellipse();
              DrawnEllipse.Name = GlobalState.DesignLookupTable.Rows[index]["ObjectName"].ToString() + GlobalState.DesignLookupTable.Rows[index]["ObjectSeq"].ToString();
              if (rx1 < rx2)
              {
                              Canvas.SetLeft((System.Windows.Shapes.Ellipse)DrawnEllipse, rx1);
              }
              else
              {
                                Canvas.SetLeft((System.Windows.Shapes.Ellipse)DrawnEllipse, rx2);
              }
              if (ry1 < ry2)
              {
                                Canvas.SetTop((System.Windows.Shapes.Ellipse)DrawnEllipse, ry1);
              }
              else
              {
                                Canvas.SetTop((System.Windows.Shapes.Ellipse)DrawnEllipse, ry2);
              }

              DrawnEllipse.LayoutTransform = new System.Windows.Media.RotateTransform(Convert.ToDouble(GlobalState.DesignLookupTable.Rows[index]["Polygon"]));
              DrawnEllipse.Stroke = GetChartBrush(GlobalState.DesignLookupTable.Rows[index]["LineColor"].ToString());
              DrawnEllipse.StrokeThickness = Convert.ToDouble(GlobalState.DesignLookupTable.Rows[index]["LineWidth"].ToString());
              DrawnEllipse.StrokeDashArray = GlobalState.GetDashArray(GlobalState.DesignLookupTable.Rows[index]["LineStyle"].ToString());
              ((System.Windows.Shapes.Ellipse)DrawnEllipse).Width = rwidth;
              ((System.Windows.Shapes.Ellipse)DrawnEllipse).Height = rheight;

              aiti.Children.Add((System.Windows.Shapes.Ellipse)DrawnEllipse);
            }
            #endregion
            #region FOval
            else if (GlobalState.DesignLookupTable.Rows[index]["ObjectName"].ToString() == "FOval")
            {
              // This has the same layout as Oval, with a Fill brush taken from LineColor.
              DrawnEllipse = new System.Windows.Shapes.Ellipse();
              DrawnEllipse.Name = GlobalState.DesignLookupTable.Rows[index]["ObjectName"].ToString() + GlobalState.DesignLookupTable.Rows[index]["ObjectSeq"].ToString();
              ((System.Windows.Shapes.Ellipse)DrawnEllipse).Fill = GetChartBrush(GlobalState.DesignLookupTable.Rows[index]["LineColor"].ToString());

              if (rx1 < rx2)
              {
                              Canvas.SetLeft((System.Windows.Shapes.Ellipse)DrawnEllipse, rx1);
              }
              else
              {
                                Canvas.SetLeft((System.Windows.Shapes.Ellipse)DrawnEllipse, rx2);
              }

              if (ry1 < ry2)
              {
                                Canvas.SetTop((System.Windows.Shapes.Ellipse)DrawnEllipse, ry1);
              }
              else
              {
                                Canvas.SetTop((System.Windows.Shapes.Ellipse)DrawnEllipse, ry2);
              }

              DrawnEllipse.LayoutTransform = new System.Windows.Media.RotateTransform(Convert.ToDouble(GlobalState.DesignLookupTable.Rows[index]["Polygon"]));
              DrawnEllipse.Stroke = GetChartBrush(GlobalState.DesignLookupTable.Rows[index]["LineColor"].ToString());
              DrawnEllipse.StrokeThickness = Convert.ToDouble(GlobalState.DesignLookupTable.Rows[index]["LineWidth"].ToString());
              DrawnEllipse.StrokeDashArray = GlobalState.GetDashArray(GlobalState.DesignLookupTable.Rows[index]["LineStyle"].ToString());
              ((System.Windows.Shapes.Ellipse)DrawnEllipse).Width = rwidth;
              ((System.Windows.Shapes.Ellipse)DrawnEllipse).Height = rheight;

              aiti.Children.Add((System.Windows.Shapes.Ellipse)DrawnEllipse);
            }
            #endregion
            #region poly
            else if (GlobalState.DesignLookupTable.Rows[index]["ObjectName"].ToString() == "Poly")
            {
              double ppx1 = 0, ppx2 = 0, ppy1 = 0, ppy2 = 0;
              // Here Polygon holds at least four comma-separated numbers: the two Bezier control
              // points as x1,y1,x2,y2. With "10,20,30,40", ratio 0.5 and zero offset, the control
              // points become (5,10) and (15,20).
              string[] pp = GlobalState.DesignLookupTable.Rows[index]["Polygon"].ToString().Split(',');

              ppx1 = (Convert.ToDouble(pp[0]) + DesignOffsetX) * ratiox1;
              ppx2 = (Convert.ToDouble(pp[2]) + DesignOffsetX) * ratiox1;
              ppy1 = (Convert.ToDouble(pp[1]) + DesignOffsetY) * ratioy1;
              ppy2 = (Convert.ToDouble(pp[3]) + DesignOffsetY) * ratioy1;

              DrawnPath = new System.Windows.Shapes.Path();
              DrawnPath.Name = GlobalState.DesignLookupTable.Rows[index]["ObjectName"].ToString() + GlobalState.DesignLookupTable.Rows[index]["ObjectSeq"].ToString();

              // The curve runs from the scaled (X1,Y1) to the scaled (X2,Y2), bent by the two
              // control points from Polygon.
              PathFigure pathFigure = new PathFigure() { StartPoint = new Point(Convert.ToDouble(rx1), Convert.ToDouble(ry1)) };

              BezierSegment bezierSegment1 = new BezierSegment { Point1 = new Point(ppx1, ppy1), Point2 = new Point(ppx2, ppy2), Point3 = new Point(Convert.ToDouble(rx2), Convert.ToDouble(ry2)) };
              pathFigure.Segments.Add(bezierSegment1);

              PathGeometry pathGeometry = new PathGeometry();
              pathGeometry.Figures.Add(pathFigure);
              
              DrawnPath.Stroke = GetChartBrush(GlobalState.DesignLookupTable.Rows[index]["LineColor"].ToString());
              DrawnPath.StrokeThickness = Convert.ToDouble(GlobalState.DesignLookupTable.Rows[index]["LineWidth"].ToString());
              DrawnPath.StrokeDashArray = GlobalState.GetDashArray(GlobalState.DesignLookupTable.Rows[index]["LineStyle"].ToString());
              DrawnPath.Data = pathGeometry;

              aiti.Children.Add((System.Windows.Shapes.Path)DrawnPath);
            }
            #endregion
            #region img
            else if (GlobalState.DesignLookupTable.Rows[index]["ObjectName"].ToString().StartsWith("Img-"))
            {
              // An Img- row draws no shape and instead sets aiti's background from
              // ChartImageFolder, which DrawKpChart chose for black or colour styles. A later Img-
              // row replaces an earlier one.
              ImageBrush ib = new ImageBrush();
              ib.ImageSource = new BitmapImage(new Uri(ChartImageFolder + GlobalState.DesignLookupTable.Rows[index]["ImgName"].ToString()));
              aiti.Background = ib;

            }
            #endregion
            else
            {
              // Any name not matched above is passed on with the already-scaled coordinates and
              // the scaling value computed by DrawKpChart.
              PlotChartFromDesign3(b, GlobalState.DesignLookupTable.Rows[index]["ObjectName"].ToString(), ra, rx1, ry1, rx2, ry2, Mutivalue);
            }
            // Rows are processed in table order. Shapes added later are drawn on top of earlier
            // ones.
            index++;
          }
          while (index < GlobalState.DesignLookupTable.Rows.Count);
          // Runs once after every row has been drawn and takes PopulationName from the first
          // design row.
          PlotPopulation4(b, ps, Mutivalue, GlobalState.DesignLookupTable.Rows[0]["PopulationName"].ToString());


        }
      }
      catch (Exception ex)
      {
        // Exceptions from any row stop the loop. The shapes already added stay on aiti, and the
        // message names this method.
        System.Windows.MessageBox.Show(ex.Message + "PlotChart_KP()");
      }
    }
  }
}
