/*
 * Builds one printable page: a header line with birth details, ayanamsa and an ascendant-sign
 * reading, above a 13-column table that compares each house's strength at birth with its strength
 * on ten successive days. The natal part fills five table rows: house numbers, the signs counted
 * from the natal sign, the natal strengths and their ranks. Each day then adds three rows: the
 * date and time of a computed Sun transit with the house strengths recalculated at that moment,
 * the natal-plus-transit totals, and the ranks of those totals. The strength numbers come from the
 * shared GlobalFunction.ActiveSet, which the day loop swaps out several times per day. When the
 * method returns, ActiveSet therefore holds the last day's transit set rather than the set that
 * was active on entry.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DallaRa;
namespace Horoscope {
    public sealed partial class LeoPrinting : UserControl, System.Windows.Markup.IComponentConnector {
        /// <summary>
        /// Right and bottom reach the panel margin unscaled, while left and top pass through
        /// ScaleHorizontal and ScaleVertical. The scale helpers are read only after
        /// SetPageScale(width, height) has run, so that call must stay first.
        /// </summary>
        private void BuildHoroscopePanel(double left, double right, double top, double bottom, double width, double height) {
            double leftEdge = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            BaseOffset = 0;
            SetPageScale(width, height);
            double leftMargin = ScaleHorizontal(leftEdge);
            double topMargin = ScaleVertical(top);
            double fontScale = ScaleX;
            // Only font sizes are capped at ScaleY. Column widths below still use the
            // uncapped ScaleX, so on large pages the columns grow while the text stops
            // growing.
            if (ScaleX > ScaleY) {
                fontScale = ScaleY;
            }

            // Each size is truncated to int after scaling. For example, (10 + 2) * 0.95 = 11.4
            // gives 11, so small changes in page scale move font sizes in whole steps.
            SmallFontSize2 = (int)((BaseSize + Padding) * fontScale);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * fontScale);
            LabelFontSize = (int)((LabelBaseSize + Padding) * fontScale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * fontScale);
            CellFontSize = (int)((ValueBaseSize + Padding) * fontScale);
            System.Windows.Controls.Grid table = new System.Windows.Controls.Grid();
            // The table is sized from WidthScale and HeightScale, while its columns below use
            // ScaleX. The two sets of factors are independent of each other.
            table.Width = (double)width * (double)WidthScale;
            table.Height = (double)height * (double)HeightScale;
            System.Windows.Controls.ColumnDefinition column = new System.Windows.Controls.ColumnDefinition();
            // Column 0 holds the row labels and is wider than the others. Columns 1 to 12 hold one
            // value per house. Every rule Border later spans 13 columns, so that span must follow
            // any change to this count.
            column.Width = new System.Windows.GridLength(112 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength(44 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength(44 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength(44 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength(44 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength(44 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength(44 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength(44 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength(44 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength(44 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength(44 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength(44 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new System.Windows.GridLength(44 * ScaleX);
            table.ColumnDefinitions.Add(column);
            // One CalculationHelpers instance is reused for every degree and time string on the
            // page. FloorRemainderFloat is reached through the type instead.
            CalculationHelpers formatter = new CalculationHelpers();
            System.Windows.Controls.TextBlock cell;
            System.Windows.Controls.StackPanel headerStack = new System.Windows.Controls.StackPanel();
            // Starts at -1 because every new RowDefinition is followed by row++. After each
            // increment, row is the index of the row just added, and cells are placed into that
            // row.
            int row = -1;
            System.Windows.Controls.Grid panel = new Grid();
            RowDefinition headerRow = new RowDefinition();
            // The outer panel has a fixed-height header row scaled by HeightScale. Its second row
            // is star-sized and takes whatever height remains for the table.
            headerRow.Height = new System.Windows.GridLength((double)18 * (double)HeightScale);
            panel.RowDefinitions.Add((System.Windows.Controls.RowDefinition)headerRow);
            panel.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            panel.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
            // Margin mixes scaled left and top values with the raw right and bottom arguments.
            panel.Margin = new System.Windows.Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
            panel.Width = (double)width * (double)WidthScale;
            panel.Height = (double)height * (double)HeightScale;
            panel.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)viewbox, 0);
            System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)viewbox, 0);
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Stretch.Fill stretches the header to fill its cell, possibly by different amounts in
            // width and height. The final look therefore depends on the cell size as well as on
            // the font sizes set on each TextBlock.
            viewbox.Stretch = System.Windows.Media.Stretch.Fill;
            // Four localized segments are joined with commas and split again into HeaderTexts.
            // Indices 0 to 3 are correct only while none of the chosen segments itself contains a
            // comma; a comma inside one would shift every later index.
            string valueText = (string.Concat(GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("Date"), ref this.LanguageResources)[0], ",", GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("Time"), ref this.LanguageResources)[0], ",", GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("lRahuKaal"), ref this.LanguageResources)[2], ",", GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChartTypeNm"), ref this.LanguageResources)[1]));
            this.HeaderTexts = valueText.Split(',');
            System.Windows.Controls.StackPanel headerLine = new System.Windows.Controls.StackPanel();
            headerLine.Orientation = System.Windows.Controls.Orientation.Horizontal;
            headerLine.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            // The header line alternates pairs of cells. The label uses LabelFontSize, the heading
            // font and HeadingColor. The value that follows uses CellFontSize, the value font, the
            // HeaderStyle weight and style, and TextColor. Every cell has a 5-unit right margin as
            // spacing.
            cell = new System.Windows.Controls.TextBlock();
            cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.HeadingColor);
            cell.FontSize = (double)this.LabelFontSize;
            cell.FontFamily = this.Fonts.HeadingFont;
            cell.FontWeight = System.Windows.FontWeights.Bold;
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            cell.Text = this.HeaderTexts[0];
            headerLine.Children.Add((System.Windows.UIElement)cell);
            cell = new System.Windows.Controls.TextBlock();
            cell.FontSize = (double)this.CellFontSize;
            cell.FontFamily = this.Fonts.ValueFont;
            cell.FontWeight = this.GetFontWeight(this.Fonts.HeaderStyle);
            cell.FontStyle = this.GetFontStyle(this.Fonts.HeaderStyle);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            cell.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            // Birth date and time come from BirthData, not from ActiveSet, so the header always
            // shows the input birth details.
            cell.Text = this.BirthData.DOB.DateToStr();
            headerLine.Children.Add(cell);
            cell = new System.Windows.Controls.TextBlock();
            cell.FontSize = (double)this.LabelFontSize;
            cell.FontFamily = this.Fonts.HeadingFont;
            cell.FontWeight = System.Windows.FontWeights.Bold;
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.HeadingColor);
            cell.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            cell.Text = this.HeaderTexts[1];
            headerLine.Children.Add(cell);
            cell = new System.Windows.Controls.TextBlock();
            cell.FontSize = (double)this.CellFontSize;
            cell.FontFamily = this.Fonts.ValueFont;
            cell.FontWeight = this.GetFontWeight(this.Fonts.HeaderStyle);
            cell.FontStyle = this.GetFontStyle(this.Fonts.HeaderStyle);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            cell.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            cell.Text = this.BirthData.TOB.TimeToStrFull();
            headerLine.Children.Add(cell);
            cell = new System.Windows.Controls.TextBlock();
            cell.FontSize = (double)this.LabelFontSize;
            cell.FontFamily = this.Fonts.HeadingFont;
            cell.FontWeight = System.Windows.FontWeights.Bold;
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.HeadingColor);
            cell.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            cell.Text = this.HeaderTexts[2];
            headerLine.Children.Add(cell);
            cell = new System.Windows.Controls.TextBlock();
            cell.FontSize = (double)this.CellFontSize;
            cell.FontFamily = this.Fonts.ValueFont;
            cell.FontWeight = this.GetFontWeight(this.Fonts.HeaderStyle);
            cell.FontStyle = this.GetFontStyle(this.Fonts.HeaderStyle);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            cell.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            cell.Text = this.BirthData.City;
            headerLine.Children.Add(cell);
            // This global is assigned just before the Teva calculation. Moving the assignment
            // after that call would change what the call can observe.
            GlobalFunction.gPackageType = 12;
            DallaRa.Teva teva = new DallaRa.Teva();
            // Of the outputs, only positions[0], ayanamsaIndex and ayanamsaValue are read further
            // down this method.
            teva.CallPlanetDegreeCalc(out double[] positions, out byte[] signFlags, out byte[] houseFlags, out byte[] nakshatraFlags, out int[] lordIndexes, out int ayanamsaIndex, out double ayanamsaValue);
            string label = "";
            cell = new System.Windows.Controls.TextBlock();
            cell.FontSize = (double)this.LabelFontSize;
            cell.FontFamily = (this.Fonts).HeadingFont;
            cell.FontWeight = System.Windows.FontWeights.Bold;
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.HeadingColor);
            cell.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            cell.Text = this.HeaderTexts[3];
            headerLine.Children.Add(cell);
            // This cell uses LabelFontSize and the heading font like a label, but takes its weight
            // and style from HeaderStyle like the value cells.
            cell = new System.Windows.Controls.TextBlock();
            cell.FontSize = (double)this.LabelFontSize;
            cell.FontFamily = this.Fonts.HeadingFont;
            cell.FontWeight = this.GetFontWeight(this.Fonts.HeaderStyle);
            cell.FontStyle = this.GetFontStyle(this.Fonts.HeaderStyle);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            cell.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            // Rasi[0] is treated as 1-based: a value of 1 selects SignNames[0], and a value of 12
            // selects SignNames[11].
            cell.Text = this.SignNames[this.BirthData.Rasi[0] - 1];
            headerLine.Children.Add(cell);
            // positions[0] is formatted as hours, minutes and seconds with rounding. The result
            // goes into label and is shown after a ": " prefix.
            formatter.FormatHourMinuteSecondRound(positions[0], out label);
            cell = new System.Windows.Controls.TextBlock();
            cell.FontSize = (double)this.CellFontSize;
            cell.FontFamily = this.Fonts.ValueFont;
            cell.FontWeight = this.GetFontWeight(this.Fonts.HeaderStyle);
            cell.FontStyle = this.GetFontStyle(this.Fonts.HeaderStyle);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            cell.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            cell.Text = ": " + label;
            headerLine.Children.Add(cell); label = "";
            // Indices 0 to 9 use their own name. Any higher index reuses AyanamsaNames[10] with
            // the excess appended as a number. For example, index 12 yields AyanamsaNames[10] +
            // "2", followed by a space and MiscStrings[1].
            if (ayanamsaIndex < 10) {
                label = string.Concat(this.AyanamsaNames[ayanamsaIndex], " ", this.MiscStrings[1]);
            } else {
                label = string.Concat(this.AyanamsaNames[10], ayanamsaIndex - 10, " ", this.MiscStrings[1]);
            } cell = new System.Windows.Controls.TextBlock();
            cell.FontSize = (double)this.LabelFontSize;
            cell.FontFamily = this.Fonts.HeadingFont;
            cell.FontWeight = System.Windows.FontWeights.Bold;
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.HeadingColor);
            cell.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            cell.Text = label;
            headerLine.Children.Add(cell);
            // valueText is reused here. Its earlier comma-joined content has already been split
            // into HeaderTexts, so overwriting it is harmless.
            formatter.FormatSignedHms(ayanamsaValue, out valueText);
            cell = new System.Windows.Controls.TextBlock();
            cell.FontSize = (double)this.CellFontSize;
            cell.FontFamily = this.Fonts.ValueFont;
            cell.FontWeight = this.GetFontWeight(this.Fonts.HeaderStyle);
            cell.FontStyle = this.GetFontStyle(this.Fonts.HeaderStyle);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            cell.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            cell.Text = ": " + valueText;
            headerLine.Children.Add(cell);
            // The finished header is wrapped in headerStack and then in the row-0 viewbox. A fresh
            // viewbox is then created for row 1, which will carry the table or its border.
            headerStack.Children.Add((System.Windows.UIElement)headerLine); viewbox.Child = (System.Windows.UIElement)headerStack; panel.Children.Add((System.Windows.UIElement)viewbox); viewbox = new System.Windows.Controls.Viewbox();
            System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)viewbox, 1);
            System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)viewbox, 0);
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Table row 0 is added and row becomes 0. This is the house-number row.
            viewbox.Stretch = System.Windows.Media.Stretch.Fill;table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); row++;
            cell = new System.Windows.Controls.TextBlock();
            cell.FontSize = (double)this.LabelFontSize;
            cell.FontFamily = this.Fonts.HeadingFont;
            cell.FontWeight = this.GetFontWeight(this.Fonts.TableStyle);
            cell.FontStyle = this.GetFontStyle(this.Fonts.TableStyle);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)cell, row);
            System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)cell, 0);
            cell.Text = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("tPlanetCusp&Sub"), ref this.LanguageResources)[0];
            table.Children.Add((System.Windows.UIElement)cell);
            // The loop counter doubles as the grid column and the printed number, so house n lands
            // in column n.
            for (int house = 1; house <= 12; house++) {
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = (double)this.CellFontSize;
                cell.FontFamily = this.Fonts.ValueFont;
                cell.FontWeight = this.GetFontWeight(this.Fonts.TableStyle);
                cell.FontStyle = this.GetFontStyle(this.Fonts.TableStyle);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)cell, row);
                System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)cell, house);
                cell.Text = house.ToString();
                table.Children.Add((System.Windows.UIElement)cell);
            } table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); row++;
            cell = new System.Windows.Controls.TextBlock();
            cell.FontSize = (double)this.LabelFontSize;
            cell.FontFamily = this.Fonts.HeadingFont;
            cell.FontWeight = this.GetFontWeight(this.Fonts.TableStyle);
            cell.FontStyle = this.GetFontStyle(this.Fonts.TableStyle);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)cell, row);
            System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)cell, 0);
            // Row 1 lists signs, starting from the natal sign Rasi[0] in column 1 and counting
            // forward once per column.
            cell.Text = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("tPlanetDegree"), ref this.LanguageResources)[3];
            table.Children.Add((System.Windows.UIElement)cell); int sign = (int)this.BirthData.Rasi[0];
            for (int signColumn = 0; signColumn < 12; signColumn++) {
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = (double)this.CellFontSize;
                cell.FontFamily = this.Fonts.ValueFont;
                cell.FontWeight = this.GetFontWeight(this.Fonts.TableStyle);
                cell.FontStyle = this.GetFontStyle(this.Fonts.TableStyle);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)cell, row);
                System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)cell, signColumn + 1);
                cell.Text = sign.ToString();
                table.Children.Add((System.Windows.UIElement)cell);
                // Advances the sign with wrap-around from 12 to 1. Starting at 11 gives 11 mod 12
                // + 1 = 12, then 12 mod 12 + 1 = 1, so the row reads 11, 12, 1, 2 and so on up to
                // 10.
                sign = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(sign, 12f) + 1f);
            } table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); row++;
            cell = new System.Windows.Controls.TextBlock();
            cell.FontSize = (double)this.LabelFontSize;
            cell.FontFamily = this.Fonts.HeadingFont;
            cell.FontWeight = this.GetFontWeight(this.Fonts.TableStyle);
            cell.FontStyle = this.GetFontStyle(this.Fonts.TableStyle);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)cell, row);
            System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)cell, 0);
            cell.Text = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("ShadbalOptNm"), ref this.LanguageResources)[2];
            table.Children.Add((System.Windows.UIElement)cell);
            // Astronomy is created on first use and kept on the instance. The day loop below
            // reuses the same object for its SetAstroData and CallBhavaBalaCalc calls.
            if (this.Astronomy == null) {
                this.Astronomy = new DallaRa.Astronomy();
            }

            // CallBhavaBalaCalc fills GlobalFunction.ActiveSet.Bhava, and Bhava[3] is read as the
            // natal strength of each house. These values come from whatever set is active when the
            // method is entered, before the day loop replaces it.
            this.Astronomy.CallBhavaBalaCalc(); int[] natalStrength = new int[12]; double[] natalStrengthValues = new double[12];
            for (int natalColumn = 0; natalColumn < 12; natalColumn++) {
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = (double)this.CellFontSize;
                cell.FontFamily = this.Fonts.ValueFont;
                cell.FontWeight = this.GetFontWeight(this.Fonts.TableStyle);
                cell.FontStyle = this.GetFontStyle(this.Fonts.TableStyle);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)cell, row);
                // Each strength is stored twice. The integer is parsed back from its F0 string, so
                // it equals the number printed in the cell. The double keeps the unrounded value
                // for ranking later.
                System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)cell, natalColumn + 1); natalStrength[natalColumn] = Convert.ToInt32(string.Format("{0:F0}", GlobalFunction.ActiveSet.Bhava[3][natalColumn])); natalStrengthValues[natalColumn] = GlobalFunction.ActiveSet.Bhava[3][natalColumn];
                cell.Text = string.Format("{0:F0}", GlobalFunction.ActiveSet.Bhava[3][natalColumn]);
                table.Children.Add((System.Windows.UIElement)cell);
            } int[] ranks = new int[12]; int rank = 1; double maxValue = 0.0;
            // Assigns dense descending ranks: each pass finds the largest value among unranked
            // houses, and every house with exactly that value gets the current rank. For example,
            // values 5, 8, 8, 3 give ranks 2, 1, 1, 3. Ranking uses the unrounded doubles, so two
            // cells showing the same number can still get different ranks.
            for (int pass = 0; pass <= 11; pass++) {
                bool found = false;
                for (int i = 0; i < 12; i++) {
                    // The maximum starts at 0.0 and is reset after each pass, so a value at or
                    // below zero is never picked as a maximum. Negative strengths keep rank 0. An
                    // entry of exactly 0.0 matches the reset maximum on each later pass and takes
                    // the current rank each time.
                    if (GlobalFunction.ActiveSet.Bhava[3][i] > maxValue && ranks[i] == 0) {
                        maxValue = GlobalFunction.ActiveSet.Bhava[3][i];
                    }
                } for (int j = 0; j < 12; j++) {
                    if (GlobalFunction.ActiveSet.Bhava[3][j] == maxValue) {
                        ranks[j] = rank; found = true;
                    }
                } if (found) {
                    rank++;
                }

                maxValue = 0.0;
            }

            table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); row++;
            cell = new System.Windows.Controls.TextBlock();
            cell.FontSize = (double)this.LabelFontSize;
            cell.FontFamily = this.Fonts.HeadingFont;
            cell.FontWeight = this.GetFontWeight(this.Fonts.TableStyle);
            cell.FontStyle = this.GetFontStyle(this.Fonts.TableStyle);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)cell, row);
            System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)cell, 0);
            cell.Text = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("MuhuratTableHeader"), ref this.LanguageResources)[6];
            // Row 3 prints the natal ranks under the same localized heading that each day's rank
            // row uses later.
            table.Children.Add((System.Windows.UIElement)cell); Border rule; for (int rankColumn = 0; rankColumn < 12; rankColumn++) {

                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = (double)this.CellFontSize;
                cell.FontFamily = this.Fonts.ValueFont;
                cell.FontWeight = this.GetFontWeight(this.Fonts.TableStyle);
                cell.FontStyle = this.GetFontStyle(this.Fonts.TableStyle);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)cell, row);
                System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)cell, rankColumn + 1);
                cell.Text = ranks[rankColumn].ToString();
                table.Children.Add((System.Windows.UIElement)cell);
            } rule = new Border();
            rule.BorderThickness = new Thickness(0, 0, 0, 1);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.RuleColor);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(rule, row); Grid.SetColumn(rule, 0);
            Grid.SetColumnSpan(rule, 13);
            table.Children.Add(rule);table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); row++;
            cell = new System.Windows.Controls.TextBlock();
            cell.FontSize = (double)this.LabelFontSize;
            cell.FontFamily = this.Fonts.HeadingFont;
            cell.FontWeight = this.GetFontWeight(this.Fonts.TableStyle);
            cell.FontStyle = this.GetFontStyle(this.Fonts.TableStyle);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)cell, row);
            System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)cell, 0);
            // Row 4 is a column heading made of the localized date and time labels with the
            // separator segment between them, and is underlined the same way.
            cell.Text = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("Date"), ref this.LanguageResources)[0] + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("Separator"), ref this.LanguageResources)[0] + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("Time"), ref this.LanguageResources)[0];
            table.Children.Add((System.Windows.UIElement)cell);
            rule = new Border();
            rule.BorderThickness = new Thickness(0, 0, 0, 1);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.RuleColor);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(rule, row); Grid.SetColumn(rule, 0);
            Grid.SetColumnSpan(rule, 13);
            // MonthOffset2 selects a block of ten days from the session start. Offset 0 covers
            // days 0 to 9, and offset 2 covers days 20 to 29.
            table.Children.Add(rule); int day = 10 * this.MonthOffset2;
            // Each iteration adds three rows: transit data, totals and ranks. With ten days the
            // last row index is 4 + 30 = 34.
            for (int lastDay = 10 * this.MonthOffset2 + 10; day < lastDay; day++) {
                // The natal Sun longitude is split into sign, degrees, minutes and seconds. For
                // example, 125.5125 gives sign index 4, 5.5125 degrees within the sign, 5 degrees,
                // 30.75 minutes, so 30 minutes and 45 seconds.
                int[] transitStrength = new int[12]; double[] transitStrengthValues = new double[12]; double sunDegree = (double)this.BirthData.PlanetDegree[0];
                // The calendar day is SessionStartTime plus day days. Only its day, month and year
                // are copied into the DtType.
                int signIndex = (int)Math.Floor(sunDegree / 30.0); double degreeInSign = sunDegree - (double)signIndex * 30.0; int degreePart = (int)Math.Floor(degreeInSign); double minutesValue = (degreeInSign - (double)degreePart) * 60.0; int minutePart = (int)Math.Floor(minutesValue); int secondPart = (int)Math.Floor((minutesValue - (double)minutePart) * 60.0); DateTime calendarDay = GlobalState.SessionStartTime.AddDays(day); DtType dayDate = default(DtType); dayDate.Day = calendarDay.Day; dayDate.Month = calendarDay.Month; dayDate.Year = calendarDay.Year;
                // A copy of the birth input with the date moved to this day becomes the active
                // set. PlanetDegreeCalcFlag is cleared before SetAstroData, and the Sun degree and
                // DayNum are then read from this day's chart.
                SetClass transitSet = new SetClass(); transitSet.CopyInputVars(ref this.BirthData); transitSet.DOB = dayDate; DallaRa.GlobalFunction.ActiveSet = new DallaRa.SetClass(); DallaRa.GlobalFunction.ActiveSet = transitSet; GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false; this.Astronomy.SetAstroData(); sunDegree = (double)GlobalFunction.ActiveSet.PlanetDegree[0]; double dayNum = GlobalFunction.ActiveSet.DayNum; DtType transitDate = default(DtType); double transitTime = 0.0; DallaRa.Panchang panchang = new Panchang();
                // ComputeTransit receives the day's Sun degree and DayNum together with the natal
                // sign, degree, minute and second. It returns the date and the time of the
                // transit, and the time is formatted as degrees, minutes and seconds text.
                panchang.ComputeTransit(sunDegree, (byte)signIndex, degreePart, minutePart, secondPart, dayNum, out transitDate, out transitTime); valueText = "";
                formatter.FormatDegreeMinuteSecond(transitTime, out valueText);
                // ActiveSet is null from here until the transit set is installed again a few lines
                // below. No code in between reads it.
                DallaRa.GlobalFunction.ActiveSet = null;
                table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); row++;
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = (double)this.CellFontSize;
                cell.FontFamily = this.Fonts.ValueFont;
                cell.FontWeight = System.Windows.FontWeights.Bold;
                cell.FontStyle = this.GetFontStyle(this.Fonts.TableStyle);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)cell, row);
                System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)cell, 0);
                // Reduces the year to two digits. For example, 1987 gives 87 and 2005 gives 05.
                // Only years from 1900 to 2099 come out as two digits.
                int shortYear = transitDate.Year;
                if (shortYear < 2000) {
                    shortYear -= 1900;
                } else {
                    shortYear -= 2000;
                }

                // The cell shows the date as day.month.year in D2 form, followed by a space and
                // the transit time text.
                cell.Text = string.Format("{0:D2}.{1:D2}.{2:D2}", transitDate.Day, transitDate.Month, shortYear) + " " + valueText;
                table.Children.Add((System.Windows.UIElement)cell);
                // The same transit set is reused, now with the computed date and with TOB parsed
                // back from the formatted time. Astro data and house strengths are then
                // recalculated for that exact moment.
                transitSet.DOB = transitDate;
                transitSet.TOB.StrToTmType(valueText);
                // The temporary new SetClass is replaced at once by transitSet. From here until
                // the next day, ActiveSet.Bhava holds the transit strengths.
                DallaRa.GlobalFunction.ActiveSet = new DallaRa.SetClass(); DallaRa.GlobalFunction.ActiveSet = transitSet; GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false; this.Astronomy.SetAstroData(); this.Astronomy.CallBhavaBalaCalc(); int[] totals = new int[12]; double[] totalValues = new double[12];
                for (int transitColumn = 0; transitColumn < 12; transitColumn++) {
                    cell = new System.Windows.Controls.TextBlock();
                    cell.FontSize = (double)this.CellFontSize;
                    cell.FontFamily = this.Fonts.ValueFont;
                    cell.FontWeight = this.GetFontWeight(this.Fonts.TableStyle);
                    cell.FontStyle = this.GetFontStyle(this.Fonts.TableStyle);
                    cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                    System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)cell, row);
                    // As in the natal row, the rounded integer matches the printed cell and the
                    // double keeps the precise value.
                    System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)cell, transitColumn + 1); transitStrength[transitColumn] = Convert.ToInt32(string.Format("{0:F0}", GlobalFunction.ActiveSet.Bhava[3][transitColumn])); transitStrengthValues[transitColumn] = GlobalFunction.ActiveSet.Bhava[3][transitColumn];
                    cell.Text = string.Format("{0:F0}", GlobalFunction.ActiveSet.Bhava[3][transitColumn]);
                    table.Children.Add((System.Windows.UIElement)cell);
                } table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); row++;
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = (double)this.LabelFontSize;
                cell.FontFamily = this.Fonts.HeadingFont;
                cell.FontWeight = this.GetFontWeight(this.Fonts.TableStyle);
                cell.FontStyle = this.GetFontStyle(this.Fonts.TableStyle);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)cell, row);
                System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)cell, 0);
                cell.Text = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("tRashmi"), ref this.LanguageResources)[4];
                table.Children.Add((System.Windows.UIElement)cell);
                // The totals row sits below the transit row, and each cell in it adds the natal
                // and transit strength of the same house.
                for (int totalColumn = 0; totalColumn < 12; totalColumn++) {
                    cell = new System.Windows.Controls.TextBlock();
                    cell.FontSize = (double)this.CellFontSize;
                    cell.FontFamily = this.Fonts.ValueFont;
                    cell.FontWeight = this.GetFontWeight(this.Fonts.TableStyle);
                    cell.FontStyle = this.GetFontStyle(this.Fonts.TableStyle);
                    cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                    System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)cell, row);
                    // The shown total adds the two rounded integers, while ranking uses the sum of
                    // the doubles. For example, 4.6 and 3.6 display 5 and 4, so the cell shows 9,
                    // but 8.2 is what gets ranked.
                    System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)cell, totalColumn + 1); totals[totalColumn] = natalStrength[totalColumn] + transitStrength[totalColumn]; totalValues[totalColumn] = natalStrengthValues[totalColumn] + transitStrengthValues[totalColumn];
                    cell.Text = totals[totalColumn].ToString();
                    table.Children.Add((System.Windows.UIElement)cell);
                } ranks = new int[12]; rank = 1; maxValue = 0.0;
                // This pass uses the same dense descending ranking as the natal rows, applied to
                // the summed doubles, with the same handling of zero and negative values.
                for (int totalPass = 0; totalPass <= 11; totalPass++) {
                    bool totalFound = false;
                    for (int i = 0; i < 12; i++) {
                        if (totalValues[i] > maxValue && ranks[i] == 0) {
                            maxValue = totalValues[i];
                        }
                    } for (int j = 0; j < 12; j++) {
                        if (totalValues[j] == maxValue) {
                            ranks[j] = rank; totalFound = true;
                        }
                    } if (totalFound) {
                        rank++;
                    }

                    maxValue = 0.0;
                } table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); row++;
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = (double)this.LabelFontSize;
                cell.FontFamily = this.Fonts.HeadingFont;
                cell.FontWeight = this.GetFontWeight(this.Fonts.TableStyle);
                cell.FontStyle = this.GetFontStyle(this.Fonts.TableStyle);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)cell, row);
                System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)cell, 0);
                // The daily rank row reuses the natal rank heading, so each day block ends with a
                // labelled rank row.
                cell.Text = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("MuhuratTableHeader"), ref this.LanguageResources)[6];
                table.Children.Add((System.Windows.UIElement)cell);
                for (int totalRankColumn = 0; totalRankColumn < 12; totalRankColumn++) {
                    cell = new System.Windows.Controls.TextBlock();
                    cell.FontSize = (double)this.CellFontSize;
                    cell.FontFamily = this.Fonts.ValueFont;
                    cell.FontWeight = this.GetFontWeight(this.Fonts.TableStyle);
                    cell.FontStyle = this.GetFontStyle(this.Fonts.TableStyle);
                    cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                    System.Windows.Controls.Grid.SetRow((System.Windows.UIElement)cell, row);
                    System.Windows.Controls.Grid.SetColumn((System.Windows.UIElement)cell, totalRankColumn + 1);
                    cell.Text = ranks[totalRankColumn].ToString();
                    table.Children.Add((System.Windows.UIElement)cell);
                } rule = new Border();
                rule.BorderThickness = new Thickness(0, 0, 0, 1);
                rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.RuleColor);
                rule.HorizontalAlignment = HorizontalAlignment.Stretch;
                rule.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(rule, row); Grid.SetColumn(rule, 0);
                Grid.SetColumnSpan(rule, 13);
                table.Children.Add(rule);
            } if (DrawBorder) {
                rule = new Border();
                rule.BorderThickness = new Thickness(1, 1, 1, 1);
                rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.FrameColor);
                rule.CornerRadius = new CornerRadius(this.BorderCornerRadius);
                // headerRows is passed to all three rule helpers as a fixed count. It is not taken
                // from the five header rows built above.
                int headerRows = 7;
                this.AddVerticalRules(ref table, 2, row + 1, headerRows);
                this.AddRowRules(ref table, new int[2] { 1, 2 }, headerRows + 1, 2);
                this.AddRangeRowRules(ref table, 3, headerRows + 1, row);
                // The frame Border becomes the viewbox child in place of the table itself. Without
                // DrawBorder, the table goes in directly and no inner rules are added.
                rule.Child = table;
                viewbox.Child = rule;
            } else {
                viewbox.Child = table;
            }

            // The row-1 viewbox joins the panel, and the panel is appended to Page. Each call adds
            // another panel to Page and leaves earlier children in place.
            panel.Children.Add(viewbox);
            this.Page.Children.Add(panel);
        }
    }
}
