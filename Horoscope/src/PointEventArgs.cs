/*
 * Event data that carries a WPF point and exposes its coordinates as integers truncated toward
 * zero.
 */
using System;
using System.Windows;

public sealed class PointEventArgs : EventArgs {
    private Point point;
    public PointEventArgs(Point location) {
        point = location;
    }
    public int X {
        get {
            return (int)point.X;
        }
    }
    public int Y {
        get {
            return (int)point.Y;
        }
    }
}
