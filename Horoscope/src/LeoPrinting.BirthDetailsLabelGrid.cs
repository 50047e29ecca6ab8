/*
 * Builds a table of birth details and adds it to `Page`, sized and positioned from the caller's
 * margins and box size. `BuildBirthDetailsGrid` first sets the layout scale and font sizes, then
 * fetches the localized row labels. It then appends one row per detail: a label cell in column 0
 * and a value cell beside it. `CreateDetailCell` makes the single-style cells; values that carry a
 * unit or direction word are built inline from two `Run`s. The method reads `BirthInfo`,
 * `SignIndex`, `NakshatraIndex`, `Fonts` and the name tables, and writes `BaseOffset`, the three
 * font-size fields and `Astronomy`. The finished table is wrapped in a `Border` inside a
 * `Viewbox`, so it is stretched to the outer grid's box.
 */
using System.Data;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Horoscope;
using DallaRa;
using Microsoft.Win32;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace Horoscope
{
	/// <summary>
	/// Interaction logic for LeoPrinting.xaml
	/// </summary>
	public sealed partial class LeoPrinting : UserControl
	{
		/// <summary>
		/// Adds a new grid to `Page` on every call that gets past the `SignIndex` check, so calling
		/// it twice draws the table twice. `width` and `height` are multiplied by `WidthScale` and
		/// `HeightScale` to size both the outer grid and the table.
		/// </summary>
		private void BuildBirthDetailsGrid(double left, double right, double top, double bottom, double width, double height)
		{
			double marginLeft = left;
			double marginRight = right;
			double marginBottom = bottom;
			// Resets `BaseOffset` before `ComputeLayoutScale` runs, so any offset left by an
			// earlier layout does not carry into this one.
			BaseOffset = 0;
			// This runs before the `SignIndex` guard, so `ScaleX` and `ScaleY` are updated even
			// when the method then returns without drawing anything.
			ComputeLayoutScale(width, height);
			// A negative `SignIndex` means no sign is set; returning here also avoids the
			// `SignNames[SignIndex]` lookup in the sign row further down.
			if (SignIndex < 0)
			{
				return;
			}
			// Only the left and top margins are converted to page coordinates; `right` and
			// `bottom` are later used as margins unchanged.
			double pageLeft = ToPageX(marginLeft);
			double pageTop = ToPageY(top);
			double scale = ScaleX;
			// The clamp only affects the font sizes below. The column widths use the unclamped
			// ScaleX, so above ScaleY the columns keep widening while the text
			// stops growing.
			if (ScaleX > ScaleY)
			{
				scale = ScaleY;
			}
			// Each size is (base + `Padding`) times the clamped scale, truncated to `int`. For
			// example, a base of 10, `Padding` of 2 and scale 1.5 give (10 + 2) × 1.5 = 18; with
			// scale 1.45 they give 17.4, which truncates to 17.
			SmallFontSize2 = (int)(((double)BaseSize + Padding) * scale);
			LabelFontSize = (int)(((double)LabelBaseSize + Padding) * scale);
			CellFontSize = (int)(((double)ValueBaseSize + Padding) * scale);
			// A single formatter instance is reused for the ghati value and both correction values
			// below.
			CalculationHelpers formatter = new CalculationHelpers();
			// Joins selected segments of several resources with `SegmentSeparator` and expands the
			// result again, giving one array whose order matches the rows. Indices 0–3 and 5–11
			// come from `lBirthDetails`, index 4 from `tIshtaphal`, and 12–13 from
			// `AvakhadaTablesOptNm`. The `lBirthDetails` resource is fetched and expanded once per
			// segment taken.
			string[] labels = GlobalState.ExpandTemplateSegments(string.Concat(GlobalState.ExpandTemplateSegments(StringResources.GetString("lBirthDetails"), ref StringResources)[1], GlobalState.SegmentSeparator, GlobalState.ExpandTemplateSegments(StringResources.GetString("lBirthDetails"), ref StringResources)[2], GlobalState.SegmentSeparator, GlobalState.ExpandTemplateSegments(StringResources.GetString("lBirthDetails"), ref StringResources)[3], GlobalState.SegmentSeparator, GlobalState.ExpandTemplateSegments(StringResources.GetString("lBirthDetails"), ref StringResources)[4], GlobalState.SegmentSeparator, GlobalState.ExpandTemplateSegments(StringResources.GetString("tIshtaphal"), ref StringResources)[0], GlobalState.SegmentSeparator, GlobalState.ExpandTemplateSegments(StringResources.GetString("lBirthDetails"), ref StringResources)[5], GlobalState.SegmentSeparator, GlobalState.ExpandTemplateSegments(StringResources.GetString("lBirthDetails"), ref StringResources)[6], GlobalState.SegmentSeparator, GlobalState.ExpandTemplateSegments(StringResources.GetString("lBirthDetails"), ref StringResources)[7], GlobalState.SegmentSeparator, GlobalState.ExpandTemplateSegments(StringResources.GetString("lBirthDetails"), ref StringResources)[8], GlobalState.SegmentSeparator, GlobalState.ExpandTemplateSegments(StringResources.GetString("lBirthDetails"), ref StringResources)[9], GlobalState.SegmentSeparator, GlobalState.ExpandTemplateSegments(StringResources.GetString("lBirthDetails"), ref StringResources)[10], GlobalState.SegmentSeparator, GlobalState.ExpandTemplateSegments(StringResources.GetString("lBirthDetails"), ref StringResources)[11], GlobalState.SegmentSeparator, GlobalState.ExpandTemplateSegments(StringResources.GetString("AvakhadaTablesOptNm"), ref StringResources)[2], GlobalState.SegmentSeparator, GlobalState.ExpandTemplateSegments(StringResources.GetString("AvakhadaTablesOptNm"), ref StringResources)[3]), ref StringResources);
			// Inner table: column 0 holds labels and is 130 × `ScaleX` wide; the next column is
			// 140 × `ScaleX`. Its size matches the outer grid, and the `Viewbox` later stretches
			// it to that box.
			Grid textGrid = new Grid();
			textGrid.Width = width * WidthScale;
			textGrid.Height = height * HeightScale;
			textGrid.ColumnDefinitions.Add(new ColumnDefinition
			{
				Width = new GridLength((double)130 * ScaleX)
			});
			textGrid.ColumnDefinitions.Add(new ColumnDefinition
			{
				Width = new GridLength((double)140 * ScaleX)
			});
			// Starts at -1 so the first `row++` gives row 0; after the last row it holds 13, the
			// index of the final row.
			int row = -1;
			Grid grid = new Grid();
			grid.RowDefinitions.Add(new RowDefinition());
			grid.ColumnDefinitions.Add(new ColumnDefinition());
			Viewbox viewbox = new Viewbox();
			// Positions the table on the page through the outer grid's margin, using the converted
			// left and top values.
			grid.Margin = new Thickness(pageLeft, pageTop, marginRight, marginBottom);
			grid.Width = width * WidthScale;
			grid.Height = height * HeightScale;
			grid.HorizontalAlignment = HorizontalAlignment.Stretch;
			Grid.SetRow(viewbox, 0);
			Grid.SetColumn(viewbox, 0);
			viewbox.HorizontalAlignment = HorizontalAlignment.Left;
			// `Stretch.Fill` scales the bordered table independently in each direction to fill the
			// cell, so its aspect ratio can change.
			viewbox.Stretch = Stretch.Fill;
			textGrid.RowDefinitions.Add(new RowDefinition());
			// Each row repeats the same steps: add a `RowDefinition`, advance `row`, add the label
			// cell in column 0, then add the value cell at the same row.
			row++;
			TextBlock cell = CreateDetailCell(LabelFontSize, Fonts.LabelFont, GetFontStyle(Fonts.LabelStyle), GetFontWeight(Fonts.LabelStyle), HorizontalAlignment.Left, VerticalAlignment.Center, new Thickness(CellMargin, 0.0, 0.0, 0.0), new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor), row, 0, labels[0]);
			textGrid.Children.Add(cell);
			// `BirthInfo.Sex` is cast to `int` and used directly as an index, so its numeric value
			// must lie within `SexNames`.
			cell = CreateDetailCell(SmallFontSize2, Fonts.ValueFont, GetFontStyle(Fonts.ValueStyle), GetFontWeight(Fonts.ValueStyle), HorizontalAlignment.Left, VerticalAlignment.Center, new Thickness(CellMargin, 0.0, 0.0, 0.0), new SolidColorBrush(GlobalState.DefaultScheme.TextColor), row, 2, SexNames[(int)BirthInfo.Sex]);
			textGrid.Children.Add(cell);
			textGrid.RowDefinitions.Add(new RowDefinition());
			row++;
			cell = CreateDetailCell(LabelFontSize, Fonts.LabelFont, GetFontStyle(Fonts.LabelStyle), GetFontWeight(Fonts.LabelStyle), HorizontalAlignment.Left, VerticalAlignment.Center, new Thickness(CellMargin, 0.0, 0.0, 0.0), new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor), row, 0, labels[1]);
			textGrid.Children.Add(cell);
			// The date is shown in `NumberFont` at `CellFontSize`, while word values such as sex
			// and weekday use `ValueFont` at `SmallFontSize2`.
			cell = CreateDetailCell(CellFontSize, Fonts.NumberFont, GetFontStyle(Fonts.ValueStyle), GetFontWeight(Fonts.ValueStyle), HorizontalAlignment.Left, VerticalAlignment.Center, new Thickness(CellMargin, 0.0, 0.0, 0.0), new SolidColorBrush(GlobalState.DefaultScheme.TextColor), row, 2, BirthInfo.DOB.DateToStr());
			textGrid.Children.Add(cell);
			textGrid.RowDefinitions.Add(new RowDefinition());
			row++;
			cell = CreateDetailCell(LabelFontSize, Fonts.LabelFont, GetFontStyle(Fonts.LabelStyle), GetFontWeight(Fonts.LabelStyle), HorizontalAlignment.Left, VerticalAlignment.Center, new Thickness(CellMargin, 0.0, 0.0, 0.0), new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor), row, 0, labels[2]);
			textGrid.Children.Add(cell);
			// Adds the zone as a fraction of 360 to the day number, subtracts 1, and takes the
			// remainder by 7. The cast to `short` drops any fraction, and the result indexes
			// `DayNames`, so it must fall within that array. For example, a `DayNum` of 10 with
			// zero `dZone` gives 9 mod 7 = 2.
			short dayIndex = (short)CalculationHelpers.FloorRemainder(BirthInfo.DayNum + BirthInfo.dZone / 360.0 - 1.0, 7.0);
			cell = CreateDetailCell(SmallFontSize2, Fonts.ValueFont, GetFontStyle(Fonts.ValueStyle), GetFontWeight(Fonts.ValueStyle), HorizontalAlignment.Left, VerticalAlignment.Center, new Thickness(CellMargin, 0.0, 0.0, 0.0), new SolidColorBrush(GlobalState.DefaultScheme.TextColor), row, 2, DayNames[(int)dayIndex]);
			textGrid.Children.Add(cell);
			textGrid.RowDefinitions.Add(new RowDefinition());
			row++;
			cell = CreateDetailCell(LabelFontSize, Fonts.LabelFont, GetFontStyle(Fonts.LabelStyle), GetFontWeight(Fonts.LabelStyle), HorizontalAlignment.Left, VerticalAlignment.Center, new Thickness(CellMargin, 0.0, 0.0, 0.0), new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor), row, 0, labels[3]);
			textGrid.Children.Add(cell);
			// A two-part cell: the numeric time in `NumberFont` at `CellFontSize`, then a unit
			// word in `ValueFont` at `SmallFontSize2`. The later two-`Run` cells follow the same
			// pattern.
			cell = new TextBlock
			{
				HorizontalAlignment = HorizontalAlignment.Left,
				VerticalAlignment = VerticalAlignment.Center,
				Margin = new Thickness(CellMargin, 0.0, 0.0, 0.0)
			};
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 2);
			Run run = new Run();
			run.FontFamily = Fonts.NumberFont;
			run.FontSize = CellFontSize;
			run.FontWeight = GetFontWeight(Fonts.ValueStyle);
			run.FontStyle = GetFontStyle(Fonts.ValueStyle);
			run.Text = BirthInfo.TOB.TimeToStrFull();
			run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
			cell.Inlines.Add(run);
			run = new Run();
			run.FontSize = SmallFontSize2;
			run.FontFamily = Fonts.ValueFont;
			run.FontWeight = GetFontWeight(Fonts.ValueStyle);
			run.FontStyle = GetFontStyle(Fonts.ValueStyle);
			// The leading space separates the unit word from the number, because adjacent `Run`s
			// in one `TextBlock` are drawn with no gap.
			run.Text = " " + TimeUnitLabels[0];
			run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
			cell.Inlines.Add(run);
			textGrid.Children.Add(cell);
			textGrid.RowDefinitions.Add(new RowDefinition());
			row++;
			cell = CreateDetailCell(LabelFontSize, Fonts.LabelFont, GetFontStyle(Fonts.LabelStyle), GetFontWeight(Fonts.LabelStyle), HorizontalAlignment.Left, VerticalAlignment.Center, new Thickness(CellMargin, 0.0, 0.0, 0.0), new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor), row, 0, labels[4]);
			textGrid.Children.Add(cell);
			string text = "";
			// Replaces the `Astronomy` field with a fresh instance each time this method draws,
			// before it is used to convert date and time.
			Astronomy = new Astronomy();
			// The double returned by `TimeToGhati` is formatted into `text` by
			// `FormatHourMinuteSecondRound`, and its unit word comes from `TimeUnitLabels[1]`
			// rather than index 0 used for clock times.
			double textString = Astronomy.TimeToGhati(BirthInfo.DOB, BirthInfo.TOB);
			formatter.FormatHourMinuteSecondRound(textString, out text);
			cell = new TextBlock
			{
				HorizontalAlignment = HorizontalAlignment.Left,
				VerticalAlignment = VerticalAlignment.Center,
				Margin = new Thickness(CellMargin, 0.0, 0.0, 0.0)
			};
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 2);
			run = new Run();
			run.FontFamily = Fonts.NumberFont;
			run.FontSize = CellFontSize;
			run.FontWeight = GetFontWeight(Fonts.ValueStyle);
			run.FontStyle = GetFontStyle(Fonts.ValueStyle);
			run.Text = text;
			run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
			cell.Inlines.Add(run);
			run = new Run();
			run.FontSize = SmallFontSize2;
			run.FontFamily = Fonts.ValueFont;
			run.FontWeight = GetFontWeight(Fonts.ValueStyle);
			run.FontStyle = GetFontStyle(Fonts.ValueStyle);
			run.Text = " " + TimeUnitLabels[1];
			run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
			cell.Inlines.Add(run);
			textGrid.Children.Add(cell);
			textGrid.RowDefinitions.Add(new RowDefinition());
			row++;
			cell = CreateDetailCell(LabelFontSize, Fonts.LabelFont, GetFontStyle(Fonts.LabelStyle), GetFontWeight(Fonts.LabelStyle), HorizontalAlignment.Left, VerticalAlignment.Center, new Thickness(CellMargin, 0.0, 0.0, 0.0), new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor), row, 0, labels[5]);
			textGrid.Children.Add(cell);
			cell = CreateDetailCell(CellFontSize, Fonts.NumberFont, GetFontStyle(Fonts.ValueStyle), GetFontWeight(Fonts.ValueStyle), HorizontalAlignment.Left, VerticalAlignment.Center, new Thickness(CellMargin, 0.0, 0.0, 0.0), new SolidColorBrush(GlobalState.DefaultScheme.TextColor), row, 2, BirthInfo.Country);
			textGrid.Children.Add(cell);
			textGrid.RowDefinitions.Add(new RowDefinition());
			row++;
			cell = CreateDetailCell(LabelFontSize, Fonts.LabelFont, GetFontStyle(Fonts.LabelStyle), GetFontWeight(Fonts.LabelStyle), HorizontalAlignment.Left, VerticalAlignment.Center, new Thickness(CellMargin, 0.0, 0.0, 0.0), new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor), row, 0, labels[6]);
			textGrid.Children.Add(cell);
			cell = CreateDetailCell(CellFontSize, Fonts.NumberFont, GetFontStyle(Fonts.ValueStyle), GetFontWeight(Fonts.ValueStyle), HorizontalAlignment.Left, VerticalAlignment.Center, new Thickness(CellMargin, 0.0, 0.0, 0.0), new SolidColorBrush(GlobalState.DefaultScheme.TextColor), row, 2, BirthInfo.City);
			textGrid.Children.Add(cell);
			textGrid.RowDefinitions.Add(new RowDefinition());
			row++;
			cell = CreateDetailCell(LabelFontSize, Fonts.LabelFont, GetFontStyle(Fonts.LabelStyle), GetFontWeight(Fonts.LabelStyle), HorizontalAlignment.Left, VerticalAlignment.Center, new Thickness(CellMargin, 0.0, 0.0, 0.0), new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor), row, 0, labels[7]);
			textGrid.Children.Add(cell);
			// The latitude is shown in its short string form, followed by a full direction word
			// looked up from `DirectionLabelsFullNm`.
			text = BirthInfo.Latitude.LatLongToStrShort();
			cell = new TextBlock
			{
				HorizontalAlignment = HorizontalAlignment.Left,
				VerticalAlignment = VerticalAlignment.Center,
				Margin = new Thickness(CellMargin, 0.0, 0.0, 0.0)
			};
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 2);
			run = new Run();
			run.FontFamily = Fonts.NumberFont;
			run.Text = text;
			run.FontSize = CellFontSize;
			run.FontWeight = GetFontWeight(Fonts.ValueStyle);
			run.FontStyle = GetFontStyle(Fonts.ValueStyle);
			run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
			cell.Inlines.Add(run);
			run = new Run();
			run.FontSize = SmallFontSize2;
			run.FontFamily = Fonts.ValueFont;
			run.FontWeight = GetFontWeight(Fonts.ValueStyle);
			run.FontStyle = GetFontStyle(Fonts.ValueStyle);
			// `DirectionLbl` maps the coordinate's `Direction` to an index into the expanded
			// direction labels; the resource is fetched and expanded again for each of the three
			// coordinate rows.
			run.Text = " " + GlobalState.ExpandTemplateSegments(StringResources.GetString("DirectionLabelsFullNm"), ref StringResources)[(int)DallaRa.GlobalFunction.DirectionLbl(BirthInfo.Latitude.Direction)];
			run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
			cell.Inlines.Add(run);
			textGrid.Children.Add(cell);
			textGrid.RowDefinitions.Add(new RowDefinition());
			row++;
			cell = CreateDetailCell(LabelFontSize, Fonts.LabelFont, GetFontStyle(Fonts.LabelStyle), GetFontWeight(Fonts.LabelStyle), HorizontalAlignment.Left, VerticalAlignment.Center, new Thickness(CellMargin, 0.0, 0.0, 0.0), new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor), row, 0, labels[8]);
			textGrid.Children.Add(cell);
			text = BirthInfo.Longitude.LatLongToStrShort();
			cell = new TextBlock
			{
				HorizontalAlignment = HorizontalAlignment.Left,
				VerticalAlignment = VerticalAlignment.Center,
				Margin = new Thickness(CellMargin, 0.0, 0.0, 0.0)
			};
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 2);
			run = new Run();
			run.FontFamily = Fonts.NumberFont;
			run.Text = text;
			run.FontSize = CellFontSize;
			run.FontWeight = GetFontWeight(Fonts.ValueStyle);
			run.FontStyle = GetFontStyle(Fonts.ValueStyle);
			run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
			cell.Inlines.Add(run);
			run = new Run();
			run.FontSize = SmallFontSize2;
			run.FontFamily = Fonts.ValueFont;
			run.FontWeight = GetFontWeight(Fonts.ValueStyle);
			run.FontStyle = GetFontStyle(Fonts.ValueStyle);
			run.Text = " " + GlobalState.ExpandTemplateSegments(StringResources.GetString("DirectionLabelsFullNm"), ref StringResources)[(int)DallaRa.GlobalFunction.DirectionLbl(BirthInfo.Longitude.Direction)];
			run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
			cell.Inlines.Add(run);
			textGrid.Children.Add(cell);
			textGrid.RowDefinitions.Add(new RowDefinition());
			row++;
			cell = CreateDetailCell(LabelFontSize, Fonts.LabelFont, GetFontStyle(Fonts.LabelStyle), GetFontWeight(Fonts.LabelStyle), HorizontalAlignment.Left, VerticalAlignment.Center, new Thickness(CellMargin, 0.0, 0.0, 0.0), new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor), row, 0, labels[9]);
			textGrid.Children.Add(cell);
			// The time zone uses the same two-part format as latitude and longitude: a short value
			// string plus a full direction word.
			text = BirthInfo.Zone.LatLongToStrShort();
			cell = new TextBlock
			{
				HorizontalAlignment = HorizontalAlignment.Left,
				VerticalAlignment = VerticalAlignment.Center,
				Margin = new Thickness(CellMargin, 0.0, 0.0, 0.0)
			};
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 2);
			run = new Run();
			run.FontFamily = Fonts.NumberFont;
			run.Text = text;
			run.FontSize = CellFontSize;
			run.FontWeight = GetFontWeight(Fonts.ValueStyle);
			run.FontStyle = GetFontStyle(Fonts.ValueStyle);
			run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
			cell.Inlines.Add(run);
			run = new Run();
			run.FontSize = SmallFontSize2;
			run.FontFamily = Fonts.ValueFont;
			run.FontWeight = GetFontWeight(Fonts.ValueStyle);
			run.FontStyle = GetFontStyle(Fonts.ValueStyle);
			run.Text = " " + GlobalState.ExpandTemplateSegments(StringResources.GetString("DirectionLabelsFullNm"), ref StringResources)[(int)DallaRa.GlobalFunction.DirectionLbl(BirthInfo.Zone.Direction)];
			run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
			cell.Inlines.Add(run);
			textGrid.Children.Add(cell);
			textGrid.RowDefinitions.Add(new RowDefinition());
			row++;
			cell = CreateDetailCell(LabelFontSize, Fonts.LabelFont, GetFontStyle(Fonts.LabelStyle), GetFontWeight(Fonts.LabelStyle), HorizontalAlignment.Left, VerticalAlignment.Center, new Thickness(CellMargin, 0.0, 0.0, 0.0), new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor), row, 0, labels[10]);
			textGrid.Children.Add(cell);
			// The value shown is the total correction minus `TCor`; the next row shows `TCor`
			// alone, so together the two rows add up to `TotCor`. For example, a `TotCor` of 0.5
			// with a `TCor` of 0.2 shows 0.3 here and 0.2 below.
			formatter.FormatSignedHms(BirthInfo.TotCor - BirthInfo.TCor, out text);
			cell = new TextBlock
			{
				HorizontalAlignment = HorizontalAlignment.Left,
				VerticalAlignment = VerticalAlignment.Center,
				Margin = new Thickness(CellMargin, 0.0, 0.0, 0.0)
			};
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 2);
			run = new Run();
			run.FontFamily = Fonts.NumberFont;
			run.Text = text;
			run.FontSize = CellFontSize;
			run.FontWeight = GetFontWeight(Fonts.ValueStyle);
			run.FontStyle = GetFontStyle(Fonts.ValueStyle);
			run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
			cell.Inlines.Add(run);
			run = new Run();
			run.FontSize = SmallFontSize2;
			run.FontFamily = Fonts.ValueFont;
			run.FontWeight = GetFontWeight(Fonts.ValueStyle);
			run.FontStyle = GetFontStyle(Fonts.ValueStyle);
			// Both correction rows take the unit word from `TimeUnitLabels[0]`, the same one used
			// after the time of birth.
			run.Text = " " + TimeUnitLabels[0];
			run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
			cell.Inlines.Add(run);
			textGrid.Children.Add(cell);
			textGrid.RowDefinitions.Add(new RowDefinition());
			row++;
			cell = CreateDetailCell(LabelFontSize, Fonts.LabelFont, GetFontStyle(Fonts.LabelStyle), GetFontWeight(Fonts.LabelStyle), HorizontalAlignment.Left, VerticalAlignment.Center, new Thickness(CellMargin, 0.0, 0.0, 0.0), new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor), row, 0, labels[11]);
			textGrid.Children.Add(cell);
			formatter.FormatSignedHms(BirthInfo.TCor, out text);
			cell = new TextBlock
			{
				HorizontalAlignment = HorizontalAlignment.Left,
				VerticalAlignment = VerticalAlignment.Center,
				Margin = new Thickness(CellMargin, 0.0, 0.0, 0.0)
			};
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 2);
			run = new Run();
			run.FontFamily = Fonts.NumberFont;
			run.Text = text;
			run.FontSize = CellFontSize;
			run.FontWeight = GetFontWeight(Fonts.ValueStyle);
			run.FontStyle = GetFontStyle(Fonts.ValueStyle);
			run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
			cell.Inlines.Add(run);
			run = new Run();
			run.FontSize = SmallFontSize2;
			run.FontFamily = Fonts.ValueFont;
			run.FontWeight = GetFontWeight(Fonts.ValueStyle);
			run.FontStyle = GetFontStyle(Fonts.ValueStyle);
			run.Text = " " + TimeUnitLabels[0];
			run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
			cell.Inlines.Add(run);
			textGrid.Children.Add(cell);
			textGrid.RowDefinitions.Add(new RowDefinition());
			row++;
			// The sign row relies on the earlier guard: `SignIndex` is non-negative here, and it
			// must also be within `SignNames`.
			cell = CreateDetailCell(LabelFontSize, Fonts.LabelFont, GetFontStyle(Fonts.LabelStyle), GetFontWeight(Fonts.LabelStyle), HorizontalAlignment.Left, VerticalAlignment.Center, new Thickness(CellMargin, 0.0, 0.0, 0.0), new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor), row, 0, labels[12]);
			textGrid.Children.Add(cell);
			cell = CreateDetailCell(SmallFontSize2, Fonts.ValueFont, GetFontStyle(Fonts.ValueStyle), GetFontWeight(Fonts.ValueStyle), HorizontalAlignment.Left, VerticalAlignment.Center, new Thickness(CellMargin, 0.0, 0.0, 0.0), new SolidColorBrush(GlobalState.DefaultScheme.TextColor), row, 2, SignNames[SignIndex]);
			textGrid.Children.Add(cell);
			textGrid.RowDefinitions.Add(new RowDefinition());
			row++;
			cell = CreateDetailCell(LabelFontSize, Fonts.LabelFont, GetFontStyle(Fonts.LabelStyle), GetFontWeight(Fonts.LabelStyle), HorizontalAlignment.Left, VerticalAlignment.Center, new Thickness(CellMargin, 0.0, 0.0, 0.0), new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor), row, 0, labels[13]);
			textGrid.Children.Add(cell);
			// Unlike `SignIndex`, `NakshatraIndex` is not checked in this method before it indexes
			// `NakshatraNames3`.
			cell = CreateDetailCell(SmallFontSize2, Fonts.ValueFont, GetFontStyle(Fonts.ValueStyle), GetFontWeight(Fonts.ValueStyle), HorizontalAlignment.Left, VerticalAlignment.Center, new Thickness(CellMargin, 0.0, 0.0, 0.0), new SolidColorBrush(GlobalState.DefaultScheme.TextColor), row, 2, NakshatraNames3[NakshatraIndex]);
			textGrid.Children.Add(cell);
			// A `Border` is always created so the table has the same parent either way; without
			// `ShowBorder` it keeps its default thickness and brush.
			Border border = new Border();
			if (ShowBorder)
			{
				border.BorderThickness = new Thickness(1.0, 1.0, 1.0, 1.0);
				border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
				border.CornerRadius = new CornerRadius(BorderCornerRadius);
			}
			// Passes `row + 1` (14, the row count) as the extent for the vertical rules, and
			// `labelColumn + 1` together with the last row index for the row rules.
			int labelColumn = 1;
			AddVerticalRules(ref textGrid, 0, row + 1, labelColumn);
			AddRangeRowRules(ref textGrid, 0, labelColumn + 1, row);
			// The nesting is table inside `border` inside `viewbox` inside `grid`, and only `grid`
			// is added to `Page`.
			border.Child = textGrid;
			viewbox.Child = border;
			grid.Children.Add(viewbox);
			Page.Children.Add(grid);
		}

		/// <summary>
		/// Creates a `TextBlock` with every supplied style, alignment and margin, and attaches the
		/// row and column as `Grid` attached properties. The caller must still add it to a grid's
		/// `Children` for those positions to take effect.
		/// </summary>
		private TextBlock CreateDetailCell(double fontSize, FontFamily fontFamily, FontStyle fontStyle, FontWeight fontWeight, HorizontalAlignment horizontalAlignment, VerticalAlignment verticalAlignment, Thickness margin, Brush foreground, int row, int column, string text)
		{
			TextBlock textBlock = new TextBlock();
			textBlock.FontSize = fontSize;
			textBlock.FontFamily = fontFamily;
			textBlock.FontWeight = fontWeight;
			textBlock.FontStyle = fontStyle;
			textBlock.HorizontalAlignment = horizontalAlignment;
			textBlock.VerticalAlignment = verticalAlignment;
			textBlock.Margin = margin;
			textBlock.Foreground = foreground;
			// Setting these attached properties before the block is added to a grid lets the grid
			// place it as soon as it becomes a child.
			Grid.SetRow(textBlock, row);
			Grid.SetColumn(textBlock, column);
			textBlock.Text = text;
			return textBlock;
		}
	}
}
