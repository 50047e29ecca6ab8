using System;
using System.Windows;

/// <summary>
/// Event arguments carrying a point.
/// </summary>
public sealed class PointEventArgs2 : EventArgs
{
	#region Fields and Consts

	/// <summary>
	/// The location of the event
	/// </summary>
	private Point m_location;

	#endregion

	/// <summary>
	/// Init.
	/// </summary>
	/// <param name="location">The location of the event</param>
	public PointEventArgs2(Point location)
	{
		// Point is a struct, so the stored location is a copy that later changes by the sender
		// cannot affect.
		m_location = location;
	}

	#region Properties

	/// <summary>
	/// Horizontal location of the event
	/// </summary>
	public double X
	{
		// Coordinates are doubles because WPF points use device-independent units, not whole
		// pixels.
		get { return m_location.X; }
	}

	/// <summary>
	/// Vertical location of the event
	/// </summary>
	public double Y
	{
		get { return m_location.Y; }
	}

	#endregion
}
