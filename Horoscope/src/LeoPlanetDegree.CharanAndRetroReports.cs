/*
 * Builds two three-column report tables in the shared ChartGrid and, alongside, a tab-separated
 * plain-text copy of the same cells in ExportText. Each method clears the grid, writes a header
 * row, then walks the first RowCount entries of DateStrings, turning each numeric string into a
 * date and a time. When the year changes between entries, a heading row spanning all columns is
 * inserted, and the vertical separators of the previous year block are closed using iTwoNum as
 * that block's first row. The detailed table also reads ajle, charanTable and SignIndexes2 to
 * build a NakshatraNames3 cell, while the simple table reads only ajle to pick a direction label.
 * Fonts, colours and labels come from fontSettings, GlobalState.FontScheme and resources, and the
 * fields TextFontSize, HeaderLabels and ExportText are overwritten by whichever method ran last.
 */
using System;
using System.Data;
using System.Linq;
using System.Resources;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;
using Microsoft.VisualBasic;

namespace Horoscope
{
	public sealed partial class LeoPlanetDegree : UserControl
	{
		/// <summary>
		/// Fills ChartGrid with three columns. The first holds a NakshatraNames3 entry, a number
		/// taken from charanTable and, when ajle is 0, a bracketed arrRetroDirNm[0] tag; the other
		/// two hold the date and the time. With RowCount of 0 it shows the birth year and one
		/// placeholder row instead. Anything that exports must run after this method, because
		/// ExportText is rebuilt here.
		/// </summary>
		private void BuildDetailedRetroTable()
		{
			// A fresh builder on each call, so the export text only ever holds the table built
			// last and never a mix of two calls.
			ExportText = new StringBuilder();

			// Children, rows and columns are cleared together because Grid places children by
			// attached row and column indices; stale definitions would misplace the new cells.
			ChartGrid.Children.Clear();
			ChartGrid.RowDefinitions.Clear();
			ChartGrid.ColumnDefinitions.Clear();

			// A ColumnDefinition's default width is one star, so the three columns share the width
			// equally.
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

			string s;
			TextBlock textBlock;

			// sl1 is the index of the last row added. It starts at -1, and every
			// RowDefinitions.Add below is followed by sl1++, so it always equals
			// RowDefinitions.Count - 1 and the header lands on row 0.
			int sl1 = -1;

			// Only entries 1 to 3 of HeaderLabels are read here, so the expanded resource must
			// yield at least four segments.
			HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchangSunRasi"), ref resources);
			string[] arrRetroDirNm = GlobalState.ExpandTemplateSegments(resources.GetString("RetroDirNm"), ref resources);

			ChartGrid.RowDefinitions.Add(new RowDefinition());
			sl1++;

			textBlock = new TextBlock();
			textBlock.FontSize = fontSettings.TextSize22;
			textBlock.FontFamily = fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock as TextBlock, sl1);
			Grid.SetColumn(textBlock as TextBlock, 0);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
			// Each grid cell is mirrored into the export text followed by a tab, giving one
			// tab-separated field per column.
			textBlock.Text = HeaderLabels[1];
			ChartGrid.Children.Add(textBlock);
			ExportText.Append(HeaderLabels[1] + "\t");

			textBlock = new TextBlock();
			textBlock.FontSize = fontSettings.TextSize22;
			textBlock.FontFamily = fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock as TextBlock, sl1);
			Grid.SetColumn(textBlock as TextBlock, 1);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
			textBlock.Text = HeaderLabels[2];
			ChartGrid.Children.Add(textBlock);
			ExportText.Append(HeaderLabels[2] + "\t");

