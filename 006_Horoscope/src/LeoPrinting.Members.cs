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

		/// <summary>
		/// The border switch and the spacing that goes with it, shared by every instance (see
		/// SetBordersEnabled): left and right cell padding, the gap between cells, the corner radius.
		/// </summary>
		static bool BordersEnabled;
		static double BorderPadLeft, BorderPadRight, CellGap;

		/// <summary>
		/// Sets the page factors for a block of the given size in design units. A report is laid
		/// out in the design units of its ScreenMaster size (PageWidth2 x PageHeight2, e.g. 595 x
		/// 842); WidthScale and HeightScale turn them into the units of the FixedPage that
		/// StartPage sized from the document, and PaddingUnit and MarginUnit are the same factors
		/// by which column widths and row heights (and, the smaller of the two, font sizes) scale.
		/// </summary>
		private void ComputeScale(double width, double height)
		{
			// A page that no ScreenMaster size has been read for is designed in page units.
			WidthScale = PageWidth2 > 0 ? Page.Width / PageWidth2 : 1;
			HeightScale = PageHeight2 > 0 ? Page.Height / PageHeight2 : 1;
			PaddingUnit = WidthScale;
			MarginUnit = HeightScale;
		}

		/// <summary>A horizontal position in design units, in page units (after ComputeScale).</summary>
		private double ScaleHorizontal(double x)
		{
			return x * WidthScale;
		}

		/// <summary>A vertical position in design units, in page units (after ComputeScale).</summary>
		private double ScaleVertical(double y)
		{
			return y * HeightScale;
		}

		/// <summary>The muhurta date that the time tables and the chart of a muhurta page are built for.</summary>
		private int SelectedDateIndex;

		/// <summary>
		/// Loads the print fonts: FontList holds the name of the language's selected font scheme
		/// (fontmaster), whose slots every report reads through Fonts.
		/// </summary>
		private void LoadPrintFonts()
		{
			if (FontList != "")
			{
				GlobalState.FontSchemeName = FontList;
			}
			Fonts = GlobalState.LoadFontSchemeWithCount();
		}

		/// <summary>The marks that the comparison tables put in a cell (set by the page that loads them).</summary>
		private string[] ComparisonSymbols;
	}
}
