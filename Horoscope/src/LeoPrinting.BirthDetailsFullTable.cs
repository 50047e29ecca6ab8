/*
 * Draws a birth-details panel onto Page as a grid of caption and value text. The rows are sex,
 * date, weekday, time of birth, that time converted by Astronomy.TimeToGhati, country, city,
 * latitude, longitude, zone, two correction values, the ayanamsa name and the nakshatra name.
 * RenderBirthDetails calls ComputeScale first, ahead of every ToPageX, ToPageY, ScaleX and ScaleY
 * use, and then writes the shared font-size fields that each cell reads. Each row follows the same
 * steps: add a RowDefinition, bump the row counter, add a caption TextBlock, then add a value
 * TextBlock that holds either plain text or a number run followed by a smaller unit run. The
 * finished grid is wrapped in a Border, a Viewbox and a positioned container Grid before it joins
 * Page.Children.
 */
using System.Printing;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Threading;
using System.Drawing.Printing;
using Microsoft.Win32;
using System.Data.SQLite;
using CityDB;
using DallaRa;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Takes the panel's edges and size in the caller's units and returns nothing. Its only
        /// output is the container it adds to Page.Children, and nothing is added at all when
        /// AyanamsaIndex is negative. The left and top edges become the container's margin after
        /// page mapping. Right and bottom go into the margin as given. Width and height, multiplied
        /// by WidthScale and HeightScale, size both the container and the table.
        /// </summary>
        private void RenderBirthDetails(double left, double right, double top, double bottom, double width, double height)
        {

            // x, rightMargin and bottomMargin are plain copies of the parameters; they are read
            // only when the container's margin is built.
            double x = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            // BaseOffset is cleared before ComputeScale, so a value left by an earlier render is
            // not carried into this panel.
            BaseOffset = 0;
            // ComputeScale is called with this panel's width and height before any ToPageX,
            // ToPageY, ScaleX or ScaleY use below, so keep it ahead of them.
            ComputeScale(width, height);
            // A negative AyanamsaIndex ends the render before any element is created or added to
            // Page. The same check keeps the AyanamsaNames[AyanamsaIndex] lookup in the ayanamsa
            // row from ever receiving a negative index.
            if (AyanamsaIndex < 0)
            {
                return;
            }
            // Only the left and top edges go through ToPageX and ToPageY. rightMargin and
            // bottomMargin enter the container's Thickness unconverted.
            double marginLeft = ToPageX(x);
            double marginTop = ToPageY(top);
            double scale = ScaleX;
            // Only the font sizes below use the capped scale. The column widths use ScaleX
            // directly, so above ScaleY the columns keep widening while the text stops
            // growing.
            if (ScaleX > ScaleY)
            {
                // scale becomes the smaller of ScaleX and ScaleY. With ScaleX 1.5 and ScaleY 1.2,
                // the fonts below use 1.2.
                scale = ScaleY;
            }

            // These three sizes are class fields rewritten on every render, and the int cast
            // truncates. With BaseSize plus Padding equal to 10 and a scale of 1.25, 12.5 becomes
            // 12. SmallFontSize2 serves word values and unit suffixes, LabelFontSize the captions,
            // and CellFontSize the number-font values.
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            LabelFontSize = (int)((LabelBaseSize + Padding) * scale);
            CellFontSize = (int)((ValueBaseSize + Padding) * scale);
            // value receives each formatted number, from the out parameters of the
            // CalculationHelpers calls below or from LatLongToStrShort, and is then copied into a
            // run.
            string value = string.Empty;
            CalculationHelpers calc = new CalculationHelpers();
            {
                // Rows read labels[0] to labels[13] in the order the pieces are joined here. The
                // order is lBirthDetails pieces 1 to 4, tIshtaphal piece 0, lBirthDetails pieces 5
                // to 11, then AvakhadaTablesOptNm pieces 2 and 3. The pieces are joined with
                // ChartData.Separator and the joined text is split again, so reordering these
                // pieces reorders the row captions.
                string[] labels = ChartData.SplitResourceText(
                    ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[1] + ChartData.Separator +
                    ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[2] + ChartData.Separator +
                    ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[3] + ChartData.Separator +
                    ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[4] + ChartData.Separator +
                    ChartData.SplitResourceText(LanguageResources.GetString("tIshtaphal"), ref LanguageResources)[0] + ChartData.Separator +
                    ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[5] + ChartData.Separator +
                    ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[6] + ChartData.Separator +
                    ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7] + ChartData.Separator +
                    ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[8] + ChartData.Separator +
                    ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[9] + ChartData.Separator +
                    ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[10] + ChartData.Separator +
                    ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[11] + ChartData.Separator +
                    ChartData.SplitResourceText(LanguageResources.GetString("AvakhadaTablesOptNm"), ref LanguageResources)[2] + ChartData.Separator +
                    ChartData.SplitResourceText(LanguageResources.GetString("AvakhadaTablesOptNm"), ref LanguageResources)[3], ref LanguageResources);
                Grid table = new Grid();
                // Width and height are multiplied by WidthScale and HeightScale. A width of 200
                // with WidthScale 1.5 gives 300. The container below receives the same size.
                table.Width = (width) * WidthScale;
                table.Height = (height) * HeightScale;
                // Only columns 0 and 1 are defined, yet value cells call Grid.SetColumn(text, 2).
                // WPF's Grid places an out-of-range column index in its last column, so those
                // values render in column 1.
                ColumnDefinition column = new ColumnDefinition();
                // The design widths 105 and 120 are scaled by ScaleX. At 1.2 they become 126
                // and 144.
                column.Width = new GridLength((105) * ScaleX);
                table.ColumnDefinitions.Add(column);
                column = new ColumnDefinition();
                column.Width = new GridLength((120) * ScaleX);
                table.ColumnDefinitions.Add(column);

                // row starts at -1 and is incremented right after each RowDefinition is added, so
                // it holds the index of the row being filled. After the last row it is 13.
                int row = -1;
                // container is a one-cell Grid whose Margin carries the page position and whose
                // only child is the Viewbox.
                Grid container = new Grid();
                container.RowDefinitions.Add(new RowDefinition());
                container.ColumnDefinitions.Add(new ColumnDefinition());
                Viewbox viewbox = new Viewbox();
                container.Margin = new Thickness(marginLeft, marginTop, rightMargin, bottomMargin);
                container.Width = (width) * WidthScale;
                container.Height = (height) * HeightScale;
                container.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                // The Viewbox occupies the container's single cell, row 0 and column 0.
                Grid.SetRow(viewbox, 0);
                Grid.SetColumn(viewbox, 0);
                viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                // Stretch.Fill scales the bordered table to the container's cell in each direction
                // independently, without keeping its aspect ratio.
                viewbox.Stretch = System.Windows.Media.Stretch.Fill;
                
                table.RowDefinitions.Add(new RowDefinition());
                row++;
                // Every caption cell uses this setup: LabelFontSize, the label font family and
                // style, DegreeColor, left alignment indented by TextIndent, vertical centering
                // and column 0. Value cells differ in using TextColor and the text or number font.
                TextBlock text = new TextBlock();
                text.FontSize = (LabelFontSize);
                text.FontFamily = Fonts.LabelFamily;
                text.FontWeight = ToFontWeight(Fonts.LabelStyle);
                text.FontStyle = ToFontStyle(Fonts.LabelStyle);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Margin = new Thickness(TextIndent, 0, 0, 0);
                text.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 0);
                text.Text = labels[0];
                table.Children.Add(text);

                text = new TextBlock();
                text.FontSize = (SmallFontSize2);
                text.FontFamily = Fonts.TextFamily;
                text.FontWeight = ToFontWeight(Fonts.TextStyle);
                text.FontStyle = ToFontStyle(Fonts.TextStyle);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Margin = new Thickness(TextIndent, 0, 0, 0);
                text.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 2);
                // BirthData.Sex is cast to int and used as an index into SexNames, so each of its
                // values needs a matching entry there.
                text.Text = SexNames[(int)BirthData.Sex];
                table.Children.Add(text);

                table.RowDefinitions.Add(new RowDefinition());
                row++;
                text = new TextBlock();
                text.FontSize = (LabelFontSize);
                text.FontFamily = Fonts.LabelFamily;
                text.FontWeight = ToFontWeight(Fonts.LabelStyle);
                text.FontStyle = ToFontStyle(Fonts.LabelStyle);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Margin = new Thickness(TextIndent, 0, 0, 0);
                text.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 0);
                text.Text = labels[1];
                table.Children.Add(text);

                text = new TextBlock();
                text.FontSize = (CellFontSize);
                text.FontFamily = Fonts.NumberFamily;
                text.FontWeight = ToFontWeight(Fonts.TextStyle);
                text.FontStyle = ToFontStyle(Fonts.TextStyle);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Margin = new Thickness(TextIndent, 0, 0, 0);
                text.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                 Grid.SetRow(text, row);
                Grid.SetColumn(text, 2);
                // The date row shows BirthData.DOB through DateToStr, in the number font at
                // CellFontSize.
                text.Text = BirthData.DOB.DateToStr();
                table.Children.Add(text);

                table.RowDefinitions.Add(new RowDefinition());
                row++;
                text = new TextBlock();
                text.FontSize = (LabelFontSize);
                text.FontFamily = Fonts.LabelFamily;
                text.FontWeight = ToFontWeight(Fonts.LabelStyle);
                text.FontStyle = ToFontStyle(Fonts.LabelStyle);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Margin = new Thickness(TextIndent, 0, 0, 0);
                text.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 0);
                text.Text = labels[2];
                table.Children.Add(text);

                // The weekday index adds BirthData.dZone / 360 to BirthData.DayNum, subtracts one
                // and reduces the result by 7 with FloorRemainder. With DayNum 10 and dZone 0 this
                // gives 9, then 2, so DayNames[2] is shown. The result is cast to short and back
                // to int for the lookup.
                short dayIndex = (short)CalculationHelpers.FloorRemainder(BirthData.DayNum + (BirthData.dZone / 360) - 1, 7);
                text = new TextBlock();
                text.FontSize = (SmallFontSize2);
                text.FontFamily = Fonts.TextFamily;
                text.FontWeight = ToFontWeight(Fonts.TextStyle);
                text.FontStyle = ToFontStyle(Fonts.TextStyle);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Margin = new Thickness(TextIndent, 0, 0, 0);
                text.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 2);
                text.Text = DayNames[(int)dayIndex];
                table.Children.Add(text);

                table.RowDefinitions.Add(new RowDefinition());
                row++;
                text = new TextBlock();
                text.FontSize = (LabelFontSize);
                text.FontFamily = Fonts.LabelFamily;
                text.FontWeight = ToFontWeight(Fonts.LabelStyle);
                text.FontStyle = ToFontStyle(Fonts.LabelStyle);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Margin = new Thickness(TextIndent, 0, 0, 0);
                text.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 0);
                text.Text = labels[3];
                table.Children.Add(text);

                // This value TextBlock sets no font of its own because each Run carries its own.
                // The time from TimeToStrFull uses the number font at CellFontSize. A space and
                // TimeUnitLabels[0] follow in the text font at the smaller SmallFontSize2.
                text = new TextBlock();
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Margin = new Thickness(TextIndent, 0, 0, 0);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 2);
                System.Windows.Documents.Run run = new System.Windows.Documents.Run();
                run.FontFamily = Fonts.NumberFamily;
                run.Text = BirthData.TOB.TimeToStrFull();
                run.FontSize = (CellFontSize);
                run.FontWeight = ToFontWeight(Fonts.TextStyle);
                run.FontStyle = ToFontStyle(Fonts.TextStyle);
                run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                text.Inlines.Add(run);
                 run = new System.Windows.Documents.Run();
                run.FontSize = (SmallFontSize2);
                run.FontFamily = Fonts.TextFamily;
                run.FontWeight = ToFontWeight(Fonts.TextStyle);
                run.FontStyle = ToFontStyle(Fonts.TextStyle);
                run.Text = " " + TimeUnitLabels[0];
                run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                text.Inlines.Add(run);
                table.Children.Add(text);

                table.RowDefinitions.Add(new RowDefinition());
                row++;
                text = new TextBlock();
                text.FontSize = (LabelFontSize);
                text.FontFamily = Fonts.LabelFamily;
                text.FontWeight = ToFontWeight(Fonts.LabelStyle);
                text.FontStyle = ToFontStyle(Fonts.LabelStyle);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Margin = new Thickness(TextIndent, 0, 0, 0);
                text.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 0);
                text.Text = labels[4];
                table.Children.Add(text);

                // Assigning a new DallaRa.Astronomy replaces the instance held in the control's
                // Astronomy member, so anything that reads that member after this render gets this
                // object.
                value = "";
                Astronomy = new DallaRa.Astronomy();
                // TimeToGhati converts the birth date and time, and FormatHourMinuteSecondRound
                // writes the rounded text into value. This row's suffix is TimeUnitLabels[1],
                // while the other time rows use TimeUnitLabels[0].
                double ghati = Astronomy.TimeToGhati(BirthData.DOB, BirthData.TOB);
                calc.FormatHourMinuteSecondRound(ghati, out value);
                text = new TextBlock();
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Margin = new Thickness(TextIndent, 0, 0, 0);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 2);
                run = new System.Windows.Documents.Run();
                run.FontFamily = Fonts.NumberFamily;
                run.Text = value;
                run.FontSize = (CellFontSize);
                run.FontWeight = ToFontWeight(Fonts.TextStyle);
                run.FontStyle = ToFontStyle(Fonts.TextStyle);
                run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                text.Inlines.Add(run);
                 run = new System.Windows.Documents.Run();
                run.FontSize = (SmallFontSize2);
                run.FontFamily = Fonts.TextFamily;
                run.FontWeight = ToFontWeight(Fonts.TextStyle);
                run.FontStyle = ToFontStyle(Fonts.TextStyle);
                run.Text = " " + TimeUnitLabels[1];
                run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                text.Inlines.Add(run);
                table.Children.Add(text);

                table.RowDefinitions.Add(new RowDefinition());
                row++;
                text = new TextBlock();
                text.FontSize = (LabelFontSize);
                text.FontFamily = Fonts.LabelFamily;
                text.FontWeight = ToFontWeight(Fonts.LabelStyle);
                text.FontStyle = ToFontStyle(Fonts.LabelStyle);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Margin = new Thickness(TextIndent, 0, 0, 0);
                text.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 0);
                text.Text = labels[5];
                table.Children.Add(text);

                text = new TextBlock();
                text.FontSize = (CellFontSize);
                text.FontFamily = Fonts.NumberFamily;
                text.FontWeight = ToFontWeight(Fonts.TextStyle);
                text.FontStyle = ToFontStyle(Fonts.TextStyle);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Margin = new Thickness(TextIndent, 0, 0, 0);
                text.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 2);
                // Country here and city in the next row are drawn in the number font at
                // CellFontSize. The other word values use the text font at SmallFontSize2.
                text.Text = BirthData.Country;
                table.Children.Add(text);

                table.RowDefinitions.Add(new RowDefinition());
                row++;
                text = new TextBlock();
                text.FontSize = (LabelFontSize);
                text.FontFamily = Fonts.LabelFamily;
                text.FontWeight = ToFontWeight(Fonts.LabelStyle);
                text.FontStyle = ToFontStyle(Fonts.LabelStyle);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Margin = new Thickness(TextIndent, 0, 0, 0);
                text.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 0);
                text.Text = labels[6];
                table.Children.Add(text);

                text = new TextBlock();
                text.FontSize = (CellFontSize);
                text.FontFamily = Fonts.NumberFamily;
                text.FontWeight = ToFontWeight(Fonts.TextStyle);
                text.FontStyle = ToFontStyle(Fonts.TextStyle);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Margin = new Thickness(TextIndent, 0, 0, 0);
                text.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 2);
                text.Text = BirthData.City;
                table.Children.Add(text);

                table.RowDefinitions.Add(new RowDefinition());
                row++;
                text = new TextBlock();
                text.FontSize = (LabelFontSize);
                text.FontFamily = Fonts.LabelFamily;
                text.FontWeight = ToFontWeight(Fonts.LabelStyle);
                text.FontStyle = ToFontStyle(Fonts.LabelStyle);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Margin = new Thickness(TextIndent, 0, 0, 0);
                text.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 0);
                text.Text = labels[7];
                table.Children.Add(text);

                // The latitude, longitude and zone rows share one shape. LatLongToStrShort gives
                // the number, and the suffix is the full direction word from the
                // DirectionLabelsFullNm resource, indexed by what GlobalFunction.DirectionLbl
                // returns for the value's Direction.
                value = BirthData.Latitude.LatLongToStrShort();
                text = new TextBlock();
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Margin = new Thickness(TextIndent, 0, 0, 0);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 2);
                run = new System.Windows.Documents.Run();
                run.FontFamily = Fonts.NumberFamily;
                run.Text =value;
                run.FontSize = (CellFontSize);
                run.FontWeight = ToFontWeight(Fonts.TextStyle);
                run.FontStyle = ToFontStyle(Fonts.TextStyle);
                run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                text.Inlines.Add(run);
                 run = new System.Windows.Documents.Run();
                run.FontSize = (SmallFontSize2);
                run.FontFamily = Fonts.TextFamily;
                run.FontWeight = ToFontWeight(Fonts.TextStyle);
                run.FontStyle = ToFontStyle(Fonts.TextStyle);
                // The DirectionLabelsFullNm resource is fetched and split anew for each of the
                // three coordinate rows. The Direction value must map to an index within that
                // split list.
                run.Text = " " + ChartData.SplitResourceText(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(BirthData.Latitude.Direction)];
                run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                text.Inlines.Add(run);
                table.Children.Add(text);

                table.RowDefinitions.Add(new RowDefinition());
                row++;
                text = new TextBlock();
                text.FontSize = (LabelFontSize);
                text.FontFamily = Fonts.LabelFamily;
                text.FontWeight = ToFontWeight(Fonts.LabelStyle);
                text.FontStyle = ToFontStyle(Fonts.LabelStyle);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Margin = new Thickness(TextIndent, 0, 0, 0);
                text.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 0);
                text.Text = labels[8];
                table.Children.Add(text);

                // Longitude is formatted exactly as latitude was: LatLongToStrShort for the number
                // and the direction word from its own Direction.
                value = BirthData.Longitude.LatLongToStrShort();
                text = new TextBlock();
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Margin = new Thickness(TextIndent, 0, 0, 0);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 2);
                run = new System.Windows.Documents.Run();
                run.FontFamily = Fonts.NumberFamily;
                run.Text = value;
                run.FontSize = (CellFontSize);
                run.FontWeight = ToFontWeight(Fonts.TextStyle);
                run.FontStyle = ToFontStyle(Fonts.TextStyle);
                run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                text.Inlines.Add(run);
                 run = new System.Windows.Documents.Run();
                run.FontSize = (SmallFontSize2);
                run.FontFamily = Fonts.TextFamily;
                run.FontWeight = ToFontWeight(Fonts.TextStyle);
                run.FontStyle = ToFontStyle(Fonts.TextStyle);
                run.Text = " " + ChartData.SplitResourceText(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(BirthData.Longitude.Direction)];
                run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                text.Inlines.Add(run);
                table.Children.Add(text);

                table.RowDefinitions.Add(new RowDefinition());
                row++;
                text = new TextBlock();
                text.FontSize = (LabelFontSize);
                text.FontFamily = Fonts.LabelFamily;
                text.FontWeight = ToFontWeight(Fonts.LabelStyle);
                text.FontStyle = ToFontStyle(Fonts.LabelStyle);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Margin = new Thickness(TextIndent, 0, 0, 0);
                text.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 0);
                text.Text = labels[9];
                table.Children.Add(text);

                // The zone goes through the same LatLongToStrShort and direction-word lookup as
                // the two coordinates.
                value = BirthData.Zone.LatLongToStrShort();
                text = new TextBlock();
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Margin = new Thickness(TextIndent, 0, 0, 0);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 2);
                run = new System.Windows.Documents.Run();
                run.FontFamily = Fonts.NumberFamily;
                run.Text = value;
                run.FontSize = (CellFontSize);
                run.FontWeight = ToFontWeight(Fonts.TextStyle);
                run.FontStyle = ToFontStyle(Fonts.TextStyle);
                run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                text.Inlines.Add(run);
                 run = new System.Windows.Documents.Run();
                run.FontSize = (SmallFontSize2);
                run.FontFamily = Fonts.TextFamily;
                run.FontWeight = ToFontWeight(Fonts.TextStyle);
                run.FontStyle = ToFontStyle(Fonts.TextStyle);
                run.Text = " " + ChartData.SplitResourceText(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(BirthData.Zone.Direction)];
                run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                text.Inlines.Add(run);
                table.Children.Add(text);

                table.RowDefinitions.Add(new RowDefinition());
                row++;
                text = new TextBlock();
                text.FontSize = (LabelFontSize);
                text.FontFamily = Fonts.LabelFamily;
                text.FontWeight = ToFontWeight(Fonts.LabelStyle);
                text.FontStyle = ToFontStyle(Fonts.LabelStyle);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Margin = new Thickness(TextIndent, 0, 0, 0);
                text.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 0);
                text.Text = labels[10];
                table.Children.Add(text);

                // This row shows TotCor minus TCor and the next row shows TCor alone, so the two
                // displayed values add back to TotCor. With TotCor 0.5 and TCor 0.2 they are 0.3
                // and 0.2 before FormatSignedHms formats them.
                calc.FormatSignedHms((BirthData.TotCor - BirthData.TCor), out value);
                text = new TextBlock();
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Margin = new Thickness(TextIndent, 0, 0, 0);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 2);
                run = new System.Windows.Documents.Run();
                run.FontFamily = Fonts.NumberFamily;
                run.Text = value;
                run.FontSize = (CellFontSize);
                run.FontWeight = ToFontWeight(Fonts.TextStyle);
                run.FontStyle = ToFontStyle(Fonts.TextStyle);
                run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                text.Inlines.Add(run);
                 run = new System.Windows.Documents.Run();
                run.FontSize = (SmallFontSize2);
                run.FontFamily = Fonts.TextFamily;
                run.FontWeight = ToFontWeight(Fonts.TextStyle);
                run.FontStyle = ToFontStyle(Fonts.TextStyle);
                run.Text = " " + TimeUnitLabels[0];
                run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                text.Inlines.Add(run);
                table.Children.Add(text);

                table.RowDefinitions.Add(new RowDefinition());
                row++;
                text = new TextBlock();
                text.FontSize = (LabelFontSize);
                text.FontFamily = Fonts.LabelFamily;
                text.FontWeight = ToFontWeight(Fonts.LabelStyle);
                text.FontStyle = ToFontStyle(Fonts.LabelStyle);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Margin = new Thickness(TextIndent, 0, 0, 0);
                text.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 0);
                text.Text = labels[11];
                table.Children.Add(text);

                // TCor is formatted by the same FormatSignedHms, overwriting value from the
                // previous row, with TimeUnitLabels[0] as its suffix.
                calc.FormatSignedHms(BirthData.TCor, out value);
                text = new TextBlock();
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Margin = new Thickness(TextIndent, 0, 0, 0);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 2);
                run = new System.Windows.Documents.Run();
                run.FontFamily = Fonts.NumberFamily;
                run.Text = value;
                run.FontSize = (CellFontSize);
                run.FontWeight = ToFontWeight(Fonts.TextStyle);
                run.FontStyle = ToFontStyle(Fonts.TextStyle);
                run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                text.Inlines.Add(run);
                 run = new System.Windows.Documents.Run();
                run.FontSize = (SmallFontSize2);
                run.FontFamily = Fonts.TextFamily;
                run.FontWeight = ToFontWeight(Fonts.TextStyle);
                run.FontStyle = ToFontStyle(Fonts.TextStyle);
                run.Text = " " + TimeUnitLabels[0];
                run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                text.Inlines.Add(run);

                table.Children.Add(text);

                table.RowDefinitions.Add(new RowDefinition());
                row++;
                text = new TextBlock();
                text.FontSize = (LabelFontSize);
                text.FontFamily = Fonts.LabelFamily;
                text.FontWeight = ToFontWeight(Fonts.LabelStyle);
                text.FontStyle = ToFontStyle(Fonts.LabelStyle);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Margin = new Thickness(TextIndent, 0, 0, 0);
                text.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 0);
                text.Text = labels[12];
                table.Children.Add(text);

                text = new TextBlock();
             
                text.FontSize = (SmallFontSize2);
                text.FontFamily = Fonts.TextFamily;
                text.FontWeight = ToFontWeight(Fonts.TextStyle);
                text.FontStyle = ToFontStyle(Fonts.TextStyle);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Margin = new Thickness(TextIndent, 0, 0, 0);
                text.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 2);
                // AyanamsaIndex cannot be negative here because of the early return at the start
                // of the method.
                text.Text = AyanamsaNames[AyanamsaIndex];
                table.Children.Add(text);

                table.RowDefinitions.Add(new RowDefinition());
                row++;
                text = new TextBlock();
                text.FontSize = (LabelFontSize);
                text.FontFamily = Fonts.LabelFamily;
                text.FontWeight = ToFontWeight(Fonts.LabelStyle);
                text.FontStyle = ToFontStyle(Fonts.LabelStyle);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Margin = new Thickness(TextIndent, 0, 0, 0);
                text.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 0);
                text.Text = labels[13];
                table.Children.Add(text);

                text = new TextBlock();
          
                text.FontSize = (SmallFontSize2);
                text.FontFamily = Fonts.TextFamily;
                text.FontWeight = ToFontWeight(Fonts.TextStyle);
                text.FontStyle = ToFontStyle(Fonts.TextStyle);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Margin = new Thickness(TextIndent, 0, 0, 0);
                text.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 2);
                // NakshatraIndex must lie within NakshatraNames3 when this runs, since the array
                // access throws on an index outside it.
                text.Text = NakshatraNames3[NakshatraIndex];
                table.Children.Add(text);

                // The Border is created in every case and always wraps the table. When ShowBorders
                // is false it keeps its default zero thickness and no brush, so it draws no
                // outline.
                System.Windows.Controls.Border border = new System.Windows.Controls.Border();
                if (ShowBorders)
                {
                    border.BorderThickness = new Thickness(1, 1, 1, 1);
                    border.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                    border.CornerRadius = new CornerRadius(BorderRadius);
                }

                // With row at 13 after the last row, AddVerticalRules receives 0, 14 (the row
                // count) and column 1, and AddRangeRowRules receives 0, column 2 and 13. Both
                // calls come after every row is added. Because table is passed by ref, whatever
                // table holds after these calls is what gets wrapped next.
                int ruleColumn = 1;
                AddVerticalRules(ref table, 0, row + 1, ruleColumn);
                AddRangeRowRules(ref table, 0, ruleColumn + 1, row);

                // The nesting is table inside Border inside Viewbox inside container. Only the
                // container is added to Page.Children, so it is this method's entire output.
                border.Child = table;
                viewbox.Child = border;
                container.Children.Add(viewbox);
                Page.Children.Add(container);

            }
        }
    }
}
