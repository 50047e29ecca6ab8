/*
 * Draws a one-month table page for the active chart into Page. StartOfYearWeek steps back from 1
 * January of a date's year to the Sunday on or before it. RenderPanchangPage2 takes the month of
 * the active set's DOB, shifted by MonthOffset2, and asks Panchang.CallNakSubLordReport for
 * per-day tables. It lays them out in a 19-column Grid: a date column, then nine planet column
 * pairs, each holding a degree value and two planet names chosen by byte indexes. The grid is
 * wrapped in an optional Border and a filling Viewbox inside a margin grid, so the table stretches
 * over the area that wid and hit give after WidthScale and HeightScale.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SQLite;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Controls;
using System.Resources;
using System.Windows.Media.Effects;
using System.Collections;
using System.Windows.Controls.Primitives;
using System.Printing;
using System.Windows.Documents;
using System.Windows.Markup;
using Microsoft.Win32;
using Brush = System.Windows.Media.Brush;
using MessageBox = System.Windows.MessageBox;
using UserControl = System.Windows.Controls.UserControl;
using Button = System.Windows.Controls.Button;
using Color = System.Windows.Media.Color;
using Binding = System.Windows.Data.Binding;
using Orientation = System.Windows.Controls.Orientation;
using Clipboard = System.Windows.Clipboard;
using DataFormats = System.Windows.DataFormats;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using DallaRa;
using ComboBox = System.Windows.Controls.ComboBox;
using RadioButton = System.Windows.Controls.RadioButton;
using TextBox = System.Windows.Controls.TextBox;
using ListBox = System.Windows.Controls.ListBox;
using Path = System.IO.Path;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
	    /// <summary>
	    /// Returns the Sunday on or before 1 January of n's year, ignoring n's month, day and time.
	    /// DayOfWeek.ToString() gives the enum's English names in any culture, so the lookup in
	    /// days matches and index is the number of days since Sunday. For example, 1 January 2021
	    /// is a Friday, so index is 5 and the result is 27 December 2020.
	    /// </summary>
	    private DateTime StartOfYearWeek(DateTime n)
	    {
		    var jsm = new DateTime(n.Year, 1, 1);
		    var result = jsm.DayOfWeek.ToString();
		    var days = new string[7] { "Sunday", "Monday", "Tuesday", "Wednesday", "Thursday","Friday","Saturday" };
		    var index = 0;
		    for(var i = 0; i < days.Length; i++) {
		        if(result != days[i].ToString()) {
		            continue;
		        }
		        index = i;
		        break;
		    }
		    return jsm.AddDays(-index);
	    }

	    /// <summary>
	    /// left and top are scaled through ScaleHorizontalMargin and ScaleVerticalMargin, while
	    /// right and bottom go into the outer margin unchanged. wid and hit size both the table
	    /// grid and the page grid, multiplied by WidthScale and HeightScale.
	    /// </summary>
	    private void RenderPanchangPage2(double left, double right, double top, double bottom, double wid, double hit)
	    {
		    var mg = left;
		    var dgt = right;
		    var ph = bottom;
		    // These two calls come first, because everything below reads shared fields such as
		    // HorizontalScale, VerticalScale and Page.
		    InitializePage();
		    LayoutCells(wid, hit);
		    BaseOffset = 1;
		    var tm = ScaleHorizontalMargin(mg);
		    var tmg = ScaleVerticalMargin(top);
		    var xyf = HorizontalScale;
		    // The smaller of the two scales is used so that fonts fit the tighter direction. With
		    // scales 1.2 and 0.9, xyf is 0.9, and a base of 8 plus a Padding of 2 gives
		    // SmallFontSize2 = (int)(10 * 0.9) = 9.
		    if(HorizontalScale > VerticalScale) {
		        xyf = VerticalScale;
		    }
		    SmallFontSize2 = (int)((BaseSize + Padding) * xyf);
		    TitleFontSize = (int)((HeaderFontBase + Padding) * xyf);
		    TitleFontSize2 = (int)((SubtitleFontBase + Padding) * xyf);
		    CellFontSize = (int)((ValueBaseSize + Padding) * xyf);
		    var pm = new Panchang();
		    var dtm = new DtType();
		    DateTime st_dt;
		    // The report starts on the first day of the DOB month; when BCFlag is set, the year is
		    // built as 1 minus the DOB year.
		    if(DallaRa.GlobalFunction.ActiveSet.BCFlag)
			    st_dt = new DateTime(1 - DallaRa.GlobalFunction.ActiveSet.DOB.Year, DallaRa.GlobalFunction.ActiveSet.DOB.Month, 1);
		    else
			    st_dt = new DateTime(DallaRa.GlobalFunction.ActiveSet.DOB.Year, DallaRa.GlobalFunction.ActiveSet.DOB.Month, 1);
		    // AddMonths keeps the day at 1, so after the MonthOffset2 shift dtm.Day is always 1.
		    st_dt = st_dt.AddMonths(MonthOffset2);
		    dtm.Day = st_dt.Day;
		    dtm.Month = st_dt.Month;
		    dtm.Year = st_dt.Year;
		    Hashtable dtptime = null, hr = null, TabAng = null, TabAng1 = null, TabAng2 = null, TabAng3 = null;
		    var TabAngB = new double[13];
		    var TabAng1B = new byte[13];
		    var TabAng2B = new byte[13];
		    var TabAng2C = new byte[13];
		    var Latitude = 0.0;
		    // The report fills tables keyed by the day row 0, 1, and so on. dtptime holds the day
		    // number, hr holds an index into WeekdayNames, TabAng holds a double[] per row, and
		    // TabAng1, TabAng2 and TabAng3 hold a byte[] per row; each of these arrays is read at
		    // indexes 1 to 9 below.
		    pm.CallNakSubLordReport(dtm, out dtptime, out hr, out TabAng, out TabAng1, out TabAng2, out TabAng3, out Latitude);
		    // MonthDays is refreshed for dtm.Year before it is indexed by the month number.
		    CalculationHelpers.UpdateFebruaryDays(dtm.Year);
		    var days = CalculationHelpers.MonthDays[dtm.Month];
		    // This is the count of day rows to print. Because dtm.Day is 1, it covers the whole
		    // month, for example 30 for April.
		    var rdg = days - dtm.Day + 1;
		    var util = new CalculationHelpers();
		    var grid = new Grid();
		    grid.Width = wid * WidthScale;
		    grid.Height = hit * HeightScale;
		    // Column 0 holds the date. Columns 1 to 18 form nine pairs, a 58-wide value column
		    // followed by a 60-wide name column, which makes the 19 columns that every full-width
		    // span below uses.
		    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(58 * HorizontalScale) });
		    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(58 * HorizontalScale) });
		    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60 * HorizontalScale) });
		    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(58 * HorizontalScale) });
		    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60 * HorizontalScale) });
		    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(58 * HorizontalScale) });
		    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60 * HorizontalScale) });
		    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(58 * HorizontalScale) });
		    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60 * HorizontalScale) });
		    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(58 * HorizontalScale) });
		    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60 * HorizontalScale) });
		    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(58 * HorizontalScale) });
		    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60 * HorizontalScale) });
		    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(58 * HorizontalScale) });
		    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60 * HorizontalScale) });
		    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(58 * HorizontalScale) });
		    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60 * HorizontalScale) });
		    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(58 * HorizontalScale) });
		    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60 * HorizontalScale) });
		    var ndl = "";
		    TextBlock tb;
		    var cnt = -1;
		    var page_grid = new Grid();
		    page_grid.RowDefinitions.Add(new RowDefinition());
		    page_grid.ColumnDefinitions.Add(new ColumnDefinition());
		    var vbox = new Viewbox();
		    // Only the left and top margins are scaled values; right and bottom are passed through
		    // as given.
		    page_grid.Margin = new Thickness(tm, tmg, dgt, ph);
		    page_grid.Width = wid * WidthScale;
		    page_grid.Height = hit * HeightScale;
		    page_grid.HorizontalAlignment = HorizontalAlignment.Stretch;
		    Grid.SetRow(vbox, 0);
		    Grid.SetColumn(vbox, 0);
		    vbox.HorizontalAlignment = HorizontalAlignment.Left;
		    // Fill lets the Viewbox stretch the table to the page grid in both directions without
		    // keeping its aspect ratio.
		    vbox.Stretch = Stretch.Fill;
		    // Latitudes holds the two header texts. Index 0, two resource segments joined by
		    // DateSeparator, heads the date column; index 1 is repeated over every planet pair.
		    Latitudes = new[] { GlobalState.ExpandTemplateSegments(Strings.GetString("PrnPanchRpt4"), ref Strings)[0] + DateSeparator + GlobalState.ExpandTemplateSegments(Strings.GetString("tPanchangSunRise"), ref Strings)[1], GlobalState.ExpandTemplateSegments(Strings.GetString("PrnPanchRahuRpt"), ref Strings)[5] };
		    // The title takes rows 0 and 1 together. cnt tracks the last row added, so it is 1
		    // after these two rows and the title starts at cnt - 1.
		    grid.RowDefinitions.Add(new RowDefinition());
		    cnt += 1;
		    grid.RowDefinitions.Add(new RowDefinition());
		    cnt += 1;
		    tb = new TextBlock();
		    tb.FontSize = TitleFontSize;
		    tb.FontFamily = Fonts.TextFamily11;
		    tb.FontWeight = FontWeights.Bold;
		    tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
		    Grid.SetRow(tb, cnt - 1);
		    Grid.SetRowSpan(tb, 2);
		    Grid.SetColumn(tb, 0);
		    Grid.SetColumnSpan(tb, 19);
		    tb.HorizontalAlignment = HorizontalAlignment.Center;
		    tb.VerticalAlignment = VerticalAlignment.Center;
		    // The month name is picked with dtm.Month - 1 because the name segments start at index
		    // 0, so January is segment 0.
		    tb.Text = GlobalState.ExpandTemplateSegments(Strings.GetString("PanchangOptNm"), ref Strings)[2].Trim() + Separator + " " + GlobalState.ExpandTemplateSegments(Strings.GetString("DBMonthNm"), ref Strings)[dtm.Month - 1] + TitleSeparator + "   " + dtm.Year;
		    grid.Children.Add(tb);

		    grid.RowDefinitions.Add(new RowDefinition());
		    cnt += 1;
		    // The Latitude value returned by the report becomes ndl for the info line; ndl is
		    // later reused for each cell's minute text.
		    util.FormatHourMinuteSecondRound(Latitude, out ndl);
		    // Latitude, longitude and zone texts are each followed by a direction label chosen
		    // through DirectionLbl; only the latitude text has its colons replaced by
		    // ValueSeparator.
		    var BirthDetails_StrRepOK = GlobalState.ExpandTemplateSegments(Strings.GetString("lBirthDetails"), ref Strings)[7] + " " + ValueSeparator + " " + DallaRa.GlobalFunction.ActiveSet.Latitude.LatLongToStrShort().Replace(":", ValueSeparator) + " " + GlobalState.ExpandTemplateSegments(Strings.GetString("DirectionLabels"), ref Strings)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Latitude.Direction)];
		    BirthDetails_StrRepOK += "  " + GlobalState.ExpandTemplateSegments(Strings.GetString("lBirthDetails"), ref Strings)[8] + " " + ValueSeparator + " " + DallaRa.GlobalFunction.ActiveSet.Longitude.LatLongToStrShort() + " " + GlobalState.ExpandTemplateSegments(Strings.GetString("DirectionLabels"), ref Strings)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Longitude.Direction)];
		    BirthDetails_StrRepOK += "  " + GlobalState.ExpandTemplateSegments(Strings.GetString("lBirthDetails"), ref Strings)[9] + " " + ValueSeparator + " " + DallaRa.GlobalFunction.ActiveSet.Zone.LatLongToStrShort() + " " + GlobalState.ExpandTemplateSegments(Strings.GetString("DirectionLabels"), ref Strings)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Zone.Direction)];

		    tb = new TextBlock();
		    tb.FontSize = TitleFontSize2;
		    tb.FontFamily = Fonts.TextFamily11;
		    tb.FontWeight = FontWeights.Bold;
		    tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
		    Grid.SetRow(tb, cnt);
		    Grid.SetColumn(tb, 0);
		    Grid.SetColumnSpan(tb, 19);
		    tb.HorizontalAlignment = HorizontalAlignment.Center;
		    tb.VerticalAlignment = VerticalAlignment.Center;
		    tb.Text = GlobalState.ExpandTemplateSegments(Strings.GetString("EphemerisOptNm"), ref Strings)[14].Trim() + " " + ValueSeparator + " " + ndl + "  " + GlobalState.ExpandTemplateSegments(Strings.GetString("Time"), ref Strings)[0] + " " + DallaRa.GlobalFunction.ActiveSet.TOB.TimeToStr() + "  " + BirthDetails_StrRepOK;
		    grid.Children.Add(tb);

		    // Row 3 is the column header row.
		    grid.RowDefinitions.Add(new RowDefinition());
		    cnt += 1;

		    tb = new TextBlock();
		    tb.FontSize = SmallFontSize2;
		    tb.FontFamily = Fonts.TextFamily11;
		    tb.FontWeight = FontWeights.Bold;
		    tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
		    Grid.SetRow(tb, cnt);
		    Grid.SetColumn(tb, 0);
		    tb.HorizontalAlignment = HorizontalAlignment.Center;
		    tb.VerticalAlignment = VerticalAlignment.Center;
		    tb.Text = Latitudes[0];
		    grid.Children.Add(tb);
		    // Latitudes[1] spans each pair, columns 2i-1 and 2i, right-aligned with
		    // HeaderRightMargin, and the next loop centres a planet name in column 2i+1 of the
		    // same row. For example, i = 1 covers columns 1 and 2, and the first planet name sits
		    // in column 1.
		    var cc = 9;
		    for (var i = 1; i <= cc; i++)
		    {
			    tb = new TextBlock();
			    tb.FontSize = SmallFontSize2;
			    tb.FontFamily = Fonts.TextFamily11;
			    tb.FontWeight = FontWeights.Bold;
			    tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			    Grid.SetRow(tb, cnt);
			    Grid.SetColumn(tb, 2 * i - 1);
			    Grid.SetColumnSpan(tb, 2);
			    tb.HorizontalAlignment =  HorizontalAlignment.Right;
			    tb.Margin = new Thickness(0d, 0d, HeaderRightMargin, 0d);
			    tb.VerticalAlignment = VerticalAlignment.Center;
			    tb.Text = Latitudes[1];
			    grid.Children.Add(tb);
		    }
		    for (var i = 0; i < 9; i++)
		    {
			    tb = new TextBlock();
			    tb.FontSize = SmallFontSize2;
			    tb.FontFamily = Fonts.TextFamily11;
			    tb.FontWeight = FontWeights.Bold;
			    tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			    Grid.SetRow(tb, cnt);
			    Grid.SetColumn(tb, 2 * i + 1);
			    tb.HorizontalAlignment = HorizontalAlignment.Center;
			    tb.VerticalAlignment = VerticalAlignment.Center;
			    // PlanetNames2 is read from index 1 up to 9, so its entry 0 never appears as a
			    // header.
			    tb.Text = PlanetNames2[i+1];
			    grid.Children.Add(tb);
		    }
		    // One row is added per day, starting at row 4, after the title, info and header rows.
		    for (var j = 0; j < rdg; j++)
		    {
			    grid.RowDefinitions.Add(new RowDefinition());
			    cnt += 1;

			    tb = new TextBlock();
			    tb.FontSize = SmallFontSize2;
			    tb.FontFamily = Fonts.TextFamily11;
			    tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
			    Grid.SetRow(tb, cnt);
			    Grid.SetColumn(tb, 0);
			    tb.HorizontalAlignment = HorizontalAlignment.Center;
			    tb.VerticalAlignment = VerticalAlignment.Center;
			    // The date cell shows the day as two digits, then DateSeparator and the weekday
			    // name picked by the index from hr.
			    tb.Text = string.Format("{0:D2}", Convert.ToInt32(dtptime[j])) + DateSeparator + WeekdayNames[Convert.ToInt32(hr[j])];
			    grid.Children.Add(tb);

			    // Each row's four arrays are taken from the report tables by the row number j.
			    TabAngB = (double[])TabAng[j];
			    TabAng1B = (byte[])TabAng1[j];
			    TabAng2B = (byte[])TabAng2[j];
			    TabAng2C = (byte[])TabAng3[j];

			    // sbit always equals i - 1, the zero-based planet pair. For i = 3, the value goes
			    // to column 5 and the two names to column 6.
			    var sbit = 0;
			    for (var i = 1; i < cc+1; i++)
			    {
				    ndl = util.FormatMinuteSecondRounded(TabAngB[i]);
				    tb = new TextBlock();
				    tb.FontSize = CellFontSize;
				    tb.FontFamily = Fonts.TextFamily25;
				    tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				    Grid.SetRow(tb, cnt);
				    Grid.SetColumn(tb, 2 * sbit + 1);

				    tb.HorizontalAlignment = HorizontalAlignment.Center;
				    tb.VerticalAlignment = VerticalAlignment.Center;
				    // The value cell shows the whole degrees from TabAng1B as two digits, a colon,
				    // and then TabAngB[i] formatted by FormatMinuteSecondRounded.
				    tb.Text = string.Format("{0:D2}", Convert.ToInt32(TabAng1B[i])) + @":" + ndl;
				    grid.Children.Add(tb);

				    tb = new TextBlock();
				    tb.FontSize = SmallFontSize2;
				    tb.FontFamily = Fonts.TextFamily11;
				    tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				    Grid.SetRow(tb, cnt);
				    Grid.SetColumn(tb, 2 * sbit + 2);
				    tb.HorizontalAlignment = HorizontalAlignment.Center;
				    tb.VerticalAlignment = VerticalAlignment.Center;
				    // The name cell shows two planet names picked by the byte indexes in TabAng2B
				    // and TabAng2C, joined by DateSeparator.
				    tb.Text = PlanetNames2[(int)TabAng2B[i]] + DateSeparator + PlanetNames2[(int)TabAng2C[i]];
				    grid.Children.Add(tb);
				    sbit += 1;
			    }
		    }

		    // These are lines under rows 1, 2 and 3, below the title, the info line and the
		    // headers. A childless border aligned to the bottom, with 0.5 top and bottom edges,
		    // draws as a thin line at the foot of the row.
		    var numarr = new[] { 1, 2, 3 };
		    for(var i = 0; i < 3; ++i)
		    {
			    var border = new Border();
			    border.BorderThickness = new Thickness(0.0, 0.5, 0.0, 0.5);
			    border.CornerRadius = new CornerRadius(BorderRadius);
			    border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
			    border.HorizontalAlignment = HorizontalAlignment.Stretch;
			    border.VerticalAlignment = VerticalAlignment.Bottom;
			    Grid.SetRow(border, numarr[i]);
			    Grid.SetColumn(border, 0);
			    Grid.SetColumnSpan(border, 19);
			    grid.Children.Add(border);
		    }

		    var parent = new Border();
		    // The outer frame is drawn only when ShowBorder is set; otherwise parent is a plain
		    // wrapper with no visible edge.
		    if (ShowBorder) {
			parent.BorderThickness = new Thickness(1.0, 1.0, 1.0, 1.0);
			parent.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
			parent.CornerRadius = new CornerRadius(BorderRadius);
		    }
		    var num = 18;
		    // The rules for the data area start at row 4, the first day row, and end at cnt, the
		    // last row added. num + 1 equals the 19 grid columns.
		    AddRangeRowRules(ref grid, 4, num + 1, cnt);
		    // The even columns 0 to 16 and the odd columns 1 to 17 go in separate calls, with 3
		    // and 4 as the second argument, and both end at cnt.
		    AddVerticalRulesAt(ref grid, 3, new int[9] { 0, 2, 4, 6, 8, 10, 12, 14, 16 }, cnt);
		    AddVerticalRulesAt(ref grid, 4, new int[9] { 1, 3, 5, 7, 9, 11, 13, 15, 17 }, cnt);

		    // The nesting runs grid, frame, Viewbox, margin grid; the margin grid is the only
		    // element added to Page.
		    parent.Child = grid;
		    vbox.Child = parent;

		    page_grid.Children.Add(vbox);
		    Page.Children.Add(page_grid);
	    }
    }
}
