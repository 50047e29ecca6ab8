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


                aisr = Convert.ToDouble(dt.Rows[0]["ChartW"]);
                aiss = Convert.ToDouble(dt.Rows[0]["ChartH"]);
                c1=aisv/aisr;
                c2=aisw/aiss;
                rt=c1;
                if (rt>c2)
                {
                    rt=c2;
                }
                aiti.Children.Clear();
                for (int s = 0; s < dt.Rows.Count; s++)
                {
                    x1 = (Convert.ToDouble(dt.Rows[s]["X1"])+aist) * c1;
                    x2 = (Convert.ToDouble(dt.Rows[s]["X2"])+aist) * c1;
                    y1 = (Convert.ToDouble(dt.Rows[s]["Y1"])+aisu) * c2;
                    y2 = (Convert.ToDouble(dt.Rows[s]["Y2"])+aisu) * c2;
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
                        aisy = new System.Windows.Shapes.Rectangle();
                        aisy.Name = dt.Rows[s]["ObjectName"].ToString() + dt.Rows[s]["ObjectSeq"].ToString();
                        if (x1 < x2)
                        {
                            System.Windows.Controls.Canvas.SetLeft(aisy, x1);
                        }
                        else
                        {
                            System.Windows.Controls.Canvas.SetLeft(aisy, x2);
                        }
                        if (y1 < y2)
                        {
                            System.Windows.Controls.Canvas.SetTop(aisy, y1);
                        }
                        else
                        {
                            System.Windows.Controls.Canvas.SetTop(aisy, y2);
                        }
                        aisy.Stroke = GetChartBrush(dt.Rows[s]["LineColor"].ToString());
                        aisy.StrokeThickness = Convert.ToDouble(dt.Rows[s]["LineWidth"].ToString()) * rt;
                        aisy.StrokeDashArray = GlobalState.GetDashArray(dt.Rows[s]["LineStyle"].ToString());
                        aisy.Width = w;
                        aisy.Height = h;
                        aiti.Children.Add(aisy);
                    }
                    else if (dt.Rows[s]["ObjectName"].ToString() == "FRect")
                    {
                        aisy = new System.Windows.Shapes.Rectangle();
                        aisy.Name = dt.Rows[s]["ObjectName"].ToString() + dt.Rows[s]["ObjectSeq"].ToString();
                        aisy.Fill = GetChartBrush(dt.Rows[s]["LineColor"].ToString());
                        if (x1 < x2)
                        {
                            System.Windows.Controls.Canvas.SetLeft(aisy, x1);
                        }
                        else
                        {
                            System.Windows.Controls.Canvas.SetLeft(aisy, x2);
                        }
                        if (y1 < y2)
                        {
                            System.Windows.Controls.Canvas.SetTop(aisy, y1);
                        }
                        else
                        {
                            System.Windows.Controls.Canvas.SetTop(aisy, y2);
                        }
                        aisy.Stroke = GetChartBrush(dt.Rows[s]["LineColor"].ToString());
                        aisy.StrokeThickness = Convert.ToDouble(dt.Rows[s]["LineWidth"].ToString()) * rt;
                        aisy.StrokeDashArray = GlobalState.GetDashArray(dt.Rows[s]["LineStyle"].ToString());
                        aisy.Width = w;
                        aisy.Height = h;
                        aiti.Children.Add(aisy);
                    }
                    else if (dt.Rows[s]["ObjectName"].ToString() == "Circle")
                    {
                        aita = new System.Windows.Shapes.Ellipse();
                        aita.Name = dt.Rows[s]["ObjectName"].ToString() + dt.Rows[s]["ObjectSeq"].ToString();
                        if (x1 < x2)
                        {
                            System.Windows.Controls.Canvas.SetLeft(aita, x1);
                        }
                        else
                        {
                            System.Windows.Controls.Canvas.SetLeft(aita, x2);
                        }
                        if (y1 < y2)
                        {
                            System.Windows.Controls.Canvas.SetTop(aita, y1);
                        }
                        else
                        {
                            System.Windows.Controls.Canvas.SetTop(aita, y2);
                        }
                        aita.Stroke = GetChartBrush(dt.Rows[s]["LineColor"].ToString());
                        aita.StrokeThickness = Convert.ToDouble(dt.Rows[s]["LineWidth"].ToString()) * rt;
                        aita.StrokeDashArray = GlobalState.GetDashArray(dt.Rows[s]["LineStyle"].ToString());
                        aita.Width = w;
                        aita.Height = w;
                        aiti.Children.Add(aita);
                    }
                    else if (dt.Rows[s]["ObjectName"].ToString() == "FCircle")
                    {
                        aita = new System.Windows.Shapes.Ellipse();
                        aita.Name = dt.Rows[s]["ObjectName"].ToString() + dt.Rows[s]["ObjectSeq"].ToString();
                        aita.Fill = GetChartBrush(dt.Rows[s]["LineColor"].ToString());
                        if (x1 < x2)
                        {
                            System.Windows.Controls.Canvas.SetLeft(aita, x1);
                        }
                        else
                        {
                            System.Windows.Controls.Canvas.SetLeft(aita, x2);
                        }
                        if (y1 < y2)
                        {
                            System.Windows.Controls.Canvas.SetTop(aita, y1);
                        }
                        else
                        {
                            System.Windows.Controls.Canvas.SetTop(aita, y2);
                        }
                        aita.Stroke = GetChartBrush(dt.Rows[s]["LineColor"].ToString());
                        aita.StrokeThickness = Convert.ToDouble(dt.Rows[s]["LineWidth"].ToString()) * rt;
                        aita.StrokeDashArray = GlobalState.GetDashArray(dt.Rows[s]["LineStyle"].ToString());
                        aita.Width = w;
                        aita.Height = w;
                        aiti.Children.Add(aita);
                    }
                    else if (dt.Rows[s]["ObjectName"].ToString() == "Oval")
                    {
                        aita = new System.Windows.Shapes.Ellipse();
                        aita.Name = dt.Rows[s]["ObjectName"].ToString() + dt.Rows[s]["ObjectSeq"].ToString();
                        if (x1 < x2)
                        {
                            System.Windows.Controls.Canvas.SetLeft(aita, x1);
                        }
                        else
                        {
                            System.Windows.Controls.Canvas.SetLeft(aita, x2);
                        }
                        if (y1 < y2)
                        {
                            System.Windows.Controls.Canvas.SetTop(aita, y1);
                        }
                        else
                        {
                            System.Windows.Controls.Canvas.SetTop(aita, y2);
                        }
                        aita.Stroke = GetChartBrush(dt.Rows[s]["LineColor"].ToString());
                        aita.StrokeThickness = Convert.ToDouble(dt.Rows[s]["LineWidth"].ToString()) * rt;
                        aita.StrokeDashArray = GlobalState.GetDashArray(dt.Rows[s]["LineStyle"].ToString());
                        aita.Width = w;
                        aita.Height = h;
                        aiti.Children.Add(aita);
                    }
                    else if (dt.Rows[s]["ObjectName"].ToString() == "FOval")
                    {
                        aita = new System.Windows.Shapes.Ellipse();
                        aita.Name = dt.Rows[s]["ObjectName"].ToString() + dt.Rows[s]["ObjectSeq"].ToString();
                        aita.Fill = GetChartBrush(dt.Rows[s]["LineColor"].ToString());
                        if (x1 < x2)
                        {
                            System.Windows.Controls.Canvas.SetLeft(aita, x1);
                        }
                        else
                        {
                            System.Windows.Controls.Canvas.SetLeft(aita, x2);
                        }
                        if (y1 < y2)
                        {
                            System.Windows.Controls.Canvas.SetTop(aita, y1);
                        }
                        else
                        {
                            System.Windows.Controls.Canvas.SetTop(aita, y2);
                        }
                        aita.Stroke = GetChartBrush(dt.Rows[s]["LineColor"].ToString());
                        aita.StrokeThickness = Convert.ToDouble(dt.Rows[s]["LineWidth"].ToString()) * rt;
                        aita.StrokeDashArray = GlobalState.GetDashArray(dt.Rows[s]["LineStyle"].ToString());
                        aita.Width = w;
                        aita.Height = h;
                        aiti.Children.Add(aita);
                    }
                    else if (dt.Rows[s]["ObjectName"].ToString() == "Poly")
                    {
                        double x = 0;
                        double x_ = 0;
                        double y = 0;
                        double y_ = 0;
                        string[] sp = dt.Rows[s]["Polygon"].ToString().Split(',');
                        x = (Convert.ToDouble(sp[0])+aist)* c1;
                        x_ = (Convert.ToDouble(sp[2]) + aist) * c1;
                        y = (Convert.ToDouble(sp[1]) + aisu) * c2;
                        y_ = (Convert.ToDouble(sp[3]) + aisu) * c2;
                        aitc = new System.Windows.Shapes.Path();
                        aitc.Name = dt.Rows[s]["ObjectName"].ToString() + dt.Rows[s]["ObjectSeq"].ToString();
                        PathFigure caf = new PathFigure();
                        caf.StartPoint = new System.Windows.Point(Convert.ToDouble(x1), Convert.ToDouble(y1));
                        BezierSegment bs = new BezierSegment();
                        bs.Point1 = new System.Windows.Point(x, y);
                        bs.Point2 = new System.Windows.Point(x_, y_);
                        bs.Point3 = new System.Windows.Point(Convert.ToDouble(x2), Convert.ToDouble(y2));
                        caf.Segments.Add(bs);
                        PathGeometry peg = new PathGeometry();
                        peg.Figures.Add(caf);
                        aitc.Stroke = GetChartBrush(dt.Rows[s]["LineColor"].ToString());
                        aitc.StrokeThickness = Convert.ToDouble(dt.Rows[s]["LineWidth"].ToString()) * rt;
                        aitc.StrokeDashArray = GlobalState.GetDashArray(dt.Rows[s]["LineStyle"].ToString());
                        aitc.Data = peg;
                        aiti.Children.Add(aitc);
                    }
                    else if (dt.Rows[s]["ObjectName"].ToString().StartsWith("Img-") == true)
                    {
                        System.Windows.Media.ImageBrush ib = new System.Windows.Media.ImageBrush();
                        ib.ImageSource = new System.Windows.Media.Imaging.BitmapImage(new Uri(aiqu + dt.Rows[s]["ImgName"].ToString()));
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


                aips = new int[13, 2];
                aipt = new int[12, 2];
                aioh = airm;
                DataTable zs = new DataTable();
                double c1 = 1;
                double c2 = 1;
                c1 = aisv / aisr;
                c2 = aisw / aiss;
                size = size / aiss;
                double rt = c1;
                if (rt > size)
                {
                    rt = size;
                }
                ScaleX = aist + (ScaleX * c1);
                aisk = aisu + (aisk * c2);
                double rt_ = c1;
                if (c2 > c1)
                {
                    rt_ = c2;
                }
                rt_ = (c1 + c2) / 2;
                double fth = (aisf.TextSize10 - GlobalState.BitFieldWidth + aisa);
                aisd = (int)aisf.TextSize10;
                if (ChartVariant != 0 && ChartVariant != 11)
                {
                    aisd = (int)(aisf.TextSize10 - 5.0);
                }
                aisd = aisd + aisa;
                aisd = (int)(aisd * rt_);
                fth = (int)(fth * rt_);
                AscendantName = GlobalState.ExpandTemplateSegments(aisg.GetString("AstroMunthaNm"), ref aisg)[0];
                HouseIndex = 0;
                while (HouseIndex < 13)
                {
                    aion[HouseIndex] = airp[HouseIndex];
                    HouseIndex++;
                }
                aion[10] = AscendantName;
                System.Windows.Controls.TextBlock tx;

                string ar = "";
                aipd = aiod[0];
                AltCounter = 0;
                ar = "Select * from ChartPopMaster where PopulationName like '" + (populationName ?? "").Replace("'", "''") + "' and LanguageCode=0 order by PopulationNo";
                DataTable zsr = DallaRa.DBModule.GetDataTable(ar, "ChartMaster", false);

                if (zsr.Rows.Count > 0)
                {
                    HouseIndex = 0;
                    while (HouseIndex < 12)
                    {
                        aipp = 0;
                        aipa = 1;
                        while (aipa <= 10)
                        {
                            if (aiod[aipa] == aipd)
                            {
                                aipp++;
                            }
                            aipa++;
                        }
                        aipa = 0;
                        aipp++;
                        DataRow[] dr;
                        do
                        {
                            dr = zsr.Select("HouseNo=" + (HouseIndex + 1) + " and Population=" + (aipp + aipa), "PopulationNo ASC");
                            if (dr.Length > 0)
                            {
                                break;
                            }
                            aipa++;
                        }
                        while (aipa < 15);
                        op = aioo[aipd - 1];
                        x = 0;
                        y = 0;
                        if (dr.Length > 0)
                        {
                            size = Convert.ToDouble(dr[0]["FontSize"]) / 10.0 * rt;
                            fth = ((Convert.ToInt32(dr[0]["FontSize"])) + (aisf.TextSize10 - GlobalState.BitFieldWidth + aisa)) * rt_;
                            aisd = Convert.ToInt32(((Convert.ToInt32(dr[0]["FontSize"])) + (aisf.TextSize10 - GlobalState.BitFieldWidth + aisa)) * (rt_));
                            if (ChartVariant != 0 && ChartVariant != 11)
                            {
                                aisd = (int)(aisd * 0.8);
                            }
                            sp = CalculatePopulationOffset(Convert.ToInt32(dr[0]["X"]), Convert.ToInt32(dr[0]["Y"]), dr[0]["Align"].ToString(), (size), op.Length, ScaleX, aisk, c1, c2, Convert.ToDouble(dr[0]["Width"]));
                            x = Convert.ToInt32(sp[0]);
                            y = Convert.ToInt32(sp[1]);
                        }



                        aipt[HouseIndex, 0] = x;
                        aipt[HouseIndex, 1] = y;
                        tx = new System.Windows.Controls.TextBlock();
                        tx.Uid = "tx" + HouseIndex.ToString();
                        tx.Text = aioo[aipd - 1].ToString();
                        
                        tx.Foreground = new System.Windows.Media.SolidColorBrush(airi.ColorRampB[aipd - 1]);
                        tx.FontFamily = aisf.TextFamily25;
                        tx.FontSize = aisd;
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
                        aipa = 1;
                        while (aipa <= 10)
                        {
                            if (aiod[aipa] == aipd)
                            {
                                AltCounter++;
                                op = aion[aipa];
                                x = 0;
                                y = 0;
                                if (dr.Length > 0)
                                {
                                    size = Convert.ToDouble(dr[AltCounter]["FontSize"]) / 10.0 * rt;
                                    fth = ((Convert.ToInt32(dr[AltCounter]["FontSize"])) + (aisf.TextSize10 - GlobalState.BitFieldWidth + aisa)) * (rt_);
                                    aisd = Convert.ToInt32(((Convert.ToInt32(dr[AltCounter]["FontSize"])) + (aisf.TextSize10 - GlobalState.BitFieldWidth + aisa)) * (rt_));
                                    if (ChartVariant != 0 && ChartVariant != 11)
                                    {
                                        aisd = (int)(aisd * 0.8);
                                    }
                                    sp = CalculatePopulationOffset(Convert.ToInt32(dr[AltCounter]["X"]), Convert.ToInt32(dr[AltCounter]["Y"]), dr[AltCounter]["Align"].ToString(), (size), op.Length, ScaleX, aisk, c1, c2, Convert.ToDouble(dr[AltCounter]["Width"]));
                                    x = Convert.ToInt32(sp[0]);
                                    y = Convert.ToInt32(sp[1]);
                                }



                                aips[aipa, 0] = x;
                                aips[aipa, 1] = y;
                                tx = new System.Windows.Controls.TextBlock();
                                tx.Text = aion[aipa];
                                tx.Uid = HouseIndex.ToString();
                                tx.FontFamily = aisf.TextFamily10;
                                tx.FontSize = fth;
                                if (dr.Length > 0)
                                {
                                    ApplyTextLayout(dr[0]["Align"].ToString(), c1, c2, Convert.ToDouble(dr[0]["Width"]), Convert.ToDouble(dr[0]["Height"]), Convert.ToInt32(dr[0]["Angle"]), ref tx);
                                }
                                else
                                {
                                    tx.TextAlignment = System.Windows.TextAlignment.Center;
                                }

                                tx.Foreground = new System.Windows.Media.SolidColorBrush(airi.ColorRampA[aipa]);
     
                                System.Windows.Controls.Canvas.SetLeft(tx, x);
                                System.Windows.Controls.Canvas.SetTop(tx, y);
                                aiti.Children.Add(tx);
                            }
                            aipa++;
                        }
                        aipd++;
                        if (aipd > 12)
                        {
                            aipd = aipd - 12;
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
