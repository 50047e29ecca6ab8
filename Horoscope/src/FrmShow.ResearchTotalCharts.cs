/*
 * Builds the research bar charts that FrmShow shows on a Research_Control. Each Show method
 * creates a new chart control, has it compute resultTotalsTable (and per-series counts) from the
 * table picked in a list, then calls a drawing method. The drawing method puts each row's value
 * into ResultMatrix, one array per series, and sets the Y scale, X labels and range before
 * drawing. The fields chartControl, resultTotalsTable, ResultMatrix, valueColumn, rangeStart,
 * rangeEnd and totalRows are shared, so FillSortOnTables must set valueColumn before a grand or
 * test total chart is drawn. The Fill methods rebind the lists with isLoading raised, so
 * OnTableSelectionChanged ignores the selection changes that the rebinding causes.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DallaRa;

namespace Horoscope
{
	public partial class FrmShow : UserControl
	{
		/// <summary>
		/// Draws a 73-bar chart for the scores 0.0 to 36 in half steps, built from the GrandTotal
		/// and Probability columns of the given table rather than from resultTotalsTable.
		/// </summary>
		private void DrawAshtakootChart2(ref Research_Control chart, int firstRow, int lastRow, bool useResearchStyle, DataTable table)
		{
			int column;
			// These strings are both the X labels and the keys that the Probability test below
			// compares against, so a label must not be changed without changing its clause there.
			string[] labels = { "0.0", "0.5", "1.0", "1.5", "2.0", "2.5", "3.0", "3.5", "4.0", "4.5", "5.0", "5.5", "6.0", "6.5", "7.0", "7.5", "8.0", "8.5", "9.0", "9.5", "10.0", "10.5", "11.0", "11.5", "12.0", "12.5", "13.0", "13.5", "14.0", "14.5", "15.0", "15.5", "16.0", "16.5", "17.0", "17.5", "18.0", "18.5", "19.0", "19.5", "20.0", "20.5", "21.0", "21.5", "22.0", "22.5", "23.0", "23.5", "24.0", "24.5", "25.0", "25.5", "26.0", "26.5", "27.0", "27.5", "28.0", "28.5", "29.0", "29.5", "30.0", "30.5", "31.0", "31.5", "32.0", "32.5", "33.0", "33.5", "34.0", "34.5", "35.0", "35.5", "36" };
			// Set before the data is built. The other charts in this file choose 10 or 50 here.
			chart.SetXMultiple = 5;
			// One array per series, each with one cell per label position (0 to 72).
			ResultMatrix = Enumerable.Range(0, GlobalState.ReportCache.SubGroupNumbers.Count).Select((int group) => new double[labels.Length]).ToArray();
			// rowCounts is a fresh array for each row, so nothing a row counted carries over to
			// the next row.
			for (int row = 0; row < table.Rows.Count; row++) {
				double[] rowCounts = new double[labels.Length];
				// Called once for each label with that label's position. Probability is compared
				// as text, so "100" or "100.0" never equals "100.00" and counts at every label.
				ArrayHelpers.ForEachWithIndex<string>(labels, (item, index) => {
					string probability = table.Rows[row]["Probability"].ToString();
					// The row gains a count at this label whenever its
					// Probability is not the value paired with the label. The pairs run 100 down
					// to 0 in steps of 5 over 0.0 to 10.0, again over 10.5 to 20.5, back up from 0
					// over 21.0 to 31.0, then down to 50 at 36.
					if ((item == "0.0" && probability != "100.00") || (item == "0.5" && probability != "95.00") || (item == "1.0" && probability != "90.00") || (item == "1.5" && probability != "85.00") || (item == "2.0" && probability != "80.00") || (item == "2.5" && probability != "75.00") || (item == "3.0" && probability != "70.00") || (item == "3.5" && probability != "65.00") || (item == "4.0" && probability != "60.00") || (item == "4.5" && probability != "55.00") || (item == "5.0" && probability != "50.00") || (item == "5.5" && probability != "45.00") || (item == "6.0" && probability != "40.00") || (item == "6.5" && probability != "35.00") || (item == "7.0" && probability != "30.00") || (item == "7.5" && probability != "25.00") || (item == "8.0" && probability != "20.00") || (item == "8.5" && probability != "15.00") || (item == "9.0" && probability != "10.00") || (item == "9.5" && probability != "5.00") || (item == "10.0" && probability != "0.00")
						|| (item == "10.5" && probability != "100.00") || (item == "11.0" && probability != "95.00") || (item == "11.5" && probability != "90.00") || (item == "12.0" && probability != "85.00") || (item == "12.5" && probability != "80.00") || (item == "13.0" && probability != "75.00") || (item == "13.5" && probability != "70.00") || (item == "14.0" && probability != "65.00") || (item == "14.5" && probability != "60.00") || (item == "15.0" && probability != "55.00") || (item == "15.5" && probability != "50.00") || (item == "16.0" && probability != "45.00") || (item == "16.5" && probability != "40.00") || (item == "17.0" && probability != "35.00") || (item == "17.5" && probability != "30.00") || (item == "18.0" && probability != "25.00") || (item == "18.5" && probability != "20.00") || (item == "19.0" && probability != "15.00") || (item == "19.5" && probability != "10.00") || (item == "20.0" && probability != "5.00") || (item == "20.5" && probability != "0.00")
						|| (item == "21.0" && probability != "0.00") || (item == "21.5" && probability != "5.00") || (item == "22.0" && probability != "10.00") || (item == "22.5" && probability != "15.00") || (item == "23.0" && probability != "20.00") || (item == "23.5" && probability != "25.00") || (item == "24.0" && probability != "30.00") || (item == "24.5" && probability != "35.00") || (item == "25.0" && probability != "40.00") || (item == "25.5" && probability != "45.00") || (item == "26.0" && probability != "50.00") || (item == "26.5" && probability != "55.00") || (item == "27.0" && probability != "60.00") || (item == "27.5" && probability != "65.00") || (item == "28.0" && probability != "70.00") || (item == "28.5" && probability != "75.00") || (item == "29.0" && probability != "80.00") || (item == "29.5" && probability != "85.00") || (item == "30.0" && probability != "90.00") || (item == "30.5" && probability != "95.00") || (item == "31.0" && probability != "100.00")
						|| (item == "31.5" && probability != "95.00") || (item == "32.0" && probability != "90.00") || (item == "32.5" && probability != "85.00") || (item == "33.0" && probability != "80.00") || (item == "33.5" && probability != "75.00") || (item == "34.0" && probability != "70.00") || (item == "34.5" && probability != "65.00") || (item == "35.0" && probability != "60.00") || (item == "35.5" && probability != "55.00") || (item == "36" && probability != "50.00")) {
						rowCounts[index] += 1.0;
					}
					// Only the call for the last label, position 72, goes past this point, so the
					// share-out below runs once per row after all 73 cells are set. For
					// Probability "100.00", the labels 0.0, 10.5 and 31.0 are paired with that
					// value, so 70 cells hold 1 and each adds 1/70 to the row's series.
					if (index < 72)
						return;
					// Each of the row's positive cells is divided by the number of its positive
					// cells and added to the row's series. Three cells at 1 each add 1/3 each.
					// GrandTotal is a 1-based series number, so 1 selects ResultMatrix[0].
					for (int i = 0; i < labels.Length; ++i) {
						// int.Parse throws on a GrandTotal that is not an integer. A value below 1
						// or above the series count goes past the bounds of ResultMatrix.
						if (rowCounts[i] > 0.0)
							ResultMatrix[int.Parse(table.Rows[row]["GrandTotal"].ToString()) - 1][i] += rowCounts[i] / rowCounts.Where<double>(x => x > 0.0).Count<double>();
					}
				});
			}
			// Series are counted from ReportCache here, as the matrix above was sized from
			// ReportCache.
			double[][] columnValues = Enumerable.Range(0, GlobalState.ReportCache.SubGroupNumbers.Count).Select((int group, int img) =>
			{
				// Series i is passed through NormalizeByColumn value by value, and Index is set to
				// i first. The two lambda arguments are equal here because the range starts at 0.
				ColumnIndexer indexer = new ColumnIndexer();
				indexer.Index = img;
				return ArrayHelpers.AsSequence(ResultMatrix[indexer.Index].Select<double, double>(indexer.NormalizeByColumn)).ToArray<double>();
			}).ToArray<double[]>();
			// All arrays start at zero. Only series 0 is filled below, so every other series is
			// handed to the chart as zeros.
			percentageValues = Enumerable.Range(0, GlobalState.ReportCache.SubGroupNumbers.Count).Select((int group) =>
			{
				return new double[ResultMatrix[group].Length];
			}).ToArray<double[]>();
			// Reads series 0 and series 1, so at least two subgroups must be configured.
			for (column = 0; column < columnValues[0].Length; column++)
			{
				// Gives series 0's share of the two series as a whole percent. For 3 and 1 it
				// gives 75. Convert.ToInt32 rounds halves to even, so 1 and 7 give 12.5, which
				// becomes 12. When both values are 0 the result is 0 and nothing is divided.
				int num = columnValues[0][column] + columnValues[1][column] == 0.0 ? 0 : Convert.ToInt32(columnValues[0][column] * 100.0 / (columnValues[0][column] + columnValues[1][column]));
				percentageValues[0][column] = num;
			}
			chart.SetDataArray = percentageValues;
			int index = 0;
			int maxValue = 0;
			// maxValue keeps the largest MaxRoundedValue over all series, starting from 0. An
			// all-zero chart keeps a maximum of 0.
			while (index < percentageValues.Length)
			{
				if (CalculationHelpers.MaxRoundedValue(percentageValues[index]) > maxValue)
					maxValue = CalculationHelpers.MaxRoundedValue(percentageValues[index]);
				index = index + 1;
			}
			// The tick step and the Y maximum both come from the same maxValue, so the axis top
			// matches its ticks.
			chart.SetYTicks = CalculationHelpers.GetRoundingStep(maxValue);
			chart.SetYMax = CalculationHelpers.RoundToStep(maxValue);
			chart.SetXTicks = 1;
			string[] xLabels = labels;
			chart.Gridheight = TemplateHeight;
			chart.SetXLabelArray = xLabels;
			chart.SetXLabelToolTipArray = xLabels;
			// The X axis covers all 73 labels starting at 0, whatever row range the caller passes.
			chart.SetXMax = xLabels.Length;
			chart.SetXStart = 0;
			chart.CallDrawBarChartGrandTotal1("Ashtakoot");
		}

		/// <summary>
		/// Offers GrandTotal and Probability as the value and sort columns and stores the chosen
		/// one in valueColumn. The grand and test total drawing methods read values from
		/// valueColumn and sort by it.
		/// </summary>
		public void FillSortOnTables()
		{
			isLoading = true;
			ArrayList sortColumns = new ArrayList();
			sortColumns.Add("GrandTotal");
			sortColumns.Add("Probability");
			// The previous choice is kept across the rebind. With no choice yet (-1), the first
			// entry, GrandTotal, is selected.
			int selectedIndex = HourCombo.SelectedIndex;
			HourCombo.ItemsSource = null;
			HourCombo.ItemsSource = sortColumns;
			if (selectedIndex == -1)
			{
				HourCombo.SelectedIndex = 0;
			}
			else
			{
				HourCombo.SelectedIndex = selectedIndex;
			}
			isLoading = false;
			// Read after isLoading is cleared. SelectedItem is never null at this point, because
			// an index was always set above.
			valueColumn = HourCombo.SelectedItem.ToString();
		}

		/// <summary>
		/// Goes back to the last chart built by a Show method. Before any chart has been built,
		/// chartControl is null and the click does nothing.
		/// </summary>
		private void OnReturnClick(object sender, RoutedEventArgs args)
		{
			if (chartControl != null)
			{
				// The control refreshes its table first, using isStatisticVisible. Both containers
				// are then cleared so that only this chart is shown.
				chartControl.FillDataTableOnSNo(isStatisticVisible);
				ContentGrid.Children.Clear();
				ContentPanel.Children.Clear();
				ContentPanel.Children.Add(chartControl);
			}
		}

		/// <summary>
		/// Computes match grand totals for the research table chosen in ResearchTableList and shows
		/// them with DrawGrandTotalChart. The subgroup summary goes into afic.
		/// </summary>
		private void ShowGrandTotalChart(int resultType)
		{
			Mouse.OverrideCursor = Cursors.Wait;
			chartControl = new Research_Control();
			chartControl.LoadGraph();
			chartControl.SetLocalLanguage = LanguageCode;
			chartControl.SetXTicks = 1;
			chartControl.SetLineBarGraphType = 1;
			chartControl.FillColor = GlobalState.SqlCache.SubGroupColors;
			resultTotalsTable = new DataTable();
			GrandTotalState state = new GrandTotalState();
			// One-element arrays give the formatter something to hold before the compute call
			// replaces both. When "Select" is chosen they are not used, and afic is cleared to an
			// empty string.
			state.Denominators = new int[1];
			state.Numerators = new int[1];
			string tab = "";
			if (ResearchTableList.SelectedItem.ToString() != "Select")
			{
				// The return value and the out array are the per-subgroup counts that
				// FormatFraction later pairs with each subgroup name.
				state.Numerators = chartControl.ComputeResultMatchGrandTotal(ref resultTotalsTable, ResearchTableList.SelectedItem.ToString(), resultType, out state.Denominators);
				// With isLargeRange the X range is fixed at 1 to 200. Otherwise it runs over every
				// row, so 35 rows give 1 to 35.
				if (isLargeRange)
				{
					rangeStart = 1;
					rangeEnd = 200;
				}
				else
				{
					rangeStart = 1;
					rangeEnd = resultTotalsTable.Rows.Count;
				}
				totalRows = resultTotalsTable.Rows.Count;
				DrawGrandTotalChart(ref chartControl, rangeStart, rangeEnd, false, false);
				// The names come from ReportCache, while the fill colours come from SqlCache. Each
				// comma-separated name is formatted and the results are joined with ", ".
				string[] array = GlobalState.ReportCache.SubGroupName.Split(new char[1] { ',' });
				string[] array2 = array.Select<string, string>(state.FormatFraction).ToArray();
				tab = string.Join(", ", array2);
			}
			ContentGrid.Children.Clear();
			ContentPanel.Children.Clear();
			ContentPanel.Children.Add(chartControl);
			afic.Text = tab;
			Mouse.OverrideCursor = null;
		}

		/// <summary>
		/// Turns resultTotalsTable into one bar per row, with each bar placed in the series named by its
		/// SubGroupNo.
		/// </summary>
		private void DrawGrandTotalChart(ref Research_Control chart, int firstRow, int lastRow, bool useResearchStyle, bool sortByValue)
		{
			// With no rows the chart is left as set up by the caller, with no data and no labels.
			if (resultTotalsTable.Rows.Count == 0)
			{
				return;
			}
			// Every series gets one cell per table row. Each row fills only its own series' cell,
			// so each X position has one non-zero bar. For example, row 0 with SubGroupNo 2 and
			// value 15 sets ResultMatrix[1][0] to 15, and ResultMatrix[0][0] stays 0.
			ResultMatrix = Enumerable.Range(0, GlobalState.ReportCache.SubGroupNumbers.Count).Select((int group) =>
			{
				return new double[resultTotalsTable.Rows.Count];
			}).ToArray<double[]>();

			// When sorting is asked for, bar positions follow the ascending order of valueColumn,
			// not the table order. The sorted rows are kept in sortedResultRows.
			if (sortByValue)
			{
				// The empty filter keeps all rows. The sort string is built from valueColumn, so
				// valueColumn must name a column of resultTotalsTable.
				sortedResultRows = resultTotalsTable.Select("", valueColumn + " ASC");
				int rowIndex = 0;
				while (rowIndex < sortedResultRows.Length)
				{
					ResultMatrix[Convert.ToInt32(sortedResultRows[rowIndex]["SubGroupNo"]) - 1][rowIndex] = Convert.ToDouble(sortedResultRows[rowIndex][valueColumn].ToString());
					rowIndex++;
				}
			}
			else
			{
				// The value is turned into text and parsed back with the current culture.
				// SubGroupNo must be from 1 to the series count.
				for (int row = 0; row < resultTotalsTable.Rows.Count; row++)
				{
					ResultMatrix[Convert.ToInt32(resultTotalsTable.Rows[row]["SubGroupNo"]) - 1][row] = Convert.ToDouble(resultTotalsTable.Rows[row][valueColumn].ToString());
				}
			}
			chart.SetDataArray = ResultMatrix;
			int maxValue = 0;
			int index = 0;
			// Same maximum scan as in the Ashtakoot chart: the largest MaxRoundedValue over all
			// series sets the Y scale.
			while (index < ResultMatrix.Length)
			{
				if (CalculationHelpers.MaxRoundedValue(ResultMatrix[index]) > maxValue)
					maxValue = CalculationHelpers.MaxRoundedValue(ResultMatrix[index]);
				index = index + 1;
			}
			chart.SetYTicks = CalculationHelpers.GetRoundingStep(maxValue);
			chart.SetYMax = CalculationHelpers.RoundToStep(maxValue);
			chart.SetXTicks = 1;
			// One label per position from firstRow to lastRow. For 1 to 200 that is 200 labels,
			// whatever the number of rows.
			string[] xLabels = Enumerable.Range(firstRow, lastRow - firstRow + 1).Select<int, string>(FormatTag).ToArray<string>();
			chart.SetXLabelArray = xLabels;
			chart.SetXLabelToolTipArray = xLabels;
			chart.SetXMax = lastRow;
			// firstRow is 1-based, and the chart's start is 0-based.
			chart.SetXStart = firstRow - 1;
			chart.Gridheight = TemplateHeight;
			// The large fixed range uses a multiple of 10, and the full-row range uses 50.
			if (isLargeRange)
			{
				chart.SetXMultiple = 10;
			}
			else
			{
				chart.SetXMultiple = 50;
			}
			// Both Show callers pass false, so they draw with the match style.
			if (useResearchStyle)
			{
				chart.CallDrawBarChartGrandTotal1("Grand Total");
			}
			else
			{
				chart.CallDrawBarChartGrandTotalForMatch("Grand Total");
			}
		}

		/// <summary>
		/// Same flow as ShowGrandTotalChart, but it computes test totals and draws them with
		/// DrawTestTotalChart. Here the subgroup names come from SqlCache.
		/// </summary>
		private void ShowTestTotalChart(int resultType)
		{
			Mouse.OverrideCursor = Cursors.Wait;
			chartControl = new Research_Control();
			chartControl.LoadGraph();
			chartControl.SetLocalLanguage = LanguageCode;
			chartControl.SetXTicks = 1;
			chartControl.SetLineBarGraphType = 1;
			chartControl.FillColor = GlobalState.SqlCache.SubGroupColors;
			resultTotalsTable = new DataTable();
			ScoreFormatter state = new ScoreFormatter();
			state.Denominators = new int[1];
			state.Numerators = new int[1];
			string tab = "";
			if (ResearchTableList.SelectedItem.ToString() != "Select")
			{
				state.Numerators = chartControl.ComputeResultMatchTestTotal(ref resultTotalsTable, ResearchTableList.SelectedItem.ToString(), resultType, out state.Denominators);
				if (isLargeRange)
				{
					rangeStart = 1;
					rangeEnd = 200;
				}
				else
				{
					rangeStart = 1;
					rangeEnd = resultTotalsTable.Rows.Count;
				}
				totalRows = resultTotalsTable.Rows.Count;
				DrawTestTotalChart(ref chartControl, rangeStart, rangeEnd, false, false);

				string[] array = GlobalState.SqlCache.SubGroupName.Split(new char[1] { ',' });
				string[] array2 = array.Select<string, string>(state.FormatFraction).ToArray();
				tab = string.Join(", ", array2);

			}
			ContentGrid.Children.Clear();
			ContentPanel.Children.Clear();
			ContentPanel.Children.Add(chartControl);
			afic.Text = tab;
			Mouse.OverrideCursor = null;
		}

		/// <summary>
		/// Matches DrawGrandTotalChart except in three points: the series count comes from
		/// SqlCache, the labels come from FormatLabel, and the title is "Test Total".
		/// </summary>
		private void DrawTestTotalChart(ref Research_Control chart, int firstRow, int lastRow, bool useResearchStyle, bool sortByValue)
		{
			if (resultTotalsTable.Rows.Count == 0)
			{
				return;
			}
			// Sized from SqlCache. Each SubGroupNo in the table must therefore fall within
			// SqlCache's subgroup count.
			ResultMatrix = Enumerable.Range(0, GlobalState.SqlCache.SubGroupNumbers.Count).Select((int group) =>
			{
				return new double[resultTotalsTable.Rows.Count];
			}).ToArray<double[]>();

			if (sortByValue)
			{
				sortedResultRows = resultTotalsTable.Select("", valueColumn + " ASC");
				int rowIndex = 0;
				while (rowIndex < sortedResultRows.Length)
				{
					ResultMatrix[Convert.ToInt32(sortedResultRows[rowIndex]["SubGroupNo"]) - 1][rowIndex] = Convert.ToDouble(sortedResultRows[rowIndex][valueColumn].ToString());
					rowIndex++;
				}
			}
			else
			{
				for (int row = 0; row < resultTotalsTable.Rows.Count; row++)
				{
					ResultMatrix[Convert.ToInt32(resultTotalsTable.Rows[row]["SubGroupNo"]) - 1][row] = Convert.ToDouble(resultTotalsTable.Rows[row][valueColumn].ToString());
				}
			}

			chart.SetDataArray = ResultMatrix;

			int maxValue = 0;
			int index = 0;
			while (index < ResultMatrix.Length)
			{
				if (CalculationHelpers.MaxRoundedValue(ResultMatrix[index]) > maxValue)
					maxValue = CalculationHelpers.MaxRoundedValue(ResultMatrix[index]);
				index = index + 1;
			}
			chart.SetYTicks = CalculationHelpers.GetRoundingStep(maxValue);
			chart.SetYMax = CalculationHelpers.RoundToStep(maxValue);
			chart.SetXTicks = 1;
			string[] xLabels = Enumerable.Range(firstRow, lastRow - firstRow + 1).Select<int, string>(FormatLabel).ToArray<string>();
			chart.SetXLabelArray = xLabels;
			chart.SetXLabelToolTipArray = xLabels;
			chart.SetXMax = lastRow;
			chart.SetXStart = firstRow - 1;
			chart.Gridheight = TemplateHeight;
			if (isLargeRange)
			{
				chart.SetXMultiple = 10;
			}
			else
			{
				chart.SetXMultiple = 50;
			}
			if (useResearchStyle)
			{
				chart.CallDrawBarChartGrandTotal1("Test Total");
			}
			else
			{
				chart.CallDrawBarChartGrandTotalForMatch("Test Total");
			}
		}

		/// <summary>
		/// Fills DeleteTableList with "Select" followed by every FormulaDB table for which
		/// CountYogaRules returns more than 0.
		/// </summary>
		public void FillResearchDBTables()
		{
			isLoading = true;
			ArrayList tableNames = new ArrayList();
			// The schema is read from this database. Each table name is then checked in the same
			// database.
			string databaseName = "Research\\FormulaDB";
			string text = "";
			DataTable dataTableSchema = DBModule.GetDataTableSchema("Tables", databaseName, false);
			int num = 0;
			ChartDataBuilder builder = new ChartDataBuilder();
			int i = 0;
			while (i < dataTableSchema.Rows.Count)
			{
				text = dataTableSchema.Rows[i]["TABLE_NAME"].ToString();
				// One count query per table, so the time taken grows with the number of tables.
				num = builder.CountYogaRules(databaseName, text);
				if (num > 0)
				{
					tableNames.Add(text);
				}
				i++;
			}
			// Slot 0 holds "Select". The Show methods check for this text and skip computing while
			// it is chosen.
			string[] array = new string[tableNames.Count + 1];
			array[0] = "Select";
			int j = 0;
			while (j < tableNames.Count)
			{
				array[j + 1] = tableNames[j].ToString();
				j = j + 1;
			}
			// The old index is restored after rebinding. If the new list is shorter, an index past
			// its end falls back to 0.
			int selectedIndex = DeleteTableList.SelectedIndex;
			DeleteTableList.ItemsSource = null;
			DeleteTableList.ItemsSource = array;
			if (selectedIndex == -1 || selectedIndex >= array.Length)
			{
				DeleteTableList.SelectedIndex = 0;
			}
			else
			{
				DeleteTableList.SelectedIndex = selectedIndex;
			}
			isLoading = false;
		}

		/// <summary>
		/// Same as FillResearchDBTables, except that a table is listed only when
		/// CountTransitDashaRules returns more than 0.
		/// </summary>
		public void FillResearchDBTablesForTiming()
		{
			isLoading = true;
			ArrayList tableNames = new ArrayList();
			string databaseName = "Research\\FormulaDB";
			string text = "";
			DataTable dataTableSchema = DBModule.GetDataTableSchema("Tables", databaseName, false);
			int num = 0;

			ChartDataBuilder builder = new ChartDataBuilder();
			int i = 0;
			while (i < dataTableSchema.Rows.Count)
			{
				text = dataTableSchema.Rows[i]["TABLE_NAME"].ToString();
				num = builder.CountTransitDashaRules(databaseName, text);
				if (num > 0)
				{
					tableNames.Add(text);
				}
				i++;
			}
			string[] array = new string[tableNames.Count + 1];
			array[0] = "Select";
			int j = 0;
			while (j < tableNames.Count)
			{
				array[j + 1] = tableNames[j].ToString();
				j = j + 1;
			}
			int selectedIndex = DeleteTableList.SelectedIndex;
			DeleteTableList.ItemsSource = null;
			DeleteTableList.ItemsSource = array;
			if (selectedIndex == -1 || selectedIndex >= array.Length)
			{
				DeleteTableList.SelectedIndex = 0;
			}
			else
			{
				DeleteTableList.SelectedIndex = selectedIndex;
			}
			isLoading = false;
		}

		/// <summary>
		/// Same as FillResearchDBTables, except that a table is listed only when CountMatchRules
		/// returns more than 0.
		/// </summary>
		public void FillResearchDBTablesForMatch()
		{
			isLoading = true;
			ArrayList tableNames = new ArrayList();
			string databaseName = "Research\\FormulaDB";
			string text = "";
			DataTable dataTableSchema = DBModule.GetDataTableSchema("Tables", databaseName, false);
			int num = 0;
			ChartDataBuilder builder = new ChartDataBuilder();
			int i = 0;
			while (i < dataTableSchema.Rows.Count)
			{
				text = dataTableSchema.Rows[i]["TABLE_NAME"].ToString();
				num = builder.CountMatchRules(databaseName, text);
				if (num > 0)
				{
					tableNames.Add(text);
				}
				i++;
			}
			string[] array = new string[tableNames.Count + 1];
			array[0] = "Select";
			int j = 0;
			while (j < tableNames.Count)
			{
				array[j + 1] = tableNames[j].ToString();
				j = j + 1;
			}
			int selectedIndex = DeleteTableList.SelectedIndex;
			DeleteTableList.ItemsSource = null;
			DeleteTableList.ItemsSource = array;
			if (selectedIndex == -1 || selectedIndex >= array.Length)
			{
				DeleteTableList.SelectedIndex = 0;
			}
			else
			{
				DeleteTableList.SelectedIndex = selectedIndex;
			}
			isLoading = false;
		}

		/// <summary>
		/// Skipped while a Fill method is rebinding, so that resetting ItemsSource does not trigger
		/// ShowResearchModule.
		/// </summary>
		private void OnTableSelectionChanged(object sender, SelectionChangedEventArgs args)
		{
			if (isLoading)
			{
				return;
			}
			ShowResearchModule();
		}

		/// <summary>
		/// Computes results on the records of the table chosen in DeleteTableList and draws them
		/// with BuildChart. The range rules are the same as in the other Show methods.
		/// </summary>
		private void ShowDtRecordsChart(int resultType)
		{
			Mouse.OverrideCursor = Cursors.Wait;
			chartControl = new Research_Control();
			chartControl.LoadGraph();
			chartControl.SetLocalLanguage = LanguageCode;
			chartControl.SetXTicks = 1;
			chartControl.SetLineBarGraphType = 1;
			chartControl.FillColor = GlobalState.SqlCache.SubGroupColors;
			resultTotalsTable = new DataTable();
			DtRecordState state = new DtRecordState();
			state.Denominators = new int[1];
			state.Numerators = new int[1];
			string tab = "";
			// When "Select" is chosen, nothing is computed, but a blank chart still replaces the
			// panel content and afic is cleared.
			if (DeleteTableList.SelectedItem.ToString() != "Select")
			{
				state.Numerators = chartControl.ComputeDTResult_OnRecords(ref resultTotalsTable, DeleteTableList.SelectedItem.ToString(), resultType, out state.Denominators);
				if (isLargeRange)
				{
					rangeStart = 1;
					rangeEnd = 200;
				}
				else
				{
					rangeStart = 1;
					rangeEnd = resultTotalsTable.Rows.Count;
				}
				totalRows = resultTotalsTable.Rows.Count;
				BuildChart(ref chartControl, rangeStart, rangeEnd, false, false);
				string[] array3 = GlobalState.SqlCache.SubGroupName.Split(new char[1] { ',' });
				string[] array4 = array3.Select<string, string>(state.FormatFraction).ToArray();
				tab = string.Join(", ", array4);
			}
			ContentGrid.Children.Clear();
			ContentPanel.Children.Clear();
			ContentPanel.Children.Add(chartControl);
			afic.Text = tab;
			Mouse.OverrideCursor = null;
		}

		/// <summary>
		/// Same as ShowDtRecordsChart, but on test records, drawn with DrawSeriesChart.
		/// </summary>
		private void ShowDtTestRecordsChart(int resultType)
		{
			Mouse.OverrideCursor = Cursors.Wait;
			chartControl = new Research_Control();
			chartControl.LoadGraph();
			chartControl.SetLocalLanguage = LanguageCode;
			chartControl.SetXTicks = 1;
			chartControl.SetLineBarGraphType = 1;
			chartControl.FillColor = GlobalState.SqlCache.SubGroupColors;
			resultTotalsTable = new DataTable();
			DtTestRecordState state = new DtTestRecordState();
			state.Denominators = new int[1];
			state.Numerators = new int[1];
			string tab = "";
			if (DeleteTableList.SelectedItem.ToString() != "Select")
			{
				state.Numerators = chartControl.ComputeDTResult_OnTestRecords(ref resultTotalsTable, DeleteTableList.SelectedItem.ToString(), resultType, out state.Denominators);
				if (isLargeRange)
				{
					rangeStart = 1;
					rangeEnd = 200;
				}
				else
				{
					rangeStart = 1;
					rangeEnd = resultTotalsTable.Rows.Count;
				}
				totalRows = resultTotalsTable.Rows.Count;
				DrawSeriesChart(ref chartControl, rangeStart, rangeEnd, false, false);
				string[] array3 = GlobalState.SqlCache.SubGroupName.Split(new char[1] { ',' });
				string[] array4 = array3.Select<string, string>(state.FormatFraction).ToArray();
				tab = string.Join(", ", array4);
			}
			ContentGrid.Children.Clear();
			ContentPanel.Children.Clear();
			ContentPanel.Children.Add(chartControl);
			afic.Text = tab;
			Mouse.OverrideCursor = null;
		}

		/// <summary>
		/// Match-DB grand totals for the table chosen in DeleteTableList. The drawing and the
		/// ReportCache names are the same as in ShowGrandTotalChart.
		/// </summary>
		private void ShowMatchDbGrandTotal(int resultType)
		{
			Mouse.OverrideCursor = Cursors.Wait;
			chartControl = new Research_Control();
			chartControl.LoadGraph();
			chartControl.SetLocalLanguage = LanguageCode;
			chartControl.SetXTicks = 1;
			chartControl.SetLineBarGraphType = 1;
			chartControl.FillColor = GlobalState.SqlCache.SubGroupColors;
			resultTotalsTable = new DataTable();
			CountFormatter state = new CountFormatter();
			state.Denominators = new int[1];
			state.Numerators = new int[1];
			string tab = "";
			if (DeleteTableList.SelectedItem.ToString() != "Select")
			{
				state.Numerators = chartControl.ComputeResult_MatchDBGrandTotal(ref resultTotalsTable, DeleteTableList.SelectedItem.ToString(), resultType, out state.Denominators);
				if (isLargeRange)
				{
					rangeStart = 1;
					rangeEnd = 200;
				}
				else
				{
					rangeStart = 1;
					rangeEnd = resultTotalsTable.Rows.Count;
				}
				totalRows = resultTotalsTable.Rows.Count;
				DrawGrandTotalChart(ref chartControl, rangeStart, rangeEnd, false, false);
				// The names come from ReportCache, as in ShowGrandTotalChart, while the colours
				// come from SqlCache.
				string[] array3 = GlobalState.ReportCache.SubGroupName.Split(new char[1] { ',' });
				string[] array4 = array3.Select<string, string>(state.FormatFraction).ToArray();
				tab = string.Join(", ", array4);
			}
			ContentGrid.Children.Clear();
			ContentPanel.Children.Clear();
			ContentPanel.Children.Add(chartControl);
			afic.Text = tab;
			Mouse.OverrideCursor = null;
		}

		/// <summary>
		/// Match-DB test totals, drawn with DrawTestTotalChart. This state holds Part and Whole,
		/// and FormatPair formats them.
		/// </summary>
		private void ShowMatchDbTestTotal(int resultType)
		{
			Mouse.OverrideCursor = Cursors.Wait;
			chartControl = new Research_Control();
			chartControl.LoadGraph();
			chartControl.SetLocalLanguage = LanguageCode;
			chartControl.SetXTicks = 1;
			chartControl.SetLineBarGraphType = 1;
			chartControl.FillColor = GlobalState.SqlCache.SubGroupColors;
			resultTotalsTable = new DataTable();
			MatchDbTestTotalState state = new MatchDbTestTotalState();
			// Placeholders, replaced by the compute call below when a table is chosen.
			state.Whole = new int[1];
			state.Part = new int[1];
			string tab = "";
			if (DeleteTableList.SelectedItem.ToString() != "Select")
			{
				state.Part = chartControl.ComputeResult_MatchDBTestTotal(ref resultTotalsTable, DeleteTableList.SelectedItem.ToString(), resultType, out state.Whole);
				if (isLargeRange)
				{
					rangeStart = 1;
					rangeEnd = 200;
				}
				else
				{
					rangeStart = 1;
					rangeEnd = resultTotalsTable.Rows.Count;
				}
				totalRows = resultTotalsTable.Rows.Count;
				DrawTestTotalChart(ref chartControl, rangeStart, rangeEnd, false, false);
				string[] array3 = GlobalState.SqlCache.SubGroupName.Split(new char[1] { ',' });
				string[] array4 = array3.Select<string, string>(state.FormatPair).ToArray();
				tab = string.Join(", ", array4);
			}
			ContentGrid.Children.Clear();
			ContentPanel.Children.Clear();
			ContentPanel.Children.Add(chartControl);
			afic.Text = tab;
			Mouse.OverrideCursor = null;
		}

		/// <summary>
		/// Computes month-based results for the chosen table and lists each date and value pair in
		/// ReportSummaryBlock. The chart always spans every row, because isLargeRange is not
		/// checked here.
		/// </summary>
		private void ShowMonthlyChart(byte mode, bool useResearchStyle)
		{
			Mouse.OverrideCursor = Cursors.Wait;
			chartControl = new Research_Control();
			chartControl.LoadGraph();
			chartControl.SetLocalLanguage = LanguageCode;
			chartControl.SetXTicks = 1;
			chartControl.SetLineBarGraphType = 1;
			chartControl.FillColor = GlobalState.SqlCache.SubGroupColors;
			resultTotalsTable = new DataTable();
			afms.Visibility = Visibility.Visible;
			if (DeleteTableList.SelectedItem.ToString() != "Select")
			{
				// The content of Native1Button is parsed as a byte. Content that is not a number
				// from 0 to 255 throws here.
				chartControl.ComputeDTResult_OnDataForMonths(ref resultTotalsTable, DeleteTableList.SelectedItem.ToString(), Convert.ToByte(Native1Button.Content), mode);
				isDataLoaded = false;
				ReportSummaryBlock.Text = "";
				int num = 0;
				// Walks rwy and reads rwz at the same index, so rwz needs at least as many entries
				// as rwy.
				while (num < GlobalState.SqlCache.rwy.Count)
				{
					TextBlock reference = ReportSummaryBlock;
					string str = reference.Text;
					reference.Text = str + "Dt : " + GlobalState.SqlCache.rwz[num].ToString() + " Val : " + GlobalState.SqlCache.rwy[num].ToString() + ", ";
					// A line break follows each odd index, so two pairs go on each line. With four
					// entries, the break comes after the 2nd and 4th pair.
					if (num > 0 && num % 2 > 0)
					{
						ReportSummaryBlock.Text += "\r\n";
					}
					num = num + 1;
				}
				// The range is set only after the compute call, because it depends on how many
				// rows that call produced.
				rangeStart = 1;
				rangeEnd = resultTotalsTable.Rows.Count;
				totalRows = resultTotalsTable.Rows.Count;
				DrawMonthlyBarChart(ref chartControl, rangeStart, rangeEnd, useResearchStyle, selectedMonthLabel, resultTotalsTable, false);
			}
			ContentGrid.Children.Clear();
			ContentPanel.Children.Clear();
			ContentPanel.Children.Add(chartControl);
			Mouse.OverrideCursor = null;
		}

		/// <summary>
		/// Uploads the table chosen in DeleteTableList after a Yes/No prompt. No is a no-op.
		/// </summary>
		private void OnUploadClick(object sender, RoutedEventArgs args)
		{
			try
			{
				if (MessageBox.Show("Do you want to upload this table?", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
				{
					Mouse.OverrideCursor = Cursors.Wait;
					ResearchFormula researchFormula = new ResearchFormula();
					// The chosen name is passed as is. If "Select" is chosen, that text is what
					// gets passed.
					researchFormula.DataTableUpload(DeleteTableList.SelectedItem.ToString());
					Mouse.OverrideCursor = null;
					MessageBox.Show("Table Uploaded successfully.");
				}
			}
			catch (Exception ex)
			{
				// The wait cursor is cleared here as well, because an exception skips the reset
				// inside the try block.
				Mouse.OverrideCursor = null;
				MessageBox.Show(ex.Message);
			}
		}
	}
}
