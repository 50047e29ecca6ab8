/*
 * Builds one printed page holding a table that compares, for each whole latitude from 0 to 60
 * north, twelve values returned by Panchang.CallAscEnding1ReportForCity against the same twelve
 * values computed for a fixed reference set. The method first derives scale factors and font
 * sizes, lays out the grid columns, title and header, and computes the reference values once. It
 * then installs a fresh SetClass per latitude, recomputes and writes the wrapped minute
 * differences as one row each. Calculation state flows through the shared GlobalFunction.ActiveSet
 * and Astronomy objects, and the Latitudes field is reused, first for header labels and then for
 * latitude strings. Rules are drawn last, and the table is nested through a Border and a Viewbox
 * into the Page.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DallaRa;
using System.Windows.Documents;
using System.Resources;
namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting
    {
        private void BuildAscendantReport3(double left, double right, double top, double bottom, double width, double height)
        {
            double leftValue = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            StartPage();

            BaseOffset = 0;



            ComputeScale(width, height);
            // Only the left and top margins go through ScaleHorizontal and ScaleVertical; the
            // right and bottom margins are used unscaled when the outer grid's margin is set
            // below.
            double leftMargin = ScaleHorizontal(leftValue);
            double topMargin = ScaleVertical(top);
            // The smaller of ScaleX and ScaleY is used for every font size, so text scaled for one
            // axis does not overflow the other.
            double minScale = ScaleX;
            if (ScaleX > ScaleY)
            {
                minScale = ScaleY;
            }
            // Chart types 0 and 11 use BaseSize + 1 for both small and cell text; every other type
            // uses BaseSize + 2 for small text and BaseSize - 2 for cells, giving a 4-point gap
            // between them before scaling.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize + 2 + Padding) * minScale);
                TitleFontSize = (int)((TitleFontBase + Padding) * minScale);
                TitleFontSize2 = (int)((TitleBaseSize + Padding) * minScale);
                CellFontSize = (int)((BaseSize - 2 + Padding) * minScale);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize + 1 + Padding) * minScale);
                TitleFontSize = (int)((TitleFontBase + Padding) * minScale);
                TitleFontSize2 = (int)((TitleBaseSize + Padding) * minScale);
                CellFontSize = (int)((BaseSize + 1 + Padding) * minScale);
            }
            CalculationHelpers helpers = new CalculationHelpers();
            Grid table = new Grid();
            table.Width = width * WidthScale;
            table.Height = height * HeightScale;
            // Column 0 is wider (52 units) for the latitude label; the 13 columns after it are 49
            // units each, 689 units in all, scaled by ScaleX.
            ColumnDefinition column = new ColumnDefinition();
            column.Width = new GridLength(52 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(49 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(49 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(49 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(49 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(49 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(49 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(49 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(49 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(49 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(49 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(49 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(49 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(49 * ScaleX);
            table.ColumnDefinitions.Add(column);


            TextBlock text;

            // rowIndex always holds the index of the last row added, so it starts at -1 and is
            // incremented right after each RowDefinition is added.
            int rowIndex = -1;

            Grid outerGrid = new Grid();
            outerGrid.RowDefinitions.Add(new RowDefinition());
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox viewbox = new Viewbox();

            outerGrid.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);

            outerGrid.Width = width * WidthScale;
            outerGrid.Height = height * HeightScale;
            outerGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            // Stretch.Fill makes the Viewbox scale the finished table to the outer grid's size on
            // both axes independently, so the aspect ratio is not preserved.
            viewbox.Stretch = System.Windows.Media.Stretch.Fill;

            if (ChartType != 0 && ChartType != 11)
            {
                // Header labels: one text segment from the expanded resource followed by the
                // twelve sign names, 13 entries placed in columns 0 to 12 by the header loop.
                Latitudes = new string[] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7], SignNames[0], SignNames[1], SignNames[2], SignNames[3], SignNames[4], SignNames[5], SignNames[6], SignNames[7], SignNames[8], SignNames[9], SignNames[10], SignNames[11] };
            }
            else
            {
                Latitudes = new string[] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tAngularDistance"), ref LanguageResources)[1], SignNames[0], SignNames[1], SignNames[2], SignNames[3], SignNames[4], SignNames[5], SignNames[6], SignNames[7], SignNames[8], SignNames[9], SignNames[10], SignNames[11] };
            }


            string title = "";


            int columnCount = 14;

            if (ChartType == 0)
            {
                title = "Ascendent Ending Correction- Based on Latitude";
            }
            else
            {
                title = "v{kka'kkuqlkj yXu la'k®/ku lkj.kh";
            }

            // Two default (star-sized) rows are added for the title; the title text starts at
            // rowIndex - 1, which is row 0, and spans both rows and all 14 columns.
            table.RowDefinitions.Add(new RowDefinition());
            rowIndex++;

            table.RowDefinitions.Add(new RowDefinition());
            rowIndex++;

            text = new TextBlock();
            text.FontSize = (TitleFontSize);
            text.FontFamily = Fonts.TextFamily08;
            text.FontWeight = FontWeights.Bold;
            text.Foreground = (new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03));
            Grid.SetRow(text, rowIndex - 1);
            Grid.SetRowSpan(text, 2);
            Grid.SetColumn(text, 0);
            Grid.SetColumnSpan(text, 14);
            text.HorizontalAlignment = HorizontalAlignment.Center;
            text.VerticalAlignment = VerticalAlignment.Center;
            text.Text = title;
            table.Children.Add(text);


            double[] baseAscendants = new double[12];

            double[] latitudeAscendants = new double[12];

            DallaRa.Panchang panchang = new DallaRa.Panchang();
            DallaRa.DtType date = new DallaRa.DtType();
            DallaRa.SetClass loopSet = new DallaRa.SetClass();
            DallaRa.SetClass referenceSet = new DallaRa.SetClass();



            // The Astronomy instance is created only when none exists, so an existing one is
            // reused across pages.
            if (Astronomy == null)
            {
                Astronomy = new DallaRa.Astronomy();
            }



            // The reference set is fixed at 23:00N 82:30E, 12:00:00 on the same date used for
            // every latitude row. Its values, computed once, are the baseline every cell is
            // subtracted from.
            referenceSet = new DallaRa.SetClass();
            referenceSet.DOB.StrToDtType("01/07/2001");
            referenceSet.TOB.StrToTmType("12:00:00");
            referenceSet.Latitude.StrToLatLongType("23:00N");
            referenceSet.Longitude.StrToLatLongType("82:30E");
            referenceSet.Zone.StrToLatLongType("82:30E");
            referenceSet.City = "Ujjain";
            referenceSet.Country = "India";
            referenceSet.TCor = 0;

            DallaRa.GlobalFunction.ActiveSet = null;
            // The set is made active before SetAstroData is called, and the same
            // assign-then-SetAstroData order is repeated for every latitude, so the report call
            // runs after each new set is in place.
            DallaRa.GlobalFunction.ActiveSet = referenceSet;

            Astronomy.SetAstroData();


            date.StrToDtType(referenceSet.DOB.DateToStr());

             // Because the parameter is out, the call assigns baseAscendants, and the 12-element
             // array created above is replaced by whatever the call returns.
             panchang.CallAscEnding1ReportForCity(date, out baseAscendants);

            table.RowDefinitions.Add(new RowDefinition());
            rowIndex++;

            // Only the header row gets a fixed height of 18 * ScaleY; title and data rows keep the
            // default star height and share the remaining table height equally.
            table.RowDefinitions[rowIndex].Height = new GridLength(18 * ScaleY);

            for (int col = 0; col < Latitudes.Length; col++)
            {
                text = new TextBlock();
                text.FontSize = (SmallFontSize2);
                text.FontFamily = Fonts.TextFamily11;
                text.FontWeight = FontWeights.Bold;
                text.Foreground = (new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03));
                Grid.SetRow(text, rowIndex);
                Grid.SetColumn(text, col);


                text.HorizontalAlignment = HorizontalAlignment.Center;
                text.VerticalAlignment = VerticalAlignment.Center;

                text.Text = Latitudes[col];

                table.Children.Add(text);
            }



            // From here Latitudes holds 61 latitude strings, one per whole degree, indexed
            // directly by the loop counter below.
            Latitudes = new string[] { "00:00N", "01:00N", "02:00N", "03:00N", "04:00N", "05:00N", "06:00N", "07:00N", "08:00N", "09:00N", "10:00N", "11:00N", "12:00N", "13:00N", "14:00N", "15:00N", "16:00N", "17:00N", "18:00N" , "19:00N", "20:00N", "21:00N", "22:00N", "23:00N", "24:00N", "25:00N", "26:00N", "27:00N", "28:00N", "29:00N", "30:00N", "31:00N", "32:00N", "33:00N", "34:00N", "35:00N", "36:00N", "37:00N", "38:00N", "39:00N", "40:00N", "41:00N", "42:00N", "43:00N", "44:00N", "45:00N", "46:00N", "47:00N", "48:00N", "49:00N", "50:00N", "51:00N", "52:00N", "53:00N", "54:00N", "55:00N", "56:00N", "57:00N", "58:00N", "59:00N", "60:00N"};


            Run run = new Run();

            for (int degree = 0; degree <= 60; degree++)
            {

                // A new set is built on each pass, its latitude first set to 00:00N and then
                // overwritten with Latitudes[degree]; the longitude, zone and date stay the same
                // for every row.
                DallaRa.SetClass latitudeSet = new DallaRa.SetClass();
                latitudeSet.DOB.StrToDtType("01/07/2001");
                latitudeSet.TOB.StrToTmType("00:00:00");
                latitudeSet.Latitude.StrToLatLongType("00:00N");
                latitudeSet.Longitude.StrToLatLongType("82:30E");
                latitudeSet.Zone.StrToLatLongType("82:30E");
                latitudeSet.City = "Agartala";
                latitudeSet.Country = "India";
                latitudeSet.TCor = 0;
                latitudeSet.Latitude.StrToLatLongType(Latitudes[degree]);


                DallaRa.GlobalFunction.ActiveSet = null;
                DallaRa.GlobalFunction.ActiveSet = latitudeSet;

                Astronomy.SetAstroData();



                date.StrToDtType(latitudeSet.DOB.DateToStr());

                // latitudeAscendants is reassigned on each pass, so each row compares only that
                // latitude's values with the single baseline array.
                panchang.CallAscEnding1ReportForCity(date, out latitudeAscendants);


                int baseMinutes = 0;

                int latitudeMinutes = 0;

                int difference = 0;

                table.RowDefinitions.Add(new RowDefinition());
                rowIndex++;

                text = new TextBlock();
                text.Foreground = (new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05));
                Grid.SetRow(text, rowIndex);
                Grid.SetColumn(text, 0);
                text.HorizontalAlignment = HorizontalAlignment.Center;
                text.VerticalAlignment = VerticalAlignment.Center;

                // The row label is the degree padded to two digits (7 becomes "07"), then a
                // half-size superscript "o" as a degree mark, then segment 0 of the direction
                // labels in the small font.
                run = new Run();
                run.Text = degree.ToString("D2");
                run.FontSize = CellFontSize;
                run.FontFamily = Fonts.TextFamily25;
                text.Inlines.Add(run);

                run = new Run("o");
                run.BaselineAlignment = BaselineAlignment.Superscript;
                run.FontSize = CellFontSize * 0.5;
                run.FontFamily = Fonts.TextFamily25;
                text.Inlines.Add(run);

                run = new Run();

                run.Text = " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[0];

                run.FontSize = SmallFontSize2;
                run.FontFamily = Fonts.TextFamily05;
                text.Inlines.Add(run);

                table.Children.Add(text);

                // Data cells go in columns 1 to 12, one per value index; column 0 holds the
                // latitude label.
                for (int col = 0; col < 12; col++)
                {
                    {
                        helpers.ToTotalMinutes(baseAscendants[col], out baseMinutes);
                        helpers.ToTotalMinutes(latitudeAscendants[col], out latitudeMinutes);

                        // Both values are converted to whole minutes by ToTotalMinutes, and the
                        // difference is folded onto a 1440-minute cycle so the shorter way round
                        // is kept. Example: base 1430 and latitude value 10 give -1420, which is
                        // below -720, so 1440 is added and 20 is shown.
                        difference = latitudeMinutes - baseMinutes;

                        if (difference < -720)
                        {
                            difference = difference + 1440;
                        }
                        else if (difference > 720)
                        {
                            difference = difference - 1440;
                        }
                    }

                    text = new TextBlock();
                    text.FontSize = CellFontSize;
                    text.FontFamily = Fonts.TextFamily25;
                    text.Foreground = (new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10));
                    Grid.SetRow(text, rowIndex);
                    Grid.SetColumn(text, col + 1);
                    // Cells are right-aligned with a 3-unit right margin, so numbers of different
                    // widths line up on their last digit.
                    text.Margin = new Thickness(0, 0, 3, 0);
                    text.HorizontalAlignment = HorizontalAlignment.Right;
                    text.VerticalAlignment = VerticalAlignment.Center;

                    text.Text = Convert.ToString(difference);



                    table.Children.Add(text);
                }
            }

            // A 1-unit rule drawn with VerticalAlignment.Top in row 2 sits above the header; the
            // next one, in row 3, separates the header from the 00° row.
            Border line = new Border();
            line.BorderThickness = new Thickness(0, 0, 0, 1);
            line.CornerRadius = new CornerRadius(BorderRadius);
            line.BorderBrush = (new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31));
            line.HorizontalAlignment = HorizontalAlignment.Stretch;
            line.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(line, 2);
            Grid.SetColumn(line, 0);
            Grid.SetColumnSpan(line, 14);

            table.Children.Add(line);


            line = new Border();
            line.BorderThickness = new Thickness(0, 0, 0, 1);
            line.CornerRadius = new CornerRadius(BorderRadius);
            line.BorderBrush = (new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31));
            line.HorizontalAlignment = HorizontalAlignment.Stretch;
            line.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(line, 3);
            Grid.SetColumn(line, 0);
            Grid.SetColumnSpan(line, 14);

            table.Children.Add(line);

            // After the loop rowIndex is 63 (two title rows, one header row, 61 data rows), so
            // band runs from 1 to 11. Row band * 5 + 3 is the row for degree band * 5, and the
            // bottom-aligned thin rule falls under 05°, 10° and so on up to 55°.
            for (int band = 1; band < rowIndex / 5; band++)
            {
                line = new Border();
                line.BorderThickness = new Thickness(0, 0, 0, 0.5);
                line.CornerRadius = new CornerRadius(BorderRadius);
                line.BorderBrush = (new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor34));
                line.HorizontalAlignment = HorizontalAlignment.Stretch;
                line.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(line, band * 5 + 3);
                Grid.SetColumn(line, 0);
                Grid.SetColumnSpan(line, 14);

                table.Children.Add(line);
            }


            // Each of the 14 columns gets a 0.5-unit rule on its right edge, starting at the
            // header row, so the title rows stay undivided.
            for (int columnIndex = 0; columnIndex < 14; columnIndex++)
            {
                line = new Border();
                line.BorderThickness = new Thickness(0.5, 0, 0, 0);
                line.BorderBrush = (new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31));
                line.HorizontalAlignment = HorizontalAlignment.Right;
                line.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(line, 2);
                Grid.SetColumn(line, columnIndex);
                Grid.SetRowSpan(line, rowIndex);
                table.Children.Add(line);
            }

            // Without the frame, the outer right, left and bottom edges are drawn as separate
            // rules. With BordersEnabled set, the frame border below supplies them instead.
            if (!BordersEnabled)
            {
                line = new Border();
                line.BorderThickness = new Thickness(1, 0, 0, 0);
                line.BorderBrush = (new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31));
                line.HorizontalAlignment = HorizontalAlignment.Right;
                line.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(line, 2);
                Grid.SetColumn(line, 13);
                Grid.SetRowSpan(line, rowIndex + 1);
                table.Children.Add(line);


                line = new Border();
                line.BorderThickness = new Thickness(1, 0, 0, 0);
                line.BorderBrush = (new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31));
                line.HorizontalAlignment = HorizontalAlignment.Left;
                line.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(line, 2);
                Grid.SetColumn(line, 0);
                Grid.SetRowSpan(line, rowIndex + 1);
                table.Children.Add(line);

                line = new Border();
                line.BorderThickness = new Thickness(0, 0, 0, 1);
                line.CornerRadius = new CornerRadius(BorderRadius);
                line.BorderBrush = (new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31));
                line.HorizontalAlignment = HorizontalAlignment.Stretch;
                line.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(line, rowIndex);
                Grid.SetColumn(line, 0);
                Grid.SetColumnSpan(line, 14);

                table.Children.Add(line);
            }


            // When BordersEnabled is false the frame keeps its default zero border and only acts
            // as the container between the table and the Viewbox.
            Border frame = new Border();
            if (BordersEnabled)
            {
                frame.BorderThickness = new Thickness(1, 1, 1, 1);
                frame.BorderBrush = (new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31));
                frame.CornerRadius = new CornerRadius(BorderRadius);

            }

            // The row-rule helpers get ruleStart + 1 as an argument, and ruleStart itself goes to
            // AddVerticalRules; all four helpers receive the table by reference and run before it
            // is placed in the frame.
            int ruleStart = 9;
            AddVerticalRules(ref table, 4, rowIndex + 1, ruleStart);
            AddRowRules(ref table, new int[] { 1, 2, 3 }, ruleStart + 1, 3);
            AddRangeRowRules(ref table, 5, ruleStart + 1, rowIndex);
            AddVerticalRulesAt(ref table, 3, new int[] { 17, 20, 23 }, 1);

            // The nesting order is table, then frame, then Viewbox, then the outer grid, which is
            // finally added to Page, so everything drawn above is scaled together by the Viewbox.
            frame.Child = table;
            viewbox.Child = frame;
            outerGrid.Children.Add(viewbox);
            Page.Children.Add(outerGrid);
        }
    }
}
