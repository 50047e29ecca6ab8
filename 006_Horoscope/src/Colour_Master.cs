using System;
using System.Windows.Media;

/// <summary>
/// The colour schemes of the colormaster table (LeoMaster): SchValue holds the colours of a scheme
/// separated by commas, in the order of ThemePalette's colour fields. Only the splitter that the
/// screens call is here; no file holds the colour-master screen itself.
/// </summary>
public static class Colour_Master
{
	/// <summary>
	/// The colours of a SchValue text, in order. An empty or unreadable item gives a transparent
	/// colour, so the indexes of the others stay in place.
	/// </summary>
	public static Color[] ColorSplitter(string schValue)
	{
		string[] items = (schValue ?? string.Empty).Split(',');
		Color[] colors = new Color[items.Length];
		for (int i = 0; i < items.Length; i++)
		{
			try
			{
				colors[i] = (Color)ColorConverter.ConvertFromString(items[i].Trim());
			}
			catch (FormatException)
			{
				colors[i] = Colors.Transparent;
			}
			catch (NotSupportedException)
			{
				colors[i] = Colors.Transparent;
			}
		}
		return colors;
	}
}
