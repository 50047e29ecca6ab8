/*
 * Builds four text tables in ChartGrid, each by clearing the grid's children, rows and columns and
 * then adding one TextBlock per cell with its Grid row and column set explicitly. Labels come from
 * resource strings split by GlobalState.ExpandTemplateSegments into the shared HeaderLabels or
 * TableLabels arrays. Cell text comes from fields such as planetNames, HouseNames, aizh, ajad,
 * ajar, MonthNames and YogaLordNames. Each method sets the shared TextFontSize field from
 * SignIndex before its data loop and reads it back inside that loop. After all cells are placed,
 * each method calls the separator helpers with the final row counter, so the lines are sized to
 * the rows just built.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Drawing;
using DallaRa;
namespace Horoscope
{
 public sealed partial class LeoPlanetDegree : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
   {
  /// <summary>
  /// Builds a three-column table of twelve houses: the house number, its name from HouseNames, and
  /// the planets assigned to it, joined with DateSeparator. Planets come from two local tables
  /// walked together. H gives how many entries each house takes, and n is one flat list of
  /// planetNames indices read in order. So the entries of H must add up to n's length (both are 19
  /// here), or the last houses would read past the end of n.
  /// </summary>
  private void RenderHouseTable()
        { UInt16[] n = {1,5,3,4,2,6,5,3,7,6,7,1,5,4,1,5,7,5,7};
                // H[j] is the number of n entries used by house j + 1. The cursor i is never reset
                // between houses, so house j starts at the sum of H[0..j-1]. For house 10 (j = 9)
                // that sum is 13, so it takes n[13..16] = 4, 1, 5, 7.
                UInt16[] H = { 1,1,2,2,1,2,1,1,2,4,1,1};
                string s = "";

         // Clearing children, rows and columns makes each call rebuild from an empty grid. Without
         // this, rows and cells from the previously shown table would stay alongside the new ones.
         ChartGrid.Children.Clear();
         ChartGrid.Children.Clear();
         ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            Viewbox viewbox = new Viewbox();            
            viewbox.Stretch = Stretch.Uniform;
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

            TextBlock textBlock;          

             // qq is the current row index. It starts at -1 and is incremented before each row is
             // used, so the header lands in row 0, the twelve houses in rows 1 to 12, and qq ends
             // at 12.
             int qq=-1;
            // Overwrites the shared HeaderLabels array. Only entries 0 and 2 are used here, over
            // columns 1 and 2, so the resource must expand to at least three segments; column 0
            // gets no header.
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchHouseTables"),ref resources);
            ChartGrid.RowDefinitions.Add(new RowDefinition());

          qq = qq + 1;
          textBlock = new TextBlock();
          textBlock.FontSize = fontSettings.TextSize22;
          textBlock.FontFamily = fontSettings.TextFamily22;
          // A new brush is built from the current GlobalState.FontScheme on every render, so
          // rebuilding the table picks up the colours in effect at that moment.
          textBlock. Foreground =new SolidColorBrush(GlobalState.FontScheme.ThemeColor03); 
          Grid.SetRow(textBlock, qq);
          Grid.SetColumn(textBlock, 1);
          textBlock.HorizontalAlignment = HorizontalAlignment.Left;
          textBlock.VerticalAlignment = VerticalAlignment.Center;
          textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
          textBlock.Text = HeaderLabels [0];
          ChartGrid.Children.Add(textBlock);

          textBlock = new TextBlock();
          textBlock.FontSize = fontSettings.TextSize22;
          textBlock.FontFamily = fontSettings.TextFamily22;
          textBlock.Foreground =new SolidColorBrush(GlobalState.FontScheme.ThemeColor03); 
          Grid.SetRow(textBlock, qq);
          Grid.SetColumn(textBlock, 2);
          textBlock.HorizontalAlignment = HorizontalAlignment.Left;
          textBlock.VerticalAlignment = VerticalAlignment.Center;
          textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
          textBlock.Text = HeaderLabels [2];
          ChartGrid.Children.Add(textBlock);

          // Sets the shared TextFontSize field, which only the number column below reads. Signs 0
          // and 11 get the full TextSize21, and every other sign gets 3 less, so a base of 20
          // would give 17. The same rule is repeated in each table method with its own base size.
          if (SignIndex == 0 || SignIndex == 11)
            { this.TextFontSize = (int)fontSettings .TextSize21;}
          else
            { this.TextFontSize = (int)(fontSettings .TextSize21 - 3);}

          // i is the cursor into n shared by all twelve houses; it only ever moves forward,
          // reaching 19 after the last house.
          byte i = 0;
          for (byte j = 0; j < 12; j++)
          {

              ChartGrid.RowDefinitions.Add(new RowDefinition());
              qq = qq + 1;
              textBlock = new TextBlock();
              textBlock.FontSize = this.TextFontSize;
              textBlock.FontFamily = fontSettings.TextFamily25;
              textBlock.Foreground =new SolidColorBrush(GlobalState.FontScheme.ThemeColor05); 
              Grid.SetRow(textBlock, qq);
              Grid.SetColumn(textBlock, 0);
              textBlock.HorizontalAlignment = HorizontalAlignment.Left;
              textBlock.VerticalAlignment = VerticalAlignment.Center;
              textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
              // Rows are labelled 1 to 12 from the zero-based loop index.
              textBlock.Text = Convert.ToString(j + 1);
              ChartGrid.Children.Add(textBlock);

              textBlock = new TextBlock();
              textBlock.FontSize = fontSettings.TextSize21;
              textBlock.FontFamily = fontSettings.TextFamily21;
              textBlock.Foreground =new SolidColorBrush(GlobalState.FontScheme.ThemeColor05); 
              Grid.SetRow(textBlock, qq);
              Grid.SetColumn(textBlock, 1);
              textBlock.HorizontalAlignment = HorizontalAlignment.Left;
              textBlock.VerticalAlignment = VerticalAlignment.Center;
              textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
              // HouseNames is indexed by j from 0 to 11, so it needs at least twelve entries.
              textBlock.Text = HouseNames [j];
              ChartGrid.Children.Add(textBlock);

              s = string.Empty;
              // Joins the names for this house, adding DateSeparator and a space between names but
              // not after the last one. A house with H[j] = 1 shows a single name with no
              // separator. House 10 shows planetNames[4], [1], [5] and [7] in that order.
              for (byte k = 0; k < H[j]; k++)
              {
                  // The largest value in n is 7, so planetNames needs at least eight entries.
                  s = s + planetNames[(int)n[i]];
                  ++i;
                  if (k < H[j] - 1)
                      s = s + DateSeparator + " ";
              }
              textBlock = new TextBlock();
              textBlock.FontSize = fontSettings.TextSize23;
              textBlock.FontFamily = fontSettings.TextFamily23;
              textBlock.Foreground =new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); 
              Grid.SetRow(textBlock, qq);
              Grid.SetColumn(textBlock, 2);
              textBlock.HorizontalAlignment = HorizontalAlignment.Left;
              textBlock.VerticalAlignment = VerticalAlignment.Center;
              textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
              textBlock.Text = s;
              ChartGrid.Children.Add(textBlock);
          }

          // iii is the last column index, 2 for this three-column grid. It is passed to the
          // helpers, and iii + 1 = 3 is passed where a column count is expected.
          int iii = 2; 

          // Runs only after every row exists, so qq + 1 = 13 covers the header and all twelve
          // house rows.
          AddVerticalSeparators(ref ChartGrid, 0, qq + 1, iii);

          // Row 0 is passed on its own here, while rows 1 through qq go to the From variant. This
          // way the header and body lines are drawn by separate calls.
          AddHorizontalSeparators(ref ChartGrid, new int[] {0},iii+ 1, 1);
          AddHorizontalSeparatorsFrom(ref ChartGrid, 1, iii+ 1, qq);
    }


  /// <summary>
  /// Builds a two-column list with no header row. Labels from lPanchangTableHouse go in column 0
  /// and the matching segment of PanchHouseNoTableNm goes in column 1, paired by position. The row
  /// count follows sb, so TableLabels must expand to at least as many segments as sb, or indexing
  /// TableLabels fails.
  /// </summary>
  private void RenderPanchHouseList()
  { TextBlock textBlock;
            ChartGrid.Children.Clear();
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            Viewbox viewbox = new Viewbox();
            viewbox.Stretch = Stretch.Uniform;

            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

             int qq=-1;
             // Overwrites the shared TableLabels field; row i shows TableLabels[i] beside sb[i].
             TableLabels = GlobalState.ExpandTemplateSegments(resources.GetString("lPanchangTableHouse"),ref resources);

            string[] sb = GlobalState.ExpandTemplateSegments(resources.GetString("PanchHouseNoTableNm"),ref resources);

            // Here TextFontSize is based on TextSize23 rather than TextSize21, and it sizes the
            // value column instead of a number column. Signs 0 and 11 keep the full size, and all
            // others drop by 3.
            if (SignIndex == 0 || SignIndex == 11)
            { this.TextFontSize = (int)fontSettings.TextSize23;}
            else
            { this.TextFontSize = (int)(fontSettings.TextSize23 - 3);}

          for (byte i = 0; i < sb.Length; i++)
          {

              // With no header, the first pass takes qq from -1 to 0, so sb[0] lands in row 0.
              ChartGrid.RowDefinitions.Add(new RowDefinition());
              qq = qq + 1;
              textBlock = new TextBlock();
              textBlock.FontSize = fontSettings.TextSize21;
              textBlock.FontFamily = fontSettings.TextFamily21;
              textBlock.Foreground =new SolidColorBrush(GlobalState.FontScheme.ThemeColor05); 
              Grid.SetRow(textBlock, qq);
              Grid.SetColumn(textBlock, 0);
              textBlock.HorizontalAlignment = HorizontalAlignment.Left;
              textBlock.VerticalAlignment = VerticalAlignment.Center;
              textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
              textBlock.Text = TableLabels [i];
              ChartGrid.Children.Add(textBlock);

              textBlock = new TextBlock();
              textBlock.FontSize = this.TextFontSize;
              textBlock.FontFamily = fontSettings.TextFamily25;
              textBlock.Foreground =new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); 
              Grid.SetRow(textBlock, qq);
              Grid.SetColumn(textBlock, 1);
              textBlock.HorizontalAlignment = HorizontalAlignment.Left;
              textBlock.VerticalAlignment = VerticalAlignment.Center;
              textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
              // Trim removes whitespace left around each segment by the split, so the values line
              // up on their left edge.
              textBlock.Text = sb[i].Trim ();
              ChartGrid.Children.Add(textBlock);
          }

          // With no header row, qq ends at sb.Length - 1. The separators cover qq + 1 rows over
          // iii + 1 = 2 columns, and the horizontal call starts at row 0 rather than 1.
          int iii = 1; 

          AddVerticalSeparators(ref ChartGrid, 0, qq + 1, iii);

          AddHorizontalSeparatorsFrom(ref ChartGrid, 0, iii+ 1, qq);
  }


  /// <summary>
  /// Builds a five-column table of the twelve signs: number, name from aizh, the planet returned by
  /// Astronomy.RLord, and two cyclic labels from ajad and MonthNames. In the header row,
  /// HeaderLabels[0] spans the first two columns, and labels 1 to 3 head the other three.
  /// </summary>
  private void RenderRasiLordTable()
  {
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            Viewbox viewbox = new Viewbox();
            viewbox.Stretch = Stretch.Uniform;

            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

            TextBlock textBlock;

             int qq=-1;
            // This is the same resource key as RenderRasiPlanetTable. This table reads labels 0
            // through 3, so the resource must expand to at least four segments.
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchRasiTables"),ref resources);
            ChartGrid.RowDefinitions.Add(new RowDefinition());

          qq = qq + 1;
          textBlock = new TextBlock();
          textBlock.FontSize = fontSettings.TextSize22;
          textBlock.FontFamily = fontSettings.TextFamily22;
          textBlock.Foreground =new SolidColorBrush(GlobalState.FontScheme.ThemeColor03); 
          Grid.SetRow(textBlock, qq);
          Grid.SetColumn(textBlock, 0);
          // Spanning columns 0 and 1 with centred alignment lets one label head both the number
          // and the name columns.
          Grid.SetColumnSpan(textBlock, 2);
          textBlock.HorizontalAlignment = HorizontalAlignment.Center;
          textBlock.VerticalAlignment = VerticalAlignment.Center;
          textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
          textBlock.Text = HeaderLabels[0];
          ChartGrid.Children.Add(textBlock);

          textBlock = new TextBlock();
          textBlock.FontSize = fontSettings.TextSize22;
          textBlock.FontFamily = fontSettings.TextFamily22;
          textBlock.Foreground =new SolidColorBrush(GlobalState.FontScheme.ThemeColor03); 
          Grid.SetRow(textBlock, qq);
          Grid.SetColumn(textBlock, 2);
          textBlock.HorizontalAlignment = HorizontalAlignment.Left;
          textBlock.VerticalAlignment = VerticalAlignment.Center;
          textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
          textBlock.Text = HeaderLabels[1];
          ChartGrid.Children.Add(textBlock);

          textBlock = new TextBlock();
          textBlock.FontSize = fontSettings.TextSize22;
          textBlock.FontFamily = fontSettings.TextFamily22;
          textBlock.Foreground =new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
          Grid.SetRow(textBlock, qq);
          Grid.SetColumn(textBlock, 3);
          textBlock.HorizontalAlignment = HorizontalAlignment.Left;
          textBlock.VerticalAlignment = VerticalAlignment.Center;
          textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
          textBlock.Text = HeaderLabels[2];
          ChartGrid.Children.Add(textBlock);

          textBlock = new TextBlock();
          textBlock.FontSize = fontSettings.TextSize22;
          textBlock.FontFamily = fontSettings.TextFamily22;
          textBlock.Foreground =new SolidColorBrush(GlobalState.FontScheme.ThemeColor03); 
          Grid.SetRow(textBlock, qq);
          Grid.SetColumn(textBlock, 4);
          textBlock.HorizontalAlignment = HorizontalAlignment.Left;
          textBlock.VerticalAlignment = VerticalAlignment.Center;
          textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
          textBlock.Text = HeaderLabels[3];
          ChartGrid.Children.Add(textBlock);

          if (SignIndex == 0 || SignIndex == 11)
            { this.TextFontSize = (int)fontSettings .TextSize21;}
          else
            { this.TextFontSize = (int)(fontSettings .TextSize21 - 3);}

          // j is zero-based while signs are numbered 1 to 12, so each lookup that needs a sign
          // number passes j + 1.
          for (byte j = 0; j < 12; j++)
          {

              ChartGrid.RowDefinitions.Add(new RowDefinition());
              qq = qq + 1;
              textBlock = new TextBlock();
              textBlock.FontSize = this.TextFontSize;
              textBlock.FontFamily = fontSettings.TextFamily25;
              textBlock.Foreground =new SolidColorBrush(GlobalState.FontScheme.ThemeColor05); 
              Grid.SetRow(textBlock, qq);
              Grid.SetColumn(textBlock, 0);
              textBlock.HorizontalAlignment = HorizontalAlignment.Left;
              textBlock.VerticalAlignment = VerticalAlignment.Center;
              textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
              textBlock.Text = Convert.ToString(j + 1);
              ChartGrid.Children.Add(textBlock);

              textBlock = new TextBlock();
              textBlock.FontSize = fontSettings.TextSize21;
              textBlock.FontFamily = fontSettings.TextFamily21;
              textBlock.Foreground =new SolidColorBrush(GlobalState.FontScheme.ThemeColor05); 
              Grid.SetRow(textBlock, qq);
              Grid.SetColumn(textBlock, 1);
              textBlock.HorizontalAlignment = HorizontalAlignment.Left;
              textBlock.VerticalAlignment = VerticalAlignment.Center;
              textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
              textBlock.Text = aizh [j];
              ChartGrid.Children.Add(textBlock);

              textBlock = new TextBlock();
              textBlock.FontSize = fontSettings.TextSize23;
              textBlock.FontFamily = fontSettings.TextFamily23;
              textBlock.Foreground =new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
              Grid.SetRow(textBlock, qq);
              Grid.SetColumn(textBlock, 2);
              textBlock.HorizontalAlignment = HorizontalAlignment.Left;
              textBlock.VerticalAlignment = VerticalAlignment.Center;
              textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
              // RLord receives the 1-based sign number, and its result indexes planetNames
              // directly. So every value it returns for signs 1 to 12 must lie within planetNames.
              textBlock.Text = planetNames[Astronomy .RLord ((byte)(j + 1))];
              ChartGrid.Children.Add(textBlock);

              textBlock = new TextBlock();
              textBlock.FontSize = fontSettings.TextSize23;
              textBlock.FontFamily = fontSettings.TextFamily23;
              textBlock.Foreground =new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); 
              Grid.SetRow(textBlock, qq);
              Grid.SetColumn(textBlock, 3);
              textBlock.HorizontalAlignment = HorizontalAlignment.Left;
              textBlock.VerticalAlignment = VerticalAlignment.Center;
              textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
              // (j + 1) % 4 cycles through ajad as 1, 2, 3, 0. Sign 1 reads ajad[1], sign 4 reads
              // ajad[0], and sign 5 reads ajad[1] again, so ajad needs four entries.
              textBlock.Text = ajad[(j + 1) % 4];
              ChartGrid.Children.Add(textBlock);

              textBlock = new TextBlock();
              textBlock.FontSize = fontSettings.TextSize23;
              textBlock.FontFamily = fontSettings.TextFamily23;
              textBlock.Foreground =new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
              Grid.SetRow(textBlock, qq);
              Grid.SetColumn(textBlock, 4);
              textBlock.HorizontalAlignment = HorizontalAlignment.Left;
              textBlock.VerticalAlignment = VerticalAlignment.Center;
              textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
              // j % 4 cycles through MonthNames as 0, 1, 2, 3 starting at sign 1, one step behind
              // the ajad column. For example, sign 6 (j = 5) shows MonthNames[1]; only the first
              // four entries are ever read.
              textBlock.Text = MonthNames[j % 4];
              ChartGrid.Children.Add(textBlock);
          }
          int iii = 4; 

          // Vertical lines here go through the ByRow helper with a per-row array whose first value
          // differs from the rest. Row 0 is also the only row whose first cell spans two columns.
          // The call gets 13 rows and the last column index 4.
          AddVerticalSeparatorsByRow(ref ChartGrid, new int[] {1,0,0,0}, qq + 1, iii);
          AddHorizontalSeparators(ref ChartGrid, new int[] {0}, iii + 1, 1);
          AddHorizontalSeparatorsFrom(ref ChartGrid, 1, iii+ 1, qq);
  }


  /// <summary>
  /// Builds the same sign table as RenderRasiLordTable in its first three columns. Its last two
  /// columns show a YogaLordNames entry, chosen through the local nn table, and a per-sign entry
  /// from ajar. nn holds one 1-based YogaLordNames position per sign, with values from 1 to 5, so
  /// YogaLordNames needs at least five entries.
  /// </summary>
  private void RenderRasiPlanetTable()
  { short[] nn={1,1,2,3,4,2,2,5,2,3,2,3 };
            ChartGrid.Children.Clear();
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            Viewbox viewbox = new Viewbox();
            viewbox.Stretch = Stretch.Uniform;

            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

            TextBlock textBlock;

             int qq=-1;
            // Header labels 0, 1, 4 and 5 are read here, so this shared resource must expand to at
            // least six segments for this table.
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchRasiTables"),ref resources);
            ChartGrid.RowDefinitions.Add(new RowDefinition());

          qq = qq + 1;
          textBlock = new TextBlock();
          textBlock.FontSize = fontSettings.TextSize22;
          textBlock.FontFamily = fontSettings.TextFamily22;
          textBlock. Foreground =new SolidColorBrush(GlobalState.FontScheme.ThemeColor03); 
          Grid.SetRow(textBlock, qq);
          Grid.SetColumn(textBlock, 0);
          Grid.SetColumnSpan(textBlock, 2);
          textBlock.HorizontalAlignment = HorizontalAlignment.Center;
          textBlock.VerticalAlignment = VerticalAlignment.Center;
          textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
          textBlock.Text = HeaderLabels[0];
          ChartGrid.Children.Add(textBlock);

          textBlock = new TextBlock();
          textBlock.FontSize = fontSettings.TextSize22;
          textBlock.FontFamily = fontSettings.TextFamily22;
          textBlock.Foreground =new SolidColorBrush(GlobalState.FontScheme.ThemeColor03); 
          Grid.SetRow(textBlock, qq);
          Grid.SetColumn(textBlock, 2);
          textBlock.HorizontalAlignment = HorizontalAlignment.Left;
          textBlock.VerticalAlignment = VerticalAlignment.Center;
          textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
          textBlock.Text = HeaderLabels[1];
          ChartGrid.Children.Add(textBlock);
          
          textBlock = new TextBlock();
          textBlock.FontSize = fontSettings.TextSize22;
          textBlock.FontFamily = fontSettings.TextFamily22;
          textBlock.Foreground =new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
          Grid.SetRow(textBlock, qq);
          Grid.SetColumn(textBlock, 3);
          textBlock.HorizontalAlignment = HorizontalAlignment.Left;
          textBlock.VerticalAlignment = VerticalAlignment.Center;
          textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
          // Labels 2 and 3, which RenderRasiLordTable uses over its last two columns, are skipped;
          // this table places labels 4 and 5 over columns 3 and 4.
          textBlock.Text = HeaderLabels[4];
          ChartGrid.Children.Add(textBlock);

          textBlock = new TextBlock();
          textBlock.FontSize = fontSettings.TextSize22;
          textBlock.FontFamily = fontSettings.TextFamily22;
          textBlock.Foreground =new SolidColorBrush(GlobalState.FontScheme.ThemeColor03); 
          Grid.SetRow(textBlock, qq);
          Grid.SetColumn(textBlock, 4);
          textBlock.HorizontalAlignment = HorizontalAlignment.Left;
          textBlock.VerticalAlignment = VerticalAlignment.Center;
          textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
          textBlock.Text = HeaderLabels[5];
          ChartGrid.Children.Add(textBlock);

          if (SignIndex == 0 || SignIndex == 11)
            { this.TextFontSize = (int)fontSettings .TextSize21;}
          else
            { this.TextFontSize = (int)(fontSettings .TextSize21 - 3);}

          for (byte j = 0; j < 12; j++)
          {

              ChartGrid.RowDefinitions.Add(new RowDefinition());
              qq = qq + 1;
              textBlock = new TextBlock();
              textBlock.FontSize = this.TextFontSize;
              textBlock.FontFamily = fontSettings.TextFamily25;
              textBlock.Foreground =new SolidColorBrush(GlobalState.FontScheme.ThemeColor05); 
              Grid.SetRow(textBlock, qq);
              Grid.SetColumn(textBlock, 0);
              textBlock.HorizontalAlignment = HorizontalAlignment.Left;
              textBlock.VerticalAlignment = VerticalAlignment.Center;
              textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
              textBlock.Text = Convert.ToString(j + 1);
              ChartGrid.Children.Add(textBlock);

              textBlock = new TextBlock();
              textBlock.FontSize = fontSettings.TextSize21;
              textBlock.FontFamily = fontSettings.TextFamily21;
              textBlock.Foreground =new SolidColorBrush(GlobalState.FontScheme.ThemeColor05); 
              Grid.SetRow(textBlock, qq);
              Grid.SetColumn(textBlock, 1);
              textBlock.HorizontalAlignment = HorizontalAlignment.Left;
              textBlock.VerticalAlignment = VerticalAlignment.Center;
              textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
              textBlock.Text = aizh [j];
              ChartGrid.Children.Add(textBlock);

              textBlock = new TextBlock();
              textBlock.FontSize = fontSettings.TextSize23;
              textBlock.FontFamily = fontSettings.TextFamily23;
              textBlock.Foreground =new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
              Grid.SetRow(textBlock, qq);
              Grid.SetColumn(textBlock, 2);
              textBlock.HorizontalAlignment = HorizontalAlignment.Left;
              textBlock.VerticalAlignment = VerticalAlignment.Center;
              textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
              textBlock.Text = planetNames[Astronomy .RLord ((byte)(j + 1))];
              ChartGrid.Children.Add(textBlock);

              textBlock = new TextBlock();
              textBlock.FontSize = fontSettings.TextSize23;
              textBlock.FontFamily = fontSettings.TextFamily23;
              textBlock.Foreground =new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); 
              Grid.SetRow(textBlock, qq);
              Grid.SetColumn(textBlock, 3);
              textBlock.HorizontalAlignment = HorizontalAlignment.Left;
              textBlock.VerticalAlignment = VerticalAlignment.Center;
              textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
              // nn is 1-based, hence the - 1. Sign 8 (j = 7) has nn[7] = 5 and shows
              // YogaLordNames[4], the highest index ever read.
              textBlock.Text = YogaLordNames[nn[j] - 1];
              ChartGrid.Children.Add(textBlock);

              textBlock = new TextBlock();
              textBlock.FontSize = fontSettings.TextSize23;
              textBlock.FontFamily = fontSettings.TextFamily23;
              textBlock.Foreground =new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
              Grid.SetRow(textBlock, qq);
              Grid.SetColumn(textBlock, 4);
              textBlock.HorizontalAlignment = HorizontalAlignment.Left;
              textBlock.VerticalAlignment = VerticalAlignment.Center;
              textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
              // ajar is indexed directly by j, so it needs twelve entries, unlike the four-entry
              // cycles in the lord table.
              textBlock.Text = ajar[j];
              ChartGrid.Children.Add(textBlock);
          }
          int iii = 4; 

          // The separator calls match RenderRasiLordTable because the grid shape is the same:
          // thirteen rows, five columns, and a header whose first cell spans two columns.
          AddVerticalSeparatorsByRow(ref ChartGrid, new int[] {1,0,0,0}, qq + 1, iii);
          AddHorizontalSeparators(ref ChartGrid, new int[] {0}, iii + 1, 1);
          AddHorizontalSeparatorsFrom(ref ChartGrid, 1, iii+ 1, qq);
  }

        }
}
