using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

// Small types that the screens and helpers of the main program name.

/// <summary>
/// The new size of a DraggableLabel after an edge or corner resize (ItemChangedHandler).
/// </summary>
public sealed class ResizeEventArgs : EventArgs
{
	private Size m_size;

	public ResizeEventArgs(Size size)
	{
		m_size = size;
	}

	public double Width
	{
		get { return m_size.Width; }
	}

	public double Height
	{
		get { return m_size.Height; }
	}
}

/// <summary>
/// The tags of a ConfigRecord: kept as the text that Parse was given, written back by Serialize.
/// </summary>
public struct TagCollection
{
	public string Text;

	public TagCollection(int b)
	{
		Text = String.Empty;
	}

	public void Parse(string val)
	{
		Text = val ?? String.Empty;
	}

	public string Serialize()
	{
		return Text;
	}
}

/// <summary>
/// The payload flags of a PacketHeader (a 16-bit field between Flags and Reserved).
/// </summary>
internal enum HeaderFlags : ushort
{
	None = 0
}

/// <summary>
/// The four one-byte parts of a RecordLayout after its Version byte.
/// </summary>
internal struct BodyOption { public byte Value; }
internal struct BodyKind { public byte Value; }
internal struct BodyStatus { public byte Value; }
internal struct BodyMarker { public byte Value; }

/// <summary>
/// Whether a chart or report view shows its extra display (HoroscopeChart.ChartDisplayMode,
/// ResearchCache.ViewMode).
/// </summary>
public enum DisplayMode
{
	Off,
	On
}

/// <summary>
/// The move method of SetFilePointer (RawDiskAccess): FILE_BEGIN, FILE_CURRENT, FILE_END.
/// </summary>
public enum SeekOrigin2 : uint
{
	Begin = 0,
	Current = 1,
	End = 2
}

/// <summary>
/// A command that runs one parameterless method (PageViewModel.GetXamlCommand).
/// </summary>
public sealed class RelayCommand : ICommand
{
	private readonly Action _execute;

	public RelayCommand(Action execute)
	{
		_execute = execute ?? throw new ArgumentNullException("execute");
	}

	public event EventHandler CanExecuteChanged
	{
		add { CommandManager.RequerySuggested += value; }
		remove { CommandManager.RequerySuggested -= value; }
	}

	public bool CanExecute(object parameter)
	{
		return true;
	}

	public void Execute(object parameter)
	{
		_execute();
	}
}

/// <summary>
/// The plot area of a graph: the canvas that the data is drawn on and the data range that it
/// shows. ScreenToData maps a point in data units to the canvas (y grows upward in the data and
/// downward on the canvas). ChartAxisRenderer draws the axes, grids and labels around it.
/// </summary>
public class PlotMapper
{
	public enum LineStyle
	{
		Solid,
		Lines,
		DensePoints,
		DotDashes,
		None,
		enm_Dashed,
		enm_Dotted,
		enm_DashDotted
	}

	private Canvas canvas;
	private double minX;
	private double maxX = 10;
	private double minY;
	private double maxY = 10;
	private double gridStep = 1;

	public Canvas GetCanvas()
	{
		return canvas;
	}

	public void SetCanvas(Canvas canvas)
	{
		this.canvas = canvas;
	}

	public double GetMinX() { return minX; }
	public void SetMinX(double value) { minX = value; }
	public double GetMaxX() { return maxX; }
	public void SetMaxX(double value) { maxX = value; }
	public double GetMinY() { return minY; }
	public void SetMinY(double value) { minY = value; }
	public double GetMaxY() { return maxY; }
	public void SetMaxY(double value) { maxY = value; }

	/// <summary>
	/// Every how many categories a label is drawn on the category axis.
	/// </summary>
	public double GetGridStep() { return gridStep; }
	public void SetGridStep(double value) { gridStep = value; }

	/// <summary>
	/// The canvas position of a data point: minX/maxX span the canvas width from the left, minY/maxY
	/// its height from the bottom.
	/// </summary>
	public Point ScreenToData(Point pt)
	{
		return MapPoint(pt, canvas.Width, canvas.Height);
	}

