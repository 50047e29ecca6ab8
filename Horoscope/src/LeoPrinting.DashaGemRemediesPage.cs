/*
 * Builds a printed page as a WPF grid placed in a Viewbox inside a margin container, and adds it
 * to Page. Scale factors come from the page size and set the font sizes, column widths and
 * margins. The grid is filled top to bottom: up to three favourable gem rows from
 * Remedies.DashaGems, an optional second gem section, a two-row column header, and seven three-row
 * blocks from CallDashaRemediesCalc. The fields HeaderTexts, StoneNames, CerealNames, LiquidNames,
 * ItemNames and the font sizes are reset here before use. The rules drawn when BordersEnabled is
 * set depend on gemsLastRow, the last row of the gem section.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;
using Brushes = System.Windows.Media.Brushes;
using FlowDirection = System.Windows.FlowDirection;
using System.Windows.Controls;
using Border = System.Windows.Controls.Border;
using ColumnDefinition = System.Windows.Controls.ColumnDefinition;
using Grid = System.Windows.Controls.Grid;

namespace Horoscope
{
	public sealed partial class LeoPrinting : UserControl
	{
		private void BuildDashaRemediesPage(double marginLeft, double marginRight, double marginTop, double marginBottom, double pageWidth, double pageHeight)
		{
			double left = marginLeft;
			double right = marginRight;
			double bottom = marginBottom;
			BaseOffset = 0;
			// Runs before the scaled margins, ScaleX and ScaleY are read below, so everything that
			// follows uses the scale for this page size.
			ComputeScale(pageWidth, pageHeight);
			double scaledLeft = ScaleHorizontal(left);
			double scaledTop = ScaleVertical(marginTop);
			double scale = ScaleX;
			// Uses the smaller of ScaleX and ScaleY for the fonts. For example, ScaleX 1.2 and ScaleY 0.9
			// give a scale of 0.9. The int casts truncate, so a base of 10 at scale 0.95 gives 9,
			// not 10.
			if (ScaleX > ScaleY)
			{
				scale = ScaleY;
			}
			// Padding is added to each base size before scaling. For example, a base of 8 with
			// Padding 2 at scale 0.9 gives (int)9.0 = 9.
			SmallFontSize2 = (int)((double)(BaseSize + Padding) * scale);
			HeaderFontSize = (int)((double)(HeaderFontBase + Padding) * scale);
			LabelFontSize = (int)((double)(LabelBaseSize + Padding) * scale);
			TitleFontSize2 = (int)((double)(TitleBaseSize + Padding) * scale);
			CellFontSize = (int)((double)(ValueBaseSize + Padding) * scale);
			new CalculationHelpers();
			// Slot 0 holds the first segment of the GemsOptNm template, and slots 1 to 9 are
			// filled from the dasha values below.
			Latitudes = new string[10];
			Grid table = new Grid();
			Latitudes[0] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("GemsOptNm"), ref LanguageResources)[0];
			HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lFavourableGems"), ref LanguageResources);
			StoneNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstFavStoneNm"), ref LanguageResources);
			// The table and the container both take WidthScale and HeightScale of the page size,
			// so they are the same size.
			table.Width = pageWidth * WidthScale;
			table.Height = pageHeight * HeightScale;
			string listText;
            ColumnDefinition column = new ColumnDefinition();
			// Column widths scale by ScaleX alone, not by the smaller font scale.
			column.Width = new GridLength(100.0 * ScaleX);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(80.0 * ScaleX);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(60.0 * ScaleX);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(400.0 * ScaleX);
			table.ColumnDefinitions.Add(column);
			TextBlock text;
			// Starts at -1 because each new RowDefinition is followed by row++, so row always
			// holds the index of the last row added.
			int row = -1;
			Grid container = new Grid();
			container.RowDefinitions.Add(new RowDefinition());
			container.ColumnDefinitions.Add(new ColumnDefinition());
			Viewbox viewbox = new Viewbox();
			viewbox.Stretch = Stretch.Uniform;
			// Left and top pass through ScaleHorizontal and ScaleVertical; right and bottom are used as given.
			container.Margin = new Thickness(scaledLeft, scaledTop, right, bottom);
			container.Width = pageWidth * WidthScale;
			container.Height = pageHeight * HeightScale;
			container.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
			viewbox.HorizontalAlignment = HorizontalAlignment.Left;
			viewbox.Stretch = Stretch.Fill;
			DashaData = new DallaRa.Dashas();
			double[] dashaValues = null;
			int dashaCount = 0;
			int index = 21;
			// CallDashaCalc fills dashaValues through the ref parameter, and the loop below reads
			// from that array.
			DashaData.CallDashaCalc(0, 0, 1, 0, ref dashaValues, ref dashaCount);
			int planet;
			// Reads every second value starting at index 21. Planet 1 reads index 21 and planet 9
			// reads index 37, so dashaValues needs at least 38 entries, and each value is
			// truncated to an int to index PlanetNames.
			for (planet = 1; planet <= 9; planet++)
			{
				Latitudes[planet] = PlanetNames[(int)dashaValues[index]];
				index += 2;
			}
			string[] periodLabels = new string[10];
			byte planetIndex = 0;
			byte[] stoneIndexes = null;
			string[] stoneDetails = null;
			byte colorIndex = 0;
			string colorNote = null;
			byte dayIndex = 0;
			byte[] itemIndexes = null;
			byte[] gemIndexes = null;

			DallaRa.Remedies remedies = new DallaRa.Remedies();
			byte[][] gemRows = null;
			// Each gemRows entry holds a StoneNames index at [0] and up to three akrs indexes at
			// [1..3], where zero marks an empty slot. The returned count sets how far the second
			// gem section reads.
			int gemCount = remedies.DashaGems(ref gemRows);
			int gemsLastRow = 0;
			index = 0;
			// The first section covers gem rows 0 to 2. Each pass adds a row and writes
			// HeaderTexts[index] in column 0 before the stone is checked.
			while (index < 3)
			{
				if (index < 3)
				{
					table.RowDefinitions.Add(new RowDefinition());
					row++;
					text = new TextBlock();
					text.FontSize = (double)LabelFontSize;
					text.FontFamily = Fonts.TextFamily03;
					text.FontWeight = GetFontWeight(Fonts.TextStyle03);
					text.FontStyle = GetFontStyle(Fonts.TextStyle03);
                    Grid.SetRow(text, row);
                    Grid.SetColumn(text, 0);
					text.HorizontalAlignment = HorizontalAlignment.Left;
					text.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
					text.VerticalAlignment = VerticalAlignment.Center;
					text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
					text.Text = HeaderTexts[index];
					table.Children.Add(text);
				}
				// The label row has already been added, so when this break fires that row keeps
				// its label but gets no stone or list text, and later first-section rows are
				// skipped.
				if (gemRows[index][0] == 8)
				{
					break;
				}
				text = new TextBlock();
				text.FontSize = (double)SmallFontSize2;
				text.FontFamily = Fonts.TextFamily05;
				text.FontWeight = GetFontWeight(Fonts.TextStyle05);
				text.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 1);
                Grid.SetColumnSpan(text, 2);
				text.HorizontalAlignment = HorizontalAlignment.Left;
				text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				text.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
				text.VerticalAlignment = VerticalAlignment.Center;
				// The stone name spans columns 1 and 2. Column 3 gets the akrs list.
				text.Text = StoneNames[gemRows[index][0]];
				table.Children.Add(text);
				listText = string.Empty;
				byte slot = 1;
				while (slot <= 3)
				{
					if (gemRows[index][slot] > 0)
					{
						// For example, slots {3, 0, 5} with separatorText "," build "A, B, ",
						// where A is akrs[3] and B is akrs[5]. The trim below turns this into "A,
						// B".
						listText += akrs[gemRows[index][slot]];
						listText = listText + separatorText + " ";
					}
					slot += 1;
				}
				// Drops the last two characters, which are the trailing separator and space when
				// separatorText is one character. At least one slot must be nonzero, or Substring gets a
				// negative length and throws.
				listText = listText.Substring(0, listText.Length - 2);
				text = new TextBlock();
				text.FontSize = (double)SmallFontSize2;

				text.FontFamily = Fonts.TextFamily05;
				text.FontWeight = GetFontWeight(Fonts.TextStyle05);
				text.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 3);
				text.HorizontalAlignment = HorizontalAlignment.Left;
				text.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
				text.VerticalAlignment = VerticalAlignment.Center;
				text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				text.Text = listText;
				table.Children.Add(text);
                index += 1;
			}
			TextBlock planetsHeader;
			// The second section runs only when DashaGems returns more than 2, and reads rows 3
			// through gemCount inclusive, so gemRows needs gemCount + 1 entries.
			if (gemCount > 2)
			{
				table.RowDefinitions.Add(new RowDefinition());
				row++;
				text = new TextBlock();
				text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
				text.FontSize = (double)LabelFontSize;
				text.FontFamily = Fonts.TextFamily03;
				text.FontWeight = GetFontWeight(Fonts.TextStyle03);
				text.FontStyle = GetFontStyle(Fonts.TextStyle03);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 0);
				text.HorizontalAlignment = HorizontalAlignment.Left;
				// The label is segment 1 of the lFavourabllepoints2 template followed by Colon. It
				// appears only on the first row of this section.
				text.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lFavourabllepoints2"), ref LanguageResources)[1] + Colon;
				table.Children.Add(text);
				index = 3;
				while (index <= gemCount)
				{
					// The row for index 3 was added together with the label above. Each later
					// index adds its own row.
					if (index > 3)
					{
						table.RowDefinitions.Add(new RowDefinition());
						row++;
					}
					text = new TextBlock();
					text.FontSize = (double)SmallFontSize2;
					text.FontFamily = Fonts.TextFamily05;
					text.FontWeight = GetFontWeight(Fonts.TextStyle05);
					text.FontStyle = GetFontStyle(Fonts.TextStyle05);
                    Grid.SetRow(text, row);
                    Grid.SetColumn(text, 1);
                    Grid.SetColumnSpan(text, 2);
					text.HorizontalAlignment = HorizontalAlignment.Left;
					text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
					text.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
					text.VerticalAlignment = VerticalAlignment.Center;
					text.Text = StoneNames[gemRows[index][0]];
					table.Children.Add(text);
					listText = string.Empty;
					byte gemSlot = 1;
					while (gemSlot <= 3)
					{
						if (gemRows[index][gemSlot] > 0)
						{
							listText += akrs[gemRows[index][gemSlot]];
							listText = listText + separatorText + " ";
						}
						gemSlot += 1;
					}
					// The same trim as above applies here, so each of these rows also needs at
					// least one nonzero slot.
					listText = listText.Substring(0, listText.Length - 2);
					text = new TextBlock();
					text.FontSize = (double)SmallFontSize2;
					text.FontFamily = Fonts.TextFamily05;
					text.FontWeight = GetFontWeight(Fonts.TextStyle05);
					text.FontStyle = GetFontStyle(Fonts.TextStyle05);
                    Grid.SetRow(text, row);
                    Grid.SetColumn(text, 3);
					text.HorizontalAlignment = HorizontalAlignment.Left;
					text.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
					text.VerticalAlignment = VerticalAlignment.Center;
					text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
					text.Text = listText;
					table.Children.Add(text);
                    index += 1;
				}
			}
			// Records the last gem row before the header rows are added. The border rules below
			// are positioned from this value.
			gemsLastRow = row;
			string[] columnHeaders = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPrintDashaRemedies"), ref LanguageResources);
			// HeaderTexts is replaced here, and the gem labels read from it earlier are already in
			// the grid.
			HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lRemDashaPlanets"), ref LanguageResources);
			CerealNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstCerealsNm"), ref LanguageResources);
			LiquidNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstLiquidsNm"), ref LanguageResources);
			ItemNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstItemNm"), ref LanguageResources);
			// Two rows are added for the column header. The header cells start at row - 1 and span
			// both rows.
			table.RowDefinitions.Add(new RowDefinition());
			row++;
			table.RowDefinitions.Add(new RowDefinition());
			row++;
			string[] dayNames;
			byte headerColumn = 0;
			// Columns 0 to 2 take the first three tPrintDashaRemedies segments.
			while (headerColumn < 3)
			{
				text = new TextBlock();
				text.FontSize = (double)HeaderFontSize;
				text.FontFamily = Fonts.TextFamily08;
				text.FontWeight = GetFontWeight(Fonts.TextStyle08);
				text.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(text, row - 1);
                Grid.SetRowSpan(text, 2);
                Grid.SetColumn(text, (int)headerColumn);
				text.HorizontalAlignment = HorizontalAlignment.Left;
				text.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
				text.VerticalAlignment = VerticalAlignment.Center;
				text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				text.Text = columnHeaders[headerColumn];
				table.Children.Add(text);
				headerColumn += 1;
			}
			text = new TextBlock();
			text.FontSize = (double)HeaderFontSize;
			text.FontFamily = Fonts.TextFamily08;
			text.FontWeight = GetFontWeight(Fonts.TextStyle08);
			text.FontStyle = GetFontStyle(Fonts.TextStyle08);
            Grid.SetRow(text, row - 1);
            Grid.SetRowSpan(text, 2);
            Grid.SetColumn(text, 3);
			text.HorizontalAlignment = HorizontalAlignment.Left;
			text.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
			text.VerticalAlignment = VerticalAlignment.Center;
			text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			planetsHeader = text;
			// Drops the last character of each of the first four lRemDashaPlanets segments and
			// joins them with DateSeparator between spaces. For example, "ab:" becomes "ab", and
			// each segment must be non-empty or Substring throws.
			planetsHeader.Text = HeaderTexts[0].Substring(0, HeaderTexts[0].Length - 1) + " " + DateSeparator + " " + HeaderTexts[1].Substring(0, HeaderTexts[1].Length - 1) + " " + DateSeparator + " " + HeaderTexts[2].Substring(0, HeaderTexts[2].Length - 1) + " " + DateSeparator + " " + HeaderTexts[3].Substring(0, HeaderTexts[3].Length - 1);
			table.Children.Add(text);
			listText = "";
			// Builds seven period blocks, for periods 1 through 7, each three rows tall.
			byte period = 1;
			while (period < 8)
			{
				// Fills every ref argument for this period: the planet, the two period labels, the
				// stone indexes and details, the colour, the day, the item indexes and the gem
				// indexes.
				remedies.CallDashaRemediesCalc(period, ref planetIndex, ref periodLabels, ref stoneIndexes, ref stoneDetails, ref colorIndex, ref colorNote, ref dayIndex, ref itemIndexes, ref gemIndexes);
				// Copies DayNames 0 to 6, then repeats DayNames[6] at slot 7 and DayNames[2] at
				// slot 8, so a dayIndex from 0 to 8 maps to a name. The array is rebuilt for every
				// period.
				dayNames = new string[9];
				byte day = 0;
				while (day < 7)
				{
					dayNames[day] = DayNames[day];
					day += 1;
				}
				dayNames[7] = DayNames[6];
				dayNames[8] = DayNames[2];
				byte line = 0;
				while (line < 3)
				{
					table.RowDefinitions.Add(new RowDefinition());
					row++;
					if (line == 0)
					{
						text = new TextBlock();
						text.FontSize = (double)LabelFontSize;
						text.FontFamily = Fonts.TextFamily03;
						text.FontWeight = GetFontWeight(Fonts.TextStyle03);
						text.FontStyle = GetFontStyle(Fonts.TextStyle03);
                        Grid.SetRow(text, row);
                        Grid.SetColumn(text, 0);
						text.HorizontalAlignment = HorizontalAlignment.Left;
						text.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
						text.VerticalAlignment = VerticalAlignment.Center;
						text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
						text.Text = PlanetNames[planetIndex];
						table.Children.Add(text);
					}
					else
					{
						text = new TextBlock();
						text.FontSize = (double)CellFontSize;
						text.FontFamily = Fonts.TextFamily25;
						text.FontWeight = GetFontWeight(Fonts.TextStyle05);
						text.FontStyle = GetFontStyle(Fonts.TextStyle05);
                        Grid.SetRow(text, row);
                        Grid.SetColumn(text, 0);
						text.HorizontalAlignment = HorizontalAlignment.Left;
						text.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
						text.VerticalAlignment = VerticalAlignment.Center;
						text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
						text.Text = periodLabels[line - 1];
						table.Children.Add(text);
					}
					text = new TextBlock();
					text.FontSize = (double)SmallFontSize2;
					text.FontFamily = Fonts.TextFamily05;
					text.FontWeight = GetFontWeight(Fonts.TextStyle05);
					text.FontStyle = GetFontStyle(Fonts.TextStyle05);
                    Grid.SetRow(text, row);
                    Grid.SetColumn(text, 1);
					text.HorizontalAlignment = HorizontalAlignment.Left;
					text.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
					text.VerticalAlignment = VerticalAlignment.Center;
					text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
					text.Text = StoneNames[stoneIndexes[line]];
					table.Children.Add(text);
					text = new TextBlock();
					text.FontSize = (double)CellFontSize;
					text.FontFamily = Fonts.TextFamily25;
					text.FontWeight = GetFontWeight(Fonts.TextStyle05);
					text.FontStyle = GetFontStyle(Fonts.TextStyle05);
                    Grid.SetRow(text, row);
                    Grid.SetColumn(text, 2);
					text.HorizontalAlignment = HorizontalAlignment.Left;
					text.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
					text.VerticalAlignment = VerticalAlignment.Center;
					text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
					text.Text = stoneDetails[line];
					table.Children.Add(text);
					if (line == 0)
					{
						text = new TextBlock();
                        Grid.SetRow(text, row);
                        Grid.SetColumn(text, 3);
						text.HorizontalAlignment = HorizontalAlignment.Left;
						text.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
						text.VerticalAlignment = VerticalAlignment.Center;
						Run run = new Run();
						run.FontSize = (double)SmallFontSize2;
						run.FontFamily = Fonts.TextFamily05;
						run.FontWeight = GetFontWeight(Fonts.TextStyle05);
						run.FontStyle = GetFontStyle(Fonts.TextStyle05);
						// The colour name uses the small font and is followed by a second run with
						// colorNote in parentheses in the cell font, for example "Name (note)".
						run.Text = ColorNames[colorIndex];
						run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
						text.Inlines.Add(run);
						run = new Run();
						run.FontFamily = Fonts.TextFamily25;
						run.Text = " (" + colorNote + ")";
						run.FontSize = (double)CellFontSize;
						run.FontWeight = GetFontWeight(Fonts.TextStyle05);
						run.FontStyle = GetFontStyle(Fonts.TextStyle05);
						run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
						text.Inlines.Add(run);
						table.Children.Add(text);
					}
					else if (line == 1)
					{
						// itemIndexes layout: [0] cereal, [1..3] items, [4] liquid. These are
						// joined with separatorText and a space, e.g. "cereal, item, item, item, liquid"
						// when separatorText is a comma.
						listText = "";
						// itemIndexes needs five entries. Separators go after the cereal, between
						// the three items and before the liquid, so the text has no trailing
						// separator.
						listText += CerealNames[itemIndexes[0]];
						listText = listText + separatorText + " ";
						byte item;
						for (item = 0; item < 3; item++)
						{
							listText += ItemNames[itemIndexes[item + 1]];
							if (item < 2)
							{
								listText = listText + separatorText + " ";
							}
						}
						listText = listText + separatorText + " ";
						listText += LiquidNames[itemIndexes[4]];
						text = new TextBlock();
						text.FontSize = (double)SmallFontSize2;
						text.FontFamily = Fonts.TextFamily05;
						text.FontWeight = GetFontWeight(Fonts.TextStyle05);
						text.FontStyle = GetFontStyle(Fonts.TextStyle05);
                        Grid.SetRow(text, row);
                        Grid.SetColumn(text, 3);
						text.HorizontalAlignment = HorizontalAlignment.Left;
						text.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
						text.VerticalAlignment = VerticalAlignment.Center;
						text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
						// The day name comes first, with separatorText but no space before the cereal.
						text.Text = dayNames[dayIndex] + separatorText + listText;
						table.Children.Add(text);
					}
					else if (line == 2)
					{
						// Joins exactly three akrs entries with separators only between them, so
						// no trim is needed here.
						listText = akrs[gemIndexes[0]];
						listText = listText + separatorText + " ";
						listText += akrs[gemIndexes[1]];
						listText = listText + separatorText + " ";
						listText += akrs[gemIndexes[2]];
						text = new TextBlock();
						text.FontSize = (double)SmallFontSize2;
						text.FontFamily = Fonts.TextFamily05;
						text.FontWeight = GetFontWeight(Fonts.TextStyle05);
						text.FontStyle = GetFontStyle(Fonts.TextStyle05);
                        Grid.SetRow(text, row);
                        Grid.SetColumn(text, 3);
						text.HorizontalAlignment = HorizontalAlignment.Left;
						text.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
						text.VerticalAlignment = VerticalAlignment.Center;
						text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
						text.Text = listText;
						table.Children.Add(text);
					}
					line += 1;
				}
				period += 1;
			}
			// Borders and rules are drawn only when BordersEnabled is set. Otherwise the bare table goes
			// into the viewbox.
			if (BordersEnabled)
			{
				Border border = new Border();
				border.BorderThickness = new Thickness(1.0, 1.0, 1.0, 1.0);
				border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				border.CornerRadius = new CornerRadius(BorderRadius);
				int lastColumn = 3;
				int firstColumn = 0;
				// ruleColumns holds {0, 2}, because element 0 keeps its default of zero.
				// gemsLastRow + 1 is the first header row.
				int[] ruleColumns = new int[2];
				ruleColumns[1] = 2;
				AddVerticalRulesAt(ref table, firstColumn, ruleColumns, gemsLastRow + 1);
				// row + 1 is one past the last period row, so this range runs from the header to
				// the end of the table.
				AddVerticalRules(ref table, gemsLastRow + 1, row + 1, lastColumn);
				// Rule ranges are split around the header. For example, with gemsLastRow 3, the
				// gem rows are 0 to 3, the header is rows 4 and 5, the periods are rows 6 to 26,
				// and row ends at 26.
				AddRangeRowRules(ref table, 0, lastColumn + 1, gemsLastRow);
				AddRangeRowRules(ref table, gemsLastRow + 3, lastColumn + 1, row);
				int[] ruleRows = new int[2];
				// ruleRows holds the last gem row and the second header row, which are the two
				// edges of the header band.
				ruleRows[0] = gemsLastRow;
				ruleRows[1] = gemsLastRow + 2;
				AddRowRules(ref table, ruleRows, lastColumn + 1, 2);
				border.Child = table;
				viewbox.Child = border;
			}
			else
			{
				viewbox.Child = table;
			}
			container.Children.Add(viewbox);
			// Each call appends a new container to Page.Children, so calling this twice adds the
			// page twice.
			Page.Children.Add(container);
		}
	}
}
