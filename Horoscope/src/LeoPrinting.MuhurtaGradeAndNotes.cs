/*
 * Builds three blocks of a printed muhurta page and appends each one to the shared Page panel: a
 * header line with the selected date, a two-row grid of grade labels with their descriptions, and
 * a note text box fitted to its area. Each method sets BaseOffset to 0 and calls ComputeScale with
 * its block size before it uses ScaleHorizontal, ScaleVertical, ScaleX or ScaleY, so that order
 * must be kept. The font sizes are shared fields (TitleFontSize2, CellFontSize, SmallFontSize2),
 * and each method overwrites the ones it uses. All text comes from LanguageResources strings split
 * into segments by GlobalState.ExpandTemplateSegments and picked by index. Only the first two
 * methods return early on IsDisabled.
 */
using DallaRa;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Returns without adding anything when IsDisabled is set. BaseOffset is reset and ComputeScale is
        /// run before ScaleHorizontal/ScaleVertical, so the position helpers work on this block's size.
        /// </summary>
        private void AddMuhurtaBlock(double left, double right, double top, double bottom, double width, double height)
        {
            double leftMargin = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            if (IsDisabled)
            {
                return;
            }
            BaseOffset = 0;
            ComputeScale(width, height);
            // Fonts use the smaller of the two scale factors, so text grows no faster than the
            // tighter page axis allows. For example, ScaleX 1.2 and ScaleY 0.9 give scale 0.9.
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            // The sum is truncated by the int cast. For example, TitleBaseSize 14, Padding 2 and
            // scale 0.9 give 16 * 0.9 = 14.4, which becomes 14.
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            // Chart types 0 and 11 keep the full title size for the date. Any other chart type
            // takes 4 off the base first, so with the same numbers as above it gets (14 - 4 + 2) *
            // 0.9 = 10.8, which becomes 10.
            if (ChartType == 0)
            {
                CellFontSize = (int)((TitleBaseSize + Padding) * scale);
            }
            else if (ChartType == 11)
            {
                CellFontSize = (int)((TitleBaseSize + Padding) * scale);
            }
            else
            {
                CellFontSize = (int)((TitleBaseSize - 4 + Padding) * scale);
            }

            double leftPos = ScaleHorizontal(leftMargin);
            double topPos = ScaleVertical(top);
            // The outer panel carries the block's page size and position. The Uniform Viewbox
            // inside it scales the inner panel to fit while keeping its aspect ratio, so the
            // header is shrunk or enlarged as a whole rather than reflowed.
            StackPanel outerPanel = new StackPanel();
            outerPanel.Width = width * WidthScale;
            outerPanel.Height = height * HeightScale;
            // Only left and top go through the scale helpers. Right and bottom are put into the
            // margin exactly as passed and are not scaled.
            outerPanel.Margin = new Thickness(leftPos, topPos, rightMargin, bottomMargin);
            Viewbox viewbox = new Viewbox();
            viewbox.Stretch = Stretch.Uniform;
            TextBlock headerText;
            StackPanel innerPanel = new StackPanel();
            innerPanel.Width = width * WidthScale;
            innerPanel.Height = height * HeightScale;
            innerPanel.HorizontalAlignment = HorizontalAlignment.Center;
            headerText = new TextBlock();
            headerText.FontWeight = GetFontWeight(Fonts.TextStyle06);
            headerText.FontStyle = GetFontStyle(Fonts.TextStyle06);
            headerText.HorizontalAlignment = HorizontalAlignment.Center;
            Run headerRun = new Run();
            headerRun.FontFamily = Fonts.TextFamily06;
            // Segment 4 of the expanded PrnMuhurtaHeader is used. The expanded array needs at
            // least five segments, or the indexing throws IndexOutOfRangeException.
            headerRun.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaHeader"), ref LanguageResources)[4];
            headerRun.FontSize = TitleFontSize2;
            headerRun.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            headerText.Inlines.Add(headerRun);
            // The second run reuses the variable for a new Run with TextFamily25 and CellFontSize.
            // The date part can therefore differ in face and size from the title part on the same
            // line.
            headerRun = new Run();
            headerRun.FontFamily = Fonts.TextFamily25;
            // SelectedDateIndex selects the date row. It must be a valid row index of dateTable, and column 0
            // is printed as-is after the separator.
            headerRun.Text = " : " + dateTable.Rows[SelectedDateIndex][0];
            headerRun.FontSize = CellFontSize;
            headerRun.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            headerText.Inlines.Add(headerRun);
            innerPanel.Children.Add(headerText);
            viewbox.Child = innerPanel;
            outerPanel.Children.Add(viewbox);
            // Each call appends a new panel to Page, and this method does not remove earlier ones,
            // so repeated calls stack duplicate headers.
            Page.Children.Add(outerPanel);
        }

        /// <summary>
        /// Lays out grade labels with their descriptions. Row 0 holds grades 0 to 3 in column pairs
        /// 0-1, 2-3, 4-5 and 6-7. Row 1 holds grades 4 and 5 in pairs 2-3 and 4-5, which places
        /// them under the middle pairs of the first row. Returns without adding anything when
        /// IsDisabled is set.
        /// </summary>
        private void AddGradeGrid(double left, double right, double top, double bottom, double width, double height)
        {
            double leftMargin = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            if (IsDisabled)
            {
                return;
            }
            BaseOffset = 0;
            ComputeScale(width, height);
            double leftPos = ScaleHorizontal(leftMargin);
            double topPos = ScaleVertical(top);
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            // SmallFontSize2 sizes the description cells, and CellFontSize sizes the grade cells.
            // For chart types other than 0 and 11, the grade cells take 3 off the base, whereas
            // the header block takes 4.
            SmallFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            if (ChartType == 0)
            {
                CellFontSize = (int)((TitleBaseSize + Padding) * scale);
            }
            else if (ChartType == 11)
            {
                CellFontSize = (int)((TitleBaseSize + Padding) * scale);
            }
            else
            {
                CellFontSize = (int)((TitleBaseSize - 3 + Padding) * scale);
            }

            Grid gradeGrid = new Grid();
            gradeGrid.Width = width * WidthScale;
            gradeGrid.Height = height * HeightScale;
            ColumnDefinition columnDef = new ColumnDefinition();
            // Columns alternate a narrow grade cell and a wide meaning cell at a 20:80 ratio,
            // giving four grade/meaning pairs per row, all scaled by ScaleX.
            columnDef.Width = new GridLength(double.Parse(20.ToString()) * ScaleX);
            gradeGrid.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(double.Parse(80.ToString()) * ScaleX);
            gradeGrid.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(double.Parse(20.ToString()) * ScaleX);
            gradeGrid.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(double.Parse(80.ToString()) * ScaleX);
            gradeGrid.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(double.Parse(20.ToString()) * ScaleX);
            gradeGrid.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(double.Parse(80.ToString()) * ScaleX);
            gradeGrid.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(double.Parse(20.ToString()) * ScaleX);
            gradeGrid.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(double.Parse(80.ToString()) * ScaleX);
            gradeGrid.ColumnDefinitions.Add(columnDef);
            // rowIndex starts at -1 and is incremented right after each RowDefinitions.Add. It
            // therefore always equals the index of the row just added: 0 for the first row, 1 for
            // the second.
            int rowIndex = -1;
            gradeGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            // The one-cell allpan grid takes the block's margin and page size. viwhd sits in its
            // only cell, left-aligned, and scales the grade grid uniformly to fit that area.
            Grid allpan = new Grid();
            allpan.RowDefinitions.Add(new RowDefinition());
            allpan.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viwhd = new Viewbox();
            allpan.Margin = new Thickness(leftPos, topPos, rightMargin, bottomMargin);
            allpan.Width = width * WidthScale;
            allpan.Height = height * HeightScale;
            allpan.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viwhd, 0);
            Grid.SetColumn(viwhd, 0);
            viwhd.HorizontalAlignment = HorizontalAlignment.Left;
            viwhd.Stretch = Stretch.Uniform;
            // Both arrays are read at indices 0 to 5, so each expanded string must yield at least
            // six segments, or an IndexOutOfRangeException is thrown. The grades and descriptions
            // are matched by position.
            string[] mgrade = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuGrade"), ref LanguageResources);
            string[] mgradeD = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuGradeDetailStr"), ref LanguageResources);
            TextBlock tb = new TextBlock();
            tb.FontSize = CellFontSize;
            tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            tb.FontFamily = Fonts.TextFamily25;
            tb.FontWeight = GetFontWeight(Fonts.TextStyle06);
            tb.FontStyle = GetFontStyle(Fonts.TextStyle06);
            Grid.SetRow(tb, rowIndex);
            Grid.SetColumn(tb, 0);
            tb.HorizontalAlignment = HorizontalAlignment.Center;
            // The grade cell ends with " - " and is centred, while its description in the next
            // column is left-aligned. This makes each pair read as one "grade - description"
            // entry.
            tb.Text = mgrade[0] + " - ";
            gradeGrid.Children.Add(tb);
            tb = new TextBlock();
            tb.FontSize = SmallFontSize2;
            tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            tb.FontFamily = Fonts.TextFamily06;
            tb.FontWeight = GetFontWeight(Fonts.TextStyle06);
            tb.FontStyle = GetFontStyle(Fonts.TextStyle06);
            Grid.SetRow(tb, rowIndex);
            Grid.SetColumn(tb, 1);
            tb.HorizontalAlignment = HorizontalAlignment.Left;
            tb.Text = mgradeD[0];
            gradeGrid.Children.Add(tb);
            tb = new TextBlock();
            tb.FontSize = CellFontSize;
            tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            tb.FontFamily = Fonts.TextFamily25;
            tb.FontWeight = GetFontWeight(Fonts.TextStyle06);
            tb.FontStyle = GetFontStyle(Fonts.TextStyle06);
            Grid.SetRow(tb, rowIndex);
            Grid.SetColumn(tb, 2);
            tb.HorizontalAlignment = HorizontalAlignment.Center;
            tb.Text = mgrade[1] + " - ";
            gradeGrid.Children.Add(tb);
            tb = new TextBlock();
            tb.FontSize = SmallFontSize2;
            tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            tb.FontFamily = Fonts.TextFamily06;
            tb.FontWeight = GetFontWeight(Fonts.TextStyle06);
            tb.FontStyle = GetFontStyle(Fonts.TextStyle06);
            Grid.SetRow(tb, rowIndex);
            Grid.SetColumn(tb, 3);
            tb.HorizontalAlignment = HorizontalAlignment.Left;
            tb.Text = mgradeD[1];
            gradeGrid.Children.Add(tb);
            tb = new TextBlock();
            tb.FontSize = CellFontSize;
            tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            tb.FontFamily = Fonts.TextFamily25;
            tb.FontWeight = GetFontWeight(Fonts.TextStyle06);
            tb.FontStyle = GetFontStyle(Fonts.TextStyle06);
            Grid.SetRow(tb, rowIndex);
            Grid.SetColumn(tb, 4);
            tb.HorizontalAlignment = HorizontalAlignment.Center;
            tb.Text = mgrade[2] + " - ";
            gradeGrid.Children.Add(tb);
            tb = new TextBlock();
            tb.FontSize = SmallFontSize2;
            tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            tb.FontFamily = Fonts.TextFamily06;
            tb.FontWeight = GetFontWeight(Fonts.TextStyle06);
            tb.FontStyle = GetFontStyle(Fonts.TextStyle06);
            Grid.SetRow(tb, rowIndex);
            Grid.SetColumn(tb, 5);
            tb.HorizontalAlignment = HorizontalAlignment.Left;
            tb.Text = mgradeD[2];
            gradeGrid.Children.Add(tb);
            tb = new TextBlock();
            tb.FontSize = CellFontSize;
            tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            tb.FontFamily = Fonts.TextFamily25;
            tb.FontWeight = GetFontWeight(Fonts.TextStyle06);
            tb.FontStyle = GetFontStyle(Fonts.TextStyle06);
            Grid.SetRow(tb, rowIndex);
            Grid.SetColumn(tb, 6);
            tb.HorizontalAlignment = HorizontalAlignment.Center;
            tb.Text = mgrade[3] + " - ";
            gradeGrid.Children.Add(tb);
            tb = new TextBlock();
            tb.FontSize = SmallFontSize2;
            tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            tb.FontFamily = Fonts.TextFamily06;
            tb.FontWeight = GetFontWeight(Fonts.TextStyle06);
            tb.FontStyle = GetFontStyle(Fonts.TextStyle06);
            Grid.SetRow(tb, rowIndex);
            Grid.SetColumn(tb, 7);
            tb.HorizontalAlignment = HorizontalAlignment.Left;
            tb.Text = mgradeD[3];
            gradeGrid.Children.Add(tb);
            // In the second row, columns 0, 1, 6 and 7 stay empty.
            gradeGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            tb = new TextBlock();
            tb.FontSize = CellFontSize;
            tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            tb.FontFamily = Fonts.TextFamily25;
            tb.FontWeight = GetFontWeight(Fonts.TextStyle06);
            tb.FontStyle = GetFontStyle(Fonts.TextStyle06);
            Grid.SetRow(tb, rowIndex);
            Grid.SetColumn(tb, 2);
            tb.HorizontalAlignment = HorizontalAlignment.Center;
            tb.Text = mgrade[4] + " - ";
            gradeGrid.Children.Add(tb);
            tb = new TextBlock();
            tb.FontSize = SmallFontSize2;
            tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            tb.FontFamily = Fonts.TextFamily06;
            tb.FontWeight = GetFontWeight(Fonts.TextStyle06);
            tb.FontStyle = GetFontStyle(Fonts.TextStyle06);
            Grid.SetRow(tb, rowIndex);
            Grid.SetColumn(tb, 3);
            tb.HorizontalAlignment = HorizontalAlignment.Left;
            tb.Text = mgradeD[4];
            gradeGrid.Children.Add(tb);
            tb = new TextBlock();
            tb.FontSize = CellFontSize;
            tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            tb.FontFamily = Fonts.TextFamily25;
            tb.FontWeight = GetFontWeight(Fonts.TextStyle06);
            tb.FontStyle = GetFontStyle(Fonts.TextStyle06);
            Grid.SetRow(tb, rowIndex);
            Grid.SetColumn(tb, 4);
            tb.HorizontalAlignment = HorizontalAlignment.Center;
            tb.Text = mgrade[5] + " - ";
            gradeGrid.Children.Add(tb);
            tb = new TextBlock();
            tb.FontSize = SmallFontSize2;
            tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            tb.FontFamily = Fonts.TextFamily06;
            tb.FontWeight = GetFontWeight(Fonts.TextStyle06);
            tb.FontStyle = GetFontStyle(Fonts.TextStyle06);
            Grid.SetRow(tb, rowIndex);
            Grid.SetColumn(tb, 5);
            tb.HorizontalAlignment = HorizontalAlignment.Left;
            tb.Text = mgradeD[5];
            gradeGrid.Children.Add(tb);
            viwhd.Child = gradeGrid;
            allpan.Children.Add(viwhd);
            // As with the header, each call adds another grid to Page.
            Page.Children.Add(allpan);
        }

        /// <summary>
        /// Places a read-only, justified text box holding segment 0 of PrnMuNote at the top-left of
        /// the block, with all margins zero. The box's height comes from FitTextLines, which is
        /// given one chance to refit into a smaller height.
        /// </summary>
        private void AddNoteBlock(double width, double height)
        {
            double leftMargin = 0;
            double topMargin = 0;
            double rightMargin = 0;
            double bottomMargin = 0;
            BaseOffset = 0;
            ComputeScale(width, height);
            string predictiontext;
            // These are the page positions for a zero left and top edge, taken after ComputeScale.
            // They are used only in the panel's margin.
            double scale1 = ScaleHorizontal(leftMargin);
            double scale2 = ScaleVertical(topMargin);
            // The note text is written into the shared GlobalFunction.gPredictionText field,
            // replacing any earlier value. This method then passes it from there to FitTextLines.
            GlobalFunction.gPredictionText = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuNote"), ref LanguageResources)[0];
            StackPanel mainpan1 = new StackPanel();
            mainpan1.Margin = new Thickness(scale1, scale2, rightMargin, bottomMargin);
            mainpan1.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            TextBox mytxt;
            StackPanel mainpan;
            // The note's available height is scaled by ScaleY alone, while ScaleMaster below takes
            // the smaller of ScaleX and ScaleY for the font.
            double FinalTranceHeight = height * ScaleY;
            double ScaleMaster = ScaleX;
            if (ScaleX > ScaleY)
            {
                ScaleMaster = ScaleY;
            }

            mainpan1.Width = width * WidthScale;
            mainpan1.Height = height * HeightScale;
            // The clamp is not symmetric. Results below 10 become 8, so 9 drops to 8 rather than
            // rising to 10, while results above 26 are capped at 26. For example, (10 + 2) * 0.8 =
            // 9.6, which truncates to 9 and becomes 8, and (10 + 2) * 2.5 = 30 becomes 26.
            SmallFontSize2 = (int)((BaseSize + Padding) * ScaleMaster);
            if (SmallFontSize2 < 10)
            {
                SmallFontSize2 = 8;
            }
            else if (SmallFontSize2 > 26)
            {
                SmallFontSize2 = 26;
            }

            // Heightprediction is ScaleY pulled back into the range 0.6 to 2, but values outside
            // that range land inside it rather than on its edge. ScaleY 2.1 gives 1.8, ScaleY 0.5
            // gives 0.8, and ScaleY 1.3 is kept.
            double Heightprediction = ScaleY;
            if (Heightprediction > 2)
            {
                Heightprediction = 1.8;
            }
            else if (Heightprediction < 0.6)
            {
                Heightprediction = 0.8;
            }

            // fgf counts height reductions, which limits the loop to at most two FitTextLines
            // calls.
            int fgf = 0;
            double hgt = 0;
            PredictionFont = Fonts.TextFamily11;
            while (true)
            {
                // FitTextLines gets the scaled width, the available height, the note text and the
                // height factor. It returns the height the box will use and outputs, as
                // predictiontext, the text that is actually shown.
                hgt = FitTextLines((width) * ScaleX, FinalTranceHeight, GlobalFunction.gPredictionText, Heightprediction, out predictiontext);
                // The fit is retried when the room left below the text is under 20 *
                // Heightprediction or when the text is taller than the space. For example, with
                // 500 available, factor 1 and a result of 490, the slack of 10 is below 20, so the
                // method refits into 460.
                if (((FinalTranceHeight - hgt) < 20 * Heightprediction) | hgt > FinalTranceHeight)
                {
                    // The first failure shrinks the height by 40 * Heightprediction and loops
                    // again. A second failure ends the loop with the second result as it is, even
                    // if it is still taller than the space.
                    if (fgf == 0)
                    {
                        FinalTranceHeight = FinalTranceHeight - (40 * Heightprediction);
                        fgf = fgf + 1;
                    }
                    else
                    {
                        break;
                    }
                }
                else
                {
                    break;
                }
            }

            mainpan = new StackPanel();
            mainpan.HorizontalAlignment = HorizontalAlignment.Center;
            mytxt = new TextBox();
            mytxt.IsReadOnly = true;
            // The box takes the height from the last FitTextLines call and the width of the outer
            // panel, not the scaled width used for fitting.
            mytxt.Height = hgt;
            mytxt.Width = mainpan1.Width;
            mytxt.TextWrapping = TextWrapping.Wrap;
            mytxt.FontSize = SmallFontSize2;
            mytxt.FontFamily = PredictionFont;
            mytxt.HorizontalAlignment = HorizontalAlignment.Center;
            mytxt.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            mytxt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
            mytxt.Text = predictiontext;
            mytxt.TextAlignment = TextAlignment.Justify;
            // With vertical scrolling disabled, any text taller than hgt cannot be scrolled into
            // view in the box.
            mytxt.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
            mytxt.BorderBrush = Brushes.White;
            mainpan.Children.Add(mytxt);
            mainpan1.Children.Add(mainpan);
            Page.Children.Add(mainpan1);
        }
    }
}
