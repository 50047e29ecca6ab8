/*
 * Builds printed page sections as WPF element trees and adds them to Page: a Sade Sati table, a
 * favourable-points title and panel, and a fitted body-text block. Each builder first calls
 * ComputeScale or SetupColumnLayout to set the shared scale and margin state. It then derives font
 * sizes from base sizes times a scale factor and assembles grids, stack panels and text blocks.
 * Text comes from LanguageResources and is split into segments by
 * GlobalState.ExpandTemplateSegments; in the favourable-points text, segment 0 is the title and
 * segment 1 the body. LayoutBodyText changes the shared LineSpacing field while fitting text and
 * sets it back to 22 when done.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Markup;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
namespace Horoscope
{
	public sealed partial class LeoPrinting : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
	{
		#region Methods

		/// <summary>
		/// Builds a 25-row, three-column table from four calculation passes. Passes 0 to 2 each
		/// take six rows, a title plus five data rows, which gives rows 0 to 17. Pass 3 adds a
		/// heading row, a header row and five data rows, which gives rows 18 to 24. The
		/// rule-drawing calls after the loop hard-code these row indices, so changing the number of
		/// rows per block means changing them too.
		/// </summary>
		private void BuildSadeSatiPage(double mgLeft, double mgRight, double mgTop, double mgBottom, double wd, double ht)
		{
			double ml = mgLeft;
			double mr = mgRight;
			double mb = mgBottom;
			this.BaseOffset = 0;
			ComputeScale(wd, ht);
			double mgL = ScaleHorizontal(ml);
			double mgT = ScaleVertical(mgTop);
			// The scale used for fonts is the smaller of ScaleX and ScaleY. Column widths
			// still use ScaleX unclamped.
			double pFactor = ScaleX;
			if (ScaleX > ScaleY)
				pFactor = ScaleY;

			Grid mainGrid = new Grid();

			// The title array serves two roles: entries 0 to 3 are block titles and entries 4 and
			// 5 are column headers for pass 3. Latitudes is read only at index 3, for the pass 3
			// heading. HeaderTexts is indexed by the planet numbers returned for each pass.
			String[] title = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tSadesati"), ref LanguageResources);
			Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("SadeSatiOptNm"), ref LanguageResources);
			HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lSadesati"), ref LanguageResources);

			// Each size is (base + Padding) * pFactor, truncated to int; for example, base 12,
			// Padding 2 and pFactor 0.8 give 11.2, which becomes 11. In this method only
			// SmallFontSize2 is clamped, to the range 10 to 26.
			SmallFontSize2 = (int)((this.BaseSize + Padding) * pFactor);
			HeaderFontSize = (int)((this.HeaderFontBase + Padding) * pFactor);
			LabelFontSize = (int)((this.LabelBaseSize + Padding) * pFactor);
			TitleFontSize2 = (int)((this.TitleBaseSize + Padding) * pFactor);
			CellFontSize = (int)((this.ValueBaseSize + Padding) * pFactor);

			if (SmallFontSize2 < 10)
			{
				SmallFontSize2 = 10;
			}
			else if (SmallFontSize2 > 26)
			{
				SmallFontSize2 = 26;
			}
			mainGrid.Width = wd * WidthScale;
			mainGrid.Height = ht * HeightScale;

			// The three columns total 185 + 90 + 185 = 460 units times ScaleX. The Viewbox
			// then scales the whole grid uniformly to fit the panel.
			ColumnDefinition cd = new ColumnDefinition();
			cd.Width = new GridLength(185 * ScaleX);
			mainGrid.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition();
			cd.Width = new GridLength(90 * ScaleX);
			mainGrid.ColumnDefinitions.Add(cd);
			cd = new ColumnDefinition();
			cd.Width = new GridLength(185 * ScaleX);
			mainGrid.ColumnDefinitions.Add(cd);

			TextBlock tb;
			// rCount starts at -1 so the first added RowDefinition becomes row 0. Every added row
			// increments it, so after the loop it holds the last row index, 24.
			int rCount = -1;

			Grid pnl = new Grid() { RowDefinitions = { new RowDefinition() }, ColumnDefinitions = { new ColumnDefinition() } };

			Viewbox vb = new Viewbox();
			vb.Stretch = Stretch.Uniform;

			pnl.Margin = new Thickness(mgL, mgT, mr, mb);
			pnl.Width = wd * WidthScale;
			pnl.Height = ht * HeightScale;
			pnl.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			Grid.SetRow(vb, 0);
			Grid.SetColumn(vb, 0);
			string[] strLines = null;
			byte[] planets = null;
			string[] sadesatiLords = null;
			// One Remedies instance serves all four passes. Each call refills planets, strLines
			// and sadesatiLords for that pass, and entries 0 to 4 of each are read.
			DallaRa.Remedies rem = new DallaRa.Remedies();

			for (byte pNo = 0; pNo < 4; pNo++)
			{
				rem.CallPrintSadesatiCalc(pNo, ref planets, ref strLines, ref sadesatiLords);

				// Pass 3 gets an extra full-width heading row before its own header and data rows.
				if (pNo == 3)
				{
					mainGrid.RowDefinitions.Add(new RowDefinition());
					rCount++;
					tb = new TextBlock();
					tb.FontSize = TitleFontSize2;
					tb.FontFamily = Fonts.TextFamily06;
					tb.FontWeight = GetFontWeight(Fonts.TextStyle06);
					tb.FontStyle = GetFontStyle(Fonts.TextStyle06);
					Grid.SetRow(tb, rCount);
					Grid.SetColumn(tb, 0);
					Grid.SetColumnSpan(tb, 3);
					tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
					tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
					tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
					tb.Text = Latitudes[pNo];
					mainGrid.Children.Add(tb);
				}

				//Add Title and data
				if (pNo < 3)
				{
					mainGrid.RowDefinitions.Add(new RowDefinition());
					rCount++;
					tb = new TextBlock();
					tb.FontSize = TitleFontSize2;
					tb.FontFamily = Fonts.TextFamily06;
					tb.FontWeight = GetFontWeight(Fonts.TextStyle06);
					tb.FontStyle = GetFontStyle(Fonts.TextStyle06);
					Grid.SetRow(tb, rCount);
					Grid.SetColumn(tb, 0);
					Grid.SetColumnSpan(tb, 3);
					tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
					tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
					tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
					tb.Text = title[pNo];
					mainGrid.Children.Add(tb);
					// The label spans columns 0 and 1 and is left-aligned, while the value spans
					// columns 1 and 2 and is right-aligned, so both share the middle column.
					for (int i = 0; i < 5; i++)
					{
						mainGrid.RowDefinitions.Add(new RowDefinition());
						rCount++;
						tb = new TextBlock();
						tb.FontSize = LabelFontSize;
						tb.FontFamily = Fonts.TextFamily03;
						tb.FontWeight = GetFontWeight(Fonts.TextStyle03);
						tb.FontStyle = GetFontStyle(Fonts.TextStyle03);
						Grid.SetRow(tb, rCount);
						Grid.SetColumn(tb, 0);
						Grid.SetColumnSpan(tb, 2);
						tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
						tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
						tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
						tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
						tb.Text = HeaderTexts[planets[i]];
						mainGrid.Children.Add(tb);

						tb = new TextBlock();
						tb.FontSize = CellFontSize;
						tb.FontFamily = Fonts.TextFamily25;
						tb.FontWeight = GetFontWeight(Fonts.TextStyle05);
						tb.FontStyle = GetFontStyle(Fonts.TextStyle05);
						Grid.SetRow(tb, rCount);
						Grid.SetColumn(tb, 1);
						Grid.SetColumnSpan(tb, 2);
						tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
						tb.Margin = new Thickness(0, 0, BorderPadRight, 0);
						tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
						tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
						tb.Text = sadesatiLords[i] + "-" + strLines[i];
						mainGrid.Children.Add(tb);
					}
				}
				else if (pNo == 3)
				{
					mainGrid.RowDefinitions.Add(new RowDefinition());
					rCount++;
					tb = new TextBlock();
					tb.FontSize = HeaderFontSize;
					tb.FontFamily = Fonts.TextFamily08;
					tb.FontWeight = GetFontWeight(Fonts.TextStyle08);
					tb.FontStyle = GetFontStyle(Fonts.TextStyle08);
					Grid.SetRow(tb, rCount);
					Grid.SetColumn(tb, 0);
					tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
					tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
					tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
					tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
					tb.Text = title[pNo];
					mainGrid.Children.Add(tb);
					tb = new TextBlock();
					tb.FontSize = HeaderFontSize;
					tb.FontFamily = Fonts.TextFamily08;
					tb.FontWeight = GetFontWeight(Fonts.TextStyle08);
					tb.FontStyle = GetFontStyle(Fonts.TextStyle08);
					Grid.SetRow(tb, rCount);
					Grid.SetColumn(tb, 1);
					tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
					tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
					tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
					tb.Text = title[4];
					mainGrid.Children.Add(tb);
					
					tb = new TextBlock();
					tb.FontSize = HeaderFontSize;
					tb.FontFamily = Fonts.TextFamily08;
					tb.FontWeight = GetFontWeight(Fonts.TextStyle08);
					tb.FontStyle = GetFontStyle(Fonts.TextStyle08);
					Grid.SetRow(tb, rCount);
					Grid.SetColumn(tb, 2);
					tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
					tb.Margin = new Thickness(0, 0, BorderPadRight, 0);
					tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
					tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
					tb.Text = title[5];
					mainGrid.Children.Add(tb);

					for (int i = 0; i < 5; i++)
					{
						mainGrid.RowDefinitions.Add(new RowDefinition());
						rCount++;
						tb = new TextBlock();
						tb.FontSize = LabelFontSize;
						tb.FontFamily = Fonts.TextFamily03;
						tb.FontWeight = GetFontWeight(Fonts.TextStyle03);
						tb.FontStyle = GetFontStyle(Fonts.TextStyle03);
						Grid.SetRow(tb, rCount);
						Grid.SetColumn(tb, 0);
						tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
						tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
						tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
						tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
						tb.Text = HeaderTexts[planets[i]];
						mainGrid.Children.Add(tb);

						tb = new TextBlock();
						tb.FontSize = SmallFontSize2;
						tb.FontFamily = Fonts.TextFamily05;
						tb.FontWeight = GetFontWeight(Fonts.TextStyle05);
						tb.FontStyle = GetFontStyle(Fonts.TextStyle05);
						Grid.SetRow(tb, rCount);
						Grid.SetColumn(tb, 1);
						tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
						tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
						tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
						// The returned string is converted to an index; for example, "2" selects
						// gocharPhalDesc[2].
						tb.Text = gocharPhalDesc[Convert.ToInt32(strLines[i])];
						mainGrid.Children.Add(tb);

						tb = new TextBlock();
						tb.FontSize = SmallFontSize2;
						tb.FontFamily = Fonts.TextFamily05;
						tb.FontWeight = GetFontWeight(Fonts.TextStyle05);
						tb.FontStyle = GetFontStyle(Fonts.TextStyle05);
						Grid.SetRow(tb, rCount);
						Grid.SetColumn(tb, 2);
						tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
						tb.Margin = new Thickness(0, 0, BorderPadRight, 0);
						tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
						tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
						tb.Text = shaniGocharPhalDesc[Convert.ToInt32(sadesatiLords[i])];
						mainGrid.Children.Add(tb);
					}
				}
			}

			// The Border is always created because it is the grid's parent. It only gets a visible
			// 1-unit edge and rounded corners of radius chartBthDeduct when isBorder is set.
			Border br = new Border();
			if (isBorder)
			{
				br.BorderThickness = new Thickness(1, 1, 1, 1);
				br.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				br.CornerRadius = new CornerRadius(chartBthDeduct);
			}
			// The row arguments below match the layout built above. Rows 0, 6 and 12 are block
			// titles, rows 5, 11 and 17 are the last data rows, row 18 is the heading and row 19
			// the pass 3 column header. The data rows run 1 to 5, 7 to 11, 13 to 17 and 20 to
			// rCount.
			int dsBRow = 2;

			// Vertical rules start at row 19, the pass 3 header, and rCount + 1 is the total row
			// count, 25.
			AddVerticalRules(ref mainGrid, 19, rCount + 1, dsBRow);
			AddRowRules(ref mainGrid, new int[] { 0, 5, 6, 11, 12, 17, 18, 19 }, dsBRow + 1, 8);
			AddRangeRowRules(ref mainGrid, 1, dsBRow + 1, 5);
			AddCenterVerticalRule(ref mainGrid, 1, 1, 5);
			AddRangeRowRules(ref mainGrid, 7, dsBRow + 1, 11);
			AddCenterVerticalRule(ref mainGrid, 7, 1, 5);
			AddRangeRowRules(ref mainGrid, 13, dsBRow + 1, 17);
			AddCenterVerticalRule(ref mainGrid, 13, 1, 5);
			AddRangeRowRules(ref mainGrid, 20, dsBRow + 1, rCount);
			// Nesting order is grid inside Border inside Viewbox inside pnl, so the Viewbox sizes
			// the border and grid together.
			br.Child = mainGrid;
			vb.Child = br;

			pnl.Children.Add(vb);
			Page.Children.Add(pnl);
		}

		/// <summary>
		/// Puts the title segment, index 0, of the favourable-points text on the page through
		/// AddStretchedTitle, passing the margins and size through unchanged.
		/// </summary>
		private void ShowFavourableSummary(double mgLeft, double mgRight, double mgTop, double mgBottom,
			double wd, double ht)
		{
			String str1 = this.LanguageResources.GetString("PrnFavourablePoints");

			AddStretchedTitle(GlobalState.ExpandTemplateSegments(str1, ref LanguageResources)[0], mgLeft, mgRight, mgTop, mgBottom, wd, ht);
		}

		/// <summary>
		/// Stacks the favourable-points title above its body text in a vertical StackPanel placed
		/// at the scaled origin. FitTextLines sizes the body against the height left after the
		/// title. The fitted text may carry a line-height marker, which is removed and applied to
		/// the text block.
		/// </summary>
		private void BuildFavourablePanel(double wd, double ht)
		{
			BaseOffset = 0;

			ComputeScale(wd, ht);
			string str;
			double mgL = ScaleHorizontal(0);
			double mgT = ScaleVertical(0);

			StackPanel sp1 = new StackPanel();
			sp1.Orientation = System.Windows.Controls.Orientation.Vertical;
			sp1.Margin = new Thickness(mgL, mgT, 0, 0);
			// pFactor here is a height budget, not a font scale. It starts at ht * ScaleY and
			// has the title font size subtracted before fitting the description.
			double pFactor = ht * ScaleY;
			double prnFac = ScaleX;
			if (ScaleX > ScaleY)
				prnFac = ScaleY;

			sp1.Width = wd * WidthScale;
			// Here SmallFontSize2 is built from TitleBaseSize plus Padding, while TitleFontSize
			// uses TitleFontBase without Padding. Both are scaled by prnFac, the smaller of ScaleX
			// and ScaleY.
			SmallFontSize2 = (int)((this.TitleBaseSize + Padding) * prnFac);
			TitleFontSize = (int)(this.TitleFontBase * prnFac);

			// SmallFontSize2 alone drives the clamp. When it hits a bound, TitleFontSize takes the
			// paired value: 14 with 10, and 36 with 26. Otherwise TitleFontSize keeps its computed
			// size.
			if (SmallFontSize2 < 10)
			{
				SmallFontSize2 = 10;
				TitleFontSize = 14;
			}
			else if (SmallFontSize2 > 26)
			{
				SmallFontSize2 = 26;
				TitleFontSize = 36;
			}
			// ScaleY values outside the range are replaced, not set to the bound: above 2.0
			// becomes 1.8 and below 0.6 becomes 0.8. For example, 2.5 gives 1.8, 0.5 gives 0.8,
			// and 1.9 stays 1.9.
			double txFac = ScaleY;
			if (txFac > 2.0)
				txFac = 1.8;
			else if (txFac < 0.6)
				txFac = 0.8;
			TextBlock tb;

			StackPanel spDd = new StackPanel();
			tb = new TextBlock();
			tb.FontSize = TitleFontSize;
			tb.FontFamily = Fonts.TextFamily11;
			tb.FontWeight = FontWeights.Bold;
			tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			tb.Margin = new Thickness(0, 0, 0, 5);
			tb.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnFavourablePoints"), ref LanguageResources)[0];
			tb.TextAlignment = TextAlignment.Justify;
			spDd.Children.Add(tb);
			sp1.Children.Add(spDd);

			// Only the title's font size is taken off the height budget; its 5-unit bottom margin
			// and its line height are not.
			pFactor -= TitleFontSize;

			string upayasDesc = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnFavourablePoints"), ref LanguageResources)[1];

			PredictionFont = Fonts.TextFamily11;
			// Fits the body into width wd * ScaleX and the remaining height, using txFac, and
			// returns the text to display through str.
			FitTextLines(wd * ScaleX, pFactor, upayasDesc, txFac, out str);
			int tbLnHt = LineSpacing;
			// A marker is parsed by reading the two characters after the 12-character
			// "<LineHeight=" prefix as the line height, then removing the marker. For example,
			// "<LineHeight=18>" gives 18. Without a marker, the block uses LineSpacing.
			if (str.Contains("<LineHeight="))
			{
				tbLnHt = Convert.ToInt32(str.Substring(str.IndexOf("<LineHeight=") + 12, 2));
				str = str.Replace("<LineHeight=" + tbLnHt + ">", "");
			}

			spDd = new StackPanel();
			TextBlock tbDd = new TextBlock();
			tbDd.Width = sp1.Width;
			tbDd.LineHeight = tbLnHt;
			tbDd.TextWrapping = TextWrapping.Wrap;
			tbDd.FontSize = SmallFontSize2;
			tbDd.FontFamily = PredictionFont;
			tbDd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			tbDd.VerticalAlignment = System.Windows.VerticalAlignment.Top;
			tbDd.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
			tbDd.Text = str;
			tbDd.TextAlignment = TextAlignment.Justify;
			spDd.Children.Add(tbDd);
			sp1.Children.Add(spDd);
			Page.Children.Add(sp1);
		}

		/// <summary>
		/// Fits the favourable-points body into a block of height BlockHeight2 by adjusting the
		/// shared LineSpacing, then lays the text out again at the chosen spacing into
		/// ContentPanel. Spacing first drops by one until every line fits. It then grows by one
		/// while the last measured height stays more than 30 below the block, and steps back at the
		/// first increase that overflows.
		/// </summary>
		private void LayoutBodyText(double mgLeft, double mgRight, double mgTop, double mgBottom, double wd, double ht)
		{
			SetupColumnLayout(mgLeft, mgRight, mgTop, mgBottom, wd, ht);
			string upayasDesc = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnFavourablePoints"), ref LanguageResources)[1];
			PredictionFont = Fonts.TextFamily02;
			ResetMeasure();

			string[] arsw = new String[1];
			arsw[0] = "\r\n";
			// Splitting on CRLF with StringSplitOptions.None keeps blank lines as empty strings;
			// for example, "a\r\n\r\nb" gives ["a", "", "b"].
			String[] chartData = upayasDesc.Split(arsw, StringSplitOptions.None);
			string line = "";
			string remVal = "";

			PredictionBlock = new TextBlock();
			PredictionBlock.Height = BlockHeight2;
			PredictionBlock.Width = ContentPanel.Width;
			PredictionBlock.TextWrapping = TextWrapping.Wrap;
			PredictionBlock.TextAlignment = TextAlignment.Justify;
			PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle02);
			PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle02);

			int worklen = 0;
			double printHeight = 0;
			bool gjRes = false;
			#region Descriptions
			// Each outer round lays out every line at the current LineSpacing, starting from a
			// fresh ResetMeasure call.
			while (true)
			{
				for (int i = 0; i < chartData.Length; i++)
				{
					line = chartData[i];
					// Empty entries are skipped while OverflowState is 0. Once it is nonzero,
					// whether changed by AppendFittedLine through ref or set to 100 here, empty
					// entries are counted in EmptyLineCount and passed on with an empty remVal.
					if (OverflowState != 0 || chartData[i] != "")
					{
						if (line.Length == 0)
							EmptyLineCount++;
						if (line.Length > 0)
							printHeight = AppendFittedLine(wd * ScaleX, BlockHeight2, line + "\r\n", LineSpacing2, out remVal, ref OverflowState, chartData.Length);
						else
							remVal = "";
						// worklen is taken as the count of characters placed, so any remainder
						// left after Substring(worklen) means the line did not fit.
						worklen = TextLayout.GetLoc(remVal, line, PredictionFont.Source, BodyFontSize, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);

						line = line.Substring(worklen);
						if (line.Length > 0)
						{
							// An overflow after spacing has already been grown means the last
							// increase went too far, so spacing steps back by one and fitting
							// stops with OverflowState 100.
							if (gjRes)
							{
								LineSpacing--;
								OverflowState = 100;
								break;
							}
							// LineSpacing is not reduced below 1; at that floor the text is left
							// overflowing and fitting stops.
							if (LineSpacing <= 1)
							{
								OverflowState = 100;
								break;
							}
							LineSpacing--;
							i = -1;
							ResetMeasure();
						}
					}
				}
				// The break inside the for loop only exits that loop, and this check then ends the
				// while. Otherwise spacing grows by one and the text is laid out again. For
				// example, with BlockHeight2 600, a printHeight of 540 (below 570) grows the
				// spacing, while 580 stops.
				if (!(printHeight < BlockHeight2 - 30) || OverflowState == 100)
					break;
				gjRes = true;
				LineSpacing++;
				ResetMeasure();
			}
			// The second pass builds a new SectionStack and PredictionBlock and repeats the same
			// per-line calls at the final LineSpacing, without checking for overflow.
			ResetMeasure();
			#endregion
			SectionStack = new StackPanel();
			PredictionBlock = new TextBlock();
			PredictionBlock.Height = BlockHeight2;
			PredictionBlock.Width = ContentPanel.Width;
			PredictionBlock.TextWrapping = TextWrapping.Wrap;
			PredictionBlock.TextAlignment = TextAlignment.Justify;

			PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle02);
			PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle02);

			for (int i = 0; i < chartData.Length; i++)
			{
				line = chartData[i];
				if (OverflowState != 0 || chartData[i] != "")
				{
					if (line.Length == 0)
						EmptyLineCount++;
					if (line.Length > 0)
						AppendFittedLine(wd * ScaleX, BlockHeight2, line + "\r\n", LineSpacing2, out remVal, ref OverflowState, chartData.Length);
					else
						remVal = "";
					TextLayout.GetLoc(remVal, line, PredictionFont.Source, BodyFontSize, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
				}
			}
			SectionStack.Children.Add(PredictionBlock);
			ContentPanel.Children.Add(SectionStack);
			Page.Children.Add(ContentPanel);
			// LineSpacing is a shared field changed by the fitting loop. Setting it back to 22
			// makes the next layout start from the same value.
			LineSpacing = 22;
		}
		#endregion
	}
}
