using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

/// <summary>
/// One data series of a bar or line graph (LeoBarGraph, LeoBarPrintGraph): its points (GetLine),
/// the bar fill (primary), the bar outline (secondary), the line colour (stroke) and the share of
/// a category slot that a bar takes (scale).
/// </summary>
public sealed class ChartSeriesStyle
{
	private readonly Polyline line = new Polyline();
	private Brush primaryBrush = Brushes.Gray;
	private Brush secondaryBrush = Brushes.Black;
	private Brush strokeBrush;
	private double scale = 0.8;

	public Polyline GetLine() { return line; }
	public Brush GetPrimaryBrush() { return primaryBrush; }
	public void SetPrimaryBrush(Brush brush) { primaryBrush = brush; }
	public Brush GetSecondaryBrush() { return secondaryBrush; }
	public void SetSecondaryBrush(Brush brush) { secondaryBrush = brush; }
	/// <summary>The line colour; the primary brush when none was set.</summary>
	public Brush GetStrokeBrush() { return strokeBrush ?? primaryBrush; }
	public void SetStrokeBrush(Brush brush) { strokeBrush = brush; }
	public double GetScale() { return scale; }
	public void SetScale(double value) { scale = value; }
}

/// <summary>
/// The series of a graph and their drawing onto the plot area of a PlotMapper (ChartAxisRenderer).
/// A point (x, y) stands in the category slot from x - 1 to x: DrawBars draws a bar of the series'
/// scale of that slot, centred in it, up to y (HorizontalBar: across to y, slots counted upward);
/// DrawLines joins the points as given (the graphs pass slot centres, x - 0.5).
/// </summary>
public sealed class ChartModel
{
	public enum ChartKind
	{
		Bar,
		VerticalBar,
		HorizontalBar
	}

	private readonly List<ChartSeriesStyle> series = new List<ChartSeriesStyle>();
	private ChartKind kind = ChartKind.Bar;
	private string[] toolTips;

	public void SetChartKind(ChartKind value) { kind = value; }
	public ChartKind GetChartKind() { return kind; }
	public List<ChartSeriesStyle> GetSeries() { return series; }

	/// <summary>Texts shown over the bars or points, by point index.</summary>
	public void SetToolTips(string[] texts) { toolTips = texts; }

	/// <summary>The corners of the bar of one point, in data units: left, bottom, right, top.</summary>
	public Rect BarBounds(Point pt, double scale, double minX, double minY)
	{
		double margin = (1.0 - scale) / 2.0;
		if (kind == ChartKind.HorizontalBar)
			return new Rect(new Point(minX, pt.X - 1 + margin), new Point(pt.Y, pt.X - margin));
		return new Rect(new Point(pt.X - 1 + margin, minY), new Point(pt.X - margin, pt.Y));
	}

	public void DrawBars(PlotMapper plot)
	{
		Canvas canvas = plot.GetCanvas();
		foreach (ChartSeriesStyle s in series)
		{
			PointCollection points = s.GetLine().Points;
			for (int i = 0; i < points.Count; i++)
			{
				Rect bounds = BarBounds(points[i], s.GetScale(), plot.GetMinX(), plot.GetMinY());
				Point a = plot.ScreenToData(bounds.TopLeft);
				Point b = plot.ScreenToData(bounds.BottomRight);
				Rectangle bar = new Rectangle();
				bar.Fill = s.GetPrimaryBrush();
				bar.Stroke = s.GetSecondaryBrush();
				bar.Width = Math.Abs(b.X - a.X);
				bar.Height = Math.Abs(b.Y - a.Y);
				Canvas.SetLeft(bar, Math.Min(a.X, b.X));
				Canvas.SetTop(bar, Math.Min(a.Y, b.Y));
				SetToolTip(bar, i);
				canvas.Children.Add(bar);
			}
		}
	}

	public void DrawLines(PlotMapper plot)
	{
		Canvas canvas = plot.GetCanvas();
		foreach (ChartSeriesStyle s in series)
		{
			Polyline mapped = new Polyline();
			mapped.Stroke = s.GetStrokeBrush();
			mapped.StrokeThickness = 1.5;
			PointCollection points = s.GetLine().Points;
			for (int i = 0; i < points.Count; i++)
			{
				Point p = plot.ScreenToData(points[i]);
				mapped.Points.Add(p);
				if (toolTips != null && i < toolTips.Length)
				{
					Ellipse dot = new Ellipse { Width = 6, Height = 6, Fill = s.GetPrimaryBrush() };
					Canvas.SetLeft(dot, p.X - 3);
					Canvas.SetTop(dot, p.Y - 3);
					SetToolTip(dot, i);
					canvas.Children.Add(dot);
				}
			}
			canvas.Children.Add(mapped);
		}
	}

	private void SetToolTip(FrameworkElement element, int index)
	{
		if (toolTips != null && index < toolTips.Length)
			element.ToolTip = toolTips[index];
	}
}