	public Point MapPoint(Point pt, double width, double height)
	{
		double x = (pt.X - minX) * width / (maxX - minX);
		double y = height - (pt.Y - minY) * height / (maxY - minY);
		return new Point(x, y);
	}
}

/// <summary>
/// One cell of a Customised_ColorPalette: a rectangle filled with its colour, whose border marks the
/// chosen cell.
/// </summary>
public sealed class ColorPaletteItem : UserControl
{
	public Rectangle border;
	private Color colour = Colors.White;

	public ColorPaletteItem()
	{
		border = new Rectangle();
		border.Stroke = Brushes.Black;
		border.StrokeThickness = .2;
		border.Fill = new SolidColorBrush(colour);
		Content = border;
	}

	public double AssignHeight
	{
		set { Height = value; border.Height = value; }
	}

	public double AssignWidth
	{
		set { Width = value; border.Width = value; }
	}

	public void SetItem(Color clr)
	{
		colour = clr;
		border.Fill = new SolidColorBrush(clr);
	}

	public byte txtRed() { return colour.R; }
	public byte txtGreen() { return colour.G; }
	public byte txtBlue() { return colour.B; }
}

/// <summary>
/// One clickable folder name of the GroupManager path bar, followed by its separator.
/// </summary>
public sealed class ClickablePath : StackPanel
{
	public TextBlock PathText = new TextBlock();
	public TextBlock SeparatorText = new TextBlock();
	public string strName;
	public int tagid;

	public ClickablePath()
	{
		Orientation = Orientation.Horizontal;
		SeparatorText.Text = " > ";
		PathText.Cursor = Cursors.Hand;
		Children.Add(PathText);
		Children.Add(SeparatorText);
	}
}

public sealed partial class SeriesData
{
	/// <summary>
	/// The marker shapes that DrawMarker draws.
	/// </summary>
	public enum MarkerShape
	{
		None,
		Square,
		OpenSquare,
		Circle,
		OpenCircle,
		Diamond,
		OpenDiamond,
		Triangle,
		OpenTriangle,
		InvertedTriangle,
		OpenInvertedTriangle,
		Cross,
		Plus,
		Star
	}
}

/// <summary>
/// Shows the wait cursor while a long operation (a save, a conversion) runs in its using block.
/// </summary>
public sealed class DisposableScope : IDisposable
{
	private readonly Cursor previous;

	public DisposableScope()
	{
		previous = Mouse.OverrideCursor;
		Mouse.OverrideCursor = Cursors.Wait;
	}

	public void Dispose()
	{
		Mouse.OverrideCursor = previous;
	}
}

/// <summary>
/// One entry of the ComboColorPicker list: the colour (its SelectedValuePath) and the name shown.
/// </summary>
public sealed class ColorViewModel
{
	public Color Color { get; set; }

	public string Name { get; set; }
}

/// <summary>
/// The canvas of ImageCropper on which the crop area is drawn: pressing the left button starts a
/// rectangle (SelectionShape, styled with SetSelectionStyle) that follows the mouse until the button
/// is released. The rectangle is added after the image, so it is Children[1].
/// </summary>
public sealed class SelectionCanvas : Canvas
{
	private Point start;
	private Style selectionStyle;

	public Shape SelectionShape { get; set; }

	public void SetSelectionStyle(Style style)
	{
		selectionStyle = style;
		if (SelectionShape != null)
			SelectionShape.Style = style;
	}

	protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
	{
		base.OnMouseLeftButtonDown(e);
		if (SelectionShape != null)
			Children.Remove(SelectionShape);
		start = e.GetPosition(this);
		Rectangle rect = new Rectangle();
		if (selectionStyle != null)
			rect.Style = selectionStyle;
		else
		{
			rect.Stroke = Brushes.Black;
			rect.StrokeDashArray = new DoubleCollection(new double[] { 2, 2 });
		}
		SetLeft(rect, start.X);
		SetTop(rect, start.Y);
		SelectionShape = rect;
		Children.Add(rect);
		CaptureMouse();
	}

	protected override void OnMouseMove(MouseEventArgs e)
	{
		base.OnMouseMove(e);
		if (SelectionShape == null || !IsMouseCaptured)
			return;
		Point pt = e.GetPosition(this);
		SetLeft(SelectionShape, Math.Min(pt.X, start.X));
		SetTop(SelectionShape, Math.Min(pt.Y, start.Y));
		SelectionShape.Width = Math.Abs(pt.X - start.X);
		SelectionShape.Height = Math.Abs(pt.Y - start.Y);
	}

	protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
	{
		if (IsMouseCaptured)
			ReleaseMouseCapture();
		base.OnMouseLeftButtonUp(e);
	}
}

/// <summary>
/// The canvas of ImageCropper on which the chosen crop area is moved: a child other than the first
/// (the image) follows the mouse while the left button is held on it.
/// </summary>
public sealed class DragCanvas : Canvas
{
	private UIElement dragged;
	private Point offset;

	protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
	{
		base.OnPreviewMouseLeftButtonDown(e);
		UIElement hit = e.Source as UIElement;
		if (hit == null || hit == this || Children.IndexOf(hit) < 1)
			return;
		dragged = hit;
		Point pt = e.GetPosition(this);
		double left = GetLeft(hit), top = GetTop(hit);
		offset = new Point(pt.X - (double.IsNaN(left) ? 0 : left), pt.Y - (double.IsNaN(top) ? 0 : top));
		CaptureMouse();
		e.Handled = true;
	}

	protected override void OnPreviewMouseMove(MouseEventArgs e)
	{
		base.OnPreviewMouseMove(e);
		if (dragged == null)
			return;
		Point pt = e.GetPosition(this);
		FrameworkElement fe = dragged as FrameworkElement;
		double width = fe == null ? 0 : fe.ActualWidth, height = fe == null ? 0 : fe.ActualHeight;
		SetLeft(dragged, Math.Max(0, Math.Min(pt.X - offset.X, ActualWidth - width)));
		SetTop(dragged, Math.Max(0, Math.Min(pt.Y - offset.Y, ActualHeight - height)));
	}

	protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
	{
		base.OnPreviewMouseLeftButtonUp(e);
		if (dragged == null)
			return;
		dragged = null;
		ReleaseMouseCapture();
	}
}

/// <summary>
/// Whether the machine has a network connection, checked before the e-mail composer sends.
/// </summary>
public static class ConnectionChecker
{
	public static bool IsNetworkAvailable()
	{
		return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable();
	}
}

/// <summary>
/// Small date and number helpers of the data and printing screens: DataPath is the database folder
/// that Data_Tree lists ("\Data" below it), FloorRemainder the remainder that keeps the divisor's
/// sign (weekday from a day number), IsLeapYear the Gregorian rule. The printing pieces also use it
/// as the degree and time formatter that CalculationHelpers is (the same formatters, which it hands
/// on to).
/// </summary>
public sealed class DegreeFormatter
{
	private readonly CalculationHelpers helpers = new CalculationHelpers();

	public void FormatDegreeMinuteSecond(double value, out string result)
	{
		helpers.FormatDegreeMinuteSecond(value, out result);
	}

	public void ToTotalMinutes(double value, out int result)
	{
		helpers.ToTotalMinutes(value, out result);
	}

	public string FormatMinuteSecondRounded(double value)
	{
		return helpers.FormatMinuteSecondRounded(value);
	}

	public string FormatZodiacPosition(double value)
	{
		return helpers.FormatZodiacPosition(value);
	}

	public void FormatHourMinuteSecondRound(double value, out string result)
	{
		helpers.FormatHourMinuteSecondRound(value, out result);
	}

	public string FormatDegreeTimeSpan(double value)
	{
		return helpers.FormatDegreeTimeSpan(value);
	}

	public void FormatSignedHms(double value, out string result)
	{
		helpers.FormatSignedHms(value, out result);
	}

	public void FormatMinuteSecondOffset(double value, out string result)
	{
		helpers.FormatMinuteSecondOffset(value, out result);
	}

	public void FormatThreeDigitHms(double value, out string result)
	{
		helpers.FormatThreeDigitHms(value, out result);
	}

	public static string DataPath = string.Empty;

	public static double FloorRemainder(double value, double divisor)
	{
		return value - divisor * Math.Floor(value / divisor);
	}

	public static bool IsLeapYear(int year)
	{
		return (year % 4 == 0 && year % 100 != 0) || year % 400 == 0;
	}
}
