/*
 * Builds the printed Ashtakvarga and Bhava Bala cells of LeoPrinting as WPF element trees appended
 * to Page. Each drawing method turns its box into scaled margins and sizes through ComputeScale,
 * ScaleHorizontal and ScaleVertical, then rewrites the shared BaseOffset and font-size fields from
 * that scale before building its elements. The two graph cells wrap a LeoBarPrintGraph that reads
 * Ephemeris.GlobalFunction.ActiveSet. The two Bhava Bala halves fill a seven-column table from
 * ActiveSet.Bhava, with signs 0 to 5 in the first half and 6 to 11 in the second. The shared scale
 * and font fields therefore hold whatever the most recent cell set.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using System.Resources;

using Ephemeris = DallaRa;

using System.Windows.Media.Effects;

namespace Horoscope
{
	public sealed partial class LeoPrinting : UserControl
    {
        #region "Other Routines"

        /// <summary>
        /// Draws the whole-chart Ashtakvarga bar graph as a two-row grid with a bold title in row 0
        /// and the graph in row 1. That grid sits inside an outer grid whose margin and size come
        /// from the scaled box.
        /// </summary>
        private void DrawAshtakvargaCell(double left, double right, double top, double bottom, double width, double height) // Astakvarga Graph
		{
			double leftPos = left;
			double rightMargin = right;
			double bottomMargin = bottom;

            // The check comes before BaseOffset, ComputeScale and the font sizes are set, so a disabled
            // call leaves that shared state as it was.
            if (IsDisabled) { return; }

            BaseOffset = 0;

            ComputeScale(width, height);
			double marginLeft = ScaleHorizontal(leftPos);
			double marginTop = ScaleVertical(top);
			
			// The fonts scale by the larger of WidthScale and HeightScale, so text tracks whichever side
			// is stretched more.
			double scale = WidthScale;
            if (HeightScale > WidthScale)
            {
                scale = HeightScale;
            }

            // The cast truncates: with BaseSize + Padding at 12 and a scale of 1.4, the product
            // 16.8 becomes a 16-point font.
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            CellFontSize = (int)((ValueBaseSize + Padding) * scale);

			Grid layoutGrid = new Grid();
			
			RowDefinition titleRow = new RowDefinition();
			// The title row is fixed at the title font size plus 5, so a 16-point title gets a
			// 21-unit row. The second row is star-sized and takes the rest of the height for the
			// graph.
			titleRow.Height = new GridLength(SmallFontSize2 + 5);
			layoutGrid.RowDefinitions.Add(titleRow);
			layoutGrid.RowDefinitions.Add(new RowDefinition());
			
			layoutGrid.ColumnDefinitions.Add(new ColumnDefinition());
			
			StackPanel panel = new StackPanel();
			
			Grid outerGrid = new Grid();
			outerGrid.RowDefinitions.Add(new RowDefinition());
			outerGrid.ColumnDefinitions.Add(new ColumnDefinition());

			// Only left and top go through the scale helpers; right and bottom are used as given.
			outerGrid.Margin = new Thickness(marginLeft, marginTop, rightMargin, bottomMargin);
			// Width uses WidthScale and height uses HeightScale, so the box can scale unevenly in the
			// two directions.
			outerGrid.Width = width * WidthScale;
			outerGrid.Height = height * HeightScale;
			outerGrid.HorizontalAlignment = HorizontalAlignment.Left;
			Grid.SetRow(layoutGrid, 0);
			Grid.SetColumn(layoutGrid, 0);

			Viewbox viewBox = new Viewbox();
			
			panel = new StackPanel();
			
			var titleText = new TextBlock();
			titleText.FontSize = SmallFontSize2;
			titleText.FontFamily = Fonts.TextFamily11;
			titleText.FontWeight = FontWeights.Bold;
			titleText.HorizontalAlignment = HorizontalAlignment.Center;
			titleText.VerticalAlignment = VerticalAlignment.Center;
			titleText.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			titleText.Margin = new Thickness(15, 0, 0, 0);
			// Segment 2 of the expanded PrnAshtakvargaGraphStr template is this cell's title, and
			// DrawAshtakvargaGraph takes segment 1 of the same template, so the template must
			// expand to at least three segments.
			titleText.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAshtakvargaGraphStr"), ref LanguageResources)[2];
			panel.Children.Add(titleText);

            // Uniform keeps the title's aspect ratio as it grows or shrinks to fit the
            // fixed-height title row.
            viewBox.Stretch = Stretch.Uniform;
			Grid.SetRow(viewBox, 0);
			Grid.SetColumn(viewBox, 0);
			viewBox.Child = panel;
			
			layoutGrid.Children.Add(viewBox);
			
			// A fresh panel keeps the graph in its own viewbox, separate from the title's.
			panel = new StackPanel();
			
            byte[] firstValues;
            byte[] secondValues;
			Ephemeris.Astronomy astronomy = new Ephemeris.Astronomy();
            astronomy.CallAshtakVargaCalc(out firstValues, out secondValues);

            LeoBarPrintGraph barGraph = new LeoBarPrintGraph();
			viewBox = new Viewbox();

			Grid.SetRow(viewBox, 1);
			Grid.SetColumn(viewBox, 0);
			// Fill stretches the graph independently on each axis to cover row 1, so its aspect
			// ratio can change.
			viewBox.Stretch = Stretch.Fill;
            barGraph.SetSchemaName(FontSchemeName);
            barGraph.SetPackageType(1);
            barGraph.SetCultureId(ChartType);
            barGraph.SetChartCultureId(TransitFlag);
            barGraph.SetGraphCategory(2);
            barGraph.SetChartType(6);
            barGraph.SetDisplayMode(1);
            // The bars come from element 8 of ActiveSet.SarvAshtak, which is read after
            // CallAshtakVargaCalc has run on a new Astronomy instance.
            barGraph.SetRasiValues(Ephemeris.GlobalFunction.ActiveSet.SarvAshtak[8]);

			// Indexing RowDefinitions[0] needs labelGrid to already hold at least one row;
			// otherwise the collection throws ArgumentOutOfRangeException.
			barGraph.labelGrid.RowDefinitions[0].Height = new GridLength(10);	
			// The axis runs from 0 to 50 in steps of 10, giving six marks: 0, 10, 20, 30, 40 and
			// 50.
			barGraph.SetStartValue(0);
			barGraph.SetEndValue(50);
			barGraph.SetStepValue(10);
			// The graph is sized one title-font larger than the outer box on each axis. For
			// example, width 200 at WidthScale 1.5 with a 16-point font gives 316 against an outer
			// width of 300, and the Fill viewbox scales it back into row 1.
			barGraph.ShowRasiValues(width * WidthScale + SmallFontSize2, height * HeightScale + SmallFontSize2, SmallFontSize2 + 2, CellFontSize + 2);
		
			panel.Children.Add(barGraph);				
			viewBox.Child = panel;
			
			layoutGrid.Children.Add(viewBox);
			outerGrid.Children.Add(layoutGrid);
			// Page keeps every element added to it, so calling this again adds a second cell
			// instead of replacing the first.
			Page.Children.Add(outerGrid);
		}

        /// <summary>
        /// Draws only the section heading, segment 1 of PrnAshtakvargaGraphStr, sized to the box by
        /// AddStretchedTitle. Unlike the cell methods, it has no IsDisabled check and does not
        /// itself change the scale or font fields.
        /// </summary>
        private void DrawAshtakvargaGraph(double left, double right, double top, double bottom, double width, double height)
        {
            string titleTemplate = LanguageResources.GetString("PrnAshtakvargaGraphStr");
            AddStretchedTitle(GlobalState.ExpandTemplateSegments(titleTemplate, ref LanguageResources)[1], left, right, top, bottom, width, height);
        }

        /// <summary>
        /// Lays out the same two-row cell as DrawAshtakvargaCell for one planet. The title comes
        /// from PlanetNames and the bars from PPOS. The planet value indexes both, so it must be a
        /// valid index into each; a negative or too-large value throws.
        /// </summary>
        private void DrawPlanetPositionCell(short planet, double left, double right, double top, double bottom, double width, double height) //BINDU DEf Ashtkavarga graph for each planet
		{
			double leftPos = left;
			double rightMargin = right;
			double bottomMargin = bottom;

            if (IsDisabled) { return; }

            BaseOffset = 0;

            ComputeScale(width, height);
			
			double marginLeft = ScaleHorizontal(leftPos);
			double marginTop = ScaleVertical(top);
			
			double scale = WidthScale;
			if (HeightScale  > WidthScale) 
			{ 
				scale = HeightScale;
			}
			SmallFontSize2 = (int)((BaseSize + Padding) * scale);
			CellFontSize = (int)((ValueBaseSize + Padding) * scale);
			
			Grid layoutGrid = new Grid();
			
			RowDefinition titleRow = new RowDefinition();
			titleRow.Height = new GridLength(SmallFontSize2 + 5);
			layoutGrid.RowDefinitions.Add(titleRow);
			layoutGrid.RowDefinitions.Add(new RowDefinition());
			
			layoutGrid.ColumnDefinitions.Add(new ColumnDefinition());
			
			StackPanel panel= new StackPanel();
			
			Grid outerGrid = new Grid();
			outerGrid.RowDefinitions.Add(new RowDefinition());
			outerGrid.ColumnDefinitions.Add(new ColumnDefinition());
			
			outerGrid.Margin = new Thickness(marginLeft, marginTop, rightMargin, bottomMargin);
			outerGrid.Width = width * WidthScale;
			outerGrid.Height = height * HeightScale;
			outerGrid.HorizontalAlignment = HorizontalAlignment.Left;
			Grid.SetRow(layoutGrid, 0);
			Grid.SetColumn(layoutGrid, 0);
			
			Viewbox viewBox = new Viewbox();
			
			panel = new StackPanel();
			
			var titleText = new TextBlock();
			titleText.FontSize = SmallFontSize2;
			titleText.FontFamily = Fonts.TextFamily11;
			titleText.FontWeight = FontWeights.Bold;
			titleText.HorizontalAlignment = HorizontalAlignment.Center;
			titleText.VerticalAlignment = VerticalAlignment.Center;
			titleText.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			titleText.Margin = new Thickness(15, 0, 0, 0);
			// The short is widened to int only for indexing, so its value must fall inside
			// PlanetNames.
			titleText.Text = PlanetNames[(int)planet].ToString();
			panel.Children.Add(titleText);

            viewBox.Stretch = Stretch.Uniform;
			Grid.SetRow(viewBox, 0);
			Grid.SetColumn(viewBox, 0);
			viewBox.Child = panel;
			
			layoutGrid.Children.Add(viewBox);
			
			panel = new StackPanel();
			
            byte[] firstValues;
            byte[] secondValues;
			Ephemeris.Astronomy astronomy = new Ephemeris.Astronomy();
			astronomy.CallAshtakVargaCalc(out firstValues, out secondValues);
			
			LeoBarPrintGraph barGraph = new LeoBarPrintGraph();
			viewBox = new Viewbox();
			Grid.SetRow(viewBox, 1);
			Grid.SetColumn(viewBox, 0);
			viewBox.Stretch = Stretch.Fill;
            barGraph.SetSchemaName(FontSchemeName);
            barGraph.SetPackageType(1);
            barGraph.SetCultureId(ChartType);
            barGraph.SetChartCultureId(TransitFlag);
            barGraph.SetGraphCategory(2);
            barGraph.SetChartType(6);
            barGraph.SetDisplayMode(1);
            // Element 8 of this planet's PPOS entry supplies the weights, mirroring element 8 of
            // SarvAshtak in the whole-chart cell.
            barGraph.SetRasiWeights(Ephemeris.GlobalFunction.ActiveSet.PPOS[(int)planet][8]);
			
			barGraph.labelGrid.RowDefinitions[0].Height = new GridLength(10);	
			// A per-planet axis runs from 0 to 8 in steps of 1, giving nine marks, compared with 0
			// to 50 for the whole chart.
			barGraph.SetStartValue(0);
			barGraph.SetEndValue(8);
			barGraph.SetStepValue(1);
			// ShowRasiWeights pairs with SetRasiWeights above, as ShowRasiValues pairs with
			// SetRasiValues in the whole-chart cell.
			barGraph.ShowRasiWeights(width * WidthScale + SmallFontSize2, height * HeightScale + SmallFontSize2, SmallFontSize2 + 2, CellFontSize + 2);
		
			panel.Children.Add(barGraph);				
			viewBox.Child = panel;
			
			layoutGrid.Children.Add(viewBox);
			outerGrid.Children.Add(layoutGrid);
			
			Page.Children.Add(outerGrid);
		}

        /// <summary>
        /// Builds the first Bhava Bala table. Rows 0 and 1 hold a merged title, row 2 holds the
        /// abbreviations for signs 0 to 5, and rows 3 to 8 hold six labelled rows of Bhava values.
        /// There is no IsDisabled check, and the table is drawn whenever this is called.
        /// </summary>
        private void DrawBhavaBalaFirstHalf(double left, double right, double top, double bottom, double width, double height)
        {
			double leftPos = left;
			double rightMargin = right;
			double bottomMargin = bottom;

            BaseOffset = 0;

            ComputeScale(width, height);
			
			double marginLeft = ScaleHorizontal(leftPos);
			double marginTop = ScaleVertical(top);
			
			// Unlike the graph cells, the table uses the smaller of ScaleX and ScaleY, so text never
			// exceeds the tighter scale.
			double scale = ScaleX;
			if (ScaleX > ScaleY) 
			{ 
				scale = ScaleY;
			}
			SmallFontSize2 = (int)((BaseSize + Padding) * scale);
			HeaderFontSize = (int)((HeaderFontBase + Padding) * scale);
			LabelFontSize = (int)((LabelBaseSize + Padding) * scale);
			TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
			CellFontSize = (int)((ValueBaseSize + Padding) * scale);
			
			Grid Int = new Grid();

            Int.Width = width * WidthScale;
            Int.Height = height * HeightScale;
			ColumnDefinition col = new ColumnDefinition();
			// The label column is 130 units and each of the six value columns is 35, all times
			// ScaleX. At ScaleX 1 the total is 340.
			col.Width = new GridLength(130 * ScaleX);
			Int.ColumnDefinitions.Add(col);
			
			col = new ColumnDefinition();
			col.Width = new GridLength(35 * ScaleX);
			Int.ColumnDefinitions.Add(col);
			
			col = new ColumnDefinition();
			col.Width = new GridLength(35 * ScaleX);
			Int.ColumnDefinitions.Add(col);

			col = new ColumnDefinition();
			col.Width = new GridLength(35 * ScaleX);
			Int.ColumnDefinitions.Add(col);

			col = new ColumnDefinition();
			col.Width = new GridLength(35 * ScaleX);
			Int.ColumnDefinitions.Add(col);
			col = new ColumnDefinition();
			col.Width = new GridLength(35 * ScaleX);
			Int.ColumnDefinitions.Add(col);
			col = new ColumnDefinition();
			col.Width = new GridLength(35 * ScaleX);
			Int.ColumnDefinitions.Add(col);
			TextBlock tx;
			
			// prin tracks the index of the last row added. Starting at -1 makes the first
			// increment land on row 0.
			int prin = -1;
			
			Int.RowDefinitions.Add(new RowDefinition());
			prin ++;
			
			Grid Rows = new Grid();
			Rows.RowDefinitions.Add(new RowDefinition());
			Rows.ColumnDefinitions.Add(new ColumnDefinition());

			Viewbox vbot = new Viewbox();
			
			Rows.Margin = new Thickness(marginLeft, marginTop, rightMargin, bottomMargin);
			Rows.Width = width * WidthScale;
			Rows.Height = height * HeightScale;
			Rows.HorizontalAlignment = HorizontalAlignment.Stretch;
			Grid.SetRow(vbot, 0);
			Grid.SetColumn(vbot, 0);
			// The viewbox fills Rows on both axes, so the fixed column widths stretch unevenly
			// when the box's proportions differ from the table's.
			vbot.HorizontalAlignment = HorizontalAlignment.Left;
			vbot.Stretch = Stretch.Fill;

			// Latitudes is a shared field overwritten on every call. Its first six segments label
			// the value rows.
			Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnBhavaBalaStr"), ref LanguageResources);

			Ephemeris.Astronomy astronomy = new Ephemeris.Astronomy();
            // The Bhava Bala calculation runs here, before any ActiveSet.Bhava entry is read
            // below.
            astronomy.CallBhavaBalaCalc();
			
			//Cusp names and values
			Int.RowDefinitions.Add(new RowDefinition());
			prin ++;
			
			tx = new TextBlock();
			tx.FontSize = TitleFontSize2;
			tx.FontFamily = Fonts.TextFamily06;
			tx.FontWeight = GetFontWeight(Fonts.TextStyle06);
			tx.FontStyle = GetFontStyle(Fonts.TextStyle06);
			tx.HorizontalAlignment = HorizontalAlignment.Center;
			tx.VerticalAlignment = VerticalAlignment.Center;
			tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			// After the increment prin is 1, so the title starts at row 0 and spans rows 0 and 1
			// across all seven columns.
			Grid.SetRow(tx, prin - 1);
			Grid.SetRowSpan(tx, 2);
			Grid.SetColumn(tx, 0);
			Grid.SetColumnSpan(tx, 7);
            tx.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("ShadbalOptNm"), ref LanguageResources)[2];
			Int.Children.Add(tx);						
			
			Int.RowDefinitions.Add(new RowDefinition());
			prin ++;

            int i;
			// The sign header goes in row 2. Sign i is placed in column i + 1 because column 0
			// holds the labels.
			for (i = 0; i <= 5; i++)
			{
				tx = new TextBlock();
				tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				tx.FontSize = CellFontSize;
				tx.FontFamily = Fonts.TextFamily25;
				tx.FontWeight = GetFontWeight(Fonts.TextStyle08);
				tx.FontStyle = GetFontStyle(Fonts.TextStyle08);
				Grid.SetRow(tx, prin);
				Grid.SetColumn(tx, i + 1);
				tx.HorizontalAlignment = HorizontalAlignment.Right;
				tx.Margin = new Thickness(0, 0, BorderPadRight, 0);
				tx.VerticalAlignment = VerticalAlignment.Center;
				tx.Text = SignAbbreviations[i];
				Int.Children.Add(tx);
			}
			
			// Each label adds its own row, moving prin from 3 to 8, so the table ends with nine
			// rows.
			for (i = 0; i <= 5; i++)
			{
				Int.RowDefinitions.Add(new RowDefinition());
				prin ++;

				tx = new TextBlock();
				tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
				tx.FontSize = LabelFontSize;
				tx.FontFamily = Fonts.TextFamily03;
				tx.FontWeight = GetFontWeight(Fonts.TextStyle03);
				tx.FontStyle = GetFontStyle(Fonts.TextStyle03);
				Grid.SetRow(tx, prin);
				Grid.SetColumn(tx, 0);
				tx.HorizontalAlignment = HorizontalAlignment.Left;
				tx.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
				tx.VerticalAlignment = VerticalAlignment.Center;
				tx.Text = Latitudes[i];
				Int.Children.Add(tx);
			}
			
			// prin is reset to 2 so the value loop steps through rows 3 to 8, beside the labels.
			// Without the reset the indices would run past the last row, and Grid would pile those
			// cells into row 8.
			prin = 2;
            byte j;
			for (j = 0; j <= 5; j++)
			{
				prin ++;

				for (i = 0; i <= 5; i++)
				{
					tx = new TextBlock();
					tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
					tx.FontSize = CellFontSize;
					tx.FontFamily = Fonts.TextFamily25;
					tx.FontWeight = GetFontWeight(Fonts.TextStyle05);
					tx.FontStyle = GetFontStyle(Fonts.TextStyle05);
					Grid.SetRow(tx, prin);
					Grid.SetColumn(tx, i + 1);
					tx.HorizontalAlignment = HorizontalAlignment.Right;
					tx.Margin = new Thickness(0, 0, BorderPadRight, 0);
					tx.VerticalAlignment = VerticalAlignment.Center;
					// Row 4 keeps one decimal and the others none: 123.46 prints as "123.5" or
					// "123". F0 rounds rather than truncates, so 12.6 prints as "13".
					if (j == 4)
					{
						// Bhava is read as [row][sign], with rows 0 to 5 and signs 0 to 5 here and
						// 6 to 11 in the second half, so each Bhava row needs twelve entries.
						tx.Text = string.Format("{0:F1}", Ephemeris.GlobalFunction.ActiveSet.Bhava[j][i]);
					}
					else
					{

						tx.Text = string.Format("{0:F0}", Ephemeris.GlobalFunction.ActiveSet.Bhava[j][i]);
					}
					Int.Children.Add(tx);
				}
			}

            // Create a border with color around the grid
			Border brd= new Border();
			// Without BordersEnabled the border adds no outline or rounding. It still wraps the grid so the
			// viewbox always has one child.
			if (BordersEnabled)
			{
				brd.BorderThickness = new Thickness(1, 1, 1, 1);
				brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				brd.CornerRadius = new CornerRadius(BorderRadius);
			}

            // Once All the rows are added add grid lines
            int lastColumn = 6;
			// The values passed are the header row 2, prin + 1 = 9 (the row count, since prin
			// ended at 8), and 6, the last column index.
			AddVerticalRules(ref Int, 2, prin + 1, lastColumn);
            // The row rules are requested at rows 1 and 2, the title and header rows, across
            // lastColumn + 1 = 7 columns with a count of 2 lines.
            int[] lines = new int[2];
            lines[0] = 1;
            lines[1] = 2;
			AddRowRules(ref Int, lines, lastColumn + 1, 2);
			// The range covers rows 3 to prin, which is 8: the six value rows.
			AddRangeRowRules(ref Int, 3, lastColumn + 1, prin);
			// The nesting runs outward from table to border, viewbox, Rows and then Page. The
			// border exists in this chain even when BordersEnabled is off.
			brd.Child = Int;
			vbot.Child = brd;
			Rows.Children.Add(vbot);
			
			Page.Children.Add(Rows);
		}

        /// <summary>
        /// Builds the second Bhava Bala table, for signs 6 to 11. It has no title rows: row 0 holds
        /// the sign header and rows 1 to 6 hold values. Its column widths and row labels match the
        /// first half, so the two tables correspond column for column.
        /// </summary>
        private void DrawBhavaBalaSecondHalf(double left, double right, double top, double bottom, double width, double height)
        {
			double leftPos = left;
			double rightMargin = right;
			double bottomMargin = bottom;

            BaseOffset = 0;

            ComputeScale(width, height);
			
			double marginLeft = ScaleHorizontal(leftPos);
			double marginTop = ScaleVertical(top);
			
			double scale = ScaleX;
			if (ScaleX > ScaleY) 
			{ 
				scale = ScaleY;
			}
			SmallFontSize2 = (int)((BaseSize + Padding) * scale);
			HeaderFontSize = (int)((HeaderFontBase + Padding) * scale);
			LabelFontSize = (int)((LabelBaseSize + Padding) * scale);
			TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
			CellFontSize = (int)((ValueBaseSize + Padding) * scale);
			
			Grid Int = new Grid();

            Int.Width = width * WidthScale;
            Int.Height = height * HeightScale;
			ColumnDefinition col = new ColumnDefinition();
			col.Width = new GridLength(130 * ScaleX);
			Int.ColumnDefinitions.Add(col);
			
			col = new ColumnDefinition();
			col.Width = new GridLength(35 * ScaleX);
			Int.ColumnDefinitions.Add(col);
			
			col = new ColumnDefinition();
			col.Width = new GridLength(35 * ScaleX);
			Int.ColumnDefinitions.Add(col);

			col = new ColumnDefinition();
			col.Width = new GridLength(35 * ScaleX);
			Int.ColumnDefinitions.Add(col);

			col = new ColumnDefinition();
			col.Width = new GridLength(35 * ScaleX);
			Int.ColumnDefinitions.Add(col);
			col = new ColumnDefinition();
			col.Width = new GridLength(35 * ScaleX);
			Int.ColumnDefinitions.Add(col);
			col = new ColumnDefinition();
			col.Width = new GridLength(35 * ScaleX);
			Int.ColumnDefinitions.Add(col);
			TextBlock tx;
			
			int prin = -1;
			
			Int.RowDefinitions.Add(new RowDefinition());
			prin ++;
			
			Grid Rows = new Grid();
			Rows.RowDefinitions.Add(new RowDefinition());
			Rows.ColumnDefinitions.Add(new ColumnDefinition());

			Viewbox vbot = new Viewbox();
			
			Rows.Margin = new Thickness(marginLeft, marginTop, rightMargin, bottomMargin);
			Rows.Width = width * WidthScale;
			Rows.Height = height * HeightScale;
			Rows.HorizontalAlignment = HorizontalAlignment.Stretch;
			Grid.SetRow(vbot, 0);
			Grid.SetColumn(vbot, 0);
			vbot.HorizontalAlignment = HorizontalAlignment.Left;
			vbot.Stretch = Stretch.Fill;

			Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnBhavaBalaStr"), ref LanguageResources);

			Ephemeris.Astronomy astronomy = new Ephemeris.Astronomy();
            astronomy.CallBhavaBalaCalc();
			
			//Cusp names and values
			int i;
			byte j;
			// Sign i goes to column i - 6 + 1, so sign 6 lands in column 1 and sign 11 in column
			// 6.
			for (i = 6; i <= 11; i++)
			{
				tx = new TextBlock();
				tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				tx.FontSize = CellFontSize;
				tx.FontFamily = Fonts.TextFamily25;
				tx.FontWeight = GetFontWeight(Fonts.TextStyle08);
				tx.FontStyle = GetFontStyle(Fonts.TextStyle08);
				Grid.SetRow(tx, prin);
				Grid.SetColumn(tx, i - 6 + 1);
				tx.HorizontalAlignment = HorizontalAlignment.Right;
				tx.Margin = new Thickness(0, 0, BorderPadRight, 0);
				tx.VerticalAlignment = VerticalAlignment.Center;
				tx.Text = SignAbbreviations[i];
				Int.Children.Add(tx);
			}
			
			// The six label rows move prin from 1 to 6, giving seven rows in total.
			for (i = 0; i <= 5; i++)
			{
				Int.RowDefinitions.Add(new RowDefinition());
				prin ++;

				tx = new TextBlock();
				tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
				tx.FontSize = LabelFontSize;
				tx.FontFamily = Fonts.TextFamily03;
				tx.FontWeight = GetFontWeight(Fonts.TextStyle03);
				tx.FontStyle = GetFontStyle(Fonts.TextStyle03);
				Grid.SetRow(tx, prin);
				Grid.SetColumn(tx, 0);
				tx.HorizontalAlignment = HorizontalAlignment.Left;
				tx.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
				tx.VerticalAlignment = VerticalAlignment.Center;
				tx.Text = Latitudes[i];
				Int.Children.Add(tx);
			}
			
			// prin is reset to 0 so the value rows step through 1 to 6, beside the labels.
			prin = 0;
			for (j = 0; j <= 5; j++)
			{
				prin ++;

				for (i = 6; i <= 11; i++)
				{
					tx = new TextBlock();
					tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
					tx.FontSize = CellFontSize;
					tx.FontFamily = Fonts.TextFamily25;
					tx.FontWeight = GetFontWeight(Fonts.TextStyle05);
					tx.FontStyle = GetFontStyle(Fonts.TextStyle05);
					Grid.SetRow(tx, prin);
					Grid.SetColumn(tx, i - 6 + 1);
					tx.HorizontalAlignment = HorizontalAlignment.Right;
					tx.Margin = new Thickness(0, 0, BorderPadRight, 0);
					tx.VerticalAlignment = VerticalAlignment.Center;
					// Row 4 again gets one decimal and the other rows none, keeping the two halves
					// formatted alike.
					if (j == 4)
					{
						tx.Text = string.Format("{0:F1}", Ephemeris.GlobalFunction.ActiveSet.Bhava[j][i]);
					}
					else
					{

						tx.Text = string.Format("{0:F0}", Ephemeris.GlobalFunction.ActiveSet.Bhava[j][i]);
					}
					Int.Children.Add(tx);
				}
			}

            // Create a border with color around the grid
			Border brd= new Border();
			if (BordersEnabled)
			{
				brd.BorderThickness = new Thickness(1, 1, 1, 1);
				brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				brd.CornerRadius = new CornerRadius(BorderRadius);
			}

            // Once All the rows are added add grid lines
            int lastColumn = 6;
			// Rules start at row 0 because there is no title here; prin + 1 is 7, the row count.
			AddVerticalRules(ref Int, 0, prin + 1, lastColumn);
            // A new int[1] holds a single 0, so the only row rule requested is at the header row,
            // with a count of 1.
            int[] lines = new int[1];
			AddRowRules(ref Int, lines, lastColumn + 1, 1);
			// The range covers rows 1 to prin, which is 6: the six value rows.
			AddRangeRowRules(ref Int, 1, lastColumn + 1, prin);
			brd.Child = Int;
			vbot.Child = brd;
			Rows.Children.Add(vbot);
			
			Page.Children.Add(Rows);
		}
        #endregion
    }
}
