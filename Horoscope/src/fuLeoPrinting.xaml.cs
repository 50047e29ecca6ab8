/*
 * Lays out a printable table as a WPF Grid and appends it to Page. The table has a title spanning
 * two rows, then a header row of twelve HouseNames entries plus a total heading, then one row per
 * planet chosen through the index array from CallAshtakVargaCalc, then a total row. Each cell's
 * number is read from GlobalFunction.ActiveSet.Trikona. Both methods take the same path: set the
 * shared font-size fields from the clamped scale, build fourteen fixed columns, fill the rows,
 * then place the grid in a Fill-stretched Viewbox inside a margin grid. The two methods differ
 * only in column widths and in how they handle the Border and rule lines.
 */
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Printing;
using System.Windows.Controls.Primitives;
using DallaRa;
using System.Resources;
using System.Data;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Builds the wide 640-unit table. left and topMargin pass through PrintingLeftMargin and
        /// PrintingTopMargin, while right and bottom are used as raw margin values. Rule lines and
        /// the outer Border are added only when blnShowBorders is set.
        /// </summary>
        private void BuildAshtakaVargaTable(double left, double right, double topMargin, double bottom, double width, double height)
        {
            #region Ashtakvarga Declaration of local variables
            double l_left  = left;
            double l_right = right;
            double l_bottom = bottom;
            // BaseOffset is a field of the control rather than a local, so it is reset here before
            // ComputeScale and the margin helpers run. ScaleX and ScaleY are read only after
            // ComputeScale(width, height).
            BaseOffset = 0;
            ComputeScale(width, height);

            double l_Xoffset = PrintingLeftMargin(l_left);

            double l_Yoffset = PrintingTopMargin(topMargin);

            // Fonts use this clamped scale, but the column widths below use the raw ScaleX.
            // Above ScaleY, columns keep widening while text stops growing.
            double l_Scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                l_Scale = ScaleY;
            }

            // The casts to int truncate rather than round. For example, with ScaleX 1.25 and
            // ScaleY 0.9, l_Scale is 0.9, and a base plus padding of 11 gives 9.9, stored as 9.
            // These font sizes are fields, so the values set here stay in place for any later
            // builder.
            SmallFontSize2 = (int)((BaseSize + Padding) * l_Scale);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * l_Scale);
            LabelFontSize = (int)((LabelFontBase + Padding) * l_Scale);
            TitleFontSize2 = (int)((TitleFontBase + Padding) * l_Scale);
            CellFontSize = (int)((ValueBaseSize + Padding) * l_Scale); 
            #endregion

            // The inner grid gets the same size as l_FullGrid below, width × WidthScale by height
            // × HeightScale. The column widths do not have to add up to that size. For example,
            // with ScaleX 1.5 the columns total 960 (82.5 + 13 × 67.5).
            Grid l_AshGrid = new Grid();
            l_AshGrid.Width = width * WidthScale;
            l_AshGrid.Height = height * HeightScale;
            #region Ashtak Column Width Physical Declaration
            ColumnDefinition l_Col1 = new ColumnDefinition();
            // Name column 55 units, then 13 columns of 45 (12 signs plus grand total), 55 + 585 =
            // 640 units × ScaleX in all. The count of 14 must match the title's column span
            // and l_Temp + 1 below.
            l_Col1.Width = new GridLength(55 * ScaleX);
            l_AshGrid.ColumnDefinitions.Add(l_Col1);

            l_Col1 = new ColumnDefinition();
            l_Col1.Width = new GridLength(45 * ScaleX);
            l_AshGrid.ColumnDefinitions.Add(l_Col1);

            l_Col1 = new ColumnDefinition();
            l_Col1.Width = new GridLength(45 * ScaleX);
            l_AshGrid.ColumnDefinitions.Add(l_Col1);

            l_Col1 = new ColumnDefinition();
            l_Col1.Width = new GridLength(45 * ScaleX);
            l_AshGrid.ColumnDefinitions.Add(l_Col1);

            l_Col1 = new ColumnDefinition();
            l_Col1.Width = new GridLength(45 * ScaleX);
            l_AshGrid.ColumnDefinitions.Add(l_Col1);

            l_Col1 = new ColumnDefinition();
            l_Col1.Width = new GridLength(45 * ScaleX);
            l_AshGrid.ColumnDefinitions.Add(l_Col1);

            l_Col1 = new ColumnDefinition();
            l_Col1.Width = new GridLength(45 * ScaleX);
            l_AshGrid.ColumnDefinitions.Add(l_Col1);

            l_Col1 = new ColumnDefinition();
            l_Col1.Width = new GridLength(45 * ScaleX);
            l_AshGrid.ColumnDefinitions.Add(l_Col1);

            l_Col1 = new ColumnDefinition();
            l_Col1.Width = new GridLength(45 * ScaleX);
            l_AshGrid.ColumnDefinitions.Add(l_Col1);

            l_Col1 = new ColumnDefinition();
            l_Col1.Width = new GridLength(45 * ScaleX);
            l_AshGrid.ColumnDefinitions.Add(l_Col1);

            l_Col1 = new ColumnDefinition();
            l_Col1.Width = new GridLength(45 * ScaleX);
            l_AshGrid.ColumnDefinitions.Add(l_Col1);

            l_Col1 = new ColumnDefinition();
            l_Col1.Width = new GridLength(45 * ScaleX);
            l_AshGrid.ColumnDefinitions.Add(l_Col1);

            l_Col1 = new ColumnDefinition();
            l_Col1.Width = new GridLength(45 * ScaleX);
            l_AshGrid.ColumnDefinitions.Add(l_Col1);

            l_Col1 = new ColumnDefinition();
            l_Col1.Width = new GridLength(45 * ScaleX);
            l_AshGrid.ColumnDefinitions.Add(l_Col1);

            #endregion

            TextBlock r_Textblock;

            // Holds the index of the last row added. It starts at -1 so that the first increment
            // gives row 0.
            int l_TxtIndex = -1;

            #region Ashtak Column and Row Definition
            // Row 0 is the first of the two rows that the title spans.
            RowDefinition l_Row = new RowDefinition();
            l_AshGrid.RowDefinitions.Add(l_Row);

            l_TxtIndex++;

            StackPanel myParent = new StackPanel();
            myParent.Orientation = Orientation.Vertical;
            myParent.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            #endregion

            #region Grids For Scaling
            Grid l_FullGrid = new Grid();
            l_FullGrid.RowDefinitions.Add(new RowDefinition());
            l_FullGrid.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox l_AshViewBox = new Viewbox();

            // Only the left and top margins are adjusted by the printing helpers; right and bottom
            // are applied as passed.
            l_FullGrid.Margin = new Thickness(l_Xoffset, l_Yoffset, l_right, l_bottom);
            l_FullGrid.Width = width * WidthScale;
            l_FullGrid.Height = height * HeightScale;
            l_FullGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            
            Grid.SetRow(l_AshViewBox, 0);
            Grid.SetColumn(l_AshViewBox, 0);
            l_AshViewBox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Fill scales the table independently in width and height to fill the Viewbox's space,
            // so its aspect ratio can change.
            l_AshViewBox.Stretch = Stretch.Fill;
            #endregion

            byte[] l_AshIndex;
            byte[] l_Index;
            // The out array l_Index maps each row position to a planet index, which is used both
            // for PlanetNames2 and as the first index into Trikona. l_AshIndex is returned by the
            // same call but not read here. The call has to come before the label loop, because
            // that loop indexes l_Index.
            Astronomy l_CalcAshtakvarga = new Astronomy();

            //Ashtak Computation Call
            l_CalcAshtakvarga.CallAshtakVargaCalc(out l_AshIndex, out l_Index);

            // Adding row 1 makes l_TxtIndex 1, so the title below sits at row 0 with a span of 2
            // and covers rows 0 and 1.
            l_AshGrid.RowDefinitions.Add(new RowDefinition());
            ++l_TxtIndex;

            r_Textblock = new TextBlock();
            r_Textblock.FontSize = TitleFontSize2;
            r_Textblock.FontFamily = Fonts.TextFamily06;
            r_Textblock.FontWeight = GetFontWeight(Fonts.TextStyle06);
            r_Textblock.FontStyle = GetFontStyle(Fonts.TextStyle06);
            r_Textblock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            r_Textblock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            r_Textblock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

            Grid.SetRow(r_Textblock, l_TxtIndex - 1);
            Grid.SetRowSpan(r_Textblock, 2);

            Grid.SetColumn(r_Textblock, 0);
            // The span of 14 covers every column defined above, so the title is centred across the
            // whole table width.
            Grid.SetColumnSpan(r_Textblock, 14);
            // The resource template must expand to at least four segments; only the fourth one,
            // [3], is shown.
            r_Textblock.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAshtakTableStr"), ref LanguageResources)[3];

            l_AshGrid.Children.Add(r_Textblock);
            // Row 2 becomes the header row. The column loop fills columns 1 to 13 of it and leaves
            // column 0 empty.
            l_AshGrid.RowDefinitions.Add(new RowDefinition());
            ++l_TxtIndex;

            // Latitudes is a field that is overwritten here. Its segment [2] labels the total row
            // and segment [3] heads column 13, so the template needs at least four segments.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tAstakvarga"), ref LanguageResources);

            // L1 and L2 select the slice of l_Index that is shown. By default this is 0..7, which
            // gives eight planet rows. When OptAshtakVarga is set, OptAstPlanetOrd 1 gives 1..7
            // and any other value gives 0..6, which is seven rows either way.
            byte L1 = 0;
            byte L2 = 7;

            if (!GlobalFunction.ActiveSet.OptAshtakVarga)
            {
                L1 = 0;
                L2 = 7;
            }
            else
            {
                if (GlobalFunction.ActiveSet.OptAstPlanetOrd == 1)
                {
                    L1 = 1;
                    L2 = 7;
                }
                else
                {
                    L1 = 0;
                    L2 = 6;
                }
            }


            // Each pass adds one row and labels it in column 0, starting at row 3. With eight
            // planets the labels fill rows 3 to 10; with seven they fill rows 3 to 9. Because the
            // loop variable is a byte, L2 must stay below 255 or the <= test would never end.
            for (byte sn1a = L1; sn1a <= L2; sn1a++)
            {
                l_AshGrid.RowDefinitions.Add(new RowDefinition());
                ++l_TxtIndex;
                r_Textblock = new TextBlock();
                r_Textblock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                r_Textblock.FontSize = LabelFontSize;
                r_Textblock.FontFamily = Fonts.TextFamily03;
                r_Textblock.FontWeight = GetFontWeight(Fonts.TextStyle03);
                r_Textblock.FontStyle = GetFontStyle(Fonts.TextStyle03);

                Grid.SetRow(r_Textblock, l_TxtIndex);
                Grid.SetColumn(r_Textblock, 0);
                r_Textblock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                r_Textblock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                r_Textblock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                // Each l_Index entry in the range L1..L2 must be a valid index into PlanetNames2.
                r_Textblock.Text = PlanetNames2[(int)l_Index[sn1a]];
                l_AshGrid.Children.Add(r_Textblock);
            }
            // This is the total row, placed just after the planet rows. With eight planets
            // l_TxtIndex ends at 11; with seven it ends at 10.
            l_AshGrid.RowDefinitions.Add(new RowDefinition());
            ++l_TxtIndex;
            r_Textblock = new TextBlock();
            r_Textblock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            r_Textblock.FontSize = LabelFontSize;
            r_Textblock.FontFamily = Fonts.TextFamily03;
            r_Textblock.FontWeight = GetFontWeight(Fonts.TextStyle03);
            r_Textblock.FontStyle = GetFontStyle(Fonts.TextStyle03);

            Grid.SetRow(r_Textblock, l_TxtIndex);
            Grid.SetColumn(r_Textblock, 0);
            r_Textblock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            r_Textblock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            r_Textblock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            r_Textblock.Text = Latitudes[2];
            l_AshGrid.Children.Add(r_Textblock);

            // Column 0 holds the labels; tb1 runs over columns 1 to 13 and also indexes HouseNames
            // and the second dimension of Trikona.
            for (byte tb1 = 1; tb1 <= 13; tb1++)
            {
                // Resetting l_TxtIndex to the header row for each column makes the cells line up
                // with the labels above. After the last column, l_TxtIndex is back at the total
                // row (11 or 10), which is the value the rule calls below depend on.
                l_TxtIndex = 2;
                r_Textblock = new TextBlock();
                r_Textblock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                r_Textblock.FontSize = HeaderFontSize;
                r_Textblock.FontFamily = Fonts.TextFamily08;
                r_Textblock.FontWeight = GetFontWeight(Fonts.TextStyle08);
                r_Textblock.FontStyle = GetFontStyle(Fonts.TextStyle08);

                Grid.SetRow(r_Textblock, l_TxtIndex);
                Grid.SetColumn(r_Textblock, tb1);
                r_Textblock.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                r_Textblock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                r_Textblock.Margin = new Thickness(0, 0, BorderPadRight, 0);

                // Columns 1 to 12 take HouseNames[0] to [11]. Column 13 is the total column and
                // takes its heading from Latitudes.
                if (tb1 < 13)
                {
                    r_Textblock.Text = HouseNames[tb1 - 1];
                }
                else
                {
                    r_Textblock.Text = Latitudes[3];
                }
                l_AshGrid.Children.Add(r_Textblock);

                for (byte tb2 = L1; tb2 <= L2; tb2++)
                {
                    ++l_TxtIndex;
                    r_Textblock = new TextBlock();
                    r_Textblock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    r_Textblock.FontSize = CellFontSize;
                    r_Textblock.FontFamily = Fonts.TextFamily25;
                    r_Textblock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    r_Textblock.FontStyle = GetFontStyle(Fonts.TextStyle05);

                    Grid.SetRow(r_Textblock, l_TxtIndex);
                    Grid.SetColumn(r_Textblock, tb1);
                    r_Textblock.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    r_Textblock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    r_Textblock.Margin = new Thickness(0, 0, BorderPadRight, 0);
                    // The first index goes through l_Index, so rows follow the planet order chosen
                    // above. Trikona must allow a second index of up to 13.
                    r_Textblock.Text = GlobalFunction.ActiveSet.Trikona[l_Index[tb2], tb1].ToString();
                    l_AshGrid.Children.Add(r_Textblock);
                }

                // This loop runs exactly once, with tb2 = 8. The total row reads Trikona row 8
                // directly, not through l_Index, so Trikona needs at least nine rows.
                for (byte tb2 = 8; tb2 < 9; tb2++)
                {
                    ++l_TxtIndex;
                    r_Textblock = new TextBlock();
                    r_Textblock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    r_Textblock.FontSize = CellFontSize;
                    r_Textblock.FontFamily = Fonts.TextFamily25;
                    r_Textblock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    r_Textblock.FontStyle = GetFontStyle(Fonts.TextStyle05);

                    Grid.SetRow(r_Textblock, l_TxtIndex);
                    Grid.SetColumn(r_Textblock, tb1);
                    r_Textblock.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    r_Textblock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    r_Textblock.Margin = new Thickness(0, 0, BorderPadRight, 0);
                    r_Textblock.Text = GlobalFunction.ActiveSet.Trikona[tb2, tb1].ToString();
                    l_AshGrid.Children.Add(r_Textblock);
                }
            }

            // Without borders, the grid goes straight into the Viewbox and no rule lines are
            // added.
            if (blnShowBorders)
            {
                Border l_border = new Border();
                
                l_border.BorderThickness = new Thickness(1, 1, 1, 1);
                l_border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                l_border.CornerRadius = new CornerRadius(BorderRadius);

                // l_Temp is the last column index, and l_Temp + 1 is the column count of 14. With
                // eight planets, AddVerticalRules receives 2, 12 and 13; with seven it receives 2,
                // 11 and 13.
                int l_Temp = 13;
                AddVerticalRules(ref l_AshGrid, 2, l_TxtIndex + 1, l_Temp);

                // The array holds the title row, the header row and the last planet row
                // (l_TxtIndex - 1). With eight planets it is { 1, 2, 10 }.
                int[] l_Temp2 = new int[3] { 1, 2, l_TxtIndex - 1 };
                AddRowRules(ref l_AshGrid, l_Temp2, l_Temp + 1, 3);

                // The range starts at the first planet row, 3, and ends at the last planet row.
                // The grid is passed by ref, so its rule children are added before it is given to
                // the Border.
                AddRangeRowRules(ref l_AshGrid, 3, l_Temp + 1, l_TxtIndex - 1);
                l_border.Child = l_AshGrid;

                l_AshViewBox.Child = l_border;
            }
            else
            {
                l_AshViewBox.Child = l_AshGrid;
            }

            l_FullGrid.Children.Add(l_AshViewBox);

            // Each call appends a new table to Page, so calling this twice adds two tables.
            Page.Children.Add(l_FullGrid);
        }

        /// <summary>
        /// Builds the same table on a narrower 460-unit column set. Here the grid is always wrapped
        /// in a Border and the rule lines are always added; blnShowBorders only decides whether the
        /// Border is styled.
        /// </summary>
        private void BuildAshtakaVargaTableSimple(double left, double right, double topMargin, double bottom, double width, double height)
        {
            #region Ashtakvarga Declaration of local variables
            double l_left = left;
            double l_right = right;
            double l_bottom = bottom;
            BaseOffset = 0;
            ComputeScale(width, height);

            double l_Xoffset = PrintingLeftMargin(l_left);

            double l_Yoffset = PrintingTopMargin(topMargin);

            // As in the wide table, the fonts follow the smaller of ScaleX and ScaleY, while the
            // columns below scale with ScaleX alone.
            double l_Scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                l_Scale = ScaleY;
            }

            // Truncation works as in the wide table. With l_Scale 1.1 and a base plus padding of
            // 12, the result is 13.2, stored as 13.
            SmallFontSize2 = (int)((BaseSize + Padding) * l_Scale);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * l_Scale);
            LabelFontSize = (int)((LabelFontBase + Padding) * l_Scale);
            TitleFontSize2 = (int)((TitleFontBase + Padding) * l_Scale);
            CellFontSize = (int)((ValueBaseSize + Padding) * l_Scale); 
            #endregion
            // For example, with ScaleX 1.5 the columns are 66 and 13 × 48, a total of 690,
            // whatever width × WidthScale is.
            Grid l_AshGrid = new Grid();
            l_AshGrid.Width = width * WidthScale;
            l_AshGrid.Height = height * HeightScale;
            #region Ashtak Column Width Physical Declaration
            ColumnDefinition l_Col1 = new ColumnDefinition();
            // Name column 44 units, then 13 columns of 32, 44 + 416 = 460 units × ScaleX in
            // all.
            l_Col1.Width = new GridLength(44 * ScaleX);
            l_AshGrid.ColumnDefinitions.Add(l_Col1);

            l_Col1 = new ColumnDefinition();
            l_Col1.Width = new GridLength(32 * ScaleX);
            l_AshGrid.ColumnDefinitions.Add(l_Col1);

            l_Col1 = new ColumnDefinition();
            l_Col1.Width = new GridLength(32 * ScaleX);
            l_AshGrid.ColumnDefinitions.Add(l_Col1);

            l_Col1 = new ColumnDefinition();
            l_Col1.Width = new GridLength(32 * ScaleX);
            l_AshGrid.ColumnDefinitions.Add(l_Col1);

            l_Col1 = new ColumnDefinition();
            l_Col1.Width = new GridLength(32 * ScaleX);
            l_AshGrid.ColumnDefinitions.Add(l_Col1);

            l_Col1 = new ColumnDefinition();
            l_Col1.Width = new GridLength(32 * ScaleX);
            l_AshGrid.ColumnDefinitions.Add(l_Col1);

            l_Col1 = new ColumnDefinition();
            l_Col1.Width = new GridLength(32 * ScaleX);
            l_AshGrid.ColumnDefinitions.Add(l_Col1);

            l_Col1 = new ColumnDefinition();
            l_Col1.Width = new GridLength(32 * ScaleX);
            l_AshGrid.ColumnDefinitions.Add(l_Col1);

            l_Col1 = new ColumnDefinition();
            l_Col1.Width = new GridLength(32 * ScaleX);
            l_AshGrid.ColumnDefinitions.Add(l_Col1);

            l_Col1 = new ColumnDefinition();
            l_Col1.Width = new GridLength(32 * ScaleX);
            l_AshGrid.ColumnDefinitions.Add(l_Col1);

            l_Col1 = new ColumnDefinition();
            l_Col1.Width = new GridLength(32 * ScaleX);
            l_AshGrid.ColumnDefinitions.Add(l_Col1);

            l_Col1 = new ColumnDefinition();
            l_Col1.Width = new GridLength(32 * ScaleX);
            l_AshGrid.ColumnDefinitions.Add(l_Col1);

            l_Col1 = new ColumnDefinition();
            l_Col1.Width = new GridLength(32 * ScaleX);
            l_AshGrid.ColumnDefinitions.Add(l_Col1);

            l_Col1 = new ColumnDefinition();
            l_Col1.Width = new GridLength(32 * ScaleX);
            l_AshGrid.ColumnDefinitions.Add(l_Col1);

            #endregion

            TextBlock r_Textblock;

            // As above, this holds the last row added and starts at -1 so that the first row is 0.
            int l_TxtIndex = -1;

            #region Ashtak Column and Row Definition
            RowDefinition l_Row = new RowDefinition();
            l_AshGrid.RowDefinitions.Add(l_Row);

            l_TxtIndex++;

            StackPanel myParent = new StackPanel();
            myParent.Orientation = Orientation.Vertical;
            myParent.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            #endregion

            #region Grids For Scaling
            Grid l_FullGrid = new Grid();
            l_FullGrid.RowDefinitions.Add(new RowDefinition());
            l_FullGrid.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox l_AshViewBox = new Viewbox();

            l_FullGrid.Margin = new Thickness(l_Xoffset, l_Yoffset, l_right, l_bottom);
            l_FullGrid.Width = width * WidthScale;
            l_FullGrid.Height = height * HeightScale;
            l_FullGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            
            Grid.SetRow(l_AshViewBox, 0);
            Grid.SetColumn(l_AshViewBox, 0);
            l_AshViewBox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Fill stretches width and height separately, so a narrow table is widened to fill the
            // space given to it.
            l_AshViewBox.Stretch = Stretch.Fill;
            #endregion

            byte[] l_AshIndex;
            byte[] l_Index;
            // l_Index gives the planet for each row position and has to be filled before the label
            // loop reads it.
            Astronomy l_CalcAshtakvarga = new Astronomy();

            //Ashtak Computation Call
            l_CalcAshtakvarga.CallAshtakVargaCalc(out l_AshIndex, out l_Index);

            l_AshGrid.RowDefinitions.Add(new RowDefinition());
            ++l_TxtIndex;

            r_Textblock = new TextBlock();
            r_Textblock.FontSize = TitleFontSize2;
            r_Textblock.FontFamily = Fonts.TextFamily06;
            r_Textblock.FontWeight = GetFontWeight(Fonts.TextStyle06);
            r_Textblock.FontStyle = GetFontStyle(Fonts.TextStyle06);
            r_Textblock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            r_Textblock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            r_Textblock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

            // Rows 0 and 1 together hold the title, which spans all 14 columns.
            Grid.SetRow(r_Textblock, l_TxtIndex - 1);
            Grid.SetRowSpan(r_Textblock, 2);

            Grid.SetColumn(r_Textblock, 0);
            Grid.SetColumnSpan(r_Textblock, 14);
            r_Textblock.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAshtakTableStr"), ref LanguageResources)[3];

            l_AshGrid.Children.Add(r_Textblock);
            l_AshGrid.RowDefinitions.Add(new RowDefinition());
            ++l_TxtIndex;

            // Segments [2] and [3] label the total row and the total column.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tAstakvarga"), ref LanguageResources);

            byte L1 = 0;
            byte L2 = 7;

            // The planet range is the same as in the wide table: 0..7 by default, otherwise 1..7
            // or 0..6 depending on OptAstPlanetOrd.
            if (!GlobalFunction.ActiveSet.OptAshtakVarga)
            {
                L1 = 0;
                L2 = 7;
            }
            else
            {
                if (GlobalFunction.ActiveSet.OptAstPlanetOrd == 1)
                {
                    L1 = 1;
                    L2 = 7;
                }
                else
                {
                    L1 = 0;
                    L2 = 6;
                }
            }

            // The labels start at row 3 and end at row 10 for eight planets or row 9 for seven.
            for (byte sn1a = L1; sn1a <= L2; sn1a++)
            {
                l_AshGrid.RowDefinitions.Add(new RowDefinition());
                ++l_TxtIndex;
                r_Textblock = new TextBlock();
                r_Textblock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                r_Textblock.FontSize = LabelFontSize;
                r_Textblock.FontFamily = Fonts.TextFamily03;
                r_Textblock.FontWeight = GetFontWeight(Fonts.TextStyle03);
                r_Textblock.FontStyle = GetFontStyle(Fonts.TextStyle03);

                Grid.SetRow(r_Textblock, l_TxtIndex);
                Grid.SetColumn(r_Textblock, 0);
                r_Textblock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                r_Textblock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                r_Textblock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                r_Textblock.Text = PlanetNames2[(int)l_Index[sn1a]];
                l_AshGrid.Children.Add(r_Textblock);
            }
            // The total row follows the last planet row, and l_TxtIndex stops on it.
            l_AshGrid.RowDefinitions.Add(new RowDefinition());
            ++l_TxtIndex;
            r_Textblock = new TextBlock();
            r_Textblock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            r_Textblock.FontSize = LabelFontSize;
            r_Textblock.FontFamily = Fonts.TextFamily03;
            r_Textblock.FontWeight = GetFontWeight(Fonts.TextStyle03);
            r_Textblock.FontStyle = GetFontStyle(Fonts.TextStyle03);

            Grid.SetRow(r_Textblock, l_TxtIndex);
            Grid.SetColumn(r_Textblock, 0);
            r_Textblock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            r_Textblock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            r_Textblock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            r_Textblock.Text = Latitudes[2];
            l_AshGrid.Children.Add(r_Textblock);

            for (byte tb1 = 1; tb1 <= 13; tb1++)
            {
                // Resetting to row 2 per column keeps each column's cells aligned. The last column
                // leaves l_TxtIndex on the total row for the rule calls.
                l_TxtIndex = 2;
                r_Textblock = new TextBlock();
                r_Textblock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                r_Textblock.FontSize = HeaderFontSize;
                r_Textblock.FontFamily = Fonts.TextFamily08;
                r_Textblock.FontWeight = GetFontWeight(Fonts.TextStyle08);
                r_Textblock.FontStyle = GetFontStyle(Fonts.TextStyle08);


                Grid.SetRow(r_Textblock, l_TxtIndex);
                Grid.SetColumn(r_Textblock, tb1);
                r_Textblock.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                r_Textblock.Margin = new Thickness(0, 0, BorderPadRight, 0);
                r_Textblock.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                if (tb1 < 13)
                {
                    r_Textblock.Text = HouseNames[tb1 - 1];
                }
                else
                {
                    r_Textblock.Text = Latitudes[3];
                }
                l_AshGrid.Children.Add(r_Textblock);

                for (byte tb2 = L1; tb2 <= L2; tb2++)
                {
                    ++l_TxtIndex;
                    r_Textblock = new TextBlock();
                    r_Textblock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    r_Textblock.FontSize = CellFontSize;
                    r_Textblock.FontFamily = Fonts.TextFamily25;
                    r_Textblock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    r_Textblock.FontStyle = GetFontStyle(Fonts.TextStyle05);

                    Grid.SetRow(r_Textblock, l_TxtIndex);
                    Grid.SetColumn(r_Textblock, tb1);
                    r_Textblock.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    r_Textblock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    r_Textblock.Margin = new Thickness(0, 0, BorderPadRight, 0);
                    // The rows follow l_Index order, and the columns use the same tb1 as the
                    // header.
                    r_Textblock.Text = GlobalFunction.ActiveSet.Trikona[l_Index[tb2], tb1].ToString();
                    l_AshGrid.Children.Add(r_Textblock);
                }

                // This loop runs once with tb2 = 8 and fills the total row straight from Trikona
                // row 8.
                for (byte tb2 = 8; tb2 < 9; tb2++)
                {
                    ++l_TxtIndex;
                    r_Textblock = new TextBlock();
                    r_Textblock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    r_Textblock.FontSize = CellFontSize;
                    r_Textblock.FontFamily = Fonts.TextFamily25;
                    r_Textblock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    r_Textblock.FontStyle = GetFontStyle(Fonts.TextStyle05);

                    Grid.SetRow(r_Textblock, l_TxtIndex);
                    Grid.SetColumn(r_Textblock, tb1);
                    r_Textblock.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    r_Textblock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    r_Textblock.Margin = new Thickness(0, 0, BorderPadRight, 0);
                    r_Textblock.Text = GlobalFunction.ActiveSet.Trikona[tb2, tb1].ToString();
                    l_AshGrid.Children.Add(r_Textblock);
                }
            }

            // The Border is always created. When blnShowBorders is false, its thickness and corner
            // radius keep the WPF default of zero, so no outline is drawn, but it still wraps the
            // grid.
            Border l_border = new Border();
            if (blnShowBorders)
            {
                l_border.BorderThickness = new Thickness(1, 1, 1, 1);
                l_border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                l_border.CornerRadius = new CornerRadius(BorderRadius);
            }

            // The rule lines are added whatever blnShowBorders is. With eight planets the
            // arguments are 2, 12 and 13; with seven they are 2, 11 and 13.
            int l_Temp = 13;
            AddVerticalRules(ref l_AshGrid, 2, l_TxtIndex + 1, l_Temp);

            // For eight planets this is { 1, 2, 10 }, that is, the title, the header and the last
            // planet row.
            int[] l_Temp2 = new int[3] { 1, 2, l_TxtIndex - 1 };
            AddRowRules(ref l_AshGrid, l_Temp2, l_Temp + 1, 3);

            // The rules are added to the grid before it is placed in the Border, and they run from
            // the first planet row, 3, to the last one.
            AddRangeRowRules(ref l_AshGrid, 3, l_Temp + 1, l_TxtIndex - 1); l_border.Child = l_AshGrid;

            l_AshViewBox.Child = l_border;

            l_FullGrid.Children.Add(l_AshViewBox);

            // As with the wide table, each call appends one more table to Page.
            Page.Children.Add(l_FullGrid);
        }
    }
}
