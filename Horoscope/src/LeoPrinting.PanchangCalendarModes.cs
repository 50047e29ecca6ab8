/*
 * Lays out a print-page table that shows the active chart's date of birth in each of eight
 * calendar modes, and adds two title blocks taken from the localized print header list. The table
 * builder switches the shared GlobalFunction.OptCalanderMode through 0 to 7 in turn. For each mode
 * it asks a DallaRa.Panchang instance for that mode's values and writes one row into a four-column
 * Grid, then puts the saved mode back. Fonts and column widths come from the scale factors set by
 * ComputeScale, so that call runs before any size is read. The finished grid goes into a
 * Fill-stretched Viewbox inside a margin grid appended to Page.
 */
using DallaRa;
using Microsoft.Win32;
using Newtonsoft.Json;
using System.Data;
using System.Data.SQLite;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Horoscope
{
	public sealed partial class LeoPrinting : UserControl, IComponentConnector
	{
		/// <summary>
		/// Sizes, fills and places the multi-calendar table in the given region. Left and top are
		/// passed through ScaleLeft and ScaleTop, while right and bottom go into the container
		/// margin unscaled. BaseOffset is reset to zero before ComputeScale runs.
		/// </summary>
		private void BuildPanchangLayout2(double left, double right, double top, double bottom, double width, double height)
		{
			double leftValue = left;
			double rightMargin = right;
			double bottomMargin = bottom;
			this.BaseOffset = 0;
			this.ComputeScale(width, height);
			double leftMargin = this.ScaleLeft(leftValue);
			double topMargin = this.ScaleTop(top);
			// Fonts use the smaller of the two scale factors so text fits in both directions; for
			// ScaleX 1.2 and ScaleY 0.9 the factor used is 0.9.
			double scale = this.ScaleX;
			if (this.ScaleX > this.ScaleY)
			{
				scale = this.ScaleY;
			}
			// Each size is (base + Padding) times scale, truncated by the int cast; with BaseSize
			// 10, Padding 0 and scale 0.95 the product 9.5 is stored as 9.
			this.SmallFontSize2 = (int)((double)(this.BaseSize + this.Padding) * scale);
			this.HeaderFontSize = (int)((double)(this.HeaderFontBase + this.Padding) * scale);
			this.LabelFontSize = (int)((double)(this.LabelBaseSize + this.Padding) * scale);
			this.CellFontSize = (int)((double)(this.ValueBaseSize + this.Padding) * scale);
			// The shared calendar mode is saved here because the loop below overwrites it on every
			// pass.
			byte savedCalendarMode = GlobalFunction.OptCalanderMode;
			new CalculationHelpers();
			this.HeaderTexts = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnPanchang1Str"), ref this.LanguageResources);
			string calendarName = "";
			// The third segment of the report option names is appended to the tithi column heading
			// after DateSeparator.
			string tithiSuffix = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PanchRpt3OptNm"), ref this.LanguageResources)[2];
			string sakaLabel = "";
			string samvatLabel = "";
			Grid table = new Grid();
			string text = "";
			string yearText = "";
			// The table gets the region size times WidthScale and HeightScale, the same size as
			// the container built below.
			table.Width = width * this.WidthScale;
			table.Height = height * this.HeightScale;
			ColumnDefinition column = new ColumnDefinition();
			// Column widths scale with ScaleX only, not with the smaller factor used for fonts. The
			// Viewbox stretches the whole grid to the container afterwards.
			column.Width = new GridLength(70 * this.ScaleX);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(110 * this.ScaleX);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(80 * this.ScaleX);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(100 * this.ScaleX);
			table.ColumnDefinitions.Add(column);
			TextBlock cell;
			// row starts at -1 and is incremented before each row is filled, so the header lands
			// in row 0 and the eight calendar rows in rows 1 to 8; after the loop it holds 8.
			int row = -1;
			Grid container = new Grid();
			container.RowDefinitions.Add(new RowDefinition());
			container.ColumnDefinitions.Add(new ColumnDefinition());
			Viewbox viewbox = new Viewbox();
			// Only the left and top margins are scaled; right and bottom are used as passed in.
			container.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
			container.Width = width * this.WidthScale;
			container.Height = height * this.HeightScale;
			container.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			Grid.SetRow(viewbox, 0);
			Grid.SetColumn(viewbox, 0);
			// Fill lets the Viewbox scale width and height independently, so the table fills the
			// container even when that changes its aspect ratio.
			viewbox.Stretch = System.Windows.Media.Stretch.Fill;
			viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			int dayValue = 0;
			int tithiNumber = 0;
			int samvatYear = 0;
			int eraYear = 0;
			int monthIndex = 0;
			int extraValue = 0;
			double[] panchangValues = null;
			DallaRa.Panchang panchang = new DallaRa.Panchang();
			// Header row: four cells sharing font set 08 and ThemeColor03, labelled from the Calc,
			// Year1, Mah and Tithi resources.
			table.RowDefinitions.Add(new RowDefinition());
			row++;
			cell = new TextBlock();
			cell.FontSize = (double)this.HeaderFontSize;
			cell.FontFamily = this.Fonts.TextFamily08;
			cell.FontWeight = this.GetFontWeight(this.Fonts.TextStyle08);
			cell.FontStyle = this.GetFontStyle(this.Fonts.TextStyle08);
			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			cell.Margin = new Thickness(LeoPrinting.BorderPadLeft, 0, 0, 0);
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 0);
			cell.Text = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("Calc"), ref this.LanguageResources)[0];
			table.Children.Add(cell);
			cell = new TextBlock();
			cell.FontSize = (double)this.HeaderFontSize;
			cell.FontFamily = this.Fonts.TextFamily08;
			cell.FontWeight = this.GetFontWeight(this.Fonts.TextStyle08);
			cell.FontStyle = this.GetFontStyle(this.Fonts.TextStyle08);
			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			cell.Margin = new Thickness(LeoPrinting.BorderPadLeft, 0, 0, 0);
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 1);
			cell.Text = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("Year1"), ref this.LanguageResources)[0];
			table.Children.Add(cell);
			cell = new TextBlock();
			cell.FontSize = (double)this.HeaderFontSize;
			cell.FontFamily = this.Fonts.TextFamily08;
			cell.FontWeight = this.GetFontWeight(this.Fonts.TextStyle08);
			cell.FontStyle = this.GetFontStyle(this.Fonts.TextStyle08);
			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			cell.Margin = new Thickness(LeoPrinting.BorderPadLeft, 0, 0, 0);
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 2);
			cell.Text = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("Mah"), ref this.LanguageResources)[0];
			table.Children.Add(cell);
			cell = new TextBlock();
			cell.FontSize = (double)this.HeaderFontSize;
			cell.FontFamily = this.Fonts.TextFamily08;
			cell.FontWeight = this.GetFontWeight(this.Fonts.TextStyle08);
			cell.FontStyle = this.GetFontStyle(this.Fonts.TextStyle08);
			cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			cell.Margin = new Thickness(LeoPrinting.BorderPadLeft, 0, 0, 0);
			cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 3);
			cell.Text = string.Concat(GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("Tithi"), ref this.LanguageResources)[0], this.DateSeparator, tithiSuffix);
			table.Children.Add(cell);
			// One row per calendar mode 0 to 7. The global mode is set first, so the calendar name
			// lookup, which indexes AstroCalendarTypeNm by it, and both Panchang calls run with
			// that mode in place.
			for (int mode = 0; mode < 8; mode++)
			{
				GlobalFunction.OptCalanderMode = (byte)mode;
				calendarName = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroCalendarTypeNm"), ref this.LanguageResources)[GlobalFunction.OptCalanderMode];
				samvatLabel = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("Samvat"), ref this.LanguageResources)[0];
				sakaLabel = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("Saka"), ref this.LanguageResources)[0];
				// Both calls take the same birth date. panchangValues is read only for modes 6 and
				// 7, at position 3. The second call supplies the tithi, year and month numbers
				// used in every row.
				panchang.CallPanchangCalc(GlobalFunction.ActiveSet.DOB, out panchangValues);
				panchang.CallAfterCalanderChange(GlobalFunction.ActiveSet.DOB, out dayValue, out tithiNumber, out samvatYear, out eraYear, out monthIndex, out extraValue);
				table.RowDefinitions.Add(new RowDefinition());
				row++;
				cell = new TextBlock();
				cell.FontSize = (double)this.SmallFontSize2;
				cell.FontFamily = this.Fonts.TextFamily05;
				cell.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				cell.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				cell.Margin = new Thickness(LeoPrinting.BorderPadLeft, 0, 0, 0);
				cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
				Grid.SetRow(cell, row);
				Grid.SetColumn(cell, 0);
				cell.Text = calendarName;
				table.Children.Add(cell);
				text = "";
				// Era choice: modes 1, 3 and 5 to 7 show the Samvat label with samvatYear. Mode 0
				// shows Saka, mode 2 San and mode 4 Kollam, each with eraYear. The branches cover
				// all eight modes, so yearText is always set on each pass; mode 2, for example,
				// yields the San label followed by " : " and the era year.
				if (GlobalFunction.OptCalanderMode == 1 || GlobalFunction.OptCalanderMode == 3 || GlobalFunction.OptCalanderMode > 4)
				{
					text = samvatLabel;
					yearText = string.Concat(" : ", samvatYear.ToString());
				}
				else if (GlobalFunction.OptCalanderMode == 0)
				{
					text = sakaLabel;
					yearText = string.Concat(" : ", eraYear.ToString());
				}
				else if (GlobalFunction.OptCalanderMode == 2)
				{
					text = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("San"), ref this.LanguageResources)[0];
					yearText = string.Concat(" : ", eraYear.ToString());
				}
				else if (GlobalFunction.OptCalanderMode == 4)
				{
					text = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("Kollam"), ref this.LanguageResources)[0];
					yearText = string.Concat(" : ", eraYear.ToString());
				}
				cell = new TextBlock();
				cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				cell.Margin = new Thickness(LeoPrinting.BorderPadLeft, 0, 0, 0);
				cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(cell, row);
				Grid.SetColumn(cell, 1);
				// The year cell is two runs: the label in font set 05 at the small size, then the
				// number in TextFamily25 at the cell value size.
				Run run = new Run();
				run.FontSize = (double)this.SmallFontSize2;
				run.FontFamily = this.Fonts.TextFamily05;
				run.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				run.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				run.Text = text;
				cell.Inlines.Add(run);
				run = new Run();
				run.FontSize = (double)this.CellFontSize;
				run.FontFamily = this.Fonts.TextFamily25;
				run.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				run.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				run.Text = yearText;
				cell.Inlines.Add(run);
				table.Children.Add(cell);
				// monthIndex is treated as 1-based, so the lookup uses monthIndex - 1 and a value
				// of 0 would fall outside the array. Modes 3 and 4 replace the default name with
				// the Tamil or Kerala month names from the resources.
				text = this.FestivalNames[monthIndex - 1];
				if (GlobalFunction.OptCalanderMode == 3)
				{
					text = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("DBTamilMahNm"), ref this.LanguageResources)[monthIndex - 1];
				}
				if (GlobalFunction.OptCalanderMode == 4)
				{
					text = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("DBKeralaMahNm"), ref this.LanguageResources)[monthIndex - 1];
				}
				cell = new TextBlock();
				cell.FontSize = (double)this.SmallFontSize2;
				cell.FontFamily = this.Fonts.TextFamily05;
				cell.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
				cell.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
				cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				cell.Margin = new Thickness(LeoPrinting.BorderPadLeft, 0, 0, 0);
				cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(cell, row);
				Grid.SetColumn(cell, 2);
				cell.Text = text;
				table.Children.Add(cell);
				// Modes 6 and 7 put the paksha name first, chosen by panchangValues[3] truncated
				// to int, then the tithi number as a second run. All other modes show the bare
				// number in the value font.
				if (GlobalFunction.OptCalanderMode > 5)
				{
					text = this.PakshaNames[(int)panchangValues[3]];
					cell = new TextBlock();
					cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
					cell.Margin = new Thickness(LeoPrinting.BorderPadLeft, 0, 0, 0);
					cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
					cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
					Grid.SetRow(cell, row);
					Grid.SetColumn(cell, 3);
					run = new Run();
					run.FontSize = (double)this.SmallFontSize2;
					run.FontFamily = this.Fonts.TextFamily05;
					run.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
					run.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
					run.Text = text;
					cell.Inlines.Add(run);
					// The leading space separates the tithi number from the paksha name in the
					// same cell.
					text = string.Concat(" ", tithiNumber.ToString());
					run = new Run();
					run.FontSize = (double)this.CellFontSize;
					run.FontFamily = this.Fonts.TextFamily25;
					run.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
					run.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
					run.Text = text;
					cell.Inlines.Add(run);
					table.Children.Add(cell);
				}
				else
				{
					text = tithiNumber.ToString();
					cell = new TextBlock();
					cell.FontSize = (double)this.CellFontSize;
					cell.FontFamily = this.Fonts.TextFamily25;
					cell.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
					cell.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
					cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
					cell.Margin = new Thickness(LeoPrinting.BorderPadLeft, 0, 0, 0);
					cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
					cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
					Grid.SetRow(cell, row);
					Grid.SetColumn(cell, 3);
					cell.Text = text;
					table.Children.Add(cell);
				}
			}
			// Restoring the saved mode leaves the shared setting as it was before the table was
			// built, so later readers see the user's choice again.
			GlobalFunction.OptCalanderMode = savedCalendarMode;
			// When BordersEnabled is set, rules are drawn across all row + 1 rows with one header row, and
			// the grid is wrapped in a rounded border. Otherwise the bare grid goes into the
			// Viewbox.
			if (LeoPrinting.BordersEnabled)
			{
				Border border = new Border();
				border.BorderThickness = new Thickness(1, 1, 1, 1);
				border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				border.CornerRadius = new CornerRadius(LeoPrinting.BorderRadius);
				// With one header row and row equal to 8 after the loop, AddVerticalRules receives
				// 0, 9 and 1, and AddRangeRowRules receives 0, 2 and 8.
				int headerRowCount = 1;
				this.AddVerticalRules(ref table, 0, row + 1, headerRowCount);
				this.AddRangeRowRules(ref table, 0, headerRowCount + 1, row);
				border.Child = table;
				viewbox.Child = border;
			}
			else
			{
				viewbox.Child = table;
			}
			container.Children.Add(viewbox);
			// The container is added to Page last, after the Viewbox already holds the complete
			// table or its border.
			this.Page.Children.Add(container);
		}
		/// <summary>
		/// Draws segment 15 of the PrnAstroHeader resource as a stretched title across the given
		/// region through AddStretchedTitle.
		/// </summary>
		private void RenderHeaderPrimary(double left, double right, double top, double bottom, double width, double height)
		{
			string headers = this.LanguageResources.GetString("PrnAstroHeader");
			this.AddStretchedTitle(GlobalState.ExpandTemplateSegments(headers, ref this.LanguageResources)[15], left, right, top, bottom, width, height);
		}
		/// <summary>
		/// Works like RenderHeaderPrimary but takes segment 16 of the same header resource.
		/// </summary>
		private void RenderHeaderSecondary(double left, double right, double top, double bottom, double width, double height)
		{
			string headers = this.LanguageResources.GetString("PrnAstroHeader");
			this.AddStretchedTitle(GlobalState.ExpandTemplateSegments(headers, ref this.LanguageResources)[16], left, right, top, bottom, width, height);
		}
	}
}
