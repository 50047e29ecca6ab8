using System;
using System.Data;
using System.Windows.Media;

namespace Horoscope {
    public sealed partial class LeoChart : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {

        void PlotChart4(double width, double height, double size)
        {
            try
            {
                string nh="Select DesignName from StyleMaster where Chart like 'Miscellaneous' and DesignName like 'Triptaki%' " +
                    "and Style like '"+ ("" + GlobalState.ChartStyleName).Replace("'", "''") + "' and DisplayFlag>=" + GlobalState.MinDisplayFlag;
                DataTable da_st = DallaRa.DBModule.GetDataTable(nh, "LeoMaster", true);
                string sqla="Select * from ChartDesign where ChartStyle like 'Miscellaneous' " +
                    "and DesignName like '" + da_st.Rows[0]["DesignName"].ToString().Replace("'", "''") + "'";
                DataTable dt = DallaRa.DBModule.GetDataTable(sqla, "ChartMaster", false);
                double c1 = 1;
                double c2 = 1;
                double rt = 1;
                if (dt.Rows.Count == 0)
                {
                    return;
                }
                double x1 = 0;
                double x2 = 0;
                double y1 = 0;
                double y2 = 0;
                double w = 0;
                double h = 0;

                aisp = Convert.ToDouble(dt.Rows[0]["ChartX"]);
                aisq = Convert.ToDouble(dt.Rows[0]["ChartY"]);


                DesignChartWidth = Convert.ToDouble(dt.Rows[0]["ChartW"]);
                DesignChartHeight = Convert.ToDouble(dt.Rows[0]["ChartH"]);
                c1=InnerWidth/DesignChartWidth;
                c2=InnerHeight/DesignChartHeight;
                rt=c1;
                if (rt>c2)
                {
                    rt=c2;
                }
                aiti.Children.Clear();
                for (int s = 0; s < dt.Rows.Count; s++)
                {
                    x1 = (Convert.ToDouble(dt.Rows[s]["X1"])+DesignOffsetX) * c1;
                    x2 = (Convert.ToDouble(dt.Rows[s]["X2"])+DesignOffsetX) * c1;
                    y1 = (Convert.ToDouble(dt.Rows[s]["Y1"])+DesignOffsetY) * c2;
                    y2 = (Convert.ToDouble(dt.Rows[s]["Y2"])+DesignOffsetY) * c2;
                    w = Math.Abs(Convert.ToDouble(dt.Rows[s]["X2"]) - Convert.ToDouble(dt.Rows[s]["X1"])) * c1;
                    h = Math.Abs(Convert.ToDouble(dt.Rows[s]["Y2"]) - Convert.ToDouble(dt.Rows[s]["Y1"])) * c2;
                    if (dt.Rows[s]["ObjectName"].ToString() == "line")
                    {
                        LineShape = new System.Windows.Shapes.Line();
                        LineShape.Name = dt.Rows[s]["ObjectName"].ToString() + dt.Rows[s]["ObjectSeq"].ToString();
                        LineShape.Stroke = GetChartBrush(dt.Rows[s]["LineColor"].ToString());
                        LineShape.StrokeThickness = Convert.ToDouble(dt.Rows[s]["LineWidth"].ToString())*rt;
                        LineShape.StrokeDashArray = GlobalState.GetDashArray(dt.Rows[s]["LineStyle"].ToString());
                        LineShape.X1 = x1;
                        LineShape.Y1 = y1;
                        LineShape.X2 = x2;
                        LineShape.Y2 = y2;
                        aiti.Children.Add(LineShape);
                    }
                    else if (dt.Rows[s]["ObjectName"].ToString() == "Rect")
                    {
                        DrawnRectangle = new System.Windows.Shapes.Rectangle();
                        DrawnRectangle.Name = dt.Rows[s]["ObjectName"].ToString() + dt.Rows[s]["ObjectSeq"].ToString();
                        if (x1 < x2)
                        {
                            System.Windows.Controls.Canvas.SetLeft(DrawnRectangle, x1);
                        }
                        else
                        {
                            System.Windows.Controls.Canvas.SetLeft(DrawnRectangle, x2);
                        }
                        if (y1 < y2)
                        {
                            System.Windows.Controls.Canvas.SetTop(DrawnRectangle, y1);
                        }
                        else
                        {
                            System.Windows.Controls.Canvas.SetTop(DrawnRectangle, y2);
                        }
                        DrawnRectangle.Stroke = GetChartBrush(dt.Rows[s]["LineColor"].ToString());
                        DrawnRectangle.StrokeThickness = Convert.ToDouble(dt.Rows[s]["LineWidth"].ToString()) * rt;
                        DrawnRectangle.StrokeDashArray = GlobalState.GetDashArray(dt.Rows[s]["LineStyle"].ToString());
                        DrawnRectangle.Width = w;
                        DrawnRectangle.Height = h;
                        aiti.Children.Add(DrawnRectangle);
                    }
                    else if (dt.Rows[s]["ObjectName"].ToString() == "FRect")
                    {
                        DrawnRectangle = new System.Windows.Shapes.Rectangle();
                        DrawnRectangle.Name = dt.Rows[s]["ObjectName"].ToString() + dt.Rows[s]["ObjectSeq"].ToString();
                        DrawnRectangle.Fill = GetChartBrush(dt.Rows[s]["LineColor"].ToString());
                        if (x1 < x2)
                        {
                            System.Windows.Controls.Canvas.SetLeft(DrawnRectangle, x1);
                        }
                        else
                        {
                            System.Windows.Controls.Canvas.SetLeft(DrawnRectangle, x2);
                        }
                        if (y1 < y2)
                        {
                            System.Windows.Controls.Canvas.SetTop(DrawnRectangle, y1);
                        }
                        else
                        {
                            System.Windows.Controls.Canvas.SetTop(DrawnRectangle, y2);
                        }
                        DrawnRectangle.Stroke = GetChartBrush(dt.Rows[s]["LineColor"].ToString());
                        DrawnRectangle.StrokeThickness = Convert.ToDouble(dt.Rows[s]["LineWidth"].ToString()) * rt;
                        DrawnRectangle.StrokeDashArray = GlobalState.GetDashArray(dt.Rows[s]["LineStyle"].ToString());
                        DrawnRectangle.Width = w;
                        DrawnRectangle.Height = h;
                        aiti.Children.Add(DrawnRectangle);
                    }
                    else if (dt.Rows[s]["ObjectName"].ToString() == "Circle")
                    {
                        DrawnEllipse = new System.Windows.Shapes.Ellipse();
                        DrawnEllipse.Name = dt.Rows[s]["ObjectName"].ToString() + dt.Rows[s]["ObjectSeq"].ToString();
                        if (x1 < x2)
                        {
                            System.Windows.Controls.Canvas.SetLeft(DrawnEllipse, x1);
                        }
                        else
                        {
                            System.Windows.Controls.Canvas.SetLeft(DrawnEllipse, x2);
                        }
                        if (y1 < y2)
                        {
                            System.Windows.Controls.Canvas.SetTop(DrawnEllipse, y1);
                        }
                        else
                        {
                            System.Windows.Controls.Canvas.SetTop(DrawnEllipse, y2);
                        }
                        DrawnEllipse.Stroke = GetChartBrush(dt.Rows[s]["LineColor"].ToString());
                        DrawnEllipse.StrokeThickness = Convert.ToDouble(dt.Rows[s]["LineWidth"].ToString()) * rt;
                        DrawnEllipse.StrokeDashArray = GlobalState.GetDashArray(dt.Rows[s]["LineStyle"].ToString());
                        DrawnEllipse.Width = w;
                        DrawnEllipse.Height = w;
                        aiti.Children.Add(DrawnEllipse);
                    }
                    else if (dt.Rows[s]["ObjectName"].ToString() == "FCircle")
                    {
                        DrawnEllipse = new System.Windows.Shapes.Ellipse();
                        DrawnEllipse.Name = dt.Rows[s]["ObjectName"].ToString() + dt.Rows[s]["ObjectSeq"].ToString();
                        DrawnEllipse.Fill = GetChartBrush(dt.Rows[s]["LineColor"].ToString());
                        if (x1 < x2)
                        {
                            System.Windows.Controls.Canvas.SetLeft(DrawnEllipse, x1);
                        }
                        else
                        {
                            System.Windows.Controls.Canvas.SetLeft(DrawnEllipse, x2);
                        }
                        if (y1 < y2)
                        {
                            System.Windows.Controls.Canvas.SetTop(DrawnEllipse, y1);
                        }
                        else
                        {
                            System.Windows.Controls.Canvas.SetTop(DrawnEllipse, y2);
                        }
                        DrawnEllipse.Stroke = GetChartBrush(dt.Rows[s]["LineColor"].ToString());
                        DrawnEllipse.StrokeThickness = Convert.ToDouble(dt.Rows[s]["LineWidth"].ToString()) * rt;
                        DrawnEllipse.StrokeDashArray = GlobalState.GetDashArray(dt.Rows[s]["LineStyle"].ToString());
                        DrawnEllipse.Width = w;
                        DrawnEllipse.Height = w;
                        aiti.Children.Add(DrawnEllipse);
                    }
                    else if (dt.Rows[s]["ObjectName"].ToString() == "Oval")
                    {
                        DrawnEllipse = new System.Windows.Shapes.Ellipse();
                        DrawnEllipse.Name = dt.Rows[s]["ObjectName"].ToString() + dt.Rows[s]["ObjectSeq"].ToString();
                        if (x1 < x2)
                        {
                            System.Windows.Controls.Canvas.SetLeft(DrawnEllipse, x1);
                        }
                        else
                        {
                            System.Windows.Controls.Canvas.SetLeft(DrawnEllipse, x2);
                        }
                        if (y1 < y2)
                        {
                            System.Windows.Controls.Canvas.SetTop(DrawnEllipse, y1);
                        }
                        else
                        {
                            System.Windows.Controls.Canvas.SetTop(DrawnEllipse, y2);
                        }
                        DrawnEllipse.Stroke = GetChartBrush(dt.Rows[s]["LineColor"].ToString());
                        DrawnEllipse.StrokeThickness = Convert.ToDouble(dt.Rows[s]["LineWidth"].ToString()) * rt;
                        DrawnEllipse.StrokeDashArray = GlobalState.GetDashArray(dt.Rows[s]["LineStyle"].ToString());
                        DrawnEllipse.Width = w;
                        DrawnEllipse.Height = h;
                        aiti.Children.Add(DrawnEllipse);
                    }
                    else if (dt.Rows[s]["ObjectName"].ToString() == "FOval")
                    {
                        DrawnEllipse = new System.Windows.Shapes.Ellipse();
                        DrawnEllipse.Name = dt.Rows[s]["ObjectName"].ToString() + dt.Rows[s]["ObjectSeq"].ToString();
                        DrawnEllipse.Fill = GetChartBrush(dt.Rows[s]["LineColor"].ToString());
                        if (x1 < x2)
                        {
                            System.Windows.Controls.Canvas.SetLeft(DrawnEllipse, x1);
                        }
                        else
                        {
                            System.Windows.Controls.Canvas.SetLeft(DrawnEllipse, x2);
                        }
                        if (y1 < y2)
                        {
                            System.Windows.Controls.Canvas.SetTop(DrawnEllipse, y1);
                        }
                        else
                        {
                            System.Windows.Controls.Canvas.SetTop(DrawnEllipse, y2);
                        }
                        DrawnEllipse.Stroke = GetChartBrush(dt.Rows[s]["LineColor"].ToString());
                        DrawnEllipse.StrokeThickness = Convert.ToDouble(dt.Rows[s]["LineWidth"].ToString()) * rt;
                        DrawnEllipse.StrokeDashArray = GlobalState.GetDashArray(dt.Rows[s]["LineStyle"].ToString());
                        DrawnEllipse.Width = w;
                        DrawnEllipse.Height = h;
                        aiti.Children.Add(DrawnEllipse);
                    }
                    else if (dt.Rows[s]["ObjectName"].ToString() == "Poly")
                    {
                        double x = 0;
                        double x_ = 0;
                        double y = 0;
                        double y_ = 0;
                        string[] sp = dt.Rows[s]["Polygon"].ToString().Split(',');
                        x = (Convert.ToDouble(sp[0])+DesignOffsetX)* c1;
                        x_ = (Convert.ToDouble(sp[2]) + DesignOffsetX) * c1;
                        y = (Convert.ToDouble(sp[1]) + DesignOffsetY) * c2;
                        y_ = (Convert.ToDouble(sp[3]) + DesignOffsetY) * c2;
                        DrawnPath = new System.Windows.Shapes.Path();
                        DrawnPath.Name = dt.Rows[s]["ObjectName"].ToString() + dt.Rows[s]["ObjectSeq"].ToString();
                        PathFigure caf = new PathFigure();
                        caf.StartPoint = new System.Windows.Point(Convert.ToDouble(x1), Convert.ToDouble(y1));
                        BezierSegment bs = new BezierSegment();
                        bs.Point1 = new System.Windows.Point(x, y);
                        bs.Point2 = new System.Windows.Point(x_, y_);
                        bs.Point3 = new System.Windows.Point(Convert.ToDouble(x2), Convert.ToDouble(y2));
                        caf.Segments.Add(bs);
                        PathGeometry peg = new PathGeometry();
                        peg.Figures.Add(caf);
                        DrawnPath.Stroke = GetChartBrush(dt.Rows[s]["LineColor"].ToString());
                        DrawnPath.StrokeThickness = Convert.ToDouble(dt.Rows[s]["LineWidth"].ToString()) * rt;
                        DrawnPath.StrokeDashArray = GlobalState.GetDashArray(dt.Rows[s]["LineStyle"].ToString());
                        DrawnPath.Data = peg;
                        aiti.Children.Add(DrawnPath);
                    }
                    else if (dt.Rows[s]["ObjectName"].ToString().StartsWith("Img-") == true)
                    {
                        System.Windows.Media.ImageBrush ib = new System.Windows.Media.ImageBrush();
                        ib.ImageSource = new System.Windows.Media.Imaging.BitmapImage(new Uri(ChartImageFolder + dt.Rows[s]["ImgName"].ToString()));
                        aiti.Background = ib;
                    }
                    else
                    {
                        PlotChartFromDesign4(dt.Rows[s]["ObjectName"].ToString(), x1, y1, x2, y2, size);
                    }
                    
                }
                PlotPopulation2(size, dt.Rows[0]["PopulationName"].ToString());
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message + "PlotChartChalit()");
            }
        }



