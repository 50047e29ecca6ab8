/*
 * Builds a printed table of ascendant values for one latitude and adds it to Page.
 * BuildAscendantTable7 sizes fonts from the page scale and forces the global ayanamsa option. It
 * then publishes a fixed settings set through DallaRa.GlobalFunction.ActiveSet and asks
 * Panchang.CallAscTableReportForPrint for two arrays: one shown as clock hours, one shown as
 * zodiac positions. The values fill a nine-column WPF Grid as three blocks of eight columns, each
 * column holding a heading row, a unit row and six rows of values. The grid is wrapped in a
 * Border, a Viewbox and a host Grid before it joins Page, and the ayanamsa option is restored
 * last.
 */
namespace Horoscope;

public sealed partial class LeoPrinting
{
	/// <summary>
	/// Lays the table out on Page using the given margins and page size. The grid gets 26 rows: two
	/// title rows, then 24 data rows.
	/// </summary>
	private void BuildAscendantTable7(double left, double right, double top, double bottom, double width, double height)
	{
		double leftEdge = left;
		double rightMargin = right;
		double bottomMargin = bottom;
		// ComputeScale has to run before ScaleHorizontal, ScaleVertical and the ScaleX/ScaleY
		// reads below, because they all depend on it.
		BaseOffset = 0;
		ComputeScale(width, height);
		// Only the left and top margins are scaled. The right and bottom margins go into
		// host.Margin unchanged.
		double leftMargin = ScaleHorizontal(leftEdge);
		double topMargin = ScaleVertical(top);
		// The scale is the smaller of ScaleX and ScaleY. Font sizes are truncated to int. For example,
		// with BaseSize 8, Padding 0 and scale 0.9, the cell font is (8 + 3) × 0.9 = 9.9, which
		// becomes 9.
		double scale = ScaleX;
		if (ScaleX > ScaleY)
		{
			scale = ScaleY;
		}
		// For other chart types, with BaseSize 8, Padding 0 and scale 1, SmallFontSize2 is 13 and
		// CellFontSize is 9. ChartType 0 and 11 give 11 and 11. The TitleFontSize2 base also
		// differs: this branch uses TitleBaseSize, the other uses BaseSize.
		if (ChartType != 0 && ChartType != 11)
		{
			SmallFontSize2 = (int)((BaseSize + 5 + Padding) * scale);
			TitleFontSize = (int)((TitleFontBase + 2 + Padding) * scale);
			TitleFontSize2 = (int)((TitleBaseSize + 1 + Padding) * scale);
			CellFontSize = (int)((BaseSize + 1 + Padding) * scale);
		}
		else
		{
			SmallFontSize2 = (int)((BaseSize + 3 + Padding) * scale);
			TitleFontSize = (int)((TitleFontBase + 2 + Padding) * scale);
			TitleFontSize2 = (int)((BaseSize + 1 + Padding) * scale);
			CellFontSize = (int)((BaseSize + 3 + Padding) * scale);
		}
		CalculationHelpers formatter = new CalculationHelpers();
		System.Windows.Controls.Grid table = new System.Windows.Controls.Grid();
		// The table and host share the same size, width × WidthScale by height × HeightScale.
		table.Width = width * WidthScale;
		table.Height = height * HeightScale;
		// Column 0 is 40 × ScaleX wide and the eight value columns are 75 × ScaleX each. The total is
		// 640 × ScaleX; at ScaleX 1 that is 40 + 8 × 75 = 640.
		System.Windows.Controls.ColumnDefinition columnDef = new System.Windows.Controls.ColumnDefinition();
		columnDef.Width = new System.Windows.GridLength(40d * ScaleX);
		table.ColumnDefinitions.Add(columnDef);
		columnDef = new System.Windows.Controls.ColumnDefinition();
		columnDef.Width = new System.Windows.GridLength(75d * ScaleX);
		table.ColumnDefinitions.Add(columnDef);
		columnDef = new System.Windows.Controls.ColumnDefinition();
		columnDef.Width = new System.Windows.GridLength(75d * ScaleX);
		table.ColumnDefinitions.Add(columnDef);
		columnDef = new System.Windows.Controls.ColumnDefinition();
		columnDef.Width = new System.Windows.GridLength(75d * ScaleX);
		table.ColumnDefinitions.Add(columnDef);
		columnDef = new System.Windows.Controls.ColumnDefinition();
		columnDef.Width = new System.Windows.GridLength(75d * ScaleX);
		table.ColumnDefinitions.Add(columnDef);
		columnDef = new System.Windows.Controls.ColumnDefinition();
		columnDef.Width = new System.Windows.GridLength(75d * ScaleX);
		table.ColumnDefinitions.Add(columnDef);
		columnDef = new System.Windows.Controls.ColumnDefinition();
		columnDef.Width = new System.Windows.GridLength(75d * ScaleX);
		table.ColumnDefinitions.Add(columnDef);
		columnDef = new System.Windows.Controls.ColumnDefinition();
		columnDef.Width = new System.Windows.GridLength(75d * ScaleX);
		table.ColumnDefinitions.Add(columnDef);
		columnDef = new System.Windows.Controls.ColumnDefinition();
		columnDef.Width = new System.Windows.GridLength(75d * ScaleX);
		table.ColumnDefinitions.Add(columnDef);
		System.Windows.Controls.TextBlock text;
		int row = -1;
		System.Windows.Controls.Grid host = new System.Windows.Controls.Grid();
		host.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
		host.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
		// Because Stretch is Fill, the Viewbox scales the bordered table to fill the host, and
		// width and height can scale by different amounts.
		System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
		host.Margin = new System.Windows.Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
		host.Width = width * WidthScale;
		host.Height = height * HeightScale;
		host.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
		System.Windows.Controls.Grid.SetRow(viewbox, 0);
		System.Windows.Controls.Grid.SetColumn(viewbox, 0);
		viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
		viewbox.Stretch = System.Windows.Media.Stretch.Fill;
		// Latitudes and latitudeLabels each hold one entry, which matches the literal bound of the
		// latitude loop. To add a latitude, both arrays and that bound must change together.
		Latitudes = new string[1] { "60:00N" };
		string[] latitudeLabels = new string[1] { "60:00" };
		int cellColumn = 0;
		string cellText = "";
		int columnCount = 9;
		if (ChartType == 0)
		{
			cellText = "Ascendent Table- Based on Sidereal Time";
		}
		else
		{
			cellText = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
		}
		int blockStartRow = 0;
		DallaRa.Panchang panchang = new DallaRa.Panchang();
		DallaRa.DtType tableDate = default(DallaRa.DtType);
		DallaRa.SetClass settings = new DallaRa.SetClass();
		// The Astronomy instance is created only on first use and reused on later calls.
		if (Astronomy == null)
		{
			Astronomy = new DallaRa.Astronomy();
		}
		DallaRa.TmType time = default(DallaRa.TmType);
		double[] ascendantTimes = null;
		double[] ascendantDegrees = null;
		// The ayanamsa option is a global that the DallaRa calculations read. It is saved here,
		// forced to index 7 while the table is computed, and put back as the last step, so other
		// reports keep the user's setting.
		byte savedAyanamsa = DallaRa.GlobalFunction.OptAyanamsaIndex;
		DallaRa.GlobalFunction.OptAyanamsaIndex = 7;
		// Each pass appends two 16 × ScaleY title rows and 24 data rows, so one pass fills rows 0
		// to 25.
		for (int latitudeIndex = 0; latitudeIndex < 1; latitudeIndex++)
		{
			table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
			row++;
			table.RowDefinitions[row].Height = new System.Windows.GridLength(16d * ScaleY);
			table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
			row++;
			table.RowDefinitions[row].Height = new System.Windows.GridLength(16d * ScaleY);
			text = new System.Windows.Controls.TextBlock();
			text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			// The title starts one row above the current row and spans both title rows and all
			// nine columns.
			System.Windows.Controls.Grid.SetRow(text, row - 1);
			System.Windows.Controls.Grid.SetRowSpan(text, 2);
			System.Windows.Controls.Grid.SetColumn(text, 0);
			System.Windows.Controls.Grid.SetColumnSpan(text, 9);
			text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			System.Windows.Documents.Run run = new System.Windows.Documents.Run();
			// The heading text is segment 7 of the expanded "lBirthDetails" resource.
			run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
			run.FontFamily = Fonts.TextFamily11;
			run.FontSize = TitleFontSize2;
			run.FontWeight = System.Windows.FontWeights.Bold;
			text.Inlines.Add(run);
			run = new System.Windows.Documents.Run();
			run.Text = " " + latitudeLabels[latitudeIndex] + " ";
			run.FontFamily = Fonts.TextFamily25;
			// The latitude number uses the full title size for ChartType 0 and 11. For other types
			// it is 4 points smaller, so TitleFontSize2 10 gives 6.
			if (ChartType == 0 || ChartType == 11)
			{
				run.FontSize = TitleFontSize2;
			}
			else
			{
				run.FontSize = TitleFontSize2 - 4;
			}
			run.FontWeight = System.Windows.FontWeights.Bold;
			text.Inlines.Add(run);
			run = new System.Windows.Documents.Run();
			// The direction word comes from the latitude this table is computed for.
			settings.Latitude.StrToLatLongType(Latitudes[latitudeIndex]);
			run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(settings.Latitude.Direction)];
			run.FontFamily = Fonts.TextFamily11;
			run.FontSize = TitleFontSize2;
			run.FontWeight = System.Windows.FontWeights.Bold;
			text.Inlines.Add(run);
			table.Children.Add(text);
			// A thin rule along the bottom of the second title row separates the title from the
			// data.
			System.Windows.Controls.Border rowBorder = new System.Windows.Controls.Border();
			rowBorder.BorderThickness = new System.Windows.Thickness(0d, 0.25, 0d, 0d);
			rowBorder.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
			rowBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
			rowBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			rowBorder.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
			System.Windows.Controls.Grid.SetRow(rowBorder, row);
			System.Windows.Controls.Grid.SetColumn(rowBorder, 0);
			System.Windows.Controls.Grid.SetColumnSpan(rowBorder, 9);
			table.Children.Add(rowBorder);
			string[] unitLabels = new string[3] { "jk", "d", "fo" };
			// The 24 rows are 3 blocks × 8 rows: a heading row, a unit row and six value rows.
			// They keep WPF's default star height, so they share whatever height the two title
			// rows leave.
			for (int i = 0; i < 24; i++)
			{
				table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
			}
			// row is now 2, which is where the first block starts.
			row++;
			blockStartRow = row;
			text = new System.Windows.Controls.TextBlock();
			text.FontSize = SmallFontSize2;
			text.FontFamily = Fonts.TextFamily06;
			text.FontWeight = System.Windows.FontWeights.Bold;
			text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			System.Windows.Controls.Grid.SetRow(text, row);
			System.Windows.Controls.Grid.SetColumn(text, 0);
			text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			// The column-0 heading of the first block comes from segment 1 of the "PanchHMS"
			// resource.
			text.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1];
			table.Children.Add(text);
			// A fresh settings object is used so no location from earlier reports carries over.
			// The latitude parsed here is overwritten a few lines later with the table's latitude.
			settings = new DallaRa.SetClass();
			settings.DOB.StrToDtType("01/01/2001");
			settings.TOB.StrToTmType("00:00:00");
			settings.Latitude.StrToLatLongType("00:00N");
			settings.Longitude.StrToLatLongType("82:30E");
			settings.Zone.StrToLatLongType("82:30E");
			settings.City = "Delhi";
			settings.Country = "India";
			settings.TCor = 0.0;
			settings.Latitude.StrToLatLongType(Latitudes[latitudeIndex]);
			// SetAstroData and CallAscTableReportForPrint take no settings argument, so ActiveSet
			// is assigned before both calls.
			DallaRa.GlobalFunction.ActiveSet = null;
			DallaRa.GlobalFunction.ActiveSet = settings;
			Astronomy.SetAstroData();
			// The table date is copied from the DOB by turning it into a string and parsing it
			// back.
			tableDate.StrToDtType(settings.DOB.DateToStr());
			panchang.CallAscTableReportForPrint(tableDate, out ascendantTimes, out ascendantDegrees);
			// valueIndex moves through both arrays across all blocks and columns. Each column uses
			// six consecutive entries.
			int valueIndex = 0;
			// Blocks are filled one column at a time. Column c of block b covers entries 48b + 6(c
			// − 1) to 48b + 6(c − 1) + 5, so block 1, column 3 starts at 60.
			for (int block = 0; block < 3; block++)
			{
				for (int col = 1; col < 9; col++)
				{
					cellColumn = col;
					text = new System.Windows.Controls.TextBlock();
					text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
					System.Windows.Controls.Grid.SetRow(text, row);
					System.Windows.Controls.Grid.SetColumn(text, cellColumn);
					text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
					text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
					// The heading reads ascendantTimes at the column's first index, so only
					// indexes 0, 6, …, 138 are read. Only the hour part of the parsed time is
					// shown, followed by TimeUnitLabels[0].
					cellText = formatter.FormatMinuteSecondRounded(ascendantTimes[valueIndex]);
					time.StrToTmType(cellText);
					run = new System.Windows.Documents.Run(time.Hour.ToString() + " ");
					run.FontSize = CellFontSize;
					run.FontWeight = System.Windows.FontWeights.Bold;
					run.FontFamily = Fonts.TextFamily25;
					text.Inlines.Add(run);
					run = new System.Windows.Documents.Run();
					run.Text = TimeUnitLabels[0];
					run.FontSize = SmallFontSize2;
					run.FontWeight = System.Windows.FontWeights.Bold;
					run.FontFamily = Fonts.TextFamily05;
					text.Inlines.Add(run);
					table.Children.Add(text);
					// Rules are added on the top and bottom edges of the heading row, spanning all
					// nine columns. Each of the eight columns adds them again at the same place,
					// so the copies draw over one another.
					rowBorder = new System.Windows.Controls.Border();
					rowBorder.BorderThickness = new System.Windows.Thickness(0d, 0.25, 0d, 0d);
					rowBorder.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
					rowBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
					rowBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
					rowBorder.VerticalAlignment = System.Windows.VerticalAlignment.Top;
					System.Windows.Controls.Grid.SetRow(rowBorder, row);
					System.Windows.Controls.Grid.SetColumn(rowBorder, 0);
					System.Windows.Controls.Grid.SetColumnSpan(rowBorder, 9);
					table.Children.Add(rowBorder);
					rowBorder = new System.Windows.Controls.Border();
					rowBorder.BorderThickness = new System.Windows.Thickness(0d, 0.25, 0d, 0d);
					rowBorder.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
					rowBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
					rowBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
					rowBorder.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
					System.Windows.Controls.Grid.SetRow(rowBorder, row);
					System.Windows.Controls.Grid.SetColumn(rowBorder, 0);
					System.Windows.Controls.Grid.SetColumnSpan(rowBorder, 9);
					table.Children.Add(rowBorder);
					// The next row is the unit row. ChartType 0 shows separators with superscript
					// marks at half the cell size, for example 5.5 when CellFontSize is 11. Other
					// types show the three unitLabels.
					row++;
					if (ChartType == 0)
					{
						text = new System.Windows.Controls.TextBlock();
						text.FontSize = CellFontSize;
						text.FontFamily = Fonts.TextFamily25;
						text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
						System.Windows.Controls.Grid.SetRow(text, row);
						System.Windows.Controls.Grid.SetColumn(text, col);
						text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
						text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
						run = new System.Windows.Documents.Run("s  :  ");
						run.BaselineAlignment = System.Windows.BaselineAlignment.Center;
						run.FontSize = CellFontSize;
						run.FontWeight = System.Windows.FontWeights.Bold;
						run.FontFamily = Fonts.TextFamily25;
						text.Inlines.Add(run);
						run = new System.Windows.Documents.Run("o");
						run.BaselineAlignment = System.Windows.BaselineAlignment.Superscript;
						run.FontSize = CellFontSize * 0.5;
						run.FontWeight = System.Windows.FontWeights.Bold;
						run.FontFamily = Fonts.TextFamily25;
						text.Inlines.Add(run);
						run = new System.Windows.Documents.Run("  :  ");
						run.BaselineAlignment = System.Windows.BaselineAlignment.Center;
						run.FontSize = CellFontSize;
						run.FontWeight = System.Windows.FontWeights.Bold;
						run.FontFamily = Fonts.TextFamily25;
						text.Inlines.Add(run);
						run = new System.Windows.Documents.Run("'");
						run.BaselineAlignment = System.Windows.BaselineAlignment.Superscript;
						run.FontSize = CellFontSize * 0.5;
						run.FontWeight = System.Windows.FontWeights.Bold;
						run.FontFamily = Fonts.TextFamily25;
						text.Inlines.Add(run);
						table.Children.Add(text);
					}
					else
					{
						text = new System.Windows.Controls.TextBlock();
						text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
						System.Windows.Controls.Grid.SetRow(text, row);
						System.Windows.Controls.Grid.SetColumn(text, col);
						text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
						text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
						run = new System.Windows.Documents.Run();
						run.Text = unitLabels[0];
						// Labels and separators here are one point below SmallFontSize2 and
						// CellFontSize.
						run.FontSize = SmallFontSize2 - 1;
						run.FontWeight = System.Windows.FontWeights.Bold;
						run.FontFamily = Fonts.TextFamily06;
						text.Inlines.Add(run);
						run = new System.Windows.Documents.Run(" : ");
						run.FontSize = CellFontSize - 1;
						run.FontWeight = System.Windows.FontWeights.Bold;
						run.FontFamily = Fonts.TextFamily25;
						text.Inlines.Add(run);
						run = new System.Windows.Documents.Run();
						run.Text = unitLabels[1];
						run.FontSize = SmallFontSize2 - 1;
						run.FontWeight = System.Windows.FontWeights.Bold;
						run.FontFamily = Fonts.TextFamily06;
						text.Inlines.Add(run);
						run = new System.Windows.Documents.Run(" : ");
						run.FontSize = CellFontSize - 1;
						run.FontWeight = System.Windows.FontWeights.Bold;
						run.FontFamily = Fonts.TextFamily25;
						text.Inlines.Add(run);
						run = new System.Windows.Documents.Run();
						run.Text = unitLabels[2];
						run.FontSize = SmallFontSize2 - 1;
						run.FontWeight = System.Windows.FontWeights.Bold;
						run.FontFamily = Fonts.TextFamily06;
						text.Inlines.Add(run);
						table.Children.Add(text);
					}
					// Six value rows follow. Their labels in column 0 are written only while
					// column 1 is being filled, so they appear once per block: minuteStep 3 gives
					// "30".
					for (int minuteStep = 0; minuteStep < 6; minuteStep++)
					{
						row++;
						if (cellColumn == 1)
						{
							text = new System.Windows.Controls.TextBlock();
							text.FontSize = CellFontSize;
							text.FontFamily = Fonts.TextFamily25;
							text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
							System.Windows.Controls.Grid.SetRow(text, row);
							System.Windows.Controls.Grid.SetColumn(text, 0);
							text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
							text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
							text.Text = $"{minuteStep * 10:D2}";
							table.Children.Add(text);
						}
						// The degree array is read in order. After block 2, column 8, valueIndex
						// is 144, so the table needs at least 144 entries.
						cellText = formatter.FormatZodiacPosition(ascendantDegrees[valueIndex]);
						valueIndex++;
						text = new System.Windows.Controls.TextBlock();
						text.FontSize = CellFontSize;
						text.FontFamily = Fonts.TextFamily25;
						text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
						System.Windows.Controls.Grid.SetRow(text, row);
						System.Windows.Controls.Grid.SetColumn(text, cellColumn);
						text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
						text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
						text.Text = cellText;
						table.Children.Add(text);
					}
					// The rule on the right of column 0 is drawn once per block, spanning its 8
					// rows from blockStartRow to row.
					if (cellColumn == 1)
					{
						rowBorder = new System.Windows.Controls.Border();
						rowBorder.BorderThickness = new System.Windows.Thickness(0.25, 0d, 0d, 0d);
						rowBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
						rowBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
						rowBorder.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
						System.Windows.Controls.Grid.SetRow(rowBorder, blockStartRow);
						System.Windows.Controls.Grid.SetColumn(rowBorder, 0);
						System.Windows.Controls.Grid.SetRowSpan(rowBorder, row - blockStartRow + 1);
						table.Children.Add(rowBorder);
					}
					// Every value column gets a right-hand rule that spans the block's 8 rows.
					rowBorder = new System.Windows.Controls.Border();
					rowBorder.BorderThickness = new System.Windows.Thickness(0.25, 0d, 0d, 0d);
					rowBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
					rowBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
					rowBorder.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
					System.Windows.Controls.Grid.SetRow(rowBorder, blockStartRow);
					System.Windows.Controls.Grid.SetColumn(rowBorder, cellColumn);
					System.Windows.Controls.Grid.SetRowSpan(rowBorder, row - blockStartRow + 1);
					table.Children.Add(rowBorder);
					// For columns 1 to 7, row goes back to the block start so the next column
					// fills the same 8 rows. After column 8, row is left on the block's last row.
					if (cellColumn < 8)
					{
						row = blockStartRow;
					}
				}
				// The next block starts one row below, so blocks begin at rows 2, 10 and 18 and
				// row ends at 26.
				row++;
				blockStartRow = row;
			}
		}
		// A rule of width 0.5 runs along the top of row 2, under the title. The next border puts a
		// top and bottom rule at row + 1.
		System.Windows.Controls.Border frameBorder = new System.Windows.Controls.Border();
		frameBorder.BorderThickness = new System.Windows.Thickness(0d, 0.5, 0d, 0d);
		frameBorder.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
		frameBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
		frameBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
		frameBorder.VerticalAlignment = System.Windows.VerticalAlignment.Top;
		System.Windows.Controls.Grid.SetRow(frameBorder, 2);
		System.Windows.Controls.Grid.SetColumn(frameBorder, 0);
		System.Windows.Controls.Grid.SetColumnSpan(frameBorder, 9);
		table.Children.Add(frameBorder);
		frameBorder = new System.Windows.Controls.Border();
		frameBorder.BorderThickness = new System.Windows.Thickness(0d, 0.5, 0d, 0.5);
		frameBorder.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
		frameBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
		frameBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
		frameBorder.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
		System.Windows.Controls.Grid.SetRow(frameBorder, row + 1);
		System.Windows.Controls.Grid.SetColumn(frameBorder, 0);
		System.Windows.Controls.Grid.SetColumnSpan(frameBorder, 9);
		table.Children.Add(frameBorder);
		// When BordersEnabled is set, an outer border of width 1 frames the whole table. Otherwise only side
		// rules of width 0.5 are drawn, and they start at the first data row.
		if (!BordersEnabled)
		{
			frameBorder = new System.Windows.Controls.Border();
			frameBorder.BorderThickness = new System.Windows.Thickness(0.5, 0d, 0.5, 0d);
			frameBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
			frameBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			frameBorder.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
			System.Windows.Controls.Grid.SetRow(frameBorder, 2);
			System.Windows.Controls.Grid.SetColumn(frameBorder, 0);
			System.Windows.Controls.Grid.SetRowSpan(frameBorder, row + 1);
			table.Children.Add(frameBorder);
			frameBorder = new System.Windows.Controls.Border();
			frameBorder.BorderThickness = new System.Windows.Thickness(0.5, 0d, 0.5, 0d);
			frameBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
			frameBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
			frameBorder.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
			System.Windows.Controls.Grid.SetRow(frameBorder, 2);
			System.Windows.Controls.Grid.SetColumn(frameBorder, 14);
			System.Windows.Controls.Grid.SetRowSpan(frameBorder, row + 1);
			table.Children.Add(frameBorder);
		}
		// The table is always wrapped in this Border. Without BordersEnabled, it keeps WPF's
		// default zero thickness and draws nothing.
		System.Windows.Controls.Border outerBorder = new System.Windows.Controls.Border();
		if (BordersEnabled)
		{
			outerBorder.BorderThickness = new System.Windows.Thickness(1.0, 1.0, 1.0, 1.0);
			outerBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
			outerBorder.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
		}
		// The helpers below receive the finished table by ref, after every cell and rule above has
		// been added.
		columnCount = 9;
		AddVerticalRules(ref table, 4, row + 1, columnCount);
		AddRowRules(ref table, new int[3] { 1, 2, 3 }, columnCount + 1, 3);
		AddRangeRowRules(ref table, 5, columnCount + 1, row);
		AddVerticalRulesAt(ref table, 3, new int[3] { 17, 20, 23 }, 1);
		// Nesting order: table inside outerBorder, inside the Viewbox, inside the host Grid, which
		// is added to Page.
		outerBorder.Child = table;
		viewbox.Child = outerBorder;
		host.Children.Add(viewbox);
		Page.Children.Add(host);
		DallaRa.GlobalFunction.OptAyanamsaIndex = savedAyanamsa;
	}
}
