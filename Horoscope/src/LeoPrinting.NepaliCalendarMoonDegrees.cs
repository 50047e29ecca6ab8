/*
 * Lays out one printed WPF page as a table of Panchang ephemeris entries for the year StartYear,
 * computed for 1 January at a set time and place. BuildPage5 fills a SetClass, installs it as
 * GlobalFunction.ActiveSet and prepares Astronomy. It then asks a Panchang for the Samvat and for
 * an entry count with parallel Hashtables keyed 0 to count − 1. The entries go into a 13-column
 * Grid, seven per row, below a title row, a time row and two column-header rows, with rules chosen
 * by BordersEnabled. The Grid is wrapped in a Border, a Viewbox and an outer Grid that is appended
 * to Page, and ActiveSet is cleared at the end.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using DallaRa;
using System.Windows.Media;
using System.Drawing;
using System.Resources;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Only leftMargin and topMargin pass through ScaleHorizontal and ScaleVertical before they
        /// become the outer grid's margin. pageWidth and pageHeight feed ComputeScale and,
        /// multiplied by WidthScale and HeightScale, size both the table grid and the outer grid.
        /// </summary>
        private void BuildPage5(double leftMargin,double rightMargin,double topMargin,double bottomMargin,double pageWidth,double pageHeight)
		{
			double left = leftMargin;
			double right = rightMargin;
			double bottom = bottomMargin;
            // Runs before ScaleX, ScaleY, ScaleHorizontal or ScaleVertical are read below; every
            // column width, the first row height and all font sizes depend on those values.
            StartPage();
            ComputeScale(pageWidth, pageHeight);
            BaseOffset = 0;
            double xoffset = ScaleHorizontal(left);
            double yoffset = ScaleVertical(topMargin);
            // Uses the smaller of ScaleX and ScaleY so text fits whichever way the page is squeezed.
            double scaleBox=ScaleX;
            if (ScaleX > ScaleY)
            { scaleBox = ScaleY; }
            // Each size is (base + Padding) × scaleBox, truncated by the Int32 cast: a sum of 11
            // at scaleBox 0.9 gives 9.9, which is stored as 9.
            SmallFontSize2 = (Int32)((BaseSize+Padding) * scaleBox);
            HeaderFontSize = (Int32)((HeaderFontBase + Padding) * scaleBox);
            LabelFontSize = (Int32)((LabelBaseSize + Padding) * scaleBox);
            TitleFontSize2 = (Int32)((TitleBaseSize + Padding) * scaleBox);
            CellFontSize = (Int32)((ValueBaseSize + Padding) * scaleBox);
            // TitleFontSize is HeaderFontBase × scaleBox without Padding, so with positive Padding
            // it is at most HeaderFontSize; it sizes the main title runs.
            TitleFontSize = (Int32)(HeaderFontBase * scaleBox);

            Panchang pc = new Panchang();
			DtType dob = default(DtType);
			// The query date is 1 January of StartYear. Its day, month and year are copied into
			// the DtType that is used for both Panchang calls and printed in the title.
			DateTime startDate = new DateTime(StartYear, 1, 1);
			dob.Day = startDate.Day;
			dob.Month = startDate.Month;
			dob.Year = startDate.Year;
			SetClass sc = new SetClass();
			sc.DOB = dob;
			// Time, latitude, longitude and zone are constant strings, so the table never depends
			// on entered birth data. TCor 0 adds nothing to the decimal hour computed for the time
			// row.
			sc.TOB.StrToTmType("05:30:00");
			sc.Latitude.StrToLatLongType("23:11N");
			sc.Longitude.StrToLatLongType("82:30E");
			sc.Zone.StrToLatLongType("82:30E");
			sc.TCor = 0;
			sc.PlanetDegreeCalcFlag = false;
			GlobalFunction.ActiveSet = null;
			// The set must stay installed until the time row reads ActiveSet.dZone, TOB and TCor.
			// It is assigned before SetAstroData and both Panchang calls, and is cleared only at
			// the end of the method.
			GlobalFunction.ActiveSet = sc;
			// Astronomy is created once and reused on later calls, while SetAstroData runs on
			// every call after ActiveSet is assigned.
			if (Astronomy == null)
			{
				Astronomy = new DallaRa.Astronomy();
			}
			Astronomy.SetAstroData();

			Hashtable ephDt = null;
			Hashtable clr = null;
			Hashtable fnt = null;
			Hashtable mShuklaKrsn = null;
			Hashtable lngt = null;
			Hashtable img = null;
			Hashtable srk = null;
			int sv = 0;
			// sv receives the Samvat number shown in the title; the count returned by the next
			// call tells how many entries each Hashtable holds.
			pc.CallForSamvat(dob, out sv);
			// The result Hashtables are parallel and keyed by int 0 to cunt − 1. ephDt holds a
			// DtType date, lngt and srk hold indexes into SignNames3, and mShuklaKrsn and img hold
			// numbers printed as two digits. fnt and clr supply the two-digit prefix and the
			// degree value of each weekday cell.
			int cunt = pc.CallEphemeriesNational_NepaliCalendarMoonDegree(dob, out ephDt, out clr, out fnt, out mShuklaKrsn, out lngt, out img, out srk);

			DegreeFormatter ud = new DegreeFormatter();
            Grid grid = new Grid();
			grid.Width = pageWidth*WidthScale;
			grid.Height = pageHeight * HeightScale;
			ColumnDefinition c;
			// Thirteen columns: 0 month, 1 day number, 2 and 3 lunar sign and its value, 4 and 5
			// solar sign and its value, and 6 to 12 one per weekday. The widths add up to 640 *
			// ScaleX.
			c = new ColumnDefinition();
            
			c.Width = new GridLength(41*ScaleX);
			grid.ColumnDefinitions.Add(c);
            c = new ColumnDefinition();
			c.Width = new GridLength(23 * ScaleX);
			grid.ColumnDefinitions.Add(c);
            c = new ColumnDefinition();
			c.Width = new GridLength(41 * ScaleX);
			grid.ColumnDefinitions.Add(c);
            c = new ColumnDefinition();
			c.Width = new GridLength(23 * ScaleX);
			grid.ColumnDefinitions.Add(c);
            c = new ColumnDefinition();
			c.Width = new GridLength(41 * ScaleX);
			grid.ColumnDefinitions.Add(c);
            c = new ColumnDefinition();
			c.Width = new GridLength(23 * ScaleX);
			grid.ColumnDefinitions.Add(c);
            c = new ColumnDefinition();
			c.Width = new GridLength(64 * ScaleX);
			grid.ColumnDefinitions.Add(c);
            c = new ColumnDefinition();
			c.Width = new GridLength(64 * ScaleX);
			grid.ColumnDefinitions.Add(c);
            c = new ColumnDefinition();
			c.Width = new GridLength(64 * ScaleX);
			grid.ColumnDefinitions.Add(c);
            c = new ColumnDefinition();
			c.Width = new GridLength(64 * ScaleX);
			grid.ColumnDefinitions.Add(c);
            c = new ColumnDefinition();
			c.Width = new GridLength(64 * ScaleX);
			grid.ColumnDefinitions.Add(c);
            c = new ColumnDefinition();
			c.Width = new GridLength(64 * ScaleX);
			grid.ColumnDefinitions.Add(c);
            c = new ColumnDefinition();
			c.Width = new GridLength(64 * ScaleX);
			grid.ColumnDefinitions.Add(c);
			String s = "";
            TextBlock SN;
			// a always holds the index of the newest RowDefinition: it starts at −1 and is
			// incremented right after each Add. That gives row 0 for the title, 1 for the time, 2
			// for column headers, 3 for subheaders and 4 onward for data.
			int a = -1;
			Grid ugrid0 = new Grid();
			ugrid0.RowDefinitions.Add(new RowDefinition());
			ugrid0.ColumnDefinitions.Add(new ColumnDefinition());
			Viewbox vb = new Viewbox();

			
			// Only the outer grid carries the page margins; it has the same width and height as
			// the table grid, which reaches it through the Viewbox.
			ugrid0.Margin = new Thickness(xoffset, yoffset, right, bottom);
			ugrid0.Width = pageWidth * WidthScale;
			ugrid0.Height = pageHeight * HeightScale;
			ugrid0.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			
			Grid.SetRow(vb, 0);
			Grid.SetColumn(vb, 0);
			vb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			// Stretch.Fill makes the Viewbox scale the bordered table to its container, stretching
			// width and height independently.
			vb.Stretch = Stretch.Fill;



			grid.RowDefinitions.Add(new RowDefinition());
			a++;
			// Only row 0 gets an explicit height. Every later row keeps the default star height,
			// so those rows share the remaining grid height equally, and more entries make every
			// row thinner.
			grid.RowDefinitions[a].Height = new GridLength(20 * ScaleY);
            Int32 Ppfs;
            Ppfs = TitleFontSize;
            // Chart types other than 0 and 11 use a size 3 smaller for the TextFamily25 runs, here
            // the parentheses around the Samvat.
            if (ChartType != 0 && ChartType != 11)
            { Ppfs = (Int32)(TitleFontSize - 3); }
            SN = new TextBlock();
            SN.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);

            Grid.SetRow(SN, a);
            Grid.SetColumn(SN, 0);

            Grid.SetColumnSpan(SN, 13);
            SN.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            SN.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                Run mhl1 = new Run();
                mhl1.FontSize = TitleFontSize;
                mhl1.FontFamily = Fonts.TextFamily09;
                mhl1.FontWeight = FontWeights.Bold;
                mhl1.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                // The year printed at the end of this run is dob.Year, which is StartYear.
                mhl1.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEphMoonRpt"), ref LanguageResources)[0] + " " + Separator + " " + ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " " + dob.Year;
                SN.Inlines.Add(mhl1);
                mhl1 = new Run();
                mhl1.FontSize = Ppfs;
                mhl1.FontFamily = Fonts.TextFamily25;
                mhl1.FontWeight = FontWeights.Bold;
                mhl1.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                mhl1.Text = " (";
                SN.Inlines.Add(mhl1);
                mhl1 = new Run();
                mhl1.FontSize = TitleFontSize;
                mhl1.FontFamily = Fonts.TextFamily09;
                mhl1.FontWeight = FontWeights.Bold;
                mhl1.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                // Substring(2) keeps the characters from index 2 on, so for sv 2080 this prints
                // 2080, Separator, then 81 taken from 2081.
                mhl1.Text = ChartData.SplitResourceText(LanguageResources.GetString("Samvat"), ref LanguageResources)[0] + " " + sv + Separator + (sv + 1).ToString().Substring(2);
                SN.Inlines.Add(mhl1);
                mhl1 = new Run();
                mhl1.FontSize = Ppfs;
                mhl1.FontFamily = Fonts.TextFamily25;
                mhl1.FontWeight = FontWeights.Bold;
                mhl1.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                mhl1.Text = ")";
                SN.Inlines.Add(mhl1);
			grid.Children.Add(SN);

			grid.RowDefinitions.Add(new RowDefinition());
			a++;

			double zone = (GlobalFunction.ActiveSet.dZone / 15);
			ud.FormatDegreeMinuteSecond(zone, out s);

			// This is the decimal hour of the time of birth, minus the zone in hours (degrees /
			// 15, one hour per 15°), plus TCor. For instance, a dZone of 82.5 gives 5.5 hours;
			// 5:30:00 is also 5.5, so the result is 0.
			Double DecHour = GlobalFunction.ActiveSet.TOB.Hour + (GlobalFunction.ActiveSet.TOB.Minute / 60d) + (GlobalFunction.ActiveSet.TOB.Second / 3600d) - (GlobalFunction.ActiveSet.dZone / 15) + GlobalFunction.ActiveSet.TCor;


			// s now holds the UT time that opens row 1.
			ud.FormatMinuteSecondOffset(DecHour, out s);
			// Resource piece 1 is used below hour 12 and piece 2 from hour 12 on. With 05:30:00
			// the hour is 5, so piece 1 is shown.
			String am = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEphMoonRpt"), ref LanguageResources)[1];
			if (GlobalFunction.ActiveSet.TOB.Hour >= 12)
			{
				am = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEphMoonRpt"), ref LanguageResources)[2];
			}
            // Row 1 reads: the UT time, a TimeUnitLabels unit, " U.T., ", the local time, the
            // resource piece from above, then " IST". Only its TextFamily25 runs take the reduced
            // Ppfs size.
            Ppfs = HeaderFontSize;
            if (ChartType != 0 && ChartType != 11)
            { Ppfs = (Int32)(HeaderFontSize - 3); }
            SN = new TextBlock();
            SN.FontWeight = FontWeights.Bold;
            Grid.SetRow(SN, a);
            Grid.SetColumn(SN, 0);
            Grid.SetColumnSpan(SN, 13);
            SN.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            SN.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mhl1 = new Run();
            mhl1.FontSize = Ppfs;
            mhl1.FontFamily = Fonts.TextFamily25;
            mhl1.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            mhl1.Text = s + " ";
            SN.Inlines.Add(mhl1);
            mhl1 = new Run();
            mhl1.FontSize = HeaderFontSize;
            mhl1.FontFamily = Fonts.TextFamily06;
            mhl1.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            mhl1.Text = TimeUnitLabels[0];
            SN.Inlines.Add(mhl1);
            mhl1 = new Run();
            mhl1.FontSize = Ppfs;
            mhl1.FontFamily = Fonts.TextFamily25;
            mhl1.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            mhl1.Text = " U.T., " + GlobalFunction.ActiveSet.TOB.TimeToStr();
            SN.Inlines.Add(mhl1);
            mhl1 = new Run();
            mhl1.FontSize = HeaderFontSize;
            mhl1.FontFamily = Fonts.TextFamily06;
            mhl1.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            mhl1.Text = " " + am;
            SN.Inlines.Add(mhl1);
            mhl1 = new Run();
            mhl1.FontSize = Ppfs;
            mhl1.FontFamily = Fonts.TextFamily25;
            mhl1.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            mhl1.Text = " IST";
            SN.Inlines.Add(mhl1);
			grid.Children.Add(SN);

			grid.RowDefinitions.Add(new RowDefinition());
			a++;

			Border BorderBox = new System.Windows.Controls.Border();
            BorderBox.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
			BorderBox.CornerRadius = new CornerRadius(BorderRadius);
			BorderBox.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
			BorderBox.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			BorderBox.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
			// This border is added once row 2 exists and is placed in row a − 1 = 1,
			// bottom-aligned and with no child. It therefore draws as a thin line along the bottom
			// of the time row, spanning all 13 columns.
			Grid.SetRow(BorderBox, a - 1);
			Grid.SetColumn(BorderBox, 0);
			Grid.SetColumnSpan(BorderBox, 13);
			grid.Children.Add(BorderBox);

			LeoPrinting owb = this;
			String[] temstr = new String[2];
			temstr[0] = ChartData.SplitResourceText(LanguageResources.GetString("PrnAstroGraph"), ref LanguageResources)[0];
			temstr[1] = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchCompareRpt"), ref LanguageResources)[5];

			// The two header texts are stored in the Latitudes member and read back from it for
			// columns 0–1 and 2–3.
			owb.Latitudes = temstr;

			SN = new TextBlock();
            SN.FontSize = HeaderFontSize;
            SN.FontFamily = Fonts.TextFamily08;
			SN.FontWeight = FontWeights.Bold;
            SN.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			Grid.SetRow(SN, a);
			Grid.SetColumn(SN, 0);
			Grid.SetColumnSpan(SN, 2);
			SN.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			SN.Text = Latitudes[0];
			grid.Children.Add(SN);

			SN = new TextBlock();
            SN.FontSize = HeaderFontSize;
            SN.FontFamily = Fonts.TextFamily08;
			SN.FontWeight = FontWeights.Bold;
            SN.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			Grid.SetRow(SN, a);
			Grid.SetColumn(SN, 2);
			Grid.SetColumnSpan(SN, 2);
			SN.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			SN.Text = Latitudes[1];
			grid.Children.Add(SN);

			SN = new TextBlock();
            SN.FontSize = HeaderFontSize;
            SN.FontFamily = Fonts.TextFamily08;
			SN.FontWeight = FontWeights.Bold;
            SN.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			Grid.SetRow(SN, a);
			Grid.SetColumn(SN, 4);
			Grid.SetColumnSpan(SN, 2);
			SN.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			SN.Text = ChartData.SplitResourceText(LanguageResources.GetString("AstroCalendarTypeNm"), ref LanguageResources)[5];
			grid.Children.Add(SN);

			// ul runs from 1 to 7, putting WeekdayNames[0] to [6] into columns 6 to 12.
			for (Byte ul = 1; ul < 8; ul++)
			{
				SN = new TextBlock();
                SN.FontSize = HeaderFontSize;
                SN.FontFamily = Fonts.TextFamily08;
				SN.FontWeight = FontWeights.Bold;
                SN.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				Grid.SetRow(SN, a);
				Grid.SetColumn(SN, ul + 5);
				SN.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				SN.Text = WeekdayNames[ul - 1];
				grid.Children.Add(SN);
			}

			grid.RowDefinitions.Add(new RowDefinition());
			a++;

			SN = new TextBlock();
			SN.FontSize = HeaderFontSize;
			SN.FontFamily = Fonts.TextFamily08;
			SN.FontWeight = FontWeights.Bold;
			SN.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			Grid.SetRow(SN, a);
			Grid.SetColumn(SN, 2);
			Grid.SetColumnSpan(SN, 2);
			SN.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			SN.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchCompareRpt"), ref LanguageResources)[6];
			grid.Children.Add(SN);

			SN = new TextBlock();
			SN.FontSize = HeaderFontSize;
			SN.FontFamily = Fonts.TextFamily08;
			SN.FontWeight = FontWeights.Bold;
			SN.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
			Grid.SetRow(SN, a);
			Grid.SetColumn(SN, 4);
			Grid.SetColumnSpan(SN, 2);
			SN.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			SN.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchCompareRpt"), ref LanguageResources)[6];
			grid.Children.Add(SN);
            // Each weekday column gets the same resource label followed by degree and minute
            // marks, heading the values written below it.
            for (Byte ul = 1; ul < 8; ul++)
            {
                SN = new TextBlock();
                Grid.SetRow(SN, a);
                Grid.SetColumn(SN, ul + 5);
                SN.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                SN.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                SN.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
                mhl1 = new Run();
                mhl1.FontSize = HeaderFontSize;
                mhl1.FontFamily = Fonts.TextFamily08;
                mhl1.FontWeight = FontWeights.Bold;
                mhl1.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				mhl1.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPunchEphPlanetRpt"), ref LanguageResources)[5];
                SN.Inlines.Add(mhl1);
                mhl1 = new Run();
                mhl1.FontSize = HeaderFontSize;
                mhl1.FontFamily = Fonts.TextFamily25;
                mhl1.FontWeight = FontWeights.Bold;
                mhl1.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                mhl1.Text = "  ˚    '";
                SN.Inlines.Add(mhl1);
                grid.Children.Add(SN);

            }
			// oldmonth, temp1 and oldnepali start empty, so the first data row always shows its
			// month and both sign names. Later rows show them only when they change.
			String oldmonth = "",
				weekday = "",
				temp1 = "",
				temp2 = "",
				oldnepali = "",
				nepali = "";

			DtType uDOB = default(DtType);
			// PrevRows stays 10; only PrevRows + 1 = 11 is passed to the rule helpers.
			Int32 PrevRows = 10;
			// Each pass builds one grid row but may consume up to seven entries. The inner loop
			// advances clki and i is reset from it, so the loop's i++ lands on the first entry not
			// yet shown.
			for (Int32 i = 0; i < cunt; i++)
			{
				grid.RowDefinitions.Add(new RowDefinition());
				a++;
				s = "";

				// Every key from 0 to cunt − 1 must be present, because unboxing a missing (null)
				// entry to the DtType struct throws. The month, day and sign columns come only
				// from entry i, the first entry of the row.
				uDOB = (DtType)ephDt[i];
				// weekday holds the AlternateMonthNames entry for the month (Month is 1 to 12), not a day name.
				weekday = AlternateMonthNames[uDOB.Month - 1].ToString();
                // s was reset to empty at the top of this pass, so temp2 is just the SignNames3
                // name for lngt[i].
                temp2 = Convert.ToString(SignNames3[Convert.ToInt32(lngt[i])]) + s;
                // The month label is placed here, but oldmonth is updated only at the bottom of
                // the pass, where the same comparison picks which rule to draw.
                if (oldmonth != weekday)
                {

					SN = new TextBlock();
                    SN.FontSize = SmallFontSize2;
                    SN.FontFamily = Fonts.TextFamily05;
                    SN.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
					Grid.SetRow(SN, a);
					Grid.SetColumn(SN, 0);
					SN.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
					SN.Text = weekday+" ";
					grid.Children.Add(SN);
				}
				if (temp1 != temp2)
				{
					temp1 = temp2;

					SN = new TextBlock();
                    SN.FontSize = SmallFontSize2;
                    SN.FontFamily = Fonts.TextFamily05;
                    SN.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
					Grid.SetRow(SN, a);
					Grid.SetColumn(SN, 2);
					SN.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
					SN.Text = temp1 + " ";
					grid.Children.Add(SN);
				}

				SN = new TextBlock();
                SN.FontSize = CellFontSize;
                SN.FontFamily = Fonts.TextFamily25;
                SN.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
				Grid.SetRow(SN, a);
				Grid.SetColumn(SN, 1);
				SN.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				SN.Text = uDOB.Day.ToString();
				grid.Children.Add(SN);

				SN = new TextBlock();
				Grid.SetRow(SN, a);
				Grid.SetColumn(SN, 3);
				SN.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                Run mhl = new Run();
                mhl = new Run();
				mhl.FontFamily = Fonts.TextFamily25;
				// D2 pads to two digits, so 7 becomes 07.
				mhl.Text = String.Format("{0:D2}", Convert.ToInt32(mShuklaKrsn[i]));
                mhl.FontSize = CellFontSize;
                mhl.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
				SN.Inlines.Add(mhl);
				grid.Children.Add(SN);

				nepali = SignNames3[Convert.ToInt32(srk[i])];
				if (oldnepali != nepali)
				{
					oldnepali = nepali;

					SN = new TextBlock();
                    SN.FontSize = SmallFontSize2;
                    SN.FontFamily = Fonts.TextFamily05;
                    SN.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
					Grid.SetRow(SN, a);
					Grid.SetColumn(SN, 4);
					SN.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
					SN.Text = nepali + " ";
					grid.Children.Add(SN);
				}

				SN = new TextBlock();
				Grid.SetRow(SN, a);
				Grid.SetColumn(SN, 5);
				SN.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				mhl = new Run();
				mhl.FontFamily = Fonts.TextFamily25;
				mhl.Text = String.Format("{0:D2}", Convert.ToInt32(img[i]));
                mhl.FontSize = CellFontSize;
                mhl.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
				SN.Inlines.Add(mhl);
				grid.Children.Add(SN);

				// clki walks forward from i, one entry per weekday column, so column d + 5 shows
				// entry i + d − 1.
				Int32 clki = i;

				for (Int32 d = 1; d < 8; d++)
				{

					ud.FormatDegreeMinuteSecond(Convert.ToDouble(clr[clki]), out s);

					SN = new TextBlock();
                    SN.FontSize = CellFontSize;
                    SN.FontFamily = Fonts.TextFamily25;
                    SN.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
					Grid.SetRow(SN, a);
					Grid.SetColumn(SN, d + 5);
					SN.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
					SN.Margin = new Thickness(0, 0, 4, 0);
					// The cell text is the two-digit fnt value, a colon, then the clr value as
					// formatted by FormatDegreeMinuteSecond.
					SN.Text = String.Format("{0:D2}", Convert.ToInt32(fnt[clki])) + ":" + s;
					grid.Children.Add(SN);
					clki += 1;
					// The loop stops at the last entry, so the final row may fill fewer than seven
					// weekday columns.
					if (clki >= cunt)
					{
						break;
					}
				}
				// Worked example with cunt 10: the first pass shows entries 0–6 and sets i to 6,
				// and the loop moves to 7. The second pass shows 7–9, breaks with clki at 10 and
				// sets i to 9, and the loop ends.
				i = clki - 1;

				if (oldmonth != weekday)
				{
					oldmonth = weekday;
                    BorderBox = new System.Windows.Controls.Border();
                    // A 0.25 top border, bottom-aligned with no child, draws a line at the bottom
                    // of row a − 1, separating the previous row from the first row of the new
                    // month. On the first data row that line falls under subheader row 3.
                    BorderBox.BorderThickness = new Thickness(0, 0.25, 0, 0);
					BorderBox.CornerRadius = new CornerRadius(BorderRadius);
					BorderBox.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                    BorderBox.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
					BorderBox.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
					Grid.SetRow(BorderBox, a - 1);
					Grid.SetColumn(BorderBox, 0);
					Grid.SetColumnSpan(BorderBox, 13);
					grid.Children.Add(BorderBox);
				}
				else
				{
					// Rows that continue the same month get their rules from AddRangeRowRules,
					// given the previous row a − 1, PrevRows + 1 and the current row a.
					AddRangeRowRules(ref grid, a - 1, PrevRows + 1, a);
				}
			}
			// Without the outer frame (BordersEnabled), interior vertical rules, a left edge and a closing
			// bottom rule are drawn instead.
			if (!BordersEnabled)
			{
				// Right-edge rules after columns 1, 3 and 5 divide the column pairs, and the one
				// after column 12 closes the right side. Each starts at row 2 and spans a − 1
				// rows, reaching exactly the last row a.
				Int32[] val = new Int32[] { 1, 3, 5, 12 };
				for (Int32 al = 0; al < val.Length; al++)
				{
					BorderBox = new System.Windows.Controls.Border();
					BorderBox.BorderThickness = new Thickness(1, 0, 0, 0);
					BorderBox.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
					BorderBox.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
					BorderBox.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
					Grid.SetRow(BorderBox, 2);
					Grid.SetColumn(BorderBox, val[al]);
					Grid.SetRowSpan(BorderBox, (a - 1));
					grid.Children.Add(BorderBox);
				}

				// A left-edge rule on column 0 covers the same rows.
				BorderBox = new System.Windows.Controls.Border();
				BorderBox.BorderThickness = new Thickness(1, 0, 0, 0);
				BorderBox.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
				BorderBox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				BorderBox.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
				Grid.SetRow(BorderBox, 2);
				Grid.SetColumn(BorderBox, 0);
				Grid.SetRowSpan(BorderBox, (a - 1));
				grid.Children.Add(BorderBox);

				// A closing rule runs along the bottom of the last data row a.
				BorderBox = new System.Windows.Controls.Border();
				BorderBox.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
				BorderBox.CornerRadius = new CornerRadius(BorderRadius);
				BorderBox.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
				BorderBox.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
				BorderBox.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
				Grid.SetRow(BorderBox, a);
				Grid.SetColumn(BorderBox, 0);
				Grid.SetColumnSpan(BorderBox, 13);
				grid.Children.Add(BorderBox);
			}
            // by1 always wraps the grid. When BordersEnabled is false it keeps its default zero
            // thickness and adds no visible frame.
            Border by1 = new Border();
            // With BordersEnabled the grid gets a single rounded outer frame instead of the separate rules
            // above.
            if (BordersEnabled)
            {
                by1.BorderThickness = new Thickness(1, 1, 1, 1);
                by1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
		        by1.CornerRadius = new CornerRadius(BorderRadius);
            }

			Int32[] dPrevRows = new Int32[] {1,2};
			// Both helpers run after the data loop, so AddVerticalRulesAt receives the final row
			// index a. AddRowRules gets rows 1 and 2, PrevRows + 1 and 2.
			AddRowRules(ref grid, dPrevRows, (PrevRows+1), 2);
			
			AddVerticalRulesAt(ref grid, 3, new Int32[] { 1, 3, 4, 5, 6, 7, 8, 9 }, a);
            // The nesting is grid in by1, by1 in the Viewbox, the Viewbox in ugrid0 and ugrid0 on
            // Page, so any frame is scaled together with the table.
            by1.Child = grid;

			vb.Child = by1;
			ugrid0.Children.Add(vb);
			Page.Children.Add(ugrid0);
            // This clears the shared set installed at the start, so GlobalFunction.ActiveSet is
            // not left holding this page's date and place once the page is built.
            GlobalFunction.ActiveSet = null;
        }

    }
}
