/*
 * Lays out one printed page of a two-month ephemeris table. A WPF Grid gets a title, column
 * headings and a unit row, then, for each of two consecutive months, a summary row and one row per
 * day with eight values. ComputeScale runs first because every size below uses ScaleX, ScaleY or
 * the scale derived from them. For each month a set built from MaleSet gets that month's first day
 * as DOB and becomes the global ActiveSet before Astronomy.SetAstroData and
 * Panchang.CallEphemeriesReport fill the per-day hashtables the rows are read from. The finished
 * grid is wrapped in a Border and a filling Viewbox and added to Page.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Resources;


namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// The left and top margins go through ScaleHorizontal and ScaleVertical before use, while
        /// the right and bottom margins enter the outer margin as received.
        /// </summary>
        void BuildEphemerisGrid2(double leftMargin, double rightMargin, double topMargin, double bottomMargin, double width, double height) 
        { 
			double leftValue = leftMargin; double rightValue = rightMargin; double bottomValue = bottomMargin;
			int monthStart;
			
			int rowIndex;
			Grid ctl = new Grid();
			int cnt = 0;
			int[] ia;
	
			// StartPage and ComputeScale must run before anything else, because every column
			// width, row height and font size below is multiplied by ScaleX, ScaleY or the derived
			// scale.
			StartPage();
			BaseOffset = 0;
			ComputeScale(width, height);
			double lft = ScaleHorizontal(leftValue);
			double top = ScaleVertical(topMargin);

			double scale = (double)ScaleX; 
			// scale is the smaller of ScaleX and ScaleY, so the fonts never grow past the ScaleY
			// factor.
			if (ScaleX > ScaleY)
			{
				scale = (double)ScaleY;
			}

			// Each size is (base plus offset plus Padding) times scale, truncated by the int cast.
			// For example, BaseSize 12, Padding 0 and scale 0.75 give (12 - 2) * 0.75 = 7.5,
			// stored as 7.
			SmallFontSize2 = (int)((double)(BaseSize - 2 + (double)Padding) * scale); //font size
			TitleFontSize = (int)((double)(TitleFontBase - 2 + (double)Padding) * scale); //font size
			HeaderFontSize = (int)((double)(HeaderFontBase + (double)Padding) * scale); //font size
			TitleFontSize2 = (int)((double)(TitleBaseSize - 3 + (double)Padding) * scale); //font size
			CellFontSize = (int)((double)(ValueBaseSize - 3 + (double)Padding) * scale); //font size



			// tm, type, arr and color start null and are filled for each month through the out
			// parameters of CallEphemeriesReport. bd and cd are replaced by the arrays read from
			// arr and color.
			DallaRa.Panchang Pnc = new DallaRa.Panchang();
			DallaRa.DtType dt = new DallaRa.DtType();
			Hashtable tm = null;
			Hashtable type = null;
			Hashtable arr = null;
			Hashtable color = null;
			double[] bd = new double[13];
			int[] cd = new int[13];
			double ayana = 0;
			string tstr = "";
			int deltaDay = 0;
			int i, j, k;
			CalculationHelpers mnbj = new CalculationHelpers();
			DateTime dtn;
			DallaRa.SetClass set;



			ctl.Width = (double)(width * WidthScale);
			ctl.Height = (double)(height * HeightScale);

			// There are ten columns. The first two are 40 units wide and hold the day text and
			// weekday, and the next eight are 70 units wide and hold one value each. All widths
			// are multiplied by ScaleX.
			ColumnDefinition col = new ColumnDefinition();
			col.Width = new GridLength(40 * ScaleX);
			ctl.ColumnDefinitions.Add(col);

			col = new ColumnDefinition();
			col.Width = new GridLength(40 * ScaleX);
			ctl.ColumnDefinitions.Add(col);

			col = new ColumnDefinition();
			col.Width = new GridLength(70 * ScaleX);
			ctl.ColumnDefinitions.Add(col);

			col = new ColumnDefinition();
			col.Width = new GridLength(70 * ScaleX);
			ctl.ColumnDefinitions.Add(col);

			col = new ColumnDefinition();
			col.Width = new GridLength(70 * ScaleX);
			ctl.ColumnDefinitions.Add(col);

			col = new ColumnDefinition();
			col.Width = new GridLength(70 * ScaleX);
			ctl.ColumnDefinitions.Add(col);

			col = new ColumnDefinition();
			col.Width = new GridLength(70 * ScaleX);
			ctl.ColumnDefinitions.Add(col);

			col = new ColumnDefinition();
			col.Width = new GridLength(70 * ScaleX);
			ctl.ColumnDefinitions.Add(col);

			col = new ColumnDefinition();
			col.Width = new GridLength(70 * ScaleX);
			ctl.ColumnDefinitions.Add(col);

			col = new ColumnDefinition();
			col.Width = new GridLength(70 * ScaleX);
			ctl.ColumnDefinitions.Add(col);


			string timChar = "";


			TextBlock sntxt;
			// pan0000 is a one-cell outer grid holding a Viewbox. Because the Viewbox uses
			// Stretch.Fill, the bordered table is stretched to that cell, so the widths and
			// heights set on ctl act as proportions of the final print.
			Grid pan0000 = new Grid();
			pan0000.RowDefinitions.Add(new RowDefinition());

			pan0000.ColumnDefinitions.Add(new ColumnDefinition());
			Viewbox vb = new Viewbox();


			pan0000.Margin = new Thickness(lft, top, rightValue, bottomValue);
			pan0000.Width = (double)(width * WidthScale);
			pan0000.Height = (double)(height * HeightScale);
			pan0000.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

			Grid.SetRow(vb, 0);
			Grid.SetColumn(vb, 0);
			vb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			vb.Stretch = Stretch.Fill;

			#region START_PRINT_STRING
			// Latitudes is a field reused for the headings of columns 0 and 1. Entry 0 is also
			// printed in every month's summary row, so both entries must be set before the table
			// is built. The indexes select segments of the expanded resource strings.
			Latitudes = new string[] { (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchRpt4"), ref LanguageResources))[0],
					(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPanchangSunRise"), ref LanguageResources))[1] };
			#endregion

			#region panchang header
			// Rows 0 and 1 are added together and the title spans both of them, which leaves
			// rowIndex at 1.
			ctl.RowDefinitions.Add(new RowDefinition());
			rowIndex = 0;

			ctl.RowDefinitions.Add(new RowDefinition());
			rowIndex++;

			sntxt = new TextBlock();
			sntxt.FontWeight = FontWeights.Bold;
			Grid.SetRow(sntxt, rowIndex - 1);
			Grid.SetRowSpan(sntxt, 2);
			Grid.SetColumn(sntxt, 0);
			Grid.SetColumnSpan(sntxt, 14);
			sntxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			sntxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;

			Run titleRun = new Run();
			titleRun.FontFamily = Fonts.zch;
			titleRun.Text = (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchangOptNm"), ref LanguageResources))[2].Trim() + " " + Separator + " ";
			titleRun.FontSize = (double)TitleFontSize;
			titleRun.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
			sntxt.Inlines.Add(titleRun);

			// The city uses TitleFontSize when ChartType is 0 or 11, and is four points smaller
			// for any other ChartType.
			var cityFontSize = TitleFontSize;
			if (ChartType != 0)
			{
				if (ChartType != 11)
				{
					cityFontSize = TitleFontSize - 4;
				}
			}

			Run paar = new Run();
			if (ChartType == 0)
			{
				paar = new Run();
				paar.FontSize = cityFontSize;
				paar.FontWeight = FontWeights.Bold;
				paar.FontFamily = Fonts.zdx;
				paar.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
				paar.Text = DallaRa.GlobalFunction.MaleSet.City;
				sntxt.Inlines.Add(paar);
			}
			else
			{
				// Only an exact, case-sensitive match on "Delhi" takes this branch. It prints a
				// fixed string in the zby font at full title size instead of the stored city name,
				// while any other city is printed as stored.
				if (DallaRa.GlobalFunction.MaleSet.City == "Delhi")
				{
					tstr = "fnYyh";
					paar = new Run();
					paar.FontSize = (double)TitleFontSize;
					paar.FontWeight = FontWeights.Bold;
					paar.FontFamily = Fonts.zby;
					paar.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
					paar.Text = tstr;
					sntxt.Inlines.Add(paar);
				}
				else
				{
					paar = new Run();
					paar.FontSize = cityFontSize;
					paar.FontWeight = FontWeights.Bold;
					paar.FontFamily = Fonts.zdx;
					paar.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
					paar.Text = DallaRa.GlobalFunction.MaleSet.City;
					sntxt.Inlines.Add(paar);
				}
			}
			#region START_PRINT_STRING
			// Segment 1 of the resource is used for ActiveSet.TOB hours 0 to 11 and segment 2 from
			// hour 12 on, so 14:30 picks segment 2. ActiveSet is read here, before the month loop
			// reassigns it.
			tstr = (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEphMoonRpt"), ref LanguageResources))[1];
			if (DallaRa.GlobalFunction.ActiveSet.TOB.Hour >= 12)
			{
				tstr = (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEphMoonRpt"), ref LanguageResources))[2];
			}
			#endregion
			paar = new Run();
			paar.FontSize = (double)TitleFontSize;
			paar.FontFamily = Fonts.zbs;
			paar.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
			paar.Text = separatorText + " " + (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Time"), ref LanguageResources)[0]) + " " + tstr;
			sntxt.Inlines.Add(paar);

			paar = new Run();
			paar.FontSize = cityFontSize + 0;
			paar.FontFamily = Fonts.zdx;
			paar.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
			paar.Text = " " + DallaRa.GlobalFunction.ActiveSet.TOB.TimeToStr() + " IST";
			sntxt.Inlines.Add(paar);

			ctl.Children.Add(sntxt);
			#endregion panchang header

			#region planet names
			// Row 2 holds the column headings at 18 units of ScaleY height, with the two Latitudes
			// labels placed in columns 0 and 1.
			ctl.RowDefinitions.Add(new RowDefinition());
			rowIndex++;
			(ctl.RowDefinitions[rowIndex]).Height = new GridLength(18 * ScaleY);


			for (i = 0; i < 2; i++)
			{
				sntxt = new TextBlock();
				sntxt.FontSize = (double)HeaderFontSize;
				sntxt.FontFamily = Fonts.zch;
				sntxt.FontWeight = FontWeights.Bold;
				sntxt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
				Grid.SetRow(sntxt, rowIndex);
				Grid.SetColumn(sntxt, i);
				sntxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				sntxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				sntxt.Text = Latitudes[i];

				ctl.Children.Add(sntxt);
			}

			// PlanetNames[1] to [8] go to columns 2 to 9, so the column is the index plus one.
			// PlanetNames also needs entries 10 to 12, which the month summary reads.
			for (i = 1; i < 9; i++)
			{
				sntxt = new TextBlock();
				sntxt.FontSize = (double)HeaderFontSize;
				sntxt.FontFamily = Fonts.zch;
				sntxt.FontWeight = FontWeights.Bold;
				sntxt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);

				Grid.SetRow(sntxt, rowIndex);
				Grid.SetColumn(sntxt, i + 1);
				sntxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				sntxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				sntxt.Text = PlanetNames[i];

				ctl.Children.Add(sntxt);
			}

			//horizontal line separator for ephemeris
			Border brd = new Border();
			brd.BorderThickness = new Thickness(0, 1, 0, 0);
			brd.CornerRadius = new CornerRadius(BorderRadius);
			brd.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
			brd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			brd.VerticalAlignment = System.Windows.VerticalAlignment.Top;

			Grid.SetRow(brd, rowIndex);
			Grid.SetColumn(brd, 0);
			Grid.SetColumnSpan(brd, 14);
			ctl.Children.Add(brd);


			// Row 3 repeats a caption under every value column: resource segment 5 followed by the
			// degree, minute and second marks. It is 16 units of ScaleY high.
			ctl.RowDefinitions.Add(new RowDefinition());
			rowIndex++;
			(ctl.RowDefinitions[rowIndex]).Height = new GridLength(16 * ScaleY);

			for (i = 1; i < 9; i++)
			{
				sntxt = new TextBlock();
				Grid.SetRow(sntxt, rowIndex);
				Grid.SetColumn(sntxt, i + 1);

				sntxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				sntxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				// BorderPadLeft and BorderPadRight keep the caption clear of the column separators
				// drawn on the right edges.
				sntxt.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);

				paar = new Run();
				sntxt.FontSize = (double)SmallFontSize2;
				sntxt.FontFamily = Fonts.zch;
				paar.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
				#region START_PRINT_STRING
				paar.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPunchEphPlanetRpt"), ref LanguageResources)[5];
				#endregion
				sntxt.Inlines.Add(paar);


				paar = new Run();
				paar.FontSize = (double)SmallFontSize2;
				paar.FontFamily = Fonts.zdx;
				paar.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
				paar.Text = ": ˚ : ' : \"";
				sntxt.Inlines.Add(paar);

				ctl.Children.Add(sntxt);
			}
			//horizontal line separator for ephemeris
			brd = new Border();
			brd.BorderThickness = new Thickness(0, 1, 0, 0);
			brd.CornerRadius = new CornerRadius(BorderRadius);
			brd.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
			brd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			brd.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;

			Grid.SetRow(brd, rowIndex);
			Grid.SetColumn(brd, 0);
			Grid.SetColumnSpan(brd, 14);


			ctl.Children.Add(brd);

			//column separators for ephemeris
			ia = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8 };
			// Nine separators sit on the right edge of columns 0 to 8 and span only rows 2 and 3.
			// The right edge of column 9 comes from the outer rule added after the month loop.
			for (i = 0; i < ia.Length; i++)
			{

				brd = new Border();
				brd.BorderThickness = new Thickness(0.5, 0, 0, 0);
				brd.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
				brd.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
				brd.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;

				Grid.SetRow(brd, rowIndex - 1);
				Grid.SetColumn(brd, ia[i]);
				Grid.SetRowSpan(brd, 2);

				ctl.Children.Add(brd);
			}
			#endregion planet notation

			#region start of ephemeris table

			cnt = 0;
			deltaDay = 0;
			// MonthOffset2 counts pairs of months, so monthStart is a zero-based month counted
			// from January of Year. MonthOffset2 3 gives monthStart 6, and the loop prints July
			// and August. AddMonths rolls into the next year, so monthStart 12 would start at
			// January of Year + 1.
			monthStart = 2 * MonthOffset2;

			// Astronomy is created only when it is still null, so later calls reuse the same
			// instance.
			if (Astronomy == null)
			{
				Astronomy = new DallaRa.Astronomy();
			}
			// set takes MaleSet's input variables, calculations and astro options through the
			// three Copy calls. After that, only its DOB is changed for each month.
			set = new DallaRa.SetClass();
			set.CopyInputVars(ref DallaRa.GlobalFunction.MaleSet);
			set.CopyCalculations(ref DallaRa.GlobalFunction.MaleSet);
			set.CopyAstroOptions(ref DallaRa.GlobalFunction.MaleSet);

			for (j = 0; j < 2; j++)
			{

				// The day is always 1, so each month's report starts at its first day.
				dtn = new DateTime((int)Year, 1, 1);
				dtn = dtn.AddMonths(monthStart + j);
				dt.Day = dtn.Day;
				dt.Month = dtn.Month;
				dt.Year = dtn.Year;

				set.DOB.StrToDtType(dt.DateToStr());



				// The new DOB is in place and set is the global ActiveSet before SetAstroData and
				// CallEphemeriesReport are called. ActiveSet still refers to set, now carrying the
				// second month's date, when the method returns.
				DallaRa.GlobalFunction.ActiveSet = null;
				DallaRa.GlobalFunction.ActiveSet = set;
				DallaRa.GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
				Astronomy.SetAstroData();
				// The hashtables are read below with integer keys 0 to deltaDay - 1. tm gives the
				// column 0 text, type gives a WeekdayNames index, arr gives a double array and
				// color gives an int array, each indexed up to 12.
				Pnc.CallEphemeriesReport(dt, out tm, out type, out arr, out color, out ayana);
				// UpdateFebruaryDays runs for dt.Year before MonthDays is indexed by the month
				// number. Since dt.Day is 1, deltaDay equals the month's length, for example 30
				// day rows for April.
				CalculationHelpers.UpdateFebruaryDays(dt.Year);
				cnt = CalculationHelpers.MonthDays[dt.Month];
				deltaDay = cnt - dt.Day + 1;


				// The month summary row is 18 units of ScaleY high and spans the whole table.
				ctl.RowDefinitions.Add(new RowDefinition());
				rowIndex++;
				(ctl.RowDefinitions[rowIndex]).Height = new GridLength(18 * ScaleY);


				sntxt = new TextBlock();

				sntxt.FontWeight = FontWeights.Bold;
				sntxt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);

				Grid.SetRow(sntxt, rowIndex);
				Grid.SetColumn(sntxt, 0);
				Grid.SetColumnSpan(sntxt, 14);
				sntxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				sntxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;

				paar = new Run();
				paar.FontFamily = Fonts.zch;
				// DBMonthNm segments are zero-based, so dt.Month - 1 selects the name; April (4)
				// uses segment 3.
				paar.Text = (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DBMonthNm"), ref LanguageResources))[dt.Month - 1]
                    + separatorText + " " + dt.Year + " ";
				paar.FontSize = (double)TitleFontSize2;
				paar.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
				sntxt.Inlines.Add(paar);

				paar = new Run();
				paar.FontFamily = Fonts.zdx;
				paar.Text = " (";
				paar.FontSize = (double)CellFontSize;
				paar.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
				sntxt.Inlines.Add(paar);

				paar = new Run();
				paar.FontFamily = Fonts.zch;
				#region START_PRINT_STRING
				paar.Text = Latitudes[0];
				#endregion
				paar.FontSize = (double)SmallFontSize2;
				paar.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
				sntxt.Inlines.Add(paar);

				paar = new Run();
				paar.FontFamily = Fonts.zdx;
				paar.Text = " 01, ";
				paar.FontSize = (double)CellFontSize;
				paar.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
				sntxt.Inlines.Add(paar);


				#region START_PRINT_STRING
				// ayana goes through the same FormatHourMinuteSecondRound used for every cell and
				// is printed after EphemerisOptNm segment 14.
				mnbj.FormatHourMinuteSecondRound(ayana, out tstr);

				paar = new Run();
				paar.FontFamily = Fonts.zch;
				paar.Text = (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("EphemerisOptNm"), ref LanguageResources))[14].Trim();
				paar.FontSize = (double)SmallFontSize2;
				paar.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
				sntxt.Inlines.Add(paar);

				paar = new Run();
				paar.FontFamily = Fonts.zdx;
				paar.Text = " : " + tstr + ", ";
				paar.FontSize = (double)CellFontSize;
				paar.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
				sntxt.Inlines.Add(paar);

				paar = new Run();
				paar.FontFamily = Fonts.zch;
				paar.Text = PlanetNames[10];
				paar.FontSize = (double)SmallFontSize2;
				paar.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
				sntxt.Inlines.Add(paar);

				// Entries 10, 11 and 12 of the first day's arrays (key 0) appear only in this
				// summary. Each one prints as the two-digit color value, a colon and the formatted
				// double, where {0:D2} turns 7 into "07".
				bd = (double[])arr[0];
				cd = (int[])color[0];
				mnbj.FormatHourMinuteSecondRound(bd[10], out tstr);

				paar = new Run();
				paar.FontFamily = Fonts.zdx;
				paar.Text = " : "
                    + string.Format("{0:D2}", System.Convert.ToInt32(cd[10])) + ":" + tstr + ", ";
				paar.FontSize = (double)CellFontSize;
				paar.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
				sntxt.Inlines.Add(paar);
				#endregion
				#region START_PRINT_STRING
				paar = new Run();
				paar.FontFamily = Fonts.zch;
				paar.Text = PlanetNames[11];
				#endregion
				paar.FontSize = (double)SmallFontSize2;
				paar.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
				sntxt.Inlines.Add(paar);

				bd = (double[])arr[0];
				cd = (int[])color[0];
				mnbj.FormatHourMinuteSecondRound(bd[11], out tstr);

				paar = new Run();
				paar.FontFamily = Fonts.zdx;
				paar.Text = " : " +
                    string.Format("{0:D2}", System.Convert.ToInt32(cd[11])) + ":" + tstr + ", ";
				paar.FontSize = (double)CellFontSize;
				paar.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
				sntxt.Inlines.Add(paar);

				#region START_PRINT_STRING
				paar = new Run();
				paar.FontFamily = Fonts.zch;
				paar.Text = PlanetNames[12];
				#endregion
				paar.FontSize = (double)SmallFontSize2;
				paar.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
				sntxt.Inlines.Add(paar);

				bd = (double[])arr[0];
				cd = (int[])color[0];
				mnbj.FormatHourMinuteSecondRound(bd[12], out tstr);

				paar = new Run();
				paar.FontFamily = Fonts.zdx;
				paar.Text = " : " +
                    string.Format("{0:D2}", System.Convert.ToInt32(cd[12])) + ":" + tstr + ")";
				paar.FontSize = (double)CellFontSize;
				paar.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
				sntxt.Inlines.Add(paar);

				ctl.Children.Add(sntxt);


				//horizontal line separator for ephemeris
				brd = new Border();
				brd.BorderThickness = new Thickness(0, 1, 0, 0);
				brd.CornerRadius = new CornerRadius(BorderRadius);
				brd.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
				brd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
				brd.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;

				Grid.SetRow(brd, rowIndex);
				Grid.SetColumn(brd, 0);
				Grid.SetColumnSpan(brd, 14);

				ctl.Children.Add(brd);

				// rowCnt records the first day row, so the column separators after the loop cover
				// exactly this month's days and not its summary row.
				int rowCnt = rowIndex + 1;
				for (i = 0; i < deltaDay; i++)
				{
					ctl.RowDefinitions.Add(new RowDefinition());
					rowIndex++;


					sntxt = new TextBlock();
					sntxt.FontSize = (double)CellFontSize;
					sntxt.FontFamily = Fonts.zdx;
					sntxt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
					Grid.SetRow(sntxt, rowIndex);
					Grid.SetColumn(sntxt, 0);

					// The 10-unit right margin keeps the right-aligned day text off the separator
					// on the column's right edge.
					sntxt.Margin = new Thickness(0, 0, 10, 0);
					sntxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
					sntxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;

					sntxt.Text = tm[i].ToString();


					ctl.Children.Add(sntxt);

					sntxt = new TextBlock();
					sntxt.FontSize = (double)SmallFontSize2;
					sntxt.FontFamily = Fonts.zch;
					sntxt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);

					Grid.SetRow(sntxt, rowIndex);
					Grid.SetColumn(sntxt, 1);
					sntxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
					sntxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
					// type[i] is converted to int and used directly as the WeekdayNames index.
					sntxt.Text = WeekdayNames[System.Convert.ToInt32(type[i])];
					ctl.Children.Add(sntxt);

					bd = (double[])arr[i];
					cd = (int[])color[i];
					// k runs from 1 to 8, matching PlanetNames[1..8] in the headings, and each
					// cell goes to column k + 1. A cd[k] of 5 prints "05:" followed by the
					// formatted bd[k].
					for (k = 1; k < 9; k++)
					{
						mnbj.FormatHourMinuteSecondRound(bd[k], out tstr);

						sntxt = new TextBlock();
						sntxt.FontSize = (double)CellFontSize;
						sntxt.FontFamily = Fonts.zdx;
						sntxt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
						Grid.SetRow(sntxt, rowIndex);
						Grid.SetColumn(sntxt, k + 1);

						sntxt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
						sntxt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
						sntxt.Text = 
                            string.Format("{0:D2}", System.Convert.ToInt32(cd[k])) + ":" + tstr;
						ctl.Children.Add(sntxt);
					}

					// A thin 0.25 line marks the top of every fifth day row, starting with the
					// first. i = 0, 5, 10 ... are days 1, 6, 11 ..., and the last one is day 31 in
					// a 31-day month.
					if (i % 5 == 0)
					{
						brd = new Border();
						brd.BorderThickness = new Thickness(0, 0.25, 0, 0);
						brd.CornerRadius = new CornerRadius(BorderRadius);
						brd.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
						brd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
						brd.VerticalAlignment = System.Windows.VerticalAlignment.Top;

						Grid.SetRow(brd, rowIndex);
						Grid.SetColumn(brd, 0);
						Grid.SetColumnSpan(brd, 14);
                        
						ctl.Children.Add(brd);
					}

				} // for (int i = 0; i < deltaDay; i++)

				//column separators for ephemeris
				ia = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8 };
				// The span rowIndex - rowCnt + 1 equals deltaDay, so for a 30-day month the
				// separators cover the 30 rows starting at rowCnt.
				for (i = 0; i < ia.Length; i++)
				{
					brd = new Border();
					brd.BorderThickness = new Thickness(0.5, 0, 0, 0);
					brd.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
					brd.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
					brd.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;

					Grid.SetRow(brd, rowCnt);
					Grid.SetColumn(brd, ia[i]);
					Grid.SetRowSpan(brd, rowIndex - rowCnt + 1);

					ctl.Children.Add(brd);
				}

				// This line closes the last day of the month; the second month's summary row
				// follows directly below it.
				brd = new Border();
				brd.BorderThickness = new Thickness(0, 1, 0, 0);
				brd.CornerRadius = new CornerRadius(BorderRadius);
				brd.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
				brd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
				brd.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;

				Grid.SetRow(brd, rowIndex);
				Grid.SetColumn(brd, 0);
				Grid.SetColumnSpan(brd, 14);

				ctl.Children.Add(brd);


			}

			// The left edge of column 0 and the right edge of column 9 frame the table from row 2,
			// below the title, down to the last row.
			brd = new Border();
			brd.BorderThickness = new Thickness(1, 0, 0, 0);
			brd.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
			brd.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			brd.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;

			Grid.SetRow(brd, 2);
			Grid.SetColumn(brd, 0);
			Grid.SetRowSpan(brd, rowIndex + 1);

			ctl.Children.Add(brd);


			brd = new Border();
			brd.BorderThickness = new Thickness(1, 0, 0, 0);
			brd.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
			brd.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
			brd.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;

			Grid.SetRow(brd, 2);
			Grid.SetColumn(brd, 9);
			Grid.SetRowSpan(brd, rowIndex + 1);

			ctl.Children.Add(brd);


			Border bordr = new Border();

			// The outer frame is drawn only when BordersEnabled is set. Otherwise bordr has no border.
			if (BordersEnabled == true)
			{
				bordr.BorderThickness = new Thickness(1, 1, 1, 1);
				bordr.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
				bordr.CornerRadius = new CornerRadius(BorderRadius);
			}
			// timChar is converted to int and passed as the last argument of AddVerticalRules, and
			// plus one as the third argument of AddRangeRowRules. Both calls come after all rows
			// exist, so rowIndex is final.
			timChar = "13";
			AddVerticalRules(ref ctl, 3, rowIndex + 1, Convert.ToInt32(timChar));
			AddRangeRowRules(ref ctl, 4, Convert.ToInt32(timChar) + 1, rowIndex);
			// bordr wraps ctl whether or not it has a visible frame, so the Viewbox always gets
			// exactly one child to scale.
			bordr.Child = ctl;

			#endregion

			vb.Child = bordr;
			pan0000.Children.Add(vb);

			// pan0000 is handed to Page only after all rows, rules and the frame are in place.
			Page.Children.Add(pan0000);
		}
  }
}
