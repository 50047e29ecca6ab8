/*
 * Builds a three-column WPF table of localized text and returns it inside a Viewbox, which sits in
 * a one-cell outer Grid. It first gets scale factors from ComputeScale, ScaleHorizontal and
 * ScaleVertical. It then turns the smaller of ScaleX and ScaleY into font sizes and stores them,
 * with PredictionFont, in instance fields that stay set after the call. Cell text comes from two
 * resource strings split into segments: PrnNumNameStr3 gives a title and seven row labels, and
 * PrnNumNameStr4 gives twenty-eight value cells. The table has a two-row title and then seven
 * two-row groups, sixteen rows in all.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Resources;
using System.Printing;
using System.Windows.Automation.Peers;
using System.Windows.Documents;
using System.Windows.Controls.Primitives;
namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Returns the outer grid. primarySize goes to ScaleHorizontal and layoutScale goes to
        /// ScaleVertical. pageWidth and pageHeight go to ComputeScale and also set the fixed size
        /// of both grids through WidthScale and HeightScale. ChartType decides whether the title
        /// and row-label sizes are raised by 4, and GlobalState.DefaultScheme supplies the two text
        /// colors.
        /// </summary>
        Grid BuildNameNumberGrid(double primarySize, double offset, double layoutScale, double spacing, double pageWidth, double pageHeight)
        {
            double sizeValue = primarySize;
            // BaseOffset is reset to 0 before ComputeScale, ScaleHorizontal and ScaleVertical run, and ScaleX and ScaleY are read
            // only after those three calls. Reordering these steps changes what the size formulas
            // below read.
            BaseOffset = 0;
            // pageWidth and pageHeight are doubles passed by value, so these calls cannot change
            // them, and the grid sizes below read the same values the caller passed.
            ComputeScale(pageWidth, pageHeight);
            ScaleHorizontal(sizeValue);
            ScaleVertical(layoutScale);
            // Later font sizes read the smaller of ScaleX and ScaleY, so text never grows faster than
            // either factor. For example, ScaleX 1.2 and ScaleY 0.9 give fontScale 0.9. Column widths
            // below still use ScaleX alone.
            double fontScale = ScaleX;
            // When ScaleX equals ScaleY the branch is skipped, and the result is the same either
            // way.
            if (ScaleX > ScaleY)
                fontScale = ScaleY;
            // Each size is its base plus Padding, times fontScale, cut toward zero by the int
            // cast: a sum of 15 at fontScale 0.7 gives 10.5 and stores 10. These are instance
            // fields, so the values stay on the control after this method returns.
            SmallFontSize2 = (int)((BaseSize + Padding) * fontScale);
            TitleFontSize = (int)((HeaderFontBase + Padding) * fontScale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * fontScale);
            CellFontSize = (int)((ValueBaseSize + Padding) * fontScale);
            // tableGrid holds every text cell. Its rows use the default RowDefinition height, one
            // star each, so the fixed Height is split evenly across all sixteen rows: a Height of
            // 800 gives 50 per row.
            Grid tableGrid = new Grid();
            tableGrid.Width = pageWidth * WidthScale;
            // Height is pageHeight times HeightScale; for example, pageHeight 1000 with
            // HeightScale 0.8 gives the 800 used above.
            tableGrid.Height = pageHeight * HeightScale;
            ColumnDefinition column;
            column = new ColumnDefinition();
            // The three widths total 452 * ScaleX, so ScaleX 0.5 gives 66 + 80 + 80 = 226. The Viewbox
            // then scales the whole grid uniformly, so these widths only set proportions between
            // the columns and the text.
            column.Width = new GridLength(132 * ScaleX);
            tableGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(160 * ScaleX);
            tableGrid.ColumnDefinitions.Add(column);
            // Columns 1 and 2 share a width, so the two value columns take equal space. Column 0,
            // which holds the title and row labels, is narrower at 132 * ScaleX.
            column = new ColumnDefinition();
            column.Width = new GridLength(160 * ScaleX);
            tableGrid.ColumnDefinitions.Add(column);
            TextBlock label;
            // rowIndex starts at -1, so the increment after each RowDefinition add leaves it equal
            // to the index of the row just added. Each cell placed with rowIndex goes into the
            // newest row. An added row without its increment, or an increment without a row, would
            // shift every later cell.
            int rowIndex = -1;
            // outerGrid is a single-cell host for the Viewbox and is the value returned to the
            // caller.
            Grid outerGrid = new Grid();
            outerGrid.RowDefinitions.Add(new RowDefinition());
            // The one row and one column are star-sized by default, so the single cell fills the
            // fixed size set below.
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewBox = new Viewbox();
            // The outer grid uses the same width and height products as tableGrid. The Viewbox
            // scale factor then depends mainly on how far the 452 * ScaleX of column width differs
            // from pageWidth * WidthScale.
            outerGrid.Width = pageWidth * WidthScale;
            outerGrid.Height = pageHeight * HeightScale;
            outerGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
            // The Viewbox sits in row 0, column 0 of outerGrid, the host's only cell.
            Grid.SetRow(viewBox, 0);
            Grid.SetColumn(viewBox, 0);
            viewBox.HorizontalAlignment = HorizontalAlignment.Left;
            // Stretch.Uniform scales tableGrid by one factor on both axes, so its text keeps its
            // proportions. Left alignment keeps the Viewbox against the left edge of outerGrid
            // when the scaled table is narrower than the host.
            viewBox.Stretch = Stretch.Uniform;
            // Rows 0 and 1 are both created before the title because the title spans them. After
            // these two increments rowIndex is 1.
            tableGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            tableGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            // For chart types 1 and 3 with fontScale below 1, the title size is the scaled value
            // plus 4: a TitleBaseSize plus Padding of 20 at fontScale 0.6 gives 12, then 16. At
            // fontScale 1 or above, and for other chart types, TitleFontSize2 keeps the value
            // computed above.
            if ((ChartType == 1) || (ChartType == 3))
            {
                if (fontScale < 1)
                    TitleFontSize2 = (int)((TitleBaseSize + Padding) * fontScale) + 4;
            }
            // PredictionFont is an instance field, so it is still TextFamily11 after the call. The
            // row labels below read this field, not Fonts.TextFamily11 directly.
            PredictionFont = Fonts.TextFamily11;
            label = new TextBlock();
            label.FontSize = TitleFontSize2;
            label.FontFamily = PredictionFont;
            label.FontWeight = FontWeights.Bold;
            // Only the title uses ThemeColor03 and bold weight; every other cell uses ThemeColor10
            // at normal weight. Each TextBlock gets its own new brush.
            label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // The title spans rows 0 and 1 in column 0 only, so columns 1 and 2 of those two rows
            // stay empty.
            Grid.SetRow(label, 0);
            Grid.SetRowSpan(label, 2);
            Grid.SetColumn(label, 0);
            label.HorizontalAlignment = HorizontalAlignment.Left;
            label.VerticalAlignment = VerticalAlignment.Center;
            // Segment 0 of PrnNumNameStr3 is the title and segments 1 to 7 are the row labels, so
            // the expanded string needs at least eight segments. LanguageResources is passed by
            // ref, so each call may replace it, and each later lookup uses whatever instance the
            // previous call left. Every cell repeats the lookup and expansion and keeps one
            // segment.
            label.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnNumNameStr3"), ref LanguageResources)[0];
            tableGrid.Children.Add(label);
            // Row 2 opens the first group; rowIndex becomes 2 here because the title's two rows
            // were already counted.
            tableGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            if ((ChartType == 1) || (ChartType == 3))
            {
                // This override uses BaseSize, while the default at the top uses BaseSize. So for
                // chart types 1 and 3 with fontScale below 1, label size comes from a different
                // base plus 4. For example, BaseSize + Padding = 16 at scale 0.75 gives 12 + 4 = 16.
                // Each later label block recomputes the same value, because nothing between them
                // changes BaseSize, Padding or fontScale.
                if (fontScale < 1)
                    SmallFontSize2 = (int)((BaseSize + Padding) * fontScale) + 4;
            }
            PredictionFont = Fonts.TextFamily11;
            label = new TextBlock();
            // Row labels use SmallFontSize2 with PredictionFont, while value cells use
            // CellFontSize with Fonts.TextFamily25, so the label column and the value columns are
            // sized from different bases.
            label.FontSize = SmallFontSize2;
            label.FontFamily = PredictionFont;
            label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            // Row labels sit only on the first row of each group and do not span, so column 0 of
            // each group's second row stays empty.
            Grid.SetRow(label, rowIndex);
            Grid.SetColumn(label, 0);
            label.HorizontalAlignment = HorizontalAlignment.Left;
            label.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnNumNameStr3"), ref LanguageResources)[1];
            tableGrid.Children.Add(label);
            label = new TextBlock();
            label.FontSize = CellFontSize;
            label.FontFamily = Fonts.TextFamily25;
            label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Grid.SetRow(label, rowIndex);
            Grid.SetColumn(label, 1);
            label.HorizontalAlignment = HorizontalAlignment.Left;
            // Within a group, value segments run down each column. Group k, counting from 0, puts
            // segment 4k in column 1 and 4k + 2 in column 2 on its first row, then 4k + 1 and 4k +
            // 3 on its second row. Here k is 0, which gives 0 and 2 on row 2, and 1 and 3 on row
            // 3.
            label.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnNumNameStr4"), ref LanguageResources)[0];
            tableGrid.Children.Add(label);
            label = new TextBlock();
            label.FontSize = CellFontSize;
            label.FontFamily = Fonts.TextFamily25;
            label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Grid.SetRow(label, rowIndex);
            Grid.SetColumn(label, 2);
            label.HorizontalAlignment = HorizontalAlignment.Left;
            label.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnNumNameStr4"), ref LanguageResources)[2];
            tableGrid.Children.Add(label);
            // Row 3 is the second row of the first group; only the two value columns are filled.
            tableGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            label = new TextBlock();
            label.FontSize = CellFontSize;
            label.FontFamily = Fonts.TextFamily25;
            label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Grid.SetRow(label, rowIndex);
            Grid.SetColumn(label, 1);
            label.HorizontalAlignment = HorizontalAlignment.Left;
            label.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnNumNameStr4"), ref LanguageResources)[1];
            tableGrid.Children.Add(label);
            label = new TextBlock();
            label.FontSize = CellFontSize;
            label.FontFamily = Fonts.TextFamily25;
            label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Grid.SetRow(label, rowIndex);
            Grid.SetColumn(label, 2);
            label.HorizontalAlignment = HorizontalAlignment.Left;
            label.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnNumNameStr4"), ref LanguageResources)[3];
            tableGrid.Children.Add(label);
            // Group 2 covers rows 4 and 5, with label segment 2 and value segments 4 to 7. Each
            // later group adds two rows, and moves the label index up by 1 and the value indices
            // up by 4.
            tableGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            if ((ChartType == 1) || (ChartType == 3))
            {
                if (fontScale < 1)
                    SmallFontSize2 = (int)((BaseSize + Padding) * fontScale) + 4;
            }
            label = new TextBlock();
            label.FontSize = SmallFontSize2;
            label.FontFamily = PredictionFont;
            label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Grid.SetRow(label, rowIndex);
            Grid.SetColumn(label, 0);
            label.HorizontalAlignment = HorizontalAlignment.Left;
            label.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnNumNameStr3"), ref LanguageResources)[2];
            tableGrid.Children.Add(label);
            label = new TextBlock();
            label.FontSize = CellFontSize;
            label.FontFamily = Fonts.TextFamily25;
            label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Grid.SetRow(label, rowIndex);
            Grid.SetColumn(label, 1);
            label.HorizontalAlignment = HorizontalAlignment.Left;
            // With k = 1, segments 4 and 6 go on row 4 and segments 5 and 7 go on row 5, in the
            // same column-wise order as the first group.
            label.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnNumNameStr4"), ref LanguageResources)[4];
            tableGrid.Children.Add(label);
            label = new TextBlock();
            label.FontSize = CellFontSize;
            label.FontFamily = Fonts.TextFamily25;
            label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Grid.SetRow(label, rowIndex);
            Grid.SetColumn(label, 2);
            label.HorizontalAlignment = HorizontalAlignment.Left;
            label.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnNumNameStr4"), ref LanguageResources)[6];
            tableGrid.Children.Add(label);
            tableGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            label = new TextBlock();
            label.FontSize = CellFontSize;
            label.FontFamily = Fonts.TextFamily25;
            label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Grid.SetRow(label, rowIndex);
            Grid.SetColumn(label, 1);
            label.HorizontalAlignment = HorizontalAlignment.Left;
            label.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnNumNameStr4"), ref LanguageResources)[5];
            tableGrid.Children.Add(label);
            label = new TextBlock();
            label.FontSize = CellFontSize;
            label.FontFamily = Fonts.TextFamily25;
            label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Grid.SetRow(label, rowIndex);
            Grid.SetColumn(label, 2);
            label.HorizontalAlignment = HorizontalAlignment.Left;
            label.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnNumNameStr4"), ref LanguageResources)[7];
            tableGrid.Children.Add(label);
            // Group 3 covers rows 6 and 7, with label segment 3 and value segments 8 to 11.
            tableGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            if ((ChartType == 1) || (ChartType == 3))
            {
                if (fontScale < 1)
                    SmallFontSize2 = (int)((BaseSize + Padding) * fontScale) + 4;
            }
            label = new TextBlock();
            label.FontSize = SmallFontSize2;
            label.FontFamily = PredictionFont;
            label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Grid.SetRow(label, rowIndex);
            Grid.SetColumn(label, 0);
            label.HorizontalAlignment = HorizontalAlignment.Left;
            label.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnNumNameStr3"), ref LanguageResources)[3];
            tableGrid.Children.Add(label);
            label = new TextBlock();
            label.FontSize = CellFontSize;
            label.FontFamily = Fonts.TextFamily25;
            label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Grid.SetRow(label, rowIndex);
            Grid.SetColumn(label, 1);
            label.HorizontalAlignment = HorizontalAlignment.Left;
            label.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnNumNameStr4"), ref LanguageResources)[8];
            tableGrid.Children.Add(label);
            label = new TextBlock();
            label.FontSize = CellFontSize;
            label.FontFamily = Fonts.TextFamily25;
            label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Grid.SetRow(label, rowIndex);
            Grid.SetColumn(label, 2);
            label.HorizontalAlignment = HorizontalAlignment.Left;
            label.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnNumNameStr4"), ref LanguageResources)[10];
            tableGrid.Children.Add(label);
            tableGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            label = new TextBlock();
            label.FontSize = CellFontSize;
            label.FontFamily = Fonts.TextFamily25;
            label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Grid.SetRow(label, rowIndex);
            Grid.SetColumn(label, 1);
            label.HorizontalAlignment = HorizontalAlignment.Left;
            label.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnNumNameStr4"), ref LanguageResources)[9];
            tableGrid.Children.Add(label);
            label = new TextBlock();
            label.FontSize = CellFontSize;
            label.FontFamily = Fonts.TextFamily25;
            label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Grid.SetRow(label, rowIndex);
            Grid.SetColumn(label, 2);
            label.HorizontalAlignment = HorizontalAlignment.Left;
            label.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnNumNameStr4"), ref LanguageResources)[11];
            tableGrid.Children.Add(label);
            // Group 4 covers rows 8 and 9, with label segment 4 and value segments 12 to 15.
            tableGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            if ((ChartType == 1) || (ChartType == 3))
            {
                if (fontScale < 1)
                    SmallFontSize2 = (int)((BaseSize + Padding) * fontScale) + 4;
            }
            label = new TextBlock();
            label.FontSize = SmallFontSize2;
            label.FontFamily = PredictionFont;
            label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Grid.SetRow(label, rowIndex);
            Grid.SetColumn(label, 0);
            label.HorizontalAlignment = HorizontalAlignment.Left;
            label.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnNumNameStr3"), ref LanguageResources)[4];
            tableGrid.Children.Add(label);
            label = new TextBlock();
            label.FontSize = CellFontSize;
            label.FontFamily = Fonts.TextFamily25;
            label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Grid.SetRow(label, rowIndex);
            Grid.SetColumn(label, 1);
            label.HorizontalAlignment = HorizontalAlignment.Left;
            label.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnNumNameStr4"), ref LanguageResources)[12];
            tableGrid.Children.Add(label);
            label = new TextBlock();
            label.FontSize = CellFontSize;
            label.FontFamily = Fonts.TextFamily25;
            label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Grid.SetRow(label, rowIndex);
            Grid.SetColumn(label, 2);
            label.HorizontalAlignment = HorizontalAlignment.Left;
            label.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnNumNameStr4"), ref LanguageResources)[14];
            tableGrid.Children.Add(label);
            tableGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            label = new TextBlock();
            label.FontSize = CellFontSize;
            label.FontFamily = Fonts.TextFamily25;
            label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Grid.SetRow(label, rowIndex);
            Grid.SetColumn(label, 1);
            label.HorizontalAlignment = HorizontalAlignment.Left;
            label.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnNumNameStr4"), ref LanguageResources)[13];
            tableGrid.Children.Add(label);
            label = new TextBlock();
            label.FontSize = CellFontSize;
            label.FontFamily = Fonts.TextFamily25;
            label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Grid.SetRow(label, rowIndex);
            Grid.SetColumn(label, 2);
            label.HorizontalAlignment = HorizontalAlignment.Left;
            label.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnNumNameStr4"), ref LanguageResources)[15];
            tableGrid.Children.Add(label);
            // Group 5 covers rows 10 and 11, with label segment 5 and value segments 16 to 19.
            tableGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            if ((ChartType == 1) || (ChartType == 3))
            {
                if (fontScale < 1)
                    SmallFontSize2 = (int)((BaseSize + Padding) * fontScale) + 4;
            }
            label = new TextBlock();
            label.FontSize = SmallFontSize2;
            label.FontFamily = PredictionFont;
            label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Grid.SetRow(label, rowIndex);
            Grid.SetColumn(label, 0);
            label.HorizontalAlignment = HorizontalAlignment.Left;
            label.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnNumNameStr3"), ref LanguageResources)[5];
            tableGrid.Children.Add(label);
            label = new TextBlock();
            label.FontSize = CellFontSize;
            label.FontFamily = Fonts.TextFamily25;
            label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Grid.SetRow(label, rowIndex);
            Grid.SetColumn(label, 1);
            label.HorizontalAlignment = HorizontalAlignment.Left;
            label.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnNumNameStr4"), ref LanguageResources)[16];
            tableGrid.Children.Add(label);
            label = new TextBlock();
            label.FontSize = CellFontSize;
            label.FontFamily = Fonts.TextFamily25;
            label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Grid.SetRow(label, rowIndex);
            Grid.SetColumn(label, 2);
            label.HorizontalAlignment = HorizontalAlignment.Left;
            label.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnNumNameStr4"), ref LanguageResources)[18];
            tableGrid.Children.Add(label);
            tableGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            label = new TextBlock();
            label.FontSize = CellFontSize;
            label.FontFamily = Fonts.TextFamily25;
            label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Grid.SetRow(label, rowIndex);
            Grid.SetColumn(label, 1);
            label.HorizontalAlignment = HorizontalAlignment.Left;
            label.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnNumNameStr4"), ref LanguageResources)[17];
            tableGrid.Children.Add(label);
            label = new TextBlock();
            label.FontSize = CellFontSize;
            label.FontFamily = Fonts.TextFamily25;
            label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Grid.SetRow(label, rowIndex);
            Grid.SetColumn(label, 2);
            label.HorizontalAlignment = HorizontalAlignment.Left;
            label.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnNumNameStr4"), ref LanguageResources)[19];
            tableGrid.Children.Add(label);
            // Group 6 covers rows 12 and 13, with label segment 6 and value segments 20 to 23.
            tableGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            if ((ChartType == 1) || (ChartType == 3))
            {
                if (fontScale < 1)
                    SmallFontSize2 = (int)((BaseSize + Padding) * fontScale) + 4;
            }
            label = new TextBlock();
            label.FontSize = SmallFontSize2;
            label.FontFamily = PredictionFont;
            label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Grid.SetRow(label, rowIndex);
            Grid.SetColumn(label, 0);
            label.HorizontalAlignment = HorizontalAlignment.Left;
            label.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnNumNameStr3"), ref LanguageResources)[6];
            tableGrid.Children.Add(label);
            label = new TextBlock();
            label.FontSize = CellFontSize;
            label.FontFamily = Fonts.TextFamily25;
            label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Grid.SetRow(label, rowIndex);
            Grid.SetColumn(label, 1);
            label.HorizontalAlignment = HorizontalAlignment.Left;
            label.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnNumNameStr4"), ref LanguageResources)[20];
            tableGrid.Children.Add(label);
            label = new TextBlock();
            label.FontSize = CellFontSize;
            label.FontFamily = Fonts.TextFamily25;
            label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Grid.SetRow(label, rowIndex);
            Grid.SetColumn(label, 2);
            label.HorizontalAlignment = HorizontalAlignment.Left;
            label.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnNumNameStr4"), ref LanguageResources)[22];
            tableGrid.Children.Add(label);
            tableGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            label = new TextBlock();
            label.FontSize = CellFontSize;
            label.FontFamily = Fonts.TextFamily25;
            label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Grid.SetRow(label, rowIndex);
            Grid.SetColumn(label, 1);
            label.HorizontalAlignment = HorizontalAlignment.Left;
            label.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnNumNameStr4"), ref LanguageResources)[21];
            tableGrid.Children.Add(label);
            label = new TextBlock();
            label.FontSize = CellFontSize;
            label.FontFamily = Fonts.TextFamily25;
            label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Grid.SetRow(label, rowIndex);
            Grid.SetColumn(label, 2);
            label.HorizontalAlignment = HorizontalAlignment.Left;
            label.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnNumNameStr4"), ref LanguageResources)[23];
            tableGrid.Children.Add(label);
            // Group 7 is the last one: rows 14 and 15, label segment 7 and value segments 24 to
            // 27. This brings the table to sixteen rows.
            tableGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            if ((ChartType == 1) || (ChartType == 3))
            {
                if (fontScale < 1)
                    SmallFontSize2 = (int)((BaseSize + Padding) * fontScale) + 4;
            }
            label = new TextBlock();
            label.FontSize = SmallFontSize2;
            label.FontFamily = PredictionFont;
            label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Grid.SetRow(label, rowIndex);
            Grid.SetColumn(label, 0);
            label.HorizontalAlignment = HorizontalAlignment.Left;
            // Segment 7 is the highest label index read, which is why PrnNumNameStr3 must expand
            // to eight or more segments.
            label.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnNumNameStr3"), ref LanguageResources)[7];
            tableGrid.Children.Add(label);
            label = new TextBlock();
            label.FontSize = CellFontSize;
            label.FontFamily = Fonts.TextFamily25;
            label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Grid.SetRow(label, rowIndex);
            Grid.SetColumn(label, 1);
            label.HorizontalAlignment = HorizontalAlignment.Left;
            label.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnNumNameStr4"), ref LanguageResources)[24];
            tableGrid.Children.Add(label);
            label = new TextBlock();
            label.FontSize = CellFontSize;
            label.FontFamily = Fonts.TextFamily25;
            label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Grid.SetRow(label, rowIndex);
            Grid.SetColumn(label, 2);
            label.HorizontalAlignment = HorizontalAlignment.Left;
            label.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnNumNameStr4"), ref LanguageResources)[26];
            tableGrid.Children.Add(label);
            tableGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            label = new TextBlock();
            label.FontSize = CellFontSize;
            label.FontFamily = Fonts.TextFamily25;
            label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Grid.SetRow(label, rowIndex);
            Grid.SetColumn(label, 1);
            label.HorizontalAlignment = HorizontalAlignment.Left;
            label.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnNumNameStr4"), ref LanguageResources)[25];
            tableGrid.Children.Add(label);
            label = new TextBlock();
            label.FontSize = CellFontSize;
            label.FontFamily = Fonts.TextFamily25;
            label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Grid.SetRow(label, rowIndex);
            Grid.SetColumn(label, 2);
            label.HorizontalAlignment = HorizontalAlignment.Left;
            // Segment 27 is the highest value index read, so PrnNumNameStr4 must expand to at
            // least twenty-eight segments; any extra segments are ignored.
            label.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnNumNameStr4"), ref LanguageResources)[27];
            tableGrid.Children.Add(label);
            // tableGrid becomes the Viewbox's single child only after all cells are in place. From
            // here on it is reached only through viewBox.Child.
            viewBox.Child = tableGrid;
            outerGrid.Children.Add(viewBox);
            // The caller gets outerGrid, whose fixed Width and Height match tableGrid's, with the
            // Viewbox as its only child.
            return outerGrid;
        }
    }
}
