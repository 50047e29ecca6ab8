/*
 * Builds one printed page holding two ascendant tables, one per fixed latitude, as a WPF grid
 * placed into the page's Page panel. BuildPrintLayout3 first sizes fonts from the page scale and
 * writes a title. For each latitude it then adds a heading, a column-header row and a 28-row
 * block, filled from the values the panchang report returns for a fixed date and place. Rows are
 * appended as the code goes, and the running row variable tracks the last one used, so later
 * borders are positioned from that count. The global ayanamsa option is switched to 7 for the
 * calculations and set back at the end, and ChartType decides both the font sizes and which
 * strings are printed.
 */
using System.Runtime.CompilerServices;
namespace Horoscope
{
	public sealed partial class LeoPrinting : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
	{
		/// <summary>
		/// left and top are converted to page coordinates through ToPageX and ToPageY, while right
		/// and bottom go into the page margin unconverted. width and height, multiplied by
		/// WidthScale and HeightScale, size both the table grid and the outer page grid.
		/// </summary>
		private void BuildPrintLayout3(double left, double right, double top, double bottom, double width, double height)
		{
			double leftValue = left;
			double rightMargin = right;
			double bottomMargin = bottom;
			// ScaleX and ScaleY are read right after PrepareScale(width, height), so this call
			// order must be kept when moving code.
			StartPage();
			BaseOffset = 0;
			PrepareScale(width, height);
			double leftMargin = ToPageX(leftValue);
			double topMargin = ToPageY(top);
			double scale = ScaleX;
			// Only the fonts use the capped scale. Column widths at 44-62 use the full ScaleX,
			// so on large pages the text stops growing while the cells keep widening.
			if (ScaleX > ScaleY)
			{
				scale = ScaleY;
			}
			// Sizes are truncated to int. For example, with a scale of 0.9 and BaseSize + Padding
			// of 10 in the second branch, SmallFontSize2 is (int)9.0 = 9 and TitleFontSize2 is
			// (int)9.9 = 9. Types 0 and 11 share the second branch, but the title and note strings
			// later test only for 0, so type 11 gets these sizes with the non-zero strings.
			if (ChartType != 0 && ChartType != 11)
			{
				SmallFontSize2 = (int)((double)(BaseSize + 1 + Padding) * scale);
				TitleFontSize = (int)((double)(AltHeaderFontBase + Padding) * scale);
				TitleFontSize2 = (int)((double)(SubHeaderFontBase - 2 + Padding) * scale);
				CellFontSize = (int)((double)(ValueBaseSize + Padding) * scale);
			}
			else
			{
				SmallFontSize2 = (int)((double)(BaseSize + Padding) * scale);
				TitleFontSize = (int)((double)(HeaderFontBase + Padding) * scale);
				TitleFontSize2 = (int)((double)(BaseSize + 1 + Padding) * scale);
				CellFontSize = (int)((double)(ValueBaseSize + Padding) * scale);
			}
			CalculationHelpers formatter = new CalculationHelpers();
			System.Windows.Controls.Grid grid = new System.Windows.Controls.Grid();
			grid.Width = width * WidthScale;
			grid.Height = height * HeightScale;
			System.Windows.Controls.ColumnDefinition columnDefinition = new System.Windows.Controls.ColumnDefinition();
			// Column 0 holds the row labels at 40 units; columns 1 to 6 each hold one table column
			// at 100 units.
			columnDefinition.Width = new System.Windows.GridLength((double)40 * ScaleX);
			grid.ColumnDefinitions.Add(columnDefinition);
			columnDefinition = new System.Windows.Controls.ColumnDefinition();
			columnDefinition.Width = new System.Windows.GridLength((double)100 * ScaleX);
			grid.ColumnDefinitions.Add(columnDefinition);
			columnDefinition = new System.Windows.Controls.ColumnDefinition();
			columnDefinition.Width = new System.Windows.GridLength((double)100 * ScaleX);
			grid.ColumnDefinitions.Add(columnDefinition);
			columnDefinition = new System.Windows.Controls.ColumnDefinition();
			columnDefinition.Width = new System.Windows.GridLength((double)100 * ScaleX);
			grid.ColumnDefinitions.Add(columnDefinition);
			columnDefinition = new System.Windows.Controls.ColumnDefinition();
			columnDefinition.Width = new System.Windows.GridLength((double)100 * ScaleX);
			grid.ColumnDefinitions.Add(columnDefinition);
			columnDefinition = new System.Windows.Controls.ColumnDefinition();
			columnDefinition.Width = new System.Windows.GridLength((double)100 * ScaleX);
			grid.ColumnDefinitions.Add(columnDefinition);
			columnDefinition = new System.Windows.Controls.ColumnDefinition();
			columnDefinition.Width = new System.Windows.GridLength((double)100 * ScaleX);
			grid.ColumnDefinitions.Add(columnDefinition);
			System.Windows.Controls.TextBlock textBlock;
			// Starting at -1 means the two title rows bring row to 1; from then on it holds the
			// index of the last row given content.
			int row = -1;
			System.Windows.Controls.Grid pageGrid = new System.Windows.Controls.Grid();
			pageGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
			pageGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
			System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
			pageGrid.Margin = new System.Windows.Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
			pageGrid.Width = width * WidthScale;
			pageGrid.Height = height * HeightScale;
			pageGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			System.Windows.Controls.Grid.SetRow(viewbox, 0);
			System.Windows.Controls.Grid.SetColumn(viewbox, 0);
			viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			// Stretch.Fill scales the framed table to the Viewbox's space without keeping its
			// aspect ratio, so width and height scale independently.
			viewbox.Stretch = System.Windows.Media.Stretch.Fill;
			LeoPrinting printing = this;
			string[] latitudeValues = new string[2];
			latitudeValues[0] = "15:00N";
			latitudeValues[1] = "17:22N";
			// Latitudes is stored on the control and read by index in the loop for both the
			// direction word and the calculation. It, latitudeLabels, notes and cities must each
			// have two entries to match the loop bound of 2.
			printing.Latitudes = latitudeValues;
			string[] labelValues = new string[2];
			labelValues[0] = "15:00";
			labelValues[1] = "17:22";
			string[] latitudeLabels = labelValues;
			string[] emptyNotes = new string[2];
			emptyNotes[0] = "";
			emptyNotes[1] = "";
			string[] notes = emptyNotes;
			string[] emptyCities = new string[2];
			emptyCities[0] = "";
			emptyCities[1] = "";
			string[] cities = emptyCities;
			int columnIndex = 0;
			string text = "";
			int ruleColumns = 7;
			// Only ChartType 0 gets the English title, notes and city; every other type, 11
			// included, takes the else branch, whose strings fill the same slots. In both branches
			// only the second table has a city.
			if (ChartType == 0)
			{
				text = "Ascendent Table- Based on Sidereal Time";
				string[] englishNotes = new string[2];
				englishNotes[0] = "(Nellore 14:27, Hubali 15:20, Goa 15:21)";
				englishNotes[1] = "(Vishakhapattanam 17:43, Belgaam 15:52, Vijaywada 16:32)";
				notes = englishNotes;
				string[] englishCities = new string[2];
				englishCities[0] = "";
				englishCities[1] = "Hyderabad";
				cities = englishCities;
			}
			else
			{
				text = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
				string[] hindiNotes = new string[2];
				hindiNotes[0] = "¼uSYyksj 14%27] gqcyh 15%20] xksok 15%21½";
				hindiNotes[1] = "¼fo'kk[kkiêue 17%43] csyxke 15%52] fot;okM+k 16%32½";
				notes = hindiNotes;
				string[] hindiCities = new string[2];
				hindiCities[0] = "";
				hindiCities[1] = "gSnjkckn";
				cities = hindiCities;
			}
			// The title spans these two rows (0 and 1) across all seven columns.
			grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
			row++;
			grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
			row++;
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.FontSize = (double)TitleFontSize;
			textBlock.FontFamily = Fonts.TextFamily08;
			textBlock.FontWeight = System.Windows.FontWeights.Bold;
			textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			System.Windows.Controls.Grid.SetRow(textBlock, row - 1);
			System.Windows.Controls.Grid.SetRowSpan(textBlock, 2);
			System.Windows.Controls.Grid.SetColumn(textBlock, 0);
			System.Windows.Controls.Grid.SetColumnSpan(textBlock, 7);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Text = text;
			grid.Children.Add(textBlock);
			DallaRa.Panchang panchang = new DallaRa.Panchang();
			DallaRa.DtType dtType = default(DallaRa.DtType);
			DallaRa.SetClass setClass = new DallaRa.SetClass();
			// Astronomy is created only when absent and is kept on the control, so later calls
			// reuse the same instance.
			if (Astronomy == null)
			{
				Astronomy = new DallaRa.Astronomy();
			}
			DallaRa.TmType tmType = default(DallaRa.TmType);
			double[] hourValues = null;
			double[] signValues = null;
			System.Windows.Controls.Border border;
			// The current global ayanamsa index is saved and replaced by 7 for both table
			// calculations; it is written back only as the method's last step.
			byte savedAyanamsa = DallaRa.GlobalFunction.OptAyanamsaIndex;
			DallaRa.GlobalFunction.OptAyanamsaIndex = 7;
			// Each pass lays out one latitude's table: two heading rows, one column-header row and
			// a 28-row data block, 31 rows in all. The first pass uses rows 2-3, 4 and 5-32; the
			// second uses rows 33-34, 35 and 36-63.
			for (int i = 0; i < 2; i++)
			{
				// After the first pass, row is 33 but the last row is 32. Without this reset, the
				// second heading would land one row low.
				row = grid.RowDefinitions.Count - 1;
				grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
				row++;
				grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
				row++;
				textBlock = new System.Windows.Controls.TextBlock();
				textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				System.Windows.Controls.Grid.SetRow(textBlock, row - 1);
				System.Windows.Controls.Grid.SetRowSpan(textBlock, 2);
				System.Windows.Controls.Grid.SetColumn(textBlock, 0);
				System.Windows.Controls.Grid.SetColumnSpan(textBlock, 7);
				textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				System.Windows.Documents.Run run = new System.Windows.Documents.Run();
				// The heading joins segment 7 of the expanded lBirthDetails resource, the latitude
				// label in a font 4 points smaller, and a direction word.
				run.Text = GlobalState.ExpandTemplateSegments(ResourceStrings.GetString("lBirthDetails"), ref ResourceStrings)[7];
				run.FontFamily = Fonts.TextFamily11;
				run.FontSize = (double)TitleFontSize2;
				run.FontWeight = System.Windows.FontWeights.Bold;
				textBlock.Inlines.Add(run);
				System.Windows.Documents.Run valueRun = new System.Windows.Documents.Run();
				valueRun.Text = " " + latitudeLabels[i] + " ";
				valueRun.FontFamily = Fonts.TextFamily25;
				valueRun.FontSize = (double)(TitleFontSize2 - 4);
				valueRun.FontWeight = System.Windows.FontWeights.Bold;
				textBlock.Inlines.Add(valueRun);
				System.Windows.Documents.Run directionRun = new System.Windows.Documents.Run();
				// The direction word comes from the latitude this table is computed for.
				setClass.Latitude.StrToLatLongType(Latitudes[i]);
				directionRun.Text = GlobalState.ExpandTemplateSegments(ResourceStrings.GetString("DirectionLabelsFullNm"), ref ResourceStrings)[(int)DallaRa.GlobalFunction.DirectionLbl(setClass.Latitude.Direction)];
				directionRun.FontFamily = Fonts.TextFamily11;
				directionRun.FontSize = (double)TitleFontSize2;
				directionRun.FontWeight = System.Windows.FontWeights.Bold;
				textBlock.Inlines.Add(directionRun);
				// An empty city or note skips its run entirely; the city is prefixed with
				// SeparatorText.
				if (cities[i] != "")
				{
					System.Windows.Documents.Run cityRun = new System.Windows.Documents.Run();
					cityRun.Text = SeparatorText + " " + cities[i];
					cityRun.FontFamily = Fonts.TextFamily11;
					cityRun.FontSize = (double)TitleFontSize2;
					cityRun.FontWeight = System.Windows.FontWeights.Bold;
					textBlock.Inlines.Add(cityRun);
				}
				// The note uses SmallFontSize2 + 1 and no bold weight, so it reads lighter than
				// the rest of the heading.
				if (notes[i] != "")
				{
					System.Windows.Documents.Run noteRun = new System.Windows.Documents.Run();
					noteRun.Text = " " + notes[i];
					noteRun.FontFamily = Fonts.TextFamily11;
					noteRun.FontSize = (double)(SmallFontSize2 + 1);
					textBlock.Inlines.Add(noteRun);
				}
				grid.Children.Add(textBlock);
				// This top-only rule is bottom-aligned in the heading's second row, so it draws
				// the line between the heading and the column headers.
				border = new System.Windows.Controls.Border();
				border.BorderThickness = new System.Windows.Thickness(0.0, 0.25, 0.0, 0.0);
				border.CornerRadius = new System.Windows.CornerRadius(FrameCornerRadius);
				border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
				border.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
				System.Windows.Controls.Grid.SetRow(border, row);
				System.Windows.Controls.Grid.SetColumn(border, 0);
				System.Windows.Controls.Grid.SetColumnSpan(border, 7);
				grid.Children.Add(border);
				// One more row holds the six column headers, and row now points at it.
				grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
				row++;
				string[] headerValues = new string[3];
				headerValues[0] = "jk";
				headerValues[1] = "d";
				headerValues[2] = "fo";
				string[] headerParts = headerValues;
				// j runs from 1 to 6, so column 0 stays empty in the header row.
				for (int j = 1; j < 7; j++)
				{
					if (ChartType == 0)
					{
						textBlock = new System.Windows.Controls.TextBlock();
						textBlock.FontSize = (double)CellFontSize;
						textBlock.FontFamily = Fonts.TextFamily25;
						textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
						System.Windows.Controls.Grid.SetRow(textBlock, row);
						System.Windows.Controls.Grid.SetColumn(textBlock, j);
						textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
						textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
						valueRun = new System.Windows.Documents.Run("s  :  ");
						valueRun.BaselineAlignment = System.Windows.BaselineAlignment.Center;
						valueRun.FontSize = (double)CellFontSize;
						valueRun.FontWeight = System.Windows.FontWeights.Bold;
						valueRun.FontFamily = Fonts.TextFamily25;
						textBlock.Inlines.Add(valueRun);
						// The half-size runs with Superscript alignment raise the o and the
						// apostrophe above the colons, which are centred.
						valueRun = new System.Windows.Documents.Run("o");
						valueRun.BaselineAlignment = System.Windows.BaselineAlignment.Superscript;
						valueRun.FontSize = (double)CellFontSize * 0.5;
						valueRun.FontWeight = System.Windows.FontWeights.Bold;
						valueRun.FontFamily = Fonts.TextFamily25;
						textBlock.Inlines.Add(valueRun);
						valueRun = new System.Windows.Documents.Run("  :  ");
						valueRun.BaselineAlignment = System.Windows.BaselineAlignment.Center;
						valueRun.FontSize = (double)CellFontSize;
						valueRun.FontWeight = System.Windows.FontWeights.Bold;
						valueRun.FontFamily = Fonts.TextFamily25;
						textBlock.Inlines.Add(valueRun);
						valueRun = new System.Windows.Documents.Run("'");
						valueRun.BaselineAlignment = System.Windows.BaselineAlignment.Superscript;
						valueRun.FontSize = (double)CellFontSize * 0.5;
						valueRun.FontWeight = System.Windows.FontWeights.Bold;
						valueRun.FontFamily = Fonts.TextFamily25;
						textBlock.Inlines.Add(valueRun);
						grid.Children.Add(textBlock);
					}
					else
					{
						textBlock = new System.Windows.Controls.TextBlock();
						textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
						System.Windows.Controls.Grid.SetRow(textBlock, row);
						System.Windows.Controls.Grid.SetColumn(textBlock, j);
						textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
						textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
						valueRun = new System.Windows.Documents.Run();
						valueRun.Text = headerParts[0];
						valueRun.FontSize = (double)SmallFontSize2;
						valueRun.FontWeight = System.Windows.FontWeights.Bold;
						valueRun.FontFamily = Fonts.TextFamily06;
						textBlock.Inlines.Add(valueRun);
						valueRun = new System.Windows.Documents.Run(" : ");
						valueRun.FontSize = (double)CellFontSize;
						valueRun.FontWeight = System.Windows.FontWeights.Bold;
						valueRun.FontFamily = Fonts.TextFamily25;
						textBlock.Inlines.Add(valueRun);
						valueRun = new System.Windows.Documents.Run();
						valueRun.Text = headerParts[1];
						valueRun.FontSize = (double)SmallFontSize2;
						valueRun.FontWeight = System.Windows.FontWeights.Bold;
						valueRun.FontFamily = Fonts.TextFamily06;
						textBlock.Inlines.Add(valueRun);
						valueRun = new System.Windows.Documents.Run(" : ");
						valueRun.FontSize = (double)CellFontSize;
						valueRun.FontWeight = System.Windows.FontWeights.Bold;
						valueRun.FontFamily = Fonts.TextFamily25;
						textBlock.Inlines.Add(valueRun);
						valueRun = new System.Windows.Documents.Run();
						valueRun.Text = headerParts[2];
						valueRun.FontSize = (double)SmallFontSize2;
						valueRun.FontWeight = System.Windows.FontWeights.Bold;
						valueRun.FontFamily = Fonts.TextFamily06;
						textBlock.Inlines.Add(valueRun);
						grid.Children.Add(textBlock);
					}
				}
				// 28 rows give four groups of seven per column: one hour row followed by six value
				// rows.
				for (int k = 0; k < 28; k++)
				{
					grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
				}
				row++;
				// blockStartRow is the first data row (5 in the first pass, 36 in the second).
				// Each column restarts from it, so all six columns fill the same 28 rows side by
				// side.
				int blockStartRow = row;
				textBlock = new System.Windows.Controls.TextBlock();
				textBlock.FontSize = (double)SmallFontSize2;
				textBlock.FontFamily = Fonts.TextFamily06;
				textBlock.FontWeight = System.Windows.FontWeights.Bold;
				textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				System.Windows.Controls.Grid.SetRow(textBlock, row);
				System.Windows.Controls.Grid.SetColumn(textBlock, 0);
				textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				// Only the first data row of column 0 carries text here, segment 1 of PanchHMS;
				// the other group hour rows leave column 0 empty.
				textBlock.Text = GlobalState.ExpandTemplateSegments(ResourceStrings.GetString("PanchHMS"), ref ResourceStrings)[1];
				grid.Children.Add(textBlock);
				// Each table gets a fresh set with a fixed date, midnight time, longitude and zone
				// of 82:30E and zero time correction. Only the latitude differs, replacing the
				// 00:00N placeholder with Latitudes[i].
				setClass = new DallaRa.SetClass();
				setClass.DOB.StrToDtType("01/01/2001");
				setClass.TOB.StrToTmType("00:00:00");
				setClass.Latitude.StrToLatLongType("00:00N");
				setClass.Longitude.StrToLatLongType("82:30E");
				setClass.Zone.StrToLatLongType("82:30E");
				setClass.City = "Delhi";
				setClass.Country = "India";
				setClass.TCor = 0.0;
				setClass.Latitude.StrToLatLongType(Latitudes[i]);
				// SetAstroData and the report call are given no set of their own, so the set must
				// be in ActiveSet before they run; keep this order.
				DallaRa.GlobalFunction.ActiveSet = null;
				DallaRa.GlobalFunction.ActiveSet = setClass;
				Astronomy.SetAstroData();
				dtType.StrToDtType(setClass.DOB.DateToStr());
				// The loops below read hourValues at indexes 0, 6, …, 138 and signValues at
				// indexes 0 to 143, so the report must return at least 139 and 144 entries.
				panchang.CallAscTableReportForPrint(dtType, out hourValues, out signValues);
				// valueIndex is shared by all six columns, and only value cells advance it, so it
				// counts 24 per column. At the start of group m in column l it equals (l-1)*24 +
				// m*6: for column 3, group 2 that is 48 + 12 = 60, so the hour comes from
				// hourValues[60] and the cells show signValues[60] to [65].
				int valueIndex = 0;
				for (int l = 1; l < 7; l++)
				{
					row = blockStartRow;
					columnIndex = l;
					for (int m = 0; m < 4; m++)
					{
						textBlock = new System.Windows.Controls.TextBlock();
						textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
						System.Windows.Controls.Grid.SetRow(textBlock, row);
						System.Windows.Controls.Grid.SetColumn(textBlock, columnIndex);
						textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
						textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
						// The formatted string is parsed back into tmType so that only its Hour is
						// printed, followed by the first TimeUnitLabels entry in the small font.
						text = formatter.FormatMinuteSecondRounded(hourValues[valueIndex]);
						tmType.StrToTmType(text);
						run = new System.Windows.Documents.Run(tmType.Hour.ToString() + " ");
						run.FontSize = (double)CellFontSize;
						run.FontWeight = System.Windows.FontWeights.Bold;
						run.FontFamily = Fonts.TextFamily25;
						textBlock.Inlines.Add(run);
						run = new System.Windows.Documents.Run();
						run.Text = TimeUnitLabels[0];
						run.FontSize = (double)SmallFontSize2;
						run.FontWeight = System.Windows.FontWeights.Bold;
						run.FontFamily = Fonts.TextFamily05;
						textBlock.Inlines.Add(run);
						grid.Children.Add(textBlock);
						// Each group's hour row gets rules at both its top and its bottom edge,
						// spanning all seven columns.
						border = new System.Windows.Controls.Border();
						border.BorderThickness = new System.Windows.Thickness(0.0, 0.25, 0.0, 0.0);
						border.CornerRadius = new System.Windows.CornerRadius(FrameCornerRadius);
						border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
						border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
						border.VerticalAlignment = System.Windows.VerticalAlignment.Top;
						System.Windows.Controls.Grid.SetRow(border, row);
						System.Windows.Controls.Grid.SetColumn(border, 0);
						System.Windows.Controls.Grid.SetColumnSpan(border, 7);
						grid.Children.Add(border);
						border = new System.Windows.Controls.Border();
						border.BorderThickness = new System.Windows.Thickness(0.0, 0.25, 0.0, 0.0);
						border.CornerRadius = new System.Windows.CornerRadius(FrameCornerRadius);
						border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
						border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
						border.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
						System.Windows.Controls.Grid.SetRow(border, row);
						System.Windows.Controls.Grid.SetColumn(border, 0);
						System.Windows.Controls.Grid.SetColumnSpan(border, 7);
						grid.Children.Add(border);
						// Six value rows follow the hour row. With the trailing row++, each group
						// takes 7 rows, so group m's hour row is blockStartRow + 7m.
						for (int n = 0; n < 6; n++)
						{
							row++;
							// Row labels in column 0 are written only while column 1 is filled, so
							// each appears once per group: n*10 padded to two digits gives 00, 10,
							// 20, 30, 40, 50.
							if (columnIndex == 1)
							{
								textBlock = new System.Windows.Controls.TextBlock();
								textBlock.FontSize = (double)CellFontSize;
								textBlock.FontFamily = Fonts.TextFamily25;
								textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
								System.Windows.Controls.Grid.SetRow(textBlock, row);
								System.Windows.Controls.Grid.SetColumn(textBlock, 0);
								textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
								textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
								textBlock.Text = string.Format("{0:D2}", n * 10);
								grid.Children.Add(textBlock);
							}
							// valueIndex advances only here, once per value cell.
							text = formatter.FormatZodiacPosition(signValues[valueIndex]);
							valueIndex++;
							textBlock = new System.Windows.Controls.TextBlock();
							textBlock.FontSize = (double)CellFontSize;
							textBlock.FontFamily = Fonts.TextFamily25;
							textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
							System.Windows.Controls.Grid.SetRow(textBlock, row);
							System.Windows.Controls.Grid.SetColumn(textBlock, columnIndex);
							textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
							textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
							textBlock.Text = text;
							grid.Children.Add(textBlock);
						}
						// This steps past the last value row onto the next group's hour row; after
						// the fourth group, row is blockStartRow + 28.
						row++;
					}
					// Here row - blockStartRow is 28, so these right-edge rules span exactly the
					// data block. Column 1 also draws the right edge of label column 0.
					if (columnIndex == 1)
					{
						border = new System.Windows.Controls.Border();
						border.BorderThickness = new System.Windows.Thickness(0.25, 0.0, 0.0, 0.0);
						border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
						border.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
						border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
						System.Windows.Controls.Grid.SetRow(border, blockStartRow);
						System.Windows.Controls.Grid.SetColumn(border, 0);
						System.Windows.Controls.Grid.SetRowSpan(border, row - blockStartRow);
						grid.Children.Add(border);
					}
					border = new System.Windows.Controls.Border();
					border.BorderThickness = new System.Windows.Thickness(0.25, 0.0, 0.0, 0.0);
					border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
					border.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
					border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
					System.Windows.Controls.Grid.SetRow(border, blockStartRow);
					System.Windows.Controls.Grid.SetColumn(border, columnIndex);
					System.Windows.Controls.Grid.SetRowSpan(border, row - blockStartRow);
					grid.Children.Add(border);
				}
				// After the first table only, a heavier 0.5 rule goes on row 33. That row does not
				// exist until the next pass adds the second heading at rows 33 and 34, so the rule
				// ends up on top of that heading.
				if (i == 0)
				{
					border = new System.Windows.Controls.Border();
					border.BorderThickness = new System.Windows.Thickness(0.0, 0.5, 0.0, 0.0);
					border.CornerRadius = new System.Windows.CornerRadius(FrameCornerRadius);
					border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
					border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
					border.VerticalAlignment = System.Windows.VerticalAlignment.Top;
					System.Windows.Controls.Grid.SetRow(border, row);
					System.Windows.Controls.Grid.SetColumn(border, 0);
					System.Windows.Controls.Grid.SetColumnSpan(border, 7);
					grid.Children.Add(border);
				}
			}
			border = new System.Windows.Controls.Border();
			border.BorderThickness = new System.Windows.Thickness(0.0, 0.5, 0.0, 0.0);
			border.CornerRadius = new System.Windows.CornerRadius(FrameCornerRadius);
			border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
			border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			border.VerticalAlignment = System.Windows.VerticalAlignment.Top;
			// Row 2 is the first heading row, so this rule marks the top of the first table.
			System.Windows.Controls.Grid.SetRow(border, 2);
			System.Windows.Controls.Grid.SetColumn(border, 0);
			System.Windows.Controls.Grid.SetColumnSpan(border, 7);
			grid.Children.Add(border);
			border = new System.Windows.Controls.Border();
			border.BorderThickness = new System.Windows.Thickness(0.0, 0.5, 0.0, 0.5);
			border.CornerRadius = new System.Windows.CornerRadius(FrameCornerRadius);
			border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
			border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			border.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
			// row is 64 here, one past the last row index 63. WPF's Grid places an out-of-range
			// row in its last row, so this rule closes the bottom of the second table.
			System.Windows.Controls.Grid.SetRow(border, row);
			System.Windows.Controls.Grid.SetColumn(border, 0);
			System.Windows.Controls.Grid.SetColumnSpan(border, 7);
			grid.Children.Add(border);
			// Without a rounded frame, straight left and right rules are drawn from row 2 down;
			// with one, the frame's own border gives the outline.
			if (!RoundedFrame)
			{
				border = new System.Windows.Controls.Border();
				border.BorderThickness = new System.Windows.Thickness(0.5, 0.0, 0.5, 0.0);
				border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				border.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
				System.Windows.Controls.Grid.SetRow(border, 2);
				System.Windows.Controls.Grid.SetColumn(border, 0);
				System.Windows.Controls.Grid.SetRowSpan(border, row + 1);
				grid.Children.Add(border);
				border = new System.Windows.Controls.Border();
				border.BorderThickness = new System.Windows.Thickness(0.5, 0.0, 0.5, 0.0);
				border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				border.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
				border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
				System.Windows.Controls.Grid.SetRow(border, 2);
				System.Windows.Controls.Grid.SetColumn(border, 14);
				System.Windows.Controls.Grid.SetRowSpan(border, row + 1);
				grid.Children.Add(border);
			}
			// frame gets a visible outline only when RoundedFrame is set; otherwise it just wraps
			// the grid for the Viewbox.
			System.Windows.Controls.Border frame = new System.Windows.Controls.Border();
			if (RoundedFrame)
			{
				frame.BorderThickness = new System.Windows.Thickness(1.0, 1.0, 1.0, 1.0);
				frame.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				frame.CornerRadius = new System.Windows.CornerRadius(FrameCornerRadius);
			}
			// These rules are added after all cells and borders, with ruleColumns raised to 9 and
			// the final row passed in, so they follow the finished row count.
			ruleColumns = 9;
			AddVerticalRules(ref grid, 4, row + 1, ruleColumns);
			AddRowRules(ref grid, new int[3]
			{
				1,
				2,
				3
			}, ruleColumns + 1, 3);
			AddRangeRowRules(ref grid, 5, ruleColumns + 1, row);
			AddVerticalRulesAt(ref grid, 3, new int[3]
			{
				17,
				20,
				23
			}, 1);
			// The nesting is grid inside frame inside viewbox inside pageGrid, and nothing reaches
			// the page until pageGrid is added to Page.
			frame.Child = grid;
			viewbox.Child = frame;
			pageGrid.Children.Add(viewbox);
			Page.Children.Add(pageGrid);
			// This restores the ayanamsa index saved before the loop, once both tables have been
			// calculated.
			DallaRa.GlobalFunction.OptAyanamsaIndex = savedAyanamsa;
		}
	}
}
