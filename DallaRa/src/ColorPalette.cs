/*
 * Wraps a color array; copies share the array, null until set.
 */
using System.Windows.Media;

public struct ColorPalette
{
	public Color[] Palette;
}
