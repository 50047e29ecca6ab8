/*
 * Builds two printed tables and adds each one to Page. The first table has twelve sign columns and
 * six value rows read from ActiveSet.Bhava. The second has seven planet columns, with values
 * computed for a transit moment derived from the session start date. Both methods follow the same
 * steps: they reset BaseOffset and call ComputeScale with the box size, then derive scaled margins
 * and integer font sizes into shared fields. They then build a root Grid of fixed-width columns
 * and add TextBlocks row by row, using rCnt to track the last row added. Finally they wrap the
 * grid, with a border and rules if isTableBorderSet is on, in a Fill Viewbox inside a positioned
 * outer Grid. The second method replaces DallaRa.GlobalFunction.ActiveSet twice and reruns
 * Astronomy.SetAstroData, so after it returns the active set holds the DOB and TOB of the computed
 * transit.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Resources;
using System.Windows.Markup;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Lays out a 13-column table: column 0 holds labels and columns 1 to 12 hold values. It
        /// has ten rows: rows 0 and 1 share the title, row 2 holds sign abbreviations, row 3 sign
        /// numbers, and rows 4 to 9 the six labelled value rows. left and top go through
        /// ScaleHorizontal and ScaleVertical, while right and bottom go into the outer margin as
        /// given.
        /// </summary>
        private void BuildBhavaBalaPanel2(double left, double right, double top, double bottom, double width, double height)
        {
            double unscaledLeft = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            // BaseOffset is cleared before ComputeScale(width, height) runs, and every use of
            // ScaleX, ScaleY, ScaleHorizontal and ScaleVertical below comes after that call.
            BaseOffset = 0;

            ComputeScale(width, height);
            double scaledLeft = ScaleHorizontal(unscaledLeft);
            double scaledTop = ScaleVertical(top);

            // Fonts use the ratio capped at ScaleY, while column widths below use the
            // uncapped ScaleX. On large pages, text stops growing while the cells keep
            // widening. Each size is truncated to an int: (BaseSize + Padding) * fontScale of 10.8
            // gives 10.
            double fontScale = ScaleX;
            if (ScaleX > ScaleY)
            {
                fontScale = ScaleY;
            }
            // These sizes are written to fields shared by both panel builders, so they always hold
            // the sizes from the most recent build, and every TextBlock below reads them from
            // there.
            SmallFontSize2 = (int)((BaseSize + Padding) * fontScale);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * fontScale);
            LabelFontSize = (int)((LabelFontBase + Padding) * fontScale);
            TitleFontSize2 = (int)((TitleFontBase + Padding) * fontScale);
            CellFontSize = (int)((ValueBaseSize + Padding) * fontScale);

            // The root grid gets the same box size as orgGrid below; the Viewbox then scales it,
            // so these sizes mainly fix its proportions.
            Grid rootCtrl = new Grid();
            rootCtrl.Width = width * WidthScale;
            rootCtrl.Height = height * HeightScale;

            ColumnDefinition columnDef = new ColumnDefinition();
            // The columns total 160 + 12 * 40 = 640 units times ScaleX. With ScaleX at 1.5 that is
            // 240 + 12 * 60 = 960, and the fonts grow by at most ScaleY.
            columnDef.Width = new GridLength(160 * ScaleX);
            rootCtrl.ColumnDefinitions.Add(columnDef);

            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(40 * ScaleX);
            rootCtrl.ColumnDefinitions.Add(columnDef);

            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(40 * ScaleX);
            rootCtrl.ColumnDefinitions.Add(columnDef);

            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(40 * ScaleX);
            rootCtrl.ColumnDefinitions.Add(columnDef);

            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(40 * ScaleX);
            rootCtrl.ColumnDefinitions.Add(columnDef);

            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(40 * ScaleX);
            rootCtrl.ColumnDefinitions.Add(columnDef);

            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(40 * ScaleX);
            rootCtrl.ColumnDefinitions.Add(columnDef);

            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(40 * ScaleX);
            rootCtrl.ColumnDefinitions.Add(columnDef);

            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(40 * ScaleX);
            rootCtrl.ColumnDefinitions.Add(columnDef);

            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(40 * ScaleX);
            rootCtrl.ColumnDefinitions.Add(columnDef);

            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(40 * ScaleX);
            rootCtrl.ColumnDefinitions.Add(columnDef);

            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(40 * ScaleX);
            rootCtrl.ColumnDefinitions.Add(columnDef);

            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(40 * ScaleX);
            rootCtrl.ColumnDefinitions.Add(columnDef);

            TextBlock txtBlock;

            // rCnt starts at -1 so that each RowDefinitions.Add followed by rCnt++ leaves rCnt
            // equal to the index of the row just added. The first add makes it 0.
            int rCnt = -1;

            rootCtrl.RowDefinitions.Add(new RowDefinition());
            rCnt++;
            StackPanel stackPanel = new StackPanel();
            stackPanel.Orientation = Orientation.Vertical;
            stackPanel.HorizontalAlignment = HorizontalAlignment.Center;
            // orgGrid is the positioned outer box: its margin places it on Page, and its one cell
            // holds the Viewbox that holds the table.
            Grid orgGrid = new Grid();
            orgGrid.RowDefinitions.Add(new RowDefinition());
            orgGrid.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox orgViewbox = new Viewbox();
            orgGrid.Margin = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
            orgGrid.Width = width * WidthScale;
            orgGrid.Height = height * HeightScale;
            orgGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(orgViewbox, 0);
            Grid.SetColumn(orgViewbox, 0);
            orgViewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Stretch.Fill scales the table to fill the Viewbox on both axes without keeping its
            // aspect ratio. Text and cells may be squeezed unevenly if the box shape differs from
            // the grid's.
            orgViewbox.Stretch = System.Windows.Media.Stretch.Fill;


            // Latitudes holds the row labels. Indexes 0 to 5 are read for rows 4 to 9, so the
            // expanded string needs at least six segments.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnBhavaBalaStr"), ref LanguageResources);
            DallaRa.Astronomy astronomy = new DallaRa.Astronomy();
            // The calculation runs before any value cell is built. The cells later read
            // DallaRa.GlobalFunction.ActiveSet.Bhava, not a value returned from this call.
            astronomy.CallBhavaBalaCalc();
            rootCtrl.RowDefinitions.Add(new RowDefinition());
            rCnt++;

            txtBlock = new TextBlock();
            txtBlock.FontSize = TitleFontSize2;
            txtBlock.FontFamily = Fonts.TextFamily06;
            txtBlock.FontWeight = GetFontWeight(Fonts.TextStyle06);
            txtBlock.FontStyle = GetFontStyle(Fonts.TextStyle06);
            txtBlock.HorizontalAlignment = HorizontalAlignment.Center;
            txtBlock.VerticalAlignment = VerticalAlignment.Center;
            txtBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // The title is placed at rCnt - 1 with a span of 2, covering rows 0 and 1. It spans
            // all 13 columns, so it centres over the whole table.
            Grid.SetRow(txtBlock, rCnt - 1);
            Grid.SetRowSpan(txtBlock, 2);
            Grid.SetColumn(txtBlock, 0);
            Grid.SetColumnSpan(txtBlock, 13);
            // This is segment 2 of ShadbalOptNm; the planet table below takes segment 0 of the
            // same string as its title.
            txtBlock.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("ShadbalOptNm"), ref LanguageResources)[2];
            rootCtrl.Children.Add(txtBlock);
            rootCtrl.RowDefinitions.Add(new RowDefinition());
            rCnt++;

            // Row 2: the twelve SignAbbreviations go into columns 1 to 12, shifted by one because
            // column 0 is the label column. SignAbbreviations needs at least 12 entries.
            for (int i = 0; i < 12; i++)
            {
                txtBlock = new TextBlock();
                txtBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                txtBlock.FontSize = CellFontSize;
                txtBlock.FontFamily = Fonts.TextFamily25;
                txtBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
                txtBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(txtBlock, rCnt);
                Grid.SetColumn(txtBlock, i + 1);
                txtBlock.HorizontalAlignment = HorizontalAlignment.Right;
                txtBlock.VerticalAlignment = VerticalAlignment.Center;
                // RightCellMargin keeps right-aligned text clear of the column's right edge, where
                // rule lines may be drawn.
                txtBlock.Margin = new Thickness(0, 0, RightCellMargin, 0);
                txtBlock.Text = SignAbbreviations[i];
                rootCtrl.Children.Add(txtBlock);
            }

            rootCtrl.RowDefinitions.Add(new RowDefinition());
            rCnt++;

            txtBlock = new TextBlock();
            txtBlock.FontSize = LabelFontSize;
            txtBlock.FontFamily = Fonts.TextFamily03;
            txtBlock.FontWeight = GetFontWeight(Fonts.TextStyle03);
            txtBlock.FontStyle = GetFontStyle(Fonts.TextStyle03);
            txtBlock.HorizontalAlignment = HorizontalAlignment.Left;
            txtBlock.VerticalAlignment = VerticalAlignment.Center;
            txtBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(txtBlock, rCnt);
            Grid.SetColumn(txtBlock, 0);
            // The label for the sign-number row is segment 3 of tPlanetDegree, placed in column 0
            // of row 3.
            txtBlock.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[3];
            rootCtrl.Children.Add(txtBlock);

            // The sign row starts from WorkingSet.Rasi[0] and counts upward, one column per sign,
            // with the wrap at the end of each pass.
            int signNumber = WorkingSet.Rasi[0];

            for (int i = 0; i < 12; i++)
            {
                txtBlock = new TextBlock();
                txtBlock.FontSize = CellFontSize;
                txtBlock.FontFamily = Fonts.TextFamily25;
                txtBlock.FontWeight = GetFontWeight(Fonts.TextStyle03);
                txtBlock.FontStyle = GetFontStyle(Fonts.TextStyle03);
                txtBlock.HorizontalAlignment = HorizontalAlignment.Right;
                txtBlock.VerticalAlignment = VerticalAlignment.Center;
                txtBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(txtBlock, rCnt);
                Grid.SetColumn(txtBlock, i + 1);
                txtBlock.Text = signNumber.ToString();
                rootCtrl.Children.Add(txtBlock);
                // Steps the sign number through 1 to 12 and wraps from 12 back to 1, because 12
                // mod 12 is 0 and 0 + 1 is 1. Starting from 10, the row reads 10, 11, 12, 1, 2 ...
                // 9. The first cell shows WorkingSet.Rasi[0] as it stands, before any wrap.
                signNumber = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(signNumber, 12f) + 1f);
            }

            // Rows 4 to 9: each pass adds a row and writes only its label in column 0. The next
            // loop fills the values.
            for (int i = 0; i < 6; i++)
            {
                rootCtrl.RowDefinitions.Add(new RowDefinition());
                rCnt++;

                txtBlock = new TextBlock();
                txtBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                txtBlock.FontSize = LabelFontSize;
                txtBlock.FontFamily = Fonts.TextFamily03;
                txtBlock.FontWeight = GetFontWeight(Fonts.TextStyle03);
                txtBlock.FontStyle = GetFontStyle(Fonts.TextStyle03);
                Grid.SetRow(txtBlock, rCnt);
                Grid.SetColumn(txtBlock, 0);
                txtBlock.HorizontalAlignment = HorizontalAlignment.Left;
                txtBlock.Margin = new Thickness(LeftCellMargin, 0, 0, 0);
                txtBlock.VerticalAlignment = VerticalAlignment.Center;
                txtBlock.Text = Latitudes[i];
                rootCtrl.Children.Add(txtBlock);
            }
            // rCnt is rewound to 3 so that the value loop, which increments before use, writes to
            // rows 4 to 9, the same rows as the labels. Bhava[j] lands in row j + 4; for example,
            // Bhava[2] fills row 6. After the loop rCnt is 9 again.
            rCnt = 3;

            for (byte j = 0; j < 6; j++)
            {
                rCnt++;
                // ActiveSet.Bhava needs six arrays of at least 12 values each, and column i + 1
                // shows Bhava[j][i].
                for (int i = 0; i < 12; i++)
                {
                    txtBlock = new TextBlock();
                    txtBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    txtBlock.FontSize = CellFontSize;
                    txtBlock.FontFamily = Fonts.TextFamily25;
                    txtBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    txtBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                    Grid.SetRow(txtBlock, rCnt);
                    Grid.SetColumn(txtBlock, i + 1);
                    txtBlock.HorizontalAlignment = HorizontalAlignment.Right;
                    txtBlock.VerticalAlignment = VerticalAlignment.Center;
                    txtBlock.Margin = new Thickness(0, 0, RightCellMargin, 0);

                    // Only the fifth value row, Bhava[4], keeps one decimal. A value of 12.46
                    // prints as 12.5 there and as 12 in the other rows.
                    if (j == 4)
                    {
                        txtBlock.Text = string.Format("{0:F1}", DallaRa.GlobalFunction.ActiveSet.Bhava[j][i]);
                    }
                    else
                    {
                        txtBlock.Text = string.Format("{0:F0}", DallaRa.GlobalFunction.ActiveSet.Bhava[j][i]);
                    }
                    rootCtrl.Children.Add(txtBlock);
                }
            }

            // With borders on, the grid is wrapped in a one-unit rounded Border and rule lines are
            // added to it. Otherwise the bare grid goes straight into the Viewbox.
            if (isTableBorderSet)
            {
                Border tbl_Border = new Border();
                tbl_Border.BorderThickness = new Thickness(1, 1, 1, 1);
                tbl_Border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                tbl_Border.CornerRadius = new CornerRadius(BorderRadius);

                // RowSpan holds 12, the number of value columns, so RowSpan + 1 is 13, the full
                // column count. rCnt + 1 is 10, the number of rows built above.
                int RowSpan = 12;
                AddVerticalRules(ref rootCtrl, 2, rCnt + 1, RowSpan);

                int[] st_colCells = new int[2];
                st_colCells[0] = 1;
                st_colCells[1] = 2;
                AddRowRules(ref rootCtrl, st_colCells, RowSpan + 1, 2);

                // The range rules start at row 3, below the title and abbreviation rows, and run
                // to the last row, index 9.
                AddRangeRowRules(ref rootCtrl, 3, RowSpan + 1, rCnt);
                tbl_Border.Child = rootCtrl;
                orgViewbox.Child = tbl_Border;

            }
            else
            {
                orgViewbox.Child = rootCtrl;
            }

            orgGrid.Children.Add(orgViewbox);
            // The outer grid is appended to Page.Children, so each call adds one more panel rather
            // than replacing an earlier one.
            Page.Children.Add(orgGrid);
        }

        /// <summary>
        /// Lays out an 8-column table: column 0 holds labels and columns 1 to 7 hold one planet
        /// each, over eleven rows. Row 0 stays empty, row 1 shows the transit date and time, rows 2
        /// and 3 the title, row 4 planet names, and rows 5 to 10 values. Before the table is built,
        /// the chart is recalculated twice, first for a shifted date and then for the computed
        /// transit moment.
        /// </summary>
        private void BuildShadBalaPanel(double left, double right, double top, double bottom, double width, double height)
        {
            double unscaledLeft = left;
            double rightMargin = right;
            double bottomMargin = bottom;

            BaseOffset = 0;

            ComputeScale(width, height);
            double scaledLeft = ScaleHorizontal(unscaledLeft);
            double scaledTop = ScaleVertical(top);

            // Fonts use the capped ratio here too, while the column widths use the uncapped
            // ScaleX.
            double fontScale = ScaleX;
            if (ScaleX > ScaleY)
            {
                fontScale = ScaleY;
            }

            SmallFontSize2 = (int)((BaseSize + Padding) * fontScale);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * fontScale);
            LabelFontSize = (int)((LabelFontBase + Padding) * fontScale);
            TitleFontSize2 = (int)((TitleFontBase + Padding) * fontScale);
            CellFontSize = (int)((ValueBaseSize + Padding) * fontScale);

            Grid rootCtrl = new Grid();
            ColumnDefinition columnDef;

            rootCtrl.Width = width * WidthScale;
            rootCtrl.Height = height * HeightScale;

            columnDef = new ColumnDefinition();
            // The columns total 164 + 7 * 68 = 640 units times ScaleX, the same overall width as
            // the twelve-column table.
            columnDef.Width = new GridLength(164 * ScaleX);
            rootCtrl.ColumnDefinitions.Add(columnDef);

            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(68 * ScaleX);
            rootCtrl.ColumnDefinitions.Add(columnDef);

            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(68 * ScaleX);
            rootCtrl.ColumnDefinitions.Add(columnDef);

            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(68 * ScaleX);
            rootCtrl.ColumnDefinitions.Add(columnDef);

            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(68 * ScaleX);
            rootCtrl.ColumnDefinitions.Add(columnDef);

            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(68 * ScaleX);
            rootCtrl.ColumnDefinitions.Add(columnDef);

            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(68 * ScaleX);
            rootCtrl.ColumnDefinitions.Add(columnDef);

            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(68 * ScaleX);
            rootCtrl.ColumnDefinitions.Add(columnDef);


            TextBlock txtBlock;

            // rCnt follows the same rule as in the other builder: after each row is added, it is
            // that row's index.
            int rCnt = -1;

            rootCtrl.RowDefinitions.Add(new RowDefinition());
            rCnt++;
            Grid orgGrid = new Grid();
            orgGrid.RowDefinitions.Add(new RowDefinition());
            orgGrid.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox orgViewbox = new Viewbox();
            orgGrid.Margin = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
            orgGrid.Width = width * WidthScale;
            orgGrid.Height = height * HeightScale;
            orgGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(orgViewbox, 0);
            Grid.SetColumn(orgViewbox, 0);
            orgViewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            orgViewbox.Stretch = System.Windows.Media.Stretch.Fill;

            int Deg_num;
            int Min_num;
            int Sec_num;

            // This first read comes from WorkingSet, before ActiveSet is replaced, so signIndex
            // and the degree, minute and second parts describe the working chart.
            double planetDegree = WorkingSet.PlanetDegree[0];
            // Splits the planet's absolute longitude into a 30-degree sign index and degree,
            // minute and second within the sign, each floored. For 75.5125: signIndex 2, degreeInSign
            // 15.5125, Deg_num 15, minutesInDegree 30.75, Min_num 30, Sec_num 45.
            int signIndex = (int)(Math.Floor(planetDegree / 30));
            double degreeInSign = (planetDegree - (signIndex * 30));
            Deg_num = (int)(Math.Floor(degreeInSign));
            double minutesInDegree = ((degreeInSign - Deg_num) * 60);
            Min_num = (int)(Math.Floor(minutesInDegree));
            Sec_num = (int)(Math.Floor((minutesInDegree - Min_num) * 60));

            // The date is GlobalState.SessionStartTime shifted by MonthOffset2 counted as days.
            // Only day, month and year are copied into ffDate, so the time of day is dropped.
            DateTime ptrFDateTime = GlobalState.SessionStartTime.AddDays((double)MonthOffset2);
            DallaRa.DtType ffDate = new DallaRa.DtType();
            ffDate.Day = ptrFDateTime.Day;
            ffDate.Month = ptrFDateTime.Month;
            ffDate.Year = ptrFDateTime.Year;

            DallaRa.SetClass tSetClass = new DallaRa.SetClass();
            // The working inputs are copied into tSetClass and only DOB is changed, so the first
            // SetAstroData call computes data for the shifted date with the other inputs taken
            // from WorkingSet.
            tSetClass.CopyInputVars(ref WorkingSet);
            tSetClass.DOB = ffDate;
            DallaRa.GlobalFunction.ActiveSet = new DallaRa.SetClass();
            DallaRa.GlobalFunction.ActiveSet = tSetClass;
            DallaRa.GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
            Astronomy.SetAstroData();

            // planetDegree is reread after the recalculation and now holds the shifted-date value.
            // signIndex, Deg_num, Min_num and Sec_num still come from the WorkingSet degree split
            // above.
            planetDegree = DallaRa.GlobalFunction.ActiveSet.PlanetDegree[0];
            double transitday = DallaRa.GlobalFunction.ActiveSet.DayNum;
            DallaRa.DtType transitdate = new DallaRa.DtType(); ;
            double transittime = 0;

            DallaRa.Panchang panchang = new DallaRa.Panchang();
            // ComputeTransit receives the shifted-date degree and day number together with the
            // sign and degree, minute and second from WorkingSet. It returns the transit date and
            // a numeric time through its out parameters.
            panchang.ComputeTransit(planetDegree, (byte)signIndex, Deg_num, Min_num, Sec_num, transitday, out transitdate, out transittime);

            string transitTimeText = "";
            CalculationHelpers calcHelpers = new CalculationHelpers();
            // The numeric time becomes text here. That text is parsed into TOB and also printed in
            // the date heading, so the recalculated set and the heading use the same time value.
            calcHelpers.FormatDegreeMinuteSecond(transittime, out transitTimeText);
            tSetClass.DOB = transitdate;
            tSetClass.TOB.StrToTmType(transitTimeText);
            // ActiveSet is reassigned and SetAstroData runs a second time, now with DOB and TOB at
            // the transit moment. CallShadBalCalc must come after this step to work on that
            // moment.
            DallaRa.GlobalFunction.ActiveSet = new DallaRa.SetClass();
            DallaRa.GlobalFunction.ActiveSet = tSetClass;
            DallaRa.GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
            Astronomy.SetAstroData();

            double[][] shadBalaRows;
            DallaRa.Astronomy astronomy = new DallaRa.Astronomy();
            // The strength calculation runs on the set now active, the transit moment. It fills
            // both shadBalaRows and ActiveSet.SHAD.
            astronomy.CallShadBalCalc(out shadBalaRows);

            Border tbl_Border = new Border();

            rootCtrl.RowDefinitions.Add(new RowDefinition());
            rCnt++;

            // Row 1 heading: a bold date-and-time line spanning all eight columns.
            txtBlock = new TextBlock();
            txtBlock.FontSize = TitleFontSize2;
            txtBlock.FontFamily = Fonts.TextFamily25;
            txtBlock.FontWeight = FontWeights.Bold;
            txtBlock.FontStyle = GetFontStyle(Fonts.TextStyle03);
            txtBlock.HorizontalAlignment = HorizontalAlignment.Center;
            txtBlock.VerticalAlignment = VerticalAlignment.Center;
            txtBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(txtBlock, rCnt);
            Grid.SetColumn(txtBlock, 0);
            Grid.SetColumnSpan(txtBlock, 8);
            // The heading shows day, month and year with D2 padding, then the time text; for
            // example, 5 March 2024 prints as 05.03.2024. D2 only pads, so a four-digit year stays
            // four digits.
            txtBlock.Text = string.Format("{0:D2}.{1:D2}.{2:D2}", transitdate.Day, transitdate.Month, transitdate.Year) + " " + transitTimeText;
            rootCtrl.Children.Add(txtBlock);

            rootCtrl.RowDefinitions.Add(new RowDefinition());
            rCnt++;
            rootCtrl.RowDefinitions.Add(new RowDefinition());
            rCnt++;

            txtBlock = new TextBlock();
            txtBlock.FontSize = TitleFontSize2;
            txtBlock.FontFamily = Fonts.TextFamily06;
            txtBlock.FontWeight = GetFontWeight(Fonts.TextStyle06);
            txtBlock.FontStyle = GetFontStyle(Fonts.TextStyle06);
            txtBlock.HorizontalAlignment = HorizontalAlignment.Center;
            txtBlock.VerticalAlignment = VerticalAlignment.Center;
            txtBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // The title sits at rCnt - 1 with a span of 2, covering rows 2 and 3 across all eight
            // columns.
            Grid.SetRow(txtBlock, rCnt - 1);
            Grid.SetRowSpan(txtBlock, 2);
            Grid.SetColumn(txtBlock, 0);
            Grid.SetColumnSpan(txtBlock, 8);
            txtBlock.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("ShadbalOptNm"), ref LanguageResources)[0];
            rootCtrl.Children.Add(txtBlock);

            rootCtrl.RowDefinitions.Add(new RowDefinition());
            rCnt++;

            // HeaderTexts keeps the expanded segments. Indexes 1 and 21 to 25 label rows 5 to 10,
            // so the string needs at least 26 segments.
            string[] aStr = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnShadBalaStr"), ref LanguageResources);
            HeaderTexts = aStr;

            // Row 4: PlanetNames2[1] to PlanetNames2[7] head columns 1 to 7; index 0 is never
            // read, so PlanetNames2 needs at least eight entries.
            for (int y = 1; y <= 7; y++)
            {
                txtBlock = new TextBlock();
                txtBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                txtBlock.FontSize = HeaderFontSize;
                txtBlock.FontFamily = Fonts.TextFamily08;
                txtBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
                txtBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(txtBlock, rCnt);
                Grid.SetColumn(txtBlock, y);
                txtBlock.HorizontalAlignment = HorizontalAlignment.Right;
                txtBlock.Margin = new Thickness(0, 0, RightCellMargin, 0);
                txtBlock.VerticalAlignment = VerticalAlignment.Center;
                txtBlock.Text = PlanetNames2[y];
                rootCtrl.Children.Add(txtBlock);

            }

            rootCtrl.RowDefinitions.Add(new RowDefinition());
            rCnt++;

            txtBlock = new TextBlock();
            txtBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            txtBlock.FontSize = LabelFontSize;
            txtBlock.FontFamily = Fonts.TextFamily03;
            txtBlock.FontWeight = GetFontWeight(Fonts.TextStyle03);
            txtBlock.FontStyle = GetFontStyle(Fonts.TextStyle03);
            Grid.SetRow(txtBlock, rCnt);
            Grid.SetColumn(txtBlock, 0);
            txtBlock.HorizontalAlignment = HorizontalAlignment.Left;
            txtBlock.Margin = new Thickness(LeftCellMargin, 0, 0, 0);
            txtBlock.VerticalAlignment = VerticalAlignment.Center;
            // Row 5's label is HeaderTexts[1]; it matches the SHAD[0] values filled in the same
            // row below.
            txtBlock.Text = HeaderTexts[1];
            rootCtrl.Children.Add(txtBlock);

            // k runs from 20 to 24 and reads HeaderTexts[k + 1], so rows 6 to 10 get segments 21
            // to 25; for example, k = 22 labels row 8 with HeaderTexts[23].
            for (int k = 20; k < 25; k++)
            {
                rootCtrl.RowDefinitions.Add(new RowDefinition());
                rCnt++;

                txtBlock = new TextBlock();
                txtBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                txtBlock.FontSize = LabelFontSize;
                txtBlock.FontFamily = Fonts.TextFamily03;
                txtBlock.FontWeight = GetFontWeight(Fonts.TextStyle03);
                txtBlock.FontStyle = GetFontStyle(Fonts.TextStyle03);
                Grid.SetRow(txtBlock, rCnt);
                Grid.SetColumn(txtBlock, 0);
                txtBlock.HorizontalAlignment = HorizontalAlignment.Left;
                txtBlock.Margin = new Thickness(LeftCellMargin, 0, 0, 0);
                txtBlock.VerticalAlignment = VerticalAlignment.Center;
                txtBlock.Text = HeaderTexts[k + 1];
                rootCtrl.Children.Add(txtBlock);

            }

            // Each planet column i is filled top to bottom. rCnt is reset to 5 at the start of
            // every pass, so all seven columns write rows 5 to 10, and after the last pass rCnt is
            // 10.
            for (int i = 1; i <= 7; i++)
            {
                rCnt = 5;
                txtBlock = new TextBlock();
                txtBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txtBlock.FontSize = CellFontSize;
                txtBlock.FontFamily = Fonts.TextFamily25;
                txtBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txtBlock, rCnt);
                Grid.SetColumn(txtBlock, i);
                txtBlock.HorizontalAlignment = HorizontalAlignment.Right;
                txtBlock.VerticalAlignment = VerticalAlignment.Center;
                txtBlock.Margin = new Thickness(0, 0, RightCellMargin, 0);
                // SHAD is indexed by the planet column i itself, while shadBalaRows below is indexed by i
                // - 1.
                txtBlock.Text = string.Format("{0:F0}", DallaRa.GlobalFunction.ActiveSet.SHAD[0][i]);
                rootCtrl.Children.Add(txtBlock);
                rCnt++;
                txtBlock = new TextBlock();
                txtBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txtBlock.FontSize = CellFontSize;
                txtBlock.FontFamily = Fonts.TextFamily25;
                txtBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txtBlock, rCnt);
                Grid.SetColumn(txtBlock, i);
                txtBlock.HorizontalAlignment = HorizontalAlignment.Right;
                txtBlock.VerticalAlignment = VerticalAlignment.Center;
                txtBlock.Margin = new Thickness(0, 0, RightCellMargin, 0);

                // shadBalaRows must hold at least eleven arrays of seven values. Rows 6 to 10 fill grid
                // rows 6 to 10.
                txtBlock.Text = string.Format("{0:F0}", shadBalaRows[6][i - 1]);
                rootCtrl.Children.Add(txtBlock);
                rCnt++;
                txtBlock = new TextBlock();
                txtBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txtBlock.FontSize = CellFontSize;
                txtBlock.FontFamily = Fonts.TextFamily25;
                txtBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txtBlock, rCnt);
                Grid.SetColumn(txtBlock, i);
                txtBlock.HorizontalAlignment = HorizontalAlignment.Right;
                txtBlock.VerticalAlignment = VerticalAlignment.Center;
                txtBlock.Margin = new Thickness(0, 0, RightCellMargin, 0);

                // Rows from shadBalaRows[7] and shadBalaRows[9] show one decimal; the others are rounded to
                // whole numbers.
                txtBlock.Text = string.Format("{0:F1}", shadBalaRows[7][i - 1]);
                rootCtrl.Children.Add(txtBlock);
                rCnt++;
                txtBlock = new TextBlock();
                txtBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txtBlock.FontSize = CellFontSize;
                txtBlock.FontFamily = Fonts.TextFamily25;
                txtBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txtBlock, rCnt);
                Grid.SetColumn(txtBlock, i);
                txtBlock.HorizontalAlignment = HorizontalAlignment.Right;
                txtBlock.VerticalAlignment = VerticalAlignment.Center;
                txtBlock.Margin = new Thickness(0, 0, RightCellMargin, 0);

                // Row 8 shows shadBalaRows[8] rounded to a whole number.
                txtBlock.Text = string.Format("{0:F0}", shadBalaRows[8][i - 1]);
                rootCtrl.Children.Add(txtBlock);
                rCnt++;
                txtBlock = new TextBlock();
                txtBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txtBlock.FontSize = CellFontSize;
                txtBlock.FontFamily = Fonts.TextFamily25;
                txtBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txtBlock, rCnt);
                Grid.SetColumn(txtBlock, i);
                txtBlock.HorizontalAlignment = HorizontalAlignment.Right;
                txtBlock.VerticalAlignment = VerticalAlignment.Center;
                txtBlock.Margin = new Thickness(0, 0, RightCellMargin, 0);

                txtBlock.Text = string.Format("{0:F1}", shadBalaRows[9][i - 1]);
                rootCtrl.Children.Add(txtBlock);
                rCnt++;
                txtBlock = new TextBlock();
                txtBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txtBlock.FontSize = CellFontSize;
                txtBlock.FontFamily = Fonts.TextFamily25;
                txtBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txtBlock, rCnt);
                Grid.SetColumn(txtBlock, i);
                txtBlock.HorizontalAlignment = HorizontalAlignment.Right;
                txtBlock.VerticalAlignment = VerticalAlignment.Center;
                txtBlock.Margin = new Thickness(0, 0, RightCellMargin, 0);

                // Row 10, the last value row, shows shadBalaRows[10]; no further row is added
                // after it.
                txtBlock.Text = string.Format("{0:F0}", shadBalaRows[10][i - 1]);
                rootCtrl.Children.Add(txtBlock);
            }

            // With borders on, a new Border wraps the grid and rule lines are added. Otherwise the
            // bare grid goes straight into the Viewbox.
            if (isTableBorderSet)
            {
                tbl_Border = new Border();
                tbl_Border.BorderThickness = new Thickness(1, 1, 1, 1);

                tbl_Border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                tbl_Border.CornerRadius = new CornerRadius(BorderRadius);

                // RowSpan holds 7, the number of planet columns, so RowSpan + 1 is 8, the full
                // column count. rCnt + 1 is 11, the number of rows built above.
                int RowSpan = 7;
                AddVerticalRules(ref rootCtrl, 2, rCnt + 1, RowSpan);

                int[] st_colCells = new int[2];
                st_colCells[0] = 1;
                st_colCells[1] = 2;
                AddRowRules(ref rootCtrl, st_colCells, RowSpan + 1, 2);

                // The range rules start at row 3 and run to the last row, index 10.
                AddRangeRowRules(ref rootCtrl, 3, RowSpan + 1, rCnt);

                tbl_Border.Child = rootCtrl;
                orgViewbox.Child = tbl_Border;

            }
            else
            {
                orgViewbox.Child = rootCtrl;
            }

            orgGrid.Children.Add(orgViewbox);

            // The outer grid is appended to Page.Children, so every call adds another panel to the
            // page.
            Page.Children.Add(orgGrid);
        }

    }
}
