/*
 * Builds the Sade Sati cycle table for a printed page as a WPF three-column Grid and adds it to
 * Page. Four sections are filled in order, each from a fresh Remedies calculation, as title, label
 * and value TextBlocks. Font sizes and column widths follow the scale derived from the passed
 * width and height. The table is optionally ruled and wrapped in a rounded Border, then stretched
 * by a Viewbox inside a margin grid. The running counter rowIndex decides every row position, and
 * the fixed row numbers in the ruling calls at the end depend on that order.
 */
using System;
using DallaRa;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Data;
using System.Resources;
using Microsoft.Win32;
using System.Printing;

namespace Horoscope
{
    #region Printing

    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Skips everything when ActiveSet.BCFlag is set. Otherwise the method overwrites
        /// BaseOffset, the five font size fields, Latitudes and HeaderTexts, then appends one new
        /// grid to Page. The width and height feed ComputeScale and, multiplied by WidthScale and
        /// HeightScale, also size both the table and the outer grid.
        /// </summary>
        private void BuildSadeSatiGrid(double left, double right, double top, double bottom, double width, double height)
        {
            // Returning here leaves the font size fields, Latitudes and HeaderTexts holding
            // whatever an earlier call set.
            if (DallaRa.GlobalFunction.ActiveSet.BCFlag) { return; }

            double leftInput = left;
            double rightMargin = right;
            double bottomMargin = bottom;

            BaseOffset = 0;
            // ComputeScale runs before ScaleHorizontal and ScaleVertical so that the margins below use this call's width and
            // height. BaseOffset is reset first.
            ComputeScale(width, height);
            double leftMargin = ScaleHorizontal(leftInput);
            double topMargin = ScaleVertical(top);
            // The font scale is the smaller of ScaleX and ScaleY. Column widths below use ScaleX alone.
            double scale = ScaleX;
            // Example: ScaleX 1.2 and ScaleY 0.9 give scale 0.9 for the fonts, while the column
            // widths below still use 1.2.
            if (ScaleX > ScaleY) { scale = ScaleY; }

            System.Windows.Controls.Grid table = new System.Windows.Controls.Grid();
            // titles is read at indexes 0 to 5: 0 to 2 title sections 0 to 2, and 3 to 5 head the
            // section 3 columns. Latitudes is read only at index 3, so it needs at least four
            // segments. HeaderTexts is indexed by the calculator's label indexes.
            string[] titles = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tSadesati"), ref LanguageResources);
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("SadeSatiOptNm"), ref LanguageResources);
            HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lSadesati"), ref LanguageResources);

