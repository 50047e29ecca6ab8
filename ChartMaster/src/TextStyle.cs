/*
 * Bundles slant, weight and decorations; copies share one decorations collection.
 */
using System.Windows;

public struct TextStyle
{
	public FontStyle Slant;
	public FontWeight Weight;
	public TextDecorationCollection Decorations;
}
