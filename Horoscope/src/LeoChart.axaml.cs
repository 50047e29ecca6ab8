/*
 * Draws a chart onto WPF canvases from layout rows stored in the ChartMaster and LeoMaster tables.
 * RefreshChart clears the inner canvas aiti, picks the colour scheme and the border, sizes and
 * places aiti from a BorderDesign row, and hands the inner size and a scale to PlotChart2.
 * PlotChartFromDesign2 scales the shapes of one ChartDesign design into a canvas on aiti and then
 * calls PlotPopulationFromDesign. That method places sign numbers and planet labels for each
 * house, using ChartPopMaster rows chosen by how many planets fall in each house. All three read
 * and write many class members (ColorScheme, ChartImageFolder, DesignOffsetX/Y, OriginX/Y,
 * ChartTypeCode, HouseIndex, PlanetNo, the position tables), so their results depend on call
 * order. Each method catches any exception and shows it in a message box.
 */
namespace Horoscope {
    using System;
    using System.Windows.Shapes;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;
    using System.IO;
    using System.Windows.Input;
    using System.Data;
    using System.Windows.Media.Imaging;
    using DallaRa;
    using System.Printing;
    public sealed partial class LeoChart : UserControl {
        /// <summary>
        /// Add housepopulation in Chart
        /// input
        /// Design Name
        /// Left,Top,With,Height for the borderDesign
        /// </summary>
        private void PlotChartFromDesign2(string DesignName, double Left, double Top, double Width, double Height, double BorderWidth) {
            //Plot OverAllDesign           
            try {

                // finalChart collects every shape of the design. It is sized and placed only when
                // rows exist, but it is added to aiti in every case.
                Canvas finalChart = new Canvas(); //border all design with rotate if require                
                string sqlCmd;
                // Each matching row describes one shape or background image. All rows are read
                // from the ChartMaster source.
                sqlCmd = "Select * from ChartDesign where ChartStyle like 'Miscellaneous' and DesignName like '" + EscapeSql(DesignName) + "'";
                DataTable dt = DBModule.GetDataTable(sqlCmd, "ChartMaster", false);
                // The three scales default to 1, so with no design rows the population drawing
                // receives unit scales.
                double InnerChartWidth = 1, InnerChartHeight = 1, IfTextBlockGreaterThan100 = 1;

                if (dt.Rows.Count > 0) {
                    //For small or greater than 100 font sizes of colour line
                    var S1 = Width / Convert.ToDouble(dt.Rows[0]["ChartW"]);
                    var S2 = Height / Convert.ToDouble(dt.Rows[0]["ChartH"]);
                    // S1 and S2 map design units to pixels using the first row's ChartW and
                    // ChartH. For example, Width 400 over ChartW 200 gives 2, and Height 300 over
                    // ChartH 200 gives 1.5. Every row is scaled by these same two factors.
                    InnerChartWidth = S1;
                    InnerChartHeight = S2;
                    //                                    
                    finalChart.Background = null;
                    // Math.Abs keeps the canvas size non-negative, while the scales above keep the
                    // sign of Width and Height.
                    finalChart.Width = Math.Abs(Width);
                    finalChart.Height = Math.Abs(Height);
                    Canvas.SetTop(finalChart, Top);
                    Canvas.SetLeft(finalChart, Left);

                    // Stroke widths use the smaller of the two scales. With 2 and 1.5 this is 1.5,
                    // so a LineWidth of 2 draws 3 pixels wide.
                    if (InnerChartWidth > InnerChartHeight) {
                        IfTextBlockGreaterThan100 = InnerChartHeight;
                    } else {
                        IfTextBlockGreaterThan100 = InnerChartWidth;
                    }
                    //
                    double S3 = 0, S4 = 0, S5 = 0, S6 = 0;
                    for (int i = 0; i < dt.Rows.Count; i++) {
                        // Stored coordinates are converted to whole numbers before scaling, so
                        // fractional values are rounded. X uses the width scale and Y the height
                        // scale: X1 10 becomes 20 and Y1 10 becomes 15 with the scales above.
                        S3 = Convert.ToInt32(dt.Rows[i]["X1"]) * InnerChartWidth;
                        S4 = Convert.ToInt32(dt.Rows[i]["X2"]) * InnerChartWidth;
                        S5 = Convert.ToInt32(dt.Rows[i]["Y1"]) * InnerChartHeight;
                        S6 = Convert.ToInt32(dt.Rows[i]["Y2"]) * InnerChartHeight;
                        // ObjectName picks the shape kind with exact, case-sensitive comparisons,
                        // and rows matching no branch are skipped. Each element is named
                        // ObjectName followed by ObjectSeq.
                        if (dt.Rows[i]["ObjectName"].ToString() == "line") {

                            // LineShape, DrawnRectangle, DrawnEllipse and DrawnPath are class
                            // members, not locals, so after the loop each refers to the last
                            // element of its kind created here.
                            LineShape = new Line();
                            LineShape.Name = dt.Rows[i]["ObjectName"].ToString() + dt.Rows[i]["ObjectSeq"].ToString();
                            // For lines, rectangles and ellipses the Polygon column holds a
                            // rotation angle in degrees, applied as a layout rotation.
                            LineShape.LayoutTransform = new RotateTransform(Convert.ToDouble(dt.Rows[i]["Polygon"]));
                            LineShape.Stroke = GetChartBrush(dt.Rows[i]["LineColor"].ToString());
                            LineShape.StrokeThickness = Convert.ToDouble(dt.Rows[i]["LineWidth"].ToString()) * IfTextBlockGreaterThan100;
                            LineShape.StrokeDashArray = GlobalState.GetDashArray(dt.Rows[i]["LineStyle"].ToString());
                            LineShape.X1 = S3;
                            LineShape.Y1 = S5;
                            LineShape.X2 = S4;
                            LineShape.Y2 = S6;

                            finalChart.Children.Add(LineShape);
                        } else if (dt.Rows[i]["ObjectName"].ToString() == "Rect") {
                            DrawnRectangle = new Rectangle();
                            DrawnRectangle.Name = dt.Rows[i]["ObjectName"].ToString() + dt.Rows[i]["ObjectSeq"].ToString();
                            // The shape is anchored at the smaller X and the smaller Y, so its two
                            // corners may be stored in either order. Width and height come from
                            // the absolute spans.
                            if (S3 < S4)
                                Canvas.SetLeft(DrawnRectangle, S3);
                            else
                                Canvas.SetLeft(DrawnRectangle, S4);

                            if (S5 < S6)
                                Canvas.SetTop(DrawnRectangle, S5);
                            else
                                Canvas.SetTop(DrawnRectangle, S6);
                            DrawnRectangle.LayoutTransform = new RotateTransform(Convert.ToDouble(dt.Rows[i]["Polygon"]));
                            DrawnRectangle.Stroke = GetChartBrush(dt.Rows[i]["LineColor"].ToString());
                            DrawnRectangle.StrokeThickness = Convert.ToDouble(dt.Rows[i]["LineWidth"].ToString()) * IfTextBlockGreaterThan100;
                            DrawnRectangle.StrokeDashArray = GlobalState.GetDashArray(dt.Rows[i]["LineStyle"].ToString());
                            DrawnRectangle.Width = Math.Abs(S4 - S3);
                            DrawnRectangle.Height = Math.Abs(S6 - S5);


                            finalChart.Children.Add(DrawnRectangle);
                        } else if (dt.Rows[i]["ObjectName"].ToString() == "FRect") {
                            DrawnRectangle = new Rectangle();
                            DrawnRectangle.Name = dt.Rows[i]["ObjectName"].ToString() + dt.Rows[i]["ObjectSeq"].ToString();
                            // FRect is drawn like Rect but also filled, using the same LineColor
                            // brush as its stroke.
                            DrawnRectangle.Fill = GetChartBrush(dt.Rows[i]["LineColor"].ToString());
                            if (S3 < S4)
                                Canvas.SetLeft(DrawnRectangle, S3);
                            else
                                Canvas.SetLeft(DrawnRectangle, S4);

                            if (S5 < S6)
                                Canvas.SetTop(DrawnRectangle, S5);
                            else
                                Canvas.SetTop(DrawnRectangle, S6);
                            DrawnRectangle.LayoutTransform = new RotateTransform(Convert.ToDouble(dt.Rows[i]["Polygon"]));
                            DrawnRectangle.Stroke = GetChartBrush(dt.Rows[i]["LineColor"].ToString());
                            DrawnRectangle.StrokeThickness = Convert.ToDouble(dt.Rows[i]["LineWidth"].ToString()) * IfTextBlockGreaterThan100;
                            DrawnRectangle.StrokeDashArray = GlobalState.GetDashArray(dt.Rows[i]["LineStyle"].ToString());
                            DrawnRectangle.Width = Math.Abs(S4 - S3);
                            DrawnRectangle.Height = Math.Abs(S6 - S5);

                            finalChart.Children.Add(DrawnRectangle);
                        } else if (dt.Rows[i]["ObjectName"].ToString() == "Circle") {
                            DrawnEllipse = new System.Windows.Shapes.Ellipse();
                            DrawnEllipse.Name = dt.Rows[i]["ObjectName"].ToString() + dt.Rows[i]["ObjectSeq"].ToString();
                            if (S3 < S4)
                                Canvas.SetLeft(DrawnEllipse, S3);
                            else
                                Canvas.SetLeft(DrawnEllipse, S4);

                            if (S5 < S6)
                                Canvas.SetTop(DrawnEllipse, S5);
                            else
                                Canvas.SetTop(DrawnEllipse, S6);
                            DrawnEllipse.LayoutTransform = new RotateTransform(Convert.ToDouble(dt.Rows[i]["Polygon"]));
                            DrawnEllipse.Stroke = GetChartBrush(dt.Rows[i]["LineColor"].ToString());
                            DrawnEllipse.StrokeThickness = Convert.ToDouble(dt.Rows[i]["LineWidth"].ToString()) * IfTextBlockGreaterThan100;
                            DrawnEllipse.StrokeDashArray = GlobalState.GetDashArray(dt.Rows[i]["LineStyle"].ToString());
                            // Circle takes both width and height from the X span, so Y1 and Y2
                            // only choose its top. X 10 to 50 and Y 0 to 100 at scale 1 give a 40
                            // by 40 circle at top 0.
                            DrawnEllipse.Width = Math.Abs(S4 - S3);
                            DrawnEllipse.Height = Math.Abs(S4 - S3);

                            finalChart.Children.Add(DrawnEllipse);
                        } else if (dt.Rows[i]["ObjectName"].ToString() == "FCircle") {
                            DrawnEllipse = new System.Windows.Shapes.Ellipse();
                            DrawnEllipse.Name = dt.Rows[i]["ObjectName"].ToString() + dt.Rows[i]["ObjectSeq"].ToString();
                            // FCircle is Circle plus a fill in the LineColor brush.
                            DrawnEllipse.Fill = GetChartBrush(dt.Rows[i]["LineColor"].ToString());
                            if (S3 < S4)
                                Canvas.SetLeft(DrawnEllipse, S3);
                            else
                                Canvas.SetLeft(DrawnEllipse, S4);

                            if (S5 < S6)
                                Canvas.SetTop(DrawnEllipse, S5);
                            else
                                Canvas.SetTop(DrawnEllipse, S6);
                            DrawnEllipse.LayoutTransform = new RotateTransform(Convert.ToDouble(dt.Rows[i]["Polygon"]));
                            DrawnEllipse.Stroke = GetChartBrush(dt.Rows[i]["LineColor"].ToString());
                            DrawnEllipse.StrokeThickness = Convert.ToDouble(dt.Rows[i]["LineWidth"].ToString()) * IfTextBlockGreaterThan100;
                            DrawnEllipse.StrokeDashArray = GlobalState.GetDashArray(dt.Rows[i]["LineStyle"].ToString());
                            DrawnEllipse.Width = Math.Abs(S4 - S3);
                            DrawnEllipse.Height = Math.Abs(S4 - S3);

                            finalChart.Children.Add(DrawnEllipse);
                        } else if (dt.Rows[i]["ObjectName"].ToString() == "Oval") {
                            DrawnEllipse = new System.Windows.Shapes.Ellipse();
                            DrawnEllipse.Name = dt.Rows[i]["ObjectName"].ToString() + dt.Rows[i]["ObjectSeq"].ToString();
                            if (S3 < S4)
                                Canvas.SetLeft(DrawnEllipse, S3);
                            else
                                Canvas.SetLeft(DrawnEllipse, S4);

                            if (S5 < S6)
                                Canvas.SetTop(DrawnEllipse, S5);
                            else
                                Canvas.SetTop(DrawnEllipse, S6);
                            DrawnEllipse.LayoutTransform = new RotateTransform(Convert.ToDouble(dt.Rows[i]["Polygon"]));
                            DrawnEllipse.Stroke = GetChartBrush(dt.Rows[i]["LineColor"].ToString());
                            DrawnEllipse.StrokeThickness = Convert.ToDouble(dt.Rows[i]["LineWidth"].ToString()) * IfTextBlockGreaterThan100;
                            DrawnEllipse.StrokeDashArray = GlobalState.GetDashArray(dt.Rows[i]["LineStyle"].ToString());
                            // Oval takes its width from the X span and its height from the Y span,
                            // so the same example gives 40 by 100.
                            DrawnEllipse.Width = Math.Abs(S4 - S3);
                            DrawnEllipse.Height = Math.Abs(S6 - S5);

                            finalChart.Children.Add(DrawnEllipse);
                        } else if (dt.Rows[i]["ObjectName"].ToString() == "FOval") {
                            DrawnEllipse = new System.Windows.Shapes.Ellipse();
                            DrawnEllipse.Name = dt.Rows[i]["ObjectName"].ToString() + dt.Rows[i]["ObjectSeq"].ToString();
                            // FOval is Oval plus a fill in the LineColor brush.
                            DrawnEllipse.Fill = GetChartBrush(dt.Rows[i]["LineColor"].ToString());
                            if (S3 < S4)
                                Canvas.SetLeft(DrawnEllipse, S3);
                            else
                                Canvas.SetLeft(DrawnEllipse, S4);

                            if (S5 < S6)
                                Canvas.SetTop(DrawnEllipse, S5);
                            else
                                Canvas.SetTop(DrawnEllipse, S6);
                            DrawnEllipse.LayoutTransform = new RotateTransform(Convert.ToDouble(dt.Rows[i]["Polygon"]));
                            DrawnEllipse.Stroke = GetChartBrush(dt.Rows[i]["LineColor"].ToString());
                            DrawnEllipse.StrokeThickness = Convert.ToDouble(dt.Rows[i]["LineWidth"].ToString()) * IfTextBlockGreaterThan100;
                            DrawnEllipse.StrokeDashArray = GlobalState.GetDashArray(dt.Rows[i]["LineStyle"].ToString());
                            DrawnEllipse.Width = Math.Abs(S4 - S3);
                            DrawnEllipse.Height = Math.Abs(S6 - S5);

                            finalChart.Children.Add(DrawnEllipse);
                        } else if (dt.Rows[i]["ObjectName"].ToString() == "Poly") {
                            // For Poly the Polygon column instead holds four comma-separated
                            // numbers: the first control point's x and y, then the second's. With
                            // fewer than four parts the indexing throws, and the error reaches the
                            // catch below.
                            string[] pointPolygon = dt.Rows[i]["Polygon"].ToString().Split(','); //pointPolygon
                            double bzpt1X, bzpt2X, bzpt1Y, bzpt2Y;
                            bzpt1X = Convert.ToDouble(pointPolygon[0]) * InnerChartWidth;
                            bzpt2X = Convert.ToDouble(pointPolygon[2]) * InnerChartWidth;
                            bzpt1Y = Convert.ToDouble(pointPolygon[1]) * InnerChartHeight;
                            bzpt2Y = Convert.ToDouble(pointPolygon[3]) * InnerChartHeight;
                            //Poly Bizer Curve
                            DrawnPath = new System.Windows.Shapes.Path();
                            DrawnPath.Name = dt.Rows[i]["ObjectName"].ToString() + dt.Rows[i]["ObjectSeq"].ToString();
                            // Create a PathFigure which is a series of connected line and curve segments.
                            PathFigure myPathFigure = new PathFigure();
                            // Set the starting point of the PathFigure.
                            myPathFigure.StartPoint = new Point(Convert.ToDouble(S3), Convert.ToDouble(S5));

                            // Create a BezierSegment.
                            BezierSegment myBezierSegment = new BezierSegment();
                            // This forms a cubic Bezier from (X1,Y1) to (X2,Y2) that bends toward
                            // the two scaled control points. No rotation is applied to paths.
                            myBezierSegment.Point1 = new Point(bzpt1X, bzpt1Y);
                            myBezierSegment.Point2 = new Point(bzpt2X, bzpt2Y);
                            myBezierSegment.Point3 = new Point(Convert.ToDouble(S4), Convert.ToDouble(S6));

                            // Add the BezierSegment to the PathFigure's Segments collection.
                            myPathFigure.Segments.Add(myBezierSegment);

                            // Create a PathGeometry to contain the figure.
                            PathGeometry myPathGeometry = new PathGeometry();

                            // Add the PathFigure to the PathGeometry's Figures collection.
                            myPathGeometry.Figures.Add(myPathFigure);



                            DrawnPath.Stroke = GetChartBrush(dt.Rows[i]["LineColor"].ToString());
                            DrawnPath.StrokeThickness = Convert.ToDouble(dt.Rows[i]["LineWidth"].ToString()) * IfTextBlockGreaterThan100;
                            DrawnPath.StrokeDashArray = GlobalState.GetDashArray(dt.Rows[i]["LineStyle"].ToString());
                            DrawnPath.Data = myPathGeometry;
                            finalChart.Children.Add(DrawnPath);
                        } else if (dt.Rows[i]["ObjectName"].ToString().StartsWith("Img-")) {
                            // An Img- row sets the canvas background instead of adding a child, so
                            // when several such rows exist the last one wins. The path joins
                            // ChartImageFolder, set in RefreshChart, with ImgName.
                            ImageBrush brc = new ImageBrush();
                            brc.ImageSource =
                                new BitmapImage(
                                    new Uri(ChartImageFolder + dt.Rows[i]["ImgName"].ToString()));
                            finalChart.Background = brc;
                        }

                    }
                }
                // The design canvas goes into aiti before the population canvas. Labels added
                // later therefore render above these shapes.
                aiti.Children.Add(finalChart);
                //
                PlotPopulationFromDesign(InnerChartWidth, InnerChartHeight, dt.Rows[0]["PopulationName"].ToString(), Left, Top, Width, Height, BorderWidth);
            } catch (Exception ex) {
                // The message adds a fixed suffix to the exception text. Anything already added to
                // aiti stays on screen.
                MessageBox.Show(ex.Message + "PlotChartFromDesignChalit()");
            }
        }
        /// <summary>
        /// Plot House Planet!
        /// inputs
        /// Container
        /// Width
        /// Height
        /// PopulationName
        /// </summary> 
        private void PlotPopulationFromDesign(double ScaleOfIX, double ScaleOfIY, string PopulationName, double Left, double Top, double Width, double Height, double BorderWidth) {

            //Plot House
            Canvas canvasPopulationPlotSeprate;

            double ZoomScale;
            try {
                // ChartStyleNo is set to 1 before LoadChartLabels runs and is later copied into
                // ActiveStyleCode.
                ChartStyleNo = 1;
                LoadChartLabels();
                //Plot House
                canvasPopulationPlotSeprate = new Canvas();
                // The label canvas has the same size and placement as the design canvas, so both
                // share one coordinate space.
                canvasPopulationPlotSeprate.Width = Math.Abs(Width);
                canvasPopulationPlotSeprate.Height = Math.Abs(Height);

                Canvas.SetLeft(canvasPopulationPlotSeprate, Left);
                Canvas.SetTop(canvasPopulationPlotSeprate, Top);



                System.Data.DataTable LeoUser = new System.Data.DataTable();
                System.Data.DataRow[] Signs;
                double tempFontsize = 1;

                // ZoomScale is the smaller of the horizontal design scale and the border width
                // divided by DesignChartHeight. It scales the stored planet font sizes used for positioning.
                BorderWidth = BorderWidth / DesignChartHeight;
                ZoomScale = ScaleOfIX;
                if (ScaleOfIX > BorderWidth)
                    ZoomScale = BorderWidth;

                // OriginX and OriginY are built from their own current values, so the result depends
                // on what they held before this call.
                OriginX = DesignOffsetX + OriginX * ScaleOfIX;
                OriginY = DesignOffsetY + OriginY * ScaleOfIY;

                TextBlock PlanetBlock;
                string sqlCmd = "";
                int PosX = 0;
                int PosY = 0;
                double[] Position = null;
                string PlanetText = "";
                // Both position tables are recreated on each call, so entries for houses or
                // planets not drawn stay 0. The planet table is indexed by planet number and the
                // house table by house index 0 to 11.
                PlanetTextPositions = new int[13, 2];
                HouseTextPositions = new int[12, 2];

                // FontScale is the mean of the two scales, for example 1.75 for scales 2 and 1.5.
                double FontScale = (ScaleOfIX + ScaleOfIY) / 2;
                double PlanetFontSize = ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset;
                CurrentFontSize = (int)ChartFonts.TextSize10;
                // These fallback sizes start from TextSize10, or 5 less for variants other than 0
                // and 11. FontSizeOffset is then added and the sum multiplied by FontScale and
                // truncated. A base of 14 with variant 3 and scale 1.75 gives 9 × 1.75 = 15.75,
                // which becomes 15. Rows found below replace these values, and a house without a
                // row keeps the last values set.
                if (ChartVariant != 0 && ChartVariant != 11)
                    CurrentFontSize = (int)(ChartFonts.TextSize10 - 5);
                CurrentFontSize += FontSizeOffset;
                CurrentFontSize = (int)(CurrentFontSize * FontScale);
                PlanetFontSize = (int)(PlanetFontSize * FontScale);

                // Layout rows are limited to LanguageCode 0 and ordered by PopulationNo. The
                // Select calls below keep that order.
                sqlCmd = "Select * from ChartPopMaster where PopulationName like '" + EscapeSql(PopulationName) + "' and LanguageCode=0 order by PopulationNo";
                LeoUser = DBModule.GetDataTable(sqlCmd, "ChartMaster", false);
                // With no layout rows nothing is drawn, and the label canvas is not added to aiti.
                if (LeoUser.Rows.Count > 0) {

                    // LastPlanetNo is the number of bodies scanned per house: 12, 10 or 9, depending on
                    // the mode.
                    if (ChartTypeCode == 81 || GlobalFunction.OptUNP)
                        LastPlanetNo = 12;
                    else if (ChartTypeCode == 82)
                        LastPlanetNo = 10;
                    else
                        LastPlanetNo = 9;

                    // HouseIndex is a class member that is reused here as a plain counter, then
                    // reset by the house loop.
                    for (HouseIndex = 0; HouseIndex < 13; HouseIndex++) {
                        DisplayLabels[HouseIndex] = BaseLabels[HouseIndex]; //default nomenclature 
                    }

                    DisplayLabels[10] = BaseLabels[10]; //For Uranus
                    ActiveStyleCode = ChartStyleNo;

                    // The three passes set ChartTypeCode to 0, 64 and 63 and read layout house
                    // numbers 1 to 12, 13 to 24 and 25 to 36. All their labels go onto the same
                    // canvas. ChartTypeCode is left at 63 after the call, while LastPlanetNo was
                    // fixed from its value before the loop.
                    int HouseOffset = 1;
                    int A;
                    for (A = 0; A < 3; A++) {
                        if (A == 0) {
                            ChartTypeCode = 0;
                            HouseOffset = 1;
                        } else if (A == 1) {
                            ChartTypeCode = 64;
                            HouseOffset = 13;
                        } else if (A == 2) {
                            ChartTypeCode = 63;
                            HouseOffset = 25;
                        }
                        // LoadChartArray runs after ChartTypeCode is set, so each pass loads the placement
                        // data for its own mode.
                        LoadChartArray();

                        //Print the house population starts
                        if (ChartTypeCode == 62) { //Print only the the no of Chart according user choice
                            HouseSign = HouseSequence[1];

                        } else {
                            // The first house takes its sign from PlanetSignCodes[0]. The sign
                            // must be between 1 and 12, because it later indexes NumberLabels and
                            // ColorRampB at sign minus one.
                            HouseSign = PlanetSignCodes[0]; //From Start
                        }

                        // CenterY starts at the same sign as HouseSign, and both advance by one
                        // per house.
                        CenterY = HouseSign;
                        AltCounter = 0; Cursor = 0;
                        RunningSign = HouseSequence[1];
                        for (HouseIndex = 0; HouseIndex < 12; HouseIndex++) {
                            PopulationBase = 0;

                            // Counts how many of planets 1 to LastPlanetNo sit in this house's
                            // sign.
                            for (PlanetNo = 1; PlanetNo <= LastPlanetNo; PlanetNo++) {
                                if (PlanetSignCodes[PlanetNo] == HouseSign)
                                    PopulationBase += 1; // count the population in respective house
                            }
                            // PlanetNo is then reused as the step counter of the row search below.
                            PlanetNo = 0; //Set zero again .Use for position calculation

                            PopulationBase += 1; //For Index position calculation
                            // The search looks for rows with this house number and a Population of
                            // planet count + 1, then + 2, and so on, for up to 15 tries. For the
                            // first house of pass 0 with two planets, it tries Population 3, then
                            // 4, up to 17. If no try matches, Signs is empty and the labels sit at
                            // 0,0 centred.
                            do {
                                Signs = LeoUser.Select("HouseNo=" + (HouseIndex + HouseOffset) + " and Population=" + (PopulationBase + PlanetNo), "PopulationNo ASC");
                                if (Signs.Length != 0) break;
                                PlanetNo++;
                            }
                            while (PlanetNo < 15);
                            //  
                            PlanetText = NumberLabels[HouseSign - 1];
                            // A house with no matching row keeps 0,0 as its position.
                            PosX = 0;
                            PosY = 0;
                            if (Signs.Length > 0) {
                                // Signs[0] is the row for the sign number. Its FontSize divided by
                                // 10 and multiplied by ZoomScale feeds the position calculation:
                                // FontSize 20 with ZoomScale 1.5 gives 3. The font size is
                                // (FontSize + base) × FontScale, which Convert.ToInt32 rounds to
                                // the nearest whole number, with halves going to even.
                                tempFontsize = Convert.ToDouble(Signs[0]["FontSize"]) / 10 * ZoomScale;
                                PlanetFontSize = (Convert.ToInt32(Signs[0]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * FontScale;
                                CurrentFontSize = Convert.ToInt32((Convert.ToInt32(Signs[0]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * FontScale);
                                if (ChartVariant != 0 && ChartVariant != 11)
                                    CurrentFontSize = (int)(CurrentFontSize * 0.8);

                                // CalculatePopulationOffset receives the row's X, Y, Align and
                                // Width together with the text length, origin and scales. Its
                                // first two results are rounded into pixel positions.
                                Position = CalculatePopulationOffset(Convert.ToInt32(Signs[0]["X"]), Convert.ToInt32(Signs[0]["Y"]), Signs[0]["Align"].ToString(), tempFontsize, PlanetText.Length, OriginX, OriginY, ScaleOfIX, ScaleOfIY, Convert.ToDouble(Signs[0]["Width"]));
                                PosX = Convert.ToInt32(Position[0]);
                                PosY = Convert.ToInt32(Position[1]);

                            }
                            HouseTextPositions[HouseIndex, 0] = PosX; //X array
                            HouseTextPositions[HouseIndex, 1] = PosY;

                            PlanetBlock = new TextBlock();


                            // House labels get Uid "tx" plus the house index, while planet labels
                            // get the bare index, so the two kinds can be told apart by Uid. The
                            // sign's colour comes from ColorRampB.
                            PlanetBlock.Uid = "tx" + HouseIndex.ToString();
                            PlanetBlock.Text = NumberLabels[HouseSign - 1].ToString();
                            PlanetBlock.Foreground = new SolidColorBrush(ColorScheme.ColorRampB[HouseSign - 1]);
                            PlanetBlock.FontFamily = ChartFonts.TextFamily25;
                            PlanetBlock.FontSize = CurrentFontSize;
                            // ApplyTextLayout updates the block in place through ref, using the
                            // row's Align, Width, Height and Angle. Without a row the text is
                            // simply centred.
                            if (Signs.Length > 0)
                                ApplyTextLayout(Signs[0]["Align"].ToString(), ScaleOfIX, ScaleOfIY, Convert.ToDouble(Signs[0]["Width"]), Convert.ToDouble(Signs[0]["Height"]), Convert.ToInt32(Signs[0]["Angle"]), ref PlanetBlock);
                            else
                                PlanetBlock.TextAlignment = TextAlignment.Center;

                            Canvas.SetLeft(PlanetBlock, PosX);
                            Canvas.SetTop(PlanetBlock, PosY);
                            canvasPopulationPlotSeprate.Children.Add(PlanetBlock);
                            // AltCounter restarts for each house and picks the layout row for each
                            // planet found.
                            AltCounter = 0;

                            for (PlanetNo = 1; PlanetNo <= LastPlanetNo; PlanetNo++) {

                                // CenterY tracks the same sign as HouseSign in the default order.
                                // Planets are matched against it, not against HouseSign.
                                if (PlanetSignCodes[PlanetNo] == CenterY) {
                                    // The n-th planet of this sign, in planet-number order, uses
                                    // Signs[n]. For example, planets 3 and 7 take rows 1 and 2.
                                    // Position and font size come from that row, but alignment,
                                    // box and angle come from Signs[0] further down.
                                    AltCounter += 1;
                                    PlanetText = DisplayLabels[PlanetNo];
                                    PosX = 0;
                                    PosY = 0;
                                    if (Signs.Length > 0) {
                                        tempFontsize = Convert.ToDouble(Signs[AltCounter]["FontSize"]) / 10 * ZoomScale;
                                        PlanetFontSize = (Convert.ToInt32(Signs[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * FontScale;
                                        CurrentFontSize = Convert.ToInt32((Convert.ToInt32(Signs[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * FontScale);
                                        if (ChartVariant != 0 && ChartVariant != 11)
                                            CurrentFontSize = (int)(CurrentFontSize * 0.8);

                                        Position = CalculatePopulationOffset(Convert.ToInt32(Signs[AltCounter]["X"]), Convert.ToInt32(Signs[AltCounter]["Y"]), Signs[AltCounter]["Align"].ToString(), tempFontsize, PlanetText.Length, OriginX, OriginY, ScaleOfIX, ScaleOfIY, Convert.ToDouble(Signs[AltCounter]["Width"]));
                                        PosX = Convert.ToInt32(Position[0]);
                                        PosY = Convert.ToInt32(Position[1]);
                                    }
                                    PlanetTextPositions[PlanetNo, 0] = PosX; //X array
                                    PlanetTextPositions[PlanetNo, 1] = PosY;

                                    PlanetBlock = new TextBlock();
                                    PlanetBlock.Uid = HouseIndex.ToString();
                                    PlanetBlock.Text = DisplayLabels[PlanetNo];
                                    PlanetBlock.FontFamily = ChartFonts.TextFamily10;
                                    // Planet labels use the unrounded PlanetFontSize and
                                    // TextFamily10, while sign numbers use the whole-number
                                    // CurrentFontSize and TextFamily25.
                                    PlanetBlock.FontSize = PlanetFontSize;

                                    if (Signs.Length > 0) {
                                        ApplyTextLayout(Signs[0]["Align"].ToString(), ScaleOfIX, ScaleOfIY, Convert.ToDouble(Signs[0]["Width"]), Convert.ToDouble(Signs[0]["Height"]), Convert.ToInt32(Signs[0]["Angle"]), ref PlanetBlock);
                                    } else
                                        PlanetBlock.TextAlignment = TextAlignment.Center;
                                    // Each planet gets its colour from ColorRampA by planet
                                    // number.
                                    PlanetBlock.Foreground = new SolidColorBrush(ColorScheme.ColorRampA[PlanetNo]);
                                    Canvas.SetLeft(PlanetBlock, PosX);
                                    Canvas.SetTop(PlanetBlock, PosY);
                                    canvasPopulationPlotSeprate.Children.Add(PlanetBlock);
                                }
                            }
                            // The sign wraps from 12 back to 1. Starting from sign 11, the houses
                            // get 11, 12, 1, 2 and so on.
                            CenterY += 1;
                            if (CenterY > 12)
                                CenterY -= 12;
                            //

                            RunningSign++;
                            if (RunningSign > 12)
                                RunningSign -= 12;
                            //
                            if (ChartTypeCode == 62) { //Print only the the no of Chart according user choice
                                // HouseIndex + 2 is used because HouseSequence[1] was already used
                                // for the first house. Past the end, HouseSign becomes 0.
                                if (HouseIndex + 2 < HouseSequence.Length)
                                    HouseSign = HouseSequence[HouseIndex + 2]; //HouseIndex=0 Second House HouseIndex=1 Third House
                                else
                                    HouseSign = 0;

                            } else { //Start from first House
                                // In the default order the next house takes the sign after the
                                // previous one.
                                HouseSign = CenterY;
                            }

                        }
                    }
                    // The label canvas is added after the design canvas, so labels draw above the
                    // shapes.
                    aiti.Children.Add(canvasPopulationPlotSeprate);
                }

            } catch (Exception ex) {
                // Labels already placed on the unattached canvas are lost when an error occurs
                // before it is added.
                MessageBox.Show(ex.Message + "PlotPopulationForDesignChalit()");
            }
        }
        #region Other Function
        /// <summary>
        /// Rebuilds the chart in a fixed order: clear aiti, choose the colour scheme, resolve the
        /// border, size the inner canvas, then draw.
        /// </summary>
        internal void RefreshChart() {
            try {
                aiti.Background = null;
                // Clearing first keeps a redraw from stacking on top of the previous chart.
                aiti.Children.Clear();
                // ColorScheme supplies the ColorRampA and ColorRampB colours that
                // PlotPopulationFromDesign uses for labels.
                if (UseAltTheme) {
                    ColorScheme = GlobalState.DefaultScheme; //Color

                } else {
                    ColorScheme = GlobalState.FontScheme; //Color
                }

                string sqlStr = "";
                string j = "";
                string backgroundImage = "";

                backgroundImage = GlobalState.GetShannadiBorderType();

                // A solid background fill is applied only for the Rect border type while
                // UseAltTheme is set.
                if (backgroundImage == "Rect") {
                    if (UseAltTheme) {
                        aiti.Background = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor32);
                    }
                }

                sqlStr = "select distinct BorderName from StyleMaster where Style Like '" + EscapeSql(GlobalState.ChartStyleName) + "' and DisplayFlag>=" + GlobalState.MinDisplayFlag;
                // ExecuteScalar gives the first value found. Convert.ToString turns a null result
                // into an empty string, which then selects "None" below.
                BorderName = Convert.ToString(DBModule.GetExecuteScalar(sqlStr, "LeoMaster", true));
                // A ".png" ending marks an image border. The ending is removed from the name and
                // remembered in j.
                if (BorderName.EndsWith(".png")) {
                    BorderName = BorderName.Replace(".png", "");
                    j = ".png";
                }

                // An empty name or the "None" type yields the name "None" with j set, so neither a
                // border image nor SetCaption is used, and the BorderDesign row named "None" is
                // read.
                if (BorderName == "" || backgroundImage == "None") {
                    BorderName = "None";
                    j = ".png";
                }
                else if (backgroundImage == "Circle") {
                    // For example, a stored "Gold.png" with the Circle type becomes "Circle-Gold",
                    // with j set to ".png".
                    BorderName = "Circle-" + BorderName;
                }

                int loop;
                // Removes every child of aith whose exact runtime type is not Canvas. Decrementing
                // loop revisits the same index, because each removal shifts the later children
                // down.
                for (loop = 0; loop < aith.Children.Count; loop++) {

                    if (aith.Children[loop].GetType() != typeof(Canvas)) {
                        aith.Children.RemoveAt(loop);
                        loop--;
                    }
                }
                


                aith.Background = null;
                aitg.Background = null;

                // Black styles use the BWChart folder, and any other style the colour folder.
                if (ChartStyleName.StartsWith("Black"))
                    ChartImageFolder = GlobalState.InstallFolder + "\\Database\\Images\\Charts\\BWChart\\ChartImage\\";
                else
                    ChartImageFolder = GlobalState.InstallFolder + "\\Database\\Images\\Charts\\ChartImage\\";

                // Only names that ended in ".png" load a border image, taken from the BWChart
                // folder for Black styles.
                if (j != "") {
                    if (BorderName != "None") {
                        string BorderImagePath = GlobalState.InstallFolder + "\\Database\\Images\\Charts\\ChartsBorder\\" + BorderName + ".png";
                        if (ChartStyleName.StartsWith("Black"))
                            BorderImagePath = GlobalState.InstallFolder + "\\Database\\Images\\Charts\\BWChart\\ChartsBorder\\" + BorderName + ".png";
                        aiti.Children.Clear();

                        ImageBrush brush = new ImageBrush();
                        // BitmapImage is given an absolute file Uri. A missing file raises an
                        // exception that ends in the catch below.
                        brush.ImageSource = new BitmapImage(new Uri(BorderImagePath));

                        aitg.Background = brush;
                    }
                } else {
                    // Names without the ".png" ending go to SetCaption instead of loading an
                    // image.
                    SetCaption(BorderName);
                }


                sqlStr = "Select * from BorderDesign where BorderName like '" + EscapeSql(BorderName) + "'";
                DataTable BorderDesignTable = DBModule.GetDataTable(sqlStr, "ChartMaster", false);
                double BorderWidth, BorderHeight;
                double InnerChartWidth = 1, InnerChartHeight = 1;

                // Only the first BorderDesign row is used. If no row matches, indexing it throws
                // and the catch reports the error.
                BorderWidth = Convert.ToDouble(BorderDesignTable.Rows[0]["BorderW"]);
                BorderHeight = Convert.ToDouble(BorderDesignTable.Rows[0]["BorderH"]);

                // These factors map border units to the design size. DesignWidth 600 over BorderW
                // 300 gives 2.
                InnerChartWidth = DesignWidth / BorderWidth;
                InnerChartHeight = DesignHeight / BorderHeight;

                aitg.Width = DesignWidth;
                aitg.Height = DesignHeight;


                // PlotPopulationFromDesign adds these offsets to OriginX and OriginY, so they must
                // be set before it runs.
                DesignOffsetX = 0;
                DesignOffsetY = 0;
                // The inner area scales with the border, so InnerW 250 at factor 2 gives 500.
                InnerWidth = Convert.ToDouble(BorderDesignTable.Rows[0]["InnerW"]) * InnerChartWidth;
                InnerHeight = Convert.ToDouble(BorderDesignTable.Rows[0]["InnerH"]) * InnerChartHeight;



                // aiti is placed inside the border at the scaled InnerX and InnerY. InnerX 25 at
                // factor 2 gives a left edge of 50.
                Canvas.SetTop(aiti, Convert.ToDouble(BorderDesignTable.Rows[0]["InnerY"]) * InnerChartHeight);
                Canvas.SetLeft(aiti, Convert.ToDouble(BorderDesignTable.Rows[0]["InnerX"]) * InnerChartWidth);
                aiti.Width = InnerWidth;
                aiti.Height = InnerHeight;
                // InnerScale uses BorderScale over BorderH rather than the design-size factor.
                // InnerH 200 with BorderScale 1 and BorderH 400 gives 0.5.
                double InnerScale = Convert.ToDouble(BorderDesignTable.Rows[0]["InnerH"]) * (BorderScale / BorderHeight);
                PlotChart2(InnerWidth, InnerHeight, InnerScale);

            } catch (Exception ex) {
                // An error leaves the canvases in whatever state they reached before it.
                MessageBox.Show(ex.Message + "ShannadiChakra()");
            }
        }
        #endregion
    }


}
