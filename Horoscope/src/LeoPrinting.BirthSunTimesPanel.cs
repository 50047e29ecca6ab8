/*
 * Builds a two-column printed panel of place and sun values for the active chart data set and adds
 * it to the page. It first calls InitPageScale with the page size and then derives the shared
 * font-size fields from ScaleX and ScaleY, so those calls must come before any text is made.
 * Sunrise, sunset and the equation of time all come from the same DayNum. Ten label/value rows are
 * then filled into a fixed-width grid: latitude, longitude, zone, two time corrections, equation
 * of time, Rlst, sunrise, sunset and day length. The grid goes either into a framed box with drawn
 * rules or onto the page bare, in each case inside a stretching Viewbox within a margin-carrying
 * host grid.
 */
using DallaRa;
using PdfSharp.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Returns nothing; its result is the host grid appended to this.Page and the five
        /// font-size fields it overwrites. left and top pass through ToLeftMargin and ToTopMargin.
        /// right and bottom are used unchanged as the host grid's right and bottom margins. width
        /// and height are multiplied by WidthScale and HeightScale to size both the table grid and
        /// the host grid.
        /// </summary>
        private void BuildDetailsPanel3(double left, double right, double top, double bottom, double width, double height)
        {
            double leftEdge = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            // Sets the shared BaseOffset field to zero before the scale and margin calls below, so
            // this panel is laid out from a zero offset, whatever an earlier panel left there.
            BaseOffset = 0;
            // Must run before ScaleX or ScaleY is read, because every size in this method is
            // computed from them after this call.
            InitPageScale(width, height);
            // Only the left and top edges are converted. The right and bottom values reach the
            // Margin of the host grid as passed in, so the four sides are not in the same terms
            // unless the caller makes them so.
            double leftMargin = ToLeftMargin(leftEdge);
            double topMargin = ToTopMargin(top);
            double scale = ScaleX;
            // The cap applies only to the font sizes below. Column widths and the unboxed rule
            // widths still use the uncapped ScaleX. On a large page the columns keep widening
            // while the text stops growing.
            if (ScaleX > ScaleY) { scale = ScaleY; }
            // Each size is (base + Padding) * scale, truncated toward zero by the int cast. For a
            // base of 10, Padding of 2 and scale 1.5 this gives 18. With scale 1.45 it gives 17.4,
            // which becomes 17. These are class fields, so anything drawn after this call sees the
            // sizes set here.
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * scale);
            LabelFontSize = (int)((LabelFontBase + Padding) * scale);
            TitleFontSize2 = (int)((TitleFontBase + Padding) * scale);
            CellFontSize = (int)((ValueBaseSize + Padding) * scale);
            // The helper object formats the signed time values below through FormatSignedHms,
            // which hands the text back through its out parameter into valueText.
            CalculationHelpers helpers = new CalculationHelpers();
            // All three astronomical values are taken for the same DayNum of
            // GlobalFunction.ActiveSet, so the table is only as current as that set when this
            // method runs.
            double equationOfTime = Astronomy.EquTime(DallaRa.GlobalFunction.ActiveSet.DayNum);
            double sunrise = Astronomy.SunRise(DallaRa.GlobalFunction.ActiveSet.DayNum);
            double sunset = Astronomy.SunSet(DallaRa.GlobalFunction.ActiveSet.DayNum);
            // Day length is the difference of the two TimeNum values. With 18.5 for sunset and
            // 6.25 for sunrise it is 12.25 in the same unit. A sunset value below the sunrise
            // value yields a negative number, which later passes through the signed formatter
            // rather than being wrapped.
            double dayLength = Astronomy.TimeNum(sunset) - Astronomy.TimeNum(sunrise);
            // One string is reused for every row. Each value row overwrites it just before its
            // TextBlock is built, so row order and the assignment before each block must stay
            // paired.
            string valueText = "";
            // Picks single segments from four resource strings, joins them with
            // GlobalState.SegmentSeparator and expands the joined text again, so every row reads
            // one flat array. In joining order, labels[0] to labels[4] come from lBirthDetails
            // segments 7 to 11, labels[5] to labels[8] from lSeasons 0 to 3, and labels[9] from
            // lSeasons segment 6. This holds only while each picked segment expands back to
            // exactly one item. Only indexes 0 through 9 are read below.
            string[] labels = GlobalState.ExpandTemplateSegments(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[8] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[9] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[10] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[11] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lSeasons"), ref LanguageResources)[0] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lSeasons"), ref LanguageResources)[1] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lSeasons"), ref LanguageResources)[2] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lSeasons"), ref LanguageResources)[3] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lSeasons"), ref LanguageResources)[6] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lSeasons"), ref LanguageResources)[7] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lSeasons"), ref LanguageResources)[8] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lSeasons"), ref LanguageResources)[9] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnBirthDetailStr"), ref LanguageResources)[6] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnBirthDetailStr"), ref LanguageResources)[7] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnBalanceDashaStr"), ref LanguageResources)[0], ref LanguageResources);
            // The table grid gets the same scaled size as the host grid. Its rows use the default
            // star height, so they share this height equally; at a scaled height of 500 each of
            // the ten rows is 50 high.
            Grid grd = new Grid
            {
                Width = width * WidthScale,
                Height = height * HeightScale
            };
            // The two columns have fixed widths, 125 and 135 times ScaleX (250 and 270 at
            // ScaleX 2). They use no star sizing, so they do not stretch to fill grd's width.
            ColumnDefinition cd = new ColumnDefinition
            {
                Width = new GridLength(125 * ScaleX)
            };
            grd.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition
            {
                Width = new GridLength(135 * ScaleX)
            };
            grd.ColumnDefinitions.Add(cd);
            // Starts at -1 because every row increments it before placing its cells, so the first
            // row is 0. After the ten rows it is 9, and the boxed branch relies on that final
            // value.
            int rwNo = -1;
            // The single-cell host grid carries the page margins and scaled size. Its only child
            // is the Viewbox, which holds either the table grid or the framed box around it.
            Grid g = new Grid();
            g.RowDefinitions.Add(new RowDefinition());
            g.ColumnDefinitions.Add(new ColumnDefinition());
            // With Stretch.Fill, WPF's Viewbox scales its child to fill the space it is given on
            // both axes independently, so the table may be stretched out of proportion instead of
            // keeping its aspect ratio.
            Viewbox v = new Viewbox();
            g.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
            g.Width = width * WidthScale; g.Height = height * HeightScale;
            g.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            // Places the Viewbox in the one cell of the host grid; the attached row and column are
            // set here, before the Viewbox is added to that grid at the end.
            System.Windows.Controls.Grid.SetRow(v, 0); System.Windows.Controls.Grid.SetColumn(v, 0);
            v.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; v.Stretch = System.Windows.Media.Stretch.Fill;
            // Each row follows the same order: add a RowDefinition, advance rwNo, then build the
            // label block in column 0 and the value block in column 1. Skipping the RowDefinition
            // would leave the cells pointing at a row index the grid does not have.
            grd.RowDefinitions.Add(new RowDefinition());
            rwNo = rwNo + 1;
            // The label block carries the size, weight, style and colour. The Run inside sets only
            // text and family, so it inherits the rest from this block.
            TextBlock txtBlock = new TextBlock
            {
                FontSize = LabelFontSize,
                FontFamily = Fonts.LabelFamily,
                FontWeight = GetFontWeight(Fonts.LabelStyle),
                FontStyle = GetFontStyle(Fonts.LabelStyle),
                HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                Margin = new Thickness(TextIndent, 0, 0, 0),
                VerticalAlignment = VerticalAlignment.Center,
                Foreground = new SolidColorBrush(GlobalState.DefaultScheme.LabelColor)
            };
            System.Windows.Controls.Grid.SetRow(txtBlock, rwNo); System.Windows.Controls.Grid.SetColumn(txtBlock, 0);
            // The first label comes from labels[0], the first of the lBirthDetails segments picked
            // above.
            Run run = new Run { Text = labels[0], FontFamily = Fonts.LabelFamily }; txtBlock.Inlines.Add(run);
            Border border = new Border();
            // In the unboxed layout each label ends with a thin rule in place of grid lines. The
            // rule is a Border 1 unit high with only a 0.25 top edge, added inline after the label
            // text. Its width matches the 125 * ScaleX label column.
            if (!BoxedLayout)
            {
                border.Width = 125 * ScaleX;
                border.Height = 1;
                border.BorderThickness = new Thickness(0, 0.25, 0, 0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LabelColor);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Center;
                border.Margin = new Thickness(3, 0, 1, 0);
                txtBlock.Inlines.Add(border);
            }
            // The label block is added to the grid before the value is computed; each block
            // carries its own row and column, so the order of Children does not affect placement.
            grd.Children.Add(txtBlock);
            // Latitude uses the short lat/long text form. Its direction is added as a separate,
            // smaller run after it rather than being part of this string.
            valueText = GlobalFunction.ActiveSet.Latitude.LatLongToStrShort();
            // The value block sets no FontSize or Foreground. Every Run added to it brings its own
            // size and colour, so the separator, the value and the unit can differ.
            txtBlock = new TextBlock
            {
                FontWeight = GetFontWeight(Fonts.ValueStyle),
                FontStyle = GetFontStyle(Fonts.ValueStyle),
                HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                Margin = new Thickness(TextIndent, 0, 0, 0),
                VerticalAlignment = VerticalAlignment.Center
            };
            System.Windows.Controls.Grid.SetRow(txtBlock, rwNo); System.Windows.Controls.Grid.SetColumn(txtBlock, 1);
            // Three runs make up each value cell: the ": " separator in the label colour, the
            // value text in the value colour at CellFontSize, and a unit or direction word at the
            // smaller SmallFontSize2.
            run = new Run { FontFamily = Fonts.ValueFamily, Text = ": ", FontSize = CellFontSize, Foreground = new SolidColorBrush(GlobalState.DefaultScheme.LabelColor) }; txtBlock.Inlines.Add(run);
            run = new Run { FontFamily = Fonts.ValueFamily, Text = valueText, FontSize = CellFontSize, Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor) }; txtBlock.Inlines.Add(run);
            // The direction word is taken by expanding the DirectionLabelsFullNm resource and
            // indexing it with the integer form of DirectionLbl for the latitude's Direction. The
            // resulting index must be within the expanded array or the lookup throws.
            run = new Run { FontFamily = Fonts.UnitFamily, Text = " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)], FontSize = SmallFontSize2, Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor) }; txtBlock.Inlines.Add(run);
            grd.Children.Add(txtBlock);
            // The second row, longitude, repeats the latitude pattern with the longitude value and
            // its own direction.
            grd.RowDefinitions.Add(new RowDefinition());
            rwNo = rwNo + 1;
            txtBlock = new TextBlock
            {
                FontSize = LabelFontSize,
                FontFamily = Fonts.LabelFamily,
                FontWeight = GetFontWeight(Fonts.LabelStyle),
                FontStyle = GetFontStyle(Fonts.LabelStyle),
                HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                Margin = new Thickness(TextIndent, 0, 0, 0),
                VerticalAlignment = VerticalAlignment.Center,
                Foreground = new SolidColorBrush(GlobalState.DefaultScheme.LabelColor)
            };
            System.Windows.Controls.Grid.SetRow(txtBlock, rwNo); System.Windows.Controls.Grid.SetColumn(txtBlock, 0);
            run = new Run { Text = labels[1], FontFamily = Fonts.LabelFamily }; txtBlock.Inlines.Add(run);
            if (!BoxedLayout)
            {
                // A fresh Border is made for every row. In WPF an element can have only one
                // parent, so the Border already placed in an earlier row cannot be added again.
                border = new Border();
                border.Width = 125 * ScaleX;
                border.Height = 1;
                border.BorderThickness = new Thickness(0, 0.25, 0, 0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LabelColor);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Center;
                border.Margin = new Thickness(3, 0, 1, 0);
                txtBlock.Inlines.Add(border);
            }
            grd.Children.Add(txtBlock);
            // Longitude text, formatted the same short way as latitude.
            valueText = GlobalFunction.ActiveSet.Longitude.LatLongToStrShort();
            txtBlock = new TextBlock
            {
                FontWeight = GetFontWeight(Fonts.ValueStyle),
                FontStyle = GetFontStyle(Fonts.ValueStyle),
                HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                Margin = new Thickness(TextIndent, 0, 0, 0),
                VerticalAlignment = VerticalAlignment.Center
            };
            System.Windows.Controls.Grid.SetRow(txtBlock, rwNo); System.Windows.Controls.Grid.SetColumn(txtBlock, 1);
            run = new Run { FontFamily = Fonts.ValueFamily, Text = ": ", FontSize = CellFontSize, Foreground = new SolidColorBrush(GlobalState.DefaultScheme.LabelColor) }; txtBlock.Inlines.Add(run);
            run = new Run { FontFamily = Fonts.ValueFamily, Text = valueText, FontSize = CellFontSize, Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor) }; txtBlock.Inlines.Add(run);
            // Same direction lookup as the latitude row, here driven by the longitude's Direction.
            run = new Run { FontFamily = Fonts.UnitFamily, Text = " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction)], FontSize = SmallFontSize2, Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor) }; txtBlock.Inlines.Add(run);
            grd.Children.Add(txtBlock);
            // The third row shows the zone value.
            grd.RowDefinitions.Add(new RowDefinition());
            rwNo = rwNo + 1;
            txtBlock = new TextBlock
            {
                FontSize = LabelFontSize,
                FontFamily = Fonts.LabelFamily,
                FontWeight = GetFontWeight(Fonts.LabelStyle),
                FontStyle = GetFontStyle(Fonts.LabelStyle),
                HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                Margin = new Thickness(TextIndent, 0, 0, 0),
                VerticalAlignment = VerticalAlignment.Center,
                Foreground = new SolidColorBrush(GlobalState.DefaultScheme.LabelColor)
            };
            System.Windows.Controls.Grid.SetRow(txtBlock, rwNo); System.Windows.Controls.Grid.SetColumn(txtBlock, 0);
            run = new Run { Text = labels[2], FontFamily = Fonts.LabelFamily }; txtBlock.Inlines.Add(run);
            if (!BoxedLayout)
            {
                border = new Border();
                border.Width = 125 * ScaleX;
                border.Height = 1;
                border.BorderThickness = new Thickness(0, 0.25, 0, 0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LabelColor);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Center;
                border.Margin = new Thickness(3, 0, 1, 0);
                txtBlock.Inlines.Add(border);
            }
            grd.Children.Add(txtBlock);
            // The zone is formatted with the same lat/long method and followed by a direction
            // word, just like the two coordinates.
            valueText = GlobalFunction.ActiveSet.Zone.LatLongToStrShort();
            txtBlock = new TextBlock
            {
                FontWeight = GetFontWeight(Fonts.ValueStyle),
                FontStyle = GetFontStyle(Fonts.ValueStyle),
                HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                Margin = new Thickness(TextIndent, 0, 0, 0),
                VerticalAlignment = VerticalAlignment.Center
            };
            System.Windows.Controls.Grid.SetRow(txtBlock, rwNo); System.Windows.Controls.Grid.SetColumn(txtBlock, 1);
            run = new Run { FontFamily = Fonts.ValueFamily, Text = ": ", FontSize = CellFontSize, Foreground = new SolidColorBrush(GlobalState.DefaultScheme.LabelColor) }; txtBlock.Inlines.Add(run);
            run = new Run { FontFamily = Fonts.ValueFamily, Text = valueText, FontSize = CellFontSize, Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor) }; txtBlock.Inlines.Add(run);
            run = new Run { FontFamily = Fonts.UnitFamily, Text = " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Zone.Direction)], FontSize = SmallFontSize2, Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor) }; txtBlock.Inlines.Add(run);
            grd.Children.Add(txtBlock);
            // The fourth row shows the part of the total correction that is left after TCor is
            // removed.
            grd.RowDefinitions.Add(new RowDefinition());
            rwNo = rwNo + 1;
            txtBlock = new TextBlock
            {
                FontSize = LabelFontSize,
                FontFamily = Fonts.LabelFamily,
                FontWeight = GetFontWeight(Fonts.LabelStyle),
                FontStyle = GetFontStyle(Fonts.LabelStyle),
                HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                Margin = new Thickness(TextIndent, 0, 0, 0),
                VerticalAlignment = VerticalAlignment.Center,
                Foreground = new SolidColorBrush(GlobalState.DefaultScheme.LabelColor)
            };
            System.Windows.Controls.Grid.SetRow(txtBlock, rwNo); System.Windows.Controls.Grid.SetColumn(txtBlock, 0);
            run = new Run { Text = labels[3], FontFamily = Fonts.LabelFamily }; txtBlock.Inlines.Add(run);
            if (!BoxedLayout)
            {
                border = new Border();
                border.Width = 125 * ScaleX;
                border.Height = 1;
                border.BorderThickness = new Thickness(0, 0.25, 0, 0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LabelColor);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Center;
                border.Margin = new Thickness(3, 0, 1, 0);
                txtBlock.Inlines.Add(border);
            }
            grd.Children.Add(txtBlock);
            // Shows TotCor minus TCor. The next row shows TCor itself, so the two displayed values
            // add back to TotCor. With TotCor 0.5 and TCor 0.2 the rows show 0.3 and 0.2, each in
            // signed hours-minutes-seconds form.
            helpers.FormatSignedHms(GlobalFunction.ActiveSet.TotCor - GlobalFunction.ActiveSet.TCor, out valueText);
            txtBlock = new TextBlock
            {
                FontWeight = GetFontWeight(Fonts.ValueStyle),
                FontStyle = GetFontStyle(Fonts.ValueStyle),
                HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                Margin = new Thickness(TextIndent, 0, 0, 0),
                VerticalAlignment = VerticalAlignment.Center
            };
            System.Windows.Controls.Grid.SetRow(txtBlock, rwNo); System.Windows.Controls.Grid.SetColumn(txtBlock, 1);
            run = new Run { FontFamily = Fonts.ValueFamily, Text = ": ", FontSize = CellFontSize, Foreground = new SolidColorBrush(GlobalState.DefaultScheme.LabelColor) }; txtBlock.Inlines.Add(run);
            run = new Run { FontFamily = Fonts.ValueFamily, Text = valueText, FontSize = CellFontSize, Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor) }; txtBlock.Inlines.Add(run);
            // Every time-valued row ends with TimeUnitLabels[0] as its unit word; the first three
            // rows use direction words instead.
            run = new Run { FontFamily = Fonts.UnitFamily, Text = " " + TimeUnitLabels[0], FontSize = SmallFontSize2, Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor) }; txtBlock.Inlines.Add(run);
            grd.Children.Add(txtBlock);
            grd.RowDefinitions.Add(new RowDefinition());
            rwNo = rwNo + 1;
            txtBlock = new TextBlock
            {
                FontSize = LabelFontSize,
                FontFamily = Fonts.LabelFamily,
                FontWeight = GetFontWeight(Fonts.LabelStyle),
                FontStyle = GetFontStyle(Fonts.LabelStyle),
                HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                Margin = new Thickness(TextIndent, 0, 0, 0),
                VerticalAlignment = VerticalAlignment.Center,
                Foreground = new SolidColorBrush(GlobalState.DefaultScheme.LabelColor)
            };
            System.Windows.Controls.Grid.SetRow(txtBlock, rwNo); System.Windows.Controls.Grid.SetColumn(txtBlock, 0);
            run = new Run { Text = labels[4], FontFamily = Fonts.LabelFamily }; txtBlock.Inlines.Add(run);
            if (!BoxedLayout)
            {
                border = new Border();
                border.Width = 125 * ScaleX;
                border.Height = 1;
                border.BorderThickness = new Thickness(0, 0.25, 0, 0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LabelColor);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Center;
                border.Margin = new Thickness(3, 0, 1, 0);
                txtBlock.Inlines.Add(border);
            }
            grd.Children.Add(txtBlock);
            // TCor on its own, as the second half of the split shown in the row above.
            helpers.FormatSignedHms(GlobalFunction.ActiveSet.TCor, out valueText);
            txtBlock = new TextBlock
            {
                FontWeight = GetFontWeight(Fonts.ValueStyle),
                FontStyle = GetFontStyle(Fonts.ValueStyle),
                HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                Margin = new Thickness(TextIndent, 0, 0, 0),
                VerticalAlignment = VerticalAlignment.Center
            };
            System.Windows.Controls.Grid.SetRow(txtBlock, rwNo); System.Windows.Controls.Grid.SetColumn(txtBlock, 1);
            run = new Run { FontFamily = Fonts.ValueFamily, Text = ": ", FontSize = CellFontSize, Foreground = new SolidColorBrush(GlobalState.DefaultScheme.LabelColor) }; txtBlock.Inlines.Add(run);
            run = new Run { FontFamily = Fonts.ValueFamily, Text = valueText, FontSize = CellFontSize, Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor) }; txtBlock.Inlines.Add(run);
            run = new Run { FontFamily = Fonts.UnitFamily, Text = " " + TimeUnitLabels[0], FontSize = SmallFontSize2, Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor) }; txtBlock.Inlines.Add(run);
            grd.Children.Add(txtBlock);
            grd.RowDefinitions.Add(new RowDefinition());
            rwNo = rwNo + 1;
            txtBlock = new TextBlock
            {
                FontSize = LabelFontSize,
                FontFamily = Fonts.LabelFamily,
                FontWeight = GetFontWeight(Fonts.LabelStyle),
                FontStyle = GetFontStyle(Fonts.LabelStyle),
                HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                Margin = new Thickness(TextIndent, 0, 0, 0),
                VerticalAlignment = VerticalAlignment.Center,
                Foreground = new SolidColorBrush(GlobalState.DefaultScheme.LabelColor)
            };
            System.Windows.Controls.Grid.SetRow(txtBlock, rwNo); System.Windows.Controls.Grid.SetColumn(txtBlock, 0);
            run = new Run { Text = labels[5], FontFamily = Fonts.LabelFamily }; txtBlock.Inlines.Add(run);
            if (!BoxedLayout)
            {
                border = new Border();
                border.Width = 125 * ScaleX;
                border.Height = 1;
                border.BorderThickness = new Thickness(0, 0.25, 0, 0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LabelColor);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Center;
                border.Margin = new Thickness(3, 0, 1, 0);
                txtBlock.Inlines.Add(border);
            }
            grd.Children.Add(txtBlock);
            // The equation of time computed from DayNum at the start of the method, formatted as a
            // signed value.
            helpers.FormatSignedHms(equationOfTime, out valueText);
            txtBlock = new TextBlock
            {
                FontWeight = GetFontWeight(Fonts.ValueStyle),
                FontStyle = GetFontStyle(Fonts.ValueStyle),
                HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                Margin = new Thickness(TextIndent, 0, 0, 0),
                VerticalAlignment = VerticalAlignment.Center
            };
            System.Windows.Controls.Grid.SetRow(txtBlock, rwNo); System.Windows.Controls.Grid.SetColumn(txtBlock, 1);
            run = new Run { FontFamily = Fonts.ValueFamily, Text = ": ", FontSize = CellFontSize, Foreground = new SolidColorBrush(GlobalState.DefaultScheme.LabelColor) }; txtBlock.Inlines.Add(run);
            run = new Run { FontFamily = Fonts.ValueFamily, Text = valueText, FontSize = CellFontSize, Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor) }; txtBlock.Inlines.Add(run);
            run = new Run { FontFamily = Fonts.UnitFamily, Text = " " + TimeUnitLabels[0], FontSize = SmallFontSize2, Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor) }; txtBlock.Inlines.Add(run);
            grd.Children.Add(txtBlock);
            grd.RowDefinitions.Add(new RowDefinition());
            rwNo = rwNo + 1;
            txtBlock = new TextBlock
            {
                FontSize = LabelFontSize,
                FontFamily = Fonts.LabelFamily,
                FontWeight = GetFontWeight(Fonts.LabelStyle),
                FontStyle = GetFontStyle(Fonts.LabelStyle),
                HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                Margin = new Thickness(TextIndent, 0, 0, 0),
                VerticalAlignment = VerticalAlignment.Center,
                Foreground = new SolidColorBrush(GlobalState.DefaultScheme.LabelColor)
            };
            System.Windows.Controls.Grid.SetRow(txtBlock, rwNo); System.Windows.Controls.Grid.SetColumn(txtBlock, 0);
            run = new Run { Text = labels[6], FontFamily = Fonts.LabelFamily }; txtBlock.Inlines.Add(run);
            if (!BoxedLayout)
            {
                border = new Border();
                border.Width = 125 * ScaleX;
                border.Height = 1;
                border.BorderThickness = new Thickness(0, 0.25, 0, 0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LabelColor);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Center;
                border.Margin = new Thickness(3, 0, 1, 0);
                txtBlock.Inlines.Add(border);
            }
            grd.Children.Add(txtBlock);
            // The active set's Rlst value, formatted through the same signed formatter as the
            // corrections.
            helpers.FormatSignedHms(GlobalFunction.ActiveSet.Rlst, out valueText);
            txtBlock = new TextBlock
            {
                FontWeight = GetFontWeight(Fonts.ValueStyle),
                FontStyle = GetFontStyle(Fonts.ValueStyle),
                HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                Margin = new Thickness(TextIndent, 0, 0, 0),
                VerticalAlignment = VerticalAlignment.Center
            };
            System.Windows.Controls.Grid.SetRow(txtBlock, rwNo); System.Windows.Controls.Grid.SetColumn(txtBlock, 1);
            run = new Run { FontFamily = Fonts.ValueFamily, Text = ": ", FontSize = CellFontSize, Foreground = new SolidColorBrush(GlobalState.DefaultScheme.LabelColor) }; txtBlock.Inlines.Add(run);
            run = new Run { FontFamily = Fonts.ValueFamily, Text = valueText, FontSize = CellFontSize, Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor) }; txtBlock.Inlines.Add(run);
            run = new Run { FontFamily = Fonts.UnitFamily, Text = " " + TimeUnitLabels[0], FontSize = SmallFontSize2, Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor) }; txtBlock.Inlines.Add(run);
            grd.Children.Add(txtBlock);
            grd.RowDefinitions.Add(new RowDefinition());
            rwNo = rwNo + 1;
            txtBlock = new TextBlock
            {
                FontSize = LabelFontSize,
                FontFamily = Fonts.LabelFamily,
                FontWeight = GetFontWeight(Fonts.LabelStyle),
                FontStyle = GetFontStyle(Fonts.LabelStyle),
                HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                Margin = new Thickness(TextIndent, 0, 0, 0),
                VerticalAlignment = VerticalAlignment.Center,
                Foreground = new SolidColorBrush(GlobalState.DefaultScheme.LabelColor)
            };
            System.Windows.Controls.Grid.SetRow(txtBlock, rwNo); System.Windows.Controls.Grid.SetColumn(txtBlock, 0);
            run = new Run { Text = labels[7], FontFamily = Fonts.LabelFamily }; txtBlock.Inlines.Add(run);
            if (!BoxedLayout)
            {
                border = new Border();
                border.Width = 125 * ScaleX;
                border.Height = 1;
                border.BorderThickness = new Thickness(0, 0.25, 0, 0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LabelColor);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Center;
                border.Margin = new Thickness(3, 0, 1, 0);
                txtBlock.Inlines.Add(border);
            }
            grd.Children.Add(txtBlock);
            // Sunrise and sunset are formatted by a TmType instance through TimeStrFull instead of
            // the signed formatter used for the other time rows. The same instance serves both
            // rows.
            DallaRa.TmType tp = new DallaRa.TmType();
            // Sunrise is shown as passed from Astronomy.SunRise, without the TimeNum conversion
            // that the day-length calculation applies to it.
            valueText = tp.TimeStrFull(sunrise);
            txtBlock = new TextBlock
            {
                FontWeight = GetFontWeight(Fonts.ValueStyle),
                FontStyle = GetFontStyle(Fonts.ValueStyle),
                HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                Margin = new Thickness(TextIndent, 0, 0, 0),
                VerticalAlignment = VerticalAlignment.Center
            };
            System.Windows.Controls.Grid.SetRow(txtBlock, rwNo); System.Windows.Controls.Grid.SetColumn(txtBlock, 1);
            run = new Run { FontFamily = Fonts.ValueFamily, Text = ": ", FontSize = CellFontSize, Foreground = new SolidColorBrush(GlobalState.DefaultScheme.LabelColor) }; txtBlock.Inlines.Add(run);
            run = new Run { FontFamily = Fonts.ValueFamily, Text = valueText, FontSize = CellFontSize, Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor) }; txtBlock.Inlines.Add(run);
            run = new Run { FontFamily = Fonts.UnitFamily, Text = " " + TimeUnitLabels[0], FontSize = SmallFontSize2, Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor) }; txtBlock.Inlines.Add(run);
            grd.Children.Add(txtBlock);
            grd.RowDefinitions.Add(new RowDefinition());
            rwNo = rwNo + 1;
            txtBlock = new TextBlock
            {
                FontSize = LabelFontSize,
                FontFamily = Fonts.LabelFamily,
                FontWeight = GetFontWeight(Fonts.LabelStyle),
                FontStyle = GetFontStyle(Fonts.LabelStyle),
                HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                Margin = new Thickness(TextIndent, 0, 0, 0),
                VerticalAlignment = VerticalAlignment.Center,
                Foreground = new SolidColorBrush(GlobalState.DefaultScheme.LabelColor)
            };
            System.Windows.Controls.Grid.SetRow(txtBlock, rwNo); System.Windows.Controls.Grid.SetColumn(txtBlock, 0);
            run = new Run { Text = labels[8], FontFamily = Fonts.LabelFamily }; txtBlock.Inlines.Add(run);
            if (!BoxedLayout)
            {
                border = new Border();
                border.Width = 125 * ScaleX;
                border.Height = 1;
                border.BorderThickness = new Thickness(0, 0.25, 0, 0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LabelColor);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Center;
                border.Margin = new Thickness(3, 0, 1, 0);
                txtBlock.Inlines.Add(border);
            }
            grd.Children.Add(txtBlock);
            // Sunset is formatted with the same TmType instance as sunrise.
            valueText = tp.TimeStrFull(sunset);
            txtBlock = new TextBlock
            {
                FontWeight = GetFontWeight(Fonts.ValueStyle),
                FontStyle = GetFontStyle(Fonts.ValueStyle),
                HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                Margin = new Thickness(TextIndent, 0, 0, 0),
                VerticalAlignment = VerticalAlignment.Center
            };
            System.Windows.Controls.Grid.SetRow(txtBlock, rwNo); System.Windows.Controls.Grid.SetColumn(txtBlock, 1);
            run = new Run { FontFamily = Fonts.ValueFamily, Text = ": ", FontSize = CellFontSize, Foreground = new SolidColorBrush(GlobalState.DefaultScheme.LabelColor) }; txtBlock.Inlines.Add(run);
            run = new Run { FontFamily = Fonts.ValueFamily, Text = valueText, FontSize = CellFontSize, Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor) }; txtBlock.Inlines.Add(run);
            run = new Run { FontFamily = Fonts.UnitFamily, Text = " " + TimeUnitLabels[0], FontSize = SmallFontSize2, Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor) }; txtBlock.Inlines.Add(run);
            grd.Children.Add(txtBlock);
            grd.RowDefinitions.Add(new RowDefinition());
            rwNo = rwNo + 1;
            txtBlock = new TextBlock
            {
                FontSize = LabelFontSize,
                FontFamily = Fonts.LabelFamily,
                FontWeight = GetFontWeight(Fonts.LabelStyle),
                FontStyle = GetFontStyle(Fonts.LabelStyle),
                HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                Margin = new Thickness(TextIndent, 0, 0, 0),
                VerticalAlignment = VerticalAlignment.Center,
                Foreground = new SolidColorBrush(GlobalState.DefaultScheme.LabelColor)
            };
            System.Windows.Controls.Grid.SetRow(txtBlock, rwNo); System.Windows.Controls.Grid.SetColumn(txtBlock, 0);
            run = new Run { Text = labels[9], FontFamily = Fonts.LabelFamily }; txtBlock.Inlines.Add(run);
            if (!BoxedLayout)
            {
                border = new Border();
                border.Width = 125 * ScaleX;
                border.Height = 1;
                border.BorderThickness = new Thickness(0, 0.25, 0, 0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LabelColor);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Center;
                border.Margin = new Thickness(3, 0, 1, 0);
                txtBlock.Inlines.Add(border);
            }
            grd.Children.Add(txtBlock);
            // The day length from the start of the method goes through the signed formatter, so a
            // negative difference keeps its sign in the printed text.
            helpers.FormatSignedHms(dayLength, out valueText);
            txtBlock = new TextBlock
            {
                FontWeight = GetFontWeight(Fonts.ValueStyle),
                FontStyle = GetFontStyle(Fonts.ValueStyle),
                HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                Margin = new Thickness(TextIndent, 0, 0, 0),
                VerticalAlignment = VerticalAlignment.Center
            };
            System.Windows.Controls.Grid.SetRow(txtBlock, rwNo); System.Windows.Controls.Grid.SetColumn(txtBlock, 1);
            run = new Run { FontFamily = Fonts.ValueFamily, Text = ": ", FontSize = CellFontSize, Foreground = new SolidColorBrush(GlobalState.DefaultScheme.LabelColor) }; txtBlock.Inlines.Add(run);
            run = new Run { FontFamily = Fonts.ValueFamily, Text = valueText, FontSize = CellFontSize, Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor) }; txtBlock.Inlines.Add(run);
            run = new Run { FontFamily = Fonts.UnitFamily, Text = " " + TimeUnitLabels[0], FontSize = SmallFontSize2, Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueColor) }; txtBlock.Inlines.Add(run);
            grd.Children.Add(txtBlock);
            // The boxed layout draws a framed, rounded box with grid rules around the table; the
            // unboxed layout relies on the thin rules added after each label and puts the table in
            // the Viewbox as it is.
            if (BoxedLayout)
            {
                // The frame is 1 unit on every side, in the scheme's frame colour, with
                // BoxCornerRadius rounding its corners.
                Border muBorder = new Border
                {
                    BorderThickness = new Thickness(1, 1, 1, 1),
                    BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.FrameColor),
                    CornerRadius = new CornerRadius(BoxCornerRadius)
                };
                // rwNo + 1 is the row count, 10 here, and lv is 1. AddVerticalRules receives row
                // 0, the count 10 and lv. AddRangeRowRules receives row 0, lv + 1 which is 2, and
                // the last row index 9. Adding or removing rows changes these values only through
                // rwNo.
                int lv = 1;
                // The grid is passed by reference, so whatever the rule helpers leave in grd is
                // what the frame receives as its child on the following lines.
                AddVerticalRules(ref grd, 0, rwNo + 1, lv);
                AddRangeRowRules(ref grd, 0, lv + 1, rwNo);
                // The rules are added before the grid goes into the frame, so the framed content
                // already includes them when it is placed in the Viewbox.
                muBorder.Child = grd;
                v.Child = muBorder;
            }
            else v.Child = grd;
            // Each call adds a new host grid to this.Page.Children without removing earlier ones,
            // so calling the method twice places two panels on the page.
            g.Children.Add(v);
            this.Page.Children.Add(g);
        }
    }
}
