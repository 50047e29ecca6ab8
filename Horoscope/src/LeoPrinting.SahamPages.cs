/*
 * Builds saham tables as WPF elements for printed pages, and draws a centred header for the saham
 * page. Each DrawXSahamPage method works out a scale from the page size and sets the font-size
 * fields from it. It then calls varshPhal.CallVarshSahams to get parallel arrays of signs,
 * longitudes and times plus a base time. One slice of those arrays is laid into a five-column Grid
 * under a header row from the "tSaham" resource, and the Grid is wrapped in a Border, a Viewbox
 * and a positioned container Grid that is added to Page. The three methods differ in their index
 * range and, on the second, in the name arrays used for the sign and lord columns; PrintSahamPage
 * draws only header text. They write instance fields such as the font sizes, Latitudes and
 * HeaderTexts, so each call replaces the values that the previous page left there.
 */
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Management;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;
using DallaRa;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Draws the table for saham indexes 0 through 20, since firstIndex is inclusive and
        /// lastIndex 21 is exclusive. The Grid ends with 22 rows: one header row and 21 data rows.
        /// Left and top pass through ScaleHorizontal and ScaleVertical, while right and bottom go
        /// into the container margin as given.
        /// </summary>
        private void DrawFirstSahamPage(double left, double right, double top, double bottom, double width, double height)
        {
            double leftMargin = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            this.BaseOffset = 0;
            // ComputeScale receives this page's width and height before any scaled margin or
            // ScaleX/ScaleY value is read below.
            ComputeScale(width, height);
            double scaledLeft = ScaleHorizontal(leftMargin);
            double scaledTop = ScaleVertical(top);
            double scale = this.ScaleX;
            // Takes the smaller of the two scale factors, so the fonts follow the more constrained
            // direction. For example, ScaleX 1.2 and ScaleY 0.9 give 0.9.
            if (this.ScaleX > this.ScaleY)
            {
                scale = this.ScaleY;
            }

            // Each size is (base + Padding) times the chosen scale, cut to an int by the cast
            // rather than rounded. A base of 10 with Padding 2 and scale 0.9 gives (int)10.8 = 10.
            // These are instance fields, so the next page method overwrites them.
            this.SmallFontSize2 = (int)((this.BaseSize + this.Padding) * scale);
            this.HeaderFontSize = (int)((this.HeaderFontBase + this.Padding) * scale);
            this.LabelFontSize = (int)((this.LabelBaseSize + this.Padding) * scale);
            this.TitleFontSize2 = (int)((this.TitleBaseSize + this.Padding) * scale);
            this.CellFontSize = (int)((this.ValueBaseSize + this.Padding) * scale);
            // text is reused within each row: first it holds the formatted degree string, then the
            // date string.
            string text = "";
            System.Windows.Controls.Grid table = new System.Windows.Controls.Grid();
            // The table, container and viewbox all get the same size, width times WidthScale by height
            // times HeightScale. A width of 800 with WidthScale 0.9 gives 720.
            table.Width = width * this.WidthScale;
            table.Height = height * this.HeightScale;
            // A ColumnDefinition created with no width defaults to one star, so the five columns
            // share the table width equally.
            table.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            table.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            table.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            table.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            table.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            System.Windows.Controls.TextBlock cell;
            // row starts at -1 and is incremented right after each RowDefinition is added, so it
            // always holds the index of the row just added. After both loops it is the last row
            // index, not the row count.
            int row = -1;
            System.Windows.Controls.Grid container = new System.Windows.Controls.Grid();
            container.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            container.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            // A Viewbox with Stretch.Fill scales the bordered table to its own width and height
            // without keeping the aspect ratio. The text therefore grows or shrinks with the page
            // instead of wrapping.
            System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
            // Only the left and top margins pass through the scaling helpers; the right and bottom
            // values are used unchanged.
            container.Margin = new System.Windows.Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
            container.Width = width * this.WidthScale;
            container.Height = height * this.HeightScale;
            container.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            // The viewbox sits in row 0, column 0 of the container, which is the container's only
            // cell.
            System.Windows.Controls.Grid.SetRow(viewbox, 0);
            System.Windows.Controls.Grid.SetColumn(viewbox, 0);
            viewbox.Width = width * this.WidthScale;
            viewbox.Height = height * this.HeightScale;
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            viewbox.Stretch = System.Windows.Media.Stretch.Fill;
            short[] sahamSigns = null;
            double[] sahamLongitudes = null;
            double[] sahamTimes = null;
            double baseTime = 0.0D;
            // The arrays come back parallel by index, and baseTime is added to each time entry
            // below. Each array, and sahamNames below, must hold at least lastIndex entries, or
            // the row loop throws IndexOutOfRangeException.
            this.varshPhal.CallVarshSahams(out sahamSigns, out sahamLongitudes, out sahamTimes, out baseTime);
            CalculationHelpers helpers = new CalculationHelpers();
            this.HeaderTexts = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("lVarsheshwar1"), ref this.LanguageResources);
            // Latitudes holds the column header strings expanded from the "tSaham" resource. Its
            // length decides how many header cells row 0 gets.
            this.Latitudes = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("tSaham"), ref this.LanguageResources);
            int firstIndex = 0;
            int lastIndex = 21;
            int index = 0;
            table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row++;
            // Each Latitudes entry is placed in the column equal to its position. WPF Grid clamps
            // a column index past the last defined column, so any entries beyond five would land
            // in column 4.
            for (index = 0; index < this.Latitudes.Length; index++)
            {
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = (double)this.HeaderFontSize;
                cell.FontFamily = this.Fonts.TextFamily08;
                cell.FontWeight = GetFontWeight(this.Fonts.TextStyle08);
                cell.FontStyle = GetFontStyle(this.Fonts.TextStyle08);
                cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                System.Windows.Controls.Grid.SetRow(cell, row);
                System.Windows.Controls.Grid.SetColumn(cell, index);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                // BorderPadLeft sets only the left inset, and every cell in the table uses the same value.
                cell.Margin = new System.Windows.Thickness(LeoPrinting.BorderPadLeft, 0D, 0D, 0D);
                cell.Text = this.Latitudes[index];
                table.Children.Add(cell);
            }

            // One DtType instance serves every row. NumToDateType overwrites it each time before
            // DateToStr reads it.
            DallaRa.DtType date = new DallaRa.DtType();
            double degree;
            string[] sahamNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroSahamNm"), ref this.LanguageResources);
            index = firstIndex;
            // Each pass adds one row with five cells: saham name, sign, degree text, lord and
            // date, in columns 0 to 4. The name comes from sahamNames at the same index as the
            // data arrays.
            for (; index < lastIndex; index++)
            {
                table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                row++;
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = (double)this.LabelFontSize;
                cell.FontFamily = this.Fonts.TextFamily03;
                cell.FontWeight = GetFontWeight(this.Fonts.TextStyle03);
                cell.FontStyle = GetFontStyle(this.Fonts.TextStyle03);
                cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                System.Windows.Controls.Grid.SetRow(cell, row);
                System.Windows.Controls.Grid.SetColumn(cell, 0);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Margin = new System.Windows.Thickness(LeoPrinting.BorderPadLeft, 0D, 0D, 0D);
                cell.Text = sahamNames[index];
                table.Children.Add(cell);
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = (double)this.SmallFontSize2;
                cell.FontFamily = this.Fonts.TextFamily05;
                cell.FontWeight = GetFontWeight(this.Fonts.TextStyle05);
                cell.FontStyle = GetFontStyle(this.Fonts.TextStyle05);
                cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                System.Windows.Controls.Grid.SetRow(cell, row);
                System.Windows.Controls.Grid.SetColumn(cell, 1);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Margin = new System.Windows.Thickness(LeoPrinting.BorderPadLeft, 0D, 0D, 0D);
                // The short sign value is used directly as the index into SignNames, so it must
                // lie within that array's bounds.
                cell.Text = this.SignNames[(int)sahamSigns[index]];
                table.Children.Add(cell);
                // The longitude is passed with a divisor of 30 to FloorRemainder, and the result
                // goes to FormatDegreeMinuteSecond, which writes the string into text for the cell
                // built next.
                degree = CalculationHelpers.FloorRemainder(sahamLongitudes[index], 30.0D);
                helpers.FormatDegreeMinuteSecond(degree, out text);
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = (double)this.CellFontSize;
                cell.FontFamily = this.Fonts.TextFamily25;
                cell.FontWeight = GetFontWeight(this.Fonts.TextStyle05);
                cell.FontStyle = GetFontStyle(this.Fonts.TextStyle05);
                cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                System.Windows.Controls.Grid.SetRow(cell, row);
                System.Windows.Controls.Grid.SetColumn(cell, 2);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Margin = new System.Windows.Thickness(LeoPrinting.BorderPadLeft, 0D, 0D, 0D);
                cell.Text = text;
                table.Children.Add(cell);
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = (double)this.SmallFontSize2;
                cell.FontFamily = this.Fonts.TextFamily05;
                cell.FontWeight = GetFontWeight(this.Fonts.TextStyle05);
                cell.FontStyle = GetFontStyle(this.Fonts.TextStyle05);
                cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                System.Windows.Controls.Grid.SetRow(cell, row);
                System.Windows.Controls.Grid.SetColumn(cell, 3);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Margin = new System.Windows.Thickness(LeoPrinting.BorderPadLeft, 0D, 0D, 0D);
                // The lord column sends the sign value plus one, cast to byte, to RLord, and uses
                // the result to index PlanetNames2. A sign value of 0 reads SignNames[0] above but
                // passes 1 to RLord.
                cell.Text = this.PlanetNames2[(int)DallaRa.Astronomy.RLord((byte)(sahamSigns[index] + 1))];
                table.Children.Add(cell);
                // The value converted is baseTime plus the row's entry. For example, a base of
                // 100.0 and an entry of 2.5 give 102.5 before conversion.
                date.NumToDateType(sahamTimes[index] + baseTime);
                text = date.DateToStr();
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = (double)this.CellFontSize;
                cell.FontFamily = this.Fonts.TextFamily25;
                cell.FontWeight = GetFontWeight(this.Fonts.TextStyle05);
                cell.FontStyle = GetFontStyle(this.Fonts.TextStyle05);
                cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                System.Windows.Controls.Grid.SetRow(cell, row);
                System.Windows.Controls.Grid.SetColumn(cell, 4);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Margin = new System.Windows.Thickness(LeoPrinting.BorderPadLeft, 0D, 0D, 0D);
                cell.Text = text;
                table.Children.Add(cell);
            }

            System.Windows.Controls.Border border = new System.Windows.Controls.Border();
            // Without BordersEnabled the Border keeps zero thickness and only wraps the table.
            if (LeoPrinting.BordersEnabled)
            {
                border.BorderThickness = new System.Windows.Thickness(1D, 1D, 1D, 1D);
                border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.CornerRadius = new System.Windows.CornerRadius(LeoPrinting.BorderRadius);
            }

            // lastColumn is the zero-based index of the fifth column. AddRowRules and
            // AddRangeRowRules receive lastColumn + 1, which is 5.
            int lastColumn = 4;
            // row + 1 is the number of rows in the table. Here that is 22: the header row plus 21
            // data rows.
            AddVerticalRules(ref table, 0, row + 1, lastColumn);
            // ruleRows lists only row 0, the header row.
            int[] ruleRows = new int[1]
            {
                0
            };
            AddRowRules(ref table, ruleRows, lastColumn + 1, 1);
            // The range passed runs from 1 to the last row index, which is 21 on this page.
            AddRangeRowRules(ref table, 1, lastColumn + 1, row);
            // The rules are added before the table goes into the Border. The container is the only
            // element this method adds to Page.
            border.Child = table;
            viewbox.Child = border;
            container.Children.Add(viewbox);
            this.Page.Children.Add(container);
        }

        /// <summary>
        /// Builds the same layout for indexes 25 through 49, giving 25 data rows and 26 rows in
        /// all. Here the sign column reads RasiNames and the lord column reads PlanetNames, where
        /// the other two pages read SignNames and PlanetNames2.
        /// </summary>
        void DrawSecondSahamPage(double left, double right, double top, double bottom, double width, double height)
        {
            double leftMargin = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            this.BaseOffset = 0;
            // As on the first page, scaling happens before the scaled margins and the
            // ScaleX/ScaleY comparison; the smaller factor again sets the font scale.
            ComputeScale(width, height);
            double scaledLeft = ScaleHorizontal(leftMargin);
            double scaledTop = ScaleVertical(top);
            double scale = this.ScaleX;
            if (this.ScaleX > this.ScaleY)
            {
                scale = this.ScaleY;
            }

            // The five size fields are recomputed with the same truncating formula. After this
            // call they hold this page's values.
            this.SmallFontSize2 = (int)((this.BaseSize + this.Padding) * scale);
            this.HeaderFontSize = (int)((this.HeaderFontBase + this.Padding) * scale);
            this.LabelFontSize = (int)((this.LabelBaseSize + this.Padding) * scale);
            this.TitleFontSize2 = (int)((this.TitleBaseSize + this.Padding) * scale);
            this.CellFontSize = (int)((this.ValueBaseSize + this.Padding) * scale);
            string text = "";
            System.Windows.Controls.Grid table = new System.Windows.Controls.Grid();
            table.Width = width * this.WidthScale;
            table.Height = height * this.HeightScale;
            table.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            table.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            table.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            table.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            table.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            System.Windows.Controls.TextBlock cell;
            int row = -1;
            System.Windows.Controls.Grid container = new System.Windows.Controls.Grid();
            container.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            container.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
            // The margin again mixes scaled left and top values with raw right and bottom values.
            container.Margin = new System.Windows.Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
            container.Width = width * this.WidthScale;
            container.Height = height * this.HeightScale;
            container.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            System.Windows.Controls.Grid.SetRow(viewbox, 0);
            System.Windows.Controls.Grid.SetColumn(viewbox, 0);
            viewbox.Width = width * this.WidthScale;
            viewbox.Height = height * this.HeightScale;
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            viewbox.Stretch = System.Windows.Media.Stretch.Fill;
            short[] sahamSigns = null;
            double[] sahamLongitudes = null;
            double[] sahamTimes = null;
            double baseTime = 0.0D;
            // The full arrays are fetched again, but only indexes 25 to 49 are read, so each needs
            // at least 50 entries.
            this.varshPhal.CallVarshSahams(out sahamSigns, out sahamLongitudes, out sahamTimes, out baseTime);
            CalculationHelpers helpers = new CalculationHelpers();
            this.HeaderTexts = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("lVarsheshwar1"), ref this.LanguageResources);
            this.Latitudes = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("tSaham"), ref this.LanguageResources);
            // With firstIndex 25 and lastIndex 50, the loop runs 25 times.
            int firstIndex = 25;
            int lastIndex = 50;
            int index = 0;
            table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row++;
            // The header row is identical to the first page's and comes from the same "tSaham"
            // strings.
            for (index = 0; index < this.Latitudes.Length; index++)
            {
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = (double)this.HeaderFontSize;
                cell.FontFamily = this.Fonts.TextFamily08;
                cell.FontWeight = GetFontWeight(this.Fonts.TextStyle08);
                cell.FontStyle = GetFontStyle(this.Fonts.TextStyle08);
                cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                System.Windows.Controls.Grid.SetRow(cell, row);
                System.Windows.Controls.Grid.SetColumn(cell, index);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Margin = new System.Windows.Thickness(LeoPrinting.BorderPadLeft, 0D, 0D, 0D);
                cell.Text = this.Latitudes[index];
                table.Children.Add(cell);
            }

            DallaRa.DtType date = new DallaRa.DtType();
            double degree;
            string[] sahamNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroSahamNm"), ref this.LanguageResources);
            index = firstIndex;
            // Each pass adds one row at the next row index while index walks the data arrays from
            // 25. Row 1 therefore shows index 25.
            for (; index < lastIndex; index++)
            {
                table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                row++;
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = (double)this.LabelFontSize;
                cell.FontFamily = this.Fonts.TextFamily03;
                cell.FontWeight = GetFontWeight(this.Fonts.TextStyle03);
                cell.FontStyle = GetFontStyle(this.Fonts.TextStyle03);
                cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                System.Windows.Controls.Grid.SetRow(cell, row);
                System.Windows.Controls.Grid.SetColumn(cell, 0);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Margin = new System.Windows.Thickness(LeoPrinting.BorderPadLeft, 0D, 0D, 0D);
                cell.Text = sahamNames[index];
                table.Children.Add(cell);
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = (double)this.SmallFontSize2;
                cell.FontFamily = this.Fonts.TextFamily05;
                cell.FontWeight = GetFontWeight(this.Fonts.TextStyle05);
                cell.FontStyle = GetFontStyle(this.Fonts.TextStyle05);
                cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                System.Windows.Controls.Grid.SetRow(cell, row);
                System.Windows.Controls.Grid.SetColumn(cell, 1);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Margin = new System.Windows.Thickness(LeoPrinting.BorderPadLeft, 0D, 0D, 0D);
                // On this page the sign text is taken from RasiNames, indexed by the raw sign
                // value.
                cell.Text = this.RasiNames[(int)sahamSigns[index]];
                table.Children.Add(cell);
                // The longitude goes through FloorRemainder with divisor 30 and then
                // FormatDegreeMinuteSecond, the same as on the other pages.
                degree = CalculationHelpers.FloorRemainder(sahamLongitudes[index], 30.0D);
                helpers.FormatDegreeMinuteSecond(degree, out text);
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = (double)this.CellFontSize;
                cell.FontFamily = this.Fonts.TextFamily25;
                cell.FontWeight = GetFontWeight(this.Fonts.TextStyle05);
                cell.FontStyle = GetFontStyle(this.Fonts.TextStyle05);
                cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                System.Windows.Controls.Grid.SetRow(cell, row);
                System.Windows.Controls.Grid.SetColumn(cell, 2);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Margin = new System.Windows.Thickness(LeoPrinting.BorderPadLeft, 0D, 0D, 0D);
                cell.Text = text;
                table.Children.Add(cell);
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = (double)this.SmallFontSize2;
                cell.FontFamily = this.Fonts.TextFamily05;
                cell.FontWeight = GetFontWeight(this.Fonts.TextStyle05);
                cell.FontStyle = GetFontStyle(this.Fonts.TextStyle05);
                cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                System.Windows.Controls.Grid.SetRow(cell, row);
                System.Windows.Controls.Grid.SetColumn(cell, 3);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Margin = new System.Windows.Thickness(LeoPrinting.BorderPadLeft, 0D, 0D, 0D);
                // The lord lookup sends the sign value plus one to RLord and indexes PlanetNames
                // with the result.
                cell.Text = this.PlanetNames[(int)DallaRa.Astronomy.RLord((byte)(sahamSigns[index] + 1))];
                table.Children.Add(cell);
                // The date is again baseTime plus this row's time entry, converted through the
                // shared DtType.
                date.NumToDateType(sahamTimes[index] + baseTime);
                text = date.DateToStr();
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = (double)this.CellFontSize;
                cell.FontFamily = this.Fonts.TextFamily25;
                cell.FontWeight = GetFontWeight(this.Fonts.TextStyle05);
                cell.FontStyle = GetFontStyle(this.Fonts.TextStyle05);
                cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                System.Windows.Controls.Grid.SetRow(cell, row);
                System.Windows.Controls.Grid.SetColumn(cell, 4);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Margin = new System.Windows.Thickness(LeoPrinting.BorderPadLeft, 0D, 0D, 0D);
                cell.Text = text;
                table.Children.Add(cell);
            }

            System.Windows.Controls.Border border = new System.Windows.Controls.Border();
            if (LeoPrinting.BordersEnabled)
            {
                border.BorderThickness = new System.Windows.Thickness(1D, 1D, 1D, 1D);
                border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.CornerRadius = new System.Windows.CornerRadius(LeoPrinting.BorderRadius);
            }

            int lastColumn = 4;
            // row is 25 after the loop, so the rules cover 26 rows.
            AddVerticalRules(ref table, 0, row + 1, lastColumn);
            int[] ruleRows = new int[1]
            {
                0
            };
            AddRowRules(ref table, ruleRows, lastColumn + 1, 1);
            // AddRangeRowRules receives 1 and 25 here.
            AddRangeRowRules(ref table, 1, lastColumn + 1, row);
            border.Child = table;
            viewbox.Child = border;
            container.Children.Add(viewbox);
            this.Page.Children.Add(container);
        }

        /// <summary>
        /// Builds the table for indexes 21 through 49, giving 29 data rows and 30 rows in all. The
        /// sign and lord columns use SignNames and PlanetNames2, as on the first page. The range
        /// starts right after the first page's last index, 20, and ends where the second page ends.
        /// </summary>
        void DrawThirdSahamPage(double left, double right, double top, double bottom, double width, double height)
        {
            double leftMargin = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            this.BaseOffset = 0;
            // Scale and font sizes are derived in the same order and with the same formula as on
            // the other two pages.
            ComputeScale(width, height);
            double scaledLeft = ScaleHorizontal(leftMargin);
            double scaledTop = ScaleVertical(top);
            double scale = this.ScaleX;
            if (this.ScaleX > this.ScaleY)
            {
                scale = this.ScaleY;
            }

            this.SmallFontSize2 = (int)((this.BaseSize + this.Padding) * scale);
            this.HeaderFontSize = (int)((this.HeaderFontBase + this.Padding) * scale);
            this.LabelFontSize = (int)((this.LabelBaseSize + this.Padding) * scale);
            this.TitleFontSize2 = (int)((this.TitleBaseSize + this.Padding) * scale);
            this.CellFontSize = (int)((this.ValueBaseSize + this.Padding) * scale);
            string text = "";
            System.Windows.Controls.Grid table = new System.Windows.Controls.Grid();
            table.Width = width * this.WidthScale;
            table.Height = height * this.HeightScale;
            table.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            table.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            table.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            table.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            table.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            System.Windows.Controls.TextBlock cell;
            int row = -1;
            System.Windows.Controls.Grid container = new System.Windows.Controls.Grid();
            container.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            container.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
            container.Margin = new System.Windows.Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
            container.Width = width * this.WidthScale;
            container.Height = height * this.HeightScale;
            container.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            System.Windows.Controls.Grid.SetRow(viewbox, 0);
            System.Windows.Controls.Grid.SetColumn(viewbox, 0);
            viewbox.Width = width * this.WidthScale;
            viewbox.Height = height * this.HeightScale;
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            viewbox.Stretch = System.Windows.Media.Stretch.Fill;
            short[] sahamSigns = null;
            double[] sahamLongitudes = null;
            double[] sahamTimes = null;
            double baseTime = 0.0D;
            // Only indexes 21 to 49 are read, so the arrays need at least 50 entries.
            this.varshPhal.CallVarshSahams(out sahamSigns, out sahamLongitudes, out sahamTimes, out baseTime);
            CalculationHelpers helpers = new CalculationHelpers();
            this.HeaderTexts = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("lVarsheshwar1"), ref this.LanguageResources);
            this.Latitudes = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("tSaham"), ref this.LanguageResources);
            // With firstIndex 21 and lastIndex 50, the loop runs 29 times.
            int firstIndex = 21;
            int lastIndex = 50;
            int index = 0;
            table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row++;
            for (index = 0; index < this.Latitudes.Length; index++)
            {
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = (double)this.HeaderFontSize;
                cell.FontFamily = this.Fonts.TextFamily08;
                cell.FontWeight = GetFontWeight(this.Fonts.TextStyle08);
                cell.FontStyle = GetFontStyle(this.Fonts.TextStyle08);
                cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                System.Windows.Controls.Grid.SetRow(cell, row);
                System.Windows.Controls.Grid.SetColumn(cell, index);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Margin = new System.Windows.Thickness(LeoPrinting.BorderPadLeft, 0D, 0D, 0D);
                cell.Text = this.Latitudes[index];
                table.Children.Add(cell);
            }

            DallaRa.DtType date = new DallaRa.DtType();
            double degree;
            string[] sahamNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroSahamNm"), ref this.LanguageResources);
            index = firstIndex;
            // Row 1 shows index 21 and row 29 shows index 49.
            for (; index < lastIndex; index++)
            {
                table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                row++;
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = (double)this.LabelFontSize;
                cell.FontFamily = this.Fonts.TextFamily03;
                cell.FontWeight = GetFontWeight(this.Fonts.TextStyle03);
                cell.FontStyle = GetFontStyle(this.Fonts.TextStyle03);
                cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                System.Windows.Controls.Grid.SetRow(cell, row);
                System.Windows.Controls.Grid.SetColumn(cell, 0);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Margin = new System.Windows.Thickness(LeoPrinting.BorderPadLeft, 0D, 0D, 0D);
                cell.Text = sahamNames[index];
                table.Children.Add(cell);
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = (double)this.SmallFontSize2;
                cell.FontFamily = this.Fonts.TextFamily05;
                cell.FontWeight = GetFontWeight(this.Fonts.TextStyle05);
                cell.FontStyle = GetFontStyle(this.Fonts.TextStyle05);
                cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                System.Windows.Controls.Grid.SetRow(cell, row);
                System.Windows.Controls.Grid.SetColumn(cell, 1);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Margin = new System.Windows.Thickness(LeoPrinting.BorderPadLeft, 0D, 0D, 0D);
                // The raw sign value indexes SignNames, as on the first page.
                cell.Text = this.SignNames[(int)sahamSigns[index]];
                table.Children.Add(cell);
                degree = CalculationHelpers.FloorRemainder(sahamLongitudes[index], 30.0D);
                helpers.FormatDegreeMinuteSecond(degree, out text);
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = (double)this.CellFontSize;
                cell.FontFamily = this.Fonts.TextFamily25;
                cell.FontWeight = GetFontWeight(this.Fonts.TextStyle05);
                cell.FontStyle = GetFontStyle(this.Fonts.TextStyle05);
                cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                System.Windows.Controls.Grid.SetRow(cell, row);
                System.Windows.Controls.Grid.SetColumn(cell, 2);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Margin = new System.Windows.Thickness(LeoPrinting.BorderPadLeft, 0D, 0D, 0D);
                cell.Text = text;
                table.Children.Add(cell);
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = (double)this.SmallFontSize2;
                cell.FontFamily = this.Fonts.TextFamily05;
                cell.FontWeight = GetFontWeight(this.Fonts.TextStyle05);
                cell.FontStyle = GetFontStyle(this.Fonts.TextStyle05);
                cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                System.Windows.Controls.Grid.SetRow(cell, row);
                System.Windows.Controls.Grid.SetColumn(cell, 3);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Margin = new System.Windows.Thickness(LeoPrinting.BorderPadLeft, 0D, 0D, 0D);
                // RLord receives the sign value plus one, and its result indexes PlanetNames2.
                cell.Text = this.PlanetNames2[(int)DallaRa.Astronomy.RLord((byte)(sahamSigns[index] + 1))];
                table.Children.Add(cell);
                // The time entry is offset by baseTime before DtType converts it to a date string.
                date.NumToDateType(sahamTimes[index] + baseTime);
                text = date.DateToStr();
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = (double)this.CellFontSize;
                cell.FontFamily = this.Fonts.TextFamily25;
                cell.FontWeight = GetFontWeight(this.Fonts.TextStyle05);
                cell.FontStyle = GetFontStyle(this.Fonts.TextStyle05);
                cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                System.Windows.Controls.Grid.SetRow(cell, row);
                System.Windows.Controls.Grid.SetColumn(cell, 4);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Margin = new System.Windows.Thickness(LeoPrinting.BorderPadLeft, 0D, 0D, 0D);
                cell.Text = text;
                table.Children.Add(cell);
            }

            System.Windows.Controls.Border border = new System.Windows.Controls.Border();
            if (LeoPrinting.BordersEnabled)
            {
                border.BorderThickness = new System.Windows.Thickness(1D, 1D, 1D, 1D);
                border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.CornerRadius = new System.Windows.CornerRadius(LeoPrinting.BorderRadius);
            }

            int lastColumn = 4;
            // row is 29 after the loop, so row + 1 gives 30 rows.
            AddVerticalRules(ref table, 0, row + 1, lastColumn);
            int[] ruleRows = new int[1]
            {
                0
            };
            AddRowRules(ref table, ruleRows, lastColumn + 1, 1);
            // AddRangeRowRules receives 1 and 29 on this page.
            AddRangeRowRules(ref table, 1, lastColumn + 1, row);
            border.Child = table;
            viewbox.Child = border;
            container.Children.Add(viewbox);
            // As on the other pages, one container with the bordered table is added to Page.
            this.Page.Children.Add(container);
        }

        /// <summary>
        /// Draws only the page header text, not a table. GetTable_Header receives "Varshesh", the
        /// current ChartType and 0. AddCenteredText places the text within the given bounds using
        /// TextFamily09 from a scheme loaded here through LoadFontSchemeWithCount, not from
        /// this.Fonts.
        /// </summary>
        void PrintSahamPage(double left, double right, double top, double bottom, double width, double height)
        {
            string header = DallaRa.GlobalFunction.GetTable_Header("Varshesh", this.ChartType, 0);
            ThemePalette fonts = GlobalState.LoadFontSchemeWithCount();
            AddCenteredText(fonts.TextFamily09, header, left, right, top, bottom, width, height);
        }
    }
}
