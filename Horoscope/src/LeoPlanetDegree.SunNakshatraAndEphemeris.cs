/*
 * Rebuilds the shared ChartGrid as a text table for one of three views: a header row from a
 * resource template, a fixed number of data rows read from parallel arrays on the control, and
 * then separator lines. Each builder first clears the grid's children, rows and columns, so
 * calling one fully replaces whatever an earlier call drew. All three write the shared
 * HeaderLabels and TextFontSize fields before reading them, and TextFontSize depends on SignIndex.
 * The sun nakshatra view has four columns and ten rows; the two ephemeris views have eight columns
 * and thirteen or ten rows.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Resources;
using System.Windows.Threading;

namespace Horoscope
	{
	/// <summary>
	/// Interaction logic for LeoPlanetDegree.xaml
	/// </summary>
	public sealed partial class LeoPlanetDegree : UserControl
	{
		/// <summary>
		/// Builds the four-column sun nakshatra table: a header row and then ten data rows. Each
		/// row shows a planet name, its degree formatted as degrees, minutes and seconds, the first
		/// DayTable value and a nakshatra name. Cells are added in column order 2, 3, 0, 1, but
		/// their position comes only from Grid.SetColumn, so the order of Add calls does not change
		/// the layout.
		/// </summary>
		private void BuildSunNakshatraGrid()
			{
			// Clearing children, rows and columns before adding anything ensures that no cells or
			// separators from a previously built view remain in the grid.
			ChartGrid.Children.Clear();

			ChartGrid.RowDefinitions.Clear();

			ChartGrid.ColumnDefinitions.Clear();
			// A ColumnDefinition with no width given is one star, so the four columns share the
			// grid width equally.
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

			string degreeText;
			TextBlock label;
			int lastColumn;
			// Starting at -1 means each ++row after adding a RowDefinition gives the index of the
			// row just added: the header is row 0 and the data rows are 1 to 10.
			int row=-1;
			// HeaderLabels is a field that every builder overwrites. This view reads segments 0 to
			// 3 directly, so the template must expand to at least four segments.
			HeaderLabels=GlobalState.ExpandTemplateSegments(resources.GetString("tPanchangSunNakshatra"),ref resources);

			ChartGrid.RowDefinitions.Add(new RowDefinition());
			++row;
			label=new TextBlock();
			// Header cells use the size 22 font and ThemeColor03, which sets them apart from the
			// ThemeColor10 data cells below.
			label.FontSize=fontSettings.TextSize22;
			label.FontFamily=fontSettings.TextFamily22;
			label.Foreground=new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(label,row);
			Grid.SetColumn(label,0);
			label.HorizontalAlignment=HorizontalAlignment.Left;
			label.VerticalAlignment=VerticalAlignment.Center;
			// Only left and right margins are set. Vertical spacing comes from the centred
			// alignment within each star-sized row.
			label.Margin=new Thickness(marginLeft,0,marginRight,0);
			// The header columns are not in segment order. Columns 0 to 3 show segments 2, 3, 0
			// and 1. The data cells below follow the same layout: names in column 0, degrees in
			// column 1, DayTable[index][0] in column 2, and the nakshatra in column 3.
			label.Text=HeaderLabels[2];
			ChartGrid.Children.Add(label);

			label=new TextBlock();
			label.FontSize=fontSettings.TextSize22;
			label.FontFamily=fontSettings.TextFamily22;
			label.Foreground=new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(label,row);
			Grid.SetColumn(label,1);
			label.HorizontalAlignment=HorizontalAlignment.Left;
			label.VerticalAlignment=VerticalAlignment.Center;
			label.Margin=new Thickness(marginLeft,0,marginRight,0);
			label.Text=HeaderLabels[3];
			ChartGrid.Children.Add(label);

			label=new TextBlock();
			label.FontSize=fontSettings.TextSize22;
			label.FontFamily=fontSettings.TextFamily22;
			label.Foreground=new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(label,row);
			Grid.SetColumn(label,2);
			label.HorizontalAlignment=HorizontalAlignment.Left;
			label.VerticalAlignment=VerticalAlignment.Center;
			label.Margin=new Thickness(marginLeft,0,marginRight,0);
			label.Text=HeaderLabels[0];
			ChartGrid.Children.Add(label);

			label=new TextBlock();
			label.FontSize=fontSettings.TextSize22;
			label.FontFamily=fontSettings.TextFamily22;
			label.Foreground=new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(label,row);
			Grid.SetColumn(label,3);
			label.HorizontalAlignment=HorizontalAlignment.Left;
			label.VerticalAlignment=VerticalAlignment.Center;
			label.Margin=new Thickness(marginLeft,0,marginRight,0);
			label.Text=HeaderLabels[1];
			ChartGrid.Children.Add(label);

			// Sign indexes 0 and 11 keep the full TextSize23 for the TextFamily25 cells; every
			// other sign shrinks them by 3 points. The result is truncated to int and stored in
			// TextFontSize, which later cells read as their size.
			if(SignIndex==0||SignIndex==11)
				TextFontSize=(int)fontSettings.TextSize23;
			else
				TextFontSize=(int)(fontSettings.TextSize23-3);

			// Exactly ten rows are read. PlanetNames, PlanetDegrees and DayTable must each hold at
			// least ten entries.
			for(byte index=0;index<10;++index)
				{
				// One RowDefinition is added per data row, so after the loop row equals 10, the
				// index of the last row.
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				++row;

				label=new TextBlock();
				// TextFontSize is read here, so it must already be set by the sign-based rule
				// above this loop.
				label.FontSize=TextFontSize;
				label.FontFamily=fontSettings.TextFamily25;
				label.Foreground=new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(label,row);
				Grid.SetColumn(label,2);
				label.HorizontalAlignment=HorizontalAlignment.Left;
				label.VerticalAlignment=VerticalAlignment.Center;
				label.Margin=new Thickness(marginLeft,0,marginRight,0);
				// DayTable is indexed twice: by row and then by 0 for this cell, or by 1 for the
				// nakshatra lookup in column 3.
				label.Text=DayTable[index][0].ToString();
				ChartGrid.Children.Add(label);

				label=new TextBlock();
				// The nakshatra name uses TextSize23 directly rather than TextFontSize, so this
				// column keeps its full size whatever the sign.
				label.FontSize=fontSettings.TextSize23;
				label.FontFamily=fontSettings.TextFamily23;
				label.Foreground=new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(label,row);
				Grid.SetColumn(label,3);
				label.HorizontalAlignment=HorizontalAlignment.Left;
				label.VerticalAlignment=VerticalAlignment.Center;
				label.Margin=new Thickness(marginLeft,0,marginRight,0);
				// Here DayTable[index][1] indexes NakshatraNames2 directly, with no minus one. This is
				// unlike the ephemeris views, which subtract 1 from NakshatraNumbers.
				label.Text=NakshatraNames2[DayTable[index][1]];
				ChartGrid.Children.Add(label);

				label=new TextBlock();
				label.FontSize=TextFontSize;
				label.FontFamily=fontSettings.TextFamily25;
				label.Foreground=new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(label,row);
				Grid.SetColumn(label,0);
				label.HorizontalAlignment=HorizontalAlignment.Left;
				label.VerticalAlignment=VerticalAlignment.Center;
				label.Margin=new Thickness(marginLeft,0,marginRight,0);
				label.Text=PlanetNames[index];
				ChartGrid.Children.Add(label);

				// The formatter writes into degreeText through an out parameter. The same variable
				// is reused in every iteration and is filled before the label that shows it is
				// created.
				degreeFormatter.FormatDegreeMinuteSecond(PlanetDegrees[index],out degreeText);
				label=new TextBlock();
				label.FontSize=TextFontSize;
				label.FontFamily=fontSettings.TextFamily25;
				label.Foreground=new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(label,row);
				Grid.SetColumn(label,1);
				label.HorizontalAlignment=HorizontalAlignment.Left;
				label.VerticalAlignment=VerticalAlignment.Center;
				label.Margin=new Thickness(marginLeft,0,marginRight,0);
				label.Text=degreeText;
				ChartGrid.Children.Add(label);
				}

			// With the header and ten rows, row ends at 10. The vertical call therefore gets 11,
			// the row count, and the last call gets 10, the last row index, while lastColumn+1
			// gives 4, the column count.
			lastColumn=3;
			AddVerticalSeparators(ref ChartGrid,0,row+1,lastColumn);
			AddHorizontalSeparators(ref ChartGrid,new int[]{0},lastColumn+1,1);
			AddHorizontalSeparatorsFrom(ref ChartGrid,1,lastColumn+1,row);
			}

		/// <summary>
		/// Builds the eight-column full ephemeris table: a header row from the "tEphemerisAll"
		/// template and then thirteen data rows. Each row shows a name, two looked-up strings
		/// joined together, a rasi string, the formatted degree, the nakshatra name and its number,
		/// the charan value, and a name chosen by HouseIndexes.
		/// </summary>
		private void BuildEphemerisAllGrid()
			{
			ChartGrid.Children.Clear();

			ChartGrid.RowDefinitions.Clear();

			ChartGrid.ColumnDefinitions.Clear();
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

			string degreeText;
			TextBlock label;
			int row=-1;

			HeaderLabels=GlobalState.ExpandTemplateSegments(resources.GetString("tEphemerisAll"),ref resources);

			ChartGrid.RowDefinitions.Add(new RowDefinition());
			++row;
			// Unlike the sun nakshatra view, header segment i goes into column i in its own order.
			// The number of header cells follows HeaderLabels.Length, not the eight defined
			// columns.
			for(byte index=0;index<HeaderLabels.Length;++index)
				{
				label=new TextBlock();
				label.FontSize=fontSettings.TextSize22;
				label.FontFamily=fontSettings.TextFamily22;
				label.Foreground=new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
				Grid.SetRow(label,row);
				Grid.SetColumn(label,index);
				label.HorizontalAlignment=HorizontalAlignment.Left;
				label.VerticalAlignment=VerticalAlignment.Center;
				label.Margin=new Thickness(marginLeft,0,marginRight,0);
				label.Text=HeaderLabels[index];
				ChartGrid.Children.Add(label);
				}

			// Worked example: if TextSize23 were 20.5, sign index 0 or 11 would give (int)20.5 =
			// 20, and any other sign would give (int)17.5 = 17. The subtraction happens before the
			// truncation.
			if(SignIndex==0||SignIndex==11)
				TextFontSize=(int)fontSettings.TextSize23;
			else
				TextFontSize=(int)(fontSettings.TextSize23-3);

			// Thirteen rows are read. Every per-row array used below (planetNames, middleIndexes,
			// DayNumbers, RasiIndexes, PlanetDegrees, NakshatraNumbers, CharanValues, HouseIndexes) must hold at least
			// thirteen entries.
			for(byte index=0;index<13;++index)
				{
				// Data rows take indexes 1 to 13, so after the loop row equals 13.
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				++row;

				label=new TextBlock();
				// Only the first column uses the size 21 font and ThemeColor05. This marks the
				// name column apart from the ThemeColor10 value columns.
				label.FontSize=fontSettings.TextSize21;
				label.FontFamily=fontSettings.TextFamily21;
				label.Foreground=new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
				Grid.SetRow(label,row);
				Grid.SetColumn(label,0);
				label.HorizontalAlignment=HorizontalAlignment.Left;
				label.VerticalAlignment=VerticalAlignment.Center;
				label.Margin=new Thickness(marginLeft,0,marginRight,0);
				// This view reads planetNames, a different member from the PlanetNames used by the
				// sun nakshatra view. It is indexed by the row here and by HouseIndexes in column
				// 7, so it must be long enough for both uses.
				label.Text=planetNames[index];
				ChartGrid.Children.Add(label);

				label=new TextBlock();
				label.FontSize=fontSettings.TextSize23;
				label.FontFamily=fontSettings.TextFamily23;
				label.Foreground=new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(label,row);
				Grid.SetColumn(label,1);
				label.HorizontalAlignment=HorizontalAlignment.Left;
				label.VerticalAlignment=VerticalAlignment.Center;
				label.Margin=new Thickness(marginLeft,0,marginRight,0);
				// The cell text joins two lookups: aizk indexed by middleIndexes and aizl indexed
				// by DayNumbers. Each stored index must lie within its target array, or the lookup
				// throws.
				label.Text=aizk[middleIndexes[index]]+aizl[DayNumbers[index]];
				ChartGrid.Children.Add(label);

				label=new TextBlock();
				label.FontSize=fontSettings.TextSize23;
				label.FontFamily=fontSettings.TextFamily23;
				label.Foreground=new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(label,row);
				Grid.SetColumn(label,2);
				label.HorizontalAlignment=HorizontalAlignment.Left;
				label.VerticalAlignment=VerticalAlignment.Center;
				label.Margin=new Thickness(marginLeft,0,marginRight,0);
				// aizh is indexed by RasiIndexes, so every RasiIndexes value must be a valid
				// position in aizh.
				label.Text=aizh[RasiIndexes[index]];
				ChartGrid.Children.Add(label);

				// Degree cells use TextFamily25 with the sign-dependent TextFontSize, so they
				// shrink for every sign except indexes 0 and 11.
				degreeFormatter.FormatDegreeMinuteSecond(PlanetDegrees[index],out degreeText);
				label=new TextBlock();
				label.FontSize=TextFontSize;
				label.FontFamily=fontSettings.TextFamily25;
				label.Foreground=new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(label,row);
				Grid.SetColumn(label,3);
				label.HorizontalAlignment=HorizontalAlignment.Left;
				label.VerticalAlignment=VerticalAlignment.Center;
				label.Margin=new Thickness(marginLeft,0,marginRight,0);
				label.Text=degreeText;
				ChartGrid.Children.Add(label);

				label=new TextBlock();
				label.FontSize=fontSettings.TextSize23;
				label.FontFamily=fontSettings.TextFamily23;
				label.Foreground=new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(label,row);
				Grid.SetColumn(label,4);
				label.HorizontalAlignment=HorizontalAlignment.Left;
				label.VerticalAlignment=VerticalAlignment.Center;
				label.Margin=new Thickness(marginLeft,0,marginRight,0);
				// NakshatraNumbers holds one-based values. Subtracting 1 turns them into an index into
				// NakshatraNames2, so a value of 1 picks element 0. A zero in NakshatraNumbers gives index -1
				// and throws.
				label.Text=NakshatraNames2[NakshatraNumbers[index]-1];
				ChartGrid.Children.Add(label);

				label=new TextBlock();
				label.FontSize=TextFontSize;
				label.FontFamily=fontSettings.TextFamily25;
				label.Foreground=new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(label,row);
				Grid.SetColumn(label,5);
				label.HorizontalAlignment=HorizontalAlignment.Left;
				label.VerticalAlignment=VerticalAlignment.Center;
				label.Margin=new Thickness(marginLeft,0,marginRight,0);
				// The number is shown unshifted, so this column displays the same one-based value
				// that was used, minus one, to choose the name in column 4.
				label.Text=NakshatraNumbers[index].ToString();
				ChartGrid.Children.Add(label);

				label=new TextBlock();
				label.FontSize=TextFontSize;
				label.FontFamily=fontSettings.TextFamily25;
				label.Foreground=new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(label,row);
				Grid.SetColumn(label,6);
				label.HorizontalAlignment=HorizontalAlignment.Left;
				label.VerticalAlignment=VerticalAlignment.Center;
				label.Margin=new Thickness(marginLeft,0,marginRight,0);
				// CharanValues is displayed as its plain ToString text with no table lookup.
				label.Text=CharanValues[index].ToString();
				ChartGrid.Children.Add(label);

				label=new TextBlock();
				label.FontSize=fontSettings.TextSize23;
				label.FontFamily=fontSettings.TextFamily23;
				label.Foreground=new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(label,row);
				Grid.SetColumn(label,7);
				label.HorizontalAlignment=HorizontalAlignment.Left;
				label.VerticalAlignment=VerticalAlignment.Center;
				label.Margin=new Thickness(marginLeft,0,marginRight,0);
				// planetNames is reused here, but the index comes from HouseIndexes[index] rather
				// than the row index, so different rows can show the same name.
				label.Text=planetNames[HouseIndexes[index]];
				ChartGrid.Children.Add(label);
				}

			// Thirteen data rows leave row at 13. The vertical call gets 14 and the last call gets
			// 13, and lastColumn+1 gives 8, the column count.
			int lastColumn=7;
			AddVerticalSeparators(ref ChartGrid,0,row+1,lastColumn);
			AddHorizontalSeparators(ref ChartGrid,new int[]{0},lastColumn+1,1);
			AddHorizontalSeparatorsFrom(ref ChartGrid,1,lastColumn+1,row);
			}

		/// <summary>
		/// Builds the eight-column table for the other ephemeris view: a header from the
		/// "tEphemerisOthers" template and ten data rows. The columns from 3 onward match the full
		/// ephemeris view. The first three columns differ: a two-digit DayNumbers value, a
		/// SignNames2 entry chosen by PlanetIndexes, and the aizh entry chosen by RasiIndexes.
		/// </summary>
		private void BuildEphemerisOthersGrid()
			{
			ChartGrid.Children.Clear();

			ChartGrid.RowDefinitions.Clear();

			ChartGrid.ColumnDefinitions.Clear();
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

			string degreeText;
			TextBlock label;
			int row=-1;

			HeaderLabels=GlobalState.ExpandTemplateSegments(resources.GetString("tEphemerisOthers"),ref resources);

			ChartGrid.RowDefinitions.Add(new RowDefinition());
			++row;
			// As in the full ephemeris view, header segments go into columns in their own order,
			// one per segment.
			for(byte index=0;index<HeaderLabels.Length;++index)
				{
				label=new TextBlock();
				label.FontSize=fontSettings.TextSize22;
				label.FontFamily=fontSettings.TextFamily22;
				label.Foreground=new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
				Grid.SetRow(label,row);
				Grid.SetColumn(label,index);
				label.HorizontalAlignment=HorizontalAlignment.Left;
				label.VerticalAlignment=VerticalAlignment.Center;
				label.Margin=new Thickness(marginLeft,0,marginRight,0);
				label.Text=HeaderLabels[index];
				ChartGrid.Children.Add(label);
				}

			// Same font size rule as the other two views. It must run before the row loop, because
			// TextFontSize is read there.
			if(SignIndex==0||SignIndex==11)
				TextFontSize=(int)fontSettings.TextSize23;
			else
				TextFontSize=(int)(fontSettings.TextSize23-3);

			// Ten rows are read here. DayNumbers, PlanetIndexes, RasiIndexes, PlanetDegrees, NakshatraNumbers, CharanValues
			// and HouseIndexes must hold at least ten entries each.
			for(byte index=0;index<10;++index)
				{
				// Data rows take indexes 1 to 10, so after the loop row equals 10.
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				++row;

				label=new TextBlock();
				label.FontSize=TextFontSize;
				label.FontFamily=fontSettings.TextFamily25;
				// Unlike the full ephemeris view, the first column uses TextFamily25 and the
				// sign-dependent TextFontSize, while keeping the ThemeColor05 colour.
				label.Foreground=new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
				Grid.SetRow(label,row);
				Grid.SetColumn(label,0);
				label.HorizontalAlignment=HorizontalAlignment.Left;
				label.VerticalAlignment=VerticalAlignment.Center;
				label.Margin=new Thickness(marginLeft,0,marginRight,0);
				// The "D2" format pads to at least two digits: 5 becomes "05" and 12 stays "12".
				// This standard format applies only to integral types.
				label.Text=DayNumbers[index].ToString("D2");
				ChartGrid.Children.Add(label);

				label=new TextBlock();
				label.FontSize=fontSettings.TextSize23;
				label.FontFamily=fontSettings.TextFamily23;
				label.Foreground=new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(label,row);
				Grid.SetColumn(label,1);
				label.HorizontalAlignment=HorizontalAlignment.Left;
				label.VerticalAlignment=VerticalAlignment.Center;
				label.Margin=new Thickness(marginLeft,0,marginRight,0);
				// SignNames2 is indexed by PlanetIndexes, so each PlanetIndexes value must fall
				// within SignNames2.
				label.Text=SignNames2[PlanetIndexes[index]];
				ChartGrid.Children.Add(label);

				label=new TextBlock();
				label.FontSize=fontSettings.TextSize23;
				label.FontFamily=fontSettings.TextFamily23;
				label.Foreground=new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(label,row);
				Grid.SetColumn(label,2);
				label.HorizontalAlignment=HorizontalAlignment.Left;
				label.VerticalAlignment=VerticalAlignment.Center;
				label.Margin=new Thickness(marginLeft,0,marginRight,0);
				// This column is built the same way as column 2 of the full ephemeris view and
				// shares the same range rule for RasiIndexes.
				label.Text=aizh[RasiIndexes[index]];
				ChartGrid.Children.Add(label);

				degreeFormatter.FormatDegreeMinuteSecond(PlanetDegrees[index],out degreeText);
				label=new TextBlock();
				label.FontSize=TextFontSize;
				label.FontFamily=fontSettings.TextFamily25;
				label.Foreground=new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(label,row);
				Grid.SetColumn(label,3);
				label.HorizontalAlignment=HorizontalAlignment.Left;
				label.VerticalAlignment=VerticalAlignment.Center;
				label.Margin=new Thickness(marginLeft,0,marginRight,0);
				label.Text=degreeText;
				ChartGrid.Children.Add(label);

				label=new TextBlock();
				label.FontSize=fontSettings.TextSize23;
				label.FontFamily=fontSettings.TextFamily23;
				label.Foreground=new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(label,row);
				Grid.SetColumn(label,4);
				label.HorizontalAlignment=HorizontalAlignment.Left;
				label.VerticalAlignment=VerticalAlignment.Center;
				label.Margin=new Thickness(marginLeft,0,marginRight,0);
				// As in the full ephemeris view, NakshatraNumbers is one-based and is shifted down by one to
				// index NakshatraNames2. The unshifted number is shown as-is in column 5.
				label.Text=NakshatraNames2[NakshatraNumbers[index]-1];
				ChartGrid.Children.Add(label);

				label=new TextBlock();
				label.FontSize=TextFontSize;
				label.FontFamily=fontSettings.TextFamily25;
				label.Foreground=new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(label,row);
				Grid.SetColumn(label,5);
				label.HorizontalAlignment=HorizontalAlignment.Left;
				label.VerticalAlignment=VerticalAlignment.Center;
				label.Margin=new Thickness(marginLeft,0,marginRight,0);
				label.Text=NakshatraNumbers[index].ToString();
				ChartGrid.Children.Add(label);

				label=new TextBlock();
				label.FontSize=TextFontSize;
				label.FontFamily=fontSettings.TextFamily25;
				label.Foreground=new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(label,row);
				Grid.SetColumn(label,6);
				label.HorizontalAlignment=HorizontalAlignment.Left;
				label.VerticalAlignment=VerticalAlignment.Center;
				label.Margin=new Thickness(marginLeft,0,marginRight,0);
				// Like the full ephemeris view, the charan value is shown as plain text, while the
				// next cell needs planetNames long enough for every HouseIndexes value.
				label.Text=CharanValues[index].ToString();
				ChartGrid.Children.Add(label);

				label=new TextBlock();
				label.FontSize=fontSettings.TextSize23;
				label.FontFamily=fontSettings.TextFamily23;
				label.Foreground=new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(label,row);
				Grid.SetColumn(label,7);
				label.HorizontalAlignment=HorizontalAlignment.Left;
				label.VerticalAlignment=VerticalAlignment.Center;
				label.Margin=new Thickness(marginLeft,0,marginRight,0);
				// planetNames is used in this view only through HouseIndexes, but it still has to
				// cover every index stored there.
				label.Text=planetNames[HouseIndexes[index]];
				ChartGrid.Children.Add(label);
				}

			// Ten data rows leave row at 10. The vertical call gets 11 and the last call gets 10,
			// with 8 as the column count, the same arithmetic as in the sun nakshatra view but
			// over eight columns.
			int lastColumn=7;
			AddVerticalSeparators(ref ChartGrid,0,row+1,lastColumn);
			AddHorizontalSeparators(ref ChartGrid,new int[]{0},lastColumn+1,1);
			AddHorizontalSeparatorsFrom(ref ChartGrid,1,lastColumn+1,row);
			}
	}
	}