			textBlock = new TextBlock();
			textBlock.FontSize = fontSettings.TextSize22;
			textBlock.FontFamily = fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock as TextBlock, sl1);
			Grid.SetColumn(textBlock as TextBlock, 2);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
			textBlock.Text = HeaderLabels[3];
			ChartGrid.Children.Add(textBlock);
			ExportText.Append(HeaderLabels[3] + "\t");

			DallaRa.DtType dtSpan = new DallaRa.DtType(), dtPre = new DallaRa.DtType();
			DallaRa.TmType dtTime = new DallaRa.TmType();

			// Runs in TextFamily25 (brackets, digits, times) use TextFontSize. It is the full
			// TextSize23 when SignIndex is 0 or 11, otherwise 3 smaller, e.g. 20 becomes 17. The
			// cast to int truncates a fractional size.
			if (SignIndex == 0 || SignIndex == 11)
				TextFontSize = (int)fontSettings.TextSize23;
			else
				TextFontSize = (int)(fontSettings.TextSize23 - 3);

			Run owntbRun;

			// ps1 is the last column index, so ps1 + 1 matches the three columns made above.
			int ps1 = 2;

			// The header row's separators are drawn before any data rows exist.
			AddHorizontalSeparators(ref ChartGrid, new int[1], ps1 + 1, 1);
			AddVerticalSeparators(ref ChartGrid, 0, 1, ps1);

			// iTwoNum holds the first row of the current year block. Its start value 2 matches the
			// usual case: header on row 0, the first year heading on row 1, the first data row on
			// row 2.
			int iTwoNum = 2;

			// With no entries the table still shows a birth-year heading and one row built from
			// SignIndexes2[0], so that array needs an element even when RowCount is 0.
			if (RowCount == 0)
			{
				ChartGrid.RowDefinitions.Add(new RowDefinition());

				sl1++;

				// s is the plain export form. The grid shows the same words split into runs, so
				// the brackets and year use TextFamily25 and the resource label uses TextFamily23.
				s = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYearStr"), ref resources)[0] + " " + BirthDate.Year;

				textBlock = new TextBlock();
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);

				Grid.SetRow(textBlock as TextBlock, sl1);
				Grid.SetColumn(textBlock as TextBlock, 0);
				// Spanning all three columns lets the heading run across the table instead of
				// being squeezed into column 0.
				Grid.SetColumnSpan(textBlock as TextBlock, 3);
				textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

				owntbRun = new Run();
				owntbRun.FontFamily = fontSettings.TextFamily25;
				owntbRun.Text = "(";
				owntbRun.FontSize = TextFontSize;
				owntbRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
				(textBlock as TextBlock).Inlines.Add(owntbRun);

				owntbRun = new Run();
				owntbRun.FontFamily = fontSettings.TextFamily23;
				owntbRun.Text = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYearStr"), ref resources)[0];
				owntbRun.FontSize = fontSettings.TextSize23;
				owntbRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
				(textBlock as TextBlock).Inlines.Add(owntbRun);

				owntbRun = new Run();
				owntbRun.FontFamily = fontSettings.TextFamily25;
				owntbRun.Text = " " + BirthDate.Year + ")";
				owntbRun.FontSize = TextFontSize;
				owntbRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
				(textBlock as TextBlock).Inlines.Add(owntbRun);

				ChartGrid.Children.Add(textBlock);

				// In the export the heading gets its own line, with a blank line after it and no
				// brackets.
				ExportText.Append("\r\n" + s + "\r\n\r\n");

				ChartGrid.RowDefinitions.Add(new RowDefinition());

				sl1++;

				s = NakshatraNames3[Convert.ToInt32(SignIndexes2[0])];
				textBlock = new TextBlock();
				textBlock.FontSize = fontSettings.TextSize23;
				textBlock.FontFamily = fontSettings.TextFamily23;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(textBlock as TextBlock, sl1);
				Grid.SetColumn(textBlock as TextBlock, 0);
				textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				textBlock.Text = s;

				ChartGrid.Children.Add(textBlock);
				ExportText.Append(s + "\t");

				// The date and time cells of the placeholder row both show LabelSeparator twice.
				s = LabelSeparator + LabelSeparator;
				textBlock = new TextBlock();
				textBlock.FontSize = fontSettings.TextSize23;
				textBlock.FontFamily = fontSettings.TextFamily23;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

				Grid.SetRow(textBlock as TextBlock, sl1);
				Grid.SetColumn(textBlock as TextBlock, 1);
				textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				textBlock.Text = s;
				ChartGrid.Children.Add(textBlock);
				ExportText.Append(s + "\t");

				textBlock = new TextBlock();
				textBlock.FontSize = fontSettings.TextSize23;
				textBlock.FontFamily = fontSettings.TextFamily23;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(textBlock as TextBlock, sl1);
				Grid.SetColumn(textBlock as TextBlock, 2);
				textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				textBlock.Text = s;
				ChartGrid.Children.Add(textBlock);
				ExportText.Append(s + "\t");
			}

			// Each pass reads index i of DateStrings, ajle, charanTable and SignIndexes2, so each
			// must hold at least RowCount entries.
			for (int i = 0; i < RowCount; i++)
			{
				ChartGrid.RowDefinitions.Add(new RowDefinition());

				sl1++;

				ExportText.Append("\r\n");

				// The same numeric value is decoded again below for the time, so the date and time
				// of a row always come from one entry.
				dtSpan.NumToDateType(Convert.ToDouble(DateStrings[i]));

				// Drawn before the year test, so a row that turns into a year heading also gets
				// its horizontal separator.
				AddHorizontalSeparatorsFrom(ref ChartGrid, sl1, (ps1 + 1), sl1 + 1);

				// A heading row is inserted when this entry's year differs from the previous one.
				// dtPre starts as a new DtType, so the first entry gets a heading unless its year
				// equals that default.
				if (dtPre.Year != dtSpan.Year)
				{
					// Closes the vertical separators of the previous year block, from iTwoNum to
					// the heading row. The test skips this when no data rows lie in between, as
					// for the first heading.
					if (sl1 > iTwoNum)
						AddVerticalSeparators(ref ChartGrid, iTwoNum, sl1, ps1);

					s = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYearStr"), ref resources)[0] + " " + dtSpan.Year;

					textBlock = new TextBlock();
					Grid.SetRow(textBlock as TextBlock, sl1);
					Grid.SetColumn(textBlock as TextBlock, 0);
					Grid.SetColumnSpan(textBlock as TextBlock, 3);
					textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
					textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
					textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

					owntbRun = new Run();
					owntbRun.FontFamily = fontSettings.TextFamily25;
					owntbRun.Text = "(";
					owntbRun.FontSize = TextFontSize;
					owntbRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
					(textBlock as TextBlock).Inlines.Add(owntbRun);

					owntbRun = new Run();
					owntbRun.FontFamily = fontSettings.TextFamily23;
					owntbRun.Text = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYearStr"), ref resources)[0];
					owntbRun.FontSize = fontSettings.TextSize23;
					owntbRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
					(textBlock as TextBlock).Inlines.Add(owntbRun);

					owntbRun = new Run();
					owntbRun.FontFamily = fontSettings.TextFamily25;
					owntbRun.Text = " " + dtSpan.Year + ")";
					owntbRun.FontSize = TextFontSize;
					owntbRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
					(textBlock as TextBlock).Inlines.Add(owntbRun);

					ChartGrid.Children.Add(textBlock);

					// The heading has taken row sl1, so another row is added for the data, and
					// iTwoNum moves to it to start the new block.
					ChartGrid.RowDefinitions.Add(new RowDefinition());
					sl1++;
					AddHorizontalSeparatorsFrom(ref ChartGrid, sl1, (ps1 + 1), sl1 + 1);
					iTwoNum = sl1;

					ExportText.Append("\r\n" + s + "\r\n\r\n");
				}

				// The next pass compares its year against dtPre.
				dtPre = dtSpan;

				// When both ajle and charanTable are 0, the name comes from the entry before
				// SignIndexes2[i]: FloorRemainderFloat receives the index minus 1 and 27, e.g.
				// index 5 gives 4. In every other case the index is used unchanged.
				if (Convert.ToInt32(ajle[i]) == 0)
				{
					if (Convert.ToInt32(charanTable[i]) == 0)
						s = NakshatraNames3[Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(SignIndexes2[i]) - 1, 27f))];
					else
						s = NakshatraNames3[Convert.ToInt32(SignIndexes2[i])];
				}
				else
					s = NakshatraNames3[Convert.ToInt32(SignIndexes2[i])];

				// The first cell is assembled from runs, so text in TextFamily23 and numbers in
				// TextFamily25 can sit in one TextBlock.
				textBlock = new TextBlock();
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(textBlock as TextBlock, sl1);
				Grid.SetColumn(textBlock as TextBlock, 0);
				textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

				owntbRun = new Run();
				owntbRun.FontFamily = fontSettings.TextFamily23;
				owntbRun.Text = s;
				owntbRun.FontSize = fontSettings.TextSize23;
				owntbRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				(textBlock as TextBlock).Inlines.Add(owntbRun);

				// The number after the name is charanTable[i] itself when ajle is 0, or 4 when
				// charanTable is also 0 (paired with the stepped-back name above); otherwise it is
				// charanTable[i] + 1. For example, a charanTable value of 2 shows "-2" with ajle 0
				// and "-3" otherwise.
				if (Convert.ToInt32(ajle[i]) == 0)
				{
					if (Convert.ToInt32(charanTable[i]) == 0)
						s = "-4";
					else
						s = "-" + Convert.ToInt32(charanTable[i]);
				}
				else
					s = "-" + (Convert.ToInt32(charanTable[i]) + 1);

				owntbRun = new Run();
				owntbRun.FontFamily = fontSettings.TextFamily25;
				owntbRun.Text = s;
				owntbRun.FontSize = TextFontSize;
				owntbRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				(textBlock as TextBlock).Inlines.Add(owntbRun);

				// Only rows with ajle 0 get the arrRetroDirNm[0] tag, built from three runs so
				// that the brackets use TextFamily25.
				if (Convert.ToInt32(ajle[i]) == 0)
				{
					owntbRun = new Run();
					owntbRun.FontFamily = fontSettings.TextFamily25;
					owntbRun.Text = "(";
					owntbRun.FontSize = TextFontSize;
					owntbRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					(textBlock as TextBlock).Inlines.Add(owntbRun);

					owntbRun = new Run();
					owntbRun.FontFamily = fontSettings.TextFamily23;
					owntbRun.Text = arrRetroDirNm[0];
					owntbRun.FontSize = fontSettings.TextSize23;
					owntbRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					(textBlock as TextBlock).Inlines.Add(owntbRun);

					owntbRun = new Run();
					owntbRun.FontFamily = fontSettings.TextFamily25;
					owntbRun.Text = ")";
					owntbRun.FontSize = TextFontSize;
					owntbRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					(textBlock as TextBlock).Inlines.Add(owntbRun);
				}

				ChartGrid.Children.Add(textBlock);

				// The export cell repeats the same name and number choices as the grid runs,
				// joined into one string with the tag in brackets. Any change to those rules above
				// has to be made here as well.
				if (Convert.ToInt32(ajle[i]) == 0)
				{
					if (Convert.ToInt32(charanTable[i]) == 0)
						s = NakshatraNames3[Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(SignIndexes2[i]) - 1, 27f))];
					else
						s = NakshatraNames3[Convert.ToInt32(SignIndexes2[i])];
				}
				else
					s = NakshatraNames3[Convert.ToInt32(SignIndexes2[i])];

				if (Convert.ToInt32(ajle[i]) == 0)
				{
					if (Convert.ToInt32(charanTable[i]) == 0)
						s = s + "-4" + "(" + arrRetroDirNm[0] + ")";
					else
						s = s + "-" + Convert.ToInt32(charanTable[i]) + "(" + arrRetroDirNm[0].Trim() + ")";
				}
				else
					s = s + "-" + (Convert.ToInt32(charanTable[i]) + 1);

				ExportText.Append(s + "\t");

				// The day is padded to two digits, e.g. 7 becomes "07". Month is 1-based, so month
				// 3 reads MonthNames2[2].
				s = string.Format("{0:D2}", dtSpan.Day) + " " + MonthNames2[dtSpan.Month - 1];

				textBlock = new TextBlock();
				Grid.SetRow(textBlock as TextBlock, sl1);
				Grid.SetColumn(textBlock as TextBlock, 1);
				textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

				owntbRun = new Run();
				owntbRun.FontFamily = fontSettings.TextFamily25;
				owntbRun.Text = string.Format("{0:D2}", dtSpan.Day) + " ";
				owntbRun.FontSize = TextFontSize;
				owntbRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				(textBlock as TextBlock).Inlines.Add(owntbRun);

				owntbRun = new Run();
				owntbRun.FontFamily = fontSettings.TextFamily23;
				owntbRun.Text = MonthNames2[dtSpan.Month - 1];
				owntbRun.FontSize = fontSettings.TextSize23;
				owntbRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				(textBlock as TextBlock).Inlines.Add(owntbRun);

				ChartGrid.Children.Add(textBlock);

				ExportText.Append(s + "\t");

				//Column 2 : Hr:Min
				dtTime.NumToTimeType(Convert.ToDouble(DateStrings[i]));

				// OptCalculationMode picks TimeToStr when false and TimeToStrFull when true.
				if (DallaRa.GlobalFunction.OptCalculationMode == false)
					s = dtTime.TimeToStr();
				else
					s = dtTime.TimeToStrFull();

				textBlock = new TextBlock();
				textBlock.FontSize = TextFontSize;
				textBlock.FontFamily = fontSettings.TextFamily25;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(textBlock as TextBlock, sl1);
				Grid.SetColumn(textBlock as TextBlock, 2);
				textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				textBlock.Text = s;
				ChartGrid.Children.Add(textBlock);

				// Only the export copy has ":" replaced by TimeSeparator; the grid cell keeps the
				// formatter's string.
				ExportText.Append(s.Replace(":", TimeSeparator) + "\t");
			}

			//***** End of for (for ...) *****
			AddVerticalSeparators(ref ChartGrid, iTwoNum, sl1 + 1, ps1);
		}

		/// <summary>
		/// Builds the same grid layout with date, time and a direction label per entry, taking the
		/// labels from "RetroDirectStr". There is no empty case: with RowCount 0 only the header
		/// row and its separators remain. ExportText is rebuilt here too.
		/// </summary>
		private void BuildSimpleRetroTable()
		{
			ExportText = new StringBuilder();

			ChartGrid.Children.Clear();
			ChartGrid.RowDefinitions.Clear();
			ChartGrid.ColumnDefinitions.Clear();

			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

			string s;
			TextBlock textBlock;

			int sl1 = -1;

			// The header uses HeaderLabels entries 2 and 3, plus entry 4 of the "RetroTopHead"
			// segments for the third column.
			HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchangSunRasi"), ref resources);
			string[] arrRetroDirNm = GlobalState.ExpandTemplateSegments(resources.GetString("RetroDirectStr"), ref resources);

			ChartGrid.RowDefinitions.Add(new RowDefinition());

			sl1++;

			textBlock = new TextBlock();
			textBlock.FontSize = fontSettings.TextSize22;
			textBlock.FontFamily = fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock as TextBlock, sl1);
			Grid.SetColumn(textBlock as TextBlock, 0);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
			textBlock.Text = HeaderLabels[2];
			ChartGrid.Children.Add(textBlock);
			ExportText.Append(HeaderLabels[2] + "\t");

			textBlock = new TextBlock();
			textBlock.FontSize = fontSettings.TextSize22;
			textBlock.FontFamily = fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock as TextBlock, sl1);
			Grid.SetColumn(textBlock as TextBlock, 1);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

			textBlock.Text = HeaderLabels[3];
			ChartGrid.Children.Add(textBlock);
			ExportText.Append(HeaderLabels[3] + "\t");

			textBlock = new TextBlock();
			textBlock.FontSize = fontSettings.TextSize22;
			textBlock.FontFamily = fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock as TextBlock, sl1);
			Grid.SetColumn(textBlock as TextBlock, 2);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

			textBlock.Text = GlobalState.ExpandTemplateSegments(resources.GetString("RetroTopHead"), ref resources)[4];
			ChartGrid.Children.Add(textBlock);
			// The "RetroTopHead" resource is expanded a second time for the export copy, so the
			// grid and the export carry the same header text.
			ExportText.Append(GlobalState.ExpandTemplateSegments(resources.GetString("RetroTopHead"), ref resources)[4] + "\t");

			DallaRa.DtType dtSpan = new DallaRa.DtType(), dtPre = new DallaRa.DtType();
			DallaRa.TmType dtTime = new DallaRa.TmType();

			// TextFontSize is a shared field, so it is set again here by the same SignIndex rule.
			if (SignIndex == 0 || SignIndex == 11)
				TextFontSize = (int)fontSettings.TextSize23;
			else
				TextFontSize = (int)(fontSettings.TextSize23 - 3);

			Run owntbRun;

			int ps1 = 2;

			AddHorizontalSeparators(ref ChartGrid, new int[1], ps1 + 1, 1);

			AddVerticalSeparators(ref ChartGrid, 0, 1, ps1);

			int iTwoNum = 2;

			// The year-heading and separator handling is the same as in BuildDetailedRetroTable;
			// only the cells differ. Only DateStrings and ajle are read, and each needs RowCount
			// entries.
			for (int i = 0; i < RowCount; i++)
			{
				ChartGrid.RowDefinitions.Add(new RowDefinition());

				sl1++;

				ExportText.Append("\r\n");

				dtSpan.NumToDateType(Convert.ToDouble(DateStrings[i]));

				AddHorizontalSeparatorsFrom(ref ChartGrid, sl1, (ps1 + 1), sl1 + 1);

				if (dtPre.Year != dtSpan.Year)
				{
					if (sl1 > iTwoNum)
						AddVerticalSeparators(ref ChartGrid, iTwoNum, sl1, ps1);

					s = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYearStr"), ref resources)[0] + " " + dtSpan.Year;

					textBlock = new TextBlock();
					Grid.SetRow(textBlock as TextBlock, sl1);
					Grid.SetColumn(textBlock as TextBlock, 0);
					Grid.SetColumnSpan(textBlock as TextBlock, 3);
					textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
					textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
					textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

					owntbRun = new Run();
					owntbRun.FontFamily = fontSettings.TextFamily25;
					owntbRun.Text = "(";
					owntbRun.FontSize = TextFontSize;
					owntbRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
					(textBlock as TextBlock).Inlines.Add(owntbRun);

					owntbRun = new Run();
					owntbRun.FontFamily = fontSettings.TextFamily23;
					owntbRun.Text = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYearStr"), ref resources)[0];
					owntbRun.FontSize = fontSettings.TextSize23;
					owntbRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
					(textBlock as TextBlock).Inlines.Add(owntbRun);

					owntbRun = new Run();
					owntbRun.FontFamily = fontSettings.TextFamily25;
					owntbRun.Text = " " + dtSpan.Year + ")";
					owntbRun.FontSize = TextFontSize;
					owntbRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
					(textBlock as TextBlock).Inlines.Add(owntbRun);

					ChartGrid.Children.Add(textBlock);

					ChartGrid.RowDefinitions.Add(new RowDefinition());
					sl1++;
					AddHorizontalSeparatorsFrom(ref ChartGrid, sl1, (ps1 + 1), sl1 + 1);
					iTwoNum = sl1;

					ExportText.Append("\r\n" + s + "\r\n\r\n");
				}

				dtPre = dtSpan;

				// The date moves to column 0 here, with the same two-digit day and 1-based month
				// lookup as the detailed table.
				s = string.Format("{0:D2}", dtSpan.Day) + " " + MonthNames2[dtSpan.Month - 1];

				textBlock = new TextBlock();
				Grid.SetRow(textBlock as TextBlock, sl1);
				Grid.SetColumn(textBlock as TextBlock, 0);
				textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

				owntbRun = new Run();
				owntbRun.FontFamily = fontSettings.TextFamily25;
				owntbRun.Text = string.Format("{0:D2}", dtSpan.Day) + " ";
				owntbRun.FontSize = TextFontSize;
				owntbRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				(textBlock as TextBlock).Inlines.Add(owntbRun);

				owntbRun = new Run();
				owntbRun.FontFamily = fontSettings.TextFamily23;
				owntbRun.Text = MonthNames2[dtSpan.Month - 1];
				owntbRun.FontSize = fontSettings.TextSize23;
				owntbRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				(textBlock as TextBlock).Inlines.Add(owntbRun);

				ChartGrid.Children.Add(textBlock);
				ExportText.Append(s + "\t");

				// The time is decoded from the same DateStrings value as the date above.
				dtTime.NumToTimeType(Convert.ToDouble(DateStrings[i]));

				if (DallaRa.GlobalFunction.OptCalculationMode == false)
					s = dtTime.TimeToStr();
				else
					s = dtTime.TimeToStrFull();

				textBlock = new TextBlock();
				textBlock.FontSize = TextFontSize;
				textBlock.FontFamily = fontSettings.TextFamily25;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(textBlock as TextBlock, sl1);
				Grid.SetColumn(textBlock as TextBlock, 1);
				textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				textBlock.Text = s;
				ChartGrid.Children.Add(textBlock);

				// The separator swap again affects only the export copy.
				ExportText.Append(s.Replace(":", TimeSeparator) + "\t");

				// ajle values of 2 and above reuse the first labels: 0 and 2 give
				// arrRetroDirNm[0], 1 and 3 give arrRetroDirNm[1]. The expanded "RetroDirectStr"
				// therefore needs at least two segments for these values.
				if (Convert.ToInt32(ajle[i]) < 2)
					s = arrRetroDirNm[Convert.ToInt32(ajle[i])];
				else
					s = arrRetroDirNm[Convert.ToInt32(ajle[i]) - 2];

				textBlock = new TextBlock();
				textBlock.FontSize = fontSettings.TextSize23;
				textBlock.FontFamily = fontSettings.TextFamily23;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(textBlock as TextBlock, sl1);
				Grid.SetColumn(textBlock as TextBlock, 2);
				textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				textBlock.Text = s;
				ChartGrid.Children.Add(textBlock);

				ExportText.Append(s + "\t");
			}

			// Closes the separators of the final year block, as at the end of
			// BuildDetailedRetroTable.
			AddVerticalSeparators(ref ChartGrid, iTwoNum, sl1 + 1, ps1);
		}
	}
}
