/*
 * Draws a chart design stored as database rows onto the canvas aiti, then writes into each of nine
 * houses the comma-separated entries that Numerology.LoshuCalc produces from the active date of
 * birth. PlotLoshuChart2 finds the design name for the current style, clears the canvas, and
 * scales every shape row to the control. It then calls PlotPopulationLoshu2, which reuses the
 * DesignChartWidth and DesignChartHeight fields set by the first method, so it must run after
 * them. Text placement comes from ChartPopMaster rows through CalculatePopulationOffset and
 * ApplyTextLayout. Any exception in either plotting method is caught and shown in a message box
 * naming that method.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Data;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoChart : UserControl
    {
        /// <summary>
        /// Doubles every single quote so a value can sit inside a quoted SQL literal in the queries
        /// below, e.g. it's becomes it''s; null is returned as null.
        /// </summary>
        static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Reads the design rows in the order the query returns them and adds one WPF shape per
        /// recognized row, so later rows paint over earlier ones.
        /// </summary>
        void PlotLoshuChart2(double CanW, double CanY, double CanH)
        {
            try
            {
                // This first query only finds the design name: the style comes from
                // GlobalState.ChartStyleName, rows below GlobalState.MinDisplayFlag are excluded,
                // and only the first matching name is used.
                string myquery = "Select DesignName from StyleMaster where Chart like 'Miscellaneous' and DesignName like 'Loshu%' and Style like '" + EscapeSql(GlobalState.ChartStyleName) + "' and DisplayFlag>=" + GlobalState.MinDisplayFlag;
                System.Data.DataTable dt = DBModule.GetDataTable(myquery, "LeoMaster", true);
                // If the first query returned no rows, Rows[0] throws and the catch below reports
                // it, so nothing is drawn.
                myquery = "Select * from ChartDesign where ChartStyle like 'Miscellaneous' and DesignName like '" + EscapeSql(dt.Rows[0]["DesignName"].ToString()) + "'";
                System.Data.DataTable dt1 = DBModule.GetDataTable(myquery, "ChartMaster", false);

                double r = 1, r1 = 1, r2 = 1;
                // An empty design returns before the canvas is cleared, leaving whatever was drawn
                // before in place.
                if (dt1.Rows.Count <= 0)
                {
                    return;
                }
                // The first row carries the frame of the whole design; ChartW and ChartH are kept
                // in fields because PlotPopulationLoshu2 divides by them again.
                aisp = Convert.ToDouble(dt1.Rows[0]["ChartX"]);
                aisq = Convert.ToDouble(dt1.Rows[0]["ChartY"]);
                DesignChartWidth = Convert.ToDouble(dt1.Rows[0]["ChartW"]);
                DesignChartHeight = Convert.ToDouble(dt1.Rows[0]["ChartH"]);
                // r1 scales design x to the control and r2 scales design y, so the grid stretches
                // to fill both axes. For example, InnerWidth 600 over DesignChartWidth 300 gives r1 2, and InnerHeight 400
                // over DesignChartHeight 400 gives r2 1.
                r1 = InnerWidth / DesignChartWidth;
                r2 = InnerHeight / DesignChartHeight;
                // r becomes the smaller of r1 and r2 and only scales stroke thickness, so strokes
                // grow no more than the tighter axis allows; with r1 2 and r2 1, r is 1.
                r = r1;
                if (r1 > r2)
                {
                    r = r2;
                }

                // Clearing first keeps a repeated plot from stacking shapes on the previous
                // drawing; the Background set by an Img- row is not reset here.
                aiti.Children.Clear();
                double X1 = 0, Y1 = 0, X2 = 0, Y2 = 0, W = 0, H = 0;
                for (int i = 0; i < dt1.Rows.Count; i++)
                {
                    // Each corner is shifted by the design offset and then scaled per axis; e.g.
                    // X1 10, X2 40, DesignOffsetX 0 and r1 2 give 20 and 80.
                    X1 = (Convert.ToDouble(dt1.Rows[i]["X1"]) + DesignOffsetX) * r1;
                    X2 = (Convert.ToDouble(dt1.Rows[i]["X2"]) + DesignOffsetX) * r1;
                    Y1 = (Convert.ToDouble(dt1.Rows[i]["Y1"]) + DesignOffsetY) * r2;
                    Y2 = (Convert.ToDouble(dt1.Rows[i]["Y2"]) + DesignOffsetY) * r2;
                    // Width and height use the raw difference, where the offset cancels, and are
                    // kept non-negative; with the numbers above W is 60.
                    W = Math.Abs(Convert.ToDouble(dt1.Rows[i]["X2"]) - Convert.ToDouble(dt1.Rows[i]["X1"])) * r1;
                    H = Math.Abs(Convert.ToDouble(dt1.Rows[i]["Y2"]) - Convert.ToDouble(dt1.Rows[i]["Y1"])) * r2;
                    // ObjectName is compared case-sensitively, and a row whose name matches no
                    // branch is skipped without drawing.
                    if (dt1.Rows[i]["ObjectName"].ToString() == "line")
                    {
                        LineShape = new Line();
                        // Element names join the object kind and its sequence, e.g. line with
                        // ObjectSeq 3 becomes line3.
                        LineShape.Name = dt1.Rows[i]["ObjectName"].ToString() + dt1.Rows[i]["ObjectSeq"].ToString();
                        LineShape.Stroke = GetChartBrush(dt1.Rows[i]["LineColor"].ToString());
                        LineShape.StrokeThickness = Convert.ToDouble(dt1.Rows[i]["LineWidth"].ToString()) * r;
                        LineShape.StrokeDashArray = GlobalState.GetDashArray(dt1.Rows[i]["LineStyle"].ToString());

                        LineShape.X1 = X1;
                        LineShape.Y1 = Y1;
                        LineShape.X2 = X2;
                        LineShape.Y2 = Y2;
                        aiti.Children.Add(LineShape);
                    }
                    else if (dt1.Rows[i]["ObjectName"].ToString() == "Rect")
                    {
                        DrawnRectangle = new Rectangle();
                        DrawnRectangle.Name = dt1.Rows[i]["ObjectName"].ToString() + dt1.Rows[i]["ObjectSeq"].ToString();
                        // A Rectangle is placed by its top-left corner and needs a positive size,
                        // so the smaller coordinate on each axis is used whichever order the row
                        // stores the corners in.
                        if (X1 < X2)
                        {
                            Canvas.SetLeft(DrawnRectangle, X1);
                        }
                        else
                        {
                            Canvas.SetLeft(DrawnRectangle, X2);
                        }
                        if (Y1 < Y2)
                        {
                            Canvas.SetTop(DrawnRectangle, Y1);
                        }
                        else
                        {
                            Canvas.SetTop(DrawnRectangle, Y2);
                        }
                        DrawnRectangle.Stroke = GetChartBrush(dt1.Rows[i]["LineColor"].ToString());
                        DrawnRectangle.StrokeThickness = Convert.ToDouble(dt1.Rows[i]["LineWidth"].ToString()) * r;
                        DrawnRectangle.StrokeDashArray = GlobalState.GetDashArray(dt1.Rows[i]["LineStyle"].ToString());
                        DrawnRectangle.Width = W;
                        DrawnRectangle.Height = H;
                        aiti.Children.Add(DrawnRectangle);
                    }
                    else if (dt1.Rows[i]["ObjectName"].ToString() == "FRect")
                    {
                        DrawnRectangle = new Rectangle();
                        DrawnRectangle.Name = dt1.Rows[i]["ObjectName"].ToString() + dt1.Rows[i]["ObjectSeq"].ToString();
                        // Filled variants use LineColor for both Fill and Stroke, so the outline
                        // matches the fill.
                        DrawnRectangle.Fill = GetChartBrush(dt1.Rows[i]["LineColor"].ToString());
                        if (X1 < X2)
                        {
                            Canvas.SetLeft(DrawnRectangle, X1);
                        }
                        else
                        {
                            Canvas.SetLeft(DrawnRectangle, X2);
                        }
                        if (Y1 < Y2)
                        {
                            Canvas.SetTop(DrawnRectangle, Y1);
                        }
                        else
                        {
                            Canvas.SetTop(DrawnRectangle, Y2);
                        }
                        DrawnRectangle.Stroke = GetChartBrush(dt1.Rows[i]["LineColor"].ToString());
                        DrawnRectangle.StrokeThickness = Convert.ToDouble(dt1.Rows[i]["LineWidth"].ToString()) * r;
                        DrawnRectangle.StrokeDashArray = GlobalState.GetDashArray(dt1.Rows[i]["LineStyle"].ToString());
                        DrawnRectangle.Width = W;
                        DrawnRectangle.Height = H;
                        aiti.Children.Add(DrawnRectangle);
                    }
                    else if (dt1.Rows[i]["ObjectName"].ToString() == "Circle")
                    {
                        DrawnEllipse = new Ellipse();
                        DrawnEllipse.Name = dt1.Rows[i]["ObjectName"].ToString() + dt1.Rows[i]["ObjectSeq"].ToString();
                        if (X1 < X2)
                        {
                            Canvas.SetLeft(DrawnEllipse, X1);
                        }
                        else
                        {
                            Canvas.SetLeft(DrawnEllipse, X2);
                        }
                        if (Y1 < Y2)
                        {
                            Canvas.SetTop(DrawnEllipse, Y1);
                        }
                        else
                        {
                            Canvas.SetTop(DrawnEllipse, Y2);
                        }
                        DrawnEllipse.Stroke = GetChartBrush(dt1.Rows[i]["LineColor"].ToString());
                        DrawnEllipse.StrokeThickness = Convert.ToDouble(dt1.Rows[i]["LineWidth"].ToString()) * r;
                        DrawnEllipse.StrokeDashArray = GlobalState.GetDashArray(dt1.Rows[i]["LineStyle"].ToString());
                        DrawnEllipse.Width = W;
                        // A circle takes W for both sides, so its diameter follows the horizontal
                        // extent only; with r1 2 and r2 1 a 30-unit square becomes a 60 by 60
                        // circle.
                        DrawnEllipse.Height = W;
                        aiti.Children.Add(DrawnEllipse);
                    }
                    else if (dt1.Rows[i]["ObjectName"].ToString() == "FCircle")
                    {
                        DrawnEllipse = new Ellipse();
                        DrawnEllipse.Name = dt1.Rows[i]["ObjectName"].ToString() + dt1.Rows[i]["ObjectSeq"].ToString();
                        DrawnEllipse.Fill = GetChartBrush(dt1.Rows[i]["LineColor"].ToString());
                        if (X1 < X2)
                        {
                            Canvas.SetLeft(DrawnEllipse, X1);
                        }
                        else
                        {
                            Canvas.SetLeft(DrawnEllipse, X2);
                        }
                        if (Y1 < Y2)
                        {
                            Canvas.SetTop(DrawnEllipse, Y1);
                        }
                        else
                        {
                            Canvas.SetTop(DrawnEllipse, Y2);
                        }
                        DrawnEllipse.Stroke = GetChartBrush(dt1.Rows[i]["LineColor"].ToString());
                        DrawnEllipse.StrokeThickness = Convert.ToDouble(dt1.Rows[i]["LineWidth"].ToString()) * r;
                        DrawnEllipse.StrokeDashArray = GlobalState.GetDashArray(dt1.Rows[i]["LineStyle"].ToString());
                        DrawnEllipse.Width = W;
                        DrawnEllipse.Height = W;
                        aiti.Children.Add(DrawnEllipse);
                    }
                    else if (dt1.Rows[i]["ObjectName"].ToString() == "Oval")
                    {
                        DrawnEllipse = new Ellipse();
                        DrawnEllipse.Name = dt1.Rows[i]["ObjectName"].ToString() + dt1.Rows[i]["ObjectSeq"].ToString();
                        if (X1 < X2)
                        {
                            Canvas.SetLeft(DrawnEllipse, X1);
                        }
                        else
                        {
                            Canvas.SetLeft(DrawnEllipse, X2);
                        }
                        if (Y1 < Y2)
                        {
                            Canvas.SetTop(DrawnEllipse, Y1);
                        }
                        else
                        {
                            Canvas.SetTop(DrawnEllipse, Y2);
                        }
                        DrawnEllipse.Stroke = GetChartBrush(dt1.Rows[i]["LineColor"].ToString());
                        DrawnEllipse.StrokeThickness = Convert.ToDouble(dt1.Rows[i]["LineWidth"].ToString()) * r;
                        DrawnEllipse.StrokeDashArray = GlobalState.GetDashArray(dt1.Rows[i]["LineStyle"].ToString());
                        DrawnEllipse.Width = W;
                        // An oval keeps W and H separate, so the same 30-unit square becomes 60 by
                        // 30.
                        DrawnEllipse.Height = H;
                        aiti.Children.Add(DrawnEllipse);
                    }
                    else if (dt1.Rows[i]["ObjectName"].ToString() == "FOval")
                    {
                        DrawnEllipse = new Ellipse();
                        DrawnEllipse.Name = dt1.Rows[i]["ObjectName"].ToString() + dt1.Rows[i]["ObjectSeq"].ToString();
                        DrawnEllipse.Fill = GetChartBrush(dt1.Rows[i]["LineColor"].ToString());
                        if (X1 < X2)
                        {
                            Canvas.SetLeft(DrawnEllipse, X1);
                        }
                        else
                        {
                            Canvas.SetLeft(DrawnEllipse, X2);
                        }
                        if (Y1 < Y2)
                        {
                            Canvas.SetTop(DrawnEllipse, Y1);
                        }
                        else
                        {
                            Canvas.SetTop(DrawnEllipse, Y2);
                        }
                        DrawnEllipse.Stroke = GetChartBrush(dt1.Rows[i]["LineColor"].ToString());
                        DrawnEllipse.StrokeThickness = Convert.ToDouble(dt1.Rows[i]["LineWidth"].ToString()) * r;
                        DrawnEllipse.StrokeDashArray = GlobalState.GetDashArray(dt1.Rows[i]["LineStyle"].ToString());
                        DrawnEllipse.Width = W;
                        DrawnEllipse.Height = H;
                        aiti.Children.Add(DrawnEllipse);
                    }
                    else if (dt1.Rows[i]["ObjectName"].ToString() == "Poly")
                    {
                        double X3 = 0, Y3 = 0, X4 = 0, Y4 = 0;
                        string[] str1;
                        // Polygon must hold at least four comma-separated numbers, the two Bezier
                        // control points as x,y pairs, which are scaled like the end points; fewer
                        // values make the index throw into the catch.
                        string s1 = dt1.Rows[i]["Polygon"].ToString();
                        str1 = s1.Split(',');
                        X3 = (Convert.ToDouble(str1[0]) + DesignOffsetX) * r1;
                        X4 = (Convert.ToDouble(str1[2]) + DesignOffsetX) * r1;
                        Y3 = (Convert.ToDouble(str1[1]) + DesignOffsetY) * r2;
                        Y4 = (Convert.ToDouble(str1[3]) + DesignOffsetY) * r2;
                        // The curve is one cubic Bezier from (X1,Y1) to (X2,Y2), bent by the two
                        // control points; the segment's true makes it stroked and the figure's
                        // final false leaves it open.
                        DrawnPath = new Path();
                        DrawnPath.Name = dt1.Rows[i]["ObjectName"].ToString() + dt1.Rows[i]["ObjectSeq"].ToString();
                        // create PathFigure and its path segments
                        PathFigure path_figure =
                            new PathFigure(new System.Windows.Point(Convert.ToDouble(X1), Convert.ToDouble(Y1)),
                            new PathSegment[] {
                                new BezierSegment(
                                new System.Windows.Point(X3, Y3),
                                new System.Windows.Point(X4, Y4),
                                new System.Windows.Point(Convert.ToDouble(X2), Convert.ToDouble(Y2)),true),}, false);

                        PathGeometry path_geom = new PathGeometry();
                        path_geom.Figures.Add(path_figure);
                        DrawnPath.Stroke = GetChartBrush(dt1.Rows[i]["LineColor"].ToString());
                        DrawnPath.StrokeThickness = Convert.ToDouble(dt1.Rows[i]["LineWidth"].ToString()) * r;
                        DrawnPath.StrokeDashArray = GlobalState.GetDashArray(dt1.Rows[i]["LineStyle"].ToString());
                        DrawnPath.Data = path_geom;
                        aiti.Children.Add(DrawnPath);

                    }
                    else if (dt1.Rows[i]["ObjectName"].ToString().StartsWith("Img-"))
                    {
                        // An Img- row sets the canvas background instead of adding a child, so
                        // with several such rows the last one wins; the path is ChartImageFolder
                        // joined directly to ImgName, and the Uri constructor needs the result to
                        // be absolute.
                        ImageBrush myImage = new ImageBrush();
                        myImage.ImageSource = new BitmapImage(new Uri(ChartImageFolder + dt1.Rows[i]["ImgName"].ToString()));
                        aiti.Background = myImage;
                    }

                }

                // Text is placed after the shapes so the numbers draw above them; the population
                // layout name comes from the first design row.
                PlotPopulationLoshu2(CanH, dt1.Rows[0]["PopulationName"].ToString());
            }
            catch (Exception ex)
            {
                // The method name is appended straight after the message with no separator.
                MessageBox.Show(ex.Message + "PlotLoshuChart()");
            }
        }
        //PlotPopulationLoshu2() extends PlotLoshuChart2() 
        void PlotPopulationLoshu2(double ChartHeight, string PopulationName)
        {
            try
            {
                // LoshuCalc fills these nine slots, one per house in order; each slot is a
                // comma-separated list whose entry count picks the layout used for it.
                string[] str = new string[9];
                Numerology n = new Numerology();
                n.LoshuCalc(ref str, GlobalFunction.ActiveSet.DOB);

                int w = 0, q = 0;
                PlanetTextPositions = new int[9, 2];
                HouseTextPositions = new int[9, 2];
                ActiveStyleCode = ChartStyleNo;

                double rh, r1 = 1, r2 = 1;

                double[] position = null;
                string popName = "Su";

                // The scale factors are recomputed exactly as in PlotLoshuChart2 from the stored
                // design size and the control's inner size.
                r1 = InnerWidth / DesignChartWidth;
                r2 = InnerHeight / DesignChartHeight;
                ChartHeight = ChartHeight / DesignChartHeight;
                this.OriginX = DesignOffsetX + (this.OriginX * r1);
                this.OriginY = DesignOffsetY + (this.OriginY * r2);
                rh = r1;
                if (r2 > r1)
                {
                    rh = r2;
                }
                // The font scale is the mean of both axis scales; with r1 2 and r2 1, rh is 1.5.
                rh = (r2 + r1) / 2;
                double SweNo = this.ChartFonts.TextSize10 - GlobalState.BitFieldWidth + this.FontSizeOffset;
                // This default size is used for text in a house with no matching layout row;
                // variants other than 0 and 11 start 5 points smaller, then the offset is added
                // and the sum is scaled by rh and truncated.
                CurrentFontSize = (int)this.ChartFonts.TextSize10;
                if (ChartVariant != 0 && ChartVariant != 11)
                {
                    CurrentFontSize = (int)(this.ChartFonts.TextSize10 - 5);
                }
                CurrentFontSize += this.FontSizeOffset;
                CurrentFontSize = (int)(CurrentFontSize * rh);
                SweNo = (int)(SweNo * rh);
                TextBlock myTextBlock;

                string TempQ = "";
                AltCounter = 0;
                // Layout rows are read once for the whole population, limited to LanguageCode 0,
                // and then filtered per house in memory.
                TempQ = "Select * from ChartPopMaster where PopulationName like '" + EscapeSql(PopulationName) + "' and LanguageCode=0 order by PopulationNo";
                System.Data.DataTable dt1 = DBModule.GetDataTable(TempQ, "ChartMaster", false);

                if (dt1.Rows.Count > 0)
                {
                    string[] PopStr = null;
                    HouseIndex = 0;
                    // HouseIndex counts houses from 0, while HouseNo in the table counts from 1.
                    foreach (string s1 in str)//nine houses
                    {
                        AltCounter = 0;
                        // An empty slot still splits into one empty entry, so it counts as a
                        // population of 1 and adds a blank TextBlock.
                        PopStr = s1.Split(',');
                        AltCounter = PopStr.Length;
                        // The layout is chosen by house and by how many entries that house holds;
                        // e.g. the third slot holding "3,3" selects rows with HouseNo 3 and
                        // Population 2, sorted so dr1[i] places the i-th entry. If fewer rows
                        // match than there are entries, dr1[i] throws into the catch.
                        DataRow[] dr1 = dt1.Select("HouseNo=" + (HouseIndex + 1) + " and Population=" + AltCounter, "PopulationNo ASC");
                        for (int i = 0; i < AltCounter; i++)
                        {
                            // Without a matching row, q and w keep the previous entry's position
                            // (0 before the first) and CurrentFontSize keeps its last value.
                            if (dr1.Length > 0)
                            {
                                // Each entry's size adds the row's FontSize to the base size and
                                // scales by rh; e.g. FontSize 2, TextSize10 12, BitFieldWidth 0,
                                // FontSizeOffset 0 and rh 1.5 give 21. Convert.ToInt32 rounds
                                // halves to even.
                                SweNo = (Convert.ToInt32(dr1[i]["FontSize"]) + (this.ChartFonts.TextSize10 - GlobalState.BitFieldWidth + this.FontSizeOffset)) * rh;
                                CurrentFontSize = Convert.ToInt32((Convert.ToInt32(dr1[i]["FontSize"]) + (this.ChartFonts.TextSize10 - GlobalState.BitFieldWidth + this.FontSizeOffset)) * rh);
                                if (ChartVariant != 0 && ChartVariant != 11)
                                {
                                    // Other variants shrink to 80 percent and truncate, so 21
                                    // becomes 16.
                                    CurrentFontSize = (int)(CurrentFontSize * 0.8);
                                }
                                // position[0] is the left edge and position[1] the top;
                                // Convert.ToInt32 rounds both to whole pixels before they land in
                                // q and w.
                                position = CalculatePopulationOffset(Convert.ToInt32(dr1[i]["X"]), Convert.ToInt32(dr1[i]["Y"]), dr1[i]["Align"].ToString(), rh, popName.Length, this.OriginX, this.OriginY, r1, r2, Convert.ToDouble(dr1[i]["Width"]));
                                q = Convert.ToInt32(position[0]); w = Convert.ToInt32(position[1]);
                            }
                            // Each entry gets its own TextBlock in the theme colour with the
                            // family from ChartFonts.TextFamily25.
                            myTextBlock = new TextBlock();
                            myTextBlock.Text = PopStr[i];
                            myTextBlock.Foreground = new SolidColorBrush(ColorScheme.ThemeColor10);
                            myTextBlock.FontFamily = this.ChartFonts.TextFamily25;
                            myTextBlock.FontSize = CurrentFontSize;
                            if (dr1.Length > 0)
                            {
                                ApplyTextLayout(dr1[i]["Align"].ToString(), r1, r2, Convert.ToDouble(dr1[i]["Width"]), Convert.ToDouble(dr1[i]["Height"]), Convert.ToInt32(dr1[i]["Angle"]), ref myTextBlock);
                            }
                            else
                            {
                                myTextBlock.TextAlignment = TextAlignment.Center;
                            }

                            // Canvas coordinates set the block's top-left corner; alignment then
                            // works inside whatever width ApplyTextLayout gave the block.
                            Canvas.SetLeft(myTextBlock, q);
                            Canvas.SetTop(myTextBlock, w);
                            aiti.Children.Add(myTextBlock);
                        }
                        HouseIndex++;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "PlotPopulationLoshu()");
            }
        }
        /// <summary>
        /// Left is X scaled by r1. Top is Y scaled by r2, then raised by half the base font size
        /// times W, which the caller passes as rh; e.g. X 50, Y 80, r1 2, r2 1, base size 12 and W
        /// 1.5 give (100, 71).
        /// </summary>
        double[] CalculatePopulationOffset(int X, int Y, string Align, double W, int L, double dx, double dy, double r1, double r2, double ObjWidth)
        {
            double[] Qarr = new double[2];

            Qarr[0] = X * r1;
            Qarr[1] = Y * r2 - (this.ChartFonts.TextSize10 - GlobalState.BitFieldWidth + this.FontSizeOffset) / 2 * W;
            return Qarr;
        }
        /// <summary>
        /// Applies a layout row's alignment, rotation and box size to the given TextBlock.
        /// </summary>
        void ApplyTextLayout(string AlignString, double r1, double r2, double ObjWidth, double ObjHeight, int angle, ref TextBlock myTextBlock)
        {
            // LayoutTransform rotates by angle degrees before layout, so the rotated bounds, not
            // the unrotated ones, take part in placement.
            System.Windows.Media.RotateTransform myRotate = new System.Windows.Media.RotateTransform(angle);
            // A zero width, or NaN (which Double.CompareTo treats as equal to NaN), means no box:
            // the text is centred and rotated but keeps its natural size.
            if (ObjWidth == 0 || double.NaN.CompareTo(ObjWidth) == 0)
            {
                myTextBlock.TextAlignment = TextAlignment.Center;
                myTextBlock.LayoutTransform = myRotate;
                return;
            }
            // Any value other than exactly Left or Right, including null or another case, falls
            // back to centred.
            if (AlignString == "Left")
            {
                myTextBlock.TextAlignment = TextAlignment.Left;
            }
            else if (AlignString == "Right")
            {
                myTextBlock.TextAlignment = TextAlignment.Right;
            }
            else
            {
                myTextBlock.TextAlignment = TextAlignment.Center;
            }
            myTextBlock.LayoutTransform = myRotate;
            // A rotated block takes its width from the vertical factor and its height from the
            // horizontal one, so after a quarter turn the text's length follows the axis it lies
            // along; e.g. Width 40 with r1 2 and r2 1 gives 40 when rotated and 80 when not.
            if (angle != 0)
            {
                myTextBlock.Width = ObjWidth * r2;
                // Height is set only when positive; otherwise the block sizes to its text.
                if (ObjHeight > 0) { myTextBlock.Height = ObjHeight * r1; }
            }
            else
            {
                myTextBlock.Width = ObjWidth * r1;
                if (ObjHeight > 0) { myTextBlock.Height = ObjHeight * r2; }
            }
        }
        /// <summary>
        /// Sets a StackPanel's horizontal alignment: only exactly Left or Right match, and anything
        /// else centres it.
        /// </summary>
        void SetStackAlignment(string AlignString, ref StackPanel MyStackPanel)
        {
            if (AlignString == "Left")
            {
                MyStackPanel.HorizontalAlignment = HorizontalAlignment.Left;
                return;
            }
            if (AlignString == "Right")
            {
                MyStackPanel.HorizontalAlignment = HorizontalAlignment.Right;
                return;
            }
            MyStackPanel.HorizontalAlignment = HorizontalAlignment.Center;
        }
    }
}
