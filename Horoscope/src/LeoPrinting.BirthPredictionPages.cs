/*
 * Lays out birth-prediction readings as a run of printed pages. PrintPredictions asks a
 * DallaRa.Prediction object for each reading, and the reading lands in the shared string
 * DallaRa.GlobalFunction.gPredictionText. AddPredictionBlock then takes that string apart into a
 * heading and body chunks. A PredictionLayout carries the current panel and the vertical space
 * left from block to block, and StartNextPredictionPage swaps in a fresh panel when space runs
 * out. A false return anywhere means the preview page limit was reached, and every caller stops at
 * once.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Horoscope
{
	public sealed partial class LeoPrinting : UserControl
	{
		/// <summary>
		/// Page state shared by all blocks of one print run; StartNextPredictionPage replaces Panel
		/// and resets Remaining and RetryCount in place.
		/// </summary>
		private sealed class PredictionLayout
		{
			public double PageWidth;
			public double PageHeight;
			public double LeftMargin;
			public double TopMargin;
			public double RightMargin;
			public double BottomMargin;
			public StackPanel Panel;
			/// <summary>
			/// Vertical space still free on the current page, in the same scaled units as
			/// PageHeight * VerticalScale.
			/// </summary>
			public double Remaining;
			public double LineFactor;
			/// <summary>
			/// Counts how often the fit loop shrank Remaining; once nonzero, AcceptsPredictionFit
			/// takes any height.
			/// </summary>
			public int RetryCount;
		}

		private void PrintPredictions(double b, double e)
		{
			double leftOffset = 0.0;
			double edgeOffset = 0.0;
			double bottomMargin = 0.0;
			BaseOffset = 0;
			CalculateScale(b, e);
			PredictionLayout layout = new PredictionLayout();
			layout.PageWidth = b;
			layout.PageHeight = e;
			layout.LeftMargin = GetLeftMargin(leftOffset);
			layout.TopMargin = GetTopMargin(edgeOffset);
			layout.RightMargin = edgeOffset;
			layout.BottomMargin = bottomMargin;
			layout.Panel = new StackPanel();
			layout.Panel.Margin = new Thickness(layout.LeftMargin, layout.TopMargin, layout.RightMargin, layout.BottomMargin);
			// Set after CalculateScale, since VerticalScale comes from it.
			layout.Remaining = e * VerticalScale;
			ApplyPredictionScale(layout);
			StackPanel headerPanel = new StackPanel();
			headerPanel.HorizontalAlignment = HorizontalAlignment.Center;
			TextBlock header = new TextBlock();
			header.FontSize = TitleFontSize;
			header.FontFamily = Fonts.HeadingFont;
			header.FontWeight = FontWeights.Bold;
			header.HorizontalAlignment = HorizontalAlignment.Center;
			header.Margin = new Thickness(0.0, 0.0, 0.0, 20.0);
			header.Text = GlobalState.ExpandTemplateSegments(LanguageStrings.GetString("PrnBirthPredictionHead"), ref LanguageStrings)[0];
			header.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
			header.TextAlignment = TextAlignment.Justify;
			headerPanel.Children.Add(header);
			layout.Panel.Children.Add(headerPanel);
			// Charges the header's bottom margin of 20 plus one title line against the page.
			layout.Remaining -= 20 + TitleFontSize;
			DallaRa.Prediction prediction = new DallaRa.Prediction();
			// Categories 1-5 give one reading each with sign 0, categories 6-10 give one reading
			// per sign 0-11, and categories 11-15 give planet combinations of size i - 9, that is
			// 2 through 6.
			for (int i = 1; i <= 15; i++)
			{
				if (i < 6)
				{
					prediction.GetReadingOnBirth((short)i, ChartType, (byte)0);
					if (!AddPredictionBlock(layout))
					{
						return;
					}
				}
				else if (i < 11)
				{
					for (byte sign = 0; sign < 12; sign++)
					{
						prediction.GetReadingOnBirth((short)i, ChartType, sign);
						if (!AddPredictionBlock(layout))
						{
							return;
						}
					}
				}
				else
				{
					if (!AddPlanetCombinations(prediction, layout, (short)i, new byte[6], 0, i - 9, 1))
					{
						return;
					}
				}
			}
			// The last, partly filled panel is attached here; earlier panels were attached by
			// StartNextPredictionPage.
			Page.Children.Add(layout.Panel);
		}

		/// <summary>
		/// Recursively enumerates strictly increasing planet numbers from first up to 7 and emits
		/// one reading per combination. Slots at count and above are never written, so they stay 0
		/// from the fresh array. For count 2 this yields (1,2), (1,3) … (6,7), which is 21
		/// readings.
		/// </summary>
		private bool AddPlanetCombinations(DallaRa.Prediction prediction, PredictionLayout layout, short category, byte[] planets, int position, int count, int first)
		{
			if (position == count)
			{
				prediction.GetReadingOnPlanetWithPlanets(category, ChartType, planets[0], planets[1], planets[2], planets[3], planets[4], planets[5]);
				return AddPredictionBlock(layout);
			}
			// The upper bound leaves room for the later positions: with count 3 at position 0,
			// planet stops at 5 so that positions 1 and 2 can still take 6 and 7.
			for (int planet = first; planet <= 7 - (count - 1 - position); planet++)
			{
				planets[position] = (byte)planet;
				if (!AddPlanetCombinations(prediction, layout, category, planets, position + 1, count, planet + 1))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Scales fonts by the smaller of the two axis scales, then clamps. Below 10 the body size
		/// drops to 8, and above 26 it is capped at 26, with fixed title sizes in each case.
		/// </summary>
		private void ApplyPredictionScale(PredictionLayout layout)
		{
			double scale = HorizontalScale;
			if (HorizontalScale > VerticalScale)
			{
				scale = VerticalScale;
			}
			layout.Panel.Width = layout.PageWidth * WidthScale;
			layout.Panel.Height = layout.PageHeight * HeightScale;
			SmallFontSize2 = (int)((BodyFontSize + Padding) * scale);
			TitleFontSize = (int)(HeadFontSize * scale);
			TitleFontSize2 = (int)(SubHeadFontSize * scale);
			if (SmallFontSize2 < 10)
			{
				SmallFontSize2 = 8;
				TitleFontSize = 14;
				TitleFontSize2 = 12;
			}
			else if (SmallFontSize2 > 26)
			{
				SmallFontSize2 = 26;
				TitleFontSize = 36;
				TitleFontSize2 = 30;
			}
			// LineFactor clamps VerticalScale, so 2.5 becomes 1.8 and 0.5 becomes 0.8; values
			// between 0.6 and 2.0 pass through unchanged.
			double factor = VerticalScale;
			if (factor > 2.0)
			{
				factor = 1.8;
			}
			else if (factor < 0.6)
			{
				factor = 0.8;
			}
			layout.LineFactor = factor;
		}

		private bool IsPredictionPageFull(PredictionLayout layout)
		{
			// The first test reduces to Remaining < 30 * LineFactor; with factor 1.8 a page counts
			// as full below 54.
			return layout.Remaining - 20.0 * layout.LineFactor < 10.0 * layout.LineFactor || layout.Remaining < 30.0;
		}

		private bool StartNextPredictionPage(PredictionLayout layout)
		{
			Page.Children.Add(layout.Panel);
			AddSignSection(layout.PageWidth * HorizontalScale, layout.PageHeight, PageNumber);
			if (PreviewOnly)
			{
				// In preview, output stops once PageNumber2 reaches MaxPages; the current panel
				// has already been attached above.
				if (MaxPages == PageNumber2)
				{
					return false;
				}
				PageNumber2++;
			}
			else
			{
				PageNumber++;
				AddCurrentPage();
				PageNumber2++;
				PageLabels.Add(PageNumber, string.Concat(new object[] { PageLabelPrefix, "-[", PageNumber2, "]" }));
			}
			layout.RetryCount = 0;
			layout.Remaining = layout.PageHeight * VerticalScale;
			StartPage();
			AddTitle(ColumnGap2, BlockHeight);
			layout.Panel = new StackPanel();
			layout.Panel.Margin = new Thickness(layout.LeftMargin, layout.TopMargin, layout.RightMargin, layout.BottomMargin);
			BaseOffset = 0;
			// Scales are recomputed before ApplyPredictionScale, which reads them.
			CalculateScale(layout.PageWidth, layout.PageHeight);
			ApplyPredictionScale(layout);
			return true;
		}

		private bool AcceptsPredictionFit(PredictionLayout layout, double height)
		{
			// Accepts the height only if at least 20 * LineFactor would still be free. With
			// Remaining 200 and factor 1, a height of 190 is rejected on the first try; after one
			// retry any height passes, so the space shrinks by 40 * LineFactor at most once.
			return !(layout.Remaining - height < 20.0 * layout.LineFactor) && !(height > layout.Remaining) || layout.RetryCount != 0;
		}

		private double FitPredictionText(PredictionLayout layout, out string fitted)
		{
			while (true)
			{
				double height = FitTextLines(layout.PageWidth * HorizontalScale, layout.Remaining, DallaRa.GlobalFunction.gPredictionText, layout.LineFactor, out fitted);
				if (AcceptsPredictionFit(layout, height))
				{
					return height;
				}
				layout.Remaining -= 40.0 * layout.LineFactor;
				layout.RetryCount++;
			}
		}

		private bool AddPredictionBlock(PredictionLayout layout)
		{
			// Readings shorter than 5 characters are skipped, and the run goes on.
			if (DallaRa.GlobalFunction.gPredictionText.Length < 5)
			{
				return true;
			}
			// The first CRLF ends the heading; everything after it becomes the body, and trailing
			// CRLFs are trimmed so they do not take up lines.
			string heading = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.IndexOf("\r\n"));
			DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(DallaRa.GlobalFunction.gPredictionText.IndexOf("\r\n") + 2);
			while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
			{
				DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
			}
			if (IsPredictionPageFull(layout) && !StartNextPredictionPage(layout))
			{
				return false;
			}
			StackPanel headingPanel = new StackPanel();
			TextBlock headingBlock = new TextBlock();
			headingBlock.FontSize = TitleFontSize2;
			headingBlock.FontFamily = AltFont;
			headingBlock.FontWeight = FontWeights.Bold;
			headingBlock.HorizontalAlignment = HorizontalAlignment.Center;
			headingBlock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
			headingBlock.Margin = new Thickness(0.0, 0.0, 0.0, 10.0);
			headingBlock.Text = heading;
			headingBlock.TextAlignment = TextAlignment.Justify;
			headingPanel.Children.Add(headingBlock);
			layout.Panel.Children.Add(headingPanel);
			// Charges the heading's margin of 10 plus an allowance for one heading line.
			layout.Remaining -= 20 + TitleFontSize2;
			double height;
			string fitted;
			while (true)
			{
				if (IsPredictionPageFull(layout) && !StartNextPredictionPage(layout))
				{
					return false;
				}
				PredictionFont = AltFont;
				height = FitTextLines(layout.PageWidth * HorizontalScale, layout.Remaining, DallaRa.GlobalFunction.gPredictionText, layout.LineFactor, out fitted);
				if (AcceptsPredictionFit(layout, height))
				{
					break;
				}
				layout.Remaining -= 40.0 * layout.LineFactor;
				layout.RetryCount++;
			}
			layout.RetryCount = 0;
			AddPredictionText(layout, height, fitted);
			while (true)
			{
				// Drops as many leading characters as the fitted chunk holds; any rest continues
				// on a new page.
				DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(fitted.Length);
				if (DallaRa.GlobalFunction.gPredictionText.Length <= 0)
				{
					break;
				}
				if (!StartNextPredictionPage(layout))
				{
					return false;
				}
				PredictionFont = AltFont;
				height = FitPredictionText(layout, out fitted);
				layout.RetryCount = 0;
				AddPredictionText(layout, height, fitted);
			}
			// Only the last chunk's height is charged, because earlier chunks each filled a page
			// that has since been replaced.
			layout.Remaining -= height;
			return true;
		}

		/// <summary>
		/// A read-only, wrapping TextBox with scrolling disabled shows exactly the fitted chunk at
		/// the computed height.
		/// </summary>
		private void AddPredictionText(PredictionLayout layout, double height, string text)
		{
			StackPanel textPanel = new StackPanel();
			TextBox textBox = new TextBox();
			textBox.IsReadOnly = true;
			textBox.Width = layout.Panel.Width;
			textBox.Height = height;
			textBox.TextWrapping = TextWrapping.Wrap;
			textBox.FontSize = SmallFontSize2;
			textBox.FontFamily = PredictionFont;
			textBox.HorizontalAlignment = HorizontalAlignment.Center;
			textBox.VerticalAlignment = VerticalAlignment.Center;
			textBox.Foreground = new SolidColorBrush(GlobalState.Palette.SecondaryBrushColor);
			textBox.Text = text;
			textBox.TextAlignment = TextAlignment.Justify;
			textBox.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
			textBox.BorderBrush = Brushes.White;
			textPanel.Children.Add(textBox);
			layout.Panel.Children.Add(textPanel);
		}
	}
}
