/*
 * Lays out a two-month table for eight fixed cities on the current print page. Each day gets one
 * row, with a date column, a weekday column and a start/end column pair per city filled from
 * Panchang.CallRahuKaalReport. The method sizes fonts from the page scale and builds an 18-column
 * WPF Grid with title, city-name and label header rows. For each month it points
 * GlobalFunction.ActiveSet at each city in turn, calls Astronomy.SetAstroData and then the report.
 * The first city's pass creates the day rows and the other seven write into them by row index; the
 * finished grid goes into a Border and a fill-stretched Viewbox inside a host Grid added to Page.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Drawing.Printing;
using System.Printing;
using Newtonsoft.Json;
using DallaRa;

namespace Horoscope
{
	public sealed partial class LeoPrinting : UserControl
	{
		/// <summary>
		/// width and height size both the host and the table through WidthScale and HeightScale,
		/// and left and top go through the scaling helpers for the host margin. The two months
		/// shown come from the Year and MonthOffset2 fields, not from the parameters.
		/// </summary>
		private void BuildPanchangGrid9(double left, double right, double top, double bottom, double width, double height)
		{
			double leftMargin = left;
			double rightMargin = right;
			double bottomMargin = bottom;
			// Page setup comes first: the margin scaling and the ScaleX and ScaleY reads below all
			// happen after StartPage and SetPageScale(width, height).
			StartPage();
			BaseOffset = 0;
			SetPageScale(width, height);
			double scaledLeft = ScaleHorizontal(leftMargin);
			double scaledTop = ScaleVertical(top);
			double scale = ScaleX;
			// scale is ScaleX capped at ScaleY. Each font size is (base + offset + Padding)
			// × scale, truncated to int. For example, base 10, offset -2, Padding 2 and scale 1.5
			// give 15.
			if (ScaleX > ScaleY)
			{
				scale = ScaleY;
			}
			SmallFontSize2 = (int)((BaseSize - 2 + Padding) * scale);
			TitleFontSize = (int)((TitleFontBase - 2 + Padding) * scale);
			HeaderFontSize = (int)((HeaderFontBase + Padding) * scale);
			TitleFontSize2 = (int)((SubtitleFontBase - 3 + Padding) * scale);
			CellFontSize = (int)((ValueBaseSize - 3 + Padding) * scale);
			// 18 columns hold date, weekday, then a start/end pair for each of the 8 cities, so
			// city u owns columns 2u+2 and 2u+3. Changing the city count means changing this
			// value, the column definitions, both divider index arrays and the city branches
			// together.
			int columnCount = 18;
			Grid table = new Grid();
			table.Width = width * WidthScale;
			table.Height = height * HeightScale;
			ColumnDefinition column = new ColumnDefinition();
			// Widths total 2 × 32 + 16 × 36 = 640 units of ScaleX. The Viewbox stretches the
			// table to the host size, so only their proportions reach the page.
			column.Width = new GridLength(32.0 * ScaleX);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(32.0 * ScaleX);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(36.0 * ScaleX);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(36.0 * ScaleX);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(36.0 * ScaleX);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(36.0 * ScaleX);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(36.0 * ScaleX);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(36.0 * ScaleX);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(36.0 * ScaleX);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(36.0 * ScaleX);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(36.0 * ScaleX);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(36.0 * ScaleX);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(36.0 * ScaleX);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(36.0 * ScaleX);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(36.0 * ScaleX);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(36.0 * ScaleX);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(36.0 * ScaleX);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(36.0 * ScaleX);
			table.ColumnDefinitions.Add(column);
			TextBlock text;
			// row starts at -1 and each header step adds a RowDefinition before row++, so row is
			// always the index of the last row added.
			int row = -1;
			// host is a one-cell Grid holding the Viewbox. With Stretch.Fill the Viewbox scales
			// the table to the host size on each axis separately, so the table's own proportions
			// need not match the page.
			Grid host = new Grid();
			host.RowDefinitions.Add(new RowDefinition());
			host.ColumnDefinitions.Add(new ColumnDefinition());
			Viewbox viewbox = new Viewbox();
			host.Margin = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
			host.Width = width * WidthScale;
			host.Height = height * HeightScale;
			host.HorizontalAlignment = HorizontalAlignment.Stretch;
			Grid.SetRow(viewbox, 0);
			Grid.SetColumn(viewbox, 0);
			viewbox.HorizontalAlignment = HorizontalAlignment.Left;
			viewbox.Stretch = Stretch.Fill;
			// Latitudes is overwritten with two resource strings, and element 1 is read below as
			// the header of the weekday column.
			Latitudes = new string[] { ChartData.SplitResourceText(LanguageResources.GetString("PrnAstroGraph"), ref LanguageResources)[0], ChartData.SplitResourceText(LanguageResources.GetString("Day1"), ref LanguageResources)[0] };
			// One Panchang instance serves every report call: 2 months × 8 cities gives 16 calls.
			Panchang pc = new Panchang();
			DtType dob = new DtType();
			// Rows 0 and 1 form the title band, and the title TextBlock spans both rows and all 18
			// columns.
			table.RowDefinitions.Add(new RowDefinition());
			row++;
			table.RowDefinitions.Add(new RowDefinition());
			row++;
			text = new TextBlock();
			text.FontWeight = FontWeights.Bold;
			Grid.SetRow(text, row - 1);
			Grid.SetRowSpan(text, 2);
			Grid.SetColumn(text, 0);
			Grid.SetColumnSpan(text, columnCount);
			text.HorizontalAlignment = HorizontalAlignment.Center;
			text.VerticalAlignment = VerticalAlignment.Center;
			Run r = new Run();
			r.FontFamily = Fonts.TextFont;
			// The title is element 6 of the split resource string, trimmed.
			r.Text = ChartData.SplitResourceText(LanguageResources.GetString("TevaAvakhadaOptNm"), ref LanguageResources)[6].Trim();
			r.FontSize = TitleFontSize;
			r.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			text.Inlines.Add(r);
			table.Children.Add(text);
			table.RowDefinitions.Add(new RowDefinition());
			row++;
			// ar supplies the city headers, and its Length (8) also bounds the per-city loop
			// below, so it must stay in step with the u == 0 to 7 branches. With a ninth entry no
			// branch would match, and cday would still hold the previous city's set.
			string[] ar = null;
			// ChartType 0 selects the Latin-script names, and any other value selects the
			// alternate strings; both are drawn with Fonts.TextFont.
			if (ChartType == 0)
			{
				ar = new string[] { "Delhi","Mumbai","Calcutta","Ahmadabad","Hyderabad","Bangalore","Indore","Ludhiana" };
			}
			else
			{
				ar = new string[] { "fnYyh", "eqcaÃ", "d¨ydkrk", "vgenkckn", "gSnjkckn", "caxyq#", "bUn©j", "yqfÄ;kuk" };
			}
			// Row 2 holds the city names, each spanning its two columns, so city p starts at
			// column 2p+2 (p = 7 gives columns 16 and 17).
			for (byte p = 0; p < ar.Length; p++)
			{
				text = new TextBlock();
				text.FontSize = SmallFontSize2;
				text.FontFamily = Fonts.TextFont;
				text.FontWeight = FontWeights.Bold;
				text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				Grid.SetRow(text, row);
				Grid.SetColumn(text, p * 2 + 2);
				Grid.SetColumnSpan(text, 2);
				text.HorizontalAlignment = HorizontalAlignment.Center;
				text.VerticalAlignment = VerticalAlignment.Center;
				text.Text = ar[p];
				table.Children.Add(text);
			}
			// Row 3 holds the column labels: date text, the weekday header, then a label pair over
			// every city.
			table.RowDefinitions.Add(new RowDefinition());
			row++;
			string st = "";
			// The date header follows the same ChartType switch as the city names.
			if (ChartType == 0)
			{
				st = "Date"; 
			}
			else
			{
				st = "rkÛ"; 
			}
			text = new TextBlock();
			text.FontSize = SmallFontSize2;
			text.FontFamily = Fonts.TextFont;
			text.FontWeight = FontWeights.Bold;
			text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			Grid.SetRow(text, row);
			Grid.SetColumn(text, 0);
			text.HorizontalAlignment = HorizontalAlignment.Center;
			text.VerticalAlignment = VerticalAlignment.Center;
			text.Text = st;
			table.Children.Add(text);
			text = new TextBlock();
			text.FontSize = SmallFontSize2;
			text.FontFamily = Fonts.TextFont;
			text.FontWeight = FontWeights.Bold;
			text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			Grid.SetRow(text, row);
			Grid.SetColumn(text, 1);
			text.HorizontalAlignment = HorizontalAlignment.Center;
			text.VerticalAlignment = VerticalAlignment.Center;
			text.Text = Latitudes[1];
			table.Children.Add(text);
			// p steps by two (0, 2, …, 14), giving eight passes. Each places its two labels at
			// columns p+2 and p+3, the same cells the data loop fills with rahuStart and rahuEnd
			// for city p/2.
			for (int p = 0; p < 15; p++, p++)
			{
				text = new TextBlock();
				text.FontSize = SmallFontSize2;
				text.FontFamily = Fonts.TextFont;
				text.FontWeight = FontWeights.Bold;
				text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				Grid.SetRow(text, row);
				Grid.SetColumn(text, p + 2);
				text.HorizontalAlignment = HorizontalAlignment.Center;
				text.VerticalAlignment = VerticalAlignment.Center;
				text.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEclipseRpt"), ref LanguageResources)[3];
				table.Children.Add(text);
				text = new TextBlock();
				text.FontSize = SmallFontSize2;
				text.FontFamily = Fonts.TextFont;
				text.FontWeight = FontWeights.Bold;
				text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				Grid.SetRow(text, row);
				Grid.SetColumn(text, p + 3);
				text.HorizontalAlignment = HorizontalAlignment.Center;
				text.VerticalAlignment = VerticalAlignment.Center;
				text.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchRahuRpt"), ref LanguageResources)[1];
				table.Children.Add(text);
			}
			// lineRows holds only row 1, so this loop draws a single rule at the foot of the title
			// band. More row indexes can be added to the array.
			int[] lineRows = new int[1];
			lineRows[0] = 1;
			for (int p = 0; p < lineRows.Length; p++)
			{
				Border rowLine = new Border();
				rowLine.BorderThickness = new Thickness(0.0, 0.5, 0.0, 0.5);
				rowLine.CornerRadius = new CornerRadius(BorderRadius);
				rowLine.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
				rowLine.HorizontalAlignment = HorizontalAlignment.Stretch;
				rowLine.VerticalAlignment = VerticalAlignment.Bottom;
				Grid.SetRow(rowLine, lineRows[p]);
				Grid.SetColumn(rowLine, 0);
				Grid.SetColumnSpan(rowLine, columnCount);
				table.Children.Add(rowLine);
			}
			// 1-unit rules close the city-name row (row 2) and the label row (row 3) across the
			// full width.
			Border headerLine = new Border();
			headerLine.BorderThickness = new Thickness(0.0, 1.0, 0.0, 0.0);
			headerLine.CornerRadius = new CornerRadius(BorderRadius);
			headerLine.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
			headerLine.HorizontalAlignment = HorizontalAlignment.Stretch;
			headerLine.VerticalAlignment = VerticalAlignment.Bottom;
			Grid.SetRow(headerLine, 2);
			Grid.SetColumn(headerLine, 0);
			Grid.SetColumnSpan(headerLine, columnCount);
			table.Children.Add(headerLine);
			Border subHeaderLine = new Border();
			subHeaderLine.BorderThickness = new Thickness(0.0, 1.0, 0.0, 0.0);
			subHeaderLine.CornerRadius = new CornerRadius(BorderRadius);
			subHeaderLine.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
			subHeaderLine.HorizontalAlignment = HorizontalAlignment.Stretch;
			subHeaderLine.VerticalAlignment = VerticalAlignment.Bottom;
			Grid.SetRow(subHeaderLine, 3);
			Grid.SetColumn(subHeaderLine, 0);
			Grid.SetColumnSpan(subHeaderLine, columnCount);
			table.Children.Add(subHeaderLine);
			// Right-aligned lines in odd columns draw the heavier dividers over rows 2 and 3.
			// Column 1's right edge sits before the first city, column 3's between city 0 and city
			// 1, and so on up to column 15 before the last city. The outer Border covers the edge
			// of column 17.
			int[] lineColumns = new int[] { 1, 3, 5, 7, 9, 11, 13, 15 };
			for (int p = 0; p < lineColumns.Length; p++)
			{
				Border columnLine = new Border();
				columnLine.BorderThickness = new Thickness(1.0, 0.0, 0.0, 0.0);
				columnLine.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
				columnLine.HorizontalAlignment = HorizontalAlignment.Right;
				columnLine.VerticalAlignment = VerticalAlignment.Stretch;
				Grid.SetRow(columnLine, 2);
				Grid.SetColumn(columnLine, lineColumns[p]);
				Grid.SetRowSpan(columnLine, 2);
				table.Children.Add(columnLine);
			}
			// Half-width lines on row 3 only: column 0's right edge splits date from weekday, and
			// each even column from 2 splits a city's first label from its second.
			lineColumns = new int[] { 0, 2, 4, 6, 8, 10, 12, 14, 16 };
			for (int p = 0; p < lineColumns.Length; p++)
			{
				Border subColumnLine = new Border();
				subColumnLine.BorderThickness = new Thickness(0.5, 0.0, 0.0, 0.0);
				subColumnLine.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
				subColumnLine.HorizontalAlignment = HorizontalAlignment.Right;
				subColumnLine.VerticalAlignment = VerticalAlignment.Stretch;
				Grid.SetRow(subColumnLine, 3);
				Grid.SetColumn(subColumnLine, lineColumns[p]);
				table.Children.Add(subColumnLine);
			}
			SetClass cday = new SetClass();
			TmType tob = new TmType();
			DtType dobm = new DtType();
			// Every city set uses this fixed 12:00:00 time together with the month's first date.
			tob.StrToTmType("12:00:00");
			// monthOffset is (int)MonthOffset2 doubled, so the page covers months monthOffset+1
			// and monthOffset+2 of Year. MonthOffset2 = 3 gives July and August. AddMonths rolls
			// past December, so an offset of 11 gives December and January of the next year.
			int daysInMonth = 0, remainingDays = 0, monthOffset = 2 * (int)MonthOffset2, firstDataRow = 0;
			CalculationHelpers helper = new CalculationHelpers();
			// Astronomy is created on first use and kept in the field for later calls.
			if (Astronomy == null)
			{
				Astronomy = new Astronomy();
			}
			// baseSet is a separate SetClass filled from MaleSet by the three Copy calls. Its DOB
			// is overwritten for each month, and it is made ActiveSet for a month-level
			// SetAstroData run before the cities.
			SetClass baseSet = new SetClass();
			baseSet.CopyInputVars(ref GlobalFunction.MaleSet);
			baseSet.CopyCalculations(ref GlobalFunction.MaleSet);
			baseSet.CopyAstroOptions(ref GlobalFunction.MaleSet);
			Hashtable days = null, weekdays = null, report3 = null, report4 = null, report5 = null, rahuStart = null, rahuEnd = null, report8 = null, report9 = null, report10 = null, report11 = null;
			for (int y = 0; y < 2; y++)
			{
				// This is always the first of a month, so dob.Day is 1 on every pass.
				DateTime day = new DateTime((int)Year, 1, 1);
				day = day.AddMonths(monthOffset + y);
				dob.Day = day.Day;
				dob.Month = day.Month;
				dob.Year = day.Year;
				baseSet.DOB.StrToDtType(dob.DateToStr());
				// ActiveSet is global state that SetAstroData works from. It is replaced here and
				// again for each city, and when the method returns it still points at the last
				// city's set of the second month.
				GlobalFunction.ActiveSet = null;
				GlobalFunction.ActiveSet = baseSet;
				GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
				Astronomy.SetAstroData();
				dobm.StrToDtType(dob.DateToStr());
				// MonthDays is indexed by the month number 1 to 12 and is refreshed for dob.Year
				// before the lookup.
				CalculationHelpers.UpdateFebruaryDays(dob.Year);
				daysInMonth = CalculationHelpers.MonthDays[dob.Month];
				// With Day fixed at 1 this equals daysInMonth, so a 31-day month gives 31 data
				// rows (days - 1 + 1).
				remainingDays = daysInMonth - dob.Day + 1;
				table.RowDefinitions.Add(new RowDefinition());
				row++;
				// Only month title rows get a fixed 18 × ScaleY height. Every other row keeps the
				// default star height and shares the rest of the fixed table.Height equally, so
				// more days on the page mean thinner rows.
				table.RowDefinitions[row].Height = new GridLength(18.0 * ScaleY);
				text = new TextBlock();
				text.FontWeight = FontWeights.Bold;
				text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				Grid.SetRow(text, row);
				Grid.SetColumn(text, 0);
				Grid.SetColumnSpan(text, columnCount);
				text.HorizontalAlignment = HorizontalAlignment.Center;
				text.VerticalAlignment = VerticalAlignment.Center;
				r = new Run();
				r.FontFamily = Fonts.TextFont;
				// The month name list is zero-based, hence Month - 1; separatorText and the year
				// follow it.
				r.Text = ChartData.SplitResourceText(LanguageResources.GetString("DBMonthNm"), ref LanguageResources)[dob.Month - 1] + separatorText + " " + (int)dob.Year + " ";
				r.FontSize = TitleFontSize2;
				r.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				text.Inlines.Add(r);
				table.Children.Add(text);
				// A 1-unit rule marks the bottom of the month title row.
				Border monthLine = new Border();
				monthLine.BorderThickness = new Thickness(0.0, 1.0, 0.0, 0.0);
				monthLine.CornerRadius = new CornerRadius(BorderRadius);
				monthLine.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
				monthLine.HorizontalAlignment = HorizontalAlignment.Stretch;
				monthLine.VerticalAlignment = VerticalAlignment.Bottom;
				Grid.SetRow(monthLine, row);
				Grid.SetColumn(monthLine, 0);
				Grid.SetColumnSpan(monthLine, columnCount);
				table.Children.Add(monthLine);
				// firstDataRow is the first day row of this month. For the first month it is 5
				// (rows 0 to 3 are headers, row 4 the month title); for a 31-day first month the
				// second month's firstDataRow is 37.
				firstDataRow = row + 1;
				for (int u = 0; u < ar.Length; u++)
				{
					// Each branch builds a fresh SetClass with the month-start date, the noon
					// time, fixed latitude and longitude, the same zone string and TCor 0. Only
					// the coordinates and City differ between branches.
					if (u == 0)
					{
						cday = new SetClass();
						cday.DOB.StrToDtType(dobm.DateToStr());
						cday.TOB.StrToTmType(tob.TimeToStrFull());
						cday.Latitude.StrToLatLongType("28:39N");
						cday.Longitude.StrToLatLongType("77:13E");
						cday.Zone.StrToLatLongType("82:30E");
						cday.City = "Delhi";
						cday.Country = "India";
						cday.TCor = 0.0;
					}
					else if (u == 1)
					{
						cday = new SetClass();
						cday.DOB.StrToDtType(dobm.DateToStr());
						cday.TOB.StrToTmType(tob.TimeToStrFull());
						cday.Latitude.StrToLatLongType("18:58N");
						cday.Longitude.StrToLatLongType("72:50E");
						cday.Zone.StrToLatLongType("82:30E");
						cday.City = "Mumbai";
						cday.Country = "India";
						cday.TCor = 0.0;
					}
					else if (u == 2)
					{
						cday = new SetClass();
						cday.DOB.StrToDtType(dobm.DateToStr());
						cday.TOB.StrToTmType(tob.TimeToStrFull());
						cday.Latitude.StrToLatLongType("22:30N");
						cday.Longitude.StrToLatLongType("88:20E");
						cday.Zone.StrToLatLongType("82:30E");
						cday.City = "Calcutta";
						cday.Country = "India";
						cday.TCor = 0.0;
					}
					else if (u == 3)
					{
						cday = new SetClass();
						cday.DOB.StrToDtType(dobm.DateToStr());
						cday.TOB.StrToTmType(tob.TimeToStrFull());
						cday.Latitude.StrToLatLongType("23:03N");
						cday.Longitude.StrToLatLongType("72:40E");
						cday.Zone.StrToLatLongType("82:30E");
						cday.City = "Ahmadabad";
						cday.Country = "India";
						cday.TCor = 0.0;
					}
					else if (u == 4)
					{
						cday = new SetClass();
						cday.DOB.StrToDtType(dobm.DateToStr());
						cday.TOB.StrToTmType(tob.TimeToStrFull());
						cday.Latitude.StrToLatLongType("17:22N");
						cday.Longitude.StrToLatLongType("78:26E");
						cday.Zone.StrToLatLongType("82:30E");
						cday.City = "Hyderabad";
						cday.Country = "India";
						cday.TCor = 0.0;
					}
					else if (u == 5)
					{
						cday = new SetClass();
						cday.DOB.StrToDtType(dobm.DateToStr());
						cday.TOB.StrToTmType(tob.TimeToStrFull());
						cday.Latitude.StrToLatLongType("13:00N");
						cday.Longitude.StrToLatLongType("77:35E");
						cday.Zone.StrToLatLongType("82:30E");
						cday.City = "Bangalore";
						cday.Country = "India";
						cday.TCor = 0.0;
					}
					else if (u == 6)
					{
						cday = new SetClass();
						cday.DOB.StrToDtType(dobm.DateToStr());
						cday.TOB.StrToTmType(tob.TimeToStrFull());
						cday.Latitude.StrToLatLongType("22:42N");
						cday.Longitude.StrToLatLongType("75:54E");
						cday.Zone.StrToLatLongType("82:30E");
						cday.City = "Indore";
						cday.Country = "India";
						cday.TCor = 0.0;
					}
					else if (u == 7)
					{
						cday = new SetClass();
						cday.DOB.StrToDtType(dobm.DateToStr());
						cday.TOB.StrToTmType(tob.TimeToStrFull());
						cday.Latitude.StrToLatLongType("30:56N");
						cday.Longitude.StrToLatLongType("75:52E");
						cday.Zone.StrToLatLongType("82:30E");
						cday.City = "Ludhiana";
						cday.Country = "India";
						cday.TCor = 0.0;
					}
					// The city reaches the calculation only through ActiveSet. SetAstroData runs
					// on cday, while CallRahuKaalReport receives dob, the same month-start date
					// for every city.
					GlobalFunction.ActiveSet = null;
					GlobalFunction.ActiveSet = cday;
					GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
					Astronomy.SetAstroData();
					// days, weekdays, rahuStart and rahuEnd are then looked up by integer key p,
					// from 0 to remainingDays - 1.
					pc.CallRahuKaalReport(dob, out days, out weekdays, out report3, out report4, out report5, out rahuStart, out rahuEnd, out report8, out report9, out report10, out report11);
					string timeText = "";
					// Rewinding row lets cities 1 to 7 write into the rows city 0 created. City 0
					// must stay first, because only its pass adds RowDefinitions and the date and
					// weekday cells.
					row = firstDataRow - 1;
					for (int p = 0; p < remainingDays; p++)
					{
						if (u == 0)
						{
							table.RowDefinitions.Add(new RowDefinition());
							row++;
							text = new TextBlock();
							text.FontSize = CellFontSize;
							text.FontFamily = Fonts.NumberFont;
							text.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
							Grid.SetRow(text, row);
							Grid.SetColumn(text, 0);
							text.HorizontalAlignment = HorizontalAlignment.Center;
							text.VerticalAlignment = VerticalAlignment.Center;
							// The day number is padded to two digits, so 5 becomes "05".
							text.Text = String.Format("{0:D2}", Convert.ToInt32(days[p]));
							table.Children.Add(text);
							text = new TextBlock();
							text.FontSize = SmallFontSize2;
							text.FontFamily = Fonts.TextFont;
							text.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
							Grid.SetRow(text, row);
							Grid.SetColumn(text, 1);
							text.HorizontalAlignment = HorizontalAlignment.Center;
							text.VerticalAlignment = VerticalAlignment.Center;
							// The weekday value for the day is used as an index into WeekdayNames.
							text.Text = WeekdayNames[Convert.ToInt32(weekdays[p])];
							table.Children.Add(text);
						}
						else
						{ row++; }
						// FormatDegreeMinuteSecond writes the display text for the numeric start
						// value into timeText; the end value below goes through the same helper.
						helper.FormatDegreeMinuteSecond(Convert.ToDouble(rahuStart[p]), out timeText);
						text = new TextBlock();
						text.FontSize = CellFontSize;
						text.FontFamily = Fonts.NumberFont;
						text.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
						Grid.SetRow(text, row);
						// Start goes to column u*2+2 and end to u*2+3, so city 3 fills columns 8
						// and 9.
						Grid.SetColumn(text, u * 2 + 2);
						text.HorizontalAlignment = HorizontalAlignment.Center;
						text.VerticalAlignment = VerticalAlignment.Center;
						text.Text = timeText;
						table.Children.Add(text);
						helper.FormatDegreeMinuteSecond(Convert.ToDouble(rahuEnd[p]), out timeText);
						text = new TextBlock();
						text.FontSize = CellFontSize;
						text.FontFamily = Fonts.NumberFont;
						text.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
						Grid.SetRow(text, row);
						Grid.SetColumn(text, u * 2 + 3);
						text.HorizontalAlignment = HorizontalAlignment.Center;
						text.VerticalAlignment = VerticalAlignment.Center;
						text.Text = timeText;
						table.Children.Add(text);
						// A light rule on top of rows p = 5, 10, 15 and so on splits the days into
						// groups of five, above days 6, 11, 16 and onward since each month starts
						// on day 1. Each city pass draws it again at the same place.
						if (p % 5 == 0 && p > 0)
						{
							Border groupLine = new Border();
							groupLine.BorderThickness = new Thickness(0.0, 0.25, 0.0, 0.0);
							groupLine.CornerRadius = new CornerRadius(BorderRadius);
							groupLine.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
							groupLine.HorizontalAlignment = HorizontalAlignment.Stretch;
							groupLine.VerticalAlignment = VerticalAlignment.Top;
							Grid.SetRow(groupLine, row);
							Grid.SetColumn(groupLine, 0);
							Grid.SetColumnSpan(groupLine, columnCount);
							table.Children.Add(groupLine);
						}
					}                   
				}
				// After the last city, row is the month's final day row (firstDataRow +
				// remainingDays - 1), so this rule closes the month.
				Border monthEndLine = new Border();
				monthEndLine.BorderThickness = new Thickness(0.0, 1.0, 0.0, 0.0);
				monthEndLine.CornerRadius = new CornerRadius(BorderRadius);
				monthEndLine.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
				monthEndLine.HorizontalAlignment = HorizontalAlignment.Stretch;
				monthEndLine.VerticalAlignment = VerticalAlignment.Bottom;
				Grid.SetRow(monthEndLine, row);
				Grid.SetColumn(monthEndLine, 0);
				Grid.SetColumnSpan(monthEndLine, columnCount);
				table.Children.Add(monthEndLine);
				// One half-width right-edge line per column spans only this month's day rows. For
				// a 31-day first month that is firstDataRow 5 through row 35, a span of 31.
				for (int p = 0; p < columnCount; p++)
				{
					Border gridLine = new Border();
					gridLine.BorderThickness = new Thickness(0.5, 0.0, 0.0, 0.0);
					gridLine.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
					gridLine.HorizontalAlignment = HorizontalAlignment.Right;
					gridLine.VerticalAlignment = VerticalAlignment.Stretch;
					Grid.SetRow(gridLine, firstDataRow);
					Grid.SetColumn(gridLine, p);
					Grid.SetRowSpan(gridLine, row - firstDataRow + 1);
					table.Children.Add(gridLine);
				}
			}
			// The outer Border frames the table, and the Viewbox scales frame and table together.
			// The host is added to Page only after both months are complete.
			Border outerBorder = new Border();
			outerBorder.BorderThickness = new Thickness(1.0, 1.0, 1.0, 1.0);
			outerBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
			outerBorder.CornerRadius = new CornerRadius(BorderRadius);
			outerBorder.Child = table;
			viewbox.Child = outerBorder;
			host.Children.Add(viewbox);
			Page.Children.Add(host);
		}
	}
}
