/*
 * Builds a month table in a WPF grid and, cell for cell, a matching tab-separated text copy in
 * ExportText. The grid is cleared and gets sixteen columns. Row 0 is a title holding the month,
 * year and the active set's latitude, longitude and zone. Row 1 is a bold header, followed by
 * RowCount data rows. Each data row looks up values keyed by its row index in a set of tables:
 * names come from lookup arrays, times from TmType and degrees from degreeFormatter, and an absent
 * key gives an empty cell. Row and column rules are added last, once the final row index is known.
 */
namespace Horoscope
{
	public sealed partial class LeoPlanetDegree : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
	{

		/// <summary>
		/// Rebuilds ChartGrid and ExportText together from the per-row tables, BirthDate, SignIndex
		/// and the active location set. It only reads those tables, so they must be filled before
		/// the call. Besides the grid and ExportText, it writes only HeaderLabels and
		/// valueFontSize.
		/// </summary>
		private void BuildDegreeGrid4()
		{
			// A new StringBuilder means the export holds only this build. Clearing the children
			// and both definition lists keeps a second call from stacking new cells on top of the
			// old layout.
			ExportText = new System.Text.StringBuilder();
			ChartGrid.Children.Clear();
			ChartGrid.RowDefinitions.Clear();
			ChartGrid.ColumnDefinitions.Clear();

			string text;
			// Sixteen default columns share the width equally. Their indexes 0 to 15 match the
			// sixteen header labels and the column numbers set on every data cell below.
			ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
			System.Windows.Controls.TextBlock cell;
			// row starts at -1 and is increased right after each RowDefinitions.Add, so it always
			// holds the index of the newest row. The title lands on row 0, the header on row 1,
			// and data index i on grid row i + 2.
			int row = -1;
			ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
			row++;

			string dateText;
			object[] dateParts = new object[7];
			System.Windows.Documents.Run run;
			byte column;
			System.Windows.Controls.GridSplitter splitter;
			System.Windows.Controls.Border border;
			int lastDay, index;

			DallaRa.TmType time;

			int splitColumn, columnCount;

			// dateParts feeds only the export line. The display builds the same date from separate
			// runs, with a literal comma where the export uses DateSeparator, and the day is
			// always written as "01".
			dateParts[0] = "01 ";
			// BirthDate.Month runs from 1 to 12 and picks names 0 to 11. For example, Month 3
			// reads element [2].
			dateParts[1] = GlobalState.ExpandTemplateSegments(resources.GetString("DBMonthNm"), ref resources)[BirthDate.Month - 1];
			dateParts[2] = DateSeparator;
			dateParts[3] = "   ";
			dateParts[4] = BirthDate.Year;
			dateParts[5] = DateSeparator;
			dateParts[6] = "  ";
			dateText = string.Concat(dateParts);
			// Sign indexes 0 and 11 keep the full size, and every other sign is three points
			// smaller. The int cast truncates, so a TextSize21 of 14.5 gives 11. Only value runs
			// use this size; label runs keep TextSize21.
			if (SignIndex == 0 || SignIndex == 11)
			{
				valueFontSize = (int)fontSettings.TextSize21;
			}
			else
			{
				valueFontSize = (int)(fontSettings.TextSize21 - ((double)3));
			}
			// One bold, centred cell spans all sixteen columns of row 0. Its text is a sequence of
			// runs that alternate between value runs (TextFamily25, valueFontSize) and label runs
			// (TextFamily21, TextSize21).
			cell = new System.Windows.Controls.TextBlock();
			cell.FontWeight = System.Windows.FontWeights.Bold;
			System.Windows.Controls.Grid.SetRow(cell, row);
			System.Windows.Controls.Grid.SetColumn(cell, 0);
			System.Windows.Controls.Grid.SetColumnSpan(cell, 16);
			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			run = new System.Windows.Documents.Run();

			run.FontFamily = fontSettings.TextFamily25;
			run.Text = "01 ";
			run.FontSize = valueFontSize;
			run.Foreground = (System.Windows.Media.Brush)(new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05));
			cell.Inlines.Add(run);

