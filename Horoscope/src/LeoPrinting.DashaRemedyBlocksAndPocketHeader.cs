/*
 * Builds the dasha remedies print page as a WPF grid, and draws a pocket-size header title. The
 * page method first sets the scale and font sizes, then loads localized name lists, which it
 * splits into segments. The dasha calculation supplies planet indices. The remedies calculation is
 * then called once per period, and its ref outputs fill seven rows for that period. After all five
 * blocks are added, vertical and horizontal rules go in at fixed row positions. The finished table
 * is wrapped in a border, a viewbox and a container grid, and the container is added to Page.
 * Warning 1591, about missing XML documentation on visible members, is off for the whole file.
 */
#pragma warning disable 1591

namespace Horoscope
{
	/// <summary>
	/// Interaction logic for LeoPrinting.xaml
	/// </summary>
	public sealed partial class LeoPrinting : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
	{
		/// <summary>
		/// Builds the remedies page: one table with five blocks, one per period, each with seven
		/// labelled rows. Font sizes scale by the smaller of ScaleX and ScaleY, while column widths
		/// scale by ScaleX alone.
		/// </summary>
		private void BuildHoroscopePage3(double left, double right, double top, double bottom, double width,
			double height)
		{
			double leftMargin = left;
			double rightMargin = right;
			double bottomMargin = bottom;
			BaseOffset = 0;
			// ScaleX and ScaleY are read right after this call for fonts and column widths, so
			// this call must come before them.
			ComputeScale(width, height);
			// Only the left and top margins pass through the scale helpers; the right and bottom
			// values go into the container margin as given.
			double marginLeft = ScaleHorizontal(leftMargin);
			double marginTop = ScaleVertical(top);
			// Take the smaller of the two factors so text fits both ways. For example, ScaleX 1.2
			// and ScaleY 0.9 give a scale of 0.9.
			double scale = ScaleX;
			if (ScaleX > ScaleY)
			{
				scale = ScaleY;
			}
			// The cast to int truncates rather than rounds. For example, a base plus Padding of 12
			// at a scale of 0.9 gives 10.8, which becomes a font size of 10.
			SmallFontSize2 = (int)((BaseSize + Padding) * scale);
			HeaderFontSize = (int)((HeaderFontBase + Padding) * scale);
			LabelFontSize = (int)((LabelBaseSize + Padding) * scale);
			TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
			CellFontSize = (int)((ValueBaseSize + Padding) * scale);
			new CalculationHelpers();
			// Slot 0 takes the first segment of the GemsOptNm template, and slots 1 to 9 take
			// planet names from the dasha results. All ten slots are filled before the period loop
			// starts.
			Latitudes = new string[10];
			System.Windows.Controls.Grid table = new System.Windows.Controls.Grid();
			Latitudes[0] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("GemsOptNm"), ref LanguageResources)[0];
			HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lFavourableGems"), ref LanguageResources);
			// StoneNames is indexed by the stone indices that each remedies call returns, and it
			// fills the second row of every block.
			StoneNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstFavStoneNm"), ref LanguageResources);
			// The table gets the same scaled width and height as the container set below.
			table.Width = width * WidthScale;
			table.Height = height * HeightScale;
			string text;
			System.Windows.Controls.ColumnDefinition column = new System.Windows.Controls.ColumnDefinition();
			// Four columns: a label column 70 wide and three value columns 100 wide, all
			// multiplied by ScaleX.
			column.Width = new System.Windows.GridLength(70d * ScaleX);
			table.ColumnDefinitions.Add(column);
			column = new System.Windows.Controls.ColumnDefinition();
			column.Width = new System.Windows.GridLength(100d * ScaleX);
			table.ColumnDefinitions.Add(column);
			column = new System.Windows.Controls.ColumnDefinition();
			column.Width = new System.Windows.GridLength(100d * ScaleX);
			table.ColumnDefinitions.Add(column);
			column = new System.Windows.Controls.ColumnDefinition();
			column.Width = new System.Windows.GridLength(100d * ScaleX);
			table.ColumnDefinitions.Add(column);
			System.Windows.Controls.TextBlock cell;
			// Starts at -1 because each new row increments the counter before the row's cells use
			// it, so the first row is 0.
			int row = -1;
			// The container is a single-cell grid. The viewbox sits in row 0, column 0 and holds
			// the bordered table.
			System.Windows.Controls.Grid container = new System.Windows.Controls.Grid();
			container.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
			container.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
			System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
			viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
			container.Margin = new System.Windows.Thickness(marginLeft, marginTop, rightMargin, bottomMargin);
			container.Width = width * WidthScale;
			container.Height = height * HeightScale;
			container.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			System.Windows.Controls.Grid.SetRow(viewbox, 0);
			System.Windows.Controls.Grid.SetColumn(viewbox, 0);
			viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			// This assignment replaces the Uniform stretch set above. With Fill in effect, the
			// table is stretched to the container on both axes and does not keep its aspect ratio.
			viewbox.Stretch = System.Windows.Media.Stretch.Fill;
			DashaData = new DallaRa.Dashas();
			double[] dashaValues = null;
			int dashaCount = 0;
			int dashaIndex = 21;
			// dashaValues and dashaCount are filled through ref. The loop below reads dashaValues
			// up to index 37, so the result must have at least 38 entries.
			DashaData.CallDashaCalc(0, 0, 1, 0, ref dashaValues, ref dashaCount);
			int slot;
			for (slot = 1; slot <= 9; slot++)
			{
				// Reads every second value from index 21, that is 21, 23, up to 37, which gives
				// nine values for slots 1 to 9. Each double is truncated to an int and used as an
				// index into PlanetNames.
				Latitudes[slot] = PlanetNames[(int)dashaValues[dashaIndex]];
				dashaIndex += 2;
			}
			string[] gemTexts = new string[10];
			byte periodPlanet = 0;
			byte[] stoneIndices = null;
			string[] remedyTexts = null;
			byte colorIndex = 0;
			string colorText = null;
			byte dayIndex = 0;
			byte[] offeringIndices = null, metaIndices = null;
			DallaRa.Remedies remedies = new DallaRa.Remedies();
			byte[][] dashaGems = null;
			remedies.DashaGems(ref dashaGems);
			// The remedy headers and the lRemDashaPlanets segments are joined below into one label
			// list. The cereal, liquid and item name lists are indexed by offeringIndices in the
			// fifth row of each block.
			string[] remedyHeaders = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPrintDashaRemedies"), ref LanguageResources);
			HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lRemDashaPlanets"), ref LanguageResources);
			CerealNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstCerealsNm"), ref LanguageResources);
			LiquidNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstLiquidsNm"), ref LanguageResources);
			ItemNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstItemNm"), ref LanguageResources);
			string[] dayLabels;
			// The remedy headers come first and the HeaderTexts segments follow. Only entries 0 to
			// 6 are read as row labels, so the two arrays together must hold at least seven
			// strings.
			string[] rowLabels = new string[remedyHeaders.Length + HeaderTexts.Length];
			System.Array.Copy(remedyHeaders, rowLabels, remedyHeaders.Length);
			System.Array.Copy(HeaderTexts, 0, rowLabels, remedyHeaders.Length, HeaderTexts.Length);
			text = "";
			byte period, labelIndex, line;
			System.Windows.Documents.Run run;
			byte itemIndex;
			// Each of the five periods produces one block of seven rows, and a spacer row goes
			// between blocks.
			for (period = 1; period <= 5; period++)
			{
				// Every call overwrites the same ref variables, so the cells below always show the
				// current period's values. The rows read gemTexts 0 to 1, stoneIndices 0 to 2,
				// remedyTexts 0 to 2, offeringIndices 0 to 4 and metaIndices 0 to 2, so each must
				// be at least that long.
				remedies.CallDashaRemediesCalc(period, ref periodPlanet, ref gemTexts, ref stoneIndices, ref remedyTexts, ref colorIndex, ref colorText, ref dayIndex, ref offeringIndices,
					ref metaIndices);
				// Rebuilt with the same contents on every period. Entries 0 to 6 are the seven
				// DayNames, and entries 7 and 8 repeat DayNames[6] and DayNames[2], so dayIndex
				// may range from 0 to 8.
				dayLabels = new string[9];
				for (labelIndex = 0; labelIndex < 7; labelIndex++)
				{
					dayLabels[labelIndex] = DayNames[labelIndex];
				}
				dayLabels[7] = DayNames[6];
				dayLabels[8] = DayNames[2];
				for (line = 0; line <= 6; line++)
				{
					if (line <= 2)
					{
						table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
						row++;
						cell = new System.Windows.Controls.TextBlock();
						cell.FontSize = HeaderFontSize;
						cell.FontFamily = Fonts.TextFamily08;
						cell.FontWeight = GetFontWeight(Fonts.TextStyle08);
						cell.FontStyle = GetFontStyle(Fonts.TextStyle08);
						System.Windows.Controls.Grid.SetRow(cell, row);
						System.Windows.Controls.Grid.SetColumn(cell, 0);
						cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
						cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
						cell.Margin = new System.Windows.Thickness(BorderPadLeft, 0d, 0d, 0d);
						cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
						// The same seven labels, indexed by line, repeat in every block.
						cell.Text = rowLabels[line];
						table.Children.Add(cell);
						if (line == 0)
						{
							cell = new System.Windows.Controls.TextBlock();
							cell.FontSize = LabelFontSize;
							cell.FontFamily = Fonts.TextFamily03;
							cell.FontWeight = GetFontWeight(Fonts.TextStyle03);
							cell.FontStyle = GetFontStyle(Fonts.TextStyle03);
							System.Windows.Controls.Grid.SetRow(cell, row);
							System.Windows.Controls.Grid.SetColumn(cell, 1);
							cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
							cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
							cell.Margin = new System.Windows.Thickness(BorderPadLeft, 0d, 0d, 0d);
							cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
							// periodPlanet is a direct index into PlanetNames. The two gem texts
							// follow in columns 2 and 3.
							cell.Text = PlanetNames[periodPlanet];
							table.Children.Add(cell);
							cell = new System.Windows.Controls.TextBlock();
							cell.FontSize = CellFontSize;
							cell.FontFamily = Fonts.TextFamily25;
							cell.FontWeight = GetFontWeight(Fonts.TextStyle05);
							cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
							System.Windows.Controls.Grid.SetRow(cell, row);
							System.Windows.Controls.Grid.SetColumn(cell, 2);
							cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
							cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
							cell.Margin = new System.Windows.Thickness(BorderPadLeft, 0d, 0d, 0d);
							cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
							cell.Text = gemTexts[0];
							table.Children.Add(cell);
							cell = new System.Windows.Controls.TextBlock();
							cell.FontSize = CellFontSize;
							cell.FontFamily = Fonts.TextFamily25;
							cell.FontWeight = GetFontWeight(Fonts.TextStyle05);
							cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
							System.Windows.Controls.Grid.SetRow(cell, row);
							System.Windows.Controls.Grid.SetColumn(cell, 3);
							cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
							cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
							cell.Margin = new System.Windows.Thickness(BorderPadLeft, 0d, 0d, 0d);
							cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
							cell.Text = gemTexts[1];
							table.Children.Add(cell);
						}
						if (line == 1)
						{
							cell = new System.Windows.Controls.TextBlock();
							cell.FontSize = SmallFontSize2;
							cell.FontFamily = Fonts.TextFamily05;
							cell.FontWeight = GetFontWeight(Fonts.TextStyle05);
							cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
							System.Windows.Controls.Grid.SetRow(cell, row);
							System.Windows.Controls.Grid.SetColumn(cell, 1);
							cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
							cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
							cell.Margin = new System.Windows.Thickness(BorderPadLeft, 0d, 0d, 0d);
							cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
							// Each of the three stone indices selects one name from StoneNames,
							// one per value column.
							cell.Text = StoneNames[stoneIndices[0]];
							table.Children.Add(cell);
							cell = new System.Windows.Controls.TextBlock();
							cell.FontSize = SmallFontSize2;
							cell.FontFamily = Fonts.TextFamily05;
							cell.FontWeight = GetFontWeight(Fonts.TextStyle05);
							cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
							System.Windows.Controls.Grid.SetRow(cell, row);
							System.Windows.Controls.Grid.SetColumn(cell, 2);
							cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
							cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
							cell.Margin = new System.Windows.Thickness(BorderPadLeft, 0d, 0d, 0d);
							cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
							cell.Text = StoneNames[stoneIndices[1]];
							table.Children.Add(cell);
							cell = new System.Windows.Controls.TextBlock();
							cell.FontSize = SmallFontSize2;
							cell.FontFamily = Fonts.TextFamily05;
							cell.FontWeight = GetFontWeight(Fonts.TextStyle05);
							cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
							System.Windows.Controls.Grid.SetRow(cell, row);
							System.Windows.Controls.Grid.SetColumn(cell, 3);
							cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
							cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
							cell.Margin = new System.Windows.Thickness(BorderPadLeft, 0d, 0d, 0d);
							cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
							cell.Text = StoneNames[stoneIndices[2]];
							table.Children.Add(cell);
						}
						if (line == 2)
						{
							cell = new System.Windows.Controls.TextBlock();
							cell.FontSize = CellFontSize;
							cell.FontFamily = Fonts.TextFamily25;
							cell.FontWeight = GetFontWeight(Fonts.TextStyle05);
							cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
							System.Windows.Controls.Grid.SetRow(cell, row);
							System.Windows.Controls.Grid.SetColumn(cell, 1);
							cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
							cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
							cell.Margin = new System.Windows.Thickness(BorderPadLeft, 0d, 0d, 0d);
							cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
							// The first three remedy texts fill columns 1 to 3 in order.
							cell.Text = remedyTexts[0];
							table.Children.Add(cell);
							cell = new System.Windows.Controls.TextBlock();
							cell.FontSize = CellFontSize;
							cell.FontFamily = Fonts.TextFamily25;
							cell.FontWeight = GetFontWeight(Fonts.TextStyle05);
							cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
							System.Windows.Controls.Grid.SetRow(cell, row);
							System.Windows.Controls.Grid.SetColumn(cell, 2);
							cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
							cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
							cell.Margin = new System.Windows.Thickness(BorderPadLeft, 0d, 0d, 0d);
							cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
							cell.Text = remedyTexts[1];
							table.Children.Add(cell);
							cell = new System.Windows.Controls.TextBlock();
							cell.FontSize = CellFontSize;
							cell.FontFamily = Fonts.TextFamily25;
							cell.FontWeight = GetFontWeight(Fonts.TextStyle05);
							cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
							System.Windows.Controls.Grid.SetRow(cell, row);
							System.Windows.Controls.Grid.SetColumn(cell, 3);
							cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
							cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
							cell.Margin = new System.Windows.Thickness(BorderPadLeft, 0d, 0d, 0d);
							cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
							cell.Text = remedyTexts[2];
							table.Children.Add(cell);
						}
					}
					else
					{
						table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
						row++;
						cell = new System.Windows.Controls.TextBlock();
						cell.FontSize = HeaderFontSize;
						cell.FontFamily = Fonts.TextFamily08;
						cell.FontWeight = GetFontWeight(Fonts.TextStyle08);
						cell.FontStyle = GetFontStyle(Fonts.TextStyle08);
						System.Windows.Controls.Grid.SetRow(cell, row);
						System.Windows.Controls.Grid.SetColumn(cell, 0);
						cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
						cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
						cell.Margin = new System.Windows.Thickness(BorderPadLeft, 0d, 0d, 0d);
						cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
						cell.Text = rowLabels[line];
						table.Children.Add(cell);
						if (line == 3)
						{
							cell = new System.Windows.Controls.TextBlock();
							// Wrapping together with a span of three columns lets a long colour
							// description flow across all value columns instead of being cut off.
							cell.TextWrapping = System.Windows.TextWrapping.Wrap;
							System.Windows.Controls.Grid.SetRow(cell, row);
							System.Windows.Controls.Grid.SetColumn(cell, 1);
							System.Windows.Controls.Grid.SetColumnSpan(cell, 3);
							cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
							cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
							cell.Margin = new System.Windows.Thickness(BorderPadLeft, 0d, 0d, 0d);
							cell.FontWeight = GetFontWeight(Fonts.TextStyle05);
							cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
							run = new System.Windows.Documents.Run();
							run.FontSize = SmallFontSize2;
							run.FontFamily = Fonts.TextFamily05;
							// The colour row mixes fonts. The colour name and colorText use
							// TextFamily05 at SmallFontSize2, and the surrounding " (" and ")" use
							// TextFamily25 at CellFontSize.
							run.Text = ColorNames[colorIndex];
							run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
							cell.Inlines.Add(run);
							run = new System.Windows.Documents.Run();
							run.FontFamily = Fonts.TextFamily25;
							run.Text = " (";
							run.FontSize = CellFontSize;
							run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
							cell.Inlines.Add(run);
							run = new System.Windows.Documents.Run();
							run.FontSize = SmallFontSize2;
							run.FontFamily = Fonts.TextFamily05;
							run.Text = colorText;
							run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
							cell.Inlines.Add(run);
							run = new System.Windows.Documents.Run();
							run.FontFamily = Fonts.TextFamily25;
							run.Text = ")";
							run.FontSize = CellFontSize;
							run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
							cell.Inlines.Add(run);
							table.Children.Add(cell);
						}
						if (line == 4)
						{
							cell = new System.Windows.Controls.TextBlock();
							cell.FontSize = SmallFontSize2;
							cell.FontFamily = Fonts.TextFamily05;
							cell.FontWeight = GetFontWeight(Fonts.TextStyle05);
							cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
							System.Windows.Controls.Grid.SetRow(cell, row);
							System.Windows.Controls.Grid.SetColumn(cell, 1);
							System.Windows.Controls.Grid.SetColumnSpan(cell, 3);
							cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
							cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
							cell.Margin = new System.Windows.Thickness(BorderPadLeft, 0d, 0d, 0d);
							cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
							// dayIndex selects from the nine-entry dayLabels, so 7 and 8 show the
							// same day names as 6 and 2.
							cell.Text = dayLabels[dayIndex];
							table.Children.Add(cell);
						}
						if (line == 5)
						{
							// Builds cereal, three items and a liquid, each separated by separatorText and
							// a space. offeringIndices needs five entries: 0 is a cereal, 1 to 3
							// are items and 4 is a liquid.
							text = "";
							// The loop adds a separator only after the first two items, so the
							// separator before the liquid is added after the loop. This gives four
							// separators in all. For a separatorText of ";", the row reads as
							// cereal; item; item; item; liquid.
							text += CerealNames[offeringIndices[0]];
							text = text + separatorText + " ";
							for (itemIndex = 0; itemIndex < 3; itemIndex++)
							{
								text += ItemNames[offeringIndices[itemIndex + 1]];
								if (itemIndex < 2)
								{
									text = text + separatorText + " ";
								}
							}
							text = text + separatorText + " ";
							text += LiquidNames[offeringIndices[4]];
							cell = new System.Windows.Controls.TextBlock();
							cell.FontSize = SmallFontSize2;
							cell.FontFamily = Fonts.TextFamily05;
							cell.FontWeight = GetFontWeight(Fonts.TextStyle05);
							cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
							System.Windows.Controls.Grid.SetRow(cell, row);
							System.Windows.Controls.Grid.SetColumn(cell, 1);
							System.Windows.Controls.Grid.SetColumnSpan(cell, 3);
							cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
							cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
							cell.Margin = new System.Windows.Thickness(BorderPadLeft, 0d, 0d, 0d);
							cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
							cell.Text = text;
							table.Children.Add(cell);
						}
						if (line == 6)
						{
							// metaIndices needs three entries, each a valid index into akrs,
							// joined with separatorText and a space.
							text = akrs[metaIndices[0]];
							text = text + separatorText + " ";
							text += akrs[metaIndices[1]];
							text = text + separatorText + " ";
							text += akrs[metaIndices[2]];
							cell = new System.Windows.Controls.TextBlock();
							cell.FontSize = SmallFontSize2;
							cell.FontFamily = Fonts.TextFamily05;
							cell.FontWeight = GetFontWeight(Fonts.TextStyle05);
							cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
							System.Windows.Controls.Grid.SetRow(cell, row);
							System.Windows.Controls.Grid.SetColumn(cell, 1);
							System.Windows.Controls.Grid.SetColumnSpan(cell, 3);
							cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
							cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
							cell.Margin = new System.Windows.Thickness(BorderPadLeft, 0d, 0d, 0d);
							cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
							cell.Text = text;
							table.Children.Add(cell);
						}
					}
				}
				// A spacer row after blocks 1 to 4 makes each block start 8 rows after the
				// previous one. This gives 5 × 7 + 4 = 39 rows, so row ends at 38.
				if (period != 5)
				{
					table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
					row++;
				}
			}
			System.Windows.Controls.Border border = new System.Windows.Controls.Border();
			// The border always wraps the table, but it has thickness, colour and rounded corners
			// only when BordersEnabled is set.
			if (BordersEnabled)
			{
				border.BorderThickness = new System.Windows.Thickness(1d, 1d, 1d, 1d);
				border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				border.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
			}
			int lastColumn;
			int fullRuleRow;
			int[] fullRuleColumns;
			int block1Row;
			int[] block1Columns;
			int block2Row;
			int[] block2Columns;
			int block3Row;
			int[] block3Columns;
			int block4Row;
			int[] block4Columns;
			int block5Row;
			int[] block5Columns;
			// The rule positions below are fixed to this layout: four columns, so the last index
			// is 3, and blocks starting at rows 0, 8, 16, 24 and 32. Changing the number of rows
			// per block or adding spacers means changing these numbers too.
			lastColumn = 3;
			fullRuleRow = 0;
			fullRuleColumns = new int[] { 0 };
			// The rule at column 0 runs from row 0 for row + 1 rows, which is 39, so it spans the
			// whole table height.
			AddVerticalRulesAt(ref table, fullRuleRow, fullRuleColumns, (row + 1));
			block1Row = 0;
			block1Columns = new int[] { 1, 2 };
			AddVerticalRulesAt(ref table, block1Row, block1Columns, 3);
			// 8 is the block stride: seven rows plus one spacer row. The same pattern continues at
			// 16, 24 and 32.
			block2Row = 8;
			block2Columns = new int[] { 1, 2 };
			AddVerticalRulesAt(ref table, block2Row, block2Columns, 3);
			block3Row = 16;
			block3Columns = new int[] { 1, 2 };
			AddVerticalRulesAt(ref table, block3Row, block3Columns, 3);
			block4Row = 24;
			block4Columns = new int[] { 1, 2 };
			AddVerticalRulesAt(ref table, block4Row, block4Columns, 3);
			block5Row = 32;
			block5Columns = new int[] { 1, 2 };
			AddVerticalRulesAt(ref table, block5Row, block5Columns, 3);
			// Horizontal rules run from column 0 across lastColumn + 1, which is four columns,
			// down to the last row index, 38.
			AddRangeRowRules(ref table, 0, (lastColumn + 1), row);
			// The nesting is table inside border, border inside viewbox, and viewbox inside
			// container. The viewbox scales the whole bordered table to the container's size.
			border.Child = table;
			viewbox.Child = border;
			container.Children.Add(viewbox);
			// The page appears only once the container is added to Page. Everything before this
			// builds elements that are not yet shown.
			Page.Children.Add(container);
		}

		/// <summary>
		/// Splits the PrnPocketSizeHeaders template into segments and passes segment 1, the second
		/// one, to AddStretchedTitle with the bounds unchanged. The template must expand to at
		/// least two segments.
		/// </summary>
		private void PrintPocketHeader(double left, double right,
			double top, double bottom,
			double width, double height)
		{
			string headers = LanguageResources.GetString("PrnPocketSizeHeaders");
			AddStretchedTitle(GlobalState.ExpandTemplateSegments(headers, ref LanguageResources)[1], left, right, top, bottom, width, height);
		}
	}
}

#pragma warning restore 1591