            // The int cast truncates, so a scaled size of 9.8 becomes 9 and falls into the lower
            // clamp below.
            SmallFontSize2 = (int)((BaseSize + Padding) * (scale));
            HeaderFontSize = (int)((HeaderFontBase + Padding) * (scale));
            LabelFontSize = (int)((LabelBaseSize + Padding) * (scale));
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * (scale));
            CellFontSize = (int)((ValueBaseSize + Padding) * (scale));
            // Only SmallFontSize2 decides the clamping. Below 10 or above 26, all five sizes are
            // replaced with fixed values even if they were computed in range. Inside 10 to 26, the
            // other four keep their computed values even when those lie outside that range. The
            // value cell font is set 2 points smaller unless ChartType is 0 or 11.
            if (SmallFontSize2 < 10)
            {
                SmallFontSize2 = 10;
                HeaderFontSize = 10;
                LabelFontSize = 10;
                TitleFontSize2 = 12;
                if (ChartType != 0 && ChartType != 11) { CellFontSize = 8; } else { CellFontSize = 10; }
            }
            else if (SmallFontSize2 > 26)
            {
                SmallFontSize2 = 26;
                HeaderFontSize = 26;
                LabelFontSize = 26;
                TitleFontSize2 = 30;
                if (ChartType != 0 && ChartType != 11) { CellFontSize = 24; } else { CellFontSize = 26; }
            }
            double clampedScale = ScaleY;
            if (clampedScale > 2) { clampedScale = 1.8; } else if (clampedScale < 0.6) { clampedScale = 0.8; }
            // The rows added below use default star sizing, so they share this height equally.
            // With the 29 rows built here, each row gets one twenty-ninth of it.
            table.Width = (width) * WidthScale;
            table.Height = (height) * HeightScale;
            System.Windows.Controls.ColumnDefinition column = new System.Windows.Controls.ColumnDefinition();
            // The fixed widths total 390 times ScaleX, so ScaleX 1 gives 180, 50 and 160. The
            // value cells of sections 0 to 2 span the last two columns, 210 wide together.
            column.Width = new GridLength(180 * ScaleX); table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new GridLength(50 * ScaleX);  table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new GridLength(160 * ScaleX); table.ColumnDefinitions.Add(column);
            System.Windows.Controls.TextBlock text;
            // Starts at -1 so the first increment yields row 0. After each step it holds the index
            // of the last row added.
            int rowIndex = -1;

            System.Windows.Controls.Grid outerGrid = new System.Windows.Controls.Grid();
            outerGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            outerGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
            // Fill scales the table to the outer grid's size in each direction independently, so
            // its aspect ratio can change.
            viewbox.Stretch = System.Windows.Media.Stretch.Fill;

            // Left and top go through ScaleHorizontal and ScaleVertical, but right and bottom are used exactly as
            // passed in.
            outerGrid.Margin = new System.Windows.Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
            outerGrid.Width = (width) * WidthScale;
            outerGrid.Height = (height) * HeightScale;
            outerGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            System.Windows.Controls.Grid.SetRow(viewbox, 0);
            System.Windows.Controls.Grid.SetColumn(viewbox, 0);

            System.Windows.Controls.StackPanel trims = new System.Windows.Controls.StackPanel();

            string[] firstValues = null;
            byte[] labelIndexes = null;
            string[] secondValues = null;

            Remedies remedies = new Remedies();

            // Each pass first calls CallPrintSadesatiCalc, which replaces the three ref arrays for
            // that section, and then CallFillSadeSati. The arrays start null, so every call must
            // supply at least five entries before the row loops read indexes 0 to 4.
            for (byte section = 0; section < 4; section++)
            {
                remedies.CallPrintSadesatiCalc(section, ref labelIndexes, ref firstValues, ref secondValues);
                remedies.CallFillSadeSati();

                // For section 3, the title comes from Latitudes rather than titles. It is added
                // before the else-if branch below, so it takes rows 21 and 22 and the column
                // header lands on row 23.
                if (section == 3) // Rows
                {
                    table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                    rowIndex += 1;
                    table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                    rowIndex += 1;

                    text = new System.Windows.Controls.TextBlock();
                    text.FontSize = TitleFontSize2;
                    text.FontFamily = Fonts.TextFamily06;
                    text.FontWeight = GetFontWeight(Fonts.TextStyle06);
                    text.FontStyle = GetFontStyle(Fonts.TextStyle06);
                    // Row rowIndex - 1 with a row span of 2 places the title across both rows just
                    // added. For section 0 that is rows 0 and 1.
                    System.Windows.Controls.Grid.SetRow(text, rowIndex - 1);
                    System.Windows.Controls.Grid.SetColumn(text, 0);
                    System.Windows.Controls.Grid.SetColumnSpan(text, 3);
                    System.Windows.Controls.Grid.SetRowSpan(text, 2);
                    text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    text.Text = Latitudes[section];
                    table.Children.Add(text);

                }

                if (section < 3) // Rows
                {
                    table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                    rowIndex += 1;
                    table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                    rowIndex += 1;

                    text = new System.Windows.Controls.TextBlock();
                    text.FontSize = TitleFontSize2;
                    text.FontFamily = Fonts.TextFamily06;
                    text.FontWeight = GetFontWeight(Fonts.TextStyle06);
                    text.FontStyle = GetFontStyle(Fonts.TextStyle06);
                    System.Windows.Controls.Grid.SetRow(text, rowIndex - 1);
                    System.Windows.Controls.Grid.SetColumn(text, 0);
                    System.Windows.Controls.Grid.SetColumnSpan(text, 3);
                    System.Windows.Controls.Grid.SetRowSpan(text, 2);
                    text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    text.Text = titles[section];
                    table.Children.Add(text);

                    // Five data rows per section, so sections 0, 1 and 2 fill rows 2 to 6, 9 to 13
                    // and 16 to 20.
                    for (int row = 0; row < 5; row++)
                    {
                        // Rows
                        table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                        rowIndex += 1;
                        text = new System.Windows.Controls.TextBlock();
                        text.FontSize = LabelFontSize;
                        text.FontFamily = Fonts.TextFamily03; ;
                        text.FontWeight = GetFontWeight(Fonts.TextStyle03);
                        text.FontStyle = GetFontStyle(Fonts.TextStyle03);
                        System.Windows.Controls.Grid.SetRow(text, rowIndex);
                        System.Windows.Controls.Grid.SetColumn(text, 0);
                        text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                        // labelIndexes holds byte indexes into HeaderTexts, so each must be below
                        // that array's length.
                        text.Text = HeaderTexts[labelIndexes[row]];
                        table.Children.Add(text);
                        text = new System.Windows.Controls.TextBlock();
                        text.FontSize = CellFontSize;
                        text.FontFamily = Fonts.TextFamily25;
                        text.FontWeight = GetFontWeight(Fonts.TextStyle05);
                        text.FontStyle = GetFontStyle(Fonts.TextStyle05);
                        System.Windows.Controls.Grid.SetRow(text, rowIndex);
                        System.Windows.Controls.Grid.SetColumn(text, 1);
                        System.Windows.Controls.Grid.SetColumnSpan(text, 2);
                        text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                        // The value spans columns 1 and 2 and joins the pair with a hyphen, so "A"
                        // and "B" show as "A-B".
                        text.Text = firstValues[row] + "-" + secondValues[row];

                        table.Children.Add(text);
                    }
                } // End of section < 3
                else if (section == 3) // Rows
                {
                    // Header row 23: column 0 shows titles[3], column 1 titles[4], and column 2
                    // titles[5] inset by BorderPadLeft.
                    table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                    rowIndex += 1;
                    text = new System.Windows.Controls.TextBlock();
                    text.FontSize = HeaderFontSize;
                    text.FontFamily = Fonts.TextFamily08;
                    text.FontWeight = GetFontWeight(Fonts.TextStyle08);
                    text.FontStyle = GetFontStyle(Fonts.TextStyle08);
                    System.Windows.Controls.Grid.SetRow(text, rowIndex);
                    System.Windows.Controls.Grid.SetColumn(text, 0);
                    text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    text.Text = titles[section];
                    table.Children.Add(text);

                    text = new System.Windows.Controls.TextBlock();
                    text.FontSize = HeaderFontSize;
                    text.FontFamily = Fonts.TextFamily08;
                    text.FontWeight = GetFontWeight(Fonts.TextStyle08);
                    text.FontStyle = GetFontStyle(Fonts.TextStyle08);
                    System.Windows.Controls.Grid.SetRow(text, rowIndex);
                    System.Windows.Controls.Grid.SetColumn(text, 1);
                    text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    text.Text = titles[4];
                    table.Children.Add(text);

                    text = new System.Windows.Controls.TextBlock();
                    text.FontSize = HeaderFontSize;
                    text.FontFamily = Fonts.TextFamily08;
                    text.FontWeight = GetFontWeight(Fonts.TextStyle08);
                    text.FontStyle = GetFontStyle(Fonts.TextStyle08);
                    System.Windows.Controls.Grid.SetRow(text, rowIndex);
                    System.Windows.Controls.Grid.SetColumn(text, 2);
                    text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    text.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
                    text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    text.Text = titles[5];
                    table.Children.Add(text);

                    // These five rows are rows 24 to 28, the last rows of the table, leaving
                    // rowIndex at 28.
                    for (int row = 0; row < 5; row++)
                    {
                        // Rows
                        table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                        rowIndex += 1;
                        text = new System.Windows.Controls.TextBlock();
                        text.FontSize = LabelFontSize;
                        text.FontFamily = Fonts.TextFamily03; ;
                        text.FontWeight = GetFontWeight(Fonts.TextStyle03);
                        text.FontStyle = GetFontStyle(Fonts.TextStyle03);
                        System.Windows.Controls.Grid.SetRow(text, rowIndex);
                        System.Windows.Controls.Grid.SetColumn(text, 0);
                        text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                        text.Text = HeaderTexts[labelIndexes[row]];
                        table.Children.Add(text);
                        text = new System.Windows.Controls.TextBlock();
                        text.FontSize = SmallFontSize2;
                        text.FontFamily = Fonts.TextFamily05;
                        text.FontWeight = GetFontWeight(Fonts.TextStyle05);
                        text.FontStyle = GetFontStyle(Fonts.TextStyle05);
                        System.Windows.Controls.Grid.SetRow(text, rowIndex);
                        System.Windows.Controls.Grid.SetColumn(text, 1);
                        text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                        // For section 3, firstValues and secondValues are numeric strings used as
                        // indexes into SadesatiResultNames and SadesatiAreaNames. A non-numeric string throws FormatException,
                        // and a null string converts to 0.
                        text.Text = SadesatiResultNames[System.Convert.ToInt32(firstValues[row])];
                        table.Children.Add(text);
                        text = new System.Windows.Controls.TextBlock();
                        text.FontSize = SmallFontSize2;
                        text.FontFamily = Fonts.TextFamily05;
                        text.FontWeight = GetFontWeight(Fonts.TextStyle05);
                        text.FontStyle = GetFontStyle(Fonts.TextStyle05);
                        System.Windows.Controls.Grid.SetRow(text, rowIndex);
                        System.Windows.Controls.Grid.SetColumn(text, 2);
                        text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        // Uses the same BorderPadLeft left inset as the column 2 header, so the values line
                        // up under it.
                        text.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
                        text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                        text.Text = SadesatiAreaNames[System.Convert.ToInt32(secondValues[row])];
                        table.Children.Add(text);
                    }


                }
            }

            // Ruling only happens when BordersEnabled is set. The row numbers below are fixed, so they match
            // only the 29-row layout built above.
            if (BordersEnabled)
            {
                // Thickness 1 on all sides, with the corner radius taken from BorderRadius.
                System.Windows.Controls.Border border = new System.Windows.Controls.Border();
                border.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
                border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.CornerRadius = new System.Windows.CornerRadius(BorderRadius);

                int ruleOffset = 2;
                // Called with 23, the section 3 header row, and rowIndex + 1, which is 29 once the
                // layout above is complete.
                AddVerticalRules(ref table, 23, rowIndex + 1, ruleOffset);
                // The list names the last row of each title block (1, 8, 15, 22), the last data
                // row of sections 0 to 2 (6, 13, 20), and header row 23.
                AddRowRules(ref table, new int[] { 1, 6, 8, 13, 15, 20, 22, 23 }, ruleOffset + 1, 8);
                // Each range and center rule pair starts at the first data row of a section: 2, 9
                // and 16. The range ends are that section's last data row: 6, 13 and 20.
                AddRangeRowRules(ref table, 2, ruleOffset + 1, 6);
                AddCenterVerticalRule(ref table, 2, 1, 5);

                AddRangeRowRules(ref table, 9, ruleOffset + 1, 13);
                AddCenterVerticalRule(ref table, 9, 1, 5);

                AddRangeRowRules(ref table, 16, ruleOffset + 1, 20);
                AddCenterVerticalRule(ref table, 16, 1, 5);

                // Covers the section 3 data rows, 24 to rowIndex, which is 28 here.
                AddRangeRowRules(ref table, 24, ruleOffset + 1, rowIndex);

                // The border wraps the table, so the corner radius BorderRadius is scaled along with the
                // table by the Viewbox.
                border.Child = table;
                viewbox.Child = border;
            }
            else { viewbox.Child = table; }
            // The single viewbox fills the outer grid's only row and column.
            outerGrid.Children.Add(viewbox);
            // Nothing is removed from Page first, so each call that gets past the BCFlag check
            // adds another table.
            Page.Children.Add(outerGrid);
        }
    }
    #endregion Printing
}
