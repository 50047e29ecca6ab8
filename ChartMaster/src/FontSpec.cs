/*
 * Groups a font family, size and TextStyle into one value.
 */
using System.Windows.Media;

public struct FontSpec
{
	public FontFamily Family;
	public double Size;
	public TextStyle Style;
}
