/*
 * Builds the visual frame of a WPF chart: it places and sizes an inner drawing canvas, taken from
 * GetCanvas(), inside an outer plot canvas, then adds a border rectangle, optional grid lines, two
 * axis lines and text labels. The Draw methods mostly follow one sequence: measure label text to
 * choose margins, store them in the shared axisStart, rightAxisEnd and axisHeight fields, size the
 * inner canvas from the plot canvas, then send data coordinates through ScreenToData for every
 * line and label. Grid and axis lines go onto the inner canvas, while most labels go onto the plot
 * canvas with X positions shifted by axisStart. The shared line field must hold a fresh Line
 * before ApplyPrimaryLineStyle or ApplyGridLineStyle styles it. The plot canvas and positive step
 * sizes must be set before any Draw call.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

/// <summary>
/// Class for drawing axes, grids and labels of all kinds of plots
/// </summary>
public sealed partial class ChartAxisRenderer : PlotMapper
{
    //**********Fields
    private string title;
    /// <summary>
    /// The X and Y axis titles start as placeholder text from the constructor and reach the screen
    /// only through DrawBasicAxes, which copies them into its title labels.
    /// </summary>
    private string xAxisTitle;
    private string yAxisTitle;
    /// <summary>
    /// Outer canvas given by SetPlotCanvas; its Width and Height bound the inner canvas from
    /// GetCanvas(), and most text labels are added to it directly. It must be set before any Draw
    /// method runs, since each one reads its size and adds children to it.
    /// </summary>
    private Canvas plotCanvas;
    /// <summary>
    /// Until SetLineStyle is called this holds the enum's zero value; both Apply methods read it to
    /// choose one dash pattern for grid and axis lines alike.
    /// </summary>
    private LineStyle lineStyle;
    /// <summary>
    /// Recomputed by each Draw method, mostly from measured label widths; besides placing the inner
    /// canvas, it offsets X label positions and the left margin of the main title.
    /// </summary>
    private double axisStart;                                  //Axis start position
    /// <summary>
    /// Right margin subtracted from the plot width; the scale, bar and tick-label variants also use
    /// it as the inner canvas's left position. Each Draw call overwrites it.
    /// </summary>
    private double rightAxisEnd;                               //right end of X axis
    private TextBlock titleBlock;
    /// <summary>
    /// Both grid flags gate only the interior lines; the frame rectangle and the two axis lines are
    /// drawn whatever the flags hold.
    /// </summary>
    private bool showHorizontalGrid = true;                    //Whether to draw horizontal grid lines
    private bool showVerticalGrid = true;                      //Whether to draw vertical grid lines
    /// <summary>
    /// ApplyPrimaryLineStyle paints grid lines with lineBrush, and the frame rectangle uses it in
    /// every Draw method but DrawBasicAxes; ApplyGridLineStyle paints the axis lines with
    /// gridBrush.
    /// </summary>
    private Brush lineBrush = Brushes.LightGray;               //Color of grid lines and frame
    private Brush gridBrush = Brushes.LightGray;               //Color of axis lines
    /// <summary>
    /// The two label brushes are applied by every Draw method except DrawBasicAxes, whose labels
    /// keep the TextBlock default foreground.
    /// </summary>
    private Brush labelBrush = Brushes.LightGray;              //Color of Y axis labels
    private Brush categoryLabelBrush = Brushes.LightGray;      //Color of X axis labels
    /// <summary>
    /// Must stay positive: every X loop adds it to a double counter, so zero or a negative value
    /// would never reach GetMaxX(). With the default 1 and an X range of 0 to 5, DrawBasicAxes puts
    /// vertical grid lines at 1, 2, 3 and 4 and labels at 0 through 5.
    /// </summary>
    private double stepSize = 1;                               //Interval of X labels and vertical grid lines
    /// <summary>
    /// Same rule for the Y loops: with the default 0.5 and a Y range of 0 to 2, horizontal grid
    /// lines fall at 0.5, 1 and 1.5 and Y labels at 0, 0.5, 1, 1.5 and 2.
    /// </summary>
    private double tickStep = 0.5;                             //Interval of Y labels and horizontal grid lines
    /// <summary>
    /// Shared between calls: the font variants set it to 50 plus the font size and
    /// DrawRadialChartAxes sets it to 20, while DrawBasicAxes, DrawCategoryAxesWithFonts,
    /// DrawFormattedAxes and DrawPolarChartAxes read whatever an earlier call left, 90 if nothing
    /// changed it.
    /// </summary>
    private double axisHeight = 90;                            //Axis height
    /// <summary>
    /// Every grid and axis line is created into this field so the two Apply methods, which take no
    /// arguments, can style it; assign the new Line first, then call Apply, then set coordinates
    /// and add it to a canvas.
    /// </summary>
    private Line line = new Line();                            //Line for all graphs

    //**********Constructor
    public ChartAxisRenderer()
    {
        // Placeholder titles keep the title labels non-empty until the Set methods replace them; a
        // non-empty main title is also what lets the scale variants set the title margin.
        title = "Title";     //Default title
        xAxisTitle = "X Axis";    //Default x
        yAxisTitle = "Y Axis";    //Default y
    }

    //**********Methods
    /// <summary>
    /// Get the main title
    /// </summary>
    /// <returns>the Main title</returns>
    public string GetTitle()
    {
        return title;
    }
    /// <summary>
    /// Set the main title
    /// </summary>
    /// <param name="title">The main Title</param>
    public void SetTitle(string title)
    {
        // Read at draw time and not written to any label here, so a new title appears only after
        // the next Draw call; an empty title makes the scale and tick-label variants skip setting
        // the title margin.
        this.title = title;
    }
    /// <summary>
    /// Set the title block
    /// </summary>
    /// <param name="tb">Title block</param>
    public void SetTitleBlock(TextBlock tb)
    {
        titleBlock = tb;
    }

    /// <summary>
    /// Get the x axis title
    /// </summary>
    /// <returns>The xaxis title</returns>
    public string GetXAxisTitle()
    {
        return xAxisTitle;
    }
    /// <summary>
    /// Set the x axis title
    /// </summary>
    /// <param name="x">The x axis title</param>
    public void SetXAxisTitle(string x)
    {
        // Only DrawBasicAxes copies this into its X title label; the other Draw methods at most
        // change that label's font and size.
        this.xAxisTitle = x;
    }

    /// <summary>
    /// Get the y axis title
    /// </summary>
    /// <returns>The yaxis title</returns>
    public string GetYAxisTitle()
    {
        return yAxisTitle;
    }
    /// <summary>
    /// Set the Y axis title
    /// </summary>
    /// <param name="y">The y axis title</param>
    public void SetYAxisTitle(string y)
    {
        // Like the X title, read only by DrawBasicAxes.
        this.yAxisTitle = y;
    }

    /// <summary>
    /// Get the line style
    /// </summary>
    /// <returns>The line style</returns>
    public LineStyle GetLineStyle()
    {
        return lineStyle;
    }
    /// <summary>
    /// Set the line style
    /// </summary>
    /// <param name="lineStyle">The line style</param>
    public void SetLineStyle(LineStyle lineStyle)
    {
        // Applied through both ApplyPrimaryLineStyle and ApplyGridLineStyle, so grid lines and
        // axis lines share one dash pattern; the frame rectangle and the coloured data lines stay
        // solid.
        this.lineStyle = lineStyle;
    }

    /// <summary>
    /// Get the step size of the X axis
    /// </summary>
    /// <returns>The step size</returns>
    public double GetStepSize()
    {
        return stepSize;
    }
    /// <summary>
    /// Set the step size of the X axis
    /// </summary>
    /// <param name="stepSize">The step size</param>
    public void SetStepSize(double stepSize)
    {
        // Must be positive, since the X loops add it repeatedly to reach GetMaxX(). In the
        // category variants it also decides which entries of the title array are read.
        this.stepSize = stepSize;
    }

    /// <summary>
    /// Get the tick step of the Y axis
    /// </summary>
    /// <returns>The tick step</returns>
    public double GetTickStep()
    {
        return tickStep;
    }
    /// <summary>
    /// Set the tick step of the Y axis
    /// </summary>
    /// <param name="tickStep">The tick step</param>
    public void SetTickStep(double tickStep)
    {
        // Must be positive for the same reason on the Y side; in DrawTickLabelAxes it also walks
        // the row titles, so a step of 2 from 0 shows titles 0, 2, 4 and so on.
        this.tickStep = tickStep;
    }

    /// <summary>
    /// Get the line brush
    /// </summary>
    /// <returns>The brush for grid lines</returns>
    public Brush GetLineBrush()
    {
        return lineBrush;
    }
    /// <summary>
    /// Set the line brush
    /// </summary>
    /// <param name="lineBrush">The brush for grid lines</param>
    public void SetLineBrush(Brush lineBrush)
    {
        // Read at draw time, so a change shows only on the next Draw call.
        this.lineBrush = lineBrush;
    }

    /// <summary>
    /// Get the grid brush
    /// </summary>
    /// <returns>The brush for axis lines</returns>
    public Brush GetGridBrush()
    {
        return gridBrush;
    }
    /// <summary>
    /// Set the grid brush
    /// </summary>
    /// <param name="gridBrush">The brush for axis lines</param>
    public void SetGridBrush(Brush gridBrush)
    {
        // Used only by ApplyGridLineStyle, which styles the two axis lines each Draw method adds
        // after the grid.
        this.gridBrush = gridBrush;
    }

    /// <summary>
    /// Get the label brush
    /// </summary>
    /// <returns>The brush for Y axis labels</returns>
    public Brush GetLabelBrush()
    {
        return labelBrush;
    }
    /// <summary>
    /// Set the label brush
    /// </summary>
    /// <param name="labelBrush">The brush for Y axis labels</param>
    public void SetLabelBrush(Brush labelBrush)
    {
        // Foreground for the numeric Y labels, and for the row titles in DrawTickLabelAxes.
        this.labelBrush = labelBrush;
    }

    /// <summary>
    /// Get the category label brush
    /// </summary>
    /// <returns>The brush for X axis labels</returns>
    public Brush GetCategoryLabelBrush()
    {
        return categoryLabelBrush;
    }
    /// <summary>
    /// Set the category label brush
    /// </summary>
    /// <param name="categoryLabelBrush">The brush for X axis labels</param>
    public void SetCategoryLabelBrush(Brush categoryLabelBrush)
    {
        // Foreground for X labels, including category titles; in the radial and polar methods it
        // colours the numbers along the horizontal centre line.
        this.categoryLabelBrush = categoryLabelBrush;
    }

    /// <summary>
    /// Get the canvas
    /// </summary>
    /// <returns>The canvas</returns>
    public Canvas GetPlotCanvas()
    {
        return plotCanvas;
    }
    /// <summary>
    /// Set the canvas
    /// </summary>
    /// <param name="canvas">The canvas for the plot</param>
    public void SetPlotCanvas(Canvas canvas)
    {
        // Assign before any Draw call. WPF leaves Width and Height as NaN unless set, and the
        // inner canvas size is computed from them, so the plot canvas needs explicit dimensions.
        this.plotCanvas = canvas;
    }

    /// <summary>
    /// Get the horizontal grid status
    /// </summary>
    /// <returns>Whether to draw horizontal grid lines</returns>
    public bool GetShowHorizontalGrid()
    {
        return showHorizontalGrid;
    }
    /// <summary>
    /// Set the horizontal grid status
    /// </summary>
    /// <param name="showHorizontalGrid">Whether to draw or not</param>
    public void SetShowHorizontalGrid(bool showHorizontalGrid)
    {
        this.showHorizontalGrid = showHorizontalGrid;
    }

    /// <summary>
    /// Get the vertical grid status
    /// </summary>
    /// <returns>Whether to draw vertical grid lines</returns>
    public bool GetShowVerticalGrid()
    {
        return showVerticalGrid;
    }
    /// <summary>
    /// Set the vertical grid status
    /// </summary>
    /// <param name="showVerticalGrid">Whether to draw or not</param>
    public void SetShowVerticalGrid(bool showVerticalGrid)
    {
        this.showVerticalGrid = showVerticalGrid;
    }

    /// <summary>
    /// Set main title, X title and Y title, and draw the axis
    /// </summary>
    /// <param name="mainTitleLabel">The text block for main title</param>
    /// <param name="xTitleLabel">The text block containing X title</param>
    /// <param name="yTitleLabel">The text block containing Y title</param>
    public void DrawBasicAxes(TextBlock mainTitleLabel, TextBlock xTitleLabel, TextBlock yTitleLabel)
    {
        // Numeric chart in the default font: the left margin fits the widest Y label, the right
        // margin half the largest X value's text, the bottom margin comes from the axisHeight
        // field, and the three title texts are copied from the fields. Nothing is cleared first,
        // so each call adds another set of children to both canvases.
        double i; Point p = new Point();

        double maxWordLength = 0.0;

        //Calculate the width taken by the maximum number in the axis
        TextBlock txt = new TextBlock(); txt.Text = GetMaxX().ToString();
        // Measuring against infinite space returns the text's natural size before any layout pass;
        // DesiredSize is only meaningful after Measure.
        txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
        Size size = txt.DesiredSize;
        // Half the width of the largest X value leaves room for its centred label past the axis
        // end, plus 2; if that text measures 24 wide, the right margin becomes 14.
        rightAxisEnd = size.Width / 2 + 2;

        // Measures each Y label to find the widest; with Y from 0 to 2 in steps of 0.5 the texts
        // 0, 0.5, 1, 1.5 and 2 are compared. If GetMinY() exceeds GetMaxY() the loop never runs
        // and size keeps the X measurement.
        for (i = GetMinY(); i <= GetMaxY(); i += GetTickStep())
        {
            p = ScreenToData(new Point(GetMinX(), i));
            txt = new TextBlock(); txt.Text = i.ToString();
            txt.TextAlignment = TextAlignment.Right;
            txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            size = txt.DesiredSize;
            if (maxWordLength < size.Width) maxWordLength = size.Width;
        }

        //Set the Axis
        axisStart = maxWordLength + 5;

        // Canvas.SetLeft and SetBottom place the inner canvas within its parent canvas, leaving
        // axisStart on the left for Y labels and axisHeight below for X labels.
        Canvas.SetLeft(GetCanvas(), axisStart);
        Canvas.SetBottom(GetCanvas(), axisHeight);

        // Math.Abs keeps the width non-negative when the margins exceed the plot: a 600-wide plot
        // with axisStart 35 and rightAxisEnd 14 gives 551, while a 40-wide plot gives 9 rather
        // than -9.
        GetCanvas().Width = Math.Abs(GetPlotCanvas().Width - axisStart - rightAxisEnd);
        // size is the last Y label measured, so half its height is reserved at the top; a 400-high
        // plot with axisHeight 90 and a 16-high label yields 302.
        GetCanvas().Height = Math.Abs(GetPlotCanvas().Height - axisHeight - size.Height / 2);

        //Draw a Rectangle
        Rectangle r = new Rectangle(); r.Stroke = Brushes.Black;
        // The frame matches the inner canvas exactly and is stroked black here regardless of
        // lineBrush.
        r.Width = GetCanvas().Width; r.Height = GetCanvas().Height;
        GetCanvas().Children.Add(r);

        //Draw vertical grid lines
        if (GetShowVerticalGrid())
        {
            // Starting one step above GetMinX() and stopping before GetMaxX() skips the two outer
            // positions, which the Y axis and the frame already cover.
            for (i = GetMinX() + GetStepSize(); i < GetMaxX(); i += GetStepSize())
            {
                line = new Line();
                // Must come after the assignment above, because ApplyPrimaryLineStyle styles
                // whatever the line field currently holds.
                ApplyPrimaryLineStyle();
                // Both ends of a grid line are data points sent through ScreenToData, whose result
                // is used directly as inner-canvas coordinates, so the line spans the whole Y
                // range at x = i.
                line.X1 = ScreenToData(new Point(i, GetMinY())).X;
                line.Y1 = ScreenToData(new Point(i, GetMinY())).Y;
                line.X2 = ScreenToData(new Point(i, GetMaxY())).X;
                line.Y2 = ScreenToData(new Point(i, GetMaxY())).Y;
                GetCanvas().Children.Add(line);
            }
        }

        //Draw horizontal grid lines
        if (GetShowHorizontalGrid())
        {
            // Same exclusion on the Y side: only interior ticks get a horizontal line.
            for (i = GetMinY() + GetTickStep(); i < GetMaxY(); i += GetTickStep())
            {
                line = new Line();
                ApplyPrimaryLineStyle();
                line.X1 = ScreenToData(new Point(GetMinX(), i)).X;
                line.Y1 = ScreenToData(new Point(GetMinX(), i)).Y;
                line.X2 = ScreenToData(new Point(GetMaxX(), i)).X;
                line.Y2 = ScreenToData(new Point(GetMaxX(), i)).Y;
                GetCanvas().Children.Add(line);
            }
        }

        //Draw axis
        line = new Line();
        // Axis lines use ApplyGridLineStyle, so they take gridBrush while keeping the grid's dash
        // pattern.
        ApplyGridLineStyle();
        // The Y axis runs along x = GetMinX() from the bottom to the top of the data range.
        line.X1 = ScreenToData(new Point(GetMinX(), GetMinY())).X;
        line.Y1 = ScreenToData(new Point(GetMinX(), GetMinY())).Y;
        line.X2 = ScreenToData(new Point(GetMinX(), GetMaxY())).X;
        line.Y2 = ScreenToData(new Point(GetMinX(), GetMaxY())).Y;
        GetCanvas().Children.Add(line);

        line = new Line();
        ApplyGridLineStyle();
        // The X axis runs along y = GetMinY(), so both axes meet at the lower-left data corner.
        line.X1 = ScreenToData(new Point(GetMinX(), GetMinY())).X;
        line.Y1 = ScreenToData(new Point(GetMinX(), GetMinY())).Y;
        line.X2 = ScreenToData(new Point(GetMaxX(), GetMinY())).X;
        line.Y2 = ScreenToData(new Point(GetMaxX(), GetMinY())).Y;
        GetCanvas().Children.Add(line);

        //Write numbers on the axis
        for (i = GetMinX(); i <= GetMaxX(); i += stepSize)
        {
            // X labels include both ends of the range, unlike the grid loop, so 0 to 5 with step 1
            // gives six numbers.
            p = ScreenToData(new Point(i, GetMinY()));
            txt = new TextBlock();
            txt.Text = i.ToString();
            txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            size = txt.DesiredSize;
            GetPlotCanvas().Children.Add(txt);
            // Labels live on the plot canvas, so axisStart shifts the inner x into plot
            // coordinates; subtracting half the measured width centres the text on its tick.
            Canvas.SetLeft(txt, axisStart + p.X - size.Width / 2);
            // The label top sits half its height plus 2 below the axis point; a 16-high label
            // starts 10 below it.
            Canvas.SetTop(txt, p.Y + 2 + size.Height / 2);
        }
        for (i = GetMinY(); i <= GetMaxY(); i += GetTickStep())
        {
            p = ScreenToData(new Point(GetMinX(), i));
            txt = new TextBlock();
            txt.Text = i.ToString();
            txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            size = txt.DesiredSize;
            GetPlotCanvas().Children.Add(txt);
            // SetRight fixes each label's right edge at the inner width plus 10 from the plot
            // canvas's right side, so numbers of different lengths line up at their right ends.
            Canvas.SetRight(txt, GetCanvas().Width + 10);
            // The tick's inner y is used unchanged as the label's top edge.
            Canvas.SetTop(txt, p.Y);
        }

        // Title texts come from the fields at draw time, so Set calls made after this method need
        // another Draw call to show.
        mainTitleLabel.Text = GetTitle();
        xTitleLabel.Text = GetXAxisTitle();
        yTitleLabel.Text = GetYAxisTitle();

        // Both title margins start at axisStart + 2, indenting the titles by the same left margin
        // the inner canvas received.
        xTitleLabel.Margin = new Thickness(axisStart + 2, 2, 2, 2);
        mainTitleLabel.Margin = new Thickness(axisStart + 2, 2, 2, 2);
    }

    /// <summary>
    /// Category chart with vertical text: X positions index thedatatitle and only every
    /// GetGridStep()-th category is labelled, turned a quarter turn; numeric Y labels use
    /// axisfontname at datafontsize. Margins grow with datafontsize, and this call leaves its
    /// axisHeight in the field for later calls.
    /// </summary>
    public void DrawLabeledAxesWithFonts(TextBlock mainTitleLabel, TextBlock xTitleLabel, TextBlock yTitleLabel,
            string[] thedatatitle, FontFamily datafont, int datafontsize, FontFamily axisfontname)
    {
        double i; Point p = new Point();

        double maxWordLength = 0.0;

        //Calculate the width taken by the maximum number in the axis
        TextBlock txt = new TextBlock(); txt.Text = GetMaxX().ToString();
        txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
        Size size = txt.DesiredSize;
        rightAxisEnd = size.Width / 2 + 2;

        for (i = GetMinY(); i <= GetMaxY(); i += GetTickStep())
        {
            p = ScreenToData(new Point(GetMinX(), i));
            txt = new TextBlock();
            txt.FontFamily = datafont;
            txt.FontSize = datafontsize;
            txt.Text = i.ToString();
            txt.TextAlignment = TextAlignment.Right;
            txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            size = txt.DesiredSize;
            if (maxWordLength < size.Width) maxWordLength = size.Width;
        }

        //Calculate axisStart before setting axis area
        axisStart = maxWordLength + datafontsize + 5;
        // With a widest Y label of 30 and datafontsize 12, axisStart becomes 30 + 12 + 5 = 47 and
        // axisHeight 62.
        axisHeight = 50 + datafontsize;
        //Set the Axis

        Canvas.SetLeft(GetCanvas(), axisStart);
        Canvas.SetBottom(GetCanvas(), axisHeight);

        GetCanvas().Width = Math.Abs(GetPlotCanvas().Width - axisStart - rightAxisEnd);
        GetCanvas().Height = Math.Abs(GetPlotCanvas().Height - axisHeight - size.Height / 2);

        //Draw a Rectangle
        Rectangle r = new Rectangle(); r.Stroke = lineBrush;
        // Here the frame takes lineBrush, the same brush as the grid.
        r.Width = GetCanvas().Width; r.Height = GetCanvas().Height;
        GetCanvas().Children.Add(r);

        //Draw vertical grid lines
        if (GetShowVerticalGrid())
        {
            for (i = GetMinX() + GetStepSize(); i < GetMaxX(); i += GetStepSize())
            {
                line = new Line();
                ApplyPrimaryLineStyle();
                line.X1 = ScreenToData(new Point(i, GetMinY())).X;
                line.Y1 = ScreenToData(new Point(i, GetMinY())).Y;
                line.X2 = ScreenToData(new Point(i, GetMaxY())).X;
                line.Y2 = ScreenToData(new Point(i, GetMaxY())).Y;
                GetCanvas().Children.Add(line);
            }
        }

        //Draw horizontal grid lines
        if (GetShowHorizontalGrid())
        {
            for (i = GetMinY() + GetTickStep(); i < GetMaxY(); i += GetTickStep())
            {
                line = new Line();
                ApplyPrimaryLineStyle();
                line.X1 = ScreenToData(new Point(GetMinX(), i)).X;
                line.Y1 = ScreenToData(new Point(GetMinX(), i)).Y;
                line.X2 = ScreenToData(new Point(GetMaxX(), i)).X;
                line.Y2 = ScreenToData(new Point(GetMaxX(), i)).Y;
                GetCanvas().Children.Add(line);
            }
        }

        //Draw axis
        line = new Line();
        ApplyGridLineStyle();
        line.X1 = ScreenToData(new Point(GetMinX(), GetMinY())).X;
        line.Y1 = ScreenToData(new Point(GetMinX(), GetMinY())).Y;
        line.X2 = ScreenToData(new Point(GetMinX(), GetMaxY())).X;
        line.Y2 = ScreenToData(new Point(GetMinX(), GetMaxY())).Y;
        GetCanvas().Children.Add(line);

        //drawing x axis
        line = new Line();
        ApplyGridLineStyle();
        line.X1 = ScreenToData(new Point(GetMinX(), GetMinY())).X;
        line.Y1 = ScreenToData(new Point(GetMinX(), GetMinY())).Y;
        line.X2 = ScreenToData(new Point(GetMaxX(), GetMinY())).X;
        line.Y2 = ScreenToData(new Point(GetMaxX(), GetMinY())).Y;
        GetCanvas().Children.Add(line);

        //Write labels on the axis
        for (i = GetMinX(); i < GetMaxX(); i += stepSize)
        {
            // Only categories whose index is a multiple of GetGridStep() are labelled: with step 1
            // and grid step 3, labels appear at 0, 3, 6 and so on. The test uses the
            // floating-point remainder, so a zero grid step yields NaN and no labels at all.
            if (i % GetGridStep() == 0)
            {
                // Adding 0.5 centres the label in its category slot: category 4 is placed at x =
                // 4.5.
                p = ScreenToData(new Point(i + 0.5, GetMinY()));
                txt = new TextBlock();
                txt.FontFamily = datafont;
                txt.FontSize = datafontsize;
                txt.Foreground = categoryLabelBrush;
                // (int)i truncates the counter to an array index, so thedatatitle needs an entry
                // for every labelled index below GetMaxX(), or this throws
                // IndexOutOfRangeException.
                txt.Text = thedatatitle[(int)i];
                // A LayoutTransform takes part in measuring, so DesiredSize below is the rotated
                // box: its width is the text's line height and its height the text's length.
                txt.LayoutTransform = new RotateTransform(-90);
                txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                size = txt.DesiredSize;
                GetPlotCanvas().Children.Add(txt);
                // Centres the rotated label on the slot's x, shifted into plot coordinates by
                // axisStart.
                Canvas.SetLeft(txt, axisStart + p.X - size.Width / 2);
                // Anchored 15 above the plot canvas bottom rather than to the axis point, so
                // longer titles extend upward toward the axis.
                Canvas.SetBottom(txt, 15);
            }
        }
        // These Y labels start 10 from the plot canvas's left edge, so they line up at their left
        // ends rather than their right ends as in DrawBasicAxes.
        for (i = GetMinY(); i <= GetMaxY(); i += GetTickStep())
        {
            p = ScreenToData(new Point(GetMinX(), i));
            txt = new TextBlock();
            txt.Text = i.ToString();
            txt.FontFamily = axisfontname;
            txt.FontSize = datafontsize;
            txt.Foreground = labelBrush;
            txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            size = txt.DesiredSize;
            GetPlotCanvas().Children.Add(txt);
            Canvas.SetLeft(txt, 10);
            Canvas.SetTop(txt, p.Y);
        }
    }

    /// <summary>
    /// Same layout as DrawLabeledAxesWithFonts, but the category titles take their own
    /// labelfontsize, are centred on the category's own x rather than the slot centre, and are
    /// anchored 10 above the bottom.
    /// </summary>
    public void DrawRotatedCategoryAxes(TextBlock mainTitleLabel, TextBlock xTitleLabel, TextBlock yTitleLabel,
            string[] thedatatitle, FontFamily datafont, int datafontsize, int labelfontsize, FontFamily axisfontname)
    {
        double i; Point p = new Point();

        double maxWordLength = 0.0;

        //Calculate the width taken by the maximum number in the axis
        TextBlock txt = new TextBlock(); txt.Text = GetMaxX().ToString();
        txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
        Size size = txt.DesiredSize;
        rightAxisEnd = size.Width / 2 + 2;

        for (i = GetMinY(); i <= GetMaxY(); i += GetTickStep())
        {
            p = ScreenToData(new Point(GetMinX(), i));
            txt = new TextBlock();
            txt.FontFamily = datafont;
            txt.FontSize = datafontsize;
            txt.Text = i.ToString();
            txt.TextAlignment = TextAlignment.Right;
            txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            size = txt.DesiredSize;
            if (maxWordLength < size.Width) maxWordLength = size.Width;
        }

        //Calculate axisStart before setting axis area
        axisStart = maxWordLength + datafontsize + 5;
        // Margins depend on datafontsize only; labelfontsize plays no part in sizing the inner
        // canvas.
        axisHeight = 50 + datafontsize;
        //Set the Axis

        Canvas.SetLeft(GetCanvas(), axisStart);
        Canvas.SetBottom(GetCanvas(), axisHeight);

        GetCanvas().Width = Math.Abs(GetPlotCanvas().Width - axisStart - rightAxisEnd);
        GetCanvas().Height = Math.Abs(GetPlotCanvas().Height - axisHeight - size.Height / 2);

        //Draw a Rectangle
        Rectangle r = new Rectangle(); r.Stroke = lineBrush;
        r.Width = GetCanvas().Width; r.Height = GetCanvas().Height;
        GetCanvas().Children.Add(r);

        //Draw vertical grid lines
        if (GetShowVerticalGrid())
        {
            for (i = GetMinX() + GetStepSize(); i < GetMaxX(); i += GetStepSize())
            {
                line = new Line();
                ApplyPrimaryLineStyle();
                line.X1 = ScreenToData(new Point(i, GetMinY())).X;
                line.Y1 = ScreenToData(new Point(i, GetMinY())).Y;
                line.X2 = ScreenToData(new Point(i, GetMaxY())).X;
                line.Y2 = ScreenToData(new Point(i, GetMaxY())).Y;
                GetCanvas().Children.Add(line);
            }
        }

        //Draw horizontal grid lines
        if (GetShowHorizontalGrid())
        {
            for (i = GetMinY() + GetTickStep(); i < GetMaxY(); i += GetTickStep())
            {
                line = new Line();
                ApplyPrimaryLineStyle();
                line.X1 = ScreenToData(new Point(GetMinX(), i)).X;
                line.Y1 = ScreenToData(new Point(GetMinX(), i)).Y;
                line.X2 = ScreenToData(new Point(GetMaxX(), i)).X;
                line.Y2 = ScreenToData(new Point(GetMaxX(), i)).Y;
                GetCanvas().Children.Add(line);
            }
        }

        //Draw axis
        line = new Line();
        ApplyGridLineStyle();
        line.X1 = ScreenToData(new Point(GetMinX(), GetMinY())).X;
        line.Y1 = ScreenToData(new Point(GetMinX(), GetMinY())).Y;
        line.X2 = ScreenToData(new Point(GetMinX(), GetMaxY())).X;
        line.Y2 = ScreenToData(new Point(GetMinX(), GetMaxY())).Y;
        GetCanvas().Children.Add(line);

        //drawing x axis
        line = new Line();
        ApplyGridLineStyle();
        line.X1 = ScreenToData(new Point(GetMinX(), GetMinY())).X;
        line.Y1 = ScreenToData(new Point(GetMinX(), GetMinY())).Y;
        line.X2 = ScreenToData(new Point(GetMaxX(), GetMinY())).X;
        line.Y2 = ScreenToData(new Point(GetMaxX(), GetMinY())).Y;
        GetCanvas().Children.Add(line);

        //Write labels on the axis
        for (i = GetMinX(); i < GetMaxX(); i += stepSize)
        {
            if (i % GetGridStep() == 0)
            {
                // p.Y is not read afterwards, since SetBottom decides the height. With no 0.5
                // added, category 4 is centred at x = 4.
                p = ScreenToData(new Point(i, GetMinY() - 10));
                txt = new TextBlock();
                txt.FontFamily = datafont;
                // labelfontsize sizes the category titles, while datafontsize still drives the
                // margins and the Y labels.
                txt.FontSize = labelfontsize;
                txt.Foreground = categoryLabelBrush;
                txt.Text = thedatatitle[(int)i];
                txt.LayoutTransform = new RotateTransform(-90);
                txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                size = txt.DesiredSize;
                GetPlotCanvas().Children.Add(txt);
                Canvas.SetLeft(txt, axisStart + p.X - size.Width / 2);
                Canvas.SetBottom(txt, 10);
            }
        }
        for (i = GetMinY(); i <= GetMaxY(); i += GetTickStep())
        {
            p = ScreenToData(new Point(GetMinX(), i));
            txt = new TextBlock();
            txt.Text = i.ToString();
            txt.FontFamily = axisfontname;
            txt.FontSize = datafontsize;
            txt.Foreground = labelBrush;
            txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            size = txt.DesiredSize;
            GetPlotCanvas().Children.Add(txt);
            Canvas.SetLeft(txt, 10);
            Canvas.SetTop(txt, p.Y);
        }
    }

    /// <summary>
    /// Variant whose category titles are turned by the caller's angle in degrees; WPF rotates
    /// clockwise for positive values, so -90 matches the other rotated variants and 0 leaves text
    /// horizontal.
    /// </summary>
    public void DrawAngledCategoryAxes(TextBlock mainTitleLabel, TextBlock xTitleLabel, TextBlock yTitleLabel,
            string[] thedatatitle, FontFamily datafont, int datafontsize, int labelfontsize, FontFamily axisfontname, int angle)
    {
        double i; Point p = new Point();

        double maxWordLength = 0.0;

        //Calculate the width taken by the maximum number in the axis
        TextBlock txt = new TextBlock(); txt.Text = GetMaxX().ToString();
        txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
        Size size = txt.DesiredSize;
        rightAxisEnd = size.Width / 2 + 2;

        for (i = GetMinY(); i <= GetMaxY(); i += GetTickStep())
        {
            p = ScreenToData(new Point(GetMinX(), i));
            txt = new TextBlock();
            txt.FontFamily = datafont;
            txt.FontSize = datafontsize;
            txt.Text = i.ToString();
            txt.TextAlignment = TextAlignment.Right;
            txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            size = txt.DesiredSize;
            if (maxWordLength < size.Width) maxWordLength = size.Width;
        }

        //Calculate axisStart before setting axis area
        axisStart = maxWordLength + datafontsize + 5;
        // Margins are computed exactly as in DrawRotatedCategoryAxes; the angle does not affect
        // them.
        axisHeight = 50 + datafontsize;
        Canvas.SetLeft(GetCanvas(), axisStart);
        Canvas.SetBottom(GetCanvas(), axisHeight);

        GetCanvas().Width = Math.Abs(GetPlotCanvas().Width - axisStart - rightAxisEnd);
        GetCanvas().Height = Math.Abs(GetPlotCanvas().Height - axisHeight - size.Height / 2);

        //Draw a Rectangle
        Rectangle r = new Rectangle(); r.Stroke = lineBrush;
        r.Width = GetCanvas().Width; r.Height = GetCanvas().Height;
        GetCanvas().Children.Add(r);

        //Draw vertical grid lines
        if (GetShowVerticalGrid())
        {
            for (i = GetMinX() + GetStepSize(); i < GetMaxX(); i += GetStepSize())
            {
                line = new Line();
                ApplyPrimaryLineStyle();
                line.X1 = ScreenToData(new Point(i, GetMinY())).X;
                line.Y1 = ScreenToData(new Point(i, GetMinY())).Y;
                line.X2 = ScreenToData(new Point(i, GetMaxY())).X;
                line.Y2 = ScreenToData(new Point(i, GetMaxY())).Y;
                GetCanvas().Children.Add(line);
            }
        }

        //Draw horizontal grid lines
        if (GetShowHorizontalGrid())
        {
            for (i = GetMinY() + GetTickStep(); i < GetMaxY(); i += GetTickStep())
            {
                line = new Line();
                ApplyPrimaryLineStyle();
                line.X1 = ScreenToData(new Point(GetMinX(), i)).X;
                line.Y1 = ScreenToData(new Point(GetMinX(), i)).Y;
                line.X2 = ScreenToData(new Point(GetMaxX(), i)).X;
                line.Y2 = ScreenToData(new Point(GetMaxX(), i)).Y;
                GetCanvas().Children.Add(line);
            }
        }

        //Draw axis
        line = new Line();
        ApplyGridLineStyle();
        line.X1 = ScreenToData(new Point(GetMinX(), GetMinY())).X;
        line.Y1 = ScreenToData(new Point(GetMinX(), GetMinY())).Y;
        line.X2 = ScreenToData(new Point(GetMinX(), GetMaxY())).X;
        line.Y2 = ScreenToData(new Point(GetMinX(), GetMaxY())).Y;
        GetCanvas().Children.Add(line);

        //drawing x axis
        line = new Line();
        ApplyGridLineStyle();
        line.X1 = ScreenToData(new Point(GetMinX(), GetMinY())).X;
        line.Y1 = ScreenToData(new Point(GetMinX(), GetMinY())).Y;
        line.X2 = ScreenToData(new Point(GetMaxX(), GetMinY())).X;
        line.Y2 = ScreenToData(new Point(GetMaxX(), GetMinY())).Y;
        GetCanvas().Children.Add(line);

        //Write labels on the axis
        for (i = GetMinX(); i < GetMaxX(); i += stepSize)
        {
            if (i % GetGridStep() == 0)
            {
                // Slot centre again: category 2 lands at x = 2.5.
                p = ScreenToData(new Point(i + 0.5, GetMinY()));
                txt = new TextBlock();
                txt.FontFamily = datafont;
                txt.FontSize = labelfontsize;
                txt.Foreground = categoryLabelBrush;
                txt.Text = thedatatitle[(int)i];
                // Measure reports the rotated bounding box, so for 45 degrees size.Width grows
                // with text length and the centring below uses that wider box.
                txt.LayoutTransform = new RotateTransform(angle);
                txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                size = txt.DesiredSize;
                GetPlotCanvas().Children.Add(txt);
                Canvas.SetLeft(txt, axisStart + p.X - size.Width / 2);
                // Bottom-anchored 10 above the plot canvas edge, whatever the angle.
                Canvas.SetBottom(txt, 10);
            }
        }
        for (i = GetMinY(); i <= GetMaxY(); i += GetTickStep())
        {
            p = ScreenToData(new Point(GetMinX(), i));
            txt = new TextBlock();
            txt.Text = i.ToString();
            txt.FontFamily = axisfontname;
            txt.FontSize = datafontsize;
            txt.Foreground = labelBrush;
            txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            size = txt.DesiredSize;
            GetPlotCanvas().Children.Add(txt);
            Canvas.SetLeft(txt, 10);
            Canvas.SetTop(txt, p.Y);
        }
    }

    /// <summary>
    /// Horizontal category titles under every slot, with no grid-step filter, and one fontsize for
    /// titles, numbers and the main title. axisHeight is read, not set, so the bottom margin
    /// depends on earlier calls.
    /// </summary>
    public void DrawCategoryAxesWithFonts(TextBlock mainTitleLabel, TextBlock xTitleLabel, TextBlock yTitleLabel,
            string[] thedatatitle, int fontsize, FontFamily datafont, FontFamily axisfontname)
    {
        double i; Point p = new Point();

        double maxWordLength = 0.0;

        //Calculate the width taken by the maximum number in the axis
        TextBlock txt = new TextBlock(); txt.Text = GetMaxX().ToString();
        txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
        Size size = txt.DesiredSize;
        rightAxisEnd = size.Width / 2 + 2;

        for (i = GetMinY(); i <= GetMaxY(); i += GetTickStep())
        {
            p = ScreenToData(new Point(GetMinX(), i));
            txt = new TextBlock();
            txt.FontFamily = datafont;
            txt.FontSize = fontsize;
            txt.Text = i.ToString();
            txt.TextAlignment = TextAlignment.Right;
            txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            size = txt.DesiredSize;
            if (maxWordLength < size.Width) maxWordLength = size.Width;
        }

        //Calculate axisStart before setting axis area
        axisStart = maxWordLength + 15;
        // axisStart is the widest Y label plus a fixed 15, independent of font size: a 30-wide
        // label gives 45.
        Canvas.SetLeft(GetCanvas(), axisStart);
        Canvas.SetBottom(GetCanvas(), axisHeight);

        GetCanvas().Width = Math.Abs(GetPlotCanvas().Width - axisStart - rightAxisEnd);
        GetCanvas().Height = Math.Abs(GetPlotCanvas().Height - axisHeight - size.Height / 2);

        //Draw a Rectangle
        Rectangle r = new Rectangle(); r.Stroke = lineBrush;
        r.Width = GetCanvas().Width; r.Height = GetCanvas().Height;
        GetCanvas().Children.Add(r);

        //Draw vertical grid lines
        if (GetShowVerticalGrid())
        {
            for (i = GetMinX() + GetStepSize(); i < GetMaxX(); i += GetStepSize())
            {
                line = new Line();
                ApplyPrimaryLineStyle();
                line.X1 = ScreenToData(new Point(i, GetMinY())).X;
                line.Y1 = ScreenToData(new Point(i, GetMinY())).Y;
                line.X2 = ScreenToData(new Point(i, GetMaxY())).X;
                line.Y2 = ScreenToData(new Point(i, GetMaxY())).Y;
                GetCanvas().Children.Add(line);
            }
        }

        //Draw horizontal grid lines
        if (GetShowHorizontalGrid())
        {
            for (i = GetMinY() + GetTickStep(); i < GetMaxY(); i += GetTickStep())
            {
                line = new Line();
                ApplyPrimaryLineStyle();
                line.X1 = ScreenToData(new Point(GetMinX(), i)).X;
                line.Y1 = ScreenToData(new Point(GetMinX(), i)).Y;
                line.X2 = ScreenToData(new Point(GetMaxX(), i)).X;
                line.Y2 = ScreenToData(new Point(GetMaxX(), i)).Y;
                GetCanvas().Children.Add(line);
            }
        }

        //Draw axis
        line = new Line();
        ApplyGridLineStyle();
        line.X1 = ScreenToData(new Point(GetMinX(), GetMinY())).X;
        line.Y1 = ScreenToData(new Point(GetMinX(), GetMinY())).Y;
        line.X2 = ScreenToData(new Point(GetMinX(), GetMaxY())).X;
        line.Y2 = ScreenToData(new Point(GetMinX(), GetMaxY())).Y;
        GetCanvas().Children.Add(line);

        //drawing x axis
        line = new Line();
        ApplyGridLineStyle();
        line.X1 = ScreenToData(new Point(GetMinX(), GetMinY())).X;
        line.Y1 = ScreenToData(new Point(GetMinX(), GetMinY())).Y;
        line.X2 = ScreenToData(new Point(GetMaxX(), GetMinY())).X;
        line.Y2 = ScreenToData(new Point(GetMaxX(), GetMinY())).Y;
        GetCanvas().Children.Add(line);

        //Write labels on the axis
        for (i = GetMinX(); i < GetMaxX(); i += stepSize)
        {
            // Slot centre: category 0 is centred at x = 0.5, and the placement below moves it 5
            // further right.
            p = ScreenToData(new Point(i + 0.5, GetMinY()));
            txt = new TextBlock();
            txt.FontFamily = datafont;
            txt.FontSize = fontsize;
            txt.Foreground = categoryLabelBrush;
            // Every index from GetMinX() up to below GetMaxX() is read, so with X from 0 to 7 and
            // step 1 thedatatitle needs at least 7 entries.
            txt.Text = thedatatitle[(int)i];
            txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            size = txt.DesiredSize;
            GetPlotCanvas().Children.Add(txt);
            Canvas.SetLeft(txt, axisStart + p.X + 5 - size.Width / 2);
            // Horizontal text anchored 10 above the plot canvas bottom.
            Canvas.SetBottom(txt, 10);
        }
        for (i = GetMinY(); i <= GetMaxY(); i += GetTickStep())
        {
            p = ScreenToData(new Point(GetMinX(), i));
            txt = new TextBlock();
            txt.Text = i.ToString();
            txt.FontFamily = axisfontname;
            txt.FontSize = fontsize;
            txt.Foreground = labelBrush;
            txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            size = txt.DesiredSize;
            GetPlotCanvas().Children.Add(txt);
            Canvas.SetLeft(txt, 10);
            Canvas.SetTop(txt, p.Y);
        }

        // Only the main title is set here; its font size follows fontsize.
        mainTitleLabel.Text = GetTitle();
        mainTitleLabel.FontSize = fontsize;
    }

    /// <summary>
    /// Chart whose margins come from the width of the reference text "100" instead of the Y labels:
    /// the inner canvas starts rightAxisEnd from the left and fills the rest of the width, Y labels
    /// are right-aligned and raised 5, and the title labels get the given font and size.
    /// </summary>
    public void DrawScaleAxes(TextBlock mainTitleLabel, TextBlock xTitleLabel, TextBlock yTitleLabel,
            string[] thedatatitle, int fontsize, FontFamily font)
    {
        double i; Point p = new Point();

        double maxWordLength = 0.0;

        //Calculate the width taken by a reference number
        TextBlock txt = new TextBlock(); txt.Text = "100";
        // The reference text is measured in the default font; if it comes out 20 wide,
        // rightAxisEnd is 30 and axisStart 25.
        txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
        Size size = txt.DesiredSize;
        rightAxisEnd = size.Width / 2 + 20;
        maxWordLength = size.Width;

        // Each pass overwrites size; after the loop it holds the last Y label's measurement, which
        // is what the height below subtracts.
        for (i = GetMinY(); i <= GetMaxY(); i += GetTickStep())
        {
            p = ScreenToData(new Point(GetMinX(), i));
            txt = new TextBlock();
            txt.FontFamily = font;
            txt.FontSize = fontsize;
            txt.Text = i.ToString();
            txt.TextAlignment = TextAlignment.Right;
            txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            size = txt.DesiredSize;
        }

        //Calculate axisStart before setting axis area
        axisStart = maxWordLength + 5;
        // rightAxisEnd serves as the inner canvas's left offset here, and no Bottom is assigned,
        // so any Bottom set on the inner canvas by an earlier call stays in force.
        Canvas.SetLeft(GetCanvas(), rightAxisEnd);

        // Width is the plot width minus rightAxisEnd: 600 - 30 = 570.
        GetCanvas().Width = Math.Abs(GetPlotCanvas().Width - rightAxisEnd);
        // The whole height of the last Y label is reserved: a 400-high plot and a 16-high label
        // give 384.
        GetCanvas().Height = Math.Abs(GetPlotCanvas().Height - size.Height);

        //Draw a Rectangle
        Rectangle r = new Rectangle(); r.Stroke = lineBrush;
        r.Width = GetCanvas().Width; r.Height = GetCanvas().Height;
        GetCanvas().Children.Add(r);

        //Draw vertical grid lines
        if (GetShowVerticalGrid())
        {
            for (i = GetMinX() + GetStepSize(); i < GetMaxX(); i += GetStepSize())
            {
                line = new Line();
                ApplyPrimaryLineStyle();
                line.X1 = ScreenToData(new Point(i, GetMinY())).X;
                line.Y1 = ScreenToData(new Point(i, GetMinY())).Y;
                line.X2 = ScreenToData(new Point(i, GetMaxY())).X;
                line.Y2 = ScreenToData(new Point(i, GetMaxY())).Y;
                GetCanvas().Children.Add(line);
            }
        }

        //Draw horizontal grid lines
        if (GetShowHorizontalGrid())
        {
            for (i = GetMinY() + GetTickStep(); i < GetMaxY(); i += GetTickStep())
            {
                line = new Line();
                ApplyPrimaryLineStyle();
                line.X1 = ScreenToData(new Point(GetMinX(), i)).X;
                line.Y1 = ScreenToData(new Point(GetMinX(), i)).Y;
                line.X2 = ScreenToData(new Point(GetMaxX(), i)).X;
                line.Y2 = ScreenToData(new Point(GetMaxX(), i)).Y;
                GetCanvas().Children.Add(line);
            }
        }

        //Draw axis
        line = new Line();
        ApplyGridLineStyle();
        line.X1 = ScreenToData(new Point(GetMinX(), GetMinY())).X;
        line.Y1 = ScreenToData(new Point(GetMinX(), GetMinY())).Y;
        line.X2 = ScreenToData(new Point(GetMinX(), GetMaxY())).X;
        line.Y2 = ScreenToData(new Point(GetMinX(), GetMaxY())).Y;
        GetCanvas().Children.Add(line);

        //drawing x axis
        line = new Line();
        ApplyGridLineStyle();
        line.X1 = ScreenToData(new Point(GetMinX(), GetMinY())).X;
        line.Y1 = ScreenToData(new Point(GetMinX(), GetMinY())).Y;
        line.X2 = ScreenToData(new Point(GetMaxX(), GetMinY())).X;
        line.Y2 = ScreenToData(new Point(GetMaxX(), GetMinY())).Y;
        GetCanvas().Children.Add(line);

        //Write labels on the axis
        for (i = GetMinX(); i < GetMaxX(); i += stepSize)
        {
            // Category titles sit at the slot centre, x = i + 0.5, on the X axis line.
            p = ScreenToData(new Point(i + 0.5, GetMinY()));
            txt = new TextBlock();
            txt.FontFamily = font;
            txt.FontSize = fontsize;
            txt.Foreground = categoryLabelBrush;
            txt.Text = thedatatitle[(int)i];
            txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            size = txt.DesiredSize;
            GetPlotCanvas().Children.Add(txt);
            // The horizontal offset adds axisStart, the reference-text margin, plus 5, then
            // subtracts half the label width to centre it.
            Canvas.SetLeft(txt, axisStart + p.X + 5 - size.Width / 2);
            // The top is 5 below the axis point, so the text starts just beneath the X axis.
            Canvas.SetTop(txt, p.Y + 5);
        }
        for (i = GetMinY(); i <= GetMaxY(); i += GetTickStep())
        {
            p = ScreenToData(new Point(GetMinX(), i));
            txt = new TextBlock();
            txt.Text = i.ToString();
            txt.FontFamily = font;
            txt.FontSize = fontsize;
            txt.Foreground = labelBrush;
            txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            size = txt.DesiredSize;
            GetPlotCanvas().Children.Add(txt);
            // Right-aligned like DrawBasicAxes; the top is then raised 5 above the tick so a label
            // about 10 high sits across its grid line.
            Canvas.SetRight(txt, GetCanvas().Width + 10);
            Canvas.SetTop(txt, p.Y - 5);
        }

        mainTitleLabel.Text = GetTitle();
        mainTitleLabel.FontSize = fontsize;
        // Only font family and size of the X and Y title labels change; their text stays as the
        // caller set it.
        xTitleLabel.FontFamily = font;
        xTitleLabel.FontSize = fontsize;
        yTitleLabel.FontFamily = font;
        yTitleLabel.FontSize = fontsize;

        // An empty title leaves the margin untouched, so the label keeps whatever margin it had.
        if (mainTitleLabel.Text.Length > 0)
            mainTitleLabel.Margin = new Thickness(axisStart + 2, 2, 2, 2);
    }

    /// <summary>
    /// Same as DrawScaleAxes but the fixed gaps scale: the right margin uses 24 * scale and the
    /// left margin 5 * scale, so scale 1 gives a right margin 4 wider than DrawScaleAxes.
    /// </summary>
    public void DrawOffsetScaleAxes(TextBlock mainTitleLabel, TextBlock xTitleLabel, TextBlock yTitleLabel,
            string[] thedatatitle, int fontsize, FontFamily font, double scale, double secondaryScale)
    {
        double i; Point p = new Point();

        double maxWordLength = 0.0;

        //Calculate the width taken by a reference number
        TextBlock txt = new TextBlock(); txt.Text = "100";
        txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
        Size size = txt.DesiredSize;
        // With "100" measuring 20 and scale 1.5, rightAxisEnd is 10 + 36 = 46.
        rightAxisEnd = size.Width / 2 + 24 * scale;
        maxWordLength = size.Width;

        for (i = GetMinY(); i <= GetMaxY(); i += GetTickStep())
        {
            p = ScreenToData(new Point(GetMinX(), i));
            txt = new TextBlock();
            txt.FontFamily = font;
            txt.FontSize = fontsize;
            txt.Text = i.ToString();
            txt.TextAlignment = TextAlignment.Right;
            txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            size = txt.DesiredSize;
        }

        //Calculate axisStart before setting axis area
        axisStart = maxWordLength + 5 * scale;
        // For the same numbers axisStart is 20 + 7.5 = 27.5; the inner canvas still starts at
        // rightAxisEnd.
        Canvas.SetLeft(GetCanvas(), rightAxisEnd);

        GetCanvas().Width = Math.Abs(GetPlotCanvas().Width - rightAxisEnd);
        GetCanvas().Height = Math.Abs(GetPlotCanvas().Height - size.Height);

        //Draw a Rectangle
        Rectangle r = new Rectangle(); r.Stroke = lineBrush;
        r.Width = GetCanvas().Width; r.Height = GetCanvas().Height;
        GetCanvas().Children.Add(r);

        //Draw vertical grid lines
        if (GetShowVerticalGrid())
        {
            for (i = GetMinX() + GetStepSize(); i < GetMaxX(); i += GetStepSize())
            {
                line = new Line();
                ApplyPrimaryLineStyle();
                line.X1 = ScreenToData(new Point(i, GetMinY())).X;
                line.Y1 = ScreenToData(new Point(i, GetMinY())).Y;
                line.X2 = ScreenToData(new Point(i, GetMaxY())).X;
                line.Y2 = ScreenToData(new Point(i, GetMaxY())).Y;
                GetCanvas().Children.Add(line);
            }
        }

        //Draw horizontal grid lines
        if (GetShowHorizontalGrid())
        {
            for (i = GetMinY() + GetTickStep(); i < GetMaxY(); i += GetTickStep())
            {
                line = new Line();
                ApplyPrimaryLineStyle();
                line.X1 = ScreenToData(new Point(GetMinX(), i)).X;
                line.Y1 = ScreenToData(new Point(GetMinX(), i)).Y;
                line.X2 = ScreenToData(new Point(GetMaxX(), i)).X;
                line.Y2 = ScreenToData(new Point(GetMaxX(), i)).Y;
                GetCanvas().Children.Add(line);
            }
        }

        //Draw axis
        line = new Line();
        ApplyGridLineStyle();
        line.X1 = ScreenToData(new Point(GetMinX(), GetMinY())).X;
        line.Y1 = ScreenToData(new Point(GetMinX(), GetMinY())).Y;
        line.X2 = ScreenToData(new Point(GetMinX(), GetMaxY())).X;
        line.Y2 = ScreenToData(new Point(GetMinX(), GetMaxY())).Y;
        GetCanvas().Children.Add(line);

        //drawing x axis
        line = new Line();
        ApplyGridLineStyle();
        line.X1 = ScreenToData(new Point(GetMinX(), GetMinY())).X;
        line.Y1 = ScreenToData(new Point(GetMinX(), GetMinY())).Y;
        line.X2 = ScreenToData(new Point(GetMaxX(), GetMinY())).X;
        line.Y2 = ScreenToData(new Point(GetMaxX(), GetMinY())).Y;
        GetCanvas().Children.Add(line);

        //Write labels on the axis
        for (i = GetMinX(); i < GetMaxX(); i += stepSize)
        {
            p = ScreenToData(new Point(i + 0.5, GetMinY()));
            txt = new TextBlock();
            txt.FontFamily = font;
            txt.FontSize = fontsize;
            txt.Foreground = categoryLabelBrush;
            txt.Text = thedatatitle[(int)i];
            txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            size = txt.DesiredSize;
            GetPlotCanvas().Children.Add(txt);
            Canvas.SetLeft(txt, axisStart + p.X + 5 - size.Width / 2);
            Canvas.SetTop(txt, p.Y + 5);
        }
        for (i = GetMinY(); i <= GetMaxY(); i += GetTickStep())
        {
            p = ScreenToData(new Point(GetMinX(), i));
            txt = new TextBlock();
            txt.Text = i.ToString();
            txt.FontFamily = font;
            txt.FontSize = fontsize;
            txt.Foreground = labelBrush;
            txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            size = txt.DesiredSize;
            GetPlotCanvas().Children.Add(txt);
            Canvas.SetRight(txt, GetCanvas().Width + 10);
            Canvas.SetTop(txt, p.Y - 5);
        }

        mainTitleLabel.Text = GetTitle();
        mainTitleLabel.FontSize = fontsize;
        xTitleLabel.FontFamily = font;
        xTitleLabel.FontSize = fontsize;
        yTitleLabel.FontFamily = font;
        yTitleLabel.FontSize = fontsize;

        if (mainTitleLabel.Text.Length > 0)
            mainTitleLabel.Margin = new Thickness(axisStart + 2, 2, 2, 2);
    }

    /// <summary>
    /// DrawScaleAxes with category titles turned a quarter turn and separate axisfontname and
    /// axisfontsize for the numeric Y labels; the main title's margin is not changed here.
    /// </summary>
    public void DrawRotatedScaleAxes(TextBlock mainTitleLabel, TextBlock xTitleLabel, TextBlock yTitleLabel,
            string[] thedatatitle, int fontsize, FontFamily font, FontFamily axisfontname, int axisfontsize)
    {
        double i; Point p = new Point();

        double maxWordLength = 0.0;

        //Calculate the width taken by a reference number
        TextBlock txt = new TextBlock(); txt.Text = "100";
        txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
        Size size = txt.DesiredSize;
        rightAxisEnd = size.Width / 2 + 20;
        maxWordLength = size.Width;

        for (i = GetMinY(); i <= GetMaxY(); i += GetTickStep())
        {
            p = ScreenToData(new Point(GetMinX(), i));
            txt = new TextBlock();
            txt.FontFamily = font;
            txt.FontSize = fontsize;
            txt.Text = i.ToString();
            txt.TextAlignment = TextAlignment.Right;
            txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            size = txt.DesiredSize;
        }

        //Calculate axisStart before setting axis area
        axisStart = maxWordLength + 5;
        Canvas.SetLeft(GetCanvas(), rightAxisEnd);

        GetCanvas().Width = Math.Abs(GetPlotCanvas().Width - rightAxisEnd);
        GetCanvas().Height = Math.Abs(GetPlotCanvas().Height - size.Height);

        //Draw a Rectangle
        Rectangle r = new Rectangle(); r.Stroke = lineBrush;
        r.Width = GetCanvas().Width; r.Height = GetCanvas().Height;
        GetCanvas().Children.Add(r);

        //Draw vertical grid lines
        if (GetShowVerticalGrid())
        {
            for (i = GetMinX() + GetStepSize(); i < GetMaxX(); i += GetStepSize())
            {
                line = new Line();
                ApplyPrimaryLineStyle();
                line.X1 = ScreenToData(new Point(i, GetMinY())).X;
                line.Y1 = ScreenToData(new Point(i, GetMinY())).Y;
                line.X2 = ScreenToData(new Point(i, GetMaxY())).X;
                line.Y2 = ScreenToData(new Point(i, GetMaxY())).Y;
                GetCanvas().Children.Add(line);
            }
        }

        //Draw horizontal grid lines
        if (GetShowHorizontalGrid())
        {
            for (i = GetMinY() + GetTickStep(); i < GetMaxY(); i += GetTickStep())
            {
                line = new Line();
                ApplyPrimaryLineStyle();
                line.X1 = ScreenToData(new Point(GetMinX(), i)).X;
                line.Y1 = ScreenToData(new Point(GetMinX(), i)).Y;
                line.X2 = ScreenToData(new Point(GetMaxX(), i)).X;
                line.Y2 = ScreenToData(new Point(GetMaxX(), i)).Y;
                GetCanvas().Children.Add(line);
            }
        }

        //Draw axis
        line = new Line();
        ApplyGridLineStyle();
        line.X1 = ScreenToData(new Point(GetMinX(), GetMinY())).X;
        line.Y1 = ScreenToData(new Point(GetMinX(), GetMinY())).Y;
        line.X2 = ScreenToData(new Point(GetMinX(), GetMaxY())).X;
        line.Y2 = ScreenToData(new Point(GetMinX(), GetMaxY())).Y;
        GetCanvas().Children.Add(line);

        //drawing x axis
        line = new Line();
        ApplyGridLineStyle();
        line.X1 = ScreenToData(new Point(GetMinX(), GetMinY())).X;
        line.Y1 = ScreenToData(new Point(GetMinX(), GetMinY())).Y;
        line.X2 = ScreenToData(new Point(GetMaxX(), GetMinY())).X;
        line.Y2 = ScreenToData(new Point(GetMaxX(), GetMinY())).Y;
        GetCanvas().Children.Add(line);

        //Write labels on the axis
        for (i = GetMinX(); i < GetMaxX(); i += stepSize)
        {
            p = ScreenToData(new Point(i + 0.5, GetMinY()));
            txt = new TextBlock();
            txt.FontFamily = font;
            txt.FontSize = fontsize;
            txt.Foreground = categoryLabelBrush;
            txt.Text = thedatatitle[(int)i];
            // Rotated before measuring, so size.Width used for centring is the line height, not
            // the text length.
            txt.LayoutTransform = new RotateTransform(-90);
            txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            size = txt.DesiredSize;
            GetPlotCanvas().Children.Add(txt);
            Canvas.SetLeft(txt, axisStart + p.X + 5 - size.Width / 2);
            Canvas.SetTop(txt, p.Y + 5);
        }
        for (i = GetMinY(); i <= GetMaxY(); i += GetTickStep())
        {
            p = ScreenToData(new Point(GetMinX(), i));
            txt = new TextBlock();
            txt.Text = i.ToString();
            // The numeric Y labels use the axis font pair while the category titles above use font
            // and fontsize.
            txt.FontFamily = axisfontname;
            txt.FontSize = axisfontsize;
            txt.Foreground = labelBrush;
            txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            size = txt.DesiredSize;
            GetPlotCanvas().Children.Add(txt);
            Canvas.SetRight(txt, GetCanvas().Width + 10);
            Canvas.SetTop(txt, p.Y - 5);
        }

        mainTitleLabel.Text = GetTitle();
        mainTitleLabel.FontSize = fontsize;
        xTitleLabel.FontFamily = font;
        xTitleLabel.FontSize = fontsize;
        yTitleLabel.FontFamily = font;
        yTitleLabel.FontSize = fontsize;
    }

    /// <summary>
    /// Variant of DrawRotatedScaleAxes with scale applied to both margins; its category titles are
    /// horizontal and set in the axis font pair, like the Y labels.
    /// </summary>
    public void DrawOffsetRotatedScaleAxes(TextBlock mainTitleLabel, TextBlock xTitleLabel, TextBlock yTitleLabel,
            string[] thedatatitle, int fontsize, FontFamily font, FontFamily axisfontname, int axisfontsize, double scale)
    {
        double i; Point p = new Point();

        double maxWordLength = 0.0;

        //Calculate the width taken by a reference number
        TextBlock txt = new TextBlock(); txt.Text = "100";
        txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
        Size size = txt.DesiredSize;
        // 20 * scale replaces the fixed 20: scale 2 with a 20-wide reference gives 10 + 40 = 50.
        rightAxisEnd = size.Width / 2 + 20 * scale;
        maxWordLength = size.Width;

        for (i = GetMinY(); i <= GetMaxY(); i += GetTickStep())
        {
            p = ScreenToData(new Point(GetMinX(), i));
            txt = new TextBlock();
            txt.FontFamily = font;
            txt.FontSize = fontsize;
            txt.Text = i.ToString();
            txt.TextAlignment = TextAlignment.Right;
            txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            size = txt.DesiredSize;
        }

        //Calculate axisStart before setting axis area
        axisStart = maxWordLength + 5 * scale;
        Canvas.SetLeft(GetCanvas(), rightAxisEnd);

        GetCanvas().Width = Math.Abs(GetPlotCanvas().Width - rightAxisEnd);
        GetCanvas().Height = Math.Abs(GetPlotCanvas().Height - size.Height);

        //Draw a Rectangle
        Rectangle r = new Rectangle(); r.Stroke = lineBrush;
        r.Width = GetCanvas().Width; r.Height = GetCanvas().Height;
        GetCanvas().Children.Add(r);

        //Draw vertical grid lines
        if (GetShowVerticalGrid())
        {
            for (i = GetMinX() + GetStepSize(); i < GetMaxX(); i += GetStepSize())
            {
                line = new Line();
                ApplyPrimaryLineStyle();
                line.X1 = ScreenToData(new Point(i, GetMinY())).X;
                line.Y1 = ScreenToData(new Point(i, GetMinY())).Y;
                line.X2 = ScreenToData(new Point(i, GetMaxY())).X;
                line.Y2 = ScreenToData(new Point(i, GetMaxY())).Y;
                GetCanvas().Children.Add(line);
            }
        }

        //Draw horizontal grid lines
        if (GetShowHorizontalGrid())
        {
            for (i = GetMinY() + GetTickStep(); i < GetMaxY(); i += GetTickStep())
            {
                line = new Line();
                ApplyPrimaryLineStyle();
                line.X1 = ScreenToData(new Point(GetMinX(), i)).X;
                line.Y1 = ScreenToData(new Point(GetMinX(), i)).Y;
                line.X2 = ScreenToData(new Point(GetMaxX(), i)).X;
                line.Y2 = ScreenToData(new Point(GetMaxX(), i)).Y;
                GetCanvas().Children.Add(line);
            }
        }

        //Draw axis
        line = new Line();
        ApplyGridLineStyle();
        line.X1 = ScreenToData(new Point(GetMinX(), GetMinY())).X;
        line.Y1 = ScreenToData(new Point(GetMinX(), GetMinY())).Y;
        line.X2 = ScreenToData(new Point(GetMinX(), GetMaxY())).X;
        line.Y2 = ScreenToData(new Point(GetMinX(), GetMaxY())).Y;
        GetCanvas().Children.Add(line);

        //drawing x axis
        line = new Line();
        ApplyGridLineStyle();
        line.X1 = ScreenToData(new Point(GetMinX(), GetMinY())).X;
        line.Y1 = ScreenToData(new Point(GetMinX(), GetMinY())).Y;
        line.X2 = ScreenToData(new Point(GetMaxX(), GetMinY())).X;
        line.Y2 = ScreenToData(new Point(GetMaxX(), GetMinY())).Y;
        GetCanvas().Children.Add(line);

        //Write labels on the axis
        for (i = GetMinX(); i < GetMaxX(); i += stepSize)
        {
            p = ScreenToData(new Point(i + 0.5, GetMinY()));
            txt = new TextBlock();
            // Category titles use axisfontname and axisfontsize here, not font and fontsize.
            txt.FontFamily = axisfontname;
            txt.FontSize = axisfontsize;
            txt.Foreground = categoryLabelBrush;
            txt.Text = thedatatitle[(int)i];
            txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            size = txt.DesiredSize;
            GetPlotCanvas().Children.Add(txt);
            Canvas.SetLeft(txt, axisStart + p.X + 5 - size.Width / 2);
            Canvas.SetTop(txt, p.Y + 5);
        }
        for (i = GetMinY(); i <= GetMaxY(); i += GetTickStep())
        {
            p = ScreenToData(new Point(GetMinX(), i));
            txt = new TextBlock();
            txt.Text = i.ToString();
            txt.FontFamily = axisfontname;
            txt.FontSize = axisfontsize;
            txt.Foreground = labelBrush;
            txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            size = txt.DesiredSize;
            GetPlotCanvas().Children.Add(txt);
            Canvas.SetRight(txt, GetCanvas().Width + 10);
            Canvas.SetTop(txt, p.Y - 5);
        }

        mainTitleLabel.Text = GetTitle();
        mainTitleLabel.FontSize = fontsize;
        xTitleLabel.FontFamily = font;
        xTitleLabel.FontSize = fontsize;
        yTitleLabel.FontFamily = font;
        yTitleLabel.FontSize = fontsize;

        if (mainTitleLabel.Text.Length > 0)
            mainTitleLabel.Margin = new Thickness(axisStart + 2, 2, 2, 2);
    }

    /// <summary>
    /// Styles the shared line field for grid lines with lineBrush, thickness 1 and a dash pattern
    /// picked from the current line style; call it only after assigning a new Line to the field.
    /// </summary>
    public void ApplyPrimaryLineStyle()
    {
        line.Stroke = GetLineBrush();              //Color of the line
        line.StrokeThickness = 1;                  //Thickness of the line
        // WPF dash arrays count in multiples of StrokeThickness; at thickness 1, {4, 3} draws 4
        // units on and 3 off, {1, 2} a dot every 3 units, and {4, 2, 1, 2} a dash, gap, dot, gap
        // cycle of 9.
        switch (GetLineStyle())
        {
            case LineStyle.enm_Dashed:
                line.StrokeDashArray = new DoubleCollection(new double[2] { 4, 3 });
                break;
            case LineStyle.enm_Dotted:
                line.StrokeDashArray = new DoubleCollection(new double[2] { 1, 2 });
                break;
            case LineStyle.enm_DashDotted:
                line.StrokeDashArray = new DoubleCollection(new double[4] { 4, 2, 1, 2 });
                break;
            // Any other style leaves StrokeDashArray unset, and since each caller styles a freshly
            // created Line the result is solid.
            default:
                break;
        }
    }

    /// <summary>
    /// Matches ApplyPrimaryLineStyle except for the brush: axis lines take gridBrush, so only
    /// colour separates axes from grid.
    /// </summary>
    public void ApplyGridLineStyle()
    {
        line.Stroke = GetGridBrush();              //Color of the line
        line.StrokeThickness = 1;                  //Thickness of the line
        switch (GetLineStyle())
        {
            case LineStyle.enm_Dashed:
                line.StrokeDashArray = new DoubleCollection(new double[2] { 4, 3 });
                break;
            case LineStyle.enm_Dotted:
                line.StrokeDashArray = new DoubleCollection(new double[2] { 1, 2 });
                break;
            case LineStyle.enm_DashDotted:
                line.StrokeDashArray = new DoubleCollection(new double[4] { 4, 2, 1, 2 });
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Category chart like DrawCategoryAxesWithFonts but with Y values shown to two decimals and
    /// category titles turned a quarter turn; the bottom margin again comes from the axisHeight
    /// field.
    /// </summary>
    public void DrawFormattedAxes(TextBlock mainTitleLabel, TextBlock xTitleLabel, TextBlock yTitleLabel,
            string[] thedatatitle, int fontsize, FontFamily datafont, FontFamily axisfontname)
    {
        double i; Point p = new Point();

        double maxWordLength = 0.0;

        //Calculate the width taken by the maximum number in the axis
        TextBlock txt = new TextBlock(); txt.Text = GetMaxX().ToString();
        txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
        Size size = txt.DesiredSize;
        rightAxisEnd = size.Width / 2 + 2;

        for (i = GetMinY(); i <= GetMaxY(); i += GetTickStep())
        {
            p = ScreenToData(new Point(GetMinX(), i));
            txt = new TextBlock();
            txt.FontFamily = axisfontname;
            txt.FontSize = fontsize;
            // The "0.00" format fixes two decimals, so 0.5 shows as 0.50 and 2 as 2.00, with the
            // current culture's decimal separator; the margin is measured from these padded
            // strings.
            txt.Text = String.Format("{0:0.00}", i);
            txt.TextAlignment = TextAlignment.Right;
            txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            size = txt.DesiredSize;
            if (maxWordLength < size.Width) maxWordLength = size.Width;
        }

        //Calculate axisStart before setting axis area
        axisStart = maxWordLength + 25;
        // Left margin is the widest formatted label plus a fixed 25.
        Canvas.SetLeft(GetCanvas(), axisStart);
        Canvas.SetBottom(GetCanvas(), axisHeight);

        GetCanvas().Width = Math.Abs(GetPlotCanvas().Width - axisStart - rightAxisEnd);
        GetCanvas().Height = Math.Abs(GetPlotCanvas().Height - axisHeight - size.Height / 2);

        //Draw a Rectangle
        Rectangle r = new Rectangle(); r.Stroke = lineBrush;
        r.Width = GetCanvas().Width; r.Height = GetCanvas().Height;
        GetCanvas().Children.Add(r);

        //Draw vertical grid lines
        if (GetShowVerticalGrid())
        {
            for (i = GetMinX() + GetStepSize(); i < GetMaxX(); i += GetStepSize())
            {
                line = new Line();
                ApplyPrimaryLineStyle();
                line.X1 = ScreenToData(new Point(i, GetMinY())).X;
                line.Y1 = ScreenToData(new Point(i, GetMinY())).Y;
                line.X2 = ScreenToData(new Point(i, GetMaxY())).X;
                line.Y2 = ScreenToData(new Point(i, GetMaxY())).Y;
                GetCanvas().Children.Add(line);
            }
        }

        //Draw horizontal grid lines
        if (GetShowHorizontalGrid())
        {
            for (i = GetMinY() + GetTickStep(); i < GetMaxY(); i += GetTickStep())
            {
                line = new Line();
                ApplyPrimaryLineStyle();
                line.X1 = ScreenToData(new Point(GetMinX(), i)).X;
                line.Y1 = ScreenToData(new Point(GetMinX(), i)).Y;
                line.X2 = ScreenToData(new Point(GetMaxX(), i)).X;
                line.Y2 = ScreenToData(new Point(GetMaxX(), i)).Y;
                GetCanvas().Children.Add(line);
            }
        }

        //Draw axis
        line = new Line();
        ApplyGridLineStyle();
        line.X1 = ScreenToData(new Point(GetMinX(), GetMinY())).X;
        line.Y1 = ScreenToData(new Point(GetMinX(), GetMinY())).Y;
        line.X2 = ScreenToData(new Point(GetMinX(), GetMaxY())).X;
        line.Y2 = ScreenToData(new Point(GetMinX(), GetMaxY())).Y;
        GetCanvas().Children.Add(line);

        //drawing x axis
        line = new Line();
        ApplyGridLineStyle();
        line.X1 = ScreenToData(new Point(GetMinX(), GetMinY())).X;
        line.Y1 = ScreenToData(new Point(GetMinX(), GetMinY())).Y;
        line.X2 = ScreenToData(new Point(GetMaxX(), GetMinY())).X;
        line.Y2 = ScreenToData(new Point(GetMaxX(), GetMinY())).Y;
        GetCanvas().Children.Add(line);

        //Write labels on the axis
        for (i = GetMinX(); i < GetMaxX(); i += stepSize)
        {
            p = ScreenToData(new Point(i + 0.5, GetMinY()));
            txt = new TextBlock();
            txt.FontFamily = datafont;
            txt.FontSize = fontsize;
            txt.Foreground = categoryLabelBrush;
            txt.Text = thedatatitle[(int)i];
            txt.LayoutTransform = new RotateTransform(-90);
            txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            size = txt.DesiredSize;
            GetPlotCanvas().Children.Add(txt);
            Canvas.SetLeft(txt, axisStart + p.X + 5 - size.Width / 2);
            Canvas.SetBottom(txt, 10);
        }
        for (i = GetMinY(); i <= GetMaxY(); i += GetTickStep())
        {
            p = ScreenToData(new Point(GetMinX(), i));
            txt = new TextBlock();
            // Formatted exactly as in the measuring loop, so the margin matches the drawn text.
            txt.Text = String.Format("{0:0.00}", i);
            txt.FontFamily = axisfontname;
            txt.FontSize = fontsize;
            txt.Foreground = labelBrush;
            txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            size = txt.DesiredSize;
            GetPlotCanvas().Children.Add(txt);
            Canvas.SetLeft(txt, 10);
            Canvas.SetTop(txt, p.Y);
        }

        mainTitleLabel.Text = GetTitle();
        mainTitleLabel.FontSize = fontsize;
    }

    /// <summary>
    /// Centred chart: axes cross at the midpoints of both ranges, numbers are written along those
    /// centre lines on the inner canvas itself, and one coloured line runs from the centre to each
    /// (thedataX, thedataY) point. Margins are fixed at 1 left, 20 right and 20 below, the last
    /// kept in axisHeight for later calls.
    /// </summary>
    public void DrawRadialChartAxes(TextBlock mainTitleLabel, double[] thedataX, double[] thedataY, Color[] thecolors,
            int fontsize, FontFamily axisfontname, FontFamily labelfont)
    {
        double i; Point p = new Point();

        double maxWordLength = 0.0;

        //Calculate the width taken by the maximum number in the axis
        TextBlock txt = new TextBlock(); txt.Text = GetMaxX().ToString();
        txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
        Size size = txt.DesiredSize;
        // A fixed right margin of 20 replaces the measured one; after the loop below, size holds
        // the last two-decimal Y label and feeds the height.
        rightAxisEnd = 20;

        for (i = GetMinY(); i <= GetMaxY(); i += GetTickStep())
        {
            p = ScreenToData(new Point(GetMinX(), i));
            txt = new TextBlock();
            txt.FontFamily = axisfontname;
            txt.FontSize = fontsize;
            txt.Text = String.Format("{0:0.00}", i);
            txt.TextAlignment = TextAlignment.Right;
            txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            size = txt.DesiredSize;
            if (maxWordLength < size.Width) maxWordLength = size.Width;
        }

        //Calculate axisStart before setting axis area
        axisStart = 1;
        // With axisStart 1 and axisHeight 20, a 600 by 400 plot with a 16-high last label gives an
        // inner canvas of 579 by 372.
        axisHeight = 20;
        Canvas.SetLeft(GetCanvas(), axisStart);
        Canvas.SetBottom(GetCanvas(), axisHeight);

        GetCanvas().Width = Math.Abs(GetPlotCanvas().Width - axisStart - rightAxisEnd);
        GetCanvas().Height = Math.Abs(GetPlotCanvas().Height - axisHeight - size.Height / 2);

        //Draw a Rectangle
        Rectangle r = new Rectangle(); r.Stroke = lineBrush;
        r.Width = GetCanvas().Width; r.Height = GetCanvas().Height;
        GetCanvas().Children.Add(r);

        //Draw vertical grid lines
        if (GetShowVerticalGrid())
        {
            for (i = GetMinX() + GetStepSize(); i < GetMaxX(); i += GetStepSize())
            {
                line = new Line();
                ApplyPrimaryLineStyle();
                line.X1 = ScreenToData(new Point(i, GetMinY())).X;
                line.Y1 = ScreenToData(new Point(i, GetMinY())).Y;
                line.X2 = ScreenToData(new Point(i, GetMaxY())).X;
                line.Y2 = ScreenToData(new Point(i, GetMaxY())).Y;
                GetCanvas().Children.Add(line);
            }
        }

        //Draw horizontal grid lines
        if (GetShowHorizontalGrid())
        {
            for (i = GetMinY() + GetTickStep(); i < GetMaxY(); i += GetTickStep())
            {
                line = new Line();
                ApplyPrimaryLineStyle();
                line.X1 = ScreenToData(new Point(GetMinX(), i)).X;
                line.Y1 = ScreenToData(new Point(GetMinX(), i)).Y;
                line.X2 = ScreenToData(new Point(GetMaxX(), i)).X;
                line.Y2 = ScreenToData(new Point(GetMaxX(), i)).Y;
                GetCanvas().Children.Add(line);
            }
        }

        // Midpoint of the X range: 0 to 10 gives 5, -5 to 5 gives 0. The vertical axis runs
        // through it instead of along GetMinX().
        double halfX = (GetMinX() + GetMaxX()) / 2;

        //Draw axis
        line = new Line();          //vertical line
        ApplyGridLineStyle();
        line.X1 = ScreenToData(new Point(halfX, GetMinY())).X;
        line.Y1 = ScreenToData(new Point(halfX, GetMinY())).Y;
        line.X2 = ScreenToData(new Point(halfX, GetMaxY())).X;
        line.Y2 = ScreenToData(new Point(halfX, GetMaxY())).Y;
        GetCanvas().Children.Add(line);

        //drawing x axis
        double halfY = (GetMinY() + GetMaxY()) / 2;
        // halfY is the Y midpoint, so the horizontal axis crosses the vertical one at the centre
        // of both ranges.
        line = new Line();          //horizontal line
        ApplyGridLineStyle();
        line.X1 = ScreenToData(new Point(GetMinX(), halfY)).X;
        line.Y1 = ScreenToData(new Point(GetMinX(), halfY)).Y;
        line.X2 = ScreenToData(new Point(GetMaxX(), halfY)).X;
        line.Y2 = ScreenToData(new Point(GetMaxX(), halfY)).Y;
        GetCanvas().Children.Add(line);

        //Write numbers on the axis
        string strp = "";
        // These labels are added to the inner canvas at the converted point itself, so no
        // axisStart shift is applied; each number's top-left corner sits on its tick along the
        // horizontal centre line.
        for (i = GetMinX(); i < GetMaxX(); i += stepSize)
        {
            // Values whose text is longer than 5 characters are rounded to one decimal. Only the
            // shown value is rounded; the loop counter keeps its value.
            // With step 0.1 this keeps labels like 0.3 from showing as 0.30000000000000004.
            double shown = i;
            if (i.ToString().Length > 5)
            {
                strp = String.Format("{0:0.0}", i);
                shown = Convert.ToDouble(strp);
            }
            p = ScreenToData(new Point(i, halfY));
            txt = new TextBlock();
            txt.FontFamily = labelfont;
            txt.FontSize = fontsize;
            txt.Foreground = categoryLabelBrush;
            txt.Text = shown.ToString();
            txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            size = txt.DesiredSize;
            GetCanvas().Children.Add(txt);
            Canvas.SetLeft(txt, p.X);
            Canvas.SetTop(txt, p.Y);
        }
        strp = "";
        for (i = GetMinY(); i <= GetMaxY(); i += GetTickStep())
        {
            double shown = i;
            // Same rule as the X labels, counting the minus sign: -0.25 has five characters and
            // stays as is, while -0.125 is shown as -0.1.
            if (i.ToString().Length > 5)
            {
                strp = String.Format("{0:0.0}", i);
                shown = Convert.ToDouble(strp);
            }
            p = ScreenToData(new Point(halfX, i));
            txt = new TextBlock();
            txt.Text = shown.ToString();
            txt.FontFamily = labelfont;
            txt.FontSize = fontsize;
            txt.Foreground = labelBrush;
            txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            size = txt.DesiredSize;
            GetCanvas().Children.Add(txt);
            Canvas.SetLeft(txt, p.X);
            Canvas.SetTop(txt, p.Y);
        }

        //Draw a colored line from the centre to each data point
        int clr;
        // One line per entry of thedataY; thedataX and thecolors need at least as many entries, or
        // the indexing throws IndexOutOfRangeException.
        for (clr = 0; clr < thedataY.Length; clr++)
        {
            line = new Line();
            // Data lines get their own solid brush and thickness 2 instead of the shared styles,
            // so they differ from the grid and axes.
            line.Stroke = new SolidColorBrush(thecolors[clr]);
            line.StrokeThickness = 2;
            line.X1 = ScreenToData(new Point(halfX, halfY)).X;
            line.Y1 = ScreenToData(new Point(halfX, halfY)).Y;
            // The end point is the data pair itself: with centre (5, 5) and a point (8, 9), the
            // line runs from the centre toward (8, 9).
            line.X2 = ScreenToData(new Point(thedataX[clr], thedataY[clr])).X;
            line.Y2 = ScreenToData(new Point(thedataX[clr], thedataY[clr])).Y;
            GetCanvas().Children.Add(line);
        }

        mainTitleLabel.Text = GetTitle();
        mainTitleLabel.FontSize = fontsize;
    }

    /// <summary>
    /// Like DrawRadialChartAxes, but each data pair is read as a radius (thedataX) and an angle in
    /// degrees (thedataY) and turned into a point before drawing. The bottom margin is the
    /// axisHeight field as earlier calls left it, and the right margin is half the largest X
    /// value's text plus 2.
    /// </summary>
    public void DrawPolarChartAxes(TextBlock mainTitleLabel, double[] thedataX, double[] thedataY, Color[] thecolors,
            int fontsize, FontFamily axisfontname, FontFamily labelfont)
    {
        double i; Point p = new Point();

        double maxWordLength = 0.0;

        //Calculate the width taken by the maximum number in the axis
        TextBlock txt = new TextBlock(); txt.Text = GetMaxX().ToString();
        txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
        Size size = txt.DesiredSize;
        rightAxisEnd = size.Width / 2 + 2;

        for (i = GetMinY(); i <= GetMaxY(); i += GetTickStep())
        {
            p = ScreenToData(new Point(GetMinX(), i));
            txt = new TextBlock();
            txt.FontFamily = axisfontname;
            txt.FontSize = fontsize;
            txt.Text = String.Format("{0:0.00}", i);
            txt.TextAlignment = TextAlignment.Right;
            txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            size = txt.DesiredSize;
            if (maxWordLength < size.Width) maxWordLength = size.Width;
        }

        //Calculate axisStart before setting axis area
        axisStart = 1;
        // Left margin is fixed at 1; the widths measured above do not affect it.
        Canvas.SetLeft(GetCanvas(), axisStart);
        Canvas.SetBottom(GetCanvas(), axisHeight);

        GetCanvas().Width = Math.Abs(GetPlotCanvas().Width - axisStart - rightAxisEnd);
        GetCanvas().Height = Math.Abs(GetPlotCanvas().Height - axisHeight - size.Height / 2);

        //Draw a Rectangle
        Rectangle r = new Rectangle(); r.Stroke = lineBrush;
        r.Width = GetCanvas().Width; r.Height = GetCanvas().Height;
        GetCanvas().Children.Add(r);

        //Draw vertical grid lines
        if (GetShowVerticalGrid())
        {
            for (i = GetMinX() + GetStepSize(); i < GetMaxX(); i += GetStepSize())
            {
                line = new Line();
                ApplyPrimaryLineStyle();
                line.X1 = ScreenToData(new Point(i, GetMinY())).X;
                line.Y1 = ScreenToData(new Point(i, GetMinY())).Y;
                line.X2 = ScreenToData(new Point(i, GetMaxY())).X;
                line.Y2 = ScreenToData(new Point(i, GetMaxY())).Y;
                GetCanvas().Children.Add(line);
            }
        }

        //Draw horizontal grid lines
        if (GetShowHorizontalGrid())
        {
            for (i = GetMinY() + GetTickStep(); i < GetMaxY(); i += GetTickStep())
            {
                line = new Line();
                ApplyPrimaryLineStyle();
                line.X1 = ScreenToData(new Point(GetMinX(), i)).X;
                line.Y1 = ScreenToData(new Point(GetMinX(), i)).Y;
                line.X2 = ScreenToData(new Point(GetMaxX(), i)).X;
                line.Y2 = ScreenToData(new Point(GetMaxX(), i)).Y;
                GetCanvas().Children.Add(line);
            }
        }

        //Calculate half positions
        double halfX = (GetMinX() + GetMaxX()) / 2;

        //Draw axis
        line = new Line();          //vertical line
        ApplyGridLineStyle();
        line.X1 = ScreenToData(new Point(halfX, GetMinY())).X;
        line.Y1 = ScreenToData(new Point(halfX, GetMinY())).Y;
        line.X2 = ScreenToData(new Point(halfX, GetMaxY())).X;
        line.Y2 = ScreenToData(new Point(halfX, GetMaxY())).Y;
        GetCanvas().Children.Add(line);

        //drawing x axis
        double halfY = (GetMinY() + GetMaxY()) / 2;
        line = new Line();          //horizontal line
        ApplyGridLineStyle();
        line.X1 = ScreenToData(new Point(GetMinX(), halfY)).X;
        line.Y1 = ScreenToData(new Point(GetMinX(), halfY)).Y;
        line.X2 = ScreenToData(new Point(GetMaxX(), halfY)).X;
        line.Y2 = ScreenToData(new Point(GetMaxX(), halfY)).Y;
        GetCanvas().Children.Add(line);

        //Write numbers on the axis
        for (i = GetMinX(); i < GetMaxX(); i += stepSize)
        {
            // X numbers use axisfontname and Y numbers below use labelfont, both placed on the
            // inner canvas along the centre lines.
            p = ScreenToData(new Point(i, halfY));
            txt = new TextBlock();
            txt.FontFamily = axisfontname;
            txt.FontSize = fontsize;
            txt.Foreground = categoryLabelBrush;
            txt.Text = i.ToString();
            txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            size = txt.DesiredSize;
            GetCanvas().Children.Add(txt);
            Canvas.SetLeft(txt, p.X);
            Canvas.SetTop(txt, p.Y);
        }
        for (i = GetMinY(); i <= GetMaxY(); i += GetTickStep())
        {
            p = ScreenToData(new Point(halfX, i));
            txt = new TextBlock();
            txt.Text = i.ToString();
            txt.FontFamily = labelfont;
            txt.FontSize = fontsize;
            txt.Foreground = labelBrush;
            txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            size = txt.DesiredSize;
            GetCanvas().Children.Add(txt);
            Canvas.SetLeft(txt, p.X);
            Canvas.SetTop(txt, p.Y);
        }

        //Draw a colored line from the centre for each value
        double v, w;
        int deg, clr;
        for (clr = 0; clr < thedataY.Length; clr++)
        {
            // Math.Round rounds halves to even, so 44.5 gives 44 and 45.5 gives 46; values beyond
            // the int range make Convert.ToInt32 throw OverflowException.
            deg = Convert.ToInt32(Math.Round(thedataY[clr]));
            // The rounded value is converted from degrees to radians for Math.Sin and Math.Cos. v
            // is the sine and w the cosine part of the radius.
            v = thedataX[clr] * Math.Sin(deg * Math.PI / 180);
            // With radius 2 at 90 degrees, v is 2 and w about 0; at 0 degrees v is 0 and w is 2,
            // so the angle is measured from the Y direction toward X.
            w = thedataX[clr] * Math.Cos(deg * Math.PI / 180);

            line = new Line();
            line.Stroke = new SolidColorBrush(thecolors[clr]);
            line.StrokeThickness = 2;
            line.X1 = ScreenToData(new Point(halfX, halfY)).X;
            line.Y1 = ScreenToData(new Point(halfX, halfY)).Y;
            // (v, w) is measured from the data origin while the line starts at the range midpoint;
            // the two coincide when both ranges are symmetric about zero, for example -5 to 5.
            line.X2 = ScreenToData(new Point(v, w)).X;
            line.Y2 = ScreenToData(new Point(v, w)).Y;
            GetCanvas().Children.Add(line);
        }

        mainTitleLabel.Text = GetTitle();
        mainTitleLabel.FontSize = fontsize;
    }

    /// <summary>
    /// Same layout as DrawRotatedScaleAxes without any main title work: only the Y and X title
    /// labels, passed in that order, receive font and fontsize.
    /// </summary>
    public void DrawBarChartAxes(TextBlock yTitleLabel, TextBlock xTitleLabel, string[] thedatatitle,
            int fontsize, FontFamily font, FontFamily axisfontname, int axisfontsize)
    {
        double i; Point p = new Point();

        double maxWordLength = 0.0;

        //Calculate the width taken by a reference number
        TextBlock txt = new TextBlock(); txt.Text = "100";
        txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
        Size size = txt.DesiredSize;
        rightAxisEnd = size.Width / 2 + 20;
        maxWordLength = size.Width;

        for (i = GetMinY(); i <= GetMaxY(); i += GetTickStep())
        {
            p = ScreenToData(new Point(GetMinX(), i));
            txt = new TextBlock();
            txt.FontFamily = font;
            txt.FontSize = fontsize;
            txt.Text = i.ToString();
            txt.TextAlignment = TextAlignment.Right;
            txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            size = txt.DesiredSize;
        }

        //Calculate axisStart before setting axis area
        axisStart = maxWordLength + 5;
        // Inner canvas placed rightAxisEnd from the left with no Bottom set, as in DrawScaleAxes.
        Canvas.SetLeft(GetCanvas(), rightAxisEnd);

        GetCanvas().Width = Math.Abs(GetPlotCanvas().Width - rightAxisEnd);
        GetCanvas().Height = Math.Abs(GetPlotCanvas().Height - size.Height);

        //Draw a Rectangle
        Rectangle r = new Rectangle(); r.Stroke = lineBrush;
        r.Width = GetCanvas().Width; r.Height = GetCanvas().Height;
        GetCanvas().Children.Add(r);

        //Draw vertical grid lines
        if (GetShowVerticalGrid())
        {
            for (i = GetMinX() + GetStepSize(); i < GetMaxX(); i += GetStepSize())
            {
                line = new Line();
                ApplyPrimaryLineStyle();
                line.X1 = ScreenToData(new Point(i, GetMinY())).X;
                line.Y1 = ScreenToData(new Point(i, GetMinY())).Y;
                line.X2 = ScreenToData(new Point(i, GetMaxY())).X;
                line.Y2 = ScreenToData(new Point(i, GetMaxY())).Y;
                GetCanvas().Children.Add(line);
            }
        }

        //Draw horizontal grid lines
        if (GetShowHorizontalGrid())
        {
            for (i = GetMinY() + GetTickStep(); i < GetMaxY(); i += GetTickStep())
            {
                line = new Line();
                ApplyPrimaryLineStyle();
                line.X1 = ScreenToData(new Point(GetMinX(), i)).X;
                line.Y1 = ScreenToData(new Point(GetMinX(), i)).Y;
                line.X2 = ScreenToData(new Point(GetMaxX(), i)).X;
                line.Y2 = ScreenToData(new Point(GetMaxX(), i)).Y;
                GetCanvas().Children.Add(line);
            }
        }

        //Draw axis
        line = new Line();
        ApplyGridLineStyle();
        line.X1 = ScreenToData(new Point(GetMinX(), GetMinY())).X;
        line.Y1 = ScreenToData(new Point(GetMinX(), GetMinY())).Y;
        line.X2 = ScreenToData(new Point(GetMinX(), GetMaxY())).X;
        line.Y2 = ScreenToData(new Point(GetMinX(), GetMaxY())).Y;
        GetCanvas().Children.Add(line);

        //drawing x axis
        line = new Line();
        ApplyGridLineStyle();
        line.X1 = ScreenToData(new Point(GetMinX(), GetMinY())).X;
        line.Y1 = ScreenToData(new Point(GetMinX(), GetMinY())).Y;
        line.X2 = ScreenToData(new Point(GetMaxX(), GetMinY())).X;
        line.Y2 = ScreenToData(new Point(GetMaxX(), GetMinY())).Y;
        GetCanvas().Children.Add(line);

        //Write labels on the axis
        for (i = GetMinX(); i < GetMaxX(); i += stepSize)
        {
            p = ScreenToData(new Point(i + 0.5, GetMinY()));
            txt = new TextBlock();
            txt.FontFamily = font;
            txt.FontSize = fontsize;
            txt.Foreground = categoryLabelBrush;
            // Each slot index up to the last one below GetMaxX() must exist in thedatatitle.
            txt.Text = thedatatitle[(int)i];
            txt.LayoutTransform = new RotateTransform(-90);
            txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            size = txt.DesiredSize;
            GetPlotCanvas().Children.Add(txt);
            Canvas.SetLeft(txt, axisStart + p.X + 5 - size.Width / 2);
            Canvas.SetTop(txt, p.Y + 5);
        }
        for (i = GetMinY(); i <= GetMaxY(); i += GetTickStep())
        {
            p = ScreenToData(new Point(GetMinX(), i));
            txt = new TextBlock();
            txt.Text = i.ToString();
            txt.FontFamily = axisfontname;
            txt.FontSize = axisfontsize;
            txt.Foreground = labelBrush;
            txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            size = txt.DesiredSize;
            GetPlotCanvas().Children.Add(txt);
            Canvas.SetRight(txt, GetCanvas().Width + 10);
            Canvas.SetTop(txt, p.Y - 5);
        }

        // Only font and size change on the two title labels; their text and margins are left
        // alone.
        yTitleLabel.FontFamily = font;
        yTitleLabel.FontSize = fontsize;
        xTitleLabel.FontFamily = font;
        xTitleLabel.FontSize = fontsize;
    }

    /// <summary>
    /// Swapped labelling: numbers run along the X axis, turned a quarter turn, and thedatatitle
    /// supplies one text per Y row, centred half a step up. Margins come from the "100" reference
    /// text as in DrawScaleAxes.
    /// </summary>
    public void DrawTickLabelAxes(TextBlock mainTitleLabel, TextBlock xTitleLabel, TextBlock yTitleLabel,
            string[] thedatatitle, int fontsize, FontFamily font, FontFamily axisfontname, int axisfontsize)
    {
        double i; Point p = new Point();

        double maxWordLength = 0.0;

        //Calculate the width taken by a reference number
        TextBlock txt = new TextBlock(); txt.Text = "100";
        txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
        Size size = txt.DesiredSize;
        rightAxisEnd = size.Width / 2 + 20;
        maxWordLength = size.Width;

        // This Y loop stops before GetMaxY(), so with Y from 0 to 5 and step 1 the rows 0 to 4
        // need five titles; the last measured size sets the height below.
        for (i = GetMinY(); i < GetMaxY(); i += GetTickStep())
        {
            p = ScreenToData(new Point(GetMinX(), i));
            txt = new TextBlock();
            txt.FontFamily = font;
            txt.FontSize = fontsize;
            txt.Text = thedatatitle[(int)i];
            txt.TextAlignment = TextAlignment.Right;
            txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            size = txt.DesiredSize;
        }

        //Calculate axisStart before setting axis area
        axisStart = maxWordLength + 3;
        // axisStart is the reference width plus 3 and only shifts the X numbers; the inner canvas
        // itself starts at rightAxisEnd.
        Canvas.SetLeft(GetCanvas(), rightAxisEnd);

        GetCanvas().Width = Math.Abs(GetPlotCanvas().Width - rightAxisEnd);
        GetCanvas().Height = Math.Abs(GetPlotCanvas().Height - size.Height);

        //Draw a Rectangle
        Rectangle r = new Rectangle(); r.Stroke = lineBrush;
        r.Width = GetCanvas().Width; r.Height = GetCanvas().Height;
        GetCanvas().Children.Add(r);

        //Draw vertical grid lines
        if (GetShowVerticalGrid())
        {
            for (i = GetMinX() + GetStepSize(); i < GetMaxX(); i += GetStepSize())
            {
                line = new Line();
                ApplyPrimaryLineStyle();
                line.X1 = ScreenToData(new Point(i, GetMinY())).X;
                line.Y1 = ScreenToData(new Point(i, GetMinY())).Y;
                line.X2 = ScreenToData(new Point(i, GetMaxY())).X;
                line.Y2 = ScreenToData(new Point(i, GetMaxY())).Y;
                GetCanvas().Children.Add(line);
            }
        }

        //Draw horizontal grid lines
        if (GetShowHorizontalGrid())
        {
            for (i = GetMinY() + GetTickStep(); i < GetMaxY(); i += GetTickStep())
            {
                line = new Line();
                ApplyPrimaryLineStyle();
                line.X1 = ScreenToData(new Point(GetMinX(), i)).X;
                line.Y1 = ScreenToData(new Point(GetMinX(), i)).Y;
                line.X2 = ScreenToData(new Point(GetMaxX(), i)).X;
                line.Y2 = ScreenToData(new Point(GetMaxX(), i)).Y;
                GetCanvas().Children.Add(line);
            }
        }

        //Draw axis
        line = new Line();
        ApplyGridLineStyle();
        line.X1 = ScreenToData(new Point(GetMinX(), GetMinY())).X;
        line.Y1 = ScreenToData(new Point(GetMinX(), GetMinY())).Y;
        line.X2 = ScreenToData(new Point(GetMinX(), GetMaxY())).X;
        line.Y2 = ScreenToData(new Point(GetMinX(), GetMaxY())).Y;
        GetCanvas().Children.Add(line);

        //drawing x axis
        line = new Line();
        ApplyGridLineStyle();
        line.X1 = ScreenToData(new Point(GetMinX(), GetMinY())).X;
        line.Y1 = ScreenToData(new Point(GetMinX(), GetMinY())).Y;
        line.X2 = ScreenToData(new Point(GetMaxX(), GetMinY())).X;
        line.Y2 = ScreenToData(new Point(GetMaxX(), GetMinY())).Y;
        GetCanvas().Children.Add(line);

        //Write numbers on the axis
        for (i = GetMinX(); i <= GetMaxX(); i += stepSize)
        {
            // X numbers here include both ends of the range and are rotated, so size.Width used
            // for centring is the line height.
            p = ScreenToData(new Point(i, GetMinY()));
            txt = new TextBlock();
            txt.FontFamily = axisfontname;
            txt.FontSize = axisfontsize;
            txt.Foreground = categoryLabelBrush;
            txt.Text = i.ToString();
            txt.LayoutTransform = new RotateTransform(-90);
            txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            size = txt.DesiredSize;
            GetPlotCanvas().Children.Add(txt);
            Canvas.SetLeft(txt, axisStart + p.X + 5 - size.Width / 2);
            Canvas.SetTop(txt, p.Y + 5);
        }
        for (i = GetMinY(); i < GetMaxY(); i += GetTickStep())
        {
            // Adding 0.5 centres each row title between two horizontal grid lines: row 2 sits at y
            // = 2.5 before the top offset below raises it 10.
            p = ScreenToData(new Point(GetMinX(), i + 0.5));
            txt = new TextBlock();
            txt.Text = thedatatitle[(int)i];
            txt.FontFamily = font;
            txt.FontSize = fontsize;
            txt.Foreground = labelBrush;
            txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            size = txt.DesiredSize;
            GetPlotCanvas().Children.Add(txt);
            // Right-aligned with their right edges at the inner width plus 5 from the plot
            // canvas's right side, 5 less than the numeric Y labels in the other methods.
            Canvas.SetRight(txt, GetCanvas().Width + 5);
            Canvas.SetTop(txt, p.Y - 10);
        }

        mainTitleLabel.Text = GetTitle();
        mainTitleLabel.FontSize = fontsize;
        // txt still refers to the last row title created in the loop above, so these alignments
        // apply to that one label only.
        txt.HorizontalAlignment = HorizontalAlignment.Center;
        txt.VerticalAlignment = VerticalAlignment.Center;
        xTitleLabel.FontFamily = font;
        xTitleLabel.FontSize = fontsize;
        yTitleLabel.FontFamily = font;
        yTitleLabel.FontSize = fontsize;

        // As in the scale variants, an empty title leaves the margin unchanged.
        if (mainTitleLabel.Text.Length > 0)
            mainTitleLabel.Margin = new Thickness(axisStart + 2, 2, 2, 2);
    }
}
