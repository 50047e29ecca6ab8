using System.Windows;

namespace Horoscope
{
	/// <summary>
	/// Members of LeoPrinting that every report piece calls and that no piece holds: written from
	/// their callers.
	/// </summary>
	public sealed partial class LeoPrinting
	{
		/// <summary>The weight of one of the theme's font styles (Fonts.TextStyleNN).</summary>
		private FontWeight GetFontWeight(FontSpec spec)
		{
			return spec.Weight;
		}

		/// <summary>The style (normal, italic) of one of the theme's font styles.</summary>
		private FontStyle GetFontStyle(FontSpec spec)
		{
			return spec.Style;
		}
	}
}
