using System;
using System.Windows.Media;
using System.Windows.Shapes;
using LineStyle = PlotMapper.LineStyle;

public partial class ChartSeries
{
    Polyline dataSeries;
    Brush stroke;
    double strokeThickness;
    LineStyle dataStyle;
    string dataSeriesName;
    SeriesData seriesData;

    #region Type Setters & Getters

    public SeriesData GetData()
    {
        return seriesData;
    }

    public void SetData(SeriesData eachSeriesData)
    {
        seriesData = eachSeriesData;
    }

    //Type Getter to get the Stroke Brush of the data series
    public Brush GetStrokeBrush()
    {
        return this.stroke;
    }

    //Type Setter Method to set the Data Series's Stroke Brush
    public void SetStrokeBrush(Brush Stroke)
    {
        this.stroke = Stroke;
    }

    //Type Getter to get the Data Series
    public Polyline GetLine()
    {
        return this.dataSeries;
    }

    //Type Setter Method to set the Data Series
    public void SetLine(Polyline Data_Series)
    {
        this.dataSeries = Data_Series;
    }

    //Type Getter to get the Stroke Thickness of the Data Series
    public double GetStrokeThickness()
    {
        return this.strokeThickness;
    }

    //Type Setter Method to set the Data Series's Stroke Thickness
    public void SetStrokeThickness(double StrokeThickness)
    {
        this.strokeThickness = StrokeThickness;
    }

    //Type Getter to get the Data Series's Style
    public LineStyle GetStyle()
    {
        return this.dataStyle;
    }

    //Type Setter Method to Set the Data Series's Style
    public void SetStyle(LineStyle DataStyle)
    {
        this.dataStyle = DataStyle;
    }

    //Type Getter to get the Data Series's Name
    public string GetName()
    {
        return this.dataSeriesName;
    }

    //Type Setter Method to set the Data Series's Name
    public void SetName(string DataSeriesName)
    {
        this.dataSeriesName = DataSeriesName;
    }
    #endregion

    #region Data Series Re-Styling Method
    //Applies the stroke, thickness and dash pattern to the Polyline
    public void ApplyStyle()
    {
        this.dataSeries.Stroke = this.stroke;
        this.dataSeries.StrokeThickness = this.strokeThickness;

        switch (this.dataStyle)
        {
            case LineStyle.Lines:
                {
                    this.dataSeries.StrokeDashArray = new DoubleCollection(new double[] { 4, 3 });
                    break;
                }
            case LineStyle.DensePoints:
                {
                    this.dataSeries.StrokeDashArray = new DoubleCollection(new double[] { 1, 2 });
                    break;
                }
            case LineStyle.DotDashes:
                {
                    this.dataSeries.StrokeDashArray = new DoubleCollection(new double[] { 4, 2, 1, 2 });
                    break;
                }
            case LineStyle.None:
                {
                    this.dataSeries.Stroke = Brushes.Transparent;
                    break;
                }
            default:
                {
                    break;
                }
        }
    }
    #endregion
}