        void PlotPopulation2(double size, string populationName)
        {

            try
            {

                LoadChartLabels();
                int x = 0;
                int y = 0;
                double[] sp = null;

                string op = "Su";


                PlanetTextPositions = new int[13, 2];
                HouseTextPositions = new int[12, 2];
                ActiveStyleCode = ChartStyleNo;
                DataTable zs = new DataTable();
                double c1 = 1;
                double c2 = 1;
                c1 = InnerWidth / DesignChartWidth;
                c2 = InnerHeight / DesignChartHeight;
                size = size / DesignChartHeight;
                double rt = c1;
                if (rt > size)
                {
                    rt = size;
                }
                OriginX = DesignOffsetX + (OriginX * c1);
                OriginY = DesignOffsetY + (OriginY * c2);
                double rt_ = c1;
                if (c2 > c1)
                {
                    rt_ = c2;
                }
                rt_ = (c1 + c2) / 2;
                double fth = (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset);
                CurrentFontSize = (int)ChartFonts.TextSize10;
                if (ChartVariant != 0 && ChartVariant != 11)
                {
                    CurrentFontSize = (int)(ChartFonts.TextSize10 - 5.0);
                }
                CurrentFontSize = CurrentFontSize + FontSizeOffset;
                CurrentFontSize = (int)(CurrentFontSize * rt_);
                fth = (int)(fth * rt_);
                AscendantName = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroMunthaNm"), ref LanguageResources)[0];
                HouseIndex = 0;
                while (HouseIndex < 13)
                {
                    DisplayLabels[HouseIndex] = airp[HouseIndex];
                    HouseIndex++;
                }
                DisplayLabels[10] = AscendantName;
                System.Windows.Controls.TextBlock tx;

                string ar = "";
                HouseSign = PlanetSignCodes[0];
                AltCounter = 0;
                ar = "Select * from ChartPopMaster where PopulationName like '" + (populationName ?? "").Replace("'", "''") + "' and LanguageCode=0 order by PopulationNo";
                DataTable zsr = DallaRa.DBModule.GetDataTable(ar, "ChartMaster", false);

                if (zsr.Rows.Count > 0)
                {
                    HouseIndex = 0;
                    while (HouseIndex < 12)
                    {
                        PopulationBase = 0;
                        PlanetNo = 1;
                        while (PlanetNo <= 10)
                        {
                            if (PlanetSignCodes[PlanetNo] == HouseSign)
                            {
                                PopulationBase++;
                            }
                            PlanetNo++;
                        }
                        PlanetNo = 0;
                        PopulationBase++;
                        DataRow[] dr;
                        do
                        {
                            dr = zsr.Select("HouseNo=" + (HouseIndex + 1) + " and Population=" + (PopulationBase + PlanetNo), "PopulationNo ASC");
                            if (dr.Length > 0)
                            {
                                break;
                            }
                            PlanetNo++;
                        }
                        while (PlanetNo < 15);
                        op = NumberLabels[HouseSign - 1];
                        x = 0;
                        y = 0;
                        if (dr.Length > 0)
                        {
                            size = Convert.ToDouble(dr[0]["FontSize"]) / 10.0 * rt;
                            fth = ((Convert.ToInt32(dr[0]["FontSize"])) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * rt_;
                            CurrentFontSize = Convert.ToInt32(((Convert.ToInt32(dr[0]["FontSize"])) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * (rt_));
                            if (ChartVariant != 0 && ChartVariant != 11)
                            {
                                CurrentFontSize = (int)(CurrentFontSize * 0.8);
                            }
                            sp = CalculatePopulationOffset(Convert.ToInt32(dr[0]["X"]), Convert.ToInt32(dr[0]["Y"]), dr[0]["Align"].ToString(), (size), op.Length, OriginX, OriginY, c1, c2, Convert.ToDouble(dr[0]["Width"]));
                            x = Convert.ToInt32(sp[0]);
                            y = Convert.ToInt32(sp[1]);
                        }



                        HouseTextPositions[HouseIndex, 0] = x;
                        HouseTextPositions[HouseIndex, 1] = y;
                        tx = new System.Windows.Controls.TextBlock();
                        tx.Uid = "tx" + HouseIndex.ToString();
                        tx.Text = NumberLabels[HouseSign - 1].ToString();
                        
                        tx.Foreground = new System.Windows.Media.SolidColorBrush(ColorScheme.ColorRampB[HouseSign - 1]);
                        tx.FontFamily = ChartFonts.TextFamily25;
                        tx.FontSize = CurrentFontSize;
                        if (dr.Length > 0)
                        {
                            ApplyTextLayout(dr[0]["Align"].ToString(), c1, c2, Convert.ToDouble(dr[0]["Width"]), Convert.ToDouble(dr[0]["Height"]), Convert.ToInt32(dr[0]["Angle"]), ref tx);
                        }
                        else
                        {
                            tx.TextAlignment = System.Windows.TextAlignment.Center;
                        }
                        System.Windows.Controls.Canvas.SetLeft(tx, x);
                        System.Windows.Controls.Canvas.SetTop(tx, y);
                        
                        aiti.Children.Add(tx);

                        AltCounter = 0;
                        PlanetNo = 1;
                        while (PlanetNo <= 10)
                        {
                            if (PlanetSignCodes[PlanetNo] == HouseSign)
                            {
                                AltCounter++;
                                op = DisplayLabels[PlanetNo];
                                x = 0;
                                y = 0;
                                if (dr.Length > 0)
                                {
                                    size = Convert.ToDouble(dr[AltCounter]["FontSize"]) / 10.0 * rt;
                                    fth = ((Convert.ToInt32(dr[AltCounter]["FontSize"])) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * (rt_);
                                    CurrentFontSize = Convert.ToInt32(((Convert.ToInt32(dr[AltCounter]["FontSize"])) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * (rt_));
                                    if (ChartVariant != 0 && ChartVariant != 11)
                                    {
                                        CurrentFontSize = (int)(CurrentFontSize * 0.8);
                                    }
                                    sp = CalculatePopulationOffset(Convert.ToInt32(dr[AltCounter]["X"]), Convert.ToInt32(dr[AltCounter]["Y"]), dr[AltCounter]["Align"].ToString(), (size), op.Length, OriginX, OriginY, c1, c2, Convert.ToDouble(dr[AltCounter]["Width"]));
                                    x = Convert.ToInt32(sp[0]);
                                    y = Convert.ToInt32(sp[1]);
                                }



                                PlanetTextPositions[PlanetNo, 0] = x;
                                PlanetTextPositions[PlanetNo, 1] = y;
                                tx = new System.Windows.Controls.TextBlock();
                                tx.Text = DisplayLabels[PlanetNo];
                                tx.Uid = HouseIndex.ToString();
                                tx.FontFamily = ChartFonts.TextFamily10;
                                tx.FontSize = fth;
                                if (dr.Length > 0)
                                {
                                    ApplyTextLayout(dr[0]["Align"].ToString(), c1, c2, Convert.ToDouble(dr[0]["Width"]), Convert.ToDouble(dr[0]["Height"]), Convert.ToInt32(dr[0]["Angle"]), ref tx);
                                }
                                else
                                {
                                    tx.TextAlignment = System.Windows.TextAlignment.Center;
                                }

                                tx.Foreground = new System.Windows.Media.SolidColorBrush(ColorScheme.ColorRampA[PlanetNo]);
     
                                System.Windows.Controls.Canvas.SetLeft(tx, x);
                                System.Windows.Controls.Canvas.SetTop(tx, y);
                                aiti.Children.Add(tx);
                            }
                            PlanetNo++;
                        }
                        HouseSign++;
                        if (HouseSign > 12)
                        {
                            HouseSign = HouseSign - 12;
                        }
                        HouseIndex++;
                    }

                    
                }
            }
            catch(Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message + "PlotPopulationChalit()");
            }

        }

    }
}