			run = new System.Windows.Documents.Run();

			run.FontFamily = fontSettings.TextFamily21;
			run.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DBMonthNm"), ref resources)[BirthDate.Month - 1];
			run.FontSize = fontSettings.TextSize21;
			run.Foreground = (System.Windows.Media.Brush)(new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05));
			cell.Inlines.Add(run);

			run = new System.Windows.Documents.Run();

			run.FontFamily = fontSettings.TextFamily25;
			// The leading "" forces string concatenation, so the integer year is turned into text
			// between the comma padding.
			run.Text = "" + (",   " + (BirthDate.Year + ",  "));
			run.FontSize = valueFontSize;
			run.Foreground = (System.Windows.Media.Brush)(new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05));
			cell.Inlines.Add(run);

			run = new System.Windows.Documents.Run();

			run.FontFamily = fontSettings.TextFamily21;
			// Element 7 of lBirthDetails is the label shown before the latitude value. Elements 8
			// and 9 are used the same way before longitude and zone further down.
			run.Text = GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[7];
			run.FontSize = fontSettings.TextSize21;
			run.Foreground = (System.Windows.Media.Brush)(new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05));
			cell.Inlines.Add(run);

			run = new System.Windows.Documents.Run();

			run.FontFamily = fontSettings.TextFamily25;
			run.Text = "" + (" : " + (DallaRa.GlobalFunction.ActiveSet.Latitude.LatLongToStrShort() + " "));
			run.FontSize = valueFontSize;
			run.Foreground = (System.Windows.Media.Brush)(new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05));
			cell.Inlines.Add(run);

			run = new System.Windows.Documents.Run();

			run.FontFamily = fontSettings.TextFamily21;
			// DirectionLbl maps the latitude's Direction to a value. That value, cast to int,
			// indexes the DirectionLabels list. Longitude and zone repeat the same lookup.
			run.Text = ("" + (GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Latitude.Direction)] + " "));
			run.FontSize = fontSettings.TextSize21;
			run.Foreground = (System.Windows.Media.Brush)(new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05));
			cell.Inlines.Add(run);

			run = new System.Windows.Documents.Run();

			run.FontFamily = fontSettings.TextFamily21;
			run.Text = GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[8];
			run.FontSize = fontSettings.TextSize21;
			run.Foreground = (System.Windows.Media.Brush)(new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05));
			cell.Inlines.Add(run);

			run = new System.Windows.Documents.Run();

			run.FontFamily = fontSettings.TextFamily25;
			run.Text = "" + (" : " + (DallaRa.GlobalFunction.ActiveSet.Longitude.LatLongToStrShort() + " "));
			run.FontSize = valueFontSize;
			run.Foreground = (System.Windows.Media.Brush)(new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05));
			cell.Inlines.Add(run);

			run = new System.Windows.Documents.Run();

			run.FontFamily = fontSettings.TextFamily21;
			run.Text = ("" + (GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Longitude.Direction)] + " "));
			run.FontSize = fontSettings.TextSize21;
			run.Foreground = (System.Windows.Media.Brush)(new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05));
			cell.Inlines.Add(run);

			run = new System.Windows.Documents.Run();

			run.FontFamily = fontSettings.TextFamily21;
			run.Text = GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[9];
			run.FontSize = fontSettings.TextSize21;
			run.Foreground = (System.Windows.Media.Brush)(new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05));
			cell.Inlines.Add(run);

			run = new System.Windows.Documents.Run();

			run.FontFamily = fontSettings.TextFamily25;
			run.Text = ("" + (" : " + (DallaRa.GlobalFunction.ActiveSet.Zone.LatLongToStrShort() + " ")));
			run.FontSize = valueFontSize;
			run.Foreground = (System.Windows.Media.Brush)(new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05));
			cell.Inlines.Add(run);

			run = new System.Windows.Documents.Run();

			run.FontFamily = fontSettings.TextFamily21;
			// The zone direction run has no trailing space because it ends the title.
			run.Text = ("" + GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Zone.Direction)]);
			run.FontSize = fontSettings.TextSize21;
			run.Foreground = (System.Windows.Media.Brush)(new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05));
			cell.Inlines.Add(run);

			// The cell joins the grid only after all of its runs are in place.
			ChartGrid.Children.Add(cell);

			// The export title mirrors the display. Each label is followed by TimeSeparator
			// instead of " : ", and each ":" inside a coordinate is replaced by TimeSeparator. The
			// closing "\r\n" puts the header on its own line.
			ExportText.Append(dateText
			+ " " + GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[7]
			+ " " + TimeSeparator
			+ " " + DallaRa.GlobalFunction.ActiveSet.Latitude.LatLongToStrShort().Replace(":", TimeSeparator)
			+ " " + GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Latitude.Direction)]
			+ " " + GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[8]
			+ " " + TimeSeparator
			+ " " + DallaRa.GlobalFunction.ActiveSet.Longitude.LatLongToStrShort().Replace(":", TimeSeparator)
			+ " " + GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Longitude.Direction)]
			+ " " + GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[9]
			+ " " + TimeSeparator
			+ " " + DallaRa.GlobalFunction.ActiveSet.Zone.LatLongToStrShort().Replace(":", TimeSeparator)
			+ " " + GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Zone.Direction)]
			+ "\r\n");


			ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
			row++;

			// Sixteen labels, one for each column in order. The "Ending" label sits at columns 7,
			// 9, 11 and 13, which show formatted degree values. HeaderLabels is replaced on every
			// call.
			HeaderLabels = new string[] {
		  GlobalState.ExpandTemplateSegments(resources.GetString("PrnAstroGraph"), ref resources)[0], GlobalState.ExpandTemplateSegments(resources.GetString("tPanchangSunRise"), ref resources)[1], GlobalState.ExpandTemplateSegments(resources.GetString("tPanchangSunRise"), ref resources)[2], GlobalState.ExpandTemplateSegments(resources.GetString("tPanchangSunRise"), ref resources)[3], GlobalState.ExpandTemplateSegments(resources.GetString("PanchRpt3OptNm"), ref resources)[8], GlobalState.ExpandTemplateSegments(resources.GetString("PanchRpt3OptNm"), ref resources)[3], GlobalState.ExpandTemplateSegments(resources.GetString("lGhatak"), ref resources)[1], GlobalState.ExpandTemplateSegments(resources.GetString("Ending"), ref resources)[0], GlobalState.ExpandTemplateSegments(resources.GetString("tPanchangNakshatra"), ref resources)[3], GlobalState.ExpandTemplateSegments(resources.GetString("Ending"), ref resources)[0], GlobalState.ExpandTemplateSegments(resources.GetString("PanchRpt3OptNm"), ref resources)[5], GlobalState.ExpandTemplateSegments(resources.GetString("Ending"), ref resources)[0], GlobalState.ExpandTemplateSegments(resources.GetString("PanchRpt3OptNm"), ref resources)[6], GlobalState.ExpandTemplateSegments(resources.GetString("Ending"), ref resources)[0], GlobalState.ExpandTemplateSegments(resources.GetString("TevaCommonStr"), ref resources)[7], GlobalState.ExpandTemplateSegments(resources.GetString("PanchRpt3OptNm"), ref resources)[9]
};


			text = "";

			// column is a byte, which is ample for sixteen labels. The export header is joined
			// with tabs and keeps a trailing tab. It gets no newline of its own, because each data
			// row begins by appending "\r\n".
			for (column = 0; column < HeaderLabels.Length; column++)
			{
				cell = new System.Windows.Controls.TextBlock();
				cell.FontSize = fontSettings.TextSize22;
				cell.FontFamily = fontSettings.TextFamily22;
				cell.FontWeight = System.Windows.FontWeights.Bold;
				cell.Foreground = (System.Windows.Media.Brush)(new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor03));
				System.Windows.Controls.Grid.SetRow(cell, row);
				System.Windows.Controls.Grid.SetColumn(cell, column);
				cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				cell.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
				cell.Text = HeaderLabels[column];

				ChartGrid.Children.Add(cell);

				text = (text + (HeaderLabels[column] + "\t"));
			}
			ExportText.Append(text);
			// A one-pixel-high splitter, bottom-aligned across all sixteen columns of the header
			// row, draws the rule beneath the header.
			splitter = new System.Windows.Controls.GridSplitter();

			splitter.Height = 1;
			splitter.Background = (System.Windows.Media.Brush)(new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor31));
			splitter.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			splitter.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
			System.Windows.Controls.Grid.SetRow(splitter, row);
			System.Windows.Controls.Grid.SetColumn(splitter, 0);
			System.Windows.Controls.Grid.SetColumnSpan(splitter, 16);
			ChartGrid.Children.Add(splitter);

			// The same sign rule now sizes numeric data cells from TextSize23. The name columns 1,
			// 5, 8, 10, 12 and 14 set TextSize23 directly, so only the numeric columns shrink.
			if (SignIndex == 0 || SignIndex == 11)
			{
				valueFontSize = (int)fontSettings.TextSize23;
			}
			else
			{
				valueFontSize = (int)(fontSettings.TextSize23 - ((double)3));
			}
			text = "";
			// lastDay holds the day number last shown. Starting at 0 lets the first row that has a
			// day show it.
			lastDay = 0;

			// Each pass adds one grid row and one export line holding sixteen tab-ended fields.
			// Absent keys give empty fields rather than skipped ones, so exported columns always
			// line up with the header.
			for (index = 0; index < RowCount; index++)
			{

				ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
				row++;

				ExportText.Append("\r\n");
				// The date shows only when it differs from lastDay, which this block reads but
				// never sets. lastDay changes only in the sign block below, when SignIndexes has
				// this row. For example, with DateStrings {0:1, 1:1, 2:2} and SignIndexes holding
				// all three rows, rows 0 and 2 show their day and row 1 is blank. If a row is
				// absent from SignIndexes, lastDay keeps its old value and the next row of the
				// same day shows its date again.
				if (DateStrings.Contains(index))
				{
					if (lastDay != System.Convert.ToInt32(DateStrings[index]))
					{
						text = DateStrings[index].ToString();
					}
					else
					{
						text = "";
					}
				}
				else
				{
					text = "";
				}

				cell = new System.Windows.Controls.TextBlock();
				cell.FontSize = valueFontSize;
				cell.FontFamily = fontSettings.TextFamily25;
				cell.Foreground = (System.Windows.Media.Brush)(new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10));
				System.Windows.Controls.Grid.SetRow(cell, row);
				System.Windows.Controls.Grid.SetColumn(cell, 0);
				cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				cell.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
				cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				cell.Text = text;

				ChartGrid.Children.Add(cell);

				ExportText.Append(text + "\t");

				// The sign name comes from SignNames2, indexed by this row's SignIndexes value.
				// The check against lastDay uses the same DateStrings day as the date column.
				// Recording the day here blanks both the date and the sign on later rows of that
				// day.
				if (SignIndexes.Contains(index))
				{
					if (lastDay != System.Convert.ToInt32(DateStrings[index]))
					{

						lastDay = System.Convert.ToInt32(DateStrings[index]);
						text = SignNames2[System.Convert.ToInt32(SignIndexes[index])];
					}
					else
					{
						text = "";
					}
				}
				else
				{
					text = "";
				}

				cell = new System.Windows.Controls.TextBlock();
				cell.FontSize = fontSettings.TextSize23;
				cell.FontFamily = fontSettings.TextFamily23;
				cell.Foreground = (System.Windows.Media.Brush)(new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10));
				System.Windows.Controls.Grid.SetRow(cell, row);
				System.Windows.Controls.Grid.SetColumn(cell, 1);
				cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				cell.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
				cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				cell.Text = text;

				ChartGrid.Children.Add(cell);

				ExportText.Append(text + "\t");

				// A fresh TmType per row formats both time columns, 2 and 3.
				time = new DallaRa.TmType();


				// When OptCalculationMode is false the time uses TimeStr, otherwise TimeStrFull.
				// The second time table follows the same switch. The export swaps ":" for
				// TimeSeparator while the grid keeps it.
				if (firstTimeTable.Contains(index))
				{

					if (DallaRa.GlobalFunction.OptCalculationMode == false)
					{
						text = time.TimeStr(System.Convert.ToDouble(firstTimeTable[index]));
					}
					else
					{
						text = time.TimeStrFull(System.Convert.ToDouble(firstTimeTable[index]));
					}
				}
				else
				{
					text = "";
				}

				cell = new System.Windows.Controls.TextBlock();
				cell.FontSize = valueFontSize;
				cell.FontFamily = fontSettings.TextFamily25;
				cell.Foreground = (System.Windows.Media.Brush)(new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10));
				System.Windows.Controls.Grid.SetRow(cell, row);
				System.Windows.Controls.Grid.SetColumn(cell, 2);
				cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				cell.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
				cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				cell.Text = text;

				ChartGrid.Children.Add(cell);

				ExportText.Append((text.Replace(":", TimeSeparator) + "\t"));

				if (secondTimeTable.Contains(index))
				{
					if (DallaRa.GlobalFunction.OptCalculationMode == false)
					{
						text = time.TimeStr(System.Convert.ToDouble(secondTimeTable[index]));
					}
					else
					{
						text = time.TimeStrFull(System.Convert.ToDouble(secondTimeTable[index]));
					}
				}
				else
				{
					text = "";
				}

				cell = new System.Windows.Controls.TextBlock();
				cell.FontSize = valueFontSize;
				cell.FontFamily = fontSettings.TextFamily25;
				cell.Foreground = (System.Windows.Media.Brush)(new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10));
				System.Windows.Controls.Grid.SetRow(cell, row);
				System.Windows.Controls.Grid.SetColumn(cell, 3);
				cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				cell.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
				cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				cell.Text = text;

				ChartGrid.Children.Add(cell);

				ExportText.Append((text.Replace(":", TimeSeparator) + "\t"));

				// There is no zero test here, so any present value, zero included, is formatted
				// into column 4.
				if (sunriseReportTable.Contains(index))
				{
					degreeFormatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(sunriseReportTable[index]), out text);
				}
				else
				{
					text = "";
				}

				cell = new System.Windows.Controls.TextBlock();
				cell.FontSize = valueFontSize;
				cell.FontFamily = fontSettings.TextFamily25;
				cell.Foreground = (System.Windows.Media.Brush)(new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10));
				System.Windows.Controls.Grid.SetRow(cell, row);
				System.Windows.Controls.Grid.SetColumn(cell, 4);
				cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				cell.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
				cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				cell.Text = text;

				ChartGrid.Children.Add(cell);

				ExportText.Append((text.Replace(":", TimeSeparator) + "\t"));

				// Column 5 needs an agnivaasaDurations key and a subLordIndices key, then names
				// the row through YogaNames2. It does not test for a nonzero value. A zero
				// duration therefore blanks columns 6 and 7 while column 5 can still show a name.
				if (agnivaasaDurations.Contains(index))
				{
					if (subLordIndices.Contains(index))
					{
						text = YogaNames2[System.Convert.ToInt32(subLordIndices[index])];
					}
					else
					{
						text = "";
					}
				}
				else
				{
					text = "";
				}

				cell = new System.Windows.Controls.TextBlock();
				cell.FontSize = fontSettings.TextSize23;
				cell.FontFamily = fontSettings.TextFamily23;
				cell.Foreground = (System.Windows.Media.Brush)(new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10));
				System.Windows.Controls.Grid.SetRow(cell, row);
				System.Windows.Controls.Grid.SetColumn(cell, 5);
				cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				cell.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
				cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				cell.Text = text;

				ChartGrid.Children.Add(cell);

				ExportText.Append(text + "\t");

				// Column 6 shows the raw DegreeValues entry through ToString only when the
				// agnivaasaDurations value is nonzero. Math.Abs makes negative values count as
				// nonzero.
				if (agnivaasaDurations.Contains(index))
				{
					if (System.Math.Abs(System.Convert.ToDouble(agnivaasaDurations[index])) > 0)
					{
						if (DegreeValues.Contains(index))
						{
							text = DegreeValues[index].ToString();
						}
						else
						{
							text = "";
						}
					}
					else
					{
						text = "";
					}
				}
				else
				{
					text = "";
				}

				cell = new System.Windows.Controls.TextBlock();
				cell.FontSize = valueFontSize;
				cell.FontFamily = fontSettings.TextFamily25;
				cell.Foreground = (System.Windows.Media.Brush)(new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10));
				System.Windows.Controls.Grid.SetRow(cell, row);
				System.Windows.Controls.Grid.SetColumn(cell, 6);
				cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				cell.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
				cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				cell.Text = text;

				ChartGrid.Children.Add(cell);

				ExportText.Append(text + "\t");

				text = "";
				if (agnivaasaDurations.Contains(index))
				{
					if (System.Math.Abs(System.Convert.ToDouble(agnivaasaDurations[index])) > 0)
					{
						// Column 7 is the same agnivaasaDurations value that gated the two columns
						// before it, formatted as degrees, minutes and seconds.
						degreeFormatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(agnivaasaDurations[index]), out text);
					}
					else
					{
						text = "";
					}
				}
				else
				{
					text = "";
				}

				cell = new System.Windows.Controls.TextBlock();
				cell.FontSize = valueFontSize;
				cell.FontFamily = fontSettings.TextFamily25;
				cell.Foreground = (System.Windows.Media.Brush)(new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10));
				System.Windows.Controls.Grid.SetRow(cell, row);
				System.Windows.Controls.Grid.SetColumn(cell, 7);
				cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				cell.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
				cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				cell.Text = text;

				ChartGrid.Children.Add(cell);

				ExportText.Append((text.Replace(":", TimeSeparator) + "\t"));

				// Columns 8 and 9 form a name and value pair, and both are blank unless Degrees2
				// holds a nonzero value for this row. The name comes from NakshatraNames2 through
				// the SignIndexes2 entry.
				if (Degrees2.Contains(index))
				{
					if (System.Math.Abs(System.Convert.ToDouble(Degrees2[index])) > 0)
					{
						if (SignIndexes2.Contains(index))
						{
							text = NakshatraNames2[System.Convert.ToInt32(SignIndexes2[index])];
						}
						else
						{
							text = "";
						}
					}
					else
					{
						text = "";
					}
				}
				else
				{
					text = "";
				}

				cell = new System.Windows.Controls.TextBlock();
				cell.FontSize = fontSettings.TextSize23;
				cell.FontFamily = fontSettings.TextFamily23;
				cell.Foreground = (System.Windows.Media.Brush)(new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10));
				System.Windows.Controls.Grid.SetRow(cell, row);
				System.Windows.Controls.Grid.SetColumn(cell, 8);
				cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				cell.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
				cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				cell.Text = text;

				ChartGrid.Children.Add(cell);

				ExportText.Append(text + "\t");

				text = "";
				if (Degrees2.Contains(index))
				{
					if (System.Math.Abs(System.Convert.ToDouble(Degrees2[index])) > 0)
					{
						// The same Degrees2 value that gated the name in column 8 is formatted for
						// column 9.
						degreeFormatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(Degrees2[index]), out text);
					}
					else
					{
						text = "";
					}
				}
				else
				{
					text = "";
				}

				cell = new System.Windows.Controls.TextBlock();
				cell.FontSize = valueFontSize;
				cell.FontFamily = fontSettings.TextFamily25;
				cell.Foreground = (System.Windows.Media.Brush)(new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10));
				System.Windows.Controls.Grid.SetRow(cell, row);
				System.Windows.Controls.Grid.SetColumn(cell, 9);
				cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				cell.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
				cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				cell.Text = text;

				ChartGrid.Children.Add(cell);

				ExportText.Append((text.Replace(":", TimeSeparator) + "\t"));

				// Columns 10 and 11 repeat the pair rule. A nonzero EndDegrees value is needed,
				// and the name comes from ColumnTenNames through ColumnTenIndexes.
				if (EndDegrees.Contains(index))
				{
					if (System.Math.Abs(System.Convert.ToDouble(EndDegrees[index])) > 0)
					{
						if (ColumnTenIndexes.Contains(index))
						{
							text = ColumnTenNames[System.Convert.ToInt32(ColumnTenIndexes[index])];
						}
						else
						{
							text = "";
						}
					}
					else
					{
						text = "";
					}
				}
				else
				{
					text = "";
				}

				cell = new System.Windows.Controls.TextBlock();
				cell.FontSize = fontSettings.TextSize23;
				cell.FontFamily = fontSettings.TextFamily23;
				cell.Foreground = (System.Windows.Media.Brush)(new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10));
				System.Windows.Controls.Grid.SetRow(cell, row);
				System.Windows.Controls.Grid.SetColumn(cell, 10);
				cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				cell.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
				cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				cell.Text = text;

				ChartGrid.Children.Add(cell);

				ExportText.Append(text + "\t");

				text = "";
				if (EndDegrees.Contains(index))
				{
					if (System.Math.Abs(System.Convert.ToDouble(EndDegrees[index])) > 0)
					{
						degreeFormatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(EndDegrees[index]), out text);
					}
					else
					{
						text = "";
					}
				}
				else
				{
					text = "";
				}

				cell = new System.Windows.Controls.TextBlock();
				cell.FontSize = valueFontSize;
				cell.FontFamily = fontSettings.TextFamily25;
				cell.Foreground = (System.Windows.Media.Brush)(new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10));
				System.Windows.Controls.Grid.SetRow(cell, row);
				System.Windows.Controls.Grid.SetColumn(cell, 11);
				cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				cell.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
				cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				cell.Text = text;

				ChartGrid.Children.Add(cell);

				ExportText.Append((text.Replace(":", TimeSeparator) + "\t"));

				// Columns 12 and 13 depend only on a Longitudes2 key, with no zero test. A stored
				// zero is therefore still formatted in column 13, and the name appears whenever
				// NakshatraIndexes also has the row.
				if (Longitudes2.Contains(index))
				{
					if (NakshatraIndexes.Contains(index))
					{
						text = ColumnTwelveNames[System.Convert.ToInt32(NakshatraIndexes[index])];
					}
					else
					{
						text = "";
					}
				}
				else
				{
					text = "";
				}

				cell = new System.Windows.Controls.TextBlock();
				cell.FontSize = fontSettings.TextSize23;
				cell.FontFamily = fontSettings.TextFamily23;
				cell.Foreground = (System.Windows.Media.Brush)(new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10));
				System.Windows.Controls.Grid.SetRow(cell, row);
				System.Windows.Controls.Grid.SetColumn(cell, 12);
				cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				cell.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
				cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				cell.Text = text;

				ChartGrid.Children.Add(cell);

				ExportText.Append(text + "\t");

				if (Longitudes2.Contains(index))
				{
					degreeFormatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(Longitudes2[index]), out text);
				}
				else
				{
					text = "";
				}

				cell = new System.Windows.Controls.TextBlock();
				cell.FontSize = valueFontSize;
				cell.FontFamily = fontSettings.TextFamily25;
				cell.Foreground = (System.Windows.Media.Brush)(new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10));
				System.Windows.Controls.Grid.SetRow(cell, row);
				System.Windows.Controls.Grid.SetColumn(cell, 13);
				cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				cell.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
				cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				cell.Text = text;

				ChartGrid.Children.Add(cell);

				ExportText.Append((text.Replace(":", TimeSeparator) + "\t"));

				// Columns 14 and 15 follow the nonzero pair rule. The value comes from
				// ColumnFourteenDegrees, and the name from ColumnFourteenNames through DegreeRows.
				if (ColumnFourteenDegrees.Contains(index))
				{
					if (System.Math.Abs(System.Convert.ToDouble(ColumnFourteenDegrees[index])) > 0)
					{
						if (DegreeRows.Contains(index))
						{
							text = ColumnFourteenNames[System.Convert.ToInt32(DegreeRows[index])];
						}
						else
						{
							text = "";
						}
					}
					else
					{
						text = "";
					}
				}
				else
				{
					text = "";
				}

				cell = new System.Windows.Controls.TextBlock();
				cell.FontSize = fontSettings.TextSize23;
				cell.FontFamily = fontSettings.TextFamily23;
				cell.Foreground = (System.Windows.Media.Brush)(new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10));
				System.Windows.Controls.Grid.SetRow(cell, row);
				System.Windows.Controls.Grid.SetColumn(cell, 14);
				cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				cell.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
				cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				cell.Text = text;

				ChartGrid.Children.Add(cell);

				ExportText.Append(text + "\t");

				text = "";

				if (ColumnFourteenDegrees.Contains(index))
				{
					if (System.Math.Abs(System.Convert.ToDouble(ColumnFourteenDegrees[index])) > 0)
					{
						degreeFormatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(ColumnFourteenDegrees[index]), out text);
					}
					else
					{
						text = "";
					}
				}
				else
				{
					text = "";
				}

				cell = new System.Windows.Controls.TextBlock();
				cell.FontSize = valueFontSize;
				cell.FontFamily = fontSettings.TextFamily25;
				cell.Foreground = (System.Windows.Media.Brush)(new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10));
				System.Windows.Controls.Grid.SetRow(cell, row);
				System.Windows.Controls.Grid.SetColumn(cell, 15);
				cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				cell.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
				cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				cell.Text = text;

				ChartGrid.Children.Add(cell);

				// Every row's last field also ends in a tab, so each export line carries a
				// trailing tab.
				ExportText.Append((text.Replace(":", TimeSeparator) + "\t"));

				// Unless hideSeparators is set, a bottom border goes on the previous grid row at
				// every fifth index. At index 5, row is 7, so the border sits on row 6, which is
				// data index 4. This gives a line after data indexes 4, 9, 14 and so on. The test
				// runs while the row is being built, so no line follows the final row.
				if (index > 0 && (index % 5) == 0)
				{
					if (hideSeparators == false)
					{

						border = new System.Windows.Controls.Border();
						border.BorderThickness = new System.Windows.Thickness(0, 0, 0, 1);
						border.BorderBrush = (System.Windows.Media.Brush)(new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor33));
						border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
						border.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
						System.Windows.Controls.Grid.SetRow(border, (row - 1));
						System.Windows.Controls.Grid.SetColumn(border, 0);
						System.Windows.Controls.Grid.SetColumnSpan(border, 16);
						ChartGrid.Children.Add(border);
					}
				}

			}


			// Fifteen one-pixel lines sit on the left edge of columns 1 to 15, giving lines
			// between the sixteen columns but none at the outer edges. They start at row 1 so the
			// title row stays unlined, and their span reaches through the last data row.
			for (splitColumn = 1; splitColumn < 16; splitColumn++)
			{
				splitter = new System.Windows.Controls.GridSplitter();

				splitter.Width = 1;
				splitter.Background = (System.Windows.Media.Brush)(new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor33));
				splitter.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				splitter.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
				System.Windows.Controls.Grid.SetRow(splitter, 1);
				System.Windows.Controls.Grid.SetColumn(splitter, splitColumn);
				System.Windows.Controls.Grid.SetRowSpan(splitter, (row + 1));
				ChartGrid.Children.Add(splitter);
			}

			// columnCount is 15, so the call below is handed sixteen columns.
			columnCount = 15;

			// The call comes after the loop so that row holds the final row index. Two is passed
			// as the first data row.
			AddHorizontalSeparatorsFrom(ref ChartGrid, 2, columnCount + 1, row);

		}
	}
}
