using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;

public class SeriesCollection
{
    List<ChartSeries> dataSeriesList;

    public SeriesCollection()
    {
        this.dataSeriesList = new List<ChartSeries>();
    }

    #region Required Function
    public List<ChartSeries> GetSeries()
    {
        return this.dataSeriesList;
    }

    public void SetSeries(List<ChartSeries> dataSeriesList)
    {
        this.dataSeriesList = dataSeriesList;
    }
    #endregion

    #region Function Edition Normal Mode
    public void AddSeriesToChart(PlotMapper settings)
    {
        int dataSeriesNum = 0;
        foreach (var dataSeries in this.dataSeriesList)
        {
            if (dataSeries.GetName() == "Default Name")
                dataSeries.SetName("DataSeries" + dataSeriesNum);

            dataSeries.ApplyStyle();

            for (int i = 0; i < dataSeries.GetLine().Points.Count; i++)
            {
                dataSeries.GetLine().Points[i] = settings.ScreenToData(dataSeries.GetLine().Points[i]);                    
            }
            //add data series to canvas
            settings.GetCanvas().Children.Add(dataSeries.GetLine());
            dataSeriesNum++;
        }
    }                       

    #endregion
}
